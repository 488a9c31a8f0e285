/*
 * Adds three grid-driven file actions to the control: download the selected or all grid files into
 * a local folder, upload files after a selection dialog, and move selected local files to the
 * recycle bin. Download and upload both build a BwFileHelper list from dataGridView1. Either may
 * first ask the user through FrmUploadChoice which set to use, then hand the list to a
 * FrmFileUpDownBackWorker that runs the transfer and reports back through Fl_Completed. Upload
 * reports its other outcomes to the host through OnUpDownDone, using the event names
 * "PlaceNewFiles", "NeedRefresh" and "UploadExit". Deletion touches only local copies and then
 * rebuilds the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using MibeRoWs;
using BwWrapper;

using Bw_Common;
using bwTemplatesCtrl;

namespace BwFilesCtrl
{
	public partial class BwFiles : System.Windows.Forms.UserControl
	{

		//--------------------------------------------------------------------------------
		public void DoSelectAndDownloadFiles(bool ShowSelectionWindow, bool showFilterBox)
		{
			// LocalCatalog ends up holding the target folder, and if it is still empty at the end
			// the download is dropped. TypeInt is set through ref by GetOpenFileCatalog, or forced
			// to 1, and later decides whether _fullNodePath is appended to the folder.
			string LocalCatalog = "";
			int TypeInt = 0;

			GetCommonFilesSettings();
			int FilteredFiles = 0;
			// CopyedFiles here is the class field, not a local. It is replaced with the selected
			// grid files and later passed by ref to the worker, and FilteredFiles is filled
			// through ref.
			CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, false, false, true, false, ref FilteredFiles);

			bool multipleLocalFolders = false;
			// The setting is read as a string with the default "False", and ShowSelectionWindow
			// forces it to "True". Convert.ToBoolean only accepts "True" or "False" in any casing
			// and throws FormatException on any other text.
			string b = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Files", "ShowOpenFilesWindow", "False");

			if (ShowSelectionWindow) b = "True";

			int skippedFilesCount = 0;

			if (Convert.ToBoolean(b))
			{
				//select files
				if (showFilterBox)
				{
					int UnplacedFilesOnBW = 0;
					bool linkedItems = false;
					int FilteredFilesOnBw = 0;
					UnplacedFilesAll.Clear();

					// CheckFile1 is used only for its count in SetButtonState. The same call also
					// fills linkedItems for SetLanguage and FilteredFilesOnBw for the button
					// state.
					List<BwWrapper.BwFileHelper> CheckFile1 = GetAllFilesFromGrid(dataGridView1, false, false, false, ref UnplacedFilesOnBW, ref linkedItems, false, ref UnplacedFilesAll, ref FilteredFilesOnBw);

					// The loop runs backwards so RemoveAt does not shift entries that have not
					// been visited yet. For example, five selected files of which two have fileid
					// -1 leave three entries and a skippedFilesCount of 2.
					for (int ix = CopyedFiles.Count - 1; ix >= 0; ix--)
					{
						//local nonuploaded files can't be downloaded
						if (CopyedFiles[ix].fileid == -1)
						{
							CopyedFiles.RemoveAt(ix);
							skippedFilesCount++;
						}
					}

					if (skippedFilesCount > 0)
					{
						unSelectLocaleFilesFromGrid(dataGridView1);
						MessageBox.Show("<" + skippedFilesCount.ToString() + "> local file(s )skipped.");
					}

					//only nonuploaded files skipped?
					if (CopyedFiles.Count == 0) return;

					FrmUploadChoice frmUploadChoice = new FrmUploadChoice();
					frmUploadChoice.SetLanguage(CommonCmd.GetLanguageValue("Files To Download", "BwCommon", "DownloadFilesInfo", UserLng), UserLng, false, linkedItems);
					// The dialog gets the selected count, the count of all grid files, the
					// filtered count and the node path, and SelectedCmdIndex is read back after
					// ShowDialog returns.
					frmUploadChoice.SetButtonState(CopyedFiles.Count, CheckFile1.Count, FilteredFilesOnBw, _fullNodePath);
					frmUploadChoice.StartPosition = FormStartPosition.CenterScreen;
					frmUploadChoice.ShowDialog();

					// Choice 1 rebuilds the list from the whole grid. The two calls differ only in
					// their first argument, which is chosen by IncludeNewFiles, and
					// UnplacedFilesAll is cleared so the call can refill it.
					if (frmUploadChoice.SelectedCmdIndex == 1)
					{
						//all files
						FilteredFiles = 0;
						UnplacedFilesAll.Clear();

						if (frmUploadChoice.IncludeNewFiles)
							CopyedFiles = GetAllFilesFromGrid(dataGridView1, false, false, true, ref FilteredFiles, ref linkedItems, false, ref UnplacedFilesAll, ref FilteredFilesOnBw);
						else
							CopyedFiles = GetAllFilesFromGrid(dataGridView1, true, false, true, ref FilteredFiles, ref linkedItems, false, ref UnplacedFilesAll, ref FilteredFilesOnBw);
					}
						
					// Index 3 or 0 cancels the download. Every other index, including 2, goes on
					// with the current CopyedFiles, and the dialog is closed and disposed on both
					// branches.
					if (frmUploadChoice.SelectedCmdIndex == 3 || frmUploadChoice.SelectedCmdIndex == 0)
					{		
						// C = 3 || ESC = 0 quit
						frmUploadChoice.Close();
						frmUploadChoice.Dispose();

						return;		
					}
					else
					{
						frmUploadChoice.Close();
						frmUploadChoice.Dispose();
					}
				}
				else
				{
					//recheck-skip local only files
					skippedFilesCount = 0;
					// Without the filter box the same local-only removal runs, so files with
					// fileid -1 never reach the worker.
					for (int ix = CopyedFiles.Count - 1; ix >= 0; ix--)
					{
						//local nonuploaded files can't be downloaded
						if (CopyedFiles[ix].fileid == -1)
						{
							CopyedFiles.RemoveAt(ix);
							skippedFilesCount++;
						}
					}

					if (skippedFilesCount > 0)
					{
						unSelectLocaleFilesFromGrid(dataGridView1);
						MessageBox.Show("<" + skippedFilesCount.ToString() + "> local file(s )skipped.");
					}

				}
				// Reached on both branches, so an empty list after skipping or choosing ends the
				// download before any folder dialog is shown.
				if (CopyedFiles.Count == 0) return;

				string acceptDragDrop = "";
				// acceptDragDrop stays empty unless ActAsDropClient is set, and it is passed as
				// the last argument to GetOpenFileCatalog.
				if (ActAsDropClient)
					acceptDragDrop = CommonCmd.GetLanguageValue("Use File's local Folder", "BwFolderSelect", "btnProjectFolderOverride", UserLng);

				// Both calls differ only in their seventh argument, which is true when
				// _BWfullNodePath is not empty.
				if (_BWfullNodePath == "")
					LocalCatalog = GetOpenFileCatalog(true, 1, ActivPrNode, "Files", ref TypeInt, LocalUserConectedPath, false, CopyedFiles.Count, CommonCmd.GetLanguageValue("Files To Download", "BwCommon", "DownloadFilesInfo", UserLng), acceptDragDrop);
				else
					LocalCatalog = GetOpenFileCatalog(true, 1, ActivPrNode, "Files", ref TypeInt, LocalUserConectedPath, true, CopyedFiles.Count, CommonCmd.GetLanguageValue("Files To Download", "BwCommon", "DownloadFilesInfo", UserLng), acceptDragDrop);
			}
			else
			{
				// no selection next step - just take the selected files, let common local template folder or new folders
				if (CopyedFiles.Count == 0) return;
				// On this path TypeInt is fixed at 1, so the node path is always appended to the
				// folder found below.
				TypeInt = 1;

				// InitFolderLocal is preferred over the project catalog from CommonCmd. The dialog
				// is shown only if both give an empty string.
				if (InitFolderLocal == "")
					LocalCatalog = CommonCmd.GetLocalProjectCatalog("ValnetixProjects", ActivPrNode, "");
				else
					LocalCatalog = InitFolderLocal;

				if (LocalCatalog == "")
				{
					if (_BWfullNodePath == "")
						LocalCatalog = GetOpenFileCatalog(true, 1, ActivPrNode, "Files", ref TypeInt, LocalUserConectedPath, false, CopyedFiles.Count, CommonCmd.GetLanguageValue("Files To Download", "BwCommon", "DownloadFilesInfo", UserLng), "");
					else
						LocalCatalog = GetOpenFileCatalog(true, 1, ActivPrNode, "Files", ref TypeInt, LocalUserConectedPath, true, CopyedFiles.Count, CommonCmd.GetLanguageValue("Files To Download", "BwCommon", "DownloadFilesInfo", UserLng), "");

				}
			}


			//set LocalcatalogPath befor starting whith Folderlevels!
			if (LocalCatalog == "") return;
			// CommonCmd.StripLastBackSpace is applied before "\\" and _fullNodePath are joined.
			// For example, "D:\Work" with node path "Site\Plans" and TypeInt 1 becomes
			// "D:\Work\Site\Plans".
			LocalCatalog = CommonCmd.StripLastBackSpace(LocalCatalog);
			
			//check if we placed the Files in templates of directly in a folder
			if (TypeInt == 1) LocalCatalog = LocalCatalog + "\\" + _fullNodePath;

			// A file with no local path always gets LocalCatalog. A file that already has a path
			// keeps it when TypeInt is 1 and is overwritten otherwise, and in both cases it sets
			// multipleLocalFolders.
			foreach (BwFileHelper BwFile in CopyedFiles)
			{
				// the files must have no placeholder paths
				if (BwFile.localfilepath == "") 
				{
					BwFile.localfilepath = LocalCatalog;										// replace 
				}
				else
				{
					if (TypeInt != 1)
						BwFile.localfilepath = LocalCatalog;									// replace
					multipleLocalFolders = true;
				}
			}

			// The confirmation depends only on the parameter. It still appears when the registry
			// setting opened the selection window but the caller passed false.
			if (ShowSelectionWindow == false)
			{
				string downloadMessageTitle;
				string downloadMessage = "";

				string createFolder = CommonCmd.GetLanguageValue("Create Folders", "BwCommon", "DownloadMark", UserLng);
				// Both texts replace "[?]" with the count in angle brackets, append the folder and
				// turn the two-character sequence "\n" into a line break. For example, "Download
				// [?] file(s)" with 3 files gives "Download <3> file(s)<D:\Work>".
				if (multipleLocalFolders == true && TypeInt == 1)
				{
					downloadMessage = CommonCmd.GetLanguageValue("Download [?] file(s)", "BwCommon", "DownloadFiles", UserLng);
					downloadMessage = downloadMessage.Replace("[?]", "<" + CopyedFiles.Count.ToString() + ">");
					downloadMessage = downloadMessage + "<" + LocalCatalog + ">";
					downloadMessage = downloadMessage.Replace("\\n", "\r\n");
				}
				else
				{
					downloadMessage = CommonCmd.GetLanguageValue("Download [?] file(s) in folder: ", "BwCommon", "DownloadFilesToFolder", UserLng);
					downloadMessage = downloadMessage.Replace("[?]", "<" + CopyedFiles.Count.ToString() + ">");
					downloadMessage = downloadMessage + "<" + LocalCatalog + ">";
					downloadMessage = downloadMessage.Replace("\\n", "\r\n");
				}

				// The "Create Folders" text is the caption, and only No stops the download.
				DialogResult result2 = MessageBox.Show(downloadMessage, createFolder, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (result2 == DialogResult.No) return;
			}

			//Next step is not to check for overwrite, the process do check the local put structure, 
			//also it checks for changed files. and if download process should upload a file from cache folder
			//(dont destroy or change anyting in that folder!) or replace this file.

			FrmFileUpDownBackWorker shomf = new FrmFileUpDownBackWorker();

			shomf.SetLanguage(CommonCmd.GetLanguageValue("Downloading files:", "BwFilesUpDown", "DownloadFormText", UserLng), UserLng);

			shomf.StartPosition = FormStartPosition.CenterParent;

			shomf.ShowInTaskbar = true;
			shomf.FormBorderStyle = FormBorderStyle.Fixed3D;
			shomf.MaximizeBox = false;
			shomf.MinimizeBox = false;

			// The worker form is modeless. Its settings are copied after Show but before
			// DoDownloadFiles, and they come from the GetCommonFilesSettings call at the start of
			// the method.
			shomf.Show();

			shomf._Backups = Backups;
			shomf._KeepBWDateTime = KeepBWDateTime;
			shomf._CheckMD5Hash = CheckMD5Hash;
			shomf._CheckTime = CheckTime;
			shomf._LogFilename = LogFilename;


			InternalFunctionActive = true;

			// The Completed handler is attached before the transfer starts, so a completion raised
			// during DoDownloadFiles still reaches Fl_Completed.
			shomf.Completed += new FrmFileUpDownBackWorker.CompletedEventHandler(Fl_Completed);
			shomf.DoDownloadFiles(_userName, _password, ref CopyedFiles);
		}

		//------------------
		public void DoSelectAndUploadFiles(List<BwWrapper.BwFileHelper> CopyedFiles, int FilteredFiles, bool showFilterBox)
		{
			//Next step is not to check for overwrite, the process do check the local put structure, 
			//also it checks for changed files. You can still discribe with 'File Name' or 'No.' in the text at right 
			//which file should be replaced on BW. But be aware that files can exist multiple times.
			if (_allowUploadFiles == false) return;

			ArrayList CopyedFiles2 = new ArrayList();
			// The current grid selection is saved so a cancel in the choice dialog can restore it
			// through RestoreSelectedFilesFromGrid.
			List<System.Windows.Forms.DataGridViewRow> rowList = GetAllSelectedFilesFromGrid();

			// The parameter CopyedFiles hides the field of the same name. Only an empty list
			// together with a zero filter count makes the method read the selection from the grid
			// itself.
			if (CopyedFiles.Count == 0 && FilteredFiles == 0)
			{
				FilteredFiles = 0;
				CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, true, true, ref FilteredFiles, ref CopyedFiles2);
			}

			bool placeOnlyToBw = false;

			//select files from Menu
			if (showFilterBox)
			{
				int UnplacedFilesOnBW = 0;
				bool linkedItems = false;
				int FilteredFilesOnBw = 0;
				UnplacedFilesAll.Clear();

				// This call fills UnplacedFilesAll and linkedItems, and its count feeds the dialog
				// buttons. A later choice of 1 or 2 clears and refills UnplacedFilesAll.
				List<BwWrapper.BwFileHelper> CheckFile1 = GetAllFilesFromGrid(dataGridView1, false, true, false, ref UnplacedFilesOnBW, ref linkedItems, false, ref UnplacedFilesAll, ref FilteredFilesOnBw);


				FrmUploadChoice frmUploadChoice = new FrmUploadChoice();
				frmUploadChoice.SetLanguage(CommonCmd.GetLanguageValue("Files To Upload", "BwCommon", "UploadFilesInfo", UserLng), UserLng, true, linkedItems);
				frmUploadChoice.SetButtonState(CopyedFiles.Count, CheckFile1.Count, FilteredFilesOnBw, _fullNodePath);

				frmUploadChoice.StartPosition = FormStartPosition.CenterScreen;
				frmUploadChoice.ShowDialog();

				if (frmUploadChoice.SelectedCmdIndex == 1)
				{
					//all files
					FilteredFiles = 0;
					UnplacedFilesAll.Clear();

					if (frmUploadChoice.IncludeNewFiles)
						CopyedFiles = GetAllFilesFromGrid(dataGridView1, false, true, true, ref FilteredFiles, ref linkedItems, true, ref UnplacedFilesAll, ref FilteredFilesOnBw);
					else
						CopyedFiles = GetAllFilesFromGrid(dataGridView1, true, true, true, ref FilteredFiles, ref linkedItems, true, ref UnplacedFilesAll, ref FilteredFilesOnBw);
				}


				// Choice 2 rebuilds the list from the selected rows only.
				if (frmUploadChoice.SelectedCmdIndex == 2)
				{
					// only selected
					
					int FilteredFilesOnBWCheckWer = 0;
					UnplacedFilesAll.Clear();
					CopyedFiles = GetAllSelectedFilesFromGrid(dataGridView1, true, false, ref FilteredFilesOnBWCheckWer, ref linkedItems, true, ref UnplacedFilesAll);
				}
				
				// A cancel puts back the saved selection and returns without starting anything.
				if (frmUploadChoice.SelectedCmdIndex == 3 || frmUploadChoice.SelectedCmdIndex == 0)
				{	
					// C = 3 || ESC = 0 quit
					RestoreSelectedFilesFromGrid(rowList);
					return;		
				}

				if (frmUploadChoice.SelectedCmdIndex == 4)
				{
					// D = 4 only Upload to BW part uploaded
					placeOnlyToBw = true;
				}

				// UnplacedFilesAll holds whatever the last grid query collected. If the user
				// answers Yes, "PlaceNewFiles" carries that list to the host and AvaitingRefresh
				// is cleared, so the empty-list branches below raise no extra "NeedRefresh".
				if (UnplacedFilesAll.Count > 0)
				{
					string strquestionplaceFiles = CommonCmd.GetLanguageValue("[?] Selected File(s) has newer been in Valnetix before. \n\nPlace these file(s) in Valnetix now? ", "BwFilesUpDown", "QuestionPlaceFiles", UserLng);
					strquestionplaceFiles = strquestionplaceFiles.Replace("[?]", "<" + UnplacedFilesAll.Count.ToString() + ">");
					strquestionplaceFiles = strquestionplaceFiles.Replace("\\n", "\r\n");
					string strquestionplaceFilesMark = CommonCmd.GetLanguageValue("Place Files On Valnetix", "BwFilesUpDown", "QuestionPlaceFilesMark", UserLng);

					DialogResult result1 = MessageBox.Show(strquestionplaceFiles, strquestionplaceFilesMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (result1 == DialogResult.Yes)
					{
						AvaitingRefresh = false;

						// call files to be placed
						UpDownArgs e = new UpDownArgs("PlaceNewFiles", "", UnplacedFilesAll);
						OnUpDownDone(e);
					}

				}
			}

			// Outside choice 4, an empty list ends the upload here. "NeedRefresh" is raised first
			// only while AvaitingRefresh is still set.
			if (placeOnlyToBw == false)
			{
				if (CopyedFiles.Count == 0)
				{
					if (AvaitingRefresh)
					{
						AvaitingRefresh = false;

						// reload anyway
						UpDownArgs e = new UpDownArgs("NeedRefresh", "", UnplacedFilesAll);
						OnUpDownDone(e);
					}

					return;
				}
			}
			else
			{
				// Choice 4 empties the list and the filtered count, so the selection dialog opens
				// with no files preset.
				CopyedFiles.Clear();
				FilteredFiles = 0;
			}
			
			//Select files from grid or reselect from Menu

			FrmSelectFilesToUpload frmFileSel = new FrmSelectFilesToUpload();

			frmFileSel.SetLanguage(CommonCmd.GetLanguageValue("Files To Upload", "BwFilesToUpload", "FormText", UserLng), UserLng);

			// The last SetFilesInGrid argument is true when _BWfullNodePath is not empty.
			if (_BWfullNodePath == "")
				frmFileSel.SetFilesInGrid(CopyedFiles, ActivPrNode, _nodeText, FilteredFiles, false);
			else
				frmFileSel.SetFilesInGrid(CopyedFiles, ActivPrNode, _nodeText, FilteredFiles, true);

			frmFileSel.ShowDialog();

			CopyedFiles.Clear();
			// From here on, the list is whatever the user confirmed in the selection dialog.
			CopyedFiles = frmFileSel.FilesToUpload;
			List<BwWrapper.BwFileHelper> newList = new List<BwWrapper.BwFileHelper>(); 

			//to avoid magic strings from placeholders
			foreach (BwWrapper.BwFileHelper BwFile in CopyedFiles)
			{
				BwWrapper.BwFileHelper BwFileNew = new BwWrapper.BwFileHelper();
				CommonCmd.CopyBwFileHelper(BwFile, ref BwFileNew);

				//win with local files reseted
				if (BwFileNew.LocalfilepathConfirmed != "")
					BwFileNew.localfilepath = BwFileNew.LocalfilepathConfirmed;
				
				newList.Add(BwFileNew);
			}

			CopyedFiles.Clear();
			CopyedFiles = newList;

			//close form
			frmFileSel.Close();
			frmFileSel.Dispose();

			// DoCheckForNewFolders gets the list by ref and may replace it, so the count is
			// checked only after the call.
			DoCheckForNewFolders(ref CopyedFiles);

			// An empty list ends the upload. "NeedRefresh" is raised only while AvaitingRefresh is
			// set, and "UploadExit" is always raised with UnplacedFilesAll.
			if (CopyedFiles.Count == 0)
			{
				if (AvaitingRefresh)
				{
					AvaitingRefresh = false;

					// reload anyway
					UpDownArgs e = new UpDownArgs("NeedRefresh", "", UnplacedFilesAll);
					OnUpDownDone(e);
				}

				// user wants exit with files unplaced
				UpDownArgs e1 = new UpDownArgs("UploadExit", "", UnplacedFilesAll);
				OnUpDownDone(e1);

				return;
			}
			
			// The settings are read again right before they are copied onto the worker.
			GetCommonFilesSettings();
			
			//now start process with the strucure
			FrmFileUpDownBackWorker shomf = new FrmFileUpDownBackWorker();

			shomf.SetLanguage(CommonCmd.GetLanguageValue("Uploading files:", "BwFilesUpDown", "UploadFormText", UserLng), UserLng);



			shomf.StartPosition = FormStartPosition.CenterParent;

			shomf.ShowInTaskbar = true;
			shomf.FormBorderStyle = FormBorderStyle.Fixed3D;
			shomf.MaximizeBox = false;
			shomf.MinimizeBox = false;

			shomf.Show();

			shomf._Backups = Backups;
			shomf._KeepBWDateTime = KeepBWDateTime;
			shomf._CheckMD5Hash = CheckMD5Hash;
			shomf._CheckTime = CheckTime;
			shomf._LogFilename = LogFilename;

			// The flag is set before the handler is attached and the upload starts, in the same
			// order as the download.
			InternalFunctionActive = true;

			shomf.Completed += new FrmFileUpDownBackWorker.CompletedEventHandler(Fl_Completed);
			shomf.DoUploadFiles(_userName, _password, ref CopyedFiles);
			
		}

		//------------------

		private void DoDeleteSelectedFilesInGrid()
		{			
			// The result goes into the CopyedFiles field. The deletion loop below works from
			// rowList and BwLoadedFilesDict, not from that list.
			CopyedFiles = GetSelectedFilesFromGrid(dataGridView1, false, true, true, false);

			List<System.Windows.Forms.DataGridViewRow> rowList = new List<System.Windows.Forms.DataGridViewRow>();

			// In edit mode the rows are collected from the selected cells. Contains keeps each row
			// once, so three selected cells spread over two rows give two rows.
			if (isInEditMode ==true)
			{
				// the names getting lost not the idea!, take the selectedCells, not the rows
				System.Windows.Forms.DataGridViewSelectedCellCollection selCel = dataGridView1.SelectedCells;
				foreach (System.Windows.Forms.DataGridViewCell dv in selCel)
				{
					if (!rowList.Contains(dataGridView1.Rows[dv.RowIndex]))
						rowList.Add(dataGridView1.Rows[dv.RowIndex]);
				}
			}
			else
			{
				foreach (System.Windows.Forms.DataGridViewRow row in dataGridView1.SelectedRows)
					rowList.Add(row);
			}

			if (rowList.Count == 0) return;

			// The count shown in the question is the number of rows, not the number of files that
			// will actually be found on disk.
			string strQuestion = CommonCmd.GetLanguageValue("Delete [?] Lokal File(s)? \n\n (Files on Valnetix is not Deletet.)", "BwCommon", "QuestionDeleteLokalFiles", UserLng);
			strQuestion = strQuestion.Replace("[?]", "<" + rowList.Count.ToString() + ">");
			strQuestion = strQuestion.Replace("\\n", "\r\n");
			string strQuestionMark = CommonCmd.GetLanguageValue("Delete Lokal Files", "BwCommon", "QuestionDeleteLokalFilesMark", UserLng);

			DialogResult result2 = MessageBox.Show(strQuestion, strQuestionMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
			if (result2 != DialogResult.Yes) return;

			// Auto sizing is turned off before rows change, and nothing in this method turns it
			// back on.
			dataGridView1.AutoSize = false;
			dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
			dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

			// Column 2 must hold the file id as a boxed int, which is unboxed and looked up in
			// BwLoadedFilesDict.
			for (int ix = rowList.Count - 1; ix >= 0; ix--)
			{
				DataGridViewRow row = rowList[ix];
				DataGridViewCell cell = row.Cells[2];

				int Fileid = (int)cell.Value;
				BwFileHelper BwFile = new BwFileHelper();
				// TryGetValue sets BwFile to null when the id is missing, which replaces the
				// helper created above. Such a row is skipped.
				if (!BwLoadedFilesDict.TryGetValue(Fileid, out BwFile)) continue;

				// A missing confirmed path defaults to InitFolderLocal plus the node path, and the
				// default is written back into the dictionary entry.
				if (BwFile.LocalfilepathConfirmed == "") BwFile.LocalfilepathConfirmed = InitFolderLocal + "\\" + _fullNodePath;

				// The full name is the folder joined with fileName. For example, "D:\Work\Site"
				// and "plan.dwg" give "D:\Work\Site\plan.dwg".
				FileInfo fi = new FileInfo(BwFile.LocalfilepathConfirmed + "\\" + BwFile.fileName);

				// An existing file is moved to the recycle bin rather than deleted. Any exception
				// is swallowed so one failing file does not stop the loop. Entries that have a
				// server id stay in the dictionary.
				try
				{
					if (fi.Exists)
						FileOperationAPIWrapper.MoveToRecycleBin(fi.FullName);

					//remove only local nonuploaded files from gird definitiv, otherwise they are comming back from recheck local
					if (BwFile.fileid == -1)
						BwLoadedFilesDict.Remove(Fileid);
				}
				catch
				{
				}
				
			}

			//first sel  firstDisplayed Cell
			DataGridViewCell replace = this.dataGridView1.FirstDisplayedCell;
			// The column and row of the first displayed cell are kept before RefillGrid so the
			// view can be scrolled back afterwards.
			int replaceColumn = replace.ColumnIndex;
			int replaceRow = replace.RowIndex;

			RefillGrid();
			
			// After a refill that leaves no rows there is no cell to scroll back to. If fewer rows
			// remain than before, the saved row index is moved to the last row.
			if (dataGridView1.Rows.Count == 0) return;
			if (replaceRow >= dataGridView1.Rows.Count) replaceRow = dataGridView1.Rows.Count - 1;
			
			//finaly replace
			replace = this.dataGridView1[replaceColumn, replaceRow];
			// Setting FirstDisplayedCell scrolls the grid so the saved position is at the top left
			// again.
			this.dataGridView1.FirstDisplayedCell = replace;
		}

	}
}
