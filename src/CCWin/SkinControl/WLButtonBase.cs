/*
 * Runs a mouse-driven state machine for a lightweight button drawn on an owner control, and
 * repaints its Bounds whenever State or Text changes. A press inside Bounds sets Pressed and
 * starts capture. Moving out while captured shows PressLeave, and moving back in restores Pressed.
 * A release inside calls OnClick only if the press began inside. A mouse-leave resets to Normal
 * and clears capture.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CCWin.SkinClass;


namespace CCWin.SkinControl
{
	/// <summary>
	/// 按钮代理类
	/// </summary>
	public abstract class WLButtonBase : WLControlBase
	{
		/// <summary>
		/// True only while a press that began inside Bounds is held; it decides whether a release
		/// raises OnClick.
		/// </summary>
		private bool capture = false;
		private CCWin.SkinClass.SkinButtonState skinButtonState=SkinButtonState.Normal;
		private string text;

		#region 构造函数

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="owner">按钮主控件</param>
		public WLButtonBase(Control owner)
			: base(owner)
		{
		}
		#endregion

		#region 属性
		/// <summary>
		/// 鼠标被按下并没有放开
		/// </summary>
		public bool Capture
		{
			get { return this.capture; }
		}
		#region 按钮状态
		/// <summary>
		/// 按钮状态
		/// </summary>
		public CCWin.SkinClass.SkinButtonState State
		{
			get { return skinButtonState; }
			set
			{
				// Equal values are skipped, so repeated mouse moves in the same state trigger no
				// repaint.
				if (skinButtonState != value)
				{
					skinButtonState = value;
					Invalidate(Bounds);
				}
			}
		}

		#endregion

		#region 标题文本

		/// <summary>
		/// 标题文本
		/// </summary>
		public string Text
		{
			get { return this.text; }
			set
			{
                if (this.text != value)
                {
                    this.text = value;
                    Invalidate(Bounds);
                }
			}

		}

		#endregion

		#endregion

		/// <summary>
		/// Click发生时调用
		/// </summary>
		/// <param name="e">参数</param>
		protected virtual void OnClick(EventArgs e)
		{
		}

		#region 鼠标事件重载

		/// <summary>
		/// 鼠标按下
		/// </summary>
		/// <param name="e">参数</param>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
            Rectangle MyBounds = this.Bounds;
			if (MyBounds.Contains(e.Location) )
			{
				State = CCWin.SkinClass.SkinButtonState.Pressed;
				capture = true;
			}
			else
			{
				capture = false;
			}
		}

		/// <summary>
		/// 鼠标移动
		/// </summary>
		/// <param name="e">参数</param>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
            Rectangle MyBounds = this.Bounds;
			if (MyBounds.Contains(e.Location) )
			{
				if (State == CCWin.SkinClass.SkinButtonState.Normal)
				{
                    // No Hover is shown while the owner has mouse capture, for example when a
                    // press began elsewhere on the owner.
                    if (!this.Owner.Capture)
					{
						State = CCWin.SkinClass.SkinButtonState.Hover;
					}
				}
				else if (State == CCWin.SkinClass.SkinButtonState.PressLeave)
				{
					State = CCWin.SkinClass.SkinButtonState.Pressed;
				}
			}
			else
			{
				// If the press is still held, PressLeave lets the click still complete if the
				// pointer returns before release.
				if (capture)
				{
					State = CCWin.SkinClass.SkinButtonState.PressLeave;
				}
				else
				{
					State = CCWin.SkinClass.SkinButtonState.Normal;
				}
			}
		}

		/// <summary>
		/// 鼠标离开
		/// </summary>
		/// <param name="e">参数</param>
		protected override void OnMouseLeave(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseLeave(e);
			State = CCWin.SkinClass.SkinButtonState.Normal;
			capture = false;
		}

		/// <summary>
		/// 鼠标释放
		/// </summary>
		/// <param name="e">参数</param>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp(e);
            Rectangle MyBounds = this.Bounds;
			if (MyBounds.Contains(e.Location))
			{
				// Hover rather than Normal, because the pointer is still over the button.
				State = CCWin.SkinClass.SkinButtonState.Hover;
				if (capture)
				{
					OnClick(EventArgs.Empty);
				}
			}
			else
			{
				State = CCWin.SkinClass.SkinButtonState.Normal;
			}
			// Cleared on every release, so the next press starts without stale capture.
			capture = false;
		}
				#endregion
	}
}
