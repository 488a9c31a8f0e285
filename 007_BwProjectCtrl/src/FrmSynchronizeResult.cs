using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bw_Common;
using BwWrapper;

namespace BwProjectCtrl
{
    /// <summary>
    /// The folder check and synchronize window. Each row is an online folder with its local folder
    /// ProjectDir + tree path ("OK" or "Missing" there). DoCheck runs the sync engine in its check-only
    /// mode (action 1) and counts per folder what would be downloaded, uploaded or is equal;
    /// Synchronize runs it for real (action 0), creating missing local folders first, and checks again.
    /// </summary>
    public class FrmSynchronizeResult : Form
    {
        public ArrayList UserLng = new ArrayList();
        public ProjectNodeTag ProjectTag = null;
        public BwProjects ProjectsCtrl = null;
        public string InitDir = "";
        public string ProjectDir = "";
        public string UserName = "";
        public string Password = "";
        public int Backups = 0;
        public bool KeepBWDateTime = true;
        public bool CheckMD5Hash = true;
        private ListView listView1 = new ListView();
        private Button btnSync = new Button();
        private Button btnClose = new Button();
        private int down, up, equal;

        public FrmSynchronizeResult()
        {
            listView1.SetBounds(12, 12, 660, 300);
            listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.Columns.Add("Folder", 300);
            listView1.Columns.Add("Local", 80);
            listView1.Columns.Add("Download", 90);
            listView1.Columns.Add("Upload", 90);
            listView1.Columns.Add("Equal", 90);
            btnSync.SetBounds(516, 322, 75, 23);
            btnSync.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSync.Text = "Synchronize";
            btnSync.Click += delegate { Synchronize(); };
            btnClose.SetBounds(597, 322, 75, 23);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Text = "Close";
            btnClose.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(684, 357);
            Text = "Synchronize";
            Controls.AddRange(new Control[] { listView1, btnSync, btnClose });
            CancelButton = btnClose;
        }

        public void AddNode(string FullPath, ProjectNodeTag NodeTag, string Status)
        {
            ListViewItem itm = listView1.Items.Add(FullPath);
            // Four empty subitems make sure Run can write columns 1 to 4 of every row.
            itm.SubItems.AddRange(new[] { Status, "", "", "" });
            itm.Tag = NodeTag;
        }

        public void DoCheck()
        {
            Run(1);
        }

        private void Synchronize()
        {
            Cursor = Cursors.WaitCursor;
            Run(0);
            // The check after the real run refreshes each row to show what still differs.
            Run(1);
            Cursor = Cursors.Default;
            ProjectsCtrl.SendSyncDownDone();
        }

        /// <summary>
        /// Project rows hold no files and are passed over.
        /// </summary>
        private void Run(int ActionType)
        {
            BwSyncroniceCls sync = new BwSyncroniceCls();
            sync._valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string ret = "";
            sync._valnetix.Login(UserName, Password, ref ret);
            sync.prg += Progress;
            foreach (ListViewItem itm in listView1.Items)
            {
                ProjectNodeTag tag = itm.Tag as ProjectNodeTag;
                // Every row needs a ProjectNodeTag from AddNode. A row with another Tag gives null
                // here and throws.
                if (tag.IsProject)
                    continue;
                // No separator is inserted, so ProjectDir must end with one or the tree path must
                // start with one.
                string local = ProjectDir + itm.Text;
                // Only the real run creates the folder. A check leaves the disk as it is, so a
                // missing folder shows as Missing.
                if (ActionType == 0)
                    Directory.CreateDirectory(local);
                // Progress increments these through sync.prg while DoSynkFoldersNew runs, so they
                // are zeroed for each row.
                down = up = equal = 0;
                long online = sync.TotalBWFilesScanned;
                sync.DoSynkFoldersNew(tag.ProjectNumber, tag.Id, null, local, ActionType, CheckMD5Hash, false, Backups, false,
                    KeepBWDateTime, false, "", CommonCmd.ReadSyncFilesFilter(), itm.Text, false, new Dictionary<string, string>(),
                    false, new BackgroundWorker(), 0);
                bool exists = Directory.Exists(local);
                if (!exists)
                    down = (int)(sync.TotalBWFilesScanned - online);
                itm.SubItems[1].Text = exists ? "OK" : "Missing";
                itm.SubItems[2].Text = down.ToString();
                itm.SubItems[3].Text = up.ToString();
                itm.SubItems[4].Text = equal.ToString();
                listView1.Refresh();
            }
            sync._valnetix.Logout();
        }

        private void Progress(object sender, BwSyncroniceCls.ProgressEventArgs e)
        {
            // Download and Upload must match exactly, while Equal may appear anywhere in the type.
            // Other types are not counted.
            if (e._type == "Download")
                down++;
            else if (e._type == "Upload")
                up++;
            else if (e._type.Contains("Equal"))
                equal++;
        }
    }
}
