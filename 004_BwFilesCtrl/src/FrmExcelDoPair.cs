/*
 * Lets the user pair Excel column headers with database fields, saves that pairing per project in
 * a text file under the user's AppData folder, and reads the Excel rows through XlsClass. On Load
 * the grids are set up and the saved setup restores the Excel path, the key column (FileNameId),
 * the extension flag and the pairs in LwSync. Setup replaces the pairs from
 * FrmExcelPairProperties. Update finds the paired columns, requires the key column, writes the
 * setup back and fills fpcList and xclBwConnectedFields. Callers must set ProjectNumber and call
 * SetLanguage before showing the form, because Load reads them; both buttons only hide the form,
 * so the result fields stay readable on the instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using System.Text;
namespace BwFilesCtrl
{
	/// <summary>
	/// Summary description for FrmExcelDoPair.
	/// </summary>
	public class FrmExcelDoPair : System.Windows.Forms.Form
	{
		/// <summary>
		/// Handed to FrmExcelPairProperties in btnSetup_Click and not read anywhere else in this
		/// form.
		/// </summary>
		public List<BwWrapper.BwDbFields> dBfields;
        public string ProjectName = "";
        public string ProjectNumber = "";
        /// <summary>
        /// Excel header of the key column; LwSync rows whose text equals it are checked and drawn
        /// red, and Update aborts unless this header is among the columns found.
        /// </summary>
        string FileNameId = "";
        /// <summary>
        /// Copied from the checkbox only at the end of a successful Update, so it keeps its default
        /// true until then.
        /// </summary>
        public bool CompareFileExt = true;
        /// <summary>
        /// Rows read by ReadExelDocToGrid; replaced on every Update that gets past the key-column
        /// check.
        /// </summary>
        public List<FilePairProperties> fpcList = new List<FilePairProperties>();
        /// <summary>
        /// Maps each LwSync item text (Excel header) to its Tag; rebuilt on each Update, where two
        /// items with the same text make Dictionary.Add throw.
        /// </summary>
        public Dictionary <string, string> xclBwConnectedFields = new Dictionary<string,string>();
        /// <summary>
        /// Language table passed to every text lookup; SetLanguage replaces it, so SetUpGrid must
        /// run after SetLanguage to get translated headers.
        /// </summary>
        public ArrayList UserLng = new ArrayList();
        /// <summary>
        /// Each row holds the Excel header as Text, the paired field's display text as SubItems[1]
        /// and the stored field name as Tag.
        /// </summary>
        private System.Windows.Forms.ListView LwSync;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblExcelFile;
		private System.Windows.Forms.TextBox txtExcel;
		private System.Windows.Forms.Label lblFieldsToPair;
		private System.Windows.Forms.Button btnSetup;
		private System.Windows.Forms.Button btnOk;
        private Panel panelInfo;
        private Button btnStop;
        /// <summary>
        /// Hidden list that ReadExelDocToGrid fills; its columns are built in btnOk_Click.
        /// </summary>
        private ListView LwFiles;
        private Label lblInfo;
        private VistaStyleProgressBar.ProgressBar progressBar2;
        private CheckBox chkCompareFileExt;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		public FrmExcelDoPair()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Adds two half-width columns each time it runs, so it is called once, from Load.
		/// </summary>
		public void SetUpGrid()
		{
			LwSync.View                 = System.Windows.Forms.View.Details;
            LwSync.Columns.Add(Bw_Common.CommonCmd.GetLanguageValue("Excel Column", "BwExcelPair", "ColumnExcel", UserLng), LwSync.Width / 2, HorizontalAlignment.Left);
            LwSync.Columns.Add(Bw_Common.CommonCmd.GetLanguageValue("Valnetix Column", "BwExcelPair", "ColumnValnetix", UserLng), LwSync.Width / 2, HorizontalAlignment.Left);


            LwSync.LabelEdit            = false;
            LwSync.AllowColumnReorder   = true;
            LwSync.CheckBoxes           = false;
            LwSync.FullRowSelect        = true;
            LwSync.GridLines            = false;
            LwSync.HideSelection        = false;
		}

        /// <summary>
        /// Only sets display options; the columns depend on which Excel headers are found and are
        /// added in btnOk_Click.
        /// </summary>
        public void SetFilesUpGrid()
        {
            LwFiles.View = System.Windows.Forms.View.Details;
            LwFiles.LabelEdit = false;
            LwFiles.AllowColumnReorder = true;
            LwFiles.CheckBoxes = false;
            LwFiles.FullRowSelect = true;
            LwFiles.GridLines = false;
            LwFiles.HideSelection = false;
        }

        /// <summary>
        /// An empty WindowText keeps the designer title; each GetOrSetLanguageValue call uses the
        /// section "BwExcelPair" and the key given with it.
        /// </summary>
        public void SetLanguage(string WindowText, ArrayList UserLanguage)
        {
            if (WindowText != "") this.Text = WindowText;
            UserLng = UserLanguage;
            Bw_Common.CommonCmd.GetOrSetLanguageValue(this.lblExcelFile, "BwExcelPair", "ExcelFile", UserLng);
            Bw_Common.CommonCmd.GetOrSetLanguageValue(this.lblFieldsToPair, "BwExcelPair", "FieldsToPair", UserLng);
            Bw_Common.CommonCmd.GetOrSetLanguageValue(this.lblInfo, "BwExcelPair", "InfoText", UserLng);

            Bw_Common.CommonCmd.GetOrSetLanguageValue(this.btnStop, "BwExcelPair", "StopText", UserLng);
            Bw_Common.CommonCmd.GetOrSetLanguageValue(this.btnSetup, "BwExcelPair", "SetupText", UserLng);
            Bw_Common.CommonCmd.GetOrSetLanguageValue(this.btnOk, "BwExcelPair", "UpdateText", UserLng);
            Bw_Common.CommonCmd.GetOrSetLanguageValue(this.btnCancel, "BwExcelPair", "CancelText", UserLng);
            Bw_Common.CommonCmd.GetOrSetLanguageValue(this.chkCompareFileExt, "BwExcelPair", "CompareFileExtention", UserLng);
        }

        /// <summary>
        /// Writes one line per string to AppData\Valnetix\BW_Setup\Bw_ExcelPair-&lt;ProjectId&gt;
        /// .Txt, so for ProjectId "P1" the name ends in "Bw_ExcelPair-P1 .Txt" with a space before
        /// the extension; ReadExcelSetup builds the same name and both must stay alike.
        /// </summary>
        public static bool WriteExcelSetup(string ProjectId, List<string> FileIds)
        {
            string Path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string AppDataPath = Path + "\\Valnetix\\BW_Setup";
            string PairFile = AppDataPath + "\\Bw_ExcelPair-" + ProjectId + " .Txt";
            DirectoryInfo DirInfo = new DirectoryInfo(AppDataPath);
            // Returns false only when the folder cannot be created; a failure while writing the
            // file is shown in a message box but the method still returns true.
            if (DirInfo.Exists == false)
            {               
                try
                {
                    Directory.CreateDirectory(AppDataPath); 
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return false;
                }
            }

            try
            {
                if (File.Exists(PairFile)) File.Delete(PairFile);
                //System.Text.Encoding.Default = Ansi 
                StreamWriter tw = new StreamWriter(PairFile, false, System.Text.Encoding.Default);
                foreach (string txt in FileIds)
                {
                    tw.WriteLine(txt.ToString());        
                }
                tw.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Appends to LwSync without clearing it and returns quietly when the project has no setup
        /// file yet.
        /// </summary>
        public void ReadExcelSetup(string ProjectId)
        {
            Dictionary<string, string> DatabaseFields = new Dictionary<string, string>();
            string Path = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string AppDataPath = Path + "\\Valnetix\\BW_Setup";
            string PairFile = AppDataPath + "\\Bw_ExcelPair-" + ProjectId + " .Txt";
            if ( !File.Exists(PairFile) ) return;
            // Valnetix pairs
            TextReader ReadData = new StreamReader(PairFile, System.Text.Encoding.Default);
            while (ReadData.Peek() > -1)
            {
                string MyInputText = ReadData.ReadLine();
                // A line is used only when splitting on '=' gives exactly two parts, so a value
                // that itself contains '=' makes the whole line be skipped.
                string[] Split1 = MyInputText.Split("=".ToCharArray());
                if (Split1.Length == 2)
                {
                    if (Split1[0] == "ExcelFile")
                    {
                        txtExcel.Text = Split1[1];
                    }
                    if (Split1[0] == "FileNameId")
                    {
                        FileNameId = Split1[1];
                    }
                    if (Split1[0] == "CompareFileExt")
                    {
                        // Accepts the "True" or "False" text that btnOk_Click writes with
                        // bool.ToString.
                        chkCompareFileExt.Checked = Convert.ToBoolean(Split1[1]);
                    }
                    // "Fields=A|B|C" becomes an item with Text A, subitem B and Tag C; a value
                    // with fewer than three '|' parts throws IndexOutOfRangeException.
                    if (Split1[0] == "Fields")
                    {
                        string[] Split2 = Split1[1].Split("|".ToCharArray());
                        ListViewItem NewLv = new ListViewItem();
                        NewLv.Text = Split2[0];
                        NewLv.SubItems.Add(Split2[1]);
                        NewLv.Tag = Split2[2];
                        LwSync.Items.Add(NewLv);
                    }
                }
            }
            ReadData.Close();
            ReadData.Dispose();
            ReadData = null;
        }

        /// <summary>
        /// Grids are set up before the setup file is read so the restored items land in a list that
        /// already has its columns; ReadExcelSetup needs ProjectNumber set by the caller.
        /// </summary>
        private void FrmExcelDoPair_Load(object sender, System.EventArgs e)
        {

            Icon = Properties.Resources.B2S;

            SetUpGrid();
            SetFilesUpGrid();
            ReadExcelSetup(ProjectNumber);
            // SubItems[0] of a ListViewItem is its Text, so this marks the row whose Excel header
            // is the key column.
            foreach (ListViewItem lw in LwSync.Items)
            {
                if (lw.SubItems[0].Text == FileNameId)
                {
                    lw.Checked = true;
                    lw.ForeColor = Color.Red;
                }
            }
        }


        /// <summary>
        /// Opens the field setup dialog modally; an empty SelectedExcelFile keeps the current file,
        /// and only a non-empty SelectedFields replaces the pairs and FileNameId.
        /// </summary>
        private void btnSetup_Click(object sender, EventArgs e)
        {
            FrmExcelPairProperties f = new FrmExcelPairProperties();
            f.StartPosition = FormStartPosition.CenterScreen;
            f.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Setup fields", "BwExcelPair", "FrmText", UserLng), UserLng);
            f.dBfields = dBfields;
            f.ProjectNumber = ProjectNumber;
            f.ProjectName = ProjectName;
            f.SetupGridData();
            f.ShowDialog();
            if (f.SelectedExcelFile != "") txtExcel.Text = f.SelectedExcelFile;
            if (f.SelectedFields.Count > 0)
            {
                FileNameId = f.FileNameIdInExcel;
                LwSync.Items.Clear();
                foreach (KeyValuePair<string, string> pair in f.SelectedFields)
                {
                    ListViewItem lw = new ListViewItem();
                    lw.Text = pair.Key;
                    // Each value is split on '|': a value "X|Y" gives subitem X and Tag Y, and a
                    // value without '|' throws at Lim1[1].
                    string[] Lim1 = pair.Value.Split("|".ToCharArray());

                    lw.SubItems.Add(Lim1[0]);
                    lw.Tag = Lim1[1];
                    LwSync.Items.Add(lw);
                }
            }
            // Marks the key row again, since the list may have been rebuilt and FileNameId
            // changed.
            foreach (ListViewItem lw in LwSync.Items)
            {
                if (lw.SubItems[0].Text == FileNameId)
                {
                    lw.Checked = true;
                    lw.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Hiding keeps fpcList and the other results from any earlier Update unchanged.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

		private void btnOk_Click(object sender, System.EventArgs e)
		{
            if (txtExcel.Text == "")
            {
                MessageBox.Show("No Excel file, Select 'Setup' button.");
                return;
            }
            if (!File.Exists(txtExcel.Text))
            {
                MessageBox.Show("Excel file not found, Select 'Setup' button.");
                return;
            }

            // Refresh paints the wait panel at once, because the reading below runs on the UI
            // thread and would otherwise block the repaint.
            panelInfo.Visible = true;
            panelInfo.Refresh();


            string FileName = txtExcel.Text;
            List<string> MyFindColumns = new List<string>();
            xclBwConnectedFields.Clear();
            foreach (ListViewItem lw in LwSync.Items)
            {
                string Valnetix = lw.Tag as string;
                xclBwConnectedFields.Add(lw.Text, Valnetix);
                MyFindColumns.Add(lw.Text);
            }

            // Valnetix fields
            XlsClass xls = new XlsClass();

            Dictionary<string, int> FoundCols;
            FoundCols = xls.FindExelColumns(FileName, MyFindColumns, 30);
            // MainFoundColNo is the key header's position in the enumeration of FoundCols, not the
            // column number stored as its value; with FoundCols enumerating {"Id":2, "Name":5} and
            // FileNameId "Name" it becomes 1. MyHeader and MyFieldsNo are filled by the same
            // enumeration below, so the position matches their indexes.
            int MainFoundColNo = -1;
            int No = -1;
            foreach (KeyValuePair<string, int> pair in FoundCols)
            {
                No++;
                if (pair.Key == FileNameId)
                {
                    MainFoundColNo = No;
                }
            }
            // Without the key column nothing is saved or read and the form stays open.
            if (MainFoundColNo == -1)
            {
                panelInfo.Visible = false;
                progressBar2.Visible = false;
                return;
            }
            List<string> MyHeader;
            ArrayList MyFieldsNo;
           
            // Lines use the key=value format that ReadExcelSetup parses, with Fields written as
            // header|display|tag.
            List<string> MyDataInValnetix = new List<string>();
            MyDataInValnetix.Add("ExcelFile=" + txtExcel.Text);
            MyDataInValnetix.Add("FileNameId=" + FileNameId);
            MyDataInValnetix.Add("CompareFileExt=" + chkCompareFileExt.Checked.ToString());
            foreach (ListViewItem lw in LwSync.Items)
            {
                string ValnetixHeader = lw.Tag as string;
                MyDataInValnetix.Add("Fields=" + lw.Text + "|" + lw.SubItems[1].Text + "|" + ValnetixHeader);
            }
            WriteExcelSetup(ProjectNumber, MyDataInValnetix);
                    // Column 0 is "Status", so each found header sits one column to the right of
                    // its index in MyHeader.
                    LwFiles.Columns.Clear();
                    LwFiles.Columns.Add("Status", 100, HorizontalAlignment.Left);
                    MyHeader = new List<string>();
                    MyFieldsNo = new ArrayList();
                    foreach (KeyValuePair<string, int> pair in FoundCols)
                    {
                        LwFiles.Columns.Add(pair.Key, 100, HorizontalAlignment.Left);
                        MyHeader.Add(pair.Key);
                        MyFieldsNo.Add(pair.Value);
                    }


            progressBar2.Visible = true;
            // DoEvents lets the progress bar paint before the blocking read.
            Application.DoEvents();
            fpcList = xls.ReadExelDocToGrid(FileName, 0, MainFoundColNo, MyFieldsNo, MyHeader, LwFiles, progressBar2, 0);
            progressBar2.Visible = false;
            Application.DoEvents();
            // The extension flag is taken from the checkbox only now, after the data has been
            // read.
            CompareFileExt = chkCompareFileExt.Checked;
			this.Hide();
		}

        private void btnOpenExcel_Click(object sender, EventArgs e)
        {
            // Process.Start on a document path opens it with the program Windows associates with
            // its file type.
            if (txtExcel.Text == "") return;
            string FileName = txtExcel.Text;
            System.Diagnostics.Process.Start(FileName);
            return;
        }

        private void btnView_Click(object sender, EventArgs e)
        {
        }

        #region Drag and Drag LW

        /// <summary>
        /// Reorders items inside LwSync only; items dragged from any list with another Name are
        /// ignored. The drop index is the item under the cursor, or the end when there is none.
        /// Each selected item is cloned into place and the index advances, so several items keep
        /// their order; originals are removed only after the loop. Dragging A onto C in A,B,C
        /// inserts A' at 2 giving A,B,A',C, then removes A to leave B,A',C.
        /// </summary>
        private void LwSync_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                Point cp = ((ListView)sender).PointToClient(new Point(e.X, e.Y));
                ListViewItem dragToItem = ((ListView)sender).GetItemAt(cp.X, cp.Y);
                ListViewItem dragItem = (ListViewItem)e.Data.GetData(typeof(ListViewItem));
                int dropIndex = LwSync.Items.Count;
                if (dragToItem != null) dropIndex = dragToItem.Index;

                ListView ItemData = dragItem.ListView;
                var images = new ArrayList();
                bool IsSameName = false;
                if (ItemData.Name == LwSync.Name) IsSameName = true;
                foreach (ListViewItem item in ItemData.SelectedItems)
                {
                    if (IsSameName)
                    {
                        // An item dropped onto its own position is left where it is.
                        if (dropIndex == item.Index) continue;
                        ListViewItem drag = Bw_Common.CommonCmd.CloneListViewItem(item);
                        ListViewItem insertedItem = LwSync.Items.Insert(dropIndex, drag);
                        insertedItem.Checked = item.Checked;
                        dropIndex = insertedItem.Index + 1;
                        images.Add(item);
                    }
                }
                for (int j = 0; j < images.Count; j++)
                {
                    ListViewItem item = (ListViewItem)images[j];
                    item.Remove();
                }
                // Clones are new items, so the key-row marking is applied again.
                foreach (ListViewItem lw in LwSync.Items)
                {
                    if (lw.Text == FileNameId)
                    {
                        lw.Checked = true;
                        lw.ForeColor = Color.Red;
                    }
                }
            }
        }

        /// <summary>
        /// Starts a Move drag carrying the ListViewItem itself; LwSync_DragEnter and
        /// LwSync_DragDrop look for that type's name.
        /// </summary>
        private void LwSync_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Any other data keeps the default effect None, so the drop is refused.
        /// </summary>
        private void LwSync_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                e.Effect = DragDropEffects.Move;
            }
        }
        #endregion

        /// <summary>
        /// Delete removes every selected row after a Yes answer; removed pairs are no longer
        /// searched for or saved on the next Update.
        /// </summary>
        private void LwSync_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                ListView lw = sender as ListView;
                if (lw.SelectedItems.Count == 0) return;
                DialogResult dr = MessageBox.Show("Do you want to Remove <" + lw.SelectedItems.Count.ToString() + "> selected field from list?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr != DialogResult.Yes) return;
                foreach (ListViewItem lw1 in lw.SelectedItems)
                {
                    lw1.Remove();
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds only designer-created components, so it is disposed only on an
            // explicit Dispose call, not from the finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmExcelDoPair));
            this.LwSync = new System.Windows.Forms.ListView();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblExcelFile = new System.Windows.Forms.Label();
            this.txtExcel = new System.Windows.Forms.TextBox();
            this.lblFieldsToPair = new System.Windows.Forms.Label();
            this.btnSetup = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.LwFiles = new System.Windows.Forms.ListView();
            this.chkCompareFileExt = new System.Windows.Forms.CheckBox();
            this.progressBar2 = new VistaStyleProgressBar.ProgressBar();
            this.panelInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // LwSync
            // 
            this.LwSync.AllowDrop = true;
            this.LwSync.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwSync.Location = new System.Drawing.Point(12, 96);
            this.LwSync.Name = "LwSync";
            this.LwSync.Size = new System.Drawing.Size(340, 289);
            this.LwSync.TabIndex = 24;
            this.LwSync.UseCompatibleStateImageBehavior = false;
            this.LwSync.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.LwSync_ItemDrag);
            this.LwSync.DragDrop += new System.Windows.Forms.DragEventHandler(this.LwSync_DragDrop);
            this.LwSync.DragEnter += new System.Windows.Forms.DragEventHandler(this.LwSync_DragEnter);
            this.LwSync.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LwSync_KeyDown);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(286, 391);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(66, 24);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblExcelFile
            // 
            this.lblExcelFile.AutoSize = true;
            this.lblExcelFile.Location = new System.Drawing.Point(12, 22);
            this.lblExcelFile.Name = "lblExcelFile";
            this.lblExcelFile.Size = new System.Drawing.Size(52, 13);
            this.lblExcelFile.TabIndex = 26;
            this.lblExcelFile.Text = "Excel file:";
            // 
            // txtExcel
            // 
            this.txtExcel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExcel.BackColor = System.Drawing.Color.White;
            this.txtExcel.Location = new System.Drawing.Point(15, 38);
            this.txtExcel.Name = "txtExcel";
            this.txtExcel.ReadOnly = true;
            this.txtExcel.Size = new System.Drawing.Size(337, 20);
            this.txtExcel.TabIndex = 27;
            // 
            // lblFieldsToPair
            // 
            this.lblFieldsToPair.AutoSize = true;
            this.lblFieldsToPair.Location = new System.Drawing.Point(12, 80);
            this.lblFieldsToPair.Name = "lblFieldsToPair";
            this.lblFieldsToPair.Size = new System.Drawing.Size(69, 13);
            this.lblFieldsToPair.TabIndex = 28;
            this.lblFieldsToPair.Text = "Fields to pair:";
            // 
            // btnSetup
            // 
            this.btnSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSetup.Location = new System.Drawing.Point(12, 390);
            this.btnSetup.Name = "btnSetup";
            this.btnSetup.Size = new System.Drawing.Size(66, 24);
            this.btnSetup.TabIndex = 29;
            this.btnSetup.Text = "Setup";
            this.btnSetup.UseVisualStyleBackColor = true;
            this.btnSetup.Click += new System.EventHandler(this.btnSetup_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOk.Location = new System.Drawing.Point(101, 390);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(165, 24);
            this.btnOk.TabIndex = 30;
            this.btnOk.Text = "Update";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panelInfo
            // 
            this.panelInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelInfo.Controls.Add(this.lblInfo);
            this.panelInfo.Controls.Add(this.btnStop);
            this.panelInfo.Location = new System.Drawing.Point(43, 177);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(278, 85);
            this.panelInfo.TabIndex = 32;
            this.panelInfo.Visible = false;
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(19, 16);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(242, 13);
            this.lblInfo.TabIndex = 33;
            this.lblInfo.Text = "Please wait,  reading data .....";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop.Location = new System.Drawing.Point(107, 48);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(66, 24);
            this.btnStop.TabIndex = 31;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            // 
            // LwFiles
            // 
            this.LwFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwFiles.Location = new System.Drawing.Point(242, 268);
            this.LwFiles.Name = "LwFiles";
            this.LwFiles.Size = new System.Drawing.Size(81, 26);
            this.LwFiles.TabIndex = 32;
            this.LwFiles.UseCompatibleStateImageBehavior = false;
            this.LwFiles.Visible = false;
            // 
            // chkCompareFileExt
            // 
            this.chkCompareFileExt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCompareFileExt.AutoSize = true;
            this.chkCompareFileExt.Checked = true;
            this.chkCompareFileExt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCompareFileExt.Location = new System.Drawing.Point(12, 420);
            this.chkCompareFileExt.Name = "chkCompareFileExt";
            this.chkCompareFileExt.Size = new System.Drawing.Size(222, 17);
            this.chkCompareFileExt.TabIndex = 33;
            this.chkCompareFileExt.Text = "Use file extention when compare filename";
            this.chkCompareFileExt.UseVisualStyleBackColor = true;
            this.chkCompareFileExt.Visible = false;
            // 
            // progressBar2
            // 
            this.progressBar2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.progressBar2.BackColor = System.Drawing.Color.Transparent;
            this.progressBar2.Location = new System.Drawing.Point(43, 285);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(278, 20);
            this.progressBar2.StartColor = System.Drawing.Color.FromArgb(210, 202, 0);
            this.progressBar2.TabIndex = 34;
            this.progressBar2.Visible = false;
            // 
            // FrmExcelDoPair
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 443);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.chkCompareFileExt);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.LwFiles);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnSetup);
            this.Controls.Add(this.lblFieldsToPair);
            this.Controls.Add(this.txtExcel);
            this.Controls.Add(this.lblExcelFile);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.LwSync);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(380, 400);
            this.Name = "FrmExcelDoPair";
            this.Text = "Active Excel definition";
            this.Load += new System.EventHandler(this.FrmExcelDoPair_Load);
            this.panelInfo.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
