// Stand-in for OCRAPIThree's hidden-string lookup (PLAN decision 1): returns the marker
// "#" + id; nothing is decoded.
namespace ResourceLookup
{
    internal static class StringResources
    {
        internal static string GetString(int id) => "#" + id;
    }
}
