/*
 * Builds a fixed-size modal Accept/Cancel dialog for a paid application; the caller reads
 * AcceptPayment after ShowDialog returns.
 */
using System;
using System.Windows.Forms;

namespace MibeRoWs
{
	// The payment terms: AcceptPayment is true only after "Accept".
	public class FrmLicInfo : Form
	{
		public bool AcceptPayment = false;

		public FrmLicInfo(string Appname)
		{
			Label lblInfo = new Label();
			lblInfo.SetBounds(12, 12, 336, 48);
			lblInfo.Text = Appname + " is a paid service. Do you accept the payment terms?";
			Button btnAccept = new Button();
			btnAccept.SetBounds(192, 68, 75, 23);
			btnAccept.Text = "Accept";
			// Close ends ShowDialog, so the flag must be set before it.
			btnAccept.Click += delegate { AcceptPayment = true; Close(); };
			Button btnCancel = new Button();
			btnCancel.SetBounds(273, 68, 75, 23);
			btnCancel.Text = "Cancel";
			btnCancel.Click += delegate { AcceptPayment = false; Close(); };
			ClientSize = new System.Drawing.Size(360, 103);
			Controls.AddRange(new Control[] { lblInfo, btnAccept, btnCancel });
			// Esc triggers Cancel, and closing from the title bar leaves the initial false, so
			// every way out but Accept reports refusal.
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Text = Appname + " - Payment";
		}
	}
}
