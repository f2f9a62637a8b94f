/*
 * Runs the link-analyzer session of the main form and the menu actions around it. click_run_LA
 * checks licences and the connection, sends setup commands to the tester and writes a log header.
 * It then starts thread_LA, which polls logging messages every 500 ms until gLinkTheadStop_flag
 * becomes 1, then reads the device EUI and saves the log. Shared rwc flags coordinate that thread
 * with the UI handlers and with timer_sec, which counts elapsed test time; these include
 * gAtest_flag, gLinkTheadStop_flag, gThread_LA_Busy_Flag and gReadingRmtCmds_flag. The rest of the
 * file closes the form and saves its ini files, deletes project and DUT folders, and loads DUT
 * command ini files into the command grid or writes a template for them.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using CefSharp;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Body of thr_auto_link. Each pass first checks the stop flag, then waits up to 5 s for a
        /// pending command transmission, marks itself busy, polls the tester, clears busy and
        /// sleeps 500 ms. The loop exits only through the gLinkTheadStop_flag checks. The work
        /// after the loop therefore runs once per session, after the STOP branch of click_run_LA
        /// sets that flag.
        /// </summary>
        private void thread_LA()
        {
            // The log box stays locked against typing while this thread appends to it; it is
            // unlocked as the last step after the loop.
            RTB_LOG.ReadOnly = true;

            // FName stays empty unless auto-save is checked; the save after the loop is guarded by
            // the same checkbox.
            String FName = "";
            if (CK_SAVE_LA_AUTO.Checked)
            {
                try
                {
                    // The name is DutPath\<DUT name>_LA_MSG_<current time with colons
                    // removed>.rtf. It is built once at thread start, so the whole session goes to
                    // one file. On an exception FName keeps whatever value it had.
                    FName = PrjData.DutPath + @"\" + TB_DUT_NAME.Text + "_LA_MSG_" + remove_colon(DateTime.Now.ToString()) + ".rtf";
                    TB_LOGGING_FNAME.Text = FName;                     // file name to be saved                
                }
                catch (Exception)
                {
                }
            }

            // BT_RUN_LINK was disabled by click_run_LA right after it switched to STOP; it is
            // passed to Dlg_Enable with true only once this thread is running.
            rwc.Dlg_Enable(BT_RUN_LINK, true);
            // Counts polling passes so the duty-cycle query below runs only on every tenth pass.
            int linkusltCnt = 0;
            rwc.gLinkMsgCnt = 0;

            // Reset on every pass: the inner wait below allows at most 100 sleeps of 50 ms, about
            // 5 s, before polling goes ahead anyway.
            int waitCnt;
            while (true)
            {
                waitCnt = 100;
                //RWC5020A사용시 TEST의 USER정지 신호                
                if (rwc.gLinkTheadStop_flag == 1)
                {
                    myDebug_msg("gLinkTheadStop_flag==1 occured");                           
                    break;
                }

                // While remote commands are being read elsewhere, the thread reports itself not
                // busy and retries every 500 ms without touching the tester. The stop flag is
                // still checked first on each retry.
                if (rwc.gReadingRmtCmds_flag == 1)
                {
                    rwc.gThread_LA_Busy_Flag = 0;
                    System.Threading.Thread.Sleep(500);
                    continue;
                }

                //CMD_Send_Check2022
                while (true)
                {
                    // Leaves as soon as no test is active or no command is being transmitted.
                    // Because of the post-decrement, waitCnt 100 allows 100 sleeps before the
                    // check reads 0 and breaks.
                    if (rwc.gAtest_flag == 0 || rmt.gTrasmitting_cmd == 0) break;
                    if (waitCnt-- == 0) break;
                    Thread.Sleep(50);
                }

                // Held at 1 while this pass queries the tester and set back to 0 before the 500 ms
                // sleep, so other code can see when polling is in progress.
                rwc.gThread_LA_Busy_Flag = 1;
                get_rx_gain_stat();
                // Incremented once per polling pass, not once per received message; it is zeroed
                // at thread start and in click_run_LA.
                rwc.gLinkMsgCnt += 1;
                // No logging, MAC status or class B work is done while a MAC command is being
                // prepared or a script command is running; only the gain status above is read.
                if ((rwc.gSetMacCmd_Preparing == 0) && (rwc.gSetScriptCmd_Flag == 0))
                {

                    if (rwc.gSetScriptCmd_Flag == 0) // RUN_MAC_SCRIPT 중에는 이 과정을 하지 않음.
                    {
                        get_and_show_logging_msg();
                        myDebug_msg(string.Format("{0:D5}", rwc.gmyCounter++) + " get LM from LA ");
                    }

                    // MAC send status is read only while gSetMacCmd_Flag is 1.
                    if (rwc.gSetMacCmd_Flag == 1)
                    {
                        get_mac_send_stat();
                    }


                    if (rwc.show_duty_cycle_info)
                    {
                        // True on passes 0, 10, 20 and so on, so the first pass always queries;
                        // with the 500 ms sleep the query repeats roughly every 5 s or more.
                        if (linkusltCnt++ % 10 == 0)
                        {
                            // The tester reply has its newlines removed and "%" appended; a reply
                            // of "12\n" shows as "DutyCycle=12%".
                            SetText(LB_DUTY_CYCLE, "DutyCycle=" + rmt.query_remote_cmd("READ:LINK:DUTY_CYCLE?").Replace("\n", "") + "%");
                        }
                    }
                    // Refreshed on every pass, so the label follows lines appended by
                    // get_and_show_logging_msg.
                    SetText(LB_LOG_LINE_NUM, "LN=" + GetLineNum(RTB_LOG).ToString());

                    // The class B chart is fetched only while BT_RUN_MAC_SCRIPT shows a RUN
                    // caption. The stop flag is rechecked first, so a stop requested during the
                    // calls above ends the loop before more tester queries.
                    if ((BT_RUN_MAC_SCRIPT.Text.Contains("RUN")))
                    {
                        if (rwc.gLinkTheadStop_flag == 1)
                        {
                            myDebug_msg("gLinkTheadStop_flag==1 occured");                           
                            break;
                        }

                        // Only DUTs whose configured class label contains "Class B" have a
                        // ping-slot time chart to fetch.
                        if (GetText(LB_CFG_CLASS).Contains("Class B"))
                        {
                            string rr = "";
                            // The reply is searched for "NO" or "YES"; any other reply leaves the
                            // chart unchanged.
                            rr = rmt.query_remote_cmd("READ:LINK:CLASS_B_INFO?");

                            if (rr.Contains("NO"))
                            {
                                myDebug_msg("No class B info");
                            }
                            else if (rr.Contains("YES"))
                            {
                                int screc_ret = 0;
                                try
                                {
                                    // Captures a fixed region of the tester screen into
                                    // rmt.img_data; a return of 0 means the bytes are ready to
                                    // decode.
                                    screc_ret = rmt.screen_capture_mem_dotnet(rwc.RWC5020_SCR, 158, 48, 632, 48);
                                    try
                                    {
                                        if (screc_ret == 0)
                                        {
                                            // The picture box gets an image decoded from the
                                            // captured bytes. Any decoding failure is swallowed by
                                            // the inner catch and the previous chart stays
                                            // visible.
                                            using (var ms = new System.IO.MemoryStream(rmt.img_data))
                                            {
                                                PB_CLASSB_TIME_CHART.Image = Image.FromStream(ms);
                                                Thread.Sleep(1);
                                            }
                                            screc_ret = 0;
                                        }

                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                catch (Exception)
                                {
                                    myDebug_msg("Cannot get ClassB Timechart");
                                    screc_ret = -1;

                                }
                            }

                        }
                    }
                }
                rwc.gThread_LA_Busy_Flag = 0;
                System.Threading.Thread.Sleep(500);

            }

            // Runs once after the loop ends; get_lorawan_keys reads only the Dev EUI.
            myDebug_msg("getting lorawan keys");
            get_lorawan_keys();
            myDebug_msg("call timer_stop_mon");

            if (CK_SAVE_LA_AUTO.Checked)
            {
                try
                {

                    // Saves the whole log box as RTF under the name fixed at thread start; an
                    // empty name or a write failure is swallowed.
                    RTB_LOG.SaveFile(FName, RichTextBoxStreamType.RichText);
                }
                catch (Exception)
                {
                }
            }
            // Cleared only after the keys are read and the log is saved, as the thread's last
            // steps together with unlocking the log box.
            rwc.gTimer_stop_mon_flag = 0;
            RTB_LOG.ReadOnly = false;
        }

        /// <summary>
        /// Queries the Dev EUI and shows it with "0x" removed, for example "0xA1B2" becomes "A1B2".
        /// The value is read back from the text box into gTestedDevEUI, so the stored value matches
        /// what is displayed. A null reply makes Replace throw, and the exception is swallowed.
        /// </summary>
        private void get_dev_eui()
        {
            string rr = "";
            rr = rmt.query_remote_cmd("READ:PROTOCOL:DEV_EUI?");

            try
            {
                SetText(TB_KEY_VALUE_DEV_EUI, rr.Replace("0x", ""));
                rwc.gTestedDevEUI = GetText(TB_KEY_VALUE_DEV_EUI);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Same pattern as get_dev_eui for the device address, which is only displayed and not
        /// stored in rwc.
        /// </summary>
        private void get_dev_addr()
        {
            string rr = "";
            rr = rmt.query_remote_cmd("READ:PROTOCOL:DEV_ADDR?");

            try
            {
                SetText(TB_KEY_VALUE_DEV_ADDR, rr.Replace("0x", ""));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Same query-strip-show pattern for the NWKS_KEY reply.
        /// </summary>
        private void get_nwks_key()
        {
            string rr = "";
            rr = rmt.query_remote_cmd("READ:PROTOCOL:NWKS_KEY?");

            try
            {
                SetText(TB_KEY_VALUE_NWKS , rr.Replace("0x", ""));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Same query-strip-show pattern for the APPS_KEY reply.
        /// </summary>
        private void get_apps_key()
        {
            string rr = "";
            rr = rmt.query_remote_cmd("READ:PROTOCOL:APPS_KEY?");

            try
            {
                SetText(TB_KEY_VALUE_APPS, rr.Replace("0x", ""));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Called by thread_LA after the loop; of the key getters above it calls only get_dev_eui.
        /// </summary>
        private void get_lorawan_keys()
        {

            get_dev_eui();
        }

        /// <summary>
        /// Acts on the caption of BT_RUN_LINK: "START" begins a session and "STOP" requests its
        /// end. Any other caption, such as "Waiting...", matches neither branch, so the guards run
        /// and nothing else happens. The guards run in a fixed order and return early: display
        /// thread busy, 5021P with a gateway DUT, licence, then connection and project.
        /// </summary>
        private void click_run_LA()
        {
            rwc.gOpeningDutDataflag = 0;
            close_my_popup();

            // While the display thread flag is 1, the handler only shows the wait popup and
            // returns without starting or stopping anything.
            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            // An RWC5021P tester with a DUT type containing "GATE" is refused before any command
            // is sent.
            if (GetText(LB_DORRIBEX5020x).Contains("5021P") && GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
            {
                MessageBox.Show("RWC5021P dose not support GWT" + "\n" + "Create a new DUT file in EDT mode");
                return;
            }

            // A failed licence check re-enables the buttons and returns.
            if (-1 == check_5021p_lic())
            {
                enable_buttons_after_logging();
                return;
            }

            try
            {
                // The remote-view timer is stopped on every call that passes the guards above,
                // whether it then starts or stops a session; CK_RMON_EN_CheckedChanged is where it
                // is started again.
                timer_rmon.Stop();
                timer_rmon.Enabled = false;
            }
            catch (Exception)
            {
            }


            if (-1 == check_connection_valid_proj())
            {
                return;
            }

            if (BT_RUN_LINK.Text == "START")
            {
                // Any nonzero licence result blocks the start; 1 is reported as missing 400 MHz,
                // and every other nonzero value as missing 900 MHz.
                int lret = ck_band_lic();
                if (lret != 0)
                {
                    MessageBox.Show("No BAND Option license" + "(" + ((lret == 1) ? "400 MHz)" : "900 MHz)"));
                    return;
                }


                rwc.gRunStat = rwc.RUNNING_LOGGING;
                // An empty *IDN? reply is treated as a lost connection. The handler returns after
                // gRunStat was already set but before the button or any flag changes.
                if (rmt.query_idn("*IDN?").Length == 0)
                {
                    system_setup_dorribex5020_stat_uncon();
                    return;
                }
                // The button shows STOP but stays disabled until thread_LA enables it, so STOP
                // cannot be pressed before the thread exists.
                BT_RUN_LINK.Text = "STOP"; system_change_bt_img_to(BT_RUN_LINK, img_btn_stop);
                BT_RUN_LINK.Enabled = false;
                // Sent in this order with fixed pauses: switch the tester screen to the link view,
                // wait 1 s, clear the link log, then lock remote control unless the serial label
                // contains RWC5020M.
                rmt.query_remote_cmd(rmt.lora_conf_move_scr_link);
                Thread.Sleep(1000);
                rmt.query_remote_cmd("EXEC:LINK:CLEAR"); Thread.Sleep(10);
                if (!LB_SERIAL.Text.Contains("RWC5020M"))
                {
                    rmt.query_remote_cmd(rmt.lora_conf_remote_lock);
                }

                sync_param_btw_pc_2_dorribex5020();

                // The old log is cleared only if it has text and the option is checked. The line
                // label is set directly here because thread_LA is not yet running to refresh it.
                if (RTB_LOG.Text.Length != 0)
                {
                    if (CK_CLEAR_LOG_BEFORE_DUMP.Checked)
                    {
                        RTB_LOG.Clear();
                        LB_LOG_LINE_NUM.Text = "LN=" + RTB_LOG.Lines.Length;
                    }
                }

                //CMD_Send_Check2022
                set_myRtbText_fcolor(RPT_N_TMP, Color.Black); // for certificate
                // The link-message start command is skipped for DUT types containing "NON";
                // send_link_run_cmd is sent in every case.
                if (!GetText(LB_CFG_DUT_TYPE).Contains("NON"))
                {
                    rmt.query_remote_cmd(rmt.lora_exec_link_msg_start);
                }
                send_link_run_cmd();

                // gAtest_flag is set before the thread starts, so timer_sec counts time and the
                // inner wait in thread_LA sees an active test.
                rwc.gProgRunningFlag = 1;
                rwc.gAtest_flag = 1;
                rwc.gLinkMessageLog_Flag = true; // REMOTE 상태일 때 FALSE가 될 수 있음.

                gui_disable_buttons_4_run_logging();
                set_class_b_ping_slot_img_vis();

                PN_NEW_DUT_MAKE.Enabled = false;

                remove_colon(DateTime.Now.ToString().Replace("_", "-"));

                // The header is built twice in parallel: each piece is appended to RTB_LOG as it
                // is made, and the same text is collected in linklog_head_txt and stored in
                // PrjData.LINK_LOG_HEAD_TEXT.
                PrjData.LINK_LOG_HEAD_TEXT = "";
                string linklog_head_txt = "";
                string send_head_txt = "";


                linklog_head_txt = "[LINK MESSAGE CONFIGURATION : " + TB_DUT_NAME.Text + "] " + LB_CONFIG_STAT_TEXT.Text + "";
                myAddText(RTB_LOG, LOGBOX_TEXT, linklog_head_txt);
                // With a known EUI it is printed. For OTAA without one, the reader is pointed to
                // the join request. Any other case, such as ABP, adds no EUI text.
                if (CK_EUI_YES.Checked)
                {
                    linklog_head_txt = linklog_head_txt + ", Device EUI : 0x" + TB_KEY_VALUE_DEV_EUI.Text + "\n";
                    myAddText(RTB_LOG, LOGBOX_TEXT, ", Device EUI : 0x" + TB_KEY_VALUE_DEV_EUI.Text.Replace("\n", "").Replace("\r", "") + "\n");
                }
                else
                {
                    if (CB_OTAA_ABP.Text.Contains("OTAA"))
                    {
                        linklog_head_txt = linklog_head_txt + ", Device EUI : See the JOIN_REQ MSG below\n";
                        myAddText(RTB_LOG, LOGBOX_TEXT, ", Device EUI : See the JOIN_REQ MSG below\n");
                    }
                }

                // The test time line closes the header with a blank line before the logged
                // messages.
                send_head_txt = "[TEST DATE & TIME] " + get_utc_offset_time() + "\n\n";
                myAddText(RTB_LOG, LOGBOX_TEXT, send_head_txt);
                linklog_head_txt = linklog_head_txt + send_head_txt;

                PrjData.LINK_LOG_HEAD_TEXT = linklog_head_txt;

                rwc.gLinkMsgCnt = 0;

                try
                {
                    // A thread from an earlier session that is still alive is aborted first. The
                    // stop flag must be cleared after this and before Start, or the new thread
                    // would leave its loop on its first pass.
                    if (thr_auto_link.IsAlive)
                    {
                        thr_auto_link.Abort();
                    }
                }
                catch (Exception) { }
                rwc.gLinkTheadStop_flag = 0;
                myAddText(RTB_SPY, SPY_TEXT, "Start Link Analyzer 0\n");
                set_test_begin_time("");
                set_class_b_ping_slot_img_vis();
                timer_sec.Start();
                rwc.gAtest_flag = 1;
                // Copied once at session start; changing the label's visibility later does not
                // change what thread_LA does.
                rwc.show_duty_cycle_info = LB_DUTY_CYCLE.Visible;
                thr_auto_link = new System.Threading.Thread(new System.Threading.ThreadStart(thread_LA));
                thr_auto_link.Start();
                myAddText(RTB_SPY, SPY_TEXT, "Start Link Analyzer 1\n");
                // Started after thread_LA so it runs alongside the polling thread; thread_LA
                // clears gTimer_stop_mon_flag when it finishes.
                timer_stop_mon.Start();
                BT_MAC_SEND.Enabled = true; // 수동 MAC 송신 버튼.
                // Zeroes and enables the per-item counter; timer_sec is already running from the
                // start above.
                begin_timer_Curr_item_test_time();
            }
            else if (BT_RUN_LINK.Text == "STOP")
            {
                // gAtest_flag is cleared first: this ends the transmit wait inside thread_LA and
                // stops timer_sec from counting.
                rwc.gRunStat = rwc.RUNNING_LOGGING;
                rwc.gAtest_flag = 0;
                rwc.gLinkMessageLog_Flag = false;

                // If a dump to file is active (its button shows STOP), the dump flag is cleared
                // and the handler waits 500 ms before flushing and closing the writer. Close
                // errors are ignored and the writer is set to null either way.
                if (BT_SAVE_LOG_AS_FILE.Text.Contains("STOP"))
                {
                    rwc.gLaDumpFlag = 0;
                    System.Threading.Thread.Sleep(500);
                    PROG_LA_DUMP.Visible = false;
                    saveFileDialog_logfile.FileName = "*.txt";
                    try
                    {
                        swLaDump.Flush(); swLaDump.Close(); swLaDump = null;
                    }
                    catch (Exception) { }
                    BT_SAVE_LOG_AS_FILE.Text = "START LOGGING"; // 로깅 기록 시작 버튼
                }

                // With the caption "Waiting..." and the button disabled, a further click matches
                // neither branch until the caption is changed again.
                BT_RUN_LINK.Text = "Waiting...";
                BT_RUN_LINK.Enabled = false;

                // Only requests the stop; the handler does not wait for thread_LA, which ends on
                // its next flag check and then reads the EUI and saves the log itself.
                rwc.gLinkTheadStop_flag = 1;
                BT_MAC_SEND.Enabled = false;
                set_test_finish_time("");
                stop_timer_Curr_item_test_time();
                set_rx_gain_warn_win_invisible();
                save_ini_prot_params();
                enable_buttons_after_logging();
            }
        }

        /// <summary>
        /// The 64-channel check runs only when the 64CH or 32CH GR2 checkbox is set. If it fails,
        /// gAtest_flag is cleared and the start or stop logic in click_run_LA is skipped.
        /// </summary>
        private void BT_RUN_LINK_Click(object sender, EventArgs e)
        {
            bool test_starteable = true;
            if ((CK_ED_64CH.Checked) || (CK_ED_32CH_GR2.Checked))
            {
                test_starteable = check_can_run_with_64_ch_mode();
            }

            if (!test_starteable)
            {
                MessageBox.Show("TEST condition has 64CH condition\n" +
                                "But there is no option available\n" + 
                                "Test will be terminated");
                rwc.gAtest_flag = 0;
                return;
            }

            click_run_LA();
        }

        //////////////////////////////////
        private void enable_cur_item_test_timer()
        {
            // gCurrItemTimeEn and gTotalTimeEn are the switches read by timer_sec_Tick; these
            // helpers only set them and do not touch the timer.
            rwc.gCurrItemTimeEn = 1;
        }

        private void enable_total_timer()
        {
            rwc.gTotalTimeEn = 1;
        }

        private void disable_cur_item_test_timer()
        {
            rwc.gCurrItemTimeEn = 0;
        }

        private void disable_total_timer()
        {
            rwc.gTotalTimeEn = 0;
        }

        private void stop_timer_Curr_item_test_time()
        {
            disable_cur_item_test_timer();
        }

        private void stop_timer_total_test_time()
        {
            disable_total_timer();
        }

        /// <summary>
        /// The counter is zeroed before enabling, so the first tick shows 0. Calling Start on a
        /// running Windows Forms timer leaves it running, so repeated calls are harmless.
        /// </summary>
        private void begin_timer_Curr_item_test_time()
        {
            rwc.gCurrItemElpsTime = 0;
            enable_cur_item_test_timer();
            try
            {
                timer_sec.Start();
            }
            catch
            {
            }
        }


        private void begin_timer_total_test_time()
        {
            // Same as the per-item version, but for the total counter.
            rwc.gTotalElpsTime = 0;
            enable_total_timer();
            try
            {
                timer_sec.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// While a test is active, each tick shows the counter's current value and then increments
        /// it: the first tick after a begin_timer call shows 0 and the next shows 1. Counting
        /// pauses while gAtest_flag is 0 without resetting the values.
        /// </summary>
        private void timer_sec_Tick(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
            {
                if (rwc.gTotalTimeEn == 1)
                {
                    SetText(LB_ELAPSED_TIME_TOTAL, time_to_string(rwc.gTotalElpsTime++));
                }

                if (rwc.gCurrItemTimeEn == 1)
                {
                    SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(rwc.gCurrItemElpsTime++));
                }

            }

            // PC time sync runs on every tick, whether or not a test is active.
            if (CK_SYNC_PCTIME_AUTO.Checked)
            {
                get_cur_time_info(0);
            }
        }

        /// <summary>
        /// Unchecks the gateway control box, whites out the IP config button and raises
        /// gStopListenProc; the debug line logs both resulting values.
        /// </summary>
        private void set_listen_eth_btn_stopped()
        {
            rwc.Dlg_SetCk(CK_GW_CTRL, false);
            appCtrl.OnUi(BT_GW_IP_CONFIG, () => BT_GW_IP_CONFIG.BackColor = Color.White);
            rwc.gStopListenProc = 1;
            myDebug_msg("set_listen_eth_btn_stopped()");
            myDebug_msg(CK_GW_CTRL.Checked.ToString() + " " + rwc.gStopListenProc.ToString());
        }

        /// <summary>
        /// Steps run in order: the report browser is deleted, popups are closed and the IP scan
        /// thread is aborted. Closing is then refused while a test is active. After confirmation,
        /// the stop flags are set and the tester is unlocked if connected. Finally the ini files
        /// are saved and the DUT port is closed.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                RptChrome.Delete();
            }
            catch
            {
            }

            close_my_popup();
            try
            {
                if (scan_ip_thr.IsAlive)
                {
                    scan_ip_thr.Abort();
                }
            }
            catch (Exception) { }

            // e.Cancel keeps the form open; the cleanup above has already run and will run again
            // on the next close attempt.
            if (rwc.gAtest_flag == 1)
            {
                e.Cancel = true;
                MessageBox.Show("A test function is still running" + "\n" + "Please stop the running function" + "\n" + "before closing the application", "Information", MessageBoxButtons.OK);
                return;
            }


            DialogResult dlret;
            // When INVALID_PRJ_DUT returns true, the close goes ahead without asking.
            if (INVALID_PRJ_DUT())
            {
                dlret = DialogResult.Yes;
            }
            else
            {
                dlret = MessageBox.Show("Do you want to close App?", "Confirm", MessageBoxButtons.YesNo);

            }

            if (dlret == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }


            popup_wait_win();
            gStop_resizing = 1;
            CK_GW_CTRL.Checked = false;
            set_listen_eth_btn_stopped();
            rwc.gAtest_flag = 0;
            rwc.gSockLister_run_flag = 0;
            rwc.gStopListenProc = 1;

            // A fixed 2 s pause after raising the stop flags and before the tester is unlocked and
            // settings are saved.
            System.Threading.Thread.Sleep(2000);

            if (rwc.gRWC5020_IsConnected == 1)
            {
                rmt.query_remote_cmd("CONF:REMOTE:LOCK OFF");
            }

            save_ini_prot_params();
            save_ini_nst();
            save_fuota_params_ini();

            // "NONE" is the marker for no open project, so the project ini is saved only when a
            // real project is open.
            if (!PrjData.PrjIniName.Equals("NONE"))
            {
                try
                {
                    save_ini_prj(PrjData.PrjIniName);
                    System.Threading.Thread.Sleep(2000);
                }
                catch
                {
                }
            }

            try
            {
                save_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
                System.Threading.Thread.Sleep(500);
            }
            catch
            {
            }

            if (serialPort_dut.IsOpen)
            {
                serialPort_dut.Close();
            }

            remov_wait_win();
        }

        private void openProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            if (openPrj.ShowDialog() == DialogResult.OK)
            {
                save_prvprj_open_newprj(openPrj);
            }
        }

        /// <summary>
        /// Resets every project and DUT name to the "NONE" marker that the delete handlers and
        /// FormClosing test for, and empties the paths and the DUT list.
        /// </summary>
        private void init_prj_name_as_NONE()
        {
            PrjData.PrjPath = "";
            TB_PROJECT_PATH.Text = "";

            PrjData.DutPath = ""; TB_DUT_PATH.Text = "";

            PrjData.PrjIniName = "NONE"; TB_PRJ_NAME.Text = "NONE"; PrjData.PrjName = "NONE";
            TB_DUT_NAME.Text = "NONE"; PrjData.DutIniName = "NONE"; CB_DUT_LIST.Items.Clear();
            PrjData.DutName = "NONE"; CB_DUT_LIST.Text = "NONE";
            PrjData.DutParmIniName = "NONE";
        }

        /// <summary>
        /// The demo project cannot be deleted. For any other project, the ini file and the project
        /// folder are deleted recursively after a Yes. If the folder still exists it is deleted
        /// once more. An error is shown and the in-memory state is left as it is; only a delete
        /// that worked resets it. The last two lines run on every path except the demo one.
        /// </summary>
        private void delCurrentProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (rwc.gDemoPrjFlag == 1)
            {
                MessageBox.Show("Cannot delete demo project\n");
                return;
            }

            if (!PrjData.PrjName.Equals("NONE"))
            {
                DialogResult ret;

                ret = MessageBox.Show("Would you delete the RPOJECT file? " + PrjData.PrjName, "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);


                if (DialogResult.Yes == ret)
                {
                    try
                    {
                        del_myfile_by_fname(PrjData.PrjIniName);
                        System.IO.Directory.Delete(PrjData.PrjPath, true);

                        if (System.IO.Directory.Exists(PrjData.PrjPath))
                        {
                            System.IO.Directory.Delete(PrjData.PrjPath, true);
                        }
                    }
                    catch (Exception ex) { MessageBox.Show("Cannot delete project\n" + ex.Message); this.Enabled = true; rwc.gAtest_flag = 0; return; }

                    init_prj_name_as_NONE();
                    init_duts_all_test_result_status();
                    delCurrentProjectToolStripMenuItem1.Enabled = false;

                    if (richTextBox1.Text.Length > 0)
                    {
                        richTextBox1.Clear();
                    }

                    // Runs after init_prj_name_as_NONE, so DutPath is already "" here.
                    update_bmp_list(PrjData.DutPath);




                    PrjData.PrjName = "NONE";
                    LB_CONFIG_STAT_TEXT.Text = ".";
                }

            }
            else
            {
                MessageBox.Show("There is no valid project", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            this.Enabled = true;

            rwc.gAtest_flag = 0;
        }




        private void newDUTToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            new_dut_btn_click();
        }

        /// <summary>
        /// Each certification object is reset and recoloured only if it has been created; the
        /// overall DUT result status is reset in every case.
        /// </summary>
        private void reset_all_cert_dut_chkbx()
        {
            if (myCertRg != null)
            {
                myCertRg.reset_tested_all_cert_data();
                myCertRg.set_cert_item_black();

            }
            if (myCertFt != null)
            {
                myCertFt.reset_tested_all_cert_data();
                myCertFt.set_cert_item_black();

            }
            if (myCertRgReTX != null)
            {
                myCertRgReTX.reset_tested_all_cert_data();
                myCertRgReTX.set_cert_item_black();

            }
            if (myCertRgSimil != null)
            {
                myCertRgSimil.reset_tested_all_cert_data();
                myCertRgSimil.set_cert_item_black();

            }
            if (myCertRgApack != null)
            {
                myCertRgApack.reset_tested_all_cert_data();
                myCertRgApack.set_cert_item_black();

            }
            if (myCertRgEdur != null)
            {
                myCertRgEdur.reset_tested_all_cert_data();
                myCertRgEdur.set_cert_item_black();

            }
            init_duts_all_test_result_status();

        }

        /// <summary>
        /// Deletes the DUT ini file and its folder after a Yes. The form is disabled during the
        /// delete, with 100 ms pauses and a second recursive delete if the folder remains. An error
        /// is shown in a message box. The DUT list is then reopened in delete mode.
        /// </summary>
        private void delCurrentDUTToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (rwc.gDemoPrjFlag == 1)
            {
                MessageBox.Show("Cannot delete the dut with demo project\n");
                return;
            }

            if (!PrjData.DutName.Equals("NONE"))
            {
                DialogResult ret;

                ret = MessageBox.Show("Would you delete the DUT file? " + PrjData.DutName, "Information", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == ret)
                {


                    this.Enabled = false;

                    try
                    {
                        del_myfile_by_fname(PrjData.DutIniName);
                        System.IO.Directory.Delete(PrjData.DutPath, true);
                        System.Threading.Thread.Sleep(100);
                        if (System.IO.Directory.Exists(PrjData.DutPath))
                        {
                            System.IO.Directory.Delete(PrjData.DutPath, true);
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Cannot delete DUT\n" + ex.Message);
                    }

                    TB_DUT_PATH.Text = "";

                    richTextBox1.Text = "";
                    richTextBox1.Clear();

                    try
                    {
                        save_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
                    }
                    catch (Exception) { }

                    reset_all_cert_dut_chkbx();
                    update_dut_list_n_open(rwc.DEL_DUT_MODE);
                }

            }
            else
            {
                MessageBox.Show("There is no valid project", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // The certification buttons, status bar and PER graphs are refreshed whether or not a
            // DUT was deleted.
            click_cert_buttons_act();
            set_config_display_status_bar();
            refresh_per_graphs();
            this.Enabled = true;
        }


        private void cONNECTRWC5020AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            show_rwc_con_box();
        }

        /// <summary>
        /// Ignored while a test is active.
        /// </summary>
        private void openPortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag != 0) return;
            close_my_popup();
            show_panel(PN_DUT_PORT_CFG);
        }

        /// <summary>
        /// Row i of the command grid always stands for lora_dut_ref_cmd[i], up to the first "dummy"
        /// entry. An empty or "NONE" file name fills only the names, sets gDutCmdLoaded to 0 and
        /// returns 0. A file that fails to parse returns -1. Otherwise gDutCmdLoaded becomes 1 when
        /// the grid has rows.
        /// </summary>
        private int load_dut_ctrl_file(string FName)
        {
            if (DGRID_DUT_CMD.RowCount > 0)
            {
                DGRID_DUT_CMD.Rows.Clear();
            }

            string vendor_name = "";
            string baudrate_s = "";
            string EOL_CHAR = "";

            if (FName.Length == 0 || FName.Contains("NONE"))
            {
                string ref_cmd_n = "";
                try
                {
                    for (int dut_ref_cmd = 0; dut_ref_cmd < dut_ctrl_cmdr.NUM_LORA_DUT_REF_CMD; dut_ref_cmd++)
                    {
                        ref_cmd_n = dut_ctrl_cmdr.lora_dut_ref_cmd[dut_ref_cmd];
                        if (ref_cmd_n.Equals("dummy")) break;

                        Object[] row = { ref_cmd_n, "", "" };
                        DGRID_DUT_CMD.Rows.Add(row);
                    }
                }
                catch (Exception)
                {
                }
                rwc.gDutCmdLoaded = 0;

                return 0;
            }

            try
            {
                ini myini;

                myini = new ini();

                myini.INIFile(FName);


                // Missing keys fall back to defaults: vendor NONAME, 0 commands, baud "115200",
                // EOL "n" and a 1.5 command interval.
                vendor_name = myini.IniReadValue("CONFIG", "VENDOR", "NONAME");
                int num_cmd = myini.IniReadValue("CONFIG", "NUM_CMDS", 0);

                baudrate_s = myini.IniReadValue("CONFIG", "BAUDRATE", "115200");

                EOL_CHAR = myini.IniReadValue("CONFIG", "EOL", "n");

                rwc.gDutCmdSeqCmdIntv = myini.IniReadValue("CONFIG", "SEQ_CMD_INTV", 1.5);

                // Maps "n", "r", "rn" and "nr" to the EOL type, and any other text to "n". The
                // type then indexes EOL_CHAR to set SharedData.DUT_EOL.
                if (EOL_CHAR.Equals("n"))
                {
                    dut_ctrl_cmdr.gDutCmdEolType = dut_ctrl_cmdr.EOL_TYPE_n;
                }
                else if (EOL_CHAR.Equals("r"))
                {
                    dut_ctrl_cmdr.gDutCmdEolType = dut_ctrl_cmdr.EOL_TYPE_r;
                }
                else if (EOL_CHAR.Equals("rn"))
                {
                    dut_ctrl_cmdr.gDutCmdEolType = dut_ctrl_cmdr.EOL_TYPE_rn;
                }
                else if (EOL_CHAR.Equals("nr"))
                {
                    dut_ctrl_cmdr.gDutCmdEolType = dut_ctrl_cmdr.EOL_TYPE_nr;
                }
                else
                {
                    dut_ctrl_cmdr.gDutCmdEolType = dut_ctrl_cmdr.EOL_TYPE_n;
                }

                SharedData.DUT_EOL = dut_ctrl_cmdr.EOL_CHAR[dut_ctrl_cmdr.gDutCmdEolType];

                LB_PERF_DUT_VENDOR_NAME.Text = vendor_name;

                // The baud is selected only if an item's text matches exactly; an unknown value
                // leaves the combo box unchanged.
                for (int ifBaud = 0; ifBaud < CB_DUT_RS232_BAUD.Items.Count; ifBaud++)
                {
                    if (CB_DUT_RS232_BAUD.Items[ifBaud].ToString().Equals(baudrate_s))
                    {

                        CB_DUT_RS232_BAUD.Text = CB_DUT_RS232_BAUD.Items[ifBaud].ToString();
                        CB_DUT_RS232_BAUD.SelectedIndex = ifBaud;
                        break;
                    }
                }

                // An already open DUT port is closed and reopened with the combo values, so a new
                // baud rate takes effect. A closed port is left closed.
                if (serialPort_dut.IsOpen)
                {
                    try
                    {
                        serialPort_dut.Close(); BT_CON_DUT_RS232.Text = "OPEN";
                    }
                    catch (Exception)
                    {

                    }

                    try
                    {
                        open_rs232(rwc.RS232_DUT, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                    }
                    catch (Exception)
                    { }
                }




                LB_DUT_VENDOR.Text = vendor_name;
                LB_DUT_VENDOR_NAME.Text = (LB_DUT_VENDOR).Text;

                string ref_cmd_n = "";
                string str_tmp = "";

                // All rows are added first, so the second loop can fill cells by the same index.
                for (int dut_ref_cmd = 0; dut_ref_cmd < dut_ctrl_cmdr.NUM_LORA_DUT_REF_CMD; dut_ref_cmd++)
                {
                    ref_cmd_n = dut_ctrl_cmdr.lora_dut_ref_cmd[dut_ref_cmd];
                    if (ref_cmd_n.Equals("dummy")) break;

                    Object[] row = { ref_cmd_n, "", "" };
                    DGRID_DUT_CMD.Rows.Add(row);
                }

                for (int dut_ref_cmd = 0; dut_ref_cmd < dut_ctrl_cmdr.NUM_LORA_DUT_REF_CMD; dut_ref_cmd++)
                {
                    ref_cmd_n = dut_ctrl_cmdr.lora_dut_ref_cmd[dut_ref_cmd];
                    if (ref_cmd_n.Equals("dummy")) break;

                    try
                    {
                        // A missing key yields "NONE" and the row keeps empty command and comment
                        // cells.
                        str_tmp = myini.IniReadValue("CMDS", ref_cmd_n, "NONE");
                    }
                    catch (Exception)
                    {
                        str_tmp = "NONE";
                    }

                    if (!str_tmp.Equals("NONE"))
                    {
                        try
                        {

                            // Splitting on the characters of "//" cuts at every '/'. "AT+A;AT+B;
                            // \t//note" gives ["AT+A;AT+B;  \t", "", "note"], and the last piece
                            // becomes the comment in column 2.
                            string[] cmds = str_tmp.Split("//".ToCharArray());
                            if (cmds.Length >= 1)
                            {
                                string all_cmd_par = "";
                                if (cmds.Length == 1)
                                {//comment가 없는 경우
                                    DGRID_DUT_CMD.Rows[dut_ref_cmd].Cells[2].Value = "";
                                }
                                else
                                {
                                    DGRID_DUT_CMD.Rows[dut_ref_cmd].Cells[2].Value = cmds[cmds.Length - 1];
                                }
                                // Only pieces followed by ';' are kept, so trailing text is
                                // dropped: "AT+A;AT+B;  \t" gives "AT+A;AT+B;", and the template
                                // value "NONE;" shows as "NONE;".
                                string[] tmp = cmds[0].Split(";".ToCharArray());

                                for (int i = 0; i < tmp.Length - 1; i++)
                                {
                                    all_cmd_par = all_cmd_par + tmp[i] + ";";
                                }

                                DGRID_DUT_CMD.Rows[dut_ref_cmd].Cells[1].Value = all_cmd_par;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Reached when reading the file or filling the grid throws outside the inner
                // catches.
                MessageBox.Show("Not a matched file" + "\n" + "If you have no command file, create it using [Template]");
                rwc.gDutCmdLoaded = 0;
                return -1;
            }

            if (DGRID_DUT_CMD.RowCount > 0)
            {
                rwc.gDutCmdLoaded = 1; return 0;
            }
            else
            {
                rwc.gDutCmdLoaded = 0;
                return -1;

            }
        }

        private void loadUserCmdsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ignored while a test is active.
            if (rwc.gAtest_flag != 0) return;
            close_my_popup();
            open_user_cmd_file();
        }

        private void showCmdsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag != 0) return;

            close_my_popup();
            show_panel(PN_DUT_CMD);
        }

        /// <summary>
        /// Sets the shared popup flag and hides the embedded response box and its button. A
        /// separate Form_dut_ctrl sharing SharedData is opened, and the layout is resized
        /// afterwards.
        /// </summary>
        private void popup_dut_mon_shell()
        {
            SharedData.DUTShellPop_Flag = 1;
            RTB_RSP_FROM_DUT.Visible = false;
            BT_POPUP_SHELL.Visible = false;
            dut_mon_form = new Form_dut_ctrl(SharedData);
            dut_mon_form.Show();

            resize_spy_dut_ctrl();
        }

        private void dUTMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            popup_dut_mon_shell();

        }

        /// <summary>
        /// Checking the box starts the remote-view timer with NUM_RMON_INTVAL as its interval in
        /// milliseconds. A separate window is opened only when the new-window option is set.
        /// Unchecking stops the timer and restores the button caption.
        /// </summary>
        private void CK_RMON_EN_CheckedChanged(object sender, EventArgs e)
        {
            if (CK_RMON_EN.Checked == true)
            {
                if (CK_REMOTE_NEW_WIN.Checked)
                {
                    rmonForm = new Form_rmon(SharedData);
                    rmonForm.Show();
                }

                SharedData.CK_SHOW_RMON.Checked = true;
                timer_rmon.Interval = (int)NUM_RMON_INTVAL.Value;
                timer_rmon.Enabled = true;
                timer_rmon.Start();
                BT_REMOTE_VIEW.Text = "Stop Remote View";
            }
            else
            {
                SharedData.CK_SHOW_RMON.Checked = false;
                timer_rmon.Stop();
                timer_rmon.Enabled = false;
                BT_REMOTE_VIEW.Text = "Start Remote View";
            }
        }

        private void BT_REMOTE_VIEW_Click(object sender, EventArgs e)
        {
            if (rwc.gRWC5020_IsConnected != 0)
            {
                CK_RMON_EN.Checked = !CK_RMON_EN.Checked;
            }
            else
            {
                system_setup_dorribex5020_stat_uncon();
                MessageBox.Show("Connect RWC502x Please");
            }
        }

        private void CK_SHOW_RMT_SCR_IN_LOGGING_CheckedChanged(object sender, EventArgs e)
        {  
            Form_rmon my_rmon = null;

            if (CK_SHOW_RMT_SCR_IN_LOGGING.Checked)
            {
                my_rmon = new Form_rmon(SharedData);
                my_rmon.Show();
                SharedData.CK_SHOW_RMON.Checked = true;
                // The monitor timer period comes straight from the numeric box, so a value of 0
                // would throw when assigned to Interval.
                timer_rmon.Interval = (int)NUM_RMON_INTVAL.Value;
                timer_rmon.Enabled = true;
                timer_rmon.Start();
            }
            else
            {   
                SharedData.CK_SHOW_RMON.Checked = false;
                timer_rmon.Stop();
                timer_rmon.Enabled = false;
            }
        }

        /// <summary>
        /// Deletes any existing template, then writes CONFIG defaults and one CMDS key per
        /// reference command up to "dummy". Only the first key gets the hint comment; the others
        /// get "NONE;". The file is then opened in Notepad, and failures are ignored throughout.
        /// </summary>
        private void makeTempleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string FName = dut_ctrl_cmdr.DUT_CTRL_TEMP_FANME;
            del_myfile_by_fname(dut_ctrl_cmdr.DUT_CTRL_TEMP_FANME);

            try
            {
                ini myini;

                myini = new ini();

                myini.INIFile(FName);

                myini.IniWriteValue("CONFIG", "VENDOR", "NONAME");
                myini.IniWriteValue("CONFIG", "NUM_CMDS", dut_ctrl_cmdr.NUM_LORA_DUT_REF_CMD);
                myini.IniWriteValue("CONFIG", "BAUDRATE", "115200");
                myini.IniWriteValue("CONFIG", "EOL", "rn");
                myini.IniWriteValue("CONFIG", "EOL", "rn");
                myini.IniWriteValue("CONFIG", "SEQ_CMD_INTV", 1.5);

                string ref_cmd_n = "";
                for (int dut_ref_cmd = 0; dut_ref_cmd < dut_ctrl_cmdr.NUM_LORA_DUT_REF_CMD; dut_ref_cmd++)
                {
                    ref_cmd_n = dut_ctrl_cmdr.lora_dut_ref_cmd[dut_ref_cmd];
                    if (ref_cmd_n.Equals("dummy")) break;

                    try
                    {
                        if (dut_ref_cmd == (0))
                        {
                            myini.IniWriteValue("CMDS", ref_cmd_n, "NONE;" + "  \t" + "//insert your command and parameter");
                        }
                        else
                        {
                            myini.IniWriteValue("CMDS", ref_cmd_n, "NONE;");
                        }
                    }
                    catch (Exception)
                    {

                    }

                }
            }
            catch (Exception)
            {
            }

            try
            {
                System.Diagnostics.Process.Start(@"C:\Windows\system32\" + "notepad.exe", FName);
            }
            catch (Exception)
            {

            }
        }

        private void configIPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The IP config panel opens only from the PERF main menu with the NRT submenu
            // selected; otherwise the click does nothing.
            if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub == rwc.SUB_PERF_NRT)
            {

                show_panel(PN_GW_IP_CFG);
            }
        }

        private void BT_RESCAN_REMOTE_RS232_Click(object sender, EventArgs e)

        {
            // The remote RS232 buttons use Serial_listener and the remote combo boxes; the DUT
            // port uses serialPort_dut elsewhere in this file.
            init_rs232_port_list(rwc.RS232_REMOTE, Serial_listener, BT_CON_REMOTE_RS232,
                                CB_REMOTE_RS232_COMP, CB_REMOTE_RS232_BAUD);
        }

        private void BT_CON_REMOTE_RS232_Click(object sender, EventArgs e)
        {
            open_rs232(rwc.RS232_REMOTE, Serial_listener, BT_CON_REMOTE_RS232,
                                CB_REMOTE_RS232_COMP, CB_REMOTE_RS232_BAUD);
        }

        /// <summary>
        /// CONNECT from the remote PC: the IP in the line's second word goes into the four IP
        /// boxes, the tester is connected and the remote PC is told the IP, or told the IP is
        /// incorrect.
        /// </summary>
        private void setup_ip_from_rcmd(string cmd)
        {
            int num;
            string value = null;
            string[] array = null;

            value = get_param_from_rcmd(cmd, 1);
            // Fewer than four parts makes array[3] throw IndexOutOfRangeException, which is caught
            // and marks the command invalid.
            array = value.Split(Module1.myStr2CharArr("."));
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            int num5 = 0;
            num = 0;
            try
            {
                num2 = int.Parse(array[0]);
            }
            catch (Exception)
            {
                num = 1;
            }
            try
            {
                num3 = int.Parse(array[1]);
            }
            catch (Exception)
            {
                num = 1;
            }
            try
            {
                num4 = int.Parse(array[2]);
            }
            catch (Exception)
            {
                num = 1;
            }
            try
            {
                num5 = int.Parse(array[3]);
            }
            catch (Exception)
            {
                num = 1;
            }
            if (num == 0)
            {
                decimal num6;
                if (num2 < 0 | num2 > 255)
                {
                    num = 1;
                }
                else
                {
                    num6 = (decimal)num2;
                    NUM_IPA_1.Value = num6;
                }
                if (num3 < 0 | num3 > 255)
                {
                    num = 1;
                }
                else
                {
                    num6 = (decimal)num3;
                    NUM_IPA_2.Value = num6;
                }
                if (num4 < 0 | num4 > 255)
                {
                    num = 1;
                }
                else
                {
                    num6 = (decimal)num4;
                    NUM_IPA_3.Value = num6;
                }
                if (num5 < 0 | num5 > 255)
                {
                    num = 1;
                }
                else
                {
                    num6 = (decimal)num5;
                    NUM_IPA_4.Value = num6;
                }
                if (num == 0)
                {
                    system_con_rwc_idn();
                    Serial_listener.WriteLine("DORRIBEX502x is connected(IP=" + value + ")");
                }
                else
                {
                    Serial_listener.WriteLine(value + " is incorrect");
                }
            }
            else
            {
                Serial_listener.WriteLine(value + " is incorrect");
            }
        }

        /// <summary>
        /// Reads what the remote PC wrote. Mono never raises DataReceived, so
        /// timer_logging_dut_rsp_Tick calls this when bytes wait on Serial_listener.
        /// </summary>
        private void Serial_listener_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            string[] array;
            string text = null;
            array = null;
            if (Serial_listener.IsOpen)
            {
                text = Serial_listener.ReadExisting();

                // Only a chunk holding "\n" starts a command run. A chunk without one is read and
                // discarded, not held for the next event. Each qualifying chunk starts its own
                // thread.
                if (text.Contains("\n"))
                {
                    array = text.Split(Module1.myStr2CharArr("\n"));
                    if (array.Length >= 1)
                    {
                        // Only the first line of the chunk is shown. Split always yields at least
                        // one element.
                        array[0] = array[0].Replace("\r", "");
                        array[0] = array[0].Replace("\n", "");
                        LB_PC_REMOTE_CMD.Text = array[0] + "\n";
                    }
                    rmt_proc_thr = new Thread(parse_cmd_and_run);
                    rmt_proc_thr.Start();
                }
            }
        }

        /// <summary>
        /// Body of rmt_proc_thr: carries out the line shown in LB_PC_REMOTE_CMD. Its first word must
        /// be a command of rwc.RWC5020_RMT_CMD_FOR_PC. CONNECT and NEW_DUT run on the UI thread
        /// through setup_ip_from_rcmd and create_new_dut, which answer the remote PC themselves;
        /// every other listed command goes to the tester and its reply is written back (without a
        /// connected tester, the not-connected message). Any other line is answered
        /// "<line> is incorrect".
        /// </summary>
        private void parse_cmd_and_run()
        {
            string line = GetText(LB_PC_REMOTE_CMD).Replace("\n", "");
            string cmd = get_param_from_rcmd(line, 0);
            try
            {
                for (int i = 0; !rwc.RWC5020_RMT_CMD_FOR_PC[i, 0].Equals("dummy"); i++)
                {
                    if (!cmd.Equals(rwc.RWC5020_RMT_CMD_FOR_PC[i, 0]))
                    {
                        continue;
                    }
                    if (cmd.Equals("CONNECT"))
                    {
                        this.Invoke(new Action(() => setup_ip_from_rcmd(line)));
                    }
                    else if (cmd.Equals("NEW_DUT"))
                    {
                        this.Invoke(new Action(() => {
                            TB_NEW_DUT_NAME.Text = get_param_from_rcmd(line, 1);
                            create_new_dut(rwc.DUT_CTRL_METHOD_BY_REMOTE_PC);
                        }));
                    }
                    else
                    {
                        Serial_listener.WriteLine((rwc.gRWC5020_IsConnected == 1) ? rmt.query_remote_cmd(line) : rwc.MSG_RWC502x_NOT_CONNECTED);
                    }
                    return;
                }
                Serial_listener.WriteLine(line + " is incorrect");
            }
            catch (Exception)
            {
                // The port closed or the window went away while the line was being carried out.
            }
        }


        private void PN_CLOSE_REMOTE_PORT_CFG_MouseClick(object sender, MouseEventArgs e)
        {
            hide_panel(PN_REMOTE_PORT_CFG);
        }

        private void BT_CLOSE_REMOTE_CTRL_PORT_WIN_Click(object sender, EventArgs e)
        {
            hide_panel(PN_REMOTE_PORT_CFG);
        }

        private void configRemotePortToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PN_REMOTE_PORT_CFG.Visible = true;
        }

        private void showCmdListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Point loc;
            Size s;
            Size s1 = Size;
            s = Size;
            // The panel is centred on the form by offsetting half of an assumed 450x600 panel from
            // the form's midpoint. Both s and s1 hold the form size.
            loc = new Point(s.Width / 2 - 225, s1.Height / 2 - 300);

            PN_PC_REMOTE_CMD_LIST.Location = loc;
            PN_PC_REMOTE_CMD_LIST.Visible = true;
        }

        private void PN_CLOSE_RMT_CMD_LIST_MouseClick(object sender, MouseEventArgs e)
        {
            PN_PC_REMOTE_CMD_LIST.Visible = false;
        }
    }
}
