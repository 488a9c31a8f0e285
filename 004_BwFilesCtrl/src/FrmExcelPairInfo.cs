/*
 * A small progress window with no control box: the caller shows it, then calls ShowInfo with each
 * step's text and percent.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BwFilesCtrl
{
    /// <summary>
    /// Modeless progress window of the Excel import: a line of text and the percent done.
    /// </summary>
    public class FrmExcelPairInfo : Form
    {
        private Label lblInfo = new Label();
        private ProgressBar progressBar = new ProgressBar();

        public FrmExcelPairInfo()
        {
            lblInfo.SetBounds(12, 12, 320, 20);
            progressBar.SetBounds(12, 38, 320, 20);
            Controls.Add(lblInfo);
            Controls.Add(progressBar);
            ClientSize = new Size(344, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Excel";
        }

        public void ShowInfo(string Info, int Percent)
        {
            lblInfo.Text = Info;
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, which
            // is 0 to 100 here, so Percent must stay in that range.
            progressBar.Value = Percent;
            // Refresh repaints at once, so the text updates even while the caller keeps the UI
            // thread busy.
            Refresh();
        }
    }
}
