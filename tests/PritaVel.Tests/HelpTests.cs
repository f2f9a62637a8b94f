/* Help (menu Help): About shows the program's and the connected tester's versions, License
   lists what the tester reported, and a manual document found under .\Manual goes to the shell to
   be opened, as does the home page. */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class HelpTests
    {
        // Runs act while a timer closes every message box, returning the texts they showed.
        internal static List<string> Messages(Form1 form, Action act)
        {
            List<string> shown = new List<string>();
            using (Timer closer = new Timer { Interval = 200 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
                    {
                        shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
                        f.Close();
                    }
                };
                closer.Start();
                act();
                for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
            }
            return shown;
        }

        [Fact]
        public void About_license_manual_and_home_page_from_the_help_menu()
        {
            const string note = "DORRIBEX502x PC APP Release Note.pdf";
            string manual = Path.Combine(Environment.CurrentDirectory, "Manual");
            Directory.CreateDirectory(manual);
            File.WriteAllText(Path.Combine(manual, note), "");
            try
            {
                using (TesterStandIn tester = new TesterStandIn(5001, TesterConnectionTests.Tester))
                {
                    tester.Answer("CONF:SYSTEM:SW_VERSION 1.33.05");
                    Ui.OnForm(form =>
                    {
                        TesterConnectionTests.ConnectOverLan(form);

                        Ui.Field<ToolStripMenuItem>(form, "aboutApplicationToolStripMenuItem").PerformClick();
                        Assert.True(Ui.Field<Panel>(form, "PN_FACE_IMG").Visible);
                        Assert.Equal("SW Version : 1.3391", Ui.Field<Label>(form, "LB_FACE_VERSION_SW").Text);
                        Assert.Equal("FW Version : 1.33.05", Ui.Field<Label>(form, "LB_FACE_VERSION_FW").Text.TrimEnd());

                        ToolStripItemCollection lic = Ui.Field<ToolStripMenuItem>(form, "LicensetoolStripMenuItem").DropDownItems;
                        Assert.Equal("Serial Number : RWC5020B00512", lic[0].Text.TrimEnd());

                        // The release note is found under .\Manual and handed to the shell; Mono's
                        // shell start opens no document (it gives up once the direct start of the
                        // file fails), so the program says it cannot open it.
                        ToolStripItem[] docs = Ui.Field<ToolStripMenuItem>(form, "manualStripMenuItem").DropDownItems.Cast<ToolStripItem>().ToArray();
                        Assert.Equal(4, docs.Length);
                        Assert.Equal(new[] { "Cannot open file\n" + note },
                            Messages(form, () => docs.Single(d => d.Text == "PC APP Release Note").PerformClick()));

                        // The home page goes the same way; a failed start is ignored.
                        Assert.Empty(Messages(form, () => Ui.Field<ToolStripMenuItem>(form, "homePageToolStripMenuItem").PerformClick()));
                    }, show: true);
                }
            }
            finally
            {
                Directory.Delete(manual, true);
            }
        }
    }
}
