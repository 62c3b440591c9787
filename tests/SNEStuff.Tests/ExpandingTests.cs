/*
 * Checks the Expanding panel: growing a ROM to a chosen size, offering a larger size when the
 * choice is too small, and adding or removing a 0x200-byte copier header. Expansion must keep
 * every original byte except the size byte at 0x7FD7 past any header, and must fill the added
 * space with zeros. With chkBackup on, it must also leave a single copy of the old file in a
 * Backups folder beside the ROM.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SNEStuff.Tests
{
    public class ExpandingTests
    {
        [Theory]
        [InlineData(0)]
        [InlineData(0x200)]
        public void ExpandsToTheChosenSizeKeepingTheHeader(int Header)
        {
            string dir = Ui.TempDir(), rom = Path.Combine(dir, "game.smc");
            byte[] old = Ui.Rom(rom, 0x40000 + Header);
            frmMain main = Ui.Open();
            Expanding expanding = Ui.Find<Expanding>(main);
            // Index 3 must give 0x100000 bytes (8 Mbit) and size byte 0x0A, since 1 KB << 0x0A = 1
            // MB.
            expanding.cbxROMsize.SelectedIndex = 3;
            Ui.Run(() => Ui.Find<Button>(expanding, "btnExpand").PerformClick(), Ui.File(rom), Ui.Click("OK"));
            main.Close();

            Assert.Equal(new[] { "ROM successfully expanded!" }, Ui.Messages);
            byte[] now = File.ReadAllBytes(rom);
            Assert.Equal(0x100000 + Header, now.Length);
            Assert.Equal(0x0A, now[0x7FD7 + Header]);
            // The size byte is put back before comparing, so the remaining checks cover only the
            // kept and the added bytes.
            now[0x7FD7 + Header] = old[0x7FD7 + Header];
            Assert.Equal(old, now.Take(old.Length));
            Assert.All(now.Skip(old.Length), b => Assert.Equal(0, b));
            Assert.Equal(old, File.ReadAllBytes(Directory.GetFiles(Path.Combine(dir, "Backups")).Single()));
        }

        [Fact]
        public void ARomBiggerThanTheChoiceIsOfferedTheNextSize()
        {
            string dir = Ui.TempDir(), rom = Path.Combine(dir, "game.smc");
            Ui.Rom(rom, 0x40000);
            frmMain main = Ui.Open();
            Expanding expanding = Ui.Find<Expanding>(main);
            expanding.chkBackup.Checked = false;
            Ui.Run(() => Ui.Find<Button>(expanding, "btnExpand").PerformClick(), Ui.File(rom), Ui.Click("Yes"), Ui.Click("OK"));
            main.Close();

            // The ROM is 0x40000 bytes (2 Mbit). After Yes it must be 0x80000 bytes with size byte
            // 0x09, since 1 KB << 9 = 512 KB. With chkBackup off, no Backups folder may appear.
            Assert.Contains("Expand to 4 Mbit (0.5 MB)?", Ui.Messages[0]);
            Assert.Equal(0x80000, new FileInfo(rom).Length);
            Assert.Equal(0x09, File.ReadAllBytes(rom)[0x7FD7]);
            Assert.False(Directory.Exists(Path.Combine(dir, "Backups")));
        }

        [Fact]
        public void AddsAndRemovesTheCopierHeader()
        {
            string rom = Path.Combine(Ui.TempDir(), "game.smc");
            byte[] old = Ui.Rom(rom, 0x8000);
            frmMain main = Ui.Open();
            Button header = Ui.Find<Button>(Ui.Find<Expanding>(main), "btnHeader");
            Ui.Run(header.PerformClick, Ui.File(rom), Ui.Click("OK"));
            byte[] now = File.ReadAllBytes(rom);
            // A header click adds 0x200 zero bytes in front, and a second click on the headered
            // file removes them again.
            Assert.Equal(new byte[0x200].Concat(old), now);
            Ui.Run(header.PerformClick, Ui.File(rom), Ui.Click("OK"));
            Assert.Equal(old, File.ReadAllBytes(rom));

            // 0x8100 is neither a multiple of 0x8000 nor 0x200 over one; such a file must be
            // refused and keep its length.
            File.WriteAllBytes(rom, new byte[0x8100]);
            Ui.Run(header.PerformClick, Ui.File(rom), Ui.Click("OK"));
            main.Close();
            Assert.Equal("Invalid ROM chosen!", Ui.Messages.Single());
            Assert.Equal(0x8100, new FileInfo(rom).Length);
        }
    }
}
