/*
 * DUT control, through the main window: the DUT port opened from its panel on the DUT
 * stand-in's pty (the test host runs with LD_PRELOAD=<built stubs/ptyshim/shim.so>), the user's
 * DUT command file and a DUT script loaded from their file dialogs, the script checked against the
 * command map, a line sent to the DUT and its reply shown in the popped DUT monitor window, and a
 * script RUN to its end (past a SLEEP whose value is not a number) with its replies in the response
 * box and the monitor, after which a tester console RUN ends with the page buttons enabled again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Stubs.Dut;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class DutControlTests
    {
        [Fact]
        public void Dut_command_file_and_script_load_and_a_script_line_is_answered_in_the_dut_monitor()
        {
            if (!DutStandIn.SocatAvailable()) return;
            string map = Path.GetTempFileName(), script = Path.GetTempFileName();
            string[] prj = { PrjData.PrjName, PrjData.DutName };
            File.WriteAllText(map, "[CONFIG]\r\nVENDOR=ACME\r\nEOL=rn\r\n[CMDS]\r\nset_class_c=AT+CLASS=C;  //class C\r\nset_dr0=AT+DR=0;\r\n");
            File.WriteAllText(script, "AT+CLASS=C\r\nAT+BAND?\r\n");
            try
            {
                Ui.OnForm(form =>
                {
                    using (DutStandIn dut = new DutStandIn(Path.Combine(Environment.CurrentDirectory, "COM7")))
                    {
                        // Each file dialog is accepted as soon as it shows, with the name offered.
                        Timer accept = new Timer { Interval = 300 };
                        accept.Tick += (s, e) =>
                        {
                            Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.AcceptButton != null);
                            if (dlg != null) dlg.AcceptButton.PerformClick();
                        };
                        accept.Start();

                        Ui.Call(form, "dUTControlToolStripMenuItem1_Click", null, EventArgs.Empty);
                        // RESCAN finds the stand-in's pty, linked as COM7 in the working directory.
                        Ui.Field<Button>(form, "BT_DUT_PORT_OPEN").PerformClick();
                        Ui.Field<Button>(form, "BT_RESCAN_RS232").PerformClick();
                        Ui.Field<ComboBox>(form, "CB_DUT_RS232_COMP").SelectedItem = "COM7";
                        Ui.Field<Button>(form, "BT_CON_DUT_RS232").PerformClick();
                        Assert.True(Ui.Field<SerialPort>(form, "serialPort_dut").IsOpen);

                        Ui.Field<TextBox>(form, "TB_UTIL_RMT_FNAME").Text = map;
                        Ui.Call(form, "loadUserCmdsToolStripMenuItem_Click", null, EventArgs.Empty);
                        Ui.Field<TextBox>(form, "TB_DUT_CTRL_FNAME").Text = script;
                        Ui.Call(form, "BT_DUT_CTRL_FILE_OPEN_Click", null, EventArgs.Empty);
                        accept.Stop();
                        Assert.Equal("ACME", Ui.Field<Label>(form, "LB_DUT_VENDOR").Text);

                        // The unmapped line is reported; line 1 is the one the selector offers.
                        Ui.Call(form, "BT_UTIL_VERIFY_DUT_CMD_Click", null, EventArgs.Empty);
                        RichTextBox rsp = Ui.Field<RichTextBox>(form, "RTB_DUT_CMD_RSP");
                        Assert.Equal("Err #:2 \n", rsp.Text);

                        Ui.Field<ToolStripMenuItem>(form, "popDUTMonitorToolStripMenuItem").PerformClick();
                        Ui.Call(form, "BT_SEND_DUT_CTRL_CMD_Click", null, EventArgs.Empty);
                        Assert.Equal("AT+CLASS=C\r\n", dut.Received);
                        Assert.Contains("AT+CLASS=C\nOK\r\n", rsp.Text);

                        Form_dut_ctrl monitor = Application.OpenForms.OfType<Form_dut_ctrl>().Single();
                        Stopwatch wait = Stopwatch.StartNew();
                        while (wait.ElapsedMilliseconds < 600) Application.DoEvents();
                        RichTextBox shown = (RichTextBox)monitor.Controls.Find("richTextBox1", true)[0];
                        Assert.Equal("AT+CLASS=C\nOK\r\n", shown.Text);

                        // RUN plays a checked script on its own thread to its end; the replies reach the
                        // response box (enough of them to scroll it) and the monitor, and the button
                        // reads RUN again. A loop repeats its body only, not the line before it. A SLEEP
                        // whose value is not a number passes the check and gives no wait.
                        File.WriteAllText(script, "AT+CLASS=C\r\nSLEEP 300\r\nSLEEP x\r\nSTART_FOR 4\r\nAT+DR=0\r\nAT+DR=0\r\nEND_FOR\r\n");
                        string dr = string.Concat(Enumerable.Repeat("AT+DR=0\nOK\r\n", 8));
                        accept.Start();
                        Ui.Call(form, "BT_DUT_CTRL_FILE_OPEN_Click", null, EventArgs.Empty);
                        accept.Stop();
                        PrjData.PrjName = "PRJ4"; PrjData.DutName = "DUT4";
                        Button run = Ui.Field<Button>(form, "BT_DUT_CTRL_RUN_SEND");
                        string idle = run.Text;
                        run.PerformClick();
                        wait.Restart();
                        while (wait.ElapsedMilliseconds < 20000 && (run.Text != idle || shown.Text.Length < 30 + dr.Length)) Application.DoEvents();
                        Assert.Equal(idle, run.Text);
                        Assert.Equal("AT+CLASS=C\r\nAT+CLASS=C\r\n" + string.Concat(Enumerable.Repeat("AT+DR=0\r\n", 8)), dut.Received);
                        Assert.EndsWith("AT+CLASS=C\nOK\r\n" + string.Concat(Enumerable.Range(1, 4).Select(n => "-->ITER:" + n + "\nAT+DR=0\nOK\r\nAT+DR=0\nOK\r\n")), rsp.Text);
                        // The monitor polls what the script hands it: a command may show before the
                        // reply to the one before it.
                        Assert.Equal(("AT+CLASS=C\nOK\r\nAT+CLASS=C\nOK\r\n" + dr).Split('\n').OrderBy(l => l), shown.Text.Split('\n').OrderBy(l => l));
                        monitor.Close();

                        // A tester console RUN after it ends with the page buttons enabled again by
                        // the stop monitor, which the DUT run's end left able to tick.
                        using (new TesterStandIn(5001, TesterConnectionTests.Tester))
                        {
                            TesterConnectionTests.ConnectOverLan(form);
                            Ui.Field<ToolStripMenuItem>(form, "dorriBex5020xControlToolStripMenuItem").PerformClick();
                            Ui.Field<RichTextBox>(form, "RTB_SEND_CMD").Text = "*IDN?\n*IDN?\n";
                            Button console = Ui.Field<Button>(form, "BT_UTIL_RMT_SEND_CMDS");
                            console.PerformClick();
                            Button[] pages = new[] { "BT_SEL_CERTI_TAB", "BT_SEL_PERF_TAB", "BT_SEL_LINK_LOG_TAB", "BT_SEL_UTIL_TAB" }.Select(n => Ui.Field<Button>(form, n)).ToArray();
                            wait.Restart();
                            while (wait.ElapsedMilliseconds < 5000 && (console.Text != idle || !pages.All(b => b.Enabled))) Application.DoEvents();
                            Assert.Equal(idle, console.Text);
                            Assert.All(pages, b => Assert.True(b.Enabled, b.Name));
                        }
                    }
                }, show: true);
            }
            finally
            {
                PrjData.PrjName = prj[0]; PrjData.DutName = prj[1];
                File.Delete(map);
                File.Delete(script);
            }
        }
    }
}
