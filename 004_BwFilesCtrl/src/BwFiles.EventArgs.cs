using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using BwWrapper;

namespace BwFilesCtrl
{
    public partial class BwFiles : UserControl
    {
        // The metadata template last read by SetupGrid, as JSON text and parsed.
        private string _cachedmetatemplate = "";
        private Newtonsoft.Json.Linq.JArray _cachedmetatemplateArr = null;

        public delegate void ProgressDoneEventHandler(object sender, ProgressDoneArgs e);

        /// <summary>Progress of a listing: a percent and a status text.</summary>
        public class ProgressDoneArgs : EventArgs
        {
            public readonly int percent;
            public readonly string status;
            public ProgressDoneArgs(int Percent, string Status)
            {
                percent = Percent;
                status = Status;
            }
        }

        public delegate void UpDownEventHandler(object sender, UpDownArgs e);

        /// <summary>End of a transfer or other action: its reason, a status and the files concerned.</summary>
        public class UpDownArgs : EventArgs
        {
            public readonly string reason;
            public readonly string status;
            public readonly ArrayList files;
            public UpDownArgs(string Reason, string Status, ArrayList Files)
            {
                reason = Reason;
                status = Status;
                files = Files;
            }
        }

        public delegate void SelectedFileEventHandler(object sender, SelectedFileArgs e);

        /// <summary>The file a left click selected.</summary>
        public class SelectedFileArgs : EventArgs
        {
            public readonly string fileName;
            public readonly string projectnumber;
            public readonly int folderid;
            public readonly int fileid;
            public SelectedFileArgs(string FileName, string Projectnumber, int Folderid, int Fileid)
            {
                fileName = FileName;
                projectnumber = Projectnumber;
                folderid = Folderid;
                fileid = Fileid;
            }
        }

        /// <summary>
        /// Sends the values edited in the grid to the server, row by row, as EditProperties does
        /// with the values of its dialog; the cells keep the pasted display values.
        /// </summary>
        private void doDirectUpdateMeta(List<DataGridViewRow> Rows, List<FilePropertyBinder> Values)
        {
            if (Rows.Count == 0) return;
            BwEnums BwEnum = new BwEnums();
            ValneTixBLL bww = new ValneTixBLL(ValneTixBLL.EndPoint);
            string LoginRefToken = "";
            bww.Login(_userName, _password, ref LoginRefToken);
            foreach (DataGridViewRow row in Rows)
            {
                BwFileHelper file = null;
                BwLoadedFilesDict.TryGetValue((int)row.Cells[2].Value, out file);
                if (file == null) continue;
                List<BwMetaField> UpdatedList = new List<BwMetaField>();
                foreach (DataGridViewCell cell in row.Cells)
                {
                    string NewValue = "";
                    string NewDisplayValue = "";
                    if (GetUpdatedValues(Values, cell.OwningColumn.Name, ref NewValue, ref NewDisplayValue))
                        UpdatedList.Add(new BwMetaField(cell.OwningColumn.Name, NewValue));
                }
                if (UpdatedList.Count == 0) continue;
                BwEnum.NEW_BwUpdateMeta(bww, file.projectnumber, file.fileid, UpdatedList, file.locked);
                if (Appname != "")
                    SaveActionToTipsWs("MetadataEdit|" + Appname + "|" + _userName + "|" + file.projectnumber + "|" + file.foldername + "|" + file.folderid.ToString() + "|" + file.fileName + "|" + file.fileid.ToString());
            }
            bww.Logout();
        }
    }
}
