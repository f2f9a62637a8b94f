/* Performance tests PER and LBT (PERFORMANCE main button), against the tester stand-in:
   both go as far as the PERFORMANCE option, which the stand-in reports OFF, lets them. */
using System;
using System.Linq;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class PerformanceTests
    {
        [Fact]
        public void Per_and_lbt_tabs_work_up_to_the_start_buttons_the_performance_option_locks()
        {
            using (TesterStandIn tester = new TesterStandIn(5001, TesterConnectionTests.Tester))
            {
                Ui.OnForm(form =>
                {
                    TesterConnectionTests.ConnectOverLan(form);
                    Assert.Contains("PERFORMANCE:OFF", Ui.Field<ToolStripMenuItem>(form, "LicensetoolStripMenuItem").DropDownItems
                        .Cast<ToolStripItem>().Select(i => i.Text));

                    // PER: a ticked item is counted, an untested item's notice shows in the result
                    // box, START TEST is locked and a click on it starts nothing.
                    Ui.Field<Button>(form, "BT_SEL_PERF_TAB").PerformClick();
                    Ui.Field<Button>(form, "BT_PERF_PER_TAB").PerformClick();
                    Assert.Same(Ui.Field<TabPage>(form, "TAB_PERF_PER"), Ui.Field<TabControl>(form, "TAB_PERF_SUB").SelectedTab);
                    Ui.Field<CheckBox>(form, "CK_PERF_RX1_DR0").Checked = true;
                    Assert.Equal("Selected : 1", Ui.Field<Label>(form, "LB_PERF_TESTING_CNT").Text);
                    RichTextBox result = Ui.Field<RichTextBox>(form, "richTextBox1");
                    Ui.Call(form, "show_per_not_tested_item_notice", Ui.Field<perfCtrl>(form, "perf").IDX_STT_OF_POW, result, 0);
                    result.ScrollToCaret();
                    Assert.Contains(" : Not Tested", result.Text);
                    Button per = Ui.Field<Button>(form, "BT_RUN_PERF_TEST");
                    Assert.False(per.Enabled);
                    Assert.Equal(0, TesterConnectionTests.DialogsClosed(form, () => per.PerformClick()));
                    Assert.Equal("START TEST", per.Text);

                    // LBT: the generator check asks the tester and shows its answer; START TEST is
                    // locked likewise.
                    Ui.Field<Button>(form, "BT_PERF_LBT_TAB").PerformClick();
                    Assert.Same(Ui.Field<TabPage>(form, "TAB_PERF_LBT_TEST"), Ui.Field<TabControl>(form, "TAB_PERF_SUB").SelectedTab);
                    tester.Answer("CONF:RWC2020:CONNECTED YES");
                    Ui.Field<Button>(form, "BT_LBT_INDI").PerformClick();
                    Assert.Equal("RWC2020A : CONNECTED", Ui.Field<Label>(form, "LB_DORRIBEX2010A_STAT").Text);
                    Button lbt = Ui.Field<Button>(form, "BT_RUN_LBT");
                    Assert.False(lbt.Enabled);
                    Assert.Equal(0, TesterConnectionTests.DialogsClosed(form, () => lbt.PerformClick()));
                    Assert.Equal("START TEST", lbt.Text);
                }, show: true);
            }
        }
    }
}
