using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BwFilesCtrl
{
    /// <summary>
    /// File-type icons and names from the shell (SHGetFileInfo on the extension alone). Where there
    /// is no shell32 (Mono on Linux) the name is the shell's own for an unregistered type,
    /// "EXT File", and the icon a plain page.
    /// </summary>
    public static class ImagelistWrapp
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)] public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string szTypeName;
        }

        const uint SHGFI_ICON = 0x100, SHGFI_TYPENAME = 0x400, SHGFI_SMALLICON = 0x1, SHGFI_USEFILEATTRIBUTES = 0x10;

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>Adds the icon of extension Ext (no dot) to Lst under the key "." + Ext, once, and returns the type name.</summary>
        public static string AddIconOfFileExt(string Ext, ImageList Lst)
        {
            Image icon;
            string name = ShellInfo("file." + Ext, true, out icon);
            if (!Lst.Images.ContainsKey("." + Ext))
                Lst.Images.Add("." + Ext, icon);
            return name;
        }

        /// <summary>The type name of a file, as the shell shows it.</summary>
        public static string GetFiletype(string FileName)
        {
            Image icon;
            return ShellInfo(FileName, false, out icon);
        }

        static string ShellInfo(string FileName, bool WithIcon, out Image Icon)
        {
            Icon = null;
            try
            {
                SHFILEINFO info = new SHFILEINFO();
                SHGetFileInfo(FileName, 0x80, ref info, (uint)Marshal.SizeOf(info), SHGFI_TYPENAME | SHGFI_USEFILEATTRIBUTES | (WithIcon ? SHGFI_ICON | SHGFI_SMALLICON : 0));
                if (info.hIcon != IntPtr.Zero)
                {
                    Icon = System.Drawing.Icon.FromHandle(info.hIcon).ToBitmap();
                    DestroyIcon(info.hIcon);
                }
                return info.szTypeName;
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                string ext = Path.GetExtension(FileName).TrimStart('.');
                if (WithIcon)
                {
                    Bitmap page = new Bitmap(16, 16);
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        g.FillRectangle(Brushes.White, 3, 1, 10, 14);
                        g.DrawRectangle(Pens.Gray, 3, 1, 10, 14);
                    }
                    Icon = page;
                }
                return ext == "" ? "File" : ext.ToUpper() + " File";
            }
        }
    }
}
