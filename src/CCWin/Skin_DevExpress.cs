using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin
{ 
    public class Skin_DevExpress : CCSkinMain
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Skin_DevExpress()
        {
            // A static constructor runs once per AppDomain, before the first instance or static
            // member is used. If the startup helper throws, every later use of this type fails
            // with TypeInitializationException.
            InitializeStaticResources();
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only when disposing is true. On the finalizer path other
            // managed objects may already have been finalized.
            if (disposing && components != null)
            {
                DisposeObject(components);
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        public Skin_DevExpress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The argument must implement IDisposable. Anything else throws InvalidCastException, and
        /// null throws NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object a)
        {
            ((IDisposable)a).Dispose();
        }
        /// <summary>
        /// Layout is suspended first and resumed last, so the many property changes below do not
        /// each trigger a layout pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            SuspendControlLayout(this);
            SetAutoScaleDimensions(this, new System.Drawing.SizeF(6F, 12F));
            SetAutoScaleMode(this, System.Windows.Forms.AutoScaleMode.Font);
            BackColor = GetWhiteColor();
            BorderColor = MakeColor(0, 144, 198);
            CaptionHeight = 30;
            CloseBoxSize = new System.Drawing.Size(45, 20);
            CloseDownBack = CCWin.Properties.Resources.KMLUBsBXDi();
            CloseMouseBack = CCWin.Properties.Resources.sgEU68c8gq();
            CloseNormlBack = CCWin.Properties.Resources.llUUil5BH4();
            ControlBoxOffset = new System.Drawing.Point(8, 8);
            ControlBoxSpace = 2;
            EffectCaption = TitleType.Title;
            ICoOffset = new System.Drawing.Point(1, 0);
            InnerBorderColor = GetWhiteColor();
            MaxDownBack = CCWin.Properties.Resources.yuKLBD5AcY();
            MaxMouseBack = CCWin.Properties.Resources.swcL6IV6o2();
            MaxNormlBack = CCWin.Properties.Resources.eiYLislkXW();
            MaxSize = new System.Drawing.Size(25, 20);
            MiniDownBack = CCWin.Properties.Resources.ISuLqXXvgI();
            MiniMouseBack = CCWin.Properties.Resources.mfOLewxLGx();
            MiniNormlBack = CCWin.Properties.Resources.qmJLxyVJnb();
            MiniSize = new System.Drawing.Size(26, 20);
            Radius = 1;
            RestoreDownBack = CCWin.Properties.Resources.h67vsCG3TW();
            RestoreMouseBack = CCWin.Properties.Resources.GX8vq1HuQv();
            RestoreNormlBack = CCWin.Properties.Resources.e1rveL2VIn();
            RoundStyle = CCWin.SkinClass.RoundStyle.None;
            Shadow = false;
            SetControlName(this, GetLocalizedString(860));
            ClientSize = new System.Drawing.Size(284, 262);
            SetControlText(this, GetLocalizedString(860));
            TitleCenter = true;
            ResumeControlLayout(this, false);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object a)
        {
            ((System.Windows.Forms.Control)a).SuspendLayout();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object a, System.Drawing.SizeF b)
        {
            ((System.Windows.Forms.ContainerControl)a).AutoScaleDimensions = b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object a, System.Windows.Forms.AutoScaleMode b)
        {
            ((System.Windows.Forms.ContainerControl)a).AutoScaleMode = b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetWhiteColor()
        {
            System.Drawing.Color ret_arg = System.Drawing.Color.White; return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object a, System.Drawing.Color b)
        {
            ((System.Windows.Forms.Control)a).BackColor = b;
        }
        /// <summary>
        /// Each component must be within 0 to 255, or FromArgb throws ArgumentException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color MakeColor(int a, int b, int c)
        {
            System.Drawing.Color ret_arg = System.Drawing.Color.FromArgb(a, b, c); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object a, System.Drawing.Size b)
        {
            ((System.Windows.Forms.Form)a).ClientSize = b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCloseDownBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.KMLUBsBXDi(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCloseMouseBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.sgEU68c8gq(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCloseNormalBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.llUUil5BH4(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMaxDownBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.yuKLBD5AcY(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMaxMouseBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.swcL6IV6o2(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMaxNormalBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.eiYLislkXW(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMiniDownBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.ISuLqXXvgI(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMiniMouseBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.mfOLewxLGx(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMiniNormalBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.qmJLxyVJnb(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLocalizedString(int a)
        {
            // The lookup result is returned untyped. Callers cast it to string, so a non-string
            // value throws InvalidCastException there, while null passes the cast.
            object ret_arg = ResourceStore.ResourceLookup.LookupResourceValue(a); return ret_arg;
        }
        /// <summary>
        /// The cast allows a null value, which becomes a null Name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlName(object a, object b)
        {
            ((System.Windows.Forms.Control)a).Name = (string)b;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRestoreDownBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.h67vsCG3TW(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRestoreMouseBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.GX8vq1HuQv(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRestoreNormalBackImage()
        {
            object ret_arg = CCWin.Properties.Resources.e1rveL2VIn(); return ret_arg;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlText(object a, object b)
        {
            ((System.Windows.Forms.Control)a).Text = (string)b;
        }
        /// <summary>
        /// The flag is passed straight to ResumeLayout, where true also performs any pending layout
        /// immediately.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object a, bool b)
        {
            ((System.Windows.Forms.Control)a).ResumeLayout(b);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeStaticResources()
        {
            Bootstrap.StartupHelper.Initialize();
        }
    }
} 
