// Stand-in for the hidden-string holder that USBPrint reads: each item is the
// marker "#" + its number; nothing is decoded.
namespace USBPrint
{
    internal static class B4X
    {
        internal static readonly string item0 = "#0";
        internal static readonly string item1 = "#1";
        internal static readonly string item2 = "#2";
    }
}
