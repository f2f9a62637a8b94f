/*
 * Resets the main window's controls: at startup one long routine sizes and places panels, seeds
 * default test parameters into shared state and loads settings, then runs every post-test
 * re-enable routine once. After each test, a matching routine re-enables buttons, restores run
 * captions and images, and clears the running flags. Most enable and visibility choices are
 * recomputed from the current text of the instrument-model and DUT-type labels, so they follow
 * whatever those labels hold at call time. The broad re-enable routine applies the model-based
 * hiding near its end, after its general enables.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json;
using System.IO;
using Microsoft.Win32;
using System.Net.Sockets;
using CefSharp.WinForms;
using System.Net.NetworkInformation;
using CefSharp;
using System.Linq;
using System.IO.Ports;
#pragma warning disable IDE1006 // 명명 스타일
#pragma warning disable CA1416

namespace PritaVel
{
    public partial class Form1 : Form
    {
        
        /// <summary>
        /// Recomputes model- and DUT-dependent enables and visibility from LB_DORRIBEX5020x and
        /// LB_CFG_DUT_TYPE on every call, so it must run after those labels are set. For example, a
        /// label containing 5020A disables and unchecks the frequency tolerance box but keeps the
        /// panels below visible.
        /// </summary>
        private void invisable_items_ato_rwc()
        {
            rwc.Dlg_Enable(CK_UTIL_GW_FREQ_TOL_TEST, !GetText(LB_DORRIBEX5020x).Contains("5021P") && !GetText(LB_DORRIBEX5020x).Contains("5020A"));
            // The box keeps its checked state only on a model that permits the test; otherwise it
            // is forced unchecked, so a disabled box never stays checked.
            rwc.Dlg_SetCk(CK_UTIL_GW_FREQ_TOL_TEST, !GetText(LB_DORRIBEX5020x).Contains("5021P") && !GetText(LB_DORRIBEX5020x).Contains("5020A") && CK_UTIL_GW_FREQ_TOL_TEST.Checked);

            rwc.Dlg_Visible(PN_NST_SA_FREQ, !GetText(LB_DORRIBEX5020x).Contains("5021P"));
            rwc.Dlg_Visible(TB_AGC_STAT, !GetText(LB_DORRIBEX5020x).Contains("5021P"));
            rwc.Dlg_Visible(LB_DORRIBEX2010A_STAT, !GetText(LB_DORRIBEX5020x).Contains("5021P"));
            rwc.Dlg_Visible(PN_2020_IMG, !GetText(LB_DORRIBEX5020x).Contains("5021P"));

            // Only a type label containing GATE enables the button; a label reading GATEWAY
            // enables it, and any other text, including empty, disables it.
            BT_PERF_GW_AUTO_TEST.Enabled = (GetText(LB_CFG_DUT_TYPE).Contains("GATE") ? true : false) ;
            // Reads the Enabled value set on the line above, so it must stay after it; the item
            // shows only for a non-5021P model with a gateway DUT and rwc.ENABLE_GW_AUTO equal to
            // 1.
            controlDUTGWToolStripMenuItem.Visible = (!GetText(LB_DORRIBEX5020x).Contains("5021P")) && (BT_PERF_GW_AUTO_TEST.Enabled && (rwc.ENABLE_GW_AUTO == 1));
            // Hidden when the model text contains 5020M or RWC5021P; any other text, including an
            // empty label, shows it.
            screenCaptureToolStripMenuItem.Visible = (GetText(LB_DORRIBEX5020x).Contains("5020M")) || GetText(LB_DORRIBEX5020x).Contains("RWC5021P") ? false : true;
        }

        /// <summary>
        /// Enables the script button only while rwc.gRWC5020_IsConnected is 1, and then blocks it
        /// just for a 5021P model combined with a gateway DUT; a 5021P with an end-device type
        /// stays enabled.
        /// </summary>
        private void set_bt_run_mac_script_en()
        {
            bool en = ((!GetText(LB_DORRIBEX5020x).Contains("5021P") || !GetText(LB_CFG_DUT_TYPE).Contains("GATE")) && (rwc.gRWC5020_IsConnected == 1));
            rwc.Dlg_Enable(BT_RUN_MAC_SCRIPT, en);
        }
        
        /// <summary>
        /// Restores the whole window to idle after a test: menus, configuration groups and panels
        /// first, then the per-model path, then model hiding, the macro panel, the run captions and
        /// images, and the timing flags. Several post-test routines call it, so changes here affect
        /// every test type.
        /// </summary>
        private void gui_enable_all_buttons()
        {
            gui_enable_all_main_menu();
            gui_set_cert_config_btns_true();
            gui_set_cert_run_btns_true();
            cert_enable_param_grp();
            enabled_menu_bar();
            rwc.Dlg_Enable(GR_PERF_TEST_CONFIG,true);
            rwc.Dlg_Enable(BT_NEW_DUT, true);
            newProjectToolStripMenuItem1.Enabled = true;
            newDUTToolStripMenuItem1.Enabled = true;
            rwc.Dlg_Enable(CB_DUT_LIST, true);
            rwc.Dlg_Enable(GB_PERF_SENS_TEST_COND, true);
            rwc.Dlg_Enable(BT_RESET_PERF_TEST_PARAMS, true);
            set_create_report_bt_enable();
            rwc.Dlg_Enable(BT_OPEN_REPORT,true);
            rwc.Dlg_Enable(BT_CON_STATUS_TXT, true);
            rwc.Dlg_Enable(GRB_DORRIBEX_CON, true);
            rwc.Dlg_Enable(PN_CONNECT_SETUP, true);
            rwc.Dlg_Enable(CK_SEND_CMD_2_DUT_CERTI, true);
            rwc.Dlg_Visible(PRG_CREATING_DOC, false);
            set_test_menu_cfg_enable();
            set_bt_run_mac_script_en();
            rwc.Dlg_Enable(BT_PERF_PER_TAB, true);
            rwc.Dlg_Enable(BT_PERF_LBT_TAB, true);
            rwc.Dlg_Enable(BT_LBT_INDI, true);
            rwc.Dlg_Enable(BT_UTIL_MFG_CFG, true);
            rwc.Dlg_Enable(PN_PERF_TAB, true);
            rwc.Dlg_Enable(BT_UTIL_LBT_CFG, true);
            rwc.Dlg_Enable(PN_NEW_DUT_MAKE, true);
            // Dispatch reads LB_SERIAL rather than LB_DORRIBEX5020x; the four listed models get the
            // full performance and utility runs, while a 5021P match or any unlisted text,
            // including an empty label, goes through disable_5021p_ns_function.
            if (this.GetText(LB_SERIAL).Contains("RWC5021P"))
            {
                disable_5021p_ns_function();
            }
            else if (this.GetText(LB_SERIAL).Contains("RWC5020B"))
            {
                gui_enable_all_perf_run();
                gui_enable_all_util_sub();
            }
            else if (this.GetText(LB_SERIAL).Contains("RWC5020M"))
            {
                gui_enable_all_perf_run();
                gui_enable_all_util_sub();
            }
            else if (this.GetText(LB_SERIAL).Contains("RWC5021B"))
            {
                gui_enable_all_perf_run();
                gui_enable_all_util_sub();
            }
            else if (this.GetText(LB_SERIAL).Contains("RWC5021M"))
            {
                gui_enable_all_perf_run();
                gui_enable_all_util_sub();
            }
            else
            {
                disable_5021p_ns_function();
            }
            
            // Runs after the enables above, so its model-based disabling and hiding take effect
            // over them.
            invisable_items_ato_rwc();
            gui_enable_all_util_menu();
            // The macro command panel shows on the link tab, and on the utility tab only when the
            // NSG or NSA sub-tab is selected; every other combination hides it.
            rwc.Dlg_Visible(PN_MAC_COMMAND, ((rwc.selected_main_menu == rwc.MAIN_MENU_LINK) || ((rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) && (rwc.selected_util_sub == rwc.SUB_UTIL_NSG)) || ((rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) && (rwc.selected_util_sub == rwc.SUB_UTIL_NSA))) ? true : false);
            this.system_show_scr_ato_license();
            this.SetText(BT_RUN_FUOTA_CERTI_TEST, "START TEST");
            this.SetText(BT_RUN_FUOTA_DORRIBEX_TEST, "START TEST");
            // Resets the gateway run button and result labels and sets rwc.gRunStat to IDLE; when
            // connected on the performance NRT sub-tab it also sends a command to the instrument.
            this.enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
            this.perf_renew_per_tested_graph_and_text();
            rwc.gTotalTimeEn = 0;
            rwc.gCurrItemTimeEn = 0;
            // The caption check is case-insensitive through ToLower, so WAITING or Waiting both
            // match; it applies only while the button is disabled.
            if (GetText(BT_RUN_PERF_TEST).ToLower().Contains("waiting") && (BT_RUN_PERF_TEST.Enabled != true))
            {
                SetText(BT_RUN_PERF_TEST, "START TEST");
            }
            // Runs last, so its START TEST captions replace the RUN caption that
            // enable_buttons_after_gw_auto set on the gateway button above.
            set_btn_img_init();
        }

        /// <summary>
        /// A certification run ends with the full window restore, and rwc.gAtest_flag is cleared
        /// only after it.
        /// </summary>
        private void enable_buttons_after_certi_test()
        {
            this.gui_enable_all_buttons();
            rwc.gAtest_flag = 0;
        }

        /// <summary>
        /// Re-enables only the remote-command editor and returns the send button to its run caption
        /// and image; unlike the broader routines it does not call gui_enable_all_buttons.
        /// </summary>
        private void enable_buttons_after_rmt()
        {
            rwc.Dlg_Enable(BT_UTIL_RMT_SEND_CMDS, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_SAVE_CMD, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_OPEN_FILE, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_VERIFY_CMD, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_CLEAR_CMD, true);
            rwc.Dlg_Enable(CB_DORRIBEX5020A_USAGE_TEMPLATE, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_STEP_SEND, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_SEND_LINE, true);
            rwc.Dlg_Enable(RTB_SEND_CMD, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_SEND_CMDS, true);
            this.SetText(BT_UTIL_RMT_SEND_CMDS, UTIL_RUN_TEXT);
            this.system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, img_btn_run);
        }

        /// <summary>
        /// Restores the tab selectors, the remote-command editor and the DUT control buttons after
        /// a DUT control session; the certification tab is left to set_cert_tab_en_disen instead of
        /// being enabled directly.
        /// </summary>
        private void enable_buttons_after_dut_ctrl()
        {
            rwc.Dlg_Enable(BT_SEL_LINK_LOG_TAB, true);
            rwc.Dlg_Enable(BT_SEL_UTIL_TAB, true);
            rwc.Dlg_Enable(BT_SEL_PERF_TAB, true);
            this.set_cert_tab_en_disen();


            rwc.Dlg_Enable(BT_UTIL_RMT_SEND_CMDS, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_SAVE_CMD, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_OPEN_FILE, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_VERIFY_CMD, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_CLEAR_CMD, true);
            rwc.Dlg_Enable(CB_DORRIBEX5020A_USAGE_TEMPLATE, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_STEP_SEND, true);
            rwc.Dlg_Enable(BT_UTIL_RMT_SEND_LINE, true);

            rwc.Dlg_Enable(BT_DUT_CTRL_RUN_SEND, true);
            rwc.Dlg_Enable(BT_CLEAR_DUT_CMD_SCR, true);
            rwc.Dlg_Enable(BT_CON_DUT_RS232, true);
            rwc.Dlg_Enable(BT_SHOW_DUT_CMD, true);
            rwc.Dlg_Enable(BT_DUT_CTRL_FILE_SAVE, true);
            rwc.Dlg_Enable(BT_DUT_CTRL_FILE_OPEN, true);
            rwc.Dlg_Enable(BT_SEND_DUT_CTRL_CMD, true);
            rwc.Dlg_Enable(BT_SEND_DUT_CTRL_CMD_LINE, true);
            rwc.Dlg_Enable(RTB_SEND_CMD, true);

            // The send button gets back UTIL_RUN_TEXT and the run image, matching the idle look of
            // the other run buttons.
            this.SetText(BT_DUT_CTRL_RUN_SEND, UTIL_RUN_TEXT);
            this.system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, img_btn_run);
        }

        /// <summary>
        /// After report generation, the report button caption is restored and its enable state is
        /// left to set_create_report_bt_enable; the status box is cleared before the full window
        /// restore.
        /// </summary>
        private void enable_buttons_after_gen_doc()
        {
            this.SetText(BT_CREATE_REPORT, "CREATE REPORT");

            this.set_create_report_bt_enable();
            this.SetText(TB_STATUS, "");
            this.gui_enable_all_buttons();
            rwc.Dlg_Visible(PRG_CREATING_DOC, false);
        }

        /// <summary>
        /// Unlike the other post-test routines, this one does not call gui_enable_all_buttons. It
        /// clears the test flag, redraws the parameter text and graph for perf.gPerfTestReportSel,
        /// clears the status label and resets the run button.
        /// </summary>
        private void enable_buttons_after_perf_test()
        {
            rwc.gAtest_flag = 0;
            set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);
            SetText(LB_PER_STAT, "");
            SetText(BT_RUN_PERF_TEST, "START TEST");
            system_change_bt_img_to(BT_RUN_PERF_TEST, img_btn_run);
        }

        /// <summary>
        /// Hides the flow chart and resets the manufacturing button before gui_enable_all_buttons,
        /// whose final set_btn_img_init call sets the same caption and image again.
        /// </summary>
        private void enable_buttons_after_mfg()
        {
            rwc.gAtest_flag = 0;
            rwc.Dlg_Visible(PN_MSG_FLOW_CHART, false);
            rwc.Dlg_Enable(BT_RUN_UTIL_MFG, true);
            SetText(BT_RUN_UTIL_MFG, UTIL_RUN_TEXT);
            system_change_bt_img_to(BT_RUN_UTIL_MFG, img_btn_run);
            gui_enable_all_buttons();
        }

        /// <summary>
        /// gui_enable_all_buttons runs first, so the explicit enables below for the LBT button and
        /// panel come after its model-dependent steps.
        /// </summary>
        private void enable_buttons_after_lbt_test()
        {
            gui_enable_all_buttons();
            rwc.gAtest_flag = 0;
            SetText(BT_RUN_LBT, "START TEST");
            system_change_bt_img_to(BT_RUN_LBT, img_btn_run);
            rwc.Dlg_Enable(BT_RUN_LBT, true);
            rwc.Dlg_Enable(PN_LBT, true);
        }
        
        /// <summary>
        /// Ends a gateway automatic test on the given button. It clears the test flag, may leave
        /// JSON protocol mode on the instrument, restores the button, strips in-progress markers
        /// from the five result labels and recolours each by its test index, and only then sets the
        /// run state to IDLE.
        /// </summary>
        private void enable_buttons_after_gw_auto(Button BT)
        {
            rwc.gAtest_flag = 0;
            // The command is sent only while connected with the performance menu on the NRT
            // sub-tab; in any other state nothing goes to the instrument.
            if(rwc.gRWC5020_IsConnected == 1 && rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub == rwc.SUB_PERF_NRT)
            {
                rmt.query_remote_cmd(rmt.rwcSock1, "CONF:PROTOCOL:JSON_MODE OFF");   
            }

            system_change_bt_img_to(BT, img_btn_run);
            rwc.Dlg_Visible(BT, true);
            SetText(BT, "RUN");
            
            // Removes the word Testing, then the dash separator, then double spaces; for example,
            // TX POWER - Testing becomes TX POWER - and then TX POWER.
            SetText(LB_GW_AUTO_TX_TABLE, GetText(LB_GW_AUTO_TX_TABLE).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_TXPOW_TEST_IDX);
            SetText(LB_GW_AUTO_RSSI, GetText(LB_GW_AUTO_RSSI).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_RSSI_TEST_IDX);
            SetText(LB_GW_AUTO_SENS, GetText(LB_GW_AUTO_SENS).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_SENS_TEST_IDX);
            SetText(LB_GW_AUTO_FOFS, GetText(LB_GW_AUTO_FOFS).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX);
            SetText(LB_GW_AUTO_CW_INF, GetText(LB_GW_AUTO_CW_INF).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_CW_INF_TEST_IDX);

            // Set last, so the run state reads IDLE only after the button and labels are restored.
            rwc.gRunStat = rwc.IDLE;
        }

        /// <summary>
        /// Brings every test area to idle at once by running each post-test routine in turn, then
        /// hides the receive gain warning and restores the whole window again, so that final
        /// gui_enable_all_buttons call decides the end state.
        /// </summary>
        private void set_init_all()
        {
            
            enable_buttons_after_certi_test();
            enable_buttons_after_perf_test();
            enable_buttons_after_rmt();
            enable_buttons_after_dut_ctrl();
            enable_buttons_after_gen_doc();
            enable_buttons_after_mfg();
            enable_buttons_after_lbt_test();
            enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
            
            rwc.Dlg_Enable(PN_NEW_DUT_MAKE, true);
            set_rx_gain_warn_win_invisible();
            gui_enable_all_buttons();
            rwc.gRunStat = rwc.IDLE;
        }

        /// <summary>
        /// Certification, performance, LBT, gateway and FUOTA buttons get START TEST, while the
        /// manufacturing and NST utility buttons get UTIL_RUN_TEXT. The link and MAC script buttons
        /// only get the run image; their captions are left unchanged.
        /// </summary>
        private void set_btn_img_init()
        {
            SetText(BT_RUN_EU_CERTI_TEST, "START TEST");
            SetText(BT_RUN_US_CERTI_TEST, "START TEST");
            SetText(BT_RUN_AS_CERTI_TEST, "START TEST");
            SetText(BT_RUN_KR_CERTI_TEST, "START TEST");
            SetText(BT_RUN_SK_CERTI_TEST, "START TEST");
            SetText(BT_RUN_IN_CERTI_TEST, "START TEST");
            SetText(BT_RUN_ALL_CERTI_TEST, "START TEST");
            SetText(BT_RUN_CLS_B_CERTI_TEST, "START TEST");
            SetText(BT_RUN_CLS_C_CERTI_TEST, "START TEST");
            SetText(BT_RUN_PERF_TEST, "START TEST");
            SetText(BT_RUN_LBT, "START TEST");
            SetText(BT_RUN_GW_AUTO_TEST, "START TEST");
            SetText(BT_RUN_UTIL_MFG, UTIL_RUN_TEXT);
            SetText(BT_RUN_UTIL_NST, UTIL_RUN_TEXT);
            SetText(BT_RUN_FUOTA_CERTI_TEST, "START TEST");
            SetText(BT_RUN_FUOTA_DORRIBEX_TEST, "START TEST");

            system_change_bt_img_to(BT_RUN_CLS_B_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_CLS_C_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_ALL_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_EU_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_US_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_AS_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_KR_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_SK_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_IN_CERTI_TEST, img_btn_run);

            system_change_bt_img_to(BT_RUN_UTIL_MFG, img_btn_run);
            system_change_bt_img_to(BT_RUN_LBT, img_btn_run);
            system_change_bt_img_to(BT_RUN_GW_AUTO_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_UTIL_NST, img_btn_run);
            system_change_bt_img_to(BT_RUN_LINK, img_btn_run);
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, img_btn_run);
            system_change_bt_img_to(BT_RUN_FUOTA_CERTI_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_FUOTA_DORRIBEX_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_PERF_TEST, img_btn_run);
            
        }

        /// <summary>
        /// Startup routine that lays out panels, seeds default FUOTA, NST and performance values
        /// into the nst, perf and rwc fields, and makes combo boxes list-only with default
        /// selections. It then loads the utility ini file and network adapters, sets empty project
        /// and DUT names, runs set_init_all, and enables the form only at the end.
        /// </summary>
        private void initialize_myform()
        {
            PN_GWT_NRT_GRAPH_TEMP.Size = new System.Drawing.Size(680, 420);
            PN_GWT_NRT_GRAPH_TEMP.Location = new System.Drawing.Point(700, 0);
            LB_LINK_L.ForeColor = Color.White;
            this.clear_dut_cmd();
            richTextBox1.BringToFront();
            // Fill docking makes the gateway result panel cover its parent and follow later
            // resizes.
            PN_GW_AUTO_RESULT.Dock = System.Windows.Forms.DockStyle.Fill;
            PN_MFG_WINDOW.SendToBack();

            RTB_TMP.Size = new System.Drawing.Size(10000, 500);
            rwc.Dlg_Visible(GRB_MAC_CMD_2, true);
            rwc.Dlg_Visible(GRB_MAC_CMD_3, true);
            SetText(CB_SYS_REF_CLK_SEL, "INT");
            CB_SYS_REF_CLK_SEL.BackColor = Color.SlateGray;
            GRB_GWT_NRT_SF_BOX.Size = new Size(520, 125);
            // The NRT settings bar (RX AGC, mask editor) sits under the box, clear of the testing log.
            PN_UTIL_GW_NST_TITLE.Location = new Point(GRB_GWT_NRT_SF_BOX.Left, GRB_GWT_NRT_SF_BOX.Bottom + 3);
            GR_CONFIG_KEYS.Location = new Point(2, 27);
            // Only the height changes; the width keeps its designer value.
            PN_CN_AS_CH.Size = new System.Drawing.Size(PN_CN_AS_CH.Size.Width, 49);
            GRB_US_CHGRP_CONFIG.Location = new System.Drawing.Point(3, GRB_US_CHGRP_CONFIG.Location.Y);
            PN_GW_AUTO_GRAPH_AREA.Location = new System.Drawing.Point(0, GR_GW_AUTO_INFO.Size.Height);


            // FTC, FTR에 대한 재부팅 명령 삽입 파라메터를 확장함
            GRB_FTC_REBOOT_TIME.Size = new System.Drawing.Size(425, 93);
            GRB_FTC_REBOOT_CDOWN.Size = new System.Drawing.Size(425, 93);
            GRB_FTC_REBOOT_TIME.Location = new System.Drawing.Point(23, 17);
            GRB_FTC_REBOOT_CDOWN.Location = new System.Drawing.Point(23, 115);
            PN_FUOTA_2_2_RST_TIME_PARAM.Size = new System.Drawing.Size(484, 220); 
            PN_FUOTA_2_2_RST_TIME_PARAM.Location = new Point(11, 21);
            PN_DORRIBEX5020A_CONTROL.Size = new Size(280, 216);
            SetText(RTB_GW_TESTING_LOG, "");
            set_vis_con_panel("LAN");
            system_setup_dorribex5020_stat_uncon();

            GRB_MAC_CMD_1.BackColor = Color.Ivory;
            GRB_MAC_CMD_2.BackColor = Color.Ivory;
            GRB_MAC_CMD_3.BackColor = Color.Ivory;

            // Applies the reduced feature set at startup before any instrument connects;
            // gui_enable_all_buttons later decides the model path again from LB_SERIAL.
            disable_5021p_ns_function();
            set_mac_script_en();
            RTB_GW_TESTING_LOG.BringToFront();
            // Places the JSON monitor near the bottom-right corner. A 1200 by 800 form with a 300
            // by 200 panel puts it at (880, 540).
            PN_JSON_MON.Location = new Point(this.Size.Width - PN_JSON_MON.Size.Width - 20, this.Size.Height - PN_JSON_MON.Size.Height - 60);
            // The header captures the spinner value once at startup; later spinner changes are not
            // reflected by this line.
            SetText(LB_JSON_MON_HEAD, "JSON PACKET MONITOR (Max. " + NUM_NRT_MAX_LINE.Value.ToString() + " Lines)");
            SetText(CK_SHOW_SPY, "View SPY MSG (Max. " + NUM_SPY_MAX_LINE.Value.ToString() + " Lines)");

            set_rx_gain_warn_win_invisible();
            PN_MALF_OPT.Location = new Point(450, 175);
            rwc.Dlg_Visible(PN_MALF_OPT, false);
            PN_MALF_OPT.Size = new Size(220, 182);


            // Repeat Down-Up panel position setting
            PN_PROT_EDT_DL_DR.Location = new Point(12, 31);
            // Point is a struct, so the value is copied. The two panels overlap exactly, and
            // moving one later does not move the other.
            PN_PROT_GWT_UL_DR.Location = PN_PROT_EDT_DL_DR.Location;


            // Fixed default strings are assigned here, while the FUOTA fields below copy the
            // controls' current values; they are not read again after open_ini_util later in this
            // method.
            nst.gFOTc_GenAppKEY = "12345678901234567890123456789012";
            nst.gFOTr_GenAppKEY = "12345678901234567890123456789012";
            this.ext_min_max_class_b_freq();
            nst.NST_MFG_FSK_SWORD = "C194C1";
            nst.NST_SG_FSK_SWORD = "C194C1";
            nst.NST_MFG_PL = "00000000000000000000000000000001";
            nst.NST_SG_PL = "00000000000000000000000000000001";
            nst.gFotc_FrgDes = TB_FUOTA_DESC.Text;
            nst.gFotc_McAdr = TB_FUOTA_MC_ADDR.Text;
            nst.gFotr_FrgDes = TB_FUOTA_DESC.Text;
            // Any encoding text containing V1 selects version 1; every other text, including
            // empty, selects 2.
            nst.gFotr_FragVer = (CB_FUOTA_ENC_VERSION.Text.Contains("V1"))? 1 : 2;
            nst.gFotr_McAdr = TB_FUOTA_MC_ADDR.Text;
            nst.gFotc_FragVer = (CB_FUOTA_ENC_VERSION.Text.Contains("V1")) ? 1 : 2;
            nst.gFotc_GenKey = TB_GEN_APP_KEY.Text;
            nst.gFotr_GenKey = TB_GEN_APP_KEY.Text;
            // The decimal spinner value is cast to int, so any fraction is dropped.
            nst.gFotc_McPeriod = (int)NUM_FUOTA_MC_PERIOD.Value;
            nst.gFotr_McPeriod = (int)NUM_FUOTA_MC_PERIOD.Value;
            perf.PERF_TESTED_WAN_VER_STR = "1.0.2";
            rwc.gUSED_EQUIP = "5020A";
            rwc.gUSED_EQUIP_SN = "0x0000001";

            // A hidden debug checkbox is forced off; a visible one keeps its state.
            if (!this.CK_SHOW_DEBUG_WIN.Visible) { CK_SHOW_DEBUG_WIN.Checked = false; }
            if (rwc.SUPPORT_GATHER_RMT_CMD == 1)
            {
                readRemoteCmdToolStripMenuItem.Visible = true;
            }
            PN_NST_CRI_PARAMS.Size = new Size(362, 116);
            PN_EDT_POWERS_EXT.Size = new Size(255, 310);
            PN_EDT_POWERS.Size = new Size(255, 340);
            PN_NST_PROT_PARM_FSK.Location = new Point(13, 48);
            PN_NST_PROT_PARM_LORA.Location = new Point(13, 48);
            // The panel and scrollbar get the form height minus dh, clamped to at least 1. A
            // 900-high form gives 662, and a 200-high form gives -38, clamped to 1.
            int dh = 238;
            PN_NST_PROT_EXT.Size = new Size(PN_NST_PROT_EXT.Size.Width, this.Size.Height - dh > 0 ? this.Size.Height - dh : 1);
            VSCR_NST_PROT.Size = new Size(VSCR_NST_PROT.Size.Width, this.Size.Height - dh > 0 ? this.Size.Height - dh : 1);
            PN_UL_CH_LIST_ITEMS.Size = new Size(307, 164);
            PN_UL_CH_LIST_ITEMS.Location = new Point(4, 19);
            PN_GW_CH_LIST_ITEMS.Location = new Point(4, 19);
            GR_USER_PAYLOAD.Location = new Point(6, 78);
            GR_RF_PARAM.Size = new Size(330, GR_RF_PARAM.Size.Height);
            GRB_US_CHGRP_CONFIG.Size = new Size(GR_RF_PARAM.Size.Width, GRB_US_CHGRP_CONFIG.Size.Height);
            PN_NST_MSG_BOX_TITLE.Location = new Point(-1,-1);

            refresh_mac_cmd_list_in_linktab();
            GR_USER_PAYLOAD.SendToBack();
            openPrj.DefaultExt = "prj";
            openPrj.Filter = "Project file|*.prj";
            openPrj.Title = "select a Project File";
            openPrj.FileName = "*.prj";
            rwc.gDemoPrjFlag = 0;
            // Index 1 needs at least two items in the list, because an out-of-range SelectedIndex
            // throws.
            CB_RX_INIT_GAIN.SelectedIndex = 1;
            openDemoProjectToolStripMenuItem.Visible = (rwc.ENABLE_DEMO_PRJ == 1) ? true : false;

            change_pn_img_to(PN_LBT_BURST_PIC, img_lbt_burst1);
 
            PN_UPDATE_FCNT.Location = new Point(166,8);
            PN_AFCNT.Location = new Point(166, 8);
            set_btn_img_init();
            NUM_PERF_CH_MASK.BackColor = TARGET_MASK_COLOR;
            RB_BLUE.Checked = true;

            // The button shows only when rwc.ENABLE_GW_AUTO is 1. The menu line after it reads the
            // button's Enabled value as it stands now, and invisable_items_ato_rwc recomputes both
            // later.
            BT_PERF_GW_AUTO_TEST.Visible = (rwc.ENABLE_GW_AUTO == 1) ? true : false;
            controlDUTGWToolStripMenuItem.Visible = (!GetText(LB_DORRIBEX5020x).Contains("5021P")) && (BT_PERF_GW_AUTO_TEST.Enabled && (rwc.ENABLE_GW_AUTO == 1));
            remoteByOtherToolStripMenuItem.Visible = (rwc.ENABLE_PC_CTRL == 1) ? true : false;
             // Colours follow CK_BLACK_SCREEN as read at startup: checked gives white text on
             // black, unchecked gives black on white.
             richTextBox1.BackColor = (CK_BLACK_SCREEN.Checked) ? Color.Black : Color.White;
            richTextBox1.ForeColor = (CK_BLACK_SCREEN.Checked) ? Color.White : Color.Black;
            set_monitor_windows_disp();
            init_rmt_cmd_rtb();
            init_perf_gw_auto_result_gui_status();
            init_perf_lbt_result_gui_status();
            init_perf_per_result_gui_status();

            // List-only style blocks free typing, so each box's Text can only be one of its items.
            CB_DORRIBEX5020_MODE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_DUT_LIST.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_DUT_TYPE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_DUT_REGION.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_LORA_REGION.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_OTAA_ABP.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_LORAWAN_VER.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_LORAWAN_VER.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_CFG_CLASS.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_CN_CH_PLAN.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_CN_CH_PLAN.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_AS_CH_MODE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_AS_CH_MODE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_OPERATOR.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_CLASS.DropDownStyle = ComboBoxStyle.DropDownList;

            this.backupProtParams();

            // Setting SelectedIndex raises the WinForms selection-changed event, and index 0 needs
            // each list to be non-empty.
            CB_DORRIBEX5020A_USAGE_TEMPLATE.SelectedIndex = 0;
            testConfigToolStripMenuItem.Enabled = false;
            perf.gPerfPerTestItemIdx = 0;
            CB_LORA_REGION.SelectedIndex = 0;
            CB_NEW_DUT_TYPE.SelectedIndex = 0;
            CB_NEW_DUT_REGION.SelectedIndex = 0;
            CB_DORRIBEX5020_MODE.SelectedIndex = 0;
            CB_UTIL_EDT_MAC_CMD_1.SelectedIndex = 0;
            CB_UTIL_EDT_MAC_CMD_2.SelectedIndex = 0;
            CB_UTIL_EDT_MAC_CMD_3.SelectedIndex = 0;
            // With list-only style, this Text assignment matches the item already selected, so it
            // keeps text and selection consistent.
            CB_LORA_REGION.Text = CB_LORA_REGION.Items[CB_LORA_REGION.SelectedIndex].ToString();
            CB_NEW_DUT_REGION.Text = "EU_868";
            // PER RX1 is the default report selection; show_perf_per_chart and
            // click_perf_test_title below use the same default.
            perf.gPerfTestReportSel = perf.TEST_PERF_PER_RX1; // set default;
            show_perf_per_chart(); // set default;
            set_cert_run_btns_false();
            LB_REGION_TITLE.Text = "REGION";
            // Runs after the defaults above, so any control it sets ends up with the file's value.
            open_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
          
            rmt.listup_nic_adapter(CB_SERVER_IP);

            system_set_ip();

            // Starts with no project: the path is the current folder and both names are NONE.
            // PrjData copies them before set_prj_ini_name and set_dut_ini_name run.
            TB_PROJECT_PATH.Text = ".\\";
            TB_PRJ_NAME.Text = "NONE";
            TB_DUT_NAME.Text = "NONE";
            PrjData.PrjPath = TB_PROJECT_PATH.Text;
            PrjData.PrjName = TB_PRJ_NAME.Text; 
            PrjData.DutName = TB_DUT_NAME.Text;
            set_prj_ini_name();
            set_dut_ini_name();
            // The bitmap list loads only when neither the DUT name nor its path holds the NONE
            // placeholder.
            if (!PrjData.DutName.Equals("NONE") && !PrjData.DutPath.Contains("NONE"))
            {
                update_bmp_list(PrjData.DutPath);
            }
            // Report creation stays off while the DUT list shows NONE.
            if (CB_DUT_LIST.Text.Equals("NONE"))
            {
                BT_CREATE_REPORT.Enabled = false;
            }
            
            setup_color_titlebar();
            change_sens_pow_stop_values();
            check_invalid_sens_cri_range_all();
            system_setup_dorribex5020_stat_uncon();
            listup_class_option();
            set_init_form_size_and_pos();
            init_cw_inf_freq_spec();
            setup_color_titlebar();

            // Set Main Button Color
            set_main_button_color();
            

            set_util_sel_sub_color();

            set_perf_sel_sub_color();
            get_rx_gain_stat();


            // NST를 위한 패킷 Info 값 변경 가능하도록 전체를 메모리에 올림
            init_nst_values_to_mem();

            // 팝업창 설정
            close_my_popup();

            TAB_PERF_SUB.SelectedTab = TAB_PERF_PER;
            // Adding the group box to the tab's Controls moves it out of its previous parent; its
            // location and caption are set after the move.
            TAB_UTIL_FUOTA_DORRIBEX.Controls.Add((Control)GRB_FUOTA_CONFIG);
            setup_fuota_certi_test_params_text(0);

            GRB_FUOTA_CONFIG.Location = new Point(14, 35);
            GRB_FUOTA_CONFIG.Text = "FUOTA PARAMETERS";

            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_MFG;

            click_perf_test_title(perf.TEST_PERF_PER_RX1);
            show_current_work(0);
            // Runs near the end because its re-enable routines read labels, buttons and flags that
            // the steps above set up.
            set_init_all();
            
            main_menu_tab_sel();
            set_wins_ato_func();
            set_gw_test_result_graph_size();
            invalidate_gw_auto_graph();

            // DEBUG 윈도우 크기 및 위치 조정
            PN_DEBUG_WIN.Location = new Point(this.Size.Width - PN_DEBUG_WIN.Size.Width - 20, this.Size.Height - PN_DEBUG_WIN.Size.Height - 60);
            PN_DEBUG_WIN.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

            // Version 화면 조정
            PN_VERSION_INFO.Size = new Size(241, 129);
            PN_CLASS_C_PER_WARNING.Size = new Size(330,124);

            set_perf_graph_pos_size();
            // 호출전에 먼저 초기화되어야함.
            PN_VERSION_INFO.Location = new Point(this.Size.Width / 2 - PN_VERSION_INFO.Size.Width / 2, this.Size.Height / 2 - PN_VERSION_INFO.Size.Height / 2);
            system_setup_dorribex5020_stat_uncon();

            // Enabled last, so the form accepts input only after the whole setup has run.
            this.Enabled = true;
            return;
        }
        /// <summary>
        /// Gives the three performance graph panels the same width and PN_GRAPH_BACK's current
        /// height before set_perf_graph_pn_loc positions them. Calling it again after a resize
        /// brings their heights back in line.
        /// </summary>
        private void set_perf_graph_pos_size()
        {
            PN_DRAW_PER.Size = new Size(610, PN_GRAPH_BACK.Size.Height );
            PN_GRAPH_POW.Size = new Size(610, PN_GRAPH_BACK.Size.Height);
            PN_DRAW_CLK_SHIFT.Size = new Size(610, PN_GRAPH_BACK.Size.Height);
            set_perf_graph_pn_loc();
        }
    } //public partial class Form1 : Form
 

} //namespace PritaVel
#pragma warning restore IDE1006 // 명명 스타일
#pragma warning restore CA1416
