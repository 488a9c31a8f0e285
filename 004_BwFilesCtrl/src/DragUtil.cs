using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace BwFilesCtrl
{
    /// <summary>
    /// Files to the clipboard, and the drop folder of a drag out of the grid: a placeholder file
    /// is dragged, and watchers on the local drives see where the shell creates its copy.
    /// </summary>
    public static class DragUtil
    {
        public static string dragItemTempFileName = "";
        public static object objDragItem = null;
        public static string DraggedPath = "";
        static List<FileSystemWatcher> watchers = new List<FileSystemWatcher>();

        /// <summary>Puts the files on the clipboard as a file list, marked to be moved (Cut) or copied.</summary>
        public static void CopyToClipboard(bool Cut, string[] Files)
        {
            StringCollection list = new StringCollection();
            foreach (string f in Files)
                if (!string.IsNullOrEmpty(f)) list.Add(f);
            DataObject data = new DataObject();
            data.SetFileDropList(list);
            data.SetData("Preferred DropEffect", new MemoryStream(BitConverter.GetBytes((int)(Cut ? DragDropEffects.Move : DragDropEffects.Copy))));
            Clipboard.SetDataObject(data, true);
        }

        public static void CreateDragItemTempFile(string FileName)
        {
            File.WriteAllText(FileName, "");
        }

        /// <summary>Starts watching the fixed drives for the placeholder's copy.</summary>
        public static void StartMonitor()
        {
            DraggedPath = "";
            foreach (DriveInfo d in DriveInfo.GetDrives())
            {
                if (d.DriveType != DriveType.Fixed || !d.IsReady) continue;
                FileSystemWatcher w = new FileSystemWatcher(d.RootDirectory.FullName);
                w.IncludeSubdirectories = true;
                w.NotifyFilter = NotifyFilters.FileName;
                w.Created += Watcher_Created;
                w.EnableRaisingEvents = true;
                watchers.Add(w);
            }
        }

        static void Watcher_Created(object sender, FileSystemEventArgs e)
        {
            if (dragItemTempFileName == "" || !e.Name.EndsWith(Path.GetFileName(dragItemTempFileName), StringComparison.OrdinalIgnoreCase)) return;
            if (string.Equals(e.FullPath, dragItemTempFileName, StringComparison.OrdinalIgnoreCase)) return;
            DraggedPath = Path.GetDirectoryName(e.FullPath);
            try
            {
                File.Delete(e.FullPath);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Stops the watchers and removes the placeholder.</summary>
        public static void ClearDragData()
        {
            foreach (FileSystemWatcher w in watchers)
                w.Dispose();
            watchers.Clear();
            if (dragItemTempFileName != "" && File.Exists(dragItemTempFileName))
                File.Delete(dragItemTempFileName);
            dragItemTempFileName = "";
            objDragItem = null;
            DraggedPath = "";
        }
    }
}
