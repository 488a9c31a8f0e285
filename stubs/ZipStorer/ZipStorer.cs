// Stands in for ZipStorer (System.IO.Compression.ZipStorer, a single-file zip library no package serves): the
// members 005_BwIntegrator uses, over the framework's ZipArchive. The archive comment is written into the end
// record; ZipArchive has no entry comments, so those are not stored.
using System.IO;
using System.Text;

namespace System.IO.Compression
{
    public class ZipStorer
    {
        public enum Compression { Store, Deflate }

        private FileStream stream;
        private ZipArchive archive;
        private string comment;

        public static ZipStorer Create(string filename, string comment)
        {
            ZipStorer zip = new ZipStorer();
            zip.stream = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite);
            zip.archive = new ZipArchive(zip.stream, ZipArchiveMode.Create, true);
            zip.comment = comment ?? "";
            return zip;
        }

        /// <summary>Adds a file under a zip name: '/' separators, without a drive or a leading '/'.</summary>
        public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
        {
            string name = filenameInZip.Replace('\\', '/');
            int drive = name.IndexOf(':');
            if (drive >= 0) name = name.Substring(drive + 1);
            archive.CreateEntryFromFile(pathname, name.TrimStart('/'), method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
        }

        /// <summary>Writes the central directory, then the comment into the end record (its last field), and closes.</summary>
        public void Close()
        {
            archive.Dispose();
            byte[] text = Encoding.Default.GetBytes(comment);
            int length = Math.Min(text.Length, ushort.MaxValue);
            stream.Seek(-2, SeekOrigin.End);
            stream.Write(new byte[] { (byte)length, (byte)(length >> 8) }, 0, 2);
            stream.Write(text, 0, length);
            stream.Close();
        }
    }
}
