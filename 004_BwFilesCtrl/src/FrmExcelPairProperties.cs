/*
 * Lets the user pair columns of an Excel sheet with database fields for one project, and hands the
 * chosen pairs back through public fields. dBfields, ProjectNumber and the language table need to
 * be in place, and SetupGridData run, before the form loads. SetupGridData lists the pairable
 * fields in LwBW and records which one holds the file name. On Load the form builds the list
 * columns and reloads saved pairs for the project from a text file into LwSync. Opening a workbook
 * goes through a preview form that picks the header row, after which the header cells fill
 * LwExcel. The arrow buttons, dragging and the Delete key edit LwSync, and OK turns its rows into
 * SelectedFields before hiding the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Bw_Common;
using BwWrapper;
using System.Linq;
using System.Data.SqlClient;
using System.IO;
using System.Diagnostics;
using BwFilesCtrl.Properties;


namespace BwFilesCtrl
{
	/// <summary>
	/// All editing state lives in the three list views, and the public fields carry input and
	/// output. OK and Cancel hide the form instead of closing it, so those fields stay readable
	/// afterwards.
	/// </summary>
	public class FrmExcelPairProperties : System.Windows.Forms.Form
	{

        /// <summary>
        /// Field definitions to offer; SetupGridData enumerates it, so it must be set first.
        /// </summary>
        public List<BwWrapper.BwDbFields> dBfields;
        public string ProjectName = "";
        public string ProjectNumber = "";
        /// <summary>
        /// Excel column text that OK found paired with the file name field; left unchanged when no
        /// row pairs with it.
        /// </summary>
        public string FileNameIdInExcel = "";
        public int FileNameLocation = -1;
        /// <summary>
        /// Display name (FieldName, not FieldId) of the field whose id is Filename or Name, set by
        /// SetupGridData. OK refuses to finish while it is empty, and rows paired with it are shown
        /// checked and red.
        /// </summary>
        private string FileNameId = "";
        /// <summary>
        /// Language table handed to each CommonCmd lookup; SetLanguage replaces it, so that should
        /// happen before Load builds the column headers.
        /// </summary>
        public ArrayList UserLng = new ArrayList();
        public string SelectedExcelFile = "";
        /// <summary>
        /// Result of OK: Excel column text mapped to "display name|field id".
        /// </summary>
        public Dictionary<string, string> SelectedFields = new Dictionary<string, string>();
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button btnOpenExcel;
        private System.Windows.Forms.LinkLabel lblExcelFile;
        private System.Windows.Forms.Button btnRemoveBWColumn;
        private System.Windows.Forms.Button btnRemoveExcelColumn;
        private System.Windows.Forms.Button btnAddBWColumn;
        private System.Windows.Forms.Button btnAddExcelColumn;
        private System.Windows.Forms.ListView LwSync;
        private System.Windows.Forms.ListView LwBW;
        private ListView LwExcel;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.Label lblValnetix;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private bool isLoading = true;
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public FrmExcelPairProperties()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Puts the lists in details view with full-row selection and adds their column headers. It
        /// only adds columns, so a second call would give each list extra columns. LwSync gets two
        /// columns, each half its width, matching the two cells its rows carry.
        /// </summary>
        public void SetUpGrid()
        {
            this.LwExcel.View = System.Windows.Forms.View.Details;
            LwExcel.Columns.Add(CommonCmd.GetLanguageValue("Column", "BwExcelPairSetup", "ColumnCell", UserLng), LwExcel.Width, HorizontalAlignment.Left);
            LwExcel.LabelEdit = false;
            LwExcel.AllowColumnReorder = true;
            LwExcel.CheckBoxes = false;
            LwExcel.FullRowSelect = true;
            LwExcel.GridLines = false;
            LwExcel.HideSelection = false;

            this.LwBW.View = System.Windows.Forms.View.Details;
            LwBW.Columns.Add(CommonCmd.GetLanguageValue("Column", "BwExcelPairSetup", "ColumnCell", UserLng), LwExcel.Width, HorizontalAlignment.Left);
            LwBW.LabelEdit = false;
            LwBW.AllowColumnReorder = true;
            LwBW.CheckBoxes = false;
            LwBW.FullRowSelect = true;
            LwBW.GridLines = false;
            LwBW.HideSelection = false;

            this.LwSync.View = System.Windows.Forms.View.Details;
            LwSync.Columns.Add(CommonCmd.GetLanguageValue("Excel Column", "BwExcelPairSetup", "ColumnExcel", UserLng), LwSync.Width / 2, HorizontalAlignment.Left);
            LwSync.Columns.Add(CommonCmd.GetLanguageValue("Valnetix Column", "BwExcelPairSetup", "ColumnValnetix", UserLng), LwSync.Width / 2, HorizontalAlignment.Left);
            LwSync.LabelEdit = false;
            LwSync.AllowColumnReorder = true;
            LwSync.CheckBoxes = false;
            LwSync.FullRowSelect = true;
            LwSync.GridLines = false;
            LwSync.HideSelection = false;
        }

        /// <summary>
        /// An empty WindowText keeps the current title. The language table is stored first because
        /// the lookups that follow read it.
        /// </summary>
        public void SetLanguage(string WindowText, ArrayList UserLanguage)
        {
            if (WindowText != "") this.Text = WindowText;
            this.UserLng = UserLanguage;
            CommonCmd.GetOrSetLanguageValue(btnOpenExcel, "BwExcelPairSetup", "SelectExcelFile", UserLng);
            CommonCmd.GetOrSetLanguageValue(lblValnetix, "BwExcelPairSetup", "ValnetixText", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnOK, "BwCommon", "btnOK", UserLng);
            CommonCmd.GetOrSetLanguageValue(BtnCancel, "BwCommon", "btnCancel", UserLng);
        }

        /// <summary>
        /// Adds one LwBW row per field except the bookkeeping fields in the skip lists below. Each
        /// row shows FieldName, is keyed by it through Name, and carries FieldId in Tag, which OK
        /// relies on when it looks a field up by name.
        /// </summary>
        public void SetupGridData()
        {
            lblProject.Text = ProjectNumber;
            foreach (BwDbFields bwField in dBfields)
            {
                ListViewItem lst = new ListViewItem();
                if (bwField.FieldId == "LocalImage") continue;
                if (bwField.FieldId == "LocalStatus") continue;
                if (bwField.FieldId == "DbId") continue;
                if (bwField.FieldId == "PC-FileIcon") continue;
                if (bwField.FieldId == "Bw_Folder") continue;
                if (bwField.FieldId == "Uploaded") continue;
                if (bwField.FieldId == "CompletionRate") continue;
                if (bwField.FieldId == "FileSize") continue;
                if (bwField.FieldId == "Type") continue;
                if (bwField.FieldId == "Version" || 
                    bwField.FieldId == "Mdate" || 
                    bwField.FieldId == "Size" ||
                    bwField.FieldId == "Type" ||
                    bwField.FieldId == "Category" || 
                    bwField.FieldId == "LocalImage" || 
                    bwField.FieldId == "LocalStatus" || 
                    bwField.FieldId == "DbId" || 
                    bwField.FieldId == "PC-FileIcon" || 
                    bwField.FieldId == "bw_folder" || 
                    bwField.FieldId == "Bw_Folder" || 
                    bwField.FieldId == "local_folder") continue;
                lst.Text = bwField.FieldName;
                lst.Tag = bwField.FieldId;
                lst.Name = bwField.FieldName; 
                ListViewItem lstRow = LwBW.Items.Add(lst);
                // If both a Filename and a Name field pass the filter, the later one in dBfields
                // wins.
                if (bwField.FieldId == "Filename" || bwField.FieldId == "Name")
                {
                    FileNameId = bwField.FieldName;
                }
            }
        }

        /// <summary>
        /// Appends a copy of the first selected Excel column as a new sync row. The empty second
        /// cell is added so the row has a SubItems[1], which the pairing, marking and OK code index
        /// without checking. The new row is selected so the next pairing goes to it.
        /// </summary>
        private void btnAddExcelColumn_Click(object sender, EventArgs e)
        {
            if (LwExcel.SelectedItems.Count <= 0) return;
            ListViewItem lst = LwExcel.SelectedItems[0];

            ListViewItem newLst = new ListViewItem();
            newLst.Text = lst.Text;
            newLst.Tag = lst.Tag;
            newLst.SubItems.Add("");
            ListViewItem lstRow = LwSync.Items.Add(newLst);
            LwSync.SelectedIndices.Clear();
            lstRow.Selected = true;
        }

        private void btnRemoveExcelColumn_Click(object sender, EventArgs e)
        {
            // Drops the whole pair row, not just its Excel side.
            if (LwSync.SelectedItems.Count <= 0) return;
            ListViewItem lstRow = LwSync.SelectedItems[0];
            lstRow.Remove();
        }

        /// <summary>
        /// Writes the first selected field into the second cell of the selected sync row,
        /// overwriting any earlier pairing; the Tag copy keeps the FieldId with it.
        /// </summary>
        private void btnAddBWColumn_Click(object sender, EventArgs e)
        {
            if (LwSync.SelectedItems.Count <= 0) return;
            if (LwBW.SelectedItems.Count <= 0) return;
            ListViewItem sLstRow = LwSync.SelectedItems[0];
            ListViewItem lstRow = LwBW.SelectedItems[0];
            sLstRow.SubItems[1].Text = lstRow.Text;
            sLstRow.SubItems[1].Tag = lstRow.Tag;

            // Re-marks all rows, since this pairing may have moved the file name field onto or off
            // a row: rows paired with FileNameId turn checked and red, the rest black.
            foreach (ListViewItem li in LwSync.Items)
            {
                if(li.SubItems[1].Text == FileNameId)
                {
                    li.Checked = true;
                    li.ForeColor = Color.Red;
                }
                else
                    li.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Clears only the paired name; the Tag keeps the old id, but OK skips rows whose second
        /// cell text is empty, so the row no longer counts.
        /// </summary>
        private void btnRemoveBWColumn_Click(object sender, EventArgs e)
        {
            if (LwSync.SelectedItems.Count <= 0) return;
            ListViewItem lstRow = LwSync.SelectedItems[0];
            if (lstRow.SubItems.Count <= 0) return;
            if (lstRow.SubItems[1] == null) return;
            lstRow.SubItems[1].Text = "";
        }

        private void btnOpenExcel_Click(object sender, EventArgs e)
        {
            OpenFileDialog Openfile = new OpenFileDialog();

            Openfile.Filter = "All files (*.*)|*.*|xls files (*.xls)|*.xls|xlsx files (*.xlsx)|*.xlsx";
            // FilterIndex is one-based, so 3 preselects the xlsx filter.
            Openfile.FilterIndex = 3;
            Openfile.RestoreDirectory = true;


            Openfile.CheckPathExists = true;
            Openfile.CheckFileExists = true;
            Openfile.Multiselect = false;

            if (Openfile.ShowDialog() == DialogResult.Cancel) return;
            string strFile = Openfile.FileName;
            int headerNr = 6;
            FrmExcelPreview f = new FrmExcelPreview();
            f.StartPosition = FormStartPosition.CenterParent;
            f.SetLanguage(CommonCmd.GetLanguageValue("Excel Preview [Select row with columns definitions]", "BwExcelPairPreview", "FrmText", UserLng), UserLng);
            f.ShowInTaskbar = true;
            // The preview reads the workbook before it is shown modally, and its SelectedIdRow is
            // read before Dispose.
            f.readExcelFile(strFile);
            f.ShowDialog();
            headerNr = f.SelectedIdRow;
            f.Dispose();

            // -1 means no header row was picked; the current file and LwExcel then stay as they
            // were.
            if (headerNr == -1) return;

            lblExcelFile.Text = Path.GetFileName(strFile);
            // The label shows only the file name while Tag keeps the full path that the link and
            // OK use.
            lblExcelFile.Tag = strFile;

            // LwExcel is emptied first so only the new workbook's header cells are listed, read
            // from the row chosen in the preview.
            LwExcel.Items.Clear();
            XlsClass xCls = new XlsClass();

            xCls.ReadExelDocSetupTegningsliste(strFile, headerNr, 30, LwExcel);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void lblExcelFile_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Tag holds the full path; before any file is chosen it is null and the click does
            // nothing. The path goes to Process.Start as it is.
            if (lblExcelFile.Tag == null) return;
            string strFile = (string)lblExcelFile.Tag;
            System.Diagnostics.Process.Start(strFile);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {

            // Without a workbook or a known file name field the click returns silently and the
            // form stays open.
            if (lblExcelFile.Tag == null) return;
            if (FileNameId == "") return;


            SelectedExcelFile = lblExcelFile.Tag as string;
            // A new dictionary each time, so rows removed since a previous OK drop out.
            SelectedFields = new Dictionary<string, string>();
            foreach (ListViewItem li in LwSync.Items)
            {
                // Rows with no Excel text or no paired field are skipped, for example a row whose
                // field was cleared with btnRemoveBWColumn.
                if(li.Text == "")
                {
                    continue;
                }
                if(li.SubItems[1].Text == "")
                {
                    continue;
                }
                // Looks the field up in LwBW by item Name, which SetupGridData sets to FieldName,
                // so the subitem text must be a display name that is still listed; a stale name
                // from the setup file gives null here and the row is skipped.
                ListViewItem bwItem = LwBW.Items[li.SubItems[1].Text];
                if (bwItem == null) continue;
                string fieldId = bwItem.Tag as string;
                // The key is the Excel column text, so of two sync rows with the same Excel column
                // the first is kept. The value is "display name|field id", e.g. "Title|DocTitle".
                if (SelectedFields.ContainsKey(li.Text)) continue;
                SelectedFields.Add(li.Text, li.SubItems[1].Text + "|" + fieldId);
                // Records which Excel column feeds the file name field.
                if(li.SubItems[1].Text == FileNameId)
                {
                    FileNameIdInExcel = li.Text;
                }
            }
            // With no usable pair the form stays open.
            if (SelectedFields.Count == 0) return;   
            this.Hide();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Leaves SelectedExcelFile and SelectedFields untouched, so the caller sees their
            // previous values.
            this.Hide();
        }

        private void FrmExcelPairProperties_Load(object sender, EventArgs e)
        {
            this.Icon = BwFilesCtrl.Properties.Resources.B2S;
            lblExcelFile.Text = "";
            lblProject.Text = "";
            // Order matters: the list columns must exist before ReadExcelSetup adds two-cell rows,
            // and marking runs last so it sees the loaded pairs. FileNameId comes from
            // SetupGridData, which must already have run.
            SetUpGrid();
            isLoading = true;
            ReadExcelSetup(ProjectNumber);
            isLoading = false;

            foreach (ListViewItem li in LwSync.Items)
            {
                if (li.SubItems[1].Text == FileNameId)
                {
                    li.Checked = true;
                    li.ForeColor = Color.Red;
                }
            }
        }


        /// <summary>
        /// Reads pairs saved for a project from Valnetix\BW_Setup under the roaming application
        /// data folder. The file name has a space before the extension, e.g. project 123 gives
        /// "Bw_ExcelPair-123 .Txt". A missing file leaves the lists as they are; otherwise rows are
        /// appended to LwSync, not replacing it.
        /// </summary>
        public void ReadExcelSetup(string ProjectId)
        {
            Dictionary<string, string> EntCutoff = new Dictionary<string, string>();
            string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string caseFolder = folder + "\\Valnetix\\BW_Setup";
            string filename = caseFolder + "\\Bw_ExcelPair-" + ProjectId + " .Txt";

            if (!File.Exists(filename)) return;

            TextReader tr2 = new StreamReader(filename, System.Text.Encoding.Default);
            while (tr2.Peek() > -1)
            {
                string rline = tr2.ReadLine();
                // Lines are split on "=", and only lines with exactly one "=" are used, so a value
                // containing "=" is skipped silently.
                string[] lineArray = rline.Split("=".ToCharArray());
                if (lineArray.Length == 2)
                {
                    if(lineArray[0] == "ExcelFile")
                    {
                        lblExcelFile.Text = Path.GetFileName(lineArray[1]);
                        lblExcelFile.Tag = lineArray[1];
                    }
                    // A Fields value is "Excel column|field display name|field id". For example
                    // "Fields=Col A|Title|DocTitle" gives a row "Col A" paired with "Title", whose
                    // second-cell Tag is "DocTitle". A value with fewer than three parts throws
                    // IndexOutOfRangeException.
                    if (lineArray[0] == "Fields")
                    {
                        string[] lineValue = lineArray[1].Split("|".ToCharArray());
                        ListViewItem lst = new ListViewItem();
                        lst.Text = lineValue[0];
                        lst.Name = lineValue[0];
                        lst.Tag = lineValue[0];
                        lst.SubItems.Add(lineValue[1]);
                        lst.SubItems[1].Tag = lineValue[2];
                        LwSync.Items.Add(lst);
                    }
                }
            }
            tr2.Close();
            tr2.Dispose();
            tr2 = null;
        }

        private void LwSync_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete asks for confirmation, showing how many rows are selected, and removes the
            // selected sync rows on Yes.
            if (e.KeyCode == Keys.Delete)
            {
                ListView lsTemp = sender as ListView;
                if (lsTemp.SelectedItems.Count == 0) return;
                DialogResult Answer = MessageBox.Show("Do you want to Remove <" + lsTemp.SelectedItems.Count.ToString() + "> selected from list?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (Answer != DialogResult.Yes) return;
                foreach (ListViewItem li in lsTemp.SelectedItems)
                {
                    li.Remove();
                }
            }
        }

        private void LwSync_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Starts a move drag carrying the dragged item; DragDrop only reorders rows within
            // LwSync.
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void LwSync_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                // The mouse locations are relative to the screen, so they must be
                // converted to client coordinates.
                Point cp = ((ListView)sender).PointToClient(new Point(e.X, e.Y));

                // Obtain the item that is located at the specified location, if any.
                ListViewItem dragToItem = ((ListView)sender).GetItemAt(cp.X, cp.Y);

                // Retrieve the item that is being dragged.
                ListViewItem dragItem =
                    (ListViewItem)e.Data.GetData("System.Windows.Forms.ListViewItem");
                // Dropping on empty space appends at the end; dropping on a row inserts before it.
                int dragIndex = LwSync.Items.Count;
                if (dragToItem != null)
                    dragIndex = dragToItem.Index;

                ListView lv = dragItem.ListView;
                bool isSameSource = false;
                ArrayList insertedItems = new ArrayList();
                // The source list is matched by Name; items dragged from another list view insert
                // nothing.
                if (lv.Name == LwSync.Name)
                    isSameSource = true;

                // Each selected row is cloned in at dragIndex, which then moves past the clone so
                // several rows keep their order. Originals are removed only after the loop, since
                // removing them inside it would change SelectedItems while it is enumerated.
                // Example: A,B,C,D with B dropped on D: the clone goes in at index 3 giving
                // A,B,C,B',D, then B is removed, leaving A,C,B',D.
                foreach (ListViewItem li in lv.SelectedItems)
                {
                    if (isSameSource)
                    {
                        // A row dropped onto itself is left in place.
                        if (dragIndex == li.Index) continue;
                        ListViewItem newLI = Bw_Common.CommonCmd.CloneListViewItem(li);
                        ListViewItem lstRow = LwSync.Items.Insert(dragIndex, newLI);
                        lstRow.Checked = li.Checked;
                        dragIndex = lstRow.Index + 1;
                        insertedItems.Add(li);
                    }
                }
                for (int x = 0; x < insertedItems.Count; x++)
                {
                    ListViewItem li = (ListViewItem)insertedItems[x];
                    li.Remove();
                }

                // This pass compares the row's own Excel text with FileNameId, while the other
                // marking passes compare the paired field in SubItems[1].
                foreach (ListViewItem li in LwSync.Items)
                {
                    if (li.Text == FileNameId)
                    {
                        li.Checked = true;
                        li.ForeColor = Color.Red;

                    }
                }
            }
        }

        private void LwSync_DragEnter(object sender, DragEventArgs e)
        {
            // Only list items are given the Move effect; any other data gets no effect here.
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                // The data from the drag source is moved to the target.
                e.Effect = DragDropEffects.Move;
            }

        }

        /// <summary>
        /// Lays out the Excel columns on the left, the pair list in the middle and the fields on
        /// the right, with arrow buttons between them. The red swatch and its label form the legend
        /// for the file name row, and groupBox1 starts hidden. Only LwSync allows drops, and it
        /// alone gets the drag and Delete handlers.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.lblValnetix = new System.Windows.Forms.Label();
            this.btnOpenExcel = new System.Windows.Forms.Button();
            this.lblExcelFile = new System.Windows.Forms.LinkLabel();
            this.btnRemoveBWColumn = new System.Windows.Forms.Button();
            this.btnRemoveExcelColumn = new System.Windows.Forms.Button();
            this.btnAddBWColumn = new System.Windows.Forms.Button();
            this.btnAddExcelColumn = new System.Windows.Forms.Button();
            this.LwSync = new System.Windows.Forms.ListView();
            this.LwBW = new System.Windows.Forms.ListView();
            this.LwExcel = new System.Windows.Forms.ListView();
            this.lblProject = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.BtnCancel);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.lblValnetix);
            this.panel1.Controls.Add(this.btnOpenExcel);
            this.panel1.Controls.Add(this.lblExcelFile);
            this.panel1.Controls.Add(this.btnRemoveBWColumn);
            this.panel1.Controls.Add(this.btnRemoveExcelColumn);
            this.panel1.Controls.Add(this.btnAddBWColumn);
            this.panel1.Controls.Add(this.btnAddExcelColumn);
            this.panel1.Controls.Add(this.LwSync);
            this.panel1.Controls.Add(this.LwBW);
            this.panel1.Controls.Add(this.LwExcel);
            this.panel1.Controls.Add(this.lblProject);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(984, 493);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label10.Location = new System.Drawing.Point(374, 440);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(115, 13);
            this.label10.TabIndex = 64;
            this.label10.Text = " is \'Filename column\'";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label9.AutoEllipsis = true;
            this.label9.BackColor = System.Drawing.Color.Red;
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(345, 441);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(23, 13);
            this.label9.TabIndex = 63;
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.ImageIndex = 6;
            this.btnOK.Location = new System.Drawing.Point(411, 460);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(78, 30);
            this.btnOK.TabIndex = 54;
            this.btnOK.Text = "OK";
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnCancel.ImageIndex = 6;
            this.BtnCancel.Location = new System.Drawing.Point(495, 460);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(78, 30);
            this.BtnCancel.TabIndex = 53;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.button5);
            this.groupBox1.Controls.Add(this.button6);
            this.groupBox1.Location = new System.Drawing.Point(389, 123);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(303, 50);
            this.groupBox1.TabIndex = 52;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Setup";
            this.groupBox1.Visible = false;
            // 
            // button5
            // 
            this.button5.ImageIndex = 5;
            this.button5.Location = new System.Drawing.Point(6, 15);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(78, 30);
            this.button5.TabIndex = 48;
            this.button5.Text = "Open";
            this.button5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button5.UseVisualStyleBackColor = true;
            // 
            // button6
            // 
            this.button6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button6.ImageIndex = 6;
            this.button6.Location = new System.Drawing.Point(219, 15);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(78, 30);
            this.button6.TabIndex = 49;
            this.button6.Text = "Save";
            this.button6.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button6.UseVisualStyleBackColor = true;
            // 
            // lblValnetix
            // 
            this.lblValnetix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblValnetix.AutoSize = true;
            this.lblValnetix.Location = new System.Drawing.Point(740, 20);
            this.lblValnetix.Name = "lblValnetix";
            this.lblValnetix.Size = new System.Drawing.Size(57, 13);
            this.lblValnetix.TabIndex = 51;
            this.lblValnetix.Text = "Valnetix";
            // 
            // btnOpenExcel
            // 
            this.btnOpenExcel.ImageIndex = 28;
            this.btnOpenExcel.Location = new System.Drawing.Point(14, 12);
            this.btnOpenExcel.Name = "btnOpenExcel";
            this.btnOpenExcel.Size = new System.Drawing.Size(106, 24);
            this.btnOpenExcel.TabIndex = 46;
            this.btnOpenExcel.Text = "Select Excel file:::";
            this.btnOpenExcel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpenExcel.UseVisualStyleBackColor = true;
            this.btnOpenExcel.Click += new System.EventHandler(this.btnOpenExcel_Click);
            // 
            // lblExcelFile
            // 
            this.lblExcelFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblExcelFile.AutoEllipsis = true;
            this.lblExcelFile.Location = new System.Drawing.Point(14, 441);
            this.lblExcelFile.Name = "lblExcelFile";
            this.lblExcelFile.Size = new System.Drawing.Size(235, 13);
            this.lblExcelFile.TabIndex = 31;
            this.lblExcelFile.TabStop = true;
            this.lblExcelFile.Text = "lblExcelFile";
            this.lblExcelFile.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblExcelFile_LinkClicked);
            // 
            // btnRemoveBWColumn
            // 
            this.btnRemoveBWColumn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnRemoveBWColumn.Location = new System.Drawing.Point(664, 154);
            this.btnRemoveBWColumn.Name = "btnRemoveBWColumn";
            this.btnRemoveBWColumn.Size = new System.Drawing.Size(58, 25);
            this.btnRemoveBWColumn.TabIndex = 27;
            this.btnRemoveBWColumn.Text = "--->";
            this.btnRemoveBWColumn.UseVisualStyleBackColor = true;
            this.btnRemoveBWColumn.Click += new System.EventHandler(this.btnRemoveBWColumn_Click);
            // 
            // btnRemoveExcelColumn
            // 
            this.btnRemoveExcelColumn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnRemoveExcelColumn.Location = new System.Drawing.Point(266, 154);
            this.btnRemoveExcelColumn.Name = "btnRemoveExcelColumn";
            this.btnRemoveExcelColumn.Size = new System.Drawing.Size(58, 25);
            this.btnRemoveExcelColumn.TabIndex = 26;
            this.btnRemoveExcelColumn.Text = "<---";
            this.btnRemoveExcelColumn.UseVisualStyleBackColor = true;
            this.btnRemoveExcelColumn.Click += new System.EventHandler(this.btnRemoveExcelColumn_Click);
            // 
            // btnAddBWColumn
            // 
            this.btnAddBWColumn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnAddBWColumn.Location = new System.Drawing.Point(664, 123);
            this.btnAddBWColumn.Name = "btnAddBWColumn";
            this.btnAddBWColumn.Size = new System.Drawing.Size(58, 25);
            this.btnAddBWColumn.TabIndex = 25;
            this.btnAddBWColumn.Text = "<---";
            this.btnAddBWColumn.UseVisualStyleBackColor = true;
            this.btnAddBWColumn.Click += new System.EventHandler(this.btnAddBWColumn_Click);
            // 
            // btnAddExcelColumn
            // 
            this.btnAddExcelColumn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnAddExcelColumn.Location = new System.Drawing.Point(266, 123);
            this.btnAddExcelColumn.Name = "btnAddExcelColumn";
            this.btnAddExcelColumn.Size = new System.Drawing.Size(58, 25);
            this.btnAddExcelColumn.TabIndex = 24;
            this.btnAddExcelColumn.Text = "--->";
            this.btnAddExcelColumn.UseVisualStyleBackColor = true;
            this.btnAddExcelColumn.Click += new System.EventHandler(this.btnAddExcelColumn_Click);
            // 
            // LwSync
            // 
            this.LwSync.AllowDrop = true;
            this.LwSync.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwSync.Location = new System.Drawing.Point(343, 36);
            this.LwSync.Name = "LwSync";
            this.LwSync.Size = new System.Drawing.Size(303, 401);
            this.LwSync.TabIndex = 23;
            this.LwSync.UseCompatibleStateImageBehavior = false;
            this.LwSync.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.LwSync_ItemDrag);
            this.LwSync.DragDrop += new System.Windows.Forms.DragEventHandler(this.LwSync_DragDrop);
            this.LwSync.DragEnter += new System.Windows.Forms.DragEventHandler(this.LwSync_DragEnter);
            this.LwSync.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LwSync_KeyDown);
            // 
            // LwBW
            // 
            this.LwBW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwBW.Location = new System.Drawing.Point(743, 36);
            this.LwBW.Name = "LwBW";
            this.LwBW.Size = new System.Drawing.Size(229, 401);
            this.LwBW.TabIndex = 21;
            this.LwBW.UseCompatibleStateImageBehavior = false;
            // 
            // LwExcel
            // 
            this.LwExcel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.LwExcel.Location = new System.Drawing.Point(14, 36);
            this.LwExcel.Name = "LwExcel";
            this.LwExcel.Size = new System.Drawing.Size(235, 401);
            this.LwExcel.TabIndex = 19;
            this.LwExcel.UseCompatibleStateImageBehavior = false;
            // 
            // lblProject
            // 
            this.lblProject.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.lblProject.AutoEllipsis = true;
            this.lblProject.Location = new System.Drawing.Point(743, 441);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(229, 13);
            this.lblProject.TabIndex = 30;
            this.lblProject.Text = "lblProject";
            // 
            // FrmExcelPairProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 493);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(1000, 420);
            this.Name = "FrmExcelPairProperties";
            this.Text = "Setup fields";
            this.Load += new System.EventHandler(this.FrmExcelPairProperties_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
