/*
 * Tests BwSmallFlowAll hosted on a form, driving it through its public methods, through button
 * clicks and through private handlers reached with Call, then checking its child controls looked
 * up by name. The constructor subscribes to UpDownDone before any test runs, so every event a test
 * causes is recorded as its reason and flow level. Dispose closes the host form after each test.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BelreVex;
using Xunit;
using static Tests.UiHelp;

namespace Tests
    {
    public class BwSmallFlowAllTests : IDisposable
        {
        readonly BwSmallFlowAll flow = new BwSmallFlowAll();
        readonly Form host;
        /// <summary>
        /// Parallel to values: the reason and level at the same index come from one UpDownDone
        /// event.
        /// </summary>
        readonly List<string> raised = new List<string>();
        readonly List<int> values = new List<int>();

        public BwSmallFlowAllTests()
            {
            host = Host(flow);
            // The handler only records; the asserts compare these lists, in order, with the events
            // each test expects.
            flow.UpDownDone += (s, e) => { raised.Add(e.reason); values.Add(e.flowlevel); };
            }

        public void Dispose() { host.Dispose(); }

        [Fact]
        public void FillsAnEntryAndShowsItsMarker()
            {
            flow.SetTopText("13.12.2026");
            flow.ShowStatus("Sendt", System.Drawing.Color.Green);
            flow.setColumnColor(2);
            Assert.Equal("", Get<TextBox>(flow, "lblInfo").Text);
            // SetTopText leaves the info box empty and sets the picker fourteen days past today.
            Assert.Equal(DateTime.Today.AddDays(14), Get<DateTimePicker>(flow, "dateTimePicker1").Value);
            Assert.True(Get<Label>(flow, "lblConfirmation").Visible);
            // Only the marker for the given column index shows, so index 2 shows btnColindex2 and
            // hides btnColindex0.
            Assert.True(Get<PictureBox>(flow, "btnColindex2").Visible);
            Assert.False(Get<PictureBox>(flow, "btnColindex0").Visible);
            }

        [Fact]
        public void ReadsTheEntryBack()
            {
            flow.SetTopText("13.12.2026");
            flow.SetActualText("ann@firm.test", "10:15");
            Get<TextBox>(flow, "lblInfo").Text = "Svar";
            DateTime time = default(DateTime);
            // Locals passed by ref must be assigned first; the two calls fill only some of them.
            string user = null, userDate = null, what = null, max = null, text = null, line = null;
            flow.getAllInfo(ref time, ref user, ref userDate, ref what, ref max, ref text);
            Assert.Equal(new[] { "ann@firm.test", "10:15", "Svar" }, new[] { user, userDate, text });
            flow.getThisInfo(ref line, ref what, ref max, ref text);
            // The summary line is the user, the top text and the user date joined by single
            // spaces.
            Assert.Equal("ann@firm.test 13.12.2026 10:15", line);
            }

        [Fact]
        public void ArrowsBranchTheFlowAtItsLevel()
            {
            // Each arrow raises its own name with the level set here, so three clicks give three
            // events at level 1.
            flow.FlowLevel = 1;
            Get<Button>(flow, "btnLeft").PerformClick();
            Get<Button>(flow, "btnDown").PerformClick();
            Get<Button>(flow, "btnRight").PerformClick();
            Assert.Equal(new[] { "Left", "Down", "Right" }, raised);
            Assert.Equal(new[] { 1, 1, 1 }, values);
            }

        [Fact]
        public void LocksAndUnlocks()
            {
            // Right is clicked before locking; once locked it stays visible but disabled, while
            // Left is hidden.
            Get<Button>(flow, "btnRight").PerformClick();
            flow.LockArrows();
            Assert.True(flow.IsLocked);
            Assert.True(Get<TextBox>(flow, "lblInfo").ReadOnly);
            Button right = Get<Button>(flow, "btnRight");
            Assert.True(right.Visible && !right.Enabled);
            Assert.False(Get<Button>(flow, "btnLeft").Visible);
            flow.UnlockLockArrows();
            Assert.False(flow.IsLocked);
            Assert.False(Get<TextBox>(flow, "lblInfo").ReadOnly);
            }

        [Fact]
        public void SwitchesListAndBoxLayoutAndCollapses()
            {
            int width = flow.Width;
            flow.ShowAsList();
            Label date = Get<Label>(flow, "lblDate");
            Assert.Equal(700, flow.Width);
            Assert.True(Get<Label>(flow, "lbluserDate").Left >= date.Right);
            // A text typed in the list layout keeps the box layout to go back to.
            Get<TextBox>(flow, "lblInfo").Text = "typed in the list";
            flow.ShowAsBox();
            Assert.Equal(width, flow.Width);
            // Clears the events from the layout switches so only the two collapse events are
            // checked below.
            raised.Clear();
            values.Clear();

            int height = flow.Height;
            Call(flow, "picCollapse_Click", null, EventArgs.Empty);
            Assert.False(Get<Panel>(flow, "panelInfo").Visible);
            Call(flow, "picCollapse_Click", null, EventArgs.Empty);
            Assert.Equal(height, flow.Height);
            Assert.Equal(new[] { "ChangeSize", "ChangeSize" }, raised);
            // The two collapse events carry opposite size changes: if the first shrinks the
            // control by 80, values holds -80 then 80.
            Assert.True(values[0] < 0 && values[0] + values[1] == 0);
            }

        [Fact]
        public void ShowsThePreviousQuestionWhole()
            {
            // The question strip is opened before SetPrevInfo, which fills it and must grow it to
            // reach the text's bottom edge.
            Call(flow, "picShowQuestion_Click", null, EventArgs.Empty);
            flow.SetPrevInfo(DateTime.Now, "bob 12.12.2026", "Tilsvar", "20.12.2026", "Hva er høyden på rom 2?");
            Panel strip = Get<Panel>(flow, "panelQuestion");
            TextBox text = Get<TextBox>(flow, "txtPrevText");
            Assert.True(strip.Visible);
            Assert.Equal("Hva er høyden på rom 2?", text.Text);
            Assert.True(strip.Height >= text.Bottom);
            Assert.Equal("ChangeSize", raised[0]);
            Assert.True(values[0] > 0);
            }

        [Fact]
        public void RaisesTheEntryActionsToItsHost()
            {
            Call(flow, "picCloseForum_Click", null, EventArgs.Empty);
            Call(flow, "picEdit_Click", null, EventArgs.Empty);
            Call(flow, "lblInfo_DoubleClick", null, EventArgs.Empty);
            Get<TextBox>(flow, "lblInfo").Text = "a longer text";
            // Changing the info text raises RESIZE after the three handler events.
            Assert.Equal(new[] { "Remove", "Edit", "Edit", "RESIZE" }, raised);
            }

        [Fact]
        public void AddMenuRaisesShowForumOnlyForAddForum()
            {
            // MenuBinderCls is looked up by name in the control's assembly and built with a tag
            // and an empty second argument.
            Type binder = typeof(BwSmallFlowAll).Assembly.GetType("BelreVex.MenuBinderCls");
            foreach (string tag in new[] { "ImportFiles", "AddForum" })
                {
                ToolStripMenuItem item = new ToolStripMenuItem();
                item.Tag = Activator.CreateInstance(binder, tag, "");
                Call(flow, "Menuitem_MouseUp", item, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                }
            // Of the two tags, only AddForum raises an event.
            Assert.Equal(new[] { "showForum" }, raised);
            }
        }
    }
