/*
 * A Windows Forms control that keeps one color in sync across four editable forms: a 24-bit hex
 * RGB value, three decimal RGB components, a 15-bit SNES value in hex, and three HDMA bytes in
 * hex. Each text box's TextChanged handler parses and clamps its text into a field, then calls a
 * ConvertFrom method that rewrites every other box. That method runs only when one of its source
 * boxes has focus or NotAuto is true, so the TextChanged events it raises in unfocused boxes do
 * nothing. Leave handlers rewrite a box with its clamped value. Key handlers limit which
 * characters can be typed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SNEStuff
{
    public class ColorConverter : UserControl
    {
        private GroupBox gbxColor;
        private Label label4;
        private Button btnColor;
        /// <summary>
        /// Packed as 0xRRGGBB. It is loaded from the application settings in the constructor.
        /// </summary>
        public int PCColor;
        private PictureBox pbxColor;
        private TextBox tbxPCRed;
        private Label label7;
        private TextBox tbxPCGreen;
        private Label lblPCRed;
        private TextBox tbxPCBlue;
        private GroupBox gbxHDMA;
        private Label lblBlue;
        private Label label3;
        private TextBox tbxHDMABlue;
        private Label lblGreen;
        private Label label1;
        private TextBox tbxHDMAGreen;
        private Label lblRed;
        private Label label5;
        private TextBox tbxHDMARed;
        private TextBox tbxSNES;
        private Label label2;
        private Label lblColor;
        private GroupBox gbxSNES;
        private Label label6;
        private TextBox tbxPC;
        /// <summary>
        /// The last parsed and clamped value of each decimal component box, from 0 to 255.
        /// </summary>
        private int PCRed;
        private int PCGreen;
        private int PCBlue;
        /// <summary>
        /// A 15-bit value with red in bits 0-4, green in bits 5-9 and blue in bits 10-14, kept
        /// within 0 to 0x7FFF.
        /// </summary>
        private int SNESColor;
        /// <summary>
        /// Each HDMA byte is a fixed base plus a 5-bit channel: blue is 0x80 to 0x9F, green is 0x40
        /// to 0x5F, red is 0x20 to 0x3F.
        /// </summary>
        private int HDMABlue;
        private int HDMAGreen;
        private int HDMARed;
        /// <summary>
        /// Set on KeyDown, which fires before KeyPress, so FilterHexOnlyChars sees the modifiers of
        /// the current key.
        /// </summary>
        private bool SpecialKey = false;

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
            // Disposes only the designer component container. base.Dispose then releases the
            // control and its child controls.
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
            this.gbxColor = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbxPC = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnColor = new System.Windows.Forms.Button();
            this.pbxColor = new System.Windows.Forms.PictureBox();
            this.tbxPCRed = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbxPCGreen = new System.Windows.Forms.TextBox();
            this.lblPCRed = new System.Windows.Forms.Label();
            this.tbxPCBlue = new System.Windows.Forms.TextBox();
            this.gbxHDMA = new System.Windows.Forms.GroupBox();
            this.lblBlue = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxHDMABlue = new System.Windows.Forms.TextBox();
            this.lblGreen = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxHDMAGreen = new System.Windows.Forms.TextBox();
            this.lblRed = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxHDMARed = new System.Windows.Forms.TextBox();
            this.tbxSNES = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblColor = new System.Windows.Forms.Label();
            this.gbxSNES = new System.Windows.Forms.GroupBox();
            this.gbxColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxColor)).BeginInit();
            this.gbxHDMA.SuspendLayout();
            this.gbxSNES.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxColor
            // 
            this.gbxColor.Controls.Add(this.label6);
            this.gbxColor.Controls.Add(this.tbxPC);
            this.gbxColor.Controls.Add(this.label4);
            this.gbxColor.Controls.Add(this.btnColor);
            this.gbxColor.Controls.Add(this.pbxColor);
            this.gbxColor.Controls.Add(this.tbxPCRed);
            this.gbxColor.Controls.Add(this.label7);
            this.gbxColor.Controls.Add(this.tbxPCGreen);
            this.gbxColor.Controls.Add(this.lblPCRed);
            this.gbxColor.Controls.Add(this.tbxPCBlue);
            this.gbxColor.Location = new System.Drawing.Point(3, 18);
            this.gbxColor.Name = "gbxColor";
            this.gbxColor.Size = new System.Drawing.Size(230, 73);
            this.gbxColor.TabIndex = 28;
            this.gbxColor.TabStop = false;
            this.gbxColor.Text = "PC Color";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(121, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(13, 13);
            this.label6.TabIndex = 24;
            this.label6.Text = "$";
            // 
            // tbxPC
            // 
            this.tbxPC.CharacterCasing = CharacterCasing.Upper;
            this.tbxPC.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxPC.Location = new System.Drawing.Point(140, 12);
            this.tbxPC.MaxLength = 6;
            this.tbxPC.Name = "tbxPC";
            this.tbxPC.Size = new System.Drawing.Size(54, 22);
            this.tbxPC.TabIndex = 21;
            this.tbxPC.Text = "000000";
            this.tbxPC.TextChanged += new System.EventHandler(this.tbxPC_TextChanged);
            this.tbxPC.KeyDown += new KeyEventHandler(this.GetSpecialKeys);
            this.tbxPC.Leave += new System.EventHandler(this.tbxPC_Leave);
            this.tbxPC.KeyPress += new KeyPressEventHandler(this.FilterHexOnlyChars);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(80, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Blue";
            // 
            // btnColor
            // 
            this.btnColor.Location = new System.Drawing.Point(124, 40);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(75, 23);
            this.btnColor.TabIndex = 9;
            this.btnColor.Text = "Select Color";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new EventHandler(this.btnColor_Click);
            // 
            // pbxColor
            // 
            this.pbxColor.BorderStyle = BorderStyle.Fixed3D;
            this.pbxColor.Location = new System.Drawing.Point(205, 47);
            this.pbxColor.Name = "pbxColor";
            this.pbxColor.Size = new System.Drawing.Size(16, 16);
            this.pbxColor.TabIndex = 17;
            this.pbxColor.TabStop = false;
            // 
            // tbxPCRed
            // 
            this.tbxPCRed.CharacterCasing = CharacterCasing.Upper;
            this.tbxPCRed.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxPCRed.Location = new System.Drawing.Point(9, 33);
            this.tbxPCRed.MaxLength = 3;
            this.tbxPCRed.Name = "tbxPCRed";
            this.tbxPCRed.Size = new System.Drawing.Size(31, 22);
            this.tbxPCRed.TabIndex = 2;
            this.tbxPCRed.Text = "0";
            this.tbxPCRed.TextChanged += new System.EventHandler(this.tbxPCRed_TextChanged);
            this.tbxPCRed.KeyDown += new KeyEventHandler(this.GetSpecialKeys);
            this.tbxPCRed.Leave += new System.EventHandler(this.tbxPCRed_Leave);
            this.tbxPCRed.KeyPress += new KeyPressEventHandler(this.FilterNumericOnlyChars);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Green;
            this.label7.Location = new System.Drawing.Point(45, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(36, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Green";
            // 
            // tbxPCGreen
            // 
            this.tbxPCGreen.CharacterCasing = CharacterCasing.Upper;
            this.tbxPCGreen.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxPCGreen.Location = new System.Drawing.Point(46, 33);
            this.tbxPCGreen.MaxLength = 3;
            this.tbxPCGreen.Name = "tbxPCGreen";
            this.tbxPCGreen.Size = new System.Drawing.Size(31, 22);
            this.tbxPCGreen.TabIndex = 3;
            this.tbxPCGreen.Text = "0";
            this.tbxPCGreen.TextChanged += new System.EventHandler(this.tbxPCGreen_TextChanged);
            this.tbxPCGreen.KeyDown += new KeyEventHandler(this.GetSpecialKeys);
            this.tbxPCGreen.Leave += new System.EventHandler(this.tbxPCGreen_Leave);
            this.tbxPCGreen.KeyPress += new KeyPressEventHandler(this.FilterNumericOnlyChars);
            // 
            // lblPCRed
            // 
            this.lblPCRed.AutoSize = true;
            this.lblPCRed.ForeColor = System.Drawing.Color.Red;
            this.lblPCRed.Location = new System.Drawing.Point(6, 16);
            this.lblPCRed.Name = "lblPCRed";
            this.lblPCRed.Size = new System.Drawing.Size(27, 13);
            this.lblPCRed.TabIndex = 9;
            this.lblPCRed.Text = "Red";
            // 
            // tbxPCBlue
            // 
            this.tbxPCBlue.CharacterCasing = CharacterCasing.Upper;
            this.tbxPCBlue.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxPCBlue.Location = new System.Drawing.Point(83, 33);
            this.tbxPCBlue.MaxLength = 3;
            this.tbxPCBlue.Name = "tbxPCBlue";
            this.tbxPCBlue.Size = new System.Drawing.Size(31, 22);
            this.tbxPCBlue.TabIndex = 4;
            this.tbxPCBlue.Text = "0";
            this.tbxPCBlue.TextChanged += new System.EventHandler(this.tbxPCBlue_TextChanged);
            this.tbxPCBlue.KeyDown += new KeyEventHandler(this.GetSpecialKeys);
            this.tbxPCBlue.Leave += new System.EventHandler(this.tbxPCBlue_Leave);
            this.tbxPCBlue.KeyPress += new KeyPressEventHandler(this.FilterNumericOnlyChars);
            // 
            // gbxHDMA
            // 
            this.gbxHDMA.Controls.Add(this.lblBlue);
            this.gbxHDMA.Controls.Add(this.label3);
            this.gbxHDMA.Controls.Add(this.tbxHDMABlue);
            this.gbxHDMA.Controls.Add(this.lblGreen);
            this.gbxHDMA.Controls.Add(this.label1);
            this.gbxHDMA.Controls.Add(this.tbxHDMAGreen);
            this.gbxHDMA.Controls.Add(this.lblRed);
            this.gbxHDMA.Controls.Add(this.label5);
            this.gbxHDMA.Controls.Add(this.tbxHDMARed);
            this.gbxHDMA.Location = new System.Drawing.Point(322, 18);
            this.gbxHDMA.Name = "gbxHDMA";
            this.gbxHDMA.Size = new System.Drawing.Size(154, 59);
            this.gbxHDMA.TabIndex = 27;
            this.gbxHDMA.TabStop = false;
            this.gbxHDMA.Text = "HDMA Color";
            // 
            // lblBlue
            // 
            this.lblBlue.AutoSize = true;
            this.lblBlue.ForeColor = System.Drawing.Color.Blue;
            this.lblBlue.Location = new System.Drawing.Point(20, 16);
            this.lblBlue.Name = "lblBlue";
            this.lblBlue.Size = new System.Drawing.Size(28, 13);
            this.lblBlue.TabIndex = 3;
            this.lblBlue.Text = "Blue";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(13, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "$";
            // 
            // tbxHDMABlue
            // 
            this.tbxHDMABlue.CharacterCasing = CharacterCasing.Upper;
            this.tbxHDMABlue.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxHDMABlue.Location = new System.Drawing.Point(23, 32);
            this.tbxHDMABlue.MaxLength = 2;
            this.tbxHDMABlue.Name = "tbxHDMABlue";
            this.tbxHDMABlue.Size = new System.Drawing.Size(25, 22);
            this.tbxHDMABlue.TabIndex = 2;
            this.tbxHDMABlue.Text = "80";
            this.tbxHDMABlue.TextChanged += new System.EventHandler(this.tbxHDMABlue_TextChanged);
            this.tbxHDMABlue.KeyDown += new KeyEventHandler(this.GetSpecialKeys);
            this.tbxHDMABlue.Leave += new System.EventHandler(this.tbxHDMABlue_Leave);
            this.tbxHDMABlue.KeyPress += new KeyPressEventHandler(this.FilterHexOnlyChars);
            // 
            // lblGreen
            // 
            this.lblGreen.AutoSize = true;
            this.lblGreen.ForeColor = System.Drawing.Color.Green;
            this.lblGreen.Location = new System.Drawing.Point(70, 16);
            this.lblGreen.Name = "lblGreen";
            this.lblGreen.Size = new System.Drawing.Size(36, 13);
            this.lblGreen.TabIndex = 6;
            this.lblGreen.Text = "Green";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(57, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "$";
            // 
            // tbxHDMAGreen
            // 
            this.tbxHDMAGreen.CharacterCasing = CharacterCasing.Upper;
            this.tbxHDMAGreen.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxHDMAGreen.Location = new System.Drawing.Point(73, 32);
            this.tbxHDMAGreen.MaxLength = 2;
            this.tbxHDMAGreen.Name = "tbxHDMAGreen";
            this.tbxHDMAGreen.Size = new System.Drawing.Size(25, 22);
            this.tbxHDMAGreen.TabIndex = 3;
            this.tbxHDMAGreen.Text = "40";
            this.tbxHDMAGreen.TextChanged += new System.EventHandler(this.tbxHDMAGreen_TextChanged);
            this.tbxHDMAGreen.KeyDown += new KeyEventHandler(this.GetSpecialKeys);
            this.tbxHDMAGreen.Leave += new System.EventHandler(this.tbxHDMAGreen_Leave);
            this.tbxHDMAGreen.KeyPress += new KeyPressEventHandler(this.FilterHexOnlyChars);
            // 
            // lblRed
            // 
            this.lblRed.AutoSize = true;
            this.lblRed.ForeColor = System.Drawing.Color.Red;
            this.lblRed.Location = new System.Drawing.Point(119, 17);
            this.lblRed.Name = "lblRed";
            this.lblRed.Size = new System.Drawing.Size(27, 13);
            this.lblRed.TabIndex = 9;
            this.lblRed.Text = "Red";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(106, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(13, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "$";
            // 
            // tbxHDMARed
            // 
            this.tbxHDMARed.CharacterCasing = CharacterCasing.Upper;
            this.tbxHDMARed.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxHDMARed.Location = new System.Drawing.Point(122, 33);
            this.tbxHDMARed.MaxLength = 2;
            this.tbxHDMARed.Name = "tbxHDMARed";
            this.tbxHDMARed.Size = new System.Drawing.Size(25, 22);
            this.tbxHDMARed.TabIndex = 4;
            this.tbxHDMARed.Text = "20";
            this.tbxHDMARed.TextChanged += new System.EventHandler(this.tbxHDMARed_TextChanged);
            this.tbxHDMARed.KeyDown += new KeyEventHandler(this.GetSpecialKeys);
            this.tbxHDMARed.Leave += new System.EventHandler(this.tbxHDMARed_Leave);
            this.tbxHDMARed.KeyPress += new KeyPressEventHandler(this.FilterHexOnlyChars);
            // 
            // tbxSNES
            // 
            this.tbxSNES.CharacterCasing = CharacterCasing.Upper;
            this.tbxSNES.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxSNES.Location = new System.Drawing.Point(23, 26);
            this.tbxSNES.MaxLength = 4;
            this.tbxSNES.Name = "tbxSNES";
            this.tbxSNES.Size = new System.Drawing.Size(41, 22);
            this.tbxSNES.TabIndex = 20;
            this.tbxSNES.Text = "0000";
            this.tbxSNES.TextChanged += new System.EventHandler(this.tbxSNES_TextChanged);
            this.tbxSNES.KeyDown += new KeyEventHandler(this.GetSpecialKeys);
            this.tbxSNES.Leave += new System.EventHandler(this.tbxSNES_Leave);
            this.tbxSNES.KeyPress += new KeyPressEventHandler(this.FilterHexOnlyChars);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "$";
            // 
            // lblColor
            // 
            this.lblColor.AutoSize = true;
            this.lblColor.Location = new System.Drawing.Point(4, 4);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(56, 13);
            this.lblColor.TabIndex = 29;
            this.lblColor.Text = "Color Stuff";
            // 
            // gbxSNES
            // 
            this.gbxSNES.Controls.Add(this.label2);
            this.gbxSNES.Controls.Add(this.tbxSNES);
            this.gbxSNES.Location = new System.Drawing.Point(239, 18);
            this.gbxSNES.Name = "gbxSNES";
            this.gbxSNES.Size = new System.Drawing.Size(77, 55);
            this.gbxSNES.TabIndex = 30;
            this.gbxSNES.TabStop = false;
            this.gbxSNES.Text = "SNES Color";
            // 
            // ColorConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.gbxSNES);
            this.Controls.Add(this.lblColor);
            this.Controls.Add(this.gbxColor);
            this.Controls.Add(this.gbxHDMA);
            this.Name = "ColorConverter";
            this.Size = new System.Drawing.Size(479, 94);
            this.gbxColor.ResumeLayout(false);
            this.gbxColor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxColor)).EndInit();
            this.gbxHDMA.ResumeLayout(false);
            this.gbxHDMA.PerformLayout();
            this.gbxSNES.ResumeLayout(false);
            this.gbxSNES.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public ColorConverter()
        {
            InitializeComponent();
            // InitializeComponent sets the default texts before it attaches the handlers. Setting
            // tbxPC.Text here does raise tbxPC_TextChanged, but its conversion is skipped because
            // the box has no focus, so the forced call below fills the other boxes.
            PCColor = Properties.Settings.Default.PCColor;
            tbxPC.Text = PCColor.ToString("X6");
            ConvertFromPC(true);
        }

        private int ParseHex(string Text)
        {
            int Hex = 0;

            // Returns -1 for empty text. Every caller maps -1 to a floor value, for example 0 for
            // PC and SNES, or the base for HDMA.
            if (Text.Length == 0) return -1;

            for (int i = 0; i < Text.Length; i++)
            {
                // Pos counts from the rightmost character, so each digit is shifted by four bits
                // per place. For "1F", '1' has Pos 1 and gives 16, 'F' has Pos 0 and gives 15, and
                // the total is 31.
                int Pos = Text.Length - i - 1;

                // A character outside 0-9 and A-F adds nothing but still takes up a digit
                // position.
                if (Text[i] >= '0' && Text[i] <= '9') Hex += ((Text[i] - '0') << (Pos * 4));
                else if (Text[i] >= 'A' && Text[i] <= 'F') Hex += ((Text[i] - 'A' + 10) << (Pos * 4));
            }

            return Hex;
        }

        /// <summary>
        /// Converts valid 16-bit color into 24-bit color.
        /// </summary>
        /// <param name="SNES">16-bit color from 0000-7FFF.</param>
        /// <returns>24-bit color.</returns>
        private Color SNEStoColor(int SNES)
        {
            // Shifts each 5-bit field into the top five bits of a byte. For 0x001F, R is 0xF8 and
            // G and B are 0. For 0x7FFF, the result is F8,F8,F8.
            SNES = SNES == -1 ? 0 : SNES;
            byte R = (byte)((SNES << 3) & 0xF8);
            byte G = (byte)((SNES >> 2) & 0xF8);
            byte B = (byte)((SNES >> 7) & 0xF8);

            return Color.FromArgb(R, G, B);
        }

        /// <summary>
        /// Converts 24-bit color into valid 16-bit color.
        /// </summary>
        /// <param name="Color">24-bit color to convert.</param>
        /// <returns>16-bit color from 0000-7FFF.</returns>
        private int ColorToSNES(Color Color)
        {
            // Keeps the top five bits of each channel. For 255,255,255 this gives 0x1F | 0x3E0 |
            // 0x7C00, which is 0x7FFF.
            int R = (Color.R & 0xF8) >> 3;
            int G = (Color.G & 0xF8) << 2;
            int B = (Color.B & 0xF8) << 7;

            return B | G | R;
        }

        /// <summary>
        /// Converts 24-bit PC color into Color.
        /// </summary>
        /// <param name="PC">24-bit value.</param>
        /// <returns>RGB Color.</returns>
        private Color PCToColor(int PC)
        {
            // The byte casts keep the low eight bits of each shifted value. For 0x123456 this
            // gives R 0x12, G 0x34 and B 0x56.
            return Color.FromArgb((byte)(PC >> 16), (byte)(PC >> 8), (byte)(PC));
        }

        /// <summary>
        /// Packs a color into a 24-bit RGB value.
        /// </summary>
        /// <param name="Color">24-bit RGB color.</param>
        /// <returns>24-bit RGB value.</returns>
        private int ColorToPC(Color Color)
        {
            return (Color.R << 16) | (Color.G << 8) | (Color.B);
        }

        #region Component PC Color Converter
        /// <summary>
        /// Convert individual PC component colors into one 24-bit color.
        /// </summary>
        private void tbxPCRed_TextChanged(object sender, EventArgs e)
        {
            // Red
            if (!int.TryParse(tbxPCRed.Text, out PCRed)) PCRed = 0;
            // The box allows three digits, so values up to 999 clamp to 255. An empty or
            // unparsable box counts as 0.
            PCRed = PCRed > 255 ? 255 : PCRed;
            ConvertFromPCComponent(false);
        }

        private void tbxPCRed_Leave(object sender, EventArgs e)
        {
            // Replaces the typed text with the clamped value, for example "300" becomes "255".
            tbxPCRed.Text = PCRed.ToString();
        }

        private void tbxPCGreen_TextChanged(object sender, EventArgs e)
        {
            // Green
            if (!int.TryParse(tbxPCGreen.Text, out PCGreen)) PCGreen = 0;
            PCGreen = PCGreen > 255 ? 255 : PCGreen;
            ConvertFromPCComponent(false);
        }

        private void tbxPCGreen_Leave(object sender, EventArgs e)
        {
            tbxPCGreen.Text = PCGreen.ToString();
        }

        private void tbxPCBlue_TextChanged(object sender, EventArgs e)
        {
            // Blue
            if (!int.TryParse(tbxPCBlue.Text, out PCBlue)) PCBlue = 0;
            PCBlue = PCBlue > 255 ? 255 : PCBlue;
            ConvertFromPCComponent(false);
        }

        private void tbxPCBlue_Leave(object sender, EventArgs e)
        {
            tbxPCBlue.Text = PCBlue.ToString();
        }
        #endregion

        /// <summary>
        /// Convert 24-bit PC color to all other formats.
        /// </summary>
        /// <param name="NotAuto">Used to bypass the automatic checks for unfocused text fields.</param>
        private void ConvertFromPCComponent(bool NotAuto)
        {
            // Rebuilds PCColor from the three components and derives everything else from it. Only
            // focus on a component box, or NotAuto, lets it run.
            if (tbxPCRed.Focused | tbxPCGreen.Focused | tbxPCBlue.Focused | NotAuto)
            {
                PCColor = ((PCRed << 16) | (PCGreen << 8) | PCBlue);
                tbxPC.Text = PCColor.ToString("X6");
                pbxColor.BackColor = PCToColor(PCColor);
                SNESColor = ColorToSNES(pbxColor.BackColor);
                tbxSNES.Text = SNESColor.ToString("X4");
                // Each HDMA byte is its base plus the top five bits of one channel. For 0xFF8000,
                // blue 0x00 gives 0x80, green 0x80 gives 0x40 + 0x10 = 0x50, and red 0xFF gives
                // 0x20 + 0x1F = 0x3F.
                HDMABlue = 128 + ((PCColor & 0xF8) >> 3);
                tbxHDMABlue.Text = HDMABlue.ToString("X2");
                HDMAGreen = 64 + ((PCColor & 0xF800) >> 11);
                tbxHDMAGreen.Text = HDMAGreen.ToString("X2");
                HDMARed = 32 + ((PCColor & 0xF80000) >> 19);
                tbxHDMARed.Text = HDMARed.ToString("X2");
            }
        }

        /// <summary>
        /// Convert 24-bit PC color hexadecimal values.
        /// </summary>
        #region Regular PC Color Converter
        private void tbxPC_TextChanged(object sender, EventArgs e)
        {
            PCColor = ParseHex(tbxPC.Text);
            // Empty text maps to 0. Six hex digits cannot exceed 0xFFFFFF, so no upper clamp is
            // applied here.
            PCColor = PCColor == -1 ? 0 : PCColor;
            ConvertFromPC(false);
        }

        private void tbxPC_Leave(object sender, EventArgs e)
        {
            tbxPC.Text = PCColor.ToString("X6");
        }
        #endregion

        /// <summary>
        /// Convert 24-bit PC color to all other formats. Automatic check for unfocused controls.
        /// </summary>
        private void ConvertFromPC(bool NotAuto)
        {
            if (tbxPC.Focused | NotAuto)
            {
                // The byte casts split PCColor into its three channels before the component boxes
                // are written.
                PCRed = (byte)(PCColor >> 16);
                tbxPCRed.Text = PCRed.ToString();
                PCGreen = (byte)(PCColor >> 8);
                tbxPCGreen.Text = PCGreen.ToString();
                PCBlue = (byte)(PCColor);
                tbxPCBlue.Text = PCBlue.ToString();
                pbxColor.BackColor = PCToColor(PCColor);
                SNESColor = ColorToSNES(pbxColor.BackColor);
                tbxSNES.Text = SNESColor.ToString("X4");
                HDMABlue = 128 + ((PCColor & 0xF8) >> 3);
                tbxHDMABlue.Text = HDMABlue.ToString("X2");
                HDMAGreen = 64 + ((PCColor & 0xF800) >> 11);
                tbxHDMAGreen.Text = HDMAGreen.ToString("X2");
                HDMARed = 32 + ((PCColor & 0xF80000) >> 19);
                tbxHDMARed.Text = HDMARed.ToString("X2");
            }
        }

        /// <summary>
        /// Allows to select a custom 24-bit PC color.
        /// </summary>
        private void btnColor_Click(object sender, EventArgs e)
        {
            ColorDialog ColorPicker = new ColorDialog();
            ColorPicker.AllowFullOpen = true;
            // Seeds the dialog with the current swatch color.
            ColorPicker.Color = pbxColor.BackColor;
            ColorPicker.FullOpen = true;
            if (ColorPicker.ShowDialog() == DialogResult.OK)
            {
                PCColor = ColorToPC(ColorPicker.Color);
                // The tbxPC_TextChanged raised here does nothing because tbxPC is unfocused, so
                // the forced ConvertFromPC call updates all the boxes.
                tbxPC.Text = PCColor.ToString("X6");
                ConvertFromPC(true);
            }
            ColorPicker.Dispose();
        }

        /// <summary>
        /// Convert SNES color values into 24-bit PC format.
        /// </summary>
        private void tbxSNES_TextChanged(object sender, EventArgs e)
        {
            SNESColor = ParseHex(tbxSNES.Text);
            // Four hex digits can reach 0xFFFF, so the value is clamped to 0x7FFF. For example,
            // "FFFF" becomes 0x7FFF and empty text becomes 0.
            SNESColor = SNESColor == -1 ? 0 : SNESColor > 0x7FFF ? 0x7FFF : SNESColor;
            ConvertFromSNES(false);
        }

        private void tbxSNES_Leave(object sender, EventArgs e)
        {
            tbxSNES.Text = SNESColor.ToString("X4");
        }

        private void ConvertFromSNES(bool NotAuto)
        {
            if (tbxSNES.Focused | NotAuto)
            {
                // Same expansion as SNEStoColor, so the low three bits of each PC channel come out
                // zero. 0x7FFF gives 248,248,248 and F8F8F8.
                PCRed = (byte)((SNESColor << 3) & 0xF8);
                tbxPCRed.Text = PCRed.ToString();
                PCGreen = (byte)((SNESColor >> 2) & 0xF8);
                tbxPCGreen.Text = PCGreen.ToString();
                PCBlue = (byte)((SNESColor >> 7) & 0xF8);
                tbxPCBlue.Text = PCBlue.ToString();
                pbxColor.BackColor = SNEStoColor(SNESColor);
                PCColor = ColorToPC(pbxColor.BackColor);
                tbxPC.Text = PCColor.ToString("X6");
                HDMABlue = 128 + ((PCColor & 0xF8) >> 3);
                tbxHDMABlue.Text = HDMABlue.ToString("X2");
                HDMAGreen = 64 + ((PCColor & 0xF800) >> 11);
                tbxHDMAGreen.Text = HDMAGreen.ToString("X2");
                HDMARed = 32 + ((PCColor & 0xF80000) >> 19);
                tbxHDMARed.Text = HDMARed.ToString("X2");
            }
        }

        #region Convert from HDMA Values
        private void tbxHDMABlue_TextChanged(object sender, EventArgs e)
        {
            // HDMA Blue Component
            HDMABlue = ParseHex(tbxHDMABlue.Text);
            // Empty text parses to -1 and clamps to the base 0x80. "A5" clamps to 0x9F.
            HDMABlue = HDMABlue < 0x80 ? 0x80 : HDMABlue > 0x9F ? 0x9F : HDMABlue;
            ConvertFromHDMAComponent(false);
        }

        private void tbxHDMABlue_Leave(object sender, EventArgs e)
        {
            tbxHDMABlue.Text = HDMABlue.ToString("X2");
        }

        private void tbxHDMAGreen_TextChanged(object sender, EventArgs e)
        {
            // HDMA Green Component
            HDMAGreen = ParseHex(tbxHDMAGreen.Text);
            // Clamped to 0x40-0x5F, which keeps green's 5-bit field within range.
            HDMAGreen = HDMAGreen < 0x40 ? 0x40 : HDMAGreen > 0x5F ? 0x5F : HDMAGreen;
            ConvertFromHDMAComponent(false);
        }

        private void tbxHDMAGreen_Leave(object sender, EventArgs e)
        {
            tbxHDMAGreen.Text = HDMAGreen.ToString("X2");
        }

        private void tbxHDMARed_TextChanged(object sender, EventArgs e)
        {
            // HDMA Red Component
            HDMARed = ParseHex(tbxHDMARed.Text);
            // Clamped to 0x20-0x3F, which keeps red's 5-bit field within range.
            HDMARed = HDMARed < 0x20 ? 0x20 : HDMARed > 0x3F ? 0x3F : HDMARed;
            ConvertFromHDMAComponent(false);
        }

        private void tbxHDMARed_Leave(object sender, EventArgs e)
        {
            tbxHDMARed.Text = HDMARed.ToString("X2");
        }

        private void ConvertFromHDMAComponent(bool NotAuto)
        {
            if (tbxHDMABlue.Focused | tbxHDMAGreen.Focused | tbxHDMARed.Focused | NotAuto)
            {
                // Subtracting each base leaves the 5-bit channel. With 0x9F, 0x40 and 0x20 this
                // gives 0x1F << 10, which is 0x7C00.
                SNESColor = ((HDMABlue - 0x80) << 10) | ((HDMAGreen - 0x40) << 5) | (HDMARed - 0x20);
                tbxSNES.Text = SNESColor.ToString("X4");
                PCRed = (byte)((SNESColor << 3) & 0xF8);
                tbxPCRed.Text = PCRed.ToString();
                PCGreen = (byte)((SNESColor >> 2) & 0xF8);
                tbxPCGreen.Text = PCGreen.ToString();
                PCBlue = (byte)((SNESColor >> 7) & 0xF8);
                tbxPCBlue.Text = PCBlue.ToString();
                // Rebuilt from the expanded components rather than from the swatch, which gives
                // the same value as SNEStoColor would.
                PCColor = (PCRed << 16) | (PCGreen << 8) | PCBlue;
                tbxPC.Text = PCColor.ToString("X6");
                pbxColor.BackColor = PCToColor(PCColor);
            }
        }
        #endregion

        #region Mask out invalid keys
        // Only allow certain keys
        private void FilterNumericOnlyChars(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace pass. Unlike the hex filter, this one does not consult
            // SpecialKey.
            e.Handled = !(char.IsDigit(e.KeyChar) | e.KeyChar == '\b');
        }

        private void FilterHexOnlyChars(object sender, KeyPressEventArgs e)
        {
            // While Alt or Ctrl is held, every character passes, so modifier combinations are not
            // suppressed.
            if (!SpecialKey)
            {
                // Backspace
                if (e.KeyChar == '\b') return;
                // 0-9
                if (e.KeyChar >= '0' & e.KeyChar <= '9') return;
                // a-f
                if (e.KeyChar >= 'a' & e.KeyChar <= 'f') return;
                // A-F
                if (e.KeyChar >= 'A' & e.KeyChar <= 'F') return;
                // Marking the key as handled stops it from reaching the box.
                e.Handled = true;
            }
        }

        private void GetSpecialKeys(object sender, KeyEventArgs e)
        {
            SpecialKey = (e.Alt | e.Control);
        }
        #endregion
    }
}
