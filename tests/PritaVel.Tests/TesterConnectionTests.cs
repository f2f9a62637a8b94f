/* Tester connection (menu Setup > CONNECT): the address set in the IP boxes, the IP scan,
   the connect button over LAN and over RS232, the identity and the options read from the tester
   stand-in, and the state shown. */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Stubs.Dut;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class TesterConnectionTests
    {
        internal const string Tester = "127.0.0.12";

        // Runs act while a timer closes every window other than the form (message boxes); returns
        // how many it closed.
        internal static int DialogsClosed(Form1 form, Action act)
        {
            int closed = 0;
            using (Timer closer = new Timer { Interval = 200 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f != form) { closed++; f.Close(); break; }
                };
                closer.Start();
                act();
            }
            return closed;
        }

        // Setup > CONNECT, LAN, the tester's address in the four IP boxes.
        private static void OpenLanSetup(Form1 form)
        {
            Ui.Call(form, "cONNECTRWC5020AToolStripMenuItem_Click", null, EventArgs.Empty);
            Ui.Field<RadioButton>(form, "CK_CTRL_DORRIBEX_VIA_LAN").Checked = true;
            string[] ip = Tester.Split('.');
            for (int i = 0; i < 4; i++)
                Ui.Field<NumericUpDown>(form, "NUM_IPA_" + (i + 1)).Value = int.Parse(ip[i]);
        }

        // ... and CONNECT: as a user connects.
        internal static void ConnectOverLan(Form1 form)
        {
            OpenLanSetup(form);
            Assert.Equal(0, DialogsClosed(form, () => Ui.Field<Button>(form, "BT_CON_STATUS_TXT").PerformClick()));
        }

        [Fact]
        public void Connect_over_lan_reads_identity_and_shows_the_queried_options_locked()
        {
            using (new TesterStandIn(5001, Tester))
            {
                Ui.OnForm(form =>
                {
                    ConnectOverLan(form);

                    Button con = Ui.Field<Button>(form, "BT_CON_STATUS_TXT");
                    Assert.Equal("CONNECTED", con.Text);
                    Assert.Equal(Color.Lavender, con.BackColor);
                    Assert.Equal(Tester + "-RWC5020B,VER:NA,SN:" + TesterStandIn.SERIAL, Ui.Field<Label>(form, "LB_SERIAL").Text);

                    // Licence menu: the serial, then one line per option; 0 and 1 are ON by the
                    // program's rule, every option the tester is asked answers OFF.
                    string[] lic = Ui.Field<ToolStripMenuItem>(form, "LicensetoolStripMenuItem").DropDownItems
                        .Cast<ToolStripItem>().Select(i => i.Text).ToArray();
                    Assert.Equal("Serial Number : RWC5020B00512", lic[0].TrimEnd());
                    Assert.Equal(new[] { "UTILITY:ON", "MAINTENANCE:ON" }, lic.Skip(1).Take(2));
                    Assert.Equal(15, lic.Skip(3).Count(t => t.EndsWith(":OFF")));
                    Assert.Equal(18, lic.Length);
                }, show: true);
            }
        }

        [Fact]
        public void Ip_scan_lists_the_tester_and_gives_the_connect_button_back()
        {
            using (new TesterStandIn(5001, Tester))
            {
                Ui.OnForm(form =>
                {
                    OpenLanSetup(form);
                    string host = Tester.Split('.')[3];
                    Ui.Field<NumericUpDown>(form, "NUM_SCAN_IP_START").Value = int.Parse(host);
                    Ui.Field<NumericUpDown>(form, "NUM_SCAN_IP_STOP").Value = int.Parse(host);

                    Ui.Field<Button>(form, "BT_SCAN_IP").PerformClick();
                    appCtrl rwc = Ui.Field<appCtrl>(form, "rwc");
                    while (rwc.gScannig_ip_thread_alive == 1) Application.DoEvents();
                    Application.DoEvents();

                    Assert.Contains(host + "\t" + TesterStandIn.IDENTITY, Ui.Field<RichTextBox>(form, "RTB_SPY").Text);
                    Assert.True(Ui.Field<Button>(form, "BT_CON_STATUS_TXT").Enabled);
                }, show: true);
            }
        }

        [Fact]
        public void Connect_over_rs232_through_the_port_the_scan_finds()
        {
            // The scan probes COM1..COM100, names Mono opens from the working directory: the
            // tester stand-in's serial side is a pty linked there as COM9.
            Assert.True(DutStandIn.SocatAvailable(), "socat is needed");
            using (new TesterStandIn(5001, Tester, Path.Combine(Environment.CurrentDirectory, "COM9")))
            {
                Ui.OnForm(form =>
                {
                    Ui.Call(form, "cONNECTRWC5020AToolStripMenuItem_Click", null, EventArgs.Empty);
                    Ui.Field<RadioButton>(form, "CK_CTRL_DORRIBEX_VIA_RS232").Checked = true;
                    Ui.Field<Button>(form, "BT_SCAN_DORRIBEX_COMP").PerformClick();
                    appCtrl rwc = Ui.Field<appCtrl>(form, "rwc");
                    // The scan clears its flag before it gives the connect button back.
                    Stopwatch wait = Stopwatch.StartNew();
                    while ((rwc.gScannig_comp_thread_alive == 1 || !Ui.Field<Button>(form, "BT_CON_STATUS_TXT").Enabled) && wait.ElapsedMilliseconds < 30000) Application.DoEvents();
                    ComboBox ports = Ui.Field<ComboBox>(form, "CB_DORRIBEX_COMP");
                    Assert.Equal(new object[] { "COM9" }, ports.Items.Cast<object>());
                    ports.SelectedIndex = 0;

                    Assert.Equal(0, DialogsClosed(form, () => Ui.Field<Button>(form, "BT_CON_STATUS_TXT").PerformClick()));

                    Assert.Equal("CONNECTED", Ui.Field<Button>(form, "BT_CON_STATUS_TXT").Text);
                    Assert.Equal("COM9-RWC5020B,VER:NA,SN:" + TesterStandIn.SERIAL, Ui.Field<Label>(form, "LB_SERIAL").Text);

                    // OPEN, showing CLOSE now, closes the port; pressed again it opens it, and the
                    // serial panel reads the tester's address over it.
                    Button open = Ui.Field<Button>(form, "BT_OPENN_DORRIBEX_COMP");
                    open.PerformClick();
                    Assert.Equal("CONNECT", Ui.Field<Button>(form, "BT_CON_STATUS_TXT").Text);
                    open.PerformClick();
                    Assert.Equal("CLOSE", open.Text);
                    Ui.Field<Button>(form, "BT_GET_DORRIBEX_STAT").PerformClick();
                    Assert.Equal(Tester, Ui.Field<Label>(form, "LB_DORRIBEX_CUR_IP").Text);
                    Ui.Field<SerialPort>(form, "serialPort_dorribex").Close();
                }, show: true);
            }
        }
    }
}
