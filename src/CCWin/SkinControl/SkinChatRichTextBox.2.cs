/*
 * Extends RichTextBox into a chat view that mixes styled text with embedded GifBox objects for
 * stock emotions and arbitrary images, managed through a lazily created OleManager. Each embedded
 * object carries a user value: an emotion ID looked up in the map given to Initialize, or 10000
 * for a foreign image. GetContent and AppendChatBoxContent use that value to turn the box's
 * contents into a ChatBoxContent and back. Mouse handlers hit-test embedded objects by character
 * index, forward drags and clicks to RichTxtControl objects, pick one of four context menus, and
 * record the clicked image in selectedImage for the copy, save and view items. Link, paste,
 * drag-drop, resize and double-click handlers add further behavior, and character-format messages
 * sent through SendMessage set or read the link effect on the selection.
 */
namespace CCWin.SkinControl
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Windows.Forms;
	using System.IO;
	using CCWin.SkinControl.Internals;
	using CCWin.Win32;

	[ToolboxBitmap(typeof(RichTextBox))]
	public partial class SkinChatRichTextBox : RichTextBox
	{
		/// <summary>
		/// Extended window style that CreateParams adds when IsTrank is set, so windows beneath the
		/// box are painted first and show through.
		/// </summary>
		private const int WS_EX_TRANSPARENT = 0x20;

		/// <summary>
		/// Used only by CreateParams, to check that the newer rich edit library loads before its
		/// window class is requested.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr LoadLibrary(string lpFileName);

		/// <summary>
		/// Maps emotion IDs to their images; InsertDefaultEmotion looks IDs up here, and the same
		/// ID is stored as the embedded object's user value.
		/// </summary>
		private Dictionary<uint, Image> _modledefaultEmotions = new Dictionary<uint, Image>();

		/// <summary>
		/// 设置默认表情。
		/// </summary>
		public void Initialize(Dictionary<uint, Image> defaultEmotions)
		{
			// A null argument leaves an empty map, so later lookups fail on a missing key rather
			// than on a null reference; the given dictionary is kept by reference, so the caller's
			// later changes are seen here.
			_modledefaultEmotions = defaultEmotions ?? new Dictionary<uint, Image>();
		}

		/// <summary>
		/// 插入指定控件。
		/// </summary>
		/// <param name="_oCtrl"></param>
		public void InsertControl(Control _oCtrl)
		{
			// Goes through RichEditOle, which is null until the window handle exists.
			this.RichEditOle.InsertControl(_oCtrl);
		}

		/// <summary>
		/// 在指定位置插入指定控件。
		/// </summary>
		/// <param name="_oCtrl">要插入的OLE格式的控件</param>
		/// <param name="_nPostion">要插入的位置</param>
		public void InsertControl(Control _oCtrl, int _nPostion, uint dwUser)
		{
			// dwUser is stored with the object and read back by GetContent, Clear and the
			// double-click path to tell emotions (their ID) from foreign images (10000).
			this.RichEditOle.InsertControl(_oCtrl, _nPostion, dwUser);
		}

		/// <summary>
		/// 插入指定的默认表情。
		/// </summary>
		/// <param name="emotionID"></param>
		public void InsertDefaultEmotion(uint emotionID)
		{
			// Appends at the end by using the current text length as the position.
			InsertDefaultEmotion(emotionID, this.TextLength);
		}

		/// <summary>
		/// 在指定位置插入指定的默认表情
		/// </summary>
		/// <param name="emotionID"></param>
		/// <param name="position"></param>
		public void InsertDefaultEmotion(uint emotionID, int position)
		{
			try
			{
				GifBox _oCtrl;
				// An ID missing from the emotion map throws here; the catch shows the message and
				// nothing is inserted.
				var emotion = _modledefaultEmotions[emotionID];
				_oCtrl = new GifBox();
				_oCtrl.Cursor = Cursors.Hand;
				_oCtrl.BackColor = this.BackColor;
				// Scaled to the box width by GetImageSize; the unscaled image stays on the box so
				// a resize can rescale from it.
				_oCtrl.Size = GetImageSize(emotion.Size);
				_oCtrl.Image = emotion;

				// Passing the emotion ID as the user value is what lets GetContent report this
				// object as an emotion rather than a foreign image.
				InsertControl(_oCtrl, position, emotionID);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 在富文本框的尾部插入指定的图片，图片将会被缩放至适合的大小。
		/// </summary>
		/// <param name="image"></param>
		public GifBox InsertImage(Image image)
		{
			return InsertImage(image, this.TextLength);
		}

		/// <summary>
		/// 在富文本框的指定的位置插入指定的图片，图片将会被缩放至适合的大小。
		/// </summary>
		/// <param name="image"></param>
		/// <param name="position"></param>
		public GifBox InsertImage(Image image, int position)
		{
			// Created outside the try, so a GifBox is returned even when insertion fails and only
			// a message box is shown.
			GifBox pb = new GifBox();
			try
			{
				pb.Cursor = Cursors.Hand;
				pb.BackColor = this.BackColor;
				pb.Size = GetImageSize(image.Size);
				pb.Image = image;

				// Tag marks the box as a foreign image for the double-click handler, which matches
				// it against GetContent's foreign image keys to pick the starting image.
				pb.Tag = position;

				// 10000 is the user value that GetContent, Clear and the double-click path treat
				// as a foreign image.
				InsertControl(pb, position, 10000);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			return pb;
		}

		/// <summary>
		/// 给插入的图片大小指派，超过控件宽度时按比例缩小。
		/// </summary>
		/// <param name="imageSize"></param>
		/// <returns></returns>
		private Size GetImageSize(Size imageSize)
		{
			//20 是右边的预留防止TextBox出现滚动条的数值
			int newWidth = this.Width - 20;
			// Only images wider than the box minus the margin shrink, keeping the aspect ratio
			// with integer division; with a box 320 wide the limit is 300, so a 600x400 image
			// becomes 300x200, while 250x400 comes back unchanged.
			if (imageSize.Width > newWidth)
			{
				int newHeight = newWidth * imageSize.Height / imageSize.Width;
				return new Size(newWidth, newHeight);
			}

			return imageSize;
		}

		/// <summary>
		/// 在富文本框的末尾追加一段RTF内容。
		/// </summary>
		/// <param name="_rtf"></param>
		public void AppendRtf(string _rtf)
		{
			try
			{
				// Collapsing the selection at the end first makes the SelectedRtf assignment
				// insert instead of replacing existing content.
				Select(this.TextLength, 0);
				SelectedRtf = _rtf;
				// Repaints right away, before the caret moves.
				this.Update();
				Select(this.Rtf.Length, 0);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 获取该控件的聊天记录项。
		/// </summary>
		/// <returns></returns>
		public ChatBoxContent GetContent()
		{
			// Starts from the plain Text, in which each embedded object takes one character, plus
			// the box's current font and color.
			ChatBoxContent econtent = new ChatBoxContent(Text, Font, ForeColor);

			List<REOBJECT> list = this.RichEditOle.GetAllObjects();

			for (int i = 0; i < list.Count; i++)
			{
				// The object's character index becomes its key, so AppendChatBoxContent can later
				// remove the placeholder at that index and reinsert the object there.
				uint pos = (uint)list[i].posistion;
				econtent.PicturePositions.Add(pos);
				// 10000 marks a foreign image, whose picture is read back from the embedded
				// GifBox; any other value is taken as an emotion ID.
				if (list[i].dwUser == 10000)
				{
					GifBox pbx = (GifBox)Marshal.GetObjectForIUnknown(list[i].poleobj);
					econtent.AddForeignImage(pos, pbx.Image);
				}
				else
					econtent.AddEmotion(pos, list[i].dwUser);
			}

			return econtent;
		}

		/// <summary>
		/// 追加数据。以指定字体指定颜色追加一段文字到富文本框的末尾。
		/// </summary>
		/// <param name="textContent"></param>
		public void AppendRichText(string textContent, Font font, Color color)
		{
			try
			{
				// Recording the old length before AppendText lets exactly the new text be selected
				// and recolored; appending "hi" to a 5-character box selects 2 characters from
				// index 5.
				var textSelectionStart = Text.Length;
				AppendText(textContent);
				Select(textSelectionStart, textContent.Length);
				SelectionColor = color;

				// A null font keeps whatever font the appended text received.
				if (font != null)
					SelectionFont = font;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// 追加一条聊天记录。
		/// </summary>
		/// <param name="content"></param>
		public void AppendChatBoxContent(ChatBoxContent content)
		{
			try
			{
				// Null content or null text appends nothing.
				if (content == null || content.Text == null)
					return;

				// Start of the new message; object positions in the content are relative to it.
				var textSelectionStart = (Text ?? "").Length;

				if (content.EmotionDictionary != null)
				{
					// content.Text holds one placeholder character at each key of both
					// dictionaries, and the keys index into it.
					string text = content.Text;
					List<uint> keysList = new System.Collections.Generic.List<uint>(
						content.EmotionDictionary.Keys);
					List<uint> positionList = new List<uint>();
					positionList.AddRange(keysList);
					foreach (uint key in content.ForeignImageDictionary.Keys)
					{
						positionList.Add(key);
					}

					//这里将 positionList 进行了排序，以方便后续查找。
					positionList.Sort();
					//移除先前加入的所有表情占位字符。
					for (int i = positionList.Count - 1; i >= 0; i--)
					{
						// Removing from the highest index down keeps the lower indexes valid; with
						// placeholders at 2 and 4 in "ab?c?", removing 4 then 2 leaves "abc".
						text = text.Remove((int)(positionList[i]), 1);
					}
					AppendText(text);
					//这里在先加入的文本中来插入外部图片和默认表情。
					for (int i = 0; i < positionList.Count; i++)
					{
						uint p = positionList[i];
						// Keys from the emotion map become emotions, the rest foreign images;
						// ascending order matters because each inserted object takes one
						// character, so after inserting at 2 the text reads "ab?c" and index 4
						// again lands just after "c", rebuilding the original layout.
						if (keysList.Contains(p))
							InsertDefaultEmotion(content.EmotionDictionary[p],
								(int)(textSelectionStart + (int)p));
						else
							InsertImage(content.ForeignImageDictionary[p],
								(int)(textSelectionStart + (int)p));
					}
				}
				else
				{
					// Without an emotion map the text is appended as it is and the foreign image
					// map is not read.
					AppendText(content.Text);
				}

				// content.Text has the same length as the rebuilt message, since every removed
				// placeholder came back as one object character, so this selects the whole message
				// for coloring.
				Select(textSelectionStart, (content.Text ?? "").Length);
				SelectionColor = content.Color;
				if (content.Font != null)
					SelectionFont = content.Font;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Hides the base Clear, so it runs only when called through this type; only objects with
		/// user value 10000 have their GifBox disposed before the text is cleared.
		/// </summary>
		public new void Clear()
		{
			try
			{
				var list = this.RichEditOle.GetAllObjects();
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].dwUser == 10000)
					{
						GifBox pbx = (GifBox)Marshal.GetObjectForIUnknown(list[i].poleobj);
						pbx.Dispose();
					}
				}
				base.Clear();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Read when the window handle is created, so changing IsTrank afterwards has no effect
		/// until the handle is recreated; the setter does not recreate it.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				//参考资料：
				//http://support.microsoft.com/?kbid=324600
				//http://support.microsoft.com/kb/974113/zh-cn?sd=rss&spid=11975

				CreateParams cp = base.CreateParams;

				if (IsTrank)
				{
					// If the library cannot be loaded the default class and style stay, and the
					// box is simply not transparent.
					if (LoadLibrary("msftedit.dll") != IntPtr.Zero)//判断是否加载Win7富文本框类库
					{
						cp.ExStyle = cp.ExStyle | WS_EX_TRANSPARENT;//透明
						cp.ClassName = "RICHEDIT50W";//Win7系统
					}
				}
				return cp;
			}
		}

		protected override void OnCreateControl()
		{
			// Attaches skinned scroll bar images to the window handle, which exists by the time
			// this override runs.
			new ScrollBarHelper(
				this.Handle,
				CCWin.Properties.Resources.ScrollArrowUp,
				CCWin.Properties.Resources.ScrollArrowDown,
				CCWin.Properties.Resources.ScrollThumb,
				CCWin.Properties.Resources.ScrollTrack,
				CCWin.Properties.Resources.ScrollArrowLeft,
				CCWin.Properties.Resources.ScrollArrowRight,
				CCWin.Properties.Resources.ScrollArrowDown);
			base.OnCreateControl();
		}

		#region ====属性====

		/// <summary>
		/// Chooses which context menu MouseDown assigns on a right click; None removes the menu.
		/// </summary>
		[DefaultValue(typeof(ChatBoxContextMenuMode), "ForInput"), Description("快捷菜单的模式。"), Category("Skin")]
		public ChatBoxContextMenuMode ContextMenuMode
		{
			get { return contextMenuMode; }
			set { contextMenuMode = value; }
		}

		/// <summary>
		/// Read by the double-click handler; when false, double clicks on images do nothing.
		/// </summary>
		[Category("Skin"), Description("双击图片时，是否弹出图片预览窗。"), DefaultValue(typeof(bool), "true")]
		public bool PopoutImageWhenDoubleClick
		{
			get { return popoutImageWhenDoubleClick; }
			set { popoutImageWhenDoubleClick = value; }
		}

		/// <summary>
		/// Only affects CreateParams, so it must be set before the handle is created to take
		/// effect.
		/// </summary>
		[DefaultValue(typeof(bool), "false"), Description("背景是否透明。"), Category("Skin")]
		public bool IsTrank
		{
			get { return isTrank; }
			set { isTrank = value; }
		}

		#endregion

		#region ====插入超链接====

		/// <summary>
		/// 在当前光标位置插入一个超链接。
		/// </summary>
		/// <param name="text"></param>
		public void InsertLink(string text)
		{
			// Uses the caret position, so the link goes where the user is typing.
			InsertLink(text, SelectionStart);
		}

		/// <summary>
		/// 在指定位置插入一个超链接。
		/// </summary>
		/// <param name="text"></param>
		/// <param name="position"></param>
		public void InsertLink(string text, int position)
		{
			// Position may equal Text.Length, which appends the link at the end.
			if (position < 0 || position > Text.Length)
				throw new ArgumentOutOfRangeException("position");

			// 首先选定需要插入的位置
			SelectionStart = position;

			// 在起始位置插入字符串
			SelectedText = text;

			// 选中之前插入的文本
			Select(position, text.Length);

			// 将选中文本设置为超链接
			SetSelectionLink(true);

			// 将光标移到插入文本之后
			Select(position + text.Length, 0);
		}

		/// <summary>
		/// 在当前光标位置插入一个超链接。
		/// </summary>
		/// <param name="text"></param>
		/// <param name="hyperlink"></param>
		public void InsertLink(string text, string hyperlink)
		{
			InsertLink(text, hyperlink, SelectionStart);
		}

		/// <summary>
		/// 在指定位置插入一个超链接。
		/// </summary>
		/// <param name="text"></param>
		/// <param name="hyperlink"></param>
		/// <param name="position"></param>
		public void InsertLink(string text, string hyperlink, int position)
		{
			// Same bounds as the plain overload; the target is written as hidden RTF text (\v ...
			// \v0) after a '#'.
			if (position < 0 || position > Text.Length)
				throw new ArgumentOutOfRangeException("position");

			// 首先选定需要插入的位置
			SelectionStart = position;

			// 在起始位置插入字符串
			SelectedRtf =
				@"{\rtf1\ansi " + text + @"\v #" + hyperlink + @"\v0}";

			// 选中之前插入的文本
			Select(position, text.Length + hyperlink.Length + 1);

			// 将选中文本设置为超链接
			SetSelectionLink(true);
			// The length covers the visible text, the '#' and the hidden target, so
			// SetSelectionLink marks all of them and the caret lands after them; text "doc" with
			// target "x.txt" gives 3 + 1 + 5 = 9 characters.
			Select(position + text.Length + hyperlink.Length + 1, 0);
		}

		#endregion

		#region 将文本设置为超链接样式取消文本的超链接样式

		/// <summary>
		/// Puts the link bit (CFM_LINK / CFE_LINK, 32) in the mask so only the link effect changes;
		/// 0 in the effects clears it.
		/// </summary>
		public void SetSelectionLink(bool link)
		{
			SetSelectionStyle(32U, (uint)(link ? 32 : 0));
		}

		/// <summary>
		/// Returns 1 when the whole selection is a link, 0 when none of it is, and -1 when it is
		/// mixed.
		/// </summary>
		public int GetSelectionLink()
		{
			return GetSelectionStyle(32U, 32U);
		}

		#endregion

		#region 有关数据转换方法

		/// <summary>
		/// Marshals a CharFormatInfo into unmanaged memory and sends it; mask names which
		/// attributes change and effect gives their values.
		/// </summary>
		private void SetSelectionStyle(uint mask, uint effect)
		{
			SkinChatRichTextBox.CharFormatInfo charFormat = default(SkinChatRichTextBox.CharFormatInfo);
			// cbSize must be the marshaled size so the control knows which struct layout it
			// received.
			charFormat.cbSize = (uint)Marshal.SizeOf(charFormat);
			charFormat.dwMask = mask;
			charFormat.dwEffects = effect;

			// wParam 1 is SCF_SELECTION: the format applies to the current selection.
			IntPtr lParam = new IntPtr(1);
			IntPtr intPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(charFormat));
			Marshal.StructureToPtr(charFormat, intPtr, false);
			// 1092 is EM_SETCHARFORMAT (WM_USER + 68); the buffer is freed only after SendMessage
			// returns.
			SkinChatRichTextBox.SendMessage(this.Handle, 1092, lParam, intPtr);
			Marshal.FreeCoTaskMem(intPtr);
		}

		/// <summary>
		/// Reads the selection's format with EM_GETCHARFORMAT (1082); the control clears mask bits
		/// for attributes that vary across the selection, which this reports as -1.
		/// </summary>
		private int GetSelectionStyle(uint mask, uint effect)
		{
			SkinChatRichTextBox.CharFormatInfo charFormat = new SkinChatRichTextBox.CharFormatInfo();
			charFormat.cbSize = (uint)Marshal.SizeOf(charFormat);
			// The fixed-size array must exist before StructureToPtr so the by-value face name
			// field can be marshaled.
			charFormat.szFaceName = new char[32];
			IntPtr intPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(charFormat));
			Marshal.StructureToPtr(charFormat, intPtr, false);
			SkinChatRichTextBox.SendMessage(this.Handle, 1082, new System.IntPtr(1), intPtr);
			// The control filled the buffer in place, so it is copied back before the memory is
			// freed.
			charFormat = (SkinChatRichTextBox.CharFormatInfo)Marshal.PtrToStructure(intPtr, typeof(SkinChatRichTextBox.CharFormatInfo));
			int result;
			if ((charFormat.dwMask & mask) == mask)
			{
				if ((charFormat.dwEffects & effect) == effect)
					result = 1;
				else
					result = 0;
			}
			else
				result = -1;
			Marshal.FreeCoTaskMem(intPtr);
			return result;
		}

		#endregion


		#region ====构造函数====

		public SkinChatRichTextBox()
		{
			//添加右键菜单
			this.InitializeComponent();
			//设置样式，防止闪烁
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
			// Drag and drop starts off; the DragEnter and DragDrop handlers wired below only run
			// once a caller sets AllowDrop to true.
			this.AllowDrop = false;
			//添加OLE拖放结束事件
			this.DragDrop += new DragEventHandler(this.SkinChatRichTextBox_DragDrop);
			//添加拖拽进控件事件
			this.DragEnter += new DragEventHandler(this.SkinChatRichTextBox_DragEnter);
			//添加粘贴图片事件
			this.KeyDown += new KeyEventHandler(this.SkinChatRichTextBox_KeyDown);
			//添加鼠标按下
			this.MouseDown += new MouseEventHandler(this.SkinChatRichTextBox_MouseDown);
			//添加鼠标正在移动事件
			this.MouseMove += new MouseEventHandler(this.SkinChatRichTextBox_MouseMove);
			//添加大小发生改变事件
			this.SizeChanged += new EventHandler(this.SkinChatRichTextBox_SizeChanged);
			//添加双击事件
			this.DoubleClick += new EventHandler(this.RichTextBox_DoubleClick);
			//添加超链接单击事件
			this.LinkClicked += new LinkClickedEventHandler(this.SkinChatRichTextBox_LinkClicked);
		}

		#endregion

		#region OLEread and write

		/// <summary>
		/// Set by GetOLEControlByPoint on each hit: the embedded control, its top-left corner in
		/// client coordinates, and its character index.
		/// </summary>
		public Control SelectControl { get; set; }
		public Point SelectControlPoint { get; set; }
		public int SelectControlIndex { get; set; }
		/// <summary>
		/// Reused by ListControl, which clears and refills it on every read.
		/// </summary>
		private List<Control> _OLEControls = new List<Control>();

		/// <summary>
		/// 获取富文本框的 OLE 对象管理器（句柄创建后才可用）。
		/// </summary>
		private OleManager RichEditOle
		{
			get
			{
				// Created on first use and only after the handle exists; before that the property
				// returns null.
				if (oleManager == null && this.IsHandleCreated)
				{
					oleManager = new OleManager(this);
				}
				return oleManager;
			}
		}

		/// <summary>
		/// 获取富文本框内的 OLE 控件列表。
		/// </summary>
		public List<Control> ListControl
		{
			get
			{
				// The same list instance is returned each time, so a list obtained earlier changes
				// on the next read.
				this._OLEControls.Clear();
				List<REOBJECT> list = this.RichEditOle.GetAllObjects();

				for (int i = 0; i < list.Count; i++)
				{
					// Turns each object's IUnknown back into the managed control that was
					// inserted.
					Control oleCtrl = (Control)Marshal.GetObjectForIUnknown(list[i].poleobj);
					_OLEControls.Add(oleCtrl);
				}
				return _OLEControls;
			}
		}

		/// <summary>
		/// 根据传入点寻找 RichTextBox 里面最合适的 OLE 控件。
		/// </summary>
		/// <param name="point">指定点。</param>
		/// <param name="isTarget">是否选中找到的 OLE 控件。</param>
		/// <returns>指定点所在的 OLE 控件，没有则返回 null。</returns>
		private Control GetOLEControlByPoint(Point point, bool isTarget)
		{
			int index; Point _point;

			// The nearest character is found first; an object counts as hit when it sits at that
			// index or just before it, since the nearest character may be the one after the
			// object.
			index = GetCharIndexFromPosition(point);

			// Pixel position of that character's top-left corner.
			_point = GetPositionFromCharIndex(index);

			Control c = null;
			bool before = false;

			List<REOBJECT> list = this.RichEditOle.GetAllObjects();
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].posistion == index || list[i].posistion + 1 == index)
				{
					this.SelectControl = c = (Control)Marshal.GetObjectForIUnknown(list[i].poleobj);
					if (list[i].posistion + 1 == index)
					{
						// When the object is the previous character, its left edge is the found
						// character's position minus the object's width.
						_point = new Point(_point.X - c.Width, _point.Y);
						before = true;
					}
					// An object at index 7 reached through index 8 records index 7 and the point
					// shifted left by its width.
					this.SelectControlIndex = before ? index - 1 : index;
					this.SelectControlPoint = _point;
					break;
				}
			}

			if (c == null)
			{
				return null;
			}

			// The point must also lie inside the object's rectangle, so a click on nearby text
			// returns null even though the Select properties were updated.
			Rectangle rect = new Rectangle(_point.X, _point.Y, c.Width, c.Height);
			if (!rect.Contains(point))
				return null;

			// Selecting the object's one character lets the menus and later edits act on it.
			if (isTarget)
				Select(before ? index - 1 : index, 1);

			return c;
		}

		private void SkinChatRichTextBox_MouseMove(object sender, MouseEventArgs e)
		{
			// Only drags are forwarded; hovering with no button returns early.
			if (e.Button == MouseButtons.None)
				return;

			Control c = GetOLEControlByPoint(e.Location, false);
			if (c == null)
				return;

			Point point = this.SelectControlPoint;
			// Offset is relative to the object's top-left corner as recorded by
			// GetOLEControlByPoint.
			Point offset = new Point(e.Location.X - point.X, e.Location.Y - point.Y);
			if (c is RichTxtControl)
			{
				((RichTxtControl)c).CtrlMouseMove(this, offset, e);
			}
		}

		private void SkinChatRichTextBox_MouseDown(object sender, MouseEventArgs e)
		{
			// Passing true selects the hit object, so the selection read by the menu logic below
			// is the object.
			Control c = GetOLEControlByPoint(e.Location, true);
			if (c != null)
			{
				Point point = this.SelectControlPoint;
				Point offset = new Point(e.Location.X - point.X, e.Location.Y - point.Y);
				if (c is RichTxtControl)
				{
					((RichTxtControl)c).CtrlMouseDown(this, offset, e);
				}
			}

			// Everything after this only sets up the context menu for right clicks.
			if (e.Button != MouseButtons.Right)
				return;

			if (this.ContextMenuMode == ChatBoxContextMenuMode.None)
			{
				// Clearing the menu makes a right click show nothing.
				this.ContextMenuStrip = null;
				return;
			}

			// The menus below are not chosen when the click lands on an embedded object other
			// than a GifBox. Then the previously assigned menu stays.
			if (c != null && !(c is GifBox))
				return;

			GifBox gif = c as GifBox;
			if (this.ContextMenuMode == ChatBoxContextMenuMode.ForInput)
			{
				// In input mode the image is offered only when no nonblank text is selected.
				if (gif != null && String.IsNullOrEmpty(this.SelectedText.Trim()))
					this.selectedImage = gif.Image;
				else
					this.selectedImage = null;
				// Copy shows only with selected text, and inserting images is hidden when
				// read-only.
				this.copyMenuItem.Visible = !String.IsNullOrEmpty(this.SelectedText);
				this.insertImageMenuItem.Visible = !this.ReadOnly;
				this.ContextMenuStrip = this.inputMenu;
			}
			else if (this.ContextMenuMode == ChatBoxContextMenuMode.ForOutput)
			{
				// Output mode picks one menu: the image menu on a GifBox, the clear menu with no
				// selection, or the copy-text menu for a text selection.
				if (gif != null)
				{
					this.selectedImage = gif.Image;
					this.ContextMenuStrip = this.imageMenu;
				}
				else if (String.IsNullOrEmpty(this.SelectedText))
				{
					this.selectedImage = null;
					this.ContextMenuStrip = this.outputMenu;
				}
				else
				{
					this.selectedImage = null;
					this.ContextMenuStrip = this.textMenu;
				}
			}
		}

		/// <summary>
		/// 超文本链接
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SkinChatRichTextBox_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			if (e.LinkText.StartsWith("http://"))
			{
				System.Diagnostics.Process.Start(e.LinkText);
			}
			else if (e.LinkText.StartsWith("\\"))
			{
				OpenSharedPath(e.LinkText);
			}
		}

		/// <summary>
		/// 打开共享路径：文件夹直接打开，文件则在资源管理器中定位而不运行。
		/// </summary>
		/// <param name="path"></param>
		private void OpenSharedPath(string path)
		{
			// Paths with invalid characters are dropped before reaching the command line.
			if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
				return;

			// Folders open in Explorer; anything else, including a missing path, is passed with
			// /select so Explorer highlights it instead of running it, and the quotes keep spaces
			// from splitting the argument.
			if (Directory.Exists(path))
				System.Diagnostics.Process.Start("explorer.exe", "\"" + path + "\"");
			else
				System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + path + "\"");
		}

		/// <summary>
		/// 关于粘贴图片事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SkinChatRichTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.Control) && (e.KeyCode == Keys.V))//当按下键盘 CTRL + V 键时触发。
			{
				if (Clipboard.ContainsImage() == true)//判断剪贴板中是否含有图片对象。
				{
					Image image = Clipboard.GetImage();//从剪贴板中获取图片对象。
					if (image != null)
					{
						this.InsertImage(image);
					}
					// Handled blocks the default paste only when the clipboard holds an image;
					// text pastes go on to the base control.
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// 控件大小改变时重新调整图片大小
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SkinChatRichTextBox_SizeChanged(object sender, EventArgs e)
		{
			// RichEditOle is null before the handle exists, and resize events can arrive then.
			if (this.RichEditOle == null)
				return;

			List<REOBJECT> list = this.RichEditOle.GetAllObjects();
			for (int i = 0; i < list.Count; i++)
			{
				Control c = (Control)Marshal.GetObjectForIUnknown(list[i].poleobj);
				if (c is GifBox)
				{
					GifBox gif = (GifBox)c;
					// Rescaling always starts from the image's own size, so shrinking and then
					// widening the box restores images up to full size.
					gif.Size = GetImageSize(gif.Image.Size);
				}
			}
		}

		/// <summary>
		/// 快捷菜单
		/// </summary>
		private void InitializeComponent()
		{
			#region ===快捷菜单的初始化===

			this.components = new System.ComponentModel.Container();
			this.inputMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.insertImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.imageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.outputMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.textMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.inputMenu.SuspendLayout();
			this.imageMenu.SuspendLayout();
			this.outputMenu.SuspendLayout();
			this.textMenu.SuspendLayout();
			this.SuspendLayout();
			//
			// inputMenu
			//
			this.inputMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.copyMenuItem,
				this.pasteMenuItem,
				this.insertImageMenuItem});
			this.inputMenu.Name = "inputMenu";
			this.inputMenu.Size = new System.Drawing.Size(125, 70);
			//
			// copyMenuItem
			//
			this.copyMenuItem.Name = "copyMenuItem";
			this.copyMenuItem.Size = new System.Drawing.Size(124, 22);
			this.copyMenuItem.Text = "复制";
			this.copyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
			//
			// pasteMenuItem
			//
			this.pasteMenuItem.Name = "pasteMenuItem";
			this.pasteMenuItem.Size = new System.Drawing.Size(124, 22);
			this.pasteMenuItem.Text = "粘贴";
			this.pasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
			//
			// insertImageMenuItem
			//
			this.insertImageMenuItem.Name = "insertImageMenuItem";
			this.insertImageMenuItem.Size = new System.Drawing.Size(124, 22);
			this.insertImageMenuItem.Text = "插入图片";
			this.insertImageMenuItem.Click += new System.EventHandler(this.InsertImageMenuItem_Click);
			//
			// imageMenu
			//
			this.imageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.copyImageMenuItem,
				this.saveImageMenuItem,
				this.viewImageMenuItem,
				this.clearImageMenuItem});
			this.imageMenu.Name = "imageMenu";
			this.imageMenu.Size = new System.Drawing.Size(137, 92);
			//
			// copyImageMenuItem
			//
			this.copyImageMenuItem.Name = "copyImageMenuItem";
			this.copyImageMenuItem.Size = new System.Drawing.Size(136, 22);
			this.copyImageMenuItem.Text = "复制";
			this.copyImageMenuItem.Click += new System.EventHandler(this.CopyImageMenuItem_Click);
			//
			// saveImageMenuItem
			//
			this.saveImageMenuItem.Name = "saveImageMenuItem";
			this.saveImageMenuItem.Size = new System.Drawing.Size(136, 22);
			this.saveImageMenuItem.Text = "保存表情";
			this.saveImageMenuItem.Click += new System.EventHandler(this.SaveImageMenuItem_Click);
			//
			// viewImageMenuItem
			//
			this.viewImageMenuItem.Name = "viewImageMenuItem";
			this.viewImageMenuItem.Size = new System.Drawing.Size(136, 22);
			this.viewImageMenuItem.Text = "查看大图";
			this.viewImageMenuItem.Click += new System.EventHandler(this.ViewImageMenuItem_Click);
			//
			// clearImageMenuItem
			//
			this.clearImageMenuItem.Name = "clearImageMenuItem";
			this.clearImageMenuItem.Size = new System.Drawing.Size(136, 22);
			this.clearImageMenuItem.Text = "清空";
			this.clearImageMenuItem.Click += new System.EventHandler(this.ClearImageMenuItem_Click);
			//
			// outputMenu
			//
			this.outputMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.clearMenuItem});
			this.outputMenu.Name = "outputMenu";
			this.outputMenu.Size = new System.Drawing.Size(101, 26);
			//
			// clearMenuItem
			//
			this.clearMenuItem.Name = "clearMenuItem";
			this.clearMenuItem.Size = new System.Drawing.Size(100, 22);
			this.clearMenuItem.Text = "清空";
			this.clearMenuItem.Click += new System.EventHandler(this.ClearMenuItem_Click);
			//
			// textMenu
			//
			this.textMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.copyTextMenuItem});
			this.textMenu.Name = "textMenu";
			this.textMenu.Size = new System.Drawing.Size(101, 26);
			//
			// copyTextMenuItem
			//
			this.copyTextMenuItem.Name = "copyTextMenuItem";
			this.copyTextMenuItem.Size = new System.Drawing.Size(100, 22);
			this.copyTextMenuItem.Text = "复制";
			this.copyTextMenuItem.Click += new System.EventHandler(this.CopyTextMenuItem_Click);
			this.inputMenu.ResumeLayout(false);
			this.imageMenu.ResumeLayout(false);
			this.outputMenu.ResumeLayout(false);
			this.textMenu.ResumeLayout(false);
			this.ResumeLayout(false);

			#endregion
		}

		#region 字段
		/// <summary>
		/// Container passed to the four context menus.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Input-mode menu: copy, paste and insert image.
		/// </summary>
		private ContextMenuStrip inputMenu;
		private ToolStripMenuItem copyMenuItem;
		private ToolStripMenuItem pasteMenuItem;
		private ToolStripMenuItem insertImageMenuItem;

		/// <summary>
		/// Output-mode menu shown when a GifBox is clicked.
		/// </summary>
		private ContextMenuStrip imageMenu;
		private ToolStripMenuItem copyImageMenuItem;
		private ToolStripMenuItem saveImageMenuItem;
		private ToolStripMenuItem viewImageMenuItem;
		private ToolStripMenuItem clearImageMenuItem;

		/// <summary>
		/// Output-mode menu for clicks with no selected text; its single item clears the box.
		/// </summary>
		private ContextMenuStrip outputMenu;
		private ToolStripMenuItem clearMenuItem;

		/// <summary>
		/// Output-mode menu for a text selection.
		/// </summary>
		private ContextMenuStrip textMenu;
		private ToolStripMenuItem copyTextMenuItem;

		/// <summary>
		/// Image under the last right click, set by MouseDown and read by the copy, save and view
		/// handlers; null when the click was not on an image.
		/// </summary>
		private Image selectedImage;
		private ChatBoxContextMenuMode contextMenuMode = ChatBoxContextMenuMode.ForInput;
		private bool popoutImageWhenDoubleClick = true;
		private bool isTrank;
		/// <summary>
		/// Backing field for RichEditOle.
		/// </summary>
		private OleManager oleManager;
		#endregion

		#endregion

		#region 显示快捷菜单相关操作

		/// <summary>
		/// Raised with the dropped paths; the box inserts nothing for a drop.
		/// </summary>
		[Category("Skin"), Description("当文件（夹）拖放到控件内时，触发此事件。")]
		public event CbGeneric<string[]> FileOrFolderDragDrop;

		/// <summary>
		/// 复制：有选中的图片时复制图片，否则复制选中的文本
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CopyMenuItem_Click(object sender, EventArgs e)
		{
			// Set only when the right click hit an image with no nonblank text selected.
			if (selectedImage != null)
			{
				Clipboard.SetImage(selectedImage);
				return;
			}
			Clipboard.SetText(this.SelectedText);
		}

		/// <summary>
		/// 复制选中的文本
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CopyTextMenuItem_Click(object sender, EventArgs e)
		{
			// textMenu is only assigned when text is selected, so the selection is not empty here.
			Clipboard.SetText(this.SelectedText);
		}

		/// <summary>
		/// 复制当前图片
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CopyImageMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				Clipboard.SetImage(selectedImage);
			}
			catch (Exception ex) { MessageBox.Show(ex.Message); }
		}

		/// <summary>
		/// 查看当前上下文菜单所在的这个图片的大图。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ViewImageMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				ImageForm imgform = new ImageForm(selectedImage);
				imgform.Show();
			}
			catch (Exception ex) { MessageBox.Show(ex.Message); }
		}

		/// <summary>
		/// 另存为表情
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SaveImageMenuItem_Click(object sender, EventArgs e)
		{
			string filepatch;
			try
			{
				// GIFs are saved as GIF, keeping their frames; any other image is written as JPEG.
				bool isGif = ImageHelper.IsGif(selectedImage);

				string extendName = (isGif == true) ? ".gif" : ".jpg";

				filepatch = SaveImage("保存此表情", "表情_" + extendName, null);

				// Null means the dialog was cancelled.
				if (filepatch == null)
					return;

				if (isGif)
					ImageHelper.Save(selectedImage, filepatch, ImageFormat.Gif);
				else
					ImageHelper.Save(selectedImage, filepatch, ImageFormat.Jpeg);

				MessageBox.Show("保存成功");
			}
			catch (Exception ex) { MessageBox.Show(ex.Message); }
		}

		/// <summary>
		/// 清空对话框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ClearMenuItem_Click(object sender, EventArgs e)
		{
			// Calls this type's Clear, so foreign image boxes are disposed first.
			this.Clear();
		}
		/// <summary>
		/// 清空对话框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ClearImageMenuItem_Click(object sender, EventArgs e)
		{
			// Same as the output menu's clear.
			this.Clear();
		}

		/// <summary>
		/// 粘贴
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PasteMenuItem_Click(object sender, EventArgs e)
		{
			// Read-only boxes ignore paste.
			if (this.ReadOnly == false)
			{
				try
				{
					// An image on the clipboard is inserted at the end as a foreign image;
					// otherwise the base Paste runs.
					if (Clipboard.ContainsImage())
					{
						Image image = Clipboard.GetImage();
						if (image != null)
						{
							this.InsertImage(image);
						}
						return;
					}
					this.Paste();
				}
				catch (Exception ex) { MessageBox.Show(ex.Message); }
			}
		}

		/// <summary>
		/// 插入图片
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void InsertImageMenuItem_Click(object sender, EventArgs e)
		{
			if (this.ReadOnly == false)
			{
				try
				{
					string filePath = SelectImages("选择表情", null, "表情文化(*.jpg)|*.jpg", "表情文化(*.gif)|*.gif", "表情文化(*.png)|*.png", "表情文化(*.jpeg)|*.jpeg");
					// Null means the user cancelled.
					if (filePath != null)
					{
						// The loaded image is inserted at the end, scaled to the box width.
						Image image = Image.FromFile(filePath);
						this.InsertImage(image);
					}
				}
				catch (Exception ex) { MessageBox.Show(ex.Message); }
			}
		}

		/// <summary>
		/// 弹出文件选择框
		/// </summary>
		/// <param name="title"> 文件选择框的标题 </param>
		/// <param name="initialDirectory"> 初始目录 </param>
		/// <param name="extendNames"> 扩展过滤器（用于显示指定的多种文件格式） </param>
		/// <returns> 文件路径（若取消操作则返回 null） </returns>
		private string SelectImages(string title, string initialDirectory, params string[] extendNames)
		{
			// Starts the filter with an all-images entry; the extendNames entries are appended
			// after it.
			StringBuilder filterBuilder = new StringBuilder("所有图片(*.bmp;*.dib;*.gif;*.jfif;*.jpe;*.jpeg;*.jpg;*.png;*.tif;*.tiff)|*.bmp;*.dib;*.gif;*.jfif;*.jpe;*.jpeg;*.jpg;*.png;*.tif;*.tiff");
			for (int i = 0; i < extendNames.Length; i++)
			{
				filterBuilder.Append("|");
				filterBuilder.Append(extendNames[i]);
				if (i >= extendNames.Length - 1)
					filterBuilder.Append("");
				else
					filterBuilder.Append(";");
			}
			filterBuilder.Append("|");
			for (int i = 0; i < extendNames.Length; i++)
			{
				filterBuilder.Append("|");
				if (i >= extendNames.Length - 1)//假若为最后一个，则不+";"
				{
					filterBuilder.Append(extendNames[i]);

					continue;
				}
				filterBuilder.Append(extendNames[i]);
				filterBuilder.Append(";");
			}

			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = filterBuilder.ToString();
			ofd.FileName = "";
			ofd.InitialDirectory = initialDirectory;
			if (title != null)
				ofd.Title = title;
			// Only existing files are accepted, so the returned path names a file.
			ofd.CheckFileExists = true;
			ofd.CheckPathExists = true;
			DialogResult result = ofd.ShowDialog();
			if (result == DialogResult.OK)
				return ofd.FileName;
			return null;
		}

		/// <summary>
		/// 保存文件对话框
		/// </summary>
		/// <param name="title">对话框的标题</param>
		/// <param name="fileName">文件名</param>
		/// <param name="initialDirectory">初始目录</param>
		/// <returns>文件路径（若取消操作则返回 null）</returns>
		private string SaveImage(string title, string fileName, string initialDirectory)
		{
			string extension = Path.GetExtension(fileName);
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = String.Format("file{0}", extension);
			sfd.FileName = fileName;
			sfd.InitialDirectory = initialDirectory;
			sfd.OverwritePrompt = false;
			if (title != null)
				sfd.Title = title;
			DialogResult result = sfd.ShowDialog();
			if (result == DialogResult.OK)
				return sfd.FileName;
			// Null tells SaveImageMenuItem_Click that the user cancelled.
			return null;
		}

		#endregion

		#region 拖放

		/// <summary>
		/// 当远端拖放文件夹/文件到控件内时触发。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SkinChatRichTextBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only file drops get the copy cursor; other data is refused.
			if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) == true)
				e.Effect = System.Windows.Forms.DragDropEffects.Copy;
			else
				e.Effect = System.Windows.Forms.DragDropEffects.None;
		}

		/// <summary>
		/// 当文件（夹）拖放到控件内时触发。
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SkinChatRichTextBox_DragDrop(object sender, DragEventArgs e)
		{
			string[] f;
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				f = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Null or empty drops raise nothing.
				if (f == null)
					return;
				if (f.Length == 0)
					return;
				// Subscribers decide what to do with the paths.
				if (this.FileOrFolderDragDrop != null)
					this.FileOrFolderDragDrop(f);
			}
		}

		#endregion

		/// <summary>
		/// 双击图片时弹出图片预览窗
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RichTextBox_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				if (!PopoutImageWhenDoubleClick)
					return;

				// Returns when the args carry no mouse position, since the hit test needs one.
				MouseEventArgs me = e as MouseEventArgs;
				if (me == null)
					return;

				//得到是否为图片
				Control c = GetOLEControlByPoint(me.Location, true);
				// The hit test above also selected the image's character.
				if (c is GifBox)
				{
					GifBox gif = (c == null) ? null : (GifBox)c;
					if (gif == null)
						return;

					// Only boxes from InsertImage carry a Tag; emotions go to the single-image
					// viewer below.
					if (gif.Tag != null)
					{
						int index = 0;

						List<Image> images = new System.Collections.Generic.List<Image>();

						// Collects every foreign image in the box in dictionary order and takes
						// the index of the one whose key equals the Tag as the start; with no
						// match it starts at 0.
						foreach (var i in this.GetContent().ForeignImageDictionary)
						{
							if (uint.Parse(gif.Tag.ToString()) == i.Key)
								index = images.Count;

							images.Add(i.Value);
						}

						// An open viewer is found by its window caption and reused with the new
						// list; otherwise a new one opens, owned by this box.
						IntPtr size = NativeMethods.FindWindow(null, "小视图");
						if (size != IntPtr.Zero)
						{
							FrmPrintscreen printscreen = (FrmPrintscreen)Control.FromHandle(size);
							printscreen.ListImg = images;
							printscreen.Index = index;
							printscreen.Activate();
						}
						else
						{
							FrmPrintscreen printScreen = new FrmPrintscreen(images, index);
							printScreen.Show(this);
						}
					}
					else
					{
						ImageForm form = new ImageForm(gif.Image);
						form.Show();
					}
				}
			}
			catch (Exception exception)
			{
				MessageBox.Show(exception.Message);
			}
		}

		#region ===附加类和方法===

		/// <summary>
		/// Used for the character-format messages in SetSelectionStyle and GetSelectionStyle.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr intPtr, int num, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Mirrors the Win32 CHARFORMAT2 layout field by field in the default sequential order;
		/// cbSize is computed from it, so adding, removing or reordering fields changes what the
		/// control reads.
		/// </summary>
		private struct CharFormatInfo
		{
			public uint cbSize;

			public uint dwMask;

			public uint dwEffects;

			public int yHeight;

			public int yOffset;

			public int crTextColor;

			public byte bCharSet;

			public byte bPitchAndFamily;

			/// <summary>
			/// Fixed 32-element buffer, the size GetSelectionStyle allocates before marshaling.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]

			public char[] szFaceName;

			public ushort wWeight;

			public ushort sSpacing;

			public int crBackColor;

			public int lcid;

			public int dwReserved;

			public short sStyle;

			public short wKerning;

			public byte bUnderlineType;

			public byte bAnimation;

			public byte bRevAuthor;

			public byte bReserved1;
		}
		#endregion
	}
}
