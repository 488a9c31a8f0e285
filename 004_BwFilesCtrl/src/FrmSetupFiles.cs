/*
 * Reads three file-open options from a shared registry section when the form is constructed, lets
 * the user change them, and writes them back only when OK is clicked. Both buttons hide the form
 * instead of closing it, so the same instance can be shown again with its current control state.
 * SetLanguage can be called after construction to replace the captions.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Bw_Common;

namespace BwFilesCtrl
{
    public partial class FrmSetupFiles : Form
    {
        ArrayList UserLng = new ArrayList();
        public FrmSetupFiles()
        {
            InitializeComponent();
            // Convert.ToBoolean accepts the "True"/"False" text that btnOK_Click writes with
            // bool.ToString; any other stored text throws.
            string s = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Files", "ShowOpenFilesWindow", "False");
            ChkShowOpenWindow.Checked = System.Convert.ToBoolean(s);

            int iSelect = 0;
            s = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Files", "ActiveViewerType", "0");
            iSelect = System.Convert.ToInt32(s);

            // Stored viewer codes are 0 user select, 1 AutoVue, 2 LeadTools; any other number
            // leaves the designer default, user select, checked.
            if (iSelect == 0) rdbViewUserSelect.Checked = true;
            if (iSelect == 1) rdbViewOracle.Checked = true;
            if (iSelect == 2) rdbViewRasterex.Checked = true;

            s = RegistryHelper.GetSetting2(@"Software\CyvovoMibeRo\Valnetix\Common\", "Files", "ShowExtendedFiledata", "False");
            chkShowExtendedFiledata.Checked = System.Convert.ToBoolean(s);
        }

        public void SetLanguage(string WindowText, ArrayList UserLanguage)
        {
            // An empty WindowText keeps the designer title.
            if (WindowText != "") this.Text = WindowText;

            UserLng = UserLanguage;

            CommonCmd.GetOrSetLanguageValue(groupBox1, "BwOptionsFiles","GrpFileopen", UserLng);
            CommonCmd.GetOrSetLanguageValue(ChkShowOpenWindow, "BwOptionsFiles", "SetupFilesDialogChk", UserLng);//Vis valg window før filen åbnes
            CommonCmd.GetOrSetLanguageValue(groupBox2, "BwOptionsFiles", "GrpView", UserLng);
            CommonCmd.GetOrSetLanguageValue(rdbViewUserSelect, "BwOptionsFiles", "ViewUserSelect", UserLng);
            CommonCmd.GetOrSetLanguageValue(rdbViewOracle, "BwOptionsFiles", "ViewOracle", UserLng);
            CommonCmd.GetOrSetLanguageValue(rdbViewRasterex, "BwOptionsFiles", "ViewLeadTool", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnOK, "BwCommon", "btnOK", UserLng);
            CommonCmd.GetOrSetLanguageValue(btnCancel, "BwCommon", "btnCancel", UserLng);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string subDir = @"Software\CyvovoMibeRo\Valnetix\Common\";

            RegistryHelper.SaveSetting2(subDir, "Files", "ShowOpenFilesWindow", ChkShowOpenWindow.Checked.ToString());

            int iSelect = 0;
            // The three radio buttons share groupBox2, so one of them is checked and sets the
            // index that the constructor reads back.
            if (rdbViewUserSelect.Checked) iSelect = 0;
            if (rdbViewOracle.Checked) iSelect = 1;
            if (rdbViewRasterex.Checked) iSelect = 2;

            RegistryHelper.SaveSetting2(subDir, "Files", "ActiveViewerType", iSelect.ToString());
            RegistryHelper.SaveSetting2(subDir, "Files", "ShowExtendedFiledata", chkShowExtendedFiledata.Checked.ToString());

            this.Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void FrmSetupFiles_Load(object sender, EventArgs e)
        {
        }
    }
}
