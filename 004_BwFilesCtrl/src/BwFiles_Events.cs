/*
 * Event handlers for a file-grid user control. It owner-draws a tooltip with a preview image
 * beside the hovered row's visible column values, colours rows from BwLoadedFilesDict using the
 * integer key in cell 2, handles shortcut keys and drag-and-drop uploads, and shows or hides rows
 * by file-name pattern. Popup runs before Draw and sets ToolTipBmpSize, which Draw then uses for
 * its layout. File-system watcher events go into WatcherFiles and WatcherFolders under "path|kind"
 * keys and stamp LastFileSystemActivity. timer1 processes that queue once a full second has passed
 * with no new events. The two filter radio buttons use their Tag as a one-shot flag so that one
 * switch saves and refills only once.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using BwWrapper;
using Bw_Common;


namespace BwFilesCtrl
{
    public partial class BwFiles : UserControl
    {
        /// <summary>
        /// Paints the owner-drawn tooltip in three stages: move the window back inside the screen,
        /// draw the image or a placeholder, then draw one text line per shown column. All positions
        /// come from ToolTipBmpSize, which Popup has already set and capped.
        /// </summary>
        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            // With no active row there is no data to draw, so it returns before painting anything.
            if (ActiveBW_Row == null) return;
            // The native tooltip handle is cached in TipHandleIptr. It is fetched again when it is
            // still zero or when isWindow reports that the cached window no longer exists.
            if (TipHandleIptr == IntPtr.Zero)
            {
                 TipHandleIptr = GetToolTipHandle(this.toolTip1);
            }
            else
            {
                if (!WindowHelper.isWindow(TipHandleIptr))
                    TipHandleIptr = GetToolTipHandle(this.toolTip1);
            }
            // GetWindowRect fills window_rect with the tooltip's current screen rectangle, and the
            // checks below compare it with the screen.
            WindowHelper.RECT window_rect = new WindowHelper.RECT();
            WindowHelper.GetWindowRect(TipHandleIptr, ref window_rect);
            Point cursor_pos = System.Windows.Forms.Cursor.Position;
            // The working area of the monitor under the cursor is used, so on several monitors the
            // tip is kept on the monitor where the mouse is, clear of its taskbar.
            Screen panel_screen = Screen.FromPoint(cursor_pos);
            // postit records whether either edge needed correcting, so SetWindowPos is called only
            // when the window must move.
            bool postit = false;
            Point new_pt = new Point(window_rect.left, window_rect.top);
            // When the tip would run past the right or bottom of the working area of the screen
            // under the cursor, it is moved back in. Example: width 600, right edge 2000, working
            // area right edge 1920 gives X = 1920 - 600 - 6 = 1314.
            if (window_rect.right > panel_screen.WorkingArea.Right)
            {
                new_pt.X = panel_screen.WorkingArea.Right - (window_rect.right - window_rect.left) - 6;
                // If the tip is wider than the working area, X is held at the left edge, so its
                // left part stays visible and the right part is cut off.
                if (new_pt.X < panel_screen.WorkingArea.Left) new_pt.X = panel_screen.WorkingArea.Left;
                postit = true;
            }
            if (window_rect.bottom > panel_screen.WorkingArea.Bottom)
            {
                // When the tip overflows the bottom, it is placed its own height plus 12 pixels
                // above the cursor; X and Y are never allowed outside the working area's left and top.
                new_pt.Y = System.Windows.Forms.Cursor.Position.Y + (window_rect.top - window_rect.bottom) - 12;
                if (new_pt.Y < panel_screen.WorkingArea.Top) new_pt.Y = panel_screen.WorkingArea.Top;
                postit = true;
            }
            if (postit)
            {
                Point ppt = new Point(new_pt.X, new_pt.Y);
                // Because of SWP_NOSIZE the zero width and height are ignored and only the
                // position changes. HWND_TOPMOST keeps the tip above other windows, and
                // SWP_NOACTIVATE leaves keyboard focus in the grid.
                WindowHelper.SetWindowPos(TipHandleIptr,
                       (int)WindowHelper.FlagsHwnd.HWND_TOPMOST,
                       ppt.X, ppt.Y,
                       0, 0,
                       (UInt32)(WindowHelper.FlagsSetWindowPos.SWP_NOACTIVATE | WindowHelper.FlagsSetWindowPos.SWP_NOSIZE));

            }


            // In owner-draw mode nothing is painted for us, so the background is cleared to white
            // before the border and content.
            e.Graphics.Clear(System.Drawing.Color.White);

            e.DrawBorder();
            // This 4-pixel IndianRed pen frames the image area at (7,7). Because the pen is
            // centred on the line, it leaves a thin gap around an image drawn at (9,9).
            Pen p = new Pen(Color.IndianRed, 4);
            Image bp = null;
            BwMetods mets = new BwMetods();
            // These caps repeat the 400-pixel limit from Popup, so the area drawn here matches the
            // size Popup gave the window.
            if (ToolTipBmpSize.Width > 400)
                ToolTipBmpSize.Width = 400;
            if (ToolTipBmpSize.Height > 400)
                ToolTipBmpSize.Height = 400;
            FontStyle fStyle = FontStyle.Regular;
            fStyle = FontStyle.Bold;

            // An empty ActivePreview means there is no preview path, so bp stays null and the
            // placeholder is drawn.
            if (ActivePreview != "")
            {
                // ReadImageFromFile receives ToolTipBmpSize and returns the loaded image through
                // bp by reference.
                mets.ReadImageFromFile(ActivePreview, ToolTipBmpSize, false, ref bp);
            }
            if (bp != null)
            {
                e.Graphics.DrawImage(bp, 9, 9);
                e.Graphics.DrawRectangle(p, 7, 7, ToolTipBmpSize.Width, ToolTipBmpSize.Height);
                // When NeedToSaveTemp is set, the image is saved to ActivePreviewTemp before it is
                // disposed at the end of this method.
                if (NeedToSaveTemp)
                    bp.Save(ActivePreviewTemp);
            }
            else
            {
                bool isNotMovieFile = true;
                if (isNotMovieFile)
                {
                    // The placeholder uses the same frame as a real image, with "No Preview"
                    // centred in it. When Popup found no file, the frame is 100 pixels wide and
                    // its height comes only from the text lines.
                    e.Graphics.DrawRectangle(p, 7, 7, ToolTipBmpSize.Width, ToolTipBmpSize.Height);
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        Rectangle r1 = new Rectangle(7, 7, ToolTipBmpSize.Width, ToolTipBmpSize.Height);
                        using (Font helpFont = new Font("Tahoma", 8, fStyle))
                        {
                            e.Graphics.DrawString("No Preview", helpFont, Brushes.Black, r1, sf);
                        }
                    }
                }
            }

            p.Dispose();
            p = new Pen(Color.LightSteelBlue, 2);
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
                sf.FormatFlags = StringFormatFlags.NoWrap;
                int pos = 8;
                // Text starts 15 pixels to the right of the image area. It fills the tooltip width
                // less the image width and 20 pixels, in rows 15 pixels high.
                Rectangle r1 = new Rectangle(ToolTipBmpSize.Width + 15, pos, e.Bounds.Width - (ToolTipBmpSize.Width + 20), 15);
                // Cell 4 always gives the first, bold line. The loop then adds cells 5 onward only
                // where dBfields[i].ShowInGrid is true, so dBfields indexes must line up with the
                // row's cell indexes.
                DataGridViewCell rowCell = ActiveBW_Row.Cells[4];
                string rowInfo = "";
                int width = 0;
                // A cell with a null value gives an empty string, but its line still takes up
                // vertical space.
                if (rowCell.Value != null)
                    rowInfo = rowCell.OwningColumn.HeaderText + ": " + rowCell.Value.ToString();
                using (Font helpFont = new Font("Tahoma", 9, fStyle))
                {
                    e.Graphics.DrawString(rowInfo, helpFont, Brushes.Black, r1, sf);
                    width = TextRenderer.MeasureText(rowInfo, helpFont).Width;
                }
                // The bold line is followed by a 23-pixel gap and each later line by 18 pixels.
                // For example, the lines sit at y = 8, 31, 49, 67 for three visible columns.
                pos += 23;
                for (int i = 5; i < dBfields.Count; i++)
                {
                    if (!dBfields[i].ShowInGrid) continue;
                    r1 = new Rectangle(ToolTipBmpSize.Width + 15, pos, e.Bounds.Width - (ToolTipBmpSize.Width + 20), 15);
                    rowCell = ActiveBW_Row.Cells[i];
                    rowInfo = "";
                    if (rowCell.Value != null)
                        rowInfo = rowCell.OwningColumn.HeaderText + ": " + rowCell.Value.ToString();
                    using (Font helpFont = new Font("Tahoma", 9))
                    {
                        e.Graphics.DrawString(rowInfo, helpFont, Brushes.Black, r1, sf);
                        width = TextRenderer.MeasureText(rowInfo, helpFont).Width;
                    }

                    pos += 18;
                }
            }
            p.Dispose();

            // bp is disposed only after it has been drawn and, if needed, saved to the temp file.
            if (bp != null)
                bp.Dispose();


        }

        /// <summary>
        /// Sets the tooltip size before Draw runs. The image area comes from the preview file,
        /// capped at 400 by 400. The text width is the widest line measured with the fonts Draw
        /// uses. The height is raised so that all visible column lines fit.
        /// </summary>
        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
            // The bitmap is opened only to read its size, and the using block releases the file
            // straight away.
            if (File.Exists(ActivePreview))
            {
                using (Bitmap bok = new Bitmap(ActivePreview))
                {
                    Size siz = bok.Size;
                    ToolTipBmpSize.Width = siz.Width;
                    ToolTipBmpSize.Height = siz.Height;
                }
            }
            else
            {
                // With no preview file, a 100-pixel-wide column is kept for the placeholder with
                // zero height, so the text lines decide the height.
                ToolTipBmpSize.Width = 100;
                ToolTipBmpSize.Height = 0;
            }

            if (ToolTipBmpSize.Width > 400)
                ToolTipBmpSize.Width = 400;
            if (ToolTipBmpSize.Height > 400)
                ToolTipBmpSize.Height = 400;

            string rowInfo = "";
            int width = 0;
            int height = 0;

            // This return comes after the image size is set. Without a row, the tooltip keeps its
            // default size and Draw returns early.
            if (ActiveBW_Row == null) return;
            DataGridViewCell rowCell = ActiveBW_Row.Cells[4];
            if (rowCell.Value != null)
                rowInfo = rowCell.OwningColumn.HeaderText + ": " + rowCell.Value.ToString();
            FontStyle fStyle = FontStyle.Regular;
            fStyle = FontStyle.Bold;
            // The bold line's measured height plus 6 is used as the line height for every line in
            // the height check below.
            using (Font helpFont = new Font("Tahoma", 9, fStyle))
            {
                width = TextRenderer.MeasureText(rowInfo, helpFont).Width;
                height = TextRenderer.MeasureText(rowInfo, helpFont).Height + 6;
            }


            int antal = 0;
            int w1 = 0;
            // The text width is the largest of the bold line and each visible column line. antal
            // counts only the columns with ShowInGrid set.
            for (int i = 5; i < dBfields.Count; i++)
            {
                if (!dBfields[i].ShowInGrid) continue;
                antal++;
                rowCell = ActiveBW_Row.Cells[i];
                rowInfo = "";
                if (rowCell.Value != null)
                    rowInfo = rowCell.OwningColumn.HeaderText + ": " + rowCell.Value.ToString();
                using (Font helpFont = new Font("Tahoma", 9))
                {
                    w1 = TextRenderer.MeasureText(rowInfo, helpFont).Width;
                }
                if (w1 > width) width = w1;
                continue;
            }
            // Example: a measured height of 14 gives a line height of 20. With 5 visible columns
            // the area needs 100, so an 80-pixel image is raised to 100 and a 300-pixel image
            // stays 300. The bold line is not part of antal.
            if (ToolTipBmpSize.Height < (height * antal)) ToolTipBmpSize.Height = (height * antal);


            // Example: a 400-pixel image and 250 pixels of text give a width of 675, and a
            // 400-pixel height gives 414.
            int w = ToolTipBmpSize.Width + width + 25;
            int h = ToolTipBmpSize.Height + 14;
            e.ToolTipSize = new System.Drawing.Size(w, h);

        }

        private void openFileDialog1_FileOk(object sender, CancelEventArgs e)
        {
        }



        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridView1_DragEnter(object sender, DragEventArgs e)
        {
            // Decides the drag feedback: ShowDragStatus receives the sender, the event and the
            // IsDragging flag.
            BwWrapper.BwDragDropCls.ShowDragStatus(sender, e, IsDragging);
        }

        /// <summary>
        /// Reloads the grid for the active node through GetFilesFromBW using the stored
        /// credentials. With no node, node Id 0 or an empty _fullNodePath, it only calls
        /// RefreshStatusInGrid(true) instead.
        /// </summary>
        public void RefreshGrid()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ActivPrNode == null)
            {
                RefreshStatusInGrid(true);
                return;
            }
            if (ActivPrNode.Id == 0)
            {
                RefreshStatusInGrid(true);
                return;
            }
            if (_fullNodePath == "")
            {
                RefreshStatusInGrid(true);
                return;
            }
            GetFilesFromBW(UserName, Password, ActivPrNode, "", "", "", null);
            Cursor.Current = Cursors.Default;
        }

        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            // When uploads are turned off, a drop does nothing at all.
            if (!_allowUploadFiles) return;
            // In drop-client mode nothing is uploaded here. The dropped paths are handed to the
            // host through OnUpDownDone with the command "DropFromClient".
            if (ActAsDropClient)
            {
                try
                {
                    ArrayList Files = new ArrayList();
                    // If the data is not a file-drop string array, the cast or the Length access
                    // throws. The catch branch then lets FilterFiles collect the files into
                    // CopyedFiles, and each file's path is built as the local folder, a backslash
                    // and the name.
                    string[] sourceFiles = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                    for (int i = 0; i < sourceFiles.Length; i++)
                    {
                        Files.Add(sourceFiles[i]);
                    }
                    if (Files.Count > 0)
                    {
                        UpDownArgs args = new UpDownArgs("DropFromClient", "", Files);
                        OnUpDownDone(args);
                    }
                }
                catch
                {
                    BwDragDropCls.FilterFiles(sender, e, ActivPrNode, ref CopyedFiles, false, _nodeText, "", "");
                    if (CopyedFiles.Count > 0)
                    {
                        ArrayList Files = new ArrayList();
                        foreach (BwFileHelper bwfh in CopyedFiles)
                        {
                            Files.Add(bwfh.localfilepath + @"\" + bwfh.fileName);
                        }
                        if (Files.Count > 0)
                        {
                            UpDownArgs args = new UpDownArgs("DropFromClient", "", Files);
                            OnUpDownDone(args);
                        }
                    }
                    return;
                }
            }
            else
            {
                // Builds the localized confirmation text with its placeholders. A literal \n in
                // the stored text becomes a real newline plus a tab before it is passed to
                // FilterFiles.
                string uploadtext = Bw_Common.CommonCmd.GetLanguageValue("Upload [?] file(s) to folder: \n [#]", "BwCommon", "UploadFilesToFolder", UserLng);
                uploadtext = uploadtext.Replace(@"\n", "\n\t");
                string UploadMark = Bw_Common.CommonCmd.GetLanguageValue("Upload", "BwCommon", "UploadMark", UserLng);

                // CopyedFiles is cleared so that files from an earlier drop are not uploaded
                // again. Only files that FilterFiles accepts are sent on.
                CopyedFiles.Clear();
                BwDragDropCls.FilterFiles(sender, e, ActivPrNode, ref CopyedFiles, true, _nodeText, uploadtext, UploadMark);
                if (CopyedFiles.Count > 0)
                {
                    SendFilesToValnetix(CopyedFiles);
                }
            }
        }

        /// <summary>
        /// Colours a cell from the file entry whose key is in cell 2. Each later check overwrites
        /// the colours of earlier ones. An error (purple) beats a monitored change (misty rose),
        /// which beats a duplicate (light coral). In edit mode, a read-only column's back colour
        /// then becomes Control.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewRow rw = dataGridView1.Rows[e.RowIndex];
            // Mono rebinds a grid filled before its window existed, and formats rows while it removes
            // the columns: without the key column there is nothing to colour.
            if (rw.Cells.Count < 3) return;
            DataGridViewCell c = rw.Cells[2];
            // Cell 2 must hold a boxed int. It is the key into BwLoadedFilesDict, used in the same
            // way by CellBeginEdit, RowsAdded, the paste code and the filter.
            int hashDataKey = (int)c.Value;
            BwWrapper.BwFileHelper f = new BwWrapper.BwFileHelper();

            // When the key is missing, TryGetValue sets f to null and the new instance is
            // discarded. The cell then keeps its default style.
            BwLoadedFilesDict.TryGetValue(hashDataKey, out f);
            if (f == null) return;
            if (f.DoubleFile)
            {
                e.CellStyle.BackColor = Color.LightCoral;
                e.CellStyle.SelectionBackColor = Color.FromName("Highlight");
            }

            if (f.MonitorChanged)
            {
                e.CellStyle.BackColor = Color.MistyRose;
                e.CellStyle.SelectionBackColor = Color.MediumSeaGreen;
            }

            if (f.FileHasError > 0)
            {
                e.CellStyle.BackColor = Color.Purple;
                e.CellStyle.ForeColor = Color.White;
                e.CellStyle.SelectionBackColor = Color.MediumSeaGreen;
                e.CellStyle.SelectionForeColor = Color.Black;
            }

            if (isInEditMode)
            {
                DataGridViewColumn rc = dataGridView1.Columns[e.ColumnIndex];
                if (rc.ReadOnly) e.CellStyle.BackColor = Color.FromName("Control");

                // Rows with file id -1 get blue text in both modes. In edit mode they also get a
                // Control background, and editing is cancelled in CellBeginEdit.
                if (f.fileid == -1)
                {
                    e.CellStyle.BackColor = Color.FromName("Control");
                    e.CellStyle.ForeColor = Color.Blue;
                    e.CellStyle.SelectionForeColor = Color.White;
                }
            }
            else
            {
                if (f.fileid == -1)
                {
                    e.CellStyle.ForeColor = Color.Blue;
                }
            }
        }



        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicking column 0 sorts by column 1. With no sort, or a sort on another column, it
            // sorts ascending; when column 1 is already sorted, each click reverses the order.
            if (e.ColumnIndex == 0)
            {
                if (this.dataGridView1.SortedColumn == null)
                {
                    this.dataGridView1.Sort(this.dataGridView1.Columns[1], ListSortDirection.Ascending);
                    return;
                }
                else if (this.dataGridView1.SortedColumn.Index == 1)
                {
                    if (this.dataGridView1.SortOrder == SortOrder.Ascending)
                        this.dataGridView1.Sort(this.dataGridView1.Columns[1], ListSortDirection.Descending);
                    else
                        this.dataGridView1.Sort(this.dataGridView1.Columns[1], ListSortDirection.Ascending);
                }
                else
                {
                    this.dataGridView1.Sort(this.dataGridView1.Columns[1], ListSortDirection.Ascending);
                }

            }
            // For any header click, the filter is applied again. If it is active, the checked
            // radio button's handler is called, which refills the grid. Otherwise every row is
            // made visible.
            if (_showFilter)
            {
                if (chkActiveFilter.Checked)
                {
                    if (rdHideFiles.Checked) this.rdHideFiles_CheckedChanged(this.rdHideFiles, System.EventArgs.Empty);
                    if (rdShowFiles.Checked) this.rdShowFiles_CheckedChanged(this.rdShowFiles, System.EventArgs.Empty);
                }
                else
                    this.ShowAllRows();

            }
        }

        private void dataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {

        }

        /// <summary>
        /// Keyboard shortcuts: F5 reloads, Delete removes the selected files and Ctrl+E toggles
        /// edit mode. Ctrl+C copies cell text, Ctrl+V pastes, and Ctrl+N opens the new-files menu.
        /// Ctrl+C also triggers a download in KeyUp.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                RefreshGrid();
            }
            if (e.KeyCode == Keys.Delete)
            {
                DoDeleteSelectedFilesInGrid();
            }
            if ((e.Control) && (e.KeyCode == Keys.E))
            {
                chkEdit.Checked = !chkEdit.Checked;
            }
            if ((e.Control) && (e.KeyCode == Keys.C))
            {
                if (dataGridView1.SelectionMode == DataGridViewSelectionMode.CellSelect)
                {
                    // The selected cells' texts go to the clipboard together, separated by tabs;
                    // an empty cell adds an empty text.
                    string cellTexts = null;
                    foreach (DataGridViewCell c in this.dataGridView1.SelectedCells)
                    {
                        cellTexts = cellTexts == null ? Convert.ToString(c.Value) : cellTexts + "\t" + Convert.ToString(c.Value);
                    }
                    if (!string.IsNullOrEmpty(cellTexts)) System.Windows.Forms.Clipboard.SetText(cellTexts);
                }
            }
            if ((e.Control) && (e.KeyCode == Keys.V))
            {
                if (dataGridView1.SelectionMode == DataGridViewSelectionMode.CellSelect)
                {
                    List<DataGridViewRow> rcol = new List<DataGridViewRow>();
                    List<FilePropertyBinder> fpBinders = new List<FilePropertyBinder>();
                    // Every selected cell in a row with a known file gets the clipboard text. Rows
                    // whose file id is -1 are skipped. The changed rows and their binders are
                    // collected and sent to doDirectUpdateMeta in one call.
                    foreach (DataGridViewCell c in this.dataGridView1.SelectedCells)
                    {
                        DataGridViewCell cid = dataGridView1.Rows[c.RowIndex].Cells[2];
                        int hashDataKey = (int)cid.Value;
                        // ActiveBW_File is the shared field, not a local. After the loop it holds
                        // the entry for the last selected cell, or null.
                        BwLoadedFilesDict.TryGetValue(hashDataKey, out ActiveBW_File);
                        if (ActiveBW_File == null) continue;
                        if (ActiveBW_File.fileid == -1) continue;

                        string s = System.Windows.Forms.Clipboard.GetText();
                        c.Value = s;
                        lastChangedRowIndex = c.RowIndex;
                        rcol.Add(dataGridView1.Rows[lastChangedRowIndex]);
                        // The binder is built from the celHeaderText, celValueType and
                        // celDataPropertyName fields as they stand. They are the same for every
                        // pasted cell, and the clipboard text is passed as both values.
                        fpBinders.Add(new FilePropertyBinder(celHeaderText,celValueType,celDataPropertyName,s,s));

                    }
                    doDirectUpdateMeta(rcol, fpBinders);
                }
                else
                {
                    DoPasteFiles();
                }
            }
            if ((e.Control) && (e.KeyCode == Keys.N))
            {
                ShowNewFilesMenu();
            }
        }

        private void fileSystemWatcher1_Changed(object sender, FileSystemEventArgs e)
        {
            // The key is the path plus "|Change", so repeated events for the same file and kind
            // are queued only once. The timestamp restarts the one-second quiet period that timer1
            // waits for.
            if (!WatcherFiles.ContainsKey(e.FullPath + "|Change")) WatcherFiles.Add(e.FullPath+ "|Change",e.ChangeType.ToString());
            LastFileSystemActivity = DateTime.Now;
            if (!timer1.Enabled) timer1.Enabled = true;
        }

        private void fileSystemWatcher1_Created(object sender, FileSystemEventArgs e)
        {
            // Created files are queued under "|Created". The timer treats every kind other than
            // "Delete" as a status refresh.
            if (!WatcherFiles.ContainsKey(e.FullPath + "|Created")) WatcherFiles.Add(e.FullPath + "|Created", e.ChangeType.ToString());
            LastFileSystemActivity = DateTime.Now;
            if (!timer1.Enabled) timer1.Enabled = true;
        }

        private void fileSystemWatcher1_Deleted(object sender, FileSystemEventArgs e)
        {
            // The "|Delete" suffix must match the "Delete" test in timer1_Tick, which routes these
            // entries to GetIdxToDelete instead of a status refresh.
            if (!WatcherFiles.ContainsKey(e.FullPath + "|Delete")) WatcherFiles.Add(e.FullPath+ "|Delete",e.ChangeType.ToString());
            LastFileSystemActivity = DateTime.Now;
            if (!timer1.Enabled) timer1.Enabled = true;
        }

        private void fileSystemWatcher1_Renamed(object sender, RenamedEventArgs e)
        {
            // Renames are not queued. After pending messages are processed, the grid status is
            // refreshed at once for the new path.
            Application.DoEvents();
            RefreshStatusInGrid(e.FullPath, e.ChangeType.ToString());
        }

        private void folderSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
        }

        private void folderSystemWatcher_Created(object sender, FileSystemEventArgs e)
        {
            // Folder events go into their own queue. In timer1_Tick any folder entry causes a full
            // RefreshStatusInGrid(false) and drops the queued file entries.
            if (!WatcherFolders.ContainsKey(e.FullPath + "|Created")) WatcherFolders.Add(e.FullPath + "|Created", e.ChangeType.ToString());
            LastFileSystemActivity = DateTime.Now;
            if (!timer1.Enabled) timer1.Enabled = true;
        }

        private void folderSystemWatcher_Deleted(object sender, FileSystemEventArgs e)
        {
            if (!WatcherFolders.ContainsKey(e.FullPath + "|Deleted")) WatcherFolders.Add(e.FullPath + "|Deleted", e.ChangeType.ToString());
            LastFileSystemActivity = DateTime.Now;
            if (!timer1.Enabled) timer1.Enabled = true;
        }

        private void folderSystemWatcher_Renamed(object sender, RenamedEventArgs e)
        {
        }

        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // e.RowIndex is the first of the added rows, so LastAddedIndex gets the cell-2 key of
            // that first row.
            DataGridViewRow rw = dataGridView1.Rows[e.RowIndex];
            DataGridViewCell c = rw.Cells[2];
            LastAddedIndex = (int)c.Value;
        }


        private void SearchForTemplates(ContextMenu Menu)
        {
            return;
        }

        private void button1_MouseDown(object sender, MouseEventArgs e)
        {
        }


        private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            // This runs on key release, after KeyDown has already copied cell text for Ctrl+C in
            // cell-select mode.
            if ((e.Control) && (e.KeyCode == Keys.C))
            {
                DoSelectAndDownloadFilesToClipboard();
            }
        }

        private void ShowAllRows()
        {
            // The current cell is cleared before the row loop. The label then shows its Tag text
            // followed by 0 hidden rows.
            dataGridView1.CurrentCell = null;
            Cursor.Current = Cursors.WaitCursor;
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                row.Visible = true;
            }
            Cursor.Current = Cursors.Default;
            lblFilterInfo.Text = lblFilterInfo.Tag.ToString() + "0";
        }

        /// <summary>
        /// Reads the saved filter patterns and shows them joined by ';' in txtFilter. For example,
        /// keys "a" and "b" give "a;b", in the sorted key order of the SortedList. If the filter
        /// panel is shown, active and not empty, rows are then hidden or shown by pattern.
        /// </summary>
        private void DoFilterFiles()
        {
            Cursor.Current = Cursors.WaitCursor;
            LocalAllowedFilesFilter = Bw_Common.CommonCmd.ReadSyncFilesFilter();

            SortedList myFilterList = LocalAllowedFilesFilter;
            IDictionaryEnumerator myEnumerator = myFilterList.GetEnumerator();
            string filterText = "";
            myEnumerator.Reset();
            while (myEnumerator.MoveNext())
            {
                string PartOfFileName = (string)myEnumerator.Key;
                if (filterText == "")
                    filterText = PartOfFileName;
                else
                    filterText = filterText + ";" + PartOfFileName;
            }
            txtFilter.Text = filterText;

            Dictionary<string, string> d = new Dictionary<string, string>();
            int hits = 0;
            if (_showFilter)
            {
                if (chkActiveFilter.Checked)
                {
                    if (LocalAllowedFilesFilter.Count > 0)
                    {
                        // The current cell is cleared first because the grid does not allow the
                        // row holding the current cell to be hidden.
                        dataGridView1.CurrentCell = null;
                        foreach (DataGridViewRow row in this.dataGridView1.Rows)
                        {
                            DataGridViewCell cell = row.Cells[2];
                            int hashDataKey = (int)cell.Value;
                            BwWrapper.BwFileHelper helper2 = new BwWrapper.BwFileHelper();
                            BwLoadedFilesDict.TryGetValue(hashDataKey, out helper2);
                            int failFiles = 0;
                            if (rdHideFiles.Checked)
                            {
                                // In hide mode, rows whose name and type match a pattern are
                                // hidden. In show mode, rows that do not match are hidden. hits
                                // counts the hidden rows for the label.
                                if (BwWrapper.BwSyncroniceCls.IsPatternInString(LocalAllowedFilesFilter, helper2.fileName, helper2.type))
                                {
                                    hits++;
                                    try
                                    {
                                        // An exception while hiding is caught, and the row is
                                        // still counted in hits.
                                        row.Visible = false;
                                    }
                                    catch (Exception)
                                    {
                                        failFiles++;
                                    }

                                }
                                else
                                    row.Visible = true;

                            }
                            else
                            {
                                if (!BwWrapper.BwSyncroniceCls.IsPatternInString(LocalAllowedFilesFilter, helper2.fileName, helper2.type))
                                {
                                    hits++;
                                    try
                                    {
                                        row.Visible = false;
                                    }
                                    catch (Exception)
                                    {
                                        failFiles++;
                                    }

                                }
                                else
                                    row.Visible = true;
                            }
                        }
                    }
                }
            }

            Cursor.Current = Cursors.Default;
            lblFilterInfo.Text = lblFilterInfo.Tag.ToString() + hits.ToString();
        }

        /// <summary>
        /// A switch between the radio buttons raises CheckedChanged on both. The first handler sets
        /// the other button's Tag, so the second call only clears that Tag and returns. The result
        /// is one save and one refill per switch.
        /// </summary>
        private void rdHideFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (rdHideFiles.Tag != null)
            {
                rdHideFiles.Tag = null;
                return;
            }
            rdShowFiles.Tag = "T";
            string registryPath = @"Software\CyvovoMibeRo\Valnetix\Common\";
            // The "Hide" setting holds the result of bool.ToString(), and both handlers store
            // whether hide mode is on.
            if (_saveFilterSettings)
                RegistryHelper.SaveSetting2(registryPath, "Filter", "Hide", rdHideFiles.Checked.ToString());

            RefillGrid();
        }

        private void rdShowFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (rdShowFiles.Tag != null)
            {
                rdShowFiles.Tag = null;
                return;
            }
            rdHideFiles.Tag = "T";
            string registryPath = @"Software\CyvovoMibeRo\Valnetix\Common\";
            if (_saveFilterSettings)
                RegistryHelper.SaveSetting2(registryPath, "Filter", "Hide", (!rdShowFiles.Checked).ToString());

            RefillGrid();
        }

        /// <summary>
        /// Opens the filter dialog modally. The saved patterns are read and shown again even after
        /// a cancel, but they are applied to the rows only when the dialog was not cancelled.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            FrmFiletypes frm = new FrmFiletypes();
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Options", "BwOptions", "FormText", UserLng), UserLng);
            frm.ShowDialog();

            LocalAllowedFilesFilter = Bw_Common.CommonCmd.ReadSyncFilesFilter();

            SortedList myFilterList = LocalAllowedFilesFilter;
            IDictionaryEnumerator myEnumerator = myFilterList.GetEnumerator();
            string filterText = "";
            myEnumerator.Reset();
            while (myEnumerator.MoveNext())
            {

                string PartOfFileName = (string)myEnumerator.Key;
                if (filterText == "")
                    filterText = PartOfFileName;
                else
                    filterText = filterText + ";" + PartOfFileName;
            }
            txtFilter.Text = filterText;

            if (!frm.IsCancelled)
            {
                if (chkActiveFilter.Checked)
                {
                    if (rdHideFiles.Checked) this.rdHideFiles_CheckedChanged(this.rdHideFiles, System.EventArgs.Empty);
                    if (rdShowFiles.Checked) this.rdShowFiles_CheckedChanged(this.rdShowFiles, System.EventArgs.Empty);
                }
                else
                    this.ShowAllRows();
            }
            frm.Close();
            frm.Dispose();

        }

        /// <summary>
        /// Rebuilds all rows from the data already loaded. With no helper entries, the raw file
        /// records go through fillDbGrid. Otherwise each helper is added again through AddFile.
        /// </summary>
        private void RefillGrid()
        {
            if (this.LoadedFileHelper.Count == 0)
            {
                BwWrapper.dk.valnetix.ws.FileVW[] filesvws = new BwWrapper.dk.valnetix.ws.FileVW[this.LoadedFileVW.Count];
                int index = 0;
                foreach (BwWrapper.dk.valnetix.ws.FileVW filevw2 in this.LoadedFileVW)
                {
                    filesvws[index] = filevw2;
                    index++;
                }
                this.ClearTable();
                this.fillDbGrid(filesvws, this.dBfields);
                filesvws = null;
            }
            else
            {
                // The helpers are copied to a local list first, because LoadedFileHelper is
                // cleared before the rows are rebuilt from that copy.
                List<BwWrapper.BwFileHelper> list = new List<BwWrapper.BwFileHelper>();
                foreach (BwWrapper.BwFileHelper helper in this.LoadedFileHelper)
                {
                    list.Add(helper);
                }
                this.HiddenFilesAdded = 0L;
                this.LoadedFileHelper.Clear();
                this.ClearTable();
                foreach (BwWrapper.BwFileHelper helper2 in list)
                {
                    this.AddFile(helper2, false, false);
                }
            }
        }

        private void chkActiveFilter_CheckedChanged(object sender, EventArgs e)
        {
            // A non-null Tag turns this handler off, so setting the checkbox from code does not
            // save settings or refill the grid.
            if (chkActiveFilter.Tag != null) return;
            string registryPath = @"Software\CyvovoMibeRo\Valnetix\Common\";
            if (_saveFilterSettings)
                RegistryHelper.SaveSetting2(registryPath, "Filter", "Enabled", chkActiveFilter.Checked.ToString());
            // Both radio buttons are only enabled while the filter is active. Turning the filter
            // off refills the grid with every row.
            rdHideFiles.Enabled = chkActiveFilter.Checked;
            rdShowFiles.Enabled = chkActiveFilter.Checked;

            if (chkActiveFilter.Checked)
            {
                if (rdHideFiles.Checked) this.rdHideFiles_CheckedChanged(this.rdHideFiles, System.EventArgs.Empty);
                if (rdShowFiles.Checked) this.rdShowFiles_CheckedChanged(this.rdShowFiles, System.EventArgs.Empty);
            }
            else
                this.RefillGrid();



        }

        /// <summary>
        /// Processes queued watcher events after a pause. It waits while InternalFunctionActive is
        /// set or until a full second has passed with no new event. Example: events at 0 s and 0.6
        /// s make a tick at 1.2 s wait, and the first tick after 1.6 s processes the queue.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                if (InternalFunctionActive)
                {
                    return;
                }
                TimeSpan p = DateTime.Now.Subtract(LastFileSystemActivity);
                if (p.TotalSeconds < 1) return;
                timer1.Enabled = false;
                if (WatcherFiles == null) timer1.Enabled = false;
                if (WatcherFiles.Count == 0) timer1.Enabled = false;
                // Any queued folder change causes a full status refresh, so the queued file
                // entries are dropped as already covered by it.
                if (WatcherFolders.Count != 0)
                {
                    WatcherFolders.Clear();
                    RefreshStatusInGrid(false);
                    WatcherFiles.Clear();

                }
                bool y = true;
                bool R = false; ;
                // A pass that throws (the watcher added an entry while the queue was being
                // enumerated, or one entry's refresh failed) ends the loop with the queue kept, and
                // the timer retries it on a later tick.
                while (y)
                {

                    IDictionaryEnumerator myEnumerator = (IDictionaryEnumerator)WatcherFiles.GetEnumerator();
                    myEnumerator.Reset();
                    if (WatcherFiles.Count == 0)
                    {
                        break;
                    }

                    try
                    {
                        while (myEnumerator.MoveNext())
                        {
                            string FullPath = (string)myEnumerator.Key;
                            // Windows paths cannot contain '|', so the split gives exactly the
                            // path and the change kind.
                            string[] Temp = FullPath.Split("|".ToCharArray());
                            string Path = Temp[0];
                            string Type = Temp[1];
                            string Status = (string)myEnumerator.Value;
                            if (Type == "Delete")
                            {
                                // A delete entry sets R when GetIdxToDelete returns 1, and R makes
                                // the grid refill after the loop.
                                if (GetIdxToDelete(Path) == 1) R = true;
                            }
                            else
                            {
                                RefreshStatusInGrid(Path, Status);
                            }
                        }
                        WatcherFiles.Clear();
                    }
                    catch
                    {
                        y = false;
                    }

                }

                // The timer is enabled again only when entries remain, for example after a pass
                // that threw.
                if (WatcherFiles.Count == 0) timer1.Enabled = false; else timer1.Enabled = true;
                // The last-refreshed file and status fields are reset once the queue has been
                // handled.
                ReasentRefreshFile = "";
                ReasentRefreshStatus = "";

                if (dataGridView1.RowCount == 0) return;
                // After deletions the grid is refilled, and the view is scrolled back to the same
                // column and row index as before. If that index is no longer valid, the exception
                // is caught by the outer catch.
                if (R)
                {
                    if (dataGridView1.FirstDisplayedCell == null) return;
                    DataGridViewCell cell = dataGridView1.FirstDisplayedCell;
                    int colidx = cell.ColumnIndex;
                    int rowidx = cell.RowIndex;
                    this.RefillGrid();
                    if (dataGridView1.Rows.Count == 0) return;
                    cell = dataGridView1[colidx, rowidx];
                    dataGridView1.FirstDisplayedCell = cell;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A one-shot timer that turns itself off first. It then makes the tooltip window topmost
        /// at screen position (0,0), keeping its size and leaving focus where it was.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            timer2.Enabled = false;
            IntPtr handleToolTip = GetToolTipHandle(this.toolTip1);
            WindowHelper.SetWindowPos(handleToolTip,
                           (int)WindowHelper.FlagsHwnd.HWND_TOPMOST,
                           0, 0,
                           0, 0,
                           (UInt32)(WindowHelper.FlagsSetWindowPos.SWP_NOACTIVATE | WindowHelper.FlagsSetWindowPos.SWP_NOSIZE));
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow rw = dataGridView1.Rows[e.RowIndex];
            // The row being edited becomes ActiveBW_Row, which the tooltip handlers then use for
            // their text lines.
            ActiveBW_Row = rw;
            DataGridViewCell c = rw.Cells[2];
            int hashDataKey = (int)c.Value;
            BwWrapper.BwFileHelper f = new BwWrapper.BwFileHelper();

            BwLoadedFilesDict.TryGetValue(hashDataKey, out f);
            // A row whose key has no dictionary entry is left as CellFormatting leaves it.
            if (f == null) return;
            // Cancels editing for rows with file id -1.
            if (f.fileid == -1) e.Cancel = true;

        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only clears isEditBoxActive when a cell edit ends.
            isEditBoxActive = false;
        }

    }
}
