/*
 * Patches a ROM with an assembly file by running an assembler executable that is stored in the
 * application's resources. btnPatch_Click asks for an ASM file and then a ROM file, and reads both
 * into fields. It then calls CheckIncFiles, which copies every incsrc/incbin target into a temp
 * folder and aborts with a message if one is missing. xkasPatch writes the ROM, the ASM and the
 * executable into that folder, runs the executable hidden there, and collects its non-empty output
 * lines in Lines. Any output is shown in frmStatus; with no output the patched ROM is saved, and
 * on the normal path the temp folder is then removed. TempPath is set only in btnPatch_Click,
 * which must run before the other two methods.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing;

namespace SNEStuff
{
    public class ASM : UserControl
    {
        /// <summary>
        /// Raw ROM bytes read in btnPatch_Click; xkasPatch writes them to the temp folder as
        /// rom.smc.
        /// </summary>
        private byte[] ROMdata;
        private string[] ASMdata;
        private string ROMpath;
        private string ASMpath;
        private string TempPath;
        private Process patch;
        /// <summary>
        /// Non-empty standard output lines from the assembler run; any entry at all is treated as a
        /// failed patch.
        /// </summary>
        private List<string> Lines;

        public CheckBox chkBackup; 
        private Panel pnlASM;
        private Label lblASM;
        private Button btnPatch;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ASM()
        {
            InitializeComponent();
            // The checkbox starts from the saved ASMBackup setting.
            chkBackup.Checked = Properties.Settings.Default.ASMBackup;
        }

        private void btnPatch_Click(object sender, EventArgs e)
        {
            // GetDirectoryRoot gives the drive root, so an executable at C:\Tools\app.exe yields
            // C:\ASM_Temp_Directory.
            TempPath = Path.Combine(Directory.GetDirectoryRoot(Application.ExecutablePath), "ASM_Temp_Directory");
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Choose ASM file.";
            ofd.Filter = "ASM files (*.asm)|*.asm|All files (*.*)|*.*";
            ofd.DefaultExt = "asm";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ASMpath = ofd.FileName;
                ASMdata = File.ReadAllLines(ASMpath);
                ofd.Title = "Choose ROM file.";
                ofd.Filter = "Super Nintendo ROMs (*.smc)|*.smc|All files (*.*)|*.*";
                ofd.DefaultExt = "smc";
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    ROMpath = ofd.FileName;
                    ROMdata = File.ReadAllBytes(ROMpath);
                    string path;
                    // On failure, path holds the missing file: either the include name as written
                    // in the source or the ASM file's own path.
                    if (CheckIncFiles(ASMpath, out path))
                        xkasPatch();
                    else
                        MessageBox.Show(path + " was not found! Patch aborted.", "Error: non-existant file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void xkasPatch()
        {
            try
            {
                Lines = new List<string>();
                patch = new Process();
                if (!Directory.Exists(TempPath))
                    Directory.CreateDirectory(TempPath);
                DirectoryInfo TempDir = new DirectoryInfo(TempPath);
                TempDir.Attributes = FileAttributes.Hidden;
                // The fixed names rom.smc and patch.asm must match the command-line arguments,
                // which resolve against WorkingDirectory (TempPath), where the includes were also
                // copied.
                File.WriteAllBytes(TempPath + "\\rom.smc", ROMdata);
                File.WriteAllLines(TempPath + "\\patch.asm", ASMdata);
                File.WriteAllBytes(TempPath + "\\xkas.exe", Properties.Resources.xkas);
                patch.StartInfo = new ProcessStartInfo(TempPath + "\\xkas.exe", "patch.asm rom.smc");
                patch.StartInfo.WorkingDirectory = TempPath;
                patch.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                patch.StartInfo.CreateNoWindow = true;
                patch.StartInfo.UseShellExecute = false;
                patch.StartInfo.RedirectStandardOutput = true;
                // The handler is attached before Start, and reading begins after it; the
                // parameterless WaitForExit also waits for the redirected output to finish, so
                // Lines is complete when it is checked.
                patch.OutputDataReceived += new DataReceivedEventHandler(patch_OutputDataReceived);
                patch.Start();
                patch.BeginOutputReadLine();
                patch.WaitForExit();
                patch.Dispose();
                // The exit code is not consulted; only the presence of output decides between the
                // error list and saving.
                if (Lines.Count > 0)
                    new frmStatus(Lines).ShowDialog();
                else
                {
                    // When ticked, the original ROM file is left unchanged and the result goes to
                    // a file the user picks; otherwise the result overwrites ROMpath.
                    if (chkBackup.Checked)
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.DefaultExt = "smc";
                        sfd.Filter = "Super Nintendo ROMs|*.smc|All Files|*.*";
                        sfd.Title = "Save ROM As ...";
                        if (sfd.ShowDialog() == DialogResult.OK)
                            File.WriteAllBytes(sfd.FileName, File.ReadAllBytes(TempPath + "\\rom.smc"));
                    }
                    else
                        File.WriteAllBytes(ROMpath, File.ReadAllBytes(TempPath + "\\rom.smc"));
                    MessageBox.Show("Patch successful!");
                }
                // Remove the temp folder, also after xkas's errors.
                string[] files = Directory.GetFiles(TempPath);
                // Files and subfolders (from includes with folder parts) are removed first,
                // because the final non-recursive Directory.Delete requires an empty folder.
                for (int i = 0; i < files.Length; i++)
                    File.Delete(files[i]);
                string[] directories = Directory.GetDirectories(TempPath);
                for (int i = 0; i < directories.Length; i++)
                    Directory.Delete(directories[i], true);
                Directory.Delete(TempPath);
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message, "I/O Error");
            }
        }

        /// <summary>
        /// Null Data marks the end of the stream, and blank lines are dropped so they don't count
        /// as errors.
        /// </summary>
        private void patch_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.Data))
            {
                Lines.Add(e.Data);
            }
        }

        /// <summary>
        /// Returns true when every include in the file at path, and in its nested incsrc files,
        /// exists and was copied into TempPath.
        /// </summary>
        private bool CheckIncFiles(string path, out string ErrorPath)
        {
            if (File.Exists(path))
            {
                string[] ASMdata = File.ReadAllLines(path);
                for (int i = 0; i < ASMdata.Length; i++)
                {
                    ASMdata[i] = ASMdata[i].TrimStart();
                    // More than 7 characters keeps Substring(0, 7) in range and leaves at least
                    // one character for the file name.
                    if (ASMdata[i].Length > 7)
                    {
                        string Cmd = ASMdata[i].Substring(0, 7).ToLower();
                        if (Cmd == "incbin " || Cmd == "incsrc ")
                        {
                            // Example: for "incsrc macros.asm ; x", the ';' is at 18 and the first
                            // space after index 7 is at 17, so IncFile = Substring(7, 10) =
                            // "macros.asm"; a name containing a space is cut at that space.
                            int CommentIndex = ASMdata[i].IndexOf(';');
                            CommentIndex = (CommentIndex == -1 ? ASMdata[i].Length : CommentIndex);
                            int WhiteSpaceIndex = ASMdata[i].IndexOf(' ', 7);
                            WhiteSpaceIndex = (WhiteSpaceIndex == -1 || WhiteSpaceIndex > CommentIndex ? CommentIndex : WhiteSpaceIndex);
                            string IncFile = ASMdata[i].Substring(7, WhiteSpaceIndex - 7);
                            string OutFile = TempPath + "\\" + IncFile;
                            // Every include, nested ones too, resolves against the folder of
                            // ASMpath, not the folder of the file that contains it.
                            string IncPath = Path.GetDirectoryName(ASMpath) + "\\" + IncFile;
                            // The copy must stay inside the temp folder.
                            if (File.Exists(IncPath) && Path.GetFullPath(OutFile.Replace('\\', Path.DirectorySeparatorChar))
                                .StartsWith(Path.GetFullPath(TempPath) + Path.DirectorySeparatorChar))
                            {
                                // IncFile may contain folder parts, so its parent folder inside
                                // TempPath is created first.
                                if (!Directory.Exists(Path.GetDirectoryName(OutFile)))
                                    Directory.CreateDirectory(Path.GetDirectoryName(OutFile));
                                if (Cmd == "incsrc ")
                                {
                                    File.WriteAllLines(OutFile, File.ReadAllLines(IncPath));
                                    // The recursive call checks the nested file's own includes; on
                                    // failure it has already set ErrorPath.
                                    if (CheckIncFiles(IncPath, out ErrorPath))
                                        File.WriteAllLines(OutFile, File.ReadAllLines(IncPath));
                                    else
                                        return false; // ErrorPath names the missing file.
                                }
                                else
                                    File.WriteAllBytes(OutFile, File.ReadAllBytes(IncPath));
                            }
                            else
                            {
                                // Covers both a missing source file and a target that would land
                                // outside TempPath.
                                ErrorPath = IncFile;
                                return false;
                            }
                        }
                    }
                }
                // An empty ErrorPath accompanies success.
                ErrorPath = "";
                return true;
            }
            else
            {
                ErrorPath = path;
                return false;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlASM = new System.Windows.Forms.Panel();
            this.chkBackup = new System.Windows.Forms.CheckBox();
            this.btnPatch = new System.Windows.Forms.Button();
            this.lblASM = new System.Windows.Forms.Label();
            this.pnlASM.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlASM
            // 
            this.pnlASM.BackColor = System.Drawing.Color.Transparent;
            this.pnlASM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlASM.Controls.Add(this.chkBackup);
            this.pnlASM.Controls.Add(this.btnPatch);
            this.pnlASM.Controls.Add(this.lblASM);
            this.pnlASM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlASM.Location = new System.Drawing.Point(0, 0);
            this.pnlASM.Name = "pnlASM";
            this.pnlASM.Size = new System.Drawing.Size(208, 74);
            this.pnlASM.TabIndex = 0;
            // 
            // chkBackup
            // 
            this.chkBackup.AutoSize = true;
            this.chkBackup.Location = new System.Drawing.Point(7, 49);
            this.chkBackup.Name = "chkBackup";
            this.chkBackup.Size = new System.Drawing.Size(119, 17);
            this.chkBackup.TabIndex = 2;
            this.chkBackup.Text = "Patch as new ROM";
            this.chkBackup.UseVisualStyleBackColor = true;
            // 
            // btnPatch
            // 
            this.btnPatch.Location = new System.Drawing.Point(7, 20);
            this.btnPatch.Name = "btnPatch";
            this.btnPatch.Size = new System.Drawing.Size(151, 23);
            this.btnPatch.TabIndex = 1;
            this.btnPatch.Text = "Insert ASM patch using xkas";
            this.btnPatch.UseVisualStyleBackColor = true;
            this.btnPatch.Click += new System.EventHandler(this.btnPatch_Click);
            // 
            // lblASM
            // 
            this.lblASM.AutoSize = true;
            this.lblASM.Location = new System.Drawing.Point(4, 3);
            this.lblASM.Name = "lblASM";
            this.lblASM.Size = new System.Drawing.Size(55, 13);
            this.lblASM.TabIndex = 0;
            this.lblASM.Text = "ASM Stuff";
            // 
            // ASM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlASM);
            this.Name = "ASM";
            this.Size = new System.Drawing.Size(208, 74);
            this.pnlASM.ResumeLayout(false);
            this.pnlASM.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
