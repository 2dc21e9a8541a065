using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace update.Properties
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                global::System.Resources.ResourceManager temp;
                if (object.ReferenceEquals(resourceMan, null))
                {
                    temp = new global::System.Resources.ResourceManager("update.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return resourceCulture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                resourceCulture = value;
            }
        }

        internal static byte[] UnzipExe
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object obj = ResourceManager.GetObject("UnzipExe", resourceCulture);
                return (byte[])obj;
            }
        }

        internal static Icon MainIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object obj = ResourceManager.GetObject("MainIcon", resourceCulture);
                return (Icon)obj;
            }
        }

        internal static Icon SubIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                object obj = ResourceManager.GetObject("SubIcon", resourceCulture);
                return (Icon)obj;
            }
        }
    }
}
