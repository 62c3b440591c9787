/*
 * Types a value into one box of the ColorConverter panel and checks that every format is brought
 * in step: the 24-bit PC hex, its three 0–255 parts, the 15-bit SNES hex and three HDMA bytes. The
 * SNES value is blue << 10 | green << 5 | red, with each part cut to 5 bits by >> 3. Each HDMA
 * byte is a 5-bit part ORed with 0x80 for blue, 0x40 for green or 0x20 for red.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SNEStuff.Tests
{
    public class ColorConverterTests
    {
        static string[] Shown(ColorConverter colors)
        {
            string[] names = { "tbxPC", "tbxPCRed", "tbxPCGreen", "tbxPCBlue", "tbxSNES", "tbxHDMABlue", "tbxHDMAGreen", "tbxHDMARed" };
            for (int i = 0; i < names.Length; i++)
                names[i] = Ui.Find<TextBox>(colors, names[i]).Text;
            return names;
        }

        [Theory]
        [InlineData("tbxPC", "FF8040", "FF8040", "255", "128", "64", "221F", "88", "50", "3F")]
        [InlineData("tbxPCGreen", "200", "00C800", "0", "200", "0", "0320", "80", "59", "20")]
        [InlineData("tbxSNES", "7FFF", "F8F8F8", "248", "248", "248", "7FFF", "9F", "5F", "3F")]
        [InlineData("tbxHDMARed", "3F", "F80000", "248", "0", "0", "001F", "80", "40", "3F")]
        public void KeepsAllFormatsInStep(string Box, string Typed, params string[] Expected)
        {
            frmMain main = Ui.Open();
            ColorConverter colors = Ui.Find<ColorConverter>(main);
            Ui.Type(Ui.Find<TextBox>(colors, Box), Typed);
            Assert.Equal(Expected, Shown(colors));
            Assert.Equal(int.Parse(Expected[0], System.Globalization.NumberStyles.HexNumber), colors.PCColor);
            Assert.Equal(colors.PCColor, Ui.Find<PictureBox>(colors, "pbxColor").BackColor.ToArgb() & 0xFFFFFF);
            main.Close();
        }

        [Fact]
        public void ColorPickerSetsEveryFormat()
        {
            frmMain main = Ui.Open();
            ColorConverter colors = Ui.Find<ColorConverter>(main);
            Ui.Run(() => Ui.Find<Button>(colors, "btnColor").PerformClick(), Ui.PickColor(Color.FromArgb(0x10, 0x20, 0x30)));
            // 0x10, 0x20 and 0x30 become 5-bit parts 2, 4 and 6, so 6<<10 | 4<<5 | 2 = 0x1882.
            Assert.Equal(new[] { "102030", "16", "32", "48", "1882", "86", "44", "22" }, Shown(colors));
            main.Close();
        }
    }
}
