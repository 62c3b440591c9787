/*
 * Shows a given list of text lines in the status window's text box, and its close button dismisses
 * the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SNEStuff
{
    public partial class frmStatus : Form
    {
        public frmStatus(List<string> Lines)
        {
            InitializeComponent();
            tbxStatus.Lines = Lines.ToArray();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
