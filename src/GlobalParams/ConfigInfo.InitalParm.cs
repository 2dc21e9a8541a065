/*
 * Loads the program's settings at startup into the shared GlobalStatic.Instance object. It first
 * points _ConfigFile and _ParamsFile at the data directory, seeding that directory with copies
 * from the startup directory and then from an older data directory when the files are not there
 * yet. Every key is then read through XMLOperate.GetConfigValue and turned into a flag, number,
 * enum, point, rectangle, hotkey, encoding or text. For many keys a missing value is also written
 * back with SetConfigValue, so later runs find it in the file. The four InitalExtendParm calls run
 * midway, between the form-control keys and the printer encoding.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using M_Model;


namespace GlobalParams
{
   public partial class ConfigInfo{
    //初始化参数
       
       public static void InitalParm()
       {
           _ConfigFile = Path.Combine(GetStartupDirectory(), "Config.xml");
           _ParamsFile = Path.Combine(GetStartupDirectory(), "Params.xml");
           // The older data directory is a second copy source, used only for files the startup
           // directory could not supply.
           string oldConfigFile = Path.Combine(GetOldDataDirectory(), "Config.xml");
           string oldParamsFile = Path.Combine(GetOldDataDirectory(), "Params.xml");
           string configFile = Path.Combine(GetDataDirectory(), "Config.xml");
           string paramsFile = Path.Combine(GetDataDirectory(), "Params.xml");
           // The first pass copies from the startup directory only when the data-directory file is
           // absent, so an existing user file is never overwritten. Any copy failure is swallowed,
           // and the method goes on with whatever files exist.
           try
           {
               if (File.Exists(_ConfigFile) && !File.Exists(configFile)) File.Copy(_ConfigFile, configFile, true);
               if (File.Exists(_ParamsFile) && !File.Exists(paramsFile)) File.Copy(_ParamsFile, paramsFile, true);
           }
           catch { }
           // This pass runs after the startup-directory pass and checks the same targets again, so
           // it only fills a file the first pass did not produce. For example, if only the old
           // data directory holds Config.xml, it is copied here; if both sources hold it, the
           // startup-directory copy wins.
           try
           {
               if (File.Exists(oldConfigFile) && !File.Exists(configFile)) File.Copy(oldConfigFile, configFile, true);
               if (File.Exists(oldParamsFile) && !File.Exists(paramsFile)) File.Copy(oldParamsFile, paramsFile, true);
           }
           catch { }
           // From here on, both fields name the data-directory files, whether or not either copy
           // succeeded.
           _ConfigFile = configFile;
           _ParamsFile = paramsFile;
           // Evaluated after both copy passes, so a config file migrated from either source counts
           // as an existing install. It is true only when no config file exists in the data
           // directory at this point.
           GlobalStatic.Instance.IsFirstRun = !File.Exists(_ConfigFile);

           #region 界面设置参数
           // The stored "x,y" text is parsed into a point and passed through CheckScreenPoint.
           // When the checked point differs in X or Y, it is saved back to the file and replaces
           // the parsed one, so the next start reads the checked position directly.
           _FloatFormPoint = GlobalStatic.Split2Point(XMLOperate.GetConfigValue("FloatFormPoint"));
           Point floatPoint = GlobalStatic.CheckScreenPoint(_FloatFormPoint);
           if (floatPoint.X != _FloatFormPoint.X || floatPoint.Y != _FloatFormPoint.Y)
           {
               XMLOperate.SetConfigValue("FloatFormPoint", string.Format("{0},{1}", floatPoint.X, floatPoint.Y));
               _FloatFormPoint = floatPoint;
           }
           // Same parse, check and write-back steps as the floating form position, applied to the
           // main form position.
           _FormPoint = GlobalStatic.Split2Point(XMLOperate.GetConfigValue("FormPoint"));
           Point formPoint = GlobalStatic.CheckScreenPoint(_FormPoint);
           if (formPoint.X != _FormPoint.X || formPoint.Y != _FormPoint.Y)
           {
               XMLOperate.SetConfigValue("FormPoint", string.Format("{0},{1}", formPoint.X, formPoint.Y));
               _FormPoint = formPoint;
           }
           #endregion

           #region 代理设置
           GlobalStatic.Instance.ProxyIP = XMLOperate.GetConfigValue("ProxyIP");
           // The port text is converted with 9600 passed as the default. The proxy IP above is
           // kept as raw text, including a missing value.
           GlobalStatic.Instance.ProxyPort = XMLOperate.GetConfigValue("ProxyPort").ToIntGlobal(9600);
           #endregion

           GlobalStatic.Instance.IsAutoLogin = XMLOperate.GetConfigValue("IsAutoLogin") == "true";
           GlobalStatic.Instance.IsRecordPWD = XMLOperate.GetConfigValue("IsRecordPWD") == "true";
           // Surrounding whitespace is removed from the login info; a missing one stays missing. The flags above only turn on
           // for the exact text "true".
           GlobalStatic.Instance.LoginInfo = XMLOperate.GetConfigValue("LoginInfo")?.Trim();

           // An empty LoginType is written back as the text "false", and that text is then handed
           // to ToIntGlobal with 0 as the default. This numeric setting shares the missing-value
           // handling of the flag settings.
           string loginType = XMLOperate.GetConfigValue("LoginType");
           if (string.IsNullOrEmpty(loginType))
           {
               loginType = "false";
               XMLOperate.SetConfigValue("LoginType", loginType);
           }
           GlobalStatic.Instance.LoginType = loginType.ToIntGlobal(0);

           string scanCodeAutoMoneyPage = XMLOperate.GetConfigValue("ScanCodeAutoMoneyPage");
           // This flag and the next are on by default: a missing or empty value turns them on, and
           // any stored text other than "true" turns them off.
           GlobalStatic.Instance.ScanCodeAutoMoneyPage = string.IsNullOrEmpty(scanCodeAutoMoneyPage) || scanCodeAutoMoneyPage == "true";

           string enableUsbScanCode = XMLOperate.GetConfigValue("EnableUsbScanCode");
           GlobalStatic.Instance.EnableUsbScanCode = string.IsNullOrEmpty(enableUsbScanCode) || enableUsbScanCode == "true";

           GlobalStatic.Instance.ReceiveMoneyPageScanCodeAutoReceive = XMLOperate.GetConfigValue("ReceiveMoneyPageScanCodeAutoReceive") == "true";

           // The default "50" is written to the file, but the local variable stays empty. For this
           // run the value therefore comes from the 50 passed to ToIntGlobal. The same pattern is
           // used for OCRMillSecond, ReginzeMoneyExt and both virtual-port baud rates.
           string scanCodeTimeOut = XMLOperate.GetConfigValue("ScanCodeTimeOut");
           if (string.IsNullOrEmpty(scanCodeTimeOut)) XMLOperate.SetConfigValue("ScanCodeTimeOut", "50");
           GlobalStatic.Instance.ScanCodeTimeOut = scanCodeTimeOut.ToIntGlobal(50);

           string keyBoardDebug = XMLOperate.GetConfigValue("KeyBoardDebug");
           if (string.IsNullOrEmpty(keyBoardDebug))
           {
               keyBoardDebug = "false";
               XMLOperate.SetConfigValue("KeyBoardDebug", "false");
           }
           GlobalStatic.Instance.KeyBoardDebug = keyBoardDebug == "true";

           // A missing PayEnable is written as "true" and also replaces the local value, so paying
           // is on both for this run and for later runs.
           string payEnable = XMLOperate.GetConfigValue("PayEnable");
           if (string.IsNullOrEmpty(payEnable))
           {
               payEnable = "true";
               XMLOperate.SetConfigValue("PayEnable", "true");
           }
           GlobalStatic.Instance.IsPayEnable = payEnable == "true";

           GlobalStatic.Instance.EnabelSerialPortScanCode = XMLOperate.GetConfigValue("EnableSerialPortScanCode") == "true";
           GlobalStatic.Instance.SerialPortScanCodeName = XMLOperate.GetConfigValue("SerialPortScanCodeName");
           GlobalStatic.Instance.ScanCodeAutoPay = XMLOperate.GetConfigValue("ScanCodeAutoPay") == "true";

           #region 快捷键
           // Each hotkey is read from its own key and converted with GetHotKeyFromChar. The
           // *Global keys and the plain keys are separate settings, for example
           // KeyMapReceiveMoneyGlobal and KeyMapReceiveMoney.
           GlobalStatic.Instance.KeysReceiveMoeny = XMLOperate.GetConfigValue("KeyMapReceiveMoneyGlobal").GetHotKeyFromChar();
           GlobalStatic.Instance.KeysOrderDetail = XMLOperate.GetConfigValue("KeyMapOrderDetailGlobal").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyHideShowKeyBoard = XMLOperate.GetConfigValue("KeyMapShowKeyGlobal").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyLockPort = XMLOperate.GetConfigValue("KeyMapLockPort").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyOpenTool = XMLOperate.GetConfigValue("KeyMapOpenTools").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyNumberOne = XMLOperate.GetConfigValue("KeyNum1").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyNumberTwo = XMLOperate.GetConfigValue("KeyNum2").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyReFundPage = XMLOperate.GetConfigValue("KeyMapRefundPage").GetHotKeyFromChar();
           GlobalStatic.Instance.KeySumPage = XMLOperate.GetConfigValue("KeyMapSumPage").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyCloseForm = XMLOperate.GetConfigValue("KeyMapCloseForm").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyReceiveMoeny = XMLOperate.GetConfigValue("KeyMapReceiveMoney").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyOpenSet = XMLOperate.GetConfigValue("KeyMapOpenSet").GetHotKeyFromChar();
           GlobalStatic.Instance.KeyDetailPort= XMLOperate.GetConfigValue("KeyMapDetailPortDialog").GetHotKeyFromChar(); 
           GlobalStatic.Instance.KeyJiaojieban = XMLOperate.GetConfigValue("KeyMapJiaoJieBan").GetHotKeyFromChar();
           // GetM_HotKey_Maps is called only after all the individual hotkeys above have been
           // assigned.
           GlobalStatic.Instance.M_HotKey_Maps = GetM_HotKey_Maps();
           #endregion

           GlobalStatic.Instance.IsAutoRun = XMLOperate.GetConfigValue("IsAutoRun") == "true";

           // When the key is missing, the local value is set to "true", so process protection is
           // on for this run.
           string isProtectProcess = XMLOperate.GetConfigValue("IsProtectProcess");
           if (string.IsNullOrEmpty(isProtectProcess))
           {
               isProtectProcess = "true";
               XMLOperate.SetConfigValue("IsProtectProcess", "1");
           }
           GlobalStatic.Instance.IsProtectProcess = isProtectProcess == "true";

           // The floating-window size type is converted with 2 passed as the default.
           GlobalStatic.Instance.IsXuanfuSizeType = XMLOperate.GetConfigValue("IsXuanfuSizeType").ToIntGlobal(2);

           string isStartVoliceService = XMLOperate.GetConfigValue("IsStartVoliceService");
           // Surrounding spaces are trimmed before the comparison, so " true " also counts as on.
           // A missing or empty value turns voice service on.
           GlobalStatic.Instance.IsStartVoliceService = string.IsNullOrEmpty(isStartVoliceService) || isStartVoliceService.Trim() == "true";

           string soundType = XMLOperate.GetConfigValue("SoundType");
           if (string.IsNullOrEmpty(soundType))
           {
               soundType = "false";
               XMLOperate.SetConfigValue("SoundType", soundType);
           }
           GlobalStatic.Instance.SoundType = soundType.ToIntGlobal(0);

           // SoundSpeed takes the same "false"-text default as SoundType and is converted with 0
           // as the default.
           string soundSpeed = XMLOperate.GetConfigValue("SoundSpeed");
           if (string.IsNullOrEmpty(soundSpeed))
           {
               soundSpeed = "false";
               XMLOperate.SetConfigValue("SoundSpeed", soundSpeed);
           }
           GlobalStatic.Instance.SoundSpeed = soundSpeed.ToIntGlobal(0);
           // The speed is clamped to the range -4..4 in memory only. For example, a stored 7
           // becomes 4 and a stored -9 becomes -4, while the file keeps the original number.
           if (GlobalStatic.Instance.SoundSpeed < -4) GlobalStatic.Instance.SoundSpeed = -4;
           if (GlobalStatic.Instance.SoundSpeed > 4) GlobalStatic.Instance.SoundSpeed = 4;

           // The three payment-sound settings store "true" when missing and are converted with
           // ToIntGlobal and a default of 1, so each is held as a number rather than a bool.
           string soundAlipay = XMLOperate.GetConfigValue("SoundAlipay");
           if (string.IsNullOrEmpty(soundAlipay))
           {
               soundAlipay = "true";
               XMLOperate.SetConfigValue("SoundAlipay", soundAlipay);
           }
           GlobalStatic.Instance.SoundAlipay = soundAlipay.ToIntGlobal(1);

           string soundWX = XMLOperate.GetConfigValue("SoundWX");
           if (string.IsNullOrEmpty(soundWX))
           {
               soundWX = "true";
               XMLOperate.SetConfigValue("SoundWX", soundWX);
           }
           GlobalStatic.Instance.SoundWX = soundWX.ToIntGlobal(1);

           string soundYunShanFu = XMLOperate.GetConfigValue("SoundYunShanFu");
           if (string.IsNullOrEmpty(soundYunShanFu))
           {
               soundYunShanFu = "true";
               XMLOperate.SetConfigValue("SoundYunShanFu", soundYunShanFu);
           }
           GlobalStatic.Instance.SoundYunShanFu = soundYunShanFu.ToIntGlobal(1);

           string receiveSuccessAutoClose = XMLOperate.GetConfigValue("ReceiveSuccessAutoClose");
           // On by default, with trimming, the same way as the voice-service flag.
           GlobalStatic.Instance.ReceiveSuccessAutoClose = string.IsNullOrEmpty(receiveSuccessAutoClose) || receiveSuccessAutoClose.Trim() == "true";

           // The auto-close delay is converted to a decimal with 1 passed as the default.
           GlobalStatic.Instance.CloseFormAutoTime = XMLOperate.GetConfigValue("CloseFormAutoTime").ObjectToDecimal(1);
           // The printer type is cast straight from the converted integer, with no default
           // argument and no range check on the enum.
           GlobalStatic.Instance.PrinterType = (M_PrinterType)XMLOperate.GetConfigValue("printerType").ToIntGlobal();
           GlobalStatic.Instance.LPTNumber=XMLOperate.GetConfigValue("LPTNumber");
           // The printer port, IP, LPT number and print counts below are read without writing
           // anything back when missing.
           GlobalStatic.Instance.PrinterPort = XMLOperate.GetConfigValue("PrinterPort").ToIntGlobal(0);
           GlobalStatic.Instance.PrinterIP = XMLOperate.GetConfigValue("PrinterIP");
           GlobalStatic.Instance.PayPrintEnable = XMLOperate.GetConfigValue("PayPrintEnable")=="true";
           GlobalStatic.Instance.PayPrinterTime = XMLOperate.GetConfigValue("PayPrinterTime").ToIntGlobal(1);
           GlobalStatic.Instance.RefundPrinterEnable = XMLOperate.GetConfigValue("RefundPrinterEnable") == "true";
           GlobalStatic.Instance.RefundPrinterTime = XMLOperate.GetConfigValue("RefundPrinterTime").ToIntGlobal(1);

           // A missing value is stored as "0", but the local value becomes "false". That text is
           // converted and cast to M_RecoginzeMoneyType.
           string currentMoneyRec = XMLOperate.GetConfigValue("CurrentMoneyRec");
           if (string.IsNullOrEmpty(currentMoneyRec))
           {
               XMLOperate.SetConfigValue("CurrentMoneyRec", "0");
               currentMoneyRec = "false";
           }
           GlobalStatic.Instance.CurrentMoneyRec = (M_RecoginzeMoneyType)currentMoneyRec.ToIntGlobal();

           // The OCR capture rectangle comes from four separate keys, each defaulting to 0.
           GlobalStatic.Instance.OCRX = XMLOperate.GetConfigValue("OCRX").ToIntGlobal(0);
           GlobalStatic.Instance.OCRY = XMLOperate.GetConfigValue("OCRY").ToIntGlobal(0);
           GlobalStatic.Instance.OCRWidth = XMLOperate.GetConfigValue("OCRWidth").ToIntGlobal(0);
           GlobalStatic.Instance.OCRHeight = XMLOperate.GetConfigValue("OCRHeight").ToIntGlobal(0);

           string ocrMillSecond = XMLOperate.GetConfigValue("OCRMillSecond");
           if (string.IsNullOrEmpty(ocrMillSecond)) XMLOperate.SetConfigValue("OCRMillSecond", "1000");
           GlobalStatic.Instance.OCRMillSecond = ocrMillSecond.ToIntGlobal(1000);

           GlobalStatic.Instance.OCRWindowClassInfo = XMLOperate.GetConfigValue("OCRWindowClassInfo");
           GlobalStatic.Instance.FormclassName = XMLOperate.GetConfigValue("FormClassName");
           GlobalStatic.Instance.FormLoaction = XMLOperate.GetConfigValue("FormLoaction");
           GlobalStatic.Instance.FormText = XMLOperate.GetConfigValue("FormText");
           GlobalStatic.Instance.FormCindex = XMLOperate.GetConfigValue("FormCindex");

           // Unlike the timeout keys, the default "20" also replaces the local value, so the
           // number comes from the text rather than only from the default argument.
           string formErrorRange = XMLOperate.GetConfigValue("FormErrorRange");
           if (string.IsNullOrEmpty(formErrorRange))
           {
               XMLOperate.SetConfigValue("FormErrorRange", "20");
               formErrorRange = "20";
           }
           GlobalStatic.Instance.FormErrorRange = formErrorRange.ToIntGlobal(20);

           GlobalStatic.Instance.FormWindowDisplay = XMLOperate.GetConfigValue("FormWindowDisplay");
           // The read interval is converted with 100 passed as the default and is not written
           // back.
           GlobalStatic.Instance.FormTimeRead = XMLOperate.GetConfigValue("FormTimeRead").ToIntGlobal(100);

           string reginzeMoneyExt = XMLOperate.GetConfigValue("ReginzeMoneyExt");
           if (string.IsNullOrEmpty(reginzeMoneyExt)) XMLOperate.SetConfigValue("ReginzeMoneyExt", "1");
           GlobalStatic.Instance.FormReginzeMoneyExt = reginzeMoneyExt.ToIntGlobal(1);

           #region 串口输入重定向相关
           GlobalStatic.Instance.VirtualPortNameIn = XMLOperate.GetConfigValue("VirtualPortNameIn");
           string virtualPortBaurateIn = XMLOperate.GetConfigValue("VirtualPortBaurateIn");
           if (string.IsNullOrEmpty(virtualPortBaurateIn)) XMLOperate.SetConfigValue("VirtualPortBaurateIn", "9600");
           GlobalStatic.Instance.VirtualPortBaurateIn = virtualPortBaurateIn.ToIntGlobal(9600);
           #endregion
           #region 串口键盘输出重定向相关
           GlobalStatic.Instance.VirtualPortNameOut = XMLOperate.GetConfigValue("VirtualPortNameOut");
           string virtualPortBaurateOut = XMLOperate.GetConfigValue("VirtualPortBaurateOut");
           if (string.IsNullOrEmpty(virtualPortBaurateOut)) XMLOperate.SetConfigValue("VirtualPortBaurateOut", "9600");
           GlobalStatic.Instance.VirtualPortBaurateOut = virtualPortBaurateOut.ToIntGlobal(9600);
           #endregion

           // The LED serial-port money setting is kept as raw text.
           GlobalStatic.Instance.LedSerialPortMoney = XMLOperate.GetConfigValue("LedSerialPortMoney");

           // When the file has no regex, the value already held in GlobalStatic.Instance is
           // written to the file and kept. Otherwise the stored regex replaces it, so the built-in
           // value only seeds the file.
           string serailMonitorRegex = XMLOperate.GetConfigValue("SerailMonitorRegex");
           if (string.IsNullOrEmpty(serailMonitorRegex))
           {
               serailMonitorRegex = GlobalStatic.Instance.SerailMoitorSRegex;
               XMLOperate.SetConfigValue("SerailMonitorRegex", serailMonitorRegex);
           }
           GlobalStatic.Instance.SerailMoitorSRegex = serailMonitorRegex;

           // The in-memory timeout is written as text when the key is missing. The text is then
           // converted back with 20 passed as the default.
           string ledSerialPortTimeOut = XMLOperate.GetConfigValue("LedSerialPortTimeOut");
           if (string.IsNullOrEmpty(ledSerialPortTimeOut))
           {
               ledSerialPortTimeOut = GlobalStatic.Instance.LedSerialPortTimeOut.ToString();
               XMLOperate.SetConfigValue("LedSerialPortTimeOut", ledSerialPortTimeOut);
           }
           GlobalStatic.Instance.LedSerialPortTimeOut = ledSerialPortTimeOut.ToIntGlobal(20);

           // A missing value is written as "false" and leaves the flag off. Otherwise the flag is
           // on only for "true".
           string ledReginizeMoneyCommand = XMLOperate.GetConfigValue("LedReginizeMoneyCommand");
           if (string.IsNullOrEmpty(ledReginizeMoneyCommand))
           {
               XMLOperate.SetConfigValue("LedReginizeMoneyCommand", "false");
               GlobalStatic.Instance.LedReginizeMoneyCommand = false;
           }
           else
           {
               GlobalStatic.Instance.LedReginizeMoneyCommand = ledReginizeMoneyCommand == "true";
           }

           // The payment-bill flag is read without a write-back.
           GlobalStatic.Instance.IsPayWayBill = XMLOperate.GetConfigValue("IsPayWayBill") == "true";
           // Each payment channel has its own clear table, loaded by its key name through
           // GetClearTable.
           GlobalStatic.Instance.ClearTableTongyong = GetClearTable("ClearTableTongyong");
           GlobalStatic.Instance.ClearTableYunshanfu = GetClearTable("ClearTableYunshanfu");
           GlobalStatic.Instance.ClearTableWeChat = GetClearTable("ClearTableWeChat");
           GlobalStatic.Instance.ClearTableZhifubao = GetClearTable("ClearTableZhifubao");
           GlobalStatic.Instance.ReceiveMoenyVisable = XMLOperate.GetConfigValue("ReceiveMoenyVisable") == "true";
           GlobalStatic.Instance.RegisterCode = XMLOperate.GetConfigValue("RegisterCode");
           // The send-key timeout is converted with 100 passed as the default.
           GlobalStatic.Instance.Paid_sendkey_timeout = XMLOperate.GetConfigValue("Paid_sendkey_timeout").ToIntGlobal(100);
           GlobalStatic.Instance.KeyBoardScanJiaqiangRegex = XMLOperate.GetConfigValue("KeyBoardScanJiaqiangRegex");
           // The keyboard type is read from KeyMapBoardTypeGlobal and cast to M_KeyBoardType, with
           // 1 passed as the default.
           GlobalStatic.Instance.KeyBoardType = (M_KeyBoardType)XMLOperate.GetConfigValue("KeyMapBoardTypeGlobal").ToIntGlobal(1);

           // Only an absent key (null) is created, with empty text. Whatever the file holds,
           // IgnoreVersion in memory is set to empty text on every run.
           if (XMLOperate.GetConfigValue("IgnoreVersion") == null) XMLOperate.SetConfigValue("IgnoreVersion", "");
           GlobalStatic.Instance.IgnoreVersion = "";

           // The form-control rectangles and position are parsed from stored text with
           // Split2Rectangle and Split2Point.
           GlobalStatic.Instance.FormControlRectangleNew = GlobalStatic.Split2Rectangle(XMLOperate.GetConfigValue("FormControlRectangleNew"));
           GlobalStatic.Instance.FormControlClassNameNew = XMLOperate.GetConfigValue("FormControlClassNameNew");
           GlobalStatic.Instance.FormControlPatrentRectangleNew = GlobalStatic.Split2Rectangle(XMLOperate.GetConfigValue("FormControlPatrentRectangleNew"));
           GlobalStatic.Instance.FormControlParentClassNameNew = XMLOperate.GetConfigValue("FormControlParentClassNameNew");
           GlobalStatic.Instance.FormControlParentTextNew = XMLOperate.GetConfigValue("FormControlParentTextNew");
           GlobalStatic.Instance.FormControlPosionNew = GlobalStatic.Split2Point(XMLOperate.GetConfigValue("FormControlPosionNew"));

           // The four extension loaders run in this fixed order, after everything above has been
           // assigned.
           InitalExtendParm1();
           InitalExtendParm2();
           InitalExtendParm3();
           InitalExtendParm4();

           #region 传打印机内容编码相关
           // GB2312 is assigned before the try, so it stays in place when the stored name is
           // missing or fails to load.
           GlobalStatic.Instance.PrinterEncodeing = Encoding.GetEncoding("GB2312");
           try
           {
               // A missing name is written back as "GB2312". A stored name is passed to
               // Encoding.GetEncoding, which throws for a name it does not know. The empty catch
               // then leaves the GB2312 encoding in place.
               string printerEncodeing = XMLOperate.GetConfigValue("PrinterEncodeing");
               if (string.IsNullOrEmpty(printerEncodeing)) XMLOperate.SetConfigValue("PrinterEncodeing", "GB2312");
               else GlobalStatic.Instance.PrinterEncodeing = Encoding.GetEncoding(printerEncodeing);
           }
           catch
           { }
           #endregion

           // The same seed-or-override rule as the serial monitor regex: an empty key receives the
           // current in-memory value, and a stored value replaces it.
           string codeReturnRegex = XMLOperate.GetConfigValue("CodeReturnRegex");
           if (string.IsNullOrEmpty(codeReturnRegex)) XMLOperate.SetConfigValue("CodeReturnRegex", GlobalStatic.Instance.CodeReturnRegex);
           else GlobalStatic.Instance.CodeReturnRegex = codeReturnRegex;

           // URLHost follows the same seed-or-override rule as CodeReturnRegex.
           string urlHost = XMLOperate.GetConfigValue("URLHost");
           if (string.IsNullOrEmpty(urlHost)) XMLOperate.SetConfigValue("URLHost", GlobalStatic.Instance.URLHost);
           else GlobalStatic.Instance.URLHost = urlHost;

           string isUpdateNext = XMLOperate.GetConfigValue("IsUpdateNext");
           // Updates stay on unless the stored text is exactly "false". For example, "no" or
           // "False" still leaves the flag on.
           GlobalStatic.Instance.IsUpdateNext = string.IsNullOrEmpty(isUpdateNext) || isUpdateNext != "false";

            // The last-login role and shop fields are kept as raw text, null when the keys are
            // absent.
            GlobalStatic.Instance.LastLoginRoleName= XMLOperate.GetConfigValue("LastLoginRoleName");
            GlobalStatic.Instance.LastLoginRoleID= XMLOperate.GetConfigValue("LastLoginRoleID");
               GlobalStatic.Instance.LastLoginShopNo= XMLOperate.GetConfigValue("LastLoginShopNo");
               GlobalStatic.Instance.LastLoginShopName= XMLOperate.GetConfigValue("LastLoginShopName");

           // The transfer printer's enable value is held as a number, defaulting to 0. Its baud
           // rate or port defaults to 9600.
           GlobalStatic.Instance.TransPrinterEnable = XMLOperate.GetConfigValue("TransPrinterEnable").ToIntGlobal(0);
           GlobalStatic.Instance.TransPrinterIPOrCom = XMLOperate.GetConfigValue("TransPrinterIPOrCom");
           GlobalStatic.Instance.TransBaurateOrPort = XMLOperate.GetConfigValue("TransBaurateOrPort").ToIntGlobal(9600);

           // The name of DisturbImage.None is written to the file when the key is empty. This run
           // still passes the empty local value to GetEnumDisturb.
           string imageOCRDisturb = XMLOperate.GetConfigValue("ImageOCRDisturb");
           if (string.IsNullOrEmpty(imageOCRDisturb)) XMLOperate.SetConfigValue("ImageOCRDisturb", DisturbImage.None.ToString());
           GlobalStatic.Instance.ImageOCRDisturb = Exetension.GetEnumDisturb(imageOCRDisturb);

           // Only an absent key is created. Both null and a stored string go straight to ToColor.
           string colorMoneyOCR = XMLOperate.GetConfigValue("ColorMoney_OCR");
           if (colorMoneyOCR == null) XMLOperate.SetConfigValue("ColorMoney_OCR", "");
           GlobalStatic.Instance.ColorMoney_OCR = colorMoneyOCR.ToColor();

           // On by default: a missing or empty value is stored as "true".
           string isChengyi6 = XMLOperate.GetConfigValue("IsChengyi6");
           if (string.IsNullOrEmpty(isChengyi6))
           {
               isChengyi6 = "true";
               XMLOperate.SetConfigValue("IsChengyi6", isChengyi6);
           }
           GlobalStatic.Instance.IsChengyi6 = isChengyi6 == "true";

           // The extension switches and USBScanCodeAtPayment below are off by default; a missing
           // value is stored as "false".
           string extendSwitch1 = XMLOperate.GetConfigValue("ExtendSwitch1");
           if (string.IsNullOrEmpty(extendSwitch1))
           {
               extendSwitch1 = "false";
               XMLOperate.SetConfigValue("ExtendSwitch1", extendSwitch1);
           }
           GlobalStatic.Instance.ExtendSwitch1 = extendSwitch1 == "true";

           string extendSwitch2 = XMLOperate.GetConfigValue("ExtendSwitch2");
           if (string.IsNullOrEmpty(extendSwitch2))
           {
               extendSwitch2 = "false";
               XMLOperate.SetConfigValue("ExtendSwitch2", extendSwitch2);
           }
           GlobalStatic.Instance.ExtendSwitch2 = extendSwitch2 == "true";

           string usbScanCodeAtPayment = XMLOperate.GetConfigValue("USBScanCodeAtPayment");
           if (string.IsNullOrEmpty(usbScanCodeAtPayment))
           {
               usbScanCodeAtPayment = "false";
               XMLOperate.SetConfigValue("USBScanCodeAtPayment", usbScanCodeAtPayment);
           }
           GlobalStatic.Instance.USBScanCodeAtPayment = usbScanCodeAtPayment == "true";

           // Only an absent key (null) is replaced, so an empty stored text is kept as it is.
           // ExtendText1 is not trimmed, unlike ExtendText2.
           string extendText1 = XMLOperate.GetConfigValue("ExtendText1");
           if (extendText1 == null)
           {
               extendText1 = "";
               XMLOperate.SetConfigValue("ExtendText1", extendText1);
           }
           GlobalStatic.Instance.ExtendText1 = extendText1;

           string delayedStartUP = XMLOperate.GetConfigValue("DelayedStartUP");
           if (string.IsNullOrEmpty(delayedStartUP))
           {
               delayedStartUP = "false";
               XMLOperate.SetConfigValue("DelayedStartUP", delayedStartUP);
           }
           GlobalStatic.Instance.DelayedStartUP = delayedStartUP == "true";
           GlobalStatic.Instance.DelayedStartName = XMLOperate.GetConfigValue("DelayedStartName");
           string delayedStartTime = XMLOperate.GetConfigValue("DelayedStartTime");
           // A stored "0" is handled like a missing value: both become "2" in the file and in
           // memory. A value such as "00" is not caught by this check.
           if (string.IsNullOrEmpty(delayedStartTime) || delayedStartTime.Equals("0"))
           {
               delayedStartTime = "2";
               XMLOperate.SetConfigValue("DelayedStartTime", delayedStartTime);
           }
           GlobalStatic.Instance.DelayedStartTime = delayedStartTime.ToIntGlobal(2);

           string extendText2 = XMLOperate.GetConfigValue("ExtendText2");
           if (extendText2 == null)
           {
               extendText2 = "";
               XMLOperate.SetConfigValue("ExtendText2", extendText2);
           }
           // Only an absent key is replaced. The value is trimmed before use, so "  abc " becomes
           // "abc".
           GlobalStatic.Instance.ExtendText2 = extendText2.Trim();

           string enableHookEnter = XMLOperate.GetConfigValue("EnableHookEnter");
           if (string.IsNullOrEmpty(enableHookEnter))
           {
               enableHookEnter = "false";
               XMLOperate.SetConfigValue("EnableHookEnter", enableHookEnter);
           }
           GlobalStatic.Instance.EnableHookEnter = enableHookEnter == "true";

           // The *_Read keys form a second window description alongside FormClassName and the
           // related keys read earlier. Only FormErrorRange_Read has a numeric default (20), and
           // none of them is written back.
           GlobalStatic.Instance.FormclassName_Read = XMLOperate.GetConfigValue("FormClassName_Read");
           GlobalStatic.Instance.FormLoaction_Read = XMLOperate.GetConfigValue("FormLoaction_Read");
           GlobalStatic.Instance.FormText_Read = XMLOperate.GetConfigValue("FormText_Read");
           GlobalStatic.Instance.FormCindex_Read = XMLOperate.GetConfigValue("FormCindex_Read");
           GlobalStatic.Instance.FormWindowDisplay_Read = XMLOperate.GetConfigValue("FormWindowDisplay_Read");
           GlobalStatic.Instance.FormErrorRange_Read = XMLOperate.GetConfigValue("FormErrorRange_Read").ToIntGlobal(20);
           GlobalStatic.Instance.FocusWindowClassInfo = XMLOperate.GetConfigValue("FocusWindowClassInfo");

           string extendSwitch3 = XMLOperate.GetConfigValue("ExtendSwitch3");
           if (string.IsNullOrEmpty(extendSwitch3))
           {
               extendSwitch3 = "false";
               XMLOperate.SetConfigValue("ExtendSwitch3", extendSwitch3);
           }
           GlobalStatic.Instance.ExtendSwitch3 = extendSwitch3 == "true";

           // Missing timeouts become 10000 in the file and in memory.
           string extendTimeOut = XMLOperate.GetConfigValue("ExtendTimeOut");
           if (string.IsNullOrEmpty(extendTimeOut))
           {
               extendTimeOut = "10000";
               XMLOperate.SetConfigValue("ExtendTimeOut", extendTimeOut);
           }
           GlobalStatic.Instance.ExtendTimeOut = extendTimeOut.ToIntGlobal(10000);
           // The timeout has a floor in memory only. For example, a stored 3000 runs as 5000,
           // while the file keeps 3000.
           if (GlobalStatic.Instance.ExtendTimeOut < 5000) GlobalStatic.Instance.ExtendTimeOut = 5000;

           string isSavePicture = XMLOperate.GetConfigValue("IsSavePicture");
           if (string.IsNullOrEmpty(isSavePicture))
           {
               isSavePicture = "false";
               XMLOperate.SetConfigValue("IsSavePicture", "false");
           }
           GlobalStatic.Instance.IsSavePicture = isSavePicture == "true";

           // The path is created empty only when the key is absent; an empty stored path is kept.
           string focusSoftPath = XMLOperate.GetConfigValue("FocusSoftPath");
           if (focusSoftPath == null)
           {
               focusSoftPath = "";
               XMLOperate.SetConfigValue("FocusSoftPath", focusSoftPath);
           }
           GlobalStatic.Instance.FocusSoftPath = focusSoftPath;

           // This flag and FocusPosionClose check only for null. An absent key becomes "true", but
           // an empty stored value reads as off.
           string isNoFocusMode = XMLOperate.GetConfigValue("IsNoFocusMode");
           if (isNoFocusMode == null)
           {
               isNoFocusMode = "true";
               XMLOperate.SetConfigValue("IsNoFocusMode", isNoFocusMode);
           }
           GlobalStatic.Instance.IsNoFocusMode = isNoFocusMode == "true";

           string focusPosionClose = XMLOperate.GetConfigValue("FocusPosionClose");
           if (focusPosionClose == null)
           {
               focusPosionClose = "true";
               XMLOperate.SetConfigValue("FocusPosionClose", focusPosionClose);
           }
           GlobalStatic.Instance.FocusPosionClose = focusPosionClose == "true";

           string logUrlAddress = XMLOperate.GetConfigValue("LogUrlAddress");
           if (string.IsNullOrEmpty(logUrlAddress))
           {
               logUrlAddress = "false";
               XMLOperate.SetConfigValue("LogUrlAddress", logUrlAddress);
           }
           GlobalStatic.Instance.LogUrlAddress = logUrlAddress == "true";

           // A missing width is stored as "58". The text is converted with ToIntGlobal, with no
           // default argument.
           string printerWidth = XMLOperate.GetConfigValue("PrinterWidth");
           if (string.IsNullOrEmpty(printerWidth))
           {
               printerWidth = "58";
               XMLOperate.SetConfigValue("PrinterWidth", printerWidth);
           }
           GlobalStatic.Instance.PrinterWidth = printerWidth.ToIntGlobal();

           // On by default: a missing value is stored as "true".
           string manuallyEnterPayCode = XMLOperate.GetConfigValue("ManuallyEnterPayCode");
           if (string.IsNullOrEmpty(manuallyEnterPayCode))
           {
               manuallyEnterPayCode = "true";
               XMLOperate.SetConfigValue("ManuallyEnterPayCode", manuallyEnterPayCode);
           }
           GlobalStatic.Instance.ManuallyEnterPayCode = manuallyEnterPayCode == "true";

           GlobalStatic.Instance.LocationPosFilePath = XMLOperate.GetConfigValue("LocationPosFilePath");
           GlobalStatic.Instance.LocationDebug = XMLOperate.GetConfigValue("LocationDebug") == "true";
           GlobalStatic.Instance.LocationLeft = XMLOperate.GetConfigValue("LocationLeft").ToIntGlobal(0);
           GlobalStatic.Instance.LocationTop = XMLOperate.GetConfigValue("LocationTop").ToIntGlobal(0);
           GlobalStatic.Instance.LocationRight = XMLOperate.GetConfigValue("LocationRight").ToIntGlobal(0);
           GlobalStatic.Instance.LocationBottom = XMLOperate.GetConfigValue("LocationBottom").ToIntGlobal(0);
           // Types above 5 fall back to 0, so a stored 7 becomes "0". Values at or below 5 are
           // kept, including negative ones such as -1. The result is held as text.
           int locationType = XMLOperate.GetConfigValue("LocationType").ToIntGlobal(0);
           if (locationType > 5) locationType = 0;
           GlobalStatic.Instance.LocationType = locationType.ToString();

           string logMoneyWindowKeys = XMLOperate.GetConfigValue("LogMoneyWindowKeys");
           if (string.IsNullOrEmpty(logMoneyWindowKeys))
           {
               logMoneyWindowKeys = "false";
               XMLOperate.SetConfigValue("LogMoneyWindowKeys", logMoneyWindowKeys);
           }
           GlobalStatic.Instance.LogMoneyWindowKeys = logMoneyWindowKeys == "true";

           // The key name starts with a lowercase letter, unlike the other keys. A missing value
           // is stored as "true", so saving is on by default.
           string isSaveJietu = XMLOperate.GetConfigValue("isSaveJietu");
           if (string.IsNullOrEmpty(isSaveJietu))
           {
               isSaveJietu = "true";
               XMLOperate.SetConfigValue("isSaveJietu", isSaveJietu);
           }
           GlobalStatic.Instance.IsSaveJietu = isSaveJietu == "true";
           }
   }
}
