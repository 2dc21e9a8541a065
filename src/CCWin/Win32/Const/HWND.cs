/*
 * Supplies the special handle values that Win32 SetWindowPos takes as its insert-after argument to
 * move a window in the Z order.
 */
namespace CCWin.Win32.Const
{
	public static class HWND
	{
		public static readonly global::System.IntPtr HWND_TOPMOST;

		public static readonly global::System.IntPtr HWND_NOTOPMOST;

		public static readonly global::System.IntPtr HWND_TOP;

		public static readonly global::System.IntPtr HWND_BOTTOM;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static HWND()
		{
			// Minus one keeps the window above all non-topmost windows, even when it is
			// deactivated.
			HWND_TOPMOST = new global::System.IntPtr(-1);
			HWND_NOTOPMOST = new global::System.IntPtr(-2);
			HWND_TOP = new global::System.IntPtr(0);
			HWND_BOTTOM = new global::System.IntPtr(1);
		}
	}
}
