/*
 * Tests the place-files form against a live document server prepared by Demo.Start, which logs in
 * and records settings to restore later. The constructor and Dispose bracket each test: the
 * synchronization context is cleared, and afterwards the form is closed, the session ended, the
 * kept settings restored and the temp folder removed. The upload test queues two files and picks a
 * newly made project folder in the form's tree. It then sends each file through Send and checks
 * the server listing and the form's grid. Send installs a context that runs posted work on the
 * form's thread and answers the dialogs, then pumps until FilesIsSendt turns true. The sort test
 * orders the queue with ListViewColumnSorter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Bw_Common;
using BwFilesCtrl;
using BwLocateAndAnalyse;
using BwProjectCtrl;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using Xunit;
using static Tests.Demo;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>006's place/send dialog as 005 opens it, against the document-server stand-in (stubs/start.sh).</summary>
    [Collection("Bw_Common")]
    public class FrmPlaceFilesTests : IDisposable
        {
        /// <summary>
        /// A fresh folder per test instance keeps runs apart; Dispose deletes it with everything
        /// queued in it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "BwPlace" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled by Demo.Start with objects that put back the changed settings; they are disposed
        /// only after logout.
        /// </summary>
        readonly List<IDisposable> kept = new List<IDisposable>();
        readonly ValneTixBLL bw;
        readonly FrmPlaceFiles frm = new FrmPlaceFiles();

        public FrmPlaceFilesTests()
            {
            // Send leaves its own context installed, so each test starts by clearing whatever an
            // earlier test left behind.
            SynchronizationContext.SetSynchronizationContext(null);
            bw = Demo.Start(dir, Path.Combine(dir, "root"), kept);
            }

        public void Dispose()
            {
            SynchronizationContext.SetSynchronizationContext(null);
            // The form and the session are closed before settings are restored, and the folder is
            // deleted last.
            frm.Dispose();
            bw.Logout();
            kept.ForEach(k => k.Dispose());
            Directory.Delete(dir, true);
            }

        /// <summary>
        /// Each queued file holds its own name as content, so it is non-empty; the form's queue
        /// gets its full path with status "Added".
        /// </summary>
        void Queue(string name)
            {
            File.WriteAllText(Path.Combine(dir, name), name);
            frm.AddFilesToQue(Path.Combine(dir, name), "Added");
            }

        /// <summary>
        /// Looked up by control name on every access, so it always reflects the form's current
        /// list.
        /// </summary>
        ListView Files { get { return Get<ListView>(frm, "listView1"); } }

        [Fact]
        public void UploadsTheQueueIntoTheChosenFolder()
            {
            // A 10-character random suffix gives each run a new folder under the project's top
            // directory, so the final listing holds only this run's three files.
            DirVW t = bw.MakeFileDirectory(Pn, new DirVW { title = "T" + Guid.NewGuid().ToString("N").Substring(0, 10), parentHierarchyNode = bw.GetTopDirectory(Pn).id });
            File.WriteAllText(Path.Combine(dir, "old.txt"), "online before");
            // One file is already online, so the first listing of T has exactly one row, old.txt.
            Demo.Upload(Path.Combine(dir, "old.txt"), t.id);
            string m = "";
            frm.SetLanguage("Send to Valnetix", new ArrayList());
            Queue("a.txt");
            Queue("b.txt");
            // Credentials and the active project node are given before SetUpForm and Show.
            frm.UserName = User;
            frm.Password = Pw;
            frm.ActivProjektNode = new ProjectNodeTag { Id = 1, Name = PName, ProjectNumber = Pn, IsProject = true, Level = 1 };
            frm.SetUpForm();
            frm.Show();
            Assert.True(Files.AllowDrop);

            // Choosing T lists it through GetFilesFromBW, which stops at its licence check (BwFiles.cs:477).
            BwFiles grid = Get<BwFiles>(frm, "bwFiles1");
            TreeView tree = Get<TreeView>(Get<BwProjects>(frm, "bwProjects1"), "dbTreeView1");
            // Single throws unless exactly one child of the first root's first child carries T's
            // title.
            TreeNode n = tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(x => x.Text == t.title);
            tree.SelectedNode = n;
            DataGridView rows = Get<DataGridView>(grid, "dataGridView1");
            Assert.Equal(0, rows.Rows.Count);

            // What GetFilesFromBW does after the check, for T (BwFiles.cs:481-564). Then each queued file is sent
            // on its own: the metadata dialog that ends an upload (EditMetaSharedFiles.FillData) fails for two
            // new files at once under Mono, whose grid raises no RowsAdded for bound rows (BwFiles.cs:826).
            Demo.ListBehindTheCheck(grid, n);
            Assert.Equal("old.txt", rows.Rows[0].Cells["Name"].Value);
            foreach (string name in new[] { "a.txt", "b.txt" })
                {
                // Only the one selected item is sent per round; the assertion below checks that
                // the send removed it from the queue.
                Files.Items.Cast<ListViewItem>().Single(i => i.Text == name).Selected = true;
                Send();
                Assert.DoesNotContain(Files.Items.Cast<ListViewItem>(), i => i.Text == name);
                }
            // Sorted, so the server's order does not matter: old.txt plus the two sent files.
            Assert.Equal(new[] { "a.txt", "b.txt", "old.txt" }, bw.GetFilesFromDirectory(Pn, t.id, false, ref m).Select(f => f.name).OrderBy(s => s));
            Assert.False(frm.Visible);
            // Listing again shows the grid picks up the uploaded files next to old.txt.
            Demo.ListBehindTheCheck(grid, n);
            Assert.Equal(new[] { "a.txt", "b.txt", "old.txt" }, rows.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Name"].Value).OrderBy(s => s));
            }

        /// <summary>The send button, answered Yes and OK; the upload reports its end on the UI thread.</summary>
        void Send()
            {
            // Reset so the pump waits for this send and not a flag left true by the previous one.
            frm.FilesIsSendt = false;
            // The confirmation is answered Yes and the metadata dialog is closed through its OK
            // handler.
            using (OnShown.Yes())
            using (new OnShown("EditMetaSharedFiles", f => Call(f, "btnOK_Click", null, EventArgs.Empty)))
                {
                // Set inside the using blocks so the upload's completion is posted to the form's
                // thread, where Pump processes it.
                SynchronizationContext.SetSynchronizationContext(new WorkersOnUi(frm));
                Call(frm, "btnOK_Click", null, EventArgs.Empty);
                // Pump may give up at its limit of 10, so the flag is asserted again after the
                // block.
                Pump(() => frm.FilesIsSendt, 10);
                }
            Assert.True(frm.FilesIsSendt);
            }

        [Fact]
        public void SortsTheQueueByAColumn()
            {
            // 005 sorts its file lists with ListViewColumnSorter (ValnetixCtrl.cs:373, ValnetixCtrl.SearchLists.cs:359).
            Queue("b.txt");
            Queue("C.txt");
            Queue("a.txt");
            frm.Show();
            var sorter = new ListViewColumnSorter();
            Files.ListViewItemSorter = sorter;
            Func<string[]> names = () => Files.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
            sorter.Order = SortOrder.Ascending;
            Files.Sort();
            // C.txt sorts last, so the comparison ignores case; an ordinal comparison would put
            // "C" (0x43) before "a" (0x61).
            Assert.Equal(new[] { "a.txt", "b.txt", "C.txt" }, names());
            sorter.Order = SortOrder.Descending;
            Files.Sort();
            Assert.Equal(new[] { "C.txt", "b.txt", "a.txt" }, names());
            sorter.SortColumn = 4;
            sorter.Order = SortOrder.None;
            // With Order None, Compare returns 0 for the first and last items even after the sort
            // column changes.
            Assert.Equal(0, sorter.Compare(Files.Items[0], Files.Items[2]));
            }
        }
    }
