/*
 * Checks the Addressing panel's conversion between PC file offsets and SNES addresses in its five
 * mapping modes, with and without a 0x200-byte copier header. Panel picks a mode by its index into
 * the five radio buttons, sets the header box and returns the two text boxes. Each test then types
 * into one box, asserts the text of the other and closes the panel's form at the end. Addresses
 * that a mode cannot map must leave the other box empty.
 */
using System.Windows.Forms;
using Xunit;

namespace SNEStuff.Tests
{
    public class AddressingTests
    {
        static Addressing Panel(int Mode, bool Header, out TextBox PC, out TextBox SNES)
        {
            Addressing addressing = Ui.Find<Addressing>(Ui.Open());
            // Mode is the index into this array (0 rdbLoROM, 1 rdbLoROM2, 2 rdbHiROM, 3
            // rdbExLoROM, 4 rdbExHiROM), matching the first column of the InlineData rows.
            new[] { addressing.rdbLoROM, addressing.rdbLoROM2, addressing.rdbHiROM, addressing.rdbExLoROM, addressing.rdbExHiROM }[Mode].Checked = true;
            addressing.chkHeader.Checked = Header;
            PC = Ui.Find<TextBox>(addressing, "tbxPC");
            SNES = Ui.Find<TextBox>(addressing, "tbxSNES");
            return addressing;
        }

        /// <summary>
        /// For LoROM 0x012345, 0x012345 / 0x8000 gives bank $02, and 0x012345 &amp; 0x7FFF gives
        /// 0x2345, placed at $A345. With a header, 0x000200 first drops 0x200 and reaches $00:8000.
        /// rdbLoROM2 and the first 4 MB of rdbExLoROM add $80 to the bank, and HiROM adds $C00000.
        /// In ExLoROM, 0x412345 loses 0x400000 and lands at $02:A345, while ExHiROM keeps 0x412345.
        /// </summary>
        [Theory]
        [InlineData(0, false, "012345", "02A345")]
        [InlineData(0, true, "000200", "008000")]
        [InlineData(1, false, "012345", "82A345")]
        [InlineData(2, false, "012345", "C12345")]
        [InlineData(2, true, "012545", "C12345")]
        [InlineData(3, false, "012345", "82A345")]
        [InlineData(3, false, "412345", "02A345")]
        [InlineData(4, false, "012345", "C12345")]
        [InlineData(4, false, "412345", "412345")]
        public void ConvertsBothWaysInEachMode(int Mode, bool Header, string PCText, string SNESText)
        {
            TextBox PC, SNES;
            Addressing addressing = Panel(Mode, Header, out PC, out SNES);
            Ui.Type(PC, PCText);
            Assert.Equal(SNESText, SNES.Text);
            // Emptying the SNES box and clearing the PC box lets the reverse check start from
            // blank boxes, so the PC text asserted next can only come from converting SNESText.
            Ui.Type(SNES, "");
            PC.Text = "";
            Ui.Type(SNES, SNESText);
            Assert.Equal(PCText, PC.Text);
            addressing.FindForm().Close();
        }

        [Fact]
        public void HeaderSwitchFormatAndUnmappableAddresses()
        {
            TextBox PC, SNES;
            Addressing addressing = Panel(0, false, out PC, out SNES);
            Ui.Type(PC, "12345");
            // Ticking the header recomputes the address already typed. 0x12345 - 0x200 = 0x12145
            // gives bank 0x12145 / 0x8000 = $02 and offset 0x2145 + 0x8000 = $A145.
            addressing.chkHeader.Checked = true;
            Assert.Equal("02A145", SNES.Text);
            // With the format box ticked, both boxes show $bank:offset; the PC value 0x012345 is
            // split into its high byte and low word.
            addressing.chkFormat.Checked = true;
            Assert.Equal("$01:2345", PC.Text);
            Assert.Equal("$02:A145", SNES.Text);

            Ui.Type(PC, "1FF");             // inside the copier header
            Assert.Equal("", SNES.Text);
            Ui.Type(SNES, "$00:7FFF");      // below $8000 in a LoROM bank
            Assert.Equal("", PC.Text);
            addressing.rdbLoROM2.Checked = true;
            Ui.Type(SNES, "$7F:8000");      // LoROM type 2 starts at bank $80
            Assert.Equal("", PC.Text);
            Ui.Type(PC, "400200");          // past the 4 MB that LoROM type 2 maps
            Assert.Equal("", SNES.Text);
            addressing.FindForm().Close();
        }

        [Fact]
        public void DescribesTheModeWithItsRanges()
        {
            TextBox PC, SNES;
            Addressing addressing = Panel(2, true, out PC, out SNES);
            // With a header, the HiROM PC range starts at 0x200 and spans 4 MB: 0x200 + 0x400000 -
            // 1 = $40:01FF.
            string text = Ui.Find<Label>(addressing, "lblDescription").Text;
            Assert.Contains("HiROM", text);
            Assert.Contains("PC Range: $00:0200 - $40:01FF", text);
            addressing.FindForm().Close();
        }
    }
}
