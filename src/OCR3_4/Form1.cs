using System;
using System.Drawing;
using System.Windows.Forms;
using GlobalParams;

namespace OCR3_4
{
    /// <summary>
    /// 主窗体: shows the amount the till shows and the recogniser that reads it. On load the
    /// resources are unpacked and settings saving is turned back on (Program turns it off while
    /// InitalParm runs).
    /// </summary>
    public class Form1 : Form
    {
        private readonly Label labelMoney = new Label();
        private readonly Label labelRecognize = new Label();
        private RecognizeMoney.IMoney recognize;
        private TeltaBex.SoundHelper soundHelper;
        private RenteRa.ITransDataPrinter transData;

        public Form1()
        {
            Text = "AppLauncher";
            ClientSize = new Size(360, 160);
            labelMoney.Dock = DockStyle.Fill;
            labelMoney.TextAlign = ContentAlignment.MiddleCenter;
            labelMoney.Font = new Font(FontFamily.GenericSansSerif, 32F, FontStyle.Bold);
            labelMoney.Text = "--";
            labelRecognize.Dock = DockStyle.Bottom;
            labelRecognize.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(labelMoney);
            Controls.Add(labelRecognize);
        }

        /// <summary>The recogniser's class name, as the settings name it.</summary>
        public string RecognizeMoneyType { get { return labelRecognize.Text; } }

        /// <summary>The amount shown, "--" while none has been recognised.</summary>
        public string MoneyText { get { return labelMoney.Text; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            GlobalResource.ResourceHelper.InitResources();
            labelRecognize.Text = ConfigInfo.GetSetUpIni("RecognizeMoneyType");
            // The recogniser is the IMoney class that RecognizeMoneyType names; a blank or unknown
            // name starts none.
            Type type = typeof(RecognizeMoney.IMoney).Assembly.GetType("RecognizeMoney." + labelRecognize.Text);
            if (type != null && typeof(RecognizeMoney.IMoney).IsAssignableFrom(type))
            {
                recognize = (RecognizeMoney.IMoney)Activator.CreateInstance(type);
                recognize.RecognizeEvent += (money, sender) => ShowMoney(money);
                recognize.StartService();
            }
            else
            {
                labelRecognize.Text = "未启动金额识别: RecognizeMoneyType=" + labelRecognize.Text;
            }
            ConfigInfo.IsSave = true;
            // Keeps the settings loaded, migrated and defaulted at start in the data folder's file.
            ConfigInfo.Save(ConfigInfo.GetAllSetUpIni);
            LogFileHelper.LoggerManagerHelp.AddInfo("主窗体已加载，识别方式：" + labelRecognize.Text);
            if (GlobalStatic.Instance.IsStartVoliceService)
            {
                soundHelper = new TeltaBex.SoundHelper();
                soundHelper.StartPlay();
            }
            // 小票转发: 0 none; an IP address: TCP; 2 serial thermal printer; 1 local (LPT) printer.
            int printer = GlobalStatic.Instance.TransPrinterEnable;
            if (printer == 0)
            {
                transData = null;
            }
            else if (CommonHelper.Exetension.CheckIPValidate(GlobalStatic.Instance.TransPrinterIPOrCom))
            {
                transData = new RenteRa.SocketTransferData();
            }
            else if (printer == 2)
            {
                transData = new RenteRa.SerialPortTransferData();
            }
            else if (printer == 1)
            {
                transData = new RenteRa.LPTPrinterTransferData();
            }
            if (transData != null)
            {
                transData.Start();
            }
        }

        /// <summary>Shows and logs a recognised amount; callable from the recogniser's thread.</summary>
        public void ShowMoney(decimal money)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<decimal>(ShowMoney), money);
                return;
            }
            if (money == decimal.MinValue || labelMoney.Text == money.ToString("0.00"))
            {
                return;
            }
            labelMoney.Text = money.ToString("0.00");
            LogFileHelper.LoggerManagerHelp.AddInfo("识别金额：" + labelMoney.Text);
            if (soundHelper != null)
            {
                soundHelper.PlayReceiveMoney(money);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The recogniser and relays started on load are stopped here.
            if (recognize != null)
            {
                recognize.StopService();
            }
            if (soundHelper != null)
            {
                soundHelper.StopPlay();
            }
            if (transData != null)
            {
                transData.Stop();
            }
            LogFileHelper.LoggerManagerHelp.AddInfo("主窗体已关闭");
            base.OnFormClosed(e);
        }
    }
}
