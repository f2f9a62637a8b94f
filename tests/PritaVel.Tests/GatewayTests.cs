/* Gateway tests (menu PERFORMANCE > GW AUTO TEST) and the NRT mask editor: a project with a
   gateway DUT shows its stored power limits and packet count when its GW POWER item is picked in
   the PER tab, opens the gateway tab, a result item shows its graph page, the run stops at the
   performance licence lock, BIND listens for the gateway stand-in and counts its test packets at the
   frequency under test, and unticking the gateway control box stops the listener and
   shows the button stopped; with a PER/RSSI result in the DUT's folder, CREATE REPORT writes the
   NRT report with each graph caption over the images painted for it; a TX power result saved by the
   sweep is read back for its view; a mask edited in the editor is saved, reset, loaded back and read
   by the charts. */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using myini;
using nrtMaskHandler;
using Stubs.Gateway;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class GatewayTests
    {
        private const string Gateway = "127.0.0.13";

        // Project > New Project (its save dialog given prj) and New DUT of type GATEWAY, as the project test
        // makes them; each message box on the way is answered Yes.
        private static void NewGatewayDut(Form1 form, string prj)
        {
            ProjectTests.Click(form, Ui.Field<ToolStripMenuItem>(form, "newProjectToolStripMenuItem1"), path: prj);
            ProjectTests.Click(form, Ui.Field<ToolStripMenuItem>(form, "newDUTToolStripMenuItem1"));
            Ui.Field<TextBox>(form, "TB_NEW_DUT_NAME").Text = "GW1";
            Ui.Field<ComboBox>(form, "CB_NEW_DUT_TYPE").SelectedIndex = 1;
            ProjectTests.Click(form, null, Ui.Field<Button>(form, "BT_CREAT_DUT"));
        }

        [Fact]
        public void Gateway_dut_opens_the_gw_tab_shows_a_result_page_stops_at_the_performance_lock_and_counts_bound_packets()
        {
            string dir = Path.Combine(Path.GetTempPath(), "gateway_" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(dir);
            using (new TesterStandIn(5001, TesterConnectionTests.Tester))
            {
                try
                {
                    Ui.OnForm(form =>
                    {
                        TesterConnectionTests.ConnectOverLan(form);
                        NewGatewayDut(form, Path.Combine(dir, "GW.prj"));
                        Assert.Equal("GATEWAY", Ui.Field<Label>(form, "LB_CFG_DUT_TYPE").Text);

                        Ui.Field<TabControl>(form, "TAB_MAIN_MENU").SelectedTab = Ui.Field<TabPage>(form, "TAB_PERF");

                        // PER tab, the GW POWER item (after the 8 PER items): its editors show the stored
                        // gateway power limits and packet count, here other than the ones shown before.
                        Ui.Field<Button>(form, "BT_PERF_PER_TAB").PerformClick();
                        perfCtrl perf = Ui.Field<perfCtrl>(form, "perf");
                        perf.LORA_PERF_GW_TESTING_POW_CRI_MAX = 22;
                        perf.LORA_PERF_GW_TESTING_POW_CRI_MIN = 17;
                        perf.LORA_PERF_GW_TESTING_NUM_POW_PKT = 45;
                        Label gwPow = Ui.Field<Label>(form, "LB_PERF_TPOW_00");
                        Assert.Equal("GW POWER", gwPow.Text);
                        Ui.Call(form, "LB_PERF_TPOW_00_Click", gwPow, EventArgs.Empty);
                        Assert.Equal(new[] { 22m, 17m, 45m }, new[] { "NUM_PERF_POW_CRI_MAX_00", "NUM_PERF_POW_CRI_MIN_00", "NUM_PERF_TXPOW_PKT" }
                            .Select(n => Ui.Field<NumericUpDown>(form, n).Value).ToArray());

                        Ui.Field<Button>(form, "BT_PERF_GW_AUTO_TEST").PerformClick();
                        Assert.Same(Ui.Field<TabPage>(form, "TAB_PERF_GW_AUTO_TEST"), Ui.Field<TabControl>(form, "TAB_PERF_SUB").SelectedTab);

                        // The sensitivity item, reached by scrolling the page down, shows its result graph page and title.
                        Ui.Field<TabPage>(form, "TAB_PERF_GW_AUTO_TEST").AutoScrollPosition = new Point(0, 600);
                        Ui.Call(form, "LB_GW_AUTO_SENS_Click", null, EventArgs.Empty);
                        Assert.Equal("RESULT INFO : " + Ui.Field<Label>(form, "LB_GW_AUTO_SENS").Text, Ui.Field<GroupBox>(form, "GR_GW_AUTO_INFO").Text);
                        Assert.Same(Ui.Field<TabPage>(form, "tabP_NRT_SENS"), Ui.Field<TabControl>(form, "TAB_GW_NRT").SelectedTab);

                        // The 36 SF boxes lie inside their group box, the mask editor button is not covered.
                        GroupBox sfBox = Ui.Field<GroupBox>(form, "GRB_GWT_NRT_SF_BOX");
                        foreach (CheckBox ck in Ui.Field<perfCtrl>(form, "perf").CkGwtNrtFreqSf_TRx)
                        {
                            Rectangle r = ck.Bounds;
                            for (Control p = ck.Parent; p != sfBox; p = p.Parent) r.Offset(p.Location);
                            Assert.True(sfBox.ClientRectangle.Contains(r), ck.Name);
                        }
                        Button editor = Ui.Field<Button>(form, "BT_POP_GWT_JSON_EDITOR");
                        TabPage page = Ui.Field<TabPage>(form, "TAB_PERF_GW_AUTO_TEST");
                        // The page's own sizing stretched the testing log to the page bottom: the run buttons stand clear of it.
                        Rectangle log = Ui.Field<RichTextBox>(form, "RTB_GW_TESTING_LOG").Bounds;
                        foreach (string b in new[] { "BT_SKIP_GW_AUTO_SENS", "BT_NST_GW_TEST_CFG", "BT_RUN_GW_AUTO_TEST", "BT_RESET_RXPK_CNT" })
                            Assert.False(Ui.Field<Button>(form, b).Bounds.IntersectsWith(log), b);
                        Assert.True(page.GetChildAtPoint(page.PointToClient(editor.PointToScreen(new Point(editor.Width / 2, editor.Height / 2)))).Contains(editor));

                        // The tester answers the PERFORMANCE option OFF: START TEST stays disabled.
                        Button run = Ui.Field<Button>(form, "BT_RUN_GW_AUTO_TEST");
                        Assert.True(run.Visible);
                        Assert.False(run.Enabled);
                        Assert.Equal("START TEST", run.Text);

                        // GW IP CONFIG, the gateway's address and the host port, BIND: the stand-in's
                        // packets at the first test frequency are counted, the one at another is not.
                        Ui.Field<Button>(form, "BT_GW_IP_CONFIG").PerformClick();
                        Ui.Field<TextBox>(form, "TB_DUT_GW_IP").Text = Gateway;
                        Ui.Field<TextBox>(form, "TB_GW_HOST_PORT").Text = "1700";
                        Ui.Field<Button>(form, "BT_BIND_GW_IP").PerformClick();
                        double freq = (double)Ui.Field<NumericUpDown>(form, "NUM_GWT_NRT_FREQ_0").Value;
                        using (GatewayStandIn gw = new GatewayStandIn("127.0.0.1", 1700, Gateway))
                        {
                            gw.Push(freq, -80, 7.5);
                            gw.Push(freq + 0.2, -90, 5.0);
                            gw.Push(freq, -85, 6.0);
                            Stopwatch wait = Stopwatch.StartNew();
                            while (wait.ElapsedMilliseconds < 5000 && gw.Received.Split('\n').Count(l => l == "PUSH_ACK") < 3) Application.DoEvents();
                            // each packet is acked before it is counted
                            for (wait.Restart(); wait.ElapsedMilliseconds < 500;) Application.DoEvents();

                            // GW IP CONFIG again, the gateway control box unticked: at the next packet the
                            // listener stops and the button is shown white (stopped), the box stays unticked.
                            Button config = Ui.Field<Button>(form, "BT_GW_IP_CONFIG");
                            config.PerformClick();
                            Ui.Field<CheckBox>(form, "CK_GW_CTRL").Checked = false;
                            gw.Push(freq + 0.2);
                            for (wait.Restart(); wait.ElapsedMilliseconds < 3000 && config.BackColor != Color.White;) Application.DoEvents();
                            Assert.False(Ui.Field<CheckBox>(form, "CK_GW_CTRL").Checked);
                            Assert.Equal(Color.White, config.BackColor);
                        }
                        Assert.Equal("RxPk Cnt=2", Ui.Field<Button>(form, "BT_RESET_RXPK_CNT").Text);
                        Label mon = Ui.Field<Label>(form, "LB_GWT_MON_STR");
                        Assert.Equal("V1:#2-RSSI=-85.0,SNR=6.0", mon.Text);
                        Assert.True(page.GetChildAtPoint(page.PointToClient(mon.PointToScreen(new Point(mon.Width / 2, mon.Height / 2)))).Contains(mon));
                        Assert.False(mon.Bounds.IntersectsWith(Ui.Field<CheckBox>(form, "CK_SHOW_GW_PKTS").Bounds));

                        // A PER/RSSI/SNR result (F1, one power point) left in the DUT's folder, the RSSI item
                        // clicked, the report drawn per frequency, CREATE REPORT: the four graphs come in the
                        // order they are painted (PER, SNR, RSSI mean, RSSI error), each caption over its images.
                        foreach (string result in new[] { "GW1_GWT_RSSI.ini", "GW1_GWT_PER.ini" })
                            File.WriteAllText(Path.Combine(PrjData.DutPath, result), "[0_1_40]\nTESTED=1\nCH_AVG=-100.5\nSNR=6.0\nPER=0.5\nPOW=-100\n");
                        Ui.Call(form, "LB_GW_AUTO_RSSI_Click", null, EventArgs.Empty);
                        Assert.Equal(Color.Blue, Ui.Field<Label>(form, "LB_GW_AUTO_RSSI").ForeColor);
                        Ui.Field<RadioButton>(form, "RB_GW_AUTO_WRT_FREQ").Checked = true;
                        Ui.Field<CheckBox>(form, "CB_WITHOUT_NAME").Checked = true;
                        TesterConnectionTests.DialogsClosed(form, () =>
                        {
                            Ui.Field<Button>(form, "BT_CREATE_REPORT").PerformClick();
                            for (Thread gen = Ui.Field<Thread>(form, "thr_gen"); gen.IsAlive;) Application.DoEvents();
                        });
                        string report = File.ReadAllText(Path.Combine(PrjData.DutPath, "report", "GW1_perf_nrt_report.html"));
                        Assert.Equal(new[] { "[PER vs. POWER] nrt_per_vs_pow0", "[SNR vs. POWER] nrt_snr_vs_pow0", "[RSSI MEAN vs. POWER] nrt_rssi_vs_mean0", "[RSSI ERR vs. POWER] nrt_rssi_vs_err0" },
                            Regex.Matches(report, @"<h4>\s*(\[[^]]+\])</h4>.*?img.(\w+)\.bmp").Cast<Match>().Select(m => m.Groups[1].Value + " " + m.Groups[2].Value));
                    }, show: true);
                }
                finally
                {
                    Directory.Delete(dir, true);
                }
            }
        }

        [Fact]
        public void Tx_power_table_saved_by_the_sweep_is_read_back_into_memory_and_text()
        {
            Ui.OnForm(form =>
            {
                perfCtrl perf = Ui.Field<perfCtrl>(form, "perf");
                appCtrl rwc = Ui.Field<appCtrl>(form, "rwc");
                string path = Path.Combine(Path.GetTempPath(), "pv_gw_" + Path.GetRandomFileName() + ".ini");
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

        private static (PointF, PointF, PointF) SensUpperLimit(Form1 form)
        {
            return ((PointF, PointF, PointF))Ui.Call(form, "ApplyNrtChartLimit", "SENSITIVITY", "upper");
        }

        [Fact]
        public void Mask_edited_in_the_editor_is_saved_reset_and_loaded_back_into_the_chart_limit()
        {
            Ui.OnForm(form =>
            {
                ChartConfigManager masks = Ui.Field<ChartConfigManager>(form, "_maskManager");
                string shipped = File.ReadAllText(masks.ConfigPath);
                try
                {
                    Ui.Call(form, "BT_POP_GWT_JSON_EDITOR_Click", null, EventArgs.Empty);
                    Func<DataGridViewCell> upperY2 = () => Ui.Field<DataGridView>(form, "DGRID_NRT_MASK").Rows.Cast<DataGridViewRow>()
                        .Single(r => (string)r.Cells[0].Value == "SENSITIVITY" && (string)r.Cells[1].Value == "UPPER").Cells[5];
                    upperY2().Value = "20";   // 10 by default
                    Assert.Equal(new PointF(-130, 20), SensUpperLimit(form).Item2);

                    Ui.Field<Button>(form, "BT_SAVE_NRT_MASK_VALUES").PerformClick();
                    Ui.Field<Button>(form, "BT_RESET_NRT_MASK_VALUES").PerformClick();
                    Assert.Equal(new PointF(-130, 10), SensUpperLimit(form).Item2);

                    Ui.Field<Button>(form, "BT_LOAD_NRT_LIM_JSON").PerformClick();
                    Assert.Equal(new PointF(-130, 20), SensUpperLimit(form).Item2);
                    Assert.Equal(20.0, Convert.ToDouble(upperY2().Value));
                }
                finally
                {
                    File.WriteAllText(masks.ConfigPath, shipped);
                }
            }, show: true);
        }
    }
}
