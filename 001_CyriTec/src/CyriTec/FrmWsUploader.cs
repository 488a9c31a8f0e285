/*
 * Shows a queue of filenames with a Status column and hands them out one at a time, using the list
 * view's selection as the cursor. A caller adds files, then alternates GetNextFile, which marks
 * the selected row "Uploading" and returns its text, with SetStaus, which marks it "Completed" and
 * selects the next row. IsCancelled is set by the Stop button or by moving past the last row. Once
 * it is set, GetNextFile hides the form and returns an empty string, which ends the queue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bw_Common;
namespace CyriTec
{
    public partial class FrmWsUploader : Form
    {
        /// <summary>
        /// Nothing in this class sets it back to false, so once it is set every later GetNextFile
        /// call returns "".
        /// </summary>
        public bool IsCancelled = false;
        public FrmWsUploader()
        {
            InitializeComponent();
            SetUpSloyferGrid();
        }

        public void SetUpSloyferGrid() 
        {
            var lwFiles = this.lwFiles;
            lwFiles.View = View.Details;
            lwFiles.Columns.Add("Filename", 100, HorizontalAlignment.Left);
            lwFiles.Columns.Add("Status", 100, HorizontalAlignment.Left);
            lwFiles.LabelEdit = false;
            lwFiles.AllowColumnReorder = true;
            lwFiles.CheckBoxes = false;
            lwFiles.FullRowSelect = true;
            lwFiles.GridLines = false;
            lwFiles.HideSelection = false;
        }

        public void AddFiles(List<string> Files)
        {
            foreach (string file in Files)
            {
                var item = new ListViewItem(file);
                // The empty subitem creates SubItems[1], which SetStaus and GetNextFile write the
                // status into.
                item.SubItems.Add("");
                this.lwFiles.Items.Add(item);
            }
            CommonCmd.SizeAllColumns(this.lwFiles);
        }

        public void SetStaus()
        {
            if (this.lwFiles.SelectedItems.Count == 0) return;
            this.lwFiles.SelectedItems[0].SubItems[1].Text = "Completed";
            // Example: with three rows and row 1 selected, row 1 becomes "Completed" and row 2 is
            // selected. After row 2, indx becomes 3, which equals Count, so IsCancelled is set.
            var indx = this.lwFiles.SelectedItems[0].Index;
            this.lwFiles.SelectedItems.Clear();
            indx++;
            if (indx < this.lwFiles.Items.Count) this.lwFiles.Items[indx].Selected = true;
            else IsCancelled = true;
        }

        public string GetNextFile()
        {
            var filename = "";
            if (this.lwFiles.Items.Count == 0)
            {
                this.Hide();
                return "";
            }
            if (IsCancelled)
            {
                this.Hide();
                return "";
            }
            // On the first call nothing is selected, so the queue starts at row 0. Later calls
            // rely on SetStaus having moved the selection.
            if (this.lwFiles.SelectedItems.Count == 0) this.lwFiles.Items[0].Selected = true;
            // Any selection count other than exactly one is treated as the end of the queue.
            if (this.lwFiles.SelectedItems.Count == 1)
            {
                this.lwFiles.SelectedItems[0].EnsureVisible();
                filename = this.lwFiles.SelectedItems[0].Text;
                this.lwFiles.SelectedItems[0].SubItems[1].Text = "Uploading";
            }
            else
            {
                this.Hide();
                filename = "";
            }
            return filename;
        }

        private void FrmWsUploader_Load(object sender, EventArgs e)
        {
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            this.Hide();
            this.IsCancelled = true;
        }
    }
}
