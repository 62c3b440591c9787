/*
 * Runs the ASM panel's patch button on temporary .asm files and ROMs and checks the resulting ROM
 * bytes and messages. Asm writes a source file into the test's folder and returns its path. Insert
 * triggers btnPatch with the .asm path, the ROM path and any further answers, then closes the main
 * form. Patch builds a source that uses org, db, incbin and incsrc, and Patched computes the bytes
 * it must leave in a ROM with or without a 0x200-byte header. Each failure case checks that the
 * ROM stays as it was.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SNEStuff.Tests
{
    public class AsmTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test gets its own folder
        /// and main form.
        /// </summary>
        string Dir = Ui.TempDir();
        frmMain Main = Ui.Open();

        string Asm(string Name, params string[] Lines)
        {
            string path = Path.Combine(Dir, Name);
            File.WriteAllLines(path, Lines);
            return path;
        }

        void Insert(string AsmPath, string ROM, params System.Action<Form>[] Answers)
        {
            Ui.Run(Ui.Find<Button>(Ui.Find<ASM>(Main), "btnPatch").PerformClick, new[] { Ui.File(AsmPath), Ui.File(ROM) }.Concat(Answers).ToArray());
            // Main is closed here, so a test can call Insert only once.
            Main.Close();
        }

        string Patch()
        {
            File.WriteAllBytes(Path.Combine(Dir, "data.bin"), new byte[] { 0xD0, 0xD1, 0xD2 });
            Asm("more.asm", "org $00FFC0", "db $AA");
            // The db line carries a trailing comment and is followed by an empty line. data.bin is
            // included raw straight after the two db bytes, and more.asm moves on to another
            // address.
            return Asm("patch.asm", "org $018000", "db $01,$02 ; two bytes", "", "incbin data.bin", "incsrc more.asm");
        }

        static byte[] Patched(byte[] Old, int Header)
        {
            byte[] expected = Old.ToArray();
            // LoROM $01:8000 is file offset 1 * 0x8000 = 0x8000, and $00:FFC0 is 0x7FC0; each is
            // shifted by the header size.
            new byte[] { 1, 2, 0xD0, 0xD1, 0xD2 }.CopyTo(expected, 0x8000 + Header);
            expected[0x7FC0 + Header] = 0xAA;
            return expected;
        }

        [Theory]
        [InlineData(0)]
        [InlineData(0x200)]
        public void AssemblesIntoTheROM(int Header)
        {
            string rom = Path.Combine(Dir, "game.smc");
            // In the 0x200 case the ROM is 0x10200 bytes, 0x200 over a multiple of 0x8000, so the
            // patch must land after the header.
            byte[] old = Ui.Rom(rom, 0x10000 + Header);
            Insert(Patch(), rom, Ui.Click("OK"));
            Assert.Equal("Patch successful!", Ui.Messages.Single());
            Assert.Equal(Patched(old, Header), File.ReadAllBytes(rom));
        }

        [Fact]
        public void PatchAsNewROMKeepsTheOriginal()
        {
            string rom = Path.Combine(Dir, "game.smc"), copy = Path.Combine(Dir, "new.smc");
            byte[] old = Ui.Rom(rom, 0x10000);
            Ui.Find<ASM>(Main).chkBackup.Checked = true;
            // With chkBackup ticked, an extra file answer names the copy to patch into, and the
            // original ROM must stay unchanged.
            Insert(Patch(), rom, Ui.File(copy), Ui.Click("OK"));
            Assert.Equal(old, File.ReadAllBytes(rom));
            Assert.Equal(Patched(old, 0), File.ReadAllBytes(copy));
        }

        [Fact]
        public void ShowsTheLinesThatXkasRejects()
        {
            string rom = Path.Combine(Dir, "game.smc");
            byte[] old = Ui.Rom(rom, 0x10000);
            string shown = null;
            // lda #$00 is the third line of bad.asm. The answer for the status window keeps its
            // tbxStatus text for the check below. The ROM must be unchanged even though the first
            // two lines were valid.
            Insert(Asm("bad.asm", "org $008000", "db $01", "lda #$00"), rom,
                Ui.Click("Close", form => shown = Ui.Find<TextBox>(form, "tbxStatus").Text));
            Assert.Contains("line 3: lda #$00", shown);
            Assert.Equal(old, File.ReadAllBytes(rom));
        }

        [Fact]
        public void AMissingIncludedFileAbortsThePatch()
        {
            string rom = Path.Combine(Dir, "game.smc");
            byte[] old = Ui.Rom(rom, 0x10000);
            Insert(Asm("patch.asm", "incsrc gone.asm"), rom, Ui.Click("OK"));
            // The missing include is reported by the name written in the incsrc line, and nothing
            // is written to the ROM.
            Assert.Equal("gone.asm was not found! Patch aborted.", Ui.Messages.Single());
            Assert.Equal(old, File.ReadAllBytes(rom));
        }

        [Fact]
        public void AnIncludeOutsideThePatchFolderIsNotCopiedOutOfTheTempFolder()
        {
            string rom = Path.Combine(Dir, "game.smc"), name = Path.GetFileName(Dir) + ".asm";
            byte[] old = Ui.Rom(rom, 0x10000);
            // The included file lies in the parent of the test folder and is named after that
            // folder. The ../ path must be refused as not found, and no file of that name may
            // appear at the root of the drive holding the executable.
            File.WriteAllLines(Path.Combine(Path.GetDirectoryName(Dir), name), new[] { "db $01" });
            Insert(Asm("patch.asm", "org $008000", "incsrc ../" + name), rom, Ui.Click("OK"));
            Assert.Equal("../" + name + " was not found! Patch aborted.", Ui.Messages.Single());
            Assert.False(File.Exists(Path.Combine(Directory.GetDirectoryRoot(Application.ExecutablePath), name)));
            Assert.Equal(old, File.ReadAllBytes(rom));
        }
    }
}
