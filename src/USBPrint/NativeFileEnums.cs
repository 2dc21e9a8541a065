using System;

namespace USBPrint
{
    /// <summary>CreateFile's desired access.</summary>
    [Flags]
    public enum NativeFileAccess : uint
    {
        GenericRead = 0x80000000,
        GenericWrite = 0x40000000
    }

    /// <summary>CreateFile's share mode.</summary>
    [Flags]
    public enum NativeFileShare : uint
    {
        None = 0,
        Read = 1,
        Write = 2
    }

    /// <summary>CreateFile's creation disposition.</summary>
    public enum NativeFileMode : uint
    {
        OpenExisting = 3
    }

    /// <summary>CreateFile's flags and attributes.</summary>
    [Flags]
    public enum NativeFileFlag : uint
    {
        Normal = 0x80
    }
}
