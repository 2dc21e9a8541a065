/*
 * Computes the mean colour of a bitmap by locking its pixels as 32-bit ARGB and summing each
 * colour channel through a raw pointer. Transparency plays no part in the result, and any failure
 * after the null check yields gray instead of an exception.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace CCWin
{
    public static class BitmapHelper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static unsafe Color GetImageAverageColor(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                throw new ArgumentNullException();
            }

            int height = 0;
            int width = 0;

            width = bitmap.Width;
            height = bitmap.Height;
            Rectangle rectangle = new Rectangle(0, 0, width, height);

            try
            {
                // Locking in Format32bppArgb makes every pixel exactly four bytes, whatever the
                // source format.
                BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                int bytesPerPixel = 4;
                // Bytes left over at each row's end; skipping them after each row keeps the
                // pointer on the next row's first pixel.
                int rowPadding = bitmapData.Stride - bitmapData.Width * bytesPerPixel;
                int pixelCount = width * height;
                byte* ptr = (byte*)(void*)bitmapData.Scan0;

                long redSum;
                long greenSum;
                long blueSum;

                redSum = greenSum = blueSum = 0;

                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < width; j++)
                    {
                        // Format32bppArgb pixels lie in memory as blue, green, red, alpha; alpha is
                        // ignored.
                        blueSum += *ptr++;
                        greenSum += *ptr++;
                        redSum += *ptr++;
                        ptr++;
                    }
                    ptr += rowPadding;
                }
                bitmap.UnlockBits(bitmapData);
                // Integer division truncates: two pixels with red 255 and 0 give 127.
                blueSum /= pixelCount;
                greenSum /= pixelCount;
                redSum /= pixelCount;
                return Color.FromArgb(255, (int)redSum, (int)greenSum, (int)blueSum);
            }
            catch
            {
                // Any exception from locking or summing yields opaque gray.
                return Color.FromArgb(127, 127, 127);
            }
        }
    }
}
