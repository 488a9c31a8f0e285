/*
 * Shows a list of newly shared files with their server-side metadata so the user can review and
 * edit it. The caller first passes connection and login details (SetWsTipsConnection, SetupGrid),
 * which the embedded BwFiles grid then holds, and then calls FillData with local file entries.
 * FillData logs in, looks up each file's server record by id or, when the id is unknown, by a name
 * search narrowed to the entry's folder. It adds each record it finds to the grid and logs out at
 * the end. FilePairProperties is a separate holder pairing a file name with rows of
 * column-to-value maps.
 */
using System;
using System.Windows.Forms;
using Bw_Common;
using System.Collections;
using System.Collections.Generic;

namespace BwFilesCtrl
{
  public class EditMetaSharedFiles : System.Windows.Forms.Form
  {
    private BwFilesCtrl.BwFiles bwFiles1;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private ImageList imageList1;
    private Button btnSharedEditFileinfo;
    private Button btnOK;
    
    public EditMetaSharedFiles()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }
    /// <summary>
    /// Passes the application name and user id on to the grid; it stores them and does nothing
    /// else.
    /// </summary>
    public void SetWsTipsConnection(string Appname, int UserWnTipsId)
    {
      bwFiles1.Appname = Appname;
      bwFiles1.UserWnTipsId = UserWnTipsId;
    }
    /// <summary>
    /// Localizes the window and buttons, gives the grid the credentials and language, and builds
    /// the grid before adding the folder column to it.
    /// </summary>
    public void SetupGrid(string FileName, string UserName, string Password,
                                                ArrayList UserLanguage,
                                                string LocalProjectDir,
                                                string ProjectNumber)
    {
      this.Text = CommonCmd.GetLanguageValue("Newly Shared Files", "BwCommon", "NewSharedFilesDialog", UserLanguage);
      btnOK.Text = CommonCmd.GetLanguageValue("OK", "BwCommon", "btnOK", UserLanguage);
      // The translated text can contain a literal backslash-n; Replace turns it into a real line
      // break so the button caption spans two lines.
      btnSharedEditFileinfo.Text = CommonCmd.GetLanguageValue("Edit File \n Information", "BwExtendedWorkspace", "btnProperties", UserLanguage).Replace("\\n", "\n");
      bwFiles1.UserName = UserName;
      bwFiles1.Password = Password;
      bwFiles1.SetLanguage(UserLanguage);
      bwFiles1.SetupGrid(FileName, LocalProjectDir, ProjectNumber);
      string tekst = CommonCmd.GetLanguageValue("Valnetix Folder", "BwCommon", "BWGrid-FolderLong", UserLanguage);
      // Defines the folder column: a header text, a field name, a type name, a flag, an auto-size
      // mode and an empty lookup list, then inserts it at position 5.
      BwWrapper.BwDbFields column = new BwWrapper.BwDbFields(tekst, "Bw_Folder", "String", true, "AllCells", new List<BwWrapper.BwDbLookupFields>());
      bwFiles1.AddColumn(column, 5);
    }

    /// <summary>
    /// Finds the server record for a file the client has no id for. It searches the project by file
    /// name, skips null entries, entries with id 0 and entries whose size is known (above -1) but
    /// differs from LocalFileSize, then asks the server for each remaining file's directory. Only a
    /// candidate whose directory id equals DirId is assigned to the result, and the loop stops
    /// there; when nothing matches, null is returned.
    /// </summary>
    public BwWrapper.dk.valnetix.ws.FileVW GetUnknownFile(BwWrapper.ValneTixBLL _valnetix , string ProjectNumber , int DirId , string fPath , string fName , long LocalFileSize , long VersionToCheckFor , DateTime FileTimeToCheckFor)
    { 
        BwWrapper.dk.valnetix.ws.FileVW _returnFile = null; _returnFile = null;
        bool foundFile = false;
        string filepath = fPath + "\\" + fName;

        // An empty array, rather than an exception, comes back when the search fails.
        BwWrapper.dk.valnetix.ws.FileVW[] FilesArray = SearchUnknownFile(_valnetix, ProjectNumber, fName);


        if (FilesArray == null) return _returnFile;
        if (FilesArray.Length == 0) return _returnFile;


        foreach (BwWrapper.dk.valnetix.ws.FileVW SearchedFile in FilesArray)
        {
            if (SearchedFile == null) continue;
            if (SearchedFile.id == 0 ) continue;


            //Hvis en søgning giver flere matches - skal vi finde den som matcher bedst.

            //Hvis vi i søgining ikke gav filstørrelse med, skal vi ikke begrænse godkendelse til det..
            if (SearchedFile.size > -1)
              if (SearchedFile.size != LocalFileSize) continue;


            //Søgningen finder dokumentet i alle mapper, og for de ikke umiddelbart åbenlyse sager, skal vise Directory på filen
            //forespørgelsen kommer fra.
            BwWrapper.dk.valnetix.ws.DirVW currDir = _valnetix.GetFileDirectory(SearchedFile.id);

            // For example, if the name matches files in directories 12 and 40 and DirId is 40, the
            // file in directory 40 is the one returned.
            if (currDir.id == DirId)
            {
                _returnFile = SearchedFile; break;
            }
            else
            {
                //Men er der mere en 1 matchning, skal vi se om vi IKKE kan gennemskue det på filnavnet og dokumentstr.

                if (FilesArray.Length > 1)
                {

                    // The server time is converted to local time so it can be compared with the
                    // local file time.
                    DateTime SearchedFile_LastTimeDate = SearchedFile.metadata.mdate.ToLocalTime();


                    DateTime tmp2 = SearchedFile_LastTimeDate;  //Linux med et hav af ticks <--...
                    DateTime tmp = FileTimeToCheckFor;         //De lokale med de få (vi har trimmet derind
                    // Both times are cut to whole minutes, dropping seconds and ticks, so they are
                    // compared at the same precision.
                    DateTime tmpToCheck = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, tmp.Minute, 0);
                    DateTime tmp2ToCheck = new DateTime(tmp2.Year, tmp2.Month, tmp2.Day, tmp2.Hour, tmp2.Minute, 0);


                    int DateCheckResult = BwWrapper.BwUserSynkCls.New_CompareFileDates(tmp2ToCheck, tmpToCheck);

                    


                    if (DateCheckResult >= 0)
                    {
                        if (tmpToCheck.Subtract(tmp2ToCheck).Minutes < -5)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }

        return _returnFile;
    }
   

    /// <summary>
    /// Runs a name-only search by sending a FileVW template with just name set. Any exception from
    /// the service is caught, so callers get an empty array, never an exception.
    /// </summary>
    public BwWrapper.dk.valnetix.ws.FileVW[] SearchUnknownFile(BwWrapper.ValneTixBLL _valnetix, string ProjectNumber, string filename)
    {
        BwWrapper.dk.valnetix.ws.FileVW tmpFile = new BwWrapper.dk.valnetix.ws.FileVW();
        BwWrapper.dk.valnetix.ws.FileVW[] _returnFile = new BwWrapper.dk.valnetix.ws.FileVW[0];
        
        tmpFile.name = filename;
        try
        {
            _returnFile = _valnetix.SearchFiles(ProjectNumber, tmpFile);
        }
        catch{}

        return _returnFile; 
    }
      
      
    /// <summary>
    /// Uses one login session for the whole list and logs out after the loop. Entries with an empty
    /// file name are skipped. When fileid is -1, the record is found through GetUnknownFile;
    /// otherwise it is fetched directly by id. Results that are null or have id 0 are left out.
    /// </summary>
    public void FillData(List<BwWrapper.BwFileHelper> Fdata)
    {
        BwWrapper.ValneTixBLL _valnetix = new BwWrapper.ValneTixBLL(BwWrapper.ValneTixBLL.EndPoint);
        string LogInStatus = "";
        _valnetix.Login(bwFiles1.UserName, bwFiles1.Password, ref LogInStatus);
        long TotalsizeInKb = 0;
        int DokCount = 0;
        foreach (BwWrapper.BwFileHelper fs in Fdata)
        {
            if (fs.fileName == "") continue;


            BwWrapper.dk.valnetix.ws.FileVW metafile = null;
            if (fs.fileid == -1)
                metafile = GetUnknownFile(_valnetix, fs.projectnumber, fs.folderid, fs.localfilepath, fs.fileName, fs.size, 1, DateTime.Now);
            else
                metafile = _valnetix.GetFile(fs.projectnumber, fs.fileid, false);



            if (metafile == null) continue;
            if (metafile.id == 0) continue;
            
            if (metafile != null)
            {
                // The metadata comes from the server record, but the project number, folder id and
                // paths are taken from the local entry, so the grid row keeps the caller's
                // location.
                BwWrapper.BwFileHelper tmpStructure = new BwWrapper.BwFileHelper();
                BwWrapper.BwMetods tmpfunctions = new BwWrapper.BwMetods();
                tmpfunctions.FillMetaStructure(ref tmpStructure, metafile);
                tmpStructure.projectnumber = fs.projectnumber;
                tmpStructure.folderid = fs.folderid;
                tmpStructure.filepath = fs.filepath;
                tmpStructure.localfilepath = fs.localfilepath;

                DokCount++;
                long Docsizeinkb = (long)System.Math.Floor(fs.size / 1024.0);
                TotalsizeInKb = TotalsizeInKb + fs.size;

                bwFiles1.AddFile(tmpStructure, false, false);
            }
        }
        _valnetix.Logout();
    }
    #region Form init stuff
    private void EditMetaSharedFiles_Load(object sender, EventArgs e)
    {
    }

    private void btnSharedEditFileinfo_Click(object sender, EventArgs e)
    {
      bwFiles1.EditProperties();
    }

    /// <summary>
    /// Hiding, rather than closing, keeps the form and its grid alive, so the caller can still read
    /// from it after OK.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
      this.Hide();
    }    
    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMetaSharedFiles));
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.btnSharedEditFileinfo = new System.Windows.Forms.Button();
      this.btnOK = new System.Windows.Forms.Button();
      this.bwFiles1 = new BwFilesCtrl.BwFiles();
      this.SuspendLayout();
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "Green Sea Turtle.jpg");
      this.imageList1.Images.SetKeyName(1, "Oryx Antelope.jpg");
      this.imageList1.Images.SetKeyName(2, "Autumn Leaves.jpg");
      this.imageList1.Images.SetKeyName(3, "Toco Toucan.jpg");
      this.imageList1.Images.SetKeyName(4, "Desert Landscape.jpg");
      this.imageList1.Images.SetKeyName(5, "Garden.jpg");
      this.imageList1.Images.SetKeyName(6, "green_arrow1.png");
      this.imageList1.Images.SetKeyName(7, "Back.png");
      this.imageList1.Images.SetKeyName(8, "Files-text.png");
      this.imageList1.Images.SetKeyName(9, "Users.png");
      this.imageList1.Images.SetKeyName(10, "Download.Bmp");
      this.imageList1.Images.SetKeyName(11, "Misc_icon_export1_579.jpg");
      this.imageList1.Images.SetKeyName(12, "Misc_icon_ark2_2439.jpg");
      this.imageList1.Images.SetKeyName(13, "Misc_icon_window_fullscreen_2229.jpg");
      this.imageList1.Images.SetKeyName(14, "System_icon_Home_326.jpg");
      this.imageList1.Images.SetKeyName(15, "Hardware_icon_Printer_Blue_384.jpg");
      this.imageList1.Images.SetKeyName(16, "Misc_icon_db_update_2511.jpg");
      this.imageList1.Images.SetKeyName(17, "Exe.png");
      this.imageList1.Images.SetKeyName(18, "Misc_icon_Blue_Atom_2254.jpg");
      this.imageList1.Images.SetKeyName(19, "Misc_icon_LaST_Cobalt_Zip_Folder_1778.jpg");
      this.imageList1.Images.SetKeyName(20, "Misc_icon_PwrBtnBlue_1879.jpg");
      this.imageList1.Images.SetKeyName(21, "Misc_icon_web_2_2222.jpg");
      this.imageList1.Images.SetKeyName(22, "Emotions_Smile_icon_YAZOO_SMILIES_BIG_SMILE_3021.jpg");
      this.imageList1.Images.SetKeyName(23, "Misc_icon_web_3_2223.jpg");
      this.imageList1.Images.SetKeyName(24, "Misc_icon_folder_tar_2616.jpg");
      this.imageList1.Images.SetKeyName(25, "Misc_icon_folder_web_2584.jpg");
      this.imageList1.Images.SetKeyName(26, "Stop.png");
      this.imageList1.Images.SetKeyName(27, "Misc_icon_OK_1847.jpg");
      this.imageList1.Images.SetKeyName(28, "move.gif");
      this.imageList1.Images.SetKeyName(29, "Run.ico");
      this.imageList1.Images.SetKeyName(30, "Dimensions.ico");
      this.imageList1.Images.SetKeyName(31, "Forward.png");
      this.imageList1.Images.SetKeyName(32, "Dimensions.ico");
      this.imageList1.Images.SetKeyName(33, "My-Documents.ico");
      this.imageList1.Images.SetKeyName(34, "section.png");
      this.imageList1.Images.SetKeyName(35, "openFolder.ico");
      // 
      // btnSharedEditFileinfo
      // 
      this.btnSharedEditFileinfo.ImageIndex = 25;
      this.btnSharedEditFileinfo.ImageList = this.imageList1;
      this.btnSharedEditFileinfo.Location = new System.Drawing.Point(12, 12);
      this.btnSharedEditFileinfo.Name = "btnSharedEditFileinfo";
      this.btnSharedEditFileinfo.Size = new System.Drawing.Size(125, 40);
      this.btnSharedEditFileinfo.TabIndex = 23;
      this.btnSharedEditFileinfo.Text = "Edit\r\nFile Information";
      this.btnSharedEditFileinfo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.btnSharedEditFileinfo.UseVisualStyleBackColor = true;
      this.btnSharedEditFileinfo.Click += new System.EventHandler(this.btnSharedEditFileinfo_Click);
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Location = new System.Drawing.Point(781, 429);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(77, 25);
      this.btnOK.TabIndex = 24;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // bwFiles1
      // 
      this.bwFiles1.ActAsDropClient = false;
      this.bwFiles1.ActAsMonitor = false;
      this.bwFiles1.AllowDropFiles = true;
      this.bwFiles1.AllowUploadFiles = true;
      this.bwFiles1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.bwFiles1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.bwFiles1.Location = new System.Drawing.Point(12, 58);
      this.bwFiles1.Name = "bwFiles1";
      this.bwFiles1.OverrideProjectFolder = false;
      this.bwFiles1.Password = "";
      this.bwFiles1.ShowLocalFolder = true;
      this.bwFiles1.Size = new System.Drawing.Size(846, 365);
      this.bwFiles1.TabIndex = 0;
      this.bwFiles1.UserName = "";
      // 
      // EditMetaSharedFiles
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(870, 466);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnSharedEditFileinfo);
      this.Controls.Add(this.bwFiles1);
      this.Name = "EditMetaSharedFiles";
      this.Text = "Newly Shared Files";
      this.Load += new System.EventHandler(this.EditMetaSharedFiles_Load);
      this.ResumeLayout(false);

    }

    #endregion
  }
  /// <summary>
  /// Holds a file name together with a list of rows, each row a dictionary from column name to
  /// value. Both properties can be replaced wholesale.
  /// </summary>
  public class FilePairProperties
  {
    private string _filename;
    private System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> _RowCols =
      new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>();

    public string Filename
    {
      get { return _filename; }
      set { _filename = value; }
    }

    public System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> RowCols
    {
      get { return _RowCols; }
      set { _RowCols = value; }
    }
  }
}
