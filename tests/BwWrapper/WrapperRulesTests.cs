/*
 * Checks the wrapper rules that need no server: the MD5 text format, wildcard matching, rotation
 * of [Bws-n] backup files, sync filters and the up/down decision for one file. Each test instance
 * works in its own temp folder through Write and Read. LocalFiles and Decide reach non-public
 * BwSyncroniceCls methods through Call with positional arguments, so their argument order must
 * match those methods. Server builds the server-side FileVW from the local file's real size, so
 * sizes always agree and only hash, time, lock, name and size limit vary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BwWrapper;
using BwWrapper.dk.valnetix.ws;
using Xunit;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>The rules the transfer and sync jobs of 009 rest on, without a server.</summary>
    public class WrapperRulesTests : IDisposable
        {
        /// <summary>
        /// Unique per instance; created in the constructor and deleted recursively in Dispose.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "BwRules" + Guid.NewGuid().ToString("N"));

        public WrapperRulesTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        string Write(string name, string text)
            {
            File.WriteAllText(Path.Combine(dir, name), text);
            return Path.Combine(dir, name);
            }

        string Read(string name) { return File.ReadAllText(Path.Combine(dir, name)); }

        [Fact]
        public void Md5IsUpperHexAfter0x()
            {
            // The hash of the file's content is written as "0x" plus uppercase hex; a missing file
            // yields the text "Not Exists" instead of an exception.
            Assert.Equal("0x900150983CD24FB0D6963F7D28E17F72", new MD5().MD5Hash(Write("abc.txt", "abc")));
            Assert.Equal("Not Exists", new MD5().MD5Hash(Path.Combine(dir, "none.txt")));
            }

        [Fact]
        public void WildcardsMatchTheWholeName()
            {
            // The second argument turns off case sensitivity: with true "*.dwg" matches "Plan
            // A.DWG", with false it does not.
            Assert.True(new WildcardMatch("*.dwg", true).IsMatch("Plan A.DWG"));
            Assert.False(new WildcardMatch("*.dwg", false).IsMatch("Plan A.DWG"));
            Assert.True(new WildcardMatch("pl?n*", true).IsMatch("plan.pdf"));
            // The pattern must cover the whole name: "pl?n" leaves ".pdf" unmatched, so it fails.
            Assert.False(new WildcardMatch("pl?n", true).IsMatch("plan.pdf"));
            }

        [Fact]
        public void BackupsShiftUpAndTheCurrentFileBecomesBackupOne()
            {
            string plan = Write("plan.dwg", "now");
            Write("plan[Bws-1].dwg", "one");
            Write("plan[Bws-2].dwg", "two");
            Write("plan[Bws-3].dwg", "three");
            // Traced: one moves to [Bws-2], two moves to [Bws-3], three is dropped, and the
            // current content is copied into [Bws-1] while plan.dwg stays in place.
            BwMetods.FixFileBackups(new FileInfo(plan), 2, false);
            Assert.Equal(new[] { "now", "one", "two" }, new[] { 1, 2, 3 }.Select(n => Read("plan[Bws-" + n + "].dwg")));
            Assert.False(File.Exists(Path.Combine(dir, "plan[Bws-4].dwg")));
            Assert.Equal("now", Read("plan.dwg"));
            }

        [Fact]
        public void FiltersAddOrExcludeTheirPatterns()
            {
            // The "<ADD>" key marks the list as an include list; the other keys are the patterns.
            SortedList add = new SortedList { { "<ADD>", "<ADD>" }, { "*.dwg", "*.dwg" } };
            // Matching ignores case, and the extension argument may be given with or without its
            // dot.
            Assert.True(BwSyncroniceCls.IsPatternInString(add, "Plan.DWG", "dwg"));
            Assert.False(BwSyncroniceCls.IsPatternInString(add, "plan.pdf", ".pdf"));
            // A plain list with "<Exclude>" is accepted too, and a matching name still returns
            // true, so the result reports a match rather than whether the file is kept.
            Assert.True(BwSyncroniceCls.IsPatternInString(new List<string> { "<Exclude>", "*.tmp" }, "x.TMP", ".tmp"));
            foreach (string f in new[] { "a.dwg", "b.pdf", "~$a.dwg", "a[Bws-1].dwg", "Thumbs.db" }) Write(f, "x");
            // Only a.dwg survives: the "~$" file, the [Bws-1] backup and Thumbs.db are left out
            // even though two of them end in .dwg.
            Assert.Equal(new[] { "a.dwg" }, LocalFiles(add));
            // Excluding *.dwg leaves b.pdf; Thumbs.db is still left out.
            Assert.Equal(new[] { "b.pdf" }, LocalFiles(new SortedList { { "<EXCLUDE>", "<EXCLUDE>" }, { "*.dwg", "*.dwg" } }));
            }

        string[] LocalFiles(SortedList filters)
            {
            // Folder, filters and two empty dictionaries, in the order the method takes them.
            object[] args = { dir, filters, new Dictionary<string, long>(), new Dictionary<string, string>() };
            return ((List<FileInfo>)Call(new BwSyncroniceCls(), "New_GetLocalFiles", args)).Select(f => f.Name).ToArray();
            }

        [Fact]
        public void EqualFilesAreDoneByMd5OrByTimeAndSize()
            {
            DateTime saved = new DateTime(2024, 5, 2, 10, 15, 0);
            // The local file is written 40 seconds after the server's time, so equal times cannot
            // be why it counts as done.
            File.SetLastWriteTime(Write("a.dwg", "same"), saved.AddSeconds(40));
            string md5 = new MD5().MD5Hash(Path.Combine(dir, "a.dwg")).ToLower();
            // With matching hashes, action 0 gives "Completed." and action 1 gives "Confirmed.".
            Assert.Equal("Completed.", Decide(Server("a.dwg", md5, saved.AddDays(-1), true), 0, true, false, 0));
            Assert.Equal("Confirmed.", Decide(Server("a.dwg", md5, saved.AddDays(-1), true), 1, true, false, 0));
            // With hashing off and the server hash "0x0", timeAsEqual still counts the file as
            // done despite its 40-second difference.
            Assert.Equal("Completed.", Decide(Server("a.dwg", "0x0", saved, true), 0, false, false, 0, timeAsEqual: true));
            // When the server name differs from the local name, nothing is decided and the result
            // is empty.
            Assert.Equal("", Decide(Server("a.dwg", md5, saved, false, "gone.dwg"), 0, true, false, 0));
            }

        [Fact]
        public void NewerSideWinsUnlessLockedOrOverridden()
            {
            DateTime saved = new DateTime(2024, 5, 2, 10, 15, 0);
            File.SetLastWriteTime(Write("a.dwg", "local"), saved);
            FileVW older = Server("a.dwg", "0x0", saved.AddHours(-1), true);
            FileVW newer = Server("a.dwg", "0x0", saved.AddHours(1), false);
            // The server copy is an hour older and locked: action 0 rejects, 1 confirms and 4
            // makes the local side the domain.
            Assert.Equal("Rejected.", Decide(older, 0, false, true, 0));
            Assert.Equal("Confirmed.", Decide(older, 1, false, true, 0));
            Assert.Equal("Local is Domain.", Decide(older, 4, false, true, 0));
            // A newer, unlocked server copy with the domain flag set makes the server the domain
            // for actions 2 and 3.
            Assert.Equal("BW is Domain.", Decide(newer, 2, false, true, 0, domain: true));
            Assert.Equal("Confirmed - BW is Domain.", Decide(newer, 3, false, true, 0, domain: true));
            // A 1-byte limit is below the 5-byte local file, so the size check answers first.
            Assert.Equal("FileTooLong", Decide(newer, 0, false, true, 1));
            }

        FileVW Server(string name, string md5, DateTime saved, bool locked, string serverName = null)
            {
            long size = new FileInfo(Path.Combine(dir, name)).Length;
            // The time is given in local time and stored as UTC.
            MetadataVW meta = new MetadataVW { MD5 = md5, size = size, mdate = saved.ToUniversalTime() };
            return new FileVW { name = serverName ?? name, type = ".dwg", id = 3, size = size, locked = locked, metadata = meta };
            }

        string Decide(FileVW file, int action, bool md5, bool time, long maxSize, bool domain = false, bool timeAsEqual = false)
            {
            return (string)Call(new BwSyncroniceCls(), "New_Descide_Up_Down", "P1", 7, file, dir, 1, 1, action, md5, time, 0, false, false,
                domain, "Top", "", false, new Dictionary<string, string>(), timeAsEqual, maxSize);
            }
        }
    }
