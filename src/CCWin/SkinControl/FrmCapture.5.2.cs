/*
 * Static helpers that each cast an object argument to the type they need and forward one call:
 * ending initialization, resuming or performing layout, unloading a mouse hook, returning a stock
 * pen or an event's color, and running a registry routine. Every helper is marked NoInlining, so
 * each stays a separate method call.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing.Text;


namespace CCWin.SkinControl
{
   public partial class FrmCapture : Form
    {
        // 方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void FinishInit(object a)
        {
            ((ISupportInitialize) a).EndInit();
        }

        /// <summary>
        /// A wrong argument type throws InvalidCastException at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object a, bool b)
        {
            ((Control) a).ResumeLayout(b);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyLayout(object a)
        {
            ((Control) a).PerformLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool UnloadMouseHook(object a)
        {
            return ((MouseHook) a).UnLoadHook();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSteelBluePen()
        {
            // Pens.SteelBlue is a shared system pen, so callers must not dispose it.
            return Pens.SteelBlue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Color GetChangedColor(object a)
        {
            return ((ColorChangedEventArgs) a).Color;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeSharedRoutine()
        {
            ComponentRegistry.Initializer.Run();
        }
    }
}
