// Stand-ins for the hidden-string holders that Program.cs and ConfigInfo read:
// each returns a marker made of the id; nothing is decoded. ConfigInfo uses its strings as XML
// node and attribute names, so its markers are valid XML names: "_" + id.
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
        internal static string IEaWaEYi3Y(int id) => "_" + id;
    }
}
