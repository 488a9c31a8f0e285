/*
 * A dialog that lists duplicated file names with their row counts. The caller fills it through
 * Additem, may relabel it through SetLanguage, shows it, and then reads isCancelled. Both buttons
 * only set isCancelled and hide the form. Closing it by the title bar leaves isCancelled at its
 * initial true.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Bw_Common;

namespace BwFilesCtrl
{
    /// <summary>
    /// Lists the file names that stand on more than one sheet row, with their count; those rows
    /// are not paired. isCancelled stays true unless the user goes on with OK.
    /// </summary>
    public class FrmExcelDoubleValues : Form
    {
        /// <summary>
        /// Starts true, so any way of leaving the form other than the Continue button counts as
        /// cancel.
        /// </summary>
        public bool isCancelled = true;
        public ArrayList UserLng = new ArrayList();
        private Label lblInfo = new Label();
        private ListView lvDoubles = new ListView();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public FrmExcelDoubleValues()
        {
            lblInfo.SetBounds(12, 9, 360, 30);
            lblInfo.Text = "These file names stand on more than one row in the sheet and are skipped.";
            lvDoubles.SetBounds(12, 42, 360, 200);
            lvDoubles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lvDoubles.View = View.Details;
            lvDoubles.FullRowSelect = true;
            lvDoubles.Columns.Add("File name", 280);
            lvDoubles.Columns.Add("Rows", 60);
            btnOk.SetBounds(216, 250, 75, 23);
            btnOk.Text = "Continue";
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // The two buttons differ only in the flag they set before hiding the form.
            btnOk.Click += delegate { isCancelled = false; Hide(); };
            btnCancel.SetBounds(297, 250, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Click += delegate { isCancelled = true; Hide(); };
            Controls.AddRange(new Control[] { lblInfo, lvDoubles, btnOk, btnCancel });
            ClientSize = new Size(384, 285);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Double values in index";
            // The icon is read from the resources on Load, when the form is first shown, not in
            // the constructor.
            Load += delegate { Icon = Properties.Resources.B2S; };
        }

        public void SetLanguage(string WindowText, ArrayList UserLanguage)
        {
            // An empty WindowText keeps the current title.
            if (WindowText != "") Text = WindowText;
            UserLng = UserLanguage;
            CommonCmd.GetOrSetLanguageValue(lblInfo, "BwExcelDoubleValues", "Information", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnOk, "BwExcelDoubleValues", "ContinueText", UserLng);
            // The Cancel caption comes from the BwExcelPair section, not from BwExcelDoubleValues.
            CommonCmd.GetOrSetLanguageValue(btnCancel, "BwExcelPair", "CancelText", UserLng);
        }

        public void Additem(string FileName, string Count)
        {
            // Count is shown as given, since the form does no counting or sorting itself. Adding
            // the same name twice gives two rows.
            lvDoubles.Items.Add(new ListViewItem(new string[] { FileName, Count }));
        }
    }
}
