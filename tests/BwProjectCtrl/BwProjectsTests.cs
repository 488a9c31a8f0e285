/*
 * Drives the project tree control against a live document server, using its public members and,
 * through the UiHelp reflection helpers, its private handlers and fields. The constructor saves
 * the registry values and setup files a test may change in Keep objects, makes a temporary
 * directory the local project catalog, logs in and creates a uniquely named online folder T, and
 * hosts the control in a form. Dialogs the control opens modally are answered by When, which polls
 * the open forms from a WinForms timer and acts on the first new visible form of a given type. An
 * exception inside such an action is stored in a static field and checked in Dispose, because it
 * happens inside a timer tick and not on the test's own stack. Tests then compare online
 * subfolders, tree node texts, image keys and tags, files on disk and raised events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BwProjectCtrl;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using Bw_Common;
using Microsoft.Win32;
using Xunit;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>
    /// The project and folder tree jobs of 007 against the document-server stand-in (stubs/start.sh). Each test
    /// gets a fresh online folder T under the top folder of P-1002 and a local project catalog of its own.
    /// </summary>
    [Collection("Bw_Common")]
    public class BwProjectsTests : IDisposable
        {
        /// <summary>
        /// Sync is the registry prefix for every setting read here: Services holds the server
        /// address, and Synchronization and Configuration hold the values kept around each test.
        /// </summary>
        const string User = "demo", Pw = "demo", Pn = "P-1002", PName = "Second project", Sync = Keep.Common;
        static readonly string Setup = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Valnetix\BW_Setup\";
        /// <summary>
        /// Each entry is created at construction and disposed at the end of Dispose. The
        /// constructor appends six Synchronization values to the three entries listed here.
        /// </summary>
        readonly List<IDisposable> kept = new List<IDisposable> { new Keep(Setup + "ProjectInfo.Txt"), new Keep(Setup + Pn + "-FolderCompareJobs.Txt"),
            new Keep(Sync + "Configuration", "Folder") };
        /// <summary>
        /// The "N" format gives 32 hex digits with no dashes, so each test gets its own catalog
        /// directory; Dispose deletes it recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "BwProj" + Guid.NewGuid().ToString("N"));
        readonly BwProjects ctl;
        readonly Form host;
        readonly ValneTixBLL bw;
        readonly DirVW t;
        readonly string local;
        /// <summary>
        /// The tag handed to AddTopProject; Id 2 and the project number are what LocateProject is
        /// asserted to return.
        /// </summary>
        readonly ProjectNodeTag project = new ProjectNodeTag { Id = 2, Name = PName, ProjectNumber = Pn, IsProject = true, Level = 1 };
        /// <summary>
        /// Holds every form a When action has already taken, so a later timer never acts on a form
        /// that is still visible from an outer dialog. It is static because When and its timers are
        /// static.
        /// </summary>
        static readonly List<Form> answered = new List<Form>();
        /// <summary>
        /// Cleared for each test and asserted null as the last step of Dispose, so a failing dialog
        /// action fails the test only after the cleanup has run.
        /// </summary>
        static Exception failed;

        public BwProjectsTests()
            {
            // Clears any synchronization context left on this thread before the control is
            // created.
            SynchronizationContext.SetSynchronizationContext(null);
            failed = null;
            ctl = new BwProjects();
            foreach (string v in new[] { "ShowSyncToWindow", "NumberOfLocalVersions", "KeepBWDateTime", "UseMD5Hash", "HideBackupFiles", "LogFilename" })
                kept.Add(new Keep(Sync + "Synchronization", v));
            // A missing Services key or a Controller value that is not a string both end in the
            // exception below, before any server call is made.
            var ep = Registry.CurrentUser.OpenSubKey(Sync + "Services")?.GetValue("Controller");
            ValneTixBLL.EndPoint = ep as string ?? throw new InvalidOperationException("no Controller setting: run stubs/start.sh");
            Directory.CreateDirectory(dir);
            // Registers the temporary directory as the catalog of the project, without the
            // override layout.
            SetCatalog(dir, false);
            bw = new ValneTixBLL(ValneTixBLL.EndPoint);
            string reason = "";
            Assert.True(bw.Login(User, Pw, ref reason), reason);
            // T is "T" plus the first 10 hex digits of a new GUID, 11 characters in all, so tests
            // sharing the server never see each other's folders under the project's top folder.
            t = NewFolder(bw.GetTopDirectory(Pn).id, "T" + Guid.NewGuid().ToString("N").Substring(0, 10));
            // Where the control is expected to mirror T on disk, for example dir\Second
            // project\Second project\T0123456789; the same path appears in the assertions as
            // PName\PName\T.
            local = Path.Combine(dir, PName, PName, t.title);
            ctl.UserName = User;
            ctl.Password = Pw;
            host = Host(ctl);
            host.ClientSize = new Size(400, 600);
            }

        public void Dispose()
            {
            // Dispose order matters: the host goes first, then the watcher, the logout and the
            // restored settings, and the directory is deleted only once nothing is watching it.
            host.Dispose();
            // The images the capture import leaves are finalized here, while nothing paints (see BwFilesTests.Dispose).
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The watcher is disposed through its private field because it watches folders inside
            // dir, which is deleted recursively two steps later.
            Get<FileSystemWatcher>(ctl, "fileSystemWatcher1").Dispose();
            bw.Logout();
            kept.ForEach(k => k.Dispose());
            Directory.Delete(dir, true);
            Assert.Null(failed);
            }

        /// <summary>
        /// Removes every catalog entry for the project number before adding one, so exactly one
        /// entry for it remains; over selects the override layout, in which the folder itself is
        /// the top folder.
        /// </summary>
        static void SetCatalog(string folder, bool over)
            {
            var list = CommonCmd.ReadProjectInfo();
            list.RemoveAll(p => p.ProjectId == Pn);
            list.Add(new ProjectInfo(PName, Pn, folder, over));
            CommonCmd.WriteProjectInfo(list);
            }

        /// <summary>
        /// Returns the folder as the server created it; its id serves as the parent for nested
        /// folders.
        /// </summary>
        DirVW NewFolder(int parent, string title) { return bw.MakeFileDirectory(Pn, new DirVW { title = title, parentHierarchyNode = parent }); }

        /// <summary>
        /// Sorted, so comparisons do not depend on the order in which the server lists subfolders.
        /// </summary>
        string[] Online(int id) { return bw.GetSubDirectories(Pn, id).Select(d => d.title).OrderBy(s => s).ToArray(); }

        void Upload(string file, int folder)
            {
            string status = "";
            new BwMetods().BW_UploadeFile(User, Pw, file, Pn, folder, "", false, false, ref status);
            // Any other status fails the test at the upload rather than later at a file-count
            // assertion.
            Assert.Equal("200 OK", status);
            }

        TreeView Tree { get { return Get<TreeView>(ctl, "dbTreeView1"); } }

        /// <summary>
        /// SingleOrDefault gives null when no child has the text, which the tests use to check
        /// removals, and throws when two children share it.
        /// </summary>
        static TreeNode Child(TreeNode n, string text) { return n.Nodes.Cast<TreeNode>().SingleOrDefault(c => c.Text == text); }

        static string[] Texts(TreeNode n) { return n.Nodes.Cast<TreeNode>().Select(c => c.Text).OrderBy(s => s).ToArray(); }

        /// <summary>The single-project tree as the hosts open it, with T selected (which loads it).</summary>
        TreeNode OpenT()
            {
            ctl.AddTopProject(project);
            // The project node's first child is the top folder of the project, and T is looked up
            // among its children.
            TreeNode n = Child(Tree.Nodes[0].Nodes[0], t.title);
            Tree.SelectedNode = n;
            return n;
            }

        /// <summary>Runs act on the next shown form of the type, from a timer of its own, so nested dialogs work.</summary>
        static System.Windows.Forms.Timer When(string type, Action<Form> act)
            {
            // Polls every 100 ms. On the first tick that finds a matching form, the timer disposes
            // itself, so each call answers at most one form.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
                {
                // Forms that need Invoke belong to another thread and are left alone, as are forms
                // already answered.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == type && x.Visible && !x.InvokeRequired && !answered.Contains(x));
                if (f == null)
                    return;
                answered.Add(f);
                timer.Dispose();
                try
                    {
                    act(f);
                    }
                catch (Exception e)
                    {
                    failed = e;
                    // Closing the form lets the modal call that showed it return, so the test goes
                    // on to Dispose, where the stored exception is reported.
                    f.Close();
                    }
                };
            timer.Start();
            // Returned so the caller can dispose it when the expected form may never appear.
            return timer;
            }

        /// <summary>
        /// Setting DialogResult on a modal form closes it with Yes.
        /// </summary>
        static void Yes() { When("MessageBoxForm", f => f.DialogResult = DialogResult.Yes); }

        /// <summary>
        /// The declaring type is passed explicitly because GetField with NonPublic does not return
        /// private fields of a base class, such as those of FileDialog.
        /// </summary>
        static T Field<T>(object o, Type type, string name) { return (T)type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o); }

        /// <summary>Clicks the item at index of a context menu, as the menus of the tree dispatch by position.</summary>
        void Menu(string handler, int index)
            {
            var m = new ContextMenu();
            // Builds index + 1 placeholder items, so the sent item has Index equal to index; for
            // example, 16 builds 17 items and sends the last one.
            for (int i = 0; i <= index; i++)
                m.MenuItems.Add(new MenuItem("-"));
            Call(ctl, handler, m.MenuItems[index], EventArgs.Empty);
            }

        void Drop(TreeNode node, params string[] paths)
            {
            // Four pixels inside the node's bounds, turned into screen coordinates, since
            // DragEventArgs carries screen positions.
            Point p = Tree.PointToScreen(new Point(node.Bounds.X + 4, node.Bounds.Y + 4));
            var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            Call(ctl, "dbTreeView1_DragDrop", Tree, e);
            }

        [Fact]
        public void ListsTheProjectsBehindTheLicenceCheck()
            {
            // Login returns at its licence check (LicNrToOpen); this is the code that follows it.
            var events = new List<string>();
            // Each progress report is recorded as the percent followed by the status, for example
            // 50 and "Running" give "50Running".
            ctl.ProgressDone += (s, e) => events.Add(e.percent + e.status);
            ctl.ProjectsToUse.Add(Pn, PName);
            var v = Get<ValneTixBLL>(ctl, "_valnetix");
            string log = "";
            v.Login(User, Pw, ref log);
            ProjectVW[] projects = v.GetProjects();
            v.Logout();
            // The project array is wrapped so that it arrives as the single argument of
            // FillProjectList.
            Call(ctl, "FillProjectList", new object[] { projects });
            Assert.Equal(new[] { PName }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "50Running", "100Running", "0Done" }, events);
            Assert.Equal(2, ctl.LocateProject(Pn).Id);
            // P-1001 was never added to ProjectsToUse and is not found.
            Assert.Null(ctl.LocateProject("P-1001"));
            }

        [Fact]
        public void ShowsOnlineAndLocalFolders()
            {
            NewFolder(NewFolder(t.id, "A").id, "A1");
            Directory.CreateDirectory(Path.Combine(local, "L", "L1"));
            Directory.CreateDirectory(Path.Combine(local, "A"));
            TreeNode n = OpenT();
            // A exists online and locally, L only locally; both appear once, and the online A1 is
            // not loaded yet.
            Assert.Equal(new[] { "A", "L" }, Texts(n));
            Assert.Equal("bim_directory_closed_mixed.png", Child(n, "A").ImageKey);
            // A local-only folder is tagged with Id -1 and drawn with image index 8; a folder on
            // both sides gets the mixed image key.
            Assert.Equal(-1, ((ProjectNodeTag)Child(n, "L").Tag).Id);
            Assert.Equal(8, Child(n, "L").ImageIndex);
            // Selecting A loads its online children and marks it resolved.
            Tree.SelectedNode = Child(n, "A");
            Assert.Equal(new[] { "A1" }, Texts(Child(n, "A")));
            Assert.True(((ProjectNodeTag)Child(n, "A").Tag).IsResolved);

            // With the override layout the catalog is the top folder itself, and its subfolders are root nodes.
            SetCatalog(local, true);
            // Solo is created inside T's local folder, which is now the catalog itself, so Solo
            // shows up as a root node with Id -1.
            Directory.CreateDirectory(Path.Combine(local, "Solo"));
            ctl.OverrideProjectFolder = true;
            ctl.AddTopProject(project);
            Tree.SelectedNode = Tree.Nodes.Cast<TreeNode>().Single(x => x.Text == t.title);
            Assert.Contains(Tree.Nodes.Cast<TreeNode>(), x => x.Text == "Solo" && ((ProjectNodeTag)x.Tag).Id == -1);
            }

        [Fact]
        public void WatchesTheLocalStatus()
            {
            Directory.CreateDirectory(Path.Combine(local, "Gone"));
            TreeNode n = OpenT();
            Assert.NotNull(Child(n, "Gone"));
            // Brings T into view while the deleted folder is picked up from the disk change.
            Tree.TopNode = n;
            Directory.Delete(Path.Combine(local, "Gone"));
            // Waits for the control to react to the deletion, giving up after the limit of 5.
            Pump(() => Child(n, "Gone") == null, 5);
            Assert.Null(Child(n, "Gone"));
            NewFolder(t.id, "B");
            ctl.RefreshAndRecreateSelectedFolderAndSubs();
            TreeNode b = Child(Tree.SelectedNode, "B");
            // B exists only online at first, so it has no image key until its local folder
            // appears.
            Assert.Equal("", b.ImageKey);
            Directory.CreateDirectory(Path.Combine(local, "B"));
            Pump(() => b.ImageKey == "bim_directory_closed_mixed.png", 5);
            Assert.Equal("bim_directory_closed_mixed.png", b.ImageKey);
            }

        [Fact]
        public void RefreshesTheSelectedFolder()
            {
            TreeNode n = OpenT();
            Assert.Empty(Texts(n));
            NewFolder(t.id, "New");
            Directory.CreateDirectory(Path.Combine(local, "Here"));
            ctl.RefreshSelectedFolder();
            // RefreshSelectedFolder leaves the node as it was loaded; only F5 below brings in the
            // new online and local folders.
            Assert.Empty(Texts(Tree.SelectedNode));
            Call(ctl, "dbTreeView1_KeyDown", Tree, new KeyEventArgs(Keys.F5));
            Assert.Equal(new[] { "Here", "New" }, Texts(Tree.SelectedNode));
            }

        [Fact]
        public void CreatesAndRenamesFolders()
            {
            NewFolder(t.id, "Old");
            TreeNode n = OpenT();
            When("FrmFolderName", f => { f.Controls.OfType<TextBox>().Single().Text = "Made"; f.AcceptButton.PerformClick(); });
            ctl.CreateNewFolder();
            Assert.Equal(new[] { "Made", "Old" }, Online(t.id));
            // The new folder is shown in the tree as well as created on the server.
            Assert.Equal(new[] { "Made", "Old" }, Texts(n));

            // A sibling's name is refused; its own name in another case and a new name are taken.
            Tree.SelectedNode = Child(n, "Made");
            // Each step is the typed name and the expected online name. "old" only differs in case
            // from the sibling Old and is refused, so Made stays; "MADE" renames the folder
            // itself; "Renamed" is a free name.
            foreach (string[] step in new[] { new[] { "old", "Made" }, new[] { "MADE", "MADE" }, new[] { "Renamed", "Renamed" } })
                {
                When("FrmFolderName", f => { f.Controls.OfType<TextBox>().Single().Text = step[0]; f.AcceptButton.PerformClick(); });
                ctl.RenameFolder();
                Assert.Equal(new[] { step[1], "Old" }.OrderBy(s => s), Online(t.id));
                }
            Assert.Equal("Renamed", Tree.SelectedNode.Text);
            }

        [Fact]
        public void SharesAStructureAndALocalChain()
            {
            NewFolder(t.id, "X");
            // The local x matches the online X when case is ignored, so sharing adds Y and Z under
            // the existing X and no second X is created.
            Directory.CreateDirectory(Path.Combine(local, "x", "Y", "Z"));
            TreeNode n = OpenT();
            Yes();
            ctl.ShareFolders(false);
            Assert.Equal(new[] { "X" }, Online(t.id));
            // Only one subfolder exists at this point, so index 0 is X.
            int x = bw.GetSubDirectories(Pn, t.id)[0].id;
            Assert.Equal(new[] { "Y" }, Online(x));
            Assert.Equal(new[] { "Z" }, Online(bw.GetSubDirectories(Pn, x)[0].id));

            // A local-only chain under an online folder is created top-down.
            Directory.CreateDirectory(Path.Combine(local, "P", "Q"));
            ctl.RefreshAndRecreateSelectedFolderAndSubs();
            TreeNode p = Child(Tree.SelectedNode, "P");
            Tree.SelectedNode = p;
            // Selects Q, the lower end of a local-only chain, before menu item 16 shares it.
            Tree.SelectedNode = Child(p, "Q");
            Yes();
            Menu("treeView1MenuItem_Click", 16);
            Assert.Equal(new[] { "P", "X" }, Online(t.id));
            int pid = bw.GetSubDirectories(Pn, t.id).Single(d => d.title == "P").id;
            Assert.Equal(new[] { "Q" }, Online(pid));
            // The tree node for P now carries the id the server gave the new folder.
            Assert.Equal(pid, ((ProjectNodeTag)p.Tag).Id);
            }

        [Fact]
        public void ChecksAndSynchronizesAFolder()
            {
            // Turned off for this test; the sync result dialog below is still expected.
            RegistryHelper.SaveSetting2(Sync, "Synchronization", "ShowSyncToWindow", "False");
            Directory.CreateDirectory(local);
            File.WriteAllText(Path.Combine(dir, "on.txt"), "online");
            Upload(Path.Combine(dir, "on.txt"), t.id);
            File.WriteAllText(Path.Combine(local, "loc.txt"), "local");
            DirVW a = NewFolder(t.id, "A");
            // The same file is uploaded to T and to A; A has no local folder, so it is reported as
            // Missing.
            Upload(Path.Combine(dir, "on.txt"), a.id);
            OpenT();
            var raised = new List<string>();
            ctl.EventCompleteDone += (s, e) => raised.Add(e.reason + e.status);
            string[][] rows = null, after = null;
            When("FrmSynchronizeResult", f =>
                {
                ListView lv = f.Controls.OfType<ListView>().Single();
                Func<string[][]> read = () => lv.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
                rows = read();
                f.Controls.OfType<Button>().Single(b => b.Text == "Synchronize").PerformClick();
                after = read();
                f.Close();
                });
            ctl.SyncronizeActiveFolder();
            string path = PName + "\\" + PName + "\\" + t.title;
            // T starts with on.txt only online and loc.txt only locally, giving 1 and 1; after
            // syncing both exist on both sides and the last column reads 2. For A, its one online
            // file is downloaded and ends as 1.
            Assert.Equal(new[] { path, "OK", "1", "1", "0" }, rows[0]);
            Assert.Equal(new[] { path + "\\A", "Missing", "1", "0", "0" }, rows[1]);
            Assert.Equal(new[] { "OK", "0", "0", "2" }, after[0].Skip(1));
            Assert.Equal(new[] { "OK", "0", "0", "1" }, after[1].Skip(1));
            Assert.Equal("online", File.ReadAllText(Path.Combine(local, "A", "on.txt")));
            string err = "";
            // Syncing also uploaded loc.txt, so the server now holds both files in T.
            Assert.Equal(new[] { "loc.txt", "on.txt" }, bw.GetFilesFromDirectory(Pn, t.id, false, ref err).Select(f => f.name).OrderBy(s => s));
            Assert.Equal(new[] { "SyncronizeProjects" }, raised);
            }

        [Fact]
        public void ListsAllFilesOfTheSubtree()
            {
            DirVW a = NewFolder(t.id, "A");
            NewFolder(a.id, "Empty");
            // 3000 bytes each, so two uploads give 6000 bytes, about 5.86 KB, which is shown as "5
            // Kb".
            File.WriteAllText(Path.Combine(dir, "one.txt"), new string('x', 3000));
            Upload(Path.Combine(dir, "one.txt"), t.id);
            Upload(Path.Combine(dir, "one.txt"), a.id);
            OpenT();
            var menus = new List<int>();
            ctl.EventMenuCompleteDone += (s, e) => menus.Add(e.index);
            // Menu item 12 raises EventMenuCompleteDone with its index.
            Menu("treeView1MenuItem_Click", 12);
            string folders = "", files = "", size = "";
            ArrayList empty = null;
            List<BwFileHelper> all = ctl.SearchAllFiles(ref folders, ref files, ref size, ref empty);
            Assert.Equal(new[] { 12 }, menus);
            // Three folders are counted: T, A and Empty.
            Assert.Equal(new[] { "3", "2", "5 Kb" }, new[] { folders, files, size });
            string path = PName + "\\" + PName + "\\" + t.title;
            Assert.Equal(new[] { path, path + "\\A" }, all.Select(f => f.filepath));
            Assert.All(all, f => Assert.Equal("one.txt", f.fileName));
            // Empty holds no file and is returned in the empty list rather than among the files.
            Assert.Equal(new[] { path + "\\A\\Empty" }, empty.Cast<string>());
            }

        [Fact]
        public void EditsTheSettings()
            {
            OpenT();
            When("FrmSyncSetup", f => { f.Controls.OfType<NumericUpDown>().Single().Value = 7; f.AcceptButton.PerformClick(); });
            Menu("treeView1MenuItem_Click", 14);
            // The spin box value 7 is stored as the string "7".
            Assert.Equal("7", RegistryHelper.GetSetting2(Sync, "Synchronization", "NumberOfLocalVersions", "0"));

            // The project location, on the project node (ShowFolders off makes it the selected node).
            string other = Path.Combine(dir, "Other");
            // With ShowFolders off, the project node itself can be selected for the location
            // dialog.
            ctl.ShowFolders = false;
            Tree.SelectedNode = Tree.Nodes[0];
            string shown = null;
            When("FrmProjectSetup", f =>
                {
                shown = f.Controls.OfType<TextBox>().Single().Text;
                f.Controls.OfType<TextBox>().Single().Text = other;
                f.Controls.OfType<CheckBox>().Single().Checked = true;
                f.AcceptButton.PerformClick();
                });
            ctl.ShowProjectLoation();
            // The dialog starts with the catalog set by the constructor.
            Assert.Equal(dir, shown);
            Assert.Equal(other, CommonCmd.GetLocalProjectCatalog("ValnetixProjects", Pn, ""));
            // The checked box turns on the override layout for the project.
            Assert.True(CommonCmd.OverrideProjectCatalog("ValnetixProjects", Pn, ""));
            }

        [Fact]
        public void OpensTheLocalFolder()
            {
            // A missing folder is reported; an existing one goes to Process.Start, which Mono 6.8 runs only
            // through /usr/bin/xdg-open and otherwise fails with the message shown instead.
            OpenT();
            // The path reported in the message is the catalog joined with the tree path of T.
            string path = dir + "\\" + Tree.SelectedNode.FullPath;
            string[] texts = new string[2];
            for (int i = 0; i < 2; i++)
                {
                // The loop variable is read while Menu is still running modally in the same pass,
                // so each text lands in its own slot.
                System.Windows.Forms.Timer box = When("MessageBoxForm", f => { texts[i] = Get<string>(f, "msgbox_text"); f.Close(); });
                Menu("treeView1MenuItem_Click", 10);
                // On the second pass no message may appear, so the unused timer is disposed here.
                box.Dispose();
                // After the first pass reports the missing folder, the folder is created so the
                // second pass finds it.
                Directory.CreateDirectory(local);
                }
            Assert.Equal("Projectfolder: <" + path + "> not found", texts[0]);
            // Error code 2 is the system's file-not-found error.
            Assert.True(texts[1] == null || texts[1] == new System.ComponentModel.Win32Exception(2).Message, texts[1]);
            }

        [Fact]
        public void LinksAndReleasesALocalFolder()
            {
            NewFolder(NewFolder(t.id, "A").id, "A1");
            string linked = Path.Combine(dir, "Linked");
            Directory.CreateDirectory(Path.Combine(linked, "A"));
            Directory.CreateDirectory(Path.Combine(linked, "B"));
            TreeNode n = OpenT();
            var selected = new List<string>();
            ctl.SelectedNode += (s, e) => selected.Add(e.snode.Text);
            // Dropping a directory on T links T to that directory; children whose names match get
            // the matching subpath.
            Drop(n, linked);
            var tag = (ProjectNodeTag)n.Tag;
            Assert.Equal(linked, tag.LocalPath);
            Assert.Equal(linked + "\\A", ((ProjectNodeTag)Child(n, "A").Tag).LocalPath);
            // A is online and linked, and gets the red image key.
            Assert.Equal("directory_closed_Red.png", Child(n, "A").ImageKey);
            Assert.Contains(t.title, selected);

            // Files dropped on a local-only folder of the link are copied into the linked folder.
            string file = Path.Combine(dir, "drop.txt");
            File.WriteAllText(file, "dropped");
            n.Expand();
            Yes();
            // B exists only in the linked directory, so the file is copied there instead of being
            // uploaded.
            Drop(Child(n, "B"), file);
            Assert.Equal("dropped", File.ReadAllText(Path.Combine(linked, "B", "drop.txt")));

            Tree.SelectedNode = Child(n, "A");
            // Menu item 26 on a child removes the link from T and from its children and moves the
            // selection back to T.
            Menu("treeView1MenuItem_Click", 26);
            Assert.Null(tag.LocalPath);
            Assert.Null(((ProjectNodeTag)Child(n, "A").Tag).LocalPath);
            Assert.Equal(n, Tree.SelectedNode);
            }

        [Fact]
        public void TakesDroppedFiles()
            {
            Directory.CreateDirectory(Path.Combine(local, "L"));
            string file = Path.Combine(dir, "drop.txt");
            File.WriteAllText(file, "dropped");
            TreeNode n = OpenT();
            List<BwFileHelper> got = null;
            ctl.NodeDropDone += (s, e) => got = e.droppedFiles;
            Yes();
            Drop(n, file);
            // A drop on an online folder does not copy; it raises NodeDropDone with the files and
            // the target folder id.
            Assert.Equal("drop.txt", got.Single().fileName);
            Assert.Equal(t.id, got.Single().folderid);

            // On a local-only folder the files are copied there.
            var done = new List<string>();
            ctl.EventCompleteDone += (s, e) => done.Add(e.reason + e.status);
            n.Expand();
            Yes();
            Drop(Child(n, "L"), file);
            Assert.Equal("dropped", File.ReadAllText(Path.Combine(local, "L", "drop.txt")));
            // The copy into the local-only L raises EventCompleteDone with CopyLocalCompleted.
            Assert.Equal(new[] { "CopyLocalCompleted" }, done);
            }

        [Fact]
        public void ImportsACaptureList()
            {
            // Points the Configuration Folder setting at the test binaries' directory, without its
            // trailing slash.
            RegistryHelper.SaveSetting2(Sync, "Configuration", "Folder", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
            var http = new HttpListener();
            // Binding to port 0 lets the system pick a free port; the listener is stopped so
            // HttpListener can take the same port.
            var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var ms = new MemoryStream();
            new Bitmap(40, 20).Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            // Answers every request with the same 40×20 PNG. The loop ends when http.Stop makes
            // GetContext throw.
            new Thread(() =>
                {
                try
                    {
                    while (true)
                        {
                        var c = http.GetContext();
                        c.Response.OutputStream.Write(ms.ToArray(), 0, (int)ms.Length);
                        c.Response.Close();
                        }
                    }
                catch (Exception) { }
                }) { IsBackground = true }.Start();
            string url = "http://127.0.0.1:" + port + "/photos/";
            string xml = Path.Combine(dir, "capture.xml");
            // Four registrations in two buildings; the fourth image name is 100 characters plus
            // ".jpg", 104 in all.
            File.WriteAllText(xml, "<?xml version=\"1.0\" encoding=\"utf-8\"?><capture><fields><field id=\"1\" tag=\"b\" type=\"text\" name=\"Building\"/>"
                + "<field id=\"2\" tag=\"d\" type=\"text\" name=\"DocNo\"/></fields><registrations>"
                + Reg("House A", "D-1", "img1.jpg") + Reg("House A", "D-2", "img2.jpg") + Reg("House B", "D-3", "img3.jpg")
                + Reg("House B", "D-4", new string('n', 100) + ".jpg") + "</registrations></capture>");
            string cut = Path.Combine(dir, "cut.xml");
            // The first 300 characters cut the XML off in the middle, so reading it fails with a
            // message.
            File.WriteAllText(cut, File.ReadAllText(xml).Substring(0, 300));
            var messages = new List<string>();

            OpenT();
            When("FrmCaptureImport", f =>
                {
                // A cut-off capture file is reported; the whole one is then read.
                foreach (string file in new[] { cut, xml })
                    {
                    When("DialogForm", d =>
                        {
                        // The file dialog is held in a private field of the form; its name box is
                        // filled and its open button clicked.
                        var fd = d.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Select(x => x.GetValue(d)).OfType<FileDialog>().Single();
                        Field<ComboBox>(fd, typeof(FileDialog), "fileNameComboBox").Text = file;
                        Field<Button>(fd, typeof(FileDialog), "openSaveButton").PerformClick();
                        });
                    // One message is collected per file: the cut file gives the first, and the
                    // later refused upload gives the second.
                    When("MessageBoxForm", m => { messages.Add(Get<string>(m, "msgbox_text")); m.Close(); });
                    Get<Button>(f, "btnGetXml").PerformClick();
                    }
                ListView capture = Get<ListView>(f, "LwCapture"), server = Get<ListView>(f, "LwBW");
                // Capture item 1 is the DocNo field, mapped to the server's "Doc no" field.
                capture.Items[1].Selected = true;
                Get<Button>(f, "btnAddExcelColumn").PerformClick();
                server.Items.Cast<ListViewItem>().Single(i => i.Text == "Doc no").Selected = true;
                Get<Button>(f, "btnAddBWColumn").PerformClick();
                // A second column, given the same archive field and then none, fills nothing.
                capture.Items[0].Selected = true;
                Get<Button>(f, "btnAddExcelColumn").PerformClick();
                Get<Button>(f, "btnAddBWColumn").PerformClick();
                Get<Button>(f, "btnRemoveBWColumn").PerformClick();
                // The first path field and the second file field are checked; the file names seen
                // below come from these choices.
                Get<ListView>(f, "lvPath").Items[0].Checked = true;
                Get<ListView>(f, "lvFile").Items[1].Checked = true;
                Get<Button>(f, "btnOk").PerformClick();
                Get<Button>(f, "btnCancel").PerformClick();
                });
            Menu("treeView1MenuItem_Click", 24);
            http.Stop();
            // Folders are made per Building value, so House B is created even though none of its
            // files are uploaded here.
            Assert.Equal(new[] { "House A", "House B" }, Online(t.id));
            DirVW a = bw.GetSubDirectories(Pn, t.id)[0];
            string err = "";
            FileVW[] files = bw.GetFilesFromDirectory(Pn, a.id, false, ref err).OrderBy(f => f.name).ToArray();
            // Only House A's two files are asserted, with their docNo metadata taken from the
            // capture DocNo.
            Assert.Equal(new[] { "D-1_img1.jpg-img1.jpg", "D-2_img2.jpg-img2.jpg" }, files.Select(f => f.name));
            Assert.Equal(new[] { "D-1", "D-2" }, files.Select(f => f.metadata.docNo));
            // The upload that the service refuses (a name over 100 characters) is reported.
            Assert.Equal(2, messages.Count);
            Assert.Contains("Filename too long", messages[1]);
            // The stored image reads as 20×10, half of the 40×20 image that was served.
            Assert.Equal(new Size(20, 10), Image.FromStream(new MemoryStream(bw.GetFile(Pn, files[0].id, true).dataHandler)).Size);

            // A local function, so it can use url, which is assigned before the first call.
            string Reg(string building, string doc, string img)
                {
                return "<registration><field_items><field_item field_id=\"1\">" + building + "</field_item><field_item field_id=\"2\">" + doc
                    + "</field_item></field_items><attachments><attachment><name>" + img + "</name><url>" + url + img + "</url></attachment></attachments></registration>";
                }
            }

        [Fact]
        public void SavesLoadsAndDeletesCompareSets()
            {
            OpenT();
            string jobs = Setup + Pn + "-FolderCompareJobs.Txt";
            string set = "S" + t.title;
            When("FrmFolderCompare", f =>
                {
                Get<Button>(f, "btnNew").PerformClick();
                Get<ComboBox>(f, "cmboJobNames").Text = set;
                Get<Button>(f, "btnAddBwFolder").PerformClick();
                Get<ListView>(f, "listView1").Items[0].Selected = true;
                // Lets the selection change be handled before the check box is set.
                Application.DoEvents();
                Get<CheckBox>(f, "checkBox1").Checked = true;
                Get<TextBox>(f, "txtLocalFolder").Text = dir;
                Get<Button>(f, "btnUpdateLocal").PerformClick();
                Yes();
                Get<Button>(f, "btnSave").PerformClick();
                });
            Menu("treeView1MenuItem_Click", 22);
            string path = PName + "\\" + PName + "\\" + t.title;
            // Each saved set is one line: the upper-cased name followed by "|#key|value" pairs.
            // IncludeSubs reads X because the check box was ticked.
            Assert.Contains(set.ToUpper() + "|#BwFolderName|" + path + "|#BwFolderId|" + t.id + "|#IncludeSubs|X|#LocalFolderName|" + dir, File.ReadAllLines(jobs));

            // Opened again, the set loads by its name and is deleted.
            string[] row = null;
            When("FrmFolderCompare", f =>
                {
                // Selecting the set by its upper-cased name loads its single row of BW folder,
                // include flag and local folder.
                Get<ComboBox>(f, "cmboJobNames").SelectedItem = set.ToUpper();
                row = Get<ListView>(f, "listView1").Items.Cast<ListViewItem>().Single().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
                Yes();
                Get<Button>(f, "btnDelete").PerformClick();
                f.Close();
                });
            Menu("treeView1MenuItem_Click", 22);
            Assert.Equal(new[] { path, "X", dir }, row);
            // Delete removes the set's line and leaves the other lines of the jobs file.
            Assert.DoesNotContain(File.ReadAllLines(jobs), l => l.StartsWith(set.ToUpper() + "|"));
            }
        }
    }
