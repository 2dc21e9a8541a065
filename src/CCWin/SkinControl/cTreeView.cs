/*
 * Wraps a native window handle and attaches skinned scroll bars, built from the supplied bitmaps,
 * through a ScrollBarHelper that it owns and releases in Dispose. The static constructor and each
 * instance constructor run setup routines before doing other work. Exception messages are fetched
 * from a string table by numeric id.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
namespace CCWin.SkinControl
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class cTreeView : IDisposable
    {
        private IntPtr hwnd;

        /// <summary>
        /// Stays null until both argument checks pass, so Dispose on a half-built instance has
        /// nothing to release.
        /// </summary>
        private ScrollBarHelper csh;
        [MethodImpl(MethodImplOptions.NoInlining)]
        static cTreeView()
        {
            InitializeStatics();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public cTreeView(IntPtr handle, Bitmap hztrack, Bitmap hzarrow, Bitmap hzthumb, Bitmap vttrack, Bitmap vtarrow, Bitmap vtthumb, Bitmap fader)
        {
            InitializeNative();
            hwnd = IntPtr.Zero;
            Dispose();
            // The handle is checked before the bitmaps, so a zero handle reports that error even
            // when bitmaps are also missing.
            if (handle == IntPtr.Zero)
            {
                throw new Exception(LookupString(7812));
            }
            hwnd = handle;
            // The fader bitmap is not checked here and reaches the helper as given, even when
            // null.
            if (hztrack == null || hzarrow == null || hzthumb == null || vttrack == null || vtarrow == null || vtthumb == null)
            {
                throw new Exception(LookupString(7878));
            }
            csh = new ScrollBarHelper(hwnd, hztrack, hzarrow, hzthumb, vttrack, vtarrow, vtthumb, fader);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Any exception thrown while disposing the helper is swallowed, so Dispose itself does
            // not throw.
            try
            {
                if (csh != null)
                {
                    csh.Dispose();
                }
            }
            catch
            {
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeNative()
        {
            DesignTimeSupport.DependencyBootstrapper.Initialize();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string LookupString(int id)
        {
            return ResourceBundle.StringResolver.AkW7StR7CY(id);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeStatics()
        {
            ComponentRegistry.Initializer.Setup();
        }
    }
}
