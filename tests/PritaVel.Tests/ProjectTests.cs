/* Projects and DUTs (menu Project): a project made with New Project in its save dialog and
   a DUT made with New DUT in its creation panel (KR picked after CN offers LoRaWAN, SKT and AIoT
   operators), the project and DUT ini files they write and the DUT list shown; the project opened
   again with Open Project after another one, read back from its ini and put in Project List; the
   DUT and the project deleted from the menu; the demo project opened from the DEMO folder. */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PritaVel.Tests
{
    public class ProjectTests
    {
        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control j in All(k)) yield return j;
            }
        }

        // Clicks a menu item or button as a user does and answers what it shows: a file dialog
        // gets path typed into its name box and is accepted, a message box is answered Yes.
        internal static void Click(Form1 form, ToolStripItem item, Button button = null, string path = null)
        {
            using (Timer user = new Timer { Interval = 200 })
            {
                user.Tick += (s, e) =>
                {
                    Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != form);
                    if (f == null) return;
                    ComboBox name = All(f).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name == null)
                    {
                        f.DialogResult = DialogResult.Yes;
                        return;
                    }
                    name.Text = path;
                    All(f).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                };
                user.Start();
                if (button != null) button.PerformClick();
                else item.PerformClick();
            }
        }

        [Fact]
        public void New_project_and_dut_are_saved_listed_reopened_and_deleted_from_the_project_menu()
        {
            string dir = Path.Combine(Path.GetTempPath(), "project_" + Process.GetCurrentProcess().Id);
            string prj = Path.Combine(dir, "P2.prj");
            Directory.CreateDirectory(dir);
            try
            {
                Ui.OnForm(form =>
                {
                    Func<string, ToolStripMenuItem> menu = n => Ui.Field<ToolStripMenuItem>(form, n);
                    ComboBox duts = Ui.Field<ComboBox>(form, "CB_DUT_LIST");

                    Click(form, menu("newProjectToolStripMenuItem1"), path: prj);
                    Assert.Equal("P2", Ui.Field<TextBox>(form, "TB_PRJ_NAME").Text);
                    Assert.True(Directory.Exists(Path.Combine(dir, "P2")));

                    Click(form, menu("newDUTToolStripMenuItem1"));
                    // KR after CN offers all three KR operators, not only CN's LoRaWAN.
                    ComboBox region = Ui.Field<ComboBox>(form, "CB_NEW_DUT_REGION");
                    region.SelectedItem = "CN_470";
                    region.SelectedItem = "KR_920";
                    Assert.Equal(new object[] { "LoRaWAN", "SKT", "AIoT" }, Ui.Field<ComboBox>(form, "CB_NEW_OPERATOR").Items.Cast<object>());
                    region.SelectedItem = "EU_868";
                    Ui.Field<TextBox>(form, "TB_NEW_DUT_NAME").Text = "DUT1";
                    Click(form, null, Ui.Field<Button>(form, "BT_CREAT_DUT"));
                    Assert.Equal(new object[] { "DUT1" }, duts.Items.Cast<object>());
                    Assert.Contains("NAME=DUT1", File.ReadAllLines(Path.Combine(dir, "P2", "DUT1.ini")));
                    string[] prjIni = File.ReadAllLines(prj);
                    Assert.Contains("LAST_DUT_NAME=DUT1", prjIni);
                    Assert.Contains("DUT_NAME_0=DUT1", prjIni);
                    Assert.True(menu("delCurrentDUTToolStripMenuItem1").Enabled);

                    // Another project empties the list; opening P2 reads its DUTs back.
                    Click(form, menu("newProjectToolStripMenuItem1"), path: Path.Combine(dir, "P3.prj"));
                    Assert.Empty(duts.Items);
                    Click(form, menu("openProjectToolStripMenuItem1"), path: prj);
                    Assert.Equal("P2", Ui.Field<TextBox>(form, "TB_PRJ_NAME").Text);
                    Assert.Equal(new object[] { "DUT1" }, duts.Items.Cast<object>());
                    Assert.Equal("DUT1", duts.Text);
                    ToolStripItem listed = menu("projectListToolStripMenuItem1").DropDownItems[0];
                    Assert.Equal(Path.GetFullPath(prj), Path.GetFullPath(listed.Text.Replace('\\', '/')));

                    Click(form, menu("delCurrentDUTToolStripMenuItem1"));
                    Assert.Empty(duts.Items);
                    Assert.False(File.Exists(Path.Combine(dir, "P2", "DUT1.ini")));
                    Assert.False(Directory.Exists(Path.Combine(dir, "P2", "DUT1")));

                    Click(form, menu("delCurrentProjectToolStripMenuItem1"));
                    Assert.Equal("NONE", Ui.Field<TextBox>(form, "TB_PRJ_NAME").Text);
                    Assert.False(File.Exists(prj));
                    Assert.False(Directory.Exists(Path.Combine(dir, "P2")));
                }, show: true);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Open Demo Project opens DEMO_V<version x 1000>.prj from the DEMO folder.
        [Fact]
        public void Open_demo_project_opens_the_versioned_project_in_the_demo_folder()
        {
            Directory.CreateDirectory("DEMO");
            try
            {
                Ui.OnForm(form =>
                {
                    string demo = "DEMO_V" + (int)(Ui.Field<appCtrl>(form, "rwc").gSw_version * 100) * 10;
                    File.WriteAllText(Path.Combine("DEMO", demo + ".prj"), "[PRJ_INFO]\r\nLAST_DUT_NAME=D1\r\nNUM_DUT=1\r\n[DUT_NAME]\r\nDUT_NAME_0=D1\r\n");
                    Click(form, Ui.Field<ToolStripMenuItem>(form, "openDemoProjectToolStripMenuItem"));
                    Assert.EndsWith(demo, Ui.Field<TextBox>(form, "TB_PRJ_NAME").Text);
                    Assert.Equal(new object[] { "D1" }, Ui.Field<ComboBox>(form, "CB_DUT_LIST").Items.Cast<object>());
                }, show: true);
            }
            finally
            {
                Directory.Delete("DEMO", true);
            }
        }
    }
}
