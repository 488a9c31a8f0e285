using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BwWrapper
{
    /// <summary>
    /// Modeless progress window that runs ClsUpDownWorker's download or upload on a
    /// BackgroundWorker. DoDownloadFiles and DoUploadFiles return at once; when the run ends,
    /// Completed is raised on the UI thread and the window closes.
    /// </summary>
    public class FrmFileUpDownBackWorker : Form
    {
        public int _Backups = 0;
        public bool _KeepBWDateTime = false;
        public bool _CheckMD5Hash = false;
        public bool _CheckTime = false;
        public bool _HideBackupFiles = false;
        public string _LogFilename = "";

        private Label lblFile = new Label();
        private ProgressBar progressBar = new ProgressBar();
        private PictureBox picPreview = new PictureBox();
        private Button btnCancel = new Button();
        private BackgroundWorker bg = new BackgroundWorker();
        private ClsUpDownWorker worker = new ClsUpDownWorker();
        private List<BwFileHelper> files;
        private string reason = "";
        private bool cancelled = false;

        /// <summary>
        /// completedReason is "DownLoadDone" or "UploadDone"; completedFiles is the list after
        /// the run (for an upload only the files that were sent); completedStatus is "OK",
        /// "Cancelled" or the error message.
        /// </summary>
        public class CompletedArgs : EventArgs
        {
            public readonly string completedReason;
            public readonly List<BwFileHelper> completedFiles;
            public readonly object completedStatus;
            public CompletedArgs(string Reason, List<BwFileHelper> Files, object Status)
            {
                completedReason = Reason;
                completedFiles = Files;
                completedStatus = Status;
            }
        }
        public delegate void CompletedEventHandler(object sender, CompletedArgs e);
        public event CompletedEventHandler Completed;

        public FrmFileUpDownBackWorker()
        {
            lblFile.SetBounds(12, 9, 360, 20);
            progressBar.SetBounds(12, 32, 360, 20);
            picPreview.SetBounds(12, 60, 360, 200);
            btnCancel.SetBounds(297, 268, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Click += delegate { Close(); };
            ClientSize = new Size(384, 301);
            Controls.AddRange(new Control[] { lblFile, progressBar, picPreview, btnCancel });
            bg.WorkerReportsProgress = true;
            bg.WorkerSupportsCancellation = true;
            // The worker's events come on the worker thread; ReportProgress brings them to the UI.
            worker.prg += delegate (object sender, ClsUpDownWorker.ProgressEventArgs e) { bg.ReportProgress(Math.Min(100, Math.Max(0, e.prgValue)), e); };
            bg.ProgressChanged += Bg_ProgressChanged;
            bg.RunWorkerCompleted += Bg_RunWorkerCompleted;
            // Cancel, or closing the window, while it runs cancels the run; the window closes when
            // the run ends.
            FormClosing += delegate (object sender, FormClosingEventArgs e)
            {
                if (bg.IsBusy)
                {
                    cancelled = true;
                    bg.CancelAsync();
                    e.Cancel = true;
                }
            };
        }

        public void SetLanguage(string text, ArrayList lng)
        {
            if (text != "") Text = text;
            CommonUtils.GetOrSetLanguageValue(btnCancel, "BwCommon", "btnCancel", lng);
        }

        /// <summary>
        /// Downloads the entries into their localfilepath, with previews; the entries are updated
        /// in place.
        /// </summary>
        public void DoDownloadFiles(string UserName, string Password, ref List<BwFileHelper> BwFiles)
        {
            files = BwFiles;
            reason = "DownLoadDone";
            bg.DoWork += delegate { worker.DoDownloadFiles(UserName, Password, ref files, true, _Backups, _CheckMD5Hash, _KeepBWDateTime, _HideBackupFiles, _LogFilename, bg); };
            bg.RunWorkerAsync();
        }

        public void DoUploadFiles(string UserName, string Password, ref List<BwFileHelper> BwFiles)
        {
            files = BwFiles;
            reason = "UploadDone";
            bg.DoWork += delegate { worker.DoUploadFiles(UserName, Password, ref files, _CheckMD5Hash, _CheckTime, bg); };
            bg.RunWorkerAsync();
        }

        private void Bg_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ClsUpDownWorker.ProgressEventArgs p = (ClsUpDownWorker.ProgressEventArgs)e.UserState;
            progressBar.Value = e.ProgressPercentage;
            lblFile.Text = p.prgCount + "/" + p.maxCount + "  " + p.BW_fileinfo.fileName + "  " + FileUtils.FormatSize(p.BW_fileinfo.size, false);
            if (System.IO.File.Exists(p.previewfile)) new FileUtils().ReadImageFromFile(p.previewfile, picPreview, false);
        }

        private void Bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object status = e.Error != null ? e.Error.Message : cancelled ? "Cancelled" : "OK";
            if (Completed != null) Completed(this, new CompletedArgs(reason, files, status));
            Close();
        }
    }
}
