/*
 * Extension helpers that turn strings or any object into an int with a fallback, and copy a
 * marshalable struct's unmanaged layout into a byte array; ObjectToInt parses the object's
 * ToString text through ToInt.
 */
using System;
using System.Runtime.InteropServices;

namespace update
{
    public static class Exetension
    {
        public static int ToInt(this string str, int _default = 0)
        {
            int o;
            // Null, non-numeric or out-of-range text returns _default, so "abc" gives 0.
            if (int.TryParse(str, out o))
            {
                return o;
            }
            return _default;
        }
        public static int ObjectToInt(this object obj, int _default = 0)
        {
            if (obj == null)
            {
                return _default;
            }
            return ToInt(obj.ToString(), _default);
        }
        public static byte[] StructToBytes(this Object structObj)
        {
            int size = Marshal.SizeOf(structObj);
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            try
            {
                // The buffer is freshly allocated, so there is no old content to release.
                Marshal.StructureToPtr(structObj, structPtr, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(structPtr, bytes, 0, size);
                return bytes;
            }
            finally
            {
                // Frees the buffer even when marshaling throws.
                Marshal.FreeHGlobal(structPtr);
            }
        }
    }
}
