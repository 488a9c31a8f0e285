/*
 * A name prompt used both to create a document from a template and to rename a file. The
 * constructor shows the source name and proposes its base name. SetLanguage relabels the form, and
 * SetLanguageForRename then swaps the two labels for the rename wording. OK checks the trimmed
 * name and only then sets NewName and the open flag and closes the form. Cancel, Esc and the title
 * bar leave NewName empty. SetLanguageForRename uses the UserLng stored by SetLanguage, so it must
 * run after it.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bw_Common;

namespace BwFilesCtrl
{
    /// <summary>
    /// Asks the name of a new document made from a template, or the new name of a file. NewName
    /// is the name typed, without extension (the caller keeps the source's), or "" when
    /// cancelled; _checkOpenInStandard asks to open a new document afterwards.
    /// </summary>
    public class NewDocFrm : Form
    {
        /// <summary>
        /// Stays empty unless OK accepted a name, which is how the caller tells cancel from accept.
        /// </summary>
        public string NewName = "";
        public bool _checkOpenInStandard = false;
        private ArrayList UserLng = new ArrayList();
        private Label lblSource = new Label();
        private TextBox txtSource = new TextBox();
        private Label lblName = new Label();
        private TextBox txtName = new TextBox();
        private Label lblFolder = new Label();
        private CheckBox chkOpen = new CheckBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public NewDocFrm(string Title, string SourceLabel, string NameLabel, bool IsNew, FileInfo Source, string Folder)
        {
            Text = Title;
            lblSource.SetBounds(12, 12, 100, 20);
            lblSource.Text = SourceLabel;
            txtSource.SetBounds(115, 9, 257, 20);
            txtSource.ReadOnly = true;
            // Source must not be null. Its Name includes the extension, while the editable name
            // below does not.
            txtSource.Text = Source.Name;
            lblName.SetBounds(12, 40, 100, 20);
            lblName.Text = NameLabel;
            txtName.SetBounds(115, 37, 257, 20);
            // For example, a Source of report.docx proposes report.
            txtName.Text = Path.GetFileNameWithoutExtension(Source.Name);
            lblFolder.SetBounds(12, 64, 360, 20);
            lblFolder.Text = Folder;
            chkOpen.SetBounds(12, 88, 360, 20);
            chkOpen.Text = "Open the document";
            // The box is hidden for renames, so opening does not apply to them.
            chkOpen.Visible = IsNew;
            btnOk.SetBounds(216, 116, 75, 23);
            btnOk.Text = "OK";
            btnOk.Click += delegate
            {
                string name = txtName.Text.Trim();
                // An empty name, or one holding a character from Path.GetInvalidFileNameChars such
                // as a/b, keeps the dialog open without any message.
                if (name == "" || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0) return;
                NewName = name;
                // Checking Visible as well means a hidden box that is still checked never asks for
                // opening.
                _checkOpenInStandard = chkOpen.Visible && chkOpen.Checked;
                Close();
            };
            btnCancel.SetBounds(297, 116, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lblSource, txtSource, lblName, txtName, lblFolder, chkOpen, btnOk, btnCancel });
            // Enter runs the OK check and Esc triggers Cancel.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(384, 151);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
        }

        public void SetLanguage(string WindowText, ArrayList UserLanguage)
        {
            if (WindowText != "") Text = WindowText;
            UserLng = UserLanguage;
            CommonCmd.GetOrSetLanguageValue(lblSource, "BwNewFiles", "TemplateName", UserLng);
            CommonCmd.GetOrSetLanguageValue(lblName, "BwNewFiles", "FileName", UserLng);
            CommonCmd.GetOrSetLanguageValue(chkOpen, "BwNewFiles", "OpenInStandard", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnOk, "BwCommon", "btnOK", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnCancel, "BwCommon", "btnCancel", UserLng);
        }

        public void SetLanguageForRename()
        {
            // Only the two labels change; the title and the buttons keep what SetLanguage set.
            CommonCmd.GetOrSetLanguageValue(lblSource, "BwNewFiles", "OriginalName", UserLng);
            CommonCmd.GetOrSetLanguageValue(lblName, "BwNewFiles", "NewName", UserLng);
        }
    }
}
