/*
 * Defines a skinned form that derives from CCSkinMain and fixes its window-frame look when
 * constructed: a white background, a blue border, a 30-pixel caption with a centred title, square
 * corners, no shadow, and button images for close, maximize, minimize and restore. The static
 * constructor runs a one-time startup routine before any instance exists. InitializeComponent sets
 * every property between a layout suspend and resume. The static helpers each cast an object
 * argument to a WinForms type and set one property, or return a resource image, a color or a
 * looked-up string.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CCWin
{ 
    public class Skin_DevExpress : CCSkinMain
    {
        /// <summary>
        /// The runtime runs a static constructor once, before the first instance is created or any
        /// static member is used, so the startup helper has run before any of these forms is built.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Skin_DevExpress()
        {
            InitializeStaticResources();
        }
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, because on the
            // finalizer path they may already be finalized. The null check covers a form whose
            // container was never created.
            if (disposing && components != null)
            {
                DisposeObject(components);
            }
            // The base class is called on both paths and after this class's own cleanup, so
            // CCSkinMain can release what it holds.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style container for child components; Dispose releases it.
        /// </summary>
        private IContainer components;

        public Skin_DevExpress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the object does not implement IDisposable, and a
        /// null argument throws NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object obj)
        {
            ((IDisposable)obj).Dispose();
        }
        /// <summary>
        /// Layout is suspended first so the many property assignments below do not each trigger a
        /// layout pass. ResumeLayout(false) at the end lifts the suspension without forcing an
        /// immediate layout.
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
        /// <summary>
        /// Casts the argument to Control, so any non-control argument throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control)
        {
            ((System.Windows.Forms.Control)control).SuspendLayout();
        }
        /// <summary>
        /// Requires a ContainerControl, a narrower type than the Control cast used by the layout
        /// helpers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object control, System.Drawing.SizeF dimensions)
        {
            ((System.Windows.Forms.ContainerControl)control).AutoScaleDimensions = dimensions;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object control, System.Windows.Forms.AutoScaleMode mode)
        {
            ((System.Windows.Forms.ContainerControl)control).AutoScaleMode = mode;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color GetWhiteColor()
        {
            System.Drawing.Color result = System.Drawing.Color.White; return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetBackColor(object control, System.Drawing.Color color)
        {
            ((System.Windows.Forms.Control)control).BackColor = color;
        }
        /// <summary>
        /// FromArgb with three components gives a fully opaque color. Each value must be 0–255, or
        /// ArgumentException is thrown; (0, 144, 198) is the border color used above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Drawing.Color MakeColor(int red, int green, int blue)
        {
            System.Drawing.Color result = System.Drawing.Color.FromArgb(red, green, blue); return result;
        }
        /// <summary>
        /// Casts to Form rather than Control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetClientSize(object form, System.Drawing.Size size)
        {
            ((System.Windows.Forms.Form)form).ClientSize = size;
        }
        /// <summary>
        /// Returns the same pressed-state close image that InitializeComponent assigns, typed as
        /// object so callers must cast it. The getters below follow this pattern for each button
        /// and state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCloseDownBackImage()
        {
            object result = CCWin.Properties.Resources.KMLUBsBXDi(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCloseMouseBackImage()
        {
            object result = CCWin.Properties.Resources.sgEU68c8gq(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCloseNormalBackImage()
        {
            object result = CCWin.Properties.Resources.llUUil5BH4(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMaxDownBackImage()
        {
            object result = CCWin.Properties.Resources.yuKLBD5AcY(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMaxMouseBackImage()
        {
            object result = CCWin.Properties.Resources.swcL6IV6o2(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMaxNormalBackImage()
        {
            object result = CCWin.Properties.Resources.eiYLislkXW(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMiniDownBackImage()
        {
            object result = CCWin.Properties.Resources.ISuLqXXvgI(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMiniMouseBackImage()
        {
            object result = CCWin.Properties.Resources.mfOLewxLGx(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMiniNormalBackImage()
        {
            object result = CCWin.Properties.Resources.qmJLxyVJnb(); return result;
        }
        /// <summary>
        /// The lookup result is returned as object. SetControlName and SetControlText cast it to
        /// string, so a null result passes through and a non-string value throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetLocalizedString(int resourceId)
        {
            object result = ResourceStore.ResourceLookup.LookupResourceValue(resourceId); return result;
        }
        /// <summary>
        /// A null name passes the string cast unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name)
        {
            ((System.Windows.Forms.Control)control).Name = (string)name;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRestoreDownBackImage()
        {
            object result = CCWin.Properties.Resources.h67vsCG3TW(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRestoreMouseBackImage()
        {
            object result = CCWin.Properties.Resources.GX8vq1HuQv(); return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRestoreNormalBackImage()
        {
            object result = CCWin.Properties.Resources.e1rveL2VIn(); return result;
        }
        /// <summary>
        /// Same casts and null behaviour as SetControlName, but this sets the caption text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object text)
        {
            ((System.Windows.Forms.Control)control).Text = (string)text;
        }
        /// <summary>
        /// Must pair with an earlier SuspendControlLayout on the same control, or the layout
        /// suspension count is left unbalanced.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout)
        {
            ((System.Windows.Forms.Control)control).ResumeLayout(performLayout);
        }
        /// <summary>
        /// Called only from the static constructor in this class, which ties it to the runtime's
        /// once-per-type guarantee.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeStaticResources()
        {
            Bootstrap.StartupHelper.Initialize();
        }
    }
} 
