using System;
using System.IO;
using System.IO.Compression;

namespace Utils
{
    /// <summary>
    /// Folder creation and zip/gzip packing of files. Sources are opened shared, so a log that
    /// is still being written can be packed.
    /// </summary>
    public static class FileUtils
    {
        public static void CreateDirectoryIfNotExists(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Writes a zip at <paramref name="zipPath"/> (replacing any file there) holding
        /// <paramref name="sourceFile"/> under the name <paramref name="entryName"/>.
        /// </summary>
        public static void CompressSingleZip(string zipPath, string sourceFile, string entryName)
        {
            CompressMultiZip(zipPath, new[] { sourceFile }, new[] { entryName });
        }

        /// <summary>
        /// Writes a zip at <paramref name="zipPath"/> (replacing any file there) holding each of
        /// <paramref name="sourceFiles"/> under the entry name at the same position in
        /// <paramref name="entryNames"/>.
        /// </summary>
        public static void CompressMultiZip(string zipPath, string[] sourceFiles, string[] entryNames)
        {
            if (sourceFiles.Length != entryNames.Length)
                throw new ArgumentException("Each file needs one entry name.", "entryNames");

            using (FileStream zipStream = new FileStream(zipPath, FileMode.Create, FileAccess.Write, FileShare.None))
            using (ZipArchive archive = new ZipArchive(zipStream, ZipArchiveMode.Create))
            {
                for (int i = 0; i < sourceFiles.Length; i++)
                {
                    ZipArchiveEntry entry = archive.CreateEntry(entryNames[i], CompressionLevel.Optimal);
                    entry.LastWriteTime = File.GetLastWriteTime(sourceFiles[i]);
                    using (Stream source = OpenShared(sourceFiles[i]))
                    using (Stream target = entry.Open())
                    {
                        source.CopyTo(target);
                    }
                }
            }
        }

        /// <summary>
        /// The gzip-compressed content of the file.
        /// </summary>
        public static byte[] CompressSingleGZip(string path)
        {
            using (MemoryStream result = new MemoryStream())
            {
                using (Stream source = OpenShared(path))
                using (GZipStream gzip = new GZipStream(result, CompressionMode.Compress, true))
                {
                    source.CopyTo(gzip);
                }
                return result.ToArray();
            }
        }

        private static Stream OpenShared(string path)
        {
            return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        }
    }
}
