using System;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace USBPrint
{
    /// <summary>
    /// One USB device found by WindowsUSB: its interface path and the driver service that owns it.
    /// Open gives a write stream on the path through kernel32's CreateFile.
    /// </summary>
    public class USBDevice : IDisposable
    {
        private FileStream stream;

        public string DevicePath { get; set; }

        public string Service { get; set; }

        public void Open()
        {
            IntPtr handle = NativeInterop.NativeMethods.CreateFile(DevicePath, NativeFileAccess.GenericRead | NativeFileAccess.GenericWrite,
                NativeFileShare.Read | NativeFileShare.Write, IntPtr.Zero, NativeFileMode.OpenExisting, NativeFileFlag.Normal, IntPtr.Zero);
            if (handle == new IntPtr(-1))
            {
                throw new IOException("CreateFile " + DevicePath, System.Runtime.InteropServices.Marshal.GetLastWin32Error());
            }
            stream = new FileStream(new SafeFileHandle(handle, true), FileAccess.ReadWrite);
        }

        public void Write(byte[] data)
        {
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        public void Close()
        {
            stream?.Close();
            stream = null;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
