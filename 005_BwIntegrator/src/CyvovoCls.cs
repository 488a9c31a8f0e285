using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BwFilesCtrl;

namespace BwIntegrator
{
    /// <summary>
    /// Pack&amp;Go file finder. A road or terrain model is the set of model files of one type in one folder:
    /// one row of lvPandG (group 0 road models, 1 terrain models) whose Tag lists all its files. Files of the
    /// chosen types (lvPredefFiles rows, ".EXT") are rows of their own in group 2.
    /// </summary>
    public static class CyvovoCls
    {
        private class FileType
        {
            public string Ext, Desc, Bsii;
            public Color Color;
            public int Group;

            public FileType(string ext, string desc, string bsii, Color color, int group)
            {
                Ext = ext; Desc = desc; Bsii = bsii; Color = color; Group = group;
            }
        }

        // Model file types: extension, description, short type code, row colour, lvPandG group.
        private static readonly FileType[] KnownTypes =
        {
            new FileType(".kof", "Vegmodell (KOF)", "KOF", Color.DarkBlue, 0),
            new FileType(".ifc", "Vegmodell (IFC)", "IFC", Color.DarkBlue, 0),
            new FileType(".sos", "Terrengmodell (SOSI)", "SOSI", Color.DarkGreen, 1),
            new FileType(".tin", "Terrengmodell (TIN)", "TIN", Color.DarkGreen, 1),
            new FileType(".dem", "Terrengmodell (DEM)", "DEM", Color.DarkGreen, 1),
        };

        private static FileType GetKnownType(string Ext)
        {
            foreach (FileType ft in KnownTypes)
            {
                if (ft.Ext.Equals(Ext, StringComparison.CurrentCultureIgnoreCase)) return ft;
            }
            return null;
        }

        public static bool IsCyvovoKnownFiletype(string Ext, ref string Desc, ref string Bsii, ref Color TypeColor)
        {
            FileType ft = GetKnownType(Ext);
            if (ft == null) return false;
            Desc = ft.Desc;
            Bsii = ft.Bsii;
            TypeColor = ft.Color;
            return true;
        }

        public static bool IsFileInList(ListView Lv, string FileName)
        {
            foreach (ListViewItem lvItem in Lv.Items)
            {
                ArrayList files = lvItem.Tag as ArrayList;
                if (files == null) continue;
                foreach (string f in files)
                {
                    if (f.Equals(FileName, StringComparison.CurrentCultureIgnoreCase)) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When fInfo is a model file, adds its model: every file of dInfo with the same extension that is not
        /// listed yet, as one row. NumOfFilesFound grows by the files added.
        /// </summary>
        public static void FilterForFileType(ListView lvPandG, DirectoryInfo dInfo, FileInfo fInfo, ref long NumOfFilesFound)
        {
            FileType ft = GetKnownType(fInfo.Extension);
            if (ft == null) return;
            ArrayList files = new ArrayList();
            long size = 0;
            DateTime newest = DateTime.MinValue;
            foreach (FileInfo f in dInfo.GetFiles())
            {
                if (!f.Extension.Equals(ft.Ext, StringComparison.CurrentCultureIgnoreCase)) continue;
                if (IsFileInList(lvPandG, f.FullName)) continue;
                files.Add(f.FullName);
                size += f.Length;
                if (f.LastWriteTime > newest) newest = f.LastWriteTime;
            }
            if (files.Count == 0) return;
            ListViewItem Item = new ListViewItem("*" + ft.Ext);
            Item.SubItems.Add(ft.Desc);
            Item.SubItems.Add(Math.Floor((double)size / 1024).ToString());
            Item.SubItems.Add(newest.ToString());
            Item.SubItems.Add(dInfo.FullName);
            Item.Checked = true;
            Item.Tag = files;
            Item.ForeColor = ft.Color;
            Item.Group = lvPandG.Groups[ft.Group];
            Item.ImageKey = fInfo.Extension;
            lvPandG.Items.Add(Item);
            NumOfFilesFound += files.Count;
        }

        /// <summary>
        /// Walks Dir and its subfolders: with AutoRoadFilter the models found are added, and every file of a
        /// type listed in lvPredef (not listed yet) gets a row of its own, its icon added to ImgLst once.
        /// </summary>
        public static void loopfiles(string Dir, ListView lvPandG, ListView lvPredef, bool AutoRoadFilter, ref ImageList ImgLst, ref ArrayList FilTypesInList)
        {
            DirectoryInfo dInfo = new DirectoryInfo(Dir);
            long NumOfFilesFound = 0;
            foreach (FileInfo fInfo in dInfo.GetFiles())
            {
                if (IsFileInList(lvPandG, fInfo.FullName)) continue;
                if (AutoRoadFilter) FilterForFileType(lvPandG, dInfo, fInfo, ref NumOfFilesFound);
                if (IsFileInList(lvPandG, fInfo.FullName)) continue;
                bool predef = false;
                foreach (ListViewItem lvItem in lvPredef.Items)
                {
                    if (lvItem.Text.Equals(fInfo.Extension, StringComparison.CurrentCultureIgnoreCase)) { predef = true; break; }
                }
                if (!predef) continue;
                ListViewItem Item = new ListViewItem(fInfo.Name);
                string CyvovoDesc = "";
                string CyvovoBSII = "";
                Color CyvovoColor = Color.Black;
                string fType = ImagelistWrapp.GetFiletype(fInfo.FullName);
                if (IsCyvovoKnownFiletype(fInfo.Extension, ref CyvovoDesc, ref CyvovoBSII, ref CyvovoColor)) fType = CyvovoDesc;
                Item.SubItems.Add(fType);
                Item.SubItems.Add(Math.Floor((double)fInfo.Length / 1024).ToString());
                Item.SubItems.Add(fInfo.LastWriteTime.ToString());
                Item.SubItems.Add(fInfo.DirectoryName);
                Item.Checked = true;
                Item.Tag = new ArrayList { fInfo.FullName };
                Item.Group = lvPandG.Groups[2];
                string Key = fInfo.Extension.Replace(".", "");
                if (!FilTypesInList.Contains(Key))
                {
                    ImagelistWrapp.AddIconOfFileExt(Key, ImgLst);
                    FilTypesInList.Add(Key);
                }
                Item.ImageKey = fInfo.Extension;
                lvPandG.Items.Add(Item);
            }
            foreach (DirectoryInfo sub in dInfo.GetDirectories())
            {
                loopfiles(sub.FullName, lvPandG, lvPredef, AutoRoadFilter, ref ImgLst, ref FilTypesInList);
            }
        }
    }
}
