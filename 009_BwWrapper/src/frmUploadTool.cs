/*
 * Keeps per-file records and moves the files between local folders and a remote service, reporting
 * progress through events as it goes. BwFileHelper is the shared record. ClsUpDownWorker reads its
 * local paths and server ids, writes back size, timestamps, ids and a pipe-separated status in
 * FileIsTreadedBy, and passes the same object to progress handlers. DoUploadFiles and
 * DoDownloadFiles log in once and share that session with a BwSyncroniceCls helper, use MD5
 * comparisons to skip unchanged files, transfer the rest and then log out; the _old variants
 * instead call BwMetods with the credentials on every file. Cancellation is polled from the
 * BackgroundWorker before each file, and CommonUtils looks up localized texts in a list of
 * BwLanguage entries.
 */
using BwWrapper.dk.valnetix.ws;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace BwWrapper
{
    /// <summary>
    /// Property bag for one file. It holds the local folder and name, the server project, folder
    /// and file ids, and the descriptive and metadata text fields. The transfer loops in
    /// ClsUpDownWorker read it and update it in place, and progress event arguments carry the same
    /// instance, so handlers see each change as it is made.
    /// </summary>
    public class BwFileHelper
    {
        /// <summary>
        /// Starts at 0 and is passed unchanged to the preview download so the server copy can be
        /// identified by version.
        /// </summary>
        private long _version = 0;
        /// <summary>
        /// Holds the default DateTime (DateTime.MinValue) until an upload fills it from the file's
        /// LastWriteTime or a caller assigns it.
        /// </summary>
        private DateTime _created = new DateTime();
        /// <summary>
        /// Related entries for this file; null until assigned, because _Xrefs starts as null.
        /// </summary>
        public List<BwFileHelper> Xrefs
        {
            get
            {
                return _Xrefs;
            }
            set
            {
                _Xrefs = value;
            }
        }
        public Int32 XrefsCount
        {
            get
            {
                return this._XrefsCount;
            }
            set
            {
                this._XrefsCount = value;
            }
        }

        public string GridInfo
        {
            get
            {
                return this._gridInfo;
            }
            set
            {
                this._gridInfo = value;
            }
        }
        /// <summary>
        /// Result record written by the transfer loops as pipe-separated fields, e.g. "Upload|200
        /// OK|project|folder|full path" or "Download|OK.|project|folder|fileid|full path"; it stays
        /// empty for entries skipped before the transfer step.
        /// </summary>
        public string FileIsTreadedBy
        {
            get
            {
                return this._fileIsTreadedBy;
            }
            set
            {
                this._fileIsTreadedBy = value;
            }
        }

        public Int32 FileHasError
        {
            get
            {
                return this._fileHasError;
            }
            set
            {
                this._fileHasError = value;
            }
        }
        /// <summary>
        /// When true, downloads treat LocalfilepathConfirmed as the target and rewrite
        /// localfilepath to it instead of copying into localfilepath.
        /// </summary>
        public bool UseConfirmedPath
        {
            get
            {
                return this._useConfirmedPath;
            }
            set
            {
                this._useConfirmedPath = value;
            }
        }

        /// <summary>
        /// Selects the download branch that compares the server copy with the file at
        /// LocalfilepathConfirmed rather than at localfilepath.
        /// </summary>
        public bool FromDragDrop
        {
            get
            {
                return this._fromDragDrop;
            }
            set
            {
                this._fromDragDrop = value;
            }
        }

        /// <summary>
        /// Directory only, without the file name; every path in the worker is formed as
        /// localfilepath + "\\" + fileName. A download may reassign it to where the file ended up,
        /// or set it to "" when there was no target.
        /// </summary>
        public string localfilepath
        {
            get
            {
                return this._localfilepath;
            }
            set
            {
                this._localfilepath = value;
            }
        }

        /// <summary>
        /// Second candidate directory for the same fileName. Downloads check it first and copy
        /// between it and localfilepath in both directions; an empty string means no such
        /// directory.
        /// </summary>
        public string LocalfilepathConfirmed
        {
            get
            {
                return this._localfilepathConfirmed;
            }
            set
            {
                this._localfilepathConfirmed = value;
            }
        }
        public bool DoubleFile
        {
            get
            {
                return this._doubleFile;
            }
            set
            {
                this._doubleFile = value;
            }
        }
        public bool MonitorChanged
        {
            get
            {
                return this._monitorChanged;
            }
            set
            {
                this._monitorChanged = value;
            }
        }
        public string projectnumber
        {
            get
            {
                return this._projectnumber;
            }
            set
            {
                this._projectnumber = value;
            }
        }
        public string projectname
        {
            get
            {
                return this._projectname;
            }
            set
            {
                this._projectname = value;
            }
        }
        public Int32 folderid
        {
            get
            {
                return this._folderid;
            }
            set
            {
                this._folderid = value;
            }
        }
        public string foldername
        {
            get
            {
                return this._foldername;
            }
            set
            {
                this._foldername = value;
            }
        }
        /// <summary>
        /// Server id of the file; -1 (the default) or 0 makes an upload treat the file as new, and
        /// -1 makes a download only reconcile local copies.
        /// </summary>
        public Int32 fileid
        {
            get
            {
                return this._fileid;
            }
            set
            {
                this._fileid = value;
            }
        }
        public string filepath
        {
            get
            {
                return this._filepath;
            }
            set
            {
                this._filepath = value;
            }
        }
        public string fileName
        {
            get
            {
                return this._fileName;
            }
            set
            {
                this._fileName = value;
            }
        }
        public string ref1
        {
            get
            {
                return this._ref1;
            }
            set
            {
                this._ref1 = value;
            }
        }
        public string ref2
        {
            get
            {
                return this._ref2;
            }
            set
            {
                this._ref2 = value;
            }
        }
        public string ref3
        {
            get
            {
                return this._ref3;
            }
            set
            {
                this._ref3 = value;
            }
        }
        public string ref4
        {
            get
            {
                return this._ref4;
            }
            set
            {
                this._ref4 = value;
            }
        }
        public string docno
        {
            get
            {
                return this._docno;
            }
            set
            {
                this._docno = value;
            }
        }
        /// <summary>
        /// Passed to the preview download; the upload loop assigns it to itself, which leaves the
        /// value as it was.
        /// </summary>
        public long version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }
        public string type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        /// <summary>
        /// Overwritten by the upload loop from FileInfo.Length and passed to the server equality
        /// check and the preview download.
        /// </summary>
        public long size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
            }
        }
        public DateTime created
        {
            get
            {
                return this._created;
            }
            set
            {
                this._created = value;
            }
        }
        public string revName
        {
            get
            {
                return this._revName;
            }
            set
            {
                this._revName = value;
            }
        }
        public string revDate
        {
            get
            {
                return this._revDate;
            }
            set
            {
                this._revDate = value;
            }
        }
        public string scale
        {
            get
            {
                return this._scale;
            }
            set
            {
                this._scale = value;
            }
        }
        public string scaleUnit
        {
            get
            {
                return this._scaleUnit;
            }
            set
            {
                this._scaleUnit = value;
            }
        }
        public bool locked
        {
            get
            {
                return this._locked;
            }
            set
            {
                this._locked = value;
            }
        }
        public string note
        {
            get
            {
                return this._note;
            }
            set
            {
                this._note = value;
            }
        }
        public Int32 completionrate
        {
            get
            {
                return this._completionrate;
            }
            set
            {
                this._completionrate = value;
            }
        }
        public string category
        {
            get
            {
                return this._category;
            }
            set
            {
                this._category = value;
            }
        }
        public string meta1
        {
            get
            {
                return this._meta1;
            }
            set
            {
                this._meta1 = value;
            }
        }
        public string meta2
        {
            get
            {
                return this._meta2;
            }
            set
            {
                this._meta2 = value;
            }
        }
        public string meta3
        {
            get
            {
                return this._meta3;
            }
            set
            {
                this._meta3 = value;
            }
        }
        public string meta4
        {
            get
            {
                return this._meta4;
            }
            set
            {
                this._meta4 = value;
            }
        }
        public string meta5
        {
            get
            {
                return this._meta5;
            }
            set
            {
                this._meta5 = value;
            }
        }
        public string meta6
        {
            get
            {
                return this._meta6;
            }
            set
            {
                this._meta6 = value;
            }
        }
        public string meta7
        {
            get
            {
                return this._meta7;
            }
            set
            {
                this._meta7 = value;
            }
        }
        public string meta8
        {
            get
            {
                return this._meta8;
            }
            set
            {
                this._meta8 = value;
            }
        }
        public string meta9
        {
            get
            {
                return this._meta9;
            }
            set
            {
                this._meta9 = value;
            }
        }
        public string meta10
        {
            get
            {
                return this._meta10;
            }
            set
            {
                this._meta10 = value;
            }
        }
        public string meta11
        {
            get
            {
                return this._meta11;
            }
            set
            {
                this._meta11 = value;
            }
        }
        public string meta12
        {
            get
            {
                return this._meta12;
            }
            set
            {
                this._meta12 = value;
            }
        }
        public string meta13
        {
            get
            {
                return this._meta13;
            }
            set
            {
                this._meta13 = value;
            }
        }
        public string meta14
        {
            get
            {
                return this._meta14;
            }
            set
            {
                this._meta14 = value;
            }
        }
        public string meta15
        {
            get
            {
                return this._meta15;
            }
            set
            {
                this._meta15 = value;
            }
        }
        public string meta16
        {
            get
            {
                return this._meta16;
            }
            set
            {
                this._meta16 = value;
            }
        }
        public string meta17
        {
            get
            {
                return this._meta17;
            }
            set
            {
                this._meta17 = value;
            }
        }
        public string meta18
        {
            get
            {
                return this._meta18;
            }
            set
            {
                this._meta18 = value;
            }
        }
        public string meta19
        {
            get
            {
                return this._meta19;
            }
            set
            {
                this._meta19 = value;
            }
        }
        public string meta20
        {
            get
            {
                return this._meta20;
            }
            set
            {
                this._meta20 = value;
            }
        }
        /// <summary>
        /// Stored hash text compared with == against MD5Hash output, so both must use the same text
        /// form. An empty string means no hash is known: uploads then fall back to the server's
        /// hash, and downloads with CheckMD5Hash skip the entry.
        /// </summary>
        public string MD5
        {
            get
            {
                return this._mD5;
            }
            set
            {
                this._mD5 = value;
            }
        }
        public int IntId
        {
            get
            {
                return this._intId;
            }
            set
            {
                this._intId = value;
            }
        }
        public string UploadedBy
        {
            get
            {
                return this._uploadedBy;
            }
            set
            {
                this._uploadedBy = value;
            }
        }
        public bool AddUserLock
        {
            get
            {
                return this._addUserLock;
            }
            set
            {
                this._addUserLock = value;
            }
        }

        /// <summary>
        /// Backing fields follow. Ids default to -1 as "unknown" and most strings to "" rather than
        /// null, so the comparisons against "" in the worker hold for untouched entries; _Xrefs and
        /// _gridInfo are the null exceptions.
        /// </summary>
        private List<BwFileHelper> _Xrefs = null;
        private Int32 _XrefsCount = 0;
        private string _gridInfo = null;
        private string _fileIsTreadedBy = "";
        private Int32 _fileHasError = 0;
        private bool _useConfirmedPath = false;
        private bool _fromDragDrop = false;
        private string _localfilepath = "";
        private string _localfilepathConfirmed = "";
        private bool _doubleFile = false;
        private bool _monitorChanged = false;
        private string _projectnumber = "";
        private string _projectname = "";
        /// <summary>
        /// -1 until a folder is chosen; passed as-is to the server calls together with
        /// projectnumber.
        /// </summary>
        private Int32 _folderid = -1;
        private string _foldername = "";
        /// <summary>
        /// The -1 default is the value the download loop tests to recognize an entry with no server
        /// file.
        /// </summary>
        private Int32 _fileid = -1;
        private string _filepath = "";
        private string _fileName = "";
        private string _ref1 = "";
        private string _ref2 = "";
        private string _ref3 = "";
        private string _ref4 = "";
        private string _docno = "";
        private string _type = "";
        private long _size = 0;
        private string _revName = "";
        private string _revDate = "";
        private string _scale = "";
        private string _scaleUnit = "";
        private bool _locked = false;
        private string _note = "";
        private Int32 _completionrate = 0;
        private string _category = "";
        private string _meta1 = "";
        private string _meta2 = "";
        private string _meta3 = "";
        private string _meta4 = "";
        private string _meta5 = "";
        private string _meta6 = "";
        private string _meta7 = "";
        private string _meta8 = "";
        private string _meta9 = "";
        private string _meta10 = "";
        private string _meta11 = "";
        private string _meta12 = "";
        private string _meta13 = "";
        private string _meta14 = "";
        private string _meta15 = "";
        private string _meta16 = "";
        private string _meta17 = "";
        private string _meta18 = "";
        private string _meta19 = "";
        private string _meta20 = "";
        private string _mD5 = "";
        /// <summary>
        /// Separate from fileid; defaults to -1 and is not read by the worker below.
        /// </summary>
        private int _intId = -1;

        private string _uploadedBy = "";
        private bool _addUserLock = false;

        /// <summary>
        /// Set on an entry that a search handler shows whatever its progress state.
        /// </summary>
        public bool DisplayInBwFileHelper { get; set; }
        /// <summary>
        /// The extension of fileName without the dot, e.g. "rvt" for "house.rvt".
        /// </summary>
        public string filetype
        {
            get
            {
                // Path.GetExtension returns only the last extension, so "archive.tar.gz" gives
                // "gz". A name with no dot gives "", and a null fileName also ends as "" through
                // the ?? fallback.
                return (Path.GetExtension(this._fileName) ?? "").TrimStart('.');
            }
            // Always derived from fileName; the setter only lets CommonCmd.CopyBwFileHelper copy
            // every property.
            set { }
        }
    }
    /// <summary>
    /// Runs the upload and download loops over a list of BwFileHelper entries and raises prg as
    /// each file is processed. Each loop takes a BackgroundWorker only to poll CancellationPending,
    /// and prgCmp is raised only through OnProgressCompletedChange.
    /// </summary>
    public class ClsUpDownWorker
    {
        // Publicly accessible events ////////////////////////////////////////////////
        public event ProgressHandler prg;
        /// <summary>
        /// Raised only by OnProgressCompletedChange; nothing in the transfer loops calls it.
        /// </summary>
        public event ProgressCompleteHandler prgCmp;

        // Delegate declarations /////////////////////////////////////////////////////
        public delegate void ProgressHandler(object sender, ProgressEventArgs e);
        public delegate void ProgressCompleteHandler(object sender, ProgressCompletedEventArgs e);

        // nested class to pass along event progress information /////////////////////
        public class ProgressEventArgs : EventArgs
        {
            /// <summary>
            /// Percentage of the list reached, computed as 100.0 / count * position and truncated,
            /// e.g. the 3rd of 4 files gives 75.
            /// </summary>
            public int prgValue = 0;
            public int prgCount = 0;
            public int maxCount = 0;
            /// <summary>
            /// Receives the preview type string returned by the preview download; uploads always
            /// pass "".
            /// </summary>
            public string previewfile = "";
            public string fullPath = "";
            /// <summary>
            /// The new BwFileHelper from the initializer is replaced by the constructor argument,
            /// so handlers get a reference to the live entry that the loop keeps modifying.
            /// </summary>
            public BwFileHelper BW_fileinfo = new BwFileHelper();
            //Constructor /////////////////////////////////////////////////////////////
            public ProgressEventArgs(int PrgValue, int PrgCount, int MaxCount, string Previewfile, string FullPath, BwFileHelper BW_Fileinfo)
            {
                prgValue = PrgValue;
                prgCount = PrgCount;
                maxCount = MaxCount;
                previewfile = Previewfile;
                fullPath = FullPath;
                BW_fileinfo = BW_Fileinfo;
            }

            // Publicly accessible event //////////////////////////////////////////////
            public event ProgressEventHandler InternalCmd;

            // Triggering Method //////////////////////////////////////////////////////
            protected virtual void OnInternalCmd(ProgressEventArgs e)
            {
                // Guards against invoking an event that has no subscribers.
                if (InternalCmd != null)
                    InternalCmd(this, e);
            }

            // Delegate declaration //////////////////////////////////////////////////
            public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
        }

        // nested class to pass along event progress information /////////////////////
        public class ProgressCompletedEventArgs : EventArgs
        {
            public string _fullPath = "";
            public string _type = "";
            public string _status = "";
            public string _information = "";
            /// <summary>
            /// As with ProgressEventArgs, the constructor replaces this placeholder with the
            /// caller's entry reference.
            /// </summary>
            public BwFileHelper _bW_fileinfo = new BwFileHelper();
            //Constructor /////////////////////////////////////////////////////////////
            public ProgressCompletedEventArgs(string FullPath, string Type, string Status, string Information, BwFileHelper BW_Fileinfo)
            {
                _fullPath = FullPath;
                _type = Type;
                _status = Status;
                _information = Information;
                _bW_fileinfo = BW_Fileinfo;
            }

            // Publicly accessible event //////////////////////////////////////////////
            public event ProgressCompletedEventHandler ProgressCompletedCmd;

            // Triggering Method //////////////////////////////////////////////////////
            protected virtual void OnProgressCompletedCmd(ProgressCompletedEventArgs e)
            {
                // Guards against invoking an event that has no subscribers.
                if (ProgressCompletedCmd != null)
                    ProgressCompletedCmd(this, e);
            }

            // Delegate declaration //////////////////////////////////////////////////
            public delegate void ProgressCompletedEventHandler(object sender, ProgressCompletedEventArgs e);
        }
        /// <summary>
        /// Uploads each entry whose local file differs from the known or server copy. Because
        /// BwFiles is passed by ref, on normal completion the caller's list is replaced by only the
        /// entries that uploaded with "200 OK" or "Equal - OK". Entries that are missing locally,
        /// unchanged or lacking server metadata are dropped from the list, as are rejected names.
        /// CheckTime is not read here.
        /// </summary>
        public void DoUploadFiles(string UserName, string Password, ref List<BwFileHelper> BwFiles, bool CheckMD5Hash, bool CheckTime, BackgroundWorker bg)
        {

            // Collects only the entries whose upload result was "200 OK" or "Equal - OK"; it
            // becomes the caller's list at the end.
            List<BwFileHelper> BwFiles_Done = new List<BwFileHelper>();

            // One logged-in session serves the whole loop; it is handed to sync through _valnetix
            // so the helper's calls run under this login.
            ValneTixBLL BW_Common = new ValneTixBLL(ValneTixBLL.EndPoint);
            string message = "";
            bool login = BW_Common.Login(UserName, Password, ref message);

            BwSyncroniceCls sync = new BwSyncroniceCls();
            sync._valnetix = BW_Common;

            // When the list is empty the loop body never runs, so the division below is never
            // reached with a zero count.
            int all_files_count = BwFiles.Count;
            int c = 0;
            foreach (BwFileHelper BW in BwFiles)
            {
                // Checked once per file before any work; returning here skips the reassignment of
                // BwFiles, so the caller keeps its original list.
                if (bg.CancellationPending)
                    return;

                c++;
                double dblComplete = (100.0 / all_files_count * c);
                BwMetods BW_Metods = new BwMetods();

                // Local path is built by joining directory and name with one backslash; the same
                // joined path is hashed, uploaded and written into FileIsTreadedBy.
                FileInfo fi = new FileInfo(BW.localfilepath + "\\" + BW.fileName);
                // Missing files are skipped without a progress event or error message and do not
                // appear in the returned list.
                if (!fi.Exists)
                {
                    continue;
                }
                // Size and timestamp are refreshed from disk before the server comparison, so
                // New_IsFileEqual receives the current length.
                BW.size = fi.Length;
                BW.created = fi.LastWriteTime;
                BW.version = BW.version++;

                // Progress is raised before the comparisons, so handlers see every existing file,
                // including those then skipped as unchanged.
                ProgressEventArgs e = new ProgressEventArgs((int)dblComplete, c, all_files_count, "", BW.localfilepath, BW); // Dummy InputFile
                OnProgressChange(e);  // Raise the progress event

                string resultat = "";  // 200 ok / Equal - OK /RetryMessage
                MetadataVW metadata = new MetadataVW();
                DateTime fromSpritDate = new DateTime();
                bool fileIsEqual = false;

                // Checks the hash already held in the entry first; a match skips the file without
                // any server call.
                if (CheckMD5Hash)
                {
                    if (BW.MD5 != "")
                    {
                        fileIsEqual = false;
                        MD5 md5 = new MD5();

                        string localMd5 = md5.MD5Hash(BW.localfilepath + "\\" + BW.fileName);
                        if (BW.MD5 == localMd5) fileIsEqual = true;

                        // ---- IF IS the same, go to next file ----
                        if (fileIsEqual)
                        {
                            continue;
                        }
                    }
                }

                //  Get metainfo about the file we want to check. (Hent metainfo om den fil vi vil uploade)
                if (BW.fileid == 0 |  BW.fileid == -1)
                {
                    fileIsEqual = sync.New_IsFileEqual(BW.projectnumber, BW.folderid, BW.localfilepath, BW.fileName, ref metadata, ref fromSpritDate, BW.size, 0, fromSpritDate, false);
                }
                else
                {
                    // Known files fetch server metadata by id. A null result, or a null server
                    // hash, skips the file so it is neither uploaded nor returned.
                    metadata = sync.NewGetMetadata(BW.projectnumber, BW.fileid); //Virker ikke for version hvis der bare er blevet swappet fil fra download.
                    if (metadata == null)
                    {
                        continue;
                    }
                    if (metadata.MD5 == null)
                    {
                        continue; //File have no MD5...
                    }
                }
                // Runs only when the entry carried no hash of its own; the local hash is compared
                // with the server's, e.g. server "ab12…" equal to local "ab12…" skips the upload.
                // The nested checks let null or empty server hashes fall through to the upload.
                if (CheckMD5Hash)
                {
                    if (BW.MD5 == "")
                    {
                        if (metadata != null)
                        {
                            if (metadata.MD5 != null)
                            {
                                if (metadata.MD5 != "")
                                {
                                    fileIsEqual = false;
                                    MD5 md5 = new MD5();
                                    string localMd5 = md5.MD5Hash(BW.localfilepath + "\\" + BW.fileName);
                                    if (metadata.MD5 == localMd5) fileIsEqual = true;
                                    // ---- IF IS the same, go to next file ----
                                    if (fileIsEqual)
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
                //Check filename length here.
                bool resultOk = false;
                MetadataVW returnMetadata = new MetadataVW();
                // Names up to 100 characters pass; a 101-character name sets the message "Filename
                // too long: [101 Characters]…" and resultOk stays false, so the file is reported
                // as an error below and left out of the result.
                if (BW.fileName.Length > 100)
                {
                    resultat = "Filename too long: [" + BW.fileName.Length.ToString() + " Characters] (Max 100) \nFile is Skipped";
                }
                else if (BW.fileName.Contains("`") | BW.fileName.Contains("'") | BW.fileName.Contains("?"))
                {
                    resultat = "Invalid string in Filename: `'? is not allowed.\nFile is Skipped";
                }
                else
                {
                    // Do upload
                    resultOk = sync.New_UploadeFile(BW.localfilepath + "\\" + BW.fileName, BW.projectnumber, BW.folderid, ref resultat, 0, ref metadata, DateTime.MinValue, false, ref returnMetadata, true);
                }
                // Written for every file that reaches this point, including rejected names, with
                // resultat as the second pipe field.
                BW.FileIsTreadedBy = "Upload" + "|" + resultat + "|" + BW.projectnumber + "|" + BW.folderid.ToString() + "|" + BW.localfilepath + "\\" + BW.fileName;

                // Success is recognized only by the exact, case-sensitive strings "200 OK" and
                // "Equal - OK"; anything else shows a message box for that file and keeps it out
                // of the result list.
                if (resultat != "200 OK" & resultat != "Equal - OK")
                {
                    MessageBox.Show("Error: " + resultat + ": " + BW.fileName);
                }
                else
                {
                    // A new entry takes its server id from the looked-up metadata only when its id
                    // is still -1 and filesId is positive.
                    if (BW.fileid == -1 & metadata.filesId > 0) BW.fileid = metadata.filesId;
                    BwFiles_Done.Add(BW);
                }
            }

            // Rebinds the caller's variable to the list of completed entries; the original list
            // object itself is not modified.
            BwFiles = BwFiles_Done;
            BW_Common.Logout();
        }
        /// <summary>
        /// Per-file upload through BwMetods, which takes the credentials on each call; no session
        /// or metadata lookup happens here. Comparison flags are handed through to BW_UploadeFile,
        /// and BwFiles is not reassigned.
        /// </summary>
        public void DoUploadFiles_old(string UserName, string Password, ref List<BwFileHelper> BwFiles, bool CheckMD5Hash, bool CheckTime, BackgroundWorker bg)
        {
            int all_files_count = BwFiles.Count;
            int c = 0;
            foreach (BwFileHelper BW in BwFiles)
            {
                if (bg.CancellationPending)
                    return;

                c++;
                double dblComplete = (100.0 / all_files_count * c);
                BwMetods BW_Metods = new BwMetods();

                FileInfo fi = new FileInfo(BW.localfilepath + "\\" + BW.fileName);
                if (!fi.Exists)
                {
                    continue;
                }
                BW.size = fi.Length;
                BW.created = fi.LastWriteTime;
                BW.version = BW.version++;

                ProgressEventArgs e = new ProgressEventArgs((int)dblComplete, c, all_files_count, "", BW.localfilepath, BW); // Dummy InputFile
                OnProgressChange(e);  // Raise the progress event

                string resultat = "";  // 200 ok / Equal - OK /RetryMessage
                // The result text comes back through resultat; the returned bool is not examined.
                bool resultOk = BW_Metods.BW_UploadeFile(UserName, Password, BW.localfilepath + "\\" + BW.fileName, BW.projectnumber, BW.folderid, "", CheckMD5Hash, CheckTime, ref resultat);

                if (resultat != "200 OK" & resultat != "Equal - OK") MessageBox.Show("Error: " + resultat + ": " + BW.fileName);
            }
        }
        /// <summary>
        /// Brings each entry's server file to its local folder. It first tries local shortcuts: an
        /// existing file at the confirmed path, entries without a server id, an identical file (by
        /// server check or cached hash) at either location or in the download catalog. Only then
        /// does it download through the shared session and move the result into place. Progress
        /// events are raised only when GetPreview is true.
        /// </summary>
        public void DoDownloadFiles(string UserName, string Password, ref List<BwFileHelper> BwFiles, bool GetPreview, int Backups, bool CheckMD5Hash, bool KeepBWDateTime, bool HideBackupFiles, string LogFilename, BackgroundWorker bg)
        {
            ValneTixBLL BW_Common = new ValneTixBLL(ValneTixBLL.EndPoint);
            string message = "";
            bool login = BW_Common.Login(UserName, Password, ref message);

            BwSyncroniceCls sync = new BwSyncroniceCls();
            sync._valnetix = BW_Common;
            BwMetods BW_Metods = new BwMetods();



            int all_files_count = BwFiles.Count;
            int c = 0;
            foreach (BwFileHelper BW in BwFiles)
            {
                if (bg.CancellationPending)
                    return;

                c++;
                double dblComplete = (100.0 / all_files_count * c);

                // With UseConfirmedPath and the file already present at LocalfilepathConfirmed,
                // the entry just adopts that folder and is skipped, whatever its fileid.
                if (BW.UseConfirmedPath)
                {
                    if (BW.fileName != null)
                    {
                        if (BW.LocalfilepathConfirmed != "")
                        {
                            if (File.Exists(BW.LocalfilepathConfirmed + "\\" + BW.fileName))
                            {
                                BW.localfilepath = BW.LocalfilepathConfirmed;
                                continue;
                            }
                        }
                    }
                }
                // Without a server id there is nothing to download: if the confirmed copy exists
                // and is in a different folder (compared case-insensitively), it is either adopted
                // or copied over localfilepath with overwrite; otherwise the entry is left
                // unchanged.
                if (BW.fileid == -1)
                {
                    //No filid added. Could be a mail message or file added directly (So is only availible as path added).
                    FileInfo fi = new FileInfo(BW.LocalfilepathConfirmed + "\\" + BW.fileName);
                    if (fi.Exists)
                    {
                        if (BW.localfilepath.Equals(BW.LocalfilepathConfirmed, StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }
                        if (BW.UseConfirmedPath == true)
                            BW.localfilepath = BW.LocalfilepathConfirmed;
                        else
                            fi.CopyTo(BW.localfilepath + "\\" + fi.Name, true);
                    }
                    continue;
                }

                string LocalPath = "";
                string prvType = "";

                string BW_LocalFilesCatalog = "";
                // With GetPreview the preview is fetched into the Preview catalog first and a
                // progress event carries its type string; without it, this method raises no
                // progress events at all.
                if (GetPreview)
                {
                    BW_LocalFilesCatalog = BW_Metods.GetLocalFilesCatalog("", "\\Downloads\\Preview", true, true);
                    prvType = sync.New_DownloadPreview(BW.fileName, BW.size, BW.created, BW.version, BW.projectnumber, BW.folderid, BW.fileid, BW_LocalFilesCatalog, BW.MD5);

                    ProgressEventArgs e = new ProgressEventArgs((int)dblComplete, c, all_files_count, prvType, BW.localfilepath, BW); // Dummy InputFile
                    OnProgressChange(e);  // Raise the progress event
                }

                // The Files catalog path becomes the working folder passed to New_DownloadFile
                // below.
                BW_LocalFilesCatalog = BW_Metods.GetLocalFilesCatalog("", "\\Downloads\\Files", true, true);
                string msg = "";

                if (CheckMD5Hash)
                {
                    bool fileIsEqual = false;
                    // Drag-dropped entries compare the server file with the copy at
                    // LocalfilepathConfirmed; when equal, that copy is put into localfilepath with
                    // overwrite and no download happens.
                    if (BW.FromDragDrop)
                    {
                        fileIsEqual = sync.New_IsFileEqual(BW.projectnumber, BW.folderid, BW.LocalfilepathConfirmed + "\\" + BW.fileName, BW.fileid);
                        if (fileIsEqual)
                        {
                            FileInfo fi = new FileInfo(BW.LocalfilepathConfirmed + "\\" + BW.fileName);
                            if (fi.Exists)
                            {
                                fi.CopyTo(BW.localfilepath + "\\" + fi.Name, true);
                            }
                            continue;
                        }
                    }
                    else
                    {
                        // From download, we want to know if there if MD3 , IF NOT not . We Know that "Not checked out file is only showing in search..

                        if (BW.MD5 == "")
                        {
                            // With CheckMD5Hash on, such an entry is never downloaded.
                            continue;
                        }
                        fileIsEqual = sync.New_IsFileEqual(BW.projectnumber, BW.folderid, BW.localfilepath + "\\" + BW.fileName, BW.fileid);
                        if (fileIsEqual)
                        {
                            // ---- IF IS the same, go to next file ----
                            continue;
                        }
                        // Second chance at a local match using the other directory. With
                        // UseConfirmedPath set, an equal file at localfilepath is copied into
                        // LocalfilepathConfirmed; otherwise an equal file at
                        // LocalfilepathConfirmed is copied into localfilepath. In either case the
                        // download is skipped.
                        if (BW.LocalfilepathConfirmed != "")
                        {
                            if (BW.UseConfirmedPath)
                            {
                                fileIsEqual = sync.New_IsFileEqual(BW.projectnumber, BW.folderid, BW.localfilepath + "\\" + BW.fileName, BW.fileid);
                            }
                            else
                                fileIsEqual = sync.New_IsFileEqual(BW.projectnumber, BW.folderid, BW.LocalfilepathConfirmed + "\\" + BW.fileName, BW.fileid);
                            if (fileIsEqual)
                            {
                                // ---- IF IS the same, go to next file ----

                                if (BW.UseConfirmedPath)
                                {
                                    FileInfo fi = new FileInfo(BW.localfilepath + "\\" + BW.fileName);
                                    if (fi.Exists)
                                    {
                                        fi.CopyTo(BW.LocalfilepathConfirmed + "\\" + fi.Name, true);
                                    }
                                }
                                else
                                {
                                    FileInfo fi = new FileInfo(BW.LocalfilepathConfirmed + "\\" + BW.fileName);
                                    if (fi.Exists)
                                    {
                                        fi.CopyTo(BW.localfilepath + "\\" + fi.Name, true);
                                    }
                                }

                                continue;
                            }
                        }
                    }
                    // Looks in the Files catalog for a previously downloaded copy (the third
                    // argument differs from the earlier call); a copy whose hash equals BW.MD5 is
                    // reused instead of downloading again.
                    string BW_CheckCatalog = BW_Metods.GetLocalFilesCatalog("", "\\Downloads\\Files", false, true);
                    FileInfo fi_CheckFile = new FileInfo(BW_CheckCatalog + "\\" + BW.fileName);
                    if (fi_CheckFile.Exists)
                    {
                        MD5 md5 = new MD5();
                        string md5_CheckFile = md5.MD5Hash(fi_CheckFile.FullName);

                        if (BW.MD5 == md5_CheckFile)
                        {
                            // UseConfirmedPath points the entry at the catalog copy itself;
                            // otherwise the copy is placed in localfilepath, creating the folder
                            // first and ignoring any creation error.
                            if (BW.UseConfirmedPath) BW.localfilepath = BW_CheckCatalog;
                            else
                            {
                                if (!Directory.Exists(BW.localfilepath))
                                {
                                    try
                                    {
                                        Directory.CreateDirectory(BW.localfilepath);
                                    }
                                    catch { }
                                }
                                if (Directory.Exists(BW.localfilepath))
                                    fi_CheckFile.CopyTo(BW.localfilepath + "\\" + BW.fileName, true);
                            }
                            continue;
                        }
                    }
                }

                // Makes the confirmed folder the download target, so the relocation step below
                // compares against it.
                if (BW.UseConfirmedPath) BW.localfilepath = BW.LocalfilepathConfirmed;

                // Returns the path where the file was written (empty if none) and reports the
                // outcome through msg; Backups, HideBackupFiles and KeepBWDateTime are passed
                // through unchanged.
                LocalPath = sync.New_DownloadFile(BW.projectnumber, BW.folderid, BW.fileid, BW.created, BW_LocalFilesCatalog, ref msg, BW.localfilepath, Backups, HideBackupFiles, KeepBWDateTime, 0);
                // Five pipe fields follow "Download": msg, project, folder, fileid and the target
                // path.
                BW.FileIsTreadedBy = "Download" + "|" + msg + "|" + BW.projectnumber + "|" + BW.folderid.ToString() + "|" + BW.fileid.ToString() + "|" + BW.localfilepath + "\\" + BW.fileName;
                // Success is the text "OK." including the dot, matched case-insensitively;
                // anything else is shown in a message box.
                if (msg.Equals("OK.", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (LocalPath == "")
                    {
                        BW.localfilepath = "";  //IS there no target folder
                    }
                    else
                    {
                        // When the download already landed at localfilepath\fileName
                        // (case-insensitive), nothing needs moving.
                        if (!LocalPath.Equals(BW.localfilepath + "\\" + BW.fileName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            FileInfo fi_LocalPath = new FileInfo(LocalPath);

                            if (BW.localfilepath != "")
                            {
                                // A folder that cannot be created clears the target, and the
                                // downloaded file stays where it was written.
                                if (!BwMetods.CreateCatalog(BW.localfilepath))
                                {
                                    BW.localfilepath = "";
                                    msg = "Error Creating Folder.";
                                }
                                else
                                {
                                    try
                                    {
                                        // Copy with overwrite followed by Delete acts as a move;
                                        // if either throws, the message is shown and the source
                                        // file may remain. The log line is tab-separated: project,
                                        // folder, target folder, file id, name, time, status.
                                        fi_LocalPath.CopyTo(BW.localfilepath + "\\" + fi_LocalPath.Name, true);
                                        fi_LocalPath.Delete();

                                        BwMetods.WriteLogfile(LogFilename, "\t" + BW.projectnumber + "\t" + BW.folderid.ToString() + "\t" + BW.localfilepath + "\t" + BW.fileid.ToString() + "\t" + fi_LocalPath.Name + "\t" + DateTime.Now.ToString() + "\t" + "Copy to folder, Success.", false, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                            }
                            else
                            {
                                 // With no target folder, the entry adopts the folder where the
                                 // download landed.
                                 BW.localfilepath = Path.GetDirectoryName(LocalPath); 
                            }
                        }
                    }
                    // A second progress event after a successful download reports the final
                    // localfilepath to handlers.
                    if (GetPreview)
                    {
                        ProgressEventArgs e = new ProgressEventArgs((int)dblComplete, c, all_files_count, prvType, BW.localfilepath, BW); // Dummy InputFile
                        OnProgressChange(e);  // Raise the progress event
                    }                   
                }
                else
                {
                    MessageBox.Show(msg);
                }
            }

            // Closes the session opened before the loop; reached only when the loop runs to the
            // end.
            BW_Common.Logout();
        }
        /// <summary>
        /// Per-file download through BwMetods with credentials on every call. It skips files whose
        /// local copy matches the stored hash, or the server's when no hash is stored, then
        /// downloads and moves the result into localfilepath the same way the newer loop does.
        /// </summary>
        public void DoDownloadFiles_old(string UserName, string Password, ref List<BwFileHelper> BwFiles, bool GetPreview, int Backups, bool CheckMD5Hash, bool KeepBWDateTime, bool HideBackupFiles, string LogFilename, BackgroundWorker bg)
        {
            int all_files_count = BwFiles.Count;
            int c = 0;
            foreach (BwFileHelper BW in BwFiles)
            {
                if (bg.CancellationPending)
                    return;

                c++;
                double dblComplete = (100.0 / all_files_count * c);
                BwMetods BW_Metods = new BwMetods();

                string BW_LocalFilesCatalog = "";
                if (GetPreview)
                {
                    BW_LocalFilesCatalog = BW_Metods.GetLocalFilesCatalog("", "\\Downloads\\Preview", true, true);
                    string BW_PreviewType = BW_Metods.DownloadPreview(UserName, Password, BW.fileName, BW.size, BW.created, BW.version, BW.projectnumber, BW.folderid, BW.fileid, BW_LocalFilesCatalog, BW.MD5);

                    ProgressEventArgs e = new ProgressEventArgs((int)dblComplete, c, all_files_count, BW_PreviewType, BW.localfilepath, BW); // Dummy InputFile
                    OnProgressChange(e);  // Raise the progress event
                }

                BW_LocalFilesCatalog = BW_Metods.GetLocalFilesCatalog("", "\\Downloads\\Files", true, true);
                string BW_Type = "";
                string LocalPath = "";


                if (CheckMD5Hash)
                {
                    bool fileIsEqual = false;
                    // A stored hash is checked against the local file only; when that file is
                    // missing, fileIsEqual stays false and the file is downloaded.
                    if (BW.MD5 != "")
                    {
                        FileInfo fi_CheckFile = new FileInfo(BW.localfilepath + "\\" + BW.fileName);
                        if (fi_CheckFile.Exists)
                        {
                            MD5 md5 = new MD5();
                            string md5_CheckFile = md5.MD5Hash(fi_CheckFile.FullName);
                            if (BW.MD5 == md5_CheckFile) fileIsEqual = true;
                        }
                    }
                    else
                    {
                        // No stored hash: the server is asked to compare its copy with the local
                        // file.
                        fileIsEqual = BW_Metods.IsFileEqual(UserName, Password, BW.projectnumber, BW.folderid, BW.localfilepath + "\\" + BW.fileName, BW.fileid);
                    }

                    // ---- IF IS the same, go to next file ----
                    if (fileIsEqual)
                    {
                        continue;
                    }
                }

                // BW_Type receives the call's type or status text by ref and is later passed as
                // previewfile in the progress event.
                LocalPath = BW_Metods.BW_DownloadFile(UserName, Password, BW.projectnumber, BW.folderid, BW.fileid, BW.created, BW_LocalFilesCatalog, ref BW_Type, BW.localfilepath, Backups, CheckMD5Hash, false, KeepBWDateTime, HideBackupFiles, "");
                // An empty LocalPath clears the entry's folder; here that is not gated on a
                // success message.
                if (LocalPath == "")
                {
                    BW.localfilepath = ""; 
                }
                else
                {
                    FileInfo fi_LocalPath = new FileInfo(LocalPath);
                    if (BW.localfilepath != "")
                    {
                        if (!BwMetods.CreateCatalog(BW.localfilepath))
                        {
                            BW.localfilepath = "";
                            BW_Type = "Error Creating Folder.";
                        }
                        else
                        {
                            try
                            {
                                fi_LocalPath.CopyTo(BW.localfilepath + "\\" + fi_LocalPath.Name, true);
                                fi_LocalPath.Delete();

                                BwMetods.WriteLogfile(LogFilename, "\t" + BW.projectnumber + "\t" + BW.folderid.ToString() + "\t" + BW.localfilepath + "\t" + BW.fileid.ToString() + "\t" + fi_LocalPath.Name + "\t" + DateTime.Now.ToString() + "\t" + "Copy to folder, Success.", false, true);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                    }
                    else
                    {
                        BW.localfilepath = Path.GetDirectoryName(LocalPath);
                    }
                }
                // Progress is raised after the download only when GetPreview is true, carrying
                // BW_Type rather than the preview type.
                if (GetPreview)
                {
                    ProgressEventArgs e = new ProgressEventArgs((int)dblComplete, c, all_files_count, BW_Type, BW.localfilepath, BW); // Dummy InputFile
                    OnProgressChange(e);  // Raise the progress event
                }
            }
        }
        // Invoke the progress event handler /////////////////////////////////////////
        // a virtual method (meaning it can be overridden in subclasses)
        public virtual void OnProgressChange(ClsUpDownWorker.ProgressEventArgs e)
        {
            // Check whether anybody registered to event, then trigger it
            if (prg != null)
            {
                // Handlers run synchronously on the thread that runs the transfer loop, before
                // that loop moves to its next step.
                prg(this, e);      // raise event
            }
        }

        // Invoke the progress complete event handler ///////////////////////////////
        // a virtual method (meaning it can be overridden in subclasses)
        public virtual void OnProgressCompletedChange(ClsUpDownWorker.ProgressCompletedEventArgs e)
        {
            // Check whether anybody registered to event, then trigger it
            if (prgCmp != null)
            {
                // Handlers run synchronously on the calling thread.
                prgCmp(this, e);      // raise event
            }
        }
    }

    /// <summary>
    /// Text lookup over a list of BwLanguage entries keyed by class name and value name.
    /// </summary>
    public class CommonUtils
    {
        /// <summary>
        /// Linear scan that returns the Value of the first entry whose ClassName and Name both
        /// match, ignoring case; e.g. ("Cancel", "frmUpload", "btnCancel", list) returns the list's
        /// text, or "Cancel" if no entry matches. Every element must be a BwLanguage or the cast
        /// throws.
        /// </summary>
        public static string GetLanguageValue(string DefaultValue,string Classname, string ValueName, ArrayList LangValues)
        {
            for (int i =0; i < LangValues.Count; i++)
            {
                BwLanguage lvi = (BwLanguage)LangValues[i];
                if (lvi.ClassName.Equals(Classname, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (lvi.Name.Equals(ValueName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return lvi.Value;
                    }
                }
            }
            return DefaultValue;
        }
        /// <summary>
        /// Finds the first entry matching ClassName and Name, ignoring case, and writes its Value
        /// into Ctrl.Text for the listed control types. It returns the entry when found, even for
        /// unlisted types whose text is left alone, and a new BwLanguage when nothing matches, so
        /// the result is never null.
        /// </summary>
        public static BwLanguage GetOrSetLanguageValue(Control Ctrl, string Classname, string ValueName, ArrayList LangValues)
        {
            for (int i = 0; i < LangValues.Count; i++)
            {
                BwLanguage lvi = (BwLanguage)LangValues[i];
                    if (lvi.ClassName.Equals(Classname, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (lvi.Name.Equals(ValueName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Matches the exact runtime type name, so a subclass of Label or
                            // Button falls through without its text being set. Every listed case
                            // turns the two characters backslash and n into CRLF, e.g. a stored
                            // "Line1\nLine2" becomes two lines.
                            switch (Ctrl.GetType().FullName)
                            {
                                case "BSE.Windows.Forms.Panel":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                case "BSE.Windows.Forms.XPanderPanel":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                case "BwIntegrator.LabelGradient":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                case "System.Windows.Forms.Label":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                case "System.Windows.Forms.CheckBox":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                case "Bw_Common.CommandButton":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                case "System.Windows.Forms.Button":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                case "System.Windows.Forms.TabPage":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                case "System.Windows.Forms.GroupBox":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                                
                                case "System.Windows.Forms.TextBox":
                                    Ctrl.Text = lvi.Value.Replace("\\n", "\r\n");
                                    break;
                            }
                            return lvi;
                        }
                    }

            }
            // Returned instead of null, so callers can read the result without a null check.
            return new BwLanguage();
        }
    }
}
