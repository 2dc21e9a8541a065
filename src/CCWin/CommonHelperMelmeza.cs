/*
 * Creates GDI bitmap handles from Bitmap objects and records each one in a list the caller owns. A
 * later call to DisposeObject on that list deletes every recorded handle and empties the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using CCWin.SkinClass;
using CCWin.Win32;

namespace CCWin
{
    public class CommonHelperMelmeza
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IntPtr GetBitMapInptr(Bitmap _bitmap, Color _color, List<IntPtr> listHbitmap)
        {
            
            // The colour fills the background behind transparent pixels of the bitmap.
            IntPtr hBitmap = _bitmap.GetHbitmap(_color);
            // Skipping handles already listed means DisposeObject deletes each one once.
            if (!listHbitmap.Contains(hBitmap))
            {
                listHbitmap.Add(hBitmap);
            }
            return hBitmap;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static IntPtr GetBitMapInptr(Bitmap _bitmap,  List<IntPtr> listHbitmap)
        {
            IntPtr hBitmap = _bitmap.GetHbitmap();
            if (!listHbitmap.Contains(hBitmap))
            {
                listHbitmap.Add(hBitmap);
            }
   
            return hBitmap;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DisposeObject(List<IntPtr> listHbitmap)
        {
            // An exception ends the loop quietly, and any handles not yet removed stay in the
            // list.
            try
            {
                // Count is re-read after each removal, so the loop takes the first entry until the
                // list is empty; an empty list does nothing.
                for (int I = listHbitmap.Count; I > 0; I = listHbitmap.Count)
                {
                    IntPtr hBitmap = listHbitmap[0];
                    NativeMethods.DeleteObject(hBitmap);
                    hBitmap = IntPtr.Zero;
                    listHbitmap.RemoveAt(0);
                }
            }
            catch
            {
            }   
        }
    }
}
