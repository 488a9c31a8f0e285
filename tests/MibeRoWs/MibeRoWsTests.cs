/*
 * Tests the licence check in TipsWs and the input checks of FrmLicence by driving real forms:
 * OnShown runs a callback when the named form appears, and Get reads private controls by field
 * name. Received counts the lines of a file the service side appends to, so a test can compare the
 * count before and after a call to prove nothing was logged. The tests belong to the "Bw_Common"
 * collection, so xunit runs them one after another with that collection's other tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MibeRoWs;
using Xunit;
using static Tests.UiHelp;

namespace Tests
    {
    /// <summary>010: the licence gate against the TIPS stand-in (stubs/start.sh), and the licence form's input checks.</summary>
    [Collection("Bw_Common")]
    public class MibeRoWsTests
        {
        const string App = "BwTestApp";
        /// <summary>
        /// The folder is BWSTUBS_RUN when that variable is set, otherwise ~/.cache/bwstubs; the
        /// file name is joined onto either one.
        /// </summary>
        static readonly string received = Path.Combine(Environment.GetEnvironmentVariable("BWSTUBS_RUN")
            ?? Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".cache", "bwstubs"), "tips-received.txt");

        /// <summary>
        /// Gives zero when the file doesn't exist yet, so a run with nothing logged compares 0 with
        /// 0.
        /// </summary>
        static int Received() { return File.Exists(received) ? File.ReadAllLines(received).Length : 0; }

        [Fact]
        public void LoginCheckIsRefusedAndTheLicenceFormCancelled()
            {
            bool blocked = false, status = false, paid = false;
            string message = "";
            Dictionary<string, string> projects = new Dictionary<string, string>();
            int tipsId = 0;
            string shown = null;
            // The callback records the title, then cancels, so GetWS returns without anyone
            // typing.
            using (new OnShown("FrmLicence", f => { shown = f.Text; Get<Button>(f, "CmdCancel").PerformClick(); }))
                Assert.False(TipsWs.GetWS(App, "ann", new ArrayList(), ref blocked, ref status, ref paid, ref message, ref projects, ref tipsId));
            Assert.Equal(App + " - License Registering.", shown);
            // Packing the ref outputs into one array checks them in a single assert: all flags
            // false, id zero, no projects.
            Assert.Equal(new object[] { false, false, false, 0, 0 }, new object[] { blocked, status, paid, tipsId, projects.Count });
            }

        [Fact]
        public void PaymentTermsCancelledGiveFalse()
            {
            using (new OnShown("FrmLicInfo", f => f.CancelButton.PerformClick()))
                Assert.False(TipsWs.ShowAcceptPayment(App));
            }

        [Fact]
        public void UnknownUserIsRefusedAndNothingLogged()
            {
            int before = Received();
            TIPS_WCF.CodeInfo user = new TIPS_WCF.CodeInfo();
            ServiceTFMClient client = null;
            // The refused id still leaves a client behind, which the next assert checks.
            Assert.False(TipsWs.GetUserById(42, ref user, ref client));
            Assert.NotNull(client);
            using (FrmLicence frm = new FrmLicence())
                frm.SaveActionToTipsWs("Login|" + App + "|ann", 42);
            Assert.Equal(before, Received());
            }

        [Fact]
        public void LicenceFormAsksForEachEmptyField()
            {
            using (FrmLicence frm = new FrmLicence())
            using (OnShown boxes = OnShown.MessageBoxes())
                {
                frm.DoRun(App, "ann");
                frm.SetLanguage("", new ArrayList());
                frm.Show();
                Button order = Get<Button>(frm, "btnOrderKey");
                order.PerformClick();
                Get<TextBox>(frm, "TxtName").Text = "Ann";
                order.PerformClick();
                Get<TextBox>(frm, "TxtCompany").Text = "Firm";
                order.PerformClick();
                Get<CheckBox>(frm, "chkConfirmGotKey").Checked = true;
                Get<TextBox>(frm, "TxtName").Text = "";
                Get<Button>(frm, "btnSave").PerformClick();
                // The expected messages match the four clicks in order: Order Key asks for the
                // first empty field (Name, then Company, then Email), and Save asks for Name again
                // once it is cleared.
                Assert.Equal(new[] { "Name: : Cannot be blank.", "Company: : Cannot be blank.", "Email: : Cannot be blank.", "Name: : Cannot be blank." }, boxes.Messages);
                }
            }
        }
    }
