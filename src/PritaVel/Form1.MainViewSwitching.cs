/*
 * Switches the instrument's main window between its performance, certification, link-analyzer and
 * functional-test views. show_current_work is the central refresh: it resets timing labels and
 * sets panel visibility and the current-work caption for the selected main tab. It then rebuilds
 * the configuration summary line, the spy/zoom layout and the log viewer. set_log_viewer moves the
 * one shared browser (RptChrome) and the one shared rich text box between containers and picks the
 * log tab. On the performance tab, click_perf_test_title chooses a test item and calls the
 * perf_setup_* helpers to refresh parameters, stored results and graphs. State is shared through
 * the rwc, perf and PrjData objects and through the tab selections themselves.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;

namespace PritaVel {
    public partial class Form1 : Form {
            /// <summary>
            /// Selects the Tx power report and picks the test item index from the DUT type label.
            /// An end device maps test_item through perf.gPerfPerItemidx, and a gateway uses the
            /// fixed index 8. Any other DUT type keeps the index from the previous call. The
            /// close/move/select/renew/show/graph calls run in that order, with the window chosen
            /// before the parameters and results are refreshed.
            /// </summary>
            private void perf_setup_txpow_params(int test_item) {
            close_my_popup();
            perf.gPerfTestReportSel = perf.TEST_PERF_POWER;
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) {
                // test_item must be a valid index into perf.gPerfPerItemidx, or this lookup
                // throws.
                perf.gPerfPerTestItemIdx = perf.gPerfPerItemidx[test_item];
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) {
                perf.gPerfPerTestItemIdx = 8;// dc8
            }

            move_ch_mask_loc();
            perf_sel_perf_params_window(perf.gPerfTestReportSel);     
            perf_renew_test_params(perf.gPerfPerTestItemIdx);
            perf_show_per_tested_single_result_to_rtb(perf.gPerfPerTestItemIdx);
            set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);




        }

        /// <summary>
        /// Same sequence as perf_setup_txpow_params for the device clock report, except that only
        /// an end device updates gPerfPerTestItemIdx. Every other DUT type reuses whatever index
        /// was left by the last setup.
        /// </summary>
        private void perf_setup_edclk_params(int test_item) {
            close_my_popup();
            perf.gPerfTestReportSel = perf.TEST_PERF_ED_CLK;
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) {
                perf.gPerfPerTestItemIdx = perf.gPerfPerItemidx[test_item];
            }

            move_ch_mask_loc();
            perf_sel_perf_params_window(perf.gPerfTestReportSel);
            perf_renew_test_params(perf.gPerfPerTestItemIdx);
            perf_show_per_tested_single_result_to_rtb( perf.gPerfPerTestItemIdx);
            set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);




        }


        /// <summary>
        /// Places the shared viewers and selects the log tab from the current main and sub tab.
        /// Adding a WinForms control to another container's Controls removes it from its previous
        /// parent, so each branch re-homes RptChrome or richTextBox1 rather than showing a copy.
        /// Later branches within one call override earlier tab choices.
        /// </summary>
        private void set_log_viewer()
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF) // Performance
            {
                // In the PER report view the viewer fills the report split panel's second pane.
                // The browser is used when gAtest_flag is _OFF, and the rich text box otherwise.
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER) // PER - REPORT
                {
                    TAB_LOG_SEL.SelectedTab = TABP_LOG_PERF;
                    if (rwc.gAtest_flag == _OFF) {   // html
                        SPT_PERF_REPORT.Panel2.Controls.Add(RptChrome);
                        RptChrome.Dock = DockStyle.Fill;
                        RptChrome.BringToFront();
                        rwc.Dlg_Visible(RptChrome, true);
                    }
                    else { // RichTextBox
                        SPT_PERF_REPORT.Panel2.Controls.Add(richTextBox1);
                        // This moves the browser back into the web log tab, so it leaves the split
                        // pane that the rich text box now occupies.
                        TABP_LOG_WEB.Controls.Add(RptChrome);
                        richTextBox1.Dock = DockStyle.Fill;
                        richTextBox1.BringToFront();
                        rwc.Dlg_Visible(richTextBox1, true);
                    }
                }//if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER) // PER - REPORT
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST) // LBT TEST
                {
                    // The LBT view chooses by rwc.report_using_html rather than by the automation
                    // flag. The rich text box is emptied before it is shown, so no earlier report
                    // text carries over.
                    if (rwc.report_using_html)
                    {
                        TAB_LOG_SEL.SelectedTab = TABP_LOG_WEB;
                        TABP_LOG_WEB.Controls.Add(RptChrome);
                        RptChrome.Dock = DockStyle.Fill;
                        RptChrome.BringToFront();
                        RptChrome.Enabled = true;
                    }
                    else
                    {
                        richTextBox1.Text="";
                        TABP_LOG_RTF.Controls.Add(richTextBox1);
                        richTextBox1.BringToFront();
                        richTextBox1.Dock = DockStyle.Fill;
                        TAB_LOG_SEL.SelectedTab = TABP_LOG_RTF;
                        rwc.Dlg_Visible(richTextBox1, true);
                    }
                }//if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST) // LBT TEST
                // The gateway auto-test sub tab only selects the NRT log tab. It leaves both
                // shared viewers where they already are.
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST) // Non Regulation
                {
                    TAB_LOG_SEL.SelectedTab = TABP_LOG_NRT;
                    return;
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) // LoRaWAN Certification
            {
                // Outside automation the browser goes to the web tab. When
                // get_cur_certctrl(CERT_SELETIVE) returns null, the rich text box is moved in and
                // its tab selected instead, overriding the web tab choice.
                if (rwc.gAtest_flag == _OFF) { // not automation test
                    TABP_LOG_WEB.Controls.Add(RptChrome);
                    RptChrome.Dock = DockStyle.Fill;
                    RptChrome.BringToFront();
                    TAB_LOG_SEL.SelectedTab = TABP_LOG_WEB;
                    if (get_cur_certctrl(CERT_SELETIVE) == null)
                    {
                        TABP_LOG_RTF.Controls.Add(richTextBox1);
                        TAB_LOG_SEL.SelectedTab = TABP_LOG_RTF;
                        richTextBox1.BringToFront();
                        rwc.Dlg_Visible(richTextBox1, true);
                    }
                }
                else { // RTF box
                    TABP_LOG_RTF.Controls.Add(richTextBox1);
                    rwc.Dlg_Visible(richTextBox1, true);
                    richTextBox1.BringToFront();
                    TAB_LOG_SEL.SelectedTab = TABP_LOG_RTF;
                    rwc.Dlg_Visible(richTextBox1, true);
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)  // Link Analyzer
            {
                // The browser is re-homed to the web tab only while the debug-window checkbox is
                // hidden. The MAC command log tab is selected in both automation states.
                if (CK_SHOW_DEBUG_WIN.Visible==false) {
                    TABP_LOG_WEB.Controls.Add(RptChrome);
                    RptChrome.Dock = DockStyle.Fill;
                    RptChrome.BringToFront();
                }

                if (rwc.gAtest_flag == _OFF) { // not automation test
                    TAB_LOG_SEL.SelectedTab = TABP_LOG_MAC_CMD;
                    return;
                } else {
                    TAB_LOG_SEL.SelectedTab = TABP_LOG_MAC_CMD;
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL) // FUNCTIONAL TEST
            {
                // Functional-test sub tabs map to log tabs: MFG uses the MFG tab and NST uses the
                // MAC command tab. FUOTA shows the rich-text reporter when automation is on or the
                // debug checkbox is visible, and the browser reporter otherwise.
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG) { // MFG
                    TAB_LOG_SEL.SelectedTab = TABP_LOG_MFG;
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST) {// NST
                    TAB_LOG_SEL.SelectedTab = TABP_LOG_MAC_CMD;
                } else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT) { // FUOTA
                    if (rwc.gAtest_flag == _ON)
                    {
                        show_rtb_reporter();
                    }
                    else
                    {
                        if (CK_SHOW_DEBUG_WIN.Visible)
                        {
                            show_rtb_reporter();
                        }
                        else
                        {
                            show_chrome_reporter();
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Handles a click on a performance test title. set_log_viewer runs first, so the viewers
        /// are placed before any content is written. Each recognised index sets the
        /// clicked-data-rate label, the current-item elapsed time and the parameter panel. Any
        /// other index writes the PER summary table into richTextBox1. gPerfTestReportSel always
        /// ends equal to test_title_idx, and the graphs are invalidated last.
        /// </summary>
        private void click_perf_test_title(int test_title_idx) {
            set_log_viewer();
            if (test_title_idx == perf.TEST_PERF_PER_RX1) {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;
                rx1_perf_dr_click(perf.PERF_SENS_RX1_DR0_IDX, perf.TEST_PERF_PER_RX1);
                // A report thread is started only when gGenReport is _OFF. Each test type passes
                // its own negative argument (-1 to -4).
                if (rwc.gGenReport == _OFF) {
                    show_report_thread(-1);
                }
                SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(calc_perf_per_rx1_tested_time()));
                // PN_PERF_PER_SUB_PARAM is one panel moved between group boxes. The RX1, RX2 and
                // clock branches each re-parent it into their own parameter group.
                GRB_PERF_PER_TEST_PARAM.Controls.Add(PN_PERF_PER_SUB_PARAM);
            } else if (test_title_idx == perf.TEST_PERF_PER_RX2) {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR0.Text;
                rx2_perf_dr_click(perf.PERF_SENS_RX2_DR0_IDX, perf.TEST_PERF_PER_RX2);
                if (rwc.gGenReport == _OFF) {
                    show_report_thread(-2);
                }
                SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(calc_perf_per_rx2_tested_time()));
                GRB_PERF_PER_TEST_PARAM.Controls.Add(PN_PERF_PER_SUB_PARAM);
            }
            else if (test_title_idx == perf.TEST_PERF_POWER) {
                gLB_CLICKED_DR.Text = CB_PERF_TXPOW_DR.Text;
                // Sets the end-device target mask checkboxes from
                // perf.gPERF_POW_ED_TARGET_MASK_VAL, using the perf._SET_ mode.
                set_target_mask_ck_enables_n_value_set(perf._SET_, perf.gPERF_POW_ED_TARGET_MASK_VAL);
                SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(calc_perf_pow_tested_time()));
                // Called before gPerfTestReportSel and the test parameters are changed by the
                // following lines.
                save_prv_perf_params();
                perf.gPerfTestReportSel = perf.TEST_PERF_POWER;
                perf_setup_txpow_params(perf.PERF_TX_POW_IDX_0);
                set_config_display_status_bar();
                if (rwc.gGenReport == _OFF) {
                    show_report_thread(-3);
                }

            } else if (test_title_idx == perf.TEST_PERF_ED_CLK) {
                // The clock values are loaded from testing memory here, and again after setup and
                // the report thread start further down.
                set_edt_clk_value_from_testing_mem();
                gLB_CLICKED_DR.Text = CB_PERF_TXPOW_DR.Text;
                SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(calc_perf_ed_clk_tested_time()));
                save_prv_perf_params();
                perf.gPerfTestReportSel = perf.TEST_PERF_ED_CLK;
                perf_setup_edclk_params(perf.PERF_ED_CLK_IDX_00);
                set_config_display_status_bar();
                GRB_PERF_CLK_TEST_PARAM.Controls.Add(PN_PERF_PER_SUB_PARAM);
                if (rwc.gGenReport == _OFF)
                {
                    show_report_thread(-4);
                }
                set_edt_clk_value_from_testing_mem();
            } else {
                create_perf_per_summary_table(richTextBox1);
            }
            perf.gPerfTestReportSel = test_title_idx;
            invalidate_perf_graphs();
        }

        /// <summary>
        /// Shows the stored LBT result file for the given mode in the rich text box. It runs only
        /// for a valid project, outside automation and while no other display holds
        /// gDisp_thread_flag. The flag is set to _ON as a busy marker for the duration of the read.
        /// </summary>
        private void read_perf_lbt_test_result(int idx)
        {
            if (!IF_PRJ_VALID())
            {
                // This early return skips the flag reset and the form re-enable at the end of the
                // method.
                return;
            }


            if (rwc.gAtest_flag == _OFF && rwc.gDisp_thread_flag == _OFF)
            {
                rwc.gDisp_thread_flag = _ON;
                string Tf_name = "";
                try
                {
                    // File path is "<DutPath>\<DutName>" followed by the mode's result suffix. An
                    // idx matching neither LBT mode leaves Tf_name as first assigned.
                    if (idx == perf.UTIL_LBT_CHANN_MODE_TEST_IDX)
                    {
                        Tf_name = PrjData.DutPath + "\\" + PrjData.DutName + perf.LBT_CHANN_RESULT_NAME_STR;
                    }
                    else if (idx == perf.UTIL_LBT_BURST_MODE_TEST_IDX)
                    {
                        Tf_name = PrjData.DutPath + "\\" + PrjData.DutName + perf.LBT_BURST_RESULT_NAME_STR;
                    }
                }
                catch (Exception) { }
                try
                {
                    show_rtb_reporter();
                    SetText(richTextBox1, "");
                    mySetRtbFont(Color.Black);
                    write_header_text_at_showbox("LBT TEST RESULT"+"\n");
                    read_file_copy_rtb(Tf_name, richTextBox1);
                    richTextBox1.SelectionStart = 0;
                    // A short pause precedes clearing the clipboard. The clipboard can be held by
                    // another process, so any failure of Clear is ignored.
                    Thread.Sleep(100);
                    try
                    {
                        Clipboard.Clear();
                    }
                    catch (Exception) { }
                }
                catch (Exception e1)
                {
                    // Any failure while showing the file is reported through myDebug_msg, and the
                    // method carries on to reset the flag.
                    myDebug_msg("read_perf_lbt_test_result() err\n" + e1.ToString());
                }
                rwc.gDisp_thread_flag = _OFF;
            }// if (rwc.gDisp_thread_flag == _OFF && rwc.gAtest_flag == _OFF)

            // After the project check, every path ends by re-enabling the form; the display flag
            // is set back to _OFF only by the path that set it.
            this.Enabled = true;


        }
        /// <summary>
        /// Records the chosen LBT mode in perf.gCurLbtTestSel and highlights its title with
        /// SELECTED_BK_COLOR. The other mode's title gets AliceBlue. The mode's stored result is
        /// then loaded.
        /// </summary>
        private void set_perf_lbt_auto_params(int idx)
        {
            perf.gCurLbtTestSel = idx;
            LB_LBT_CH_MODE_TITLE.BackColor = (idx== perf.UTIL_LBT_CHANN_MODE_TEST_IDX) ? SELECTED_BK_COLOR : Color.AliceBlue;
            LB_LBT_BURST_MODE_TITLE.BackColor = (idx == perf.UTIL_LBT_BURST_MODE_TEST_IDX) ? SELECTED_BK_COLOR : Color.AliceBlue;
            read_perf_lbt_test_result(perf.gCurLbtTestSel);
            
        }

        private void init_perf_lbt_result_gui_status()
        {
            LB_LBT_CH_MODE_TITLE.ForeColor = Color.Black;
            LB_LBT_BURST_MODE_TITLE.ForeColor = Color.Black;

            set_lbt_ch_color(CB_LBT_TEST_1_CH00);
            set_lbt_ch_color(CB_LBT_TEST_1_CH01);
            set_lbt_ch_color(CB_LBT_TEST_1_CH02);
            set_lbt_ch_color(CB_LBT_TEST_1_CH03);
            set_lbt_ch_color(CB_LBT_TEST_1_CH04);
            set_lbt_ch_color(CB_LBT_TEST_1_CH05);
            set_lbt_ch_color(CB_LBT_TEST_1_CH06);
            set_lbt_ch_color(CB_LBT_TEST_1_CH07);
        }



        /// <summary>
        /// Refreshes the whole window after a main or sub tab change. Common visibility and button
        /// state are set first, then a branch per main tab sets its panels, caption and elapsed
        /// times. A shared tail rebuilds the status line, the Class B chart, the spy layout and the
        /// log viewer.
        /// </summary>
        private void show_current_work(int call_f_idx) {

            // The four timing labels are zeroed only when the main tab is not PERF and the perf
            // sub selection is not NRT. Both conditions must hold.
            if ((TAB_MAIN_MENU.SelectedTab != TAB_PERF)&&(rwc.selected_perf_sub!=rwc.SUB_PERF_NRT))
            {
                SetText(LB_ESTI_TIME_TOTAL, "00:00:00");
                SetText(LB_ESTI_TIME_CURR_ITEM, "00:00:00");
                SetText(LB_ELAPSED_TIME_TOTAL, "00:00:00");
                SetText(LB_ELAPSED_TIME_CURR_ITEM, "00:00:00");
            }
                Thread.Sleep(1);
            set_create_report_bt_enable();
            enable_util_menu_buttons();
            PN_MFG_WINDOW.SendToBack();

            // PN_TIME_WIN is reset to 115 px wide on every call, keeping its height.
            PN_TIME_WIN.Size = new Size(115, PN_TIME_WIN.Size.Height);
            // The MAC command panel is visible for the link menu, and for the utility menu when
            // the NSG or NSA sub view is selected. It is hidden in every other case.
            rwc.Dlg_Visible(PN_MAC_COMMAND, rwc.selected_main_menu == rwc.MAIN_MENU_LINK || (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL && rwc.selected_util_sub == rwc.SUB_UTIL_NSG) || (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL && rwc.selected_util_sub == rwc.SUB_UTIL_NSA));
            rwc.Dlg_Visible(PN_NST_RX_POW_FREQ, false);
            set_cmd_2_dut_certi_visible();

            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                SetText(richTextBox1, "");
                set_perf_per_pow_disable();
                rwc.Dlg_Visible(PN_NST_RX_POW_FREQ, false);
                rwc.Dlg_Visible(CK_TEST_MODE_WHEN_ACTIVATE, false);
                rwc.Dlg_Visible(PN_RELAY_ACTION_OPT, false);
                rwc.Dlg_Visible(GR_GW_AUTO_REPORT_OPT, false);
                rwc.Dlg_Visible(PN_TIME_WIN, true);
                rwc.Dlg_Visible(PN_SEND_MAC_CMD_TITLE_BAR, false);
                rwc.Dlg_Visible(GRB_CERT_OPT_TEST_CK, true);
                PN_TIME_WIN.Size = new Size(115, PN_TIME_WIN.Size.Height);
                show_cert_summary_table();
                set_cmd_2_dut_certi_visible();
                certCtrl cc2 = get_cur_certctrl(CERT_SELETIVE);
                // Total elapsed time is set only for a non-null cert control. The estimated total
                // is read inside try/catch, so a null cc2 or any other failure leaves that label
                // unchanged.
                if (cc2 != null)
                    SetText(LB_ELAPSED_TIME_TOTAL, time_to_string(cc2.TotalElsTime));
                try
                {
                    SetText(LB_ESTI_TIME_TOTAL, time_to_string(cc2.TotalEstTime));
                }
                catch { }
                // When the certification summary display flag is on, the browser is raised above
                // its siblings.
                if(rwc.disp_cert_table_sum==_ON)
                RptChrome.BringToFront();

            } else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF) { //----------------------------------- PERF
                rwc.Dlg_Visible(CK_TEST_MODE_WHEN_ACTIVATE, false);
                rwc.Dlg_Visible(PN_RELAY_ACTION_OPT, false);
                rwc.Dlg_Visible(PN_NST_RX_POW_FREQ, false);
                set_cmd_2_dut_certi_visible();
                set_create_report_bt_enable();
                if (rwc.selected_perf_sub == rwc.SUB_PERF_PER) {// PER
                    TB_CURRENT_WORK.Text = "PERFORMANCE - PER & TxPow : " + CB_LORAWAN_VER.Text;
                    groupBox2.Controls.Add(PN_PERF_PER_RX);
                    rwc.Dlg_Visible(PN_TIME_WIN, true);
                    // BT_PERF_CONFIG is disabled when no DUT is named, and this method never
                    // enables it again.
                    if (PrjData.DutName.Equals("NONE"))
                    {
                        BT_PERF_CONFIG.Enabled = false;
                    }
                    if (rwc.gAtest_flag == _OFF)
                    {
                        // Outside automation the last selected test title is replayed through
                        // click_perf_test_title. That call repositions the viewers, and the shared
                        // tail repositions them again.
                        click_perf_test_title(perf.gPerfTestReportSel);
                    }
                    invalidate_perf_graphs();
                    SetText(LB_ELAPSED_TIME_TOTAL, PrjData.PerfPerElasedTime);
                } else if (rwc.selected_perf_sub == rwc.SUB_PERF_LBT) { // LBT
                    set_perf_per_pow_disable();
                    SetText(TB_CURRENT_WORK, "PERFORMANCE - LBT");
                    SetText(richTextBox1, "");
                    rwc.Dlg_Visible(PN_TIME_WIN, true);
                    if (rwc.gAtest_flag == _OFF) {
                        set_perf_lbt_auto_params(rwc.gCurLbtTestSel);
                    }
                    SetText(LB_ELAPSED_TIME_TOTAL, PrjData.PerfLbtElasedTime);
                } else if (rwc.selected_perf_sub == rwc.SUB_PERF_NRT) { // NON REGULATION
                    set_perf_per_pow_disable();
                    SetText(TB_CURRENT_WORK, "PERFORMANCE - NON-REGRESSION OF GW");
                    show_panel(PN_GW_AUTO_RESULT);
                    rwc.Dlg_Visible(PN_TIME_WIN, true);
                    renew_gw_auto_test_graph_and_text();
                    SetText(LB_ELAPSED_TIME_TOTAL, PrjData.PerfNonRegElasedTime);
                }


            } else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) { //-------------------- LINK ANALYZER
                // The link log box is sized to run from its own top to the bottom of the MAC
                // command panel. For example, a 400 px panel with the log at Y=50 gives a 350 px
                // high log.
                RTB_LOG.Size = new Size(RTB_LOG.Size.Width, PN_MAC_COMMAND.Size.Height - RTB_LOG.Location.Y);
                set_perf_per_pow_disable();
                rwc.Dlg_Visible(PN_NST_RX_POW_FREQ, false);
                rwc.Dlg_Visible(PN_MAC_COMMAND, true);
                // The link-signal header is placed at Y=36 and the NS header at Y=-100, above the
                // visible area. The utility branch swaps these two positions.
                PN_LINK_LOG_SIG_HEAD.Location = new Point(0, 36);
                PN_LINK_LOG_NS_HEAD.Location = new Point(0, -100);
                SetText(TB_CURRENT_WORK, "LINK ANALYZER " + GetText(CB_LORAWAN_VER));
                if (PN_MAC_COMMAND.Visible) show_panel(PN_LINK_ANAL_TITLE);
                rwc.Dlg_Visible(CK_TEST_MODE_WHEN_ACTIVATE, true);
                // An EU_4 region hides the relay options. Other regions show them: 43 px high with
                // the WOR ACK box for an end device, and 22 px without it otherwise.
                // PN_RELAY_WOR_1 is hidden for AS regions.
                if (GetText(LB_CFG_REGION).Contains("EU_4")) {
                    rwc.Dlg_Visible(PN_RELAY_ACTION_OPT, false);
                    rwc.Dlg_Visible(GRB_RELAY_PARAM, false);
                }
                else
                {
                    rwc.Dlg_Visible(PN_RELAY_ACTION_OPT, true);
                    if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                    {
                        PN_RELAY_ACTION_OPT.Size = new Size(PN_RELAY_ACTION_OPT.Size.Width, 43);
                        CB_EDT_WOR_ACK.Visible = true;
                    }
                    else
                    {
                        PN_RELAY_ACTION_OPT.Size = new Size(PN_RELAY_ACTION_OPT.Size.Width, 22);
                        CB_EDT_WOR_ACK.Visible = false;
                    }
                    if (GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        PN_RELAY_WOR_1.Visible = false;
                    } else { PN_RELAY_WOR_1.Visible = true; }
                }
                set_cmd_2_dut_certi_visible();
                rwc.Dlg_Visible(PN_TIME_WIN, false);
                rwc.Dlg_Visible(PN_SEND_MAC_CMD_TITLE_BAR, true);
                set_create_report_bt_enable();
                // CB_NST_TRX is visible exactly when the DUT type label contains "NON".
                rwc.Dlg_Visible(CB_NST_TRX, GetText(LB_CFG_DUT_TYPE).Contains("NON") ? true : false);
                set_mac_cmd_ch_mask_visible();
                setup_link_ana_display();
            } else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL) { //------------------ UTILITY
                set_perf_per_pow_disable();
                PN_LINK_LOG_SIG_HEAD.Location = new Point(0, - 100);
                PN_LINK_LOG_NS_HEAD.Location = new Point(0, 36);
                // The caption starts as "FUNCTIONAL TEST", and the sub-view branches append to it,
                // e.g. "FUNCTIONAL TEST - NST SA".
                SetText(TB_CURRENT_WORK, "FUNCTIONAL TEST");
                richTextBox1.Clear();
                if (PN_MAC_COMMAND.Visible) show_panel(PN_LINK_ANAL_TITLE);
                rwc.Dlg_Visible(CK_TEST_MODE_WHEN_ACTIVATE, false);
                rwc.Dlg_Visible(PN_RELAY_ACTION_OPT, false);
                set_cmd_2_dut_certi_visible();
                rwc.Dlg_Visible(PN_SEND_MAC_CMD_TITLE_BAR, false);
                rwc.Dlg_Visible(PN_GW_AUTO_RESULT, false);
                if (rwc.selected_util_sub == rwc.SUB_UTIL_NSG || rwc.selected_util_sub == rwc.SUB_UTIL_NSA) {
                    BT_CREATE_REPORT.Enabled = false;
                    rwc.Dlg_Visible(PN_NST_RX_POW_FREQ, false);
                    RTB_LOG.Size = new Size(RTB_LOG.Size.Width, PN_MAC_COMMAND.Size.Height - RTB_LOG.Location.Y);
                    // SG and SA are checked separately; only SA shows the RX power/frequency
                    // panel. The log then shrinks by that panel's height plus 5 px. With a 400 px
                    // panel, log at Y=50 and an 80 px panel, the log height is 400-50-80-5 = 265.
                    if (CB_NST_TRX.Text.Equals("SG")) {
                        SetText(TB_CURRENT_WORK, GetText(TB_CURRENT_WORK) + " - NST SG");
                    }
                    if (CB_NST_TRX.Text.Equals("SA")) {
                        SetText(TB_CURRENT_WORK, GetText(TB_CURRENT_WORK) + " - NST SA");
                        rwc.Dlg_Visible(PN_NST_RX_POW_FREQ, true);
                        RTB_LOG.Size = new Size(RTB_LOG.Size.Width, PN_MAC_COMMAND.Size.Height - RTB_LOG.Location.Y - PN_NST_RX_POW_FREQ.Size.Height - 5);
                        // The SA frequency panel is shown only when the instrument label contains
                        // "5020M" or "5020B".
                        rwc.Dlg_Visible(PN_NST_SA_FREQ, GetText(LB_DORRIBEX5020x).Contains("5020M") || GetText(LB_DORRIBEX5020x).Contains("5020B"));
                    }
                    show_panel(PN_NST_MSG_BOX_TITLE);
                    rwc.Dlg_Visible(richTextBox1, false);
                    rwc.Dlg_Visible(PN_TIME_WIN, false);
                    PN_MFG_WINDOW.SendToBack();
                } else if (rwc.selected_util_sub == rwc.SUB_UTIL_MFG) { // MFG
                BT_CREATE_REPORT.Enabled = false;
                    // The " - MFG" suffix is appended to the caption set just above by SetText.
                    TB_CURRENT_WORK.Text += " - MFG";
                    rwc.Dlg_Visible(richTextBox1, false);
                    rwc.Dlg_Visible(PN_TIME_WIN, true);
                    PN_MFG_WINDOW.BringToFront();
                    
                    PN_DUT_PORT_CFG.Location=new Point (450,195);
                } else if (rwc.selected_util_sub == rwc.SUB_UTIL_FTC || rwc.selected_util_sub == rwc.SUB_UTIL_FTR) { // FUOTA _ CERT || TEST
                    set_create_report_bt_enable();
                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT) SetText(TB_CURRENT_WORK, GetText(TB_CURRENT_WORK) + " - FUOTA CERTIFICATION");
                    else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX) SetText(TB_CURRENT_WORK, GetText(TB_CURRENT_WORK) + " - FUOTA TEST");
                    rwc.Dlg_Visible(PN_MAC_COMMAND, false);
                    rwc.Dlg_Visible(richTextBox1, true);
                    rwc.Dlg_Visible(PN_TIME_WIN, true);
                    rwc.Dlg_Visible(PN_NST_MSG_BOX_TITLE, false);
                    PN_DUT_PORT_CFG.Location = new System.Drawing.Point(450, 195);
                    // FUOTA certification and FUOTA test each show their own stored total elapsed
                    // time from PrjData.
                    if (rwc.selected_util_sub == rwc.SUB_UTIL_FTC) { SetText(LB_ELAPSED_TIME_TOTAL, PrjData.FotcElapsedTime); }
                    else if (rwc.selected_util_sub == rwc.SUB_UTIL_FTR) { SetText(LB_ELAPSED_TIME_TOTAL, PrjData.FotrElapsedTime); }
                }
            } else { //------------------------------------------------- CERTIFICATION
                // Any main tab not matched above hides the relay options and the time window.
                rwc.Dlg_Visible(PN_RELAY_ACTION_OPT, false);
                set_cmd_2_dut_certi_visible();
                rwc.Dlg_Visible(PN_TIME_WIN, false);
            }


            set_config_display_status_bar();
            set_class_b_ping_slot_img_vis();
            resize_spy_dut_ctrl();
            // Checked again after the per-tab work, so the browser ends on top whenever the
            // certification summary flag is on.
            if (rwc.disp_cert_table_sum == _ON)
                RptChrome.BringToFront();
            rwc.gWaitingResize = 1;
            set_log_viewer();

        }

        /// <summary>
        /// Lays out the spy pane, text zoom and clear buttons from the spy checkbox.
        /// gSpyResizing_Flag makes a call that arrives while another is running return at once. The
        /// flag is cleared only when the method reaches its end.
        /// </summary>
        private void resize_spy_dut_ctrl() {
            if (rwc.gSpyResizing_Flag == 1) return;
            rwc.gSpyResizing_Flag = 1;
            SPT_REPORT_WIN.Panel2Collapsed = !CK_SHOW_SPY.Checked;

            // The command-to-DUT pane is collapsed unless its checkbox is both visible and
            // checked.
            SP_SPY.Panel2Collapsed = !CK_SEND_CMD_2_DUT_CERTI.Visible || !CK_SEND_CMD_2_DUT_CERTI.Checked;
            if (CK_SHOW_SPY.Checked) {
                // With the spy shown, the zoom panel and clear button move into the text control
                // panel. BT_CLR_MON_2 is parked at Y=-100, outside the visible area.
                BT_CLR_MON_2.Location = new Point(180, -100);
                PN_TEXT_CTRL.Controls.Add(PN_TEXT_ZOOM);
                PN_TEXT_ZOOM.Location = new Point(2, 5);
                BT_CLEAR_MSG.Location = new Point(2, 24);
            }
            else {
                // Without the spy, BT_CLR_MON_2 is parked off-screen only on the gateway auto-test
                // view. The clear button sits 5 px right of the zoom panel, e.g. X = 180 + 100 + 5
                // = 285 for a 100 px wide zoom panel.
                BT_CLR_MON_2.Location = (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST) ? new Point(280, -100) : new Point(280, 3);
                PN_TIME_WINDOW.Controls.Add(PN_TEXT_ZOOM);
                PN_TEXT_ZOOM.Location = new Point(180, 5);
                BT_CLEAR_MSG.Location = new Point(180 + PN_TEXT_ZOOM.Size.Width +5, 5);
            }
            // Keeps the NST RX power/frequency panel 6 px above the MAC command panel's bottom. A
            // 400 px panel and an 80 px high box give Y = 314, while X is unchanged.
            PN_NST_RX_POW_FREQ.Location = new Point(PN_NST_RX_POW_FREQ.Location.X, PN_MAC_COMMAND.Size.Height - PN_NST_RX_POW_FREQ.Size.Height - 6);
            rwc.gSpyResizing_Flag = 0;
        }

        /// <summary>
        /// For Class B the ping-slot title and chart are shown and the duty-cycle label is hidden.
        /// Any other class label reverses all three.
        /// </summary>
        private void set_class_b_ping_slot_img_vis() {
            if (GetText(LB_CFG_CLASS).Contains("Class B")) {
                rwc.Dlg_Visible(LB_CLASSB_TIME_TITLE, true);
                rwc.Dlg_Visible(PB_CLASSB_TIME_CHART, true);
                rwc.Dlg_Visible(LB_DUTY_CYCLE, false);
            }
            else {
                rwc.Dlg_Visible(LB_CLASSB_TIME_TITLE, false);
                rwc.Dlg_Visible(PB_CLASSB_TIME_CHART, false);
                rwc.Dlg_Visible(LB_DUTY_CYCLE, true);
            }
        }

        /// <summary>
        /// Builds the one-line configuration summary. The base text is DUT type (with " TEST"
        /// removed), region, LoRaWAN version, upper-cased class and activation mode, joined by " /
        /// ". For example, "END DEVICE TEST" and "Class B" become "END DEVICE / … / CLASS B / …".
        /// The multi-channel string from get_multi_ch_mod_str is appended at the end of each
        /// branch.
        /// </summary>
        private void set_config_display_status_bar() {
            string tmp_str = LB_CFG_DUT_TYPE.Text.Replace(" TEST", "") + " / " + LB_CFG_REGION.Text + " / " + CB_LORAWAN_VER.Text+ " / " + LB_CFG_CLASS.Text.ToUpper() + " / "+CB_OTAA_ABP.Text;
            string tmp_2 = get_multi_ch_mod_str();

            // Link and performance views add the operator for KR, AS and CN regions. AS also adds
            // channel mode and frequency offset, CN LoRa adds the channel plan, and CN non-LoRa
            // adds the CLAA mode.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG || TAB_MAIN_MENU.SelectedTab == TAB_PERF) {
                if (GetText(LB_CFG_REGION).Contains("KR")) {
                    LB_CONFIG_STAT_TEXT.Text = tmp_str + " / " + CB_OPERATOR.Text + tmp_2;
                }
                else if (GetText(LB_CFG_REGION).Contains("AS")) {
                    LB_CONFIG_STAT_TEXT.Text = tmp_str + " / " + CB_OPERATOR.Text;
                    // The extra AS fields are appended when the version label lacks "1.0.2", or
                    // whenever it contains "1.0.3". tmp_2 is appended once at the end either way.
                    if (!GetText(LB_CFG_LORA_VER).Contains("1.0.2")|| GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                        LB_CONFIG_STAT_TEXT.Text += " / CH-MODE : " + CB_AS_CH_MODE.Text + " / F-OFFSET : " + LB_CFG_AS_F_OFS.Text + tmp_2;
                    else
                        LB_CONFIG_STAT_TEXT.Text += tmp_2;
                }
                else if (GetText(LB_CFG_REGION).Contains("CN")) {
                    if (GetText(LB_CFG_LORA_OP).Contains("LoRa"))
                    {
                        LB_CONFIG_STAT_TEXT.Text = tmp_str + " / " + CB_OPERATOR.Text;
                        if (!GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                            LB_CONFIG_STAT_TEXT.Text += " / CH-PLAN : " + LB_CN_AS_CH_PLAN.Text + tmp_2;
                        else
                            LB_CONFIG_STAT_TEXT.Text += tmp_2;
                    } else // non lora
                        LB_CONFIG_STAT_TEXT.Text = tmp_str + " / " + CB_OPERATOR.Text+" / MODE : "+CB_CLAA_MODE.Text+ tmp_2;
                }
                else {
                    LB_CONFIG_STAT_TEXT.Text = tmp_str + tmp_2;
                }
            } else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) {
                // The certification view shows the LB_CFG_LORA_OP label for KR rather than the
                // operator combo box. Other main tabs leave the status text unchanged.
                if (GetText(LB_CFG_REGION).Contains("KR")) LB_CONFIG_STAT_TEXT.Text = tmp_str + " / " + LB_CFG_LORA_OP.Text + tmp_2;
                else LB_CONFIG_STAT_TEXT.Text = tmp_str + tmp_2;
            } else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL) {
                LB_CONFIG_STAT_TEXT.Text = tmp_str + tmp_2;
            }
        }
    }
}
