/*
 * Builds the rows of the file grid for the selected project folder. fillDbGrid first turns each
 * remote FileVW record into a row of the UboundTable table, comparing it with a same-named file
 * under the local folder to choose a sync status icon. When CheckForLocalFiles is set, it then
 * adds rows for local files with no remote counterpart. Cell text comes from GetObjectValue for
 * remote records and GetLocalObjectValue for local files; lookup-list fields are translated by
 * WrapTemplateValues, and uploader names are fetched once per key and kept in FileUploaderInfo.
 * Every row also gets a BwFileHelper entry in BwLoadedFilesDict, and allFilesDict links the two
 * passes so a remotely listed name is not added again from disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Resources;
using System.Linq;
using System.Windows.Forms;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using Bw_Common;


namespace BwFilesCtrl
{
    public partial class BwFiles
    {
        #region Private

        /// <summary>
        /// Fills the file grid with the Valnetix file metadata retrieved from the webservice and, when enabled, with the local files of the folder.
        /// </summary>
        /// <param name="Files">The list of files to add.  Represents the data received from the Valnetix webservice.</param>
        /// <param name="DbFields">The list of columns containing metadata.  Determine what metadata will be shown in the file listing.</param>
        private void fillDbGrid(FileVW[] Files, List<BwDbFields> DbFields)
        {
            
            // Kept in the dBfields field because the column formatting at the end of this method
            // reads it after both passes have filled the table.
            dBfields = DbFields;
            // BwLoadedFilesDict and LoadedFileVW are rebuilt from scratch on each call.
            // BwLoadedFilesDict receives one entry per added row, keyed 1, 2, 3 in the order rows
            // are added.
            BwLoadedFilesDict.Clear();
            LoadedFileVW.Clear();
            // fileCount is the number of remote records. It is the denominator for the progress
            // events in both passes, including the local-file pass.
            int fileCount = Files.Count();
            int fileCounter = 0;
            int fileObjCount = 0;
            // Maps each trimmed, lowercased remote name to the original name. The local pass uses
            // it to skip disk files that already got a row from the remote list.
            Dictionary<string, string> allFilesDict = new Dictionary<string, string>();
            // Counts the files hidden by the user filter in both passes. The total is shown in
            // lblFilterInfo at the end.
            int bwFilesCounter = 0;

            // The grid is unbound while rows are added. It is bound to UboundTable again once both
            // passes are done.
            dataGridView1.DataSource = null;
            label2.Visible = true;
            label2.Refresh();
            label1.Visible = true;
            label1.Refresh();

            foreach (FileVW vw in Files)
            {
                fileObjCount++;
                // Whole-number percentage of records visited, filtered ones included. For example,
                // record 7 of 200 gives 700 / 200 = 3, so the label reads "3 %".
                int proc = (fileObjCount * 100) / Files.Length;
                string newText = proc.ToString() + " %";
                // The label is only repainted when the rounded percentage changes, not once per
                // record.
                if (newText != label2.Text)
                {
                    label2.Text = newText;
                    label2.Refresh();
                }
                // Every remote record is added to LoadedFileVW, including records the filter below
                // skips.
                LoadedFileVW.Add(vw);

                string LocalStatus = "";
                string LocalFileFolderCurrent = "";
                string Localfilepath = "";

                // The filter applies only when it is shown, its checkbox is ticked and it has at
                // least one pattern. With rdHideFiles checked, matching files are hidden;
                // otherwise only matching files are kept.
                if (_showFilter)
                {
                    if (chkActiveFilter.Checked)
                    {
                        if (LocalAllowedFilesFilter.Count > 0)
                        {
                            if (rdHideFiles.Checked)
                            {
                                // Remote records pass their type as the extension argument. The
                                // local pass passes the extension with its dots removed.
                                if (BwSyncroniceCls.IsPatternInString(LocalAllowedFilesFilter, vw.name, vw.type))
                                {
                                    bwFilesCounter++;
                                    continue;
                                }
                            }
                            else
                            {
                                if (BwSyncroniceCls.IsPatternInString(LocalAllowedFilesFilter, vw.name, vw.type) == false)
                                {
                                    bwFilesCounter++;
                                    continue;
                                }
                            }
                        }
                    }
                }

                // fileCounter counts only records that get a row, so filtered records do not
                // advance the progress event.
                fileCounter++;
                // Progress as a share of all remote records. For example, with fileCount 200 and
                // fileCounter 50 this gives 0.5 * 50 = 25.
                double fpinc = (100.00 / fileCount) * fileCounter;

                ProgressDoneArgs args = new ProgressDoneArgs((int)fpinc, "Running");
                OnProgressDone(args);

                DataRow newRow = ds.Tables["UboundTable"].NewRow();

                // Columns of the first table are read by the same index as DbFields, so the
                // table's column order has to line up with the DbFields list. Auto-increment
                // columns are left for the table to fill.
                for (int i = 0; i < DbFields.Count; i++)
                {
                    if (!ds.Tables[0].Columns[i].AutoIncrement)
                    {
                        string Str = GetObjectValue(vw, DbFields[i]);

                        // Every image-like field type jumps to the "Image" case. "Boolean" is
                        // copied as text, and all other types go through the default case.
                        switch (DbFields[i].FieldType)
                        {
                            case "Image":
                                string strcol2 = DbFields[i].FieldId;
                                // The PC-FileIcon column shows the icon for the file type. The
                                // type is read through a temporary "Type" field definition, and
                                // the icon is taken from ImgLstLocal under the dotted extension
                                // key.
                                if (strcol2 == "PC-FileIcon")
                                {
                                    BwDbFields vs = new BwDbFields("Type", "Type", "String", true, "DisplayedCells", new List<BwDbLookupFields>());
                                    string FileType = GetObjectValue(vw, vs);
                                    GetImageFromFile(FileType, ImgLstLocal);

                                    newRow[strcol2] = ImgLstLocal.Images[("." + FileType)];
                                    break;
                                }

                                // Any other image column shows the sync status. It can only be
                                // worked out when a local root folder is set; otherwise the row
                                // gets the remote-only icon.
                                if (InitFolderLocal != "")
                                {
                                    // Remembered as the expected local folder for the BwFileHelper
                                    // entry, whether or not the file exists there.
                                    LocalFileFolderCurrent = InitFolderLocal + "\\" + _fullNodePath;

                                    // Leading spaces of the remote name are dropped before
                                    // building the local path.
                                    string fileName = InitFolderLocal + "\\" + _fullNodePath + "\\" + vw.name.TrimStart();
                                    FileInfo fileInfo = null;
                                    {
                                        // A path that FileInfo rejects, or a file that does not
                                        // exist, leaves fileInfo null. The row is then treated as
                                        // remote-only.
                                        try
                                        {
                                            fileInfo = new FileInfo(fileName);
                                        }
                                        catch
                                        {
                                        }
                                        if (fileInfo != null)
                                            if (fileInfo.Exists == false)
                                                fileInfo = null;
                                    }
                                    if (fileInfo != null)
                                    {
                                        #region Check for Locale Filestatus
                                        try
                                        {
                                            // Localfilepath is only set when the file really
                                            // exists locally. It becomes LocalfilepathConfirmed on
                                            // the helper entry.
                                            Localfilepath = fileInfo.DirectoryName;

                                            string MD5Loc = "";
                                            // The file is hashed only when its local length equals
                                            // the remote size. Otherwise MD5Loc stays empty, and
                                            // unless the remote MD5 is empty too, the status comes
                                            // from the date comparison.
                                            if (fileInfo.Length == vw.size)
                                            {
                                                MD5 md5Loc = new MD5();
                                                MD5Loc = md5Loc.MD5Hash(fileName);
                                            }

                                            if (vw.metadata != null)
                                            {
                                                // Equal hashes give the "Equal" status whatever the
                                                // dates are.
                                                if (vw.metadata.MD5 == MD5Loc)
                                                {
                                                    newRow[strcol2] = imgLstBW.Images["bim_filestatus_upyes_downyes.gif"];
                                                    LocalStatus = "Equal";
                                                }
                                                else
                                                {
                                                    // The hash helper's result is compared with the
                                                    // "0xLocked" marker, which this code maps to the
                                                    // "Locked" status and icon.
                                                    if (MD5Loc == "0xLocked")
                                                    {
                                                        newRow[strcol2] = imgLstBW.Images["Applications.png"];
                                                        LocalStatus = "Locked";
                                                    }
                                                    else
                                                    {
                                                        DateTime sitelastupdate = fileInfo.LastWriteTime;
                                                        // Seconds are dropped from both times so that only
                                                        // differences of a minute or more count. For
                                                        // example, a local 14:32:50 and a remote 14:32:05
                                                        // both become 14:32:00 and give "Date Equal".
                                                        DateTime filelastupdate = new DateTime(sitelastupdate.Year, sitelastupdate.Month, sitelastupdate.Day, sitelastupdate.Hour, sitelastupdate.Minute, 0);
                                                        DateTime bydate = vw.metadata.mdate;
                                                        // The remote modification time is converted to local
                                                        // time before comparing, because LastWriteTime is
                                                        // already local.
                                                        bydate = bydate.ToLocalTime();
                                                        DateTime byfileCompareTo = new DateTime(bydate.Year, bydate.Month, bydate.Day, bydate.Hour, bydate.Minute, 0);

                                                        int ret = 0;
                                                        ret = BwUserSynkCls.New_CompareFileDates(byfileCompareTo, filelastupdate);
                                                        // A positive result from New_CompareFileDates marks
                                                        // the remote copy as newest, zero marks the dates
                                                        // equal, and a negative result marks the local copy
                                                        // as newest.
                                                        if (ret > 0)
                                                        {
                                                            newRow[strcol2] = imgLstBW.Images["bim_filestatus_downno_upyes.gif"];
                                                            LocalStatus = "Valnetix Newest";
                                                        }
                                                        if (ret == 0)
                                                        {
                                                            newRow[strcol2] = imgLstBW.Images["bim_filestatus_downno_upno.gif"];
                                                            LocalStatus = "Date Equal";
                                                        }
                                                        if (ret < 0)
                                                        {
                                                            newRow[strcol2] = imgLstBW.Images["bim_filestatus_downyes_upno.gif"];
                                                            LocalStatus = "Local Newest";
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A remote record without metadata that has a local
                                                // file gets the error icon and "HasError#1".
                                                newRow[strcol2] = imgLstBW.Images["exclamation_red.png"];
                                                LocalStatus = "HasError#1";
                                            }

                                        }
                                        catch (Exception)
                                        {
                                            // Any exception while hashing or reading dates marks
                                            // the row "HasError#2" instead of stopping the fill.
                                            newRow[strcol2] = imgLstBW.Images["exclamation_red.png"];
                                            LocalStatus = "HasError#2";
                                        }
                                        #endregion
                                    }
                                    else
                                    {
                                        newRow[strcol2] = imgLstBW.Images["bim_filestatus_upyes.gif"];
                                        LocalStatus = "Valnetix";
                                    }
                                }
                                else
                                {
                                    newRow[strcol2] = imgLstBW.Images["bim_filestatus_upyes.gif"];
                                    LocalStatus = "Valnetix";
                                }
                                break;
                            case "Drawing.Image":
                                goto case "Image";
                            case "Picture":
                                goto case "Image";
                            case "Drawing.Picture":
                                goto case "Image";
                            case "Boolean":
                                newRow[DbFields[i].FieldId] = Str;
                                break;
                            default:
                                // DbId is the row's 1-based position, because the row count is
                                // read before this row is added.
                                if (DbFields[i].FieldId == "DbId")
                                {
                                    newRow[DbFields[i].FieldId] = ds.Tables["UboundTable"].Rows.Count + 1;
                                    break;
                                }

                                // With no metadata, each default-type field that is not DbId sets
                                // the error icon in LocalImage and "HasError#3". This overwrites
                                // any status set earlier in this row.
                                if (vw.metadata == null)
                                {
                                    newRow["LocalImage"] = imgLstBW.Images["exclamation_red.png"];
                                    LocalStatus = "HasError#3";
                                }

                                // LocalStatus holds whatever the status image column produced, so
                                // that column must come before LocalStatus in DbFields; otherwise
                                // this cell gets an empty string.
                                if (DbFields[i].FieldId == "LocalStatus")
                                {
                                    newRow[DbFields[i].FieldId] = LocalStatus;
                                }
                                else
                                {
                                    try
                                    {
                                        // An empty value for an Int32 column is skipped so the
                                        // cell keeps its default. Other values the column rejects
                                        // are dropped by the catch, leaving the cell unset.
                                        if (DbFields[i].FieldType.ToLower() == "int32" && Str == "")
                                        {
                                        }
                                        else
                                        {
                                            newRow[DbFields[i].FieldId] = Str;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }

                                }
                                break;
                        }
                    }
                }

                ds.Tables["UboundTable"].Rows.Add(newRow);

                // Builds the helper entry for this row from the remote record, then adds the
                // active project's number, name and id.
                BwFileHelper lfile2 = new BwFileHelper();
                BwMetods bwMetods = new BwMetods();
                bwMetods.FillMetaStructure(ref lfile2, vw);
                lfile2.projectnumber = ActivPrNode.ProjectNumber;
                lfile2.projectname = ActivPrNode.Name;
                lfile2.folderid = ActivPrNode.Id;
                // filepath holds the remote folder path (_BWfullNodePath), while localfilepath
                // holds the candidate local folder. localfilepath stays empty when no status image
                // column was processed.
                lfile2.filepath = _BWfullNodePath;
                lfile2.localfilepath = LocalFileFolderCurrent;
                lfile2.LocalfilepathConfirmed = Localfilepath;
                BwLoadedFilesDict.Add(BwLoadedFilesDict.Count + 1, lfile2);

                // The key uses the same TrimStart and ToLower form that the local pass looks up
                // with file.Name.ToLower().
                if (!allFilesDict.ContainsKey(vw.name.TrimStart().ToLower()))
                    allFilesDict.Add(vw.name.TrimStart().ToLower(), vw.name);
            }

            label2.Visible = false;
            label1.Visible = false;


#region Get localfiles when CheckForLocalFiles

            // The second pass adds rows for files found on disk in the matching local folder. It
            // is skipped when that folder does not exist.
            if (CheckForLocalFiles)
            {
                DirectoryInfo di = new DirectoryInfo(InitFolderLocal + "\\" + _fullNodePath);
                if (di.Exists)
                {
                    bool showExtendedFileData = false;
                    // The extended-data switch is read from the registry on every call, defaulting
                    // to "False". Convert.ToBoolean turns the stored text into the flag.
                    string showExFileDat = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Files", "ShowExtendedFiledata", "False");
                    showExtendedFileData = Convert.ToBoolean(showExFileDat);

                    Cursor.Current = Cursors.WaitCursor;
                    label2.Text = ".....";
                    if (showExtendedFileData)
                        label1.Text = "Extracting extended information.\nPlease Wait...";
                    else
                        label1.Text = "Checking locale files.\nPlease Wait...";

                    label2.Visible = true;
                    label2.Refresh();
                    label1.Visible = true;
                    label1.Refresh();

                    // One shell object is created for the whole pass and shared by every
                    // ReadFileExtendedTags call in the loop.
                    Shell32.Shell shell = new Shell32.ShellClass();
                    FileInfo[] files = di.GetFiles();
                    fileObjCount = 0;
                    foreach (FileInfo file in files)
                    {
                        fileObjCount++;
                        int proc = (fileObjCount * 100) / files.Length;
                        string newText = proc.ToString() + " %";
                        if (newText != label2.Text)
                        {
                            label2.Text = newText;
                            label2.Refresh();
                        };

                        string _localFile = file.FullName;
                        // Names starting with "~$" or containing "[Bws-" are skipped. The single |
                        // evaluates both tests before combining them.
                        if (file.Name.StartsWith("~$", StringComparison.CurrentCultureIgnoreCase) | !(file.Name.LastIndexOf("[Bws-") == -1) )
                        {
                            continue;
                        }
                        if (file.Name.Equals("Thumbs.db", StringComparison.CurrentCultureIgnoreCase))
                        {
                            continue;
                        }

                        // Files matching the fixed patterns *.bak, *.dwl, *.dwl2 and *.tmp are
                        // never listed.
                        SortedList OfflineFilesFilter = new SortedList();
                        OfflineFilesFilter.Add("*.bak", "*.bak");
                        OfflineFilesFilter.Add("*.dwl", "*.dwl");
                        OfflineFilesFilter.Add("*.dwl2", "*.dwl2");
                        OfflineFilesFilter.Add("*.tmp", "*.tmp");

                        if (BwSyncroniceCls.IsPatternInString(OfflineFilesFilter, Path.GetFileName(_localFile), Path.GetExtension(_localFile)))
                        {
                            continue;
                        }

                        // The same user filter as in the remote pass. Local files hidden here also
                        // count toward bwFilesCounter.
                        if (_showFilter)
                        {
                            if (chkActiveFilter.Checked)
                            {
                                if (LocalAllowedFilesFilter.Count > 0)
                                {
                                    if (rdHideFiles.Checked)
                                    {
                                        if (BwSyncroniceCls.IsPatternInString(LocalAllowedFilesFilter, file.Name, file.Extension.Replace(".", "")))
                                        {
                                            bwFilesCounter++;
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (BwSyncroniceCls.IsPatternInString(LocalAllowedFilesFilter, file.Name, file.Extension.Replace(".", "")) == false)
                                        {
                                            bwFilesCounter++;
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                        // Hidden and system files are skipped without being counted as filtered.
                        if ((file.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                        {
                            continue;
                        }

                        if ((file.Attributes & FileAttributes.System) == FileAttributes.System)
                        {
                            continue;
                        }
  
                        fileCounter++;
                        // Continues the same fileCounter, still divided by the remote record count
                        // fileCount.
                        double fpinc = (100.00 / fileCount) * fileCounter;

                        ProgressDoneArgs args = new ProgressDoneArgs((int)fpinc, "Running");
                        OnProgressDone(args);
                        Dictionary<string, string> extInfo = new Dictionary<string, string>();

                        // Shell detail columns are read only when the registry switch is on.
                        // Otherwise GetLocalObjectValue receives an empty dictionary.
                        if (showExtendedFileData)
                        {
                            extInfo = ReadFileExtendedTags(shell, _localFile);
                        }

                        string ss;
                        // A disk file whose lowercased name matches a remote record was already
                        // listed by the first pass, so no second row is created.
                        if (allFilesDict.TryGetValue(file.Name.ToLower(), out ss))
                        {
                            //Do not read the edited file twize
                            continue;
                        }
                        DataRow newRow = ds.Tables["UboundTable"].NewRow();

                        for (int i = 0; i < DbFields.Count; i++)
                        {
                            if (!ds.Tables[0].Columns[i].AutoIncrement)
                            {
                                string Str = GetLocalObjectValue(file, DbFields[i], extInfo);
                                switch (DbFields[i].FieldType)
                                {
                                    case "Image":
                                        string strcol = DbFields[i].FieldId;

                                        // The extension is passed to GetImageFromFile without its
                                        // dot, and the icon is looked up under the dotted key.
                                        // This mirrors the remote branch's "." + FileType lookup.
                                        if (strcol == "PC-FileIcon")
                                        {
                                            string FileType = file.Extension;
                                            if (FileType.StartsWith(".")) FileType = FileType.Substring(1);
                                            GetImageFromFile(FileType, ImgLstLocal);
                                            string iconKey = file.Extension;
                                            newRow[strcol] = ImgLstLocal.Images[iconKey];
                                        }
                                        else
                                        {
                                            // Status image columns for disk-only files always show
                                            // the same fixed icon, since there is no remote record
                                            // to compare.
                                            newRow[strcol] = imgLstBW.Images["bim_filestatus_downyes.gif"];
                                        }
                                        break;
                                    case "Drawing.Image":
                                        goto case "Image";
                                    case "Picture":
                                        goto case "Image";
                                    case "Drawing.Picture":
                                        goto case "Image";
                                    case "Boolean":
                                        newRow[DbFields[i].FieldId] = Str;
                                        break;
                                    default:
                                        // DbId numbering continues from the rows already in the
                                        // table.
                                        if (DbFields[i].FieldId == "DbId")
                                        {
                                            newRow[DbFields[i].FieldId] = ds.Tables["UboundTable"].Rows.Count + 1;
                                            break;
                                        }
   
                                        if(DbFields[i].FieldId == "LocalStatus")
                                        {
                                            // Disk-only rows always get the status text "Local".
                                            newRow[DbFields[i].FieldId] = "Local";
                                        }
                                        else
                                        {
                                            try
                                            {

                                                //If a local jpg contains no EXIF data. 
                                                // The field is overloaded with an empty variable. It has been seen that this exception only occurs for Int32.
                                                if (DbFields[i].FieldType.ToLower() == "int32" && Str == "")
                                                {
                                                }
                                                else
                                                {
                                                    newRow[DbFields[i].FieldId] = Str;
                                                }
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        break;
                                }
                            }
                        }

                        ds.Tables["UboundTable"].Rows.Add(newRow);

                        // Disk-only entries carry no remote metadata. Their filepath is the local
                        // relative path _fullNodePath, and both local path fields are the file's
                        // own directory.
                        BwFileHelper lfile = new BwFileHelper();
                        lfile.fileName = file.Name;
                        lfile.filepath = _fullNodePath;
                        lfile.localfilepath = file.DirectoryName;
                        lfile.LocalfilepathConfirmed = file.DirectoryName;
                        lfile.projectnumber = ActivPrNode.ProjectNumber;
                        lfile.projectname = ActivPrNode.Name;
                        lfile.folderid = ActivPrNode.Id;
                        // Records the name so that a later file with the same lowercased name is
                        // not added twice.
                        if(!allFilesDict.ContainsKey(file.Name.ToLower()))
                            allFilesDict.Add(file.Name.ToLower(), file.Name);
                        BwLoadedFilesDict.Add(BwLoadedFilesDict.Count + 1, lfile);

                    }
                    // Drops the shared shell reference once the pass ends.
                    shell = null;
                    label2.Visible = false;
                    label1.Visible = false;
                    // Prepares the label text for the next phase while the label is hidden.
                    label1.Text = "Prepairing data.\nPlease Wait...";
                    Cursor.Current = Cursors.Default;
                }
            }
            #endregion Get localfiles when CheckForLocalFiles
            // Binding happens after both passes, so the grid shows remote and local rows together.
            dataGridView1.DataSource = ds.Tables["UboundTable"];
            for (int i = 0; i < dBfields.Count; i++)
            {
                // Each DbFields entry must have a grid column named by its FieldId. Header text,
                // autosize mode, read-only state and visibility come from that entry.
                dataGridView1.Columns[dBfields[i].FieldId].HeaderText = dBfields[i].FieldName;
                dataGridView1.Columns[dBfields[i].FieldId].AutoSizeMode = GetAutoSizeColumnMode(dBfields[i].DbsizeType);
                dataGridView1.Columns[dBfields[i].FieldId].ReadOnly = dBfields[i].DbLocked;
                dataGridView1.Columns[dBfields[i].FieldId].Visible = dBfields[i].ShowInGrid;
            }
            // Columns 1 and 2 are hidden after the loop, so this overrides their ShowInGrid
            // setting.
            dataGridView1.Columns[1].Visible = false;
            dataGridView1.Columns[2].Visible = false;
            // The label's Tag supplies the prefix text, followed by the number of files hidden by
            // the user filter in both passes.
            lblFilterInfo.Text = lblFilterInfo.Tag.ToString() + bwFilesCounter.ToString();
            // A final "Done" progress event with value 0 tells listeners the fill is complete.
            ProgressDoneArgs args2 = new ProgressDoneArgs(0, "Done");
            OnProgressDone(args2);
        }

        /// <summary>
        /// strung helper. If str is null, return "".
        /// </summary>
        /// <param name="Str">The string to check.</param>
        /// <returns>"" if <paramref name="Str"/> is null.</returns>
        private string Gstr(string Str)
        {
            // Lets callers treat missing values as empty text. Gstr(null) gives "" and any other
            // string is returned unchanged.
            if (Str == null) return ""; else return Str;
        }

        /// <summary>
        /// Processes the data from a template that is indicated by <paramref name="DbField"/> as a lookup table.  E.g., the value received from the Valnetix server is replaced with the matching value listed in the lookup table.
        /// </summary>
        /// <param name="value">The value to lookup in the lookup table.</param>
        /// <param name="DbField">The database field name indicated which looup list to use.</param>
        /// <returns>The replaced value retrieved from the lookup list.  <paramref name="value"/> if the lookup list is empty, "" if there is no corresponding value in <paramref name="DbField"/></returns>
        private string WrapTemplateValues(string value, BwDbFields DbField)
        {
            // With an empty lookup list the raw value passes through. With a non-empty list, the
            // FieldValue of the first entry whose FieldId equals the value is returned, or "" if
            // none matches. For example, with entries ("A","Approved"), the value "A" becomes
            // "Approved" and "B" becomes "".
            if (DbField.Dbfields.Count == 0) return value;
            //FieldId, FieldValue
            foreach (BwDbLookupFields lp in DbField.Dbfields)
            {
                if (lp.FieldId == value) return lp.FieldValue;
            }
            return "";
        }

        /// <summary>
        ///   Helpder method.  Retrieves the value of a field of a loaded file.
        /// </summary>
        /// <param name="File">The file to read the value from.</param>
        /// <param name="DbField">Which field to use for the cell.</param>
        /// <returns>The field value.</returns>
        private string GetObjectValueInternal(BwFileHelper File, BwDbFields DbField)
        {
            // Fields are matched on the lowercased FieldId, and the first matching branch wins.
            // Unknown ids fall through to "" at the end.
            if (DbField.FieldId.ToLower() == "docno") return Gstr(File.docno);
            else if (DbField.FieldId.ToLower() == "version") return Gstr(File.version.ToString());
            else if (DbField.FieldId.ToLower() == "filename" || DbField.FieldId.ToLower() == "name") return Gstr(File.fileName);
            else if (DbField.FieldId.ToLower() == "type") return Gstr(File.type);
            else if (DbField.FieldId.ToLower() == "bw_folder") return Gstr(File.filepath);
            else if (DbField.FieldId.ToLower() == "local_folder") return Gstr(File.localfilepath);
            else if (DbField.FieldId.ToLower() == "uploaded" || DbField.FieldId.ToLower() == "mdate") return Gstr(File.created.ToString());
            else if (DbField.FieldId.ToLower() == "filesize" || DbField.FieldId.ToLower() == "size")
            {
                // Size in whole kilobytes, rounded down. For example, 1536 bytes gives 1536 / 1024
                // = 1.5, which becomes "1".
                double dblSize = Math.Floor((File.size / 1024d));
                return Math.Round(dblSize, 0).ToString();
            }
            else if(DbField.FieldId.ToLower() == "uploadedby")
            {
                string result = "";
                // The cache key joins project number, file id, version and creation time with "|".
                // A new version or timestamp therefore triggers a fresh lookup.
                string razor = ActivPrNode.ProjectNumber + "|" +
                    File.fileid.ToString() + "|" + 
                    File.version.ToString() + "|" + 
                    File.created.ToString();

                if(FileUploaderInfo.ContainsKey(razor))
                    return FileUploaderInfo[razor];
                

                // The service client is created and logged in only on first use, then reused by
                // later uploader lookups in both value methods. The login message is not checked.
                if(_valnetixTemp is null)
                {
                    _valnetixTemp = new ValneTixBLL(ValneTixBLL.EndPoint);
                    string resultMessage = "";
                    _valnetixTemp.Login(_userName, _password, ref resultMessage);
                }
                

                result = _valnetixTemp.GetFileUploaderName(
                    ActivPrNode.ProjectNumber,
                    File.fileid,
                    (int)File.version);

                // The "500 ERROR" reply is stored as an empty name, so the same key is not asked
                // for again.
                if( result == "500 ERROR")
                {
                    result = "";
                }

                FileUploaderInfo.Add(razor, result);
                return result;
            }
            else if (DbField.FieldId.ToLower() == "locked") return Gstr(File.locked.ToString());
            else if (DbField.FieldId.ToLower() == "pc-filetype") return GetImageInList(File.type);
            else if (DbField.FieldId.ToLower() == "note") return Gstr(File.note);
            else if (DbField.FieldId.ToLower() == "title") return WrapTemplateValues(Gstr(File.ref1), DbField);
            else if (DbField.FieldId.ToLower() == "@ref" || DbField.FieldId.ToLower() == "ref") return WrapTemplateValues(Gstr(File.ref1), DbField);
            else if (DbField.FieldId.ToLower() == "ref2") return WrapTemplateValues(Gstr(File.ref2), DbField);
            else if (DbField.FieldId.ToLower() == "ref3") return WrapTemplateValues(Gstr(File.ref3), DbField);
            else if (DbField.FieldId.ToLower() == "ref4") return WrapTemplateValues(Gstr(File.ref4), DbField);
            else if (DbField.FieldId.ToLower() == "revname") return Gstr(File.revName);
            else if (DbField.FieldId.ToLower() == "revdate") return Gstr(File.revDate);
            else if (DbField.FieldId.ToLower() == "metatype") return Gstr(File.type);
            else if (DbField.FieldId.ToLower() == "completionrate") return WrapTemplateValues(Gstr(File.completionrate.ToString()), DbField);
            else if (DbField.FieldId.ToLower() == "category") return WrapTemplateValues(Gstr(File.category), DbField);
            else if (DbField.FieldId.ToLower() == "meta1") return WrapTemplateValues(Gstr(File.meta1), DbField);
            else if (DbField.FieldId.ToLower() == "meta2") return WrapTemplateValues(Gstr(File.meta2), DbField);
            else if (DbField.FieldId.ToLower() == "meta3") return WrapTemplateValues(Gstr(File.meta3), DbField);
            else if (DbField.FieldId.ToLower() == "meta4") return WrapTemplateValues(Gstr(File.meta4), DbField);
            else if (DbField.FieldId.ToLower() == "meta5") return WrapTemplateValues(Gstr(File.meta5), DbField);
            else if (DbField.FieldId.ToLower() == "meta6") return WrapTemplateValues(Gstr(File.meta6), DbField);
            else if (DbField.FieldId.ToLower() == "meta7") return WrapTemplateValues(Gstr(File.meta7), DbField);
            else if (DbField.FieldId.ToLower() == "meta8") return WrapTemplateValues(Gstr(File.meta8), DbField);
            else if (DbField.FieldId.ToLower() == "meta9") return WrapTemplateValues(Gstr(File.meta9), DbField);
            else if (DbField.FieldId.ToLower() == "meta10") return WrapTemplateValues(Gstr(File.meta10), DbField);
            else if (DbField.FieldId.ToLower() == "meta11") return WrapTemplateValues(Gstr(File.meta11), DbField);
            else if (DbField.FieldId.ToLower() == "meta12") return WrapTemplateValues(Gstr(File.meta12), DbField);
            else if (DbField.FieldId.ToLower() == "meta13") return WrapTemplateValues(Gstr(File.meta13), DbField);
            else if (DbField.FieldId.ToLower() == "meta14") return WrapTemplateValues(Gstr(File.meta14), DbField);
            else if (DbField.FieldId.ToLower() == "meta15") return WrapTemplateValues(Gstr(File.meta15), DbField);
            else if (DbField.FieldId.ToLower() == "meta16") return WrapTemplateValues(Gstr(File.meta16), DbField);
            else if (DbField.FieldId.ToLower() == "meta17") return WrapTemplateValues(Gstr(File.meta17), DbField);
            else if (DbField.FieldId.ToLower() == "meta18") return WrapTemplateValues(Gstr(File.meta18), DbField);
            else if (DbField.FieldId.ToLower() == "meta19") return WrapTemplateValues(Gstr(File.meta19), DbField);
            else if (DbField.FieldId.ToLower() == "meta20") return WrapTemplateValues(Gstr(File.meta20), DbField);
            // Reached for any FieldId not listed above.
            return "";
        }
        
        /// <summary>
        /// Helper method.
        /// </summary>
        /// <param name="numericStr"></param>
        /// <param name="provider"></param>
        private static void ConvertToInt32(string numericStr, IFormatProvider provider)
        {
        }

        /// <summary>
        /// Retrieve the value of a field for a Valnetix file.
        /// </summary>
        /// <param name="File">The file to retrieve.</param>
        /// <param name="DbField">Which field to look up values for.</param>
        /// <returns>The Valnetix file value.</returns>
        private string GetObjectValue(FileVW File, BwDbFields DbField)
        {
            // Fields that do not need metadata are answered first: version, name, type, size and
            // pc-filetype. Everything else depends on File.metadata.
            if (DbField.FieldId.ToLower() == "version") return Gstr(File.version.ToString());
            else if (DbField.FieldId.ToLower() == "filename" || DbField.FieldId.ToLower() == "name") return Gstr(File.name);
            else if (DbField.FieldId.ToLower() == "type") return Gstr(File.type);
            else if (DbField.FieldId.ToLower() == "filesize" || DbField.FieldId.ToLower() == "size")
            {
                // Same kilobyte conversion as in GetObjectValueInternal, rounding down.
                double dblSize = Math.Floor((File.size / 1024d));
                return Math.Round(dblSize, 0).ToString();
            }
            else if (DbField.FieldId.ToLower() == "pc-filetype") return GetImageInList(File.type);
            else
            {
                MetadataVW metaData = File.metadata;
                // Without metadata, title and ref show a warning text, locked reads "False", and
                // uploaded falls back to lastUpdated in local time. Every other field, mdate
                // included, is empty.
                if (metaData == null)
                {
                    if (DbField.FieldId.ToLower() == "title") return "<Message from System - WARNING! Error in Metadata.>";
                    else if (DbField.FieldId.ToLower() == "@ref" || DbField.FieldId.ToLower() == "ref") return "<Message from System - WARNING! Error in Metadata.>";
                    else if (DbField.FieldId.ToLower() == "locked") return false.ToString();
                    else if (DbField.FieldId.ToLower() == "uploaded")
                    {
                        DateTime dt = File.lastUpdated;
                        dt = dt.ToLocalTime();
                        return Gstr(dt.ToString());
                    }
                    else return "";
                }
                else
                {
                    DateTime dt;
                    if (DbField.FieldId.ToLower() == "docno") return Gstr(File.metadata.docNo);
                    else if (DbField.FieldId.ToLower() == "uploadedby")
                    {
                        string result = "";
                        // Here the key uses the record's id and lastUpdated. Results are shared in
                        // the same FileUploaderInfo cache as GetObjectValueInternal.
                        string razor = ActivPrNode.ProjectNumber + "|" + File.id.ToString() + "|" + File.version.ToString() + "|" + File.lastUpdated.ToString();
                        if(FileUploaderInfo.ContainsKey(razor))
                            return FileUploaderInfo[razor];

                        if (_valnetixTemp is null)
                        {
                            _valnetixTemp = new ValneTixBLL(ValneTixBLL.EndPoint);
                            string resultMessage = "";
                            _valnetixTemp.Login(_userName, _password, ref resultMessage);
                        }
                        // The version is cast to int for the service call.
                        result = _valnetixTemp.GetFileUploaderName(
                            ActivPrNode.ProjectNumber, File.id, (int)File.version);

                        if (result == "500 ERROR")
                        {
                            result = "";
                        }
                        FileUploaderInfo.Add(razor, result);
                        return result;
                    }
                    else if (DbField.FieldId.ToLower() == "uploaded" || DbField.FieldId.ToLower() == "mdate")
                    {
                        // Both "uploaded" and "mdate" show the metadata modification time
                        // converted to local time.
                        dt = metaData.mdate;
                        dt = dt.ToLocalTime();
                        return Gstr(dt.ToString());
                    }
                    else if (DbField.FieldId.ToLower() == "locked") return File.locked.ToString();
                    else if (DbField.FieldId.ToLower() == "note") return Gstr(metaData.note);
                    else if (DbField.FieldId.ToLower() == "scale") return Gstr(metaData.scale);
                    else if (DbField.FieldId.ToLower() == "scaleunit") return Gstr(metaData.scaleUnit);
                    else if (DbField.FieldId.ToLower() == "revname") return Gstr(metaData.revName);
                    else if (DbField.FieldId.ToLower() == "revdate") return Gstr(metaData.revDate);
                    else if (DbField.FieldId.ToLower() == "metatype") return Gstr(metaData.type);
                    else if (DbField.FieldId.ToLower() == "completionrate") return WrapTemplateValues(Gstr(metaData.completionRate.ToString()), DbField);
                    else if (DbField.FieldId.ToLower() == "category") return WrapTemplateValues(Gstr(metaData.category), DbField);
                    else if (DbField.FieldId.ToLower() == "title") return WrapTemplateValues(Gstr(metaData.@ref), DbField);
                    else if (DbField.FieldId.ToLower() == "@ref" || DbField.FieldId.ToLower() == "ref") return WrapTemplateValues(Gstr(metaData.@ref), DbField);
                    else if (DbField.FieldId.ToLower() == "ref2") return WrapTemplateValues(Gstr(metaData.ref2), DbField);
                    else if (DbField.FieldId.ToLower() == "ref3") return WrapTemplateValues(Gstr(metaData.ref3), DbField);
                    else if (DbField.FieldId.ToLower() == "ref4") return WrapTemplateValues(Gstr(metaData.ref4), DbField);
                    else if (DbField.FieldId.ToLower() == "meta1") return WrapTemplateValues(Gstr(metaData.meta1), DbField);
                    else if (DbField.FieldId.ToLower() == "meta2") return WrapTemplateValues(Gstr(metaData.meta2), DbField);
                    else if (DbField.FieldId.ToLower() == "meta3") return WrapTemplateValues(Gstr(metaData.meta3), DbField);
                    else if (DbField.FieldId.ToLower() == "meta4") return WrapTemplateValues(Gstr(metaData.meta4), DbField);
                    else if (DbField.FieldId.ToLower() == "meta5") return WrapTemplateValues(Gstr(metaData.meta5), DbField);
                    else if (DbField.FieldId.ToLower() == "meta6") return WrapTemplateValues(Gstr(metaData.meta6), DbField);
                    else if (DbField.FieldId.ToLower() == "meta7") return WrapTemplateValues(Gstr(metaData.meta7), DbField);
                    else if (DbField.FieldId.ToLower() == "meta8") return WrapTemplateValues(Gstr(metaData.meta8), DbField);
                    else if (DbField.FieldId.ToLower() == "meta9") return WrapTemplateValues(Gstr(metaData.meta9), DbField);
                    else if (DbField.FieldId.ToLower() == "meta10") return WrapTemplateValues(Gstr(metaData.meta10), DbField);
                    else if (DbField.FieldId.ToLower() == "meta11") return WrapTemplateValues(Gstr(metaData.meta11), DbField);
                    else if (DbField.FieldId.ToLower() == "meta12") return WrapTemplateValues(Gstr(metaData.meta12), DbField);
                    else if (DbField.FieldId.ToLower() == "meta13") return WrapTemplateValues(Gstr(metaData.meta13), DbField);
                    else if (DbField.FieldId.ToLower() == "meta14") return WrapTemplateValues(Gstr(metaData.meta14), DbField);
                    else if (DbField.FieldId.ToLower() == "meta15") return WrapTemplateValues(Gstr(metaData.meta15), DbField);
                    else if (DbField.FieldId.ToLower() == "meta16") return WrapTemplateValues(Gstr(metaData.meta16), DbField);
                    else if (DbField.FieldId.ToLower() == "meta17") return WrapTemplateValues(Gstr(metaData.meta17), DbField);
                    else if (DbField.FieldId.ToLower() == "meta18") return WrapTemplateValues(Gstr(metaData.meta18), DbField);
                    else if (DbField.FieldId.ToLower() == "meta19") return WrapTemplateValues(Gstr(metaData.meta19), DbField);
                    else if (DbField.FieldId.ToLower() == "meta20") return WrapTemplateValues(Gstr(metaData.meta20), DbField);
                }
            }
            // Reached when metadata exists but the FieldId matches no branch.
            return "";
        }

        /// <summary>
        /// Writes the shell detail columns of all files in the folder of <paramref name="localFile"/> to the console.
        /// </summary>
        /// <param name="localFile"></param>
        private static void getShellInfo(string localFile)
        {
            //
            //http://stackoverflow.com/questions/8765986/how-to-get-image-width-and-height-for-a-non-image-file
            //
            List<string> arrHeaders = new List<string>();
            // Writes every detail column of every item in the containing folder, not just the
            // named file, as index, header and value lines on the console.
            Shell32.Shell shell = new Shell32.ShellClass() as Shell32.Shell;

            Shell32.Folder objFolder = shell.NameSpace(System.IO.Path.GetDirectoryName(localFile));

            // Column headers are read by index until the first empty header. short.MaxValue only
            // caps the loop.
            for (int i = 0; i < short.MaxValue; i++)
            {
                string header = objFolder.GetDetailsOf(null, i);
                if (String.IsNullOrEmpty(header))
                {
                    break;
                }
                arrHeaders.Add(header);
            }
            foreach (Shell32.FolderItem2 FolderItem in objFolder.Items())
            {
                for (int i = 0; i < arrHeaders.Count; i++)
                {
                    System.Console.WriteLine(string.Format("{0}\t{1}: {2}", i, arrHeaders[i], objFolder.GetDetailsOf(FolderItem, i)));
                }
            }
        }

        /// <summary>
        /// Dictionary the file extented tags.
        /// </summary>
        /// <param name="shell">The shell used to read the file details.</param>
        /// <param name="FileFullPath"> the full  filepath.</param>
        /// <returns>Dictionary with the detail names and their values.</returns>
        public static Dictionary<string, string> ReadFileExtendedTags(Shell32.Shell shell, string FileFullPath)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            // The path is split at its last backslash into the file name and the folder the shell
            // opens.
            string fileName = FileFullPath.Substring(FileFullPath.LastIndexOf("\\") + 1);
            string filePath = FileFullPath.Substring(0, FileFullPath.LastIndexOf("\\"));

            Shell32.Folder objFolder = shell.NameSpace(filePath) as Shell32.Folder;

            // ParseName gives null when the shell cannot find the file in that folder. The
            // returned dictionary is then empty.
            Shell32.FolderItem objFolderItem = objFolder.ParseName(fileName);

            if (objFolderItem != null)
            {
                // Column indices are walked until the shell returns an empty header for the
                // folder. For each one, the file's value for that column is stored under the
                // header text.
                for (int i = 0; i < short.MaxValue; i++)
                {
                    string key = objFolder.GetDetailsOf(null, i);
                    if (string.IsNullOrEmpty(key))
                    {
                        break;
                    }

                    string val = objFolder.GetDetailsOf(objFolderItem, i);
                    string val_row;
                    // Headers can repeat, so values under the same header are joined with a space.
                    // For example, two columns named "X" holding "a" and "b" give "a b".
                    if (result.TryGetValue(key, out val_row))
                    {
                        result[key] = val_row  + " " + val;
                    }
                    else
                    {
                        result.Add(key, val);
                    }
                } //Yep, we try all tags. Uncommon ones return empty string.
            }

            //Clean up
            objFolderItem = null;
            objFolder = null;
            // Only the local parameter is cleared; the caller's shell object stays usable for
            // later files.
            shell = null;
            return result;
        }

        /// <summary>
        /// Same detail-column reading as the overload above, but it creates its own shell object on
        /// each call instead of taking one from the caller.
        /// </summary>
        public static Dictionary<string, string> ReadFileExtendedTags(string FileFullPath)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            string fileName = FileFullPath.Substring(FileFullPath.LastIndexOf("\\") + 1);
            string filePath = FileFullPath.Substring(0, FileFullPath.LastIndexOf("\\"));

            Shell32.Shell shell = new Shell32.ShellClass() as Shell32.Shell;

            Shell32.Folder objFolder = shell.NameSpace(filePath) as Shell32.Folder;

            Shell32.FolderItem objFolderItem = objFolder.ParseName(fileName);

            if (objFolderItem != null)
            {

                // Stops at the first empty header, like the shared-shell overload. Repeated
                // headers are merged in the same way.
                for (int i = 0; i < short.MaxValue; i++)
                {
                    string key = objFolder.GetDetailsOf(null, i);
                    if (string.IsNullOrEmpty(key))
                    {
                        break;
                    }

                    string val = objFolder.GetDetailsOf(objFolderItem, i);

           
                    string val_row;
                    if (result.TryGetValue(key, out val_row))
                    {
                        result[key] = val_row + " " + val;
                    }
                    else
                    {
                        result.Add(key, val);
                    }
                } //Yep, we try all tags. Uncommon ones return nothing.
            }

            //Clean up
            objFolderItem = null;
            objFolder = null;
            shell = null;

            return result;
        }

        #endregion Private
    }
}
