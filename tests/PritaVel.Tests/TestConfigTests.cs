/* Test configuration: the parameters the Test Config window holds reach the tester when a
   test starts (sync_param_btw_pc_2_dorribex5020), read back from the tester stand-in; the RX2
   data rate chosen in it comes back when the project is opened again. */
using System;
using System.IO;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class TestConfigTests
    {
        [Fact]
        public void Parameters_of_the_config_window_are_sent_to_the_tester_at_test_start()
        {
            using (new TesterStandIn(5001, TesterConnectionTests.Tester))
            {
                Ui.OnForm(form =>
                {
                    TesterConnectionTests.ConnectOverLan(form);
                    // The config window's click handler is invoked by name through Ui.Call, with a
                    // null sender and empty event args, instead of clicking the menu item.
                    Ui.Call(form, "testConfigToolStripMenuItem_Click", null, EventArgs.Empty);
                    NumericUpDown pow = Ui.Field<NumericUpDown>(form, "NUM_RF_TX_POW");
                    NumericUpDown loss = Ui.Field<NumericUpDown>(form, "NUM_RF_PATHLOSS");
                    // Half-step decimals are set on purpose; the asserts below compare the
                    // tester's answer with Value.ToString(), so the read-back must match that text
                    // exactly, e.g. -57.5 and 3.5.
                    pow.Value = -57.5m;
                    loss.Value = 3.5m;
                    Ui.Call(form, "BT_SYNC_TO_RWC5020A_Click", null, EventArgs.Empty);

                    Ui.Call(form, "sync_param_btw_pc_2_dorribex5020");

                    dorribexRmt rmt = Ui.Field<dorribexRmt>(form, "rmt");
                    Assert.Equal(pow.Value.ToString(), rmt.query_remote_cmd("READ:RF:TX_POW?"));
                    Assert.Equal(loss.Value.ToString(), rmt.query_remote_cmd("READ:RF:PATH_LOSS?"));
                    Assert.Equal(Ui.Field<Label>(form, "LB_CFG_REGION").Text, rmt.query_remote_cmd("READ:PROTOCOL:REGION?"));
                    // The reported protocol version is the combo's text with LoRaWAN put in front,
                    // e.g. a combo text 1.0.2 must come back as LoRaWAN1.0.2.
                    Assert.Equal("LoRaWAN" + Ui.Field<ComboBox>(form, "CB_LORAWAN_VER").Text, rmt.query_remote_cmd("READ:PROTOCOL:PROTOCOL_VER?"));
                }, show: true);
            }
        }

        // Opening the project again puts the combo back to its first item; the config window reads
        // the saved choice back (open_ini_prot_params).
        [Fact]
        public void Rx2_data_rate_saved_from_the_config_window_comes_back_when_the_project_is_reopened()
        {
            // A GUID-named temp folder keeps each run's project apart; the finally deletes the
            // whole folder, including whatever the program writes beside the .prj.
            string prj = Path.Combine(Path.GetTempPath(), "testconfig_" + Guid.NewGuid().ToString("N"), "P5.prj");
            Directory.CreateDirectory(Path.GetDirectoryName(prj));
            try
            {
                using (new TesterStandIn(5001, TesterConnectionTests.Tester))
                {
                    Ui.OnForm(form =>
                    {
                        TesterConnectionTests.ConnectOverLan(form);
                        ProjectTests.Click(form, Ui.Field<ToolStripMenuItem>(form, "newProjectToolStripMenuItem1"), path: prj);
                        ProjectTests.Click(form, Ui.Field<ToolStripMenuItem>(form, "newDUTToolStripMenuItem1"));
                        Ui.Field<TextBox>(form, "TB_NEW_DUT_NAME").Text = "DUT1";
                        ProjectTests.Click(form, null, Ui.Field<Button>(form, "BT_CREAT_DUT"));
                        Ui.Call(form, "testConfigToolStripMenuItem_Click", null, EventArgs.Empty);
                        ComboBox rx2 = Ui.Field<ComboBox>(form, "CB_CFG_RX2_DR");
                        // Index 1 rather than 0, since reopening resets the combo to its first
                        // item; only a nonzero choice proves the saved value was read back.
                        rx2.SelectedIndex = 1;
                        Ui.Call(form, "BT_SYNC_TO_RWC5020A_Click", null, EventArgs.Empty);
                        ProjectTests.Click(form, Ui.Field<ToolStripMenuItem>(form, "openProjectToolStripMenuItem1"), path: prj);
                        // The config window is opened again after the reopen, because that is
                        // where the saved choice is read back into the combo.
                        Ui.Call(form, "testConfigToolStripMenuItem_Click", null, EventArgs.Empty);
                        Assert.Equal(1, rx2.SelectedIndex);
                    }, show: true);
                }
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(prj), true);
            }
        }
    }
}
