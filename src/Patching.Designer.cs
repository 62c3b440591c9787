namespace SNEStuff
{
    partial class Patching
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
            this.pnlPatching = new System.Windows.Forms.Panel();
            this.btnFormat = new System.Windows.Forms.Button();
            this.chkBackup = new System.Windows.Forms.CheckBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.lblPatching = new System.Windows.Forms.Label();
            this.pnlPatching.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPatching
            // 
            this.pnlPatching.BackColor = System.Drawing.Color.Transparent;
            this.pnlPatching.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlPatching.Controls.Add(this.btnFormat);
            this.pnlPatching.Controls.Add(this.chkBackup);
            this.pnlPatching.Controls.Add(this.btnCreate);
            this.pnlPatching.Controls.Add(this.btnApply);
            this.pnlPatching.Controls.Add(this.lblPatching);
            this.pnlPatching.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPatching.Location = new System.Drawing.Point(0, 0);
            this.pnlPatching.Name = "pnlPatching";
            this.pnlPatching.Size = new System.Drawing.Size(212, 85);
            this.pnlPatching.TabIndex = 0;
            // 
            // btnFormat
            // 
            this.btnFormat.Location = new System.Drawing.Point(6, 51);
            this.btnFormat.Name = "btnFormat";
            this.btnFormat.Size = new System.Drawing.Size(92, 23);
            this.btnFormat.TabIndex = 4;
            this.btnFormat.Text = "Format Patch";
            this.btnFormat.UseVisualStyleBackColor = true;
            this.btnFormat.Click += new System.EventHandler(this.btnFormat_Click);
            // 
            // chkBackup
            // 
            this.chkBackup.AutoSize = true;
            this.chkBackup.Checked = true;
            this.chkBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBackup.Location = new System.Drawing.Point(105, 55);
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.Size = new System.Drawing.Size(91, 17);
            this.chkBackup.TabIndex = 3;
            this.chkBackup.Text = "Backup ROM";
            this.chkBackup.UseVisualStyleBackColor = true;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(105, 21);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(97, 23);
            this.btnCreate.TabIndex = 2;
            this.btnCreate.Text = "Create IPS Patch";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(6, 21);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(92, 23);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply IPS Patch";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // lblPatching
            // 
            this.lblPatching.AutoSize = true;
            this.lblPatching.Location = new System.Drawing.Point(3, 4);
            this.lblPatching.Name = "lblPatching";
            this.lblPatching.Size = new System.Drawing.Size(74, 13);
            this.lblPatching.TabIndex = 0;
            this.lblPatching.Text = "Patching Stuff";
            // 
            // Patching
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlPatching);
            this.Name = "Patching";
            this.Size = new System.Drawing.Size(212, 85);
            this.pnlPatching.ResumeLayout(false);
            this.pnlPatching.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlPatching;
        private System.Windows.Forms.Label lblPatching;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCreate;
        public System.Windows.Forms.CheckBox chkBackup;
        private System.Windows.Forms.Button btnFormat;
    }
}
