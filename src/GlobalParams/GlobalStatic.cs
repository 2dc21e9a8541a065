/*
 * Holds the application's settings in one process-wide object reached through Instance, since the
 * constructor is private. Most properties read or write a named node of configXml on every access,
 * so nothing is held in memory between calls. The two screen positions are instead stored in
 * positionConfig and kept in fields once loaded. The password is cached in memory after its first
 * read, and its setter decides whether to persist it from IsRecordPWD and LoginType. ResetDefault
 * restores defaults by assigning through the property setters, so each of those values is written
 * back through the setters rather than only to fields.
 */
namespace GlobalParams
{
    using Welbeno;
    using M_Model;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// 静态全局变量
    /// </summary>
    public partial class GlobalStatic
    {
        /// <summary>
        /// Lock object used only while creating the singleton, so two threads that both see a null
        /// instance cannot each build one.
        /// </summary>
        private static readonly object syncRoot = new object();

        /// <summary>
        /// Lazily created in the Instance getter; null until the first access.
        /// </summary>
        private static GlobalStatic instance;

        /// <summary>
        /// Backing store for the login, proxy and scan options; every shown getter and setter goes
        /// straight to it.
        /// </summary>
        private ConfigXml configXml;

        /// <summary>
        /// Separate store for screen coordinates, so StartPoint and MoneyReceivePoint are kept
        /// apart from the other settings.
        /// </summary>
        private ConfigXml positionConfig;

        /// <summary>
        /// Point.Empty means "not loaded yet": the getter then reads the stored value, so a saved
        /// position of 0,0 is re-read on every get.
        /// </summary>
        private System.Drawing.Point startPoint = System.Drawing.Point.Empty;

        private Point moneyReceivePoint = Point.Empty;

        /// <summary>
        /// Null means "not read yet"; once set, the getter returns it without going back to
        /// configXml.
        /// </summary>
        private string cachedUserPwd;

        private List<Tuple<string, string, string>> configTriples;

        private M_HotKey hotKeyOne;

        private M_HotKey hotKeyTwo;

        private M_HotKey hotKeyThree;

        private M_HotKey hideShowKeyBoardHotKey;

        private M_HotKey hotKeyFive;

        private M_HotKey hotKeySix;

        private M_HotKey hotKeySeven;

        private M_HotKey hotKeyEight;

        private M_HotKey hotKeyNine;

        private M_HotKey hotKeyTen;

        private M_HotKey closeFormHotKey;

        private M_HotKey hotKeyTwelve;

        private M_HotKey hotKeyThirteen;

        private M_HotKey hotKeyFourteen;

        private List<M_HotKey_Map> hotKeyMaps;

        private int pageTimeout;

        private bool isStarted = true;

        private Encoding printerEncoding;

        private string formText = "";

        private Point formControlPosition = Point.Empty;

        private Rectangle formControlRectangle = Rectangle.Empty;

        private Rectangle cachedParentRectangle = Rectangle.Empty;

        private List<M_ClearTable> clearTableSetOne;

        private List<M_ClearTable> clearTableSetTwo;

        private List<M_ClearTable> clearTableSetThree;

        private List<M_ClearTable> clearTableSetFour;

        private string cachedRefundTemplate = "";

        private string cachedPaySuccessTemplate = "";

        private string cachedShiftTemplate = "";

        private string cachedShiftTemplateDetails = "";

        private string serialPortScanCodeName = "";

        private M_TicketSet payTicketSet;

        private M_TicketSet ticketSetTwo;

        private M_TicketSet ticketJiaojiebanSet;

        private string codeReturnRegexDefault = "";

        private string formLocation = "";

        private DisturbImage disturbImage;

        private bool imageOcrDisturbLoaded = true;

        private int httpWebRequestTimeoutValue;

        private string[] ignoredVersions;

        private M_ScanCodeKey_Map scanCodeKeyMap;

        private int ocrTimeoutValue;

        private bool isProcessProtected = true;

		/// <summary>
		/// 静态实例
		/// </summary>
		public static GlobalStatic Instance
        {
            get
            {
				// Double-checked locking: the outer test skips the lock once the instance exists,
				// and the inner test stops a second thread that waited on the lock from replacing
				// the instance the first thread already created.
				if (GlobalStatic.instance == null)
				{
					lock (GlobalStatic.syncRoot)
					{
						if (GlobalStatic.instance == null)
						{
							GlobalStatic.instance = new GlobalStatic();
						}
					}
				}
				return GlobalStatic.instance;
			}
        }

        private GlobalStatic()
        {
            // Both stores are rooted at the executable's folder; they differ only in the third
            // argument, "" here and null for positionConfig.
            this.configXml = new ConfigXml(Application.StartupPath, "", "");
            this.positionConfig = new ConfigXml(Application.StartupPath, "", null);
        }

        /// <summary>
        /// UserName and UserPwd are not touched here, so a reset keeps the stored login name and
        /// any cached password. Since IsRecordPWD is set to false, a later UserPwd assignment with
        /// LoginType other than 1 will clear the stored password.
        /// </summary>
        public void ResetDefault()
        {
            this.IgnoreVersion = "";
            this.ProxyIP = "";
            this.IsRecordPWD = false;
            this.IsAutoLogin = false;
            this.ScanCodeAutoMoneyPage = true;
            this.ReceiveMoneyPageScanCodeAutoReceive = false;
            this.EnableUsbScanCode = true;
            this.ScanCodeTimeOut = 50;
            this.EnabelSerialPortScanCode = false;
            this.SerialPortScanCodeName = "";
            this.KeysReceiveMoeny = new M_HotKey();
            this.KeysOrderDetail = new M_HotKey();
            this.KeyJiaojieban = new M_HotKey();
            // Only these three hotkeys get a key; the others are reset to a new M_HotKey with no
            // key set here.
            this.KeyHideShowKeyBoard = new M_HotKey
            {
                Key = Keys.Tab
            };
            this.KeyReFundPage = new M_HotKey();
            this.KeySumPage = new M_HotKey();
            this.KeyCloseForm = new M_HotKey
            {
                Key = Keys.Escape
            };
            this.KeyReceiveMoeny = new M_HotKey
            {
                Key = Keys.Return
            };
            this.KeyOpenSet = new M_HotKey();
            this.KeyDetailPort = new M_HotKey();
            this.KeyNumberTwo = new M_HotKey();
            this.IsProtectProcess = true;
            this.IsXuanfuSizeType = 2;
            this.IsStartVoliceService = true;
            this.SoundType = 0;
            this.ReceiveSuccessAutoClose = true;
            this.PrinterType = M_PrinterType.None;
            this.LPTNumber = "";
            this.PrinterPort = 9600;
            this.PrinterIP = "";
            this.PayPrintEnable = false;
            this.PayPrinterTime = 1;
            this.RefundPrinterEnable = false;
            this.RefundPrinterTime = 1;
            this.CloseFormAutoTime = 1m;
            this.PrinterEncodeing = Encoding.GetEncoding("");
            this.IsPayWayBill = true;
            this.CurrentMoneyRec = M_RecoginzeMoneyType.None;
            this.OCRX = 0;
            this.OCRY = 0;
            this.OCRWidth = 10;
            this.OCRHeight = 10;
            this.OCRMillSecond = 700;
            this.LedSerialPortMoney = "";
            this.FormclassName = "";
            this.FormLoaction = "";
            this.FormText = "";
            this.FormCindex = "";
            this.FormErrorRange = 20;
            this.FormErrorRangeVertical = 20;
            this.FormWindowDisplay = "";
            this.FormTimeRead = 500;
            this.ClearTableTongyong = new List<M_ClearTable>();
            this.ClearTableZhifubao = new List<M_ClearTable>();
            this.ClearTableWeChat = new List<M_ClearTable>();
            this.ClearTableYunshanfu = new List<M_ClearTable>();
            this.VirtualPortNameIn = "";
            this.VirtualPortBaurateIn = 9600;
            this.VirtualPortNameOut = "";
            this.VirtualPortBaurateOut = 9600;
            this.ReceiveMoenyVisable = false;
            this.Paid_sendkey_timeout = 100;
            this.RefundMoneyTemplate = "";
            this.PaySuccessTemplate = "";
            this.ShiftTemplate = "";
            this.KeyBoardDebug = false;
            this.IsPayEnable = true;
            this.LogHttpPostRaw = false;
        }

		/// <summary>
		/// 界面显示的起始坐标
		/// </summary>
		public System.Drawing.Point StartPoint
        {
			get
			{
				// Loads the stored "StartPoint" text the first time, or whenever the cached point
				// is still Empty.
				if (this.startPoint == System.Drawing.Point.Empty)
				{
					this.startPoint = OtherHelper.String2Point(this.positionConfig.GetNodeValue("StartPoint"));
				}
				// Every get passes the point through String2Point again, whether or not it was
				// just loaded.
				this.startPoint = OtherHelper.String2Point(this.startPoint);
				return this.startPoint;
			}
			set
			{
				this.startPoint = OtherHelper.String2Point(value);
				// Saved as "X,Y", for example a point of 120,80 is written as "120,80", the form
				// read back by the getter.
				this.positionConfig.SetNodeValue("StartPoint", this.startPoint.X.ToString() + "," + this.startPoint.Y.ToString());
			}
        }

        public Point MoneyReceivePoint
        {
            get
            {
                // Same lazy load as StartPoint, but from the "MoneyReceiveStartPoint" node.
                if (this.moneyReceivePoint.Equals(Point.Empty))
                {
                    this.moneyReceivePoint = OtherHelper.String2Point(this.positionConfig.GetNodeValue("MoneyReceiveStartPoint"));
                }
                this.moneyReceivePoint = OtherHelper.String2Point(this.moneyReceivePoint);
                return this.moneyReceivePoint;
            }
            set
            {
                this.moneyReceivePoint = OtherHelper.String2Point(value);
                // Saved as "X,Y" text, matching the format the getter reads back.
                this.positionConfig.SetNodeValue("MoneyReceiveStartPoint", this.moneyReceivePoint.X.ToString() + "," + this.moneyReceivePoint.Y.ToString());
            }
        }

        public string IgnoreVersion
        {
            get
            {
                return this.configXml.GetNodeValue("IgnoreVersion");
            }
            set
            {
                this.configXml.SetNodeValue("IgnoreVersion", value);
            }
        }

		public string ProxyIP
		{
			get
			{
				return this.configXml.GetNodeValue("ProxyIP");
			}
			set
			{
				this.configXml.SetNodeValue("ProxyIP", value);
			}
		}

		public int ProxyPort
		{
			get
			{
				// The second argument is the fallback passed when the node is read; here the port
				// falls back to 9600.
				return this.configXml.GetNodeValue("ProxyPort", 9600);
			}
			set
			{
				this.configXml.SetNodeValue("ProxyPort", value);
			}
		}

		public int LoginType
		{
			get
			{
				// Falls back to 1; UserPwd's setter treats LoginType 1 as a reason to keep the
				// password even when IsRecordPWD is false.
				return this.configXml.GetNodeValue("LoginType", 1);
			}
			set
			{
				this.configXml.SetNodeValue("LoginType", value);
			}
		}

		public bool IsRecordPWD
		{
			get
			{
				return this.configXml.GetNodeValue("IsRecordPWD", false);
			}
			set
			{
				this.configXml.SetNodeValue("IsRecordPWD", value);
			}
		}

		public string UserName
        {
            get
            {
                return this.configXml.GetNodeValue("UserName");
            }
            set
            {
                this.configXml.SetNodeValue("UserName", value);
            }
        }

		public string UserPwd
		{
			get
			{
				// A stored null or missing value leaves the cache null, so the config is read
				// again on the next get.
				if (this.cachedUserPwd != null)
				{
					return this.cachedUserPwd;
				}
				this.cachedUserPwd = this.configXml.GetNodeValue("UserPwd");
				return this.cachedUserPwd;
			}
			set
			{
				// The in-memory value is updated in every case, so the current session still sees
				// the new password even when the stored one is cleared.
				this.cachedUserPwd = value;
				// The password is cleared in storage only when both tests hold. For example,
				// IsRecordPWD false with LoginType 2 writes null, while LoginType 1 writes the
				// password whatever IsRecordPWD says.
				if (!this.IsRecordPWD && this.LoginType != 1)
				{
					this.configXml.SetNodeValue("UserPwd", null);
					return;
				}
				this.configXml.SetNodeValue("UserPwd", value);
			}
		}

		public bool IsAutoLogin
		{
			get
			{
				return this.configXml.GetNodeValue("IsAutoLogin", false);
			}
			set
			{
				this.configXml.SetNodeValue("IsAutoLogin", value);
			}
		}

		public bool FirstLogin
		{
			get
			{
				// Falls back to true, so an install with no stored value is treated as a first
				// login.
				return this.configXml.GetNodeValue("FirstLogin", true);
			}
			set
			{
				this.configXml.SetNodeValue("FirstLogin", value);
			}
		}

		/// <summary>
		/// 扫码后自动进入核算页面
		/// </summary>
		public bool ScanCodeAutoMoneyPage
		{
			get
			{
				// Falls back to true; ResetDefault also sets it to true.
				return this.configXml.GetNodeValue("ScanCodeAutoMoneyPage", true);
			}
			set
			{
				this.configXml.SetNodeValue("ScanCodeAutoMoneyPage", value);
			}
		}

		/// <summary>
		/// 收款页面扫码后用放进盘中按钮收款
		/// </summary>
		public bool ReceiveMoneyPageScanCodeAutoReceive
		{
			get
			{
				// Falls back to false; ResetDefault also sets it to false.
				return this.configXml.GetNodeValue("ReceiveMoneyPageScanCodeAutoReceive", false);
			}
			set
			{
				this.configXml.SetNodeValue("ReceiveMoneyPageScanCodeAutoReceive", value);
			}
		}
    }
}
