/*
 * Static helpers for a WinForms client that handle list-view chores, localized control text and a
 * set of plain-text settings files. Most file helpers work in write/read pairs on the same path,
 * which they rebuild from the user's application-data folder, a project number and a fixed file
 * name; that path is the only state they share. The files store one record per line, and several
 * records split their fields on '|'. Writers replace the whole file, and readers return an empty
 * collection when the file does not exist. GetLocalProjectCatalog, OverrideProjectCatalog and
 * DoSaveDefaultSetting build on ReadProjectInfo and WriteProjectInfo to map project numbers to
 * local folders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Text;
using BwWrapper;
namespace Bw_Common
{
	/// <summary>
	/// Holds no fields, so every method depends only on its arguments and on the files and dialogs
	/// it touches.
	/// </summary>
	public static class CommonCmd
	{
		#region DeleteFromGrid
		/// <summary>
		/// Handles a key press on a list view: only the Delete key opens a Yes/No question, and
		/// "[?]" in QuestString becomes the selection count in angle brackets, e.g. "Remove [?]
		/// rows?" with 3 selected reads "Remove &lt;3&gt; rows?". Returns true only when the user
		/// confirms and the selected items have been removed. The sender must be a ListView, or the
		/// cast throws.
		/// </summary>
		public static bool DoDeleteFromGrid(object sender, System.Windows.Forms.KeyEventArgs e, string QuestString, string QuestMark)
		{
			System.Windows.Forms.ListView lv = (System.Windows.Forms.ListView)sender;
			if ((e.KeyCode == Keys.Delete))
			{
				// The question is still asked when nothing is selected, and it then shows "<0>".
				DialogResult dlgRes = System.Windows.Forms.MessageBox.Show(QuestString.Replace("[?]", "<" + lv.SelectedItems.Count.ToString() + ">"), QuestMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if (!(dlgRes == DialogResult.Yes))
				{
					return false;
				}
				else
				{
					// BeginUpdate and EndUpdate keep the list from redrawing after each single
					// removal.
					lv.BeginUpdate();
					foreach (ListViewItem lvi in lv.SelectedItems)
					{
						lvi.Remove();
					}
					lv.EndUpdate();
					return true;
				}
			}
			else
			{
				return false;
			}

		}
		#endregion
		/// <summary>
		/// Scans LangValues front to back and returns the Value of the first entry whose ClassName
		/// and Name both match, ignoring case under the current culture. When nothing matches, or
		/// the list is empty, DefaultValue is returned. Every element must be a BwLanguage, or the
		/// cast throws.
		/// </summary>
		public static string GetLanguageValue(string DefaultValue, string Classname, string ValueName, ArrayList LangValues)
		{

			for (int llCount = 0; (llCount <= (LangValues.Count - 1)); llCount++)
			{
				BwLanguage bwLanguage = (BwWrapper.BwLanguage)LangValues[llCount];
				
				if ((bwLanguage.ClassName.Equals(Classname, StringComparison.CurrentCultureIgnoreCase) == true))
				{
					if ((bwLanguage.Name.Equals(ValueName, StringComparison.CurrentCultureIgnoreCase) == true))
					{
						return bwLanguage.Value;
					}
				}
			}
			return DefaultValue;
		}
		/// <summary>
		/// Finds a language entry the same way GetLanguageValue does and, if the control's exact
		/// runtime type is one of those listed, sets its Text to the entry's value. Returns the
		/// matched entry whether or not the text was set, and a new empty BwLanguage when nothing
		/// matches.
		/// </summary>
		public static BwLanguage GetOrSetLanguageValue(System.Windows.Forms.Control Ctrl, string Classname, string ValueName, ArrayList LangValues)
		{

			for (int llCount = 0; (llCount <= (LangValues.Count - 1)); llCount++)
			{
				BwLanguage bwLanguage = (BwWrapper.BwLanguage)LangValues[llCount];

				if ((bwLanguage.ClassName.Equals(Classname, StringComparison.CurrentCultureIgnoreCase) == true))
				{
					if ((bwLanguage.Name.Equals(ValueName, StringComparison.CurrentCultureIgnoreCase) == true))
					{
						// The switch compares the full type name, so a subclass of a listed
						// control falls into the default case and keeps its text.
						switch (Ctrl.GetType().FullName)
						{
							case "BSE.Windows.Forms.Panel":
								// Replaces the two-character sequence backslash-n stored in the
								// language data with a real line break, so "Line1\nLine2" shows on
								// two lines.
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "BSE.Windows.Forms.XPanderPanel":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "BwIntegrator.LabelGradient":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "System.Windows.Forms.Label":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "System.Windows.Forms.CheckBox":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "Bw_Common.CommandButton":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "System.Windows.Forms.Button":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "System.Windows.Forms.TabPage":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "System.Windows.Forms.GroupBox":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "System.Windows.Forms.TextBox":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "System.Windows.Forms.LinkLabel":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							case "System.Windows.Forms.RadioButton":
								Ctrl.Text = bwLanguage.Value.Replace(@"\n", "\r\n");
								break;
							default:

								break;
						}
						
						return bwLanguage;
					}
					
						
				}
			}
			return new BwWrapper.BwLanguage();
		}
		/// <summary>
		/// Shows the folder-selection form as a modal dialog and returns the folder it ends with.
		/// CmdAction receives the index of the command that was chosen. When InfoText is empty, the
		/// form title comes from the "FormText" entry of "BwFolderSelect" in UserLng, with "Select
		/// Folder" as the fallback.
		/// </summary>
		public static string GetUserSelectionFileDialog(bool allowTempDir, int ActiveButton, ProjectNodeTag ProjektNode, string Username,string CallerType, ref int CmdAction,ArrayList UserLng,string UserLockedFolder,bool allowEditDefaultFolder,int FilesToProcess,String InfoText, String UseFolderInfoOverride)
		{
			string rc = "";
			
			FrmSyncToQuest frmComLinker = new FrmSyncToQuest();
            // The project, user and caller type are set before SetupDialog, so the setup can
            // already see them.
            frmComLinker.fht = ProjektNode;
            frmComLinker.Username=Username;
			frmComLinker.CmdWindowType = CallerType;
			frmComLinker.SetupDialog(allowTempDir, ActiveButton, UserLockedFolder, allowEditDefaultFolder, FilesToProcess);
			if (InfoText != "") 
				frmComLinker.SetLanguage(InfoText, UseFolderInfoOverride, UserLng);
			else 
				frmComLinker.SetLanguage(GetLanguageValue("Select Folder", "BwFolderSelect", "FormText", UserLng), UseFolderInfoOverride, UserLng);
			
			frmComLinker.ShowDialog();
			// The results are read after ShowDialog returns and before Dispose, while the form's
			// properties are still reachable.
			CmdAction=frmComLinker.SelectedCmdIndex;
			rc=frmComLinker.InitFolder;
			frmComLinker.Close();
			frmComLinker.Dispose();
			return rc;
		}
		// The code to copy an approved instance to one working copy.
		public static void CopyProjectNodeTag(ProjectNodeTag OldNodeTag, ref ProjectNodeTag NewNodeTag)
		{
			Type type = typeof(ProjectNodeTag);
			System.Reflection.PropertyInfo[] infos = type.GetProperties();
			
			// First, read all the value from the old node instance.
			foreach (System.Reflection.PropertyInfo pinfo in infos)
			{
				Type fieldType = pinfo.PropertyType;
				System.Reflection.PropertyInfo reader = typeof(ProjectNodeTag).GetProperty(pinfo.Name);
				object SourceValue = reader.GetValue(OldNodeTag, null);

				// Now, write this value to the new Instance of the warking copy.
				System.Reflection.PropertyInfo writer = NewNodeTag.GetType().GetProperty(pinfo.Name);
				writer.SetValue(NewNodeTag, SourceValue, null);
			}
		}
		/// <summary>
		/// Does the same property-by-property reflection copy as CopyProjectNodeTag, here for
		/// BwFileHelper, with NewBwFile already created by the caller.
		/// </summary>
		public static void CopyBwFileHelper(BwFileHelper OldBwFile, ref BwFileHelper NewBwFile)
		{
			Type type = typeof(BwFileHelper);
			System.Reflection.PropertyInfo[] infos = type.GetProperties();

			// First, read all the value from the old node instance.
			for (int i=0;i<infos.Length;i++)
			{
				System.Reflection.PropertyInfo pinfo=infos[i];
				Type fieldType = pinfo.PropertyType;
				System.Reflection.PropertyInfo reader = typeof(BwFileHelper).GetProperty(pinfo.Name);
				object SourceValue = reader.GetValue(OldBwFile, null);

				// Now, write this value to the new Instance of the working copy.
				System.Reflection.PropertyInfo writer = NewBwFile.GetType().GetProperty(pinfo.Name);
				writer.SetValue(NewBwFile, SourceValue, null);
			}
		}
		/// <summary>
		/// Does the same reflection copy for BwSyncronizeHelper, reading every public property from
		/// OldBwFile and writing it to the matching property on NewBwFile.
		/// </summary>
		public static void CopyBwSyncronizeHelper(BwSyncronizeHelper OldBwFile, ref BwSyncronizeHelper NewBwFile)
		{
			Type type = typeof(BwSyncronizeHelper);
			System.Reflection.PropertyInfo[] infos = type.GetProperties();

			// First, read all the value from the old node instance.
			for (int i=0;i<infos.Length;i++)
			{
				System.Reflection.PropertyInfo pinfo=infos[i];
				Type fieldType = pinfo.PropertyType;
				System.Reflection.PropertyInfo reader = typeof(BwSyncronizeHelper).GetProperty(pinfo.Name);
				object SourceValue = reader.GetValue(OldBwFile, null);

				// Now, write this value to the new Instance of the working copy.
				System.Reflection.PropertyInfo writer = NewBwFile.GetType().GetProperty(pinfo.Name);
				writer.SetValue(NewBwFile, SourceValue, null);
			}
		}
		/// <summary>
		/// Builds a new item that carries only the texts and tags of the old item and its subitems.
		/// </summary>
		public static ListViewItem CloneListViewItem(ListViewItem oldLv)
		{
			ListViewItem newLV = new ListViewItem(oldLv.Text);
			// Starts at 1 because the constructor has already created subitem 0 from oldLv.Text.
			for (int i=1; i<oldLv.SubItems.Count; i++)
			{
				ListViewItem.ListViewSubItem lvs= newLV.SubItems.Add(oldLv.SubItems[i].Text);
				lvs.Tag=oldLv.SubItems[i].Tag;
			}
			newLV.Tag = oldLv.Tag;
			return newLV;
		}
		/// <summary>
		/// Removes all trailing backslashes, e.g. "C:\Data\\" becomes "C:\Data". An empty string is
		/// returned unchanged before the loop, which reads the last character.
		/// </summary>
		public static string StripLastBackSpace(string FolderName)
		{
			if (FolderName == "") return FolderName;
			while (FolderName.Substring(FolderName.Length - 1) == @"\") FolderName = FolderName.Substring(0,FolderName.Length - 1);

			return FolderName;
		}
		/// <summary>
		/// Returns a negative number when LocalFile is earlier than BwTime, zero when they are
		/// equal and a positive number when it is later. DateTime.CompareTo compares ticks only, so
		/// the DateTimeKind of each value does not take part.
		/// </summary>
		public static int CompareFileDates(DateTime LocalFile, DateTime BwTime)
		{
			int diff = 0;
			try
			{
				diff= LocalFile.CompareTo(BwTime);
				
			}
			catch (System.ArgumentException e)
			{
				System.Diagnostics.Debug.WriteLine(e.InnerException);
			}
			
			return diff;
		}
		/// <summary>
		/// Puts every item of a list view on the clipboard as tab-separated text, with a header row
		/// first. Each cell is followed by a tab and each row ends with "\n"; columns "Name","Size"
		/// and one item "a.txt","3" give "Name\tSize\t\na.txt\t3\t\n".
		/// </summary>
		public static void SendListviewToClipBoard(System.Windows.Forms.ListView.ColumnHeaderCollection Columns, System.Windows.Forms.ListView.ListViewItemCollection Items)
		{
			try
			{
				string InfoToSend = "";
				// Copy the column headers.
				foreach (ColumnHeader Header in Columns) 
				{
					InfoToSend = InfoToSend + Header.Text + "\t";
				}
				InfoToSend = InfoToSend + "\n";

				// Copy the data.
				for (int ic=0; (ic<Items.Count); ic++)
				{
					for (int ib=0;ib<Columns.Count;ib++)
					{
						// This expects each item to have at least as many subitems as there are
						// columns. Any exception on the way is swallowed, and then nothing is put
						// on the clipboard.
						InfoToSend = InfoToSend + Items[ic].SubItems[ib].Text + "\t";
					}
					InfoToSend = InfoToSend + "\n";
				}
				Clipboard.Clear();
				// The true argument keeps the text on the clipboard after the application exits.
				Clipboard.SetDataObject(InfoToSend, true);
			}
			catch
			{
			}

		}
		/// <summary>
		/// Builds the same tab-separated layout as the overload above, but from the selected items
		/// only.
		/// </summary>
		public static void SendListviewToClipBoard(ListView.ColumnHeaderCollection Columns, ListView.SelectedListViewItemCollection SelectedItems)
		{
			try
			{
				string InfoToSend = "";
				// Copy the column headers.
				foreach (ColumnHeader Header in Columns) 
				{
					InfoToSend = InfoToSend + Header.Text + "\t";
				}
				InfoToSend = InfoToSend + "\n";

				// Copy the data.
				for (int ic=0; (ic<SelectedItems.Count); ic++)
				{
					for (int ib=0;ib<Columns.Count;ib++)
					{
						InfoToSend = InfoToSend + SelectedItems[ic].SubItems[ib].Text + "\t";
					}
					InfoToSend = InfoToSend + "\n";
				}
				Clipboard.Clear();
				Clipboard.SetDataObject(InfoToSend, true);
			}
			catch
			{
			}

		}
		/// <summary>
		/// A width of -2 asks the list view to size each column to its header text, and it
		/// stretches the last column to fill the remaining width. Errors are ignored.
		/// </summary>
		public static void SizeAllColumns(System.Windows.Forms.ListView lv)
		{
			try
			{
				foreach (ColumnHeader Header in lv.Columns) 
				{
					Header.Width = -2;
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Applies the -2 auto width to the last column only. With no columns the index is -1, and
		/// the exception is swallowed.
		/// </summary>
		public static void SizeLastColumn(System.Windows.Forms.ListView lv)
		{
			try
			{
				lv.Columns[lv.Columns.Count-1].Width = -2;
			}
			catch
			{
			}
		}
		/// <summary>
		/// Writes one line to a log file under the application-data folder. NewFile true replaces
		/// the file; false appends. Returns false when the folder cannot be created or the write
		/// fails, and true otherwise.
		/// </summary>
		public static bool WriteLogfile(string Info, bool NewFile)
		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\ValnetixLogfile.Txt";

			bool res = CreateCatalog(System.IO.Path.GetDirectoryName(myRegFolder));
			if (!res)
			{
				return false;
			}
			try
			{
				System.IO.StreamWriter outputFile = null;

				if (NewFile)
					outputFile = new StreamWriter(myRegFolder, false, System.Text.Encoding.Default);
				else
					outputFile = new StreamWriter(myRegFolder, true, System.Text.Encoding.Default);

				outputFile.WriteLine(Info);
				outputFile.Close();
			}
			catch (System.Exception e)
			{
				System.Diagnostics.Debug.WriteLine(e.InnerException);
				return false;
			}
			return true;           

		}
		/// <summary>
		/// Reads the waiting-zone file of one project back into a dictionary used as a set, with
		/// each file id as both key and value. Only lines of exactly two '|' fields whose first
		/// field equals ProjectId (case-sensitive) are kept. A file id that appears twice makes
		/// Dictionary.Add throw.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string,string> ReadWaitingZone(string ProjectId)
		{
			System.Collections.Generic.Dictionary<string,string> dt = new System.Collections.Generic.Dictionary<string, string>();
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup";
			string myStoringZone= myRegFolder + @"\Bw_StoringZone-" + ProjectId + @".Txt";;
			if(!System.IO.File.Exists(myStoringZone))  return dt;
			System.IO.TextReader tr = new StreamReader(myStoringZone, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{

				string r = tr.ReadLine();
				
				string[] contents = r.Split("|".ToCharArray());
				if (contents.Length == 2)
				{
					if (ProjectId == (contents[0]))
					{
						string syncFileinfo = contents[1];
						dt.Add(syncFileinfo,syncFileinfo);
					}
				}
			}
			tr.Close();
			return dt;
		}

		/// <summary>
		/// Replaces the project's waiting-zone file with one "ProjectId|FileId" line per entry, the
		/// format ReadWaitingZone expects. A file id that contains '|' yields more than two fields
		/// and is skipped when the file is read back.
		/// </summary>
		public static bool DoSaveFilesToWaitingZone(string ProjectId, ArrayList FileIds )
		{
			// Saves the selected files for an item to the waiting zone, for later processing.
			//Possible that the reg directory does not exist, if not, create the needed directories for the settings file.
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup";
			string myStorinZone= myRegFolder + @"\Bw_StoringZone-" + ProjectId + @".Txt";
			System.IO.DirectoryInfo fle = new DirectoryInfo(myRegFolder);
			if (!fle.Exists) 
			{
				try
				{
					System.IO.Directory.CreateDirectory(myRegFolder);
				}
				catch(System.Exception err)
				{
					MessageBox.Show(err.Message);
					return false;
				}
			}
			try 
			{ 
				if (System.IO.File.Exists(myStorinZone)) System.IO.File.Delete(myStorinZone);
				System.IO.StreamWriter outputFile=new StreamWriter(myStorinZone, false, System.Text.Encoding.Default); 
				// Each entry of FileIds must be a string. A failure while writing is shown in a
				// message box, and execution then reaches the return below.
				foreach (string FileId in FileIds)
				{
					outputFile.WriteLine(ProjectId + "|" + FileId.ToString());
				} 
				outputFile.Close(); 

			}
			catch(Exception exc) 
			{
				MessageBox.Show(exc.Message);
			} 

			return true;

		}
		
		//OBS OBS Master was not chosen, must write the setup file.
		public static string DoSaveDefaultSetting(ProjectNodeTag fht)
		{
			if (fht == null) return "";

			// The code to save settings. 
			//Possible that the reg directory does not exist, if not, create the needed directories for the settings file.
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			string myRegFolder= app + @"\ValnetixProjects";
			
			System.IO.DirectoryInfo fle = new DirectoryInfo(myRegFolder);
			if (!fle.Exists) 
			{
				try
				{
					System.IO.Directory.CreateDirectory(myRegFolder);
				}
				catch(System.Exception err)
				{
					MessageBox.Show(err.Message);
					return "";
				}
			}


			List<ProjectInfo> prLst = ReadProjectInfo();
			bool NewProjekt = false;
			// NewProjekt turns true when an entry with the same project number already exists.
			// Every such entry gets the new folder, and only when none matches is a new entry
			// added, with its override flag set to false.
			foreach (ProjectInfo pr in prLst)
			{
				if (pr.ProjectId == fht.ProjectNumber)
				{
					//found it. update, recording took place elsewhere.
					pr.FolderName = myRegFolder;
					NewProjekt=true;
				}
			}
			if (!NewProjekt)prLst.Add(new ProjectInfo(fht.Name,fht.ProjectNumber,myRegFolder, false));
			// The whole list is written back, so entries of other projects are kept as they were
			// read.
			WriteProjectInfo(prLst);
			return StripLastBackSpace(myRegFolder);
		}
		//Monitor File handelers.
		public static void WriteMonitorFiles(string Projectnumber, ArrayList Elements)
		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-MonitorFiles.Txt";

			bool res = CreateCatalog(System.IO.Path.GetDirectoryName(myRegFolder));
			if (!res)
			{
				MessageBox.Show("Error in Creating Directory..");
				return;
			}
			try
			{
				System.IO.StreamWriter outputFile = null;

				outputFile = new StreamWriter(myRegFolder, false, System.Text.Encoding.Default);

				for (int i =0; i< Elements.Count; i++)
				{
					outputFile.WriteLine((string)Elements[i]);
				}

				outputFile.Close();
			}
			catch (System.Exception e)
			{ 
				System.Diagnostics.Debug.WriteLine(e.InnerException);
				MessageBox.Show(e.Message);
			}

		}
		/// <summary>
		/// Returns the lines of the project's monitor-file list in file order, or an empty list
		/// when the file is missing.
		/// </summary>
		public static ArrayList ReadMonitorFiles(string Projectnumber)
		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder = app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-MonitorFiles.Txt";
			ArrayList items = new ArrayList();
			if(!System.IO.File.Exists(myRegFolder))  return items;
			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{

				string r = tr.ReadLine();
				items.Add(r);

			}
			tr.Close();
			return items;
		}
		// Filter filer til office application templates.
		public static void WriteLocateFilter(ArrayList Elements, string Projectnumber)

		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-LocateFilters.Txt";

			bool res = CreateCatalog(System.IO.Path.GetDirectoryName(myRegFolder));
			if (!res)
			{
				MessageBox.Show("Error in Creating Directory..");
				return;
			}
			try
			{
				System.IO.StreamWriter outputFile = null;

				outputFile = new StreamWriter(myRegFolder, false, System.Text.Encoding.Default);

				for (int i =0; i< Elements.Count; i++)
				{
					outputFile.WriteLine((string)Elements[i]);
				}

				outputFile.Close();
			}
			catch (System.Exception e)
			{ 
				System.Diagnostics.Debug.WriteLine(e.InnerException);
				MessageBox.Show(e.Message);
			}

		}
		/// <summary>
		/// Returns every line of the project's locate-filter file unchanged, in file order.
		/// </summary>
		public static ArrayList ReadLocateFilter(string Projectnumber)
		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder = app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-LocateFilters.Txt";
			ArrayList items = new ArrayList();
			if(!System.IO.File.Exists(myRegFolder))  return items;
			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{
				string r = tr.ReadLine();
				items.Add(r);

			}
			tr.Close();
			return items;
		}
		//Folder compare filer
		public static ArrayList ReadFolderCompareJobsNames(string Projectnumber)
		{
			SortedList myList = new SortedList();

			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-FolderCompareJobs.Txt";
			ArrayList items = new ArrayList();
			if(!System.IO.File.Exists(myRegFolder))  return items;
			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{

				string r = tr.ReadLine();
				string[]contents = r.Split("|".ToCharArray());
				string SearchId=contents[0].ToString();
				if (!myList.ContainsKey(SearchId))
				{
					myList.Add(SearchId,SearchId);
					items.Add(SearchId);
				}
			}
			tr.Close();
			return items;
		}
		/// <summary>
		/// Returns every line of the project's folder-compare job file unchanged.
		/// </summary>
		public static ArrayList ReadFolderCompareJobs(string Projectnumber)
		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder = app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-FolderCompareJobs.Txt";
			ArrayList items = new ArrayList();
			if(!System.IO.File.Exists(myRegFolder))  return items;
			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{
				string r = tr.ReadLine();
				items.Add(r);
			}
			tr.Close();
			return items;
		}
		/// <summary>
		/// Returns the full lines whose job name, wrapped as "#&lt;name&gt;", equals Jobname
		/// ignoring case. For example, the line "Nightly|C:\A|C:\B" matches Jobname
		/// "#&lt;nightly&gt;" but not "Nightly".
		/// </summary>
		public static ArrayList ReadFolderCompareJobs(string Projectnumber, string Jobname)
		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder = app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-FolderCompareJobs.Txt";
			ArrayList items = new ArrayList();
			if(!System.IO.File.Exists(myRegFolder))  return items;
			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{
				string r = tr.ReadLine();
				string[]contents = r.Split("|".ToCharArray());
				string SearchId="#<" + contents[0].ToString() + ">";
				if(SearchId.Equals(Jobname, StringComparison.CurrentCultureIgnoreCase) == true) items.Add(r);

			}
			tr.Close();
			return items;
		}
		/// <summary>
		/// Overwrites the project's folder-compare job file with one line per element. Each element
		/// must be a string.
		/// </summary>
		public static void WriteFolderCompareJobs(ArrayList Elements, string Projectnumber)


		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-FolderCompareJobs.Txt";

			bool res = CreateCatalog(System.IO.Path.GetDirectoryName(myRegFolder));
			if (!res)
			{
				MessageBox.Show("Error in Creating Directory..");
				return;
			}
			try
			{
				System.IO.StreamWriter outputFile = null;

				outputFile = new StreamWriter(myRegFolder, false, System.Text.Encoding.Default);

				for (int i =0; i< Elements.Count; i++)
				{
					outputFile.WriteLine((string)Elements[i]);
				}

				outputFile.Close();
			}
			catch (System.Exception e)
			{ 
				MessageBox.Show(e.Message);
			}

		}

		//locateFilter
		public static ArrayList ReadLocateFilterNames(string Projectnumber)
		{
			SortedList myList = new SortedList();

			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup\" + Projectnumber + @"-LocateFilters.Txt";
			ArrayList items = new ArrayList();
			if(!System.IO.File.Exists(myRegFolder))  return items;
			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{

				string r = tr.ReadLine();
				string[]contents = r.Split("|".ToCharArray());
				string SearchId=contents[0].ToString();
				if (!myList.ContainsKey(SearchId))
				{
					myList.Add(SearchId,SearchId);
					items.Add(SearchId);
				}
			}
			tr.Close();
			return items;
		}
		// Files to store local folder info for projects processed.
		public static void WriteProjectInfo(System.Collections.Generic.List<ProjectInfo> Prinfo)
		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup\ProjectInfo.Txt";

			bool res = CreateCatalog(System.IO.Path.GetDirectoryName(myRegFolder));
			if (!res)
			{
				MessageBox.Show("Error in Creating Directory..");
				return;
			}
			try
			{
				System.IO.StreamWriter outputFile = null;

				outputFile = new StreamWriter(myRegFolder, false, System.Text.Encoding.Default);
				foreach (ProjectInfo elements in Prinfo)
				{
					if (elements.FolderName != "") 
						outputFile.WriteLine(elements.ProjectName + "|" + elements.ProjectId + "|" + elements.FolderName + "|" + elements.OverrideProjectName.ToString());
				}
				outputFile.Close();
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.Message);
			}

		}
		/// <summary>
		/// Parses the project list written by WriteProjectInfo. Lines with fewer than three '|'
		/// fields are skipped, and a fourth field is parsed with Convert.ToBoolean, which accepts
		/// "True" or "False" in any case. Without a fourth field, OverrideProjectName keeps
		/// whatever value ProjectInfo starts with.
		/// </summary>
		public static System.Collections.Generic.List<ProjectInfo> ReadProjectInfo()
		{
			System.Collections.Generic.List<ProjectInfo> PrInfo = new System.Collections.Generic.List<ProjectInfo>();
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder = app + @"\Valnetix\BW_Setup\ProjectInfo.Txt";

			if(!System.IO.File.Exists(myRegFolder))  return PrInfo;
			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{
				string r = tr.ReadLine();
				string[]contents = r.Split("|".ToCharArray());
				if (contents.Length >=3) 
				{
					ProjectInfo prInfo = new ProjectInfo();
					prInfo.ProjectName = contents[0].ToString(); 
					prInfo.ProjectId = contents[1].ToString(); 
					prInfo.FolderName = contents[2].ToString();
					if (contents.Length > 3) prInfo.OverrideProjectName=Convert.ToBoolean(contents[3]);

					PrInfo.Add(prInfo);
				}
			}
			tr.Close();
			return PrInfo; 
		}
		// Files to store local filter for specific folders.
		public static void WriteSyncFilesFilter(SortedList SrtLst)
		{
			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup\SyncFilesFilter.Txt";

			bool res = CreateCatalog(System.IO.Path.GetDirectoryName(myRegFolder));
			if (!res)
			{
				MessageBox.Show("Error in Creating Directory..");
				return;
			}
			try
			{
				System.IO.StreamWriter outputFile = null;

				outputFile = new StreamWriter(myRegFolder, false, System.Text.Encoding.Default);
				System.Collections.IDictionaryEnumerator en = SrtLst.GetEnumerator();
				en.Reset();
				while (en.MoveNext())
				{
					string Element = (string) en.Key;
					outputFile.WriteLine(Element);
				}
				outputFile.Close();
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.Message);
			}

		}
		/// <summary>
		/// Writes excluded-file filters to a shared file under the common folder taken from
		/// RegistryHelper, instead of the per-user application-data folder. When that folder is "",
		/// nothing is written.
		/// </summary>
		public static void WriteSystemSyncFilesFilters(SortedList SrtLst)
		{
            string myRegFolder = RegistryHelper.GetCommonFilesFolder();

			if (myRegFolder == "") 
			{
				MessageBox.Show("Common Folder Not Set.");
				return;
			}


			myRegFolder = myRegFolder + @"\BW_Setup\SystemExcludedFilesFilter.Txt";

			bool res = CreateCatalog(System.IO.Path.GetDirectoryName(myRegFolder));
			if (!res)
			{
				MessageBox.Show("Error in Creating Directory..");
				return;
			}
			try
			{
				System.IO.StreamWriter outputFile = null;

				outputFile = new StreamWriter(myRegFolder, false, System.Text.Encoding.Default);
				System.Collections.IDictionaryEnumerator en = SrtLst.GetEnumerator();
				en.Reset();
				while (en.MoveNext())
				{
					string Element = (string) en.Key;
					outputFile.WriteLine(Element);
				}
				outputFile.Close();
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.Message);
			}

		}
		/// <summary>
		/// Loads each line of the per-user filter file as both key and value. A line that repeats
		/// makes SortedList.Add throw.
		/// </summary>
		public static SortedList ReadSyncFilesFilter()
		{
			SortedList myList = new SortedList();

			string app = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			string myRegFolder= app + @"\Valnetix\BW_Setup\SyncFilesFilter.Txt";
			if(!System.IO.File.Exists(myRegFolder))  return myList;
			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{

				string r = tr.ReadLine();
				myList.Add(r,r);
			}
			tr.Close();
			return myList;
		}

		// Files to store local filter for specific folders.
		public static SortedList ReadSystemSyncFilesFilters()
		{
			SortedList myList = new SortedList();

            string myRegFolder = RegistryHelper.GetCommonFilesFolder();

			if (myRegFolder == "") 
			{
				MessageBox.Show("Common Folder Not Set.");
				return myList;
			}
            myRegFolder = myRegFolder + @"\BW_Setup\SystemExcludedFilesFilter.Txt";
			if(!System.IO.File.Exists(myRegFolder))  return myList;


			System.IO.TextReader tr = new StreamReader(myRegFolder, System.Text.Encoding.Default);

			while(tr.Peek() > -1)
			{

				string r = tr.ReadLine();
				myList.Add(r,r);
			}
			tr.Close();
			return myList;
		}


		/// <summary>
		/// Returns whether the directory exists after an attempt to create it. Creation errors are
		/// swallowed, so false is the only sign of failure. Directory.CreateDirectory also creates
		/// any missing parent folders.
		/// </summary>
		public static bool CreateCatalog(string LocalPath)
		{
			// Create the project catalog.
			System.IO.DirectoryInfo myTestDir=new DirectoryInfo(LocalPath);
			if (!myTestDir.Exists)
			{
				try
				{
					myTestDir= Directory.CreateDirectory(LocalPath);
				}
				catch
				{
				}
			}
			return myTestDir.Exists;
		}
		/// <summary>
		/// Returns the OverrideProjectName flag of the first stored project whose id equals
		/// ProjectNode.ProjectNumber. Returns false for a null node or when no project matches.
		/// </summary>
		public static bool OverrideProjectCatalog(string InitPath, ProjectNodeTag ProjectNode, string Foldername)
		{
			if (ProjectNode == null) return false;


			List<ProjectInfo> pifo = ReadProjectInfo();
			foreach (ProjectInfo pi in pifo)
			{
				if (pi.ProjectId == ProjectNode.ProjectNumber)
				{
						return pi.OverrideProjectName;
				}
			}
			return false;

		}
		/// <summary>
		/// Matches on the project-number string directly; an empty number gives false.
		/// </summary>
		public static bool OverrideProjectCatalog(string InitPath, string ProjectNumber, string Foldername)
		{
			if (ProjectNumber == "") return false;

			List<ProjectInfo> pifo = ReadProjectInfo();
			foreach (ProjectInfo pi in pifo)
			{
				if (pi.ProjectId == ProjectNumber)
				{
					return pi.OverrideProjectName;
				}
			}
			return false;

		}
		/// <summary>
		/// Looks up the stored folder of the node's project and returns that folder joined with
		/// Foldername, creating it if needed. If several entries share the id, the last one wins,
		/// because the loop does not stop at a match. Returns "" when the project has no stored
		/// folder.
		/// </summary>
		public static string GetLocalProjectCatalog(string InitPath, ProjectNodeTag ProjectNode, string Foldername)
		{
			if (ProjectNode == null) return "";


			List<ProjectInfo> pifo = ReadProjectInfo();
			string ProjectCatalog = "";
			string FullPath;
			System.IO.DirectoryInfo myTestDir;
			foreach (ProjectInfo pi in pifo)
			{
				if (pi.ProjectId == ProjectNode.ProjectNumber)
				{
					ProjectCatalog =pi.FolderName;
				}
			}
			if (ProjectCatalog == "") return ProjectCatalog;
			// Create the project catalog.

			FullPath=ProjectCatalog + @"\" + Foldername;
			myTestDir=new DirectoryInfo(FullPath);
			// Creation errors are swallowed, so the path is returned even when the folder could
			// not be made.
			if (!myTestDir.Exists)
			{
				try
				{
					myTestDir= Directory.CreateDirectory(FullPath);
				}
				catch
				{
				}
			}
			return StripLastBackSpace(FullPath);
		}
		/// <summary>
		/// Works like the ProjectNodeTag overload but takes the project number itself; an empty
		/// number returns "".
		/// </summary>
		public static string GetLocalProjectCatalog(string InitPath, string ProjectNumber, string Foldername)
		{
			if (ProjectNumber == "") return "";


			List<ProjectInfo> pifo = ReadProjectInfo();
			string ProjectCatalog = "";
			string FullPath;
			System.IO.DirectoryInfo myTestDir;
			foreach (ProjectInfo pi in pifo)
			{
				if (pi.ProjectId == ProjectNumber)
				{
					ProjectCatalog =pi.FolderName;
				}
			}
			if (ProjectCatalog == "") return ProjectCatalog;
			// Create the project catalog.

			FullPath=ProjectCatalog + @"\" + Foldername;
			myTestDir=new DirectoryInfo(FullPath);
			if (!myTestDir.Exists)
			{
				try
				{
					myTestDir= Directory.CreateDirectory(FullPath);
				}
				catch
				{
				}
			}
			return StripLastBackSpace(FullPath);
		}
		/// <summary>
		/// Deletes only the files directly inside Folder, not its subfolders. A file that cannot be
		/// deleted is skipped, so the rest are still tried, and nothing is reported to the caller.
		/// </summary>
		public static void DeleteFilesInFolder(string Folder)
		{
			try
			{

				System.IO.DirectoryInfo myTestDir=new DirectoryInfo(Folder);
				if (myTestDir.Exists)
				{
					// Delete all local files, to make room for new files.
					FileInfo[] LocalFiles = myTestDir.GetFiles();
					foreach (FileInfo Local in LocalFiles) 
					{
						try
						{
							Local.Delete();
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
			}

		}

	}



}
