namespace CCWin.Imaging
{
    /// <summary>
    /// An RGB colour, one byte a channel, filled in by ColorConverterEx.
    /// </summary>
    public class RGB
    {
        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }
    }
}
