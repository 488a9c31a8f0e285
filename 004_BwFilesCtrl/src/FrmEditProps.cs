/*
 * Builds a dialog for editing metadata fields across one or more selected files and returns the
 * chosen changes in NewValues. InitForm must run first: it adds one row per column, made of a
 * label, a checkbox and a combo box, each filled with the distinct values the files already hold.
 * When exactly one file is selected it also shows a downloaded preview image. Editing a combo
 * ticks its row's checkbox. OK collects the ticked rows, turning lookup choices into their ids,
 * and hides the form once the user confirms. Cancel clears NewValues and hides the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BwWrapper;

namespace BwFilesCtrl
{
	public class FrmEditProps : Form
	{
		private Button btnOK;
		private Button btnCancel;
		private PictureBox pictureBox1;
		private TextBox txtFile;
		private Panel panel1;
		private TextBox txtInfoImage;
		private PictureBox pictureBox2;

		private IContainer components = null;

		public FrmEditProps()
		{
			InitializeComponent();
		}

		/// <summary>
		/// An empty argument keeps the current default. In InfoText, the two-character sequence
		/// backslash-n becomes CRLF so the multiline info box breaks the line.
		/// </summary>
		public void SetLanguage(string WindowText, string InfoText, string btnOKText, string btnCancelText, string NotingToUpdate, string UpdateQuestion, string UpdateQuestionMark)
		{
			if (WindowText != "")
				this.Text = WindowText;

			if (InfoText != "")
				txtInfoImage.Text = InfoText.Replace("\\n", "\r\n");

			if (btnOKText != "")
				btnOK.Text = btnOKText;

			if (btnCancelText != "")
				btnCancel.Text = btnCancelText;

			if (NotingToUpdate != "")
				_notingToUpdate = NotingToUpdate;

			if (UpdateQuestion != "")
				_updateQuestion = UpdateQuestion;

			if (UpdateQuestionMark != "")
				_updateQuestionMark = UpdateQuestionMark;
		}

		/// <summary>
		/// This is the layout cursor for generated rows. InitForm advances it and never resets it,
		/// so a second call continues below the rows already placed.
		/// </summary>
		Point Ptnext = new Point(12, 22);
		/// <summary>
		/// The caller reads this after the form hides. It is empty after Cancel, after answering
		/// No, or when no row was ticked.
		/// </summary>
		public List<FilePropertyBinder> NewValues = new List<FilePropertyBinder>();
		/// <summary>
		/// Set by InitForm so that btnOK_Click can map a combo's selected index back to a lookup
		/// id.
		/// </summary>
		List<BwDbFields> LocaldBfields = new List<BwDbFields>();

		/// <summary>
		/// Defaults for the dialog messages, replaced by SetLanguage.
		/// </summary>
		String _notingToUpdate = "Nothing to Update";
		String _updateQuestion = "Update Fileinformation?";
		String _updateQuestionMark = "Update";

		/// <summary>
		/// Gathers the distinct Fieldvalue entries for one field name across all files, sorted by
		/// the SortedList key order. For example, B, A, B yields A, B.
		/// </summary>
		ArrayList GetFieldValues(String FileldName, List<FilePropertyBinder> Values)
		{
			SortedList uniqueValues = new SortedList ();

			foreach (FilePropertyBinder x in Values)
			{
				if (x.FieldName == FileldName)
				{
					if (!uniqueValues.ContainsKey (x.Fieldvalue)) uniqueValues.Add(x.Fieldvalue, x.Fieldvalue);
				}
			}
			ArrayList Result = new ArrayList ();
			IDictionaryEnumerator enumerator = uniqueValues.GetEnumerator();
			enumerator.Reset();
			while (enumerator.MoveNext())
			{
				string v = enumerator.Value as String;
;				Result.Add(v);
			}
			return Result;
		}

		public void InitForm(String UserName, String Password, List<FilePropertyBinder> Columns, List<FilePropertyBinder> Values, int SelectedFiles, BwFileHelper BwF, List<BwDbFields> dBfields)
		{
			LocaldBfields = dBfields;
		
			int WidthOffset = 20;

			// A single file gets an 800 px form and reserves 420 px on the right for the preview
			// panel at x=403. Combos then span 800-40-420=340 px from x=37, ending at 377, left of
			// the divider at 389.
			if (SelectedFiles == 1)
			{
				WidthOffset = 420;
				this.Width = 800;
				txtFile.Text = BwF.fileName;

				BwMetods BwM = new BwMetods();
				String OutputLocation = BwM.GetLocalFilesCatalog("", "\\Downloads\\Preview", true, true);

				// An empty return means no preview could be obtained, so the placeholder text is
				// shown instead.
				String PreviewFilename = BwM.DownloadPreview(UserName, Password, BwF.fileName, BwF.size, BwF.created, BwF.version, BwF.projectnumber, BwF.folderid, BwF.fileid, OutputLocation, BwF.MD5);
				if (PreviewFilename != "")
				{
					Image ImgOut = null;
					BwM.ReadImageFromFile(PreviewFilename, pictureBox1.Size, false, ref ImgOut);
					pictureBox1.Image = ImgOut;
				}
				else
				{
					// The previous image is disposed before the reference is dropped.
					if (pictureBox1.Image != null)
					{
						pictureBox1.Image.Dispose();
					}
					pictureBox1.Image = null;
					pictureBox1.CreateGraphics().Clear(Color.White);
				}
				pictureBox1.Update();

				if (pictureBox1.Image == null)
				{
					txtInfoImage.Visible = true;
				}
				else
				{
					txtInfoImage.Visible = false;
				}
				panel1.Visible = true;
				txtFile.Visible = true;
				pictureBox2.Visible = true;
			}
			else
			{
				this.Width = 500;
			}

			// This throwaway combo only supplies a default height for the first checkbox. After
			// the loop it holds the last row's combo, which the hidden button aligns to.
			ComboBox PrevCb = new ComboBox ();

			for (int x = 0; x < Columns.Count; x++)
			{
				// Indents the label to the combo column (12+25=37) before X is reset to 12 for the
				// checkbox.
				Ptnext.X = Ptnext.X + 25;

				Label lb = new Label ();
				lb.AutoSize = true;
				lb.Name = "lbl" + x; lb.Text = Columns [x].FieldName;
				lb.Location = Ptnext;
				lb.Parent = this;
				lb.Visible = true;
				Ptnext.Y = Ptnext.Y + lb.Height;
				Ptnext.X = 12;

				CheckBox cb = new CheckBox ();
				cb.Name = "Check" + x; cb.Text = "";
				cb.Location = Ptnext;
				cb.Size = new Size (25, PrevCb.Height);
				cb.Parent = this;
				cb.Visible = true;
				cb.TabStop = false;

				Ptnext.X = Ptnext.X + 25;

				PrevCb = new ComboBox ();
				PrevCb.Name = "cmbo" + x; PrevCb.Text = "";
				// Both handlers tick the checkbox whose name matches "cmboN" with "Check" in place
				// of "cmbo", marking the row for update.
				PrevCb.TextChanged += new System.EventHandler(cmbo_TextUpdate);
				PrevCb.SelectedIndexChanged += new System.EventHandler(cmbo_SelectedIndexChanged);

				// Boolean fields get a fixed, non-editable True/False list.
				if (Columns [x].FieldType == "System.Boolean") {
					
					int valueIndex = -1;
					bool Multiple = false;
					int valueIndexPosition = 0;

					PrevCb.DropDownStyle = ComboBoxStyle.DropDownList;

					ArrayList vals = GetFieldValues(Columns [x].FieldName, Values);
					List<string> TfValues = new List<string>();
						
					TfValues.Add ("True");
					TfValues.Add ("False");

					foreach (String tf in TfValues)
					{
						PrevCb.Items.Add (tf);

						for (int i = 0; i < vals.Count; i++)
						{
							if (vals[i] as String == tf)
							{
								// Come here if there are multiple different values in the selection
								if (valueIndex > -1) 
									Multiple = true;
								
								valueIndex = valueIndexPosition;
							}
						}
						valueIndexPosition++;
					}
					if (Multiple == false)
					{
						if (valueIndex > -1) PrevCb.SelectedIndex = valueIndex;
					}

				} else {
					
					// Columns with a lookup list show its FieldValue display strings, in list
					// order. btnOK_Click relies on that order to map an index back to a FieldId.
					List<BwDbLookupFields> DBlook = GetLookupValues(dBfields, Columns[x].OwningColumn);

					if (DBlook != null && DBlook.Count > 0)
					{
						int valueIndex = -1;
						bool Multiple = false;
						int valueIndexPosition = 0;

						PrevCb.DropDownStyle = ComboBoxStyle.DropDownList;

						ArrayList vals = GetFieldValues(Columns [x].FieldName, Values);
						foreach (BwDbLookupFields lookup in DBlook)
						{
							PrevCb.Items.Add (lookup.FieldValue);

							for (int i = 0; i < vals.Count; i++)
							{
								if (vals[i] as String == lookup.FieldValue)
								{
									// Come here if there are multiple different values in the selection
									if (valueIndex > -1) 
										Multiple = true;

									valueIndex = valueIndexPosition;
								}
							}
							valueIndexPosition++;
						}
						if (Multiple == false)
						{
							if (valueIndex > -1) PrevCb.SelectedIndex = valueIndex;
						}
					}
					else
					{
						// Free-text fields keep the editable DropDown style and offer the existing
						// values as suggestions. A value is preselected only when every file
						// shares it.
						ArrayList vals = GetFieldValues(Columns [x].FieldName, Values);
						String[] newValues = new String[vals.Count];
						for (int i = 0; i < vals.Count; i++)
						{
							newValues [i] = vals [i] as String;
						}
						PrevCb.Items.AddRange (newValues);
						if (vals.Count == 1) PrevCb.SelectedIndex = 0;
					}
				}
				// The Tag marks generated combos, so btnOK_Click ignores any combo without one.
				PrevCb.Tag = Columns [x];


				PrevCb.Location = Ptnext;
				PrevCb.Size = new Size (this.Width - 40 - WidthOffset, PrevCb.Height);
				PrevCb.Parent = this;
				PrevCb.Visible = true;
				// Moves down one and a half combo heights for the next row.
				Ptnext.Y = Ptnext.Y + PrevCb.Height + (PrevCb.Height / 2);
				Ptnext.X = 12;
			}

			// This invisible button serves only as a layout anchor: it is right-aligned under the
			// last combo and sets the form height.
			Button btnTy = new Button ();
			btnTy.Name = "btn1";
			btnTy.Text = "Exit";
			btnTy.Size = new Size (70, 25);
			Ptnext.X = PrevCb.Left + (PrevCb.Width - btnTy.Size.Width);
			Ptnext.Y = Ptnext.Y + (btnTy.Height / 2);
			btnTy.Location = Ptnext;
			btnTy.Parent = this;
			btnTy.Visible = false;

			this.Height = btnTy.Top + btnTy.Height + 40;

			// OK sits left of the quarter point when the preview takes the right half, and left of
			// centre otherwise. Cancel follows 20 px to its right.
			if (SelectedFiles == 1)
				btnOK.Left = (this.Width / 4) - (btnOK.Width + 10);
			else
				btnOK.Left = (this.Width / 2) - (btnOK.Width + 10);

			btnCancel.Left =  btnOK.Left + btnOK.Width + 20;

			if (SelectedFiles == 1)
			{
				// Keeps the form tall enough for the preview panel, whose bottom edge is at y=300.
				if (this.Height < 350)
					this.Height = 350;
			}
		}

		/// <summary>
		/// Returns the Dbfields of the first entry whose FieldId matches, or null if none matches.
		/// </summary>
		List<BwDbLookupFields> GetLookupValues(List<BwDbFields> dBfields, String Fname)
		{
			foreach (BwDbFields f in dBfields)
			{
				if (f.FieldId == Fname)
					return f.Dbfields;
			}
			return null;
		}


		private void FrmEditProps_Load(object sender, EventArgs e)
		{

		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			NewValues.Clear();
			this.Hide();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// NewValues is rebuilt from scratch on each press.
			NewValues.Clear();

			foreach (Control c in this.Controls)
			{
				if (c.GetType () == typeof(ComboBox))
				{
					ComboBox cm = (ComboBox)c;

					if (cm.Tag != null)
					{
						// The partner checkbox is looked up by name. A missing key gives null, and
						// that row is skipped.
						CheckBox cb = (CheckBox)this.Controls[cm.Name.Replace("cmbo","Check")];;
						if (cb != null)
						{
							if (cb.Checked)
							{
								FilePropertyBinder FPb = (FilePropertyBinder)cm.Tag;
								String Value = cm.Text;

								// For a lookup field, the selected position picks the lookup entry
								// at the same position. Choosing the second item stores the second
								// entry's FieldId. With no selection (-1), the typed text is kept.
								if (FPb.FieldType != "System.Boolean") {
																	
									int SelectedIndex =  cm.SelectedIndex;
									List<BwDbLookupFields> DBlook = GetLookupValues(FPb.OwningColumn);
									if (DBlook != null && DBlook.Count > 0)
									{
										int Index = 0;
										foreach (BwDbLookupFields lookup in DBlook)
										{
											if (Index == SelectedIndex)
											{
												Value = lookup.FieldId;
												break;
											}
											Index++;
										}
									}

								}

								NewValues.Add(new FilePropertyBinder(FPb.OwningColumn,
															 "",
															 FPb.OwningColumn,
															 Value,
															 cm.Text));
							}
						}
					}
				}
			}

			// Nothing ticked shows a message and leaves the form open.
			if (NewValues.Count == 0)
			{
				MessageBox.Show (_notingToUpdate);
			}
			else
			{
				DialogResult result = MessageBox.Show(_updateQuestion, _updateQuestionMark, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
				// Yes hides the form with NewValues filled. No clears NewValues and leaves the
				// form open for more edits.
				if (result == DialogResult.Yes)
				{
					this.Hide ();
				}
				else
				{
					NewValues.Clear();
				}
			}
		}

		/// <summary>
		/// Same search as the overload above, but against the list saved by InitForm.
		/// </summary>
		List<BwDbLookupFields> GetLookupValues(String Fname)
		{
			foreach (BwDbFields f in LocaldBfields)
			{
				if (f.FieldId == Fname)
					return f.Dbfields;
			}
			return null;
		}

		private void cmbo_TextUpdate(object sender, System.EventArgs e)
		{
			
			ComboBox senderComboBox = (ComboBox)sender;

			if (senderComboBox.Tag != null)
			{
				CheckBox cb = (CheckBox)this.Controls[senderComboBox.Name.Replace("cmbo","Check")];;
				if (cb != null)
				{
					cb.Checked = true;
				}
			}
		}

		private void cmbo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			ComboBox senderComboBox = (ComboBox)sender;

			if (senderComboBox.Tag != null)
			{
				CheckBox cb = (CheckBox)this.Controls[senderComboBox.Name.Replace("cmbo","Check")];;
				if (cb != null)
				{
					cb.Checked = true;
				}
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
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.pictureBox1 = new PictureBox();
			this.txtFile = new TextBox();
			this.panel1 = new Panel();
			this.txtInfoImage = new TextBox();
			this.pictureBox2 = new PictureBox();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			//
			// btnOK
			//
			this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnOK.Location = new Point(104, 275);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(77, 25);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			// btnCancel
			//
			this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnCancel.Location = new Point(197, 275);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(77, 25);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			// pictureBox1
			//
			this.pictureBox1.Dock = DockStyle.Fill;
			this.pictureBox1.Location = new Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(375, 262);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
			this.pictureBox1.TabIndex = 39;
			this.pictureBox1.TabStop = false;
			//
			// txtFile
			//
			this.txtFile.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.txtFile.Location = new Point(403, 12);
			this.txtFile.Name = "txtFile";
			this.txtFile.ReadOnly = true;
			this.txtFile.Size = new Size(375, 20);
			this.txtFile.TabIndex = 40;
			this.txtFile.TabStop = false;
			this.txtFile.TextAlign = HorizontalAlignment.Center;
			this.txtFile.Visible = false;
			//
			// panel1
			//
			this.panel1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.panel1.Controls.Add(this.txtInfoImage);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Location = new Point(403, 38);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(375, 262);
			this.panel1.TabIndex = 41;
			this.panel1.Visible = false;
			//
			// txtInfoImage
			//
			this.txtInfoImage.BackColor = Color.White;
			this.txtInfoImage.Enabled = false;
			this.txtInfoImage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.txtInfoImage.ForeColor = SystemColors.MenuHighlight;
			this.txtInfoImage.Location = new Point(69, 99);
			this.txtInfoImage.Multiline = true;
			this.txtInfoImage.Name = "txtInfoImage";
			this.txtInfoImage.ReadOnly = true;
			this.txtInfoImage.Size = new Size(237, 36);
			this.txtInfoImage.TabIndex = 41;
			this.txtInfoImage.Text = "Preview\r\nNot Available.";
			this.txtInfoImage.TextAlign = HorizontalAlignment.Center;
			//
			// pictureBox2
			//
			this.pictureBox2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right)));
			this.pictureBox2.BackColor = Color.Silver;
			this.pictureBox2.Location = new Point(389, 0);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new Size(8, 313);
			this.pictureBox2.TabIndex = 42;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Visible = false;
			//
			// FrmEditProps
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.ClientSize = new Size(784, 312);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Name = "FrmEditProps";
			this.Text = "Edit File Information";
			this.Load += new System.EventHandler(this.FrmEditProps_Load);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
