/*
 * Tests the Excel pairing and import, the list exports (print pages, Excel report, clipboard, text
 * file and viewer links), new documents from templates, and the upload and download choice
 * dialogs. The first class drives the forms and XlsClass directly, using workbooks that Book
 * writes to the temp folder. The second class builds an online folder under the demo project in
 * its constructor, uploads three files and lists them in a hosted BwFiles grid. It then runs the
 * grid's context menu through Menu, while OnShown handlers answer the dialogs that would otherwise
 * block. Registry values and setup files changed on the way are saved in kept and restored in
 * Dispose. Both classes share the "Bw_Common" collection, so xUnit runs them one after the other
 * rather than in parallel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bw_Common;
using BwFilesCtrl;
using bwTemplatesCtrl;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Microsoft.Win32;
using Xunit;
using static Tests.Demo;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>The Excel import, the list exports, new from template and the upload choices of 004: the dialogs.</summary>
    [Collection("Bw_Common")]
    public class ExcelAndExportTests
        {
        // A drawing list: a title row naming one wanted column, an empty row, the header row (the third), four
        // rows of which one has no file name and two name the same file.
        static readonly object[][] DrawingList =
            {
            new object[] { "Title" },
            null,
            new object[] { "No", "Title", "Filename", "Rev" },
            new object[] { 1.0, "Plan", "A-101.pdf", "B" },
            new object[] { 2.0, "Section", "A-102.pdf", "A" },
            new object[] { 3.0, "No file", "", "A" },
            new object[] { 4.0, "Plan again", "A-101.pdf", "C" },
            };

        /// <summary>
        /// Writes rows to a new workbook in the temp folder and returns its path; the caller
        /// deletes it. ".xls" gives the binary HSSF format and any other extension gives XSSF. The
        /// sheet is always named "List". Doubles become numeric cells; every other value is cast to
        /// string, so an int or a DateTime in rows would throw InvalidCastException.
        /// </summary>
        internal static string Book(string ext, object[][] rows)
            {
            IWorkbook wb = ext == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = wb.CreateSheet("List");
            for (int r = 0; r < rows.Length; r++)
                {
                // A null entry leaves no row at that index, so each array index is still the sheet
                // row index; in DrawingList the header lands on sheet row 2, the third row.
                if (rows[r] == null) continue;
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    {
                    if (rows[r][c] is double) row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else row.CreateCell(c).SetCellValue((string)rows[r][c]);
                    }
                }
            // The GUID keeps repeated or overlapping runs from writing to the same file.
            string file = Path.Combine(Path.GetTempPath(), "bwxls_" + Guid.NewGuid().ToString("N") + ext);
            // The using block closes the stream before the path is returned, so the workbook is
            // complete on disk when a reader opens it.
            using (FileStream fs = File.Create(file)) wb.Write(fs);
            return file;
            }

        [Fact]
        public void PairingFindsTheHeaderRowAndReadsEachRowByTheMainColumn()
            {
            // The ".xls" extension sends this test through the HSSF reader, while the other tests
            // use XSSF.
            string file = Book(".xls", DrawingList);
            XlsClass xls = new XlsClass();
            // The header row is the one holding most wanted names, not the title row above it; the
            // columns come in sheet order.
            Dictionary<string, int> cols = xls.FindExelColumns(file, new List<string> { "Filename", "rev", "Title" }, 30);
            // The keys keep the spelling they were asked for ("rev" against the sheet's "Rev"), so
            // matching ignores case, but they come back in sheet order rather than request order.
            Assert.Equal(new[] { "Title", "Filename", "rev" }, cols.Keys.ToArray());
            // Zero-based sheet columns: Title is 1, Filename is 2 and Rev is 3; "No" in column 0
            // was not asked for and is absent.
            Assert.Equal(new[] { 1, 2, 3 }, cols.Values.ToArray());
            ListView lv = new ListView();
            // The column indexes and names are passed in the same order as found above, so each
            // index lines up with its name.
            List<FilePairProperties> rows = xls.ReadExelDocToGrid(file, 0, 1, new ArrayList(cols.Values.ToArray()), cols.Keys.ToList(), lv, new VistaStyleProgressBar.ProgressBar(), 0);
            // Rows without a file name are left out; a name on two rows gives two entries.
            Assert.Equal(new[] { "A-101.pdf", "A-102.pdf", "A-101.pdf" }, rows.Select(r => r.Filename).ToArray());
            // Cell values are looked up by the requested spelling, which is why "rev" works here
            // although the sheet says "Rev".
            Assert.Equal("Plan", rows[0].RowCols[0]["Title"]);
            Assert.Equal("B", rows[0].RowCols[0]["rev"]);
            Assert.Equal("A-102.pdf", rows[1].RowCols[0]["Filename"]);
            // The list view gets one item for each returned row, so three items, not four.
            Assert.Equal(3, lv.Items.Count);
            File.Delete(file);
            }

        [Fact]
        public void ImportDialogReadsTheSheetWithTheSavedPairing()
            {
            string file = Book(".xlsx", DrawingList);
            // A random project number gives the pairing setup a file of its own, which is deleted
            // at the end.
            string project = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Each Fields entry is split on '|'; the third part is the field the Excel column maps
            // to, as the DocTitle assertion below shows.
            FrmExcelDoPair.WriteExcelSetup(project, new List<string> { "ExcelFile=" + file, "FileNameId=Filename", "CompareFileExt=False",
                "Fields=Filename|File name|Filename", "Fields=Title|Title|DocTitle", "Fields=Rev|Revision|revName" });
            FrmExcelDoPair frm = new FrmExcelDoPair();
            frm.ProjectNumber = project;
            frm.SetLanguage("", new ArrayList());
            frm.Show();
            // DoEvents lets the form's load and shown handlers run before OK is pressed.
            Application.DoEvents();
            // The form's btnOk_Click handler is invoked by name, with the form as sender, in place
            // of a real button press.
            Call(frm, "btnOk_Click", frm, EventArgs.Empty);
            // Three rows, as in the pairing test: the row with no file name is dropped and
            // A-101.pdf is counted twice.
            Assert.Equal(3, frm.fpcList.Count);
            Assert.Equal("Section", frm.fpcList[1].RowCols[0]["Title"]);
            Assert.Equal("DocTitle", frm.xclBwConnectedFields["Title"]);
            Assert.False(frm.CompareFileExt);
            Assert.NotNull(frm.Icon);
            frm.Dispose();
            // The path, including the space before ".Txt", has to match the name WriteExcelSetup
            // used, or the setup file is left behind.
            File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Valnetix\\BW_Setup\\Bw_ExcelPair-" + project + " .Txt");
            File.Delete(file);
            }

        [Fact]
        public void PreviewListsTheFirstRowsAndTheChosenHeaderRowsColumns()
            {
            string file = Book(".xlsx", DrawingList);
            FrmExcelPreview preview = new FrmExcelPreview();
            preview.readExcelFile(file);
            ListView rows = Get<ListView>(preview, "LwExcel");
            // One item per sheet row, empty rows too, so an item's index is its row.
            Assert.Equal(30, rows.Items.Count);
            // The first list column is not a sheet column, so list column 3 is sheet column C and
            // list column 1 is A.
            Assert.Equal("C", rows.Columns[3].Text);
            // Item 2 is sheet row 2 (the header) and sub-item 3 is column C, the Filename header
            // cell.
            Assert.Equal("Filename", rows.Items[2].SubItems[3].Text);
            preview.Dispose();
            ListView columns = new ListView();
            // The header row index 2 is zero-based, so the items are the header's cell texts in
            // sheet order.
            new XlsClass().ReadExelDocSetupTegningsliste(file, 2, 30, columns);
            Assert.Equal(new[] { "No", "Title", "Filename", "Rev" }, columns.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            File.Delete(file);
            }

        [Fact]
        public void DoubleValuesAreListedAndTheUserGoesOnOrStops()
            {
            FrmExcelDoubleValues doubles = new FrmExcelDoubleValues();
            // The dialog's own flags are checked below; the caption text passed here is not.
            doubles.SetLanguage("Double values in index ", new ArrayList());
            doubles.Additem("A-101.PDF", "2");
            doubles.Show();
            Assert.Equal("2", Get<ListView>(doubles, "lvDoubles").Items[0].SubItems[1].Text);
            // isCancelled stays true until OK is pressed, so closing the dialog any other way
            // reads as a stop.
            Assert.True(doubles.isCancelled);
            Get<Button>(doubles, "btnOk").PerformClick();
            Assert.False(doubles.isCancelled);
            doubles.Dispose();
            FrmExcelPairInfo info = new FrmExcelPairInfo();
            info.Show();
            // The second argument sets the progress bar's value directly, 25 here.
            info.ShowInfo("Checking <1> of <4", 25);
            Assert.Equal(25, Get<ProgressBar>(info, "progressBar").Value);
            info.Dispose();
            }

        /// <summary>
        /// Builds an unbound grid with an image column, a hidden LocalStatus column and two text
        /// columns, holding rows numbered from 0. AllowUserToAddRows is off, so Rows.Count equals
        /// rows with no trailing new-row. The image column and the hidden column let the export
        /// tests see which columns are left out.
        /// </summary>
        static DataGridView Grid(int rows)
            {
            DataGridView dgv = new DataGridView();
            dgv.AllowUserToAddRows = false;
            dgv.Columns.Add(new DataGridViewImageColumn { Name = "LocalImage", HeaderText = "Status", DataPropertyName = "LocalImage" });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "LocalStatus", HeaderText = "LocalStatus", DataPropertyName = "LocalStatus", Visible = false });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "Filename", HeaderText = "File name", DataPropertyName = "Filename" });
            dgv.Columns.Add(new DataGridViewTextBoxColumn { Name = "DocTitle", HeaderText = "Title", DataPropertyName = "DocTitle" });
            for (int i = 0; i < rows; i++)
                dgv.Rows.Add(new Bitmap(16, 16), "Equal", "F-" + i + ".pdf", "Title " + i);
            return dgv;
            }

        [Fact]
        public void PrintDrawsTheListOnPagesWithoutAPrinter()
            {
            // Mono's PrintDocument.Print needs an installed printer, so the pages are drawn the way
            // the PrintPage handler draws them, on a bitmap.
            DataGridView dgv = Grid(120);
            PrintDocument doc = new PrintDocument();
            doc.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
            // The list is titled "File list" in bold 14-point Tahoma, drawn in black.
            DataGridViewPrinter printer = new DataGridViewPrinter(dgv, doc, false, true, "File list", new Font("Tahoma", 14, FontStyle.Bold), Color.Black, true);
            // A second run has to give the same result, so after the last page the printer must
            // start again from the first row and not report that it is already done.
            for (int run = 0; run < 2; run++)
                {
                int pages = 0;
                bool more = true;
                Bitmap page = null;
                // The 20-page cap stops the loop if DrawDataGridView never returns false; a capped
                // run then fails the InRange check.
                while (more && pages < 20)
                    {
                    page = new Bitmap(850, 1100);
                    using (Graphics g = Graphics.FromImage(page))
                        {
                        g.Clear(Color.White);
                        // A true return means more rows are left for another page; each page gets
                        // a fresh white 850×1100 bitmap.
                        more = printer.DrawDataGridView(g);
                        }
                    pages++;
                    }
                Assert.InRange(pages, 2, 19);
                // Counts non-white pixels in the top-left 300×60 area of the last page; more than
                // 100 means that page still has something drawn at its top.
                int inked = 0;
                for (int x = 0; x < 300; x++)
                    for (int y = 0; y < 60; y++)
                        if (page.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) inked++;
                Assert.True(inked > 100);
                }
            }

        [Fact]
        public void ExcelReportHoldsTheVisibleTextColumnsOfTheSelectedRows()
            {
            DataGridView dgv = Grid(2);
            // The grid sits on a form, which is disposed at the end.
            Form host = Host(dgv);
            // Detached copies, as the ExportListToExcel menu hands them over.
            List<DataGridViewColumn> cols = dgv.Columns.Cast<DataGridViewColumn>().Select(c => (DataGridViewColumn)c.Clone()).ToList();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in dgv.Rows)
                {
                DataGridViewRow copy = (DataGridViewRow)row.Clone();
                // The cell values are copied onto each clone explicitly, so the worker reads the
                // grid's values from rows detached from the grid.
                for (int i = 0; i < row.Cells.Count; i++) copy.Cells[i].Value = row.Cells[i].Value;
                rows.Add(copy);
                }
            FrmBackWorker worker = new FrmBackWorker();
            worker.Show();
            // "Drawings" becomes the sheet name, as GetSheet below relies on.
            worker.DoRunnerGrid(cols, rows, new List<BwFileHelper>(), "", "", "Drawings", "P-1001\\Drawings", false);
            // The report is written in the background; reportFile stays "" until the worker has
            // saved it.
            Pump(() => Get<string>(worker, "reportFile") != "", 60);
            string report = Get<string>(worker, "reportFile");
            IWorkbook wb;
            using (FileStream fs = File.OpenRead(report)) wb = new XSSFWorkbook(fs);
            ISheet sheet = wb.GetSheet("Drawings");
            Assert.Equal("File name", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("Title", sheet.GetRow(0).GetCell(1).StringCellValue);
            // The image column and the hidden LocalStatus column are left out, so File name lands
            // in column A, Title in B, and C is empty.
            Assert.Null(sheet.GetRow(0).GetCell(2));
            // Row 0 is the header and row 1 holds F-0, so the second grid row is on sheet row 2.
            Assert.Equal("F-1.pdf", sheet.GetRow(2).GetCell(0).StringCellValue);
            Assert.Equal("Title 1", sheet.GetRow(2).GetCell(1).StringCellValue);
            worker.Dispose();
            host.Dispose();
            File.Delete(report);
            }

        [Fact]
        public void NewDocumentAsksTheNameFromTheTemplate()
            {
            string template = Path.Combine(Path.GetTempPath(), "Offer template.docx");
            File.WriteAllText(template, "template");
            NewDocFrm frm = new NewDocFrm("New Document", "Template Name:", "Filename:", true, new FileInfo(template), Path.GetTempPath());
            frm.SetLanguage("New Document", new ArrayList());
            frm.Show();
            // The name box starts with the template's file name without its extension.
            Assert.Equal("Offer template", Get<TextBox>(frm, "txtName").Text);
            Get<TextBox>(frm, "txtName").Text = "bad/name";
            Get<Button>(frm, "btnOk").PerformClick();
            // A name with a slash is refused and NewName stays empty.
            Assert.Equal("", frm.NewName);
            Get<TextBox>(frm, "txtName").Text = "Offer 12";
            Get<CheckBox>(frm, "chkOpen").Checked = true;
            Get<Button>(frm, "btnOk").PerformClick();
            Assert.Equal("Offer 12", frm.NewName);
            // The checked chkOpen box is carried into _checkOpenInStandard when OK is accepted.
            Assert.True(frm._checkOpenInStandard);
            frm.Dispose();
            File.Delete(template);
            }

        [Fact]
        public void ProjectTemplatesAreListedFromTheTemplatesFolder()
            {
            // No WinForms SynchronizationContext for the service calls (UiHelp.NoWinFormsContext).
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // The service endpoint is read from the Services key's Controller value under
            // Keep.Common.
            ValneTixBLL.EndPoint = (string)Registry.CurrentUser.OpenSubKey(Keep.Common + "Services").GetValue("Controller");
            ValneTixBLL bll = new ValneTixBLL(ValneTixBLL.EndPoint);
            string status = "";
            Assert.True(bll.Login("demo", "demo", ref status));
            // A templates folder of its own (the project's is the one named "_Templates" under the top folder).
            DirVW templates = bll.MakeFileDirectory("P-1001", new DirVW { title = "_Templates" + Guid.NewGuid().ToString("N").Substring(0, 8), parentHierarchyNode = bll.GetTopDirectory("P-1001").id });
            bll.SaveFiles("P-1001", new[] { new FileVW { name = "Letter.docx", type = ".docx", dataHandler = new byte[] { 1, 2, 3 } } }, templates.id);
            // The session is closed before the form logs in again with the same credentials.
            bll.Logout();
            FrmDocTemplates frm = new FrmDocTemplates();
            frm.InitTemplates("demo", "demo", "P-1001", "Demo project", templates.id, "Demo project\\Letters", Path.GetTempPath());
            frm.Show();
            ListView list = Get<ListView>(frm, "lvTemplates");
            ListViewItem letter = list.Items.Cast<ListViewItem>().Single();
            Assert.Equal("Letter.docx", letter.Text);
            // -1 means no template has been chosen yet.
            Assert.Equal(-1, frm._selectedFileId);
            letter.Selected = true;
            Get<Button>(frm, "btnOk").PerformClick();
            // The chosen id comes from the FileVW kept in the list item's Tag.
            Assert.Equal(((FileVW)letter.Tag).id, frm._selectedFileId);
            Assert.Equal(templates.id, frm._selectedFolderId);
            Assert.Equal("Letter.docx", frm._selectedFileName);
            frm.Dispose();
            }

        [Fact]
        public void UploadChoiceOffersAllSelectedOrPlaceOnly()
            {
            FrmUploadChoice choice = new FrmUploadChoice();
            // The third argument is true for an upload, which shows the place-only button; the
            // download below passes false and hides it.
            choice.SetLanguage("Files To Upload", new ArrayList(), true, true);
            choice.SetButtonState(0, 5, 2, "Demo project\\Drawings");
            choice.Show();
            // With 0 as the first argument, the button for the selected files is disabled.
            Assert.False(Get<Button>(choice, "btnSelected").Enabled);
            Assert.True(Get<Button>(choice, "btnPlaceOnly").Visible);
            // SelectedCmdIndex stays 0 until a button is pressed; btnAll gives 1 and btnSelected
            // gives 2.
            Assert.Equal(0, choice.SelectedCmdIndex);
            Get<CheckBox>(choice, "chkIncludeNewFiles").Checked = false;
            Get<Button>(choice, "btnAll").PerformClick();
            Assert.Equal(1, choice.SelectedCmdIndex);
            // Unchecking chkIncludeNewFiles before the click clears IncludeNewFiles.
            Assert.False(choice.IncludeNewFiles);
            choice.Dispose();
            // A download has no place-only choice.
            FrmUploadChoice download = new FrmUploadChoice();
            download.SetLanguage("Files To Download", new ArrayList(), false, true);
            download.SetButtonState(2, 5, 0, "Demo project\\Drawings");
            download.Show();
            Assert.False(Get<Button>(download, "btnPlaceOnly").Visible);
            Get<Button>(download, "btnSelected").PerformClick();
            Assert.Equal(2, download.SelectedCmdIndex);
            download.Dispose();
            }

        [Fact]
        public void SelectionOfFilesToUploadKeepsTheCheckedFiles()
            {
            List<BwFileHelper> files = new List<BwFileHelper>();
            foreach (string name in new[] { "a.pdf", "b.dwg", "c.docx" })
                {
                BwFileHelper f = new BwFileHelper();
                f.fileName = name;
                f.localfilepath = Path.GetTempPath();
                files.Add(f);
                }
            FrmSelectFilesToUpload frm = new FrmSelectFilesToUpload();
            frm.SetLanguage("Files To Upload", new ArrayList());
            // The folder name passed here shows as the third column of every file row.
            frm.SetFilesInGrid(files, new ProjectNodeTag { ProjectNumber = "P-1001", Name = "Demo project" }, "Drawings", 1, true);
            frm.Show();
            ListView list = Get<ListView>(frm, "lvFiles");
            Assert.Equal("Drawings", list.Items[0].SubItems[2].Text);
            list.Items[1].Checked = false;
            Get<Button>(frm, "btnUpload").PerformClick();
            // The unchecked b.dwg is dropped and the others keep their order.
            Assert.Equal(new[] { "a.pdf", "c.docx" }, frm.FilesToUpload.Select(f => f.fileName).ToArray());
            // FilesToUpload is a new list, so the caller's list is left unchanged.
            Assert.NotSame(files, frm.FilesToUpload);
            frm.Dispose();
            }
        }

    /// <summary>
    /// The same jobs through the BwFiles control, as 005 and 006 host it, against the document-server stand-in: a
    /// fresh online folder under P-1001 with three files, listed in the grid.
    /// </summary>
    [Collection("Bw_Common")]
    public class ExcelAndExportGridTests : IDisposable
        {
        /// <summary>
        /// The unique temp folder holds the local root, the uploaded source files and the exported
        /// text file, and Dispose deletes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "BwExport" + Guid.NewGuid().ToString("N"));
        readonly string root;
        /// <summary>
        /// Each saved registry value or setup file is restored when its Keep is disposed in
        /// Dispose.
        /// </summary>
        readonly List<IDisposable> kept = new List<IDisposable>();
        readonly ValneTixBLL bw;
        readonly DirVW t;
        readonly BwFiles ctl;
        readonly Form host;

        /// <summary>
        /// The order matters: settings are saved before Demo.Start changes them, and the sync
        /// filter file is deleted after the start so no filter hides the listed files. The online
        /// folder and a local folder of the same title are created before three files are uploaded.
        /// Then the control is set up and the folder is listed.
        /// </summary>
        public ExcelAndExportGridTests()
            {
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            foreach (string[] v in new[] { new[] { "Files", "ShowExtendedFiledata" }, new[] { "Filter", "Enabled" }, new[] { "Filter", "Hide" }, new[] { "Login", "UseNorwegianServer" } })
                kept.Add(new Keep(Keep.Common + v[0], v[1]));
            // The pairing setup file name has a space before ".Txt", matching the name the import
            // writes for Pn.
            foreach (string f in new[] { "SyncFilesFilter.Txt", "Bw_ExcelPair-" + Pn + " .Txt" })
                kept.Add(new Keep(Setup + f));
            root = Path.Combine(dir, "root");
            bw = Demo.Start(dir, root, kept);
            File.Delete(Setup + "SyncFilesFilter.Txt");
            t = bw.MakeFileDirectory(Pn, new DirVW { title = "X" + Guid.NewGuid().ToString("N").Substring(0, 10), parentHierarchyNode = bw.GetTopDirectory(Pn).id });
            // The local folder has the same name as the online one, so the node maps to it; the
            // new-document test writes its copy there.
            Directory.CreateDirectory(Path.Combine(root, t.title));
            foreach (string name in new[] { "remote.txt", "same.txt", "changed.txt" })
                {
                File.WriteAllText(Path.Combine(dir, name), name);
                Upload(Path.Combine(dir, name));
                }

            ctl = new BwFiles();
            ctl.SetLanguage(new ArrayList());
            ctl.UserName = User;
            ctl.Password = Pw;
            host = Host(ctl);
            host.ClientSize = ctl.Size = new Size(900, 400);
            // GetTemplate picks a template from the configuration file for Pn, and the grid is
            // built from it under the BW_Templates folder.
            ctl.SetupGrid(dir + "\\BW_Templates\\" + ctl.GetTemplate(dir + "\\BW_Templates\\Bw-Templates-Configuration.Xml", Pn), root, Pn);
            List();
            }

        void List()
            {
            // Lists the test folder as a project node through Demo.ListBehindTheCheck; call it
            // again after uploading to see new files.
            Demo.ListBehindTheCheck(ctl, new ProjectNodeTag { Id = t.id, Name = PName, ProjectNumber = Pn, Title = t.title }, t.title, t.title, PName + "\\" + t.title);
            }

        /// <summary>
        /// The host is disposed first and the session logged out before the saved settings are
        /// restored and the temp folder is deleted with everything in it.
        /// </summary>
        public void Dispose()
            {
            host.Dispose();
            bw.Logout();
            foreach (IDisposable k in kept)
                k.Dispose();
            Directory.Delete(dir, true);
            }

        void Upload(string file) { Demo.Upload(file, t.id); }

        DataGridView Grid { get { return Get<DataGridView>(ctl, "dataGridView1"); } }

        /// <summary>
        /// Single throws if the name is missing from the grid or appears twice.
        /// </summary>
        DataGridViewRow Row(string name) { return Grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Name"].Value == name); }

        /// <summary>
        /// Asks the server for the folder's files on every call, so it sees the latest ids and
        /// state.
        /// </summary>
        FileVW Online(string name) { string m = ""; return bw.GetFilesFromDirectory(Pn, t.id, false, ref m).Single(f => f.name == name); }

        void Select(params string[] names)
            {
            // Clears any earlier selection, so only the named rows are selected.
            Grid.ClearSelection();
            foreach (string n in names)
                Row(n).Selected = true;
            }

        void Menu(string tag, string file = "")
            {
            // Sends a left mouse-up from a menu item whose Tag carries the command and an optional
            // file, as a click in the grid's context menu would.
            Call(ctl, "Menuitem_MouseUp", new ToolStripMenuItem { Tag = new MenuBinderCls(tag, file) }, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }

        [Fact]
        public void ImportsPropertiesFromExcelIntoTheSelectedFiles()
            {
            // Names are paired without case and, with CompareFileExt off, without extension; a name on two
            // rows (same) is not paired at all.
            string file = ExcelAndExportTests.Book(".xlsx", new[]
                {
                new object[] { "Drawing list" },
                new object[] { "File", "Doc no", "Title" },
                new object[] { "REMOTE", "D-1", "Remote title" },
                new object[] { "same", "D-2", "x" },
                new object[] { "Same", "D-3", "y" },
                new object[] { "other", "D-9", "z" },
                });
            // Maps Excel column File to Name, Doc no to docNo and Title to ref; FileNameId names
            // the column used for pairing.
            FrmExcelDoPair.WriteExcelSetup(Pn, new List<string> { "ExcelFile=" + file, "FileNameId=File", "CompareFileExt=False",
                "Fields=File|File name|Name", "Fields=Doc no|Document number|docNo", "Fields=Title|Title|ref" });
            Select("remote.txt", "same.txt", "changed.txt");
            List<string> doubles = new List<string>();
            // boxes collects the text of message boxes, and each OnShown presses OK on the named
            // dialog as it appears.
            using (OnShown boxes = OnShown.MessageBoxes())
            using (new OnShown("FrmExcelDoPair", f => Call(f, "btnOk_Click", f, EventArgs.Empty)))
            using (new OnShown("FrmExcelDoubleValues", f =>
                {
                // Records each double as "name=count"; the name comes back upper-cased, as
                // "SAME=2".
                doubles.AddRange(Get<ListView>(f, "lvDoubles").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text));
                Get<Button>(f, "btnOk").PerformClick();
                }))
            using (new OnShown("FrmExcelCompare", f => Call(f, "btnOk_Click", f, EventArgs.Empty)))
                {
                Menu("MenuImportPropertiesFromExcel");
                // Only remote.txt is updated: REMOTE pairs with it, same.txt is a double,
                // changed.txt has no row, and "other" matches no file.
                Assert.Equal("<1> of <3> files succesfully updated with new metadata.", boxes.Messages.Single());
                }
            Assert.Equal(new[] { "SAME=2" }, doubles);
            MetadataVW meta = bw.GetMetaData(Pn, Online("remote.txt").id);
            Assert.Equal("D-1", meta.docNo);
            Assert.Equal("Remote title", meta.@ref);
            // The grid row is refreshed too, not only the server's metadata.
            Assert.Equal("D-1", Row("remote.txt").Cells["docNo"].Value);
            Assert.True(string.IsNullOrEmpty(bw.GetMetaData(Pn, Online("same.txt").id).docNo));
            File.Delete(file);
            }

        [Fact]
        public void ExportsTheSelectedRowsToTheClipboardAndTheListToATextFile()
            {
            Select("same.txt");
            Menu("SendListToClipboard");
            // The clipboard text is a header line plus one tab-separated line for each selected
            // row.
            string[] lines = Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(2, lines.Length);
            Assert.Contains("File name", lines[0].Split('\t'));
            Assert.Contains("same.txt", lines[1].Split('\t'));
            string text = Path.Combine(dir, "list.txt");
            // With null as the second argument, the whole grid is written, whatever the selection:
            // a header plus three file lines.
            Call(ctl, "ExportGridData", Grid, null, text);
            lines = File.ReadAllLines(text);
            Assert.Equal(4, lines.Length);
            // The Name column's grid index also finds the name in each text line, so the columns
            // are written in grid order.
            Assert.Equal(new[] { "changed.txt", "remote.txt", "same.txt" }, lines.Skip(1).Select(l => l.Split('\t')[Grid.Columns["Name"].Index]).OrderBy(n => n));
            }

        [Fact]
        public void ReportsTheSelectedRowsToExcelWithTheirPreviews()
            {
            // A JPEG is its own preview on the document server.
            string jpg = Path.Combine(dir, "photo.jpg");
            using (Bitmap b = new Bitmap(40, 30))
                {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
                b.Save(jpg, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            Upload(jpg);
            // Listing again brings the new JPEG into the grid before it is selected.
            List();
            Select("photo.jpg", "same.txt");
            // The question asked before the export is answered Yes.
            using (OnShown.Yes())
                Menu("ExportListToExcel");
            // The export opens its own worker form, which is found among the open forms.
            FrmBackWorker worker = Application.OpenForms.OfType<FrmBackWorker>().Single();
            Pump(() => Get<string>(worker, "reportFile") != "", 60);
            string report = Get<string>(worker, "reportFile");
            IWorkbook wb;
            using (FileStream fs = File.OpenRead(report)) wb = new XSSFWorkbook(fs);
            ISheet sheet = wb.GetSheet(t.title);
            IRow head = sheet.GetRow(0);
            // Here the first column keeps its place with no header and holds the previews, so File
            // name is in column B.
            Assert.Null(head.GetCell(0));
            Assert.Equal("File name", head.GetCell(1).StringCellValue);
            // Row order in the sheet is not fixed, so both names are compared sorted.
            Assert.Equal(new[] { "photo.jpg", "same.txt" }, new[] { sheet.GetRow(1), sheet.GetRow(2) }.Select(r => r.GetCell(1).StringCellValue).OrderBy(n => n));
            // Only the JPEG has a preview, so the workbook holds one picture.
            Assert.Equal(1, wb.GetAllPictures().Count);
            worker.Dispose();
            File.Delete(report);
            }

        [Fact]
        public void CopiesViewerLinksOfTheSelectedFiles()
            {
            // The server choice is set before the links are built; Keep puts the old value back
            // afterwards.
            RegistryHelper.SaveSetting2(Keep.Common, "Login", "UseNorwegianServer", "False");
            Select("remote.txt", "changed.txt");
            Menu("CopyListAsHyperlinkToClipboard");
            string[] links = Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.None);
            // Each line ends in the file's id with the module and version parameters; the order is
            // not fixed, so both sides are sorted.
            Assert.Equal(new[] { Online("changed.txt").id, Online("remote.txt").id }.Select(id => "fid=" + id + "&modul=workspace&v=1").OrderBy(s => s),
                links.Select(l => l.Substring(l.IndexOf("fid="))).OrderBy(s => s));
            Assert.All(links, l => Assert.Contains("cmd=view.download.extern&action=view", l));
            }

        [Fact]
        public void MakesANewDocumentFromALocalTemplate()
            {
            string template = Path.Combine(dir, "Offer.docx");
            File.WriteAllText(template, "offer template");
            // The name dialog gets "Offer 7" and OK.
            using (new OnShown("NewDocFrm", f =>
                {
                Get<TextBox>(f, "txtName").Text = "Offer 7";
                Get<Button>(f, "btnOk").PerformClick();
                }))
                Menu("Template", template);
            // The copy goes to the node's local folder under the name given, with the template's extension.
            Assert.Equal("offer template", File.ReadAllText(Path.Combine(root, t.title, "Offer 7.docx")));
            // The copy is the only file in the node's local folder.
            Assert.Equal(new[] { "Offer 7.docx" }, Directory.GetFiles(Path.Combine(root, t.title)).Select(Path.GetFileName));
            }
        }
    }
