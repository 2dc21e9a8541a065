using System.Runtime.CompilerServices;

namespace update.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static global::update.Properties.Settings defaultInstance;

        public static global::update.Properties.Settings Default
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return global::update.Properties.Settings.defaultInstance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Settings()
        {
            global::update.Properties.Settings.defaultInstance = (global::update.Properties.Settings)global::System.Configuration.SettingsBase.Synchronized(new global::update.Properties.Settings());
        }
    }
}
