// Stand-ins for the hidden-string decoders of RenteRa, DocumentPrinting, LabelPrinting and
// TeltaBex: each returns the marker "#" + id; nothing is decoded. LabelPrinter's obfuscator start-up hook does nothing.
namespace LocalizedStrings
{
    internal static class Messages
    {
        internal static object GetString(int id) => "#" + id;
    }
}

namespace DocumentPrinting
{
    internal static class Messages
    {
        internal static object C6iqwqphgp(int id) => "#" + id;
    }
}

namespace LabelPrinting.Resources
{
    internal static class StringTable
    {
        internal static object iM6NHUAVT3(int id) => "#" + id;
    }
}

namespace LabelPrinting
{
    internal partial class LabelPrinter
    {
        private static void InitializeInstance(object instance) { }
    }
}
