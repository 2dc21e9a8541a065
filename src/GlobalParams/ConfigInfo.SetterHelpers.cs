/*
 * Thin static wrappers that take loosely typed arguments, cast them to concrete types such as
 * string, DirectoryInfo, M_HotKey, Encoding, char[] or string[], and forward them to framework
 * calls, Exetension helpers or other ConfigInfo members. A large group writes parsed settings into
 * properties of the shared GlobalStatic.Instance singleton, and a few getters read them back.
 * Because the setters share that one instance, the last call for a property wins and every reader
 * sees it. Every wrapper is marked NoInlining, so each one stays a distinct call. A wrong argument
 * type throws InvalidCastException at the cast, and a null string throws NullReferenceException
 * wherever a member is called on it.
 */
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
		/// Passes the object through uncast, so which inputs convert and what comes back for bad
		/// input depend entirely on Exetension.ObjectToInt.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int ToInt(object d) { return Exetension.ObjectToInt(d); }
		/// <summary>
		/// Gives the start index of the last match, or -1 when absent; for example "a/b/c" searched
		/// for "/" gives 3. The string overload compares using the current culture.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int LastIndexOf(object d, object o) { return ((String)d).LastIndexOf((String)o); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int GetLength(object d) { return ((String)d).Length; }
		/// <summary>
		/// Takes t characters starting at o and throws ArgumentOutOfRangeException if o + t exceeds
		/// the length; with the index 3 from "a/b/c", Substring(d, 0, 3) yields "a/b".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object Substring(object d, int o, int t) { return ((String)d).Substring(o, t); }
		/// <summary>
		/// Uses C# string concatenation, which treats a null operand as empty, so a null part does
		/// not throw here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object Concat3(object d, object o, object t) { return (String)d + (String)o + (String)t; }
		/// <summary>
		/// Returns the full paths of files directly inside the directory, as a string[] boxed to
		/// object; subdirectories are not searched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetFiles(object d) { return Directory.GetFiles((String)d); }
		/// <summary>
		/// Unlike the other path helpers, this expects a DirectoryInfo rather than a path string,
		/// and it returns only the immediate child directories.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetDirectories(object d) { return ((DirectoryInfo) d).GetDirectories(); }
		/// <summary>
		/// Both arguments are cast to string and passed to CopyFolder in the order given.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void CallCopyFolder(object d, object o) { CopyFolder((String)d, (String)o); }
		/// <summary>
		/// The string != operator compares values, not references, so two equal strings built
		/// separately are not "not equal", and two nulls compare equal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool NotEquals(object d, object o) { return (String)d != (String)o; }
		/// <summary>
		/// Empty entries are kept: "a,,b" split on ',' gives three parts, "a", "" and "b".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object SplitChars(object d, object o) { return ((String)d).Split((char[])o); }
		/// <summary>
		/// Whitespace-only text is not treated as empty, so "  " returns false; combine with Trim
		/// when blanks should count as missing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool IsNullOrEmpty(object d) { return String.IsNullOrEmpty((String)d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetAppStartPath()  { return GlobalMemory.AppStartPath; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetAppData()  { return GlobalMemory.AppData; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsFirstLogin(bool value) { GlobalStatic.Instance.FirstLogin = value; }
		/// <summary>
		/// The raw object goes to ToPoint without a cast, so that method decides which inputs it
		/// accepts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static Point CallParsePoint(object d) { return ToPoint(d); }
		/// <summary>
		/// The caller's default is forwarded unchanged to GetSetUpIni along with the key cast to
		/// string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int CallGetSetUpIni(object d, int _default) { return GetSetUpIni((String)d, _default); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool EqualsString(object d, object o) { return (String)d == (String)o; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object Trim(object d) { return ((String)d).Trim(); }
		/// <summary>
		/// Counterpart of CallGetSetUpIni: it writes an int value under the key instead of reading
		/// one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void CallSetSetUpIni(object d, int nodeValue) { SetSetUpIni((String)d, nodeValue); }
		/// <summary>
		/// Uses the single-string GetHotKey overload; CallGetHotKeyFromParts further down uses the
		/// string[] overload.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CallGetHotKey(object d) { return GetHotKey((String)d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int ToIntGlobal(object d) { return Exetension.ToIntGlobal((String)d); }
		/// <summary>
		/// Unlike CallGetSetUpIni, this takes no default value and returns an object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CallGetSetUpIni2(object d) { return GetSetUpIni2((String)d); }
		/// <summary>
		/// Like CallParsePoint, the object reaches ToRectangle uncast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static Rectangle CallParseRectangle(object d) { return ToRectangle(d); }
		/// <summary>
		/// Returns whatever string the singleton holds now; SetRefundMoneyTemplate near the end
		/// replaces it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetRefundMoneyTemplate()  { return GlobalStatic.Instance.RefundMoneyTemplate; }
		/// <summary>
		/// Reads the value that SetPaySuccessTemplate near the end writes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetPaySuccessTemplate()  { return GlobalStatic.Instance.PaySuccessTemplate; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetShiftTemplate()  { return GlobalStatic.Instance.ShiftTemplate; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetSumStasticsTemplate()  { return GlobalStatic.Instance.SumStasticsTemplate; }
		/// <summary>
		/// Looks up an encoding by name and throws ArgumentException for a name the runtime does
		/// not know; the result is boxed, and SetPrinterEncodeing casts it back to Encoding.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetEncoding(object d) { return Encoding.GetEncoding((String)d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetCodeReturnRegex(object d) { GlobalStatic.Instance.CodeReturnRegex = (String)d; }
		/// <summary>
		/// Turning the text into a DisturbImage value, including what an unknown name yields, is
		/// left to Exetension.GetEnumDisturb.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static DisturbImage CallParseDisturbImage(object d) { return Exetension.GetEnumDisturb((String)d); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetNeverUpdate(bool value) { GlobalStatic.Instance.NeverUpdate = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetLogHttpPostRaw(bool value) { GlobalStatic.Instance.LogHttpPostRaw = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIgnoreScanCodeRegex(object d) { GlobalStatic.Instance.IgnoreScanCodeRegex = (String)d; }
		/// <summary>
		/// The string overload of StartsWith compares using the current culture, not ordinally.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool StartsWith(object d, object o) { return ((String)d).StartsWith((String)o); }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetSuspendProcessName(object d) { GlobalStatic.Instance.SuspendProcessName = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetHideHuluWatingPngs(bool value) { GlobalStatic.Instance.HideWelbenoWatingPngs = value; }
		/// <summary>
		/// Paired with GetHttpWebRequestTimeout just below, which reads the same singleton property
		/// back.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetHttpWebRequestTimeout(int value) { GlobalStatic.Instance.HttpWebRequestTimeout = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static int GetHttpWebRequestTimeout()  { return GlobalStatic.Instance.HttpWebRequestTimeout; }
		/// <summary>
		/// Turns a type handle, as produced by typeof, back into a Type object so it can be passed
		/// to GetEnumValues.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static Type GetTypeFromHandle(RuntimeTypeHandle d) { return Type.GetTypeFromHandle(d); }
		/// <summary>
		/// Enum.GetValues returns an Array of the enum's values ordered by the unsigned magnitude
		/// of their underlying numbers, not by declaration order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetEnumValues(Type d) { return Enum.GetValues(d); }
		/// <summary>
		/// The non-generic enumerator yields each enum value boxed, so consumers must cast every
		/// item back to the enum type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object GetArrayEnumerator(object d) { return ((Array)d).GetEnumerator(); }
		/// <summary>
		/// Lower-casing follows the current culture, so results for some letters can differ between
		/// machines.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object ToLower(object d) { return ((String)d).ToLower(); }
		/// <summary>
		/// The options value controls empty parts: with RemoveEmptyEntries, "Ctrl+Shift+A" split on
		/// "+" gives "Ctrl", "Shift" and "A", and doubled separators leave no blanks.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object SplitStrings(object d, object o, StringSplitOptions t) { return ((String)d).Split((String[])o, t); }
		/// <summary>
		/// Casts to string[], so a result from SplitStrings can be passed straight in.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static object CallGetHotKeyFromParts(object d) { return GetHotKey((String[])d); }
		/// <summary>
		/// Whether a key counts as a modifier is decided by Exetension.IsKeyModifiers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static bool IsKeyModifiers(Keys _key) { return Exetension.IsKeyModifiers(_key); }
		/// <summary>
		/// The assignment compiles only because M_HotKey is a class, so this and the following
		/// setters change the caller's object in place.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetRealKeyModifier(object d, Keys o) { ((M_HotKey)d).RealKeyModifier = o; }
		/// <summary>
		/// Converts a WinForms Keys value into the separate KeyModifiers type used by
		/// M_HotKey.KeyModifier.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static KeyModifiers GetKeyModifier(Keys _key) { return Exetension.GetKeyModifier(_key); }
		/// <summary>
		/// Stores the converted modifier; RealKeyModifier, set above, keeps the original Keys value
		/// alongside it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyModifier(object d, KeyModifiers o) { ((M_HotKey)d).KeyModifier = o; }
		/// <summary>
		/// Sets the main key on the same M_HotKey object that the modifier setters change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKey(object d, Keys o) { ((M_HotKey)d).Key = o; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIgnoreVersion(object d) { GlobalStatic.Instance.IgnoreVersion = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVersionUpdate(object d) { GlobalStatic.Instance.VersionUpdate = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetProxyIP(object d) { GlobalStatic.Instance.ProxyIP = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsRecordPWD(bool value) { GlobalStatic.Instance.IsRecordPWD = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsAutoLogin(bool value) { GlobalStatic.Instance.IsAutoLogin = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetScanCodeAutoMoneyPage(bool value) { GlobalStatic.Instance.ScanCodeAutoMoneyPage = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetReceiveMoneyPageScanCodeAutoReceive(bool value) { GlobalStatic.Instance.ReceiveMoneyPageScanCodeAutoReceive = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetEnableUsbScanCode(bool value) { GlobalStatic.Instance.EnableUsbScanCode = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetScanCodeTimeOut(int value) { GlobalStatic.Instance.ScanCodeTimeOut = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetEnabelSerialPortScanCode(bool value) { GlobalStatic.Instance.EnabelSerialPortScanCode = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetSerialPortScanCodeName(object d) { GlobalStatic.Instance.SerialPortScanCodeName = (String)d; }
		/// <summary>
		/// The singleton stores a reference to the M_HotKey object, so later SetKey or
		/// SetKeyModifier calls on that object are also seen through GlobalStatic.Instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeysReceiveMoeny(object d) { GlobalStatic.Instance.KeysReceiveMoeny = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeysOrderDetail(object d) { GlobalStatic.Instance.KeysOrderDetail = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyJiaojieban(object d) { GlobalStatic.Instance.KeyJiaojieban = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyHideShowKeyBoard(object d) { GlobalStatic.Instance.KeyHideShowKeyBoard = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyReFundPage(object d) { GlobalStatic.Instance.KeyReFundPage = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeySumPage(object d) { GlobalStatic.Instance.KeySumPage = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyCloseForm(object d) { GlobalStatic.Instance.KeyCloseForm = (M_HotKey)d; }
		/// <summary>
		/// Both SetKeysReceiveMoeny above and this method take an M_HotKey but write to different
		/// singleton properties, KeysReceiveMoeny and KeyReceiveMoeny.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyReceiveMoeny(object d) { GlobalStatic.Instance.KeyReceiveMoeny = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyOpenSet(object d) { GlobalStatic.Instance.KeyOpenSet = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyDetailPort(object d) { GlobalStatic.Instance.KeyDetailPort = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyNumberTwo(object d) { GlobalStatic.Instance.KeyNumberTwo = (M_HotKey)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsProtectProcess(bool value) { GlobalStatic.Instance.IsProtectProcess = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsXuanfuSizeType(int value) { GlobalStatic.Instance.IsXuanfuSizeType = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsStartVoliceService(bool value) { GlobalStatic.Instance.IsStartVoliceService = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetSoundType(int value) { GlobalStatic.Instance.SoundType = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetReceiveSuccessAutoClose(bool value) { GlobalStatic.Instance.ReceiveSuccessAutoClose = value; }
		/// <summary>
		/// Takes the M_PrinterType enum directly, so no string cast happens here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPrinterType(M_Model.M_PrinterType value) { GlobalStatic.Instance.PrinterType = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetLPTNumber(object d) { GlobalStatic.Instance.LPTNumber = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPrinterPort(int value) { GlobalStatic.Instance.PrinterPort = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPrinterIP(object d) { GlobalStatic.Instance.PrinterIP = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPayPrinterTime(int value) { GlobalStatic.Instance.PayPrinterTime = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetRefundPrinterEnable(bool value) { GlobalStatic.Instance.RefundPrinterEnable = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetRefundPrinterTime(int value) { GlobalStatic.Instance.RefundPrinterTime = value; }
		/// <summary>
		/// Unlike the other timing setters, which take int, this one takes a decimal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetCloseFormAutoTime(decimal value) { GlobalStatic.Instance.CloseFormAutoTime = value; }
		/// <summary>
		/// Throws InvalidCastException unless the argument is an Encoding, such as one returned by
		/// GetEncoding above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPrinterEncodeing(object d) { GlobalStatic.Instance.PrinterEncodeing = (Encoding)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetIsPayWayBill(bool value) { GlobalStatic.Instance.IsPayWayBill = value; }
		/// <summary>
		/// Takes the M_RecoginzeMoneyType enum value directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetCurrentMoneyRec(M_Model.M_RecoginzeMoneyType value) { GlobalStatic.Instance.CurrentMoneyRec = value; }
		/// <summary>
		/// The OCR area is kept as four separate ints, X, Y, Width and Height, rather than as one
		/// Rectangle, so each setter changes one edge value on its own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRX(int value) { GlobalStatic.Instance.OCRX = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRY(int value) { GlobalStatic.Instance.OCRY = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRWidth(int value) { GlobalStatic.Instance.OCRWidth = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRHeight(int value) { GlobalStatic.Instance.OCRHeight = value; }
		/// <summary>
		/// Stores an int timing value for OCR alongside the area values above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetOCRMillSecond(int value) { GlobalStatic.Instance.OCRMillSecond = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetLedSerialPortMoney(object d) { GlobalStatic.Instance.LedSerialPortMoney = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormclassName(object d) { GlobalStatic.Instance.FormclassName = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormLoaction(object d) { GlobalStatic.Instance.FormLoaction = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormText(object d) { GlobalStatic.Instance.FormText = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormCindex(object d) { GlobalStatic.Instance.FormCindex = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormErrorRange(int value) { GlobalStatic.Instance.FormErrorRange = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormWindowDisplay(object d) { GlobalStatic.Instance.FormWindowDisplay = (String)d; }
		/// <summary>
		/// The setters ending in Read write the _Read property set, which mirrors the six Form
		/// settings above, so the two groups are stored independently.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormclassNameRead(object d) { GlobalStatic.Instance.FormclassName_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormLoactionRead(object d) { GlobalStatic.Instance.FormLoaction_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormTextRead(object d) { GlobalStatic.Instance.FormText_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormCindexRead(object d) { GlobalStatic.Instance.FormCindex_Read = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormErrorRangeRead(int value) { GlobalStatic.Instance.FormErrorRange_Read = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormWindowDisplayRead(object d) { GlobalStatic.Instance.FormWindowDisplay_Read = (String)d; }
		/// <summary>
		/// Has no counterpart among the non-Read Form setters above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetFormTimeRead(int value) { GlobalStatic.Instance.FormTimeRead = value; }
		/// <summary>
		/// The incoming and outgoing virtual ports each store a name and a baud rate, with In and
		/// Out kept separate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVirtualPortNameIn(object d) { GlobalStatic.Instance.VirtualPortNameIn = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVirtualPortBaurateIn(int value) { GlobalStatic.Instance.VirtualPortBaurateIn = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVirtualPortNameOut(object d) { GlobalStatic.Instance.VirtualPortNameOut = (String)d; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetVirtualPortBaurateOut(int value) { GlobalStatic.Instance.VirtualPortBaurateOut = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetReceiveMoenyVisable(bool value) { GlobalStatic.Instance.ReceiveMoenyVisable = value; }
		/// <summary>
		/// Writes the property Paid_sendkey_timeout, whose name differs in form from this setter's.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPaidSendkeyTimeout(int value) { GlobalStatic.Instance.Paid_sendkey_timeout = value; }
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyBoardScanJiaqiangRegex(object d) { GlobalStatic.Instance.KeyBoardScanJiaqiangRegex = (String)d; }
		/// <summary>
		/// Takes the M_KeyBoardType enum directly, so no conversion happens here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetKeyBoardType(M_Model.M_KeyBoardType value) { GlobalStatic.Instance.KeyBoardType = value; }
		/// <summary>
		/// Replaces the template string that GetRefundMoneyTemplate returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetRefundMoneyTemplate(object d) { GlobalStatic.Instance.RefundMoneyTemplate = (String)d; }
		/// <summary>
		/// Replaces the template string that GetPaySuccessTemplate returns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal static void SetPaySuccessTemplate(object d) { GlobalStatic.Instance.PaySuccessTemplate = (String)d; }
    }
}
