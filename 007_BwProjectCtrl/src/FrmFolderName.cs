using System.Drawing;
using System.Windows.Forms;

namespace BwProjectCtrl
{
    /// <summary>
    /// Asks for a folder name. FolderName holds the trimmed name after OK and "" after Cancel.
    /// </summary>
    public class FrmFolderName : Form
    {
        private Label lblInfo = new Label();
        private TextBox txtName = new TextBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();
        public string FolderName = "";

        public FrmFolderName()
        {
            lblInfo.SetBounds(12, 9, 296, 18);
            lblInfo.Text = "Folder name:";
            txtName.SetBounds(12, 30, 296, 20);
            btnOK.SetBounds(152, 62, 75, 23);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(233, 62, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(320, 97);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Controls.AddRange(new Control[] { lblInfo, txtName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormClosed += delegate
            {
                FolderName = DialogResult == DialogResult.OK ? txtName.Text.Trim() : "";
            };
        }

        /// <summary>
        /// The callers pass "" for texts without a translation; those keep the English defaults.
        /// </summary>
        public void SetLanguage(string Title, string Info, string Ok, string Cancel)
        {
            Text = Title;
            if (Info != "")
                lblInfo.Text = Info;
            if (Ok != "")
                btnOK.Text = Ok;
            if (Cancel != "")
                btnCancel.Text = Cancel;
        }

        public void DisplayOldName(string OldName)
        {
            txtName.Text = OldName;
        }
    }
}
