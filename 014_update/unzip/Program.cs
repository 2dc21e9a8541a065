using System;
using System.IO.Compression;

namespace unzip
{
    /// <summary>
    /// The unpack tool that update ships as its UnzipExe resource: unzip &lt;zip file&gt; &lt;folder&gt;.
    /// Exit code 0 when the archive was unpacked.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            try
            {
                ZipFile.ExtractToDirectory(args[0], args[1]);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
