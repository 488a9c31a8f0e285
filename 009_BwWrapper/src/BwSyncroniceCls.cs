/*
 * Keeps a local folder tree and a server folder hierarchy in step through _valnetix, and reports
 * every step through the prg and prgCmp events. New_EnumBwFolders walks server folders recursively
 * and pairs them with local folders by case-insensitive name: matched pairs have their files
 * synced by DoSynkFoldersNew, local-only folders are created on the server and uploaded by
 * New_loopLocalfolders, and server-only folders are created locally and filled by New_DoDownload.
 * DoSynkFoldersNew splits one folder's files into server-only, local-only and shared sets, and
 * New_Descide_Up_Down compares MD5, time and size for each shared file to choose upload, download
 * or nothing. The ActionType code, restriction table, filter list and PreviousFiles set are passed
 * down every call, while the scan counters and FoldersScanned accumulate on the instance.
 * _valnetix must be assigned before any method that calls the server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.XPath;
using System.Threading;
using System.Windows.Forms;
using BwWrapper.dk.valnetix.ws;
using BwGrapichWrapper;
using System.Drawing;
using System.Drawing.Imaging;
using BwWrapper.dk.valnetix;

namespace BwWrapper
{
    public class BwSyncroniceCls {

        private string _userName = "";
        private string _password = "";
        /// <summary>
        /// Running count of folders visited. It grows for each local subfolder examined in
        /// New_EnumBwFolders, each local folder created there, and each child folder
        /// New_loopLocalfolders recurses into. Folder events report it as folderCount, and nothing
        /// in this class resets it, so it grows for the life of the instance.
        /// </summary>
        private int FoldersScanned = 0;
        /// <summary>
        /// Server file count and byte total. DoSynkFoldersNew and New_DoDownload add every listed
        /// file, DoSynkFoldersNew takes shared files back out, and New_GetFilesForAction subtracts
        /// server-only files whose names match a locally filtered file. Callers read these public
        /// totals after a run; nothing here resets them.
        /// </summary>
        public long TotalBWFilesScanned = 0;
        public long TotalBWFilescannedSize = 0;
        /// <summary>
        /// Local file count and byte total, added to by New_GetLocalFiles for every file in a
        /// scanned folder, including files it then filters out.
        /// </summary>
        public long TotalLocalFilesScanned = 0;
        public long TotalLocalFilesScannedSize = 0;

        public SortedList ResolvedFilesList = new SortedList();

        /// <summary>
        /// Client for every server call: directory lookups, file listings, transfers, searches and
        /// metadata. The constructor leaves it unset, so it must be assigned before any sync,
        /// download, upload, search or preview method runs.
        /// </summary>
        public ValneTixBLL _valnetix;

        public BwSyncroniceCls()
        {
        }


        #region Events
        /// <summary>
        /// Per-item progress, raised through OnProgressChange for each file considered for transfer
        /// and each folder matched, created or reported, with the item's details in a
        /// BwSyncronizeHelper.
        /// </summary>
        public delegate void ProgressHandler(object sender, ProgressEventArgs e);
        public event ProgressHandler prg;

        /// <summary>
        /// Item results and stage notices, raised through OnProgressCompletedChange; the outcome
        /// text, such as OK., 200 OK, Confirmed, a refusal reason or an exception message, travels
        /// in _information.
        /// </summary>
        public delegate void ProgressCompleteHandler(object sender, ProgressCompletedEventArgs e);
        public event ProgressCompleteHandler prgCmp;
        #endregion

        #region Progress
        /// <summary>
        /// Payload of prg. prgValue is a whole percent computed as 100 / maxCount * prgCount and
        /// truncated; folder events pass zero for all three counters and carry FoldersScanned in
        /// folderCount instead. _type labels the event, for example Download, Upload Result or
        /// Equal Folders., and Bw_SyncHelper holds the file or folder details.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            public int prgValue = 0;
            public int prgCount = 0;
            public int maxCount = 0;
            public string previewfile = "";
            public string fullPath = "";
            public int folderCount = 0;
            public BwSyncronizeHelper Bw_SyncHelper = new BwSyncronizeHelper();
            public string _type = "";

            public ProgressEventArgs(int PrgValue, int PrgCount, int MaxCount, string Previewfile, 
                string FullPath, int FolderCount, BwSyncronizeHelper BW_SyncHelper, string ProsessType)
            {
                this.prgValue = PrgValue;
                this.prgCount = PrgCount;
                this.maxCount = MaxCount;
                this.previewfile = Previewfile;
                this.fullPath = FullPath;
                this.folderCount = FolderCount;
                this.Bw_SyncHelper = BW_SyncHelper;
                this._type = ProsessType;
            }

            public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
            public event ProgressEventHandler InternalCmd;
            protected virtual void OnInternalCmd(ProgressEventArgs e)
            {
                if (InternalCmd != null)
                    InternalCmd(this, e);
            }
        }

        /// <summary>
        /// Payload of prgCmp. Item results pass Completed. as _status and put the outcome in
        /// _information; the stage notice sent before a listing leaves _status empty and names the
        /// stage in _type. _bW_fileinfo is null for file results and set for folder results and
        /// upload read errors.
        /// </summary>
        public class ProgressCompletedEventArgs : EventArgs
        {
            public string _fullPath = "";
            public string _type = "";
            public string _status = "";
            public string _information = "";
            public BwSyncronizeHelper _bW_fileinfo = new BwSyncronizeHelper();

            public ProgressCompletedEventArgs(string FullPath, string Type, string Status, string Information, BwSyncronizeHelper BW_Fileinfo)
            {
                this._fullPath = FullPath;
                this._type = Type;
                this._status = Status;
                this._information = Information;
                this._bW_fileinfo = BW_Fileinfo;
            }

            public delegate void ProgressCompletedEventHandler(object sender, ProgressCompletedEventArgs e);
            public event ProgressCompletedEventHandler ProgressCompletedCmd;
            protected virtual void OnProgressCompletedCmd(ProgressCompletedEventArgs e)
            {
                if (ProgressCompletedCmd != null)
                    ProgressCompletedCmd(this, e);
            }
        }
        #endregion



        /// <summary>
        /// Reports whether FileName matches any wildcard pattern in PtList, skipping the
        /// &lt;ADD&gt; and &lt;Exclude&gt; marker entries compared without case. Only FileName is
        /// passed to the matcher. A new WildcardMatch is built for each pattern; the first match
        /// returns true, and an empty list or no match returns false.
        /// </summary>
        public static bool IsPatternInString(List<string> PtList, string FileName, string FileExt)
        {
            WildcardMatch find = null;

            if (FileExt.StartsWith(".") == false)
                FileExt = "." + FileExt;

            foreach (string pt in PtList)
            {
                if (pt.Equals("<ADD>", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                if (pt.Equals("<Exclude>", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                find = new WildcardMatch(pt, true);

                if (find.IsMatch(FileName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// SortedList form used by the sync methods: the patterns are the list's values, visited in
        /// key order, so every value must be a string or the Equals call on the null cast result
        /// throws. Otherwise it follows the List overload: marker entries are skipped, FileName
        /// alone is matched, the first match returns true and no match returns false.
        /// </summary>
        public static bool IsPatternInString(SortedList PtList, string FileName, string FileExt)
        {
            WildcardMatch find = null;

            if (FileExt.StartsWith(".") == false)
                FileExt = "." + FileExt;

            IDictionaryEnumerator ptEnum = PtList.GetEnumerator();

            ptEnum.Reset();

            while (ptEnum.MoveNext())
            {
                string pt = ptEnum.Value as string;

                if (pt.Equals("<ADD>", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                if (pt.Equals("<Exclude>", StringComparison.CurrentCultureIgnoreCase))
                    continue;

                find = new WildcardMatch(ptEnum.Value as string, true);

                if (find.IsMatch(FileName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Treats Pattern first as an extension wildcard: SearchExt .pdf becomes *.pdf and equals
        /// the pattern *.pdf ignoring case, giving true. Otherwise Pattern is run as a regular
        /// expression over SearchStr; a pattern that is not valid regex throws inside the try and
        /// the method returns false.
        /// </summary>
        private bool DoesPatternMatch(string SearchStr, string SearchExt, string Pattern)
        {
            SearchExt = "*" + SearchExt;

            if (SearchExt.Equals(Pattern, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            else
            {
                try
                {
                    if (System.Text.RegularExpressions.Regex.Match(SearchStr, Pattern).Success)
                    {
                        return true;
                    }
                }
                catch
                {
                }

                return false;
            }
        }

        /// <summary>
        /// Looks up folders by title in a project and, for each hit, climbs the hierarchy with
        /// GetDirectory, prefixing each title and a backslash, until it reaches a directory whose
        /// id is 0. Each level costs one server call.
        /// </summary>
        public void DoTestSearchDir(string ProjectNumber, string FolderName)
        {
            dk.valnetix.ws.DirVW dirvw = new dk.valnetix.ws.DirVW();
            dirvw.title = FolderName;

            dk.valnetix.ws.DirVW[] dirvw1 = _valnetix.SearchDirs(ProjectNumber, dirvw);

            foreach (dk.valnetix.ws.DirVW d in dirvw1)
            {
                string path = "";

                dk.valnetix.ws.DirVW parent = d;

                while (parent.id != 0)
                {
                    if (path == "")
                        path = parent.title;
                    else
                        path = parent.title + "\\" + path;

                    // Moves one level up; the loop condition then stops at the first node reported
                    // with id 0.
                    parent = _valnetix.GetDirectory(ProjectNumber, parent.parentHierarchyNode);
                }
            }
        }


        public bool IsFileTypeRestricted(ArrayList _fileFilters, string FileType)
        {
            return true;
        }

        /// <summary>
        /// Accepts only a single path component: null, empty, . and .. are refused, as is any name
        /// holding a character from Path.GetInvalidFileNameChars, which on Windows includes both
        /// slash characters. Server folder titles and file names go through this before being
        /// joined onto a local path.
        /// </summary>
        private static bool IsPlainName(string Name)
        {
            if (string.IsNullOrEmpty(Name) || Name == "." || Name == "..")
                return false;

            return Name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Drops one leading dot from an extension, so .docx becomes docx and docx stays docx; a
        /// null argument throws on StartsWith.
        /// </summary>
        string FixFileExtention(string Fext)
        {
            if (Fext.StartsWith("."))
                Fext = Fext.Substring(1);

            return Fext;
        }



        /// <summary>
        /// Builds a backslash-joined path of titles from the top of the hierarchy down to
        /// CurrentDirectory, one GetDirectory call per ancestor. The climb stops when a node's
        /// parentHierarchyNode is 0, or when the fetched parent has id 0, whose title is then not
        /// added. Example: folder B whose parent A has parentHierarchyNode 0 gives A\B. A null
        /// title is returned at once.
        /// </summary>
        public string New_BwGetFullPath(string ProjectNumber, dk.valnetix.ws.DirVW CurrentDirectory)
        {
            string Path = CurrentDirectory.title;

            if (Path == null)
                return Path;

            // The loop ends only through one of the two breaks below.
            bool exit = true;

            dk.valnetix.ws.DirVW parent = CurrentDirectory;

            while (exit)
            {
                if (parent.parentHierarchyNode == 0)
                {
                    break;
                }

                parent = _valnetix.GetDirectory(ProjectNumber, parent.parentHierarchyNode);

                if (parent.id == 0)
                {
                    break;
                }

                Path = parent.title + "\\" + Path;
            }

            return Path;
        }

        /// <summary>
        /// Synchronizes the files of one server folder with one local folder, without descending
        /// into subfolders. The server listing is split by New_GetFilesForAction, then three passes
        /// run: server-only files are downloaded, local-only files uploaded, and shared files
        /// handed to New_Descide_Up_Down, each file producing prg and prgCmp events. Returns an
        /// empty string on success, on cancellation, when the local folder is missing, or after a
        /// swallowed exception; only a missing server folder yields a message.
        /// </summary>
        public string DoSynkFoldersNew(string ProjectNumber, int Directoryid, dk.valnetix.ws.DirVW BwDirSet, 
            string LocalFolder, int ActionType, bool _checkMD5Hash, bool _checkTime, int _localBackups, 
            bool _hideBackupFiles, bool _keepBWDateTime, bool _bwIsDomainServer, string _logFilename, 
            SortedList _fileFilters, string BwPath, bool SetMetaStatusInForce, Dictionary<string, string> PreviousFiles, 
            bool ChkTimeAsEqual, System.ComponentModel.BackgroundWorker bw, long MaxFileSize)
        {
            string frt = "";

            try
            {
                // Filter mode: with no filter entries nothing is filtered; otherwise the list
                // excludes matching names unless it has the key <ADD>, in which case only matching
                // names are kept. The <EXCLUDE> test only confirms the default chosen first.
                string localMask = "<None>";

                // Check Mask
                if (_fileFilters.Count > 0)
                {
                    localMask = "<Exclude>";

                    if (_fileFilters.Contains("<ADD>"))
                        localMask = "<Add>";
                    else if (_fileFilters.Contains("<EXCLUDE>"))
                        localMask = "<Exclude>";
                }

                BwSyncronizeHelper bwf = null;
                ProgressEventArgs e;
                dk.valnetix.ws.DirVW _BwDir = null;

                // A folder object from the caller saves one server call; either way the file
                // listing below is fetched by Directoryid.
                if (BwDirSet == null)
                    _BwDir = _valnetix.GetDirectory(ProjectNumber, Directoryid);
                else
                    _BwDir = BwDirSet;

                if (_BwDir != null)
                {
                    // Stage notice for listeners before the listing call.
                    ProgressCompletedEventArgs pe1 = new ProgressCompletedEventArgs("", "Connecting Valnetix", "", "Receiving data from Valnetix", null);

                    OnProgressCompletedChange(pe1);

                    string errors = "";
                    dk.valnetix.ws.FileVW[] bwFiles1 = _valnetix.GetFilesFromDirectory(ProjectNumber, Directoryid, false, ref errors);

                    List<dk.valnetix.ws.FileVW> bwFiles = new List<dk.valnetix.ws.FileVW>();

                    // Copies the listing into a list that New_GetFilesForAction can rewrite,
                    // counting each file into the server totals. Cancellation returns an empty
                    // string without further events.
                    foreach (dk.valnetix.ws.FileVW f in bwFiles1)
                    {
                        if (bw.CancellationPending)
                        return "";

                        TotalBWFilesScanned++;
                        TotalBWFilescannedSize += f.size;
                        bwFiles.Add(f);
                    }

                    DirectoryInfo LocalFol = new DirectoryInfo(LocalFolder);
                    // When the local folder is missing nothing else happens for this server folder
                    // and the method returns an empty string.
                    if (LocalFol.Exists)
                    {
                        List<FileInfo> onlyLocalFiles = new List<FileInfo>();
                        List<dk.valnetix.ws.FileVW> onlyInBwfiles = new List<dk.valnetix.ws.FileVW>();
                        // After this call bwFiles holds only server files whose names have no
                        // local counterpart, onlyLocalFiles holds local files absent from the
                        // server, and onlyInBwfiles holds the server entries whose names exist on
                        // both sides. Local files dropped by the name rules or the mask are in
                        // none of the lists.
                        New_GetFilesForAction(ref bwFiles, LocalFolder, ref onlyLocalFiles, ref onlyInBwfiles, bw, _fileFilters);

                        // One counter spans all three passes, so the percentage rises once from 0
                        // to 100. Example: 2 server-only, 3 local-only and 5 shared files give
                        // maxChk 10; the third shared file is chk 8 and reports 100 / 10 * 8 = 80.
                        // Skipped files still advance chk, and with all lists empty no pass body
                        // runs, so the division is not reached with 0.
                        int maxChk =
                            bwFiles.Count + onlyLocalFiles.Count + onlyInBwfiles.Count;

                        int chk = 0;

                        foreach (dk.valnetix.ws.FileVW FileOB in bwFiles)
                        {
                            chk++;

                            if (bw.CancellationPending)
                                return "";

                            // ------------------- Download Part ---------------
                            if (ActionType == 2 || ActionType == 3)
                            {
                                // Skip          
                            }
                            else
                            {
                                // Bws Files
                                if (FileOB.name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) ||
                                    FileOB.name.LastIndexOf("[Bws-") != -1)
                                {
                                    continue;
                                }

                                if (FileOB.name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    continue;
                                }

                                // Mask test: in <Exclude> mode a matching name is skipped, in
                                // <Add> mode a non-matching name is skipped; in <None> mode
                                // neither test runs.
                                if (localMask == "<Exclude>")
                                {
                                    if (IsPatternInString(_fileFilters, FileOB.name, FileOB.type))
                                        continue;
                                }
                                if (localMask == "<Add>")
                                {
                                    if (!IsPatternInString(_fileFilters, FileOB.name, FileOB.type))
                                        continue;
                                }

                                bwf = new BwSyncronizeHelper();

                                bwf.Projectnumber = ProjectNumber;
                                bwf.Foldername = _BwDir.title;
                                bwf.Folderid = Directoryid;
                                bwf.FileName = FileOB.name;
                                bwf.FileType = FileOB.type;
                                bwf.Fileid = FileOB.id;
                                bwf.BWversion = FileOB.version;
                                bwf.BWFolderPath = BwPath;
                                bwf.BWsize = FileOB.size;
                                bwf.LocalFolderPath = LocalFolder;
                                bwf.BindingType = "Download";

                                // The steps below read the modification time from metadata, so a
                                // file without it is reported with an error result and skipped.
                                if (FileOB.metadata == null)
                                {
                                    double pt = (100.0 / maxChk) * chk;

                                    e = new ProgressEventArgs((int)pt, chk, maxChk, "", LocalFolder, 0,
                                        bwf, "Download");

                                    OnProgressChange(e);

                                    ProgressCompletedEventArgs pe = new ProgressCompletedEventArgs("", null, "Completed.",
                                        "Error, No Metadata.", null);

                                    OnProgressCompletedChange(pe);

                                    continue;
                                }

                                if (FileOB.metadata.@ref != null)
                                    bwf.BWref1 = FileOB.metadata.@ref;
                                if (FileOB.metadata.revName != null)
                                    bwf.BWRevisionName = FileOB.metadata.revName;
                                if (FileOB.metadata.revDate != null)
                                    bwf.BWRevisionDate = FileOB.metadata.revDate;

                                dk.valnetix.ws.MetadataVW hereMeta = FileOB.metadata;
                                // The server time converted to local time is what the downloaded
                                // file is stamped with when _keepBWDateTime is set; bwf keeps the
                                // value as received.
                                System.DateTime BwSavetime = hereMeta.mdate.ToLocalTime();

                                bwf.BWcreated = hereMeta.mdate;

                                double prt = (100.0 / maxChk) * chk;

                                e = new ProgressEventArgs((int)prt, chk, maxChk, "", LocalFolder, 0,
                                bwf, "Download");

                                OnProgressChange(e);

                                string DowLoadStatus = "";

                                // PreviousFiles keys are ProjectNumber, a hyphen and the full
                                // local path, for example P7-C:\Work\a.pdf. A file recorded there
                                // that is now missing locally is not fetched again and gets the
                                // status NotExistsAnymore.
                                if (PreviousFiles.ContainsKey(ProjectNumber + "-" + LocalFolder + "\\" + FileOB.name))
                                {
                                    if (!File.Exists(LocalFolder + "\\" + FileOB.name))
                                        DowLoadStatus = "NotExistsAnymore";
                                }

                                // A positive MaxFileSize caps the size, and 0 or less turns the
                                // cap off. This check runs second, so FileTooLong replaces
                                // NotExistsAnymore when both apply.
                                if (MaxFileSize > 0)
                                {
                                    if (FileOB.size > MaxFileSize)
                                        DowLoadStatus = "FileTooLong";
                                }

                                // The download runs only when neither check set a status;
                                // New_DownloadFile then writes OK., Confirmed, Not Allowed. or an
                                // error text into DowLoadStatus.
                                if (DowLoadStatus == "")
                                    New_DownloadFile(ProjectNumber, Directoryid, FileOB.id, BwSavetime, LocalFolder, ref DowLoadStatus,
                                        LocalFolder, _localBackups, _hideBackupFiles, _keepBWDateTime, ActionType);

                                // A Download Result event follows only when the status is OK. and
                                // the file is now on disk; the local date and size are sent as
                                // DateTime.MinValue and 0 rather than read back.
                                if (DowLoadStatus == "OK.")
                                {
                                    FileInfo exl = new FileInfo(LocalFolder + "\\" + FileOB.name);
                                    if (exl.Exists)
                                    {
                                            bwf.LocalFileDate = DateTime.MinValue;
                                            bwf.LocalFileSize = 0;

                                            e = new ProgressEventArgs((int)prt, chk, maxChk, "", LocalFolder, 0,
                                bwf, "Download Result");

                                            OnProgressChange(e);
                                    }
                                }

                                // Each server-only file that gets past the name and mask tests
                                // ends with exactly one prgCmp result carrying its status.
                                ProgressCompletedEventArgs pecc = new ProgressCompletedEventArgs("", null, "Completed.", DowLoadStatus, null);

                                OnProgressCompletedChange(pecc);
                            }
                        }
                        // ------------------- Upload Part ---------------
                        foreach (FileInfo UpFile in onlyLocalFiles)
                        {
                            chk++;

                            if (bw.CancellationPending)
                                return "";

                            if (ActionType == 4 || ActionType == 5)
                            {
                                // Skip                    
                            }
                            else
                            {
                                // Bws files
                                if (UpFile.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) || 
                                    UpFile.Name.LastIndexOf("[Bws-") != -1)
                                {
                                    continue;
                                }

                                if (UpFile.Name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    continue;
                                }

                                if (localMask == "<Exclude>")
                                {
                                    if (IsPatternInString(_fileFilters, UpFile.Name, UpFile.Extension))
                                        continue;
                                }
                                if (localMask == "<Add>")
                                {
                                    if (!IsPatternInString(_fileFilters, UpFile.Name, UpFile.Extension))
                                        continue;
                                }

                                double prt = (100.0 / maxChk) * chk;

                                // Reading Length throws if the file was removed after listing; the
                                // error is sent as an Upload result and the file skipped.
                                try
                                {
                                    bwf = new BwSyncronizeHelper();

                                    bwf.Projectnumber = ProjectNumber;
                                    bwf.Foldername = _BwDir.title;
                                    bwf.Folderid = Directoryid;
                                    bwf.BWFolderPath = BwPath;
                                    bwf.FileName = UpFile.Name;
                                    bwf.FileType = FixFileExtention(UpFile.Extension);
                                    bwf.LocalFileDate = UpFile.LastWriteTime;
                                    bwf.LocalFolderPath = LocalFolder;
                                    bwf.BindingType = "Upload";

                                    string paths = UpFile.DirectoryName;

                                    bwf.LocalFileSize = UpFile.Length;
                                }
                                catch (Exception ex)
                                {
                                    e = new ProgressEventArgs((int)prt, chk, maxChk, "", LocalFolder, 0,
                                    bwf, "Upload");

                                    OnProgressChange(e);

                                    BwSyncroniceCls.ProgressCompletedEventArgs pe2 = new ProgressCompletedEventArgs("", "Upload", 
                                        "Completed.", ex.Message, bwf);

                                    OnProgressCompletedChange(pe2);

                                    continue;
                                }

                                e = new ProgressEventArgs((int)prt, chk, maxChk, "", LocalFolder, 0,
                                    bwf, "Upload");

                                OnProgressChange(e);

                                dk.valnetix.ws.MetadataVW newMetaResult = new MetadataVW();
                                dk.valnetix.ws.MetadataVW newMetaData = new MetadataVW();

                                string writeLogText = "";


                                // Unlike the download passes, this check keys PreviousFiles by the
                                // server folder path, ProjectNumber-BwPath\name. A local-only file
                                // recorded there is not uploaded and is reported as
                                // NotExistsAnymore.
                                if (PreviousFiles.ContainsKey(ProjectNumber + "-" + bwf.BWFolderPath + "\\" + bwf.FileName))
                                {
                                    writeLogText = "NotExistsAnymore";
                                }

                                if (MaxFileSize > 0)
                                {
                                    // Same size cap as for downloads, measured on the local file,
                                    // and it overrides the previous status.
                                    if (UpFile.Length > MaxFileSize)
                                        writeLogText = "FileTooLong";
                                }

                                // ConfirmedNew true tells New_UploadeFile the file is new, so it
                                // skips the server lookup for an existing copy and its lock flag.
                                if (writeLogText == "")
                                    New_UploadeFile(UpFile.FullName, ProjectNumber, Directoryid, ref writeLogText, ActionType,
                                        ref newMetaResult, DateTime.MinValue, SetMetaStatusInForce, ref newMetaData, true);

                                // 200 OK is the success text from SaveFiles. newMetaData receives
                                // a file id only when the SetMetaStatusInForce step found the
                                // uploaded file; otherwise its filesId stays 0 and the creation
                                // time falls back to now. enable ends as -1 or a non-zero id, so
                                // every 200 OK produces an Upload Result event.
                                if (writeLogText == "200 OK")
                                {
                                    int enable = -1;

                                    if (newMetaData != null)
                                    {                                        
                                        if (newMetaData.filesId == 0)
                                        {
                                            bwf.BWcreated = DateTime.Now;
                                        }
                                        else
                                        {
                                            enable = newMetaData.filesId;

                                            bwf.Fileid = newMetaData.filesId;
                                            bwf.BWcreated = newMetaData.mdate;
                                            bwf.BWsize = newMetaData.size;
                                            bwf.BWversion = newMetaData.version;
                                        }
                                    }

                                    if (enable != 0)
                                    {
                                        e = new ProgressEventArgs((int)prt, chk, maxChk, "", "", 0,
                                    bwf, "Upload Result");

                                        OnProgressChange(e);
                                    }
                                }

                                // One result per local-only file that reached this point, carrying
                                // the upload status, a refusal reason or the skip reason.
                                ProgressCompletedEventArgs pe = new ProgressCompletedEventArgs("", null, "Completed.", writeLogText, null);
                                OnProgressCompletedChange(pe);
                            }
                        }

                        // Pass over names present on both sides. Each file is taken back out of
                        // the server totals it was added to while listing, and New_Descide_Up_Down
                        // chooses upload, download or nothing. ActionType does not gate this loop;
                        // the decision method applies it.
                        foreach (dk.valnetix.ws.FileVW FileOB in onlyInBwfiles)
                        {
                            TotalBWFilesScanned--;
                            TotalBWFilescannedSize -= FileOB.size;

                            chk++;

                            if (bw.CancellationPending)
                                return "";

                            if (FileOB.name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) ||
                                FileOB.name.LastIndexOf("[Bws-") != -1)
                            {
                                continue;
                            }

                            if (FileOB.name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                            {
                                continue;
                            }

                            if (localMask == "<Exclude>")
                            {
                                if (IsPatternInString(_fileFilters, FileOB.name, FileOB.type))
                                    continue;
                            }

                            if (localMask == "<Add>")
                            {
                                if (!IsPatternInString(_fileFilters, FileOB.name, FileOB.type))
                                    continue;
                            }

                            string _ret = New_Descide_Up_Down(ProjectNumber, Directoryid, FileOB, LocalFolder, maxChk, chk, 
                                ActionType, _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime, 
                                _bwIsDomainServer, BwPath, _logFilename, SetMetaStatusInForce, PreviousFiles, ChkTimeAsEqual,
                                MaxFileSize);

                            ProgressCompletedEventArgs pe = new ProgressCompletedEventArgs("", null, "Completed.",
                                _ret, null);

                            OnProgressCompletedChange(pe);
                        }

                        onlyLocalFiles.Clear();
                        onlyInBwfiles.Clear();
                        bwFiles.Clear();

                        onlyLocalFiles = null;
                        onlyInBwfiles = null;
                        bwFiles = null;
                    }

                    bwFiles1 = null;
                    _BwDir = null;
                }
                else
                {
                    // Reached when the directory lookup gave null; this is the only non-empty
                    // return.
                    frt = "Folder on Valnetix Not Found.";
                }
            }
            catch (Exception ex)
            {
            }

            return frt;
        }

        /// <summary>
        /// Finds FileToSearchFor in one server folder by a case-insensitive name scan and copies
        /// its id, modification time, size and version into Bwf. Returns the id of the first match,
        /// or 0 when no name matches. Each call fetches the whole folder listing, and a match
        /// without metadata throws on the mdate read.
        /// </summary>
        private int GetLastUpdatetId(string ProjectNumber, int Directoryid, 
            string FileToSearchFor, ref BwSyncronizeHelper Bwf)
        {
            string errors = "";
            dk.valnetix.ws.FileVW[] FileOBS = _valnetix.GetFilesFromDirectory(ProjectNumber, Directoryid, false, 
                ref errors);

            foreach (dk.valnetix.ws.FileVW FileOB in FileOBS)
            {
                if (FileOB.name.Equals(FileToSearchFor, StringComparison.CurrentCultureIgnoreCase))
                {
                    Bwf.Fileid = FileOB.id;

                    dk.valnetix.ws.MetadataVW hereMeta = FileOB.metadata;
                    System.DateTime BwSavetime = hereMeta.mdate.ToLocalTime();
                    Bwf.BWcreated = hereMeta.mdate;
                    Bwf.BWsize = FileOB.size;
                    Bwf.BWversion = FileOB.version;

                    return FileOB.id;
                }
            }

            return 0;
        }

        /// <summary>
        /// Decides and carries out the action for one file present both locally and on the server,
        /// returning the status the caller reports. Tests run in order: an MD5 match, then equal
        /// size and minute-level time, then the action-type overrides, then the sign of _cret,
        /// where negative uploads, positive downloads and zero lets _bwIsDomainServer pick. A file
        /// locked on the server is not transferred. Returns an empty string when the local file has
        /// gone.
        /// </summary>
        private string New_Descide_Up_Down(string ProjectNumber, int Directoryid, dk.valnetix.ws.FileVW BwFile, string LocalFolder, 
            int MaxCount, int incr, int ActionType, bool _checkMD5Hash, bool _checkTime, int _localBackups, bool _hideBackupFiles, 
            bool _keepBWDateTime, bool _bwIsDomainServer, string BwPath, string _logFilename, bool SetMetaStatusInForce, 
            Dictionary<string, string> PreviousFiles, bool ChkTimeAsEqual, long MaxFileSize)
        {
            // Percent for this file's events on the caller's counter; MaxCount is at least 1
            // because the caller only calls from inside a loop over a non-empty list.
            double prt = (100.0 / MaxCount) * incr;

            BwSyncronizeHelper bwf = null;
            ProgressEventArgs e;

            string _type = "";
            if (BwFile.metadata == null)
                return "Error, No Metadata.";
            dk.valnetix.ws.MetadataVW hereMeta = BwFile.metadata;
            // Converted to local time so it compares directly with FileInfo.LastWriteTime, which
            // is local.
            System.DateTime BwSavetime = hereMeta.mdate.ToLocalTime();
            FileInfo LocalFile = new FileInfo(LocalFolder + "\\" + BwFile.name);

            if (LocalFile.Exists)
            {
                // ------ Build bwf File ------
                bwf = new BwSyncronizeHelper();

                bwf.Projectnumber = ProjectNumber;
                bwf.Folderid = Directoryid;
                bwf.FileName = BwFile.name;
                bwf.FileType = BwFile.type;
                bwf.Fileid = BwFile.id;
                bwf.BWversion = BwFile.version;
                if (BwFile.metadata.@ref != null)
                    bwf.BWref1 = BwFile.metadata.@ref;
                if (BwFile.metadata.revName != null)
                    bwf.BWRevisionName = BwFile.metadata.revName;
                if (BwFile.metadata.revDate != null)
                    bwf.BWRevisionDate = BwFile.metadata.revDate;
                bwf.BWFolderPath = BwPath;
                // The progress record takes the size from metadata, while the checks below compare
                // the local length with BwFile.size.
                bwf.BWsize = BwFile.metadata.size;
                bwf.BWcreated = BwSavetime;

                bwf.LocalFolderPath = LocalFolder;
                bwf.LocalFileDate = LocalFile.LastWriteTime;
                bwf.LocalFileSize = LocalFile.Length;

                // ------ Checks ------

                // Equals Md5 sums
                if (_checkMD5Hash)
                {
                    if (LocalFile.Length == BwFile.size)
                    {
                        MD5 md5 = new MD5();
                        string MD5find = md5.MD5Hash(LocalFile.FullName);
                        md5 = null;

                        if (MD5find.Equals(BwFile.metadata.MD5, StringComparison.CurrentCultureIgnoreCase))
                        {
                            bwf.BindingType = "MD5, Equal File";

                            e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                                bwf, "MD5, Equal File.");

                            OnProgressChange(e);

                            if (ActionType == 1 || ActionType == 3 || ActionType == 5)
                                return "Confirmed.";

                            return "Completed.";
                        }
                    }
                }

                // Date Compare
                DateTime LocalFileLastWrite = LocalFile.LastWriteTime;

                // Seconds and fractions are dropped on both sides, so 10:05:01 and 10:05:59 count
                // as the same time and only a differing minute shows up.
                DateTime localDate = new DateTime(LocalFileLastWrite.Year, LocalFileLastWrite.Month,
                    LocalFileLastWrite.Day, LocalFileLastWrite.Hour, LocalFileLastWrite.Minute, 0);

                DateTime bwTime = new DateTime(BwSavetime.Year, BwSavetime.Month,
                    BwSavetime.Day, BwSavetime.Hour, BwSavetime.Minute, 0);

                // _cret is the server time compared with the local time: positive when the server
                // copy is newer, negative when the local copy is newer, 0 when the minutes agree.
                // It stays 0 when neither time option is on. Example: server 10:05 and local 10:03
                // give a positive value and, with no overrides, a download.
                int _cret = 0;

                if (_checkTime)
                    _cret = New_CompareFileDates(bwTime, localDate);

                // With ChkTimeAsEqual and equal sizes the time comparison runs even when
                // _checkTime is off, and equal minutes end the file as unchanged. When the minutes
                // differ, that computed _cret carries on into the decision below.
                if (ChkTimeAsEqual)
                {
                    if (LocalFile.Length == BwFile.size)
                    {
                        _cret = New_CompareFileDates(bwTime, localDate);
                        if (_cret == 0)
                        {
                            bwf.BindingType = "Time And Size, Equal File";

                            e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                            bwf, "Time And Size, Equal File.");

                            OnProgressChange(e);

                            if (ActionType == 1 || ActionType == 3 || ActionType == 5)
                                return "Confirmed.";

                            return "Completed.";
                        }
                    }
                }

                // Check Only Upload
                if (ActionType == 2 || ActionType == 3)
                {
                    // Forced Upload
                    if (_checkTime)
                    {
                        // Valnetix is newest or Same Date.
                        if (_cret == 0 || _cret > 0)
                        {
                            if (_bwIsDomainServer)
                            {
                                bwf.BindingType = "Upload";

                                e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                                bwf, "Upload");

                                OnProgressChange(e);

                                if (ActionType == 2)
                                    return "BW is Domain.";

                                return "Confirmed - BW is Domain.";
                            }

                            _cret = -1;
                        }
                    }
                    else
                    {
                        _cret = -1;
                    }
                }

                // Check Only Download
                if (ActionType == 4 || ActionType == 5)
                {
                    if (_checkTime)
                    {
                        if (_cret < 0 || _cret == 0)
                        {
                            if (_bwIsDomainServer == false)
                            {
                                bwf.BindingType = "Download";

                                e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                                bwf, "Download");

                                OnProgressChange(e);

                                if (ActionType == 4)
                                    return "Local is Domain.";

                                return "Confirmed - Local is Domain.";
                            }

                            _cret = 1;
                        }
                    }
                    else
                    {
                        _cret = 1;
                    }
                }

                // Local copy newer: upload unless the server copy is locked. The server's own
                // metadata goes in as metaData, so New_UploadeFile skips its lookup whenever that
                // metadata carries a non-zero filesId.
                if (_cret < 0)
                {
                    // Upload
                    if (BwFile.locked == false)
                    {
                        bwf.BindingType = "Upload";

                        e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                        bwf, "Upload");

                        OnProgressChange(e);

                        MetadataVW newMetaData = new MetadataVW();

                        dk.valnetix.ws.MetadataVW newMetaResult = BwFile.metadata;

                        New_UploadeFile(LocalFile.FullName, ProjectNumber, Directoryid,
                            ref _type, ActionType, ref newMetaResult, hereMeta.mdate.ToLocalTime(), SetMetaStatusInForce,
                            ref newMetaData, false);

                        return _type;
                    }
                    else
                    {
                        // A locked server file is left alone; types 1, 3 and 5 report Confirmed.
                        // and the others Rejected.
                        bwf.BindingType = "BW Lock";

                        e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                        bwf, "Upload - BW Lock.");

                        OnProgressChange(e);

                        if (ActionType == 1 || ActionType == 3 || ActionType == 5)
                            return "Confirmed.";

                        return "Rejected.";
                    }
                }

                // Same minute, or no time check at all: _bwIsDomainServer picks the winner, a
                // download when it is set and an upload when it is not, each blocked by a server
                // lock.
                if (_cret == 0)
                {
                    if (_bwIsDomainServer)
                    {
                        if (BwFile.locked == false)
                        {
                            bwf.BindingType = "Download";

                            e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                            bwf, "Download");

                            OnProgressChange(e);

                            string DowLoadStatus = "";

                            // Same PreviousFiles key and size cap as the download pass in
                            // DoSynkFoldersNew.
                            if (PreviousFiles.ContainsKey(ProjectNumber + "-" + LocalFolder + "\\" + BwFile.name))
                            {
                                if (!File.Exists(LocalFolder + "\\" + BwFile.name))
                                    DowLoadStatus = "NotExistsAnymore";
                            }

                            if (MaxFileSize > 0)
                            {
                                if (BwFile.size > MaxFileSize)
                                    DowLoadStatus = "FileTooLong";
                            }

                            if (DowLoadStatus == "")
                                New_DownloadFile(ProjectNumber, Directoryid, BwFile.id, BwSavetime, LocalFolder,
                                    ref DowLoadStatus, LocalFolder, _localBackups, _hideBackupFiles, _keepBWDateTime,
                                    ActionType);

                            return DowLoadStatus;
                        }
                        else
                        {
                            bwf.BindingType = "BW Lock";

                            e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                            bwf, "Download - BW Lock.");

                            OnProgressChange(e);

                            if (ActionType == 1 || ActionType == 3 || ActionType == 5)
                                return "Confirmed.";

                            return "Rejected.";
                        }
                    }
                    else
                    {
                        // Additional Check if File is Locked.
                        if (BwFile.locked == false)
                        {
                            bwf.BindingType = "Upload";

                            e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                            bwf, "Upload");

                            OnProgressChange(e);

                            MetadataVW newMetaData = new MetadataVW();

                            dk.valnetix.ws.MetadataVW newMetaResult = BwFile.metadata;

                            New_UploadeFile(LocalFile.FullName, ProjectNumber, Directoryid,
                                ref _type, ActionType, ref newMetaResult, hereMeta.mdate.ToLocalTime(),
                                SetMetaStatusInForce, ref newMetaData, false);

                            return _type;
                        }
                        else
                        {
                            bwf.BindingType = "BW Lock";

                            e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                            bwf, "Upload - BW Lock.");

                            OnProgressChange(e);

                            if (ActionType == 1 || ActionType == 3 || ActionType == 5)
                                return "Confirmed.";

                            return "Rejected.";
                        }
                    }
                }

                // Server copy newer: download unless locked, with the same PreviousFiles and size
                // checks.
                if (_cret > 0)
                {
                    // Download
                    if (BwFile.locked == false)
                    {
                        bwf.BindingType = "Download";

                        e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                        bwf, "Download");

                        OnProgressChange(e);

                        string DowLoadStatus = "";

                        if (PreviousFiles.ContainsKey(ProjectNumber + "-" + LocalFolder + "\\" + BwFile.name))
                        {
                            if (!File.Exists(LocalFolder + "\\" + BwFile.name))
                                DowLoadStatus = "NotExistsAnymore";
                        }

                        if (MaxFileSize > 0)
                        {
                            if (BwFile.size > MaxFileSize)
                                DowLoadStatus = "FileTooLong";
                        }

                        if (DowLoadStatus == "")
                            New_DownloadFile(ProjectNumber, Directoryid, BwFile.id, BwSavetime, LocalFolder,
                        ref DowLoadStatus, LocalFolder, _localBackups, _hideBackupFiles, _keepBWDateTime,
                        ActionType);

                        return DowLoadStatus;
                    }
                    else
                    {
                        bwf.BindingType = "BW Lock";

                        e = new ProgressEventArgs((int)prt, incr, MaxCount, "", LocalFolder, 0,
                        bwf, "Download - BW Lock.");

                        OnProgressChange(e);

                        if (ActionType == 1 || ActionType == 3 || ActionType == 5)
                            return "Confirmed.";

                        return "Rejected.";
                    }
                }
            }

            // Every branch above returns while the local file exists, so this line is reached only
            // when it has vanished, with _type still empty.
            return _type;
        }


        /// <summary>
        /// Case-insensitive linear lookup in the restriction table. Values are expected to be
        /// ArrayLists whose first element is the command callers compare, such as Stop or Skip
        /// Files. Returns an empty ArrayList when no key matches; callers test Contains first,
        /// which uses the table's own key comparison.
        /// </summary>
        private ArrayList GetKey(Hashtable ht, string keyName)
        {
            IDictionaryEnumerator _enum = ht.GetEnumerator();
            _enum.Reset();

            while (_enum.MoveNext())
            {
                if (((string) _enum.Key).Equals(keyName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return _enum.Value as ArrayList;
                }
            }

            return new ArrayList();
        }


        /// <summary>
        /// Recursively pairs server folder ParentId, at relative path BwPath below BwInitPath, with
        /// the local folder at the same relative path below LocalTopDir. The root call syncs the
        /// top folder's files; each local subfolder then either matches a server subfolder and has
        /// its files synced, or with CreatFolders is copied up. Server subfolders missing locally
        /// are created and filled, and unstopped server subfolders are recursed into. Any exception
        /// ends the current branch silently.
        /// </summary>
        public void New_EnumBwFolders(string ProjectNumber, int ParentId, int ParentIdCount, string BwInitPath,
            string BwPath, string LocalTopDir, bool CreatFolders, bool IncludeSubDirs, int ActionType,
            bool _checkMD5Hash, bool _checkTime, int _localBackups, bool _hideBackupFiles, bool _keepBWDateTime, 
            bool _bwIsDomainServer,
            string _logFilename, Hashtable _restrictedFiles, SortedList _fileFilters, bool _skipAllFiles, 
            bool _setMetaStatusInForce, Dictionary<string, string> PreviousFiles, bool ChkTimeAsEqual,
            System.ComponentModel.BackgroundWorker bw, long MaxFileSize)
        {
            try
            {
                ProgressEventArgs e;
                List<DirectoryInfo> LocalDirUnique = new List<DirectoryInfo>();
                List<dk.valnetix.ws.DirVW> BwFolder = new List<dk.valnetix.ws.DirVW>();
                BwSyncronizeHelper bwf = null;

                // Server path of this level with any trailing backslash removed; for example
                // BwInitPath Proj\Docs with an empty BwPath gives Proj\Docs\ and then Proj\Docs.
                // _restrictedFiles is keyed by both server and local paths, and Stop on either
                // ends this level.
                string DirCheck = BwInitPath + "\\" + BwPath;
                if (DirCheck.EndsWith("\\"))
                    DirCheck = DirCheck.Substring(0, DirCheck.Length - 1);

                if (_restrictedFiles.Contains(DirCheck))
                {
                    ArrayList datArr = GetKey(_restrictedFiles, DirCheck);

                    if ((datArr[0] as string).Equals("Stop", StringComparison.CurrentCultureIgnoreCase))
                    {
                        return;
                    }
                }

                dk.valnetix.ws.DirVW[] bwDirs = new dk.valnetix.ws.DirVW[0];

                // ParentIdCount is the child count reported by the parent listing; 0 saves the
                // subfolder request.
                if (ParentIdCount != 0)
                {
                    bwDirs = _valnetix.GetSubDirectories(ProjectNumber, ParentId);
                    foreach (dk.valnetix.ws.DirVW b in bwDirs)
                    {
                        if (bw.CancellationPending)
                        return;

                        BwFolder.Add(b);
                    }
                }

                bwDirs = null;

                string LocalPath = LocalTopDir + "\\" + BwPath;
                if (LocalPath.EndsWith("\\"))
                    LocalPath = LocalPath.Substring(0, LocalPath.Length - 1);

                if (_restrictedFiles.Contains(LocalPath))
                {
                    ArrayList datArr = GetKey(_restrictedFiles, LocalPath);
                    if ((datArr[0] as string).Equals("Stop", StringComparison.CurrentCultureIgnoreCase))
                    {
                        return;
                    }
                }

                // At the root the local folder is LocalTopDir itself.
                DirectoryInfo dif = new DirectoryInfo(LocalTopDir + "\\" + BwPath);

                if (BwPath == "")
                    dif = new DirectoryInfo(LocalTopDir);

                if (dif.Exists)
                {
                    // Only the root call syncs its own folder's files, because at deeper levels
                    // the parent's loop already did. _skipAllFiles or a Skip Files entry on the
                    // server or local path turns file syncing off while folder handling continues.
                    if (BwPath == "")
                    {
                        bool doit = true;
                        if (DirCheck.EndsWith("\\"))
                            DirCheck = DirCheck.Substring(0, DirCheck.Length - 1);

                        if (_skipAllFiles)
                            doit = false;

                        if (_restrictedFiles.Contains(DirCheck))
                        {
                            ArrayList datArr = GetKey(_restrictedFiles, DirCheck);

                            if ((datArr[0] as string).Equals("Skip Files", StringComparison.CurrentCultureIgnoreCase))
                                doit = false;
                        }

                        if (LocalPath.EndsWith("\\"))
                            LocalPath = LocalPath.Substring(0, LocalPath.Length - 1);

                        if (_restrictedFiles.Contains(LocalPath))
                        {
                            ArrayList datArr = GetKey(_restrictedFiles, LocalPath);

                            if ((datArr[0] as string).Equals("Skip Files", StringComparison.CurrentCultureIgnoreCase))
                                doit = false;
                        }

                        if (doit)
                            DoSynkFoldersNew(ProjectNumber, ParentId, null, LocalTopDir, ActionType, _checkMD5Hash, _checkTime,
                                _localBackups, _hideBackupFiles, _keepBWDateTime, _bwIsDomainServer, _logFilename, _fileFilters, BwInitPath,
                                _setMetaStatusInForce, PreviousFiles, ChkTimeAsEqual, bw, MaxFileSize);
                    }

                    // Server subfolders indexed by lower-cased title; when titles differ only in
                    // case, the first one is the one local folders are matched to.
                    Dictionary<string, dk.valnetix.ws.DirVW> _searchFolders = new Dictionary<string, dk.valnetix.ws.DirVW>();
                    foreach (dk.valnetix.ws.DirVW s in BwFolder)
                    {
                        if (!_searchFolders.ContainsKey(s.title.ToLower()))
                            _searchFolders.Add(s.title.ToLower(), s);
                    }

                    // Without IncludeSubDirs neither subfolder pass runs.
                    if (IncludeSubDirs)
                    {
                        DirectoryInfo[] dirs = dif.GetDirectories();

                        foreach (DirectoryInfo folder in dirs)
                        {
                            if (bw.CancellationPending)
                                return;

                            // A restriction entry whose lookup or cast throws is reported as an
                            // Existing Local Folder. result with the exception text, and the
                            // folder is skipped.
                            try
                            {
                                if (_restrictedFiles.Contains(folder.FullName))
                                {
                                    ArrayList datArr = GetKey(_restrictedFiles, folder.FullName);
                                    if ((datArr[0] as string).Equals("Stop", StringComparison.CurrentCultureIgnoreCase))
                                        continue;
                                }
                            }
                            catch (Exception ex)
                            {
                                bwf = new BwSyncronizeHelper();
                                bwf.LocalFolderPath = dif.FullName + "\\" + folder.Name;
                                bwf.Projectnumber = ProjectNumber;
                                bwf.BWFolderPath = DirCheck + "\\" + folder.Name;
                                bwf.Folderid = 0;

                                e = new ProgressEventArgs(0, 0, 0, "", dif.FullName + "\\" + folder.Name,
                                    FoldersScanned, bwf, "Existing Local Folder.");

                                OnProgressChange(e);

                                ProgressCompletedEventArgs pe = new ProgressCompletedEventArgs("",
                                    "Existing Local Folder.", "Completed.", ex.Message, bwf);

                                OnProgressCompletedChange(pe);

                                continue;
                            }

                            FoldersScanned++;

                            bool Continue = false;

                            dk.valnetix.ws.DirVW fir = null;
                            // Local subfolder matched to a server subfolder by lower-cased name.
                            _searchFolders.TryGetValue(folder.Name.ToLower(), out fir);

                            if (fir != null)
                            {
                                // Server path of the matched pair; Stop on it means the pair is
                                // neither synced nor created on the server.
                                string DirCheck2 = BwInitPath + "\\" + BwPath + "\\" + fir.title;
                                if (BwPath == "")
                                    DirCheck2 = BwInitPath + "\\" + fir.title;

                                if (_restrictedFiles.Contains(DirCheck2))
                                {
                                    ArrayList datArr = GetKey(_restrictedFiles, DirCheck2);
                                    if ((datArr[0] as string).Equals("Stop", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        Continue = true;
                                        continue;
                                    }
                                }

                                if (fir.title.Equals(folder.Name, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    bwf = new BwSyncronizeHelper();

                                    bwf.Projectnumber = ProjectNumber;
                                    bwf.LocalFolderPath = folder.FullName;
                                    // With an empty BwPath the concatenation contains a doubled
                                    // backslash, which Replace collapses: Proj, a backslash, the
                                    // empty path, a backslash and Sub becomes Proj\Sub.
                                    bwf.BWFolderPath = (BwInitPath + "\\" + BwPath + "\\" + fir.title).Replace("\\\\", "\\");
                                    bwf.Folderid = fir.id;

                                    e = new ProgressEventArgs(0, 0, 0, "", folder.FullName, FoldersScanned, bwf, "Equal Folders.");

                                    OnProgressChange(e);

                                    ProgressCompletedEventArgs pe = null;

                                    // Types 0, 2 and 4 report an empty outcome, types 1, 3 and 5
                                    // report Confirmed.
                                    if (ActionType == 0 || ActionType == 2 || ActionType == 4)
                                    {
                                        pe = new ProgressCompletedEventArgs("",
                                            "Equal Folders.", "Completed.", "", null);
                                    }
                                    else
                                    {
                                        pe = new ProgressCompletedEventArgs("",
                                            "Equal Folders.", "Completed.", "Confirmed", null);
                                    }

                                    OnProgressCompletedChange(pe);

                                    // Marks the local folder as matched so the creation step below
                                    // leaves it alone.
                                    Continue = true;


                                    bool doit = true;

                                    if (_skipAllFiles)
                                        doit = false;

                                    if (_restrictedFiles.Contains(DirCheck2))
                                    {
                                        ArrayList datArr = GetKey(_restrictedFiles, DirCheck2);
                                        if ((datArr[0] as string).Equals("Skip Files", StringComparison.CurrentCultureIgnoreCase))
                                            doit = false;
                                    }

                                    if (_restrictedFiles.Contains(folder.FullName))
                                    {
                                        ArrayList datArr = GetKey(_restrictedFiles, folder.FullName);
                                        if ((datArr[0] as string).Equals("Skip Files", StringComparison.CurrentCultureIgnoreCase))
                                            doit = false;
                                    }

                                    // Syncs the matched pair's files, passing the known server
                                    // folder so no lookup is needed.
                                    if (doit)
                                        DoSynkFoldersNew(ProjectNumber, fir.id, fir, folder.FullName, ActionType,
                                            _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime,
                                            _bwIsDomainServer, _logFilename, _fileFilters,
                                            (BwInitPath + "\\" + BwPath + "\\" + fir.title).Replace("\\\\", "\\"), _setMetaStatusInForce,
                                            PreviousFiles, ChkTimeAsEqual, bw, MaxFileSize);
                                }
                            }


                            // A local folder with no server match is created on the server,
                            // together with its contents, unless the action type is 4 or 5, which
                            // are download-only.
                            if (CreatFolders)
                            {
                                if (Continue == false)
                                {
                                    if (ActionType != 4 && ActionType != 5)
                                    {
                                        // At the root the server parent path is BwInitPath alone,
                                        // deeper it is BwInitPath\BwPath; the new server folder
                                        // goes under ParentId.
                                        if (BwPath == "")
                                            New_loopLocalfolders(folder.FullName, folder.Name, ProjectNumber, ParentId,
                                                _logFilename, bw, ActionType, _restrictedFiles, _fileFilters,
                                                BwInitPath, _skipAllFiles, _setMetaStatusInForce, PreviousFiles);
                                        else
                                            New_loopLocalfolders(folder.FullName, folder.Name, ProjectNumber, ParentId,
                                                _logFilename, bw, ActionType, _restrictedFiles, _fileFilters,
                                                BwInitPath + "\\" + BwPath, _skipAllFiles, _setMetaStatusInForce, PreviousFiles);
                                    }
                                }
                            }
                        }
                    }
                }

                // Second pass over server subfolders. It also covers matched folders, because
                // recursing into each of them is what handles their own subfolders.
                if (BwFolder.Count == 0)
                    return;

                if (IncludeSubDirs == false)
                    return;

                foreach (dk.valnetix.ws.DirVW f in BwFolder)
                {
                    if (bw.CancellationPending)
                        return;

                    // Titles that are not a single valid name component are neither created
                    // locally nor recursed into.
                    if (!IsPlainName(f.title))
                        continue;

                    string DirCheck2 = BwInitPath + "\\" + BwPath + "\\" + f.title;
                    if (BwPath == "")
                        DirCheck2 = BwInitPath + "\\" + f.title;

                    if (_restrictedFiles.Contains(DirCheck2))
                    {
                        ArrayList datArr = GetKey(_restrictedFiles, DirCheck2);

                        if ((datArr[0] as string).Equals("Stop", StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }
                    }

                    // Local path the server subfolder maps to; Stop on it skips the folder as
                    // well.
                    string DirCheck23 = LocalTopDir + "\\" + BwPath + "\\" + f.title;
                    if (BwPath == "")
                        DirCheck23 = LocalTopDir + "\\" + f.title;

                    if (_restrictedFiles.Contains(DirCheck23))
                    {
                        ArrayList datArr = GetKey(_restrictedFiles, DirCheck23);

                        if ((datArr[0] as string).Equals("Stop", StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }
                    }

                    if (CreatFolders)
                    {
                        // Upload-only types 2 and 3 never create local folders.
                        if (ActionType != 2 && ActionType != 3)
                        {
                            DirectoryInfo l = null;

                            try
                            {
                                // The DirectoryInfo constructor throws on a malformed path; the
                                // error is reported as a New Local Folder. result and the folder
                                // skipped, recursion included.
                                l = new DirectoryInfo(DirCheck23);
                            }
                            catch (Exception ex)
                            {
                                bwf = new BwSyncronizeHelper();
                                bwf.LocalFolderPath = DirCheck23;
                                bwf.Projectnumber = ProjectNumber;
                                bwf.BWFolderPath = DirCheck;
                                bwf.Folderid = 0;

                                e = new ProgressEventArgs(0, 0, 0, "", DirCheck23, FoldersScanned, bwf, "New Local Folder.");

                                OnProgressChange(e);

                                ProgressCompletedEventArgs pe = new ProgressCompletedEventArgs("", "New Local Folder.",
                                    "Completed.", ex.Message, bwf);

                                OnProgressCompletedChange(pe);

                                continue;
                            }

                            // Only server folders with no local counterpart are created and
                            // filled.
                            if (l.Exists == false)
                            {
                                FoldersScanned++;

                                bwf = new BwSyncronizeHelper();
                                bwf.LocalFolderPath = DirCheck23;
                                bwf.Projectnumber = ProjectNumber;
                                bwf.BWFolderPath = DirCheck2;
                                bwf.Folderid = f.id;

                                e = new ProgressEventArgs(0, 0, 0, "", DirCheck23, FoldersScanned, bwf, "New Local Folder.");

                                OnProgressChange(e);

                                bwf.LocalFolderPath = DirCheck23;

                                ProgressCompletedEventArgs pe = null;

                                // A folder recorded in PreviousFiles under ProjectNumber-fullpath
                                // that is now missing is treated as removed locally: it is
                                // reported as NotExistsAnymore and neither recreated nor recursed
                                // into.
                                if (PreviousFiles.ContainsKey(ProjectNumber + "-" + l.FullName))
                                {
                                    pe = new ProgressCompletedEventArgs("", "New Local Folder.",
                                        "Completed.", "NotExistsAnymore", bwf);

                                    OnProgressCompletedChange(pe);

                                    continue;
                                }

                                // Types 1 and 5 only report Confirmed.; the others create the
                                // folder, and a creation failure skips the folder and its
                                // recursion.
                                if (ActionType != 1 && ActionType != 5)
                                {
                                    try
                                    {
                                        Directory.CreateDirectory(DirCheck23);
                                    }
                                    catch (Exception ex)
                                    {
                                        pe = new ProgressCompletedEventArgs("", "New Local Folder.",
                                            "Completed.", ex.Message, bwf);

                                        OnProgressCompletedChange(pe);

                                        continue;
                                    }

                                    pe = new ProgressCompletedEventArgs("", "New Local Folder.",
                                                    "Completed.", "Created.", bwf);
                                }
                                else
                                {
                                    pe = new ProgressCompletedEventArgs("", "New Local Folder.",
                                                    "Completed.", "Confirmed.", bwf);
                                }

                                OnProgressCompletedChange(pe);

                                // Same file-skip rules as above, checked against this folder's
                                // server and local paths; when allowed, New_DoDownload fills the
                                // new folder with its server files.
                                bool doit = true;

                                if (_skipAllFiles)
                                    doit = false;

                                if (_restrictedFiles.Contains(DirCheck2))
                                {
                                    ArrayList datArr = GetKey(_restrictedFiles, DirCheck2);
                                    if ((datArr[0] as string).Equals("Skip Files", StringComparison.CurrentCultureIgnoreCase))
                                        doit = false;
                                }

                                LocalPath = LocalTopDir + "\\" + BwPath + "\\" + f.title;
                                if (BwPath == "")
                                    LocalPath = LocalTopDir + "\\" + f.title;


                                if (_restrictedFiles.Contains(LocalPath))
                                {
                                    ArrayList datArr = GetKey(_restrictedFiles, LocalPath);
                                    if ((datArr[0] as string).Equals("Skip Files", StringComparison.CurrentCultureIgnoreCase))
                                        doit = false;
                                }

                                if (doit)
                                {
                                    if (BwPath != "")
                                        New_DoDownload(ProjectNumber, f.id, LocalTopDir + "\\" + BwPath + "\\" + f.title, _localBackups, 
                                            _hideBackupFiles, _keepBWDateTime, _logFilename, bw, ActionType, _fileFilters, 
                                            BwInitPath + "\\" + BwPath + "\\" + f.title, PreviousFiles, MaxFileSize);
                                    else
                                        New_DoDownload(ProjectNumber, f.id, LocalTopDir + "\\" + f.title, _localBackups, 
                                            _hideBackupFiles, _keepBWDateTime, _logFilename, bw, ActionType, _fileFilters, 
                                            BwInitPath + "\\" + f.title, PreviousFiles, MaxFileSize);
                                }

                                l = null;
                            }
                        }
                    }

                    // Recurses with the relative path extended by this title; f.childCount lets
                    // the next level skip its subfolder request when it is 0.
                    if (BwPath != "")
                        New_EnumBwFolders(ProjectNumber, f.id, f.childCount, BwInitPath,
                        BwPath + "\\" + f.title, LocalTopDir, CreatFolders, IncludeSubDirs, ActionType,
                        _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime,
                        _bwIsDomainServer, _logFilename, _restrictedFiles, _fileFilters, _skipAllFiles, _setMetaStatusInForce,
                        PreviousFiles, ChkTimeAsEqual, bw, MaxFileSize);
                    else
                        New_EnumBwFolders(ProjectNumber, f.id, f.childCount, BwInitPath,
                        f.title, LocalTopDir, CreatFolders, IncludeSubDirs, ActionType,
                        _checkMD5Hash, _checkTime, _localBackups, _hideBackupFiles, _keepBWDateTime,
                        _bwIsDomainServer, _logFilename, _restrictedFiles, _fileFilters, _skipAllFiles, _setMetaStatusInForce,
                        PreviousFiles, ChkTimeAsEqual, bw, MaxFileSize);
                }

                LocalDirUnique.Clear();
                LocalDirUnique = null;

                BwFolder.Clear();
                BwFolder = null;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Uploads every eligible file directly inside LocalFolder to server folder Directoryid,
        /// for folders New_loopLocalfolders has just created. Files are listed and filtered by
        /// New_GetLocalFiles; each then gets an Upload event, an upload marked as new, an Upload
        /// Result on 200 OK, and a completion result.
        /// </summary>
        void New_DoUppload(string LocalFolder, string ProjectNumber, int Directoryid, 
            System.ComponentModel.BackgroundWorker bw, int ActionType, SortedList _fileFilters, 
            string BwPath, bool _setMetaStatusInForce, Dictionary<string, string> PreviousFiles)
        {
            string localMask = "<None>";

            // Check Mask
            if (_fileFilters.Count > 0)
            {
                localMask = "<Exclude>";

                if (_fileFilters.Contains("<ADD>"))
                    localMask = "<Add>";
                else if (_fileFilters.Contains("<EXCLUDE>"))
                    localMask = "<Exclude>";
            }

            Dictionary<string, long> localFilesFiltered1 = new Dictionary<string, long>();
            Dictionary<string, string> ErrorFiles2 = new Dictionary<string, string>();

            List<FileInfo> localFilesFiltered = 
                New_GetLocalFiles(LocalFolder, _fileFilters, ref localFilesFiltered1, ref ErrorFiles2);

            // With no eligible files the loop body never runs, so the percentage division is not
            // reached with maxChk 0.
            int maxChk = localFilesFiltered.Count;
            int chk = 0;

            foreach (FileInfo UpFile in localFilesFiltered)
            {
                chk++;

                if (bw.CancellationPending)
                    return;
                
                if (UpFile.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) ||
                    UpFile.Name.LastIndexOf("[Bws-") != -1)
                {
                    continue;
                }

                if (UpFile.Name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                if (localMask == "<Exclude>")
                {
                    if (IsPatternInString(_fileFilters, UpFile.Name, UpFile.Extension))
                        continue;
                }
                if (localMask == "<Add>")
                {
                    if (!IsPatternInString(_fileFilters, UpFile.Name, UpFile.Extension))
                        continue;
                }


                BwSyncronizeHelper bwf;

                bwf = new BwSyncronizeHelper();
                bwf = new BwSyncronizeHelper();

                bwf.Projectnumber = ProjectNumber;
                bwf.BWFolderPath = BwPath;
                bwf.Folderid = Directoryid;
                bwf.FileName = UpFile.Name;
                bwf.FileType = FixFileExtention(UpFile.Extension);
                bwf.LocalFileSize = UpFile.Length;
                bwf.LocalFileDate = UpFile.LastWriteTime;
                bwf.LocalFolderPath = LocalFolder;
                bwf.BindingType = "Upload";

                double prt = (100.0 / maxChk) * chk;

                ProgressEventArgs e = new ProgressEventArgs((int)prt, chk, maxChk, "", LocalFolder, 0,
                bwf, "Upload");

                OnProgressChange(e);

                string WriteLog_RetStatus = "";

                dk.valnetix.ws.MetadataVW newMetaResult = new MetadataVW();
                dk.valnetix.ws.MetadataVW newMeta = new MetadataVW();

                // newMeta goes in as the existing-metadata argument, and newMetaResult receives
                // the metadata the SetMetaStatusInForce step saved, if any.
                New_UploadeFile(UpFile.FullName, ProjectNumber, Directoryid, ref WriteLog_RetStatus, ActionType,
                    ref newMeta, DateTime.MinValue, _setMetaStatusInForce, ref newMetaResult, true);

                ProgressCompletedEventArgs pe;

                // As in DoSynkFoldersNew, enable ends as -1 or a non-zero id, so each 200 OK
                // yields an Upload Result event.
                if (WriteLog_RetStatus == "200 OK")
                {
                    int enable = -1;
                    
                    if (newMetaResult != null)
                    {
                        if (newMetaResult.filesId == 0)
                        {
                            bwf.BWcreated = DateTime.Now;
                        }
                        else
                        {
                            enable = newMetaResult.filesId;

                            bwf.Fileid = newMetaResult.filesId;
                            bwf.BWcreated = newMetaResult.mdate;
                            bwf.BWsize = newMetaResult.size;
                            bwf.BWversion = newMetaResult.version;
                        }
                    }

                    if (enable != 0)
                    {
                        e = new ProgressEventArgs((int)prt, chk, maxChk, "", "", 0,
                        bwf, "Upload Result");

                        OnProgressChange(e);
                    }
                }

                pe = new ProgressCompletedEventArgs("", null, "Completed.", WriteLog_RetStatus, null);
                OnProgressCompletedChange(pe);
            }

            localFilesFiltered.Clear();
        }

        /// <summary>
        /// Downloads the server files of folder Directoryid into LocalFolder, for local folders
        /// New_EnumBwFolders has just created. Each listed file counts into the server totals and
        /// passes the name and mask tests; unless blocked by missing metadata, PreviousFiles or the
        /// size cap, New_DownloadFile writes it. Every file that passes the tests ends with one
        /// prgCmp result.
        /// </summary>
        void New_DoDownload(string ProjectNumber, int Directoryid, string LocalFolder, int _localBackups, bool _hideBackupFiles, 
            bool _keepBWDateTime, string _logFilename, System.ComponentModel.BackgroundWorker bw, int ActionType, 
            SortedList _fileFilters, string BwPath, Dictionary<string, string> PreviousFiles, long MaxFileSize)
        {
            ProgressCompletedEventArgs pe1 = new ProgressCompletedEventArgs("", "Connecting Valnetix", "", 
                "Receiving data from Valnetix...", null);
            OnProgressCompletedChange(pe1);

            string errors = "";
            dk.valnetix.ws.FileVW[] bwFiles = _valnetix.GetFilesFromDirectory(ProjectNumber, Directoryid, false, ref errors);
            // maxChk counts every listed file, including those skipped later, so the last reported
            // percentage can end below 100.
            int maxChk = bwFiles.Length;
            int chk = 0;

            string localMask = "<None>";

            if (_fileFilters.Count > 0)
            {
                localMask = "<Exclude>";

                if (_fileFilters.Contains("<ADD>"))
                    localMask = "<Add>";
                else if (_fileFilters.Contains("<EXCLUDE>"))
                    localMask = "<Exclude>";
            }

            foreach (dk.valnetix.ws.FileVW FileOB in bwFiles)
            {
                TotalBWFilesScanned++;
                TotalBWFilescannedSize += FileOB.size;

                chk++;


                if (bw.CancellationPending)
                    return;

                // Bws Files
                if (FileOB.name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) ||
                    FileOB.name.LastIndexOf("[Bws-") != -1)
                {
                    continue;
                }

                if (FileOB.name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }

                if (localMask == "<Exclude>")
                {
                    if (IsPatternInString(_fileFilters, FileOB.name, FileOB.type))
                        continue;
                }
                if (localMask == "<Add>")
                {
                    if (!IsPatternInString(_fileFilters, FileOB.name, FileOB.type))
                        continue;
                }

                BwSyncronizeHelper bwf;

                bwf = new BwSyncronizeHelper();
                bwf.Projectnumber = ProjectNumber;
                bwf.Folderid = Directoryid;
                bwf.FileName = FileOB.name;
                bwf.FileType = FileOB.type;
                bwf.Fileid = FileOB.id;
                bwf.BWversion = FileOB.version;
                bwf.LocalFolderPath = LocalFolder;
                bwf.BindingType = "Download";
                bwf.BWFolderPath = BwPath;

                bwf.BWsize = FileOB.size;

                if (FileOB.metadata == null)
                {
                    double pt = (100.0 / maxChk) * chk;

                    ProgressEventArgs e = new ProgressEventArgs((int)pt, chk, maxChk, "", LocalFolder, 0,
                        bwf, "Download");

                    OnProgressChange(e);

                    ProgressCompletedEventArgs pe = new ProgressCompletedEventArgs("", null, "Completed.",
                        "Error, no Metadata.", null);

                    OnProgressCompletedChange(pe);

                    continue;
                }

                if (FileOB.metadata.@ref != null)
                    bwf.BWref1 = FileOB.metadata.@ref;
                if (FileOB.metadata.revName != null)
                    bwf.BWRevisionName = FileOB.metadata.revName;
                if (FileOB.metadata.revDate != null)
                    bwf.BWRevisionDate = FileOB.metadata.revDate;

                dk.valnetix.ws.MetadataVW newM = FileOB.metadata;
                System.DateTime BwSavetime = newM.mdate.ToLocalTime();

                bwf.BWcreated = newM.mdate;

                double prt = (100.0 / maxChk) * chk;

                ProgressEventArgs ee = new ProgressEventArgs((int)prt, chk, maxChk, "", LocalFolder, 0,
                bwf, "Download");

                OnProgressChange(ee);

                // DoCreated records that no local copy existed before the download, which is the
                // condition for the Download Result event; a name the FileInfo constructor rejects
                // leaves LocalFile null and DoCreated false.
                bool DoCreated = false;
                FileInfo LocalFile = null;

                try
                {
                    LocalFile = new FileInfo(LocalFolder + "\\" + FileOB.name);
                }
                catch { }

                if (LocalFile != null)
                {
                    if (LocalFile.Exists == false)
                    {
                        DoCreated = true;
                    }
                }

                string DowLoadStatus = "";

                // Same PreviousFiles key, ProjectNumber-localpath, and same size cap as in
                // DoSynkFoldersNew.
                if (PreviousFiles.ContainsKey(ProjectNumber + "-" + LocalFolder + "\\" + FileOB.name))
                {
                    if (!File.Exists(LocalFolder + "\\" + FileOB.name))
                        DowLoadStatus = "NotExistsAnymore";
                }

                if (MaxFileSize > 0)
                {
                    if (FileOB.size > MaxFileSize)
                        DowLoadStatus = "FileTooLong";
                }

                if (DowLoadStatus == "")
                    New_DownloadFile(ProjectNumber, Directoryid, FileOB.id, BwSavetime, LocalFolder, ref DowLoadStatus, 
                    LocalFolder, _localBackups, _hideBackupFiles, _keepBWDateTime, ActionType);

                if (DowLoadStatus == "OK.")
                {
                    if (DoCreated)
                    {
                        FileInfo exl = new FileInfo(LocalFolder + "\\" + FileOB.name);
                        if (exl.Exists)
                        {
                            bwf.LocalFileDate = DateTime.MinValue;
                            bwf.LocalFileSize = 0;

                            ee = new ProgressEventArgs((int)prt, chk, maxChk, "", LocalFolder, 0,
                        bwf, "Download Result");

                            OnProgressChange(ee);
                        }
                    }
                }


                ProgressCompletedEventArgs pec = new ProgressCompletedEventArgs("", null, "Completed.", DowLoadStatus, null);

                OnProgressCompletedChange(pec);
            }

            bwFiles = null;
        }

        /// <summary>
        /// Mirrors a local-only folder tree onto the server: creates server folder strName under
        /// ParentId, uploads its files with New_DoUppload, then recurses into each local subfolder
        /// with the new folder's id as parent. BwPath is the parent's server path, used for
        /// reporting and for child paths. Types 1 and 3 report Confirmed. and create nothing. A
        /// folder recorded in PreviousFiles, or one whose creation returns null, ends its branch.
        /// </summary>
        void New_loopLocalfolders(string strPath, string strName, string ProjectNumber, int ParentId, 
            string _logFilename, System.ComponentModel.BackgroundWorker bw, int ActionType, Hashtable _restrictedFiles, 
            SortedList _fileFilters, string BwPath, bool _skipAllFiles, bool _setMetaStatusInForce, 
            Dictionary<string, string> PreviousFiles)
        {
            BwSyncronizeHelper bwf = new BwSyncronizeHelper();
            bwf.LocalFolderPath = strPath;
            bwf.Projectnumber = ProjectNumber;
            bwf.BWFolderPath = BwPath + "\\" + strName;

            ProgressEventArgs e = new ProgressEventArgs(0, 0, 0, "", strPath, FoldersScanned, bwf, "New Valnetix Folder.");
            OnProgressChange(e);

            ProgressCompletedEventArgs pe;

            DirectoryInfo _dirProgram;
            // The DirectoryInfo constructor throws on a malformed path; that is reported and ends
            // the branch.
            try
            {
                _dirProgram = new DirectoryInfo(strPath);
            }
            catch (Exception ex)
            {
                pe = new ProgressCompletedEventArgs("", "New Valnetix Folder.", "Completed.", ex.Message, bwf);
                OnProgressCompletedChange(pe);

                return;
            }

            if (PreviousFiles.ContainsKey(ProjectNumber + "-" + strPath))
            {
                pe = new ProgressCompletedEventArgs("", "New Valnetix Folder.", "Completed.", "NotExistsAnymore.", bwf);
                OnProgressCompletedChange(pe);
            }
            else
            {

                dk.valnetix.ws.DirVW bsd = new dk.valnetix.ws.DirVW();
                bsd.title = strName;
                bsd.parentHierarchyNode = ParentId;

                dk.valnetix.ws.DirVW nfo = new dk.valnetix.ws.DirVW();

                // nfo starts as an empty DirVW, so under types 1 and 3 its unset id flows to
                // New_DoUppload and the child calls, where uploads only report Confirmed.
                if (ActionType != 1 && ActionType != 3)
                {
                    nfo = _valnetix.MakeFileDirectory(ProjectNumber, bsd);
                    if (nfo != null)
                    {
                        bwf.Folderid = nfo.id;

                        pe = new ProgressCompletedEventArgs("", "New Valnetix Folder.", "Completed.", "Created.", bwf);
                    }
                    else
                    {
                        pe = new ProgressCompletedEventArgs("", "New Valnetix Folder.", "Completed.",
                            "Error in creation folder.", bwf);

                        OnProgressCompletedChange(pe);

                        return;
                    }
                }
                else
                {
                    pe = new ProgressCompletedEventArgs("", "New Valnetix Folder.", "Completed.", "Confirmed.", bwf);
                }

                OnProgressCompletedChange(pe);

                // Files are uploaded first, then subfolders. Skip Files on this folder suppresses
                // its uploads but not its subfolders, and Stop on a subfolder's full path skips
                // that subfolder.
                if (_dirProgram.Exists)
                {
                    bool doit = true;

                    if (_skipAllFiles)
                        doit = false;

                    if (_restrictedFiles.Contains(_dirProgram.FullName))
                    {
                        ArrayList datArr = GetKey(_restrictedFiles, _dirProgram.FullName);

                        if ((datArr[0] as string).Equals("Skip Files", StringComparison.CurrentCultureIgnoreCase))
                            doit = false;
                    }

                    if (doit)
                        New_DoUppload(_dirProgram.FullName, ProjectNumber, nfo.id, bw, ActionType, _fileFilters, 
                            BwPath + "\\" + bsd.title, _setMetaStatusInForce, PreviousFiles);

                    foreach (DirectoryInfo dd in _dirProgram.GetDirectories())
                    {
                        if (bw.CancellationPending)
                            return;

                        if (_restrictedFiles.Contains(dd.FullName))
                        {
                            ArrayList datArr = GetKey(_restrictedFiles, dd.FullName);
                            if ((datArr[0] as string).Equals("Stop", StringComparison.CurrentCultureIgnoreCase))
                                continue;
                        }

                        FoldersScanned++;

                        New_loopLocalfolders(strPath + "\\" + dd.Name, dd.Name, ProjectNumber,
                            nfo.id, _logFilename, bw, ActionType, _restrictedFiles, _fileFilters, BwPath + "\\" + bsd.title, 
                            _skipAllFiles, _setMetaStatusInForce, PreviousFiles);
                    }
                }
            }
        }


        /// <summary>
        /// Lists the files directly inside Folder, without subfolders, counts each into the local
        /// totals, and returns those passing the name rules and the mask. Files turned away are
        /// recorded in FilteredFiles by lower-cased name with their size, which
        /// New_GetFilesForAction uses to adjust the server totals. GetFiles throws when Folder does
        /// not exist.
        /// </summary>
        private List<FileInfo> New_GetLocalFiles(string Folder, SortedList _fileFilters,
            ref Dictionary<string, long> FilteredFiles, ref Dictionary<string, string> ErrorFiles)
        {
            string localMask = "<None>";

            // Check Mask
            if (_fileFilters.Count > 0)
            {
                localMask = "<Exclude>";

                if (_fileFilters.Contains("<ADD>"))
                    localMask = "<Add>";
                else if (_fileFilters.Contains("<EXCLUDE>"))
                    localMask = "<Exclude>";
            }

            long localSize = 0;
            List<FileInfo> onlyLocalFiles = new List<FileInfo>();
            DirectoryInfo di = new DirectoryInfo(Folder);

            foreach (FileInfo lf in di.GetFiles())
            {
                // Length can throw for a file removed since listing; such exceptions are ignored
                // here.
                try
                {
                    string _ssss = lf.Directory.FullName;

                    localSize = lf.Length;
                }
                catch (Exception ex)
                {
                }

                TotalLocalFilesScanned++;
                TotalLocalFilesScannedSize += localSize;

                if (lf.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) ||
                    lf.Name.LastIndexOf("[Bws-") != -1)
                {
                    FilteredFiles.Add(lf.Name.ToLower(), localSize);
                    continue;
                }

                if (lf.Name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                {
                    FilteredFiles.Add(lf.Name.ToLower(), localSize);
                    continue;
                }

                if (localMask == "<Exclude>")
                {
                    if (IsPatternInString(_fileFilters, lf.Name, lf.Extension))
                    {
                        FilteredFiles.Add(lf.Name.ToLower(), localSize);
                        continue;
                    }
                }
                if (localMask == "<Add>")
                {
                    if (!IsPatternInString(_fileFilters, lf.Name, lf.Extension))
                    {
                        FilteredFiles.Add(lf.Name.ToLower(), localSize);
                        continue;
                    }
                }

                onlyLocalFiles.Add(lf);
            }

            return onlyLocalFiles;
        }

        /// <summary>
        /// Splits one folder's files three ways by case-insensitive name. On return BwFiles holds
        /// server files with no local namesake, LocalFiles gains local files with no server
        /// namesake, and FilesInBoth gains the server entries matched by a local file. Among server
        /// entries sharing a lower-cased name only the first is kept. On cancellation it returns
        /// early and the lists are left part-filled.
        /// </summary>
        private void New_GetFilesForAction(ref List<dk.valnetix.ws.FileVW> BwFiles, string LocalFolder, 
            ref List<FileInfo> LocalFiles, ref List<dk.valnetix.ws.FileVW> FilesInBoth, 
            System.ComponentModel.BackgroundWorker bw, SortedList _fileFilters)
        {
            Dictionary<string, long> _localFilesFiltered = new Dictionary<string, long>();
            Dictionary<string, string> ErrorFiles2 = new Dictionary<string, string>();

            List<FileInfo> localFilesFiltered =
                New_GetLocalFiles(LocalFolder, _fileFilters, ref _localFilesFiltered, ref ErrorFiles2);

            Dictionary<string, dk.valnetix.ws.FileVW> bwFilesFilter = new Dictionary<string, dk.valnetix.ws.FileVW>();

            foreach (dk.valnetix.ws.FileVW bwFile in BwFiles)
            {
                if (bw.CancellationPending)
                    return;

                try
                {
                    if (!bwFilesFilter.ContainsKey(bwFile.name.ToLower()))
                        bwFilesFilter.Add(bwFile.name.ToLower(), bwFile);
                }
                catch (Exception)
                {
                }
            }

            foreach (FileInfo localfile in localFilesFiltered)
            {
                if (bw.CancellationPending)
                    return;

                // Removing a matched entry leaves only unmatched server files in bwFilesFilter for
                // the rebuild below.
                if (bwFilesFilter.ContainsKey(localfile.Name.ToLower()))
                {
                    FilesInBoth.Add(bwFilesFilter[localfile.Name.ToLower()]);
                    bwFilesFilter.Remove(localfile.Name.ToLower());
                }
                else
                {
                    LocalFiles.Add(localfile);
                }
            }

            // BwFiles is rebuilt in place from the unmatched entries, so the caller's list changes
            // through the ref argument, in the dictionary's enumeration order.
            BwFiles.Clear();

            IDictionaryEnumerator ex = (IDictionaryEnumerator)bwFilesFilter.GetEnumerator();
            ex.Reset();
            while (ex.MoveNext())
            {
                if (bw.CancellationPending)
                    return;

                dk.valnetix.ws.FileVW bwf = ex.Value as dk.valnetix.ws.FileVW;

                BwFiles.Add(bwf);

                long _BwSize = 0;
                // A server-only file whose lower-cased name matches a local file dropped by the
                // filters is taken out of the server totals by that local file's size. Example:
                // server report.pdf and a filtered local report.pdf of 2048 bytes lower the count
                // by 1 and the size total by 2048. A recorded size of 0 leaves the totals alone.
                _localFilesFiltered.TryGetValue(bwf.name.ToLower(), out _BwSize);
                if (_BwSize > 0)
                {
                    TotalBWFilesScanned--;
                    TotalBWFilescannedSize -= _BwSize;
                }
            }

            _localFilesFiltered.Clear();
            localFilesFiltered.Clear();
            bwFilesFilter.Clear();
        }

        /// <summary>
        /// Returns LocalFile.CompareTo(BwTime): negative when the first argument is earlier, 0 when
        /// equal, positive when later. Callers in this class pass the server time first. The
        /// comparison ignores DateTime.Kind, so both values must already be in the same zone.
        /// </summary>
        public static int New_CompareFileDates(System.DateTime LocalFile, System.DateTime BwTime)
        {
            int _retDat = 0;

            try
            {
                _retDat = LocalFile.CompareTo(BwTime);
            }
            catch (ArgumentException ex)
            {
            }

            return _retDat;
        }

        /// <summary>
        /// Writes one server file into Folder and returns its full path, or an empty string when
        /// nothing was written; the outcome goes to DowLoadStatus. Types 1 and 5 only report
        /// Confirmed, and 2 and 3 report Not Allowed. Otherwise the file is fetched, its name
        /// checked, backups made when Backups is positive, the bytes written over any existing
        /// copy, and the time stamped when KeepBWDateTime is set.
        /// </summary>
        public string New_DownloadFile(string ProjectNumber, int FolderId, int fileid,
            System.DateTime UploadedTime, string Folder, ref string DowLoadStatus, string OriginalFolder, int Backups,
            bool HideBackupFiles, bool KeepBWDateTime, int ActionType)
        {
            if (ActionType == 1 || ActionType == 5)
            {
                DowLoadStatus = "Confirmed";
                return "Confirmed";
            }
            else if (ActionType == 2 || ActionType == 3)
            {
                DowLoadStatus = "Not Allowed.";
                return "Not Allowed.";
            }
            else
            {
                string _retFileName = "";
                // _stop records the last step reached and appears in the error text; for example
                // Download Error #5 means the failure came while writing the bytes.
                int _stop = -1;

                try
                {
                    _stop = 0;
                    _stop = 1;

                    // Only this call passes true, and it is the one whose dataHandler bytes are
                    // written to disk below.
                    dk.valnetix.ws.FileVW bwf = _valnetix.GetFile(ProjectNumber, fileid, true);
                    _stop = 2;

                    // A name that is not a single valid component is refused before any path is
                    // built from it.
                    if (bwf != null && !IsPlainName(bwf.name))
                    {
                        DowLoadStatus = "Invalid file name.";
                    }
                    else if (bwf != null)
                    {
                        _stop = 3;
                        BwMetods.CreateCatalog(Folder);
                        string NewFileName = Folder + "\\" + bwf.name;

                        // Backups are taken of the copy at OriginalFolder\name before it is
                        // overwritten; in the sync paths OriginalFolder is the same as Folder.
                        if (Backups > 0)
                        {
                            _stop = 4;
                            if (Directory.Exists(OriginalFolder))
                            {
                                string BackFileName1 = OriginalFolder + "\\" + bwf.name;
                                FileInfo fi1 = new FileInfo(BackFileName1);

                                BwMetods.FixFileBackups(fi1, Backups, HideBackupFiles);
                            }
                        }

                        _stop = 5;
                        System.IO.File.WriteAllBytes(NewFileName, bwf.dataHandler);
                        _stop = 6;
                        FileInfo fi = new FileInfo(NewFileName);

                        // The existence check confirms the write before the status becomes OK.
                        if (fi.Exists == false)
                        {
                            _retFileName = "";
                            DowLoadStatus = "Error.";
                        }
                        else
                        {
                            _stop = 7;
                            // The sync callers pass the server time already converted to local
                            // time.
                            if (KeepBWDateTime)
                            {
                                File.SetLastWriteTime(fi.FullName, UploadedTime);
                            }

                            _retFileName = fi.FullName;
                            DowLoadStatus = "OK.";
                        }

                        _stop = 8;
                        bwf = null;
                    }
                    else
                    {
                        DowLoadStatus = "BW No File.";
                    }
                }
                catch (Exception ex)
                {

                    DowLoadStatus = "Download Error #" + _stop.ToString() + ": " + ex.Message;
                }

                // Forces a full collection and waits for finalizers after every attempt,
                // successful or not.
                GC.Collect();
                GC.WaitForPendingFinalizers();

                return _retFileName;
            }
        }

        /// <summary>
        /// Fetches one file record without the true flag used for downloads.
        /// </summary>
        public dk.valnetix.ws.FileVW NewGetBwFile(string ProjectNumber, int FileId)
        {
            return _valnetix.GetFile(ProjectNumber, FileId, false);
        }

        /// <summary>
        /// Fetches the metadata record of one file.
        /// </summary>
        public dk.valnetix.ws.MetadataVW NewGetMetadata(string ProjectNumber, int FileId)
        {
            return _valnetix.GetMetaData(ProjectNumber, FileId);
        }

        /// <summary>
        /// Finds the server copy of fPath\fName in folder DirId by a project-wide name search, then
        /// one GetFileDirectory call per hit until a hit's folder matches. When found, its
        /// metadata, lock flag and local-time modification time go to metaData and BwSavetime even
        /// if the result is false. Returns true only when CheckForMd5 is set, the local file
        /// exists, sizes agree and the MD5 strings match exactly; otherwise it only fetches
        /// metadata.
        /// </summary>
        public bool New_IsFileEqual(string ProjectNumber, int DirId, string fPath, string fName, ref dk.valnetix.ws.MetadataVW metaData,
            ref System.DateTime BwSavetime, long LocalFileSize, long VersionToCheckFor, System.DateTime FileTimeToCheckFor, bool CheckForMd5)
        {
            BwWrapper.dk.valnetix.ws.FileVW fileToCompare = null;
            bool _retStatus = false;
            string LocalFlie = fPath + @"\" + fName;

            BwWrapper.dk.valnetix.ws.FileVW[] fvws = New_SearchFile(ProjectNumber, fName);
            if (fvws == null)
                return false;

            if (fvws.Length == 0)
                return false;

            foreach (BwWrapper.dk.valnetix.ws.FileVW fOb in fvws)
            {
                if (fOb == null)
                {
                    continue;
                }

                if (fOb.id == 0)
                    continue;

                // Version and time filtering applies only when the search found more than one file
                // and VersionToCheckFor is non-zero. A candidate must have that version and a
                // server minute from FileTimeToCheckFor's minute up to 5 minutes after it.
                // Example: local 10:00 accepts server 10:04 (difference -4) and rejects 10:07 (-7)
                // and 9:59 (server earlier).
                if (fvws.Length > 1)
                {
                    // Check that this file is the same as i want to find.
                    if (VersionToCheckFor != 0)
                    {
                        if (fOb.metadata.version != VersionToCheckFor)
                        {
                            continue;
                        }

                        // Ger mera än 5 minuter avviklse så skip.
                        DateTime transUploadedTime = fOb.metadata.mdate.ToLocalTime();

                        System.DateTime localDate1 = new DateTime(FileTimeToCheckFor.Year, FileTimeToCheckFor.Month,
                            FileTimeToCheckFor.Day, FileTimeToCheckFor.Hour, FileTimeToCheckFor.Minute, 0);

                        System.DateTime bwTime1 = new DateTime(transUploadedTime.Year, transUploadedTime.Month,
                            transUploadedTime.Day, transUploadedTime.Hour, transUploadedTime.Minute, 0);

                        int _retdat2 = New_CompareFileDates(bwTime1, localDate1);

                        if (_retdat2 >= 0)
                        {

                            TimeSpan fg = localDate1.Subtract(bwTime1);

                            if (fg.TotalMinutes < -5)
                                continue;
                        }
                        else
                            continue;
                    }
                }
                
                // The first remaining candidate whose folder id equals DirId is taken.
                BwWrapper.dk.valnetix.ws.DirVW dr1 = _valnetix.GetFileDirectory(fOb.id);
                if (dr1.id == DirId)
                {
                    fileToCompare = fOb;
                    break;
                }

                dr1 = null;
            }

            if (fileToCompare == null)
                return false;

            if (fileToCompare.name != null)
            {
                metaData = fileToCompare.metadata;
                BwSavetime = metaData.mdate.ToLocalTime();
                metaData.locked = fileToCompare.locked;
            }

            if (CheckForMd5)
            {
                if (fileToCompare.name != null)
                {
                    // Kontrollen av MD5 Summa

                    System.IO.FileInfo localFLength = new System.IO.FileInfo(LocalFlie);

                    if (localFLength.Exists)
                    {
                        if (localFLength.Length == fileToCompare.size)
                        {
                            // Checked MD5
                            MD5 _md5 = new MD5();
                            string _md5find = _md5.MD5Hash(LocalFlie);
                            _md5 = null;

                            if (metaData.MD5 == _md5find)
                                _retStatus = true;
                        }
                    }
                }
            }

            fvws = null;
            return _retStatus;
        }

        /// <summary>
        /// Compares a local file with server file FileId by size and then MD5. Returns false when
        /// the path is malformed or missing, when the server gives no file, metadata or hash, or
        /// when sizes or hashes differ; the hash strings must match with exact case.
        /// </summary>
        public bool New_IsFileEqual(string ProjectNumber, int DirId, string FileName, int FileId)
        {
            System.IO.FileInfo lfi = null;

            try
            {
                lfi = new System.IO.FileInfo(FileName);
            }
            catch { }

            if (lfi != null)
            {
                if (lfi.Exists == false)
                    lfi = null;
            }

            if (lfi == null)
                return false;

            bool _retStatus = false;

            BwWrapper.dk.valnetix.ws.FileVW fOb = _valnetix.GetFile(ProjectNumber, FileId, false);
            if (fOb != null)
            {
                dk.valnetix.ws.MetadataVW metaObject = fOb.metadata;
                if (metaObject == null)
                    return false;

                if (metaObject.MD5 == null)
                    return false;

                System.IO.FileInfo lfi2 = new System.IO.FileInfo(FileName);

                if (lfi2.Length == fOb.size)
                {
                    // Checked MD5
                    MD5 _md5 = new MD5();
                    string _md5find = _md5.MD5Hash(FileName);
                    _md5 = null;

                    if (metaObject.MD5 == _md5find)
                        _retStatus = true;
                }
            }

            return _retStatus;
        }

        /// <summary>
        /// Searches the whole project for files matching filename, using a template FileVW with
        /// only the name set. A failing call yields the empty array created above; otherwise the
        /// service's result is returned as given.
        /// </summary>
        public BwWrapper.dk.valnetix.ws.FileVW[] New_SearchFile(string ProjectNumber, string filename)
        {
            BwWrapper.dk.valnetix.ws.FileVW fvw = new BwWrapper.dk.valnetix.ws.FileVW();
            BwWrapper.dk.valnetix.ws.FileVW[] fvws = new BwWrapper.dk.valnetix.ws.FileVW[0];
            fvw.name = filename;
            try
            {
                fvws = _valnetix.SearchFiles(ProjectNumber, fvw);
            }
            catch { }

            return fvws;
        }

        /// <summary>
        /// Appends one line to a fixed error file under the roaming application-data folder,
        /// creating its folder through BwMetods.CreateCatalog. When that returns false a message
        /// box is shown and nothing is written. Each call opens, writes and closes the file with
        /// Encoding.Default.
        /// </summary>
        void DoWriteErrorLog(string ErrText)
        {
            // Directories
            string RoamingDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string ErorrFile = RoamingDir + @"\Valnetix\Logfiles\Errors\UploadErrors.Txt";

            bool Stat1 = BwMetods.CreateCatalog(System.IO.Path.GetDirectoryName(ErorrFile));
            if (Stat1 == false)
            {
                MessageBox.Show("Error in Creating Errors Directory..");
            }
            else
            {
                StreamWriter _wa = new StreamWriter(ErorrFile, true, Encoding.Default);

                _wa.WriteLine(ErrText);
                _wa.Flush();
                _wa.Close();
            }
        }

        /// <summary>
        /// Uploads one local file into server folder DirId and returns true once an upload was
        /// attempted, whatever its outcome, which goes to UpLoadStatus. Types 1 and 3 only report
        /// Confirmed and 4 and 5 report Not Allowed., both returning false. Before sending it
        /// refuses missing files with the status left unchanged, names over 100 characters, paths
        /// containing a backtick, apostrophe or question mark, and files locked on the server.
        /// </summary>
        public bool New_UploadeFile(string FileName, string ProjectNumber, int DirId, ref string UpLoadStatus,
            int ActionType, ref dk.valnetix.ws.MetadataVW metaData, System.DateTime BwTime, bool SetMetaStatusInForce,
            ref dk.valnetix.ws.MetadataVW PlacedMetadata, bool ConfirmedNew)
        {
            if (ActionType == 1 || ActionType == 3)
            {
                UpLoadStatus = "Confirmed";
                return false;
            }
            else if (ActionType == 4 || ActionType == 5)
            {
                UpLoadStatus = "Not Allowed.";
                return false;
            }
            else
            {
                System.IO.FileInfo LocalFileTestNew = new System.IO.FileInfo(FileName);

                if (LocalFileTestNew.Exists == false)
                    return false;

                if (LocalFileTestNew.Name.Length > 100)
                {
                    UpLoadStatus = "Filename too long: [" + LocalFileTestNew.Name.Length.ToString() +
                        " Characters] (Max 100) \nFile is Skipped";

                    return false;
                }

                if (FileName.Contains("`") || FileName.Contains("'") || FileName.Contains("?"))
                {
                    UpLoadStatus = "Invalid string in Filename: `\'? is not allowed.\nFile is Skipped";
                    return false;
                }

                // For a file not marked new whose metadata has no file id, New_IsFileEqual
                // replaces metaData with the server copy's record in DirId, bringing in the lock
                // flag checked below.
                if (ConfirmedNew == false)
                {
                    if (metaData.filesId == 0)
                        New_IsFileEqual(ProjectNumber, DirId, LocalFileTestNew.DirectoryName, LocalFileTestNew.Name, ref metaData,
                            ref BwTime, LocalFileTestNew.Length, 0, System.DateTime.Now, false);
                        
                }

                // Replaces a null ref with an empty string on the caller's metadata object itself.
                if (metaData.@ref == null)
                    metaData.@ref = "";

                if (metaData.locked)
                {
                    UpLoadStatus = "File is Locked on Valnetix.";
                    return false;
                }

                dk.valnetix.ws.MetadataVW metaDataNew = new dk.valnetix.ws.MetadataVW();

                dk.valnetix.ws.FileVW[] fs = new dk.valnetix.ws.FileVW[1];
                fs[0] = new dk.valnetix.ws.FileVW();
                fs[0].name = System.IO.Path.GetFileName(FileName);
                // type is the extension with its dot, such as .pdf, whereas the progress records
                // use FixFileExtention's form without it.
                fs[0].type = System.IO.Path.GetExtension(FileName);

                metaDataNew.locked = false;
                fs[0].metadata = metaDataNew;

                int step = 1;
                step = 3;

                try
                {
                    // The whole file is read into memory and sent in a single SaveFiles call.
                    fs[0].dataHandler = File.ReadAllBytes(FileName);

                    string _upload = "";
                    _upload = _valnetix.SaveFiles(ProjectNumber, fs, DirId);

                    // Any reply other than 200 OK is appended to the error log as tab-separated
                    // status, project, path, folder id and time.
                    if (_upload != "200 OK")
                        DoWriteErrorLog(_upload + "\t" + ProjectNumber + "\t" + FileName + "\t" + DirId.ToString() + "\t" + System.DateTime.Now.ToString());

                    step = 4;
                    UpLoadStatus = _upload;

                    if (_upload == "200 OK")
                    {
                        step = 6;
                        // With SetMetaStatusInForce the uploaded file's metadata is looked up, by
                        // file id when known or else by name through New_IsFileEqual with version
                        // 1 as the tie-breaker when several files share the name. It is then saved
                        // back with completionRate 3 and handed to the caller through
                        // PlacedMetadata. A lookup without a file id leaves PlacedMetadata
                        // unchanged.
                        if (SetMetaStatusInForce)
                        {
                            dk.valnetix.ws.MetadataVW metaNew = new dk.valnetix.ws.MetadataVW();

                            // Get a equal file with a version 1;
                            if (metaData.filesId == 0)
                            {
                                bool isEqual = New_IsFileEqual(ProjectNumber, DirId, LocalFileTestNew.DirectoryName, LocalFileTestNew.Name, ref metaNew, ref BwTime,
                                    LocalFileTestNew.Length, 1, System.DateTime.Now, false);
                            }
                            else
                            {
                                metaNew = _valnetix.GetMetaData(ProjectNumber, metaData.filesId);
                            }

                            step = 7;
                            if (metaNew != null)
                            {
                                if (metaNew.filesId != 0)
                                {
                                    metaNew.completionRate = 3;
                                    _valnetix.SetMetaData(metaNew);

                                    PlacedMetadata = metaNew;
                                }
                            }

                            metaNew = null;
                        }
                    }

                    step = 8;
                }
                catch (Exception ex)
                {
                    // step names the stage that failed: 3 covers reading, sending and error
                    // logging, 6 the metadata lookup, 7 saving the metadata.
                    UpLoadStatus = "Upload Error# " + step.ToString() + ": " + ex.Message;
                }

                GC.Collect();
                GC.WaitForPendingFinalizers();

                return true;
            }
        }

        /// <summary>
        /// Returns the path of a cached preview image for a server file, creating it in importdir
        /// when missing, or an empty string. Cache names are ProjectNumber_Fileid_Md5_ plus an
        /// extension, so a changed hash gives a new entry. A server preview is stored as .Jpg, and
        /// .Gif and .Jpg files without one take the branches below. A .Gif entry is turned into a
        /// .Png of its first frame, whose path is returned. Errors appear in a message box.
        /// </summary>
        public string New_DownloadPreview(string FileName, long FileSize, System.DateTime Created, long version,
               string ProjectNumber, int Folderid, int Fileid, string importdir, string Md5)
        {
            string strFiles = "";

            try
            {
                string _toFS = ProjectNumber + "_" + Fileid.ToString() + "_" + Md5 + "_";

                string _jpgPath = importdir + @"\" + _toFS + ".Jpg";
                bool ret = false;

                // An existing .Jpg or .Png cache entry is used without any server call.
                if (File.Exists(_jpgPath))
                {
                    ret = true;
                }
                else
                {
                    _jpgPath = importdir + @"\" + _toFS + ".Png";
                    if (File.Exists(_jpgPath))
                        ret = true;
                }

                if (ret == false)
                {
                    BwWrapper.dk.valnetix.ws.FileVW _img = _valnetix.GetFileWithPreview(ProjectNumber, Fileid, false, 2);
                    if (_img != null)
                    {
                        if (_img.previewHandler != null)
                        {
                            // The preview bytes are written under the .Jpg cache name only when no
                            // such file exists yet.
                            _jpgPath = importdir + @"\" + _toFS + ".Jpg";
                            if (File.Exists(_jpgPath) == false)
                            {
                                File.WriteAllBytes(_jpgPath, _img.previewHandler);
                            }
                        }
                        else
                        {
                            // Can be a Gif
                            if (FileName.EndsWith(".Gif", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Need to download the file.
                                string _errds = "";
                                string DownPath2 = New_DownloadFile(ProjectNumber, Folderid, Fileid, Created, importdir, ref _errds, "", 0, false, false, 1);

                                FileInfo _toConv2 = new FileInfo(DownPath2);
                                if (_toConv2.Exists)
                                {
                                    _jpgPath = importdir + @"\" + _toFS + ".Gif";
                                    _toConv2.CopyTo(_jpgPath, true);
                                    _toConv2.Delete();
                                }
                            }


                            if (FileName.EndsWith(".Jpg", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // Need to download the file.
                                string _errds = "";
                                string DownPath2 = New_DownloadFile(ProjectNumber, Folderid, Fileid, Created, importdir, ref _errds, "", 0, false, false, 1);

                                if (DownPath2 != "")
                                {
                                    FileInfo _toConv2 = new FileInfo(DownPath2);
                                    if (_toConv2.Exists)
                                    {
                                        // Image.FromFile keeps the file locked until disposed, so
                                        // the image is read only for its size and disposed at
                                        // once. RescaleImage just computes the target size; when
                                        // the long side exceeds 400, ReadImageFromFile draws a
                                        // scaled copy into img21, otherwise img21 stays null and
                                        // the file is copied to the cache name unchanged.
                                        System.Drawing.Image img21 = System.Drawing.Image.FromFile(_toConv2.FullName);
                                        System.Drawing.Size ImgS21 = img21.Size;
                                        img21.Dispose();
                                        img21 = null;
                                        bool _rescale21 = RescaleImage(ref img21, ref ImgS21);
                                        if (_rescale21)
                                            ReadImageFromFile(_toConv2.FullName, ImgS21, false, ref img21);

                                        _jpgPath = importdir + @"\" + _toFS + ".Jpg";

                                        if (img21 != null)
                                        {
                                            // ReadImageFromFile has released its bitmap of the
                                            // source, so the source can be deleted before the
                                            // scaled image is saved.
                                            _toConv2.Delete();
                                            img21.Save(_jpgPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                                        }
                                        else
                                        {
                                            _toConv2.CopyTo(_jpgPath, true);
                                            _toConv2.Delete();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (File.Exists(_jpgPath))
                {
                    strFiles = _jpgPath;

                    // A .Gif entry is converted once; an existing .Png beside it is returned
                    // directly.
                    if (_jpgPath.EndsWith(".Gif", StringComparison.CurrentCultureIgnoreCase))
                    {
                        strFiles = _jpgPath.Substring(0, _jpgPath.Length - 4) + ".Png";
                        if (File.Exists(strFiles) == false)
                        {
                            BwGrapichWrapper.GifDecoder gifDecoder = new GifDecoder();

                            gifDecoder.Read(_jpgPath);

                            int i = 0;

                            // Only the first frame is used; the loop ends with break after saving
                            // it.
                            while (i < gifDecoder.GetFrameCount())
                            {
                                System.Drawing.Image Img = gifDecoder.GetFrame(i);

                                System.Drawing.Image Img2 = null;

                                System.Drawing.Size ImgS1 = Img.Size;

                                // A frame with a long side over 400 is redrawn at the computed
                                // size; the public RescaleImage disposes the frame it is given, so
                                // Img is replaced by a clone of the result before saving.
                                bool _rescale1 = RescaleImage(ref Img, ref ImgS1);
                                if (_rescale1)
                                {
                                    RescaleImage(Img, ImgS1, false, ref Img2);

                                    if (Img2 != null)
                                    {
                                        Img = (System.Drawing.Image)Img2.Clone();
                                        Img2.Dispose();
                                        Img2 = null;
                                    }
                                }

                                Img.Save(strFiles, System.Drawing.Imaging.ImageFormat.Png);

                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }

            return strFiles;
        }

        /// <summary>
        /// Draws imgIn, which must be a Bitmap, onto a new canvas of ImgSize, fitted and centred by
        /// ScaleImgInWindow, and returns a copy through Img. imgIn is disposed, so callers must not
        /// use it afterwards. Any exception, such as a non-Bitmap input, leaves Img unchanged.
        /// </summary>
        public void RescaleImage(System.Drawing.Image imgIn, System.Drawing.Size ImgSize, bool Flip, ref System.Drawing.Image Img)
        {
            try
            {
                System.Drawing.Bitmap bmp1 = (System.Drawing.Bitmap)imgIn;

                System.Drawing.Size a = bmp1.Size;
                System.Drawing.Size b = ImgSize;

                System.Drawing.Size drawSize = new System.Drawing.Size(0, 0);
                System.Drawing.Point drawLocation = new System.Drawing.Point(0, 0);

                ScaleImgInWindow(a, b, ref drawSize, ref drawLocation);

                System.Drawing.Rectangle drawing = new System.Drawing.Rectangle(drawLocation, drawSize);

                System.Drawing.Bitmap bmp = new Bitmap(b.Width, b.Height);

                System.Drawing.Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(bmp1, drawing, 0, 0, a.Width, a.Height, GraphicsUnit.Pixel);

                Img = (System.Drawing.Image)bmp.Clone();

                g.Dispose();
                bmp1.Dispose();
                bmp.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Computes into ImgS a size whose longer side is 400 with the aspect ratio kept,
        /// truncating the shorter side, and returns true; sizes whose longer side is 400 or less
        /// are left alone and false is returned. Example: 800 wide by 600 high scales by 0.5 to 400
        /// by 300, and 600 wide by 800 high to 300 by 400. A square takes the width branch.
        /// </summary>
        private bool RescaleImage(ref System.Drawing.Image img, ref System.Drawing.Size ImgS)
        {
            bool _retRescale = false;

            if (ImgS.Height > ImgS.Width)
            {
                if (ImgS.Height > 400)
                {

                    double ScaleTocalculate = 400.0 / ImgS.Height;

                    double up1 = ImgS.Height;
                    double up2 = ImgS.Width;

                    up1 = up1 * ScaleTocalculate;
                    up2 = up2 * ScaleTocalculate;

                    ImgS.Height = (int)up1;
                    ImgS.Width = (int)up2;
                    _retRescale = true;
                }
            }
            else
            {
                if (ImgS.Width > 400)
                {
                    double ScaleTocalculate = 400.0 / ImgS.Width;

                    double _up1 = ImgS.Height;
                    double _up2 = ImgS.Width;

                    _up1 = _up1 * ScaleTocalculate;
                    _up2 = _up2 * ScaleTocalculate;

                    ImgS.Height = (int)_up1;
                    ImgS.Width = (int)_up2;
                    _retRescale = true;
                }
            }

            return _retRescale;
        }

        /// <summary>
        /// Loads FileName into a Bitmap and, like the public RescaleImage, draws it fitted and
        /// centred onto a new ImgSize canvas, returning a copy through Img. The source bitmap is
        /// disposed before returning, which releases the lock GDI+ holds on the file. Any exception
        /// leaves Img unchanged.
        /// </summary>
        public void ReadImageFromFile(string FileName, System.Drawing.Size ImgSize, bool Flip, ref System.Drawing.Image Img)
        {
            try
            {
                System.Drawing.Bitmap bmp1 = new System.Drawing.Bitmap(FileName);

                System.Drawing.Size a = bmp1.Size;
                System.Drawing.Size b = ImgSize;

                System.Drawing.Size drawSize = new System.Drawing.Size(0, 0);
                System.Drawing.Point drawLocation = new System.Drawing.Point(0, 0);

                ScaleImgInWindow(a, b, ref drawSize, ref drawLocation);

                System.Drawing.Rectangle drawing = new System.Drawing.Rectangle(drawLocation, drawSize);

                System.Drawing.Bitmap bmp = new Bitmap(b.Width, b.Height);

                System.Drawing.Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(bmp1, drawing, 0, 0, a.Width, a.Height, GraphicsUnit.Pixel);

                Img = (System.Drawing.Image)bmp.Clone();

                g.Dispose();
                bmp1.Dispose();
                bmp.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Fits bmpsize inside PaintOnSize without enlarging it: a bitmap wider than the area is
        /// scaled to the area's width, then one still taller is scaled to its height, both keeping
        /// the aspect ratio, and the result is centred using integer halves of the area. Example:
        /// 800 by 600 into 400 by 300 scales by 0.5 to 400 by 300 at (0, 0); 200 by 100 in the same
        /// area stays 200 by 100 at (100, 100).
        /// </summary>
        private void ScaleImgInWindow(System.Drawing.Size bmpsize, System.Drawing.Size PaintOnSize,
            ref System.Drawing.Size SizeOut, ref System.Drawing.Point LocationOut)
        {
            float c = bmpsize.Height;
            float d = bmpsize.Width;

            System.Drawing.Size s = PaintOnSize;
            float x = s.Width;
            float y = s.Height;

            float a = x / d;
            float b = y / c;

            if (d > x)
            {
                d = d * a;
                c = c * a;
            }

            a = x / d;
            b = y / c;

            if (c > y)
            {
                c = c * b;
                d = d * b;
            }

            System.Drawing.Point p1 = new System.Drawing.Point(Convert.ToInt32((s.Width / 2) - (d / 2)),
                Convert.ToInt32((s.Height / 2) - (c / 2)));

            System.Drawing.Size ss1 = new System.Drawing.Size((int)d, (int)c);

            SizeOut = ss1;
            LocationOut = p1;
        }

        /// <summary>
        /// Raises prg synchronously on the calling thread, so handlers run before the sync
        /// continues; the null check covers an event with no subscribers, and being virtual lets a
        /// subclass intercept progress.
        /// </summary>
        public virtual void OnProgressChange(ProgressEventArgs e)
        {
            if (prg != null)
            {
                prg(this, e);
            }
        }

        /// <summary>
        /// Raises prgCmp the same way, synchronously and only when it has subscribers.
        /// </summary>
        public virtual void OnProgressCompletedChange(ProgressCompletedEventArgs e)
        {
            if (prgCmp != null)
            {
                prgCmp(this, e);
            }
        }
    }
}
