/*
 * A user control that pads a Super Nintendo ROM file up to a size picked in the combo box, and
 * adds or strips a 0x200-byte leading header. The Expand button opens a file dialog whose FileOk
 * handler reads the file, compares its length with ExpandSizes at the selected index, and calls
 * ExpandROM, whose result decides whether the dialog stays open. ExpandROM pads the data with
 * zeros, writes a size byte, can move the original into a Backups folder, then overwrites the
 * file. The header button works on its own through a separate dialog, judging a header by the file
 * length modulo 0x8000.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SNEStuff
{
	public partial class Expanding : UserControl
	{
        /// <summary>
        /// Byte sizes matching the ten cbxROMsize entries one to one, from 0x20000 (128 KB) to
        /// 0x400000 (4 MB); the selected combo index picks from here, so both lists must keep the
        /// same length and order.
        /// </summary>
        public int[] ExpandSizes = { 0x20000, 0x40000, 0x80000, 0x100000, 0x180000, 0x200000, 0x280000, 0x300000, 0x380000, 0x400000 };

		public Expanding()
		{
			InitializeComponent();
            // Restores the last backup choice and size selection from user settings; ExpandIndex
            // defaults to 0, the 128 KB entry.
            chkBackup.Checked = Properties.Settings.Default.ExpandBackup;
            cbxROMsize.SelectedIndex = Properties.Settings.Default.ExpandIndex;
            Refresh();
        }

        /// <summary>
        /// Returns false only when the user cancels at the missing-source prompt, which the caller
        /// turns into keeping the file dialog open; every other path returns true.
        /// </summary>
        bool ExpandROM(byte[] Data)
        {
            // Bytes past the last whole 0x8000 block are taken as a leading header and kept on top
            // of the new size, e.g. a 0x80200-byte file gives offset 0x200.
            int offset = Data.Length & 0x7fff;
            Array.Resize(ref Data, ExpandSizes[cbxROMsize.SelectedIndex] + offset);

            byte mbits = 0;
            // Counts halvings of the size without header until it reaches 0x400, giving log2 of
            // the size in KB rounded up: 0x100000 gives 10, 0x180000 gives 11.
            for (int i = Data.Length - offset; i > 0x400; i >>= 1) mbits++;

            // Placed relative to the header offset so files with and without a header get the byte
            // at the same spot in the ROM data.
            Data[0x7fd7 + offset] = mbits;

            if (chkBackup.Checked)
            {
                string path = Path.GetDirectoryName(dlgExpandROM.FileName) + "\\Backups";
                string base_name = Path.GetFileNameWithoutExtension(dlgExpandROM.FileName);
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                DateTime now = DateTime.Now;

                string month = now.Month.ToString();
                // Pads single digits to two, e.g. 7 becomes 07, so the name reads as MM-DD-YYYY
                // HHmm.
                month = (month.Length < 2 ? "0" : "") + month;

                string day = now.Day.ToString();
                day = (day.Length < 2 ? "0" : "") + day;

                string year = now.Year.ToString();

                string hour = now.Hour.ToString();
                hour = (hour.Length < 2 ? "0" : "") + hour;

                string minute = now.Minute.ToString();
                minute = (minute.Length < 2 ? "0" : "") + minute;

                string backup_file = path + "\\" + base_name + " (" + month + '-' + day + '-' + year + ' ' + hour + minute + " hours)" + Path.GetExtension(dlgExpandROM.FileName);
                // A backup made within the same minute has the same name and is replaced, since
                // File.Move fails when the target exists.
                if (File.Exists(backup_file))
                    File.Delete(backup_file);

                // Moving rather than copying frees the original path for the write below.
                if (File.Exists(dlgExpandROM.FileName))
                    File.Move(dlgExpandROM.FileName, backup_file);
                else
                {
                    DialogResult result = MessageBox.Show("The source file does not exist! A backup cannot be made.\nContinue with expansion?", "Error", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
                    // Yes falls through and writes without a backup; No ends the attempt but still
                    // closes the dialog; Cancel returns false to keep it open.
                    if (result == DialogResult.No)
                    {
                        MessageBox.Show("Expansion Aborted", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return true;
                    }
                    else if (result == DialogResult.Cancel)
                        return false;
                }
            }

            File.WriteAllBytes(dlgExpandROM.FileName, Data);
            MessageBox.Show("ROM successfully expanded!");
            return true;
        }
        private void btnExpand_Click(object sender, EventArgs e)
        {
            // The expansion runs in the FileOk handler, which fires before the dialog closes.
            dlgExpandROM.ShowDialog();
        }
        /// <summary>
        /// Setting e.Cancel keeps the dialog open so the user can pick another file.
        /// </summary>
        private void dlgExpandROM_FileOk(object sender, CancelEventArgs e)
        {
            byte[] Data;
            try
            {
                Data = File.ReadAllBytes(dlgExpandROM.FileName);
            }
            catch (IOException exc)
            {
                // Keep the dialog open to try again.
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
                return;
            }

            // Three cases: a file smaller than the selection is expanded at once; one at or above
            // 4 MB is refused and the dialog closes; anything between is offered the next larger
            // size.
            if (Data.Length < ExpandSizes[cbxROMsize.SelectedIndex])
                e.Cancel = !ExpandROM(Data);
            else if (Data.Length >= ExpandSizes[ExpandSizes.Length - 1])
                MessageBox.Show("The ROM size is too big and cannot be expanded any further.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                // Finds the first size strictly above the file length; the length is under
                // 0x400000 here, so an index is always found. E.g. 0x90200 bytes with 4 Mbit
                // selected picks index 3, 8 Mbit.
                int index = -1;
                for (int i = 0; i < cbxROMsize.Items.Count; i++)
                {
                    if (ExpandSizes[i] > Data.Length)
                    {
                        index = i;
                        break;
                    }
                }
                // ExpandROM reads this new selection, and it stays selected afterwards.
                cbxROMsize.SelectedIndex = index;

                DialogResult result = MessageBox.Show("The ROM size is bigger than the expanded selection.\nExpand to " + cbxROMsize.SelectedItem.ToString() + "?", "ROM too big", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information);
                // No leaves the file untouched and closes the dialog; Cancel keeps it open.
                if (result == DialogResult.Yes)
                    e.Cancel = !ExpandROM(Data);
                else if (result == DialogResult.Cancel)
                    e.Cancel = true;
            }
        }

        private void btnHeader_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgHeader = new OpenFileDialog();
            dlgHeader.Title = "Choose a ROM to add or remove a 0x200 byte header.";
            dlgHeader.DefaultExt = "smc";
            dlgHeader.Filter = "Super Nintendo ROMs (*.smc)|*.smc|All files (*.*)|*.*";
            if (dlgHeader.ShowDialog() == DialogResult.OK)
            {
                while (true)
                {
                    try
                    {
                        byte[] old_data = File.ReadAllBytes(dlgHeader.FileName);
                        // A length that is a multiple of 0x8000 means no header, a remainder of
                        // exactly 0x200 means one; e.g. 0x80200 gives 0x200.
                        int index = old_data.Length & 0x7fff;
                        if (index != 0 && index != 0x200)
                        {
                            MessageBox.Show("Invalid ROM chosen!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                        else
                        {
                            byte[] new_data;
                            if (index == 0)
                            {
                                // The added header is 0x200 zero bytes in front of the unchanged
                                // data.
                                new_data = new byte[(old_data.Length + 0x200)];
                                Array.ConstrainedCopy(old_data, 0, new_data, 0x200, old_data.Length);
                                File.WriteAllBytes(dlgHeader.FileName, new_data);
                                MessageBox.Show("Header added successfully.");
                            }
                            else
                            {
                                new_data = new byte[old_data.Length - 0x200];
                                // Drops the first 0x200 bytes and keeps the rest.
                                Array.ConstrainedCopy(old_data, 0x200, new_data, 0, new_data.Length);
                                File.WriteAllBytes(dlgHeader.FileName, new_data);
                                MessageBox.Show("Header removed successfully.");
                            }
                        }
                    }
                    catch (IOException ex)
                    {
                        // Retry rereads the file from scratch; Cancel falls through to the break.
                        if (MessageBox.Show(ex.Message, "I/O Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
                        {
                            continue;
                        }
                    }
                    // Ends the loop after success, an invalid size or a cancelled retry.
                    break;
                }
            }
        }
    }
}
