/*
 * Holds the application's process-wide state as static properties: the IoT connection settings,
 * login and store-selection flags, window handles, and lists of goods and hot keys. Folder paths
 * are built lazily from AppStartFile and AppData, so those two must be set before any property
 * that depends on them is read. Most of the folder getters also create their directory on each
 * read if it is missing. The static constructor sets the starting values once, before any member
 * of the class is first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using M_Model;
using System.Runtime.CompilerServices;

namespace GlobalParams
{
    /// <summary>
    /// Every member is static, so all code shares one copy of this state; creating an instance
    /// through the public constructor gives no separate data.
    /// </summary>
    public class GlobalMemory
    {
        #region IOT阿里云物联网相关变量

        /// <summary>
        /// Set to false in the static constructor, so the IoT feature reads as off until someone
        /// turns it on.
        /// </summary>
        static bool _isIotEnable;
        /// <summary>
        /// 阿里云物联网是否可用
        /// </summary>
        public static bool IotEnable { [MethodImpl(MethodImplOptions.NoInlining)] get { return _isIotEnable; } [MethodImpl(MethodImplOptions.NoInlining)] set { _isIotEnable = value; } }

        static string _deviceSecret;
        /// <summary>
        /// 阿里云物联网设备密钥
        /// </summary>
        public static string DeviceSecret { [MethodImpl(MethodImplOptions.NoInlining)] get { return _deviceSecret; } [MethodImpl(MethodImplOptions.NoInlining)] set { _deviceSecret = value; } }

        static string _deviceName;
        /// <summary>
        /// 阿里云物联网设备设备名称
        /// </summary>
        public static string DeviceName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _deviceName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _deviceName = value; } }

        static string _productKey;
        /// <summary>
        /// 产品key
        /// </summary>
        public static string ProductKey { [MethodImpl(MethodImplOptions.NoInlining)] get { return _productKey; } [MethodImpl(MethodImplOptions.NoInlining)] set { _productKey = value; } }

        #endregion

        #region 在线状态
        /// <summary>
        /// Starts as an empty string rather than null, so IotStatusName can be shown or compared
        /// before any status is set.
        /// </summary>
        static string _status = "";

        /// <summary>
        /// 阿里云物联网设备状态
        /// </summary>
        public static string IotStatusName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _status; } [MethodImpl(MethodImplOptions.NoInlining)] set { _status = value; } }

        static string _ChajianDeviceName;
        /// <summary>
        /// 插件名称
        /// </summary>
        public static string ChajianDeviceName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _ChajianDeviceName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _ChajianDeviceName = value; } }
        #endregion 在线状态

        /// <summary>
        /// 扫码支付，莫得到账，退回款项
        /// </summary>
        public static bool pwdReturnMoney { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        static int _UpdatesForm;
        /// <summary>
        /// Starts at 0 in the static constructor; nothing in this class reads or changes it after
        /// that.
        /// </summary>
        public static int UpdatesForm { [MethodImpl(MethodImplOptions.NoInlining)] get { return _UpdatesForm; } [MethodImpl(MethodImplOptions.NoInlining)] set { _UpdatesForm = value; } }
        
        static bool _UpdateSucess;
        public static bool UpdateSucess { [MethodImpl(MethodImplOptions.NoInlining)] get { return _UpdateSucess; } [MethodImpl(MethodImplOptions.NoInlining)] set { _UpdateSucess = value; } }

        /// <summary>
        /// The static constructor sets this to true, unlike the other update flags, which start
        /// false.
        /// </summary>
        static bool _IsCheckedUpdates;
        public static bool IsCheckedUpdates { [MethodImpl(MethodImplOptions.NoInlining)] get { return _IsCheckedUpdates; } [MethodImpl(MethodImplOptions.NoInlining)] set { _IsCheckedUpdates = value; } }
              
        /// <summary>
        /// Has no default. AppStartPath, AppStartDrive, AppLogImagePath and UpdateFile all derive
        /// from it, so it must be assigned first; FileInfo throws on a null path.
        /// </summary>
        static string _AppStartFile;
        /// <summary>
        /// 应用程序启动文件
        /// </summary>
        public static string AppStartFile { [MethodImpl(MethodImplOptions.NoInlining)] get { return _AppStartFile; } [MethodImpl(MethodImplOptions.NoInlining)] set { _AppStartFile = value; } }

        /// <summary>
        /// Computed once from AppStartFile and then cached. Changing AppStartFile later does not
        /// change this value.
        /// </summary>
        static string _AppStartPath;
        /// <summary>
        /// 应用程序启动目录
        /// </summary>
        public static string AppStartPath { [MethodImpl(MethodImplOptions.NoInlining)] get { if (_AppStartPath != null) return _AppStartPath; return _AppStartPath = new FileInfo(AppStartFile).Directory.FullName; } }

        /// <summary>
        /// Has no default. AppDataHulu combines it with "hulu", so reading any of the data folders
        /// before this is set makes Path.Combine throw on null.
        /// </summary>
        static string _AppData;
        /// <summary>
        /// 系统AppData目录
        /// </summary>
        public static string AppData { [MethodImpl(MethodImplOptions.NoInlining)] get { return _AppData; } [MethodImpl(MethodImplOptions.NoInlining)] set { _AppData = value; } }

        /// <summary>
        /// The path is cached once, but Directory.Exists is checked on every read, so a folder
        /// deleted while the program runs is created again on the next access. CreateDirectory also
        /// creates any missing parent folders.
        /// </summary>
        static string _AppDataHulu;
        /// <summary>
        /// 当前应用程序hulu专用目录
        /// </summary>
        public static string AppDataHulu { [MethodImpl(MethodImplOptions.NoInlining)] get { if (string.IsNullOrWhiteSpace(_AppDataHulu)) _AppDataHulu = Path.Combine(AppData, "hulu"); if (!Directory.Exists(_AppDataHulu)) Directory.CreateDirectory(_AppDataHulu); return _AppDataHulu; } }

        /// <summary>
        /// The static constructor sets this to an empty string, so the first read builds "Program
        /// Files\Common Files\hulu". That path has no drive letter and is relative to the working
        /// directory. Unlike the paths around it, no folder is created here.
        /// </summary>
        static string _AppLocationhook;
        /// <summary>
        /// 接口流量统计
        /// </summary>
        public static string AppLocationhook { [MethodImpl(MethodImplOptions.NoInlining)] get { if (!string.IsNullOrWhiteSpace(_AppLocationhook)) return _AppLocationhook; return _AppLocationhook = Path.Combine(@"Program Files\Common Files\", "hulu"); } }
        /// <summary>
        /// Nested under AppDataHulu, so reading it also makes sure the hulu folder exists. For
        /// example, AppData "D:\data" gives "D:\data\hulu\printer", and both folders are created if
        /// they are missing.
        /// </summary>
        static string _printerTemplatePath;
        /// <summary>
        /// 打印模板目录
        /// </summary>
        public static string PrinterTemplatePath { [MethodImpl(MethodImplOptions.NoInlining)] get { if (string.IsNullOrWhiteSpace(_printerTemplatePath)) _printerTemplatePath = Path.Combine(AppDataHulu, "printer"); if (!Directory.Exists(_printerTemplatePath)) Directory.CreateDirectory(_printerTemplatePath); return _printerTemplatePath; } }

        /// <summary>
        /// Built the same way as the printer folder. For example, AppData "D:\data" gives
        /// "D:\data\hulu\data".
        /// </summary>
        static string _dataSavePath;
        /// <summary>
        /// 应用程序数据存储路径
        /// </summary>
        public static string DataSavePath { [MethodImpl(MethodImplOptions.NoInlining)] get { if (string.IsNullOrWhiteSpace(_dataSavePath)) _dataSavePath = Path.Combine(AppDataHulu, "data"); if (!Directory.Exists(_dataSavePath)) Directory.CreateDirectory(_dataSavePath); return _dataSavePath; } }

        /// <summary>
        /// Read together with IsSelectedStore by IsCanPayAndShow. Payment is allowed only when both
        /// are true.
        /// </summary>
        static bool _isLogin;
        /// <summary>
        /// 是否已经登录
        /// </summary>
        public static bool IsLogin { [MethodImpl(MethodImplOptions.NoInlining)] get { return _isLogin; } [MethodImpl(MethodImplOptions.NoInlining)] set { _isLogin = value; } }

        static bool _isSelectedStore;
        /// <summary>
        /// 是否登录后，已经选择门店
        /// </summary>
        public static bool IsSelectedStore { [MethodImpl(MethodImplOptions.NoInlining)] get { return _isSelectedStore; } [MethodImpl(MethodImplOptions.NoInlining)] set { _isSelectedStore = value; } }

        /// <summary>
        /// Has an empty body, because all state is static and is set up by the static constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GlobalMemory()
        {
        }

        /// <summary>
        /// 是否可以收款，登录或者体验，并且已经选择门店
        /// </summary>
        public static bool IsCanPayAndShow { [MethodImpl(MethodImplOptions.NoInlining)] get { if (!GlobalMemory.IsLogin) return false; if (!GlobalMemory.IsSelectedStore) return false; return true; } }

        /// <summary>
        /// 锁定
        /// </summary>
        static bool _IsLock;
        /// <summary>
        /// 本机是否被锁定
        /// </summary>
        public static bool IsLock { [MethodImpl(MethodImplOptions.NoInlining)] get { return _IsLock; } [MethodImpl(MethodImplOptions.NoInlining)] set { _IsLock = value; } }
        
        /// <summary>
        /// Takes the text before the first colon of AppStartFile. For example, "C:\app\pos.exe"
        /// gives "C". A path with no colon returns the whole string. The result is cached once it
        /// is non-blank.
        /// </summary>
        static string _AppStartDrive;
        /// <summary>
        /// 系統所在的盤符
        /// </summary>
        public static string AppStartDrive { [MethodImpl(MethodImplOptions.NoInlining)] get { if (string.IsNullOrWhiteSpace(_AppStartDrive)) _AppStartDrive = AppStartFile.Split(':')[0]; return _AppStartDrive; } }

        /// <summary>
        /// Starts as an empty string, which counts as blank, so the first read builds
        /// AppStartPath\SaveImage. The folder is created if it is missing on any read.
        /// </summary>
        static string _appLogImagePath;
        /// <summary>
        /// 应用程序日志临时产生的图片目录，可以压缩形程日志
        /// </summary>
        public static string AppLogImagePath { [MethodImpl(MethodImplOptions.NoInlining)] get { if (string.IsNullOrWhiteSpace(_appLogImagePath)) _appLogImagePath = Path.Combine(AppStartPath, "SaveImage"); if (!Directory.Exists(_appLogImagePath)) Directory.CreateDirectory(_appLogImagePath); return _appLogImagePath; } }

        /// <summary>
        /// 显示记录钱款弹窗
        /// </summary>
        public static bool __LogMoneyWindowKeys { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        static string _CommandString;
        /// <summary>
        /// 接收命令行参数
        /// </summary>
        public static string CommandString { [MethodImpl(MethodImplOptions.NoInlining)] get { return _CommandString; } [MethodImpl(MethodImplOptions.NoInlining)] set { _CommandString = value; } }

        static string _shopNumber;
        /// <summary>
        /// 门店简码
        /// </summary>
        public static string ShopNumber { [MethodImpl(MethodImplOptions.NoInlining)] get { return _shopNumber; } [MethodImpl(MethodImplOptions.NoInlining)] set { _shopNumber = value; } }

        static string _shopName;
        /// <summary>
        /// 门店名称
        /// </summary>
        public static string ShopName { [MethodImpl(MethodImplOptions.NoInlining)] get { return _shopName; } [MethodImpl(MethodImplOptions.NoInlining)] set { _shopName = value; } }

        /// <summary>
        /// Defaults to IntPtr.Zero until assigned. No window handle is obtained here.
        /// </summary>
        static IntPtr _mainWindowHandle;
        /// <summary>
        /// 当前程序窗体句柄
        /// </summary>
        public static IntPtr MainWindowHandle { [MethodImpl(MethodImplOptions.NoInlining)] get { return _mainWindowHandle; } [MethodImpl(MethodImplOptions.NoInlining)] set { _mainWindowHandle = value; } }

        /// <summary>
        /// The setter ignores zero and negative values. Once a handle is stored, assigning
        /// IntPtr.Zero leaves the old handle in place, so this property cannot be cleared through
        /// the setter.
        /// </summary>
        static IntPtr _focusWindowHand;
        /// <summary>
        /// 需要让该窗体获得焦点
        /// </summary>
        public static IntPtr FocusWindowHand { [MethodImpl(MethodImplOptions.NoInlining)] get { return _focusWindowHand; } [MethodImpl(MethodImplOptions.NoInlining)] set { if (value.ToInt32() > 0) _focusWindowHand = value; } }

        static int _currentProcessID;
        /// <summary>
        /// 当前程序的进程号
        /// </summary>
        public static int CurrentProcessID { [MethodImpl(MethodImplOptions.NoInlining)] get { return _currentProcessID; } [MethodImpl(MethodImplOptions.NoInlining)] set { _currentProcessID = value; } }

        /// <summary>
        /// 当前类库版本
        /// </summary>
        public static string Version { [MethodImpl(MethodImplOptions.NoInlining)] get { return "1"; } }
        /// <summary>
        /// 当前类库小版本
        /// </summary>
        public static string Version_Minor { [MethodImpl(MethodImplOptions.NoInlining)] get { return "7"; } }

        /// <summary>
        /// Starts true in the static constructor.
        /// </summary>
        static bool _isPayEnd;
        /// <summary>
        /// 解决小音箱能重复播报，导致程序卡顿
        /// </summary>
        public static bool IsPayEnd { [MethodImpl(MethodImplOptions.NoInlining)] get { return _isPayEnd; } [MethodImpl(MethodImplOptions.NoInlining)] set { _isPayEnd = value; } }

        /// <summary>
        /// Has no default, so LstIgnore is null until assigned and callers must check for that.
        /// </summary>
        static string[] _lstIgnore;
        /// <summary>
        /// 需要跳过的程序
        /// </summary>
        public static string[] LstIgnore { [MethodImpl(MethodImplOptions.NoInlining)] get { return _lstIgnore; } [MethodImpl(MethodImplOptions.NoInlining)] set { _lstIgnore = value; } }

        /// <summary>
        /// Starts false, because no initializer sets it.
        /// </summary>
        static bool _showMoneyWindow;
        /// <summary>
        /// 显示记录进出款项面板
        /// </summary>
        public static bool ShowMoneyWindow { [MethodImpl(MethodImplOptions.NoInlining)] get { return _showMoneyWindow; } [MethodImpl(MethodImplOptions.NoInlining)] set { _showMoneyWindow = value; } }

        /// <summary>
        /// 程序更新文件地址
        /// </summary>
        static string _text;

        /// <summary>
        /// Resolution order: a cached non-blank value wins; else the local file test2 beside the
        /// executable is used as the path itself if it exists; else the text of the file test, if
        /// present, becomes the path. If neither file exists the cache holds the test2 path anyway,
        /// so later calls return it without checking the disk again. The content of test is used
        /// with surrounding whitespace and line breaks trimmed.
        /// </summary>
        public static string UpdateFile { [MethodImpl(MethodImplOptions.NoInlining)] get { if (!string.IsNullOrWhiteSpace(_text)) return _text; _text = Path.Combine(AppStartPath, "test2"); if (File.Exists(_text)) return _text; string redirectFile = Path.Combine(AppStartPath, "test"); if (File.Exists(redirectFile)) _text = File.ReadAllText(redirectFile).Trim(); return _text; } }

        /// <summary>
        /// When the backing field is null, the getter replaces it with a new empty list and keeps
        /// that list, so readers always get a list object.
        /// </summary>
        static List<M_Goods> _goodsList;
        /// <summary>
        /// 当前商品列表
        /// </summary>
        public static List<M_Goods> GoodsList { [MethodImpl(MethodImplOptions.NoInlining)] get { if (_goodsList != null) return _goodsList; return _goodsList = new List<M_Goods>(); } [MethodImpl(MethodImplOptions.NoInlining)] set { if (value == null) _goodsList = new List<M_Goods>(); _goodsList = value; } }

        /// <summary>
        /// Runs once, before the first access to any static member. LastUpdateTime therefore
        /// records when the class was first used, not when the program started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static GlobalMemory()
        {
            _isIotEnable = false;
            _UpdatesForm = 0;
            _UpdateSucess = false;
            // Defaults to true, so an update check counts as already done until code sets it to
            // false.
            _IsCheckedUpdates = true;
            _AppStartPath = null;
            _AppDataHulu = null;
            // An empty string counts as blank for IsNullOrWhiteSpace, so AppLocationhook builds
            // its path on the first read.
            _AppLocationhook = "";
            _printerTemplatePath = null;
            _dataSavePath = null;
            // An empty string here also triggers the lazy build of AppLogImagePath on the first
            // read.
            _appLogImagePath = "";
            _focusWindowHand = IntPtr.Zero;
            // Starts true, so the first payment finds IsPayEnd already set.
            _isPayEnd = true;
            // An empty string makes the UpdateFile getter resolve its path on the first read, as
            // described on that property.
            _text = "";
            // GoodsList's getter would create a list anyway, but setting one here means the field
            // is not null from the start.
            _goodsList = new List<M_Goods>();
            LastUpdateTime = DateTime.Now;
            TmpGoodsList = new List<M_GoodManage>();
            listPageHotKey = new List<M_HotKey>();
            listHotKey = new List<M_HotKey>();
            // Creates the single user object that CurrentUser exposes. That property has no
            // setter, so callers change this object's members rather than replace it.
            _CurrentUser = new M_People();
            // Creates the single server-list object that the M_IPAdress property exposes. It is
            // never replaced in this class.
            _IPAdress = new M_IPAdress();
        }

        /// <summary>
        /// 窗体实时刷新
        /// </summary>
        public static DateTime LastUpdateTime;
        /// <summary>
        /// 用于存储数据的临时商品列表
        /// </summary>
        public static List<M_GoodManage> TmpGoodsList;
        /// <summary>
        /// 临时商品列表清空时间
        /// </summary>
        public const int clearTmpGoodsListTick = 600000;

        /// <summary>
        /// 页面热键列表
        /// </summary>
        public static List<M_HotKey> listPageHotKey;
        /// <summary>
        /// 全局热键列表
        /// </summary>
        public static List<M_HotKey> listHotKey;

        /// <summary>
        /// Starts false, because no initializer sets it.
        /// </summary>
        static bool _showwindow;
        /// <summary>
        /// 主窗体是否已显示
        /// </summary>
        public static bool ShowWindow { [MethodImpl(MethodImplOptions.NoInlining)] get { return _showwindow; } [MethodImpl(MethodImplOptions.NoInlining)] set { _showwindow = value; } }

        /// <summary>
        /// Read-only here. The instance comes from the static constructor and stays the same for
        /// the whole run.
        /// </summary>
        static M_People _CurrentUser;
        /// <summary>
        /// 当前用户
        /// </summary>
        public static M_People CurrentUser { [MethodImpl(MethodImplOptions.NoInlining)] get { return _CurrentUser; } }
        /// <summary>
        /// The property shares its name with the type M_IPAdress. Inside this class, that name
        /// refers to the property rather than the type.
        /// </summary>
        static M_IPAdress _IPAdress;
        /// <summary>
        /// 当前登录的服务器列表
        /// </summary>
        public static M_IPAdress M_IPAdress { [MethodImpl(MethodImplOptions.NoInlining)] get { return _IPAdress; } }

        /// <summary>
        /// 虚拟代码
        /// </summary>
        public static string UrlVirtualPort { [MethodImpl(MethodImplOptions.NoInlining)] get { return "https://www.pay-service.example/favorable/get-favorable-money"; } }

        /// <summary>
        /// 串口连接状态
        /// </summary>
        public static string UrlSerialPortMointort { [MethodImpl(MethodImplOptions.NoInlining)] get { return "https://www.pay-service.example/device/seria-port-mointort"; } }
        /// <summary>
        /// 是否是店外单
        /// </summary>
        public static string UrlSunFlower { [MethodImpl(MethodImplOptions.NoInlining)] get { return "https://www.pay-service.example/Open-pay/is-show"; } }
    }
}
