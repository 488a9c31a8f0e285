/*
 * Drives the file-search part of the control: it fills the search list, shows background search
 * results, and offers actions through right-click menus, drag-and-drop, the clipboard and the
 * Delete key. Progress events from the background search come in through bg_GetFolders_prg, which
 * marshals onto the UI thread and hands each file record to SetSearchStatus, and that method
 * builds a row for it in the result list. bg_GetFoldersCompleted restores the Search and Stop
 * buttons and releases the worker. The two context menus pass work to their click handlers by
 * MenuItem.Index, so the order in which items are built and the index checks in the handlers must
 * stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Bw_Common; 
using System.Drawing;
using System.ServiceModel;
using System.Collections;
using System.ComponentModel;

namespace BwIntegrator
{
    public partial class ValnetixCtrl : UserControl
    {
        /// <summary>
        /// Runs when the background search worker finishes: it hides the Stop button, enables
        /// Search again, disposes the worker, clears the field and resets CancelRun to false. When
        /// called from the worker thread, the same steps are marshalled through Invoke, and any
        /// exception inside that delegate is swallowed.
        /// </summary>
        private void bg_GetFoldersCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler s = delegate
                {
                    try
                    {
                        btnStop.Visible = false;
                        btnSok.Enabled = true;
                        bg.Dispose();
                        bg = null;
                        CancelRun = false;
                    }
                    catch (Exception) { }
                };

                this.Invoke(s);
            }
            else
            {
                btnStop.Visible = false;
                btnSok.Enabled = true;
                bg.Dispose();
                bg = null;
                CancelRun = false;
            }
        }

        /// <summary>
        /// Looks through the result list's groups by header text and returns the first group whose
        /// header equals LvName exactly, or null when none matches.
        /// </summary>
        private ListViewGroup GetLvGroup(string LvName)
        {
            foreach (ListViewGroup lvg in lvFileSearchResult.Groups)
            {
                if (lvg.Header == LvName) return lvg;
            }
            return null;
        }

        /// <summary>
        /// Turns one search hit into a row in lvFileSearchResult. The columns are name, status
        /// (meta20), size in KB, remote creation date and remote path, and the BwFileHelper is kept
        /// in Tag. NumberOfFiles selects the layout: -1 puts the row into one of the fixed status
        /// groups, 0 adds a red "Not Found" row, and any other value files the row under a group
        /// named after the file. Exceptions are shown in a message box instead of being thrown.
        /// </summary>
        private void SetSearchStatus(BwWrapper.BwFileHelper BwF, int NumberOfFiles)
        {
            try
            {
                // Records with an empty MD5 skip the result row. A zero NumberOfFiles still adds
                // the "Not Found" row further down, whether or not this block ran.
                if (BwF.MD5 != "")
                {

                    // Stays 0 (no direction) when there is no local path or the local file does
                    // not exist, so the UPLOAD and DOWNLOAD branches below run only for a local
                    // copy that exists.
                    int iCompareBigger = 0;
                    FileInfo f = null;
                    if (BwF.localfilepath != "")
                    {
                        f = new FileInfo(BwF.localfilepath);
                        if (f.Exists)
                        {
                            // Rebuilds the local write time with seconds and fractions set to zero
                            // before comparing, so a file written at 14:32:47 counts as 14:32:00
                            // and sub-minute differences from the remote date are ignored.
                            DateTime fileDateTime = new DateTime(f.LastWriteTime.Year, f.LastWriteTime.Month, f.LastWriteTime.Day, f.LastWriteTime.Hour, f.LastWriteTime.Minute, 0);
                            /// local -1 remote 1 All equal 0.
                            iCompareBigger = CommonCmd.CompareFileDates(BwF.created, fileDateTime);
                        }
                    }

                    ListViewItem li = new ListViewItem(BwF.fileName);
                    li.SubItems.Add(BwF.meta20);
                    // Whole kilobytes, rounded down: a size of 5000 bytes gives 5000 / 1024.0 =
                    // 4.88, which floors to 4 and shows as "4".
                    double fsize = (Math.Floor(BwF.size / 1024.0));
                    li.SubItems.Add((Math.Round(fsize, 0)).ToString());
                    li.SubItems.Add(BwF.created.ToString());
                    li.SubItems.Add(BwF.filepath);
                    li.Tag = BwF;
                    // -1 is the layout for status-based grouping: group 0 takes rows whose status
                    // is "Equal", and the other groups take changed, located and not-found rows.
                    if (NumberOfFiles == -1)
                    {
                        if (BwF.meta20 == "Equal")
                        {
                            li.ImageKey = "ListCheck.png";
                            li.Group = lvFileSearchResult.Groups[0];
                        }
                        else
                        {
                            li.ImageKey = "file-refresh.ico";
                            // A negative comparison relabels the row "(UPLOAD)" in blue and a
                            // positive one "(DOWNLOAD)" in green. Each replaces the refresh icon
                            // set just above.
                            if (iCompareBigger < 0)
                            {
                                li.SubItems[1].Text = "(UPLOAD)";
                                li.ForeColor = Color.Blue;
                                li.ImageKey = "File_upload.png";
                            }
                            if (iCompareBigger > 0)
                            {
                                li.SubItems[1].Text = "(DOWNLOAD)";
                                li.ForeColor = Color.Green;
                                li.ImageKey = "File_download.png";
                            }
                            // A local path that is missing on disk, or no local path at all (f
                            // stays null), marks the row "Located" with the Valnetix icon.
                            if (f != null)
                            {
                                if (!f.Exists)
                                {
                                    li.ImageKey = "Valnetix-A.png";
                                    li.Group = lvFileSearchResult.Groups[3];
                                    li.SubItems[1].Text = "Located";
                                }
                            }
                            else
                            {
                                li.ImageKey = "Valnetix-A.png";
                                li.Group = lvFileSearchResult.Groups[3];
                                li.SubItems[1].Text = "Located";
                            }
                            li.Group = lvFileSearchResult.Groups[1];
                        }
                    }
                    else
                    {
                        // Per-file layout: each distinct file name gets its own group, made once
                        // and then reused by GetLvGroup. Several hits for the same name therefore
                        // end up listed together.
                        ListViewGroup lvgr = null;
                        lvgr = GetLvGroup(BwF.fileName);
                        if (lvgr == null)
                        {
                            lvgr = new ListViewGroup(BwF.fileName);
                            lvFileSearchResultGroups.Add(lvgr);
                            lvFileSearchResult.Groups.AddRange(lvFileSearchResultGroups);
                        }

                        if (BwF.meta20 == "Equal")
                        {
                            li.ImageKey = "ListCheck.png";
                        }
                        else
                        {
                            if (iCompareBigger < 0)
                            {
                                li.SubItems[1].Text = "(UPLOAD)";
                                li.ForeColor = Color.Blue;
                                li.ImageKey = "File_upload.png";
                            }
                            if (iCompareBigger > 0)
                            {
                                li.SubItems[1].Text = "(DOWNLOAD)";
                                li.ForeColor = Color.Green;
                                li.ImageKey = "File_download.png";
                            }
                            li.ImageKey = "PlainProgressPainter.ico";
                        }
                        if (f != null)
                        {
                            if (!f.Exists)
                            {
                                li.ImageKey = "Valnetix-A.png";
                                li.Group = lvFileSearchResult.Groups[3];
                                li.SubItems[1].Text = "Located";
                            }
                        }
                        else
                        {
                            li.ImageKey = "Valnetix-A.png";
                            li.Group = lvFileSearchResult.Groups[3];
                            li.SubItems[1].Text = "Located";
                        }
                        li.Group = lvgr;
                    }
                    lvFileSearchResult.Items.Add(li);
                }
                // Zero hits produces a red "Not Found" row in group 2.
                // lvFileSearchResult_MouseDown later checks for this exact status text.
                if (NumberOfFiles == 0)
                {
                    ListViewItem li = new ListViewItem(BwF.fileName);
                    li.SubItems.Add("Not Found");
                    li.Tag = BwF;
                    li.ImageKey = "ListRemove.png";
                    li.Group = lvFileSearchResult.Groups[2];
                    ListViewItem l = lvFileSearchResult.Items.Add(li);
                    l.ForeColor = Color.Red;

                }
                // Resizes the last column after each row is added so the path column fills the
                // remaining width.
                CommonCmd.SizeLastColumn(lvFileSearchResult);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Progress handler for the background search. Its whole body runs inside a delegate that
        /// is passed to Invoke, so every list view change happens on the UI thread. The first
        /// branch handles records flagged DisplayInBwFileHelper and the Finished, Error and
        /// InProgress states. All other events can only add a bold header row.
        /// </summary>
        private void bg_GetFolders_prg(object sender, BwWrapper.BwEnums.ProgressEventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler s = delegate
                {
                    string msg = e.Msg;

                    BwWrapper.BwFileHelper BwF = e.BwFile;
                    if ((BwF.DisplayInBwFileHelper == true) || (e.ProgressStatus == BwWrapper.BwEnums.ProgressState.Finished
                        || e.ProgressStatus == BwWrapper.BwEnums.ProgressState.Error
                        || e.ProgressStatus == BwWrapper.BwEnums.ProgressState.InProgress))
                    {
                        // A Finished or Error event whose NumberOfFiles is -1 ends here without
                        // adding anything.
                        if ((e.ProgressStatus == BwWrapper.BwEnums.ProgressState.Finished
                            || e.ProgressStatus == BwWrapper.BwEnums.ProgressState.Error)
                            && (e.NumberOfFiles == -1)) return;

                        if (e.ProgressStatus == BwWrapper.BwEnums.ProgressState.Finished
                            || e.ProgressStatus == BwWrapper.BwEnums.ProgressState.Error)
                        {
                            if (e.ProgressStatus == BwWrapper.BwEnums.ProgressState.Finished)
                            {
                                if (e.NumberOfFiles == -1) SetSearchStatus(BwF, e.NumberOfFiles);
                                // An IntValue of zero on Finished raises the completion event. Its
                                // message counts every row now in the result list, header rows
                                // included.
                                if (e.IntValue == 0)
                                {
                                    EventCompleteArgs ea = new EventCompleteArgs("Files Found (not synced): " + lvFileSearchResult.Items.Count, "OK", new ArrayList());
                                    OnEventCompleteDone(ea);
                                }
                            }
                            else
                            {
                                // Error events show the event's message text in a message box.
                                MessageBox.Show(msg);
                            }
                        }
                        else
                        {
                            if (e.ProgressStatus == BwWrapper.BwEnums.ProgressState.InProgress)
                            {
                                if(e.NumberOfFiles == -1) SetSearchStatus(BwF, e.NumberOfFiles);
                            }
                        }
                    }
                    else
                    {
                        // A bold header row is added only when StringValue2 contains "Top". It has
                        // no Tag, so lvFileSearchResult_MouseDown deselects it and no file action
                        // reaches it.
                        if (e.StringValue2.Contains("Top"))
                        {
                            ListViewItem li = new ListViewItem(e.StringValue);
                            li.ImageKey = "BWFiles.png";
                            li.Font = new Font(lvFileSearchResult.Font, FontStyle.Bold);
                            lvFileSearchResult.Items.Add(li);
                        }
                    }

                };

                this.Invoke(s);
            }
        }

        /// <summary>
        /// Shared Delete-key handler for the list views. It asks for confirmation using the
        /// localized question and caption, removes the selected items only if the answer is Yes,
        /// and returns true only in that case. Any other key returns false with nothing changed.
        /// </summary>
        private bool DoDeleteFromGrid(object sender, KeyEventArgs e, string QuestString, string QuestMark)
        {
            ListView lv = (ListView)sender;
            if (e.KeyCode == Keys.Delete)
            {
                DialogResult dr;
                string str = "";
                str = QuestString.Replace("[?]", "<" + lv.SelectedItems.Count.ToString() + ">");
                string cap = QuestMark;
                dr = MessageBox.Show(str, cap, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr != DialogResult.Yes) return false;
                foreach (ListViewItem li in lv.SelectedItems)
                {
                    li.Remove();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Delete in the result list removes rows after a localized confirmation.
        /// </summary>
        private void lvFileSearchResult_KeyDown(object sender, KeyEventArgs e)
        {
            DoDeleteFromGrid(lvFileSearchResult, e, GetLanguageValue("Do you want to Remove <?> selected files from list?", "BwCommon", "QuestionRemoveFromList", UserLng), GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng));
        }

        /// <summary>
        /// Left-button press on the gradient label stores the screen mouse position and the current
        /// splitter distance. MouseMove uses both values as the baseline for resizing.
        /// </summary>
        private void labelGradient8_MouseDown(object sender, MouseEventArgs e)
        {
            MouseButtons btn = e.Button;
            if (btn != MouseButtons.Left) { return; }
            distanceFormMouse = System.Windows.Forms.Control.MousePosition;
            distanceSplitter = splitContainer7.SplitterDistance;
        }

        /// <summary>
        /// Moves splitContainer7's splitter by the vertical mouse travel since MouseDown. For
        /// example, pressing at screen Y 500 with the splitter at 300 and moving to Y 460 gives
        /// distanceY 40, so the splitter goes to 260. Dragging up shrinks the top panel.
        /// </summary>
        private void labelGradient8_MouseMove(object sender, MouseEventArgs e)
        {
            int distanceY;
            MouseButtons btn = e.Button;
            if (btn != MouseButtons.Left) { return; }
            distanceY = distanceFormMouse.Y - System.Windows.Forms.Control.MousePosition.Y;
            // SplitterDistance throws when the value falls outside the panels' allowed range. The
            // exception is swallowed, so the splitter simply stays put at its limits while
            // dragging.
            try
            {
                splitContainer7.SplitterDistance = distanceSplitter - distanceY;
            }
            catch { }
            splitContainer7.Refresh();
        }

        /// <summary>
        /// Column header click: a second click on the same column flips between ascending and
        /// descending order, and a click on a new column sorts it ascending. Sort then applies
        /// lvwColumnSorter, and any exception from sorting is ignored.
        /// </summary>
        private void lvFileSearch_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == System.Windows.Forms.SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
            }
            try
            {
                lvFileSearch.Sort();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Delete in the search list removes entries after the same localized confirmation as in
        /// the result list.
        /// </summary>
        private void lvFileSearch_KeyDown(object sender, KeyEventArgs e)
        {

            DoDeleteFromGrid(lvFileSearch, e, GetLanguageValue("Do you want to Remove <?> selected files from list?", "BwCommon", "QuestionRemoveFromList", UserLng), GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng));
        }

        /// <summary>
        /// A dragged ListViewItem from within the application is accepted as a move. Anything else,
        /// such as files from Explorer, gets its drag effect from BwDragDropCls.ShowDragStatus.
        /// </summary>
        private void lvFileSearch_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                e.Effect = DragDropEffects.Move;
            }
            else BwWrapper.BwDragDropCls.ShowDragStatus(sender, e, IsDragging);
        }

        /// <summary>
        /// Handles two kinds of drop. A ListViewItem dropped onto a search-list row starts a
        /// download into that row's folder. Files dropped from Explorer are added to the search
        /// list.
        /// </summary>
        private void lvFileSearch_DragDrop(object sender, DragEventArgs e)
        {
            /// Drag to other list 
            if (e.Data.GetDataPresent("System.Windows.Forms.ListViewItem", false))
            {
                // The drop point arrives in screen coordinates and is converted to client
                // coordinates before the hit test. A drop on empty space, or on a row without a
                // Tag, does nothing.
                Point pos = ((ListView)sender).PointToClient(new Point(e.X, e.Y));
                ListViewItem li = ((ListView)sender).GetItemAt(pos.X, pos.Y);
                if (li == null) return;
                if (li.Tag == null) return;
                // Search-list rows carry a local file path string in Tag. The drop goes ahead only
                // if that file exists, and its folder becomes the download destination.
                FileInfo f = new FileInfo(li.Tag as string);
                if (!f.Exists) return;
                ListViewItem lvi = (ListViewItem)e.Data.GetData("System.Windows.Forms.ListViewItem");
                lvFileSearch.SelectedItems.Clear();
                li.Selected = true;
                ListView orgLV = lvi.ListView;
                string QuestString = GetLanguageValue("Download [?] file(s) to folder: \n [#]", "BwCommon", "DownloadFilesToFolder", UserLng);
                string QuestMark = GetLanguageValue("Download", "BwCommon", "DownloadMark", UserLng);
                // The language text holds [#] for the folder and a literal backslash-n for a line
                // break. Both are replaced here before the prompt goes to GetFromBW along with the
                // list the dragged item came from.
                QuestString = QuestString.Replace("[#]", "<" + f.DirectoryName + ">");
                QuestString = QuestString.Replace("\\n", "\r\n");

                GetFromBW(orgLV, QuestString, QuestMark, f.DirectoryName, false);
                return;
            }


            /// Drag from Explorer
            List<BwWrapper.BwFileHelper> SelectedFiles = new List<BwWrapper.BwFileHelper>();
            BwWrapper.ProjectNodeTag ptag = new BwWrapper.ProjectNodeTag();
            // FilterFiles fills SelectedFiles through the ref argument from the dropped data. Each
            // entry is then added by joining its folder and file name with a backslash.
            BwWrapper.BwDragDropCls.FilterFiles(sender, e, ptag, ref SelectedFiles, false, "", "", "");
            foreach (BwWrapper.BwFileHelper BwF in SelectedFiles)
            {
                addFileToFileSearch(BwF.localfilepath + "\\" + BwF.fileName, "DragDrop", "Files.png");
            }
            CommonCmd.SizeLastColumn(lvFileSearch);

        }

        /// <summary>
        /// One-shot notice: the timer disables itself first and then shows a 3-second balloon with
        /// the count kept as a string in timer1.Tag and the current Waiting Room total. When panel
        /// 2 is expanded, the balloon is anchored to labelGradient2, otherwise to panel1.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            ToolTip tip = new ToolTip();
            tip.IsBalloon = true;
            if (ActivePanel == 2)
                tip.Show("<" + (string)timer1.Tag + "> File(s) added to Waiting Room\nTotaly <" + lvQue.Items.Count.ToString() + "> Files in Waiting Room", labelGradient2, 3000);
            else
                tip.Show("<" + (string)timer1.Tag + "> File(s) added to Waiting Room\nTotaly <" + lvQue.Items.Count.ToString() + "> Files in Waiting Room", panel1, 3000);
        }

        /// <summary>
        /// Each PanelExpanding handler records which xPander panel is open. timer1_Tick reads
        /// ActivePanel to decide where its balloon appears.
        /// </summary>
        private void xPanderPanel1_PanelExpanding(object sender, BSE.Windows.Forms.XPanderStateChangeEventArgs e)
        {
            ActivePanel = 1;
        }

        private void xPanderPanel2_PanelExpanding(object sender, BSE.Windows.Forms.XPanderStateChangeEventArgs e)
        {
            ActivePanel = 2;
        }

        private void xPanderPanel3_PanelExpanding(object sender, BSE.Windows.Forms.XPanderStateChangeEventArgs e)
        {
            ActivePanel = 3;
        }
        
        private void xPanderPanel4_PanelExpanding(object sender, BSE.Windows.Forms.XPanderStateChangeEventArgs e)
        {
            ActivePanel = 4;
        }

        private void xPanderPanel5_PanelExpanding(object sender, BSE.Windows.Forms.XPanderStateChangeEventArgs e)
        {
            ActivePanel = 5;
        }
                

        private void xPanderPanel6_PanelExpanding(object sender, BSE.Windows.Forms.XPanderStateChangeEventArgs e)
        {
            ActivePanel = 6;
        }

        /// <summary>
        /// Builds the search list's right-click menu fresh on each right-click. The Index given to
        /// each item is the value lvFileSearch_Click dispatches on, so moving or inserting items
        /// means renumbering both methods together. Separators also carry indexes and the click
        /// handler.
        /// </summary>
        private void lvFileSearch_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu contextMenu1 = new ContextMenu();
                MenuItem m1 = new MenuItem();

                m1.Index = 0;
                m1.Text = GetLanguageValue("Search for Files", "BwCommon", "MenuSearchForFiles", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 1;
                m1.Text = "-";
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 2;
                m1.Text = GetLanguageValue("Upload To Valnetix", "BwCommon", "MenuUpload", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 3;
                m1.Text = "-";
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 4;
                m1.Text = GetLanguageValue("Pack&Go", "BwCommon", "MenuPackAndGo", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 5;
                m1.Text = "-";
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 6;
                m1.Text = GetLanguageValue("Copy", "BwCommon", "MenuCopy", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 7;
                m1.Text = GetLanguageValue("Paste", "BwCommon", "MenuPaste", UserLng);
                // Paste is enabled when the clipboard holds either a file drop list or text. Text
                // is later read as file names to search for.
                IDataObject iData = Clipboard.GetDataObject();
                if (!iData.GetDataPresent(DataFormats.FileDrop)) m1.Enabled = false;
                if (!m1.Enabled)
                {
                    if (iData.GetDataPresent(DataFormats.Text)) m1.Enabled = true;
                }
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 8;
                m1.Text = "-";
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 9;
                m1.Text = GetLanguageValue("Open File(s)", "BwCommon", "MenuOpenFiles", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                contextMenu1.MenuItems.Add(m1);

                // The AutoCAD items (indexes 10 to 16) are added only when _isAcadHosted is set,
                // and the click handler checks the same flag before acting on them.
                if (_isAcadHosted)
                {
                    m1 = new MenuItem();
                    m1.Index = 10;
                    m1.Text = "-";
                    m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                    contextMenu1.MenuItems.Add(m1);

                    m1 = new MenuItem();
                    m1.Index = 11;
                    m1.Text = GetLanguageValue("AutoCAD - Refresh List, Search For Missing Files and Create Project", "BwIntegrator", "MenuAcadRefreshMissingFilesCreateProject", UserLng);
                    m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                    contextMenu1.MenuItems.Add(m1);

                    m1 = new MenuItem();
                    m1.Index = 12;
                    m1.Text = "-";
                    m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                    contextMenu1.MenuItems.Add(m1);

                    m1 = new MenuItem();
                    m1.Index = 13;
                    m1.Text = GetLanguageValue("AutoCAD - Unload Selected Files", "BwIntegrator", "MenuAcadUnloadSelectedFiles", UserLng);
                    m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                    contextMenu1.MenuItems.Add(m1);

                    m1 = new MenuItem();
                    m1.Index = 14;
                    m1.Text = GetLanguageValue("AutoCAD - Reload Selected Files", "BwIntegrator", "MenuAcadReloadSelectedFiles", UserLng);
                    m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                    contextMenu1.MenuItems.Add(m1);

                    m1 = new MenuItem();
                    m1.Index = 15;
                    m1.Text = "-";
                    m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                    contextMenu1.MenuItems.Add(m1);

                    m1 = new MenuItem();
                    m1.Index = 16;
                    m1.Text = GetLanguageValue("AutoCAD - Bind Xref's and Send Files(s) to Valnetix", "BwIntegrator", "MenuAcadBindFiles", UserLng);
                    m1.Click += new System.EventHandler(this.lvFileSearch_Click);
                    contextMenu1.MenuItems.Add(m1);
                }

                contextMenu1.Show(lvFileSearch, lvFileSearch.PointToClient(Cursor.Position));
            }
        }

        /// <summary>
        /// Dispatches a search-list menu click by its Index: 0 starts a search, 2 uploads, 4 adds
        /// to Pack&amp;Go, 6 copies, 7 pastes, 9 opens files, and 11, 13, 14 and 16 raise AutoCAD
        /// requests. Separator indexes have no branch.
        /// </summary>
        private void lvFileSearch_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem.Index == 0)
            {
                // Search calls the Search button handler directly, so the menu and the button
                // follow the same path.
                btnSok_Click(btnSok, EventArgs.Empty);
            }
            if (menuItem.Index == 2)
            {
                if (lvFileSearch.SelectedItems.Count == 0) return;
                // Upload sends only selected rows whose Tag path exists on disk to a placement
                // dialog. The dialog gets the projects control's credentials and the selected
                // project node's ProjectNodeTag before it is shown modally.
                BwLocateAndAnalyse.FrmPlaceFiles frmSync = new BwLocateAndAnalyse.FrmPlaceFiles();
                frmSync.SetLanguage(CommonCmd.GetLanguageValue("Send to Valnetix", "BwReferenceFiles", "FormText", UserLng), UserLng);
                int z = 0;
                foreach (ListViewItem lvBw in lvFileSearch.SelectedItems)
                {
                    if (File.Exists(lvBw.Tag as string))
                    {
                        frmSync.AddFilesToQue(lvBw.Tag as string, "Added");
                        z++;
                    }
                }
                frmSync.Password = bwProjects.Password;
                frmSync.UserName = bwProjects.UserName;
                TreeNode nd = bwProjects.GetSelectedNode();
                BwWrapper.ProjectNodeTag ptag = nd.Tag as BwWrapper.ProjectNodeTag;
                frmSync.ActivProjektNode = ptag;
                frmSync.SetUpForm();
                frmSync.StartPosition = FormStartPosition.CenterScreen;
                frmSync.ShowDialog();
            }
            if (menuItem.Index == 4)
            {
                // Pack&Go: a first pass counts selected rows whose file exists so the array can be
                // sized exactly, and a second pass fills it. With no existing files, nothing
                // happens.
                int z = 0;
                foreach (ListViewItem lvB in lvFileSearch.SelectedItems)
                {
                    if (File.Exists(lvB.Tag as string))
                    {
                        z++;
                    }
                }
                if (z == 0) return;
                string[] selectFiles = new string[z];
                int ii = 0;
                foreach (ListViewItem lvB in lvFileSearch.SelectedItems)
                {
                    if (File.Exists(lvB.Tag as string))
                    {
                        selectFiles[ii] = lvB.Tag as string;
                        ii++;
                    }
                }
                AddFilesToPackAndGo(selectFiles);
                if (z > 0)
                {
                    // Opens the Pack&Go panel and sets a short tooltip on the search list with the
                    // number of files added. timer2 is then started.
                    xPanderPanelList1.Expand(xPanderPanel6);
                    Infotp.AutomaticDelay = 1000;
                    Infotp.AutoPopDelay = 1000;
                    Infotp.InitialDelay = 0;
                    Infotp.ReshowDelay = 0;
                    Infotp.ShowAlways = true;
                    Infotp.SetToolTip(lvFileSearch, "<" + z.ToString() + "> File(s) added to Pack&Go");
                    timer2.Enabled = true;
                }
            }

            if (menuItem.Index == 6)
            {
                // Copy uses the same count-then-fill pattern and puts the existing selected files
                // on the clipboard through DragUtil.CopyToClipboard.
                int z = 0;
                foreach (ListViewItem lvB in lvFileSearch.SelectedItems)
                {
                    if (File.Exists(lvB.Tag as string))
                    {
                        z++;
                    }
                }
                if (z == 0) return;
                string[] selectFiles = new string[z];
                int ii = 0;
                foreach (ListViewItem lvB in lvFileSearch.SelectedItems)
                {
                    if (File.Exists(lvB.Tag as string))
                    {
                        selectFiles[ii] = lvB.Tag as string;
                        ii++;
                    }
                }
                if (z > 0)
                {
                    BwFilesCtrl.DragUtil.CopyToClipboard(false, selectFiles);
                }
            }
            // When the clipboard has text, the text path wins and the file drop path is not tried.
            if (menuItem.Index == 7)
            {
                IDataObject iData = Clipboard.GetDataObject();
                if (iData.GetDataPresent(DataFormats.Text))
                {
                    string txt = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();
                    // Splits on both carriage return and line feed, so a CRLF pair leaves empty
                    // pieces. Those are dropped along with any other piece without a dot, since
                    // only pieces with a dot are added as search entries.
                    String[] files = txt.Split("\n\r".ToCharArray());
                    foreach (String f in files)
                    {
                        string fi = f;
                        if (fi.Contains("."))
                        {
                            addSearchToFileSearch(fi, "Find", "Files.png");
                        }
                    }
                    CommonCmd.SizeLastColumn(lvFileSearch);
                    return;
                }
                // For a file drop, only paths that exist are added, with source "Paste". The
                // search panel is expanded and a tooltip shows both the number added and the new
                // list total.
                if (!iData.GetDataPresent(DataFormats.FileDrop)) return;
                String[] sFile = (String[])iData.GetData(DataFormats.FileDrop);
                int z = 0;
                foreach (String f in sFile)
                {
                    string fi = f;
                    if (File.Exists(fi))
                    {
                        addFileToFileSearch(fi, "Paste", "Files.png");
                        z++;
                    }
                }
                CommonCmd.SizeLastColumn(lvFileSearch);
                if (z > 0)
                {
                    xPanderPanelList1.Expand(xPanderPanel3);
                    Infotp.AutomaticDelay = 1000;
                    Infotp.AutoPopDelay = 1000;
                    Infotp.InitialDelay = 0;
                    Infotp.ReshowDelay = 0;
                    Infotp.ShowAlways = true;
                    Infotp.SetToolTip(lvFileSearch, "<" + z.ToString() + "> File(s) added to Searchlist\nTotaly <" + lvFileSearch.Items.Count.ToString() + "> Files in Searchlist Room");
                    timer2.Enabled = true;
                }
            }
            // Open hands each existing selected file to Process.Start. A failure on one file is
            // reported in a message box, and the loop goes on with the rest.
            if (menuItem.Index == 9)
            {
                foreach (ListViewItem lvB in lvFileSearch.SelectedItems)
                {
                    try
                    {
                        if (File.Exists(lvB.Tag as string))
                        {
                            System.Diagnostics.Process.Start(lvB.Tag as string);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        continue;
                    }
                }
            }

            // The AutoCAD commands are not run here. Each one raises the completion event with a
            // command word ("Refresh", "UnloadXrefs", "ReloadXrefs", "BindXrefs") and status "OK"
            // for the event's subscriber to act on.
            if (_isAcadHosted)
            {
                if (menuItem.Index == 11)
                {
                    EventCompleteArgs ea = new EventCompleteArgs("Refresh", "OK", new ArrayList());
                    OnEventCompleteDone(ea);
                }
                if (menuItem.Index == 13)
                {
                    EventCompleteArgs ea = new EventCompleteArgs("UnloadXrefs", "OK", new ArrayList());
                    OnEventCompleteDone(ea);
                }
                if (menuItem.Index == 14)
                {
                    EventCompleteArgs ea = new EventCompleteArgs("ReloadXrefs", "OK", new ArrayList());
                    OnEventCompleteDone(ea);
                }
                if (menuItem.Index == 16)
                {
                    EventCompleteArgs ea = new EventCompleteArgs("BindXrefs", "OK", new ArrayList());
                    OnEventCompleteDone(ea);
                }
            }
        }

        /// <summary>
        /// Adds the typed text as a search entry with source "Find". An empty box is ignored.
        /// </summary>
        private void btnAddFind_Click(object sender, EventArgs e)
        {
            if (txtSearchFile.Text == "") return;
            addSearchToFileSearch(txtSearchFile.Text, "Find", "Files.png");
        }

        /// <summary>
        /// Lets the user choose one or more existing files in a dialog and adds each one to the
        /// search list with source "Add". Cancel leaves the list unchanged.
        /// </summary>
        private void btnFilesAdd_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileChooser = new OpenFileDialog();
            fileChooser.Filter = "All files (*.*)|*.*";
            fileChooser.FilterIndex = 1;
            fileChooser.RestoreDirectory = true;
            fileChooser.CheckPathExists = true;
            fileChooser.CheckFileExists = true;
            fileChooser.Multiselect = true;
            if (fileChooser.ShowDialog() == DialogResult.Cancel) return;
            String[] file = fileChooser.FileNames;
            for (int i = 0; i < file.Length; i++)
            {
                addFileToFileSearch(file[i], "Add", "Files.png");
            }
            CommonCmd.SizeLastColumn(lvFileSearch);
            return;
        }

        /// <summary>
        /// On right-click, cleans up the result-list selection and counts what each menu action can
        /// apply to before building the menu. Rows with no Tag, such as bold header rows, are
        /// deselected. So are rows that have no local file and no MD5. The menu is not shown when
        /// nothing countable is left selected.
        /// </summary>
        private void lvFileSearchResult_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int iSelectedCount = 0;
                int iDownloadCount = 0;
                int iSyncCount = 0;
                foreach (ListViewItem li in lvFileSearchResult.SelectedItems)
                {
                    if (li.Tag != null)
                    {
                        string localFile = "";
                        BwWrapper.BwFileHelper BwF = li.Tag as BwWrapper.BwFileHelper;                       
                        localFile = BwF.localfilepath;
                        // With a local file present, a "Not Found" row is skipped entirely. An
                        // "Equal" row counts toward download and selection but not sync. Any other
                        // status counts toward all three. For example, a selection of one Equal
                        // row and one UPLOAD row gives selected 2, download 2 and sync 1.
                        if (File.Exists(localFile))
                        {
                            if (li.SubItems[1].Text == "Not Found") { continue; }
                            iSelectedCount++;
                            iDownloadCount++;
                            if (li.SubItems[1].Text == "Equal") { continue; }
                            iSyncCount++;
                        }
                        else
                        {
                            // Without a local file, a row with an MD5 still counts as
                            // downloadable, while a row with no MD5 is deselected.
                            if (BwF.MD5 == "") li.Selected = false;
                            else { iDownloadCount++; iSelectedCount++; }
                        }
                    }
                    else
                    {
                        li.Selected = false;
                    }
                }
                if (lvFileSearchResult.SelectedItems.Count == 0) return;
                if (iSelectedCount == 0) return;

                ContextMenu contextMenu1 = new ContextMenu();
                MenuItem m1 = new MenuItem();

                m1.Index = 0;
                m1.Text = GetLanguageValue("Download From Valnetix", "BwCommon", "MenuDownload", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                // Download is disabled when no selected row is downloadable, and Synchronize when
                // every local row is already Equal. These are the same counters worked out above.
                if (iDownloadCount == 0) m1.Enabled = false;
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 1;
                m1.Text = "-";
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 2;
                m1.Text = GetLanguageValue("Show Reference Files", "BwCommon", "MenuShowReferenceFiles", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                if (iSelectedCount == 0) m1.Enabled = false;
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 3;
                m1.Text = "-";
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 4;
                m1.Text = GetLanguageValue("Syncronize Files", "BwCommon", "MenuSyncronizeFiles", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                if (iSyncCount == 0) m1.Enabled = false;
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 5;
                m1.Text = "-";
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 6;
                m1.Text = GetLanguageValue("Send list to Clipboard", "BwCommon", "MenuSendListToClipboard", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 7;
                m1.Text = "-";
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                contextMenu1.MenuItems.Add(m1);

                m1 = new MenuItem();
                m1.Index = 8;
                // Open File(s) is always enabled. lvFileSearchResult_Click receives the click with
                // index 8.
                m1.Text = GetLanguageValue("Open File(s)", "BwCommon", "MenuOpenFiles", UserLng);
                m1.Click += new System.EventHandler(this.lvFileSearchResult_Click);
                contextMenu1.MenuItems.Add(m1);

                contextMenu1.Show(lvFileSearchResult, lvFileSearchResult.PointToClient(Cursor.Position));
            }
        }
    }
}
