/*
 * Drives the performance tab's parameter title and graph checkboxes, runs the certification and
 * performance automation sequences, writes tab-separated link messages into rich text boxes,
 * forwards the instrument's device-control requests to the device serial port, pushes activation
 * keys to the instrument, and toggles elapsed-time flags. These methods share state through
 * Module1 globals: gAtest_flag is 1 during a certification run and 0 otherwise, gRunStat records
 * the run mode, and gPerfPerTestItemIdx decides between RX1 and RX2 titles. Both automation
 * methods end by clearing gAtest_flag and gTimer_stop_mon_flag.
 * set_perf_param_text_and_sel_test_graph_in_perftab branches on gAtest_flag, so the title it picks
 * depends on whether a certification run is in progress.
 */
namespace LoRa {
    using System;
    using System.Drawing;
    using System.IO.Ports;
    using System.Net.Sockets;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Updates the PER/power chart state, the RX1/RX2 graph checkboxes and the test-parameter
        /// group title from the class and device-type labels. The chart branch uses SelReport 0 or
        /// 1 for PER, but Module1.gPerfTestReportSel == 2 for power. When CK_SHOW_PER_WIN is
        /// unchecked, only the sync checkbox visibility and the title change, and both charts are
        /// disabled. Any other SelReport with the window shown changes no chart, yet save_perf_ck
        /// still runs on every path.
        /// </summary>
        private void set_perf_param_text_and_sel_test_graph_in_perftab(int SelReport)
        {
            // The MAC command panel is hidden on every call, whatever branch follows.
            PN_MAC_COMMAND.Visible = false;
            if (CK_SHOW_PER_WIN.Checked)
            {
                if (SelReport == 0 || SelReport == 1)
                {
                    // The chart is enabled only while the performance tab is visible; on any other
                    // tab both PER and power charts are disabled, though the checkbox updates
                    // below still run.
                    if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                    {
                        set_perf_per_chart_enable();
                    }
                    else
                    {
                        set_perf_per_pow_disable();
                    }
                    // gAtest_flag is 1 while Start_LoraCertiAutoThread is running, so this branch
                    // sets labels for a certification run.
                    if (Module1.gAtest_flag == 1)
                    {
                        // Class B and Class C use one receive window, so only the first checkbox
                        // is shown (relabelled PING or RXC) and the sync option is hidden. Any
                        // other class shows RX1 and RX2 and the sync option.
                        if (LB_CFG_CLASS.Text.Contains("Class B"))
                        {
                            CK_PER_GRAPH_RX1.Text = "PING";
                            show_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                        else if (LB_CFG_CLASS.Text.Contains("Class C"))
                        {
                            CK_PER_GRAPH_RX1.Text = "RXC";
                            show_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                        else
                        {
                            CK_PER_GRAPH_RX1.Text = "RX1";
                            show_ck_per_graph_rx1();
                            show_ck_per_graph_rx2();
                            CK_PERF_PARAM_SYNC.Visible = true;
                        }
                        // This check runs after the class checks and overrides them for a gateway:
                        // both graph checkboxes are hidden, RX1 is forced checked so the graph
                        // still has a series, and sync is hidden.
                        if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                        {
                            GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(UL)";
                            hide_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                            CK_PER_GRAPH_RX1.Checked = true;
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                    }
                    else if (Module1.gAtest_flag == 0)
                    {
                        // Outside certification runs, end devices get a title chosen per receive
                        // window. Gateways and all other types are handled in the else branch.
                        bool flag = LB_CFG_DUT_TYPE.Text.Contains("END DEVICE");
                        if (flag)
                        {
                            if (LB_CFG_CLASS.Text.Contains("Class B"))
                            {
                                CK_PER_GRAPH_RX1.Text = "PING";
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();
                                CK_PERF_PARAM_SYNC.Visible = false;
                            }
                            else if (LB_CFG_CLASS.Text.Contains("Class C"))
                            {
                                CK_PER_GRAPH_RX1.Text = "RXC";
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();
                                CK_PERF_PARAM_SYNC.Visible = false;
                            }
                            else
                            {
                                CK_PER_GRAPH_RX1.Text = "RX1";
                                show_ck_per_graph_rx1();
                                show_ck_per_graph_rx2();
                                CK_PERF_PARAM_SYNC.Visible = true;
                            }
                            // gPerfPerTestItemIdx below IDX_END_OF_RX1 means the current item uses
                            // the first window; at or above it, the RX2 title is used. For
                            // example, with IDX_END_OF_RX1 = 10, an index of 9 gives the
                            // RX1/PING/RXC title and 10 gives the RX2 title.
                            if (Module1.gPerfPerTestItemIdx < Module1.IDX_END_OF_RX1)
                            {
                                if (LB_CFG_CLASS.Text.Contains("Class B"))
                                {
                                    GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(PING)";
                                    CK_PERF_PARAM_SYNC.Visible = false;
                                }
                                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                                {
                                    GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(RXC)";
                                    CK_PERF_PARAM_SYNC.Visible = false;
                                }
                                else
                                {
                                    // With CK_PERF_PARAM_SYNC checked the title carries no window
                                    // suffix; otherwise it names RX1.
                                    GRB_PERF_TEST_PARAM.Text = (CK_PERF_PARAM_SYNC.Checked ? "TEST PARAMETERS" : "TEST PARAMETERS(RX1)");
                                    CK_PERF_PARAM_SYNC.Visible = true;
                                }
                            }
                            else
                            {
                                // This branch does not look at the class, so a Class B or C device
                                // whose item index is past the RX1 range gets the RX2 title, and
                                // the sync checkbox becomes visible again after the class branch
                                // above hid it.
                                GRB_PERF_TEST_PARAM.Text = (CK_PERF_PARAM_SYNC.Checked ? "TEST PARAMETERS" : "TEST PARAMETERS(RX2)");
                                CK_PERF_PARAM_SYNC.Visible = true;
                            }
                        }
                        else
                        {
                            // Non-end-device path: a gateway gets the uplink title, a forced RX1
                            // series and no visible graph checkboxes.
                            if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                            {
                                GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(UL)";
                                CK_PER_GRAPH_RX1.Checked = true;
                                CK_PERF_PARAM_SYNC.Visible = false;
                                hide_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();
                            }
                            else
                            {
                                // Any other device type gets the plain title and a single visible
                                // RX1 checkbox. The PER chart is enabled here even when the
                                // performance tab is not selected.
                                GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS";
                                CK_PERF_PARAM_SYNC.Visible = false;
                                set_perf_per_chart_enable();
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();
                            }
                        }
                    }
                    // Repaints the PER drawing panel so it reflects the checkbox changes just
                    // made.
                    PN_DRAW_PER.Invalidate();
                }
                else if (Module1.gPerfTestReportSel == 2)
                {
                    if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                    {
                        set_perf_pow_chart_enable();
                    }
                    else
                    {
                        set_perf_per_pow_disable();
                    }
                    refresh_tpow_graphs();
                }
            }
            else
            {
                // Hidden-window path: it repeats the class and device-type rules for the sync
                // checkbox and title but leaves the graph checkboxes alone.
                if (Module1.gAtest_flag == 1)
                {
                    if (LB_CFG_CLASS.Text.Contains("Class B"))
                    {
                        CK_PERF_PARAM_SYNC.Visible = false;
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class C"))
                    {
                        CK_PERF_PARAM_SYNC.Visible = false;
                    }
                    else
                    {
                        CK_PERF_PARAM_SYNC.Visible = true;
                    }
                }
                else if (Module1.gAtest_flag == 0)
                {
                    bool flag = LB_CFG_DUT_TYPE.Text.Contains("END DEVICE");
                    if (flag)
                    {
                        if (LB_CFG_CLASS.Text.Contains("Class B"))
                        {
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                        else if (LB_CFG_CLASS.Text.Contains("Class C"))
                        {
                            CK_PERF_PARAM_SYNC.Visible = false;
                        }
                        else
                        {
                            CK_PERF_PARAM_SYNC.Visible = true;
                        }
                        // The same RX1/RX2 split on gPerfPerTestItemIdx as in the shown-window
                        // path, so the title stays consistent when the window is toggled.
                        if (Module1.gPerfPerTestItemIdx < Module1.IDX_END_OF_RX1)
                        {
                            if (LB_CFG_CLASS.Text.Contains("Class B"))
                            {
                                GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(PING)";
                                CK_PERF_PARAM_SYNC.Visible = false;
                            }
                            else if (LB_CFG_CLASS.Text.Contains("Class C"))
                            {
                                GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(RXC)";
                                CK_PERF_PARAM_SYNC.Visible = false;
                            }
                            else
                            {
                                GRB_PERF_TEST_PARAM.Text = (CK_PERF_PARAM_SYNC.Checked ? "TEST PARAMETERS" : "TEST PARAMETERS(RX1)");
                                CK_PERF_PARAM_SYNC.Visible = true;
                            }
                        }
                        else
                        {
                            GRB_PERF_TEST_PARAM.Text = (CK_PERF_PARAM_SYNC.Checked ? "TEST PARAMETERS" : "TEST PARAMETERS(RX2)");
                            CK_PERF_PARAM_SYNC.Visible = true;
                        }
                    }
                    else
                    {
                        if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                        {
                            CK_PERF_PARAM_SYNC.Visible = false;
                            GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS(UL)";
                        }
                        else
                        {
                            CK_PERF_PARAM_SYNC.Visible = false;
                            GRB_PERF_TEST_PARAM.Text = "TEST PARAMETERS";
                        }
                    }
                }
                // Both charts are disabled whenever the PER window checkbox is off, regardless of
                // tab or report.
                set_perf_per_pow_disable();
            }
            // Runs on every path, including a SelReport that matched no branch.
            save_perf_ck();
        }

        /// <summary>
        /// Runs the certification automation: it resets the elapsed counters, waits for the display
        /// flag to clear, locks the instrument remotely unless the serial label names RWC5020M, and
        /// marks certification mode. It then moves the instrument screen, syncs parameters and runs
        /// the region routine that matches the selected certification sub-tab. Afterwards it
        /// reports completion on Serial_listener and clears the run flags.
        /// </summary>
        private unsafe void Start_LoraCertiAutoThread()
        {
            Module1.gTotalElpsTime = 0L;
            Module1.gCurrItemElpsTime = 0L;
            LB_ELAPSED_TIME_TOTAL.Text = "00:00:00";
            LB_ELAPSED_TIME_CURR_ITEM.Text = "00:00:00";
            // Polls in 100-unit sleeps until gDisp_thread_flag leaves 1; it blocks for as long as
            // the flag stays set.
            while (Module1.gDisp_thread_flag == 1)
            {
                Module1.Sleep(100U);
            }
            // The remote-lock query is skipped when the serial label contains RWC5020M.
            bool value = !LB_SERIAL.Text.Contains("RWC5020M");
            if (value)
            {
                query_remote_cmd(new string(Module1.lora_conf_remote_lock), 3000);
            }
            richTextBox1.Clear();
            // gAtest_flag is raised before the region routine runs, so code consulted during the
            // run, such as the perf-tab label logic, takes its certification branch.
            Module1.gAtest_flag = 1;
            Module1.gRunStat = _run_mode_t.lm_certi;
            // The screen-move command gets a 30000 timeout, ten times the 3000 used for the other
            // instrument queries here.
            send_remote_cmd(Module1.lora_conf_move_scr_link, 30000U);
            sync_param_btw_pc_2_rwc5020();
            // If the certification main tab is not selected, no test runs, but the finish line is
            // still written and the flags are still cleared below.
            bool value2 = TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI;
            if (value2)
            {
                bool value3 = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU;
                if (value3)
                {
                    lora_certi_eu_test_auto_win(3000U);
                }
                else
                {
                    bool value4 = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US;
                    if (value4)
                    {
                        lora_certi_us_test_auto_win(3000U);
                    }
                    else
                    {
                        bool value5 = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS;
                        if (value5)
                        {
                            lora_certi_as_test_auto_win(3000U);
                        }
                        else
                        {
                            bool value6 = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT;
                            if (value6)
                            {
                                lora_certi_sk_test_auto_win(3000U);
                            }
                            else
                            {
                                bool value7 = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR;
                                if (value7)
                                {
                                    lora_certi_kr_test_auto_win(3000U);
                                }
                                else
                                {
                                    bool value8 = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN;
                                    if (value8)
                                    {
                                        lora_certi_in_test_auto_win(3000U);
                                    }
                                    else
                                    {
                                        // The sub-tabs are tested in order EU, US, AS, SKT, KR,
                                        // IN, ALL; if none matches, no routine runs.
                                        bool value9 = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL;
                                        if (value9)
                                        {
                                            lora_certi_all_test_auto_win(3000U);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The completion line is only written when the listener port is open.
            bool isOpen = Serial_listener.IsOpen;
            if (isOpen)
            {
                Serial_listener.WriteLine("CERT TEST finished");
            }
            // Clearing both flags ends certification mode for the label logic and resets the
            // stop-monitor flag.
            Module1.gAtest_flag = 0;
            Module1.gTimer_stop_mon_flag = 0;
        }

        /// <summary>
        /// Runs the performance automation: an optional Class C warning, remote lock, parameter
        /// sync and run mode lm_per, then do_perf_auto_win. Afterwards it restores the UI: the
        /// progress bar is hidden, the graph is zoomed and redrawn, buttons are re-enabled and the
        /// start button gets its label and image back.
        /// </summary>
        private unsafe void Start_Lora_PerfAuto_Thread()
        {
            // Unlike the label logic, this uses an exact match on "Class C", so a class label with
            // extra text does not trigger the warning. Checking CK_CLASS_C_TEST_WARN suppresses
            // it.
            bool value = LB_CFG_CLASS.Text.Equals("Class C") && LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") && !CK_CLASS_C_TEST_WARN.Checked;
            if (value)
            {
                show_class_c_warning();
                // Pauses 3000 units after showing the warning before any instrument command is
                // sent.
                Module1.Sleep(3000U);
            }
            bool value2 = !LB_SERIAL.Text.Contains("RWC5020M");
            if (value2)
            {
                query_remote_cmd(new string(Module1.lora_conf_remote_lock), 3000U);
            }
            // Parameters are synced before gRunStat changes to lm_per and before the graph
            // checkboxes are configured for the run.
            sync_param_btw_pc_2_rwc5020();
            Module1.gRunStat = _run_mode_t.lm_per;
            set_ck_per_graph();
            do_perf_auto_win(3000U);
            PRG_CREATING_DOC.Visible = false;
            zoom_per_graph();
            PN_DRAW_PER.Invalidate();
            gui_enable_all_buttons();
            BT_RUN_PERF_TEST.Enabled = true;
            BT_RUN_PERF_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_PERF_TEST, 105);
            myDebug_msg("call timer_stop_mon");
            // Both flags are cleared at the end even though this method never sets gAtest_flag to
            // 1.
            Module1.gTimer_stop_mon_flag = 0;
            Module1.gAtest_flag = 0;
        }

        /// <summary>
        /// Maps the one-letter code from a link message's first field to a foreground colour for
        /// rich text box rtb_idx. R and E share red; C is green and G dark green. Any other code
        /// leaves the current colour unchanged. The text style is reset to regular in every case.
        /// </summary>
        private void set_link_msg_text_color(int rtb_idx, string msg)
        {
            if (msg.Equals("B"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.Blue);
            }
            else if (msg.Equals("K"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.Black);
            }
            else if (msg.Equals("O"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.DeepSkyBlue);
            }
            else if (msg.Equals("R"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.Red);
            }
            else if (msg.Equals("E"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.Red);
            }
            else if (msg.Equals("G"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.DarkGreen);
            }
            else if (msg.Equals("C"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.Green);
            }
            else if (msg.Equals("W"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.SlateGray);
            }
            set_linktext_regular();
        }

        /// <summary>
        /// Picks a lighter palette for raw-data lines: K or W give silver, B or O sky blue, R light
        /// coral. G, C, E and unknown codes keep the current colour, and the text is always set
        /// back to regular.
        /// </summary>
        private void set_raw_data_color(int rtb_idx, string COLOR)
        {
            if (COLOR.Equals("K") || COLOR.Equals("W"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.Silver);
            }
            else if (COLOR.Equals("B") || COLOR.Equals("O"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.SkyBlue);
            }
            else if (COLOR.Equals("R"))
            {
                set_myRtbText_fcolor(rtb_idx, Color.LightCoral);
            }
            set_linktext_regular();
        }

        /// <summary>
        /// Formats one tab-separated link message and appends it to a rich text box chosen by the
        /// active tab. The first field is a colour code. C and E records print only their last
        /// field, and records with more than three fields are laid out column by column, with
        /// optional raw data below. Shorter records of other types, and any message under three
        /// characters once line breaks are removed, produce no output.
        /// </summary>
        private void show_link_msg_while_test(string MSG)
        {
            string[] array = null;
            string line = "";
            string rawData = "";
            // 1015 is the default target box and is kept for any main tab not matched below.
            int rtbIdx = 1015;
            // All CR and LF characters are removed, so a multi-line message becomes one line
            // before the length check and the split.
            MSG = MSG.Replace("\n", "").Replace("\r", "");
            if (MSG.Length < 3)
            {
                return;
            }
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                set_linktext_regular();
            }
            // Any exception raised while splitting or formatting is caught and ignored, so a bad
            // message simply stops output at the point it failed.
            try
            {
                array = MSG.Split(Module1.myStr2CharArr("\t"));
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    // On the performance tab, messages go to box 1015 when
                    // CK_SHOW_LINKMSG_WHILE_TEST is checked and to index 2000 otherwise.
                    rtbIdx = (CK_SHOW_LINKMSG_WHILE_TEST.Checked ? 1015 : 2000);
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                {
                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                    {
                        // On the NST utility sub-tab, box 1016 is used when the combo text
                        // contains SG or SA; otherwise box 1015.
                        rtbIdx = ((CB_NST_TRX.Text.Contains("SG") || CB_NST_TRX.Text.Contains("SA")) ? 1016 : 1015);
                    }
                    else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                    {
                        rtbIdx = 1025;
                    }
                    else
                    {
                        rtbIdx = 1015;
                    }
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                {
                    rtbIdx = 1016;
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                {
                    rtbIdx = 1015;
                }
                int count = array.Length;
                // The colour is applied from the first field before the record type is examined,
                // so every output below starts in that colour.
                set_link_msg_text_color(rtbIdx, array[0]);
                // Status records: C and E print only the last field, tab-indented, on the
                // certification, performance, link-log and utility tabs. For example,
                // "C\tstep\tPASS" writes "\tPASS" in green. On any other tab nothing is written.
                if (array[0].Equals("C") || array[0].Equals("E"))
                {
                    if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI || TAB_MAIN_MENU.SelectedTab == TAB_PERF || TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG || TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                    {
                        if (array[0].Equals("C"))
                        {
                            set_myRtbText_fcolor(rtbIdx, Color.Green);
                        }
                        if (array[0].Equals("E"))
                        {
                            set_myRtbText_fcolor(rtbIdx, Color.Red);
                        }
                        SetText(rtbIdx, "\t" + array[array.Length - 1] + "\n");
                    }
                }
                else if (count > 3)
                {
                    // Leading indent: none on the link-log tab, a tab on the performance tab,
                    // FUOTA sub-tabs and other tabs, and five spaces on the other utility
                    // sub-tabs.
                    if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                    {
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                    {
                        line += "\t";
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                    {
                        if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                        {
                            line += "\t";
                        }
                        else
                        {
                            line += "     ";
                        }
                    }
                    else
                    {
                        line += "\t";
                    }
                    for (int idx = 0; idx < count; idx++)
                    {
                        if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                        {
                            // The MFG and NST utility sub-tabs format every field with
                            // nst_msg_reform and skip the column rules below, so they never
                            // produce raw data.
                            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                            {
                                line += Module1.nst_msg_reform(idx, array[idx], 2);
                                continue;
                            }
                        }
                        // Fields 0 to 17 go through link_msg_reform with their index and mode 2.
                        if (idx < 18)
                        {
                            line += Module1.link_msg_reform(idx, array[idx], 2);
                        }
                        else if (idx == 18)
                        {
                            // Field 18 is preceded by a space and padded to 20 characters. For
                            // example, a 5-character value gets 15 trailing spaces; values of 20
                            // or more are not padded.
                            line = line + " " + array[idx];
                            if (array[idx].Length < 20)
                            {
                                int padCount = 20 - array[idx].Length;
                                for (int pad = 0; pad < padCount; pad++)
                                {
                                    line += " ";
                                }
                            }
                        }
                        else if (idx == 21)
                        {
                            // Field 21 is shown in brackets only when CK_SHOW_AGC_INFO_W_LINK_MSG
                            // is checked; otherwise it is dropped.
                            if (CK_SHOW_AGC_INFO_W_LINK_MSG.Checked)
                            {
                                line = line + "[" + array[idx] + "]";
                            }
                        }
                        else if (idx == array.Length - 1)
                        {
                            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                            {
                                if (CK_LINK_SHOW_RAW_DATA.Checked)
                                {
                                    array[idx] = array[idx].Replace("\r", "");
                                    array[idx] = array[idx].Replace("\n\n", "\n");
                                    // On the link-log tab, raw data is kept only while
                                    // CK_LINK_SHOW_RAW_DATA is checked and has no leading tab.
                                    rawData = (array[idx].Length > 0 ? array[idx] : "");
                                }
                            }
                            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                            {
                                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                                {
                                    array[idx] = array[idx].Replace("\r", "");
                                    array[idx] = array[idx].Replace("\n", "");
                                    // On FUOTA sub-tabs, raw data is always kept, tab-indented,
                                    // with all line breaks removed.
                                    rawData = (array[idx].Length > 0 ? "\t" + array[idx] : "");
                                }
                            }
                            else if (TAB_MAIN_MENU.SelectedTab != TAB_PERF)
                            {
                                // On the certification tab, raw data is kept only when
                                // CK_ATTACH_RAW_DAT_CERTI is checked.
                                if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI && CK_ATTACH_RAW_DAT_CERTI.Checked)
                                {
                                    array[idx] = array[idx].Replace("\r", "");
                                    array[idx] = array[idx].Replace("\n\n", "");
                                    rawData = (array[idx].Length > 0 ? "\t" + array[idx] : "");
                                }
                            }
                        }
                        else
                        {
                            // The remaining fields (19, 20 and any from 22 up to the second last)
                            // are appended with one trailing space each.
                            line = line + array[idx] + " ";
                        }
                    }
                    // On the link-log tab the line has no indent, so a single space is written
                    // first and Substring(1) drops the line's first character in its place. The
                    // colour is set again before each write.
                    if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                    {
                        set_link_msg_text_color(rtbIdx, array[0]);
                        SetText(rtbIdx, " ");
                        set_link_msg_text_color(rtbIdx, array[0]);
                        SetText(rtbIdx, line.Substring(1) + "\n");
                    }
                    else
                    {
                        set_link_msg_text_color(rtbIdx, array[0]);
                        SetText(rtbIdx, line + "\n");
                    }
                    // Raw data follows the formatted line in the raw-data palette and is ended by
                    // a blank line. If no palette applies, only the text style is reset.
                    if (rawData.Length > 0)
                    {
                        if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                        {
                            if (CK_LINK_SHOW_RAW_DATA.Checked)
                            {
                                set_raw_data_color(rtbIdx, array[0]);
                            }
                        }
                        else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                        {
                            if (CK_ATTACH_RAW_DAT_CERTI.Checked)
                            {
                                set_raw_data_color(rtbIdx, array[0]);
                            }
                        }
                        else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC))
                        {
                            set_raw_data_color(rtbIdx, array[0]);
                        }
                        else
                        {
                            set_linktext_regular();
                        }
                        SetText(rtbIdx, rawData + "\n\n");
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Asks the instrument for a pending device-control request and sends the matching
        /// lowercase command over serialPort_dut with the configured line ending. For example,
        /// "SET_DR3\r\n" is trimmed to SET_DR3 and sends "set_dr3". Returns 0 when a command was
        /// sent and 1 when the reply matched no keyword, including an empty reply.
        /// </summary>
        private int send_dut_ctrl_cmd_if_need()
        {
            string message = null;
            int num = 0;
            message = "";
            message = query_remote_cmd("READ:CERT:DUT_CTRL?", 3000U);
            // CR and LF are stripped so the reply can be compared with the keywords by exact,
            // case-sensitive match.
            message = message.Replace("\n", "");
            message = message.Replace("\r", "");
            if (message.Equals("SET_CLASS_A"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_class_a", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_CLASS_B"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_class_b", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_CLASS_C"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_class_c", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_UL_CYCLE_OFF"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_ul_cycle_off", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_UL_CYCLE_ON"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_ul_cycle_on", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_ACTIVATION"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_activation", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_APP_KEY"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_app_key", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_DEV_EUI"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dev_eui", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_APP_EUI"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_app_eui", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_APPS_KEY"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_apps_key", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_NWKS_KEY"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_nwks_key", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_DEV_ADDR"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dev_addr", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("RESET_DEVICE"))
            {
                send_seiral_dut_cmd(serialPort_dut, "reset_device", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("DO_PSEUDO_JOIN"))
            {
                send_seiral_dut_cmd(serialPort_dut, "do_pseudo_join", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_ADR_EN"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_adr_en", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_ADR_DIS"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_adr_dis", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_DR0"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr0", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_DR1"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr1", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_DR2"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr2", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_DR3"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr3", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_DR4"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr4", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_DR5"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_dr5", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SET_RTR_NUM"))
            {
                send_seiral_dut_cmd(serialPort_dut, "set_rtr_num", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SEND_DATA_CFM"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_data_cfm", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SEND_DATA_UNCFM"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_data_uncfm", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SEND_DATA_CFMAX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_data_cfmax", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SEND_DATA_UNCFMAX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_data_uncfmax", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SEND_LINK_CHECK_REQ"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_link_check_req", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("SEND_DEV_TIME_REQ"))
            {
                send_seiral_dut_cmd(serialPort_dut, "send_dev_time_req", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("START_NS_TX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "start_ns_tx", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("START_NS_RX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "start_ns_rx", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("GET_NUM_PKTS_RX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "get_num_pkts_rx", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("RESET_NUM_PKTS_RX"))
            {
                send_seiral_dut_cmd(serialPort_dut, "reset_num_pkts_rx", "", Module1.gDutCmdEolType);
            }
            else if (message.Equals("WAIT"))
            {
                send_seiral_dut_cmd(serialPort_dut, "wait", "", Module1.gDutCmdEolType);
            }
            else
            {
                // An unrecognised reply sends nothing to the device and is reported only through
                // the return value 1.
                num = 1;
            }
            int result = num;
            return result;
        }

        /// <summary>
        /// Configures activation and keys on the instrument with timeout `to` for every query. It
        /// first sends OTAA or ABP activation, plus the EUI-check choice for end devices under
        /// OTAA. Then each key field is sent as a CONF:PROTOCOL command, but only if its text box
        /// is enabled, with "0x" prefixed to the text as typed.
        /// </summary>
        private unsafe void send_keys_command(ushort to)
        {
            // OTAA is chosen when the combo text contains OTAA; any other text falls through to
            // ABP, which sends no EUI-check setting.
            bool value = CB_OTAA_ABP.Text.Contains("OTAA");
            if (value)
            {
                query_remote_cmd(new string(Module1.conf_prot_activate_otaa), to);
                bool value2 = LB_CFG_DUT_TYPE.Text.Contains("END DEVICE");
                if (value2)
                {
                    bool @checked = CK_EUI_YES.Checked;
                    if (@checked)
                    {
                        query_remote_cmd(new string(Module1.lora_conf_check_eui_yes), to);
                    }
                    else
                    {
                        query_remote_cmd(new string(Module1.lora_conf_check_eui_no), to);
                    }
                }
            }
            else
            {
                query_remote_cmd(new string(Module1.conf_prot_activate_abp), to);
            }

            if (TB_KEY_VALUE_APP.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:APP_KEY 0x" + TB_KEY_VALUE_APP.Text, to);
            }
            if (TB_KEY_VALUE_DEV_EUI.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:DEV_EUI 0x" + TB_KEY_VALUE_DEV_EUI.Text, to);
            }
            if (TB_KEY_VALUE_DEV_ADDR.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:DEV_ADDR 0x" + TB_KEY_VALUE_DEV_ADDR.Text, to);
            }
            // A version label containing "1.1" sends JOIN_EUI, any other sends APP_EUI. This pair
            // is sent whether or not its text box is enabled.
            bool value3 = LB_CFG_LORA_VER.Text.Contains("1.1");
            if (value3)
            {
                query_remote_cmd("CONF:PROTOCOL:JOIN_EUI 0x" + TB_KEY_VALUE_JOIN_EUI.Text, to);
            }
            else
            {
                query_remote_cmd("CONF:PROTOCOL:APP_EUI 0x" + TB_KEY_VALUE_APP_EUI.Text, to);
            }
            if (TB_KEY_VALUE_NWK.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:NWK_KEY 0x" + TB_KEY_VALUE_NWK.Text, to);
            }
            if (TB_KEY_VALUE_APPS.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:APPS_KEY 0x" + TB_KEY_VALUE_APPS.Text, to);
            }
            if (TB_KEY_VALUE_NWKS.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:NWKS_KEY 0x" + TB_KEY_VALUE_NWKS.Text, to);
            }
            if (TB_KEY_VALUE_FNWKS.Enabled)
            {
                // The text box names differ from the command names: FNWKS and SNWKS feed the _IKEY
                // commands, and NWKSE feeds NWKS_EKEY.
                query_remote_cmd("CONF:PROTOCOL:FNWKS_IKEY 0x" + TB_KEY_VALUE_FNWKS.Text, to);
            }
            if (TB_KEY_VALUE_SNWKS.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:SNWKS_IKEY 0x" + TB_KEY_VALUE_SNWKS.Text, to);
            }
            if (TB_KEY_VALUE_NWKSE.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:NWKS_EKEY 0x" + TB_KEY_VALUE_NWKSE.Text, to);
            }
            // The MC_KEY value comes from the FUOTA tab's key box.
            if (TB_FUOTA_MKEY.Enabled)
            {
                query_remote_cmd("CONF:PROTOCOL:MC_KEY 0x" + TB_FUOTA_MKEY.Text, to);
            }
        }

        /// <summary>
        /// These helpers only write the Module1 enable flags for the per-item and total
        /// elapsed-time counters (1 on, 0 off).
        /// </summary>
        private void enable_item_timer()
        {
            Module1.gCurrItemTimeEn = 1;
        }

        private void enable_total_timer()
        {
            Module1.gTotalTimeEn = 1;
        }

        private void disable_item_timer()
        {
            Module1.gCurrItemTimeEn = 0;
        }

        private void disable_total_timer()
        {
            Module1.gTotalTimeEn = 0;
        }

        /// <summary>
        /// The stop_ helpers just clear the matching enable flag; they do not reset the counters or
        /// their labels.
        /// </summary>
        private void stop_timer_Curr_item_test_time()
        {
            disable_item_timer();
        }

        private void stop_timer_total_test_time()
        {
            disable_total_timer();
        }
    }
}
