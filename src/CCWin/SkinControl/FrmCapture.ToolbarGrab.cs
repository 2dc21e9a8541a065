/*
 * Implements the toolbar actions and capture helpers of a screen-capture form. The save, confirm,
 * copy and edit handlers act on the shared CaptureImage bitmap and then end the form by setting
 * DialogResult before calling Close. FindWindowUnderCursor walks down the window tree under the
 * cursor and proposes that window's outer rectangle as the selection in imageBox. LayoutPanels
 * then places ToolBarPanel and SidePanel around the selection. The static helpers grab the primary
 * screen and optionally paint the cursor or a dimmed clipboard image over it, and AddCursorCapture
 * flattens CursorBitmap into CaptureImage and pushes a snapshot onto CapturedBitmaps.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin.Win32;
using CCWin.Win32.Struct;

namespace CCWin.SkinControl
{
    /// <summary>
    /// 抓屏工具
    /// </summary>
    public partial class FrmCapture : Form
    {
        /// <summary>
        /// 保存按钮点击事件：保存图片
        /// <para>1.窗口显示图片保存框</para>
        /// <para>2.保存成功后关闭窗口</para>
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnSaveClick(object sender, EventArgs e)
        {
            // The filter holds three name/pattern pairs and FilterIndex is 1-based, so index 2
            // preselects BMP; the switch below maps 1, 2 and 3 to JPEG, BMP and PNG.
            SaveFileDialog objDlg = new SaveFileDialog();
            //同时设置多个选择项
            objDlg.Filter = "JPEG|*.jpg|BMP|*.bmp|PNG|*.png";
            //设置默认格式
            objDlg.FilterIndex = 2;
            //设置默认文件名
            objDlg.FileName = string.Format("IMG_{0}", BuildTimestampName());

            // If the dialog is cancelled, nothing is saved and the capture form stays open.
            if (objDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //判断选择的文件名类型
                switch (objDlg.FilterIndex)
                {
                    //保存图片方式1
                    case 1:
                        // The image is first cloned into 24-bit RGB, which has no alpha channel,
                        // and that clone is what the JPEG encoder writes.
                        CaptureImage.Clone(new Rectangle(0, 0, CaptureImage.Width, CaptureImage.Height), PixelFormat.Format24bppRgb).Save(objDlg.FileName, ImageFormat.Jpeg);
                        // DialogResult is set before Close so the caller of ShowDialog reads OK
                        // once the file is written.
                        DialogResult = DialogResult.OK;
                        Close();
                        break;
                    //保存图片方式2
                    case 2:
                        CaptureImage.Save(objDlg.FileName, ImageFormat.Bmp);
                        DialogResult = DialogResult.OK;
                        Close();
                        break;
                    //保存图片方式3
                    case 3:
                        CaptureImage.Save(objDlg.FileName, ImageFormat.Png);
                        DialogResult = DialogResult.OK;
                        Close();
                        break;
                }
            }
        }

        /// <summary>
        /// 当前时间格式
        /// </summary>
        private string BuildTimestampName()
        {
            // Only the current culture's date and time separators are stripped, because characters
            // such as '/' and ':' cannot appear in a file name; other culture text, such as an
            // AM/PM designator or a space, stays in the result.
            DateTime now = DateTime.Now;
            DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
            return string.Concat(now.Date.ToShortDateString().Replace(format.DateSeparator, ""), "_", now.ToLongTimeString().Replace(format.TimeSeparator, ""));
        }

        /// <summary>
        /// 完成按钮点击事件：复制图片到剪切板和输入框
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnConfirmClick(object sender, EventArgs e)
        {
            // With no image the form still closes with OK, and nothing is placed on the clipboard.
            if (CaptureImage != null)
            {
                // The image must reach the clipboard before Paste, because Paste inserts whatever
                // the clipboard currently holds.
                Clipboard.SetImage(CaptureImage);
                if (NoteTextBox != null)
                {
                    NoteTextBox.Paste();
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 复制按钮点击事件：复制图片到剪切板和输入框
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnFormActivated(object sender, EventArgs e)
        {
            // Identical to OnConfirmClick: clipboard first, then Paste into NoteTextBox, then
            // close with OK.
            if (CaptureImage != null)
            {
                Clipboard.SetImage(CaptureImage);
                if (NoteTextBox != null)
                {
                    NoteTextBox.Paste();
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 预览按钮点击事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnEditClick(object sender, EventArgs e)
        {
            // The editor receives a clone, so its changes never touch CaptureImage; after it
            // closes, this form ends with Cancel rather than OK.
            FrmOut frm = new FrmOut(CaptureImage.Clone() as Bitmap);
            frm.ShowDialog();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// 鼠标移动事件：以当前鼠标位置刷新截图信息点
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            // The timer can still tick after the form is disposed, and this guard keeps it from
            // using imageBox at that point.
            if (!IsDisposed)
            {
                imageBox.SetInfoPoint(Cursor.Position.X, Cursor.Position.Y);
            }
        }

        #region 2. 工具函数 抓屏工具

        #region 窗口鼠标位置捕获

        /// <summary>
        /// 窗口捕获方法
        /// </summary>
        private void FindWindowUnderCursor()
        {
            // user32 only: elsewhere (Mono) no window is proposed and the region is dragged out.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            // The point starts in screen coordinates; the flag 3 passed below combines
            // CWP_SKIPINVISIBLE and CWP_SKIPDISABLED, so hidden and disabled top-level windows are
            // skipped.
            NativeMethods.Point mp = new NativeMethods.Point();
            //获取当前鼠标位置
            mp.x = Cursor.Position.X;
            mp.y = Cursor.Position.Y;

            //从桌面窗口中查找包含该坐标的窗口
            IntPtr hwnd = NativeMethods.ChildWindowFromPointEx(NativeMethods.GetDesktopWindow(), mp, 3u);
            // Zero means no top-level window contains the point, so no rectangle is proposed.
            if (hwnd != IntPtr.Zero)
            {
                //一个窗口可能存在多个窗口内，那么就需要一层层的向下延伸
                IntPtr hWnd = hwnd;
                // Each pass converts the point into the current window's client coordinates and
                // asks for the visible child there; the loop stops when there is no child or when
                // the window returns itself, leaving hwnd as the deepest match.
                while (true)
                {
                    //将屏幕位置转换为窗口客户区位置
                    NativeMethods.ScreenToClient(hWnd, ref mp);
                    // Flag 1 is CWP_SKIPINVISIBLE, so disabled children can still be chosen at
                    // this level.
                    hWnd = NativeMethods.ChildWindowFromPointEx(hwnd, mp, 1u);
                    //找不到下一层窗口就以上一层值为准
                    if (hWnd == IntPtr.Zero || hWnd == hwnd)
                    {
                        break;
                    }
                    hwnd = hWnd;
                    // ScreenToClient rewrote mp in place, so the screen position is reloaded
                    // before the next conversion.
                    mp.x = Cursor.Position.X;
                    mp.y = Cursor.Position.Y;
                }

                RECT rc = new RECT();
                //获取该窗口边框矩形，作为捕获区域
                NativeMethods.GetWindowRect(hwnd, ref rc);
                // RECT stores edges, and Rectangle needs a size: Left 100 and Right 400 give a
                // width of 300.
                imageBox.SetSelectRect(new Rectangle(rc.Left, rc.Top, rc.Right - rc.Left, rc.Bottom - rc.Top));
            }
        }

        #endregion

        /// <summary>
        /// 根据截取区域设置工具条和预览窗口的位置
        /// </summary>
        private void LayoutPanels()
        {
            Rectangle rect = imageBox.SelectedRectangle;
            int leftPos = rect.Left;
            // The toolbar first tries a spot 5 pixels below the selection, aligned with its left
            // edge.
            int topPos = rect.Bottom + 5;
            // The side panel plus a 2-pixel gap counts toward the needed height only while the
            // panel is visible.
            int toolTipHeight = SidePanel.Visible ? SidePanel.Height + 2 : 0;

            //1. 下方放不下时放到截取区域的上方
            if (topPos + ToolBarPanel.Height + toolTipHeight >= this.Height)
            {
                // Example: form height 1080, toolbar height 30, hidden side panel, rect.Bottom
                // 1060 gives 1065 + 30 >= 1080, so the toolbar moves to rect.Top - 30 - 10 - font
                // height.
                topPos = rect.Top - ToolBarPanel.Height - 10 - imageBox.Font.Height;
            }

            //2. 上方也放不下时放到截取区域内部
            if (topPos - toolTipHeight <= 0)
            {
                // When the selection touches the top edge, there is no room above, so the toolbar
                // goes inside the selection, lowered by an extra font height.
                if (rect.Top - 5 - imageBox.Font.Height < 0)
                {
                    topPos = rect.Top + 10 + imageBox.Font.Height;
                }
                else
                {
                    topPos = rect.Top + 5;
                }
            }

            //3. 右侧超出屏幕时向左对齐
            if (leftPos + ToolBarPanel.Width >= this.Width)
            {
                // The toolbar is right-aligned with a 5-pixel margin from the form's right edge.
                leftPos = this.Width - ToolBarPanel.Width - 5;
            }

            ToolBarPanel.Left = leftPos;
            SidePanel.Left = leftPos;
            ToolBarPanel.Top = topPos;
            //设置预览窗口位置
            SidePanel.Top = rect.Top > topPos ? topPos - toolTipHeight : ToolBarPanel.Bottom + 2;
        }

        /// <summary>
        /// 是否有工具按钮处于选中状态
        /// </summary>
        private bool AnyButtonChecked()
        {
            // Covers exactly the five tool buttons that ResetButtonStates clears.
            return WindowButton.IsSelected || RegionButton.IsSelected || buttonShape.IsSelected || FreeformButton.IsSelected || CursorButton.IsSelected;
        }

        private void ResetButtonStates()
        {
            WindowButton.IsSelected = RegionButton.IsSelected = buttonShape.IsSelected = FreeformButton.IsSelected = CursorButton.IsSelected = false;
        }

        #endregion

        #region 3. 图片处理方法

        /// <summary>
        /// 全屏截图方法
        /// </summary>
        /// <param name="isContainsCur">是否包含鼠标对象</param>
        /// <param name="isFromClipboard">是否叠加剪切板中的图片</param>
        /// <returns>返回截取的全屏图片</returns>
        private static Bitmap CaptureScreenImage(bool isContainsCur, bool isFromClipboard)
        {
            // Only the primary screen is captured, starting at its origin, into a bitmap of that
            // size.
            Bitmap bmResult = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            // 如果包括鼠标光标，则画出鼠标
            if (isContainsCur)
            {
                // The cursor is painted onto the live screen first, so the CopyFromScreen below
                // picks it up; the returned rectangle is unused here.
                DrawCurToScreen();
            }
            using (Graphics g = Graphics.FromImage(bmResult))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // 获取图片
                g.CopyFromScreen(0, 0, 0, 0, bmResult.Size);
                // Returning inside the using block still disposes the Graphics.
                if (!isFromClipboard)
                {
                    return bmResult;
                }
                // 添加剪切板中的图片
                using (Image mark = Clipboard.GetImage())
                {
                    if (null != mark)
                    {
                        // Black at alpha 150 dims the whole capture before the clipboard image is
                        // drawn on top.
                        using (SolidBrush semiTransBrush = new SolidBrush(Color.FromArgb(150, 0, 0, 0)))
                        {
                            g.FillRectangle(semiTransBrush, 0, 0, bmResult.Width, bmResult.Height);

                            // Shift binds looser than minus, so each offset is (screen - image) /
                            // 2, which centres the image: (1920 - 800) >> 1 = 560. A larger image
                            // gives a negative offset and is clipped.
                            g.DrawImage(
                                mark,
                                bmResult.Width - mark.Width >> 1,
                                bmResult.Height - mark.Height >> 1,
                                mark.Width,
                                mark.Height);
                        }
                    }
                }
            }
            // 返回处理过的图片
            return bmResult;
        }

        /// <summary>
        /// 在屏幕上绘制当前鼠标光标
        /// </summary>
        /// <returns>返回当前鼠标光标所在的区域</returns>
        public static Rectangle DrawCurToScreen()
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // 申明存储光标信息的结构体
                NativeMethods.PCURSORINFO pci;
                // GetCursorInfo requires cbSize to be set before the call.
                pci.cbSize = Marshal.SizeOf(typeof(NativeMethods.PCURSORINFO));
                NativeMethods.GetCursorInfo(out pci);
                // An empty handle, such as a hidden cursor, yields Rectangle.Empty and draws
                // nothing.
                if (pci.hCursor == IntPtr.Zero)
                {
                    return Rectangle.Empty;
                }
                //  构造光标对象
                Cursor cur = new Cursor(pci.hCursor);
                //  获得鼠标光标的位置
                Rectangle rtCur = new Rectangle((Point)((Size)Cursor.Position - (Size)cur.HotSpot), cur.Size);
                g.CopyFromScreen(0, 0, 0, 0, Screen.PrimaryScreen.Bounds.Size);
                //  绘制光标
                cur.Draw(g, rtCur);
                // The rectangle starts at the cursor position minus the hotspot: position
                // (500,300) with hotspot (4,2) gives (496,298).
                return rtCur;
            }
        }

        /// <summary>
        /// 将绘制层合并到当前截图，并存入撤销图片集合
        /// </summary>
        private void AddCursorCapture()
        {
            if (Disposing)
            {
                return;
            }
            // The drawing layer is merged into CaptureImage in place, so every later snapshot
            // includes it.
            using (Graphics g = Graphics.FromImage(CaptureImage))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // CursorBitmap is drawn at (0,0), so it must share CaptureImage's origin. Each
                // call then adds a cloned snapshot to CapturedBitmaps, so later drawing on
                // CaptureImage leaves saved history entries unchanged.
                g.DrawImage(CursorBitmap, 0, 0);
            }
            // 添加图片
            CapturedBitmaps.Add(CaptureImage.Clone() as Bitmap);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Components is disposed only on an explicit dispose, not during finalization.
            if (disposing && Components != null)
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
