/*
 * Supplies the captions for a file transfer item's Save, Save To, refuse and cancel actions
 * through CCWin.SkinControl.IFileTransfersItemText. Each getter passes a fixed integer key to
 * LookupText, which forwards it to ResourceBundle.StringResolver.GetString, and nothing is cached,
 * so every read goes through the resolver again. The static constructor runs
 * ComponentRegistry.Initializer.Initialize before the first instance is created or any static
 * member is used. Each instance constructor runs DesignTimeSupport.DependencyBootstrapper.Run
 * before passing the new object to InitializeInstance.
 */
#pragma warning disable 1701,1702
namespace FileTransferText {
    using System.CodeDom.Compiler;
    
    internal partial class FileTransferItemText : CCWin.SkinControl.IFileTransfersItemText {
        public string Save {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // The resolver's object result is cast to string on every read, so a key that
                // resolves to a value that is not a string throws InvalidCastException here rather
                // than when the object is built.
                return ((string)(LookupText(6472)));
            }
        }
        
        public string SaveTo {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(LookupText(6480)));
            }
        }
        
        public string RefuseReceive {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(LookupText(6496)));
            }
        }
        
        public string CancelTransfers {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return ((string)(LookupText(3558)));
            }
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FileTransferItemText() {
            Initialize();
            InitializeInstance(this);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static FileTransferItemText() {
            InitializeStatic();
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object LookupText(int a) {
            return ResourceBundle.StringResolver.GetString(a);
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize() {
            DesignTimeSupport.DependencyBootstrapper.Run();
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() {
            return true;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() {
            return false;
        }
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeStatic() {
            ComponentRegistry.Initializer.Initialize();
        }
    }
}
#pragma warning restore 1701,1702
