namespace SNEStuff
{
    partial class Addressing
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
            this.chkFormat = new System.Windows.Forms.CheckBox();
            this.gbxAddrMode = new System.Windows.Forms.GroupBox();
            this.rdbLoROM2 = new System.Windows.Forms.RadioButton();
            this.rdbExHiROM = new System.Windows.Forms.RadioButton();
            this.rdbExLoROM = new System.Windows.Forms.RadioButton();
            this.rdbHiROM = new System.Windows.Forms.RadioButton();
            this.rdbLoROM = new System.Windows.Forms.RadioButton();
            this.pnlAddress = new System.Windows.Forms.Panel();
            this.pnlPC = new System.Windows.Forms.Panel();
            this.lblPC = new System.Windows.Forms.Label();
            this.tbxPC = new System.Windows.Forms.TextBox();
            this.pnlSNES = new System.Windows.Forms.Panel();
            this.lblSNES = new System.Windows.Forms.Label();
            this.tbxSNES = new System.Windows.Forms.TextBox();
            this.chkHeader = new System.Windows.Forms.CheckBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.gbxAddrMode.SuspendLayout();
            this.pnlAddress.SuspendLayout();
            this.pnlPC.SuspendLayout();
            this.pnlSNES.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkFormat
            // 
            this.chkFormat.AutoSize = true;
            this.chkFormat.BackColor = System.Drawing.Color.Transparent;
            this.chkFormat.Location = new System.Drawing.Point(97, 94);
            this.chkFormat.Name = "chkFormat";
            this.chkFormat.Size = new System.Drawing.Size(96, 17);
            this.chkFormat.TabIndex = 3;
            this.chkFormat.Text = "Format Results";
            this.chkFormat.UseVisualStyleBackColor = false;
            this.chkFormat.CheckedChanged += new System.EventHandler(this.chkFormat_CheckedChanged);
            // 
            // gbxAddrMode
            // 
            this.gbxAddrMode.BackColor = System.Drawing.Color.Transparent;
            this.gbxAddrMode.Controls.Add(this.rdbLoROM2);
            this.gbxAddrMode.Controls.Add(this.rdbExHiROM);
            this.gbxAddrMode.Controls.Add(this.rdbExLoROM);
            this.gbxAddrMode.Controls.Add(this.rdbHiROM);
            this.gbxAddrMode.Controls.Add(this.rdbLoROM);
            this.gbxAddrMode.Location = new System.Drawing.Point(3, 20);
            this.gbxAddrMode.Name = "gbxAddrMode";
            this.gbxAddrMode.Size = new System.Drawing.Size(222, 61);
            this.gbxAddrMode.TabIndex = 1;
            this.gbxAddrMode.TabStop = false;
            this.gbxAddrMode.Text = "Addressing Modes";
            // 
            // rdbLoROM2
            // 
            this.rdbLoROM2.AutoSize = true;
            this.rdbLoROM2.Location = new System.Drawing.Point(112, 19);
            this.rdbLoROM2.Name = "rdbLoROM2";
            this.rdbLoROM2.Size = new System.Drawing.Size(104, 17);
            this.rdbLoROM2.TabIndex = 4;
            this.rdbLoROM2.TabStop = true;
            this.rdbLoROM2.Text = "LoROM (Type 2)";
            this.rdbLoROM2.UseVisualStyleBackColor = true;
            this.rdbLoROM2.CheckedChanged += new System.EventHandler(this.rdbMode_CheckedChanged);
            // 
            // rdbExHiROM
            // 
            this.rdbExHiROM.AutoSize = true;
            this.rdbExHiROM.Location = new System.Drawing.Point(144, 40);
            this.rdbExHiROM.Name = "rdbExHiROM";
            this.rdbExHiROM.Size = new System.Drawing.Size(72, 17);
            this.rdbExHiROM.TabIndex = 3;
            this.rdbExHiROM.TabStop = true;
            this.rdbExHiROM.Text = "ExHiROM";
            this.rdbExHiROM.UseVisualStyleBackColor = true;
            this.rdbExHiROM.CheckedChanged += new System.EventHandler(this.rdbMode_CheckedChanged);
            // 
            // rdbExLoROM
            // 
            this.rdbExLoROM.AutoSize = true;
            this.rdbExLoROM.Location = new System.Drawing.Point(71, 40);
            this.rdbExLoROM.Name = "rdbExLoROM";
            this.rdbExLoROM.Size = new System.Drawing.Size(74, 17);
            this.rdbExLoROM.TabIndex = 2;
            this.rdbExLoROM.TabStop = true;
            this.rdbExLoROM.Text = "ExLoROM";
            this.rdbExLoROM.UseVisualStyleBackColor = true;
            this.rdbExLoROM.CheckedChanged += new System.EventHandler(this.rdbMode_CheckedChanged);
            // 
            // rdbHiROM
            // 
            this.rdbHiROM.AutoSize = true;
            this.rdbHiROM.Location = new System.Drawing.Point(5, 40);
            this.rdbHiROM.Name = "rdbHiROM";
            this.rdbHiROM.Size = new System.Drawing.Size(60, 17);
            this.rdbHiROM.TabIndex = 1;
            this.rdbHiROM.TabStop = true;
            this.rdbHiROM.Text = "HiROM";
            this.rdbHiROM.UseVisualStyleBackColor = true;
            this.rdbHiROM.CheckedChanged += new System.EventHandler(this.rdbMode_CheckedChanged);
            // 
            // rdbLoROM
            // 
            this.rdbLoROM.AutoSize = true;
            this.rdbLoROM.Checked = true;
            this.rdbLoROM.Location = new System.Drawing.Point(5, 19);
            this.rdbLoROM.Name = "rdbLoROM";
            this.rdbLoROM.Size = new System.Drawing.Size(104, 17);
            this.rdbLoROM.TabIndex = 0;
            this.rdbLoROM.TabStop = true;
            this.rdbLoROM.Text = "LoROM (Type 1)";
            this.rdbLoROM.UseVisualStyleBackColor = true;
            this.rdbLoROM.CheckedChanged += new System.EventHandler(this.rdbMode_CheckedChanged);
            // 
            // pnlAddress
            // 
            this.pnlAddress.BackColor = System.Drawing.Color.Transparent;
            this.pnlAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlAddress.Controls.Add(this.pnlPC);
            this.pnlAddress.Controls.Add(this.pnlSNES);
            this.pnlAddress.Location = new System.Drawing.Point(3, 123);
            this.pnlAddress.Name = "pnlAddress";
            this.pnlAddress.Size = new System.Drawing.Size(221, 50);
            this.pnlAddress.TabIndex = 0;
            // 
            // pnlPC
            // 
            this.pnlPC.Controls.Add(this.lblPC);
            this.pnlPC.Controls.Add(this.tbxPC);
            this.pnlPC.Location = new System.Drawing.Point(0, 0);
            this.pnlPC.Name = "pnlPC";
            this.pnlPC.Size = new System.Drawing.Size(106, 46);
            this.pnlPC.TabIndex = 0;
            // 
            // lblPC
            // 
            this.lblPC.AutoSize = true;
            this.lblPC.Location = new System.Drawing.Point(3, 28);
            this.lblPC.Name = "lblPC";
            this.lblPC.Size = new System.Drawing.Size(92, 13);
            this.lblPC.TabIndex = 0;
            this.lblPC.Text = "PC Address Value";
            // 
            // tbxPC
            // 
            this.tbxPC.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxPC.Location = new System.Drawing.Point(3, 3);
            this.tbxPC.MaxLength = 12;
            this.tbxPC.Name = "tbxPC";
            this.tbxPC.Size = new System.Drawing.Size(100, 22);
            this.tbxPC.TabIndex = 0;
            this.tbxPC.TextChanged += new System.EventHandler(this.tbxPC_TextChanged);
            this.tbxPC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UppercaseHex);
            // 
            // pnlSNES
            // 
            this.pnlSNES.Controls.Add(this.lblSNES);
            this.pnlSNES.Controls.Add(this.tbxSNES);
            this.pnlSNES.Location = new System.Drawing.Point(111, 0);
            this.pnlSNES.Name = "pnlSNES";
            this.pnlSNES.Size = new System.Drawing.Size(106, 46);
            this.pnlSNES.TabIndex = 1;
            // 
            // lblSNES
            // 
            this.lblSNES.AutoSize = true;
            this.lblSNES.Location = new System.Drawing.Point(3, 28);
            this.lblSNES.Name = "lblSNES";
            this.lblSNES.Size = new System.Drawing.Size(77, 13);
            this.lblSNES.TabIndex = 0;
            this.lblSNES.Text = "SNES Address";
            // 
            // tbxSNES
            // 
            this.tbxSNES.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxSNES.Location = new System.Drawing.Point(3, 3);
            this.tbxSNES.MaxLength = 12;
            this.tbxSNES.Name = "tbxSNES";
            this.tbxSNES.Size = new System.Drawing.Size(100, 22);
            this.tbxSNES.TabIndex = 0;
            this.tbxSNES.TextChanged += new System.EventHandler(this.tbxSNES_TextChanged);
            this.tbxSNES.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UppercaseHex);
            // 
            // chkHeader
            // 
            this.chkHeader.AutoSize = true;
            this.chkHeader.BackColor = System.Drawing.Color.Transparent;
            this.chkHeader.Checked = true;
            this.chkHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHeader.Location = new System.Drawing.Point(3, 87);
            this.chkHeader.Name = "chkHeader";
            this.chkHeader.Size = new System.Drawing.Size(88, 30);
            this.chkHeader.TabIndex = 2;
            this.chkHeader.Text = "Include $200\r\nbyte header";
            this.chkHeader.UseVisualStyleBackColor = false;
            this.chkHeader.CheckedChanged += new System.EventHandler(this.chkHeader_CheckedChanged);
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.BackColor = System.Drawing.Color.Transparent;
            this.lblAddress.Location = new System.Drawing.Point(3, 4);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(84, 13);
            this.lblAddress.TabIndex = 8;
            this.lblAddress.Text = "Addressing Stuff";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(3, 180);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(0, 13);
            this.lblDescription.TabIndex = 9;
            // 
            // Addressing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.chkFormat);
            this.Controls.Add(this.gbxAddrMode);
            this.Controls.Add(this.pnlAddress);
            this.Controls.Add(this.chkHeader);
            this.Name = "Addressing";
            this.Size = new System.Drawing.Size(231, 288);
            this.gbxAddrMode.ResumeLayout(false);
            this.gbxAddrMode.PerformLayout();
            this.pnlAddress.ResumeLayout(false);
            this.pnlPC.ResumeLayout(false);
            this.pnlPC.PerformLayout();
            this.pnlSNES.ResumeLayout(false);
            this.pnlSNES.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbxPC;
        private System.Windows.Forms.TextBox tbxSNES;
        private System.Windows.Forms.Panel pnlSNES;
        private System.Windows.Forms.Panel pnlPC;
        private System.Windows.Forms.Label lblPC;
        private System.Windows.Forms.Label lblSNES;
        private System.Windows.Forms.Panel pnlAddress;
        private System.Windows.Forms.GroupBox gbxAddrMode;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.Label lblDescription;
        public System.Windows.Forms.RadioButton rdbExHiROM;
        public System.Windows.Forms.RadioButton rdbExLoROM;
        public System.Windows.Forms.RadioButton rdbHiROM;
        public System.Windows.Forms.RadioButton rdbLoROM;
        public System.Windows.Forms.CheckBox chkFormat;
        public System.Windows.Forms.CheckBox chkHeader;
        public System.Windows.Forms.RadioButton rdbLoROM2;
    }
}
