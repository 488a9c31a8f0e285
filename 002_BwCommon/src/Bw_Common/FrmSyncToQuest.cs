/*
 * Builds the dialog in code. The caller sets fht, calls SetupDialog and SetLanguage, shows the
 * form, and then reads InitFolder and SelectedCmdIndex. Only Finish writes those two results, so
 * closing by Cancel, Esc or the title bar leaves them at "" and 0. When no folder is passed to
 * SetupDialog, the default is looked up from fht, so fht must be set first.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using BwWrapper;

namespace Bw_Common
{
	// The local folder choice behind CommonCmd.GetUserSelectionFileDialog. InitFolder is the
	// chosen folder ("" = cancelled); SelectedCmdIndex is 0 (cancelled), 1 (the folder is the
	// project's root: the server's sub-folders are kept below it) or 2 (only this folder).
	public class FrmSyncToQuest : Form
	{
		/// <summary>
		/// The project node used for the default folder lookup in SetupDialog.
		/// </summary>
		public ProjectNodeTag fht;
		public string Username = "";
		public string CmdWindowType = "";
		public string InitFolder = "";
		public int SelectedCmdIndex = 0;
		Label lblInfo = new Label();
		TextBox txtFolder = new TextBox();
		Button btnBrowse = new Button();
		RadioButton rdbSubFolders = new RadioButton();
		RadioButton rdbThisFolder = new RadioButton();
		Button btnTemp = new Button();
		Button btnProjectFolderOverride = new Button();
		Button btnOK = new Button();
		Button btnCancel = new Button();

		public FrmSyncToQuest()
		{
			lblInfo.SetBounds(12, 12, 396, 20);
			txtFolder.SetBounds(12, 36, 360, 20);
			btnBrowse.SetBounds(378, 34, 30, 23);
			btnBrowse.Text = "...";
			btnBrowse.Click += btnBrowse_Click;
			rdbSubFolders.SetBounds(12, 64, 396, 20);
			rdbSubFolders.Text = "Project folder, with the server's sub-folders";
			rdbThisFolder.SetBounds(12, 86, 396, 20);
			rdbThisFolder.Text = "This folder only";
			btnTemp.SetBounds(12, 116, 100, 23);
			btnTemp.Text = "Temp Folder";
			// Only fills the box with a Valnetix folder under the user's temp path. The user still
			// confirms with OK.
			btnTemp.Click += delegate { txtFolder.Text = Path.Combine(Path.GetTempPath(), "Valnetix"); };
			btnProjectFolderOverride.SetBounds(118, 116, 130, 23);
			// Stays hidden until SetLanguage gives it a non-empty caption.
			btnProjectFolderOverride.Visible = false;
			// Finishes as option 1 whichever radio button is checked.
			btnProjectFolderOverride.Click += delegate { Finish(1); };
			btnOK.SetBounds(254, 116, 75, 23);
			btnOK.Text = "OK";
			// A checked rdbSubFolders gives 1. Otherwise the result is 2.
			btnOK.Click += delegate { Finish(rdbSubFolders.Checked ? 1 : 2); };
			btnCancel.SetBounds(333, 116, 75, 23);
			btnCancel.Text = "Cancel";
			// Closes without Finish, so the results stay "" and 0.
			btnCancel.Click += delegate { Close(); };
			ClientSize = new System.Drawing.Size(420, 151);
			Controls.AddRange(new Control[] { lblInfo, txtFolder, btnBrowse, rdbSubFolders, rdbThisFolder, btnTemp, btnProjectFolderOverride, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		// ActiveButton: 1 project folder with sub-folders, 2 this folder only. UserLockedFolder is
		// the folder to start from; without it, the project's folder from ProjectInfo.Txt.
		public void SetupDialog(bool allowTempDir, int ActiveButton, string UserLockedFolder, bool allowEditDefaultFolder, int FilesToProcess)
		{
			btnTemp.Visible = allowTempDir;
			// Any value other than 2, such as 0 or 1, selects the sub-folder option. The pair of
			// lines keeps exactly one radio button checked.
			rdbSubFolders.Checked = ActiveButton != 2;
			rdbThisFolder.Checked = ActiveButton == 2;
			// Null or empty falls back to the ValnetixProjects folder derived from fht.
			if (string.IsNullOrEmpty(UserLockedFolder))
				txtFolder.Text = CommonCmd.GetLocalProjectCatalog("ValnetixProjects", fht, "");
			else
				txtFolder.Text = UserLockedFolder;
			// A read-only box can still change through the Temp button when that button is shown.
			txtFolder.ReadOnly = !allowEditDefaultFolder;
			btnBrowse.Enabled = allowEditDefaultFolder;
			// For 3 files the label reads "<3> file(s)". Zero or less leaves it blank.
			if (FilesToProcess > 0)
				lblInfo.Text = "<" + FilesToProcess.ToString() + "> file(s)";
		}

		public void SetLanguage(string WindowText, string UseFolderInfoOverride, ArrayList UserLng)
		{
			Text = WindowText;
			btnProjectFolderOverride.Text = UseFolderInfoOverride;
			// An empty caption keeps the override button hidden.
			btnProjectFolderOverride.Visible = UseFolderInfoOverride != "";
			CommonCmd.GetOrSetLanguageValue(btnOK, "BwCommon", "btnOK", UserLng);
			CommonCmd.GetOrSetLanguageValue(btnCancel, "BwCommon", "btnCancel", UserLng);
		}

		void btnBrowse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = txtFolder.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				txtFolder.Text = dlg.SelectedPath;
			dlg.Dispose();
		}

		void Finish(int CmdIndex)
		{
			// The text is taken as typed, without checking the folder. An empty box gives "", the
			// same value a cancel leaves.
			InitFolder = txtFolder.Text;
			SelectedCmdIndex = CmdIndex;
			Close();
		}
	}
}
