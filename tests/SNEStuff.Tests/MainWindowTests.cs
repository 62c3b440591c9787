/*
 * Opens the main form and checks its layout, then checks that each panel's settings survive
 * closing and reopening it. The five panels are compared by sorted type name. Each panel must lie
 * inside the client area without overlapping any other. The state set before the close covers a
 * mapping mode, the format and header boxes, a typed address, a colour, the expansion size and
 * each backup box. The form opened with false must show all of it again.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SNEStuff.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartsWithFivePanelsAndRestoresTheirState()
        {
            frmMain main = Ui.Open();
            Control[] panels = main.Controls.Cast<Control>().ToArray();
            Assert.Equal(new[] { "Addressing", "ASM", "ColorConverter", "Expanding", "Patching" },
                panels.Select(p => p.GetType().Name).OrderBy(n => n).ToArray());
            foreach (Control a in panels)
            {
                Assert.True(main.ClientRectangle.Contains(a.Bounds), a.Name + " is cut off");
                Assert.DoesNotContain(panels, b => b != a && b.Bounds.IntersectsWith(a.Bounds));
            }

            Addressing addressing = Ui.Find<Addressing>(main);
            addressing.rdbExHiROM.Checked = true;
            addressing.chkFormat.Checked = true;
            addressing.chkHeader.Checked = false;
            Ui.Type(Ui.Find<TextBox>(addressing, "tbxPC"), "1234");
            Ui.Type(Ui.Find<TextBox>(Ui.Find<ColorConverter>(main), "tbxPC"), "FF8040");
            Expanding expanding = Ui.Find<Expanding>(main);
            expanding.chkBackup.Checked = false;
            expanding.cbxROMsize.SelectedIndex = 3;
            Ui.Find<Patching>(main).chkBackup.Checked = false;
            Ui.Find<ASM>(main).chkBackup.Checked = true;
            main.Close();

            main = Ui.Open(false);
            addressing = Ui.Find<Addressing>(main);
            Assert.True(addressing.rdbExHiROM.Checked);
            Assert.True(addressing.chkFormat.Checked);
            Assert.False(addressing.chkHeader.Checked);
            // With chkFormat restored, the address 0x1234 typed before the close shows as
            // $00:1234.
            Assert.Equal("$00:1234", Ui.Find<TextBox>(addressing, "tbxPC").Text);
            Assert.Equal(0xFF8040, Ui.Find<ColorConverter>(main).PCColor);
            Assert.False(Ui.Find<Expanding>(main).chkBackup.Checked);
            Assert.Equal(3, Ui.Find<Expanding>(main).cbxROMsize.SelectedIndex);
            Assert.False(Ui.Find<Patching>(main).chkBackup.Checked);
            Assert.True(Ui.Find<ASM>(main).chkBackup.Checked);
            main.Close();
        }
    }
}
