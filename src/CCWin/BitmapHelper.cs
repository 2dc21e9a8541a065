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
                BitmapData bitmapData = bitmap.LockBits(rectangle, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                int num = 4;
                // Padding bytes after each row's pixels, skipped so the pointer starts the next
                // row.
                int num2 = bitmapData.Stride - bitmapData.Width * num;
                int num3 = width * height;
                byte* ptr = (byte*)(void*)bitmapData.Scan0;

                long num9;
                long num10;
                long num11;

                // Sums are long because 255 per channel overflows int beyond about 8.4 million
                // pixels.
                num9 = num10 = num11 = 0;

                for (int i = 0; i < height; i++)
                {
                    for (int j = 0; j < width; j++)
                    {
                        // Format32bppArgb pixels lie in memory as blue, green, red, alpha, so
                        // num11 sums blue and num9 sums red; alpha is ignored.
                        num11 += *ptr++;
                        num10 += *ptr++;
                        num9 += *ptr++;
                        ptr++;
                    }
                    ptr += num2;
                }
                bitmap.UnlockBits(bitmapData);
                // A zero-pixel image divides by zero here and ends in the grey fallback.
                num11 /= num3;
                num10 /= num3;
                num9 /= num3;
                return Color.FromArgb(255, (int)num9, (int)num10, (int)num11);
            }
            catch
            {
                return Color.FromArgb(127, 127, 127);
            }
        }
    }
}
