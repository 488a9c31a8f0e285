namespace BwIntegrator
{
    public partial class ValnetixCtrl : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private BSE.Windows.Forms.Panel panel1;
        private BSE.Windows.Forms.XPanderPanelList xPanderPanelList1;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel1;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel2;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel3;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel4;
        private BSE.Windows.Forms.XPanderPanel xPanderPanel6;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private BwProjectCtrl.BwProjects bwProjects;
        private LabelGradient labelGradient1;
        private BwProjectCtrl.BwProjects bwProjects1;
        private BwLoginCtrl.BwLogin bwLogin1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private BwProjectCtrl.BwProjects bwFolders;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private BwFilesCtrl.BwFiles bwFiles1;
        private LabelGradient labelGradient2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkIncludeZipPath;
        private System.Windows.Forms.CheckBox chkAutoRoadFilter;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Button btnAddRoadFiles;
        private System.Windows.Forms.Button btnMakeZip;
        private System.Windows.Forms.TextBox txtZipFileName;
        private System.Windows.Forms.Label lblPackageDescription;
        private System.Windows.Forms.Label lblPackageName;
        private System.Windows.Forms.Button btnAddOtherFiles;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ListView lvPandG;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnDeleteFileTypes;
        private System.Windows.Forms.Button btnSelectFiletypes;
        private System.Windows.Forms.ListView lvPredefFiles;
        private System.Windows.Forms.ListView lvQue;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtSearchFile;
        private System.Windows.Forms.Label lblSearchName;
        private LabelGradient labelGradient3;
        private System.Windows.Forms.ListView lvFileSearchResult;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private LabelGradient labelGradient4;
        private LabelGradient labelGradient5;
        private System.Windows.Forms.ListView lvOvervokningInternal;
        private System.Windows.Forms.ListView lvOvervokningUser;
        private System.Windows.Forms.Button btnAddFind;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnSok;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.SplitContainer splitContainer7;
        private LabelGradient labelGradient8;
        private System.Windows.Forms.ListView lvFileSearch;
        private System.Windows.Forms.ListView lvFileSearchSynq;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.PictureBox pictureDownload;
        private System.Windows.Forms.PictureBox pictureUpload;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnFilesAdd;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.PictureBox pictureExit;
        private System.Windows.Forms.PictureBox pictureNormal;
        private System.Windows.Forms.PictureBox pictureMax;
        private System.Windows.Forms.ImageList ImgLstLocal;
        private System.Windows.Forms.Timer WsCheck;

        private System.Drawing.Point distanceFormMouse;
        private int distanceSplitter;
        private ListViewColumnSorter lvwColumnSorter;
        private ValnetixCtrl.EventCompleteEventHandler eventCompleteHandler;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
