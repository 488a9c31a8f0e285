/*
 * Handles the ValnetixCtrl user control's UI events: window buttons, list resizing, drag start,
 * and the right-click menus of the lvQue and lvPandG lists. Each menu is rebuilt on every right
 * click, and its Click handler decides what to do from the clicked MenuItem's Index, so item
 * positions and handler branches must stay in step. Download actions gather BwFileHelper tags,
 * assign a local target path to each, then pass the list and bwProjects credentials to a non-modal
 * FrmFileUpDownBackWorker. Completion events from bwFolders are re-raised through
 * OnEventCompleteDone wrapped in this control's own EventCompleteArgs. Several actions share the
 * Infotp tooltip and timer2 to report how many files were added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using BSE.Windows.Forms;

using BwWrapper;

using Bw_Common;

using MibeRoWs;

using System.IO;

using System.Diagnostics;

using BwFilesCtrl;


using BwProjectCtrl;
using BwLoginCtrl;

namespace BwIntegrator
{
    /// <summary>
    /// Summary description for ValnetixCtrl.
    /// </summary>
    /// 

    public partial class ValnetixCtrl : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Event data re-raised by this control; bwFolders_EventCompleteDone fills it field by
        /// field from a BwProjects.EventCompleteArgs.
        /// </summary>
        public class EventCompleteArgs : System.EventArgs 
        {
            public readonly string reason;
            public readonly string status;
            public readonly ArrayList files;
            
            
            /// <summary>
            /// Stores the ArrayList reference as given, so changes the caller later makes to that
            /// list show through files.
            /// </summary>
            public EventCompleteArgs(string Reason, string Status, ArrayList files)
            {
                this.reason = Reason;
                this.status = Status;
                this.files = files;
            }
        }

        /// <summary>
        /// Handler signature for subscribers that receive this control's EventCompleteArgs.
        /// </summary>
        public delegate void EventCompleteEventHandler(object sender, EventCompleteArgs e);

        /// <summary>
        /// Runs the action for the clicked menu item's Index: 0 uploads through SendToBW, 2
        /// downloads through GetFromBW, and 4 downloads the selected lvFileSearchSynq rows to a
        /// chosen location. Any other Index does nothing.
        /// </summary>
        private void llvFileSearchSynq_Click(object sender, System.EventArgs e)
        {
            BwWrapper.ProjectNodeTag pnt = null;
            MenuItem Sender = sender as MenuItem;
            if (Sender.Index == 0)
            {
                SendToBW();
            }
            
            if (Sender.Index == 2)
            {
                // Both texts are fetched in the user's language (UserLng) and handed to GetFromBW
                // together with the lvFileSearchSynq list; pictureDownload_Click makes the same
                // call.
                string BottonText = GetLanguageValue("Download [?] file(s)", "BwCommon", "DownloadFiles",UserLng);
                string BW_Mark = GetLanguageValue("Download", "BwCommon", "DownloadMark",UserLng);
                GetFromBW(lvFileSearchSynq, BottonText, BW_Mark, "", true);
            }

            if (Sender.Index == 4)
            {

                // Yes sends each file to its own project catalog path, worked out per file below.
                // No asks for one folder that every file shares. Cancel, or closing the folder
                // dialog without OK, ends the action before any list is built.
                DialogResult dr_mb = MessageBox.Show("Download into Project Folder?", "Question", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr_mb == DialogResult.Cancel) return;
                // Stays empty in the Yes case until the per-file loop sets it.
                string local_path = "";
                if (dr_mb == DialogResult.No)
                {
                    FolderBrowserDialog fbd = new FolderBrowserDialog();
                    fbd.Description = "Select Catalog to Download into.";
                    DialogResult dresult = fbd.ShowDialog();
                    if (dresult != DialogResult.OK)
                    {
                        return;
                    }
                    else
                    {
                        local_path = fbd.SelectedPath.ToString();

                    }
                }
                // Collects the BwFileHelper tags of the selected rows and skips rows without a
                // tag; an empty selection returns before any progress window appears.
                List<BwFileHelper> DlList = new List<BwFileHelper>();

                foreach (ListViewItem lvi in lvFileSearchSynq.SelectedItems)
                {
                    if (lvi.Tag == null) continue;
                    DlList.Add(lvi.Tag as BwFileHelper);
                }
                if (DlList.Count == 0) return;

                // In the Yes case this value is replaced for each file by the tag of the node
                // selected in bwFolders.
                pnt = bwFiles1.GetActivProjektNode();

                foreach (BwFileHelper bfh in DlList)
                {
                    if (dr_mb == DialogResult.Yes)
                    {
                        // With no selected bwFolders node the method returns partway through the
                        // loop, so nothing is downloaded, although earlier files may already hold
                        // a path.
                        System.Windows.Forms.TreeNode Tnode = bwFolders.GetSelectedNode();
                        if (Tnode == null) return;
                        pnt = Tnode.Tag as ProjectNodeTag;
                        // The catalog path is built from the project node and the project name
                        // joined to the file's relative path: for Name "P1" and filepath
                        // "a\b.txt", the third argument is "P1\a\b.txt".
                        local_path = CommonCmd.GetLocalProjectCatalog("ValnetixProjects", pnt, pnt.Name + "\\" + bfh.filepath);
                    }
                    // In the No case every file receives the same folder chosen in the dialog.
                    bfh.localfilepath = local_path;
                }

                {
                    // The progress form is shown non-modally and is configured before the download
                    // starts; Dl_Completed is subscribed before DoDownloadFiles is called so the
                    // completion event is not missed.
                    FrmFileUpDownBackWorker bg2 = new FrmFileUpDownBackWorker();
                    bg2.Text = "Downloading files:";
                    bg2.StartPosition = FormStartPosition.CenterParent;
                    bg2.ShowInTaskbar = true;
                    bg2.FormBorderStyle = FormBorderStyle.Fixed3D;
                    bg2.MaximizeBox = false;
                    bg2.MinimizeBox = false;
                    bg2.Show();
                    // Called right before the five settings fields (Backups, KeepBWDateTime,
                    // CheckMD5Hash, CheckTime, LogFilename) are copied into bg2.
                    GetCommonFilesSettings();
                    bg2._Backups = Backups;
                    bg2._KeepBWDateTime = KeepBWDateTime;
                    bg2._CheckMD5Hash = CheckMD5Hash;
                    bg2._CheckTime = CheckTime;
                    bg2._LogFilename = LogFilename;
                    bg2.Completed += new FrmFileUpDownBackWorker.CompletedEventHandler(Dl_Completed);
                    // Credentials come from bwProjects; the list with its filled-in localfilepath
                    // values is passed by ref.
                    bg2.DoDownloadFiles(bwProjects.UserName, bwProjects.Password, ref DlList);
                }

            }

        }

        private void pictureBox3_Click(object sender, System.EventArgs e)
        {

        }

        private void pictureExit_Click(object sender, System.EventArgs e)
        {
            // Hides the parent rather than closing it, so the form and this control stay alive and
            // can be shown again.
            Parent.Hide();
        }

        private void pictureNormal_Click(object sender, EventArgs e)
        {
            // The cast requires the parent to be a Form; any other parent throws
            // InvalidCastException.
            Form fm = (Form)this.Parent;
            fm.WindowState = FormWindowState.Normal;
            // The Normal and Max pictures share one position and only one is visible at a time, so
            // each click swaps them. pictureMax_Click does the reverse.
            pictureNormal.Location = pictureMax.Location;
            pictureMax.Visible = true;
            pictureNormal.Visible = false;
        }

        private void pictureMax_Click(object sender, EventArgs e)
        {
            Form fm = (Form)this.Parent;
            fm.WindowState = FormWindowState.Maximized;
            pictureNormal.Location = pictureMax.Location;
            pictureMax.Visible = false;
            pictureNormal.Visible = true;
        }

        /// <summary>
        /// A new ContextMenu is built on every right click, so the Paste item's Enabled state
        /// reflects the clipboard at that moment. Items are added in order 0 to 7, matching the
        /// branches in lvQue_Click; separators also get the handler but have no branch.
        /// </summary>
        private void lvQue_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu contextMenuPR = new ContextMenu();
                MenuItem item;

                item = new MenuItem();
                item.Index = 0;
                item.Text = "Add to Search List";
                item.Click += new System.EventHandler(this.lvQue_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 1;
                item.Text = "-";
                item.Click += new System.EventHandler(this.lvQue_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 2;
                item.Text = "Pack&Go";
                item.Click += new System.EventHandler(this.lvQue_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 3;
                item.Text = "-";
                item.Click += new System.EventHandler(this.lvQue_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 4;
                item.Text = "Copy";
                item.Click += new System.EventHandler(this.lvQue_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 5;
                item.Text = "Paste";
                IDataObject data = Clipboard.GetDataObject();
                // Paste is greyed out unless the clipboard holds a file drop list, which is the
                // only format lvQue_Click reads.
                if (!data.GetDataPresent(DataFormats.FileDrop)) item.Enabled = false;
                item.Click += new System.EventHandler(this.lvQue_Click);
                contextMenuPR.MenuItems.Add(item);


                item = new MenuItem();
                item.Index = 6;
                item.Text = "-";
                item.Click += new System.EventHandler(this.lvQue_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 7;
                item.Text = "Open File(s)";
                item.Click += new System.EventHandler(this.lvQue_Click);
                contextMenuPR.MenuItems.Add(item);

                // The cursor's screen position is converted to lvQue client coordinates so the
                // menu opens where the user clicked.
                contextMenuPR.Show(lvQue, lvQue.PointToClient(Cursor.Position));
            }
        }

        private void lvQue_Click(object sender, System.EventArgs e)
        {

            // Each lvQue row's Tag is a single path string. Every branch skips paths that no
            // longer exist on disk, except Paste, which reads the clipboard instead of the
            // selection.
            MenuItem Sender = sender as MenuItem;

            //-0-  Add to Search List
            //-1-  -
            //-2-  Pack&Go
            //-3-  -
            //-4-  Copy
            //-5-  Paste
            //-6-  -
            //-7-  Open File(s)
            if (Sender.Index == 0)
            {       //Add to Search List

                // Counts only files actually added; the panel expansion and tooltip follow only
                // when at least one was added.
                int i = 0;

                foreach (ListViewItem item in lvQue.SelectedItems)
                {
                    if (File.Exists(item.Tag as string))
                    {
                        addFileToFileSearch(item.Tag as string, "Add", "Files.png");
                        i++;
                    }
                }

                CommonCmd.SizeLastColumn(lvFileSearch);

                if (i > 0)
                {
                    xPanderPanelList1.Expand(xPanderPanel3);

                    // AutomaticDelay is set first because assigning it also resets AutoPopDelay
                    // (to ten times its value), InitialDelay and ReshowDelay. The lines that
                    // follow then override those to 1000, 0 and 0 ms instead of 10000, 1000 and
                    // 200.
                    Infotp.AutomaticDelay = 1000;
                    Infotp.AutoPopDelay = 1000;
                    // Set up the delays for the ToolTip. 
                    Infotp.InitialDelay = 0;
                    Infotp.ReshowDelay = 0;
                    // The ToolTip will be shown regardless of whether the form is active. 
                    Infotp.ShowAlways = true;

                    // For example, 3 added files with 10 rows in lvQue gives "<3> File(s) added to
                    // Waiting Room" and "Totaly <10> Files in Waiting Room". The tooltip is
                    // attached to lvFileSearch, and timer2 is started afterwards.
                    Infotp.SetToolTip(this.lvFileSearch, "<" + i.ToString() + "> File(s) added to Waiting Room" +
                    "\nTotaly <" + lvQue.Items.Count.ToString() + "> Files in Waiting Room");
                    timer2.Enabled = true;
                }


            }
            if (Sender.Index == 2)
            { //Pack&Go

                // Two passes over the selection: the first counts existing files to size the
                // array, and the second fills it in the same order.
                int i = 0;

                foreach (ListViewItem item in lvQue.SelectedItems)
                {
                    if (File.Exists(item.Tag as string))
                    {
                        i++;
                    }
                }
                {
                    // With no existing selected files, nothing is passed to AddFilesToPackAndGo
                    // and no tooltip is shown.
                    if (i == 0) return;
                    string[] filenames = new string[i];
                    int k = 0;
                    foreach (ListViewItem item in lvQue.SelectedItems)
                    {
                        if (File.Exists(item.Tag as string))
                        {
                            filenames[k] = item.Tag as string;
                            k++;
                        }
                    }
                    AddFilesToPackAndGo(filenames);
                }

                if (i > 0)
                {
                    // Expands xPanderPanel6 instead of xPanderPanel3, but the tooltip is still set
                    // on lvFileSearch.
                    xPanderPanelList1.Expand(xPanderPanel6);

                    Infotp.AutomaticDelay = 1000;
                    Infotp.AutoPopDelay = 1000;
                    // Set up the delays for the ToolTip. 
                    Infotp.InitialDelay = 0;
                    Infotp.ReshowDelay = 0;
                    // The ToolTip will be shown regardless of whether the form is active. 
                    Infotp.ShowAlways = true;
                    
                    Infotp.SetToolTip(this.lvFileSearch, "<" + i.ToString() + "> File(s) added to Pack&Go");
                    timer2.Enabled = true;
                }
            }

            // Same count-then-fill pattern as Pack&Go. The counter i is reset to 0 and reused as
            // the fill index, so after the loop it again equals the array length.
            if (Sender.Index == 4)
            {
                //"Copy"

                int i = 0;
                foreach (ListViewItem item in lvQue.SelectedItems)
                {
                    if (File.Exists(item.Tag as string))
                    {
                        i++;
                    }
                }
                if (i == 0) return;
                string[] filenames = new string[i];
                i = 0;
                foreach (ListViewItem item in lvQue.SelectedItems)
                {
                    if (File.Exists(item.Tag as string))
                    {
                        filenames[i] = item.Tag as string;
                        i++;
                    }
                }
                if (i > 0)
                {
                    // Puts the collected paths on the clipboard through DragUtil.CopyToClipboard;
                    // Paste in either list can read them back as a file drop list.
                    BwFilesCtrl.DragUtil.CopyToClipboard(false, filenames);
                }
            }

            // The FileDrop check is repeated because the clipboard can change between opening the
            // menu and clicking Paste. Each dropped path goes into lvQue with the source label
            // "ClipBoard".
            if (Sender.Index == 5)
            {
                IDataObject data = Clipboard.GetDataObject();
                if (!data.GetDataPresent(DataFormats.FileDrop)) return;

                string[] filenames = (string[])data.GetData(DataFormats.FileDrop);
                foreach (string s in filenames)
                {
                    AddFilesToQue(lvQue, s, "ClipBoard");
                }
            }

            // Process.Start opens each existing path with its associated program. A failure shows
            // its message and the loop continues with the next selected file.
            if (Sender.Index == 7)
            {
                foreach (ListViewItem item in lvQue.SelectedItems)
                {
                    if (File.Exists(item.Tag as string))
                    {
                        try
                        {
                            Process.Start(item.Tag as string);
                        }
                        catch (Exception exception)
                        {
                            MessageBox.Show(exception.Message);
                        }
                    }
                }

            }


        }

        /// <summary>
        /// All four resize handlers cast sender to ListView, so each must be attached only to
        /// ListView controls.
        /// </summary>
        private void lvFileSearchSynq_Resize(object sender, System.EventArgs e)
        {
            CommonCmd.SizeLastColumn((ListView)sender);

        }
        private void lvFileSearchResult_Resize(object sender, System.EventArgs e)
        {
            CommonCmd.SizeLastColumn((ListView)sender);
        }
        private void lvFileSearch_Resize(object sender, System.EventArgs e)
        {
            CommonCmd.SizeLastColumn((ListView)sender);
        }
        private void lvQue_Resize(object sender, System.EventArgs e)
        {
            CommonCmd.SizeLastColumn((ListView)sender);
        }

        /// <summary>
        /// Same item layout as the lvQue menu, but the texts are fetched for UserLng through
        /// GetLanguageValue. The Index values 0 to 7 must match the branches in lvPandG_Click.
        /// </summary>
        private void lvPandG_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu contextMenuPR = new ContextMenu();
                MenuItem item;

                item = new MenuItem();
                item.Index = 0;
                item.Text = GetLanguageValue("Upload To Valnetix", "BwCommon", "MenuUpload", UserLng);
                item.Click += new System.EventHandler(this.lvPandG_Click);
                contextMenuPR.MenuItems.Add(item);


                item = new MenuItem();
                item.Index = 1;
                item.Text = "-";
                item.Click += new System.EventHandler(this.lvPandG_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 2;
                item.Text = GetLanguageValue("Add to Searchlist", "BwCommon", "MenuAddToSearchlist", UserLng);
                item.Click += new System.EventHandler(this.lvPandG_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 3;
                item.Text = "-";
                item.Click += new System.EventHandler(this.lvPandG_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 4;
                item.Text = GetLanguageValue("Copy", "BwCommon", "MenuCopy", UserLng);
                item.Click += new System.EventHandler(this.lvPandG_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 5;
                item.Text = GetLanguageValue("Paste", "BwCommon", "MenuPaste", UserLng);
                IDataObject data = Clipboard.GetDataObject();
                if (!data.GetDataPresent(DataFormats.FileDrop)) item.Enabled = false;
                item.Click += new System.EventHandler(this.lvPandG_Click);
                contextMenuPR.MenuItems.Add(item);


                item = new MenuItem();
                item.Index = 6;
                item.Text = "-";
                item.Click += new System.EventHandler(this.lvPandG_Click);
                contextMenuPR.MenuItems.Add(item);

                item = new MenuItem();
                item.Index = 7;
                item.Text = GetLanguageValue("Open File(s)", "BwCommon", "MenuOpenFiles", UserLng);
                item.Click += new System.EventHandler(this.lvPandG_Click);
                contextMenuPR.MenuItems.Add(item);

                contextMenuPR.Show(lvPandG, lvPandG.PointToClient(Cursor.Position));
            }
        }

        private void lvPandG_Click(object sender, System.EventArgs e)
        {
            // Each lvPandG row's Tag is an ArrayList of path strings, so one row can stand for
            // several files. Every branch iterates the entries of all selected rows.
            MenuItem Sender = sender as MenuItem;

            if (Sender.Index == 0)
            {       //Send to Valnetix

                // Counts every entry with no existence check and is used only to return early when
                // the selection holds none; for example, rows holding 3 and 2 paths give 5.
                int i = 0;
                foreach (ListViewItem item in lvPandG.SelectedItems)
                {
                    for (int j = 0; j < ((ArrayList)item.Tag).Count; j++)
                    {
                        i++;
                    }

                }
                if (i == 0) return;



                // Each path is queued in FrmPlaceFiles with the label "P&G". SetUpForm is called
                // only after the queue, the bwProjects credentials and the project node are set,
                // and the form is then shown modally.
                BwLocateAndAnalyse.FrmPlaceFiles fss = new BwLocateAndAnalyse.FrmPlaceFiles();
                fss.SetLanguage(CommonCmd.GetLanguageValue("Send to Valnetix", "BwReferenceFiles", "FormText", UserLng), UserLng);

                i = 0;
                foreach (ListViewItem item in lvPandG.SelectedItems)
                {
                    for (int j = 0; j < ((ArrayList)item.Tag).Count; j++)
                    {
                        fss.AddFilesToQue((string)((ArrayList)item.Tag)[j], "P&G");
                        i++;
                    }
                }
                fss.Password = bwProjects.Password;
                fss.UserName = bwProjects.UserName;

                // The project node here comes from bwProjects' selection, whereas the download
                // path in llvFileSearchSynq_Click reads bwFolders.
                System.Windows.Forms.TreeNode Tnode = bwProjects.GetSelectedNode();
                ProjectNodeTag pnt = Tnode.Tag as ProjectNodeTag;

                fss.ActivProjektNode = pnt;

                fss.SetUpForm();

                fss.StartPosition = FormStartPosition.CenterScreen;
                fss.ShowDialog();
            }

            // Adds every entry to the search list without checking that it exists, unlike the Copy
            // and Open branches. The tooltip then reports i and the current total in lvFileSearch.
            if (Sender.Index == 2)
            {       //Add to Search List

                int i = 0;

                foreach (ListViewItem item in lvPandG.SelectedItems)
                {
                    for (int j = 0; j < ((ArrayList)item.Tag).Count; j++)
                    {
                        addFileToFileSearch((string)((ArrayList)item.Tag)[j], "P&G", "Files.png");
                        i++;
                    }
                }

                CommonCmd.SizeLastColumn(lvFileSearch);

                if (i > 0)
                {
                    xPanderPanelList1.Expand(xPanderPanel3);

                    // Same delay order as in lvQue_Click: AutomaticDelay first, then the explicit
                    // overrides.
                    Infotp.AutomaticDelay = 1000;
                    Infotp.AutoPopDelay = 1000;
                    // Set up the delays for the ToolTip. 
                    Infotp.InitialDelay = 0;
                    Infotp.ReshowDelay = 0;
                    // The ToolTip will be shown regardless of whether the form is active. 
                    Infotp.ShowAlways = true;

                    Infotp.SetToolTip(this.lvFileSearch, "<" + i.ToString() + "> File(s) added to Searchlist" +
                    "\nTotaly <" + lvFileSearch.Items.Count.ToString() + "> Files in Searchlist Room");
                    timer2.Enabled = true;
                }

            }
            // Flattens the existing paths of all selected rows into one array in two passes: the
            // first sizes the array and the second fills it.
            if (Sender.Index == 4)
            {
                //"Copy"

                int i = 0;
                foreach (ListViewItem item in lvPandG.SelectedItems)
                {
                    for (int j = 0; j < ((ArrayList)item.Tag).Count; j++)
                    {
                        if (File.Exists((string)((ArrayList)item.Tag)[j]))
                        {
                            i++;
                        }
                    }
                }
                if (i == 0) return;
                string[] filenames = new string[i];
                i = 0;
                foreach (ListViewItem item in lvPandG.SelectedItems)
                {
                    for (int j = 0; j < ((ArrayList)item.Tag).Count; j++)
                    {
                        if (File.Exists((string)((ArrayList)item.Tag)[j]))
                        {
                            filenames[i] = (string)((ArrayList)item.Tag)[j];
                            i++;
                        }
                    }
                }
                if (i > 0)
                {
                    BwFilesCtrl.DragUtil.CopyToClipboard(false, filenames);
                }
            }

            // The clipboard's file paths are handed over as one array, so AddFilesToPackAndGo
            // receives them together rather than one at a time.
            if (Sender.Index == 5)
            {

                IDataObject data = Clipboard.GetDataObject();
                if (!data.GetDataPresent(DataFormats.FileDrop)) return;

                string[] filenames = (string[])data.GetData(DataFormats.FileDrop);
                AddFilesToPackAndGo(filenames);
            }

            // Opens each existing entry with its associated program; an error is shown and the
            // loop moves on.
            if (Sender.Index == 7)
            {
                foreach (ListViewItem item in lvPandG.SelectedItems)
                {
                    for (int j = 0; j < ((ArrayList)item.Tag).Count; j++)
                    {
                        if (File.Exists((string)((ArrayList)item.Tag)[j]))
                        {
                            try
                            {
                                Process.Start((string)((ArrayList)item.Tag)[j]);


                            }
                            catch (Exception exception)
                            {
                                MessageBox.Show(exception.Message);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Toolbar shortcut for the same upload as menu Index 0 in llvFileSearchSynq_Click.
        /// </summary>
        private void pictureUpload_Click(object sender, System.EventArgs e)
        {
            SendToBW();
        }

        /// <summary>
        /// Toolbar shortcut for the same download as menu Index 2 in llvFileSearchSynq_Click, with
        /// the same localized texts.
        /// </summary>
        private void pictureDownload_Click(object sender, System.EventArgs e)
        {
            string BottonText = GetLanguageValue("Download [?] file(s)", "BwCommon", "DownloadFiles", UserLng);
            string BW_Mark = GetLanguageValue("Download", "BwCommon", "DownloadMark", UserLng);
            GetFromBW(lvFileSearchSynq, BottonText, BW_Mark, "", true);
        }


        private void lvFileSearchResult_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // Starts a move drag whose payload is the dragged ListViewItem itself.
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void lvFileSearchResult_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Accepts only data stored under the ListViewItem type name; any other data leaves
            // Effect unchanged, so the drop is not offered.
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        private void xPanderPanel2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A "Refresh" completion first refreshes the status shown in bwFiles1's grid. Every
        /// completion, whatever its reason, is then re-raised with this control's args type,
        /// passing the same files list.
        /// </summary>
        private void bwFolders_EventCompleteDone(object sender, BwProjects.EventCompleteArgs e)
        {
            if (e.reason == "Refresh")
            {
                bwFiles1.RefreshStatusInGrid(true);
            }

            EventCompleteArgs ecev = new EventCompleteArgs(e.reason, e.status, e.files);
            OnEventCompleteDone(ecev);

        }

        private void lvPredefFiles_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // Pressing Delete asks through DoDeleteFromGrid with localized texts, and the
                // predefined file list is written back only when that call returns true.
                if (DoDeleteFromGrid(lvPredefFiles, e,
                                    GetLanguageValue("Do you want to Remove <?> selected filetypes from list?", "BwCommon", "QuestionRemoveFiletypesFromList", UserLng),
                                    GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng))) WritePredefsFiles();
            }
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            // Fits tabControl1 inside panel3 with the left offset as a margin on both sides; for
            // example, width 400 and left 5 give 390. lvPredefFiles is kept 2 px narrower than
            // tabPage2 with a 4 px bottom gap.
            tabControl1.Size = new Size(panel3.Width - panel3.Left * 2, panel3.Height - tabControl1.Top);
            lvPredefFiles.Size = new Size(tabPage2.Width - 2, tabPage2.Height - lvPredefFiles.Top - 4);
        }

        /// <summary>
        /// Reacts only to bwFolders menu index 12 with a node selected. It gathers all files and
        /// folder counts, picks the project number and report template, shows the report modally,
        /// and then refreshes the folder tree.
        /// </summary>
        private void bwFolders_EventMenuCompleteDone(object sender, BwProjects.MenuCompleteArgs e)
        {
            if (e.index != 12) return;

            if (bwFolders.GetSelectedNode() == null) return;

            System.Windows.Forms.TreeNode Tnode = bwFolders.GetSelectedNode();
            ProjectNodeTag pnt = Tnode.Tag as ProjectNodeTag;

            string rootFolderCount = "0";
            string subFolderCount = "0";
            string fileCount = "0";
            ArrayList notInSync = new ArrayList();

            // SearchAllFiles returns the file list and fills the three counts (as strings) and the
            // notInSync list through ref parameters.
            List<BwFileHelper> list = bwFolders.SearchAllFiles(ref rootFolderCount, ref subFolderCount, ref fileCount, ref notInSync);

            string valnetixProjectNo = "";
            // Takes the first non-empty project number: for values "", "", "123" the result is
            // "123". If every value is empty it stays "".
            foreach (BwFileHelper bfh in list)
            {
                if (bfh.projectnumber != "")
                {
                    valnetixProjectNo = bfh.projectnumber;
                    break;
                }
            }

            string commmonFilesFolder = RegistryHelper.GetCommonFilesFolder();

            // With no common files folder the report stops here, because both the template
            // configuration and the template itself are read from below that folder.
            if (commmonFilesFolder == "")
            {
                MessageBox.Show("Common Folder Not Set.");
                return;
            }
            string report_template = bwFiles1.GetTemplate(commmonFilesFolder + "\\BW_Templates\\Bw-Templates-Configuration.Xml", valnetixProjectNo);

            FrmReport fr = new FrmReport();
            fr.SetWsTipsConnection(ApplicationName, UserWnTipsId);

            // Default report directory is the project catalog for the found number; it is replaced
            // below when the node has a LocalPath.
            string direcory = CommonCmd.GetLocalProjectCatalog("ValnetixProjects",valnetixProjectNo,"");

            if (pnt.LocalPath != null)
            {
                System.IO.DirectoryInfo an = new DirectoryInfo(pnt.LocalPath);
                string dname = an.Name;
                // Removes the folder's own name from its full path to get its parent: for
                // "C:\P\Proj1", Name is "Proj1" and comPath is "C:\P\", which then goes through
                // StripLastBackSpace.
                string comPath = an.FullName.Substring(0, an.FullName.Length - an.Name.Length);
                direcory = CommonCmd.StripLastBackSpace(comPath);
            }



            // SetupGrid takes the template path, the bwFiles1 credentials, the directory and the
            // project number, and is called before FillData loads the file list and counts.
            fr.SetupGrid(commmonFilesFolder + "\\BW_Templates\\" + report_template, bwFiles1.UserName, bwFiles1.Password, direcory, valnetixProjectNo);
            fr.FillData(list, rootFolderCount, subFolderCount, fileCount, notInSync);
            fr.SetLanguage(CommonCmd.GetLanguageValue("Files Report", "BwShowAllFiles", "FormText", UserLng), UserLng);
            fr.ShowDialog();

            // Runs after the modal report closes, so the selected folder and its subfolders are
            // rebuilt once the user is done with the report.
            bwFolders.RefreshAndRecreateSelectedFolderAndSubs();

        }

        private void bg_DoFilesReportCompleted(object sender, FrmFolderFilesBackWorker.CompletedArgs e)
        {

        }

        private void xPanderPanel5_Click(object sender, EventArgs e)
        {

        }

        private void xPanderPanel1_Resize(object sender, EventArgs e)
        {

        }

        private void bwLogin1_Load(object sender, EventArgs e)
        {

        }
    }
}
