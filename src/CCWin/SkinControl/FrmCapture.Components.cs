/*
 * Builds the capture form's toolbar, side panel, text box and full-window image box, and wires
 * their events to handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using CCWin.SkinControl;
namespace CCWin.SkinControl
{
    public partial class FrmCapture : Form
    {
        #region 元素初始化
        /// <summary>
        /// The image box is added last, so it fills the form while sitting behind the panels and
        /// text box.
        /// </summary>
        private void InitializeComponent()
        {
            this.Components = new System.ComponentModel.Container();
            this.ToolBarPanel = new System.Windows.Forms.Panel();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.pictureBoxLayer = new System.Windows.Forms.PictureBox();
            this.SidePanel = new System.Windows.Forms.Panel();
            this.colorTextBox = new System.Windows.Forms.TextBox();
            this.timerRefresh = new System.Windows.Forms.Timer(this.Components);
            this.buttonCancel = new ToolButton();
            this.buttonConfirm = new ToolButton();
            this.buttonClose = new ToolButton();
            this.colorBox = new ColorBox();
            this.buttonHelp = new ToolButton();
            this.buttonSize = new ToolButton();
            this.buttonUndo = new ToolButton();
            this.buttonSave = new ToolButton();
            this.buttonCopy = new ToolButton();
            this.CursorButton = new ToolButton();
            this.FreeformButton = new ToolButton();
            this.buttonShape = new ToolButton();
            this.RegionButton = new ToolButton();
            this.WindowButton = new ToolButton();
            this.imageBox = new ImageProcessBox();
            this.ToolBarPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLayer)).BeginInit();
            this.SidePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.ToolBarPanel.Controls.Add(this.buttonHelp);
            this.ToolBarPanel.Controls.Add(this.pictureBoxPreview);
            this.ToolBarPanel.Controls.Add(this.pictureBoxLayer);
            this.ToolBarPanel.Controls.Add(this.buttonSize);
            this.ToolBarPanel.Controls.Add(this.buttonUndo);
            this.ToolBarPanel.Controls.Add(this.buttonSave);
            this.ToolBarPanel.Controls.Add(this.buttonCopy);
            this.ToolBarPanel.Controls.Add(this.CursorButton);
            this.ToolBarPanel.Controls.Add(this.FreeformButton);
            this.ToolBarPanel.Controls.Add(this.buttonShape);
            this.ToolBarPanel.Controls.Add(this.RegionButton);
            this.ToolBarPanel.Controls.Add(this.WindowButton);
            this.ToolBarPanel.Location = new System.Drawing.Point(12, 83);
            this.ToolBarPanel.Name = "panel3";
            this.ToolBarPanel.Size = new System.Drawing.Size(321, 25);
            this.ToolBarPanel.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBoxPreview.Image = GetSkinResourceOne();
            this.pictureBoxPreview.Location = new System.Drawing.Point(226, 5);
            this.pictureBoxPreview.Name = "pictureBox1";
            this.pictureBoxPreview.Size = new System.Drawing.Size(1, 17);
            this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxPreview.TabIndex = 10;
            this.pictureBoxPreview.TabStop = false;
            // 
            // sizeMsgPictureBox
            // 
            this.pictureBoxLayer.Image = GetSkinResourceOne();
            this.pictureBoxLayer.Location = new System.Drawing.Point(138, 6);
            this.pictureBoxLayer.Name = "sizeMsgPictureBox";
            this.pictureBoxLayer.Size = new System.Drawing.Size(1, 17);
            this.pictureBoxLayer.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLayer.TabIndex = 9;
            this.pictureBoxLayer.TabStop = false;
            // 
            // panel4
            // 
            this.SidePanel.Controls.Add(this.buttonCancel);
            this.SidePanel.Controls.Add(this.buttonConfirm);
            this.SidePanel.Controls.Add(this.buttonClose);
            this.SidePanel.Controls.Add(this.colorBox);
            this.SidePanel.Location = new System.Drawing.Point(12, 114);
            this.SidePanel.Name = "panel4";
            this.SidePanel.Size = new System.Drawing.Size(250, 32);
            this.SidePanel.TabIndex = 2;
            // 
            // textBox1
            // 
            this.colorTextBox.Location = new System.Drawing.Point(12, 24);
            this.colorTextBox.Multiline = true;
            this.colorTextBox.Name = "textBox1";
            this.colorTextBox.Size = new System.Drawing.Size(100, 19);
            this.colorTextBox.TabIndex = 3;
            this.colorTextBox.TextChanged += new System.EventHandler(this.ResizeTextBox);
            this.colorTextBox.Resize += new System.EventHandler(this.UpdateTextFont);
            this.colorTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ApplyTextOverlay);
            // 
            // timer1
            // 
            this.timerRefresh.Tick += new System.EventHandler(this.OnRefreshTimerTick);
            // 
            // tColor
            // 
            SetToolButtonImage(this.buttonCancel, GetSkinResourceTwo());
            SetToolButtonSelected(this.buttonCancel, true);
            SetToolButtonActive(this.buttonCancel, true);
            SetToolButtonSingleSelected(this.buttonCancel, true);
            this.buttonCancel.Location = new System.Drawing.Point(3, 6);
            this.buttonCancel.Name = "tColor";
            this.buttonCancel.Size = new System.Drawing.Size(21, 21);
            this.buttonCancel.TabIndex = 4;
            // 
            // tLine
            // 
            SetToolButtonImage(this.buttonConfirm, GetSkinResourceThree());
            SetToolButtonSelected(this.buttonConfirm, false);
            SetToolButtonActive(this.buttonConfirm, true);
            SetToolButtonSingleSelected(this.buttonConfirm, true);
            this.buttonConfirm.Location = new System.Drawing.Point(57, 6);
            this.buttonConfirm.Name = "tLine";
            this.buttonConfirm.Size = new System.Drawing.Size(21, 21);
            this.buttonConfirm.TabIndex = 3;
            // 
            // tSave
            // 
            SetToolButtonImage(this.buttonClose, GetSkinResourceFour());
            SetToolButtonSelected(this.buttonClose, false);
            SetToolButtonActive(this.buttonClose, true);
            SetToolButtonSingleSelected(this.buttonClose, true);
            this.buttonClose.Location = new System.Drawing.Point(30, 6);
            this.buttonClose.Name = "tSave";
            this.buttonClose.Size = new System.Drawing.Size(21, 21);
            this.buttonClose.TabIndex = 2;
            // 
            // colorBox1
            // 
            this.colorBox.Location = new System.Drawing.Point(85, 0);
            this.colorBox.Name = "colorBox1";
            this.colorBox.Size = new System.Drawing.Size(165, 35);
            this.colorBox.TabIndex = 0;
            this.colorBox.Text = "colorBox1";
            // 
            // tClose
            // 
            SetToolButtonImage(this.buttonHelp, GetSkinResourceFive());
            SetToolButtonSelected(this.buttonHelp, false);
            SetToolButtonActive(this.buttonHelp, false);
            SetToolButtonSingleSelected(this.buttonHelp, false);
            this.buttonHelp.Location = new System.Drawing.Point(172, 3);
            this.buttonHelp.Name = "tClose";
            this.buttonHelp.Size = new System.Drawing.Size(21, 21);
            this.buttonHelp.TabIndex = 11;
            this.buttonHelp.Click += new System.EventHandler(this.OnEditClick);
            // 
            // tHZ
            // 
            SetToolButtonImage(this.buttonSize, GetSkinResourceSix());
            SetToolButtonSelected(this.buttonSize, false);
            SetToolButtonActive(this.buttonSize, false);
            SetToolButtonSingleSelected(this.buttonSize, false);
            this.buttonSize.Location = new System.Drawing.Point(260, 3);
            this.buttonSize.Name = "tHZ";
            this.buttonSize.Size = new System.Drawing.Size(68, 21);
            this.buttonSize.TabIndex = 8;
            this.buttonSize.Text = "横向标尺";
            this.buttonSize.Click += new System.EventHandler(this.OnConfirmClick);
            // 
            // tSound
            // 
            SetToolButtonImage(this.buttonUndo, GetSkinResourceSeven());
            SetToolButtonSelected(this.buttonUndo, false);
            SetToolButtonActive(this.buttonUndo, false);
            SetToolButtonSingleSelected(this.buttonUndo, false);
            this.buttonUndo.Location = new System.Drawing.Point(233, 3);
            this.buttonUndo.Name = "tSound";
            this.buttonUndo.Size = new System.Drawing.Size(21, 21);
            this.buttonUndo.TabIndex = 7;
            // 
            // tOk
            // 
            SetToolButtonImage(this.buttonSave, GetSkinResourceEight());
            SetToolButtonSelected(this.buttonSave, false);
            SetToolButtonActive(this.buttonSave, false);
            SetToolButtonSingleSelected(this.buttonSave, false);
            this.buttonSave.Location = new System.Drawing.Point(199, 3);
            this.buttonSave.Name = "tOk";
            this.buttonSave.Size = new System.Drawing.Size(21, 21);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // TUndo
            // 
            SetToolButtonImage(this.buttonCopy, GetSkinResourceNine());
            SetToolButtonSelected(this.buttonCopy, false);
            SetToolButtonActive(this.buttonCopy, false);
            SetToolButtonSingleSelected(this.buttonCopy, false);
            this.buttonCopy.Location = new System.Drawing.Point(145, 3);
            this.buttonCopy.Name = "TUndo";
            this.buttonCopy.Size = new System.Drawing.Size(21, 21);
            this.buttonCopy.TabIndex = 5;
            this.buttonCopy.Click += new System.EventHandler(this.UndoLastStroke);
            // 
            // tSquare
            // 
            SetToolButtonImage(this.CursorButton, GetSkinResourceTen());
            SetToolButtonSelected(this.CursorButton, false);
            SetToolButtonActive(this.CursorButton, true);
            SetToolButtonSingleSelected(this.CursorButton, false);
            this.CursorButton.Location = new System.Drawing.Point(111, 3);
            this.CursorButton.Name = "tSquare";
            this.CursorButton.Size = new System.Drawing.Size(21, 21);
            this.CursorButton.TabIndex = 4;
            // 
            // tBlue
            // 
            SetToolButtonImage(this.FreeformButton, GetSkinResourceEleven());
            SetToolButtonSelected(this.FreeformButton, false);
            SetToolButtonActive(this.FreeformButton, true);
            SetToolButtonSingleSelected(this.FreeformButton, false);
            this.FreeformButton.Location = new System.Drawing.Point(84, 3);
            this.FreeformButton.Name = "tBlue";
            this.FreeformButton.Size = new System.Drawing.Size(21, 21);
            this.FreeformButton.TabIndex = 3;
            // 
            // tCopy
            // 
            SetToolButtonImage(this.buttonShape, GetSkinResourceTwelve());
            SetToolButtonSelected(this.buttonShape, false);
            SetToolButtonActive(this.buttonShape, true);
            SetToolButtonSingleSelected(this.buttonShape, false);
            this.buttonShape.Location = new System.Drawing.Point(57, 3);
            this.buttonShape.Name = "tCopy";
            this.buttonShape.Size = new System.Drawing.Size(21, 21);
            this.buttonShape.TabIndex = 2;
            // 
            // tCirle
            // 
            SetToolButtonImage(this.RegionButton, GetSkinResourceThirteen());
            SetToolButtonSelected(this.RegionButton, false);
            SetToolButtonActive(this.RegionButton, true);
            SetToolButtonSingleSelected(this.RegionButton, false);
            this.RegionButton.Location = new System.Drawing.Point(30, 3);
            this.RegionButton.Name = "tCirle";
            this.RegionButton.Size = new System.Drawing.Size(21, 21);
            this.RegionButton.TabIndex = 1;
            // 
            // tText
            // 
            SetToolButtonImage(this.WindowButton, GetSkinResourceFourteen());
            SetToolButtonSelected(this.WindowButton, false);
            SetToolButtonActive(this.WindowButton, true);
            SetToolButtonSingleSelected(this.WindowButton, false);
            this.WindowButton.Location = new System.Drawing.Point(3, 3);
            this.WindowButton.Name = "tText";
            this.WindowButton.Size = new System.Drawing.Size(21, 21);
            this.WindowButton.TabIndex = 0;
            // 
            // imageProcessBox1
            // 
            this.imageBox.BackColor = System.Drawing.Color.Black;
            SetImageProcessBoxBaseImage(this.imageBox, null);
            this.imageBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.imageBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageBox.ForeColor = System.Drawing.Color.White;
            this.imageBox.Location = new System.Drawing.Point(0, 0);
            this.imageBox.Name = "imageProcessBox1";
            this.imageBox.Size = new System.Drawing.Size(363, 247);
            this.imageBox.TabIndex = 0;
            this.imageBox.Text = "imageProcessBox1";
            this.imageBox.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintStrokes);
            this.imageBox.DoubleClick += new System.EventHandler(this.OnFormActivated);
            this.imageBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnImageMouseEvent);
            this.imageBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawShapeOnMouseMove);
            this.imageBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FinishDrawing);
            // 
            // FrmCapture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 247);
            this.Controls.Add(this.colorTextBox);
            this.Controls.Add(this.SidePanel);
            this.Controls.Add(this.ToolBarPanel);
            this.Controls.Add(this.imageBox);
            this.Name = "FrmCapture";
            this.Text = "FrmCapture";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ToolBarPanel.ResumeLayout(false);
            this.ToolBarPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLayer)).EndInit();
            this.SidePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
