/* Tester utility (menu Utility): the command console and its script RUN, the screen capture and
   the read/clear remote-command items, against the tester stand-in. */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class TesterUtilityTests
    {
        [Fact]
        public void Console_reply_screen_capture_and_remote_command_items_reach_the_tester()
        {
            string dut = Path.Combine(Path.GetTempPath(), "pv_testerutil_" + Path.GetRandomFileName());
            string[] prj = { PrjData.PrjName, PrjData.DutName, PrjData.DutPath };
            using (new TesterStandIn(5001, TesterConnectionTests.Tester))
            {
                Ui.OnForm(form =>
                {
                    TesterConnectionTests.ConnectOverLan(form);
                    RichTextBox spy = Ui.Field<RichTextBox>(form, "RTB_SPY");

                    // Console: Return in the typed script selects the line the selector shows (1 at
                    // start), the next line is selected by the selector; each goes out and its reply
                    // shows in the spy window.
                    Ui.Field<ToolStripMenuItem>(form, "dorriBex5020xControlToolStripMenuItem").PerformClick();
                    RichTextBox script = Ui.Field<RichTextBox>(form, "RTB_SEND_CMD");
                    script.Text = "CONF:RF:FREQ 868.1\nREAD:RF:FREQ?\n";
                    Ui.Call(form, "RTB_SEND_CMD_KeyDown", script, new KeyEventArgs(Keys.Return));
                    Assert.Equal("CONF:RF:FREQ 868.1", Ui.Field<TextBox>(form, "TB_UTIL_RMT_CMD_LINE").Text);
                    Ui.Field<Button>(form, "BT_UTIL_RMT_SEND_LINE").PerformClick();
                    Ui.Field<NumericUpDown>(form, "NUM_UTIL_RMT_GET_LINE").UpButton();
                    Assert.Equal("READ:RF:FREQ?", Ui.Field<TextBox>(form, "TB_UTIL_RMT_CMD_LINE").Text);
                    Ui.Field<Button>(form, "BT_UTIL_RMT_SEND_LINE").PerformClick();
                    Assert.Contains("READ:RF:FREQ?\n868.1", spy.Text);

                    // Screen capture into the open DUT's folder, named without asking.
                    PrjData.PrjName = "PRJ7"; PrjData.DutName = "DUT7"; PrjData.DutPath = dut;
                    Ui.Field<CheckBox>(form, "CB_WITHOUT_NAME").Checked = true;
                    Ui.Field<ToolStripMenuItem>(form, "screenCaptureToolStripMenuItem").PerformClick();
                    Ui.Field<Button>(form, "BT_SCR_CAPT").PerformClick();
                    Assert.Equal(800, Ui.Field<PictureBox>(form, "PB_CAPT").Image.Width);
                    Assert.Single(Directory.GetFiles(dut, "*.bmp"));
                    Assert.Single(Ui.Field<ListBox>(form, "LST_CAPT_BMP").Items);

                    // Console RUN plays the script on its own thread to its end: a SLEEP whose value
                    // is not a number gives no wait, and the line after it goes out.
                    Ui.Field<ToolStripMenuItem>(form, "dorriBex5020xControlToolStripMenuItem").PerformClick();
                    script.Text = "SLEEP x\nCONF:RF:FREQ 869.5\n";
                    Button run = Ui.Field<Button>(form, "BT_UTIL_RMT_SEND_CMDS");
                    string idle = run.Text;
                    run.PerformClick();
                    Stopwatch wait = Stopwatch.StartNew();
                    while (wait.ElapsedMilliseconds < 5000 && run.Text != idle) Application.DoEvents();
                    Assert.Equal(idle, run.Text);

                    // Read Cmds saves the commands the tester has gathered, one a line, into the DUT's
                    // folder; after Clear Cmds there are none (its message box, closed here).
                    Ui.Field<ToolStripMenuItem>(form, "readCmdsToolStripMenuItem").PerformClick();
                    string[] saved = File.ReadAllLines(Assert.Single(Directory.GetFiles(dut, "*_RmtCmds_*.txt")));
                    Assert.Contains("CONF:RF:FREQ 868.1", saved);
                    Assert.Contains("READ:RF:FREQ?", saved);
                    Assert.Contains("CONF:RF:FREQ 869.5", saved);
                    Assert.DoesNotContain("", saved);
                    Ui.Field<ToolStripMenuItem>(form, "clearCmdsToolStripMenuItem").PerformClick();
                    Assert.Contains("EXEC:INFO:REMOTE_CLEAR\nACK", spy.Text);
                    Assert.Equal(1, TesterConnectionTests.DialogsClosed(form, () => Ui.Field<ToolStripMenuItem>(form, "readCmdsToolStripMenuItem").PerformClick()));
                }, show: true);
            }
            PrjData.PrjName = prj[0]; PrjData.DutName = prj[1]; PrjData.DutPath = prj[2];
            Directory.Delete(dut, true);
        }
    }
}
