using System;
using System.Drawing;
using System.Windows.Forms;

namespace BwProjectCtrl
{
    /// <summary>
    /// Progress window of the folder walks: a status line, the folder in work and a bar.
    /// </summary>
    public class FrmProgres : Form
    {
        private Label lblStatus = new Label();
        private Label lblName = new Label();
        private ProgressBar progressBar1 = new ProgressBar();

        public FrmProgres()
        {
            lblStatus.SetBounds(12, 9, 400, 18);
            lblName.SetBounds(12, 30, 400, 18);
            progressBar1.SetBounds(12, 54, 400, 18);
            ClientSize = new Size(424, 84);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Controls.AddRange(new Control[] { lblStatus, lblName, progressBar1 });
        }

        /// <summary>
        /// A null status keeps the last status line; the bar shows cnt of len when len is above 0.
        /// </summary>
        public void DoStatus(string status, string name, int cnt, int len)
        {
            if (status != null)
                lblStatus.Text = status;
            lblName.Text = name;
            if (len > 0)
                progressBar1.Value = Math.Min(100, cnt * 100 / len);
            Refresh();
        }
    }
}
