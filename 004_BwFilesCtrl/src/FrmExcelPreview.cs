/*
 * Shows a spreadsheet in a list so the user can pick one row, and hands that row's list position
 * back through SelectedIdRow. The caller fills the list with readExcelFile and may call
 * SetLanguage to set the captions. The list's display options are applied on Load. Every way out
 * hides the form instead of closing it, so the instance and its result can still be read after it
 * disappears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;




using Bw_Common;


namespace BwFilesCtrl
{
	public class FrmExcelPreview : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView LwExcel;
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;

		/// <summary>
		/// List position of the chosen row. A value of -1 means nothing was chosen, and Cancel or
		/// closing the window both set it.
		/// </summary>
		public int SelectedIdRow = -1;

		public System.Collections.ArrayList UserLng = new System.Collections.ArrayList();

		private System.ComponentModel.IContainer components = null;
		
        public FrmExcelPreview()
		{			
			InitializeComponent();									
        }

		public void SetFilesUpGrid()
		{
			//....set up the List
			LwExcel.View = View.Details;
			LwExcel.LabelEdit = false;
			LwExcel.AllowColumnReorder = false;
			LwExcel.CheckBoxes = false;
			LwExcel.FullRowSelect = true;
			LwExcel.GridLines = false;
			LwExcel.HideSelection = false;			
		}
		
		public void SetLanguage(string WindowText, System.Collections.ArrayList UserLanguage)
		{
			if (WindowText != "")
				this.Text = WindowText;

			UserLng = UserLanguage;

			Bw_Common.CommonCmd.GetOrSetLanguageValue(BtnOK, "BwCommon", "btnOK", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(BtnCancel, "BwCommon", "btnCancel", UserLng);
		}

		
		/// <summary>
		/// Fills LwExcel from the given file through XlsClass. The column and selection settings
		/// come from SetFilesUpGrid, which runs on Load.
		/// </summary>
		public void readExcelFile(string Filename)
		{
			XlsClass xlsReader = new XlsClass();
			xlsReader.ReadAllExelDocToGrid(Filename, 30, LwExcel);
			
		}

        private void BtnOK_Click(object sender, EventArgs e)
        {
			// With nothing selected, OK does nothing and the form stays open, so SelectedIdRow
			// keeps whatever value it had before.
			if (LwExcel.SelectedItems.Count >0)			
			{				
				SelectedIdRow = LwExcel.SelectedItems[0].Index;				
				this.Hide();
			}
        }

        private void LwExcel_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void LwExcel_DoubleClick(object sender, EventArgs e)
        {
			if (LwExcel.SelectedItems.Count > 0)
			{
				SelectedIdRow = LwExcel.SelectedItems[0].Index;
				this.Hide();
			}
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
			SelectedIdRow = -1;
			this.Hide();
        }

		private void FrmExcelPreview_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a close started by the user is turned into a hide. Closes made from code or by
			// the system go ahead normally.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				SelectedIdRow = -1;
				this.Hide();
			}
		}

		private void FrmExcelPreview_Load(object sender, EventArgs e)
		{
			this.Icon = BwFilesCtrl.Properties.Resources.B2S;
			SetFilesUpGrid();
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
			this.LwExcel = new ListView();
			this.BtnCancel = new Button();
			this.BtnOK = new Button();
			this.SuspendLayout();
			// 
			// LwExcel
			// 
			this.LwExcel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.LwExcel.Location = new Point(12, 12);
			this.LwExcel.Name = "LwExcel";
			this.LwExcel.Size = new Size(1002, 436);
			this.LwExcel.TabIndex = 6;
			this.LwExcel.UseCompatibleStateImageBehavior = false;
			this.LwExcel.SelectedIndexChanged += new EventHandler(this.LwExcel_SelectedIndexChanged);
			this.LwExcel.DoubleClick += new EventHandler(this.LwExcel_DoubleClick);
			// 
			// BtnCancel
			// 
			this.BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.BtnCancel.Location = new Point(948, 454);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new Size(66, 24);
			this.BtnCancel.TabIndex = 7;
			this.BtnCancel.Text = "Cancel";
			this.BtnCancel.UseVisualStyleBackColor = true;
			this.BtnCancel.Click += new EventHandler(this.BtnCancel_Click);
			// 
			// BtnOK
			// 
			this.BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.BtnOK.Location = new Point(876, 454);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new Size(66, 24);
			this.BtnOK.TabIndex = 8;
			this.BtnOK.Text = "OK";
			this.BtnOK.UseVisualStyleBackColor = true;
			this.BtnOK.Click += new EventHandler(this.BtnOK_Click);
			// 
			// FrmExcelPreview
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1026, 488);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.LwExcel);
			this.Name = "FrmExcelPreview";
			this.Text = "Excel Preview [Select row with columns definitions]";
			this.FormClosing += new FormClosingEventHandler(this.FrmExcelPreview_FormClosing);
			this.Load += new EventHandler(this.FrmExcelPreview_Load);
			this.ResumeLayout(false);
		}
	}
}
