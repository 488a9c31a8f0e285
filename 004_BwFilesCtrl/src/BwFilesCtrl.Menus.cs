/*
 * Builds the file grid's right-click menus and handles its mouse events. A left click on a data
 * cell records drag start points, looks up the file record by the id in column 2, and raises a
 * selection event with it. A right click builds a new menu each time. Its items depend on the
 * selected files that exist locally, the template sources, the clipboard and several feature
 * flags. Templates come from local files in an app-data folder and from a "_Templates" folder on
 * the server, whose id is cached in TemplatesDirectoryId. All menu items except separators route
 * MouseUp to Menuitem_MouseUp, and most carry a MenuBinderCls naming the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Data.Odbc;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using BwWrapper;
using Bw_Common;


namespace BwFilesCtrl
{
    public partial class BwFiles : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Shows a template-only menu in the shared contextMenuStrip1 at the cursor. It offers
        /// three groups: paste clipboard files as a template, use the project's server template
        /// folder, or use one of the local template files. If none of these sources exists, the
        /// menu is still shown, but empty.
        /// </summary>
        private void ShowNewFilesMenu()
        {
            // Without a selected folder node there is nothing to create a file in, so no menu is
            // shown at all.
            if (_fullNodePath == "")
                return;
            bool TemplateExists = false;
            // contextMenuStrip1 is a field reused between calls, so old items must be cleared
            // before new ones are added.
            contextMenuStrip1.Items.Clear();
            System.Windows.Forms.ToolStripMenuItem Menuitem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.ToolStripMenuItem Menuitem3 = null;
            ToolStripSeparator Sep = new ToolStripSeparator();

            System.IO.DirectoryInfo TemplatesDirInfo = null;
            // Local templates live under the user's roaming application data folder in
            // Valnetix\Templates. A missing folder just means there are no local templates.
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string idstr = path + @"\Valnetix\Templates";
            TemplatesDirInfo = new System.IO.DirectoryInfo(@idstr);
            if (TemplatesDirInfo.Exists)
            {
                System.IO.FileInfo[] FileList = TemplatesDirInfo.GetFiles();
                if (FileList.Length > 0)
                    TemplateExists = true;
            }

            // -1 means the server template folder has not been found yet. The code logs in, gets
            // the project's top directory (falling back to the old database), and scans its
            // subfolders for the first one titled "_Templates", ignoring case. Unlike the
            // right-click path, this lookup runs again on every call while the id is still -1.
            if (TemplatesDirectoryId == -1)
            {
                String err = "";
                _valnetix.Login(UserName, Password, ref err);
                BwWrapper.dk.valnetix.ws.DirVW MapperID = _valnetix.GetTopDirectory(ActivPrNode.ProjectNumber);
                if (MapperID == null)
                    MapperID = _valnetix.GetTopDirFromOldDb(ActivPrNode.ProjectNumber);
                // With no top directory this returns without showing any menu.
                if (MapperID == null)
                    return;

                BwWrapper.dk.valnetix.ws.DirVW[] subFolders = _valnetix.GetSubDirectories(ActivPrNode.ProjectNumber, MapperID.id);
                if (subFolders.Length > 0)
                {
                    foreach (BwWrapper.dk.valnetix.ws.DirVW d in subFolders)
                    {
                        if (d.title.Equals("_Templates", StringComparison.CurrentCultureIgnoreCase))
                        {
                            TemplatesDirectoryId = d.id;
                            TemplateExists = true;
                            break;
                        }
                    }
                }
                _valnetix.Logout();
            }
            // An id found on an earlier call also counts as a template source.
            if (TemplatesDirectoryId != -1)
                TemplateExists = true;
            if (TemplateExists)
            {
                // Files on the clipboard (FileDrop format) can be offered as a new template, and
                // this item is placed first.
                System.Windows.Forms.IDataObject obj = System.Windows.Forms.Clipboard.GetDataObject();
                if (obj.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
                {
                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("Paste as Template", "BwCommon", "MenuPasteAsTemplate", UserLng);
                    Menuitem.Tag = new MenuBinderCls("PasteAsTemplate", "");
                    Menuitem.ImageScaling = ToolStripItemImageScaling.None;
                    Menuitem.Image = imgListMenuTemplates.Images["Clipboard_b.png"];
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenuStrip1.Items.Add(Menuitem);
                    Sep = new ToolStripSeparator();
                    contextMenuStrip1.Items.Add(Sep);
                }
                if (TemplatesDirectoryId != -1)
                {
                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("From Project Template", "BwCommon", "MenuFromProjectTemplate", UserLng);
                    Menuitem.Tag = new MenuBinderCls("FromProjectTemplate", "");
                    Menuitem.ImageScaling = ToolStripItemImageScaling.None;
                    Menuitem.Image = imgListMenuTemplates.Images["Valnetix.ico"];
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenuStrip1.Items.Add(Menuitem);
                    Sep = new ToolStripSeparator();
                    contextMenuStrip1.Items.Add(Sep);
                }
                // Each file in the local templates folder becomes its own item. Its tag carries
                // the full path, so the click handler knows which file to copy from.
                if (TemplatesDirInfo.Exists)
                {
                    int cntr = 0;
                    foreach (FileInfo d in TemplatesDirInfo.GetFiles())
                    {
                        // FileInfo.Extension includes the dot, e.g. ".docx", which becomes "docx"
                        // for AddIconOfFileExt; the image lookup below adds the dot back.
                        string templateExt = d.Extension;
                        if (templateExt.StartsWith("."))
                            templateExt = templateExt.Substring(1);
                        // AddIconOfFileExt is given the extension and the image list, and the
                        // string it returns is used as the start of the item label.
                        string IconKey = ImagelistWrapp.AddIconOfFileExt(templateExt, imgListMenuTemplates);
                        Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                        // The file name without its extension goes in parentheses: "Report.docx"
                        // with extension ".docx" gives Substring(0, 11 - 5) = "Report", so the
                        // label reads "<key> - (Report)".
                        Menuitem.Text = IconKey + " - (" + d.Name.Substring(0, d.Name.Length - d.Extension.Length) + ")";
                        Menuitem.Tag = new MenuBinderCls("Template", d.FullName);
                        Menuitem.MouseUp += this.Menuitem_MouseUp;

                        // Any error while fetching the image is swallowed, so the item is still
                        // added, just without an icon.
                        try
                        {
                            Menuitem.Image = imgListMenuTemplates.Images["." + templateExt];
                        }
                        catch { }
                        Menuitem.ImageScaling = ToolStripItemImageScaling.None;
                        contextMenuStrip1.Items.Add(Menuitem);
                    }
                }
            }
            // Cursor.Position is in screen coordinates, so it is converted to grid client
            // coordinates to open the menu where the mouse is.
            contextMenuStrip1.Show(dataGridView1, dataGridView1.PointToClient(Cursor.Position));
        }


        /// <summary>
        /// The left and right buttons take separate paths; other buttons do nothing.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // ColumnIndex -1 is the row header, so clicks there start no drag. RowIndex -1 is
                // the column header, so those clicks record drag points but select no file.
                if (e.ColumnIndex >= 0)
                {
                    // Two points are kept: dragEnterPoint in cell-relative coordinates and
                    // Dragstartpoint in screen coordinates.
                    dragEnterPoint = new Point(e.X, e.Y);
                    Dragstartpoint = Cursor.Position;
                    if (e.RowIndex > -1)
                    {
                        DataGridViewRow dgvRow = dataGridView1.Rows[e.RowIndex];
                        ActiveBW_Row = dgvRow;
                        // Column 2 holds the document id. The unboxing cast requires the cell
                        // value to be a boxed Int32.
                        DataGridViewCell dgvc = dgvRow.Cells[2/*BwDokId*/];
                        Int32 id = (Int32)dgvc.Value;

                        BwFileHelper localFileObj = new BwFileHelper();
                        // The id is the key into BwLoadedFilesDict. Whatever TryGetValue writes to
                        // localFileObj replaces the helper created above.
                        BwLoadedFilesDict.TryGetValue(id, out localFileObj);

                        SelectedFileArgs args = new SelectedFileArgs(localFileObj.fileName, localFileObj.projectnumber, localFileObj.folderid, localFileObj.fileid);
                        // Listeners receive the file name, project number, folder id and file id
                        // of the clicked row.
                        OnSelectedFileDone(args);
                    }
                }
            }

            // A new ContextMenuStrip is built on every right click, so its contents always match
            // the current selection and state.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                System.Windows.Forms.ContextMenuStrip contextMenu = new System.Windows.Forms.ContextMenuStrip();

                System.Windows.Forms.ToolStripMenuItem Menuitem = new System.Windows.Forms.ToolStripMenuItem();

                Menuitem.Text = CommonCmd.GetLanguageValue("Download From Valnetix", "BwCommon", "MenuDownload", UserLng);
                Menuitem.Tag = new MenuBinderCls("Download", "");
                // Download and Upload are always added but hidden by flag, so the item positions
                // stay the same whether or not they are allowed.
                Menuitem.Visible = _allowDownloadFiles;
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Upload To Valnetix", "BwCommon", "MenuUpload", UserLng);
                Menuitem.Tag = new MenuBinderCls("Upload", "");
                Menuitem.Visible = _allowUploadFiles;
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                ToolStripSeparator Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Open File(s)", "BwCommon", "MenuOpenFiles", UserLng);
                Menuitem.Tag = new MenuBinderCls("OpenFile", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("View File", "BwCommon", "MenuViewFiles", UserLng);
                Menuitem.Tag = new MenuBinderCls("ViewFile", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);
                Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Comment on file", "BwCommon", "MenuCommentOnFile", UserLng);
                Menuitem.Tag = new MenuBinderCls("CommentOnFile", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                System.Windows.Forms.ToolStripMenuItem Menuitem2;

                bool TemplateExists = false;
                DirectoryInfo TemplatesDirInfo = null;

                // The selection is stored in the CopyedFiles field, so it is still available after
                // this method returns and the menu is closed.
                CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, false, false, false);
                // The loop runs backwards because RemoveAt shifts later entries down; removing
                // index 3 leaves indexes 0 to 2 unvisited and unchanged.
                for (int i = CopyedFiles.Count - 1; i >= 0; i--)
                {
                    BwWrapper.BwFileHelper bwfh = CopyedFiles[i];
                    // Entries with fileid -1 are always kept. Other entries are dropped when their
                    // file is not found on disk.
                    if (bwfh.fileid != -1)
                    {
                        // An empty confirmed path is replaced on the helper object itself with
                        // InitFolderLocal plus the node path, e.g. "C:\Work" and "P1\Docs" give
                        // "C:\Work\P1\Docs".
                        if (bwfh.LocalfilepathConfirmed == "")
                            bwfh.LocalfilepathConfirmed = InitFolderLocal + "\\" + _fullNodePath;
                        if (!System.IO.File.Exists(bwfh.LocalfilepathConfirmed + "\\" + bwfh.fileName))
                            CopyedFiles.RemoveAt(i);
                    }
                }
                // With exactly one file left, Rename appears only when its fileid is -1, Delete
                // always appears, and "Show on map" appears only for .jpg or .jpeg (any case).
                if (CopyedFiles.Count == 1)
                {
                    Sep = new ToolStripSeparator();
                    contextMenu.Items.Add(Sep);
                    if (CopyedFiles[0].fileid == -1)
                    {
                        Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                        Menuitem.Text = CommonCmd.GetLanguageValue("Rename Locale File", "BwCommon", "MenuRenameLocalFile", UserLng);
                        Menuitem.Tag = new MenuBinderCls("RenameLocalFile", "");
                        Menuitem.MouseUp += this.Menuitem_MouseUp;
                        contextMenu.Items.Add(Menuitem);
                    }

                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("Delete Locale File(s)", "BwCommon", "MenuDeleteLocalFiles", UserLng);
                    Menuitem.Tag = new MenuBinderCls("DeleteLocalFiles", "");
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenu.Items.Add(Menuitem);


                    if (CopyedFiles[0].fileName.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || CopyedFiles[0].fileName.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase))
                    {
                        Sep = new ToolStripSeparator();
                        contextMenu.Items.Add(Sep);

                        Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                        Menuitem.Text = CommonCmd.GetLanguageValue("Show on map", "BwCommon", "MenuShowOnMap", UserLng);
                        Menuitem.Tag = new MenuBinderCls("ShowOnMap", "");
                        Menuitem.MouseUp += this.Menuitem_MouseUp;
                        contextMenu.Items.Add(Menuitem);
                    }
                }
                // With several files only Delete is offered; with none, neither group is added.
                if (CopyedFiles.Count > 1)
                {
                    Sep = new ToolStripSeparator();
                    contextMenu.Items.Add(Sep);

                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("Delete Locale File(s)", "BwCommon", "MenuDeleteLocalFiles", UserLng);
                    Menuitem.Tag = new MenuBinderCls("DeleteLocalFiles", "");
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenu.Items.Add(Menuitem);
                }


                // Templates are only checked when a folder node is selected. Otherwise
                // TemplateExists stays false and TemplatesDirInfo stays null, so the New submenu
                // is skipped.
                if (_fullNodePath != "")
                {
                    // Same local-template check as in ShowNewFilesMenu.
                    string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                    string idstr = path + @"\Valnetix\Templates";
                    TemplatesDirInfo = new System.IO.DirectoryInfo(@idstr);
                    if (TemplatesDirInfo.Exists)
                    {
                        System.IO.FileInfo[] FileList = TemplatesDirInfo.GetFiles();
                        if (FileList.Length > 0)
                            TemplateExists = true;
                    }

                    // The flag is set before the server lookup, so the lookup runs at most once
                    // while the flag stays true, even if it finds nothing.
                    if (!TemplatesDirectoryIdChecked)
                    {
                        TemplatesDirectoryIdChecked = true;
                        if (TemplatesDirectoryId == -1)
                        {
                            String err = "";
                            _valnetix.Login(UserName, Password, ref err);
                            BwWrapper.dk.valnetix.ws.DirVW MapperID = _valnetix.GetTopDirectory(ActivPrNode.ProjectNumber);
                            if (MapperID == null)
                                MapperID = _valnetix.GetTopDirFromOldDb(ActivPrNode.ProjectNumber);
                            // With no top directory the whole handler returns and no menu appears
                            // for this click. The flag is already set, so the next click skips the
                            // lookup.
                            if (MapperID == null)
                                return;

                            BwWrapper.dk.valnetix.ws.DirVW[] subFolders = _valnetix.GetSubDirectories(ActivPrNode.ProjectNumber, MapperID.id);
                            if (subFolders.Length > 0)
                            {
                                foreach (BwWrapper.dk.valnetix.ws.DirVW d in subFolders)
                                {
                                    if (d.title.Equals("_Templates", StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        TemplatesDirectoryId = d.id;
                                        TemplateExists = true;
                                        break;
                                    }
                                }
                            }
                            _valnetix.Logout();
                        }
                    }
                    // A server template folder found earlier, by either method, enables the New
                    // submenu.
                    if (TemplatesDirectoryIdChecked)
                    {
                        if (TemplatesDirectoryId != -1)
                        {
                            TemplateExists = true;
                        }
                    }
                    // Clipboard files alone are also enough to enable the New submenu.
                    if (!TemplateExists)
                    {
                        System.Windows.Forms.IDataObject obj = System.Windows.Forms.Clipboard.GetDataObject();
                        if (obj.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
                        {
                            TemplateExists = true;
                        }
                    }
                }
                // Start New File approach.....
                if (TemplateExists)
                {
                    // Sep1Used records whether the submenu already has a group, so separators only
                    // go between groups and never at the top.
                    bool Sep1Used = false;

                    Sep = new ToolStripSeparator();
                    contextMenu.Items.Add(Sep);

                    // This "New" parent item has no tag. Its dropdown holds the real commands.
                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("New", "BwCommon", "MenuNewFile", UserLng);
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenu.Items.Add(Menuitem);

                    System.Windows.Forms.ToolStripMenuItem _ItemName;
                    System.Windows.Forms.IDataObject obj = System.Windows.Forms.Clipboard.GetDataObject();
                    // Same clipboard test as in ShowNewFilesMenu: the paste-as-template item comes
                    // first in the submenu.
                    if (obj.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
                    {
                        _ItemName = new System.Windows.Forms.ToolStripMenuItem();
                        _ItemName.Text = CommonCmd.GetLanguageValue("Paste as Template", "BwCommon", "MenuPasteAsTemplate", UserLng);
                        _ItemName.Tag = new MenuBinderCls("PasteAsTemplate", "");
                        _ItemName.ImageScaling = ToolStripItemImageScaling.None;
                        _ItemName.Image = imgListMenuTemplates.Images["Clipboard_b.png"];
                        _ItemName.MouseUp += this.Menuitem_MouseUp;
                        Menuitem.DropDownItems.Add(_ItemName);
                        Sep1Used = true;

                    }
                    // The server template entry goes after a separator only if the clipboard entry
                    // is already above it.
                    if (TemplatesDirectoryId != -1)
                    {
                        if (Sep1Used)
                        {
                            Sep = new ToolStripSeparator();
                            Menuitem.DropDownItems.Add(Sep);
                        }

                        _ItemName = new System.Windows.Forms.ToolStripMenuItem();
                        _ItemName.Text = CommonCmd.GetLanguageValue("From Project Template", "BwCommon", "MenuFromProjectTemplate", UserLng);
                        _ItemName.Tag = new MenuBinderCls("FromProjectTemplate", "");
                        _ItemName.ImageScaling = ToolStripItemImageScaling.None;
                        _ItemName.Image = imgListMenuTemplates.Images["Valnetix.ico"];
                        _ItemName.MouseUp += this.Menuitem_MouseUp;
                        Menuitem.DropDownItems.Add(_ItemName);
                        Sep1Used = true;

                    }

                    // TemplatesDirInfo is set here because TemplateExists can only be true when
                    // the folder-node branch above ran.
                    if (TemplatesDirInfo.Exists)
                    {
                        int cntr = 0;
                        // The folder is read again here, so its file list reflects the disk as it
                        // is now, not at the earlier check.
                        System.IO.FileInfo[] FileList = TemplatesDirInfo.GetFiles();
                        if (FileList.Length > 0)
                        {
                            if (Sep1Used)
                            {
                                Sep = new ToolStripSeparator();
                                Menuitem.DropDownItems.Add(Sep);
                            }


                            // Same label, tag and icon rules as in ShowNewFilesMenu, but the items
                            // go into the New dropdown instead of the top level.
                            foreach (FileInfo d in FileList)
                            {
                                string templateExt = d.Extension;
                                if (templateExt.StartsWith("."))
                                    templateExt = templateExt.Substring(1);
                                string IconKey = ImagelistWrapp.AddIconOfFileExt(templateExt, imgListMenuTemplates);
                                _ItemName = new System.Windows.Forms.ToolStripMenuItem();
                                _ItemName.Text = IconKey + " - (" + d.Name.Substring(0, d.Name.Length - d.Extension.Length) + ")";
                                _ItemName.Tag = new MenuBinderCls("Template", d.FullName);
                                _ItemName.MouseUp += this.Menuitem_MouseUp;
                                try
                                {
                                    _ItemName.Image = imgListMenuTemplates.Images["." + templateExt];
                                }
                                catch { }
                                _ItemName.ImageScaling = ToolStripItemImageScaling.None;
                                Menuitem.DropDownItems.Add(_ItemName);
                            }
                            contextMenu.Items.Add(Menuitem);
                        }


                    }
                }

                // Slut New File approach.....
                Sep = new ToolStripSeparator();
                // The items from here down are added on every right click, whatever the selection
                // or template state.
                contextMenu.Items.Add(Sep);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Copy", "BwCommon", "MenuCopy", UserLng);
                // The "Copy" label sends the command name "CopyAsTemplate" to the handler.
                Menuitem.Tag = new MenuBinderCls("CopyAsTemplate", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                Menuitem2 = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem2.Text = CommonCmd.GetLanguageValue("Paste", "BwCommon", "MenuPaste", UserLng);
                Menuitem2.Tag = new MenuBinderCls("Paste", "");
                // Paste is hidden unless _showLocalFolder is set, and stays visible but disabled
                // when the clipboard holds no file-drop data.
                Menuitem2.Visible = _showLocalFolder;
                System.Windows.Forms.IDataObject d1 = System.Windows.Forms.Clipboard.GetDataObject();
                if (!d1.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
                    Menuitem2.Enabled = false;
                Menuitem2.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem2);

                Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Show Reference Files", "BwCommon", "MenuShowReferenceFiles", UserLng);
                Menuitem.Tag = new MenuBinderCls("ShowReferenceFiles", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);


                Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);
                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Print filelist", "BwCommon", "MenuPrintFileList", UserLng);
                Menuitem.Tag = new MenuBinderCls("PrintFilelist", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);


                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Send list to Clipboard", "BwCommon", "MenuSendListToClipboard", UserLng);
                Menuitem.Tag = new MenuBinderCls("SendListToClipboard", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Export List To Textfile", "BwCommon", "MenuExportListToTextfile", UserLng);
                Menuitem.Tag = new MenuBinderCls("ExportListToTextfile", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Export List To Excel", "BwCommon", "MenuExportListToExcel", UserLng);
                Menuitem.Tag = new MenuBinderCls("ExportListToExcel", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);
                // The Excel property import appears only when DoEXCELIMPORT is set, and its own
                // trailing separator is added with it.
                if (DoEXCELIMPORT)
                {
                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("Import properties from Excel", "BwCommon", "MenuImportPropertiesFromExcel", UserLng);
                    Menuitem.Tag = new MenuBinderCls("MenuImportPropertiesFromExcel", "");
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenu.Items.Add(Menuitem);

                    Sep = new ToolStripSeparator();
                    contextMenu.Items.Add(Sep);
                }

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Copy List As Hyperlink To Clipboard", "BwCommon", "MenuCopyAsHyperlink", UserLng);
                Menuitem.Tag = new MenuBinderCls("CopyListAsHyperlinkToClipboard", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Edit File(s) Information", "BwCommon", "MenuEditFileInformation", UserLng);
                Menuitem.Tag = new MenuBinderCls("EditFileInformation", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);

                // Outside monitor mode the user can add to the monitor list. In monitor mode they
                // can instead mark entries as read or remove them.
                if (!_actAsMonitor)
                {
                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("Add to Monitor list", "BwCommon", "AddToMonitorlist", UserLng);
                    Menuitem.Tag = new MenuBinderCls("AddToMonitorlist", "");
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenu.Items.Add(Menuitem);
                }
                else
                {
                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("Update Status as 'Read' in Monitor list", "BwCommon", "UpdateStatusInMonitorlist", UserLng);
                    Menuitem.Tag = new MenuBinderCls("UpdateStatusInMonitorlist", "");
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenu.Items.Add(Menuitem);


                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("Remove from Monitor list", "BwCommon", "RemoveFromMonitorlist", UserLng);
                    Menuitem.Tag = new MenuBinderCls("RemoveFromMonitorlist", "");
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenu.Items.Add(Menuitem);

                }

                Sep = new ToolStripSeparator();
                contextMenu.Items.Add(Sep);

                Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                Menuitem.Text = CommonCmd.GetLanguageValue("Properties", "BwCommon", "MenuProperties", UserLng);
                Menuitem.Tag = new MenuBinderCls("Properties", "");
                Menuitem.MouseUp += this.Menuitem_MouseUp;
                contextMenu.Items.Add(Menuitem);

                // File Properties needs at least one selected file that survived the
                // local-existence filter above.
                if (CopyedFiles.Count > 0)
                {
                    Sep = new ToolStripSeparator();
                    contextMenu.Items.Add(Sep);

                    Menuitem = new System.Windows.Forms.ToolStripMenuItem();
                    Menuitem.Text = CommonCmd.GetLanguageValue("File Properties", "BwCommon", "MenuFileProperties", UserLng);
                    Menuitem.Tag = new MenuBinderCls("FileProperties", "");
                    Menuitem.MouseUp += this.Menuitem_MouseUp;
                    contextMenu.Items.Add(Menuitem);
                }
                // Opens at the cursor in grid coordinates, as ShowNewFilesMenu does.
                contextMenu.Show(dataGridView1, dataGridView1.PointToClient(Cursor.Position));
            }
        }


        /// <summary>
        /// Subscribed for cell mouse movement but does nothing.
        /// </summary>
        private void dataGridView1_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        /// <summary>
        /// Clears tooltips when the mouse leaves a cell. toolTip2 is hidden only when its Tag is
        /// set, but it is always emptied and untagged.
        /// </summary>
        private void dataGridView1_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (toolTip2.Tag != null)
                toolTip2.Hide(dataGridView1);

            toolTip2.RemoveAll();
            toolTip2.Tag = null;


            // toolTip1 is only handled when leaving column 3, and only while it is active.
            if (e.ColumnIndex == 3)
            {
                if (toolTip1.Active)
                {

                    // A null or empty Tag returns right away, so CellsIsActive is not reset on
                    // those paths.
                    if (toolTip1.Tag == null)
                        return;
                    if (toolTip1.Tag.ToString() == "")
                        return;
                    // After hiding, Tag is set to "" rather than null. The empty-string check
                    // above then ends later leaves early.
                    toolTip1.Hide(dataGridView1);
                    toolTip1.RemoveAll();
                    toolTip1.Tag = "";
                }
            }
            // Disable the CELLS font when the mouse moves from CELLS to another control
            CellsIsActive = false;

        }
    }
}
