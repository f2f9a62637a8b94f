/*
 * Runs the listen-before-talk performance test on a worker thread started from the run button. It
 * sets up the instrument and the interference generator with remote commands, then polls once a
 * second until the per-second timer tick has counted the chosen duration. It then writes the
 * per-channel packet counts to the report, the result file and the DUT settings file. The button
 * and the worker share rwc.gAtest_flag: the button clears it to stop, and the worker checks it at
 * each step. The file also binds the UDP listener for gateway upstream data, reports which gateway
 * test cells are checked and visible, and writes the condition header and start time for each
 * gateway test.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using myJsonCtrl;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        #region Performance Test

        #region LBT Test Routine

        /// <summary>
        /// Runs on the thread from StartLoraLbtThread, so every control change goes through
        /// SetText, GetText and the rwc.Dlg_ helpers. Each checked scenario, 0 for channel mode and
        /// 1 for burst mode, gets its own report, result file and done flag. Every way out except
        /// the early connection failure passes through exit_lbt_test for the shared cleanup.
        /// </summary>
        private void do_perf_lbt_test_auto_win()
        {
            show_rtb_reporter();

            // Both titles are captured before any scenario runs, so " - Testing" is always
            // appended to the clean text.
            string title_name_lbt_channel = GetText(LB_LBT_CH_MODE_TITLE);
            string title_name_lbt_burst = GetText(LB_LBT_BURST_MODE_TITLE);

            // The scenario panels and the common parameters stay locked for the whole run and are
            // unlocked only at the end of exit_lbt_test.
            rwc.Dlg_Enable(PN_LBT_TEST_1, false);
            rwc.Dlg_Enable(PN_LBT_TEST_2, false);
            rwc.Dlg_Enable(GR_LBT_COMMON_PARMS, false);

            /* check equipment connected */
            if (check_is_rwc2020_connedted() == false)
            {
                // Leaves before any instrument command or timer start. The run button is
                // re-enabled here because the click handler disabled it before starting this
                // thread.
                MessageBox.Show("RWC2020A must be connected\nCheck it again");
                rwc.Dlg_Enable(BT_RUN_LBT, true);
                enable_buttons_after_lbt_test();
                gui_enable_all_buttons();
                rwc.Dlg_Enable(GR_LBT_COMMON_PARMS, true);
                rwc.Dlg_Enable(PN_LBT_TEST_1, true);
                rwc.Dlg_Enable(PN_LBT_TEST_2, true);
                return;
            }

            begin_timer_total_test_time();

            set_test_begin_time("PERF_LBT");

            SetText(/* RTBOX */ richTextBox1, "");
            SetText(/* RTBOX */ RTB_TMP, "");
            SetText(/* LABEL */ LB_PERF_TESTING_PROC, "");
            perf.gPerfTestingImemCnt = 0;
            rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, 0);
            rwc.Dlg_Visible(PRG_CREATING_DOC, true);

            string temp = "";
            string my_result_file_name = "";
            // A stop pressed before the worker got here is caught at this point. The generator
            // output is turned off and the shared cleanup runs.
            if (rwc.gAtest_flag == 0)
            {
                rwc.gProgRunningFlag = 0;
                rmt.query_remote_cmd("CONF:RWC2020:RF_OUT OFF");
                goto exit_lbt_test;
            }

            // Path loss for each signal path is sent as the numeric box text, with no conversion.
            rmt.query_remote_cmd("CONF:RF:PATH_LOSS " + GetText(NUM_LBT_WANTED_SIG_PATHLOSS));
            rmt.query_remote_cmd("CONF:RWC2020:PATH_LOSS " + GetText(NUM_LBT_UNWANTED_SIG_PATHLOSS));

            rmt.query_remote_cmd("CONF:PROTOCOL:PROTOCOL_VER LoRaWAN" + GetText(CB_LORAWAN_VER));
            rmt.query_remote_cmd("CONF:PROTOCOL:REGION " + GetText(LB_CFG_REGION));
            // Fixed waits of 5 s and then 1 s separate the protocol and region setup, the message
            // clear and the link start.
            Thread.Sleep(5000);

            rmt.query_remote_cmd(rmt.lora_exec_link_msg_clr);
            Thread.Sleep(1000);

            send_link_run_cmd();

            // Enabled again once setup is done, so the user can now press it as STOP TEST.
            rwc.Dlg_Enable(BT_RUN_LBT, true);

            // Two passes, in fixed order. An unchecked scenario is skipped before any file or flag
            // is touched.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0 && !CK_LBT_TEST_1.Checked) continue;
                if (i == 1 && !CK_LBT_TEST_2.Checked) continue;

                int test_function_needed = 0;
                // Checked at the top of each pass, so a stop between scenarios ends the run before
                // the next one starts.
                if (rwc.gAtest_flag == 0)
                {
                    break_proc_lbt_test(i);
                    break;
                }
                int test_durtion = 0;
                // One-based index that the timer tick uses to pick the run-time label: 1 updates
                // LB_LBT_TEST_TIME_1 and 2 updates LB_LBT_TEST_TIME_2.
                rwc.gLbtTestIdx = i + 1;
                if (i == 0 && rwc.Dlg_GetCkChk(CK_LBT_TEST_1))
                {
                    test_function_needed = 1;
                }
                else if (i == 1 && rwc.Dlg_GetCkChk(CK_LBT_TEST_2))
                {
                    test_function_needed = 1;
                }

                if (i == 0)
                {
                    // The result path is the DUT folder, then the DUT name, then a per-mode
                    // suffix. The HTML copy uses the same name with .rtf replaced by .html.
                    my_result_file_name = PrjData.DutPath + "\\" + PrjData.DutName + perf.LBT_CHANN_RESULT_NAME_STR;
                }
                else if (i == 1)
                {
                    my_result_file_name = PrjData.DutPath + "\\" + PrjData.DutName + perf.LBT_BURST_RESULT_NAME_STR;
                }

                // Any HTML result from an earlier run at this path is removed first, and a failed
                // delete is ignored. The writer opened below uses the same path.
                if (File.Exists(my_result_file_name.Replace(".rtf", ".html")))
                {
                    try { File.Delete(my_result_file_name.Replace(".rtf", ".html")); } catch { }
                }

                if (gUSE_HTML_WRITING)
                {
                    rwc.new_html_writer(my_result_file_name.Replace(".rtf", ".html"));
                }

                if (test_function_needed == 1)
                {
                    begin_timer_Curr_item_test_time();

                    if (i == 0)
                    {
                        // Set to NOT_TESTED before the run, so a stopped run leaves this scenario
                        // marked NO in the settings file and its title black.
                        rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] = NOT_TESTED;
                    }
                    if (i == 1)
                    {
                        rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] = NOT_TESTED;
                    }
                    SetText(/* RTBOX */ RTB_TMP, "");
                    SetText(/* RTBOX */ richTextBox1, "");

                    // Line feeds are removed from the serial reply before it goes into the DUT
                    // information block.
                    temp = rmt.query_remote_cmd(rmt.lora_read_serial);
                    temp = temp.Replace("\n", "");
                    myAddText(richTextBox1, RPT_N_TMP, "\t");
                    set_mytext_regular(9.0f);
                    myAddText(richTextBox1, RPT_N_TMP, "[DUT INFORMATION]" + "\n");

                    set_mytext_bcolor(Color.White);
                    set_mytext_regular(9.0f);
                    myAddText(richTextBox1, RPT_N_TMP, "\t\t" + PERF_HEAD_STR_LINE + "\n");

                    set_mytext_regular(9.0f);
                    display_basic_dut_data_sn_date(temp, get_utc_offset_time());
                    set_mytext_regular(9.0f);
                    display_lbt_test_header(i);
                    myAddText(richTextBox1, RPT_N_TMP, "\t\t" + PERF_HEAD_STR_LINE + "\n" + "\n" + "\n");

                    set_mytext_regular(9.0f);

                    if (i == 0)
                    {
                        // Channel-mode duration is entered in minutes; for example, 5 gives 300
                        // seconds.
                        test_durtion = (int)NUM_LBT_TEST_1_DUR.Value * 60; // sec
                        SetText(LB_LBT_CH_MODE_TITLE, title_name_lbt_channel + " - Testing");
                        rwc.Dlg_SetColor(LB_LBT_CH_MODE_TITLE, Color.Green);
                        SetText(LB_LBT_TEST_TIME_1, "");

                        // Sends the operating mode, the overall power and the setting for each of
                        // channels 0 to 7 from the scenario 1 controls, then saves a generator
                        // screen capture.
                        rmt.query_remote_cmd("CONF:RWC2020:OP_MODE LBT_CHANNEL");
                        rmt.query_remote_cmd("CONF:RWC2020:POWER " + GetText(NUM_LBT_TEST_1_POW));
                        rmt.query_remote_cmd("CONF:RWC2020:CH_POW " + 0 + " " + GetText(CB_LBT_TEST_1_CH00));
                        rmt.query_remote_cmd("CONF:RWC2020:CH_POW " + 1 + " " + GetText(CB_LBT_TEST_1_CH01));
                        rmt.query_remote_cmd("CONF:RWC2020:CH_POW " + 2 + " " + GetText(CB_LBT_TEST_1_CH02));
                        rmt.query_remote_cmd("CONF:RWC2020:CH_POW " + 3 + " " + GetText(CB_LBT_TEST_1_CH03));
                        rmt.query_remote_cmd("CONF:RWC2020:CH_POW " + 4 + " " + GetText(CB_LBT_TEST_1_CH04));
                        rmt.query_remote_cmd("CONF:RWC2020:CH_POW " + 5 + " " + GetText(CB_LBT_TEST_1_CH05));
                        rmt.query_remote_cmd("CONF:RWC2020:CH_POW " + 6 + " " + GetText(CB_LBT_TEST_1_CH06));
                        rmt.query_remote_cmd("CONF:RWC2020:CH_POW " + 7 + " " + GetText(CB_LBT_TEST_1_CH07));

                        get_rwc2020_scr("RWC2020_SCR.bmp");
                    }

                    if (i == 1)
                    {
                        // Burst-mode duration is the cycle count times one normal period plus one
                        // burst period; for example, 10 × (4 + 1) gives 50 seconds.
                        test_durtion = (int)(NUM_LBT_TEST_2_DUR.Value * (NUM_LBT_NORMAL_TIME.Value + NUM_LBT_BURST_TIME.Value)); // sec
                        SetText(LB_LBT_BURST_MODE_TITLE, title_name_lbt_burst + " - Testing");
                        rwc.Dlg_SetColor(LB_LBT_BURST_MODE_TITLE, Color.Green);
                        SetText(LB_LBT_TEST_TIME_2, "");

                        rmt.query_remote_cmd("CONF:RWC2020:OP_MODE LBT_BURST");
                        rmt.query_remote_cmd("CONF:RWC2020:NORMAL_POWER " + GetText(NUM_LBT_NORMAL_POW));
                        rmt.query_remote_cmd("CONF:RWC2020:NORMAL_TIME " + GetText(NUM_LBT_NORMAL_TIME));
                        rmt.query_remote_cmd("CONF:RWC2020:BURST_POWER " + GetText(NUM_LBT_BURST_POW));
                        rmt.query_remote_cmd("CONF:RWC2020:BURST_TIME " + GetText(NUM_LBT_BURST_TIME));
                    }

                    // Output goes on and the receive-channel reset is sent just before the
                    // elapsed-time timer is enabled.
                    rmt.query_remote_cmd("CONF:RWC2020:RF_OUT ON");
                    rmt.query_remote_cmd("EXEC:RWC2020:RX_CH_RST");

                    enable_lbt_timer();

                    link_msg_header_title(PERF_PER_POW_CLK_TEST_IDX);
                    // rwc.gBusyLBT is 1 while an iteration queries the instrument, and 0 during
                    // the one-second sleep and after the loop. Every way out of the loop leaves it
                    // at 0.
                    rwc.gBusyLBT = 0;
                    string ch_pkt_str = "";

                    // On each pass this checks the stop flag, optionally fetches the link log and
                    // reads the per-channel count. Only the last count reply is kept for the
                    // report.
                    while (/* run forever until TEST_DURATION seconds reaches*/true)
                    {
                        if (rwc.gAtest_flag == 0)
                        {
                            break_proc_lbt_test(i);
                            if (gUSE_HTML_WRITING)
                            {
                                rwc.close_html_writer();
                            }
                            goto exit_lbt_test;
                        }

                        rwc.gBusyLBT = 1;


                        if (CK_LBT_GET_LINK_MSG.Checked)
                        {
                            get_and_show_logging_msg();
                        }

                        ch_pkt_str = rmt.query_remote_cmd("READ:RWC2020:RX_CH_NUM?");

                        // Ends once the elapsed count reaches the duration. With 300 s, the test
                        // 300 < 299 + 1 is false but 300 < 300 + 1 is true, so the loop stops when
                        // the tick has counted 300. The count grows only while the LBT page is
                        // selected.
                        if (test_durtion < (rwc.gLbtTimeElapsed + 1))
                        {
                            disable_lbt_timer();
                            break;
                        }
                        rwc.gBusyLBT = 0;
                        Thread.Sleep(1000);
                    }
                    rwc.gBusyLBT = 0;

                    mySetRtbFont(Color.Black);
                    // Closes the header block in the HTML output and opens a new one for the
                    // result table.
                    rwc.html_write(gRtbColor, "</div>", rwc.doc_idx);					
                    rwc.html_write(gRtbColor, "<div>", rwc.doc_idx);
                    myAddText(richTextBox1, RPT_N_TMP, "\n\n\n\t" + "[RESULT]" + "\n");
                    myAddText(richTextBox1, RPT_N_TMP, "\t" + PERF_HEAD_STR_LINE + "\n");
                    myAddText(richTextBox1, RPT_N_TMP, "\t\t\t" + "CH00" + "\t" + "CH01" + "\t" + "CH02" + "\t" + "CH03" + "\t" + "CH04" + "\t" + "CH05" + "\t" + "CH06" + "\t" + "CH07" + "\n");
                    set_mytext_regular(8.25f);
                    // The count reply is space-separated. Turning the spaces into tabs lines the
                    // values up under the CH00 to CH07 headings, so "12 0 3" becomes three
                    // tab-separated columns.
                    myAddText(richTextBox1, RPT_N_TMP, "\t" + "RECEIVED #PKT" + "\t" + ch_pkt_str.Replace(" ", "\t") + "\n");
                    myAddText(richTextBox1, RPT_N_TMP, "\t" + PERF_HEAD_STR_LINE + "\n" + "\n");

                    if (i == 0)
                    {
                        // Set before the file save, so a failed save still counts the scenario as
                        // tested.
                        rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] = TESTED;
                    }
                    if (i == 1)
                    {
                        rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] = TESTED;
                    }

                    try
                    {
                        // The result file is saved from RTB_TMP, not richTextBox1, and a failed
                        // save is ignored.
                        RTB_TMP.SaveFile(my_result_file_name, RichTextBoxStreamType.RichText);
                    }
                    catch (System.Exception)
                    {
                    }

                    rwc.Dlg_SetColor(LB_LBT_CH_MODE_TITLE, (rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] == TESTED) ? Color.Blue : Color.Black);
                    rwc.Dlg_SetColor(LB_LBT_BURST_MODE_TITLE, (rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] == TESTED) ? Color.Blue : Color.Black);
                    // Both arrays receive the current item's elapsed time at this scenario's
                    // index.
                    perf.PERF_ITEM_TEST_LBT[i] = rwc.gCurrItemElpsTime;
                    perf.PERF_ITEM_TESTED_LBT[i] = rwc.gCurrItemElpsTime;
                }
                if (gUSE_HTML_WRITING)
                {
                    // Closed once for each scenario that reached this point, which pairs it with
                    // the writer opened above.
                    rwc.close_html_writer();
                }

                // Strips the running suffix. "Title - Testing" loses "Testing" and becomes "Title
                // - ", then removing " - " gives "Title". Double spaces are then collapsed twice.
                SetText(LB_LBT_CH_MODE_TITLE, GetText(LB_LBT_CH_MODE_TITLE).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
                rwc.Dlg_SetColor(LB_LBT_CH_MODE_TITLE, Color.Black);
                SetText(LB_LBT_BURST_MODE_TITLE, GetText(LB_LBT_BURST_MODE_TITLE).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
                rwc.Dlg_SetColor(LB_LBT_BURST_MODE_TITLE, Color.Black);
            }

        // Reached after the last scenario, or after a stop seen during setup or in the polling
        // loop. Turns the generator output off, restores the titles (blue for tested scenarios),
        // writes the results to the DUT settings file and unlocks the interface.
        exit_lbt_test:
            disable_lbt_timer();
            get_lorawan_keys();
            rmt.query_remote_cmd("CONF:RWC2020:RF_OUT OFF");

            SetText(LB_LBT_CH_MODE_TITLE, GetText(LB_LBT_CH_MODE_TITLE).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
            SetText(LB_LBT_BURST_MODE_TITLE, GetText(LB_LBT_BURST_MODE_TITLE).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
            rwc.Dlg_SetColor(LB_LBT_CH_MODE_TITLE, (rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] == TESTED) ? Color.Blue : Color.Black);
            rwc.Dlg_SetColor(LB_LBT_BURST_MODE_TITLE, (rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] == TESTED) ? Color.Blue : Color.Black);

            /* save result */
            ini myini = new ini();
            // Results go to the DUT's own settings file named by PrjData.DutIniName.
            myini.INIFile(PrjData.DutIniName);
            save_dut_ini_part_lbt_test_result(myini);

            enable_buttons_after_lbt_test();

            set_test_finish_time("PERF_LBT");

            gui_enable_all_buttons();

            rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, 100); /* Progress of Creating Documents */
            stop_timer_total_test_time();
            stop_timer_Curr_item_test_time();

            rwc.gTimer_stop_mon_flag = 0;

            rwc.Dlg_Enable(GR_LBT_COMMON_PARMS, true);
            rwc.Dlg_Enable(PN_LBT_TEST_1, true);
            rwc.Dlg_Enable(PN_LBT_TEST_2, true);
        }

        /// <summary>
        /// Calls set_test_finish_time for PERF_LBT, then writes under TESTED_INFO a YES or NO for
        /// each scenario from its done flag, plus the stored begin and finish dates.
        /// </summary>
        private void save_dut_ini_part_lbt_test_result(ini myini)
        {
            set_test_finish_time("PERF_LBT");
            string ch1_testd = "NO", ch2_testd = "NO";
            ch1_testd = (rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] == TESTED) ? "YES" : "NO";
            ch2_testd = (rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] == TESTED) ? "YES" : "NO";
            myini.IniWriteValue("TESTED_INFO", "PERF_LBT_CHANN_TESTED", ch1_testd);
            set_mytext_regular(9.0f);
            myini.IniWriteValue("TESTED_INFO", "PERF_LBT_BURST_TESTED", ch2_testd);
            set_mytext_regular(9.0f);

            myini.IniWriteValue("TESTED_INFO", "PERF_TEST_LBT_BEGIN_DATE", perf.LbtBeginDate);
            set_mytext_regular(9.0f);
            myini.IniWriteValue("TESTED_INFO", "PERF_TEST_LBT_FINISH_DATE", perf.LbtFinishDate);
            set_mytext_regular(9.0f);
        }

        /// <summary>
        /// Converts h:m:s text to whole seconds with TimeSpan.Parse. "01:02:03" gives 3723, and
        /// "5:30" gives 19800 (five hours, thirty minutes). Text without a colon, or text that
        /// fails to parse, gives 0, and fractional seconds are truncated.
        /// </summary>
        private int string_to_time(string time)
        {
            double total = 0;
            if (time.Contains(":"))
            {
                try
                {
                    TimeSpan ts = TimeSpan.Parse(time);
                    total = ts.TotalSeconds;
                }
                catch { }
            }
            return (int)total;
        }

        /// <summary>
        /// Thread entry for the LBT run. Raises the shared run flag and run state, runs the whole
        /// test, then hides the progress bar, clears the flag and restores the LBT parameters for
        /// the current selection.
        /// </summary>
        private void StartLoraLbtThread()
        {
            rwc.gAtest_flag = 1;
            rwc.gRunStat = rwc.RUNNING_LBT_TEST;
            do_perf_lbt_test_auto_win();
            rwc.Dlg_Visible(PRG_CREATING_DOC, false);
            rwc.gAtest_flag = 0;

            set_perf_lbt_auto_params(perf.gCurLbtTestSel);
        }

        private void enable_lbt_timer()
        {
            rwc.gLbtTimeElapsed = 0;
            rwc.gCntUpLbtTime = 1;
        }

        private void disable_lbt_timer()
        {
            rwc.gCntUpLbtTime = 0;
        }

        private void display_lbt_test_header(int index)
        {
            string text = null;
            this.set_mytext_regular(9f);
            this.myAddText(this.richTextBox1, RPT_N_TMP, "\t");
            this.set_mytext_bcolor(Color.LightGray);
            if (index == 0)
            {
                text = string.Concat(new string[]
                {
                    this.CB_LBT_TEST_1_CH00.Text + "\t" + this.CB_LBT_TEST_1_CH01.Text + "\t" + this.CB_LBT_TEST_1_CH02.Text + "\t" + this.CB_LBT_TEST_1_CH03.Text,
                    "\t",
                    this.CB_LBT_TEST_1_CH04.Text,
                    "\t",
                    this.CB_LBT_TEST_1_CH05.Text,
                    "\t",
                    this.CB_LBT_TEST_1_CH06.Text,
                    "\t",
                    this.CB_LBT_TEST_1_CH07.Text
                });
                this.myAddText(this.richTextBox1, RPT_N_TMP, " LBT TEST - CHANNEL MODE \n");
                this.set_mytext_bcolor(Color.White);
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\tTEST DURATION    : " + this.NUM_LBT_TEST_1_DUR.Value.ToString() + " Min\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\tREFERENCE POWER  : " + this.NUM_LBT_TEST_1_POW.Value.ToString().Replace(gSepChar, ".") + " dBm\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\tRELATIVE POWER   :  CH00\tCH01\tCH02\tCH03\tCH04\tCH05\tCH06\tCH07\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\t\t\t\t" + text + "\n\n");
                this.set_mytext_regular(9f);
            }
            else if (index == 1)
            {
                this.myAddText(this.richTextBox1, RPT_N_TMP, " LBT TEST - BURST MODE \n");
                this.set_mytext_bcolor(Color.White);
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\tTEST ITERATION   : " + this.NUM_LBT_TEST_2_DUR.Value.ToString() + " Times\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\tNORMAL SIGNAL\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\t\tPOWER     : " + this.NUM_LBT_NORMAL_POW.Value.ToString().Replace(gSepChar, ".") + " dBm\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\t\tDURATION  : " + this.NUM_LBT_NORMAL_TIME.Value.ToString() + " Sec\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\tBURST SIGNAL\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\t\tPOWER     : " + this.NUM_LBT_BURST_POW.Value.ToString().Replace(gSepChar, ".") + " dBm\n");
                this.set_mytext_regular(9f);
                this.myAddText(this.richTextBox1, RPT_N_TMP, "\t\t\t\tDURATION  : " + this.NUM_LBT_BURST_TIME.Value.ToString() + " Sec\n\n\n");
                this.set_mytext_regular(9f);
            }
        }

        /// <summary>
        /// Ends LBT scenario idx (0 channel mode, 1 burst mode; the steps are the same for both)
        /// when a stop is seen: the run-time count stops and the link started for the run is
        /// stopped. The caller's exit path then turns the generator off and restores the titles.
        /// </summary>
        private void break_proc_lbt_test(int idx)
        {
            disable_lbt_timer();
            send_link_stop_cmd();
        }

        /// <summary>
        /// Saves the RWC2020 generator's screen as fname in the report image folder, the way the
        /// screen capture utility does: the generator is told to capture, is polled up to 10
        /// times a second apart until it reports the screen ready, and the 800 x 480 screen is
        /// then read. Returns 0 when saved, or the negative result of
        /// rmt.get_scr_and_save_asfile.
        /// </summary>
        private int get_rwc2020_scr(string fname)
        {
            rmt.query_remote_cmd("EXEC:RWC2020:SCREEN_CAPTURE", 5000);
            for (int i = 0; i < 10; i++)
            {
                if (rmt.query_remote_cmd("READ:RWC2020:SCREEN_READY?", 5000).Contains("YES")) break;
                Thread.Sleep(1000);
            }
            return rmt.get_scr_and_save_asfile(rwc.RWC2020_SCR, 0, 0, 800, 480, Path.Combine(gDutReportImgPath, fname), 1000);
        }
        #endregion LBT Test Routine

        /// <summary>
        /// One button both starts and stops the run; the action is chosen by the button's current
        /// text.
        /// </summary>
        private void BT_RUN_LBT_Click(object sender, EventArgs e)
        {
            // While the display thread flag is 1, a click only shows the wait popup.
            if (rwc.gDisp_thread_flag == 1) { popup_wait_win(); return; }
            close_my_popup();

            rwc.gTotalElpsTime = 0;
            rwc.gTotalTimeEn = 1;

            if (check_connection_valid_proj() == -1) return;

            this.richTextBox1.BringToFront();

            // Any colour other than white means the gateway listener was marked active.
            // set_listen_eth_btn_working paints it green-yellow and clears gStopListenProc, which
            // is set to 1 here.
            if (this.BT_GW_IP_CONFIG.BackColor != Color.White) rwc.gStopListenProc = 1;

            string res;

            if (BT_RUN_LBT.Text == "START TEST")
            {
                // Status 1 reports a missing 400 MHz option, and any other non-zero status reports
                // a missing 900 MHz option.
                int band_lic_stat = ck_band_lic();
                if (band_lic_stat != 0)
                {
                    MessageBox.Show("No BAND Option license(" + ((band_lic_stat == 1) ? "400 MHz)" : "900 MHz)"));
                    return;
                }
                if (check_is_rwc2020_connedted() != true)
                {
                    MessageBox.Show("RWC2020A must be connected" + "\n" + "Check it again please.");
                    return;
                }

                // An empty identity reply marks the instrument unconnected and starts no thread.
                // The total-time timer below still starts on both paths.
                res = rmt.query_idn("*IDN?");
                if (res.Length == 0)
                {
                    system_setup_dorribex5020_stat_uncon();
                }
                else
                {
                    if (CK_LBT_TEST_1.Checked == false && CK_LBT_TEST_2.Checked == false)
                    {
                        MessageBox.Show("None of test scenario was selected");
                        return;
                    }
                    rwc.gProgRunningFlag = 1;
                    rwc.gAtest_flag = 1;
                    gui_disable_buttons_4_run_lbt();

                    SetText(/* BUTTON */ BT_RUN_LBT, "STOP TEST");
                    system_change_bt_img_to(BT_RUN_LBT, img_btn_stop);
                    // The remote lock is sent unless the serial label contains the model string
                    // tested here.
                    if (GetText(LB_SERIAL).Contains("RWC5020M") == false)
                    {
                        rmt.query_remote_cmd(rmt.lora_conf_remote_lock);
                    }
                    sync_param_btw_pc_2_dorribex5020();

                    // Stays disabled until the worker enables it after setup, so STOP cannot be
                    // pressed in the middle of configuration.
                    rwc.Dlg_Enable(BT_RUN_LBT, false);
                    thr_auto_lbt = new Thread(new ThreadStart(StartLoraLbtThread));
                    thr_auto_lbt.Start();
                }

                begin_timer_total_test_time();
                return;
            }

            // Stopping only clears the shared flags. The worker sees this at its next check and
            // runs its cleanup, and meanwhile the button stays disabled and shows Waiting.
            if (BT_RUN_LBT.Text == "STOP TEST")
            {
                rwc.gProgRunningFlag = 0;
                rwc.gAtest_flag = 0;
                SetText(/* BUTTON */ BT_RUN_LBT, "   Waiting");
                rwc.Dlg_Enable(BT_RUN_LBT, false);
                return;
            }

        }

        /// <summary>
        /// Adds one per tick to rwc.gLbtTimeElapsed, the count the worker loop compares with the
        /// duration. It counts only while the LBT performance page is selected and gCntUpLbtTime is
        /// 1, so leaving that page pauses the count and lengthens the test.
        /// </summary>
        private void timer_lbt_test_time_elapsed_Tick(object sender, EventArgs e)
        {
            if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub == rwc.SUB_PERF_LBT)
            {
                if (rwc.gCntUpLbtTime == 1)
                {
                    rwc.gLbtTimeElapsed++;
                    if (rwc.gLbtTestIdx == 1)
                    {
                        SetText(/* LABEL */ LB_LBT_TEST_TIME_1, "RunTime:" + rwc.gLbtTimeElapsed.ToString());
                    }
                    else if (rwc.gLbtTestIdx == 2)
                    {
                        SetText(/* LABEL */ LB_LBT_TEST_TIME_2, "RunTime:" + rwc.gLbtTimeElapsed.ToString());
                    }
                }
            }
        }
        #endregion

        #region GW List
        /// <summary>
        /// Builds the gateway endpoint from the IP text, creates the gateway data holder once and
        /// rebinds the UDP listener on the host port. The listen button is set to working on
        /// success or to stopped on a bind failure.
        /// </summary>
        private void set_gw_ip_port()
        {
            try
            {
                rmt.GwAddress = IPAddress.Parse(TB_DUT_GW_IP.Text);
            }
            catch (System.Exception ex)
            {
                // A bad address only shows the exception. rmt.GwAddress keeps its earlier value,
                // and the endpoint below is still built from it.
                MessageBox.Show(ex.ToString());
            }
            try
            {
                rmt.GwIpEndPoint = new IPEndPoint(rmt.GwAddress, 0);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

            try
            {
                if (myGwData == null)
                {
                    /* You must create GwData instance to handle UPSTREAM data*/
                    myGwData = new GwCtrl();
                    myGwData.DnStrData = new GwCtrl.LoraDnStr();
                    myGwData.DnStrData.txpk = new GwCtrl.LoraDnStr.TxPk();
                    myGwData.UpStrData = new GwCtrl.LoraUpStr();
                    // Room for five upstream packet entries; the array elements themselves start
                    // as null.
                    myGwData.UpStrData.rxpk = new GwCtrl.LoraUpStr.RxPk[5];
                }

                /* Upstrem Receive PORT & IP */
                try
                {
                    // The old listener is closed first so the port can be bound again. A failed
                    // close, such as when no listener exists yet, is ignored.
                    rmt.myListener.Close();
                }
                catch (System.Exception /* not used */)
                {

                }

                try
                {
                    try
                    {
                        // The port text must fit a UInt16. Anything else, such as "70000" or an
                        // empty box, falls back to 1700, and that value is written back to the
                        // box.
                        rmt.SvrPortNumber = UInt16.Parse(TB_GW_HOST_PORT.Text);
                    }
                    catch (System.Exception)
                    {
                        rmt.SvrPortNumber = 1700;
                        SetText(TB_GW_HOST_PORT, rmt.SvrPortNumber.ToString());
                    }
                    rmt.myListener = new UdpClient(rmt.SvrPortNumber);
                    rmt.GwAnyIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
                    set_listen_eth_btn_working();
                }
                catch (System.Exception /* not used */)
                {
                    set_listen_eth_btn_stopped();
                    return;
                }

            }
            catch (System.Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Marks the listener active: checks the gateway control box, clears gStopListenProc and
        /// paints the button green-yellow, the colour the LBT run button tests.
        /// </summary>
        private void set_listen_eth_btn_working()
        {
            rwc.Dlg_SetCk(CK_GW_CTRL, true);
            rwc.gStopListenProc = 0;
            appCtrl.OnUi(BT_GW_IP_CONFIG, () => BT_GW_IP_CONFIG.BackColor = Color.GreenYellow);
        }

        private void enable_gw_ip_port()
        {
            rwc.Dlg_SetCk(CK_GW_CTRL, true);
            set_gw_ip_port();
        }

        // gwt: gateway test; 
        // nrt: new test routine
        private int get_gwt_test_enable_flag_ato_freq(int freq_idx)
        {
            // Returns 1 if any SF cell in this frequency row is both checked and visible,
            // otherwise 0. A cell that is checked but hidden counts as off, and an index at or
            // past GW_AUTO_NUM_FREQ gives 0.
            if (freq_idx >= perf.GW_AUTO_NUM_FREQ) return 0;
            for (int i = 0; i < perf.GW_AUTO_NUM_SF; i++)
            {
                if (rwc.Dlg_GetCkChk(perf.CkGwtNrtFreqSf_TRx[freq_idx, i]) == true && rwc.Dlg_GetVis(perf.CkGwtNrtFreqSf_TRx[freq_idx, i]) == true)
                {
                    return 1;
                }
            }
            return 0;
        }

        private int get_gwt_test_enable_flag_ato_sf(int freq_idx, int sfi)
        {
            // The same test for a single cell. Either index out of range gives 0.
            if ((freq_idx >= perf.GW_AUTO_NUM_FREQ) || (sfi >= perf.GW_AUTO_NUM_SF))
            {
                return 0;
            }
            else
            {
                if (rwc.Dlg_GetCkChk(perf.CkGwtNrtFreqSf_TRx[freq_idx, sfi]) == true && rwc.Dlg_GetVis(perf.CkGwtNrtFreqSf_TRx[freq_idx, sfi]) == true)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Writes the boxed TEST CONDITION block for one gateway test: a title, a separator, label
        /// and value rows for the chosen test, then a closing separator. The rtb value is passed to
        /// myAddText and also chooses which box gets a light-gray selection background.
        /// </summary>
        private void get_gwt_nrt_testing_header(int rtb, int idx)
        {
            myAddText(richTextBox1, rtb, "\n\t" );
            if (rtb == GW_AUTO_SBOX_SCR)
            {
                RTB_GW_TESTING_LOG.SelectionBackColor = Color.LightGray;
            }
            else if (rtb == TX_POW_TBL_TEXT)
            {
                RTB_TX_POW_TBL.SelectionBackColor = Color.LightGray;
            }
            myAddText(RTB_GW_TESTING_LOG, rtb, "[ TEST CONDITION ]" + "\n");
            myAddText(RTB_GW_TESTING_LOG, rtb, RESULT_SUMMARY_BOX_LINE);
            // Labels are padded with spaces and a tab so the colons line up. Sweep limits such as
            // -140 to -10 dBm are fixed text, while path loss and packet counts are read from form
            // controls. An index with no branch here, such as the adjacent test, gets only the
            // title and the two separators.
            if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
            {
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST NAME" + "                    " + "\t:\t" + "TX OUT POWER MEASUREMENT" + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "DUT NAME" + "                     " + "\t:\t" + PrjData.DutName + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST EQUIPMENT" + "               " + "\t:\t" + GetText(LB_DORRIBEX5020x) + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "PATHLOSS" + "                     " + "\t:\t" + GetText(NUM_GW_WANT_PLOSS) + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "START POWER" + "                  " + "\t:\t" + GetText(NUM_GW_AUTO_TX_POW_START) + "\tdBm\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "STEP POWER" + "                   " + "\t:\t" + GetText(NUM_GW_AUTO_TX_POW_STEP) + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "NUMBER OF POWER" + "              " + "\t:\t" + GetText(NUM_GW_AUTO_TX_POW_NUMS) + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "NUMBER OF PACKETS" + "            " + "\t:\t" + GetText(NUM_GW_TX_POW_TABLE_PKT) + "\n");
            }
            else if (idx == perf.PERF_GW_NST_RSSI_TEST_IDX)
            {
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST NAME" + "                    " + "\t:\t" + "PER/RSSI/SNR" + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "DUT NAME" + "                     " + "\t:\t" + PrjData.DutName + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST EQUIPMENT" + "               " + "\t:\t" + GetText(LB_DORRIBEX5020x) + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "PATHLOSS" + "                     " + "\t:\t" + GetText(NUM_GW_WANT_PLOSS) + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "POWER START" + "                  " + "\t:\t" + "-140" + "\tdBm\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "POWER STOP" + "                   " + "\t:\t" + "-10" + "\tdBm\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "POWER STEP" + "                   " + "\t:\t" + "1.0" + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "NUMBER OF PACKETS" + "            " + "\t:\t" + GetText(NUM_GW_RSSI_NUM_PKT) + "\n");
                // The payload size comes from perf.gGwPERTestedPlSize, not from a control.
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "PAYLOAD SIZE" + "                 " + "\t:\t" + perf.gGwPERTestedPlSize.ToString() + "\tBytes\n");
            }
            else if (idx == perf.PERF_GW_NST_SENS_TEST_IDX)
            {
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST NAME" + "                    " + "\t:\t" + "SENSITIVITY" + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "DUT NAME" + "                     " + "\t:\t" + PrjData.DutName + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST EQUIPMENT" + "               " + "\t:\t" + GetText(LB_DORRIBEX5020x) + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "PATHLOSS" + "                     " + "\t:\t" + GetText(NUM_GW_WANT_PLOSS) + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "POWER START" + "                  " + "\t:\t" + "-140" + "\tdBm\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "POWER STOP" + "                   " + "\t:\t" + "-100" + "\tdBm\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "POWER STEP" + "                   " + "\t:\t" + "1.0" + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "NUMBER OF PACKETS" + "            " + "\t:\t" + GetText(NUM_GW_SENS_NUM_PKT) + "\n");
            }
            else if (idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX)
            {
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST NAME" + "                    " + "\t:\t" + "FREQUENCY ERROR TOLERANCE" + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "DUT NAME" + "                     " + "\t:\t" + PrjData.DutName + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST EQUIPMENT" + "               " + "\t:\t" + GetText(LB_DORRIBEX5020x) + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "PATHLOSS" + "                     " + "\t:\t" + GetText(NUM_GW_WANT_PLOSS) + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "FREQUENCY OFFSET START" + "       " + "\t:\t" + "-40" + "\tppm\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "FREQUENCY OFFSET STOP" + "        " + "\t:\t" + "+40" + "\tppm\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "FREQUENCY OFFSET STEP" + "        " + "\t:\t" + "+1.0" + "\tppm\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "NUMBER OF PACKETS" + "            " + "\t:\t" + GetText(NUM_GW_FOFS_NUM_PKT) + "\n");
            }
            else if (idx == perf.PERF_GW_NST_CW_INF_TEST_IDX)
            {
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST NAME" + "                    " + "\t:\t" + "CW INTERFERENCE IMMUNITY" + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "DUT NAME" + "                     " + "\t:\t" + PrjData.DutName + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TEST EQUIPMENT" + "               " + "\t:\t" + GetText(LB_DORRIBEX5020x) + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "INTERFERER" + "                   " + "\t:\t" + "RWC2020A" + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "TARGET PER" + "                   " + "\t:\t" + GetText(NUM_CW_INF_TARGET_PER) + "\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "PATHLOSS(SIGNAL)" + "             " + "\t:\t" + GetText(NUM_GW_WANT_PLOSS) + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "PATHLOSS(INTERFERE)" + "          " + "\t:\t" + GetText(NUM_CW_INF_UNWANT_PLOSS) + "\tdB\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "PAYLOAD LENGTH" + "               " + "\t:\t" + GetText(NUM_CW_INF_PL_SIZE) + "\tBytes\n");
                myAddText(RTB_GW_TESTING_LOG, rtb, "\t" + "NUMBER OF PACKETS" + "            " + "\t:\t" + GetText(NUM_CW_INF_NUM_PKT) + "\n");
            }
            myAddText(RTB_GW_TESTING_LOG, rtb, RESULT_SUMMARY_BOX_LINE);
        }
        /// <summary>
        /// Stores the begin time under TIME_INFO, key TEST_TIME, in the given settings file; a
        /// write failure is ignored.
        /// </summary>
        private void save_gw_autotest_test_begin_time(string fname, string beging_time)
        {
            ini myini = new ini();
            myini.INIFile(fname);
            try
            {
                myini.IniWriteValue("TIME_INFO", "TEST_TIME", beging_time);
            }
            catch (System.Exception /* not used */)
            {

            }
        }

        /// <summary>
        /// Picks the result settings file for the gateway test index, shows the current offset time
        /// in LB_GW_TEST_TIME and then saves that same label text, so the stored and displayed
        /// times are identical.
        /// </summary>
        private void set_gwt_nrt_test_start_time(int idx)
        {
            string fname = "";
            try
            {
                if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_TXPOW_RESULT_NAME_STR;
                }
                else if (idx == perf.PERF_GW_NST_RSSI_TEST_IDX)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_RSSI_RESULT_NAME_STR;
                }
                else if (idx == perf.PERF_GW_NST_SENS_TEST_IDX)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_SENS_RESULT_NAME_STR;
                }
                else if (idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_FOFS_RESULT_NAME_STR;
                }
                else if (idx == perf.PERF_GW_NST_CW_INF_TEST_IDX)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_CW_INF_RESULT_NAME_STR;
                }
                else if (idx == perf.PERF_GW_NST_ADJ_TEST_IDX)
                {
                    // The adjacent test index uses the IMD result name.
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_IMD_RESULT_NAME_STR;
                }

                SetText(LB_GW_TEST_TIME, get_utc_offset_time());
                save_gw_autotest_test_begin_time(fname, GetText(LB_GW_TEST_TIME));
            }
            catch (System.Exception /* not used */)
            {
                // Any failure here is only logged as a debug message.
                myDebug_msg("Failed to save gwt nrt test start time");
            }
        }
        #endregion
    }
}
