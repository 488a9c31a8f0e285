/*
 * Presents the projects a user can reach on the file-sharing web service as a WinForms tree, loads
 * each project's folder hierarchy on demand and merges in folders found in the project's local
 * catalog on disk. Login fills the root project nodes; selecting or expanding a node calls
 * CreateFileList, which asks the server for subfolders, scans the matching disk folder and colours
 * each node by whether it exists on the server, on disk, or both. Nodes carry a ProjectNodeTag
 * whose Id is the server directory id, or -1 for a folder found only on disk, and whose LocalPath,
 * when set, points the node at a folder the user dropped onto it. Context menus, drag and drop and
 * a FileSystemWatcher on the local catalog drive the share, create, rename, synchronize and
 * refresh operations. The control reports back to its host through the SelectedNode, ProgressDone,
 * NodeDropDone, EventCompleteDone and EventMenuCompleteDone events, and server work is normally
 * wrapped in Login and Logout with the stored credentials.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using BwWrapper;
using Bw_Common;

namespace BwProjectCtrl
{
	public class BwProjects : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Web-service client shared by most methods; an operation logs in with _userName and
		/// _password, makes its calls and logs out, so the calls in between run in that session.
		/// </summary>
		private ValneTixBLL _valnetix;
		/// <summary>
		/// Result dialog created anew by each synchronize run of ReportFolders; LoopNodes adds rows
		/// to it, so it has to be assigned before LoopNodes runs.
		/// </summary>
		private FrmSynchronizeResult SyncFrm;
		/// <summary>
		/// Image list of both trees; the key names registered in InitializeComponent are the
		/// strings that ImageKey and SelectedImageKey are set to throughout, and the plain indexes
		/// 1, 2, 3, 8 and 9 refer to positions in it.
		/// </summary>
		private System.Windows.Forms.ImageList imlstBW;
		/// <summary>
		/// Hidden tree; its handlers mirror those of dbTreeView1 and its context menu routes to the
		/// same click handlers.
		/// </summary>
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// The visible tree; root nodes are projects, and each node this control creates carries a
		/// ProjectNodeTag in Tag.
		/// </summary>
		private DbTreeView dbTreeView1;
		/// <summary>
		/// Wait label shown over the tree while ShareNewFolder creates folders on the server.
		/// </summary>
		private System.Windows.Forms.Label lblShareInfo;
		/// <summary>
		/// Watches the local catalog set by AddTopProject, subfolders included; its four events
		/// recolour, add or remove folder nodes.
		/// </summary>
		private System.IO.FileSystemWatcher fileSystemWatcher1;

		/// <summary>
		/// Forwards to the visible tree, so dropping files or folders is switched on or off there.
		/// </summary>
		public bool AllowDragDrop
		{
			get { return dbTreeView1.AllowDrop; }
			set { dbTreeView1.AllowDrop = value; }
		}

		/// <summary>
		/// Credentials kept for every Login this control makes and handed on to the folder forms;
		/// Login overwrites both.
		/// </summary>
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		/// <summary>
		/// When true, selecting or expanding a node loads its folders and a selection raises
		/// SelectedNode; when false nothing is loaded and only a double click raises SelectedNode.
		/// It also decides which project menu items are visible and which node DoSetupFolder
		/// targets.
		/// </summary>
		public bool ShowFolders
		{
			get { return _showFolders; }
			set { _showFolders = value; }
		}
		/// <summary>
		/// Read only in AddTopProject: when false the watcher is not pointed at the project
		/// catalog.
		/// </summary>
		public bool ReactOnSharedFolders
		{
			get { return _reactOnSharedFolders; }
			set { _reactOnSharedFolders = value; }
		}
		/// <summary>
		/// Chooses the flat layout: when true, CreateFileList replaces the tree with the top
		/// directory's subfolders as root nodes, and the refresh and watcher code walk all roots
		/// instead of the children of the first one.
		/// </summary>
		public bool OverrideProjectFolder
		{
			get { return _overrideProjectFolder; }
			set { _overrideProjectFolder = value; }
		}

		/// <summary>
		/// Filter for FillProjectList keyed by project number; while empty every project is shown,
		/// otherwise only the listed ones. Values are not read in this control.
		/// </summary>
		public Dictionary<string, string> ProjectsToUse=new Dictionary<string, string>();
		/// <summary>
		/// While set, the next AfterSelect only clears it and returns, and BeforeExpand loads
		/// nothing; both drop handlers reset it.
		/// </summary>
		private bool IsDragging = false;
		/// <summary>
		/// Login returns at once unless this holds one fixed string.
		/// </summary>
		public string LicNrToOpen = "";
		/// <summary>
		/// While true, Login returns without contacting the server.
		/// </summary>
		private bool IsExpieredOnDemo = false;
		/// <summary>
		/// Receives the text returned by Login in the folder operations; it is reset to empty
		/// before most of those calls.
		/// </summary>
		private string LoginRet = "";
        /// <summary>
        /// Language table passed to every GetLanguageValue call and to the child forms.
        /// </summary>
        public ArrayList UserLng = new ArrayList();

		/// <summary>
		/// Catalog of the project shown by AddTopProject; the watcher handlers use it as the base
		/// that node paths are appended to.
		/// </summary>
		private string _localProjectDir = "";
		/// <summary>
		/// Id of the server folder titled _Templates, recorded by CreateFileList when it hides that
		/// folder; stays -1 until such a folder has been loaded.
		/// </summary>
		public int TemplatesDirectoryId = -1;
		/// <summary>
		/// Folder and change type of the last watcher refresh; a top-level refresh with the same
		/// pair is skipped, which drops the repeated events one disk change can raise.
		/// </summary>
		private string ReasentRefreshFolder = "";
		private string ReasentRefreshStatus = "";
		private string _userName = "";
		private string _password = "";
		private bool _showFolders = true;
		private bool _reactOnSharedFolders = true;
		private bool _overrideProjectFolder = false;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Only the service client is created; nothing is loaded until Login or AddTopProject is
		/// called.
		/// </summary>
		public BwProjects()
		{
			InitializeComponent();
            _valnetix = new ValneTixBLL(ValneTixBLL.EndPoint);
		}

		/// <summary>Displays the Syncronization Setup dialog.
		/// 
		/// </summary>
		///  
		public void ShowSetup()
		{
			// Options dialog shown modally, then closed and disposed once it returns.
			FrmSyncSetup Frm=new FrmSyncSetup();
			Frm.StartPosition=FormStartPosition.CenterParent;
			Frm.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Options", "BwOptions", "FormText", UserLng), UserLng);
			Frm.ShowDialog();
			Frm.Close();
			Frm.Dispose();
		}

		/// <summary>Shares File folders with Valnetix.
		/// 
		/// </summary>
		/// 
		///  
		public void ShareFolders(bool UseTopnode)
		{
			// The target is the selection, or the first visible node when UseTopnode is set or
			// nothing is selected; without a node or a tag there is nothing to share.
			TreeNode tNode = dbTreeView1.SelectedNode;
			if(UseTopnode)tNode = dbTreeView1.TopNode;
			if(tNode == null)tNode = dbTreeView1.TopNode;
			if(tNode == null)return;
			var nodeTag = tNode.Tag as ProjectNodeTag;
			if(nodeTag == null)return;
			// Only the interactive call asks for confirmation; callers passing UseTopnode share
			// without a prompt.
			if(!UseTopnode)
			{
				string StartShareFolders = Bw_Common.CommonCmd.GetLanguageValue("Start, Sharing Folders", "BwCommon", "StartShareFolders", UserLng);
				// Turns the literal two characters backslash and n in the language text into a
				// line break for the message box.
				StartShareFolders = StartShareFolders.Replace(@"\n", "\r\n");
				string ShareFoldersMark = Bw_Common.CommonCmd.GetLanguageValue("Share Folders", "BwCommon", "ShareFoldersMark", UserLng);
				DialogResult dr = MessageBox.Show(StartShareFolders, ShareFoldersMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if(dr == DialogResult.Yes){}else return;
			}
            // The form does the folder walk and the sharing itself, from the node's tag, its
            // display path in the tree and the stored credentials.
            FrmEmumFolders frm = new FrmEmumFolders();
			frm.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Sharing Folders", "BwSearchFilesAndShareFolders", "FormTextShareFolders", UserLng), UserLng);
			frm.ActivPrNode = nodeTag;
            frm.BwPathSelected = tNode.FullPath;
            frm._password = _password;
            frm._username = _userName;
			frm.DoFolderShare();

		}

		/// <summary>Search for File folders
		/// 
		/// </summary>
		/// <param name="FilesCount">Number of files found<see cref="string">string</see>
		/// <param name="FilesSize">Number of files size in archive<see cref="string">string</see>
		/// <returns><see cref="bool">bool</see>
		/// 
		///  
		public List<BwFileHelper> SearchAllFiles(ref string FoldersCount, ref string FilesCount, ref string FilesSize, ref ArrayList EmptyBwFolders)
		{
			// Returns an empty list when no node or tag is found; otherwise the enumeration form
			// searches from the selected node, or the first visible one, and its totals are copied
			// out before it is disposed.
			List<BwFileHelper> files = new List<BwFileHelper>();

			TreeNode tNode = dbTreeView1.SelectedNode;
			if(tNode == null)tNode = dbTreeView1.TopNode;
			if(tNode == null)return files;
			ProjectNodeTag nodeTag = tNode.Tag as ProjectNodeTag;
			if(nodeTag == null)return files;
            FrmEmumFolders frm = new FrmEmumFolders();
			frm.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Searching for Files", "BwSearchFilesAndShareFolders", "FormTextSearch", UserLng), UserLng);
			frm.ActivPrNode = nodeTag;
            frm.BwPathSelected = tNode.FullPath;
            frm._password = _password;
            frm._username = _userName;
			frm.DoSearchFiles();
			// The totals arrive as strings prepared by the form; on an early return the ref
			// arguments keep whatever the caller passed in.
			FoldersCount = frm.StrTotalFolders;
			FilesCount = frm.StrTotalFiles;
			FilesSize = frm.StrTotalFileSize;
			EmptyBwFolders = frm.EmptyBwFolders;
			files = frm.AllFilesHelper;
			frm.Close();
			frm.Dispose();
			return files;
		}
		public List<BwFileHelper> SearchAllFiles(ProjectNodeTag SearchFrom, string FullPath, string SubPath, ref string FoldersCount, ref string FilesCount, ref string FilesSize, ref ArrayList EmptyBwFolders)
		{
			// Searches from a given tag and tree path instead of the selection, so the tree itself
			// is not read.
			List<BwFileHelper> files = new List<BwFileHelper>();

			ProjectNodeTag nodeTag = SearchFrom;

			// A non-empty SubPath narrows the start by one level, as only its first segment is
			// looked up. Example: FullPath Proj\Top and SubPath Docs\Old give paths[0] Docs; if
			// the server has Docs under SearchFrom's directory, FullPath becomes Proj\Top\Docs and
			// the search starts there, otherwise an empty list is returned.
			if(SubPath != "")
			{
                // A separate client with its own session, which is why the lookup below uses the
                // DoesFolderExist overload that takes a client and does no login of its own.
                ValneTixBLL mComObj = new ValneTixBLL(ValneTixBLL.EndPoint);
				string ret="";
				mComObj.Login(UserName, Password, ref ret);

                BwWrapper.dk.valnetix.ws.DirVW pd = null;
				pd = mComObj.GetDirectory(SearchFrom.ProjectNumber, SearchFrom.Id);


                string[] paths = SubPath.Split('\\');
                BwWrapper.dk.valnetix.ws.DirVW ND = DoesFolderExist(mComObj, SearchFrom.ProjectNumber, pd, paths[0]);
                if (ND == null)
                {
                    return files;
                }
                pd = ND;
                FullPath = FullPath + "\\"+pd.title;
				// SearchFrom is the same object as nodeTag, so this rewrites the caller's tag and
				// the form starts from the subfolder's id.
				SearchFrom.Id = pd.id;
                mComObj.Logout();
			}
			if(nodeTag == null)return files;

            FrmEmumFolders frm = new FrmEmumFolders();
			frm.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Searching for Files", "BwSearchFilesAndShareFolders", "FormTextSearch", UserLng), UserLng);
			frm.ActivPrNode = nodeTag;
            frm.BwPathSelected = FullPath;
            frm._password = _password;
            frm._username = _userName;
			frm.DoSearchFiles();
			FoldersCount = frm.StrTotalFolders;
			FilesCount = frm.StrTotalFiles;
			FilesSize = frm.StrTotalFileSize;
			EmptyBwFolders = frm.EmptyBwFolders;
			files = frm.AllFilesHelper;
			frm.Close();
			frm.Dispose();
			return files;
		}
		/// <summary>Show Destination Path for project
		/// 
		/// </summary>
		/// 
		///  
		public void ShowProjectLoation()
		{
			// Same project location dialog as the menu item of that name.
			DoSetupFolder();
		}

		/// <summary>Share new emty Folder with Valnetix.
		/// 
		/// </summary>
		/// 
		///  
		public void ShareNewFolder()
		{
			// Shares a folder found only on disk, together with any disk-only ancestors above it,
			// by creating them on the server from the top down.
			if(dbTreeView1.SelectedNode == null)return;
			TreeNode tNode = dbTreeView1.SelectedNode;
			if(tNode == null)return;
			var nodeTag = tNode.Tag as ProjectNodeTag;
			if(nodeTag == null)return;
			// A project node has no folder record of its own to add under, so the operation is
			// refused with a message.
			if(nodeTag.IsProject)
			{
				string s = Bw_Common.CommonCmd.GetLanguageValue("Cannot perform this operation directly on a project. \n\t Please select a file folder.", "BwCommon", "InfoNotOnAProject", UserLng);
				s = s.Replace(@"\n\t", "\n\t");
				System.Windows.Forms.MessageBox.Show(s, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
				Dictionary<string, ProjectNodeTag> DirNodes = new Dictionary<string, ProjectNodeTag>();

				// arrNodes collects the selected node and then each ancestor whose Id is -1, from
				// the leaf upwards; the walk stops at the first ancestor that exists on the
				// server, and that ancestor is the parent for the first creation.
				ArrayList arrNodes = new ArrayList();
				arrNodes.Add(tNode);
				string s = tNode.Text;
				DirNodes.Add(tNode.Text, nodeTag);

				TreeNode topNode = tNode.Parent;
				ProjectNodeTag topNodeTag = topNode.Tag as ProjectNodeTag;
				// Example: Proj > Top (Id 12) > A (-1) > B (-1, selected) gives arrNodes [B, A],
				// the text A then B on separate lines, and topNode Top with id 12.
				while(topNodeTag.Id == -1)
				{
					s = topNode.Text + "\n\t" + s;
					arrNodes.Add(topNode);
					topNode = topNode.Parent;
					topNodeTag = topNode.Tag as ProjectNodeTag;

				}
				string ShareFolders = Bw_Common.CommonCmd.GetLanguageValue("[?] New Folder(s) are ready to be Shared with valnetix. \n Share folder(s) now?", "BwProjectInfo", "ShareFolders", UserLng);
				// [?] becomes the bracketed count of folders to create, for example <2> in the
				// example above.
				ShareFolders = ShareFolders.Replace("[?]", "<" + arrNodes.Count.ToString() + ">");
				ShareFolders = ShareFolders.Replace(@"\n", "\r\n");
				string ShareFoldersMark = Bw_Common.CommonCmd.GetLanguageValue("Share Folders", "BwProjectInfo", "ShareFoldersMark", UserLng);
				DialogResult dr = MessageBox.Show(ShareFolders, ShareFoldersMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if(dr == DialogResult.Yes){}else return;
				// Reversed so parents come first, [A, B], letting each creation use the folder
				// made in the step before.
				arrNodes.Reverse();

				TreeNode tNodeTop = topNode;
				ProjectNodeTag ntagTop = tNodeTop.Tag as ProjectNodeTag;
				string topdirName = tNodeTop.Text;
				int parentId = ntagTop.Id;//bw top folder id.
				// The label is shown and the tree disabled for the whole loop; each early return
				// below re-enables them before leaving.
				lblShareInfo.Visible = true;
				lblShareInfo.Refresh();
				this.dbTreeView1.Enabled = false;
				this.dbTreeView1.Refresh();
				TreeNode lastNode = null;
				for(int loop = 0; loop < arrNodes.Count; loop++)
				{
					TreeNode lnode = (TreeNode)arrNodes[loop];
					ProjectNodeTag ln = lnode.Tag as ProjectNodeTag;
					string dirName = lnode.Text;
					// Each step reads the current parent, parentId, fresh from the server;
					// parentId then moves to the created or already existing folder, so the next
					// node in the list goes beneath it.
					LoginRet = "";
					_valnetix.Login(_userName, _password, ref LoginRet);
                    BwWrapper.dk.valnetix.ws.DirVW pd = null;
					pd = _valnetix.GetDirectory(nodeTag.ProjectNumber, parentId);
                    _valnetix.Logout();
					// If the parent can no longer be read, the whole share stops without a
					// message.
					if(pd == null)
					{
						lblShareInfo.Visible = false;
						this.dbTreeView1.Enabled = true;
						return;
					}
                    // The name check ignores case, so an existing server folder docs is reused for
                    // a disk folder Docs instead of a second one being created.
                    BwWrapper.dk.valnetix.ws.DirVW DN = DoesFolderExist(nodeTag.ProjectNumber, pd, dirName);
                    if (DN == null)
                    {
                        BwWrapper.dk.valnetix.ws.DirVW newDir = MakeFolder(nodeTag.ProjectNumber, pd, dirName);
                        if (newDir == null)
						{
							MessageBox.Show("Error in Create Folder.");
							lblShareInfo.Visible = false;
							this.dbTreeView1.Enabled = true;
							return;
						}
						// The node takes the server id, so it no longer counts as disk-only and
						// gets the shared icons.
						parentId = newDir.id;
						ln.Id = newDir.id;
						lnode.ImageKey = "bim_directory_closed_mixed.png";
						lnode.SelectedImageKey = "bim_directory_open_mixed.png";
						string FolderShared = Bw_Common.CommonCmd.GetLanguageValue("Folder is Shared.\nExists both Local and at Valnetix", "BwProjectInfo", "FolderShared", UserLng).Replace(@"\n", "\n");
						lnode.ToolTipText = FolderShared;
						// Nodes inside a folder the user assigned by drag and drop (LocalPath set)
						// use the red variants of the icons.
						if(ln.LocalPath != null)
						{
							lnode.SelectedImageKey = "directory_open_red.png";
							lnode.ImageKey = "directory_closed_Red.png";
						}
					}
					else parentId = DN.id; //use the existing folder as parent
					lastNode = lnode;
				}
				lblShareInfo.Visible = false;
				this.dbTreeView1.Enabled = true;
				// Runs the selection path, CreateFileList and then SelectedNode, for the deepest
				// node that was shared.
				if(lastNode != null)
				{
					TreeViewEventArgs mTv = new TreeViewEventArgs(lastNode);
					dbTreeView1_AfterSelect(dbTreeView1, mTv);
				}
			}
		}

		/// <summary>Make a new Folder in Valnetix
		/// 
		/// </summary>
		/// 
		///  
		public void CreateNewFolder()
		{
			// Creates a server folder under the selected folder, named in a dialog.
			if(dbTreeView1.SelectedNode == null)return;
			TreeNode tNode = dbTreeView1.SelectedNode;
			if(tNode == null)return;
			var nodeTag = tNode.Tag as ProjectNodeTag;
			if(nodeTag == null)return;
			if(nodeTag.IsProject)
			{
				string s = Bw_Common.CommonCmd.GetLanguageValue("Cannot perform this operation directly on a project. \n\t Please select a file folder.", "BwCommon", "InfoNotOnAProject", UserLng);
				s = s.Replace(@"\n\t", "\n\t");
				System.Windows.Forms.MessageBox.Show(s, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
                // Dialog captions come from the language table; three of the lookups pass an empty
                // default.
                string sCreateNewFolder = Bw_Common.CommonCmd.GetLanguageValue("Create New Folder", "BwCommon", "MenuCreateNewFolder", UserLng);
                string sInfoFolderName = Bw_Common.CommonCmd.GetLanguageValue("", "BwCommon", "InfoFolderName", UserLng);
                string sOk = Bw_Common.CommonCmd.GetLanguageValue("", "BwCommon", "btnOK", UserLng);
                string sCancel = Bw_Common.CommonCmd.GetLanguageValue("", "BwCommon", "btnCancel", UserLng);
                FrmFolderName Frm = new FrmFolderName();
				Frm.SetLanguage(sCreateNewFolder, sInfoFolderName, sOk, sCancel);
				Frm.StartPosition = FormStartPosition.CenterParent;
				Frm.ShowInTaskbar = true;
				Frm.ShowDialog();
				string dirName = Frm.FolderName;
				// An empty name ends the operation before any server call.
				if(dirName == "")return;
				LoginRet = "";
				_valnetix.Login(_userName, _password, ref LoginRet);
                BwWrapper.dk.valnetix.ws.DirVW pd = null;
				if(nodeTag.IsProject)
				{
					pd = _valnetix.GetTopDirectory(nodeTag.ProjectNumber);
					if(pd == null)
					{
						pd = _valnetix.GetTopDirFromOldDb(nodeTag.ProjectNumber);
					}
				}
				else
				{
					// The selected folder's server record is the parent of the new folder.
					pd = _valnetix.GetDirectory(nodeTag.ProjectNumber, nodeTag.Id);
				}
				_valnetix.Logout();
				// Without a parent record nothing is created and no message appears.
				if(pd == null)return;
                // A name that matches an existing child, ignoring case, is not created, and no
                // message is shown either.
                BwWrapper.dk.valnetix.ws.DirVW NROK = DoesFolderExist(nodeTag.ProjectNumber, pd, dirName);
                if (NROK == null)
                {
                    BwWrapper.dk.valnetix.ws.DirVW newDir = MakeFolder(nodeTag.ProjectNumber, pd, dirName);
                    if (newDir != null)
                    {
                        // The new node goes below the selection, keyed X plus the server id, with
                        // a placeholder child when the server reports children.
                        MakeSubNode(nodeTag, tNode, newDir);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Error in Create Folder.");
                    }
                }
			}
		}

		/// <summary>Rename a folder in Valnetix
		/// 
		/// </summary>
		/// 
		///  
		public void RenameFolder()
		{
			// Renames the selected server folder to a name typed into a dialog prefilled with the
			// current name.
			if(dbTreeView1.SelectedNode == null)return;
			TreeNode tNode = dbTreeView1.SelectedNode;
			if(tNode == null)return;
			var nodeTag = tNode.Tag as ProjectNodeTag;
			if(nodeTag == null)return;
			if(nodeTag.IsProject)
			{
				string s = Bw_Common.CommonCmd.GetLanguageValue("Cannot perform this operation directly on a project. \n\t Please select a file folder.", "BwCommon", "InfoNotOnAProject", UserLng);
				s = s.Replace(@"\n\t", "\n\t");
				System.Windows.Forms.MessageBox.Show(s, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
                string sRenameFolder = Bw_Common.CommonCmd.GetLanguageValue("Rename Folder", "BwCommon", "MenuRenameFolder", UserLng);
                string sInfoFolderName = Bw_Common.CommonCmd.GetLanguageValue("", "BwCommon", "InfoFolderName", UserLng);
                string sOk = Bw_Common.CommonCmd.GetLanguageValue("", "BwCommon", "btnOK", UserLng);
                string sCancel = Bw_Common.CommonCmd.GetLanguageValue("", "BwCommon", "btnCancel", UserLng);
                FrmFolderName Frm = new FrmFolderName();
				Frm.SetLanguage(sRenameFolder+" ["+tNode.Text+"]", sInfoFolderName, sOk, sCancel);
				Frm.StartPosition = FormStartPosition.CenterParent;
				Frm.ShowInTaskbar = true;
				Frm.DisplayOldName(tNode.Text);
				Frm.ShowDialog();
				string dirName = Frm.FolderName;

				// The unchanged-name check is case-sensitive, so renaming docs to Docs continues
				// to the server.
				if(dirName == "")return;
				if(dirName == tNode.Text)return;

				LoginRet = "";
				_valnetix.Login(_userName, _password, ref LoginRet);
                BwWrapper.dk.valnetix.ws.DirVW pd = null;
				if(nodeTag.IsProject)
				{
					pd = _valnetix.GetTopDirectory(nodeTag.ProjectNumber);
					if(pd == null)
					{
						pd = _valnetix.GetTopDirFromOldDb(nodeTag.ProjectNumber);
					}
				}
				else
				{
					// The record being renamed; its parentHierarchyNode is the folder whose
					// children are checked for a clash.
					pd = _valnetix.GetDirectory(nodeTag.ProjectNumber, nodeTag.Id);
				}
				_valnetix.Logout();
				if(pd != null)
				{
                    // A DirVW holding only the parent id is enough, since DoesFolderExist reads no
                    // other field of it.
                    BwWrapper.dk.valnetix.ws.DirVW ES = DoesFolderExist(nodeTag.ProjectNumber, new BwWrapper.dk.valnetix.ws.DirVW { id = pd.parentHierarchyNode }, dirName);
                    // The rename happens only if no sibling of the folder has the new name; the
                    // folder itself may match, so a change only in case goes ahead.
                    if (ES == null || ES.id == pd.id)
                    {
                        // A fresh session for the update; the tree text is changed after
                        // UpdateDirectory is called, whatever that call returns.
                        _valnetix.Login(_userName, _password, ref LoginRet);
                        pd.title = dirName;
                        _valnetix.UpdateDirectory(nodeTag.ProjectNumber, pd);
                        tNode.Text = dirName;
                        _valnetix.Logout();
                    }
				}
			}
		}

		/// <summary>Sync the Active folder
		/// 
		/// </summary>
		/// 
		///  
		public void SyncronizeActiveFolder()
		{
			// The synchronize mode of ReportFolders, applied to the selection.
			ReportFolders(false);
		}

		/// <summary>Locate a given ProjectNumber.
		/// 
		/// </summary>
		/// <param name="ProjectNumber">A string representing the project number<see cref="string">string</see>.
		/// 
		/// 
		/// <returns>The ProjectNodeTag of the project. Null if not found<see cref="ProjectNodeTag">ProjectNodeTag</see>
		/// 
		///  
		public ProjectNodeTag LocateProject(string ProjectNumber)
		{
			// Only root nodes are compared, the match on project number is exact, and the first
			// match wins; null when none matches.
			foreach(TreeNode tNode in dbTreeView1.Nodes)
			{
				var nodeTag = tNode.Tag as ProjectNodeTag;
				if(nodeTag.ProjectNumber == ProjectNumber)
                    return nodeTag;
			}
			return null;
		}

		/// <summary>Logs in again and reloads the project list.
		/// </summary>
		public void RefreshTree()
		{
			// Reloads the project list with the stored credentials, subject to the same early
			// returns as Login.
			Login(_userName, _password);
		}
		public void RefreshSelectedFolder()
		{
			// Recolours nodes against the disk without asking the server for folders, then replays
			// the selection so the selected node is loaded if it was not yet.
			if(dbTreeView1.SelectedNode != null)
			{
				TreeNode tNode = dbTreeView1.SelectedNode;
				var nodeTag = tNode.Tag as ProjectNodeTag;
                // Catalog of the selected node's project, used as the base of every node's disk
                // path in the walk.
                string pd = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag.ProjectNumber, "");

				SetTopNodeIcon();
				// In the flat layout all roots are folders of the project, so all are walked;
				// otherwise the children of the first visible node are.
				if(_overrideProjectFolder)RefreshStatusInAllNodes(dbTreeView1.Nodes, 1, pd);
				else RefreshStatusInAllNodes(dbTreeView1.TopNode.Nodes, 1, pd);

				TreeViewEventArgs tv = new TreeViewEventArgs(dbTreeView1.SelectedNode);
				dbTreeView1_AfterSelect(dbTreeView1, tv);

			}
		}
		/// <summary>
		/// Recolours every loaded node from the disk state; a collection whose first child has
		/// empty text holds only a placeholder for unloaded folders and is not entered.
		/// </summary>
		private void RefreshStatusInAllNodes(System.Windows.Forms.TreeNodeCollection nodesCollection, int level, string LocalProjectDir)
		{
			for(int loop = 0;loop < nodesCollection.Count;loop++)
			{
				System.Windows.Forms.TreeNode node = nodesCollection[loop];

				UpdateTreeStatusImage(node, LocalProjectDir, "", "");
				if(node.Nodes.Count > 0)
				{
					if(node.Nodes[0].Text != string.Empty)
					{
						RefreshStatusInAllNodes(node.Nodes, level = level + 1, LocalProjectDir);
					}
				}
			}
		}
		/// <summary>
		/// Variant used by the watcher: it passes the changed path and change type, so nodes can be
		/// removed or added, not only recoloured.
		/// </summary>
		private void RefreshStatusInAllNodes(System.Windows.Forms.TreeNodeCollection nodesCollection, int level, string LocalProjectDir, string Foldername, string Reason, bool IsCancelled)
		{
			if(IsCancelled)return;
			if(level == 1)
			{
				// At the top call, the same folder and change type as the previous refresh are
				// ignored. Example: two Changed events for C:\P\Proj\Docs in a row let only the
				// first through. Both sides of & are evaluated.
				if(ReasentRefreshFolder.Equals(Foldername) & ReasentRefreshStatus.Equals(Reason))return;
			}
			ReasentRefreshFolder = Foldername;
			ReasentRefreshStatus = Reason;
			for(int loop = 0;loop < nodesCollection.Count;loop++)
			{
				System.Windows.Forms.TreeNode node = nodesCollection[loop];
				// The result is true when the node was removed or a child was added or matched; it
				// goes to the recursion into this node's children, which then returns at its first
				// line, while the loop at this level carries on.
				IsCancelled = UpdateTreeStatusImage(node, LocalProjectDir, Foldername, Reason);
				if(node.Nodes.Count > 0)
				{
					if(node.Nodes[0].Text != string.Empty)
					{
						RefreshStatusInAllNodes(node.Nodes, level = level + 1, LocalProjectDir, Foldername, Reason, IsCancelled);
					}
					
				}
			}
		}

		/// <summary>
		/// Sets icon and tooltip of one folder node and, for a watcher change, removes or adds
		/// nodes; returns true only when the tree changed or a matching created child was found, so
		/// the caller can skip the subtree.
		/// </summary>
		private bool UpdateTreeStatusImage(System.Windows.Forms.TreeNode node, string LocalProjectDir, string ReasonFoldername, string Reason)
		{
			var NTag = node.Tag as ProjectNodeTag;
			// Project nodes are left unchanged and false is returned.
			if(NTag.IsProject)
			{
			}
			else
			{
				// The node's disk folder is the catalog plus its tree path, or its LocalPath when
				// the user assigned one. Example: catalog C:\P and FullPath Proj\Top\Docs give
				// C:\P\Proj\Top\Docs.
				DirectoryInfo di = new DirectoryInfo(LocalProjectDir + "\\" + node.FullPath);
				if(NTag.LocalPath != null)di = new DirectoryInfo(NTag.LocalPath);
				// A deleted folder removes its node only when the node is disk-only (Id -1); a
				// server folder keeps its node and is recoloured as online-only further down.
				if(Reason.Equals("Deleted", StringComparison.CurrentCultureIgnoreCase))
				{
					if(di.FullName.Equals(ReasonFoldername, StringComparison.CurrentCultureIgnoreCase))
					{
						if(NTag.Id == -1)
						{
							node.Remove();
							return true;
						}
					}
				}
				// A created folder is handled at the node that is its parent on disk.
				if(Reason.Equals("Created", StringComparison.CurrentCultureIgnoreCase))
				{
					string nodeFName = di.FullName;
					// Gives the parent of the created path. Example: "C:\P\Docs\New" gives
					// "C:\P\Docs".
					string rFName = Path.GetDirectoryName(ReasonFoldername);
					if(nodeFName.Equals(rFName, StringComparison.CurrentCultureIgnoreCase))
					{
						if(node.Nodes.Count == 0)
						{
						}
						if(node.Nodes.Count > 0)
						{
							// With only a placeholder the node's folders are not loaded yet, so
							// nothing is added now; the new folder appears when the node is
							// loaded.
							if(node.Nodes[0].Text == string.Empty)
							{
							}
							else
							{
								// Looks for a child already named like the created folder,
								// ignoring case; a match gets the shared icons.
								bool Found = false;
                                DirectoryInfo dinfo = new DirectoryInfo(ReasonFoldername);
								for(int looper = 0;looper < node.Nodes.Count;looper++)
								{
									TreeNode node2 = node.Nodes[looper];
									if(node2.Text.Equals(dinfo.Name, StringComparison.CurrentCultureIgnoreCase))
									{
										node2.ImageKey = "bim_directory_closed_mixed.png";
										node2.SelectedImageKey = "bim_directory_open_mixed.png";
										string FolderShared = Bw_Common.CommonCmd.GetLanguageValue("Folder is Shared.\nExists both Local and at Valnetix", "BwProjectInfo", "FolderShared", UserLng).Replace(@"\n", "\n");
										node2.ToolTipText = FolderShared;
										if(NTag.LocalPath != null)
										{
											node2.SelectedImageKey = "directory_open_red.png";
											node2.ImageKey = "directory_closed_Red.png";
										}
										Found = true;
										// A matched child without children ends the walk at once;
										// a matched child with children lets the loop go on.
										if(node2.Nodes.Count == 0)return true;
									}
								}
								// No match: a disk-only node is added with the blue images 8 and 9
								// and the local tooltip, and true stops the walk below.
								if(Found == false)
								{
                                    TreeNode nNode = MakeSubNode(NTag, node, dinfo);
									nNode.ImageIndex = 8;
									nNode.SelectedImageIndex = 9;
									if(NTag.LocalPath != null)
									{
										nNode.SelectedImageKey = "directory_open_b - red.png";
										nNode.ImageKey = "directory_closed_b - red.png";
									}
									string FolderLocal = Bw_Common.CommonCmd.GetLanguageValue("Folder is Local.\nYou may Share it with Valnetix", "BwProjectInfo", "FolderLocal", UserLng).Replace(@"\n", "\n");
									nNode.ToolTipText = FolderLocal;
									return true;
								}
							}
						}
						else
						{
                            // A node with no children at all gets the created folder as its first
                            // child.
                            DirectoryInfo dinfo = new DirectoryInfo(ReasonFoldername);
							TreeNode nNode = MakeSubNode(NTag, node, dinfo);
							nNode.ImageIndex = 8;
							nNode.SelectedImageIndex = 9;
							if(NTag.LocalPath != null)
							{
								nNode.SelectedImageKey = "directory_open_b - red.png";
								nNode.ImageKey = "directory_closed_b - red.png";
							}
							string FolderLocal = Bw_Common.CommonCmd.GetLanguageValue("Folder is Local.\nYou may Share it with Valnetix", "BwProjectInfo", "FolderLocal", UserLng).Replace(@"\n", "\n");
							nNode.ToolTipText = FolderLocal;
							return true;
						}
					}
				}
				// Status of the node itself: on disk with Id -1 it is disk-only, on disk with a
				// server id it is shared, and missing on disk it is shown as online-only.
				if(di.Exists)
				{
					if(NTag.Id == -1)
					{
						node.ImageIndex = 8;
						node.SelectedImageIndex = 9;
						if(NTag.LocalPath != null)
						{
							node.SelectedImageKey = "directory_open_b - red.png";
							node.ImageKey = "directory_closed_b - red.png";
						}
						string FolderLocal = Bw_Common.CommonCmd.GetLanguageValue("Folder is Local.\nYou may Share it with Valnetix", "BwProjectInfo", "FolderLocal", UserLng).Replace(@"\n", "\n");
						node.ToolTipText = FolderLocal;
					}
					else
					{
						node.ImageKey = "bim_directory_closed_mixed.png";
						node.SelectedImageKey = "bim_directory_open_mixed.png";
						string FolderShared = Bw_Common.CommonCmd.GetLanguageValue("Folder is Shared.\nExists both Local and at Valnetix", "BwProjectInfo", "FolderShared", UserLng).Replace(@"\n", "\n");
						node.ToolTipText = FolderShared;
						if(NTag.LocalPath != null)
						{
							node.SelectedImageKey = "directory_open_red.png";
							node.ImageKey = "directory_closed_Red.png";
						}
					}
				}
				else
				{
					node.ImageKey = "bim_directory_closed_y.png";
					node.SelectedImageKey = "bim_directory_open_y.png";
					string FolderOnValnetix = Bw_Common.CommonCmd.GetLanguageValue("Folder is on Valnetix", "BwProjectInfo", "FolderOnValnetix", UserLng).Replace(@"\n", "\n");
					node.ToolTipText = FolderOnValnetix;
				}
			}
			return false;
		}

		/// <summary>Refreshes the selected folder under refresh tree button
		/// 
		/// </summary>
		/// 
		///  
		public void RefreshAndRecreateSelectedFolderAndSubs()
		{
			// Drops the loaded children and the resolved flag, so replaying AfterSelect makes
			// CreateFileList fetch this node's folders from the server again; the walk in between
			// recolours the other loaded nodes.
			if(dbTreeView1.SelectedNode != null)
			{
				TreeNode tNode = dbTreeView1.SelectedNode;
				var nodeTag = tNode.Tag as ProjectNodeTag;
				nodeTag.IsResolved = false;
				tNode.Nodes.Clear();				
                string pd = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag.ProjectNumber, "");
                SetTopNodeIcon();
				if(_overrideProjectFolder)RefreshStatusInAllNodes(dbTreeView1.Nodes, 1, pd);
				else RefreshStatusInAllNodes(dbTreeView1.TopNode.Nodes, 1, pd);

				TreeViewEventArgs tv = new TreeViewEventArgs(dbTreeView1.SelectedNode);
				dbTreeView1_AfterSelect(dbTreeView1, tv);
			}
		}

		/// <summary>Gets the currently selected node.
		/// 
		/// </summary>
		/// 
		/// <returns>TreeNode. Null if none found<see cref="TreeNode">TreeNode</see>
		/// 
		///  
		public TreeNode GetSelectedNode()
		{
			return dbTreeView1.SelectedNode;
		}

		/// <summary>SelectedNode event<see cref="SelectedNodeArgs">SelectedNodeArgs</see>
		public delegate void SelectedNodeEventHandler(object sender, SelectedNodeArgs e);

		/// <summary>
		/// The SelectedNode event that is raised when a node is selected.
		/// <br />
		/// A given TreeNode and ProjectNodeTag are delivered with the event
		/// </summary>
		public event SelectedNodeEventHandler SelectedNode;
		/// <summary>
		/// Raised after a selection when ShowFolders is set, on a double click when it is not, and
		/// after a drop or a release changes a node's local folder.
		/// </summary>
		protected virtual void OnSelectedNode(SelectedNodeArgs e)
		{
			if(SelectedNode != null)SelectedNode(this, e);
		}
		/// <summary>
		/// Class containning TreeNode, and ProjectNodeTag
		/// </summary>
		public class SelectedNodeArgs:EventArgs
		{
			/// <summary>Readonly holding ProjectNodeTag<see cref="ProjectNodeTag">ProjectNodeTag</see>
			public readonly ProjectNodeTag snodeTag;
			/// <summary>Readonly holding TreeNode<see cref="TreeNode">TreeNode</see>
			public readonly TreeNode snode;
			/// <summary>Constructor for the event class<see cref="SelectedNodeArgs">SelectedNodeArgs</see>
			/// <param name="Node">Defines a node in a System.Windows.Forms.TreeView<see cref="TreeNode">TreeNode</see>.
			/// <param name="nodeTag">Treenode tag<see cref="ProjectNodeTag">ProjectNodeTag</see>
			public SelectedNodeArgs(TreeNode Node, ProjectNodeTag nodeTag)
			{
				snode = Node;
				snodeTag = nodeTag;
			}
		}

		/// <summary>ProgressDone event<see cref="ProgressDoneArgs">ProgressDoneArgs</see>
		public delegate void ProgressDoneEventHandler(object sender, ProgressDoneArgs e);
		/// <summary>
		/// The ProgressDone event that is raised while projects and folders are loaded.<br />
		/// A percent and a status are delivered with the event
		/// </summary>
		public event ProgressDoneEventHandler ProgressDone;
		/// <summary>
		/// FillProjectList and CreateFileList raise it with a running percent and finish with 0 and
		/// Done.
		/// </summary>
		protected virtual void OnProgressDone(ProgressDoneArgs e)
		{
			if(ProgressDone != null)ProgressDone(this, e);
		}
		/// <summary>
		/// Class containning percent status on a coutinues progress<see cref="ProgressDoneArgs">ProgressDoneArgs</see>
		public class ProgressDoneArgs:EventArgs
		{
			/// <summary>Readonly holding percent <see cref="int">int</see>
			public readonly int percent;
			/// <summary>Readonly holding status<see cref="string">string</see>
			public readonly string status;
			/// <summary>Constructor for the event class<see cref="ProgressDoneArgs">ProgressDoneArgs</see>
			/// <param name="Percent">A given percent of a progress<see cref="int">int</see>.
			/// <param name="Status">A statustext <see cref="string">string</see>.
			public ProgressDoneArgs(int Percent, string Status)
			{
				percent = Percent;
				status = Status;
			}
		}

		/// <summary>NodeDrop event<see cref="NodeDropArgs">NodeDropArgs</see>
		public delegate void NodeDropEventHandler(object sender, NodeDropArgs e);
		/// <summary>
		/// The NodeDrop event that is raised when files are dragged and dropped on a node<br />
		/// </summary>
		public event NodeDropEventHandler NodeDropDone;
		/// <summary>
		/// Raised when files are dropped on a server folder and the drop filter returned at least
		/// one file.
		/// </summary>
		protected virtual void OnNodeDropDone(NodeDropArgs e)
		{
			if(NodeDropDone != null)NodeDropDone(this, e);
		}
		/// <summary>
		/// Class containning FileHelper, and ProjectNodeTag<see cref="NodeDropArgs">NodeDropArgs</see>
		public class NodeDropArgs:EventArgs
		{
			/// <summary>Readonly holding ProjectNodeTag<see cref="ProjectNodeTag">ProjectNodeTag</see>
			public readonly ProjectNodeTag nodeTag;
			/// <summary>Readonly holding an <see cref="List{BwFileHelper}">List{BwFileHelper}</see> - of file to be upladed
			/// Use This FileHelper like this:
			/// <code>
			/// foreach(BwFileHelper r in rlist)
			///	{
			///     System.Diagnostics.Debug.WriteLine(r.fileName);
			/// }
			/// </code>
			/// </summary>
			public readonly List<BwFileHelper> droppedFiles;

			/// <summary>Constructor for the event class<see cref="NodeDropArgs">NodeDropArgs</see>
			/// <param name="nodeTag">Treenode tag<see cref="ProjectNodeTag">ProjectNodeTag</see>
			/// <param name="DroppedFiles">List of files to be uploaded.<see cref="List{BwFileHelper}">List{BwFileHelper}</see>.
			public NodeDropArgs(ProjectNodeTag nodeTag, List<BwFileHelper> DroppedFiles)
			{
				this.nodeTag = nodeTag;
				droppedFiles = DroppedFiles;
			}
		}

		/// <summary>EventComplete event<see cref="EventCompleteEventHandler">EventCompleteEventHandler</see>
		public delegate void EventCompleteEventHandler(object sender, EventCompleteArgs e);
		/// <summary>
		/// The EventComplete event, raised when an action like a local copy or a synchronization is complete<br />
		/// </summary>
		public event EventCompleteEventHandler EventCompleteDone;
		/// <summary>
		/// Raised by SendSyncDownDone with Syncronize and Projects, and after a local copy with
		/// CopyLocal and Completed.
		/// </summary>
		protected virtual void OnEventCompleteDone(EventCompleteArgs e)
		{
			if(EventCompleteDone != null)EventCompleteDone(this, e);
		}
		/// <summary>
		/// Class containning event reason and status<see cref="EventCompleteArgs">EventCompleteArgs</see>
		public class EventCompleteArgs:EventArgs
		{
			/// <summary>Readonly holding reason, kind of action<see cref="string">string</see>
			public readonly string reason;
			/// <summary>Readonly holding event status result<see cref="string">string</see>
            public readonly string status;
            /// <summary>
            /// List handed to the constructor; both raisers in this control pass an empty one.
            /// </summary>
            public readonly ArrayList files;
            ///<summary>Initializes an instance of EventCompleteArgs</summary>
            ///<param name="Reason">The reason<see cref="string">string</see></param> 
            ///<param name="Status">The status<see cref="string">string</see></param>
            ///<param name="files">An ArrayList containing all files to by upladed.<see cref="ArrayList">ArrayList</see></param>
            public EventCompleteArgs(string Reason, string Status, ArrayList files)
			{
				reason = Reason;
				status = Status;
                this.files = files;
			}
		}


		/// <summary>EventMenuCompleteArgsHandler event<see cref="EventMenuCompleteArgsHandler">EventMenuCompleteArgsHandler</see>
		public delegate void EventMenuCompleteArgsHandler(object sender, MenuCompleteArgs e);
		/// <summary>
		/// The EventMenuComplete event, raised when a menu action is complete<br />
		/// </summary>
		public event EventMenuCompleteArgsHandler EventMenuCompleteDone;
		/// <summary>
		/// Raised at the end of both menu click handlers with the item's index and text, after the
		/// item's own action has run, for every index including those without an action here.
		/// </summary>
		protected virtual void OnEventMenuCompleteDone(MenuCompleteArgs e)
		{
			if(EventMenuCompleteDone != null)EventMenuCompleteDone(this, e);
		}
		/// <summary>
		/// Class containning menu index and menu text<see cref="MenuCompleteArgs">MenuCompleteArgs</see>
		public class MenuCompleteArgs:EventArgs
		{
			/// <summary>Readonly holding menu selected index
			/// <see cref="int">int</see>
			public readonly int index;
			/// <summary>Readonly holding menu selected text
			/// <see cref="string">string</see>
			public readonly string menuText;
			///<summary>Initializes an instance of MenuCompleteArgs</summary>
			///<param name="Index">The Index<see cref="int">int</see></param> 
			///<param name="MenuText">The Menu text<see cref="string">string</see></param>
			public MenuCompleteArgs(int Index, string MenuText)
			{
				index = Index;
				menuText = MenuText;
			}
		}

		/// <summary>
		/// Login will call GetProjects and fill the list.
		/// </summary>
		public void Login(string username, string password)
		{
			// Nothing happens unless LicNrToOpen holds the expected string and the demo flag is
			// clear, and no message is shown in either case.
			if(LicNrToOpen != "LICENSE-CODE-PLACEHOLDER")return;
			if(IsExpieredOnDemo)return;
			// The credentials are stored before the server answers, so later operations use them
			// even if this login fails.
			_userName = username;
			_password = password;
			string log = "";
			_valnetix.Login(username, password, ref log);
			// The project list is fetched in one session; a null result leaves the tree as it was
			// and shows a message.
			BwWrapper.dk.valnetix.ws.ProjectVW[] projects = _valnetix.GetProjects();
			_valnetix.Logout();
			if(projects == null)
			{
				MessageBox.Show("None Valid Projects or Server Error.");
			}
			else
			{
				// The tree is cleared and refilled, then sorted by node text.
				FillProjectList(projects);

				dbTreeView1.Sort();
				projects = null;
			}
		}
		/// <summary>Sets the TopNode status icon.
		/// </summary>
		/// 
		///  
		public void SetTopNodeIcon()
		{
			// Recolours the first visible node when it is a project; other nodes are left as they
			// are.
			CheckNodeIcon(dbTreeView1.TopNode);
		}
		/// <summary>Send SyncDown event
		/// 
		///  
		public void SendSyncDownDone()
		{
			// Tells the host a synchronization finished; the file list passed is empty.
			BwProjects.EventCompleteArgs tv = new BwProjects.EventCompleteArgs("Syncronize", "Projects", new ArrayList());
			OnEventCompleteDone(tv);
		}

		/// <summary>
		/// Recolours an existing project node from its local catalog: image 1 when no catalog is
		/// set, green when catalog\name exists, red otherwise. Unlike SetNodeIcon it does not
		/// consult OverrideProjectCatalog.
		/// </summary>
		private void CheckNodeIcon(TreeNode node)
		{
			if(node == null)return;
			if(node.Tag == null)return;
			var nodeTag = node.Tag as ProjectNodeTag;
			if(!nodeTag.IsProject)return;
            string theProjCatalog = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag, "");
			if(theProjCatalog == "")
			{
				node.ImageIndex = 1;
				node.SelectedImageIndex = 1;
			}
			else
			{
				//Check if Project catalog to download is there.
				if(Directory.Exists(theProjCatalog + "\\" + nodeTag.Name))
				{
					node.ImageKey = "bim_project_yellow_green.gif";
					node.SelectedImageKey = "bim_project_yellow_green.gif";
				}
				else
				{
					node.ImageKey = "bim_project_yellow_red.gif";
					node.SelectedImageKey = "bim_project_yellow_red.gif";
				}
			}
		}

		/// <summary>
		/// Adds a root node for the project in node's tag and hands the added node back through the
		/// ref parameter; the TreeNode passed in is not added itself, which is why callers set Tag
		/// again on the result.
		/// </summary>
		private void SetNodeIcon(ref TreeNode node)
		{
			var nodeTag = node.Tag as ProjectNodeTag;
            string theProjCatalog = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag, "");
			// With override the catalog itself is the project folder, otherwise the folder is
			// catalog\name. Example: catalog D:\Work and name Bridge check D:\Work with override
			// and D:\Work\Bridge without. The node key is the project id.
			bool OverRide = Bw_Common.CommonCmd.OverrideProjectCatalog("ValnetixProjects", nodeTag, "");

			if(theProjCatalog == "")
				//No Project catalogue found
				node = dbTreeView1.Nodes.Add(nodeTag.Id.ToString(), nodeTag.Name, 1, 1);
			else
			{
				//Check if Project catalog to download is there.
				if(OverRide == true)
				{
					if(Directory.Exists(theProjCatalog))
						node = dbTreeView1.Nodes.Add(nodeTag.Id.ToString(), nodeTag.Name, "bim_project_yellow_green.gif", "bim_project_yellow_green.gif");
					else
						node = dbTreeView1.Nodes.Add(nodeTag.Id.ToString(), nodeTag.Name, "bim_project_yellow_red.gif", "bim_project_yellow_red.gif");
				}
				else
				{
					if(Directory.Exists(theProjCatalog + "\\" + nodeTag.Name))
						node = dbTreeView1.Nodes.Add(nodeTag.Id.ToString(), nodeTag.Name, "bim_project_yellow_green.gif", "bim_project_yellow_green.gif");
					else
						node = dbTreeView1.Nodes.Add(nodeTag.Id.ToString(), nodeTag.Name, "bim_project_yellow_red.gif", "bim_project_yellow_red.gif");
				}
			}
		}
		/// <summary>
		/// Shows a single project instead of the whole list, points the watcher at its catalog and
		/// opens its top directory.
		/// </summary>
		public void AddTopProject(ProjectNodeTag nodeTag)
		{
			dbTreeView1.BeginUpdate();
			// Earlier nodes are cleared, so the new project is the only root.
			dbTreeView1.Nodes.Clear();
			TreeNode NextNode = new TreeNode();
			NextNode.Tag = nodeTag;
			SetNodeIcon(ref NextNode);
			
			NextNode.Tag = nodeTag;

			dbTreeView1.EndUpdate();

            // Kept so the watcher handlers can build node paths from it.
            string pd = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag.ProjectNumber, "");
			_localProjectDir = pd;
			if(ReactOnSharedFolders)
			{
				try
				{
					fileSystemWatcher1.EnableRaisingEvents = false;
					// Setting Path to a missing directory throws. Raising is turned off first, so
					// a failure leaves the watcher stopped. The path has no trailing "\\",
					// which Mono on Linux would take as part of the folder name.
					fileSystemWatcher1.Path = pd;
					fileSystemWatcher1.EnableRaisingEvents = true;
				}
				catch(Exception)
				{
				}
			}
			// The project root is opened by calling the AfterSelect handler directly, which loads
			// the top directory node; any failure is swallowed.
			try
			{
				TreeViewEventArgs tea = new TreeViewEventArgs(dbTreeView1.Nodes[dbTreeView1.Nodes.Count - 1], TreeViewAction.Unknown);
				dbTreeView1_AfterSelect(dbTreeView1, tea);
				dbTreeView1.Nodes[dbTreeView1.Nodes.Count - 1].Expand();
				dbTreeView1.SelectedNode = dbTreeView1.Nodes[dbTreeView1.Nodes.Count - 1];
				// The top directory is then opened the same way and given its status icon; a
				// project without a top directory node leaves FirstNode null and the inner catch
				// ends this step.
				try
				{
					tea = new TreeViewEventArgs(dbTreeView1.Nodes[dbTreeView1.Nodes.Count - 1].FirstNode, TreeViewAction.Unknown);
					dbTreeView1_AfterSelect(dbTreeView1, tea);
					dbTreeView1.Nodes[dbTreeView1.Nodes.Count - 1].FirstNode.Expand();
					dbTreeView1.SelectedNode = dbTreeView1.Nodes[dbTreeView1.Nodes.Count - 1].FirstNode;
					UpdateTreeStatusImage(dbTreeView1.SelectedNode, pd, "", "");

				}
				catch
				{
				}


			}
			catch
			{
			}

		}
		/// <summary>
		/// Rebuilds the root list from the server's projects, one node per project that passes the
		/// ProjectsToUse filter, reporting progress as it goes.
		/// </summary>
		private void FillProjectList(BwWrapper.dk.valnetix.ws.ProjectVW[] projects)
		{
			dbTreeView1.BeginUpdate();
			dbTreeView1.Nodes.Clear();
            int nUboundV = projects.Count();
			int found = 0;

			foreach(BwWrapper.dk.valnetix.ws.ProjectVW pd in projects)
			{
				found++;
				// The percent counts every project, filtered or not. Example: 4 projects give 25,
				// 50, 75 and 100. An empty array skips the loop, so the division never runs.
				double Percent = ((double)100 / nUboundV) * found;
				ProgressDoneArgs e = new ProgressDoneArgs((int)Percent, "Running");
				OnProgressDone(e); //Notifying the parent caller factory.

				if(ProjectsToUse.Count > 0)
				{
					if(!ProjectsToUse.ContainsKey(pd.projectNumber))
					{
						continue;
					}
				}

				// Root tags are marked IsProject and keep the server id, name, number and metadata
				// template of the project.
				ProjectNodeTag ProjNoTag = new ProjectNodeTag();
				ProjNoTag.Id = pd.id;
				ProjNoTag.Name = pd.name;
				ProjNoTag.ProjectNumber = pd.projectNumber;
				ProjNoTag.MetadataTemplate_ID = pd.metadataTemplateID;

				ProjNoTag.Level = 1;
				ProjNoTag.IsProject = true;

				TreeNode NextNode = new TreeNode();
				NextNode.Tag = ProjNoTag;
				SetNodeIcon(ref NextNode);
				NextNode.Tag = ProjNoTag;

			}
			dbTreeView1.EndUpdate();
			ProgressDoneArgs e2 = new ProgressDoneArgs(0, "Done");
			OnProgressDone(e2); //Notifying the parent caller factory.
		}
		/// <summary>
		/// Lazy loader behind selection and expansion. A project node without children gets its top
		/// directory node; a folder node not yet resolved gets its server subfolders and then the
		/// folders found only on disk.
		/// </summary>
		private void CreateFileList(TreeNode node, bool GetFiles)
		{
			var nodeTag = node.Tag as ProjectNodeTag;
			bool Test11 = nodeTag != null;
			bool IsProject = nodeTag.IsProject;
			bool HasNodes = node.GetNodeCount(false) > 0;
			string Test21 = Test11.ToString();
			if(IsProject)
			{
				// A project that already has its top directory node is not fetched again.
				if(HasNodes)
				{
					return;
				}
				string log="";
				_valnetix.Login(_userName, _password, ref log);

                // Any exception while building the top directory node is swallowed; the project
                // then shows no folder.
                try
                {
                    TreeNode NextNode = MakeMainNode(nodeTag, node);
                }
                catch { }

				_valnetix.Logout();
			}
			else
			{
				// A folder loads once; RefreshAndRecreateSelectedFolderAndSubs clears the flag to
				// force a reload.
				if(nodeTag.IsResolved)
				{
					return;
				}
                string pd = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag.ProjectNumber, "");
                // Disk folder for this node: catalog plus tree path, replaced by LocalPath when
                // the user assigned one.
                DirectoryInfo dinfo = new DirectoryInfo(pd+"\\"+node.FullPath);

				if(nodeTag.LocalPath != null)dinfo = new DirectoryInfo(nodeTag.LocalPath);

                // Titles of the server subfolders, so the disk scan below skips them. The
                // dictionary compares exactly, so a disk folder docs beside a server folder Docs
                // is listed twice.
                Dictionary<string, string> WBComputerFolders = new Dictionary<string, string>();
				string log="";
				_valnetix.Login(_userName, _password, ref log);
				try
				{
                    BwWrapper.dk.valnetix.ws.DirVW[] CurDirs = _valnetix.GetSubDirectories(nodeTag.ProjectNumber, nodeTag.Id);
					// Marked resolved as soon as the list arrives, so an exception further down
					// still leaves the node resolved.
					nodeTag.IsResolved = true;
					node.Tag = nodeTag;
					bool resend = false;
                    // Flat layout: when the node's parent is a project root (its path has no
                    // backslash), the whole tree is cleared, the server subfolders become root
                    // nodes through MakeMainNode2 and the catalog itself is the disk folder.
                    if (_overrideProjectFolder)
                    {
                        if (node.Parent != null)
                        {
                            var ntag1 = node.Parent.Tag as ProjectNodeTag;
                            if (ntag1.IsProject)
                            {
                                if (!node.Parent.FullPath.Contains(@"\"))
                                {
                                    var tview = node.TreeView;
                                    tview.Nodes.Clear();
                                    node = null;
                                    resend = true;
                                    dinfo = new DirectoryInfo(pd);
                                }
                            }
                        }
                    }
					// The _Templates folder is counted in nUbound but not in found. Example: 5
					// folders with one _Templates give 20, 40, 60 and 80.
					int nUbound = CurDirs.Count();
					int found = 0;
					foreach(BwWrapper.dk.valnetix.ws.DirVW d in CurDirs)
					{

                        // The _Templates folder is kept out of the tree and only its id is
                        // recorded.
                        if (d.title.Equals("_Templates", StringComparison.CurrentCultureIgnoreCase))
                        {
                            TemplatesDirectoryId = d.id;
                            continue;
                        }
                        else
                        {
                        
                            found++;
                            double Percent = ((double)100 / nUbound) * found;
                            ProgressDoneArgs e = new ProgressDoneArgs((int)Percent, "Running");
                            OnProgressDone(e); //Notifying the parent caller factory.
                            TreeNode nno = null;
                            if (resend)
                            {
                                nno = MakeMainNode2(nodeTag, node, d);
                            }
                            else
                            {
                                nno = MakeSubNode(nodeTag, node, d);
                            }
                            // Add throws on a repeated title; the catch below then ends the server
                            // loop, so no later server folder is listed.
                            WBComputerFolders.Add(d.title, d.title);
                            string FolderOnValnetix = Bw_Common.CommonCmd.GetLanguageValue("Folder is on Valnetix", "BwProjectInfo", "FolderOnValnetix", UserLng).Replace(@"\n", "\n");
                            nno.ToolTipText = FolderOnValnetix;
						    // A server folder with a same-named folder on disk is marked shared,
						    // with red icons inside a user-assigned folder.
						    if(dinfo.Exists)
						    {
							    DirectoryInfo di = new DirectoryInfo(dinfo.FullName+"\\"+d.title);
							    if(di.Exists)
							    {
								    nno.ImageKey = "bim_directory_closed_mixed.png";
								    nno.SelectedImageKey = "bim_directory_open_mixed.png";
								    string FolderShared = Bw_Common.CommonCmd.GetLanguageValue("Folder is Shared.\nExists both Local and at Valnetix", "BwProjectInfo", "FolderShared", UserLng).Replace(@"\n", "\n");
								    nno.ToolTipText = FolderShared;
								    if(nodeTag.LocalPath != null)
								    {
									    nno.SelectedImageKey = "directory_open_red.png";
									    nno.ImageKey = "directory_closed_Red.png";
								    }
							    }
						    }
                        }
					}
					ProgressDoneArgs e1 = new ProgressDoneArgs(0, "Done");
					OnProgressDone(e1); //Notifying the parent caller factory.
					CurDirs = null;
				}
				catch
				{
				}
				_valnetix.Logout();

				// The disk scan runs only when the disk folder exists.
				if(dinfo.Exists == false)return;

				// Each disk folder not named on the server gets a disk-only node (Id -1) with the
				// blue images 8 and 9; in the flat layout node is null and these become roots.
				foreach(DirectoryInfo di in dinfo.GetDirectories())
				{
					if(WBComputerFolders.ContainsKey(di.Name))
					{
						continue;
					}
					TreeNode NextNode = MakeSubNode(nodeTag, node, di);
					NextNode.ImageIndex = 8;
					NextNode.SelectedImageIndex = 9;
					if(nodeTag.LocalPath != null)
					{
						NextNode.SelectedImageKey = "directory_open_b - red.png";
						NextNode.ImageKey = "directory_closed_b - red.png";
					}
					string FolderLocal = Bw_Common.CommonCmd.GetLanguageValue("Folder is Local.\nYou may Share it with Valnetix", "BwProjectInfo", "FolderLocal", UserLng).Replace(@"\n", "\n");
					NextNode.ToolTipText = FolderLocal;
				}
			}
		}

		/// <summary>
		/// Root node for one top-level folder in the flat layout. A folder without children is
		/// removed right after being added, so only folders with subfolders show; the detached node
		/// is still returned and labelled by the caller.
		/// </summary>
		private TreeNode MakeMainNode2(ProjectNodeTag nodeTag, TreeNode node, BwWrapper.dk.valnetix.ws.DirVW CurDir)
		{
			TreeNode NextNode = null;

			var nnTag = new ProjectNodeTag();
			nnTag.Id = CurDir.id;
			nnTag.Name = nodeTag.Name;
			nnTag.ProjectNumber = nodeTag.ProjectNumber;
			nnTag.Level = 1;
			nnTag.IsProject = false;

			// Key is X plus the server id; images 3 and 2 are the closed and open folder.
			NextNode = dbTreeView1.Nodes.Add("X" + CurDir.id.ToString(), CurDir.title, 3, 2);

			if(nodeTag.LocalPath != null)nnTag.LocalPath = nodeTag.LocalPath + "\\" + CurDir.title;
			NextNode.Tag = nnTag;
			if(CurDir.childCount > 0)
			{
				// A placeholder child with empty text marks unloaded folders, and BeforeExpand and
				// AfterSelect remove it and load. It shares the parent's tag object, so IsDummy is
				// set on the parent's tag as well.
				TreeNode DummyNode = NextNode.Nodes.Add(string.Empty);
				nnTag.IsDummy = true;
				DummyNode.Tag = nnTag;
			}
			else
			{
				NextNode.Remove();
			}
			return NextNode;

		}
		/// <summary>
		/// Adds the top directory node under a project, falling back to the older store when the
		/// current one returns none; runs in the caller's session.
		/// </summary>
		private TreeNode MakeMainNode(ProjectNodeTag nodeTag, TreeNode node)
		{
			TreeNode NextNode = null;

			var CurDir = _valnetix.GetTopDirectory(nodeTag.ProjectNumber);
			bool useOld = false;
			if(CurDir == null)
			{
				CurDir = _valnetix.GetTopDirFromOldDb(nodeTag.ProjectNumber);
				if(CurDir != null)useOld = true;
			}
			var nnTag = new ProjectNodeTag();
			nnTag.Id = CurDir.id;
			nnTag.Name = nodeTag.Name;
			nnTag.ProjectNumber = nodeTag.ProjectNumber;
			nnTag.Level = 1;
			nnTag.IsProject = false;

			NextNode = node.Nodes.Add("X"+CurDir.id.ToString(), CurDir.title, 3, 2);
			NextNode.Tag = nnTag;
			// A top directory from the older store always gets a placeholder; a current one
			// without children is removed again, which leaves the project empty. Both sides of |
			// are evaluated.
			if((CurDir.childCount > 0) | useOld )
			{
				TreeNode DummyNode = NextNode.Nodes.Add(string.Empty);
				nnTag.IsDummy = true;
				DummyNode.Tag = nnTag;
			}
			else
			{
				NextNode.Remove();
			}
			return NextNode;

		}
		/// <summary>
		/// Adds a server folder under node, keyed X plus its id. A LocalPath on the parent is
		/// extended by the title. Example: E:\Mine and title Docs give E:\Mine\Docs.
		/// </summary>
		private TreeNode MakeSubNode(ProjectNodeTag nodeTag, TreeNode node, BwWrapper.dk.valnetix.ws.DirVW CurDir)
		{
			TreeNode NextNode = null;

			var nnTag = new ProjectNodeTag();
			nnTag.Id = CurDir.id;
			nnTag.Name = nodeTag.Name;
			nnTag.ProjectNumber = nodeTag.ProjectNumber;
			nnTag.Level = nnTag.Level + 1;
			nnTag.IsProject = false;

			NextNode = node.Nodes.Add("X"+CurDir.id.ToString(), CurDir.title, 3, 2);
			if(nodeTag.LocalPath != null)nnTag.LocalPath = nodeTag.LocalPath + "\\" + CurDir.title;
			NextNode.Tag = nnTag;
			if(CurDir.childCount > 0)
			{
				TreeNode DummyNode = NextNode.Nodes.Add(string.Empty);
				nnTag.IsDummy = true;
				DummyNode.Tag = nnTag;
			}
			return NextNode;

		}
		/// <summary>
		/// Adds a disk-only folder (Id -1) read from disk, with a placeholder when the folder has
		/// subfolders.
		/// </summary>
		private TreeNode MakeSubNode(ProjectNodeTag nodeTag, TreeNode node, DirectoryInfo CurDir)
		{
			TreeNode NextNode = null;

            var nnTag = new ProjectNodeTag();
			nnTag.Id = -1;
			nnTag.Name = nodeTag.Name;
			nnTag.ProjectNumber = nodeTag.ProjectNumber;
			nnTag.Level = nnTag.Level + 1;
			nnTag.IsProject = false;

			// The key is built from a child count and may repeat among siblings. Nothing looks
			// nodes up by this key. Under the override layout CreateFileList passes no parent
			// node, and a local-only folder becomes a root node like the online ones.
			if(node == null)
				NextNode = dbTreeView1.Nodes.Add("X"+dbTreeView1.Nodes.Count.ToString(), CurDir.Name, 3, 2);
			else if(node.Parent != null)
			   NextNode = node.Nodes.Add("X"+node.Parent.Nodes.Count.ToString(), CurDir.Name, 3, 2);
			else
				NextNode = node.Nodes.Add("X"+node.Nodes.Count.ToString(), CurDir.Name, 3, 2);
			if(nodeTag.LocalPath != null)nnTag.LocalPath = nodeTag.LocalPath + "\\" + CurDir.Name;
			NextNode.Tag = nnTag;
			// Reads the disk to decide on the placeholder; an unreadable folder makes this throw
			// to the caller.
			DirectoryInfo [] dirs=CurDir.GetDirectories();
			if(dirs.Length!=0)
			{
				TreeNode DummyNode = NextNode.Nodes.Add(string.Empty);
				nnTag.IsDummy = true;
				DummyNode.Tag = nnTag;
			}
			return NextNode;

		}

		/// <summary>
		/// Counts ancestors: a root is 0 and the node at Proj\Top\Docs is 2.
		/// </summary>
		public int NodeLevel(TreeNode node)
		{
			int NodeLevel = 0;

			while((node = node.Parent) != null) NodeLevel++;
			return NodeLevel;
		}

		/// <summary>
		/// Shows each node's text in a message box, depth first, through the whole tree.
		/// </summary>
		public void RecureNodes_test(TreeNodeCollection TreeNodes)
		{
			foreach(TreeNode node in TreeNodes)
			{
				MessageBox.Show(node.Text);
				RecureNodes_test(node.Nodes);
			}
		}

		private void RecurseNodes_test(TreeNodeCollection nodesCollection, int level)
		{
			for(int i = 0; i < nodesCollection.Count; i++)
			{
				TreeNode node = nodesCollection[i];
				MessageBox.Show(node.Text);
				if(node.Nodes.Count > 0)
				{
					RecurseNodes_test(node.Nodes, level = level + 1);
				}
			}
		}

		/// <summary>
		/// Copies text and Tag of every node into TreeCopy; the tags are the same objects, so
		/// changes made through the copy reach the original nodes. A selected root is selected in
		/// the copy, and a selected deeper node is returned through mSelectedNode.
		/// </summary>
		public void CloneTree(TreeNodeCollection TreeNodes, ref TreeView TreeCopy, ref TreeNode mSelectedNode)
		{
			foreach(TreeNode node in TreeNodes)
			{
				TreeNode cNode = new TreeNode(node.Text);
				cNode.Tag = node.Tag;
				TreeCopy.Nodes.Add(cNode);
				if(node.IsSelected)TreeCopy.SelectedNode = cNode;

				IterateTreeNodes(node, cNode, ref TreeCopy, ref mSelectedNode);
			}
		}

		/// <summary>
		/// Children are added through TreeCopy.SelectedNode, which is moved to each parent copy
		/// first, so the copy's selection ends on the last parent visited.
		/// </summary>
		private void IterateTreeNodes(TreeNode originalNode, TreeNode rootNode, ref TreeView TreeCopy, ref TreeNode mSelectedNode)
		{
			foreach(TreeNode node in originalNode.Nodes)
			{
				TreeNode cNode = new TreeNode(node.Text);
				cNode.Tag = node.Tag;
				TreeCopy.SelectedNode = rootNode;
				TreeCopy.SelectedNode.Nodes.Add(cNode);
				if(node.IsSelected)mSelectedNode = cNode;
				IterateTreeNodes(node, cNode, ref TreeCopy, ref mSelectedNode);
			}
		}

		/// <summary>
		/// Runs the folder report on a copy of the tree in a background form; when the selected
		/// node is a root, mSelectedNode stays null and the method returns after the form is shown.
		/// </summary>
		public void ReportFolders_Test(bool CreateFolderStructure)
		{
			FrmFolderBackWorker bwFrm = new FrmFolderBackWorker();
			bwFrm.StartPosition = FormStartPosition.CenterParent;
			bwFrm.ShowInTaskbar = true;
			bwFrm.FormBorderStyle = FormBorderStyle.Fixed3D;
			bwFrm.MaximizeBox = false;
			bwFrm.MinimizeBox = false;
			bwFrm.Show();
			TreeView tTree = new TreeView();
			TreeNode SelectedNode = null;
			CloneTree(dbTreeView1.Nodes, ref tTree, ref SelectedNode);
			tTree.SelectedNode = SelectedNode;
			if(tTree.SelectedNode == null)return;
			bwFrm.DoReportFolders(tTree, CreateFolderStructure);
		}
		public void MakeFolders_Test(bool ExportFiles)
		{
			ReporterClass r = new ReporterClass();
		}
		/// <summary>
		/// Depth-first search for the node whose FullPath equals NodePath, adding each visited path
		/// to Mfiles and, with ForceOpenAll, loading each visited node. A node deeper than the
		/// target, or whose leading segments differ, ends the search of its whole collection.
		/// Example: for NodePath P\T\Docs\A, at P\T\Other only P and T are compared, so it is
		/// visited; its child P\T\Other\X differs at the third segment and stops that level.
		/// </summary>
		private void FindNode(System.Windows.Forms.TreeNodeCollection nodesCollection, int level, ref List<BwFileHelper> Mfiles, bool ForceOpenAll, FrmProgres Progresfrm, string NodePath, ref TreeNode FoundNode)
		{
			for(int i = 0; i < nodesCollection.Count; i++)
			{
				// Once the node is found, every pending level returns.
				if(FoundNode != null)return;
				TreeNode node = nodesCollection[i];
				BwFileHelper fi = new BwFileHelper();
				string [] ttn= NodePath.Split('\\');
				string [] ttn1= node.FullPath.Split('\\');
				if(ttn1.Length > ttn.Length)return;
				for(int loop = 0; loop < ttn1.Length-1; loop++)
				{
					if(ttn[loop] != ttn1[loop])
					{
						return;
					}
				}

				fi.filepath = node.FullPath;
				Mfiles.Add(fi);
				// The placeholder is removed first, since CreateFileList adds the loaded children
				// beside whatever children are already there.
				if(ForceOpenAll)
				{
					if(node.Nodes.Count == 1)
					{
						if(node.Nodes[0].Text == string.Empty)
						{
							node.Nodes[0].Remove();
						}
					}
					Progresfrm.DoStatus(null, node.FullPath, 0, 0);
					CreateFileList(node, false);
				}
				if(node.FullPath == NodePath)
				{
					FoundNode = node;
					return;
				}

				if(node.Nodes.Count > 0)
				{
					FindNode(node.Nodes, level = level + 1, ref Mfiles, ForceOpenAll, Progresfrm, NodePath, ref FoundNode);
				}
			}

		}

		/// <summary>
		/// Visits every node below the given collection depth first and adds one entry per node;
		/// with ForceOpenAll it loads each node first, so the recursion also enters folders that
		/// were just loaded.
		/// </summary>
		private void CountNodes(System.Windows.Forms.TreeNodeCollection nodesCollection, int level, ref List<BwFileHelper> Mfiles, bool ForceOpenAll, FrmProgres Progresfrm)
		{
			for(int i = 0; i < nodesCollection.Count; i++)
			{
				TreeNode node = nodesCollection[i];
				BwFileHelper fi = new BwFileHelper();
				fi.filepath = node.FullPath;
				Mfiles.Add(fi);
				if(ForceOpenAll)
				{
					if(node.Nodes.Count == 1)
					{
						if(node.Nodes[0].Text == string.Empty)
						{
							node.Nodes[0].Remove();
						}
					}
					Progresfrm.DoStatus(null, node.FullPath, 0, 0);
					CreateFileList(node, false);
				}

				if(node.Nodes.Count > 0)
				{
					CountNodes(node.Nodes, level = level + 1, ref Mfiles, ForceOpenAll, Progresfrm);
				}
			}

		}

		/// <summary>
		/// Creates FolderName under ParentDirectory in the caller's session and returns what
		/// MakeFileDirectory returns; callers treat null as a failed creation.
		/// </summary>
		private BwWrapper.dk.valnetix.ws.DirVW MakeFolder(ValneTixBLL _valnetix, string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string FolderName)
		{
			string LoginRet = "";
            BwWrapper.dk.valnetix.ws.DirVW newDirInFile = new BwWrapper.dk.valnetix.ws.DirVW();
			newDirInFile.title = FolderName;
			newDirInFile.parentHierarchyNode = ParentDirectory.id;
            BwWrapper.dk.valnetix.ws.DirVW newDir = _valnetix.MakeFileDirectory(ProjectNumber, newDirInFile);
			return newDir;
		}
        /// <summary>
        /// Same creation in a session of its own on the shared client.
        /// </summary>
        private BwWrapper.dk.valnetix.ws.DirVW MakeFolder(string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string FolderName)
		{
			string LoginRet = "";
			_valnetix.Login(_userName, _password, ref LoginRet);
            BwWrapper.dk.valnetix.ws.DirVW newDirInFile = new BwWrapper.dk.valnetix.ws.DirVW();
			newDirInFile.title = FolderName;
			newDirInFile.parentHierarchyNode = ParentDirectory.id;
            BwWrapper.dk.valnetix.ws.DirVW newDir = _valnetix.MakeFileDirectory(ProjectNumber, newDirInFile);
			_valnetix.Logout();
			return newDir;
		}

        /// <summary>
        /// Returns the first child of ParentDirectory whose title equals FolderName ignoring case,
        /// both being upper-cased, so docs matches Docs; null when none matches or the server
        /// returns no list.
        /// </summary>
        private BwWrapper.dk.valnetix.ws.DirVW DoesFolderExist(string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string FolderName)
		{
			string LoginRet = "";
			_valnetix.Login(_userName, _password, ref LoginRet);
            BwWrapper.dk.valnetix.ws.DirVW[] CurDirs;
			CurDirs = _valnetix.GetSubDirectories(ProjectNumber, ParentDirectory.id);
			if(CurDirs != null)
			{
				foreach(BwWrapper.dk.valnetix.ws.DirVW d1 in CurDirs)
				{
					if(d1.title.ToUpper() == FolderName.ToUpper())
						return d1;
				}
				CurDirs = null;
			}
			_valnetix.Logout();
			return null;
		}
        /// <summary>
        /// Same lookup in the session of the given client, with no login of its own.
        /// </summary>
        private BwWrapper.dk.valnetix.ws.DirVW DoesFolderExist(ValneTixBLL _valnetix, string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string FolderName)
        {
            string LoginRet = "";
            BwWrapper.dk.valnetix.ws.DirVW[] CurDirs;
            CurDirs = _valnetix.GetSubDirectories(ProjectNumber, ParentDirectory.id);
            if (CurDirs == null)
                return null;
            else
            {
                foreach (BwWrapper.dk.valnetix.ws.DirVW d1 in CurDirs)
                {
                    if (d1.title.ToUpper() == FolderName.ToUpper())
                        return d1;
                }
                CurDirs = null;
                return null;
            }
        }
        /// <summary>
        /// Copies a disk folder tree to the server, creating only folders that are missing there by
        /// name. With FirstFolder the top disk folder itself is found or created under
        /// ParentDirectory, and its children go beneath it.
        /// </summary>
        private void loopfolders(string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string strPath, bool FirstFolder, FrmProgres Progresfrm)
		{
			// A trailing separator is added so child paths join as strPath plus name;
			// DirectoryInfo.Name still gives the last folder, for example Plans for C:\Src\Plans\.
			if(!strPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				strPath = strPath + Path.DirectorySeparatorChar.ToString();
			}

			var dir = new DirectoryInfo(@strPath);
			if(FirstFolder)
			{
                BwWrapper.dk.valnetix.ws.DirVW DN = DoesFolderExist(ProjectNumber, ParentDirectory, dir.Name);
                if (DN == null)
                {
                    DN = MakeFolder(ProjectNumber, ParentDirectory, dir.Name);
                }
                ParentDirectory = DN;
			}
			foreach(DirectoryInfo d in dir.GetDirectories())
			{
				Progresfrm.DoStatus("Creating folders in: <" + ProjectNumber + ">", d.Name, 0, 0);
                BwWrapper.dk.valnetix.ws.DirVW DN = DoesFolderExist(ProjectNumber, ParentDirectory, d.Name);
                if (DN == null)
                {
                    DN = MakeFolder(ProjectNumber, ParentDirectory, d.Name);
                }
                // Each child recurses with FirstFolder false and its own server record as the
                // parent.
                loopfolders(ProjectNumber, DN, strPath + d.Name, false, Progresfrm);
			}
		}

		/// <summary>
		/// Lets the user pick a disk folder and recreates it and its subfolders on the server.
		/// </summary>
		public void MakeFolders(bool ExportFiles)
		{
			if(dbTreeView1.SelectedNode == null)return;
			TreeNode tNode = dbTreeView1.SelectedNode;
			var nodeTag = tNode.Tag as ProjectNodeTag;
			string ProjCat = "";
			if(nodeTag.IsProject)
			{
				string s = Bw_Common.CommonCmd.GetLanguageValue("Cannot perform this operation directly on a project. \n\t Please select a file folder.", "BwCommon", "InfoNotOnAProject", UserLng);
				s = s.Replace(@"\n\t", "\n\t");
				System.Windows.Forms.MessageBox.Show(s, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				dlg.Description = "Select Catalog to Copy structure from.";
				DialogResult dr = dlg.ShowDialog();
				if(dr != DialogResult.OK)return;
				ProjCat = dlg.SelectedPath.ToString();
				string LoginRet =  "";
				_valnetix.Login(_userName, _password, ref LoginRet);

                BwWrapper.dk.valnetix.ws.DirVW pd = null;
				// The server parent comes from the selection's parent node: the top directory when
				// that parent is the project, otherwise that folder's record. Without a parent
				// node pd stays null and nothing is created.
				if(dbTreeView1.SelectedNode.Parent != null)
				{
					var parentnodeTag = dbTreeView1.SelectedNode.Parent.Tag as ProjectNodeTag;
					if(parentnodeTag.IsProject)
					{
						pd = _valnetix.GetTopDirectory(parentnodeTag.ProjectNumber);
						if(pd == null)
						{
							pd = _valnetix.GetTopDirFromOldDb(parentnodeTag.ProjectNumber);
						}
					}
					else
					{
						pd = _valnetix.GetDirectory(parentnodeTag.ProjectNumber, parentnodeTag.Id);
					}
				}
				if(pd == null)return;

				DialogResult usr = MessageBox.Show("Add local folder <" + ProjCat + "> and sub folders \n to : "+tNode.FullPath, "Create Folders in Valnetix", MessageBoxButtons.YesNo);
				if(usr == DialogResult.No)
				{
					return;
				}
				var Progresfrm = new FrmProgres();
				Progresfrm.ShowInTaskbar = false;
				Progresfrm.StartPosition = FormStartPosition.CenterScreen;
				string MyStatus1 = "Verifying folders in <"+dbTreeView1.SelectedNode.FullPath+">";
				string MyFilename = dbTreeView1.SelectedNode.Text;
				int MyCnt1 = 0;
				int MyLen = 0;
				Progresfrm.DoStatus(MyStatus1, MyFilename, MyCnt1, MyLen);

				// The chosen folder's own name becomes the first folder created under pd.
				loopfolders(nodeTag.ProjectNumber, pd, ProjCat, true, Progresfrm);
				Progresfrm.Hide();
				Progresfrm.Dispose();
			}
		}

		/// <summary>
		/// Finds the node whose tree path equals Foldername below the selection, loading folders on
		/// the way, and optionally selects and reveals it; returns null without a selection or a
		/// match.
		/// </summary>
		public TreeNode LocateFolder(string Foldername, bool OpenFolder)
		{
			if(dbTreeView1.SelectedNode == null)return null;
			string LoginRet =  "";
			TreeNode tNode = dbTreeView1.SelectedNode;
			var nodeTag = tNode.Tag as ProjectNodeTag;
			TreeNode StartNode = dbTreeView1.SelectedNode;
			var Progresfrm = new FrmProgres();
			Progresfrm.ShowInTaskbar = false;
			Progresfrm.StartPosition = FormStartPosition.CenterScreen;
			string MyStatus1 = "Verifying folders in <"+dbTreeView1.SelectedNode.FullPath+">";
			string MyFilename = dbTreeView1.SelectedNode.Text;
			int MyCnt1 = 0;
			int MyLen = 0;
			Progresfrm.Show();

			Progresfrm.DoStatus(MyStatus1, MyFilename, MyCnt1, MyLen);
			List<BwFileHelper> MyFiles = new List<BwFileHelper>();
			TreeNode FoundNode = null;
			FindNode(dbTreeView1.SelectedNode.Nodes, 1, ref MyFiles, true, Progresfrm, Foldername, ref FoundNode);
			if(FoundNode != null)
			{
				if(OpenFolder)
				{
					FoundNode.EnsureVisible();
					FoundNode.Expand();
					dbTreeView1.SelectedNode = FoundNode;
				}
			}

			Progresfrm.Hide();
			Progresfrm.Dispose();
			return FoundNode;
		}

		/// <summary>
		/// Either creates the selected folder tree on disk (CreateFolderStructure) or opens the
		/// synchronize dialog listing each folder as OK or Missing on disk. Both modes first load
		/// every folder below the selection.
		/// </summary>
		public void ReportFolders(bool CreateFolderStructure)
		{
			if(dbTreeView1.SelectedNode == null)return;
			string MyFilename="";
			TreeNode tNode = dbTreeView1.SelectedNode;
			var nodeTag = tNode.Tag as ProjectNodeTag;
            //Create the local catalog and folders.
			int UserStatus=0;
            // With the ShowSyncToWindow setting true, its default, the user always picks the
            // target folder; otherwise the stored catalog is used and the dialog appears only when
            // none is stored.
            string elevenstr = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Synchronization", "ShowSyncToWindow", "True");
			if(Convert.ToBoolean(elevenstr))
                MyFilename = Bw_Common.CommonCmd.GetUserSelectionFileDialog(false, 1, nodeTag, UserName, "Synchronization", ref UserStatus, UserLng, null, true, 0, "", "");
			else
			{
				//Try local key. If no success, show dialog and ask user to choose.
				UserStatus=1;
                MyFilename = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag, "");
				if(MyFilename == "")
				{
					UserStatus = 0;
                    MyFilename = Bw_Common.CommonCmd.GetUserSelectionFileDialog(false, 1, nodeTag, UserName, "Synchronization", ref UserStatus, UserLng, null, true, 0, "", "");
				}
			}

			SetTopNodeIcon();
			// A UserStatus left at 0 by the dialog, or an empty target, ends the run; the project
			// icon has already been refreshed so a newly stored catalog shows.
			if(UserStatus == 0)return;
			if(MyFilename == "")return;
            // The trailing backslash is removed so the joins below add exactly one.
            MyFilename = Bw_Common.CommonCmd.StripLastBackSpace(MyFilename);

			TreeNode SavedNode = dbTreeView1.SelectedNode;

			var Progresfrm = new FrmProgres();
			Progresfrm.ShowInTaskbar = false;
			Progresfrm.StartPosition = FormStartPosition.CenterScreen;
			string MyStatus1 = "Verifying folders in <"+dbTreeView1.SelectedNode.FullPath+">";
			string FolderName = dbTreeView1.SelectedNode.Text;
			int MyCnt1 = 0;
			int MyLen = 0;
			Progresfrm.Show();

			Progresfrm.DoStatus(MyStatus1, FolderName, MyCnt1, MyLen);
			List<BwFileHelper> MyFiles = new List<BwFileHelper>();
			// The first pass loads every folder below the selection; the second, without loading,
			// counts them for the progress total.
			CountNodes(dbTreeView1.SelectedNode.Nodes, 1, ref MyFiles, true, Progresfrm);

			// The saved selection is restored before counting.
			dbTreeView1.SelectedNode = SavedNode;
			MyFiles.Clear();
			CountNodes(dbTreeView1.SelectedNode.Nodes, 1, ref MyFiles, false, Progresfrm);
			int FileCnt = MyFiles.Count;
			MyLen = FileCnt;
			MyStatus1 = "Collecting files in <" + dbTreeView1.SelectedNode.FullPath + ">";
			Progresfrm.DoStatus(MyStatus1, FolderName, MyCnt1, MyLen);
			int loops = 0;
			MyFiles.Clear();
			// Position of the last backslash in the selected path; LoopAndCreateNodes cuts
			// everything before it, so folders land under the target by the selected folder's own
			// name. Example: Proj\Top\Docs gives 8, and child Proj\Top\Docs\A becomes
			// C:\Out\Docs\A.
			int start = dbTreeView1.SelectedNode.FullPath.LastIndexOf("\\");
			string NodePath = dbTreeView1.SelectedNode.FullPath.Substring(start + 1);
			if(CreateFolderStructure)
			{
				string CreateFolders = Bw_Common.CommonCmd.GetLanguageValue("Create [?] Folders in: ", "BwProjectInfo", "CreateFolders", UserLng);
				// The count shown adds one for the selected folder to its descendants.
				CreateFolders = CreateFolders.Replace("[?]", "<" + (MyLen + 1).ToString() + ">");
				CreateFolders = CreateFolders.Replace(@"\n", "\r\n");
				string CreateFoldersMark = Bw_Common.CommonCmd.GetLanguageValue("Create Folders", "BwProjectInfo", "CreateFoldersMark", UserLng);
				DialogResult dr = MessageBox.Show(CreateFolders + MyFilename + "?", CreateFoldersMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				if(dr == DialogResult.Yes){}else 
				{
					Progresfrm.Hide();
					Progresfrm.Dispose();
					return;
				}

				LoopAndCreateNodes(dbTreeView1.SelectedNode, start, 1, ref MyFiles, ref loops, MyLen, MyFilename, Progresfrm);
			}
			else
			{
				Progresfrm.Hide();
				Progresfrm.Dispose();
                // Synchronize mode joins the target and the full tree path. Example: C:\Out\ and
                // Proj\Top\Docs give C:\Out\Proj\Top\Docs.
                MyFilename = MyFilename + "\\";
				SyncFrm=new FrmSynchronizeResult();
				SyncFrm.StartPosition=FormStartPosition.CenterScreen;
				SyncFrm.UserLng = UserLng;
				var stag = SavedNode.Tag as ProjectNodeTag;
				SyncFrm.ProjectTag = stag;
				string InitDir="";
				InitDir=MyFilename+dbTreeView1.SelectedNode.FullPath;
				SyncFrm.ProjectsCtrl = this;
				SyncFrm.InitDir = InitDir;
				SyncFrm.ProjectDir = MyFilename;
				SyncFrm.UserName = _userName;
				SyncFrm.Password = _password;
                // Three synchronization options come from the registry: the number of local
                // versions, default 0, and whether to keep the server's date and time and to check
                // MD5 hashes, both default true.
                elevenstr = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Synchronization", "NumberOfLocalVersions", "0");
                SyncFrm.Backups =Convert.ToInt32(elevenstr);
                elevenstr = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Synchronization", "KeepBWDateTime", "True");
				SyncFrm.KeepBWDateTime = Convert.ToBoolean(elevenstr);
                elevenstr = RegistryHelper.GetSetting2("Software\\CyvovoMibeRo\\Valnetix\\Common\\", "Synchronization", "UseMD5Hash", "True");
				SyncFrm.CheckMD5Hash = Convert.ToBoolean(elevenstr);
				// The selected folder is the first row of the dialog.
				DirectoryInfo di = new DirectoryInfo(InitDir);
				if(di.Exists == false)
				{
					SyncFrm.AddNode(dbTreeView1.SelectedNode.FullPath, dbTreeView1.SelectedNode.Tag as ProjectNodeTag, "Missing");
				}
				else
				{
					SyncFrm.AddNode(dbTreeView1.SelectedNode.FullPath, dbTreeView1.SelectedNode.Tag as ProjectNodeTag, "OK");
				}
				LoopNodes(dbTreeView1.SelectedNode, start, 1, ref MyFiles, ref loops, MyLen, MyFilename, Progresfrm);
				// DoCheck runs before the dialog is shown, so the rows are complete when it opens.
				SyncFrm.DoCheck();
				SyncFrm.ShowDialog();
			}
			if(CreateFolderStructure)
			{
				Progresfrm.Hide();
				Progresfrm.Dispose();
				// loops counted the visited descendants, and one is added for the selected folder.
				MessageBox.Show((loops + 1).ToString() + " Folders created in: " + MyFilename, "Folders");
			}
		}

		/// <summary>
		/// Adds a synchronize row for each node below node, depth first, marked OK or Missing by
		/// the disk; InitCatalog ends with a backslash here, so the path is a plain join.
		/// </summary>
		private void LoopNodes(System.Windows.Forms.TreeNode node, int PathCnt, int level, ref List<BwFileHelper> Mfiles, ref int loops, int MaxCount, string InitCatalog, FrmProgres Progresfrm)
		{
			TreeNodeCollection nodesCollection=node.Nodes;
            if (nodesCollection.Count > 0)
            {
                for (int i = 0; i < nodesCollection.Count; i++)
                {
                    TreeNode node1 = nodesCollection[i];
                    loops++;
                    Progresfrm.DoStatus(null, node1.FullPath, loops, MaxCount);
                    string DirCatalog = "";
                    if (InitCatalog != "")
                    {
                        DirCatalog = InitCatalog + node1.FullPath;
                        DirectoryInfo di = new DirectoryInfo(DirCatalog);
                        if (di.Exists == false)
                        {
                            SyncFrm.AddNode(node1.FullPath, node1.Tag as ProjectNodeTag, "Missing");
                        }
                        else
                        {
                            SyncFrm.AddNode(node1.FullPath, node1.Tag as ProjectNodeTag, "OK");
                        }
                    }
                    if (node1.Nodes.Count > 0)
                    {
                        LoopNodes(node1, PathCnt, level = level + 1, ref Mfiles, ref loops, MaxCount, InitCatalog, Progresfrm);
                    }
                }
            }
		}

		/// <summary>
		/// Creates a disk folder for each node below node, relative to the selected folder, and
		/// swallows creation errors. A selected node without children gets its own folder in the
		/// else branch; with children its folder appears as a parent of theirs, since
		/// CreateDirectory makes missing parents.
		/// </summary>
		private void LoopAndCreateNodes(System.Windows.Forms.TreeNode node, int PathCnt, int level, ref List<BwFileHelper> Mfiles, ref int loops, int MaxCount, string InitCatalog, FrmProgres Progresfrm)
		{
			TreeNodeCollection nodesCollection=node.Nodes;
			if(nodesCollection.Count > 0)
			{
				for(int i = 0; i < nodesCollection.Count; i++)
				{
					TreeNode node1 = nodesCollection[i];
					loops++;
					Progresfrm.DoStatus(null, node1.FullPath, loops, MaxCount);
					string DirCatalog="";
					if(InitCatalog != "")
					{
                        DirCatalog = InitCatalog + "\\" + node1.FullPath.Substring(PathCnt + 1);
						DirectoryInfo di = new DirectoryInfo(DirCatalog);
						if(di.Exists == false)
						{
							try
							{
								Directory.CreateDirectory(DirCatalog);
							}
							catch { }
						}
					}
					if(node1.Nodes.Count > 0)
					{
						LoopAndCreateNodes(node1, PathCnt, level = level + 1, ref Mfiles, ref loops, MaxCount, InitCatalog, Progresfrm);
					}

				}
			}
			else
			{
                Progresfrm.DoStatus(null, node.FullPath, loops, MaxCount);
                string DirCatalog = "";
                if (InitCatalog != "")
                {
                    DirCatalog = InitCatalog + "\\" + node.FullPath.Substring(PathCnt + 1);
                    DirectoryInfo di = new DirectoryInfo(DirCatalog);
                    if (di.Exists == false)
                    {
                        try
                        {
                            Directory.CreateDirectory(DirCatalog);
                        }
                        catch { }
                    }
                }
			}
		}
		/// <summary>
		/// Older walk that places each node's full tree path under InitCatalog.
		/// </summary>
		private void LoopNodesOld(System.Windows.Forms.TreeNodeCollection nodesCollection, int level, ref List<BwFileHelper> Mfiles, ref int loops, int MaxCount, string InitCatalog, FrmProgres Progresfrm)
		{
			for(int i = 0; i < nodesCollection.Count; i++)
			{
				TreeNode node = nodesCollection[i];
				loops++;
				Progresfrm.DoStatus(null, node.FullPath, loops, MaxCount);
				string DirCatalog="";
				if(InitCatalog != "")
				{
					DirCatalog = InitCatalog + "\\" + node.FullPath;
					DirectoryInfo di = new DirectoryInfo(DirCatalog);
					if(di.Exists == false)
					{
						try
						{
							Directory.CreateDirectory(DirCatalog);
						}
						catch { }
					}
				}
				if(node.Nodes.Count > 0)
				{
					LoopNodesOld(node.Nodes, level = level + 1, ref Mfiles, ref loops, MaxCount, InitCatalog, Progresfrm);
				}
			}
		}



		/// <summary>
		/// Same behaviour as dbTreeView1_AfterSelect, for the hidden tree.
		/// </summary>
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if(IsDragging)
			{
				IsDragging = false;
				return;
			}
			if(_showFolders)
			{
				if(e.Node.Nodes.Count == 1)
				{
					if(e.Node.Nodes[0].Text == string.Empty)
					{
						e.Node.Nodes[0].Remove();
					}
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				CreateFileList(e.Node, true);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			if(!_showFolders)return;
			SelectedNodeArgs Event = new SelectedNodeArgs(e.Node, e.Node.Tag as ProjectNodeTag);
			OnSelectedNode(Event);
		}

		private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if(IsDragging)return;
			if(!_showFolders)return;
			if(e.Node.Nodes.Count == 1)
			{
				if(e.Node.Nodes[0].Text == string.Empty)
				{
					e.Node.Nodes[0].Remove();
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					CreateFileList(e.Node, true);
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
			}
		}
		/// <summary>
		/// Reads the selection of dbTreeView1, not of the hidden tree.
		/// </summary>
		private void treeView1_DoubleClick(object sender, System.EventArgs e)
		{
			if(_showFolders)return;
			TreeNode tNode = dbTreeView1.SelectedNode;
			SelectedNodeArgs Event = new SelectedNodeArgs(tNode, tNode.Tag as ProjectNodeTag);
			OnSelectedNode(Event);
		}

		/// <summary>
		/// Drop on the hidden tree: only files are handled, with no folder assignment and no local
		/// copy.
		/// </summary>
		private void treeView1_DragDrop(object sender, DragEventArgs e)
		{
            IsDragging = false;
            TreeView tv = sender as System.Windows.Forms.TreeView;
            Point pt = tv.PointToClient(new Point(e.X, e.Y));
            TreeNode orgNode = tv.SelectedNode;
            TreeNode selectedNode = tv.GetNodeAt(pt);
            tv.SelectedNode = selectedNode;
            if (selectedNode == null)
                return;
            ProjectNodeTag nodeTag = selectedNode.Tag as ProjectNodeTag;

            if(nodeTag.IsProject) 
			{
				string s = Bw_Common.CommonCmd.GetLanguageValue("Cannot perform this operation directly on a project. \n\t Please select a file folder.", "BwCommon", "InfoNotOnAProject", UserLng);
				s = s.Replace(@"\n\t", "\n\t");
				System.Windows.Forms.MessageBox.Show(s, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
                string UploadFilesToFolder = Bw_Common.CommonCmd.GetLanguageValue("Upload [?] file(s) to folder: \n [#]", "BwCommon", "UploadFilesToFolder", UserLng);
				UploadFilesToFolder = UploadFilesToFolder.Replace(@"\n", "\n\t");
                string UploadMark = Bw_Common.CommonCmd.GetLanguageValue("Upload", "BwCommon", "UploadMark", UserLng);
				List<BwFileHelper> files = new List<BwFileHelper>();
				BwDragDropCls.FilterFiles(sender, e, nodeTag, ref files, true, selectedNode.Text, (string)UploadFilesToFolder, (string)UploadMark);
				if(files.Count == 0)
				{
					tv.SelectedNode = orgNode;
				}
				else
				{
					NodeDropArgs Event = new NodeDropArgs(nodeTag, files);
					OnNodeDropDone(Event);
				}
			}
        }
        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            BwDragDropCls.ShowDragStatus(sender, e, IsDragging);
        }
        /// <summary>
        /// Menu for the hidden tree; the item indexes are what the click handlers dispatch on, and
        /// its texts are fixed rather than read from the language table.
        /// </summary>
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
 			if(e.Button == MouseButtons.Right)
			{
                if (dbTreeView1.SelectedNode == null)
                    return;
				TreeNode tNode = dbTreeView1.SelectedNode;
				var nodeTag = tNode.Tag as ProjectNodeTag;
				ContextMenu contextMenu1 = new ContextMenu();
				MenuItem menuItemtn;
				if(nodeTag.IsProject)
				{
					menuItemtn = new MenuItem();
					menuItemtn.Index = 0;
					menuItemtn.Text = "Angi Prosjektmappe";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 1;
					menuItemtn.Text = "-";
					if(!ShowFolders)menuItemtn.Visible = false;
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 2;
					menuItemtn.Text = "Del mappestruktur, fra 'utvalgt mappe og undermapper' med valnetix";
					menuItemtn.Visible = true;
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 3;
					menuItemtn.Text = "-";
					if(!ShowFolders)menuItemtn.Visible = false;
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
						menuItemtn.Index = 4;
						menuItemtn.Text = "Synkroniser Prosjektmappe(r)";
						if(!ShowFolders)menuItemtn.Visible = false;
						menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
						contextMenu1.MenuItems.Add(menuItemtn);
						menuItemtn = new MenuItem();
						menuItemtn.Index = 5;
						menuItemtn.Text = "-";
						menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
						contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 6;
					menuItemtn.Text = "Åpne lokal nedlastet/synkronisert mappe i Windows Explorer";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 7;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					if(ShowFolders)menuItemtn.Visible = false;
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 8;
					menuItemtn.Text = "Oppdater Liste";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					if(ShowFolders)menuItemtn.Visible = false;
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 9;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					if(ShowFolders)menuItemtn.Visible = false;
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 10;
					menuItemtn.Text = "Oppsett";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					if(ShowFolders)menuItemtn.Visible = false;
					contextMenu1.MenuItems.Add(menuItemtn);
					contextMenu1.Show(dbTreeView1, dbTreeView1.PointToClient(Cursor.Position));
				}
				else
				{
					menuItemtn = new MenuItem();
					menuItemtn.Index = 0;
					menuItemtn.Text = "Opprett ny mappe";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 1;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 2;
					menuItemtn.Text = "Gi nytt navn";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 3;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 4;
					menuItemtn.Text = "Angi Prosjektmappe";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 5;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 6;
					menuItemtn.Text = "Del mappestruktur, fra 'utvalgt mappe og undermapper' med valnetix";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 7;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 8;
					menuItemtn.Text = "Synkroniser Prosjektmappe(r)";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 9;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 10;
					menuItemtn.Text = "Åpne lokal nedlastet/synkronisert mappe i Windows Explorer";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 11;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 12;
					menuItemtn.Text = "List alle filer, fra 'utvalgt mappe og undermapper'";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 13;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 14;
					menuItemtn.Text = "Oppsett";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					contextMenu1.Show(dbTreeView1, dbTreeView1.PointToClient(Cursor.Position));
				}

			}
		}

		/// <summary>
		/// Opens the project location dialog for the first visible node when ShowFolders is set,
		/// else for the selection, and recolours that node afterwards so a new catalog shows.
		/// </summary>
		void DoSetupFolder()
		{
			TreeNode tNode = null;
			if(ShowFolders)tNode = dbTreeView1.TopNode;
			else tNode = dbTreeView1.SelectedNode;
			if(tNode == null)return;
			var nodeTag = tNode.Tag as ProjectNodeTag;
			var Frm = new FrmProjectSetup();
			Frm.ProjectTag = nodeTag;
			Frm.GetSettings();
			Frm.ShowDialog();
			Frm.Close();
			Frm.Dispose();
			CheckNodeIcon(tNode);
		}
		/// <summary>
		/// Click handler of the project-node menu; it dispatches on Index, so these numbers must
		/// match the items built in the MouseDown handlers.
		/// </summary>
		private void treeView1MenuItemFolder_Click(object sender, System.EventArgs e)
		{
			MenuItem menuItemtn = sender as MenuItem;
			if(menuItemtn.Index == 0)
			{
				DoSetupFolder();
			}
			if(menuItemtn.Index == 2) //Del mappestruktur, fra 'utvalgt mappe og undermapper' med valnetix.
			{
				ShareFolders(false);
			}
			if(menuItemtn.Index == 4) //Synkroniser Prosjektmappe(r)
			{
				ReportFolders(false);
			}
			if(menuItemtn.Index == 6) // Åpne lokal nedlastet/synkronisert mappe i Windows Explorer
			{
				TreeNode tNode = dbTreeView1.SelectedNode;
				var nodeTag = tNode.Tag as ProjectNodeTag;
                string MyFilename = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag, "");
				// Without LocalPath the catalog plus tree path has to exist, with LocalPath that
				// folder has to exist; each failure shows a message and returns before the menu
				// event is raised.
				if(nodeTag.LocalPath == null)
				{
					if(MyFilename == "")
					{
						string ProjectFolderNotSet = Bw_Common.CommonCmd.GetLanguageValue("Projectfolder not set", "BwCommon", "ProjectFolderNotSet", UserLng);
						string FolderNotFoundMark = Bw_Common.CommonCmd.GetLanguageValue("Folder Not Found", "BwCommon", "FolderNotFoundMark", UserLng);
						MessageBox.Show(ProjectFolderNotSet, FolderNotFoundMark, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					DirectoryInfo mdi = new DirectoryInfo(MyFilename + "\\"+tNode.FullPath);
					if(mdi.Exists == false)
					{
						string ProjectFolderNotFound = Bw_Common.CommonCmd.GetLanguageValue("Projectfolder: [#] not found", "BwCommon", "ProjectFolderNotFound", UserLng);
						ProjectFolderNotFound = ProjectFolderNotFound.Replace("[#]", "<" + MyFilename + "\\" + tNode.FullPath + ">");
						ProjectFolderNotFound = ProjectFolderNotFound.Replace(@"\n", "\r\n");
						string FolderNotFoundMark = Bw_Common.CommonCmd.GetLanguageValue("Folder Not Found", "BwCommon", "FolderNotFoundMark", UserLng);
						MessageBox.Show(ProjectFolderNotFound, FolderNotFoundMark, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				else
				{
					MyFilename = nodeTag.LocalPath;
					DirectoryInfo mdi = new DirectoryInfo(nodeTag.LocalPath);
					if(mdi.Exists == false)
					{
						string ProjectFolderNotFound = Bw_Common.CommonCmd.GetLanguageValue("Projectfolder: [#] not found", "BwCommon", "ProjectFolderNotFound", UserLng);
						ProjectFolderNotFound = ProjectFolderNotFound.Replace("[#]", "<" + nodeTag.LocalPath + ">");
						ProjectFolderNotFound = ProjectFolderNotFound.Replace(@"\n", "\r\n");
						string FolderNotFoundMark = Bw_Common.CommonCmd.GetLanguageValue("Folder Not Found", "BwCommon", "FolderNotFoundMark", UserLng);
						MessageBox.Show(ProjectFolderNotFound, FolderNotFoundMark, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				if(MyFilename != "")
				{
					try
					{
						// Process.Start on a folder path opens it with the shell; any error is
						// shown as a message.
						Process.Start(MyFilename + "\\" + tNode.FullPath);
					}
					catch (System.Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
			}
			// Reloads the whole project list.
			if(menuItemtn.Index == 8)
			{
				RefreshTree();
			}
			// Index 10 opens the synchronization options dialog.
			if(menuItemtn.Index == 10)
			{
				FrmSyncSetup Frm=new FrmSyncSetup();
				Frm.SetLanguage(Bw_Common.CommonCmd.GetLanguageValue("Options", "BwOptions", "FormText", UserLng), UserLng);
				Frm.StartPosition=FormStartPosition.CenterParent;
				Frm.ShowDialog();
				Frm.Close();
				Frm.Dispose();
			}
			// Raised for every index once any action above has run.
			MenuCompleteArgs Event = new MenuCompleteArgs(menuItemtn.Index, menuItemtn.Text);
			OnEventMenuCompleteDone(Event);
		}		
		/// <summary>
		/// Click handler of the folder-node menu, dispatching on the indexes that
		/// dbTreeView1_MouseDown assigns.
		/// </summary>
		private void treeView1MenuItem_Click(object sender, System.EventArgs e)
		{
			MenuItem menuItemtn = sender as MenuItem;
			if(menuItemtn.Index == 0)
			{
				CreateNewFolder();
			}
			if(menuItemtn.Index == 2) //Rename Folder
			{
				RenameFolder();
			}
			if(menuItemtn.Index == 4) //Angi Prosjektmappe
			{
				DoSetupFolder();
			}
			if(menuItemtn.Index == 6) //Del mappestruktur, fra 'utvalgt mappe og undermapper' med valnetix.
			{
				ShareFolders(false);
			}
			if(menuItemtn.Index == 8) //Synkroniser Prosjektmappe(r)
			{
				ReportFolders(false);
			}
			if(menuItemtn.Index == 10) //Åpne lokal nedlastet/synkronisert mappe i Windows Explorer
			{
				TreeNode tNode = dbTreeView1.SelectedNode;
				var nodeTag = tNode.Tag as ProjectNodeTag;
                string MyFilename = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag, "");
				// Same disk checks as the project menu; here a LocalPath is opened as it is,
				// without the tree path.
				if(nodeTag.LocalPath == null)
				{
					if(MyFilename == "")
					{
						string ProjectFolderNotSet = Bw_Common.CommonCmd.GetLanguageValue("Projectfolder not set", "BwCommon", "ProjectFolderNotSet", UserLng);
						string FolderNotFoundMark = Bw_Common.CommonCmd.GetLanguageValue("Folder Not Found", "BwCommon", "FolderNotFoundMark", UserLng);
						MessageBox.Show(ProjectFolderNotSet, FolderNotFoundMark, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					DirectoryInfo mdi = new DirectoryInfo(MyFilename + "\\" + tNode.FullPath);
					if(mdi.Exists == false)
					{
						string ProjectFolderNotFound = Bw_Common.CommonCmd.GetLanguageValue("Projectfolder: [#] not found", "BwCommon", "ProjectFolderNotFound", UserLng);
						ProjectFolderNotFound = ProjectFolderNotFound.Replace("[#]", "<" + MyFilename + "\\" + tNode.FullPath + ">");
						ProjectFolderNotFound = ProjectFolderNotFound.Replace(@"\n", "\r\n");
						string FolderNotFoundMark = Bw_Common.CommonCmd.GetLanguageValue("Folder Not Found", "BwCommon", "FolderNotFoundMark", UserLng);
						MessageBox.Show(ProjectFolderNotFound, FolderNotFoundMark, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				else
				{
					MyFilename = nodeTag.LocalPath;
					DirectoryInfo mdi = new DirectoryInfo(nodeTag.LocalPath);
					if(mdi.Exists == false)
					{
						string ProjectFolderNotFound = Bw_Common.CommonCmd.GetLanguageValue("Projectfolder: [#] not found", "BwCommon", "ProjectFolderNotFound", UserLng);
						ProjectFolderNotFound = ProjectFolderNotFound.Replace("[#]", "<"+nodeTag.LocalPath+">");
						ProjectFolderNotFound = ProjectFolderNotFound.Replace(@"\n", "\r\n");
						string FolderNotFoundMark = Bw_Common.CommonCmd.GetLanguageValue("Folder Not Found", "BwCommon", "FolderNotFoundMark", UserLng);
						MessageBox.Show(ProjectFolderNotFound, FolderNotFoundMark, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
				}
				if(MyFilename != "")
				{
					try
					{
						Process fBrowser = null;
						if(nodeTag.LocalPath == null)fBrowser=Process.Start(MyFilename + "\\" + tNode.FullPath);
						else fBrowser=Process.Start(MyFilename);
					}
					catch (System.Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
			}
            if (menuItemtn.Index == 12)
            {
            }
			if(menuItemtn.Index == 14)//Setup
			{
				ShowSetup();
			}
			// Index 16 is visible only for disk-only folders and shares them with the server.
			if(menuItemtn.Index == 16)//Nye Mapper(er), Lastes opp automatisk til Valnetix
			{
				ShareNewFolder();
			}
			if(menuItemtn.Index == 18)//Update (Refresh)
			{
				RefreshAndRecreateSelectedFolderAndSubs();
			}
			// Shows the shell properties of the node's disk folder, LocalPath or catalog plus tree
			// path.
			if(menuItemtn.Index == 20)//Mappeegenskaper
			{
				TreeNode tNode = dbTreeView1.SelectedNode;
				var nodeTag = tNode.Tag as ProjectNodeTag;
				string MyFilename = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag, "");
				try
				{
					if(nodeTag.LocalPath == null)Bw_Common.ShellCls.ShowFileProperties(MyFilename + "\\" + tNode.FullPath);
					else Bw_Common.ShellCls.ShowFileProperties(nodeTag.LocalPath);
				}
				catch(System.Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
			// Opens the folder compare setup for this server folder.
			if(menuItemtn.Index == 22)//Compare Mappe(r) Setup
			{
				TreeNode FromNode = dbTreeView1.SelectedNode;
				TreeNode node = FromNode;

				var nodeTag = FromNode.Tag as ProjectNodeTag;
				FrmFolderCompare Frm = new FrmFolderCompare();
				Frm.SetLanguage(UserLng);
				Frm.SetFolderId(nodeTag.ProjectNumber, nodeTag.Id, FromNode.Text, FromNode.FullPath);
				Frm.ShowDialog();
				Frm.Close();
				Frm.Dispose();
			}
            // Opens the capture list import for this server folder with the stored credentials.
            if (menuItemtn.Index == 24)//Import Capture
            {
                TreeNode FromNode = dbTreeView1.SelectedNode;
                TreeNode node = FromNode;
                var ctag = FromNode.Tag as ProjectNodeTag;
                var nodeTag = FromNode.Tag as ProjectNodeTag;
                string LocalDir = ctag.LocalPath;
                FrmCaptureImport frm = new FrmCaptureImport();
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.ShowInTaskbar = true;
                frm.ProjectNumber = ctag.ProjectNumber;
                frm.SelectedBwDirectory = ctag.Id;
                frm._password = _password;
                frm._username = _userName;
                frm.ShowDialog();
                frm.Close();
                frm.Dispose();
            }
			// Release: walks up to the topmost ancestor that still has a LocalPath, where the user
			// assigned a folder, clears LocalPath there and below, and reloads. Example: assigned
			// at A with A > B > C and released from C, the walk passes B and A and stops when A's
			// parent has none.
			if(menuItemtn.Index == 26)
			{
				TreeNode FromNode = dbTreeView1.SelectedNode;

				TreeNode node = FromNode;

				var ctag = FromNode.Tag as ProjectNodeTag;
				var nodeTag = FromNode.Tag as ProjectNodeTag;
				string LocalDir = ctag.LocalPath;
				while(FromNode.Parent != null)
				{
					FromNode = FromNode.Parent;
					ctag = FromNode.Tag as ProjectNodeTag;
					if(ctag.LocalPath == null)
					{
						FromNode = node;
						ctag = nodeTag;
						break;
					}
					node = FromNode;
					nodeTag = ctag;
				}

				ClearUserNodes(FromNode);
				dbTreeView1.SelectedNode = FromNode;
				RefreshAndRecreateSelectedFolderAndSubs();
				SelectedNodeArgs SelEvent = new SelectedNodeArgs(dbTreeView1.SelectedNode, dbTreeView1.SelectedNode.Tag as ProjectNodeTag);
				OnSelectedNode(SelEvent);
			}
			MenuCompleteArgs Event = new MenuCompleteArgs(menuItemtn.Index, menuItemtn.Text);
			OnEventMenuCompleteDone(Event);
		}

        private void button1_Click(object sender, EventArgs e)
        {
		}

        /// <summary>
        /// Selection handler: removes a lone placeholder, loads the node through CreateFileList
        /// under a wait cursor, then tells the host. Nodes already loaded return early inside
        /// CreateFileList.
        /// </summary>
        private void dbTreeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if(IsDragging)
			{
				IsDragging = false;
				return;
			}
			if(_showFolders)
			{
				if(e.Node.Nodes.Count == 1)
				{
					if(e.Node.Nodes[0].Text == string.Empty)
					{
						e.Node.Nodes[0].Remove();
					}
				}
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				CreateFileList(e.Node, true);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			if(!_showFolders)return;
			SelectedNodeArgs Event = new SelectedNodeArgs(e.Node, e.Node.Tag as ProjectNodeTag);
			OnSelectedNode(Event);
		}

		/// <summary>
		/// Loads only when the sole child is a placeholder; an already loaded node simply expands.
		/// </summary>
		private void dbTreeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if(IsDragging)return;
			if(!_showFolders)return;
			if(e.Node.Nodes.Count == 1)
			{
				if(e.Node.Nodes[0].Text == string.Empty)
				{
					e.Node.Nodes[0].Remove();
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					CreateFileList(e.Node, true);
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}
			}
		}

		/// <summary>
		/// In no-folders mode the double click is the selection signal, and nothing is loaded.
		/// </summary>
		private void dbTreeView1_DoubleClick(object sender, System.EventArgs e)
		{
			if(_showFolders)return;
			if(dbTreeView1.SelectedNode == null) return;
			TreeNode tNode = dbTreeView1.SelectedNode;
			SelectedNodeArgs Event = new SelectedNodeArgs(tNode, tNode.Tag as ProjectNodeTag);
			OnSelectedNode(Event);
		}

		/// <summary>
		/// Points node and all its descendants at folders under path, each child at path plus its
		/// text, with red icons where the folder exists and online-only icons where it does not.
		/// </summary>
		void UpdateUserNodes(TreeNode node, string path)
		{
			var nodeTag = node.Tag as ProjectNodeTag;
			DirectoryInfo di = new DirectoryInfo(path);
			if(di.Exists)
			{
				node.SelectedImageKey = "directory_open_red.png";
				node.ImageKey = "directory_closed_Red.png";
				string FolderShared = Bw_Common.CommonCmd.GetLanguageValue("Folder is Shared.\nExists both Local and at Valnetix", "BwProjectInfo", "FolderShared", UserLng).Replace(@"\n", "\n");
				node.ToolTipText = FolderShared;
			}
			else
			{
				node.ImageKey = "bim_directory_closed_y.png";
				node.SelectedImageKey = "bim_directory_open_y.png";
				string FolderOnValnetix = Bw_Common.CommonCmd.GetLanguageValue("Folder is on Valnetix", "BwProjectInfo", "FolderOnValnetix", UserLng).Replace(@"\n", "\n");
				node.ToolTipText = FolderOnValnetix;
			}
			nodeTag.LocalPath = path;
			foreach(TreeNode n in node.Nodes)
			{
				UpdateUserNodes(n, path + "\\" + n.Text);
			}
		}

		/// <summary>
		/// Removes LocalPath from node and every descendant, which puts them back on catalog-based
		/// paths.
		/// </summary>
		void ClearUserNodes(TreeNode node)
		{
			var nodeTag = node.Tag as ProjectNodeTag;
			nodeTag.LocalPath = null;
			foreach(TreeNode n in node.Nodes)
			{
				ClearUserNodes(n);
			}
		}

        /// <summary>
        /// Case-insensitive lookup like DoesFolderExist, in a session the caller holds.
        /// </summary>
        private BwWrapper.dk.valnetix.ws.DirVW getFolderFromBw(string ProjectNumber, BwWrapper.dk.valnetix.ws.DirVW ParentDirectory, string FolderName)
		{
            BwWrapper.dk.valnetix.ws.DirVW[] CurDirs;
			CurDirs = _valnetix.GetSubDirectories(ProjectNumber, ParentDirectory.id);
			foreach(BwWrapper.dk.valnetix.ws.DirVW d1 in CurDirs)
			{
				if(d1.title.ToUpper() == FolderName.ToUpper())
					return d1;
			}
			CurDirs = null;
			return null;
		}
		void RecurseFolders(DirectoryInfo dir)
		{
			foreach(DirectoryInfo d in dir.GetDirectories())
			{
				RecurseFolders(d);
			}
		}
		/// <summary>
		/// Handles drops on the tree: a dropped folder assigns or releases a local folder, and
		/// files go to the host for upload or are copied to disk for disk-only targets.
		/// </summary>
		private void dbTreeView1_DragDrop(object sender, DragEventArgs e)
		{
			IsDragging = false;

			TreeView tv = sender as System.Windows.Forms.TreeView;
			Point  pt = tv.PointToClient(new Point(e.X, e.Y));
			TreeNode orgNode = tv.SelectedNode;
			TreeNode selectedNode = tv.GetNodeAt(pt);
			// The drop target becomes the selection; it is put back when no file is accepted.
			tv.SelectedNode = selectedNode;
			if(selectedNode == null)return;
			var nodeTag = selectedNode.Tag as ProjectNodeTag;

			if(nodeTag.IsProject)
			{
				string s = Bw_Common.CommonCmd.GetLanguageValue("Cannot perform this operation directly on a project. \n\t Please select a file folder.", "BwCommon", "InfoNotOnAProject", UserLng);
				s = s.Replace(@"\n\t", "\n\t");
				System.Windows.Forms.MessageBox.Show(s, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
			}
			else
			{
                string UploadFilesToFolder = Bw_Common.CommonCmd.GetLanguageValue("Upload [?] File(s) to folder: \n [#]", "BwCommon", "UploadFilesToFolder", UserLng);
				UploadFilesToFolder = UploadFilesToFolder.Replace(@"\n", "\n\t");
                string UploadMark = Bw_Common.CommonCmd.GetLanguageValue("Upload", "BwCommon", "UploadMark", UserLng);
				// Disk-only targets (Id -1) use the copy wording, since their files go to disk
				// instead of the server.
				if(nodeTag.Id == -1)
				{
					UploadFilesToFolder = Bw_Common.CommonCmd.GetLanguageValue("Copy [?] File(s) to folder: \n [#]", "BwProjectInfo", "CopyFilesToFolder", UserLng);
					UploadFilesToFolder = UploadFilesToFolder.Replace(@"\n", "\n\t");
					UploadMark = Bw_Common.CommonCmd.GetLanguageValue("Copy Files", "BwProjectInfo", "CopyFilesToFolderMark", UserLng);
				}
				// Only the first dropped item that is a folder is handled, and the method returns
				// after it.
				string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop, false);
				if(fileList != null)
				{
					for(int loop=0;loop<fileList.Length;loop++)
					{
						var dirinfo = new DirectoryInfo((fileList[loop]));
						if(dirinfo.Exists == true)
						{
							TreeNode ttNode = selectedNode;
							var ttTag = ttNode.Tag as ProjectNodeTag;
							TreeNode tpNode = ttNode;
							var tpTag = ttNode.Tag as ProjectNodeTag;
							string ltest="";
							ltest = ttTag.LocalPath;
							// Walks up while the parent has a LocalPath; tpTag ends on the topmost
							// node of the assignment, or on the target itself when its parent has
							// none.
							while(ttNode.Parent != null)
							{
								ttNode = ttNode.Parent;
								ttTag = ttNode.Tag as ProjectNodeTag;
								if(ttTag.LocalPath == null)
								{
									ttNode = tpNode;
									ttTag = tpTag;
									break;
								}
								tpNode = ttNode;
								tpTag = ttTag;
							}
							// If the target already lies inside an assignment, the drop releases
							// it from its top instead of assigning a new folder.
							if(tpTag.LocalPath != null)
							{
								ClearUserNodes(ttNode);
								tv.SelectedNode = ttNode;
								RefreshAndRecreateSelectedFolderAndSubs();
								return;
							}
							// Otherwise the dropped folder becomes the target's disk folder and
							// its children map to subfolders of it.
							nodeTag.LocalPath = dirinfo.FullName;
							selectedNode.SelectedImageKey = "directory_open_red.png";
							selectedNode.ImageKey = "directory_closed_Red.png";
							UpdateUserNodes(selectedNode, dirinfo.FullName);
							RefreshAndRecreateSelectedFolderAndSubs();
							SelectedNodeArgs Event1 = new SelectedNodeArgs(tv.SelectedNode, tv.SelectedNode.Tag as ProjectNodeTag);
							OnSelectedNode(Event1);
							return;
						}
					}
				}
				List<BwFileHelper> files = new List<BwFileHelper>();
				// FilterFiles fills files from the drop using the dialog texts passed in; an empty
				// list means nothing to do.
				BwDragDropCls.FilterFiles(sender, e, nodeTag, ref files, true, selectedNode.Text, UploadFilesToFolder, UploadMark);
				if(files.Count == 0)
				{
					tv.SelectedNode = orgNode;
				}
                else if (nodeTag.Id == -1)
                {
                    // Disk-only target: each file is copied into the node's disk folder, LocalPath
                    // or catalog plus tree path, overwriting; a file already at that path is
                    // skipped.
                    string ll = Bw_Common.CommonCmd.GetLocalProjectCatalog("ValnetixProjects", nodeTag, "");
                    foreach (BwFileHelper h in files)
                    {
                        FileInfo fi = new FileInfo(h.localfilepath + "\\" + h.fileName);
                        string newfn = (nodeTag.LocalPath != null ? nodeTag.LocalPath : ll + "\\" + selectedNode.FullPath) + "\\" + h.fileName;
                        if (fi.FullName != newfn)
                            fi.CopyTo(newfn, true);
                    }
                    var myfiles = new global::System.Collections.ArrayList();
                    BwProjects.EventCompleteArgs tv1 = new BwProjects.EventCompleteArgs("CopyLocal", "Completed", myfiles);
                    OnEventCompleteDone(tv1);
                }
				else
				{
					NodeDropArgs Event = new NodeDropArgs(nodeTag, files);
					OnNodeDropDone(Event);
				}
			}
		}
		private void dbTreeView1_DragEnter(object sender, DragEventArgs e)
		{
			BwDragDropCls.ShowDragStatus(sender, e, IsDragging);
		}
		/// <summary>
		/// Builds the context menu on a right click for the selected node; the Index values must
		/// match the click handlers.
		/// </summary>
		private void dbTreeView1_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
			{
                if (dbTreeView1.SelectedNode == null)
                    return;
				TreeNode tNode = dbTreeView1.SelectedNode;
				var nodeTag = tNode.Tag as ProjectNodeTag;
				ContextMenu contextMenu1 = new ContextMenu();
				MenuItem menuItemtn;
				// Project menu, routed to treeView1MenuItemFolder_Click; with ShowFolders most
				// items are hidden, and the synchronize items are hidden in either mode.
				if(nodeTag.IsProject)
				{
					menuItemtn = new MenuItem();
					menuItemtn.Index = 0;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Set Project Loacation", "BwCommon", "MenuSetProjectLoacation", UserLng);
                    if(ShowFolders) menuItemtn.Visible = false;
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 1;
					menuItemtn.Text = "-";
					if(ShowFolders)menuItemtn.Visible = false;
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 2;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Share folder structure, from 'selected folder and sub folders' with Valnetix", "BwCommon", "MenuShareFolderStructure", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 3;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
						menuItemtn.Index = 4;
                        menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Syncronize with Valnetixb", "BwCommon", "MenuSyncronize", UserLng);
                        menuItemtn.Visible = false;
						menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
						contextMenu1.MenuItems.Add(menuItemtn);
						menuItemtn = new MenuItem();
						menuItemtn.Index = 5;
						menuItemtn.Text = "-";
                        menuItemtn.Visible = false;
						menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
						contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 6;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Open Local Projectfolder In Windows Explorer", "BwCommon", "MenuOpenLocalProjectFolderInWinExplorer", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 7;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					if(ShowFolders)menuItemtn.Visible = false;
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 8;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Update Project Tree", "BwCommon", "MenuUpdateProjectTree", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					if(ShowFolders)menuItemtn.Visible = false;
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 9;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					if(ShowFolders)menuItemtn.Visible = false;
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 10;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Properties", "BwCommon", "MenuProperties", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItemFolder_Click);
					if(ShowFolders)menuItemtn.Visible = false;
					contextMenu1.MenuItems.Add(menuItemtn);
					contextMenu1.Show(dbTreeView1, dbTreeView1.PointToClient(Cursor.Position));
				}
				else
				{
					// Disk-only folders hide the server actions and show the share item, index 16,
					// instead.
					bool DrugDropMoveArea = false;
					if(nodeTag.Id == -1)DrugDropMoveArea = true;
					menuItemtn = new MenuItem();
					menuItemtn.Visible = !DrugDropMoveArea;
					menuItemtn.Index = 0;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Create New Folder", "BwCommon", "MenuCreateNewFolder", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = !DrugDropMoveArea;
					menuItemtn.Index = 1;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = !DrugDropMoveArea;
					menuItemtn.Index = 2;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Rename Folder", "BwCommon", "MenuRenameFolder", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = !DrugDropMoveArea;
					menuItemtn.Index = 3;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 4;
					menuItemtn.Visible = false;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Set Project Loacation", "BwCommon", "MenuSetProjectLoacation", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 5;
					menuItemtn.Visible = false;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = !DrugDropMoveArea;
					menuItemtn.Index = 6;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Share folder structure, from 'selected folder and sub folders' with Valnetix", "BwCommon", "MenuShareFolderStructure", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = !DrugDropMoveArea;
					menuItemtn.Index = 7;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 8;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Syncronize with Valnetix", "BwCommon", "MenuSyncronize", UserLng);
                    menuItemtn.Visible = false;
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 9;
					menuItemtn.Text = "-";
                    menuItemtn.Visible = false;
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 10;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Open Local Projectfolder In Windows Explorer", "BwCommon", "MenuOpenLocalProjectFolderInWinExplorer", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 11;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = !DrugDropMoveArea;
					menuItemtn.Index = 12;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("List files in 'Selected folder' and  'Sub folders' from Valnetix.", "BwCommon", "MenuListAllFiles", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = !DrugDropMoveArea;
					menuItemtn.Index = 13;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 14;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Properties", "BwCommon", "MenuProperties", UserLng);
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = DrugDropMoveArea;
					menuItemtn.Index = 15;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Visible = DrugDropMoveArea;
					menuItemtn.Index = 16;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Share With Valnetix", "BwCommon", "MenuBwShare", UserLng).Replace(@"\n", "");
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 17;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 18;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Refresh", "BwCommon", "MenuRefresh", UserLng).Replace(@"\n", "");
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 19;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 20;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Folder Properties", "BwCommon", "MenuFolderProperties", UserLng).Replace(@"\n", "");
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 21;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 22;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Compare Folders - Setup", "BwCommon", "MenuFolderCompareSetup", UserLng).Replace(@"\n", "");
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 23;
					menuItemtn.Text = "-";
					menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
					contextMenu1.MenuItems.Add(menuItemtn);
					menuItemtn = new MenuItem();
					menuItemtn.Index = 24;
                    menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Import Capture List", "BwCommon", "ImportCaptureList", UserLng).Replace(@"\n", "");
                    menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
                    contextMenu1.MenuItems.Add(menuItemtn);
                    // The release items appear only for nodes inside a user-assigned folder.
                    if (nodeTag.LocalPath != null)
					{
						menuItemtn = new MenuItem();
						menuItemtn.Index = 25;
						menuItemtn.Text = "-";
                        menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
						contextMenu1.MenuItems.Add(menuItemtn);
						menuItemtn = new MenuItem();
						menuItemtn.Index = 26;
                        menuItemtn.Text = Bw_Common.CommonCmd.GetLanguageValue("Release Folder", "BwCommon", "MenuReleaseFolder", UserLng).Replace(@"\n", "");
                        menuItemtn.Click += new EventHandler(treeView1MenuItem_Click);
						contextMenu1.MenuItems.Add(menuItemtn);
					}
					contextMenu1.Show(dbTreeView1, dbTreeView1.PointToClient(Cursor.Position));
				}

			}
		}

		private void dbTreeView1_KeyDown(object sender, KeyEventArgs e)
		{
			// F5 reloads the selected folder from the server.
			if(e.KeyCode == Keys.F5)
			{
				RefreshAndRecreateSelectedFolderAndSubs();
			}
		}
		/// <summary>
		/// The watcher raises its events on the UI thread through SynchronizingObject, so the tree
		/// can be changed here directly. It watches the catalog of the project of AddTopProject,
		/// the first root (TopNode is only the first visible node).
		/// </summary>
		private void fileSystemWatcher1_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			// Project icon first, then the node walk with the full path and change type; Changed
			// matches neither Deleted nor Created, so it only recolours.
			SetTopNodeIcon();
			if(_overrideProjectFolder)
			{
				RefreshStatusInAllNodes(dbTreeView1.Nodes, 1, _localProjectDir, e.FullPath, e.ChangeType.ToString(), false);
			}
			else
			{
				if(dbTreeView1.TopNode != null)RefreshStatusInAllNodes(dbTreeView1.Nodes[0].Nodes, 1, _localProjectDir, e.FullPath, e.ChangeType.ToString(), false);
			}
		}

		private void fileSystemWatcher1_Created(object sender, System.IO.FileSystemEventArgs e)
		{
			// Same walk as Changed; a Created type can add a node under the folder's parent on
			// disk.
			SetTopNodeIcon();
			if(_overrideProjectFolder)
			{
				RefreshStatusInAllNodes(dbTreeView1.Nodes, 1, _localProjectDir, e.FullPath, e.ChangeType.ToString(), false);
			}
			else
			{
				if(dbTreeView1.TopNode != null)RefreshStatusInAllNodes(dbTreeView1.Nodes[0].Nodes, 1, _localProjectDir, e.FullPath, e.ChangeType.ToString(), false);
			}
		}

		private void fileSystemWatcher1_Deleted(object sender, System.IO.FileSystemEventArgs e)
		{
			// A Deleted type can remove a disk-only node.
			SetTopNodeIcon();
			if(_overrideProjectFolder)
			{
				RefreshStatusInAllNodes(dbTreeView1.Nodes, 1, _localProjectDir, e.FullPath, e.ChangeType.ToString(), false);
			}
			else
			{
				if(dbTreeView1.TopNode != null)RefreshStatusInAllNodes(dbTreeView1.Nodes[0].Nodes, 1, _localProjectDir, e.FullPath, e.ChangeType.ToString(), false);
			}
		}

		private void fileSystemWatcher1_Renamed(object sender, System.IO.RenamedEventArgs e)
		{
			// The new path is passed; Renamed is neither Deleted nor Created, so nodes are only
			// recoloured.
			SetTopNodeIcon();
			if(_overrideProjectFolder)
			{
				RefreshStatusInAllNodes(dbTreeView1.Nodes, 1, _localProjectDir, e.FullPath, e.ChangeType.ToString(), false);
			}
			else
			{
				if(dbTreeView1.TopNode != null)RefreshStatusInAllNodes(dbTreeView1.Nodes[0].Nodes, 1, _localProjectDir, e.FullPath, e.ChangeType.ToString(), false);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the image keys registered here are the names used for icons, and the
		/// watcher reports directory names and last writes in all subfolders, raising its events
		/// through this control.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BwProjects));
			this.imlstBW = new System.Windows.Forms.ImageList(this.components);
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.button1 = new System.Windows.Forms.Button();
			this.lblShareInfo = new System.Windows.Forms.Label();
			this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
			this.dbTreeView1 = new DbTreeView();
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
			this.SuspendLayout();
			// 
			// imlstBW
			// 
			this.imlstBW.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlstBW.ImageStream")));
			this.imlstBW.TransparentColor = System.Drawing.Color.Transparent;
			this.imlstBW.Images.SetKeyName(0, "workspace_root_open.gif");
			this.imlstBW.Images.SetKeyName(1, "project_closed.gif");
			this.imlstBW.Images.SetKeyName(2, "directory_open.gif");
			this.imlstBW.Images.SetKeyName(3, "directory_closed.gif");
			this.imlstBW.Images.SetKeyName(4, "ProjectBoth.Png");
			this.imlstBW.Images.SetKeyName(5, "ProjectLocal.Png");
			this.imlstBW.Images.SetKeyName(6, "ProjectBothRed.png");
			this.imlstBW.Images.SetKeyName(7, "ProjectLocalRed.png");
			this.imlstBW.Images.SetKeyName(8, "directory_closed_b.png");
			this.imlstBW.Images.SetKeyName(9, "directory_open_b.png");
			this.imlstBW.Images.SetKeyName(10, "FolderShared.png");
			this.imlstBW.Images.SetKeyName(11, "FolderShared - Red.png");
			this.imlstBW.Images.SetKeyName(12, "directory_closed_mixed.png");
			this.imlstBW.Images.SetKeyName(13, "directory_open_mixed.png");
			this.imlstBW.Images.SetKeyName(14, "directory_closed_Red.png");
			this.imlstBW.Images.SetKeyName(15, "directory_open_red.png");
			this.imlstBW.Images.SetKeyName(16, "directory_closed_b - red.png");
			this.imlstBW.Images.SetKeyName(17, "directory_open_b - red.png");
			this.imlstBW.Images.SetKeyName(18, "bim_directory_closed_y.png");
			this.imlstBW.Images.SetKeyName(19, "bim_directory_open_b.png");
			this.imlstBW.Images.SetKeyName(20, "bim_directory_open_mixed.png");
			this.imlstBW.Images.SetKeyName(21, "bim_directory_open_y.png");
			this.imlstBW.Images.SetKeyName(22, "bim_folder_blue.gif");
			this.imlstBW.Images.SetKeyName(23, "bim_folder_yellow_blue.gif");
			this.imlstBW.Images.SetKeyName(24, "bim_project_yellow_green.gif");
			this.imlstBW.Images.SetKeyName(25, "bim_project_yellow_red.gif");
			this.imlstBW.Images.SetKeyName(26, "bim_directory_closed_b.png");
			this.imlstBW.Images.SetKeyName(27, "bim_directory_closed_mixed.png");
			// 
			// treeView1
			// 
			this.treeView1.AllowDrop = true;
			this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView1.HideSelection = false;
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imlstBW;
			this.treeView1.Location = new System.Drawing.Point(0, 306);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size(200, 163);
			this.treeView1.TabIndex = 0;
			this.treeView1.Visible = false;
			this.treeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
			this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
			this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
			this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(147, 17);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(79, 44);
			this.button1.TabIndex = 1;
			this.button1.Text = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// lblShareInfo
			// 
			this.lblShareInfo.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblShareInfo.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblShareInfo.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblShareInfo.Location = new System.Drawing.Point(64, 138);
			this.lblShareInfo.Name = "lblShareInfo";
			this.lblShareInfo.Size = new System.Drawing.Size(212, 52);
			this.lblShareInfo.TabIndex = 3;
			this.lblShareInfo.Text = "Vennligst vent....\r\nDeler Mapper med Valnetix....";
			this.lblShareInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblShareInfo.Visible = false;
			// 
			// fileSystemWatcher1
			// 
			this.fileSystemWatcher1.EnableRaisingEvents = true;
			this.fileSystemWatcher1.IncludeSubdirectories = true;
			this.fileSystemWatcher1.NotifyFilter = ((System.IO.NotifyFilters)((System.IO.NotifyFilters.DirectoryName | System.IO.NotifyFilters.LastWrite)));
			this.fileSystemWatcher1.SynchronizingObject = this;
			this.fileSystemWatcher1.Changed += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Changed);
			this.fileSystemWatcher1.Created += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Created);
			this.fileSystemWatcher1.Deleted += new System.IO.FileSystemEventHandler(this.fileSystemWatcher1_Deleted);
			this.fileSystemWatcher1.Renamed += new System.IO.RenamedEventHandler(this.fileSystemWatcher1_Renamed);
			// 
			// dbTreeView1
			// 
			this.dbTreeView1.AllowDrop = true;
			this.dbTreeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dbTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dbTreeView1.HideSelection = false;
			this.dbTreeView1.ImageIndex = 0;
			this.dbTreeView1.ImageList = this.imlstBW;
			this.dbTreeView1.Location = new System.Drawing.Point(0, 0);
			this.dbTreeView1.Name = "dbTreeView1";
			this.dbTreeView1.SelectedImageIndex = 0;
			this.dbTreeView1.ShowNodeToolTips = true;
			this.dbTreeView1.Size = new System.Drawing.Size(344, 469);
			this.dbTreeView1.TabIndex = 2;
			this.dbTreeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.dbTreeView1_BeforeExpand);
			this.dbTreeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.dbTreeView1_AfterSelect);
			this.dbTreeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dbTreeView1_DragDrop);
			this.dbTreeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dbTreeView1_DragEnter);
			this.dbTreeView1.DoubleClick += new System.EventHandler(this.dbTreeView1_DoubleClick);
			this.dbTreeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dbTreeView1_KeyDown);
			this.dbTreeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dbTreeView1_MouseDown);
			// 
			// BwProjects
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblShareInfo);
			this.Controls.Add(this.dbTreeView1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.treeView1);
			this.Name = "BwProjects";
			this.Size = new System.Drawing.Size(344, 469);
			((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
			this.ResumeLayout(false);

		}

	}
}
