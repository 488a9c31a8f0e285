/*
 * Lists template files and returns the full path of the chosen one in SelectedFile, where an empty
 * string means none was chosen. The caller fills the list with FillData. Select, double-click and
 * Cancel all hide the form rather than close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BwFilesCtrl
{
	public class FrmTemplateUserSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listView1;		
		private System.Windows.Forms.Button btnUpload;
		private System.Windows.Forms.Button btnCancel;

		public string SelectedFile = "";

		private System.ComponentModel.IContainer components = null;
        public FrmTemplateUserSelect()
		{
			InitializeComponent();
			this.SetFilesGrid();
        }

		/// <summary>
		/// Appends to the items already listed. The grid shows only the file name, and the full
		/// path is kept in Tag for btnUpload_Click.
		/// </summary>
		public void FillData(string[] files)
		{
			ListViewItem item;
			for(int i=0; i<files.Length; i++)
			{
				string fileName = files[i] ;
				item = new ListViewItem();
				item.Text = System.IO.Path.GetFileName(fileName);
				item.Tag = fileName;
				listView1.Items.Add(item);
			}
		}

		private void SetFilesGrid()
		{
			ListView lstview = listView1;

			lstview.View = View.Details;
			lstview.Columns.Add("Filename", lstview.Width, HorizontalAlignment.Left);
			// Single selection lets btnUpload_Click take SelectedItems[0] as the one chosen file.
			lstview.MultiSelect = false;
			lstview.LabelEdit = false;
			lstview.AllowColumnReorder = true;
			lstview.CheckBoxes = false;
			lstview.FullRowSelect = true;
			lstview.GridLines = false;
			lstview.HideSelection = false;

		}

        private void FrmTemplateUserSelect_Load(object sender, EventArgs e)
        {
			
        }

		 private void btnUpload_Click(object sender, System.EventArgs e)
        {
			// Without a selection the form stays open and SelectedFile is left unchanged.
			if(listView1.SelectedItems.Count == 0)
				return;

			this.SelectedFile = listView1.SelectedItems[0].Tag as string;			
			this.Hide();
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
			this.SelectedFile = "";
			this.Hide();
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
			this.btnUpload_Click(this.btnUpload, EventArgs.Empty);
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
			this.listView1 = new ListView();
			this.btnUpload = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listView1.Location = new Point(12, 12);
			this.listView1.Name = "listView1";
			this.listView1.Size = new Size(538, 210);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.DoubleClick += new EventHandler(this.listView1_DoubleClick);
			// 
			// btnUpload
			// 
			this.btnUpload.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnUpload.Location = new Point(364, 233);
			this.btnUpload.Name = "btnUpload";
			this.btnUpload.Size = new Size(90, 28);
			this.btnUpload.TabIndex = 5;
			this.btnUpload.Text = "Select";
			this.btnUpload.UseVisualStyleBackColor = true;
			this.btnUpload.Click += new EventHandler(this.btnUpload_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(460, 233);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(90, 28);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// FrmTemplateUserSelect
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(562, 273);
			this.Controls.Add(this.btnUpload);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.listView1);
			this.Name = "FrmTemplateUserSelect";
			this.Text = "Templates";
			this.Load += new EventHandler(this.FrmTemplateUserSelect_Load);
			this.ResumeLayout(false);
		}
    }
}
