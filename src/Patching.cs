/*
 * Builds and applies IPS patches for ROM files. CreateIPSPatch compares an original and a modified
 * ROM byte by byte and writes "PATCH", then records made of a 3-byte big-endian offset, a 2-byte
 * length and that many bytes, or, for runs of one repeated byte, a zero length followed by a
 * 2-byte count and the byte, then "EOF". For two .smc files it adds one format byte after "EOF": 1
 * when the modified ROM has no 0x200 header and 2 when it has one. IPSPatch reads that byte to
 * shift record offsets to the target ROM's header. The CreateFormatting and Header fields are set
 * by CreateIPSPatch or IPSPatch before FormatIPSpatch reads them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace SNEStuff
{
    public partial class Patching : UserControl
    {
        // For creating IPS Patches
        private bool CreateFormatting;

        // To keep track of format patch header.
        private int Header;

        public Patching()
        {
            // InitializeComponent must run first, because it creates chkBackup, which the next
            // line sets.
            InitializeComponent();

            // Restores the backup checkbox from the saved setting, overriding the designer's
            // default of checked.
            chkBackup.Checked = Properties.Settings.Default.IPSbackup;
        }

        #region Create Patch

        /// <summary>
        /// Reads both ROMs whole, skips any 0x200 header on each side, and walks the shared length,
        /// grouping nearby differences into blocks. Each block is written as plain records, RLE
        /// records or a mix. Bytes that only the longer modified ROM has are added after the main
        /// loop. The result is trimmed to its real size and saved where the user picks.
        /// </summary>
        private unsafe void CreateIPSPatch(string OriginalPath, string ModifiedPath)
        {
            // Either missing file ends the method with a message and writes nothing.
            if (!File.Exists(OriginalPath))
            {
                MessageBox.Show("Could not locate original ROM path!",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!File.Exists(ModifiedPath))
            {
                MessageBox.Show("Could not locate modified ROM path!",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Get directory info.
            DirectoryInfo DirOri = new DirectoryInfo(OriginalPath);
            DirectoryInfo DirMod = new DirectoryInfo(ModifiedPath);
            // OriHeader and ModHeader stay 0 unless both files are .smc; they are how far each
            // array is skipped before comparing, and ModHeader is also added back to every written
            // offset.
            int OriHeader = 0;
            int ModHeader = 0;

            // Check if file extensions are the same.
            if (DirOri.Extension.ToLower() != DirMod.Extension.ToLower())
            {
                // Answering Yes goes on with formatting turned off, so no header is skipped and no
                // format byte is written.
                if (MessageBox.Show("The two files seem to have different files extensions. Continue?", "Different ROM types detected.",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    return;

                // Different ROM types.
                // Set special boolean for IPS file.
                // If the two files are different ROM types, write as unformatted.
                CreateFormatting = false;
            }
            else // Same file extension
                // Set special boolean for the IPS file.
                CreateFormatting = DirOri.Extension.ToLower() == ".smc";

            // Read all bytes in ROMs
            byte[] Original = File.ReadAllBytes(OriginalPath);
            // Both files are held in memory for the whole comparison.
            byte[] Modified = File.ReadAllBytes(ModifiedPath);
            if (CreateFormatting)
            {
                // Masking with 0x7FFF gives the size modulo 0x8000. For example 0x100200 gives
                // 0x200, a headered ROM, and 0x100000 gives 0; any other remainder is rejected.
                OriHeader = Original.Length & 0x7FFF;
                ModHeader = Modified.Length & 0x7FFF;
                if (OriHeader != 0 && OriHeader != 0x200)
                {
                    MessageBox.Show("Original ROM is an invalid ROM!",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (ModHeader != 0 && ModHeader != 0x200)
                {
                    MessageBox.Show("Modified ROM is an invalif ROM!",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }


            // Find the end of each file; compare only as far as both reach.
            int OriLen = Math.Min(Original.Length - OriHeader, Modified.Length - ModHeader);
            // OriLen is the length both ROMs share after their headers, and ModLen is the modified
            // ROM's data length. For example, an original of 0x80200 bytes with a header and a
            // modified ROM of 0x100000 bytes without one give OriLen 0x80000 and ModLen 0x100000.
            // The last 0x80000 bytes are then written by the tail section.
            int ModLen = Modified.Length - ModHeader;
            
            // Create IPS Patch.
            // Start patch with "PATCH".
            byte[] Patch = new byte[(int)(Modified.Length * 1.20)];
            // Index is the next free byte in Patch and ends up as the patch size; it is 5 after
            // "PATCH", so it is still 5 later only if no record was written.
            int Index = 0;
            
            // Found out that pointers are usually faster. :P.
            fixed (byte* Ori = &Original[OriHeader])
            {
                // Both pointers start just past their own header, so Ori[w] and Mod[w] refer to
                // the same data offset even when only one ROM has a header.
                fixed (byte* Mod = &Modified[ModHeader])
                {
                    fixed (byte* Pat = Patch)
                    {
                        // Write "PATCH".
                        Pat[Index++] = (byte)('P');
                        Pat[Index++] = (byte)('A');
                        Pat[Index++] = (byte)('T');
                        Pat[Index++] = (byte)('C');
                        Pat[Index++] = (byte)('H');

                        #region Original Patching Algorithm

                        // w moves through the shared data; when a block of differences is handled,
                        // w is left past the block, so the loop goes on after it.
                        for (int w = 0; w < OriLen; w++)
                        {
                            // Distance counts the bytes of the current block: the differing bytes
                            // plus any short matching stretches merged into it.
                            int Distance = 0;
                            if (Ori[w] != Mod[w]) // Found a difference, start finding distance till next one.
                            {
                                bool FoundNext = true;
                                // The block keeps growing while another difference is found close
                                // enough to be worth joining.
                                while (FoundNext)
                                {
                                    FoundNext = false;

                                    // Takes in the run of bytes that differ, leaving w on the
                                    // first matching byte.
                                    while (w < OriLen && Ori[w] != Mod[w])
                                    {
                                        Distance++;
                                        w++;
                                    }

                                    // If there is a difference ahead in the file, find the next
                                    // one. Then define the current difference distance as the
                                    // inbetween data distance.
                                    for (int j = 0; j < 5 && !FoundNext; j++)
                                    {
                                        // A difference fewer than 5 bytes ahead is merged into the
                                        // block, because every new record costs 5 header bytes.
                                        // For example, with differences at 10–11 and 14, w stops
                                        // at 12 with Distance 2; j = 2 hits 14, so Distance
                                        // becomes 4 and w becomes 14. The next pass counts 14,
                                        // which gives one record of 5 bytes from offset 10.
                                        if (Ori[w + j] != Mod[w + j] && w + j < OriLen)
                                        {
                                            // w + j is the offset of the next difference.
                                            Distance += j;
                                            w += j;
                                            FoundNext = true;
                                        }
                                    }

                                    // More RLE stuff
                                    if (!FoundNext && Mod[w] == Mod[w + 1])
                                    {
                                        // Find end of RLE string.
                                        int j = 1;
                                        // If the modified data repeats at w, this scans that run;
                                        // a difference inside it also extends the block, because
                                        // the run can later be written as one RLE record.
                                        while (!FoundNext && Mod[w + j] == Mod[w + j - 1])
                                        {
                                            if (Ori[w + j] != Mod[w + j] && w + j < OriLen)
                                            {
                                                w += j;
                                                Distance += j;
                                                FoundNext = true;
                                            }

                                            j++;
                                        }
                                    }
                                }

                                // Got out of differences
                                while (Distance > 0)
                                {
                                    // Write data
                                    int StartIndex = w - Distance;
                                    // StartIndex, w - Distance, is the first byte of the block
                                    // still to be written, since w stands just past the block;
                                    // each pass writes part of it and shrinks Distance.
                                    int Len;
                                    // WroteRLE tells the outer loop that a run was written and the
                                    // rest of the block must be scanned again from the top.
                                    bool WroteRLE = false;
                                    // j counts down from Distance, so w - j walks forward from the
                                    // block's first byte.
                                    int j = Distance;
                                    while (j > 0)
                                    {
                                        // Two equal neighbouring modified bytes start a candidate
                                        // run.
                                        if (Mod[w - j] == Mod[w - j + 1]) // Found start of RLE
                                        {
                                            // RLE Byte found
                                            int TempDist = 1;
                                            // Start is how many block bytes come before the run
                                            // and Data is the repeated value.
                                            int Start = Distance - j;
                                            byte Data = Mod[w - j];

                                            // j is decremented in the condition, so this both
                                            // measures the run into TempDist and moves j past it.
                                            while (Mod[w - j] == Mod[w - (j--) + 1] && j > 0)
                                                TempDist++;

                                            // An RLE record takes 8 bytes, so a run is only worth
                                            // one if it is the whole block and longer than 3,
                                            // touches the start or end of the block and is longer
                                            // than 8, or is longer than 13 anywhere. For example,
                                            // a 20-byte block that starts with a 10-byte run has
                                            // Start 0 and TempDist 10, so the run is taken.
                                            if (TempDist == Distance && TempDist > 3 // Completely RLE
                                                || ((Start == 0 || (Start + TempDist == Distance)) // RLE and Normal data
                                                && TempDist > 8) // Check start and finish.
                                                || (TempDist > 13)) // Big RLE == Better
                                            {
                                                // Write start for patch
                                                Distance -= Start;

                                                #region Patch Writing

                                                // Write normal data if any.
                                                while (Start > 0)
                                                {
                                                    // Bytes before the run go out as plain records, each
                                                    // at most 0xFFFF long, because the length field is 2
                                                    // bytes and 0 is kept for RLE.
                                                    Len = Start > 0x0000FFFF ? 0x0000FFFF : Start;

                                                    // Write offset
                                                    Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 16) & 0xFF);
                                                    // The offset is written as 3 big-endian bytes and
                                                    // counts from the start of the modified file, its
                                                    // header included.
                                                    Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 8) & 0xFF);
                                                    Pat[Index++] = (byte)(((StartIndex + ModHeader)) & 0xFF);

                                                    // Write length
                                                    Pat[Index++] = (byte)((Len >> 8) & 0xFF);
                                                    // The length is written as 2 big-endian bytes.
                                                    Pat[Index++] = (byte)((Len) & 0xFF);

                                                    // Write data
                                                    for (int k = Len; k > 0; k--)
                                                        Pat[Index++] = Mod[Len + StartIndex - k];

                                                    // Update start and offset
                                                    Start -= Len;
                                                    // StartIndex now points at the run itself.
                                                    StartIndex += Len;
                                                }

                                                // Update distance
                                                Distance -= TempDist;

                                                #endregion

                                                // Update length till best length
                                                int BestLen; // Stop point.
                                                // Runs longer than BestLen go out as RLE records;
                                                // what is left at or below BestLen is handed back to
                                                // Distance and written as plain data.
                                                if (Distance == 0) // No more diffs in RLE stream
                                                    BestLen = 3;
                                                else if (Start == 0 || (Start + TempDist == Distance))
                                                    BestLen = 8;
                                                else
                                                    BestLen = 12;

                                                while (TempDist > BestLen)
                                                {
                                                    // Each RLE record covers at most 0xFFFF bytes. For
                                                    // example, a run of 0x10005 with BestLen 3 gives one
                                                    // record of 0xFFFF and then one of 6, while a run of
                                                    // 0x10001 leaves 2, which falls back to plain data.
                                                    Len = TempDist > 0x0000FFFF ? 0x0000FFFF : TempDist;

                                                    // Write offset
                                                    Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 16) & 0xFF);
                                                    Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 8) & 0xFF);
                                                    Pat[Index++] = (byte)(((StartIndex + ModHeader)) & 0xFF);

                                                    // Write length
                                                    Pat[Index++] = 0;
                                                    // A zero length field marks this record as RLE.
                                                    Pat[Index++] = 0;

                                                    // Write RLE
                                                    Pat[Index++] = (byte)((Len >> 8) & 0xFF);
                                                    Pat[Index++] = (byte)((Len) & 0xFF);
                                                    // The run count is followed by the single byte to
                                                    // repeat.
                                                    Pat[Index++] = Data;

                                                    // Update length
                                                    TempDist -= Len;
                                                    StartIndex += Len;
                                                }

                                                // Update length and offset
                                                Distance += TempDist;
                                                // Any leftover run bytes go back into the block, and
                                                // StartIndex is moved back to cover them.
                                                StartIndex -= TempDist;

                                                // Update w
                                                // Catch the best offset for this patch.
                                                while (Ori[w - Distance] == Mod[w - Distance])
                                                    Distance--;

                                                // Start over.
                                                WroteRLE = true;
                                                // The loop just above trims matching bytes from the
                                                // front of what is left, so the next pass starts at
                                                // a real difference; break then leaves the scan with
                                                // WroteRLE set.
                                                break;
                                            }
                                        }
                                        // Moves to the next byte when this one starts no run or
                                        // the run was not worth an RLE record.
                                        j--;
                                    }
                                    // After an RLE record, the remaining Distance is scanned again
                                    // for further runs before any plain data is written.
                                    if (WroteRLE)
                                        continue;

                                    // Normal Data.
                                    Len = Distance > 0x0000FFFF ? 0x0000FFFF : Distance;

                                    // Write offset.
                                    Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 16) & 0xFF);
                                    Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 8) & 0xFF);
                                    // Same 3-byte offset layout as the RLE path.
                                    Pat[Index++] = (byte)(((StartIndex + ModHeader)) & 0xFF);

                                    // Write length.
                                    Pat[Index++] = (byte)((Len >> 8) & 0xFF);
                                    // Same 2-byte length layout.
                                    Pat[Index++] = (byte)((Len) & 0xFF);

                                    // Write data.
                                    for (j = Len; j > 0; j--)
                                        Pat[Index++] = Mod[Len + StartIndex - j];

                                    // Update distance and offset.
                                    Distance -= 0x0000FFFF;
                                    // Lowering Distance by the full chunk size ends the loop when
                                    // the chunk was the whole block. For example, Distance 0x10010
                                    // writes 0xFFFF bytes and leaves 0x11 for the next pass.
                                    StartIndex += Len;
                                } 
                            } // if (Ori[w] != Mod[w])
                        } // for (int w = 0; w < OriLen; w++)

                        // IF the modified ROM is longer than the unmodified, write the remaining.
                        if (ModLen > OriLen)
                        {
                            // Bytes past OriLen exist only in the modified ROM, so they are all
                            // written, with the same run and plain-data choices as above but
                            // indexed from ModLen.
                            int Distance = ModLen - OriLen;
                            while (Distance > 0)
                            {
                                // StartIndex is the first unwritten byte of the tail.
                                int StartIndex = ModLen - Distance;
                                bool WroteRLE = false;
                                int j = Distance;
                                while (j > 0)
                                {
                                    // Same run detection as the main loop, counted back from
                                    // ModLen.
                                    if (Mod[ModLen - j] == Mod[ModLen - j + 1]) // Found start of RLE
                                    {
                                        // RLE Byte found
                                        int TempDist = 1;
                                        int Start = Distance - j;
                                        byte Data = Mod[ModLen - j];

                                        // As above, j is decremented in the condition and TempDist
                                        // becomes the run length.
                                        while (Mod[ModLen - j] == Mod[ModLen - j-- + 1] && j > 0)
                                            TempDist++;

                                        // Same size tests for choosing an RLE record as in the
                                        // main loop.
                                        if (TempDist == Distance && TempDist > 3 // Completely RLE
                                            || ((Start == 0 || (Start + TempDist == Distance)) // RLE and Normal data
                                            && TempDist > 8) // Check start and finish.
                                            || (TempDist > 13)) // Big RLE == Better
                                        {
                                            // Write start for patch
                                            Distance -= Start;

                                            #region Patch Writing

                                            // Write normal data if any.
                                            while (Start > 0)
                                            {
                                                // Plain bytes before the run are written in chunks
                                                // of at most 0xFFFF.
                                                int Len = Start > 0x0000FFFF ? 0x0000FFFF : Start;

                                                // Write offset
                                                Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 16) & 0xFF);
                                                Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 8) & 0xFF);
                                                Pat[Index++] = (byte)(((StartIndex + ModHeader)) & 0xFF);

                                                // Write length
                                                Pat[Index++] = (byte)((Len >> 8) & 0xFF);
                                                Pat[Index++] = (byte)((Len) & 0xFF);

                                                // Write data
                                                for (int k = Len; k > 0; k--)
                                                    Pat[Index++] = Mod[Len + StartIndex - k];

                                                // Update start and offset
                                                Start -= Len;
                                                StartIndex += Len;
                                            }

                                            // Update distance
                                            Distance -= TempDist;

                                            #endregion

                                            // Update length till best length
                                            int BestLen; // Stop point.
                                            // Same BestLen choice as in the main loop.
                                            if (Distance == 0) // No more diffs in RLE stream
                                                BestLen = 3;
                                            else if (Start == 0 || (Start + TempDist == Distance))
                                                BestLen = 8;
                                            else
                                                BestLen = 12;

                                            while (TempDist > BestLen)
                                            {
                                                int Len = TempDist > 0x0000FFFF ? 0x0000FFFF : TempDist;

                                                // Write offset
                                                Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 16) & 0xFF);
                                                Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 8) & 0xFF);
                                                Pat[Index++] = (byte)(((StartIndex + ModHeader)) & 0xFF);

                                                // Write length
                                                Pat[Index++] = 0;
                                                // The zero length marks an RLE record.
                                                Pat[Index++] = 0;

                                                // Write RLE
                                                Pat[Index++] = (byte)((Len >> 8) & 0xFF);
                                                Pat[Index++] = (byte)((Len) & 0xFF);
                                                Pat[Index++] = Data;

                                                // Update length
                                                TempDist -= Len;
                                                StartIndex += Len;
                                            }

                                            // Update length and offset
                                            Distance += TempDist;
                                            // Leftover run bytes go back into the tail for plain
                                            // writing.
                                            StartIndex -= TempDist;

                                            // Start over.
                                            WroteRLE = true;
                                            // Unlike the main loop, nothing is trimmed here,
                                            // because there is no original data to compare the
                                            // tail against.
                                            break;
                                        }
                                    }
                                    j--;
                                }
                                if (WroteRLE)
                                    continue;

                                // Normal Data.
                                int Len2 = Distance > 0x0000FFFF ? 0x0000FFFF : Distance;

                                // Write offset.
                                Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 16) & 0xFF);
                                Pat[Index++] = (byte)(((StartIndex + ModHeader) >> 8) & 0xFF);
                                Pat[Index++] = (byte)(((StartIndex + ModHeader)) & 0xFF);

                                // Write length.
                                Pat[Index++] = (byte)((Len2 >> 8) & 0xFF);
                                // Plain tail chunk: the length, then that many modified bytes.
                                Pat[Index++] = (byte)((Len2) & 0xFF);

                                // Write data.
                                for (j = Len2; j > 0; j--)
                                    Pat[Index++] = Mod[Len2 + StartIndex - j];

                                // Update distance and offset.
                                Distance -= 0x0000FFFF;
                                // Same chunk step as in the main loop.
                                StartIndex += Len2;
                            }
                        }

                        #endregion
                    }
                }
            }


            // Only "PATCH" was written, so the ROMs match over the compared data.
            if (Index == 5)
            {
                MessageBox.Show("The ROMs are the same! Patch aborted.", "Identical ROMs",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Write "EOF"
            Patch[Index++] = (byte)('E');
            // "EOF" closes the record list. For .smc pairs one format byte follows it, and the
            // buffer is then trimmed to Index bytes.
            Patch[Index++] = (byte)('O');
            Patch[Index++] = (byte)('F');

            // Write format
            if (CreateFormatting)
                Patch[Index++] = (byte)(ModHeader == 0 ? 0x01 : 0x02);

            // Resize file.
            Array.Resize(ref Patch, Index);

            // Start patch
            SaveFileDialog Saver = new SaveFileDialog();
            Saver.Title = "Save IPS file.";
            // The suggested name is the modified ROM's name with its extension replaced, so
            // "game.smc" becomes "game.ips".
            Saver.FileName = DirMod.Name.Substring(0, DirMod.Name.Length - DirMod.Extension.Length) + ".ips";
            Saver.DefaultExt = "ips";
            Saver.Filter = "IPS Patches (*.ips)|*.ips";

            if (Saver.ShowDialog() == DialogResult.OK)
            {
                // Try to write file.
                while (true)
                {
                    // An IOException shows Retry/Cancel; Retry writes again, while success or
                    // Cancel reaches break. Other exceptions are not caught here.
                    try
                    {
                        File.WriteAllBytes(Saver.FileName, Patch);
                        MessageBox.Show("IPS patch successfully created!");
                    }
                    catch (IOException exc)
                    {
                        if (MessageBox.Show(exc.Message, "Error",
                            MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
                            continue;
                    }
                    break;
                }
            }
        }
        #endregion

        #region Apply Patch

        /// <summary>
        /// Checks both files, makes an optional backup, finds the record list between "PATCH" and
        /// "EOF", and works out the header shift from the patch's format byte. It then grows the
        /// ROM to fit the furthest record, writes every record into it in order, and saves the ROM
        /// over the original file.
        /// </summary>
        private unsafe void IPSPatch(string IPSpath, string ROMpath)
        {
            if (!File.Exists(IPSpath))
            {
                MessageBox.Show("The IPS patch does not exist!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (!File.Exists(ROMpath))
            {
                MessageBox.Show("The ROM does not exist!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Backup Creation
            if (chkBackup.Checked)
            {
                // Backups go into a "Backups" folder beside the ROM, named "name (MM-DD-YYYY HHmm
                // hours).ext".
                string Dir = Path.GetDirectoryName(ROMpath) + @"\Backups";
                string OriName = Path.GetFileNameWithoutExtension(ROMpath);
                if (!Directory.Exists(Dir))
                    Directory.CreateDirectory(Dir);
                DateTime Now = DateTime.Now;
                string Month = Now.Month.ToString();
                // Month, day, hour and minute are padded to two digits.
                Month = (Month.Length < 2 ? "0" : "") + Month;
                string Day = Now.Day.ToString();
                Day = (Day.Length < 2 ? "0" : "") + Day;
                string Year = Now.Year.ToString();
                string Hour = Now.Hour.ToString();
                Hour = (Hour.Length < 2 ? "0" : "") + Hour;
                string Minute = Now.Minute.ToString();
                Minute = (Minute.Length < 2 ? "0" : "") + Minute;
                string BackupName = Dir + @"\" + OriName + " (" + Month + "-" + Day + "-" + Year + " " + Hour + Minute + " hours)" + Path.GetExtension(ROMpath);
                // A backup from the same minute is replaced.
                if (File.Exists(BackupName))
                    File.Delete(BackupName);
                // The ROM's existence was checked at the top, so this branch only runs if the file
                // is gone by now.
                if (File.Exists(ROMpath))
                    File.Copy(ROMpath, BackupName);
                else
                {
                    DialogResult res = MessageBox.Show("The source file does not exist! A backup cannot be made.\nContinue with patching?",
                        "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (res == DialogResult.No)
                    {
                        MessageBox.Show("Patch Aborted", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }

            // Check if can format
            DirectoryInfo DirROM = new DirectoryInfo(ROMpath);
            // CreateFormatting is reused here to mean the target is a .smc ROM; FormatIPSpatch
            // reads it.
            if (DirROM.Extension.ToLower() == ".smc")
                CreateFormatting = true;
            else
                CreateFormatting = false;

            // Patching
            int PATCH, EOF;
            byte[] patch = File.ReadAllBytes(IPSpath);
            // On success, PATCH is the index of the first record and EOF the index of the 'E' in
            // the last "EOF".
            if (GetPATCHandEOF(patch, out PATCH, out EOF)) // Is a valid IPS file?
            {
                byte[] ROM = File.ReadAllBytes(ROMpath);
                // Same modulo 0x8000 header check as in CreateIPSPatch, enforced only for .smc
                // targets.
                Header = ROM.Length & 0x7FFF;
                if (Header != 0 && Header != 0x200 && CreateFormatting) // Is it a valid ROM?
                {
                    MessageBox.Show("Invalid ROM chosen!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // end is the furthest byte any record writes, not yet shifted by the header; -1
                // means the record list was malformed and a message has already been shown.
                int end = GetMaxPatchLength(patch, PATCH, EOF);
                if (end == -1)
                    return;

                // After all addresses fixing, if the end is bigger than 0x80FFFF, do stuff.
                int flag;
                // A patch without a format byte ends in 'F' (0x46), so the user is asked through
                // FormatIPSpatch; a formatted patch ends in 1 or 2. For a non-.smc ROM,
                // FormatIPSpatch returns 0, which sets Header to 0.
                if (patch[patch.Length - 1] > 0x0F)
                {
                    flag = FormatIPSpatch(IPSpath, EOF);
                    if (flag == -1) // An error ocured, cancel patch.
                        return;
                }
                else
                    flag = patch[patch.Length - 1];

                // Extract format type and define wwhat to do depending on that.
                // Shift by the ROM's header size less the one the patch was made for.
                flag &= 0x03;
                // Format 0 applies offsets unchanged. Format 1 keeps Header, shifting by this
                // ROM's own header. Format 2 subtracts 0x200, so a headered ROM gets no shift and
                // a headerless one gets -0x200. For example, a headerless ROM with a format 2
                // patch maps record offset 0x300 to 0x100.
                if (flag == 0x00)
                    Header = 0;
                else if (flag == 0x02)
                    Header -= 0x0200;
                else if (flag == 0x03)
                    if (MessageBox.Show("Invalid format type! Continue with no format?", "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                        Header = 0;
                    else
                        return;

                // The furthest write is moved by the same shift as every record.
                end += Header; // The shifted end of the patch.
                if (end > ROM.Length)
                {
                    // For .smc ROMs, the user is warned if the new size, less the ROM's header
                    // remainder, is not a whole number of 0x8000 banks. For example, a 0x80000 ROM
                    // growing to 0x80010 leaves 0x10 and asks.
                    if ((end - (ROM.Length & 0x7FFF)) % 0x8000 != 0 && CreateFormatting)
                        if (MessageBox.Show("The IPS patch seems that it will truncate the data. Are you sure you want to continue?",
                            "", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                            return;
                    // The ROM only grows, and the new bytes are zero.
                    Array.Resize(ref ROM, end);
                }

                // Start patching.
                fixed (byte* Patch = patch)
                {
                    fixed (byte* RomPtr = ROM)
                    {
                        // Records are read until the cursor reaches the 'E' of "EOF".
                        while (PATCH < EOF)
                        {
                            // The 3-byte big-endian offset plus the header shift.
                            int offset = ( Patch[PATCH++] << 16)
                                        + ( Patch[PATCH++] << 8)
                                        + ( Patch[PATCH++])
                                        + Header;
                            // A negative offset points into a header this ROM does not have, so
                            // the whole patch is refused before the ROM is saved.
                            if (offset < 0) // A record for a header that this ROM lacks.
                            {
                                MessageBox.Show("Invalid Patch!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // A nonzero length means that many literal bytes follow.
                            int len = ( Patch[PATCH++] << 8)
                                        + ( Patch[PATCH++]);
                            if (len > 0)
                            {
                                for (int i = 0; i < len; i++)
                                    RomPtr[offset + i] = Patch[PATCH++];
                            }
                            else
                            {
                                // A zero length means RLE: a 2-byte count, then one byte written
                                // count times.
                                len = ( Patch[PATCH++] << 8)
                                        + ( Patch[PATCH++]);
                                for (int i = 0; i < len; i++)
                                    RomPtr[offset + i] = Patch[PATCH];
                                // Steps past the single repeated byte.
                                PATCH++;
                            }
                        }
                    } // fixed (byte* RomPtr...
                } // fixed (byte* Patch...

                // Write all bytes
                while (true)
                {
                    // Same retry loop as in CreateIPSPatch; the ROM file on disk is changed only
                    // here.
                    try
                    {
                        File.WriteAllBytes(ROMpath, ROM);
                        MessageBox.Show("The file was successfully patched!");
                    }
                    catch (IOException exc)
                    {
                        if (MessageBox.Show(exc.Message, "Error", MessageBoxButtons.RetryCancel,
                            MessageBoxIcon.Error) == DialogResult.Retry)
                            continue;
                    }
                    break;
                }
            }
            else
                MessageBox.Show("Invalid Patch file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Returns the format type for IPSpatch: 1 or 2 when the user picks one, 0 when no format
        /// is to be used, and -1 on Cancel or failure. Only .smc targets see the dialog. A chosen
        /// type is also added to the patch file on disk, so later runs read it straight from the
        /// file.
        /// </summary>
        private int FormatIPSpatch(string path, int EOF)
        {
            if (CreateFormatting)
            {
                // The dialog is told whether the current ROM has a 0x200 header.
                FormatIPS fmtDialog = new FormatIPS(Header == 0x0200);
                DialogResult res = fmtDialog.ShowDialog();

                if (File.Exists(path))
                {
                    if (res == DialogResult.Yes)
                    {
                        // The header checkbox picks 2 for a headered ROM and 1 for a headerless
                        // one.
                        byte type = (byte)(fmtDialog.chkHeader.Checked ? 0x02 : 0x01);
                        Properties.Settings.Default.AutoFormatIPS = fmtDialog.chkAutoFormat.Checked;
                        Properties.Settings.Default.NeverFormatIPS = fmtDialog.chkNeverFormat.Checked;
                        byte[] ips = File.ReadAllBytes(path);
                        // The byte goes after the existing content; this is only reached when the
                        // file ends in "EOF", so it sits right after the marker.
                        Array.Resize(ref ips, ips.Length + 1);
                        ips[ips.Length - 1] = type;
                        while (true)
                        {
                            try
                            {
                                File.WriteAllBytes(path, ips);
                            }
                            catch (IOException exc)
                            {
                                // Cancelling the failed write returns -1, which makes IPSPatch
                                // stop.
                                if (MessageBox.Show(exc.Message, "Error", MessageBoxButtons.RetryCancel,
                                    MessageBoxIcon.Error) == DialogResult.Retry)
                                    continue;
                                else
                                    return -1;
                            }
                            break;
                        }
                        // The caller masks this with 0x03.
                        return type; // Yes
                    }
                    else if (res == DialogResult.No)
                        return 0; // No
                    else
                        return -1; // Cancel
                }
                else
                {
                    MessageBox.Show("Could not find patch file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
            }
            else
                return 0; // No
        }

        /// <summary>
        /// Walks the records between StartIndex and EndIndex using the same layout as IPSPatch and
        /// returns the largest Offset + Len. For example, a record at 0x000100 with 0x10 bytes and
        /// an RLE record at 0x008000 with count 0x20 give 0x8020. Offsets here have no header shift
        /// applied.
        /// </summary>
        private unsafe int GetMaxPatchLength(byte[] Patch, int StartIndex, int EndIndex)
        {
            // Find length.
            int MaxOffset = 0;
            int Len = 0;
            int index = StartIndex;
            fixed (byte* Pat = Patch)
            {
                while (index < EndIndex)
                {
                    int Offset = ( Pat[index++] << 16)
                                + ( Pat[index++] << 8)
                                + ( Pat[index++]);
                    // Nonzero Len means the data bytes are skipped.
                    Len = (Pat[index++] << 8) + Pat[index++];
                    if (Len > 0)
                        index += Len;
                    else
                    {
                        // RLE: the run's length, then its byte.
                        Len = (Pat[index++] << 8) + Pat[index++];
                        // Skips the repeated byte of the RLE record.
                        index++;
                    }

                    // Keep the furthest end of any record.
                    if (Offset + Len > MaxOffset)
                        MaxOffset = Offset + Len;
                }
                // The walk must land exactly on the 'E' of "EOF"; anything else means a record ran
                // over the marker or the list is cut short.
                if (index != EndIndex)
                {
                    MessageBox.Show("Invalid Patch!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
            } // fixed (byte* Pat = Patch)

            // Return Size;
            return MaxOffset;
        }

        /// <summary>
        /// Finds the first "PATCH" scanning forward, giving the index just after it, and the last
        /// "EOF" scanning backward, giving the index of its 'E'. Returns false if either is
        /// missing. A plain patch of n bytes gives PATCH 5 and EOF n - 3, while one with a format
        /// byte gives EOF n - 4.
        /// </summary>
        private bool GetPATCHandEOF(byte[] Data, out int PATCH, out int EOF)
        {
            PATCH = -1;
            EOF = -1;

            // Look for "PATCH" at the start of the file.
            int j = 0;
            // The forward scan stops 5 bytes before the end.
            while (j < Data.Length - 5)
            {
                // j moves past this byte even on a mismatch, so the next check starts on the byte
                // after it.
                if (Data[j++] == 'P')
                    if (Data[j] == 'A')
                    {
                        j++;
                        if (Data[j] == 'T')
                        {
                            j++;
                            if (Data[j] == 'C')
                            {
                                j++;
                                if (Data[j] == 'H')
                                {
                                    PATCH = ++j;
                                    break;
                                }
                            }
                        }
                    }
            }
            if (PATCH == -1)
                return false; // Invalid IPS patch.

            // Look for "EOF" at the end of the file.
            j = Data.Length;
            // Scanning from the end finds the last "EOF", so the bytes "EOF" inside record data
            // before it are skipped.
            while (j > 0)
            {
                if (Data[--j] == 'F')
                {
                    j--;
                    if (Data[j] == 'O')
                    {
                        j--;
                        if (Data[j] == 'E')
                        {
                            EOF = j;
                            break;
                        }
                    }
                }
            }
            if (EOF == -1)
                return false; // Invalid IPS patch.

            return true;
        }

        #endregion

        #region Button Clicks

        /// <summary>
        /// Asks for the patch first and then the ROM; cancelling either dialog does nothing.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            OpenFileDialog Finder = new OpenFileDialog();
            Finder.Title = "Choose a ROM.";
            Finder.DefaultExt = "ips";
            Finder.Filter = "IPS Patches (*.ips)|*.ips";
            if (Finder.ShowDialog() == DialogResult.OK)
            {
                string IPSpath = Finder.FileName;
                // The same dialog is reused, with its filter switched to ROM types.
                Finder.Title = "Choose a ROM.";
                Finder.DefaultExt = "smc";
                Finder.Filter = "Super Nintendo ROMs (*.smc)|*.smc|Nintendo ROMs (*.nes)|*.nes" +
                    "|All files (*.*)|*.*";
                if (Finder.ShowDialog() == DialogResult.OK)
                    IPSPatch(IPSpath, Finder.FileName);
            }
        }

        /// <summary>
        /// Asks for the original ROM and then the modified one with the same dialog and filter;
        /// both must be confirmed.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            OpenFileDialog Finder = new OpenFileDialog();
            Finder.Title = "Choose original ROM.";
            Finder.DefaultExt = "smc";
            Finder.Filter = "Super Nintendo ROMs (*.smc)|*.smc|Nintendo ROMs (*.nes)|*.nes" +
                "|All files (*.*)|*.*";
            if (Finder.ShowDialog() == DialogResult.OK)
            {
                string ROMOrigPath = Finder.FileName;
                Finder.Title = "Choose modified ROM.";
                if (Finder.ShowDialog() == DialogResult.OK)
                    CreateIPSPatch(ROMOrigPath, Finder.FileName);
            }
        }

        /// <summary>
        /// Lets the user set or change the format byte of an existing patch file: 2 when the Format
        /// dialog's header box is checked and 1 otherwise.
        /// </summary>
        private void btnFormat_Click(object sender, EventArgs e)
        {
            OpenFileDialog Finder = new OpenFileDialog();
            Finder.Title = "Choose IPS Patch to format.";
            Finder.DefaultExt = "ips";
            Finder.Filter = "IPS Patches (*.ips)|*.ips|All files (*.*)|*.*";
            if (Finder.ShowDialog() == DialogResult.OK)
            {
                Format Fmt = new Format();
                DialogResult fmtDR = Fmt.ShowDialog();
                if (fmtDR== DialogResult.OK)
                {
                    while (true)
                    {
                        try
                        {
                            byte[] ips = File.ReadAllBytes(Finder.FileName);
                            int PATCH, EOF;
                            if (GetPATCHandEOF(ips, out PATCH, out EOF))
                            {
                                // EOF + 3 equal to the length means nothing follows "EOF", so one
                                // byte is added; otherwise the existing last byte is overwritten.
                                if (EOF + 3 == ips.Length)
                                    Array.Resize(ref ips, ips.Length + 1);
                                ips[ips.Length - 1] = (byte)(Fmt.chkHeader.Checked ? 2 : 1);
                                File.WriteAllBytes(Finder.FileName, ips);
                                MessageBox.Show("IPS patch successfully formatted");
                            }
                            else
                                MessageBox.Show("Invalid IPS file!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        catch (IOException exc)
                        {
                            // An IOException on reading or writing offers Retry, which starts
                            // again from reading the file.
                            if (MessageBox.Show(exc.Message, "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
                                continue;
                        }
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
