namespace CCWin.Win32
{
    /// <summary>
    /// Window message numbers.
    /// </summary>
    public static partial class Con
    {
        public const int WM_NCPAINT = 0x0085;
    }
}
