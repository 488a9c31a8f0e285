using System;
using System.Windows.Forms;

namespace BwWrapper
{
    /// <summary>
    /// Asks for one line of text. SelectedFile holds the text after OK and "" after Cancel.
    /// </summary>
    public class FrmSingleLineInput : Form
    {
        private TextBox txtInput = new TextBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();
        public string SelectedFile = "";

        public FrmSingleLineInput()
        {
            txtInput.SetBounds(12, 12, 296, 20);
            btnOK.SetBounds(152, 44, 75, 23);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(233, 44, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new System.Drawing.Size(320, 79);
            Controls.AddRange(new Control[] { txtInput, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormClosed += delegate
            {
                SelectedFile = DialogResult == DialogResult.OK ? txtInput.Text : "";
            };
        }

        /// <summary>
        /// Puts the starting text into the input line.
        /// </summary>
        public void SetTextInfo(string text)
        {
            txtInput.Text = text;
        }
    }
}
