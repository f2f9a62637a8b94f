/*
 * Remote control by another PC, through the main window: the remote port found by RESCAN
 * and opened from the Config Remote Port panel on a pty (COM8) standing for the other PC's serial
 * line (socat carries the test's lines to it and the program's replies back; the test host runs
 * with LD_PRELOAD=<built stubs/ptyshim/shim.so>), the list of remote commands shown from Show Cmd
 * List and closed again, and lines of the other PC carried out and answered: a listed command that
 * connects the tester stand-in, one the tester answers, and a wrong one; a NEW_DUT naming a DUT of
 * the open project that is not the open one keeps that DUT's profile, and one naming the open DUT
 * is refused on the remote port without a dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stubs.Dut;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class RemotePcTests
    {
        // The other PC writes a line; the program's answer, or "" when none comes within 5 s.
        private static string Say(Process otherPc, string line)
        {
            otherPc.StandardInput.Write(line + "\n");
            otherPc.StandardInput.Flush();
            Task<string> reply = otherPc.StandardOutput.ReadLineAsync();
            Stopwatch wait = Stopwatch.StartNew();
            while (!reply.IsCompleted && wait.ElapsedMilliseconds < 5000) Application.DoEvents();
            return reply.IsCompleted ? reply.Result : "";
        }

        [Fact]
        public void Remote_port_opens_from_its_panel_and_the_command_list_shows()
        {
            if (!DutStandIn.SocatAvailable()) return;
            string dir = Path.Combine(Path.GetTempPath(), "remotepc_" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(dir);
            string[] prj = { PrjData.PrjName, PrjData.PrjPath, PrjData.DutName, PrjData.DutPath, PrjData.DutIniName };
            using (new TesterStandIn(5001, TesterConnectionTests.Tester))
            Ui.OnForm(form =>
            {
                // RESCAN finds the pty, linked as COM8 in the working directory.
                string link = Path.Combine(Environment.CurrentDirectory, "COM8");
                ProcessStartInfo psi = new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + link + " STDIO");
                psi.UseShellExecute = false;
                psi.RedirectStandardInput = true;
                psi.RedirectStandardOutput = true;
                using (Process otherPc = Process.Start(psi))
                {
                    for (int i = 0; i < 100 && !File.Exists(link); i++) Thread.Sleep(50);
                    Ui.Field<ToolStripMenuItem>(form, "configRemotePortToolStripMenuItem").PerformClick();
                    Assert.True(Ui.Field<Panel>(form, "PN_REMOTE_PORT_CFG").Visible);
                    Ui.Field<Button>(form, "BT_RESCAN_REMOTE_RS232").PerformClick();
                    Ui.Field<ComboBox>(form, "CB_REMOTE_RS232_COMP").SelectedItem = "COM8";
                    Ui.Field<Button>(form, "BT_CON_REMOTE_RS232").PerformClick();
                    Assert.True(Ui.Field<SerialPort>(form, "Serial_listener").IsOpen);
                    Assert.Equal("Remote(ON:COM8)", Ui.Field<Label>(form, "LB_REMOTE_STAT").Text);

                    Ui.Field<ToolStripMenuItem>(form, "showCmdListToolStripMenuItem").PerformClick();
                    Panel list = Ui.Field<Panel>(form, "PN_PC_REMOTE_CMD_LIST");
                    Assert.True(list.Visible);
                    string first = Ui.Field<appCtrl>(form, "rwc").RWC5020_RMT_CMD_FOR_PC[0, 0];
                    Assert.StartsWith(first + "\n", Ui.Field<RichTextBox>(form, "RTB_RMT_CMD_LIST").Text);
                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(Ui.Field<Panel>(form, "PN_CLOSE_RMT_CMD_LIST"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    Assert.False(list.Visible);

                    Assert.Equal("DORRIBEX502x is connected(IP=" + TesterConnectionTests.Tester + ")",
                        Say(otherPc, "CONNECT " + TesterConnectionTests.Tester));
                    Assert.Equal("CONNECTED", Ui.Field<Button>(form, "BT_CON_STATUS_TXT").Text);
                    Assert.Contains("RWC5020B", Say(otherPc, "*IDN?"));
                    Assert.Equal("CONF:FRQ 868.3 is incorrect", Say(otherPc, "CONF:FRQ 868.3"));

                    // D6A exists beside the open D6B: the other PC's NEW_DUT D6A leaves its profile.
                    ProjectTests.Click(form, Ui.Field<ToolStripMenuItem>(form, "newProjectToolStripMenuItem1"), path: Path.Combine(dir, "P6.prj"));
                    foreach (string dut in new[] { "D6A", "D6B" })
                    {
                        ProjectTests.Click(form, Ui.Field<ToolStripMenuItem>(form, "newDUTToolStripMenuItem1"));
                        Ui.Field<TextBox>(form, "TB_NEW_DUT_NAME").Text = dut;
                        ProjectTests.Click(form, null, Ui.Field<Button>(form, "BT_CREAT_DUT"));
                    }
                    string d6a = Path.Combine(dir, "P6", "D6A.ini");
                    File.AppendAllText(d6a, "KEPT=1\n");
                    Assert.Equal("D6A is already existed. Name a different one", Say(otherPc, "NEW_DUT D6A"));
                    Assert.Contains("KEPT=1", File.ReadAllLines(d6a));
                    // NEW_DUT naming the open D6B is refused on the remote port, with no dialog.
                    string reply = null;
                    Assert.Equal(0, TesterConnectionTests.DialogsClosed(form, () => reply = Say(otherPc, "NEW_DUT D6B")));
                    Assert.Equal("Cannot create a new DUT named same to the opened DUT", reply);
                    Ui.Field<SerialPort>(form, "Serial_listener").Close();
                    // socat ends at the end of its input and removes its link
                    otherPc.StandardInput.Close();
                    otherPc.WaitForExit(2000);
                }
            }, show: true);
            PrjData.PrjName = prj[0]; PrjData.PrjPath = prj[1]; PrjData.DutName = prj[2]; PrjData.DutPath = prj[3]; PrjData.DutIniName = prj[4];
            Directory.Delete(dir, true);
        }
    }
}
