/* Tests of the gateway result memories and result files of Form1 (the gateway test job). */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using myini;
using Xunit;

namespace PritaVel.Tests
{
    public class Form1GwResultTests
    {
        private static string TempIni()
        {
            return Path.Combine(Path.GetTempPath(), "pv_gw_" + Path.GetRandomFileName() + ".ini");
        }

        [Fact]
        public void Tx_power_table_saved_by_the_sweep_is_read_back_into_memory_and_text()
        {
            Ui.OnForm(form =>
            {
                perfCtrl perf = Ui.Field<perfCtrl>(form, "perf");
                appCtrl rwc = Ui.Field<appCtrl>(form, "rwc");
                string path = TempIni();
                // The sweep's own save: one item (frequency 0, data rate 1) with two points.
                double[,,,] result = new double[perf.GW_AUTO_NUM_FREQ, perf.GW_AUTO_NUM_SF, 100, 5];
                double[] point0 = { 1, 13, 12.5, 12.0, 13.0 }, point1 = { 1, 14, 13.5, 13.0, 14.0 };
                for (int v = 0; v < 5; v++) { result[0, 1, 0, v] = point0[v]; result[0, 1, 1, v] = point1[v]; }
                INI w = new INI();
                w.INIFile(path);
                Ui.Call(form, "save_gw_txpow_result_sfdata_tofile", w, 4.0, 13.0, 1.0, 14.0, 2, 20, new double[] { 868.1, 868.3, 868.5, 867.1 }, 0, 1, result);
                w.IniWriteValue("TESTED_FLAG", "0_1_TESTED", 1);
                w.IniWriteValue("TESTED_COND", "0_1_PNUM", 2);

                rwc.gRead_gw_auto_data_flag = 1;
                perf.read_gwt_nrt_txtbl_data_done = 0;
                RichTextBox tmp = Ui.Field<RichTextBox>(form, "RTB_TMP");
                INI r = new INI();
                r.INIFile(path);
                int tested = (int)Ui.Call(form, "read_gw_txpow_data_only", r, tmp, false);

                Assert.Equal(2, tested);
                Assert.Equal(13.5, perf.GW_TXTBL_TESTED_VAL[0, 1, 1, 2], 3);
                Assert.Contains("14.0\t13.5\t13.0\t14.0", tmp.Text);
                File.Delete(path);
            });
        }

        [Fact]
        public void Clearing_a_line_leaves_the_others_and_ignores_an_index_past_the_last_data_rate()
        {
            Ui.OnForm(form =>
            {
                perfCtrl perf = Ui.Field<perfCtrl>(form, "perf");
                perf.GW_SENS_TESTING_VAL[0, 0, 3, 0] = 1;
                perf.GW_SENS_TESTING_VAL[0, 1, 3, 0] = 1;
                perf.GW_SENS_TESTING_VAL[1, 0, 3, 0] = 1;

                Ui.Call(form, "init_gw_auto_sens_testing_mem_line", 0, 1);
                // A stop seen between frequencies passes the data-rate index the finished loop
                // left, one past the last.
                Ui.Call(form, "init_gw_auto_sens_testing_mem_line", 0, perf.GW_AUTO_NUM_SF);

                Assert.Equal(0, perf.GW_SENS_TESTING_VAL[0, 1, 3, 0]);
                Assert.Equal(1, perf.GW_SENS_TESTING_VAL[0, 0, 3, 0]);
                Assert.Equal(1, perf.GW_SENS_TESTING_VAL[1, 0, 3, 0]);
            });
        }

        [Fact]
        public void Item_test_time_sums_only_the_items_flagged_tested()
        {
            Ui.OnForm(form =>
            {
                string path = TempIni();
                INI w = new INI();
                w.INIFile(path);
                Ui.Call(form, "set_gwnr_item_test_time", w, 0, 0, 30, 1);
                Ui.Call(form, "set_gwnr_item_test_time", w, 1, 2, 15, 1);
                Ui.Call(form, "set_gwnr_item_test_time", w, 2, 3, 100, 0);

                INI r = new INI();
                r.INIFile(path);
                Assert.Equal(45, (int)Ui.Call(form, "get_gwnr_item_test_time", r));
                File.Delete(path);
            });
        }

        [Fact]
        public void Tx_power_summary_lists_a_frequency_whose_rates_alone_are_flagged()
        {
            Ui.OnForm(form =>
            {
                RichTextBox rtb = new RichTextBox();
                int[,,] sf_tested = new int[2, 4, 9];
                sf_tested[1, 2, 0] = 1;
                // The TX power header reader passes freq_tested all 0.
                Ui.Call(form, "display_sum_sf_tested_str_txtable", new int[4], new double[] { 868.1, 868.3, 868.5, 867.1 }, sf_tested, rtb);

                Assert.Contains("868.5000 Mhz", rtb.Text);
                Assert.Contains("SF7BW500", rtb.Text);
                Assert.DoesNotContain("868.1000", rtb.Text);
            });
        }
    }
}
