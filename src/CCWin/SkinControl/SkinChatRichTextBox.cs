/*
 * Implements a chat text box on top of RichTextBox that holds inline pictures, emotions and other
 * controls as embedded OLE objects next to the text. Objects are reached through a lazily created
 * EmbeddedObjectManager that exists only after the window handle does. Mouse handlers map a click
 * point to the object under it, record it in SelectControl, SelectControlPoint and
 * SelectControlIndex, and choose one of four context menus from ContextMenuMode. GetContent and
 * AppendChatBoxContent convert between the box and ChatBoxContent: plain text plus a table of
 * object positions, where each entry is either an emotion ID or a foreign image. Hyperlink and
 * character-format helpers send rich-edit messages directly to the window.
 */
namespace CCWin.SkinControl
{
    using CCWin.Properties;
    using CCWin.SkinControl.Internals;
    using CCWin.Win32;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    [ToolboxBitmap(typeof(RichTextBox))]
    public partial class SkinChatRichTextBox : RichTextBox
    {
        /// <summary>
        /// Maps emotion IDs to their images; InsertDefaultEmotion looks IDs up here, and Initialize
        /// replaces the whole map.
        /// </summary>
        private Dictionary<uint, Image> defaultEmotions;
        private IContainer components;
        private ContextMenuStrip inputContextMenu;
        private ToolStripMenuItem inputCopyMenuItem;
        private ToolStripMenuItem inputPasteMenuItem;
        private ToolStripMenuItem inputInsertImageMenuItem;
        private ContextMenuStrip imageContextMenu;
        private ToolStripMenuItem imageCopyMenuItem;
        private ToolStripMenuItem imageSaveMenuItem;
        private ToolStripMenuItem imageViewMenuItem;
        private ToolStripMenuItem imageClearMenuItem;
        private ContextMenuStrip outputContextMenu;
        private ToolStripMenuItem outputClearMenuItem;
        private ContextMenuStrip textContextMenu;
        private ToolStripMenuItem textCopyMenuItem;
        /// <summary>
        /// The image that the last right-click on a GifBox picked; the copy, save and view menu
        /// handlers read it.
        /// </summary>
        private Image selectedImage;
        private ChatBoxContextMenuMode contextMenuMode;
        private bool popoutImageWhenDoubleClick;
        private bool isTrank;
        /// <summary>
        /// Reused list that the ListControl getter clears and refills on every read.
        /// </summary>
        private List<Control> listControls;
        /// <summary>
        /// Created on first use by GetObjectManager, and only once the handle exists; until then it
        /// stays null.
        /// </summary>
        private EmbeddedObjectManager objectManager;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr LoadLibrary(string libraryName);

        [DllImport("user32.DLL", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Raised by ChatBox_DragDrop with the dropped paths, but only after AllowDrop is turned
        /// on, since the constructor sets it to false.
        /// </summary>
        [Description("当文件（夹）拖放到控件内时，触发此事件。")]
        [Category("Skin")]
        public event CbGeneric<string[]> FileOrFolderDragDrop;

        [DefaultValue(typeof(ChatBoxContextMenuMode), "ForInput")]
        [Description("快捷菜单的模式。")]
        [Category("Skin")]
        public ChatBoxContextMenuMode ContextMenuMode
        {
            get
            {
                return this.contextMenuMode;
            }
            set
            {
                this.contextMenuMode = value;
            }
        }

        [Category("Skin")]
        [Description("双击图片时，是否弹出图片预览窗。")]
        [DefaultValue(typeof(bool), "true")]
        public bool PopoutImageWhenDoubleClick
        {
            get
            {
                return this.popoutImageWhenDoubleClick;
            }
            set
            {
                this.popoutImageWhenDoubleClick = value;
            }
        }

        /// <summary>
        /// Read only in CreateParams, so it must be set before the window handle is created to have
        /// any effect.
        /// </summary>
        [DefaultValue(typeof(bool), "false")]
        [Description("背景是否透明。")]
        [Category("Skin")]
        public bool IsTrank
        {
            get
            {
                return this.isTrank;
            }
            set
            {
                this.isTrank = value;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // When IsTrank is set and msftedit.dll loads, the window is created with the
                // RICHEDIT50W class and the 0x20 extended style, which Win32 defines as
                // WS_EX_TRANSPARENT. If the library fails to load, the default parameters are
                // returned unchanged.
                CreateParams createParams = base.CreateParams;
                if (this.IsTrank && (LoadLibrary("msftedit.dll") != IntPtr.Zero))
                {
                    createParams.ExStyle |= 0x20;
                    createParams.ClassName = "RICHEDIT50W";
                }
                return createParams;
            }
        }

        protected override void OnCreateControl()
        {
            // Attaches skinned scroll-bar bitmaps to the new handle. The helper object is not
            // stored anywhere here.
            new ScrollBarHelper(this.Handle, (Bitmap) Resources.GetScrollTrack(), (Bitmap) Resources.GetScrollUp(), (Bitmap) Resources.GetScrollDown(), (Bitmap) Resources.GetScrollThumb(), (Bitmap) Resources.GetScrollLeft(), (Bitmap) Resources.GetScrollRight(), (Bitmap) Resources.GetScrollUp());
            base.OnCreateControl();
        }

        public void InsertLink(string text)
        {
            this.InsertLink(text, this.SelectionStart);
        }

        /// <summary>
        /// Inserts the text at the given index, then selects exactly those characters and sets the
        /// link effect on them, leaving the caret just after the link. Valid positions run from 0
        /// to Text.Length inclusive.
        /// </summary>
        public void InsertLink(string text, int position)
        {
            if ((position < 0) || (position > this.Text.Length))
            {
                throw new ArgumentOutOfRangeException("Position out of range.");
            }
            this.SelectionStart = position;
            this.SelectedText = text;
            this.Select(position, text.Length);
            this.SetSelectionLink(true);
            this.Select(position + text.Length, 0);
        }

        public void InsertLink(string text, string hyperlink)
        {
            this.InsertLink(text, hyperlink, this.SelectionStart);
        }

        /// <summary>
        /// Writes the visible text followed by a hidden run made of '#' and the hyperlink, using
        /// RTF \v ... \v0, so the whole run carries the link. For example, text "go" with hyperlink
        /// "x.com" adds 2 + 5 + 1 = 8 characters, and the caret ends up at position + 8.
        /// </summary>
        public void InsertLink(string text, string hyperlink, int position)
        {
            if ((position < 0) || (position > this.Text.Length))
            {
                throw new ArgumentOutOfRangeException("Position out of range.");
            }
            this.SelectionStart = position;
            this.SelectedRtf = @"{\rtf1\ansi " + text + @"\v #" + hyperlink + @"\v0}";
            this.Select(position, text.Length + hyperlink.Length + 1);
            this.SetSelectionLink(true);
            this.Select(position + text.Length + hyperlink.Length + 1, 0);
        }

        public void SetSelectionLink(bool link)
        {
            // 0x20 is the CFM_LINK mask and the CFE_LINK effect bit; passing 0 as the effect with
            // the mask set turns the link off.
            this.SetSelectionStyle(0x20, link ? ((uint) 0x20) : ((uint) 0));
        }

        public int GetSelectionLink()
        {
            // Returns -1 when the selection mixes link and non-link text, 0 when none of it is a
            // link, and 1 when all of it is.
            return this.GetSelectionStyle(0x20, 0x20);
        }

        /// <summary>
        /// Marshals a CHARFORMAT2 block and sends EM_SETCHARFORMAT (0x444) with wParam 1
        /// (SCF_SELECTION), so only the bits named in mask change on the current selection.
        /// </summary>
        private void SetSelectionStyle(uint mask, uint effect)
        {
            CharFormat format = new CharFormat();
            format.Size = (uint) Marshal.SizeOf(format);
            format.Mask = mask;
            format.Effects = effect;
            IntPtr wparam = new IntPtr(1);
            IntPtr lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(format));
            Marshal.StructureToPtr(format, lparam, false);
            SendMessage(this.Handle, 0x444, wparam, lparam);
            Marshal.FreeCoTaskMem(lparam);
        }

        /// <summary>
        /// Sends EM_GETCHARFORMAT (0x43a) for the selection. The control clears mask bits for
        /// attributes that differ across the selection, which is how the -1 result arises.
        /// </summary>
        private int GetSelectionStyle(uint mask, uint effect)
        {
            int state;
            CharFormat format = new CharFormat();
            format.Size = (uint) Marshal.SizeOf(format);
            // Sizes FaceName to the 32 characters that the marshaling attribute declares.
            format.FaceName = new char[0x20];
            IntPtr wparam = new IntPtr(1);
            IntPtr lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(format));
            Marshal.StructureToPtr(format, lparam, false);
            SendMessage(this.Handle, 0x43a, wparam, lparam);
            format = (CharFormat) Marshal.PtrToStructure(lparam, typeof(CharFormat));
            if ((format.Mask & mask) != mask)
            {
                state = -1;
            }
            else if ((format.Effects & effect) != effect)
            {
                state = 0;
            }
            else
            {
                state = 1;
            }
            Marshal.FreeCoTaskMem(lparam);
            return state;
        }

        public SkinChatRichTextBox()
        {
            this.defaultEmotions = new Dictionary<uint, Image>();
            this.contextMenuMode = ChatBoxContextMenuMode.ForInput;
            this.popoutImageWhenDoubleClick = true;
            this.listControls = new List<Control>();
            // Event wiring follows InitializeComponent so the menus already exist before any
            // handler can run.
            PrepareControl(this);
            this.InitializeComponent();
            // Turns on double buffering and full redraw on resize to limit flicker while embedded
            // objects move.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
            this.AllowDrop = false;
            base.DragDrop += new DragEventHandler(this.ChatBox_DragDrop);
            base.DragEnter += new DragEventHandler(this.ChatBox_DragEnter);
            base.KeyDown += new KeyEventHandler(this.ChatBox_KeyDown);
            base.MouseDown += new MouseEventHandler(this.ChatBox_MouseDown);
            base.MouseMove += new MouseEventHandler(this.ChatBox_MouseMove);
            base.SizeChanged += new EventHandler(this.ChatBox_SizeChanged);
            base.DoubleClick += new EventHandler(this.ChatBox_DoubleClick);
            base.LinkClicked += new LinkClickedEventHandler(this.ChatBox_LinkClicked);
        }

        /// <summary>
        /// The object most recently located by GetControlAt. It is not cleared when a later lookup
        /// finds nothing.
        /// </summary>
        public Control SelectControl { get; set; }

        /// <summary>
        /// Client-space top-left corner of that object, used as the origin for mouse offsets.
        /// </summary>
        public Point SelectControlPoint { get; set; }

        public int SelectControlIndex { get; set; }

        /// <summary>
        /// Converts each embedded object's IUnknown back to a Control. Every read rebuilds and
        /// returns the same list instance, and the cast fails if an object is not a Control.
        /// </summary>
        public List<Control> ListControl
        {
            get
            {
                this.listControls.Clear();
                List<REOBJECT> objects = this.GetObjectManager().GetObjects();
                for (int i = 0; i < objects.Count; i++)
                {
                    Control control = (Control) Marshal.GetObjectForIUnknown(objects[i].poleobj);
                    this.listControls.Add(control);
                }
                return this.listControls;
            }
        }

        /// <summary>
        /// Returns the embedded object under the point, or null. The nearest character index is
        /// tested against each object's position p: the rich edit reports p for the object's left
        /// half and p + 1 for its right half. In the second case the origin is moved left by the
        /// control width. For example, an object at char 5 that is 40 px wide, clicked on its right
        /// half, gives index 6; if char 6 starts at x = 140, the origin becomes x = 100. A hit-test
        /// against the object's full bounds then rejects clicks that only landed near it.
        /// </summary>
        private Control GetControlAt(Point point, bool select)
        {
            int index = this.GetCharIndexFromPosition(point);
            Point position = this.GetPositionFromCharIndex(index);
            Control control = null;
            bool afterObject = false;
            List<REOBJECT> objects = this.GetObjectManager().GetObjects();
            for (int i = 0; i < objects.Count; i++)
            {
                if ((objects[i].posistion == index) || ((objects[i].posistion + 1) == index))
                {
                    this.SelectControl = control = (Control) Marshal.GetObjectForIUnknown(objects[i].poleobj);
                    if ((objects[i].posistion + 1) == index)
                    {
                        position = new Point(position.X - control.Width, position.Y);
                        afterObject = true;
                    }
                    this.SelectControlIndex = afterObject ? (index - 1) : index;
                    this.SelectControlPoint = position;
                    break;
                }
            }
            if (control == null)
            {
                return null;
            }
            Rectangle bounds = new Rectangle(position.X, position.Y, control.Width, control.Height);
            if (!bounds.Contains(point))
            {
                return null;
            }
            if (select)
            {
                // Selecting the single object character lets copy and delete act on the picture.
                this.Select(afterObject ? (index - 1) : index, 1);
            }
            return control;
        }

        private void ChatBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Only drags with a button held reach the embedded control; plain hovering is ignored.
            if (e.Button == MouseButtons.None)
            {
                return;
            }
            Control control = this.GetControlAt(e.Location, false);
            if (control == null)
            {
                return;
            }
            // The offset is relative to the object's top-left corner, as GetControlAt stored it.
            Point origin = this.SelectControlPoint;
            int offsetX = e.Location.X - origin.X;
            int offsetY = e.Location.Y - origin.Y;
            Point offset = new Point(offsetX, offsetY);
            if (control is RichTxtControl)
            {
                RichTxtControl richControl = (RichTxtControl) control;
                richControl.CtrlMouseMove(this, offset, e);
            }
        }

        private void ChatBox_MouseDown(object sender, MouseEventArgs e)
        {
            // With select set to true, a click on an object also selects its character before the
            // menu logic runs.
            Control control = this.GetControlAt(e.Location, true);
            if (control != null)
            {
                Point origin = this.SelectControlPoint;
                int offsetX = e.Location.X - origin.X;
                int offsetY = e.Location.Y - origin.Y;
                Point offset = new Point(offsetX, offsetY);
                if (control is RichTxtControl)
                {
                    RichTxtControl richControl = (RichTxtControl) control;
                    richControl.CtrlMouseDown(this, offset, e);
                }
            }
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            if (this.contextMenuMode == ChatBoxContextMenuMode.None)
            {
                this.ContextMenuStrip = null;
                return;
            }
            // Menus are not reassigned when the click lands on an embedded object other than a
            // GifBox. Then ContextMenuStrip keeps whatever was set before.
            if ((control != null) && !(control is GifBox))
            {
                return;
            }
            GifBox gifBox = control as GifBox;
            if (this.contextMenuMode == ChatBoxContextMenuMode.ForInput)
            {
                // An image counts as chosen only when there is no non-blank text selection.
                // Otherwise Copy falls back to copying the selected text.
                if ((gifBox != null) && string.IsNullOrEmpty(this.SelectedText.Trim()))
                {
                    this.selectedImage = gifBox.Image;
                }
                else
                {
                    this.selectedImage = null;
                }
                this.inputCopyMenuItem.Visible = !string.IsNullOrEmpty(this.SelectedText);
                this.inputInsertImageMenuItem.Visible = !this.ReadOnly;
                this.ContextMenuStrip = this.inputContextMenu;
            }
            else if (this.contextMenuMode == ChatBoxContextMenuMode.ForOutput)
            {
                if (gifBox != null)
                {
                    this.selectedImage = gifBox.Image;
                    this.ContextMenuStrip = this.imageContextMenu;
                }
                else if (string.IsNullOrEmpty(this.SelectedText))
                {
                    this.selectedImage = null;
                    this.ContextMenuStrip = this.outputContextMenu;
                }
                else
                {
                    this.selectedImage = null;
                    this.ContextMenuStrip = this.textContextMenu;
                }
            }
        }

        private void ChatBox_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            if (e.LinkText.StartsWith("http://") || e.LinkText.StartsWith("https://"))
            {
                Process.Start(e.LinkText);
            }
        }

        private void ChatBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Takes over Ctrl+V when the clipboard holds an image, appending it at the end of the
            // text (InsertImage uses TextLength). Setting Handled stops the default paste; text
            // pastes still go through unchanged.
            if (e.Control && (e.KeyCode == Keys.V) && Clipboard.ContainsImage())
            {
                Image image = Clipboard.GetImage();
                if (image != null)
                {
                    this.InsertImage(image);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resizes each GifBox to fit the new width through FitSize. It returns early when no
        /// handle exists yet, because GetObjectManager returns null then.
        /// </summary>
        private void ChatBox_SizeChanged(object sender, EventArgs e)
        {
            if (this.GetObjectManager() == null)
            {
                return;
            }
            List<REOBJECT> objects = this.GetObjectManager().GetObjects();
            for (int i = 0; i < objects.Count; i++)
            {
                Control control = (Control) Marshal.GetObjectForIUnknown(objects[i].poleobj);
                if (control is GifBox)
                {
                    GifBox gifBox = (GifBox) control;
                    gifBox.Size = this.FitSize(gifBox.Image.Size);
                }
            }
        }

        private void ChatBox_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (!this.popoutImageWhenDoubleClick)
                {
                    return;
                }
                // WinForms passes MouseEventArgs here, which gives the click point; any other
                // argument type is ignored.
                MouseEventArgs mouseArgs = e as MouseEventArgs;
                if (mouseArgs == null)
                {
                    return;
                }
                Control control = this.GetControlAt(mouseArgs.Location, true);
                if (control is GifBox)
                {
                    GifBox gifBox = (GifBox) control;
                    // A non-null Tag marks an image added by InsertImage, where Tag is the insert
                    // position. All foreign images currently in the box are collected, and index
                    // becomes the list slot of the one whose position key equals that Tag, or 0 if
                    // none matches.
                    if (gifBox.Tag != null)
                    {
                        int index = 0;
                        List<Image> images = new List<Image>();
                        foreach (KeyValuePair<uint, Image> pair in this.GetContent().ForeignImageDictionary)
                        {
                            if (uint.Parse(gifBox.Tag.ToString()) == pair.Key)
                            {
                                index = images.Count;
                            }
                            images.Add(pair.Value);
                        }
                        // Reuses an already open viewer found by window title; otherwise a new one
                        // is opened, owned by this control.
                        IntPtr handle = NativeMethods.FindWindow(null, LookupString(2744));
                        if (handle != IntPtr.Zero)
                        {
                            FrmPrintscreen openForm = (FrmPrintscreen) Control.FromHandle(handle);
                            openForm.ListImg = images;
                            openForm.Index = index;
                            openForm.Activate();
                        }
                        else
                        {
                            FrmPrintscreen newForm = new FrmPrintscreen(images, index);
                            newForm.Show(this);
                        }
                    }
                    else
                    {
                        // Emotion boxes have no Tag and are shown alone in a simple image window.
                        ImageForm imageForm = new ImageForm(gifBox.Image);
                        imageForm.Show();
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Returns the chosen path, or null on cancel. The filter admits only the extension of the
        /// suggested file name, and existing files are overwritten without a prompt.
        /// </summary>
        private string GetSaveFilePath(string title, string fileName, string initialDirectory)
        {
            string extension = System.IO.Path.GetExtension(fileName);
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = string.Format("(*{0})|*{0}", extension);
            dialog.FileName = fileName;
            dialog.InitialDirectory = initialDirectory;
            dialog.OverwritePrompt = false;
            if (title != null)
            {
                dialog.Title = title;
            }
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            return dialog.FileName;
        }

        private void ChatBox_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void ChatBox_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }
            string[] paths = (string[]) e.Data.GetData(DataFormats.FileDrop);
            if ((paths == null) || (paths.Length == 0))
            {
                return;
            }
            if (this.FileOrFolderDragDrop != null)
            {
                this.FileOrFolderDragDrop(paths);
            }
        }

        /// <summary>
        /// Lazy accessor. It keeps returning null until the window handle exists, so callers other
        /// than ChatBox_SizeChanged assume the control has been shown.
        /// </summary>
        private EmbeddedObjectManager GetObjectManager()
        {
            if ((this.objectManager == null) && this.IsHandleCreated)
            {
                this.objectManager = new EmbeddedObjectManager(this);
            }
            return this.objectManager;
        }

        /// <summary>
        /// A null argument resets the map to empty.
        /// </summary>
        public void Initialize(Dictionary<uint, Image> defaultEmotions)
        {
            this.defaultEmotions = defaultEmotions ?? new Dictionary<uint, Image>();
        }

        public void InsertControl(Control _oCtrl)
        {
            this.GetObjectManager().InsertControl(_oCtrl);
        }

        /// <summary>
        /// dwUser is stored with the object; GetContent treats 0x2710 as a foreign image and any
        /// other value as an emotion ID.
        /// </summary>
        public void InsertControl(Control _oCtrl, int _nPostion, uint dwUser)
        {
            this.GetObjectManager().InsertControl(_oCtrl, _nPostion, dwUser);
        }

        public void InsertDefaultEmotion(uint emotionID)
        {
            this.InsertDefaultEmotion(emotionID, this.TextLength);
        }

        /// <summary>
        /// An unknown ID throws KeyNotFoundException from the dictionary, which is caught and shown
        /// in a message box, so nothing is inserted.
        /// </summary>
        public void InsertDefaultEmotion(uint emotionID, int position)
        {
            try
            {
                Image image = this.defaultEmotions[emotionID];
                GifBox box = new GifBox();
                box.Cursor = Cursors.Hand;
                box.BackColor = this.BackColor;
                box.Size = this.FitSize(image.Size);
                box.Image = image;
                this.GetObjectManager().InsertControl(box, position, emotionID);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        public GifBox InsertImage(Image image)
        {
            return this.InsertImage(image, this.TextLength);
        }

        /// <summary>
        /// Tag records the insert position, which ChatBox_DoubleClick matches against GetContent's
        /// keys, and 0x2710 marks the object as a foreign image. If insertion fails, the error is
        /// shown and the unattached box is still returned.
        /// </summary>
        public GifBox InsertImage(Image image, int position)
        {
            GifBox box = new GifBox();
            try
            {
                box.Cursor = Cursors.Hand;
                box.BackColor = this.BackColor;
                box.Size = this.FitSize(image.Size);
                box.Image = image;
                box.Tag = position;
                this.GetObjectManager().InsertControl(box, position, 0x2710);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            return box;
        }

        /// <summary>
        /// Scales only down, keeping the aspect ratio, to the control width minus 20. For example,
        /// Width 320 and an image of 600x400 give 300x200; an image already 300 px wide or less
        /// keeps its size.
        /// </summary>
        private Size FitSize(Size size)
        {
            int width = this.Width - 20;
            if (size.Width > width)
            {
                int height = (width * size.Height) / size.Width;
                return new Size(width, height);
            }
            return size;
        }

        public void AppendRtf(string _rtf)
        {
            try
            {
                // Inserts at the end of the text. The caret is moved afterwards; Update forces a
                // repaint first.
                this.Select(this.TextLength, 0);
                this.SelectedRtf = _rtf;
                this.Update();
                this.Select(this.Rtf.Length, 0);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Each embedded object contributes its character position to PicturePositions, and then
        /// either its image (marker 0x2710) or its dwUser emotion ID. Text is taken as-is, so each
        /// object still fills one character at its position.
        /// </summary>
        public ChatBoxContent GetContent()
        {
            ChatBoxContent content = new ChatBoxContent(this.Text, this.Font, this.ForeColor);
            List<REOBJECT> objects = this.GetObjectManager().GetObjects();
            for (int i = 0; i < objects.Count; i++)
            {
                uint position = (uint) objects[i].posistion;
                content.PicturePositions.Add(position);
                if (objects[i].dwUser == 0x2710)
                {
                    GifBox box = (GifBox) Marshal.GetObjectForIUnknown(objects[i].poleobj);
                    content.AddForeignImage(position, box.Image);
                }
                else
                {
                    content.AddEmotion(position, objects[i].dwUser);
                }
            }
            return content;
        }

        /// <summary>
        /// Styles only the newly appended range; a null font keeps the current font.
        /// </summary>
        public void AppendRichText(string textContent, Font font, Color color)
        {
            try
            {
                int start = this.Text.Length;
                this.AppendText(textContent);
                this.Select(start, textContent.Length);
                this.SelectionColor = color;
                if (font != null)
                {
                    this.SelectionFont = font;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Content text holds one placeholder character per object position. Placeholders are
        /// removed from the highest index down so earlier indexes stay valid, and objects are then
        /// inserted in ascending order so each lands where it was. For example, "ab_c_" with
        /// positions 2 and 4 becomes "abc"; inserting at start+2 gives "ab[o]c", and start+4 then
        /// falls after "c". Foreign images are read only when EmotionDictionary is non-null.
        /// </summary>
        public void AppendChatBoxContent(ChatBoxContent content)
        {
            try
            {
                if ((content == null) || (content.Text == null))
                {
                    return;
                }
                // Start is taken before appending so the final style covers exactly the new run,
                // objects included.
                int start = this.Text.Length;
                if (content.EmotionDictionary != null)
                {
                    string text = content.Text;
                    List<uint> emotionPositions = new List<uint>(content.EmotionDictionary.Keys);
                    List<uint> positions = new List<uint>();
                    positions.AddRange(emotionPositions);
                    foreach (uint imagePosition in content.ForeignImageDictionary.Keys)
                    {
                        positions.Add(imagePosition);
                    }
                    positions.Sort();
                    for (int i = positions.Count - 1; i >= 0; i--)
                    {
                        text = text.Remove((int) positions[i], 1);
                    }
                    this.AppendText(text);
                    for (int i = 0; i < positions.Count; i++)
                    {
                        uint position = positions[i];
                        if (emotionPositions.Contains(position))
                        {
                            this.InsertDefaultEmotion(content.EmotionDictionary[position], (int) (start + position));
                        }
                        else
                        {
                            this.InsertImage(content.ForeignImageDictionary[position], (int) (start + position));
                        }
                    }
                }
                else
                {
                    this.AppendText(content.Text);
                }
                this.Select(start, content.Text.Length);
                this.SelectionColor = content.Color;
                if (content.Font != null)
                {
                    this.SelectionFont = content.Font;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Hides RichTextBox.Clear. It first disposes GifBoxes tagged as foreign images (marker
        /// 0x2710), then clears the text, which removes every embedded object.
        /// </summary>
        public new void Clear()
        {
            try
            {
                List<REOBJECT> objects = this.GetObjectManager().GetObjects();
                for (int i = 0; i < objects.Count; i++)
                {
                    if (objects[i].dwUser == 0x2710)
                    {
                        GifBox box = (GifBox) Marshal.GetObjectForIUnknown(objects[i].poleobj);
                        box.Dispose();
                    }
                }
                base.Clear();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Builds the four menus that ChatBox_MouseDown switches between: input, image, output and
        /// text. All are owned by components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.inputContextMenu = new ContextMenuStrip(this.components);
            this.inputCopyMenuItem = new ToolStripMenuItem();
            this.inputPasteMenuItem = new ToolStripMenuItem();
            this.inputInsertImageMenuItem = new ToolStripMenuItem();
            this.imageContextMenu = new ContextMenuStrip(this.components);
            this.imageCopyMenuItem = new ToolStripMenuItem();
            this.imageSaveMenuItem = new ToolStripMenuItem();
            this.imageViewMenuItem = new ToolStripMenuItem();
            this.imageClearMenuItem = new ToolStripMenuItem();
            this.outputContextMenu = new ContextMenuStrip(this.components);
            this.outputClearMenuItem = new ToolStripMenuItem();
            this.textContextMenu = new ContextMenuStrip(this.components);
            this.textCopyMenuItem = new ToolStripMenuItem();
            this.inputContextMenu.SuspendLayout();
            this.imageContextMenu.SuspendLayout();
            this.outputContextMenu.SuspendLayout();
            this.textContextMenu.SuspendLayout();
            this.SuspendLayout();
            this.inputContextMenu.Items.AddRange(new ToolStripItem[] { this.inputCopyMenuItem, this.inputPasteMenuItem, this.inputInsertImageMenuItem });
            this.inputContextMenu.Name = "contextMenuStrip_Input";
            this.inputContextMenu.Size = new Size(0x7d, 70);
            this.inputCopyMenuItem.Name = "全选";
            this.inputCopyMenuItem.Size = new Size(0x7c, 0x16);
            this.inputCopyMenuItem.Text = "复制(&C)";
            this.inputCopyMenuItem.Click += new EventHandler(this.CopyMenuItem_Click);
            this.inputPasteMenuItem.Name = "剪切";
            this.inputPasteMenuItem.Size = new Size(0x7c, 0x16);
            this.inputPasteMenuItem.Text = "剪切(&X)";
            this.inputPasteMenuItem.Click += new EventHandler(this.PasteMenuItem_Click);
            this.inputInsertImageMenuItem.Name = "粘贴";
            this.inputInsertImageMenuItem.Size = new Size(0x7c, 0x16);
            this.inputInsertImageMenuItem.Text = "粘贴(&V)";
            this.inputInsertImageMenuItem.Click += new EventHandler(this.InsertImageMenuItem_Click);
            this.imageContextMenu.Items.AddRange(new ToolStripItem[] { this.imageCopyMenuItem, this.imageSaveMenuItem, this.imageViewMenuItem, this.imageClearMenuItem });
            this.imageContextMenu.Name = "contextMenuStrip_OutputImg";
            this.imageContextMenu.Size = new Size(0x89, 0x5c);
            this.imageCopyMenuItem.Name = "复制图片";
            this.imageCopyMenuItem.Size = new Size(0x88, 0x16);
            this.imageCopyMenuItem.Text = "复制(&C)";
            this.imageCopyMenuItem.Click += new EventHandler(this.CopyImageMenuItem_Click);
            this.imageSaveMenuItem.Name = "另存图片";
            this.imageSaveMenuItem.Size = new Size(0x88, 0x16);
            this.imageSaveMenuItem.Text = "另存图片为(&S)";
            this.imageSaveMenuItem.Click += new EventHandler(this.SaveImageMenuItem_Click);
            this.imageViewMenuItem.Name = "查看图片";
            this.imageViewMenuItem.Size = new Size(0x88, 0x16);
            this.imageViewMenuItem.Text = "查看图片(&W)";
            this.imageViewMenuItem.Click += new EventHandler(this.ViewImageMenuItem_Click);
            this.imageClearMenuItem.Name = "清空";
            this.imageClearMenuItem.Size = new Size(0x88, 0x16);
            this.imageClearMenuItem.Text = "清空(&E)";
            this.imageClearMenuItem.Click += new EventHandler(this.ClearImageMenuItem_Click);
            this.outputContextMenu.Items.AddRange(new ToolStripItem[] { this.outputClearMenuItem });
            this.outputContextMenu.Name = "contextMenuStrip_Output";
            this.outputContextMenu.Size = new Size(0x65, 0x1a);
            this.outputClearMenuItem.Name = "复制";
            this.outputClearMenuItem.Size = new Size(100, 0x16);
            this.outputClearMenuItem.Text = "清空(&E)";
            this.outputClearMenuItem.Click += new EventHandler(this.ClearOutputMenuItem_Click);
            this.textContextMenu.Items.AddRange(new ToolStripItem[] { this.textCopyMenuItem });
            this.textContextMenu.Name = "contextMenuStrip_OutputImg";
            this.textContextMenu.Size = new Size(0x65, 0x1a);
            this.textCopyMenuItem.Name = "另存图片";
            this.textCopyMenuItem.Size = new Size(100, 0x16);
            this.textCopyMenuItem.Text = "复制(&C)";
            this.textCopyMenuItem.Click += new EventHandler(this.CopyTextMenuItem_Click);
            this.inputContextMenu.ResumeLayout(false);
            this.imageContextMenu.ResumeLayout(false);
            this.outputContextMenu.ResumeLayout(false);
            this.textContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Prefers the image chosen by the last right-click; if there is none, it copies the
        /// selected text.
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            if (this.selectedImage != null)
            {
                Clipboard.SetImage(this.selectedImage);
                return;
            }
            Clipboard.SetText(this.SelectedText);
        }

        private void CopyTextMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.SelectedText);
        }

        private void ClearOutputMenuItem_Click(object sender, EventArgs e)
        {
            this.Clear();
        }

        private void ClearImageMenuItem_Click(object sender, EventArgs e)
        {
            this.Clear();
        }

        private void ViewImageMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ImageForm imageForm = new ImageForm(this.selectedImage);
                imageForm.Show();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void SaveImageMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The saved format follows the source image, GIF or JPEG, and the suggested file
                // extension matches it.
                bool isGif = ImageHelper.IsGif(this.selectedImage);
                string extension = isGif ? ".gif" : ".jpg";
                string fileName = this.GetSaveFilePath("选择保存路径", LookupString(4760) + extension, null);
                if (fileName == null)
                {
                    return;
                }
                ImageFormat format = isGif ? ImageFormat.Gif : ImageFormat.Jpeg;
                ImageHelper.Save(this.selectedImage, fileName, format);
                MessageBox.Show("保存成功!");
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void CopyImageMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetImage(this.selectedImage);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// An image on the clipboard is appended at the end of the text; anything else goes through
        /// the normal Paste. Nothing happens when ReadOnly is set.
        /// </summary>
        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.ReadOnly)
            {
                try
                {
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
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
            }
        }

        private void InsertImageMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.ReadOnly)
            {
                try
                {
                    string fileName = this.GetOpenFilePath("打开", null, new string[] { ".png", ".jpg", ".bmp", ".gif" });
                    if (fileName == null)
                    {
                        return;
                    }
                    // The loaded image is appended at the end of the text, as in
                    // PasteMenuItem_Click.
                    Image image = Image.FromFile(fileName);
                    this.InsertImage(image);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
            }
        }

        /// <summary>
        /// Builds the dialog filter from looked-up fragments. The extension list is written twice:
        /// first with a separator between items and a different closing fragment after the last,
        /// then again with separators only. Returns null on cancel.
        /// </summary>
        private string GetOpenFilePath(string title, string initialDirectory, params string[] extendNames)
        {
            StringBuilder filter = new StringBuilder(LookupString(4856));
            for (int i = 0; i < extendNames.Length; i++)
            {
                filter.Append(LookupString(4862));
                filter.Append(extendNames[i]);
                if (i < (extendNames.Length - 1))
                {
                    filter.Append(LookupString(4868));
                }
                else
                {
                    filter.Append(LookupString(4874));
                }
            }
            filter.Append(LookupString(4880));
            for (int i = 0; i < extendNames.Length; i++)
            {
                filter.Append(LookupString(4862));
                filter.Append(extendNames[i]);
                if (i < (extendNames.Length - 1))
                {
                    filter.Append(LookupString(4868));
                }
            }
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = filter.ToString();
            dialog.FileName = "";
            dialog.InitialDirectory = initialDirectory;
            if (title != null)
            {
                dialog.Title = title;
            }
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return null;
            }
            return dialog.FileName;
        }

        /// <summary>
        /// Fetches a string from the shared resource store by numeric ID; the cast fails if the
        /// stored value is not a string.
        /// </summary>
        private static string LookupString(int id)
        {
            return (string) ResourceStore.ResourceLookup.LookupResourceValue(id);
        }

        /// <summary>
        /// Mirrors the Win32 CHARFORMAT2 layout field by field. Its marshaled size must go in Size
        /// before every send, or the control rejects the message.
        /// </summary>
        private struct CharFormat
        {
            public uint Size;
            public uint Mask;
            public uint Effects;
            public int Height;
            public int Offset;
            public int TextColor;
            public byte CharSet;
            public byte PitchAndFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] FaceName;
            public ushort Weight;
            public ushort Spacing;
            public int BackColor;
            public int LocaleId;
            public int Reserved;
            public short Style;
            public short Kerning;
            public byte UnderlineType;
            public byte Animation;
            public byte RevisionAuthor;
            public byte Reserved1;
        }
    }
}
