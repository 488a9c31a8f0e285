/*
 * Runs the context-menu actions of this control's search and sync lists: downloading server files,
 * showing cross-references, synchronizing, copying the list to the clipboard, opening files
 * locally, and uploading. Opening shares state through the CopyedFiles field. The click handler
 * fills it, DoOpenSelectedFiles launches copies already on disk and removes them from the list,
 * and a background worker downloads the rest before Fl_Completed launches them. Every download or
 * upload uses a FrmFileUpDownBackWorker that gets the fields loaded by GetCommonFilesSettings.
 * Dl_Completed or Ul_Completed then turns its Completed event into an OnEventCompleteDone call.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using Bw_Common;
using BwProjectCtrl;
using BwWrapper;
using BwFilesCtrl;
using System.Collections.Generic;

namespace BwIntegrator
{
    public partial class ValnetixCtrl : System.Windows.Forms.UserControl
    {

        /// <summary>
        /// Dispatches on the clicked item's Index: 0 downloads the selected results, 2 shows
        /// cross-references, 4 opens the sync dialog, 6 copies the list to the clipboard, 8 opens
        /// the files. Any other index does nothing.
        /// </summary>
        private void lvFileSearchResult_Click(object sender, System.EventArgs e)
        {
            MenuItem mi = sender as MenuItem;

            // Filled by the folder dialog through its ref argument. A value of 1 makes each file's
            // target a subfolder built from the project name and the row's fifth column. Any other
            // value puts every file straight into the chosen folder.
            int Action = 0;
            string localFolder = "";
            TreeNode tn;
            ProjectNodeTag tag;
            List<BwFileHelper> FileHelpers;
            bool AddSubFolderNames;
            string CurrentFolderName;

            if (mi.Index==0)
            {
                // A node selected in the folder tree wins over one in the project tree. Whichever
                // is used, its Tag supplies the ProjectNodeTag for the dialog and the target path.
                tn = bwFolders.GetSelectedNode();
                if (tn == null) tn = bwProjects.GetSelectedNode();
                if (tn == null)
                {
                    MessageBox.Show(GetLanguageValue("None Project Activated.", "BwCommon", "ProjectNotActivated", UserLng));
                    return;
                }

                // Deselects rows that have no file helper or whose status column reads "Not
                // Found". After this, the count check below reflects only rows that can be
                // downloaded.
                foreach (ListViewItem Lvi in lvFileSearchResult.SelectedItems)
                {
                    if (Lvi.Tag == null) Lvi.Selected = false;
                    if (Lvi.SubItems[1].Text == "Not Found") Lvi.Selected = false;                    
                }

                if (lvFileSearchResult.SelectedItems.Count == 0) return;

                tag = tn.Tag as ProjectNodeTag;
                // An empty string from the dialog ends the action without a prompt or a download.
                localFolder = CommonCmd.GetUserSelectionFileDialog(false,1, tag, bwProjects.UserName, "Files", ref Action, UserLng, null, true, 0, "", "");             
                if (localFolder == "") return;

                FileHelpers = new List<BwFileHelper>();
                AddSubFolderNames = false;
                CurrentFolderName = "";

                foreach (ListViewItem Lvi in lvFileSearchResult.SelectedItems)
                {
                    if (Lvi.Tag == null)
                    { 
                        continue; 
                    }

                    if (Lvi.SubItems[1].Text == "Not Found")
                    {
                        continue;
                    }

                    // Use The File Struct From Search
                    BwFileHelper tmHlpr=Lvi.Tag as BwFileHelper;

                    // Copy The FileHelper Content
                    BwFileHelper mgFile = new BwFileHelper();
                    // Each download target is written into a new helper filled from the row's tag.
                    // Setting localfilepath below then never touches the object stored on the list
                    // row.
                    CommonCmd.CopyBwFileHelper(tmHlpr, ref mgFile);

                    
                    // Example with Action 1: folder "C:\Work", project name "P1" and column text
                    // "Docs\A" give "C:\Work\P1\Docs\A".
                    if (Action == 1) mgFile.localfilepath = localFolder +  "\\" + tag.Name + "\\" + Lvi.SubItems[4].Text;
                    else mgFile.localfilepath = localFolder;

                    // The first helper seeds CurrentFolderName. Any later helper whose path
                    // differs from the one before it sets AddSubFolderNames, so targets A, A, B
                    // set the flag at the third file.
                    if (CurrentFolderName == "") CurrentFolderName=mgFile.localfilepath;
                    if (CurrentFolderName != mgFile.localfilepath) AddSubFolderNames = true;
                    CurrentFolderName = mgFile.localfilepath;

                    FileHelpers.Add(mgFile);
                }

                if (FileHelpers.Count == 0) return;

                DialogResult Dr = DialogResult.None;

                string str = GetLanguageValue("Download [?]  file(s)", "BwCommon", "DownloadFiles", UserLng);
                string mark = GetLanguageValue("Download", "BwCommon", "DownloadMark", UserLng);

                // When every file shares one folder, the prompt names it. [?] becomes the count in
                // angle brackets, [#] becomes the folder, and a literal backslash-n in the
                // translated text becomes a line break. With mixed folders, only the count is
                // shown.
                if (!AddSubFolderNames)
                {
                    str = GetLanguageValue("Download [?] file(s) to folder: [#]", "BwCommon", "DownloadFilesToFolder", UserLng);
                    str = str.Replace("[?]", "<" + FileHelpers.Count.ToString() + ">");
                    str = str.Replace("[#]", "<" + CurrentFolderName + ">");
                    str = str.Replace("\\n", "\r\n");
                    Dr = MessageBox.Show(str, mark, System.Windows.Forms.MessageBoxButtons.YesNo);
                }
                else
                {
                    Dr = MessageBox.Show(str.Replace("[?]", "<" + FileHelpers.Count.ToString() + ">"), mark, System.Windows.Forms.MessageBoxButtons.YesNo);
                }

                // The box offers only Yes and No, so any answer other than No goes on to the
                // download.
                if (Dr == DialogResult.No) return;

                // The worker form is shown without blocking. Dl_Completed is attached before
                // DoDownloadFiles, so the "Download" event is raised through OnEventCompleteDone
                // when the worker reports completion.
                FrmFileUpDownBackWorker Worker = new FrmFileUpDownBackWorker();
                Worker.Text = "Downloading files:";
                Worker.StartPosition = FormStartPosition.CenterParent;
                Worker.ShowInTaskbar = true;
                Worker.FormBorderStyle = FormBorderStyle.Fixed3D;
                Worker.MaximizeBox = false;
                Worker.MinimizeBox = false;
                Worker.Show();

                // THIS IS THE COMMOM FILES DEFINED SETTINGS FORM FOR COMPUTER
                GetCommonFilesSettings();
                Worker._Backups = Backups;
                Worker._KeepBWDateTime = KeepBWDateTime;
                Worker._CheckMD5Hash = CheckMD5Hash;
                Worker._CheckTime = CheckTime;
                Worker._LogFilename = LogFilename;
                Worker.Completed += new BwWrapper.FrmFileUpDownBackWorker.CompletedEventHandler(this.Dl_Completed);
                Worker.DoDownloadFiles(bwProjects.UserName, bwProjects.Password, ref FileHelpers);

            }

            // Cross-references use the same row filter as the download. The selected helpers are
            // passed as they are, and afterwards a "NewXrefs" event is raised with "OK".
            if (mi.Index == 2)
            {
                List<BwFileHelper> TmpHelpers = new List<BwFileHelper>();
                foreach (ListViewItem Lvi in lvFileSearchResult.SelectedItems)
                {
                    if (Lvi.Tag == null) Lvi.Selected = false;
                    if (Lvi.SubItems[1].Text == "Not Found") Lvi.Selected = false;
                }
                if (lvFileSearchResult.SelectedItems.Count == 0) return;

                foreach (ListViewItem Lvi in lvFileSearchResult.SelectedItems)
                {
                    if (Lvi.Tag == null) continue;
                    TmpHelpers.Add(Lvi.Tag as BwFileHelper);
                }

                bwFiles1.DoShowXrefs(TmpHelpers);

                EventCompleteArgs cmplArg = new EventCompleteArgs("NewXrefs", "OK", new ArrayList());
                OnEventCompleteDone(cmplArg);
            }

            // Synchronizing needs a node from the project tree. The folder-tree selection is not
            // consulted here.
            if (mi.Index == 4)
            {

                // Get Activ Project Node
                tn = bwProjects.GetSelectedNode();
                if (tn == null)
                {
                    MessageBox.Show(GetLanguageValue("None Project Activated.", "BwCommon", "ProjectNotActivated", UserLng));
                    return;
                }

                // Rows with no helper, or whose status is "Not Found", "Equal", "Located" or
                // empty, are deselected. Only rows with some other status text reach the sync
                // form.
                foreach (ListViewItem Lvi in lvFileSearchResult.SelectedItems)
                {
                    if (Lvi.Tag == null) Lvi.Selected = false;
                    if (Lvi.SubItems[1].Text == "Not Found") Lvi.Selected = false;
                    if (Lvi.SubItems[1].Text == "Equal") Lvi.Selected = false;
                    if (Lvi.SubItems[1].Text == "Located") Lvi.Selected = false;
                    if (Lvi.SubItems[1].Text == "") Lvi.Selected = false;
                }

                if (lvFileSearchResult.SelectedItems.Count == 0) return;

                FrmSync FSync = new FrmSync();

                // Add The Files To be Syncronized
                foreach (ListViewItem Lvi in lvFileSearchResult.SelectedItems)
                {
                    if (Lvi.Tag == null) continue;

                    // Link To Activ Selected File - Create A Copy To create new Link
                    ListViewItem Lvi2 = new ListViewItem(Lvi.Text);
                    Lvi2.SubItems.Add(Lvi.SubItems[1]);
                    Lvi2.SubItems.Add("");

                    // The FileHelper Struct
                    BwFileHelper tempff = Lvi.Tag as BwFileHelper;

                    // Here localfilepath holds the full path of the local file. Its directory is
                    // taken separately for the ninth column.
                    FileInfo fn = new FileInfo(tempff.localfilepath);
                    DateTime fdt1 = fn.LastWriteTime;
                    // Both times are cut to whole minutes, so the difference has zero seconds.
                    // Example: a local write at 10:47:33 and a server time of 10:45:10 give "D:0
                    // H:0 M:2 S:0". A local file older than the server time gives negative parts.
                    DateTime localfdt = new DateTime(fdt1.Year, fdt1.Month, fdt1.Day, fdt1.Hour, fdt1.Minute, 0);
                    DateTime serverfdt = tempff.created;
                    DateTime serverchdt = new DateTime(serverfdt.Year, serverfdt.Month, serverfdt.Day, serverfdt.Hour, serverfdt.Minute, 0);
                    TimeSpan ts = localfdt.Subtract(serverchdt);
                    string tidduff2 = "D:" + ts.Days + " H:" + ts.Hours + " M:" + ts.Minutes + " S:" + ts.Seconds;

                    Lvi2.SubItems.Add(tidduff2);

                    Lvi2.SubItems.Add(Lvi.SubItems[2]);
                    Lvi2.SubItems.Add(Lvi.SubItems[3]);
                    Lvi2.SubItems.Add(Lvi.SubItems[4]);
                    // Size in whole kilobytes rounded down. For example, 5000 bytes gives 4. The
                    // Round call does not change a value Floor has already made whole.
                    double length = Math.Floor((double)fn.Length / 1024);
                    Lvi2.SubItems.Add(Math.Round(length, 0).ToString());
                    Lvi2.SubItems.Add(fn.LastWriteTime.ToString());
                    Lvi2.SubItems.Add(Path.GetDirectoryName(fn.FullName));
                    Lvi2.SubItems.Add("");

                    // The new row carries its own helper filled from the original, so the sync
                    // form works on that object and not on the result row's tag.
                    BwFileHelper tx2 = new BwFileHelper();
                    CommonCmd.CopyBwFileHelper(tempff, ref tx2);

                    
                    Lvi2.Tag = tx2 as BwFileHelper;
                    Lvi2.ImageKey = Lvi.ImageKey;
                    FSync.AddFilesToQue(Lvi2);
                    

                }

                // Credentials and the active project tag are set before SetUpForm. ShowDialog then
                // blocks until the user closes the sync form.
                FSync.Password = bwProjects.Password;
                FSync.UserName = bwProjects.UserName;

                tag = tn.Tag as ProjectNodeTag;

                FSync.ActivProjektNode = tag;
                FSync.SetUpForm();
                FSync.StartPosition = FormStartPosition.CenterScreen;
                FSync.ShowDialog();

                bool Doit = false;
                // The counters are read before Close and Dispose. Any upload or download removes
                // the still-selected rows from the result list. The "Syncronize" event is raised
                // only when at least one file was downloaded.
                int DialogOutPut = FSync.DownLoadedFilesDone;

                if (FSync.UploadedFilesDone > 0) Doit = true;
                if (FSync.DownLoadedFilesDone > 0) Doit = true;

                FSync.Close();
                FSync.Dispose();

                if (Doit)
                {
                    foreach (ListViewItem Lvi in lvFileSearchResult.SelectedItems)
                    {
                        Lvi.Remove();
                    }

                    if (DialogOutPut > 0)
                    {
                       EventCompleteArgs cmp = new EventCompleteArgs("Syncronize", "ValnetixCtrl", new ArrayList());
                       OnEventCompleteDone(cmp);
                    }
                }         
            }


            if (mi.Index == 6)
            {
                // Passes every item of the list, not just the selected ones, together with the
                // column headers.
                CommonCmd.SendListviewToClipBoard(lvFileSearchResult.Columns, lvFileSearchResult.Items);
            }
        

            // OPEN
            if (mi.Index == 8)
            {
                // CopyedFiles is rebuilt from scratch. It becomes the input of DoOpenSelectedFiles
                // and, after any download, of Fl_Completed. Rows marked "Not Found" or lacking a
                // helper are skipped, and the rest are added as new helpers.
                CopyedFiles.Clear();
                foreach (ListViewItem Lvi in lvFileSearchResult.SelectedItems)
                {
                    if (Lvi.SubItems[1].Text == "Not Found")
                    {
                        continue;
                    }

                    if (Lvi.Tag == null)
                    {
                        continue;
                    }

                    // The FileHelper Struct
                    BwFileHelper tmHlpr = Lvi.Tag as BwFileHelper;
                    BwFileHelper opFile = new BwFileHelper();
                    CommonCmd.CopyBwFileHelper(tmHlpr, ref opFile);
                    CopyedFiles.Add(opFile);
                }

                DoOpenSelectedFiles();

            }    
        }


        /// <summary>
        /// Returns a fixed subfolder of the user's Personal folder and records it as the project's
        /// folder. Creation errors are swallowed, so the path is returned even when the folder
        /// could not be made.
        /// </summary>
        private string DoSaveDefaultSetting(ProjectNodeTag tag)
        {
            // Skapa Default Katalog For Projektet
            string folder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ValnetixProjects";

            DirectoryInfo dir = new DirectoryInfo(folder);

            if (!dir.Exists)
            {
                try
                {
                    System.IO.Directory.CreateDirectory(folder);
                }
                catch
                {
                }
            }


            // Kontrollera i Projektinformationen
            List<ProjectInfo> Info = CommonCmd.ReadProjectInfo();

            bool addnew = false;
            // Every stored entry whose ProjectId matches gets the folder. Despite its name, addnew
            // becomes true when a match exists, and only when nothing matched is a new entry
            // appended with the project name, number, folder and false.
            foreach (ProjectInfo pInfo in Info)
            {
                if (pInfo.ProjectId == tag.ProjectNumber)
                {
                    pInfo.FolderName = folder;
                    addnew = true;
                }
            }

            if (addnew == false)
            {
                Info.Add(new ProjectInfo(tag.Name, tag.ProjectNumber, folder, false));
            }

            // The whole list, changed or not, is written back before the folder is returned.
            CommonCmd.WriteProjectInfo(Info);
            return folder;
        }


        /// <summary>
        ///  Get Catalog to save files to from local computer
        /// <ActiveButton=1> Selecte Path To server File Folder(Sub Files)</CurrentProjecktId=FileOnly>
        /// /// <ActiveButton=2> Selecte Path  Only This Specific Folder</ActiveButton=2>
        /// </summary>
        private string GetOpenFileCatalog(bool allowTempDir, int ActiveButton, ProjectNodeTag ProjektNode, string CallerType, ref int CmdAction)
        {
            // Fills in the user name, language and the fixed remaining arguments. Callers supply
            // only the temp-dir flag, the button, the project, the caller type and the ref action.
            return CommonCmd.GetUserSelectionFileDialog(allowTempDir, ActiveButton, ProjektNode, bwProjects.UserName, CallerType, ref CmdAction, UserLng, null, true, 0, "", "");
        }
 

        /// <summary>
        /// Expects CopyedFiles to be filled already. It resolves one local folder, launches the
        /// files that already exist locally, and hands any files left in CopyedFiles to a download
        /// worker. Fl_Completed later opens those files.
        /// </summary>
        public void DoOpenSelectedFiles()
        {

           // Get Activ Project Node
           TreeNode tn = bwProjects.GetSelectedNode();
           if (tn == null)
           {
               MessageBox.Show(GetLanguageValue("None Project Activated.", "BwCommon", "ProjectNotActivated", UserLng));
               return;
           }

           ProjectNodeTag tag = tn.Tag as ProjectNodeTag;

           string localFolder = "";
           int Action=0;

           // Loaded before the loop because CheckMD5Hash decides below whether the server
           // comparison runs. The same fields are copied to the worker at the end.
           GetCommonFilesSettings();
           string xx=RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Files", "ShowOpenFilesWindow", "False");
           // With the stored setting true, the user picks the folder in a dialog that allows a
           // temp directory, and the dialog sets Action. Otherwise Action is forced to 1 and the
           // project's stored folder is used. If none is stored, the default folder is created and
           // recorded.
           if (Convert.ToBoolean(xx))
           {
              localFolder = GetOpenFileCatalog(true, 1, tag, "Files",ref Action);
           }
           else
           {
               Action = 1;
               localFolder = CommonCmd.GetLocalProjectCatalog("ValnetixProjects", tag,"");
               if (localFolder == "")
               {
                   localFolder = DoSaveDefaultSetting(tag);
               }
           }

            if (localFolder == "") return;
            // A trailing backslash is dropped before the project name is added. For example,
            // "C:\Docs\" with Action 1 and project "P1" becomes "C:\Docs\P1".
            if (localFolder.EndsWith("\\")) localFolder = localFolder.Substring(0, localFolder.Length-1);
            if (Action == 1) localFolder = localFolder + "\\" + tag.Name;

            ArrayList CheckedFilesFromLocalComputer = new ArrayList();

            // SE IF FILES EXISTS LOCAL, IF SO THEN OPEN FROM EXISTING LOCAL FILE
            bool AddSubFolderNames = false;
            // Runs backwards because files opened from disk are removed from CopyedFiles inside
            // the loop.
            for (int i = CopyedFiles.Count - 1; i >= 0; i--)
            {
                // The FileHelper Struct
                BwFileHelper tempff = CopyedFiles[i];

                // A helper with no local path gets the folder plus its server filepath. A helper
                // that has a path gets the folder prefixed when Action is 1, or just the folder
                // otherwise, and also sets AddSubFolderNames.
                if (tempff.localfilepath == "") tempff.localfilepath = localFolder + "\\" + tempff.filepath;
                else
                {
                    if (Action == 1) tempff.localfilepath = localFolder + tempff.localfilepath;
                    else tempff.localfilepath = localFolder;

                    AddSubFolderNames = true;
                }


                FileInfo  fn = new FileInfo(tempff.localfilepath +"\\"+ tempff.fileName);
                if (fn.Exists)
                {
                    // Status 1 means use the local copy. It stays 1 without asking when the MD5
                    // check is on and IsFileEqual reports the local file equal to the server file.
                    // Otherwise FrmOpenLocal shows the local write time against the server time
                    // and returns the user's choice.
                    int Status = 1;
                    
                    // MD5 - NOT BW Timstamp
                    BwMetods BWW = new BwMetods();

                    bool EqualCheckStatus=false;
                    if (CheckMD5Hash)EqualCheckStatus=BWW.IsFileEqual(bwProjects.UserName, bwProjects.Password, tempff.projectnumber, (int)tempff.folderid, fn.FullName, (int)tempff.fileid);

                    if (!EqualCheckStatus)
                    {
                        FrmOpenLocal lOpen = new FrmOpenLocal();
                        lOpen.SetText(tempff.fileName);

                        // LocalWrite FileTime
                        // Remote File Last Updated Time
                        // Not Xxcat or Xcat time - Created Time
                        DateTime locFileWriteTime = fn.LastWriteTime;

                        DateTime remoteLastUpdated = tempff.created;
                        lOpen.SetDateInfo(locFileWriteTime, remoteLastUpdated);

                        lOpen.ShowDialog();
                        Status = lOpen.StatusNr;
                        lOpen.Close();
                        lOpen.Dispose();
                    }

                    // Status 1 queues the local path for launching and drops the file from the
                    // download list. Status 0 leaves the method at once, so nothing is launched or
                    // downloaded. Any other value keeps the file in CopyedFiles to be downloaded.
                    if (Status == 1)
                    {
                        // Creates A List of Updated Files
                        CheckedFilesFromLocalComputer.Add(tempff.localfilepath + "\\" + tempff.fileName);
                        CopyedFiles.Remove(tempff);
                    }


                    if (Status == 0)
                    {
                        return;
                    }

                }
            }


            // Launches every file found locally. Files ending in .XLS or .XLSX, in any case, go
            // through FileLoader.exe in the common files folder's Utilities subfolder when it
            // exists, with the path wrapped in Chr(34). All other files go to the system's default
            // handler.
            for (int x = 0; x < CheckedFilesFromLocalComputer.Count; x++)
            {
                string s = CheckedFilesFromLocalComputer[x] as string;

                
                try
                {
                    try
                    {
                        if (s.EndsWith(".XLS",StringComparison.CurrentCultureIgnoreCase) | s.EndsWith(".XLSX", StringComparison.CurrentCultureIgnoreCase))
                        {
                            string CommonFilesPath=RegistryHelper.GetCommonFilesFolder();
                            if (CommonFilesPath != "")
                            {
                                FileInfo SendKeyFile = new FileInfo(CommonFilesPath + "\\Utilities\\FileLoader.exe");
                                if (SendKeyFile.Exists)
                                {
                                    System.Diagnostics.Process.Start(SendKeyFile.FullName, Bw_Common.InfoClass.Chr(34) + s + Bw_Common.InfoClass.Chr(34));
                                    continue;
                                }
                            }
                        }

                        // Reached when the file is not a spreadsheet, no common files folder is
                        // set, or the loader is missing. Errors from either launch are swallowed
                        // by the inner catch.
                        System.Diagnostics.Process.Start(s);
                    }
                    catch
                    {
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }

            // When every file was opened from disk, no download worker is created.
            if (CopyedFiles.Count == 0) return;

            if (AddSubFolderNames)
            {
                if (CopyedFiles.Count == 1)
                {
                    BwFileHelper fhlpr = CopyedFiles[0];
                    localFolder = fhlpr.localfilepath;
                    AddSubFolderNames = false;
                }
            }

             // The worker downloads whatever is left in CopyedFiles. Refresh paints the form
             // before the download starts, and Fl_Completed opens the downloaded files when the
             // worker reports completion.
             FrmFileUpDownBackWorker Worker = new FrmFileUpDownBackWorker();
             Worker.Text = "Downloading files:";
             Worker.StartPosition = FormStartPosition.CenterParent;
             Worker.ShowInTaskbar = true;
             Worker.FormBorderStyle = FormBorderStyle.Fixed3D;
             Worker.MaximizeBox = false;
             Worker.MinimizeBox = false;
             Worker.Show();
             Worker.Refresh();

             Worker._Backups = Backups;
             Worker._KeepBWDateTime = KeepBWDateTime;
             Worker._CheckMD5Hash = CheckMD5Hash;
             Worker._CheckTime = CheckTime;
             Worker._LogFilename = LogFilename;
             Worker.Completed += new BwWrapper.FrmFileUpDownBackWorker.CompletedEventHandler(this.Fl_Completed);
             Worker.DoDownloadFiles(bwProjects.UserName, bwProjects.Password, ref CopyedFiles);

        }

       // Open Files Local
        private void Fl_Completed(object sender, BwWrapper.FrmFileUpDownBackWorker.CompletedArgs e)
        {

            // Opens each file still in CopyedFiles, meaning those handed to the download, at
            // localfilepath plus the file name. It follows the same spreadsheet loader rule as
            // DoOpenSelectedFiles.
            foreach (BwFileHelper filer in CopyedFiles)
            {
                BwFileHelper tempff = filer;
                string ss = tempff.localfilepath + "\\" + tempff.fileName;
                try
                {
                    try
                    {

                        // An error while looking up or starting the loader is swallowed and falls
                        // through to the default launch below. A failing default launch shows its
                        // message and moves on to the next file.
                        if (ss.EndsWith(".XLS", StringComparison.CurrentCultureIgnoreCase) | ss.EndsWith(".XLSX", StringComparison.CurrentCultureIgnoreCase))
                        {
                            string CommonFilesPath = RegistryHelper.GetCommonFilesFolder();
                            if (CommonFilesPath != "")
                            {
                                FileInfo SendKeyFile = new FileInfo(CommonFilesPath + "\\Utilities\\FileLoader.exe");
                                if (SendKeyFile.Exists)
                                {
                                    System.Diagnostics.Process.Start(SendKeyFile.FullName, Bw_Common.InfoClass.Chr(34) + ss + Bw_Common.InfoClass.Chr(34));
                                    continue;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    System.Diagnostics.Process.Start(ss);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

        }


        private void Dl_Completed(object sender, BwWrapper.FrmFileUpDownBackWorker.CompletedArgs e)
        {
            // Raised with "OK" whatever the completion arguments contain.
            EventCompleteArgs cmplArg = new EventCompleteArgs("Download", "OK", new ArrayList());
            OnEventCompleteDone(cmplArg);
        }


        private void Ul_Completed(object sender, BwWrapper.FrmFileUpDownBackWorker.CompletedArgs e)
        {
            // Raised with "OK" whatever the completion arguments contain.
            EventCompleteArgs cmplArg = new EventCompleteArgs("Upload", "OK", new ArrayList());
            OnEventCompleteDone(cmplArg);
        }


        private void timer2_Tick(object sender, EventArgs e)
        {
            // Works as a one-shot timer: each tick sets the interval to one second, disables the
            // timer and removes every tooltip from Infotp.
            timer2.Interval = 1000;
            timer2.Enabled = false;
            Infotp.RemoveAll();
        }


        private void lvFileSearchSynq_KeyDown(object sender, KeyEventArgs e)
        {           
            // The translated question marks the count with <?>. Both it and the title are passed
            // to DoDeleteFromGrid along with the list and the key event.
            DoDeleteFromGrid(lvFileSearchSynq, e, GetLanguageValue("Do you want to Remove <?> selected files from list?", "BwCommon", "QuestionRemoveFromList", UserLng), GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng));
        }


        private void lvFileSearchSynq_MouseDown(object sender, MouseEventArgs e)
        {
            // On right click, selected rows without a helper are deselected. If none remain, no
            // menu appears.
            if (e.Button == MouseButtons.Right)
            {
                Int32 Cnt = 0;
                foreach (ListViewItem Lvi in lvFileSearchSynq.SelectedItems)
                {
                    if (Lvi.Tag == null)
                    {
                        Lvi.Selected = false;                    
                        Cnt++;
                    }
                }
                if (lvFileSearchSynq.SelectedItems.Count == 0) return;


                ContextMenu m = new ContextMenu();

                // Five items with Index values 0 to 4. 1 and 3 are "-" separators, and all five
                // use llvFileSearchSynq_Click, which receives the clicked item as sender.
                MenuItem mi = new MenuItem();
                mi.Index = 0;
                mi.Text = "Syncronize, (UPLOAD) - Replace Files on Valnetix";
                mi.Click += new EventHandler(llvFileSearchSynq_Click);
                m.MenuItems.Add(mi);

                mi = new MenuItem();
                mi.Index = 1;
                mi.Text = "-";
                mi.Click += new EventHandler(llvFileSearchSynq_Click);
                m.MenuItems.Add(mi);

                mi = new MenuItem();
                mi.Index = 2;
                mi.Text = "Syncronize,(DOWNLOAD) - Replace Local Files";
                mi.Click += new EventHandler(llvFileSearchSynq_Click);
                m.MenuItems.Add(mi);

                mi = new MenuItem();
                mi.Index = 3;
                mi.Text = "-";
                mi.Click += new EventHandler(llvFileSearchSynq_Click);
                m.MenuItems.Add(mi);

                mi = new MenuItem();
                mi.Index = 4;
                mi.Text = "Download Files From Valnetix";
                mi.Click += new EventHandler(llvFileSearchSynq_Click);
                m.MenuItems.Add(mi);


                m.Show(lvFileSearchSynq, lvFileSearchSynq.PointToClient(Cursor.Position));
            }

        }


        /// <summary>
        /// Counts the selected rows that have a helper, asks with [?] replaced by that count, and
        /// downloads new helpers built from those rows. Only a Yes answer continues.
        /// </summary>
        private void GetFromBW(ListView LvSearc, string InitStr, string Initmark, string localFilePath, bool DeleteItems)
        {

            int Cnt = 0;
            foreach (ListViewItem Lvi in LvSearc.SelectedItems)
            {
                if (Lvi.Tag == null) continue;
                Cnt++;
                BwFileHelper tempff = Lvi.Tag as BwFileHelper;
            }

            if (Cnt == 0) return;
         
            InitStr = InitStr.Replace("[?]", "<" + Cnt.ToString() + ">");


            DialogResult dr = MessageBox.Show(InitStr, Initmark, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            if (dr != System.Windows.Forms.DialogResult.Yes) return;


            List<BwFileHelper> tmp = new List<BwFileHelper>();
            foreach (ListViewItem Lvi in LvSearc.SelectedItems)
            {
                if (Lvi.Tag == null) continue;

                BwFileHelper tempff = Lvi.Tag as BwFileHelper;
                tmp.Add(tempff);
            }

            List<BwFileHelper> tmp2 = new List<BwFileHelper>();
            foreach (BwFileHelper tmp3 in tmp)
            {
                BwFileHelper tmpHLp = new BwFileHelper();
                CommonCmd.CopyBwFileHelper(tmp3, ref tmpHLp);
                // An empty localFilePath sends each file back to the directory part of its own
                // path, so "C:\P1\a.txt" becomes "C:\P1". Otherwise every file goes to the given
                // folder.
                if (localFilePath == "") tmpHLp.localfilepath = Path.GetDirectoryName(tmpHLp.localfilepath);
                else tmpHLp.localfilepath = localFilePath;
                tmp2.Add(tmpHLp);
            }

            if (tmp2.Count == 0) return;

            FrmFileUpDownBackWorker Worker = new FrmFileUpDownBackWorker();
            Worker.Text = "Downloading files:";
            Worker.StartPosition = FormStartPosition.CenterParent;
            Worker.ShowInTaskbar = true;
            Worker.FormBorderStyle = FormBorderStyle.Fixed3D;
            Worker.MaximizeBox = false;
            Worker.MinimizeBox = false;
            Worker.Show();

            // THIS IS THE COMMOM FILES DEFINED SETTINGS FORM FOR COMPUTER
            GetCommonFilesSettings();
            Worker._Backups = Backups;
            Worker._KeepBWDateTime = KeepBWDateTime;
            Worker._CheckMD5Hash = CheckMD5Hash;
            Worker._CheckTime = CheckTime;
            Worker._LogFilename = LogFilename;
            Worker.Completed += new BwWrapper.FrmFileUpDownBackWorker.CompletedEventHandler(this.Dl_Completed);
            Worker.DoDownloadFiles(bwProjects.UserName, bwProjects.Password, ref tmp2); 

            // When DeleteItems is set, the selected rows are removed once DoDownloadFiles has
            // returned.
            if (DeleteItems)
            {
                foreach (ListViewItem Lvi in LvSearc.SelectedItems)
                {
                    Lvi.Remove();
                }
            }

        }


        /// <summary>
        /// Each entry is a full local path, split into a file name and a directory before sending.
        /// An empty list still reaches SendFilesToValnetix.
        /// </summary>
        public void SaveFilesToBW(ArrayList Files)
        {
            List<BwFileHelper> tmp2 = new List<BwFileHelper>();

            //Stringify
            for (int i = 0; i < Files.Count; i++)
            {
                BwFileHelper tmp3=new BwFileHelper();
                // Example: "C:\P1\Sub\a.txt" gives fileName "a.txt" and localfilepath "C:\P1\Sub".
                tmp3.fileName=Path.GetFileName(Files[i] as string);
                tmp3.localfilepath=Path.GetDirectoryName(Files[i] as string);
                tmp2.Add(tmp3);
            }

            bwFiles1.SendFilesToValnetix(tmp2);
        }


        /// <summary>
        /// Uploads the selected rows of the sync list that have a helper, after a Yes answer to the
        /// translated prompt. Ul_Completed raises the "Upload" event when the worker reports
        /// completion.
        /// </summary>
        private void SendToBW()
        {
            int Cnt = 0;
            foreach (ListViewItem Lvi in lvFileSearchSynq.SelectedItems)
            {
                if (Lvi.Tag == null) continue;
                Cnt++;
                BwFileHelper tempff = Lvi.Tag as BwFileHelper;
            }

            if (Cnt == 0) return;

            string str = GetLanguageValue("Upload [?]  file(s)", "BwCommon", "UploadFiles", UserLng);
            string mark = GetLanguageValue("Upload", "BwCommon", "UploadMark", UserLng);

            DialogResult dr = MessageBox.Show(str.Replace("[?]","<"+Cnt.ToString()+">"), mark, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            if (dr != System.Windows.Forms.DialogResult.Yes) return;


            List<BwFileHelper> tmp = new List<BwFileHelper>();
            foreach (ListViewItem Lvi in lvFileSearchSynq.SelectedItems)
            {
                if (Lvi.Tag == null) continue;

                BwFileHelper tempff = Lvi.Tag as BwFileHelper;
                // Unlike the download paths, this changes the row's own helper: its full path is
                // replaced by its directory. The selected rows are removed afterwards.
                tempff.localfilepath = Path.GetDirectoryName(tempff.localfilepath);
                tmp.Add(tempff);
            }

            if (tmp.Count == 0) return;

            FrmFileUpDownBackWorker Worker = new FrmFileUpDownBackWorker();
            Worker.Text = "Uploading files:";
            Worker.StartPosition = FormStartPosition.CenterParent;
            Worker.ShowInTaskbar = true;
            Worker.FormBorderStyle = FormBorderStyle.Fixed3D;
            Worker.MaximizeBox = false;
            Worker.MinimizeBox = false;
            Worker.Show();

            // THIS IS THE COMMOM FILES DEFINED SETTINGS FORM FOR COMPUTER
            GetCommonFilesSettings();
            Worker._Backups = Backups;
            Worker._KeepBWDateTime = KeepBWDateTime;
            Worker._CheckMD5Hash = CheckMD5Hash;
            Worker._CheckTime = CheckTime;
            Worker._LogFilename = LogFilename;
            Worker.Completed += new BwWrapper.FrmFileUpDownBackWorker.CompletedEventHandler(this.Ul_Completed);
            Worker.DoUploadFiles(bwProjects.UserName, bwProjects.Password, ref tmp);

            // Rows are removed once DoUploadFiles has returned, whatever the worker reports.
            foreach (ListViewItem Lvi in lvFileSearchSynq.SelectedItems)
            {
                Lvi.Remove();
            }
        }
    }

}
