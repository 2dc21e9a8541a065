// Stand-in for OCRAPIThree's hidden-string lookup: returns the marker
// "#" + id; nothing is decoded.
namespace ResourceLookup
{
    internal static class StringResources
    {
        internal static string GetString(int id) => "#" + id;
    }
}
