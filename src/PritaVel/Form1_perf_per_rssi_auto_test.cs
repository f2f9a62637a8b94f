/*
 * Runs two automated receiver sweeps on a gateway. It drives a remote signal tester with text
 * commands through rmt.query_remote_cmd. For each frequency and spreading factor whose enable flag
 * is set, a sweep configures the tester and steps transmit power one unit at a time. Each step
 * starts a burst, polls until the tester is idle and the received-packet count settles, then
 * stores PER (and, in the first sweep, RSSI and SNR) in shared perf arrays. Results go to the log
 * box and plots after every step and into INI files. An abort through rwc.gAtest_flag jumps to a
 * common finish block.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Numerics;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Newtonsoft;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the combined RSSI and PER sweep. Each power step sends one burst of num_pkt packets
        /// that feeds both perf.GW_RSSI_TESTING_VAL and perf.GW_PER_TESTING_VAL, indexed
        /// [frequency, SF, power row, field]. Both result INI files are rewritten after every step,
        /// so the steps finished before an abort or skip remain on disk.
        /// </summary>
        private void do_perf_gwt_nrt_per_rssi_test()
        {
            begin_timer_Curr_item_test_time();
            SetText(RTB_GW_TESTING_LOG, "");
            myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, " \n");
            set_gwt_nrt_test_start_time(perf.PERF_GW_NST_RSSI_TEST_IDX);

            float per = 0.0F;
            float cw_pow = -140.0F;
            int i = 0, j = 0, k = 0;
            int w_point = 0;
            int perf_flag = 0;
            int fc_idx = 0;
            int pre_cnt;
            // One burst serves both measurements, so the same packet count is recorded as the RSSI
            // and the PER burst size.
            int num_pkt = (int)NUM_GW_RSSI_NUM_PKT.Value;
            perf.gGwRssiTestingPkt = num_pkt;
            perf.gGwPERTestingPkt = num_pkt;
            // Number of power rows from -140 up to the stop value inclusive: a stop of -100 gives
            // -100 + 140 + 1 = 41 rows.
            int num_cw_pow = (int)NUM_GW_RSSI_POW_STOP.Value + 140 + 1;
            string tmpString = "";
            // Holds at most four carrier frequencies; perf.GW_AUTO_NUM_FREQ must not exceed 4, or
            // the copy below throws IndexOutOfRangeException.
            double[] tFreq = new double[4];
            
            PN_RSSI_CH_MEAN_VS_POW.Invalidate();
            PN_RSSI_CH_ERR_VS_POW.Invalidate();
            PN_SNR_VS_POW.Invalidate();
            PN_PER_VS_POW.Invalidate();
            for (int f_idx = 0; f_idx < perf.GW_AUTO_NUM_FREQ; f_idx++)
            {
                tFreq[f_idx] = (double)perf.NumGwtNrtFreqVal[f_idx].Value;
            }

            // Clears the whole RSSI and PER result memories before the sweep; each item's lines
            // are cleared again when that item starts.
            init_gw_auto_rssi_testing_mem();
            init_gw_auto_per_testing_mem();
            RTB_GW_AUTO_INFO.Clear();
            get_gwt_nrt_testing_header(GW_AUTO_SBOX_SCR, perf.PERF_GW_NST_RSSI_TEST_IDX);
            
            string str_pl = "";
            // Builds 32 hex zeros, which is the 16-byte all-zero payload that matches the
            // PAYLOAD_SIZE 16 command sent next.
            for (int ii = 0; ii < 32; ii++)
            {
                str_pl += "0";
            }

            // The burst setup (repeat count, payload, interval, polarity) is sent once for the
            // whole run; only frequency, SF/bandwidth and power change per item and step.
            rmt.query_remote_cmd("CONF:NST:TX:REPEAT_NUM " + NUM_GW_RSSI_NUM_PKT.Value.ToString());
            rmt.query_remote_cmd("CONF:NST:TX:PAYLOAD_SIZE 16");
            rmt.query_remote_cmd("CONF:NST:TX:PAYLOAD 0x" + str_pl);
            rmt.query_remote_cmd(rmt.lora_conf_nst_tx_t_intv + " " + NUM_GW_TX_INTV.Value.ToString());
            rmt.query_remote_cmd("CONF:NST:TX:TX_POLARITY NORMAL");

            // File names are the DUT path, the DUT name and the per-test suffix.
            string rssi_file_full_path = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_RSSI_RESULT_NAME_STR;
            string per_file_full_path = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_PER_RESULT_NAME_STR;
            ini rssi_my_ini = new ini();
            rssi_my_ini.INIFile(rssi_file_full_path);
            ini per_my_ini = new ini();
            per_my_ini.INIFile(per_file_full_path);
            
            // Tick count when the current frequency/SF item began; it is later divided by 1000 to
            // log whole seconds, so 95000 ms elapsed becomes 95.
            int item_start_time = 0;
            
            // Any existing .html sibling of each result file is deleted before testing starts; if
            // the delete fails, the exception is ignored and testing continues.
            string tfilename = rssi_file_full_path.Replace(".ini", ".html");
            if (File.Exists(tfilename))
			{
                try
                {
                    File.Delete(tfilename);
                }
                catch
                {
                    
                }
			}
            tfilename = per_file_full_path.Replace(".ini", ".html");
            if (File.Exists(tfilename))
			{
                try
                {
				    File.Delete(tfilename);
                }
                catch
                {
                    
                }
			}

            if (USE_LISTEN_THRD_IN_FUNC)
                listen_eth_thread_start();

            rwc.Dlg_Enable(BT_RUN_GW_AUTO_TEST, true);

            // Outer loop over frequencies, inner over SF indices. j and k are declared outside the
            // loops, so after a goto the finish block still sees the item that was running.
            for (j = 0; j < perf.GW_AUTO_NUM_FREQ; j++)
            {
                perf.num_gwt_nrt_testing_fidx = j;
                let_resize_do();
                fc_idx = 0;
                // A return of 1 enables this frequency; any other value skips all of its SFs
                // without sending a frequency command.
                fc_idx = get_gwt_test_enable_flag_ato_freq(j);
                if (fc_idx == 1)
                {
                    rmt.query_remote_cmd("CONF:RF:FREQ " + tFreq[j].ToString("F4"));
                    for (k = 0; k < perf.GW_AUTO_NUM_SF;k++)
                    {
                        item_start_time = Environment.TickCount;
                        w_point = 0;
                        // Per-SF enable flag for this frequency; only a value of 1 runs the power
                        // sweep for index k.
                        w_point = get_gwt_test_enable_flag_ato_sf(j, k);
                        if (w_point == 1)
                        {
                            myDebug_msg("do_perf_gwt_nrt_per_rssi_test() [" + j.ToString() + "," + k.ToString() + "]" + fc_idx.ToString() + " " + w_point.ToString());
                            // Clears this item's result lines, highlights it in the UI and sends
                            // the SF/bandwidth setting for index k before the first power step.
                            init_gw_auto_per_testing_mem_line(j, k);
                            init_rssi_testing_mem_line(j, k);
                            set_cur_testing_item_color(j, k);
                            send_remote_cmd_gw_tx_sf_bw(k);

                            myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, "FREQ : " + tFreq[j].ToString("F4") + "\t" + get_gw_sf_str(k) + "\n");
                            myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, "\tPOW\tPER\tRssiMin\tAvg\tMax\tERR Avg\tSNR Avg\n");

                            // i is the row index into the result arrays and cw_pow is the tester
                            // power, so row i holds power -140 + i; for example, row 25 is -115.
                            for (i = 0, cw_pow = -140.0F; i < num_cw_pow; i++, cw_pow++)
                            {
                                // Upper bound independent of NUM_GW_RSSI_POW_STOP: no step above
                                // -10 is ever transmitted.
                                if (cw_pow > -10)
                                {
                                    break;
                                }
                                // A skip request ends this SF item. The rows measured so far are
                                // committed to line memory, and the loop moves on to the next SF
                                // without writing INI data for the skipped step.
                                if (perf.gSkipGWtest_per_item == 1)
                                {
                                    update_tested_result_gw_per_line_mem(j, k);
                                    update_tested_result_gw_rssi_line_mem(j, k);
                                    perf.gSkipGWtest_per_item = 0;
                                    break;
                                }
                                myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, "\t" + cw_pow.ToString());

                                // Abort check before any tester command for this step. It stops
                                // the burst and jumps to the finish block, which marks the current
                                // item NOT_TESTED.
                                if (rwc.gAtest_flag == 0)
                                {
                                    update_tested_result_gw_per_line_mem(j, k);
                                    update_tested_result_gw_rssi_line_mem(j, k);
                                    rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                    goto stop_test;
                                }

                                rmt.query_remote_cmd("CONF:RF:TX_POW " + cw_pow.ToString());
                                // Per-step reset. Min starts at 10000 and max at -10000 so the
                                // first packet replaces both, the sums start at 0, and
                                // reset_RxPkCnt zeroes the packet count that the wait loop
                                // watches.
                                perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_TESTED_POS] = 0.0D;
                                perf.GW_PER_TESTING_VAL[j, k, i, (int)perf.RSSI_TESTED_POS] = 0.0D;
                                perf.gRssiMinLin = 10000.0D;
                                perf.gRssiMaxLin = -10000.0D;
                                perf.gRssiAvgLin = 0.0D;
                                perf.gSnrMinLin = 10000.0D;
                                perf.gSnrMaxLin = -10000.0D;
                                perf.gSnrAvgLin = 0.0D;
                                reset_RxPkCnt();

                                // Starts the burst and gives the tester 100 ms before the first
                                // status query.
                                rmt.query_remote_cmd("EXEC:NST:TX:RUN");
                                Thread.Sleep(100);
                                // Polls the tester until its status contains IDLE, checking for
                                // abort on every pass. Any other reply waits one second before the
                                // next poll.
                                while (true)
                                {
                                    get_rx_gain_stat();
                                    perf_flag = 0;
                                    if (rwc.gAtest_flag == 0)
                                    {
                                        update_tested_result_gw_per_line_mem(j, k);
                                        update_tested_result_gw_rssi_line_mem(j, k);
                                        rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                        goto stop_test;
                                    }
                                    tmpString = rmt.query_remote_cmd("READ:NST:TX:STATUS?");
                                    Thread.Sleep(20);
                                    if (tmpString.Contains("IDLE"))
                                    {
                                        // Once the burst ends, waits 700 ms times (k+1) before
                                        // counting, so SF index 0 waits 0.7 s and index 5 waits
                                        // 4.2 s.
                                        Thread.Sleep(700*(k+1));
                                        pre_cnt = perf.gRxpkCnt;

                                        // Settling wait: perf_flag counts polls in which
                                        // perf.gRxpkCnt matched the previous poll, and three such
                                        // polls end the wait. The first comparison always matches
                                        // because pre_cnt was just read, so a steady count ends
                                        // the wait after about 2 s. perf_flag is not reset when
                                        // packets arrive, so the three matching polls need not be
                                        // consecutive. This loop has no abort check.
                                        while (true)
                                        {
                                            if (pre_cnt == perf.gRxpkCnt)
                                            {
                                                perf_flag++;
                                            }
                                            pre_cnt = perf.gRxpkCnt;
                                            if (perf_flag == 3)
                                            {
                                                break;
                                            }
                                            Thread.Sleep(1000);
                                        }

                                        break;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            int.Parse(tmpString);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        Thread.Sleep(1000);
                                    }
                                    let_resize_do();
                                }

                                // Clamping the count to num_pkt keeps the lost-packet count from
                                // going negative, so PER stays within 0..1.
                                if (perf.gRxpkCnt > num_pkt)
                                {
                                    perf.gRxpkCnt = num_pkt;
                                }
                                // PER is lost divided by sent: 100 sent and 93 received gives (100
                                // - 93) / 100 = 0.07. num_pkt is assumed positive.
                                per = ((float)(num_pkt - perf.gRxpkCnt)) / ((float)num_pkt);
                                if (per <= 0.0F)
                                    per = 0.0F;
                                // PER row layout read by the PER save routine: field 0 marks the
                                // row as measured, field 1 holds PER and field 2 holds the
                                // transmit power.
                                perf.GW_PER_TESTING_VAL[j, k, i, 0] = 1.0F;
                                perf.GW_PER_TESTING_VAL[j, k, i, 2] = cw_pow;
                                if (perf.gRxpkCnt <= num_pkt)
                                    perf.GW_PER_TESTING_VAL[j, k, i, 1] = per;
                                else
                                    perf.GW_PER_TESTING_VAL[j, k, i, 1] = 0.0D;
                                LB_GW_AUTO_STAT.Text = tFreq[j].ToString("F4") + " " + get_gw_sf_str(k) + "\n@" + cw_pow.ToString() + "\nrcvpk=" + perf.gRxpkCnt.ToString();

                                perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_TESTED_POS] = 1.0F;
                                // Statistics are accumulated in linear units and converted to dB
                                // with 10*log10 only here. The average divides the linear sum by
                                // the packet count first, so a sum of 2e-10 over 2 packets gives
                                // 1e-10, which is -100 dB. The error field is the average RSSI
                                // minus the transmit power. With zero packets the reset values
                                // have no meaningful log, so 1000 is stored as a no-data marker.
                                if (perf.gRxpkCnt > 0)
                                {
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_MIN_POS] = 10.0D * Math.Log10(perf.gRssiMinLin);
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_MAX_POS] = 10.0D * Math.Log10(perf.gRssiMaxLin);
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_AVG_POS] = 10.0D * Math.Log10(perf.gRssiAvgLin / ((double)perf.gRxpkCnt));
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_ERR_POS] = perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_AVG_POS] - cw_pow;
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_SNR_POS] = 10.0D * Math.Log10(perf.gSnrAvgLin / ((double)perf.gRxpkCnt));
                                }
                                else
                                {
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_MIN_POS] = 1000.0D;
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_MAX_POS] = 1000.0D;
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_AVG_POS] = 1000.0D;
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_CH_ERR_POS] = 1000.0D;
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_SNR_POS] = 1000.0D;
                                }
                                if (perf.gRxpkCnt > 0)
                                    perf.GW_RSSI_TESTING_VAL[j, k, i, 3] = 10.0D * Math.Log10(perf.gRssiMaxLin);

                                // Fields 1 to 4 and the SNR field form the log line. Any value
                                // equal to the 1000 marker prints as NA, and the culture decimal
                                // separator gSepChar is replaced by a dot so the log reads the
                                // same in every locale.
                                double by0 = perf.GW_RSSI_TESTING_VAL[j, k, i, 1];
                                double by1 = perf.GW_RSSI_TESTING_VAL[j, k, i, 2];
                                double by2 = perf.GW_RSSI_TESTING_VAL[j, k, i, 3];
                                double by3 = perf.GW_RSSI_TESTING_VAL[j, k, i, 4];
                                double by4 = perf.GW_RSSI_TESTING_VAL[j, k, i, (int)perf.RSSI_SNR_POS];
                                String bystr = (by0 == 1000.0D ? "NA" : by0.ToString("F1").Replace(gSepChar, ".")) + "\t"
                                                + (by1 == 1000.0D ? "NA" : by1.ToString("F1").Replace(gSepChar, ".")) + "\t"
                                                + (by2 == 1000.0D ? "NA" : by2.ToString("F1").Replace(gSepChar, ".")) + "\t"
                                                + (by3 == 1000.0D ? "NA" : by3.ToString("F1").Replace(gSepChar, ".")) + "\t"
                                                + (by4 == 1000.0D ? "NA" : by4.ToString("F1").Replace(gSepChar, "."));
                                myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, "\t" + per.ToString("F2").Replace(gSepChar, ".") + "\t" + bystr + "\n");
                                invalidate_gw_auto_graph();

                                // The skip button text and the skip flag are reset after every
                                // step, so a skip applies only to the step that follows.
                                SetText(BT_SKIP_GW_AUTO_SENS, "SKIP");
                                perf.gSkipGWtest_per_item = 0;

                                /*******************************************************************/
                                /*                        rssi test done                           */
                                /*******************************************************************/
                                try
                                {
                                    // Sets the item's TESTED flag to 1 after every power step and
                                    // then saves all rows of the item. An exception only clears
                                    // the read-done flag, and the sweep goes on.
                                    rssi_my_ini.IniWriteValue("TESTED_FLAG", j.ToString() + "_" + k.ToString() + "_TESTED", 1);
                                    Thread.Sleep(500);
                                    update_tested_result_gw_rssi_line_mem(j, k);
                                    myDebug_msg("do_perf_gwt_nrt_per_rssi_test() updating rssi [" + j.ToString() + "," + k.ToString() + "]");
                                    // Elapsed whole seconds since the item started are stored with
                                    // the TESTED state.
                                    set_gwnr_item_test_time(rssi_my_ini, j, k, (Environment.TickCount - item_start_time) / 1000, TESTED);
                                    Thread.Sleep(500);
                                    save_gw_rssi_result_sfdata_tofile(rssi_my_ini, (double)NUM_GW_WANT_PLOSS.Value, (int)NUM_GW_RSSI_NUM_PKT.Value, tFreq, j, k, perf.GW_RSSI_TESTING_VAL);
                                    perf.read_gwt_nrt_rssi_data_done = 0;
                                    remov_wait_win();
                                }
                                catch (Exception)
                                {
                                    perf.read_gwt_nrt_rssi_data_done = 0;
                                }

                                /*******************************************************************/
                                /*                        per test done                            */
                                /*******************************************************************/
                                try
                                {
                                    // Same sequence for the PER file: set the flag, commit line
                                    // memory, record the time, then save the PER rows of this
                                    // item. Failures are swallowed in the same way.
                                    per_my_ini.IniWriteValue("TESTED_FLAG", j.ToString() + "_" + k.ToString() + "_TESTED", 1);
                                    Thread.Sleep(500);
                                    update_tested_result_gw_per_line_mem(j, k);
                                    myDebug_msg("do_perf_gwt_nrt_per_rssi_test() updating per [" + j.ToString() + "," + k.ToString() + "]");
                                    set_gwnr_item_test_time(per_my_ini, j, k, (Environment.TickCount - item_start_time) / 1000, TESTED);
                                    Thread.Sleep(500);
                                    save_gw_per_result_sfdata_tofile(per_my_ini, (double)NUM_GW_WANT_PLOSS.Value, (int)NUM_GW_RSSI_NUM_PKT.Value, tFreq, j, k, perf.GW_PER_TESTING_VAL);
                                    perf.read_gwt_nrt_per_data_done = 0;
                                    remov_wait_win();
                                }
                                catch (Exception)
                                {
                                    perf.read_gwt_nrt_per_data_done = 0;
                                }
                            }
                        }
                    }
                }
            }
        // Common finish for normal completion and abort. On abort, j and k still name the
        // interrupted item, so its TESTED_FLAG, set to 1 by earlier steps, is overwritten with
        // NOT_TESTED. On normal completion only the test time is written, using the final loop
        // values of j and k.
        stop_test:
            BT_SKIP_GW_AUTO_SENS.Text = "SKIP";
            if (rwc.gAtest_flag == 0)
            {
                per_my_ini.IniWriteValue("TESTED_FLAG", j.ToString() + "_" + k.ToString() + "_TESTED", NOT_TESTED);
                rssi_my_ini.IniWriteValue("TESTED_FLAG", j.ToString() + "_" + k.ToString() + "_TESTED", NOT_TESTED);
                Thread.Sleep(500);
                set_gwnr_item_test_time(per_my_ini, j, k, (Environment.TickCount - item_start_time) / 1000, NOT_TESTED);
                Thread.Sleep(500);
                perf.read_gwt_nrt_rssi_data_done = 0;
                perf.read_gwt_nrt_per_data_done = 0;
                
            }
            else
            {
                set_gwnr_item_test_time(per_my_ini, j, k, (Environment.TickCount - item_start_time) / 1000, TESTED);
                Thread.Sleep(500);
            }

            // Saves the DUT INI, then passes indices one past the last frequency and SF to the
            // highlight routine, and stops the item timer.
            save_ini_dut(PrjData.DutIniName, "");
            Thread.Sleep(1000);

            set_cur_testing_item_color(perf.GW_AUTO_NUM_FREQ, perf.GW_AUTO_NUM_SF);
            stop_timer_Curr_item_test_time();

            remov_wait_win();
        }

        /// <summary>
        /// Writes one frequency/SF item of a sensitivity result array to the INI. It writes the
        /// frequency under FREQ, the shared test conditions, and 41 sections named freq_sf_row (for
        /// example 1_2_5) whose TESTED, SENS and POW keys come from fields 0, 1 and 2. The 41 rows
        /// match the -140 to -100 sweep in 1-unit steps. Indices not below the frequency or SF
        /// counts skip the row sections, and any exception is swallowed.
        /// </summary>
        private void save_gw_sens_result_sfdata_tofile(ini my_ini, double pathloss, int num_pkt, double[] freq, int freq_idx, int sf_idx, double[,,,] RESULT)
        {
            try
            {
                my_ini.IniWriteValue("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString("F4").Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", "NUM_PKT", num_pkt.ToString());
                my_ini.IniWriteValue("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(gSepChar, "."));
                if (freq_idx < perf.GW_AUTO_NUM_FREQ && sf_idx < perf.GW_AUTO_NUM_SF)
                {
                    for (int n_pow = 0; n_pow < 41; n_pow++)
                    {
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + n_pow.ToString(), "TESTED", RESULT[freq_idx, sf_idx, n_pow, 0].ToString());
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + n_pow.ToString(), "SENS", RESULT[freq_idx, sf_idx, n_pow, 1].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + n_pow.ToString(), "POW", RESULT[freq_idx, sf_idx, n_pow, 2].ToString().Replace(gSepChar, "."));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes every frequency/SF combination, whether enabled or not, through the per-item
        /// writer. The FREQ, NUM_PKT and PATHLOSS keys are rewritten on each call with the same
        /// values.
        /// </summary>
        private void save_gw_sens_result_tofile(ini my_ini, double pathloss, int num_pkt, double[] freq, double[,,,] RESULT)
        {
            try
            {
                for (int freq_idx = 0; freq_idx < perf.GW_AUTO_NUM_FREQ; freq_idx++)
                {
                    for (int sf_idx = 0; sf_idx < perf.GW_AUTO_NUM_SF; sf_idx++)
                    {
                        save_gw_sens_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, freq_idx, sf_idx, RESULT);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sensitivity sweep. For each enabled item it steps power from p_start to p_stop inclusive
        /// by p_step, bounded by size rows, and stores PER per row in perf.GW_SENS_TESTING_VAL. The
        /// sensitivity INI is rewritten after each step. rwc.gAtest_flag is set to 1 on entry, so
        /// only a clear made during this run aborts it.
        /// </summary>
        private void do_perf_gwt_nrt_sens_test()
        {
            rwc.gAtest_flag = 1;
            begin_timer_Curr_item_test_time();
            RTB_GW_TESTING_LOG.Clear();

            set_gwt_nrt_test_start_time(perf.PERF_GW_NST_SENS_TEST_IDX);
            double per = 0;
            int p_comp = 0;
            int p_start = -140;
            int p_current = -140;
            int p_stop = -100;
            int p_step = 1;
            // size must equal the step count: (-100 - (-140)) / 1 + 1 = 41, which is also the row
            // count the sensitivity save routine writes.
            int size = 41;
            int w_flag = 0;
            int wW_idx = 0;

            int num_pkt = (int)NUM_GW_SENS_NUM_PKT.Value;
            perf.gGwSENSTestingPkt = num_pkt;
            double[] tFreq = new double[4];
            int start_time = 0;

            for (int f_idx = 0; f_idx < perf.GW_AUTO_NUM_FREQ; f_idx++)
            {
                tFreq[f_idx] = (double)perf.NumGwtNrtFreqVal[f_idx].Value;
            }
            SetText(RTB_GW_AUTO_INFO, "");
            get_gwt_nrt_testing_header(GW_AUTO_SBOX_SCR, perf.PERF_GW_NST_SENS_TEST_IDX);

            PN_SENS_VS_POW.Invalidate();

            rmt.query_remote_cmd("CONF:NST:TX:REPEAT_NUM " + NUM_GW_SENS_NUM_PKT.Value.ToString());
            rmt.query_remote_cmd("CONF:NST:TX:PAYLOAD_SIZE 16");
            string str_pl = "";
            for (int i = 0; i < 32; i++)
            {
                str_pl += "0";
            }
            rmt.query_remote_cmd("CONF:NST:TX:PAYLOAD 0x" + str_pl);
            rmt.query_remote_cmd(rmt.lora_conf_nst_tx_t_intv + " " + NUM_GW_TX_INTV.Value.ToString());
            string file_sens_full_path = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_SENS_RESULT_NAME_STR;
            invalidate_gw_auto_graph();

            ini my_ini_sens = new ini();
            my_ini_sens.INIFile(file_sens_full_path);

            string tfilename = file_sens_full_path.Replace(".ini", ".html");
            if (File.Exists(tfilename))
                try
                {
                    File.Delete(tfilename);
                }
                catch
                {

                }

            if (USE_LISTEN_THRD_IN_FUNC)
                listen_eth_thread_start();

            rwc.Dlg_Enable(BT_RUN_GW_AUTO_TEST, true);
            int j = 0, k = 0;
            for (j = 0; j < perf.GW_AUTO_NUM_FREQ; j++)
            {
                perf.num_gwt_nrt_testing_fidx = j;
                let_resize_do();
                // Abort is also checked once per frequency. Here k still holds the last SF index
                // of the previous frequency (0 before the first), and that line is cleared and
                // committed. break leaves the loop and falls through to the finish block with the
                // flag still clear.
                if (rwc.gAtest_flag == 0)
                {
                    init_gw_auto_sens_testing_mem_line(j, k);
                    update_tested_result_gw_sens_line_mem(j, k);
                    rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                    break;
                }
                if (get_gwt_test_enable_flag_ato_freq(j) == 1)
                {
                    RTB_GW_TESTING_LOG.Clear();
                    rmt.query_remote_cmd("CONF:RF:FREQ " + tFreq[j].ToString());
                    for (k = 0; k < perf.GW_AUTO_NUM_SF; k++)
                    {
                        int tmp = get_gwt_test_enable_flag_ato_sf(j, k);
                        // start_time is taken before the enable check, so it restarts for every SF
                        // index, including skipped ones.
                        start_time = Environment.TickCount;
                        if (tmp == 1)
                        {
                            init_gw_auto_sens_testing_mem_line(j, k);
                            set_cur_testing_item_color(j, k);
                            send_remote_cmd_gw_tx_sf_bw(k);
                            myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, "FREQ : " + tFreq[j].ToString("F4") + "\t" + get_gw_sf_str(k) + "\n");
                            myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, "\tPOW\tPER\n");
                            // p_comp is the result row and p_current the power, so row p_comp
                            // holds p_start + p_comp * p_step; for example, row 10 holds -130.
                            p_comp = 0;
                            p_current = p_start;
                            while (p_comp < size)
                            {
                                if (p_current > p_stop)
                                {
                                    break;
                                }
                                myDebug_msg("SENS_for loop pow " + p_current.ToString());
                                if (perf.gSkipGWtest_per_item == 1)
                                {
                                    init_gw_auto_sens_testing_mem_line(j, k);
                                    update_tested_result_gw_sens_line_mem(j, k);
                                    perf.gSkipGWtest_per_item = 0;
                                    break;
                                }
                                if (rwc.gAtest_flag == 0)
                                {
                                    init_gw_auto_sens_testing_mem_line(j, k);
                                    update_tested_result_gw_sens_line_mem(j, k);
                                    rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                    goto stop_test;
                                }
                                myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, "\t" + p_current.ToString());

                                rmt.query_remote_cmd("CONF:RF:TX_POW " + p_current.ToString());
                                Thread.Sleep(10);
                                // The row is marked measured before the burst, so a row whose
                                // burst fails partway still shows as tested.
                                perf.GW_SENS_TESTING_VAL[j, k, p_comp, 0] = 1.0F;

                                reset_RxPkCnt();

                                rmt.query_remote_cmd("EXEC:NST:TX:RUN");
                                // Same idle-then-settle wait as the RSSI sweep, but abort is
                                // checked on every poll, including inside the settling loop, so an
                                // abort is seen within about one second.
                                while (true)
                                {
                                    get_rx_gain_stat();
                                    w_flag = 0;
                                    if (rwc.gAtest_flag == 0)
                                    {
                                        init_gw_auto_sens_testing_mem_line(j, k);
                                        update_tested_result_gw_sens_line_mem(j, k);
                                        rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                        goto stop_test;
                                    }
                                    string w_Word_Value = rmt.query_remote_cmd("READ:NST:TX:STATUS?");
                                    Thread.Sleep(10);
                                    if (w_Word_Value.Contains("IDLE"))
                                    {
                                        if (rwc.gAtest_flag == 0)
                                        {
                                            init_gw_auto_sens_testing_mem_line(j, k);
                                            update_tested_result_gw_sens_line_mem(j, k);
                                            rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                            goto stop_test;
                                        }

                                        // The post-burst delay grows with the SF index: 700 ms for
                                        // index 0, 1400 ms for index 1, and so on.
                                        Thread.Sleep(700 * (k + 1));

                                        wW_idx = perf.gRxpkCnt;
                                        while (true)
                                        {
                                            if (rwc.gAtest_flag == 0)
                                            {
                                                init_gw_auto_sens_testing_mem_line(j, k);
                                                update_tested_result_gw_sens_line_mem(j, k);
                                                rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                                goto stop_test;
                                            }
                                            // Three polls with an unchanged packet count end the
                                            // wait; the counter accumulates rather than restarting
                                            // when packets arrive.
                                            if (wW_idx == perf.gRxpkCnt)
                                            {
                                                w_flag = w_flag + 1;
                                            }
                                            wW_idx = perf.gRxpkCnt;
                                            if (w_flag == 3)
                                            {
                                                break;
                                            }
                                            Thread.Sleep(1000);
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        if (rwc.gAtest_flag == 0)
                                        {
                                            init_gw_auto_sens_testing_mem_line(j, k);
                                            update_tested_result_gw_sens_line_mem(j, k);
                                            rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                            goto stop_test;
                                        }
                                        try
                                        {
                                            int.Parse(w_Word_Value);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        Thread.Sleep(1000);
                                    }
                                }

                                // PER is clamped to 0..1: 50 sent and 12 received gives (50 - 12)
                                // / 50 = 0.76.
                                if (perf.gRxpkCnt > num_pkt)
                                {
                                    perf.gRxpkCnt = num_pkt;
                                }
                                per = ((float)(num_pkt - perf.gRxpkCnt)) / ((float)num_pkt);
                                if (per <= 0.0F)
                                    per = 0.0F;
                                if (per > 1.0f)
                                    per = 1.0f;
                                // Sensitivity row layout: field 0 marks the row as measured, field
                                // 1 holds PER and field 2 holds the power used.
                                perf.GW_SENS_TESTING_VAL[j, k, p_comp, 0] = 1.0F;
                                perf.GW_SENS_TESTING_VAL[j, k, p_comp, 2] = p_current;
                                if (perf.gRxpkCnt <= num_pkt)
                                    perf.GW_SENS_TESTING_VAL[j, k, p_comp, 1] = (float)per;
                                else
                                    perf.GW_SENS_TESTING_VAL[j, k, p_comp, 1] = 1.0F;
                                LB_GW_AUTO_STAT.Text = tFreq[j].ToString("F4") + " " + get_gw_sf_str(k) + "\n@" + p_current.ToString() + "\nrcvpk=" + perf.gRxpkCnt.ToString();
                                myAddText(RTB_GW_TESTING_LOG, GW_AUTO_SBOX_SCR, "\t" + per.ToString("F3").Replace(gSepChar, ".") + "\n");
                                PN_SENS_VS_POW.Invalidate();
                                update_tested_result_gw_sens_line_mem(j, k);
                                perf.gSkipGWtest_per_item = 0;

                                /*******************************************************************/
                                /*                        sens test done                           */
                                /*******************************************************************/
                                update_tested_result_gw_sens_line_mem(j, k);
                                // After each step, writes all 41 rows of the item, sets its TESTED
                                // flag to 1 and records the elapsed seconds. Any exception is
                                // ignored, and the sweep moves on to the next power.
                                try
                                {
                                    save_gw_sens_result_sfdata_tofile(my_ini_sens, (double)NUM_GW_WANT_PLOSS.Value, (int)NUM_GW_SENS_NUM_PKT.Value, tFreq, j, k, perf.GW_SENS_TESTED_VAL);
                                    Thread.Sleep(1000);
                                    remov_wait_win();
                                    my_ini_sens.IniWriteValue("TESTED_FLAG", j.ToString() + "_" + k.ToString() + "_TESTED", 1);
                                    Thread.Sleep(500);
                                    set_gwnr_item_test_time(my_ini_sens, j, k, (Environment.TickCount - start_time) / 1000, TESTED);
                                    Thread.Sleep(500);
                                    perf.read_gwt_nrt_sens_data_done = 0;
                                }
                                catch (Exception)
                                {
                                }
                                // Advances both the row index and the power. The loop ends when
                                // the power passes p_stop or the rows reach size.
                                p_comp++;
                                p_current += p_step;
                            }
                        }
                    }
                }
            }
        // On abort, the item named by j and k is marked NOT_TESTED and its time recorded. Unlike
        // the RSSI finish, nothing is written to the sensitivity INI on normal completion.
        stop_test:
            BT_SKIP_GW_AUTO_SENS.Text = "SKIP";
            if (rwc.gAtest_flag == 0)
            {
                my_ini_sens.IniWriteValue("TESTED_FLAG", j.ToString() + "_" + k.ToString() + "_TESTED", NOT_TESTED);
                Thread.Sleep(500);
                set_gwnr_item_test_time(my_ini_sens, j, k, (Environment.TickCount - start_time) / 1000, NOT_TESTED);
                Thread.Sleep(500);
                perf.read_gwt_nrt_sens_data_done = 0;
            }

            save_ini_dut(PrjData.DutIniName, "");
            set_cur_testing_item_color(perf.GW_AUTO_NUM_FREQ, perf.GW_AUTO_NUM_SF);
            stop_timer_Curr_item_test_time();
        }

        /// <summary>
        /// Writes one frequency/SF item of a FOFS result array. The header keys are as in the
        /// sensitivity writer, followed by 81 sections named freq_sf_row whose TESTED, PER and FOFS
        /// keys come from fields 0, 1 and 2, all with dots as decimal separators. Exceptions are
        /// swallowed.
        /// </summary>
        private void save_gw_fofs_result_sfdata_tofile(ini my_ini, double pathloss, int num_pkt, double[] freq, int freq_idx, int sf_idx, double[,,,] RESULT)
        {
            try
            {
                my_ini.IniWriteValue("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString("F4").Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", "NUM_PKT", num_pkt.ToString());
                my_ini.IniWriteValue("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(gSepChar, "."));
                if (freq_idx < perf.GW_AUTO_NUM_FREQ && sf_idx < perf.GW_AUTO_NUM_SF)
                {
                    for (int n_pow = 0; n_pow < 81; n_pow++)
                    {
                        string section = freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + n_pow.ToString();
                        my_ini.IniWriteValue(section, "TESTED", RESULT[freq_idx, sf_idx, n_pow, 0].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(section, "PER", RESULT[freq_idx, sf_idx, n_pow, 1].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(section, "FOFS", RESULT[freq_idx, sf_idx, n_pow, 2].ToString().Replace(gSepChar, "."));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes every frequency/SF combination of the FOFS array, ignoring the enable flags, and
        /// swallows any exception.
        /// </summary>
        private void save_gw_fofs_result_tofile(ini my_ini, double pathloss, int num_pkt, double[] freq, double[,,,] RESULT)
        {
            try
            {
                for (int freq_idx = 0; freq_idx < perf.GW_AUTO_NUM_FREQ; freq_idx++)
                {
                    for (int sf_idx = 0; sf_idx < perf.GW_AUTO_NUM_SF; sf_idx++)
                    {
                        save_gw_fofs_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, freq_idx, sf_idx, RESULT);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes one frequency/SF item of a CW interference result. It stores the test conditions,
        /// a CW_TEST_F_INFO list of offset frequencies and specs taken from the upper half of
        /// tested_cond, and one section per tested condition. In each section TESTED is formatted
        /// as an integer, POW with one decimal and PER with two.
        /// </summary>
        private void save_gw_cw_inf_result_sfdata_tofile(ini my_ini, 
            double sig_ploss, double inf_ploss, double sig_pow, 
            int num_pkt, int plsize, int num_cw_fofs, double[,] tested_cond, 
            double[] freq, int freq_idx, int sf_idx, double[,,,] RESULT)
        {
            try
            {
                // Middle row of the condition table: with 21 conditions, (21 - 1) / 2 = 10, so
                // CW_TEST_F_INFO lists 11 entries, FREQ_0..FREQ_10 taken from rows 10..20.
                // tested_cond must have at least num_cw_fofs rows and two columns.
                int tx0pow_line_pkt = (num_cw_fofs - 1) / 2;
                int my_num_cw_fofs = tx0pow_line_pkt + 1;
                int my_num_prt = 0;
                my_ini.IniWriteValue("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString("F4").Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", "NUM_PKT", num_pkt.ToString());
                my_ini.IniWriteValue("TEST_COND", "PL_SIZE", plsize.ToString());
                my_ini.IniWriteValue("TEST_COND", "NUM_FREQ_OFS", num_cw_fofs.ToString().Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", "PATHLOSS", sig_ploss.ToString().Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", "INF_PLOSS", inf_ploss.ToString().Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_TESTED_POW", sig_pow.ToString().Replace(gSepChar, "."));
                my_ini.IniWriteValue("CW_TEST_F_INFO", "NUM_FREQ", my_num_cw_fofs.ToString());
                for (my_num_prt = 0; my_num_prt < my_num_cw_fofs; my_num_prt++)
                {
                    my_ini.IniWriteValue("CW_TEST_F_INFO", "FREQ_" + my_num_prt.ToString(), tested_cond[my_num_prt + tx0pow_line_pkt, 0].ToString().Replace(gSepChar, "."));
                    my_ini.IniWriteValue("CW_TEST_F_INFO", "SPEC_" + my_num_prt.ToString(), tested_cond[my_num_prt + tx0pow_line_pkt, 1].ToString().Replace(gSepChar, "."));
                }
                if (freq_idx < perf.GW_AUTO_NUM_FREQ)
                {
                    my_ini.IniWriteValue("FREQ_INFO", "FREQ_" + freq_idx.ToString(), freq[freq_idx].ToString("F4").Replace(gSepChar, "."));
                    if (sf_idx < perf.GW_AUTO_NUM_SF)
                    {
                        // Result sections cover every condition row from 0 to num_cw_fofs - 1, not
                        // only the half listed in CW_TEST_F_INFO.
                        for (int i_cond = 0; i_cond < num_cw_fofs; i_cond++)
                        {
                            my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i_cond.ToString(), "TESTED", RESULT[freq_idx, sf_idx, i_cond, 0].ToString("F0"));
                            my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i_cond.ToString(), "POW", RESULT[freq_idx, sf_idx, i_cond, 1].ToString("F1").Replace(gSepChar, "."));
                            my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i_cond.ToString(), "PER", RESULT[freq_idx, sf_idx, i_cond, 2].ToString("F2").Replace(gSepChar, "."));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
