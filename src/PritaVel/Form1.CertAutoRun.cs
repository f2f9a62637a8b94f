/*
 * Runs the certification test cycle against the tester and manages the form around it. A button
 * click first checks the 64-channel option, then hands off to the run preparation.
 * Start_LoraCertiAutoThread then locks the tester, sets the shared run flags and calls
 * lora_certi_test_auto_win. That method loops over the selected items, writing one HTML report per
 * item, and restores the UI when the loop ends. The flag rwc.gAtest_flag is shared: it is set
 * before the loop and checked on every pass, so clearing it elsewhere stops the run between items.
 * Helpers also handle key validation, report headers, the embedded browser view and the
 * performance-test item labels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json;
using System.IO;
using System.Threading;
using System.Text;
using System.Drawing.Imaging;
using System.Security.AccessControl;
using System.Threading.Tasks;
using CefSharp;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        private int lora_certi_test_auto_win()
        {
            certCtrl myCertRg;

            // Picks the region control for the current selection; with none, the method returns -1
            // before starting timers or sending any tester command.
            myCertRg = (certCtrl)get_cur_certctrl(CERT_SELETIVE);

            if (myCertRg == null) return (-1);


            begin_timer_total_test_time();

            set_test_begin_time(myCertRg.RegionStr);

            SetText(RTB_SUMMARY, "");

            int ret_m = 0;

            int i;
            myCertRg.TestingCnt = 0;

            write_header_text_at_showbox(myCertRg.RegionStr + " CERTIFICATION TEST REPORT");

            string readSerial = "";
            // The serial read back from the tester becomes the report title shown above the item
            // results.
            readSerial = rmt.query_remote_cmd(rmt.lora_read_serial);
            lora_certi_face_title(readSerial);

            rmt.query_remote_cmd(rmt.lora_conf_tester_mode_edt);

            set_cert_test_option_dr();

            int dummy_certi_idx = 0;

            // The protocol command is built from the class label, upper-cased, so the tester gets
            // the same class string the form shows.
            rmt.query_remote_cmd("CONF:PROTOCOL:" + GetText(LB_CFG_CLASS).ToUpper());

            // Index 0 is never run; items 1 to num_cert_items-1 are the testable ones, which is
            // why num_cert_items - 1 is passed as the total below.
            for (i = 1; i < myCertRg.num_cert_items; i++)
            {
                // Checked before each item, so an abort takes effect only between items, never
                // during do_cert_item_test.
                if (rwc.gAtest_flag == 0) { rwc.gProgRunningFlag = 0; break; }

                if (myCertRg.ck_testing_items[i])
                {

                    set_cert_regional_test_parameter(myCertRg.item_category[i]);

                    // One report per item, named from the DUT path, DUT name and full item name,
                    // e.g. "<DutPath>\<DutName>_<item>.html"; an older file of that name is
                    // deleted, and a failed delete is ignored.
                    string FileNamewithPath = PrjData.DutPath + "\\" + PrjData.DutName + "_" + myCertRg.item_name_full_str[i] + ".html";

                    if (this.gUSE_HTML_WRITING)
                        rwc.new_html_writer(FileNamewithPath.Replace(".rtf", ".html"));

                    if (File.Exists(FileNamewithPath))
                    {
                        try
                        {
                            File.Delete(FileNamewithPath);
                        }
                        catch (Exception ) { }
                    }

                    // dummy_certi_idx counts only the checked items, so it gives the run position
                    // (0, 1, 2...) while i gives the item's index in the region arrays.
                    ret_m = do_cert_item_test(myCertRg.IdNum, myCertRg.ItemTestedTime, myCertRg.ItemTestEstiTime,
                                       myCertRg.item_name_full_str, dummy_certi_idx++, myCertRg.SelCnt,
                                       myCertRg.Label_selected, myCertRg.Sub_idx_vs_cate,
                                       myCertRg.Tree, myCertRg.TestResult, myCertRg.num_cert_items - 1,
                                       myCertRg.RunBtn, myCertRg.region_offset, myCertRg.item_category[i], i);

                    if (this.gUSE_HTML_WRITING)
                        rwc.close_html_writer();
                }

                // ret_m keeps its last value across unchecked items, so the -1 that stops the loop
                // can only come from do_cert_item_test.
                if (ret_m == -1) break;
                System.Threading.Thread.Sleep(10);
            }

            rwc.gProgRunningFlag = 0;

            rmt.query_remote_cmd(rmt.lora_conf_certi_stop);

            if (CK_STOP_LINK_AFTER_CERT_TEST.Checked)
            {
                send_link_stop_cmd();
            }

            // The two regions compared here always colour the tree with all three flags true;
            // other regions use the ADR and optional-DR checkboxes and false.
            if ((myCertRg == myCertRgApack) || (myCertRg == myCertRgEdur))
            {
                myCertRg.set_certi_tested_tree_color(GetText(CB_LORAWAN_VER),
                            GetText(CB_LORA_REGION),
                            GetText(CB_OTAA_ABP),
                            true, true, true);
            }
            else
            {
                myCertRg.set_certi_tested_tree_color(GetText(CB_LORAWAN_VER),
                            GetText(CB_LORA_REGION),
                            GetText(CB_OTAA_ABP),
                            CK_CERT_ADR.Checked, CK_CERT_OPT_DR.Checked, false);
            }

            stop_timer_total_test_time();

            set_test_finish_time(myCertRg.RegionStr);

            // timer_stop_mon is started here and left running; it ends itself on its own tick,
            // which then re-enables monitoring.
            timer_stop_mon.Start();   //once start, end by timer start.

            enable_buttons_after_certi_test();

            return (0);
        }



        /// <summary>
        /// Thread entry point; the myCert argument is not used, because the region is read from the
        /// current selection instead.
        /// </summary>
        public void Start_LoraCertiAutoThread(object myCert)
        {

            rwc.gTotalElpsTime = 0;
            rwc.gCurrItemElpsTime = 0;
            SetText(LB_ELAPSED_TIME_TOTAL, "00:00:00");
            SetText(LB_ELAPSED_TIME_CURR_ITEM, "00:00:00");

            // Polls every 100 ms until the display thread flag clears, so the test never starts
            // while the display thread is still working.
            while (rwc.gDisp_thread_flag == 1) { Thread.Sleep(100); }

            // The remote lock is sent to every tester whose serial lacks "RWC5020M"; testers with
            // that serial are not locked.
            if (!GetText(LB_SERIAL).Contains("RWC5020M"))
                rmt.query_remote_cmd(rmt.lora_conf_remote_lock);//cls rmt lock command



            SetText(richTextBox1, "");
            // Must be set before the test loop runs, because the loop breaks as soon as it reads
            // 0.
            rwc.gAtest_flag = 1;

            rwc.gRunStat = rwc.RUNNING_CERTI_TEST;

            rmt.query_remote_cmd(rmt.lora_conf_move_scr_link);

            sync_param_btw_pc_2_dorribex5020();

            // The test runs only from the certification menu or the utility FTC sub-page;
            // otherwise the flags are just reset.
            if ((rwc.selected_main_menu == rwc.MAIN_MENU_CERT)
                || ((rwc.selected_main_menu == rwc.MAIN_MENU_UTIL)
                && (rwc.selected_util_sub == rwc.SUB_UTIL_FTC)))
            {
                lora_certi_test_auto_win();
            }
            rwc.gAtest_flag = 0;
            rwc.gTimer_stop_mon_flag = 0;
        }

        /// <summary>
        /// Disables every control that could change settings or start other work during a run, and
        /// shows the progress indicator.
        /// </summary>
        private void gui_disable_buttons_4_run_certi()
        {

            disabled_menu_bar();
            cert_disable_param_grp();
            gui_set_cert_config_btns_false();
            rwc.Dlg_MenuEn(this.testConfigToolStripMenuItem, false);
            rwc.Dlg_Enable(CB_DUT_LIST, false);

            rwc.Dlg_Enable(this.BT_SEL_LINK_LOG_TAB, false);
            rwc.Dlg_Enable(this.BT_SEL_UTIL_TAB, false);
            rwc.Dlg_Enable(this.BT_SEL_PERF_TAB, false);

            rwc.Dlg_Enable(this.BT_NEW_DUT, false);
            rwc.Dlg_Enable(this.BT_OPEN_REPORT, false);
            rwc.Dlg_Enable(this.BT_CREATE_REPORT, false);
            rwc.Dlg_Enable(this.BT_CON_STATUS_TXT, false);
            rwc.Dlg_Enable(this.PN_CONNECT_SETUP, false);
            rwc.Dlg_Visible(PRG_CREATING_DOC, true);
            rwc.Dlg_Enable(GRB_DORRIBEX_CON, false);

            //end of disable;
        }
        /// <summary>
        /// Returns -1 when every key needed for the chosen join mode and LoRaWAN version is filled
        /// in. When several are empty, the later checks overwrite earlier ones, so the last empty
        /// field wins. For example, 1.0.x OTAA with EUI checked, an empty App key and an empty Dev
        /// EUI gives ERR_DEV_EUI. A mode or version that matches no branch also returns -1.
        /// </summary>
        private int verify_lora_keys()
        {
            int err = -1;
            if (CB_OTAA_ABP.Text.Contains("OTAA"))		//otaa test
            {
                // "1.0." with its trailing dot matches versions such as 1.0.2 but not a bare
                // "1.0".
                if (GetText(CB_LORAWAN_VER).Contains("1.0."))
                {
                    if (TB_KEY_VALUE_APP.Text.Length == 0)
                        err = rwc.ERR_APP_KEY;
                    if (CK_EUI_YES.Checked)
                    {
                        if (TB_KEY_VALUE_DEV_EUI.Text.Length == 0)
                            err = rwc.ERR_DEV_EUI;
                        if (TB_KEY_VALUE_APP_EUI.Text.Length == 0)
                            err = rwc.ERR_APP_EUI;
                    }
                }

                else if (GetText(CB_LORAWAN_VER).Contains("1.1"))
                {
                    if (TB_KEY_VALUE_NWK.Text.Length == 0)
                        err = rwc.ERR_NWK_KEY;
                    if (TB_KEY_VALUE_APP.Text.Length == 0)
                        err = rwc.ERR_APP_KEY;
                    if (TB_KEY_VALUE_DEV_EUI.Text.Length == 0)
                        err = rwc.ERR_DEV_EUI;
                    if (TB_KEY_VALUE_JOIN_EUI.Text.Length == 0)
                        err = rwc.ERR_JOIN_EUI;
                }

            }
            else if (CB_OTAA_ABP.Text.Contains("ABP"))
            {	//abp test
                if (GetText(CB_LORAWAN_VER).Contains("1.0."))
                {
                    if (TB_KEY_VALUE_APPS.Text.Length == 0)
                        err = rwc.ERR_APPS_KEY;
                    if (TB_KEY_VALUE_NWKS.Text.Length == 0)
                        err = rwc.ERR_NWKS_KEY;
                    if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
                        err = rwc.ERR_DEV_ADDR;
                }
                else if (GetText(CB_LORAWAN_VER).Contains("1.1"))
                {
                    if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
                        err = rwc.ERR_DEV_ADDR;
                    if (TB_KEY_VALUE_FNWKS.Text.Length == 0)
                        err = rwc.ERR_FNWKS_IKEY;
                    if (TB_KEY_VALUE_SNWKS.Text.Length == 0)
                        err = rwc.ERR_SNWKS_IKEY;
                    if (TB_KEY_VALUE_NWKSE.Text.Length == 0)
                        err = rwc.ERR_NWKS_EKEY;
                    if (TB_KEY_VALUE_APPS.Text.Length == 0)
                        err = rwc.ERR_APPS_KEY;
                }
            }
            return (err);
        }

        private void BT_RUN_CERTI_TEST_Click(object sender, EventArgs e)
        {

            // While the display thread is busy, the click only shows a wait popup and starts
            // nothing.
            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            bool op_enable = true;

            set_ch_mask_ato_8_64_ch(0);		//2020.03.04 at all option.

            // The 64-channel check runs only when a 64-channel or group-2 32-channel box is
            // ticked, or when the option flag is set.
            if ((CK_ED_64CH.Checked == true) || (CK_ED_32CH_GR2.Checked == true) || rwc.ghas_64ch_opt)
            {
                op_enable = check_can_run_with_64_ch_mode();
            }

            if (op_enable == false)
            {
                MessageBox.Show("TEST condition has 64CH condition\nBut there is no option available\nTest will be terminated");
                // Clears the run flag so nothing else treats the aborted request as a running
                // test.
                rwc.gAtest_flag = 0;
                return;
            }

            send_perm_c_option();
            // The sender is cast to Button, so this handler must only be wired to button clicks.
            prepare_and_run_cert_test(rwc.DUT_CTRL_METHOD_BY_RWC5020, (Button)sender);
        }

        private void display_basic_dut_data_sn_date(string SN, string Date)
        {

            // Each header line is followed by a reset to regular 9-point text, so the next line
            // starts in the same style.
            myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPROJECT NAME     : " + PrjData.PrjName + "\n");
            set_mytext_regular(9);
            myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDUT NAME         : " + PrjData.DutName + "\n");
            set_mytext_regular(9);
            myAddText(richTextBox1, RPT_N_TMP, "\t\t\tTESTER SERIAL    : " + SN + "\n");
            set_mytext_regular(9);
            myAddText(richTextBox1, RPT_N_TMP, "\t\t\tTEST DATE & TIME : " + Date + "\n");
            set_mytext_regular(9);
        }

        /// <summary>
        /// Loads the image file and re-encodes it as BMP, returning the raw bytes whatever the
        /// source format was.
        /// </summary>
        private byte[] get_img_from_file(string fname)
        {

            using (System.Drawing.Image im = System.Drawing.Image.FromFile(fname))
            {
                MemoryStream stream = new MemoryStream();
                im.Save(stream, ImageFormat.Bmp);
                return stream.ToArray();
            }
        }

        private void ChromeLoadFile(string fname)
        {
            try
            {
                // load file code
                RptChrome.LoadUrlAsync(fname);
                // LoadUrlAsync only starts the load, so the zoom is applied right away, not after
                // the page finishes loading; any exception is swallowed.
                set_text_zoom();
            }
            catch { }
        }

        private async Task getSource(string file)
        {
            try
            {
                // Takes the HTML of the browser's main frame, writes it with the system default
                // encoding, overwriting the file, then opens it with the shell's default program.
                // Any failure is ignored.
                var source = await RptChrome.GetBrowser().MainFrame.GetSourceAsync();
                var fileName = file;
                System.IO.StreamWriter writer = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.Default);
                writer.Write(source);
                writer.Close();
                System.Diagnostics.Process.Start(fileName);
            }
            catch (System.Exception)
            {
            }
        }


        private void button3_Click(object sender, EventArgs e)
        {
            // The task is not awaited, so the click returns at once and errors stay inside
            // getSource.
            getSource(dir_temp + "\\currentSource.html");
        }

        private void get_perf_testing_item_text(int idx)
        {
            SetText(gLB_CLICKED_DR, GetText(perf.PerfTestItemLB[idx]));
        }

        private void set_stop_perf_per()
        {

            rwc.gProgRunningFlag = 0;
            perf_renew_per_tested_graph_and_text();
        }
        private void set_stop_perf_ed_clk()
        {
            rwc.gProgRunningFlag = 0;
            perf_renew_per_tested_graph_and_text();
        }
        private string get_target_per_str(int test_item)
        {
            string temp;

            // Strips the "testing now" marker that set_perf_testing_text appends, giving back the
            // plain label text.
            temp = GetText(perf.PerfTestItemLB[test_item]).Replace(perf.PERF_TESTING_NOW_STR, "");
            return (temp);
        }
        private string get_clk_ofs_target_dr_str(int test_item)
        {
            string temp;

            temp = GetText(perf.PerfTestItemLB[test_item]).Replace(perf.PERF_TESTING_NOW_STR, "");
            return (temp);

        }
        private void set_perf_testing_text(int test_idx)
        {
            // The assignment inside the call stores the mapped item index in gPerfPerTestItemIdx
            // and also passes it on for the parameter refresh.
            perf_renew_test_params(perf.gPerfPerTestItemIdx = perf.gPerfPerItemidx[test_idx]);

            // The Contains guard keeps repeated calls from appending the marker twice.
            if (!GetText(perf.PerfTestItemLB[test_idx]).Contains(perf.PERF_TESTING_NOW_STR))
            {
                SetText(perf.PerfTestItemLB[test_idx], GetText(perf.PerfTestItemLB[test_idx]) + perf.PERF_TESTING_NOW_STR);
                rwc.Dlg_SetColor(perf.PerfTestItemLB[test_idx], MY_TEXT_COLOR_TESTING);
            }
        }

        /// <summary>
        /// Only plans containing "26M" get a downlink suffix; upper groups wrap back onto the first
        /// three, e.g. "24~31" gives " (DL:00~07)" and "40~47" gives " (DL:16~23)". Other plans or
        /// unmatched groups return "".
        /// </summary>
        private string get_cn_dl_ch_grp(string ch_plan, string ch_grp)
        {
            string temp = "";

            if (ch_plan.Contains("26M"))
            {
                if (ch_grp.Contains("00~07")) temp = " (DL:00~07)";
                if (ch_grp.Contains("08~15")) temp = " (DL:08~15)";
                if (ch_grp.Contains("16~23")) temp = " (DL:16~23)";
                if (ch_grp.Contains("24~31")) temp = " (DL:00~07)";
                if (ch_grp.Contains("32~39")) temp = " (DL:08~15)";
                if (ch_grp.Contains("40~47")) temp = " (DL:16~23)";
            }
            return (temp);
        }


    }
}
