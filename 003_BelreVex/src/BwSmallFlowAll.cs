/*
 * A WinForms user control that shows one entry of a flow as a card: a header text, the user and
 * time, a reason list, a deadline picker, an editable text area, and a collapsible strip with a
 * previous entry's details above it. Nearly every user action is not handled here but reported
 * through the single UpDownDone event, as an UpDownArgs whose string names the action and whose
 * number is usually the flow level. The host drives the card back through the public methods:
 * arrow visibility, locking, status text and the previous-entry data. The box layout is captured
 * on Load and on text edits; ShowAsBox restores it, and ShowAsList rearranges the same controls
 * into a wide row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelreVex
    {
    public partial class BwSmallFlowAll : UserControl
        {
        /// <summary>
        /// Payload of UpDownDone; both fields are fixed at construction. For most reasons the
        /// integer is the sender's flow level, but "ChangeSize" carries the change in this
        /// control's height in pixels, which may be negative.
        /// </summary>
        public class UpDownArgs : EventArgs
            {
            public readonly string reason = "";
            public readonly int flowlevel = 0;
            public UpDownArgs(string Reason, int FlowLevel)
                {
                reason = Reason; flowlevel = FlowLevel;
                }
            }

        // Declare the delegate (if using non-generic pattern). 
        public delegate void UpDownEventHandler(object sender, UpDownArgs e);

        /// <summary>
        /// Calls the subscribers synchronously, with this control as sender, and does nothing when
        /// there are none. Every button, menu, focus and resize action in this class goes through
        /// here, so a host that does not subscribe gets no behaviour from them.
        /// </summary>
        protected virtual void OnUpDownDone(UpDownArgs e)
            {
            if (UpDownDone != null)
                UpDownDone(this, e);
            }

        public event UpDownEventHandler UpDownDone;
        /// <summary>
        /// The side arrow clicked last (left or right), or null until one is clicked. LockArrows
        /// shows it again, disabled and red, to mark the chosen direction.
        /// </summary>
        private Button actionButton = null;
        /// <summary>
        /// Set by the down arrow, by double-clicking the text and by toggling the previous-entry
        /// strip; nothing in this class clears it. While it is set, LockArrows, HideMiddleArrow and
        /// showMiddleArrow keep btnDown shown but disabled and red.
        /// </summary>
        bool middleButtonSelected = false;

        /// <summary>
        /// Lower bound on the height of both text boxes. SetTopText takes it from lblInfo's height
        /// at that moment; it stays 0, and so limits nothing, until that call.
        /// </summary>
        int minTextSize = 0;
        /// <summary>
        /// Set by LockArrows and cleared by UnlockLockArrows; the IsLocked property reads it.
        /// </summary>
        public bool isLocked = false;
        public bool isDocked = false;
        public Point OriginalLocation = new Point(0, 0);
        public bool isBox = true;
        public int Id = -1;
        public int parentId = -1;
        /// <summary>
        /// LockArrows reads this: when the parent has the same flow level, the side arrows are
        /// hidden as well.
        /// </summary>
        public BwSmallFlowAll parentCtrl = null;

        /// <summary>
        /// Starts as the construction time; SetPrevInfo replaces it and getAllInfo returns it.
        /// </summary>
        DateTime actualTime = DateTime.Now;


        /// <summary>
        /// Snapshot written by picCollapse_Click while the card is expanded and read back when it
        /// expands again. Because the first click always finds panelInfo visible, the snapshot is
        /// taken before any of the -1 values are used.
        /// </summary>
        private int oldLblConfirmationTop = -1;
        private int oldOriginalPanelHeight = -1;
        private int oldOriginalHeight = -1;

        private bool oldPanelInfoVisible = true;
        private bool oldPicAddVisible = true;
        private bool oldBtnLeftVisible = true;
        private bool oldBtnRightVisible = true;
        private bool oldBtnDownVisible = true;

        public BwSmallFlowAll()
            {
            InitializeComponent();
            }

        /// <summary>
        /// Remembers btnRight for a later LockArrows, then reports "Right" with the current flow
        /// level; moving the entry is left to the host.
        /// </summary>
        private void btnRight_Click(object sender, EventArgs e)
            {
            actionButton = btnRight;
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("Right", _flowLevel);
            OnUpDownDone(args);
            }

        private void btnLeft_Click(object sender, EventArgs e)
            {
            actionButton = btnLeft;
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("Left", _flowLevel);
            OnUpDownDone(args);
            }

        /// <summary>
        /// Box-layout positions that ShowAsBox restores. They are captured on Load and again on
        /// every text change in the box layout. ShowAsBox before Load would size the control to 0 x 0.
        /// </summary>
        private int _this_Width = 0;
        private int _this_Height = 0;
        private int _lblDate_Left = 0;

        private int _panel3_Left = 0;
        private int _panel3_Width = 0;
        private int _panel3_Top = 0;

        private int _lbluserDate_Left = 0;
        private int _lbluserDate_Top = 0;

        private int _lblUser_Left = 0;
        private int _lblUser_Top = 0;

        private int _cboReason_Left = 0;
        private int _cboReason_Top = 0;

        private int _label2_Left = 0;
        private int _label2_Top = 0;

        private int _dateTimePicker1_Left = 0;
        private int _dateTimePicker1_Top = 0;

        private int _panelInfo_Left = 0;
        private int _panelInfo_Top = 0;

        // Set by ShowAsList and cleared by ShowAsBox, so an edit in the list layout keeps the saved box layout.
        private bool _showsAsList = false;


        private int _flowLevel = 0;
        /// <summary>
        /// Plain storage. It is sent with most events and compared with parentCtrl's level in
        /// LockArrows.
        /// </summary>
        public int FlowLevel
            {
            get { return _flowLevel; }
            set { _flowLevel = value; }
            }

        private bool _isLocked = true;
        /// <summary>
        /// Writing this changes only the flag; use LockArrows or UnlockLockArrows to change the
        /// arrows and inputs as well.
        /// </summary>
        public bool IsLocked
            {
            get { return isLocked; }
            set { isLocked = value; }
            }

        /// <summary>
        /// Moves markers 0 and 2 onto marker 1's position, so whichever one shows sits in the same
        /// spot. For example, column 2 shows only btnColindex2, at btnColindex1's location.
        /// </summary>
        public void setColumnColor(int column)
            {
            // Only columns 0 to 2 have a marker; any other value hides all three.
            btnColindex0.Visible = false;
            btnColindex1.Visible = false;
            btnColindex2.Visible = false;
            btnColindex0.Location = btnColindex1.Location;
            btnColindex2.Location = btnColindex1.Location;

            if (column == 0) btnColindex0.Visible = true;
            if (column == 1) btnColindex1.Visible = true;
            if (column == 2) btnColindex2.Visible = true;

            }

        /// <summary>
        /// Restores only positions and sizes. Visibility and panel3's colour, as ShowAsList left
        /// them, are not changed here.
        /// </summary>
        public void ShowAsBox()
            {
            _showsAsList = false;
            this.Width = _this_Width;
            this.Height = _this_Height;

            lblDate.Left = _lblDate_Left;

            panel3.Left = _panel3_Left;
            panel3.Width = _panel3_Width;
            panel3.Top = _panel3_Top;

            lbluserDate.Left = _lbluserDate_Left;
            lbluserDate.Top = _lbluserDate_Top;

            lblUser.Left = _lblUser_Left;
            lblUser.Top = _lblUser_Top;

            cboReason.Left = _cboReason_Left;
            cboReason.Top = _cboReason_Top;

            label2.Left = _label2_Left;
            label2.Top = _label2_Top;

            dateTimePicker1.Left = _dateTimePicker1_Left;
            dateTimePicker1.Top = _dateTimePicker1_Top;

            panelInfo.Left = _panelInfo_Left;
            panelInfo.Top = _panelInfo_Top;
            }

        /// <summary>
        /// Stacks the fields down the left edge, 10 px apart, with the time to the right of the
        /// header and panelInfo to the right of cboReason. With lblDate at top 0 and 15 high:
        /// panel3 is at 25, lblUser at 25+4+10=39, cboReason at 39+13+10=62, label2 and the picker
        /// at 62+21+10=93, and the height is 93+20+20=133. panel1 is anchored on all four sides, so
        /// setting the width to 700 also stretches it and moves its right-anchored children.
        /// </summary>
        public void ShowAsList()
            {
            _showsAsList = true;
            this.Width = 700;

            // Positions
            lblDate.Left = 3;


            // Buttons
            picCollapse.Visible = false;
            btnRight.Visible = false;
            btnDown.Visible = false;
            btnLeft.Visible = false;
            picCloseForum.Visible = false;
            lblConfirmation.Visible = false;
            picEdit.Visible = false;

            // Panel3
            panel3.BackColor = Color.DarkGoldenrod;
            // panel3 becomes an underline exactly as wide as the header label.
            panel3.Left = lblDate.Left;
            panel3.Width = lblDate.Width;
            panel3.Top = lblDate.Top + lblDate.Height + 10;

            // lbluserDate
            lbluserDate.Left = lblDate.Left + lblDate.Width + 10;
            lbluserDate.Top = lblDate.Top;

            // lblUser
            lblUser.Left = lblDate.Left;
            lblUser.Top = panel3.Top + panel3.Height + 10;

            // cboReason
            cboReason.Left = lblDate.Left;
            cboReason.Top = lblUser.Top + lblUser.Height + 10;

            // label2
            label2.Left = lblDate.Left;
            label2.Top = cboReason.Top + cboReason.Height + 10;

            // dateTimePicker1
            dateTimePicker1.Left = label2.Left + label2.Width + 10;
            dateTimePicker1.Top = label2.Top;

            // panelInfo
            panelInfo.Left = cboReason.Left + cboReason.Width + 10;
            panelInfo.Top = lblDate.Top;

            // this.Height
            this.Height = dateTimePicker1.Top + dateTimePicker1.Height + 20;
            }

        /// <summary>
        /// panelColor lies behind panel1 and is a little larger than it, so showing it draws a
        /// coloured frame around the card.
        /// </summary>
        public void showMarkerColor(bool visible)
            {
            panelColor.Visible = visible;
            }

        /// <summary>
        /// Copies this entry out to the caller. The deadline is passed as DateTime.ToString(), in
        /// the current culture's format.
        /// </summary>
        public void getAllInfo(ref DateTime ActualTime,  ref string UserName, ref string UserDate, ref string PrevWhat, ref string PrevMaxTime, ref string PrevText)
            {
            ActualTime = actualTime;
            UserName = lblUser.Text;
            UserDate = lbluserDate.Text;
            PrevWhat = cboReason.Text;
            PrevMaxTime = dateTimePicker1.Value.ToString();
            PrevText = lblInfo.Text;
            }

        /// <summary>
        /// Joins user, header and time into one string with spaces between them. The four outputs
        /// match SetPrevInfo's string parameters one for one.
        /// </summary>
        public void getThisInfo(ref string PrevUserTime, ref string PrevWhat, ref string PrevMaxTime, ref string PrevText)
            {
            PrevUserTime = lblUser.Text + " " + lblDate.Text + " " + lbluserDate.Text;
            PrevWhat = cboReason.Text;
            PrevMaxTime = dateTimePicker1.Value.ToString();
            PrevText = lblInfo.Text;
            }

        public void SetPrevInfo(DateTime nowTime,  string PrevUserTime, string PrevWhat, string PrevMaxTime, string PrevText)
            {
            actualTime = nowTime;
            lblPrevUserTime.Text = PrevUserTime;
            lblPrevWhat.Text = PrevWhat;
            lblPrevMaxTime.Text = PrevMaxTime;
            txtPrevText.Text = PrevText;

            // The measuring box is as wide as the text area, with unlimited height, so WordBreak
            // wraps the text to the real width. difheight adds back the part of the height outside
            // the client area.
            Size maxTextSize = new Size(txtPrevText.ClientSize.Width, Int32.MaxValue);
            TextFormatFlags flags1 = TextFormatFlags.WordBreak;

            int padding = 3;
            int difheight = txtPrevText.Height - txtPrevText.ClientSize.Height;
            maxTextSize = TextRenderer.MeasureText(txtPrevText.Text, txtPrevText.Font, maxTextSize, flags1);
            int newHeight = maxTextSize.Height + difheight + padding;

            // Keeps the box's bottom 10 px above the control's client bottom. Example: with Top 66
            // and client height 173, text that measures 200 (newHeight 203) is cut to 163-66=97; a
            // newHeight of 42 is kept as it is.
            if (txtPrevText.Top + newHeight > this.ClientSize.Height - 10)
                {
                newHeight = this.ClientSize.Height - 10 - txtPrevText.Top;
                }
            if (newHeight < minTextSize) txtPrevText.Height = minTextSize; else txtPrevText.Height = newHeight;
            // txtPrevText sits inside panelQuestion, so the strip ends 6 px below the text box.
            panelQuestion.Height = txtPrevText.Top + txtPrevText.Height + 6;
            }

        /// <summary>
        /// An empty string hides the label; any other text shows it in the given colour.
        /// </summary>
        public void ShowStatus(string statusText, Color color)
            {
            lblConfirmation.Text = statusText;
            if (statusText == "") lblConfirmation.Visible = false; else lblConfirmation.Visible = true;
            lblConfirmation.ForeColor = color;
            }

        /// <summary>
        /// Shows all three arrows whatever SetLeftArrows or SetRightArrows did earlier, so an edge
        /// layout has to be applied again after this call. It also re-enables every input and keeps
        /// the close icon hidden.
        /// </summary>
        public void UnlockLockArrows()
            {
            isLocked = false;
            btnLeft.Visible = true;
            btnDown.Visible = true;
            btnRight.Visible = true;
            btnLeft.Enabled = true;
            btnDown.Enabled = true;
            btnRight.Enabled = true;
            dateTimePicker1.Enabled = true;
            cboReason.Enabled = true;
            cboWhatToDo.Enabled = true;
            lblInfo.ReadOnly = false;
            lblInfo.BackColor = Color.White;
            btnSave.Enabled = true;
            picCloseForum.Visible = false;
            }

        /// <summary>
        /// Order matters here. All arrows are hidden first; then the chosen side arrow and, if
        /// selected, the middle arrow are shown again, disabled and red; last, a parent at the same
        /// flow level hides the side arrows once more, including the chosen one.
        /// </summary>
        public void LockArrows()
            {
            isLocked = true;
            btnLeft.Visible = false;
            btnDown.Visible = false;
            btnRight.Visible = false;
            if (actionButton != null)
                {
                actionButton.Visible = true;
                actionButton.Enabled = false;
                actionButton.ForeColor = Color.Red;
                }
            if (middleButtonSelected)
                {
                btnDown.Visible = true;
                btnDown.Enabled = false;
                btnDown.ForeColor = Color.Red;
                }
            if (parentCtrl != null)
                {
                if (parentCtrl.FlowLevel == _flowLevel)
                    {
                    hideCornerArrows();
                    }
                }
            dateTimePicker1.Enabled = false;
            cboReason.Enabled = false;
            cboWhatToDo.Enabled = false;
            lblInfo.ReadOnly = true;
            // lblInfo's parent is panelInfo, so the read-only text takes on panelInfo's WhiteSmoke
            // backdrop.
            lblInfo.BackColor = lblInfo.Parent.BackColor;
            btnSave.Enabled = false;
            picCloseForum.Visible = false;
            picAdd.Visible = false;
            }
        /// <summary>
        /// These arrow methods change visibility only, not Enabled or isLocked. On a locked card
        /// they therefore bring back arrows that LockArrows had hidden.
        /// </summary>
        public void SetLeftArrows()
            {
            btnLeft.Visible = false;
            btnDown.Visible = true;
            btnRight.Visible = true;
            }
        public void SetMiddleArrows()
            {
            btnLeft.Visible = true;
            btnDown.Visible = true;
            btnRight.Visible = true;
            }
        /// <summary>
        /// btnDown stays visible but can no longer be clicked.
        /// </summary>
        public void hideCornerArrows()
            {
            btnLeft.Visible = false;
            btnRight.Visible = false;
            btnDown.Enabled = false;
            }

        /// <summary>
        /// When the middle arrow was chosen, it stays visible as a disabled red marker instead of
        /// being hidden.
        /// </summary>
        public void HideMiddleArrow()
            {
            btnDown.Visible = false;
            if (middleButtonSelected)
                {
                btnDown.Visible = true;
                btnDown.Enabled = false;
                btnDown.ForeColor = Color.Red;
                }
            }

        public void showMiddleArrow()
            {
            btnDown.Visible = true;
            if (middleButtonSelected)
                {
                btnDown.Enabled = false;
                btnDown.ForeColor = Color.Red;
                }
            }

        public void SetRightArrows()
            {
            btnLeft.Visible = true;
            btnDown.Visible = true;
            btnRight.Visible = false;
            }

        /// <summary>
        /// lblDate sizes itself to the new text, so its width is read after the assignment; with
        /// panel1 518 wide and the label 160 wide, Left becomes 259-80=179. minTextSize is taken
        /// before the text is cleared. Clearing non-empty text raises TextChanged, which resizes
        /// the card and reports "RESIZE". The deadline is reset to 14 days from today.
        /// </summary>
        public void SetTopText(string value)
            {
            lblDate.Text = value;
            lblDate.Location = new Point(panel1.Width / 2 - lblDate.Width / 2, lblDate.Top);
            minTextSize = lblInfo.Height;
            lblInfo.Text = "";
            dateTimePicker1.Value = DateTime.Today.AddDays(14);
            }

        public void SetActualText(string user, string time)
            {
            lblUser.Text = user;
            lbluserDate.Text = time;
            }

        /// <summary>
        /// Focusing the text raises its Enter handler, which reports "ShowParent".
        /// </summary>
        public void ActivateText()
            {
            lblInfo.Focus();
            }

        /// <summary>
        /// Every edit first saves the current box layout for ShowAsBox (not while the list layout is
        /// shown), then grows or shrinks the text area to fit and reports "RESIZE" so the host can
        /// re-flow its panels.
        /// </summary>
        private void lblInfo_TextChanged(object sender, EventArgs e)
            {
            if (!_showsAsList)
                {
                _this_Width = this.Width;
                _this_Height = this.Height;
                _lblDate_Left = lblDate.Left;

                _panel3_Left = panel3.Left;
                _panel3_Width = panel3.Width;
                _panel3_Top = panel3.Top;

                _lbluserDate_Left = lbluserDate.Left;
                _lbluserDate_Top = lbluserDate.Top;

                _lblUser_Left = lblUser.Left;
                _lblUser_Top = lblUser.Top;

                _cboReason_Left = cboReason.Left;
                _cboReason_Top = cboReason.Top;

                _label2_Left = label2.Left;
                _label2_Top = label2.Top;

                _dateTimePicker1_Left = dateTimePicker1.Left;
                _dateTimePicker1_Top = dateTimePicker1.Top;

                _panelInfo_Left = panelInfo.Left;
                _panelInfo_Top = panelInfo.Top;
                }


            // Measures the text like SetPrevInfo does: the width is fixed to the client area, the
            // height is unlimited, the non-client part is added back, and 3 px of padding is
            // added.
            Size maxTextSize = new Size(lblInfo.ClientSize.Width, Int32.MaxValue);
            TextFormatFlags flags1 = TextFormatFlags.WordBreak;

            int padding = 3;
            int difheight = lblInfo.Height - lblInfo.ClientSize.Height;
            maxTextSize = TextRenderer.MeasureText(lblInfo.Text, lblInfo.Font, maxTextSize, flags1);
            int newHeight = maxTextSize.Height + difheight + padding;

            // The limit uses the control's height before this edit, since this.Height is raised
            // only further down. One edit can therefore grow the box only to the current bottom
            // margin; the next edit can go further.
            if (lblInfo.Top + newHeight > this.ClientSize.Height - 10)
                {
                newHeight = this.ClientSize.Height - 10 - lblInfo.Top;
                }
            if (newHeight < minTextSize) lblInfo.Height = minTextSize; else lblInfo.Height = newHeight;
            panelInfo.Height = lblInfo.Height + 12;

            // panelInfo.Parent is panel1, at Top 3. With lblInfo 18 high: 3 + 90 + 30 + 30 + 6 +
            // 13 + 3 = 175 px for the whole card.
            this.Height = panelInfo.Parent.Top + panelInfo.Top + panelInfo.Height + 30 + 6 + lblConfirmation.Height + 3;
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("RESIZE", _flowLevel);
            OnUpDownDone(args);
            }


        /// <summary>
        /// Disables itself first, so each start of the timer resizes once. It then sizes panelInfo
        /// to the text plus 12 and the card to panelInfo's bottom plus 56.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
            {
            timer1.Enabled = false;
            lblInfo.Parent.Height = lblInfo.Height + 12;
            this.Height = panelInfo.Top + panelInfo.Height + 50 + 6;
            }

        /// <summary>
        /// Freezes the inputs the way LockArrows does but leaves isLocked and arrow visibility
        /// alone, enables the side arrows and hides Save. No event is raised, so the host is not
        /// told.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
            {
            dateTimePicker1.Enabled = false;
            cboReason.Enabled = false;
            cboWhatToDo.Enabled = false;
            lblInfo.ReadOnly = true;
            lblInfo.BackColor = lblInfo.Parent.BackColor;
            btnRight.Enabled = true;
            btnLeft.Enabled = true;
            btnSave.Visible = false;
            }

        private void btnDown_Click(object sender, EventArgs e)
            {
            middleButtonSelected = true;
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("Down", _flowLevel);
            OnUpDownDone(args);
            }

        /// <summary>
        /// Reports "Remove"; both lock methods keep this icon hidden.
        /// </summary>
        private void picCloseForum_Click(object sender, EventArgs e)
            {
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("Remove", _flowLevel);
            OnUpDownDone(args);
            }

        /// <summary>
        /// A new menu is built on every click, with three tagged items and separators between them.
        /// It opens at the cursor, converted into picAdd's coordinates. The items react on MouseUp,
        /// so only a mouse release selects them.
        /// </summary>
        private void picAdd_Click(object sender, EventArgs e)
            {
            ContextMenuStrip m_MainMenu = new ContextMenuStrip();

            ToolStripMenuItem mnItem = new ToolStripMenuItem();
            mnItem.Text = "Legg til filer";
            mnItem.Tag = new MenuBinderCls("ImportFiles", "");
            mnItem.Visible = true;
            mnItem.MouseUp += new MouseEventHandler(Menuitem_MouseUp);
            m_MainMenu.Items.Add(mnItem);

            ToolStripSeparator separator = new ToolStripSeparator();
            m_MainMenu.Items.Add(separator);

            mnItem = new ToolStripMenuItem();
            mnItem.Text = "Kommenter på bilde";
            mnItem.Tag = new MenuBinderCls("CommentsOnImage", "");
            mnItem.Visible = true;
            mnItem.MouseUp += new MouseEventHandler(Menuitem_MouseUp);
            m_MainMenu.Items.Add(mnItem);

            separator = new ToolStripSeparator();
            m_MainMenu.Items.Add(separator);

            mnItem = new ToolStripMenuItem();
            mnItem.Text = "Legg til forum";
            mnItem.Tag = new MenuBinderCls("AddForum", "");
            mnItem.Visible = true;
            mnItem.MouseUp += new MouseEventHandler(Menuitem_MouseUp);
            m_MainMenu.Items.Add(mnItem);


            m_MainMenu.Show(picAdd, picAdd.PointToClient(Cursor.Position));
            }

        /// <summary>
        /// Of the keys in the switch, only "AddForum" acts: it reports "showForum". Any other key
        /// returns without an event.
        /// </summary>
        private void Menuitem_MouseUp(object sender, MouseEventArgs e)
            {
            ToolStripMenuItem mnItem = sender as ToolStripMenuItem;

            if (mnItem.Tag == null) return;
            MenuBinderCls mnuBinder = mnItem.Tag as MenuBinderCls;
            switch (mnuBinder.MenuIndex)
                {
                case "Download":
                    break;
                case "Upload":
                    break;
                case "AddForum":
                    BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("showForum", _flowLevel);
                    OnUpDownDone(args);
                    break;
                }

            }

        /// <summary>
        /// Raises the same "Edit" as picEdit, but it also marks the middle arrow as chosen; picEdit
        /// does not.
        /// </summary>
        private void lblInfo_DoubleClick(object sender, EventArgs e)
            {
            middleButtonSelected = true;
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("Edit", _flowLevel);
            OnUpDownDone(args);
            }


        /// <summary>
        /// This handler and lblInfo_Enter report focus loss and gain of the text area as
        /// "HideParent" and "ShowParent".
        /// </summary>
        private void lblInfo_Leave(object sender, EventArgs e)
            {
            // hide parent
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("HideParent", _flowLevel);
            OnUpDownDone(args);
            }

        private void lblInfo_Enter(object sender, EventArgs e)
            {
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("ShowParent", _flowLevel);
            OnUpDownDone(args);
            }

        /// <summary>
        /// Toggles the previous-entry strip above panel1 and reports the height change as
        /// "ChangeSize". panel1 is anchored on all sides, so its anchor is cleared while
        /// this.Height changes and put back afterwards; otherwise panel1 would stretch along with
        /// the card.
        /// </summary>
        private void picShowQuestion_Click(object sender, EventArgs e)
            {
            int initHeight = 0;
            int orgheight = this.Height;

            Point location = panel1.Location;
            int BwSmallFlowAllHeight = panel1.Height;
            var Anchor = panel1.Anchor;

            panel1.Anchor = AnchorStyles.None;
            // Setting the saved height and location again right after clearing the anchor pins
            // panel1 to its current bounds.
            panel1.Height = BwSmallFlowAllHeight;
            panel1.Location = location;


            if (panelQuestion.Visible)
                {
                // hide
                panel1.Top = panelQuestion.Top;
                panelQuestion.Visible = false;

                }
            else
                {
                //Show
                panelQuestion.Parent = panel1.Parent;
                // Showing: the strip takes panel1's top, and panel1 moves down by the strip's
                // height plus 4 px.
                panelQuestion.Top = panel1.Top;

                panel1.Top = panelQuestion.Top + panelQuestion.Height + 4;
                panelQuestion.Visible = true;
                }

            location = panel1.Location;
            // With panel1 164 high, the card becomes 183 when the strip is hidden, and
            // 97+164+23=284 when a 97 px strip is shown. Starting from 173, showing the strip
            // reports +111.
            if (panelQuestion.Visible) this.Height = panelQuestion.Height + panel1.Height + 23;
            else this.Height = panel1.Height + 19;
            panel1.Location = location;
            panel1.Anchor = Anchor;

            initHeight = this.Height - orgheight;
            middleButtonSelected = true;
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("ChangeSize", initHeight);
            OnUpDownDone(args);
            }

        private void panelColor_Paint(object sender, PaintEventArgs e)
            {
            
            }

        /// <summary>
        /// Switches between the full card and a compact one without the text area or arrows, and
        /// reports the height change as "ChangeSize". The expanded state is saved before collapsing
        /// and put back on the next click. Any open previous-entry strip is closed first.
        /// </summary>
        private void picCollapse_Click(object sender, EventArgs e)
            {
            int originalHeight = this.Height;
            int childHeight = 0;

            if (panelInfo.Visible)
                {
                oldLblConfirmationTop = lblConfirmation.Top;

                oldPanelInfoVisible = panelInfo.Visible;
                oldPicAddVisible = picAdd.Visible;
                oldBtnLeftVisible = btnLeft.Visible;
                oldBtnRightVisible = btnRight.Visible;
                oldBtnDownVisible = btnDown.Visible;

                oldOriginalPanelHeight = panel1.Height;
                oldOriginalHeight = this.Height;
                }

            // set panel size correct
            Point location = panel1.Location;
            var Anchor = panel1.Anchor;

            panel1.Anchor = AnchorStyles.None;
            // When collapsing, this is just the current height; when expanding, it restores the
            // saved one.
            panel1.Height = oldOriginalPanelHeight;
            panel1.Location = location;

            if (panelQuestion.Visible)
                {
                panel1.Top = panelQuestion.Top;
                panelQuestion.Visible = false;
                }


            location = panel1.Location;

            if (!panelInfo.Visible)
                {
                this.Height = oldOriginalHeight;
                panelInfo.Visible = true;
                panel1.Height = oldOriginalPanelHeight;
                lblConfirmation.Top = oldLblConfirmationTop;

                picAdd.Visible = oldPicAddVisible;
                btnLeft.Visible = oldBtnLeftVisible;
                btnRight.Visible = oldBtnRightVisible;
                btnDown.Visible = oldBtnDownVisible;
                }
            else
                {
                // With panelInfo at 90 and the status label 13 high: panel1 becomes 103 high, the
                // card 3+90+6+13=112 (from 173 that reports -61), and the status label moves to
                // 63+21+3=87.
                panel1.Height = panelInfo.Top + lblConfirmation.Height;
                this.Height = panel1.Top + panelInfo.Top + 6 + lblConfirmation.Height;

                lblConfirmation.Top = cboReason.Top + cboReason.Height + 3;
                panelInfo.Visible = false;
                picAdd.Visible = false;
                btnLeft.Visible = false;
                btnRight.Visible = false;
                btnDown.Visible = false;
                }
            panel1.Location = location;
            panel1.Anchor = Anchor;
            childHeight = this.Height - originalHeight;
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("ChangeSize", childHeight);
            OnUpDownDone(args);
            }

        /// <summary>
        /// Acts only when Shift is the only modifier held; Shift together with Ctrl, for example,
        /// reports nothing.
        /// </summary>
        private void panel1_MouseDown(object sender, MouseEventArgs e)
            {
            if (ModifierKeys != Keys.Shift) return;
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("DragDrop", _flowLevel);
            OnUpDownDone(args);
            }

        private void panel1_MouseEnter(object sender, EventArgs e)
            {
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("MouseEnter", _flowLevel);
            OnUpDownDone(args);
            }

        private void picEdit_Click(object sender, EventArgs e)
            {
            BwSmallFlowAll.UpDownArgs args = new BwSmallFlowAll.UpDownArgs("Edit", _flowLevel);
            OnUpDownDone(args);
            }

        /// <summary>
        /// Saves the designer layout as the box layout, so ShowAsBox has real values even if the
        /// text is never edited.
        /// </summary>
        private void BwSmallFlowAll_Load(object sender, EventArgs e)
            {
            _this_Width = this.Width;
            _this_Height = this.Height;
            _lblDate_Left = lblDate.Left;

            _panel3_Left = panel3.Left;
            _panel3_Width = panel3.Width;
            _panel3_Top = panel3.Top;

            _lbluserDate_Left = lbluserDate.Left;
            _lbluserDate_Top = lbluserDate.Top;

            _lblUser_Left = lblUser.Left;
            _lblUser_Top = lblUser.Top;

            _cboReason_Left = cboReason.Left;
            _cboReason_Top = cboReason.Top;

            _label2_Left = label2.Left;
            _label2_Top = label2.Top;

            _dateTimePicker1_Left = dateTimePicker1.Left;
            _dateTimePicker1_Top = dateTimePicker1.Top;

            _panelInfo_Left = panelInfo.Left;
            _panelInfo_Top = panelInfo.Top;

            }
        }
    }
