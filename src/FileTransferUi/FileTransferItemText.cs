/*
 * Supplies the display strings of a file-transfer item, each read by integer ID from a shared
 * resource store on every property access. The static constructor's startup step runs before the
 * first instance is built; each instance then runs a bootstrap step and passes itself to
 * InitializeInstance.
 */
using System;
using CCWin.SkinClass;
using CCWin.SkinControl;
using CCWin.Win32.Const;
using CCWin.Win32;
using System.Windows.Forms;

namespace FileTransferUi
{
    partial class FileTransferItemText : IFileTransfersItemText
    {
        public String Save
        {
			get
            {
                // The lookup returns object; the cast throws if the entry is not a string, while
                // null passes through.
                return (string)LookupResource(6472);
            }
        }

        public String SaveTo
        {
			get
            {
                return (string)LookupResource(6480);
            }
        }

        public String RefuseReceive
        {
			get
            {
                return (string)LookupResource(6496);
            }
        }

        public String CancelTransfers
        {
			get
            {
                return (string)LookupResource(3558);
            }

        }

		public FileTransferItemText()
		{
			InitializeResources();
			InitializeInstance(this);
		}

		static FileTransferItemText()
		{
			InitializeStatics();
		}

		internal static object LookupResource(int id)
		{
			return ResourceStore.ResourceLookup.LookupResourceValue(id);
		}

		internal static void InitializeResources()
		{
			Bootstrap2.Bootstrap.Run();
		}

		internal static bool AlwaysTrue()
		{
			return true;
		}

		internal static bool AlwaysFalse()
		{
			return false;
		}

		internal static void InitializeStatics()
		{
			Bootstrap.StartupHelper.Initialize();
		}
	}
}
