/*
 * Resets every setting to a default, stores and loads the hot-key remapping list in the shared XML
 * settings document, and sets up the class's static state. SaveDefault pushes each default through
 * its setter and swaps four shared lists on GlobalStatic for new empty ones. SetM_HotKey_Maps
 * rebuilds one XML element from a list and saves it. GetM_HotKey_Maps parses the same attributes
 * back in element order, so the two round-trip. The remaining methods are thin wrappers that cast
 * object arguments and forward to file, XML, process, threading, string or logging calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using M_Model;
namespace GlobalParams
{
	public partial class ConfigInfo
	{
		/// <summary>
		/// Applies defaults one setter at a time. Three hot keys get a concrete key through SetKey:
		/// Tab for showing and hiding the keyboard, Escape for closing the form, and Return for the
		/// receive-money key. Every other hot key gets a fresh, unset M_HotKey.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveDefault()
		{
			SetIgnoreVersion("");
			SetVersionUpdate("");
			SetProxyIP("");
			SetIsRecordPWD(false);
			SetIsAutoLogin(false);
			SetScanCodeAutoMoneyPage(true);
			SetReceiveMoneyPageScanCodeAutoReceive(false);
			SetEnableUsbScanCode(true);
			SetScanCodeTimeOut(300);
			SetEnabelSerialPortScanCode(false);
			SetSerialPortScanCodeName("");
			SetKeysReceiveMoeny(new M_HotKey());
			SetKeysOrderDetail(new M_HotKey());
			SetKeyJiaojieban(new M_HotKey());
			// Each hot key is its own new instance, so no two settings share one mutable object.
			M_HotKey catchCodeHotKey = new M_HotKey();
			SetKey(catchCodeHotKey, Keys.Tab);
			SetKeyHideShowKeyBoard(catchCodeHotKey);
			SetKeyReFundPage(new M_HotKey());
			SetKeySumPage(new M_HotKey());
			M_HotKey exitHotKey = new M_HotKey();
			SetKey(exitHotKey, Keys.Escape);
			SetKeyCloseForm(exitHotKey);
			M_HotKey submitHotKey = new M_HotKey();
			SetKey(submitHotKey, Keys.Return);
			SetKeyReceiveMoeny(submitHotKey);
			SetKeyOpenSet(new M_HotKey());
			SetKeyDetailPort(new M_HotKey());
			SetKeyNumberTwo(new M_HotKey());
			SetIsProtectProcess(true);
			SetIsXuanfuSizeType(2);
			SetIsStartVoliceService(true);
			SetSoundType(0);
			SetReceiveSuccessAutoClose(true);
			SetPrinterType(0);
			// Some defaults come from ReadString lookups rather than literals; the location
			// default uses the same lookup for both the write and read form settings.
			SetLPTNumber((string)ReadString(5870));
			SetPrinterPort(9600);
			SetPrinterIP("");
			SetPayPrinterTime(1);
			SetRefundPrinterEnable(true);
			SetRefundPrinterTime(1);
			SetCloseFormAutoTime(2m);
			// The printer encoding is resolved by GetEncoding from a looked-up name rather than
			// stored as a literal.
			SetPrinterEncodeing(GetEncoding(ReadString(3958)));
			SetIsPayWayBill(true);
			SetCurrentMoneyRec(0);
			SetOCRX(0);
			SetOCRY(0);
			SetOCRWidth(10);
			SetOCRHeight(10);
			SetOCRMillSecond(1000);
			SetLedSerialPortMoney("");
			SetFormclassName("");
			SetFormLoaction((string)ReadString(5880));
			SetFormText("");
			SetFormCindex("");
			SetFormErrorRange(20);
			SetFormWindowDisplay("");
			SetFormclassNameRead("");
			SetFormLoactionRead((string)ReadString(5880));
			SetFormTextRead("");
			SetFormCindexRead("");
			SetFormErrorRangeRead(20);
			SetFormWindowDisplayRead("");
			SetFormTimeRead(1000);
			// These assign new empty lists rather than clearing the old ones, so any code still
			// holding a reference to a previous list keeps its old contents.
			GlobalStatic.Instance.ClearTableTongyong = new List<M_ClearTable>();
			GlobalStatic.Instance.ClearTableZhifubao = new List<M_ClearTable>();
			GlobalStatic.Instance.ClearTableWeChat = new List<M_ClearTable>();
			GlobalStatic.Instance.ClearTableYunshanfu = new List<M_ClearTable>();
			SetVirtualPortNameIn("");
			SetVirtualPortBaurateIn(9600);
			SetVirtualPortNameOut("");
			SetVirtualPortBaurateOut(9600);
			SetReceiveMoenyVisable(false);
			SetPaidSendkeyTimeout(100);
			SetKeyBoardScanJiaqiangRegex((string)ReadString(5894));
			// The keyboard type is stored as the enum value with underlying number 1.
			SetKeyBoardType((M_KeyBoardType)1);
			SetRefundMoneyTemplate("");
			SetPaySuccessTemplate("");
			// These three values are written straight onto GlobalStatic without going through a
			// ConfigInfo setter.
			GlobalStatic.Instance.ShiftTemplate = "";
			GlobalStatic.Instance.KeyBoardDebug = false;
			GlobalStatic.Instance.IsPayEnable = true;
			SetLogHttpPostRaw(false);
		}

		/// <summary>
		/// Replaces the stored hot-key maps with the given list and saves the whole settings
		/// document.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetM_HotKey_Maps(List<M_HotKey_Map> list)
		{
			XmlDocument allSetUpIni = ConfigInfo.GetAllSetUpIni;
			XmlNode xmlNode = allSetUpIni.SelectSingleNode((string)ReadString(256));
			XmlNode xmlNode2 = allSetUpIni.SelectSingleNode((string)ReadString(5962));
			// If the maps element is absent, a new one is created and attached under the parent
			// node found above. Otherwise the existing element is emptied, so the list replaces
			// the stored maps instead of adding to them.
			if (xmlNode2 == null)
			{
				xmlNode2 = allSetUpIni.CreateElement((string)ReadString(6004));
				xmlNode.AppendChild(xmlNode2);
			}
			else
			{
				// Index 0 is removed repeatedly because ChildNodes is a live list; removing nodes
				// while enumerating it with foreach would invalidate the enumeration.
				while (xmlNode2.ChildNodes != null && xmlNode2.ChildNodes.Count > 0)
				{
					XmlNode node = xmlNode2.ChildNodes[0];
					xmlNode2.RemoveChild(node);
				}
			}
			// A null list still saves, leaving an empty maps element, so all stored maps are
			// erased.
			if (list != null)
			{
				foreach (M_HotKey_Map m_HotKey_Map in list)
				{
					XmlElement xmlElement = allSetUpIni.CreateElement((string)ReadString(5676));
					// Each attribute packs the modifier and key as integers joined by a separator
					// string. For example, a map whose yuan key is Keys.Tab with a modifier of 0
					// gives "0", then the separator, then "9". GetHotKeyFromChar reverses this
					// format on load.
					xmlElement.SetAttribute((string)ReadString(6034), (int)m_HotKey_Map.yuan.RealKeyModifier + (string)ReadString(82) + (int)m_HotKey_Map.yuan.Key);
					xmlElement.SetAttribute((string)ReadString(6046), (int)m_HotKey_Map.to1.RealKeyModifier + (string)ReadString(82) + (int)m_HotKey_Map.to1.Key);
					xmlElement.SetAttribute((string)ReadString(6056), (int)m_HotKey_Map.to2.RealKeyModifier + (string)ReadString(82) + (int)m_HotKey_Map.to2.Key);
					xmlNode2.AppendChild(xmlElement);
				}
			}
			// The result of Save only chooses which text is logged next to the process id; the
			// caller is not told whether saving failed.
			bool flag = Save(allSetUpIni);
			LogFileHelper.LoggerManagerHelp.AddInfo(string.Concat(new object[]
			{
				ReadString(126),
				Process.GetCurrentProcess().Id,
				ReadString(6066),
				flag ? ReadString(352) : ReadString(344),
				ReadString(360)
			}));
		}

		/// <summary>
		/// Builds the map list from the stored element, one entry per child node, in document
		/// order. A missing element yields an empty list. A child that lacks any of the three
		/// attributes makes the indexer return null, and reading InnerText then throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<M_HotKey_Map> GetM_HotKey_Maps()
		{
			List<M_HotKey_Map> list = new List<M_HotKey_Map>();
			XmlNode setUpNode = ConfigInfo.GetSetUpNode((string)ReadString(6004));
			if (setUpNode != null)
			{
				foreach (XmlNode xmlNode in setUpNode.ChildNodes)
				{
					M_HotKey_Map m_HotKey_Map = new M_HotKey_Map();
					m_HotKey_Map.yuan = GetHotKeyFromChar(xmlNode.Attributes[(string)ReadString(6034)].InnerText);
					m_HotKey_Map.to1 = GetHotKeyFromChar(xmlNode.Attributes[(string)ReadString(6046)].InnerText);
					m_HotKey_Map.to2 = GetHotKeyFromChar(xmlNode.Attributes[(string)ReadString(6056)].InnerText);
					list.Add(m_HotKey_Map);
				}
			}
			return list;
		}

		/// <summary>
		/// The instance constructor runs EnsureInitialized before handing the new object to
		/// InitializeInstance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigInfo()
		{
			EnsureInitialized();
			InitializeInstance(this);
		}

		/// <summary>
		/// InitializeStatics and EnsureInitialized run before any field below is assigned. The file
		/// paths start empty, the document starts null, and loading and saving each get their own
		/// lock object. IsSave starts true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static ConfigInfo()
		{
			InitializeStatics();
			EnsureInitialized();
			startPoint = new Point(0, 0);
			moneyReceivePoint = default(Point);
			backupFilePath = "";
			configFilePath = "";
			setUpDocument = null;
			loadLock = new object();
			IsSave = true;
			saveLock = new object();
			// The four setting texts are read from ReadString once, when the type is first used.
			settingText1 = (string)ReadString(6156);
			settingText2 = (string)ReadString(6298);
			settingText3 = (string)ReadString(6442);
			settingText4 = (string)ReadString(6582);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAppDataDirectory()
		{
			return GlobalMemory.AppDataHulu;
		}

		/// <summary>
		/// Returns the value stored under the integer index d by the external lookup. Callers cast
		/// the result to string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReadString(int d)
		{
			return xm9Q5k81ckBeYfEdv3.LVC0LgNgbsUribfX5f.IEaWaEYi3Y(d);
		}

		/// <summary>
		/// Path.Combine returns o unchanged when o is an absolute path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CombinePath(object d, object o)
		{
			return Path.Combine((string)d, (string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool DirectoryExists(object d)
		{
			return Directory.Exists((string)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateDirectory(object d)
		{
			return Directory.CreateDirectory((string)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysTrue()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AlwaysFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Point ToScreenPoint(Point _point)
		{
			return GlobalStatic.CheckScreenPoint(_point);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatThree(object d, object o, object t)
		{
			return string.Concat(new object[]
			{
				d,
				o,
				t
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSetUpIniValue(object d, object o)
		{
			SetSetUpIni((string)d, (string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool FileExists(object d)
		{
			return File.Exists((string)d);
		}

		/// <summary>
		/// Setting XmlResolver to null before Load stops the document from fetching external DTDs
		/// or entities while parsing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LoadDocument(object d, object o)
		{
			XmlDocument document = (XmlDocument)d;
			document.XmlResolver = null;
			document.Load((string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrentProcess()
		{
			return Process.GetCurrentProcess();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetProcessId(object d)
		{
			return ((Process)d).Id;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LogError(object d, object o)
		{
			LogFileHelper.LoggerManagerHelp.AddError((string)d, (Exception)o);
		}

		/// <summary>
		/// The bool is File.Copy's overwrite flag; with false, an existing target makes the copy
		/// throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CopyFile(object d, object o, bool t)
		{
			File.Copy((string)d, (string)o, t);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void CallHelper()
		{
			RunHelperHook();
		}

		/// <summary>
		/// Monitor.Exit throws SynchronizationLockException unless the calling thread currently
		/// holds the lock on d.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void MonitorExit(object d)
		{
			Monitor.Exit(d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateElement(object d, object o)
		{
			return ((XmlDocument)d).CreateElement((string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AppendChild(object d, object o)
		{
			return ((XmlNode)d).AppendChild((XmlNode)o);
		}

		/// <summary>
		/// Saving goes through ConfigInfo.Save, which reports success as a bool. SaveToFile instead
		/// writes straight to a path with XmlDocument.Save.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool SaveDocument(object d)
		{
			return Save((XmlDocument)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LogInfo(object d)
		{
			LogFileHelper.LoggerManagerHelp.AddInfo((string)d);
		}

		/// <summary>
		/// string.Concat with a single null argument returns an empty string rather than null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatOne(object d)
		{
			return string.Concat(d);
		}

		/// <summary>
		/// Exposes the same shared document that SetM_HotKey_Maps edits, typed as object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAllSetUpIniObject()
		{
			return ConfigInfo.GetAllSetUpIni;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatTwo(object d, object o)
		{
			return string.Concat((string)d, (string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SelectNode(object d, object o)
		{
			return ((XmlNode)d).SelectSingleNode((string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetInnerText(object d, object o)
		{
			((XmlNode)d).InnerText = (string)o;
		}

		/// <summary>
		/// The argument must be an object array; each element is converted to text and joined with
		/// no separator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatArray(object d)
		{
			return string.Concat((object[])d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSetUpNodeObject(object d)
		{
			return ConfigInfo.GetSetUpNode((string)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetInnerText(object d)
		{
			return ((XmlNode)d).InnerText;
		}

		/// <summary>
		/// True for null, empty, or text made only of white-space characters.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrWhiteSpace(object d)
		{
			return string.IsNullOrWhiteSpace((string)d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAttribute(object d, object o, object t)
		{
			((XmlElement)d).SetAttribute((string)o, (string)t);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SaveToFile(object d, object o)
		{
			((XmlDocument)d).Save((string)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void LogFatal(object d, object o)
		{
			LogFileHelper.LoggerManagerHelp.AddFatal((string)d, (Exception)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SaveToStream(object d, object o)
		{
			((XmlDocument)d).Save((Stream)o);
		}

		/// <summary>
		/// The argument must implement IDisposable, otherwise the cast throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object d)
		{
			((IDisposable)d).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChildNodes(object d)
		{
			return ((XmlNode)d).ChildNodes;
		}

		/// <summary>
		/// With the next two wrappers this forms an enumeration sequence: MoveNext must return true
		/// before GetCurrent is read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNodeEnumerator(object d)
		{
			return ((XmlNodeList)d).GetEnumerator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCurrent(object d)
		{
			return ((IEnumerator)d).Current;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNodeName(object d)
		{
			return ((XmlNode)d).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoveNext(object d)
		{
			return ((IEnumerator)d).MoveNext();
		}

		/// <summary>
		/// The argument must be a List&lt;string&gt;; any other type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetListCount(object d)
		{
			return ((List<string>)d).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ListToArray(object d)
		{
			return ((List<string>)d).ToArray();
		}

		/// <summary>
		/// Forwards a key to GetSetUpIni and returns its result as object. It pairs with
		/// SetSetUpIniValue for writing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSetUpIniValue(object d)
		{
			return GetSetUpIni((string)d);
		}
	}
}
