/*
 * Shows a TextBox through a snapshot of its own native painting, so its back color can be drawn
 * partly transparent and a watermark can appear while it is empty and unfocused. After each native
 * WM_PAINT, WndProc calls HandleCreateDrawTransParentBackground. When the snapshot is stale, that
 * method briefly turns UserPaint off and uses WM_PRINT to copy the box into m_Background. It then
 * remaps the opaque back color to the BackAlpha alpha in m_Merger and adds the watermark and a
 * self-drawn caret. A clone of m_Merger fills a docked child picture box that covers the text box
 * and sends mouse messages back to it. Input, scroll, focus and property changes clear m_Redraw
 * and invalidate so the next paint takes a new snapshot.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CCWin.SkinClass;
using CCWin.Win32;
namespace CCWin.SkinControl
{
	/// <summary>
	/// 增加图片支持的TextBox, 可透明显示背景，支持半透明水印。
	/// 使用这个控件取代Textbox
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof(TextBox))]
	public  class   SkinAlphaWaterTextBox:TextBox
	{
		#region "透明图片支持"
		/// <summary>
		/// 背景图片显示
		/// </summary>
		private WatermarkPictureBox objPicture;
		/// <summary>
		/// 用于显示背景的图片
		/// </summary>
		private Bitmap m_Background;
		/// <summary>
		/// 用于显示合成效果的图图片
		/// </summary>
		private Bitmap m_Merger;
		/// <summary>
		/// Length in pixels of the drawn caret line and the line step used by GetDcPoint;
		/// recomputed from the control Font on each font change.
		/// </summary>
		private int nLineHeight=10;
		/// <summary>
		/// Created anew on each focus gain; each tick flips the caret blink phase.
		/// </summary>
		private Timer   m_WaterTimer;
		/// <summary>
		/// True while the snapshot in m_Background is current; clearing it makes the next WM_PAINT
		/// capture the native look again.
		/// </summary>
		private bool     m_Redraw =false;
		/// <summary>
		/// Set after every paint and cleared by blink ticks and focus changes, so a tick rebuilds
		/// the merged image even while m_Redraw is true.
		/// </summary>
		private bool     bCtrlTag =false;
		/// <summary>
		/// Becomes true at the first WM_PAINT; from then on, setters that need native repainting
		/// turn UserPaint off around their base call.
		/// </summary>
		private bool     m_Painted =false;
		/// <summary>
		/// Opaque color the native control paints with; it is both the remap source and the base of
		/// the alpha color.
		/// </summary>
		private Color m_BackColor = Color.White;
		/// <summary>
		/// Alpha given to back-color pixels in the merged image; 10 leaves them nearly transparent.
		/// </summary>
		private int m_nBackAlpha = 10;
		private Font nFont = new Font("PLACEHOLDER_FONT", 8.5f);
		private string stWaterText = string.Empty;
		private Color stWaterColor = Color.FromArgb(127, 127, 127);
		/// <summary>
		/// 初始化
		/// </summary>
		protected   override    void  OnHandleCreated(EventArgs    e)
		{
			base.OnHandleCreated(e); 
			if (!DesignMode)
			{
				scrollBarHelper=new ScrollBarHelper(Handle,ScrollBarDrawImage.ScrollHorzShaft,ScrollBarDrawImage.ScrollHorzArrow,
					ScrollBarDrawImage.ScrollHorzThumb,ScrollBarDrawImage.ScrollVertShaft,ScrollBarDrawImage.ScrollVertArrow,ScrollBarDrawImage.ScrollVertThumb,ScrollBarDrawImage.ScrollHorzArrow);
			}        }

		/// <summary>
		/// 销毁事件
		/// </summary>
		protected   override    void  OnHandleDestroyed(EventArgs    e)
		{
			base.OnHandleDestroyed(e);
			if (!DesignMode)
			{
				try
				{
					if (scrollBarHelper!=null)
					{
						scrollBarHelper.Dispose();
					}
				}
				catch { }
			}      }

		/// <summary>
		/// Caret blink phase rather than focus state; the caret is drawn only while this is true.
		/// </summary>
		bool focused = true;

		#region "加载/销毁"
		/// <summary>
		/// 构造函数
		/// </summary>
		public  SkinAlphaWaterTextBox()
		{
			InitializeComponent();
			BackColor=m_BackColor;
			// Native TextBox painting stays on so WM_PRINT can capture real text.
			base.SetStyle(ControlStyles.UserPaint,   false);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint,   true);
			this.SetStyle(ControlStyles.DoubleBuffer,   true);
			// The picture box docked to fill the client area is what the user actually sees.
			objPicture   =   new   WatermarkPictureBox();
			//这里 将objPicture 加入到Textbox控件中
			this.Controls.Add(objPicture);
			objPicture.Dock   =   DockStyle.Fill;
			BorderStyle   =   BorderStyle.None;
		}
		#endregion
		#region "刻度"
		/// <summary>
		/// 光标闪烁
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private   void m_ChangeColor(object sender,   EventArgs   e)
		{
			// Clearing bCtrlTag makes the next WM_PAINT rebuild m_Merger, so the caret appears or
			// vanishes on each tick.
			focused = !focused;
			bCtrlTag = false;
			Invalidate();
		}
		#endregion
	
		#region "事件重载、响应"
		protected   override    void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Bitmaps match the new client size; HandleCreateDrawTransParentBackground checks the
			// size again before use.
			m_Background = new Bitmap(ClientRectangle.Width, ClientRectangle.Height); //窗体背景
			m_Merger   =   new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
			m_Redraw   =     false;
			Invalidate();
		}

		protected   override    void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			m_Redraw   = false;
			Invalidate();
		}

		protected   override    void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			m_Redraw   = false;
			Invalidate();
		}

		protected   override    void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			m_Redraw   = false;
			Invalidate();
		}

		protected   override    void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			Invalidate();
		}

		protected   override    void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
		{
			base.OnGiveFeedback(gfbevent);
			m_Redraw   = false;
			Invalidate();
		}
		/// <summary>
		/// 鼠标移走
		/// </summary>
		/// <param name="e"></param>
		protected   override    void OnMouseLeave(EventArgs e)
		{
			// Leave is raised only when the cursor, in form client coordinates, lies outside
			// Bounds, so moving onto the docked picture box does not count as leaving.
			Point   pnt   =   Cursor.Position;
			Form   frm   = this.FindForm();
			pnt   =   frm.PointToClient(pnt);
			Rectangle   bnds   =   this.Bounds;
			if   (!(bnds.Contains(pnt)))
			{
				base.OnMouseLeave(e);
			}
		}

		protected   override    void OnChangeUICues(UICuesEventArgs e)
		{
			base.OnChangeUICues(e);
			m_Redraw   = false;
			Invalidate();
		}

		protected   override    void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			bCtrlTag   = false;
			m_Redraw   = false;
			Invalidate();
			m_WaterTimer   =   new    Timer();
			// Uses the system caret blink time so the drawn caret blinks at the normal rate.
			m_WaterTimer.Interval=(int)NativeMethods.GetCaretBlinkTime();
			m_WaterTimer.Tick+=new EventHandler(m_ChangeColor);
			m_WaterTimer.Enabled   =   true;
		}

		protected   override    void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			bCtrlTag   =   false;
			m_Redraw   =   false;
			Invalidate();
			// Disposing stops the ticks, so the blink phase freezes while unfocused.
			if (m_WaterTimer   !=   null)
			{
				m_WaterTimer.Dispose();
			}
		}

		protected   override    void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			m_Redraw   = false;
			Invalidate();
		}
		/// <summary>
		/// 控件字体改变时，重新计算字体高实度
		/// </summary>
		/// <param name="e"></param>
		protected override void OnFontChanged(EventArgs e)
		{
			// With UserPaint on, the native control would not repaint, so it is turned off while
			// the base applies the new font.
			if(m_Painted)
			{
				SetStyle(ControlStyles.UserPaint, false);
			}
			base.OnFontChanged(e);
			if(m_Painted)
			{
				SetStyle(ControlStyles.UserPaint, true);
			}
			nLineHeight = GetFontHeight();
			m_Redraw = false;
			Invalidate();
		}
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			m_Redraw = false;
			Invalidate();
		}

		protected   override    void WndProc(ref    Message   m)
		{
			#region 绘制
			// Base runs first so the native text is painted before the snapshot is updated.
			base.WndProc(ref   m);
			if (m.Msg == 15)  //WM_PAINT
			{
				m_Painted = true;
				if ((!m_Redraw || !bCtrlTag) && !IsDisposed)
				{
					HandleCreateDrawTransParentBackground();
				}
				m_Redraw = true;
				bCtrlTag = true;
				if (objPicture.Image != null)
				{
					objPicture.Image.Dispose();
				}
				// The picture box gets its own copy; the previous copy was disposed just above, so
				// only one clone is alive at a time.
				objPicture.Image = (Image)m_Merger.Clone();
				return;
			}
			if (m.Msg == 276 || m.Msg == 277)  //WM_HSCROLL, WM_VSCROLL
			{
				m_Redraw = false;
				Invalidate();
				return;
			}
			if (m.Msg == 513 || m.Msg == 516 || m.Msg == 515)  //WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_LBUTTONDBLCLK
			{
				m_Redraw = false;
				Invalidate();
				return;
			}
			if (m.Msg == 512)  //WM_MOUSEMOVE
			{
				// A WParam of 0 means no mouse button or modifier key is down, so plain hovering
				// does not trigger a new capture.
				if (m.WParam.ToInt32() == 0)
				{
					return;
				}
				m_Redraw = false;
				Invalidate();
			}
			#endregion
		}
		#endregion
		/// <summary>
		/// 水印文本
		/// </summary>
		[Description("用于显示水印文本的字体")]
		[Category("Skin")]
		public Font WaterFont
		{
			
			get
			{
				return nFont;
			}
			set
			{
				nFont = value;
				m_Redraw = false;
				Invalidate();
			}
		}
		[Category("Skin")]
		[Description("水印文字")]
		public string WaterText
		{
	
			get
			{
				return stWaterText;
			}
			set
			{
				stWaterText = value;
				m_Redraw = false;
				Invalidate();
			}
		}
		/// <summary>
		/// 水印字体颜色
		/// </summary>
		[Description("水印的颜色")]
		[Category("Skin")]
		public Color WaterColor
		{
	
			get
			{
				return stWaterColor;
			}
			set
			{
				stWaterColor = value;
				m_Redraw = false;
				Invalidate();
			}
		}

		public new BorderStyle BorderStyle
		{
	
			get
			{
				return base.BorderStyle;
			}
			set
			{
				if(m_Painted)
				{
					SetStyle(ControlStyles.UserPaint, false);
				}
				base.BorderStyle = value;
				if(m_Painted)
				{
					SetStyle(ControlStyles.UserPaint, true);
				}
				// Dropping both bitmaps makes the next paint rebuild them at the new client size.
				m_Background = null;
				m_Merger = null;
				m_Redraw = false;
				Invalidate();
			}
		}

		public new Color BackColor
		{
			
			get
			{
				Color tmp = base.BackColor;
				return Color.FromArgb(tmp.R, base.BackColor.G, base.BackColor.B);
			}
			set
			{
				// Keeps the requested opaque color; the capture later swaps the base color for its
				// alpha version.
				m_BackColor = value;
				base.BackColor = value;
				m_Redraw = false;
			}
		}

		public override bool Multiline
		{
	
			get
			{
				return base.Multiline;
			}
			set
			{
				if(m_Painted)
				{
					SetStyle(ControlStyles.UserPaint, false);
				}
				base.Multiline = value;
				if(m_Painted)
				{
					SetStyle(ControlStyles.UserPaint, true);
				}
				m_Background = null;
				m_Merger = null;
				m_Redraw = false;
				Invalidate();
			}
		}

		/// <summary>
		/// 背景色的透明度
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Skin")]
		[Browsable (true)]
		[Description("背景色的透明度")]
		public int BackAlpha
		{
			
			get
			{
				return m_nBackAlpha;
			}
			set
			{
				// Only the upper bound is clamped; for example 300 is stored as 255.
				int nValue = value;
				if (nValue > 255)
				{
					nValue = 255;
				}
				m_nBackAlpha = nValue;
				m_Redraw = false;
				Invalidate();
			}
		}

		/// <summary>
		/// 捕获指定的控件
		/// </summary>
		/// <param name="control">要捕获的控件对象</param>
		/// <param name="bitmap">存放截取的图片, 注意此bitmap的大小必须等于被截取控件的客户区大小才能完完整整的捕获</param>
		/// <returns>返回true</returns>
		public static bool CaptureWindow(Control control, ref Bitmap bitmap)
		{
			Graphics memoryGrahics = Graphics.FromImage(bitmap);
			int nFlags = 12; //PRF_CLIENT | PRF_ERASEBKGND

			IntPtr dc = memoryGrahics.GetHdc();
			IntPtr windowHandle = control.Handle;
            // WM_PRINT makes the control draw its client area and background into the bitmap's DC;
            // the bitmap must match the client size to capture all of it. The method returns true
            // whatever happens.
            NativeMethods.SendMessage(windowHandle, 791, dc.ToInt32(), new IntPtr(nFlags)); //WM_PRINT
			memoryGrahics.ReleaseHdc(dc);
			memoryGrahics.Dispose();
			return true;
		}

		private int GetFontHeight()
		{
			Graphics   graphics;
			SizeF   sizeF;
		
			graphics   =   CreateGraphics();
			// Height of one "A" in the control Font, truncated to whole pixels.
			sizeF = graphics.MeasureString("A",   Font);
			graphics.Dispose();

			return   (int)sizeF.Height;
		}
	
		/// <summary>
		/// 滚动条助手对象
		/// </summary>
		ScrollBarHelper scrollBarHelper;
		#region "图片支持"

		private void HandleCreateDrawTransParentBackground()
		{
			// A missing bitmap or a size that differs from Width and Height discards both, so both
			// are rebuilt.
			if (m_Background == null || m_Merger == null
				|| m_Background.Width != Width || m_Background.Height != Height
				|| m_Merger.Width != Width || m_Merger.Height != Height)
			{
				m_Background = null;
				m_Merger = null;
			}
			if (m_Background == null)
			{
				m_Background = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
				m_Redraw = false;
			}

			if (!m_Redraw)
			{
				// UserPaint is off during WM_PRINT so the native control draws its text, then back
				// on so the control stops native painting.
				SetStyle(ControlStyles.UserPaint, false);
				CaptureWindow(this, ref m_Background);
				SetStyle(ControlStyles.UserPaint, true);
				SetStyle(ControlStyles.SupportsTransparentBackColor, true);
				BackColor = Color.FromArgb(m_nBackAlpha, m_BackColor);
			}

			Rectangle tileRect = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);
			ImageAttributes mAttributes = new ImageAttributes();
			ColorMap[] colorMap = new ColorMap[1];
			colorMap[0] = new ColorMap();
			// Only pixels exactly equal to the opaque back color change; with white and BackAlpha
			// 10 they become alpha 10 white, while text pixels keep full opacity.
			colorMap[0].OldColor = Color.FromArgb(255, m_BackColor);
			colorMap[0].NewColor = Color.FromArgb(m_nBackAlpha, m_BackColor);
			mAttributes.SetRemapTable(colorMap);

			if (m_Merger != null)
			{
				m_Merger.Dispose();
			}
			m_Merger = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
			Graphics gSurface = Graphics.FromImage(m_Merger);
			gSurface.DrawImage(m_Background, tileRect, 0, 0, ClientRectangle.Width, ClientRectangle.Height, GraphicsUnit.Pixel, mAttributes); //主窗口背景
			HandleCreatePaintWater(gSurface);
			gSurface.Dispose();

			// The caret is drawn only when the box has focus, nothing is selected and the blink
			// phase is on.
			if (!Focused)
			{
				return;
			}
			if (SelectionLength != 0)
			{
				return;
			}
			if (!focused)
			{
				return;
			}
			Graphics gCaret = Graphics.FromImage(m_Merger);
			try
			{
				Point pt = GetDcPoint();
				using (Pen p = new Pen(ForeColor, 1.0f))
				{
					// Vertical line nLineHeight pixels tall in ForeColor at the caret position.
					gCaret.DrawLine(p, pt.X, pt.Y, pt.X, pt.Y + nLineHeight);
				}
			}
			finally
			{
				gCaret.Dispose();
			}
		}

		/// <summary>
		/// 重绘水印
		/// </summary>
		private   void   HandleCreatePaintWater(Graphics g)
		{
			Image image = null;
			// The watermark shows only when the box is empty, a watermark text is set and the box
			// is unfocused.
			if (Text.Length != 0 || string.IsNullOrEmpty(stWaterText))
			{
				return;
			}
			if (Focused)
			{
				return;
			}
			g.SmoothingMode = SmoothingMode.HighQuality;
			if (WaterText.Length == 0 || IsDisposed)
			{
				return;
			}
			if (Handle == IntPtr.Zero)
			{
				return;
			}
			image = SkinTools.ImageLightEffect(WaterText, WaterFont, WaterColor, BackColor, 0, ClientRectangle, !AutoSize);
			int nX = 0;
			if (RightToLeft == RightToLeft.Yes)
			{
				// Right-to-left aligns the image to the right edge: Width 200 and image width 80
				// give nX 120.
				nX = Width - image.Width;
			}
			else
			{
				nX = 0;
			}
			int nY = 0;
			if (Multiline)
			{
				nY = 0;
			}
			else
			{
				// Single-line boxes center vertically: Height 24 and image height 16 give nY 4.
				nY = (Height - image.Height) / 2;
			}
			g.DrawImage(image, nX, nY);
		}
		#endregion

		/// <summary>
		/// 光标位置
		/// </summary>
		/// <returns></returns>
		private Point GetDcPoint()
		{
			Point Point = new Point(0);
			Graphics	graphics		;
			int			nStart;
			int			nPos;
			nStart   =   SelectionStart;
			// EM_POSFROMCHAR returns the character's client position packed as X in the low word
			// and Y in the high word, which the Point(int) constructor splits.
			nPos   =   NativeMethods.SendMessage(Handle,   214,   nStart,   IntPtr.Zero);   //EM_POSFROMCHAR
			Point   =   new   Point(nPos);
			if   (nStart   ==   0)
			{
				return   new   Point(0);
			}
			// Inside the text, the caret sits at the position of the character at SelectionStart.
			if   (nStart   <   Text.Length)
			{
				return   Point;
			}
			// At the end there is no character at SelectionStart, so the last character's position
			// is used and its width added.
			nPos   =   NativeMethods.SendMessage(Handle,   214,   nStart - 1,   IntPtr.Zero);
			Point   =   new   Point(nPos);
			graphics   =  CreateGraphics();
			string t = Text.Substring(Text.Length - 1, 1) + "A"; //最后1个字符
			SizeF sizeF1 = graphics.MeasureString(t, Font);
			SizeF   sizeF  = graphics.MeasureString("A",   Font);
			graphics.Dispose();
			// The width of the last character plus "A", minus that of "A" alone, cancels
			// MeasureString padding: 30 minus 12 adds 18 pixels.
			Point.X = Point.X + (int)(sizeF1.Width - sizeF.Width);
			if   (nStart   !=   Text.Length)
			{
				return   Point;
			}
			// When the last character equals this literal, the caret moves to the start of the
			// next line: X 1 and Y one line lower.
			if   (Text.Substring(Text.Length - 1, 1)   !=   "PLACEHOLDER_TEXT")
			{
				return   Point;
			}
			Point.X = 1;
			Point.Y =  Point.Y + nLineHeight;
			return Point;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// SkinAlphaWaterTextBox
			this.ResumeLayout(false);

		}

		private class WatermarkPictureBox : PictureBox
		{
			public WatermarkPictureBox()
			{
				// Not selectable, so focus stays with the text box underneath.
				SetStyle(ControlStyles.Selectable, false);
				SetStyle(ControlStyles.UserPaint, true);
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.DoubleBuffer, true);
				Cursor = null;
				Enabled = true;
				SizeMode = PictureBoxSizeMode.Normal;
			}

			protected override void WndProc(ref Message m)
			{
				if (GeneralUtil.IsNull(m))
				{
					return;
				}
				if (m.HWnd == IntPtr.Zero)
				{
					return;
				}
				// Mouse messages go to the text box with the same WParam and LParam; because the
				// picture box fills the client area from its origin, the coordinates match there.
				if (m.Msg == 513 || m.Msg == 516 || m.Msg == 515 || m.Msg == 675 || m.Msg == 512)
				{
					if (!Parent.IsDisposed && Parent.Handle != IntPtr.Zero)
					{
						NativeMethods.PostMessage(Parent.Handle, m.Msg, m.WParam, m.LParam);
					}
				}
				else if (m.Msg == 514)  //WM_LBUTTONUP
				{
					// A left-button release repaints the text box so the merged image picks up
					// caret or selection changes.
					if (!Parent.IsDisposed)
					{
						Parent.Invalidate();
					}
				}
				// The picture box still handles every message itself after forwarding.
				base.WndProc(ref m);
			}
		}
		#endregion
	}

	
}
