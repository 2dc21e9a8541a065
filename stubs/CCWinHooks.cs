// Stand-ins for the control library's obfuscator start-up hooks: they do nothing.
namespace DesignTimeSupport
{
    internal static partial class DependencyBootstrapper
    {
        internal static void Initialize() { }
        internal static void Run() { }
    }
}

namespace ComponentRegistry
{
    internal static partial class Initializer
    {
        internal static void Initialize() { }
        internal static void Setup() { }
    }
}

namespace Bootstrap
{
    internal static partial class StartupHelper
    {
        internal static void Initialize() { }
    }
}
