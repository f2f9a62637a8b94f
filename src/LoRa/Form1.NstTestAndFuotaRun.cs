/*
 * Runs the form's NST and FUOTA test sessions, keeps per-region ping and beacon frequencies in
 * step with the UI, lets the utility popup panels be dragged, and marks the run buttons when NST
 * parameters change. A RUN or START click checks the project, the connection and the band licence,
 * sets Module1.gAtest_flag to 1 and only then starts a worker thread. A STOP click does nothing
 * but clear that flag and put the button into a waiting state. The worker polls the flag, sends
 * the matching stop command and runs the shared cleanup. All shared state is in static Module1
 * fields such as gAtest_flag, gProgRunningFlag, gRunStat and gTotalElpsTime. Dragging works only
 * if MouseDown has stored the grab point in Module1.myPanelMouseDownLocation before MouseMove
 * calls move_pop_win.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;                      // namespace for serial com ports
using System.Threading;
using System.Diagnostics;                  // for EventLog class 
using System.Drawing.Imaging;
using System.Timers;
using System.Drawing.Printing;


namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Copies NUM_CFG_PING_FREQ into the ping-frequency global of the region named in
        /// LB_CFG_REGION. The region is matched by substring and each test runs on its own, so
        /// every code found in the text gets the same value. For example, a text holding "EU_8"
        /// updates only gPingFreq_EU8.
        /// </summary>
        private void save_region_Ping_freq()
        {
            // Region edits are blocked while gForbid_region_idx is 1, so nothing is stored.
            if (Module1.gForbid_region_idx == 1)
            {
                return;
            }

            // gChaing_ping_freq works as a re-entry guard. Any nested call made while it is 1
            // returns at once, and it is cleared again at the end of the method.
            if (Module1.gChaing_ping_freq == 1)
            {
                return;
            }

            // The guard is set before ext_min_max_class_b_freq runs, so a value change raised
            // during that call cannot recurse into this method.
            Module1.gChaing_ping_freq = 1;

            ext_min_max_class_b_freq();

            if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                Module1.gPingFreq_EU8 = (double)NUM_CFG_PING_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                Module1.gPingFreq_EU4 = (double)NUM_CFG_PING_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("US"))
            {
                Module1.gPingFreq_US = (double)NUM_CFG_PING_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("AU"))
            {
                Module1.gPingFreq_AU = (double)NUM_CFG_PING_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("CN"))
            {
                Module1.gPingFreq_CN = (double)NUM_CFG_PING_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("KR"))
            {
                Module1.gPingFreq_KR = (double)NUM_CFG_PING_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("AS"))
            {
                Module1.gPingFreq_AS = (double)NUM_CFG_PING_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("IN"))
            {
                Module1.gPingFreq_IN = (double)NUM_CFG_PING_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("RU"))
            {
                Module1.gPingFreq_RU = (double)NUM_CFG_PING_FREQ.Value;
            }
            if (LB_CFG_REGION.Text.Contains("KZ"))
            {
                Module1.gPingFreq_KZ = (double)NUM_CFG_PING_FREQ.Value;
            }
            Module1.gChaing_ping_freq = 0;

        }

        /// <summary>
        /// Restores the default beacon and ping frequency of every region, works out CN from the
        /// LoRa version, the operation mode and the channel plan, and then refreshes the frequency
        /// limits and the RX2 display. The two calls at the end run only after every global has
        /// been written.
        /// </summary>
        private void reset_region_ping_bc_freq()
        {

            Module1.gBconFreq_EU8 = 869.525;
            Module1.gPingFreq_EU8 = 869.525;

            Module1.gBconFreq_EU4 = 434.665;
            Module1.gPingFreq_EU4 = 434.665;

            Module1.gBconFreq_US = 0.0;
            Module1.gPingFreq_US = 0.0;

            Module1.gBconFreq_AU = 0.0;
            Module1.gPingFreq_AU = 0.0;

            Module1.gBconFreq_CN = 0.0;
            Module1.gPingFreq_CN = 0.0;

            Module1.gBconFreq_KR = 923.1;
            Module1.gPingFreq_KR = 923.1;

            Module1.gBconFreq_IN = 866.55;
            Module1.gPingFreq_IN = 866.55;

            Module1.gBconFreq_RU = 869.1;
            // RU is the only region whose default beacon and ping frequencies differ.
            Module1.gPingFreq_RU = 868.9;

            Module1.gBconFreq_KZ = 866.7;
            Module1.gPingFreq_KZ = 866.7;

            // AS adds the value returned by get_rx2_beacon_freq_ofs_as to its base. The call is
            // made once for each field, so both fields match as long as that value does not change
            // between the calls.
            Module1.gBconFreq_AS = 923.4 + get_rx2_beacon_freq_ofs_as();
            Module1.gPingFreq_AS = 923.4 + get_rx2_beacon_freq_ofs_as();

            // CN gets a nonzero frequency only when the version text contains neither "1.0.2" nor
            // "1.0.3", the operation text contains "WAN", and the plan is 26M_A or 26M_B. The 20M
            // plans, an unmatched plan, or any other version or mode leave CN at 0.0.
            if ((LB_CFG_LORA_VER.Text.Contains("1.0.2") == false)
            && (LB_CFG_LORA_VER.Text.Contains("1.0.3") == false)
            && (LB_CFG_LORA_OP.Text.Contains("WAN")))
            {
                if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
                {
                    Module1.gPingFreq_CN = 0.0;
                    Module1.gBconFreq_CN = 0.0;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                {
                    Module1.gPingFreq_CN = 0.0;
                    Module1.gBconFreq_CN = 0.0;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
                {
                    Module1.gPingFreq_CN = 494.9;
                    Module1.gBconFreq_CN = 494.9;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                {
                    Module1.gPingFreq_CN = 504.9;
                    Module1.gBconFreq_CN = 504.9;
                }
            }
            else
            {
                Module1.gPingFreq_CN = 0.0;
                Module1.gBconFreq_CN = 0.0;
            }

            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();
        }

        /// <summary>
        /// Each edit of the beacon spin box is stored at once into the region's beacon global.
        /// </summary>
        private void NUM_PROT_BEACON_FREQ_ValueChanged(object sender, EventArgs e)
        {
            save_region_Bcon_freq();
        }

        /// <summary>
        /// Each edit of the ping spin box goes through save_region_Ping_freq, including its guards.
        /// </summary>
        private void NUM_CFG_PING_FREQ_ValueChanged(object sender, EventArgs e)
        {
            save_region_Ping_freq();
        }


        /// <summary>
        /// Mirrors this gain choice into CB_NST_INIT_RX_G, which raises that control's handler and
        /// writes the same index back. Setting an unchanged SelectedIndex raises no new event, so
        /// the exchange stops after one round.
        /// </summary>
        private void CB_RX_INIT_GAIN_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_NST_INIT_RX_G.SelectedIndex = CB_RX_INIT_GAIN.SelectedIndex;
            Module1.disp_init_g_text(LB_RWC5020x.Text, CB_RX_INIT_GAIN, LB_INPUT_POW_RANGE);
            set_cur_rx_gain_stat();
        }

        
        /// <summary>
        /// Hands the key event to Module1.check_only_hex so the frame-counter box accepts hex input
        /// only.
        /// </summary>
        private void TB_FCNT_VAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        /// <summary>
        /// Applies the same hex-only key filter to the second frame-counter box.
        /// </summary>
        private void TB_AFCNT_VAL_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        /// <summary>
        /// The two radio buttons choose which counter panel is shown. Acting only while Checked
        /// ignores the event that fires on the button being cleared.
        /// </summary>
        private void RBT_NFCNT_EN_CheckedChanged(object sender, EventArgs e)
        {
            if (RBT_NFCNT_EN.Checked == true)
            {
                PN_AFCNT.Visible = false;
                PN_UPDATE_FCNT.Visible = true;
            }
        }

        private void RBT_AFCNT_EN_CheckedChanged(object sender, EventArgs e)
        {
            if (RBT_AFCNT_EN.Checked == true)
            {
                PN_UPDATE_FCNT.Visible = false;
                PN_AFCNT.Visible = true;
            }
        }

        /// <summary>
        /// Repeats the CheckedChanged panel switch on a mouse click, so clicking a button that is
        /// already checked still shows its panel.
        /// </summary>
        private void RBT_NFCNT_EN_MouseClick(object sender, MouseEventArgs e)
        {
            if (RBT_NFCNT_EN.Checked == true)
            {
                PN_AFCNT.Visible = false;
                PN_UPDATE_FCNT.Visible = true;
            }
        }

        private void RBT_AFCNT_EN_MouseClick(object sender, MouseEventArgs e)
        {
            if (RBT_AFCNT_EN.Checked == true)
            {
                PN_UPDATE_FCNT.Visible = false;
                PN_AFCNT.Visible = true;
            }

        }


        /// <summary>
        /// Each menu item raises its utility popup above the other controls before making it
        /// visible.
        /// </summary>
        private void dUTControlToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            PN_UTIL_DUT_CTRL.BringToFront();
            PN_UTIL_DUT_CTRL.Visible = true;
        }

        private void rWC5020xControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PN_UTIL_RWC_CTRL.BringToFront();
            PN_UTIL_RWC_CTRL.Visible = true;
        }

        private void screenCaptureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PN_UTIL_SCR_CAPT.BringToFront();
            PN_UTIL_SCR_CAPT.Visible = true;

        }


        /// <summary>
        /// Closing a popup only hides it, so its controls keep their values for the next time it is
        /// shown.
        /// </summary>
        private void PN_CLOSE_DUT_CTRL_Click(object sender, EventArgs e)
        {
            PN_UTIL_DUT_CTRL.Visible = false;
        }

        private void PN_CLOSE_RWC_CTRL_Click(object sender, EventArgs e)
        {
            PN_UTIL_RWC_CTRL.Visible = false;
        }

        private void PN_CLOSE_SCR_CAPT_Click(object sender, EventArgs e)
        {
            PN_UTIL_SCR_CAPT.Visible = false;
        }

        /// <summary>
        /// Left-button MouseDown on a panel's title parts stores the grab point that the MouseMove
        /// handlers pass, through the shared field, to move_pop_win. Each MouseDown also raises the
        /// panel to the front.
        /// </summary>
        private void label545_MouseDown(object sender, MouseEventArgs e)
        {

            PN_UTIL_SCR_CAPT.BringToFront();

            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        /// <summary>
        /// Each move event blocks the UI thread for 10 ms, which limits how often the panel is
        /// repositioned. Only left-button moves drag it.
        /// </summary>
        private void label545_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_SCR_CAPT);
            }
        }

        private void panel89_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_SCR_CAPT.BringToFront();

            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void panel89_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_SCR_CAPT);
            }
        }


        private void label427_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_RWC_CTRL.BringToFront();
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }



        /// <summary>
        /// Unlike the other title handlers, this one also raises the panel on every move event, not
        /// only on MouseDown.
        /// </summary>
        private void label427_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            PN_UTIL_RWC_CTRL.BringToFront();

            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_RWC_CTRL);
            }
        }



        private void PN_UTIL_RWC_CTRL_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_RWC_CTRL.BringToFront();
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void PN_UTIL_RWC_CTRL_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_RWC_CTRL);
            }
        }

        private void label505_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_DUT_CTRL.BringToFront();
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void label505_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_DUT_CTRL);
            }
        }

        private void panel87_MouseDown(object sender, MouseEventArgs e)
        {
            PN_UTIL_DUT_CTRL.BringToFront();
            if (e.Button == MouseButtons.Left)
            {
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void panel87_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == MouseButtons.Left)
            {
                move_pop_win(e, PN_UTIL_DUT_CTRL);
            }
        }

        /// <summary>
        /// Returns the NST controls to the idle state: both run flags cleared, gRunStat set to
        /// No_run, and the button restored to the run image with the padded "RUN" caption.
        /// </summary>
        private void NstTxTestComplete()
        {

            string cresult = null;
            DateTime CurrentTime;

            CurrentTime = DateTime.Now;
            cresult = Module1.get_current_time_mystr(CurrentTime.ToString());
            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
            system_change_bt_img_to(BT_RUN_UTIL_NST,(int)imglist_button.run);
            Module1.gRunStat = _run_mode_t.No_run;

            BT_RUN_UTIL_NST.Text = "       RUN";
        }

        /// <summary>
        /// Worker-thread body started by BT_RUN_UTIL_NST_Click. The CB_NST_TRX text picks the
        /// transmit ("SG") or receive ("SA") test, and any other text goes straight to com_end.
        /// Both branches poll the instrument until gAtest_flag is cleared. The transmit branch also
        /// stops when the status reads IDLE.
        /// </summary>
        private void lora_nst_sga_test()
        {
            int n_avg;
            string str_cont_tx;

            string str_cur_tx_stat;
            string str_n_rx_avg;
            string cresult = null;

            int i_conv_ok;
            int n_rx_avg_old;
            UInt16 exec_timeout;

            n_avg = 0;
            n_rx_avg_old = 0;

            cresult = null;
            str_n_rx_avg = null;



            // The RUN click sets the flag before this thread starts. A STOP click that came first
            // has already cleared it, so the run goes straight to the common exit.
            if (Module1.gAtest_flag == 0)
            {
                goto com_end;
            }

            // Transmit test: clear the instrument's link messages, start the total-time timer,
            // issue the run command, then re-enable the button so the user can press STOP.
            if (CB_NST_TRX.Text.Contains("SG")) //  for Tx NST 
            {
                query_remote_cmd("EXEC:LINK:MSG_RESET", 3000);
                Module1.gRunStat = _run_mode_t.Tx_NST_run;

                begin_timer_total_test_time();
                query_remote_cmd("EXEC:NST:TX:RUN", 3000);
                BT_RUN_UTIL_NST.Enabled = true;

                // Each pass refreshes the gain status and checks the stop flag. It then reads link
                // messages every 100 ms until a reply is empty or contains "NA", and finally reads
                // the transmit status.
                while (true)
                {
                    get_rx_gain_stat();
                    if (Module1.gAtest_flag == 0)
                    {
                        query_remote_cmd("EXEC:NST:TX:STOP", 3000);
                        Module1.Sleep(1000);
                        break;
                    }

                    while (true)
                    {
                        if (Module1.gAtest_flag == 0)
                        {
                            query_remote_cmd("EXEC:NST:TX:STOP", 3000);
                            Module1.Sleep(1000);
                            // A stop seen while reading messages sends the stop command and jumps
                            // straight to the cleanup. The break above reaches the same cleanup by
                            // falling out of the branch.
                            goto com_end;
                        }

                        str_n_rx_avg = "";
                        str_n_rx_avg = query_remote_cmd("READ:NST:LINK_MSG?", 3000);
                        show_link_msg_while_test(str_n_rx_avg);

                        if (str_n_rx_avg.Length == 0)
                        {
                            break;
                        }
                        if (str_n_rx_avg.Contains("NA"))
                        {
                            break;
                        }
                        Module1.Sleep(100);

                    }

                    str_cur_tx_stat = query_remote_cmd("READ:NST:TX:STATUS?", 3000);
                    // An IDLE status means the transmit test has finished by itself, so the loop
                    // ends without sending a stop command.
                    if (str_cur_tx_stat.Contains("IDLE"))
                    {
                        break;
                    }
                    Module1.Sleep(500);
                }
            }// if (CB_NST_TRX.Text.Contains("SG")) //  for Tx NST 
            else if (CB_NST_TRX.Text.Contains("SA")) //  for RX NST 
            {
                // Receive test: n_rx_avg_old holds the last measurement count seen, and the power
                // and frequency labels are reread only when the count changes. For example,
                // replies "5", "5", "x", "6" lead to reads after the first and the last reply
                // only. An unparsable reply keeps the old count, and a count that stays 0 never
                // triggers a read.
                n_avg = 0;
                n_rx_avg_old = 0;
                exec_timeout = 3000;
                i_conv_ok = 0;

                query_remote_cmd("EXEC:LINK:MSG_RESET", exec_timeout);
                if (Module1.gAtest_flag == 0)
                {
                    query_remote_cmd("EXEC:NST:RX:STOP", exec_timeout);
                    Module1.Sleep(1000);
                    goto com_end;
                }

                Module1.gRunStat = _run_mode_t.Rx_NST_run;

                begin_timer_total_test_time();

                // The one-second pause after the run command gives the instrument time before
                // polling starts.
                query_remote_cmd("EXEC:NST:RX:RUN", 3000);
                Module1.Sleep(1000);

                BT_RUN_UTIL_NST.Enabled = true;
                while (true)
                {

                    get_rx_gain_stat();
                    if (Module1.gAtest_flag == 0)
                    {
                        query_remote_cmd("EXEC:NST:RX:STOP", 3000);
                        Module1.Sleep(1000);
                        break;
                    }

                    str_n_rx_avg = "";

                    // Link messages are read every 200 ms until a reply is empty or contains "NA".
                    // A stop seen inside this loop sends the receive stop command and goes
                    // straight to the cleanup.
                    while (true)
                    {

                        if (Module1.gAtest_flag == 0)
                        {
                            query_remote_cmd("EXEC:NST:RX:STOP", 3000);
                            Module1.Sleep(1000);
                            goto com_end;
                        }

                        cresult = "";
                        cresult = query_remote_cmd("READ:NST:LINK_MSG?", 3000);
                        show_link_msg_while_test(cresult);
                        if (cresult.Length == 0)
                        {
                            break;
                        }
                        if (cresult.Contains("NA"))
                        {
                            break;
                        }
                        Module1.Sleep(200);
                    }

                    str_cont_tx = query_remote_cmd("READ:NST:RX:POW_NUM?", exec_timeout);

                    i_conv_ok = 0;
                    // The first parse only tests whether the reply is a valid integer. i_conv_ok
                    // records the result, and on failure n_avg falls back to the previous count so
                    // nothing is refreshed.
                    try
                    {
                        i_conv_ok = 0;
                        Int32.Parse(str_cont_tx);
                        i_conv_ok = 1;
                    }
                    catch (Exception)
                    {
                        i_conv_ok = 0;
                        n_avg = n_rx_avg_old;
                    }

                    if (i_conv_ok == 1)
                    {
                        n_avg = Int32.Parse(str_cont_tx);
                    }
                    else
                    {
                        n_avg = n_rx_avg_old;
                    }

                    if (n_avg != n_rx_avg_old)
                    {
                        string p_min = query_remote_cmd("READ:NST:RX:POW_MIN?", exec_timeout);
                        string p_avg = query_remote_cmd("READ:NST:RX:POW_AVG?", exec_timeout);
                        string p_max = query_remote_cmd("READ:NST:RX:POW_MAX?", exec_timeout);
                        // BeginInvoke posts the label update to the UI thread without waiting. The
                        // three readings are captured in locals first, so the posted delegate does
                        // not depend on later loop passes.
                        this.BeginInvoke((MethodInvoker)delegate
                        {
                            LB_NST_RX_P_MIN.Text = p_min;
                            LB_NST_RX_P_AVG.Text = p_avg;
                            LB_NST_RX_P_MAX.Text = p_max;
                        });

                        // Measured-frequency readings are fetched only when the serial label names
                        // one of the two models tested here and the signal mode is exactly "CW".
                        if (LB_SERIAL.Text.Contains("RWC5020B") || LB_SERIAL.Text.Contains("RWC5020M"))
                        {
                            if (CB_MFG_SIG_MODE.Text.Equals("CW"))
                            {
                                string f_min = query_remote_cmd("READ:RF:MEASURED_FREQ_MIN?", exec_timeout);
                                string f_avg = query_remote_cmd("READ:RF:MEASURED_FREQ_AVG?", exec_timeout);
                                string f_max = query_remote_cmd("READ:RF:MEASURED_FREQ_MAX?", exec_timeout);
                                this.BeginInvoke((MethodInvoker)delegate
                                {
                                    LB_NST_RX_F_MIN.Text = f_min;
                                    LB_NST_RX_F_AVG.Text = f_avg;
                                    LB_NST_RX_F_MAX.Text = f_max;
                                });

                            }
                        }
                        n_rx_avg_old = n_avg;
                    }
                    Module1.Sleep(500);
                }// while (true)
            }// if (CB_NST_TRX.Text.Contains("SA")) //  for RX NST 

            // Every path of the worker ends here, including a CB_NST_TRX text that matches neither
            // branch. It clears the test and stop-monitor flags, re-enables the buttons disabled
            // for the run and stops the total-time timer.
            com_end:
                Module1.gAtest_flag = 0;
                Module1.gTimer_stop_mon_flag = 0;
                
                gui_enable_buttons_4_run_nst();
                stop_timer_total_test_time();
        }

        /// <summary>
        /// Toggles the NST run according to the button caption. RUN validates, starts the worker
        /// and shows STOP. STOP clears the flags and shows "Waiting", and the worker finishes the
        /// stop and restores the buttons at com_end.
        /// </summary>
        private void BT_RUN_UTIL_NST_Click(object sender, EventArgs e)
        {
            UInt16 exec_timeout;
            int q_res;

            string cresult;

            Button bt_lo;

            // While the display thread flag is set, the click only shows the wait popup and is
            // otherwise ignored.
            if ( Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            else
            {
                bt_lo = BT_RUN_UTIL_NST;
            }

            close_my_popup();

            exec_timeout = 3000;
            // Elapsed total time is reset and enabled before the connection check, so even a click
            // rejected later resets it.
            Module1.gTotalElpsTime = 0;
            Module1.gTotalTimeEn = 1;

            cresult = "";

            if (check_connection_valid_proj() == -1)
            {
                return;
            }

            // Contains is used because the caption is padded with leading spaces.
            if (bt_lo.Text.Contains("RUN"))
            {
                // ck_band_freq_lic returns 0 when the licence allows the band. A result of 1
                // reports the 400 MHz option as missing, and any other nonzero result reports the
                // 900 MHz option.
                q_res = ck_band_freq_lic();
                if (q_res != 0)
                {
                    string str_band="";
                    if (q_res == 1)
                    {
                        str_band = "400 MHz)";
                    }
                    else
                    {
                        str_band = "900 MHz)";
                    }

                    System.Windows.Forms.MessageBox.Show("No BAND Option license(" + str_band);
                    return;
                }

                popup_wait_win();
                // An empty reply to the identity query is treated as a lost connection: the status
                // is set to unconnected, the wait popup is removed and the run does not start.
                cresult = query_idn("*IDN?", exec_timeout);
                if (cresult.Length == 0)
                {
                    system_setup_rwc5020_stat_uncon();
                    remov_wait_win();
                    return;
                }

                Module1.gProgRunningFlag = 1;
                // The flag must be 1 before the thread starts, because the worker checks it first
                // and would otherwise exit at once.
                Module1.gAtest_flag = 1;
                gui_disable_buttons_4_run_nst();
                bt_lo.Text = "       STOP";
                system_change_bt_img_to(bt_lo, (int)imglist_button.stop);
                // The remote-lock command is sent to every instrument except the model named in
                // this check.
                if (LB_SERIAL.Text.Contains("RWC5020M") == false)
                {
                    query_remote_cmd(new string(Module1.lora_conf_remote_lock), exec_timeout);
                }

                sync_param_btw_pc_2_rwc5020();

                thr_auto_nst = new Thread(new ThreadStart(lora_nst_sga_test));
                thr_auto_nst.Start();
                timer_stop_mon.Start();

                remov_wait_win();
            }
            else if (bt_lo.Text.Contains("STOP"))
            {
                // Clearing gAtest_flag is the only stop signal the worker sees. The button stays
                // disabled until the worker's cleanup re-enables the buttons.
                Module1.gAtest_flag = 0;
                Module1.gProgRunningFlag = 0;
                bt_lo.Enabled = false;
                BT_RUN_UTIL_NST.Text = "   Waiting";

                Module1.gAtest_flag = 0;
                save_ini_nst();
                stop_timer_total_test_time();
                set_rx_gain_warn_win_invisible();
            }

            return;
        }


        /// <summary>
        /// Worker-thread body for the FUOTA test. It sets the run flag and state, syncs the PC
        /// parameters to the instrument and runs the blocking automatic procedure with a 3000
        /// timeout. It clears both run flags when that procedure returns.
        /// </summary>
        private void StartLoraFuotaAutoThread()
        {
            UInt16 exec_timeout = 3000;
            Module1.gAtest_flag = 1;
            Module1.gRunStat = _run_mode_t.FUOTA_test;

            sync_param_btw_pc_2_rwc5020();
            do_util_fuota_rwc_auto_win(exec_timeout);

            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
        }

        /// <summary>
        /// Same sequence as StartLoraFuotaAutoThread, but it runs the certification procedure.
        /// </summary>
        private void StartLoraFuotaCertAutoThread()
        {
            UInt16 exec_timeout = 3000;
            Module1.gAtest_flag = 1;
            Module1.gRunStat = _run_mode_t.FUOTA_test;

            sync_param_btw_pc_2_rwc5020();
            do_util_fuota_cert_auto_win(exec_timeout);

            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
        }


        /// <summary>
        /// Starts or stops the FUOTA certification run according to the button caption.
        /// </summary>
        private void BT_RUN_FUOTA_CERTI_TEST_Click(object sender, EventArgs e)
        {
            int q_res;

            Button bt_lo;

            if ( Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            else
            {
                bt_lo = BT_RUN_FUOTA_CERTI_TEST;

            }
            close_my_popup();

            Module1.gTotalElpsTime = 0;
            Module1.gTotalTimeEn = 1;

            // No project, a project or DUT named "NONE", or an empty DUT list makes the click
            // return without any message.
            if (PrjData.PrjName.Equals(".\\")
                    || PrjData.PrjName.Equals("NONE")
                    || PrjData.DutName.Equals("NONE")
                    || CB_DUT_LIST.Text.Length == 0
                    )
            {
                
                return;
            }

            if (check_connection_valid_proj() == -1)
            {
                return;
            }

            if (bt_lo.Text.Contains("START"))
            { 
                // Uses ck_band_lic rather than ck_band_freq_lic, with the same mapping: 1 means
                // 400 MHz, any other nonzero result means 900 MHz.
                q_res = ck_band_lic();
                if (q_res != 0)
                {
                    string str_band = "";

                    if (q_res == 1)
                    {
                        str_band = "400 MHz)";
                    }
                    else
                    {
                        str_band = "900 MHz)";
                    }

                    System.Windows.Forms.MessageBox.Show("No BAND Option license(" + str_band);
                    return;
                }

                // The connection is required only when gTestWoEquip is 0.
                if (Module1.gTestWoEquip == 0)
                {
                    if (Module1.gRWC5020_IsConnected == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("RWC502x is not Connected");
                        return;
                    }
                }

                // A label reading exactly ".bin" means no binary was chosen, which blocks the
                // start only when item 5.1 is selected.
                if ((Module1.CERTI_FUOTA_05_01_CK == true)
                    && ((LB_FUOTA_BIN_FNAME.Text.Equals(".bin")) 
                    )
                ) 
                {
                    System.Windows.Forms.MessageBox.Show("Item 5.1 is checked.\nBut NO bin file is selected\nNeed to select a binary to test item 5.1");
                    return;
                }

                Module1.gProgRunningFlag = 1;
                // The button shows STOP but is disabled as soon as the run starts. gAtest_flag is
                // set here and again by the worker thread.
                bt_lo.Text = "STOP";
                bt_lo.Enabled = false;
                system_change_bt_img_to(bt_lo, (int)imglist_button.stop);
                Module1.gRunStat = _run_mode_t.FUOTA_test;

                Module1.gAtest_flag = 1;
                thr_auto_fuota = new Thread(new ThreadStart(StartLoraFuotaCertAutoThread));
                thr_auto_fuota.Start();
                timer_stop_mon.Start();
            } 
            else if (bt_lo.Text.Contains("STOP")) 
            {
                // A stop only clears gAtest_flag and shows "Waiting...". The worker's procedure
                // has to notice the flag before the run ends.
                bt_lo.Enabled = false;
                Module1.gRunStat = _run_mode_t.FUOTA_test;
                system_change_bt_img_to(bt_lo, (int)imglist_button.run);
                bt_lo.Text = "Waiting...";

                Module1.gAtest_flag = 0;

                set_rx_gain_warn_win_invisible();
            }

            return;
        }
        // ============================================
        private void changed_nst_params()
        {
            Color tmpcol;

            Module1.gChangedNstParmas_Flag = 1;
            tmpcol = Color.PaleGreen;
            BT_RUN_UTIL_MFG.BackColor = tmpcol;
            tmpcol = Color.PaleGreen;
            BT_RUN_UTIL_NST.BackColor = tmpcol;
        }

        /// <summary>
        /// Shows the FUOTA application period as 128 × Module1.pow(2, value) seconds. If pow raises
        /// 2 to the given power, a value of 3 gives 1024 and the label reads "1024 Sec (+/-30)".
        /// </summary>
        private void NUM_FUOTA_APP_PERIOD_ValueChanged(object sender, EventArgs e)
        {
            double powres;
            double tot_t;

            decimal dec_x;

            dec_x = NUM_FUOTA_APP_PERIOD.Value;
            powres = (128.0 * Module1.pow(2.0, ((double)dec_x)));
            tot_t = powres;
            LB_FUOTA_APP_PERIOD.Text = tot_t.ToString() + " Sec (+/-30)";

        }


        /// <summary>
        /// Copies the NST gain choice into the two other gain combos, updates the gain text and
        /// gain status, and marks the parameters changed.
        /// </summary>
        private void CB_NST_INIT_RX_G_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_RX_INIT_GAIN.SelectedIndex = CB_NST_INIT_RX_G.SelectedIndex;
            CB_NRT_INIT_RX_G.SelectedIndex = CB_NST_INIT_RX_G.SelectedIndex;
            Module1.disp_init_g_text(LB_RWC5020x.Text, CB_NST_INIT_RX_G, LB_NST_RX_GAIN);
            changed_nst_params();
            set_cur_rx_gain_stat();
        }

        private void CB_MFG_SF_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An SF of "ANY" forces the first bandwidth entry and locks the combo. Any other SF
            // unlocks it. Both cases mark the parameters changed.
            if (CB_MFG_SF.Text.Contains("ANY"))
            {
                CB_MFG_BW.SelectedIndex = 0;
                CB_MFG_BW.Enabled = false;
                changed_nst_params();
            }
            else
            {
                CB_MFG_BW.Enabled = true;
                changed_nst_params();
            }
        }

        /// <summary>
        /// The payload box allows two characters per size unit. For example, a size of 12 gives
        /// MaxLength 24. The box is then zero-filled, and the position label is updated.
        /// </summary>
        private void NUM_MFG_PL_SIZE_ValueChanged(object sender, EventArgs e)
        {
            int n_mul;
            decimal adder;
            decimal che_res;

            n_mul = 2;
            adder = (decimal)n_mul;
            che_res = NUM_MFG_PL_SIZE.Value * adder;
            TB_MFG_PAYLOAD.MaxLength = (int)che_res;

            Module1.add_zero_in_TB(TB_MFG_PAYLOAD);
            Module1.disp_pos_ato_TEXT(TB_MFG_PAYLOAD, LB_MFG_PL_POS);
            changed_nst_params();
        }

        private void NUM_MFG_TX_POW_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_FREQ_ValueChanged(object sender, EventArgs e)
        {
            // Each frequency change runs the band licence check again before marking the
            // parameters changed.
            ck_band_freq_lic();
            changed_nst_params();
        }

        private void NUM_MFG_PATHLOSS_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CB_MFG_NETWORT_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CB_NST_TX_POL_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }


        private void CB_NST_RX_POL_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }



        // ------------------------------------------------------------

        private void CB_MFG_BW_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CB_NST_CR_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_TIME_OUT_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_NST_SA_FCNT_AVG_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_NST_FSK_FM_DEV_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_NST_FSK_DATARATE_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        /// <summary>
        /// The sync-word box allows two characters per unit of size. For example, a size of 4 gives
        /// 8 characters, and the box is then zero-filled.
        /// </summary>
        private void NUM_NST_FSK_SWORD_SIZE_ValueChanged(object sender, EventArgs e)
        {
            decimal dec_x;
            decimal sword_size;

            dec_x = NUM_NST_FSK_SWORD_SIZE.Value;

            sword_size = (int)dec_x * 2;
            TB_NST_FSK_SWORD.MaxLength = (int)sword_size;
            Module1.add_zero_in_TB(TB_NST_FSK_SWORD);

            changed_nst_params();
        }

        private void TB_NST_FSK_SWORD_TextChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_PRE_SIZE_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_TX_INTV_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_PACKETS_NUM_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_PER_CRI_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_POW_UCRI_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_POW_DCRI_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void NUM_MFG_TO_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }

        private void CK_NST_RX_AGC_CheckedChanged(object sender, EventArgs e)
        {
            changed_nst_params();
        }



        /// <summary>
        /// Toggling the option rebuilds the form title text.
        /// </summary>
        private void CK_SHOW_LOCAL_IP_ON_APP_CheckedChanged(object sender, EventArgs e)
        {
            set_form_title_text();
        }

        /// <summary>
        /// Starts or stops the FUOTA instrument run. The checks are the same as for the
        /// certification button, except that a selected binary is always required.
        /// </summary>
        private void BT_RUN_FUOTA_RWC_TEST_Click(object sender, EventArgs e)
        {
            int q_res;

            Button bt_lo;

            if ( Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            else
            {
               bt_lo = BT_RUN_FUOTA_RWC_TEST;

            }
            close_my_popup();

            Module1.gTotalElpsTime = 0;
            Module1.gTotalTimeEn = 1;

            if (PrjData.PrjName.Equals(".\\")
                    || PrjData.PrjName.Equals("NONE")
                    || PrjData.DutName.Equals("NONE")
                    || CB_DUT_LIST.Text.Length == 0
                    ) 
            {
                return;
            }

            if (check_connection_valid_proj() == -1)
            {
                return;
            }

            // START path: licence, connection and binary checks come first. The button is then
            // disabled, the flags are set and StartLoraFuotaAutoThread is started on
            // thr_auto_fuota.
            if (bt_lo.Text.Contains("START"))
            {

                q_res = ck_band_lic();
                if (q_res != 0)
                {
                    string str_band = "";

                    if (q_res == 1)
                    {
                        str_band = "400 MHz)";
                    }
                    else
                    {
                        str_band = "900 MHz)";
                    }
                    
                    MessageBox.Show("No BAND Option license(" + str_band);
                    return;
                }

                if (Module1.gTestWoEquip == 0)
                { 
                    if (Module1.gRWC5020_IsConnected == 0)
                    {
                        MessageBox.Show("RWC502x is not Connected");
                        return;
                    }
                }

                if (LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
                {
                    MessageBox.Show("NO bin file is selected\nNeed to select a binary to test item");
                    return;
                }

                Module1.gProgRunningFlag = 1;
                bt_lo.Enabled = false;
                bt_lo.Text = "STOP";
                system_change_bt_img_to(bt_lo, (int)imglist_button.stop);
                Module1.gRunStat = _run_mode_t.FUOTA_test;

                Module1.gAtest_flag = 1;
                thr_auto_fuota = new Thread(new ThreadStart(StartLoraFuotaAutoThread));
                thr_auto_fuota.Start();
                timer_stop_mon.Start();
            } 
            else if (bt_lo.Text.Contains("STOP"))
            {
                // STOP here clears gAtest_flag and resets the image but leaves the button enabled
                // state unchanged.
                Module1.gRunStat = _run_mode_t.FUOTA_test;
                bt_lo.Text = "Waiting...";

                Module1.gAtest_flag = 0;

                set_rx_gain_warn_win_invisible();

                system_change_bt_img_to(bt_lo, (int)imglist_button.run);
            }

            return;
        }

        
        /// <summary>
        /// Keeps XLEFT at least 10 above XRIGHT. For example, with XRIGHT 50, a left value of 55 is
        /// raised to 60. That assignment raises this handler again, which finds 60 not below 60 and
        /// stops.
        /// </summary>
        private void NUM_GRH_XLEFT_ValueChanged(object sender, EventArgs e)
        {
            int n_free;
            n_free = 10;

            decimal RIf;
            decimal setV;

            decimal adder_val;

            adder_val = (decimal)n_free;
            RIf = NUM_GRH_XRIGHT.Value + adder_val;

            if( NUM_GRH_XLEFT.Value < RIf)
            { 
                adder_val = (decimal)n_free;
                setV = NUM_GRH_XRIGHT.Value + adder_val;
                NUM_GRH_XLEFT.Value = setV;
            }

            // The PER graph is redrawn only while no test is running.
            if ( Module1.gAtest_flag == 0)
            { 
                PN_DRAW_PER.Invalidate();
            }
        }

        /// <summary>
        /// Keeps XRIGHT at least 10 below XLEFT. For example, with XLEFT 60, a right value of 55 is
        /// lowered to 50, and the event raised again then finds nothing to correct.
        /// </summary>
        private void NUM_GRH_XRIGHT_ValueChanged(object sender, EventArgs e)
        {
            int n_free;
            n_free = 10;

            decimal LfIf, setV;
            decimal subs_val;

            subs_val = (decimal)n_free;
            LfIf = NUM_GRH_XLEFT.Value  - subs_val;

            if (NUM_GRH_XRIGHT.Value > LfIf)
            { 
                subs_val = (decimal)n_free;
                setV = NUM_GRH_XLEFT.Value - subs_val;
                NUM_GRH_XRIGHT.Value = setV;
            }

            if ( Module1.gAtest_flag == 0)
            {
                PN_DRAW_PER.Invalidate();
            }
        }


        /// <summary>
        /// Updates the graph data-rate settings, then redraws the PER panel if no test is running.
        /// </summary>
        private void CK_GRH_DR_CheckedChanged(object sender, EventArgs e)
        {
            set_ck_per_graph();
            if ( Module1.gAtest_flag == 0)
            {
                PN_DRAW_PER.Invalidate();
            }
        }
    }
}
