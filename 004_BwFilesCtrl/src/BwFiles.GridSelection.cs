/*
 * Handles mouse-over tooltips and double-clicks on the file grid, and turns selected rows or all
 * rows into lists of BwFileHelper entries. Each row keeps its status text in cell 1 and a file id
 * in cell 2, and that id is the key for looking the row up in BwLoadedFilesDict. The filtering
 * methods add what they drop to ref counters and record files without a valid folder in
 * UnplacedFiles. As a side effect they may also change which grid rows are selected. The hover
 * handler leaves its preview decision in the fields ActivePreview, ActivePreviewTemp,
 * NeedToSaveTemp and ToolTipBmpSize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using BwWrapper;
using System.IO;
using System.Drawing.Imaging;
using Bw_Common;

namespace BwFilesCtrl
{
    public partial class BwFiles
    {
        #region Events

        /// <summary>
        /// Runs when the pointer enters a cell. Column 0 shows a status tooltip, column 3 prepares
        /// an image preview for the row, and any other column hides the preview tooltip. Header
        /// cells (row -1) and an empty BwLoadedFilesDict end the handler at once, before
        /// CellsIsActive and ActiveBW_Row are set.
        /// </summary>
        void dataGridView1_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;
            if (BwLoadedFilesDict.Count == 0) return;
            CellsIsActive = true;
            DataGridViewRow CurRow = dataGridView1.Rows[e.RowIndex];
            ActiveBW_Row = CurRow;
            // Cell 2 holds the file id used as the key into BwLoadedFilesDict. It is read from the
            // cell Value and cast to int, so the cell must hold a boxed int.
            DataGridViewCell HiddenID = CurRow.Cells[2];
            if (e.ColumnIndex == 0)
            {
                DataGridViewCell StatusCell = CurRow.Cells[1];
                // Reads the status text from cell 1. Value.ToString() expects the cell to hold a
                // value.
                string Status = StatusCell.Value.ToString();
                string ToolTipMsg = "";

                // Each known status picks a localized text by section and key, with the English
                // wording as the first argument. The Replace turns a literal backslash-n from the
                // language data into a real line break. A status that matches none of these checks
                // leaves the tip empty.
                if (Status == "Local") ToolTipMsg = Bw_Common.CommonCmd.GetLanguageValue("File is only Local", "BwStatusInfo", "LocalOnly", UserLng).Replace("\\n", "\n");
                if (Status == "Valnetix") ToolTipMsg = Bw_Common.CommonCmd.GetLanguageValue("File is only at Valnetix", "BwStatusInfo", "ValnetixOnly", UserLng).Replace("\\n", "\n");
                if (Status == "Equal") ToolTipMsg = Bw_Common.CommonCmd.GetLanguageValue("File version at Valnetix and Local are equal", "BwStatusInfo", "ValnetixLocalEqual", UserLng).Replace("\\n", "\n");
                if (Status == "Valnetix Newest") ToolTipMsg = Bw_Common.CommonCmd.GetLanguageValue("File version with newest time is at Valnetix\nFiles are not equal", "BwStatusInfo", "ValnetixTimeNewest", UserLng).Replace("\\n", "\n");
                if (Status == "Local Newest") ToolTipMsg = Bw_Common.CommonCmd.GetLanguageValue("File version with newest time is Local\nFiles are not equal", "BwStatusInfo", "LocalTimeNewest", UserLng).Replace("\\n", "\n");
                if (Status == "Date Equal") ToolTipMsg = Bw_Common.CommonCmd.GetLanguageValue("Filetime is Identical whitin one minute\nFiles may not be identical", "BwStatusInfo", "IdenticalTime", UserLng).Replace("\\n", "\n");
                if (Status == "MISSING") ToolTipMsg = Bw_Common.CommonCmd.GetLanguageValue("File is Missing or Moved.", "BwStatusInfo", "FileIsMissingOrMoved", UserLng).Replace("\\n", "\n");
                // These three statuses get fixed English texts without a language lookup.
                if (Status.Equals("Hasø-#1")) ToolTipMsg = "File not Exists";
                if (Status.Equals("HasError#2")) ToolTipMsg = "Error in MD5";
                if (Status.Equals("HasError#3")) ToolTipMsg = "Different file versjon";
                // toolTip2.Tag remembers the text shown last. Moving between rows that have the
                // same status returns here, so the tooltip is not hidden and set again each time.
                if (toolTip2.Tag != null)
                {
                    string currentTip = toolTip2.Tag.ToString();
                    if (currentTip == ToolTipMsg) return;
                }
                // Hide and RemoveAll clear the old tip before the new text is bound to the whole
                // grid control. Tag is then updated so the next comparison sees the new text.
                toolTip2.Hide((IWin32Window)dataGridView1);
                toolTip2.RemoveAll();
                toolTip2.SetToolTip(dataGridView1, ToolTipMsg.ToString());
                toolTip2.Tag = ToolTipMsg;
                return;
            }

            // This is the preview column. toolTip1.Tag holds, as a string, the row index whose
            // preview was prepared last, and the work is redone only when the pointer reaches
            // another row.
            if (e.ColumnIndex == 3)
            {
                // On the very first entry Tag is null, so only the tip text and Tag are set to the
                // row index and no preview fields are touched. A preview is prepared only when a
                // different row is entered later.
                if (toolTip1.Tag == null)
                {
                    toolTip1.SetToolTip(dataGridView1, e.RowIndex.ToString());
                    toolTip1.Tag = e.RowIndex.ToString();
                }
                else
                {
                    
                    // Tag is compared as a string. An empty Tag, as left by the leaving branch
                    // below, never equals a row index, so the next entry always rebuilds the
                    // preview.
                    if (toolTip1.Tag as string != e.RowIndex.ToString())
                    {
                        
                        if (toolTip1.Active) toolTip1.Hide((IWin32Window)dataGridView1);
                        
                        // Looks up the hovered file and stores it in the shared field
                        // ActiveBW_File, which the rest of this block reads.
                        int FileID = (int)HiddenID.Value;
                        BwLoadedFilesDict.TryGetValue(FileID, out ActiveBW_File);
                        BwMetods MH = new BwMetods();
                       
                        // ActivePreview is reset to "" and NeedToSaveTemp to false for every new
                        // row, so values from the previous row cannot carry over. Here "" means no
                        // preview has been found yet and "NOFILE" means none can be shown.
                        ActivePreview = "";
                        NeedToSaveTemp = false;
                        // A fileid of -1 marks a file that exists only locally. Without a
                        // confirmed local folder there is nothing to preview. Otherwise only the
                        // listed image and drawing extensions get a local preview, and every other
                        // extension gets "NOFILE".
                        if (ActiveBW_File.fileid == -1)
                            if (ActiveBW_File.LocalfilepathConfirmed == "")
                            { ActivePreview = "NOFILE"; }
                            else
                            {
                                // The single | operator evaluates every EndsWith call; the result
                                // is the same as with ||.
                                if (ActiveBW_File.fileName.EndsWith(".EXIF", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".GIF", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".ICO", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".JPG", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".BMP", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".PNG", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".TIF", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".TIFF", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".WMF", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".EMF", StringComparison.CurrentCultureIgnoreCase) |
                                    ActiveBW_File.fileName.EndsWith(".DWG", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // Starts as the file's own local path and is replaced by the
                                    // cached copy when one exists.
                                    ActivePreview = ActiveBW_File.LocalfilepathConfirmed + "\\" + ActiveBW_File.fileName;
                                    // The cache folder is the Downloads\Preview folder returned by
                                    // GetLocalFilesCatalog. Hashing the full source path gives
                                    // different cache names to files that share a name but sit in
                                    // different folders.
                                    string DownloadPath = MH.GetLocalFilesCatalog("", "\\Downloads\\Preview", true, true);
                                    MD5 md5 = new MD5();
                                    string md5_1 = md5.MD5Hash(ActivePreview);

                                    // The cache name is the project number, the path hash and the
                                    // file name. For a drawing the last four characters (".DWG")
                                    // are cut and "_Dwg.Png" is added. For example, project "P1"
                                    // with "plan.dwg" gives "P1_<hash>_plan_Dwg.Png", while
                                    // "photo.jpg" gives "P1_<hash>_photo.jpg".
                                    if (ActiveBW_File.fileName.EndsWith(".DWG", StringComparison.CurrentCultureIgnoreCase))
                                                                ActivePreviewTemp = DownloadPath + "\\" + ActiveBW_File.projectnumber+"_"+md5_1+"_" + ActiveBW_File.fileName.Substring(0, ActiveBW_File.fileName.Length - 4) + "_Dwg.Png";
                                    else ActivePreviewTemp = DownloadPath + "\\" + ActiveBW_File.projectnumber + "_" + md5_1 + "_" + ActiveBW_File.fileName;
                                    // A cached file left by an earlier hover is reused as it is;
                                    // nothing compares it with the source file.
                                    if (File.Exists(ActivePreviewTemp)) { ActivePreview = ActivePreviewTemp;  }
                                    else
                                    {
                                        // A drawing with no cached copy has its thumbnail read
                                        // from the file and written to the cache path. If no
                                        // thumbnail comes back, ActivePreview becomes "", which
                                        // sends this local-only file into the download branch
                                        // below.
                                        if (ActiveBW_File.fileName.EndsWith(".DWG", StringComparison.CurrentCultureIgnoreCase))
                                        {
                                            Bitmap bmp = ThumbnailReader.GetThumbnail(ActivePreview,true);
                                            if (bmp != null)
                                            {
                                                bmp.Save(ActivePreviewTemp, ImageFormat.Jpeg);
                                                ActivePreview = ActivePreviewTemp;
                                            }
                                            else
                                            {
                                                ActivePreview = "";
                                            }
                                        }
                                        else
                                        {
                                            // An ordinary image is previewed straight from its
                                            // local path. NeedToSaveTemp marks that no cache copy
                                            // exists yet at ActivePreviewTemp.
                                            NeedToSaveTemp = true;
                                        }
                                    }

                                }
                                else
                                {
                                    ActivePreview = "NOFILE";
                                }
                            }

                        // A fileid of 0 ends the handler here, before any download, leaving
                        // toolTip1.Tag and the tip on the previous row. Each later entry into a
                        // fileid-0 row therefore repeats the lookup.
                        if (ActiveBW_File.fileid == 0) return;
                        // This covers every remaining row without a preview: any fileid other than
                        // -1 and 0, or a local drawing whose thumbnail failed. The preview is
                        // fetched into the cache folder using the user's credentials and the
                        // file's metadata, and the returned path becomes ActivePreview.
                        if (ActivePreview == "")
                        {
                            string DownloadPath = MH.GetLocalFilesCatalog("", "\\Downloads\\Preview", true, true);
                            ActivePreview = MH.DownloadPreview(_userName, _password, ActiveBW_File.fileName, ActiveBW_File.size, ActiveBW_File.created, ActiveBW_File.version, ActiveBW_File.projectnumber, ActiveBW_File.folderid, ActiveBW_File.fileid, DownloadPath, ActiveBW_File.MD5);
                        }
                        if (ActivePreview != "")
                        {
                            // Only the image size is needed here. The bitmap is opened to read
                            // ToolTipBmpSize and disposed at once so the file is not held open.
                            // Any failure, including "NOFILE", which is not a path, is swallowed,
                            // and ToolTipBmpSize keeps its previous value.
                            Bitmap bmp = null;
                            try
                            {
                                bmp = new Bitmap(ActivePreview);
                                ToolTipBmpSize = bmp.Size;
                                bmp.Dispose();
                            }
                            catch { }
                        }
                        // Records the row as prepared and sets the tip text to the row index; the
                        // text itself carries no file information.
                        toolTip1.Tag = e.RowIndex.ToString();
                        toolTip1.SetToolTip(dataGridView1, e.RowIndex.ToString());
                        
                    }
                }
            }
            else
            {
                // The pointer has left the preview column. The preview tip is hidden and Tag is
                // set to "" rather than null, so the next entry into column 3 takes the rebuild
                // branch, not the first-time branch. This runs only while toolTip1.Active is true.
                if (toolTip1.Active)
                {
                    toolTip1.Hide((IWin32Window)dataGridView1);
                    toolTip1.RemoveAll();
                    toolTip1.Tag = "";
                }
            }
        }

        /// <summary>
        /// On a double-click in a data cell, columns past 4 raise the control's own DoubleClick
        /// with null arguments, and columns 0 to 4 open the selected files. Header double-clicks
        /// are ignored.
        /// </summary>
        void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) return;
            if (e.ColumnIndex > 4)
            {
                OnDoubleClick(null);
            }
            else DoOpenSelectedFiles();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Turns the selection into a list of file entries, with optional filters, and deselects
        /// each row it drops. FilteredFiles is only increased, never reset. It counts rows with the
        /// missing-path marker and "Equal" rows, but not rows dropped by the local, zero-id or
        /// on-disk filters.
        /// </summary>
        List<BwFileHelper> GetSelectedFilesFromGrid(DataGridView Dg, bool RemoveLocalFiles, bool RemoveEqualFiles, bool RemoveBwFiles, bool RemoveMissingFiles, bool returnOriginal, ref int FilteredFiles)
        {
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            List<DataGridViewRow> SelRows = new List<DataGridViewRow>();
            // In edit mode the grid selects cells rather than rows, so rows are gathered from the
            // selected cells and each row index is taken once. For example, three cells selected
            // in row 5 and one in row 7 give rows 5 and 7. Otherwise SelectedRows is used
            // directly.
            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection SelCells = Dg.SelectedCells;
                List<int> Rws = new List<int>();
                foreach (DataGridViewCell dgvCell in SelCells)
                {
                    if (Rws.Contains(dgvCell.RowIndex)) continue;
                    Rws.Add(dgvCell.RowIndex);
                    SelRows.Add(Dg.Rows[dgvCell.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow dgvRow in Dg.SelectedRows)
                    SelRows.Add(dgvRow);
            }
            // The loop walks SelRows, a separate list, so deselecting rows inside it does not
            // change the collection being enumerated.
            foreach (DataGridViewRow CurRow in SelRows)
            {
                DataGridViewCell HiddenID = CurRow.Cells[2];
                int FileID = (int)HiddenID.Value;
                var BwFilessSelectedTemp = new BwFileHelper();
                // TryGetValue overwrites the helper created on the line before with the stored
                // entry for this id.
                BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                // These values are set on the entry taken from BwLoadedFilesDict, and GridInfo
                // gets the row's status text.
                BwFilessSelectedTemp.UseConfirmedPath = false;

                BwFilessSelectedTemp.GridInfo = CurRow.Cells[1].Value.ToString();



                // The text "File is Missing." in either path field marks a file that cannot be
                // found. Such rows are counted, deselected and skipped before any other filter
                // runs.
                if (BwFilessSelectedTemp.filepath == "File is Missing." | BwFilessSelectedTemp.localfilepath == "File is Missing.")
                {
                    FilteredFiles = FilteredFiles + 1;
                    CurRow.Selected = false;
                    continue;

                }


                // A fileid of -1 means the file is only local. With RemoveLocalFiles these rows
                // are dropped without being counted.
                if (BwFilessSelectedTemp.fileid == -1 & RemoveLocalFiles) { CurRow.Selected = false; ; continue; }
                else { 
                    // With RemoveMissingFiles, rows with fileid 0 are dropped, also without being
                    // counted.
                    if (RemoveMissingFiles) { if (BwFilessSelectedTemp.fileid == 0) { CurRow.Selected = false; continue; } }
                    // With RemoveBwFiles, any file whose id is not -1 must also be present on
                    // disk. An empty confirmed folder is first filled with InitFolderLocal plus
                    // "\" plus _fullNodePath. That value stays on the stored entry even when the
                    // row is then dropped.
                    if (BwFilessSelectedTemp.fileid != -1 & RemoveBwFiles)
                    {
                        if (BwFilessSelectedTemp.LocalfilepathConfirmed == "") BwFilessSelectedTemp.LocalfilepathConfirmed = InitFolderLocal + "\\" + _fullNodePath;
                        FileInfo FromFI = new FileInfo(BwFilessSelectedTemp.LocalfilepathConfirmed + "\\" + BwFilessSelectedTemp.fileName);
                        if (!FromFI.Exists) { CurRow.Selected = false; continue; }
                    }
                    if (RemoveEqualFiles)
                    {
                        string Status = CurRow.Cells[1].Value.ToString();
                        if (Status == "Equal")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            CurRow.Selected = false;
                            continue;
                        }
                    }

                    // With returnOriginal the stored entry itself is added; otherwise a new helper
                    // filled from it by CopyBwFileHelper is added.
                    BwFileHelper fromOBgjFile = new BwFileHelper();
                    Bw_Common.CommonCmd.CopyBwFileHelper(BwFilessSelectedTemp, ref fromOBgjFile);
                    if (returnOriginal) BwFilessSelected.Add(BwFilessSelectedTemp);
                    else BwFilessSelected.Add(fromOBgjFile);
                }
            }
            return BwFilessSelected;
        }

        /// <summary>
        /// Uses the same row gathering and the same local, zero-id and on-disk filters as the
        /// overload above. It has no missing-path marker check, no "Equal" filter and no counter,
        /// and it also clears FromDragDrop on each looked-up entry. In edit mode, duplicate rows
        /// are skipped by checking the row list itself.
        /// </summary>
        List<BwFileHelper> GetSelectedFilesFromGrid(DataGridView Dg, bool RemoveLocalFiles,bool RemoveBwFiles, bool RemoveMissingFiles, bool returnOriginal)
        {
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            List<DataGridViewRow> SelRows = new List<DataGridViewRow>();
            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection SelCells = Dg.SelectedCells;
                foreach (DataGridViewCell dgvCell in SelCells)
                {
                    if (SelRows.Contains(Dg.Rows[dgvCell.RowIndex])) continue;
                    SelRows.Add(Dg.Rows[dgvCell.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow dgvRow in Dg.SelectedRows)
                    SelRows.Add(dgvRow);
            }
            foreach (DataGridViewRow CurRow in SelRows)
            {
                DataGridViewCell HiddenID = CurRow.Cells[2];
                int FileID = (int)HiddenID.Value;
                var BwFilessSelectedTemp = new BwFileHelper();
                BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                BwFilessSelectedTemp.UseConfirmedPath = false;
                BwFilessSelectedTemp.FromDragDrop = false;

                BwFilessSelectedTemp.GridInfo = CurRow.Cells[1].Value.ToString();
                if (BwFilessSelectedTemp.fileid == -1 & RemoveLocalFiles) { CurRow.Selected = false; continue; }
                else
                {
                    if (RemoveMissingFiles) { if (BwFilessSelectedTemp.fileid == 0) { CurRow.Selected = false; continue; } }
                    if (BwFilessSelectedTemp.fileid != -1 & RemoveBwFiles)
                    {
                        if (BwFilessSelectedTemp.LocalfilepathConfirmed == "") BwFilessSelectedTemp.LocalfilepathConfirmed = InitFolderLocal + "\\" + _fullNodePath;
                        FileInfo FromFI = new FileInfo(BwFilessSelectedTemp.LocalfilepathConfirmed+"\\"+BwFilessSelectedTemp.fileName);
                        if (!FromFI.Exists) { CurRow.Selected = false; continue; }
                    }

                    BwFileHelper fromOBgjFile = new BwFileHelper();
                    CommonCmd.CopyBwFileHelper(BwFilessSelectedTemp, ref fromOBgjFile);
                    if(returnOriginal)BwFilessSelected.Add(BwFilessSelectedTemp);
                    else BwFilessSelected.Add(fromOBgjFile);
                }
            }
            return BwFilessSelected;
        }

        /// <summary>
        /// Selection for sharing. Rows with status "Valnetix" or "Equal", locked files and fileid 0
        /// are deselected and counted in FilteredFiles.
        /// </summary>
        private List<BwFileHelper> GetSelectedFilesFromGrid(DataGridView Dg, bool FilterOnlyFilesToShare, bool RemoveInvalidFolderFiles,ref int FilteredFiles, ref ArrayList UnplacedFiles)
        {
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            List<DataGridViewRow> SelRows = new List<DataGridViewRow>();
            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection SelCells = Dg.SelectedCells;
                
                foreach (DataGridViewCell dgvCell in SelCells)
                {
                    if (SelRows.Contains(Dg.Rows[dgvCell.RowIndex])) continue;
                    SelRows.Add(Dg.Rows[dgvCell.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow dgvRow in Dg.SelectedRows)
                    SelRows.Add(dgvRow);
            }
            foreach (DataGridViewRow CurRow in SelRows)
            {
                DataGridViewCell HiddenID = CurRow.Cells[2];
                DataGridViewCell StatusCell = CurRow.Cells[1];
                string Status = StatusCell.Value.ToString();
                // These status checks run before the dictionary lookup, so such rows are dropped
                // without their entry being read.
                if (Status == "Valnetix")
                {
                    FilteredFiles = FilteredFiles + 1;
                    CurRow.Selected = false;
                }
                else if (Status == "Equal")
                {
                    FilteredFiles = FilteredFiles + 1;
                    CurRow.Selected = false;
                }
                else
                {
                    int FileID = (int)HiddenID.Value;
                    var BwFilessSelectedTemp = new BwFileHelper();
                    BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                    BwFilessSelectedTemp.UseConfirmedPath = false;

                    BwFilessSelectedTemp.GridInfo = CurRow.Cells[1].Value.ToString();

                    // With RemoveInvalidFolderFiles set, a folderid of -1 or 0 puts the local path
                    // into UnplacedFiles but does not drop the file. It is still returned unless
                    // it is locked or has fileid 0. UnplacedFiles is only appended to, never
                    // cleared.
                    if (BwFilessSelectedTemp.folderid == -1 & RemoveInvalidFolderFiles)
                    {
                        UnplacedFiles.Add(BwFilessSelectedTemp.LocalfilepathConfirmed +"\\"+ BwFilessSelectedTemp.fileName);
                    }
                    if (BwFilessSelectedTemp.folderid == 0 & RemoveInvalidFolderFiles)
                    {
                        UnplacedFiles.Add(BwFilessSelectedTemp.LocalfilepathConfirmed + "\\" + BwFilessSelectedTemp.fileName);
                    }
                    // The lock is checked before fileid, so a locked row with fileid 0 is counted
                    // once, not twice.
                    if (BwFilessSelectedTemp.locked)
                    {
                        FilteredFiles = FilteredFiles + 1;
                        CurRow.Selected = false;
                    }
                   else if (BwFilessSelectedTemp.fileid == 0)
                    {
                        FilteredFiles = FilteredFiles + 1;
                        CurRow.Selected = false;
                    }
                    else
                    {
                        // Only helpers filled through CopyBwFileHelper are returned here, never
                        // the stored entries.
                        BwFileHelper fromOBgjFile = new BwFileHelper();
                        CommonCmd.CopyBwFileHelper(BwFilessSelectedTemp, ref fromOBgjFile);
                        BwFilessSelected.Add(fromOBgjFile);
                    }
                }
            }
            return BwFilessSelected;
        }

        /// <summary>
        /// Public variant on dataGridView1 with a single filter: rows whose entry has fileid 0 are
        /// deselected and left out, without any counter. Every other row is returned as a new
        /// helper filled by CopyBwFileHelper.
        /// </summary>
        public List<BwFileHelper> GetSelectedFilesFromGrid()
        {
            DataGridView Dg = dataGridView1;
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            List<DataGridViewRow> SelRows = new List<DataGridViewRow>();
            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection SelCells = Dg.SelectedCells;

                foreach (DataGridViewCell dgvCell in SelCells)
                {
                    if (SelRows.Contains(Dg.Rows[dgvCell.RowIndex])) continue;
                    SelRows.Add(Dg.Rows[dgvCell.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow dgvRow in Dg.SelectedRows)
                    SelRows.Add(dgvRow);
            }
            foreach (DataGridViewRow CurRow in SelRows)
            {                
                DataGridViewCell HiddenID = CurRow.Cells[2];
                int FileID = (int)HiddenID.Value;
                var BwFilessSelectedTemp = new BwFileHelper();
                BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                if (BwFilessSelectedTemp.fileid == 0)
                {
                    CurRow.Selected = false;
                }
                else
                {
                    BwFileHelper fromOBgjFile = new BwFileHelper();
                    CommonCmd.CopyBwFileHelper(BwFilessSelectedTemp, ref fromOBgjFile);
                    BwFilessSelected.Add(fromOBgjFile);     
                }

            }
            return BwFilessSelected;
        }
        /// <summary>
        /// Returns the selected rows themselves, gathered the same way as above and without
        /// filtering, so a caller can keep the selection before a filter deselects rows.
        /// </summary>
        public List<DataGridViewRow> GetAllSelectedFilesFromGrid()
        {
            DataGridView Dg = dataGridView1;
            var BwFilessSelected = new List<DataGridViewRow>();
            List<DataGridViewRow> SelRows = new List<DataGridViewRow>();
            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection SelCells = Dg.SelectedCells;

                foreach (DataGridViewCell dgvCell in SelCells)
                {
                    if (SelRows.Contains(Dg.Rows[dgvCell.RowIndex])) continue;
                    SelRows.Add(Dg.Rows[dgvCell.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow dgvRow in Dg.SelectedRows)
                    SelRows.Add(dgvRow);
            }
            foreach (DataGridViewRow CurRow in SelRows)
            {
                BwFilessSelected.Add(CurRow);
            }
            return BwFilessSelected;
        }
        /// <summary>
        /// Clears the selection on every row, then selects each row in PrevRows, so the list from
        /// GetAllSelectedFilesFromGrid brings back that selection. An empty list leaves nothing
        /// selected.
        /// </summary>
        public void RestoreSelectedFilesFromGrid(List<DataGridViewRow> PrevRows)
        {
            DataGridView Dg = dataGridView1;
            foreach (DataGridViewRow dgvRow in Dg.Rows)
            {
                dgvRow.Selected = false;
            }
            foreach (DataGridViewRow dgvRow in PrevRows)
            {
                dgvRow.Selected = true;
            }
            
        }

        /// <summary>
        /// Covers every row, selected or not, in grid order. The stored entries are added directly,
        /// with no filter and no copy.
        /// </summary>
        private List<BwFileHelper> GetAllFilesFromGrid(DataGridView  Dg )
        {
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            foreach (DataGridViewRow CurRow in Dg.Rows)
            {
                DataGridViewCell HiddenID = CurRow.Cells[2];
                int FileID = (int)HiddenID.Value;
                var BwFilessSelectedTemp = new BwFileHelper();
                BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                BwFilessSelected.Add(BwFilessSelectedTemp);
            }
            return BwFilessSelected;
        }
        /// <summary>
        /// Deselects every row whose entry has fileid -1, the local-only files; other rows keep
        /// their selection.
        /// </summary>
        private void unSelectLocaleFilesFromGrid(DataGridView Dg)
        {
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            foreach (DataGridViewRow CurRow in Dg.Rows)
            {
                DataGridViewCell HiddenID = CurRow.Cells[2];
                int FileID = (int)HiddenID.Value;
                var BwFilessSelectedTemp = new BwFileHelper();
                BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                if (BwFilessSelectedTemp.fileid == -1) CurRow.Selected = false;
            }
        }
        /// <summary>
        /// Walks all rows and keeps those that need transfer in the direction given by
        /// FilterForUpload. The ref counters and flags are only increased or set to true, never
        /// reset. With MarkInGrid the grid selection is rewritten to match the result, so kept rows
        /// end up selected and dropped rows deselected. Stored entries are returned, not copies.
        /// </summary>
        private List<BwFileHelper> GetAllFilesFromGrid(DataGridView Dg, bool RemoveNewFiles, bool FilterForUpload, bool MarkInGrid, ref int FilteredFiles,ref bool HasInvalidFolders, bool SplitReturnedFiles,ref ArrayList UnplacedFiles,ref int NewFilesCnt)
        {
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            foreach (DataGridViewRow CurRow in Dg.Rows)
            {
                
                    DataGridViewCell HiddenID = CurRow.Cells[2];
                    int FileID = (int)HiddenID.Value;
                    var BwFilessSelectedTemp = new BwFileHelper();
                    BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                    string Status = "";
                    if (FilterForUpload)
                    {
                        // Rows with the missing-path marker are always deselected, even when
                        // MarkInGrid is false.
                        if (BwFilessSelectedTemp.filepath == "File is Missing." | BwFilessSelectedTemp.localfilepath == "File is Missing.")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            CurRow.Selected = false;
                            continue;

                        }

                        Status = CurRow.Cells[1].Value.ToString();
                        // A file without a valid folder (folderid 0 or -1) sets HasInvalidFolders
                        // and is recorded in UnplacedFiles, unless RemoveNewFiles has already
                        // dropped it as a "Local" row. With SplitReturnedFiles the row is
                        // reselected and kept out of the result, whatever MarkInGrid says. Without
                        // it, the row goes on to the status filters below and may still be
                        // returned.
                        if (BwFilessSelectedTemp.folderid == 0 | BwFilessSelectedTemp.folderid == -1)
                        {
                            if (RemoveNewFiles)
                            {
                                if (Status == "Local")
                                {
                                    FilteredFiles = FilteredFiles + 1;
                                    if (MarkInGrid) CurRow.Selected = false;
                                    continue;
                                }
                            }
                            HasInvalidFolders = true;
                            if (MarkInGrid) CurRow.Selected = false;
                            UnplacedFiles.Add(BwFilessSelectedTemp.LocalfilepathConfirmed + "\\" + BwFilessSelectedTemp.fileName);
                            if (SplitReturnedFiles)
                            {
                                CurRow.Selected = true;
                                continue;
                            }
                        }
                        if (Status == "Equal")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            if (MarkInGrid) CurRow.Selected = false;
                            continue;
                        }
                        if (Status == "Valnetix Newest")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            if (MarkInGrid) CurRow.Selected = false;
                            continue;
                        }
                        if (Status == "Valnetix")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            if (MarkInGrid) CurRow.Selected = false;
                            continue;
                        }
                        // "Local" is counted in NewFilesCnt before RemoveNewFiles is checked, so a
                        // dropped new file is counted both here and in FilteredFiles. For example,
                        // rows "Equal", "Local" and "Local Newest" with RemoveNewFiles false give
                        // FilteredFiles +1, NewFilesCnt +1 and two entries. With it true they give
                        // FilteredFiles +2, NewFilesCnt +1 and one entry.
                        if (Status == "Local")
                        {
                            NewFilesCnt = NewFilesCnt + 1;
                        }
                        if (RemoveNewFiles)
                        {
                            if (Status == "Local")
                            {
                                FilteredFiles = FilteredFiles + 1;
                                if (MarkInGrid) CurRow.Selected = false;
                                continue;
                            }
                        }
                        // For upload, a row survives only if its status is not "Equal", "Valnetix
                        // Newest" or "Valnetix".
                        if (MarkInGrid) CurRow.Selected = true;
                    }
                    else
                    {
                        // The download branch never looks at folderid, so HasInvalidFolders and
                        // UnplacedFiles are left as they are.
                        Status = CurRow.Cells[1].Value.ToString();
                        // For download the missing check comes after the status is read.
                        // Local-side statuses are dropped, and "Valnetix" counts as a new file.
                        if (BwFilessSelectedTemp.filepath == "File is Missing." | BwFilessSelectedTemp.localfilepath == "File is Missing.")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            CurRow.Selected = false;
                            continue;

                        }
                        if (Status == "Equal")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            if (MarkInGrid) CurRow.Selected = false;
                            continue;
                        }
                        if (Status == "Local Newest")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            if (MarkInGrid) CurRow.Selected = false;
                            continue;
                        }
                        if (Status == "Local")
                        {
                            FilteredFiles = FilteredFiles + 1;
                            if (MarkInGrid) CurRow.Selected = false;
                            continue;
                        }
                        // This mirrors the upload count: the status for files present only on the
                        // remote side raises NewFilesCnt before RemoveNewFiles may drop the row.
                        if (Status == "Valnetix")
                        {
                            NewFilesCnt = NewFilesCnt + 1;
                        }
                        if (RemoveNewFiles)
                        {
                            if (Status == "Valnetix")
                            {
                                FilteredFiles = FilteredFiles + 1;
                                if (MarkInGrid) CurRow.Selected = false;
                                continue;
                            }
                        }
                        if (MarkInGrid) CurRow.Selected = true;
                    }

                    
                    // Only rows that passed every filter in their branch reach this line.
                    BwFilessSelected.Add(BwFilessSelectedTemp);

                }
            return BwFilessSelected;
        }

        /// <summary>
        /// Selected-rows counterpart of the method above, with fewer checks: no missing-path
        /// marker, no RemoveNewFiles and no new-file count. Rows are gathered as in the
        /// GetSelectedFilesFromGrid overloads, and stored entries are returned, not copies.
        /// </summary>
        private List<BwFileHelper> GetAllSelectedFilesFromGrid(DataGridView Dg, bool FilterForUpload, bool MarkInGrid, ref int FilteredFiles, ref bool HasInvalidFolders, bool SplitReturnedFiles, ref ArrayList UnplacedFiles)
        {
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            List<DataGridViewRow> SelRows = new List<DataGridViewRow>();
            if (isInEditMode)
            {
                DataGridViewSelectedCellCollection SelCells = Dg.SelectedCells;

                foreach (DataGridViewCell dgvCell in SelCells)
                {
                    if (SelRows.Contains(Dg.Rows[dgvCell.RowIndex])) continue;
                    SelRows.Add(Dg.Rows[dgvCell.RowIndex]);
                }
            }
            else
            {
                foreach (DataGridViewRow dgvRow in Dg.SelectedRows)
                    SelRows.Add(dgvRow);
            }
            foreach (DataGridViewRow CurRow in SelRows)
            {

                DataGridViewCell HiddenID = CurRow.Cells[2];
                int FileID = (int)HiddenID.Value;
                var BwFilessSelectedTemp = new BwFileHelper();
                BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                string Status = "";
                if (FilterForUpload)
                {



                    // A file without a valid folder is deselected and recorded. With
                    // SplitReturnedFiles it is skipped and not reselected. Otherwise it goes on to
                    // the status checks, and if it passes them, a MarkInGrid caller sees it
                    // selected again at the end of this branch.
                    if (BwFilessSelectedTemp.folderid == 0 | BwFilessSelectedTemp.folderid == -1)
                    {
                        HasInvalidFolders = true;
                        if (MarkInGrid) CurRow.Selected = false;
                        UnplacedFiles.Add(BwFilessSelectedTemp.LocalfilepathConfirmed + "\\" + BwFilessSelectedTemp.fileName);
                        if (SplitReturnedFiles)
                        {
                            continue;
                        }
                    }
                    Status = CurRow.Cells[1].Value.ToString();
                    if (Status == "Equal")
                    {
                        FilteredFiles = FilteredFiles + 1;
                        if (MarkInGrid) CurRow.Selected = false;
                        continue;
                    }
                    // A "Valnetix Newest" row is counted, deselected and skipped, so it is not
                    // returned.
                    if (Status == "Valnetix Newest")
                    {
                        FilteredFiles = FilteredFiles + 1;
                        if (MarkInGrid) CurRow.Selected = false;
                        continue;
                    }
                    if (Status == "Valnetix")
                    {
                        FilteredFiles = FilteredFiles + 1;
                        if (MarkInGrid) CurRow.Selected = false;
                        continue;
                    }

                    if (MarkInGrid) CurRow.Selected = true;
                }
                else
                {
                    // For download, rows that are equal, newer locally or only local are counted
                    // and dropped; every other status is kept.
                    Status = CurRow.Cells[1].Value.ToString();
                    if (Status == "Equal")
                    {
                        FilteredFiles = FilteredFiles + 1;
                        if (MarkInGrid) CurRow.Selected = false;
                        continue;
                    }
                    if (Status == "Local Newest")
                    {
                        FilteredFiles = FilteredFiles + 1;
                        if (MarkInGrid) CurRow.Selected = false;
                        continue;
                    }
                    if (Status == "Local")
                    {
                        FilteredFiles = FilteredFiles + 1;
                        if (MarkInGrid) CurRow.Selected = false;
                        continue;
                    }
                    if (MarkInGrid) CurRow.Selected = true;
                }


                BwFilessSelected.Add(BwFilessSelectedTemp);

            }
            return BwFilessSelected;
        }
        
        /// <summary>
        /// Public form of GetAllFilesFromGrid(Dg) on dataGridView1: returns every row's stored
        /// entry in grid order.
        /// </summary>
        public List<BwFileHelper> GetAllLoadedFilesFromGrid()
        {
            List<BwFileHelper> BwFilessSelected = new List<BwFileHelper>();
            foreach (DataGridViewRow CurRow in dataGridView1.Rows)
            {
                DataGridViewCell HiddenID = CurRow.Cells[2];
                int FileID = (int)HiddenID.Value;
                var BwFilessSelectedTemp = new BwFileHelper();
                BwLoadedFilesDict.TryGetValue(FileID, out BwFilessSelectedTemp);
                BwFilessSelected.Add(BwFilessSelectedTemp);
            }
            return BwFilessSelected;
        }


        /// <summary>
        /// These return the grid's live collections, so changes made through them act on the grid
        /// itself.
        /// </summary>
        public DataGridViewRowCollection GetAllRows()
        {
            return dataGridView1.Rows;
            
        } 
        public DataGridViewSelectedRowCollection GetSelectedRows()
        {
            return dataGridView1.SelectedRows;

        }
        public DataGridViewColumnCollection GetColumns()
        {
            return dataGridView1.Columns;

        }
        


        #endregion
    }
}
