/*
 * Exercises the Patching panel's create, apply and format buttons with IPS patches. Pair writes an
 * original ROM and a changed copy. Create makes a patch from them and asserts success, Apply
 * applies a patch to a ROM with further answers, and Ips builds a patch by hand. Patches end with
 * an extra format byte after EOF: 1 for patches made from the unheadered ROMs here, 2 for headered
 * ones. The cases cover header shifts, RLE runs, runs longer than a record, growing the ROM,
 * backups, unformatted patches and refused input.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SNEStuff.Tests
{
    public class PatchingTests
    {
        /// <summary>
        /// xUnit creates the class anew for each test, so each test has its own folder and main
        /// form.
        /// </summary>
        string Dir = Ui.TempDir();
        frmMain Main = Ui.Open();

        Button Button(string name)
        {
            return Ui.Find<Button>(Ui.Find<Patching>(Main), name);
        }

        /// <summary>An original ROM and a modified one with the header given, as files; returns the modified data.</summary>
        byte[] Pair(int Header, bool Longer, out string Original, out string Modified)
        {
            Original = Path.Combine(Dir, "orig.smc");
            Modified = Path.Combine(Dir, "mod.smc");
            byte[] data = Ui.Rom(Original, 0x40000 + Header);
            byte[] mod = data.ToArray();
            // Each change lies past the header. Three bytes are inverted at 0x100, the byte at
            // 0x7FD7 is altered, and 0x40 bytes at 0x20000 become 0xAA, a run an RLE record can
            // hold.
            for (int i = 0x100; i < 0x103; i++)
                mod[i + Header] ^= 0xFF;
            mod[0x7FD7 + Header] ^= 0x55;
            for (int i = 0x20000; i < 0x20040; i++)
                mod[i + Header] = 0xAA;
            if (Longer)
            {
                // Longer adds 0x8000 bytes, 0x4000 of 0x11 then 0x4000 of 0x22, giving two more
                // runs.
                Array.Resize(ref mod, mod.Length + 0x8000);
                for (int i = data.Length; i < mod.Length; i++)
                    mod[i] = (byte)(i < data.Length + 0x4000 ? 0x11 : 0x22);
            }
            File.WriteAllBytes(Modified, mod);
            return mod;
        }

        void Create(string Original, string Modified, string Patch)
        {
            // The three file answers are the original, the modified ROM and the patch to write, in
            // that order.
            Ui.Run(Button("btnCreate").PerformClick, Ui.File(Original), Ui.File(Modified), Ui.File(Patch), Ui.Click("OK"));
            Assert.Equal("IPS patch successfully created!", Ui.Messages.Single());
        }

        void Apply(string Patch, string ROM, params Action<Form>[] Answers)
        {
            Ui.Run(Button("btnApply").PerformClick, new[] { Ui.File(Patch), Ui.File(ROM) }.Concat(Answers).ToArray());
        }

        string Copy(string From, int Header)
        {
            string path = Path.Combine(Dir, "game.smc");
            // Header zero bytes are written before the file's data, so 0x200 makes a headered
            // copy.
            File.WriteAllBytes(path, new byte[Header].Concat(File.ReadAllBytes(From)).ToArray());
            return path;
        }

        /// <summary>An IPS patch holding these records, with this format byte.</summary>
        static byte[] Ips(byte Format, params byte[] Records)
        {
            // Records follow the IPS layout. Each has a 3-byte big-endian offset and a 2-byte
            // size, then that many bytes; a size of 0 is followed instead by a 2-byte count and
            // one byte to repeat.
            return Encoding.ASCII.GetBytes("PATCH").Concat(Records).Concat(Encoding.ASCII.GetBytes("EOF")).Concat(new[] { Format }).ToArray();
        }

        [Theory]
        [InlineData(0, 1, 0)]
        [InlineData(0x200, 2, 0x200)]
        [InlineData(0x200, 2, 0)] // A headered patch on an unheadered copy is shifted back.
        public void CreatedPatchAppliedGivesTheModifiedROM(int Header, byte Format, int CopyHeader)
        {
            string original, modified, patch = Path.Combine(Dir, "made.ips");
            byte[] mod = Pair(Header, true, out original, out modified);
            Create(original, modified, patch);
            byte[] ips = File.ReadAllBytes(patch);
            Assert.Equal(Format, ips.Last());
            // Written byte by byte, the two 0x4000-byte runs alone would far exceed 0x200 bytes.
            Assert.True(ips.Length < 0x200, "the runs are written as RLE");

            string rom = Path.Combine(Dir, "game.smc");
            // Skipping Header - CopyHeader bytes drops the 0x200 header only in the third row,
            // giving an unheadered copy. The expected result is the modified ROM cut the same way.
            File.WriteAllBytes(rom, File.ReadAllBytes(original).Skip(Header - CopyHeader).ToArray());
            Ui.Find<Patching>(Main).chkBackup.Checked = false;
            Apply(patch, rom, Ui.Click("OK"));
            Main.Close();
            Assert.Equal("The file was successfully patched!", Ui.Messages.Single());
            Assert.Equal(mod.Skip(Header - CopyHeader), File.ReadAllBytes(rom));
            Assert.False(Directory.Exists(Path.Combine(Dir, "Backups")));
        }

        [Theory]
        [InlineData(0x40000)]
        [InlineData(0x20000)] // A shorter modified ROM: the patch holds the changes in the part that both have.
        [InlineData(0x58000)] // A longer one: its added part is such a run too.
        public void CreatedPatchHoldsAChangedRunLongerThanARecord(int ModLength)
        {
            string original = Path.Combine(Dir, "orig.smc"), modified = Path.Combine(Dir, "mod.smc"), patch = Path.Combine(Dir, "made.ips");
            byte[] data = Ui.Rom(original, 0x40000);
            // The modified ROM is the original repeated and cut to ModLength: 0x20000 is half of
            // it, and 0x58000 adds 0x18000 bytes.
            byte[] mod = data.Concat(data).Take(ModLength).ToArray();
            // 0x1000 to 0x12000 is 0x11000 changed bytes, more than the 0xFFFF a 2-byte record
            // size can hold. The 0x20 bytes of 0xAA follow right after it.
            for (int i = 0x1000; i < 0x12000; i++)
                mod[i] ^= 0x80;
            for (int i = 0x12000; i < 0x12020; i++)
                mod[i] = 0xAA;
            // Only when the modified ROM is longer do its last 0x20 bytes become 0xAA, a run at
            // its very end.
            for (int i = ModLength - 0x20; i < ModLength && ModLength > data.Length; i++)
                mod[i] = 0xAA;
            File.WriteAllBytes(modified, mod);
            Create(original, modified, patch);

            string rom = Copy(original, 0);
            Ui.Find<Patching>(Main).chkBackup.Checked = false;
            Apply(patch, rom, Ui.Click("OK"));
            Main.Close();
            // In the shorter case the original's tail past ModLength stays in place. For the other
            // two rows, data.Skip(ModLength) is empty.
            Assert.Equal(mod.Concat(data.Skip(ModLength)), File.ReadAllBytes(rom));
        }

        [Fact]
        public void APatchGrowsTheROMToItsFurthestRecord()
        {
            string patch = Path.Combine(Dir, "grow.ips"), rom = Path.Combine(Dir, "game.smc");
            byte[] old = Ui.Rom(rom, 0x40000);
            // The last record is not the one that reaches furthest.
            File.WriteAllBytes(patch, Ips(1, 0x04, 0x7F, 0xFC, 0, 4, 1, 2, 3, 4, 0, 0, 0x10, 0, 1, 0x42));
            Ui.Find<Patching>(Main).chkBackup.Checked = false;
            Apply(patch, rom, Ui.Click("OK"));
            Main.Close();
            // The 0x40000-byte ROM grows to 0x48000: 0x7FFC zero bytes fill 0x40000 to 0x47FFC,
            // and the four written bytes follow.
            byte[] expected = old.Concat(new byte[0x7FFC]).Concat(new byte[] { 1, 2, 3, 4 }).ToArray();
            expected[0x10] = 0x42;
            Assert.Equal(expected, File.ReadAllBytes(rom));
        }

        [Fact]
        public void UnheaderedPatchOnAHeaderedCopyIsShiftedAndBackedUp()
        {
            string original, modified, patch = Path.Combine(Dir, "made.ips");
            byte[] mod = Pair(0, true, out original, out modified);
            Create(original, modified, patch);
            // The format-1 patch must land 0x200 further on in this copy with a zero header.
            // chkBackup is left as the panel starts, and one backup equal to the ROM before
            // patching must result.
            string rom = Copy(original, 0x200);
            byte[] old = File.ReadAllBytes(rom);
            Apply(patch, rom, Ui.Click("OK"));
            Main.Close();
            Assert.Equal(new byte[0x200].Concat(mod), File.ReadAllBytes(rom));
            Assert.Equal(old, File.ReadAllBytes(Directory.GetFiles(Path.Combine(Dir, "Backups")).Single()));
        }

        [Theory]
        [InlineData("Format and continue", 0x200)]
        [InlineData("Continue unformatted", 0)]
        [InlineData("Cancel", 0)]
        public void UnformattedPatchAsksHowToApplyIt(string Choice, int Header)
        {
            string original, modified, patch = Path.Combine(Dir, "made.ips");
            byte[] mod = Pair(0, false, out original, out modified);
            Create(original, modified, patch);
            // Dropping the last byte removes the format byte, so the patch ends at EOF.
            byte[] unformatted = File.ReadAllBytes(patch).Take((int)new FileInfo(patch).Length - 1).ToArray();
            File.WriteAllBytes(patch, unformatted);
            // Only the Format and continue row uses a headered copy, so the dialog's guess is
            // checked both ways.
            string rom = Copy(original, Header);
            byte[] old = File.ReadAllBytes(rom);
            Ui.Find<Patching>(Main).chkBackup.Checked = false;
            Action<Form> dialog = Ui.Click(Choice, form =>
            {
                // The ROM is headered, so the dialog guesses a patch for headered ROMs: this one was not.
                Assert.Equal(Header != 0, ((FormatIPS)form).chkHeader.Checked);
                ((FormatIPS)form).chkHeader.Checked = false;
            });
            // Cancel ends the run with no message to answer, and the ROM must stay unchanged.
            if (Choice == "Cancel")
                Apply(patch, rom, dialog);
            else
                Apply(patch, rom, dialog, Ui.Click("OK"));
            Main.Close();

            if (Choice == "Cancel")
                Assert.Equal(old, File.ReadAllBytes(rom));
            else
                Assert.Equal(new byte[Header].Concat(mod), File.ReadAllBytes(rom));
            // Only Format and continue writes a format byte back to the patch. It is 1 because the
            // header box was cleared; the other choices leave the file unformatted.
            Assert.Equal(Choice == "Format and continue" ? unformatted.Concat(new byte[] { 1 }) : unformatted, File.ReadAllBytes(patch));
        }

        [Fact]
        public void RefusesIdenticalROMsAndInvalidPatches()
        {
            string original = Path.Combine(Dir, "orig.smc"), copy = Path.Combine(Dir, "copy.smc");
            Ui.Rom(original, 0x8000);
            File.Copy(original, copy);
            Ui.Run(Button("btnCreate").PerformClick, Ui.File(original), Ui.File(copy), Ui.Click("OK"));
            Assert.Equal("The ROMs are the same! Patch aborted.", Ui.Messages.Single());
            // No .ips file may be written when the two ROMs are equal.
            Assert.Empty(Directory.GetFiles(Dir, "*.ips"));

            string patch = Path.Combine(Dir, "bad.ips");
            // Eight bytes that do not begin with PATCH.
            File.WriteAllBytes(patch, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            Ui.Find<Patching>(Main).chkBackup.Checked = false;
            Apply(patch, copy, Ui.Click("OK"));
            Assert.Equal("Invalid Patch file.", Ui.Messages.Single());

            // A patch for headered ROMs that writes into the header has no place in an unheadered ROM.
            File.WriteAllBytes(patch, Ips(2, 0, 0, 0x10, 0, 1, 0x42));
            Apply(patch, copy, Ui.Click("OK"));
            Main.Close();
            Assert.Equal("Invalid Patch!", Ui.Messages.Single());
            // The refused patch must leave the copy byte for byte as the original.
            Assert.Equal(File.ReadAllBytes(original), File.ReadAllBytes(copy));
        }

        [Theory]
        [InlineData(false, true, 2)]
        [InlineData(true, false, 1)]
        public void FormatPatchWritesTheChosenType(bool Formatted, bool Headered, byte Type)
        {
            string patch = Path.Combine(Dir, "made.ips");
            // One record writes 0x42 at offset 1, and the patch ends at EOF with no format byte.
            byte[] ips = { (byte)'P', (byte)'A', (byte)'T', (byte)'C', (byte)'H', 0, 0, 1, 0, 1, 0x42, (byte)'E', (byte)'O', (byte)'F' };
            File.WriteAllBytes(patch, Formatted ? ips.Concat(new byte[] { 2 }).ToArray() : ips);
            Ui.Run(Button("btnFormat").PerformClick, Ui.File(patch),
                Ui.Click("Format IPS Patch", form => ((Format)form).chkHeader.Checked = Headered), Ui.Click("OK"));
            Main.Close();
            Assert.Equal("IPS patch successfully formatted", Ui.Messages.Last());
            // In the formatted row the old byte 2 is replaced, not added to. Both rows end with
            // one byte after EOF: 2 when headered, 1 when not.
            Assert.Equal(ips.Concat(new[] { Type }), File.ReadAllBytes(patch));
        }
    }
}
