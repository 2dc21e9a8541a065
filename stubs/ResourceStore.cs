// Stand-in for the control library's hidden-string holders: each returns the
// marker "#" + id; nothing is decoded.
namespace ResourceStore
{
    internal static partial class ResourceLookup
    {
        internal static string LookupResourceValue(int id) => "#" + id;
    }
}

namespace CCWin.SkinControl
{
    internal static partial class Res_strings
    {
        internal static string useColorDlg0004 => "#useColorDlg0004";
    }
}

namespace MessageBoxLocalization
{
    internal static partial class ButtonTexts
    {
        internal static string OkText => "#OkText";
        internal static string CancelText => "#CancelText";
        internal static string YesText => "#YesText";
        internal static string NoText => "#NoText";
        internal static string AbortText => "#AbortText";
        internal static string RetryText => "#RetryText";
        internal static string IgnoreText => "#IgnoreText";
    }
}
