using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BwWrapper;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace BwFilesCtrl
{
    /// <summary>
    /// Excel files (.xls and .xlsx) through NPOI; reads use the first sheet unless given one. Cells
    /// are read as Excel shows them, trimmed.
    /// </summary>
    public class XlsClass
    {
        public class ProgressEventArgs : EventArgs
        {
            public readonly int prgValue;
            public ProgressEventArgs(int PrgValue)
            {
                prgValue = PrgValue;
            }
        }
        public delegate void ProgressHandler(object sender, ProgressEventArgs e);
        public event ProgressHandler prg;

        // The header row FindExelColumns found; ReadExelDocToGrid reads the rows below it.
        private int headerRow = -1;

        private static ISheet OpenSheet(string FileName, int SheetNo, out IFormulaEvaluator Evaluator)
        {
            IWorkbook wb;
            using (FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                wb = WorkbookFactory.Create(fs);
            Evaluator = wb.GetCreationHelper().CreateFormulaEvaluator();
            return wb.GetSheetAt(SheetNo);
        }

        private static string CellText(IRow Row, int Col, IFormulaEvaluator Evaluator)
        {
            ICell cell = Row == null ? null : Row.GetCell(Col);
            if (cell == null) return "";
            return new DataFormatter().FormatCellValue(cell, Evaluator).Trim();
        }

        /// <summary>
        /// Looks in the first MaxRows rows for the header row: the row holding most of the wanted
        /// names (the first such row on a tie), matched without case. Returns wanted name to sheet
        /// column, in the sheet's column order; names not in that row are left out.
        /// </summary>
        public Dictionary<string, int> FindExelColumns(string FileName, List<string> Columns, int MaxRows)
        {
            IFormulaEvaluator ev;
            ISheet sheet = OpenSheet(FileName, 0, out ev);
            Dictionary<string, int> best = new Dictionary<string, int>();
            for (int r = 0; r < MaxRows; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                Dictionary<string, int> found = new Dictionary<string, int>();
                for (int c = 0; c < row.LastCellNum; c++)
                {
                    string text = CellText(row, c, ev);
                    foreach (string col in Columns)
                    {
                        if (!found.ContainsKey(col) && text != "" && string.Equals(col.Trim(), text, StringComparison.OrdinalIgnoreCase))
                        {
                            found.Add(col, c);
                            break;
                        }
                    }
                }
                if (found.Count > best.Count)
                {
                    best = found;
                    headerRow = r;
                }
            }
            return best;
        }

        /// <summary>
        /// One FilePairProperties per row below the header row (from FirstRow on) whose main
        /// column is not empty: Filename is the main cell, RowCols one dictionary of Header[i] to
        /// the cell in column ColNos[i]. Each row is also listed in Lw ("Status" column first).
        /// </summary>
        public List<FilePairProperties> ReadExelDocToGrid(string FileName, int SheetNo, int MainCol, ArrayList ColNos, List<string> Header, ListView Lw, VistaStyleProgressBar.ProgressBar Progress, int FirstRow)
        {
            List<FilePairProperties> result = new List<FilePairProperties>();
            IFormulaEvaluator ev;
            ISheet sheet = OpenSheet(FileName, SheetNo, out ev);
            int first = Math.Max(FirstRow, headerRow + 1);
            int last = sheet.LastRowNum;
            for (int r = first; r <= last; r++)
            {
                Progress.Value = (r - first + 1) * 100 / (last - first + 1);
                Progress.Refresh();
                IRow row = sheet.GetRow(r);
                string fileName = CellText(row, (int)ColNos[MainCol], ev);
                if (fileName == "") continue;
                Dictionary<string, string> cols = new Dictionary<string, string>();
                ListViewItem lvi = new ListViewItem("Read");
                for (int i = 0; i < ColNos.Count; i++)
                {
                    string value = CellText(row, (int)ColNos[i], ev);
                    cols[Header[i]] = value;
                    lvi.SubItems.Add(value);
                }
                Lw.Items.Add(lvi);
                FilePairProperties fpp = new FilePairProperties();
                fpp.Filename = fileName;
                fpp.RowCols.Add(cols);
                result.Add(fpp);
            }
            return result;
        }

        /// <summary>
        /// Preview: the first MaxRows rows, one list item per sheet row (empty rows too, so an item's
        /// index is its row index), one column per sheet column under its letter.
        /// </summary>
        public void ReadAllExelDocToGrid(string FileName, int MaxRows, ListView Lw)
        {
            IFormulaEvaluator ev;
            ISheet sheet = OpenSheet(FileName, 0, out ev);
            int cols = 0;
            for (int r = 0; r < MaxRows; r++)
                if (sheet.GetRow(r) != null) cols = Math.Max(cols, sheet.GetRow(r).LastCellNum);
            Lw.Items.Clear();
            Lw.Columns.Clear();
            Lw.Columns.Add("", 40);
            for (int c = 0; c < cols; c++)
                Lw.Columns.Add(CellReference.ConvertNumToColString(c), 100);
            for (int r = 0; r < MaxRows; r++)
            {
                ListViewItem lvi = new ListViewItem((r + 1).ToString());
                for (int c = 0; c < cols; c++)
                    lvi.SubItems.Add(CellText(sheet.GetRow(r), c, ev));
                Lw.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Lists the non-empty cells of row HeaderRow (one of the first MaxRows) as the sheet's
        /// column names, with the name as Tag.
        /// </summary>
        public void ReadExelDocSetupTegningsliste(string FileName, int HeaderRow, int MaxRows, ListView Lw)
        {
            if (HeaderRow >= MaxRows) return;
            IFormulaEvaluator ev;
            IRow row = OpenSheet(FileName, 0, out ev).GetRow(HeaderRow);
            if (row == null) return;
            for (int c = 0; c < row.LastCellNum; c++)
            {
                string text = CellText(row, c, ev);
                if (text == "") continue;
                ListViewItem lvi = new ListViewItem(text);
                lvi.Tag = text;
                Lw.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Writes Table (columns by Caption; Image columns left out) to a new .xlsx in the temp
        /// folder, the sheet named after TableName, and returns its path. With IncludeImages the
        /// first column holds each file's server preview, the file found in Files by the row's
        /// Filename or Name. prg reports the percent done per row.
        /// </summary>
        public string CreateExelDoc(DataTable Table, List<BwFileHelper> Files, string UserName, string Password, bool IncludeImages)
        {
            IWorkbook wb = new XSSFWorkbook();
            string name = Table.TableName == "" ? "Valnetix" : Table.TableName;
            ISheet sheet = wb.CreateSheet(WorkbookUtil.CreateSafeSheetName(name));
            List<DataColumn> cols = new List<DataColumn>();
            foreach (DataColumn dc in Table.Columns)
                if (!typeof(Image).IsAssignableFrom(dc.DataType)) cols.Add(dc);
            int first = IncludeImages ? 1 : 0;
            ICellStyle bold = wb.CreateCellStyle();
            IFont font = wb.CreateFont();
            font.IsBold = true;
            bold.SetFont(font);
            IRow head = sheet.CreateRow(0);
            for (int c = 0; c < cols.Count; c++)
            {
                head.CreateCell(first + c).SetCellValue(cols[c].Caption);
                head.GetCell(first + c).CellStyle = bold;
            }
            IDrawing drawing = IncludeImages ? sheet.CreateDrawingPatriarch() : null;
            if (IncludeImages) sheet.SetColumnWidth(0, 20 * 256);
            BwMetods meths = new BwMetods();
            for (int r = 0; r < Table.Rows.Count; r++)
            {
                DataRow dr = Table.Rows[r];
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < cols.Count; c++)
                    row.CreateCell(first + c).SetCellValue(dr[cols[c]] == DBNull.Value ? "" : dr[cols[c]].ToString());
                if (IncludeImages)
                {
                    string fileName = Table.Columns.Contains("Filename") ? dr["Filename"].ToString() : Table.Columns.Contains("Name") ? dr["Name"].ToString() : "";
                    BwFileHelper f = Files.Find(x => x.fileName == fileName && x.fileid > 0);
                    string preview = f == null ? "" : meths.DownloadPreview(UserName, Password, f.fileName, f.size, f.created, f.version, f.projectnumber, f.folderid, f.fileid, meths.GetLocalFilesCatalog("", "\\Downloads\\Preview", true, true), f.MD5);
                    if (preview != "" && File.Exists(preview))
                    {
                        int pic = wb.AddPicture(File.ReadAllBytes(preview), preview.EndsWith(".Png", StringComparison.OrdinalIgnoreCase) ? PictureType.PNG : PictureType.JPEG);
                        IClientAnchor anchor = wb.GetCreationHelper().CreateClientAnchor();
                        anchor.Col1 = 0; anchor.Row1 = r + 1; anchor.Col2 = 1; anchor.Row2 = r + 2;
                        drawing.CreatePicture(anchor, pic);
                        row.HeightInPoints = 80;
                    }
                }
                if (prg != null) prg(this, new ProgressEventArgs((r + 1) * 100 / Table.Rows.Count));
            }
            for (int c = 0; c < cols.Count; c++)
                sheet.SetColumnWidth(first + c, 20 * 256);
            string file = Path.Combine(Path.GetTempPath(), string.Join("_", name.Split(Path.GetInvalidFileNameChars())) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx");
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
                wb.Write(fs);
            return file;
        }
    }
}
