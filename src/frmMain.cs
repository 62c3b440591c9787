/*
 * Copies the current choices of the main form's panels into the application settings when the form
 * closes, then saves them.
 */
using System;
using System.Windows.Forms;
using SNEStuff.Properties;

namespace SNEStuff
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Address mode is stored as a number: LoROM 0, LoROM2 1, HiROM 2, ExLoROM 3, and 4 when
        /// none of those is checked.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Keep each panel's state for the next start.
            Settings.Default.AddressMode = addressing.rdbLoROM.Checked ? 0 : addressing.rdbLoROM2.Checked ? 1 :
                addressing.rdbHiROM.Checked ? 2 : addressing.rdbExLoROM.Checked ? 3 : 4;
            Settings.Default.AddressFormat = addressing.chkFormat.Checked;
            Settings.Default.AddressHeader = addressing.chkHeader.Checked;
            Settings.Default.PCAddress = addressing.PC;
            Settings.Default.PCColor = colorConverter.PCColor;
            Settings.Default.ExpandBackup = expanding.chkBackup.Checked;
            Settings.Default.ExpandIndex = expanding.cbxROMsize.SelectedIndex;
            Settings.Default.IPSbackup = patching.chkBackup.Checked;
            Settings.Default.ASMBackup = asm.chkBackup.Checked;
            // Without Save the values above stay only in memory and are lost at exit.
            Settings.Default.Save();
        }
    }
}
