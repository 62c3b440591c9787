namespace SNEStuff
{
    partial class frmMain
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
            this.addressing = new SNEStuff.Addressing();
            this.expanding = new SNEStuff.Expanding();
            this.patching = new SNEStuff.Patching();
            this.asm = new SNEStuff.ASM();
            this.colorConverter = new SNEStuff.ColorConverter();
            this.SuspendLayout();
            // 
            // addressing
            // 
            this.addressing.Location = new System.Drawing.Point(3, 3);
            this.addressing.Name = "addressing";
            this.addressing.TabIndex = 0;
            // 
            // expanding
            // 
            this.expanding.Location = new System.Drawing.Point(240, 3);
            this.expanding.Name = "expanding";
            this.expanding.TabIndex = 1;
            // 
            // patching
            // 
            this.patching.Location = new System.Drawing.Point(240, 112);
            this.patching.Name = "patching";
            this.patching.TabIndex = 2;
            // 
            // asm
            // 
            this.asm.Location = new System.Drawing.Point(240, 203);
            this.asm.Name = "asm";
            this.asm.TabIndex = 3;
            // 
            // colorConverter
            // 
            this.colorConverter.Location = new System.Drawing.Point(3, 297);
            this.colorConverter.Name = "colorConverter";
            this.colorConverter.TabIndex = 4;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 394);
            this.Controls.Add(this.addressing);
            this.Controls.Add(this.expanding);
            this.Controls.Add(this.patching);
            this.Controls.Add(this.asm);
            this.Controls.Add(this.colorConverter);
            this.Name = "frmMain";
            this.Text = "SNEStuff";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private SNEStuff.Addressing addressing;
        private SNEStuff.Expanding expanding;
        private SNEStuff.Patching patching;
        private SNEStuff.ASM asm;
        private SNEStuff.ColorConverter colorConverter;
    }
}
