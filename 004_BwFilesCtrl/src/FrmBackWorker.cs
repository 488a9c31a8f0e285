using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BwWrapper;

namespace BwFilesCtrl
{
    /// <summary>
    /// Progress window of the Excel report of the file list: XlsClass writes the rows on a
    /// background worker, then the report opens in its program and the window closes. When it
    /// cannot be opened the window stays, showing where the report is.
    /// </summary>
    public class FrmBackWorker : Form
    {
        private Label lblInfo = new Label();
        private ProgressBar progressBar = new ProgressBar();
        private BackgroundWorker bg = new BackgroundWorker();
        private string reportFile = "";

        public FrmBackWorker()
        {
            Text = "Excel report";
            lblInfo.SetBounds(12, 9, 360, 32);
            progressBar.SetBounds(12, 44, 360, 20);
            Controls.Add(lblInfo);
            Controls.Add(progressBar);
            ClientSize = new Size(384, 76);
            bg.WorkerReportsProgress = true;
            bg.ProgressChanged += delegate (object s, ProgressChangedEventArgs e) { progressBar.Value = e.ProgressPercentage; };
            bg.RunWorkerCompleted += bg_RunWorkerCompleted;
        }

        /// <summary>
        /// Columns and Rows are detached copies of the grid's, cell i of a row under column i. The
        /// visible columns but those of images go to the report, named by their header; the sheet
        /// is named after NodeText.
        /// </summary>
        public void DoRunnerGrid(List<DataGridViewColumn> Columns, List<DataGridViewRow> Rows, List<BwFileHelper> Files, string UserName, string Password, string NodeText, string BwPath, bool IncludeImages)
        {
            DataTable table = new DataTable(NodeText);
            List<int> used = new List<int>();
            for (int i = 0; i < Columns.Count; i++)
            {
                DataGridViewColumn col = Columns[i];
                if (!col.Visible || col is DataGridViewImageColumn || (col.ValueType != null && typeof(Image).IsAssignableFrom(col.ValueType))) continue;
                table.Columns.Add(col.DataPropertyName != "" ? col.DataPropertyName : col.Name).Caption = col.HeaderText;
                used.Add(i);
            }
            foreach (DataGridViewRow row in Rows)
            {
                DataRow dr = table.NewRow();
                for (int c = 0; c < used.Count; c++)
                    dr[c] = row.Cells[used[c]].Value == null ? "" : row.Cells[used[c]].Value.ToString();
                table.Rows.Add(dr);
            }
            lblInfo.Text = BwPath;
            XlsClass xls = new XlsClass();
            xls.prg += delegate (object s, XlsClass.ProgressEventArgs e) { bg.ReportProgress(e.prgValue); };
            bg.DoWork += delegate (object s, DoWorkEventArgs e) { e.Result = xls.CreateExelDoc(table, Files, UserName, Password, IncludeImages); };
            bg.RunWorkerAsync();
        }

        private void bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                lblInfo.Text = e.Error.Message;
                return;
            }
            reportFile = (string)e.Result;
            lblInfo.Text = reportFile;
            try
            {
                System.Diagnostics.Process.Start(reportFile);
                Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
