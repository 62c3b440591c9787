namespace SNEStuff
{
    partial class FormatIPS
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatIPS));
            this.lblExplanation = new System.Windows.Forms.Label();
            this.chkHeader = new System.Windows.Forms.CheckBox();
            this.gbxFormat = new System.Windows.Forms.GroupBox();
            this.cbxSizes = new System.Windows.Forms.ComboBox();
            this.chkNeverFormat = new System.Windows.Forms.CheckBox();
            this.chkAutoFormat = new System.Windows.Forms.CheckBox();
            this.btnContinue = new System.Windows.Forms.Button();
            this.btnNoFormat = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbxFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblExplanation
            // 
            this.lblExplanation.AutoSize = true;
            this.lblExplanation.Location = new System.Drawing.Point(13, 13);
            this.lblExplanation.Name = "lblExplanation";
            this.lblExplanation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblExplanation.Size = new System.Drawing.Size(298, 52);
            this.lblExplanation.TabIndex = 0;
            this.lblExplanation.Text = resources.GetString("lblExplanation.Text");
            // 
            // chkHeader
            // 
            this.chkHeader.AutoSize = true;
            this.chkHeader.Location = new System.Drawing.Point(6, 19);
            this.chkHeader.Name = "chkHeader";
            this.chkHeader.Size = new System.Drawing.Size(142, 30);
            this.chkHeader.TabIndex = 1;
            this.chkHeader.Text = "This patch was intended\r\nfor headered ROMs.";
            this.chkHeader.UseVisualStyleBackColor = true;
            // 
            // gbxFormat
            // 
            this.gbxFormat.Controls.Add(this.cbxSizes);
            this.gbxFormat.Controls.Add(this.chkNeverFormat);
            this.gbxFormat.Controls.Add(this.chkAutoFormat);
            this.gbxFormat.Controls.Add(this.chkHeader);
            this.gbxFormat.Location = new System.Drawing.Point(12, 68);
            this.gbxFormat.Name = "gbxFormat";
            this.gbxFormat.Size = new System.Drawing.Size(304, 94);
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
            // chkNeverFormat
            // 
            this.chkNeverFormat.AutoSize = true;
            this.chkNeverFormat.Location = new System.Drawing.Point(146, 54);
            this.chkNeverFormat.Name = "chkNeverFormat";
            this.chkNeverFormat.Size = new System.Drawing.Size(152, 30);
            this.chkNeverFormat.TabIndex = 3;
            this.chkNeverFormat.Text = "Never format my IPS\r\npatches. Use them \"as is.\"";
            this.chkNeverFormat.UseVisualStyleBackColor = true;
            this.chkNeverFormat.CheckedChanged += new System.EventHandler(this.chkNeverFormat_CheckedChanged);
            // 
            // chkAutoFormat
            // 
            this.chkAutoFormat.AutoSize = true;
            this.chkAutoFormat.Location = new System.Drawing.Point(4, 48);
            this.chkAutoFormat.Name = "chkAutoFormat";
            this.chkAutoFormat.Size = new System.Drawing.Size(143, 43);
            this.chkAutoFormat.TabIndex = 2;
            this.chkAutoFormat.Text = "Automatically format\r\nunformatted IPS patches\r\nby SNEStuff\'s findings.";
            this.chkAutoFormat.UseVisualStyleBackColor = true;
            // 
            // btnContinue
            // 
            this.btnContinue.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnContinue.Location = new System.Drawing.Point(12, 168);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(112, 23);
            this.btnContinue.TabIndex = 1;
            this.btnContinue.Text = "Format and continue";
            this.btnContinue.UseVisualStyleBackColor = true;
            this.btnContinue.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnNoFormat
            // 
            this.btnNoFormat.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnNoFormat.Location = new System.Drawing.Point(128, 168);
            this.btnNoFormat.Name = "btnNoFormat";
            this.btnNoFormat.Size = new System.Drawing.Size(116, 23);
            this.btnNoFormat.TabIndex = 2;
            this.btnNoFormat.Text = "Continue unformatted";
            this.btnNoFormat.UseVisualStyleBackColor = true;
            this.btnNoFormat.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(250, 168);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormatIPS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(323, 200);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNoFormat);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.gbxFormat);
            this.Controls.Add(this.lblExplanation);
            this.Name = "FormatIPS";
            this.Text = "Format IPS Patch";
            this.btnCancel.Click += new System.EventHandler(this.btn_Click);
            this.gbxFormat.ResumeLayout(false);
            this.gbxFormat.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblExplanation;
        private System.Windows.Forms.GroupBox gbxFormat;
        private System.Windows.Forms.Button btnContinue;
        private System.Windows.Forms.Button btnNoFormat;
        private System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.CheckBox chkHeader;
        public System.Windows.Forms.ComboBox cbxSizes;
        public System.Windows.Forms.CheckBox chkAutoFormat;
        public System.Windows.Forms.CheckBox chkNeverFormat;
    }
}
