/*
 * Builds a fixed-size dialog in code. It shows the stored common folder, lets the user type or
 * browse for another, and writes the text back under RegKey on OK. Cancel or Esc closes it without
 * saving.
 */
using System;
using System.Windows.Forms;

namespace Bw_Common
{
	// First-run dialog: the common folder (BW_Language, BW_Templates, BW_Setup), saved as
	// Configuration\Folder, where RegistryHelper.GetCommonFilesFolder reads it.
	public class FrmCommonSetup : Form
	{
		/// <summary>
		/// GetSetting2 and SaveSetting2 both receive this same string, so the read and the write
		/// hit the same key.
		/// </summary>
		const string RegKey = @"Software\CyvovoMibeRo\Valnetix\Common\";
		TextBox txtFolder = new TextBox();
		Button btnBrowse = new Button();
		Button btnOK = new Button();
		Button btnCancel = new Button();

		public FrmCommonSetup()
		{
			Label lblFolder = new Label();
			lblFolder.SetBounds(12, 15, 90, 20);
			lblFolder.Text = "Common Folder:";
			txtFolder.SetBounds(105, 12, 270, 20);
			// Prefills with the saved folder, or with an empty box when nothing is stored yet.
			txtFolder.Text = RegistryHelper.GetSetting2(RegKey, "Configuration", "Folder", "");
			btnBrowse.SetBounds(381, 10, 30, 23);
			btnBrowse.Text = "...";
			btnBrowse.Click += btnBrowse_Click;
			btnOK.SetBounds(255, 44, 75, 23);
			btnOK.Text = "OK";
			btnOK.Click += btnOK_Click;
			btnCancel.SetBounds(336, 44, 75, 23);
			btnCancel.Text = "Cancel";
			// Cancel closes through DialogResult alone, with no handler, so nothing is written.
			btnCancel.DialogResult = DialogResult.Cancel;
			ClientSize = new System.Drawing.Size(423, 79);
			Controls.AddRange(new Control[] { lblFolder, txtFolder, btnBrowse, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Text = "Common Setup";
		}

		void btnBrowse_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			// Opens the browser at the current text so the present choice is shown first.
			dlg.SelectedPath = txtFolder.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
				txtFolder.Text = dlg.SelectedPath;
			dlg.Dispose();
		}

		void btnOK_Click(object sender, EventArgs e)
		{
			// The text passes through CommonCmd.StripLastBackSpace before it is stored. It is not
			// checked for existence, and an empty box is saved as empty.
			RegistryHelper.SaveSetting2(RegKey, "Configuration", "Folder", CommonCmd.StripLastBackSpace(txtFolder.Text));
			Close();
		}
	}
}
