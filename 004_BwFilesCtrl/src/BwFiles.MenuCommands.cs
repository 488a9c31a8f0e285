/*
 * Runs the file grid's context-menu commands. One mouse-up handler reads the MenuBinderCls stored
 * in the clicked item's Tag and switches on its MenuIndex string to pick an action. Many actions
 * begin with GetSelectedFilesFromGrid, which fills the shared CopyedFiles field, and then work on
 * those BwFileHelper entries, on BwLoadedFilesDict or on the active project node ActivPrNode. The
 * template cases share one sequence: get a source file, ask for a new name in NewDocFrm, make sure
 * the folder InitFolderLocal plus _fullNodePath exists, copy the file there, mark it New in the
 * grid and optionally open it. The monitor-list cases read the project's monitor lines, key them
 * by file id in MonitoringFiles, change that map and write the lines back.
 */
using Bw_Common;
using BwWrapper;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using PrintDataGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace BwFilesCtrl
{
    public partial class BwFiles : UserControl
    {
        #region ContextMenu1

        /// <summary>
        /// Items with a null Tag are ignored. Otherwise the Tag is cast to MenuBinderCls, and its
        /// MenuIndex text selects the case; an unknown index reaches the default branch and does
        /// nothing.
        /// </summary>
        private void Menuitem_MouseUp(object sender, MouseEventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            if (menu.Tag == null) return;
            MenuBinderCls mbCls = menu.Tag as MenuBinderCls;
            // M, TransferHeader and TransferItems are shared by the three monitor-list cases as
            // the list of stored lines, the current tab-separated line and that line's key.
            ArrayList M = new ArrayList();
            string TransferHeader = "";
            string TransferItems = "";
            switch (mbCls.MenuIndex)
            {
                case "Download":
                    DoSelectAndDownloadFiles(true, true);
                    break;
                case "Upload":
                    // GetSelectedFilesFromGrid fills TotalFilesize and FilesList by reference.
                    // Only the summed size is passed on to DoSelectAndUploadFiles, together with
                    // the selected files.
                    int TotalFilesize = 0; // to adjust the Uploadtimer
                    ArrayList FilesList = new ArrayList();
                    CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, true, true, ref TotalFilesize, ref FilesList);
                    DoSelectAndUploadFiles(CopyedFiles, TotalFilesize, true);
                    break;
                case "OpenFile":
                    DoOpenSelectedFiles();
                    break;
                case "ViewFile":
                    DoViewSelectedFiles();
                    break;
                case "ShowOnMap":
                    // Map lookup needs exactly one selected file; an empty or multiple selection
                    // ends the command without a message.
                    CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, false, true, false);
                    if (CopyedFiles.Count == 0) break;
                    if (CopyedFiles.Count > 1) break;
                    // The local path is the confirmed folder plus the file name, with a backslash
                    // added only when the folder lacks one; for example "D:\Proj\Docs" and "a.jpg"
                    // give "D:\Proj\Docs\a.jpg".
                    string FilePathName = CopyedFiles[0].LocalfilepathConfirmed;
                    if (!(FilePathName.EndsWith("\\"))) FilePathName += "\\";
                    FilePathName += CopyedFiles[0].fileName;
                    if (!System.IO.File.Exists(FilePathName))
                    {
                        MessageBox.Show("File Not found!");
                        break;
                    }
                    // Only ".jpg" and ".jpeg" names, compared case-insensitively, are read for a
                    // position; any other type gets a message instead.
                    if (CopyedFiles[0].fileName.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || CopyedFiles[0].fileName.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase))
                    {
                        // An empty result from ExtractGpsLocation means the image has no position.
                        // Otherwise the returned text is appended to a map place web address,
                        // which is opened with the system's default handler.
                        string Gps = ExtractGpsLocation(FilePathName);
                        if (Gps == "")
                        {
                            MessageBox.Show("No GPS possition for this file.\n" + CopyedFiles[0].fileName);
                            break;
                        }
                        // Any exception from starting the process is caught and ignored, so the
                        // command simply ends.
                        try
                        {
                            string str = "https://www.google.no/maps/place/" + Gps;
                            System.Diagnostics.Process.Start(str);
                        }
                        catch
                        {
                        }
                    }
                    else
                        MessageBox.Show("Jpg or Jpeg files only.");
                    break;
                case "CommentOnFile":
                    // Like map lookup, this works on a single selected file only.
                    CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, false, true, false);
                    if (CopyedFiles.Count == 0) break;
                    if (CopyedFiles.Count > 1) break;
                    // A fileid of -1 marks a file that exists only on disk; it has no server id to
                    // put into the web viewer address.
                    if (CopyedFiles[0].fileid == -1)
                    {
                        MessageBox.Show("This is a locale file and can not be shown on the web.\nUse a locale program to open the file or upload it to the web.");
                        break;
                    }
                    // Only PDF names are accepted. The address ends in a fragment built from
                    // project number and file id; for example project "1234" and id 56 give
                    // "#PDF-1234-56".
                    if (CopyedFiles[0].fileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            string str = "https://sign.bim2share.no/#PDF-" + CopyedFiles[0].projectnumber + "-" + CopyedFiles[0].fileid;
                            System.Diagnostics.Process.Start(str);
                        }
                        catch
                        {
                        }
                    }
                    else
                        MessageBox.Show("PDF files only");
                    break;
                case "DeleteLocalFiles":
                    DoDeleteSelectedFilesInGrid();
                    break;
                case "FileProperties":
                    DoShowSelectedFilesProperties();
                    break;
                case "RenameLocalFile":
                    // Rename uses the first selected row and reads cell 2 as an int key into
                    // BwLoadedFilesDict. At least one row must be selected and that cell must hold
                    // an int, or the index or cast throws.
                    DataGridViewRow myRow = dataGridView1.SelectedRows[0];
                    DataGridViewCell cell0 = myRow.Cells[2];
                    int ConID = (int)cell0.Value;
                    BwFileHelper virkbwf = new BwFileHelper();
                    // The freshly created helper is replaced by TryGetValue's out value, so the
                    // following lines work on the dictionary entry for ConID.
                    BwLoadedFilesDict.TryGetValue(ConID, out virkbwf);
                    // An empty confirmed folder falls back to the local root joined with the
                    // current node path, and that folder is written onto the looked-up helper.
                    if (virkbwf.LocalfilepathConfirmed == "") virkbwf.LocalfilepathConfirmed = InitFolderLocal + "\\" + _fullNodePath;
                    System.IO.FileInfo FilOr = new System.IO.FileInfo(virkbwf.LocalfilepathConfirmed + "\\" + virkbwf.fileName);
                    NewDocFrm ndf = new NewDocFrm("Rename File", "Original Name:", "New Name:", false, FilOr, virkbwf.LocalfilepathConfirmed);
                    ndf.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Rename File", "BwNewFiles", "FormTextRename", UserLng), UserLng);
                    ndf.SetLanguageForRename();
                    ndf.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    // HardDisk
                    ndf.ShowDialog();
                    // Dialog retuned
                    string NewName = ndf.NewName;
                    // NewName is read before Close and Dispose; an empty name means the dialog
                    // produced nothing to rename to.
                    ndf.Close();
                    ndf.Dispose();
                    if (NewName == "") break;
                    // Only the first cell whose column is bound to "Filename" or "Name" (either
                    // case) triggers the rename, and the loop leaves after that cell whether or
                    // not the move succeeded.
                    foreach (DataGridViewCell cell in myRow.Cells)
                    {
                        if (cell.OwningColumn.DataPropertyName.Equals("Filename", StringComparison.CurrentCultureIgnoreCase) ||
                            cell.OwningColumn.DataPropertyName.Equals("Name", StringComparison.CurrentCultureIgnoreCase)
                            )
                        {
                            try
                            {
                                string sourceName = FilOr.DirectoryName + "\\" + FilOr.Name;
                                // The dialog returns a name without extension, and the original
                                // extension is kept; "plan.dwg" renamed to "site" becomes
                                // "site.dwg". If MoveTo throws, the cell and helper keep the old
                                // name because their updates come after it.
                                FilOr.MoveTo(FilOr.DirectoryName + "\\" + NewName + FilOr.Extension);
                                cell.Value = NewName + FilOr.Extension;
                                virkbwf.fileName = NewName + FilOr.Extension;
                            }
                            catch
                            {
                            }
                            break;
                        }
                    }
                    break;
                case "PasteAsTemplate":
                    // The clipboard must hold a file-drop list; any other content makes the
                    // command do nothing.
                    System.Windows.Forms.IDataObject idata = System.Windows.Forms.Clipboard.GetDataObject();
                    if (idata.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
                    {
                        string[] SelectedFiles = (string[])idata.GetData(System.Windows.Forms.DataFormats.FileDrop);
                        string TemplatePath = SelectedFiles[0];
                        // With several dropped files, FrmTemplateUserSelect lets the user choose
                        // one. An empty SelectedFile stops the command.
                        if (SelectedFiles.Length > 1)
                        {
                            FrmTemplateUserSelect frmTUS = new FrmTemplateUserSelect();
                            frmTUS.StartPosition = FormStartPosition.CenterScreen;
                            frmTUS.FillData(SelectedFiles);
                            frmTUS.ShowDialog();
                            TemplatePath = frmTUS.SelectedFile;
                        }
                        if (TemplatePath == "") break;
                        System.IO.FileInfo temF = new System.IO.FileInfo(TemplatePath);
                        // A path that no longer exists on disk stops the command before any dialog
                        // opens.
                        if (!temF.Exists) break;
                        NewDocFrm frmS = new NewDocFrm("New Document", "Template Name:", "Filename:", true, temF, InitFolderLocal + "\\" + _fullNodePath);
                        frmS.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("New Document", "BwNewFiles", "FormTextNewDocument", UserLng), UserLng);
                        // HardDisk
                        frmS.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                        // The dialog proposes a name for a copy of the template in the current
                        // node's local folder; NewName and the open-after-create choice are read
                        // before it is disposed.
                        frmS.ShowDialog();
                        // Dialog retuned
                        string SaveName = frmS.NewName;
                        bool OpenFile = frmS._checkOpenInStandard;
                        frmS.Close();
                        frmS.Dispose();
                        if (SaveName == "") break;
                        // CreateCatalog makes sure the target folder exists. A false result shows
                        // a message and nothing is copied.
                        bool done = Bw_Common.CommonCmd.CreateCatalog(InitFolderLocal + "\\" + _fullNodePath);
                        if (!done)
                        {
                            MessageBox.Show("Error in Creating Directory..");
                            break;
                        }
                        // The copy overwrites any file of the same name; a SaveName "Report" with
                        // a ".docx" template gives "Report.docx" in the node folder.
                        System.IO.FileInfo outF = temF.CopyTo(InitFolderLocal + "\\" + _fullNodePath + "\\" + SaveName + temF.Extension, true);
                        // The new copy is shown in the grid with status New until it is uploaded.
                        RefreshStatusInGrid(outF.FullName, BwWrapper.BwMetods.LocalFileStatus.New.ToString());
                        if (OpenFile)
                            System.Diagnostics.Process.Start(outF.FullName);
                    }
                    break;
                case "FromProjectTemplate":
                    string Docpath = System.Environment.GetFolderPath(Environment.SpecialFolder.SendTo);
                    Docpath = System.Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

                    FrmDocTemplates ftpl = new FrmDocTemplates();
                    ftpl.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    // The template dialog is given the credentials, the active project and
                    // TemplatesDirectoryId. It returns the chosen file id, folder id and name; a
                    // FileId of -1 means nothing was chosen.
                    ftpl.InitTemplates(_userName, _password, ActivPrNode.ProjectNumber, ActivPrNode.Name, TemplatesDirectoryId, _fullNodePath, InitFolderLocal);
                    ftpl.ShowDialog();
                    int FileId = ftpl._selectedFileId;
                    int FolderId = ftpl._selectedFolderId;
                    string FileName = ftpl._selectedFileName;
                    ftpl.Close();
                    ftpl.Dispose();
                    if (FileId == -1) break;
                    // The template is fetched in its own session: log in, download into a local
                    // Downloads\Files catalog, log out, and release the connection object.
                    BwUserSynkCls dcls = new BwUserSynkCls();

                    dcls._valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
                    string Userinfo = "";
                    dcls._valnetix.Login(UserName, Password, ref Userinfo);
                    BwWrapper.BwMetods meths = new BwWrapper.BwMetods();
                    string TempFolder = meths.GetLocalFilesCatalog("", "\\Downloads\\Files", true, true);
                    string ErrorMsgg = "";
                    // New_DownloadFile returns the local path of the downloaded copy. Success is
                    // judged only by whether that path exists afterwards.
                    string NewDownloadfile = dcls.New_DownloadFile(ActivPrNode.ProjectNumber, FolderId, FileId, System.DateTime.Now, TempFolder, ref ErrorMsgg, "", 0, false, false, 0);
                    dcls._valnetix.Logout();
                    dcls._valnetix = null;
                    System.IO.FileInfo temF2 = new System.IO.FileInfo(NewDownloadfile);
                    if (!temF2.Exists) break;

                    // From here the downloaded template goes through the same name, folder, copy,
                    // mark-New and open steps as a pasted template.
                    NewDocFrm frmS2 = new NewDocFrm("New Document", "Template Name:", "Filename:", true, temF2, InitFolderLocal + "\\" + _fullNodePath);
                    frmS2.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("New Document", "BwNewFiles", "FormTextNewDocument", UserLng), UserLng);
                    frmS2.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    frmS2.ShowDialog();
                    // Dialog retuned
                    string SaveName2 = frmS2.NewName;
                    bool OpenFile2 = frmS2._checkOpenInStandard;
                    frmS2.Close();
                    frmS2.Dispose();
                    if (SaveName2 == "") break;
                    bool done2 = Bw_Common.CommonCmd.CreateCatalog(InitFolderLocal + "\\" + _fullNodePath);
                    if (!done2)
                    {
                        MessageBox.Show("Error in Creating Directory..");
                        break;
                    }
                    System.IO.FileInfo outF2 = temF2.CopyTo(InitFolderLocal + "\\" + _fullNodePath + "\\" + SaveName2 + temF2.Extension, true);
                    RefreshStatusInGrid(outF2.FullName, BwWrapper.BwMetods.LocalFileStatus.New.ToString());
                    if (OpenFile2)
                        System.Diagnostics.Process.Start(outF2.FullName);
                    break;
                case "Template":
                    // The template path comes from the menu item's own MenuBinderCls, so each
                    // template item carries its file in FileName.
                    System.IO.FileInfo temF3 = new System.IO.FileInfo(mbCls.FileName);
                    if (!temF3.Exists) break;
                    NewDocFrm frmS3 = new NewDocFrm("New Document", "Template Name:", "Filename:", true, temF3, InitFolderLocal + "\\" + _fullNodePath);
                    frmS3.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("New Document", "BwNewFiles", "FormTextNewDocument", UserLng), UserLng);
                    frmS3.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                    frmS3.ShowDialog();
                    // Dialog retuned
                    string SaveName3 = frmS3.NewName;
                    bool OpenFile3 = frmS3._checkOpenInStandard;
                    frmS3.Close();
                    frmS3.Dispose();
                    if (SaveName3 == "") break;
                    bool done3 = Bw_Common.CommonCmd.CreateCatalog(InitFolderLocal + "\\" + _fullNodePath);
                    if (!done3)
                    {
                        MessageBox.Show("Error in Creating Directory..");
                        break;
                    }
                    System.IO.FileInfo outF3 = temF3.CopyTo(InitFolderLocal + "\\" + _fullNodePath + "\\" + SaveName3 + temF3.Extension, true);
                    RefreshStatusInGrid(outF3.FullName, BwWrapper.BwMetods.LocalFileStatus.New.ToString());
                    if (OpenFile3)
                        System.Diagnostics.Process.Start(outF3.FullName);
                    break;
                case "CopyAsTemplate":
                    // Copies the selected files to the clipboard so that PasteAsTemplate or Paste
                    // can use them later.
                    DoSelectAndDownloadFilesToClipboard();
                    break;
                case "Paste":
                    DoPasteFiles();
                    break;
                case "ShowReferenceFiles":
                    // At least one selected file is needed. FrmXrefs is not shown here; DoGetXrefs
                    // runs with the current credentials and the selection.
                    CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, true, false, true, false);
                    if (CopyedFiles.Count == 0) break;
                    FrmXrefs IIXrefFrm = new FrmXrefs();
                    IIXrefFrm.SetWsTipsConnection(Appname, UserWnTipsId);
                    IIXrefFrm.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Reference Files", "BwReferenceFiles", "FormText", UserLng), UserLng);
                    IIXrefFrm._MainNode = ActivPrNode.Name;
                    IIXrefFrm._ProjectNumber = ActivPrNode.ProjectNumber;
                    IIXrefFrm.ActivPrNode = ActivPrNode;
                    IIXrefFrm.InitGrid();
                    IIXrefFrm.DoGetXrefs(_userName, _password, CopyedFiles); // Do Update Link table too
                    ArrayList TransListX = IIXrefFrm.DownloadedFiles;
                    IIXrefFrm.Close();
                    IIXrefFrm.Dispose();
                    // Only when reference files were actually downloaded is an "XrefsDone" event
                    // raised through OnUpDownDone for listeners.
                    if (TransListX.Count > 0) // Empty Runnerthread took several seconds
                    {
                        UpDownArgs UpDwnArgs = new UpDownArgs("XrefsDone", "", new ArrayList());
                        OnUpDownDone(UpDwnArgs);
                    }
                    break;
                case "PrintFilelist":
                    PrintDataGrid.PrintDGV.Print_DataGridView(dataGridView1);
                    break;
                case "SendListToClipboard":
                    // Every row that is not selected is listed as hidden, so the clipboard export
                    // holds only the selected rows.
                    List<int> hidden = new List<int>();
                    foreach (DataGridViewRow row in dataGridView1.Rows)
                    {
                        if (!row.Selected) hidden.Add(row.Index);
                    }
                    ExportGridDataToClipboard(dataGridView1, hidden);
                    break;
                case "ExportListToTextfile":
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "All files (*.*)|*.*|txt files (*.txt)|*.txt";
                    // FilterIndex is 1-based, so 2 preselects the txt filter rather than all
                    // files.
                    sfd.FilterIndex = 2;
                    sfd.RestoreDirectory = true;
                    sfd.OverwritePrompt = true;
                    if (sfd.ShowDialog() == DialogResult.OK)
                        ExportGridData(dataGridView1, null, sfd.FileName);
                    break;

                case "ExportListToExcel":

                    // The language text's "[?]" becomes the selected row count in angle brackets,
                    // and literal "\n" pairs become line breaks; 3 selected rows show "<3>".
                    string cstr = Bw_Common.CommonCmd.GetLanguageValue("Include File Images to Report?", "BwCommon", "ExcelImageInReport", UserLng);
                    cstr = cstr.Replace("[?]", "<" + dataGridView1.SelectedRows.Count.ToString() + ">");
                    cstr = cstr.Replace("\\n", "\r\n");
                    string cmark = Bw_Common.CommonCmd.GetLanguageValue("Report", "BwCommon", "ExcelImageInReportMark", UserLng);
                    DialogResult dr = MessageBox.Show(cstr, cmark, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                    // Cancel aborts; Yes includes file images in the report and No leaves them
                    // out.
                    if (dr == DialogResult.Cancel) break;

                    bool IncludeImage = true;
                    if (dr == DialogResult.No) IncludeImage = false;

                    // FrmBackWorker is shown without blocking and does the export in DoRunnerGrid
                    // with the data gathered below.
                    FrmBackWorker fbw = new FrmBackWorker();
                    fbw.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    fbw.ShowInTaskbar = true;
                    fbw.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
                    fbw.MaximizeBox = false;
                    fbw.MinimizeBox = false;
                    fbw.Show();
                    List<System.Windows.Forms.DataGridViewColumn> ExportCols = new List<System.Windows.Forms.DataGridViewColumn>();
                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        // Columns are cloned so the exporter gets its own column objects rather
                        // than the grid's.
                        ExportCols.Add((DataGridViewColumn)col.Clone());
                    }

                    List<DataGridViewRow> SelectedRows = new List<DataGridViewRow>();
                    // In edit mode rows are gathered from the selected cells, one entry per cell,
                    // so a row with several selected cells is added more than once.
                    if (isInEditMode) //  DataGridView is in Edit Mode
                    {
                        DataGridViewSelectedCellCollection selcells = dataGridView1.SelectedCells;
                        foreach (DataGridViewCell cell in selcells)
                        {
                            SelectedRows.Add(this.dataGridView1.Rows[cell.RowIndex]);
                        }
                    }
                    else
                    {
                        foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                            SelectedRows.Add(row);
                    }
                    List<System.Windows.Forms.DataGridViewRow> ExportRows = new List<System.Windows.Forms.DataGridViewRow>();
                    foreach (DataGridViewRow dr2 in SelectedRows)
                    {
                        // Each cell's value and value type are copied explicitly onto the cloned
                        // row.
                        DataGridViewRow exr = (DataGridViewRow)dr2.Clone();
                        int index = 0;
                        foreach (DataGridViewCell cell in dr2.Cells)
                        {
                            exr.Cells[index].Value = dr2.Cells[index].Value;
                            exr.Cells[index].ValueType = dr2.Cells[index].ValueType;
                            // Each exported cell's Tag carries its column's DataPropertyName;
                            // cells of unbound columns are tagged "IfcType".
                            if (dr2.Cells[index].OwningColumn.DataPropertyName != "") exr.Cells[index].Tag = dr2.Cells[index].OwningColumn.DataPropertyName; else exr.Cells[index].Tag = "IfcType";
                            index++;
                        }

                        ExportRows.Add(exr);
                    }
                    List<BwFileHelper> PFiles = new List<BwFileHelper>();
                    // PFiles collects every loaded file helper whose project number matches the
                    // active project, whatever the grid selection.
                    IDictionaryEnumerator ddd = BwLoadedFilesDict.GetEnumerator();
                    ddd.Reset();
                    while (ddd.MoveNext())
                    {
                        int ky = (int)ddd.Key;
                        BwFileHelper bwc = (BwFileHelper)ddd.Value;
                        if (bwc.projectnumber == ActivPrNode.ProjectNumber)
                            PFiles.Add(bwc);
                    }

                    fbw.DoRunnerGrid(ExportCols, ExportRows, PFiles, _userName, _password, _nodeText, _BWfullNodePath, IncludeImage);
                    break;
                case "MenuImportPropertiesFromExcel":
                    DoExcelPairProperties();
                    break;
                case "CopyListAsHyperlinkToClipboard":
                    CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, true, false, true, false);
                    if (CopyedFiles.Count == 0) break;
                    bool IsNorwegian = true;
                    // A registry setting, default "True", chooses between the two server link
                    // bases. Convert.ToBoolean throws if the stored text is not a boolean.
                    string Root = @"Software\CyvovoMibeRo\Valnetix\Common\";
                    string val4 = RegistryHelper.GetSetting2(Root, "Login", "UseNorwegianServer", "True");
                    if (!Convert.ToBoolean(val4)) IsNorwegian = false;
                    ArrayList lst = new ArrayList();
                    string fn = _fullNodePath.Substring(_fullNodePath.IndexOf("\\") + 1);
                    string str2 = "";
                    // The loop runs backwards, so the links are in reverse selection order, one
                    // per line and separated by CRLF. Each link carries the file id and version.
                    for (int ix = CopyedFiles.Count - 1; ix >= 0; ix--)
                    {
                        BwFileHelper bci = CopyedFiles[ix];
                        fn = bci.filepath.Substring(bci.filepath.IndexOf("\\") + 1);
                        string Hyper = "";
                        if (!IsNorwegian)
                            Hyper = @"https://www.valnetix.dk/controller?cmd=view.download.extern&action=view&viewer=leadtools&fid=" + bci.fileid + @"&modul=workspace&v=" + bci.version;
                        else
                            Hyper = @"https://www.bim2share.no/controller?cmd=view.download.extern&action=view&viewer=leadtools&fid=" + bci.fileid + @"&modul=workspace&v=" + bci.version;

                        if (str2 == "")
                            str2 = Hyper;
                        else
                            str2 += "\r\n" + Hyper;
                    }
                    Clipboard.Clear();
                    // Passing true keeps the text on the clipboard after the application exits.
                    Clipboard.SetDataObject(str2, true);
                    break;
                case "EditFileInformation":
                    EditProperties();
                    break;
                case "AddToMonitorlist":
                    CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, true, false, true, false);
                    if (CopyedFiles.Count == 0) break;
                    // Each stored line is tab-separated with the file id in column 1. Blank lines
                    // are skipped, and the reverse walk with ContainsKey keeps the last line in
                    // the list for a given id. A line with fewer than two columns would throw on
                    // HeadCols[1].
                    M = Bw_Common.CommonCmd.ReadMonitorFiles(ActivPrNode.ProjectNumber);
                    MonitoringFiles.Clear();
                    for (int ix = M.Count - 1; ix >= 0; ix--)
                    {
                        TransferHeader = (string)M[ix];
                        if (TransferHeader.Trim() == "") continue;
                        string[] HeadCols = TransferHeader.Split("\t".ToCharArray());
                        TransferItems = HeadCols[1];
                        if (!MonitoringFiles.ContainsKey(TransferItems))
                            MonitoringFiles.Add(TransferItems, TransferHeader);
                    }

                    foreach (BwFileHelper bcS in CopyedFiles)
                    {
                        // A record has six tab-separated fields: name, id, folder name, folder id,
                        // created and MD5. The id is the second field, so it matches the key read
                        // from HeadCols[1].
                        TransferHeader = bcS.fileName + "\t" + bcS.fileid + "\t" + bcS.foldername + "\t" + bcS.folderid + "\t" + bcS.created + "\t" + bcS.MD5;
                        TransferItems = bcS.fileid + "";
                        // An id already in the map is removed and added again, so its record is
                        // refreshed with current data; a new id is simply added.
                        if (MonitoringFiles.ContainsKey(TransferItems))
                        {
                            MonitoringFiles.Remove(TransferItems);
                            MonitoringFiles.Add(TransferItems, TransferHeader);
                        }
                        else
                        {
                            MonitoringFiles.Add(TransferItems, TransferHeader);
                        }
                    }
                    // M is rebuilt from the map's values and reversed before it is written back
                    // for the project.
                    M.Clear();
                    IDictionaryEnumerator de = (IDictionaryEnumerator)MonitoringFiles.GetEnumerator();
                    de.Reset();
                    while (de.MoveNext())
                    {
                        TransferHeader = (string)de.Value;
                        M.Add(TransferHeader);
                    }
                    M.Reverse();
                    Bw_Common.CommonCmd.WriteMonitorFiles(ActivPrNode.ProjectNumber, M);
                    break;
                case "RemoveFromMonitorlist":
                    if (dataGridView1.SelectedRows.Count == 0) break;
                    string msg = Bw_Common.CommonCmd.GetLanguageValue("Delete [?] 'Monitored' File(s) from this list?", "BwCommon", "QuestionDeleteMonitoredFiles", UserLng);

                    msg = msg.Replace("[?]", "<" + dataGridView1.SelectedRows.Count + ">");
                    msg = msg.Replace("\\n", "\r\n");

                    string msgmark = Bw_Common.CommonCmd.GetLanguageValue("Delete 'Monitored' Files", "BwCommon", "QuestionDeleteMonitoredFilesMark", UserLng);
                    // The remove case reads the lines the same way but does not skip blank lines.
                    CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, true, false, false, false);
                    if (CopyedFiles.Count == 0) break;

                    M = Bw_Common.CommonCmd.ReadMonitorFiles(ActivPrNode.ProjectNumber);
                    MonitoringFiles.Clear();
                    TransferHeader = "";
                    TransferItems = "";
                    for (int ix = M.Count - 1; ix >= 0; ix--)
                    {
                        TransferHeader = (string)M[ix];
                        string[] HeadCols = TransferHeader.Split("\t".ToCharArray());
                        TransferItems = HeadCols[1];
                        if (!MonitoringFiles.ContainsKey(TransferItems))
                            MonitoringFiles.Add(TransferItems, TransferHeader);
                    }

                    foreach (BwFileHelper bcDe in CopyedFiles)
                    {
                        TransferHeader = bcDe.fileName + "\t" + bcDe.fileid + "\t" + bcDe.foldername + "\t" + bcDe.folderid + "\t" + bcDe.created + "\t" + bcDe.MD5;
                        TransferItems = bcDe.fileid + "";
                        // A fileid of 0 falls back to IntId as the key, so entries stored under
                        // IntId can still be found and removed.
                        if (TransferItems == "0") TransferItems = bcDe.IntId + "";
                        if (MonitoringFiles.ContainsKey(TransferItems))
                        {
                            MonitoringFiles.Remove(TransferItems);
                        }
                    }
                    M.Clear();
                    IDictionaryEnumerator der = (IDictionaryEnumerator)MonitoringFiles.GetEnumerator();
                    der.Reset();
                    while (der.MoveNext())
                    {
                        TransferItems = (string)der.Value;
                        M.Add(TransferItems);
                    }
                    M.Reverse();
                    // The monitor file is rewritten only when the grid deletion is confirmed at its
                    // prompt.
                    if (DeleteFiles("22a22aa", msg, msgmark, false))
                        Bw_Common.CommonCmd.WriteMonitorFiles(ActivPrNode.ProjectNumber, M);
                    break;
                case "UpdateStatusInMonitorlist":
                    if (dataGridView1.SelectedRows.Count == 0) break;
                    string msg2 = Bw_Common.CommonCmd.GetLanguageValue("Update [?] 'Monitored' File(s) status?", "BwExtendedWorkspace", "QuestionUpdateMonitoredFiles", UserLng);

                    msg2 = msg2.Replace("[?]", "<" + dataGridView1.SelectedRows.Count + ">");
                    msg2 = msg2.Replace("\\n", "\r\n");

                    string msgmark2 = Bw_Common.CommonCmd.GetLanguageValue("Update 'Monitored' Files", "BwExtendedWorkspace", "QuestionDeleteBufferedFilesMark", UserLng);
                    // Selected files are re-read with a different last flag than in the add and
                    // remove cases.
                    CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, true, false, false, true);
                    if (CopyedFiles.Count == 0) break;

                    M = Bw_Common.CommonCmd.ReadMonitorFiles(ActivPrNode.ProjectNumber);
                    MonitoringFiles.Clear();
                    TransferHeader = "";
                    TransferItems = "";
                    for (int ix = M.Count - 1; ix >= 0; ix--)
                    {
                        TransferHeader = (string)M[ix];
                        string[] HeadCols = TransferHeader.Split("\t".ToCharArray());
                        TransferItems = HeadCols[1];
                        if (!MonitoringFiles.ContainsKey(TransferItems))
                            MonitoringFiles.Add(TransferItems, TransferHeader);
                    }

                    foreach (BwFileHelper bcDe in CopyedFiles)
                    {
                        // Each selected file's MonitorChanged flag is cleared before its record is
                        // rebuilt.
                        bcDe.MonitorChanged = false;
                        TransferHeader = bcDe.fileName + "\t" + bcDe.fileid + "\t" + bcDe.foldername + "\t" + bcDe.folderid + "\t" + bcDe.created + "\t" + bcDe.MD5;
                        // Only ids already in the monitor list are refreshed; selected files that
                        // are not monitored are not added here.
                        TransferItems = bcDe.fileid + "";
                        // Always Update
                        if (MonitoringFiles.ContainsKey(TransferItems))
                        {
                            MonitoringFiles.Remove(TransferItems);
                            MonitoringFiles.Add(TransferItems, TransferHeader);

                        }
                    }
                    M.Clear();
                    IDictionaryEnumerator de2 = (IDictionaryEnumerator)MonitoringFiles.GetEnumerator();
                    de2.Reset();
                    while (de2.MoveNext())
                    {
                        TransferHeader = (string)de2.Value;
                        M.Add(TransferHeader);
                    }
                    M.Reverse();
                    Bw_Common.CommonCmd.WriteMonitorFiles(ActivPrNode.ProjectNumber, M);
                    // The grid is repainted so the cleared change flags become visible.
                    dataGridView1.Refresh();
                    break;
                case "Properties":
                    // The file setup dialog is shown modally with its language text and is
                    // disposed once it returns.
                    FrmSetupFiles IIFrm = new FrmSetupFiles();
                    IIFrm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                    IIFrm.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("", "BwOptionsFiles", "SetupFilesDialogText", UserLng), UserLng);
                    IIFrm.ShowDialog();
                    IIFrm.Close();
                    IIFrm.Dispose();
                    break;
                default:
                    break;
            }
        }

        #endregion ContextMenu1
    }
}
