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
        private static void InitializeStatics() { }
        private static void EnsureInitialized() { }
        private static void InitializeInstance(object instance) { }
        private static void RunHelperHook() { }
    }
}
