/*
 * Job 6, remote control by another PC, through the main window: the remote port opened from the
 * Config Remote Port panel on a pty pair standing for the other PC's serial line (the DUT
 * stand-in's; the test host runs with LD_PRELOAD=<built stubs/ptyshim/shim.so>), and the list of
 * remote commands shown from Show Cmd List and closed again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using Stubs.Dut;
using Xunit;

namespace PritaVel.Tests
{
    public class Job6RemotePcTests
    {
        [Fact]
        public void Remote_port_opens_from_its_panel_and_the_command_list_shows()
        {
            if (!DutStandIn.SocatAvailable()) return;
            Ui.OnForm(form =>
            {
                using (DutStandIn otherPc = new DutStandIn(Path.Combine(Environment.CurrentDirectory, "COM8")))
                {
                    Ui.Field<ToolStripMenuItem>(form, "configRemotePortToolStripMenuItem").PerformClick();
                    Assert.True(Ui.Field<Panel>(form, "PN_REMOTE_PORT_CFG").Visible);
                    // RESCAN finds the pty, linked as COM8 in the working directory.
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
                    Ui.Field<SerialPort>(form, "Serial_listener").Close();
                }
            }, show: true);
        }
    }
}
