using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Bw_Common;
using BwFilesCtrl;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using Xunit;
using static Tests.Demo;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>
    /// The jobs of 004's BwFiles, hosted on a Form as 005 and 006 host it, against the stand-ins of stubs/start.sh
    /// (document server, project service). Each test gets a fresh online folder T under the top folder of P-1001
    /// with three files, and a local project folder whose T holds a copy of one, a changed copy of another and a
    /// file of its own.
    /// </summary>
    [Collection("Bw_Common")]
    public class BwFilesTests : IDisposable
        {
        const string Common = Keep.Common;
        readonly string dir = Path.Combine(Path.GetTempPath(), "BwFiles" + Guid.NewGuid().ToString("N"));
        readonly string root, local;
        readonly List<IDisposable> kept = new List<IDisposable>();
        readonly ValneTixBLL bw;
        readonly DirVW t;
        readonly ProjectNodeTag node;
        readonly BwFiles ctl;
        readonly Form host;
        readonly List<BwFiles.UpDownArgs> done = new List<BwFiles.UpDownArgs>();
        readonly SynchronizationContext context;

        public BwFilesTests()
            {
            SynchronizationContext.SetSynchronizationContext(null);
            foreach (string[] v in new[] { new[] { "Files", "ShowOpenFilesWindow" }, new[] { "Files", "ActiveViewerType" }, new[] { "Files", "ShowExtendedFiledata" },
                new[] { "Filter", "Enabled" }, new[] { "Filter", "Hide" }, new[] { "Login", "UseNorwegianServer" } })
                kept.Add(new Keep(Common + v[0], v[1]));
            foreach (string f in new[] { "SyncFilesFilter.Txt", Pn + "-MonitorFiles.Txt" })
                kept.Add(new Keep(Setup + f));
            root = Path.Combine(dir, "root");
            bw = Demo.Start(dir, root, kept);
            RegistryHelper.SaveSetting2(Common, "Files", "ShowOpenFilesWindow", "False");
            File.Delete(Setup + "SyncFilesFilter.Txt");
            t = bw.MakeFileDirectory(Pn, new DirVW { title = "T" + Guid.NewGuid().ToString("N").Substring(0, 10), parentHierarchyNode = bw.GetTopDirectory(Pn).id });
            node = new ProjectNodeTag { Id = t.id, Name = PName, ProjectNumber = Pn, Title = t.title };
            local = Path.Combine(root, t.title);
            Directory.CreateDirectory(local);
            Upload(Write(dir, "same.txt", "the same"));
            Upload(Write(dir, "remote.txt", "only online"));
            Upload(Write(dir, "changed.txt", "version one"));
            File.Copy(Path.Combine(dir, "same.txt"), Path.Combine(local, "same.txt"));
            File.SetLastWriteTime(Write(local, "changed.txt", "version two, longer"), DateTime.Now.AddHours(1));
            Write(local, "local.txt", "only here");

            ctl = new BwFiles();
            ctl.UpDownDone += (s, e) => done.Add(e);
            ctl.SetLanguage(new ArrayList());
            ctl.UserName = User;
            ctl.Password = Pw;
            host = Host(ctl);
            host.ClientSize = ctl.Size = new Size(900, 400);
            context = new WorkersOnUi(host);
            SynchronizationContext.SetSynchronizationContext(context);
            ctl.SetupGrid(dir + "\\BW_Templates\\" + ctl.GetTemplate(dir + "\\BW_Templates\\Bw-Templates-Configuration.Xml", Pn), root, Pn);
            }

        public void Dispose()
            {
            SynchronizationContext.SetSynchronizationContext(null);
            host.Dispose();
            // The dialogs the jobs leave undisposed are finalized here, while nothing paints: finalized during the
            // next test, Mono's libgdiplus has aborted the test host with a double free in GdipDeleteRegion.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            bw.Logout();
            foreach (IDisposable k in kept)
                k.Dispose();
            Directory.Delete(dir, true);
            }

        static string Write(string folder, string name, string text)
            {
            File.WriteAllText(Path.Combine(folder, name), text);
            return Path.Combine(folder, name);
            }

        void Upload(string file) { Demo.Upload(file, t.id); }

        string[] Online() { return bw.GetFilesFromDirectory(Pn, t.id, false, ref Unused).Select(f => f.name).OrderBy(s => s).ToArray(); }
        static string Unused = "";

        DataGridView Grid { get { return Get<DataGridView>(ctl, "dataGridView1"); } }

        static void Set(object o, string name, object value)
            {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
            }

        /// <summary>Puts the test's context back on the thread (xunit wraps the test method in one of its own).</summary>
        void UiThread() { SynchronizationContext.SetSynchronizationContext(context); }

        /// <summary>GetFilesFromBW for T from its licence check on (BwFiles.cs:481-564), as 005 calls it for a folder node.</summary>
        void ListT()
            {
            UiThread();
            Demo.ListBehindTheCheck(ctl, node, t.title, t.title, PName + "\\" + t.title);
            }

        Dictionary<string, string> Statuses()
            {
            return Grid.Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells["Name"].Value, r => (string)r.Cells[1].Value);
            }

        DataGridViewRow Row(string name) { return Grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Name"].Value == name); }

        /// <summary>Selects the rows; the grid's first shown cell is set as Windows keeps it (Mono leaves it unset).</summary>
        void Select(params string[] names)
            {
            Grid.FirstDisplayedCell = Grid[0, 0];
            Grid.ClearSelection();
            foreach (string n in names)
                Row(n).Selected = true;
            }

        /// <summary>Clicks the context-menu item of that tag, as BwFilesCtrl.Menus.cs builds it.</summary>
        void Menu(string tag, string file = "")
            {
            var item = new ToolStripMenuItem { Tag = new MenuBinderCls(tag, file) };
            Call(ctl, "Menuitem_MouseUp", item, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }

        [Fact]
        public void SetsUpTheGridFromTheProjectTemplate()
            {
            UiThread();
            Assert.Equal(new[] { "LocalImage", "LocalStatus", "DbId", "PC-FileIcon", "Name", "Version", "Mdate", "Size", "Type", "docNo", "ref", "completionRate", "UploadedBy", "note" },
                Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName));
            Assert.Equal(new[] { "Status", "Icon", "File name", "Version", "Modified", "Size (KB)", "Type", "Document number", "Title", "Status", "Uploaded by" },
                Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
            Assert.True(Grid.Columns["Name"].ReadOnly);
            Assert.True(Grid.Columns["completionRate"].ReadOnly);
            Assert.False(Grid.Columns["docNo"].ReadOnly);
            Assert.Equal(typeof(DateTime), Grid.Columns["Mdate"].ValueType);
            var status = Get<List<BwDbFields>>(ctl, "dBfields").Single(f => f.FieldId == "completionRate");
            Assert.Equal(new[] { "0=Draft", "50=For review", "100=Approved" }, status.Dbfields.Select(l => l.FieldId + "=" + l.FieldValue));

            // The second project has a template of its own; the host adds the online folder at 5 for the xref and
            // shared-file dialogs.
            ctl.SetupGrid("", root, "P-1002");
            ctl.AddColumn(new BwDbFields("Valnetix Folder", "Bw_Folder", "String", true, "AllCells", new List<BwDbLookupFields>()), 5);
            Assert.Equal(new[] { "LocalImage", "LocalStatus", "DbId", "PC-FileIcon", "Name", "Bw_Folder", "Version", "Mdate", "Size", "meta1", "revName" },
                Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName));
            }

        [Fact]
        public void ListsAFolderBehindTheLicenceCheck()
            {
            // The host's call stops at the licence check (BwFiles.cs:477): nothing is listed.
            ctl.GetFilesFromBW(User, Pw, node, t.title, t.title, PName + "\\" + t.title, null);
            Assert.Equal(0, Grid.Rows.Count);

            var progress = new List<string>();
            ctl.ProgressDone += (s, e) => progress.Add(e.status);
            ListT();
            Assert.Equal(new Dictionary<string, string> { { "same.txt", "Equal" }, { "remote.txt", "Valnetix" }, { "changed.txt", "Local Newest" }, { "local.txt", "Local" } }, Statuses());
            Assert.Equal("demo", Row("remote.txt").Cells["UploadedBy"].Value);
            Assert.Equal("Draft", Row("remote.txt").Cells["completionRate"].Value);
            Assert.Equal("Not Shared", Row("local.txt").Cells["completionRate"].Value);
            Assert.Equal("Done", progress.Last());
            BwFileHelper own = ctl.GetLoadedFileById((int)Row("local.txt").Cells[2].Value);
            Assert.Equal(-1, own.fileid);
            Assert.Equal(t.id, own.folderid);
            }

        [Fact]
        public void TracksTheLocalFolder()
            {
            // Under Mono the watchers, given the folder as SetupGrid joins it (ending in '\'), report nothing, and a
            // new or changed file's folder (Path.GetDirectoryName, with '/') never equals the joined one
            // (BwFiles.StatusAndExport.cs:329): the events go to the handlers as the watchers raise them on Windows, and a
            // folder event's full status refresh covers the changed file.
            ListT();
            Grid.FirstDisplayedCell = Grid[0, 0];
            File.Delete(Path.Combine(local, "local.txt"));
            Call(ctl, "fileSystemWatcher1_Deleted", Get<FileSystemWatcher>(ctl, "fileSystemWatcher1"), new FileSystemEventArgs(WatcherChangeTypes.Deleted, root + "\\", t.title + "\\local.txt"));
            Pump(() => !Statuses().ContainsKey("local.txt"), 60);
            Assert.False(Statuses().ContainsKey("local.txt"));
            File.Copy(Path.Combine(dir, "changed.txt"), Path.Combine(local, "changed.txt"), true);
            Directory.CreateDirectory(Path.Combine(local, "sub"));
            Call(ctl, "folderSystemWatcher_Created", Get<FileSystemWatcher>(ctl, "folderSystemWatcher"), new FileSystemEventArgs(WatcherChangeTypes.Created, root + "\\", t.title + "\\sub"));
            Pump(() => Statuses()["changed.txt"] == "Equal", 60);
            Assert.Equal("Equal", Statuses()["changed.txt"]);
            Assert.Equal(new[] { "changed.txt", "remote.txt", "same.txt" }, Statuses().Keys.OrderBy(n => n));
            }

        [Fact]
        public void DownloadsTheSelectedFiles()
            {
            ListT();
            Select("remote.txt", "local.txt");
            using (OnShown boxes = OnShown.MessageBoxes())
            using (new OnShown("FrmUploadChoice", f => Call(f, "Choose", 2)))
            using (new OnShown("FrmSyncToQuest", f => Call(f, "Finish", 1)))
                {
                Menu("Download");
                Pump(() => done.Count > 0, 60);
                Assert.Equal(new[] { "<1> local file(s )skipped." }, boxes.Messages);
                }
            Assert.Equal("DownLoadDone", done.Single().reason);
            Assert.Equal("only online", File.ReadAllText(Path.Combine(local, "remote.txt")));
            ctl.RefreshStatusInGrid(false);
            Assert.Equal("Equal", Statuses()["remote.txt"]);
            Assert.False(Get<bool>(ctl, "InternalFunctionActive"));
            }

        /// <summary>
        /// The metadata dialog an upload ends in: the files it was filled with, then OK. (Mono rebinds a grid that
        /// was filled before its window existed when the dialog opens, so the loaded files are read, not the rows.)
        /// </summary>
        OnShown SharedFiles(List<string> listed)
            {
            return new OnShown("EditMetaSharedFiles", f =>
                {
                listed.AddRange(Get<Dictionary<int, BwFileHelper>>(Get<BwFiles>(f, "bwFiles1"), "BwLoadedFilesDict").Values.Select(h => h.fileName));
                Call(f, "btnOK_Click", null, EventArgs.Empty);
                });
            }

        [Fact]
        public void UploadsFromTheMenuAndEndsInTheMetadataDialog()
            {
            // One file: under Mono the dialog's grid binds only when its window is made, so a second file added
            // before that reuses the first one's key (AddFile, BwFiles.cs:826).
            ListT();
            Select("local.txt", "same.txt");
            var listed = new List<string>();
            using (SharedFiles(listed))
            using (new OnShown("FrmUploadChoice", f => Call(f, "Choose", 2)))
            using (new OnShown("FrmSelectFilesToUpload", f => Get<Button>(f, "btnUpload").PerformClick()))
                {
                Menu("Upload");
                Pump(() => done.Any(e => e.reason == "UploadDone"), 60);
                }
            Assert.Equal(new[] { "changed.txt", "local.txt", "remote.txt", "same.txt" }, Online());
            Assert.Equal(new[] { "local.txt" }, listed);
            Assert.Equal(new[] { Path.Combine(local, "local.txt") }, done.Single(e => e.reason == "UploadDone").files.Cast<string>().Select(f => Path.GetFullPath(f)));
            Assert.False(Get<bool>(ctl, "InternalFunctionActive"));

            // A file newer online is not sent over.
            Upload(Write(dir, "stale.txt", "newer online"));
            File.SetLastWriteTime(Write(local, "stale.txt", "older here"), DateTime.Now.AddHours(-1));
            ListT();
            Assert.Equal("Valnetix Newest", Statuses()["stale.txt"]);
            Select("stale.txt");
            using (SharedFiles(listed))
            using (new OnShown("FrmUploadChoice", f => Call(f, "Choose", 2)))
            using (new OnShown("FrmSelectFilesToUpload", f => Get<Button>(f, "btnUpload").PerformClick()))
                {
                Menu("Upload");
                Pump(() => done.Count(e => e.reason == "UploadDone") > 1, 10);
                }
            Assert.Equal(1, bw.GetFilesFromDirectory(Pn, t.id, false, ref Unused).Single(f => f.name == "stale.txt").version);
            }

        [Fact]
        public void UploadsADrop()
            {
            ListT();
            string outside = Write(dir, "dropped.txt", "from outside");
            var listed = new List<string>();
            using (OnShown.Yes())
            using (SharedFiles(listed))
                {
                var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { outside }), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy);
                Call(ctl, "dataGridView1_DragDrop", Grid, e);
                Pump(() => done.Any(x => x.reason == "UploadDone"), 60);
                }
            Assert.Equal("UploadStarted", done.First().reason);
            Assert.Contains("dropped.txt", Online());
            Assert.Equal(new[] { "dropped.txt" }, listed);
            }

        [Fact]
        public void UploadsAPaste()
            {
            ListT();
            string outside = Write(dir, "pasted.txt", "from the clipboard");
            var listed = new List<string>();
            Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, new[] { outside }), true);
            using (SharedFiles(listed))
            using (new OnShown("FrmSelectFilesToUpload", f => Get<Button>(f, "btnUpload").PerformClick()))
                {
                Call(ctl, "dataGridView1_KeyDown", Grid, new KeyEventArgs(Keys.Control | Keys.V));
                Pump(() => done.Any(x => x.reason == "UploadDone"), 60);
                }
            Assert.Contains("pasted.txt", Online());
            Assert.Equal(new[] { "pasted.txt" }, listed);

            // An upload that sends nothing leaves the watcher's refreshes on (BwFiles.StatusAndExport.cs:683).
            Set(ctl, "InternalFunctionActive", true);
            Call(ctl, "Fl_Completed", null, new FrmFileUpDownBackWorker.CompletedArgs("UploadDone", new List<BwFileHelper>(), "OK"));
            Assert.False(Get<bool>(ctl, "InternalFunctionActive"));
            }

        [Fact]
        public void OpensAndViewsFiles()
            {
            ListT();
            int clicks = 0;
            ctl.DoubleClick += delegate { clicks++; };
            Select("remote.txt");
            Call(ctl, "dataGridView1_CellDoubleClick", Grid, new DataGridViewCellEventArgs(6, Row("remote.txt").Index));
            Assert.Equal(1, clicks);

            // A double-click on the first columns opens: an online-only file is downloaded into the node's folder first.
            using (OnShown.MessageBoxes())
                {
                Call(ctl, "dataGridView1_CellDoubleClick", Grid, new DataGridViewCellEventArgs(1, Row("remote.txt").Index));
                Pump(() => done.Count > 0, 60);
                }
            Assert.Equal("DownLoadDone", done.Single().reason);
            Assert.Equal("only online", File.ReadAllText(Path.Combine(local, "remote.txt")));

            // The web viewer takes online files only; with the viewer choice cancelled nothing is opened.
            RegistryHelper.SaveSetting2(Common, "Files", "ActiveViewerType", "0");
            Select("local.txt");
            using (OnShown boxes = OnShown.MessageBoxes())
                {
                Menu("ViewFile");
                Assert.Equal(new[] { "This is a locale file and can not be shown on the web.\nUse a locale program to open the file or upload it to the web." }, boxes.Messages);
                }
            Select("remote.txt");
            int viewers = 0;
            using (new OnShown("FrmSelectViewer", f => { viewers++; f.Hide(); }))
                Menu("ViewFile");
            Assert.Equal(1, viewers);
            }

        [Fact]
        public void ShowsPropertiesDeletesAndRenamesLocalFiles()
            {
            ListT();
            // The local copies of the selection go to the shell's property sheet; Mono has no shell32, which the
            // control reports per file.
            Select("local.txt", "remote.txt");
            using (OnShown boxes = OnShown.MessageBoxes())
                {
                Menu("FileProperties");
                Assert.Contains("shell32", Assert.Single(boxes.Messages));
                }

            Select("local.txt");
            using (new OnShown("NewDocFrm", f => { Get<TextBox>(f, "txtName").Text = "renamed"; Get<Button>(f, "btnOk").PerformClick(); }))
                Menu("RenameLocalFile");
            Assert.True(File.Exists(Path.Combine(local, "renamed.txt")));
            Assert.False(File.Exists(Path.Combine(local, "local.txt")));
            Assert.Equal("Local", Statuses()["renamed.txt"]);

            Select("renamed.txt", "same.txt");
            using (OnShown.Yes())
                Menu("DeleteLocalFiles");
            Assert.False(File.Exists(Path.Combine(local, "renamed.txt")));
            Assert.False(File.Exists(Path.Combine(local, "same.txt")));
            Assert.Equal(new Dictionary<string, string> { { "same.txt", "Valnetix" }, { "remote.txt", "Valnetix" }, { "changed.txt", "Local Newest" } }, Statuses());
            }

        [Fact]
        public void CopiesFilesToTheClipboard()
            {
            ListT();
            Select("local.txt", "remote.txt");
            // Files kept in the downloads folder are used as they are (frmUploadTool.cs:1055).
            File.Delete(new BwMetods().GetLocalFilesCatalog("", "\\Downloads\\Files", true, true) + "\\remote.txt");
            Clipboard.Clear();
            // Under Mono the downloader then copies the file onto itself, as it compares the saved path with one
            // joined with '\\' (frmUploadTool.cs:1226): it shows the sharing violation and the copy is left empty,
            // so only the names are checked here.
            using (OnShown.MessageBoxes())
                {
                Menu("CopyAsTemplate");
                Pump(() => Clipboard.ContainsFileDropList(), 60);
                }
            Assert.Equal(new[] { "local.txt", "remote.txt" }, Clipboard.GetFileDropList().Cast<string>().Select(Path.GetFileName).OrderBy(n => n));
            Assert.False(Get<bool>(ctl, "InternalFunctionActive"));
            }

        [Fact]
        public void ShowsTheReferenceFiles()
            {
            UiThread();
            Upload(Write(dir, "main.dwg", "AC1027 drawing with the reference ref.txt and loop.dwg"));
            Upload(Write(dir, "ref.txt", "referenced"));
            Upload(Write(dir, "loop.dwg", "AC1027 drawing that references main.dwg back"));
            ListT();
            Select("main.dwg");
            var nodes = new List<string>();
            var underLoop = new List<string>();
            using (new OnShown("FrmXrefs", f =>
                {
                // The first activation resolves the references; Xvfb has no window manager to activate the dialog.
                Call(f, "FrmXrefs_Activated", f, EventArgs.Empty);
                TreeView tree = Get<TreeView>(f, "treeView1");
                Pump(() => tree.Nodes.Count > 0 && tree.Nodes[0].Nodes.Count > 0, 60);
                foreach (TreeNode n in tree.Nodes)
                    nodes.AddRange(new[] { n.Text }.Concat(n.Nodes.Cast<TreeNode>().Select(c => c.Text)));
                // The true tree expands each reference again, and ends where the two drawings reference each other.
                Get<CheckBox>(f, "chkTrueTree").Checked = true;
                Call(f, "chkTrueTree_Click", null, EventArgs.Empty);
                underLoop.AddRange(tree.Nodes[0].Nodes.Cast<TreeNode>().Single(c => c.Text.Contains("loop.dwg")).Nodes.Cast<TreeNode>().Select(c => c.Text));
                Call(f, "btnExit_Click", null, EventArgs.Empty);
                }))
                Menu("ShowReferenceFiles");
            Assert.Contains(nodes, n => n.Contains("main.dwg"));
            Assert.Contains(nodes, n => n.Contains("ref.txt"));
            Assert.Contains(underLoop, n => n.Contains("main.dwg"));
            Assert.Empty(done);
            }

        [Fact]
        public void EditsFileInformation()
            {
            ListT();
            Select("remote.txt");
            using (OnShown.Yes())
            using (new OnShown("FrmEditProps", f =>
                {
                ComboBox docNo = f.Controls.OfType<ComboBox>().Single(c => c.Tag is FilePropertyBinder && ((FilePropertyBinder)c.Tag).OwningColumn == "docNo");
                docNo.Text = "D-100";
                Get<Button>(f, "btnOK").PerformClick();
                }))
                Menu("EditFileInformation");
            int id = ctl.GetLoadedFileById((int)Row("remote.txt").Cells[2].Value).fileid;
            Assert.Equal("D-100", bw.GetFile(Pn, id, false).metadata.docNo);
            Assert.Equal("D-100", Row("remote.txt").Cells["docNo"].Value);
            }

        [Fact]
        public void KeepsTheMonitorList()
            {
            File.Delete(Setup + Pn + "-MonitorFiles.Txt");
            ListT();
            Select("remote.txt", "same.txt");
            Menu("AddToMonitorlist");
            Assert.Equal(new[] { "remote.txt", "same.txt" }, CommonCmd.ReadMonitorFiles(Pn).Cast<string>().Select(l => l.Split('\t')[0]).OrderBy(n => n));

            // A monitor view removes a file from the list and from the grid, once the prompt is answered Yes.
            ctl.ActAsMonitor = true;
            Select("remote.txt");
            using (OnShown.MessageBoxes())
                Menu("RemoveFromMonitorlist");
            Assert.Equal(new[] { "remote.txt", "same.txt" }, CommonCmd.ReadMonitorFiles(Pn).Cast<string>().Select(l => l.Split('\t')[0]).OrderBy(n => n));
            using (OnShown.Yes())
                Menu("RemoveFromMonitorlist");
            Assert.Equal(new[] { "same.txt" }, CommonCmd.ReadMonitorFiles(Pn).Cast<string>().Select(l => l.Split('\t')[0]));
            // (Mono drops a grid row without its table row, so which name the grid then shows is not asserted.)
            Assert.Equal(3, Grid.Rows.Count);
            }

        [Fact]
        public void FiltersFileTypesAndSetsTheOptions()
            {
            ctl.ShowFilter = true;
            ListT();
            CommonCmd.WriteSyncFilesFilter(new SortedList { { "same*", "same*" } });
            using (new OnShown("FrmFiletypes", f => Call(f, "btnOK_Click", null, EventArgs.Empty)))
                Call(ctl, "btnFilter_Click", null, EventArgs.Empty);
            Assert.Equal("same*", Get<TextBox>(ctl, "txtFilter").Text);
            Get<CheckBox>(ctl, "chkActiveFilter").Checked = true;
            Assert.Equal(new[] { "same.txt" }, Statuses().Keys);
            Assert.Equal("True", RegistryHelper.GetSetting2(Common, "Filter", "Enabled", ""));
            Get<RadioButton>(ctl, "rdHideFiles").Checked = true;
            Assert.Equal(new[] { "changed.txt", "local.txt", "remote.txt" }, Statuses().Keys.OrderBy(n => n));
            Assert.Equal("True", RegistryHelper.GetSetting2(Common, "Filter", "Hide", ""));
            // The online and the local same.txt are counted.
            Assert.EndsWith("2", Get<Label>(ctl, "lblFilterInfo").Text);

            using (new OnShown("FrmSetupFiles", f =>
                {
                Get<CheckBox>(f, "ChkShowOpenWindow").Checked = true;
                Get<RadioButton>(f, "rdbViewRasterex").Checked = true;
                Call(f, "btnOK_Click", null, EventArgs.Empty);
                }))
                Menu("Properties");
            Assert.Equal("True", RegistryHelper.GetSetting2(Common, "Files", "ShowOpenFilesWindow", ""));
            Assert.Equal("2", RegistryHelper.GetSetting2(Common, "Files", "ActiveViewerType", ""));
            }

        /// <summary>A DWG file's shape as far as its preview goes: the image address at 0x0D, then one bitmap entry.</summary>
        static byte[] Dwg(int width, int height)
            {
            var m = new MemoryStream();
            var w = new BinaryWriter(m);
            w.Write(System.Text.Encoding.ASCII.GetBytes("AC1018"));
            w.Write(new byte[7]);
            w.Write(0x20);
            w.Write(new byte[0x20 - (int)m.Length]);
            w.Write(new byte[16]);
            w.Write(0);
            w.Write((byte)1);
            int start = (int)m.Length + 9, stride = (width * 3 + 3) / 4 * 4;
            w.Write((byte)2);
            w.Write(start);
            w.Write(40 + stride * height);
            w.Write(40);
            w.Write(width);
            w.Write(height);
            w.Write((short)1);
            w.Write((short)24);
            w.Write(new byte[24]);
            w.Write(Enumerable.Repeat((byte)0x80, stride * height).ToArray());
            return m.ToArray();
            }

        [Fact]
        public void ShowsStatusTipsAndPreviews()
            {
            using (var b = new Bitmap(40, 30))
                b.Save(Path.Combine(local, "photo.png"), System.Drawing.Imaging.ImageFormat.Png);
            ListT();
            Call(ctl, "dataGridView1_CellMouseEnter", Grid, new DataGridViewCellEventArgs(0, Row("local.txt").Index));
            Assert.Equal("File is only Local", Get<ToolTip>(ctl, "toolTip2").Tag);
            Call(ctl, "dataGridView1_CellMouseEnter", Grid, new DataGridViewCellEventArgs(0, Row("changed.txt").Index));
            Assert.Equal("File version with newest time is Local\nFiles are not equal", Get<ToolTip>(ctl, "toolTip2").Tag);

            // A local picture is its own preview, copied to the preview folder when first drawn. (Under Mono,
            // GDI+ opens no path joined with '\', so its size is not read here.)
            Call(ctl, "dataGridView1_CellMouseEnter", Grid, new DataGridViewCellEventArgs(3, Row("photo.png").Index));
            Assert.Equal(Path.Combine(local, "photo.png"), Path.GetFullPath(Get<string>(ctl, "ActivePreview")));
            Assert.True(Get<bool>(ctl, "NeedToSaveTemp"));
            Assert.EndsWith("_photo.png", Get<string>(ctl, "ActivePreviewTemp"));

            // An online file without a preview gets a tip of its columns' lines only.
            Call(ctl, "dataGridView1_CellMouseEnter", Grid, new DataGridViewCellEventArgs(3, Row("remote.txt").Index));
            var popup = new PopupEventArgs(Grid, Grid, false, new Size(1, 1));
            Call(ctl, "toolTip1_Popup", Get<ToolTip>(ctl, "toolTip1"), popup);
            Size box = Get<Size>(ctl, "ToolTipBmpSize");
            Assert.Equal(100, box.Width);
            Assert.True(box.Height > 0);
            Assert.Equal(box.Height + 14, popup.ToolTipSize.Height);
            Assert.True(popup.ToolTipSize.Width > 100 + 25);

            // A drawing's preview is the bitmap it carries.
            File.WriteAllBytes(Path.Combine(dir, "plan.dwg"), Dwg(24, 16));
            using (Bitmap dwg = ThumbnailReader.GetThumbnail(Path.Combine(dir, "plan.dwg"), true))
                Assert.Equal(new Size(24, 16), dwg.Size);
            Assert.Null(ThumbnailReader.GetThumbnail(Path.Combine(local, "local.txt"), true));
            }
        }
    }
