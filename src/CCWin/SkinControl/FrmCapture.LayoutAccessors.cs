/*
 * Static wrappers that take arguments typed as object, cast each to a WinForms, hook or event-args
 * type, and forward a single call. A wrong argument type throws InvalidCastException at the cast.
 * NoInlining keeps every wrapper as its own call frame.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using M_Model;

namespace CCWin.SkinControl
{
    public partial class FrmCapture : System.Windows.Forms.Form
    {
        /// <summary>
        /// Same PerformLayout call as ApplyLayout below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LayoutControl(object control) { ((Control)control).PerformLayout(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FinishInit(object component) { ((ISupportInitialize)component).EndInit(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout) { ((Control)control).ResumeLayout(performLayout); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyLayout(object control) { ((Control)control).PerformLayout(); }

        /// <summary>
        /// Returns whatever UnLoadHook reports, with no handling added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UnloadMouseHook(object hook) { return ((MouseHook)hook).UnLoadHook(); }

        /// <summary>
        /// Pens.SteelBlue is a shared system pen returned as object, so callers must not dispose
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSteelBluePen() { return Pens.SteelBlue; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetChangedColor(object args) { return ((ColorChangedEventArgs)args).Color; }

        /// <summary>
        /// Takes no arguments and only forwards to Bootstrap.StartupHelper.Initialize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ForwardToHelper() { Bootstrap.StartupHelper.Initialize(); }
    }
}
