/*
 * Edits the list of filtered file types. It loads the stored list on Load and writes it back
 * through CommonCmd.WriteSyncFilesFilter when OK is pressed. Entries can be added from disk with
 * Add or typed in place through a "<New>" placeholder. They are removed with the Delete key or the
 * Remove button, which share one handler. Each item's Name is the key used for duplicate checks,
 * while its Text is what gets saved. OK and Cancel both hide the form, and IsCancelled tells the
 * caller which one was used.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace BwFilesCtrl
{
	public class FrmFiletypes : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox grpFiletypes;
		private System.Windows.Forms.Button btnUserNew;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListView lstViewBWFileFilter;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

        private System.Collections.ArrayList UserLng = new System.Collections.ArrayList();

        /// <summary>
        /// Set only by Cancel and never reset here, so after one Cancel a reused instance keeps
        /// reporting cancelled.
        /// </summary>
        public bool IsCancelled = false;

        private System.ComponentModel.IContainer components = null;
        public FrmFiletypes()
		{
			InitializeComponent();
			SetUpGrid();
		}

		/// <summary>
		/// Runs from the constructor before any SetLanguage call, so the header is looked up with
		/// the still-empty UserLng and is not retitled later. The column spans the list width less
		/// 4 pixels.
		/// </summary>
		public void SetUpGrid()
		{
			//....set up the List
			lstViewBWFileFilter.View = View.Details;
			lstViewBWFileFilter.Columns.Add(Bw_Common.CommonCmd.GetLanguageValue("Type", "BwOptions", "BWGrid-Type", UserLng), lstViewBWFileFilter.Width-4, HorizontalAlignment.Left);			
			
			// LabelEdit has to stay on, because btnUserNew_Click and the duplicate retry in
			// AfterLabelEdit both call BeginEdit.
			lstViewBWFileFilter.LabelEdit = true;
			lstViewBWFileFilter.AllowColumnReorder = true;
			lstViewBWFileFilter.CheckBoxes = false;
			lstViewBWFileFilter.FullRowSelect = true;
			lstViewBWFileFilter.GridLines = false;			
			lstViewBWFileFilter.HideSelection = false;
		}

		public void SetLanguage(string WindowText, ArrayList UserLanguage)
		{
			if (WindowText != "")
				this.Text = WindowText;

			UserLng = UserLanguage;

			Bw_Common.CommonCmd.GetOrSetLanguageValue(grpFiletypes, "BwOptions", "txtExcludeFiletypes", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnUserNew, "BwOptions", "btnAdd", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnAdd, "BwOptions", "btnAddFromDisk", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnRemove, "BwOptions", "btnRemove", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnOK, "BwOptions", "btnOk", UserLng);
			Bw_Common.CommonCmd.GetOrSetLanguageValue(btnCancel, "BwOptions", "btnCancel", UserLng);			
		}

        private void btnUserNew_Click(object sender, EventArgs e)
        {
			ListViewItem lvItem = null;

			bool allreadyExisted = false;

			lstViewBWFileFilter.SelectedItems.Clear();
			// Reuses an existing "<New>" placeholder instead of adding a second one, then opens it
			// for typing. AfterLabelEdit decides whether it stays.
			foreach (ListViewItem lvi in lstViewBWFileFilter.Items)
			{
				if (lvi.Text == "<New>") 
				{
					lvItem = lvi;
					allreadyExisted = true;
					break;
				}
			}


			if(!allreadyExisted)
                lvItem = lstViewBWFileFilter.Items.Add("<New>");
            
            lvItem.BeginEdit();			
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
			OpenFileDialog openFileDlg = new OpenFileDialog();
			openFileDlg.Multiselect = true;

			if (openFileDlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			foreach (string eachFilename in openFileDlg.FileNames)
			{

				// The key is "*" plus the lowercased extension. For example, Report.PDF gives the
				// key "*.pdf" while the shown text stays "*.PDF", and a file with no extension
				// gives "*".
				string FileExt = "*" + System.IO.Path.GetExtension(eachFilename).ToLower();

				//....Only one filetype can exists in the grid
				if (!lstViewBWFileFilter.Items.ContainsKey(FileExt))
				{										
					ListViewItem lvi = new ListViewItem("*" + System.IO.Path.GetExtension(eachFilename) );
					lvi.Name = FileExt;

					lstViewBWFileFilter.Items.Add(lvi);
				}

			}

		}

        private void btnRemove_Click(object sender, EventArgs e)
        {
			// Builds a Delete key press so Remove goes through the same confirmation and deletion
			// as the keyboard.
			KeyEventArgs ex = new KeyEventArgs((System.Windows.Forms.Keys.Delete));
			lstViewBWFileFilter_KeyDown(lstViewBWFileFilter, ex);
		}

        private void lstViewBWFileFilter_KeyDown(object sender, KeyEventArgs e)
        {
			if(e.KeyCode == Keys.Delete)
			{					
				Bw_Common.CommonCmd.DoDeleteFromGrid(lstViewBWFileFilter, 
													e, 
													Bw_Common.CommonCmd.GetLanguageValue("Do you want to Remove [?] selected elements from list?", "BwCommon", "QuestionRemoveElementsFromList", UserLng), 
													Bw_Common.CommonCmd.GetLanguageValue("Remove", "BwCommon", "RemoveMark", UserLng));

			}
		}   

        private void lstViewBWFileFilter_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
			// Label is null when the user cancels the edit or leaves the text unchanged, so the
			// else branch checks the item's current text instead.
			if (e.Label != null)
			{

				//....cancel if user types an empty line or <New>
				if (e.Label == "" | e.Label == "<New>")
				{
					ListViewItem lv = lstViewBWFileFilter.Items[e.Item];
					lv.Remove();
					e.CancelEdit = true;
				}
				else
				{
					// Duplicates are checked against item Names. The item is reopened for editing
					// until a unique text is entered or the edit is cancelled.
					if (lstViewBWFileFilter.Items.ContainsKey(e.Label))
					{
						MessageBox.Show(e.Label + "\n" + "Already exists.");
						e.CancelEdit = true;
						lstViewBWFileFilter.Items[e.Item].BeginEdit();
					}
					else
					{
						// Keeping Name equal to the text lets later ContainsKey checks find this
						// entry.
						lstViewBWFileFilter.Items[e.Item].Name = e.Label;
					}

				}
			}
			else
			{
				ListViewItem lv = lstViewBWFileFilter.Items[e.Item];
				//....cancel if user types an empty line or <New>
				if (lv.Text == "" | lv.Text == "<New>")
				{					
					lv.Remove();
					e.CancelEdit = true;
				}				
			}
		}

        private void btnOK_Click(object sender, EventArgs e)
        {
			// SortedList keys are unique, so a second item with the same text throws on Add and is
			// skipped. Two "*.txt" rows therefore save as one, and the saved order is sorted
			// rather than the on-screen order.
			SortedList WriteDownFilter = new System.Collections.SortedList();
			foreach (ListViewItem eachLvi in lstViewBWFileFilter.Items)		
			{
				try
				{                                        
					WriteDownFilter.Add(eachLvi.Text, eachLvi.Text);					
				}
				catch{}
			}

			Bw_Common.CommonCmd.WriteSyncFilesFilter(WriteDownFilter);
			
			this.Hide();
		}

        private void btnCancel_Click(object sender, EventArgs e)
        {
			IsCancelled = true;			
			this.Hide();
        }

        private void FrmFiletypes_Load(object sender, EventArgs e)
        {
            // Each stored key becomes one row whose Name equals its text, the same key rule that
            // Add and label edits use.
            SortedList UserFilter = Bw_Common.CommonCmd.ReadSyncFilesFilter();
            IDictionaryEnumerator enumerator = UserFilter.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                string FilterFiletype = (string)enumerator.Key;

                ListViewItem lvi = new ListViewItem(FilterFiletype);
                lvi.Name = FilterFiletype;
                lstViewBWFileFilter.Items.Add(lvi);
            }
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
			this.grpFiletypes = new GroupBox();
			this.btnUserNew = new Button();
			this.btnRemove = new Button();
			this.btnAdd = new Button();
			this.lstViewBWFileFilter = new ListView();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.grpFiletypes.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpFiletypes
			// 
			this.grpFiletypes.Controls.Add(this.btnUserNew);
			this.grpFiletypes.Controls.Add(this.btnRemove);
			this.grpFiletypes.Controls.Add(this.btnAdd);
			this.grpFiletypes.Controls.Add(this.lstViewBWFileFilter);
			this.grpFiletypes.Location = new Point(12, 12);
			this.grpFiletypes.Name = "grpFiletypes";
			this.grpFiletypes.Size = new Size(509, 228);
			this.grpFiletypes.TabIndex = 1;
			this.grpFiletypes.TabStop = false;
			this.grpFiletypes.Text = "Filtered Filetypes";
			// 
			// btnUserNew
			// 
			this.btnUserNew.Location = new Point(418, 19);
			this.btnUserNew.Name = "btnUserNew";
			this.btnUserNew.Size = new Size(71, 23);
			this.btnUserNew.TabIndex = 3;
			this.btnUserNew.Text = "New";
			this.btnUserNew.UseVisualStyleBackColor = true;
			this.btnUserNew.Click += new EventHandler(this.btnUserNew_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new Point(418, 77);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new Size(71, 23);
			this.btnRemove.TabIndex = 2;
			this.btnRemove.Text = "Remove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new Point(418, 48);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(71, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add  :::";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			// 
			// lstViewBWFileFilter
			// 
			this.lstViewBWFileFilter.Location = new Point(14, 19);
			this.lstViewBWFileFilter.Name = "lstViewBWFileFilter";
			this.lstViewBWFileFilter.Size = new Size(377, 203);
			this.lstViewBWFileFilter.TabIndex = 0;
			this.lstViewBWFileFilter.UseCompatibleStateImageBehavior = false;
			this.lstViewBWFileFilter.AfterLabelEdit += new LabelEditEventHandler(this.lstViewBWFileFilter_AfterLabelEdit);
			this.lstViewBWFileFilter.KeyDown += new KeyEventHandler(this.lstViewBWFileFilter_KeyDown);
			// 
			// btnOK
			// 
			this.btnOK.Location = new Point(206, 259);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(61, 21);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new Point(274, 259);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(61, 21);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// FrmFiletypes
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.ClientSize = new Size(535, 291);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grpFiletypes);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "FrmFiletypes";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Setup";
			this.Load += new EventHandler(this.FrmFiletypes_Load);
			this.grpFiletypes.ResumeLayout(false);
			this.ResumeLayout(false);
		}
    }
}
