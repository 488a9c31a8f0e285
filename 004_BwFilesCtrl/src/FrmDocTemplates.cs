/*
 * Shows the files of one document-server folder in a list and records the one the user picks.
 * InitTemplates logs in, reads the folder's files, logs out and fills the list, tagging each row
 * with its file record; until it has run the list is empty. Choose, run by OK or a double click,
 * copies the selected row's id and name into the public fields and closes the form. Cancel closes
 * it and leaves those fields at their start values.
 */
using System.Drawing;
using System.Windows.Forms;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;

namespace BwFilesCtrl
{
    /// <summary>
    /// Lists the files of the project's online templates folder to pick one from. _selectedFileId
    /// stays -1 unless a file is chosen (OK or double click).
    /// </summary>
    public class FrmDocTemplates : Form
    {
        public int _selectedFileId = -1;
        /// <summary>
        /// Set by InitTemplates to the folder it was asked for, even when the read fails or no file
        /// is chosen.
        /// </summary>
        public int _selectedFolderId = -1;
        public string _selectedFileName = "";
        private Label lblInfo = new Label();
        private ListView lvTemplates = new ListView();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public FrmDocTemplates()
        {
            Text = "Project templates";
            lblInfo.SetBounds(12, 9, 420, 32);
            lvTemplates.SetBounds(12, 44, 420, 240);
            lvTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvTemplates.View = View.Details;
            lvTemplates.FullRowSelect = true;
            lvTemplates.MultiSelect = false;
            lvTemplates.Columns.Add("Template", 250);
            lvTemplates.Columns.Add("Version", 60);
            lvTemplates.Columns.Add("Updated", 100);
            lvTemplates.DoubleClick += delegate { Choose(); };
            btnOk.SetBounds(276, 292, 75, 23);
            btnOk.Text = "OK";
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Click += delegate { Choose(); };
            btnCancel.SetBounds(357, 292, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lblInfo, lvTemplates, btnOk, btnCancel });
            ClientSize = new Size(444, 327);
        }

        private void Choose()
        {
            // With no row selected, OK or a double click does nothing and the dialog stays open.
            if (lvTemplates.SelectedItems.Count == 0) return;
            // Every row's Tag is the FileVW that InitTemplates stored, so this cast matches each
            // item.
            FileVW f = (FileVW)lvTemplates.SelectedItems[0].Tag;
            _selectedFileId = f.id;
            _selectedFileName = f.name;
            Close();
        }

        /// <summary>
        /// Reads the files of folder TemplatesDirId from the document server; the new document
        /// will go to LocalRoot\NodePath.
        /// </summary>
        public void InitTemplates(string UserName, string Password, string ProjectNumber, string ProjectName, int TemplatesDirId, string NodePath, string LocalRoot)
        {
            _selectedFolderId = TemplatesDirId;
            // The project goes on the first line and the target path on the second, e.g. "P1 Name"
            // and then "C:\Root\A\B".
            lblInfo.Text = ProjectNumber + " " + ProjectName + "\r\n" + LocalRoot + "\\" + NodePath;
            ValneTixBLL bll = new ValneTixBLL(ValneTixBLL.EndPoint);
            string status = "";
            // A failed login, or a null file array below, leaves the list empty while the label
            // still shows the path.
            if (!bll.Login(UserName, Password, ref status)) return;
            FileVW[] files = bll.GetFilesFromDirectory(ProjectNumber, TemplatesDirId, false, ref status);
            bll.Logout();
            if (files == null) return;
            foreach (FileVW f in files)
            {
                ListViewItem lvi = new ListViewItem(new string[] { f.name, f.version.ToString(), f.lastUpdated.ToShortDateString() });
                lvi.Tag = f;
                lvTemplates.Items.Add(lvi);
            }
        }
    }
}
