/*
 * Fills and maintains a grid of project files that compares local copies with the remote file
 * service, and starts uploads and reference-file downloads. SetupGrid must run first: it connects
 * the service client, reads the project's metadata template into dBfields and binds the grid's
 * table to those fields. GetFilesFromBW then fetches a folder's file list and refills the table,
 * and AddFile turns each BwFileHelper into one row with a local-versus-remote status.
 * SendFilesToValnetix creates any pending folders through DoCheckForNewFolders before handing the
 * files to an upload form. ActivPrNode, dBfields and the local root folder are shared by all of
 * these steps.
 */
using Bw_Common;
using BwFilesCtrl.IBWService;
using BwFilesCtrl.Properties;
using BwWrapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BwFilesCtrl
{
	public partial class BwFiles : UserControl
	{
		public void DoShowXrefs(List<BwFileHelper> BwFiles)
		{
			// The form fetches reference files for the given files under the active project node.
			// Any download makes the control raise a "XrefsDone" event so that listeners can
			// react.
			FrmXrefs frmXrefs = new FrmXrefs();
			frmXrefs.SetLanguage(CommonCmd.GetLanguageValue("Reference Files", "BwReferenceFiles", "FormText", UserLng), UserLng);
			frmXrefs._MainNode = ActivPrNode.Name;
			frmXrefs._ProjectNumber = ActivPrNode.ProjectNumber;
			frmXrefs.DoGetXrefs(_userName, _password, BwFiles);
			// The downloaded list is read before the form is closed and disposed, because the form
			// owns it.
			ArrayList downloadedFiles = frmXrefs.DownloadedFiles;
			frmXrefs.Close();
			frmXrefs.Dispose();
			if (downloadedFiles.Count > 0)
			{
				UpDownArgs upDownArgs = new UpDownArgs("XrefsDone", "", new ArrayList());
				OnUpDownDone(upDownArgs);
			}
		}

		public void SetupGrid(string XmlFile, string LocalFolder, string ProjectNumber)
		{
			// Clears any earlier template choice so that a new project starts with no template
			// selected.
			toolTip1.Tag = "";
			UserSelectedTemplateFileId = -1;
			UserSelectedTemplateFolderId = -1;
			TemplatesDirectoryId = -1;
			TemplatesDirectoryIdChecked = false;
			// The trailing separator is removed here and added back as "\\" for the watchers, so
			// the stored path has no separator at its end.
			LocalFolder = CommonCmd.StripLastBackSpace(LocalFolder);
			InitFolderLocal = LocalFolder;
			MainInitFolderLocal = LocalFolder;
			try
			{
				fileSystemWatcher1.EnableRaisingEvents = false;
				fileSystemWatcher1.InternalBufferSize = 65536;
				fileSystemWatcher1.Path = InitFolderLocal + "\\";
				fileSystemWatcher1.EnableRaisingEvents = true;
				folderSystemWatcher.EnableRaisingEvents = false;
				folderSystemWatcher.Path = InitFolderLocal + "\\";
				folderSystemWatcher.EnableRaisingEvents = true;
			}
			catch (Exception)
			{
			}
			dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
			dBfields.Clear();
			System.ServiceModel.BasicHttpsBinding binding = new System.ServiceModel.BasicHttpsBinding();
			System.ServiceModel.EndpointAddress remoteAddress = new System.ServiceModel.EndpointAddress(RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Services", "ProjectService", "https://wcf.projectservice.example/BWService.svc"));
			bwws = new BwFilesCtrl.IBWService.BWServiceClient(binding, remoteAddress);
			if (bwws == null)
			{
				return;
			}
			if (bwws != null)
			{
				bwws.Endpoint.Address = remoteAddress;
				// Raises message limits to 5,000,000 bytes and sets every timeout to 30 minutes,
				// so large metadata replies and slow calls do not fail with the binding defaults.
				if (bwws.Endpoint.Binding is System.ServiceModel.BasicHttpsBinding)
				{
					System.ServiceModel.BasicHttpsBinding basicHttpsBinding = (System.ServiceModel.BasicHttpsBinding)bwws.Endpoint.Binding;
					basicHttpsBinding.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
					basicHttpsBinding.AllowCookies = true;
					int num = 5000000;
					TimeSpan timeSpan = new TimeSpan(0, 30, 0);
					basicHttpsBinding.MaxReceivedMessageSize = num;
					basicHttpsBinding.MaxBufferSize = num;
					basicHttpsBinding.ReaderQuotas.MaxArrayLength = num;
					basicHttpsBinding.CloseTimeout = timeSpan;
					basicHttpsBinding.SendTimeout = timeSpan;
					basicHttpsBinding.ReceiveTimeout = timeSpan;
					basicHttpsBinding.OpenTimeout = timeSpan;
				}
			}
			try
			{
				bwws.BW_DoStartup();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Could not connect to the service.\n" + ex.Message);
				return;
			}
			int templateId = bwws.GetProjectMetadataTemplateID(ProjectNumber, bwtoken);
			// An endpoint containing ".dk/" always uses template 1, whatever the project reports.
			if (ValneTixBLL.EndPoint.ToLower().Contains(".dk/"))
			{
				templateId = 1;
			}
			_cachedmetatemplate = bwws.GetMetadataTemplateSetting(templateId, bwtoken);
			_cachedmetatemplateArr = Newtonsoft.Json.Linq.JArray.Parse(_cachedmetatemplate);
			if (templateId != 0)
			{
				if (dBfields != null)
				{
					dBfields.Clear();
				}
				else
				{
					dBfields = new List<BwDbFields>();
				}
			}
			foreach (Newtonsoft.Json.Linq.JObject jObject in _cachedmetatemplateArr)
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>(jObject.ToObject<IDictionary<string, object>>(), StringComparer.CurrentCultureIgnoreCase);
				string fieldId = "";
				string fieldName = "";
				string fielFullName = "";
				int fieldTypeNumber = 1;
				bool isLocked = false;
				long maxLength = 0L;
				bool ShowInGrid = false;
				bool allowEditProperties = true;
				List<BwDbLookupFields> lookupFields = new List<BwDbLookupFields>();
				List<BwDbLookupFields> listItems = new List<BwDbLookupFields>();
				foreach (KeyValuePair<string, object> item in dictionary)
				{
					if (item.Value == null)
					{
						continue;
					}
					// Only the id, the long name, the short name and the type are read from string
					// values. Every other string key is skipped.
					if (item.Value.GetType() == typeof(string))
					{
						if (item.Key == "Metadatafield")
						{
							fieldId = (string)item.Value;
						}
						if (item.Key == "Desc")
						{
							fielFullName = (string)item.Value;
						}
						if (item.Key == "ShortDesc")
						{
							fieldName = (string)item.Value;
						}
						if (item.Key == "Type")
						{
							fieldTypeNumber = Convert.ToInt32(item.Value);
						}
						continue;
					}
					if (item.Value.GetType() == typeof(long) && item.Key == "MaxLength")
					{
						maxLength = (long)item.Value;
					}
					if (item.Value.GetType() == typeof(bool) && item.Key == "InGrid")
					{
						ShowInGrid = (bool)item.Value;
					}
					// Everything except a "ListItems" array ends here. An empty array adds no
					// choices.
					if (item.Value.GetType() != typeof(Newtonsoft.Json.Linq.JArray) || item.Key != "ListItems")
					{
						continue;
					}
					Newtonsoft.Json.Linq.JArray jArray = (Newtonsoft.Json.Linq.JArray)item.Value;
					int listIndex = -1;
					int count = jArray.Count;
					if (count <= 0)
					{
						continue;
					}
					string text = jArray.ToString();
					Newtonsoft.Json.Linq.JArray listArray = Newtonsoft.Json.Linq.JArray.Parse(text);
					foreach (Newtonsoft.Json.Linq.JObject listObject in listArray)
					{
						Dictionary<string, object> listDictionary = new Dictionary<string, object>(listObject.ToObject<IDictionary<string, object>>(), StringComparer.CurrentCultureIgnoreCase);
						long indexValue = -1L;
						string dataValue = "";
						foreach (KeyValuePair<string, object> listEntry in listDictionary)
						{
							if (listEntry.Value != null)
							{
								if (listEntry.Key == "IndexValue")
								{
									indexValue = Convert.ToInt64(listEntry.Value);
								}
								if (listEntry.Key == "DataValue")
								{
									dataValue = Convert.ToString(listEntry.Value);
								}
							}
						}
						// List entries with no IndexValue, or a negative one, are dropped. An
						// entry kept at position 0 with IndexValue 7 gets "0" and "7" as its first
						// two values.
						if (indexValue > -1L)
						{
							listIndex++;
							BwDbLookupFields listItem = new BwDbLookupFields(listItems.Count.ToString(), indexValue.ToString(), "String", dataValue);
							listItems.Add(listItem);
						}
					}
				}
				// The display name falls back from Desc to ShortDesc and then to the raw field id,
				// so a column never has an empty header unless all three are empty.
				if (fielFullName == "")
				{
					fielFullName = fieldName;
				}
				if (fielFullName == "")
				{
					fielFullName = fieldId;
				}
				// Mdate becomes DateTime, Version and Size become Int32, and every other field is
				// treated as String.
				string fieldType = "";
				if (fieldId != "Mdate")
				{
					fieldType = "String";
				}
				else
				{
					fieldType = "DateTime";
				}
				if (fieldId == "Version" || fieldId == "Size")
				{
					fieldType = "Int32";
				}
				// System fields are read-only in the grid and cannot have their properties edited.
				if (fieldId == "Name" || fieldId == "Version" || fieldId == "Mdate" || fieldId == "Size" || fieldId == "Type" || fieldId == "Category")
				{
					isLocked = true;
					allowEditProperties = false;
				}
				// Each choice is rebuilt under this field's id and type, so every lookup carries
				// its owning field.
				foreach (BwDbLookupFields current in listItems)
				{
					BwDbLookupFields lookupField = new BwDbLookupFields(fieldId, current.FieldId, fieldType, current.FieldValue);
					lookupFields.Add(lookupField);
				}
				// A field with a list of choices is read-only in the grid but keeps its
				// AllowEditProperties setting.
				if (lookupFields.Count > 0)
				{
					isLocked = true;
				}
				BwDbFields bwDbFields = new BwDbFields(fielFullName, fieldId, fieldType, isLocked, "AllCells", lookupFields);
				bwDbFields.ShowInGrid = ShowInGrid;
				bwDbFields.AllowEditProperties = allowEditProperties;
				dBfields.Add(bwDbFields);
			}
			// Four fixed columns go in front of the template fields: a status image, status text,
			// the row number and the file icon. AddFile depends on LocalImage coming before
			// LocalStatus, because the image step sets the status text that the text column later
			// writes.
			BwDbFields bwDbFields2 = new BwDbFields("Status", "LocalImage", "Image", DbLocked: true, "DisplayedCells", new List<BwDbLookupFields>());
			bwDbFields2.ShowInGrid = true;
			dBfields.Insert(0, bwDbFields2);
			bwDbFields2 = new BwDbFields("Status Text", "LocalStatus", "String", DbLocked: true, "DisplayedCells", new List<BwDbLookupFields>());
			bwDbFields2.ShowInGrid = true;
			dBfields.Insert(1, bwDbFields2);
			bwDbFields2 = new BwDbFields("Nr:", "DbId", "Int32", DbLocked: true, "DisplayedCells", new List<BwDbLookupFields>());
			dBfields.Insert(2, bwDbFields2);
			bwDbFields2 = new BwDbFields("Icon", "PC-FileIcon", "Image", DbLocked: true, "DisplayedCells", new List<BwDbLookupFields>());
			bwDbFields2.ShowInGrid = true;
			dBfields.Insert(3, bwDbFields2);
			CreateTable(dBfields);
			dataGridView1.AutoGenerateColumns = true;
			dataGridView1.DataSource = ds.Tables["UboundTable"];
			// Columns are looked up by field id, so every field in dBfields needs a column with
			// the same name in the bound table.
			for (int index = 0; index < dBfields.Count; index++)
			{
				dataGridView1.Columns[dBfields[index].FieldId].HeaderText = dBfields[index].FieldName;
				dataGridView1.Columns[dBfields[index].FieldId].AutoSizeMode = GetAutoSizeColumnMode(dBfields[index].DbsizeType);
				dataGridView1.Columns[dBfields[index].FieldId].ReadOnly = dBfields[index].DbLocked;
				dataGridView1.Columns[dBfields[index].FieldId].Visible = dBfields[index].ShowInGrid;
				// Compares the display name, not the field id, with "uploadedby".
				if (dBfields[index].FieldName.ToLower() == "uploadedby")
				{
					HasUploadedByColumn = true;
				}
			}
			// Hides the second and third grid columns by position. With the order inserted above,
			// these are the status text and the row number.
			dataGridView1.Columns[1].Visible = false;
			dataGridView1.Columns[2].Visible = false;
		}

		/// <summary>
		/// Matches the size mode names from the field definitions without regard to case. An
		/// unknown name gives NotSet, and a null name throws.
		/// </summary>
		private DataGridViewAutoSizeColumnMode GetAutoSizeColumnMode(string Mode)
		{
			string lowerMode = Mode.ToLower();
			if (lowerMode == "allcells")
			{
				return DataGridViewAutoSizeColumnMode.AllCells;
			}
			if (lowerMode == "allcellsexceptheader")
			{
				return DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			}
			if (lowerMode == "columnheader")
			{
				return DataGridViewAutoSizeColumnMode.ColumnHeader;
			}
			if (lowerMode == "displayedcells")
			{
				return DataGridViewAutoSizeColumnMode.DisplayedCells;
			}
			if (lowerMode == "displayedcellsexceptheader")
			{
				return DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			}
			if (lowerMode == "fill")
			{
				return DataGridViewAutoSizeColumnMode.Fill;
			}
			if (lowerMode == "none")
			{
				return DataGridViewAutoSizeColumnMode.None;
			}
			return DataGridViewAutoSizeColumnMode.NotSet;
		}

		/// <summary>
		/// Asks the service to create FolderName under ParentDirectory. A null result is treated as
		/// failure by DoCheckForNewFolders.
		/// </summary>
		private BwWrapper.dk.valnetix.ws.DirVW MakeFolder(ValneTixBLL _valnetix, string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string FolderName)
		{
			BwWrapper.dk.valnetix.ws.DirVW dirVW = new BwWrapper.dk.valnetix.ws.DirVW();
			dirVW.title = FolderName;
			dirVW.parentHierarchyNode = ParentDirectory.id;
			return _valnetix.MakeFileDirectory(ProjectNumber, dirVW);
		}

		/// <summary>
		/// Returns the first subfolder whose title matches FolderName when both are upper-cased, or
		/// null when nothing matches or the service returns no list.
		/// </summary>
		private BwWrapper.dk.valnetix.ws.DirVW DoesFolderExist(ValneTixBLL _valnetix, string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string FolderName)
		{
			BwWrapper.dk.valnetix.ws.DirVW[] subDirectories = _valnetix.GetSubDirectories(ProjectNumber, ParentDirectory.id);
			if (subDirectories == null)
			{
				return null;
			}
			foreach (BwWrapper.dk.valnetix.ws.DirVW dirVW in subDirectories)
			{
				if (dirVW.title.ToUpper() == FolderName.ToUpper())
				{
					return dirVW;
				}
			}
			return null;
		}

		/// <summary>
		/// Walks the queued folder names as a chain: each name is found or created under the folder
		/// from the previous step, starting at StartFolderToCreateOn. If names A then B are queued,
		/// B ends up inside A.
		/// </summary>
		private bool DoCheckForNewFolders(ref List<BwFileHelper> FilesToSend)
		{
			if (FoldersToMake.Count != 0)
			{
				_valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
				string errMsg = "";
				_valnetix.Login(UserName, Password, ref errMsg);
				BwWrapper.dk.valnetix.ws.DirVW dirVW = StartFolderToCreateOn;
				IDictionaryEnumerator enumerator = FoldersToMake.GetEnumerator();
				enumerator.Reset();
				while (enumerator.MoveNext())
				{
					string value = (string)enumerator.Value;
					BwWrapper.dk.valnetix.ws.DirVW dirVW2 = DoesFolderExist(_valnetix, ActivPrNode.ProjectNumber, dirVW, value);
					if (dirVW2 == null)
					{
						dirVW2 = MakeFolder(_valnetix, ActivPrNode.ProjectNumber, dirVW, value);
					}
					// If a folder can be neither found nor created, the method logs out and
					// returns false. The queue and start folder are left as they are, and the
					// files are not updated.
					if (dirVW2 == null)
					{
						_valnetix.Logout();
						return false;
					}
					dirVW = dirVW2;
				}
				// The active node moves to the deepest folder, so files without a folder are later
				// placed there.
				ActivPrNode.Id = dirVW.id;
				_valnetix.Logout();
			}
			FoldersToMake.Clear();
			StartFolderToCreateOn = null;
			// Files with no project number or a folder id of -1 take the active node's values.
			foreach (BwFileHelper item in FilesToSend)
			{
				if (item.projectnumber == "")
				{
					item.projectnumber = ActivPrNode.ProjectNumber;
				}
				if (item.folderid == -1)
				{
					item.folderid = ActivPrNode.Id;
				}
			}
			return true;
		}

		public void SendFilesToValnetix(List<BwFileHelper> FilesToSend)
		{
			CopyedFiles = FilesToSend;
			// Both credentials must be non-empty before anything is uploaded.
			if (_userName == "" | _password == "")
			{
				MessageBox.Show("You must loggin first..");
				return;
			}
			DoCheckForNewFolders(ref FilesToSend);
			GetCommonFilesSettings();
			if (FilesToSend.Count <= 0)
			{
				return;
			}
			// Listeners are told the upload has started before the progress form opens.
			UpDownArgs upDownArgs = new UpDownArgs("UploadStarted", "", UnplacedFilesAll);
			OnUpDownDone(upDownArgs);
			FrmFileUpDownBackWorker frmFileUpDownBackWorker = new FrmFileUpDownBackWorker();
			frmFileUpDownBackWorker.SetLanguage(CommonCmd.GetLanguageValue("Uploading files:", "BwFilesUpDown", "UploadFormText", UserLng), UserLng);
			frmFileUpDownBackWorker.StartPosition = FormStartPosition.CenterParent;
			frmFileUpDownBackWorker.ShowInTaskbar = true;
			frmFileUpDownBackWorker.FormBorderStyle = FormBorderStyle.Fixed3D;
			frmFileUpDownBackWorker.MaximizeBox = false;
			frmFileUpDownBackWorker.MinimizeBox = false;
			// The progress form is shown without blocking. Its options are set next and
			// Fl_Completed is hooked up before DoUploadFiles starts the transfer.
			frmFileUpDownBackWorker.Show();
			frmFileUpDownBackWorker.Refresh();
			frmFileUpDownBackWorker._Backups = Backups;
			frmFileUpDownBackWorker._KeepBWDateTime = KeepBWDateTime;
			frmFileUpDownBackWorker._CheckMD5Hash = CheckMD5Hash;
			frmFileUpDownBackWorker._CheckTime = CheckTime;
			frmFileUpDownBackWorker._LogFilename = LogFilename;
			frmFileUpDownBackWorker.Completed += Fl_Completed;
			frmFileUpDownBackWorker.DoUploadFiles(_userName, _password, ref FilesToSend);
		}

		public ProjectNodeTag GetActivProjektNode()
		{
			return ActivPrNode;
		}

		public void SetActivProjektNode(ProjectNodeTag PrNode)
		{
			ActivPrNode = PrNode;
		}

		public string GetTemplate(string XmlConfigFile, string ProjectId)
		{
			BwXMLUtil bwXMLUtil = new BwXMLUtil();
			string result = "New";
			return result;
		}

		/// <summary>
		/// Loads one remote folder into the grid. It returns without changes when the demo has
		/// expired, the licence number does not match or no node is given. Empty text arguments
		/// keep the earlier stored paths.
		/// </summary>
		public void GetFilesFromBW(string UserName, string Password, ProjectNodeTag ActivProjektNode, string NodeText, string FullNodePath, string BWfullNodePath, string UserConectedPath)
		{
			LocalUserConectedPath = null;
			if (IsExpieredOnDemo)
			{
				return;
			}
			if (LicNrToOpen != "LICENSE_KEY_PLACEHOLDER")
			{
				return;
			}
			if (ActivProjektNode == null)
			{
				return;
			}
			_userName = UserName;
			_password = Password;
			if (NodeText != "")
			{
				_nodeText = NodeText;
			}
			if (FullNodePath != "")
			{
				_fullNodePath = FullNodePath;
			}
			if (BWfullNodePath != "")
			{
				_BWfullNodePath = BWfullNodePath;
			}
			ActivPrNode = ActivProjektNode;
			BwWrapper.dk.valnetix.ws.FileVW[] files;
			// A connected path moves the local root one level up. For "C:\Work\Proj" the node path
			// becomes "Proj" and the local root becomes "C:\Work".
			if (UserConectedPath != null)
			{
				string name = new DirectoryInfo(UserConectedPath).Name;
				_fullNodePath = name;
				DirectoryInfo directoryInfo = new DirectoryInfo(UserConectedPath);
				string fullName = directoryInfo.FullName;
				string name2 = directoryInfo.Name;
				string value = fullName.Substring(0, fullName.Length - name2.Length);
				InitFolderLocal = CommonCmd.StripLastBackSpace(value);
				LocalUserConectedPath = InitFolderLocal;
			}
			else
			{
				InitFolderLocal = CommonCmd.StripLastBackSpace(MainInitFolderLocal);
			}
			try
			{
				fileSystemWatcher1.EnableRaisingEvents = false;
				fileSystemWatcher1.Path = InitFolderLocal + "\\";
				fileSystemWatcher1.EnableRaisingEvents = true;
				folderSystemWatcher.EnableRaisingEvents = false;
				folderSystemWatcher.Path = InitFolderLocal + "\\";
				folderSystemWatcher.EnableRaisingEvents = true;
			}
			catch
			{
			}
			// Starts with an empty list, so a node with id -1, or a project node, clears the grid
			// and adds no rows.
			files = new BwWrapper.dk.valnetix.ws.FileVW[0];
			if (ActivProjektNode.Id != -1)
			{
				string errMsg = "";
				string errMsg2 = "";
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				label2.Text = ".....";
				label1.Text = "Receiving data.\nPlease Wait...";
				label2.Visible = true;
				label2.Refresh();
				label1.Visible = true;
				label1.Refresh();
				ProgressDoneArgs progressDoneArgs = new ProgressDoneArgs(0, "Connecting Valnetix");
				OnProgressDone(progressDoneArgs);
				// Files are fetched only for folder nodes, inside a login and logout pair on the
				// shared service object.
				if (!ActivProjektNode.IsProject)
				{
					_valnetix.Login(UserName, Password, ref errMsg2);
					files = _valnetix.GetFilesFromDirectory(ActivProjektNode.ProjectNumber, ActivProjektNode.Id, false, ref errMsg);
					_valnetix.Logout();
				}
				label2.Visible = false;
				label1.Visible = false;
				label1.Text = "Prepairing data.\nPlease Wait...";
				System.Windows.Forms.Cursor.Current = Cursors.Default;
				progressDoneArgs = new ProgressDoneArgs(0, "Connecting Valnetix Completed");
				OnProgressDone(progressDoneArgs);
			}
			ClearTable();
			if (files != null)
			{
				fillDbGrid(files, dBfields);
			}
		}

		/// <summary>
		/// Returns the image key cached for a file extension, compared without regard to case, or
		/// "" when that extension has not been seen.
		/// </summary>
		private string GetImageInList(string Prefix)
		{
			foreach (FileTypeInfoClass gridFileType in GridFileTypes)
			{
				if (gridFileType.FilePrefix.ToLower() == Prefix.ToLower())
				{
					return gridFileType.FiletypeName;
				}
			}
			return "";
		}

		/// <summary>
		/// On the first use of an extension, its system icon is added to the image list and the key
		/// is cached. Later calls for that extension reuse the same key.
		/// </summary>
		public string GetImageFromFile(string FilPrefix, ImageList imglst)
		{
			string text = GetImageInList(FilPrefix);
			if (text == "")
			{
				text = ImagelistWrapp.AddIconOfFileExt(FilPrefix, imglst);
				GridFileTypes.Add(new FileTypeInfoClass(FilPrefix, text));
			}
			return text;
		}

		/// <summary>
		/// Inserts a field at Index, then rebuilds and rebinds the table and reapplies header,
		/// size, read-only and visibility settings for every column.
		/// </summary>
		public void AddColumn(BwDbFields Dbf, int Index)
		{
			dBfields.Insert(Index, Dbf);
			CreateTable(dBfields);
			dataGridView1.AutoGenerateColumns = true;
			dataGridView1.DataSource = ds.Tables["UboundTable"];
			int num = dBfields.Count - 1;
			for (int i = 0; i <= num; i++)
			{
				dataGridView1.Columns[dBfields[i].FieldId].HeaderText = dBfields[i].FieldName;
				dataGridView1.Columns[dBfields[i].FieldId].AutoSizeMode = GetAutoSizeColumnMode(dBfields[i].DbsizeType);
				dataGridView1.Columns[dBfields[i].FieldId].ReadOnly = dBfields[i].DbLocked;
				dataGridView1.Columns[dBfields[i].FieldId].Visible = dBfields[i].ShowInGrid;
			}
			dataGridView1.Columns[1].Visible = false;
			dataGridView1.Columns[2].Visible = false;
		}

		/// <summary>
		/// Returns -1 when a file is rejected. Otherwise it returns the table's new row count. A
		/// missing active node is built from the file's own project.
		/// </summary>
		public int AddFile(BwFileHelper File, bool ClearGrid, bool Bound)
		{
			string confirmedFolder = "";
			if (ActivPrNode == null)
			{
				ActivPrNode = new ProjectNodeTag();
				ActivPrNode.ProjectNumber = File.projectnumber;
				ActivPrNode.Name = File.projectname;
			}
			if (File.fileName == "")
			{
				return -1;
			}
			string statusText = "";
			if (File.localfilepath == "")
			{
				MessageBox.Show("No Path");
			}
			string localFileName = File.localfilepath + "\\" + File.fileName;
			FileInfo localFile = null;
			try
			{
				localFile = new FileInfo(localFileName);
			}
			catch
			{
			}
			if (localFile != null && !localFile.Exists)
			{
				localFile = null;
			}
			// A file that exists neither remotely nor locally is rejected. Every later step
			// therefore has either a remote id or an existing local file.
			if (File.fileid == -1 && localFile == null)
			{
				return -1;
			}
			// The file is recorded before filtering, so hidden files are still counted as loaded.
			LoadedFileHelper.Add(File);
			if (_showFilter && chkActiveFilter.Checked && LocalAllowedFilesFilter.Count > 0)
			{
				// In hide mode, files that match the filter are left out. Otherwise only matching
				// files are shown. Each file left out raises the hidden count shown on the filter
				// label.
				if (rdHideFiles.Checked)
				{
					if (BwSyncroniceCls.IsPatternInString(LocalAllowedFilesFilter, File.fileName, File.type))
					{
						HiddenFilesAdded++;
						return -1;
					}
				}
				else if (!BwSyncroniceCls.IsPatternInString(LocalAllowedFilesFilter, File.fileName, File.type))
				{
					HiddenFilesAdded++;
					return -1;
				}
			}
			DataRow row = ds.Tables["UboundTable"].NewRow();
			for (int index = 0; index < dBfields.Count; index++)
			{
				// Indexes the first table by the same position as dBfields, so that table's
				// columns are expected in dBfields order.
				if (ds.Tables[0].Columns[index].AutoIncrement)
				{
					continue;
				}
				BwDbFields field = dBfields[index];
				string fieldValue = GetObjectValueInternal(File, field);
				// Local-only files get their size and date from disk. A file of 2560 bytes gives
				// floor(2.5), shown as "2".
				if (File.fileid == -1)
				{
					if (field.FieldId.ToLower() == "completionrate")
					{
						fieldValue = "Not Shared";
					}
					if (localFile.Exists)
					{
						if (field.FieldId.ToLower() == "uploaded")
						{
							fieldValue = Gstr(localFile.LastWriteTime.ToString());
						}
						if (field.FieldId.ToLower() == "filesize")
						{
							double kiloBytes = Math.Floor(localFile.Length / 1024d);
							fieldValue = Math.Round(kiloBytes, 0).ToString();
						}
					}
				}
				switch (field.FieldType)
				{
				case "Image":
				case "Drawing.Image":
				case "Picture":
				case "Drawing.Picture":
				{
					string columnName = field.FieldId;
					BwDbFields typeField = new BwDbFields("Type", "Type", "String", DbLocked: true, "DisplayedCells", new List<BwDbLookupFields>());
					// The icon column looks up the file's Type value through a temporary field and
					// shows the image stored under "." plus that type.
					if (columnName == "PC-FileIcon")
					{
						string fileType = GetObjectValueInternal(File, typeField);
						GetImageFromFile(fileType, ImgLstLocal);
						row[columnName] = ImgLstLocal.Images["." + fileType];
					}
					else if (InitFolderLocal != "")
					{
						if (localFile != null && !localFile.Exists)
						{
							localFile = null;
						}
						if (localFile != null)
						{
							confirmedFolder = localFile.DirectoryName;
							string localHash = "Local";
							// The hash is computed only for a remote file whose size matches the
							// local one. Otherwise localHash stays "Local" and goes to the checks
							// below.
							if (File.fileid != -1 && localFile.Length == File.size)
							{
								BwWrapper.MD5 md5 = new BwWrapper.MD5();
								localHash = md5.MD5Hash(localFile.FullName);
							}
							if (File.MD5 == localHash)
							{
								row[columnName] = imgLstBW.Images["bim_filestatus_upyes_downyes.gif"];
								statusText = "Equal";
							}
							else if (localHash == "0xLocked")
							{
								row[columnName] = imgLstBW.Images["Applications.png"];
								statusText = "Locked";
							}
							else if (File.fileid != -1)
							{
								// Both times are cut to the whole minute before comparing. Local
								// 10:42:37 and remote 10:42:05 both become 10:42:00 and count as
								// date-equal.
								DateTime localWriteTime = localFile.LastWriteTime;
								DateTime localMinute = new DateTime(localWriteTime.Year, localWriteTime.Month, localWriteTime.Day, localWriteTime.Hour, localWriteTime.Minute, 0);
								DateTime remoteCreated = File.created.ToLocalTime();
								DateTime remoteMinute = new DateTime(remoteCreated.Year, remoteCreated.Month, remoteCreated.Day, remoteCreated.Hour, remoteCreated.Minute, 0);
								int compareResult = BwUserSynkCls.New_CompareFileDates(remoteMinute, localMinute);
								// A positive result is shown as the remote copy being newer, and a
								// negative one as the local copy being newer.
								if (compareResult > 0)
								{
									row[columnName] = imgLstBW.Images["bim_filestatus_downno_upyes.gif"];
									statusText = "Valnetix Newest";
								}
								if (compareResult == 0)
								{
									row[columnName] = imgLstBW.Images["bim_filestatus_downno_upno.gif"];
									statusText = "Date Equal";
								}
								if (compareResult < 0)
								{
									row[columnName] = imgLstBW.Images["bim_filestatus_downyes_upno.gif"];
									statusText = "Local Newest";
								}
							}
							else
							{
								row[columnName] = imgLstBW.Images["bim_filestatus_downyes.gif"];
								statusText = "Local";
							}
						}
						else
						{
							row[columnName] = imgLstBW.Images["bim_filestatus_upyes.gif"];
							statusText = "Valnetix";
							if (File.FileHasError > 0)
							{
								row[columnName] = imgLstBW.Images["exclamation_red.png"];
								statusText = "HasError#" + File.FileHasError.ToString();
							}
							// A file id of 0 shows "MISSING" and replaces any error status set
							// just before.
							if (File.fileid == 0)
							{
								row[columnName] = imgLstBW.Images["action-stop-icon.png"];
								statusText = "MISSING";
							}
						}
					}
					else
					{
						row[columnName] = imgLstBW.Images["bim_filestatus_upyes.gif"];
						statusText = "Valnetix";
					}
					break;
				}
				case "Boolean":
					row[field.FieldId] = fieldValue;
					break;
				default:
					if (field.FieldId == "DbId")
					{
						// The row number is the row count plus one before the insert, so the first
						// row gets 1.
						row[field.FieldId] = ds.Tables["UboundTable"].Rows.Count + 1;
					}
					else if (field.FieldId == "LocalStatus")
					{
						row[field.FieldId] = statusText;
					}
					else
					{
						row[field.FieldId] = fieldValue;
					}
					break;
				}
			}
			ds.Tables["UboundTable"].Rows.Add(row);
			// When a local copy was found, the file keeps its confirmed folder. The file is then
			// stored under the row number so that the row can be mapped back to it.
			BwFileHelper loadedFile = File;
			if (confirmedFolder != "")
			{
				loadedFile.localfilepath = confirmedFolder;
			}
			loadedFile.LocalfilepathConfirmed = confirmedFolder;
			BwLoadedFilesDict.Add((int)row["DbId"], loadedFile);
			lblFilterInfo.Text = lblFilterInfo.Tag.ToString() + HiddenFilesAdded.ToString();
			return ds.Tables["UboundTable"].Rows.Count;
		}

		/// <summary>
		/// Matches the abort callback used by Image.GetThumbnailImage. Returning false lets
		/// thumbnail creation continue.
		/// </summary>
		public bool ThumbnailCallback()
		{
			return false;
		}

		/// <summary>
		/// The canvas grows by borderWidth only once in each direction and the image is drawn at
		/// (borderWidth, borderWidth). A 100x50 image with width 4 gives a 104x54 bitmap with the
		/// border on the top and left edges only.
		/// </summary>
		public Image AppendBorder(Image original, Color borderColor, int borderWidth)
		{
			Size size = new Size(original.Width + borderWidth, original.Height + borderWidth);
			Bitmap bitmap = new Bitmap(size.Width, size.Height);
			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.Clear(borderColor);
			graphics.DrawImage(original, new Point(borderWidth, borderWidth));
			graphics.Dispose();
			return bitmap;
		}
	}
}
