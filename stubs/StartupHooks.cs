// Stand-ins for the obfuscator's start-up hooks that Program.cs and ConfigInfo call: each does
// nothing.
namespace EmbeddedResources
{
    internal static class ResourceLoader
    {
        internal static void EnsureInitialized() { }
    }
}

namespace Runtime
{
    internal static class Bootstrapper
    {
        internal static void WarmUp() { }
    }
}

namespace GlobalParams
{
    public partial class ConfigInfo
    {
        private static void bLZRSEmjlPBPSrpmxpM() { }
        private static void Nnq181mLNatA3QhO0gJ() { }
        private static void LhptM4mCFMdeDZTyPQd(object o) { }
        private static void rkTWiU3vj() { }
    }
}
