/*
 * Shows a dialog of spreadsheet values that would be updated, with changed cells in red bold, and
 * records whether the user confirmed. The caller adds columns, fills each row with AddValues and
 * adds it with AddListItem, then calls Completelist and SetLanguage, shows the form, and
 * afterwards reads isCancelled. The equal-values list receives the same columns but sits in a
 * group box hidden at design time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bw_Common;
using System.Collections;


namespace BwFilesCtrl
{
  public class FrmExcelCompare : System.Windows.Forms.Form
  {
    private GroupBox groupBox1;
    private ListView lvNewValues;
    private GroupBox groupBox2;
    private ListView lvEquals;
    private Button btnCancel;
    private Button btnOk;
    private Label label1;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Starts as true, so closing the form any way other than OK counts as cancelled.
    /// </summary>
    public bool isCancelled = true;
    public ArrayList UserLng = new ArrayList();

    public FrmExcelCompare()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // These run after InitializeComponent because the list views are created there.
      SetUpGrid();
      SetUpEqualsGrid();
    }


    #region SetGrid Columns und=sagen plads
    public void SetUpGrid()
    {
      lvNewValues.View = View.Details;
      lvNewValues.LabelEdit = false;
      lvNewValues.AllowColumnReorder = true;
      lvNewValues.CheckBoxes = false;
      lvNewValues.FullRowSelect = true;
      lvNewValues.GridLines = false;
      lvNewValues.HideSelection = false;
    }
    public void SetUpEqualsGrid()
    {
      lvEquals.View = View.Details;
      lvEquals.LabelEdit = false;
      lvEquals.AllowColumnReorder = true;
      lvEquals.CheckBoxes = false;
      lvEquals.FullRowSelect = true;
      lvEquals.GridLines = false;
      lvEquals.HideSelection = false;
    }
    public void ClearColumns()
    {
      lvNewValues.Columns.Clear();
    }
    /// <summary>
    /// Adds the column to both lists under the same key, so their column indexes stay aligned.
    /// Duplicates are checked only against lvNewValues; a key that is already there adds nothing.
    /// </summary>
    public void AddColumn(string columnKey, string columnName)
    {
      if (!lvNewValues.Columns.ContainsKey(columnKey))
      {
        ColumnHeader newColumn = lvNewValues.Columns.Add(columnName, 100, HorizontalAlignment.Left);
        newColumn.Name = columnKey;
        newColumn = lvEquals.Columns.Add(columnName, 100, HorizontalAlignment.Left);
        newColumn.Name = columnKey;
      }
    }

    #endregion SetGrid Columns und=sagen plads

    #region tække listen med data.
    /// <summary>
    /// Looks up the column by its key, writes the old value into lviToUpdate and, when the values
    /// differ, writes the new value into newItem. Both items must already have a subitem at that
    /// column index.
    /// </summary>
    public void AddValues(ListViewItem lviToUpdate, ListViewItem newItem, string columnName, string oldValue, string newValue, bool isDifferent)
    {
      int index = lvNewValues.Columns[columnName].Index;
      lviToUpdate.UseItemStyleForSubItems = true;
      lviToUpdate.SubItems[index].Text = oldValue;
      if (isDifferent)
      {
        // Per-subitem colour and font only take effect once the item stops using its own style for
        // all subitems.
        newItem.UseItemStyleForSubItems = false;
        newItem.SubItems[index].Text = newValue;
        newItem.SubItems[index].ForeColor = Color.Red;
        newItem.SubItems[index].Font = new Font(newItem.SubItems[index].Font.FontFamily, 9, FontStyle.Bold);
      }
        
    }
    
    public void AddListItem(ListViewItem lvNew, bool IsDifferent)
    {
        lvNewValues.Items.Add(lvNew);
    }
    /// <summary>
    /// Call this after all rows are added: it sizes the columns to their content, and when there
    /// are no rows it shows the "nothing to update" label.
    /// </summary>
    public void Completelist()
    {
      CommonCmd.SizeAllColumns(lvNewValues);
      if (lvNewValues.Items.Count == 0) label1.Visible = true;
    }

    #endregion tække listen med data.

    #region Sprogafhængigt.

    private void FrmExcelCompare_Load(object sender, EventArgs e)
    {
      this.Icon = BwFilesCtrl.Properties.Resources.B2S;
    }
    public void SetLanguage(string WindowText, ArrayList UserLanguage)
    {
      // An empty WindowText keeps the current title.
      if (WindowText != "") this.Text = WindowText;
      UserLng = UserLanguage;
      CommonCmd.GetOrSetLanguageValue(btnOk, "BwExcelPair", "UpdateText", UserLng);
      CommonCmd.GetOrSetLanguageValue(btnCancel, "BwExcelPair", "CancelText", UserLng);
      CommonCmd.GetOrSetLanguageValue(label1, "BwExcelCompare", "Information", UserLng);
    }
    #endregion

    #region Hændelser og form luk.
    private void btnCancel_Click(object sender, EventArgs e)
    {
      isCancelled = true;
      this.Hide();
    }

    /// <summary>
    /// Confirming an empty list still counts as cancelled, so the caller never applies an update
    /// with no rows.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
      isCancelled = false;
      if (lvNewValues.Items.Count == 0) isCancelled = true;
      this.Hide();
    }
    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #endregion

    private void InitializeComponent()
    {
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.lvNewValues = new System.Windows.Forms.ListView();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.lvEquals = new System.Windows.Forms.ListView();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Controls.Add(this.groupBox2);
      this.groupBox1.Controls.Add(this.lvNewValues);
      this.groupBox1.Location = new System.Drawing.Point(12, 12);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(768, 373);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      // 
      // lvNewValues
      // 
      this.lvNewValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lvNewValues.Location = new System.Drawing.Point(6, 13);
      this.lvNewValues.Name = "lvNewValues";
      this.lvNewValues.Size = new System.Drawing.Size(756, 354);
      this.lvNewValues.TabIndex = 0;
      this.lvNewValues.UseCompatibleStateImageBehavior = false;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.lvEquals);
      this.groupBox2.Location = new System.Drawing.Point(32, 183);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(183, 70);
      this.groupBox2.TabIndex = 1;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "Equal Values";
      this.groupBox2.Visible = false;
      // 
      // lvEquals
      // 
      this.lvEquals.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lvEquals.Location = new System.Drawing.Point(6, 19);
      this.lvEquals.Name = "lvEquals";
      this.lvEquals.Size = new System.Drawing.Size(163, 40);
      this.lvEquals.TabIndex = 0;
      this.lvEquals.UseCompatibleStateImageBehavior = false;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.Location = new System.Drawing.Point(714, 391);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(66, 24);
      this.btnCancel.TabIndex = 26;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.Location = new System.Drawing.Point(642, 391);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(66, 24);
      this.btnOk.TabIndex = 27;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // label1
      // 
      this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.ForeColor = System.Drawing.Color.DimGray;
      this.label1.Location = new System.Drawing.Point(283, 168);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(203, 38);
      this.label1.TabIndex = 2;
      this.label1.Text = "Nothing to update.";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.label1.Visible = false;
      // 
      // FrmExcelCompare
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(795, 423);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.groupBox1);
      this.Name = "FrmExcelCompare";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Data to Update";
      this.Load += new System.EventHandler(this.FrmExcelCompare_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.ResumeLayout(false);

    }
  }
}
