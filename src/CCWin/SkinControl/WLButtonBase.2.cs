/*
 * Base for a lightweight button drawn on an owner control, driven by mouse events that reach it
 * through the base class. The mouse handlers move State between Normal, Hover, Pressed and
 * PressLeave, and the private capture flag remembers that a press began inside Bounds. OnClick
 * runs only when such a press is released inside Bounds. Changing State or Text repaints the
 * button's Bounds.
 */
namespace CCWin.SkinControl
{
    using CCWin.SkinClass;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public abstract class WLButtonBase : WLControlBase
    {
        /// <summary>
        /// Set only by a mouse down inside Bounds and cleared on leave and on every mouse up; it
        /// gates both PressLeave and OnClick.
        /// </summary>
        private bool _capture;
        private CCWin.SkinClass.SkinButtonState _skinButtonState;
        private string mtext;

        public WLButtonBase(Control owner) : base(owner)
        {
        }

        /// <summary>
        /// Empty hook that OnMouseUp calls for a completed click.
        /// </summary>
        protected virtual void OnClick(EventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Rectangle bounds = this.Bounds;
            if (bounds.Contains(e.Location))
            {
                this.State = CCWin.SkinClass.SkinButtonState.Pressed;
                this._capture = true;
            }
            else
            {
                // A press outside the bounds clears capture, so a later release inside gives Hover
                // but no click.
                this._capture = false;
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            this.State = CCWin.SkinClass.SkinButtonState.Normal;
            this._capture = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Rectangle bounds = this.Bounds;
            if (bounds.Contains(e.Location))
            {
                if (this.State == CCWin.SkinClass.SkinButtonState.Normal)
                {
                    // Entering the bounds shows no hover while the owner control has the mouse
                    // captured.
                    if (!this.Owner.Capture)
                    {
                        this.State = CCWin.SkinClass.SkinButtonState.Hover;
                    }
                    return;
                }
                // Moving back inside after dragging out of a press restores Pressed.
                if (this.State == CCWin.SkinClass.SkinButtonState.PressLeave)
                {
                    this.State = CCWin.SkinClass.SkinButtonState.Pressed;
                }
            }
            else
            {
                if (this._capture)
                {
                    // Dragging out while pressed keeps the press alive as PressLeave instead of
                    // dropping to Normal.
                    this.State = CCWin.SkinClass.SkinButtonState.PressLeave;
                    return;
                }
                this.State = CCWin.SkinClass.SkinButtonState.Normal;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Rectangle bounds = this.Bounds;
            Point location = e.Location;
            if (bounds.Contains(location))
            {
                this.State = CCWin.SkinClass.SkinButtonState.Hover;
                if (this._capture)
                {
                    this.OnClick(EventArgs.Empty);
                }
            }
            else
            {
                this.State = CCWin.SkinClass.SkinButtonState.Normal;
            }
            // Reset after every release, whether or not a click fired.
            this._capture = false;
        }

        public string Text
        {
            get
            {
                return this.mtext;
            }
            set
            {
                if (this.mtext != value)
                {
                    this.mtext = value;
                    this.Invalidate(this.Bounds);
                }
            }
        }

        public bool Capture
        {
            get
            {
                return this._capture;
            }
        }

        public CCWin.SkinClass.SkinButtonState State
        {
            get
            {
                return this._skinButtonState;
            }
            set
            {
                // Repaints only on a real change, so repeated moves in one state don't invalidate.
                if (value != this._skinButtonState)
                {
                    this._skinButtonState = value;
                    this.Invalidate(this.Bounds);
                }
            }
        }
    }
}
