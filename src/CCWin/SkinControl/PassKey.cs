/*
 * Shows an on-screen keyboard form that types into the TextBox passed to its constructor, and
 * places itself at the given screen point when it loads. Each key button click appends that
 * button's text to the box, and backspace trims the last character. Caps Lock and Shift both flip
 * one shared case flag that relabels letter keys. Shift also swaps labels on keys whose Tag starts
 * with a backtick, and both keys keep their pressed look by swapping images. Every control on the
 * form is cast to SkinButton, so the form must hold only SkinButtons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CCWin.SkinControl
{
	public partial class PassKey : Form
	{
		public PassKey(int x, int y, TextBox txt)
		{
			this.InitStyles();
			// The coordinates are only stored here, and PassKey_Load applies them once the form
			// loads.
			this.locationX = x;
			this.locationY = y;
			this.targetTextBox = txt;
			this.InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The layout is set again on every paint, so the background image is always zoomed to
			// fit the form.
			base.BackgroundImageLayout = ImageLayout.Zoom;
			base.OnPaint(e);
		}

		private void InitStyles()
		{
			base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.OptimizedDoubleBuffer, true);
			base.UpdateStyles();
		}

		private void CloseButton_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void BackspaceButton_Click(object sender, EventArgs e)
		{
			if (this.targetTextBox.Text.Length > 0)
			{
				// This drops the last character whatever the caret position, and does nothing on
				// an empty box.
				this.targetTextBox.Text = this.targetTextBox.Text.Substring(0, this.targetTextBox.Text.Length - 1);
			}
		}

		private void KeyButton_Click(object sender, EventArgs e)
		{
			SkinButton skinButton = (SkinButton)sender;
			// AppendText always adds the key's current label at the end of the box.
			this.targetTextBox.AppendText(skinButton.Text);
		}

		private void CapsLockButton_Click(object sender, EventArgs e)
		{
			// isUpperCase is shared with Shift, so the two keys cancel out: turning on Caps Lock
			// and then Shift leaves the letters lowercase again.
			this.isUpperCase = !this.isUpperCase;
			this.capsPressed = !this.capsPressed;
			foreach (object obj in base.Controls)
			{
				SkinButton skinButton = (SkinButton)obj;
				if (skinButton.Tag != null && skinButton.Tag.ToString() == "symbol")
				{
					if (this.isUpperCase)
					{
						skinButton.Text = skinButton.Text.ToUpper();
					}
					else
					{
						skinButton.Text = skinButton.Text.ToLower();
					}
				}
			}
			if (this.capsPressed)
			{
				// The current images are saved before DownBack overwrites them; without this step,
				// releasing the key could not restore its normal look.
				this.capsNormalImage = this.capsLockButton.NormlBack;
				this.capsMouseImage = this.capsLockButton.MouseBack;
				this.capsLockButton.NormlBack = this.capsLockButton.DownBack;
				this.capsLockButton.MouseBack = this.capsLockButton.DownBack;
				return;
			}
			// On release, the images saved on the previous press are put back.
			this.capsLockButton.NormlBack = this.capsNormalImage;
			this.capsLockButton.MouseBack = this.capsMouseImage;
		}

		private void ShiftButton_Click(object sender, EventArgs e)
		{
			this.isUpperCase = !this.isUpperCase;
			this.shiftPressed = !this.shiftPressed;
			foreach (object obj in base.Controls)
			{
				SkinButton skinButton = (SkinButton)obj;
				if (skinButton.Tag != null && skinButton.Tag.ToString() == "symbol")
				{
					if (this.isUpperCase)
					{
						skinButton.Text = skinButton.Text.ToUpper();
					}
					else
					{
						skinButton.Text = skinButton.Text.ToLower();
					}
				}
			}
			// A Tag such as "`!1" holds a shifted label at index 1 and an unshifted label from
			// index 2 on, so this key shows "!" while Shift is down and "1" otherwise.
			foreach (object obj2 in base.Controls)
			{
				SkinButton skinButton2 = (SkinButton)obj2;
				if (skinButton2.Tag.ToString().Substring(0, 1) == "`")
				{
					if (this.shiftPressed)
					{
						skinButton2.Text = skinButton2.Tag.ToString().Substring(1, 1);
					}
					else
					{
						skinButton2.Text = skinButton2.Tag.ToString().Substring(2);
					}
				}
			}
			if (this.shiftPressed)
			{
				// As with Caps Lock, the normal and hover images are saved first, and the pressed
				// image then stands in for both.
				this.shiftNormalImage = this.shiftButton.NormlBack;
				this.shiftMouseImage = this.shiftButton.MouseBack;
				this.shiftButton.NormlBack = this.shiftButton.DownBack;
				this.shiftButton.MouseBack = this.shiftButton.DownBack;
				return;
			}
			this.shiftButton.NormlBack = this.shiftNormalImage;
			this.shiftButton.MouseBack = this.shiftMouseImage;
		}

		private void PassKey_FormClosing(object sender, FormClosingEventArgs e)
		{
		}

		private void PassKey_Load(object sender, EventArgs e)
		{
			// The stored coordinates are applied here, when the form loads, rather than in the
			// constructor.
			base.Location = new Point(this.locationX, this.locationY);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This is the only box the keyboard edits, and every key, backspace and label change acts
		/// on it.
		/// </summary>
		private TextBox targetTextBox;

		private int locationX;

		private int locationY;

		private Image capsNormalImage;

		private Image capsMouseImage;

		/// <summary>
		/// This is flipped by both Caps Lock and Shift, so it tracks the net case and not either
		/// key alone.
		/// </summary>
		private bool isUpperCase;

		private bool capsPressed;

		private Image shiftNormalImage;

		private Image shiftMouseImage;

		private bool shiftPressed;

		private IContainer components;

		private SkinButton skinButton1;

		private SkinButton capsLockButton;

		private SkinButton skinButton3;

		private SkinButton shiftButton;

		private SkinButton skinButton5;

		private ToolTip toolTip;

		private SkinButton skinButton6;

		private SkinButton skinButton7;

		private SkinButton skinButton8;

		private SkinButton skinButton9;

		private SkinButton skinButton10;

		private SkinButton skinButton11;

		private SkinButton skinButton12;

		private SkinButton skinButton13;

		private SkinButton skinButton14;

		private SkinButton skinButton15;

		private SkinButton skinButton16;

		private SkinButton skinButton17;

		private SkinButton skinButton18;

		private SkinButton skinButton19;

		private SkinButton skinButton20;

		private SkinButton skinButton21;

		private SkinButton skinButton22;

		private SkinButton skinButton23;

		private SkinButton skinButton24;

		private SkinButton skinButton25;

		private SkinButton skinButton26;

		private SkinButton skinButton27;

		private SkinButton skinButton28;

		private SkinButton skinButton29;

		private SkinButton skinButton30;

		private SkinButton skinButton31;

		private SkinButton skinButton32;

		private SkinButton skinButton33;

		private SkinButton skinButton34;

		private SkinButton skinButton35;

		private SkinButton skinButton36;

		private SkinButton skinButton37;

		private SkinButton skinButton38;

		private SkinButton skinButton39;

		private SkinButton skinButton40;

		private SkinButton skinButton41;

		private SkinButton skinButton42;

		private SkinButton skinButton43;

		private SkinButton skinButton44;

		private SkinButton skinButton45;

		private SkinButton skinButton46;

		private SkinButton skinButton47;

		private SkinButton skinButton48;

		private SkinButton skinButton49;

		private SkinButton skinButton50;

		private SkinButton skinButton51;
	}
}
