using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Windows.Forms;

namespace BwWrapper
{
    /// <summary>
    /// Reads the virtual files of a drop, such as Outlook attachments: "FileGroupDescriptorW" gives
    /// the names as string[], "FileContents" the contents as MemoryStream[], by index. Without
    /// these formats GetData returns null; contents given other than as a stream (a dragged mail
    /// comes as a storage) throw.
    /// </summary>
    public class OutlookDataObject
    {
        private System.Windows.Forms.IDataObject data;

        [DllImport("ole32.dll")]
        private static extern void ReleaseStgMedium(ref STGMEDIUM pmedium);

        public OutlookDataObject(System.Windows.Forms.IDataObject dataObject)
        {
            data = dataObject;
        }

        public object GetData(string format)
        {
            if (format == "FileGroupDescriptorW") return ReadNames(data.GetData(format) as MemoryStream);
            string[] names = ReadNames(data.GetData("FileGroupDescriptorW") as MemoryStream);
            if (names == null) return null;
            MemoryStream[] contents = new MemoryStream[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // Each item is asked for by its index (lindex), which the managed GetData cannot pass.
                FORMATETC fmt = new FORMATETC();
                fmt.cfFormat = (short)DataFormats.GetFormat("FileContents").Id;
                fmt.dwAspect = DVASPECT.DVASPECT_CONTENT;
                fmt.lindex = i;
                fmt.tymed = TYMED.TYMED_ISTREAM;
                STGMEDIUM medium;
                ((System.Runtime.InteropServices.ComTypes.IDataObject)data).GetData(ref fmt, out medium);
                IStream stream = (IStream)Marshal.GetObjectForIUnknown(medium.unionmember);
                System.Runtime.InteropServices.ComTypes.STATSTG stat;
                stream.Stat(out stat, 1);
                byte[] bytes = new byte[stat.cbSize];
                stream.Read(bytes, bytes.Length, IntPtr.Zero);
                contents[i] = new MemoryStream(bytes);
                ReleaseStgMedium(ref medium);
            }
            return contents;
        }

        /// <summary>
        /// FILEGROUPDESCRIPTORW: a count, then one 592-byte FILEDESCRIPTORW per file whose
        /// cFileName (260 UTF-16 characters) starts at byte 72.
        /// </summary>
        private static string[] ReadNames(MemoryStream descriptor)
        {
            if (descriptor == null) return null;
            byte[] b = descriptor.ToArray();
            string[] names = new string[BitConverter.ToInt32(b, 0)];
            for (int i = 0; i < names.Length; i++)
            {
                string name = Encoding.Unicode.GetString(b, 4 + i * 592 + 72, 520);
                names[i] = name.Substring(0, name.IndexOf('\0'));
            }
            return names;
        }
    }
}
