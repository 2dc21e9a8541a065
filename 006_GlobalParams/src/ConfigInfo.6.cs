using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using M_Model;
using System.Runtime.CompilerServices;

namespace GlobalParams
{
    /// <summary>
    /// 配置文件全局静态类
    /// </summary>
    public partial class ConfigInfo
    {
		/// <summary>
		/// Every helper here takes its arguments as object and casts inside, so a wrong runtime
		/// type throws InvalidCastException at the call. NoInlining keeps each one as its own stack
		/// frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int ToInt(object d) { return Exetension.ObjectToInt(d); }
		/// <summary>
		/// Returns -1 when o does not occur. The search uses the current culture.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int LastIndexOf(object d, object o) { return ((String)d).LastIndexOf((String)o); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int GetLength(object d) { return ((String)d).Length; }
		/// <summary>
		/// Throws ArgumentOutOfRangeException when o is negative or o + t runs past the length,
		/// e.g. Substring("abc", 1, 3).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object Substring(object d, int o, int t) { return ((String)d).Substring(o, t); }
		/// <summary>
		/// In string +, a null argument counts as empty, e.g. Concat3("a", null, "b") gives "ab". A
		/// non-string argument still throws at the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object Concat3(object d, object o, object t) { return (String)d + (String)o + (String)t; }
		/// <summary>
		/// Returns full paths of the files in that directory only, not in its subdirectories. A
		/// missing directory throws DirectoryNotFoundException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetFiles(object d) { return Directory.GetFiles((String)d); }
		/// <summary>
		/// Null elements count as empty, but a null array throws ArgumentNullException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object ConcatArray(object d) { return String.Concat((String[])d); }
		/// <summary>
		/// Returns only the immediate subdirectories, so going deeper is up to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetDirectories(object d) { return ((DirectoryInfo) d).GetDirectories(); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void CallCopyFolder(object d, object o) { CopyFolder((String)d, (String)o); }
		/// <summary>
		/// String == compares by value. Two nulls are equal, and a null never equals a non-null
		/// string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool NotEquals(object d, object o) { return (String)d != (String)o; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CallMD5Decrypt(object d) { return EncryptApp.MD5Decrypt((String)d); }
		/// <summary>
		/// Runs of separators give empty entries, e.g. "a,,b" split on ',' yields three parts. A
		/// null or empty separator array splits on whitespace.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object SplitChars(object d, object o) { return ((String)d).Split((char[])o); }
		/// <summary>
		/// Whitespace-only text is not empty here, e.g. "  " returns false. Trim first if blanks
		/// should count as missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool IsNullOrEmpty(object d) { return String.IsNullOrEmpty((String)d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetAppStartPath()  { return GlobalStatic.AppStartPath; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetAppData()  { return GlobalStatic.AppData; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsFirstLogin(bool value) { GlobalStatic.IsFirstLogin = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static Point CallParsePoint(object d) { return ParsePoint(d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int CallGetSetUpIni(object d, int _default) { return GetSetUpIni((String)d, _default); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool EqualsString(object d, object o) { return (String)d == (String)o; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object Trim(object d) { return ((String)d).Trim(); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void CallSetSetUpIni(object d, int nodeValue) { SetSetUpIni((String)d, nodeValue); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CallGetHotKey(object d) { return GetHotKey((String)d); }
		/// <summary>
		/// Unlike ToInt, the argument must already be a string before conversion.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int ToIntGlobal(object d) { return Exetension.ToIntGlobal((String)d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CallGetSetUpIni2(object d) { return GetSetUpIni2((String)d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static Rectangle CallParseRectangle(object d) { return ParseRectangle(d); }
		/// <summary>
		/// The template getters return object, so callers cast the result back to String.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetRefundMoneyTemplate()  { return GlobalStatic.RefundMoneyTemplate; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPaySuccessTemplate()  { return GlobalStatic.PaySuccessTemplate; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetShiftTemplate()  { return GlobalStatic.ShiftTemplate; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetSumStasticsTemplate()  { return GlobalStatic.SumStasticsTemplate; }
		/// <summary>
		/// An unknown encoding name throws ArgumentException. The returned Encoding is the type
		/// SetPrinterEncodeing casts to.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetEncoding(object d) { return Encoding.GetEncoding((String)d); }
		/// <summary>
		/// In these string setters the cast runs before the assignment, so a non-string argument
		/// throws and the previous global value stays in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetCodeReturnRegex(object d) { GlobalStatic.CodeReturnRegex = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static DisturbImage CallParseDisturbImage(object d) { return ParseDisturbImage(d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetNeverUpdate(bool value) { GlobalStatic.NeverUpdate = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetLogHttpPostRaw(bool value) { GlobalStatic.LogHttpPostRaw = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIgnoreScanCodeRegex(object d) { GlobalStatic.IgnoreScanCodeRegex = (String)d; }
		/// <summary>
		/// Uses the current culture. Use an ordinal overload instead if the config text must match
		/// byte for byte.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool StartsWith(object d, object o) { return ((String)d).StartsWith((String)o); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetSuspendProcessName(object d) { GlobalStatic.SuspendProcessName = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetHideHuluWatingPngs(bool value) { GlobalStatic.HideHuluWatingPngs = value; }
		/// <summary>
		/// GetHttpWebRequestTimeout reads this same field back. No range check is made here, so
		/// zero or negative values are stored as given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetHttpWebRequestTimeout(int value) { GlobalStatic.HttpWebRequestTimeout = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int GetHttpWebRequestTimeout()  { return GlobalStatic.HttpWebRequestTimeout; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static Type GetTypeFromHandle(RuntimeTypeHandle d) { return Type.GetTypeFromHandle(d); }
		/// <summary>
		/// Values come back ordered by their numeric value, not by declaration order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetEnumValues(Type d) { return Enum.GetValues(d); }
		/// <summary>
		/// This is a non-generic enumerator, so each enum value arrives boxed and must be cast
		/// back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetArrayEnumerator(object d) { return ((Array)d).GetEnumerator(); }
		/// <summary>
		/// Lowercases with the current culture, so the same setting text can map differently on
		/// machines with different regional settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object ToLower(object d) { return ((String)d).ToLower(); }
		/// <summary>
		/// With StringSplitOptions.RemoveEmptyEntries, the empty pieces between adjacent separators
		/// are dropped, e.g. "a,,b" split on "," gives {"a","b"}.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object SplitStrings(object d, object o, StringSplitOptions t) { return ((String)d).Split((String[])o, t); }
		/// <summary>
		/// The cast to String[] picks the GetHotKey overload that takes parts. A single string must
		/// go through CallGetHotKey instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CallGetHotKeyFromParts(object d) { return GetHotKey((String[])d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool IsKeyModifiers(Keys _key) { return Exetension.IsKeyModifiers(_key); }
		/// <summary>
		/// M_HotKey must be a class, because setting a property through the cast compiles only for
		/// a reference type. This changes the caller's instance in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetRealKeyModifier(object d, Keys o) { ((M_HotKey)d).RealKeyModifier = o; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static KeyModifiers GetKeyModifier(Keys _key) { return Exetension.GetKeyModifier(_key); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyModifier(object d, KeyModifiers o) { ((M_HotKey)d).KeyModifier = o; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKey(object d, Keys o) { ((M_HotKey)d).Key = o; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIgnoreVersion(object d) { GlobalStatic.IgnoreVersion = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVersionUpdate(object d) { GlobalStatic.VersionUpdate = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetProxyIP(object d) { GlobalStatic.ProxyIP = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsRecordPWD(bool value) { GlobalStatic.IsRecordPWD = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsAutoLogin(bool value) { GlobalStatic.IsAutoLogin = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetScanCodeAutoMoneyPage(bool value) { GlobalStatic.ScanCodeAutoMoneyPage = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetReceiveMoneyPageScanCodeAutoReceive(bool value) { GlobalStatic.ReceiveMoneyPageScanCodeAutoReceive = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetEnableUsbScanCode(bool value) { GlobalStatic.EnableUsbScanCode = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetScanCodeTimeOut(int value) { GlobalStatic.ScanCodeTimeOut = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetEnabelSerialPortScanCode(bool value) { GlobalStatic.EnabelSerialPortScanCode = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetSerialPortScanCodeName(object d) { GlobalStatic.SerialPortScanCodeName = (String)d; }
		/// <summary>
		/// The global keeps the same M_HotKey instance that was passed in, so later SetKey or
		/// SetKeyModifier calls on that object change this hot key as well.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeysReceiveMoeny(object d) { GlobalStatic.KeysReceiveMoeny = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeysOrderDetail(object d) { GlobalStatic.KeysOrderDetail = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyJiaojieban(object d) { GlobalStatic.KeyJiaojieban = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyHideShowKeyBoard(object d) { GlobalStatic.KeyHideShowKeyBoard = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyReFundPage(object d) { GlobalStatic.KeyReFundPage = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeySumPage(object d) { GlobalStatic.KeySumPage = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyCloseForm(object d) { GlobalStatic.KeyCloseForm = (M_HotKey)d; }
		/// <summary>
		/// KeyReceiveMoeny is a different field from KeysReceiveMoeny above, and setting one leaves
		/// the other as it was.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyReceiveMoeny(object d) { GlobalStatic.KeyReceiveMoeny = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyOpenSet(object d) { GlobalStatic.KeyOpenSet = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyDetailPort(object d) { GlobalStatic.KeyDetailPort = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyNumberTwo(object d) { GlobalStatic.KeyNumberTwo = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsProtectProcess(bool value) { GlobalStatic.IsProtectProcess = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsXuanfuSizeType(int value) { GlobalStatic.IsXuanfuSizeType = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsStartVoliceService(bool value) { GlobalStatic.IsStartVoliceService = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetSoundType(int value) { GlobalStatic.SoundType = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetReceiveSuccessAutoClose(bool value) { GlobalStatic.ReceiveSuccessAutoClose = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPrinterType(M_Model.M_PrinterType value) { GlobalStatic.PrinterType = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetLPTNumber(object d) { GlobalStatic.LPTNumber = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPrinterPort(int value) { GlobalStatic.PrinterPort = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPrinterIP(object d) { GlobalStatic.PrinterIP = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPayPrinterTime(int value) { GlobalStatic.PayPrinterTime = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetRefundPrinterEnable(bool value) { GlobalStatic.RefundPrinterEnable = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetRefundPrinterTime(int value) { GlobalStatic.RefundPrinterTime = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetCloseFormAutoTime(decimal value) { GlobalStatic.CloseFormAutoTime = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPrinterEncodeing(object d) { GlobalStatic.PrinterEncodeing = (Encoding)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsPayWayBill(bool value) { GlobalStatic.IsPayWayBill = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetCurrentMoneyRec(M_Model.M_RecoginzeMoneyType value) { GlobalStatic.CurrentMoneyRec = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRX(int value) { GlobalStatic.OCRX = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRY(int value) { GlobalStatic.OCRY = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRWidth(int value) { GlobalStatic.OCRWidth = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRHeight(int value) { GlobalStatic.OCRHeight = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRMillSecond(int value) { GlobalStatic.OCRMillSecond = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetLedSerialPortMoney(object d) { GlobalStatic.LedSerialPortMoney = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormclassName(object d) { GlobalStatic.FormclassName = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormLoaction(object d) { GlobalStatic.FormLoaction = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormText(object d) { GlobalStatic.FormText = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormCindex(object d) { GlobalStatic.FormCindex = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormErrorRange(int value) { GlobalStatic.FormErrorRange = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormWindowDisplay(object d) { GlobalStatic.FormWindowDisplay = (String)d; }
		/// <summary>
		/// The _Read fields are a separate group from the Form fields set above, and setting one
		/// group never touches the other.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormclassNameRead(object d) { GlobalStatic.FormclassName_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormLoactionRead(object d) { GlobalStatic.FormLoaction_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormTextRead(object d) { GlobalStatic.FormText_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormCindexRead(object d) { GlobalStatic.FormCindex_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormErrorRangeRead(int value) { GlobalStatic.FormErrorRange_Read = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormWindowDisplayRead(object d) { GlobalStatic.FormWindowDisplay_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormTimeRead(int value) { GlobalStatic.FormTimeRead = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVirtualPortNameIn(object d) { GlobalStatic.VirtualPortNameIn = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVirtualPortBaurateIn(int value) { GlobalStatic.VirtualPortBaurateIn = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVirtualPortNameOut(object d) { GlobalStatic.VirtualPortNameOut = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVirtualPortBaurateOut(int value) { GlobalStatic.VirtualPortBaurateOut = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetReceiveMoenyVisable(bool value) { GlobalStatic.ReceiveMoenyVisable = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPaidSendkeyTimeout(int value) { GlobalStatic.Paid_sendkey_timeout = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyBoardScanJiaqiangRegex(object d) { GlobalStatic.KeyBoardScanJiaqiangRegex = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyBoardType(M_Model.M_KeyBoardType value) { GlobalStatic.KeyBoardType = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetRefundMoneyTemplate(object d) { GlobalStatic.RefundMoneyTemplate = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPaySuccessTemplate(object d) { GlobalStatic.PaySuccessTemplate = (String)d; }
    }
}
