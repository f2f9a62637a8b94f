/*
 * Tests of scripter against the DUT stand-in (stubs/dut): a socat pty pair with an AT-style
 * responder; Form1's own DUT control is tested in DutControlTests. The port is opened by its
 * pty path, so the test host must run with LD_PRELOAD set to the built stubs/ptyshim/shim.so.
 * Without socat the tests return at once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Stubs.Dut;
using Xunit;

namespace PritaVel.Tests
{
    public class ScripterTests
    {
        private static bool NoSocat()
        {
            if (DutStandIn.SocatAvailable()) return false;
            Console.WriteLine("ScripterTests skipped: socat is not installed");
            return true;
        }

        // The controls Form1 hands to a scripter, and the command grid as Form1.load_dut_ctrl_file
        // fills it from a DUT command file that maps set_class_c to "AT+CLASS=C;AT+CLASS?;".
        private class DutControls
        {
            public RichTextBox Cmds = new RichTextBox(), Rsp = new RichTextBox(), Lines = new RichTextBox(), Log = new RichTextBox();
            public TextBox Fname = new TextBox(), CmdLine = new TextBox();
            public DataGridView Grid = new DataGridView { AllowUserToAddRows = false };
            public NumericUpDown Num = new NumericUpDown { Minimum = 1, Value = 1 };

            public DutControls()
            {
                Grid.Columns.Add("REF", "REF");
                Grid.Columns.Add("CMD", "CMD");
                Grid.Columns.Add("COMMENT", "COMMENT");
                Grid.Rows.Add("set_class_c", "AT+CLASS=C;AT+CLASS?;", "");
            }

            public scripter Dut(SerialPort port)
            {
                return new scripter(Cmds, Rsp, Lines, Log, Fname, CmdLine, Grid, Num, port,
                    new ComboBox(), new ComboBox(), new Button(), 0);
            }
        }

        private static void OpenPty(SerialPort port)
        {
            try
            {
                port.Open();
            }
            catch (IOException e)
            {
                throw new IOException("Mono opens a pty only with LD_PRELOAD=<built stubs/ptyshim/shim.so>", e);
            }
        }

        private static string PtyPath()
        {
            return "/tmp/ttyDUT_test" + Process.GetCurrentProcess().Id;
        }

        [Fact]
        public void Tester_script_D_line_goes_to_the_dut_port_only_when_mapped()
        {
            if (NoSocat()) return;
            Ui.Sta(() =>
            {
                using (DutStandIn dut = new DutStandIn(PtyPath()))
                using (SerialPort port = new SerialPort(dut.PortPath, 115200))
                {
                    DutControls ui = new DutControls();
                    scripter dutCmdr = ui.Dut(port);
                    DutControls rwcUi = new DutControls();
                    scripter rwcCmdr = new scripter(new dorribexRmt(rwcUi.Log, new SerialPort()),
                        rwcUi.Cmds, rwcUi.Rsp, rwcUi.Lines, rwcUi.Log, rwcUi.Fname, rwcUi.CmdLine, rwcUi.Grid,
                        rwcUi.Num, new SerialPort(), new ComboBox(), new ComboBox(), new Button(), 0);
                    OpenPty(port);

                    rwcCmdr.send_rwc_rmt_cmd("D<AT+BAND?");
                    rwcCmdr.send_rwc_rmt_cmd("D<AT+CLASS?");

                    // dutCmdr keeps its line ending (type n).
                    Assert.Equal("AT+CLASS?\n", dut.Received);
                    Assert.Contains("+CLASS: 0\r\nOK", rwcUi.Log.Text);
                }
            });
        }
    }
}
