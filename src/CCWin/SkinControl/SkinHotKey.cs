/*
 * Registers a system-wide hot key through the Win32 RegisterHotKey call and raises HotKeyTrigger
 * when it is pressed. A nested NativeWindow creates the window whose handle receives WM_HOTKEY,
 * and its WndProc hands a matching press back to the component. Setting Key, KeyModifier or
 * Enabled calls RegisterHotKey, which drops any earlier registration and registers the current
 * combination, creating the window on first use. Dispose unregisters, destroys the window and
 * frees the GCHandle.
 */
using CCWin.Win32;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;

using Key = System.Windows.Forms.Keys;
using M_Model;

namespace CCWin.SkinControl
{
	[DefaultProperty("Key"), DefaultEvent("HotKeyTrigger")]
	public class SkinHotKey : Component
	{
	    private class HotKeyMessageWindow : NativeWindow
	    {
	        private const int WM_HOTKEY = 0x0312;

	        /// <summary>
	        /// Using HWND_MESSAGE as the parent makes the window message-only: it is never shown
	        /// and exists only to receive messages.
	        /// </summary>
	        private static HandleRef HWND_MESSAGE = new HandleRef(null, new IntPtr(-3));

	        /// <summary>
	        /// Holds the owning SkinHotKey. WndProc casts it back on every use.
	        /// </summary>
	        private object message;

	        [DebuggerHidden, DebuggerStepThrough]
	        public HotKeyMessageWindow(SkinHotKey hotKey)
		    {
                message = hotKey;
	        }

		    [DebuggerHidden, DebuggerStepThrough]
	        public bool CreateMessageWindow()
		    {
		        // The handle is created only once, and later calls reuse it. RegisterHotKey
		        // ignores the returned flag.
		        if (this.Handle == IntPtr.Zero)
		        {
		            CreateParams cp;

		            // The HWND_MESSAGE parent is set only on Win32NT. Elsewhere the window is an
		            // ordinary parentless one with no styles.
		            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
		            {
		                cp = new CreateParams
		                {
		                    Style             = 0,
		                    ExStyle           = 0,
		                    ClassStyle        = 0,
		                    Caption           = this.GetType().Name,
		                    Parent            = HotKeyMessageWindow.HWND_MESSAGE.Handle
		                };
		            }
		            
		            else
		            {
		                cp = new CreateParams
		                {
                            Style             = 0,
                            ExStyle           = 0,
		                    ClassStyle        = 0,
		                    Caption           = this.GetType().Name
		                };
		            }

                    this.CreateHandle(cp);
		        }

		        return this.Handle != IntPtr.Zero;
	        }

            [DebuggerHidden, DebuggerStepThrough]
            protected override void WndProc(ref Message m)
		    {
		        // WM_HOTKEY carries the registered id in WParam, so only a press whose id matches
		        // this component's id raises the event.
		        if (m.Msg == WM_HOTKEY && ((SkinHotKey)this.message).HotKeyId != 0)
		        {
		            int num = m.WParam.ToInt32();

		            if (num == ((SkinHotKey)this.message).HotKeyId)
		            {
		                ((SkinHotKey)this.message).OnTriggerHotKey(new HotKeyEventArgs(((SkinHotKey)this.message).KeyModifier, ((SkinHotKey)this.message).Key));
		            }
		        }

		        // Every message, hot key or not, still goes to the default processing.
		        base.WndProc(ref m);
	        }
	    }

	    /// <summary>
	    /// Drawn once in the constructor and reused for every registration. Random.Next(1, 1000)
	    /// excludes the upper bound, so the id is between 1 and 999.
	    /// </summary>
	    private int id;

        private KeyModifiers modifiers;
        private Keys key;
        /// <summary>
        /// Set only when a native register or unregister call succeeds, so a failed call leaves it
        /// unchanged.
        /// </summary>
        private bool isRegistered;
        private bool enabled;
	    /// <summary>
	    /// Handle of the message window. It stays zero until the first enabled registration.
	    /// </summary>
	    private IntPtr handle;
        private object tag;
	    private HotKeyMessageWindow window;
        /// <summary>
        /// IsAllocated also marks whether the window has been created for the current enabled
        /// period.
        /// </summary>
        private GCHandle gcHandle;
        private EventHandler<HotKeyEventArgs> triggerHotKey;

		/// <summary>
		/// 注册Id
		/// </summary>
		[Browsable(false), Category("Skin")]
        public int HotKeyId
        {
            get { return this.id; }
        }

        /// <summary>
        /// 辅助按键
        /// </summary>
        [Category("Skin"), Description("辅助按键，多辅助键写法  Alt, Ctrl")]
        public KeyModifiers KeyModifier
        {
            get
            {
                return this.modifiers;
            }

            set
            {
                // A new modifier takes effect at once, because RegisterHotKey re-registers with
                // the current values.
                this.modifiers = value;

                this.RegisterHotKey();
            }
        }

        /// <summary>
        /// 按键，必须填写按键，请勿添加修饰键，修饰键在辅助键 KeyModifier 属性那边设置
        /// </summary>
        [Category("Skin"), Description("按键，必须填写按键，请勿添加修饰键，修饰键在辅助键 KeyModifier 属性那边设置")]
        public Key Key
        {
            get
            {
                return this.key;
            }

            set
            {
                this.key = value;

                this.RegisterHotKey();
            }
        }

	    /// <summary>
		/// 是否已经注册热键
		/// </summary>
		[Browsable(false), Category("Skin")]
        public bool IsRegistered
        {
            get { return this.isRegistered; }
        }

		
		/// <summary>
		/// 是否启用
		/// </summary>
		[Category("Skin"), Description("是否启用")]
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }

            set
            {
                // Only a real change re-registers. Setting the same value again does nothing.
                if (this.enabled != value)
                {
                    this.enabled = value;

                    this.RegisterHotKey();
                }
            }
        }

		
		/// <summary>
		/// 句柄
		/// </summary>
		[Browsable(false)]
        public IntPtr Handle
        {
            get { return this.handle; }
        }

	    /// <summary>
		/// 标签
		/// </summary>
		[Category("Skin")]
        public object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }

		#region *** Constructor ***

        [DebuggerHidden, DebuggerStepThrough]
		public SkinHotKey()
		{
		    Random random = new Random();

            this.id = random.Next(1, 1000);
		}
	    #endregion

	    #region ########      函数       ########

		#region *** Win32 ***

		[DebuggerHidden, DebuggerStepThrough]
	    private void RegisterHotKeyImpl()
	    {
	        // A failed call raises no exception and leaves isRegistered as it was.
	        if (NativeMethods.RegisterHotKey(this.handle, this.id, this.modifiers, this.key))
	        {
	            this.isRegistered = true;
	        }
	    }

		[DebuggerHidden, DebuggerStepThrough]
        private void UnregisterHotKeyImpl()
        {
            // If this call fails, isRegistered stays true.
            if (NativeMethods.UnregisterHotKey(this.handle, this.id))
            {
                this.isRegistered = false;
            }
        }
		#endregion

        [DebuggerHidden, DebuggerStepThrough]
		private void RegisterHotKey()
		{
		    // With no key set, nothing is registered, whatever Enabled says; an earlier
		    // registration is dropped.
		    if (this.key == Key.None)
		    {
		        if (this.isRegistered)
		        {
		            this.UnregisterHotKeyImpl();
		        }

		        return;
		    }

		    // In the designer nothing is registered, so the design host never takes the key.
		    if (this.DesignMode)
		    {
		        return;
		    }
			
		    if (this.enabled)
		    {
		        if (this.window == null)
		        {
		            this.window = new HotKeyMessageWindow(this);
		        }

		        // The old combination is released before the new one is registered under the same
		        // id and handle.
		        if (this.isRegistered)
		        {
		            this.UnregisterHotKeyImpl();
		        }

		        // When the GCHandle is unallocated, the window is (re)created and its handle
		        // stored. Re-enabling after a disable therefore builds a fresh window.
		        if (!this.gcHandle.IsAllocated)
		        {
		            this.gcHandle = GCHandle.Alloc(this);

		            this.window.CreateMessageWindow();

		            this.handle = this.window.Handle;
		        }

		        this.RegisterHotKeyImpl();
		    }

		    else
		    {
		        // Disabling unregisters, destroys the window handle and frees the GCHandle. The
		        // next enable then takes the creation path again.
		        this.UnregisterHotKeyImpl();

		        if (this.gcHandle.IsAllocated)
		        {
		            if (this.window != null)
		            {
		                this.window.DestroyHandle();
		            }

		            this.gcHandle.Free();
		        }
		    }
		}

        [DebuggerHidden, DebuggerStepThrough]
		protected override void Dispose(bool disposing)
		{
		    // Unregistration comes first, while the window handle it was registered against is
		    // still valid.
		    this.UnregisterHotKeyImpl();

		    if (disposing)
		    {
		        if (this.window != null && this.window.Handle != IntPtr.Zero)
		        {
		            this.window.DestroyHandle();
		        }
		    }
				
		    if (this.gcHandle.IsAllocated)
		    {
		        this.gcHandle.Free();
		    }
				
		    // With enabled false and window null, a later setter call takes the disabled branch
		    // instead of registering again.
		    this.enabled = false;

		    this.window = null;

		    base.Dispose(disposing);
		}

        [DebuggerHidden, DebuggerStepThrough]
		protected void OnTriggerHotKey(HotKeyEventArgs e)
		{
			// With no handler attached, the press is ignored. Handlers run on the thread that
			// created the message window, because they are called from its WndProc.
			if (this.triggerHotKey != null)
			{
                this.triggerHotKey(this, e);
			}
		}

		#endregion


		#region ########      事件      ########
		/// <summary>
		/// 当热键被按下时发生
		/// </summary>
		[Category("Skin"), Description("热键被按下时发生")]
        public event EventHandler<HotKeyEventArgs> HotKeyTrigger
        {
            [DebuggerHidden, DebuggerStepThrough]
            add { this.triggerHotKey = (EventHandler<HotKeyEventArgs>)Delegate.Combine(this.triggerHotKey, value); }
            [DebuggerHidden, DebuggerStepThrough]
            remove { this.triggerHotKey = (EventHandler<HotKeyEventArgs>)Delegate.Remove(this.triggerHotKey, value); }
        }
        #endregion
    }
}
