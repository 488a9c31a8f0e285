/*
 * Handles the file grid of the BwFiles control: it reads metadata from files on disk, builds the
 * grid's bound table, styles the grid, drags files out of it and compares selected rows against
 * imported values. CreateTable builds a one-table DataSet from the field list, and
 * CreateUnboundDroplists swaps chosen bound columns for combo-box columns on that same binding.
 * Rows are tied to file records through BwLoadedFilesDict, whose key is read from the third grid
 * cell of each row. Dragging copies or downloads a single file and then hands it to the drop
 * target. For several files it drops a placeholder temp file, learns the drop folder from DragUtil
 * and starts a background download form. The shared flags IsDragging and IsDraggingInAction keep a
 * second drag from starting while one is still running.
 */
using BwWrapper;
using Bw_Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Shell32;


namespace BwFilesCtrl
{
    public partial class BwFiles : UserControl
    {
        #region Files not in BW
        /// <summary>
        /// Reads audio tags through the Windows Shell details columns: 9 artist, 17 album, 10
        /// title, 19 track number. A path without a backslash makes Substring throw, since
        /// LastIndexOf returns -1. An empty or non-numeric track column leaves the track number unset.
        /// </summary>
        public static MP3File ReadFileTags(string FileFullPath)
        {
            MP3File p = new MP3File();

            // Pull apart the file to get the filename and path to pass 
            // to the Shell objects
            string strFileName = FileFullPath.Substring(FileFullPath.LastIndexOf("\\") + 1);
            // For "C:\Music\a.mp3" the file name is "a.mp3" and the folder is "C:\Music", which
            // are the two parts the Shell folder API takes.
            string strPath = FileFullPath.Substring(0, FileFullPath.LastIndexOf("\\"));

            Shell shl = new ShellClass();
            // The folder object comes from Shell NameSpace through the IShellDispatch6 interface,
            // and ParseName then looks the file up inside that folder.
            Shell32.Folder folder = ((Shell32.IShellDispatch6)shl).NameSpace(strPath);
            FolderItem folderitem = folder.ParseName(strFileName);

            // If the Shell cannot find the item, the returned MP3File keeps its default values,
            // including an unset FileName.
            if (folderitem != null)
            {
                p.FileName = strFileName;
                p.ArtistName = folder.GetDetailsOf(folderitem, 9);
                p.AlbumName = folder.GetDetailsOf(folderitem, 17);
                p.SongTitle = folder.GetDetailsOf(folderitem, 10);
                int trackNumber;
                if (Int32.TryParse(folder.GetDetailsOf(folderitem, 19), out trackNumber)) p.TrackNumber = trackNumber;
            }

            // release the COM objects.
            folderitem = null;
            folder = null;
            shl = null;

            return p;
        }

        /// <summary>
        /// Reads the GPS position of a JPEG and writes it only to the debug output; it returns
        /// nothing.
        /// </summary>
        private static void ExtractGpsLocation_Org(string file)
        {
            // The extension test runs on the lower-cased path, so ".JPG" and ".Jpeg" also match;
            // any other file does nothing.
            if (file.ToLower().EndsWith("jpg") || file.ToLower().EndsWith("jpeg")) {
                Image img = null;
                try
                {
                    try
                    {
                        var fs = new System.IO.FileStream(file, FileMode.Open, FileAccess.Read);
                        img = Image.FromStream(fs);
                    }
                    catch (Exception ex)
                    {
                        // A file that cannot be opened or is not a readable image ends the method
                        // quietly, with nothing logged.
                        return;
                    }

                    // Process only if exif properties exist
                    if (Array.IndexOf(img.PropertyIdList, 1) != -1
                      && Array.IndexOf(img.PropertyIdList, 2) != -1
                      && Array.IndexOf(img.PropertyIdList, 3) != -1
                      && Array.IndexOf(img.PropertyIdList, 4) != -1)
                    { 

                        // Get GPS Latitude and Longitude direction
                        string latd = (BitConverter.ToChar(img.GetPropertyItem(1).Value, 0)).ToString();
                        // DecodeRational64u sets ddLat to decimal degrees and returns the
                        // degrees-minutes-seconds text; the direction letter is kept apart in
                        // latd.
                        decimal ddLat = 0;
                        string latv = DecodeRational64u(img.GetPropertyItem(2), out ddLat);

                        string lond = BitConverter.ToChar(img.GetPropertyItem(3).Value, 0).ToString();

                        decimal ddLot = 0;
                        string lonv = DecodeRational64u(img.GetPropertyItem(4), out ddLot);

                        // The commas are swapped for periods because the decoded text is formatted
                        // with the current culture's decimal separator.
                        System.Diagnostics.Debug.WriteLine("{0}\t{1}{2} {3}{4}", file, latv.Replace(",", "."), latd, lonv.Replace(",", "."), lond);
                        System.Diagnostics.Debug.WriteLine("{0:0.######} {1:0.######}", ddLat, ddLot);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while reading the properties, such as a value too short to
                    // decode, is logged here and not passed to the caller.
                    System.Diagnostics.Debug.WriteLine("Error processign {0} {1}", file, ex.Message );
                }
                finally
                {
                    // The image is disposed even when decoding fails part of the way through.
                    if (img != null) img.Dispose();
                }

            }
        }

        /// <summary>
        /// Returns the GPS position of a JPEG as text such as 50°9'36.5"N 10°44'5"E. It returns ""
        /// for other extensions, for unreadable files, when any of the four needed properties is
        /// missing, and on any error.
        /// </summary>
        private static string ExtractGpsLocation(string file)
        {
            // The extension check is case-insensitive because it runs on the lower-cased path.
            if (file.ToLower().EndsWith("jpg") || file.ToLower().EndsWith("jpeg"))
            {
                Image img = null;
                System.IO.FileStream fs = null;
                try
                {
                    try
                    {
                        // Image.FromStream needs its stream to stay open for the life of the
                        // image, so the stream is not wrapped in a using block. The Image and
                        // the stream are disposed in finally.
                        fs = new System.IO.FileStream(file, FileMode.Open, FileAccess.Read);
                        img = Image.FromStream(fs);
                    }
                    catch (Exception ex)
                    {
                        // An open or decode failure returns "" at once; the finally block still
                        // runs and disposes the stream if it was opened.
                        return ""; 
                    }

                    // Process only if exif properties exist
                    if (Array.IndexOf(img.PropertyIdList, 1) != -1
                      && Array.IndexOf(img.PropertyIdList, 2) != -1
                      && Array.IndexOf(img.PropertyIdList, 3) != -1
                      && Array.IndexOf(img.PropertyIdList, 4) != -1)
                    {

                        // Get GPS Latitude and Longitude direction
                        string latd = (BitConverter.ToChar(img.GetPropertyItem(1).Value, 0)).ToString();
                        // ddLat and ddLot receive decimal degrees; only the debug output uses
                        // them, and the returned text holds the DMS strings.
                        decimal ddLat = 0;
                        string latv = DecodeRational64u(img.GetPropertyItem(2), out ddLat);

                        string lond = BitConverter.ToChar(img.GetPropertyItem(3).Value, 0).ToString();

                        decimal ddLot = 0;
                        string lonv = DecodeRational64u(img.GetPropertyItem(4), out ddLot);

                        System.Diagnostics.Debug.WriteLine("{0}\t{1}{2} {3}{4}", file, latv.Replace(",", "."), latd, lonv.Replace(",", "."), lond);
                        System.Diagnostics.Debug.WriteLine("{0:0.######} {1:0.######}", ddLat, ddLot);
                        // The direction letters come after each coordinate, and the commas are
                        // replaced so the result does not depend on culture.
                        return String.Format("{0}{1} {2}{3}", latv.Replace(",", "."), latd, lonv.Replace(",", "."), lond);
                    }
                }
                catch (Exception ex)
                {
                    // After a logged error, control falls through to the final return of "".
                    System.Diagnostics.Debug.WriteLine("Error processign {0} {1}", file, ex.Message);
                }
                finally
                {
                    if (img != null) img.Dispose();
                    // The stream is disposed after the image, because the image reads from it for
                    // as long as it lives.
                    if (fs != null) fs.Dispose();
                }

            }
            // This is reached for non-JPEG names, for missing GPS properties and after a caught
            // exception.
            return "";
        }

        /// <summary>
        /// Convert the display format of RATIONAL64U fields into a decimal coordinate value.
        /// Eg NSEW decode formatter from the exifTool written in Perl.
        /// </summary>
        /// <param name="propertyItem">Filed to decode its value</param>
        /// <param name="DD">OUT: Decimal display value of the rational64u value.</param>
        /// <returns>Rational value in format 50°9'36.48''</returns>
        private static string DecodeRational64u(PropertyItem propertyItem, out decimal DD)
        {

            // The value is read as three numerator/denominator pairs of 32-bit unsigned integers
            // over 24 bytes. A shorter value makes BitConverter throw, and the callers' catch
            // handles that.
            uint deg1 = BitConverter.ToUInt32(propertyItem.Value, 0);
            uint deg2 = BitConverter.ToUInt32(propertyItem.Value, 4);
            uint min1 = BitConverter.ToUInt32(propertyItem.Value, 8);
            uint min2 = BitConverter.ToUInt32(propertyItem.Value, 12);
            uint sec1 = BitConverter.ToUInt32(propertyItem.Value, 16);
            uint sec2 = BitConverter.ToUInt32(propertyItem.Value, 20);

            decimal A;
            // A zero denominator is not divided by; the numerator alone is used. The same rule
            // holds for minutes and seconds.
            if (deg2 != 0)
            {
                A = (decimal)deg1 / deg2;
            }
            else
            {
                A = (decimal)deg1;
            }

            decimal B;
            if (min2 != 0)
            {
                B = (decimal)min1 / min2;
            }
            else
            {
                B = (decimal)min1;
            }

            decimal C;
            if (sec2 != 0)
            {
                C = (decimal)sec1 / sec2;
            }
            else
            {
                C = (decimal)sec1;
            }

            // Worked example: 50/1, 9/1 and 3648/100 give A=50, B=9 and C=36.48. That makes DD =
            // 50 + 0.15 + 0.0101333 = 50.1601333.
            DD = A + (B / (decimal)60) + (C / (decimal)3600);

            // With no seconds the minutes keep up to three decimals, so 50/1, 95/10 and 0/1 give
            // 50°9.5'.
            if (C == 0) return string.Format("{0}°{1:0.###}'", A, B);
            // Seconds are rounded to one decimal, so the example above gives 50°9'36.5".
            return string.Format("{0}°{1:0}'{2:0.#}\"", A, B, C);
        }
        #endregion

        #region DataGridView manipulation

        /// <summary>
        /// Supplies the grid text for a local file that has no server record, chosen by the field
        /// id. Unknown ids give "".
        /// </summary>
        private string GetLocalObjectValue(System.IO.FileInfo File, BwWrapper.BwDbFields DbField, Dictionary<string,string> tagsAndValues)
        {
            // Every id is compared in lower case, so "FileName" and "FILENAME" both match.
            // "uploaded" is caught by the first date branch, so only "mdate" reaches the later
            // date branch.
            if (DbField.FieldId.ToLower() == "filename" || DbField.FieldId.ToLower() == "name")
                return Gstr(File.Name);
            else
            if (DbField.FieldId.ToLower() == "type")
                return Gstr(File.Extension.Replace(".", ""));
            else
            if (DbField.FieldId.ToLower() == "uploaded")
                return Gstr(File.LastWriteTime.ToString());
            else
            if (DbField.FieldId.ToLower() == "filesize"  || DbField.FieldId.ToLower() =="size")
            {
                // The size is shown in whole kilobytes, rounded down. For example, 2560 bytes
                // gives 2.5, which floors to 2 and prints "2".
                double fcsize =  System.Math.Floor(File.Length/1024.0);
                return System.Math.Round(fcsize,0).ToString() ;
            }
            else
            if (DbField.FieldId.ToLower() == "uploaded" || DbField.FieldId.ToLower() == "mdate")
                return Gstr(File.LastWriteTime.ToString());
            else
            if (DbField.FieldId.ToLower() == "locked")
                return false.ToString();
            else
            if (DbField.FieldId.ToLower() == "pc-filetype")
                return GetImageInList(File.Extension.Replace(".", ""));
            else
            if (DbField.FieldId.ToLower() == "ref" || DbField.FieldId.ToLower() == "title")
            {
                // The ref and title fields take the "Tittel" entry of the supplied tag dictionary,
                // or "" when that key is missing.
                string cmValue = "";
                if (!tagsAndValues.TryGetValue("Tittel", out cmValue)) cmValue = "";
                return cmValue;
            }
            else
            if (DbField.FieldId.ToLower() == "completionrate")
                return  "Not Shared";
            else
                return "";
        }

        /// <summary>
        /// Empties the loaded-file list, the id lookup and the rows of the bound table, but keeps
        /// the table's columns.
        /// </summary>
        public void ClearTable()
        {
            try
            {
                LoadedFileHelper.Clear();
                BwLoadedFilesDict.Clear();
                // If the DataSet has no table yet, this throws; the empty catch swallows it after
                // the first two collections are already cleared.
                ds.Tables[0].Clear();
            }
            catch (Exception ex)
            {
            }
        }

        public void ClearSelection()
        {
            dataGridView1.ClearSelection();
        }

        /// <summary>
        /// Gets a loaded file by its id
        /// </summary>
        public BwWrapper.BwFileHelper GetLoadedFileById(Int32 Id)
        {
            // On a miss, TryGetValue overwrites the new instance with the default value, so
            // callers get that default instead of the fresh object.
            BwWrapper.BwFileHelper fileHelper = new BwWrapper.BwFileHelper();
            BwLoadedFilesDict.TryGetValue(Id, out fileHelper);
            return fileHelper;
        }

        /// <summary>
        /// Creates an new bound table in the dataset
        /// </summary>
        /// <param name="DbFields"></param>
        private void CreateTable(List<BwWrapper.BwDbFields> DbFields)
        {
            // The old id lookup is cleared along with the DataSet, because the row keys from the
            // previous table no longer apply.
            BwLoadedFilesDict.Clear();
            ds.Clear();
            ds.Reset();

            // The grid is detached before Reset removes the old tables, so it is not left bound to
            // a table that is being dropped.
            dataGridView1.DataSource = null;

            // The rebuilt DataSet holds only this one table, and other code reaches it as
            // ds.Tables[0].
            ds.Tables.Add("UboundTable");

            for (int i = 0; i <= (DbFields.Count - 1); i++)
            {
                String fi_FieldId = DbFields[i].FieldId;

                // Column names are the field ids and captions are the display names; the list
                // order sets the column order. The third column's value is later used as the
                // BwLoadedFilesDict key.
                ds.Tables[0].Columns.Add(fi_FieldId);
                ds.Tables[0].Columns[fi_FieldId].Caption = DbFields[i].FieldName;

                // Auto-increment fields become Int32 columns that number new rows from 1.
                if (DbFields[i].FieldType == "DbAutoIncrement")
                {
                    ds.Tables[0].Columns[fi_FieldId].AllowDBNull = true;
                    ds.Tables[0].Columns[fi_FieldId].AutoIncrement = true;
                    ds.Tables[0].Columns[fi_FieldId].AutoIncrementSeed = 1;
                    ds.Tables[0].Columns[fi_FieldId].DataType = System.Type.GetType("System.Int32");
                }
                else if (DbFields[i].FieldType == "DbId")
                {
                    ds.Tables[0].Columns[fi_FieldId].DataType = System.Type.GetType("System.Int32");
                }
                else if (DbFields[i].FieldType == "Image" || DbFields[i].FieldType == "Drawing.Image" || DbFields[i].FieldType == "PC-FileIcon")
                {
                    ds.Tables[0].Columns[fi_FieldId].DataType = typeof(System.Drawing.Image);
                }
                else
                {
                    // Any other field type is read as a System type name, so "String" maps to
                    // System.String and "Boolean" to System.Boolean.
                    ds.Tables[0].Columns[fi_FieldId].DataType = System.Type.GetType("System." + DbFields[i].FieldType);
                }
            }
        }

        /// <summary>
        /// Must run after the grid has generated its columns from the bound table, because it looks
        /// up each column by field id and replaces it.
        /// </summary>
        private void CreateUnboundDroplists(List<BwWrapper.BwDbFields> DbFields)
        {
            for (int i = 0; i <= (DbFields.Count - 1); i++)
            {
                string fi_FieldId = DbFields[i].FieldId;
                // Only fields that have lookup values and are not locked get a drop-down column.
                if (DbFields[i].Dbfields.Count > 0 & !DbFields[i].DbLocked)
                {
                    System.Windows.Forms.DataGridViewComboBoxColumn cmb_col = null;
                    // The old column's position and header are saved before removal, so the new
                    // combo column can take the same place.
                    DataGridViewColumn orgColum = dataGridView1.Columns[fi_FieldId];
                    int ForcedIndex = orgColum.Index;
                    string HeaderTextString = orgColum.HeaderText;
                    cmb_col = new System.Windows.Forms.DataGridViewComboBoxColumn();
                    cmb_col.CellTemplate = new System.Windows.Forms.DataGridViewComboBoxCell();
                    cmb_col.CellTemplate.Style.BackColor = Color.Beige;
                    cmb_col.CellTemplate.Style.ForeColor = Color.Black;
                    cmb_col.MaxDropDownItems = 3;
                    dataGridView1.Columns.Remove(fi_FieldId);

                    // Setting the same DataPropertyName keeps the combo column bound to the same
                    // table column as the one it replaces.
                    cmb_col.DataPropertyName = fi_FieldId;
                    // The choices come from the dBfields field, not from the list passed in, and
                    // are matched by exact field id.
                    List<BwWrapper.BwDbLookupFields> liDbFields = GetLookupValues(fi_FieldId);
                    foreach (BwWrapper.BwDbLookupFields liDbField in liDbFields)
                    {
                        cmb_col.Items.Add(liDbField.FieldValue);
                    }

                    cmb_col.HeaderText = HeaderTextString;
                    cmb_col.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
                    cmb_col.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
                    cmb_col.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                    // Inserting at the saved index keeps the visible column order unchanged.
                    dataGridView1.Columns.Insert(ForcedIndex, cmb_col);
                }
            }
        }

        /// <summary>
        /// The id match is case-sensitive. When no field matches, the method returns null instead
        /// of an empty list.
        /// </summary>
        private List<BwWrapper.BwDbLookupFields> GetLookupValues(string Fname)
        {
            foreach (BwWrapper.BwDbFields bwField in dBfields)
            {
                if(bwField.FieldId == Fname) return bwField.Dbfields;
            }
            return null;
        }

        private void UserControl1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads the stored filter state into the filter controls. It does nothing unless the
        /// filter is shown and saving of filter settings is on.
        /// </summary>
        public void DoSettingsFilterSetting()
        {
            if (!_showFilter) return;
            if (!_saveFilterSettings) return;

            //filter settings
            chkActiveFilter.Tag = "T";
            rdHideFiles.Tag = "T";
            rdShowFiles.Tag = "T";

            // Both settings default to "False". Convert.ToBoolean accepts only true or false text
            // in any case.
            string YN = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Filter", "Enabled", "False");
            chkActiveFilter.Checked = Convert.ToBoolean(YN);

            YN = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Filter", "Hide", "False");
            if (Convert.ToBoolean(YN)) rdHideFiles.Checked = true;
            else rdShowFiles.Checked = true;

            // The controls carry Tag "T" only while their values are being set from the stored
            // settings.
            chkActiveFilter.Tag = null;
            rdHideFiles.Tag = null;
            rdShowFiles.Tag = null;

            // The show and hide choices can be used only while the filter checkbox is checked.
            rdHideFiles.Enabled = chkActiveFilter.Checked;
            rdShowFiles.Enabled = chkActiveFilter.Checked;
        }

        /// <summary>
        /// Gives the grid fixed styling: fill-width columns, one Tahoma font, full-row selection,
        /// no row headers, and no adding, deleting or resizing of rows.
        /// </summary>
        private void SetGridValues()
        {
            //Reset all dgw default settings
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            DataGridViewCellStyle DgwDefaultCellStyle = new DataGridViewCellStyle();
            DgwDefaultCellStyle.BackColor = SystemColors.Window;
            DgwDefaultCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
            DgwDefaultCellStyle.ForeColor = SystemColors.ControlText;
            DgwDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            DgwDefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridView1.DefaultCellStyle = DgwDefaultCellStyle;
            // Plain and alternating rows share one style, so rows are not banded.
            dataGridView1.AlternatingRowsDefaultCellStyle = DgwDefaultCellStyle;

            DataGridViewCellStyle DwgDefaultRowHeaderCellStyle = new DataGridViewCellStyle();
            DwgDefaultRowHeaderCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            DwgDefaultRowHeaderCellStyle.BackColor = System.Drawing.SystemColors.Desktop;
            DwgDefaultRowHeaderCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (Byte)(0));
            DwgDefaultRowHeaderCellStyle.ForeColor = SystemColors.WindowText;
            DwgDefaultRowHeaderCellStyle.SelectionBackColor = SystemColors.Highlight;
            DwgDefaultRowHeaderCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridView1.RowHeadersDefaultCellStyle = DwgDefaultRowHeaderCellStyle;

            dataGridView1.GridColor = SystemColors.Control;
            // A fixed 19-pixel row height goes with the ban on resizing rows.
            dataGridView1.RowTemplate.Height = 19;

            dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;

            dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.Single;

            //Turn off the rowheades
            dataGridView1.RowHeadersVisible = false;

            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            //Set booleans
            dataGridView1.AllowUserToAddRows = false;

            //We do not allow deleting
            dataGridView1.AllowUserToDeleteRows = false;

            //Freeze the heigth
            dataGridView1.AllowUserToResizeRows = false;

            dataGridView1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);

            //Show column headers
            dataGridView1.ColumnHeadersVisible = true;
        }

        /// <summary>
        /// Starts a drag of the selected grid files to another program, such as Explorer. One file
        /// is copied or downloaded first, then dropped as a real file. Several files go through a
        /// placeholder temp file and a background download into the folder where it was dropped.
        /// </summary>
        private void dataGridView1_MouseMove(object sender, MouseEventArgs e)
        {
            // The recent-refresh marker is reset on every mouse move, whichever button is down.
            ReasentRefreshFile = "";
            if (e.Button == MouseButtons.Left)
            {
                // The guard flag stops a new drag from starting while the current one is still
                // being prepared or carried out.
                if (IsDraggingInAction) return;
                // DragDetect compares against dragEnterPoint and decides whether the movement
                // counts as the start of a drag.
                bool dragingAction = DragDetect(Handle, dragEnterPoint);
                if (dragingAction)
                {
                    IsDraggingInAction = true;

                    GetCommonFilesSettings();

                    // Get the index of the item the mouse is below
                    System.Windows.Forms.DataGridView.HitTestInfo hit;
                    hit = dataGridView1.HitTest(e.X, e.Y);
                    // A drag that begins outside any row, such as on the header or empty space,
                    // does nothing.
                    if (hit.RowIndex >= 0)
                    {
                        CopyedFiles.Clear();
                        // The selection is read again at drag time, so the files dragged are the
                        // rows selected now.
                        CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, false, false, false);
                        // A single file is prepared before DoDragDrop, while the user waits.
                        // Several files take the placeholder route below.
                        if (CopyedFiles.Count == 1)
                        {
                            //One file dragdrop is less cumbersom - We can start drag immediatily

                            Point Dragendpoint = Cursor.Position;

                            //If draging "forward" and less than 10 pixels - cancel drag process
                            if (Math.Abs(Dragstartpoint.X - Dragendpoint.X)<10 & Math.Abs(Dragstartpoint.Y - Dragendpoint.Y) < 10)
                            {
                                IsDraggingInAction = false;
                                return;
                            }
                             
                            // targetDir is the download folder used for server files. Local files
                            // are copied into a folder from the same call made with different
                            // flags.
                            BwWrapper.BwMetods cmdClient = new BwWrapper.BwMetods();
                            string dwParams = "";
                            BwWrapper.BwMetods MtObj = new BwWrapper.BwMetods();
                            string targetDir = MtObj.GetLocalFilesCatalog("", "\\Downloads\\Files", true, true);

                            if (CopyedFiles.Count == 0) return;
                            string[] filesArray = new string[CopyedFiles.Count];

                            int fIndex = 0;
                            //Create valid aragdrop list
                            try
                            {
                                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                                foreach (BwFileHelper fileHelperClone in CopyedFiles)
                                {
                                    string wantedFile = "";
                                    // A fileid of -1 marks a local file. It is copied into the
                                    // temporary catalog so that the drag hands over a copy, not
                                    // the original. If it no longer exists, wantedFile stays "".
                                    if (fileHelperClone.fileid == -1)
                                    {
                                        //locale file - gets copied/

                                        FileInfo forCopyFile = new FileInfo(fileHelperClone.LocalfilepathConfirmed + "\\" + fileHelperClone.fileName); 
                                        if (forCopyFile.Exists)
                                        {
                                            var temphost = MtObj.GetLocalFilesCatalog("", "\\Downloads\\Files", false, true);
                                            forCopyFile = forCopyFile.CopyTo(temphost + "\\" + forCopyFile.Name, true);
                                            wantedFile = forCopyFile.FullName;
                                        }
                                    }
                                    else
                                    {

                                        // A server file without a confirmed local path is always
                                        // downloaded. One with a confirmed path is used in place
                                        // when the file is there, and is downloaded otherwise.
                                        if (fileHelperClone.LocalfilepathConfirmed == "")
                                            wantedFile = cmdClient.BW_DownloadFile(UserName, Password, ActivPrNode.ProjectNumber, fileHelperClone.folderid, fileHelperClone.fileid, fileHelperClone.created, targetDir, ref dwParams, targetDir, -1, CheckMD5Hash, CheckTime, KeepBWDateTime, HideBackupFiles, fileHelperClone.LocalfilepathConfirmed);
                                        else
                                        {
                                            string confirmedPAth = fileHelperClone.LocalfilepathConfirmed + "\\" + fileHelperClone.fileName;
                                            if (System.IO.File.Exists(confirmedPAth))
                                                wantedFile = confirmedPAth;
                                            else
                                                wantedFile = cmdClient.BW_DownloadFile(UserName, Password, ActivPrNode.ProjectNumber, fileHelperClone.folderid, fileHelperClone.fileid, fileHelperClone.created, targetDir, ref dwParams, targetDir, -1, CheckMD5Hash, CheckTime, KeepBWDateTime, HideBackupFiles, fileHelperClone.LocalfilepathConfirmed);
                                        }

                                        string apiKey = "DownloadDragDrop|" + Appname + "|" + _userName + "|" + ActivPrNode.ProjectNumber + "|" + fileHelperClone.folderid.ToString() + "|" + fileHelperClone.fileid.ToString() + "|" + fileHelperClone.fileName;
                                        // The download action is reported only when an application
                                        // name is set.
                                        if (Appname != "") SaveActionToTipsWs(apiKey);
                                    }
                                    // Each file fills the next slot, so the array order follows
                                    // CopyedFiles.
                                    filesArray[fIndex++] = wantedFile;
                                }
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                
                                //Drag-n-drop as actual file
                                if (filesArray != null)
                                {
                                    IsDragging = true;

                                    // DoDragDrop blocks until the drop ends, so the flags below
                                    // are reset only after the target has taken the file.
                                    DoDragDrop(new DataObject(DataFormats.FileDrop, filesArray), DragDropEffects.Copy | DragDropEffects.Link | DragDropEffects.Scroll);

                                    IsDragging = false;
                                    IsDraggingInAction = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "DragNDrop Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            finally
                            {
                                // The finally block restores the cursor and clears both flags
                                // whether the drag worked or failed.
                                System.Windows.Forms.Cursor.Current = Cursors.Default;
                                IsDragging = false;
                                IsDraggingInAction = false;
                            }
                            return;
                        }


                        #region Multiple files - Use temp file 

                        // The placeholder has a fixed name in the temp folder, so each multi-file
                        // drag reuses the same path.
                        string tempFilename = string.Format("{0}{1}{2}.tmp", Path.GetTempPath(), "__DragNDrop__Temp__", "Mxt.Txt");
                        
                        try
                        {
                            // Monitoring starts before the placeholder is created and dragged, so
                            // that the drop location can be caught when the drag ends.
                            DragUtil.StartMonitor();                           

                            DragUtil.dragItemTempFileName = tempFilename;
                            DragUtil.objDragItem = tempFilename;

                            DragUtil.CreateDragItemTempFile(tempFilename);

                            var data = new string[] { tempFilename };
                            var obj = new DataObject(DataFormats.FileDrop, data);

                            IsDragging = true;

                            // Only the placeholder file is offered to the target, and only as a
                            // copy.
                            var result = DoDragDrop(obj, DragDropEffects.Copy);

                            IsDragging = false;

                            // The drop folder is read before ClearDragData resets the drag state.
                            var dropPath = DragUtil.DraggedPath;

                            DragUtil.ClearDragData();
                            // An empty path means no drop folder was found, for example when the
                            // drag was cancelled, so nothing is downloaded.
                            if (dropPath == string.Empty)
                            {
                                IsDraggingInAction = false;
                                return; // nothing to download...
                            }


                            if (dropPath == "")
                            {
                                IsDraggingInAction = false;
                                return;
                            }

                            #region Drags more than one file

                            // The progress form is shown without being modal, so this handler
                            // returns while the download keeps running.
                            FrmFileUpDownBackWorker Fl = new FrmFileUpDownBackWorker();
                            Fl.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Downloading files:", "BwFilesUpDown", "DownloadFormText", UserLng), UserLng);
                            Fl.StartPosition = FormStartPosition.CenterParent;
                            Fl.ShowInTaskbar = true;
                            Fl.FormBorderStyle = FormBorderStyle.Fixed3D;

                            Fl.MaximizeBox = false;
                            Fl.MinimizeBox = false;

                            Fl.Show();
                            Fl.Refresh();

                            //Copy allready cloned lf files
                            foreach (BwFileHelper fileHelperClone in CopyedFiles)
                            {
                                // Files that already exist at their confirmed local path are
                                // copied straight into the drop folder and flagged with
                                // UseConfirmedPath.
                                if (fileHelperClone.LocalfilepathConfirmed != "")
                                {
                                    FileInfo forCopyFile = new FileInfo(fileHelperClone.LocalfilepathConfirmed + "\\" + fileHelperClone.fileName);
                                    if (forCopyFile.Exists)
                                    {
                                        if (System.IO.Directory.Exists(dropPath))
                                        {
                                            forCopyFile.CopyTo(dropPath + "\\" + fileHelperClone.fileName, true);
                                            fileHelperClone.UseConfirmedPath = true;
                                        }
                                    }
                                }
                                // Every file is pointed at the drop folder and flagged as coming
                                // from drag and drop before the download starts.
                                fileHelperClone.localfilepath = dropPath;

                                fileHelperClone.FromDragDrop = true;
                            }

                            Fl._Backups = -1;
                            Fl._KeepBWDateTime = KeepBWDateTime;
                            Fl._CheckMD5Hash = CheckMD5Hash;
                            Fl._LogFilename = LogFilename;
                            Fl._CheckTime = CheckTime;
                            // Fl_Completed is attached before the download starts, so it runs when
                            // the form finishes.
                            Fl.Completed += Fl_Completed;


                            // The list is passed by reference, so the download form works on the
                            // same CopyedFiles list this control holds.
                            Fl.DoDownloadFiles(this._userName, _password, ref CopyedFiles);

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "DragNDrop Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        //STOP DRAG AND DROP FROM COOL DGW TO WINDOWS EXPLORER
                        #endregion
                    }
                }
            }
            // Reached after the multi-file path, or when no drag took place. The single-file path
            // clears the flag in its own finally block.
            IsDraggingInAction = false;
        }

        /// <summary>
        /// A left press only clears IsDragging. A right press is sent on to the cell mouse-down
        /// handler.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            IsDragging = false;
            // The synthetic cell event always names column 0 and row 0 and carries the
            // control-relative mouse position, not the cell under the cursor.
            DataGridViewCellMouseEventArgs deMouseEvent = new DataGridViewCellMouseEventArgs(0, 0, 0, 0, e);
            if (e.Button == MouseButtons.Right)
            {
                dataGridView1_CellMouseDown(dataGridView1, deMouseEvent);
            }
        }

        /// <summary>
        /// Forwards to the shared folder-selection dialog and adds this control's user name and
        /// language.
        /// </summary>
        private String GetOpenFileCatalog(Boolean allowTempDir, Int32 ActiveButton, ProjectNodeTag ProjektNode, String CallerType, ref Int32 CmdAction, String UserLockedFolder, Boolean allowEditDefaultFolder, Int32 FilesToProcess, String InfoText, String UseFolderInfoOverride)
        {
            return Bw_Common.CommonCmd.GetUserSelectionFileDialog(allowTempDir, ActiveButton, ProjektNode, UserName, CallerType, ref CmdAction, UserLng, UserLockedFolder, allowEditDefaultFolder, FilesToProcess, InfoText, UseFolderInfoOverride);
        }

        /// <summary>
        /// Opens the single selected server file in a web viewer; when several files are selected,
        /// nothing happens.
        /// </summary>
        public void DoViewSelectedFiles()
        {
            CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, false, true, false);
            if (CopyedFiles.Count == 0)            return;
            if (CopyedFiles.Count>1) return;

            int fileId = CopyedFiles[0].fileid;
            int version = (int)CopyedFiles[0].version;

            // Local files (fileid -1) have no web copy to view, so the user only gets a message.
            if (fileId == -1)
            {
                MessageBox.Show("This is a locale file and can not be shown on the web.\nUse a locale program to open the file or upload it to the web.");
                return;
            }

            string regKey = "Software\\CyvovoMibeRo\\Valnetix\\Common\\";


            int fActiveViewTool = 0;

            // A stored viewer type of 0 means ask the user each time, while 1 and 2 pick one of
            // two viewers. The choice from the dialog is used only for this call and is not saved.
            string YN = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Files", "ActiveViewerType", "0");
            fActiveViewTool = Convert.ToInt32(YN);

            Boolean useNorwegianServer = true;
            YN = RegistryHelper.GetSetting2(regKey, "Login", "UseNorwegianServer", "True");
            if (!Convert.ToBoolean(YN)) useNorwegianServer = false;

            string wUrLx = "";
            // When the UseNorwegianServer setting is false, one fixed viewer on the other server
            // is used and the stored viewer type is ignored.
            if (!useNorwegianServer)
            {
                wUrLx = "https://www.valnetix.dk/controller?cmd=view.download.extern&action=view&viewer=leadtools&fid=" + fileId + "&modul=workspace&v=" + version;
            }
            else
            {
                if (fActiveViewTool == 0)
                {
                    FrmSelectViewer f = new FrmSelectViewer();
                    f.StartPosition = FormStartPosition.CenterScreen;
                    f.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Select viewer", "BwViewer", "FrmText", UserLng), UserLng);
                    f.ShowDialog();
                    // Cancelling the viewer dialog ends the method without opening anything.
                    if (f.isCancelled) return;

                    if (f.useLadTools) fActiveViewTool = 2;
                    else fActiveViewTool = 1;
                }
                if (fActiveViewTool == 1)
                    wUrLx = "https://www.bim2share.no/controller?cmd=view.download.extern&action=view&viewer=autovue&fid=" + fileId + "&modul=workspace&v=" + version;

                if (fActiveViewTool == 2)
                    wUrLx = "https://www.bim2share.no/controller?cmd=view.download.extern&action=view&viewer=leadtools&fid=" + fileId + "&modul=workspace&v=" + version;
            }

            // The built address is passed to Process.Start, which opens it with the system's
            // handler for web links.
            System.Diagnostics.Process.Start(wUrLx);
        }

        /// <summary>
        /// Compares the selected grid rows with imported rows paired by file name and fills frmCmp
        /// with current and new values. It returns the upper-cased names of files that have any
        /// difference, each mapped to its index in fpcList.
        /// </summary>
        private Dictionary<string,int> DoShowNewValues(FrmExcelCompare frmCmp,
                                                        Dictionary<string, string> xclBwConnectedFields,
                                                        FrmExcelPairInfo fpinfo,
                                                        string ChekText, string OfText, Boolean CompareFileExt,
                                                        Dictionary<string, int> fpcIndex,
                                                        List<FilePairProperties> fpcList)
        {
            Dictionary<string, int> validRowList = new Dictionary<string, int>();

            //Prepare header
            frmCmp.ClearColumns();


            string nameX;
            string valueX;

            int FoundRows = 0;

            //Check which item is selected, inits: items, selected
            int rowCount = 0;
            double pctDone = 0.0;
            int pctCalc = 0;

            int rowSelected = dataGridView1.SelectedRows.Count;

            int DgwrowCount = dataGridView1.SelectedRows.Count - 1;

            // The selected rows are walked from last to first; rowCount counts up from 1 for the
            // progress display.
            for (int xrow = DgwrowCount; xrow >= 0; xrow--)
            {
                rowCount++;

                // Progress is a share of the selected rows. With 4 rows selected it reports 25,
                // 50, 75 and then 100.
                pctDone = 100.0 / rowSelected * rowCount;
                pctCalc = (int)pctDone;

                fpinfo.ShowInfo(ChekText + " <" + rowCount + "> " + OfText + " <" + dataGridView1.SelectedRows.Count, pctCalc);

                DataGridViewRow row = dataGridView1.SelectedRows[xrow];
                DataGridViewCell cell = row.Cells[2];

                // The third cell holds the key that CreateTable's column order places there, and
                // this key finds the file record in BwLoadedFilesDict.
                int LoadedFileHelper_index = (int)cell.Value;

                BwWrapper.BwFileHelper fileHelperClone = new BwFileHelper();
                BwLoadedFilesDict.TryGetValue(LoadedFileHelper_index, out fileHelperClone);

                if (fileHelperClone.fileid == -1)
                {/*LF - NOT USED*/}
                else
                {
                    string fName = fileHelperClone.fileName;
                    
                    // Without extension comparison, "Plan.DWG" is looked up as "PLAN". The
                    // fpcIndex keys must be upper case to match.
                    if (!CompareFileExt)
                        fName = System.IO.Path.GetFileNameWithoutExtension(fName);

                    if (fpcIndex.ContainsKey(fName.ToUpper()))
                    {
                        //found it -

                        int FilePargIndex = fpcIndex[fName.ToUpper()];
                        FilePairProperties fpc = fpcList[FilePargIndex];
                        List<BwWrapper.BwMetaField> newFileList = new List<BwMetaField>();
                        foreach (Dictionary<string, string> dict in fpc.RowCols) 
                        {
                            foreach (KeyValuePair<string, string> field in dict)
                            {
                                nameX = field.Key;      //csv Header
                                // Each imported column header is mapped to its target grid field.
                                // A header missing from xclBwConnectedFields makes the indexer
                                // throw.
                                string visible = xclBwConnectedFields[field.Key];
                                valueX = field.Value;   //value

                                // Values for the Locked field must be boolean-like. TRUE or FALSE
                                // in any case is kept as written, "0" becomes "false" and "1"
                                // becomes "true", and any other value such as "yes" is dropped.
                                if (visible == "Locked")
                                {
                                    Boolean isBoolean = false;
                                    if (valueX.ToUpper() == "TRUE") isBoolean = true ;
                                    if (!isBoolean)
                                    {
                                        if (valueX.ToUpper() == "FALSE") isBoolean = true;
                                    }
                                    if (!isBoolean)
                                    {
                                        if (valueX == "0")
                                        {
                                            valueX = "false"; isBoolean = true;
                                        }
                                    }
                                    if (!isBoolean)
                                    {
                                        if (valueX == "1")
                                        {
                                            valueX = "true"; isBoolean = true;
                                        }
                                    }

                                    if (!isBoolean){
                                        continue; }
                                }

                                // The meta field holds the target field as FieldName, the new
                                // value as FieldValue and the imported header as VisibleName.
                                BwWrapper.BwMetaField tmF = new BwMetaField(visible,valueX,nameX);
                                newFileList.Add(tmF);
                            }
                        }

                        // A matched file whose values were all dropped adds no columns and no
                        // rows.
                        if (newFileList.Count > 0)
                        {
                            FoundRows++;

                            //Add columns
                            foreach (BwWrapper.BwMetaField itm in newFileList)
                            {
                                // Columns are added once for each matched file, so frmCmp receives
                                // the same field more than once when several files match.
                                frmCmp.AddColumn(itm.FieldName, itm.VisibleName);
                            }

                            try
                            {
                                ListViewItem itemValue = new ListViewItem();
                                ListViewItem itemNewValue;
                                foreach (BwWrapper.BwMetaField itm in newFileList)
                                {
                                    itemValue.SubItems.Add("");
                                }
                                itemNewValue = new ListViewItem();
                                foreach (BwWrapper.BwMetaField itm in newFileList)
                                {
                                    itemNewValue.SubItems.Add("");
                                }

                                Boolean hasChanges = false;

                                foreach (BwWrapper.BwMetaField itm in newFileList)
                                {
                                    Boolean hasChange = false;

                                    DataGridViewCell cellValue = row.Cells[itm.FieldName];

                                    // A null grid cell makes ToString throw here, and the empty
                                    // catch below then skips that file's rows without any message.
                                    string cValue = cellValue.Value.ToString();
                                    string nValue = itm.FieldValue;
                                    // The Filename column is shown but never counts as a change.
                                    // Other cells are compared case-sensitively, so "True" against
                                    // "true" counts as a change.
                                    if (itm.FieldName != "Filename")
                                    {
                                        if (!cValue.Equals(nValue))
                                        {
                                            hasChange = true;
                                            hasChanges = true;
                                        }
                                    }
                                    frmCmp.AddValues(itemNewValue, itemValue, itm.FieldName, cellValue.Value.ToString(), itm.FieldValue, hasChange);
                                }

                                if (hasChanges)
                                {
                                    // The new-value row is listed before the current-value row. A
                                    // second selected file with the same upper-cased name makes
                                    // the following Add throw after its rows were already listed.
                                    frmCmp.AddListItem(itemNewValue, hasChanges);
                                    frmCmp.AddListItem(itemValue, hasChanges);

                                    //Add files that has any changes
                                    validRowList.Add(fName.ToUpper(),FilePargIndex);
                                }
                            }
                            catch { }

                        }
                    }
                }
            }

            // Completelist is called once, after every selected row has been processed.
            frmCmp.Completelist();

            // Files whose values all match the grid are left out of the returned map.
            return validRowList;
        }
        #endregion

    }
}
