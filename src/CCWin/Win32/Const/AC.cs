/*
 * Alpha blend constants for the source-over operation and the per-pixel source alpha flag.
 */
namespace CCWin.Win32.Const
{
    public static class AC
    {
        public const byte AC_SRC_OVER = 0;
        public const byte AC_SRC_ALPHA = 1;
    }
}
