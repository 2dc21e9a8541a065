// Stand-ins for the hidden-string holders that Program.cs and ConfigInfo read (PLAN decision 1):
// each returns the marker "#" + id; nothing is decoded.
namespace LEhRA44ZR9MtidsOPK
{
    internal static class StringTable
    {
        internal static string WEUSyi0N2(int id) => "#" + id;
    }
}

namespace xm9Q5k81ckBeYfEdv3
{
    internal static class LVC0LgNgbsUribfX5f
    {
        internal static string IEaWaEYi3Y(int id) => "#" + id;
    }
}
