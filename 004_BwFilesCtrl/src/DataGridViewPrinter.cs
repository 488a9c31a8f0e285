using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace BwFilesCtrl
{
    /// <summary>
    /// Draws a DataGridView's visible columns and rows onto printed pages, one page per
    /// DrawDataGridView call. Columns keep their grid widths,
    /// scaled down together when they are wider than the page. The title goes on the first page,
    /// the column headers on every page, and with paging "Page n" at the foot.
    /// </summary>
    public class DataGridViewPrinter
    {
        private DataGridView dgv;
        private PrintDocument printDoc;
        private bool centerOnPage, withTitle, withPaging;
        private string titleText;
        private Font titleFont;
        private Color titleColor;
        private int nextRow = 0;
        private int pageNo = 0;

        public DataGridViewPrinter(DataGridView Dgv, PrintDocument PrintDoc, bool CenterOnPage, bool WithTitle, string TitleText, Font TitleFont, Color TitleColor, bool WithPaging)
        {
            dgv = Dgv;
            printDoc = PrintDoc;
            centerOnPage = CenterOnPage;
            withTitle = WithTitle;
            titleText = TitleText;
            titleFont = TitleFont;
            titleColor = TitleColor;
            withPaging = WithPaging;
        }

        /// <summary>
        /// Draws the next page; returns true while rows are left for another page. After the last
        /// page it starts over, so the document can be printed again.
        /// </summary>
        public bool DrawDataGridView(Graphics g)
        {
            // The page within the document's margins; with no printer to ask (a preview or a
            // bitmap) the area the Graphics shows.
            RectangleF area = g.VisibleClipBounds;
            if (printDoc.PrinterSettings.IsValid)
            {
                Margins m = printDoc.DefaultPageSettings.Margins;
                Rectangle page = printDoc.DefaultPageSettings.Bounds;
                area = RectangleF.FromLTRB(m.Left, m.Top, page.Width - m.Right, page.Height - m.Bottom);
            }
            float left = area.Left, top = area.Top, width = area.Width, bottom = area.Bottom;
            Font font = dgv.DefaultCellStyle.Font ?? dgv.Font;
            float rowHeight = font.GetHeight(g) + 6;
            if (withPaging) bottom -= rowHeight;

            List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
            float total = 0;
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if (!col.Visible) continue;
                cols.Add(col);
                total += col.Width;
            }
            float scale = total > width ? width / total : 1;
            if (centerOnPage) left += (width - total * scale) / 2;

            pageNo++;
            float y = top;
            if (withTitle && pageNo == 1)
            {
                using (Brush b = new SolidBrush(titleColor))
                    g.DrawString(titleText, titleFont, b, left, y);
                y += titleFont.GetHeight(g) + 10;
            }
            using (Font bold = new Font(font, FontStyle.Bold))
                y = DrawRow(g, cols, scale, left, y, rowHeight, bold, null);
            int rows = dgv.NewRowIndex >= 0 ? dgv.NewRowIndex : dgv.Rows.Count;
            while (nextRow < rows && y + rowHeight <= bottom)
            {
                DataGridViewRow row = dgv.Rows[nextRow++];
                if (!row.Visible) continue;
                y = DrawRow(g, cols, scale, left, y, rowHeight, font, row);
            }
            if (withPaging)
                g.DrawString("Page " + pageNo, font, Brushes.Black, left, bottom + 3);
            if (nextRow < rows) return true;
            nextRow = 0;
            pageNo = 0;
            return false;
        }

        // A header row when Row is null; image cells are drawn scaled into their cell.
        private float DrawRow(Graphics g, List<DataGridViewColumn> Cols, float Scale, float X, float Y, float Height, Font Font, DataGridViewRow Row)
        {
            foreach (DataGridViewColumn col in Cols)
            {
                RectangleF cell = new RectangleF(X, Y, col.Width * Scale, Height);
                object value = Row == null ? col.HeaderText : Row.Cells[col.Index].FormattedValue;
                if (value is Image)
                {
                    Image img = (Image)value;
                    float s = Math.Min((cell.Width - 2) / img.Width, (cell.Height - 2) / img.Height);
                    g.DrawImage(img, cell.X + 1, cell.Y + 1, img.Width * s, img.Height * s);
                }
                else if (value != null)
                {
                    using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                        g.DrawString(value.ToString(), Font, Brushes.Black, cell, sf);
                }
                g.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                X += cell.Width;
            }
            return Y + Height;
        }
    }
}
