/*
 * Wraps a GDI memory device context with a bitmap selected into it, so callers can draw off-screen
 * through Hdc and read the result through HBmp. Both constructors go through CreateMemDc, which
 * makes the memory DC compatible with the display and either creates a compatible bitmap or adopts
 * the one passed in. Dispose calls Free, which undoes that setup in reverse order.
 */
using System;
using System.Runtime.CompilerServices;
using CCWin.Win32;

namespace CCWin.SkinClass
{
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public class ImageDc : IDisposable
    {
        private int m_height;
        private int m_width;
        /// <summary>
        /// Memory DC handle; it is zero after a failed setup or after Free.
        /// </summary>
        private IntPtr m_hdc = IntPtr.Zero;
        private IntPtr m_hBitmap = IntPtr.Zero;
        /// <summary>
        /// The object the memory DC held before the bitmap was selected; Free selects it back so
        /// the bitmap is no longer selected when it is deleted.
        /// </summary>
        private IntPtr m_hOldObject = IntPtr.Zero;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageDc(int width, int height, IntPtr hBmp)
        {
            this.CreateMemDc(width, height, hBmp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImageDc(int width, int height)
        {
            this.CreateMemDc(width, height, IntPtr.Zero);
        }

        public IntPtr Hdc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_hdc;
            }
        }

        public IntPtr HBmp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_hBitmap;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateMemDc(int width, int height, IntPtr hBmp)
        {
            IntPtr intPtr = IntPtr.Zero;
            // A temporary display DC serves only as the compatibility template and is deleted at
            // the end of this method.
            intPtr = NativeMethods.CreateDCA("DISPLAY", "", "", 0);
            this.m_hdc = NativeMethods.CreateCompatibleDC(intPtr);
            if (hBmp == IntPtr.Zero)
            {
                this.m_hBitmap = NativeMethods.CreateCompatibleBitmap(intPtr, width, height);
            }
            else
            {
                // An adopted bitmap is treated like a created one: Free deletes it too.
                this.m_hBitmap = hBmp;
            }
            this.m_hOldObject = NativeMethods.SelectObject(this.m_hdc, this.m_hBitmap);
            // A zero result from SelectObject means the selection failed; Free then releases the
            // DC and bitmap, and the stored size stays 0 by 0.
            if (this.m_hOldObject == IntPtr.Zero)
            {
                this.Free();
            }
            else
            {
                this.m_width = width;
                this.m_height = height;
            }
            NativeMethods.DeleteDC(intPtr);
            intPtr = IntPtr.Zero;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Free()
        {
            // The bitmap is deselected before DeleteObject, and the DC is deleted last; each
            // handle is zeroed so a second call does nothing.
            if (this.m_hOldObject != IntPtr.Zero)
            {
                NativeMethods.SelectObject(this.m_hdc, this.m_hOldObject);
                this.m_hOldObject = IntPtr.Zero;
            }
            if (this.m_hBitmap != IntPtr.Zero)
            {
                NativeMethods.DeleteObject(this.m_hBitmap);
                this.m_hBitmap = IntPtr.Zero;
            }
            if (this.m_hdc != IntPtr.Zero)
            {
                NativeMethods.DeleteDC(this.m_hdc);
                this.m_hdc = IntPtr.Zero;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Free();
        }
    }
}
