using System;
using System.Drawing;
using System.Windows.Forms;
using SNEStuff.Properties;

namespace SNEStuff
{
    public partial class Addressing : UserControl
    {
        /// <summary>
        /// Gets or Sets the current PC Address of the control.
        /// </summary>
        public int PC;
        /// <summary>
        /// Gets the current SNES Address of the control.
        /// </summary>
        private int SNES;
        /// <summary>
        /// Gets or Sets the current Header Size of the control.
        /// </summary>
        public int Header;

        /// <summary>
        /// Constructs a new instance of the control, initializing values.
        /// </summary>
        public Addressing()
        {
            // Exactly one mode button ends up checked only while Settings.Default.AddressMode is 0
            // to 4. If none is checked, both conversions return -1 and the description is left
            // unset.
            InitializeComponent();
            rdbLoROM.Checked = Settings.Default.AddressMode == 0;
            rdbLoROM2.Checked = Settings.Default.AddressMode == 1;
            rdbHiROM.Checked = Settings.Default.AddressMode == 2;
            rdbExLoROM.Checked = Settings.Default.AddressMode == 3;
            rdbExHiROM.Checked = Settings.Default.AddressMode == 4;
            chkFormat.Checked = Settings.Default.AddressFormat;
            chkHeader.Checked = Settings.Default.AddressHeader;
            // Header must be set before PCtoSNES on the next lines, because the conversion
            // subtracts it.
            Header = chkHeader.Checked ? 512 : 0;

            PC = Settings.Default.PCAddress;
            SNES = PCtoSNES(PC);
            // Setting Text fires TextChanged, but neither box has focus yet, so PC and SNES are
            // not parsed again.
            tbxPC.Text = FormatText(PC, chkFormat.Checked);
            tbxSNES.Text = FormatText(SNES, chkFormat.Checked);
            SetDescriptionText();
            Refresh();
        }

        /// <summary>
        /// Converts the PC address given to a SNES address, based on the
        /// Addressing mode set in the control.
        /// </summary>
        /// <param name="PCAddress">The PC address to convert.</param>
        /// <returns>The converted SNES address.</returns>
        public int PCtoSNES(int PCAddress)
        {
            // This runs before the -1 test, and -1 is also below 512. With a header, both cases
            // return -1 here.
            if (Header == 512)
                if (PCAddress < 512)
                    return -1;      // If we're adding a header, there's no SNES equivalent to the header bytes.

            if (PCAddress == -1) return -1;
            // From here on the mapping works on the offset into the ROM with the header skipped.
            PCAddress -= Header;
            
            if (rdbLoROM.Checked)   // LoROM (Type 1)
            {
                // Example: PC 0x012345 gives (0x010000 << 1) + 0x2345 + 0x8000 = $02:A345. The
                // limit 0x380000 doubles to bank $70, so the results stay in banks $00-$6F.
                if (PCAddress < 0x380000)
                    return ((PCAddress & 0x3F8000) << 1) + (PCAddress & 0x7FFF) + 0x8000;
                else
                    return -1;
            }
            else if (rdbLoROM2.Checked) // LoROM (Type 2)
            {
                // The same fold as Type 1, moved up into banks $80-$FF. For example, 0x3FFFFF maps
                // to $FF:FFFF, the top of the 4 MB.
                if (PCAddress < 0x400000)
                    return ((PCAddress & 0x3F8000) << 1) + (PCAddress & 0x7FFF) + 0x8000 + 0x800000;
                else
                    return -1;
            }
            else if (rdbHiROM.Checked)  // HiROM
            {
                // Each 64 KB bank is used in full, so PC 0x012345 maps to $C1:2345.
                if (PCAddress < 0x400000)
                    return 0xC00000 + PCAddress;
                else
                    return -1;
            }
            else if (rdbExLoROM.Checked)    // ExLoROM
            {
                // The first 4 MB go to banks $80-$FF. From 0x400000, the mask drops bit 22, so the
                // upper half folds into banks $00-$7D. For example, 0x400000 maps to $00:8000 and
                // 0x7EFFFF maps to $7D:FFFF. The limit keeps banks $7E and $7F out.
                if (PCAddress < 0x400000)
                    return ((PCAddress & 0x3F8000) << 1) + (PCAddress & 0x7FFF) + 0x808000;
                if (PCAddress < 0x7F0000)
                    return ((PCAddress & 0x3F8000) << 1) + (PCAddress & 0x7FFF) + 0x8000;
                else
                    return -1;
            }
            else if (rdbExHiROM.Checked)    // ExHiROM
            {
                if (PCAddress < 0x400000)    // Banks $00-$3F : $C0:0000-$FF:FFFF
                    return 0xC00000 + PCAddress;
                else if (PCAddress < 0x7E0000)  // Banks $40-$7D : $40:0000-$7D:FFFF
                    return PCAddress;
                else
                    return -1;
            }
            else
                return -1;     // The address mode settings were incorrect.
        }

        /// <summary>
        /// Converts a SNES address to a PC address based on the control's current ROM Addessing mode.
        /// </summary>
        /// <param name="SNESAddress">The SNES address to convert.</param>
        /// <returns>The converted PC address, or -1 if the address is inconvertible.</returns>
        public int SNEStoPC(int SNESAddress)
        {
            // In every mode, Header is added back so the result is a file offset. A -1 from a
            // failed parse passes straight through.
            if (SNESAddress == -1) return -1;
            if (rdbLoROM.Checked)
            {
                // Example: $02:A345 gives (0x020000 >> 1) + 0x2345 = 0x012345, plus 512 if there
                // is a header. This is the inverse of PCtoSNES.
                if ((SNESAddress & 0x00FFFF) < 0x8000)
                    return -1;
                else if (SNESAddress < 0x700000)
                    return ((SNESAddress & 0x7F0000) >> 1) + (SNESAddress & 0x7FFF) + Header;
                else
                    return -1;
            }
            else if (rdbLoROM2.Checked)
            {
                // The mask 0x7F0000 drops bank bit 7, so $80:8000 maps to offset 0, the same as
                // Type 1's $00:8000.
                if ((SNESAddress & 0x00FFFF) < 0x8000)
                    return -1;
                else if (SNESAddress < 0x800000)
                    return -1;
                else if (SNESAddress < 0x1000000)
                    return ((SNESAddress & 0x7F0000) >> 1) + (SNESAddress & 0x7FFF) + Header;
                else
                    return -1;
            }
            else if (rdbHiROM.Checked)
            {
                // Banks $40-$7F and $C0-$FF both map to the same 4 MB. For example, $41:2345 and
                // $C1:2345 both give 0x012345.
                if (SNESAddress < 0x400000)
                    return -1;
                else if (SNESAddress < 0x800000)
                    return SNESAddress + Header - 0x400000;
                else if (SNESAddress < 0xC00000)
                    return -1;
                else if (SNESAddress < 0x1000000)
                    return SNESAddress + Header - 0xC00000;
                else
                    return -1;
            }
            else if (rdbExLoROM.Checked)
            {
                // Banks $00-$7D reach the upper 4 MB (+0x400000), and banks $80-$FF reach the
                // lower 4 MB. Example: $00:8000 gives 0x400000.
                if ((SNESAddress & 0x00FFFF) < 0x8000)
                    return -1;
                else if (SNESAddress < 0x7E0000)
                    return ((SNESAddress & 0x7F0000) >> 1) + (SNESAddress & 0x7FFF) + Header + 0x400000;
                else if (SNESAddress < 0x800000)
                    return -1;
                else if (SNESAddress < 0x1000000)
                    return ((SNESAddress & 0x7F0000) >> 1) + (SNESAddress & 0x7FFF) + Header;
                else
                    return -1;
            }
            else if (rdbExHiROM.Checked)
            {
                // Banks $00-$3F need offset $8000 or higher and reach the upper 4 MB, so $00:8000
                // gives 0x408000. Banks $40-$6F map one to one over the whole bank. Banks $70-$7D
                // again need $8000 or higher.
                if (SNESAddress < 0x400000)
                {
                    if ((SNESAddress & 0x00FFFF) < 0x8000)
                        return -1;
                    else
                        return SNESAddress + Header + 0x400000;
                }
                else if (SNESAddress < 0x700000)
                    return SNESAddress + Header;
                else if (SNESAddress < 0x7E0000)
                {
                    if ((SNESAddress & 0x00FFFF) < 0x8000)
                        return -1;
                    else
                        return SNESAddress + Header;
                }
                else if (SNESAddress < 0x800000)
                    return -1;
                else if (SNESAddress < 0xC00000)
                {
                    // Banks $80-$BF mirror $40-$7F with offset $8000 or higher. For example,
                    // $80:8000 gives 0x408000.
                    if ((SNESAddress & 0x00FFFF) < 0x8000)
                        return -1;
                    else
                        return SNESAddress + Header - 0x400000;
                }
                else if (SNESAddress < 0x1000000)
                    return SNESAddress + Header - 0xC00000;
                else
                    return -1;
            }
            else
                return -1;
        }

        /// <summary>
        /// Returns true if the character is a lowercase character from a-f.
        /// </summary>
        private bool IsLowerHexValue(char letter)
        {
            return letter >= 'a' && letter <= 'f';
        }

        /// <summary>
        /// Determines whether or not a character is a hex character.
        /// Value receives -1 if it's not a valid hex character, otherwise,
        /// the binary value of the hex character.
        /// </summary>
        private bool IsHexChar(char Character, out int Value)
        {
            // Value is -1 only when false is returned. Otherwise it is 0-15.
            if (Character >= '0' && Character <= '9')
            {
                Value = Character - '0';
                return true;
            }
            else if (Character >= 'A' && Character <= 'F')
            {
                Value = Character - 'A' + 10;
                return true;
            }
            else if (Character >= 'a' && Character <= 'f')
            {
                Value = Character - 'a' + 10;
                return true;
            }
            else
            {
                Value = -1;
                return false;
            }
        }

        /// <summary>
        /// Parses a string into the integer the string represents.
        /// The string is parsed as hexadecimal, not decimal.
        /// </summary>
        /// <param name="Text">The string to parse.</param>
        /// <returns>An integer containing the hex value the string represents.</returns>
        private int HexParseText(string Text)
        {
            // Characters that are not hex are skipped, so "$00:8000" parses as 0x8000, the same as
            // "008000". Text with no hex digit at all returns -1.
            int Value = 0;
            int Result;
            bool wasHex = false;
            
            for (int i = 0; i < Text.Length; i++)
            {
                if (IsHexChar(Text[i], out Result))
                {
                    wasHex = true;
                    Value <<= 4;
                    Value += Result;
                    // After clamping, later digits keep it above 0xFFFFFF. 0x1000000 is out of
                    // range in both conversions, so it comes back as -1 rather than wrapping to a
                    // small address.
                    if (Value > 0xFFFFFF) Value = 0x1000000;   // Past any address; stops it overflowing.
                }
            }
            
            if (!wasHex) return -1; else return Value;
        }

        /// <summary>
        /// Formats an integer into a hex value, possibly formatting it to
        /// the format routine's specifications. $00:0000 if Format is true.
        /// Otherwise,  000000 if Format is false.
        /// </summary>
        /// <param name="Value">The integer value to be formatted as hex.</param>
        /// <param name="Format">Indicates whether or not formatting should be done to the returned string.</param>
        /// <returns>Returns the string containing the text.</returns>
        private string FormatText(int Value, bool Format)
        {
            // -1 means no equivalent address, which shows as an empty box.
            if (Value == -1) return "";
            string Text = Value.ToString("X");
            string Padding = "";
            // Padding only ever adds digits, so values wider than 6 hex digits are not cut.
            // Example: 0x8000 gives "008000", and with Format that becomes "$00:8000".
            for (int i = 6; i > Text.Length; i--) Padding += "0";
            Text = Padding + Text;
            if (Format)
            {
                Text = Text.Insert(2, ":");
                Text = "$" + Text;
            }
            return Text;
        }

        /// <summary>
        /// Sets the control's description label text.
        /// </summary>
        private void SetDescriptionText()
        {
            // The PC ranges come from SNEStoPC, so they already include the header. This must run
            // again whenever Header or the mode changes.
            if (rdbLoROM.Checked)
            {
                lblDescription.Text = "Address Description: LoROM (Type 1)\nPC Range: " + FormatText(SNEStoPC(0x8000), true) +
                    " - " + FormatText(SNEStoPC(0x6FFFFF), true) +
                    "\nSNES Range: $00:8000 - $6F:FFFF\nA very standard form of addressing.\n" +
                    "Lower 16 bits must be at least $8000.";
            }
            else if (rdbLoROM2.Checked)
            {
                lblDescription.Text = "Address Description: LoROM (Type 2)\nPC Range: " + FormatText(SNEStoPC(0x808000), true) +
                    " - " + FormatText(SNEStoPC(0xFFFFFF), true) +
                    "\nSNES Range: $80:8000 - $FF:FFFF\nThis addressing mode is useful for ROMs over\n" +
                    "24 Mbit (3 MB) in size. It allows access to\n" + FormatText(SNEStoPC(0xF08000), true) +
                    " - " + FormatText(SNEStoPC(0xFFFFFF), true) + " which would otherwise\nbe inaccessible due to limits of using $70-$7F.\n" +
                    "Lower 16 bits must be at least $8000.";
            }
            else if (rdbHiROM.Checked)
            {
                lblDescription.Text = "Address Description: HiROM\nPC Range: " + FormatText(SNEStoPC(0xC00000), true) +
                    " - " + FormatText(SNEStoPC(0xFFFFFF), true) +
                    "\nSNES Range: $C0:0000 - $FF:FFFF\nOften times used for ROMs of 4MB size.";
            }
            else if (rdbExLoROM.Checked)
            {
                lblDescription.Text = "Address Description: ExLoROM\nPC Range:\n" + FormatText(SNEStoPC(0x808000), true) +
                    " - " + FormatText(SNEStoPC(0xFFFFFF), true) + " | " + FormatText(SNEStoPC(0x8000), true) +
                    " - " + FormatText(SNEStoPC(0x7DFFFF), true) + "\nSNES Range:\n$80:0000 - $FF:FFFF | $00:8000 - $7D:FFFF\n" +
                    "Used for LoROM games over 4MB in size.\nCan access almost all 8MB except banks\n$7E and $7F (used for RAM).\n" +
                    "Lower 16 bits must be at least $8000.";
            }
            else if (rdbExHiROM.Checked)
            {
                lblDescription.Text = "Address Description: ExHiROM\nPC Range: " + FormatText(SNEStoPC(0xC00000), true) +
                    " - " + FormatText(SNEStoPC(0xFFFFFF), true) + " |\n" + FormatText(SNEStoPC(0x400000), true) +
                    " - " + FormatText(SNEStoPC(0x7DFFFF), true) + " | "  + FormatText(SNEStoPC(0x8000), true) +
                    " - " + FormatText(SNEStoPC(0x3FFFFF), true) + "\nSNES Range: $C0:0000 - $FF:FFFF |\n $40:8000 - $7D:FFFF | "+
                    "$00:8000 - $3F:FFFF\nUsed for HiROM games over 4MB in size.\n" +
                    "Can access all 8MB. If using Banks $00-3F,\nlower 16 bits must be at least $8000.";
            }
        }

        /// <summary>
        /// In ASCII, 'a'-'f' sit 0x20 above 'A'-'F'.
        /// </summary>
        private void UppercaseHex(object sender, KeyPressEventArgs e)
        {
            if (IsLowerHexValue(e.KeyChar))
                e.KeyChar -= (char)0x20;
        }

        private void tbxPC_TextChanged(object sender, EventArgs e)
        {
            // Only the box that has focus drives a conversion. When one box writes into the other,
            // that box is unfocused, so it does not convert back. An empty box marks its value -1
            // and leaves the other box as it is.
            if (tbxPC.Text.Length == 0)
                PC = -1;
            else if (tbxPC.Focused)
            {
                PC = HexParseText(tbxPC.Text);
                SNES = PCtoSNES(PC);
                tbxSNES.Text = FormatText(SNES, chkFormat.Checked);
            }
        }

        private void tbxSNES_TextChanged(object sender, EventArgs e)
        {
            if (tbxSNES.Text.Length == 0)
                SNES = -1;
            else if (tbxSNES.Focused)
            {
                SNES = HexParseText(tbxSNES.Text);
                PC = SNEStoPC(SNES);
                tbxPC.Text = FormatText(PC, chkFormat.Checked);
            }
        }

        /// <summary>
        /// PC is kept and SNES is derived again, because the same file offset now lands on a
        /// different SNES address.
        /// </summary>
        private void chkHeader_CheckedChanged(object sender, EventArgs e)
        {
            Header = chkHeader.Checked ? 512 : 0;
            SNES = PCtoSNES(PC);
            tbxSNES.Text = FormatText(SNES, chkFormat.Checked);
            SetDescriptionText();
        }

        /// <summary>
        /// The checkbox has focus here, so these writes do not parse the boxes again.
        /// </summary>
        private void chkFormat_CheckedChanged(object sender, EventArgs e)
        {
            tbxPC.Text = FormatText(PC, chkFormat.Checked);
            tbxSNES.Text = FormatText(SNES, chkFormat.Checked);
        }

        /// <summary>
        /// The PC address is treated as fixed; only the SNES side follows the new mode.
        /// </summary>
        private void rdbMode_CheckedChanged(object sender, EventArgs e)
        {
            SNES = PCtoSNES(PC);
            tbxSNES.Text = FormatText(SNES, chkFormat.Checked);
            SetDescriptionText();
        }
    }
}
