// Stand-in for the updater's hidden-string decoder: returns the marker
// "#" + id; nothing is decoded.
namespace NKvX13dBpdEGTurWEr
{
    internal static class cUGVcu0oOgjFDAt1FF
    {
        internal static string srKC6QnZ2H(int id) => "#" + id;
    }
}
