/*
 * Wraps a remote file service client (ValneTixBLL) with the local-side work around it. It
 * downloads files into folders using MD5 and size checks, a temporary cache and rotating numbered
 * backups, decides whether an upload is needed and sends it, copies service metadata into
 * BwFileHelper objects, makes previews no larger than 400 pixels, and builds paths, log files and
 * WinForms tree and list entries. Downloads flow from DownloadPreview into BW_DownloadFile, which
 * calls FixFileBackups before writing. Uploads flow from BW_UploadeFile through IsFileEqual and
 * SearchFile to CompareFileDates. Several instance methods share the _valnetix client, while
 * BW_DownloadFile, BW_UploadeFile and DoSynkTreelist each create a client of their own; the log
 * and path helpers are static and build on getUsingPath and CreateCatalog.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using BwWrapper.dk.valnetix.ws;
using System.Collections.Generic;


namespace BwWrapper
{
    /// <summary>
    /// Has two instance fields, the _valnetix client and LastOutput; everything else a method needs
    /// is passed in, and the file, log and path helpers are static.
    /// </summary>
    public class BwMetods
    {
        /// <summary>
        /// Status of a local file in a files grid; New marks a file made locally and not yet
        /// uploaded.
        /// </summary>
        public enum LocalFileStatus { New }
        /// <summary>
        /// The status text of the last BW_DownloadFile on this object.
        /// </summary>
        public string LastOutput = "";
        //***********************************************************************************************************************************
        public static int CompareFileDates(DateTime LocalFile, DateTime BwTime)
        {
            // Returns the sign of LocalFile.CompareTo(BwTime): negative when LocalFile is earlier,
            // zero when the ticks are equal and positive when it is later. BW_UploadeFile passes
            // times cut to whole minutes, so a few seconds' difference counts as equal.
            int RetVal = 0;
            try
            {
                RetVal = LocalFile.CompareTo(BwTime);
            }
            catch (ArgumentException)
            {

            }
            return RetVal;
        }
        //***********************************************************************************************************************************
        public string BW_DownloadFile(string UserName, string Password, string ProjectNumber, int FolderId, int fileid, DateTime UploadedTime, string Folder, ref string DowLoadStatus, string OriginalFolder, int Backups, bool CheckMD5Hash, bool CheckTime, bool KeepBWDateTime, bool HideBackupFiles, string ConfirmedPath)
        {
            // Opens a session on a client of its own rather than on _valnetix. The finally block
            // logs it out on every path that gets past Login, including the early returns inside
            // the try.
            ValneTixBLL valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string loginVW = "";
            valnetix.Login(UserName, Password, ref loginVW);
            string filepath = "";
            // bwm is used only to reach the instance method GetLocalFilesCatalog for the temporary
            // cache path.
            BwMetods bwm = new BwMetods();


            FileVW file = new FileVW();
            try
            {
                // This first GetFile call, with false, supplies the name, size and metadata for
                // the checks below; the bytes written later come from the second call, made with
                // true. On the early returns the result is the id as text, not a path, and
                // DowLoadStatus says why.
                file = valnetix.GetFile(ProjectNumber, fileid, false);
                if (file == null)
                {
                    DowLoadStatus = "Wrong id.";
                    return fileid.ToString();
                }
                if (file.name == null)
                {
                    DowLoadStatus = "Missing file.";
                    return fileid.ToString();
                }
                // Keeps the name sent by the service from reaching outside Folder: a name such as
                // ..\x.dwg or sub\x.dwg is refused before it is joined to any local path.
                if (!IsPlainFileName(file.name))
                {
                    DowLoadStatus = "Wrong file name.";
                    return fileid.ToString();
                }

                MetadataVW MetaData = file.metadata;
                string LocalFileName = "";
                FileInfo LocalFileInfo = null;
                // With CheckMD5Hash, three local copies are tried in order before any bytes are
                // fetched. They are the file already in Folder (equal size and MD5 needed), a copy
                // under ConfirmedPath and a copy in the temporary Downloads\Files cache (each
                // needs only an equal MD5). The first match ends the method without the second
                // GetFile call.
                if (CheckMD5Hash)
                {
                    if (file.name != null)
                    {
                        LocalFileName = Folder + "\\" + file.name;
                        LocalFileInfo = new FileInfo(LocalFileName);
                        if (LocalFileInfo.Exists)
                        {
                            // The size test comes first, so the hash is computed only for a file
                            // that can match.
                            if (LocalFileInfo.Length == file.size)
                            {
                                //Check MD5
                                MD5 md = new MD5();
                                String md5 = md.MD5Hash(LocalFileName);
                                if (MetaData.MD5 == md5)
                                {
                                    DowLoadStatus = "Completed. Equal OK";
                                    return LocalFileName;
                                }
                            }
                        }
                    }
                    FileInfo confirmedFileInfo = null;
                    // An empty ConfirmedPath skips this step. A match is copied over any file of
                    // that name in OriginalFolder and the path of that copy is returned. This
                    // return and the cache one below leave DowLoadStatus as the caller passed it,
                    // and finally copies it into LastOutput.
                    if (ConfirmedPath != "")
                    {
                        confirmedFileInfo = new FileInfo(ConfirmedPath + "\\" + file.name);
                        if (confirmedFileInfo.Exists)
                        {
                            MD5 md = new MD5();
                            String md5 = md.MD5Hash(confirmedFileInfo.FullName);
                            if (file.metadata.MD5 == md5)
                            {
                                confirmedFileInfo.CopyTo(OriginalFolder + "\\" + confirmedFileInfo.Name, true);
                                return OriginalFolder + "\\" + confirmedFileInfo.Name;
                            }
                        }
                    }
                    // With an empty InitPath and GetTempPath true, this resolves to the temp
                    // folder plus the default work folder name plus \Downloads\Files. The folder
                    // is not created here, so a missing cache simply fails the Exists test.
                    string TmpDir = bwm.GetLocalFilesCatalog("", "\\Downloads\\Files", false, true); ;
                    confirmedFileInfo = new FileInfo(TmpDir + "\\" + file.name);
                    if (confirmedFileInfo.Exists)
                    {
                        MD5 md = new MD5();
                        String md5 = md.MD5Hash(confirmedFileInfo.FullName);
                        if (file.metadata.MD5 == md5)
                        {
                            confirmedFileInfo.CopyTo(OriginalFolder + "\\" + confirmedFileInfo.Name, true);
                            return OriginalFolder + "\\" + confirmedFileInfo.Name;
                        }
                    }
                }

                // The service time is converted to local time and cut to whole minutes, so
                // 14:37:52 becomes 14:37:00. It is taken from the first GetFile result and applied
                // only when KeepBWDateTime is set.
                DateTime tmp = MetaData.mdate.ToLocalTime();
                DateTime OtherFileTime = new DateTime(tmp.Year,tmp.Month,tmp.Day,tmp.Hour,tmp.Minute,0);

                // Second fetch, this time with true; its dataHandler holds the bytes that get
                // written. The name is checked again because this is a separate response, and a
                // null response ends with the BW No File. status.
                file = valnetix.GetFile(ProjectNumber, fileid, true);
                if (file != null && !IsPlainFileName(file.name))
                {
                    DowLoadStatus = "Wrong file name.";
                    return filepath;
                }
                if (file != null)
                {
                    // The result of CreateCatalog is not checked; if Folder cannot be made,
                    // WriteAllBytes throws and the catch turns the message into DowLoadStatus.
                    CreateCatalog(Folder);

                    string UsersFilePath = Folder + "\\" + file.name;

                    // Backups rotate the file in OriginalFolder, not in Folder, and only when that
                    // folder exists. This runs before the write, so when OriginalFolder and Folder
                    // are the same, the old content is copied into backup number 1 before
                    // WriteAllBytes replaces it.
                    if (Backups > 0)
                    {
                        if (Directory.Exists(OriginalFolder))
                        {
                            string path = OriginalFolder + "\\" + file.name;
                            FileInfo info = new FileInfo(path);
                            FixFileBackups(info, Backups, HideBackupFiles);
                        }
                    }
                    File.WriteAllBytes(UsersFilePath, file.dataHandler);

                    FileInfo info1 = new FileInfo(UsersFilePath);
                    if (info1.Exists == false)
                    {
                        filepath = "";
                        DowLoadStatus = "Error.";
                    }
                    else
                    {
                        if (KeepBWDateTime)
                        {
                            // Stamping the minute-truncated service time on the file means a later
                            // BW_UploadeFile with CheckTime sees equal minutes and skips the file,
                            // as long as the remote time has not changed since.
                            File.SetLastWriteTime(info1.FullName, OtherFileTime);
                        }
                        filepath = info1.FullName;
                        DowLoadStatus = "Completed. OK";
                    }
                }
                else
                {
                    DowLoadStatus = "BW No File.";
                }
            }
            catch (Exception e)
            {
                // Any exception, from file access or from the service, becomes the status text,
                // and the method returns an empty path.
                DowLoadStatus = e.Message;
            }
            finally
            {
                valnetix.Logout();
                LastOutput = DowLoadStatus;
            }
            return filepath;
        }
        //***********************************************************************************************************************************
        private static bool IsPlainFileName(string name)
        {
            // A name counts as plain when it has no directory part. Path.GetFileName strips
            // everything up to the last separator, so it equals the input only when there is none.
            // The names . and .. are refused separately because they pass that test.
            if (string.IsNullOrEmpty(name)) return false;
            if (name == "." || name == "..") return false;
            return name == Path.GetFileName(name);
        }
        //***********************************************************************************************************************************
        public static void FixFileBackups(FileInfo QuestFile, int MaxBackups, bool HideBackupFiles)
        {
            // Backups sit beside QuestFile as name[Bws-N].ext, with 1 the newest. For plan.dwg,
            // questname is plan, and the pattern plan[Bws-*.dwg finds plan[Bws-1].dwg,
            // plan[Bws-2].dwg and so on, because [ is literal in GetFiles patterns. The directory
            // must exist, as GetFiles runs before any check.
            DirectoryInfo dirinfo = new DirectoryInfo(QuestFile.DirectoryName);
            string questname = QuestFile.Name.Substring(0, QuestFile.Name.Length - QuestFile.Extension.Length);
            FileInfo[] backups = dirinfo.GetFiles(questname + "[Bws-*" + QuestFile.Extension);
            SortedList list = new SortedList();
            ArrayList fileListOrderAndNewNames;
            // With zero backups nothing is touched. The one caller in this class already skips the
            // call unless Backups is above zero.
            if (MaxBackups == 0) return;
            if (backups.Length == 0 & MaxBackups == 0) return;
            int i;
            for (i = backups.GetLowerBound(0); i <= backups.GetUpperBound(0); i++)
            {
                string fullname = backups[i].FullName;
                string name = backups[i].Name;
                // The number between [Bws- and the next ] is the sort key, found
                // case-insensitively: plan[Bws-12].dwg gives 12. A number that does not parse
                // throws FormatException, and two files with the same number, such as [Bws-012]
                // and [Bws-12], make SortedList.Add throw.
                int idx = name.IndexOf("[Bws-", 0, StringComparison.CurrentCultureIgnoreCase);
                string txt = name.Substring(0, idx);
                string numt = name.Substring(idx);
                numt = numt.Substring(5);
                idx = numt.IndexOf("]", 0);
                numt = numt.Substring(0, idx);
                int nr = System.Convert.ToInt32(numt);
                list.Add(nr, fullname);
            }
            // The SortedList orders the paths by backup number, so this list runs from the lowest
            // number upward.
            fileListOrderAndNewNames = new ArrayList();
            IDictionaryEnumerator dictionaryEnumerator;
            dictionaryEnumerator = list.GetEnumerator();
            dictionaryEnumerator.Reset();
            while (dictionaryEnumerator.MoveNext())
            {
                fileListOrderAndNewNames.Add((string)dictionaryEnumerator.Value);
            }
            // Entries from index MaxBackups onward are deleted, which keeps the MaxBackups
            // lowest-numbered files. With MaxBackups 2 and backups 1, 2 and 3, only 3 is removed.
            for (int remBak = fileListOrderAndNewNames.Count - 1; remBak >= MaxBackups; remBak--)
            {
                FileInfo info = new FileInfo((string)fileListOrderAndNewNames[remBak]);
                if (info.Exists) info.Delete();
                fileListOrderAndNewNames.RemoveAt(remBak);
            }
            // The remaining backups move up by one: the file at list index k is copied to number
            // k+2 with a -Tmp suffix, and the original is deleted. Going through temporary names
            // avoids copying 1 onto 2 while 2 still holds its own content. The new number depends
            // on list position, not on the old number, so the numbers 1 and 3 become 2 and 3.
            ArrayList flist = new ArrayList();
            int test = 1;
            for (int back = 0; back < fileListOrderAndNewNames.Count; back++)
            {
                test++;
                FileInfo bakInfo = new FileInfo((string)fileListOrderAndNewNames[back]);
                string tmpfilename = QuestFile.DirectoryName + "\\" + questname + "[Bws-" + test.ToString() + "]" + QuestFile.Extension + "-" + "Tmp";
                FileInfo tmpInfo = bakInfo.CopyTo(tmpfilename, true);
                // Each copy gets the Hidden attribute added or removed to match HideBackupFiles,
                // so changing the option also updates older backups on the next rotation.
                if (HideBackupFiles) File.SetAttributes(tmpInfo.FullName, File.GetAttributes(tmpInfo.FullName) | FileAttributes.Hidden);
                else
                {
                    bool res = (File.GetAttributes(tmpInfo.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden;
                    if (res) File.SetAttributes(tmpInfo.FullName, File.GetAttributes(tmpInfo.FullName) & ~FileAttributes.Hidden);
                }
                bakInfo.Delete();
                flist.Add(tmpInfo.FullName);
            }
            // The current file is copied, not moved, to number 1, so it stays in place for the
            // caller to overwrite. If the file is missing, slot 1 stays free.
            if (QuestFile.Exists)
            {
                string renameSourc_FileName = QuestFile.DirectoryName + "\\" + questname + "[Bws-" + 1.ToString() + "]" + QuestFile.Extension;
                FileInfo renameInfo = QuestFile.CopyTo(renameSourc_FileName, true);
                if (HideBackupFiles) File.SetAttributes(renameInfo.FullName, File.GetAttributes(renameInfo.FullName) | FileAttributes.Hidden);
                else
                {
                    bool res = (File.GetAttributes(renameInfo.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden;
                    if (res) File.SetAttributes(renameInfo.FullName, File.GetAttributes(renameInfo.FullName) & ~FileAttributes.Hidden);
                }
            }
            // Each temporary copy loses its last four characters, the -Tmp suffix, to take its
            // final name. At this step an attribute is set only when HideBackupFiles is true.
            for (int renFiles = 0; renFiles < flist.Count; renFiles++)
            {
                FileInfo info = new FileInfo((string)flist[renFiles]);
                string newfilename = info.FullName.Substring(0, info.FullName.Length - 4);
                FileInfo newinfo = info.CopyTo(newfilename, true);
                if (HideBackupFiles) File.SetAttributes(newinfo.FullName, File.GetAttributes(newinfo.FullName) | FileAttributes.Hidden); 
                info.Delete();
            }
        }
        //*********************************************************************************************************************************************************
        private ValneTixBLL _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
        //***********************************************************************************************************************************
        private void ROYgetTest(string UserName, string Password, string ProjectNumber, int DirId)
        {
            string status = "";
            string loginVW = "";
            _valnetix.Login(UserName, Password, ref loginVW);
            FileVW[] fileVW = _valnetix.GetDistributionFiles(ProjectNumber, ref status);
            DocListingVW[] docListingVW = _valnetix.GetDocListings(ProjectNumber, ref status);
            _valnetix.Logout();
        }
        //***********************************************************************************************************************************
        private FileVW[] GetFilesFromBW(string UserName, string Password, string ProjectNumber, int DirId)
        {
            ROYgetTest(UserName, Password, ProjectNumber, DirId);
            string status = "";
            string loginVW = "";
            _valnetix.Login(UserName, Password, ref loginVW);
            FileVW[] fileVW = _valnetix.GetFilesFromDirectory(ProjectNumber, DirId, false, ref status);
            _valnetix.Logout();
            return fileVW;
        }
        //***********************************************************************************************************************************
        private BwWrapper.dk.valnetix.ws.FileVW GetFileStatusFromBW(BwWrapper.dk.valnetix.ws.FileVW[] Files, string filename)
        {
            BwWrapper.dk.valnetix.ws.FileVW returnFile = new BwWrapper.dk.valnetix.ws.FileVW();
            foreach (FileVW file in Files)
            {
                if (file.name.ToLower() == filename.ToLower()) returnFile = file;
            }
            return returnFile;
        }
        //***********************************************************************************************************************************

        public FileVW[] SearchFile(string UserName, string Password, string ProjectNumber, string filename)
        {
            // The query is a FileVW with only name set, searched across the whole project. Any
            // failure, including a failed login, is swallowed, so an error and a search with no
            // match both give an empty array.
            FileVW searchFile = new FileVW();
            FileVW[] retFileVW = new FileVW[0];
            searchFile.name = filename;
            try
            {
                string login = "";
                _valnetix.Login(UserName, Password, ref login);
                retFileVW = _valnetix.SearchFiles(ProjectNumber, searchFile);
                _valnetix.Logout();
            }
            catch 
            {
            }
            return retFileVW;
        }
        //***********************************************************************************************************************************

        public bool IsFileEqual(string UserName, string Password, string ProjectNumber, int DirId, string FileName, ref BwWrapper.dk.valnetix.ws.MetadataVW metaData, ref DateTime BwSavetime)
        {
            FileVW retFileVW = null;
            bool filesAreEqual = false;
            // Matching is by bare file name through SearchFile, then narrowed to the first hit
            // whose directory id equals DirId, with one GetFileDirectory call per hit. With no hit
            // in that directory the method returns false and leaves metaData and BwSavetime as
            // they were passed.
            FileVW[] retFileVW2 = SearchFile(UserName, Password, ProjectNumber, Path.GetFileName(FileName));
            if (retFileVW2 == null) return false;
            if (retFileVW2.Length == 0) return false;
            string loginVW = "";
            _valnetix.Login(UserName, Password, ref loginVW);
            foreach (FileVW fvw in retFileVW2)
            {
                DirVW dir = _valnetix.GetFileDirectory(fvw.id);
                if (dir.id == DirId)
                {
                    retFileVW = fvw;
                    break;
                }
            }
            _valnetix.Logout();
            if (retFileVW == null) return false;
            if (retFileVW.name != null)
            {
                MetadataVW MetaData = retFileVW.metadata;
                metaData = MetaData;

                // FileName must exist locally, because FileInfo.Length throws
                // FileNotFoundException otherwise; BW_UploadeFile checks this before calling.
                var fileInfo = new FileInfo(FileName);



                // Size is compared first and MD5 only for equal sizes. BwSavetime is set whether
                // or not the contents match, so the upload time check can still use it.
                if (fileInfo.Length == retFileVW.size)
                {
                    MD5 md = new MD5();
                    string md5 = md.MD5Hash(FileName);

                    if (MetaData.MD5 == md5) filesAreEqual = true;
                }

                BwSavetime =  MetaData.mdate.ToLocalTime();
            }
            return filesAreEqual;

        }

        /// <summary>
        /// Looks the file up by id instead of by name and directory, and fills no output data.
        /// Returns false when the local file is missing, the service returns no file, or there is
        /// no metadata or MD5 to compare.
        /// </summary>
        public bool IsFileEqual(string UserName, string Password, string ProjectNumber, int DirId, string FileName, int FileId)
        {
            if (File.Exists(FileName) == false) return false;
            bool filesAreEqual = false;
            string loginVW = "";
            _valnetix.Login(UserName, Password, ref loginVW);
            FileVW fileVW = _valnetix.GetFile(ProjectNumber, FileId, false);
            _valnetix.Logout();
            if (fileVW != null)
            {
                if (fileVW.metadata == null) return false;
                if (fileVW.metadata.MD5 == null) return false;
                FileInfo fileInfo = new FileInfo(FileName);
                if (fileInfo.Length == fileVW.size)
                {
                    MD5 md = new MD5();
                    string md5 = md.MD5Hash(FileName);
                    if (fileVW.metadata.MD5 == md5) filesAreEqual = true;
                }
            }
            return filesAreEqual;
        }
        //***********************************************************************************************************************************
        public bool BW_UploadeFile(string UserName, string Password, string FileName, string ProjectNumber, int DirId, string ActualMd5, bool CheckMD5Hash, bool CheckTime, ref string UpLoadStatus)
        {
            // Returns false when nothing was sent: the local file is missing, the contents are
            // equal, or the remote copy is at least as new. Returns true once an upload was
            // attempted, even if SaveFiles threw; UpLoadStatus then holds the service reply or the
            // error message.
            MetadataVW MetaData = new MetadataVW();
            FileInfo fi = new FileInfo(FileName);
            if (fi.Exists == false) return false;
            DateTime AttachedTime = new DateTime();
            // IsFileEqual runs whatever the flags are. When a copy exists in DirId, it replaces
            // MetaData with the remote metadata and sets AttachedTime, and that metadata is what
            // gets sent with the new upload below.
            bool FilesAreEqual = IsFileEqual(UserName, Password, ProjectNumber, DirId, FileName, ref MetaData,ref AttachedTime );
            if (CheckTime | CheckMD5Hash)
            {
                if (CheckMD5Hash)
                {
                    // FilesAreEqual can also become true here when the local size equals the
                    // remote size and the local hash equals ActualMd5.
                    if (fi.Length == MetaData.size)
                    {
                        MD5 md = new MD5();
                        String md5 = md.MD5Hash(FileName);
                        if (ActualMd5 == md5) FilesAreEqual = true;
                    }
                    if (FilesAreEqual)
                    {
                        UpLoadStatus = "Equal - OK";
                        return false;
                    }
                }
                if (CheckTime)
                {
                    // Both times are cut to whole minutes and compared remote against local. A
                    // remote 10:15 against a local 10:20 gives a negative result and the upload
                    // goes ahead; the same minute, or a later remote time, skips it. With no
                    // remote copy, AttachedTime stays at the default DateTime, the earliest value,
                    // so the upload goes ahead.
                    DateTime Creationlocal = fi.LastWriteTime;
                    DateTime Creationdate = new DateTime(Creationlocal.Year, Creationlocal.Month, Creationlocal.Day, Creationlocal.Hour, Creationlocal.Minute, 0);
                    DateTime AttachedDate = new DateTime(AttachedTime.Year, AttachedTime.Month, AttachedTime.Day, AttachedTime.Hour, AttachedTime.Minute, 0);
                    int CompAns = BwMetods.CompareFileDates(AttachedDate, Creationdate);
                    if (CompAns < 0) { }//On Valnetix - Can write Replace - replace
                    if (CompAns == 0) { UpLoadStatus = "Equal time On Valnetix - OK"; return false; }
                    if (CompAns > 0) { UpLoadStatus = "Newer On Valnetix - OK"; return false; }
                }
            }
            // Like BW_DownloadFile, the upload uses its own client rather than _valnetix.
            ValneTixBLL valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            string loginVW = "";
            valnetix.Login(UserName, Password, ref loginVW);
            FileVW file = new FileVW();
            // A null ref is replaced by an empty string and locked is cleared before the metadata
            // goes out with the file. Name and type come from the local path; type is the
            // extension with its dot, such as .dwg.
            if (MetaData.@ref == null) MetaData.@ref = "";
            file.metadata = MetaData; 
            FileVW[] fileArray = new FileVW[1];
            fileArray[0] = new FileVW();
            fileArray[0].name = Path.GetFileName(FileName);
            fileArray[0].type = Path.GetExtension(FileName);
            MetaData.locked = false;
            fileArray[0].metadata = MetaData;  

            try
            {
                // Reading the bytes happens inside the try, so an unreadable or locked file also
                // ends as a status message rather than an exception.
                fileArray[0].dataHandler = File.ReadAllBytes(FileName);
                string UploadStatus = valnetix.SaveFiles(ProjectNumber, fileArray, DirId);
                UpLoadStatus = UploadStatus;
            }
            catch (Exception e)
            {
                UpLoadStatus = e.Message;
            }
            valnetix.Logout();
            return true;

        }
        //***********************************************************************************************************************************
        private string getSeason(DateTime date)
        {
            DateTime midSumer = lastSundayOfTheMonth(3, DateTime.Today.Year);
            DateTime midWinter = lastSundayOfTheMonth(10, DateTime.Today.Year);

            if (date.ToUniversalTime() >= midSumer.ToUniversalTime() && date <= midWinter.ToUniversalTime())
            {
                return "s-" + Convert.ToString(DateTime.Today.Year);
            }
            else
            {
                return "w-" + Convert.ToString(DateTime.Today.Year + 1);
            }
        }
        //***********************************************************************************************************************************
        private DateTime lastSundayOfTheMonth(int month, int year)
        {
            month++;
            DateTime lastMonth = new DateTime(year, month, 1);

            TimeSpan day = new TimeSpan(1, 0, 0, 0);
            DateTime Returner = lastMonth.Subtract(day);
            while (String.Compare(Returner.DayOfWeek.ToString(), "Sunday", StringComparison.CurrentCultureIgnoreCase) != 0)
                Returner = Returner.Subtract(day);
            return Returner;
        }
        //***********************************************************************************************************************************
        public void FillMetaStructure(ref BwFileHelper fht, FileVW file)
        {
            // fileName, fileid, type and version are copied before the metadata check, so a file
            // without metadata fills those four and leaves the rest of fht as it was. Null strings
            // become empty strings, mdate is stored as local time, and locked comes from the file
            // rather than from the metadata. fht is passed by ref, so the writes reach the caller
            // even if BwFileHelper is a value type.
            MetadataVW meta = new MetadataVW();
            meta = file.metadata;
            fht.fileName = file.name;
            fht.fileid = file.id;
            if (file.type == null) fht.type = ""; else fht.type = file.type;
            fht.version = file.version;
            if (meta == null) return;
            if (meta.docNo == null) fht.docno = ""; else fht.docno = meta.docNo;
            if (meta.revName == null) fht.revName = ""; else fht.revName = meta.revName;
            if (meta.revDate == null) fht.revDate = ""; else fht.revDate = meta.revDate;
            if (meta.scale == null) fht.scale = ""; else fht.scale = meta.scale;
            if (meta.scaleUnit == null) fht.scaleUnit = ""; else fht.scaleUnit = meta.scaleUnit;
            fht.size = meta.size;
            fht.locked = file.locked;
            if (meta.note == null) fht.note = ""; else fht.note = meta.note;
            fht.completionrate = meta.completionRate;
            fht.created = meta.mdate.ToLocalTime();
            if (meta.category  == null) fht.category = ""; else fht.category = meta.category;
            if (meta.@ref == null) fht.ref1 = ""; else fht.ref1 = meta.@ref;
            if (meta.ref2 == null) fht.ref2 = ""; else fht.ref2 = meta.ref2;
            if (meta.ref3 == null) fht.ref3 = ""; else fht.ref3 = meta.ref3;
            if (meta.ref4 == null) fht.ref4 = ""; else fht.ref4 = meta.ref4;

            if (meta.meta1 == null) fht.meta1 = ""; else fht.meta1 = meta.meta1;
            if (meta.meta2 == null) fht.meta2 = ""; else fht.meta2 = meta.meta2;
            if (meta.meta3 == null) fht.meta3 = ""; else fht.meta3 = meta.meta3;
            if (meta.meta4 == null) fht.meta4 = ""; else fht.meta4 = meta.meta4;
            if (meta.meta5 == null) fht.meta5 = ""; else fht.meta5 = meta.meta5;
            if (meta.meta6 == null) fht.meta6 = ""; else fht.meta6 = meta.meta6;
            if (meta.meta7 == null) fht.meta7 = ""; else fht.meta7 = meta.meta7;
            if (meta.meta8 == null) fht.meta8 = ""; else fht.meta8 = meta.meta8;
            if (meta.meta9 == null) fht.meta9 = ""; else fht.meta9 = meta.meta9;
            if (meta.meta10 == null) fht.meta10 = ""; else fht.meta10 = meta.meta10;
            if (meta.meta11 == null) fht.meta11 = ""; else fht.meta11 = meta.meta11;
            if (meta.meta12 == null) fht.meta12 = ""; else fht.meta12 = meta.meta12;
            if (meta.meta13 == null) fht.meta13 = ""; else fht.meta13 = meta.meta13;
            if (meta.meta14 == null) fht.meta14 = ""; else fht.meta14 = meta.meta14;
            if (meta.meta15 == null) fht.meta15 = ""; else fht.meta15 = meta.meta15;
            if (meta.meta16 == null) fht.meta16 = ""; else fht.meta16 = meta.meta16;
            if (meta.meta17 == null) fht.meta17 = ""; else fht.meta17 = meta.meta17;
            if (meta.meta18 == null) fht.meta18 = ""; else fht.meta18 = meta.meta18;
            if (meta.meta19 == null) fht.meta19 = ""; else fht.meta19 = meta.meta19;
            if (meta.meta20 == null) fht.meta20 = ""; else fht.meta20 = meta.meta20;
            if (meta.MD5 == null) fht.MD5 = ""; else fht.MD5 = meta.MD5;
        }
        //***********************************************************************************************************************************
        public void FillMetaStructure(ref BwFileHelper fht, MetadataVW metaData)
        {
            // Copies metadata fields only. Unlike the FileVW overload, it leaves fileName, fileid,
            // type, version and docno untouched and takes locked from the metadata. A null
            // metaData changes nothing.
            if (metaData == null) return;
            if (metaData.revName == null) fht.revName = ""; else fht.revName = metaData.revName;
            if (metaData.revDate == null) fht.revDate = ""; else fht.revDate = metaData.revDate;
            if (metaData.scale == null) fht.scale = ""; else fht.scale = metaData.scale;
            if (metaData.scaleUnit == null) fht.scaleUnit = ""; else fht.scaleUnit = metaData.scaleUnit;
            fht.size = metaData.size;
            fht.locked = metaData.locked;
            if (metaData.note == null) fht.note = ""; else fht.note = metaData.note;
            fht.completionrate = metaData.completionRate;
            fht.created = metaData.mdate.ToLocalTime();
            if (metaData.category == null) fht.category = ""; else fht.category = metaData.category;
            if (metaData.@ref == null) fht.ref1 = ""; else fht.ref1 = metaData.@ref;
            if (metaData.ref2 == null) fht.ref2 = ""; else fht.ref2 = metaData.ref2;
            if (metaData.ref3 == null) fht.ref3 = ""; else fht.ref3 = metaData.ref3;
            if (metaData.ref4 == null) fht.ref4 = ""; else fht.ref4 = metaData.ref4;

            if (metaData.meta1 == null) fht.meta1 = ""; else fht.meta1 = metaData.meta1;
            if (metaData.meta2 == null) fht.meta2 = ""; else fht.meta2 = metaData.meta2;
            if (metaData.meta3 == null) fht.meta3 = ""; else fht.meta3 = metaData.meta3;
            if (metaData.meta4 == null) fht.meta4 = ""; else fht.meta4 = metaData.meta4;
            if (metaData.meta5 == null) fht.meta5 = ""; else fht.meta5 = metaData.meta5;
            if (metaData.meta6 == null) fht.meta6 = ""; else fht.meta6 = metaData.meta6;
            if (metaData.meta7 == null) fht.meta7 = ""; else fht.meta7 = metaData.meta7;
            if (metaData.meta8 == null) fht.meta8 = ""; else fht.meta8 = metaData.meta8;
            if (metaData.meta9 == null) fht.meta9 = ""; else fht.meta9 = metaData.meta9;
            if (metaData.meta10 == null) fht.meta10 = ""; else fht.meta10 = metaData.meta10;
            if (metaData.meta11 == null) fht.meta11 = ""; else fht.meta11 = metaData.meta11;
            if (metaData.meta12 == null) fht.meta12 = ""; else fht.meta12 = metaData.meta12;
            if (metaData.meta13 == null) fht.meta13 = ""; else fht.meta13 = metaData.meta13;
            if (metaData.meta14 == null) fht.meta14 = ""; else fht.meta14 = metaData.meta14;
            if (metaData.meta15 == null) fht.meta15 = ""; else fht.meta15 = metaData.meta15;
            if (metaData.meta16 == null) fht.meta16 = ""; else fht.meta16 = metaData.meta16;
            if (metaData.meta17 == null) fht.meta17 = ""; else fht.meta17 = metaData.meta17;
            if (metaData.meta18 == null) fht.meta18 = ""; else fht.meta18 = metaData.meta18;
            if (metaData.meta19 == null) fht.meta19 = ""; else fht.meta19 = metaData.meta19;
            if (metaData.meta20 == null) fht.meta20 = ""; else fht.meta20 = metaData.meta20;
            if (metaData.MD5 == null) fht.MD5 = ""; else fht.MD5 = metaData.MD5;
        }
       //***********************************************************************************************************************************
        public void RescaleImage(Image imgIn, Size ImgSize, bool Flip, ref Image Img)
        {
            try
            {
                // Draws imgIn into a new canvas of ImgSize, shrunk and centred by
                // ScaleImgInWindow, and hands back a copy in Img. imgIn is disposed here, so the
                // caller must not use it afterwards. A failure, such as imgIn not being a Bitmap,
                // is swallowed and Img keeps the value it came in with.
                Bitmap image = (Bitmap)imgIn;
                Size sizein = image.Size;
                Size sizeout = ImgSize;
                Size newSize = new Size(0, 0);
                Point newLocation = new Point(0, 0);
                ScaleImgInWindow(sizein, sizeout, ref newSize, ref newLocation);
                Rectangle rect = new Rectangle(newLocation, newSize);
                Bitmap bmp2 = new Bitmap(sizeout.Width, sizeout.Height);
                Graphics g2 = Graphics.FromImage(bmp2);
                g2.DrawImage(image, rect, 0, 0, sizein.Width, sizein.Height, GraphicsUnit.Pixel);
                // Img receives a clone, so disposing bmp2 right after does not affect it.
                Img = (Image)bmp2.Clone();
                g2.Dispose();
                image.Dispose();
                bmp2.Dispose();
            }
            catch
            {
            }
        }
        //***********************************************************************************************************************************
        private void ScaleImgInWindow(Size bmpsize, Size PaintOnSize, ref Size SizeOut, ref Point LocationOut)
        {
            // Fits the image inside the target, keeping its aspect ratio and never enlarging it,
            // first by width and then by height, and centres the result. An 800x400 image on
            // 400x400 becomes 400x200 at (0,100); a 300x600 image becomes 200x400 at (100,0); a
            // 200x100 image keeps its size at (100,150).
            float iH = bmpsize.Height;
            float iW = bmpsize.Width;
            Size paintsize = PaintOnSize;
            float pW = paintsize.Width;
            float pH = paintsize.Height;
            float wRatio = pW / iW;
            float hRatio = pH / iH;
            if (iW > pW)
            {
                iW *= wRatio;
                iH *= wRatio;
            }
            // The ratios are recomputed because the width step may already have changed iW and iH.
            // An image that is both too wide and too tall is shrunk by width and then again by
            // height if it is still too tall.
            wRatio = pW / iW;
            hRatio = pH / iH;
            if (iH > pH)
            {
                iH *= hRatio;
                iW *= hRatio;
            }
            // The offset is half the free space on each axis. Convert.ToInt32 rounds it, while the
            // size is truncated by the int cast.
            Point pP = new Point(Convert.ToInt32(paintsize.Width / 2 - iW / 2), Convert.ToInt32(paintsize.Height / 2 - iH / 2));
            Size nSize = new Size((int)iW, (int)iH);
            SizeOut = nSize;
            LocationOut = pP;
        }
        //***********************************************************************************************************************************
        public void ReadImageFromFile(string FileName, Size ImgSize, bool Flip, ref Image Img)
        {
            try
            {
                // Draws the same way as RescaleImage, but the source is loaded from FileName.
                // Disposing it at the end releases the lock that a file-backed Bitmap holds, which
                // lets DownloadPreview delete the file after calling this.
                Bitmap image = new Bitmap(FileName);
                Size sizein = image.Size;
                Size sizeout = ImgSize;
                Size newSize = new Size(0, 0);
                Point newLocation = new Point(0, 0);
                ScaleImgInWindow(sizein, sizeout, ref newSize, ref newLocation);
                Rectangle rect = new Rectangle(newLocation, newSize);
                Bitmap bmp2 = new Bitmap(sizeout.Width, sizeout.Height);
                Graphics g2 = Graphics.FromImage(bmp2);
                g2.DrawImage(image, rect, 0, 0, sizein.Width, sizein.Height, GraphicsUnit.Pixel);
                Img = (Image)bmp2.Clone();
                g2.Dispose();
                image.Dispose();
                bmp2.Dispose();
            }
            catch
            {
            }
        }
        //***********************************************************************************************************************************
        public void ReadImageFromFile(Bitmap BmpNew, Size ImgSize, bool Flip, ref Image Img)
        {
            try
            {
                // Takes ownership of BmpNew: it is disposed after drawing, so the caller's bitmap
                // can no longer be used once this returns normally.
                Bitmap image = BmpNew;
                Size sizeIN = image.Size;
                Size newSize = new Size(0, 0);
                Point newLocation = new Point(0, 0);
                ScaleImgInWindow(sizeIN, ImgSize, ref newSize, ref newLocation);
                Rectangle rect = new Rectangle(newLocation, newSize);
                Bitmap bmp2 = new Bitmap(ImgSize.Width, ImgSize.Height);
                Graphics g2 = Graphics.FromImage(bmp2);
                g2.DrawImage(image, rect, 0, 0, sizeIN.Width, sizeIN.Height, GraphicsUnit.Pixel);
                Img = (Image)bmp2.Clone();
                g2.Dispose();
                BmpNew.Dispose();
                bmp2.Dispose();
            }
            catch
            {
            }
        }
        //***********************************************************************************************************************************
        public void New_DoDownloadFile(string projectNumber, int fileId, string filename)
        {
            // Uses the shared _valnetix client without a Login or Logout of its own. It fetches
            // with true, as the writing path in BW_DownloadFile does, and overwrites filename with
            // the bytes.
            FileVW file = _valnetix.GetFile(projectNumber, fileId, true);
            File.WriteAllBytes(filename, file.dataHandler);
        }
        //***********************************************************************************************************************************
        public string DownloadPreview(string UserName, string Password, string FileName, long FileSize, DateTime Created, long version, string ProjectNumber, int Folderid, int Fileid, string importdir, string Md5, ValneTixBLL valnetix)
        {
            // Returns a local preview path for one remote file, reusing earlier results. The cache
            // name joins ProjectNumber, Fileid and Md5, so project P1, file 42 and hash abc give
            // importdir\P1_42_abc_.Jpg, or the .Png variant. This overload works on the client it
            // is given and does not log in or out. Any exception is shown in a MessageBox, and
            // retfile is returned as set so far.
            string retfile = "";
            try
            {                
                string login = "";
                string tmpfiles = ProjectNumber + "_" + Fileid.ToString() + "_" + Md5 + "_";
                string downloadfile = importdir + "\\"+ tmpfiles + ".Jpg";
                bool FileExists = false;
                // Only .Jpg and .Png are looked up, because a GIF source ends up cached as a .Png
                // further down.
                if (File.Exists(downloadfile))
                {
                    FileExists = true;
                }
                else
                {
                    downloadfile = importdir + "\\" + tmpfiles + ".Png";
                    if (File.Exists(downloadfile))
                    {
                        FileExists = true;
                    }
                }



                if (FileExists == false)
                {
                    // When the service sends a preview, its bytes are saved under the .Jpg name.
                    // Without one, only names ending in .Gif or .Jpg, in any case, fall back to
                    // downloading the full file; other types yield no preview.
                    FileVW FileWithpreview = valnetix.GetFileWithPreview(ProjectNumber, Fileid, false, 2);
                    if (FileWithpreview != null)
                    {
                        if (FileWithpreview.previewHandler != null)
                        {                            
                            downloadfile = importdir + "\\" + tmpfiles + ".Jpg";
                            if (!File.Exists(downloadfile))
                            {
                                File.WriteAllBytes(downloadfile, FileWithpreview.previewHandler);
                            }
                        }
                        else
                        {
                            if (FileName.EndsWith(".Gif", StringComparison.CurrentCultureIgnoreCase))
                            {                                
                                string dowStatus = "";
                                // The full file goes into importdir through BW_DownloadFile, which
                                // opens its own session, with no backups, no checks and no
                                // ConfirmedPath. It is then copied to the cache name and the
                                // downloaded copy is deleted.
                                string downloadedBwFile = BW_DownloadFile(UserName, Password, ProjectNumber, Folderid, Fileid, Created, importdir, ref dowStatus, "", 0, false, false,false,false,"");
                                if (downloadedBwFile != "")
                                {
                                    FileInfo info = new FileInfo(downloadedBwFile);
                                    if (info.Exists)
                                    {
                                        downloadfile = importdir + "\\" + tmpfiles + ".Gif";
                                        
                                        info.CopyTo(downloadfile, true);
                                        info.Delete();
                                        
                                    }
                                }
                            }
                            if (FileName.EndsWith(".Jpg", StringComparison.CurrentCultureIgnoreCase))
                            {
                                string dowStatus = "";
                                string downloadedBwFile = BW_DownloadFile(UserName, Password, ProjectNumber, Folderid, Fileid, Created, importdir, ref dowStatus, "", 0, false, false, false, false, "");
                                if (downloadedBwFile != "")
                                {
                                    FileInfo info = new FileInfo(downloadedBwFile);
                                    if (info.Exists)
                                    {

                                        // The image is opened only to read its size and is
                                        // disposed at once to free the file. BmpNew stays null
                                        // unless RescaleImage finds a side longer than 400, in
                                        // which case ReadImageFromFile produces the shrunk copy; a
                                        // null BmpNew means the file is copied unchanged.
                                        Image BmpNew = Image.FromFile(info.FullName);
                                        Size ImageSize = BmpNew.Size;

                                        BmpNew.Dispose();
                                        BmpNew = null;
                                        bool resized = RescaleImage(ref BmpNew, ref ImageSize);
                                        if (resized) ReadImageFromFile(info.FullName, ImageSize, false, ref BmpNew);

                                        downloadfile = importdir + "\\" + tmpfiles + ".Jpg";
                                        if (BmpNew != null)
                                        {
                                            // The download can be deleted before Save because
                                            // BmpNew is a copy held in memory.
                                            info.Delete();
                                            BmpNew.Save(downloadfile, System.Drawing.Imaging.ImageFormat.Jpeg);
                                        }
                                        else
                                        {
                                            info.CopyTo(downloadfile, true);
                                            info.Delete();
                                        }
                                        if (BmpNew != null) BmpNew.Dispose();
                                    }
                                }
                            }
                        }
                    }
                }
                // For a GIF, the result is a .Png beside it made from the first frame only, since
                // the while loop breaks after one pass. That frame is shrunk to at most 400 pixels
                // on its long side if needed, and the .Png is reused on later calls.
                if (File.Exists(downloadfile))
                {
                    retfile = downloadfile;
                    if (downloadfile.EndsWith(".Gif", StringComparison.CurrentCultureIgnoreCase))
                    {
                        retfile = downloadfile.Substring(0, downloadfile.Length - 4) + ".Png";
                        if (!File.Exists(retfile))
                        {
                            BwGrapichWrapper.GifDecoder gd = new BwGrapichWrapper.GifDecoder();
                            gd.Read(downloadfile);
                            int n = 0;
                            int Numof = gd.GetFrameCount();
                            while (n < Numof)
                            {
                                Image img = gd.GetFrame(n);
                                Image img1 = null;
                                Size imgS = img.Size;
                                bool rescaled = RescaleImage(ref img, ref imgS);
                                if (rescaled)
                                {
                                    // The Image overload of RescaleImage disposes img itself,
                                    // which is why img is replaced by a clone of img1 before it is
                                    // saved.
                                    RescaleImage(img, imgS, false, ref img1);
                                    if (img1 != null)
                                    {
                                        img = (Image)img1.Clone();
                                        img1.Dispose();
                                        img1 = null;
                                    }    
                                }
                                img.Save(retfile, System.Drawing.Imaging.ImageFormat.Png);
                                img.Dispose();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString());
            }
            return retfile;
        }
        //***********************************************************************************************************************************
        public string DownloadPreview(string UserName, string Password, string FileName, long FileSize, DateTime Created, long version, string ProjectNumber, int Folderid, int Fileid, string importdir, string Md5)
        {
            // Follows the same flow as the overload that takes a client, but uses the shared
            // _valnetix client; see that overload for the cache names and the GIF and JPEG
            // handling.
            string retfile = "";
            try
            {
                string login = "";
                string tmpfiles = ProjectNumber + "_" + Fileid.ToString() + "_" + Md5 + "_";
                string downloadfile = importdir + "\\" + tmpfiles + ".Jpg";
                bool FileExists = false;
                if (File.Exists(downloadfile))
                {
                    FileExists = true;
                }
                else
                {
                    downloadfile = importdir + "\\" + tmpfiles + ".Png";
                    if (File.Exists(downloadfile))
                    {
                        FileExists = true;
                    }
                }

                if (FileExists == false)
                {
                    // Only a cache miss opens a session. The Logout below runs after the fetches,
                    // and any BW_DownloadFile call made in between opens and closes a separate
                    // session of its own.
                    _valnetix.Login(UserName, Password, ref login);  
                
                    FileVW FileWithpreview = _valnetix.GetFileWithPreview(ProjectNumber, Fileid, false, 2);
                    if (FileWithpreview != null)
                    {
                        if (FileWithpreview.previewHandler != null)
                        {
                            downloadfile = importdir + "\\" + tmpfiles + ".Jpg";
                            if (!File.Exists(downloadfile))
                            {
                                File.WriteAllBytes(downloadfile, FileWithpreview.previewHandler);
                            }
                        }
                        else
                        {
                            if (FileName.EndsWith(".Gif", StringComparison.CurrentCultureIgnoreCase))
                            {
                                string dowStatus = "";
                                string downloadedBwFile = BW_DownloadFile(UserName, Password, ProjectNumber, Folderid, Fileid, Created, importdir, ref dowStatus, "", 0, false, false,false,false,"");
                                if (downloadedBwFile != "")
                                {
                                    FileInfo info = new FileInfo(downloadedBwFile);
                                    if (info.Exists)
                                    {
                                        downloadfile = importdir + "\\" + tmpfiles + ".Gif";
                                        
                                        info.CopyTo(downloadfile, true);
                                        info.Delete();
                                        
                                    }
                                }
                            }
                            if (FileName.EndsWith(".Jpg", StringComparison.CurrentCultureIgnoreCase))
                            {
                                string dowStatus = "";
                                string downloadedBwFile = BW_DownloadFile(UserName, Password, ProjectNumber, Folderid, Fileid, Created, importdir, ref dowStatus, "", 0, false, false, false,false,"");
                                if (downloadedBwFile != "")
                                {
                                    FileInfo info = new FileInfo(downloadedBwFile);
                                    if (info.Exists)
                                    {

                                        Image BmpNew = Image.FromFile(info.FullName);
                                        Size ImageSize = BmpNew.Size;
                                        

                                        BmpNew.Dispose();
                                        BmpNew = null;
                                        bool resized = RescaleImage(ref BmpNew, ref ImageSize);
                                        if (resized) ReadImageFromFile(info.FullName, ImageSize, false, ref BmpNew);

                                        downloadfile = importdir + "\\" + tmpfiles + ".Jpg";
                                        if (BmpNew != null)
                                        {
                                            info.Delete();
                                            BmpNew.Save(downloadfile, System.Drawing.Imaging.ImageFormat.Jpeg);
                                            
                                        }
                                        else
                                        {
                                            info.CopyTo(downloadfile, true);
                                            info.Delete();
                                        }
                                        if (BmpNew != null) BmpNew.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    _valnetix.Logout();
                }
                if (File.Exists(downloadfile))
                {
                    retfile = downloadfile;
                    if (downloadfile.EndsWith(".Gif", StringComparison.CurrentCultureIgnoreCase))
                    {
                        retfile = downloadfile.Substring(0, downloadfile.Length - 4) + ".Png";
                        if (!File.Exists(retfile))
                        {
                            BwGrapichWrapper.GifDecoder gd = new BwGrapichWrapper.GifDecoder();
                            gd.Read(downloadfile);
                            int n = 0;
                            int Numof = gd.GetFrameCount();
                            while (n < Numof)
                            {
                                Image img = gd.GetFrame(n);
                                Image img1 = null;
                                Size imgS = img.Size;
                                bool rescaled = RescaleImage(ref img, ref imgS);
                                if (rescaled)
                                {
                                    RescaleImage(img, imgS, false, ref img1);
                                    if (img1 != null)
                                    {
                                        img = (Image)img1.Clone();
                                        img1.Dispose();
                                        img1 = null;
                                    }    
                                }
                                img.Save(retfile, System.Drawing.Imaging.ImageFormat.Png);
                                img.Dispose();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString());
            }
            return retfile;
        }
        //***********************************************************************************************************************************
        private bool RescaleImage(ref Image img, ref Size ImgS)
        {
            // Computes, without touching img, the size that brings the longer side down to 400
            // while keeping the ratio, and reports whether that changed anything. 1000x600 becomes
            // 400x240 and 500x1000 becomes 200x400. A square image uses the width branch, and
            // 400x300 is left as it is. Products are truncated by the int cast.
            bool resized = false;
            if (ImgS.Height > ImgS.Width)
            {
                if (ImgS.Height > 400.0)
                {
                    double rescaleheight = Convert.ToDouble(400.0 / ImgS.Height);
                    double hi = ImgS.Height;
                    double wi = ImgS.Width;
                    hi *= rescaleheight;
                    wi *= rescaleheight;
                    ImgS.Height = (int)hi;
                    ImgS.Width = (int)wi;
                    resized = true;
                }
            }
            else
            {
                if (ImgS.Width > 400.0)
                {
                    double rescalewidth = Convert.ToDouble(400.0 / ImgS.Width);
                    double hi = ImgS.Height;
                    double wi = ImgS.Width;
                    hi *= rescalewidth;
                    wi *= rescalewidth;
                    ImgS.Height = (int)hi;
                    ImgS.Width = (int)wi;
                    resized = true;
                }
            }
            return resized;
        }

        //***********************************************************************************************************************************
        public static string GetBwPath(string ProjectName, string ProjectNumber)
        {
            // Joins name and number as Name[Number]; Bridge and 1234 give Bridge[1234].
            return ProjectName + "[" + ProjectNumber + "]";
        }
        //***********************************************************************************************************************************
        public static string GetBwPath(TreeNode MainNode, bool includeNumbers)
        {
            // Walks from MainNode up to the root, putting each ancestor's text in front with a
            // backslash. With includeNumbers, a tree Bridge > Drawings > Sections whose tags carry
            // ids 15 and 22 and project number P7 gives Bridge[P7]\Drawings[15]\Sections[22]. In
            // that mode every node on the way needs a ProjectNodeTag in Tag. Without numbers the
            // same tree gives Bridge\Drawings\Sections.
            string returnPath = "";
            TreeNode ExportNode = MainNode;
            ProjectNodeTag tag = new ProjectNodeTag();
            if (includeNumbers)
            {
                while (ExportNode.Parent != null)
                {
                    tag = ExportNode.Tag as ProjectNodeTag;
                    if (returnPath == "")
                        returnPath = returnPath + ExportNode.Text + "[" + tag.Id.ToString() + "]";
                    else
                        returnPath = ExportNode.Text + "[" + tag.Id.ToString() + "]" + "\\" + returnPath;
                    ExportNode = ExportNode.Parent;
                }
                // The root uses ProjectNumber instead of Id, matching the tags that
                // FillProjectList puts on project nodes.
                tag = ExportNode.Tag as ProjectNodeTag;
                if (returnPath == "")
                    returnPath = returnPath + ExportNode.Text + "[" + tag.ProjectNumber + "]";
                else
                    returnPath =  ExportNode.Text + "[" + tag.ProjectNumber + "]" + "\\" + returnPath;
            }
            else
            {
                while (ExportNode.Parent != null)
                {
                    tag = ExportNode.Tag as ProjectNodeTag;
                    if (returnPath == "") returnPath += ExportNode.Text;
                    else returnPath = ExportNode.Text + "\\" + returnPath;
                    ExportNode = ExportNode.Parent;
                }
                tag = ExportNode.Tag as ProjectNodeTag;
                if (returnPath == "") returnPath += ExportNode.Text;
                else returnPath = ExportNode.Text + "\\" + returnPath;
            }
            return returnPath;
        }
        //***********************************************************************************************************************************
        public static Dictionary<string, string> ReadCompleteLogFile(string FileName,bool ReadLocalFiles,bool ReadBWFiles)
        {
            // Returns the set of keys found in a complete log under the Logfiles\Complete
            // subfolder of getUsingPath. The values are always empty, and a missing file gives an
            // empty dictionary. Char 92 is a backslash and char 9 a tab.
            Dictionary<string, string> LogInfo = new Dictionary<string, string>();
            string UsedPath = getUsingPath();
            FileName = UsedPath + (Char)(92) + "Valnetix" + (Char)(92) + "Logfiles" + (Char)(92) + "Complete" + (Char)(92) + FileName;
            if (File.Exists(FileName) == false) return LogInfo;
            // Encoding.Default matches the encoding WriteCompleteLogfile writes with.
            TextReader td = new StreamReader(FileName, System.Text.Encoding.Default);
            while (td.Peek() > -1)
            {
                string ReadLine = td.ReadLine();
                string[] split = ReadLine.Split((Char)(9));
                // Lines need at least five tab-separated fields; shorter lines are skipped. For a,
                // b, c, d, e the local key is a-b\d and the remote key is a-c\d; with an empty
                // fourth field they are a-b and a-c. Repeated keys are ignored.
                if (split.Length >= 5)
                {
                    string LocalKey = split[0] + "-" + split[1] + "\\" + split[3];
                    if (split[3] == "") LocalKey = split[0] + "-" + split[1];
                    string BwKey = split[0] + "-" + split[2] + "\\" + split[3];
                    if (split[3] == "") BwKey = split[0] + "-" + split[2];
                    if (ReadLocalFiles)
                    {
                        if (LogInfo.ContainsKey(LocalKey) == false) LogInfo.Add(LocalKey, "");
                    }
                    if (ReadBWFiles)
                    {
                        if (LogInfo.ContainsKey(BwKey) == false) LogInfo.Add(BwKey, "");
                    }
                }
            }
            td.Close();
            td.Dispose();
            return LogInfo;


        }
        //***********************************************************************************************************************************
        public static string getUsingPath()
        {
            // Defaults to the roaming ApplicationData folder. An AutoSyncLocation.Txt beside the
            // executable overrides it with key=value lines (char 61 is =). The last Path line
            // wins, and lines with no = or with more than one are ignored.
            string UsedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            if (File.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\AutoSyncLocation.Txt"))
            {
                // Once the file exists, the default is discarded. A file with no Path line, or one
                // whose value is empty, gives an empty string. A value such as D:\Sync\ loses its
                // trailing backslash and becomes D:\Sync.
                UsedPath = "";
                TextReader td = new StreamReader(Path.GetDirectoryName(Application.ExecutablePath) + "\\AutoSyncLocation.Txt", System.Text.Encoding.UTF8);
                bool FirstPath = false;
                while (td.Peek() > -1)
                {
                    string ReadLine = td.ReadLine();
                    string[] split = ReadLine.Split((Char)(61));
                    if (split.Length == 2)
                    {
                        FirstPath = false;
                        if (split[0].Trim().Equals("Path", StringComparison.CurrentCultureIgnoreCase))
                        {
                            UsedPath = split[1].Trim();
                            if (UsedPath.EndsWith(((Char)(92)).ToString())) UsedPath = UsedPath.Substring(0, UsedPath.Length - 1);
                            if (UsedPath == "") return "";

                        }

                    }
                }
                td.Close();
                td.Dispose();
            }
            if (UsedPath == "") return "";
            // The folder is created if it is missing; a failure to create it is ignored and the
            // path is still returned.
            if (Directory.Exists(UsedPath) == false)
            {
                try
                {
                    Directory.CreateDirectory(UsedPath);
                }
                catch (Exception)
                {
                }
            }
            return UsedPath;
        }
        
        //***********************************************************************************************************************************
        public static bool WriteCompleteLogfile(string FileName, string Info, bool NewFile)
        {

            // Writes one line to FileName under the Logfiles\Complete folder, the same place
            // ReadCompleteLogFile reads from. NewFile replaces the file; otherwise the line is
            // appended. Returns false for an empty name, a folder that cannot be made, or any
            // write error.
            if (FileName == "")
            {
                return false;
            }

            string UsedPath = getUsingPath();
            FileName = UsedPath + (Char)(92) + "Valnetix" + (Char)(92) + "Logfiles" + (Char)(92) + "Complete" + (Char)(92) + FileName;

            bool Check = CreateCatalog(Path.GetDirectoryName(FileName));
            if (!Check)
            {
                return false;
            }
            try
            {
                StreamWriter oStreamWriter = null;
                if (NewFile) oStreamWriter = new StreamWriter(FileName, false, System.Text.Encoding.Default);
                else oStreamWriter = new StreamWriter(FileName, true, System.Text.Encoding.Default);
                oStreamWriter.WriteLine(Info);
                oStreamWriter.Flush();
                oStreamWriter.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        //***********************************************************************************************************************************
        public static bool WriteLogfile(string FileName, string Info,bool NewFile,bool NotInUse)
        {
            if (FileName == "")
            {
                return false;
            }
            // Names that start with the fixed log prefix go into the Logfiles folder under
            // getUsingPath. Any other FileName is treated as a folder, and the fixed log file name
            // is added after a backslash, so C:\Logs and C:\Logs\ lead to the same file.
            if (FileName.StartsWith("ValnetixLogfile_("))
            {                
                string UsedPath = getUsingPath();
                FileName = UsedPath + (Char)(92) + "Valnetix" + (Char)(92) + "Logfiles" + (Char)(92) + FileName;
            }
            else
            {
                if (!FileName.EndsWith((Char)92 + ""))  FileName += (Char)92;
                FileName += "ValnetixLogfile.Txt";
            }
            bool Check = CreateCatalog(Path.GetDirectoryName(FileName));
            if (!Check)
            {
                return false;
            }
            if (NewFile)
            {
                // Before a new log replaces an old one, the old one is copied with the current
                // time in its name; ":", "." and "/" are replaced because they are not allowed or
                // confusing in file names.
                FileInfo info = new FileInfo(FileName);
                if (info.Exists)
                {
                    string newname = info.FullName.Substring(0, info.FullName.Length - info.Extension.Length);
                    string dt = System.DateTime.Now.ToString();
                    dt = dt.Replace(":", "_");
                    dt = dt.Replace(".", "_");
                    dt = dt.Replace("/", "_");
                    newname = newname + "-Completed-" + dt + info.Extension;
                    info.CopyTo(newname, true);
                }
            }
            try
            {
                // Follows the same write rules as WriteCompleteLogfile: NewFile replaces the file,
                // and any exception gives false.
                StreamWriter oStreamWriter = null;
                if (NewFile) oStreamWriter = new StreamWriter(FileName,false, System.Text.Encoding.Default);
                else oStreamWriter = new StreamWriter(FileName,true, System.Text.Encoding.Default);
                oStreamWriter.WriteLine(Info);
                oStreamWriter.Flush();
                oStreamWriter.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        //***********************************************************************************************************************************
        public static string GetLocalDocumentsCatalog(string InitPath, string LocalPath)
        {
            //Gets the current user's "Documents" folder path.
            string tCurrentUsersDocumentsFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            // With InitPath A and LocalPath B the result is Documents\A\B. Creation errors are
            // ignored, and the path is returned whether or not it exists.
            string tProposedChildDirectory = "";
            tProposedChildDirectory = tCurrentUsersDocumentsFolder + "\\" + InitPath + "\\" + LocalPath;

            DirectoryInfo di = new DirectoryInfo(tProposedChildDirectory);
            if (di.Exists == false)
            {
                try
                {
                    Directory.CreateDirectory(tProposedChildDirectory);
                }
                catch
                {
                }
            }
            return tProposedChildDirectory;
        }
        //***********************************************************************************************************************************
        public static bool CreateCatalog(string LocalPath)
        {
            // Returns whether the folder exists afterwards. DirectoryInfo caches Exists, so on
            // success di is replaced by the object CreateDirectory returns, while on failure the
            // old object still reports false. An empty path throws from the DirectoryInfo
            // constructor, which is outside the try.
            DirectoryInfo di = new DirectoryInfo(LocalPath);
            if (di.Exists == false)
            {
                try
                {
                    di = Directory.CreateDirectory(LocalPath);
                }
                catch
                {
                }
            }
            return di.Exists;
        }
        //***********************************************************************************************************************************
        public string GetLocalFilesCatalog(string InitPath, string LocalPath, bool CreateDirectory, bool GetTempPath)
        {
            // The base folder is InitPath, or the default work folder name when InitPath is empty,
            // placed in the temp folder or in Documents. LocalPath is appended with no separator,
            // so it must start with a backslash, as in \Downloads\Files. The temp branch adds no
            // separator before the base folder because GetTempPath ends with one.
            string tProposedChildDirectory = "";
            if (GetTempPath)
            {
                string ConstPath = "ValnetixWork";
                if (InitPath != "") ConstPath = InitPath;
                tProposedChildDirectory = System.IO.Path.GetTempPath() + ConstPath;
                if (LocalPath != "") tProposedChildDirectory += LocalPath;
            }
            else
            {
                //Gets the current user's "Documents" folder path.
                string tCurrentUsersDocumentsFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                string ConstPath = "ValnetixWork";
                if (InitPath != "") ConstPath = InitPath;
                tProposedChildDirectory = tCurrentUsersDocumentsFolder + "\\" + ConstPath;
                if (LocalPath != "") tProposedChildDirectory += LocalPath;
            }
            // With CreateDirectory false the returned folder may not exist; creation errors are
            // ignored.
            if (CreateDirectory)
            {
                DirectoryInfo di = new DirectoryInfo(tProposedChildDirectory);
                if (di.Exists == false)
                {
                    try
                    {
                        Directory.CreateDirectory(tProposedChildDirectory);
                    }
                    catch
                    {
                    }
                }
            }
            return tProposedChildDirectory;
        }
        //***********************************************************************************************************************************
        public void FillProjectList(ProjectVW[] projects, TreeView trv)
        {
            // Adds one root node per project, keyed by the id as text and showing image 1 whether
            // selected or not. The ProjectNodeTag on each node is what GetBwPath reads, using
            // ProjectNumber for the root.
            foreach (ProjectVW pr in projects)
            {
                ProjectNodeTag newTreenodeTag1 = new ProjectNodeTag();
                newTreenodeTag1.Id = pr.id;
                newTreenodeTag1.Name = pr.name;
                newTreenodeTag1.ProjectNumber = pr.projectNumber;
                newTreenodeTag1.Level = 1;
                newTreenodeTag1.IsProject = true;
                TreeNode projectNode1 = new TreeNode();
                projectNode1 = trv.Nodes.Add(pr.id.ToString(), pr.name, 1, 1);
                projectNode1.Tag = newTreenodeTag1;
            }
        }
        //***********************************************************************************************************************************
        public void DoSynkTreelist(string UserName, string Password, string filename, string ProjectNumber,  ListView Lv)
        {
            // Finds remote files with the same name as the local file anywhere in the project and
            // adds one ListView row per hit; nothing is added when the local file is missing. Each
            // row shows the local name, an arrow marker, the remote name, ref, folder title and
            // version, and is pre-checked only when exactly one hit came back.
            ValneTixBLL valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
            FileInfo info = new FileInfo(filename);
            if (info.Exists)
            {
                FileVW file = new FileVW();
                file.name = info.Name;
                string loginVW = "";
                valnetix.Login(UserName, Password, ref loginVW);
                FileVW[] fileArray = valnetix.SearchFiles(ProjectNumber, file);

                foreach (FileVW newfile in fileArray)
                {
                    MetadataVW meta = newfile.metadata;
                    string revdate = "";
                    if (meta.revDate != null) revdate = meta.revDate.ToString();
                    string revname = "";
                    if (meta.revName != null) revname = meta.revName.ToString();
                    ListViewItem newitem = new ListViewItem(info.Name);
                    newitem.SubItems.Add("<----");
                    newitem.SubItems.Add(newfile.name);
                    newitem.SubItems.Add(meta.@ref);
                    // One GetFileDirectory call per hit supplies the folder title and id kept in
                    // the BwFileHelper of the row.
                    DirVW dir = valnetix.GetFileDirectory(newfile.id);
                    newitem.SubItems.Add(dir.title);
                    if (fileArray.Length == 1) newitem.Checked = true;

                    newitem.SubItems.Add(newfile.version.ToString());

                    BwFileHelper filehelpmetadata = new BwFileHelper();
                    filehelpmetadata.localfilepath = info.FullName;
                    filehelpmetadata.projectnumber = ProjectNumber;
                    filehelpmetadata.folderid = dir.id;
                    filehelpmetadata.fileName = newfile.name;
                    filehelpmetadata.filepath = dir.title;
                    filehelpmetadata.fileid = newfile.id;
                    filehelpmetadata.ref1 = meta.@ref;
                    filehelpmetadata.size = newfile.size;
                    filehelpmetadata.created = newfile.metadata.mdate.ToLocalTime();
                    filehelpmetadata.revName = revname;
                    newitem.Tag = filehelpmetadata;

                    Lv.Items.Add(newitem);
                    // UseItemStyleForSubItems must be false for the bold red-on-blue marker in
                    // column 1 to show; otherwise the style of the row is applied to every
                    // subitem.
                    Lv.Items[Lv.Items.Count - 1].UseItemStyleForSubItems = false;

                    System.Drawing.Font Bold = new System.Drawing.Font("Microsoft Sans Serif", 10, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
                    newitem.SubItems[1].Font = Bold;
                    newitem.SubItems[1].ForeColor = System.Drawing.Color.Red;
                    newitem.SubItems[1].BackColor = System.Drawing.Color.LightSkyBlue;
                    
                }
                valnetix.Logout();
            }
        }
        //***********************************************************************************************************************************
        public TreeNode FillXrefs(TreeView Tree, TreeNode parentNode, BwFileHelper fhm, string FileName, string Description, string FileType, string Folder, string Status, string Version, string Revision)
        {
            // Adds a checked child under parentNode with state image 2 and the helper as Tag;
            // CreateMainNode below does the same at the tree root with state image 0. The tooltip
            // joins name, description, revision and version.
            TreeNode MainNode = parentNode.Nodes.Add(FileName);
            MainNode.StateImageIndex = 2;
            MainNode.Tag = fhm;

            MainNode.ToolTipText = "Name=" + FileName + " - Description=" + Description + " - Revision=" + Revision + " - Version=" + Version;
            MainNode.Checked = true;
            return MainNode;
        }
        //***********************************************************************************************************************************
        public TreeNode CreateMainNode(TreeView ThTree, BwFileHelper fhm, string FileName, string Description, string Version, string Revision)
        {
            TreeNode MainNode = ThTree.Nodes.Add(FileName);
            MainNode.StateImageIndex = 0;
            MainNode.Tag = fhm;

            MainNode.ToolTipText = "Name=" + FileName + " - Description=" + Description + " - Revision=" + Revision + " - Version=" + Version;
            MainNode.Checked = true;
            return MainNode;
        }
        //***********************************************************************************************************************************
        public string GetFileTypesFromList(List<BwFileHelper> Filetypes, string Filetype)
        {
            foreach (BwFileHelper tp in Filetypes)
            {
                // Treats each helper as a pair, with fileName as key and note as value. Returns
                // the note of the first case-insensitive match on Filetype, or an empty string; a
                // helper with a null fileName throws.
                if (tp.fileName.ToLower() == Filetype.ToLower()) return tp.note;
            }
            return "";
        }

        //***********************************************************************************************************************************
        public class FastImageGdiPlus
        {
            /// <summary>
            /// Loads an image through the GDI+ flat API and wraps the native handle in a Bitmap by
            /// calling the non-public static FromGDIplus through reflection. The private
            /// constructor leaves only the static member in use.
            /// </summary>
            [DllImport("gdiplus.dll", EntryPoint = "GdipLoadImageFromFile", CharSet = CharSet.Unicode)]
            public static extern int GdipLoadImageFromFile(string filename, out IntPtr image);

            /// <summary>
            /// Cached Type used for the reflective FromGDIplus call.
            /// </summary>
            private static Type imageType = typeof(Bitmap);

            private FastImageGdiPlus()
            {
            }

            [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            internal static Image FastFromFile(string filename)
            {
                try
                {
                    // The path is made absolute before it is passed to native code. A non-zero
                    // GDI+ status becomes a plain Exception, which the catch below does not
                    // handle; only a SecurityException falls back to Image.FromFile.
                    filename = Path.GetFullPath(filename);
                    IntPtr loadingImage = IntPtr.Zero;
                    if (GdipLoadImageFromFile(filename, out loadingImage) != 0)
                    {
                        throw new Exception("GDI+ threw a status error code.");
                    }
                    return (Bitmap)imageType.InvokeMember("FromGDIplus", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod, null, null, new object[] { loadingImage });
                }
                catch (SecurityException)
                {
                    return Image.FromFile(filename);
                }
            }
        }
        //***********************************************************************************************************************************

    }
}
