using System;
using System.Drawing;

namespace CCWin.SkinControl
{
    partial class FrmCapture
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolPanel = new System.Windows.Forms.Panel();
            this.separator2 = new System.Windows.Forms.PictureBox();
            this.separator1 = new System.Windows.Forms.PictureBox();
            this.sidePanel = new System.Windows.Forms.Panel();
            this.textInput = new System.Windows.Forms.TextBox();
            this.pointerTimer = new System.Windows.Forms.Timer(this.components);
            this.sizeButton = new CCWin.SkinControl.ToolButton();
            this.textButton = new CCWin.SkinControl.ToolButton();
            this.undoButton = new CCWin.SkinControl.ToolButton();
            this.colorPicker = new CCWin.SkinControl.ColorBox();
            this.previewButton = new CCWin.SkinControl.ToolButton();
            this.editButton = new CCWin.SkinControl.ToolButton();
            this.optionButton = new CCWin.SkinControl.ToolButton();
            this.saveFileButton = new CCWin.SkinControl.ToolButton();
            this.revertButton = new CCWin.SkinControl.ToolButton();
            this.saveButton = new CCWin.SkinControl.ToolButton();
            this.arrowButton = new CCWin.SkinControl.ToolButton();
            this.arrowButton2 = new CCWin.SkinControl.ToolButton();
            this.lineButton = new CCWin.SkinControl.ToolButton();
            this.lineButton2 = new CCWin.SkinControl.ToolButton();
            this.imageBox = new CCWin.SkinControl.ImageProcessBox();
            this.toolPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            this.sidePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolPanel
            // 
            this.toolPanel.Controls.Add(this.previewButton);
            this.toolPanel.Controls.Add(this.separator2);
            this.toolPanel.Controls.Add(this.separator1);
            this.toolPanel.Controls.Add(this.editButton);
            this.toolPanel.Controls.Add(this.optionButton);
            this.toolPanel.Controls.Add(this.saveFileButton);
            this.toolPanel.Controls.Add(this.revertButton);
            this.toolPanel.Controls.Add(this.saveButton);
            this.toolPanel.Controls.Add(this.arrowButton);
            this.toolPanel.Controls.Add(this.arrowButton2);
            this.toolPanel.Controls.Add(this.lineButton);
            this.toolPanel.Controls.Add(this.lineButton2);
            this.toolPanel.Location = new System.Drawing.Point(12, 83);
            this.toolPanel.Name = "toolPanel";
            this.toolPanel.Size = new System.Drawing.Size(321, 25);
            this.toolPanel.TabIndex = 1;
            // 
            // separator2
            // 
            this.separator2.Image = global::CCWin.SkinControl.Properties.Resources.separator;
            this.separator2.Location = new System.Drawing.Point(226, 5);
            this.separator2.Name = "separator2";
            this.separator2.Size = new System.Drawing.Size(1, 17);
            this.separator2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.separator2.TabIndex = 10;
            this.separator2.TabStop = false;
            // 
            // separator1
            // 
            this.separator1.Image = global::CCWin.SkinControl.Properties.Resources.separator;
            this.separator1.Location = new System.Drawing.Point(138, 6);
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(1, 17);
            this.separator1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.separator1.TabIndex = 9;
            this.separator1.TabStop = false;
            // 
            // sidePanel
            // 
            this.sidePanel.Controls.Add(this.sizeButton);
            this.sidePanel.Controls.Add(this.textButton);
            this.sidePanel.Controls.Add(this.undoButton);
            this.sidePanel.Controls.Add(this.colorPicker);
            this.sidePanel.Location = new System.Drawing.Point(12, 114);
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.Size = new System.Drawing.Size(250, 32);
            this.sidePanel.TabIndex = 2;
            // 
            // textInput
            // 
            this.textInput.Location = new System.Drawing.Point(12, 24);
            this.textInput.Multiline = true;
            this.textInput.Name = "textInput";
            this.textInput.Size = new System.Drawing.Size(100, 19);
            this.textInput.TabIndex = 3;
            this.textInput.TextChanged += new System.EventHandler(this.AdjustTextBoxSize);
            this.textInput.FontChanged += new System.EventHandler(this.UpdateTextFont);
            this.textInput.Validating += new System.ComponentModel.CancelEventHandler(this.CommitText);
            // 
            // pointerTimer
            // 
            this.pointerTimer.Tick += new System.EventHandler(this.OnPointerMoved);
            // 
            // sizeButton
            // 
            this.sizeButton.Image = global::CCWin.SkinControl.Properties.Resources.size_button;
            this.sizeButton.IsSelected = true;
            this.sizeButton.IsSelectedBtn = true;
            this.sizeButton.IsSingleSelectedBtn = true;
            this.sizeButton.Location = new System.Drawing.Point(3, 6);
            this.sizeButton.Name = "sizeButton";
            this.sizeButton.Size = new System.Drawing.Size(21, 21);
            this.sizeButton.TabIndex = 4;
            // 
            // textButton
            // 
            this.textButton.Image = global::CCWin.SkinControl.Properties.Resources.text_button;
            this.textButton.IsSelected = false;
            this.textButton.IsSelectedBtn = true;
            this.textButton.IsSingleSelectedBtn = true;
            this.textButton.Location = new System.Drawing.Point(57, 6);
            this.textButton.Name = "textButton";
            this.textButton.Size = new System.Drawing.Size(21, 21);
            this.textButton.TabIndex = 3;
            // 
            // undoButton
            // 
            this.undoButton.Image = global::CCWin.SkinControl.Properties.Resources.undo_button;
            this.undoButton.IsSelected = false;
            this.undoButton.IsSelectedBtn = true;
            this.undoButton.IsSingleSelectedBtn = true;
            this.undoButton.Location = new System.Drawing.Point(30, 6);
            this.undoButton.Name = "undoButton";
            this.undoButton.Size = new System.Drawing.Size(21, 21);
            this.undoButton.TabIndex = 2;
            // 
            // colorPicker
            // 
            this.colorPicker.Location = new System.Drawing.Point(85, 0);
            this.colorPicker.Name = "colorPicker";
            this.colorPicker.Size = new System.Drawing.Size(165, 35);
            this.colorPicker.TabIndex = 0;
            this.colorPicker.Text = "colorPicker";
            // 
            // previewButton
            // 
            this.previewButton.Image = global::CCWin.SkinControl.Properties.Resources.preview_button;
            this.previewButton.IsSelected = false;
            this.previewButton.IsSelectedBtn = false;
            this.previewButton.IsSingleSelectedBtn = false;
            this.previewButton.Location = new System.Drawing.Point(172, 3);
            this.previewButton.Name = "previewButton";
            this.previewButton.Size = new System.Drawing.Size(21, 21);
            this.previewButton.TabIndex = 11;
            this.previewButton.Click += new System.EventHandler(this.OnShowPreviewClick);
            // 
            // editButton
            // 
            this.editButton.Image = global::CCWin.SkinControl.Properties.Resources.edit_button;
            this.editButton.IsSelected = false;
            this.editButton.IsSelectedBtn = false;
            this.editButton.IsSingleSelectedBtn = false;
            this.editButton.Location = new System.Drawing.Point(260, 3);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(68, 21);
            this.editButton.TabIndex = 8;
            this.editButton.Text = "Edit";
            this.editButton.Click += new System.EventHandler(this.OnEditClick);
            // 
            // optionButton
            // 
            this.optionButton.Image = global::CCWin.SkinControl.Properties.Resources.option_button;
            this.optionButton.IsSelected = false;
            this.optionButton.IsSelectedBtn = false;
            this.optionButton.IsSingleSelectedBtn = false;
            this.optionButton.Location = new System.Drawing.Point(233, 3);
            this.optionButton.Name = "optionButton";
            this.optionButton.Size = new System.Drawing.Size(21, 21);
            this.optionButton.TabIndex = 7;
            // 
            // saveFileButton
            // 
            this.saveFileButton.Image = global::CCWin.SkinControl.Properties.Resources.save_file_button;
            this.saveFileButton.IsSelected = false;
            this.saveFileButton.IsSelectedBtn = false;
            this.saveFileButton.IsSingleSelectedBtn = false;
            this.saveFileButton.Location = new System.Drawing.Point(199, 3);
            this.saveFileButton.Name = "saveFileButton";
            this.saveFileButton.Size = new System.Drawing.Size(21, 21);
            this.saveFileButton.TabIndex = 6;
            this.saveFileButton.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // revertButton
            // 
            this.revertButton.Image = global::CCWin.SkinControl.Properties.Resources.revert_button;
            this.revertButton.IsSelected = false;
            this.revertButton.IsSelectedBtn = false;
            this.revertButton.IsSingleSelectedBtn = false;
            this.revertButton.Location = new System.Drawing.Point(145, 3);
            this.revertButton.Name = "revertButton";
            this.revertButton.Size = new System.Drawing.Size(21, 21);
            this.revertButton.TabIndex = 5;
            this.revertButton.Click += new System.EventHandler(this.OnUndoClick);
            // 
            // saveButton
            // 
            this.saveButton.Image = global::CCWin.SkinControl.Properties.Resources.save_button;
            this.saveButton.IsSelected = false;
            this.saveButton.IsSelectedBtn = true;
            this.saveButton.IsSingleSelectedBtn = false;
            this.saveButton.Location = new System.Drawing.Point(111, 3);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(21, 21);
            this.saveButton.TabIndex = 4;
            // 
            // arrowButton
            // 
            this.arrowButton.Image = global::CCWin.SkinControl.Properties.Resources.arrow_button;
            this.arrowButton.IsSelected = false;
            this.arrowButton.IsSelectedBtn = true;
            this.arrowButton.IsSingleSelectedBtn = false;
            this.arrowButton.Location = new System.Drawing.Point(84, 3);
            this.arrowButton.Name = "arrowButton";
            this.arrowButton.Size = new System.Drawing.Size(21, 21);
            this.arrowButton.TabIndex = 3;
            // 
            // arrowButton2
            // 
            this.arrowButton2.Image = global::CCWin.SkinControl.Properties.Resources.arrow_button2;
            this.arrowButton2.IsSelected = false;
            this.arrowButton2.IsSelectedBtn = true;
            this.arrowButton2.IsSingleSelectedBtn = false;
            this.arrowButton2.Location = new System.Drawing.Point(57, 3);
            this.arrowButton2.Name = "arrowButton2";
            this.arrowButton2.Size = new System.Drawing.Size(21, 21);
            this.arrowButton2.TabIndex = 2;
            // 
            // lineButton
            // 
            this.lineButton.Image = global::CCWin.SkinControl.Properties.Resources.line_button;
            this.lineButton.IsSelected = false;
            this.lineButton.IsSelectedBtn = true;
            this.lineButton.IsSingleSelectedBtn = false;
            this.lineButton.Location = new System.Drawing.Point(30, 3);
            this.lineButton.Name = "lineButton";
            this.lineButton.Size = new System.Drawing.Size(21, 21);
            this.lineButton.TabIndex = 1;
            // 
            // lineButton2
            // 
            this.lineButton2.Image = global::CCWin.SkinControl.Properties.Resources.line_button2;
            this.lineButton2.IsSelected = false;
            this.lineButton2.IsSelectedBtn = true;
            this.lineButton2.IsSingleSelectedBtn = false;
            this.lineButton2.Location = new System.Drawing.Point(3, 3);
            this.lineButton2.Name = "lineButton2";
            this.lineButton2.Size = new System.Drawing.Size(21, 21);
            this.lineButton2.TabIndex = 0;
            // 
            // imageBox
            // 
            this.imageBox.BackColor = System.Drawing.Color.Black;
            this.imageBox.BackgroundImage = null;
            this.imageBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.imageBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageBox.ForeColor = System.Drawing.Color.White;
            this.imageBox.Location = new System.Drawing.Point(0, 0);
            this.imageBox.Name = "imageBox";
            this.imageBox.Size = new System.Drawing.Size(363, 247);
            this.imageBox.TabIndex = 0;
            this.imageBox.Text = "imageBox";
            this.imageBox.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaintCanvas);
            this.imageBox.DoubleClick += new System.EventHandler(this.OnRefreshClick);
            this.imageBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnImageMouseDown);
            this.imageBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DrawShapePreview);
            this.imageBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpFinish);
            // 
            // FrmCapture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 247);
            this.Controls.Add(this.textInput);
            this.Controls.Add(this.sidePanel);
            this.Controls.Add(this.toolPanel);
            this.Controls.Add(this.imageBox);
            this.Name = "FrmCapture";
            this.Text = "FrmCapture";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.toolPanel.ResumeLayout(false);
            this.toolPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.separator2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            this.sidePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
