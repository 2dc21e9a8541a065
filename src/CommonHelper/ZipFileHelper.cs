using System.IO;
using System.IO.Compression;

namespace CommonHelper
{
    /// <summary>压缩文件</summary>
    public class ZipFileHelper
    {
        /// <summary>
        /// Unpacks the archive into the folder, overwriting files of the same name; with
        /// clearFolder the folder is emptied first. Returns false when the archive is missing.
        /// </summary>
        public static bool Unzip(string unzipPath, string pathzipFile, bool clearFolder)
        {
            if (!File.Exists(pathzipFile))
            {
                return false;
            }
            if (clearFolder && Directory.Exists(unzipPath))
            {
                Directory.Delete(unzipPath, true);
            }
            using (ZipArchive archive = ZipFile.OpenRead(pathzipFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.Combine(unzipPath, entry.FullName.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar));
                    if (entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\"))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
            return true;
        }
    }
}
