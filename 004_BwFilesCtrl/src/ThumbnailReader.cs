using System;
using System.Drawing;
using System.IO;

namespace BwFilesCtrl
{
    /// <summary>
    /// Reads the preview image a DWG file carries: the address at byte 0x0D points to a sentinel, the
    /// size, a count and one (code, start, size) entry per image; code 2 is a device-independent
    /// bitmap, code 6 a PNG (AutoCAD 2013 and later).
    /// </summary>
    public static class ThumbnailReader
    {
        /// <summary>The preview of DwgFile, or null when it has none; PNG previews only when IncludePng.</summary>
        public static Bitmap GetThumbnail(string DwgFile, bool IncludePng)
        {
            try
            {
                using (BinaryReader r = new BinaryReader(File.OpenRead(DwgFile)))
                {
                    r.BaseStream.Seek(0x0D, SeekOrigin.Begin);
                    r.BaseStream.Seek(r.ReadInt32() + 16 + 4, SeekOrigin.Begin);
                    int count = r.ReadByte();
                    for (int i = 0; i < count; i++)
                    {
                        byte code = r.ReadByte();
                        int start = r.ReadInt32();
                        int size = r.ReadInt32();
                        if (code != 2 && !(code == 6 && IncludePng)) continue;
                        r.BaseStream.Seek(start, SeekOrigin.Begin);
                        byte[] data = r.ReadBytes(size);
                        if (code == 6) return new Bitmap(new MemoryStream(data));
                        // A DIB: a file header in front makes it a .bmp. The bits follow the info
                        // header and the palette (biClrUsed entries, or 2^bits for up to 8 bits).
                        int bits = BitConverter.ToInt16(data, 14);
                        int colors = BitConverter.ToInt32(data, 32);
                        if (colors == 0 && bits <= 8) colors = 1 << bits;
                        MemoryStream bmp = new MemoryStream();
                        BinaryWriter w = new BinaryWriter(bmp);
                        w.Write((byte)'B');
                        w.Write((byte)'M');
                        w.Write(14 + data.Length);
                        w.Write(0);
                        w.Write(14 + BitConverter.ToInt32(data, 0) + colors * 4);
                        w.Write(data);
                        bmp.Position = 0;
                        return new Bitmap(bmp);
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
