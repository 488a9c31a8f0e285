using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace BwGrapichWrapper
{
    /// <summary>
    /// Reads the frames of a GIF through System.Drawing. The file is read into memory, so it is
    /// not held open.
    /// </summary>
    public class GifDecoder
    {
        private Image gif;

        /// <summary>
        /// Returns 0 when the file was read, 1 when it is no image, 2 when it cannot be opened.
        /// </summary>
        public int Read(string name)
        {
            byte[] data;
            try
            {
                data = File.ReadAllBytes(name);
            }
            catch
            {
                return 2;
            }
            try
            {
                gif = Image.FromStream(new MemoryStream(data));
            }
            catch
            {
                return 1;
            }
            return 0;
        }

        public int GetFrameCount()
        {
            if (gif == null) return 0;
            return gif.GetFrameCount(new FrameDimension(gif.FrameDimensionsList[0]));
        }

        /// <summary>
        /// Returns a copy of frame n; the caller disposes it.
        /// </summary>
        public Image GetFrame(int n)
        {
            gif.SelectActiveFrame(new FrameDimension(gif.FrameDimensionsList[0]), n);
            return new Bitmap(gif);
        }
    }
}
