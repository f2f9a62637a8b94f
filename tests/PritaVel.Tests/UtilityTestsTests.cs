/* Utility tests (main button UTILITY): the MFG and NST sub-tabs send their changed
   parameters to the tester stand-in with the sync button, and the MFG, NST, FUOTA certification
   and FUOTA-with-tester runs each stop at the band licence lock (the stand-in licenses no option). */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class UtilityTestsTests
    {
        [Fact]
        public void Nst_parameters_reach_the_tester_and_every_utility_run_stops_at_the_band_lock()
        {
            string[] prj = { PrjData.PrjName, PrjData.DutName };
            using (new TesterStandIn(5001, TesterConnectionTests.Tester))
            {
                Ui.OnForm(form =>
                {
                    TesterConnectionTests.ConnectOverLan(form);
                    // An open project and DUT (listed while the program's opening flag holds
                    // off loading its settings).
                    PrjData.PrjName = "PRJ13"; PrjData.DutName = "DUT13";
                    appCtrl rwc = Ui.Field<appCtrl>(form, "rwc");
                    ComboBox duts = Ui.Field<ComboBox>(form, "CB_DUT_LIST");
                    rwc.gOpeningDutDataflag = 1;
                    duts.Items.Add("DUT13");
                    duts.SelectedIndex = 0;
                    rwc.gOpeningDutDataflag = 0;
                    RichTextBox spy = Ui.Field<RichTextBox>(form, "RTB_SPY");
                    Button Bt(string name) => Ui.Field<Button>(form, name);

                    // MFG, then SG: a changed box marks the sync button, which sends the mode and
                    // the panel's values.
                    Bt("BT_SEL_UTIL_TAB").PerformClick();
                    Bt("BT_UTIL_MFG").PerformClick();
                    Ui.Field<NumericUpDown>(form, "NUM_MFG_PACKETS_NUM").Value = 20;
                    Bt("BT_SYNC_NST").PerformClick();
                    Assert.Contains("CONF:TESTER_MODE NST_MFG\nACK", spy.Text);
                    Assert.Contains("CONF:RF:FREQ 900.000\nACK", spy.Text);
                    Assert.Contains("CONF:NST:MFG:REPEAT_NUM 20\nACK", spy.Text);
                    Assert.Contains("CONF:NST:MFG:PACKET_INTERVAL 0.05\nACK", spy.Text);
                    Bt("BT_UTIL_NST_SG").PerformClick();
                    Ui.Field<NumericUpDown>(form, "NUM_MFG_PL_SIZE").Value = 8;
                    Bt("BT_SYNC_NST").PerformClick();
                    Assert.Contains("CONF:TESTER_MODE NST_TX\nACK", spy.Text);
                    Assert.Contains("CONF:NST:TX:PAYLOAD_SIZE 8\nACK", spy.Text);

                    // Each run: 900 MHz (the MFG/NST frequency, the EU_868 region) is not licensed.
                    int sent = spy.Text.Length;
                    List<string> shown = HelpTests.Messages(form, () =>
                    {
                        Bt("BT_UTIL_MFG").PerformClick();
                        Bt("BT_RUN_UTIL_MFG").PerformClick();
                        Bt("BT_UTIL_NST_SA").PerformClick();
                        Bt("BT_RUN_UTIL_NST").PerformClick();
                        Bt("BT_UTIL_FUOTA_CERT").PerformClick();
                        Bt("BT_RUN_FUOTA_CERTI_TEST").PerformClick();
                        Bt("BT_UTIL_FUOTA_DORRIBEX").PerformClick();
                        Bt("BT_RUN_FUOTA_DORRIBEX_TEST").PerformClick();
                    });
                    Assert.Equal(new[] { "No BAND Option license(900 MHz)" }, new HashSet<string>(shown));
                    Assert.Equal(4, shown.Count);
                    Assert.DoesNotContain("RUN", spy.Text.Substring(sent));
                    Assert.Contains("START", Bt("BT_RUN_FUOTA_DORRIBEX_TEST").Text);
                }, show: true);
            }
            PrjData.PrjName = prj[0]; PrjData.DutName = prj[1];
        }
    }
}
