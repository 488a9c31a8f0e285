/*
 * Runs xUnit tests against the live HKCU registry and the user's AppData and Documents folders.
 * Each instance gets a fresh temp folder and a random project id. Through Keep it saves the
 * common-folder registry value and ProjectInfo.Txt, and puts them back in Dispose. Dispose also
 * deletes the per-project text files and removes the Valnetix folder when this run created it.
 * Modal forms are answered by OnShown handlers that fill fields and click buttons. The class
 * shares the Bw_Common collection, so it never runs alongside the other tests that touch the same
 * registry and files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Bw_Common;
using BwWrapper;
using Microsoft.Win32;
using Xunit;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>002: language lookup, settings and the common folder, the project folder map and the per-project lists.</summary>
    [Collection("Bw_Common")]
    public class BwCommonTests : IDisposable
        {
        /// <summary>
        /// The per-project files live in BW_Setup under this folder. The trailing backslash on
        /// setup lets file names be appended directly.
        /// </summary>
        static readonly string valnetix = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Valnetix";
        static readonly string setup = valnetix + @"\BW_Setup\";
        /// <summary>
        /// This is read when the instance is built, before any test can create the folder. Dispose
        /// deletes Valnetix only when it did not exist before.
        /// </summary>
        readonly bool hadValnetix = Directory.Exists(valnetix);
        readonly string dir = Path.Combine(Path.GetTempPath(), "BwCommon" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A name such as "T-3f2a9c01" keeps each test's per-project files apart from real projects
        /// and from other runs.
        /// </summary>
        readonly string project = "T-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly List<IDisposable> kept = new List<IDisposable>();

        public BwCommonTests()
            {
            Directory.CreateDirectory(dir);
            // The snapshots are taken before any test overwrites Folder or the project map.
            // Dispose restores them in list order.
            kept.Add(new Keep(Keep.Common + @"\Configuration", "Folder"));
            kept.Add(new Keep(setup + "ProjectInfo.Txt"));
            }

        public void Dispose()
            {
            kept.ForEach(k => k.Dispose());
            // These files are not covered by Keep, since their names carry this run's new project
            // id. Nothing needs restoring, only deleting.
            foreach (string f in new[] { "-MonitorFiles.Txt", "-FolderCompareJobs.Txt" })
                if (File.Exists(setup + project + f)) File.Delete(setup + project + f);
            Directory.Delete(dir, true);
            if (!hadValnetix && Directory.Exists(valnetix)) Directory.Delete(valnetix, true);
            }

        /// <summary>The host's language file: Bw-Language.Xml in BW_Language of the common folder.</summary>
        ArrayList WriteLanguage(string fields)
            {
            // The common folder is pointed at the temp folder first. The path passed to
            // GetLanguage then goes through the registry round trip, as the host builds it.
            RegistryHelper.SaveSetting2(Keep.Common, "Configuration", "Folder", dir);
            Directory.CreateDirectory(Path.Combine(dir, "BW_Language"));
            File.WriteAllText(Path.Combine(dir, "BW_Language", "Bw-Language.Xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><Texts><Fields>" + fields + "</Fields></Texts>");
            return BwXMLUtil.GetLanguage(RegistryHelper.GetCommonFilesFolder() + "\\BW_Language\\Bw-Language.Xml");
            }

        [Fact]
        public void LanguageLookupIgnoresCase()
            {
            ArrayList lng = WriteLanguage("<Field ClassName=\"BwFolderSelect\" Name=\"FormText\" Value=\"Velg mappe\" Comment=\"\"/>");
            // The class and field names are given in other casings and still match. A field
            // missing from the file gives back the default passed as the first argument.
            Assert.Equal("Velg mappe", CommonCmd.GetLanguageValue("Select Folder", "bwfolderselect", "FORMTEXT", lng));
            Assert.Equal("Open File", CommonCmd.GetLanguageValue("Open File", "BwFileExist", "FormText", lng));
            }

        [Fact]
        public void LanguageTextGetsItsLineBreak()
            {
            // The C# literal \\n puts a backslash and an n into the XML. The label is expected to
            // show a CR LF pair there instead.
            ArrayList lng = WriteLanguage("<Field ClassName=\"BwLicence\" Name=\"txtName\" Value=\"Line 1\\nLine 2\" Comment=\"\"/>");
            Label label = new Label();
            CommonCmd.GetOrSetLanguageValue(label, "BwLicence", "txtName", lng);
            Assert.Equal("Line 1\r\nLine 2", label.Text);
            }

        [Fact]
        public void MissingLanguageFileGivesTheEnglishDefaults()
            {
            RegistryHelper.SaveSetting2(Keep.Common, "Configuration", "Folder", dir);
            // No language file was written, so the list is empty. The label keeps its text and
            // lookups return their defaults.
            ArrayList lng = BwXMLUtil.GetLanguage(RegistryHelper.GetCommonFilesFolder() + "\\BW_Language\\Bw-Language.Xml");
            Assert.Empty(lng);
            Label label = new Label { Text = "Name:" };
            CommonCmd.GetOrSetLanguageValue(label, "BwLicence", "txtName", lng);
            Assert.Equal("Name:", label.Text);
            Assert.Equal("Select Folder", CommonCmd.GetLanguageValue("Select Folder", "BwFolderSelect", "FormText", lng));
            }

        [Fact]
        public void SettingIsSavedAndReadBack()
            {
            // The value is restored when the using block ends. The assertion after it shows that a
            // missing section returns the default.
            using (new Keep(Keep.Common + @"\Files", "ShowOpenFilesWindow"))
                {
                RegistryHelper.SaveSetting2(Keep.Common, "Files", "ShowOpenFilesWindow", "True");
                Assert.Equal("True", RegistryHelper.GetSetting2(Keep.Common, "Files", "ShowOpenFilesWindow", "False"));
                }
            Assert.Equal("dflt", RegistryHelper.GetSetting2(Keep.Common, "NoSuchSection", "Value", "dflt"));
            }

        [Fact]
        public void ScrambledSettingReadsBack()
            {
            Assert.NotEqual("ann@firm.test", "ann@firm.test".Scramble());
            // Scrambling twice gives the original, whether the first pass is the static
            // InfoClass.Scramble or the extension method. A null string stays null.
            Assert.Equal("ann@firm.test", InfoClass.Scramble("ann@firm.test").Scramble());
            Assert.Null(((string)null).Scramble());
            // The assertion expects Chr(34) to give the double-quote character.
            Assert.Equal("\"a b\"", InfoClass.Chr(34) + "a b" + InfoClass.Chr(34));
            }

        [Fact]
        public void ControlsGetDoubleBuffered()
            {
            ListView lv = new ListView();
            lv.DoubleBuffered();
            // DoubleBuffered is a protected property of Control, so it is read through reflection
            // with NonPublic.
            Assert.True((bool)typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lv));
            }

        [Fact]
        public void CommonFolderComesFromTheRegistry()
            {
            RegistryHelper.SaveSetting2(Keep.Common, "Configuration", "Folder", dir);
            Assert.Equal(dir, RegistryHelper.GetCommonFilesFolder());
            }

        [Fact]
        public void UnsetCommonFolderIsAskedForAndSaved()
            {
            // An empty Folder makes GetCommonFilesFolder show FrmCommonSetup modally. The OnShown
            // timer fills txtFolder and clicks OK while the call waits.
            RegistryHelper.SaveSetting2(Keep.Common, "Configuration", "Folder", "");
            string asked = null;
            using (new OnShown("FrmCommonSetup", f => { asked = f.Text; Get<TextBox>(f, "txtFolder").Text = dir; Get<Button>(f, "btnOK").PerformClick(); }))
                Assert.Equal(dir, RegistryHelper.GetCommonFilesFolder());
            Assert.Equal("Common Setup", asked);
            // This is read straight from the registry to show that the answer was saved, not just
            // returned.
            Assert.Equal(dir, Registry.CurrentUser.OpenSubKey(Keep.Common + @"\Configuration").GetValue("Folder"));
            }

        [Fact]
        public void ProjectMapGivesTheLocalFolder()
            {
            CommonCmd.WriteProjectInfo(new List<ProjectInfo> { new ProjectInfo("Test", project, dir, true) });
            ProjectInfo read = Assert.Single(CommonCmd.ReadProjectInfo());
            Assert.Equal(new object[] { "Test", project, dir, true }, new object[] { read.ProjectName, read.ProjectId, read.FolderName, read.OverrideProjectName });
            // The project is in the map, so it is overridden. GetLocalProjectCatalog then joins
            // its folder with the sub-folder and creates that folder, while an unknown id gives
            // "".
            Assert.True(CommonCmd.OverrideProjectCatalog("ValnetixProjects", project, ""));
            Assert.Equal(dir + "\\Sub", CommonCmd.GetLocalProjectCatalog("ValnetixProjects", project, "Sub"));
            Assert.True(Directory.Exists(Path.Combine(dir, "Sub")));
            Assert.Equal("", CommonCmd.GetLocalProjectCatalog("ValnetixProjects", "T-unknown", "Sub"));
            }

        [Fact]
        public void UnknownProjectGetsTheDefaultFolder()
            {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\ValnetixProjects";
            bool existed = Directory.Exists(folder);
            // With an empty map the project is unknown, so the default folder under Documents is
            // chosen and returned.
            CommonCmd.WriteProjectInfo(new List<ProjectInfo>());
            try
                {
                Assert.Equal(folder, CommonCmd.DoSaveDefaultSetting(new ProjectNodeTag { Name = "Test", ProjectNumber = project }));
                Assert.Equal(folder, CommonCmd.GetLocalProjectCatalog("ValnetixProjects", project, ""));
                }
            finally
                {
                // The folder is removed only when this test created it.
                if (!existed) Directory.Delete(folder, true);
                }
            }

        [Fact]
        public void FolderDialogGivesTheProjectFolder()
            {
            CommonCmd.WriteProjectInfo(new List<ProjectInfo> { new ProjectInfo("Test", project, dir, false) });
            // action starts at -1, so both the 1 after OK and the 0 after Cancel show the call has
            // set it.
            int action = -1;
            string title = null;
            using (new OnShown("FrmSyncToQuest", f => { title = f.Text; Get<Button>(f, "btnOK").PerformClick(); }))
                Assert.Equal(dir, CommonCmd.GetUserSelectionFileDialog(false, 1, new ProjectNodeTag { ProjectNumber = project }, "ann", "Synchronization", ref action, new ArrayList(), null, true, 0, "", ""));
            Assert.Equal(1, action);
            Assert.Equal("Select Folder", title);
            using (new OnShown("FrmSyncToQuest", f => Get<Button>(f, "btnCancel").PerformClick()))
                Assert.Equal("", CommonCmd.GetUserSelectionFileDialog(false, 1, new ProjectNodeTag { ProjectNumber = project }, "ann", "Files", ref action, new ArrayList(), null, true, 0, "", ""));
            Assert.Equal(0, action);
            }

        [Fact]
        public void MonitorListIsKeptPerProject()
            {
            CommonCmd.WriteMonitorFiles(project, new ArrayList { "a.dwg|1", "b.pdf|2" });
            Assert.Equal(new ArrayList { "a.dwg|1", "b.pdf|2" }, CommonCmd.ReadMonitorFiles(project));
            // The list is stored per project. Another project name finds no file and gives an
            // empty list.
            Assert.Empty(CommonCmd.ReadMonitorFiles(project + "x"));
            }

        [Fact]
        public void FolderCompareJobsAreKeptPerProject()
            {
            CommonCmd.WriteFolderCompareJobs(new ArrayList { "Job1|c:\\a|1", "Job1|c:\\b|2", "Job2|c:\\c|3" }, project);
            // Each job name is listed once, in the order it first appears, though Job1 has two
            // lines.
            Assert.Equal(new ArrayList { "Job1", "Job2" }, CommonCmd.ReadFolderCompareJobsNames(project));
            // The key "#<job1>" in lower case still selects Job1's lines, so job names match
            // without regard to case.
            Assert.Equal(new ArrayList { "Job1|c:\\a|1", "Job1|c:\\b|2" }, CommonCmd.ReadFolderCompareJobs(project, "#<job1>"));
            }

        [Fact]
        public void SyncFilterIsSavedSorted()
            {
            using (new Keep(setup + "SyncFilesFilter.Txt"))
                {
                // SortedList orders its keys, so *.bak is written before *.tmp and reads back
                // first.
                CommonCmd.WriteSyncFilesFilter(new SortedList { { "*.tmp", "*.tmp" }, { "*.bak", "*.bak" } });
                Assert.Equal(new[] { "*.bak", "*.tmp" }, CommonCmd.ReadSyncFilesFilter().Keys.Cast<string>());
                }
            }
        }
    }
