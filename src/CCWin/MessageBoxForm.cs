/*
 * Shows a skinned modal message box built from a MessageBoxArgs. ShowMessageBoxDialog stores the
 * arguments, then ShowDialogCore picks an owner window and runs CreateButtons, CalculateIconRect,
 * CalculateMessageRect and LayoutControls in that order, because each step reads what the one
 * before it produced. The message rectangle needs the icon rectangle and the first button's
 * height, and the layout needs all three. The paint handler then draws the gradient, the icon and
 * the text into the stored rectangles, and Ctrl+C copies the caption and text to the clipboard.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
#pragma warning disable

namespace CCWin
{
	/// <summary>
	/// A dialog form on the CCSkinMain skin whose size and button row are computed from the message
	/// each time it is shown.
	/// </summary>
	public class MessageBoxForm : CCSkinMain
	{
		/// <summary>
		/// Set by ShowMessageBoxDialog; every layout, paint and key method reads it, so none of
		/// them may run before it is assigned.
		/// </summary>
		private MessageBoxArgs messageArgs;

		/// <summary>
		/// Computed before the form is shown and read by the paint handler; it has zero size when
		/// there is no icon.
		/// </summary>
		private Rectangle iconRect;

		private Rectangle messageRect;

		/// <summary>
		/// The same array as skinButtons, typed as Button for layout; it holds at least one button
		/// once CreateButtons has run.
		/// </summary>
		private Button[] buttons;

		private CCWin.SkinControl.SkinButton[] skinButtons;

		protected MessageBoxArgs Message
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.messageArgs;
			}
		}

		protected Rectangle MessageRect
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.messageRect;
			}
		}

		protected Rectangle IconRect
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.iconRect;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DialogResult ShowMessageBoxDialog(MessageBoxArgs message)
		{
			// The arguments must be stored first, because ShowDialogCore and every layout step
			// read them through Message.
			this.messageArgs = message;
			return this.ShowDialogCore();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Character 3 is what Ctrl+C produces as a key char; with KeyPreview set, the form
			// sees it before the focused button does.
			if (e.KeyChar == '\u0003')
			{
				e.Handled = true;
				Clipboard.SetDataObject(this.Message.Caption + Environment.NewLine + Environment.NewLine + this.Message.Text, true);
			}
			base.OnKeyPress(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Brings a newly shown dialog to the front when focus is elsewhere, so Enter, Esc and
			// Ctrl+C reach it.
			if (base.Visible && !this.ContainsFocus)
			{
				base.Activate();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnFormPaint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			// The translucent backdrop is drawn first so the icon and text paint over it.
			this.DrawAlphaPart(this, graphics);
			if (this.Message.Icon != null)
			{
				graphics.DrawIcon(this.Message.Icon, this.iconRect);
			}
			if (!string.IsNullOrEmpty(this.Message.Text))
			{
				// Uses the same flags as the measurement in CalculateMessageRect, so the wrapping
				// matches; text that was capped in height ends with an ellipsis.
				TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading | TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak;
				TextRenderer.DrawText(graphics, this.Message.Text, this.Font, this.messageRect, this.ForeColor, flags);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DrawAlphaPart(Form form, Graphics g)
		{
			// Builds a vertical white blend over the area above a 35-pixel footer: fully
			// transparent at the top, alpha 225 at 38 percent of the height and alpha 240 at the
			// bottom. positions[0] keeps its default of 0.
			Color[] colors = new Color[3];
			colors[0] = Color.FromArgb(0, Color.White);
			colors[1] = Color.FromArgb(225, Color.White);
			colors[2] = Color.FromArgb(240, Color.White);
			float[] positions = new float[3];
			positions[1] = 0.38f;
			positions[2] = 1f;
			ColorBlend colorBlend = new ColorBlend(3);
			colorBlend.Colors = colors;
			colorBlend.Positions = positions;
			int footerHeight = 35;
			RectangleF rect = new RectangleF(0f, 0f, form.Width, form.Height - footerHeight);
			using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, Color.White, Color.Black, LinearGradientMode.Vertical))
			{
				linearGradientBrush.InterpolationColors = colorBlend;
				g.FillRectangle(linearGradientBrush, rect);
			}
			// An opaque white divider at the top edge of the footer, followed by a fill of
			// alpha-205 white below it for the button strip.
			using (Pen pen = new Pen(Color.FromArgb(255, Color.White), 0.1f))
			{
				g.DrawLine(pen, new Point(0, form.Height - footerHeight), new Point(form.Width, form.Height - footerHeight));
			}
			using (SolidBrush solidBrush = new SolidBrush(Color.FromArgb(205, Color.White)))
			{
				g.FillRectangle(solidBrush, new Rectangle(0, form.Height - footerHeight + 1, form.Width, form.Height - footerHeight + 1));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual DialogResult DoShowDialog(IWin32Window owner)
		{
			// ShowDialog blocks until the form closes; the result comes from DialogResult, which
			// Button_Click sets.
			base.ShowDialog(owner);
			return base.DialogResult;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private DialogResult ShowDialogCore()
		{
			this.Text = this.Message.Caption;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			IWin32Window win32Window = this.Message.Owner;
			if (win32Window == null)
			{
				// With no explicit owner, the active form is used only when it belongs to the
				// calling thread (InvokeRequired is false).
				Form activeForm = Form.ActiveForm;
				if (activeForm != null && !activeForm.InvokeRequired)
				{
					win32Window = activeForm;
				}
			}
			if (win32Window != null)
			{
				Control control = win32Window as Control;
				if (control != null)
				{
					if (control.Visible)
					{
						Form ownerForm = control.FindForm();
						// The owner is dropped if it is hidden or minimized, or if its form lies
						// entirely off the left or top of the screen (Right or Bottom at or below
						// 0). Centering on such a window would place the dialog out of view.
						if (ownerForm != null && (!ownerForm.Visible || ownerForm.WindowState == FormWindowState.Minimized || ownerForm.Right <= 0 || ownerForm.Bottom <= 0))
						{
							win32Window = null;
						}
					}
					else
					{
						win32Window = null;
					}
				}
			}
			// With an owner, the dialog centers on it and stays out of the taskbar. Without one,
			// it centers on the screen and gets its own taskbar entry so it can still be found.
			if (win32Window != null)
			{
				this.ShowInTaskbar = false;
				this.StartPosition = FormStartPosition.CenterParent;
			}
			else
			{
				this.ShowInTaskbar = true;
				this.StartPosition = FormStartPosition.CenterScreen;
			}
			this.CreateButtons();
			this.CalculateIconRect();
			this.CalculateMessageRect();
			this.LayoutControls();
			Form owningForm = win32Window as Form;
			// Inherits TopMost from an owning form so the dialog is not hidden behind it.
			if (owningForm != null && owningForm.TopMost)
			{
				this.TopMost = true;
			}
			return this.DoShowDialog(win32Window);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CreateButtons()
		{
			MessageBoxButtons messageBoxButtons = this.Message.Buttons;
			MessageBoxDefaultButton defaultButton = this.Message.DefaultButton;
			this.skinButtons = null;
			// The last button of each set becomes CancelButton, so Esc gives Cancel, No, Ignore
			// or, for the OK-only default case, OK.
			switch (messageBoxButtons)
			{
			case MessageBoxButtons.OKCancel:
				this.skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					this.CreateButton((string)Localization.StringResources.cachedString4, DialogResult.OK),
					this.CreateButton((string)Localization.StringResources.cachedString1, DialogResult.Cancel)
				};
				this.CancelButton = this.skinButtons[1];
				break;
			case MessageBoxButtons.AbortRetryIgnore:
				this.skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					this.CreateButton((string)Localization.StringResources.cachedString7, DialogResult.Abort),
					this.CreateButton((string)Localization.StringResources.cachedString5, DialogResult.Retry),
					this.CreateButton((string)Localization.StringResources.cachedString2, DialogResult.Ignore)
				};
				this.CancelButton = this.skinButtons[2];
				break;
			case MessageBoxButtons.YesNo:
				this.skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					this.CreateButton((string)Localization.StringResources.cachedString6, DialogResult.Yes),
					this.CreateButton((string)Localization.StringResources.cachedString3, DialogResult.No)
				};
				this.CancelButton = this.skinButtons[1];
				break;
			case MessageBoxButtons.RetryCancel:
				this.skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					this.CreateButton((string)Localization.StringResources.cachedString5, DialogResult.Retry),
					this.CreateButton((string)Localization.StringResources.cachedString1, DialogResult.Cancel)
				};
				this.CancelButton = this.skinButtons[1];
				break;
			case MessageBoxButtons.YesNoCancel:
				this.skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					this.CreateButton((string)Localization.StringResources.cachedString6, DialogResult.Yes),
					this.CreateButton((string)Localization.StringResources.cachedString3, DialogResult.No),
					this.CreateButton((string)Localization.StringResources.cachedString1, DialogResult.Cancel)
				};
				this.CancelButton = this.skinButtons[2];
				break;
			default:
				this.skinButtons = new CCWin.SkinControl.SkinButton[]
				{
					this.CreateButton((string)Localization.StringResources.cachedString4, DialogResult.OK)
				};
				this.CancelButton = this.skinButtons[0];
				break;
			}
			// A default button index that is out of range for the chosen set leaves AcceptButton
			// unset; for example, Button3 with OKCancel sets nothing.
			if (defaultButton == MessageBoxDefaultButton.Button1)
			{
				this.AcceptButton = this.skinButtons[0];
			}
			else if (defaultButton == MessageBoxDefaultButton.Button2)
			{
				if (this.skinButtons.Length > 1)
				{
					this.AcceptButton = this.skinButtons[1];
				}
			}
			else if (defaultButton == MessageBoxDefaultButton.Button3 && this.skinButtons.Length > 2)
			{
				this.AcceptButton = this.skinButtons[2];
			}
			this.buttons = this.skinButtons;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			// skinButtons is null until CreateButtons runs, and BackColor can change before that,
			// for example during initialization.
			if (this.skinButtons != null)
			{
				foreach (CCWin.SkinControl.SkinButton skinButton in this.skinButtons)
				{
					// The buttons take the current BorderColor at alpha 200.
					skinButton.BaseColor = Color.FromArgb(200, this.BorderColor);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private CCWin.SkinControl.SkinButton CreateButton(string text, DialogResult result)
		{
			CCWin.SkinControl.SkinButton skinButton = new CCWin.SkinControl.SkinButton();
			// A fixed 60 by 26 size; LayoutControls relies on these widths and on the first
			// button's height.
			skinButton.Size = new Size(60, 26);
			skinButton.UseVisualStyleBackColor = false;
			skinButton.RoundStyle = CCWin.SkinClass.RoundStyle.None;
			skinButton.InheritColor = false;
			skinButton.BaseColor = Color.FromArgb(100, 192, 192, 255);
			skinButton.ForeColorSuit = true;
			skinButton.Text = text;
			skinButton.DialogResult = result;
			skinButton.Click += new EventHandler(this.Button_Click);
			// Adding the button to Controls makes the form own and dispose it.
			this.Controls.Add(skinButton);
			return skinButton;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Button_Click(object sender, EventArgs e)
		{
			// Copies the clicked button's result onto the form, so DoShowDialog returns it once
			// Close ends the modal loop.
			base.DialogResult = ((Button)sender).DialogResult;
			this.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CalculateIconRect()
		{
			int x = base.BorderPadding.Left + 12;
			// The icon sits 12 pixels inside the border padding and 12 pixels below the caption
			// bar.
			int y = base.BorderPadding.Top + base.CaptionHeight + 12;
			if (this.Message.Icon == null)
			{
				this.iconRect = new Rectangle(x, y, 0, 0);
				return;
			}
			this.iconRect = new Rectangle(x, y, this.Message.Icon.Width, this.Message.Icon.Height);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CalculateMessageRect()
		{
			int top = this.iconRect.Y;
			int left;
			if (this.Message.Icon != null)
			{
				left = this.iconRect.Right + 12;
			}
			else
			{
				left = base.BorderPadding.Left + 12;
			}
			Rectangle workingArea = SystemInformation.WorkingArea;
			Size maximumSize = this.MaximumSizeFromMaximinClientSize();
			Size proposedSize = maximumSize;
			// With no maximum width, the width defaults to two thirds of the working area, using
			// integer division first: for 1920 that is 640 * 2 = 1280.
			if (proposedSize.Width <= 0)
			{
				proposedSize.Width = workingArea.Width / 3 * 2;
			}
			// The available text width is what remains after the side padding, a 12-pixel right
			// margin and the text's left offset; it is never less than 10.
			proposedSize.Width = proposedSize.Width - (base.BorderPadding.Horizontal + 12 + left);
			// An unlimited height makes the measurement wrap only on width and report the full
			// wrapped height.
			proposedSize.Height = int.MaxValue;
			if (proposedSize.Width < 10)
			{
				proposedSize.Width = 10;
			}
			TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.ExternalLeading | TextFormatFlags.HidePrefix | TextFormatFlags.WordBreak;
			SizeF textSize = TextRenderer.MeasureText(this.Message.Text, new Font(GetResourceString(438), 9f, FontStyle.Regular, GraphicsUnit.Point, 134), proposedSize, flags);
			int textWidth = (int)Math.Ceiling(textSize.Width);
			int maxHeight = maximumSize.Height;
			if (maxHeight <= 0)
			{
				maxHeight = workingArea.Height;
			}
			// The height cap leaves room for the caption, the top offset, a margin and one button
			// row. Taller text is clipped to the cap, which is at least 10.
			maxHeight -= base.BorderPadding.Horizontal + base.CaptionHeight + top + 12 + this.buttons[0].Height;
			if (maxHeight < 10)
			{
				maxHeight = 10;
			}
			int textHeight = (int)Math.Ceiling(textSize.Height);
			if (textHeight > maxHeight)
			{
				textHeight = maxHeight;
			}
			this.messageRect = new Rectangle(left, top, textWidth, textHeight);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LayoutControls()
		{
			int buttonsWidth = 0;
			Button[] allButtons = this.buttons;
			// Sums the button widths with 12-pixel gaps; three 60-pixel buttons give
			// 60+12+60+12+60 = 204.
			for (int index = 0; index < allButtons.Length; index++)
			{
				Button button = allButtons[index];
				if (buttonsWidth != 0)
				{
					buttonsWidth += 12;
				}
				buttonsWidth += button.Width;
			}
			int buttonTop = this.messageRect.Bottom + 12;
			// The button row starts 12 pixels below whichever is lower, the text or the icon.
			if (this.Message.Icon != null && this.iconRect.Bottom + 12 > buttonTop)
			{
				buttonTop = this.iconRect.Bottom + 12;
			}
			// The width is the largest of four values: the minimum or system width, the text's
			// right edge plus 12, the buttons plus 24 (228 for the example above), and the caption
			// width capped at two thirds of the screen.
			Size minimumSize = this.MinimumSizeFromMiniminClientSize();
			int width = minimumSize.Width;
			if (width == 0)
			{
				width = SystemInformation.MinimumWindowSize.Width;
			}
			if (width < this.messageRect.Right + 12)
			{
				width = this.messageRect.Right + 12;
			}
			if (width < buttonsWidth + 12 + 12)
			{
				width = buttonsWidth + 12 + 12;
			}
			Rectangle workingArea = SystemInformation.WorkingArea;
			int maxCaptionWidth = workingArea.Width / 3 * 2;
			Size captionSize = TextRenderer.MeasureText(this.Text, this.CaptionFont, new Size(maxCaptionWidth, base.CaptionHeight), TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine);
			// AllButtonWidth(false) is added so the title text and the caption-bar buttons fit
			// side by side.
			int captionWidth = captionSize.Width + this.AllButtonWidth(false);
			int preferredWidth = Math.Min(maxCaptionWidth, captionWidth);
			if (width < preferredWidth)
			{
				width = preferredWidth;
			}
			this.Width = width + base.BorderPadding.Right;
			this.Height = buttonTop + this.buttons[0].Height + base.BorderPadding.Bottom + 3;
			// When the minimum height makes the form taller, the button row moves down to stay at
			// the bottom edge.
			if (this.Height < minimumSize.Height)
			{
				this.Height = minimumSize.Height;
				buttonTop = this.Height - this.buttons[0].Height - base.BorderPadding.Bottom - 3;
			}
			// Centers the button row in the display area; the row is 204 wide, so the first button
			// starts at half of (DisplayRectangle.Width - 204) past the left padding.
			int left = base.BorderPadding.Left + (this.DisplayRectangle.Width - buttonsWidth) / 2;
			for (int index = 0; index < this.buttons.Length; index++)
			{
				this.buttons[index].Location = new Point(left, buttonTop + 2);
				left += this.buttons[index].Width + 12;
			}
			if (this.Message.Icon == null)
			{
				// Without an icon, the text is centered horizontally within the computed width.
				this.messageRect.Offset((width - (this.messageRect.Right + 12)) / 2, 0);
			}
			else if (this.messageRect.Height < this.iconRect.Height)
			{
				// With an icon and a shorter text, the text is centered on the icon vertically: a
				// 32-pixel icon and 16-pixel text give an offset of 8.
				this.messageRect.Offset(0, (this.iconRect.Height - this.messageRect.Height) / 2);
			}
		}

		/// <summary>
		/// Designer-style setup: it loads the skin images from the form's resources, sets fixed
		/// sizes, enables KeyPreview, makes the form TopMost and hooks OnFormPaint to Paint.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageBoxForm));
			this.SuspendLayout();
			this.Back = (Image)resources.GetObject(GetResourceString(3610));
			this.BackColor = Color.FromArgb(97, 159, 215);
			this.BackLayout = false;
			this.BorderPalace = (Image)resources.GetObject(GetResourceString(3634));
			this.CanResize = false;
			this.ClientSize = new Size(250, 158);
			this.CloseBoxSize = new Size(39, 20);
			this.CloseDownBack = (Image)resources.GetObject(GetResourceString(3260));
			this.CloseMouseBack = (Image)resources.GetObject(GetResourceString(3302));
			this.CloseNormlBack = (Image)resources.GetObject(GetResourceString(3346));
			this.ControlBoxOffset = new Point(0, -1);
			this.DropBack = false;
			this.ForeColor = Color.Black;
			this.InheritBack = true;
			this.InheritTheme = true;
			this.KeyPreview = true;
			this.MaxDownBack = (Image)resources.GetObject(GetResourceString(2452));
			this.MaxMouseBack = (Image)resources.GetObject(GetResourceString(2490));
			this.MaxNormlBack = (Image)resources.GetObject(GetResourceString(2530));
			this.MaxSize = new Size(28, 20);
			this.MiniDownBack = (Image)resources.GetObject(GetResourceString(3390));
			this.MiniMouseBack = (Image)resources.GetObject(GetResourceString(3430));
			this.MiniNormlBack = (Image)resources.GetObject(GetResourceString(3472));
			this.MiniSize = new Size(28, 20);
			this.Name = GetResourceString(3674);
			this.RestoreDownBack = (Image)resources.GetObject(GetResourceString(2602));
			this.RestoreMouseBack = (Image)resources.GetObject(GetResourceString(2648));
			this.RestoreNormlBack = (Image)resources.GetObject(GetResourceString(2696));
			this.ShowBorder = false;
			this.ShowDrawIcon = false;
			this.TitleSuitColor = true;
			this.TopMost = true;
			this.Paint += new PaintEventHandler(this.OnFormPaint);
			this.ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetResourceString(int id)
		{
			// Returns the string stored under the given numeric id; it is used for resource keys,
			// the font name and the form name.
			return (string)ResourceStore.ResourceLookup.LookupResourceValue(id);
		}
	}
}
