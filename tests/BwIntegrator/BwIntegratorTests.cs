/*
 * Runs the hosted control's jobs end to end against a demo server session, mostly through its
 * private handlers and fields. The constructor builds a unique temp tree, starts the demo session,
 * creates an online folder T with a matching local folder, and hosts the control on a form with a
 * synchronization context built around that form. Helpers replay the steps that follow the login,
 * project and file-grid gates, so tests begin with a chosen project and a listed folder. Tests
 * then click menu items by index, fake drops and clipboard content, answer dialogs through OnShown
 * handlers, and pump messages until background work ends. Results are checked against the
 * control's lists, the EventCompleteDone reasons and the files online. Dispose restores the
 * context, logs out, disposes what was kept and deletes the temp tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BSE.Windows.Forms;
using Bw_Common;
using BwFilesCtrl;
using BwIntegrator;
using BwProjectCtrl;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using Xunit;
using static Tests.Demo;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>
    /// The jobs of 005's ValnetixCtrl, hosted directly on a Form as BwStart hosts it, against the stand-ins of
    /// stubs/start.sh. The login ends at the TIPS licence check (ValnetixCtrl.cs:585), and the project list and the
    /// file grid at their own (007 BwProjects.cs:941, 004 BwFiles.cs:477): each test starts behind them, running the
    /// lines that follow those checks. Each test gets a fresh online folder T under the top folder of P-1001 and a
    /// project catalog of its own.
    /// </summary>
    [Collection("Bw_Common")]
    public class BwIntegratorTests : IDisposable
        {
        /// <summary>
        /// Registry section prefix shared with Keep; the settings saved and restored below are
        /// addressed under it.
        /// </summary>
        const string Common = Keep.Common;
        /// <summary>
        /// A fresh folder for every test instance, so parallel or earlier runs never share files;
        /// Dispose deletes it recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "BwInt" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// id is eight hex characters of a new GUID. It is appended to T and to uploaded file names
        /// so files left online by other runs never match these names. local is assigned twice in
        /// the constructor and ends as the local mirror of T.
        /// </summary>
        readonly string root, local, id = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Everything here is disposed in Dispose, in the order added: the Keep entries and
        /// whatever Demo.Start registers.
        /// </summary>
        readonly List<IDisposable> kept = new List<IDisposable>();
        readonly ValneTixBLL bw;
        readonly DirVW t;
        readonly ValnetixCtrl ctl;
        readonly Form host;
        /// <summary>
        /// The reason of every EventCompleteDone, in the order raised; several tests assert on that
        /// order.
        /// </summary>
        readonly List<string> raised = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks only while messages are pumped, so it can fire during Pump
        /// or inside a modal dialog's loop, which is where an unanswered dialog would hang.
        /// </summary>
        readonly System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 90000 };
        /// <summary>
        /// Captured when the instance is built, before the constructor installs its own context, so
        /// Dispose can put it back.
        /// </summary>
        readonly SynchronizationContext before = SynchronizationContext.Current;
        /// <summary>
        /// Stays null unless the watchdog had to close a form; Dispose fails the test otherwise.
        /// </summary>
        string stuck;

        public BwIntegratorTests()
            {
            // Registered before the setting is overwritten below, so the value it restores is the
            // one from before the test.
            kept.Add(new Keep(Common + "Files", "ShowOpenFilesWindow"));
            // Registered before the file is written, for the same reason as the setting above.
            kept.Add(new Keep(Setup + "Filetypes.Txt"));
            root = Path.Combine(dir, "root");
            // Local project folder laid out as root, then the project name twice; T's title is
            // added once T exists.
            local = Path.Combine(root, PName, PName);
            // kept is passed in so whatever the session sets up is torn down with the rest in
            // Dispose.
            bw = Demo.Start(dir, root, kept);
            // With this setting at "False" the control is not meant to show its open-files window
            // during tests.
            RegistryHelper.SaveSetting2(Common, "Files", "ShowOpenFilesWindow", "False");
            Directory.CreateDirectory(Setup);
            // One file type: the extension .TXT with the description Text, one entry per line.
            File.WriteAllText(Setup + "Filetypes.Txt", ".TXT|Text\r\n");
            // T is created online under the project's top folder; its id is the parent for uploads
            // and subfolders in the tests.
            t = bw.MakeFileDirectory(Pn, new DirVW { title = "T" + id, parentHierarchyNode = bw.GetTopDirectory(Pn).id });
            // local now mirrors the online path of T, so files written here are the local copies
            // of T's files.
            local = Path.Combine(local, t.title);
            Directory.CreateDirectory(local);

            ctl = new ValnetixCtrl();
            // Subscribed before the form is hosted so no reason raised while the control starts is
            // missed.
            ctl.EventCompleteDone += (s, e) => raised.Add(e.reason);
            host = Host(ctl);
            // Installed only after host exists, since the context is built around that form.
            SynchronizationContext.SetSynchronizationContext(new WorkersOnUi(host));
            // A dialog nobody answers would hang the run: after 90 s every other form is closed and the test fails.
            watchdog.Tick += delegate
                {
                // ToList takes a snapshot first, because closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != host).ToList())
                    {
                    // A message box is reported by its message text; any other form by its
                    // caption. Entries are separated by a space.
                    stuck += f.GetType().Name + ":" + (f.GetType().Name == "MessageBoxForm" ? Get<string>(f, "msgbox_text") : f.Text) + " ";
                    f.Close();
                    }
                };
            watchdog.Start();
            }

        public void Dispose()
            {
            // Stopped first so it cannot close forms while teardown runs.
            watchdog.Dispose();
            SynchronizationContext.SetSynchronizationContext(before);
            host.Dispose();
            bw.Logout();
            foreach (IDisposable k in kept)
                k.Dispose();
            Directory.Delete(dir, true);
            // Asserted last so all cleanup has run even when a dialog was left open; a failure
            // here fails the test.
            Assert.True(stuck == null, "left open: " + stuck);
            }

        /// <summary>
        /// Reads the member of ctl with the given name; the properties below use it for the
        /// control's child lists.
        /// </summary>
        T F<T>(string name) { return Get<T>(ctl, name); }
        BwProjects Projects { get { return F<BwProjects>("bwProjects"); } }
        BwProjects Folders { get { return F<BwProjects>("bwFolders"); } }
        BwFiles Files { get { return F<BwFiles>("bwFiles1"); } }
        static TreeView Tree(BwProjects p) { return Get<TreeView>(p, "dbTreeView1"); }
        /// <summary>
        /// Null when no child has that text; more than one match throws.
        /// </summary>
        static TreeNode Child(TreeNode n, string text) { return n.Nodes.Cast<TreeNode>().SingleOrDefault(c => c.Text == text); }
        static string[] Texts(ListView lv) { return lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }
        /// <summary>
        /// Turns backslashes into slashes so paths taken from list tags and the clipboard compare
        /// with paths built here.
        /// </summary>
        static string Slash(string path) { return path.Replace('\\', '/'); }
        /// <summary>
        /// Every column's text, the item's own text first.
        /// </summary>
        static string[] Row(ListViewItem i) { return i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray(); }

        /// <summary>
        /// Creates the folder first, so callers can write into folders that do not exist yet;
        /// returns the full path.
        /// </summary>
        string Write(string folder, string name, string text)
            {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), text);
            return Path.Combine(folder, name);
            }

        /// <summary>
        /// Names of the files online in the folder with that id, sorted; the message returned
        /// through m is dropped.
        /// </summary>
        string[] Online(int folder) { string m = ""; return bw.GetFilesFromDirectory(Pn, folder, false, ref m).Select(f => f.name).OrderBy(s => s).ToArray(); }

        /// <summary>Clicks the item at index of a context menu, as the lists of the control dispatch on MenuItem.Index.</summary>
        static void Menu(object o, string handler, int index)
            {
            // The handlers act on MenuItem.Index, so the menu is padded with placeholder items
            // until the wanted one has that index: index 12 builds 13 items and passes the last.
            var m = new ContextMenu();
            for (int i = 0; i <= index; i++)
                m.MenuItems.Add(new MenuItem("-"));
            Call(o, handler, m.MenuItems[index], EventArgs.Empty);
            }

        /// <summary>The metadata dialog an upload of 004 ends in: OK.</summary>
        static OnShown SharedFiles() { return new OnShown("EditMetaSharedFiles", f => Call(f, "btnOK_Click", null, EventArgs.Empty)); }

        /// <summary>
        /// The login from the TIPS check on (ValnetixCtrl.cs:628-640), then bwProjects.Login from its licence check
        /// on (BwProjects.cs:943-959): the project list of the user.
        /// </summary>
        void PastTheLoginGate()
            {
            // Replays the control's steps after a successful login: the application name goes to
            // the file grid, the login control is hidden and the panels enabled.
            Files.Appname = ctl.ApplicationName;
            F<BwLoginCtrl.BwLogin>("bwLogin1").Visible = false;
            F<BSE.Windows.Forms.Panel>("panel1").Enabled = true;
            F<XPanderPanelList>("xPanderPanelList1").Enabled = true;
            Projects.ProjectsToUse = ctl.ProjectsToUse;
            Projects.UserName = User;
            Projects.Password = Pw;
            // A separate session fetches the project list as the login would; it is logged out
            // straight away so only the session from Demo.Start stays open.
            var v = new ValneTixBLL(ValneTixBLL.EndPoint);
            string log = "";
            v.Login(User, Pw, ref log);
            ProjectVW[] list = v.GetProjects();
            v.Logout();
            // The array is wrapped so it reaches FillProjectList as its single argument instead of
            // being spread over the arguments.
            Call(Projects, "FillProjectList", new object[] { list });
            // Sorted so node order does not depend on the order the server returns.
            Tree(Projects).Sort();
            }

        /// <summary>Logs in behind the gate and picks P-1001 in the project list (bwProjects_SelectedNode).</summary>
        void ChooseProject()
            {
            PastTheLoginGate();
            // Single throws unless the project appears exactly once; setting SelectedNode runs the
            // control's selection handler.
            Tree(Projects).SelectedNode = Tree(Projects).Nodes.Cast<TreeNode>().Single(n => ((ProjectNodeTag)n.Tag).ProjectNumber == Pn);
            }

        /// <summary>
        /// Selects T in the folder tree (bwFolders_SelectedNode), then runs GetFilesFromBW from its licence check on
        /// (BwFiles.cs:481-564) with the arguments bwFolders_SelectedNode passes.
        /// </summary>
        TreeNode OpenT()
            {
            // T sits two levels down: Nodes[0] is the project node and its first child the top
            // folder.
            TreeNode n = Child(Tree(Folders).Nodes[0].Nodes[0], t.title);
            Tree(Folders).SelectedNode = n;
            // Fills the file grid for the selected node with the steps that follow the grid's
            // licence check.
            Demo.ListBehindTheCheck(Files, n);
            return n;
            }

        DataGridView Grid(BwFiles f) { return Get<DataGridView>(f, "dataGridView1"); }

        Dictionary<string, string> Statuses(BwFiles f)
            {
            // Maps the Name column to the second column, the status; a duplicate name makes
            // ToDictionary throw.
            return Grid(f).Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells["Name"].Value, r => (string)r.Cells[1].Value);
            }

        [Fact]
        public void LoginEndsInTheLicenceRefusal()
            {
            var login = F<BwLoginCtrl.BwLogin>("bwLogin1");
            var answers = new List<bool>();
            // One entry per login attempt, in order.
            login.Login += (s, e) => answers.Add(e.loginStatus);
            Get<TextBox>(login, "txtUser").Text = User;
            Get<TextBox>(login, "txtPassword").Text = "wrong";
            // The wrong password must fail and leave a message in the status label.
            Get<Button>(login, "btnLogin").PerformClick();
            Assert.NotEqual("", Get<Label>(login, "lblStatus").Text);
            string shown = null;
            Get<TextBox>(login, "txtPassword").Text = Pw;
            // The licence dialog is cancelled as soon as it shows; its caption is kept for the
            // assert.
            using (new OnShown("FrmLicence", f => { shown = f.Text; Get<Button>(f, "CmdCancel").PerformClick(); }))
                Get<Button>(login, "btnLogin").PerformClick();
            // First the refused login, then the accepted one.
            Assert.Equal(new[] { false, true }, answers);
            Assert.Equal(ctl.ApplicationName + " - License Registering.", shown);
            // After the licence is cancelled, the login stays visible, the password is cleared and
            // the panels stay disabled.
            Assert.True(login.Visible);
            Assert.Equal("", Get<TextBox>(login, "txtPassword").Text);
            Assert.False(F<XPanderPanelList>("xPanderPanelList1").Enabled);
            }

        [Fact]
        public void ChoosesAProject()
            {
            // Nothing here touches the folders; the checks show what project selection alone does.
            ChooseProject();
            Assert.Contains(PName, Tree(Projects).Nodes.Cast<TreeNode>().Select(n => ((ProjectNodeTag)n.Tag).Name));
            Assert.Equal("Project : " + Pn + " - " + PName, F<XPanderPanel>("xPanderPanel1").Text);
            Assert.Equal(Pn, ctl.SelectedActivProjektNode.ProjectNumber);
            Assert.Same(F<SplitContainer>("splitContainer2").Panel1, Folders.Parent);
            Assert.Equal(PName, Tree(Folders).Nodes[0].Text);
            // Panels 2, 3, 4 and 6 are enabled by choosing a project.
            Assert.All(new[] { 2, 3, 4, 6 }, i => Assert.True(F<XPanderPanel>("xPanderPanel" + i).Enabled));
            // Panel 2 is expanded (its PanelExpanding handler ran) and the grid has the project's template.
            Assert.Equal(2, F<int>("ActivePanel"));
            Assert.True(F<XPanderPanel>("xPanderPanel2").Height > F<XPanderPanel>("xPanderPanel1").Height);
            Assert.Contains("docNo", Grid(Files).Columns.Cast<DataGridViewColumn>().Select(c => c.DataPropertyName));
            }

        [Fact]
        public void BrowsesAFolderAndUploadsADrop()
            {
            // Uploaded before the project is chosen, so the first listing of T already holds it.
            Demo.Upload(Write(dir, "remote.txt", "online"), t.id);
            // Exists only locally, to give a second status.
            Write(local, "here.txt", "local");
            ChooseProject();
            TreeNode n = Child(Tree(Folders).Nodes[0].Nodes[0], t.title);
            Tree(Folders).SelectedNode = n;
            // The control's own call stops at 004's licence check: the header follows the folder, the grid stays empty.
            Assert.Equal("Folders And Files: " + t.title, F<XPanderPanel>("xPanderPanel2").Text);
            Assert.Equal(0, Grid(Files).Rows.Count);
            OpenT();
            // A file only online has status "Valnetix"; one only on disk has status "Local".
            Assert.Equal(new Dictionary<string, string> { { "remote.txt", "Valnetix" }, { "here.txt", "Local" } }, Statuses(Files));

            // A drop on T uploads; the queued row of the file goes once its upload is done.
            string drop = Write(dir, "drop" + id + ".txt", "dropped");
            // The queued row is selected, and the drop onto T uploads it.
            ctl.addFileToWaitingRoom(drop, "Host");
            ListView que = F<ListView>("lvQue");
            que.Items[0].Selected = true;
            using (OnShown.Yes())
            using (SharedFiles())
                {
                // The node's bounds plus 4 pixels, turned into screen coordinates, because the
                // drag event carries screen coordinates and the drop target is the node found at
                // that point.
                Point p = Tree(Folders).PointToScreen(new Point(n.Bounds.X + 4, n.Bounds.Y + 4));
                Call(Folders, "dbTreeView1_DragDrop", Tree(Folders), new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { drop }), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                // Waits up to 15 for the background upload to remove its queued row.
                Pump(() => que.Items.Count == 0, 15);
                }
            Assert.Contains("drop" + id + ".txt", Online(t.id));
            Assert.Empty(que.Items);
            }

        [Fact]
        public void ReportsTheFilesOfAFolder()
            {
            // One file: under Mono a second row of BwFiles.AddFile collides in its dictionary (BwFiles.cs:826 keys on
            // LastAddedIndex, set by a RowsAdded event Mono does not raise for rows added to the bound table).
            DirVW a = bw.MakeFileDirectory(Pn, new DirVW { title = "A", parentHierarchyNode = t.id });
            // An empty subfolder under A, for the report's list of empty folders.
            bw.MakeFileDirectory(Pn, new DirVW { title = "Empty", parentHierarchyNode = a.id });
            // 3000 bytes is about 2.9 Kb; the expected total reads 2 Kb, so the report drops the
            // fraction.
            string file = Write(dir, "rep.txt", new string('x', 3000));
            Demo.Upload(file, a.id);
            Directory.CreateDirectory(Path.Combine(local, "A"));
            // The local copy matches the uploaded file, so the report lists it as "Equal".
            File.Copy(file, Path.Combine(local, "A", "rep.txt"));
            ChooseProject();
            OpenT();
            string[][] rows = null;
            string totals = null;
            string[] empty = null;
            using (new OnShown("FrmReport", f =>
                {
                // Read inside the handler because the form is closed straight after; the nested
                // grid is the report's own.
                rows = Grid(Get<BwFiles>(f, "bwFiles1")).Rows.Cast<DataGridViewRow>().Select(r => new[] { (string)r.Cells["Name"].Value, (string)r.Cells[1].Value }).ToArray();
                totals = Get<Label>(f, "lblTotals").Text;
                empty = Get<ListBox>(f, "lbEmptyFolders").Items.Cast<string>().ToArray();
                f.Close();
                }))
                Menu(Folders, "treeView1MenuItem_Click", 12);
            string path = PName + "\\" + PName + "\\" + t.title;
            Assert.Equal(new[] { new[] { "rep.txt", "Equal" } }, rows);
            // Three folders: T, A and Empty; the one file is rep.txt.
            Assert.Equal("Folders: 3    Files: 1    Size: 2 Kb", totals);
            // T holds only the folder A and Empty holds nothing, so both count as empty; A holds
            // rep.txt and is left out, so a folder counts as empty when it holds no files of its
            // own.
            Assert.Equal(new[] { path, path + "\\A\\Empty" }, empty);
            }

        [Fact]
        public void KeepsTheWaitingRoom()
            {
            // Three files queued three ways: the host call, a drop on the list, and a paste of the
            // clipboard (item 5).
            string a = Write(dir, "a.txt", "a"), b = Write(dir, "b.dwg", "b"), c = Write(dir, "c.txt", "c");
            ListView que = F<ListView>("lvQue");
            ctl.addFileToWaitingRoom(a, "Host");
            Call(ctl, "lvQue_DragDrop", que, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { b }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, new[] { c }), true);
            Menu(ctl, "lvQue_Click", 5);
            // Adding a.txt again leaves one row for it, now last and with the new source, as the
            // next assert shows.
            ctl.addFileToWaitingRoom(a, "Again");
            Assert.Equal(new[] { "b.dwg", "c.txt", "a.txt" }, Texts(que));
            Assert.Equal(new[] { "a.txt", "Again", "0", File.GetLastWriteTime(a).ToString(), dir }, Row(que.Items[2]));
            // The source column records how each file came in.
            Assert.Equal(new[] { "DragDrop", "ClipBoard" }, que.Items.Cast<ListViewItem>().Take(2).Select(i => i.SubItems[1].Text));
            // The image key is the file's extension.
            Assert.Equal(".dwg", que.Items[0].ImageKey);

            // Selected rows go to the search list, to Pack&Go and to the clipboard; Delete removes them.
            que.Items[0].Selected = que.Items[2].Selected = true;
            // Item 0 copies the selected rows to the search list, item 2 to Pack&Go and item 4 to
            // the clipboard, in list order.
            Menu(ctl, "lvQue_Click", 0);
            Assert.Equal(new[] { a, b }, F<ListView>("lvFileSearch").Items.Cast<ListViewItem>().Select(i => Slash((string)i.Tag)).OrderBy(s => s));
            Menu(ctl, "lvQue_Click", 2);
            Assert.Equal(new[] { "a.txt", "b.dwg" }, Texts(F<ListView>("lvPandG")).OrderBy(s => s));
            Menu(ctl, "lvQue_Click", 4);
            Assert.Equal(new[] { b, a }, Clipboard.GetFileDropList().Cast<string>().Select(Slash));
            using (OnShown.Yes())
                Call(ctl, "lvQue_KeyDown", que, new KeyEventArgs(Keys.Delete));
            Assert.Equal(new[] { "c.txt" }, Texts(que));
            }

        [Fact]
        public void BuildsTheSearchList()
            {
            string a = Write(dir, "a.txt", "a"), b = Write(dir, "b.txt", "b");
            ChooseProject();
            ListView search = F<ListView>("lvFileSearch");
            // A pattern entered and added with the Find button lands in the "User Search" group.
            F<TextBox>("txtSearchFile").Text = "*.dwg";
            F<Button>("btnAddFind").PerformClick();
            ctl.addFileToActiveFileSearch(a, "Active", "Files.png", true);
            Call(ctl, "lvFileSearch_DragDrop", search, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { b }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            // Item 7 pastes this text line by line; "no name" does not appear in "User Search",
            // while the two .dwg names do.
            Clipboard.SetText("x.dwg\r\nno name\r\ny.dwg");
            Menu(ctl, "lvFileSearch_Click", 7);
            // Group can be null for an ungrouped item, hence the null-conditional read of its
            // header.
            Func<string, string[]> group = h => search.Items.Cast<ListViewItem>().Where(i => i.Group?.Header == h).Select(i => i.Text).OrderBy(s => s).ToArray();
            Assert.Equal(new[] { "*.dwg", "x.dwg", "y.dwg" }, group("User Search"));
            Assert.Equal(new[] { "a.txt" }, group("Active files"));
            Assert.Equal(new[] { "b.txt" }, group("User Selected Files"));

            foreach (ListViewItem i in search.Items)
                i.Selected = true;
            var active = new List<string>();
            // With every row selected, only the row from the "Active files" group comes back.
            ctl.GetActiveFileSearchSelected(ref active);
            Assert.Equal(new[] { "a.txt" }, active);
            // The first click on column 0 sorts ascending, putting "*.dwg" first; the second sorts
            // descending, putting "y.dwg" first.
            Call(ctl, "lvFileSearch_ColumnClick", search, new ColumnClickEventArgs(0));
            Assert.Equal("*.dwg", search.Items[0].Text);
            Call(ctl, "lvFileSearch_ColumnClick", search, new ColumnClickEventArgs(0));
            Assert.Equal("y.dwg", search.Items[0].Text);
            using (OnShown.Yes())
                Call(ctl, "lvFileSearch_KeyDown", search, new KeyEventArgs(Keys.Delete));
            Assert.Empty(search.Items);
            }

        /// <summary>
        /// Three files online in T and their local copies: the same, changed and newer, changed and older; then the
        /// search for them.
        /// </summary>
        ListView Compare(out string same, out string changed, out string older)
            {
            // The same file is a script that notes where it was started from: the stand-in for a document that opens.
            string script = "#!/bin/sh\necho \"$0\" >> '" + Path.Combine(dir, "opened.txt") + "'\n";
            // The same content both online and locally, so it compares equal.
            same = Write(dir, "same" + id + ".txt", script);
            changed = Write(dir, "changed" + id + ".txt", "version one");
            older = Write(dir, "older" + id + ".txt", "the server's");
            foreach (string f in new[] { same, changed, older })
                Demo.Upload(f, t.id);
            same = Write(local, Path.GetFileName(same), script);
            // Different, longer content and a time two hours ahead, so the local copy is newer.
            changed = Write(local, Path.GetFileName(changed), "version two, longer");
            File.SetLastWriteTime(changed, DateTime.Now.AddHours(2));
            // Different content and a time two days back, so the server's copy is newer.
            older = Write(local, Path.GetFileName(older), "old");
            File.SetLastWriteTime(older, DateTime.Now.AddDays(-2));
            ChooseProject();
            OpenT();
            ctl.addFileToActiveFileSearch(same, "", "", true);
            ctl.addFileToActiveFileSearch(changed, "", "", false);
            ctl.addFileToActiveFileSearch(older, "", "", false);
            foreach (ListViewItem i in F<ListView>("lvFileSearch").Items)
                i.Selected = true;
            // Starts the search for every selected row; it runs on a background worker.
            F<Button>("btnSok").PerformClick();
            // The control clears its bg field when the search is done, which ends the wait.
            Pump(() => F<BackgroundWorker>("bg") == null, 15);
            return F<ListView>("lvFileSearchResult");
            }

        [Fact]
        public void ComparesWithTheServer()
            {
            ListView result = Compare(out string same, out string changed, out string older);
            Assert.Null(F<BackgroundWorker>("bg"));
            var rows = result.Items.Cast<ListViewItem>().ToDictionary(i => i.Text);
            Assert.Equal(new[] { Path.GetFileName(same), "Equal" }, Row(rows[Path.GetFileName(same)]).Take(2));
            Assert.Equal("Equal Files", rows[Path.GetFileName(same)].Group.Header);
            Assert.Equal("ListCheck.png", rows[Path.GetFileName(same)].ImageKey);
            ListViewItem c = rows[Path.GetFileName(changed)];
            // The newer local copy shows "(UPLOAD)"; the location column is the project name and
            // T, separated by a backslash.
            Assert.Equal(new[] { "(UPLOAD)", "0", PName + "\\" + t.title }, new[] { c.SubItems[1].Text, c.SubItems[2].Text, c.SubItems[4].Text });
            Assert.Equal("Unlike Files", c.Group.Header);
            Assert.Equal("File_upload.png", c.ImageKey);
            Assert.Equal(new[] { "(DOWNLOAD)", "Unlike Files" }, new[] { rows[Path.GetFileName(older)].SubItems[1].Text, rows[Path.GetFileName(older)].Group.Header });
            // The search reports its count of files through EventCompleteDone.
            Assert.Contains("Files Found (not synced): 3", raised);
            // The search button is enabled again once the worker is done.
            Assert.True(F<Button>("btnSok").Enabled);
            }
        /// <summary>The part of GetFilesFromBW behind 004's licence check that an upload needs: the user and the folder.</summary>
        static void PastTheFilesGate(BwFiles f, ProjectNodeTag folder)
            {
            f.UserName = User;
            f.Password = Pw;
            f.SetActivProjektNode(folder);
            }

        /// <summary>The send dialog (006 FrmPlaceFiles): T as the target, every queued file selected, Send.</summary>
        OnShown SendToT(List<string> queued)
            {
            return new OnShown("FrmPlaceFiles", f =>
                {
                TreeView tv = Tree(Get<BwProjects>(f, "bwProjects1"));
                // T is found two levels down, as in the main folder tree.
                tv.SelectedNode = Child(tv.Nodes[0].Nodes[0], t.title);
                PastTheFilesGate(Get<BwFiles>(f, "bwFiles1"), (ProjectNodeTag)tv.SelectedNode.Tag);
                foreach (ListViewItem i in Get<ListView>(f, "listView1").Items)
                    {
                    // The dialog's rows carry the file paths in their tags; they are recorded
                    // before sending.
                    queued.Add(Slash((string)i.Tag));
                    i.Selected = true;
                    }
                Call(f, "btnOK_Click", null, EventArgs.Empty);
                });
            }

        [Fact]
        public void ActsOnTheResults()
            {
            ListView result = Compare(out string same, out string changed, out string older);
            Func<string, ListViewItem> row = n => result.Items.Cast<ListViewItem>().Single(i => i.Text == Path.GetFileName(n));
            // Item 6 copies the results as text, each row's name and direction separated by a tab.
            Menu(ctl, "lvFileSearchResult_Click", 6);
            Assert.Contains(Path.GetFileName(older) + "\t(DOWNLOAD)", Clipboard.GetText());
            // This selection stays on and older's is added later, so both files go in the download
            // below.
            row(same).Selected = true;
            string xrefsOf = null;
            using (new OnShown("FrmXrefs", f => { xrefsOf = f.Text; f.Close(); }))
                Menu(ctl, "lvFileSearchResult_Click", 2);
            Assert.NotNull(xrefsOf);
            Assert.Contains("NewXrefs", raised);

            // Download into a chosen folder.
            string to = Path.Combine(dir, "dl");
            Directory.CreateDirectory(to);
            row(older).Selected = true;
            // The target folder is set and the dialog's Finish runs with 2.
            using (new OnShown("FrmSyncToQuest", f => { Get<TextBox>(f, "txtFolder").Text = to; Call(f, "Finish", 2); }))
            using (OnShown.Yes())
                {
                Menu(ctl, "lvFileSearchResult_Click", 0);
                // Waits until the control reports the download through EventCompleteDone.
                Pump(() => raised.Contains("Download"), 15);
                }
            // The equal file arrives with its local content; the older one arrives with the
            // server's.
            Assert.Equal(File.ReadAllText(same), File.ReadAllText(Path.Combine(to, Path.GetFileName(same))));
            Assert.Equal("the server's", File.ReadAllText(Path.Combine(to, Path.GetFileName(older))));

            // Open: a row found by a pattern carries no local path, so its file is looked for in the project folder;
            // the copy there, equal to the server's, is started as it is.
            F<TextBox>("txtSearchFile").Text = "same" + id + ".*";
            F<Button>("btnAddFind").PerformClick();
            foreach (ListViewItem i in F<ListView>("lvFileSearch").Items)
                i.Selected = i.Text == "same" + id + ".*";
            F<Button>("btnSok").PerformClick();
            Pump(() => F<BackgroundWorker>("bg") == null, 15);
            // The script needs its execute bit for the open below to start it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x '" + same + "'") { UseShellExecute = false }).WaitForExit();
            string got = Path.Combine(dir, "opened.txt");
            row(same).Selected = true;
            // Item 8 opens the selected row's file.
            Menu(ctl, "lvFileSearchResult_Click", 8);
            // opened.txt is written only when the script runs.
            Pump(() => File.Exists(got), 15);
            // The script records its own path through $0, which shows which copy was started.
            Assert.Equal(same, Slash(File.ReadAllText(got).Trim()));
            }

        [Fact]
        public void SynchronizesInFrmSync()
            {
            ListView result = Compare(out string same, out string changed, out string older);
            foreach (ListViewItem i in result.Items)
                i.Selected = true;
            var boxes = new List<string>();
            string[][] queued = null;
            // The answered message boxes' texts are collected for the sync summary.
            using (OnShown.Yes(boxes))
            using (new OnShown("FrmSync", f =>
                {
                queued = Get<ListView>(f, "listView1").Items.Cast<ListViewItem>().Select(i => new[] { i.Text, i.SubItems[1].Text }).ToArray();
                Call(f, "btnSync_Click", null, EventArgs.Empty);
                }))
                Menu(ctl, "lvFileSearchResult_Click", 4);
            // Equal rows stay out; the changed file goes up, the older one comes down.
            Assert.Equal(new[] { new[] { Path.GetFileName(changed), "(UPLOAD)" }, new[] { Path.GetFileName(older), "(DOWNLOAD)" } }, queued.OrderBy(q => q[1]).Reverse());
            Assert.Contains(boxes, b => b.Contains("Uploaded Files = 1") && b.Contains("Downloaded Files = 1"));
            string m = "";
            FileVW up = bw.GetFilesFromDirectory(Pn, t.id, false, ref m).Single(f => f.name == Path.GetFileName(changed));
            // The upload of the changed file is the second version online.
            Assert.Equal(2, up.version);
            Assert.Equal("the server's", File.ReadAllText(older));
            // Synced rows leave the result list; only the equal file remains.
            Assert.Equal(new[] { Path.GetFileName(same) }, Texts(result));
            Assert.Contains("Syncronize", raised);
            }

        [Fact]
        public void SendsFilesThroughTheSendDialog()
            {
            string a = Write(dir, "send" + id + ".txt", "sent");
            ChooseProject();
            var queued = new List<string>();
            using (OnShown.Yes())
            using (SharedFiles())
            using (SendToT(queued))
                ctl.addFilesToValnetixRoom(new ArrayList { new ArrayList { a, "Host" } });
            Assert.Equal(new[] { a }, queued);
            Assert.Contains(Path.GetFileName(a), Online(t.id));
            }

        [Fact]
        public void PacksZipsAndUploads()
            {
            string src = Path.Combine(dir, "pg");
            // Two road model files with the extension in different case; both land under one
            // "*.kof" row.
            string k1 = Write(Path.Combine(src, "road"), "E6.kof", "kof 1"), k2 = Write(Path.Combine(src, "road"), "E6b.KOF", "kof 2");
            string sos = Write(Path.Combine(src, "terrain"), "ground.sos", "sos"), note = Write(src, "note.txt", "note");
            // A file of a type not chosen, which must not be listed.
            Write(src, "skip.bin", "not chosen");
            ChooseProject();
            ListView pg = F<ListView>("lvPandG");
            // btnAddRoadFiles_Click after its folder dialog (ValnetixCtrl.PackAndGoAndSearch.cs:372-374).
            ImageList img = F<ImageList>("ImgLstLocal");
            ArrayList types = ctl.FilTypesInList;
            // Fills the list, the image list and the types, as the button handler does once its
            // folder is picked.
            CyvovoCls.loopfiles(src, pg, F<ListView>("lvPredefFiles"), F<CheckBox>("chkAutoRoadFilter").Checked, ref img, ref types);
            Func<ListViewItem, string> show = i => i.Group.Header + ":" + i.Text + ":" + string.Join(",", ((ArrayList)i.Tag).Cast<string>().Select(Path.GetFileName).OrderBy(n => n));
            // One row each for the chosen type, the road models and the terrain models, each row's
            // tag listing its files.
            Assert.Equal(new[] { "Utvalgte filtyper:note.txt:note.txt", "Tilgjengelige vegmodeller:*.kof:E6.kof,E6b.KOF", "Tilgjengelige terrengmodeller:*.sos:ground.sos" },
                pg.Items.Cast<ListViewItem>().Select(show));
            Assert.Equal("Terrengmodell (SOSI)", pg.Items[2].SubItems[1].Text);

            // A drop adds other files; a model file already listed is not added again.
            string extra = Write(Path.Combine(dir, "more"), "extra.dat", "extra");
            // The drop holds one new file and k1, which is already under the "*.kof" row.
            Call(ctl, "lvPandG_DragDrop", pg, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { extra, k1 }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            // Four rows: the drop added extra.dat only.
            Assert.Equal(4, pg.Items.Count);
            Assert.Equal("Filer:extra.dat:extra.dat", show(pg.Items[3]));

            // Given without an extension; the archive is created as "pg" plus id plus ".Zip".
            F<TextBox>("txtZipFileName").Text = "pg" + id;
            F<TextBox>("txtDescription").Text = "Road package";
            var queued = new List<string>();
            using (OnShown.Yes())
            using (SharedFiles())
            using (SendToT(queued))
                Call(ctl, "btnMakeZip_Click", null, EventArgs.Empty);
            Assert.Equal("pg" + id + ".Zip", Path.GetFileName(queued.Single()));
            using (ZipArchive zip = ZipFile.OpenRead(queued.Single()))
                Assert.Equal(new[] { "E6.kof", "E6b.KOF", "extra.dat", "ground.sos", "note.txt" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
            // A zip archive's comment sits at the very end of the file, so the description is
            // expected there.
            Assert.EndsWith("Road package", System.Text.Encoding.Default.GetString(File.ReadAllBytes(queued.Single())));
            Assert.Contains("pg" + id + ".Zip", Online(t.id));
            File.Delete(queued.Single());
            }

        [Fact]
        public void RaisesTheCadHostEvents()
            {
            ChooseProject();
            OpenT();
            // With the flag set, items 11, 13, 14 and 16 raise Refresh, UnloadXrefs, ReloadXrefs
            // and BindXrefs, in that order.
            ctl.IsAcadHosted = true;
            foreach (int i in new[] { 11, 13, 14, 16 })
                Menu(ctl, "lvFileSearch_Click", i);
            // The grid's "XrefsDone" notice comes out as "Refresh"; the folder tree's event is
            // passed on under its own reason.
            Call(Files, "OnUpDownDone", new BwFiles.UpDownArgs("XrefsDone", "", new ArrayList()));
            Call(Folders, "OnEventCompleteDone", new BwProjects.EventCompleteArgs("CopyLocalCompleted", "OK", new ArrayList()));
            Assert.Equal(new[] { "Refresh", "UnloadXrefs", "ReloadXrefs", "BindXrefs", "Refresh", "CopyLocalCompleted" }, raised);

            // Not hosted in AutoCAD: the same items and the xref notice raise nothing.
            raised.Clear();
            // The folder-tree event is not repeated here; only the four items and the xref notice
            // are checked.
            ctl.IsAcadHosted = false;
            foreach (int i in new[] { 11, 13, 14, 16 })
                Menu(ctl, "lvFileSearch_Click", i);
            Call(Files, "OnUpDownDone", new BwFiles.UpDownArgs("XrefsDone", "", new ArrayList()));
            Assert.Empty(raised);
            }

        [Fact]
        public void AnswersTheHostCalls()
            {
            ChooseProject();
            OpenT();
            // A file not in T cannot be fetched.
            Assert.False(ctl.GetFileFromValnetix(Pn, t.title, "x.txt"));
            string a = Write(dir, "saved" + id + ".txt", "saved");
            bool uploaded = false;
            // OR-ed so a later, different reason does not reset the flag once the upload is done.
            Files.UpDownDone += (s, e) => uploaded |= e.reason == "UploadDone";
            using (SharedFiles())
                {
                // Saves into the folder open in the grid, T.
                ctl.SaveFilesToBW(new ArrayList { a });
                Pump(() => uploaded, 15);
                }
            Assert.Contains(Path.GetFileName(a), Online(t.id));
            // Lists T again so the new file shows in the grid.
            OpenT();
            // Exactly one row is selected, so GetSelectedFiles must return just that file.
            Grid(Files).ClearSelection();
            Grid(Files).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Name"].Value == Path.GetFileName(a)).Selected = true;
            Assert.Equal(new[] { Path.GetFileName(a) }, ctl.GetSelectedFiles().Select(f => f.fileName));

            // Without the caption the exit picture is hidden and the panel's top padding is 0.
            ctl.ShowCtrCaption = false;
            Assert.False(F<PictureBox>("pictureExit").Visible);
            Assert.Equal(0, F<BSE.Windows.Forms.Panel>("panel1").Padding.Top);
            ctl.ShowCtrCaption = true;
            Assert.True(F<PictureBox>("pictureMax").Visible);
            ctl.startTipsWS();
            // The service endpoint comes from the registry setting under Services.
            Assert.Equal(RegistryHelper.GetSetting2(Common, "Services", "TipsBasic", ""), F<ServiceTFMClient>("fsClient").Endpoint.Address.Uri.ToString());
            // The count ends up in the timer's Tag; the timer is expected to stop itself
            // afterwards.
            ctl.ShowaddFileToWaitingRoomToolTip(2);
            Assert.Equal("2", F<System.Windows.Forms.Timer>("timer1").Tag);
            Pump(() => !F<System.Windows.Forms.Timer>("timer1").Enabled, 15);
            Assert.False(F<System.Windows.Forms.Timer>("timer1").Enabled);
            }
        }
    }
