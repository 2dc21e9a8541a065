using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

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
                using (ZipArchive archive = ZipFile.OpenRead(args[0]))
                {
                    archive.ExtractToDirectory(args[1]);
                    // On Unix an entry's mode (run bit included) is stored in the high 16 bits of
                    // its external attributes; ExtractToDirectory drops it, so it is set here.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                    {
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            int mode = (entry.ExternalAttributes >> 16) & 0xFFF;
                            if (mode != 0)
                            {
                                chmod(Path.Combine(args[1], entry.FullName), mode);
                            }
                        }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        [DllImport("libc")]
        private static extern int chmod(string path, int mode);
    }
}
