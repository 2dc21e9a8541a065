/*
 * Wraps a GDI memory device context that has a bitmap selected into it, so callers can draw
 * through Hdc and reach the bitmap through HBmp. Both constructors run CreateBitmap, which makes a
 * temporary reference DC and a compatible memory DC, selects a supplied or new bitmap into the
 * memory DC, and then deletes the reference DC. ReleaseDC runs from Dispose, or when the select
 * fails, and frees the handles in reverse order.
 */
using System;
using System.Security.Permissions;
using CCWin.Win32;
using System.Runtime.CompilerServices;

namespace CCWin.SkinClass
{
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class ImageDc : IDisposable
    {
        /// <summary>
        /// A non-zero hBmp is used as given, and Dispose later deletes it, so the caller must not
        /// delete it too.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageDc(int width, int height, IntPtr hBmp)
        {
            hdc = IntPtr.Zero;
            hBitmap = IntPtr.Zero;
            hlastBitmap = IntPtr.Zero;
            CreateBitmap(width, height, hBmp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageDc(int width, int height)
        {
            hdc = IntPtr.Zero;
            hBitmap = IntPtr.Zero;
            hlastBitmap = IntPtr.Zero;
            CreateBitmap(width, height, IntPtr.Zero);
        }

        public IntPtr Hdc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return hdc;
            }
        }

        public IntPtr HBmp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return hBitmap;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateBitmap(int width, int height, IntPtr headBmp)
        {
            IntPtr hintPtr = IntPtr.Zero;
            // This reference DC only serves as the template for the memory DC and the new bitmap,
            // so it is deleted before the method returns.
            hintPtr = NativeMethods.CreateDCA((string)ResourceStore.ResourceLookup.LookupResourceValue(3956), "", "", 0);
            hdc = NativeMethods.CreateCompatibleDC(hintPtr);
            if (headBmp != IntPtr.Zero)
            {
                hBitmap = headBmp;
            }
            else
            {
                hBitmap = NativeMethods.CreateCompatibleBitmap(hintPtr, width, height);
            }
            hlastBitmap = NativeMethods.SelectObject(hdc, hBitmap);
            // A zero result means the select failed, so every handle is released and Hdc and HBmp
            // then return zero.
            bool flag = hlastBitmap == IntPtr.Zero;
            if (flag)
            {
                ReleaseDC();
            }
            else
            {
                width1 = width;
                Height = height;
            }
            NativeMethods.DeleteDC(hintPtr);
            hintPtr = IntPtr.Zero;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDC()
        {
            // The original bitmap is selected back first, because GDI cannot delete a bitmap while
            // it is still selected into a DC.
            if (hlastBitmap != IntPtr.Zero)
            {
                NativeMethods.SelectObject(hdc, hlastBitmap);
                hlastBitmap = IntPtr.Zero;
            }
            if (hBitmap != IntPtr.Zero)
            {
                NativeMethods.DeleteObject(hBitmap);
                hBitmap = IntPtr.Zero;
            }
            if (hdc != IntPtr.Zero)
            {
                NativeMethods.DeleteDC(hdc);
                hdc = IntPtr.Zero;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            ReleaseDC();
        }

        private int Height;

        private int width1;

        private IntPtr hdc;

        private IntPtr hBitmap;

        private IntPtr hlastBitmap;
    }
}
