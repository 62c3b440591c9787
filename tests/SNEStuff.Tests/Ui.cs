using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SNEStuff.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: a WinForms timer answers, in order,
    /// each modal dialog that an action opens (it still ticks inside their modal loops).
    /// </summary>
    static class Ui
    {
        public static List<string> Messages = new List<string>();

        /// <summary>Runs the action and answers its dialogs; fails if one is left unanswered or unused.</summary>
        public static void Run(Action action, params Action<Form>[] answers)
        {
            Messages.Clear();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            List<string> unexpected = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // The timer ticks inside the action's modal loop, so the newest visible modal
                // dialog not already being answered is the one on top.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !answered.Contains(f));
                if (dialog == null)
                    return;
                // A dialog may open another before it hides; once hidden it may be shown again.
                answered.Add(dialog);
                EventHandler hidden = null;
                hidden = delegate
                {
                    if (!dialog.Visible)
                    {
                        // Forgetting a hidden dialog lets it take the next answer if it is shown
                        // again.
                        answered.Remove(dialog);
                        dialog.VisibleChanged -= hidden;
                    }
                };
                dialog.VisibleChanged += hidden;
                Action<string> reject = reason =>
                {
                    unexpected.Add(dialog.GetType().Name + ": " + Describe(dialog) + reason);
                    // Cancel is set before closing, so ShowDialog returns Cancel and the action
                    // goes on instead of hanging.
                    dialog.DialogResult = DialogResult.Cancel;
                    dialog.Close();
                };
                // Answers are used in the order the dialogs appear, one per dialog.
                if (queue.Count > 0)
                {
                    Action<Form> answer = queue.Dequeue();
                    // From the message loop, so that the timer goes on ticking; a dialog that the answer does not fit is closed.
                    dialog.BeginInvoke((Action)delegate
                    {
                        try
                        {
                            answer(dialog);
                        }
                        catch (Exception e)
                        {
                            // An answer that does not fit this dialog, for example because no
                            // button has the wanted text, ends up here.
                            reject(" (" + e.Message + ")");
                        }
                    });
                }
                else
                    reject("");
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // The timer is stopped even when the action throws, so it cannot answer dialogs in
                // a later test.
                timer.Stop();
                timer.Dispose();
            }
            // This fails if a dialog opened after the answers ran out, or if an answer threw.
            Assert.Empty(unexpected);
            // This fails if an answer was never used because fewer dialogs opened than were
            // expected.
            Assert.Empty(queue);
        }

        static object Field(object target, string name)
        {
            // Private fields of Mono's dialogs, declared on the type or one of its bases.
            Type type = target.GetType();
            // This walks up the base types until one declares the field.
            while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
                type = type.BaseType;
            return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        static string Describe(Form dialog)
        {
            return dialog.GetType().Name == "MessageBoxForm" ? (string)Field(dialog, "msgbox_text") : dialog.Text;
        }

        /// <summary>Types a file name into an open or save dialog and confirms it.</summary>
        public static Action<Form> File(string path)
        {
            return dialog =>
            {
                object owner = Field(dialog, "owner");
                ((ComboBox)Field(owner, "fileNameComboBox")).Text = path;
                ((Button)Field(owner, "openSaveButton")).PerformClick();
            };
        }

        /// <summary>Fills the dialog, then clicks the button with this text, noting a message box's text in Messages.</summary>
        public static Action<Form> Click(string text, Action<Form> fill = null)
        {
            return dialog =>
            {
                Messages.Add(Describe(dialog));
                if (fill != null)
                    fill(dialog);
                // Mnemonic markers are stripped, so "&OK" matches "OK".
                Find<Button>(dialog, b => b.Text.Replace("&", "") == text).PerformClick();
            };
        }

        /// <summary>Chooses a colour in the colour dialog and confirms it.</summary>
        public static Action<Form> PickColor(System.Drawing.Color color)
        {
            return dialog =>
            {
                object owner = Field(dialog, "owner");
                ((Panel)Field(owner, "selectedColorPanel")).BackColor = color;
                ((Button)Field(owner, "okButton")).PerformClick();
            };
        }

        public static T Find<T>(Control parent, Func<T, bool> match = null) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                T found = child as T;
                // The search is depth-first, and the first match in Controls order wins.
                if (found != null && (match == null || match(found)))
                    return found;
                found = Find(child, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws unless exactly one control anywhere below has this name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Opens the main window as Program.Main does, with the settings at their defaults.</summary>
        public static frmMain Open(bool reset = true)
        {
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(frmMain).Assembly
                .GetType("SNEStuff.Properties.Settings").GetProperty("Default").GetValue(null);
            if (reset)
                foreach (SettingsProperty setting in settings.Properties)
                    settings[setting.Name] = TypeDescriptor.GetConverter(setting.PropertyType).ConvertFromInvariantString((string)setting.DefaultValue);
            frmMain main = new frmMain();
            main.Show();
            // This lets the messages queued by Show, such as Load and activation, run before the
            // caller uses the window.
            Application.DoEvents();
            return main;
        }

        /// <summary>Types text into a text box that has the focus, as the panels expect.</summary>
        public static void Type(TextBox box, string text)
        {
            box.Focus();
            // The focus change is only processed from the message queue, so it is pumped before
            // checking.
            Application.DoEvents();
            Assert.True(box.Focused);
            box.Text = text;
        }

        /// <summary>Writes a ROM of this length filled with bytes from the seed.</summary>
        public static byte[] Rom(string path, int length, int seed = 1)
        {
            byte[] data = new byte[length];
            // The same seed always gives the same bytes, so tests can compare against the returned
            // data.
            new Random(seed).NextBytes(data);
            System.IO.File.WriteAllBytes(path, data);
            return data;
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "snestuff-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
