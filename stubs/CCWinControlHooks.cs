// Stand-ins for the obfuscator start-up hooks that the control library's controls call on
// themselves: they do nothing.
namespace CCWin.SkinControl
{
    partial class SkinGroupBox { static void PrepareControl(object control) { } }

    partial class SkinComboBox { static void InitializeControl(object control) { } }
}
