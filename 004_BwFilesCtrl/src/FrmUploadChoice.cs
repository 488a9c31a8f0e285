using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Bw_Common;

namespace bwTemplatesCtrl
{
    /// <summary>
    /// Asks which files a transfer takes. SelectedCmdIndex: 0 closed or Esc, 1 all files of the
    /// folder, 2 the selected files, 3 Cancel, 4 only place the new files (upload with files
    /// that have no online folder). IncludeNewFiles: with "all", take the files that are new on
    /// the side sent from too.
    /// </summary>
    public class FrmUploadChoice : Form
    {
        public int SelectedCmdIndex = 0;
        public bool IncludeNewFiles = true;
        private ArrayList UserLng = new ArrayList();
        private Label lblInfo = new Label();
        private Button btnAll = new Button();
        private CheckBox chkIncludeNewFiles = new CheckBox();
        private Button btnSelected = new Button();
        private Button btnPlaceOnly = new Button();
        private Button btnCancel = new Button();

        public FrmUploadChoice()
        {
            lblInfo.SetBounds(12, 9, 300, 32);
            btnAll.SetBounds(12, 46, 300, 26);
            chkIncludeNewFiles.SetBounds(24, 76, 288, 20);
            chkIncludeNewFiles.Checked = true;
            btnSelected.SetBounds(12, 102, 300, 26);
            btnPlaceOnly.SetBounds(12, 134, 300, 26);
            btnPlaceOnly.Visible = false;
            btnCancel.SetBounds(237, 170, 75, 23);
            btnCancel.Text = "Cancel";
            btnAll.Click += delegate { Choose(1); };
            btnSelected.Click += delegate { Choose(2); };
            btnCancel.Click += delegate { Choose(3); };
            btnPlaceOnly.Click += delegate { Choose(4); };
            KeyPreview = true;
            KeyDown += delegate (object s, KeyEventArgs e) { if (e.KeyCode == Keys.Escape) Close(); };
            Controls.AddRange(new Control[] { lblInfo, btnAll, chkIncludeNewFiles, btnSelected, btnPlaceOnly, btnCancel });
            ClientSize = new Size(324, 205);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        private void Choose(int Index)
        {
            SelectedCmdIndex = Index;
            IncludeNewFiles = chkIncludeNewFiles.Checked;
            Close();
        }

        /// <summary>
        /// isUpload and Linked (files without an online folder among them) show the place-only
        /// choice.
        /// </summary>
        public void SetLanguage(string WindowText, ArrayList UserLanguage, bool isUpload, bool Linked)
        {
            if (WindowText != "") Text = WindowText;
            UserLng = UserLanguage;
            CommonCmd.GetOrSetLanguageValue(btnCancel, "BwCommon", "btnCancel", UserLng);
            btnPlaceOnly.Text = CommonCmd.GetLanguageValue("Only place the new files in Valnetix", "BwUploadChoice", "PlaceOnly", UserLng);
            btnPlaceOnly.Visible = isUpload && Linked;
        }

        /// <summary>
        /// The counts of the selected files, of all the folder's files and of its new files go
        /// into the texts; a choice without files is disabled.
        /// </summary>
        public void SetButtonState(int Selected, int All, int NewFiles, string NodePath)
        {
            lblInfo.Text = CommonCmd.GetLanguageValue("Folder: [?]", "BwUploadChoice", "Folder", UserLng).Replace("[?]", NodePath);
            btnAll.Text = CommonCmd.GetLanguageValue("All files [?]", "BwUploadChoice", "AllFiles", UserLng).Replace("[?]", "<" + All + ">");
            chkIncludeNewFiles.Text = CommonCmd.GetLanguageValue("Include new files [?]", "BwUploadChoice", "IncludeNewFiles", UserLng).Replace("[?]", "<" + NewFiles + ">");
            btnSelected.Text = CommonCmd.GetLanguageValue("Selected files [?]", "BwUploadChoice", "SelectedFiles", UserLng).Replace("[?]", "<" + Selected + ">");
            btnAll.Enabled = All > 0;
            chkIncludeNewFiles.Enabled = NewFiles > 0;
            btnSelected.Enabled = Selected > 0;
        }
    }
}
