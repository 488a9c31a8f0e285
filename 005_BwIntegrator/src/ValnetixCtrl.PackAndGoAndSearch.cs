/*
 * Handles the events of the ValnetixCtrl control: it drags two splitters and the hosting parent,
 * and reacts to project and folder selections by loading a grid template and the folder's file
 * list through bwFiles1. It also builds the pack-and-go list lvPandG, zips its checked files,
 * manages the queue list lvQue and runs a cancellable background file search. Selecting a project
 * in bwProjects fills the bwFolders tree, and selecting a folder there drives bwFiles1; both
 * handlers stop when the registry's common folder is unset. Rows in lvPandG are tagged with an
 * ArrayList of full paths, while lvQue and lvFileSearch rows carry a single path string. The
 * search runs btnSok_Click, then DoCompare, then CompareFilesByName, sharing bg, CancelRun,
 * RunningId and the FilesToCheck lists with the worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Security.Cryptography;
using BSE.Windows.Forms;
using BwFilesCtrl;
using BwLoginCtrl;
using BwProjectCtrl;
using BwWrapper;
using MibeRoWs;
using Bw_Common;

namespace BwIntegrator
{
  public partial class ValnetixCtrl : UserControl
  {
    #region TOP SPLITTER
    /// <summary>
    /// Records the mouse position and the splitter distance at the start of a left-button drag, so
    /// labelGradient2_MouseMove can measure movement from this point. distanceFormMouse is shared
    /// with the other drag handlers, and each MouseDown resets it.
    /// </summary>
    private void labelGradient2_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left) return;
      distanceFormMouse = Control.MousePosition;
      distanceSplitter = splitContainer3.SplitterDistance;
    }

    private void labelGradient2_MouseMove(object sender, MouseEventArgs e)
    {
      int mouseDist;
      if (e.Button != MouseButtons.Left) return;
      // A positive distance means the mouse moved up. For example, a press at Y=300 with a
      // splitter distance of 200, followed by a move to Y=250, gives mouseDist 50 and a new
      // distance of 150, so the top panel shrinks as the mouse goes up.
      mouseDist = distanceFormMouse.Y - Control.MousePosition.Y;
      // SplitterDistance throws when the value falls outside the allowed range, so such a move is
      // ignored and the splitter stays at its last valid position.
      try
      {
        splitContainer3.SplitterDistance = distanceSplitter - mouseDist;
      }
      catch
      {
      }
      splitContainer3.Refresh();
    }
    #endregion

    #region SELECT PROJECTNODE TO WORK WITH
    /// <summary>
    /// Makes the chosen project the active one: it flags the project catalog override on both file
    /// controls, sets up the file grid from the project's template and seeds bwFolders with the
    /// project as its top node. It then unlocks the remaining panels and opens the folders panel.
    /// </summary>
    private void bwProjects_SelectedNode(object sender, BwProjects.SelectedNodeArgs e)
    {
      ProjectNodeTag nodeTag = e.snodeTag;
      // Get current node if exist
      ProjectNodeTag oldTag = bwFiles1.GetActivProjektNode();
      //
      SelectedActivProjektNode = e.snodeTag;
      string comSett = RegistryHelper.GetCommonFilesFolder();
      if(comSett == "")
      {
        // settings or template directory is not considered
        MessageBox.Show("Common Folder Not Set.");
        return;
      }
      // Tell bwFiles that activ project is "overridden"
      bool projOvered = CommonCmd.OverrideProjectCatalog("ValnetixProjects", e.snodeTag.ProjectNumber, "");
      bwFiles1.OverrideProjectFolder = projOvered;
      bwFolders.OverrideProjectFolder = projOvered;
      // find Grid-Layout and files to be downloaded
      bwFiles1.DoSettingsFilterSetting();
      string templateFile = "";
      // Asks bwFiles1 which template in the common BW_Templates configuration belongs to this
      // project number. An empty result leaves the current grid layout unchanged.
      templateFile = bwFiles1.GetTemplate(comSett + "\\BW_Templates\\Bw-Templates-Configuration.Xml", e.snodeTag.ProjectNumber);
      string localFilesHome = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", e.snodeTag.ProjectNumber, "");
      if(templateFile != "")  
      {
        bwFiles1.SetupGrid(comSett + "\\BW_Templates\\" + templateFile, localFilesHome, e.snodeTag.ProjectNumber);  // Setup the grid filtertest
      }
      // Setup folder tree
      bwFolders.Password = bwProjects.Password;
      bwFolders.UserName = bwProjects.UserName;
      bwFolders.Parent = splitContainer2.Panel1;
      bwFolders.AddTopProject(nodeTag);
      //
      string CeroTxt = Bw_Common.CommonCmd.GetLanguageValue("Project", "BwIntegrator", "ProjectFolder-Header", UserLng);
      // The header reads as the translated label, then " : ", the project number, " - " and the
      // project name.
      xPanderPanel1.Text = CeroTxt + " : " + nodeTag.ProjectNumber + " - " + nodeTag.Name;
      xPanderPanel2.Enabled = true;
      xPanderPanel3.Enabled = true;
      xPanderPanel4.Enabled = true;
      xPanderPanel6.Enabled = true;
      xPanderPanelList1.Expand(xPanderPanel2);
    }


    #endregion
    #region DRAG DROP START FROM TREEVIEW TO FILELISTCTRL
    /// <summary>
    /// Forwards files dropped onto a folder node to bwFiles1 for sending. An empty drop list does
    /// nothing.
    /// </summary>
    private void bwFolders_NodeDropDone(object sender, BwProjects.NodeDropArgs e)
    {
      if (e.droppedFiles.Count == 0) return; // No files to transfer from Xplorer window
      bwFiles1.SendFilesToValnetix(e.droppedFiles);
    }

    /// <summary>
    /// Shows the selected folder's files in bwFiles1. The template is looked up only on the first
    /// selection, when there is no active node, or when the project number changes. Moving between
    /// folders of the same project therefore keeps the current grid.
    /// </summary>
    private void bwFolders_SelectedNode(object sender, BwProjects.SelectedNodeArgs e)
    {
      ProjectNodeTag nodeTag = e.snodeTag;
      ProjectNodeTag oldTag = bwFiles1.GetActivProjektNode();
      xPanderPanel2.Text = GetLanguageValue("Folders And Files", "BwIntegrator", "FoldersAndFiles-Header", UserLng) + ": " + e.snode.Text;
      string comSett = RegistryHelper.GetCommonFilesFolder();
      if(comSett == "")
      {
        // settings or template directory is not considered
        MessageBox.Show("Common Folder Not Set.");
        return;
      }
      string templateFile = "";
      // Have to change Template when different Project # is selected. Not at first selct or refresh, where no oldTag exist
      if(oldTag != null)
      { 
        if(e.snodeTag.ProjectNumber != oldTag.ProjectNumber)
        {
          templateFile = bwFiles1.GetTemplate(comSett + "\\BW_Templates\\Bw-Templates-Configuration.Xml", e.snodeTag.ProjectNumber);
        }
      }
      else
      {
        templateFile = bwFiles1.GetTemplate(comSett + "\\BW_Templates\\Bw-Templates-Configuration.Xml", e.snodeTag.ProjectNumber);
      }
      string localFilesHome = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", e.snodeTag.ProjectNumber, "");
      if(templateFile != "") bwFiles1.SetupGrid(comSett + "\\BW_Templates\\" + templateFile, localFilesHome, e.snodeTag.ProjectNumber);  // Setup the grid filtertest
      //
      string LicType = "LICENSE-KEY-PLACEHOLDER";
      bwFiles1.LicNrToOpen = LicType;
      // Passes the login from bwProjects along with the node's tag, text, the path built by
      // BwMetods.GetBwPath, the tree's FullPath and the tag's local path.
      bwFiles1.GetFilesFromBW(bwProjects.UserName, bwProjects.Password, e.snodeTag, e.snode.Text, BwMetods.GetBwPath(e.snode, false), e.snode.FullPath, e.snodeTag.LocalPath);
    }
    #endregion
    #region Allow move of this UC inside the Autocad Palette area

    /// <summary>
    /// Stores the mouse offset from the parent's top-left corner, so that panel1_MouseMove keeps
    /// that offset while the parent is moved.
    /// </summary>
    private void panel1_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left) return;
      distanceFormMouse = new Point(Control.MousePosition.X - this.Parent.Location.X, Control.MousePosition.Y - this.Parent.Location.Y);
    }

    private void panel1_MouseMove(object sender, MouseEventArgs e)
    {
      // The parent follows the mouse only while the left button is held and _allowParentMove is
      // set.
      if (e.Button == MouseButtons.Left)
        if (_allowParentMove)
          this.Parent.Location = new System.Drawing.Point(Control.MousePosition.X - distanceFormMouse.X,
                                                           Control.MousePosition.Y - distanceFormMouse.Y);
    }
    private void pictureBox3_DoubleClick(object sender, EventArgs e)
    {
      System.Diagnostics.Process.Start("http://www.valnetix.no");
    }
    #endregion

    /// <summary>
    /// Zips every existing file behind the checked lvPandG rows into the local Zip catalog, then
    /// opens FrmPlaceFiles with the zip queued for the active project.
    /// </summary>
    private void btnMakeZip_Click(object sender, EventArgs e)
    {
      string ZipFileName = txtZipFileName.Text;
      if (ZipFileName == "") return;
      // The suffix check ignores case, so "drawings" becomes "drawings.Zip" while "a.zip" is left
      // as typed. The box is updated to show the final name.
      if (!ZipFileName.EndsWith(".Zip", StringComparison.CurrentCultureIgnoreCase)) ZipFileName += ".Zip";
      txtZipFileName.Text = ZipFileName;
      int AntProsessFiles = 0;
      // This first pass only counts checked files that still exist on disk. When the count is
      // zero, no zip is created or overwritten.
      foreach (ListViewItem lvItem in lvPandG.Items)
      {
        if (!lvItem.Checked) continue;
        ArrayList lvFileNames = (ArrayList)lvItem.Tag;    // All file with same extension
        for (int i = 0; i < lvFileNames.Count; i++)
        {
          if (File.Exists((string)lvFileNames[i]))
            AntProsessFiles++;
        }
      }
      if (AntProsessFiles == 0) return;
      //
      BwMetods Bwm = new BwMetods();
      // Gets the local Zip subfolder from BwMetods; the zip's full path is built under it.
      string ZipLocation = Bwm.GetLocalFilesCatalog("", @"\Zip", true, true);
      ZipFileName = ZipLocation + "\\" + ZipFileName;
      bool FileExistInQue = false;
      foreach (ListViewItem lvItem in lvQue.Items)
      {
        if ((string)lvItem.Tag == ZipFileName) { FileExistInQue = true; break; }
      }
      //
      FileInfo zFile = new FileInfo(ZipFileName);
      // An existing zip is always deleted. The user is asked to confirm only when that path is
      // already listed in lvQue, and answering No stops before anything is deleted.
      if (zFile.Exists)
      {
        if (FileExistInQue)
        {
          string MessageText = GetLanguageValue("File [?] already exists' overwrite?", "BwIntegrator", "ZipOwerWrite", UserLng);
          string LblMark = GetLanguageValue("Overwrite", "BwCommon", "OverwriteMark", UserLng);
          DialogResult Ans = MessageBox.Show(MessageText.Replace("[?]", "<" + Path.GetFileName(ZipFileName) + ">"), LblMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
          if (Ans == DialogResult.No) return;
        }
        zFile.Delete();
      }
      //
      System.IO.Compression.ZipStorer zip = System.IO.Compression.ZipStorer.Create(ZipFileName, txtDescription.Text);
      //
      foreach (ListViewItem lvItem in lvPandG.Items)
      {
        if (!lvItem.Checked) continue;
        ArrayList lvFileNames = (ArrayList)lvItem.Tag;    // All file with same extension
        for (int i = 0; i < lvFileNames.Count; i++)
        {
          if (File.Exists((string)lvFileNames[i]))
          {
            string file1 = Path.GetFileName((string)lvFileNames[i]);  // root name
            string file2 = (string)lvFileNames[i];
            // When chkIncludeZipPath is checked, the entry name is the full local path; otherwise
            // it is just the file name.
            if (chkIncludeZipPath.Checked)
              zip.AddFile(System.IO.Compression.ZipStorer.Compression.Deflate, file2, file2, "Comments:");
            else
              zip.AddFile(System.IO.Compression.ZipStorer.Compression.Deflate, file2, file1, "Comments:");
          }
        }
      }
      // The archive is closed before the send dialog opens, so the zip is complete on disk when
      // FrmPlaceFiles queues it.
      zip.Close();
      BwLocateAndAnalyse.FrmPlaceFiles frm = new BwLocateAndAnalyse.FrmPlaceFiles();
      frm.SetLanguage( Bw_Common.CommonCmd.GetLanguageValue("Send to Valnetix", "BwReferenceFiles", "FormText", UserLng), UserLng);
      frm.AddFilesToQue(ZipFileName, "ZIP");
      frm.Password = bwProjects.Password;
      frm.UserName = bwProjects.UserName;
      TreeNode tn = bwProjects.GetSelectedNode();
      // With no project node selected, the zip stays written and the send dialog is not opened.
      if (tn == null) { MessageBox.Show(GetLanguageValue("None Project Activated.", "BwCommon", "ProjectNotActivated", UserLng)); return; }
      ProjectNodeTag tag = tn.Tag as ProjectNodeTag;
      frm.ActivProjektNode = tag;
      frm.SetUpForm();
      frm.StartPosition = FormStartPosition.CenterScreen;
      frm.ShowDialog();
    }

    /// <summary>
    /// Adds a row for Filename to a search list unless a row already tags the same path, compared
    /// by exact, case-sensitive string equality. The size, date and folder columns are left blank
    /// when the file is missing. When the FileInfo constructor throws on a malformed path, the row
    /// gets no extra columns.
    /// </summary>
    private void AddFileToSearch(ListView Lvctrl, string Filename, string StausText, string IconIndex, string GroupIndex)
    {
      foreach (ListViewItem lvItem in Lvctrl.Items)
      {
        if ((string)lvItem.Tag == Filename)
        {
          return;
        }
      }

      FileInfo fInfo = null;
      try
      {
        fInfo = new FileInfo(Filename);
      }
      catch { }
      //
      ListViewItem Item = new ListViewItem();
      try
      {
        Item.Text = Path.GetFileName(Filename);
      }
      catch { }
      if (fInfo != null)
      {
        if (fInfo.Exists)
        {
          // Size in whole kilobytes, rounded down: 2560 bytes gives 2.5, which is floored to 2 and
          // shown as "2".
          double kb = Math.Floor((double)fInfo.Length / 1024);
          Item.SubItems.Add(Math.Round(kb, 0).ToString());
          Item.SubItems.Add(fInfo.LastWriteTime.ToString());
          Item.SubItems.Add(fInfo.DirectoryName);
        }
        else
        {
          Item.SubItems.Add("");
          Item.SubItems.Add("");
          Item.SubItems.Add("");
        }
      }
      Item.Tag = Filename;
      if (IconIndex != "") Item.ImageKey = IconIndex;
      ListViewGroup grp;
      // When GroupIndex names no group, the exception is swallowed and the row is added without a
      // group.
      try
      {
        grp = Lvctrl.Groups[GroupIndex];
        Item.Group = grp;
      }
      catch { }
      //
      if (Item.Text != "") Lvctrl.Items.Add(Item);
    }

    /// <summary>
    /// Puts a file in the queue list. Any row for the same path is removed first, so re-adding
    /// refreshes its status, size and date. A missing file is not re-added, so it drops out of the
    /// list.
    /// </summary>
    private void AddFilesToQue(ListView Lvctrl, string Filename, string StausText)
    {
      foreach (ListViewItem lvItem in Lvctrl.Items)
      {
        if ((string)lvItem.Tag == Filename)
        {
          lvItem.Remove();  // Update what;s in list
          break;
        }
      }
      //
      FileInfo fInfo = new FileInfo(Filename);
      if (fInfo.Exists)
      {
        ListViewItem Item = new ListViewItem();
        Item.Text = Path.GetFileName(Filename);   // root name
        Item.SubItems.Add(StausText);
        double kb = Math.Floor((double)fInfo.Length / 1024);
        Item.SubItems.Add(Math.Round(kb, 0).ToString());
        Item.SubItems.Add(fInfo.LastWriteTime.ToString());
        Item.SubItems.Add(fInfo.DirectoryName);
        Item.Tag = Filename;
        // Each extension's icon is loaded into ImgLstLocal once; FilTypesInList records the
        // extensions, stored without the dot, that already have one.
        string Key = Path.GetExtension(Filename).Replace(".", "");
        if (!IsStringInList(FilTypesInList, Key))
        {
          string Index = ImagelistWrapp.AddIconOfFileExt(Key, ImgLstLocal);
          FilTypesInList.Add(Key);
        }
        Item.ImageKey = Path.GetExtension(Path.GetExtension(Filename));
        Lvctrl.Items.Add(Item);
      }
    }

    /// <summary>
    /// Linear, case-sensitive search of an ArrayList of strings. Returns false for an empty list.
    /// </summary>
    bool IsStringInList(ArrayList Arr, string Ftype)
    {
      for (int i = 0; i < Arr.Count; i++)
      {
        if ((string)Arr[i] == Ftype) return true;
      }
      return false;
    }
    #region Add File To Pack And Go
    /// <summary>
    /// Lets the user pick a start folder and hands it to CyvovoCls.loopfiles together with lvPandG,
    /// the predefined types and the filter checkbox. ImgLstLocal and FilTypesInList are passed by
    /// ref so icon bookkeeping stays shared. BeginUpdate and EndUpdate keep the list from redrawing
    /// on every added row.
    /// </summary>
    private void btnAddRoadFiles_Click(object sender, EventArgs e)
    {
      FolderBrowserDialog fBrowser = new FolderBrowserDialog();
      fBrowser.Description = "Velg start mappe.";
      DialogResult DR = fBrowser.ShowDialog();
      if (DR != DialogResult.OK) { return; }
      lvPandG.BeginUpdate();
      CyvovoCls.loopfiles(fBrowser.SelectedPath, lvPandG, lvPredefFiles, chkAutoRoadFilter.Checked, ref ImgLstLocal, ref FilTypesInList);
      lvPandG.EndUpdate();
    }

    private void btnAddOtherFiles_Click(object sender, EventArgs e)
    {
      OpenFileDialog fBrowser = new OpenFileDialog();
      fBrowser.Multiselect = true;
      DialogResult Dr = fBrowser.ShowDialog();
      if (Dr != DialogResult.OK) { return; }
      AddFilesToPackAndGo(fBrowser.FileNames);
    }

    /// <summary>
    /// Adds the given files to lvPandG in two passes, skipping any path the list already holds.
    /// </summary>
    private void AddFilesToPackAndGo(string[] Files)
    {
      // Builds a lookup of the extensions in lvPredefFiles, such as ".TXT", to sort new rows into
      // groups. Hashtable.Add throws on a repeated key; btnSelectFiletypes_Click keeps that list
      // free of case-insensitive duplicates.
      Hashtable KnownFttypes = new Hashtable();
      foreach (ListViewItem lvItem in lvPredefFiles.Items)
      {
        KnownFttypes.Add(lvItem.Text.ToUpper(), lvItem.Text.ToUpper());
      }
      //
      string fp;
      long NumOfFilesFound;
      foreach (string item in Files)
      {
        fp = item;
        NumOfFilesFound = 0;
        FileInfo fInfo = new FileInfo(fp);
        DirectoryInfo dInfo = new DirectoryInfo(fInfo.DirectoryName);
        if (!CyvovoCls.IsFileInList(lvPandG, fInfo.FullName))
        {
          // In the first pass, CyvovoCls.FilterForFileType runs for each unlisted file, but only
          // when chkAutoRoadFilter is checked.
          if (chkAutoRoadFilter.Checked) CyvovoCls.FilterForFileType(lvPandG, dInfo, fInfo, ref NumOfFilesFound);
        }
      }
      foreach (string item in Files)
      {
        fp = item;
        FileInfo fInfo = new FileInfo(fp);
        DirectoryInfo dInfo = new DirectoryInfo(fInfo.DirectoryName);
        // Membership is checked again after the first pass, so a file that pass put into lvPandG
        // is not added a second time.
        if (!CyvovoCls.IsFileInList(lvPandG, fInfo.FullName))
        {
          ListViewItem Item = new ListViewItem();
          Item.Text = fInfo.Name;   // root name
          string CyvovoDesc = "";
          string CyvovoBSII = "";
          Color CyvovoColor = Color.Black;
          string fType = ImagelistWrapp.GetFiletype(fInfo.FullName);
          bool CyvovoFileType = CyvovoCls.IsCyvovoKnownFiletype(fInfo.Extension, ref CyvovoDesc, ref CyvovoBSII, ref CyvovoColor);
          if (CyvovoFileType) fType = CyvovoDesc;
          Item.SubItems.Add(fType);
          double kb = Math.Floor((double)fInfo.Length / 1024);
          Item.SubItems.Add(Math.Round(kb, 0).ToString());
          Item.SubItems.Add(fInfo.LastWriteTime.ToString());
          Item.SubItems.Add(fInfo.DirectoryName);
          // New rows start checked, so btnMakeZip_Click includes them unless the user unticks
          // them.
          Item.Checked = true;
          ArrayList Files1 = new ArrayList();
          Files1.Add(fInfo.FullName);
          Item.Tag = Files1;
          // The extension lookup ignores case. Known extensions go to group index 2 and all others
          // to group index 3, so lvPandG must already have at least four groups.
          string IsKnown = (string)KnownFttypes[fInfo.Extension.ToUpper()];
          if (IsKnown != null)
          {
            Item.Group = lvPandG.Groups[2];
          }
          else
          {
            Item.Group = lvPandG.Groups[3];
          }
          string Key = fInfo.Extension.Replace(".", "");
          if (!IsStringInList(FilTypesInList, Key))
          {
            string Index = ImagelistWrapp.AddIconOfFileExt(Key, ImgLstLocal);
            FilTypesInList.Add(Key);
          }
          Item.ImageKey = Path.GetExtension(fInfo.Extension);
          lvPandG.Items.Add(Item);
        }
      }
    }

    private void lvPandG_Resize(object sender, EventArgs e)
    {
      CommonCmd.SizeLastColumn((ListView)sender);
    }

    private void lvPandG_KeyDown(object sender, KeyEventArgs e)
    {
      DoDeleteFromGrid(lvPandG, e, GetLanguageValue("Do you want to Remove <?> selected files from list?", "BwCommon", "QuestionRemoveFromList", UserLng),
                  GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng));
    }

    /// <summary>
    /// Starts a shell file drag from the selected lvPandG rows. Every path in each row's ArrayList
    /// is included, so the array is sized first by counting the paths of all rows.
    /// </summary>
    private void lvPandG_ItemDrag(object sender, ItemDragEventArgs e)
    {
      if (e.Button != MouseButtons.Left) return;
      int AntFiles = 0;
      foreach (ListViewItem lvi in lvPandG.SelectedItems)
      {
        ArrayList itemFilesPaths = (ArrayList)lvi.Tag;
        AntFiles = AntFiles + itemFilesPaths.Count;
      }
      string[] files1 = new string[AntFiles];
      int fileIndex = 0;
      foreach (ListViewItem lvi in lvPandG.SelectedItems)
      {
        ArrayList itemFilesPaths = (ArrayList)lvi.Tag;
        for (int i = 0; i < itemFilesPaths.Count; i++)
        {
          string fixLocPath = (string)itemFilesPaths[i];
          FileInfo fInfo = new FileInfo(fixLocPath);
          files1[fileIndex++] = fInfo.FullName;
        }
      }
      if (files1 == null) return;
      DoDragDrop(new DataObject(DataFormats.FileDrop, files1), DragDropEffects.All);
    }

    private void lvPandG_DragEnter(object sender, DragEventArgs e)
    {
      BwDragDropCls.ShowDragStatus(sender, e, IsDragging);
    }

    /// <summary>
    /// Adds files dropped onto lvPandG. BwDragDropCls.FilterFiles fills droppedFiles, and each
    /// entry's path is its localfilepath plus "\\" plus fileName. The rest follows the same two
    /// passes and grouping as AddFilesToPackAndGo.
    /// </summary>
    private void lvPandG_DragDrop(object sender, DragEventArgs e)
    {
      List<BwFileHelper> droppedFiles = new List<BwFileHelper>();
      ProjectNodeTag tag = new ProjectNodeTag();
      BwDragDropCls.FilterFiles(sender, e, tag, ref droppedFiles, false, "", "", "");
      Hashtable KnownFttypes = new Hashtable();
      foreach (ListViewItem lvItem in lvPredefFiles.Items)
      {
        KnownFttypes.Add(lvItem.Text.ToUpper(), lvItem.Text.ToUpper());
      }
      string fp;
      long NumOfFilesFound;
      foreach (BwFileHelper item in droppedFiles)
      {
        BwFileHelper BFH = (BwFileHelper)item;
        fp = BFH.localfilepath + "\\" + BFH.fileName;
        NumOfFilesFound = 0;
        FileInfo fInfo = new FileInfo(fp);
        DirectoryInfo dInfo = new DirectoryInfo(fInfo.DirectoryName);
        if (!CyvovoCls.IsFileInList(lvPandG, fInfo.FullName))
        {
          if (chkAutoRoadFilter.Checked) CyvovoCls.FilterForFileType(lvPandG, dInfo, fInfo, ref NumOfFilesFound);
        }
      }
      foreach (BwFileHelper item in droppedFiles)
      {
        BwFileHelper BFH = (BwFileHelper)item;
        fp = BFH.localfilepath + "\\" + BFH.fileName;
        NumOfFilesFound = 0;
        FileInfo fInfo = new FileInfo(fp);
        DirectoryInfo dInfo = new DirectoryInfo(fInfo.DirectoryName);
        if (!CyvovoCls.IsFileInList(lvPandG, fInfo.FullName))
        {
          ListViewItem Item = new ListViewItem();
          Item.Text = fInfo.Name;   // root name
          string CyvovoDesc = "";
          string CyvovoBSII = "";
          Color CyvovoColor = Color.Black;
          string fType = ImagelistWrapp.GetFiletype(fInfo.FullName);
          bool CyvovoFileType = CyvovoCls.IsCyvovoKnownFiletype(fInfo.Extension, ref CyvovoDesc, ref CyvovoBSII, ref CyvovoColor);
          if (CyvovoFileType) fType = CyvovoDesc;
          Item.SubItems.Add(fType);
          double kb = Math.Floor((double)fInfo.Length / 1024);
          Item.SubItems.Add(Math.Round(kb, 0).ToString());
          Item.SubItems.Add(fInfo.LastWriteTime.ToString());
          Item.SubItems.Add(fInfo.DirectoryName);
          Item.Checked = true;
          ArrayList Files1 = new ArrayList();
          Files1.Add(fInfo.FullName);
          // This group is a default; the known-extension check just below replaces it.
          Item.Group = lvPandG.Groups[3];
          Item.Tag = Files1;
          string IsKnown = (string)KnownFttypes[fInfo.Extension.ToUpper()];
          if (IsKnown != null)
          {
            Item.Group = lvPandG.Groups[2];
          }
          else
          {
            Item.Group = lvPandG.Groups[3];
          }
          string Key = fInfo.Extension.Replace(".", "");
          if (!IsStringInList(FilTypesInList, Key))
          {
            string Index = ImagelistWrapp.AddIconOfFileExt(Key, ImgLstLocal);
            FilTypesInList.Add(Key);
          }
          Item.ImageKey = Path.GetExtension(fInfo.Extension);
          lvPandG.Items.Add(Item);
        }
      }
    }

    /// <summary>
    /// Builds a synthetic Delete key event so that DoDeleteFromGrid's confirmation and removal can
    /// be reused for lvPredefFiles. WritePredefsFiles then runs whatever the user answered.
    /// </summary>
    private void btnDeleteFileTypes_Click(object sender, EventArgs e)
    {
      KeyEventArgs keyD = new KeyEventArgs(Keys.Delete);
      if (DoDeleteFromGrid(lvPredefFiles, keyD, GetLanguageValue("Do you want to Remove <?> selected filetypes from list?", "BwCommon", "QuestionRemoveFiletypesFromList", UserLng),
                          GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng)))
      {

      }
      WritePredefsFiles();
    }

    /// <summary>
    /// The user picks sample files, and only their extensions are used. Each new extension is
    /// stored uppercase, with its file type as the second column, then the list is saved.
    /// </summary>
    private void btnSelectFiletypes_Click(object sender, EventArgs e)
    {
      OpenFileDialog fBrowser = new OpenFileDialog();
      fBrowser.Multiselect = true;
      DialogResult Dr = fBrowser.ShowDialog();
      if (Dr != DialogResult.OK) { return; }
      foreach (string item in fBrowser.FileNames)
      {
        bool IsKnownInList = false;
        foreach (ListViewItem lvItem in lvPredefFiles.Items)
        {
          // Comparing in lowercase against stored uppercase text keeps the list free of the same
          // extension in different case.
          if (lvItem.Text.ToLower() == Path.GetExtension(item).ToLower())
          {
            IsKnownInList = true;
            break;
          }
        }
        if (!IsKnownInList)
        {
          ListViewItem Item = new ListViewItem(Path.GetExtension(item).ToUpper());
          string fType = ImagelistWrapp.GetFiletype(item);
          string CyvovoDesc = "";
          string CyvovoBSII = "";
          Color CyvovoColor = new Color();
          bool CyvovoFileType = CyvovoCls.IsCyvovoKnownFiletype(Path.GetExtension(item), ref CyvovoDesc, ref CyvovoBSII, ref CyvovoColor);
          if (CyvovoFileType) fType = CyvovoDesc;
          Item.SubItems.Add(fType);
          lvPredefFiles.Items.Add(Item);
        }
      }
      WritePredefsFiles();
    }
    #endregion

    #region Drag Drop from and in = lvQue
    private void lvQue_KeyDown(object sender, KeyEventArgs e)
    {
      DoDeleteFromGrid(lvQue, e, GetLanguageValue("Do you want to Remove <?> selected files from list?", "BwCommon", "QuestionRemoveFromList", UserLng),
                    GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng));
    }
    /// <summary>
    /// Starts a shell file drag from lvQue, whose rows each tag a single path string.
    /// </summary>
    private void lvQue_ItemDrag(object sender, ItemDragEventArgs e)
    {
      if (e.Button != MouseButtons.Left) return;
      string[] files1 = new string[lvQue.SelectedItems.Count];
      int i = 0;
      foreach (ListViewItem lvi in lvQue.SelectedItems)
      {
        string fixLocPath = (string)lvi.Tag;
        FileInfo fInfo = new FileInfo(fixLocPath);
        files1[i++] = fInfo.FullName;
      }
      if (files1 == null) return;
      // DoDragDrop blocks until the drop ends, so QueDragStarted is true exactly while this drag
      // is in progress. lvQue_DragEnter reads it to tell a drag from lvQue itself apart from
      // outside drops.
      QueDragStarted = true;
      DoDragDrop(new DataObject(DataFormats.FileDrop, files1), DragDropEffects.All);
      QueDragStarted = false;
    }

    private void lvQue_DragEnter(object sender, DragEventArgs e)
    {
      BwDragDropCls.ShowDragStatus(sender, e, QueDragStarted);
    }

    /// <summary>
    /// Queues every file dropped onto lvQue with the status "DragDrop". AddFilesToQue replaces a
    /// row for a path that is already listed.
    /// </summary>
    private void lvQue_DragDrop(object sender, DragEventArgs e)
    {
      List<BwFileHelper> droppedFiles = new List<BwFileHelper>();
      ProjectNodeTag tag = new ProjectNodeTag();
      BwDragDropCls.FilterFiles(sender, e, tag, ref droppedFiles, false, "", "", "");
      foreach (BwFileHelper item in droppedFiles)
      {
        BwFileHelper BFH = (BwFileHelper)item;
        AddFilesToQue(lvQue, BFH.localfilepath + "\\" + BFH.fileName, "DragDrop");
      }
    }
    #endregion

    #region bwFiles1 Events
    /// <summary>
    /// Refreshes the selected folder after any transfer. After an upload it removes the selected
    /// queue rows whose folder column plus name matches an uploaded path. After "XrefsDone", and
    /// only when _isAcadHosted is set, it rebuilds the folder and its subfolders and raises a
    /// "Refresh" completion event.
    /// </summary>
    private void bwFiles1_UpDownDone(object sender, BwFiles.UpDownArgs e)
    {
      bwFolders.RefreshSelectedFolder();
      if (e.reason == "UploadDone")
      {
        foreach (ListViewItem lvItem in lvQue.SelectedItems)
        {
          for (int i = 0; i < e.files.Count; i++)
          {
            // Sub-item 4 is the folder column written by AddFilesToQue, after the status, size and
            // date columns.
            if (lvItem.SubItems[4].Text + "\\" + lvItem.Text == (string)e.files[i])
              lvItem.Remove();
          }
        }
      }
      else if (_isAcadHosted)
        if (e.reason == "XrefsDone")
        {
          bwFolders.RefreshAndRecreateSelectedFolderAndSubs();
          EventCompleteArgs eca = new EventCompleteArgs("Refresh", "OK", new ArrayList());
          OnEventCompleteDone(eca);
        }
    }
    #endregion

    #region lvSearch Splitcontainer3

    private void labelGradient3_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left) return;
      distanceFormMouse = Control.MousePosition;
      distanceSplitter = splitContainer4.SplitterDistance;
    }

    private void labelGradient3_MouseMove(object sender, MouseEventArgs e)
    {
      int mouseDist;
      if (e.Button != MouseButtons.Left) return;
      mouseDist = distanceFormMouse.Y - Control.MousePosition.Y;
      try
      {
        // Same clamping as the top splitter; out-of-range values are ignored.
        splitContainer4.SplitterDistance = distanceSplitter - mouseDist;
      }
      catch
      {
      }
      splitContainer4.Refresh();
    }

    private void ValnetixCtrl_Resize(object sender, EventArgs e)
    {
      // Centers the login panel while it is visible. For example, an 800x600 control with a
      // 300x200 panel places it at (250, 200).
      if (bwLogin1.Visible) bwLogin1.Location = new System.Drawing.Point(this.Size.Width / 2 - bwLogin1.Size.Width / 2, this.Size.Height / 2 - bwLogin1.Size.Height / 2);
    }

    /// <summary>
    /// Starts a search only when no worker is assigned to bg and a project is active. It rebuilds
    /// the four result groups, resets the run state and records the indexes of the selected
    /// lvFileSearch rows. With no rows selected it returns before the Stop button appears.
    /// </summary>
    private void btnSok_Click(object sender, EventArgs e)
    {
      if (bg != null) return;
      ProjectNodeTag pTag = bwFiles1.GetActivProjektNode();
      // Without an active project, the message is shown and no search starts.
      if (pTag == null) { MessageBox.Show(GetLanguageValue("None Project Activated.", "BwCommon", "ProjectNotActivated", UserLng)); return; }

      // Clear enties of groups and items
      lvFileSearchResultGroups.Clear();
      ListViewGroup grp = new ListViewGroup("Equal Files");
      lvFileSearchResultGroups.Add(grp);
      grp = new ListViewGroup("Unlike Files");
      lvFileSearchResultGroups.Add(grp);
      grp = new ListViewGroup("Not in Valnetix");
      lvFileSearchResultGroups.Add(grp);
      grp = new ListViewGroup("In Valnetix");
      lvFileSearchResultGroups.Add(grp);
      // The groups are kept in lvFileSearchResultGroups and also added to the result list view.
      lvFileSearchResult.Groups.AddRange(lvFileSearchResultGroups);
      //
      CancelRun = false;

      FilesToCheckId.Clear();
      FilesToCheck.Clear();
      lvFileSearchResult.Items.Clear();
      lvFileSearchSynq.Items.Clear();
      // RunningId counts the steps of this run; DoCompare increments it before each step.
      RunningId = 0;
      foreach (ListViewItem lvItem in lvFileSearch.SelectedItems)
      {
        FilesToCheckId.Add(lvItem.Index);
      }
      if (FilesToCheckId.Count == 0) return;
      btnStop.Visible = true;
      btnSok.Enabled = false;
      DoCompare();
    }

    /// <summary>
    /// Hides Stop, re-enables Search, asks a running worker to cancel and sets CancelRun. DoCompare
    /// also calls this to end a run.
    /// </summary>
    private void btnStop_Click(object sender, EventArgs e)
    {
      btnStop.Visible = false;
      btnSok.Enabled = true;
      if (bg != null)
      {
        bg.CancelAsync();
      }
      CancelRun = true;
    }

    /// <summary>
    /// Runs one search step. It ends the run when CancelRun is set, or when RunningId passes the
    /// number of selected rows; for example, with 2 rows the third call ends it. Otherwise it
    /// collects the non-empty paths of the selected rows into FilesToCheck, clears BwHC and starts
    /// the background search.
    /// </summary>
    private void DoCompare()
    {
      if (CancelRun)
      {
        btnStop_Click(btnStop, EventArgs.Empty);
        return;
      }
      RunningId++;
      if (RunningId > FilesToCheckId.Count)
      {
        btnStop_Click(btnStop, EventArgs.Empty);
        return;
      }
      FilesToCheck.Clear();
      foreach (ListViewItem lvItem in lvFileSearch.SelectedItems)
      {
        string FileName = (string)lvItem.Tag;
        if (FileName != "") FilesToCheck.Add(FileName);
      }
      if (FilesToCheck.Count == 0) return;
      BwHC.Clear();
      CompareFilesByName();
    }
    /// <summary>
    /// Start a background search for the selected files in the active valnetix project
    /// </summary>
    public void CompareFilesByName()
    {
      // A new worker is created for each call and kept in bg, which btnSok_Click and btnStop_Click
      // check.
      bg = new BackgroundWorker();
      bg.WorkerSupportsCancellation = true;
      bg.DoWork += new DoWorkEventHandler(bg_DoGetFolders);
      bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bg_GetFoldersCompleted);
      bg.RunWorkerAsync();
    }

    /// <summary>
    /// Runs on the worker thread. BwEnums.BWSearchFiles gets the login, the active project's number
    /// and name, FilesToCheck and the worker itself, so it can watch for cancellation. Progress is
    /// reported through bg_GetFolders_prg.
    /// </summary>
    void bg_DoGetFolders(object sender, DoWorkEventArgs e)
    {
      BwEnums enums = new BwEnums();
      enums.prg += new BwEnums.ProgressHandler(bg_GetFolders_prg);
      ProjectNodeTag tag = bwFiles1.GetActivProjektNode();
      enums.BWSearchFiles(bwProjects.UserName, bwProjects.Password, tag.ProjectNumber, tag.Name, FilesToCheck, false, DateTime.Now, false, DateTime.Now, bg);
      // Copies the worker's cancellation flag into CancelRun, so that a Stop pressed during the
      // search ends the run at the next DoCompare.
      CancelRun = bg.CancellationPending;
    }

    /// <summary>
    /// Linear search for RowId among the boxed ints in AddedItems. Returns false for an empty list.
    /// </summary>
    bool isRowInList(int RowId, ArrayList AddedItems)
    {
      for (int i = 0; i < AddedItems.Count; i++)
      {
        if ((int)AddedItems[i] == RowId) return true;
      }
      return false;
    }
    #endregion
  }
}
