/*
 * Loads a capture XML file, lets the user pair its fields with the project's database fields, and
 * imports each registration's image attachments into a remote folder tree. Load reads the database
 * field template into LwBW, and btnGetXml_Click parses the XML into the shared fields and
 * registrations lists and fills the three source lists. The pairing buttons build LwSync, while
 * checking and dragging items in lvPath and lvFile rebuild the preview grids, whose column headers
 * later decide the folder path and file name. btnOk_Click then groups registrations by path, logs
 * in, finds or creates folders, and downloads, resizes, saves and uploads each attachment.
 * SetLanguage, ProjectNumber and the credentials must be set before the form loads or imports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Bw_Common;
using BwWrapper;
using System.Linq;
using BwWrapper.dk.valnetix.ws;

namespace BwProjectCtrl
{
    public partial class FrmCaptureImport : System.Windows.Forms.Form
    {

        /// <summary>
        /// Replaced on every XML load. Each registration's Field_Items list is read by a field's
        /// position in fields, so the two lists must come from the same parse.
        /// </summary>
        List<RegistrationsClass> registrations = new List<RegistrationsClass>();
        /// <summary>
        /// Field definitions from the capture XML, in file order. A field's index here is the index
        /// used into Field_Items, and its Name is what column headers and LwSync rows are matched
        /// against.
        /// </summary>
        List<FieldsClass> fields = new List<FieldsClass>();
        /// <summary>
        /// Database fields read from the project's template in Load; the source for the LwBW list.
        /// </summary>
        List<BwDbFields> dBfields = new List<BwDbFields>();

        /// <summary>
        /// Chooses the template in Load and is passed to every service call during import, so it
        /// must be set before the form is shown.
        /// </summary>
        public string ProjectNumber = "";
        /// <summary>
        /// Id of the remote directory that each path group starts from when its folders are found
        /// or created.
        /// </summary>
        public int SelectedBwDirectory = 0;
        /// <summary>
        /// Passed to CommonCmd.GetLanguageValue for column captions; SetLanguage replaces it.
        /// </summary>
        public ArrayList UserLng = new ArrayList();
        /// <summary>
        /// Holds the FieldName of the database field whose id is "filename" or "name", as set in
        /// SetupGridData.
        /// </summary>
        private string FileNameId = "";
        /// <summary>
        /// Passed with _password to Login at the start of each import.
        /// </summary>
        public string _username = "";
        public string _password = "";
        /// <summary>
        /// Set by the STOP button and reset at the start of each import. The loops check it between
        /// groups, registrations and attachments, and Application.DoEvents is what lets the click
        /// be handled while the import runs.
        /// </summary>
        private bool IsCanecelled = false;

		/// <summary>
		/// Initializes a new instance of the FrmCaptureImport class.
		/// </summary>
		public FrmCaptureImport()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #region Applications Methods


		/// <summary>
		/// Configures the list views once, from Load; a second call would add the columns again.
		/// Single-column lists take LwCapture's width for their column. lvPath and lvFile get
		/// checkboxes because their check state drives CreatePath and CreateFile. The two preview
		/// grids get no columns here, since those two methods add them.
		/// </summary>
		public void SetUpGrid()
		{
			LwCapture.View = View.Details;
			LwCapture.Columns.Add(CommonCmd.GetLanguageValue("Column", "CapturePairSetup", "ColumnCell", UserLng), LwCapture.Width, HorizontalAlignment.Left);
			LwCapture.LabelEdit = false;
			LwCapture.AllowColumnReorder = true;
			LwCapture.CheckBoxes = false;
			LwCapture.FullRowSelect = true;
			LwCapture.GridLines = false;
			LwCapture.HideSelection = false;


            // Checkboxes plus MultiSelect allow several fields to be dragged at once and picked as
            // path parts.
            lvPath.View = View.Details;
            lvPath.Columns.Add(CommonCmd.GetLanguageValue("Column", "CapturePairSetup", "ColumnCell", UserLng), LwCapture.Width, HorizontalAlignment.Left);
            lvPath.LabelEdit = false;
            lvPath.AllowColumnReorder = true;
            lvPath.CheckBoxes = true;
            lvPath.FullRowSelect = true;
            lvPath.GridLines = false;
            lvPath.HideSelection = false;
            lvPath.MultiSelect = true;

            LwBW.View = View.Details;
			LwBW.Columns.Add(CommonCmd.GetLanguageValue("Column", "CapturePairSetup", "ColumnCell", UserLng), LwCapture.Width, HorizontalAlignment.Left);
			LwBW.LabelEdit = false;
			LwBW.AllowColumnReorder = true;
			LwBW.CheckBoxes = false;
			LwBW.FullRowSelect = true;
			LwBW.GridLines = false;
			LwBW.HideSelection = false;

			LwSync.View = View.Details;
			// LwSync holds one pair per row: the capture field in the item text, the database
			// field in SubItems[1]. Each column takes half the list's width.
			LwSync.Columns.Add(CommonCmd.GetLanguageValue("Capture Column", "CapturePairSetup", "ColumnExcel", UserLng), LwSync.Width / 2, HorizontalAlignment.Left);
			LwSync.Columns.Add(CommonCmd.GetLanguageValue("Valnetix Column", "CapturePairSetup", "ColumnValnetix", UserLng), LwSync.Width / 2, HorizontalAlignment.Left);
			LwSync.LabelEdit = false;
			LwSync.AllowColumnReorder = true;
			LwSync.CheckBoxes = false;
			LwSync.FullRowSelect = true;
			LwSync.GridLines = false;
			LwSync.HideSelection = false;

            // Left without columns; CreatePath adds one per checked path field.
            lvPathFields.View = View.Details;
            lvPathFields.LabelEdit = false;
            lvPathFields.AllowColumnReorder = true;
            lvPathFields.CheckBoxes = false;
            lvPathFields.FullRowSelect = true;
            lvPathFields.GridLines = false;
            lvPathFields.HideSelection = false;

            // Mirrors lvPath, but the checked items here make up the file name, not the folder
            // path.
            lvFile.View = View.Details;
            lvFile.Columns.Add(CommonCmd.GetLanguageValue("Column", "CapturePairSetup", "ColumnCell", UserLng), LwCapture.Width, HorizontalAlignment.Left);
            lvFile.LabelEdit = false;
            lvFile.AllowColumnReorder = true;
            lvFile.CheckBoxes = true;
            lvPath.FullRowSelect = true;
            lvFile.GridLines = false;
            lvFile.HideSelection = false;
            lvFile.MultiSelect = true;

            lvFileFields.View = View.Details;
            lvFileFields.LabelEdit = false;
            lvFileFields.AllowColumnReorder = true;
            lvFileFields.CheckBoxes = false;
            lvFileFields.FullRowSelect = true;
            lvFileFields.GridLines = false;
            lvFileFields.HideSelection = false;
        }

		/// <summary>
		/// An empty WindowText keeps the title set in the designer. This must run before Load,
		/// because SetUpGrid reads UserLng.
		/// </summary>
		public void SetLanguage(string WindowText, ArrayList UserLanguage)
		{
			if (WindowText != "")
				this.Text = WindowText;

			UserLng = UserLanguage;
		}

        #endregion

        #region Event handlers

        /// <summary>
        /// The template configuration file maps the project number to a template file name in the
        /// same folder; that template's field list fills dBfields. The grids are configured before
        /// SetupGridData adds rows.
        /// </summary>
        private void FrmCaptureImport_Load(object sender, EventArgs e)
        {
            BwWrapper.BwXMLUtil bwXml = new BwXMLUtil();
            // Templates are resolved under the common files folder that RegistryHelper reports.
            string AppPath = RegistryHelper.GetCommonFilesFolder();
            string fileName = bwXml.GetXmlTemplate(AppPath + @"\BW_Templates\Bw-Templates-Configuration.Xml", ProjectNumber);
            string FileUri = AppPath + @"\BW_Templates\" + fileName;

            BwWrapper.DbGridHelper dbg = new DbGridHelper();
            dBfields = dbg.ReadDbXml(FileUri);

            SetUpGrid();
            
            SetupGridData();
        }


        /// <summary>
        /// Lists the database fields a capture column may map onto, leaving out internal and
        /// file-level ids. Each shown item keeps FieldId in its Tag, and btnAddBWColumn_Click later
        /// copies that Tag into LwSync for btnOk_Click to use. The id checks are case-sensitive,
        /// which is why both "bw_folder" and "Bw_Folder" appear.
        /// </summary>
        public void SetupGridData()
        {
                foreach (BwDbFields fld in dBfields)
                {
                    var item1 = new ListViewItem();
                    
                    if (fld.FieldId == "LocalImage")
                    {
                        continue;
                    }
                    if (fld.FieldId == "LocalStatus")
                    {
                        continue;
                    }
                    if (fld.FieldId == "DbId")
                    {
                        continue;
                    }
                    if (fld.FieldId == "PC-FileIcon")
                    {
                        continue;
                    }

                    if (fld.FieldId == "Bw_Folder")
                        continue;

                    if (fld.FieldId == "Version")
                    {
                        continue;
                    }
                    if (fld.FieldId == "Uploaded")
                    {
                        continue;
                    }
                    if (fld.FieldId == "CompletionRate")
                    {
                        continue;
                    }
                    if (fld.FieldId == "FileSize")
                    {
                        continue;
                    }
                    if (fld.FieldId == "Type")
                    {
                        continue;
                    }
                    // Catches further ids not handled above, such as Mdate, Size, Category and
                    // local_folder.
                    if (fld.FieldId == "Version" || fld.FieldId == "Mdate" || fld.FieldId == "Size" || fld.FieldId == "Type" || fld.FieldId == "Category" || fld.FieldId == "LocalImage" || fld.FieldId == "LocalStatus"
                        || fld.FieldId == "DbId" || fld.FieldId == "PC-FileIcon" || fld.FieldId == "bw_folder" || fld.FieldId == "Bw_Folder" || fld.FieldId == "local_folder")
                    continue;
                
                    item1.Text = fld.FieldName;
                    item1.Tag = fld.FieldId;
                    item1.Name = fld.FieldName;
                    
                    var item = LwBW.Items.Add(item1);
                    
                    // Compared case-insensitively; if several fields match, the last one wins.
                    if (fld.FieldId.ToLower() == "filename" || fld.FieldId.ToLower() == "name")
                        FileNameId = fld.FieldName;
                }
        }

        /// <summary>
        /// Asks for a capture XML file, parses it, and refills the three source lists from the new
        /// fields.
        /// </summary>
        private void btnGetXml_Click(object sender, EventArgs e)
        {
            
            // A non-empty box is always cleared at the end of this block, so the open dialog is
            // shown on every click.
            if (textBox2.Text != "")  //Hvis projektet har en adresse
            {
                if (File.Exists(textBox2.Text))
                {
                    if (!textBox2.Text.EndsWith(".Xml", StringComparison.CurrentCultureIgnoreCase))
                    {
                        textBox2.Text = "";// New project
                    }
                }
                textBox2.Text = "";// New project
            }
            

            if (textBox2.Text == "")
            {
                //New project
                OpenFileDialog dlg = new OpenFileDialog();

                // FilterIndex 1 makes "All files" the first filter offered.
                dlg.Filter = "All files (*.*)|*.*|xml files (*.xml)|*.xml";
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;
                dlg.CheckPathExists = true;
                dlg.CheckFileExists = true;
                dlg.Multiselect = false;


                // Cancelling returns before the shared lists are reset, so data from any earlier
                // load stays in place.
                if (dlg.ShowDialog() == DialogResult.Cancel)
                    return;

                string strFileName = dlg.FileName;


                textBox2.Text = strFileName;
            }

            // Fresh lists are handed over by ref so the parse fills them; a failed parse cannot
            // mix rows from an older file with its output.
            HeaderClass header = new HeaderClass();
            fields = new List<FieldsClass>();
            registrations = new List<RegistrationsClass>();
            List<DrawingsClass> drawings = new List<DrawingsClass>();

            CaptureXmlReader.CaptureReadXml(textBox2.Text, ref header, ref fields,ref registrations,ref drawings);


            // All three lists show the same fields in the same order, Text holding the Name and
            // Tag the Id. Later lookups match on Name, so with duplicate names the first field in
            // the list is used.
            LwCapture.Items.Clear();
            foreach (FieldsClass fld in fields)
            {
                var item = LwCapture.Items.Add(fld.Name);
                item.Tag = fld.Id;
            }

            lvPath.Items.Clear();
            foreach (FieldsClass fld in fields)
            {

                var item = lvPath.Items.Add(fld.Name);
                item.Tag = fld.Id;
            }

            lvFile.Items.Clear();
            foreach (FieldsClass fld in fields)
            {
                var item = lvFile.Items.Add(fld.Name);
                item.Tag = fld.Id;
            }
        }

        /// <summary>
        /// Copies the selected capture field into LwSync with an empty second subitem, so
        /// SubItems[1] always exists for the pairing code. The same field may be added more than
        /// once. Only the new row is selected afterwards, so the next click of btnAddBWColumn
        /// targets it.
        /// </summary>
        private void btnAddExcelColumn_Click(object sender, EventArgs e)
        {
            if (LwCapture.SelectedItems.Count <= 0)
                return;

            var lvsi = LwCapture.SelectedItems[0];
            var item1 = new ListViewItem();
            item1.Text = lvsi.Text;
            item1.Tag = lvsi.Tag;
            item1.SubItems.Add("");
            var item = LwSync.Items.Add(item1);
            LwSync.SelectedIndices.Clear();
            item.Selected = true;
        }

        /// <summary>
        /// Removes only the first selected pair.
        /// </summary>
        private void btnRemoveExcelColumn_Click(object sender, EventArgs e)
        {
            if (LwSync.SelectedItems.Count <= 0)
                return;

            var lvsi = LwSync.SelectedItems[0];
            lvsi.Remove();
        }

        /// <summary>
        /// Both a pair and a database field must be selected. The pair's database side is
        /// overwritten: Text is for display, and Tag (the FieldId) is what the import reads.
        /// </summary>
        private void btnAddBWColumn_Click(object sender, EventArgs e)
        {
            if (LwSync.SelectedItems.Count <= 0)
                return;

            if (LwBW.SelectedItems.Count <= 0)
                return;

            var lvsi = LwSync.SelectedItems[0];
            var lvbw = LwBW.SelectedItems[0];
            lvsi.SubItems[1].Text = lvbw.Text;
            lvsi.SubItems[1].Tag = lvbw.Tag;
        }


        /// <summary>
        /// Clears the database side of the selected pair, so the import skips that row.
        /// </summary>
        private void btnRemoveBWColumn_Click(object sender, EventArgs e)
        {
            if (LwSync.SelectedItems.Count <= 0)
                return;

            ListViewItem lvsi = LwSync.SelectedItems[0];

            if (lvsi.SubItems.Count <= 0)
                return;

            if (lvsi.SubItems[1] == null)
                return;

            lvsi.SubItems[1].Text = "";
            lvsi.SubItems[1].Tag = null;
        }

        #endregion

        /// <summary>
        /// Reorders lvPath by dragging and applies only to items that come from lvPath itself. The
        /// target index is the hovered item, or the end of the list when dropped on empty space.
        /// Clones are inserted and the originals removed after the loop, so SelectedItems is not
        /// changed while it is being walked. Example: A,B,C,D with B dropped on D (index 3) gives
        /// A,B,C,B',D, then A,C,B',D.
        /// </summary>
        private void lvPath_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {

                //Figure out what list view we are dropping on.
                ListView lw = (ListView)sender;
                Point cp = lw.PointToClient(new Point(e.X, e.Y));
                ListViewItem hoveredItem = lw.GetItemAt(cp.X, cp.Y);
                ListViewItem lvi = (ListViewItem)e.Data.GetData(typeof(System.Windows.Forms.ListViewItem));
                int index = lvPath.Items.Count;
                if (hoveredItem != null)
                    index = hoveredItem.Index;


                ListView lvFrom = lvi.ListView;

                bool FromPathGrid = false;
                ArrayList removedItems = new ArrayList();
                if (lvFrom.Name == lvPath.Name)
                    FromPathGrid = true;

                foreach (ListViewItem listViewItem in lvFrom.SelectedItems)
                {


                    if (FromPathGrid)
                    {
                        //This makes sure that we don't drag and drop items on top of themselves.
                        if (index == listViewItem.Index)
                        {
                            continue;
                        }


                        //Clone the item
                        ListViewItem listViewItemClone = CommonCmd.CloneListViewItem(listViewItem);
                        //Insert the item.
                        ListViewItem insertedItem = lvPath.Items.Insert(index, listViewItemClone);
                        // Keeps the check state, since the checked items define the path and their
                        // order sets its levels.
                        insertedItem.Checked = listViewItem.Checked;
                        //Increment the index

                        index = insertedItem.Index + 1;

                        //Remove the item.
                        removedItems.Add(listViewItem);

                    }
                }

                for (int i = 0; i < removedItems.Count; i++)
                {
                    ListViewItem item = (ListViewItem)removedItems[i];
                    item.Remove();
                }



                // Runs after every drop, including one from another list that moved nothing.
                CreatePath();

            }
        }

        /// <summary>
        /// Only dragged ListViewItem data is accepted; anything else leaves Effect at None, so it
        /// cannot be dropped.
        /// </summary>
        private void lvPath_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Starts the drag with the item under the mouse, but the drop handler moves every selected
        /// item of its list.
        /// </summary>
        private void lvPath_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Any change of a check box rebuilds the path columns and the preview.
        /// </summary>
        private void lvPath_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            CreatePath();

        }

        /// <summary>
        /// Builds one preview column per checked lvPath item, in display order. Example: with
        /// "Site" and "Floor" checked, txtPath becomes "Site;Floor" and the columns are Site,
        /// Floor. btnOk_Click reads these column headers, so they are the real path definition;
        /// txtPath is hidden.
        /// </summary>
        private void CreatePath()
        {
            lvPathFields.Columns.Clear();
            txtPath.Text = "";
            string strPath = "";

            foreach (ListViewItem item in lvPath.CheckedItems)
            {
                if (strPath == "")
                    strPath = item.Text;
                else
                    strPath = strPath + ";" + item.Text;

                lvPathFields.Columns.Add(item.Text, 100, HorizontalAlignment.Left);
            }

            

            txtPath.Text = strPath;

            FillPreviewPathGrid();

        }

        /// <summary>
        /// Maps each column header to the position of the first field with that name. A repeated
        /// name gives only one entry, so its second column is left empty. Example: fields [Site,
        /// Floor, Room] with columns Floor, Room give {Floor:1, Room:2}, and a row shows
        /// Field_Items[1] and then Field_Items[2].
        /// </summary>
        private void FillPreviewPathGrid()
        {
            Dictionary<string, int> dictFields = new Dictionary<string, int>();

            foreach (ColumnHeader chItem in lvPathFields.Columns)
            {
                int fieldspos = 0;
                foreach (FieldsClass fld in fields)
                {
                    if (fld.Name == chItem.Text)
                    {
                        if (!dictFields.ContainsKey(fld.Name))
                            dictFields.Add(fld.Name, fieldspos);

                        break;
                    }
                    fieldspos++;
                }
            }

            lvPathFields.Items.Clear();
            int cnt = 0;

            foreach (RegistrationsClass reg in registrations)
            {
                // At most 100 rows are shown; return ends the whole fill.
                if (cnt >= 100)
                    return;

                // Registrations with fewer values than there are fields are left out here, as they
                // are in the import, so the preview shows only rows that will be imported.
                if (reg.Field_Items.Count < fields.Count)
                    continue;

                cnt++;
                ListViewItem item = new ListViewItem();
                int i = 0;
                foreach (KeyValuePair<string, int> kvp in dictFields)
                {

                    if (i == 0)
                    {
                        item.Text = GetValue(reg.Field_Items[kvp.Value].Value);
                    }
                    else
                    {
                        item.SubItems.Add(GetValue(reg.Field_Items[kvp.Value].Value));
                    }

                    i++;

                }
                // Keeps the registration on the preview row.
                item.Tag = reg;
                lvPathFields.Items.Add(item);

            }

        }

        /// <summary>
        /// The file-name counterpart of CreatePath: lvFile's checked items, in order, become the
        /// columns of lvFileFields. It clears txtPath like CreatePath does, but stores no joined
        /// string.
        /// </summary>
        private void CreateFile()
        {
            lvFileFields.Columns.Clear();
            txtPath.Text = "";
            string strPath = "";

           

            foreach (ListViewItem item in lvFile.CheckedItems)
            {
               
                lvFileFields.Columns.Add(item.Text, 100, HorizontalAlignment.Left);
            }

           

            FillPreviewFileGrid();

        }

        /// <summary>
        /// Same mapping, row limit and skip rule as FillPreviewPathGrid, applied to the file-name
        /// columns.
        /// </summary>
        private void FillPreviewFileGrid()
        {
            Dictionary<string, int> dictFields = new Dictionary<string, int>();

            foreach (ColumnHeader chItem in lvFileFields.Columns)
            {
                int fieldspos = 0;
                foreach (FieldsClass fld in fields)
                {
                    if (fld.Name == chItem.Text)
                    {
                        if (!dictFields.ContainsKey(fld.Name))
                            dictFields.Add(fld.Name, fieldspos);

                        break;
                    }
                    fieldspos++;
                }
            }

            lvFileFields.Items.Clear();
            int cnt = 0;

            foreach (RegistrationsClass reg in registrations)
            {
                if (cnt >= 100)
                    return;

                if (reg.Field_Items.Count < fields.Count)
                    continue;

                cnt++;
                ListViewItem item = new ListViewItem();
                int i = 0;
                foreach (KeyValuePair<string, int> kvp in dictFields)
                {

                    if (i == 0)
                    {
                        item.Text = GetValue(reg.Field_Items[kvp.Value].Value);
                    }
                    else
                    {
                        item.SubItems.Add(GetValue(reg.Field_Items[kvp.Value].Value));
                    }

                    i++;

                }
                item.Tag = reg;
                lvFileFields.Items.Add(item);

            }

        }

        /// <summary>
        /// Turns null into "", so joined paths, file names and subitems never get a null part.
        /// </summary>
        private string GetValue(string value)
        {
            if (value == null)
                value = "";

            return value;
        }

        /// <summary>
        /// Returns true if the folder already exists or was created. Any exception while creating
        /// it is caught and gives false, which makes btnOk_Click report the error and stop.
        /// </summary>
        private bool CreateLocalFolder(string FolderName)
        {
            bool OK = false;
            DirectoryInfo folder = new DirectoryInfo(FolderName);
            if (!folder.Exists)
            {
                try
                {
                    Directory.CreateDirectory(FolderName);
                    OK = true;
                }
                catch
                {
                    
                }
            }
            else
                OK = true;

            return OK;
        }

        /// <summary>
        /// Stages every resized image in a folder under the roaming application data before
        /// uploading it.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string strPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string Folder = strPath + @"\Valnetix\Capture";
            bool OK = CreateLocalFolder(Folder);
            if (!OK)
            {
                MessageBox.Show("Error creating folder: " + Folder);
                return;
            }

            // The status panel is shown and DoEvents lets it paint, because the import below runs
            // on the UI thread.
            panelStatus.Visible = true;
            IsCanecelled = false;
            Application.DoEvents();

            //Hierarkisk sti - og  registreringer med sti! 
            Dictionary<string, List<RegistrationsClass>> pathfolder = new Dictionary<string, List<RegistrationsClass>>();

            // Maps each field name to its index, used to look up LwSync's capture side. A
            // duplicate field name makes Add throw ArgumentException before any import work.
            Dictionary<string, int> dictFields = new Dictionary<string, int>();
            foreach (FieldsClass fld in fields)
            {
                dictFields.Add(fld.Name, dictFields.Count);
                
            }

            // Path fields come from lvPathFields' headers, the same way as in the preview.
            Dictionary<string, int> Pathdict = new Dictionary<string, int>();
            foreach (ColumnHeader chItem in lvPathFields.Columns)
            {
                int fieldspos = 0;
                foreach (FieldsClass fld in fields)
                {
                    if (fld.Name == chItem.Text)
                    {
                        
                        if (!Pathdict.ContainsKey(fld.Name))
                            Pathdict.Add(fld.Name, fieldspos);

                        break;
                    }
                    fieldspos++;
                }
            }

            // File-name fields come from lvFileFields' headers.
            Dictionary<string, int> Filedict = new Dictionary<string, int>();
            foreach (ColumnHeader chItem in lvFileFields.Columns)
            {
                int fieldspos = 0;
                foreach (FieldsClass fld in fields)
                {
                    if (fld.Name == chItem.Text)
                    {
                        if (!Filedict.ContainsKey(fld.Name))
                            Filedict.Add(fld.Name, fieldspos);

                        break;
                    }
                    fieldspos++;
                }
            }

            int TileAntal = registrations.Count;
            
            // Sums the attachments of usable registrations only; this total is the denominator of
            // the progress percentage.
            int FileCount = 0;
            //First create the path's we need.
            foreach (RegistrationsClass reg in registrations)
            {
                // Same rule as the previews: a registration with too few values is skipped
                // entirely, attachments included.
                if (reg.Field_Items.Count < fields.Count)
                    continue;

                FileCount = FileCount + reg.Attatchments.Count;
               
                // Joins the path field values with backslashes. Example: Site "North" and Floor
                // "2" give "North\2". A value that itself contains a backslash adds extra levels.
                string FolderPath = "";
                foreach (KeyValuePair<string, int> kvp in Pathdict)
                {
                    if (FolderPath == "")
                        FolderPath = GetValue(reg.Field_Items[kvp.Value].Value);
                    else
                        FolderPath = FolderPath + @"\" + GetValue(reg.Field_Items[kvp.Value].Value);
                }
                // Groups registrations by their path, so each folder chain is resolved once per
                // group.
                if (pathfolder.ContainsKey(FolderPath))
                {
                    List<RegistrationsClass> lst = pathfolder[FolderPath];
                    lst.Add(reg);
                }
                else
                {
                    List<RegistrationsClass> lst = new List<RegistrationsClass>();
                    lst.Add(reg);
                    pathfolder.Add(FolderPath, lst);
                }
                


            }

            //Dictionary which holds Valnetix Folder
            Dictionary<string, DirVW> dFolder = new Dictionary<string, DirVW>();

            // Call api
            var _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            // Login reports its outcome through _status by ref.
            string _status = "";
            _valnetix.Login(_username, _password, ref _status);


            // Counts attachments across all groups, for the progress text and bar.
            int cnt = 0;
            //Now we run the import
            foreach (KeyValuePair<string, List<RegistrationsClass>> kvp in pathfolder)
            {
                if (IsCanecelled)
                {
                    break;
                }

                // Each group starts again at the chosen root directory, fetched fresh from the
                // service.
                DirVW dir = _valnetix.GetDirectory(ProjectNumber, SelectedBwDirectory);
                string FolderPath = "";
                // Each segment is resolved one level below the previous one.
                string[] SubFolders = kvp.Key.Split('\\');
                DirVW tmpdir= null;
                
                    foreach (string subfld in SubFolders)
                    {
                        if (FolderPath == "")
                            FolderPath = subfld;
                        else
                            FolderPath = FolderPath + @"\" + subfld;

                    // dFolder caches on the cumulative path, so a shared prefix is resolved only
                    // once, such as "North" for both "North\1" and "North\2".
                    if (dFolder.ContainsKey(FolderPath))
                    {
                        tmpdir = dFolder[FolderPath];
                    }
                    else
                    {
                        // Looks up the segment in the current parent by title and creates it when
                        // absent.
                        tmpdir = DoesFolderExist(_valnetix, ProjectNumber, dir, subfld);

                        if (tmpdir == null)
                        {
                            tmpdir = MakeFolder(_valnetix, ProjectNumber, dir, subfld);
                        }
                    }
                    // Stops descending when a folder could neither be found nor made.
                    if (tmpdir == null)
                    {
                        break;
                    }
                    // The next segment is resolved under this folder, and after the loop tmpdir is
                    // the deepest one, the upload target.
                    dir = tmpdir;

                    if (!dFolder.ContainsKey(FolderPath))
                        dFolder.Add(FolderPath, tmpdir);
                }

                int i = 0;

                foreach (RegistrationsClass reg in kvp.Value)
                {
                    if (IsCanecelled)
                    {
                        break;
                    }
                    

                    i++;
                    // One metadata object per registration, filled from the LwSync pairs and
                    // shared by all of its attachments.
                    MetadataVW Metadata = new MetadataVW();
                    foreach (ListViewItem lvi in LwSync.Items)
                    {
                        string tag = (string)lvi.SubItems[1].Tag;
                        // A capture column with no archive field assigned fills nothing.
                        if (tag == null) continue;

                        // The capture side of the pair gives the position of the value in
                        // Field_Items.
                        int pos = dictFields[lvi.Text];
                        BwMetaField bMeta = new BwMetaField(tag, GetValue(reg.Field_Items[pos].Value), lvi.Text);
                        // CopyMeta writes into Metadata through ref; the change flag is not used
                        // here.
                        bool changed = CopyMeta(ref Metadata, bMeta);
                    }

                    foreach (AttatchmentClass att in reg.Attatchments)
                    {
                        cnt++;

                        // Example: a URL ending in "/abc123" and an attachment named "12:30 photo"
                        // give "abc123-12_30 photo". With file fields "North" and "2" the full
                        // name is "North_2_abc123-12_30 photo"; with no file fields it starts with
                        // "_".
                        string f1 = att.Url.Substring(att.Url.LastIndexOf("/") + 1);
                        string targetFileName = f1 + "-" + att.Name.Replace(":", "_");
                        string metaFieldsFileName = "";
                        foreach (KeyValuePair<string, int> fpos in Filedict)
                        {
                            if (metaFieldsFileName == "")
                                metaFieldsFileName = GetValue(reg.Field_Items[fpos.Value].Value);
                            else
                                metaFieldsFileName = metaFieldsFileName + "_" + GetValue(reg.Field_Items[fpos.Value].Value);
                        }
                        targetFileName = ToFileName(metaFieldsFileName + "_" + targetFileName);

                        lblCnt.Text = "#(" + cnt + ") Downloading - [" + targetFileName + "]";
                        lblCnt.Refresh();
                        // Example: FileCount 8 and cnt 3 give 37.5, shown as 37 %. cnt never
                        // exceeds FileCount, so the value stays within the bar's default 0 to 100
                        // range.
                        double dPos = (100.0 / (double)FileCount) * (double)cnt;
                        int iPos = (int)dPos;
                        string pct = iPos.ToString() + " %";
                        lblPercent.Text = pct + "  (" + cnt + " of " + FileCount + ")";
                        lblPercent.Refresh();
                        progressBar1.Value = iPos;
                        progressBar1.Refresh();
                        // Lets the STOP click be handled; the check right after can then end the
                        // attachment loop before the download.
                        Application.DoEvents();

                        if (IsCanecelled)
                        {
                            break;
                        }

                        // Downloads the whole image into memory; the resize below draws from it.
                        var Image = GetImageFromUrl(att.Url);
                        string targetPath = Folder + @"\";


                        System.Drawing.Image myThumbnail=null;

                        // Large keeps full size, Medium halves and Small quarters each side.
                        // Example: a 2000x1500 photo becomes 2000x1500, 1000x750 or 500x375. The
                        // photo itself is scaled, not a thumbnail that its file may carry.
                        if (rbLarge.Checked)
                            myThumbnail = new Bitmap(Image, Image.Width, Image.Height);
                        // Integer division rounds down: 2001x1501 becomes 1000x750 at Medium.
                        if (rbMedium.Checked)
                            myThumbnail = new Bitmap(Image, Image.Width/2, Image.Height/2);
                        if (rbSmall.Checked)
                            myThumbnail = new Bitmap(Image, Image.Width/4, Image.Height/4);

                        // Saved through a managed stream, so that the "\" path resolves under Mono
                        // too (its GDI+ takes a file name literally); a thumbnail is saved as PNG.
                        using (FileStream fs = File.Create(targetPath + targetFileName))
                            myThumbnail.Save(fs, System.Drawing.Imaging.ImageFormat.Png);


                        // The file is uploaded into the deepest folder resolved for this group.
                        lblCnt.Text = "#(" + cnt + ") Uploading - [" + targetFileName + "]";
                        lblCnt.Refresh();
                        doUploadFile(_valnetix, ProjectNumber, tmpdir.id, targetPath, targetFileName, Metadata);
                    }



                }

            }

            // Runs after normal completion and after a cancel alike, since cancelling only breaks
            // out of the loops.
            _valnetix.Logout();

            panelStatus.Visible = false;
        }


        /// <summary>
        /// Returns false, the value that tells GDI+ not to abort, in the parameterless bool shape
        /// of Image.GetThumbnailImageAbort.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Replaces each character the platform forbids in file names with '_'. Example: "a/b"
        /// becomes "a_b".
        /// </summary>
        private static string ToFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }

        /// <summary>
        /// Downloads the bytes synchronously with a WebClient, which is disposed afterwards.
        /// Network or decode errors are not caught here or in btnOk_Click.
        /// </summary>
        public static Image GetImageFromUrl(string url)
        {
            using (var webClient = new System.Net.WebClient())
            {
                return ByteArrayToImage(webClient.DownloadData(url));
            }
        }
        /// <summary>
        /// The stream stays open with the image, as GDI+ reads from it for the image's lifetime.
        /// </summary>
        public static Image ByteArrayToImage(byte[] fileBytes)
        {
            var ms = new MemoryStream(fileBytes);
            // The two true arguments turn on embedded color management and image data validation.
            return Image.FromStream(ms, true, true);
        }

       

        /// <summary>
        /// Uploads one staged file into the given folder with a fresh sync helper that shares the
        /// logged-in service object. A reply other than "200 OK" shows a message box, but the
        /// import goes on with the next file.
        /// </summary>
        private void doUploadFile(BwWrapper.ValneTixBLL _valnetix, string projectnumber, int folderid, string localfilepath, string fileName, BwWrapper.dk.valnetix.ws.MetadataVW Metadata)
        {
            BwWrapper.BwSyncroniceCls bwsync = new BwWrapper.BwSyncroniceCls();
            bwsync._valnetix = _valnetix;
            var Lockmetadata = new MetadataVW();
            string msg = "";
            bool ok = bwsync.New_UploadeFile(localfilepath + @"\" + fileName, projectnumber, folderid, ref msg, 0, ref Metadata, DateTime.Now, false, ref Lockmetadata, true);
            if (msg != "200 OK")
                MessageBox.Show("Error uploading file: " + fileName + "\n" + msg);
            // The upload sends blank metadata, so the mapped capture values are saved onto the
            // uploaded file afterwards; the lookup by name in the folder gives its id.
            DateTime bwTime = DateTime.Now;
            bwsync.New_IsFileEqual(projectnumber, folderid, localfilepath, fileName, ref Lockmetadata, ref bwTime, 0, 0, bwTime, false);
            // Metadata is saved only after a successful upload whose file id the lookup found,
            // because the id ties the metadata to that file.
            if (msg == "200 OK" && Lockmetadata.filesId != 0)
            {
                Metadata.filesId = Lockmetadata.filesId;
                _valnetix.SetMetaData(Metadata);
            }
        }
        private bool CopyMeta(ref BwWrapper.dk.valnetix.ws.MetadataVW MetaData, BwWrapper.BwMetaField MetaField)
        {
            bool ok = false;
            switch (MetaField.FieldName.ToLower())
            {
                case "docno":
                    if (MetaData.docNo != MetaField.FieldValue)
                        ok = true;
                    MetaData.docNo = MetaField.FieldValue;
                    break;

                case "revname":
                    if (MetaData.revName != MetaField.FieldValue)
                        ok = true;
                    MetaData.revName = MetaField.FieldValue;
                    break;
                case "revdate":
                    if (MetaData.revDate != MetaField.FieldValue)
                        ok = true;
                    MetaData.revDate = MetaField.FieldValue;
                    break;
                case "scale":
                    if (MetaData.scale != MetaField.FieldValue)
                        ok = true;
                    MetaData.scale = MetaField.FieldValue;
                    break;
                case "scaleunit":
                    if (MetaData.scaleUnit != MetaField.FieldValue)
                        ok = true;
                    MetaData.scaleUnit = MetaField.FieldValue;
                    break;
                case "locked":
                    // Convert.ToBoolean accepts "true" or "false" in any case; other text,
                    // including "", throws FormatException.
                    if (MetaData.locked != Convert.ToBoolean(MetaField.FieldValue))
                        ok = true;
                    MetaData.locked = Convert.ToBoolean(MetaField.FieldValue);
                    break;
                case "note":
                    if (MetaData.note != MetaField.FieldValue)
                        ok = true;
                    MetaData.note = MetaField.FieldValue;
                    break;
                case "completionrate":
                    // Convert.ToInt32 turns "42" into 42; "" or non-numeric text throws
                    // FormatException.
                    if (MetaData.completionRate != Convert.ToInt32(MetaField.FieldValue))
                        ok = true;
                    MetaData.completionRate = Convert.ToInt32(MetaField.FieldValue);
                    break;
                case "title":
                    if (MetaData.@ref != MetaField.FieldValue)
                        ok = true;
                    MetaData.@ref = MetaField.FieldValue;
                    break;
                case "ref":
                    if (MetaData.@ref != MetaField.FieldValue)
                        ok = true;
                    MetaData.@ref = MetaField.FieldValue;
                    break;
                case "ref2":
                    if (MetaData.ref2 != MetaField.FieldValue)
                        ok = true;
                    MetaData.ref2 = MetaField.FieldValue;
                    break;
                case "ref3":
                    if (MetaData.ref3 != MetaField.FieldValue)
                        ok = true;
                    MetaData.ref3 = MetaField.FieldValue;
                    break;
                case "ref4":
                    if (MetaData.ref4 != MetaField.FieldValue)
                        ok = true;
                    MetaData.ref4 = MetaField.FieldValue;
                    break;
                case "meta1":
                    if (MetaData.meta1 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta1 = MetaField.FieldValue;
                    break;
                case "meta2":
                    if (MetaData.meta2 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta2 = MetaField.FieldValue;
                    break;
                case "meta3":
                    if (MetaData.meta3 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta3 = MetaField.FieldValue;
                    break;
                case "meta4":
                    if (MetaData.meta4 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta4 = MetaField.FieldValue;
                    break;
                case "meta5":
                    if (MetaData.meta5 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta5 = MetaField.FieldValue;
                    break;
                case "meta6":
                    if (MetaData.meta6 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta6 = MetaField.FieldValue;
                    break;
                case "meta7":
                    if (MetaData.meta7 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta7 = MetaField.FieldValue;
                    break;
                case "meta8":
                    if (MetaData.meta8 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta8 = MetaField.FieldValue;
                    break;
                case "meta9":
                    if (MetaData.meta9 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta9 = MetaField.FieldValue;
                    break;
                case "meta10":
                    if (MetaData.meta10 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta10 = MetaField.FieldValue;
                    break;
                case "meta11":
                    if (MetaData.meta11 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta11 = MetaField.FieldValue;
                    break;
                case "meta12":
                    if (MetaData.meta12 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta12 = MetaField.FieldValue;
                    break;
                case "meta13":
                    if (MetaData.meta13 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta13 = MetaField.FieldValue;
                    break;
                case "meta14":
                    if (MetaData.meta14 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta14 = MetaField.FieldValue;
                    break;
                case "meta15":
                    if (MetaData.meta15 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta15 = MetaField.FieldValue;
                    break;
                case "meta16":
                    if (MetaData.meta16 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta16 = MetaField.FieldValue;
                    break;
                case "meta17":
                    if (MetaData.meta17 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta17 = MetaField.FieldValue;
                    break;
                case "meta18":
                    if (MetaData.meta18 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta18 = MetaField.FieldValue;
                    break;
                case "meta19":
                    if (MetaData.meta19 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta19 = MetaField.FieldValue;
                    break;
                case "meta20":
                    if (MetaData.meta20 != MetaField.FieldValue)
                        ok = true;
                    MetaData.meta20 = MetaField.FieldValue;
                    break;
            }
            return ok;
        }
        /// <summary>
        /// Asks the service to create a folder with this title under the parent's id and returns
        /// what the service sends back. A null result makes the caller stop descending.
        /// </summary>
        private BwWrapper.dk.valnetix.ws.DirVW MakeFolder(BwWrapper.ValneTixBLL _valnetix, string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string FolderName)
        {
            string msg = "";
            DirVW DW1 = new DirVW();
            DW1.title = FolderName;
            DW1.parentHierarchyNode = ParentDirectory.id;
            DirVW DW2 = _valnetix.MakeFileDirectory(ProjectNumber, DW1);
            return DW2;

        }

        /// <summary>
        /// Searches only the direct children of the parent, ignoring case, so "north" matches
        /// "North". It returns null when there are no children or no match, which makes the caller
        /// create the folder.
        /// </summary>
        private DirVW DoesFolderExist(ValneTixBLL _valnetix, string ProjectNumber, DirVW ParentDirectory, string FolderName)
        {
            DirVW[] dwa = _valnetix.GetSubDirectories(ProjectNumber, ParentDirectory.id);
            if (dwa == null)
                return null;


            foreach (DirVW dw in dwa)
            {
                if (dw.title.ToUpper() == FolderName.ToUpper())
                    return dw;
            }
            dwa = null;

            return null;
        }

        /// <summary>
        /// Wired in the designer; path changes come from the check and drop handlers instead.
        /// </summary>
        private void lvPath_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only raises the flag: the download or upload in progress finishes, and the import stops
        /// at the next check.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            IsCanecelled = true;
        }

        /// <summary>
        /// Reorders lvFile the same way lvPath_DragDrop reorders lvPath. The order of the checked
        /// items sets the order of the parts in the file name.
        /// </summary>
        private void lvFile_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {

                //Figure out what list view we are dropping on.
                ListView lw = (ListView)sender;
                Point cp = lw.PointToClient(new Point(e.X, e.Y));
                ListViewItem hoveredItem = lw.GetItemAt(cp.X, cp.Y);
                ListViewItem lvi = (ListViewItem)e.Data.GetData(typeof(System.Windows.Forms.ListViewItem));
                int index = lvFile.Items.Count;
                if (hoveredItem != null)
                    index = hoveredItem.Index;


                ListView lvFrom = lvi.ListView;

                // Here the flag means the item came from lvFile.
                bool FromPathGrid = false;
                ArrayList removedItems = new ArrayList();
                if (lvFrom.Name == lvFile.Name)
                    FromPathGrid = true;

                foreach (ListViewItem listViewItem in lvFrom.SelectedItems)
                {


                    if (FromPathGrid)
                    {
                        //This makes sure that we don't drag and drop items on top of themselves.
                        if (index == listViewItem.Index)
                        {
                            continue;
                        }


                        //Clone the item
                        ListViewItem listViewItemClone = CommonCmd.CloneListViewItem(listViewItem);
                        //Insert the item.
                        ListViewItem insertedItem = lvFile.Items.Insert(index, listViewItemClone);
                        insertedItem.Checked = listViewItem.Checked;
                        //Increment the index

                        index = insertedItem.Index + 1;

                        //Remove the item.
                        removedItems.Add(listViewItem);

                    }
                }

                for (int i = 0; i < removedItems.Count; i++)
                {
                    ListViewItem item = (ListViewItem)removedItems[i];
                    item.Remove();
                }



                // Rebuilds the file-name columns and preview after every drop.
                CreateFile();

            }
        }

        /// <summary>
        /// Accepts only dragged ListViewItem data, as a move.
        /// </summary>
        private void lvFile_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Drags the item under the mouse; the drop moves all selected items.
        /// </summary>
        private void lvFile_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Any check change rebuilds the file-name columns and preview.
        /// </summary>
        private void lvFile_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            CreateFile();

        }
        /// <summary>
        /// Hides instead of closing, so the form and its loaded data stay alive for the caller.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
    }
}
