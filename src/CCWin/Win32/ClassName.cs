/*
 * Window class name strings for creating or identifying standard Win32 controls.
 */
namespace CCWin.Win32
{
    public static class ClassName
    {
        public const string STATIC = "STATIC";
        public const string TOOLTIPS_CLASS = "tooltips_class32";
        public const string UPDOWNBUTTON = "msctls_updown32";
    }
}
