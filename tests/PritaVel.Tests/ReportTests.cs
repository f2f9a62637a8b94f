/*
 * Reports: with a project open, a DUT picked from the DUT list and the FUOTA result an
 * earlier run left in the DUT's folder (the run itself stops at the band option lock here),
 * Utility > FUOTA shows the result in the web tab, CREATE REPORT writes the HTML report into the
 * DUT's report folder with the RTF result converted into it, and the report list shows the file;
 * a double click on it hands it to the shell.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class ReportTests
    {
        [Fact]
        public void Fuota_result_shows_in_the_web_tab_and_create_report_writes_the_listed_html_report()
        {
            string prjPath = Path.Combine(Path.GetTempPath(), "pv_report_" + Path.GetRandomFileName());
            Directory.CreateDirectory(prjPath);
            string[] prj = { PrjData.PrjName, PrjData.PrjPath, PrjData.DutName, PrjData.DutPath, PrjData.DutIniName };
            using (new TesterStandIn(5001, TesterConnectionTests.Tester))
            {
                Ui.OnForm(form =>
                {
                    TesterConnectionTests.ConnectOverLan(form);
                    // The project's fields as open; the DUT picked from the list is opened by the
                    // program (it has no settings file yet: that message is closed).
                    PrjData.PrjName = "PRJ14";
                    PrjData.PrjPath = prjPath;
                    ComboBox duts = Ui.Field<ComboBox>(form, "CB_DUT_LIST");
                    duts.Items.Add("DUT14");
                    TesterConnectionTests.DialogsClosed(form, () => duts.SelectedIndex = 0);
                    using (RichTextBox result = new RichTextBox { Text = "\t\t[VERDICT]\n\t\t\tPASS\n\t\t[REASON]\n\t\t\tCRC_OK\n" })
                        result.SaveFile(Path.Combine(prjPath, "DUT14", "DUT14_FUOTA_RESULT.rtf"));

                    Ui.Field<Button>(form, "BT_SEL_UTIL_TAB").PerformClick();
                    Ui.Field<Button>(form, "BT_UTIL_FUOTA_DORRIBEX").PerformClick();
                    ChromiumWebBrowser web = Ui.Field<ChromiumWebBrowser>(form, "RptChrome");
                    Assert.Same(Ui.Field<TabPage>(form, "TABP_LOG_WEB"), Ui.Field<TabControl>(form, "TAB_LOG_SEL").SelectedTab);
                    Assert.True(web.Visible);
                    Assert.Contains("CRC_OK", web.GetBrowser().MainFrame.GetSourceAsync().Result);
                    Assert.Equal(web.ClientSize, web.Controls.OfType<TextBox>().Single().Size);

                    // Named without asking. The report is then opened through the shell; where no
                    // program opens it, the message telling so is closed.
                    Ui.Field<CheckBox>(form, "CB_WITHOUT_NAME").Checked = true;
                    TesterConnectionTests.DialogsClosed(form, () =>
                    {
                        Ui.Field<Button>(form, "BT_CREATE_REPORT").PerformClick();
                        Thread gen = Ui.Field<Thread>(form, "thr_gen");
                        Assert.NotNull(gen);
                        while (gen.IsAlive) Application.DoEvents();
                    });
                    string report = File.ReadAllText(Path.Combine(prjPath, "DUT14", "report", "DUT14_fuota_rwc_report.html"));
                    Assert.Contains("LoRaWAN FUOTA Test Report", report);
                    Assert.Contains("CRC_OK", report);

                    Ui.Field<Button>(form, "BT_OPEN_REPORT").PerformClick();
                    Assert.True(Ui.Field<Panel>(form, "PN_REPORT_LIST_BOX").Visible);
                    ListBox list = Ui.Field<ListBox>(form, "LST_REPORT");
                    Assert.Equal(new object[] { "DUT14_fuota_rwc_report.html" }, list.Items.Cast<object>());

                    // A double click on the listed report hands it to the shell, which under Mono
                    // opens nothing and the program says so; the list then closes.
                    list.SelectedIndex = 0;
                    Assert.Equal(new[] { "Cannot open file or find correct executables application" }, HelpTests.Messages(form, () =>
                        typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) })));
                    Assert.False(Ui.Field<Panel>(form, "PN_REPORT_LIST_BOX").Visible);
                }, show: true);
            }
            PrjData.PrjName = prj[0]; PrjData.PrjPath = prj[1]; PrjData.DutName = prj[2]; PrjData.DutPath = prj[3]; PrjData.DutIniName = prj[4];
            Directory.Delete(prjPath, true);
        }
    }
}
