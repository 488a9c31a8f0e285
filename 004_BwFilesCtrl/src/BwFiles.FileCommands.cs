/*
 * Pushes spreadsheet metadata onto the files selected in the grid, and opens, inspects, pastes and
 * copies files between the grid, the local disk and the clipboard. The selection is read from
 * dataGridView1 into BwFileHelper records, either per row through BwLoadedFilesDict or as a batch
 * through GetSelectedFilesFromGrid. Files with fileid -1 exist only locally and are handled on
 * disk. Server files are sent to FrmFileUpDownBackWorker, whose Completed event hands control
 * back. CopyedFiles is shared state: each command rebuilds it and then passes it by reference to
 * the worker, so one command's list replaces another's.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Threading;
using Diagnostics = System.Diagnostics;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using BwWrapper;
using Bw_Common;

namespace BwFilesCtrl
{
    public partial class BwFiles : UserControl
    {
    #region main procedures

    /// <summary>
    /// Runs the whole pairing flow: warn about repeated grid names, collect the mapping and rows
    /// from FrmExcelDoPair, drop ambiguous rows, preview the changes, then log in and write each
    /// matching file's fields through NEW_BwUpdateMeta.
    /// </summary>
    public void DoExcelPairProperties()
    {
      // Counts how many selected rows repeat a file name already seen; a name that appears three
      // times adds 2.
      int Excel_DoubleValues = 0;
      List<string> excelFNames = new List<string>();
      for (int i = dataGridView1.SelectedRows.Count - 1; i >= 0; i--)
      {
        DataGridViewRow row = dataGridView1.SelectedRows[i];
        DataGridViewCell cell = row.Cells[2];
        // Cell 2 holds the key into BwLoadedFilesDict that identifies the loaded file behind the
        // row.
        int index = (int)cell.Value;

        BwFileHelper fHelper = new BwFileHelper();
        BwLoadedFilesDict.TryGetValue(index, out fHelper);

        // Lower-casing makes the duplicate check case-insensitive, so "A.dwg" and "a.DWG" count as
        // one name.
        string filename = fHelper.fileName.ToLower();
        if (excelFNames.Contains(filename))
        {
          Excel_DoubleValues++;
        }
        else
        {
          excelFNames.Add(filename);
        }

      }
      if (Excel_DoubleValues > 0)
      {
        // The user may still continue with repeated names; only Cancel aborts.
        DialogResult result = MessageBox.Show("There are <" + Excel_DoubleValues.ToString() + "> double files selected in grid.\nContinue?", "Double files", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        if (result == DialogResult.Cancel) return;
      }



      FrmExcelDoPair frm = new FrmExcelDoPair();
      frm.SetLanguage(CommonCmd.GetLanguageValue("Active Excel definition", "BwExcelPair", "FrmText", UserLng), UserLng);
      frm.StartPosition = FormStartPosition.CenterScreen;
      frm.dBfields = dBfields;
      frm.ProjectNumber = ActivPrNode.ProjectNumber;
      frm.ProjectName = ActivPrNode.ProjectNumber;

      // The modal dialog collects the spreadsheet rows (fpcList), whether extensions take part in
      // matching, and the map from spreadsheet column to target field.
      frm.ShowDialog();


      bool reg_compareFileExt = frm.CompareFileExt;
      List<FilePairProperties> fpcList = frm.fpcList;
      Dictionary<string, string> xclBwConnectedFields = frm.xclBwConnectedFields;
      frm.Close();
      frm.Dispose();
      // An empty column-to-field map means nothing can be written, so the flow stops before any
      // progress window exists.
      if (xclBwConnectedFields.Count == 0) return;

      FrmExcelPairInfo fExcelInfo = new FrmExcelPairInfo();
      // The progress window is shown modelessly and must be closed on every later exit path; the
      // cancel branches below do this.
      fExcelInfo.Show();

      Dictionary<string, int> fpiPairIndexDict = new Dictionary<string, int>();
      Dictionary<string, int> Excel_DoubleIndex = new Dictionary<string, int>();
      bool DoubleExcelFileIndex = false;

      List<string> ExcelDoubleFilenames = new List<string>();
      // Counts occurrences of each upper-cased spreadsheet file name; every extra occurrence sets
      // the flag and records the name once more.
      foreach (FilePairProperties fpData in fpcList)
      {
        string key = fpData.Filename.ToUpper();
        if (!Excel_DoubleIndex.ContainsKey(key))
          Excel_DoubleIndex.Add(key, 1);
        else
        {
          Excel_DoubleIndex[key] += 1;
          DoubleExcelFileIndex = true;
          ExcelDoubleFilenames.Add(key);
        }
      }

      //Remove double patten files
      for (int ti = fpcList.Count - 1; ti >= 0; ti--)
      {
        FilePairProperties fpData = fpcList[ti];
        foreach (string doubleFN in ExcelDoubleFilenames)
        {
          string fName = fpData.Filename.ToUpper();
          if (doubleFN.Equals(fName))
          {
            fpcList.RemoveAt(ti);
            break;
          }
        }
      }



      // Maps each remaining upper-cased name to its position in fpcList. Names are now unique, so
      // Count at insert time equals the list index: B, C map to 0, 1.
      foreach (FilePairProperties fpData in fpcList)
      {
        string key = fpData.Filename.ToUpper();
        if (!fpiPairIndexDict.ContainsKey(key))
          fpiPairIndexDict.Add(key, fpiPairIndexDict.Count);
        else
        {
        }
      }

      // Lists each duplicated name with its count so the user can decide whether to go on without
      // those rows.
      if (DoubleExcelFileIndex)
      {
        FrmExcelDoubleValues fdoubleExcel = new FrmExcelDoubleValues();
        fdoubleExcel.SetLanguage(CommonCmd.GetLanguageValue("Double values in index ", "BwExcelCompare", "FormText", UserLng), UserLng);
        List<string> doubleInIndex = new List<string>();
        foreach (KeyValuePair<string, int> doubleItem in Excel_DoubleIndex)
        {
          if (doubleItem.Value > 1)
          {
            doubleInIndex.Add(doubleItem.Key);
            fdoubleExcel.Additem(doubleItem.Key, doubleItem.Value.ToString());
          }
        }

        fdoubleExcel.ShowDialog();
        bool isCancelled = fdoubleExcel.isCancelled;
        fdoubleExcel.Close();
        fdoubleExcel.Dispose();
        if (isCancelled)
        {
          fExcelInfo.Close();
          fExcelInfo.Dispose();
          fExcelInfo = null;
          return;
        }
      }


      string Excel_CheckText = CommonCmd.GetLanguageValue("Checking", "BwExcelPair", "CheckText", UserLng);//CheckText
      string Excel_OfText = CommonCmd.GetLanguageValue("of", "BwExcelPair", "OfText", UserLng);

      FrmExcelCompare frmExcelCompare = new FrmExcelCompare();
      frmExcelCompare.SetLanguage(CommonCmd.GetLanguageValue("Data to Update", "BwExcelCompare", "FormText", UserLng), UserLng);
      // Fills the comparison form with the pending values and returns a new name-to-index map. The
      // map replaces the current one only after the user confirms.
      Dictionary<string, int> newgfpiPairIndexDict = DoShowNewValues(frmExcelCompare, xclBwConnectedFields, fExcelInfo,
                                                  Excel_CheckText, Excel_OfText, reg_compareFileExt, fpiPairIndexDict, fpcList);


      frmExcelCompare.ShowDialog();
      bool isCancelledComp = frmExcelCompare.isCancelled;
      frmExcelCompare.Close();
      frmExcelCompare.Dispose();
      if (isCancelledComp)
      {
        fExcelInfo.Close();
        fExcelInfo.Dispose();
        fExcelInfo = null;
        return;
      }
      fpiPairIndexDict = newgfpiPairIndexDict;

      BwEnums myenums = new BwEnums();
      ValneTixBLL bwBLL = new ValneTixBLL(ValneTixBLL.EndPoint);

      string sessionId = "";
      // One session is opened for all updates and closed after the loop; a failed login ends the
      // method.
      bool localLogin = bwBLL.Login(UserName, Password, ref sessionId);
      if (!localLogin) return;


      int OkCount = 0;
      int UploadCount = 0;
      // The total for the percentage is fixed before the loop.
      int maxCount = dataGridView1.SelectedRows.Count;

      for (int i = dataGridView1.SelectedRows.Count - 1; i >= 0; i--)
      {
        OkCount++;
        // The percentage is done so far: with 4 selected rows, the first pass gives (100.0 / 4) *
        // 1 = 25.
        double Pca = ((100.0 / maxCount) * (OkCount));
        int Percentage = (int)Pca;
        fExcelInfo.ShowInfo(Excel_CheckText + " <" + OkCount.ToString() + "> " + Excel_OfText + " <" + dataGridView1.SelectedRows.Count.ToString(), Percentage);

        DataGridViewRow row = dataGridView1.SelectedRows[i];
        DataGridViewCell cell = row.Cells[2];
        int index = (int)cell.Value;

        BwFileHelper fHelper = new BwFileHelper();
        BwLoadedFilesDict.TryGetValue(index, out fHelper);

        // A fileid of -1 marks a file with no server record, so there is nothing to update.
        if (fHelper.fileid == -1) continue;


        string NewFileName = fHelper.fileName;
        // Without extension matching, "plan.dwg" is reduced to "plan" so it can meet a spreadsheet
        // name given without extension.
        if (!reg_compareFileExt)
          NewFileName = System.IO.Path.GetFileNameWithoutExtension(NewFileName);


        if (Excel_DoubleIndex.ContainsKey(NewFileName))
          if (Excel_DoubleIndex[NewFileName] > 1)
            continue;

        if (fpiPairIndexDict.ContainsKey(NewFileName.ToUpper()))
        {
          int fpcIndex = fpiPairIndexDict[NewFileName.ToUpper()];
          FilePairProperties fpdata = fpcList[fpcIndex];
          List<BwMetaField> newMetaFields = new List<BwMetaField>();

          // Each spreadsheet row is a set of column/value pairs; each column is looked up in the
          // connected-field map to find the target field.
          foreach (Dictionary<string, string> fPair in fpdata.RowCols) //filepairs in pro
          {
            foreach (KeyValuePair<string, string> setBW in fPair)
            {
              string FieldNameXcl = setBW.Key;
              string FieldValueBW = xclBwConnectedFields[setBW.Key];
              string FieldValueXcl = setBW.Value;

              //remove filename from settings
              if (FieldValueBW.ToLower() == "filename" || FieldValueBW.ToLower() == "name")
                continue;

              //valid in xls locked , but needs true/false
              if (FieldValueBW == "Locked")
              {
                // The Locked field accepts only boolean text. "TRUE" or "FALSE" in any case pass
                // unchanged, "0" becomes "false" and "1" becomes "true". Any other value skips
                // this field but not the rest of the row.
                bool commit = false;
                if (FieldValueXcl.ToUpper() == "TRUE")
                  commit = true;
                if (!commit)
                {
                  if (FieldValueXcl.ToUpper() == "FALSE")
                    commit = true;
                }
                if (!commit)
                {
                  if (FieldValueXcl == "0")
                  {
                    FieldValueXcl = "false";
                    commit = true;
                  }
                }
                if (!commit)
                {
                  if (FieldValueXcl == "1")
                  {
                    FieldValueXcl = "true";
                    commit = true;
                  }
                }
                if (!commit)
                {
                  continue;
                }
              }


              BwMetaField fieldMeta = new BwMetaField(FieldValueBW, FieldValueXcl, FieldNameXcl);
              newMetaFields.Add(fieldMeta);
            }
          }
          // A file is sent only when at least one field survived the filters, which keeps rows
          // made only of name columns from causing a server call.
          if (newMetaFields.Count > 0)
          {
            string res = myenums.NEW_BwUpdateMeta(bwBLL, fHelper.projectnumber, fHelper.fileid, newMetaFields, fHelper.locked);
            // Only the exact reply "200 OK" counts as success. Only then are the grid cells
            // refreshed.
            if (res == "200 OK")
            {
              UploadCount++;
              try
              {
                foreach (BwMetaField oneRecord in newMetaFields)
                {
                  // The grid column is looked up by the field's FieldName. A name with no matching
                  // column throws, and the empty catch stops the copy for that row without losing
                  // the upload count.
                  DataGridViewCell gridCell = row.Cells[oneRecord.FieldName];
                  gridCell.Value = oneRecord.FieldValue;
                }
              }
              catch
              { }

            }

          }

        }
      }
      bwBLL.Logout();
      fExcelInfo.Close();
      fExcelInfo.Dispose();
      fExcelInfo = null;

      string EndWithTextSing = CommonCmd.GetLanguageValue("files updated with metadata.", "BwExcelPair", "UpdatedWithMetadataText", UserLng);
      string EndWithText = CommonCmd.GetLanguageValue("files succesfully updated with new metadata.", "BwExcelPair", "NewUpdatedWithMetadataText", UserLng);
      // Both messages report updated of selected. The zero case uses a separate language text.
      if (UploadCount == 0)
        MessageBox.Show("<" + UploadCount.ToString() + "> " + Excel_OfText + " <" + dataGridView1.SelectedRows.Count.ToString() + "> " + EndWithTextSing);
      else
      {
        MessageBox.Show("<" + UploadCount.ToString() + "> " + Excel_OfText + " <" + dataGridView1.SelectedRows.Count.ToString() + "> " + EndWithText);
      }


    }


    /// <summary>
    ///  select all selected files (in grid) and open it, First select a catalog to open it in           
    /// </summary>
    public void DoOpenSelectedFiles()
    {
      // Builds a fresh CopyedFiles from the grid selection. That list is both what gets opened
      // here and what is later handed to the download worker.
      CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, false, true, false);


      if (CopyedFiles.Count == 0) return;


      // More than 30 files is refused outright. Between 2 and 30 asks for confirmation, with No as
      // the default button.
      if (CopyedFiles.Count > 30)
      {
        string JetKeyText = CommonCmd.GetLanguageValue("To many files selected.\nYou have selected [?] files for opening. \n\n Max to open is: 30.", "BwExtendedWorkspace", "QuestionOpenFilesToMany", UserLng);
        JetKeyText = JetKeyText.Replace("[?]", "<" + CopyedFiles.Count.ToString() + ">");
        // Language texts carry a literal backslash-n, which is turned into a real line break
        // before display.
        JetKeyText = JetKeyText.Replace("\\n", "\r\n");
        string JetKerrorText = CommonCmd.GetLanguageValue("Open Files", "BwExtendedWorkspace", "QuestionOpenFilesMark", UserLng);
        DialogResult resultAdd = MessageBox.Show(JetKeyText, JetKerrorText, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        return;
      }
      else
      {
        if (CopyedFiles.Count > 1)
        {
          {
            string JetKeyText = CommonCmd.GetLanguageValue("You have selected [?] files for opening. \n\n Open All [?]?", "BwExtendedWorkspace", "QuestionOpenFiles", UserLng);
            JetKeyText = JetKeyText.Replace("[?]", "<" + CopyedFiles.Count.ToString() + ">");
            JetKeyText = JetKeyText.Replace("\\n", "\r\n");

            string JetKerrorText = CommonCmd.GetLanguageValue("Open Files", "BwExtendedWorkspace", "QuestionOpenFilesMark", UserLng);

            DialogResult resultAdd = MessageBox.Show(JetKeyText, JetKerrorText,
                                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (resultAdd != DialogResult.Yes) return;
          }
        }


        string fullLocalCatalog = "";
        int OpenType = 0;
        GetCommonFilesSettings();

        // A stored setting chooses between asking the user for a folder and deriving one from the
        // project without asking.
        string ShowOF = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Files", "ShowOpenFilesWindow", "False");

        if (Convert.ToBoolean(ShowOF))
        {
          //DoShowWindow
          string _btntext = "";
          if (ActAsDropClient)
            _btntext = CommonCmd.GetLanguageValue("Use File's local Folder", "BwFolderSelect", "btnProjectFolderOverride", UserLng);

          // The seventh argument is true only when the node path is known.
          if (_BWfullNodePath == "")
            fullLocalCatalog = GetOpenFileCatalog(true, 1, ActivPrNode, "Files", ref OpenType, LocalUserConectedPath, false, CopyedFiles.Count,
          CommonCmd.GetLanguageValue("Open Files", "BwExtendedWorkspace", "QuestionOpenFilesMark", UserLng), _btntext);
          else
            fullLocalCatalog = GetOpenFileCatalog(true, 1, ActivPrNode, "Files",
            ref OpenType, LocalUserConectedPath, true, CopyedFiles.Count,
          CommonCmd.GetLanguageValue("Open Files", "BwExtendedWorkspace", "QuestionOpenFilesMark", UserLng), _btntext);

        }
        else
        {
          // OpenType 1 means the node path is appended to the chosen folder below.
          OpenType = 1;// full project name
          if (InitFolderLocal == "")
            fullLocalCatalog = CommonCmd.GetLocalProjectCatalog("ValnetixProjects", ActivPrNode, "");
          else
            fullLocalCatalog = InitFolderLocal;

          if (fullLocalCatalog == "")
          {
            fullLocalCatalog = CommonCmd.DoSaveDefaultSetting(ActivPrNode);
          }
        }




        if (fullLocalCatalog == "") return;
        // The trailing separator is stripped first, so appending "\\" plus the node path gives
        // exactly one separator.
        fullLocalCatalog = CommonCmd.StripLastBackSpace(fullLocalCatalog);
        if (OpenType == 1)
          fullLocalCatalog = fullLocalCatalog + "\\" + _fullNodePath;
        ArrayList AlreadyDownloaded = new ArrayList();

        bool DownloadMultiple = false;
        bool saveAndOpen = false;

        // Walks backwards because entries are removed from CopyedFiles inside the loop.
        for (int i = CopyedFiles.Count - 1; i >= 0; i--)
        {
          //set local folder
          BwFileHelper FileHelper = CopyedFiles[i];
          if (FileHelper.localfilepath == "")
          {
            FileHelper.localfilepath = fullLocalCatalog;
          }
          else
          {
            // With a user-chosen folder, a local-only file is copied into that folder, overwriting
            // any copy already there. The helper is then pointed at the new folder.
            if (OpenType != 1)
            {
              if (FileHelper.fileid == -1) //copy local from another folder to display folder
              {
                FileInfo fInfo = new FileInfo(FileHelper.localfilepath + "\\" + FileHelper.fileName);
                if (fInfo.Exists)
                  fInfo.CopyTo(fullLocalCatalog + "\\" + FileHelper.fileName, true);
              }

              FileHelper.localfilepath = fullLocalCatalog;
            }

            saveAndOpen = true;
          }


          //Local
          if (FileHelper.fileid == -1) //copy
          {
            AlreadyDownloaded.Add(FileHelper.localfilepath + "\\" + FileHelper.fileName);
            CopyedFiles.Remove(FileHelper);
            continue;
          }

          FileInfo inf = null;
          try
          {
            inf = new FileInfo(FileHelper.localfilepath + "\\" + FileHelper.fileName);
          }
          catch { }
          if (inf != null)
          {
            if (!inf.Exists)
              inf = null;
          }
          // An existing local copy is checked against the server. When MD5 checking is off, hashOK
          // stays false and the user is always asked.
          if (inf != null)
          {
            int Diaresult = 1;
            BwMetods metoder = new BwMetods();
            bool hashOK = false;
            if (CheckMD5Hash)
              hashOK = metoder.IsFileEqual(UserName, Password, FileHelper.projectnumber, FileHelper.folderid, inf.FullName, FileHelper.fileid);

            // An empty MD5 on the helper ends the whole command, including files not yet
            // processed.
            if (FileHelper.MD5 == "")
            {
              return;
            }
            if (!hashOK)
            {
              Bw_Common.FrmOpenLocal frm = new Bw_Common.FrmOpenLocal();
              frm.SetLanguage(CommonCmd.GetLanguageValue("Open File", "BwFileExist", "FormText", UserLng), UserLng);
              frm.SetText(FileHelper.fileName);
              frm.SetDateInfo(inf.LastWriteTime, FileHelper.created);
              frm.ShowDialog();

              Diaresult = frm.StatusNr;
              frm.Close();
              frm.Dispose();
            }
            // StatusNr 1 (also the default when hashes match) opens the local copy and skips the
            // download. 0 aborts the command. Any other value keeps the file in the download list.
            if (Diaresult == 1)//No update
            {
              AlreadyDownloaded.Add(FileHelper.localfilepath + "\\" + FileHelper.fileName);
              CopyedFiles.Remove(FileHelper);
            }

            if (Diaresult == 0)//cancel
            {
              return;
            }



          }


        }

        // Opens every file that needs no download. Spreadsheet extensions go through a loader
        // utility in the common files folder when it exists. Everything else uses the shell's file
        // association.
        for (int i = 0; i < AlreadyDownloaded.Count; i++)
        {
          {
            String s = AlreadyDownloaded[i] as String;
            try
            {

              try
              {

                // A non-short-circuit | is used, so both EndsWith checks run; the result is the
                // same as ||.
                if (s.EndsWith(".XLS", StringComparison.CurrentCultureIgnoreCase) |
                    s.EndsWith(".XLSX", StringComparison.CurrentCultureIgnoreCase))
                {
                  string Comfolder = RegistryHelper.GetCommonFilesFolder();
                  if (Comfolder != "")
                  {
                    FileInfo finfo = new FileInfo(Comfolder + @"\Utilities\FileLoader.exe");
                    if (finfo.Exists)
                    {
                      Diagnostics.Process p1 = Diagnostics.Process.Start(finfo.FullName, InfoClass.Chr(34) + s + InfoClass.Chr(34));
                      continue;
                    }
                  }
                }

                Diagnostics.Process p = Diagnostics.Process.Start(s);

              }
              catch { }
            }

            catch (System.Exception ex)
            {
              //after click on explorer
              MessageBox.Show(ex.Message);


            }
          }
        }


        // If every file was opened locally, no download window is created.
        if (CopyedFiles.Count == 0) return; //"Filen/Filerne findes ikke"

        if (saveAndOpen)
        {
          if (CopyedFiles.Count == 1)
          {
            BwWrapper.BwFileHelper f6 = CopyedFiles[0];
            fullLocalCatalog = f6.localfilepath;
            saveAndOpen = false;
          }

        }
      


          #region "Download"

          // Both flags are set before the worker starts, so the grid's own handlers can tell that
          // this command caused the download.
          EventFromDoubleClick = true;
        FrmFileUpDownBackWorker fl = new FrmFileUpDownBackWorker(); //0 = UPLOAD, 1=DOWNLOAD
        fl.SetLanguage(CommonCmd.GetLanguageValue("Downloading files:", "BwFilesUpDown", "DownloadFormText", UserLng), UserLng);
        fl.StartPosition = FormStartPosition.CenterParent;
        fl.ShowInTaskbar = true;
        fl.FormBorderStyle = FormBorderStyle.Fixed3D;
        fl.MaximizeBox = false;
        fl.MinimizeBox = false;
        fl.Show();
        fl.Refresh();
        fl._Backups = Backups;
        fl._KeepBWDateTime = KeepBWDateTime;
        fl._CheckMD5Hash = CheckMD5Hash;
         fl._CheckTime = CheckTime;
        fl._LogFilename = LogFilename;
        fl._HideBackupFiles = HideBackupFiles;

        InternalFunctionActive = true;
        // The handler is attached before DoDownloadFiles runs, so completion cannot be raised
        // unobserved.
        fl.Completed += new FrmFileUpDownBackWorker.CompletedEventHandler(Fl_Completed);
        fl.DoDownloadFiles(_userName, _password, ref CopyedFiles);
          #endregion
        }
    }


    /// <summary>
    /// Shows the shell properties dialog for the first selected file that already has a local copy.
    /// Files not yet on disk are not downloaded.
    /// </summary>
    public void DoShowSelectedFilesProperties()
    {
      CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, true, true, false);
      if (CopyedFiles.Count == 0) return;

      string fullLocalCatalog = "";
      int OpenType = 0;
      GetCommonFilesSettings();
      //Check catalogue
      string ShowOF = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Files", "ShowOpenFilesWindow", "False");
      // The stored setting is overwritten with "False", so the default-folder branch runs and the
      // folder dialog never appears here.
      ShowOF = "False";
      if (Convert.ToBoolean(ShowOF))
      {
        //DoShowWindow
        if (_BWfullNodePath == "")
          fullLocalCatalog = GetOpenFileCatalog(true, 1, ActivPrNode, "Files", ref OpenType, LocalUserConectedPath, false, CopyedFiles.Count, "", "");
        else
          fullLocalCatalog = GetOpenFileCatalog(true, 1, ActivPrNode, "Files", ref OpenType, LocalUserConectedPath, true, CopyedFiles.Count, "", "");
      }
      else
      {
        OpenType = 1;// full project name

        // A null connected path falls back to the project catalog. Otherwise InitFolderLocal is
        // used as it stands.
        if (LocalUserConectedPath == null)
          fullLocalCatalog = CommonCmd.GetLocalProjectCatalog("ValnetixProjects", ActivPrNode, "");
        else
          fullLocalCatalog = InitFolderLocal;

        if (fullLocalCatalog == "")
        {
          fullLocalCatalog = CommonCmd.DoSaveDefaultSetting(ActivPrNode);
        }
      }


      if (fullLocalCatalog == "") return;
      fullLocalCatalog = CommonCmd.StripLastBackSpace(fullLocalCatalog);
      if (OpenType == 1)
        fullLocalCatalog = fullLocalCatalog + "\\" + _fullNodePath;
      ArrayList AlreadyDownloaded = new ArrayList();

      bool DownloadMultiple = false;
      bool saveAndOpen = false;

      for (int i = CopyedFiles.Count - 1; i >= 0; i--)
      {
        //set local folder
        BwFileHelper FileHelper = CopyedFiles[i];
        if (FileHelper.localfilepath == "")
        {
          FileHelper.localfilepath = fullLocalCatalog;
        }
        else
        {
          saveAndOpen = true;
        }
        // Only files that exist at their resolved local path are collected for the properties
        // dialog.
        FileInfo inf = new FileInfo(FileHelper.localfilepath + "\\" + FileHelper.fileName);
        if (inf.Exists)
        {
          AlreadyDownloaded.Add(FileHelper.localfilepath + "\\" + FileHelper.fileName);

        }
      }

      // Tries files in order. A failure shows the message and moves on; the first success ends the
      // loop, so at most one properties dialog opens.
      for (int i = 0; i < AlreadyDownloaded.Count; i++)
      {
        {
          String s = AlreadyDownloaded[i] as String;
          try
          {
            ShellCls.ShowFileProperties(s);
          }
          catch (System.Exception ex)
          {
            //after click on explorer
            MessageBox.Show(ex.Message);
            continue;

          }
          break;
        }
      }


      if (CopyedFiles.Count == 0) return; //"Filen/Filerne findes ikke"

      if (saveAndOpen)
      {
        if (CopyedFiles.Count == 1)
        {
          BwWrapper.BwFileHelper f6 = CopyedFiles[0];
          fullLocalCatalog = f6.localfilepath;
          saveAndOpen = false;
        }

      }



    }

    /// <summary>
    /// Takes file paths from the clipboard. In drop-client mode they are passed on as an event;
    /// otherwise they are uploaded into the active folder.
    /// </summary>
    private void DoPasteFiles()
    {

      System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();


      // Only shell file lists are handled; text or images on the clipboard are ignored.
      if (!iData.GetDataPresent(DataFormats.FileDrop))
        return;
      string[] fileList = (string[])iData.GetData(DataFormats.FileDrop);
      if (fileList == null) return;
      if (fileList.Length == 0) return;


      //show files from Clipboard
      if (ActAsDropClient)
      {
        ArrayList files = new ArrayList();
        for (int i = 0; i < fileList.Length; i++)
        {
          files.Add(fileList[i]);
        }
        if (files.Count > 0)
        {
          // Listeners get the raw paths tagged "DropFromClient"; nothing is uploaded by this
          // control in this mode.
          UpDownArgs upobj = new UpDownArgs("DropFromClient", "", files);
          OnUpDownDone(upobj);
        }
      }
      else
      {
        string filenames = "";
        for (int i = 0; i < fileList.Length; i++)
        {
          filenames = filenames + "\n" + System.IO.Path.GetFileName(fileList[i]);
        }

        //from project
        CopyedFiles.Clear();
        // Each path becomes an upload record tied to the active node's folder id and project, with
        // the name and directory split apart.
        for (int i = 0; i < fileList.Length; i++)
        {
          BwFileHelper fHelper = new BwFileHelper();
          fHelper.folderid = ActivPrNode.Id;
          fHelper.projectnumber = ActivPrNode.ProjectNumber;
          fHelper.fileName = System.IO.Path.GetFileName(fileList[i]);
          fHelper.localfilepath = System.IO.Path.GetDirectoryName(fileList[i]);
          CopyedFiles.Add(fHelper);
        }

        DoSelectAndUploadFiles(CopyedFiles, 0, false);
      }
    }

    /// <summary>
    /// Prepares the selection for a clipboard copy. Local-only files go on the clipboard directly;
    /// server files are downloaded to a standard downloads folder and passed to Fl_CompletedToTemp.
    /// </summary>
    public void DoSelectAndDownloadFilesToClipboard()
    {
      string fullLocalCatalog = "";
      int OpenType = 0;
      GetCommonFilesSettings();


      // Cleared first so files from an earlier copy are not carried into this one.
      LocalFilesToClipboard.Clear();
      CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, false, true, false);
      bool DownloadMultiple = false;
      List<int> indexToDownload = new List<int>();


      BwMetods dlgStandPath = new BwMetods();
      string stanFolder = dlgStandPath.GetLocalFilesCatalog("", @"\Downloads\Files", true, true);


      // Walks backwards because local entries are removed while iterating. Server files are forced
      // into the standard folder through the confirmed-path fields.
      for (int i = CopyedFiles.Count - 1; i >= 0; i--)
      {
        BwFileHelper fHelper = CopyedFiles[i];

        if (fHelper.fileid == -1) //local
        {
          LocalFilesToClipboard.Add(fHelper);
          CopyedFiles.RemoveAt(i);
        }
        else
        {
          fHelper.UseConfirmedPath = true;
          fHelper.LocalfilepathConfirmed = stanFolder;
        }
      }

      // With no server files left, the clipboard is filled at once and no worker starts.
      if (CopyedFiles.Count == 0)
      {
        if (LocalFilesToClipboard.Count > 0)
        {
          int nr = LocalFilesToClipboard.Count;
          string[] localFiles = new string[nr];
          int p = 0;
          // Only files still on disk are written into the array.
          foreach (BwFileHelper h in LocalFilesToClipboard)
          {
            string filename = h.localfilepath + "\\" + h.fileName;

            if (System.IO.File.Exists(filename))
            {
              localFiles[p] = filename;
              p++;
            }
          }

          if (localFiles.Length != 0)
          {
            // Pending messages are processed first. The copy is then repeated three times with 10
            // ms pauses.
            Application.DoEvents();
            Thread.Sleep(10);
            DragUtil.CopyToClipboard(false, localFiles);
            Thread.Sleep(10);
            DragUtil.CopyToClipboard(false, localFiles);
            Thread.Sleep(10);
            DragUtil.CopyToClipboard(false, localFiles);
          }
        }

        return;
      }

      if (CopyedFiles.Count == 0) return;


      #region "Download"

      FrmFileUpDownBackWorker fl = new FrmFileUpDownBackWorker(); //0 = UPLOAD, 1=DOWNLOAD

      fl.SetLanguage(CommonCmd.GetLanguageValue("Downloading files:", "BwFilesUpDown", "DownloadFormText", UserLng), UserLng);
      fl.StartPosition = FormStartPosition.CenterParent;
      fl.ShowInTaskbar = true;
      fl.FormBorderStyle = FormBorderStyle.Fixed3D;
      fl.MaximizeBox = false;
      fl.MinimizeBox = false;
      fl.Show();
      // Backups are turned off for this temporary download, unlike the open command, which uses
      // the configured count.
      fl._Backups = 0;
      fl._KeepBWDateTime = KeepBWDateTime;
      fl._CheckMD5Hash = CheckMD5Hash;
      fl._CheckTime = CheckTime;
      fl._LogFilename = LogFilename;
      InternalFunctionActive = true;
      // Completion goes to Fl_CompletedToTemp instead of the open handler.
      fl.Completed += new FrmFileUpDownBackWorker.CompletedEventHandler(Fl_CompletedToTemp);
      fl.DoDownloadFiles(_userName, _password, ref CopyedFiles);
      #endregion
    }
    #endregion
  }
}
