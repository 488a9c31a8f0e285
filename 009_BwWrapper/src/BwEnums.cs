/*
 * Runs a desktop client's work against a remote project service held in a ValneTixBLL session. It
 * copies metadata fields onto a file record, searches the project for local files and compares MD5
 * checksums, mirrors a remote folder tree to local disk with optional downloads, uploads a local
 * folder tree into remote folders, and fills a TreeView with drawing cross-references. Most public
 * entry points put a new session into the shared _valnetix field and log in. The NEW_/New_
 * variants and the second BWSearchFiles overload instead work on a session the caller already
 * logged in. Results leave only through the prg and prgCmp events, raised synchronously inside the
 * loops, and long scans poll a BackgroundWorker for cancellation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BwWrapper.dk.valnetix.ws;

namespace BwWrapper
{
    /// <summary>
    /// An instance carries state from call to call: the session, the stored credentials, a folder
    /// counter and a folder-path cache. Two scans run on one instance share and overwrite all of
    /// it.
    /// </summary>
    public class BwEnums
    {
        /// <summary>
        /// Filled by GetFolders, SynkUp and the GetFolderFrom methods. GetFiles, MakeFolder,
        /// DoesFolderExist and the per-file upload and download helpers pass these values on so
        /// they can log in again.
        /// </summary>
        private string _userName = "";
        private string _password = "";
        /// <summary>
        /// Counts every folder EnumFolders has visited on this instance. It is never reset, so a
        /// second GetFolders call continues from the previous total. GetFiles reports it as the
        /// folder count in its events.
        /// </summary>
        private int FoldersScanned = 0;
        /// <summary>
        /// Maps a folder id to its remote path for the first BWSearchFiles overload. Each folder's
        /// parent chain is walked at most once per search.
        /// </summary>
        private Dictionary<int, BwFolderInfo> BwFolderInfoList = new Dictionary<int, BwFolderInfo>();
        /// <summary>
        /// Keyed by full local file path. loopfolders only reports a file whose path is listed here
        /// and never uploads it. Only the keys are read in this class.
        /// </summary>
        public SortedList ResolvedFilesList = new SortedList();

        /// <summary>
        /// Copies one named field onto MetaData and returns true when the stored value differed.
        /// The name is lower-cased first, so 'DocNo' and 'docno' reach the same case. A name that
        /// matches no case leaves MetaData untouched and returns false, and a null FieldName
        /// throws. Strings are compared by value with !=, so null and an empty string count as
        /// different.
        /// </summary>
        private bool CopyMeta(ref MetadataVW MetaData, BwMetaField MetaField)
        {
            bool ValueChanged = false;

            switch (MetaField.FieldName.ToLower())
            {
                case "docno":
                    {
                        if (MetaData.docNo != MetaField.FieldValue) ValueChanged = true;
                        MetaData.docNo = MetaField.FieldValue;
                        break;
                    }
                case "revname":
                    {
                        if (MetaData.revName != MetaField.FieldValue) ValueChanged = true;
                        MetaData.revName = MetaField.FieldValue;
                        break;
                    }
                case "revdate":
                    {
                        if (MetaData.revDate != MetaField.FieldValue) ValueChanged = true;
                        MetaData.revDate = MetaField.FieldValue;
                        break;
                    }
                case "scale":
                    {
                        if (MetaData.scale != MetaField.FieldValue) ValueChanged = true;
                        MetaData.scale = MetaField.FieldValue;
                        break;
                    }
                case "scaleunit":
                    {
                        if (MetaData.scaleUnit != MetaField.FieldValue) ValueChanged = true;
                        MetaData.scaleUnit = MetaField.FieldValue;
                        break;
                    }
                // Convert.ToBoolean accepts only 'True' or 'False' in any case and treats null as
                // false. Any other text throws FormatException out of CopyMeta, and fields copied
                // by earlier calls stay in place.
                case "locked":
                    {
                        if (MetaData.locked != Convert.ToBoolean(MetaField.FieldValue)) ValueChanged = true;
                        MetaData.locked = Convert.ToBoolean(MetaField.FieldValue);
                        break;
                    }
                case "note":
                    {
                        if (MetaData.note != MetaField.FieldValue) ValueChanged = true;
                        MetaData.note = MetaField.FieldValue;
                        break;
                    }
                // Convert.ToInt32 turns null into 0 and throws on text that is not an Int32. For
                // example, '85' stores 85, while '85%' throws FormatException.
                case "completionrate":
                    {
                        if (MetaData.completionRate != Convert.ToInt32(MetaField.FieldValue)) ValueChanged = true;
                        MetaData.completionRate = Convert.ToInt32(MetaField.FieldValue);
                        break;
                    }
                case "title":
                    {
                        if (MetaData.@ref != MetaField.FieldValue) ValueChanged = true;
                        MetaData.@ref = MetaField.FieldValue;
                        break;
                    }
                case "ref":
                    {
                        if (MetaData.@ref != MetaField.FieldValue) ValueChanged = true;
                        MetaData.@ref = MetaField.FieldValue;
                        break;
                    }
                case "ref2":
                    {
                        if (MetaData.ref2 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.ref2 = MetaField.FieldValue;
                        break;
                    }
                case "ref3":
                    {
                        if (MetaData.ref3 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.ref3 = MetaField.FieldValue;
                        break;
                    }
                case "ref4":
                    {
                        if (MetaData.ref4 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.ref4 = MetaField.FieldValue;
                        break;
                    }
                case "meta1":
                    {
                        if (MetaData.meta1 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta1 = MetaField.FieldValue;
                        break;
                    }
                case "meta2":
                    {
                        if (MetaData.meta2 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta2 = MetaField.FieldValue;
                        break;
                    }
                case "meta3":
                    {
                        if (MetaData.meta3 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta3 = MetaField.FieldValue;
                        break;
                    }
                case "meta4":
                    {
                        if (MetaData.meta4 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta4 = MetaField.FieldValue;
                        break;
                    }
                case "meta5":
                    {
                        if (MetaData.meta5 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta5 = MetaField.FieldValue;
                        break;
                    }
                case "meta6":
                    {
                        if (MetaData.meta6 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta6 = MetaField.FieldValue;
                        break;
                    }
                case "meta7":
                    {
                        if (MetaData.meta7 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta7 = MetaField.FieldValue;
                        break;
                    }
                case "meta8":
                    {
                        if (MetaData.meta8 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta8 = MetaField.FieldValue;
                        break;
                    }
                case "meta9":
                    {
                        if (MetaData.meta9 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta9 = MetaField.FieldValue;
                        break;
                    }
                case "meta10":
                    {
                        if (MetaData.meta10 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta10 = MetaField.FieldValue;
                        break;
                    }
                case "meta11":
                    {
                        if (MetaData.meta11 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta11 = MetaField.FieldValue;
                        break;
                    }
                case "meta12":
                    {
                        if (MetaData.meta12 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta12 = MetaField.FieldValue;
                        break;
                    }
                case "meta13":
                    {
                        if (MetaData.meta13 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta13 = MetaField.FieldValue;
                        break;
                    }
                case "meta14":
                    {
                        if (MetaData.meta14 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta14 = MetaField.FieldValue;
                        break;
                    }
                case "meta15":
                    {
                        if (MetaData.meta15 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta15 = MetaField.FieldValue;
                        break;
                    }
                case "meta16":
                    {
                        if (MetaData.meta16 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta16 = MetaField.FieldValue;
                        break;
                    }
                case "meta17":
                    {
                        if (MetaData.meta17 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta17 = MetaField.FieldValue;
                        break;
                    }
                case "meta18":
                    {
                        if (MetaData.meta18 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta18 = MetaField.FieldValue;
                        break;
                    }
                case "meta19":
                    {
                        if (MetaData.meta19 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta19 = MetaField.FieldValue;
                        break;
                    }
                case "meta20":
                    {
                        if (MetaData.meta20 != MetaField.FieldValue) ValueChanged = true;
                        MetaData.meta20 = MetaField.FieldValue;
                        break;
                    }
            }

            return ValueChanged;
        }

        /// <summary>
        /// Opens its own session, reads the file's metadata, applies every entry of MetaFields in
        /// list order, and writes the record back even when nothing changed. Neither the login
        /// result nor the SetMetaData result is inspected, and nothing is returned.
        /// </summary>
        public void BwUpdateMeta(string UserName, string Password, string ProjectNumber, int FileId, List<BwMetaField> MetaFields)
        {
            // The new session replaces _valnetix for the whole instance.
            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);

            string Status = "";
            _valnetix.Login(UserName, Password, ref Status);

            MetadataVW meta = _valnetix.GetMetaData(ProjectNumber, FileId);
            // When two entries name the same field, the later one wins, because each entry
            // overwrites the value in turn.
            foreach (BwMetaField metafield in MetaFields)
            {
                CopyMeta(ref meta, metafield);
            }
            _valnetix.SetMetaData(meta);
            
            _valnetix.Logout();


        }
        /// <summary>
        /// Works on a session the caller has already logged in. It returns an empty string when the
        /// file is unknown or nothing needs writing. Otherwise it returns the service status after
        /// a write, or the exception message if any call throws. Any write stores the record
        /// unlocked, and the lock is then put back separately.
        /// </summary>
        public string NEW_BwUpdateMeta(ValneTixBLL _valnetix, string ProjectNumber, int FileId, List<BwMetaField> MetaFields, bool isLocked)
        {
            string Status = "";
            try
            {
                MetadataVW meta = _valnetix.GetMetaData(ProjectNumber, FileId);
                // A filesId of 0 means GetMetaData found no file. Returning here, before any field
                // is copied, means nothing is written for an unknown file.
                if (meta.filesId == 0) return "";

                // Becomes true when any field differs or the lock flag differs. For example,
                // unchanged fields with locked true and isLocked false still lead to a write.
                bool ValueChanged = false;

                // FIRST UPDATE METAFIELDS
                foreach (BwMetaField metafield in MetaFields)
                {
                    // Every field is applied. The result is OR-ed into ValueChanged rather than
                    // ending the loop, so later fields are still copied after the first change.
                    bool f = CopyMeta(ref meta, metafield);
                    if (f) ValueChanged = true;
                }

                // NOW IS LOCKED FlAG
                if (meta.locked != isLocked)
                    ValueChanged = true;

                if (ValueChanged)
                {
                    // The write always clears the lock. Because meta.locked is now false, the
                    // check below calls SetFileLock exactly when isLocked is true: isLocked true
                    // relocks the file, and isLocked false leaves it unlocked.
                    meta.locked = false;
                    Status = _valnetix.SetMetaData(meta);
                    // '200 OK' is the only status taken as success. Any other status skips the
                    // lock step and is returned to the caller unchanged.
                    if (Status != "200 OK")
                    {
                        string d = "Need to check this";
                    }
                    else
                    {
                        if (meta.locked != isLocked)
                        {
                            _valnetix.SetFileLock(ProjectNumber, FileId, isLocked, "eSAM");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the update, including a conversion error thrown by CopyMeta,
                // and its message becomes the return value. Values already copied into meta are
                // not written.
                Status = e.Message;
            }
            return Status;
        }
        /// <summary>
        /// Builds a backslash-joined path of folder titles from the top of the tree down to
        /// CurrentDirectory by following parentHierarchyNode links. The walk stops at a folder
        /// whose parent id is 0, which is the top and whose title is included. For example, B under
        /// A under top T gives 'T\A\B'. A null title is returned as null straight away.
        /// </summary>
        public string New_BwGetFullPath(ValneTixBLL _valnetix, string ProjectNumber, DirVW CurrentDirectory)
        {
            string fullpath = CurrentDirectory.title;
            if (fullpath == null) return fullpath;

            bool whiletrue = true;
            DirVW theDirectory = CurrentDirectory;
            if (theDirectory == null) return fullpath;
            // Each pass makes one GetDirectory call, so a folder five levels below the top costs
            // five service calls.
            while (whiletrue)
            {
                if (theDirectory.parentHierarchyNode == 0) break;
                theDirectory = _valnetix.GetDirectory(ProjectNumber, theDirectory.parentHierarchyNode);
                // A returned id of 0 marks a folder the service could not find. The path built so
                // far is returned without it.
                if (theDirectory.id == 0) break;
                fullpath = theDirectory.title + "\\" + fullpath;
            }
            return fullpath;
        }
        /// <summary>
        /// Walks upward the same way, but stops as soon as the joined path is no longer a suffix of
        /// CompareFolderName, and the title that broke the match stays in the result. Example: with
        /// CompareFolderName 'D:\Work\A\B' and folders T&gt;A&gt;B, 'A\B' is a suffix so the walk
        /// goes on; 'T\A\B' is not, so 'T\A\B' is returned. EndsWith here is culture-sensitive and
        /// case-sensitive.
        /// </summary>
        public string New_BwGetFullPath(ValneTixBLL _valnetix, string ProjectNumber, DirVW CurrentDirectory, string CompareFolderName)
        {
            string fullpath = CurrentDirectory.title;
            if (fullpath == null) return fullpath;

            bool whiletrue = true;
            DirVW theDirectory = CurrentDirectory;
            while (whiletrue)
            {
                if (theDirectory.parentHierarchyNode == 0) break;
                theDirectory = _valnetix.GetDirectory(ProjectNumber, theDirectory.parentHierarchyNode);
                if (theDirectory.id == 0) break;
                fullpath = theDirectory.title + "\\" + fullpath;
                if (!CompareFolderName.EndsWith(fullpath)) break;
            }
            return fullpath;
        }

        /// <summary>
        /// Asks the service who uploaded the given version of the file. Any exception becomes an
        /// empty string, so a failure and an empty name look alike to the caller.
        /// </summary>
        public string NEW_BwGetFileUploaderName(ValneTixBLL _valnetix, string ProjectNumber, int FileId, int FileVersion)
        {
            string retval = "";
            try
            {
                retval = _valnetix.GetFileUploaderName(ProjectNumber, FileId, FileVersion);
            }
            catch (Exception)
            {
                retval = "";
            }
            return retval;
        }
        /// <summary>
        /// Searches by file name alone, sending a FileVW whose only set field is name. An exception
        /// and a null result both become an empty array, so callers can test Length without a null
        /// check, and a service failure looks the same as no match.
        /// </summary>
        public FileVW[] New_SearchFile(ValneTixBLL _valnetix, string ProjectNumber, string filename)
        {
            FileVW mtest = new FileVW();
            FileVW[] _fileVW = new FileVW[0];
            mtest.name = filename;
            try
            {
                _fileVW = _valnetix.SearchFiles(ProjectNumber, mtest);
            }
            catch (Exception ex)
            {
                string x = ex.Message;
            }
            if (_fileVW == null) _fileVW = new FileVW[0];
            return _fileVW;
        }

        /// <summary>
        /// The shared session. Most public methods replace it with a new instance and log in.
        /// Methods that take a ValneTixBLL parameter of the same name use that parameter, which
        /// hides this field inside them.
        /// </summary>
        public ValneTixBLL _valnetix;

        /// <summary>
        /// Searches the project for each entry in Files and raises one progress event per match.
        /// Each match carries a BwFileHelper whose meta20 is set to "Equal" or "Different" against
        /// the local checksum. Entries with no match raise one event with maxCount 0. The search
        /// ends with a Finished event, or an Error event when the login is refused.
        /// </summary>
        public void BWSearchFiles(string UserName, string Password, string ProjectNumber, string ProjectName, ArrayList Files, bool CheckDateFrom,
                              DateTime MinDate, bool CheckDateTo, DateTime MaxDate, BackgroundWorker bg)
        {
            // Clearing the cache on every call means folder paths found in an earlier search are
            // fetched again.
            BwFolderInfoList.Clear();

            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string Status = "";
            // A refused login raises a single Error event that carries the service status in Msg
            // and no file, and no Finished event follows.
            if (!_valnetix.Login(UserName, Password, ref Status))
            {
                OnProgressChange(new ProgressEventArgs(0, 0, 0, "", "", 0, null, "Search") { ProgressStatus = ProgressState.Error, NumberOfFiles = 0, Msg = Status });
                return;
            }
            BwMetods bwf = new BwMetods();
            // This separate instance is used only for New_BwGetFullPath, which receives the
            // session as an argument.
            BwEnums bwe = new BwEnums();

            for (int i = 0; i < Files.Count; i++)
            {
                string file = Files[i] as string;
                string localmd5 = "";
                // Cancellation is checked before each entry and again before each kept match.
                // Either way the session is logged out and no Finished event is raised.
                if (bg.CancellationPending)
                {
                    _valnetix.Logout();
                    return;
                }
                string fullfile = file;
                bool iswildcardmatch = false;
                // An entry containing * or ? is treated as a pattern. The search is sent with an
                // empty name, no local hash is taken, and each result is later filtered with
                // WildcardMatch against the untouched pattern kept in fullfile. The single |
                // evaluates both Contains calls.
                if (file.Contains("*") | file.Contains("?"))
                {
                    file = "";
                    iswildcardmatch = true;
                }
                if (!iswildcardmatch)
                {
                    // Only an existing local path gets an MD5. For a missing file localmd5 stays
                    // empty, so a match can read Equal only when the remote MD5 is empty too.
                    if (File.Exists(file))
                    {
                        MD5 md = new MD5();
                        localmd5 = md.MD5Hash(file);
                    }
                }
                // Path.GetFileName drops the folder part, so 'D:\Work\plan.dwg' is searched as
                // 'plan.dwg' anywhere in the project.
                FileVW[] bwfiles = New_SearchFile(_valnetix, ProjectNumber, System.IO.Path.GetFileName(file));
                int cnt = 0;
                if (bwfiles.Length > 0)
                {
                    int MaxFiles = bwfiles.Length;
                    int pos = 0;
                    foreach (FileVW _file in bwfiles)
                    {
                        pos++;
                        // The percentage of results handled for this entry. For example, 4 results
                        // at pos 3 give 100 / 4 * 3 = 75. This event is raised for every result
                        // before any filter and carries no file helper, while cnt holds the kept
                        // matches so far.
                        double progressProcent = 100.0d / MaxFiles * pos;
                        ProgressEventArgs e = new ProgressEventArgs((int)progressProcent, pos, MaxFiles, "", "", cnt, null, "Search");
                        OnProgressChange(e);

                        // A new matcher is built for each result, and names that do not match are
                        // dropped before any date check.
                        if (iswildcardmatch)
                        {
                            WildcardMatch wildcardMatch = new WildcardMatch(fullfile, true);
                            if (!wildcardMatch.IsMatch(_file.name))
                            {
                                // continue the loop
                                continue;
                            }
                        }

                        MetadataVW metadata = _file.metadata;
                        // Results without metadata are skipped, since the date filter below reads
                        // metadata.mdate.
                        if (metadata == null)
                        {
                            continue;
                        }

                        int mydatecomparer = 0;
                        // The file date is cut to midnight. new DateTime gives it
                        // DateTimeKind.Unspecified, which ToLocalTime converts as if it were UTC
                        // before the comparison.
                        DateTime dt = _file.metadata.mdate;
                        dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
                        if (CheckDateFrom)
                        {
                            // MinDate is cut to midnight again for every result. The parameter is
                            // a value copy, so the caller's date is untouched. A file is kept only
                            // when this midnight is strictly earlier than the converted file date.
                            MinDate = new DateTime(MinDate.Year, MinDate.Month, MinDate.Day, 0, 0, 0);
                            mydatecomparer = MinDate.CompareTo(dt.ToLocalTime());
                            if (mydatecomparer >= 0)
                            {
                                continue;
                            }
                        }
                        // Files on or after MaxDate's day are skipped.
                        if (CheckDateTo)
                        {
                            MaxDate = new DateTime(MaxDate.Year, MaxDate.Month, MaxDate.Day, 0, 0, 0);
                            mydatecomparer = MaxDate.CompareTo(dt.ToLocalTime());
                            if (mydatecomparer <= 0)
                            {
                                continue;
                            }
                        }

                        if (bg.CancellationPending)
                        {
                            _valnetix.Logout();
                            return;
                        }

                        BwMetods bwm = new BwMetods();
                        BwFileHelper FileHelper = new BwFileHelper();
                        bwm.FillMetaStructure(ref FileHelper, _file);
                        FileHelper.projectnumber = ProjectNumber;
                        FileHelper.projectname = ProjectName;
                        // A file whose folder lookup returns id 0 is dropped without a file event,
                        // although it already counted in the percentage.
                        DirVW dir = _valnetix.GetFileDirectory(_file.id);
                        if (dir.id == 0)
                        {
                            // skip this
                            continue;
                        }
                        FileHelper.folderid = dir.id;
                        BwFolderInfo BwTmpFolderInfo = new BwFolderInfo();
                        // On a miss, TryGetValue overwrites the freshly made BwFolderInfo with
                        // null, and that null selects the walk-and-store branch. On a hit, the
                        // stored path is reused with no service call.
                        BwFolderInfoList.TryGetValue(dir.id, out BwTmpFolderInfo);
                        string fullpath = "";
                        if (BwTmpFolderInfo == null)
                        {
                            fullpath = bwe.New_BwGetFullPath(_valnetix, ProjectNumber, dir);
                            BwFolderInfo BwNewFolderInfo = new BwFolderInfo();
                            BwNewFolderInfo.FolderId = dir.id;
                            BwNewFolderInfo.BwDirPath = fullpath;
                            BwFolderInfoList.Add(dir.id, BwNewFolderInfo);
                        }
                        else
                        {
                            fullpath = BwTmpFolderInfo.BwDirPath;
                        }
                        // cnt counts only matches that passed every filter. It is sent in the
                        // folder-count slot of this entry's events.
                        cnt += 1;
                        FileHelper.filepath = fullpath;
                        // localfilepath gets the entry as searched, which for a pattern is the
                        // emptied string rather than the pattern.
                        FileHelper.localfilepath = file;
                        // meta20 carries the comparison result: 'Equal' when the remote MD5 string
                        // matches the local hash exactly (case-sensitive), otherwise 'Different'.
                        FileHelper.meta20 = "Different";
                        if (FileHelper.MD5 == localmd5)
                        {
                            FileHelper.meta20 = "Equal";
                        }
                        e = (new ProgressEventArgs((int)progressProcent, pos, MaxFiles, "", "", cnt, FileHelper, "Search"));
                        OnProgressChange(e);
                    }
                }
                else
                {

                    // For an entry with no result, the helper names the file by its bare name when
                    // a local file was hashed, and by the whole entry text otherwise. prgCount
                    // carries the entry index i.
                    BwFileHelper FileHelper = new BwFileHelper();
                    if (localmd5 != "")
                    {
                        FileHelper.fileName = System.IO.Path.GetFileName(file);
                        FileHelper.localfilepath = file;
                    }

                    else
                    {
                        FileHelper.fileName = file;
                    }


                    ProgressEventArgs e = new ProgressEventArgs(0, i, 0, "", "", 0, FileHelper, "Search");
                    OnProgressChange(e);
                }
            }
            // The Finished event reports Files.Count as both count and maximum, however many
            // matches were found. The session is closed only after this event.
            OnProgressChange(new ProgressEventArgs(100, Files.Count, Files.Count, "", "", 0, null, "Search") { ProgressStatus = ProgressState.Finished, NumberOfFiles = Files.Count });
            _valnetix.Logout();
        }
        /// <summary>
        /// A lighter variant on a session the caller owns: no login or logout, no cancellation, no
        /// wildcard or date filter, and no path cache, so every match walks its folder's parent
        /// chain again. Each match event carries the entry's total result count in the folder-count
        /// slot, and no Finished event is raised.
        /// </summary>
        public void BWSearchFiles(ValneTixBLL _valnetix, string ProjectNumber, ArrayList Files)
        {
            for (int i = 0; i < Files.Count; i++)
            {
                string file = Files[i] as string;
                string localmd5 = "";
                if (File.Exists(file))
                {
                    MD5 md = new MD5();
                    localmd5 = md.MD5Hash(file);
                }
                FileVW[] bwfiles = New_SearchFile(_valnetix, ProjectNumber, System.IO.Path.GetFileName(file));
                if (bwfiles.Length > 0)
                {
                    foreach (FileVW _file in bwfiles)
                    {
                        BwMetods bwm = new BwMetods();
                        BwFileHelper FileHelper = new BwFileHelper();
                        bwm.FillMetaStructure(ref FileHelper, _file);
                        FileHelper.projectnumber = ProjectNumber;
                        // Unlike the first overload, a match is kept even when its folder lookup
                        // returns id 0.
                        DirVW dir = _valnetix.GetFileDirectory(_file.id);
                        FileHelper.folderid = dir.id;
                        string fullpath = New_BwGetFullPath(_valnetix, ProjectNumber, dir);
                        FileHelper.filepath = fullpath;
                        FileHelper.localfilepath = file;
                        FileHelper.meta20 = "Different";
                        if (FileHelper.MD5 == localmd5)
                        {
                            FileHelper.meta20 = "Equal";
                        }
                        ProgressEventArgs e = new ProgressEventArgs(0, i, 0, "", "", bwfiles.Length, FileHelper, "Search");
                        OnProgressChange(e);
                    }
                }
                else
                {
                    BwFileHelper FileHelper = new BwFileHelper();
                    if (localmd5 != "")
                    {
                        FileHelper.fileName = System.IO.Path.GetFileName(file);
                        FileHelper.localfilepath = file;
                    }

                    else
                    {
                        FileHelper.fileName = file;
                    }
                    ProgressEventArgs e = new ProgressEventArgs(0, i, 0, "", "", 0, FileHelper, "Search");
                    OnProgressChange(e);
                }
            }
        }
        /// <summary>
        /// Mirrors a remote folder tree into InitFolder. It stores the credentials for the
        /// downloads in GetFiles, opens a new session and runs EnumFolders from FolderId, where -1
        /// means the project's top folder. It returns before logging in if cancellation is already
        /// pending. The login result is not checked.
        /// </summary>
        public void GetFolders(string UserName, string Password, string ProjectName, string ProjectNumber, int FolderId,
                        bool CreatFolders, bool DownLoadFiles, bool ReportFiles, bool OwerwriteNewOnly, string InitFolder,
                        string OriginalFolder, int Backups, bool CheckMD5Hash, bool CheckTime, bool KeepBWDateTime, bool HideBackupFiles, string LogFilename, BackgroundWorker bw)
        {
            if (bw.CancellationPending) return;
            _userName = UserName;
            _password = Password;
            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string Status = "";
            _valnetix.Login(UserName, Password, ref Status);
            EnumFolders(ProjectNumber, FolderId, 0, 0, InitFolder, CreatFolders, DownLoadFiles, ReportFiles,
                        OwerwriteNewOnly, OriginalFolder, Backups, CheckMD5Hash, CheckTime, KeepBWDateTime, HideBackupFiles, LogFilename, bw);

            _valnetix.Logout();
        }
        /// <summary>
        /// Walks the remote tree depth-first. For each folder it optionally creates the matching
        /// local folder, optionally reports and downloads the folder's files, then recurses into
        /// each subfolder with FullPath extended by a backslash and the subfolder title. It needs
        /// _valnetix logged in, as GetFolders does.
        /// </summary>
        public void EnumFolders(string ProjectNumber, int FolderId, int level, int FolderCount, string FullPath,
                        bool CreatFolders, bool DownLoadFiles, bool ReportFiles, bool OwerwriteNewOnly, string OriginalFolder,
                        int Backups, bool CheckMD5Hash, bool CheckTime, bool KeepBWDateTime, bool HideBackupFiles, string LogFilename, BackgroundWorker bw)
        {
            if (bw.CancellationPending) return;

            // -1 selects the project's top folder, falling back to GetTopDirFromOldDb when
            // GetTopDirectory returns null. Nothing is scanned if neither finds a folder or the
            // top title is not a single folder name. The top title is appended to FullPath, so
            // InitFolder 'D:\Mirror' and top 'Root' give 'D:\Mirror\Root'.
            if (FolderId == -1)
            {
                DirVW topDir = _valnetix.GetTopDirectory(ProjectNumber);
                if (topDir == null)
                {
                    topDir = _valnetix.GetTopDirFromOldDb(ProjectNumber);
                }
                if (topDir == null) return;
                if (!IsSingleFolderName(topDir.title)) return;
                FolderId = topDir.id;
                FullPath = FullPath + "\\" + topDir.title;
            }
            // FoldersScanned counts across the whole walk and is what GetFiles reports. The local
            // FolderCount grows only down each branch and is passed on to the recursion alone.
            FoldersScanned = FoldersScanned + 1;
            FolderCount += 1;

            BwFileHelper FileHelper = new BwFileHelper();
            FileHelper.projectnumber = ProjectNumber;
            // The result of CreateLocalFolder is ignored.
            if (CreatFolders) CreateLocalFolder(FullPath);
            if (ReportFiles) GetFiles(ProjectNumber, FolderId, FullPath, FoldersScanned,
                                    DownLoadFiles, OriginalFolder, Backups, CheckMD5Hash, CheckTime, KeepBWDateTime, HideBackupFiles, LogFilename, bw);
            // One service call per folder. Subfolder titles that are '.', '..' or contain a path
            // or volume separator are skipped along with their whole subtree, so each local path
            // is exactly one title deeper than its parent's.
            DirVW[] subdirs = _valnetix.GetSubDirectories(ProjectNumber, FolderId);
            foreach (DirVW subdir in subdirs)
            {
                if (!IsSingleFolderName(subdir.title)) continue;
                level = level + 1;
                EnumFolders(ProjectNumber, subdir.id, level, FolderCount, FullPath + "\\" + subdir.title, CreatFolders,
                            DownLoadFiles, ReportFiles, OwerwriteNewOnly, OriginalFolder, Backups,
                            CheckMD5Hash, CheckTime, KeepBWDateTime, HideBackupFiles, LogFilename, bw);
            }
        }
        /// <summary>
        /// Lists one remote folder's files. For each file it builds a BwFileHelper, optionally
        /// fetches a preview and downloads the file, then raises a 'Download Started' progress
        /// event and a completion event. Both events are raised even when DownLoadFiles is false;
        /// the completion event then carries an empty result and the status 'Download'.
        /// Cancellation breaks the loop, and each later EnumFolders call returns at its first
        /// check.
        /// </summary>
        private void GetFiles(string ProjectNumber, int FolderId, string FullPath, int FolderCount, bool DownLoadFiles,
                            string OriginalFolder, int Backups, bool CheckMD5Hash, bool CheckTime, bool KeepBWDateTime, bool HideBackupFiles, string LogFilename, BackgroundWorker bw)
        {
            string Status = "";
            FileVW[] filevws = _valnetix.GetFilesFromDirectory(ProjectNumber, FolderId, false, ref Status);
            int TotFiles = filevws.Count();
            int filepos = 0;
            foreach (FileVW file in filevws)
            {
                if (bw.CancellationPending)
                {
                    break;
                }
                // Thumbs.db is skipped (case-insensitive) before filepos advances, but TotFiles
                // still counts it. With 5 entries of which one is Thumbs.db, the last file reports
                // 100 / 5 * 4 = 80.
                if (file.name.Equals(System.Convert.ToString("Thumbs.db"), System.StringComparison.CurrentCultureIgnoreCase))
                {
                    continue;
                }
                filepos++;
                double progressProcent = 100.0d / TotFiles * filepos;

                BwMetods bwm = new BwMetods();
                BwFileHelper FileHelper = new BwFileHelper();
                bwm.FillMetaStructure(ref FileHelper, file);
                FileHelper.projectnumber = ProjectNumber; // ProjectNumber
                // localfilepath and filepath both get the local folder path, not a file path.
                // BW_DownloadFile receives FullPath and localfilepath as its target.
                FileHelper.localfilepath = FullPath;
                FileHelper.filepath = FullPath;
                FileHelper.folderid = FolderId;

                string previewFile = "";
                string PreviewError = "";
                if (DownLoadFiles)
                {
                    // The preview goes into a Downloads\Preview location returned by
                    // GetLocalFilesCatalog. Any error text from DownloadPreview travels in the
                    // previewfile slot of the event below.
                    previewFile = bwm.GetLocalFilesCatalog("", "\\Downloads\\Preview", true, true);
                    PreviewError = bwm.DownloadPreview(_userName, _password, FileHelper.fileName, FileHelper.size, FileHelper.created, FileHelper.version,
                                    FileHelper.projectnumber, FileHelper.folderid, FileHelper.fileid, previewFile, FileHelper.MD5);
                }

                // Raised after the preview attempt and before the download, with the file's
                // position in this folder and FoldersScanned as the folder count.
                ProgressEventArgs preEventarg = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, PreviewError, FullPath, FolderCount, FileHelper, "Download Started");
                OnProgressChange(preEventarg);

                string EndData = "";
                string filestatus = "Download";
                if (DownLoadFiles)
                {
                    // A tab-separated log line is written before and after each download: project,
                    // folder id, local path, file id, name, size, time and status. filestatus is
                    // passed by ref, so the second line shows the status BW_DownloadFile left in
                    // it.
                    BwMetods.WriteLogfile(LogFilename, "\t" + FileHelper.projectnumber + "\t" +
                                            FileHelper.folderid.ToString() + "\t" + FileHelper.localfilepath + "\t" +
                                            FileHelper.fileid.ToString() + "\t" + FileHelper.fileName + "\t" + FileHelper.size.ToString() + "\t" +
                                            System.DateTime.Now.ToString() + "\t" + filestatus + " Started.", false, true);
                    EndData = bwm.BW_DownloadFile(_userName, _password, FileHelper.projectnumber, FileHelper.folderid, FileHelper.fileid,
                                                    FileHelper.created, FullPath, ref filestatus, FileHelper.localfilepath, Backups, CheckMD5Hash, CheckTime, KeepBWDateTime, HideBackupFiles, "");

                    BwMetods.WriteLogfile(LogFilename, "\t" + FileHelper.projectnumber + "\t" +
                                            FileHelper.folderid.ToString() + "\t" + FileHelper.localfilepath + "\t" +
                                            FileHelper.fileid.ToString() + "\t" + FileHelper.fileName + "\t" + FileHelper.size.ToString() + "\t" +
                                            System.DateTime.Now.ToString() + "\t" + filestatus, false, true);
                }

                ProgressCompletedEventArgs preEventargCmp = new ProgressCompletedEventArgs(EndData, "Download", filestatus, "", FileHelper);
                OnProgressCompletedChange(preEventargCmp);

            }
        }
        /// <summary>
        /// Accepts a title only if it is a single path segment. Null or empty returns true, '.' and
        /// '..' return false, and any backslash, slash or volume separator rejects it. For example,
        /// 'Plans' passes, while 'A\B' fails, and so does 'C:' on Windows, where the volume
        /// separator is ':'.
        /// </summary>
        private static bool IsSingleFolderName(string title)
        {
            if (string.IsNullOrEmpty(title)) return true;
            if (title == "." || title == "..") return false;
            return title.IndexOfAny(new[] { '\\', '/', System.IO.Path.VolumeSeparatorChar }) < 0;
        }
        /// <summary>
        /// Returns true only when this call created the folder. An existing folder or a failed
        /// CreateDirectory both return false, and the exception is dropped. CreateDirectory also
        /// creates any missing parent folders.
        /// </summary>
        private bool CreateLocalFolder(string FolderName)
        {
            bool retval = false;
            //Create the full path based on the fullpath if it does not exist:
            DirectoryInfo thisDir = new DirectoryInfo(FolderName);
            if (!thisDir.Exists)
            {
                try
                {
                    System.IO.Directory.CreateDirectory(FolderName);
                    retval = true;
                }
                catch
                {
                }
            }
            return retval;
        }
        /// <summary>
        /// Each call logs in and out again on the shared _valnetix session.
        /// </summary>
        private DirVW MakeFolder(string ProjectName, DirVW ParentDirectory, string FolderName)
        {
            string Status = "";
            _valnetix.Login(_userName, _password, ref Status);
            // The new folder is described only by its title and parent id. The service's reply is
            // returned, and later uploads target that reply rather than ND.
            DirVW ND = new DirVW();
            ND.title = FolderName;
            ND.parentHierarchyNode = ParentDirectory.id;
            DirVW NewDir = _valnetix.MakeFileDirectory(ProjectName, ND);
            _valnetix.Logout();
            return NewDir;
        }
        /// <summary>
        /// Looks up a direct subfolder of ParentDirectory by title, comparing with ToUpper, so
        /// 'plans' finds 'Plans'; the first match wins. A null parent returns null without any
        /// service call. ProjectName receives whatever loopfolders passes, which SynkUp sets to the
        /// project number.
        /// </summary>
        private DirVW DoesFolderExist(string ProjectName, DirVW ParentDirectory, string FolderName)
        {
            if (ParentDirectory == null) return null;
            string Status = "";
            _valnetix.Login(_userName, _password, ref Status);
            DirVW[] SubDirs = _valnetix.GetSubDirectories(ProjectName, ParentDirectory.id);
            foreach (DirVW Dir in SubDirs)
            {
                if (Dir.title.ToUpper() == FolderName.ToUpper())
                    return Dir;
            }
            _valnetix.Logout();
            return null;
        }
        /// <summary>
        /// Uploads a local folder tree into a remote one. When FirstFolder is true, it first
        /// uploads the files directly in strPath into ParentDirectory. Then, for each local
        /// subfolder, it finds the remote folder of the same name (or creates it when
        /// CreateLocalFolders is set), uploads that subfolder's files into it, and with
        /// IncludeSubDirs recurses with FirstFolder false. The recursive call skips its own file
        /// pass, since the caller's loop already uploaded those files, and only goes deeper.
        /// </summary>
        private void loopfolders(string ProjectName, DirVW ParentDirectory, string strPath, bool FirstFolder, bool CreateLocalFolders, bool IncludeSubDirs,
                                bool CheckMD5Hash, bool CheckTime, string LogFilename, int FolderCnt, string FullFolderName, BackgroundWorker bw)
        {
            // A pending cancellation makes the call do nothing.
            if (bw.CancellationPending)
            {
            }
            else
            {
                // A trailing separator is added because child paths are built below as strPath +
                // MyDir.Name. For example, 'D:\Up' becomes 'D:\Up\', so the child is 'D:\Up\Sub'
                // and not 'D:\UpSub'.
                if (!strPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    strPath = strPath + System.IO.Path.DirectorySeparatorChar;
                }

                DirectoryInfo di = new DirectoryInfo(strPath);
                if (FirstFolder)
                {
                    // ********************* FIRST GET FILES
                    FolderCnt += 1;
                    BwMetods bwm = new BwMetods();

                    // GetFiles without options lists only this folder's own files. Subfolders are
                    // handled by the loop further down.
                    FileInfo[] fis = di.GetFiles();
                    int TotFiles = fis.Length;
                    int filepos = 0;
                    foreach (FileInfo MyFile in fis)
                    {
                        if (bw.CancellationPending)
                        {
                            return;
                        }
                        filepos++;
                        // Progress is per folder: 100 / TotFiles * filepos, so the 2nd of 8 files
                        // gives 25. Skipped files advance filepos too, so the last file of a
                        // non-empty folder reports 100.
                        double progressProcent = 100.0d / TotFiles * filepos;
                        BwFileHelper FileHelper = new BwFileHelper();
                        FileHelper.fileName = MyFile.Name;
                        FileHelper.created = MyFile.LastWriteTime;
                        FileHelper.size = MyFile.Length;
                        FileHelper.foldername = di.Name;
                        // Names starting with '~$', names containing '[Bws-', Thumbs.db and any
                        // full path listed in ResolvedFilesList only raise a 'ShowProgress' event
                        // and are not uploaded.
                        if ((MyFile.Name.StartsWith("~$", System.StringComparison.CurrentCultureIgnoreCase)) | (MyFile.Name.LastIndexOf("[Bws-") != -1))
                        {
                            ProgressEventArgs prgPar = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, "", MyFile.FullName, FolderCnt, FileHelper, "ShowProgress");
                            OnProgressChange(prgPar);
                        }
                        else if (MyFile.Name.Equals(System.Convert.ToString("Thumbs.db"), System.StringComparison.CurrentCultureIgnoreCase))
                        {
                            ProgressEventArgs prgPar = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, "", MyFile.FullName, FolderCnt, FileHelper, "ShowProgress");
                            OnProgressChange(prgPar);
                        }
                        else if (ResolvedFilesList.ContainsKey(MyFile.FullName))
                        {
                            ProgressEventArgs prgPar = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, "", MyFile.FullName, FolderCnt, FileHelper, "ShowProgress");
                            OnProgressChange(prgPar);
                        }
                        else
                        {

                            ProgressEventArgs preEventarg = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, "", MyFile.FullName, FolderCnt, FileHelper, "Upload Started");
                            OnProgressChange(preEventarg);
                            // filestatus is passed by ref into BW_UploadeFile, so the second log
                            // line and the completion event show the status the upload set.
                            string filestatus = "Upload";
                            // Log columns: project, remote folder id, remote folder path, an empty
                            // file-id column, name, size, time and status.
                            BwMetods.WriteLogfile(LogFilename, "\t" + ProjectName + "\t" +
                                                                        ParentDirectory.id.ToString() + "\t" + FullFolderName + "\t\t" +
                                                                        MyFile.Name + "\t" + MyFile.Length.ToString() + "\t" +
                                                                        System.DateTime.Now.ToString() + "\t" + filestatus + " Started.", false, true);
                            bool returncode = bwm.BW_UploadeFile(_userName, _password, MyFile.FullName, ProjectName,
                                                         ParentDirectory.id, "", CheckMD5Hash, CheckTime, ref filestatus);


                            BwMetods.WriteLogfile(LogFilename, "\t" + ProjectName + "\t" +
                                                                        ParentDirectory.id.ToString() + "\t" + FullFolderName + "\t\t" +
                                                                        MyFile.Name + "\t" + MyFile.Length.ToString() + "\t" +
                                                                        System.DateTime.Now.ToString() + "\t" + filestatus, false, true);
                            ProgressCompletedEventArgs preEventargCmp = new ProgressCompletedEventArgs(MyFile.FullName, "Upload", filestatus, "", FileHelper);
                            OnProgressCompletedChange(preEventargCmp);
                        }
                    }
                }
                //***************************** THEN FOLDERS
                DirectoryInfo[] dis = di.GetDirectories();
                // Subfolders are handled in the order GetDirectories returns them. Cancellation
                // here ends the loop, while cancellation inside a file loop returns from the whole
                // call.
                foreach (DirectoryInfo MyDir in dis)
                {
                    if (bw.CancellationPending)
                    {
                        break;
                    }
                    FolderCnt += 1;
                    // Remote subfolders are matched by name case-insensitively, so a local 'plans'
                    // uploads into an existing remote 'Plans'. A subfolder with no match that may
                    // not be created is skipped together with its subtree.
                    DirVW LocalSubDir = DoesFolderExist(ProjectName, ParentDirectory, MyDir.Name);
                    if (LocalSubDir == null)
                    {
                        if (CreateLocalFolders)
                            LocalSubDir = MakeFolder(ProjectName, ParentDirectory, MyDir.Name);
                    }
                    if (LocalSubDir != null)
                    {
                        BwMetods bwm = new BwMetods();

                        FileInfo[] fis = MyDir.GetFiles();
                        int TotFiles = fis.Length;
                        int filepos = 0;
                        foreach (FileInfo MyFile in fis)
                        {
                            if (bw.CancellationPending)
                            {
                                return;
                            }
                            filepos++;
                            double progressProcent = 100.0d / TotFiles * filepos;
                            BwFileHelper FileHelper = new BwFileHelper();
                            FileHelper.fileName = MyFile.Name;
                            FileHelper.created = MyFile.LastWriteTime;
                            FileHelper.size = MyFile.Length;
                            FileHelper.foldername = MyDir.Name;
                            if ((MyFile.Name.StartsWith("~$", System.StringComparison.CurrentCultureIgnoreCase)) | (MyFile.Name.LastIndexOf("[Bws-") != -1))
                            {
                                ProgressEventArgs prgPar = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, "", MyFile.FullName, FolderCnt, FileHelper, "ShowProgress");
                                OnProgressChange(prgPar);
                            }
                            else if (MyFile.Name.Equals(System.Convert.ToString("Thumbs.db"), System.StringComparison.CurrentCultureIgnoreCase))
                            {
                                ProgressEventArgs prgPar = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, "", MyFile.FullName, FolderCnt, FileHelper, "ShowProgress");
                                OnProgressChange(prgPar);
                            }
                            else if (ResolvedFilesList.ContainsKey(MyFile.FullName))
                            {
                                ProgressEventArgs prgPar = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, "", MyFile.FullName, FolderCnt, FileHelper, "ShowProgress");
                                OnProgressChange(prgPar);
                            }
                            else
                            {

                                ProgressEventArgs preEventarg = new ProgressEventArgs((int)progressProcent, filepos, TotFiles, "", MyFile.FullName, FolderCnt, FileHelper, "Upload Started");
                                OnProgressChange(preEventarg);
                                // filestatus starts empty here, unlike the 'Upload' in the first
                                // pass, so the 'Started' log line for subfolder files has no
                                // status word before it.
                                string filestatus = "";
                                BwMetods.WriteLogfile(LogFilename, "\t" + ProjectName + "\t" +
                                                                            ParentDirectory.id + "\t" + FullFolderName + "\\" + LocalSubDir.title + "\t\t" +
                                                                            MyFile.Name + "\t" + MyFile.Length.ToString() + "\t" +
                                                                            System.DateTime.Now.ToString() + "\t" + filestatus + " Started.", false, true);
                                // Files go into LocalSubDir, the remote folder that was matched or
                                // created for MyDir.
                                bool returncode = bwm.BW_UploadeFile(_userName, _password, MyFile.FullName, ProjectName,
                                                             LocalSubDir.id, "", CheckMD5Hash, CheckTime, ref filestatus);

                                BwMetods.WriteLogfile(LogFilename, "\t" + ProjectName + "\t" +
                                                                            ParentDirectory.id + "\t" + FullFolderName + "\\" + LocalSubDir.title + "\t\t" +
                                                                            MyFile.Name + "\t" + MyFile.Length.ToString() + "\t" +
                                                                            System.DateTime.Now.ToString() + "\t" + filestatus, false, true);
                                ProgressCompletedEventArgs preEventargCmp = new ProgressCompletedEventArgs(MyFile.FullName, "Upload", filestatus, "", FileHelper);
                                OnProgressCompletedChange(preEventargCmp);
                            }
                        }
                    }
                    // FolderCnt is passed by value, so counts made inside the child call do not
                    // flow back into this loop.
                    if (IncludeSubDirs && LocalSubDir != null) loopfolders(ProjectName, LocalSubDir, strPath + MyDir.Name, false, CreateLocalFolders, IncludeSubDirs, CheckMD5Hash, CheckTime, LogFilename, FolderCnt, FullFolderName + "\\" + LocalSubDir.title, bw);
                }
            }
        }
        /// <summary>
        /// Starts an upload. It stores the credentials used by the per-file uploads and by the
        /// folder lookups and creations, opens a new session, finds the remote start folder and
        /// hands InitFolder to loopfolders as the first folder. A failed login or a missing remote
        /// folder is reported in a message box and ends the call.
        /// </summary>
        public void SynkUp(string UserName, string Password, string ProjectName, string ProjectNumber, int FolderId, int ParentFolderId,
                                            bool CreatFolders, bool DownLoadFiles, bool IncludeSubDirs, bool CheckMD5Hash, bool CheckTime,
                                            string InitFolder, string LogFilename, BackgroundWorker bw)
        {
            _userName = UserName;
            _password = Password;

            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string Status = "";
            bool Success = _valnetix.Login(_userName, _password, ref Status);
            if (!Success)
            {
                System.Windows.Forms.MessageBox.Show("Error logging in.");
                return;
            }
            DirVW Dir = null;
            // ParentFolderId -1 selects the project's top folder, with the old-database fallback.
            // Any other value loads FolderId itself, so ParentFolderId only chooses between the
            // two lookups.
            if (ParentFolderId == -1)
            {
                Dir = _valnetix.GetTopDirectory(ProjectNumber);
                if (Dir == null)
                {
                    Dir = _valnetix.GetTopDirFromOldDb(ProjectNumber);
                }
            }
            else
            {
                Dir = _valnetix.GetDirectory(ProjectNumber, FolderId);
            }
            if (Dir == null)
            {
                System.Windows.Forms.MessageBox.Show("Directory on Byggewb not found.");
                return;
            }
            // The remote folder title seeds the path shown in log lines, and the project number
            // goes into loopfolders' ProjectName slot.
            loopfolders(ProjectNumber, Dir, InitFolder, true, CreatFolders, IncludeSubDirs,
                        CheckMD5Hash, CheckTime, LogFilename, 0, Dir.title, bw);
        }
        /// <summary>
        /// A one-shot lookup: it stores the credentials, logs a new session in without checking the
        /// result, fetches the folder holding the file, then logs out.
        /// </summary>
        public DirVW GetFolderFromFileId(string UserName, string Password, int FileId)
        {
            DirVW Dir = null;
            _userName = UserName;
            _password = Password;

            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string Status = "";
            _valnetix.Login(UserName, Password, ref Status);
            Dir = _valnetix.GetFileDirectory(FileId);
            _valnetix.Logout();
            return Dir;
        }
        /// <summary>
        /// Same one-shot pattern as GetFolderFromFileId, fetching a folder by its id within the
        /// project.
        /// </summary>
        public DirVW GetFolderFromId(string UserName, string Password, string ProjectNumber, int FolderId)
        {
            DirVW Dir = null;
            _userName = UserName;
            _password = Password;

            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string Status = "";
            _valnetix.Login(UserName, Password, ref Status);
            Dir = _valnetix.GetDirectory(ProjectNumber, FolderId);
            _valnetix.Logout();
            return Dir;
        }
        /// <summary>
        /// Walks upward by title like New_BwGetFullPath, but on a session it logs in and out
        /// itself. B under A under top T returns 'T\A\B', and the walk ends at a parent id of 0 or
        /// a lookup that returns id 0.
        /// </summary>
        public string BwGetFullPath(string UserName, string Password, string ProjectNumber, DirVW CurrentDirectory)
        {
            string fullpath = CurrentDirectory.id.ToString();
            string MyFolderName = CurrentDirectory.title;
            bool whiletrue = true;
            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string Err = "";
            _valnetix.Login(UserName, Password, ref Err);
            DirVW theDirectory = CurrentDirectory;
            while (whiletrue)
            {
                if (theDirectory.parentHierarchyNode == 0) break;
                theDirectory = _valnetix.GetDirectory(ProjectNumber, theDirectory.parentHierarchyNode);
                if (theDirectory.id == 0) break;
                MyFolderName = theDirectory.title + "\\" + MyFolderName;
            }
            _valnetix.Logout();
            return MyFolderName;
        }

        /// <summary>
        /// Returns the folder, or null when the service returns null or a folder with id 0, so
        /// callers need only a null check.
        /// </summary>
        public DirVW BwGetDirectory(string UserName, string Password, string ProjectNumber, int DirectoryId)
        {
            DirVW retval = null;
            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string Err = "";
            _valnetix.Login(UserName, Password, ref Err);
            retval = _valnetix.GetDirectory(ProjectNumber, DirectoryId);
            if (retval == null) return null;
            if (retval.id == 0) return null;
            _valnetix.Logout();
            return retval;
        }

        /// <summary>
        /// Fills thTree with the cross-references of one drawing. The drawing's own node is always
        /// created, but only names ending in '.dwg' (any case) go on to the service. With
        /// ShowTrueTree, each xref node is expanded at once with no name filter. Otherwise an xref
        /// is added only when GetFileTypesFromList returns an empty string for its name against
        /// XrefListDone, and the kept nodes are expanded after all top-level nodes exist. Any
        /// exception ends the fill silently, and finally logs the session out.
        /// </summary>
        public void GetXrefs(string UserName, string Password, string ProjectNumber, string ProjectName, int fileid, TreeView thTree,
            BwFileHelper BwFile, ref List<LoadedXrefs> UsedXrefs, bool ShowXrefsAsTree, bool ShowTrueTree)
        {
            BwMetods bw = new BwMetods();
            TreeNode MainNode = bw.CreateMainNode(thTree, BwFile, BwFile.fileName, BwFile.ref1, BwFile.version.ToString(), BwFile.revName);
            if (!BwFile.fileName.ToLower().EndsWith(".dwg")) return;
            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string Err = "";
            _valnetix.Login(UserName, Password, ref Err);
            try
            {
                FileVW[] bwfiles = _valnetix.GetXrefs(ProjectNumber, fileid);
                List<BwFileHelper> XrefListDone = new List<BwFileHelper>();
                List<TreeNode> XrefTreeNodes = new List<TreeNode>();
                foreach (FileVW _file in bwfiles)
                {
                    string Pingfile = "";
                    if (!ShowTrueTree) Pingfile = bw.GetFileTypesFromList(XrefListDone, _file.name);
                    if (Pingfile == "")
                    {
                        MetadataVW metadata = _file.metadata;
                        BwFileHelper FileHelper = new BwFileHelper();
                        FileHelper.projectnumber = ProjectNumber;
                        FileHelper.projectname = ProjectName;
                        bw.FillMetaStructure(ref FileHelper, _file);
                        BwFileHelper BwXrefFileHelper = new BwFileHelper();
                        TreeNode TreeXrefs = bw.FillXrefs(thTree, MainNode, FileHelper, _file.name, metadata.@ref, _file.type.ToUpper(), FileHelper.filepath, "", metadata.version.ToString(), metadata.revName);
                        // XrefListDone holds helpers with only the name set, in fileName and note,
                        // and later GetFileTypesFromList calls are checked against them.
                        BwXrefFileHelper.fileName = _file.name;
                        BwXrefFileHelper.note = _file.name;
                        XrefListDone.Add(BwXrefFileHelper);
                        XrefTreeNodes.Add(TreeXrefs);
                        if (ShowTrueTree) GetXrefsRecursive(thTree, TreeXrefs, ProjectNumber, _file.id, ref XrefListDone, ref UsedXrefs, ShowXrefsAsTree, ShowTrueTree);
                    }
                }
                if (!ShowTrueTree)
                {
                    foreach (TreeNode tn in XrefTreeNodes)
                    {
                        // Each node's Tag supplies the project number and file id for its
                        // expansion. A Tag that is not a BwFileHelper gives null here and throws,
                        // and the catch below swallows it.
                        BwFileHelper BwXrefFileHelper1 = tn.Tag as BwFileHelper;
                        GetXrefsRecursive(thTree, tn, BwXrefFileHelper1.projectnumber, BwXrefFileHelper1.fileid,
                                        ref XrefListDone, ref UsedXrefs, ShowXrefsAsTree, ShowTrueTree);
                    }
                }
            }
            catch
            {
                //Nothing found
            }
            finally
            {
                _valnetix.Logout();
            }

            return;

        }
        /// <summary>
        /// Adds the xrefs of one file under MainNode and expands each in turn. DoneFiles is shared
        /// for the name check, and UsedXrefs serves as a cache of files already expanded. A cached
        /// file is rebuilt from its stored list without calling the service: with ShowXrefsAsTree
        /// each child nests under its own new node, otherwise all land flat under MainNode. A file
        /// fetched from the service always expands its children under MainNode, and after a fetch,
        /// even a failed one, the kept xrefs are stored in UsedXrefs.
        /// </summary>
        private void GetXrefsRecursive(TreeView ThTree, TreeNode MainNode, string ProjectNumber, int fileid, ref List<BwFileHelper> DoneFiles,
                                ref List<LoadedXrefs> UsedXrefs, bool ShowXrefsAsTree, bool ShowTrueTree)
        {
            // A file that is already being expanded further up this branch is not expanded again,
            // so drawings that reference each other end the branch.
            string branchKey = ProjectNumber + "|" + fileid;
            if (!XrefsOnBranch.Add(branchKey)) return;
            BwMetods bw = new BwMetods();
            List<BwFileHelper> XrefsAlreadySearched = new List<BwFileHelper>();
            foreach (LoadedXrefs Loaded in UsedXrefs)
            {
                // The cache is looked up by project number and file id, and the first matching
                // entry is used.
                if (Loaded.projectnumber == ProjectNumber)
                {
                    if (Loaded.Fileid == fileid)
                    {
                        List<BwFileHelper> MyXrefs = Loaded.Xrefs;
                        foreach (BwFileHelper FileHelper in MyXrefs)
                        {
                            BwFileHelper BwXrefFileHelper = new BwFileHelper();
                            TreeNode TreeXrefs = bw.FillXrefs(ThTree, MainNode, FileHelper, FileHelper.fileName, FileHelper.ref1, FileHelper.type, FileHelper.filepath, "", FileHelper.version.ToString(), FileHelper.revName);
                            if (ShowXrefsAsTree)
                            {
                                GetXrefsRecursive(ThTree, TreeXrefs, FileHelper.projectnumber, FileHelper.fileid, ref DoneFiles, ref UsedXrefs,
                                    ShowXrefsAsTree, ShowTrueTree);
                            }
                            else
                            {
                                GetXrefsRecursive(ThTree, MainNode, FileHelper.projectnumber, FileHelper.fileid, ref DoneFiles, ref UsedXrefs,
                                    ShowXrefsAsTree, ShowTrueTree);
                            }
                        }
                        // The branch key is released on both exits, so the same file can still be
                        // expanded on a sibling branch.
                        XrefsOnBranch.Remove(branchKey);
                        return;
                    }
                }
            }
            try
            {
                FileVW[] bwfiles = _valnetix.GetXrefs(ProjectNumber, fileid);
                foreach (FileVW _file in bwfiles)
                {
                    string Pingfile = "";
                    // As in GetXrefs, the name check applies only when ShowTrueTree is off.
                    // DoneFiles grows across the whole fill, so a name seen anywhere earlier is
                    // not added again.
                    if (!ShowTrueTree) Pingfile = bw.GetFileTypesFromList(DoneFiles, _file.name);
                    if (Pingfile == "")
                    {
                        MetadataVW metadata = _file.metadata;
                        BwFileHelper FileHelper = new BwFileHelper();
                        FileHelper.projectnumber = ProjectNumber;
                        bw.FillMetaStructure(ref FileHelper, _file);
                        // Only xrefs that pass the name check are cached, so a later cache hit
                        // rebuilds just those.
                        XrefsAlreadySearched.Add(FileHelper);
                        BwFileHelper BwXrefFileHelper = new BwFileHelper();
                        TreeNode TreeXrefs = bw.FillXrefs(ThTree, MainNode, FileHelper, _file.name, metadata.@ref, _file.type.ToUpper(), FileHelper.filepath, "", metadata.version.ToString(), metadata.revName);
                        BwXrefFileHelper.fileName = _file.name;
                        BwXrefFileHelper.note = _file.name;
                        DoneFiles.Add(BwXrefFileHelper);
                        GetXrefsRecursive(ThTree, MainNode, ProjectNumber, _file.id, ref DoneFiles, ref UsedXrefs, ShowXrefsAsTree, ShowTrueTree);
                    }
                }
            }
            catch
            {
                //Nothing found
            }
            try
            {
                LoadedXrefs Loaded = new LoadedXrefs();
                Loaded.projectnumber = ProjectNumber;
                Loaded.Fileid = fileid;
                Loaded.BwFile = MainNode.Tag as BwFileHelper;
                Loaded.Xrefs = XrefsAlreadySearched;
                UsedXrefs.Add(Loaded);
            }
            catch (Exception Ex)
            {
                // Any exception while recording the cache entry is shown in a message box and not
                // rethrown.
                MessageBox.Show(Ex.Message.ToString());
            }
            XrefsOnBranch.Remove(branchKey);
        }

        // The files (project number and file id) that GetXrefsRecursive is expanding on the current branch.
        private HashSet<string> XrefsOnBranch = new HashSet<string>();

        /// <summary>
        /// A cache entry for one expanded file. Project number and file id form the key that
        /// GetXrefsRecursive matches, BwFile is the helper of the node it was recorded under, and
        /// Xrefs lists the xrefs kept for it. The defaults are an empty string, 0 and null.
        /// </summary>
        public class LoadedXrefs
        {
            private string _projectnumber = "";
            public string projectnumber
            {
                set { _projectnumber = value; }
                get { return _projectnumber; }
            }
            private int _Fileid = 0;
            public int Fileid
            {
                set { _Fileid = value; }
                get { return _Fileid; }
            }
            private BwFileHelper _bwFile = null;
            public BwFileHelper BwFile
            {
                set { _bwFile = value; }
                get { return _bwFile; }
            }
            private List<BwFileHelper> _Xrefs = null;
            public List<BwFileHelper> Xrefs
            {
                set { _Xrefs = value; }
                get { return _Xrefs; }
            }
        }

        /// <summary>
        /// InProgress is the default for every event. Only the first BWSearchFiles overload sets
        /// Finished, at its end, or Error, on a refused login.
        /// </summary>
        public enum ProgressState { InProgress, Finished, Error }

        /// <summary>
        /// Data for one prg event. The meaning of each slot depends on _type, which this class sets
        /// to 'Search', 'Download Started', 'Upload Started' or 'ShowProgress'.
        /// </summary>
        public class ProgressEventArgs : EventArgs
        {
            /// <summary>
            /// prgValue is a percentage, prgCount the position and maxCount the total of the
            /// current list. previewfile and fullPath hold whatever each event type puts there,
            /// such as a preview error for downloads or the local file path for uploads.
            /// </summary>
            public int prgValue = 0;
            public int prgCount = 0;
            public int maxCount = 0;
            public string previewfile = "";
            public string fullPath = "";
            public int folderCount = 0;
            /// <summary>
            /// Starts as a new helper but is replaced by the constructor argument, which may be
            /// null; reading through BwFile avoids the null.
            /// </summary>
            public BwFileHelper BW_fileinfo = new BwFileHelper();
            public string _type = "";
            /// <summary>
            /// Read by the search handler: each match comes as InProgress with NumberOfFiles -1,
            /// the end as Finished (or Error, with Msg) carrying the count of searched entries.
            /// </summary>
            public ProgressState ProgressStatus = ProgressState.InProgress;
            public int NumberOfFiles = -1;
            public int IntValue = 0;
            public string Msg = "", StringValue = "", StringValue2 = "";
            /// <summary>
            /// Never returns null. A null BW_fileinfo yields a fresh empty helper on every read, so
            /// changes made to it are not kept.
            /// </summary>
            public BwFileHelper BwFile { get { return BW_fileinfo ?? new BwFileHelper(); } }
            public ProgressEventArgs(int PrgValue, int PrgCount, int MaxCount, string Previewfile, string FullPath, int FolderCount, BwFileHelper BW_Fileinfo, string ProsessType)
            {
                prgValue = PrgValue;
                prgCount = PrgCount;
                maxCount = MaxCount;
                previewfile = Previewfile;
                fullPath = FullPath;
                folderCount = FolderCount;
                BW_fileinfo = BW_Fileinfo;
                _type = ProsessType;
            }


            public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

            /// <summary>
            /// An event declared on the args object itself, raised only through the protected
            /// OnInternalCmd.
            /// </summary>
            public event ProgressEventHandler InternalCmd;

            protected virtual void OnInternalCmd(ProgressEventArgs e)
            {
                //if the delegate is not a null referance fire it.
                if (InternalCmd != null) InternalCmd(this, e);
            }
        }
        /// <summary>
        /// Data for one prgCmp event, raised once per file after a download or upload attempt.
        /// _type is 'Download' or 'Upload' and _status is the transfer's status string. _fullPath
        /// holds the download result or the uploaded file's path, and _information is always empty
        /// in this class.
        /// </summary>
        public class ProgressCompletedEventArgs : EventArgs
        {
            public string _fullPath = "";
            public string _type = "";
            public string _status = "";
            public string _information = "";
            public BwFileHelper _bW_fileinfo = new BwFileHelper();
            public ProgressCompletedEventArgs(string FullPath, string Type, string Status, string Information, BwFileHelper BW_Fileinfo)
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
                //if the delegate is not a null referance fire it.
                if (ProgressCompletedCmd != null) ProgressCompletedCmd(this, e);
            }
        }

        /// <summary>
        /// prg and prgCmp are the only outward channels for scan results. Handlers run
        /// synchronously on the thread running the scan, so a slow handler slows the scan.
        /// </summary>
        public delegate void ProgressHandler(object sender, ProgressEventArgs e);
        public event ProgressHandler prg;
        public delegate void ProgressCompleteHandler(object sender, ProgressCompletedEventArgs e);
        public event ProgressCompleteHandler prgCmp;

        /// <summary>
        /// Virtual, so a subclass can intercept every progress event. With no subscriber the event
        /// is simply dropped.
        /// </summary>
        public virtual void OnProgressChange(BwEnums.ProgressEventArgs e)
        {
            if (prg != null)
            {
                //if the delegate is not a null referance fire it.
                prg(this, e);
            }
        }
        /// <summary>
        /// Same pattern for completion events: one per attempted transfer, and nothing is raised
        /// when no handler is attached.
        /// </summary>
        public virtual void OnProgressCompletedChange(BwEnums.ProgressCompletedEventArgs e)
        {
            if (prgCmp != null)
            {
                //if the delegate is not a null referance fire it.
                prgCmp(this, e);
            }
        }

    }
}
