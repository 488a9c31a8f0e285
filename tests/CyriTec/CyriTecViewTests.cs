/*
 * Drives the CyriTecView control on a host form against a WebDAV server whose addresses come from
 * the Services settings. Private controls, fields and handlers are reached by name through
 * UiHelp's Get and Call, and every asynchronous step is awaited with Until, which pumps messages
 * and then asserts. Tests put files on the server with raw HTTP requests and record every name
 * they create and every temporary directory, so Dispose can delete them. Message boxes are
 * answered by an OnShown watcher, and the registry values a remembered login writes are held in
 * Keep objects that are disposed at teardown. Belonging to the Bw_Common collection keeps these
 * tests from running in parallel with others of that collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Bw_Common;
using CyriTec;
using Webdav;
using Xunit;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>001: the jobs of CyriTecView against the WebDAV stand-in (stubs/WebDav, started by stubs/start.sh).</summary>
    [Collection("Bw_Common")]
    public class CyriTecViewTests : IDisposable
        {
        /// <summary>
        /// The server's run directory: its stored files and its received-tips log are read directly
        /// from here.
        /// </summary>
        static readonly string run = Environment.GetEnvironmentVariable("BWSTUBS_RUN")
            ?? Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".cache", "bwstubs");
        static string Setting(string name) { return RegistryHelper.GetSetting2(Keep.Common, "Services", name, ""); }
        /// <summary>
        /// Static, so the host is read once per run and shared by all tests.
        /// </summary>
        static readonly string dav = Setting("WebDavHost");
        readonly CyriTecView view = new CyriTecView();
        readonly Form host;
        readonly List<string> made = new List<string>(), dirs = new List<string>();
        /// <summary>
        /// The two registry values a remembered login writes; Dispose disposes them after each
        /// test.
        /// </summary>
        readonly Keep un = new Keep(Keep.Common + "\\AutocadWs", "Un"), pw = new Keep(Keep.Common + "\\AutocadWs", "Pw");

        // Answers Yes where it is asked, closes any other message box (a failure then fails its test instead of waiting).
        readonly OnShown boxes = new OnShown("MessageBoxForm", f =>
            {
            // '&' marks an access key in a button text, so "&Yes" counts as "Yes".
            Button yes = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == "Yes");
            if (yes != null) yes.PerformClick(); else f.Close();
            });

        public CyriTecViewTests() { host = Host(view); }

        public void Dispose()
            {
            // The order matters: the watcher and host go first, then the finalizers run while
            // nothing paints, and only then are server files and local directories removed.
            boxes.Dispose();
            host.Dispose();
            // The thumbnails are finalized here, while nothing paints (see BwFilesTests.Dispose).
            GC.Collect();
            GC.WaitForPendingFinalizers();
            un.Dispose();
            pw.Dispose();
            foreach (string name in made)
                try { Send("DELETE", "/" + Uri.EscapeDataString(name)).Close(); } catch (WebException) { }
            foreach (string dir in dirs)
                Directory.Delete(dir, true);
            }

        static void Until(Func<bool> done)
            {
            // Pump stops when done is true or at its limit, and the assertion turns a timeout into
            // a failure instead of a hang.
            Pump(done, 12);
            Assert.True(done());
            }

        static HttpWebResponse Send(string method, string path, byte[] body = null)
            {
            HttpWebRequest r = (HttpWebRequest)WebRequest.Create(dav + path);
            r.Method = method;
            r.Headers.Set("Authorization", "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("demo:demo")));
            // Only calls with a body, such as PUT, write one; GetResponse throws WebException on
            // an error status, which the delete test relies on.
            if (body != null) using (Stream s = r.GetRequestStream()) s.Write(body, 0, body.Length);
            return (HttpWebResponse)r.GetResponse();
            }

        string LocalFile(string name, int size)
            {
            string dir = Path.Combine(Path.GetTempPath(), "cyritec-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            dirs.Add(dir);
            // Bytes 0, 1, 2 and on, wrapping at 256, so the file has exactly the given size, which
            // the size field is later checked against.
            File.WriteAllBytes(Path.Combine(dir, name), Enumerable.Range(0, size).Select(i => (byte)i).ToArray());
            // Uploads put the file at the server root under this name, so it is recorded for
            // deletion there.
            made.Add(name);
            return Path.Combine(dir, name);
            }

        TreeView Tree { get { return Get<TreeView>(view, "webdavFilesView"); } }
        TreeNode Root { get { return Tree.Nodes[0]; } }
        static TreeNode Child(TreeNode n, string text) { return n.Nodes.Cast<TreeNode>().FirstOrDefault(c => c.Text == text); }
        /// <summary>
        /// Read by reflection from the node's runtime type, which has an Info property.
        /// </summary>
        static WebdavItemInfo Info(TreeNode n) { return (WebdavItemInfo)n.GetType().GetProperty("Info").GetValue(n); }

        void Connect()
            {
            Get<TextBox>(view, "usernameFld").Text = "demo";
            Get<TextBox>(view, "passwordFld").Text = "demo";
            Get<Button>(view, "connectBtn").PerformClick();
            // A "Drawings" child under the root shows that the first listing has arrived.
            Until(() => Child(Root, "Drawings") != null);
            }

        TreeNode Select(TreeNode n)
            {
            Tree.SelectedNode = n;
            // Lets the selection handlers run before the caller asserts on the fields they fill.
            Application.DoEvents();
            return n;
            }

        [Fact]
        public void ConnectsToTheSettingsHostAndDisconnects()
            {
            Assert.Equal(dav, Get<TextBox>(view, "hostFld").Text);
            Connect();
            Assert.True(Get<Button>(view, "disconnectBtn").Visible);
            Assert.Equal(dav + "/", Root.Name);
            Assert.NotNull(Child(Root, "My Folder"));
            Assert.NotNull(Child(Root, "logo.png"));
            Get<Button>(view, "disconnectBtn").PerformClick();
            Assert.True(Get<Button>(view, "connectBtn").Visible);
            // After disconnecting, the root keeps only one placeholder node.
            Assert.Equal(new[] { "---- empty ----" }, Root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            }

        [Fact]
        public void RemembersTheLoginScrambledAndForgetsItOnDelete()
            {
            Get<CheckBox>(view, "chkRememberMe").Checked = true;
            Connect();
            // The user name is stored as its Scramble form, and the password is not stored as
            // plain text.
            Assert.Equal("demo".Scramble(), RegistryHelper.GetSetting2(Keep.Common, "AutocadWs", "Un", ""));
            Assert.NotEqual("demo", RegistryHelper.GetSetting2(Keep.Common, "AutocadWs", "Pw", ""));
            Get<Button>(view, "disconnectBtn").PerformClick();
            Get<TextBox>(view, "usernameFld").Text = Get<TextBox>(view, "passwordFld").Text = "";
            // Double-clicking the user field fills both fields back from the stored values.
            Call(view, "usernameFld_DoubleClick", null, EventArgs.Empty);
            Assert.Equal("demo", Get<TextBox>(view, "usernameFld").Text);
            Assert.Equal("demo", Get<TextBox>(view, "passwordFld").Text);
            Call(view, "usernameFld_KeyDown", null, new KeyEventArgs(Keys.Delete));
            // With "x" as default, these pass only if each value reads back as an empty string.
            Assert.Equal("", RegistryHelper.GetSetting2(Keep.Common, "AutocadWs", "Un", "x"));
            Assert.Equal("", RegistryHelper.GetSetting2(Keep.Common, "AutocadWs", "Pw", "x"));
            }

        [Fact]
        public void BrowsesIntoAFolderWhoseNameIsEscaped()
            {
            Connect();
            TreeNode folder = Child(Root, "My Folder");
            folder.Expand();
            // Expanding starts an asynchronous listing, so the child is awaited before the names
            // are checked.
            Until(() => Child(folder, "site view.png") != null);
            Assert.Equal(new[] { "site view.png" }, folder.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The relative path keeps the escaped form, with %20 for each space.
            Assert.Equal("/My%20Folder/site%20view.png", Info(folder.Nodes[0]).RelativePath);
            }

        [Fact]
        public void ShowsAFilesPropertiesAndThumbnail()
            {
            // A '+' in a name is shown as it is in the file's XML, not as a space.
            string plus = "x+y " + Guid.NewGuid().ToString("N") + ".txt";
            made.Add(plus);
            // EscapeDataString sends the '+' as %2B, so the server stores it as a '+' and not a
            // space.
            Send("PUT", "/" + Uri.EscapeDataString(plus), new byte[] { 1 }).Close();
            Connect();
            Select(Child(Root, plus));
            Assert.Contains(">" + plus + "</", Get<RichTextBox>(view, "xmlTextBox").Text);
            TreeNode folder = Child(Root, "My Folder");
            folder.Expand();
            Until(() => Child(folder, "site view.png") != null);
            Select(Child(folder, "site view.png"));
            Assert.Equal("site view.png", Get<TextBox>(view, "txtName").Text);
            Assert.True(int.Parse(Get<TextBox>(view, "txtFileSize").Text) > 0);
            // The created time ends in "Z" and the edited time in "GMT", as the two values arrive
            // in different formats.
            Assert.EndsWith("Z", Get<TextBox>(view, "txtFileCreated").Text);
            Assert.EndsWith("GMT", Get<TextBox>(view, "txtFileEdited").Text);
            PictureBox thumb = Get<PictureBox>(view, "thumbnailBox");
            // The thumbnail loads on its own, so the test waits for an image 40 pixels wide.
            Until(() => thumb.Image != null && thumb.Image.Width == 40);
            Assert.True(Get<Button>(view, "openBtn").Enabled);
            }

        [Fact]
        public void UploadsDroppedFilesOneAfterTheOtherAndAPastedOne()
            {
            Connect();
            string a = LocalFile("drop a " + Guid.NewGuid().ToString("N") + ".dwg", 9000), b = LocalFile("drop " + Guid.NewGuid().ToString("N") + ".pdf", 5000);
            // The drop handler is called directly with a file list of two paths, as a drag from
            // the shell would bring.
            Call(view, "webdavFilesView_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { a, b }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Until(() => Child(Root, Path.GetFileName(a)) != null && Child(Root, Path.GetFileName(b)) != null);
            // The upload list holds one row per dropped file, in drop order, with its state in the
            // second column.
            Assert.Equal(new[] { "Completed", "Completed" }, Get<ListView>(view, "lwFiles").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            string c = LocalFile("pasted " + Guid.NewGuid().ToString("N") + ".png", 3000);
            // Pasting reads a file list from the clipboard when Ctrl+V reaches the tree.
            Clipboard.SetDataObject(new DataObject(DataFormats.FileDrop, new[] { c }));
            Call(view, "webdavFilesView_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.V));
            Until(() => Child(Root, Path.GetFileName(c)) != null);
            // The upload panel is hidden once the queue is done.
            Assert.False(Get<Panel>(view, "panelUpload").Visible);
            Select(Child(Root, Path.GetFileName(a)));
            Assert.Equal("9000", Get<TextBox>(view, "txtFileSize").Text);
            }

        [Fact]
        public void CopiesAndMovesAFileIntoAFolder()
            {
            string name = "copied " + Guid.NewGuid().ToString("N") + ".txt", disk = Path.Combine(run, "webdav");
            // All three places the file passes through are recorded, so whichever copies remain
            // are deleted at teardown.
            made.AddRange(new[] { name, "Drawings/" + name, "My Folder/" + name });
            Send("PUT", "/" + Uri.EscapeDataString(name), new byte[] { 1, 2, 3 }).Close();
            Connect();
            Select(Child(Root, name));
            Call(view, "copyBtn_Click", null, EventArgs.Empty);
            Select(Child(Root, "Drawings"));
            Call(view, "pasteBtn_Click", null, EventArgs.Empty);
            // The flag is set again when the paste has finished, so it marks the end of the copy.
            Until(() => Get<bool>(view, "_fsOpsEnabled"));
            Assert.True(File.Exists(Path.Combine(disk, "Drawings", name)));
            // The copy is moved on (Mono's thumbnail box refuses a second load while the tree is cleared under a
            // selected node, so the root, which the move of a top file lists again, is left out).
            Until(() => Child(Child(Root, "Drawings"), name) != null);
            Select(Child(Child(Root, "Drawings"), name));
            Call(view, "cutBtn_Click", null, EventArgs.Empty);
            Select(Child(Root, "My Folder"));
            Call(view, "pasteBtn_Click", null, EventArgs.Empty);
            Until(() => Get<bool>(view, "_fsOpsEnabled"));
            Assert.True(File.Exists(Path.Combine(disk, "My Folder", name)));
            // A move leaves no file in the source folder.
            Assert.False(File.Exists(Path.Combine(disk, "Drawings", name)));
            }

        [Fact]
        public void DeletesTheSelectedFileAfterYes()
            {
            string name = "to delete " + Guid.NewGuid().ToString("N") + ".dwg";
            Send("PUT", "/" + Uri.EscapeDataString(name), new byte[10]).Close();
            made.Add(name);
            Connect();
            Select(Child(Root, name));
            // The delete asks a yes/no question, which the watcher answers with Yes.
            Get<Button>(view, "deleteBtn").PerformClick();
            // Waits for the relisting itself: the file gone while "logo.png" and other nodes are
            // present, not a moment when the tree is empty.
            Until(() => Root.Nodes.Count > 1 && Child(Root, name) == null && Child(Root, "logo.png") != null);
            WebException gone = Assert.Throws<WebException>(() => Send("PROPFIND", "/" + Uri.EscapeDataString(name)));
            // The deleted file is not found, so PROPFIND gets 404, which surfaces as a
            // WebException.
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)gone.Response).StatusCode);
            }

        [Fact]
        public void OpensInTheWebEditorAfterSigningIn()
            {
            // As OpenInWSHandler.Authanticate sends it; its callback then opens the URL, which Process.Start cannot under Mono 6.8.
            object handler = Activator.CreateInstance(typeof(CyriTecView).Assembly.GetType("WebdavSample.WebdavManager.OpenInWSHandler"), true);
            Assert.Equal(Setting("WebDavOpen"), Get<string>(handler, "OPEN_IN_WS_URL"));
            // Sets the private path the handler would have before signing in.
            handler.GetType().GetField("_relativePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(handler, "/logo.png");
            string basic = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("demo:demo"));
            HttpWebRequest signIn = (HttpWebRequest)WebRequest.Create(Get<string>(handler, "AUTHENTICATE_URL"));
            signIn.Headers.Set("Authorization", basic + "\r\n");
            IAsyncResult signedIn = signIn.BeginGetResponse(null, signIn);
            Until(() => signedIn.IsCompleted);
            // Call goes through reflection, which wraps the exception; the inner one comes from
            // opening the URL inside doOpen.
            Exception e = Assert.Throws<TargetInvocationException>(() => Call(handler, "AuthCallback", signedIn)).InnerException;
            Assert.IsType<Win32Exception>(e);
            Assert.Contains("doOpen", e.StackTrace);
            // Does by hand what doOpen would: fetch a token from the auth address, then ask the
            // open page for the path with that token, and the page shows the path.
            string token = new WebClient { Headers = { { "Authorization", basic } } }.DownloadString(Setting("WebDavAuth"));
            string page = new WebClient().DownloadString(Setting("WebDavOpen") + "?path=" + Uri.EscapeDataString("/logo.png") + "&token=" + token);
            Assert.Contains("<p id=\"path\">/logo.png</p>", page);
            }

        [Fact]
        public void OpensTheSiteFromTheSetting()
            {
            // Process.Start of a URL fails under Mono 6.8: the job ends there, with the address of the setting.
            Assert.IsType<Win32Exception>(Assert.Throws<TargetInvocationException>(() => Call(view, "btnOpenWs_Click", null, EventArgs.Empty)).InnerException);
            // The site address of the setting serves a page naming the WebDAV host.
            Assert.Contains("WebDAV host", new WebClient().DownloadString(Setting("WebDavSite")));
            }

        [Fact]
        public void UsageLogIsRefusedAndTheControlStaysUsable()
            {
            string received = Path.Combine(run, "tips-received.txt");
            // The server appends every received usage line to this file, so its line count before
            // the test is the base.
            int before = File.Exists(received) ? File.ReadAllLines(received).Length : 0;
            view.SetWsTipsConnection("BwStart", 42, "ann");
            Connect();
            Get<Button>(view, "disconnectBtn").PerformClick();
            Connect();
            // Two connects add no line, and the second connect shows the control still works after
            // the refused log.
            Assert.Equal(before, File.Exists(received) ? File.ReadAllLines(received).Length : 0);
            }

        [Fact]
        public void UploaderFormIsJoined()
            {
            FrmWsUploader frm = Get<FrmWsUploader>(view, "frmUp");
            // With an empty queue the next file is an empty string.
            Assert.Equal("", Call(view, "GetFileForUpload"));
            frm.Show();
            frm.AddFiles(new List<string> { "a.dwg", "b.dwg" });
            Assert.Equal("a.dwg", Call(view, "GetFileForUpload"));
            // SetStaus moves the queue on to the next file; after the last one the form is hidden.
            frm.SetStaus();
            Assert.Equal("b.dwg", Call(view, "GetFileForUpload"));
            frm.SetStaus();
            Assert.Equal("", Call(view, "GetFileForUpload"));
            Assert.False(frm.Visible);
            }

        [Fact]
        public void PropfindListsChildrenWithoutTheFolderItself()
            {
            WebDAVClient client = new WebDAVClient(dav, "demo", "demo");
            var got = new List<Tuple<string, List<WebdavItemInfo>>>();
            // The event can arrive on another thread, so the list is locked while adding.
            client.PropfindComplete += (href, ok, status, body, files) => { lock (got) got.Add(Tuple.Create(href, files)); };
            // An empty path lists the root.
            client.Propfind("");
            Until(() => got.Count == 1);
            client.Propfind("/My%20Folder/");
            Until(() => got.Count == 2);
            Assert.Equal(dav + "/", got[0].Item1);
            WebdavItemInfo folder = got[0].Item2.Single(i => i.Name == "My Folder"), logo = got[0].Item2.Single(i => i.Name == "logo.png");
            Assert.True(folder.IsFolder);
            // A folder gets an absolute Href, an escaped relative path and no thumbnail address.
            Assert.Equal(new[] { dav + "/My%20Folder/", "/My%20Folder/", "" }, new[] { folder.Href, folder.RelativePath, folder.ThumbnailUrl });
            Assert.Contains("My Folder/", folder.XmlStr);
            Assert.False(logo.IsFolder);
            Assert.Equal("/logo.png", logo.RelativePath);
            // A file gets a thumbnail address under /thumb/.
            Assert.EndsWith("/thumb/logo.png", logo.ThumbnailUrl);
            Assert.Equal(dav + "/My%20Folder/", got[1].Item1);
            // Listing "My Folder" gives only its child, without an entry for the folder itself.
            Assert.Equal(new[] { "site view.png" }, got[1].Item2.Select(i => i.Name));
            }
        }
    }
