namespace SNEStuff
{
    partial class Expanding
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlExpanding = new System.Windows.Forms.Panel();
            this.btnHeader = new System.Windows.Forms.Button();
            this.btnExpand = new System.Windows.Forms.Button();
            this.chkBackup = new System.Windows.Forms.CheckBox();
            this.gbxSizes = new System.Windows.Forms.GroupBox();
            this.cbxROMsize = new System.Windows.Forms.ComboBox();
            this.lblExpanding = new System.Windows.Forms.Label();
            this.dlgExpandROM = new System.Windows.Forms.OpenFileDialog();
            this.pnlExpanding.SuspendLayout();
            this.gbxSizes.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlExpanding
            // 
            this.pnlExpanding.BackColor = System.Drawing.Color.Transparent;
            this.pnlExpanding.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlExpanding.Controls.Add(this.btnHeader);
            this.pnlExpanding.Controls.Add(this.btnExpand);
            this.pnlExpanding.Controls.Add(this.chkBackup);
            this.pnlExpanding.Controls.Add(this.gbxSizes);
            this.pnlExpanding.Controls.Add(this.lblExpanding);
            this.pnlExpanding.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlExpanding.Location = new System.Drawing.Point(0, 0);
            this.pnlExpanding.Name = "pnlExpanding";
            this.pnlExpanding.Size = new System.Drawing.Size(238, 103);
            this.pnlExpanding.TabIndex = 0;
            // 
            // btnHeader
            // 
            this.btnHeader.Location = new System.Drawing.Point(6, 75);
            this.btnHeader.Name = "btnHeader";
            this.btnHeader.Size = new System.Drawing.Size(128, 23);
            this.btnHeader.TabIndex = 4;
            this.btnHeader.Text = "Add or Remove Header";
            this.btnHeader.UseVisualStyleBackColor = true;
            this.btnHeader.Click += new System.EventHandler(this.btnHeader_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.Location = new System.Drawing.Point(147, 38);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(86, 23);
            this.btnExpand.TabIndex = 3;
            this.btnExpand.Text = "Expand ROM";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // chkBackup
            // 
            this.chkBackup.AutoSize = true;
            this.chkBackup.Checked = true;
            this.chkBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBackup.Location = new System.Drawing.Point(143, 79);
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.Size = new System.Drawing.Size(91, 17);
            this.chkBackup.TabIndex = 2;
            this.chkBackup.Text = "Backup ROM";
            this.chkBackup.UseVisualStyleBackColor = true;
            // 
            // gbxSizes
            // 
            this.gbxSizes.Controls.Add(this.cbxROMsize);
            this.gbxSizes.Location = new System.Drawing.Point(6, 20);
            this.gbxSizes.Name = "gbxSizes";
            this.gbxSizes.Size = new System.Drawing.Size(136, 48);
            this.gbxSizes.TabIndex = 1;
            this.gbxSizes.TabStop = false;
            this.gbxSizes.Text = "Choose new ROM size";
            // 
            // cbxROMsize
            // 
            this.cbxROMsize.FormattingEnabled = true;
            this.cbxROMsize.Items.AddRange(new object[] {
            "1 Mbit (128 KB)",
            "2 Mbit (256 KB)",
            "4 Mbit (0.5 MB)",
            "8 Mbit (1.0 MB)",
            "12 MBit (1.5 MB)",
            "16 MBit (2.0 MB)",
            "20 MBit (2.5 MB)",
            "24 MBit (3.0 MB)",
            "28 MBit (3.5 MB)",
            "32 MBit (4.0 MB)"});
            this.cbxROMsize.Location = new System.Drawing.Point(7, 20);
            this.cbxROMsize.Name = "cbxROMsize";
            this.cbxROMsize.Size = new System.Drawing.Size(121, 21);
            this.cbxROMsize.TabIndex = 0;
            // 
            // lblExpanding
            // 
            this.lblExpanding.AutoSize = true;
            this.lblExpanding.Location = new System.Drawing.Point(3, 3);
            this.lblExpanding.Name = "lblExpanding";
            this.lblExpanding.Size = new System.Drawing.Size(82, 13);
            this.lblExpanding.TabIndex = 0;
            this.lblExpanding.Text = "Expanding Stuff";
            // 
            // dlgExpandROM
            // 
            this.dlgExpandROM.DefaultExt = "smc";
            this.dlgExpandROM.Filter = "Super Nintendo ROMs (*.smc)|*.smc";
            this.dlgExpandROM.Title = "Open  ROM to expand";
            this.dlgExpandROM.FileOk += new System.ComponentModel.CancelEventHandler(this.dlgExpandROM_FileOk);
            // 
            // Expanding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlExpanding);
            this.Name = "Expanding";
            this.Size = new System.Drawing.Size(238, 103);
            this.pnlExpanding.ResumeLayout(false);
            this.pnlExpanding.PerformLayout();
            this.gbxSizes.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlExpanding;
        private System.Windows.Forms.Label lblExpanding;
        private System.Windows.Forms.GroupBox gbxSizes;
        private System.Windows.Forms.Button btnExpand;
        private System.Windows.Forms.OpenFileDialog dlgExpandROM;
        private System.Windows.Forms.Button btnHeader;
        public System.Windows.Forms.ComboBox cbxROMsize;
        public System.Windows.Forms.CheckBox chkBackup;
    }
}
