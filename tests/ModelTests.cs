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
        }
    }
}
