/*
 * Compares folders on local disk with folders held by the service in _valnetix and drives per-file
 * uploads, downloads and checks between them, reporting each step through the prg and prgCmp
 * events. New_EnumBwFolders walks both trees in step, DoSynkFoldersNew splits one folder pair into
 * remote-only, local-only and shared files, and New_Descide_Up_Down picks a direction for each
 * shared file from MD5, minute-truncated times, locks and ActionType. The other walkers
 * (NewLocal_loopLocafolders, EnumBwPathTree, EnumBwExtractTree) only report what they find, and
 * DoUpDownWork acts on rows a user already selected. Every transfer ends in New_UploadeFile or
 * New_DownloadFile, which check ActionType before touching anything. The _restrictedFiles map
 * ("Stop", "Skip Files"), the filter list and the FoldersScanned counter are shared by all the
 * walkers, and _valnetix must be assigned before any of them runs.
 */
using BwWrapper.dk.valnetix.ws;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BwWrapper
{
    /// <summary>
    /// Enommerates folders when user is handling
    /// up/download of single files.
    /// It contains the tool for doing user folder hanled
    /// operations
    /// </summary>

    public class BwUserSynkCls
    {
        #region Dynamic Properties

        string _userName = "";
        string _password = "";
        /// <summary>
        /// Every listing, folder creation, upload and download in this class goes through this
        /// object, so it has to be assigned before any public method is called; while it is null
        /// the first remote call throws a NullReferenceException.
        /// </summary>
        public ValneTixBLL _valnetix = null;
        /// <summary>
        /// Incremented once for each subfolder entered by NewLocal_loopLocafolders,
        /// New_EnumBwFolders and New_loopLocalfolders, and sent as folderCount in folder events. No
        /// method shown resets it, so on a reused instance the count keeps growing across runs.
        /// </summary>
        int FoldersScanned = 0;
        bool TreeLocated = false;
        bool TreeCompleted = false;

        /// <summary>
        /// Raised through OnProgressChange for every folder or file step. Subscribers tell the
        /// steps apart by the _type text of the args, such as "Upload", "Located.", "Missing." or
        /// "BWFileCollected".
        /// </summary>
        public event ProgressHandler prg;
        /// <summary>
        /// Raised through OnProgressCompletedChange when an item or folder step is finished. The
        /// outcome text, such as "Completed.", "Confirmed." or an error message, travels in
        /// _information.
        /// </summary>
        public event ProgressCompleteHandler prgCmp;

        #endregion

        #region "Wrapper methods"

        /// <summary>
        /// Main logic for searching doing Local enumeration
        /// </summary>
        /// <param name="LocalFolderPath"></param>
        public void DoLocalWork(string LocalFolderPath, BackgroundWorker bw, Hashtable _restrictedFiles, SortedList _fileFilters)
        {
            // Starts the local walk at the root with an empty folder name. Nothing is uploaded
            // along this path: only folder and "Upload" progress events are produced, together
            // with empty completion events that list each file as a candidate.
            NewLocal_loopLocafolders(LocalFolderPath, "", bw, _restrictedFiles, _fileFilters);
        }

        /// <summary>
        /// recirsive tool for doing Local enumeration
        /// NEW METHOD - Bulk loads
        /// </summary>
        /// <param name="strPath"></param>
        private void NewLocal_loopLocafolders(string strPath, string strName, BackgroundWorker bw, Hashtable _restrictedFiles, SortedList _fileFilters)
        {
            DirectoryInfo dir = new DirectoryInfo(strPath);
            // A folder that has gone away is left silently, with no event, so a subfolder removed
            // between listing and visiting is simply skipped.
            if (!dir.Exists) return ;
            bool DoEnum = true;
            // Hashtable.Contains needs the exact key, while GetKey then matches keys
            // case-insensitively. Each value in _restrictedFiles must be an ArrayList whose
            // element 0 is a string, because it is read without a length check. "Skip Files" hides
            // this folder's files, but the folder is still reported and its subfolders are still
            // walked.
            if (_restrictedFiles.Contains(dir.FullName))
            {
                ArrayList LocalFiles = GetKey(_restrictedFiles, dir.FullName);
                if ((LocalFiles[0] as string).ToUpper() == "Skip Files".ToUpper()) DoEnum = false;
            }
            int HasFiles = 0;
            // HasFiles comes back as the count of every file in the folder, including those
            // dropped by the skip rules and filters. It becomes the maxCount of the folder event,
            // so it can be larger than the number of "Upload" events that follow.
            List<FileInfo> LocalFilesLst =  NewLocal_GetLocalFiles(dir.FullName, _fileFilters, ref HasFiles, bw);
            // The list is cleared only after the listing, so a "Skip Files" folder still reports
            // its real file count in HasFiles.
            if (!DoEnum) LocalFilesLst.Clear();
            BwSyncronizeHelper BW_SyncHelper = new BwSyncronizeHelper();
            BW_SyncHelper.LocalFolderPath = strPath;
            // Folder-level event: prgValue is 0, maxCount carries HasFiles and folderCount carries
            // the running FoldersScanned total.
            ProgressEventArgs pge = new ProgressEventArgs(0, 0, HasFiles, "", strPath, FoldersScanned, new BwFileHelper(), BW_SyncHelper, "New Valnetix Folder.");
            OnProgressChange(pge);
            // Cancellation is checked after the folder event, so a cancelled run still reports the
            // folder it stopped in.
            if (bw.CancellationPending) return;
            int incr = 0;
            int MaxCount = LocalFilesLst.Count;
            foreach(FileInfo file in LocalFilesLst)
            {
                incr++;
                BW_SyncHelper = new BwSyncronizeHelper();
                BW_SyncHelper.FileName = file.Name;
                BW_SyncHelper.FileType = FixFileExtention(file.Extension);
                BW_SyncHelper.LocalFileSize = file.Length;
                BW_SyncHelper.LocalFileDate = file.LastWriteTime;
                BW_SyncHelper.LocalFolderPath = strPath;
                BW_SyncHelper.BindingType = "Upload";
                // The value starts from 100.0, so the arithmetic stays in double. With 8 files the
                // third gives 100.0/8*3 = 37.5, cast to 37, and the last gives 100. Integer
                // division would give 0 for every file.
                double CompletedProcentage = (100.0 / MaxCount * incr); 
                pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", strPath, 0, new BwFileHelper(), BW_SyncHelper, "Upload");
                OnProgressChange(pge);
                string UpLoadStatus = "";
                // Sent with an empty status because no transfer takes place here. The pair of
                // events only lets listeners record the file as an upload candidate.
                ProgressCompletedEventArgs _ppe = new ProgressCompletedEventArgs("", null, "Completed.", UpLoadStatus, null);
                OnProgressCompletedChange(_ppe);
            }
            // Subfolders are walked after the current folder's files, which gives a depth-first,
            // pre-order report: a folder's files always come before its children.
            DirectoryInfo[] SubDirs = dir.GetDirectories();
            foreach (DirectoryInfo Subdir in SubDirs)
            {
                if (bw.CancellationPending) return ;
                FoldersScanned++;
                // The child path is built as parent + "\" + name, so every deeper path keeps the
                // spelling of the root path passed to DoLocalWork.
                NewLocal_loopLocafolders(strPath + "\\" + Subdir.Name, Subdir.Name, bw, _restrictedFiles, _fileFilters);
            }

        }

        /// <summary>
        ///  Helper method for NewLocal_loopLocafolders
        /// </summary>
        /// <param name="Folder"></param>
        /// <param name="_fileFilters"></param>
        /// <param name="HasFiles"></param>
        /// <param name="bw"></param>
        /// <returns></returns>
        private List<FileInfo> NewLocal_GetLocalFiles(string Folder, SortedList _fileFilters, ref int HasFiles, BackgroundWorker bw)
        {
            // Filter mode: an empty list means no pattern filtering. Any entry switches to exclude
            // mode, which drops matching files. A key "<ADD>" switches to include-only mode and
            // wins if "<EXCLUDE>" is also present. For example, {"<ADD>", "*.pdf"} keeps only
            // names that match "*.pdf".
            string FilterSetting = "<None>";
            if (_fileFilters.Count > 0)
            {
                FilterSetting = "<Exclude>";
                if (_fileFilters.Contains("<ADD>"))
                    FilterSetting = "<Add>";
                else if (_fileFilters.Contains("<EXCLUDE>"))
                    FilterSetting = "<Exclude>";
            }

            List<FileInfo> LocalFiles = new List<FileInfo>();
            DirectoryInfo dir = new DirectoryInfo(Folder);
            foreach (FileInfo file in dir.GetFiles())
            {
                // Counted before the cancellation and skip checks, so HasFiles covers every file
                // that was enumerated.
                HasFiles++;
                // When cancelled, the files gathered so far are returned. The caller notices the
                // cancellation itself after sending its folder event.
                if (bw.CancellationPending) return LocalFiles;
                // Names starting with "~$" or containing "[Bws-" are never listed, whatever the
                // filters say. The single | evaluates both tests, which has no side effect here.
                if (file.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) |
                    file.Name.LastIndexOf("[Bws-") != -1)
                { continue; };
                // Thumbs.db is always skipped, compared without regard to case through ToUpper on
                // both sides.
                if (file.Name.ToUpper().Equals("Thumbs.db".ToUpper()))
                {
                    continue;
                }
                // Exclude mode drops a file whose name matches any pattern.
                if (FilterSetting == "<Exclude>")
                {
                    if (IsPatternInString(_fileFilters, file.Name, file.Extension))
                    {
                        continue;
                    }
                }
                // Include-only mode keeps a file only when its name matches at least one pattern.
                if (FilterSetting == "<Add>")
                {
                    if (!IsPatternInString(_fileFilters, file.Name, file.Extension))
                    {
                        continue;
                    }
                }
                LocalFiles.Add(file);
            }

            return LocalFiles;
        }

        /// <summary>
        /// Main logic for searching Valnetix folders for the up/down synkronize
        /// </summary>
        /// <param name="LocalFolderPath"></param>
        /// <param name="bw"></param>
        /// <param name="ActivPrNode"></param>
        /// <param name="FileGroups"></param>
        /// <param name="OverridedFolder"></param>
        public void DoBwEnumlWork(string LocalFolderPath, BackgroundWorker bw, ProjectNodeTag ActivPrNode,
            Dictionary<string, ArrayList> FileGroups, string OverridedFolder)
        {
            // FileGroups maps a local folder path to the ListViewItem rows chosen for that folder.
            // Only folders whose path is one of these keys, or lies above one, are visited.
            NewBwEnumFolders(bw, ActivPrNode, FileGroups, LocalFolderPath, OverridedFolder);
        }

        /// <summary>
        /// Locates the Valnetix start folder and enumerates the tree from there
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="ActivPrNode"></param>
        /// <param name="FileGroups"></param>
        /// <param name="LocalFolderPaths"></param>
        /// <param name="OverridedFolder"></param>
        private void NewBwEnumFolders(BackgroundWorker bw, ProjectNodeTag ActivPrNode,
            Dictionary<string, ArrayList> FileGroups, string LocalFolderPaths, string OverridedFolder)
        {
            // With an override, enumeration starts at ActivPrNode.Id instead of the project's top
            // directory. The override name is appended to the local root and is used as both the
            // working path and the displayed path.
            if (OverridedFolder != "")
            {
                LocalFolderPaths = LocalFolderPaths + "\\" + OverridedFolder;
                EnumBwPathTree(bw, ActivPrNode.ProjectNumber, ActivPrNode.Id, LocalFolderPaths, OverridedFolder, OverridedFolder, FileGroups);
                return;
            }
            // The top directory is looked up by project number. If that gives null,
            // GetTopDirFromOldDb is tried.
            DirVW topDir = _valnetix.GetTopDirectory(ActivPrNode.ProjectNumber);
            if (topDir == null)
            {
                topDir = _valnetix.GetTopDirFromOldDb(ActivPrNode.ProjectNumber);
            }
            // If neither lookup finds a top directory, nothing is enumerated and no event is
            // raised.
            if (topDir == null) return;
            // Example: root "D:\Sync", node name "P100" and top title "Docs" give the local path
            // "D:\Sync\P100\Docs" and the path "P100\Docs".
            LocalFolderPaths = LocalFolderPaths + "\\" + ActivPrNode.Name + "\\" + topDir.title;
            string BwPath = ActivPrNode.Name + "\\" + topDir.title;
            string ConfirmedBwPath = BwPath;
            // A node with its own LocalPath starts at its own directory and local folder. BwPath
            // is cleared so that EnumBwPathTree resolves the real path the first time a file turns
            // out missing, while ConfirmedBwPath keeps the project/top-title form used in events.
            if (ActivPrNode.LocalPath != null)
            {
                topDir = _valnetix.GetDirectory(ActivPrNode.ProjectNumber, ActivPrNode.Id);
                LocalFolderPaths = ActivPrNode.LocalPath;
                BwPath = "";
            }
            EnumBwPathTree(bw, ActivPrNode.ProjectNumber, topDir.id, LocalFolderPaths, BwPath, ConfirmedBwPath, FileGroups);
        }

        /// <summary>
        /// Do BW GetBwEnumKey
        /// </summary>
        /// <param name="ht"></param>
        /// <param name="keyName"></param>
        private void GetBwEnumKey(Dictionary<string, ArrayList> ht, string keyName, ref ArrayList LocalFiles,
            ref bool DoEnum, ref bool DoFileSearch)
        {
            // Scans every FileGroups key against keyName, which is the local folder being visited.
            // An exact match, ignoring case, hands back that folder's rows and sets DoFileSearch.
            // A key that starts with keyName sets DoEnum, meaning selections exist at or below
            // this folder. DoEnum and DoFileSearch are only ever set to true here, so callers must
            // start them as false.
            IDictionaryEnumerator enumerator = (IDictionaryEnumerator)ht.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                string bwPath = (string)enumerator.Key;
                // Keys shorter than keyName can neither equal it nor start with it. Skipping them
                // also keeps the Substring call below within range.
                if (bwPath.Length < keyName.Length) continue;
                if (bwPath.Equals(keyName, StringComparison.CurrentCultureIgnoreCase))
                {
                    LocalFiles = enumerator.Value as ArrayList;
                    DoFileSearch = true;
                }
                // An exact match also passes this prefix test, so a folder with its own selections
                // returns at once. For example, with the single key "D:\S\P\Docs\Sub" and keyName
                // "D:\S\P\Docs", DoEnum becomes true but DoFileSearch stays false: the folder is
                // walked into, but its own files are not checked.
                if (bwPath.Substring(0, keyName.Length).Equals(keyName, StringComparison.CurrentCultureIgnoreCase))
                {
                    DoEnum = true;
                    if (DoFileSearch) return;
                }
            }
        }


        /// <summary>
        /// Gets a BwDirSet folder structure path by recursive ask for parress
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="CurrentDirectory"></param>
        /// <returns></returns>
        public string New_BwGetFullPath(string ProjectNumber, DirVW CurrentDirectory)
        {
            // A null title is returned as it is, and no parent lookups are made.
            string _path = CurrentDirectory.title;
            if (_path == null) return _path;
            bool lookFor = true;
            DirVW _currentDirectory = CurrentDirectory;
            while (lookFor)
            {
                // Each step fetches the parent by parentHierarchyNode and prepends its title. The
                // loop stops when a directory with id 0 comes back, and that directory's title is
                // not added. Example: "Drawings" under "Docs", whose parent comes back with id 0,
                // gives "Docs\Drawings".
                _currentDirectory = _valnetix.GetDirectory(ProjectNumber, _currentDirectory.parentHierarchyNode);
                if (_currentDirectory.id == 0)
                {
                    break;
                }
                _path = _currentDirectory.title + "\\" + _path;
            }
            return _path;
        }

        /// <summary>
        /// Enumerator to collect all BIG folder information needed to do the job
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="PreSelectedDir"></param>
        /// <param name="PrefixPathBroken"></param>
        /// <param name="SelectedSynkBwPath"></param>
        /// <param name="BwPath"></param>
        private void EnumBwPathTree(BackgroundWorker bw, string ProjectNumber, int DirId, string fullPath, string BwPath, string bwPathConfirmed, Dictionary<string, ArrayList> FileGroups)
        {
            // Walks the remote tree from DirId, keeping three paths in step: the local path, the
            // working path and the displayed path. For folders holding selected rows, each row is
            // matched against the remote listing and reported as "Located." or "Missing.".
            bool DoEnum = false;
            bool DoFileSearch = false;
            ArrayList LocalFiles = new ArrayList();
            if (bw.CancellationPending) return;
            BwSyncronizeHelper BW_SyncHelper = new BwSyncronizeHelper();
            BW_SyncHelper.Folderid = DirId;
            BW_SyncHelper.LocalFolderPath = fullPath;
            BW_SyncHelper.BWFolderPath = bwPathConfirmed;
            // Every remote folder visited is reported, including folders that the FileGroups check
            // below then prunes.
            ProgressEventArgs pge = new ProgressEventArgs(0, 0, 0, "", bwPathConfirmed, 0, new BwFileHelper(), BW_SyncHelper, "BwFolder.");
            OnProgressChange(pge);
            // The lookup is keyed by the local path, so the local folder layout must mirror the
            // remote one. A subtree with no key at or beneath it is cut off here, before any file
            // listing or subfolder call.
            GetBwEnumKey(FileGroups, fullPath, ref LocalFiles, ref DoEnum, ref DoFileSearch);
            if (!DoEnum) return ;

            if (DoFileSearch)
            {
                string bal = "";
                // The remote listing is fetched only for folders that have their own selections.
                // It is copied into a List so that matched entries can be taken out.
                FileVW[] FilesInFolder = _valnetix.GetFilesFromDirectory(ProjectNumber, DirId, false, ref bal);
                List<FileVW> _FilesInFolder = new List<FileVW>();
                foreach(FileVW filevw in FilesInFolder)
                {
                    _FilesInFolder.Add(filevw);
                }
                for (int Lccnt = 0; Lccnt < LocalFiles.Count; Lccnt++)
                {
                    if (bw.CancellationPending) return;
                    int HasLoop = Lccnt + 1;
                    bool FoundFile = false;
                    double Prc = (100.0 / LocalFiles.Count * HasLoop);
                    // Each row must be a ListViewItem whose Tag is a BwSyncronizeHelper. Its
                    // CustomId goes in the folderCount slot of the event, so the listener can find
                    // the row again.
                    ListViewItem localFileDesc = LocalFiles[Lccnt] as ListViewItem;
                    BwSyncronizeHelper BW_SyncHelperLoop = localFileDesc.Tag as BwSyncronizeHelper;
                    int PassId = BW_SyncHelperLoop.CustomId;
                    int ffc = 0;
                    foreach (FileVW file in _FilesInFolder)
                    {
                        // Names are compared without regard to case. On a match the row's helper
                        // receives the remote id, size, date, MD5, lock and version, and a
                        // BwFileHelper is built by FillMetaStructure and then given the project,
                        // folder and both paths.
                        if (BW_SyncHelperLoop.FileName.Equals(file.name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            BW_SyncHelperLoop.Fileid = file.id;
                            BW_SyncHelperLoop.Folderid = DirId;
                            BW_SyncHelperLoop.BWsize = file.size;
                            BW_SyncHelperLoop.BWcreated = file.metadata.mdate;
                            BW_SyncHelperLoop.BWMD5 = file.metadata.MD5;
                            BW_SyncHelperLoop.BwLock = file.locked;
                            BW_SyncHelperLoop.BWversion = file.version;
                            BW_SyncHelperLoop.BWFolderPath = bwPathConfirmed;
                            BW_SyncHelperLoop.Projectnumber = ProjectNumber;
                            BwFileHelper BW_DownLoadInfo = new BwFileHelper();
                            BwMetods x= new BwMetods();
                            x.FillMetaStructure(ref BW_DownLoadInfo, file);
                            BW_DownLoadInfo.projectnumber = ProjectNumber;
                            BW_DownLoadInfo.folderid = DirId;
                            BW_DownLoadInfo.filepath = bwPathConfirmed;
                            BW_DownLoadInfo.localfilepath = fullPath;
                            ProgressEventArgs pge2 = new ProgressEventArgs((int)Prc, HasLoop, LocalFiles.Count, "", BW_SyncHelperLoop.LocalFolderPath, PassId, BW_DownLoadInfo, BW_SyncHelperLoop, "Located.");
                            OnProgressChange(pge2);
                            FoundFile = true;
                            // The matched remote entry is removed so that a second row with the
                            // same name cannot claim it. Removing at ffc is safe because the loop
                            // breaks straight after.
                            _FilesInFolder.RemoveAt(ffc);
                            break;
                        }
                        ffc++;
                    }
                    // An unmatched row still gets this folder's id and project number, so a later
                    // upload from DoUpDownWork lands in this remote folder.
                    if(!FoundFile)
                    {
                        BW_SyncHelperLoop.Folderid = DirId;
                        BW_SyncHelperLoop.Projectnumber = ProjectNumber;
                        // The working path is resolved at most once per call. The resolved value
                        // is then extended for each subfolder at the recursive call below.
                        if (BwPath == "")
                        {
                            DirVW bwd = _valnetix.GetDirectory(ProjectNumber, DirId);
                            BwPath = New_BwGetFullPath(ProjectNumber, bwd);
                        }
                        BW_SyncHelperLoop.BWFolderPath = bwPathConfirmed;
                        BW_SyncHelperLoop.LocalFolderPath = fullPath;
                        ProgressEventArgs pge2 = new ProgressEventArgs((int)Prc, HasLoop, LocalFiles.Count, "", BW_SyncHelperLoop.LocalFolderPath, PassId, new BwFileHelper(), BW_SyncHelperLoop, "Missing.");
                        OnProgressChange(pge2);
                    }
                }
            }



            // Every remote subfolder is entered. Pruning happens inside the recursive call, where
            // FileGroups is checked again for the child's local path.
            DirVW[] DirsOnBW = _valnetix.GetSubDirectories(ProjectNumber, DirId);
            foreach (DirVW dir in DirsOnBW)
            {
                if (bw.CancellationPending) return;
                EnumBwPathTree(bw, ProjectNumber, dir.id, fullPath + "\\" + dir.title, BwPath + "\\" + dir.title, bwPathConfirmed + "\\" + dir.title, FileGroups);
            }
        }

        /// <summary>
        /// New TreeBuilder
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="ActivPrNode"></param>
        /// <param name="LocalFolderPaths"></param>
        /// <param name="BwInitFolder"></param>
        public void NewEnumBwExtractTree(BackgroundWorker bw, ProjectNodeTag ActivPrNode, string LocalFolderPaths,
            string BwInitFolder, string ConfirmedBwPath, bool GetFiles, bool CreatFolders)
        {
            // Prepares the starting folder and paths for EnumBwExtractTree, which reports each
            // remote folder, optionally creates its local twin and optionally reports each remote
            // file.
            TreeCompleted = false;
            TreeLocated = false;
            int DirId = ActivPrNode.Id;
            // For a project node the walk starts at the project's top directory instead of the
            // node id. A top title that IsPlainName rejects ends the call with no events.
            if (ActivPrNode.IsProject)
            {
                DirVW topDir = _valnetix.GetTopDirectory(ActivPrNode.ProjectNumber);
                if (topDir == null)
                {
                    topDir = _valnetix.GetTopDirFromOldDb(ActivPrNode.ProjectNumber);
                }
                if (topDir == null) return;
                if (!IsPlainName(topDir.title)) return;
                DirId = topDir.id;
                // Example: BwInitFolder "" and top title "Docs" give "\Docs". The local path at
                // the next call is then LocalFolderPaths + "\Docs", for instance "D:\Out\Docs",
                // which is why BwInitFolder is joined without a separator of its own.
                BwInitFolder = BwInitFolder + "\\" + topDir.title;
                ConfirmedBwPath = ConfirmedBwPath + "\\" + topDir.title;
            }
            // A childCount of 1 makes EnumBwExtractTree fetch the root's subfolders. Deeper calls
            // pass the child's own childCount.
            EnumBwExtractTree(bw, ActivPrNode.ProjectNumber, ActivPrNode.Name, DirId, 1, LocalFolderPaths + BwInitFolder , BwInitFolder, BwInitFolder, ConfirmedBwPath, GetFiles, CreatFolders);
        }

        /// <summary>
        /// Removes every trailing backslash, not just one: "C:\Temp\\\" becomes "C:\Temp", and "\\"
        /// becomes "". An empty string is returned as it is.
        /// </summary>
        public static string StripLastBackSpace(string FolderName)
        {
            if (FolderName == "") return FolderName;
            while (FolderName.Length > 0 && FolderName.Substring(FolderName.Length - 1, 1) == @"\")
            {
                FolderName = FolderName.Substring(0, FolderName.Length - 1);
            }
            return FolderName;
        }

        private void EnumBwExtractTree(BackgroundWorker bw, string ProjectNumber, string ProjectName, int DirId, int childCount, string fullPath, string BwPath, string BwInitFolder, string ConfirmedBwPath, bool GetFiles, bool CreatFolders)
        {
            if (bw.CancellationPending) return;
            bool DoEnum = true;
            if (DoEnum)
            {
                BwSyncronizeHelper BW_SyncHelper = new BwSyncronizeHelper();
                BW_SyncHelper.Folderid = DirId;
                BW_SyncHelper.LocalFolderPath = fullPath;
                BW_SyncHelper.BWFolderPath = ConfirmedBwPath;
                BW_SyncHelper.Projectname = ProjectName;
                BW_SyncHelper.Projectnumber = ProjectNumber;
                BW_SyncHelper.Foldername = fullPath;
                // With CreatFolders, an existing local folder is reported as "LocalFolderChecked"
                // and a missing one is created and reported as "LocalFolderCreated" or
                // "LocalFolderFailed". A failure does not stop the walk: subfolders are still
                // visited and each tries its own creation.
                if (CreatFolders)
                {
                    if (Directory.Exists(fullPath))
                    {
                        ProgressEventArgs pge3 = new ProgressEventArgs(0, 0, 0, "", ConfirmedBwPath, 0, new BwFileHelper(), BW_SyncHelper, "LocalFolderChecked");
                        OnProgressChange(pge3);
                    }
                    else
                    {
                        ProgressEventArgs pge3;
                        if (CreatFolders)
                        {
                            try
                            {
                                // Directory.CreateDirectory also creates any missing parent
                                // folders, so a deep path works even when earlier levels were
                                // skipped.
                                System.IO.Directory.CreateDirectory(fullPath);
                                pge3 = new ProgressEventArgs(0, 0, 0, "", ConfirmedBwPath, 0, new BwFileHelper(), BW_SyncHelper, "LocalFolderCreated");
                            }
                            catch (Exception)
                            {
                                pge3 = new ProgressEventArgs(0, 0, 0, "", ConfirmedBwPath, 0, new BwFileHelper(), BW_SyncHelper, "LocalFolderFailed");
                            }
                        }
                        else
                        {
                            pge3 = new ProgressEventArgs(0, 0, 0, "", ConfirmedBwPath, 0, new BwFileHelper(), BW_SyncHelper, "LocalFolderNotExists");
                        }
                        OnProgressChange(pge3);
                    }
                }
                else
                {
                    // Without CreatFolders the folder is reported as "LocalFolderChecked" without
                    // looking at the disk.
                    ProgressEventArgs pge3 = new ProgressEventArgs(0, 0, 0, "", ConfirmedBwPath, 0, new BwFileHelper(), BW_SyncHelper, "LocalFolderChecked");
                    OnProgressChange(pge3);
                }
                if (GetFiles)
                {
                    string bal = "";
                    FileVW[] FilesInFolder = _valnetix.GetFilesFromDirectory(ProjectNumber, DirId, false, ref bal);
                    // A null listing is treated as empty, so the folder is reported as
                    // "EmptyBwFolder" instead of failing.
                    if (FilesInFolder == null) FilesInFolder = new FileVW[0];
                    if (FilesInFolder.Length == 0)
                    {
                        ProgressEventArgs pge3 = new ProgressEventArgs(0, 0, 0, "", ConfirmedBwPath, 0, new BwFileHelper(), BW_SyncHelper, "EmptyBwFolder");
                        OnProgressChange(pge3);
                    }
                    foreach (FileVW file in FilesInFolder)
                    {
                        if (bw.CancellationPending) return ;
                        // The same helper object is reused for every file in the folder, so each
                        // "BWFileCollected" event carries that one instance, with FileName and
                        // BWsize overwritten by the next file.
                        BW_SyncHelper.FileName = file.name;
                        BW_SyncHelper.BWsize = file.size;
                        BwFileHelper BW_DownLoadInfo = new BwFileHelper();
                        BwMetods x = new BwMetods();
                        x.FillMetaStructure(ref BW_DownLoadInfo, file);
                        // Error codes: 1 when metadata is missing, 2 when the MD5 filled from it
                        // is empty, and 3 when the file version differs from the metadata version.
                        // Code 3 is tested last, so a file with an empty MD5 and a version
                        // mismatch ends up with 3.
                        if (file.metadata == null)
                        {
                            BW_DownLoadInfo.FileHasError = 1;
                        }
                        else
                        {
                            if (BW_DownLoadInfo.MD5 == "")
                                BW_DownLoadInfo.FileHasError = 2;
                            if (file.version != file.metadata.version)
                                BW_DownLoadInfo.FileHasError = 3;
                        }
                        BW_DownLoadInfo.projectnumber = ProjectNumber;
                        BW_DownLoadInfo.projectname = ProjectName;
                        BW_DownLoadInfo.folderid = DirId;
                        BW_DownLoadInfo.filepath = ConfirmedBwPath;
                        BW_DownLoadInfo.localfilepath = fullPath;
                        ProgressEventArgs pge2 = new ProgressEventArgs(0, 0, 0, "", ConfirmedBwPath, 0, BW_DownLoadInfo, BW_SyncHelper, "BWFileCollected");
                        OnProgressChange(pge2);
                    }
                    FilesInFolder = null;
                }
            }
            DirVW[] DirsOnBW = null;
            // Subfolders are fetched only when childCount is above 0, which saves a remote call
            // for every leaf folder.
            if (childCount > 0)
                DirsOnBW = _valnetix.GetSubDirectories(ProjectNumber, DirId);

            if (DirsOnBW != null)
            {
                foreach (DirVW dir in DirsOnBW)
                {
                    if (bw.CancellationPending) return;
                    // Subfolders whose titles IsPlainName rejects are skipped together with
                    // everything beneath them, so no local path is built from such a title.
                    if (!IsPlainName(dir.title)) continue;
                    EnumBwExtractTree(bw, ProjectNumber, ProjectName, dir.id, dir.childCount, fullPath + "\\" + dir.title, BwPath + "\\" + dir.title, BwInitFolder, ConfirmedBwPath + "\\" + dir.title, GetFiles, CreatFolders);
                }
                DirsOnBW = null;
            }
        }

        /// <summary>
        /// Main logic for doing up/down
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="ActivPrNode"></param>
        /// <param name="FileGroups"></param>
        public void NewBwUpDown(BackgroundWorker bw, ProjectNodeTag ActivPrNode,
    Dictionary<string, ArrayList> FileGroups, string LocalFolderPaths)
        {
            // Acts only on the rows in FileGroups. Each row's helper already carries the folder
            // ids and paths filled in earlier by EnumBwPathTree.
            DoUpDownWork(bw, ActivPrNode, FileGroups);
        }

        /// <summary>
        /// LoopHandler Down / Up initiated by user
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="ActivPrNode"></param>
        /// <param name="FileGroups"></param>
        private void DoUpDownWork(BackgroundWorker bw, ProjectNodeTag ActivPrNode, Dictionary<string, ArrayList> FileGroups)
        {
            // Each row's direction comes from the text of its second column. StartsWith lets
            // variants such as "Upload - ..." count. The Upload and Download tests are
            // independent, so a row whose text starts with neither is skipped.
            IDictionaryEnumerator enumerator = (IDictionaryEnumerator)FileGroups.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                string bwPath = (string)enumerator.Key;
                ArrayList files2Sync = enumerator.Value as ArrayList;
                for (int i = 0; i < files2Sync.Count; i++)
                {
                    ListViewItem localFileDesc = files2Sync[i] as ListViewItem;
                    BwSyncronizeHelper BW_SyncHelper = localFileDesc.Tag as BwSyncronizeHelper;
                    if (bw.CancellationPending) return;
                    if (localFileDesc.SubItems[1].Text.StartsWith("Upload"))
                    {
                        string UpLoadStatus = "";
                        MetadataVW metaData = new MetadataVW();
                        DateTime BwTime = new DateTime();
                        // A Fileid of -1 marks a file with no remote counterpart. Otherwise the
                        // current remote metadata and lock are fetched, so New_UploadeFile refuses
                        // a file locked in the meantime and the new version carries the existing
                        // metadata.
                        if (BW_SyncHelper.Fileid != -1)
                        {
                            FileVW bwFile = _valnetix.GetFile(BW_SyncHelper.Projectnumber, BW_SyncHelper.Fileid, false);
                            metaData = bwFile.metadata;
                            BwTime = metaData.mdate;
                            metaData.locked = bwFile.locked;
                        }
                        ProgressEventArgs pge = new ProgressEventArgs(0, 0, 0, "", "", BW_SyncHelper.CustomId, new BwFileHelper(), BW_SyncHelper, "Upload Started.");
                        OnProgressChange(pge);
                        MetadataVW SaveInformation = new MetadataVW();
                        // ActionType 2 lets New_UploadeFile upload. The local file is addressed as
                        // the helper's folder plus its file name.
                        New_UploadeFile(BW_SyncHelper.LocalFolderPath + "\\" + BW_SyncHelper.FileName, BW_SyncHelper.Projectnumber, BW_SyncHelper.Folderid, ref UpLoadStatus, 2, metaData, BwTime, false, ref SaveInformation);
                        // "200 OK" is shown as "Completed.". Any other status, such as the lock
                        // message, is shown after "Upload - ".
                        if (UpLoadStatus == "200 OK")
                            UpLoadStatus = "Completed.";
                        pge = new ProgressEventArgs(0, 0, 0, "", "", BW_SyncHelper.CustomId, new BwFileHelper(), BW_SyncHelper, "Upload - " + UpLoadStatus);
                        OnProgressChange(pge);
                    }
                    if (localFileDesc.SubItems[1].Text.StartsWith("Download"))
                    {
                        string DowLoadStatus = "";
                        ProgressEventArgs pge = new ProgressEventArgs(0, 0, 0, "", "", BW_SyncHelper.CustomId, new BwFileHelper(), BW_SyncHelper, "Download Started.");
                        OnProgressChange(pge);
                        // ActionType 4 lets New_DownloadFile download. Backups is 0 so no backup
                        // copies are made, and KeepBWDateTime is true so the file gets BWcreated
                        // as its write time. The target folder and the backup folder are the same.
                        New_DownloadFile(BW_SyncHelper.Projectnumber, BW_SyncHelper.Folderid, BW_SyncHelper.Fileid, BW_SyncHelper.BWcreated, BW_SyncHelper.LocalFolderPath, ref DowLoadStatus, BW_SyncHelper.LocalFolderPath, 0, true, true, 4);
                        if (DowLoadStatus == "OK.")
                            DowLoadStatus = "Completed.";
                        pge = new ProgressEventArgs(0, 0, 0, "", "", BW_SyncHelper.CustomId, new BwFileHelper(), BW_SyncHelper, "Download - " + DowLoadStatus);
                        OnProgressChange(pge);
                    }
                }
            }
        }

        /// <summary>
        /// Simple new folder function
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="ParentDirectory"></param>
        /// <param name="FolderName"></param>
        /// <returns></returns>
        public DirVW User_MakeFolder(string ProjectNumber, DirVW ParentDirectory, string FolderName)
        {
            // Sends a DirVW holding only a title and parent id, and returns whatever
            // MakeFileDirectory gives back, including its assigned id.
            DirVW NewDir = new DirVW();
            NewDir.title = FolderName;
            NewDir.parentHierarchyNode = ParentDirectory.id;
            DirVW CreatedDir = _valnetix.MakeFileDirectory(ProjectNumber, NewDir);
            return CreatedDir;
        }

        /// <summary>
        /// Simple does folder Exixt function
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="ParentDirectory"></param>
        /// <param name="FolderName"></param>
        /// <returns></returns>
        public DirVW User_DoesFolderExist(string ProjectNumber, DirVW ParentDirectory, string FolderName)
        {
            
            // Returns the first subfolder whose title matches, ignoring case, or null when none
            // does.
            DirVW[] subDirectories = _valnetix.GetSubDirectories(ProjectNumber, ParentDirectory.id);
            foreach (DirVW dir in subDirectories)
            {
                if (dir.title.ToUpper() == FolderName.ToUpper()) return dir;
            }
            return null;
            
        }
        #endregion

        /// <summary>
        /// Returns true as soon as the file name matches any pattern in PtList. Only the name is
        /// tested.
        /// </summary>
        private bool IsPatternInString(SortedList PtList, string FileName, string FileExt)
        {
            WildcardMatch _wildcardMatch = null;
            if (!FileExt.StartsWith(".")) FileExt = "." + FileExt;
            IDictionaryEnumerator enumerator = PtList.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                // Entries are read by value. Values "<ADD>" and "<Exclude>" are compared without
                // regard to case and skipped, so the mode markers are never used as patterns.
                string search = enumerator.Value as string;
                if (search.Equals("<ADD>", StringComparison.CurrentCultureIgnoreCase)) continue;
                if (search.Equals("<Exclude>", StringComparison.CurrentCultureIgnoreCase)) continue;

                // A new WildcardMatch is built for each pattern, with the pattern text and true.
                // The first pattern whose IsMatch accepts the name ends the search.
                _wildcardMatch = new WildcardMatch(enumerator.Value as string, true);
                if (_wildcardMatch.IsMatch(FileName))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when "*" + extension equals the pattern, ignoring case: extension ".dwg"
        /// and pattern "*.dwg" match. Otherwise the pattern is tried as a regular expression
        /// against the name.
        /// </summary>
        private bool DoesPatternMatch(string SearchStr, string SearchExt, string Pattern)
        {
            SearchExt = "*" + SearchExt;
            if (SearchExt.Equals(Pattern, StringComparison.CurrentCultureIgnoreCase))
                return true;
            try
            {
                // A pattern that is not a valid regular expression throws, and the empty catch
                // turns that into a false result.
                if (Regex.Match(SearchStr, Pattern).Success) return true;
            }
            catch { }
            return false;
        }


        /// <summary>
        /// Test function to search dirs
        /// First Usage was searchmethod of extraction folder map
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="FolderName"></param>
        public void DoTestSearchDir(string ProjectNumber, string FolderName)
        {
            // Searches the project's folders by title and builds each hit's path by joining titles
            // with backslashes while walking up the parents, stopping at a directory with id 0.
            DirVW searchDir = new DirVW();
            searchDir.title = FolderName;
            DirVW[] searchedDirs = _valnetix.SearchDirs(ProjectNumber, searchDir);
            foreach (DirVW dir in searchedDirs)
            {
                string Path = "";
                DirVW currentDir = dir;
                while (currentDir.id != 0)
                {
                    if (Path == "")
                        Path = currentDir.title;
                    else
                        Path = currentDir.title + "\\" + Path;
                    currentDir = _valnetix.GetDirectory(ProjectNumber, currentDir.parentHierarchyNode);
                }
            }
        }

        /// <summary>
        /// Gives true for any arguments.
        /// </summary>
        public bool IsFileTypeRestricted(ArrayList _fileFilters, string FileType)
        {
            return true;
        }

        /// <summary>
        /// Accepts a name only if it can serve as one file-system name segment. Null or "" fail,
        /// names made only of dots and spaces such as ".." or " . " fail, and so does anything
        /// holding a character from Path.GetInvalidFileNameChars, which includes "\" and "/". So
        /// "a/b" fails and "Plans" passes.
        /// </summary>
        private static bool IsPlainName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            if (name.TrimEnd('.', ' ').Length == 0) return false;
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Drops one leading dot: ".pdf" becomes "pdf", while "pdf" and "" pass through unchanged.
        /// </summary>
        private string FixFileExtention(string Fext)
        {
            if (Fext.StartsWith(".")) Fext = Fext.Substring(1);
            return Fext;
        }
        /// <summary>
        /// UP/Down by folder oriented but incl up and down on every file
        /// NEW enum functions
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="Directoryid"></param>
        /// <param name="LocalFolder"></param>
        /// <param name="bw"></param>
        /// <param name="ActionType"></param>
        /// <param name="_checkMD5Hash"></param>
        /// <param name="_checkTime"></param>
        /// <param name="_localBackups"></param>
        /// <param name="_hideBackupFiles"></param>
        /// <param name="_keepBWDateTime"></param>
        /// <param name="_bwIsDomainServer"></param>
        /// <param name="_logFilename"></param>
        /// <param name="_fileFilters"></param>
        /// <param name="BwPath"></param>
        /// <param name="SetMetaStatusInForce"></param>
        /// <returns></returns>
        public string DoSynkFoldersNew(string ProjectNumber, int Directoryid, DirVW BwDirSet, string LocalFolder,
            int ActionType, bool _checkMD5Hash, bool _checkTime, int _localBackups,
            bool _hideBackupFiles, bool _keepBWDateTime, bool _bwIsDomainServer, string _logFilename,
            SortedList _fileFilters, string BwPath, bool SetMetaStatusInForce, BackgroundWorker bw)
        {
            // Same filter-mode rules as in NewLocal_GetLocalFiles: empty means no filtering, any
            // entry means exclude mode, and a key "<ADD>" means include-only.
            string FilterSetting = "<None>";
            if (_fileFilters.Count > 0)
            {
                FilterSetting = "<Exclude>";
                if (_fileFilters.Contains("<ADD>"))
                    FilterSetting = "<Add>";
                else if (_fileFilters.Contains("<EXCLUDE>"))
                    FilterSetting = "<Exclude>";
            }
            string Result = "";
            string ActionResponse = "";
            BwSyncronizeHelper BW_SyncHelper = null;
            ProgressEventArgs pge = null;
            DirVW dir = null;
            // A given BwDirSet saves one lookup. The file listing below still uses Directoryid, so
            // BwDirSet only supplies the title and the null check.
            if (BwDirSet == null)
                dir = _valnetix.GetDirectory(ProjectNumber, Directoryid);
            else
                dir = BwDirSet;
           // An unknown remote folder returns "Folder on Valnetix Not Found.". Every other
           // outcome, cancellation included, returns "".
           if (dir != null)
            {
                ProgressCompletedEventArgs _ppe = new ProgressCompletedEventArgs("", "Connecting Valnetix", "", "Receiving data from Valnetix", null);
                OnProgressCompletedChange(_ppe);

                string _billId = "";
                // The listing is copied into a List because New_GetFilesForAction removes the
                // shared entries from it.
                FileVW[] FilesInFolder = _valnetix.GetFilesFromDirectory(ProjectNumber, Directoryid, false, ref _billId);
                List<FileVW> FilesInCloud = new List<FileVW>();
                foreach (FileVW filevw in FilesInFolder)
                {
                    if (bw.CancellationPending) return "";
                    FilesInCloud.Add(filevw);
                }

                DirectoryInfo localFolderInfo = new DirectoryInfo(LocalFolder);
                // If the local folder is missing, no file work is done and "" is returned.
                if (localFolderInfo.Exists)
                {
                    List<FileInfo> LocalFilesLst = new List<FileInfo>();
                    List<FileVW> BwAndLocalLst = new List<FileVW>();
                    // Afterwards FilesInCloud holds remote-only files, LocalFilesLst holds
                    // local-only files and BwAndLocalLst holds remote entries that also exist
                    // locally.
                    New_GetFilesForAction(ref FilesInCloud, LocalFolder, ref LocalFilesLst, ref BwAndLocalLst, bw, _fileFilters);
                    // MaxCount counts all three lists before filtering, so skipped files still
                    // take up their share. With 2 remote-only, 3 local-only and 5 shared files,
                    // the third remote-only file cannot exist and the first local-only file shows
                    // 100.0/10*3 = 30.
                    int MaxCount = FilesInCloud.Count + LocalFilesLst.Count + BwAndLocalLst.Count;
                    int incr = 0;

                    // Go through the filelist
                    foreach (FileVW BwFile in FilesInCloud)
                    {
                        incr++;
                        if (bw.CancellationPending) return "";

                        // ActionType 2 and 3 download nothing in this loop. incr still advances,
                        // so later percentages stay on the same scale.
                        if (ActionType == 2 | ActionType == 3)
                        {
                        }
                        else
                        {
                            if (BwFile.name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) |
                                BwFile.name.LastIndexOf("[Bws-") != -1)
                            { continue; };
                            if (BwFile.name.ToUpper().Equals("Thumbs.db".ToUpper()))
                            {
                                continue;
                            }
                            if (FilterSetting == "<Exclude>")
                            {
                                if (IsPatternInString(_fileFilters, BwFile.name, BwFile.type))
                                {
                                    continue;
                                }
                            }
                            if (FilterSetting == "<Add>")
                            {
                                if (!IsPatternInString(_fileFilters, BwFile.name, BwFile.type))
                                {
                                    continue;
                                }
                            }

                            BW_SyncHelper = new BwSyncronizeHelper();
                            BW_SyncHelper.Projectnumber = ProjectNumber;
                            BW_SyncHelper.Foldername = dir.title;
                            BW_SyncHelper.Folderid = Directoryid;
                            BW_SyncHelper.FileName = BwFile.name;
                            BW_SyncHelper.FileType = BwFile.type;
                            BW_SyncHelper.Fileid = BwFile.id;
                            BW_SyncHelper.BWversion = BwFile.version;
                            if (BwFile.metadata.@ref != null)
                                BW_SyncHelper.BWref1 = BwFile.metadata.@ref;
                            if (BwFile.metadata.revName != null)
                                BW_SyncHelper.BWRevisionName = BwFile.metadata.revName;
                            if (BwFile.metadata.revDate != null)
                                BW_SyncHelper.BWRevisionDate = BwFile.metadata.revDate;
                            BW_SyncHelper.BWFolderPath = BwPath;
                            BW_SyncHelper.BWsize = BwFile.size;
                            MetadataVW metaData = BwFile.metadata;
                            DateTime _uploadedTime = metaData.mdate;
                            // The download gets the remote time converted to local time, for
                            // KeepBWDateTime, while BWcreated keeps mdate exactly as the service
                            // returned it.
                            DateTime _dateToMatch = _uploadedTime.ToLocalTime();
                            BW_SyncHelper.BWcreated = metaData.mdate;
                            BW_SyncHelper.LocalFolderPath = LocalFolder;
                            BW_SyncHelper.BindingType = "Download";
                            double CompletedProcentage = (100.0 / MaxCount * incr);
                            pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Download");
                            OnProgressChange(pge);
                            // ActionResponse is shared by every iteration and every loop and is
                            // overwritten on each call.
                            New_DownloadFile(ProjectNumber, Directoryid, BwFile.id, _dateToMatch, LocalFolder, ref ActionResponse, LocalFolder, _localBackups, _hideBackupFiles, _keepBWDateTime, ActionType);
                            // After a successful download the file is read back from disk, so
                            // "Download Result" reports the date and size actually written.
                            if (ActionResponse == "OK.")
                            {
                                FileInfo dnFile = new FileInfo(LocalFolder + "\\" + BwFile.name);
                                if (dnFile.Exists)
                                {
                                    BW_SyncHelper.LocalFileDate = dnFile.LastWriteTime;
                                    BW_SyncHelper.LocalFileSize = dnFile.Length;
                                    pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Download Result");
                                    OnProgressChange(pge);
                                }
                            }
                            ProgressCompletedEventArgs _ppec4 = new ProgressCompletedEventArgs("", null, "Completed.", ActionResponse, null);
                            OnProgressCompletedChange(_ppec4);
                        }
                    }

                    // Go through the local filelist ( Upload IT )
                    foreach (FileInfo file in LocalFilesLst)
                    {
                        incr++;
                        if (bw.CancellationPending) return "";
                        // ActionType 4 and 5 upload nothing in this loop.
                        if (ActionType == 4 | ActionType == 5)
                        {
                        }
                        else
                        {
                            if (file.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) |
                                file.Name.LastIndexOf("[Bws-") != -1)
                            { continue; };
                            if (file.Name.ToUpper().Equals("Thumbs.db".ToUpper()))
                            {
                                continue;
                            }
                            if (FilterSetting == "<Exclude>")
                            {
                                if (IsPatternInString(_fileFilters, file.Name, file.Extension))
                                {
                                    continue;
                                }
                            }
                            if (FilterSetting == "<Add>")
                            {
                                if (!IsPatternInString(_fileFilters, file.Name, file.Extension))
                                {
                                    continue;
                                }
                            }
                            BW_SyncHelper = new BwSyncronizeHelper();
                            BW_SyncHelper.Projectnumber = ProjectNumber;
                            BW_SyncHelper.Foldername = dir.title;
                            BW_SyncHelper.Folderid = Directoryid;
                            BW_SyncHelper.BWFolderPath = BwPath;
                            BW_SyncHelper.FileName = file.Name;
                            BW_SyncHelper.FileType = FixFileExtention(file.Extension);
                            BW_SyncHelper.LocalFileSize = file.Length;
                            BW_SyncHelper.LocalFileDate = file.LastWriteTime;
                            BW_SyncHelper.LocalFolderPath = LocalFolder;
                            BW_SyncHelper.BindingType = "Upload";
                            double CompletedProcentage = (100.0 / MaxCount * incr);
                            pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Upload");
                            OnProgressChange(pge);
                            MetadataVW SaveInformation = new MetadataVW();
                            // A local-only file has no remote metadata, so an empty MetadataVW and
                            // a default time are sent.
                            New_UploadeFile(file.FullName, ProjectNumber, Directoryid, ref ActionResponse, ActionType, new MetadataVW(), new DateTime(), SetMetaStatusInForce, ref SaveInformation);
                            // The folder is listed again after each upload to fill the helper with
                            // the new id, date, size and version. "Upload Result" is sent only
                            // when the status was "200 OK" and the name was found.
                            int fileid = GetLastUpdatetId(ProjectNumber, Directoryid, file.Name, ref BW_SyncHelper);
                            if (ActionResponse == "200 OK")
                            {
                                if (fileid != -1)
                                {
                                    pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", "", 0, new BwFileHelper(), BW_SyncHelper, "Upload Result");
                                    OnProgressChange(pge);
                                }
                            }
                            ProgressCompletedEventArgs _ppec = new ProgressCompletedEventArgs("", null, "Completed.", ActionResponse, null);
                            OnProgressCompletedChange(_ppec);
                        }
                    }

                    // Go through the combied filelist ( Test results and care )
                    foreach (FileVW BwFile in BwAndLocalLst)
                    {
                        incr++;
                        if (bw.CancellationPending) return "";
                        if (BwFile.name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) |
                            BwFile.name.LastIndexOf("[Bws-") != -1)
                        { continue; };

                        if (BwFile.name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }
                        if (FilterSetting == "<Exclude>")
                        {
                            if (IsPatternInString(_fileFilters, BwFile.name, BwFile.type))
                            {
                                continue;
                            }
                        }
                        if (FilterSetting == "<Add>")
                        {
                            if (!IsPatternInString(_fileFilters, BwFile.name, BwFile.type))
                            {
                                continue;
                            }
                        }
                        // The decision method returns the status text, and that text becomes the
                        // _information of the completion event below.
                        string Descide = New_Descide_Up_Down(ProjectNumber, Directoryid, BwFile, LocalFolder, MaxCount, incr, ActionType, _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime, _bwIsDomainServer, BwPath, _logFilename, SetMetaStatusInForce);
                        ProgressCompletedEventArgs _ppec = new ProgressCompletedEventArgs("", null, "Completed.", Descide, null);
                        OnProgressCompletedChange(_ppec);
                    }
                }
            }
            else
            {
                Result = "Folder on Valnetix Not Found.";
            }
            return Result;
        }

        /// <summary>
        /// Takes the first file in the folder whose name matches, ignoring case, copies its id,
        /// mdate, size and version into Bwf and returns the id. Gives -1 when nothing matches,
        /// leaving Bwf unchanged. Each call costs one full folder listing.
        /// </summary>
        private int GetLastUpdatetId(string ProjectNumber, int Directoryid, string FileToSearchFor, ref BwSyncronizeHelper Bwf)
        {
            string _billId = "";
            FileVW[] FilesInFolder = _valnetix.GetFilesFromDirectory(ProjectNumber, Directoryid, false, ref _billId);
            foreach (FileVW file in FilesInFolder)
            {
                if (file.name.Equals(FileToSearchFor, StringComparison.CurrentCultureIgnoreCase))
                {
                    Bwf.Fileid = file.id;
                    MetadataVW metaData = file.metadata;
                    DateTime _uploadedTime = metaData.mdate;
                    DateTime _dateToMatch = _uploadedTime.ToLocalTime();
                    Bwf.BWcreated = metaData.mdate;
                    Bwf.BWsize = file.size;
                    Bwf.BWversion = file.version;
                    return file.id;
                }
            }
            return -1;
        }

        /// <summary>
        /// Chooses and carries out one action for a file present on both sides: MD5 equality first,
        /// then a minute-level time comparison adjusted by the hard-direction ActionTypes, then
        /// lock checks. Returns the resulting status text.
        /// </summary>
        private string New_Descide_Up_Down(string ProjectNumber, int Directoryid, FileVW BwFile, string LocalFolder, int MaxCount, int incr, int ActionType, bool _checkMD5Hash, bool _checkTime, int _localBackups, bool _hideBackupFiles, bool _keepBWDateTime,
            bool _bwIsDomainServer, string BwPath, string _logFilename, bool SetMetaStatusInForce)
        {
            double CompletedProcentage = (100.0 / MaxCount * incr);
            BwSyncronizeHelper BW_SyncHelper = null;
            ProgressEventArgs pge = null;
            string ActionResponse = "";
            MetadataVW metaData = BwFile.metadata;
            DateTime _uploadedTime = metaData.mdate;
            DateTime _dateToMatch = _uploadedTime.ToLocalTime();
            FileInfo localFile = new FileInfo(LocalFolder + "\\" + BwFile.name);
            // A local file that no longer exists gives "" with no event. The caller still sends
            // its completion event.
            if (localFile.Exists)
            {
                // The file Exist test content.
                BW_SyncHelper = new BwSyncronizeHelper();

                // Variants and tools needed for further test  and loggin
                BW_SyncHelper.Projectnumber = ProjectNumber;
                BW_SyncHelper.Folderid = Directoryid;
                BW_SyncHelper.FileName = BwFile.name;
                BW_SyncHelper.FileType = BwFile.type;
                BW_SyncHelper.Fileid = BwFile.id;
                BW_SyncHelper.BWversion = BwFile.version;
                if (BwFile.metadata.@ref != null)
                    BW_SyncHelper.BWref1 = BwFile.metadata.@ref;
                if (BwFile.metadata.revName != null)
                    BW_SyncHelper.BWRevisionName = BwFile.metadata.revName;
                if (BwFile.metadata.revDate != null)
                    BW_SyncHelper.BWRevisionDate = BwFile.metadata.revDate;
                BW_SyncHelper.BWFolderPath = BwPath;
                // Here BWsize comes from the metadata size, while other paths use the file's own
                // size.
                BW_SyncHelper.BWsize = BwFile.metadata.size;
                BW_SyncHelper.BWcreated = _dateToMatch;
                BW_SyncHelper.LocalFolderPath = LocalFolder;
                BW_SyncHelper.LocalFileDate = localFile.LastWriteTime;
                BW_SyncHelper.LocalFileSize = localFile.Length;

                // First do a md5 test content equal
                if (_checkMD5Hash)
                {
                    if (localFile.Length == BwFile.size)
                    {
                        MD5 md5 = new MD5();
                        string localMd5Hash = md5.MD5Hash(localFile.FullName);
                        if (localMd5Hash.Equals(metaData.MD5, StringComparison.CurrentCultureIgnoreCase))
                        {
                            BW_SyncHelper.BindingType = "MD5, Equal File";
                            pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "MD5, Equal File.");
                            OnProgressChange(pge);
                            // ActionTypes 1, 3 and 5 answer "Confirmed." and the others
                            // "Completed.". The same split decides "Confirmed." against
                            // "Rejected." in the lock branches below.
                            if (ActionType == 1 | ActionType == 3 | ActionType == 5)
                                return "Confirmed.";
                            return "Completed.";
                        }
                    }
                }

                // Not so OK
                DateTime lastWriteTime = localFile.LastWriteTime;

                // Dont test seconds
                DateTime localFileTime = new DateTime(lastWriteTime.Year, lastWriteTime.Month, lastWriteTime.Day, lastWriteTime.Hour, lastWriteTime.Minute, 0);
                DateTime BWFileTime = new DateTime(_dateToMatch.Year, _dateToMatch.Month, _dateToMatch.Day, _dateToMatch.Hour, _dateToMatch.Minute, 0);

                // -1 LocalFile Newest,  0 Files is Equal, 1 Valnetix File is Newest
                int FileTimeCompair = 0;
                // Without _checkTime the comparison stays 0, so the equal branch runs and
                // _bwIsDomainServer alone picks the direction, unless a hard mode below changes
                // it.
                if (_checkTime)
                    FileTimeCompair = New_CompareFileDates(BWFileTime, localFileTime);

                // Hard Upp
                if (ActionType == 2 | ActionType == 3)
                {
                    if (_checkTime)
                    {
                        // In hard-up modes an equal or newer remote file is not overwritten while
                        // _bwIsDomainServer is set. An "Upload" event is still sent, but no
                        // transfer happens. In every other case the comparison is forced to -1 so
                        // the upload branch runs.
                        if (FileTimeCompair == 0 | FileTimeCompair > 0)
                        {
                            if (_bwIsDomainServer)
                            {
                                BW_SyncHelper.BindingType = "Upload";
                                pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Upload");
                                OnProgressChange(pge);
                                if (ActionType == 2)
                                    return "BW is Domain.";
                                return "Confirmed - BW is Domain.";
                            }
                            FileTimeCompair = -1;
                        }
                    }
                    else
                    {
                        FileTimeCompair = -1;
                    }
                }

                // Hard Down
                if (ActionType == 4 | ActionType == 5)
                {
                    if (_checkTime)
                    {

                        // Mirror of the hard-up rule. An equal or newer local file is kept unless
                        // _bwIsDomainServer is set. In every other case the comparison is forced
                        // to 1 so the download branch runs.
                        if (FileTimeCompair < 0 | FileTimeCompair == 0)
                        {
                            if (!_bwIsDomainServer)
                            {
                                BW_SyncHelper.BindingType = "Download";
                                pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Download");
                                OnProgressChange(pge);
                                if (ActionType == 4)
                                    return "Local is Domain.";
                                return "Confirmed - Local is Domain.";
                            }
                            FileTimeCompair = 1;
                        }
                    }
                    else
                    {
                        FileTimeCompair = 1;
                    }
                }


                // Local file is newest - upload it
                if (FileTimeCompair < 0)
                {
                    // A remote lock blocks the upload. ActionTypes 1, 3 and 5 answer "Confirmed."
                    // and the others "Rejected.".
                    if (BwFile.locked)
                    {
                        BW_SyncHelper.BindingType = "BW Lock";
                        pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Upload - BW Lock.");
                        OnProgressChange(pge);
                        if (ActionType == 1 | ActionType == 3 | ActionType == 5)
                            return "Confirmed.";
                        return "Rejected.";
                    }
                    else
                    {
                        BW_SyncHelper.BindingType = "Upload";
                        pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Upload");
                        OnProgressChange(pge);
                        MetadataVW SaveInformation = new MetadataVW();
                        // The remote metadata is sent back with its current lock flag, which is
                        // false in this branch, so New_UploadeFile's lock test passes and the new
                        // version keeps the existing metadata fields.
                        MetadataVW _metaData = BwFile.metadata;
                        _metaData.locked = BwFile.locked;
                        New_UploadeFile(localFile.FullName, ProjectNumber, Directoryid, ref ActionResponse, ActionType, _metaData, metaData.mdate.ToLocalTime(), SetMetaStatusInForce, ref SaveInformation);
                    }
                    return ActionResponse;
                }

                // 0 Files is Equal
                if (FileTimeCompair == 0)
                {

                    // First of all if  is our flag for downloading on equal files
                    if (_bwIsDomainServer)
                    {

                        // Files comp redownload base by setting
                        if (BwFile.locked)
                        {
                            BW_SyncHelper.BindingType = "BW Lock";
                            pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Download - BW Lock.");
                            OnProgressChange(pge);
                            if (ActionType == 1 | ActionType == 3 | ActionType == 5)
                                return "Confirmed.";
                            return "Rejected.";
                        }
                        else
                        {
                            BW_SyncHelper.BindingType = "Download";
                            pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Download");
                            OnProgressChange(pge);
                            New_DownloadFile(ProjectNumber, Directoryid, BwFile.id, _dateToMatch, LocalFolder, ref ActionResponse, LocalFolder, _localBackups, _hideBackupFiles, _keepBWDateTime, ActionType);
                        }
                    }
                    else
                    {

                        // Files comp reuppload base by local domain setting
                        // Will upload the file even if the files is Equal
                        if (BwFile.locked)
                        {
                            BW_SyncHelper.BindingType = "BW Lock";
                            pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Upload - BW Lock.");
                            OnProgressChange(pge);
                            if (ActionType == 1 | ActionType == 3 | ActionType == 5)
                                return "Confirmed.";
                            return "Rejected.";
                        }
                        else
                        {
                            BW_SyncHelper.BindingType = "Upload";
                            pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Upload");
                            OnProgressChange(pge);
                            MetadataVW SaveInformation = new MetadataVW();
                            MetadataVW md22 = BwFile.metadata;
                            md22.locked = BwFile.locked;
                            New_UploadeFile(localFile.FullName, ProjectNumber, Directoryid, ref ActionResponse, ActionType, md22, metaData.mdate.ToLocalTime(), SetMetaStatusInForce, ref SaveInformation);
                        }
                    }
                    return ActionResponse;
                }

                // Valnetix file is newest - download it
                if (FileTimeCompair > 0)
                {
                    // A newer remote file is downloaded unless it is locked. A locked file gives
                    // the same Confirmed/Rejected split as above.
                    if (BwFile.locked)
                    {
                        BW_SyncHelper.BindingType = "BW Lock";
                        pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Download - BW Lock.");
                        OnProgressChange(pge);
                        if (ActionType == 1 | ActionType == 3 | ActionType == 5)
                            return "Confirmed.";
                        return "Rejected.";
                    }
                    else
                    {
                        BW_SyncHelper.BindingType = "Download";
                        pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Download");
                        OnProgressChange(pge);
                        New_DownloadFile(ProjectNumber, Directoryid, BwFile.id, _dateToMatch, LocalFolder, ref ActionResponse, LocalFolder, _localBackups, _hideBackupFiles, _keepBWDateTime, ActionType);
                    }
                    return ActionResponse;
                }
            }
            // Reached only when the local file is missing. ActionResponse is still "" here.
            return ActionResponse;
        }

        #region New Up/Down methods

        /// <summary>
        /// Linear key search ignoring case. It returns an empty ArrayList when nothing matches, and
        /// callers then read element 0 of that list.
        /// </summary>
        private ArrayList GetKey(Hashtable ht, string keyName)
        {
            IDictionaryEnumerator enumerator = ht.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                if (((string)enumerator.Key).Equals(keyName, StringComparison.CurrentCultureIgnoreCase))
                    return enumerator.Value as ArrayList;
            }
            return new ArrayList();
        }

        /// <summary>
        /// Syncs one remote folder level against its local twin and then recurses through the
        /// remote children. Restrictions are checked against both the remote path
        /// (BwInitPath\BwPath) and the local path (LocalTopDir\BwPath). Files are synced only at
        /// the root, at matched subfolder pairs, or into newly created local folders. Unmatched
        /// local subfolders are created remotely.
        /// </summary>
        public void New_EnumBwFolders(string ProjectNumber, int ParentId, string BwInitPath, string BwPath, string LocalTopDir,
            bool CreatFolders, bool IncludeSubDirs, int ActionType, bool _checkMD5Hash, bool _checkTime, int _localBackups,
            bool _hideBackupFiles, bool _keepBWDateTime, bool _bwIsDomainServer, string _logFilename, Hashtable _restrictedFiles, 
            SortedList _fileFilters, bool _skipAllFiles, bool _setMetaStatusInForce, BackgroundWorker bw)
        {
            ProgressEventArgs pge = null;
            BwSyncronizeHelper BW_SyncHelper = null;
            List<DirVW> FileSetLstSubMers = new List<DirVW>();

            // One trailing backslash is trimmed, since an empty BwPath at the root would leave
            // "P1\Docs\" instead of "P1\Docs".
            string CheckPAth = BwInitPath + "\\" + BwPath;
            if (CheckPAth.EndsWith("\\"))
                CheckPAth = CheckPAth.Substring(0, CheckPAth.Length - 1);
            // Check status "Stop"
            if (_restrictedFiles.Contains(CheckPAth))
            {
                ArrayList DoArrEnum = GetKey(_restrictedFiles, CheckPAth);
                if ((DoArrEnum[0] as string).ToUpper() == "Stop".ToUpper()) return;
            }

            // The remote subfolders are listed once and reused by both the local-subfolder pass
            // and the remote recursion pass.
            DirVW[] FileSetSubMers = _valnetix.GetSubDirectories(ProjectNumber, ParentId);
            foreach (DirVW Dset in FileSetSubMers)
            {
                if (bw.CancellationPending) return;
                FileSetLstSubMers.Add(Dset);
            }
            string LocLocalCheckPAth = LocalTopDir + "\\" + BwPath;
            if (LocLocalCheckPAth.EndsWith("\\"))
                LocLocalCheckPAth = LocLocalCheckPAth.Substring(0, LocLocalCheckPAth.Length - 1);

            if (_restrictedFiles.Contains(LocLocalCheckPAth))
            {
                ArrayList DoArrEnum = GetKey(_restrictedFiles, LocLocalCheckPAth);
                if ((DoArrEnum[0] as string).ToUpper() == "Stop".ToUpper()) return;
            }

            // At the root, where BwPath is "", the local folder is LocalTopDir itself.
            DirectoryInfo fullPathInfo = new DirectoryInfo(LocalTopDir + "\\" + BwPath);
            if (BwPath == "")
                fullPathInfo = new DirectoryInfo(LocalTopDir);

            // If the local folder is missing, the local pass is skipped. The remote pass below
            // still runs and can create the missing folders.
            if (fullPathInfo.Exists)
            {
                

                // doUpDown DoIt
                if (BwPath == "")
                {
                    bool DoRest = true;
                     if (CheckPAth.EndsWith("\\"))
                    CheckPAth = CheckPAth.Substring(0, CheckPAth.Length - 1);

                    // Check basic status "" All or none
                    if (_skipAllFiles)
                        DoRest = false;

                    // Check folder status ValneTix
                    if (_restrictedFiles.Contains(CheckPAth))
                    {
                        ArrayList DoArrEnum = GetKey(_restrictedFiles, CheckPAth);
                        if ((DoArrEnum[0] as string).ToUpper() == "Skip Files".ToUpper()) DoRest = false;
                    }

                    // Check folder status Local
                    if (LocLocalCheckPAth.EndsWith("\\"))
                        LocLocalCheckPAth = LocLocalCheckPAth.Substring(0, LocLocalCheckPAth.Length - 1);
                    if (_restrictedFiles.Contains(LocLocalCheckPAth))
                    {
                        ArrayList DoArrEnum = GetKey(_restrictedFiles, LocLocalCheckPAth);
                        if ((DoArrEnum[0] as string).ToUpper() == "Skip Files".ToUpper()) DoRest = false;
                    }

                    if (DoRest) DoSynkFoldersNew(ProjectNumber, ParentId, null, LocalTopDir, ActionType, _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime, _bwIsDomainServer, _logFilename, _fileFilters, BwInitPath, _setMetaStatusInForce, bw);
                }
                // Til sub dirs
                if (IncludeSubDirs)
                {
                    DirectoryInfo[] directoryInfolst = fullPathInfo.GetDirectories();
                    foreach (DirectoryInfo directoryInfo in directoryInfolst)
                    {
                        if (bw.CancellationPending) return;
                        // Check status Stop on Folder
                        if (_restrictedFiles.Contains(directoryInfo.FullName))
                        {
                            ArrayList DoArrEnum = GetKey(_restrictedFiles, directoryInfo.FullName);
                            if ((DoArrEnum[0] as string).ToUpper() == "Stop".ToUpper()) continue;
                        }
                        FoldersScanned++;
                        bool CheckUpChain = false;

                        // Check folders Equal
                        for (int Lccnt = 0; Lccnt < FileSetLstSubMers.Count; Lccnt++)
                        {
                            if (bw.CancellationPending) return;
                            DirVW direc = FileSetLstSubMers[Lccnt];
                            string Pt = BwInitPath + "\\" + BwPath + "\\" + direc.title;
                            if (BwPath == "") Pt = BwInitPath + "\\" + direc.title;
                            if (_restrictedFiles.Contains(Pt))
                            {
                                ArrayList DoArrEnum = GetKey(_restrictedFiles, Pt);
                                if ((DoArrEnum[0] as string).ToUpper() == "Stop".ToUpper())
                                {
                                    CheckUpChain = true;
                                    continue;
                                }
                            }
                            // Titles are compared without regard to case, so "Plans" and "PLANS"
                            // are treated as the same folder.
                            if (direc.title.ToUpper() == (directoryInfo.Name).ToUpper())
                            {
                                // Equal Domain Folder
                                BW_SyncHelper = new BwSyncronizeHelper();
                                BW_SyncHelper.Projectnumber = ProjectNumber;
                                BW_SyncHelper.LocalFolderPath = directoryInfo.FullName;
                                // At the root BwPath is empty, which leaves a doubled backslash.
                                // Replace turns each pair into one: "P1\Docs\\Sub" becomes
                                // "P1\Docs\Sub".
                                BW_SyncHelper.BWFolderPath = (BwInitPath + "\\" + BwPath + "\\" + direc.title).Replace(@"\\", "\\");
                                pge = new ProgressEventArgs(0, 0, 0, "", directoryInfo.FullName, FoldersScanned, new BwFileHelper(), BW_SyncHelper, "Equal Folders.");
                                OnProgressChange(pge);
                                ProgressCompletedEventArgs _ppec;
                                // ActionTypes 0, 2 and 4 report an empty result, and the other
                                // types report "Confirmed".
                                if (ActionType == 0 | ActionType == 2 | ActionType == 4)
                                {
                                    _ppec = new ProgressCompletedEventArgs("", "Equal Folders.", "Completed.", "", null);
                                }
                                else
                                {
                                    _ppec = new ProgressCompletedEventArgs("", "Equal Folders.", "Completed.", "Confirmed", null);
                                }
                                OnProgressCompletedChange(_ppec);


                                CheckUpChain = true;
                                bool DoIt = true; ;
                                // Check basic status "" All or none
                                if (_skipAllFiles)
                                    DoIt = false;

                                // Check folder status ValneTix
                                if (_restrictedFiles.Contains(Pt))
                                {
                                    ArrayList DoArrEnum = GetKey(_restrictedFiles, Pt);
                                    if ((DoArrEnum[0] as string).ToUpper() == "Skip Files".ToUpper()) DoIt = false;
                                }
                                // Check folder status Local
                                if (_restrictedFiles.Contains(directoryInfo.FullName))
                                {
                                    ArrayList DoArrEnum = GetKey(_restrictedFiles, directoryInfo.FullName);
                                    if ((DoArrEnum[0] as string).ToUpper() == "Skip Files".ToUpper()) DoIt = false;
                                }
                                // direc is passed as BwDirSet, so DoSynkFoldersNew skips its own
                                // directory lookup for the pair.
                                if (DoIt) DoSynkFoldersNew(ProjectNumber, direc.id, direc, directoryInfo.FullName, ActionType, _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime, _bwIsDomainServer, _logFilename, _fileFilters, (BwInitPath + "\\" + BwPath + "\\" + direc.title).Replace(@"\\", "\\"), _setMetaStatusInForce, bw);
                            }
                        }
                        if (CreatFolders)
                        {
                            if (!CheckUpChain)
                            {
                                // Create Dir
                                if (!(ActionType == 4) & !(ActionType == 5))
                                {
                                    // A local folder with no remote twin is rebuilt remotely under
                                    // ParentId, together with its files and subfolders, except in
                                    // the hard-down ActionTypes 4 and 5. At the root the displayed
                                    // path is BwInitPath alone.
                                    if (BwPath == "")
                                        New_loopLocalfolders(
                                            directoryInfo.FullName,
                                            directoryInfo.Name,
                                            ProjectNumber,
                                            ParentId,
                                            _logFilename,
                                            bw,
                                            ActionType,
                                            _restrictedFiles,
                                            _fileFilters,
                                            BwInitPath,
                                            _skipAllFiles,
                                            _setMetaStatusInForce);
                                    else
                                        New_loopLocalfolders(
                                            directoryInfo.FullName,
                                            directoryInfo.Name,
                                            ProjectNumber,
                                            ParentId,
                                            _logFilename,
                                            bw,
                                            ActionType,
                                            _restrictedFiles,
                                            _fileFilters,
                                            BwInitPath + "\\" + BwPath,
                                            _skipAllFiles,
                                            _setMetaStatusInForce);
                                }
                            }

                        }
                    }
                }
            }
            // Get out if there is no char files in sublist
            if (FileSetSubMers.Length == 0) return;

            if (!IncludeSubDirs) return;
            // Loop Dir
            foreach (DirVW Dset in FileSetLstSubMers)
            {
                if (bw.CancellationPending) return;
                // Remote titles that IsPlainName rejects are skipped before they become part of
                // any local path.
                if (!IsPlainName(Dset.title)) continue;
                string Pt = BwInitPath + "\\" + BwPath + "\\" + Dset.title;
                if (BwPath == "") Pt = BwInitPath + "\\" + Dset.title;
                if (_restrictedFiles.Contains(Pt))
                {
                    ArrayList DoArrEnum = GetKey(_restrictedFiles, Pt);
                    if ((DoArrEnum[0] as string).ToUpper() == "Stop".ToUpper())
                    {
                        continue;
                    }
                }
                // The local path is checked for "Stop" as well, so a restriction entered from
                // either side prunes the same subtree.
                string LocPt = LocalTopDir + "\\" + BwPath + "\\" + Dset.title;
                if (BwPath == "") LocPt = LocalTopDir + "\\" + Dset.title;
                if (_restrictedFiles.Contains(LocPt))
                {
                    ArrayList DoArrEnum = GetKey(_restrictedFiles, LocPt);
                    if ((DoArrEnum[0] as string).ToUpper() == "Stop".ToUpper())
                    {
                        continue;
                    }
                }


                // Check for folders missing on local drive
                // Download will be stopped on Last Upload and Confirm Last Time
                if (CreatFolders)
                {
                    // Missing local folders are created for remote-only subfolders, except in the
                    // hard-up ActionTypes 2 and 3.
                    if (!(ActionType == 2) & !(ActionType == 3))
                    {
                        DirectoryInfo topPath = new DirectoryInfo(LocPt);
                        if (!topPath.Exists)
                        {
                            FoldersScanned++;
                            BW_SyncHelper = new BwSyncronizeHelper();
                            BW_SyncHelper.LocalFolderPath = LocPt;
                            BW_SyncHelper.Projectnumber = ProjectNumber;
                            BW_SyncHelper.BWFolderPath = Pt;
                            BW_SyncHelper.Folderid = Dset.id;
                            pge = new ProgressEventArgs(0, 0, 0, "", LocPt, FoldersScanned, new BwFileHelper(), BW_SyncHelper, "New Local Folder.");
                            OnProgressChange(pge);
                            BW_SyncHelper.LocalFolderPath = LocPt;
                            ProgressCompletedEventArgs _ppec;
                            // ActionTypes 1 and 5 report the folder as "Confirmed." without
                            // creating it.
                            if (!(ActionType == 1) & !(ActionType == 5))
                            {
                                System.IO.Directory.CreateDirectory(LocPt);
                                _ppec = new ProgressCompletedEventArgs("", "New Local Folder.", "Completed.", "Created.", BW_SyncHelper);
                            }
                            else
                            {
                                _ppec = new ProgressCompletedEventArgs("", "New Local Folder.", "Completed.", "Confirmed.", BW_SyncHelper);
                            }
                            OnProgressCompletedChange(_ppec);


                            bool DoIt = true; ;
                            // Check basic status "" All or none
                            if (_skipAllFiles)
                                DoIt = false;

                            // Check folder status ValneTix
                            if (_restrictedFiles.Contains(Pt))
                            {
                                ArrayList DoArrEnum = GetKey(_restrictedFiles, Pt);
                                if ((DoArrEnum[0] as string).ToUpper() == "Skip Files".ToUpper()) DoIt = false;
                            }
                            // Check folder status Local
                            if (_restrictedFiles.Contains(LocPt))
                            {
                                ArrayList DoArrEnum = GetKey(_restrictedFiles, LocPt);
                                if ((DoArrEnum[0] as string).ToUpper() == "Skip Files".ToUpper()) DoIt = false;
                            }
                            // The new folder's remote files are downloaded unless _skipAllFiles is
                            // set or either path is marked "Skip Files".
                            if (DoIt) New_DoDownload(ProjectNumber, Dset.id, LocPt, _localBackups, _hideBackupFiles, _keepBWDateTime, _logFilename, bw, ActionType, _fileFilters);
                        }
                    }

                }

                // recirsive handling
                if(BwPath!="")
                    New_EnumBwFolders(ProjectNumber, Dset.id, BwInitPath, BwPath + "\\" + Dset.title, LocalTopDir, CreatFolders, IncludeSubDirs, ActionType, _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime, _bwIsDomainServer, _logFilename, _restrictedFiles, _fileFilters, _skipAllFiles, _setMetaStatusInForce, bw);
                else
                    New_EnumBwFolders(ProjectNumber, Dset.id, BwInitPath, Dset.title, LocalTopDir, CreatFolders, IncludeSubDirs, ActionType, _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime, _bwIsDomainServer, _logFilename, _restrictedFiles, _fileFilters, _skipAllFiles, _setMetaStatusInForce, bw);
            }
            FileSetLstSubMers.Clear();
            FileSetLstSubMers = null;
        }
        /// <summary>
        /// Upload All of a given type into a Valnetix folder and weed out given extentions
        /// and bwSpezialFiles
        /// </summary>
        /// <param name="LocalFolder"></param>
        /// <param name="ProjectNumber"></param>
        /// <param name="Directoryid"></param>
        /// <param name="bw"></param>
        /// <param name="ActionType"></param>
        /// <param name="_fileFilters"></param>
        private void New_DoUppload(string LocalFolder, string ProjectNumber, int Directoryid, BackgroundWorker bw, int ActionType, SortedList _fileFilters, string BwPath, bool _setMetaStatusInForce)
        {

            // Uploads every eligible file in one local folder into Directoryid and reports
            // "Upload" and "Upload Result" for each. The filter mode follows the same rules as
            // elsewhere.
            string FilterSetting = "<None>";
            if (_fileFilters.Count > 0)
            {
                FilterSetting = "<Exclude>";
                if (_fileFilters.Contains("<ADD>"))
                    FilterSetting = "<Add>";
                else if (_fileFilters.Contains("<EXCLUDE>"))
                    FilterSetting = "<Exclude>";
            }
            // New_GetLocalFiles has already applied the skip rules and filters, so the checks in
            // the loop below leave this list unchanged.
            List<FileInfo> LocalFiles = New_GetLocalFiles(LocalFolder, _fileFilters);
            int MaxCount = LocalFiles.Count;
            int incr = 0;
            foreach (FileInfo file in LocalFiles)
            {
                incr++;
                if (bw.CancellationPending) return;

                if (file.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) |
                    file.Name.LastIndexOf("[Bws-") != -1)
                { continue; };

                if (file.Name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                if (FilterSetting == "<Exclude>")
                {
                    if (IsPatternInString(_fileFilters, file.Name, file.Extension))
                    {
                        continue;
                    }
                }
                if (FilterSetting == "<Add>")
                {
                    if (!IsPatternInString(_fileFilters, file.Name, file.Extension))
                    {
                        continue;
                    }
                }

                BwSyncronizeHelper BW_SyncHelper = new BwSyncronizeHelper();
                BW_SyncHelper = new BwSyncronizeHelper();
                BW_SyncHelper.Projectnumber = ProjectNumber;
                BW_SyncHelper.BWFolderPath = BwPath;
                BW_SyncHelper.Folderid = Directoryid;
                BW_SyncHelper.FileName = file.Name;
                BW_SyncHelper.FileType = FixFileExtention(file.Extension);
                BW_SyncHelper.LocalFileSize = file.Length;
                BW_SyncHelper.LocalFileDate = file.LastWriteTime;
                BW_SyncHelper.LocalFolderPath = LocalFolder;
                BW_SyncHelper.BindingType = "Upload";
                double CompletedProcentage = (100.0 / MaxCount * incr);
                ProgressEventArgs pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Upload");
                OnProgressChange(pge);

                string UpLoadStatus = "";
                    MetadataVW SaveInformation = new MetadataVW();
                // New local files carry no remote metadata, so an empty MetadataVW and a default
                // time are sent.
                New_UploadeFile(file.FullName, ProjectNumber, Directoryid, ref UpLoadStatus, ActionType, new MetadataVW(), new DateTime(), _setMetaStatusInForce, ref SaveInformation);
                if (UpLoadStatus == "200 OK")
                {
                    int FileId = -1;
                    if (SaveInformation != null)
                    {
                        // SaveInformation is replaced only when New_UploadeFile placed metadata.
                        // While its filesId is 0, the helper gets the current time as BWcreated
                        // instead of remote values.
                        if (SaveInformation.filesId == 0)
                        {
                            BW_SyncHelper.BWcreated = DateTime.Now;
                        }
                        else
                        {
                            FileId = SaveInformation.filesId;
                            BW_SyncHelper.Fileid = SaveInformation.filesId;
                            BW_SyncHelper.BWcreated = SaveInformation.mdate;
                            BW_SyncHelper.BWsize = SaveInformation.size;
                            BW_SyncHelper.BWversion = SaveInformation.version;
                        }
                    }
                    if (FileId != 0)
                    {
                        pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", "", 0, new BwFileHelper(), BW_SyncHelper, "Upload Result");
                        OnProgressChange(pge);
                    }
                }
                ProgressCompletedEventArgs _ppec = new ProgressCompletedEventArgs("", null, "Completed.", UpLoadStatus, null);
                OnProgressCompletedChange(_ppec);
            }

        }

        /// <summary>
        /// Does Download of event Files into a local folder
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="Directoryid"></param>
        private void New_DoDownload(string ProjectNumber, int Directoryid, string LocalFolder, int _localBackups, bool _hideBackupFiles, bool _keepBWDateTime, string _logFilename, BackgroundWorker bw, int ActionType, SortedList _fileFilters)
        {

            // Downloads every eligible remote file of one folder into LocalFolder, announcing the
            // listing first with a "Connecting Valnetix" completion event.
            ProgressCompletedEventArgs _ppec = new ProgressCompletedEventArgs("", "Connecting Valnetix",
                    "", "Receiving data from Valnetix...", null);
            OnProgressCompletedChange(_ppec);
            string _arcLabel = "";
            FileVW[] FilesInFolder = _valnetix.GetFilesFromDirectory(ProjectNumber, Directoryid, false, ref _arcLabel);
            // MaxCount counts every remote file, filtered ones included, so percentages are based
            // on the whole folder.
            int MaxCount = FilesInFolder.Length;
            int incr = 0;
            string FilterSetting = "<None>";
            if (_fileFilters.Count > 0)
            {
                FilterSetting = "<Exclude>";
                if (_fileFilters.Contains("<ADD>"))
                    FilterSetting = "<Add>";
                else if (_fileFilters.Contains("<EXCLUDE>"))
                    FilterSetting = "<Exclude>";
            }
            foreach (FileVW file in FilesInFolder)
            {
                incr++;
                if (bw.CancellationPending) return;

                if (file.name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) |
                    file.name.LastIndexOf("[Bws-") != -1)
                { continue; };

                if (file.name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                if (FilterSetting == "<Exclude>")
                {
                    if (IsPatternInString(_fileFilters, file.name, file.type))
                    {
                        continue;
                    }
                }
                if (FilterSetting == "<Add>")
                {
                    if (!IsPatternInString(_fileFilters, file.name, file.type))
                    {
                        continue;
                    }
                }

                BwSyncronizeHelper BW_SyncHelper = new BwSyncronizeHelper();
                BW_SyncHelper.Projectnumber = ProjectNumber;
                BW_SyncHelper.Folderid = Directoryid;
                BW_SyncHelper.FileName = file.name;
                BW_SyncHelper.FileType = file.type;
                BW_SyncHelper.Fileid = file.id;
                BW_SyncHelper.BWversion = file.version;
                if (file.metadata.@ref != null)
                    BW_SyncHelper.BWref1 = file.metadata.@ref;
                if (file.metadata.revName != null)
                    BW_SyncHelper.BWRevisionName = file.metadata.revName;
                if (file.metadata.revDate != null)
                    BW_SyncHelper.BWRevisionDate = file.metadata.revDate;
                BW_SyncHelper.BWsize = file.size;
                MetadataVW metaData = file.metadata;
                DateTime _uploadedTime = metaData.mdate;
                // The remote time is converted to local time before the download, so
                // KeepBWDateTime gives the file its remote write time in local time.
                DateTime _dateToMatch = _uploadedTime.ToLocalTime();
                BW_SyncHelper.BWcreated = metaData.mdate;
                BW_SyncHelper.LocalFolderPath = LocalFolder;
                BW_SyncHelper.BindingType = "Download";
                double CompletedProcentage = (100.0 / MaxCount * incr);
                ProgressEventArgs pge = new ProgressEventArgs((int)CompletedProcentage, incr, MaxCount, "", LocalFolder, 0, new BwFileHelper(), BW_SyncHelper, "Download");
                OnProgressChange(pge);
                string DowLoadStatus = "";
                New_DownloadFile(ProjectNumber, Directoryid, file.id, _dateToMatch, LocalFolder, ref DowLoadStatus, LocalFolder, _localBackups, _hideBackupFiles, _keepBWDateTime, ActionType);
                _ppec = new ProgressCompletedEventArgs("", null, "Completed.", DowLoadStatus, null);
                OnProgressCompletedChange(_ppec);
            }
        }
        #region Loop for Valnetix

        /// <summary>
        /// Local folder iterator ( Newer and better old)
        /// Major MD5 seek logic upptimization and thumb based on files
        /// </summary>
        /// <param name="strPath"></param>
        private void New_loopLocalfolders(string strPath, string strName, string ProjectNumber, int ParentId, string _logFilename,
            BackgroundWorker bw, int ActionType, Hashtable _restrictedFiles, SortedList _fileFilters , string BwPath , bool _skipAllFiles , bool _setMetaStatusInForce)
        {
            // Rebuilds a local folder tree on the remote side: it creates the folder under
            // ParentId, uploads its files and recurses with the new folder's id as the parent.
            ProgressEventArgs pge = null;
            BwSyncronizeHelper BW_SyncHelper = new BwSyncronizeHelper();
            BW_SyncHelper.LocalFolderPath = strPath;
            BW_SyncHelper.Projectnumber = ProjectNumber;
            BW_SyncHelper.BWFolderPath = BwPath;
            pge = new ProgressEventArgs(0, 0, 0, "", strPath, FoldersScanned, new BwFileHelper(), BW_SyncHelper, "New Valnetix Folder.");
            OnProgressChange(pge);
            DirVW d = new DirVW();
            d.title = strName;
            d.parentHierarchyNode = ParentId;
            DirVW dd = new DirVW();
            ProgressCompletedEventArgs _ppec;
            // ActionTypes 1 and 3 create nothing remotely and report "Confirmed.". dd then stays a
            // fresh DirVW, and its values are passed on to the upload and the child calls, where
            // New_UploadeFile also only confirms.
            if (!(ActionType == 1) & !(ActionType == 3))
            {
                dd = _valnetix.MakeFileDirectory(ProjectNumber, d);
                BW_SyncHelper.Folderid = dd.id;
                _ppec = new ProgressCompletedEventArgs("", "New Valnetix Folder.", "Completed.", "Created.", BW_SyncHelper);
            }
            else
            {
                _ppec = new ProgressCompletedEventArgs("", "New Valnetix Folder.", "Completed.", "Confirmed.", BW_SyncHelper);
            }
            OnProgressCompletedChange(_ppec);
            // Remember doing the Root Folder
            // Do files In Folders
            DirectoryInfo dir = new DirectoryInfo(strPath);
            // If the local folder vanished after the folder event, no files or subfolders are
            // processed.
            if (!dir.Exists) return;
            bool DoIt = true; ;
            // Check basic status "" All or none
            if (_skipAllFiles)
                DoIt = false;
            // Check folder status ValneTix
            if (_restrictedFiles.Contains(dir.FullName))
            {
                ArrayList DoArrEnum = GetKey(_restrictedFiles, dir.FullName);
                if ((DoArrEnum[0] as string).ToUpper() == "Skip Files".ToUpper()) DoIt = false;
            }
            if (DoIt) New_DoUppload(dir.FullName, ProjectNumber, dd.id, bw, ActionType, _fileFilters, BwPath + "\\" + dd.title, _setMetaStatusInForce);
            DirectoryInfo[] SubDirs = dir.GetDirectories();
            foreach (DirectoryInfo Subdir in SubDirs)
            {
                if (bw.CancellationPending) return;
                // A "Stop" on a local subfolder leaves it and its subtree out of the remote copy.
                if (_restrictedFiles.Contains(Subdir.FullName))
                {
                    ArrayList DoArrEnum = GetKey(_restrictedFiles, Subdir.FullName);
                    if ((DoArrEnum[0] as string).ToUpper() == "Stop".ToUpper()) continue;
                }
                FoldersScanned++;
                // dd.id becomes the parent of the child folder, so the remote tree mirrors the
                // local nesting.
                New_loopLocalfolders(strPath + "\\" + Subdir.Name, Subdir.Name, ProjectNumber, dd.id, _logFilename, bw, ActionType, _restrictedFiles, _fileFilters, BwPath + "\\" + dd.title, _skipAllFiles, _setMetaStatusInForce);
            }

        }
        /// <summary>
        /// Used to load folder contents in bulk mode
        /// Outgoing list will be filled no matter balk error
        /// </summary>
        /// <param name="Folder"></param>
        /// <returns></returns>
        private List<FileInfo> New_GetLocalFiles(string Folder, SortedList _fileFilters)
        {
            // Lists a folder's files with the usual skip rules and filter mode, without
            // cancellation or counting. The folder must exist, since DirectoryInfo.GetFiles throws
            // for a missing folder.
            string FilterSetting = "<None>";
            if (_fileFilters.Count > 0)
            {
                FilterSetting = "<Exclude>";
                if (_fileFilters.Contains("<ADD>"))
                    FilterSetting = "<Add>";
                else if (_fileFilters.Contains("<EXCLUDE>"))
                    FilterSetting = "<Exclude>";
            }
            List<FileInfo> LocalFiles = new List<FileInfo>();
            DirectoryInfo dir = new DirectoryInfo(Folder);
            foreach (FileInfo file in dir.GetFiles())
            {
                if (file.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) |
                    file.Name.LastIndexOf("[Bws-") != -1)
                { continue; };

                if (file.Name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                if (FilterSetting == "<Exclude>")
                {
                    if (IsPatternInString(_fileFilters, file.Name, file.Extension))
                    {
                        continue;
                    }
                }
                if (FilterSetting == "<Add>")
                {
                    if (!IsPatternInString(_fileFilters, file.Name, file.Extension))
                    {
                        continue;
                    }
                }
                LocalFiles.Add(file);
            }
            return LocalFiles;
        }

        /// <summary>
        /// Gets a comparative filelist
        /// </summary>
        /// <param name="BwFiles"></param>
        /// <param name="LocalFolder"></param>
        /// <param name="LocalFiles"></param>
        /// <param name="FilesInBoth"></param>
        private void New_GetFilesForAction(ref List<FileVW> BwFiles, string LocalFolder, ref List<FileInfo> LocalFiles, ref List<FileVW> FilesInBoth, BackgroundWorker bw, SortedList _fileFilters)
        {
            // Allways use strict cloud data loading
            List<FileInfo> _localFolderFilesLst = New_GetLocalFiles(LocalFolder, _fileFilters);

            // Splits the files three ways. Example: remote {a.txt, b.txt} and local {A.TXT, c.txt}
            // give shared {a.txt}, local-only {c.txt} and, left in BwFiles, remote-only {b.txt}.
            // Remote files are not filtered here; the caller filters them later.
            foreach (FileInfo file in _localFolderFilesLst)
            {
                bool IsFileInBoth = false;
                for (int Lccnt = 0; Lccnt < BwFiles.Count; Lccnt++)
                {
                    // On cancellation the lists are left half-built and the caller's next
                    // cancellation check stops it.
                    if (bw.CancellationPending) return;
                    FileVW _bwFile = BwFiles[Lccnt];
                    if (_bwFile.name.ToLower() == file.Name.ToLower())
                    {
                        FilesInBoth.Add(_bwFile);
                        BwFiles.RemoveAt(Lccnt);
                        IsFileInBoth = true;
                    }
                }
                if (!IsFileInBoth)
                    LocalFiles.Add(file);
            }
        }
        #endregion

        #region Bulk load Download

        /// <summary>
        /// Normal download file Old and new time
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="FolderId"></param>
        /// <param name="fileid"></param>
        /// <param name="UploadedTime"></param>
        /// <param name="Folder"></param>
        /// <param name="DowLoadStatus"></param>
        /// <param name="OriginalFolder"></param>
        /// <param name="Backups"></param>
        /// <param name="HideBackupFiles"></param>
        /// <param name="KeepBWDateTime"></param>
        /// <returns></returns>
        public string New_DownloadFile(string ProjectNumber,
            int FolderId,
            int fileid,
            DateTime UploadedTime,
            string Folder,
            ref string DowLoadStatus,
            string OriginalFolder,
            int Backups,
            bool HideBackupFiles,
            bool KeepBWDateTime,
            int ActionType)
        {
            // ActionTypes 1 and 5 only confirm. ActionTypes 2 and 3 refuse downloads. Any other
            // value downloads. DowLoadStatus is always set, and the return value is the full local
            // path only on success.
            if (ActionType == 1 | ActionType == 5)
            {
                DowLoadStatus = "Confirmed";
                return "Confirmed";
            }
            if (ActionType == 2 | ActionType == 3)
            {
                DowLoadStatus = "Not Allowed.";
                return "Not Allowed.";
            }
            string DownLoadeFileName = "";
            try
            {
                // The file is fetched with true as the third argument, and its bytes are then read
                // from dataHandler.
                FileVW bwFile = _valnetix.GetFile(ProjectNumber, fileid, true);
                if (bwFile != null)
                {
                    // A name that IsPlainName rejects is never joined to the folder path, so the
                    // write cannot leave Folder.
                    if (!IsPlainName(bwFile.name))
                    {
                        DowLoadStatus = "Error.";
                        return DownLoadeFileName;
                    }
                    // BwMetods.CreateCatalog is called with the target folder before any path
                    // inside it is built.
                    BwMetods.CreateCatalog(Folder);
                    string DownLoadFileName = Folder + "\\" + bwFile.name;
                    // Backups are handled before the write, using the existing file in
                    // OriginalFolder, so FixFileBackups works with the copy that is about to be
                    // replaced.
                    if (Backups > 0)
                    {
                        if (System.IO.Directory.Exists(OriginalFolder))
                        {
                            string fullPath = OriginalFolder + "\\" + bwFile.name;
                            FileInfo fileInfo = new FileInfo(fullPath);
                            BwMetods.FixFileBackups(fileInfo, Backups, HideBackupFiles);

                        }
                    }
                    // WriteAllBytes replaces any existing file of the same name.
                    System.IO.File.WriteAllBytes(DownLoadFileName, bwFile.dataHandler);
                    FileInfo DownLoadedFile = new FileInfo(DownLoadFileName);
                    if (!DownLoadedFile.Exists)
                    {
                        DownLoadeFileName = "";
                        DowLoadStatus = "Error.";
                    }
                    else
                    {
                        // SetLastWriteTime reads the value as local time, which is why callers
                        // pass remote times already converted with ToLocalTime.
                        if (KeepBWDateTime)
                        {
                            System.IO.File.SetLastWriteTime(DownLoadedFile.FullName, UploadedTime);
                        }
                        DownLoadeFileName = DownLoadedFile.FullName;
                        DowLoadStatus = "OK.";
                    }
                }
                else DowLoadStatus = "BW No File.";
            }
            catch (Exception ex)
            {
                // Any failure, from network to disk, becomes the status text, and "" is returned.
                DowLoadStatus = ex.Message;
            }
            return DownLoadeFileName;
        }

        /// <summary>
        /// Enhanced file compair function. We need to determine
        /// time andfile size, removing most of the guesswork
        /// back to bwGoNET control handling
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="DirId"></param>
        /// <param name="FileName"></param>
        /// <param name="metaData"></param>
        /// <param name="BwSavetime"></param>
        /// <returns></returns>
        public bool New_IsFileEqual(string ProjectNumber, int DirId, string FileName, ref MetadataVW metaData, ref DateTime BwSavetime)
        {
            // Searches the project by file name, keeps the first hit located in DirId, and returns
            // true only when size and MD5 both match the local file. The metadata and the
            // local-time save time are handed back whenever a hit in DirId is found, even if the
            // content differs.
            FileVW _bwVersion = null;
            bool IsMatch = false;
            FileVW[] FileSearchedFileArr = New_SearchFile(ProjectNumber, System.IO.Path.GetFileName(FileName));
            if (FileSearchedFileArr == null) return false;
            if (FileSearchedFileArr.Length == 0) return false;
            foreach (FileVW file in FileSearchedFileArr)
            {
                // Each candidate costs one GetFileDirectory call until one in DirId is found.
                DirVW Bwdir = _valnetix.GetFileDirectory(file.id);
                if (Bwdir.id == DirId)
                {
                    _bwVersion = file;
                    break;
                }
            }
            if (_bwVersion == null) return false;
            if (_bwVersion.name == null) return IsMatch;
            MetadataVW _metaData = _bwVersion.metadata;
            metaData = _metaData;
            FileInfo _info = new FileInfo(FileName);
            // The hash is computed only for equal lengths. This comparison uses ==, so it is
            // case-sensitive.
            if (_info.Length == _bwVersion.size)
            {
                MD5 _md5 = new MD5();
                string _hash = _md5.MD5Hash(FileName);
                if (_metaData.MD5 == _hash)
                    IsMatch = true;
            }
            DateTime _uploadedTime = _metaData.mdate;
            BwSavetime = _uploadedTime.ToLocalTime();
            return IsMatch;
        }

        /// <summary>
        /// Enhanced file compair function. We need to determine
        /// time andfile size, removing most of the guesswork
        /// back to bwGoNET control handling
        /// </summary>
        /// <param name="ProjectNumber"></param>
        /// <param name="DirId"></param>
        /// <param name="fPath"></param>
        /// <param name="fName"></param>
        /// <param name="metaData"></param>
        /// <param name="BwSavetime"></param>
        /// <param name="LocalFileSize"></param>
        /// <param name="VersionToCheckFor"></param>
        /// <param name="FileTimeToCheckFor"></param>
        /// <returns></returns>
        public bool New_IsFileEqual(string ProjectNumber, int DirId, string fPath, string fName, ref MetadataVW metaData, ref DateTime BwSavetime, long LocalFileSize, long VersionToCheckFor, DateTime FileTimeToCheckFor)
        {
            // Same contract as the overload above, but it first weeds out candidates by id, size
            // and, when several exist, by version, so the directory lookup runs only for files
            // that could be the one just saved.
            FileVW _bwVersion = null;
            bool IsMatch = false;
            string _fullPath = fPath + "\\" + fName;
            FileVW[] FileSearchedFileArr = New_SearchFile(ProjectNumber, fName);
            if (FileSearchedFileArr == null) return false;
            if (FileSearchedFileArr.Length == 0) return false;
            foreach (FileVW file in FileSearchedFileArr)
            {
                if (file == null) continue;
                if (file.id == 0) continue;
                // A negative size disables the size test for that candidate.
                if(file.size>-1)
                {
                if (file.size != LocalFileSize) continue;
                }
                // The version and time checks run only when there are several candidates and a
                // nonzero version is asked for.
                if (FileSearchedFileArr.Length > 1)
                {
                    if (VersionToCheckFor != 0)
                    {
                        if (file.metadata.version != VersionToCheckFor)
                            continue;
                        DateTime _uploadedTime = file.metadata.mdate;
                        DateTime _dateToMatch = _uploadedTime.ToLocalTime();
                        DateTime _dateSearched = new DateTime(FileTimeToCheckFor.Year, FileTimeToCheckFor.Month, FileTimeToCheckFor.Day, FileTimeToCheckFor.Hour, FileTimeToCheckFor.Minute, 0);
                        DateTime _dateOnFile = new DateTime(_dateToMatch.Year, _dateToMatch.Month, _dateToMatch.Day, _dateToMatch.Hour, _dateToMatch.Minute, 0);

                        // -1 LocalFile Newest,  0 Files is Equal, 1 Valnetix File is Newest
                        int FileTimeComp = New_CompareFileDates(_dateOnFile, _dateSearched);

                        if (FileTimeComp > 0)
                        {
                            if (_dateSearched.Subtract(_dateOnFile).Minutes < -5) continue;
                        }
                    }
                }
                // The directory check comes last, so the remote lookup runs only for candidates
                // that passed the cheaper tests.
                DirVW Bwdir = _valnetix.GetFileDirectory(file.id);
                if (Bwdir.id == DirId)
                {
                    _bwVersion = file;
                    break;
                }
            }
            if (_bwVersion == null) return false;
            if (_bwVersion.name == null) return IsMatch;
            MetadataVW _metaData = _bwVersion.metadata;
            metaData = _metaData;
            FileInfo _info = new FileInfo(_fullPath);
            if (_info.Length == _bwVersion.size)
            {
                MD5 _md5 = new MD5();
                string _hash = _md5.MD5Hash(_fullPath);
                if (_metaData.MD5 == _hash)
                    IsMatch = true;
            }
            DateTime _uploadedTimeOnFile = _metaData.mdate;
            BwSavetime = _uploadedTimeOnFile.ToLocalTime();
            return IsMatch;
        }

        /// <summary>
        /// Searches the whole project for files by name. Any exception becomes an empty array, but
        /// callers still check for null, since SearchFiles itself may return one.
        /// </summary>
        public FileVW[] New_SearchFile(string ProjectNumber, string filename)
        {
            FileVW sf = new FileVW();
            FileVW[] founfFiles = new FileVW[0];
            sf.name = filename;
            try
            {
                founfFiles = _valnetix.SearchFiles(ProjectNumber, sf);
            }
            catch { }
            return founfFiles;
        }

        /// <summary>
        /// New upd method handling renames
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="ProjectNumber"></param>
        /// <param name="DirId"></param>
        /// <param name="UpLoadStatus"></param>
        public bool New_UploadeFile(string FileName, string ProjectNumber,
            int DirId, ref string UpLoadStatus, int ActionType, MetadataVW metaData, DateTime BwTime, bool SetMetaStatusInForce, ref MetadataVW PlacedMetadata)
        {
            // ActionTypes 1 and 3 only confirm. ActionTypes 4 and 5 refuse uploads. Any other
            // value uploads. The bool result shows only whether an upload was attempted, so
            // callers read UpLoadStatus.
            if (ActionType == 1 | ActionType == 3)
            {
                UpLoadStatus = "Confirmed";
                return false;
            }
            if (ActionType == 4 | ActionType == 5)
            {
                UpLoadStatus = "Not Allowed.";
                return false;
            }

            // Dont uppdate locked file on BW even if forceUpp
            FileInfo info = new FileInfo(FileName);
            // A missing local file returns false without setting UpLoadStatus, so the caller's
            // previous status text stays.
            if (!info.Exists) return false;
            // A null ref is replaced by "" before the metadata is sent.
            if (metaData.@ref == null) metaData.@ref = "";
            // A lock on the remote file blocks the upload even when the caller wants to force it,
            // as the comment above says.
            if (metaData.locked)
            {
                UpLoadStatus = "File is Locked on Valnetix.";
                return false;
            }
            FileVW[] vws = new FileVW[1];
            vws[0] = new FileVW();
            vws[0].name = System.IO.Path.GetFileName(FileName);
            // Path.GetExtension keeps the leading dot, so type gets ".pdf", whereas helpers
            // elsewhere store "pdf" through FixFileExtention.
            vws[0].type = System.IO.Path.GetExtension(FileName);
            metaData.locked = false;
            vws[0].metadata = metaData;
            try
            {
                // The whole file is read into memory and sent in one SaveFiles call.
                vws[0].dataHandler = System.IO.File.ReadAllBytes(FileName);
                string Result = _valnetix.SaveFiles(ProjectNumber, vws, DirId);
                UpLoadStatus = Result;
                if (Result == "200 OK")
                {
                    // Prepare for more API info if user has set the setting
                    if (SetMetaStatusInForce)
                    {
                        MetadataVW bwMetaIn = new MetadataVW();
                        // A new file has filesId 0 and is located again by name, size and version
                        // 1. An existing file's metadata is read straight by its id.
                        if (metaData.filesId == 0)
                        {
                            bool IsEqual = New_IsFileEqual(ProjectNumber, DirId, info.DirectoryName, info.Name, ref bwMetaIn, ref BwTime, info.Length, 1, DateTime.Now);
                        }
                        else
                        {
                            bwMetaIn = _valnetix.GetMetaData(ProjectNumber, metaData.filesId);
                        }
                        if (bwMetaIn != null)
                        {
                            if (bwMetaIn.filesId != 0)
                            {
                                // completionRate is set to 3 and written back, and the placed
                                // metadata is returned through PlacedMetadata.
                                bwMetaIn.completionRate = 3;
                                _valnetix.SetMetaData(bwMetaIn);
                                PlacedMetadata = bwMetaIn;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                UpLoadStatus = ex.Message;
            }

            // true is returned whenever an upload was attempted, even if SaveFiles reported an
            // error or threw.
            return true;
        }
        #endregion

        #endregion

        #region Delegates

        /// <summary>
        /// Raises prg synchronously on the calling thread. Nothing happens when there are no
        /// subscribers.
        /// </summary>
        public virtual void OnProgressChange(ProgressEventArgs e)
        {
            if (prg != null)
                prg(this, e);
        }

        /// <summary>
        /// Raises prgCmp synchronously on the calling thread. Nothing happens when there are no
        /// subscribers.
        /// </summary>
        public virtual void OnProgressCompletedChange(ProgressCompletedEventArgs e)
        {
            if (prgCmp != null)
                prgCmp(this, e);
        }

        #region class ProgressEventArgs
        // progress EventArgs and Delegate
        public class ProgressEventArgs : System.EventArgs
        {
            public int prgValue = 0;
            public int prgCount = 0;
            public int maxCount = 0;
            public string previewfile = "";
            public string fullPath = "";
            public int folderCount = 0;
            public BwFileHelper BW_fileinfo = new BwFileHelper();
            public BwSyncronizeHelper Bw_SyncHelper = new BwSyncronizeHelper();
            public string _type = "";
            /// <summary>
            /// prgValue is a 0–100 percentage, prgCount the 1-based item index and maxCount the
            /// total. folderCount carries either FoldersScanned or a row's CustomId, depending on
            /// the sender, and _type names the step.
            /// </summary>
            public ProgressEventArgs(int PrgValue, int PrgCount,
                                         int MaxCount, string Previewfile, string FullPath, int FolderCount, BwFileHelper BW_fileinfo, BwSyncronizeHelper BW_SyncHelper, string ProsessType)
            {
                prgValue = PrgValue;
                prgCount = PrgCount;
                maxCount = MaxCount;
                previewfile = Previewfile;
                fullPath = FullPath;
                folderCount = FolderCount;
                this.BW_fileinfo = BW_fileinfo;
                Bw_SyncHelper = BW_SyncHelper;
                this._type = ProsessType;
            }
            public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
            public event ProgressEventHandler InternalCmd;
            protected virtual void OnInternalCmd(ProgressEventArgs e)
            {
                if (InternalCmd != null)
                    InternalCmd(this, e);
            }
        };
        // Declare the Delegate used to process the xml data
        public delegate void ProgressHandler(object sender, ProgressEventArgs e);
        // progress EventArgs and Delegate
        #endregion

        #region Class ProgressCompletedEventArgs

        public class ProgressCompletedEventArgs : System.EventArgs
        {
            public string _fullPath = "";
            public string _type = "";
            public string _status = "";
            public string _information = "";
            public BwSyncronizeHelper _bW_fileinfo = new BwSyncronizeHelper();
            /// <summary>
            /// BW_Fileinfo is stored as given, so a null argument replaces the default instance and
            /// _bW_fileinfo is null for most item-level events.
            /// </summary>
            public ProgressCompletedEventArgs(string FullPath, string Type, string Status, string Information, BwSyncronizeHelper BW_Fileinfo)
            {
                _fullPath = FullPath;
                _type = Type;
                _status = Status;
                _information = Information;
                _bW_fileinfo = BW_Fileinfo;
            }

            public delegate void ProgressCompletedEventHandler(object sender, ProgressCompletedEventArgs e);
            public event ProgressCompletedEventHandler ProgressCompletedCmd;
            protected virtual void OnProgressCompletedCmd(ProgressCompletedEventArgs e)
            {
                if (ProgressCompletedCmd != null)
                    ProgressCompletedCmd(this, e);
            }

        }
        public delegate void ProgressCompleteHandler(object sender, ProgressCompletedEventArgs e);
        #endregion

        #endregion

        #region NewMetheds

        public SortedList ResolvedFilesList = new SortedList();

        /// <summary>
        /// Returns DateTime.CompareTo of the two values: negative when the first is earlier, 0 when
        /// equal, positive when later. Callers pass the remote time first, so 1 means the remote
        /// copy is newer. For example, remote 10:06 against local 10:05 gives 1.
        /// </summary>
        public static int New_CompareFileDates(DateTime LocalFile, DateTime BwTime)
        {
            int retVal = 0;
            try
            {
                retVal = LocalFile.CompareTo(BwTime);
            }
            catch (ArgumentException)
            {
            }
            return retVal;
        }

        #endregion
    }
}
