/*
 * Runs one receive-sensitivity or packet-error-rate test item on a remote radio tester and records
 * its result. Control passes through a fixed order: it resets the per-power PER slots for the
 * item, updates overall progress, and sends the sweep, window, data-rate and region settings as
 * text commands through rmt. It then waits for the device to report activation and polls the sweep
 * status, filling the PER slots from progress replies until the tester reports IDLE or STOP. It
 * reads the final sensitivity and PER, decides pass or fail, writes a report and saves it as RTF,
 * and stores the tested values in the shared perf arrays. Between steps it checks the shared
 * rwc.gAtest_flag and rwc.gSkipFlag and jumps to a common exit that saves the project and device
 * ini files.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Resources;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Runtime.InteropServices;


namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Tests item test_idx, where RX1 items lie in [IDX_STT_OF_RX1, IDX_END_OF_RX1) and RX2
        /// items in [IDX_STT_OF_RX2, IDX_END_OF_RX2). RX2 rows in the RX2 arrays are offset by
        /// IDX_STT_OF_RX2. The result goes into perf arrays, not a return value. Every wait is a
        /// Thread.Sleep, so the call blocks its thread for the whole measurement. Aborts jump to
        /// OUT_OF_IMEM_LOOP. A tester STOP returns at once and skips that exit block.
        /// </summary>
        private void do_perf_per(int test_idx)
        {
            myDebug_msg("do_perf_per() idx=" + test_idx);
            // Loads the title text of the item to be tested. set_perf_testing_item_text and the
            // report header later use the same index.
            get_perf_testing_item_text(test_idx);
            show_ch_mask_and_rx2_freq_vis_in_perftab();
            // Applies the stored end-device target mask to the mask check boxes. The same value is
            // later sent in hex as TARGET_CH_MASK.
            change_target_mask_ck(perf.gPERF_PER_ED_TARGET_MASK_VAL);
            // The TESTED copies record which region and RX2 frequency this run used, keyed by the
            // selected region combo index. The TESTING values stay editable.
            perf.gLORA_PERF_ED_REGION = perf.gPerfTestedRegion;
            perf.LORA_PERF_RX2_TESTED_FREQ[CB_LORA_REGION.SelectedIndex] = perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex];
            myDebug_msg("do_perf_per() rx2 freq=" + perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex]);

            // Before measuring, every power slot of this item's PER row is set to 10. This covers
            // NUM_POW_ARR_VAL slots, so any slot the sweep never reaches still holds 10 on the
            // graph. The DUT label check here uses "END", which also matches the "END DEVICE" text
            // tested later.
            for (int i = 0; i < perf.NUM_POW_ARR_VAL; i++)
            {
                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        // Class B and Class C keep only RX1 items, so RX2 indexes leave their
                        // arrays untouched.
                        if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                        {
                            perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[test_idx, i] = 10d;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                        {
                            perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[test_idx, i] = 10d;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                        {
                            perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[test_idx, i] = 10d;
                        }
                        // Class A may hold RX2 items. Their row is test_idx minus IDX_STT_OF_RX2,
                        // so the first RX2 item writes row 0.
                        if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
                        {
                            perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[test_idx - perf.IDX_STT_OF_RX2, i] = 10d;
                        }
                    }
                }
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                    {
                        perf.LORA_PERF_GW_MEASURING_PER_VAL[test_idx, i] = 10d;
                    }
                }
            }
            // Restarts the per-item timer and clears the skip flag. A skip requested during an
            // earlier item therefore does not abort this one, and only a new request sets it
            // again.
            rwc.gCurrItemEstTime = 0;
            begin_timer_Curr_item_test_time();
            UpdateEstTimeInfo();
            rwc.gSkipFlag = 0;

            int NUM_AUTO_TEST_REPEAT = 30;
            float globalprog = 0.0F;
            int progValue = 0;
            int exec_timeout_cnt = NUM_AUTO_TEST_REPEAT;
            // meassens is overwritten by the tester's sensitivity reply after the sweep.
            double meassens = 0.0F;
            // Fallback sensitivity criterion. It stays in force when no branch below assigns one,
            // such as a NON-SIGNAL DUT or a Class A index at or above IDX_STT_OF_POW.
            double minsensval = -125;
            // The measuring index is one-based. It is stored as test_idx + 1.
            perf.gLORA_PERF_MEASURING_PER_IDX = test_idx + 1;
            SetText(LB_PERF_TESTING_PROC, "");
            SetText(LB_PER_STAT, "");
            // Counts items started in this run. The count is the numerator of the overall progress
            // below.
            perf.gPerfTestingImemCnt++;
            SetText(RTB_TMP, "");
            SetText(RTB_SUMMARY, "");
            SetText(richTextBox1, "");
            try
            {
                // Overall progress at the start of this item is the share of items already
                // finished. For example, the 3rd of 8 selected items gives (3-1)/8*100 = 25.
                globalprog = (float)((float)(perf.gPerfTestingImemCnt - 1) / (float)perf.gPerfSelectedImemCnt) * 100.0F;
            }
            catch (Exception eu)
            {
                globalprog = 0.0F;
            }
            SetText(LB_PERF_TESTING_CNT, "Testing : " + perf.gPerfTestingImemCnt + "/" + perf.gPerfSelectedImemCnt);

            // Keeps the start value inside the 0..100 range of the progress bar.
            if (globalprog <= 0.0F)
                globalprog = 0.0F;
            if (globalprog >= 100.0F)
                globalprog = 100.0F;

            try
            {
                // Progress bar errors are swallowed so that a display problem never stops the
                // test.
                rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, (int)globalprog);
            }
            catch (Exception eu)
            {

            }

            // Abort check used throughout: gAtest_flag 0 means the auto test was stopped and
            // gSkipFlag 1 means skip this item. Both go to the common exit, which still saves the
            // ini files and marks the done flag.
            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
            {
                set_stop_perf_per();
                goto OUT_OF_IMEM_LOOP;
            }
            set_perf_testing_text(test_idx);

            // Each branch first marks the item TESTED_NO, so an abort before the verdict leaves it
            // not tested. It then reloads start, step and criteria from memory and takes the
            // sensitivity criterion for this item.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                {
                    perf.PERF_TEST_RESULT_PING[test_idx] = TESTED_NO;
                    if (test_idx < perf.IDX_END_OF_RX1)
                    {
                        renew_edt_rx1_start_step_cri_from_mem();
                        minsensval = perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[test_idx];
                    }
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    perf.PERF_TEST_RESULT_RXC[test_idx] = TESTED_NO;
                    if (test_idx < perf.IDX_END_OF_RX1)
                    {
                        renew_edt_rx1_start_step_cri_from_mem();
                        minsensval = perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[test_idx];
                    }
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                {
                    perf.PERF_TEST_PF_A[test_idx] = TESTED_NO;
                    // Class A sets a criterion only for indexes below IDX_STT_OF_POW. RX2 criteria
                    // rows are offset by IDX_END_OF_RX1.
                    if (test_idx < perf.IDX_STT_OF_POW)
                    {
                        if (test_idx < perf.IDX_END_OF_RX1)
                        {
                            renew_edt_rx1_start_step_cri_from_mem();
                            minsensval = perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[test_idx];
                        }
                        else
                        {
                            renew_edt_rx2_start_step_cri_from_mem();
                            minsensval = perf.LORA_PERF_RX2_TESTING_SENS_CRITERIA[test_idx - perf.IDX_END_OF_RX1];
                        }
                    }
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                perf.PERF_GW_TEST_RESULT[test_idx] = TESTED_NO;
                // Gateway criteria exist only for indexes below NUM_GW_PER_TEST_ITEM. Other
                // indexes keep -125.
                if (test_idx < perf.NUM_GW_PER_TEST_ITEM)
                {
                    renew_gwt_rx1_start_step_cri_from_mem();
                    minsensval = perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[test_idx];
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("NON"))
            {

            }

            // A failure while drawing the title bar is only logged, so the measurement still runs.
            try
            {
                write_perf_ext_bar_and_test_cond_title(test_idx);
            }
            catch
            {
                myDebug_msg("err >>\ndo_perf_per() write_perf_ext_bar_and_test_cond_title()");
            }

            set_header_text_link_msg(PERF_PER_POW_CLK_TEST_IDX, test_idx, test_idx);
            // Start tick for the elapsed seconds stored with the result, computed as (TickCount -
            // timegap)/1000 in integer seconds.
            int timegap = Environment.TickCount;

            // Clears old link messages and pauses 300 ms before the configuration commands are
            // sent.
            rmt.query_remote_cmd(rmt.lora_exec_link_msg_clr);
            Thread.Sleep(300);

            // Sends path loss and fixed power-mode sensitivity, followed by the user's scenario.
            rmt.query_remote_cmd(rmt.lora_conf_rf_path_loss + " " + rwc.Dlg_GetNumVal(NUM_PERF_USER_PATH_LOSS));
            rmt.query_remote_cmd("CONF:SENSITIVITY:MODE POWER");
            rmt.query_remote_cmd("CONF:SENSITIVITY:SCENARIO " + GetText(CB_PERF_PER_SCENARIO));
            // Start power comes from PerfPerStartVal[test_idx % IDX_END_OF_RX1], so RX2 indexes
            // wrap back onto the RX1 start rows. Each decimal value is turned into text and its
            // culture separator gSepChar is replaced with ".". The tester therefore always
            // receives a dot decimal, even where the local separator is a comma.
            rmt.query_remote_cmd(rmt.lora_conf_sens_start_pow + " " + perf.PerfPerStartVal[test_idx % perf.IDX_END_OF_RX1].Value.ToString().Replace(gSepChar, "."));
            rmt.query_remote_cmd(rmt.lora_conf_sens_num_pow + " " + NUM_PERF_SENS_STEP_NUMBER.Value.ToString());
            rmt.query_remote_cmd(rmt.lora_conf_sens_packet_num + " " + NUM_PERF_SENS_POW_REPEAT_NUMBER.Value.ToString());
            rmt.query_remote_cmd(rmt.lora_conf_sens_step_pow + " " + NUM_PERF_SENS_POW_STEP.Value.ToString().Replace(gSepChar, "."));
            // Target PER is sent with two decimals. For example, 0.1 becomes "0.10".
            rmt.query_remote_cmd(rmt.lora_conf_sens_target_per + " " + NUM_PERF_SENS_TARGET_PER.Value.ToString("F2").Replace(gSepChar, "."));

            // ECHO scenarios send the payload length as the echo length for link 1. Every other
            // scenario sends it as the sensitivity payload size.
            if (GetText(CB_PERF_PER_SCENARIO).Contains("ECHO"))
            {
                rmt.query_remote_cmd("CONF:LINK:ECHO_LEN 1 " + rwc.Dlg_GetNumVal(NUM_PERF_PL_LENGTH));
            }
            else
            {
                rmt.query_remote_cmd("CONF:SENSITIVITY:PAYLOAD_SIZE " + rwc.Dlg_GetNumVal(NUM_PERF_PL_LENGTH));
            }

            // RX1 items send the data-rate string first. End devices then select the RX1 window,
            // an optional channel mask and extra per-channel settings. Gateways instead send the
            // ABP channel mask list.
            if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
            {
                myDebug_msg("do_perf_per() testing RX1 " + test_idx);
                string tmp_target_dr_str = get_target_per_str(test_idx);

                rmt.query_remote_cmd("CONF:SENSITIVITY:TARGET_DR " + tmp_target_dr_str);
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    rmt.query_remote_cmd(rmt.lora_conf_sens_rxwin_rx1);
                    if (PN_CH_MASK_CK.Visible)
                    {
                        // The channel mask is sent only while its panel is visible and the
                        // data-rate text contains neither "250" nor "FSK". ToString("X") gives
                        // uppercase hex without leading zeros, so 255 is sent as 0xFF.
                        if (tmp_target_dr_str.Contains("250") == false && tmp_target_dr_str.Contains("FSK") == false)
                        {
                            rmt.query_remote_cmd("CONF:SENSITIVITY:TARGET_CH_MASK 0x" + perf.gPERF_PER_ED_TARGET_MASK_VAL.ToString("X"));
                        }
                    }
                    if (DGRID_PERF_ED_PER_TARGET_CH_FREQ.Rows.Count > 0)
                    {
                        // Each grid row becomes one command. Cell 0 is appended to
                        // "CONF:SENSITIVITY:" and cell 1 is its argument. A 200 ms pause separates
                        // rows.
                        for (int k = 0; k < DGRID_PERF_ED_PER_TARGET_CH_FREQ.Rows.Count; k++)
                        {
                            rmt.query_remote_cmd("CONF:SENSITIVITY:" + DGRID_PERF_ED_PER_TARGET_CH_FREQ.Rows[k].Cells[0].Value.ToString() + " " + DGRID_PERF_ED_PER_TARGET_CH_FREQ.Rows[k].Cells[1].Value.ToString());
                            Thread.Sleep(200);
                        }
                    }

                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    send_gwt_abp_chmask_list_cmd();                 
                }
                Thread.Sleep(100);
            }
            else if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
            {
                myDebug_msg("do_perf_per() testing RX2 " + test_idx);
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    rmt.query_remote_cmd(rmt.lora_conf_sens_rx2_freq + " " + NUM_PERF_RX2_FREQ.Value);
                    rmt.query_remote_cmd(rmt.lora_conf_sens_rxwin_rx2);
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    rmt.query_remote_cmd(rmt.lora_conf_sens_rxwin_rx12);
                }
                rmt.query_remote_cmd("CONF:SENSITIVITY:TARGET_DR " + get_target_per_str(test_idx));
            }

            // Region-specific channel setup applies only to end devices. Regions other than US,
            // AU, KR and CN send nothing here.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                {
                    // A visible channel-group combo takes priority. Otherwise each visible mask
                    // field from 0 to 5 is sent as hex, and hidden fields are skipped.
                    if (CB_RF_CHGRP.Visible)
                    {
                        rmt.query_remote_cmd("CONF:RF:CH_GROUP " + GetText(CB_RF_CHGRP));
                        Thread.Sleep(100);
                    }
                    else
                    {
                        if (NUM_RF_CH_MASK_0.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_RF_CH_MASK_0));
                        if (NUM_RF_CH_MASK_1.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_1 0x" + GetText(NUM_RF_CH_MASK_1));
                        if (NUM_RF_CH_MASK_2.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_2 0x" + GetText(NUM_RF_CH_MASK_2));
                        if (NUM_RF_CH_MASK_3.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_3 0x" + GetText(NUM_RF_CH_MASK_3));
                        if (NUM_RF_CH_MASK_4.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_4 0x" + GetText(NUM_RF_CH_MASK_4));
                        if (NUM_RF_CH_MASK_5.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_5 0x" + GetText(NUM_RF_CH_MASK_5));
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    // KR sends the operator only when its label is visible. The 100 ms pause runs
                    // either way.
                    if (LB_CFG_LORA_OP.Visible)
                    {
                        rmt.query_remote_cmd("CONF:PROTOCOL:OPERATOR " + GetText(LB_CFG_LORA_OP));
                    }
                    Thread.Sleep(100);
                }
                else if (GetText(LB_CFG_REGION).Contains("CN"))
                {
                    // CN first sends the ICA channel mode when the operator text contains "ICA".
                    // It then uses the same group-or-mask choice as US and AU.
                    if (GetText(LB_CFG_LORA_OP).Contains("ICA"))
                    {
                        rmt.query_remote_cmd("CONF:RF:ICA_CH_MODE " + GetText(CB_CLAA_MODE));
                        Thread.Sleep(100);
                    }
                    if (CB_RF_CHGRP.Visible)
                    {
                        rmt.query_remote_cmd("CONF:RF:CH_GROUP " + GetText(CB_RF_CHGRP));
                        Thread.Sleep(100);
                    }
                    else
                    {
                        if (NUM_RF_CH_MASK_0.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_RF_CH_MASK_0));
                        if (NUM_RF_CH_MASK_1.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_1 0x" + GetText(NUM_RF_CH_MASK_1));
                        if (NUM_RF_CH_MASK_2.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_2 0x" + GetText(NUM_RF_CH_MASK_2));
                        if (NUM_RF_CH_MASK_3.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_3 0x" + GetText(NUM_RF_CH_MASK_3));
                        if (NUM_RF_CH_MASK_4.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_4 0x" + GetText(NUM_RF_CH_MASK_4));
                        if (NUM_RF_CH_MASK_5.Visible)
                            rmt.query_remote_cmd("CONF:RF:CH_MASK_5 0x" + GetText(NUM_RF_CH_MASK_5));
                    }
                }
            }
            // Switches the tester to the sensitivity screen, waits 1 s, then starts link
            // execution.
            rmt.query_remote_cmd(rmt.lora_conf_move_scr_sens);
            Thread.Sleep(1000);
            rmt.query_remote_cmd(rmt.lora_exec_link_msg_start);

            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
            {
                set_stop_perf_per();
                goto OUT_OF_IMEM_LOOP;
            }
            // The run button is disabled only for the 1 s around the run command, so it cannot be
            // pressed while the sweep is starting.
            rwc.Dlg_Enable(BT_RUN_PERF_TEST, false);
            rmt.query_remote_cmd(rmt.lora_exec_sens_run);
            Thread.Sleep(1000);
            rwc.Dlg_Enable(BT_RUN_PERF_TEST, true);
            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
            {
                set_stop_perf_per();
                goto OUT_OF_IMEM_LOOP;
            }
            // Upper bound on measurement polls. Each pass sleeps at least 300 ms for Class C or
            // 1000 ms otherwise, so 10000 passes last at least about 50 minutes or 2.8 hours.
            exec_timeout_cnt = 10000;
            // incval holds the current power step index parsed from progress, and oldpowval holds
            // the last index whose PER was stored. When they differ, the PER for the finished step
            // is read.
            int oldpowval = 0;
            int incval = 0;
            string stat = "";
            string msgstatus = "";
            // Waits for device activation. This loop has no count limit and exits only when the
            // status contains "YES" or an abort flag is set.
            while (true)
            {
                get_rx_gain_stat();
                // The DUT control command is sent only when the certification check box is both
                // visible and checked, and the scenario contains NORMAL_UL.
                if (rwc.Dlg_GetVis(CK_SEND_CMD_2_DUT_CERTI) == true)
                {
                    if (rwc.Dlg_GetCkChk(CK_SEND_CMD_2_DUT_CERTI) == true)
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
                    goto OUT_OF_IMEM_LOOP;
                }

                // Drains pending link messages and shows each one. The loop ends on an empty reply
                // or one containing "NA". A MIC_Error is read again after 50 ms. Other messages
                // wait 100 ms for Class C and 500 ms otherwise.
                while (true)
                {
                    msgstatus = "";
                    if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                    {
                        set_stop_perf_per();
                        goto OUT_OF_IMEM_LOOP;
                    }
                    msgstatus = rmt.query_remote_cmd(rmt.lora_read_link_msg);
                    if ((!msgstatus.Equals("") && (!msgstatus.Contains("NA"))))
                    {
                        show_link_msg_while_test(msgstatus);
                        if (msgstatus.Equals("MIC_Error"))
                        {
                            Thread.Sleep(50);
                        }
                        else
                        {
                            if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                Thread.Sleep(100);
                            else
                                Thread.Sleep(500);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                stat = rmt.query_remote_cmd(rmt.lora_prot_read_act_stat);
                if (stat.Contains("YES"))
                {
                    break;
                }

                // Class C polls activation every 300 ms. Other classes poll every 1000 ms.
                if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    Thread.Sleep(300);
                else
                    Thread.Sleep(1000);
            }
            // Measurement loop over the sweep status reply. STOP ends the whole test, IDLE
            // finishes this item, and BUSY updates progress and PER slots.
            do
            {
                myDebug_msg("do_perf_per() measuring " + test_idx);
                get_rx_gain_stat();
                if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                {
                    set_stop_perf_per();
                    goto OUT_OF_IMEM_LOOP;
                }
                Thread.Sleep(10);

                string stat0 = "";
                stat0 = rmt.query_remote_cmd(rmt.lora_read_sens_status);
                Thread.Sleep(100);
                if (rwc.Dlg_GetVis(CK_SEND_CMD_2_DUT_CERTI) == true)
                {
                    if (rwc.Dlg_GetCkChk(CK_SEND_CMD_2_DUT_CERTI) == true)
                    {
                        if (GetText(CB_PERF_PER_SCENARIO).Contains("NORMAL_UL"))
                        {
                            send_dut_ctrl_cmd_if_need();
                        }
                    }
                }
                // STOP from the tester clears the auto-test flag, waits 2 s, clears the running
                // flag, refreshes graphs and starts the stop monitor timer. It then returns
                // directly. The ini saves, done flag and timer stop in the exit block are not run
                // on this path.
                if (stat0.Contains("STOP"))
                {
                    rwc.gAtest_flag = 0;
                    Thread.Sleep(2000);
                    rwc.gProgRunningFlag = 0;
                    perf_renew_per_tested_graph_and_text();
                    timer_stop_mon.Start();
                    return;
                }

                // IDLE means the sweep has finished. Pending messages are drained first, then the
                // last PER is read for the current power slot.
                if (stat0.Contains("IDLE"))
                {
                    while (true)
                    {
                        if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                        {
                            set_stop_perf_per();
                            goto OUT_OF_IMEM_LOOP;
                        }
                        msgstatus = "";
                        msgstatus = rmt.query_remote_cmd(rmt.lora_read_link_msg);
                        if ((!msgstatus.Equals("") && (!msgstatus.Contains("NA"))))
                        {
                            show_link_msg_while_test(msgstatus);
                            if (msgstatus.Equals("MIC_Error"))
                            {
                                Thread.Sleep(50);
                            }
                            else
                                Thread.Sleep(500);
                        }
                        else
                        {
                            break;
                        }
                    }
                    stat0 = rmt.query_remote_cmd("READ:SENSITIVITY:LAST_PER?");
                    // CR and LF are removed and "." is turned into gSepChar, so Double.Parse reads
                    // the value in the current culture.
                    stat0 = stat0.Replace("\n", "").Replace("\r", "");
                    stat0 = stat0.Replace(".", gSepChar);
                    // The last PER goes into the slot at the stored current power index. A parse
                    // or index failure is ignored, and that slot keeps its earlier value.
                    if (!stat0.Contains("NA"))
                    {
                        try
                        {
                            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                            {
                                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                {
                                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                    {
                                        perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_PING_MEASURING_PER_POW[test_idx]] = Double.Parse(stat0);
                                    }
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                {
                                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                    {
                                        perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RXC_MEASURING_PER_POW[test_idx]] = Double.Parse(stat0);
                                    }
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                {
                                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                    {
                                        myDebug_msg("do_perf_per() saving data for PER RX1 graph " + stat0);
                                        int t_idx = test_idx;
                                        perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[t_idx]] = Double.Parse(stat0);
                                    }
                                    if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
                                    {
                                        myDebug_msg("do_perf_per() saving data for PER RX2 graph " + stat0);
                                        int t_idx = test_idx - perf.IDX_STT_OF_RX2;
                                        perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RX2_MEASURING_PER_POW[t_idx]] = Double.Parse(stat0);
                                    }
                                }
                            }
                            if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                            {
                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                {
                                    perf.LORA_PERF_GW_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx]] = Double.Parse(stat0);
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Progress jumps to the end of this item's share, globalprog + 100/selected.
                    // For example, 25 + 100/8 = 37.5 becomes 37.
                    rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, (int)(globalprog + 100d / (float)perf.gPerfSelectedImemCnt));
                    SetText(TB_STATUS, stat0 + " : 100%");
                    SetText(LB_PERF_TESTING_PROC, perf.PERF_TEST_ITEM_TITLE_BACK[test_idx] + " -" + stat0 + "(100%)");
                    break;
                }

                // The gPERF_EMU counters track packets and steps. The count rises to the packet
                // repeat number, then resets and advances the step iterator, which stops at the
                // step number. On the second-to-last iterator value (step number - 1), each count
                // above repeat - 3 adds one to gPERF_EMU_ERR. For example, with repeat 100 that
                // happens for counts 98, 99 and 100.
                if (stat0.Contains("BUSY"))
                {
                    if (perf.gPERF_EMU_CNT < (int)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_REPEAT_NUMBER))
                        perf.gPERF_EMU_CNT++;
                    else
                    {
                        perf.gPERF_EMU_CNT = 0;
                        if (perf.gPERF_EMU_ITR < (int)rwc.Dlg_GetNumVal(NUM_PERF_SENS_STEP_NUMBER))
                        {
                            perf.gPERF_EMU_ITR++;
                        }
                    }
                    if (perf.gPERF_EMU_ITR == ((int)rwc.Dlg_GetNumVal(NUM_PERF_SENS_STEP_NUMBER) - 1))
                    {
                        if (perf.gPERF_EMU_CNT > (rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_REPEAT_NUMBER)) - 3)
                        {
                            perf.gPERF_EMU_ERR++;
                        }
                    }

                    Thread.Sleep(1000);
                    stat0 = "";
                    // Reads sweep progress and strips line ends. Only replies containing " @ " are
                    // parsed.
                    stat0 = rmt.query_remote_cmd(rmt.lora_read_sens_progress);
                    stat0 = stat0.Replace("\n", "").Replace("\r", "");

                    if (stat0.Contains(" @ "))
                    {
                        // The reply is split on "@" and then on "/". For example, "12/100 @
                        // -120.5" gives split1 = {"12","100 "} and pval = -120.5. Double.Parse and
                        // int.Parse accept the surrounding spaces.
                        string[] split0 = stat0.Split("@".ToCharArray());
                        string[] split1 = split0[0].Split("/".ToCharArray());
                        double pval = 0;
                        try
                        {
                            pval = Double.Parse(split0[split0.Length - 1].Replace(".",gSepChar));
                            myDebug_msg("parsing pval=" + pval);
                        }
                        catch (Exception pex)
                        {
                            // An unreadable power sets pval to 10.
                            pval = 10d;
                            myDebug_msg("parsing err pval=" + pval);
                        }

                        try
                        {
                            // Item progress is the distance swept as a share of the full sweep,
                            // clamped to 0..100. For example, start -100, pval -110, step 1 and 20
                            // steps give 10/1/20*100 = 50.
                            progValue = (int)((Math.Abs((double)perf.PerfPerStartVal[test_idx % perf.IDX_END_OF_RX1].Value - pval) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_STEP) / (int)rwc.Dlg_GetNumVal(NUM_PERF_SENS_STEP_NUMBER)) * 100);
                            if (progValue >= 100)
                                progValue = 100;
                            if (progValue <= 0)
                                progValue = 0;
                            if (GetText(LB_CFG_CLASS).Contains("Class B"))
                            {
                                // The power step index is (start - pval)/step, truncated toward
                                // zero. For example, start -100, pval -104.5 and step 1 give index
                                // 4. Class A RX2 uses the RX2 row offset for the stored index.
                                perf.LORA_PERF_PING_MEASURING_PER_POW[test_idx % perf.IDX_END_OF_RX1] = (int)((((double)rwc.Dlg_GetNumVal(perf.PerfPerStartVal[test_idx % perf.IDX_END_OF_RX1]) - pval) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_STEP)));
                                incval = perf.LORA_PERF_PING_MEASURING_PER_POW[test_idx % perf.IDX_END_OF_RX1];
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                            {
                                perf.LORA_PERF_RXC_MEASURING_PER_POW[test_idx % perf.IDX_END_OF_RX1] = (int)((((double)rwc.Dlg_GetNumVal(perf.PerfPerStartVal[test_idx % perf.IDX_END_OF_RX1]) - pval) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_STEP)));
                                incval = perf.LORA_PERF_RXC_MEASURING_PER_POW[test_idx % perf.IDX_END_OF_RX1];
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                            {
                                if (test_idx < perf.IDX_END_OF_RX1)
                                {
                                    perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx % perf.IDX_END_OF_RX1] = (int)((((double)rwc.Dlg_GetNumVal(perf.PerfPerStartVal[test_idx % perf.IDX_END_OF_RX1]) - pval) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_STEP)));
                                    incval = perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx % perf.IDX_END_OF_RX1];
                                }
                                else if (test_idx < perf.IDX_END_OF_RX2)
                                {
                                    perf.LORA_PERF_RX2_MEASURING_PER_POW[test_idx - perf.IDX_STT_OF_RX2] = (int)((((double)rwc.Dlg_GetNumVal(perf.PerfPerStartVal[test_idx - perf.IDX_STT_OF_RX2]) - pval) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_STEP)));
                                    incval = perf.LORA_PERF_RX2_MEASURING_PER_POW[test_idx % perf.IDX_END_OF_RX1];
                                }
                            }
                            int t_idx = 0;

                            // When the step index changes, the finished step's PER is read and
                            // stored at incval - 1. For example, a move from 3 to 4 fills slot 3.
                            // oldpowval is updated even when parsing fails, so that step is not
                            // read again.
                            if (incval != oldpowval)
                            {
                                stat0 = rmt.query_remote_cmd("READ:SENSITIVITY:LAST_PER?");
                                stat0 = stat0.Replace("\n", "").Replace("\r", "").Replace(".", gSepChar);
                                if (!stat0.Contains("NA"))
                                {
                                    try
                                    {
                                        if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                        {
                                            if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[t_idx, incval - 1] = Double.Parse(stat0);
                                                }
                                            }
                                            else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[t_idx, incval - 1] = Double.Parse(stat0);
                                                }
                                            }
                                            else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[t_idx, incval - 1] = Double.Parse(stat0);
                                                }
                                                if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
                                                {
                                                    t_idx = test_idx - perf.IDX_STT_OF_RX2;
                                                    perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[t_idx, incval - 1] = Double.Parse(stat0);
                                                }
                                            }
                                        }
                                        if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                        {
                                            if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                            {
                                                t_idx = test_idx;
                                                perf.LORA_PERF_GW_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx] - 1] = Double.Parse(stat0);
                                            }
                                        }
                                        oldpowval = incval;
                                    }
                                    catch (Exception exx)
                                    {
                                        oldpowval = incval;
                                    }
                                }

                            }
                            else
                            {
                                // While still on the same step, split1[1] is read into
                                // repeated_cnt. A parse failure leaves it 0.
                                try
                                {
                                    int repeated_cnt = 0;
                                    try
                                    {
                                        repeated_cnt = int.Parse(split1[1]);
                                    }
                                    catch (Exception exx)
                                    {
                                    }

                                    // With a nonzero second field, the current slot gets the first
                                    // field divided by the packet repeat number. For example,
                                    // "12/100 @ ..." with repeat 100 stores 0.12.
                                    if (repeated_cnt > 0)
                                    {
                                        if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                        {
                                            if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[t_idx, incval] = (Double.Parse(split1[0]) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_REPEAT_NUMBER));
                                                }
                                            }
                                            else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[t_idx, incval] = (Double.Parse(split1[0]) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_REPEAT_NUMBER));
                                                }
                                            }
                                            else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[t_idx, incval] = (Double.Parse(split1[0]) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_REPEAT_NUMBER));
                                                }
                                                if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
                                                {
                                                    t_idx = test_idx - perf.IDX_STT_OF_RX2;
                                                    perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[t_idx, incval] = (Double.Parse(split1[0]) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_REPEAT_NUMBER));
                                                }
                                            }
                                        }
                                        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                        {
                                            try
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_GW_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[t_idx]] = (Double.Parse(split1[0]) / (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_POW_REPEAT_NUMBER));
                                                }

                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no count, the previous slot's value is copied into
                                        // the current one. At index 0 the read of slot -1 throws,
                                        // and the catch below writes 10 instead.
                                        if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                        {
                                            if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_PING_MEASURING_PER_POW[t_idx]] = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[t_idx, incval - 1];
                                                }
                                            }
                                            else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RXC_MEASURING_PER_POW[t_idx]] = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[t_idx, incval - 1];
                                                }
                                            }
                                            else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                {
                                                    t_idx = test_idx;
                                                    perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[t_idx]] = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[t_idx, incval - 1];
                                                }
                                                if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
                                                {
                                                    t_idx = test_idx - perf.IDX_STT_OF_RX2;
                                                    perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RX2_MEASURING_PER_POW[t_idx]] = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[t_idx, incval - 1];
                                                }
                                            }
                                        }
                                        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                        {
                                            try
                                            {
                                                if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                    perf.LORA_PERF_GW_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx]] = perf.LORA_PERF_GW_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx] - 1];

                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                }
                                catch (Exception parex)
                                {
                                    // Any failure in the same-step update writes 10 into the
                                    // current power slot.
                                    if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                    {
                                        if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                        {
                                            if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                            {
                                                t_idx = test_idx;
                                                perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_PING_MEASURING_PER_POW[t_idx]] = 10d;
                                            }
                                        }
                                        else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                        {
                                            if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                            {
                                                t_idx = test_idx;
                                                perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RXC_MEASURING_PER_POW[t_idx]] = 10d;
                                            }
                                        }
                                        else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                        {
                                            if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                            {
                                                t_idx = test_idx;
                                                perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[t_idx]] = 10d;
                                            }
                                            if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
                                            {
                                                t_idx = test_idx - perf.IDX_STT_OF_RX2;
                                                perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[t_idx, perf.LORA_PERF_RX2_MEASURING_PER_POW[t_idx]] = 10d;
                                            }
                                        }
                                    }
                                    else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                    {
                                        try
                                        {
                                            if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                                perf.LORA_PERF_GW_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx]] = 10d;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            // Overall progress adds this item's share. For example, 25 + 50/8 =
                            // 31.25 becomes 31. A value outside 0..100 is shown as 0.
                            int progressValue = 0;
                            string value = "";
                            try
                            {
                                progressValue = (int)((globalprog) + ((float)progValue / (float)perf.gPerfSelectedImemCnt));
                                if (progressValue < 0 || progressValue > 100)
                                    progressValue = 0;
                            }
                            catch (Exception werr)
                            {
                            }

                            rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, progressValue);
                            // Reads back the current slot, formatted to two decimals with a dot,
                            // and shows it beside the status text.
                            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                            {
                                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                {
                                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                    {
                                        value = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_PING_MEASURING_PER_POW[test_idx]].ToString("F2").Replace(gSepChar, ".");
                                    }
                                    myDebug_msg("(B)parsing per=" + value);
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                {
                                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                    {
                                        value = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RXC_MEASURING_PER_POW[test_idx]].ToString("F2").Replace(gSepChar, ".");
                                    }
                                    myDebug_msg("(C)parsing per=" + value);
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                {
                                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                    {
                                        value = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx]].ToString("F2").Replace(gSepChar, ".");
                                    }
                                    if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
                                    {
                                        value = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[test_idx - perf.IDX_STT_OF_RX2, perf.LORA_PERF_RX2_MEASURING_PER_POW[test_idx - perf.IDX_STT_OF_RX2]].ToString("F2").Replace(gSepChar, ".");
                                    }
                                    myDebug_msg("(A)parsing per=" + value);
                                }
                                SetText(LB_PER_STAT, stat0 + " : PER=" + value);
                            }
                            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                            {
                                try
                                {
                                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                                    {
                                        value = perf.LORA_PERF_GW_MEASURING_PER_VAL[test_idx, perf.LORA_PERF_RX1_MEASURING_PER_POW[test_idx]].ToString("F2").Replace(gSepChar, ".");
                                    }
                                    SetText(LB_PER_STAT, stat0 + " : PER=" + value);
                                    myDebug_msg("(G)parsing per=" + value);
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch (Exception fff)
                        {
                        }
                        add_testing_text(perf.PerfTestItemLB[test_idx]);
                        SetText(LB_PERF_TESTING_PROC, stat0 + " (" + progValue + "%)");
                    }
                    // Graphs are redrawn on every BUSY poll. Link messages are then drained
                    // without the 300 ms pause only when the scenario contains "FST".
                    refresh_per_graphs();

                    Thread.Sleep(10);
                    msgstatus = "";
                    while (true)
                    {
                        msgstatus = "";
                        msgstatus = rmt.query_remote_cmd(rmt.lora_read_link_msg);
                        if ((!msgstatus.Equals("") && (!msgstatus.Contains("NA"))))
                        {
                            show_link_msg_while_test(msgstatus);
                            if (!GetText(CB_PERF_PER_SCENARIO).Contains("FST"))
                            {

                                Thread.Sleep(300);
                            }
                        }
                        else
                        {
                            Thread.Sleep(100);
                            break;
                        }
                    }

                }
                if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
                {
                    set_stop_perf_per();
                    goto OUT_OF_IMEM_LOOP;
                }


                // Counts down the poll budget set above. When it reaches zero, the loop ends and
                // the final results are read.
                if (exec_timeout_cnt == 0)
                {
                    break;
                }
                // Class C polls every 300 ms, other classes every 1000 ms.
                if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    Thread.Sleep(300);
                else
                    Thread.Sleep(1000);
                exec_timeout_cnt--;
            } while (exec_timeout_cnt > 0);
            Thread.Sleep(500);

            double Measper = 10d;
            int bOk = 0;

            try
            {
                // A sensitivity reply that does not parse leaves meassens at 0.
                meassens = Double.Parse(rmt.query_remote_cmd(rmt.lora_read_sens_level).Replace(".",gSepChar));
            }
            catch (Exception gex)
            {
                meassens = 0;
            }
            try
            {
                // A PER reply that does not parse leaves Measper at 10.
                Measper = Double.Parse(rmt.query_remote_cmd("READ:SENSITIVITY:PER?").Replace(".",gSepChar));
            }
            catch (Exception ze)
            {
                Measper = 10d;
            }
            // With more than one power step, the verdict compares sensitivity: a lower level
            // passes. For example, -128.3 against -125 passes and -121 fails. With a single step,
            // the measured PER must not exceed the target PER, so 0.05 against 0.1 passes.
            if (rwc.Dlg_GetNumVal(NUM_PERF_SENS_STEP_NUMBER) > 1)
            {
                if (meassens <= minsensval)
                {
                    bOk = 1;
                }
                else
                {
                    bOk = 0;
                }
            }
            else
            {
                if (Measper <= (double)rwc.Dlg_GetNumVal(NUM_PERF_SENS_TARGET_PER))
                {
                    bOk = 1;
                }
                else
                {
                    bOk = 0;
                }
            }

            string str0 = "";
            if (bOk == 1)
            {
                str0 = "PASS";
            }
            else
            {
                str0 = "FAIL";
            }

            // Each report line is appended to richTextBox1 through RPT_N_TMP, and
            // set_mytext_summary_format is called before each append. Keep that pairing when
            // adding lines.
            mySetRtbFont(Color.Black);
            set_mytext_summary_format();
            myAddText(richTextBox1, RPT_N_TMP, "\n\n\t[TEST RESULT]\n");

            set_mytext_bcolor(Color.White);
            set_mytext_summary_format();
            myAddText(richTextBox1, RPT_N_TMP, "\t\t" + PERF_HEAD_STR_LINE + "\n");
            set_mytext_summary_format();
            myAddText(richTextBox1, RPT_N_TMP, "\t\t[SENSITIVITY RESULT]\n");

            // A sweep reports PER with three decimals and sensitivity with one decimal in dBm. A
            // single step reports PER only.
            if (rwc.Dlg_GetNumVal(NUM_PERF_SENS_STEP_NUMBER) > 1)
            {
                set_mytext_summary_format();
                myAddText(richTextBox1, RPT_N_TMP, "\t\t\tMEASURED PER\t\t:\t" + Measper.ToString("F3").Replace(gSepChar, ".") + "\n");
                set_mytext_summary_format();
                myAddText(richTextBox1, RPT_N_TMP, "\t\t\tMEASURED SENSITIVITY\t:\t" + meassens.ToString("F1").Replace(gSepChar, ".") + " dBm\n\n");
            }
            else
            {
                set_mytext_summary_format();
                myAddText(richTextBox1, RPT_N_TMP, "\t\t\tMEASURED PER\t\t:\t" + Measper.ToString("F3").Replace(gSepChar, ".") + "\n\n");
            }
            set_mytext_summary_format();
            myAddText(richTextBox1, RPT_N_TMP, "\t\t[VERDICT]\n\t\t\t");

            // The verdict text picks its own color before it is appended. Black is restored
            // afterwards for the closing lines.
            set_test_verdict_color(str0);
            myAddText(richTextBox1, RPT_N_TMP, str0 + "\n");

            mySetRtbFont(Color.Black);
            set_mytext_summary_format();
            myAddText(richTextBox1, RPT_N_TMP, "\t\t" + PERF_HEAD_STR_LINE + "\n");
            set_mytext_summary_format();
            myAddText(richTextBox1, RPT_N_TMP, "\t\t[ELAPSED TIME] " + GetText(LB_ELAPSED_TIME_CURR_ITEM) + "\n\n\n");
            set_mytext_summary_format();

            // After the graph refresh, end devices copy the downlink frequency list used for the
            // first IDX_END_OF_RX1 entries into the tested list.
            perf_renew_per_tested_graph_and_text();
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                for (int g = 0; g < perf.IDX_END_OF_RX1; g++)
                {
                    perf.gPER_TESTED_TARGET_DL_FREQ_LIST[g] = perf.gPER_TESTING_TARGET_DL_FREQ_LIST[g];
                }
            }
            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
            {
                set_stop_perf_per();
                goto OUT_OF_IMEM_LOOP;
            }
            // With image capture on and one of the two named tester serials, the tester is
            // returned to the sensitivity screen and remote lock is sent. Blank lines are added to
            // the report.
            if (CK_PASTE_CAPTURED_IMG.Checked == true)
            {
                if (GetText(LB_SERIAL).Contains("RWC5020A") || GetText(LB_SERIAL).Contains("RWC5020B"))
                {
                    rmt.query_remote_cmd(rmt.lora_conf_move_scr_sens);
                    rmt.query_remote_cmd(rmt.lora_conf_remote_lock);

                    set_mytext_summary_format();
                    myAddText(richTextBox1, RPT_N_TMP, "\n\n\n");
                }
            }
            if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
            {
                set_stop_perf_per();
                goto OUT_OF_IMEM_LOOP;
            }

            try
            {

                // The report path is DutPath\DutName_<item name>.rtf, with the item name taken
                // from the array for the class. Gateway indexes at or beyond IDX_END_OF_GWPER take
                // the Class A name. A NON-SIGNAL DUT adds nothing after "_".
                string fname = PrjData.DutPath + "\\" + PrjData.DutName + "_";
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        fname += perf.PERF_TEST_ITEM_B[test_idx] + ".rtf";
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        fname += perf.PERF_TEST_ITEM_C[test_idx] + ".rtf";
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        fname += perf.PERF_TEST_ITEM_A[test_idx] + ".rtf";
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    if (test_idx < perf.IDX_END_OF_GWPER)
                    {
                        fname += perf.PERF_TEST_GW_ITEM[test_idx] + ".rtf";
                    }
                    else
                    {
                        fname += perf.PERF_TEST_ITEM_A[test_idx] + ".rtf";
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                {
                    
                }
                // Saves RTB_TMP as rich text after set_pass_fail_text_change. Any exception is
                // swallowed, so a failed save does not stop the rest of the item.
                set_pass_fail_text_change(RTB_TMP);
                RTB_TMP.SaveFile(fname, RichTextBoxStreamType.RichText);
            }
            catch (Exception pper)
            {
            }

            // Stores measured sensitivity and PER, copies the sweep parameters from TESTING to
            // TESTED, and records elapsed whole seconds. For example, 95,400 ms gives 95. It then
            // sets the verdict.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                {
                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                    {
                        perf.LORA_PERF_PING_MEASURED_SENS[test_idx] = meassens;
                        perf.LORA_PERF_PING_MEASURED_PER[test_idx] = Measper;
                        perf.LORA_PERF_PING_TESTED_POW_START[test_idx] = perf.LORA_PERF_PING_TESTING_POW_START[test_idx];
                        perf.LORA_PERF_PING_TESTED_POW_STEP[test_idx] = perf.LORA_PERF_PING_TESTING_POW_STEP[test_idx];
                        perf.LORA_PERF_PING_TESTED_NUM_POW[test_idx] = perf.LORA_PERF_PING_TESTING_NUM_POW[test_idx];
                        perf.LORA_PERF_PING_TESTED_TARGET_PER[test_idx] = perf.LORA_PERF_PING_TESTING_TARGET_PER[test_idx];
                        perf.LORA_PERF_PING_TESTED_NUM_PACKET[test_idx] = perf.LORA_PERF_PING_TESTING_NUM_PACKET[test_idx];
                        perf.PERF_ITEM_TESTED_PING_TIME_ED[test_idx] = (Environment.TickCount - timegap) / 1000;
                    }
                    if (bOk == 1)
                    {

                        perf.PERF_TEST_RESULT_PING[test_idx] = TESTED_PASS;
                    }
                    else if (bOk == 0)
                    {

                        perf.PERF_TEST_RESULT_PING[test_idx] = TESTED_FAIL;
                    }
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                    {
                        perf.LORA_PERF_RXC_MEASURED_SENS[test_idx] = meassens;
                        perf.LORA_PERF_RXC_MEASURED_PER[test_idx] = Measper;
                        perf.LORA_PERF_RXC_TESTED_POW_START[test_idx] = perf.LORA_PERF_RXC_TESTING_POW_START[test_idx];
                        perf.LORA_PERF_RXC_TESTED_POW_STEP[test_idx] = perf.LORA_PERF_RXC_TESTING_POW_STEP[test_idx];
                        perf.LORA_PERF_RXC_TESTED_NUM_POW[test_idx] = perf.LORA_PERF_RXC_TESTING_NUM_POW[test_idx];
                        perf.LORA_PERF_RXC_TESTED_TARGET_PER[test_idx] = perf.LORA_PERF_RXC_TESTING_TARGET_PER[test_idx];
                        perf.LORA_PERF_RXC_TESTED_NUM_PACKET[test_idx] = perf.LORA_PERF_RXC_TESTING_NUM_PACKET[test_idx];
                        perf.PERF_ITEM_TESTED_RXC_TIME_ED[test_idx] = (Environment.TickCount - timegap) / 1000;
                    }
                    if (bOk == 1)
                    {

                        perf.PERF_TEST_RESULT_RXC[test_idx] = TESTED_PASS;
                    }
                    else if (bOk == 0)
                    {

                        perf.PERF_TEST_RESULT_RXC[test_idx] = TESTED_FAIL;
                    }
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                {
                    if (test_idx >= perf.IDX_STT_OF_RX1 && test_idx < perf.IDX_END_OF_RX1)
                    {
                        perf.LORA_PERF_RX1_MEASURED_SENS[test_idx] = meassens;
                        perf.LORA_PERF_RX1_MEASURED_PER[test_idx] = Measper;
                        perf.LORA_PERF_RX1_TESTED_POW_START[test_idx] = perf.LORA_PERF_RX1_TESTING_POW_START[test_idx];
                        perf.LORA_PERF_RX1_TESTED_POW_STEP[test_idx] = perf.LORA_PERF_RX1_TESTING_POW_STEP[test_idx];
                        perf.LORA_PERF_RX1_TESTED_NUM_POW[test_idx] = perf.LORA_PERF_RX1_TESTING_NUM_POW[test_idx];
                        perf.LORA_PERF_RX1_TESTED_TARGET_PER[test_idx] = perf.LORA_PERF_RX1_TESTING_TARGET_PER[test_idx];
                        perf.LORA_PERF_RX1_TESTED_NUM_PACKET[test_idx] = perf.LORA_PERF_RX1_TESTING_NUM_PACKET[test_idx];
                        perf.PERF_ITEM_TESTED_RX1_TIME_ED[test_idx] = (Environment.TickCount - timegap) / 1000;
                    }
                    else if (test_idx >= perf.IDX_STT_OF_RX2 && test_idx < perf.IDX_END_OF_RX2)
                    {
                        // RX2 results use the offset row, while the Class A verdict below still
                        // uses test_idx directly.
                        int t_idx = test_idx - perf.IDX_STT_OF_RX2;
                        perf.LORA_PERF_RX2_MEASURED_SENS[t_idx] = meassens;
                        perf.LORA_PERF_RX2_MEASURED_PER[t_idx] = Measper;
                        perf.LORA_PERF_RX2_TESTED_POW_START[t_idx] = perf.LORA_PERF_RX2_TESTING_POW_START[t_idx];
                        perf.LORA_PERF_RX2_TESTED_POW_STEP[t_idx] = perf.LORA_PERF_RX2_TESTING_POW_STEP[t_idx];
                        perf.LORA_PERF_RX2_TESTED_NUM_POW[t_idx] = perf.LORA_PERF_RX2_TESTING_NUM_POW[t_idx];
                        perf.LORA_PERF_RX2_TESTED_TARGET_PER[t_idx] = perf.LORA_PERF_RX2_TESTING_TARGET_PER[t_idx];
                        perf.LORA_PERF_RX2_TESTED_NUM_PACKET[t_idx] = perf.LORA_PERF_RX2_TESTING_NUM_PACKET[t_idx];
                        perf.PERF_ITEM_TESTED_RX2_TIME_ED[t_idx] = (Environment.TickCount - timegap) / 1000;
                    }
                    if (bOk == 1)
                    {

                        perf.PERF_TEST_PF_A[test_idx] = TESTED_PASS;
                    }
                    else if (bOk == 0)
                    {

                        perf.PERF_TEST_PF_A[test_idx] = TESTED_FAIL;
                    }
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {

                try
                {
                    // The bounds check covers only the parameter copy. The verdict write below
                    // relies on the surrounding catch when the index is out of range.
                    if (test_idx >= 0 && test_idx < perf.NUM_GW_PER_TEST_ITEM)
                    {
                        perf.LORA_PERF_GW_MEASURED_SENS[test_idx] = meassens;
                        perf.LORA_PERF_GW_MEASURED_PER[test_idx] = Measper;
                        perf.LORA_PERF_GW_TESTED_POW_START[test_idx] = perf.LORA_PERF_GW_TESTING_POW_START[test_idx];
                        perf.LORA_PERF_GW_TESTED_POW_STEP[test_idx] = perf.LORA_PERF_GW_TESTING_POW_STEP[test_idx];
                        perf.LORA_PERF_GW_TESTED_NUM_POW[test_idx] = perf.LORA_PERF_GW_TESTING_NUM_POW[test_idx];
                        perf.LORA_PERF_GW_TESTED_TARGET_PER[test_idx] = perf.LORA_PERF_GW_TESTING_TARGET_PER[test_idx];
                        perf.LORA_PERF_GW_TESTED_NUM_PACKET[test_idx] = perf.LORA_PERF_GW_TESTING_NUM_PACKET[test_idx];
                        perf.PERF_ITEM_TESTED_TIME_GW[test_idx] = (Environment.TickCount - timegap) / 1000;
                    }
                    if (bOk == 1)
                    {
                        perf.PERF_GW_TEST_RESULT[test_idx] = TESTED_PASS;
                    }
                    else if (bOk == 0)
                    {
                        perf.PERF_GW_TEST_RESULT[test_idx] = TESTED_FAIL;
                    }
                }
                catch
                {
                }
            }
            // Records the LoRaWAN version selected for this run.
            perf.PERF_TESTED_WAN_VER_STR = GetText(CB_LORAWAN_VER);

        // Reached after normal completion and after every abort check, but not after a tester
        // STOP. get_lorawan_keys runs first, then the done flag is updated.
        OUT_OF_IMEM_LOOP:
            get_lorawan_keys();
            // The done flag for this test is ORed with NOT_TESTED when the item was skipped and
            // with TESTED otherwise. Earlier bits are kept.
            rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] = rwc.gSkipFlag == 1 ? rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] | NOT_TESTED : rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] | TESTED;
            // Tested parameters are updated before the project ini is saved. Graphs are redrawn,
            // the device ini is saved under "PERF", the item timer stops and the status labels are
            // cleared.
            update_perf_per_tested_params(test_idx);
            save_ini_prj(PrjData.PrjIniName);
            perf_renew_per_tested_graph_and_text();
            save_ini_dut(PrjData.DutIniName, "PERF");
            stop_timer_Curr_item_test_time();
            SetText(LB_PERF_TESTING_PROC, "");
            SetText(LB_PER_STAT, "");
        }
    }
}
