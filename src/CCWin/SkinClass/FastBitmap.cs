/*
 * Wraps a GDI+ Bitmap so pixels can be read and written through a pointer into locked memory.
 * Callers must call Lock first, which stores the BitmapData that GetPixel, SetPixel and
 * GetIntensity read. Unlock releases that data, and Dispose unlocks before disposing the bitmap.
 * Only 32bpp ARGB and 24bpp RGB layouts are handled: other formats read as Color.Empty and ignore
 * writes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

namespace CCWin.SkinClass
{
  public class FastBitmap : IDisposable, ICloneable
  {
    #region Members
    private Bitmap bitmap;
    /// <summary>
    /// Non-null only between Lock and Unlock. The pixel accessors dereference it without a check.
    /// </summary>
    internal BitmapData lockData;
    #endregion

    #region Properties

    public Bitmap Bitmap
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this.bitmap; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // A null assignment is ignored, so the getter keeps returning the previous bitmap.
            if (value != null)
                this.bitmap = value;
        }
    }

    public int Height {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this.bitmap.Height; }
    }

    public int Width {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return this.bitmap.Width; }
    }

    #endregion

    #region Constructors

    [MethodImpl(MethodImplOptions.NoInlining)]
    private FastBitmap()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public FastBitmap(Bitmap bitmap)
    {
      this.bitmap = bitmap;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public FastBitmap(int width, int height, PixelFormat format)
    {
      this.bitmap = new Bitmap(width, height, format);
    }
    #endregion

    #region Functions



    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
      // The private constructor leaves the field unset so it can take a copy of the bitmap, and
      // the clone starts unlocked.
      FastBitmap clone = new FastBitmap();
      clone.bitmap = (Bitmap)bitmap.Clone(); 
      return clone;
    }

    // Public implementation of Dispose pattern callable by consumers.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      GC.SuppressFinalize(this);
      Dispose(true);
    }

    // Protected implementation of Dispose pattern.
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Dispose(bool disposing)
    {
      // Releases the locked bits before the bitmap is disposed. Unlock does nothing when nothing
      // is locked.
      Unlock();

      if (disposing)
        bitmap.Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public byte GetIntensity(int x, int y)
    {
      Color color = GetPixel(x, y);
      // Weighted luma, rounded by adding 0.5 before truncation: pure red (255,0,0) gives 76.5 +
      // 0.5 = 77.
      return (byte)(color.R * 0.3 + color.G * 0.59 + color.B * 0.11 + 0.5);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public unsafe Color GetPixel(int x, int y)
    {
      Color color = Color.Empty;
      if (lockData.PixelFormat == PixelFormat.Format32bppArgb)
      {
        uint* pixelData = (uint*)lockData.Scan0;
        // A row starts at y times Stride, which may include padding, and each pixel is 4 bytes.
        // With Stride 400, pixel (2,3) is at byte 1208. Memory holds B, G, R, A in that order.
        byte* pixel = (byte*)pixelData + (y * lockData.Stride) + (x * 4);
        color = Color.FromArgb(*(pixel + 3), *(pixel + 2), *(pixel + 1), *(pixel + 0));
      }
      else if (lockData.PixelFormat == PixelFormat.Format24bppRgb)
      {
        // 3 bytes per pixel with no alpha, so the returned color is fully opaque.
        byte* pixel = (byte*)((long)lockData.Scan0) + (y * lockData.Stride) + (x * 3);
        color = Color.FromArgb(*(pixel + 2), *(pixel + 1), *(pixel + 0));
      }

      return color;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Lock()
    {
      // Locks the whole image read/write in its own pixel format, so the accessors see the native
      // layout.
      this.lockData = this.bitmap.LockBits(new Rectangle(0, 0, this.bitmap.Width, this.bitmap.Height),
            ImageLockMode.ReadWrite, this.bitmap.PixelFormat);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(string filename)
    {
      this.bitmap.Save(filename);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save(string filename, ImageFormat format)
    {
      this.bitmap.Save(filename, format);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public unsafe void SetPixel(int x, int y, Color c)
    {
      if (lockData.PixelFormat == PixelFormat.Format32bppArgb)
      {
        // Writes the same B, G, R, A order that GetPixel reads.
        byte* pixel = (byte*)((long)lockData.Scan0) + (y * lockData.Stride) + (x * 4);
        *(pixel + 0) = c.B;
        *(pixel + 1) = c.G;
        *(pixel + 2) = c.R;
        *(pixel + 3) = c.A;
      }
      else if (lockData.PixelFormat == PixelFormat.Format24bppRgb)
      {
        // The alpha of c is dropped because this layout has no alpha byte.
        byte* pixel = (byte*)((long)lockData.Scan0) + (y * lockData.Stride) + (x * 3);
        *(pixel + 0) = c.B;
        *(pixel + 1) = c.G;
        *(pixel + 2) = c.R;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Unlock()
    {
      if (lockData != null)
      {
        bitmap.UnlockBits(lockData);
        // Clearing the field lets Unlock and Dispose run again without unlocking twice.
        lockData = null;
      }
    }
    #endregion
  }
}
