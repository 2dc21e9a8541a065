// Stand-in for the control library's hidden-string holder: returns the marker
// "#" + id; nothing is decoded.
namespace ResourceBundle
{
    internal static partial class StringResolver
    {
        internal static string AkW7StR7CY(int id) => "#" + id;
        internal static string GetString(int id) => "#" + id;
    }
}
