using System.ComponentModel;
using System.Windows.Forms;
using Bw_Common;
using System;
using System.Drawing;
using System.IO;

namespace BwProjectCtrl
{
    partial class FrmCaptureImport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnGetXml = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnRemoveBWColumn = new System.Windows.Forms.Button();
            this.btnRemoveExcelColumn = new System.Windows.Forms.Button();
            this.btnAddBWColumn = new System.Windows.Forms.Button();
            this.btnAddExcelColumn = new System.Windows.Forms.Button();
            this.LwSync = new System.Windows.Forms.ListView();
            this.LwBW = new System.Windows.Forms.ListView();
            this.LwCapture = new System.Windows.Forms.ListView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvPath = new System.Windows.Forms.ListView();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.lblValnetix = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvPathFields = new System.Windows.Forms.ListView();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblPercent = new System.Windows.Forms.Label();
            this.lblCnt = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.lvFile = new System.Windows.Forms.ListView();
            this.lvFileFields = new System.Windows.Forms.ListView();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbLarge = new System.Windows.Forms.RadioButton();
            this.rbMedium = new System.Windows.Forms.RadioButton();
            this.rbSmall = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnGetXml
            // 
            this.btnGetXml.Location = new System.Drawing.Point(880, 21);
            this.btnGetXml.Name = "btnGetXml";
            this.btnGetXml.Size = new System.Drawing.Size(33, 20);
            this.btnGetXml.TabIndex = 7;
            this.btnGetXml.Text = ":::";
            this.btnGetXml.UseVisualStyleBackColor = true;
            this.btnGetXml.Click += new System.EventHandler(this.btnGetXml_Click);
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(81, 21);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(793, 20);
            this.textBox2.TabIndex = 6;
            this.textBox2.Tag = "C:\\Users\\user\\Desktop\\Sample\\Capture\\sample-capture.xml";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblValnetix);
            this.panel1.Controls.Add(this.btnRemoveBWColumn);
            this.panel1.Controls.Add(this.btnRemoveExcelColumn);
            this.panel1.Controls.Add(this.btnAddBWColumn);
            this.panel1.Controls.Add(this.btnAddExcelColumn);
            this.panel1.Controls.Add(this.LwSync);
            this.panel1.Controls.Add(this.LwBW);
            this.panel1.Controls.Add(this.LwCapture);
            this.panel1.Location = new System.Drawing.Point(10, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(897, 237);
            this.panel1.TabIndex = 8;
            // 
            // btnRemoveBWColumn
            // 
            this.btnRemoveBWColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveBWColumn.Location = new System.Drawing.Point(589, 50);
            this.btnRemoveBWColumn.Name = "btnRemoveBWColumn";
            this.btnRemoveBWColumn.Size = new System.Drawing.Size(58, 25);
            this.btnRemoveBWColumn.TabIndex = 34;
            this.btnRemoveBWColumn.Text = "--->";
            this.btnRemoveBWColumn.UseVisualStyleBackColor = true;
            this.btnRemoveBWColumn.Click += new System.EventHandler(this.btnRemoveBWColumn_Click);
            // 
            // btnRemoveExcelColumn
            // 
            this.btnRemoveExcelColumn.Location = new System.Drawing.Point(249, 50);
            this.btnRemoveExcelColumn.Name = "btnRemoveExcelColumn";
            this.btnRemoveExcelColumn.Size = new System.Drawing.Size(58, 25);
            this.btnRemoveExcelColumn.TabIndex = 33;
            this.btnRemoveExcelColumn.Text = "<---";
            this.btnRemoveExcelColumn.UseVisualStyleBackColor = true;
            this.btnRemoveExcelColumn.Click += new System.EventHandler(this.btnRemoveExcelColumn_Click);
            // 
            // btnAddBWColumn
            // 
            this.btnAddBWColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddBWColumn.Location = new System.Drawing.Point(589, 19);
            this.btnAddBWColumn.Name = "btnAddBWColumn";
            this.btnAddBWColumn.Size = new System.Drawing.Size(58, 25);
            this.btnAddBWColumn.TabIndex = 32;
            this.btnAddBWColumn.Text = "<---";
            this.btnAddBWColumn.UseVisualStyleBackColor = true;
            this.btnAddBWColumn.Click += new System.EventHandler(this.btnAddBWColumn_Click);
            // 
            // btnAddExcelColumn
            // 
            this.btnAddExcelColumn.Location = new System.Drawing.Point(249, 19);
            this.btnAddExcelColumn.Name = "btnAddExcelColumn";
            this.btnAddExcelColumn.Size = new System.Drawing.Size(58, 25);
            this.btnAddExcelColumn.TabIndex = 31;
            this.btnAddExcelColumn.Text = "--->";
            this.btnAddExcelColumn.UseVisualStyleBackColor = true;
            this.btnAddExcelColumn.Click += new System.EventHandler(this.btnAddExcelColumn_Click);
            // 
            // LwSync
            // 
            this.LwSync.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwSync.Location = new System.Drawing.Point(329, 19);
            this.LwSync.Name = "LwSync";
            this.LwSync.Size = new System.Drawing.Size(241, 215);
            this.LwSync.TabIndex = 30;
            this.LwSync.UseCompatibleStateImageBehavior = false;
            // 
            // LwBW
            // 
            this.LwBW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LwBW.Location = new System.Drawing.Point(665, 19);
            this.LwBW.Name = "LwBW";
            this.LwBW.Size = new System.Drawing.Size(229, 215);
            this.LwBW.TabIndex = 29;
            this.LwBW.UseCompatibleStateImageBehavior = false;
            // 
            // LwCapture
            // 
            this.LwCapture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.LwCapture.Location = new System.Drawing.Point(3, 19);
            this.LwCapture.Name = "LwCapture";
            this.LwCapture.Size = new System.Drawing.Size(235, 215);
            this.LwCapture.TabIndex = 28;
            this.LwCapture.UseCompatibleStateImageBehavior = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(9, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(914, 263);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Fields";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.splitContainer1);
            this.groupBox2.Location = new System.Drawing.Point(9, 333);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(914, 226);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Path";
            // 
            // lvPath
            // 
            this.lvPath.AllowDrop = true;
            this.lvPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPath.Location = new System.Drawing.Point(0, 0);
            this.lvPath.Name = "lvPath";
            this.lvPath.Size = new System.Drawing.Size(224, 201);
            this.lvPath.TabIndex = 31;
            this.lvPath.UseCompatibleStateImageBehavior = false;
            this.lvPath.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvPath_ItemChecked);
            this.lvPath.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvPath_ItemDrag);
            this.lvPath.SelectedIndexChanged += new System.EventHandler(this.lvPath_SelectedIndexChanged);
            this.lvPath.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvPath_DragDrop);
            this.lvPath.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvPath_DragEnter);
            // 
            // txtPath
            // 
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPath.Location = new System.Drawing.Point(854, 57);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(64, 20);
            this.txtPath.TabIndex = 32;
            this.txtPath.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(854, 751);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 28);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Exit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(758, 751);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 28);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "Start Import";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblValnetix
            // 
            this.lblValnetix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblValnetix.AutoSize = true;
            this.lblValnetix.Location = new System.Drawing.Point(662, 3);
            this.lblValnetix.Name = "lblValnetix";
            this.lblValnetix.Size = new System.Drawing.Size(57, 13);
            this.lblValnetix.TabIndex = 52;
            this.lblValnetix.Text = "Valnetix";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-76, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 53;
            this.label1.Text = "Capture list";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(10, 19);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvPath);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lvPathFields);
            this.splitContainer1.Size = new System.Drawing.Size(897, 201);
            this.splitContainer1.SplitterDistance = 224;
            this.splitContainer1.TabIndex = 32;
            // 
            // lvPathFields
            // 
            this.lvPathFields.AllowDrop = true;
            this.lvPathFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPathFields.Location = new System.Drawing.Point(0, 0);
            this.lvPathFields.Name = "lvPathFields";
            this.lvPathFields.Size = new System.Drawing.Size(669, 201);
            this.lvPathFields.TabIndex = 32;
            this.lvPathFields.UseCompatibleStateImageBehavior = false;
            // 
            // panelStatus
            // 
            this.panelStatus.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelStatus.Controls.Add(this.button1);
            this.panelStatus.Controls.Add(this.lblCnt);
            this.panelStatus.Controls.Add(this.lblPercent);
            this.panelStatus.Controls.Add(this.progressBar1);
            this.panelStatus.Controls.Add(this.label2);
            this.panelStatus.Location = new System.Drawing.Point(199, 244);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(537, 294);
            this.panelStatus.TabIndex = 33;
            this.panelStatus.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(28, 129);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(481, 28);
            this.progressBar1.TabIndex = 55;
            // 
            // lblPercent
            // 
            this.lblPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPercent.Location = new System.Drawing.Point(28, 160);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(481, 13);
            this.lblPercent.TabIndex = 56;
            this.lblPercent.Text = "%";
            this.lblPercent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCnt
            // 
            this.lblCnt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCnt.Location = new System.Drawing.Point(28, 111);
            this.lblCnt.Name = "lblCnt";
            this.lblCnt.Size = new System.Drawing.Size(481, 13);
            this.lblCnt.TabIndex = 57;
            this.lblCnt.Text = "-";
            this.lblCnt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.splitContainer2);
            this.groupBox3.Location = new System.Drawing.Point(10, 565);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(914, 180);
            this.groupBox3.TabIndex = 34;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Filename";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(10, 19);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.lvFile);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.lvFileFields);
            this.splitContainer2.Size = new System.Drawing.Size(897, 155);
            this.splitContainer2.SplitterDistance = 223;
            this.splitContainer2.TabIndex = 33;
            // 
            // lvFile
            // 
            this.lvFile.AllowDrop = true;
            this.lvFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFile.Location = new System.Drawing.Point(0, 0);
            this.lvFile.Name = "lvFile";
            this.lvFile.Size = new System.Drawing.Size(223, 155);
            this.lvFile.TabIndex = 31;
            this.lvFile.UseCompatibleStateImageBehavior = false;
            this.lvFile.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvFile_ItemChecked);
            this.lvFile.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvFile_ItemDrag);
            this.lvFile.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvFile_DragDrop);
            this.lvFile.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvFile_DragEnter);
            // 
            // lvFileFields
            // 
            this.lvFileFields.AllowDrop = true;
            this.lvFileFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvFileFields.Location = new System.Drawing.Point(0, 0);
            this.lvFileFields.Name = "lvFileFields";
            this.lvFileFields.Size = new System.Drawing.Size(670, 155);
            this.lvFileFields.TabIndex = 32;
            this.lvFileFields.UseCompatibleStateImageBehavior = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox4.Controls.Add(this.rbSmall);
            this.groupBox4.Controls.Add(this.rbMedium);
            this.groupBox4.Controls.Add(this.rbLarge);
            this.groupBox4.Location = new System.Drawing.Point(10, 745);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(358, 33);
            this.groupBox4.TabIndex = 35;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Picture import size";
            // 
            // rbLarge
            // 
            this.rbLarge.AutoSize = true;
            this.rbLarge.Location = new System.Drawing.Point(105, 12);
            this.rbLarge.Name = "rbLarge";
            this.rbLarge.Size = new System.Drawing.Size(52, 17);
            this.rbLarge.TabIndex = 0;
            this.rbLarge.Text = "Large";
            this.rbLarge.UseVisualStyleBackColor = true;
            // 
            // rbMedium
            // 
            this.rbMedium.AutoSize = true;
            this.rbMedium.Checked = true;
            this.rbMedium.Location = new System.Drawing.Point(189, 12);
            this.rbMedium.Name = "rbMedium";
            this.rbMedium.Size = new System.Drawing.Size(62, 17);
            this.rbMedium.TabIndex = 1;
            this.rbMedium.TabStop = true;
            this.rbMedium.Text = "Medium";
            this.rbMedium.UseVisualStyleBackColor = true;
            // 
            // rbSmall
            // 
            this.rbSmall.AutoSize = true;
            this.rbSmall.Location = new System.Drawing.Point(282, 12);
            this.rbSmall.Name = "rbSmall";
            this.rbSmall.Size = new System.Drawing.Size(50, 17);
            this.rbSmall.TabIndex = 2;
            this.rbSmall.Text = "Small";
            this.rbSmall.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 55;
            this.label3.Text = "Capture list";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(216, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 26);
            this.label2.TabIndex = 54;
            this.label2.Text = "Importing Capture list\r\nPlease Wait.....";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(233, 212);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(70, 28);
            this.button1.TabIndex = 58;
            this.button1.Text = "STOP";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FrmCaptureImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 782);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnGetXml);
            this.Controls.Add(this.textBox2);
            this.MinimumSize = new System.Drawing.Size(950, 700);
            this.Name = "FrmCaptureImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Capture list";
            this.Load += new System.EventHandler(this.FrmCaptureImport_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnGetXml;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnRemoveBWColumn;
        private System.Windows.Forms.Button btnRemoveExcelColumn;
        private System.Windows.Forms.Button btnAddBWColumn;
        private System.Windows.Forms.Button btnAddExcelColumn;
        private System.Windows.Forms.ListView LwSync;
        private System.Windows.Forms.ListView LwBW;
        private System.Windows.Forms.ListView LwCapture;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.ListView lvPath;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblValnetix;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView lvPathFields;
        private System.Windows.Forms.Panel panelStatus;
        private ProgressBar progressBar1;
        private Label lblPercent;
        private Label lblCnt;
        private GroupBox groupBox3;
        private SplitContainer splitContainer2;
        private ListView lvFile;
        private ListView lvFileFields;
        private GroupBox groupBox4;
        private RadioButton rbSmall;
        private RadioButton rbMedium;
        private RadioButton rbLarge;
        private Label label3;
        private Button button1;
        private Label label2;
    }
}
