/*
 * Dialog asking how to handle an IPS patch; each button closes it with its Yes, No or Cancel
 * result, and the caller then reads the public checkboxes and size list, which start from saved
 * settings.
 */
using System;
using System.Windows.Forms;

namespace SNEStuff
{
    public partial class FormatIPS : Form
    {
        public FormatIPS(bool CheckHeader)
        {
            InitializeComponent();
            chkHeader.Checked = CheckHeader;
            cbxSizes.SelectedIndex = 0;
            chkAutoFormat.Checked = Properties.Settings.Default.AutoFormatIPS;
            // Turning this on fires the handler below, so the header and auto-format boxes open
            // disabled when never-format was saved.
            chkNeverFormat.Checked = Properties.Settings.Default.NeverFormatIPS;
        }

        private void chkNeverFormat_CheckedChanged(object sender, EventArgs e)
        {
            // Disable the 'AutoFormat' and 'Header' checkboxes if 'Never' is checked.
            chkHeader.Enabled = chkAutoFormat.Enabled = !chkNeverFormat.Checked;
        }

        private void btn_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
