/*
 * Runs one transmit-power test item against the radio tester, for either an end device or a
 * gateway, chosen by the text of the DUT type label. The method clears stored results and
 * configures the instrument with remote text commands. It starts the link, waits for activation,
 * then polls the measurement status until it reports IDLE, reading live per-channel averages while
 * it is BUSY. Afterwards it checks minimum, maximum and average power against the limit fields,
 * writes the report, saves it as RTF and stores the results in shared perf and rwc state. Stop and
 * skip flags are checked between nearly every instrument call, and the bookkeeping at the end runs
 * on every path except the early return.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CefSharp.WinForms;
using CefSharp;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// test_iter indexes the per-item tables for labels, limits and pass/fail. Subtracting
        /// IDX_STT_OF_POW or IDX_END_OF_RX2 turns it into a row of the power result arrays. The
        /// method blocks for long stretches in Thread.Sleep, and it reads and writes controls only
        /// through GetText, SetText and the rwc.Dlg_* helpers.
        /// </summary>
        private void do_perf_tx_pow(int test_iter)
        {
            // Shows the channel mask and RX2 frequency controls and sets the mask checkboxes from
            // the stored end-device target mask. This keeps the panel in step with the mask later
            // sent as TARGET_CH_MASK.
            show_ch_mask_and_rx2_freq_vis_in_perftab();
            change_target_mask_ck(perf.gPERF_POW_ED_TARGET_MASK_VAL);

            // The per-item elapsed timer starts here and is stopped at the end of the method; its
            // label text goes into the report as ELAPSED TIME.
            rwc.gCurrItemEstTime = 0;
            begin_timer_Curr_item_test_time();
            UpdateEstTimeInfo();

            SetText(LB_PERF_TESTING_PROC, "");

            //--------------------------------------------------
            perf.LORA_PERF_MEASURING_POW_IDX = test_iter - perf.IDX_END_OF_RX2 + 1;

            int i = 0;
            int enum_idx = 0;
            int tmr = 30;

            // aa holds this item's starting progress percentage; it is reused at 468 as the base
            // for the end-of-item progress.
            double aa = 0;
            double target_p = 0;
            double min_lim_p = 0;
            double max_lim_p = 0;
            // Both start far below any real reading. In the CW path, a value still below -150 when
            // the report is written prints as NA and fails its limit check.
            double max_p = -100000;
            double min_p = -100000;
            double avg_p = 0;
            int ff1 = 0;
            int ff2 = 0;
            int ff3 = 0;

            // The channel count decides how many rows are cleared, queried and printed; it is read
            // again just before polling.
            int num_ch = get_pow_ch_nums();

            //------------ init the data container
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                for (i = 0; i < num_ch; i++)
                {
                    perf.LORA_PERF_MEASURED_CH_AV[test_iter - perf.IDX_END_OF_RX2, i] = -1000;
                }

            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // The gateway branch clears the whole NUM_PERF_POW_CH_MAX array, not just num_ch
                // entries, so no value from an earlier run with more channels survives.
                for (i = 0; i < perf.NUM_PERF_POW_CH_MAX; i++)
                {
                    perf.LORA_PERF_GW_MEASURED_CH_AV[i] = -1000;
                }
            }
            //-------------------------------------------------------------
            perf.gPerfPerTestItemIdx = perf.gPerfPerItemidx[test_iter];
            // The counter increments before the progress is computed, so the bar shows the items
            // finished before this one.
            perf.gPerfTestingImemCnt++;

            SetText(RTB_TMP, "");
            SetText(RTB_SUMMARY, "");
            SetText(richTextBox1, "");


            refresh_tpow_graphs();

            try
            {
                // The float cast makes the division fractional; int by int would give 0 for every
                // item but the last. Example: the third of four selected items gives (3 - 1) / 4 *
                // 100 = 50.
                aa = ((float)(perf.gPerfTestingImemCnt - 1) / perf.gPerfSelectedImemCnt) * 100;
            }
            catch (Exception ex)
            {

                aa = 0.0;
            }

            // Clamps the percentage to 0..100 before the int cast for the progress bar.
            aa = aa <= 0 ? 0 : aa >= 100 ? 100 : aa;
            rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, (int)aa);

            SetText(LB_PERF_TESTING_CNT, "Testing : " + perf.gPerfTestingImemCnt.ToString() +
                                          "/" + perf.gPerfSelectedImemCnt.ToString());



            // A stop requested before any instrument command clears the running flag and returns,
            // skipping the final bookkeeping at the end of the method.
            if (rwc.gAtest_flag == 0)
            {
                rwc.gProgRunningFlag = 0;
                return;
            }

            // Loads this item's test parameters before the limits and settings are read from the
            // panel.
            perf_renew_test_params(perf.gPerfPerTestItemIdx);

            // The first power item gets a fresh title: the item title for end devices, "GW POWER"
            // for gateways. Later items keep their label and gain the testing-now suffix only if
            // it is not already there, so repeated runs do not stack it.
            if (test_iter == perf.PERF_TX_POW_IDX_0)
            {
                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    SetText(perf.PerfTestItemLB[test_iter], (perf.PERF_TEST_ITEM_TITLE_BACK[test_iter] + perf.PERF_TESTING_NOW_STR));
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    SetText(perf.PerfTestItemLB[test_iter], ("GW POWER" + perf.PERF_TESTING_NOW_STR));
                }
            }
            else
            {
                if (!GetText(perf.PerfTestItemLB[test_iter]).Contains(perf.PERF_TESTING_NOW_STR))
                {
                    SetText(perf.PerfTestItemLB[test_iter], (GetText(perf.PerfTestItemLB[test_iter])) + perf.PERF_TESTING_NOW_STR);
                }
            }
            rwc.Dlg_SetColor(perf.PerfTestItemLB[test_iter], MY_TEXT_COLOR_TESTING);

            // enum_idx is the item's position among the power items; it is sent as the ADR
            // argument for end devices. The same offset picks the target, minimum and maximum
            // fields below.
            enum_idx = test_iter - perf.IDX_STT_OF_POW;

            // The limits are read once here. Every pass/fail check later compares against
            // min_lim_p and max_lim_p inclusive, and target_p is used as the CW power.
            target_p = (double)rwc.Dlg_GetNumVal(perf.PerfPowTargetVal[test_iter - perf.IDX_STT_OF_POW]);
            min_lim_p = (double)rwc.Dlg_GetNumVal(perf.PerfPowMinVal[test_iter - perf.IDX_STT_OF_POW]);
            max_lim_p = (double)rwc.Dlg_GetNumVal(perf.PerfPowMaxVal[test_iter - perf.IDX_STT_OF_POW]);

            // The result starts as TESTED_NO and becomes pass or fail only when the run reaches
            // the verdict, so a stopped run leaves it untested.
            perf.PERF_TEST_PF_A[test_iter] = TESTED_NO;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // The frequency pass/fail also starts untested: end devices use a per-item slot,
                // gateways a single value.
                perf.PERF_ED_FREQ_PF[test_iter - 16] = TESTED_NO;
            }
            else
            {
                perf.PERF_GW_FREQ_PF = TESTED_NO;
            }
            //----------------------------------
            write_perf_ext_bar_and_test_cond_title(test_iter);


            // Switches the instrument to its power channel screen; the one-second pause lets it
            // settle before the path loss and link commands.
            rmt.query_remote_cmd(rmt.lora_conf_move_scr_pow_ch);

            Thread.Sleep(1000);

            //---------------------
            // Add path loss compensation 
            //----------------------
            rmt.query_remote_cmd(rmt.lora_conf_rf_path_loss + " " + rwc.Dlg_GetNumVal(NUM_PERF_USER_PATH_LOSS).ToString().Replace(gSepChar, "."));

            // Clears the instrument's link message log before starting it, so the message drain
            // loops below show only messages from this run.
            rmt.query_remote_cmd(rmt.lora_exec_link_msg_clr);
            rmt.query_remote_cmd(rmt.lora_exec_link_msg_start);

            if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
            {
                // For gateways, the uplink data rate comes from the protocol combo box and is sent
                // before the scenario setup.
                rmt.query_remote_cmd("CONF:PROTOCOL:UPLINK_DR " + GetText(CB_PROT_GWT_UL_DR));
            }

            // The CW scenario sets a continuous-wave timeout, frequency and the target power. It
            // then starts an end device with a certification number command and a gateway with a
            // plain link run.
            if (GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_CERTI_CW))
            {
                rmt.query_remote_cmd("CONF:LINK:CW_TIMEOUT 1 " + rwc.Dlg_GetNumVal(NUM_PERF_CW_TOUT).ToString());
                rmt.query_remote_cmd("CONF:LINK:CW_FREQ 1 " + rwc.Dlg_GetNumVal(NUM_PERF_CW_FREQ).ToString().Replace(gSepChar, "."));
                rmt.query_remote_cmd("CONF:LINK:CW_POW 1 " + target_p.ToString());

                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    send_cert_num_cmd(perf.NUM_PERF_TX_POW_SCENARIO_CW.ToString());
                }
                else
                {
                    send_link_run_cmd();
                }
            }
            else
            {
                // Packet scenarios first set how many packets to send. End devices then get data
                // rate, optional channel mask, ADR index and certification method. Gateways get
                // downlink rate, optional mask and a periodic confirmed uplink before the link
                // run.
                rmt.query_remote_cmd("CONF:CERT:TX_POW_PKT_NUM " + GetText(NUM_PERF_TXPOW_PKT));
                Thread.Sleep(100);
                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    // conf dr
                    rmt.query_remote_cmd(rmt.lora_conf_pow_dr + " " + GetText(CB_PERF_TXPOW_DR));

                    //conf channl mask
                    if (PN_CH_MASK_CK.Visible && !GetText(CB_PERF_TXPOW_DR).Contains("FSK") && !GetText(CB_PERF_TXPOW_DR).Contains("250"))
                    {
                        rmt.query_remote_cmd("CONF:POWER:TARGET_CH_MASK 0x" + perf.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X"));
                    }

                    //conf adr
                    rmt.query_remote_cmd(rmt.lora_conf_certi_adr_pow + " " + enum_idx.ToString());


                    // If the scenario matches neither the certification nor the normal uplink
                    // text, no start command is sent here.
                    if (GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_CERTI_DL_CNT))
                    {
                        send_cert_num_cmd(perf.NUM_PERF_TX_POW_SCENARIO_CERTI_METHOD.ToString());
                    }
                    else if (GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_NORMAL_UL))
                    {
                        send_cert_num_cmd(perf.NUM_PERF_TX_POW_SCENARIO_NORMAL_METHOD.ToString());
                    }

                    // Five-second pause after starting an end device before polling begins.
                    Thread.Sleep(5000);
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    //conf dr
                    if (CB_PERF_TXPOW_DR.Visible)
                    {
                        // The downlink rate and the mask are sent only while the data rate combo
                        // box is visible.
                        rmt.query_remote_cmd("CONF:CERT:DL_DR " + GetText(CB_PERF_TXPOW_DR));

                        //conf channl mask
                        if (PN_CH_MASK_CK.Visible && !GetText(CB_PERF_TXPOW_DR).Contains("FSK") && !GetText(CB_PERF_TXPOW_DR).Contains("250"))
                        {
                            rmt.query_remote_cmd("CONF:POWER:TARGET_CH_MASK 0x" + perf.gPERF_POW_GW_TARGET_MASK_VAL.ToString("X"));
                        }
                    }

                    //conf period ul
                    rmt.query_remote_cmd(rmt.lora_conf_period_ul_cfm);


                    send_link_run_cmd();

                }
            }




            // The same stop/skip test guards every wait below. Whenever either flag is raised,
            // set_stop_perf_per is called and test_stopped makes the rest of collection and
            // reporting be skipped.
            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
            {
                set_stop_perf_per();
            }
            else
            {
                rwc.Dlg_Enable(BT_RUN_PERF_TEST, true);


                //------
                // Wati Pass
                //--------
                if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                {
                    set_stop_perf_per();
                }
                else
                {
                    // Printing Data   ...
                    tmr = 10000;

                    string dd = "";
                    i = 0;

                    //-------
                    // Header Printing
                    //--------
                    set_header_text_link_msg(PERF_PER_POW_CLK_TEST_IDX, test_iter, test_iter);
                    string bb1 = "";
                    string bb2 = "";
                    bool test_stopped = false;

                    // Step 1
                    while (true)
                    {
                        get_rx_gain_stat();
                        // The DUT control command is sent only when the checkbox is visible and
                        // checked and the PER scenario box, not the power scenario box, contains
                        // "NORMAL_UL".
                        if (CK_SEND_CMD_2_DUT_CERTI.Visible)
                        {
                            if (CK_SEND_CMD_2_DUT_CERTI.Checked)
                            {
                                if (GetText(CB_PERF_PER_SCENARIO).Contains("NORMAL_UL"))
                                {
                                    send_dut_ctrl_cmd_if_need();
                                }
                            }
                        }

                        if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                        {
                            set_stop_perf_per();
                            test_stopped = true;
                            break;
                        }

                        // Drain loop: reads link messages until the reply is empty or contains
                        // "NA", showing each one with a 500 ms gap. The same pattern recurs while
                        // polling.
                        while (true)
                        {
                            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                            {
                                set_stop_perf_per();
                                test_stopped = true;
                                break;
                            }
                            bb1 = rmt.query_remote_cmd(rmt.lora_read_link_msg);

                            if (bb1.Equals("") || bb1.Contains("NA"))
                            {
                                break;
                            }
                            else
                            {
                                show_link_msg_while_test(bb1);
                                Thread.Sleep(500);
                            }
                        }
                        // A stop inside the drain loop leaves only that inner loop, so the flag is
                        // tested again to leave the outer one.
                        if (test_stopped) break;

                        bb2 = "";
                        bb2 = rmt.query_remote_cmd(rmt.lora_prot_read_act_stat);
                        if (bb2.Contains("YES"))
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(1000);
                        }
                    }

                    // step 2
                    int ctmf = 0;

                    if (!test_stopped)
                    {
                        // The channel count is read again here. The per-channel arrays and every
                        // channel loop after this use this value.
                        num_ch = get_pow_ch_nums();

                        // Step 2 polls the measurement status. IDLE means the measurement
                        // finished: final readings are taken and the loop ends. BUSY means it is
                        // still running, so live per-channel averages are read for the graphs. Any
                        // other reply only waits one second before the next poll.
                        do
                        {
                            get_rx_gain_stat();
                            //------------------------
                            //  Add for CERTI REQ
                            //----------------------
                            if (rwc.Dlg_GetVis(CK_SEND_CMD_2_DUT_CERTI))
                            {
                                if (rwc.Dlg_GetCkChk(CK_SEND_CMD_2_DUT_CERTI))
                                {
                                    if (GetText(CB_PERF_PER_SCENARIO).Contains("NORMAL_UL"))
                                    {
                                        send_dut_ctrl_cmd_if_need();
                                    }
                                }
                            }

                            Thread.Sleep(100);

                            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                            {
                                set_stop_perf_per();
                                test_stopped = true;
                                break;
                            }

                            // End devices read the certification status, gateways the gateway
                            // power status; the CW and packet scenarios send the same queries.
                            if (GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_CERTI_CW))
                            {
                                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                {
                                    bb2 = rmt.query_remote_cmd(rmt.lora_read_certi_status);
                                }
                                else
                                {
                                    bb2 = rmt.query_remote_cmd("READ:POWER:GWT:STATUS?");
                                }
                            }
                            else
                            {
                                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                {
                                    bb2 = rmt.query_remote_cmd(rmt.lora_read_certi_status);
                                }
                                else
                                {
                                    bb2 = rmt.query_remote_cmd("READ:POWER:GWT:STATUS?");
                                }
                            }



                            // After IDLE, remaining link messages are drained before any result is
                            // read, then the raw status reply is shown in the status box.
                            if (bb2.Contains("IDLE"))
                            {

                                while (true)
                                {
                                    if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                                    {

                                        set_stop_perf_per();
                                        test_stopped = true;
                                        break;

                                    }
                                    bb1 = "";
                                    bb1 = rmt.query_remote_cmd(rmt.lora_read_link_msg);

                                    if (bb1.Equals("") || bb1.Contains("NA"))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        show_link_msg_while_test(bb1);
                                        Thread.Sleep(500);
                                    }
                                }
                                if (test_stopped) break;

                                SetText(TB_STATUS, bb2);

                                // ------- data collecting ---//
                                if (GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_CERTI_CW))
                                {
                                    dd = "NA";

                                    if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                    {
                                        dd = rmt.query_remote_cmd("READ:CERT:CH_POW:AVG? 0");
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            avg_p = double.Parse(dd);

                                            perf.LORA_PERF_MEASURED_CH_AV[test_iter - perf.IDX_STT_OF_POW, 0] = avg_p;
                                        }

                                        dd = rmt.query_remote_cmd("READ:CERT:CH_POW:MIN? 0");
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            min_p = double.Parse(dd);
                                        }

                                        dd = rmt.query_remote_cmd("READ:CERT:CH_POW:MAX? 0");
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            max_p = double.Parse(dd);
                                        }
                                    }
                                    else
                                    {
                                        dd = rmt.query_remote_cmd("READ:POWER:CH:AVG? 0");
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            avg_p = double.Parse(dd);

                                            perf.LORA_PERF_MEASURED_CH_AV[test_iter - perf.IDX_STT_OF_POW, 0] = avg_p;
                                        }

                                        dd = rmt.query_remote_cmd("READ:POWER:CH:MIN? 0");
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            min_p = double.Parse(dd);
                                        }

                                        dd = rmt.query_remote_cmd("READ:POWER:CH:MAX? 0");
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            max_p = double.Parse(dd);
                                        }
                                    }
                                }

                                //------ target terminate ---//
                                rmt.query_remote_cmd(rmt.lora_conf_certi_stop);
                                // Short pause after the stop command before the progress and graph
                                // updates.
                                Thread.Sleep(100);

                                // Progress moves to the end of this item's share. Example: aa = 50
                                // with four selected items gives 50 + 100.0 / 4 = 75, clamped to
                                // 0..100.
                                int con = (int)(aa + 100.0 / perf.gPerfSelectedImemCnt);
                                con = con > 100 ? 100 : con < 0 ? 0 : con;
                                rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, con);
                                SetText(LB_PERF_TESTING_PROC, perf.PERF_TEST_ITEM_TITLE_BACK[test_iter]);

                                perf.gPerfPerTestItemIdx = perf.gPerfPerItemidx[test_iter];
                                refresh_tpow_graphs();
                                // This is the only way out of step 2 besides the stop flags and
                                // the tmr limit.
                                break;
                            }
                            else if (bb2.Contains("BUSY"))
                            {
                                // While BUSY, waits one second between passes. These live readings
                                // only fill the graph arrays; the packet-scenario verdict reads
                                // min, max and average again after the loop.
                                Thread.Sleep(1000);

                                dd = "";

                                if (!(GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_CERTI_CW)))
                                {
                                    myDebug_msg(String.Format("do_perf_tx_pow() num_ch={0}", num_ch));
                                    for (i = 0; i < num_ch; i++)
                                    {
                                        // When the channel-group box is shown, channels are
                                        // addressed in groups of eight: group index 1 with i = 3
                                        // queries channel 11. Otherwise i is the channel number.
                                        if (CB_RF_CHGRP.Visible)
                                        {
                                            ctmf = i + (this.get_ch_group_index() * (8));
                                        }
                                        else
                                        {
                                            ctmf = i;
                                        }

                                        Thread.Sleep(10);

                                        if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                                        {
                                            set_stop_perf_per();
                                            test_stopped = true;
                                            break;
                                        }

                                        dd = "NA";

                                        if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                        {
                                            dd = rmt.query_remote_cmd("READ:CERT:CH_POW:AVG? " + ctmf.ToString());
                                        }
                                        else
                                        {
                                            // For gateways the last slot, i = num_ch - 1, holds
                                            // the RX2 reading instead of a numbered channel.
                                            if (i == (num_ch - 1))
                                            {
                                                dd = rmt.query_remote_cmd("READ:POWER:RX2:AVG?");
                                            }
                                            else
                                            {
                                                dd = rmt.query_remote_cmd("READ:POWER:CH:AVG? " + ctmf.ToString());
                                            }
                                        }

                                        dd = dd.Replace(".", gSepChar);
                                        if (!dd.Contains("NA"))
                                        {
                                            // Parse errors are ignored, so a malformed reply
                                            // leaves the previous value in the slot.
                                            try
                                            {
                                                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                                {
                                                    perf.LORA_PERF_MEASURED_CH_AV[test_iter - perf.IDX_STT_OF_POW, i] = double.Parse(dd);
                                                }
                                                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                                                {
                                                    perf.LORA_PERF_GW_MEASURED_CH_AV[i] = double.Parse(dd);
                                                }
                                            }
                                            catch (Exception ex) { }
                                        }
                                    }
                                }
                                if (test_stopped) break;

                                //-------
                                try
                                {
                                    // Drawing errors are ignored so that a graph failure cannot
                                    // end the polling.
                                    refresh_tpow_graphs();
                                }
                                catch (Exception ex5) { }



                                //------
                                //----  log out
                                while (true)
                                {
                                    if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                                    {
                                        set_stop_perf_per();
                                        test_stopped = true;
                                        break;
                                    }
                                    bb1 = "";
                                    bb1 = rmt.query_remote_cmd(rmt.lora_read_link_msg);

                                    if (bb1.Equals("") || bb1.Contains("NA"))
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        show_link_msg_while_test(bb1);
                                        Thread.Sleep(500);
                                    }
                                }
                                if (test_stopped) break;

                                refresh_tpow_graphs();
                            }


                            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                            {
                                set_stop_perf_per();
                                test_stopped = true;
                                break;
                            }

                            // When the count reaches zero the loop ends without IDLE, and
                            // evaluation still runs on whatever values were collected.
                            if (tmr == 0) break;

                            Thread.Sleep(1000);
                        }
                        while (tmr-- > 0);
                    }

                    if (!test_stopped)
                    {
                        // Half-second pause before the final values are read and the report
                        // section begins.
                        Thread.Sleep(500);

                        //---------------------
                        /*
                         *  Min, Max 판정 변경, 16CH의 Min,Max, 16CH의 Avg를 대표값으로 쓴다 
        
                         */
                        ff1 = 0;
                        ff2 = 0;
                        ff3 = 0;

                        // Per-channel min, max and average start at -1000, so channels without a
                        // reading are left out of the channel lines.
                        double[] ch_min = new double[num_ch];
                        double[] ch_max = new double[num_ch];
                        double[] ch_avg = new double[num_ch];

                        for (int kk = 0; kk < num_ch; kk++)
                        {
                            ch_min[kk] = -1000;
                            ch_max[kk] = -1000;
                            ch_avg[kk] = -1000;
                        }

                        // num_valid_data first counts channels that gave a valid average. It is
                        // then reused to hold the overall verdict, with 1 meaning pass.
                        int num_valid_data = 0;
                        dd = "NA";

                        mySetRtbFont(Color.Black);
                        set_mytext_summary_format();
                        myAddText(richTextBox1, RPT_N_TMP, "\n\n" + rwc.REPORT_INDENT);

                        set_mytext_bcolor(Color.LightGray);
                        set_mytext_summary_format();
                        myAddText(richTextBox1, RPT_N_TMP, ("" + "[TEST RESULT]\n"));
                        set_mytext_bcolor(Color.White);

                        set_mytext_summary_format();
                        myAddText(richTextBox1, RPT_N_TMP, ("\t\t" + PERF_HEAD_STR_LINE + "\n"));
                        set_mytext_summary_format();
                        myAddText(richTextBox1, RPT_N_TMP, ("\t\t" + "[POWER TEST RESULT]\n"));

                        if (GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_CERTI_CW))
                        {
                            // Each value passes when it lies within [min_lim_p, max_lim_p], both
                            // limits included.
                            ff1 = (min_p >= min_lim_p && min_p <= max_lim_p ? 1 : 0);
                            ff2 = (max_p >= min_lim_p && max_p <= max_lim_p ? 1 : 0);
                            ff3 = (avg_p >= min_lim_p && avg_p <= max_lim_p ? 1 : 0);

                            set_mytext_summary_format();
                            myAddText(richTextBox1, RPT_N_TMP, 
                                ("\t\t\t" + "MEASURED MIN POWER\t\t:\t" + (min_p < -150 ? "NA" : min_p.ToString("F1").Replace(gSepChar, ".")) + " dBm\t\t" + (ff1 == 1 ? "PASS" : "FAIL") + "\n"));
                            set_mytext_summary_format();
                            myAddText(richTextBox1, RPT_N_TMP, 
                                ("\t\t\t" + "MEASURED MAX POWER\t\t:\t" + (max_p < -150 ? "NA" : max_p.ToString("F1").Replace(gSepChar, ".")) + " dBm\t\t" + (ff2 == 1 ? "PASS" : "FAIL") + "\n"));
                            set_mytext_summary_format();
                            myAddText(richTextBox1, RPT_N_TMP, 
                                ("\t\t\t" + "MEASURED AVG POWER\t\t:\t") + (avg_p < -150 ? "NA" : avg_p.ToString("F1").Replace(gSepChar, ".")) + " dBm\t\t" + (ff3 == 1 ? "PASS" : "FAIL") + "\n\n");


                            // The product is 1 only when all three checks pass; e.g. 1 * 0 * 1 = 0
                            // is a fail.
                            num_valid_data = ff1 * ff2 * ff3;
                            // Frequency is read only when the serial label names one of these two
                            // models. Its pass/fail is set to pass before any reading and is not
                            // compared with a limit here. Min, average and max go to columns 1, 0
                            // and 2. Each read has its own try, so a failed parse drops only that
                            // report line.
                            if (GetText(LB_SERIAL).Contains("RWC5020B") || GetText(LB_SERIAL).Contains("RWC5020M"))
                            {
                                //target 주파수 판정
                                perf.PERF_ED_FREQ_PF[test_iter - 16] = TESTED_PASS;
                                double ma = 0, mi = 0, av = 0;
                                try
                                {
                                    dd = rmt.query_remote_cmd("READ:RF:MEASURED_FREQ_MIN?");
                                    if (!dd.Contains("NA"))
                                    {
                                        dd = dd.Replace(".", gSepChar);
                                        mi = double.Parse(dd);
                                    }

                                    perf.LORA_PERF_MEASURED_ED_FREQ_ERR[test_iter - perf.IDX_STT_OF_POW, 1] = mi;
                                    set_mytext_summary_format();
                                    myAddText(richTextBox1, RPT_N_TMP, 
                                        ("\t\t\t" + "MEASURED FREQUENCY (MIN)\t:\t" + (dd.Contains("NA") ? "NA" : mi.ToString("F6").Replace(gSepChar, ".")) + " MHz\n"));
                                }
                                catch (Exception)
                                {

                                }

                                try
                                {
                                    dd = rmt.query_remote_cmd("READ:RF:MEASURED_FREQ_AVG?");
                                    if (!dd.Contains("NA"))
                                    {
                                        dd = dd.Replace(".", gSepChar);
                                        av = double.Parse(dd);
                                    }
                                    set_mytext_summary_format();
                                    myAddText(richTextBox1, RPT_N_TMP, 
                                        ("\t\t\t" + "MEASURED FREQUENCY (AVG)\t:\t" + (dd.Contains("NA") ? "NA" : av.ToString("F6").Replace(gSepChar, ".")) + " MHz\n"));
                                    perf.LORA_PERF_MEASURED_ED_FREQ_ERR[test_iter - perf.IDX_STT_OF_POW, 0] = av;
                                }
                                catch (Exception)
                                {

                                }


                                try
                                {
                                    dd = rmt.query_remote_cmd("READ:RF:MEASURED_FREQ_MAX?");
                                    if (!dd.Contains("NA"))
                                    {
                                        dd = dd.Replace(".", gSepChar);
                                        ma = double.Parse(dd);
                                    }

                                    set_mytext_summary_format();
                                    myAddText(richTextBox1, RPT_N_TMP, 
                                        ("\t\t\t" + "MEASURED FREQUENCY (MAX)\t:\t" + (dd.Contains("NA") ? "NA" : ma.ToString("F6").Replace(gSepChar, ".")) + " MHz\n"));
                                    perf.LORA_PERF_MEASURED_ED_FREQ_ERR[test_iter - perf.IDX_STT_OF_POW, 2] = ma;
                                }
                                catch (Exception)
                                {
                                }
                            }

                        }
                        else
                        {
                            // The start values lie outside any real reading, so the first valid
                            // channel replaces both. A min_p still at 10000 after the loop means
                            // no channel gave a minimum.
                            min_p = 10000;
                            max_p = -10000;
                            avg_p = 0;
                            dd = "NA";
                            ctmf = 0;
                            // Each channel is queried for max, min and average, with 10 ms between
                            // queries. Only a valid average adds to the running sum and the count.
                            // Example: averages of 13.8 and 14.2 dBm give avg_p = 28.0 / 2 = 14.0.
                            for (i = 0; i < num_ch; i++)
                            {
                                if (CB_RF_CHGRP.Visible)
                                {
                                    ctmf = i + (this.get_ch_group_index() * (8));
                                }
                                else
                                {
                                    ctmf = i;
                                }

                                Thread.Sleep(10);

                                if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                                {
                                    set_stop_perf_per();
                                    test_stopped = true;
                                    break;
                                }

                                dd = "NA";

                                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                {
                                    dd = rmt.query_remote_cmd("READ:CERT:CH_POW:MAX? " + ctmf.ToString());
                                    Thread.Sleep(10);
                                    if (!dd.Contains("NA"))
                                    {
                                        dd = dd.Replace(".", gSepChar);
                                        ch_max[i] = double.Parse(dd);
                                        max_p = max_p < ch_max[i] ? ch_max[i] : max_p;
                                    }

                                    dd = rmt.query_remote_cmd("READ:CERT:CH_POW:MIN? " + ctmf.ToString());
                                    Thread.Sleep(10);
                                    if (!dd.Contains("NA"))
                                    {
                                        dd = dd.Replace(".", gSepChar);
                                        ch_min[i] = double.Parse(dd);
                                        min_p = min_p > ch_min[i] ? ch_min[i] : min_p;
                                    }

                                    dd = rmt.query_remote_cmd("READ:CERT:CH_POW:AVG? " + ctmf.ToString());
                                    Thread.Sleep(10);
                                    if (!dd.Contains("NA"))
                                    {
                                        dd = dd.Replace(".", gSepChar);
                                        ch_avg[i] = double.Parse(dd);
                                        avg_p += ch_avg[i];
                                        num_valid_data++;
                                    }
                                }
                                else
                                {
                                    if (i == (num_ch - 1))
                                    {
                                        dd = rmt.query_remote_cmd("READ:POWER:RX2:MAX?");
                                        Thread.Sleep(10);
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            ch_max[i] = double.Parse(dd);
                                            max_p = max_p < ch_max[i] ? ch_max[i] : max_p;
                                        }

                                        dd = rmt.query_remote_cmd("READ:POWER:RX2:MIN?");
                                        Thread.Sleep(10);
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            ch_min[i] = double.Parse(dd);
                                            min_p = min_p > ch_min[i] ? ch_min[i] : min_p;
                                        }

                                        dd = rmt.query_remote_cmd("READ:POWER:RX2:AVG?");
                                        Thread.Sleep(10);
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            ch_avg[i] = double.Parse(dd);
                                            avg_p += ch_avg[i];
                                            num_valid_data++;
                                        }
                                    }
                                    else
                                    {
                                        dd = rmt.query_remote_cmd("READ:POWER:CH:MAX? " + ctmf.ToString());
                                        Thread.Sleep(10);
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            ch_max[i] = double.Parse(dd);
                                            max_p = max_p < ch_max[i] ? ch_max[i] : max_p;
                                        }

                                        dd = rmt.query_remote_cmd("READ:POWER:CH:MIN? " + ctmf.ToString());
                                        Thread.Sleep(10);
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            ch_min[i] = double.Parse(dd);
                                            min_p = min_p > ch_min[i] ? ch_min[i] : min_p;
                                        }

                                        dd = rmt.query_remote_cmd("READ:POWER:CH:AVG? " + ctmf.ToString());
                                        Thread.Sleep(10);
                                        if (!dd.Contains("NA"))
                                        {
                                            dd = dd.Replace(".", gSepChar);
                                            ch_avg[i] = double.Parse(dd);
                                            avg_p += ch_avg[i];
                                            num_valid_data++;
                                        }
                                    }
                                }
                            }
                            //-------------------------------------------------
                            if (!test_stopped)
                            {
                                // With no valid average the count becomes 1, so avg_p stays 0
                                // instead of dividing by zero.
                                if (num_valid_data == 0) num_valid_data = 1;
                                avg_p = avg_p / num_valid_data;

                                ff1 = (min_p >= min_lim_p && min_p <= max_lim_p ? 1 : 0);
                                ff2 = (max_p >= min_lim_p && max_p <= max_lim_p ? 1 : 0);
                                ff3 = (avg_p >= min_lim_p && avg_p <= max_lim_p ? 1 : 0);

                                num_valid_data = ff1 * ff2 * ff3;
                                //-------------
                                string tmp_str1 = "NA";
                                string tmp_str2 = "NA";

                                // If no channel gave a minimum, the report prints NA lines and an
                                // NA verdict and the skip flag is set. That stops the run, skips
                                // saving and marks the item NOT_TESTED in the done flag at the
                                // end.
                                if (min_p == 10000)
                                {
                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t\t" + "MEASURED MIN POWER\t:  NA\n"));
                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t\t" + "MEASURED MAX POWER\t:  NA\n"));
                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t\t" + "MEASURED AVG POWER\t:  NA\n"));
                                    set_mytext_regular(9);

                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\n" + "\t\t" + "[VERDICT]" + "\n\t\t\t" + "NA" + "\n"));
                                    set_mytext_summary_format();
                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t" + PERF_HEAD_STR_LINE + "\n\n\n"));

                                    rwc.gSkipFlag = 1;
                                    set_stop_perf_per();
                                    test_stopped = true;
                                }
                                else
                                {
                                    set_mytext_summary_format();
                                    // Summary values use one decimal, with the culture separator
                                    // converted back to "." for the report.
                                    tmp_str1 = min_p.ToString("F1").Replace(gSepChar, ".");
                                    tmp_str2 = ff1 == 1 ? "PASS" : "FAIL";
                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t\t" + "MEASURED MIN POWER\t:  " + tmp_str1 + " dBm\t\t" + tmp_str2 + "\n"));
                                    set_mytext_summary_format();
                                    tmp_str1 = max_p.ToString("F1").Replace(gSepChar, ".");
                                    tmp_str2 = ff2 == 1 ? "PASS" : "FAIL";
                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t\t" + "MEASURED MAX POWER\t:  " + tmp_str1 + " dBm\t\t" + tmp_str2 + "\n"));
                                    set_mytext_summary_format();

                                    tmp_str1 = avg_p.ToString("F1").Replace(gSepChar, ".");
                                    tmp_str2 = ff3 == 1 ? "PASS" : "FAIL";
                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t\t" + "MEASURED AVG POWER\t:  " + tmp_str1 + " dBm\t\t" + tmp_str2 + "\n"));

                                    //----- ch별 결과 출력

                                    string tmp_str3 = "";


                                    for (i = 0; i < num_ch; i++)
                                    {
                                        if (CB_RF_CHGRP.Visible)
                                        {
                                            ctmf = i + (this.get_ch_group_index() * (8));
                                        }
                                        else
                                        {
                                            ctmf = i;
                                        }

                                        // Only channels that gave an average are printed and
                                        // stored. The channel number is zero-padded, e.g. ctmf 3
                                        // prints as CH03.
                                        if (ch_avg[i] > -150)
                                        {

                                            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                            {
                                                // The row is checked before writing, so a test_iter
                                                // below IDX_STT_OF_POW never indexes a negative row.
                                                int ct_index = test_iter - perf.IDX_STT_OF_POW;
                                                if (ct_index >= 0)
                                                {
                                                    perf.LORA_PERF_MEASURED_CH_AV[ct_index, i] = ch_avg[i];
                                                }

                                                tmp_str3 = "\t\t\t\t" + "CH" + (ctmf.ToString("00")) + "  :  MIN." + ch_min[i].ToString("F1") +
                                                     ",   AVG." + ch_avg[i].ToString("F1") + ",   MAX." + ch_max[i].ToString("F1") + "\n";
                                            }
                                            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                            {
                                                if (i >= 0)
                                                {
                                                    perf.LORA_PERF_GW_MEASURED_CH_AV[i] = ch_avg[i];
                                                }

                                                // The gateway's last row is labelled RX2 to match
                                                // the RX2 query used for that slot.
                                                if (i == (num_ch - 1))
                                                {
                                                    tmp_str3 = "\t\t\t\t" + "RX2   :  MIN." + ch_min[i].ToString("F1") + ",   AVG." + ch_avg[i].ToString("F1") + ",   MAX." + ch_max[i].ToString("F1") + "\n";
                                                }
                                                else
                                                {
                                                    tmp_str3 = "\t\t\t\t" + "CH" + (ctmf.ToString("00")) + "  :  MIN." + ch_min[i].ToString("F1") +
                                                                    ",   AVG." + ch_avg[i].ToString("F1") + ",   MAX." + ch_max[i].ToString("F1") + "\n";
                                                }
                                            }
                                            set_mytext_summary_format();
                                            myAddText(richTextBox1, RPT_N_TMP, ("" + tmp_str3));
                                        }
                                    }

                                    
                                    set_mytext_regular(9);
                                    set_mytext_summary_format();
                                    mySetRtbFont(Color.Black);
                                    myAddText(richTextBox1, RPT_N_TMP, ("" + "\n" + "\t\t" + "[VERDICT]" + "\n\t\t\t"));
                                    // The verdict prints in blue for PASS and red for FAIL, then
                                    // the font returns to black.
                                    if (num_valid_data == 1)
                                    {
                                        mySetRtbFont(Color.Blue);
                                    }
                                    else
                                    {
                                        mySetRtbFont(Color.Red);
                                    }
                                    myAddText(richTextBox1, RPT_N_TMP, ((num_valid_data == 1 ? "PASS" : "FAIL") + "\n"));
                                    mySetRtbFont(Color.Black);
                                }
                            }
                        }

                        // Footer, elapsed time and graph refresh are written only for runs that
                        // were not stopped.
                        if (!test_stopped)
                        {
                            set_mytext_summary_format();
                            myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t" + PERF_HEAD_STR_LINE + "\n"));
                            set_mytext_summary_format();
                            myAddText(richTextBox1, RPT_N_TMP, ("" + "\t\t" + "[ELAPSED TIME] " + GetText(LB_ELAPSED_TIME_CURR_ITEM) + "\n\n\n"));
                            set_mytext_summary_format();
                            perf_renew_per_tested_graph_and_text();

                            // A flag raised during reporting still stops here, so the results are
                            // neither saved nor stored.
                            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                            {
                                set_stop_perf_per();
                            }
                            else
                            {
                                set_pass_fail_text_change(richTextBox1);

                                try
                                {
                                    // The report is saved as DutPath\DutName_<item>.rtf. The item
                                    // name comes from the end-device item table or from the
                                    // gateway item at NUM_GW_PER_TEST_ITEM. Any error while saving
                                    // is ignored, and the result fields below are still written.
                                    string saveFileName = "";

                                    if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                    {
                                        saveFileName = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[test_iter] + ".rtf";
                                    }
                                    else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                    {
                                        saveFileName = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_GW_ITEM[perf.NUM_GW_PER_TEST_ITEM] + ".rtf";
                                    }

                                    set_pass_fail_text_change(RTB_TMP);
                                    RTB_TMP.SaveFile(saveFileName, RichTextBoxStreamType.RichText);
                                }
                                catch (Exception ex)
                                {

                                }

                                // Overall max, min and average are stored per power item whatever
                                // the verdict; pass/fail then goes to the end-device or gateway
                                // result table.
                                perf.LORA_PERF_MEASURED_POW_CH_MX[test_iter - perf.IDX_STT_OF_POW] = max_p;
                                perf.LORA_PERF_MEASURED_POW_CH_MN[test_iter - perf.IDX_STT_OF_POW] = min_p;
                                perf.LORA_PERF_MEASURED_POW_CH_AV[test_iter - perf.IDX_STT_OF_POW] = avg_p;

                                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                {
                                    perf.PERF_TEST_PF_A[test_iter] = (num_valid_data == 1 ? TESTED_PASS : TESTED_FAIL);
                                }
                                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                {
                                    perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM] = (num_valid_data == 1 ? TESTED_PASS : TESTED_FAIL);
                                }


                               

                                // The LoRaWAN version in use is recorded alongside the tested
                                // results.
                                perf.PERF_TESTED_WAN_VER_STR = GetText(CB_LORAWAN_VER);
                            }
                        }
                    }
                }
            }

            
            // From here on everything runs on every path, stopped runs included, except the early
            // return near the start.
            get_lorawan_keys();

            // The done flag gains NOT_TESTED when the skip flag is set and TESTED otherwise. The
            // OR keeps any bits already set.
            rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] = (rwc.gSkipFlag == 1 ?
                rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] | NOT_TESTED : rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] | TESTED);

            // Updates the tested parameters and graphs, then saves the DUT "PERF" section and the
            // project file so the results persist.
            update_perf_per_tested_params(test_iter);
            perf_renew_per_tested_graph_and_text();

            save_ini_dut(PrjData.DutIniName, "PERF");
            save_ini_prj(PrjData.PrjIniName);

            // Stops the item timer started at the beginning and clears the process label.
            stop_timer_Curr_item_test_time();

            SetText(LB_PERF_TESTING_PROC, "");

        }
    }
}
