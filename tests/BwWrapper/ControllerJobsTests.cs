/*
 * Runs the wrapper's document-server jobs end to end against one project of one user. The
 * constructor reads the endpoint from the current user's registry, logs in a shared client and
 * fetches the project's top folder. Each test then builds its own folders and files under that top
 * with GUID-based names, so a rerun against the same server never meets an earlier name. Uploads
 * and downloads go through BwMetods, which takes the user and password on every call, while
 * listing, metadata and version checks use the logged-in client. Results are checked against the
 * wrapper's status strings, such as "200 OK", "500 ERROR" and "Equal - OK".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using Microsoft.Win32;
using Xunit;

namespace Tests
    {
    /// <summary>The 009 jobs that need the document server, against the stand-in that stubs/start.sh starts.</summary>
    public class ControllerJobsTests : IDisposable
        {
        // A user and project of stubs/ControllerService/users.json.
        const string User = "demo", Pw = "demo", Pn = "P-1001";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test writes into its own temporary
        /// directory, and Dispose deletes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "BwJobs" + Guid.NewGuid().ToString("N"));
        readonly ValneTixBLL bw;
        readonly DirVW top;

        public ControllerJobsTests()
            {
            // The endpoint is a static setting, so it is set before the first client is built; a
            // missing key or value gives null, which the next line turns into an exception naming
            // the script to run.
            var ep = Registry.CurrentUser.OpenSubKey(@"Software\CyvovoMibeRo\Valnetix\Common\\Services")?.GetValue("Controller");
            ValneTixBLL.EndPoint = ep as string ?? throw new InvalidOperationException("no Controller setting: run stubs/start.sh");
            Directory.CreateDirectory(dir);
            bw = new ValneTixBLL(ValneTixBLL.EndPoint);
            string reason = "";
            // On failure Login returns false and fills reason, which then becomes the assertion
            // message.
            Assert.True(bw.Login(User, Pw, ref reason), reason);
            top = bw.GetTopDirectory(Pn);
            }

        public void Dispose()
            {
            // Logs out the shared session first, then removes the directory with everything Write
            // and the downloads put there.
            bw.Logout();
            Directory.Delete(dir, true);
            }

        /// <summary>
        /// The first 10 hex digits of a new GUID, so each name is unique for each call.
        /// </summary>
        static string Unique() { return Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>
        /// The returned folder carries the id the server assigned, which tests pass as the parent
        /// of nested folders and as the upload target.
        /// </summary>
        DirVW NewFolder(int parent) { return bw.MakeFileDirectory(Pn, new DirVW { title = "T" + Unique(), parentHierarchyNode = parent }); }

        string Write(string name, byte[] data)
            {
            File.WriteAllBytes(Path.Combine(dir, name), data);
            return Path.Combine(dir, name);
            }

        /// <summary>
        /// Seeded, so the same size and seed always give the same bytes; different seeds give the
        /// differing contents the version test needs.
        /// </summary>
        static byte[] Bytes(int n, int seed)
            {
            var b = new byte[n];
            new Random(seed).NextBytes(b);
            return b;
            }

        /// <summary>
        /// With checkMd5 true the wrapper compares the file with the stored one and reports "Equal
        /// - OK" instead of sending an equal file.
        /// </summary>
        string Upload(string local, int folderId, bool checkMd5 = false)
            {
            string status = "";
            new BwMetods().BW_UploadeFile(User, Pw, local, Pn, folderId, "", checkMd5, false, ref status);
            return status;
            }

        [Fact]
        public void LogsInAndRefusesAWrongPassword()
            {
            string reason = "";
            // A wrong password fails with the reason "500 ERROR", and an unknown user fails too.
            Assert.False(new ValneTixBLL(ValneTixBLL.EndPoint).Login(User, "wrong", ref reason));
            Assert.Equal("500 ERROR", reason);
            Assert.False(new ValneTixBLL(ValneTixBLL.EndPoint).Login("nobody", Pw, ref reason));
            // The session is the cookie of authenticate: a client without one is refused.
            Assert.ThrowsAny<FaultException>(() => new ValneTixBLL(ValneTixBLL.EndPoint).ValnetixWS.getProjects());
            Assert.NotNull(bw.GetProjects());
            // The client of a login keeps its session.
            Assert.NotNull(bw.ValnetixWS.getProjects());
            }

        [Fact]
        public void ListsTheProjectsOfTheUser()
            {
            var trv = new TreeView();
            new BwMetods().FillProjectList(bw.GetProjects(), trv);
            Assert.Equal(new[] { "Demo project", "Second project" }, trv.Nodes.Cast<TreeNode>().Select(n => n.Text));
            var tag = (ProjectNodeTag)trv.Nodes["1"].Tag;
            Assert.Equal("P-1001", tag.ProjectNumber);
            Assert.Equal(2, bw.GetProjects()[1].metadataTemplateID);

            var reader = new ValneTixBLL(ValneTixBLL.EndPoint);
            string reason = "";
            Assert.True(reader.Login("reader", "reader", ref reason), reason);
            Assert.Equal(new[] { "P-1002" }, reader.GetProjects().Select(p => p.projectNumber));
            // A user without access to the project gets a top folder with id 0 rather than an
            // exception.
            Assert.Equal(0, reader.GetTopDirectory(Pn).id);
            reader.Logout();
            }

        [Fact]
        public void MakesRenamesAndWalksFolders()
            {
            Assert.Equal(0, top.parentHierarchyNode);
            Assert.Equal(top.id, bw.GetTopDirFromOldDb(Pn).id);
            DirVW a = NewFolder(top.id), b = NewFolder(a.id);
            Assert.Equal(a.id, b.parentHierarchyNode);
            // childCount is 1 because b was made under a.
            Assert.Contains(bw.GetSubDirectories(Pn, top.id), d => d.id == a.id && d.title == a.title && d.childCount == 1);
            Assert.Equal(0, bw.GetDirectory(Pn, 0).id);
            // Only id and title are filled in, so the update renames the folder found by id.
            Assert.Equal("200 OK", bw.UpdateDirectory(Pn, new DirVW { id = b.id, title = b.title + "x" }));
            // Titles are joined from the top down with backslashes, e.g. "Top\Tabc\Tdefx" for top
            // "Top", a "Tabc" and b renamed to "Tdefx".
            Assert.Equal(top.title + "\\" + a.title + "\\" + b.title + "x", new BwEnums().New_BwGetFullPath(bw, Pn, bw.GetDirectory(Pn, b.id)));
            }

        [Fact]
        public void UploadsListsDownloadsAndVersionsAFile()
            {
            DirVW folder = NewFolder(top.id);
            string name = "f" + Unique() + ".bin";
            string local = Write(name, Bytes(200000, 1));
            Assert.Equal("200 OK", Upload(local, folder.id));
            string err = "";
            // The folder is new, so the upload is its only file.
            FileVW listed = bw.GetFilesFromDirectory(Pn, folder.id, false, ref err).Single();
            Assert.Equal(name, listed.name);
            Assert.Equal(".bin", listed.type);
            Assert.Equal(200000, listed.size);
            Assert.Equal(new MD5().MD5Hash(local), listed.metadata.MD5);
            Assert.Equal(folder.id, bw.GetFileDirectory(listed.id).id);

            string down = Path.Combine(dir, "down"), status = "";
            // The call returns the path of the file it wrote, which is compared byte for byte with
            // the upload.
            string got = new BwMetods().BW_DownloadFile(User, Pw, Pn, folder.id, listed.id, DateTime.Now, down, ref status, down, 0, false, false, false, false, "");
            Assert.Equal("Completed. OK", status);
            Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(got));

            // The same name again is a new version of the same file; an equal file is not sent.
            Write(name, Bytes(3000, 2));
            // The same local path now holds 3000 other bytes, so this upload becomes version 2,
            // and the next, unchanged, is not sent.
            Assert.Equal("200 OK", Upload(local, folder.id, true));
            Assert.Equal("Equal - OK", Upload(local, folder.id, true));
            FileVW v2 = bw.GetFile(Pn, listed.id, true);
            Assert.Equal(2, v2.version);
            Assert.Equal(File.ReadAllBytes(local), v2.dataHandler);
            // Version 2 was uploaded by the user, and asking for version 3 gives "500 ERROR",
            // which shows the "Equal - OK" upload made no version.
            Assert.Equal(User, bw.GetFileUploaderName(Pn, listed.id, 2));
            Assert.Equal("500 ERROR", bw.GetFileUploaderName(Pn, listed.id, 3));
            }

        [Fact]
        public void SearchesFilesAndFolders()
            {
            DirVW folder = NewFolder(top.id);
            string stem = "s" + Unique(), local = Write(stem + ".txt", Bytes(100, 3));
            Assert.Equal("200 OK", Upload(local, folder.id));
            var found = new List<BwFileHelper>();
            var be = new BwEnums();
            // Only in-progress events that carry file info are hits; other progress events are
            // ignored.
            be.prg += (s, e) => { if (e.BW_fileinfo != null && e.ProgressStatus == BwEnums.ProgressState.InProgress) found.Add(e.BW_fileinfo); };
            // Two terms, each giving one hit: the full local path, and a wildcard built from the
            // stem without its first three characters, e.g. "sabcdef1234" gives "*def1234*".
            be.BWSearchFiles(User, Pw, Pn, "Demo project", new ArrayList { local, "*" + stem.Substring(3) + "*" }, false, DateTime.MinValue, false, DateTime.MaxValue, new BackgroundWorker());
            Assert.Equal(2, found.Count);
            Assert.All(found, f => Assert.Equal(top.title + "\\" + folder.title, f.filepath));
            // Hits come in term order, with meta20 "Equal" for the local path and "Different" for
            // the wildcard.
            Assert.Equal(new[] { "Equal", "Different" }, found.Select(f => f.meta20));
            // A to-date alone leaves out the files changed on or after its day.
            found.Clear();
            // The true flag turns the to-date on, and today's date leaves out the file uploaded
            // just now.
            be.BWSearchFiles(User, Pw, Pn, "Demo project", new ArrayList { local }, false, DateTime.MinValue, true, DateTime.Today, new BackgroundWorker());
            Assert.Empty(found);
            // A search with no match may return null, which is read as empty.
            Assert.Empty(bw.SearchFiles(Pn, new FileVW { name = stem + ".pdf" }) ?? new FileVW[0]);
            Assert.Equal(folder.id, bw.SearchDirs(Pn, new DirVW { title = "*" + folder.title.Substring(3) }).Single().id);
            }

        [Fact]
        public void SetsMetadataAndALock()
            {
            DirVW folder = NewFolder(top.id);
            string local = Write("m" + Unique() + ".txt", Bytes(50, 4));
            Assert.Equal("200 OK", Upload(local, folder.id));
            string err = "";
            int id = bw.GetFilesFromDirectory(Pn, folder.id, false, ref err).Single().id;
            var be = new BwEnums();
            var fields = new List<BwMetaField> { new BwMetaField("docNo", "D-17"), new BwMetaField("revName", "B") };
            // The last argument sets the lock together with the two fields.
            Assert.Equal("200 OK", be.NEW_BwUpdateMeta(bw, Pn, id, fields, true));
            MetadataVW meta = bw.GetMetaData(Pn, id);
            Assert.Equal("D-17", meta.docNo);
            Assert.Equal("B", meta.revName);
            Assert.True(meta.locked);
            Assert.True(bw.GetFile(Pn, id, false).locked);
            // A locked file takes no new version; unlocking goes through setMetadata.
            Write(Path.GetFileName(local), Bytes(60, 5));
            Assert.Equal("500 ERROR", Upload(local, folder.id));
            // An empty field list with false only unlocks; the next checks show docNo kept across
            // the new version.
            Assert.Equal("200 OK", be.NEW_BwUpdateMeta(bw, Pn, id, new List<BwMetaField>(), false));
            Assert.False(bw.GetMetaData(Pn, id).locked);
            Assert.Equal("200 OK", Upload(local, folder.id));
            meta = bw.GetMetaData(Pn, id);
            Assert.Equal(2, meta.version);
            Assert.Equal("D-17", meta.docNo);
            // An unknown file id gives an empty string rather than a status.
            Assert.Equal("", be.NEW_BwUpdateMeta(bw, Pn, int.MaxValue, fields, true));
            }
        }
    }
