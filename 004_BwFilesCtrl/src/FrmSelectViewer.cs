/*
 * Asks the user to pick one of two viewers, then hides itself and leaves the choice in isCancelled
 * and useLadTools for the caller to read. The two viewer buttons clear isCancelled and set
 * useLadTools to true or false. Cancel only sets isCancelled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BwFilesCtrl
{
	public class FrmSelectViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnUseLeadTools;
		private System.Windows.Forms.Button btnUseAutoView;

		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Starts true, so closing the window without pressing a viewer button still reads as
		/// cancelled.
		/// </summary>
		public bool	isCancelled = true;
		/// <summary>
		/// Only meaningful when isCancelled is false. Cancel leaves its previous value in place.
		/// </summary>
		public bool	useLadTools	= false;

		private System.Collections.ArrayList UserLng		= new System.Collections.ArrayList();

        private System.ComponentModel.IContainer components = null;
        public FrmSelectViewer()
		{
			InitializeComponent();			
        }

		public void SetLanguage(string WindowText, ArrayList UserLanguage)
		{
			if (WindowText != "")
				this.Text = WindowText;

			UserLng = UserLanguage;

			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnUseLeadTools, "BwViewer", "ChkUseLeadTools", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnUseAutoView, "BwViewer", "ChkUseAutoView", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnCancel, "BwViewer", "btnCancel", UserLng);	
		}

        private void btnUseLeadTools_Click(object sender, EventArgs e)
        {
			isCancelled = false;
			useLadTools = true;
			this.Hide();
		}

        private void btnUseAutoView_Click(object sender, EventArgs e)
        {
			isCancelled = false;
			useLadTools = false;
			this.Hide();
		}

		private void FrmSelectViewer_Load(object sender, EventArgs e)
		{
			this.Icon = BwFilesCtrl.Properties.Resources.B2S;
		}

        private void btnCancel_Click(object sender, EventArgs e)
        {
			isCancelled = true;
			this.Hide();
		}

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
			this.btnUseLeadTools = new Button();
			this.btnUseAutoView = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// btnUseLeadTools
			// 
			this.btnUseLeadTools.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.btnUseLeadTools.Location = new Point(72, 40);
			this.btnUseLeadTools.Name = "btnUseLeadTools";
			this.btnUseLeadTools.Size = new Size(268, 39);
			this.btnUseLeadTools.TabIndex = 0;
			this.btnUseLeadTools.Text = "Use LEADTOOLS";
			this.btnUseLeadTools.UseVisualStyleBackColor = true;
			this.btnUseLeadTools.Click += new EventHandler(this.btnUseLeadTools_Click);
			// 
			// btnUseAutoView
			// 
			this.btnUseAutoView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.btnUseAutoView.Location = new Point(72, 85);
			this.btnUseAutoView.Name = "btnUseAutoView";
			this.btnUseAutoView.Size = new Size(268, 39);
			this.btnUseAutoView.TabIndex = 1;
			this.btnUseAutoView.Text = "Use AUTOVUE";
			this.btnUseAutoView.UseVisualStyleBackColor = true;
			this.btnUseAutoView.Click += new EventHandler(this.btnUseAutoView_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(306, 147);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(90, 29);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// FrmSelectViewer
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(408, 188);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnUseAutoView);
			this.Controls.Add(this.btnUseLeadTools);
			this.Name = "FrmSelectViewer";
			this.Text = "Select viewer";
			this.Load += new EventHandler(this.FrmSelectViewer_Load);
			this.ResumeLayout(false);
		}
    }
}
