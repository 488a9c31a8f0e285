/*
 * Builds a modal three-way choice in code, filled by SetText, SetDateInfo and SetLanguage before
 * it is shown. Each button writes StatusNr and closes the form, and the caller reads StatusNr
 * afterwards.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Bw_Common
{
	// Asked when a file to open already exists locally and differs from the server's copy.
	// StatusNr: 0 cancel, 1 open the local copy, 2 download it again.
	public class FrmOpenLocal : Form
	{
		/// <summary>
		/// Starts at 0, so closing through the title bar leaves the cancel value.
		/// </summary>
		public int StatusNr = 0;
		Label lblFile = new Label();
		Label lblDates = new Label();
		Button btnLocal = new Button();
		Button btnDownload = new Button();
		Button btnCancel = new Button();

		public FrmOpenLocal()
		{
			lblFile.SetBounds(12, 12, 396, 20);
			lblDates.SetBounds(12, 36, 396, 36);
			btnLocal.SetBounds(12, 80, 130, 23);
			btnLocal.Text = "Open Local File";
			btnLocal.Click += delegate { StatusNr = 1; Close(); };
			btnDownload.SetBounds(148, 80, 130, 23);
			btnDownload.Text = "Download Again";
			btnDownload.Click += delegate { StatusNr = 2; Close(); };
			btnCancel.SetBounds(333, 80, 75, 23);
			btnCancel.Text = "Cancel";
			btnCancel.Click += delegate { StatusNr = 0; Close(); };
			ClientSize = new System.Drawing.Size(420, 115);
			Controls.AddRange(new Control[] { lblFile, lblDates, btnLocal, btnDownload, btnCancel });
			// Esc clicks btnCancel, which also sets 0.
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Open File";
		}

		public void SetLanguage(string WindowText, ArrayList UserLng)
		{
			// An empty WindowText keeps the default title "Open File".
			if (WindowText != "")
				Text = WindowText;
			// Only the Cancel caption is looked up. The other two buttons keep their English text.
			CommonCmd.GetOrSetLanguageValue(btnCancel, "BwCommon", "btnCancel", UserLng);
		}

		public void SetText(string FileName)
		{
			lblFile.Text = FileName;
		}

		public void SetDateInfo(DateTime LocalFile, DateTime ServerFile)
		{
			// Both times use the current culture's default format, one per line of the two-line
			// label.
			lblDates.Text = "Local: " + LocalFile.ToString() + "\r\nServer: " + ServerFile.ToString();
		}
	}
}
