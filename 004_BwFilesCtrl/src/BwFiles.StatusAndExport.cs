using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Net;
using System.Windows.Forms;

using Newtonsoft.Json;

using Microsoft.Win32;

using Bw_Common;

using BwWrapper;
using BwWrapper.dk.valnetix.ws;

using System.Reflection;
using System.Text;

using System.ServiceModel;

namespace BwFilesCtrl
{
    public partial class BwFiles : UserControl
    {
        /// <summary>
        /// Recomputes the icon (cell 0) and status text (cell 1) for every grid row. With
        /// RefreshFromBW true it logs in, replaces each known file's MD5 with the server's current
        /// value and logs out at the end. With false it reuses the MD5 already held in
        /// BwLoadedFilesDict, so the work is limited to local disk reads and hashing.
        /// </summary>
        public void RefreshStatusInGrid(bool RefreshFromBW)
        {
            // The client object is built in both modes, but it is only logged in and queried when
            // RefreshFromBW is true.
            ValneTixBLL BWobj = new ValneTixBLL(ValneTixBLL.EndPoint);
            if (RefreshFromBW)
            {
                string yMessage = "";
                BWobj.Login(_userName, _password, ref yMessage);
            }
            var grid = dataGridView1;
            List<BwFileHelper> aprentFiles = new List<BwFileHelper>();
            foreach (DataGridViewRow gr in grid.Rows)
            {
                // Cell 2 holds the integer key of the row's BwFileHelper in BwLoadedFilesDict, and
                // every row must carry an int there or the cast throws.
                DataGridViewCell gridCell = gr.Cells[2];
                int i = (int)gridCell.Value;

                BwFileHelper FileH = new BwFileHelper();
                // TryGetValue replaces the newly built helper with the entry stored under key i,
                // so the new instance only serves as the out argument.
                BwLoadedFilesDict.TryGetValue(i, out FileH);

                if (RefreshFromBW)
                {
                    // A fileid of -1 marks a file that exists only locally and 0 one shown as
                    // missing, so neither is looked up on the server.
                    if ((FileH.fileid != -1) & (FileH.fileid != 0))
                    {
                        FileVW fVW = BWobj.GetFile(FileH.projectnumber, FileH.fileid, false);
                        FileH.MD5 = fVW.metadata.MD5;
                    }
                }

                // Without a local root folder no disk comparison is possible, so every row takes
                // the server-only status in the else branch below.
                if (InitFolderLocal != "")
                {
                    string histfileloc = "";
                    // Example: InitFolderLocal "C:\Proj", _fullNodePath "A\B" and fileName "x.dwg"
                    // give "C:\Proj\A\B\x.dwg". A helper with its own localfilepath "D:\Work"
                    // gives "D:\Work\x.dwg" instead.
                    if (FileH.localfilepath == "")
                        histfileloc = InitFolderLocal + "\\" + this._fullNodePath + "\\" + FileH.fileName;
                    else
                        histfileloc = FileH.localfilepath + "\\" + FileH.fileName;
                    FileInfo histf = null;
                    // FileInfo throws on malformed paths, and the empty catch then leaves histf
                    // null, so such a file is treated as absent locally.
                    try
                    {
                        histf = new FileInfo(histfileloc);
                    }
                    catch { }
                    if (histf != null)
                    {
                        // A path that parses but does not exist is treated the same way as a
                        // malformed one.
                        if (!histf.Exists) histf = null;
                    }

                    if (histf != null)
                    {
                        // LocalfilepathConfirmed records the folder where the file was actually
                        // found, and it is reset to empty whenever the file is not found.
                        FileH.LocalfilepathConfirmed = histf.DirectoryName;
                        if (FileH.fileid != -1)
                        {
                            string MD5 = "";
                            // Hashing is skipped when the sizes differ. MD5 then stays empty, so
                            // for any non-empty stored hash the row goes on to the lock check and
                            // the date comparison instead of "Equal".
                            if (histf.Length == FileH.size)
                            {
                                MD5 md5Local = new MD5();
                                MD5 = md5Local.MD5Hash(histfileloc);
                            }

                            // A matching hash marks the file as identical in both places and skips
                            // the date comparison altogether.
                            if (FileH.MD5 == MD5)
                            {                                //LokalOld,EqualNew
                                gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_upyes_downyes.gif"];
                                gr.Cells[1].Value = "Equal";
                            }
                            else
                            {
                                // When MD5Hash returns the string "0xLocked", the row is marked
                                // Locked and no dates are compared.
                                if (MD5 == "0xLocked")
                                {
                                    gr.Cells[0].Value = imgLstBW.Images["Applications.png"];
                                    gr.Cells[1].Value = "Locked";
                                }
                                else
                                {
                                    DateTime fileTime = histf.LastWriteTime;
                                    // Fjern sekunder og millisekunder
                                    DateTime dt1 = new DateTime(fileTime.Year, fileTime.Month, fileTime.Day, fileTime.Hour, fileTime.Minute, 0);

                                    // ToLocalTime puts the server creation time on the same clock
                                    // as LastWriteTime. Example: a local write at 14:37:52 and a
                                    // server time of 14:37:05 both become 14:37:00 and count as
                                    // the same minute.
                                    DateTime createTime = FileH.created;
                                    createTime = createTime.ToLocalTime();
                                    // Fjern sekunder og millisekunder
                                    DateTime dt2 = new DateTime(createTime.Year, createTime.Month, createTime.Day, createTime.Hour, createTime.Minute, 0);

                                    int ChangeDirection = 0;
                                    // A positive result shows "Valnetix Newest", a negative one
                                    // "Local Newest". Zero sets nothing, so the row keeps its
                                    // previous icon and text.
                                    ChangeDirection = BwUserSynkCls.New_CompareFileDates(dt2, dt1);
                                    if (ChangeDirection > 0)
                                    {                                        //ValnetixOld,LokalNew
                                        gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_downno_upyes.gif"];
                                        gr.Cells[1].Value = "Valnetix Newest";
                                    }
                                    if (ChangeDirection < 0)
                                    {                                        //LokalOld,ValnetixNew
                                        gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_downyes_upno.gif"];
                                        gr.Cells[1].Value = "Local Newest";
                                    }
                                }
                            }
                        }
                        else
                        {                            //Kun Lokal
                            gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_downyes.gif"];
                            gr.Cells[1].Value = "Local";
                        }
                    }
                    else
                    {
                        //Kun Database                    
                        FileH.LocalfilepathConfirmed = "";
                        gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_upyes.gif"];
                        gr.Cells[1].Value = "Valnetix";
                        // The error status overrides "Valnetix", and fileid 0 ("MISSING")
                        // overrides both, because it is checked last.
                        if (FileH.FileHasError > 0)
                        {
                            gr.Cells[0].Value = imgLstBW.Images["exclamation_red.png"];
                            gr.Cells[1].Value = "HasError#" + FileH.FileHasError.ToString();
                        }
                        if (FileH.fileid == 0)
                        {
                            gr.Cells[0].Value = imgLstBW.Images["action-stop-icon.png"];
                            gr.Cells[1].Value = "MISSING";
                        }
                    }
                }
                else
                {
                    // Without InitFolderLocal the confirmed path is cleared and the row shows only
                    // the server status.
                    FileH.LocalfilepathConfirmed = "";
                    gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_upyes.gif"];
                    gr.Cells[1].Value = "Valnetix";
                }
            }

            if (RefreshFromBW)
            {
                // Ends the session that was opened at the top of the method.
                BWobj.Logout();
            }
        }

        /// <summary>
        /// Walks WatcherFiles, whose keys have the form "filename|reason" and whose values are
        /// strings. Only entries with the reason "Delete" are replayed through the single-file
        /// refresh, and the stored value is passed as its Reason. Every key must contain '|' or
        /// Tmp[1] throws.
        /// </summary>
        public void NewRefreshStatusInGrid()
        {
            IDictionaryEnumerator myEnumerator = WatcherFiles.GetEnumerator();
            myEnumerator.Reset();
            while (myEnumerator.MoveNext())
            {
                string KeyStr = (string)myEnumerator.Key;
                string[] Tmp = KeyStr.Split("|".ToCharArray());
                string filename = Tmp[0];
                string reason = Tmp[1];
                string value = (string)myEnumerator.Value;

                if (reason == "Delete") RefreshStatusInGrid(filename, value);
            }
        }

        /// <summary>
        /// Removes from BwLoadedFilesDict the first entry whose fileName equals the file-name part
        /// of fname, ignoring case, and returns 1. It returns -1 when nothing matches or when
        /// InitFolderLocal is empty. Only the dictionary is changed; the grid rows are left as they
        /// are.
        /// </summary>
        public int GetIdxToDelete(string fname)
        {
            IDictionaryEnumerator myEnumerator = BwLoadedFilesDict.GetEnumerator();
            myEnumerator.Reset();
            while (myEnumerator.MoveNext())
            {
                BwFileHelper FileNh = (BwFileHelper)myEnumerator.Value;
                if (InitFolderLocal != "")
                {
                    string histfileloc = "";
                    if (FileNh.localfilepath == "")
                        histfileloc = InitFolderLocal + "\\" + this._fullNodePath;
                    else
                        histfileloc = FileNh.localfilepath;
                    string histfilename = histfileloc + "\\" + FileNh.fileName;
                    // Only the file-name part of fname is compared, so a file with the same name
                    // in another folder also matches.
                    if (!FileNh.fileName.Equals(Path.GetFileName(fname), StringComparison.CurrentCultureIgnoreCase))
                        continue;

                    // The return follows straight after the removal, so the enumerator is never
                    // advanced after the dictionary changes.
                    BwLoadedFilesDict.Remove((int)myEnumerator.Key);
                    return 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Updates the grid for one changed path, for example from NewRefreshStatusInGrid or from
        /// Fl_Completed. It returns false whenever it stops early (busy, repeated, filtered, or the
        /// matching row already handled). It returns true only when it runs to the end, which also
        /// happens after an exception is swallowed.
        /// </summary>
        public bool RefreshStatusInGrid(string filename, string Reason)
        {
            // RefreshBusy blocks re-entry while a refresh is running, and every later exit from
            // the method resets it.
            if (this.RefreshBusy) return false;

            // A second report for the same path and reason in a row is dropped, for example two
            // "Changed" reports for a.dwg. The pair is stored before any other filter runs, so a
            // filtered path also blocks its own immediate repeat.
            if (ReasentRefreshFile.Equals(filename) & ReasentRefreshStatus.Equals(Reason))
                return false;

            ReasentRefreshFile = filename;
            ReasentRefreshStatus = Reason;

            // Paths without a dot, such as folder names, are ignored.
            if (!filename.Contains(".")) return false;

            this.RefreshBusy = true;

            try
            {
                bool CreateNewFile = true;
                // Uploads and downloads started by this control set InternalFunctionActive, so
                // their own writes don't re-enter here; the "Div" refresh that a finished download
                // asks for still runs.
                if (InternalFunctionActive && Reason != "Div")
                {
                    this.RefreshBusy = false;
                    return false;
                }

                // Whether the file exists decides which filters apply, because a deleted file
                // can't be inspected for its name pattern or attributes.
                FileInfo ff = new FileInfo(filename);
                if (ff.Exists)
                {
                    // These checks run only while the file exists, so a deletion report for a lock
                    // or hidden file still gets through. Names starting with "~$" or containing
                    // "[Bws-" are skipped outright.
                    if (ff.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) | (ff.Name.LastIndexOf("[Bws-") != -1))
                    {
                        this.RefreshBusy = false;
                        return false;
                    }
                    if (ff.Name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.RefreshBusy = false;
                        return false;
                    }

                    // Hidden and system files are ignored; both are tested through the attribute
                    // bit flags.
                    if ((ff.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                    {
                        this.RefreshBusy = false;
                        return false;
                    }
                    if ((ff.Attributes & FileAttributes.System) == FileAttributes.System)
                    {
                        this.RefreshBusy = false;
                        return false;
                    }
                }

                // Names matched through IsPatternInString, for example "drawing.bak" or "x.dwl2",
                // end the refresh with false.
                SortedList PatternToSkip = new SortedList();
                PatternToSkip.Add("*.bak", "*.bak");
                PatternToSkip.Add("*.dwl", "*.dwl");
                PatternToSkip.Add("*.dwl2", "*.dwl2");
                PatternToSkip.Add("*.tmp", "*.tmp");

                string fstname = Path.GetFileName(filename);
                string fextName = Path.GetExtension(filename);

                if (BwSyncroniceCls.IsPatternInString(PatternToSkip, fstname, fextName))
                {
                    this.RefreshBusy = false;
                    return false;
                }

                // When a node folder is selected, changes outside exactly
                // InitFolderLocal\_fullNodePath are ignored, and that includes its subfolders.
                if (this._fullNodePath != "")
                {
                    string fulldir = InitFolderLocal + "\\" + this._fullNodePath;
                    // GetDirectoryName drops the file name, so "C:\Proj\A\x.dwg" yields
                    // "C:\Proj\A" for the comparison.
                    string changeddir = Path.GetDirectoryName(filename);
                    if (!fulldir.Equals(changeddir, StringComparison.CurrentCultureIgnoreCase))
                    {
                        this.RefreshBusy = false;
                        return false;
                    }
                }

                ArrayList DeletedIndexes = new ArrayList();
                ArrayList DeletedRows = new ArrayList();
                bool FoundInGrid = false;

                var grid = dataGridView1;
                List<BwFileHelper> aprentFiles = new List<BwFileHelper>();
                // Each row is checked against the changed path. CreateNewFile stays true only if
                // no row's file resolves to exactly that path.
                foreach (DataGridViewRow gr in grid.Rows)
                {
                    DataGridViewCell gridCell = gr.Cells[2];
                    int i = (int)gridCell.Value;

                    FoundInGrid = false;
                    BwFileHelper FileH = new BwFileHelper();
                    BwLoadedFilesDict.TryGetValue(i, out FileH);

                    if (InitFolderLocal != "")
                    {
                        string histfileloc = "";
                        if (FileH.localfilepath == "")
                            histfileloc = InitFolderLocal + "\\" + this._fullNodePath;
                        else
                            histfileloc = FileH.localfilepath;
                        string histfilename = histfileloc + "\\" + FileH.fileName;

                        // With a node folder selected, or for the "Div" refresh after a download,
                        // only the row whose name matches is handled and the method returns right
                        // after it. Otherwise every row is recomputed.
                        if ((this._fullNodePath != "") | (Reason=="Div"))
                        {
                            if (!FileH.fileName.Equals(Path.GetFileName(filename), StringComparison.CurrentCultureIgnoreCase))
                                continue;
                            FoundInGrid = true;
                        }

                        FileInfo histf = null;
                        try
                        {
                            histf = new FileInfo(histfilename);
                        }
                        catch { }
                        if (histf != null)
                        {   
                            if (!histf.Exists) histf = null;
                        }

                        if (histf != null)
                        {
                            FileH.LocalfilepathConfirmed = histf.DirectoryName;
                            // A case-insensitive match on the full path means the file already has
                            // a row, so nothing is added after the loop.
                            if (filename.Equals(histfilename, StringComparison.CurrentCultureIgnoreCase))
                            {
                                CreateNewFile = false;
                            }
                            if (FileH.fileid != -1)
                            {
                                string MD5 = "";
                                if (histf.Length == FileH.size)
                                {
                                    MD5 md5Local = new MD5();
                                    MD5 = md5Local.MD5Hash(histfilename);
                                }

                                if (FileH.MD5 == MD5)
                                {                                //LokalOld,EqualNew
                                    gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_upyes_downyes.gif"];
                                    gr.Cells[1].Value = "Equal";
                                }
                                else
                                {
                                    if (MD5 == "0xLocked")
                                    {
                                        gr.Cells[0].Value = imgLstBW.Images["Applications.png"];
                                        gr.Cells[1].Value = "Locked";
                                    }
                                    else
                                    {                                        DateTime fileTime = histf.LastWriteTime;
                                        // Fjern sekunder og millisekunder
                                        DateTime dt1 = new DateTime(fileTime.Year, fileTime.Month, fileTime.Day, fileTime.Hour, fileTime.Minute, 0);

                                        DateTime createTime = FileH.created;
                                        createTime = createTime.ToLocalTime();
                                        // Fjern sekunder og millisekunder
                                        DateTime dt2 = new DateTime(createTime.Year, createTime.Month, createTime.Day, createTime.Hour, createTime.Minute, 0);

                                        int ChangeDirection = 0;
                                        ChangeDirection = BwUserSynkCls.New_CompareFileDates(dt2, dt1);
                                        if (ChangeDirection > 0)
                                        {                                        //ValnetixOld,LokalNew
                                            gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_downno_upyes.gif"];
                                            gr.Cells[1].Value = "Valnetix Newest";
                                        }
                                        // Unlike the full refresh, equal dates at minute level set
                                        // an explicit "Date Equal" status here.
                                        if (ChangeDirection == 0)
                                        {                                        //Ens
                                            gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_downno_upno.gif"];
                                            gr.Cells[1].Value = "Date Equal";
                                        }
                                        if (ChangeDirection < 0)
                                        {                                        //LokalOld,ValnetixNew
                                            gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_downyes_upno.gif"];
                                            gr.Cells[1].Value = "Local Newest";
                                        }
                                    }
                                }
                            }
                            else
                            {                            //Kun Lokal
                                gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_downyes.gif"];
                                gr.Cells[1].Value = "Local";
                            }
                        }
                        else
                        {                            //Kun Database
                            FileH.LocalfilepathConfirmed = "";
                            string newReason = Reason;
                            // When the local copy is gone, a file known to the service just
                            // reverts to "Valnetix". A local-only file (fileid -1) has nothing
                            // left to show and its row is removed.
                            if (FileH.fileid != -1)  //Eksisterer i Bw
                                newReason = "Skip Update";
                            else
                                newReason = "Deleted";
                            // Rows are only collected here, because removing them inside the
                            // foreach over grid.Rows would change the collection being enumerated.
                            // CleanUpIndexes removes them afterwards.
                            if (newReason.Equals("Deleted", StringComparison.CurrentCultureIgnoreCase))
                            {
                                DeletedIndexes.Add(i);
                                DeletedRows.Add(gr);
                            }
                            else
                            {
                                gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_upyes.gif"];
                                gr.Cells[1].Value = "Valnetix";
                            }
                        }

                        // The matched row is the only one of interest, so pending removals are
                        // applied and false is returned. Callers such as Fl_Completed therefore
                        // get true only when no row was matched.
                        if (FoundInGrid)
                        {
                            CleanUpIndexes(DeletedIndexes, DeletedRows);
                            this.RefreshBusy = false;
                            return false;
                        }
                    }
                    else
                    {
                        FileH.LocalfilepathConfirmed = "";
                        gr.Cells[0].Value = imgLstBW.Images["bim_filestatus_upyes.gif"];
                        gr.Cells[1].Value = "Valnetix";
                    }
                }

                // Reaching this point with CreateNewFile true means no row points at this path.
                // The file is added as a new entry only if every condition that follows holds.
                if (CreateNewFile)
                {
                    // Adding from the watcher is opt-in.
                    if (!AllowAddFromWatcher)
                    {
                        CleanUpIndexes(DeletedIndexes, DeletedRows);
                        this.RefreshBusy = false;
                        return false;
                    }

                    // Without an active project node there is no project number, name or folder id
                    // for the new entry.
                    if (ActivPrNode == null)
                    {
                        CleanUpIndexes(DeletedIndexes, DeletedRows);
                        this.RefreshBusy = false;
                        return false;
                    }
                    // A deletion report never creates a row.
                    if (Reason.Equals("Deleted"))
                    {
                        CleanUpIndexes(DeletedIndexes, DeletedRows);
                        this.RefreshBusy = false;
                        return false;
                    }

                    FileInfo fnew = new FileInfo(filename);
                    if (fnew.Exists)
                    {
                        if (this._fullNodePath != "")
                        {
                            string fulldir = InitFolderLocal + "\\" + this._fullNodePath;
                            if (!fnew.DirectoryName.Equals(fulldir, StringComparison.CurrentCultureIgnoreCase))
                            {
                                this.RefreshBusy = false;
                                return false;
                            }
                        }

                        // The new helper takes its project and folder from ActivPrNode. Its type
                        // is the extension without the dot, so "Plan.DWG" gives "DWG".
                        BwFileHelper f = new BwFileHelper();
                        f.fileName = fnew.Name;
                        f.localfilepath = fnew.DirectoryName;
                        f.LocalfilepathConfirmed = fnew.DirectoryName;
                        f.projectnumber = ActivPrNode.ProjectNumber;
                        f.projectname = ActivPrNode.Name;
                        string ext = fnew.Extension;
                        if (ext.StartsWith(".")) ext = ext.Substring(1);
                        f.type = ext;
                        f.folderid = ActivPrNode.Id;

                        AddFile(f, false, false);
                    }
                }
                CleanUpIndexes(DeletedIndexes, DeletedRows);
            }
            catch (Exception)
            { }
            this.RefreshBusy = false;
            return true;
        }

        /// <summary>
        /// Removes the collected rows from the grid and their helpers from BwLoadedFilesDict, then
        /// empties both lists so a repeated call does nothing. The two lists are filled together,
        /// so the count of DeletedIndexes stands for both.
        /// </summary>
        private void CleanUpIndexes(ArrayList DeletedIndexes, ArrayList DeletedRows)
        {
            if (DeletedIndexes.Count == 0) return;
            for (int i1 = DeletedRows.Count - 1; i1 >= 0; i1--)           //Tages bagfra da idx ellers batter ud af rækkerne
            {
                DataGridViewRow gr = (DataGridViewRow)DeletedRows[i1];
                DataGridViewCell gridCell = gr.Cells[2];
                int i = (int)gridCell.Value;
                dataGridView1.Rows.Remove(gr);                    //Fjerner fra vue i gridet
                BwLoadedFilesDict.Remove(i);                      //Fjerner fra listen
            }
            DeletedIndexes.Clear();
            DeletedRows.Clear();
        }

        /// <summary>
        /// Completion handler for transfers whose results go to the clipboard. It clears
        /// InternalFunctionActive, moves LocalFilesToClipboard into CopyedFiles, logs each
        /// successful download and passes the paths of files now on disk to
        /// DragUtil.CopyToClipboard.
        /// </summary>
        private void Fl_CompletedToTemp(object sender, FrmFileUpDownBackWorker.CompletedArgs e)
        {
            InternalFunctionActive = false;
            foreach (BwFileHelper fd in LocalFilesToClipboard)
            {
                CopyedFiles.Add(fd);
            }
            LocalFilesToClipboard.Clear();
            int i1 = 0;
            int Antal = CopyedFiles.Count;
            string[] retStr = new string[Antal];

            foreach (BwFileHelper aFile in CopyedFiles)
            {
                string logStr = "";
                // FileIsTreadedBy holds a '|'-separated result such as "Download|OK.|a|b|c|d".
                // Only an "OK." download is logged, passing on parts 2 to 5. The field is cleared
                // either way so the status is not reused.
                if (aFile.FileIsTreadedBy != "")
                {
                    string[] Tmp = aFile.FileIsTreadedBy.Split("|".ToCharArray());
                    //Kun hvis Ok
                    if (Tmp[0] == "Download")
                    {
                        if (Tmp[1] == "OK.")
                        {
                            logStr = "DownloadToClipboard|" + Appname + "|" + _userName + "|" + Tmp[2] + "|" + Tmp[3] + "|" + Tmp[4] + "|" + Tmp[5];
                            if (Appname != "") SaveActionToTipsWs(logStr);
                        }
                    }
                    aFile.FileIsTreadedBy = "";
                }

                // Only files that exist are packed to the front of retStr. For three files with
                // one missing, retStr holds two paths and a null last slot.
                string newfile = aFile.localfilepath + "\\" + aFile.fileName;
                if (File.Exists(newfile))
                {
                    retStr[i1] = newfile;
                    i1++;
                }
            }

            if (Antal > 0)
            {
                DragUtil.CopyToClipboard(false, retStr);
            }
        }

        /// <summary>
        /// Completion handler for this control's upload and download jobs. It logs successful
        /// transfers, refreshes the affected rows, shows the metadata editor after uploads and
        /// opens files after a double-click download. At the end it raises UpDownDone and clears
        /// InternalFunctionActive.
        /// </summary>
        private void Fl_Completed(object sender, FrmFileUpDownBackWorker.CompletedArgs e)
        {
            bool RefreshNeeded = false;
            BwXMLUtil xmlto = new BwXMLUtil();
            string dpPath = RegistryHelper.GetCommonFilesFolder();

            // changedFiles is built from CopyedFiles as it stands on entry, before the upload
            // branch replaces that list with e.completedFiles.
            ArrayList changedFiles = new ArrayList();

            foreach (BwFileHelper aFile in CopyedFiles)
            {
                // A path is recorded for every file, whatever the completion reason.
                changedFiles.Add(aFile.localfilepath + "\\" + aFile.fileName);
                if (e.completedReason == "DownLoadDone")
                {
                    string logStr = "";
                    if (aFile.FileIsTreadedBy != "")
                    {
                        string[] Tmp = aFile.FileIsTreadedBy.Split("|".ToCharArray());
                        //Kun hvis Ok
                        if (Tmp[0] == "Download")
                        {
                            if (Tmp[1] == "OK.")
                            {
                                logStr = "Download|" + Appname + "|" + _userName + "|" + Tmp[2] + "|" + Tmp[3] + "|" + Tmp[4] + "|" + Tmp[5];
                                if (Appname != "") SaveActionToTipsWs(logStr);
                            }
                        }
                        // After a double-click the status is kept, so the opening loop below can
                        // tell a failed download from a good one.
                        if (!EventFromDoubleClick)  //Results in refresh
                            aFile.FileIsTreadedBy = "";
                    }
                    // InternalFunctionActive is still true here, and "Div" is the one reason the
                    // single-file refresh lets through. A true result, given only when no row was
                    // handled early, leads to the full refresh further down.
                    bool ret = RefreshStatusInGrid(aFile.localfilepath + "\\" + aFile.fileName, "Div");
                    if (ret) RefreshNeeded = true;
                }
            }

            if (e.completedReason == "UploadDone")
            {
                CopyedFiles = e.completedFiles;
                // With no completed files the flag is cleared and the method returns without the
                // editor, the refresh or the UpDownDone event.
                if (CopyedFiles.Count == 0) { InternalFunctionActive = false; return; }
                foreach (BwFileHelper aFile in CopyedFiles)
                {
                    string logStr = "";
                    if (aFile.FileIsTreadedBy != "")
                    {
                        string[] Tmp = aFile.FileIsTreadedBy.Split("|".ToCharArray());
                        //Kun hvis Ok
                        if (Tmp[0] == "Upload")
                        {
                            // An upload counts as successful on "200 OK", and only parts 2 to 4
                            // are logged.
                            if (Tmp[1] == "200 OK")
                            {
                                logStr = "Upload|" + Appname + "|" + _userName + "|" + Tmp[2] + "|" + Tmp[3] + "|" + Tmp[4];
                                if (Appname != "") SaveActionToTipsWs(logStr);
                            }
                        }
                        aFile.FileIsTreadedBy = "";
                    }
                }
                string str1 = "New";

                EditMetaSharedFiles Efrm = new EditMetaSharedFiles();
                Efrm.SetWsTipsConnection(this.Appname, this.UserWnTipsId);

                // ActivPrNode must be set at this point, because its ProjectNumber is read without
                // a null check.
                string initFolderLocal = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", ActivPrNode.ProjectNumber, "");

                // The editor is set up from the "New" template under the common files folder,
                // together with the credentials, language and the project's local folder. It is
                // then filled with the uploaded files and shown modally.
                Efrm.SetupGrid(dpPath + "\\BW_Templates\\" + str1, _userName, _password, UserLng, initFolderLocal, ActivPrNode.ProjectNumber);
                Cursor.Current = Cursors.WaitCursor;
                Efrm.FillData(CopyedFiles);
                Cursor.Current = Cursors.Default;
                Efrm.StartPosition = FormStartPosition.CenterParent;
                Efrm.ShowDialog();

                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // explicitly here.
                Efrm.Close();
                Efrm.Dispose();

                // If a refresh is pending, a "NeedRefresh" UpDownDone event carrying
                // UnplacedFilesAll is raised instead of reloading the grid here.
                if (AvaitingRefresh)
                {
                    UpDownArgs e2 = new UpDownArgs("NeedRefresh", "", UnplacedFilesAll);
                    OnUpDownDone(e2);
                }
                else
                {
                    RefreshGrid();
                }

            }

            if (EventFromDoubleClick)
            {
                foreach (BwFileHelper aFile in CopyedFiles)
                {
                    // FileCleanRead becomes true when the download status is anything other than
                    // "OK.". Its only effect is to silence the error box if opening the file then
                    // fails.
                    bool FileCleanRead = false;
                    string histfilename = aFile.localfilepath + "\\" + aFile.fileName;
                    if (aFile.FileIsTreadedBy != "")
                    {
                        string[] LastFileToTrep = aFile.FileIsTreadedBy.Split("|".ToCharArray());
                        if (LastFileToTrep[0] == "Download")
                        {
                            if (!LastFileToTrep[1].Equals("OK.", StringComparison.CurrentCultureIgnoreCase)) FileCleanRead = true;
                        }
                        aFile.FileIsTreadedBy = "";
                    }
                    try
                    {
                        // Excel files are handed to FileLoader.exe with the path in double quotes
                        // (Chr(34)), and the loop goes on with the next file.
                        if (histfilename.EndsWith(".XLS", StringComparison.CurrentCultureIgnoreCase) | histfilename.EndsWith(".XLSX", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // If dpPath is empty or the loader is not there, the Excel file falls
                            // through to the normal shell open below.
                            if (dpPath != "")
                            {
                                FileInfo localEFile = new FileInfo(dpPath + "\\Utilities\\FileLoader.exe");
                                if (localEFile.Exists)
                                {
                                    System.Diagnostics.Process.Start(localEFile.FullName, InfoClass.Chr(34).ToString() + histfilename + InfoClass.Chr(34).ToString());
                                    continue;
                                }
                            }
                        }
                    }
                    catch { }

                    try
                    {
                        // Non-Excel files, and Excel files the loader did not take, are opened
                        // here only if they exist on disk. Process.Start with a document path
                        // opens the file in the program associated with its extension.
                        FileInfo histopenf = new FileInfo(histfilename);
                        if (histopenf.Exists)
                        {
                            System.Diagnostics.Process.Start(histfilename);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error box is shown only when the download status was "OK." or there
                        // was no status at all.
                        if (!FileCleanRead) MessageBox.Show(ex.Message);
                    }
                }
            }

            // Reset before the final refresh and event, so the next completion is handled as a
            // normal transfer.
            EventFromDoubleClick = false;

            if (RefreshNeeded)
            {
                // With false, the full refresh does no server login and reuses the stored MD5
                // values.
                RefreshStatusInGrid(false);
            }

            // Listeners get the completion reason, the status as text and the local paths
            // collected at the top. InternalFunctionActive is cleared only after this, so refresh
            // reports other than "Div" are still ignored while the handlers run.
            UpDownArgs e1 = new UpDownArgs(e.completedReason, e.completedStatus.ToString(), changedFiles);
            OnUpDownDone(e1);
            InternalFunctionActive = false;
        }

        #region Printing
        /// <summary>
        /// PrintDocument raises this once per page. DrawDataGridView draws what fits and returns
        /// true while rows remain, and setting HasMorePages then asks for another page.
        /// </summary>
        private void MyPrintDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Call DrawDataGridView
            bool bContinue = MyDataGridViewPrinter.DrawDataGridView(e.Graphics);

            // Check for more pages
            if (bContinue)
                e.HasMorePages = true;
        }
        #endregion

        #region Excel Export
        // Export the dataGridView to Excel
        private void ExportGridData(DataGridView dgv, List<int> omitIndices, string filePath)
        {
            // Overwrites filePath with tab-separated text in Encoding.Default. The header row and
            // each data row end with a tab before the line break, so columns Name and Status give
            // "Name\tStatus\t" and then a newline. With no rows the file is still created but left
            // empty, header included.
            StreamWriter wr = new StreamWriter(filePath, false, Encoding.Default);
            if (dgv.Rows.Count > 0)
            {
                foreach (DataGridViewColumn dgvc in dgv.Columns)
                {
                    if (dgvc.Index == (dgv.Columns.Count - 1))
                    {
                        wr.Write(dgvc.HeaderText + "\t");
                        wr.Write(Environment.NewLine);
                    }
                    else
                    {
                        wr.Write(dgvc.HeaderText + "\t");
                    }
                }
                foreach (DataGridViewRow dgvr in dgv.Rows)
                {
                    // omitIndices lists row indexes to leave out, and null exports every row.
                    if (omitIndices == null || !omitIndices.Contains(dgvr.Index))
                    {
                        foreach (DataGridViewCell dgvc in dgvr.Cells)
                        {
                            if (dgvc.OwningColumn.Index == (dgv.Columns.Count - 1))
                            {
                                if (dgvc.Value != null)
                                    wr.Write(dgvc.Value.ToString());
                                else
                                    wr.Write("");
                                wr.Write("\t");
                                wr.Write(Environment.NewLine);
                            }
                            else
                            {
                                if (dgvc.Value != null)
                                    wr.Write(dgvc.Value.ToString() + "\t");
                                else
                                    wr.Write("" + "\t");
                            }
                        }
                    }
                }
            }
            wr.Close();
        }
        // Export the dataGridView to Excel Clipboard
        private void ExportGridDataToClipboard(DataGridView dgv, List<int> omitIndices)
        {
            string XTab = "";
            // Builds the same tab-separated layout as ExportGridData in memory, with the header
            // and each row ending in a tab and a line break. The result goes onto the clipboard as
            // text ready for pasting into a spreadsheet.
            StringBuilder sb = new StringBuilder();
            if (dgv.Rows.Count > 0)
            {
                foreach (DataGridViewColumn dgvc in dgv.Columns)
                {
                    sb.Append(dgvc.HeaderText + "\t");
                }
                sb.Append(Environment.NewLine);

                foreach (DataGridViewRow dgvr in dgv.Rows)
                {
                    if (omitIndices == null || !omitIndices.Contains(dgvr.Index))
                    {
                        foreach (DataGridViewCell dgvc in dgvr.Cells)
                        {
                            if (dgvc.Value != null)
                                sb.Append(dgvc.Value.ToString() + "\t");
                            else
                                sb.Append("" + "\t");
                        }
                        sb.Append(Environment.NewLine);
                    }
                }
            }

            // Clearing first removes any other formats still on the clipboard before the text goes
            // on.
            Clipboard.Clear();
            // The false argument means the text is not kept on the clipboard after the application
            // exits.
            Clipboard.SetDataObject(sb.ToString(), false);
        }

        #endregion

        // Setup the printing
        private bool SetupThePrinting()
        {
            // Only whole-document printing to a printer is offered; page ranges, selection,
            // current page and print-to-file are all turned off.
            PrintDialog MyPrintDialog = new PrintDialog();
            MyPrintDialog.AllowCurrentPage = false;
            MyPrintDialog.AllowPrintToFile = false;
            MyPrintDialog.AllowSelection = false;
            MyPrintDialog.AllowSomePages = false;
            MyPrintDialog.PrintToFile = false;
            MyPrintDialog.ShowHelp = false;
            MyPrintDialog.ShowNetwork = false;

            // Cancelling the dialog returns false and leaves MyPrintDocument and
            // MyDataGridViewPrinter unchanged, so callers should print only on true.
            if (MyPrintDialog.ShowDialog() != DialogResult.OK)
                return false;

            MyPrintDocument.DocumentName = "Grid Report";
            MyPrintDocument.PrinterSettings = MyPrintDialog.PrinterSettings;
            MyPrintDocument.DefaultPageSettings = MyPrintDialog.PrinterSettings.DefaultPageSettings;
            // Margins are measured in hundredths of an inch, so 40 gives 0.4 inch on each side.
            MyPrintDocument.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
            // Create a DataGridViewPrinter instance and set its properties
            MyDataGridViewPrinter = new DataGridViewPrinter(dataGridView1, MyPrintDocument, false, true, "Customers", new Font("Tahoma", 18, FontStyle.Bold, GraphicsUnit.Point), Color.Black, true);
            return true;
        }

        /// <summary>
        /// Runs the Excel export. Progress events are hooked to export2XLS_prg, the values of
        /// BwLoadedFilesDict are copied into a list, and CreateExelDoc receives them with the first
        /// table of ds and the credentials. As a DoWork handler it runs off the UI thread, which is
        /// why the progress handler checks InvokeRequired.
        /// </summary>
        private void bg_DoWork(object sender, DoWorkEventArgs e)
        {
            XlsClass xlsT = new XlsClass();
            xlsT.prg += new XlsClass.ProgressHandler(export2XLS_prg);

            List<BwFileHelper> aprentFiles = new List<BwFileHelper>();
            IDictionaryEnumerator myEnumerator = BwLoadedFilesDict.GetEnumerator();
            myEnumerator.Reset();
            while (myEnumerator.MoveNext())
            {
                int i = (int)myEnumerator.Key;
                BwFileHelper f = (BwFileHelper)myEnumerator.Value;
                aprentFiles.Add(f);
            }

            xlsT.CreateExelDoc(ds.Tables[0], aprentFiles, _userName, _password, true);
        }

        private void bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Progress may arrive on the export's thread. Invoke runs the update on the UI thread and
        /// blocks the caller until it finishes. The value must lie within the bar's Minimum and
        /// Maximum, or setting it throws.
        /// </summary>
        private void export2XLS_prg(object sender, XlsClass.ProgressEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    if (ToolStripProgress != null)
                    {
                        ToolStripProgress.Value = e.prgValue;
                    }
                }));
            }
            else
            {
                if (ToolStripProgress != null) ToolStripProgress.Value = e.prgValue;
            }
        }

        /// <summary>
        /// Reads the non-public Handle property of the ToolTip through reflection. Any failure,
        /// such as the property being absent, gives IntPtr.Zero, so callers must check for zero
        /// before using the handle.
        /// </summary>
        private IntPtr GetToolTipHandle(ToolTip ctrlToolTip)
        {
            // Initialize.
            IntPtr TooltipHandle = System.IntPtr.Zero;

            try
            {
                // Get handle to tooltip
                object wrapper = ctrlToolTip.GetType().InvokeMember("Handle", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty, null, ctrlToolTip, null);

                // if we have a valid tooltip
                // convert to hwnd.
                TooltipHandle = (IntPtr)wrapper;
            }
            catch
            {
                // Do nothing for now.
            }

            // Return handle.
            return TooltipHandle;
        }
    }
}
