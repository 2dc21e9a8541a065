// Stand-ins for the obfuscator start-up hooks that the control library's designers and
// FileTransferItemText call: they do nothing.
namespace DesignTimeSupport
{
    internal static partial class DependencyBootstrapper { internal static void RunDesignerSetup() { } }
}

namespace ComponentRegistry
{
    internal static partial class Initializer { internal static void InitializeDesignerStatics() { } }
}

namespace App.Designers
{
    partial class ResizableControlDesigner { static void InitializeDesigner(object designer) { } }
}

namespace FileTransferText
{
    partial class FileTransferItemText { static void InitializeInstance(object instance) { } }
}
