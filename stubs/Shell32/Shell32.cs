// Stands in for the Windows Shell COM library (Shell.Application, Interop.Shell32): the members 004 calls,
// in managed code, with the file's own data as the detail columns (name, size, type, dates, attributes).
using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace Shell32
{
    public interface FolderItem
    {
    }

    public interface FolderItem2 : FolderItem
    {
    }

    public interface FolderItems : IEnumerable
    {
    }

    public interface Folder
    {
        FolderItem ParseName(string bName);
        string GetDetailsOf(object vItem, int iColumn);
        FolderItems Items();
    }

    public interface IShellDispatch6
    {
        Folder NameSpace(object vDir);
    }

    public interface Shell : IShellDispatch6
    {
    }

    public class ShellClass : Shell
    {
        public Folder NameSpace(object vDir)
        {
            // An int such as a special-folder constant becomes a path like "5" here and gives
            // null. The Windows shell maps those constants to folders.
            DirectoryInfo dir = new DirectoryInfo(vDir.ToString());
            return dir.Exists ? new DirFolder(dir) : null;
        }
    }

    class Item : FolderItem2
    {
        public FileSystemInfo Info;
        public Item(FileSystemInfo info) { Info = info; }
    }

    class ItemList : FolderItems
    {
        public FileSystemInfo[] Infos;
        public IEnumerator GetEnumerator() { return Infos.Select(i => new Item(i)).GetEnumerator(); }
    }

    class DirFolder : Folder
    {
        // The shell's first detail columns, in its order; the first empty header ends a column scan.
        static readonly string[] Headers = { "Name", "Size", "Item type", "Date modified", "Date created", "Date accessed", "Attributes" };
        readonly DirectoryInfo dir;

        public DirFolder(DirectoryInfo dir) { this.dir = dir; }

        public FolderItem ParseName(string bName)
        {
            FileSystemInfo info = dir.GetFileSystemInfos(bName).FirstOrDefault();
            return info == null ? null : new Item(info);
        }

        public FolderItems Items() { return new ItemList { Infos = dir.GetFileSystemInfos() }; }

        public string GetDetailsOf(object vItem, int iColumn)
        {
            // Only these seven columns exist. Any other index gives "", whereas the Windows shell
            // has many more detail columns.
            if (iColumn < 0 || iColumn >= Headers.Length) return "";
            if (vItem == null) return Headers[iColumn];
            FileSystemInfo i = ((Item)vItem).Info;
            FileInfo f = i as FileInfo;
            switch (iColumn)
            {
                case 0: return i.Name;
                case 1: return f == null ? "" : ((f.Length + 1023) / 1024).ToString("N0") + " KB";
                case 2: return f == null ? "File folder" : (f.Extension == "" ? "File" : f.Extension.Substring(1).ToUpper() + " File");
                case 3: return i.LastWriteTime.ToString("g");
                case 4: return i.CreationTime.ToString("g");
                case 5: return i.LastAccessTime.ToString("g");
                default: return ((i.Attributes & FileAttributes.ReadOnly) != 0 ? "R" : "") + ((i.Attributes & FileAttributes.Hidden) != 0 ? "H" : "") + ((i.Attributes & FileAttributes.Archive) != 0 ? "A" : "");
            }
        }
    }
}
