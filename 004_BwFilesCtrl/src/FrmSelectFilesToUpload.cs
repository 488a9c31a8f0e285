/*
 * A checklist of files to upload. SetLanguage relabels the form, and SetFilesInGrid fills the list
 * with every row checked and that row's BwFileHelper in its Tag. The Upload button copies the
 * helpers of the checked rows into FilesToUpload and closes the form. Cancel and the title bar
 * close it without adding anything. SetLanguage should run before SetFilesInGrid, because the info
 * line is built from the stored UserLng.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Bw_Common;
using BwWrapper;

namespace bwTemplatesCtrl
{
    /// <summary>
    /// Lists the files to upload, all checked; Upload leaves the checked ones in FilesToUpload,
    /// a new list. Cancel or closing leaves it empty.
    /// </summary>
    public class FrmSelectFilesToUpload : Form
    {
        /// <summary>
        /// Only the Upload handler adds to this list, in the order of the checked items; the caller
        /// reads it after the form closes.
        /// </summary>
        public List<BwFileHelper> FilesToUpload = new List<BwFileHelper>();
        private ArrayList UserLng = new ArrayList();
        private Label lblInfo = new Label();
        private ListView lvFiles = new ListView();
        private Button btnUpload = new Button();
        private Button btnCancel = new Button();

        public FrmSelectFilesToUpload()
        {
            lblInfo.SetBounds(12, 9, 520, 32);
            lvFiles.SetBounds(12, 44, 520, 260);
            lvFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvFiles.View = View.Details;
            lvFiles.CheckBoxes = true;
            lvFiles.FullRowSelect = true;
            lvFiles.Columns.Add("File", 180);
            lvFiles.Columns.Add("Local folder", 180);
            lvFiles.Columns.Add("Valnetix folder", 150);
            btnUpload.SetBounds(376, 312, 75, 23);
            btnUpload.Text = "Upload";
            btnUpload.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnUpload.Click += delegate
            {
                foreach (ListViewItem lvi in lvFiles.CheckedItems)
                    FilesToUpload.Add((BwFileHelper)lvi.Tag);
                Close();
            };
            btnCancel.SetBounds(457, 312, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lblInfo, lvFiles, btnUpload, btnCancel });
            ClientSize = new Size(544, 347);
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void SetLanguage(string WindowText, ArrayList UserLanguage)
        {
            if (WindowText != "") Text = WindowText;
            UserLng = UserLanguage;
            // Unlike the Cancel line, this assigns the returned text directly instead of letting
            // the helper set the control.
            btnUpload.Text = CommonCmd.GetLanguageValue("Upload", "BwFilesToUpload", "btnUpload", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnCancel, "BwCommon", "btnCancel", UserLng);
        }

        /// <summary>
        /// ToNode: the files go to the node NodeText; otherwise each to its own online folder.
        /// Filtered is the count of files left out before (equal or newer online).
        /// </summary>
        public void SetFilesInGrid(List<BwFileHelper> Files, ProjectNodeTag Node, string NodeText, int Filtered, bool ToNode)
        {
            // The [?] placeholder becomes the count in angle brackets. With the text shown here, a
            // Filtered of 3 gives "<3> file(s) filtered out".
            lblInfo.Text = Node.ProjectNumber + " " + Node.Name + "\r\n" + CommonCmd.GetLanguageValue("[?] file(s) filtered out", "BwFilesToUpload", "Filtered", UserLng).Replace("[?]", "<" + Filtered + ">");
            foreach (BwFileHelper f in Files)
            {
                // The local folder column prefers LocalfilepathConfirmed when it is not empty. The
                // third column shows NodeText on every row when ToNode is set, and otherwise each
                // file's own filepath.
                ListViewItem lvi = new ListViewItem(new string[] { f.fileName, f.LocalfilepathConfirmed != "" ? f.LocalfilepathConfirmed : f.localfilepath, ToNode ? NodeText : f.filepath });
                lvi.Tag = f;
                lvi.Checked = true;
                lvFiles.Items.Add(lvi);
            }
        }
    }
}
