/*
 * Formatting and file helpers for display code. Static methods map an extension to an image type
 * label, group digits with spaces, and render byte counts either as a plain kB figure or as a
 * scaled unit string; any non-empty postfix sends the size methods to CovertToHumanReadable.
 * Instance methods check whether a file can be opened for writing, write a placeholder file, and
 * draw an image into a PictureBox. ReadImageFromFile gets a fitted, centred rectangle from
 * ScaleImgInWindow and draws into a bitmap the size of the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BwWrapper
{
    public class FileUtils
    {
        public static string FormatFileType(string filename)
        {
            // Return the FileExtension for the file represented by the file given by filename.
            // FileExtension.Length >= 0 (extension without the dot).

            string utResult;
            string ext;
            ext = System.IO.Path.GetExtension(filename);
            // Comparisons ignore case, so ".JPG" also yields "JPEG".
            if (string.Compare(ext, ".jpg", true) == 0)
            {
                utResult = "JPEG";
            }
            else if (string.Compare(ext, ".jpeg", true) == 0)
            {
                utResult = "JPEG";
            }
            else if (string.Compare(ext, ".png", true) == 0)
            {
                utResult = "PNG";
            }
            else if (string.Compare(ext, ".gif", true) == 0)
            {
                utResult = "GIF";
            }
            else if (string.Compare(ext, ".swf", true) == 0)
            {
                utResult = "SWF";
            }
            else if (string.Compare(ext, ".bmp", true) == 0)
            {
                utResult = "BMP";
            }
            else if (string.Compare(ext, ".tif", true) == 0)
            {
                utResult = "TIFF";
            }
            else if (string.Compare(ext, ".tiff", true) == 0)
            {
                utResult = "TIFF";
            }
            else
            {
                // Unlisted extensions keep their case without the dot, e.g. "a.Docx" gives "Docx";
                // a name with no extension gives "".
                utResult = ext.Replace(".", "");
            }

            return utResult;
        }

        public static string MakeThousenSplitter(int intVal)
        {
            // Cloned because the invariant culture's format object is read-only. With "n" and two
            // default decimals, 1234567 gives "1 234 567.00".
            System.Globalization.NumberFormatInfo nfi =
        (System.Globalization.NumberFormatInfo)System.Globalization.CultureInfo.InvariantCulture.NumberFormat.Clone();
            nfi.NumberGroupSeparator = " ";
            string formattedNumber = intVal.ToString("n", nfi);
            return formattedNumber;
        }

        public static string FormatSize(long lSize, bool useDecimal)
        {
            // Because " kB" is non-empty, this overload always returns the scaled form, e.g. 1024
            // gives "1 KB".
            return FormatSize(lSize, useDecimal, " kB");
        }

        public static string FormatSize(long lSize, bool useDecimal,string postfix)
        {
            // The kB branch below runs only with an empty postfix, so its result carries no unit.
            if (postfix != "") return CovertToHumanReadable(lSize);
            string utResult;
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();

            nfi.NumberDecimalDigits = 0;
            nfi.NumberGroupSeparator = " ";
            // Any size from 1 to 1023 shows as "1", so a non-empty file never reads as 0.
            if (lSize < 1024)
            {
                if (lSize == 0)
                {
                    utResult = "0";
                }
                else
                {
                    utResult = "1";
                }
            }
            else
            {
                // Divides by 1024 with no decimals, e.g. 1536000 bytes gives 1500 and "1 500".
                utResult = (lSize / 1024f).ToString("n", nfi);

                if (!useDecimal)
                {
                    utResult = utResult.Replace(".00", "");
                }
            }
            return utResult + postfix;
        }



        /// <summary>
        /// Divides by 1024 until the value is under 1024, stepping through the suffixes. Precision
        /// grows with the unit: B and KB are whole numbers, MB has up to 2 decimals, GB 3, TB and
        /// above 4. For example, 1572864 gives 1.5 and "1.5 MB". Negative sizes skip the loop and
        /// stay in B.
        /// </summary>
        private static string CovertToHumanReadable(long size)
        {
            string[] suffixes = { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            int counter = 0;
            double number = size;
            while (number >= 1024)
            {
                counter++;
                number /= 1024;
            }
            string returnVal = string.Format("{0:0} {1}", number, suffixes[counter]);
            if (counter == 2) returnVal = string.Format("{0:0.##} {1}", number, suffixes[counter]);
            if (counter == 3) returnVal = string.Format("{0:0.###} {1}", number, suffixes[counter]);
            if (counter >= 4)  returnVal = string.Format("{0:0.####} {1}", number, suffixes[counter]);
            return returnVal;
        }


        public static string FormatSize(long lSize, bool useDecimal, string postfix, bool UseThousenSeperator)
        {
            if (postfix != "") return CovertToHumanReadable(lSize);
            string utResult;
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalDigits = 0;
            // Without a separator, the default NumberFormatInfo groups with commas, so 1500 gives
            // "1,500".
            if(UseThousenSeperator)nfi.NumberGroupSeparator = " ";
            if (lSize < 1024)
            {
                if (lSize == 0)
                {
                    utResult = "0";
                }
                else
                {
                    utResult = "1";
                }
            }
            else
            {
                utResult = (lSize / 1024f).ToString("n", nfi);

                if (!useDecimal)
                {
                    utResult = utResult.Replace(".00", "");
                }
            }
            return utResult + postfix;
        }

        public static bool IsFileOpen(string fileName)
        {
            bool utResult = false;
            try
            {
                // Opening for write also creates a missing file. Exceptions other than
                // IOException, such as access denial, reach the caller.
                using (System.IO.FileStream fs = System.IO.File.OpenWrite(fileName))
                {
                    fs.Close();
                }
            }
            catch (System.IO.IOException)
            {
                // Exception is thrown if File is allready open.
                utResult = true;
            }
            return utResult;
        }
        public bool CreatDummyFile(string fileName)
        {
            bool utResult = false;
            try
            {
                // The false argument overwrites any existing content with the single line. Only an
                // IOException yields false; other exceptions propagate.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName, false))
                {
                    sw.WriteLine("Dummy");
                    sw.Close();
                }
                utResult = true;
            }
            catch (System.IO.IOException)
            {
                // Exception is thrown if File is allready open.
                
            }
            return utResult;
        }

        /// <summary>
        /// Shrinks the bitmap size to fit the window while keeping its aspect ratio, first by width
        /// and then by height, and never enlarges it. It then centres the result. For example,
        /// 800x400 in 200x200 scales by 0.25 to 200x100 at location (0,50).
        /// </summary>
        private void ScaleImgInWindow(Size bmpsize,Size PaintOnSize, ref Size SizeOut, ref Point LocationOut)
        {
            float Height = bmpsize.Height;
            float Width = bmpsize.Width;
            Size Window = PaintOnSize;
            float ScaKortHeight = Convert.ToSingle(Window.Width) / Width;
            float ScaKortWidth = Convert.ToSingle(Window.Height) / Height;
            if (Width > Window.Width)
            {
                Width *= ScaKortHeight;
                Height *= ScaKortHeight;
            }
            // Recomputed because the width pass may have changed both dimensions.
            ScaKortHeight = Convert.ToSingle(Window.Width) / Width;
            ScaKortWidth = Convert.ToSingle(Window.Height) / Height;
            if (Height > Window.Height)
            {
                Height *= ScaKortWidth;
                Width *= ScaKortWidth;
            }
            Point Start = new Point(Convert.ToInt32(Window.Width / 2 - Width / 2), Convert.ToInt32(Window.Height / 2 - Height / 2));
            Size Stop = new Size((int)Width, (int)Height);
            SizeOut = Stop;
            LocationOut = Start;
        }
        public void ReadImageFromFile(string FileName, PictureBox PaintOn, bool Flip)
        {
            Size PictureBoxSize = PaintOn.Size;
            Bitmap bmp = new Bitmap(FileName);
            // Rotates 90 degrees clockwise before measuring, so the scaling uses the rotated size.
            if (Flip) bmp.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
            Size bmpsize = bmp.Size;
            Size PaintOnSize = PictureBoxSize;
            Size SizeOut = new Size(0, 0);
            Point LocationOut = new Point(0, 0);
            ScaleImgInWindow(bmpsize, PaintOnSize, ref SizeOut, ref LocationOut);
            Rectangle r1 = new Rectangle(LocationOut, SizeOut);
            // Areas of the box outside r1 stay unpainted in this new bitmap.
            Bitmap bmpOut = new Bitmap(PaintOnSize.Width, PaintOnSize.Height);
            Graphics gr_dest = System.Drawing.Graphics.FromImage(bmpOut);
            gr_dest.DrawImage(bmp, r1, 0, 0, bmpsize.Width, bmpsize.Height, GraphicsUnit.Pixel);
            // A clone is assigned because bmpOut is disposed below; disposing bmp also releases
            // the lock that loading it put on the file.
            PaintOn.Image = bmpOut.Clone() as Image;
            gr_dest.Dispose();
            bmp.Dispose();
            bmpOut.Dispose();
        }
    }
}
