namespace CCWin.Win32.Const
{
    /// <summary>
    /// Raster operation codes for BitBlt.
    /// </summary>
    public enum TernaryRasterOperations : uint
    {
        SRCCOPY = 0x00CC0020,
    }
}
