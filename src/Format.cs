/*
 * A modal dialog for IPS formatting options whose public chkHeader and cbxSizes are read by the
 * caller after it closes. btnFormat and btnCancel set DialogResult to OK or Cancel through their
 * designer settings. cbxSizes starts disabled.
 */
using System;
using System.Windows.Forms;

namespace SNEStuff
{
    public class Format : Form
    {
        private Label lblExplanation;
        private GroupBox gbxFormat;
        public ComboBox cbxSizes;
        public CheckBox chkHeader;
        private Button btnFormat;
        private Button btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Format()
        {
            InitializeComponent();
            // Selecting "No expansion" here means the combo box never reports an index of -1.
            cbxSizes.SelectedIndex = 0;
        }

        /// <summary>
        /// Attached only to btnFormat; btnCancel closes the dialog through its DialogResult alone.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblExplanation = new System.Windows.Forms.Label();
            this.gbxFormat = new System.Windows.Forms.GroupBox();
            this.cbxSizes = new System.Windows.Forms.ComboBox();
            this.chkHeader = new System.Windows.Forms.CheckBox();
            this.btnFormat = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbxFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblExplanation
            // 
            this.lblExplanation.AutoSize = true;
            this.lblExplanation.Location = new System.Drawing.Point(1, 9);
            this.lblExplanation.Name = "lblExplanation";
            this.lblExplanation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblExplanation.Size = new System.Drawing.Size(299, 26);
            this.lblExplanation.TabIndex = 0;
            this.lblExplanation.Text = "Currently, SNEStuff\'s format only differentiates between ROMs\r\nwith and without headers. Make any changes you need.";
            // 
            // gbxFormat
            // 
            this.gbxFormat.Controls.Add(this.cbxSizes);
            this.gbxFormat.Controls.Add(this.chkHeader);
            this.gbxFormat.Location = new System.Drawing.Point(2, 38);
            this.gbxFormat.Name = "gbxFormat";
            this.gbxFormat.Size = new System.Drawing.Size(304, 57);
            this.gbxFormat.TabIndex = 0;
            this.gbxFormat.TabStop = false;
            this.gbxFormat.Text = "Formatting options";
            // 
            // cbxSizes
            // 
            this.cbxSizes.Enabled = false;
            this.cbxSizes.FormattingEnabled = true;
            this.cbxSizes.Items.AddRange(new object[] {
            "No expansion",
            "6MB ExLoROM",
            "8MB ExLoROM",
            "6MB ExLoROM (2)",
            "8MB ExLoROM (2)",
            "6MB ExHiROM",
            "8MB ExHiROM"});
            this.cbxSizes.Location = new System.Drawing.Point(154, 24);
            this.cbxSizes.Name = "cbxSizes";
            this.cbxSizes.Size = new System.Drawing.Size(121, 21);
            this.cbxSizes.TabIndex = 1;
            // 
            // chkHeader
            // 
            this.chkHeader.AutoSize = true;
            this.chkHeader.Location = new System.Drawing.Point(6, 19);
            this.chkHeader.Name = "chkHeader";
            this.chkHeader.Size = new System.Drawing.Size(142, 30);
            this.chkHeader.TabIndex = 0;
            this.chkHeader.Text = "This patch was intended\r\nfor headered ROMs.";
            this.chkHeader.UseVisualStyleBackColor = true;
            // 
            // btnFormat
            // 
            this.btnFormat.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnFormat.Location = new System.Drawing.Point(51, 101);
            this.btnFormat.Name = "btnFormat";
            this.btnFormat.Size = new System.Drawing.Size(99, 23);
            this.btnFormat.TabIndex = 1;
            this.btnFormat.Text = "Format IPS Patch";
            this.btnFormat.UseVisualStyleBackColor = true;
            this.btnFormat.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(156, 101);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // Format
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 130);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnFormat);
            this.Controls.Add(this.gbxFormat);
            this.Controls.Add(this.lblExplanation);
            this.Name = "Format";
            this.Text = "Format";
            this.gbxFormat.ResumeLayout(false);
            this.gbxFormat.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
