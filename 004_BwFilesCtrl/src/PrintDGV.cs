/*
 * Prints a DataGridView in one call. It builds a PrintDocument with 40 hundredths of an inch
 * margins and binds a DataGridViewPrinter to that document and the grid. Each PrintPage event then
 * asks the printer to draw the next page.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using BwFilesCtrl;

namespace PrintDataGrid
{
    /// <summary>
    /// Prints a grid's list: the print dialog picks the printer, then DataGridViewPrinter draws
    /// the pages.
    /// </summary>
    public static class PrintDGV
    {
        public static void Print_DataGridView(DataGridView Dgv)
        {
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = "File list";
            doc.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
            DataGridViewPrinter printer = new DataGridViewPrinter(Dgv, doc, false, true, "File list", new Font("Tahoma", 14, FontStyle.Bold, GraphicsUnit.Point), Color.Black, true);
            // DrawDataGridView returns whether pages remain, which keeps the PrintPage loop going
            // until the grid is fully drawn.
            doc.PrintPage += delegate (object sender, PrintPageEventArgs e) { e.HasMorePages = printer.DrawDataGridView(e.Graphics); };
            PrintDialog dlg = new PrintDialog();
            dlg.Document = doc;
            dlg.UseEXDialog = true;
            // Any result other than OK ends without printing.
            if (dlg.ShowDialog() != DialogResult.OK) return;
            doc.Print();
        }
    }
}
