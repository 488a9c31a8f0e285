using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Bw_Common;

namespace BwProjectCtrl
{
    /// <summary>
    /// The synchronization options, kept under Software\CyvovoMibeRo\Valnetix\Common\Synchronization
    /// where the sync jobs read them. The defaults are those of the readers.
    /// </summary>
    public class FrmSyncSetup : Form
    {
        /// <summary>
        /// Key and Section, with the value names below, make up the registry location. Save writes
        /// the same six names the constructor reads, so a renamed value must be changed in both
        /// places.
        /// </summary>
        const string Key = @"Software\CyvovoMibeRo\Valnetix\Common\";
        const string Section = "Synchronization";
        private CheckBox chkShowSyncToWindow = new CheckBox();
        private Label lblVersions = new Label();
        private NumericUpDown numVersions = new NumericUpDown();
        private CheckBox chkKeepBWDateTime = new CheckBox();
        private CheckBox chkUseMD5Hash = new CheckBox();
        private CheckBox chkHideBackupFiles = new CheckBox();
        private Label lblLogFilename = new Label();
        private TextBox txtLogFilename = new TextBox();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public FrmSyncSetup()
        {
            chkShowSyncToWindow.SetBounds(12, 12, 360, 20);
            chkShowSyncToWindow.Text = "Ask for the local folder before synchronizing";
            lblVersions.SetBounds(12, 40, 250, 20);
            lblVersions.Text = "Number of local versions to keep";
            numVersions.SetBounds(270, 38, 60, 20);
            // Minimum stays at its default 0, so the range is 0 to 99. A stored count outside it
            // makes the Value assignment in the constructor throw.
            numVersions.Maximum = 99;
            chkKeepBWDateTime.SetBounds(12, 66, 360, 20);
            chkKeepBWDateTime.Text = "Keep the Valnetix date on downloaded files";
            chkUseMD5Hash.SetBounds(12, 92, 360, 20);
            chkUseMD5Hash.Text = "Compare files by MD5 hash";
            chkHideBackupFiles.SetBounds(12, 118, 360, 20);
            chkHideBackupFiles.Text = "Hide backup files";
            lblLogFilename.SetBounds(12, 146, 360, 18);
            lblLogFilename.Text = "Log file";
            txtLogFilename.SetBounds(12, 166, 360, 20);
            btnOK.SetBounds(216, 200, 75, 23);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            // Click runs Save before the dialog closes with OK. Enter reaches it too through
            // AcceptButton, while Cancel and Esc close without writing anything.
            btnOK.Click += delegate { Save(); };
            btnCancel.SetBounds(297, 200, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            ClientSize = new Size(384, 235);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Text = "Options";
            Controls.AddRange(new Control[] { chkShowSyncToWindow, lblVersions, numVersions, chkKeepBWDateTime, chkUseMD5Hash,
                chkHideBackupFiles, lblLogFilename, txtLogFilename, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // Values come back as text. The booleans must read True or False and the count must be
            // a whole number, or Convert throws and the form is not created.
            chkShowSyncToWindow.Checked = Convert.ToBoolean(RegistryHelper.GetSetting2(Key, Section, "ShowSyncToWindow", "True"));
            numVersions.Value = Convert.ToInt32(RegistryHelper.GetSetting2(Key, Section, "NumberOfLocalVersions", "0"));
            chkKeepBWDateTime.Checked = Convert.ToBoolean(RegistryHelper.GetSetting2(Key, Section, "KeepBWDateTime", "True"));
            chkUseMD5Hash.Checked = Convert.ToBoolean(RegistryHelper.GetSetting2(Key, Section, "UseMD5Hash", "True"));
            chkHideBackupFiles.Checked = Convert.ToBoolean(RegistryHelper.GetSetting2(Key, Section, "HideBackupFiles", "True"));
            txtLogFilename.Text = RegistryHelper.GetSetting2(Key, Section, "LogFilename", "");
        }

        public void SetLanguage(string WindowText, ArrayList UserLng)
        {
            Text = WindowText;
            // The lookup keys in BwOptions repeat the registry value names. The buttons use the
            // shared BwCommon entries, and the title comes from the caller.
            chkShowSyncToWindow.Text = CommonCmd.GetLanguageValue(chkShowSyncToWindow.Text, "BwOptions", "ShowSyncToWindow", UserLng);
            lblVersions.Text = CommonCmd.GetLanguageValue(lblVersions.Text, "BwOptions", "NumberOfLocalVersions", UserLng);
            chkKeepBWDateTime.Text = CommonCmd.GetLanguageValue(chkKeepBWDateTime.Text, "BwOptions", "KeepBWDateTime", UserLng);
            chkUseMD5Hash.Text = CommonCmd.GetLanguageValue(chkUseMD5Hash.Text, "BwOptions", "UseMD5Hash", UserLng);
            chkHideBackupFiles.Text = CommonCmd.GetLanguageValue(chkHideBackupFiles.Text, "BwOptions", "HideBackupFiles", UserLng);
            lblLogFilename.Text = CommonCmd.GetLanguageValue(lblLogFilename.Text, "BwOptions", "LogFilename", UserLng);
            btnOK.Text = CommonCmd.GetLanguageValue(btnOK.Text, "BwCommon", "btnOK", UserLng);
            btnCancel.Text = CommonCmd.GetLanguageValue(btnCancel.Text, "BwCommon", "btnCancel", UserLng);
        }

        private void Save()
        {
            RegistryHelper.SaveSetting2(Key, Section, "ShowSyncToWindow", chkShowSyncToWindow.Checked.ToString());
            // The decimal Value is written as integer text, so Convert.ToInt32 in the constructor
            // reads it back.
            RegistryHelper.SaveSetting2(Key, Section, "NumberOfLocalVersions", ((int)numVersions.Value).ToString());
            RegistryHelper.SaveSetting2(Key, Section, "KeepBWDateTime", chkKeepBWDateTime.Checked.ToString());
            RegistryHelper.SaveSetting2(Key, Section, "UseMD5Hash", chkUseMD5Hash.Checked.ToString());
            RegistryHelper.SaveSetting2(Key, Section, "HideBackupFiles", chkHideBackupFiles.Checked.ToString());
            RegistryHelper.SaveSetting2(Key, Section, "LogFilename", txtLogFilename.Text);
        }
    }
}
