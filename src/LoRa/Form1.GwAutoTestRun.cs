/*
 * Runs the gateway automatic test page of the main form. The RUN/STOP click handler checks the
 * project, the connection, the band licence and the selected items, sets the shared Module1 run
 * flags, and starts a worker thread. The CW interference routine sets up the remote instrument
 * with query_remote_cmd, starts a background Ethernet listener thread and sweeps up to four
 * enabled frequencies. Module1.gAtest_flag is the shared run flag: RUN sets it to 1, and STOP or
 * set_gwt_nrt_bt_en clears it. The sweep loop and the result-label click handlers read it, so
 * saved results are reloaded only while no test is running.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using System.Windows.Forms;

using System.Threading;

using System.Net.Sockets;
using Newtonsoft.Json.Linq;

using Microsoft.Office.Interop.Word;


using System.Timers;
using System.IO.Ports;

namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs the CW interference test. It first starts the item timer, clears the logs, records
        /// the start time and writes the condition header into text box code 1103. It then
        /// configures the instrument, starts the listener and runs one sub-test per enabled
        /// frequency. Every command passes `to` as its timeout, cast to ushort.
        /// </summary>
        private unsafe void do_perf_gwt_nrt_cw_inf_test(short to)
        {
            int i;
            string pstr = null;

            begin_timer_Curr_item_test_time();
            RTB_GW_TESTING_LOG.Clear();
            set_gwt_nrt_test_start_time(gGW_TEST_TYPE_CW_INF);
            RTB_GW_AUTO_INFO.Clear();
            get_gwt_nrt_testing_header(1103, gGW_TEST_TYPE_CW_INF);

            // Re-enables the run/stop button, which the RUN branch of the click handler disabled,
            // so STOP becomes available while the sweep runs.
            BT_RUN_GW_AUTO_TEST.Enabled = true;
            // Stores the requested packet count in a shared global, where other code can read it
            // during the test.
            Module1.gGwCwTestingPkt = (int)NUM_CW_INF_NUM_PKT.Value;
            query_remote_cmd("CONF:RWC2020:OP_MODE SINGLE_TONE", (ushort)to);
            query_remote_cmd("CONF:NST:TX:PAYLOAD_SIZE " + NUM_CW_INF_PL_SIZE.Value, (ushort)to);

            // Builds an all-zero hex payload with two characters per byte. For example, a payload
            // size of 3 gives "000000", which is sent as "0x000000". A size of 0 sends just "0x".
            pstr = "";
            for (int n = 0; n < (int)NUM_CW_INF_PL_SIZE.Value * 2; n++)
            {
                pstr = pstr + "0";
            }

            query_remote_cmd("CONF:NST:TX:PAYLOAD 0x" + pstr, (ushort)to);
            query_remote_cmd("CONF:NST:TX:REPEAT_NUM " + NUM_CW_INF_NUM_PKT.Value, (ushort)to);
            query_remote_cmd("CONF:RWC2020:PATH_LOSS " + NUM_CW_INF_UNWANT_PLOSS.Value, (ushort)to);

            // The command text comes from a char array held in Module1, followed by a space and
            // the transmit interval value.
            query_remote_cmd(new string(Module1.lora_conf_nst_tx_t_intv) + " " + NUM_GW_TX_INTV.Value, (ushort)to);

            query_remote_cmd("CONF:RWC2020:CH_POW 0 0", (ushort)to);

            invalidate_gw_auto_graph();
            PN_CW_INF_RESULT.Invalidate();

            // Starts the background Ethernet listener before the frequency sweep, so it is already
            // running during every sub-test.
            listen_eth_thread_start();

            // Walks the four frequency slots. The loop stops early once gAtest_flag is cleared by
            // the STOP branch, and skips any slot whose enable flag is 0. The frequency is
            // formatted with three decimals, and the culture separator gSepChar is replaced with
            // ".", so 868.1 is always sent as "868.100".
            for (i = 0; i < 4; i++)
            {
                if (Module1.gAtest_flag == 0) break;
                if (get_gwt_test_enable_flag_ato_freq(i) == 0) continue;
                query_remote_cmd("CONF:RF:FREQ " + NumGwtNrtFreqVal[i].Value.ToString("F3").Replace(gSepChar, "."), (ushort)to);
                do_perf_gw_cw_inf_sf_sub_test(i, (float)NumGwtNrtFreqVal[i].Value, to);
            }

            // Waits one second, then saves the DUT ini file and stops the item timer. This runs
            // even when the loop ended early because of STOP.
            Module1.Sleep(1000);
            save_ini_dut(PrjData.DutIniName);
            stop_timer_Curr_item_test_time();

        }

        /// <summary>
        /// The listener thread is marked background, so it does not keep the process alive at exit.
        /// The button state is set before Start, so gStopListenProc is already 0 when the thread
        /// begins.
        /// </summary>
        private void listen_eth_thread_start()
        {

            thr_ethernet = new Thread(listen_gw_eth);
            thr_ethernet.IsBackground = true;

            set_listen_eth_btn_working();
            thr_ethernet.Start();
        }

        /// <summary>
        /// Sets gStopListenProc to 1 so the listener can stop. The White colour also acts as state:
        /// the RUN handler treats a white BT_GW_IP_CONFIG as "gateway IP not set" and refuses to
        /// start.
        /// </summary>
        private void set_listen_eth_btn_stopped()
        {
            CK_GW_CTRL.Checked = false;
            var col = Color.White;
            BT_GW_IP_CONFIG.BackColor = col;
            Module1.gStopListenProc = 1;          
        }


        /// <summary>
        /// Marks the listener as running. It clears gStopListenProc and colours the IP button
        /// GreenYellow, which lets the RUN branch's IP colour checks pass.
        /// </summary>
        private void set_listen_eth_btn_working()
        {
            CK_GW_CTRL.Checked = true;
            Module1.gStopListenProc = 0;
            var col = Color.GreenYellow;
            BT_GW_IP_CONFIG.BackColor = col;
        }



        /// <summary>
        /// Returns the page to its idle state. It clears the run flags, hides the document progress
        /// bar and re-enables the panels and controls that a run disables. Setting the text back to
        /// "RUN" matters, because the click handler picks its branch by comparing this exact text.
        /// </summary>
        private void set_gwt_nrt_bt_en()
        {
            LB_GW_AUTO_STAT.Text = "";
            BT_RUN_GW_AUTO_TEST.Text = "RUN";
            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
            PRG_CREATING_DOC.Visible = false;

            PN_GW_NORM_TEST.Enabled = true;
            PN_GW_CW_INF_TEST.Enabled = true;

            BT_RUN_GW_AUTO_TEST.Enabled = true;

            PN_GWT_NRT_FREQS.Enabled = true;
            PN_GWT_NRT_PLOSS.Enabled = true;
            PN_GWT_NRT_RESULT_CK_BOX.Enabled = true;
            NUM_GW_TX_INTV.Enabled = true;

        }

        /// <summary>
        /// Checks, in this order, demo mode, an open project, an open DUT and the RWC502x
        /// connection. It shows a message for the first failing check and returns -1; it returns 0
        /// only when all four pass. "NONE" is the name value treated as no project or DUT.
        /// </summary>
        private int check_connection_valid_proj()
        {
            int ret;

            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot run with demo project\n");
                ret = -1;
            }
            else if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("A project must be created or opened to test");
                ret = -1;
            }
            else if (PrjData.DutName.Equals("NONE"))
            {
                MessageBox.Show("A DUT must be created or opened to test");
                ret = -1;
            }
            else if (Module1.gRWC5020_IsConnected == 0)
            {
                MessageBox.Show("Connect RWC502x Please");
                ret = -1;
            }
            else
            {
                ret = 0;
            }
            return ret;
        }


        /// <summary>
        /// Starts or stops the automatic run. The branch is chosen from the button text: "RUN"
        /// starts a run and "STOP" requests a stop. The prechecks above both branches run in either
        /// case, and any other text, such as "   Waiting", does nothing after them.
        /// </summary>
        private void BT_RUN_GW_AUTO_TEST_Click(object sender, EventArgs e)
        {
            int cnt, rc;
            string tstring;

            string garg = null;

            // While the display thread flag is 1, shows the wait popup and ignores the click.
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            close_my_popup();
            SetText(1001, "");

            if (check_connection_valid_proj() == -1)
            {
                return;
            }

            // The interference test also needs the RWC2020A, so it is checked only when that item
            // is selected.
            if (CK_UTIL_GW_CW_INF_TEST.Checked && !check_is_rwc2020_connedted())
            {
                MessageBox.Show("In order to test interference\nRWC2020A must be connected\nCheck it again");
                return;
            }

            // Resets the total elapsed time and enables its counting before either branch runs.
            Module1.gTotalElpsTime = 0;
            Module1.gTotalTimeEn = 1;

            cnt = 0;
            garg = "";

            if (BT_RUN_GW_AUTO_TEST.Text == "RUN")
            {

                // A white IP config button means no gateway IP has been set, so the IP panel is
                // shown instead of starting.
                if (BT_GW_IP_CONFIG.BackColor == Color.White)
                {
                    MessageBox.Show("Setup GW IP Please");
                    PN_GW_IP_CFG.Visible = true;
                    return;
                }
                else if ((rc = ck_band_lic()) != 0)
                {
                    if (rc == 1)
                    {
                        tstring = "400 MHz)";
                    }
                    else
                    {
                        tstring = "900 MHz)";
                    }
                    MessageBox.Show("No BAND Option license(" + tstring);
                    return;
                }
                else if (CK_UTIL_GW_TX_OUT_TEST.Checked == false
                     && CK_UTIL_GW_RSSI_TEST.Checked == false
                       && CK_UTIL_GW_SENS_TEST.Checked == false
                         && CK_UTIL_GW_FREQ_TOL_TEST.Checked == false
                           && CK_UTIL_GW_CW_INF_TEST.Checked == false

                    )
                {
                    MessageBox.Show("Have to check at least ONE item");
                    return;
                }


                // Each selected item whose result label is not black already has a result. Its
                // label text is added to the confirmation message and counted. For example, RSSI
                // and SENS already tested give two bracketed lines followed by "are already
                // tested"; a single item uses "is".
                if (CK_UTIL_GW_TX_OUT_TEST.Checked == true)
                {
                    if (LB_GW_AUTO_TX_TABLE.ForeColor != Color.Black)
                    {
                        garg = garg + "\n[" + LB_GW_AUTO_TX_TABLE.Text + "]";
                        cnt++;
                    }
                }
                if (CK_UTIL_GW_RSSI_TEST.Checked == true)
                {
                    if (LB_GW_AUTO_RSSI.ForeColor != Color.Black)
                    {
                        garg = garg + "\n[" + LB_GW_AUTO_RSSI.Text + "]";
                        cnt++;
                    }
                }
                if (CK_UTIL_GW_SENS_TEST.Checked == true)
                {
                    if (LB_GW_AUTO_SENS.ForeColor != Color.Black)
                    {
                        garg = garg + "\n[" + LB_GW_AUTO_SENS.Text + "]";
                        cnt++;
                    }
                }
                if (CK_UTIL_GW_FREQ_TOL_TEST.Checked == true)
                {
                    if (LB_GW_AUTO_FOFS.ForeColor != Color.Black)
                    {
                        garg = garg + "\n[" + LB_GW_AUTO_FOFS.Text + "]";
                        cnt++;
                    }
                }
                if (CK_UTIL_GW_CW_INF_TEST.Checked == true)
                {
                    if (LB_GW_AUTO_CW_INF.ForeColor != Color.Black)
                    {
                        garg = garg + "\n[" + LB_GW_AUTO_CW_INF.Text + "]";
                        cnt++;
                    }
                

                }
                if (garg.Length != 0)
                {
                    if (cnt == 1)
                    {
                        garg = garg + "\nis ";
                    }
                    else
                    {
                        garg = garg + "\nare ";
                    }
                    garg = garg + "already tested\nIf you continue, tested item result is going to be overwritten.\nDo you want to continue to test?";
                    DialogResult result = System.Windows.Forms.MessageBox.Show(garg, "Confirm", System.Windows.Forms.MessageBoxButtons.YesNo,
                      System.Windows.Forms.MessageBoxIcon.Question);

                    if (result == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }

                // Clears the socket listener run flag and waits two seconds. The IP button colour
                // is then read again rather than relying on the earlier check.
                Module1.gSockLister_run_flag = 0;

                Module1.Sleep(2000);

                if (BT_GW_IP_CONFIG.BackColor == Color.White)
                {
                    MessageBox.Show("The IP of Gateway must be set before test");
                    PN_GW_IP_CFG.Visible = true;

                    return;
                }

                // Switches the instrument to JSON protocol mode with a 3000 timeout, only while
                // the RWC5020 is flagged as connected.
                if (Module1.gRWC5020_IsConnected != 0)
                {
                    query_remote_cmd("CONF:PROTOCOL:JSON_MODE ON", 3000);
                }
                // The run mode and flags are set before the worker thread starts, so it begins
                // with gAtest_flag = 1. The button stays disabled until the run routine re-enables
                // it, as do_perf_gwt_nrt_cw_inf_test does.
                Module1.gRunStat = _run_mode_t.RUN_LORA_GWT_AUTO;
                Module1.gProgRunningFlag = 1;
                Module1.gAtest_flag = 1;
                BT_RUN_GW_AUTO_TEST.Text = "STOP";
                system_change_bt_img_to(BT_RUN_GW_AUTO_TEST, 106); //stop button img
                BT_RUN_GW_AUTO_TEST.Enabled = false;
                BT_RESET_RXPK_CNT.Visible = true;

                gui_disable_buttons_4_run_perf();

                begin_timer_total_test_time();
                set_deci_symbol();
                // Unlike the Ethernet listener, this worker thread is not marked background.
                // timer_stop_mon is started after it.
                thr_auto_gwnrt = new Thread(Run_LoraGwAutoThread);
                thr_auto_gwnrt.Start();
                
                timer_stop_mon.Start();

            }
            else if (BT_RUN_GW_AUTO_TEST.Text == "STOP")
            {

                Module1.gRunStat = _run_mode_t.RUN_LORA_GWT_AUTO;
                Module1.gProgRunningFlag = 0;
                Module1.gAtest_flag = 0;
                BT_RUN_GW_AUTO_TEST.Text = "   Waiting";
                BT_RUN_GW_AUTO_TEST.Enabled = false;

                PN_GWT_NRT_FREQS.Enabled = true;
                PN_GWT_NRT_RESULT_CK_BOX.Enabled = true;
                PN_GWT_NRT_PLOSS.Enabled = true;
                NUM_GW_TX_INTV.Enabled = true;


            }
        }


        /// <summary>
        /// Computes the last power of the table as start + step × (num − 1). For example, start 13,
        /// step 1 and num 8 give 20. A num of 0 gives start − step.
        /// </summary>
        private string gw_atuo_tx_pow_table_stop(int start, int step, int num)
        {
            string ret = null;
            ret = "";
            decimal tmp;

            tmp = start + (step) * (num - 1);


            // The value is built from ints, so ToString prints a whole number with no decimal
            // part.
            ret = tmp.ToString();  // MUST not with 2 after .xx
            return ret;

        }

        /// <summary>
        /// The received-packet counter can be reset only while no automatic test is running.
        /// </summary>
        private void BT_RESET_RXPK_CNT_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                Module1.gRxpkCnt = 0;
                BT_RESET_RXPK_CNT.Text = "RxPk Cnt=0";
            }
        }

        private void CK_SHOW_CW_INF_SPEC_CheckedChanged(object sender, EventArgs e)
        {
            PN_CW_INF_RESULT.Invalidate();
        }

        /// <summary>
        /// Loads the parameters and then the saved results for the TX table, only when idle. Unlike
        /// the other label handlers, it has no current-selection check, so it reloads even when
        /// this test is already selected.
        /// </summary>
        private void LB_GW_AUTO_TX_TABLE_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                set_perf_gw_auto_params(gGW_TEST_TYPE_TX_TABLE);
                read_perf_gw_nrt_test_result_from_file(gGW_TEST_TYPE_TX_TABLE);
            }
        }

        private void LB_GW_AUTO_RSSI_Click(object sender, EventArgs e)
        {
            // Reloads only when idle and when RSSI/SNR is not already the current selection, which
            // avoids re-reading the same file.
            if (Module1.gAtest_flag == 0 && Module1.gCurGwTestSel != gGW_TEST_TYPE_RSSI_SNR)
            {
                set_perf_gw_auto_params(gGW_TEST_TYPE_RSSI_SNR);
                read_perf_gw_nrt_test_result_from_file(gGW_TEST_TYPE_RSSI_SNR);
            }
        }

        private void LB_GW_AUTO_SENS_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0 && Module1.gCurGwTestSel != gGW_TEST_TYPE_SENS)
            {
                set_perf_gw_auto_params(gGW_TEST_TYPE_SENS);
                read_perf_gw_nrt_test_result_from_file(gGW_TEST_TYPE_SENS);
            }
        }

        private void LB_GW_AUTO_FOFS_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0 && Module1.gCurGwTestSel != gGW_TEST_TYPE_FOFS)
            {
                set_perf_gw_auto_params(gGW_TEST_TYPE_FOFS);
                read_perf_gw_nrt_test_result_from_file(gGW_TEST_TYPE_FOFS);
            }
        }

        private void LB_GW_AUTO_CW_INF_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0 && Module1.gCurGwTestSel != gGW_TEST_TYPE_CW_INF)
            {
                set_perf_gw_auto_params(gGW_TEST_TYPE_CW_INF);
                read_perf_gw_nrt_test_result_from_file(gGW_TEST_TYPE_CW_INF);
            }
        }

        private void LB_GW_AUTO_IMD_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0 && Module1.gCurGwTestSel != gGW_TEST_TYPE_IMD_RESP)
            {

                set_perf_gw_auto_params(gGW_TEST_TYPE_IMD_RESP);
                read_perf_gw_nrt_test_result_from_file(gGW_TEST_TYPE_IMD_RESP);
            }
        }

        /// <summary>
        /// All three ValueChanged handlers recompute the stop text from the current start, step and
        /// count. The int casts drop fractions, so a start of 13.5 is used as 13.
        /// </summary>
        private void NUM_GW_AUTO_TX_POW_START_ValueChanged(object sender, EventArgs e)
        {
            decimal sv, tn, sp;
            tn = NUM_GW_AUTO_TX_POW_NUMS.Value;
            sp = NUM_GW_AUTO_TX_POW_STEP.Value;
            sv = NUM_GW_AUTO_TX_POW_START.Value;
            TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)sv, (int)sp, (int)tn);
        }

        private void NUM_GW_AUTO_TX_POW_STEP_ValueChanged(object sender, EventArgs e)
        {
            decimal sv, tn, sp;
            tn = NUM_GW_AUTO_TX_POW_NUMS.Value;
            sp = NUM_GW_AUTO_TX_POW_STEP.Value;
            sv = NUM_GW_AUTO_TX_POW_START.Value;
            TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)sv, (int)sp, (int)tn);
        }

        private void NUM_GW_AUTO_TX_POW_NUMS_ValueChanged(object sender, EventArgs e)
        {
            decimal sv, tn, sp;
            tn = NUM_GW_AUTO_TX_POW_NUMS.Value;
            sp = NUM_GW_AUTO_TX_POW_STEP.Value;
            sv = NUM_GW_AUTO_TX_POW_START.Value;
            TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)sv, (int)sp, (int)tn);
        }


        /// <summary>
        /// Clears the five per-item tested flags. Each flag becomes nonzero once that item's saved
        /// data has been read, as read_gw_txpow_result_fromfile does for the TX table.
        /// </summary>
        private void reset_nrt_tested_flag()
        {
            Module1.gGwNrt_TxTable_Tested_flag = 0;
            Module1.gGwNrt_Rssi_Tested_flag = 0;
            Module1.gGwNrt_Sens_Tested_flag = 0;
            Module1.gGwNrt_FTol_Tested_flag = 0;
            Module1.gGwNrt_CW_Tested_flag = 0;
        }

        /// <summary>
        /// Loads a saved TX power result ini. It clears the table, the log and the scratch box
        /// first. If the file cannot be opened, it returns with those boxes left empty and the
        /// tested flag unchanged.
        /// </summary>
        private void read_gw_txpow_result_fromfile(string fname)
        {

            myini.INI ini = null;

            int pkt, no_need_read_detail;

            string str = null;
            float fpathloss;
            Exception ex = null;


            myDebug_msg("reading read_gw_txpow_result_fromfile()");
            RTB_TX_POW_TBL.Clear();
            RTB_GW_TESTING_LOG.Clear();

            RTB_TMP.Clear();
            no_need_read_detail = 0;

            try
            {
                ini = new myini.INI(fname);
            }
            catch (Exception err)
            {
                return;
            }

            try
            {
                // Values missing from the file fall back to 13.0 start, 1.0 step, 8 powers and 0
                // packets.
                Module1.gGwTxpowTestedPstart = (float)ini.readINI("TEST_COND", "POW_START", 13.0);
                Module1.gGwTxpowTestedPstep = (float)ini.readINI("TEST_COND", "POW_STEP", 1.0);
                Module1.gGwTxpowTestedPNums = (int)ini.readINI("TEST_COND", "POW_NUM", 8.0);
                
                pkt = (int)ini.readINI("TEST_COND", "PKT_NUM", 0);
                str = ini.readINI("TEST_COND", "PATHLOSS", "0.0");
                // During an automatic run, the stored dot decimal is replaced with the culture
                // separator gSepChar before parsing, the reverse of the conversion used when
                // sending frequencies. Outside a run, the text is parsed as stored.
                if (Module1.gRunStat == _run_mode_t.RUN_LORA_GWT_AUTO)
                {
                    fpathloss = float.Parse(str.Replace(".", gSepChar));
                }
                else
                {
                    fpathloss = float.Parse(str);
                }
                Module1.gGwTxtablePathloss = fpathloss;
                var elapsed_time = Module1.get_gwnr_item_test_time(ini);

                // The elapsed time label is updated only while the gateway auto test tab is
                // visible. The header reads that label, so on another tab it shows whatever the
                // label held before.
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(elapsed_time);
                }

                Module1.gGwTxpowTestedPkt = pkt;
                Module1.gGwTxpowTestingPkt = Module1.gGwTxpowTestedPkt;
                LB_GW_TEST_TIME.Text = ini.readINI("TIME_INFO", "TEST_TIME", "");

                SetText(2000, "\n\t");

                Color col = Color.LightGray;
                RTB_TMP.SelectionBackColor = col;

                SetText(2000, "[ TEST CONDITION ]\n");
                SetText(2000, "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");

                SetText(2000, "\tTEST NAME\t\t:\t" + "TX OUT POWER MEASUREMENT" + "\n");
                SetText(2000, "\tDUT NAME\t\t:\t" + PrjData.DutName + "\n");
                SetText(2000, "\tTEST EQUIPMENT\t\t:\t" + gUSED_EQUIP + "\n");
                SetText(2000, "\tPATHLOSS\t\t:\t" + (str));
                SetText(2000, "\tdB\n");

                SetText(2000, "\tNUMBER OF PACKETS\t:\t" + pkt + "\n");

                SetText(2000, "\tELAPSED TIME\t\t:\t" + LB_ELAPSED_TIME_CURR_ITEM.Text + "\n");
                SetText(2000, "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
            }
            catch (Exception err)
            {
                ex = err;
                myDebug_msg("Reading GWT NRT TXPOW Header\n" + ex.ToString());
            }


            // The data reader's return value becomes the TX table tested flag. An exception counts
            // as 0, which means no data.
            try
            {
                no_need_read_detail = read_gw_txpow_data_only(ini, RTB_TMP);
            }
            catch (Exception err)
            {
                no_need_read_detail = 0;
            }


            Module1.gGwNrt_TxTable_Tested_flag = no_need_read_detail;
            // The scratch text is copied into the visible table only when data was read, so a file
            // without data leaves the table empty.
            if (no_need_read_detail != 0)
            {
                copy_rtf_to_rtf(RTB_TMP, RTB_TX_POW_TBL);
            }
            RTB_TX_POW_TBL.SelectionLength = 0; // Deselect whole text
            set_gw_nrt_test_test_color(gGW_TEST_TYPE_TX_TABLE);

        }

        /// <summary>
        /// Writes a condition header for test type idx into the text box chosen by code rtb. Code
        /// 1103 gets a gray highlight on RTB_GW_TESTING_LOG and code 1023 on RTB_TX_POW_TBL; other
        /// codes get no highlight. An unknown idx writes only the title and the two rule lines.
        /// </summary>
        private void get_gwt_nrt_testing_header(int rtb, int idx)
        {
            SetText(rtb, "\n\t");

            if (rtb == 1103)
            {
                RTB_GW_TESTING_LOG.SelectionBackColor = Color.LightGray;
            }
            else if (rtb == 1023)
            {
                RTB_TX_POW_TBL.SelectionBackColor = Color.LightGray;
            }

            SetText(rtb, "[ TEST CONDITION ]\n");
            SetText(rtb, "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");

            if (idx == gGW_TEST_TYPE_TX_TABLE)
            {
                SetText(rtb, "\tTEST NAME\t\t:\t" + "TX OUT POWER MEASUREMENT" + "\n");
                SetText(rtb, "\tDUT NAME\t\t:\t" + PrjData.DutName + "\n");
                SetText(rtb, "\tTEST EQUIPMENT\t\t:\t" + LB_RWC5020x.Text + "\n");
                SetText(rtb, "\tPATHLOSS\t\t:\t" + NUM_GW_WANT_PLOSS.Value + "\tdB\n");
                SetText(rtb, "\tSTART POWER\t\t:\t" + NUM_GW_AUTO_TX_POW_START.Value + "\tdBm\n");
                SetText(rtb, "\tSTEP POWER\t\t:\t" + NUM_GW_AUTO_TX_POW_STEP.Value + "\tdB\n");
                SetText(rtb, "\tNUMBER OF POWER\t\t:\t" + NUM_GW_AUTO_TX_POW_NUMS.Value + "\n");
                SetText(rtb, "\tNUMBER OF PACKETS\t:\t" + NUM_GW_TX_POW_TABLE_PKT.Value + "\n");
            }
            else if (idx == gGW_TEST_TYPE_RSSI_SNR)
            {
                SetText(rtb, "\tTEST NAME\t\t:\t" + "PER/RSSI/SNR" + "\n");
                SetText(rtb, "\tDUT NAME\t\t:\t" + PrjData.DutName + "\n");
                SetText(rtb, "\tTEST EQUIPMENT\t\t:\t" + LB_RWC5020x.Text + "\n");
                SetText(rtb, "\tPATHLOSS\t\t:\t" + NUM_GW_WANT_PLOSS.Value + "\tdB\n");
                // The power range and step are written as fixed text, not read from any control.
                SetText(rtb, "\tPOWER START\t\t:\t-140\tdBm\n");
                SetText(rtb, "\tPOWER STOP\t\t:\t-10\tdBm\n");
                SetText(rtb, "\tPOWER STEP\t\t:\t1.0\tdB\n");
                SetText(rtb, "\tNUMBER OF PACKETS\t:\t" + NUM_GW_RSSI_NUM_PKT.Value + "\n");
                SetText(rtb, "\tPAYLOAD SIZE\t\t:\t" + Module1.gGwPERTestedPlSize + "\tBytes\n");
            }
            else if (idx == gGW_TEST_TYPE_SENS)
            {
                SetText(rtb, "\tTEST NAME\t\t:\t" + "SENSITIVITY" + "\n");
                SetText(rtb, "\tDUT NAME\t\t:\t" + PrjData.DutName + "\n");
                SetText(rtb, "\tTEST EQUIPMENT\t\t:\t" + LB_RWC5020x.Text + "\n");
                SetText(rtb, "\tPATHLOSS\t\t:\t" + NUM_GW_WANT_PLOSS.Value + "\tdB\n");
                SetText(rtb, "\tPOWER START\t\t:\t-140\tdBm\n");
                SetText(rtb, "\tPOWER STOP\t\t:\t-100\tdBm\n");
                SetText(rtb, "\tPOWER STEP\t\t:\t1.0\tdB\n");
                SetText(rtb, "\tNUMBER OF PACKETS\t:\t" + NUM_GW_SENS_NUM_PKT.Value + "\n");
            }
            else if (idx == gGW_TEST_TYPE_FOFS)
            {
                SetText(rtb, "\tTEST NAME\t\t:\t" + "FREQUENCY ERROR TOLERANCE" + "\n");
                SetText(rtb, "\tDUT NAME\t\t:\t" + PrjData.DutName + "\n");
                SetText(rtb, "\tTEST EQUIPMENT\t\t:\t" + LB_RWC5020x.Text + "\n");
                SetText(rtb, "\tPATHLOSS\t\t:\t" + NUM_GW_WANT_PLOSS.Value + "\tdB\n");
                SetText(rtb, "\tFREQUENCY OFFSET START\t:\t-40\tppm\n");
                SetText(rtb, "\tFREQUENCY OFFSET STOP\t:\t+40\tppm\n");
                SetText(rtb, "\tFREQUENCY OFFSET STEP\t:\t+1.0\tppm\n");
                SetText(rtb, "\tNUMBER OF PACKETS\t:\t" + NUM_GW_FOFS_NUM_PKT.Value + "\n");
            }
            else if (idx == gGW_TEST_TYPE_CW_INF)
            {
                SetText(rtb, "\tTEST NAME\t\t:\t" + "CW INTERFERENCE IMMUNITY" + "\n");
                SetText(rtb, "\tDUT NAME\t\t:\t" + PrjData.DutName + "\n");
                SetText(rtb, "\tTEST EQUIPMENT\t\t:\t" + LB_RWC5020x.Text + "\n");
                SetText(rtb, "\tINTERFERER\t\t:\tRWC2020A\n");
                SetText(rtb, "\tTARGET PER\t\t:\t" + NUM_CW_INF_TARGET_PER.Value + "\n");
                SetText(rtb, "\tPATHLOSS(SIGNAL)\t:\t" + NUM_GW_WANT_PLOSS.Value + "\tdB\n");
                SetText(rtb, "\tPATHLOSS(INTERFERE)\t:\t" + NUM_CW_INF_UNWANT_PLOSS.Value + "\tdB\n");
                SetText(rtb, "\tPAYLOAD LENGTH\t\t:\t" + NUM_CW_INF_PL_SIZE.Value + "\tBytes\n");
                SetText(rtb, "\tNUMBER OF PACKETS\t:\t" + NUM_CW_INF_NUM_PKT.Value + "\n");
            }

            SetText(rtb, "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
        } // get_gwt_nrt_testing_header

        /// <summary>
        /// Sets the per-item skip flag, only while a test is running. The worker is expected to
        /// read it and move on to the next item.
        /// </summary>
        private void BT_SKIP_GW_AUTO_SENS_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 1)
            {
                BT_SKIP_GW_AUTO_SENS.Text = "Skipping..";
                Module1.gSkipGWtest_per_item = 1;
            }
        }

        private void BT_CLEAR_GW_PACKET_LOG_Click(object sender, EventArgs e)
        {
            RTB_GW_TESTING_LOG.Clear();
        }

        /// <summary>
        /// After change_bt_text_p_m updates the button text, a "+" hides the JSON log and any other
        /// text shows it.
        /// </summary>
        private void BT_SHOW_GW_TEST_SENS_LOG_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_SHOW_GW_TEST_SENS_LOG);
            if (BT_SHOW_GW_TEST_SENS_LOG.Text.Equals("+"))
            {
                RTB_GW_JSON_LOG.Visible = false;
            }
            else
            {
                RTB_GW_JSON_LOG.Visible = true;
            }
        }
    }
}
