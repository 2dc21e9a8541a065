/*
 * Finds a control inside another application's windows that shows a number, and reads that number.
 * The first call to search walks the windows returned by WinAPI.EnumWindows, except the caller's
 * own, and all their descendants. It records in search_control each control whose digits equal the
 * given text. Later calls to search re-read only those recorded controls and drop any that no
 * longer match, so calls made while the value changes narrow the list down. read first tries the
 * cached finedHwnd, then finds the configured window by class and title and picks the descendant
 * at the configured location within a tolerance. finedHwnd, handerControl and the cached settings
 * are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using CommonHelper;
using CommonHelper.SingleClass;
using LogFileHelper;
using GlobalParams;

namespace KeyBoardHelper
{
    /// <summary>
    /// 入力
    /// </summary>
    public class WindowText
    {
        /// <summary>
        /// A candidate control recorded by search, kept so later searches can re-check it without
        /// walking the window tree again.
        /// </summary>
        public class SEARCH_CONTROL
        {
            /// <summary>
            /// The top-level window the match was found under.
            /// </summary>
            public IntPtr hWnd;
            /// <summary>
            /// The matched control itself; search re-reads its text on later calls.
            /// </summary>
            public IntPtr cWnd;
            /// <summary>
            /// Path of child indices from hWnd down to cWnd, each preceded by a comma. For example,
            /// ",2,0" is the first child of the root's third child.
            /// </summary>
            public string cIndex;
            /// <summary>
            /// The text-reading preference in effect when the match was made.
            /// </summary>
            public bool ext;
            /// <summary>
            /// The trimmed text the control showed when it matched.
            /// </summary>
            public string text;
        }

        /// <summary>
        /// Handles already visited during the current search. It is cleared at the start of each
        /// search, and only the full scan fills it.
        /// </summary>
        private List<IntPtr> finedList;
        /// <summary>
        /// Null until the first search. That call fills it, and later calls only filter it, so it
        /// must be set back to null to force a new full scan.
        /// </summary>
        public List<SEARCH_CONTROL> search_control;
        /// <summary>
        /// 検索結果格納名前
        /// </summary>
        private static IntPtr finedHwnd;
        /// <summary>
        /// 検索ウィンドウ名前　実行前にDBから読んで格納
        /// </summary>
        private static string windowNameDisplay;
        /// <summary>
        /// 検索Windowの場所　実行前にDBから読んで格納
        /// </summary>
        private static string windowReadLoaction;
        /// <summary>
        /// 検索対処子コントロールの場所　実行前にDBから読んで格納
        /// </summary>
        private static string windowCindex;
        /// <summary>
        /// 検索ハンダ
        /// </summary>
        public static IntPtr handerControl = IntPtr.Zero;

        /// <summary>
        /// Handles visited during one findControlByIndex lookup, so a handle is not descended into
        /// twice. read creates a fresh list before each lookup.
        /// </summary>
        private List<IntPtr> finedListTempor;

        public WindowText()
        {
            finedList = new List<IntPtr>();
        }

        /// <summary>
        /// 子窓　リストに格納し
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="ext">　文字同じチェックか？or　文字含んでいるチェックか？</param>
        /// <param name="_this"></param>
        public void search(string txt, bool ext, IntPtr _this)
        {
            List<IntPtr> tempList;
            string result = "";
            object[] strCharin3;
            object[] strCharin5;

            // Cleared each time so handles from an earlier scan do not stop this scan from
            // visiting them.
            finedList.Clear();

            strCharin5 = new object[5];
            strCharin5[0] = "vall = \"";
            strCharin5[1] = txt;
            strCharin5[2] = ",";
            strCharin5[3] = ext;
            strCharin5[4] = "\";";
            LogFileHelper.LoggerManagerHelp.AddInfo(string.Concat(strCharin5));

            if (search_control != null)
            {
                // The loop uses an index rather than foreach because elements are removed while it
                // runs.
                for (int i = 0; i < search_control.Count; i++)
                {
                    result = getTextAny(search_control[i].cWnd, ext);
                    result = result.Trim();

                    strCharin3 = new object[6];
                    strCharin3[0] = "{";
                    strCharin3[1] = search_control[i].hWnd;
                    strCharin3[2] = ",";
                    strCharin3[3] = search_control[i].cWnd;
                    strCharin3[4] = ",";
                    strCharin3[5] = result;
                    LogFileHelper.LoggerManagerHelp.AddInfo(string.Concat(strCharin3));

                    if (CharDeal.OnlyNumber(result) != txt)
                    {
                        // When a remembered candidate's digits differ from txt, it is dropped from
                        // search_control.
                        search_control.RemoveAt(i);
                        // Stepping back one keeps the element that shifted into slot i from being
                        // skipped on the next iteration.
                        i--;
                    }
                }
            }
            else
            {
                search_control = new List<SEARCH_CONTROL>();
                tempList = WinAPI.EnumWindows();
                // The caller's own window is excluded so its own text cannot match.
                tempList.Remove(_this);
                // Top-level handles are marked as visited up front, so a descendant walk that
                // reaches one of them does not scan it again.
                finedList.AddRange(tempList);

                foreach (IntPtr item in tempList)
                {
                    // The last argument starts the index path empty. The fourth is the prefix that
                    // builds the log text for nested controls.
                    searchChild(item, item, txt, string.Concat(".WinTextControls", item, ","), "", ext);
                }
            }

            LogFileHelper.LoggerManagerHelp.AddInfo("search end");
        }

        private void searchChild(IntPtr hWnd, IntPtr cWnd, string txt, string strn, string cIndex, bool ext)
        {
            int i = 0;
            List<IntPtr> tempList = null;
            string temp = "";
            string[] v2;
            // Each child is tested and then recursed into, giving a depth-first walk in the order
            // WinAPI.EnumChildWindows returns handles.
            tempList = WinAPI.EnumChildWindows(cWnd);
            for (; i < tempList.Count; i++)
            {
                // A handle reached by more than one route is checked and recursed into only once
                // per search.
                if (finedList.Contains(tempList[i]))
                {
                    continue;
                }
                finedList.Add(tempList[i]);

                temp = getTextAny(tempList[i], ext);
                temp = temp.Trim();

                v2 = new string[8];
                v2[0] = "tot = GetWindowText(";
                v2[1] = strn;
                v2[2] = ".WinTextControls";
                v2[3] = tempList[i].ToString();
                v2[4] = ",\"";
                v2[5] = (ext ? char.ToString('1') : char.ToString('0'));
                v2[6] = "\";";
                v2[7] = temp;
                LogFileHelper.LoggerManagerHelp.AddInfo(string.Concat(v2));

                // Only the digits of the control's text are compared, and they must equal txt
                // exactly. For example, text "1,234" gives "1234", which matches txt "1234" but
                // not "1,234".
                if (CharDeal.OnlyNumber(temp) == txt)
                {
                    search_control.Add(new SEARCH_CONTROL() {
                        hWnd = hWnd,
                        cWnd = tempList[i],
                        cIndex = cIndex + "," + i,
                        ext = ext,
                        text = temp
                    });
                }

                // The child's position i is appended to the index path, so each match records how
                // to reach it from hWnd.
                searchChild(hWnd, tempList[i], txt, strn + ".WinTextControls" + tempList[i].ToString() + ",", cIndex + "," + i, ext);
            }
        }

        /// <summary>
        /// Reads one kind of text only, with no fallback. exct true asks for the raw text.
        /// </summary>
        private string getText(IntPtr hWnd, bool exct)
        {
            string strn;

            if (exct == true)
            {
                strn = WinAPI.GetWindowTextRaw(hWnd);
            }
            else
            {
                strn = WinAPI.GetWindowText(hWnd);
            }

            return strn;
        }

        /// <summary>
        /// ウィンドウテキスト　返す
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="exct">　生テキスト優先か？</param>
        /// <returns></returns>
        private string getTextAny(IntPtr hWnd, bool exct)
        {
            string strn;

            if (exct == true)
            {
                strn = WinAPI.GetWindowTextRaw(hWnd);

                if (string.IsNullOrEmpty(strn) == true)
                {
                    strn = WinAPI.GetWindowText(hWnd);
                }
            }
            else
            {
                strn = WinAPI.GetWindowText(hWnd);

                if (string.IsNullOrEmpty(strn) == true)
                {
                    strn = WinAPI.GetWindowTextRaw(hWnd);
                }
            }

            return strn;
        }

        /// <summary>
        /// 入力可能チェック
        /// </summary>
        /// <returns></returns>
        public bool read(out decimal ret)
        {
            string windowsText;
            string[] list;
            WinAPI.RECT rect;
            IntPtr hwnd;

            // Cleared on entry, so after the call it names a control only if this read produced a
            // value from one.
            handerControl = IntPtr.Zero;
            // These constructor arguments set every bit of the 96-bit value and make it negative,
            // which gives decimal.MinValue. The code uses it as the "no value" marker.
            ret = new decimal(-1, -1, -1, true, 0);

            if (finedHwnd != IntPtr.Zero)
            {
                // A cached handle whose window has closed is dropped, so the code falls through to
                // a fresh lookup.
                if (WinAPI.IsWindow(finedHwnd) == 0)
                {
                    finedHwnd = IntPtr.Zero;
                }
            }

            // The cache is used only while the location and display-name settings still equal
            // those stored when it was filled. A change to either forces a fresh lookup.
            if (finedHwnd != IntPtr.Zero
                && windowReadLoaction == GlobalStatic.Instance.FormLoaction_Read
                && windowNameDisplay == GlobalStatic.Instance.FormWindowDisplay_Read)
            {
                windowsText = getText(finedHwnd, true);
                windowsText = CharDeal.OnlyNumber(windowsText);

                // On a failed parse, TryParse leaves ret at 0 rather than the marker, and
                // handerControl stays zero.
                if (decimal.TryParse(windowsText, out ret) == false)
                {
                    return false;
                }

                handerControl = finedHwnd;
                return true;
            }

            try
            {
                list = new string[2];
                list[0] = GlobalStatic.Instance.FormclassName_Read;
                list[1] = GlobalStatic.Instance.FormText_Read;

                if (list.Length == 2)
                {
                    rect = default(WinAPI.RECT);

                    // FindWindow treats a null argument as "any". The fallbacks try class plus
                    // title first, then class alone, then title alone.
                    hwnd = WinAPI.FindWindow(list[0], list[1]);

                    if (hwnd == IntPtr.Zero)
                    {
                        hwnd = WinAPI.FindWindow(list[0], null);
                    }

                    if (hwnd == IntPtr.Zero)
                    {
                        hwnd = WinAPI.FindWindow(null, list[1]);
                    }

                    if (hwnd == IntPtr.Zero)
                    {
                        ret = new decimal(-1, -1, -1, true, 0);
                        return false;
                    }

                    finedListTempor = new List<IntPtr>();
                    // The window's screen rectangle becomes the origin for the child offsets
                    // compared in findControlByRect.
                    WinAPI.GetWindowRect(hwnd, ref rect);
                    ret = findControlByRect(hwnd, ref rect);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false. ret keeps whatever was last
                // assigned to it.
                LogFileHelper.LoggerManagerHelp.AddInfo("_read", ex);
                return false;
            }
        }

        /// <summary>
        /// 子窓　リストに格納
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="liststr"></param>
        private void getChildList(IntPtr hwnd, ref List<IntPtr> liststr)
        {
            List<IntPtr> wlist = null;

            if (liststr.Contains(hwnd) == false)
            {
                liststr.Add(hwnd);
            }

            wlist = WinAPI.EnumChildWindows(hwnd);

            foreach (IntPtr item in wlist)
            {
                getChildList(item, ref liststr);
            }
        }

        /// <summary>
        /// Returns the digits of the first listed control whose rectangle, relative to the window,
        /// matches the configured location. The window itself is first in the list, with relative
        /// rectangle 0,0,width,height.
        /// </summary>
        private decimal findControlByRect(IntPtr hwnd, ref WinAPI.RECT rect)
        {
            List<IntPtr> childList = new List<IntPtr>();

            getChildList(hwnd, ref childList);

            foreach (IntPtr childHwnd in childList)
            {
                WinAPI.RECT childRect = default(WinAPI.RECT);
                WinAPI.GetWindowRect(childHwnd, ref childRect);

                // Converts screen coordinates to window-relative ones. A window at Left 100, Top
                // 200 and a child at 130, 240 give 30, 40.
                childRect.Left = childRect.Left - rect.Left;
                childRect.Top = childRect.Top - rect.Top;
                childRect.Right = childRect.Right - rect.Left;
                childRect.Bottom = childRect.Bottom - rect.Top;

                string loaction = GlobalStatic.Instance.FormLoaction_Read;
                int errorRange = GlobalStatic.Instance.FormErrorRange_Read;

                // The setting is expected as four comma-separated numbers: left, top, right and
                // bottom. With any other count, all targets stay 0.
                var locationParts = loaction.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                int targetLeft = 0;
                int targetTop = 0;
                int targetRight = 0;
                int targetBottom = 0;

                if (locationParts.Length == 4)
                {
                    targetLeft = locationParts[0].ToInt(0);
                    targetTop = locationParts[1].ToInt(0);
                    targetRight = locationParts[2].ToInt(0);
                    targetBottom = locationParts[3].ToInt(0);
                }

                // The tolerance errorRange is inclusive on both sides. With a target of 30 and an
                // errorRange of 2, any Left from 28 to 32 passes.
                if (childRect.Left > targetLeft + errorRange)
                {
                    continue;
                }

                if (childRect.Left < targetLeft - errorRange)
                {
                    continue;
                }

                if (childRect.Top > targetTop + errorRange)
                {
                    continue;
                }

                if (childRect.Top < targetTop - errorRange)
                {
                    continue;
                }

                if (childRect.Right > targetRight + errorRange)
                {
                    continue;
                }

                if (childRect.Right < targetRight - errorRange)
                {
                    continue;
                }

                if (childRect.Bottom > targetBottom + errorRange)
                {
                    continue;
                }

                if (childRect.Bottom < targetBottom - errorRange)
                {
                    continue;
                }

                var controlText = getTextAny(childHwnd, true);
                var onlyNumber = CharDeal.OnlyNumber(controlText);

                Console.WriteLine("hcnt" + onlyNumber);

                decimal amount = new decimal(-1, -1, -1, true, 0);

                // Matching stops at the first control in position. If its digits do not parse, the
                // marker is returned at once and later candidates are not tried.
                if (decimal.TryParse(onlyNumber, out amount) == false)
                {
                    return new decimal(-1, -1, -1, true, 0);
                }

                // Set only when a value was actually parsed.
                handerControl = childHwnd;

                return amount;
            }

            return new decimal(-1, -1, -1, true, 0);
        }

        /// <summary>
        /// Applies the same inclusive tolerance test as findControlByRect to a rectangle as given,
        /// with no offset applied.
        /// </summary>
        private bool checkRect(WinAPI.RECT rect)
        {
            string loaction = GlobalStatic.Instance.FormLoaction_Read;
            int errorRange = GlobalStatic.Instance.FormErrorRange_Read;

            var locationParts = loaction.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            int targetLeft = 0;
            int targetTop = 0;
            int targetRight = 0;
            int targetBottom = 0;

            if (locationParts.Length == 4)
            {
                targetLeft = locationParts[0].ToInt(0);
                targetTop = locationParts[1].ToInt(0);
                targetRight = locationParts[2].ToInt(0);
                targetBottom = locationParts[3].ToInt(0);
            }

            if (rect.Left < targetLeft - errorRange || rect.Left > targetLeft + errorRange)
            {
                return false;
            }

            if (rect.Top < targetTop - errorRange || rect.Top > targetTop + errorRange)
            {
                return false;
            }

            if (rect.Right < targetRight - errorRange || rect.Right > targetRight + errorRange)
            {
                return false;
            }

            if (rect.Bottom < targetBottom - errorRange || rect.Bottom > targetBottom + errorRange)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows multiraceIndex as a path of child positions. For example, [2,0] takes hWnd's
        /// third child, then that child's first child. Each step removes the first element, so the
        /// caller's list is consumed. The list must not be empty on entry.
        /// </summary>
        private decimal findControlByIndex(IntPtr hWnd, List<int> multiraceIndex)
        {
            // 子孫への検索
            decimal v = 0;

            //子窓取得
            List<IntPtr> list = WinAPI.EnumChildWindows(hWnd);

            // A position past the end of the child list, or a handle already visited, ends the
            // lookup with 0.
            if (list.Count > multiraceIndex[0])
            {
                //子を取得
                var h = list[multiraceIndex[0]];

                if (finedListTempor.Contains(h))
                {
                    return 0;
                }

                finedListTempor.Add(h);

                multiraceIndex.RemoveAt(0);

                //メイン数字を探る
                if (multiraceIndex.Count == 0)
                {
                    //ウインドウ表示　テキストをget
                    var windowsText = getTextAny(h, false);
                    var onlyNumber = CharDeal.OnlyNumber(windowsText);

                    // A failed parse leaves v at 0, yet the handle and current settings are still
                    // cached for read.
                    decimal.TryParse(onlyNumber, out v);

                    finedHwnd = h;
                    windowReadLoaction = GlobalStatic.Instance.FormLoaction_Read;
                    windowNameDisplay = GlobalStatic.Instance.FormWindowDisplay_Read;
                    // The cached settings are what read compares later to decide whether finedHwnd
                    // can be reused.
                    windowCindex = GlobalStatic.Instance.FormCindex_Read;
                }
                else
                {
                    //子系統へ再帰
                    v = findControlByIndex(h, multiraceIndex);
                }
            }

            return v;
        }
    }
}
