/*
 * Paints a skinned ListView by turning on owner drawing and drawing the column headers, items,
 * sub-items, the non-client frame and the empty header strip itself. Headers and selected rows go
 * through FillGradientBackground, which builds a four-stop vertical gradient from one base colour
 * using AdjustColor and can add a white highlight and a two-line border. Unselected Details rows
 * and List items alternate between two row colours by item index. WndProc takes over non-client
 * paint and position changes to fill the frame band and outline it in BorderColor. Once the handle
 * exists, a nested NativeWindow subclasses the header to paint the area right of the last column
 * after each header paint, and OnHandleDestroyed releases that hook and the scroll-bar helper.
 */
namespace CCWin.SkinControl
{
    using CCWin.SkinClass;
    using CCWin.Win32;
    using CCWin.Win32.Struct;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Security.Permissions;
    using System.Windows.Forms;

    [System.Drawing.ToolboxBitmap(typeof(ListView))]
    public class SkinListView : ListView
    {
        /// <summary>
        /// Used for even item indexes (0, 2, …), while _rowBackColor2 is used for odd ones; both
        /// apply only to unselected Details sub-items and List-view items.
        /// </summary>
        private Color _rowBackColor1;
        private Color _rowBackColor2;
        /// <summary>
        /// Base colour of the selection gradient in every view; the selection outline is drawn in
        /// this colour too.
        /// </summary>
        private Color _selectedColor;
        /// <summary>
        /// Base colour for each column header and for the blank header strip right of the last
        /// column.
        /// </summary>
        private Color _HeadColor;
        /// <summary>
        /// Subclass of the native header window; created in OnHandleCreated when a header exists
        /// and released in OnHandleDestroyed.
        /// </summary>
        private ListViewNativeHook _headHandle;
        /// <summary>
        /// Backs BorderColor, not BackColor: WmNCPaint draws the frame line in this colour and
        /// fills the gap around the client area with BackColor.
        /// </summary>
        private Color backColor;
        /// <summary>
        /// Created only at run time, after the handle exists, and disposed when the handle is
        /// destroyed.
        /// </summary>
        private cTreeView m_skinTreeView;
        private IContainer components;


        public SkinListView()
        {
            // These values match the DefaultValue attributes on the colour properties, so the
            // designer does not serialise colours left unchanged.
            this._rowBackColor1 = Color.White;
            this._rowBackColor2 = Color.FromArgb(254, 216, 249);
            this._selectedColor = Color.FromArgb(75, 188, 254);
            this._HeadColor = Color.FromArgb(75, 188, 254);
            this.backColor = Color.FromArgb(55, 126, 168);

            InitializeComponent();
            // Without OwnerDraw none of the OnDrawColumnHeader, OnDrawItem or OnDrawSubItem
            // overrides below would be called.
            this.OwnerDraw = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // EnableNotifyMessage makes the control pass window messages to OnNotifyMessage;
            // UpdateStyles applies the changed style bits.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
            this.UpdateStyles();
        }



        [Description("边框颜色"), Category("Skin"), DefaultValue(typeof(Color), "55, 126, 168")]
        public Color BorderColor
        {
            get
            {
                return backColor;
            }

            set
            {
                backColor = value;
                // Passing true also invalidates child windows, so the native header is repainted
                // along with the list.
                this.Invalidate(true);
            }
        }

        /// <summary>
        /// 交替行1颜色
        /// </summary>
        [Category("Skin"), DefaultValue(typeof(Color), "White"), Description("Item渐变行颜色1")]
        public Color RowBackColor1
        {
            get
            {
                return this._rowBackColor1;
            }
            set
            {
                this._rowBackColor1 = value;
                // Repaints the client area only; the rows are redrawn through the owner-draw
                // callbacks, which read the field directly.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 交替行2颜色
        /// </summary>
        [Category("Skin"), DefaultValue(typeof(Color), "254, 216, 249"), Description("Item渐变行颜色2")]
        public Color RowBackColor2
        {
            get
            {
                return this._rowBackColor2;
            }

            set
            {
                this._rowBackColor2 = value;
                this.Invalidate();
            }
        }
      
        /// <summary>
        /// 选中颜色
        /// </summary>
        [Category("Skin"), DefaultValue(typeof(Color), "75, 188, 254"), Description("Item选中颜色")]
        public Color SelectedColor
        {
            get
            {
                return this._selectedColor;
            }
            set
            {
                this._selectedColor = value;
                this.Invalidate();
            }
        }
       
        /// <summary>
        /// 标题的背景颜色
        /// </summary>
        [Category("Skin"), DefaultValue(typeof(Color), "75, 188, 254"), Description("标题颜色")]
        public Color HeadColor
        {
            get
            {
                return _HeadColor;
            }
            set
            {
                _HeadColor = value;
                this.Invalidate(true);
            }
        }
     

        #region winAPI
        private IntPtr getListHeaderHandle()
        {
            // The message returns the header window handle as an int, widened here to IntPtr;
            // OnHandleCreated treats a zero result as no header.
            return new IntPtr(NativeMethods.SendMessage(this.Handle, 0x1000 + 31, 0, 0));//LVM_GETHEADER=0x1000+31;
        }

        /// <summary>
        /// Header-control messages and flags, plus the window-style bits and style index used to
        /// find out which scroll bars are showing.
        /// </summary>
        const int HDM_FIRST = 0x1200; //header messages  
        const int HDM_GETITEMCOUNT = HDM_FIRST + 0;
        const int HDM_GETITEMA = HDM_FIRST + 3;
        const int HDM_GETITEMRECT = HDM_FIRST + 7;
        const int HDI_ORDER = 0x0080;
        const int ILD_SELECTED = 0x0004;
        const int WS_HSCROLL = 0x00100000;
        const int WS_VSCROLL = 0x00200000;
        const int GWL_STYLE = -16;

        /// <summary>
        /// Asks the native header each time rather than caching, so the count follows columns added
        /// or removed at run time.
        /// </summary>
        private int getHeaderCount()
        {
            IntPtr hWndHeader = this.getListHeaderHandle();
            int count = NativeMethods.SendMessage(hWndHeader, HDM_GETITEMCOUNT, 0, 0);
            return count;
        }
    
       #endregion



       
        /// <summary>
        /// 自绘标题
        /// </summary>
       protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
                // The base call raises the DrawColumnHeader event first; the custom drawing below
                // then paints over the whole header cell.
                base.OnDrawColumnHeader(e);

                Graphics gg = e.Graphics;
                Rectangle rec = e.Bounds;
                Color color = _HeadColor, darkerColor = _HeadColor;
                Color lightColor = Color.FromArgb(150, 255, 255, 255);
                TextFormatFlags flags;
                Rectangle rect;
                Image img;
                Rectangle rectImg;
                //绘制渐变背景
                if (e.ColumnIndex != 0)
                {
                    // Every header but the first is widened one pixel to the left so its border
                    // overlaps the previous header's right edge instead of leaving a doubled line;
                    // the change is undone right after filling.
                    rec.X -= 1;
                    rec.Width += 1;
                }
                #region 绘列头
                // color and darkerColor are both HeadColor, so the outer border line is the base
                // colour and the inner one is translucent white.
                this.FillGradientBackground(gg, rec, color, darkerColor, lightColor, 0.45F, true, LinearGradientMode.Vertical);  //绘制列头
                #endregion
                if (e.ColumnIndex != 0)
                {
                    rec.X += 1;
                    rec.Width -= 1;
                }

                flags = this.GetFormatFlags(e.Header.TextAlign);
                // Text is inset 3 px on each side: a header at X 100 and 80 wide gets a text box
                // at X 103 and 74 wide.
                rect = new Rectangle(rec.X + 3, rec.Y, rec.Width - 6, rec.Height);

                if (e.Header.ImageList != null)
                {
                    if (e.Header.ImageIndex == -1)
                        img = null;
                    else
                        img = e.Header.ImageList.Images[e.Header.ImageIndex];
                    if (img != null)
                    {
                        // The image is a square of side height minus 4, placed 2 px below the top;
                        // in a 24 px header it is 20×20, and the text box then starts 3 px past
                        // its right edge and loses 20 px of width.
                        rectImg = new Rectangle(rec.X + 3, rec.Y + 2, rec.Height - 4, rec.Height - 4);
                        gg.InterpolationMode = InterpolationMode.HighQualityBilinear;
                        gg.DrawImage(img, rectImg);
                        rect.X = rectImg.Right + 3;
                        rect.Width -= rectImg.Width;
                    }
                }
                TextRenderer.DrawText(gg, e.Header.Text, e.Font, rect, e.ForeColor, flags);
        }

       

       
        /// <summary>
        /// 画数据
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawItem(System.Windows.Forms.DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
            // In Details view DrawListViewItem returns at once and each cell is painted by
            // OnDrawSubItem instead.
            this.DrawListViewItem(e);
        }

        /// <summary>
        /// 绘制subitem
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawSubItem(System.Windows.Forms.DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);

            // Index -1 carries no row to draw, so nothing is painted.
            if (e.ItemIndex == -1)
            {
                return;
            }

            // Sub-items are painted only in Details view; other views draw through OnDrawItem.
            if (this.View != View.Details)
            {
                return;
            }
        
            this.DrawListViewSubItem(e);
        }

        private const int WM_NCPAINT = 0x0085;
        private const int WM_PAINT = 0x000F;
        private const int WM_WINDOWPOSCHANGED = 0x0047;
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_NCPAINT://画边框   
                    // WmNCPaint runs the default handling itself before painting the custom frame.
                    this.WmNCPaint(ref m);
                    break;
                case WM_WINDOWPOSCHANGED:
                    // After a move or resize the default handling runs first, then the frame is
                    // repainted; WmNCPaint sets m.Result to zero, so the result of the default
                    // handling is saved and put back.
                    base.WndProc(ref m);
                    IntPtr result = m.Result;
                    this.WmNCPaint(ref m);
                    m.Result = result;
                    break;
                default:
                    base.WndProc(ref m);                  
                    break;
            }           
        }

        /// <summary>
        /// 句柄创建后 给标题再次绑定显示方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // The scroll-bar helper is skipped in the designer.
            if (!this.DesignMode)
            {
                this.CreateTreeView();
            }
            // Hooks the header only when no hook exists yet and the list reports a header window;
            // OnHandleDestroyed clears the field so a new handle gets a new hook.
            if (this._headHandle == null && this.getListHeaderHandle() != IntPtr.Zero)
            {
                this._headHandle = new ListViewNativeHook(this);
            }
        }

        /// <summary>
        /// 创建滚动条皮肤
        /// </summary>
        private void CreateTreeView()
        {
            // Needs the native handle, which is why it is called from OnHandleCreated; passes the
            // horizontal and vertical shaft, arrow and thumb images and the fader image from
            // ScrollBarDrawImage.
            this.m_skinTreeView = new cTreeView(this.Handle, ScrollBarDrawImage.ScrollHorzShaft, ScrollBarDrawImage.ScrollHorzArrow, ScrollBarDrawImage.ScrollHorzThumb, ScrollBarDrawImage.ScrollVertShaft, ScrollBarDrawImage.ScrollVertArrow, ScrollBarDrawImage.ScrollVertThumb, ScrollBarDrawImage.Fader);
        }

        /// <summary>
        /// 句柄释放前 去掉列表头的显示方法
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            // Any exception while disposing either helper is swallowed so handle teardown carries
            // on.
            try
            {
                if (!this.DesignMode)
                {
                    if (this.m_skinTreeView != null)
                    {
                        this.m_skinTreeView.Dispose();
                    }
                }
                if (this._headHandle != null)
                {
                    this._headHandle.Dispose();
                    // Cleared so the next OnHandleCreated builds a fresh hook on the new header.
                    this._headHandle = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 获取列表数据主体大小
        /// </summary>
        Rectangle clientRECT
        {
            get
            {
                // Starts from the client area expressed in window coordinates, as the window DC in
                // WmNCPaint needs.
                RECT clent = this.absClientRECT;
                Rectangle rc = Rectangle.FromLTRB(clent.Left, clent.Top, clent.Right, clent.Bottom);
                int style = NativeMethods.GetWindowLong(this.Handle, GWL_STYLE);
                bool hasHScroll = (style & WS_HSCROLL) != 0;
                bool hasVScroll = (style & WS_VSCROLL) != 0;

                // GetClientRect leaves out scroll bars, so their size is added back; the region
                // cut out of the frame fill then covers them too. A 200×150 client area with a
                // vertical bar 17 px wide becomes 217×150.
                if (hasHScroll)
                {
                    rc.Height += SystemInformation.HorizontalScrollBarHeight;
                }
                if (hasVScroll)
                {
                    rc.Width += SystemInformation.VerticalScrollBarWidth;
                }
                return rc;
            }
        }

        /// <summary>
        /// 客户区相对于窗口的位置
        /// </summary>
        RECT absClientRECT
        {
            get
            {
                // AdjustWindowRectEx on an empty rectangle grows it by the frame size, so Left and
                // Top become negative; with a 2 px frame Left is -2 and offsetX is 2.
                RECT clent = new RECT();
                // Uses the styles from CreateParams rather than reading the live window style.
                CreateParams cp = this.CreateParams;

                NativeMethods.AdjustWindowRectEx(ref clent, cp.Style, false, cp.ExStyle);
                int offsetX = -clent.Left;
                int offsetY = -clent.Top;

                //获取整个客户区的大小
                NativeMethods.GetClientRect(this.Handle, ref clent);

                clent.Left = clent.Left + offsetX;
                clent.Right = clent.Right + offsetX;
                clent.Top = clent.Top + offsetY;
                clent.Bottom = clent.Bottom + offsetY;
                return clent;
            }
        }

        private void WmNCPaint(ref System.Windows.Forms.Message a)
        {
            // The default frame and scroll bars are drawn first and then partly painted over.
            base.WndProc(ref a);

            // With no border there is no frame band to paint.
            if (this.BorderStyle == BorderStyle.None)
            {
                return;
            }

            // A window DC covers the whole window, non-client area included, with its origin at
            // the window's top-left corner.
            IntPtr val = NativeMethods.GetWindowDC(a.HWnd);
            if (val == IntPtr.Zero)
            {
                // Win32Exception with no arguments takes the last Win32 error code.
                throw new Win32Exception();
            }
            try
            {
                Color fillColor = this.BackColor;
                Color borderColor = this.backColor;
                Rectangle outRec = new Rectangle(0, 0, this.Width, this.Height);
                Graphics gs = Graphics.FromHdc(val);
                try
                {
                    using (Region clip = new Region(outRec))
                    {
                        // Whole window minus client area and scroll bars leaves only the frame
                        // band, which is filled with BackColor.
                        clip.Exclude(clientRECT);
                        using (Brush b = new SolidBrush(fillColor))
                        {
                            gs.FillRegion(b, clip);
                        }
                    }
                    // One-pixel solid line along the outer window edge in BorderColor.
                    ControlPaint.DrawBorder(gs, outRec, borderColor, ButtonBorderStyle.Solid);
                }
                finally
                {
                    gs.Dispose();
                }
            }
            finally
            {
                // The DC is released even when drawing throws.
                NativeMethods.ReleaseDC(a.HWnd, val);
            }
            a.Result = IntPtr.Zero;
        }

        internal void DrawListViewItem(DrawListViewItemEventArgs e)
        {
            // Details rows are painted cell by cell in DrawListViewSubItem.
            if (this.View == View.Details)
                return;

            Graphics gs = e.Graphics;
            ListViewItem item = e.Item;
            ListViewItemStates states = e.State;
            ImageList imageList;
            bool hasImage, selected;
            Rectangle rec;
            imageList = item.ImageList;
            e.DrawBackground();
            // && binds tighter than ||, so there is no image when the list has no ImageList, or
            // when ImageKey is empty and ImageIndex is -1 together.
            if (imageList == null || string.IsNullOrEmpty(item.ImageKey) && item.ImageIndex == -1)
                hasImage = false;
            else
                hasImage = true;

            if ((states & ListViewItemStates.Selected) == 0)
                selected = false;
            else
                selected = true;

            if (hasImage)
            {
                // The icon is drawn before the text check so items without text still show their
                // image.
                this.DrawItemImage(gs, item, selected);//画item图片  
            }

            // Items with empty text get no selection background or alternating row colour.
            if (string.IsNullOrEmpty(item.Text))
                return;

            // Selection and text both use the label bounds, so the icon area keeps only the
            // DrawBackground fill.
            rec = item.GetBounds(ItemBoundsPortion.Label);
            this.DrawItemSelection(gs, e.ItemIndex, rec, selected);
            this.OnDrawTextItem(gs, item, rec, selected);//画item文字   
        }

        private void DrawItemImage(Graphics g, ListViewItem item, bool selected)
        {
            ImageList imgl;
            Size imgl_size;
            Rectangle bounds;
            int index;
            IntPtr handle;
            Image image;
            imgl = item.ImageList;
            imgl_size = imgl.ImageSize;

            bounds = item.GetBounds(ItemBoundsPortion.Icon);
            // A larger icon slot is shrunk to the image size and centred: a 48 px wide slot with
            // 32 px images moves X by 8 and becomes 32 wide. A smaller slot is kept, so the image
            // is scaled down into it.
            if (bounds.Width > imgl_size.Width)
            {
                bounds.X += (bounds.Width - imgl_size.Width) / 2;
                bounds.Width = imgl_size.Width;
            }
            if (bounds.Height > imgl_size.Height)
            {
                bounds.Y += (bounds.Height - imgl_size.Height) / 2;
                bounds.Height = imgl_size.Height;
            }
            // ImageIndex wins over ImageKey; the key is looked up only when the index is -1.
            if (item.ImageIndex != -1)
            {
                index = item.ImageIndex;
            }
            else
            {
                index = imgl.Images.IndexOfKey(item.ImageKey);
            }
            if (selected)
            {
                // ILD_SELECTED has the image list blend the icon with the system highlight colour;
                // ImageList_GetIcon creates a new icon, so its handle is destroyed after drawing,
                // as Icon.FromHandle does not take ownership of it.
                handle = CCWin.Win32.NativeMethods.ImageList_GetIcon(imgl.Handle, index, ILD_SELECTED);
                g.DrawIcon(Icon.FromHandle(handle), bounds);
                CCWin.Win32.NativeMethods.DestroyIcon(handle);
            }
            else
            {
                image = imgl.Images[index];
                g.DrawImage(image, bounds, 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// 绘制item背景
        /// </summary>
        private void DrawItemSelection(Graphics g, int itemIndex, Rectangle rec, bool selected)
        {
            Color color, darkerColor, lightColor, bgColor;
            switch (this.View)
            {
                case View.List:
                case View.SmallIcon:
                    // List and SmallIcon labels lose one pixel on each side before the selection
                    // or row colour is drawn.
                    rec.Inflate(-1, 0);
                    break;
            }

            if (selected)
            {
                color = this._selectedColor;
                darkerColor = this._selectedColor;
                lightColor = Color.FromArgb(150, 255, 255, 255);
                // Selected labels get the gradient with its two-line border in SelectedColor,
                // whatever the view.
                this.FillGradientBackground(g, rec, color, darkerColor, lightColor, 0.45F, true, LinearGradientMode.Vertical);
                return;
            }

            // Alternating row colours apply only in List view; other views keep the DrawBackground
            // fill.
            if (this.View != View.List)
                return;

            // Even indexes take RowBackColor1 and odd ones take RowBackColor2, so index 0 uses the
            // first colour.
            if (itemIndex % 2 == 0)
                bgColor = this._rowBackColor1;
            else
                bgColor = this._rowBackColor2;

            using (SolidBrush b = new SolidBrush(bgColor))
            {
                g.FillRectangle(b, rec);
            }
        }

        /// <summary>
        /// 绘制每个item文字
        /// </summary>
        private void OnDrawTextItem(System.Drawing.Graphics g, ListViewItem item, Rectangle rec, bool selected)
        {
            bool isSubItem_EllipsisWord;
            System.Drawing.StringFormat sf;
            Brush b;
            string text;
            int height;
            Rectangle r;

            sf = System.Drawing.StringFormat.GenericTypographic;
            switch (this.View)
            {
                // Tile: left-aligned, vertically centred single lines, trimmed with an ellipsis.
                case View.Tile:
                    rec.Inflate(-2, 0);
                    sf.Alignment = System.Drawing.StringAlignment.Near;
                    sf.LineAlignment = System.Drawing.StringAlignment.Center;
                    sf.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                    sf.FormatFlags = sf.FormatFlags | System.Drawing.StringFormatFlags.NoWrap;
                    break;
                // LargeIcon: centred text hanging from the top of the label; LineLimit is cleared
                // so a partly visible last line is still drawn, and a selected item also allows
                // wrapping so more of its label shows.
                case View.LargeIcon:
                    sf.Alignment = System.Drawing.StringAlignment.Center;
                    sf.LineAlignment = System.Drawing.StringAlignment.Near;
                    sf.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                    sf.FormatFlags = sf.FormatFlags & ~System.Drawing.StringFormatFlags.LineLimit;
                    if (selected)
                    {
                        sf.FormatFlags = sf.FormatFlags & ~System.Drawing.StringFormatFlags.NoWrap;
                    }
                    break;
                // List and SmallIcon: left-aligned and vertically centred in a label narrowed by
                // one pixel on each side.
                case View.List:
                case View.SmallIcon:
                    rec.Inflate(-1, 0);
                    sf.Alignment = System.Drawing.StringAlignment.Near;
                    sf.LineAlignment = System.Drawing.StringAlignment.Center;
                    sf.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
                    sf.FormatFlags = sf.FormatFlags & ~System.Drawing.StringFormatFlags.LineLimit;
                    break;
            }

            // Every view except a Tile with extra sub-items draws only the item text in the item's
            // colour.
            if (this.View != View.Tile || item.SubItems.Count == 1)
            {
                using (b = new System.Drawing.SolidBrush(item.ForeColor))
                {
                    g.DrawString(item.Text, item.Font, b, rec, sf);
                }
                return;
            }

            text = ResourceStore.ResourceLookup.LookupResourceValue(5916);
            isSubItem_EllipsisWord = false;
            // In Tile view each sub-item is drawn on its own line stacked from the top of the
            // label, with each line as tall as its measured text; each non-empty sub-item text
            // replaces text before it is drawn.
            r = rec;
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
                if (!string.IsNullOrEmpty(subItem.Text))
                {
                    text = subItem.Text;
                }
                height = TextRenderer.MeasureText(g, subItem.Text, subItem.Font).Height;
                r.Height = height;
                // A line that would pass the label bottom is cut to the height left and drawn,
                // then the loop stops. With the bottom at 60, r.Y at 50 and a 15 px line, the line
                // gets 10 px and is the last one drawn.
                if (r.Bottom > rec.Bottom)
                {
                    r.Height = rec.Bottom - r.Y;
                    isSubItem_EllipsisWord = true;
                }
                using (b = new System.Drawing.SolidBrush(subItem.ForeColor))
                {
                    g.DrawString(text, subItem.Font, b, r, sf);
                }
                r.Y += height;
                if (isSubItem_EllipsisWord)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// 绘制每个subitem
        /// </summary>
        /// <param name="a"></param>
        private void DrawListViewSubItem(System.Windows.Forms.DrawListViewSubItemEventArgs e)
        {
            Rectangle rec = e.Bounds;
            ListViewItemStates states = e.ItemState;
            System.Drawing.Graphics g = e.Graphics;
            ListViewItem item = e.Item;
            bool selected, hasImage, isFirstColumn;
            int imageIndex;

            Color bgColor, color, darkerColor, lightColor;
            Rectangle fillRec, imageRec, textRec;
            Point[] points;
            Image image;
            IntPtr hIcon;
            TextFormatFlags flags;

            // The item's state flags are read per cell, so every cell of a selected row sees the
            // selection.
            if ((states & ListViewItemStates.Selected) == 0)
                selected = false;
            else
                selected = true;

            hasImage = false;
            isFirstColumn = false;
            imageIndex = -1;
            // Only column 0 shows the item's image; ImageIndex wins over ImageKey, and a key
            // missing from the list leaves imageIndex at -1, so no image is drawn.
            if (e.ColumnIndex == 0)
            {
                isFirstColumn = true;
                if (item.ImageList != null)
                {
                    if (item.ImageIndex != -1)
                    {
                        imageIndex = item.ImageIndex;
                    }
                    else if (!string.IsNullOrEmpty(item.ImageKey))
                    {
                        imageIndex = item.ImageList.Images.IndexOfKey(item.ImageKey);
                    }
                    if (imageIndex != -1)
                    {
                        hasImage = true;
                    }
                }
            }

            fillRec = rec;
            imageRec = Rectangle.Empty;
            // With an image the fill starts 2 px into the label, so the selection or row colour
            // does not cover the icon.
            if (hasImage)
            {
                imageRec = item.GetBounds(ItemBoundsPortion.Icon);
                fillRec = item.GetBounds(ItemBoundsPortion.Label);
                fillRec.X += 2;
                fillRec.Width -= 2;
            }

            // With FullRowSelect every cell of a selected row is highlighted, otherwise only the
            // first column.
            if (selected && (this.FullRowSelect || isFirstColumn))
            {
                // Shortened by one pixel so lines drawn at fillRec.Bottom land on the row's last
                // pixel row and not on the next row.
                fillRec.Height -= 1;
                color = this._selectedColor;
                darkerColor = this._selectedColor;
                lightColor = Color.FromArgb(150, 255, 255, 255);
                // The border is turned off here because the outline is drawn below piece by piece
                // to suit the cell's position in the row.
                this.FillGradientBackground(g, fillRec, color, darkerColor, lightColor, 0.45F, false, LinearGradientMode.Vertical);

                // A selection limited to the first column gets a closed rectangle; the width is
                // cut by one so its right edge stays inside the cell.
                if (!this.FullRowSelect && isFirstColumn)
                {
                    fillRec.Width -= 1;
                    using (Pen p = new Pen(darkerColor))
                    {
                        g.DrawRectangle(p, fillRec);
                    }
                }
                else
                {
                    // Corners of the cell: 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left.
                    points = new Point[4];
                    points[0] = new Point(fillRec.X, fillRec.Y);
                    points[1] = new Point(fillRec.Right, fillRec.Y);
                    points[2] = new Point(fillRec.Right, fillRec.Bottom);
                    points[3] = new Point(fillRec.X, fillRec.Bottom);
                    using (Pen p = new Pen(darkerColor))
                    {
                        // The first column adds the left edge, the last column adds a right edge
                        // pulled in one pixel, and middle columns draw only top and bottom, so the
                        // cells join into one outline across the row.
                        if (isFirstColumn)
                        {
                            g.DrawLine(p, points[0], points[1]);
                            g.DrawLine(p, points[0], points[3]);
                            g.DrawLine(p, points[2], points[3]);
                        }
                        if (e.ColumnIndex == this.getHeaderCount() - 1)
                        {
                            points[1].X -= 1;
                            points[2].X -= 1;
                            g.DrawLine(p, points[0], points[1]);
                            g.DrawLine(p, points[1], points[2]);
                            g.DrawLine(p, points[2], points[3]);
                        }
                        else
                        {
                            g.DrawLine(p, points[0], points[1]);
                            g.DrawLine(p, points[2], points[3]);
                        }
                    }
                }
            }
            else
            {
                // Unselected cells take the alternating row colour by item index, even indexes
                // using RowBackColor1.
                if (e.ItemIndex % 2 == 0)
                    bgColor = this._rowBackColor1;
                else
                    bgColor = this._rowBackColor2;

                using (Brush b = new System.Drawing.SolidBrush(bgColor))
                {
                    g.FillRectangle(b, fillRec);
                }
            }

            flags = this.GetFormatFlags(e.Header.TextAlign);

            // The icon is drawn at the raw icon bounds, without the centring used in
            // DrawItemImage, and through the blended icon when selected.
            if (hasImage)
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                if (selected)
                {
                    hIcon = CCWin.Win32.NativeMethods.ImageList_GetIcon(item.ImageList.Handle, imageIndex, ILD_SELECTED);
                    g.DrawIcon(Icon.FromHandle(hIcon), imageRec);
                    CCWin.Win32.NativeMethods.DestroyIcon(hIcon);
                }
                else
                {
                    image = item.ImageList.Images[imageIndex];
                    g.DrawImage(image, imageRec, 0, 0, image.Width, image.Height, System.Drawing.GraphicsUnit.Pixel);
                }
                // Text starts 3 px past the icon's right edge; the width is rec.Width minus
                // imageRec.Right minus 3, so with rec at X 0 and 100 wide and an icon ending at
                // 20, the text box is X 23 and 77 wide, ending at the cell's right edge.
                textRec = new System.Drawing.Rectangle(imageRec.Right + 3, rec.Y, rec.Width - imageRec.Right - 3, rec.Height);
                TextRenderer.DrawText(g, item.Text, item.Font, textRec, item.ForeColor, flags);
                return;
            }

            // Plain cells shift the text 3 px right without narrowing the box.
            rec.X += 3;
            TextRenderer.DrawText(g, e.SubItem.Text, e.SubItem.Font, rec, e.SubItem.ForeColor, flags);
        }

        protected System.Windows.Forms.TextFormatFlags GetFormatFlags(System.Windows.Forms.HorizontalAlignment align)
        {
            // Ellipsis trimming and vertical centring always apply; Left adds nothing because left
            // alignment is the default.
            TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter;

            switch (align)
            {
                case HorizontalAlignment.Center:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case HorizontalAlignment.Right:
                    flags |= TextFormatFlags.Right;
                    break;
                case HorizontalAlignment.Left:
                    break;
            }

            return flags;
        }


        /// <summary>
        /// 渐变背景
        /// </summary>
        internal void FillGradientBackground(Graphics g, Rectangle rec, Color color, Color darkerColor, Color lightColor, float blendPos, bool drawBorder, LinearGradientMode dir)
        {
            Rectangle down;
            LinearGradientBrush b;
            Color[] recC;
            ColorBlend cb;          
            Pen p;
            SolidBrush sb;     

            if (drawBorder)
            {
                // DrawRectangle covers width plus one pixels, so the rectangle is shrunk first to
                // keep the border inside the cell.
                rec.Width -= 1;
                rec.Height -= 1;
            }
            // A LinearGradientBrush cannot be built from an empty rectangle, so nothing is drawn.
            if (rec.Width <= 0 || rec.Height <= 0)
                return;          

            using (b = new LinearGradientBrush(rec, Color.Transparent, Color.Transparent, dir))
            {
                recC = new Color[4];
                // With base (75,188,254) the stops are (110,212,255), (88,196,255), the base
                // colour and (143,255,255), because channels above 255 are clamped; with blendPos
                // 0.45 they sit at 0, 0.45, 0.5 and 1, so the colour changes sharply just below
                // the middle.
                recC[0] = this.AdjustColor(color, 0, 35, 24, 9);
                recC[1] = this.AdjustColor(color, 0, 13, 8, 3);
                recC[2] = color;
                recC[3] = this.AdjustColor(color, 0, 68, 69, 54);
                cb = new ColorBlend();
                cb.Colors = recC;
                cb.Positions = new float[] { 0.0F, blendPos, blendPos + 0.05F, 1.0F };

                b.InterpolationColors = cb;

                g.FillRectangle(b, rec);
            }

         
            // Colours more opaque than alpha 80 get a white wash over the first blendPos share of
            // the rectangle; a 20 px tall vertical fill at 0.45 gives a 9 px band.
            if (color.A > 80)
            {
                down = rec;
                if (dir == LinearGradientMode.Vertical)
                {
                    down.Height = (int)(down.Height * blendPos);
                }
                else
                {
                    down.Width = (int)(rec.Width * blendPos);
                }
                using (sb = new SolidBrush(Color.FromArgb(80, 255, 255, 255)))
                {
                    g.FillRectangle(sb, down);
                }
            }

            if (drawBorder)
            {
                // Outer line in darkerColor, then an inner line one pixel in with lightColor.
                using (p = new Pen(darkerColor))
                {
                    g.DrawRectangle(p, rec);
                }
                rec.Inflate(-1, -1);
                using (p = new Pen(lightColor))
                {
                    g.DrawRectangle(p, rec);
                }
            }
        }

        /// <summary>
        /// 调整颜色的各分量
        /// </summary>
        private Color AdjustColor(Color color, int alphaOffset, int redOffset, int greenOffset, int blueOffset)
        {
            int red;
            int green;
            int Blue;
            int Alpha;
            Alpha = color.A;
            red = color.R;
            green = color.G;
            Blue = color.B;


            // Each offset is added to its channel and the sum clamped to 0..255; the offset
            // parameters are reused to hold the final channel values. Red 75 with offset 35 gives
            // 110, blue 254 with offset 9 clamps to 255.
            if (Alpha + alphaOffset > 255)
            {
                alphaOffset = 255;
            }
            else
            {
                alphaOffset = System.Math.Max(Alpha + alphaOffset, 0);
            }
            if (red + redOffset > 255)
            {
                redOffset = 255;
            }
            else
            {
                redOffset = System.Math.Max(red + redOffset, 0);
            }
            if (green + greenOffset > 255)
            {
                greenOffset = 255;
            }
            else
            {
                greenOffset = System.Math.Max(green + greenOffset, 0);
            }
            if (Blue + blueOffset > 255)
            {
                blueOffset = 255;
            }
            else
            {
                blueOffset = System.Math.Max(Blue + blueOffset, 0);
            }

            return Color.FromArgb(alphaOffset, redOffset, greenOffset, blueOffset);
        }

        /// <summary>
        /// 获取列的显示顺序
        /// </summary>
        int GetColumnOrder(int index)
        {
            // The HDI_ORDER mask asks the header to fill in only iOrder.
            NativeMethods.HDITEM header = new NativeMethods.HDITEM();
            int column = 0;
            header.mask = HDI_ORDER;

            // Returns iOrder of header item index from the first query that succeeds; with no
            // columns, or if every query fails, the result is 0.
            while (column < this.getHeaderCount())
            {
                if (NativeMethods.SendMessage(this.getListHeaderHandle(), HDM_GETITEMA, index, ref header) != IntPtr.Zero)
                {
                    return header.iOrder;
                }
                column++;
            }
            return 0;
        }
	
       
        /// <summary>
        /// 列表头右侧的空白区域
        /// </summary>
        Rectangle barRec
        {
            get
            {
                RECT rc = new RECT();
                IntPtr hWnd = this.getListHeaderHandle();
                int left;

                // Takes the right edge of the header item whose index is GetColumnOrder of the
                // last column.
                NativeMethods.SendMessage(hWnd, HDM_GETITEMRECT, this.GetColumnOrder(this.getHeaderCount() - 1), ref rc);
                left = rc.Right;

                // The header's window rectangle moved to its own origin gives its full width;
                // replacing Left yields the blank strip. A 300 px header whose last column ends at
                // 250 gives (250,0)-(300,height).
                NativeMethods.GetWindowRect(hWnd, ref rc);
                NativeMethods.OffsetRect(ref rc, -rc.Left, -rc.Top);
                rc.Left = left;

                return Rectangle.FromLTRB(rc.Left, rc.Top, rc.Right, rc.Bottom);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from a finaliser.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Subclasses the native header window so the blank strip right of the last column can be
        /// painted after the header's own painting.
        /// </summary>
        private class ListViewNativeHook : NativeWindow, IDisposable
        {
            private SkinListView list;
            
            public ListViewNativeHook(SkinListView dataGridView)
            {
                this.list = dataGridView;
                // AssignHandle routes the header's messages through the WndProc below until
                // ReleaseHandle is called.
                this.AssignHandle(dataGridView.getListHeaderHandle());
            }

            protected override void WndProc(ref System.Windows.Forms.Message a)
            {
                IntPtr hDC;
                Graphics gs;
                Rectangle rectangle;
                
                Color colorTitle;

                // Default painting runs first, then the strip is painted over it.
                base.WndProc(ref a);

                // Only paint and position-change messages repaint the strip.
                if (a.Msg != WM_PAINT && a.Msg != WM_WINDOWPOSCHANGED)
                {
                    return;
                }

                // A client DC of the header window, with its origin at the header's top-left
                // corner.
                hDC = CCWin.Win32.NativeMethods.GetDC(a.HWnd);
                try
                {
                    gs = Graphics.FromHdc(hDC);
                   
                    try
                    {
                        rectangle = this.list.barRec;
                        colorTitle = this.list.HeadColor;
                        // When columns exist the strip is widened one pixel to the left so its
                        // border overlaps the last header's edge, as OnDrawColumnHeader does
                        // between headers.
                        if (this.list.getHeaderCount() > 0)
                        {
                            rectangle.X -= 1;
                            rectangle.Width += 1;
                        }
                        this.list.FillGradientBackground(gs, rectangle, colorTitle, colorTitle, Color.FromArgb(150, 255, 255, 255), 0.45f, true, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    }
                    finally
                    {
                        gs.Dispose();
                    }
                }
                finally
                {
                    // Released in finally so a drawing error does not leak the DC.
                    CCWin.Win32.NativeMethods.ReleaseDC(a.HWnd, hDC);
                }
            }

            public void Dispose()
            {
                // ReleaseHandle restores the header's previous window procedure without destroying
                // the window, and the list reference is dropped.
                this.ReleaseHandle();
                this.list = null;
            }
        }
    }
}
