/*
 * Dialog that shows newly shared files in the embedded bwFiles1 grid, lets the user edit their
 * properties, and hides itself on OK. SetWsTipsConnection and SetupGrid store the connection
 * settings and credentials on bwFiles1. FillData later reads those credentials to log in, so it
 * must be called after setup. FillData resolves each input helper to a server file record, either
 * directly by ID or by name and folder through GetUnknownFile and SearchUnknownFile. It then adds
 * one freshly filled helper per found file to the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace BwUserSynkCtrl
{
    public partial class EditMetaSharedFiles : Form
    {

        public EditMetaSharedFiles()
        {
            InitializeComponent();
        }

        public void SetWsTipsConnection(string Appname, int UserWnTipsId)
        {
            bwFiles1.Appname = Appname;
            bwFiles1.UserWnTipsId = UserWnTipsId;
        }


        public void SetupGrid(string FileName, string UserName, string Password, System.Collections.ArrayList UserLanguage, string LocalProjectDir, string ProjectNumber)
        {
            // Each caption is looked up by section and key for the user's languages, with the
            // first argument as the fallback text.
            this.Text = Bw_Common.CommonCmd.GetLanguageValue("Newly Shared Files", "BwCommon", "NewSharedFilesDialog", UserLanguage);
            btnOK.Text = Bw_Common.CommonCmd.GetLanguageValue("OK", "BwCommon", "btnOK", UserLanguage);
            // The looked-up text may hold a literal backslash-n sequence; replacing it with a
            // newline keeps this caption on two lines like the designer text.
            btnSharedEditFileinfo.Text = Bw_Common.CommonCmd.GetLanguageValue("OK", "BwExtendedWorkspace", "btnProperties", UserLanguage).Replace("\\n","\n");
            bwFiles1.UserName = UserName;
            bwFiles1.Password = Password;
            bwFiles1.SetLanguage(UserLanguage);
            bwFiles1.SetupGrid(FileName, LocalProjectDir, ProjectNumber);

            string sHeader = Bw_Common.CommonCmd.GetLanguageValue("Valnetix Folder", "BwCommon", "BWGrid-FolderLong", UserLanguage);
            // A localized folder column bound to the Bw_Folder field is added only after
            // bwFiles1.SetupGrid has set up the grid.
            BwWrapper.BwDbFields dbfields = new BwWrapper.BwDbFields(sHeader, "Bw_Folder", "String", true, "AllCells", new List<BwWrapper.BwDbLookupFields>());
            bwFiles1.AddColumn(dbfields,5);
        }

        /// <summary>
        /// Returns the first search hit whose server directory ID equals DirId, or null when the
        /// search finds nothing or no hit matches. The search uses only the bare file name, so
        /// C:\work\a.txt searches for a.txt, and each candidate costs one GetFileDirectory call.
        /// </summary>
        public BwWrapper.dk.valnetix.ws.FileVW GetUnknownFile(BwWrapper.ValneTixBLL _valnetix, string ProjectNumber, int DirId, string FileName)
        {
            BwWrapper.dk.valnetix.ws.FileVW gksFile = null;
            BwWrapper.dk.valnetix.ws.FileVW[] files = SearchUnknownFile(_valnetix, ProjectNumber, Path.GetFileName(FileName));
            if (files == null)
                return gksFile;

            if (files.Length == 0)
                return gksFile;

            foreach (BwWrapper.dk.valnetix.ws.FileVW f in files)
            {
                BwWrapper.dk.valnetix.ws.DirVW dir = _valnetix.GetFileDirectory(f.id);
                if (dir.id == DirId)
                {
                    gksFile = f;
                    break;
                }
            }

            return gksFile;
        }

        public BwWrapper.dk.valnetix.ws.FileVW[] SearchUnknownFile(BwWrapper.ValneTixBLL _valnetix, string ProjectNumber, string filename)
        {
            // The query object carries only the name, so matching is by name within ProjectNumber;
            // any exception from the service is swallowed and the empty array is returned instead.
            BwWrapper.dk.valnetix.ws.FileVW file = new BwWrapper.dk.valnetix.ws.FileVW();
            BwWrapper.dk.valnetix.ws.FileVW[] files = new BwWrapper.dk.valnetix.ws.FileVW[0];

            file.name = filename;

            try
            {
                files = _valnetix.SearchFiles(ProjectNumber, file);
            }
            catch
            { }

            return files;
        }

        public void FillData(List<BwWrapper.BwFileHelper> Fdata)
        {
            // Each call opens its own session; if login fails nothing is added and no error is
            // reported.
            BwWrapper.ValneTixBLL _valnetix = new BwWrapper.ValneTixBLL(BwWrapper.ValneTixBLL.EndPoint);
            string status = "";
            if (_valnetix.Login(bwFiles1.UserName, bwFiles1.Password, ref status))
            {
                long SizeTotal = 0;
                int fCount = 0;
                foreach (BwWrapper.BwFileHelper fhelper in Fdata)
                {
                    // Helpers with an empty file name are skipped.
                    if (fhelper.fileName != "")
                    {
                        BwWrapper.dk.valnetix.ws.FileVW fileVW = null;

                        // Find by name if File Id is unknown
                        if (fhelper.fileid == -1)
                        {                           
                          fileVW = GetUnknownFile(_valnetix, fhelper.projectnumber, fhelper.folderid, fhelper.fileName);
                        }
                        else
                        {
                          fileVW = _valnetix.GetFile(fhelper.projectnumber, fhelper.fileid, false);
                        }

                        // Files the server cannot resolve are left out of the grid.
                        if (fileVW != null)
                        {
                            BwWrapper.BwFileHelper BwFileHelper = new BwWrapper.BwFileHelper();
                            BwWrapper.BwMetods m = new BwWrapper.BwMetods();
                            m.FillMetaStructure(ref BwFileHelper, fileVW);

                            // These location fields are copied from the input helper after
                            // FillMetaStructure, so the grid gets the caller's project, folder and
                            // paths.
                            BwFileHelper.projectnumber = fhelper.projectnumber;
                            BwFileHelper.folderid = fhelper.folderid;
                            BwFileHelper.filepath = fhelper.filepath;
                            BwFileHelper.localfilepath = fhelper.localfilepath;
                            
                            fCount++;
                            long FileSize = (long)(Math.Floor(fhelper.size / 1024d));
                            SizeTotal += fhelper.size;

                            bwFiles1.AddFile(BwFileHelper, false, false);
                        }
                    }
                }
                _valnetix.Logout();
            }
        }

        private void EditMetaSharedFiles_Load(object sender, EventArgs e)
        {

        }

        private void btnSharedEditFileinfo_Click(object sender, EventArgs e)
        {
            bwFiles1.EditProperties();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Hiding rather than closing keeps the form and its grid contents alive for the caller
            // to reuse.
            this.Hide();
        }

    }
}
