/*
 * Edits named folder-compare sets for one project, where each row pairs a folder (text, with its
 * id in Tag) with an include-subfolders flag ("X" or empty) and a local folder path. SetFolderId
 * records the project and folder, then loads the set names; selecting a name fires GetSetupValues,
 * which rebuilds the list from CommonCmd.ReadFolderCompareJobs. Save and Delete both drop every
 * stored line whose first field matches the upper-cased set name and write the rest back through
 * WriteFolderCompareJobs, Save appending the current rows first. SetLanguage sets the captions and
 * adds the grid columns through SetUpGrid.
 */
using Bw_Common;
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace BwProjectCtrl
{
    public partial class FrmFolderCompare : Form
    {
        /// <summary>
        /// Language table passed to every GetLanguageValue lookup; it stays empty until SetLanguage
        /// replaces it.
        /// </summary>
        ArrayList UserLng = new ArrayList();

        string _Projectnumber = "";
        /// <summary>
        /// Becomes the Tag, as a string, of rows added by btnAddBwFolder_Click, and is saved as the
        /// #BwFolderId field.
        /// </summary>
        int _FolderId = 0;
        string _Foldername = "";
        string _FullFolderName = "";

        public FrmFolderCompare()
        {
            InitializeComponent();

        }

        /// <summary>
        /// _Projectnumber chooses which stored job list is read and written. The refresh selects
        /// the first name, if any, which loads that set's rows through
        /// cmboJobNames_SelectedIndexChanged.
        /// </summary>
        public void SetFolderId(string Projectnumber, int FolderId, string Foldername, string FullFolderName)
        {
            _Projectnumber = Projectnumber;
            _FolderId = FolderId;
            _Foldername = Foldername;
            _FullFolderName = FullFolderName;

            TxtBwFolder.Text = FullFolderName;
            RefreshFolderCompareNames();
        }

        public void SetLanguage(ArrayList UserLanguage)
        {
            UserLng = UserLanguage;


            this.Text = CommonCmd.GetLanguageValue("Compare Folders.", "FolderCompare", "FrmText", UserLng);


            grpSearscName.Text = CommonCmd.GetLanguageValue("Name", "FolderCompare", "SearchName", UserLng);

            btnNew.Text = CommonCmd.GetLanguageValue("New", "FolderCompare", "btnNew", UserLng);
            btnDelete.Text = CommonCmd.GetLanguageValue("Delete", "FolderCompare", "btnDelete", UserLng);


            groupBwFolder.Text = CommonCmd.GetLanguageValue("Valnetix Folder", "FolderCompare", "InfoBwFolder", UserLng);
            groupLocalFolder.Text = CommonCmd.GetLanguageValue("Local Folder", "FolderCompare", "InfoLocalFolder", UserLng);

            btnAddBwFolder.Text = CommonCmd.GetLanguageValue("Add", "FolderCompare", "btnAddBwFolder", UserLng);
            btnUpdateLocal.Text = CommonCmd.GetLanguageValue("Update", "FolderCompare", "btnUpdateLocal", UserLng);

            btnLocalFolder.Text = CommonCmd.GetLanguageValue("Folder :::", "FolderCompare", "btnLocalFolder", UserLng);
            checkBox1.Text = CommonCmd.GetLanguageValue("Include Subdirectories", "FolderCompare", "chkIncludeSubfolders", UserLng);
            
            label1.Text = CommonCmd.GetLanguageValue("(Only subfolders with equal name as in Valnetix are compared)", "FolderCompare", "IncludeSubfoldersInfo", UserLng);
            
            btnSave.Text = CommonCmd.GetLanguageValue("Save", "FolderCompare", "btnSave", UserLng);
            btnCancel.Text = CommonCmd.GetLanguageValue("Cancel", "FolderCompare", "btnCancel", UserLng);





            SetUpGrid();




        }

        /// <summary>
        /// The column order is relied on elsewhere: SubItems[1] is the include-subfolders flag and
        /// SubItems[2] the local folder. With MultiSelect off, SelectedItems[0] is the only
        /// selected row.
        /// </summary>
        public void SetUpGrid()
        {
            // Grid Setup
            ListView listView1 = this.listView1;
            listView1.View = View.Details;
            listView1.Columns.Add(CommonCmd.GetLanguageValue("Valnetix Folder", "BwCommon", "BWGrid-FolderLong", UserLng), 150, HorizontalAlignment.Left);
            listView1.Columns.Add(CommonCmd.GetLanguageValue("Include Subfolders", "BwCommon", "Grid-Include-Subfolders", UserLng), 75, HorizontalAlignment.Left);
            listView1.Columns.Add(CommonCmd.GetLanguageValue("Local Folder", "BwCommon", "BWGrid-LocalFolder", UserLng), 150, HorizontalAlignment.Left);

            listView1.LabelEdit = false;
            listView1.AllowColumnReorder = true;
            listView1.CheckBoxes = false;
            listView1.FullRowSelect = true;
            listView1.GridLines = false;
            listView1.HideSelection = false; // Highlight the selected row even though focus has moved else where
            listView1.MultiSelect = false;

            listView1.DoubleBuffered();



        }



        private void FrmFolderCompare_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The chosen path is written only if the directory exists, and it goes to both the row and
        /// txtLocalFolder so the two agree.
        /// </summary>
        private void btnLocalFolder_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0) return;

            ListViewItem itm = listView1.SelectedItems[0];

            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Select Folder";

            DialogResult result = fbd.ShowDialog();

            if (result != DialogResult.OK) return;

            DirectoryInfo d = new DirectoryInfo(fbd.SelectedPath);
            if (d.Exists)
            {
                itm.SubItems[2].Text = d.FullName;
                txtLocalFolder.Text = d.FullName;
            }

        }

        private void button3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Setting checkBox1.Checked here fires checkBox1_CheckedChanged, which writes "X" or ""
        /// back into the same row, so the flag text is normalised to one of those two values.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
            {
                groupLocalFolder.Enabled = false;
                checkBox1.Enabled = false;
                checkBox1.Checked = false;
                txtLocalFolder.Text = "";
            }
            else
            {
                ListViewItem itm = listView1.SelectedItems[0];
                groupLocalFolder.Enabled = true;
                checkBox1.Enabled = true;

                if (itm.SubItems[1].Text == "") checkBox1.Checked = false; else checkBox1.Checked = true;

                txtLocalFolder.Text = itm.SubItems[2].Text;

            }


        }

        /// <summary>
        /// With no selection, for example when the selection is cleared, this returns without
        /// touching any row.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0) return;

            ListViewItem itm = listView1.SelectedItems[0];
            if (checkBox1.Checked) itm.SubItems[1].Text = "X"; else itm.SubItems[1].Text = "";
        }

        /// <summary>
        /// The form is hidden rather than closed, so its fields and the unsaved list stay on the
        /// instance.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// The set name is upper-cased, so "Alpha" and "ALPHA" name the same set. Nothing is
        /// written until the name check, the confirmation and the local-folder check have all
        /// passed.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (cmboJobNames.Text == "")
            {
                string InfoText = CommonCmd.GetLanguageValue("You must give the Search Set a name.", "FolderCompare", "MissingSearchSetName", UserLng);

                MessageBox.Show(InfoText);
                return;
            }

            string JobName = cmboJobNames.Text.ToUpper();

            // Check Name
            string MessText = CommonCmd.GetLanguageValue("Save Searsh Set: [?] ?", "FolderCompare", "QuestionSaveSearchSet", UserLng);
            string TitleText = "";
            DialogResult result = MessageBox.Show(MessText.Replace("[?]", JobName), TitleText, MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            if (result != DialogResult.Yes) return;

            foreach (ListViewItem itm in listView1.Items)
            {
                // The first row without a local folder is selected and saving stops, so the stored
                // list is left unchanged.
                if(itm.SubItems[2].Text == "")
                {
                    itm.Selected = true;
                    MessageBox.Show(CommonCmd.GetLanguageValue("Missing Local Folder.", "FolderCompare", "MissingLocalFolderName", UserLng));

                    return;
                }


            }




            // Fetch lines to keep
            ArrayList Lng = CommonCmd.ReadFolderCompareJobs(_Projectnumber);
            // Walking backward lets RemoveAt run without shifting indexes that are still to be
            // visited.
            for (int i = Lng.Count - 1; i >= 0; i--)
            {
                string LngRow = (string)Lng[i];
                string[] LngRowWord = LngRow.Split("|".ToCharArray());
                if (LngRowWord[0].ToString().ToUpper() == JobName)
                {
                    Lng.RemoveAt(i);
                }

            }

            // Build new group

            foreach (ListViewItem itm in listView1.Items)
            {

                // Split on '|', the fields are [0] set name, [2] folder text, [4] folder id, [6]
                // flag and [8] local path, with markers at 1, 3, 5 and 7. An example is
                // "SET1|#BwFolderName|Docs|#BwFolderId|12|#IncludeSubs|X|#LocalFolderName|D:\Docs".
                Lng.Add(JobName + "|#BwFolderName|" + itm.Text + "|#BwFolderId|" + (string)itm.Tag + "|#IncludeSubs|" + itm.SubItems[1].Text + "|#LocalFolderName|" + itm.SubItems[2].Text);

            }



            CommonCmd.WriteFolderCompareJobs(Lng, _Projectnumber);

            // The refresh selects index 0, so the rows shown afterward belong to the first stored
            // name, which need not be the set just saved.
            RefreshFolderCompareNames();

            this.Hide();
        }

        /// <summary>
        /// With no stored names, the combo is emptied but nothing is selected, so the list view
        /// keeps its current rows.
        /// </summary>
        private void RefreshFolderCompareNames()
        {
            ArrayList JobNames = CommonCmd.ReadFolderCompareJobsNames(_Projectnumber);

            cmboJobNames.Items.Clear();
            for (int i = 0; i < JobNames.Count; i++)
            {
                cmboJobNames.Items.Add((string)JobNames[i]);

            }
            if (cmboJobNames.Items.Count > 0) cmboJobNames.SelectedIndex = 0;  // Requires at least one name to proceed
        }

        private void cmboJobNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetSetupValues(cmboJobNames.Text.ToUpper());
        }

        /// <summary>
        /// Only lines whose name matches, ignoring case, and whose second field is "#BwFolderName"
        /// become rows. Because the loop runs backward, rows appear in reverse of their stored
        /// order.
        /// </summary>
        public void GetSetupValues(string Name)
        {
            listView1.Items.Clear();

            ArrayList Lng = CommonCmd.ReadFolderCompareJobs(_Projectnumber);
            for (int i = Lng.Count - 1; i >= 0; i--)
            {
                string LngRow = (string)Lng[i];
                string[] LngRowWord = LngRow.Split("|".ToCharArray());

                if (LngRowWord[0].ToString().ToUpper() == Name.ToUpper())
                {
                    if (LngRowWord[1].ToString() == "#BwFolderName")
                    {
                        ListViewItem itm = new ListViewItem(LngRowWord[2].ToString());
                        itm.SubItems.Add(LngRowWord[6].ToString());
                        itm.SubItems.Add(LngRowWord[8].ToString());
                        // The item Name is the folder text, which lets ContainsKey in
                        // btnAddBwFolder_Click find duplicates.
                        itm.Name = LngRowWord[2].ToString();
                        listView1.Items.Add(itm);

                        itm.Tag = (object)LngRowWord[4].ToString();
                        
                    }
                }

            }

            CommonCmd.SizeAllColumns(listView1);

        }

        /// <summary>
        /// The flag toggles directly in the row and checkBox1 is not updated. Example: a row
        /// showing "X" becomes "" after a double-click while the checkbox still shows checked.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0) return;

            ListViewItem itm = listView1.SelectedItems[0];

            if (itm.SubItems[1].Text.Equals("")) itm.SubItems[1].Text = "X"; else itm.SubItems[1].Text = "";


        }

        /// <summary>
        /// Only the combo and the list are cleared; stored sets stay untouched until a Save under
        /// the newly typed name.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            cmboJobNames.SelectedIndex = -1;
            cmboJobNames.Text = "";

            listView1.Items.Clear();

        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (cmboJobNames.Text == "") return;

            string JobName = cmboJobNames.Text.ToUpper();


            // The confirmation text is looked up under the "SearchSet" section, unlike the Save
            // prompt, which uses "FolderCompare".
            string MessText = CommonCmd.GetLanguageValue("Delete Searsh Set: [?] ?", "SearchSet", "QuestionDeleteSearchSet", UserLng);

            string TitleText = "";
            DialogResult result = MessageBox.Show(MessText.Replace("[?]", JobName), TitleText, MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);


            if (result != DialogResult.Yes) return;

            // Fetch lines to keep
            ArrayList Lng = CommonCmd.ReadFolderCompareJobs(_Projectnumber);
            // Same backward removal as in Save, but no rows are added, so the set disappears from
            // storage.
            for (int i = Lng.Count - 1; i >= 0; i--)
            {
                string LngRow = (string)Lng[i];
                string[] LngRowWord = LngRow.Split("|".ToCharArray());

                if (LngRowWord[0].ToString().ToUpper() == JobName)
                {
                    Lng.RemoveAt(i);
                }

            }

            CommonCmd.WriteFolderCompareJobs(Lng, _Projectnumber);

            // The text is cleared before the refresh so that, if no names remain, the combo is
            // left empty.
            cmboJobNames.Text = "";

            RefreshFolderCompareNames();

        }

        /// <summary>
        /// A typed path that does not exist is ignored without a message, and the row keeps its old
        /// value.
        /// </summary>
        private void btnUpdateLocal_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0) return;

            if (txtLocalFolder.Text == "") return;

            ListViewItem itm = listView1.SelectedItems[0];


            DirectoryInfo d = new DirectoryInfo(txtLocalFolder.Text);
            if (d.Exists)
            {
                itm.SubItems[2].Text = d.FullName;
            }

        }

        private void listView1_Leave(object sender, EventArgs e)
        {
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            ListView lv = this.listView1;


            if (e.KeyCode == Keys.Delete)
            {
                // The question text carries a [?] placeholder for DoDeleteFromGrid to fill in.
                CommonCmd.DoDeleteFromGrid(listView1, e, CommonCmd.GetLanguageValue("Do you want to Remove [?] selected elements from list?", "BwCommon", "QuestionRemoveElementsFromList", UserLng), CommonCmd.GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng));

            }

            // Select All Items
            if (e.KeyCode == Keys.A && ModifierKeys.HasFlag(Keys.Control))
            {
                foreach (ListViewItem itm in lv.Items)
                {
                    itm.Selected = true;
                }
            }

        }

        /// <summary>
        /// The row takes TxtBwFolder's text, which SetFolderId set, and _FolderId. Its flag and
        /// local folder start empty, so Save refuses it until a local folder is set.
        /// </summary>
        private void btnAddBwFolder_Click(object sender, EventArgs e)
        {
            // A second add of the same folder text is skipped, because rows are keyed by their
            // Name.
            if (listView1.Items.ContainsKey(TxtBwFolder.Text)) return;

            // Add folder
            ListViewItem itm = new ListViewItem(TxtBwFolder.Text);
            itm.SubItems.Add("");  // Sub
            itm.SubItems.Add(""); // Local

            itm.Tag = (object)_FolderId.ToString() ;
            itm.Name = TxtBwFolder.Text;

            listView1.Items.Add(itm);

            CommonCmd.SizeAllColumns(listView1);

        }
    }
}
