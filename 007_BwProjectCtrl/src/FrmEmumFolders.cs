using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bw_Common;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;

namespace BwProjectCtrl
{
    /// <summary>
    /// Walks a folder tree below ActivPrNode and shows where it is. DoFolderShare creates online the local
    /// subfolders of the node; DoSearchFiles lists every file of the online subtree with its counts.
    /// A project node stands for its top folder.
    /// </summary>
    public class FrmEmumFolders : Form
    {
        public ProjectNodeTag ActivPrNode = null;
        public string BwPathSelected = "";
        public string _username = "";
        public string _password = "";
        public List<BwFileHelper> AllFilesHelper = new List<BwFileHelper>();
        public ArrayList EmptyBwFolders = new ArrayList();
        public string StrTotalFolders = "0";
        public string StrTotalFiles = "0";
        public string StrTotalFileSize = "0";
        private Label lblInfo = new Label();
        private Label lblFolder = new Label();
        private ValneTixBLL _valnetix;
        private int folders = 0;
        private long size = 0;

        public FrmEmumFolders()
        {
            lblInfo.SetBounds(12, 9, 460, 18);
            lblFolder.SetBounds(12, 30, 460, 18);
            ClientSize = new Size(484, 60);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.AddRange(new Control[] { lblInfo, lblFolder });
        }

        public void SetLanguage(string WindowText, ArrayList UserLng)
        {
            Text = WindowText;
            lblInfo.Text = WindowText;
        }

        private DirVW StartFolder(ref string path)
        {
            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string ret = "";
            _valnetix.Login(_username, _password, ref ret);
            if (!ActivPrNode.IsProject)
                return _valnetix.GetDirectory(ActivPrNode.ProjectNumber, ActivPrNode.Id);
            DirVW top = _valnetix.GetTopDirectory(ActivPrNode.ProjectNumber);
            if (top == null || top.id == 0)
                top = _valnetix.GetTopDirFromOldDb(ActivPrNode.ProjectNumber);
            if (top != null)
                path = path + "\\" + top.title;
            return top;
        }

        private void ShowFolder(string path)
        {
            lblFolder.Text = path;
            lblFolder.Refresh();
        }

        /// <summary>
        /// The local folder is the node's linked LocalPath, else the project catalog plus the tree path.
        /// Folders that exist online under the same name (any case) are reused.
        /// </summary>
        public void DoFolderShare()
        {
            string local = ActivPrNode.LocalPath ?? CommonCmd.GetLocalProjectCatalog("ValnetixProjects", ActivPrNode, "") + "\\" + BwPathSelected;
            string path = BwPathSelected;
            Show();
            DirVW dir = StartFolder(ref path);
            if (ActivPrNode.IsProject && dir != null)
                local = local + "\\" + dir.title;
            if (dir != null && dir.id != 0 && Directory.Exists(local))
                ShareFolder(dir, local, path);
            _valnetix.Logout();
            Close();
        }

        private void ShareFolder(DirVW parent, string local, string path)
        {
            DirVW[] online = _valnetix.GetSubDirectories(ActivPrNode.ProjectNumber, parent.id);
            foreach (DirectoryInfo di in new DirectoryInfo(local).GetDirectories())
            {
                ShowFolder(path + "\\" + di.Name);
                DirVW d = online.FirstOrDefault(o => o.title.Equals(di.Name, StringComparison.CurrentCultureIgnoreCase));
                if (d == null)
                    d = _valnetix.MakeFileDirectory(ActivPrNode.ProjectNumber, new DirVW { title = di.Name, parentHierarchyNode = parent.id });
                if (d != null)
                    ShareFolder(d, di.FullName, path + "\\" + di.Name);
            }
        }

        /// <summary>
        /// Counts the start folder and every folder below it; the size is the sum of the files in Kb.
        /// </summary>
        public void DoSearchFiles()
        {
            string path = BwPathSelected;
            Show();
            DirVW dir = StartFolder(ref path);
            if (dir != null && dir.id != 0)
                SearchFolder(dir, path);
            _valnetix.Logout();
            StrTotalFolders = folders.ToString();
            StrTotalFiles = AllFilesHelper.Count.ToString();
            StrTotalFileSize = (size / 1024).ToString() + " Kb";
            Hide();
        }

        private void SearchFolder(DirVW dir, string path)
        {
            folders++;
            ShowFolder(path);
            string status = "";
            FileVW[] files = _valnetix.GetFilesFromDirectory(ActivPrNode.ProjectNumber, dir.id, false, ref status);
            if (files.Length == 0)
                EmptyBwFolders.Add(path);
            foreach (FileVW f in files)
            {
                BwFileHelper h = new BwFileHelper();
                new BwMetods().FillMetaStructure(ref h, f);
                h.projectnumber = ActivPrNode.ProjectNumber;
                h.projectname = ActivPrNode.Name;
                h.folderid = dir.id;
                h.foldername = dir.title;
                h.filepath = path;
                size += f.size;
                AllFilesHelper.Add(h);
            }
            foreach (DirVW d in _valnetix.GetSubDirectories(ActivPrNode.ProjectNumber, dir.id))
                SearchFolder(d, path + "\\" + d.title);
        }
    }
}
