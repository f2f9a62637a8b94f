/* Tests of the tester remote control (dorribexRmt) against the tester stand-in (stubs/tester). */
using System;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class TesterRmtTests
    {
        [Fact]
        public void Conf_value_reads_back_through_rmt_and_shows_in_spy()
        {
            // The spy box is a WinForms control, so the body runs on an STA thread; an assertion
            // that fails there is rethrown on the test thread.
            Ui.Sta(() =>
            {
                using (TesterStandIn tester = new TesterStandIn(0))
                using (RichTextBox spy = new RichTextBox())
                {
                    dorribexRmt rmt = new dorribexRmt(spy, new SerialPort());
                    Assert.True(rmt.init_socket(0, "127.0.0.1", tester.Port.ToString(), true, 2000));

                    Assert.Equal("ACK", rmt.query_remote_cmd(rmt.lora_conf_rf_freq + " 868.1"));
                    Assert.Equal("868.1", rmt.query_remote_cmd("READ:RF:FREQ?"));
                    // Each sent command is also written to the spy box.
                    Assert.Contains("CONF:RF:FREQ 868.1", spy.Text);
                }
            });
        }

        [Fact]
        public void Silent_tester_gives_empty_identity()
        {
            // Callers treat an empty identity reply as a lost connection.
            using (UdpClient silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                dorribexRmt rmt = new dorribexRmt(null, new SerialPort());
                // The UdpClient binds a free loopback port and never answers.
                rmt.init_socket(0, "127.0.0.1", ((IPEndPoint)silent.Client.LocalEndPoint).Port.ToString(), true, 300);
                // With no reply, the identity query returns an empty string.
                Assert.Equal("", rmt.query_idn(rmt.lora_read_idn));
            }
        }
    }
}
