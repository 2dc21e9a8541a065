using M_Model;
using Xunit;

public class ModelTests
{
    [Fact]
    public void Pay_way_follows_the_first_keyword_of_the_pay_name()
    {
        Assert.Equal(PayType.WeChat, new M_PayInfo { PayName = "微信支付" }.PayType);
        Assert.Equal(PayType.Yunshanfu, new M_PayInfo { PayName = "银闪付" }.PayType);
        Assert.Equal(PayType.Zhifubao, new M_PayInfo { PayName = "支付宝微信" }.PayType);
        Assert.Equal(PayType.Zhifubao, new M_PayInfo { PayName = "现金" }.PayType);
    }

    [Fact]
    public void Gradient_button_raises_CheckChanged_with_the_new_value()
    {
        using (var button = new GradientButtons.GradientButton())
        {
            bool? seen = null;
            button.CheckChanged += (s, e) => seen = e.IsChecked;
            button.Checked = true;
            Assert.True(seen);
            button.Checked = false;
            Assert.False(seen);

            // A 200x100 picture on the 107x31 button is fitted to its height, centred.
            var picture = new System.Drawing.Bitmap(200, 100);
            using (var g = System.Drawing.Graphics.FromImage(picture)) g.Clear(System.Drawing.Color.Red);
            button.BackgroundImage = picture;
            using (var shown = new System.Drawing.Bitmap(button.Width, button.Height))
            {
                button.DrawToBitmap(shown, new System.Drawing.Rectangle(0, 0, button.Width, button.Height));
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), shown.GetPixel(53, 15).ToArgb());
                Assert.NotEqual(System.Drawing.Color.Red.ToArgb(), shown.GetPixel(5, 15).ToArgb());
            }
        }
    }
}
