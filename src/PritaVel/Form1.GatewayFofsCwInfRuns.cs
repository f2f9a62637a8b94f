/*
 * Runs two gateway receive measurements by sending text commands to the test set, blocking the
 * calling thread with sleeps and status polls. The offset sweep goes through each enabled
 * frequency and SF/bandwidth slot. It steps the system-clock offset from -40 to +40, sends a fixed
 * burst at each step and stores (sent − received)/sent in perf.GW_FOFS_TESTING_VAL. The interferer
 * search is entered once per enabled frequency by do_perf_gwt_nrt_cw_inf_test, which configures
 * the tone source first. For each slot and each row of perf.CW_INF_COND_TESTING it walks the tone
 * level in 10, 5 and 1 steps to find the highest level that still meets the target error rate.
 * Both read perf.gRxpkCnt as the received count, watch rwc.gAtest_flag to abort and write the INI
 * file after each step or slot.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using Newtonsoft.Json;

namespace PritaVel
{
    public partial class Form1 : Form
    {

	    //do_perf_gwt_nrt_freq_tol_test  GW TEST RCWAL-13177 (GW ROXY-45) RWC502x GW RX Sesitivity and Frequency Offset Tolerance test
        private void do_perf_gwt_nrt_freq_tol_test()
        {
            let_resize_do();

            // The PER-versus-offset panel is brought forward so the Invalidate calls inside the
            // sweep redraw a visible plot.
            PN_PER_VS_FOFFSET.Visible = true;
            PN_PER_VS_FOFFSET.BringToFront();

            begin_timer_Curr_item_test_time();
            // Records the start time under the frequency-tolerance item index;
            // stop_timer_Curr_item_test_time near the end closes the timing begun on the line
            // above.
            set_gwt_nrt_test_start_time(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX);

            Int32 pn = 0;
            Double per = 0.0;
            Int32 fofs = -40;
            // The range is inclusive: 40 − (−40) + 1 = 81 points, and row j of the result array
            // always holds offset -40 + j.
            Int32 fofs_start = -40, fofs_step = 1, fofs_stop = 40, fofs_num = fofs_stop - fofs_start + 1;
            Int32 numd = 0;
            Boolean abort_test = false;

            // The packet count is read once; the local copy is the divisor for every PER below,
            // even if the control changes during the run.
            Int32 test_pkt = (Int32)NUM_GW_FOFS_NUM_PKT.Value; perf.gGwFofsTestingPkt = test_pkt;

            Int32 ret_line, ic;

            string xx = "";

            Double[] freq_add = new double[4];
            // freq_add has four slots, so GW_AUTO_NUM_FREQ must not exceed 4 or this loop throws
            // IndexOutOfRangeException.
            for (int ji = 0; ji < perf.GW_AUTO_NUM_FREQ; ji++)  freq_add[ji] = (Double)perf.NumGwtNrtFreqVal[ji].Value;

            init_gw_auto_fofs_testing_mem();
            SetText(RTB_GW_AUTO_INFO, "");
            get_gwt_nrt_testing_header(GW_AUTO_SBOX_SCR, perf.PERF_GW_NST_FREQ_TOL_TEST_IDX);



            //CONF:NST:TX:REPEAT_NUM
            rmt.query_remote_cmd("CONF:NST:TX:REPEAT_NUM " + NUM_GW_FOFS_NUM_PKT.Value.ToString());

            //패킷사이즈 16 고정
            rmt.query_remote_cmd("CONF:NST:TX:PAYLOAD_SIZE 16");
            xx = "";
            // The payload is written as hex after "0x", two characters per byte, so 32 zero
            // characters match the 16-byte size set above.
            for (Int32 ji = 0; ji < 16 * 2; ji++) xx += "0";

            rmt.query_remote_cmd("CONF:NST:TX:PAYLOAD 0x" + xx);


            //FIXED TX PW
            rmt.query_remote_cmd("CONF:RF:TX_POW -100");

            // The command keyword comes from rmt.lora_conf_nst_tx_t_intv and the interval value
            // from NUM_GW_TX_INTV.
            rmt.query_remote_cmd(rmt.lora_conf_nst_tx_t_intv + " " + NUM_GW_TX_INTV.Value.ToString());

            // test_start_time is reset again at the start of each slot, so the times written to
            // the file are per slot.
            Int32 test_start_time = 0; ret_line = test_start_time = 0;

            // The result INI path is the DUT folder plus DUT name plus a fixed suffix; an .html
            // file of the same base name is deleted so an earlier report does not sit beside the
            // new data, and a failed delete is ignored.
            string fname = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_FOFS_RESULT_NAME_STR;
            ini inif = new ini();
            inif.INIFile(fname);

            string fname_dst = fname.Replace(".ini", ".html");
            if (File.Exists(fname_dst))
            {
                try { File.Delete(fname_dst); }
                catch { }
            }

            invalidate_gw_auto_graph();

            // The Ethernet listener thread is started here only when USE_LISTEN_THRD_IN_FUNC is
            // true.
            if (USE_LISTEN_THRD_IN_FUNC == true) listen_eth_thread_start();
            rwc.Dlg_Enable(BT_RUN_GW_AUTO_TEST, true);  

            ////////////////////////////////////////////////////////////////////////////////
            Int32 jj;
            for (jj = 0; jj < perf.GW_AUTO_NUM_FREQ; jj++)
            {
                // The current frequency index is published in perf.num_gwt_nrt_testing_fidx before
                // any abort or enable check.
                perf.num_gwt_nrt_testing_fidx = jj;
                // Abort check at frequency level: it clears and republishes one slot line, stops
                // transmission and leaves the frequency loop.
                if (rwc.gAtest_flag == 0)
                {
                    init_gw_auto_fofs_testing_mem_line(jj, numd);
                    update_tested_result_gw_fofs_line_mem(jj, numd); //
                    rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                    break; 
                }

                // Only frequencies whose enable flag equals 1 are measured; the others leave their
                // stored data untouched.
                if (get_gwt_test_enable_flag_ato_freq(jj) == 1)
                {
                    RTB_GW_TESTING_LOG.Clear();

                    rmt.query_remote_cmd("CONF:RF:FREQ " + freq_add[jj].ToString());

                    // numd selects the SF/bandwidth slot; the same index drives
                    // send_remote_cmd_gw_tx_sf_bw, get_gw_sf_str and the second index of the
                    // result array.
                    for (numd = 0; numd < perf.GW_AUTO_NUM_SF; numd++) //region selection
                    {
                        if (rwc.gAtest_flag == 0)
                        {
                            init_gw_auto_fofs_testing_mem_line(jj, numd);
                            update_tested_result_gw_fofs_line_mem(jj, numd); //
                            rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                            abort_test = true;
                            break;
                        }

                        if (get_gwt_test_enable_flag_ato_sf(jj, numd) == 1)
                        {
                            init_gw_auto_fofs_testing_mem_line(jj, numd);
                            // Clears the slot's stored line, highlights it, sends its SF and
                            // bandwidth settings, then starts the slot timer in milliseconds.
                            set_cur_testing_item_color(jj, numd);  send_remote_cmd_gw_tx_sf_bw(numd);      test_start_time = Environment.TickCount;  // msec

                            myAddText(RTB_GW_AUTO_INFO, GW_AUTO_SBOX_SCR, "FREQ : " + freq_add[jj].ToString("F4") + "\t" + get_gw_sf_str(numd) + "\n");
                            myAddText(RTB_GW_AUTO_INFO, GW_AUTO_SBOX_SCR, "\tF-OFS\tPER\n");

                            // 1 freq test start
                            fofs = fofs_start;
                            // fofs moves by fofs_step at the bottom of each pass, so the fofs >
                            // fofs_stop test matches the count limit and ends the sweep at +40.
                            for (Int32 j = 0; j < fofs_num; j++)
                            {
                                if (fofs > fofs_stop) break;
                                // A per-item skip clears this slot's results and consumes the
                                // request by resetting the flag to 0, then moves to the next slot
                                // without setting abort_test.
                                if (perf.gSkipGWtest_per_item == 1) { init_gw_auto_fofs_testing_mem_line(jj, numd); update_tested_result_gw_fofs_line_mem(jj, numd); perf.gSkipGWtest_per_item = 0; break; }
                                if (rwc.gAtest_flag == 0)
                                {
                                    init_gw_auto_fofs_testing_mem_line(jj, numd);
                                    update_tested_result_gw_fofs_line_mem(jj, numd); //
                                    rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                    abort_test = true;
                                    break;
                                }

                                // offset settings
                                rmt.query_remote_cmd("CONF:RF:SYSCLK_OFFSET " + fofs.ToString("F0"));
                                myAddText(RTB_GW_AUTO_INFO, GW_AUTO_SBOX_SCR, "\t" + fofs.ToString("F0"));
                                // Column 0 of a row is its tested mark, column 1 its PER and
                                // column 2 its offset; the mark is set before the burst and again
                                // after it.
                                perf.GW_FOFS_TESTING_VAL[jj, numd, j, 0] = 1.0;

                                // The received count is cleared right before RUN so gRxpkCnt holds
                                // only packets from this burst.
                                reset_RxPkCnt();
                                rmt.query_remote_cmd("EXEC:NST:TX:RUN");

                                // Polls the transmit status once a second until the test set
                                // reports IDLE, checking the abort flag on every pass.
                                while (true)
                                {
                                    ic = 0; get_rx_gain_stat();
                                    if (rwc.gAtest_flag == 0)
                                    {
                                        init_gw_auto_fofs_testing_mem_line(jj, numd);
                                        update_tested_result_gw_fofs_line_mem(jj, numd); //
                                        rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                        abort_test = true;
                                        break;
                                    }

                                    string tx_status = rmt.query_remote_cmd("READ:NST:TX:STATUS?");
                                    if (tx_status.Contains("IDLE"))
                                    {
                                        // After the burst ends, the wait before counting grows
                                        // with the slot: 700 ms for slot 0, 2800 ms for slot 3,
                                        // giving late packets time to arrive.
                                        Thread.Sleep(700 * (numd + 1));
                                        Int32 iw = perf.gRxpkCnt;
                                        // Settling loop: ic counts one-second readings where
                                        // gRxpkCnt did not change and is never reset when it does
                                        // change, so the loop ends at the third unchanged reading,
                                        // not necessarily three in a row.
                                        while (true)
                                        {
                                            if (iw == perf.gRxpkCnt) { ic++; }
                                            iw = perf.gRxpkCnt;
                                            if (ic == 3)
                                            {
                                                break;
                                            }
                                            Thread.Sleep(1000); //1000
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        // Any reply other than IDLE leads to another one-second
                                        // wait and poll; a reply that is not an integer is caught
                                        // here and does not end the loop.
                                        try
                                        {
                                            Int32 temp3 = Int32.Parse(tx_status);
                                        }
                                        catch (Exception e)
                                        {
                                        }
                                    }
                                    Thread.Sleep(1000);
                                }
                                if (abort_test) break;
                                // save testing result 

                                if (perf.gRxpkCnt > test_pkt) perf.gRxpkCnt = test_pkt;

                                // PER = (sent − received)/sent with received already clamped to
                                // the burst size: 100 sent and 97 received gives 0.03. The
                                // division is done in single precision.
                                per = (Single)(test_pkt - perf.gRxpkCnt) / (Single)(test_pkt);
                                if (per <= 0.0) per = 0.0;

                                // update
                                 perf.GW_FOFS_TESTING_VAL[jj, numd, j, 0] = 1.0;
                                 // Storing the offset in column 2 lets the plot and the saved file
                                 // place each point without recomputing it from j.
                                 perf.GW_FOFS_TESTING_VAL[jj, numd, j, 2] = fofs;
                                if(perf.gRxpkCnt<=test_pkt)
                                   perf.GW_FOFS_TESTING_VAL[jj, numd, j, 1] = per;
                                else 
                                    perf.GW_FOFS_TESTING_VAL[jj, numd, j, 2] = 0.0;

                                LB_GW_AUTO_STAT.Text = freq_add[jj].ToString("F4") + " " + get_gw_sf_str(numd) + "\n@Fofs=" + fofs.ToString() + "\nRCVpk=" + perf.gRxpkCnt.ToString() +
                                    "\nPER=" + per.ToString();

                                // gSepChar, the culture's decimal separator, is replaced by "." so
                                // the log always shows a point separator.
                                myAddText(RTB_GW_AUTO_INFO, GW_AUTO_SBOX_SCR, "\t" + per.ToString("F3").Replace(gSepChar, ".") + "\n");

                                PN_PER_VS_FOFFSET.Invalidate();

                                // Memory is refreshed here for the plot and again inside the try
                                // block before the file write.
                                update_tested_result_gw_fofs_line_mem(jj, numd);  //memory up.

                                try
                                {
								   update_tested_result_gw_fofs_line_mem(jj, numd);
                                   // The tested flag key has the form "<freq>_<slot>_TESTED"; it
                                   // and the whole slot data are rewritten after every offset
                                   // step, so an interrupted sweep still leaves its finished
                                   // points in the file.
                                   inif.IniWriteValue("TESTED_FLAG", jj.ToString() + "_" + numd.ToString() + "_TESTED", 1);
                                   Thread.Sleep(500);
                                   set_gwnr_item_test_time(inif, jj, numd, (Environment.TickCount - test_start_time) / 1000, TESTED); //sscond
                                   Thread.Sleep(500);
                                   // Saves with the wanted-path-loss value and packet count; the
                                   // array passed is perf.GW_FOFS_TESTED_VAL.
                                   save_gw_fofs_result_sfdata_tofile(inif, (Double)NUM_GW_WANT_PLOSS.Value, (Int32)NUM_GW_FOFS_NUM_PKT.Value, freq_add, jj, numd, perf.GW_FOFS_TESTED_VAL);
                                   Thread.Sleep(2000);
                                   // The done flag is cleared after each save; any exception while
                                   // saving is swallowed so the sweep continues.
                                   perf.read_gwt_nrt_per_fofs_data_done = 0; // save done clear
                                }
                                catch (Exception ye)
                                {
                                }

                                // pn counts completed points; the offset advances by one step,
                                // matching row j + 1.
                                pn++; fofs = fofs + fofs_step;

                            } // perf loop end per freq range
                            // abort_test is rechecked at each loop level so one abort unwinds the
                            // offset, slot and frequency loops in turn.
                            if (abort_test) break;
                        }
                    } // for for end (region loop)
                    if (abort_test) break;
                }
            } //for for end (range loop)

            if (rwc.gAtest_flag == 0)
            {
                // On abort, the NOT_TESTED flag goes to the key built from jj and numd as they
                // stood when the loops ended; for example, an abort during frequency 1, slot 2
                // writes "1_2_TESTED".
                inif.IniWriteValue("TESTED_FLAG", jj.ToString() + "_" + numd.ToString() + "_TESTED", NOT_TESTED);
                Thread.Sleep(500);
                set_gwnr_item_test_time(inif, jj, numd, (Environment.TickCount - test_start_time) / 1000, NOT_TESTED); //sscond
                Thread.Sleep(500);
                perf.read_gwt_nrt_per_fofs_data_done = 0; // save done clear
            }

            save_ini_dut(PrjData.DutIniName, "");

            // Passing the counts themselves gives indices beyond any real item, unlike the
            // per-slot calls above.
            set_cur_testing_item_color(perf.GW_AUTO_NUM_FREQ, perf.GW_AUTO_NUM_SF);

            // measure test time 
            stop_timer_Curr_item_test_time();

            // show result graph
            PN_PER_VS_FOFFSET.Show();
            PN_PER_VS_FOFFSET.BringToFront();
            // The clock offset is returned to 0 so later tests do not run at the last swept value,
            // +40 after a full sweep.
            rmt.query_remote_cmd("CONF:RF:SYSCLK_OFFSET 0");
        }




        //do_perf_gw_cw_inf_sf_sub_test(int freq_idx, double freq)
        private void do_perf_gw_cw_inf_sf_sub_test(int freq_idx, double fc)
        {
            let_resize_do();
            PN_CW_INF_RESULT.BringToFront();

            string fname = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_CW_INF_RESULT_NAME_STR;
            // One start time covers the whole frequency, so the time saved for each slot counts
            // from the start of this frequency, not from the slot.
            int test_start_time = Environment.TickCount;  // msec

            // Row count is 2n − 1, capped at 41: a control value of 5 gives 9 rows, and 21 or more
            // gives 41. Rows index perf.CW_INF_COND_TESTING.
            int test_pnum = (int)NUM_CW_INF_FREQ_NUMBER.Value * 2 - 1;
            if (test_pnum > 41) test_pnum = 41;

            int test_pkcnt = (int)NUM_CW_INF_NUM_PKT.Value;
            double test_target_per = (Double)NUM_CW_INF_TARGET_PER.Value;

            // freqChange keeps the carrier, because fc is reused below as the interferer frequency
            // for each row.
            double freqChange = fc;
            Double trial_pow = 0.0;
            int trial_dir = 1, p_retry = 1;
            double pstep = 0.0;
            double last_test_power = 0.0;
            double last_test_per = 0.0;
            Boolean abort_test = false;

            int sd_idx;
            Int32 ic;
            double recv_pck_cnt;
            Int32 txpkcnt, tx_cnt = 0;

            Double[] freq_add = new double[4];
            for (int k = 0; k < perf.GW_AUTO_NUM_FREQ; k++) freq_add[k] = (Double)perf.NumGwtNrtFreqVal[k].Value;

            set_cur_testing_item_color(freq_idx, 0); // OK1

            string xx = "";

            ini inif = new ini();
            inif.INIFile(fname);

            string fname_dst = fname.Replace(".ini", ".html");
            if (File.Exists(fname_dst))
            {
                try { File.Delete(fname_dst); }
                catch { }
            }
            // The tone output is switched on before the slot loop; it is switched off only on
            // abort.
            rmt.query_remote_cmd("CONF:RWC2020:RF_OUT ON");
            rwc.Dlg_Enable(BT_RUN_GW_AUTO_TEST, true);


            // Maps sd_idx to its start-power control in the order SF7 to SF12, SF8_500, SF7_250,
            // FSK, so GW_AUTO_NUM_SF must not exceed 9.
            NumericUpDown[] numeric_inf_power_sf = { NUM_CW_INF_POWER_SF7, NUM_CW_INF_POWER_SF8, NUM_CW_INF_POWER_SF9, NUM_CW_INF_POWER_SF10, NUM_CW_INF_POWER_SF11, NUM_CW_INF_POWER_SF12, NUM_CW_INF_POWER_SF8_500, NUM_CW_INF_POWER_SF7_250, NUM_CW_INF_POWER_FSK };

            for(sd_idx = 0;sd_idx<perf.GW_AUTO_NUM_SF; sd_idx++)
            {
                if(get_gwt_test_enable_flag_ato_sf(freq_idx, sd_idx) == 1)
                {
                    init_gw_auto_cw_inf_testing_mem_line(freq_idx, sd_idx);
                    set_cur_testing_item_color(freq_idx, sd_idx);  send_remote_cmd_gw_tx_sf_bw(sd_idx);


                    // pow_start is the wanted-signal power for this slot; the interferer is sent
                    // at pow_start + trial_pow, so trial_pow is a level relative to the wanted
                    // signal.
                    Double pow_start = (Single)numeric_inf_power_sf[sd_idx].Value;
                    rmt.query_remote_cmd("CONF:RF:TX_POW " + pow_start.ToString("F2").Replace(gSepChar, "."));


                    myAddText(RTB_GW_AUTO_INFO, GW_AUTO_SBOX_SCR, "FREQ : " + freq_add[freq_idx].ToString("F4") + "\t" + get_gw_sf_str(sd_idx) + "\n");
                    myAddText(RTB_GW_AUTO_INFO, GW_AUTO_SBOX_SCR, "\tINF \tFREQ\tPOW\tPER\tP/F\n");
                    // skip_item lets the slot loop skip the file save when the operator skipped
                    // this slot.
                    Boolean skip_item = false;
                    // 1 freq test start
                    for (int j = 0; j < test_pnum; j++)
                    {
                        if (perf.gSkipGWtest_per_item == 1) { init_gw_auto_adj_tested_mem_line(freq_idx, sd_idx); update_tested_result_gw_cw_inf_line_mem(freq_idx, sd_idx); perf.gSkipGWtest_per_item = 0; skip_item = true; break; }
                        if (rwc.gAtest_flag == 0)
                        {
                            init_gw_auto_adj_tested_mem_line(freq_idx, sd_idx);
                            update_tested_result_gw_cw_inf_line_mem(freq_idx, sd_idx);
                            abort_test = true;
                            break;
                        }



                        // The search state is reset per row; p_retry 0 makes the first pass choose
                        // a step of 10.
                        p_retry = 0;
                        trial_dir = 1;
                        recv_pck_cnt = 1.0;
                        pstep = 0.0;

                        // The interferer frequency is the carrier plus the row's column 0 offset.
                        // The row's column 1 is both the starting relative level and the PASS
                        // threshold used when the row is logged.
                        fc = freqChange + perf.CW_INF_COND_TESTING[j, 0]; //INF FREQ
                        trial_pow = (Double)perf.CW_INF_COND_TESTING[j, 1];

                        myAddText(RTB_GW_AUTO_INFO, GW_AUTO_SBOX_SCR, "\t" + perf.CW_INF_COND_TESTING[j, 0].ToString("F1").Replace(gSepChar, "."));

                        rmt.query_remote_cmd("CONF:RWC2020:FREQUENCY " + fc.ToString());
                        // last_comp_power holds the direction of the previous step,
                        // complete_power_value marks the fine phase and pstep_div_counter limits
                        // the number of 1-step passes.
                        Double last_comp_power = 1.0;
                        Int32 pstep_div_counter = 0;
                        Int32 complete_power_value = 0;
                        last_test_per = 0.0;
                        last_test_power = 0.0;
                        while (true)
                        {
                            get_rx_gain_stat();
                            Int32 ret = 0;
                            // While a row is searched its tested mark is -1 and column 1 shows the
                            // current trial level, so the redraw shows progress.
                            perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.TESTED_FALG_IDX] = (Double)(-1.0);
                            perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, 1] = (Single)trial_pow;
                            PN_CW_INF_RESULT.Invalidate();
                            Thread.Sleep(100);

                            // The middle row, for example j = 4 when there are 9 rows, is not
                            // measured; it is recorded as relative level 10.0 with PER 0.10.
                            if (j == test_pnum / 2) { last_test_per = 0.10f; last_test_power = 10.0; break; } //nofofs

                            if(trial_pow > 110.0)
                            {
                                trial_pow = 110.0; // 110.0 for tunning
                            }
                            
                            richTextBox1.Clear();
                            if (rwc.gAtest_flag == 0)
                            {
                                init_gw_auto_cw_inf_testing_mem_line(freq_idx, sd_idx);
                                update_tested_result_gw_cw_inf_line_mem(freq_idx, sd_idx);
                                rmt.query_remote_cmd("CONF:RWC2020:RF_OUT OFF");
                                rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                abort_test = true;
                                break;
                            }
                            // The search for this row ends if the absolute interferer power would
                            // fall below -100.
                            if (pow_start + trial_pow < -100.0) break;
                            rmt.query_remote_cmd("CONF:RWC2020:POWER " + (pow_start + trial_pow).ToString());
                            rmt.query_remote_cmd("CONF:RWC2020:RF_OUT ON");
                            Thread.Sleep(10);

                            ret = 0;
                            // Waits for the ALC lock for up to 10 queries, about 9 seconds, then
                            // runs the burst whether or not the lock was reported.
                            while (true)
                            {
                                if (rmt.query_remote_cmd("READ:RWC2020:ALC_LOCK?").Contains("ON")) break;

                                ret++;
                                if (ret == 10) break;

                                Thread.Sleep(1000);
                            }

                            reset_RxPkCnt();
                            rmt.query_remote_cmd("EXEC:NST:TX:RUN");
                            Thread.Sleep(10);
                            while (true)
                            {
                                // From here recv_pck_cnt holds an error rate, not a packet count.
                                recv_pck_cnt = 0.0; ic = 0;
                                if (rwc.gAtest_flag == 0)
                                {
                                    init_gw_auto_cw_inf_testing_mem_line(freq_idx, sd_idx);
                                    update_tested_result_gw_cw_inf_line_mem(freq_idx, sd_idx);
                                    rmt.query_remote_cmd("CONF:RWC2020:RF_OUT OFF");
                                    rmt.query_remote_cmd("EXEC:NST:TX:STOP");
                                    abort_test = true;
                                    break;
                                }

                                string tx_status = rmt.query_remote_cmd("READ:NST:TX:STATUS?");
                                Thread.Sleep(10);
                                if (tx_status.Contains("IDLE"))
                                {
                                    txpkcnt = perf.gRxpkCnt;
                                    // An interim PER for the label only; the stored value is
                                    // computed again after the count settles.
                                    recv_pck_cnt = (Single)(test_pkcnt - perf.gRxpkCnt) / (Single)(test_pkcnt);
                                    LB_GW_AUTO_STAT.Text = freq_add[freq_idx].ToString("F4").Replace(gSepChar, ".") + ", fOfs=" + perf.CW_INF_COND_TESTING[j, 0].ToString() + "\nTrialCnt=" + p_retry.ToString() + "\nTesting Pow=" + trial_pow.ToString("F0") + "\nPstep=" + (pstep * trial_dir).ToString("F0") +
                                        "\nTxCnt=" + test_pkcnt.ToString("F0") + "\nPER=" + recv_pck_cnt.ToString("F2").Replace(gSepChar, ".");
                                    // Same settling rule as the offset sweep: the loop ends at the
                                    // third one-second reading with an unchanged count, not
                                    // necessarily three in a row.
                                    do
                                    {
                                        Thread.Sleep(1000);
                                        if (txpkcnt == perf.gRxpkCnt) ic++;
                                        txpkcnt = perf.gRxpkCnt;
                                    } while (ic != 3);
                                    break;
                                }
                                else
                                {
                                    tx_cnt = 0;
                                    try
                                    {
                                        // A non-IDLE reply is read as the number sent so far,
                                        // giving a running PER: 40 sent and 38 received is 0.05.
                                        // If parsing fails, the burst size is used as the sent
                                        // count.
                                        tx_cnt = Int32.Parse(tx_status);
                                        recv_pck_cnt = (Double)((Double)tx_cnt - (Double)perf.gRxpkCnt) / tx_cnt;

                                        LB_GW_AUTO_STAT.Text = freq_add[freq_idx].ToString("F4").Replace(gSepChar, ".") + ", fOfs=" + perf.CW_INF_COND_TESTING[j, 0].ToString() + "\nTrialCnt=" + p_retry.ToString() + "\nTesting Pow=" + trial_pow.ToString("F0") + "\nPstep=" + (pstep * trial_dir).ToString("F0") +
                                            "\nTxCnt=" + tx_cnt.ToString("F0") + "\nPER=" + recv_pck_cnt.ToString("F2").Replace(gSepChar, ".");
                                    }
                                    catch (Exception e)
                                    {
                                        tx_cnt = test_pkcnt;
                                    }
                                    Thread.Sleep(1000);
                                }
                            }
                            if (abort_test) break;
                            if (perf.gRxpkCnt > test_pkcnt)
                                perf.gRxpkCnt = test_pkcnt;

                            // Final PER with the count clamped to the burst size and the result
                            // held at or above 0; the button turns orange-red when the target is
                            // missed.
                            recv_pck_cnt = (Double)(test_pkcnt - perf.gRxpkCnt) / (Double)(test_pkcnt);
                            if (recv_pck_cnt <= 0.0) recv_pck_cnt = 0.0;

                            if (recv_pck_cnt > test_target_per) BT_RESET_RXPK_CNT.BackColor = Color.OrangeRed;
                            else BT_RESET_RXPK_CNT.BackColor = Color.CornflowerBlue;

                            LB_GW_AUTO_STAT.Text = freq_add[freq_idx].ToString("F4").Replace(gSepChar, ".") + ", fOfs=" + perf.CW_INF_COND_TESTING[j, 0].ToString() + "\nTrialCnt=" + p_retry.ToString() + "\nTesting Pow=" + trial_pow.ToString("F0") + "\nPstep=" + (pstep * trial_dir).ToString("F0") +
                                        "\nTxCnt=" + tx_cnt.ToString("F0") + "\nPER=" + (recv_pck_cnt).ToString("F2").Replace(gSepChar, ".");

                            // In the fine phase trial_dir still equals last_comp_power, the
                            // direction that led to this level. A failing step up ends the row and
                            // keeps the last passing level; a passing step down stores this level
                            // and ends it.
                            if (complete_power_value == 1)
                            {
                                if (last_comp_power == -1 && trial_dir == 1 && recv_pck_cnt > test_target_per || last_comp_power == 1 && trial_dir == 1 && recv_pck_cnt > test_target_per)
                                {
                                    break;
                                }
                                if (last_comp_power == -1 && trial_dir == -1 && recv_pck_cnt <= test_target_per)
                                {
                                    perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.PER_VALUE_IDX] = recv_pck_cnt; //STAT
                                    perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.POWER_VALUE_IDX] = trial_pow;
                                    last_test_power = trial_pow;
                                    last_test_per = recv_pck_cnt;
                                    break;
                                }
                            }

                            perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.PER_VALUE_IDX] = recv_pck_cnt; //STAT
                            perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.POWER_VALUE_IDX] = trial_pow;


                            // A failing level turns the next step downward; a passing level turns
                            // it upward and becomes the best passing result so far.
                            if (recv_pck_cnt > test_target_per) trial_dir = -1;
                            else
                            {
                                trial_dir = 1;
                                last_test_power = trial_pow;
                                last_test_per = recv_pck_cnt;
                            }

                            LB_GW_AUTO_STAT.Text = freq_add[freq_idx].ToString("F4").Replace(gSepChar, ".") + ", fOfs=" + perf.CW_INF_COND_TESTING[j, 0].ToString() + "\nTrialCnt=" + p_retry.ToString() + "\nTesting Pow=" + trial_pow.ToString("F0") + 
                                "\nPER=" + recv_pck_cnt.ToString("F2").Replace(gSepChar, ".");
                            // pstep calculation...
                            if (p_retry == 0)
                            {
                                pstep = 10;
                            }
                            else if (p_retry > 0)
                            {
                                // Steps stay at 10 while the direction holds and drop to 5 at the
                                // first reversal; after one 5-step they become 1. For example,
                                // from 30 the levels pass at 40, fail at 50, pass at 45 and fail
                                // at 46, so the result is 45.
                                if (pstep == 10.0)
                                {
                                    if (trial_dir != last_comp_power)
                                        pstep = 5.0;
                                    else
                                        pstep = 10.0;
                                }
                                else if (pstep == 5.0)
                                {
                                    pstep = 1.0;
                                    complete_power_value = 1;
                                }
                                else if (pstep == 1.0)
                                {
                                    complete_power_value = 1;
                                    pstep_div_counter++;
                                }
                                // Once more than 15 passes have been made at step 1, the row ends
                                // with whatever was last recorded as passing.
                                if (pstep_div_counter > 15)
                                    break;
                            }
                            last_comp_power = trial_dir;
                            PN_CW_INF_RESULT.Invalidate();
                            trial_pow = trial_pow + trial_dir * pstep;
                            // A next level above 110 or below 10 ends the row, storing the last
                            // passing level and its PER.
                            if (trial_pow > 110.0 || trial_pow < 10.0)
                            {//start range
                                perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.POWER_VALUE_IDX] = 
                                    last_test_power;
                                perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.PER_VALUE_IDX] = last_test_per;
                                break;
                            }
                            p_retry++;
                        } // trial result end 
                        if (abort_test) break;

                        // Fine-phase markers are reset before the next row; last_test_power and
                        // last_test_per are reset at the start of each row.
                        complete_power_value = 0;
                        pstep_div_counter = 0;
                        BT_RESET_RXPK_CNT.BackColor = Color.White;
                        perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.TESTED_FALG_IDX] = TESTED;
                        perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.POWER_VALUE_IDX] = last_test_power;
                        perf.CW_INF_TESTING_VAL[freq_idx, sd_idx, j, perf.PER_VALUE_IDX] = last_test_per;

                        // PASS when the last passing level is at least the row's starting level; a
                        // row that never passed keeps level 0 and logs FAIL.
                        myAddText(RTB_GW_AUTO_INFO, GW_AUTO_SBOX_SCR, "\t" + last_test_power.ToString("F1").Replace(gSepChar, ".") + "\t" + last_test_per.ToString("F2").Replace(gSepChar, ".") + "\t" + (last_test_power < perf.CW_INF_COND_TESTING[j, 1] ? "FAIL" : "PASS") + "\n");
                        PN_CW_INF_RESULT.Invalidate();

                        Thread.Sleep(100);

                    }
                    if (abort_test) break;
                    if (skip_item) continue;
                    // Saves the slot after all rows, with path losses, start power, packet count,
                    // payload size, offset count and the condition table; exceptions are swallowed
                    // so the next slot still runs.
                    try
                    {
					   update_tested_result_gw_cw_inf_line_mem(freq_idx, sd_idx);
                       inif.IniWriteValue("TESTED_FLAG", freq_idx.ToString() + "_" + sd_idx.ToString() + "_TESTED", TESTED);
                       Thread.Sleep(500);
                       set_gwnr_item_test_time(inif, freq_idx, sd_idx, (Environment.TickCount - test_start_time) / 1000, TESTED); //sscond
                       Thread.Sleep(500);
                       save_gw_cw_inf_result_sfdata_tofile(inif, (Double)NUM_GW_WANT_PLOSS.Value, (Double)NUM_CW_INF_UNWANT_PLOSS.Value, pow_start, (Int32)NUM_CW_INF_NUM_PKT.Value, (Int32)NUM_CW_INF_PL_SIZE.Value, perf.gNum_cw_inf_fofs, perf.CW_INF_COND_TESTED, freq_add, freq_idx, sd_idx, perf.CW_INF_TESTING_VAL);
                       Thread.Sleep(3000); //required
                       perf.read_gwt_nrt_cwinf_data_done = 0; // save done clear
                    }
                    catch (Exception ye)
                    {
                    }

                }
            }
            try
            {
                // On abort, NOT_TESTED is recorded for the key built from freq_idx and the sd_idx
                // value at loop exit.
                if (rwc.gAtest_flag == 0)
                {
                    set_gwnr_item_test_time(inif, freq_idx, sd_idx, (Environment.TickCount - test_start_time) / 1000, NOT_TESTED); //sscond
                    Thread.Sleep(500);
                    inif.IniWriteValue("TESTED_FLAG", freq_idx.ToString() + "_" + sd_idx.ToString() + "_TESTED", 0);
                    Thread.Sleep(500);
                    perf.read_gwt_nrt_cwinf_data_done = 0; // save done clear
                }
            }
            catch (Exception ye)
            {
            }
            // The DUT INI is saved and the highlight is moved to indices past the last item after
            // every frequency, aborted or not.
            save_ini_dut(PrjData.DutIniName, "");
            set_cur_testing_item_color(perf.GW_AUTO_NUM_FREQ, perf.GW_AUTO_NUM_SF);

        }

        /// <summary>
        /// Configures the tone source and packet burst once, then runs the interferer search for
        /// each enabled frequency through do_perf_gw_cw_inf_sf_sub_test.
        /// </summary>
        private void do_perf_gwt_nrt_cw_inf_test()
        {
         
            begin_timer_Curr_item_test_time();

            RTB_GW_TESTING_LOG.Clear();
            set_gwt_nrt_test_start_time(perf.PERF_GW_NST_CW_INF_TEST_IDX);

            RTB_GW_AUTO_INFO.Clear();
            get_gwt_nrt_testing_header(GW_AUTO_SBOX_SCR, perf.PERF_GW_NST_CW_INF_TEST_IDX);
            rwc.Dlg_Enable(BT_RUN_GW_AUTO_TEST, true); //auto test on

            perf.gGwCwTestingPkt = (Int32)NUM_CW_INF_NUM_PKT.Value;
            // The interferer is set to a single tone before any power or frequency is applied in
            // the sub-test.
            rmt.query_remote_cmd("CONF:RWC2020:OP_MODE SINGLE_TONE");
            rmt.query_remote_cmd("CONF:NST:TX:PAYLOAD_SIZE " + NUM_CW_INF_PL_SIZE.Value.ToString());

            string xx = "";
            // Payload hex has two zero characters per byte: a size of 20 gives "0x" followed by 40
            // zeros.
            for (Int32 ji = 0; ji < (int)NUM_CW_INF_PL_SIZE.Value * 2; ji++) xx += "0";

            rmt.query_remote_cmd("CONF:NST:TX:PAYLOAD 0x" + xx);
            rmt.query_remote_cmd("CONF:NST:TX:REPEAT_NUM " + NUM_CW_INF_NUM_PKT.Value.ToString());

            // The unwanted-path-loss value goes to the interferer path; the wanted path loss is
            // only written to the result file.
            rmt.query_remote_cmd("CONF:RWC2020:PATH_LOSS " + NUM_CW_INF_UNWANT_PLOSS.Value.ToString());

            rmt.query_remote_cmd(rmt.lora_conf_nst_tx_t_intv + " " + NUM_GW_TX_INTV.Value.ToString());

            rmt.query_remote_cmd("CONF:RWC2020:CH_POW 0 0");

            invalidate_gw_auto_graph();
            PN_CW_INF_RESULT.Invalidate();

            if (USE_LISTEN_THRD_IN_FUNC == true) listen_eth_thread_start();

            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                // An abort ends the frequency loop here; the sub-test handles its own abort inside
                // a frequency.
                if (rwc.gAtest_flag == 0)
                {
                    break;
                }

                //3-1 freq SELECTED?
                
                if (get_gwt_test_enable_flag_ato_freq(i) == 1)
                {
                    perf.num_gwt_nrt_testing_fidx = i;

                    // The carrier comes from perf.gGwtNrtRxFreq, indexed by the selected sub-band
                    // and the frequency index, with 4 decimals and a point separator; the same
                    // value is passed as the sub-test's carrier.
                    rmt.query_remote_cmd("CONF:RF:FREQ " + perf.gGwtNrtRxFreq[CB_GWT_NRT_US_SUBBD.SelectedIndex,i].ToString("F4").Replace(gSepChar, "."));

                    do_perf_gw_cw_inf_sf_sub_test(i, (Double)perf.gGwtNrtRxFreq[CB_GWT_NRT_US_SUBBD.SelectedIndex, i]);
                }
                
            }

            
            

            // A one-second pause comes before the DUT INI save and the timer stop that end the
            // run.
            Thread.Sleep(1000);
            save_ini_dut(PrjData.DutIniName, "");

            // measure test time 
            stop_timer_Curr_item_test_time();
        }
    }
}
