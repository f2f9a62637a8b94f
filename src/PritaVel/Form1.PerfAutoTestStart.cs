/*
 * Validates and launches the automated LoRa performance test from a single button that both starts
 * and stops it. The click handler resets shared flags and checks the connection, project, channel
 * mode, band licence, already-tested items, target masks, stop powers against the instrument
 * minimum, item selection and device keys, returning early with a message on the first failure.
 * When every check passes, it locks the screen, sets rwc.gAtest_flag, starts timer_stop_mon and
 * runs Start_Lora_PerfAuto_Thread on thr_auto_perf. That thread runs the whole test, then
 * re-enables the controls, restores the START TEST caption and clears the flags the handler set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace PritaVel
{
public partial class Form1 : Form
{
    /// <summary>
    /// Body of thr_auto_perf, started only at the end of a start click that passed every check. It
    /// blocks in do_perf_auto_win for the whole run, then undoes the handler's screen lock. It
    /// restores the caption to "START TEST" so that the next click takes the start branch again.
    /// </summary>
    private void Start_Lora_PerfAuto_Thread()
    {
        // The Class C warning appears only for an end device, and only while CK_CLASS_C_TEST_WARN
        // is unchecked.
        if (GetText(LB_CFG_CLASS).Equals("Class C") && GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE") && (CK_CLASS_C_TEST_WARN.Checked == false))
        {
            show_class_c_warning();
        }

        // Instruments whose serial label contains "RWC5020M" skip the remote lock query. All
        // others get it before parameters are synced.
        if (GetText(LB_SERIAL).Contains("RWC5020M") == false)
        {
            rmt.query_remote_cmd(rmt.lora_conf_remote_lock);
        }
        // Syncing before gRunStat is set and the run begins makes the instrument use the values
        // currently shown on the PC.
        sync_param_btw_pc_2_dorribex5020();

        rwc.gRunStat = rwc.RUNNING_PERF_TEST;

        // Returns only when the automated run ends, so everything below is teardown.
        do_perf_auto_win();

        rwc.Dlg_Visible(this.PRG_CREATING_DOC, false);
        zoom_per_graph();
        this.refresh_per_graphs();
        gui_enable_all_buttons();

        rwc.Dlg_Enable(BT_RUN_PERF_TEST, true);
        SetText(BT_RUN_PERF_TEST, "START TEST");
        system_change_bt_img_to(BT_RUN_PERF_TEST, img_btn_run);

        this.myDebug_msg("call timer_stop_mon");
        // The handler set gAtest_flag to 1 and started timer_stop_mon just before this thread;
        // clearing these flags here marks the run as finished for code that reads them.
        rwc.gTimer_stop_mon_flag = 0;

        rwc.gAtest_flag = 0;
    }

    /// <summary>
    /// Runs the performance items ticked and shown when the run starts, in table order: the
    /// receive items (below IDX_END_OF_RX2) through do_perf_per and the TX power items (from
    /// IDX_STT_OF_POW) through do_perf_tx_pow. Each item saves its own result, and the skip flag
    /// is cleared before each one. A stop (rwc.gAtest_flag 0) ends the run before the next item.
    /// The begin and finish times and the total timer cover the whole run.
    /// </summary>
    private void do_perf_auto_win()
    {
        // The selection is taken once, on the UI thread, so a later tab change cannot hide items.
        System.Collections.Generic.List<int> items = new System.Collections.Generic.List<int>();
        for (int i = 0; i < perf.IDX_END_OF_POW; i++)
        {
            if (rwc.Dlg_GetCkChk(perf.PerfTestItemCK[i]) && rwc.Dlg_GetVis(perf.PerfTestItemCK[i])) items.Add(i);
        }

        begin_timer_total_test_time();
        set_test_begin_time("PERF_PER");
        foreach (int i in items)
        {
            if (rwc.gAtest_flag == 0) break;
            rwc.gSkipFlag = 0;
            if (i < perf.IDX_END_OF_RX2) do_perf_per(i);
            else if (i >= perf.IDX_STT_OF_POW) do_perf_tx_pow(i);
        }
        set_test_finish_time("PERF_PER");
        stop_timer_total_test_time();
    }

    private void set_per_graph_min_max()
    {

    }
    /// <summary>
    /// Applies the same window, rwc.EQUIP_MIN_POW to rwc.EQUIP_MAX_POW, to the start-power and
    /// criteria-power fields of DR0 to DR9. It then checks both TX power fields against the same
    /// limits and calls set_per_graph_min_max.
    /// </summary>
    private void check_min_max_power(String EQUIP_STR)
    {
        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR0, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR1, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR2, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);


        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR3, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR4, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);


        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR5, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);


        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR6, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR7, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR8, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_START_DR9, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR0, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR1, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR2, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);


        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR3, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR4, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR5, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR6, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR7, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR8, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_PERF_SENS_POW_CRITERIA_DR9, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        // The manufacturing and RF TX power fields share the sensitivity fields' equipment window.
        check_numeric_min_max(NUM_MFG_TX_POW, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        check_numeric_min_max(NUM_RF_TX_POW, rwc.EQUIP_MIN_POW, rwc.EQUIP_MAX_POW);

        this.set_per_graph_min_max();
    }

    /// <summary>
    /// The button's caption picks the branch: "START TEST" validates and launches a run, any
    /// caption containing "STOP" ends one. Checks before the timer stop apply to both branches, so
    /// a failed connection or project check also blocks stopping.
    /// </summary>
    private void BT_RUN_PERF_TEST_Click(object sender, EventArgs e)
    {
        // Clears painting, graph-update, DUT-list and project-open flags shared with other
        // handlers before either branch runs.
        gPaint_flag_PN_DRAW_PER = false;
        perf.gUpdataing_per_graph = 0;
        rwc.gUpdating_dut_list_flag = 0;
        rwc.gOpeningPrjIniFlag = 0;

        // The channel group state and the mask are refreshed on every click, including clicks that
        // return at the checks below.
        this.get_rf_chgrp_stat();
        set_ch_mask_ato_8_64_ch(1);
        // An invalid connection or project returns here with no message from this method.
        if (check_connection_valid_proj() == -1)
        {
            return;
        }

        if (IF_PRJ_VALID() == false)
        {
            return;
        }
        this.richTextBox1.BringToFront();

        bool ck_ed_64_ch_chk = true;
        // The 64-channel check applies only when starting, and only if CK_ED_64CH or
        // CK_ED_32CH_GR2 is ticked. When it fails, gAtest_flag is cleared before returning.
        if (GetText(BT_RUN_PERF_TEST).Equals("START TEST"))
        {
            if (CK_ED_64CH.Checked || CK_ED_32CH_GR2.Checked)
            {
                ck_ed_64_ch_chk = check_can_run_with_64_ch_mode();
            }
            if (ck_ed_64_ch_chk == false)
            {
                MessageBox.Show("TEST condition has 64CH condition\nBut there is no option available\nTest will be terminated");
                rwc.gAtest_flag = 0;
                return;
            }
        }

        // A non-white gateway IP button sets gStopListenProc even if a later check aborts the
        // click.
        if (BT_GW_IP_CONFIG.BackColor != Color.White)
        {
            rwc.gStopListenProc = 1;
        }

        // A gateway set to Class B or C is rejected for both start and stop.
        if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
        {
            if (GetText(LB_CFG_CLASS).Contains("Class B") || GetText(LB_CFG_CLASS).Contains("Class C"))
            {
                MessageBox.Show("Not support this test\nPER Test for Class B or C of GATEWAY");
                return;
            }
        }

        // While gDisp_thread_flag is 1 the click only shows the wait popup.
        if (rwc.gDisp_thread_flag == 1)
        {
            popup_wait_win();
            return;
        }

        this.Focus();
        close_my_popup();
        rwc.gSkipFlag = 0;
        int frame_i = 0;
        int ret_val = 1;

        try
        {
            // The remote monitor timer is stopped for both branches; any exception from stopping
            // it is swallowed.
            timer_rmon.Stop();
            timer_rmon.Enabled = false;
        }
        catch (Exception) { }

        {
            if (GetText(BT_RUN_PERF_TEST).Equals("START TEST"))
            {
                // Aborts a previous worker that is still alive before the checks for a new run.
                if (thr_auto_perf != null)
                {
                    try
                    {
                        if (thr_auto_perf.IsAlive) thr_auto_perf.Abort();
                    }
                    catch (Exception) { }
                }
                // ck_band_lic returns 0 when the band is licensed. A 1 names the 400 MHz option
                // and any other non-zero value names the 900 MHz option.
                int eq_stat = ck_band_lic();
                if (eq_stat != 0)
                {
                    MessageBox.Show("No BAND Option license(" + (eq_stat == 1 ? "400 MHz)" : "900 MHz)"));
                    return;
                }


                // Previous parameters are saved before the stop values are recomputed and the
                // sensitivity criteria ranges are checked.
                save_prv_perf_params();

                change_sens_pow_stop_values();
                check_invalid_sens_cri_range_all();

                if (RTB_MY.Visible) RTB_MY.AppendText("BT_RUN_PERF_TEST_Click(); call set_target_mask_ck_enables_n_value_set()" + "\n");

                // With rwc.gTestWoEquip equal to 1 a run may start without a connected instrument.
                if (rwc.gTestWoEquip != 1 && rwc.gRWC5020_IsConnected == 0)
                {
                    MessageBox.Show(rwc.MSG_RWC502x_NOT_CONNECTED);
                    return;
                }

                String pre_warn_msg = "";
                int some_itm_is_checked_already = 0;
                double minimum_test_pw = (double)rwc.EQUIP_MIN_POW;

                int lal;
                // An item counts as already tested when its label colour is not black and its
                // checkbox is both checked and visible.
                for (lal = 0; lal < perf.NUM_PERF_ED_CLK_TEST; lal++)
                {
                    if ((perf.PerfTestItemLB[lal].ForeColor != Color.Black) && (perf.PerfTestItemCK[lal].Checked) && perf.PerfTestItemCK[lal].Visible)
                    {
                        some_itm_is_checked_already++;
                    }
                }
                // The wording is singular for exactly one such item and plural otherwise.
                // Answering No sets ret_val to 0 and abandons the start; with no such items
                // ret_val stays 1 and no prompt appears.
                if (some_itm_is_checked_already > 0)
                {
                    if (some_itm_is_checked_already == 1)
                    {
                        pre_warn_msg += ("\n" + "Some checked item is already tested" + "\n" + "If you continue, tested item result is going to be overwritten." + "\n" + "Do you want to continue to test?");
                    }
                    else
                    {
                        pre_warn_msg += ("\n" + "Some checked items are already tested" + "\n" + "If you continue, tested item result is going to be overwritten." + "\n" + "Do you want to continue to test?");
                    }
                    if (MessageBox.Show(pre_warn_msg, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        ret_val = 1;
                    }
                    else
                    {
                        ret_val = 0;
                    }
                }
                if (ret_val == 0) return;

                // The target-mask checks apply to end devices only, and region labels containing
                // US, AU or CN skip the RX PER mask check.
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    some_itm_is_checked_already = 0;
                    if (!(GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("CN")))
                    {
                        // The first six checkboxes are counted as RX PER items. If any is ticked
                        // while gPERF_PER_ED_TARGET_MASK_VAL is 0 and the class is neither B nor
                        // C, the start is refused.
                        for (int mmm = 0; mmm < 6; mmm++)
                        {
                            if (perf.PerfTestItemCK[mmm].Checked)
                            {
                                some_itm_is_checked_already++;
                            }
                        }
                        if (!(GetText(LB_CFG_CLASS).Contains("Class B") || GetText(LB_CFG_CLASS).Contains("Class C")))
                        {
                            if ((some_itm_is_checked_already > 0) && perf.gPERF_PER_ED_TARGET_MASK_VAL == 0)
                            {
                                MessageBox.Show("At least one target mask channel" + ("\n") + "should be check for your selected RX PER test");
                                return;
                            }
                        }
                    }

                    some_itm_is_checked_already = 0;
                    // Counts power items from IDX_STT_OF_POW up to IDX_END_OF_POW - 2 inclusive.
                    // For example, with 20 and 25 the loop covers items 20 to 23.
                    for (int mmm = perf.IDX_STT_OF_POW; mmm < (perf.IDX_END_OF_POW - 1); mmm++)
                    {
                        if (perf.PerfTestItemCK[mmm].Checked)
                        {
                            some_itm_is_checked_already++;
                        }
                    }

                    // Refuses the start only when all of these hold: the DR text contains neither
                    // "FSK" nor "250", at least one power item in that range is ticked,
                    // gPERF_POW_ED_TARGET_MASK_VAL is 0, the scenario is not the certification CW
                    // one, and the region is not US, AU or CN.
                    if ((!(GetText(CB_PERF_TXPOW_DR).Contains("FSK") || GetText(CB_PERF_TXPOW_DR).Contains("250"))) && (some_itm_is_checked_already > 0)
                        && perf.gPERF_POW_ED_TARGET_MASK_VAL == 0 && (!GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_CERTI_CW))
                        && (!(GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("CN"))))
                    {
                        MessageBox.Show("At least one target mask channel" + ("\n") + "should be check for your selected TX POWER test");
                        return;
                    }

                    some_itm_is_checked_already = 0;
                    for (int mmm = perf.IDX_STT_OF_CLK; mmm < (perf.IDX_END_OF_CLK); mmm++)
                    {
                        if (perf.PerfTestItemCK[mmm].Checked)
                        {
                            some_itm_is_checked_already++;
                        }
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                }
                else
                {
                }


                minimum_test_pw = (double)rwc.EQUIP_MIN_POW;
                double tmp_tp_mp = minimum_test_pw;
                // tmp_rx_max_mp starts at -150, so the first checked start power above -150
                // replaces it. tmp_rx_min_mp starts at -10, so the first stop power below -10
                // replaces it.
                double tmp_rx_max_mp = -150;
                double tmp_rx_min_mp = -10;
                int range_err = 0;
                int nm_itm;
                String str_too_low_itm = "";
                clear_begin_end_time_label();

                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        for (frame_i = 0; frame_i < perf.NUM_ED_PER_TEST_ITEM; frame_i++)
                        {
                            // Stop power is start minus step times (steps - 1). For example, start
                            // -60, step 5 and 9 steps give -60 - 5*8 = -100; with 1 step the stop
                            // equals the start.
                            tmp_tp_mp = perf.LORA_PERF_PING_TESTING_POW_START[frame_i]
                                - (perf.LORA_PERF_PING_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_PING_TESTING_NUM_POW[frame_i] - 1));

                            if (perf.PerfTestItemCK[frame_i].Checked)
                            {
                                tmp_rx_max_mp = perf.LORA_PERF_PING_TESTING_POW_START[frame_i] > tmp_rx_max_mp ?
                                                perf.LORA_PERF_PING_TESTING_POW_START[frame_i] : tmp_rx_max_mp;
                                tmp_rx_min_mp = tmp_tp_mp < tmp_rx_min_mp ?
                                                tmp_tp_mp : tmp_rx_min_mp;
                            }
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        for (frame_i = 0; frame_i < perf.NUM_ED_PER_TEST_ITEM; frame_i++)
                        {
                            tmp_tp_mp = perf.LORA_PERF_RXC_TESTING_POW_START[frame_i]
                                - (perf.LORA_PERF_RXC_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_RXC_TESTING_NUM_POW[frame_i] - 1));

                            if (perf.PerfTestItemCK[frame_i].Checked)
                            {
                                tmp_rx_max_mp = perf.LORA_PERF_RXC_TESTING_POW_START[frame_i] > tmp_rx_max_mp ?
                                                perf.LORA_PERF_RXC_TESTING_POW_START[frame_i] : tmp_rx_max_mp;
                                tmp_rx_min_mp = tmp_tp_mp < tmp_rx_min_mp ?
                                                tmp_tp_mp : tmp_rx_min_mp;
                            }
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        // For Class A, the RX1 and RX2 blocks are scanned only when their top
                        // panel's background is not white. RX2 entry i maps to checkbox i +
                        // IDX_END_OF_RX1.
                        if (PN_PERF_PER_RX1_CK_TOP.BackColor != Color.White)
                        {
                            for (frame_i = 0; frame_i < perf.IDX_END_OF_RX1; frame_i++)
                            {
                                tmp_tp_mp = perf.LORA_PERF_RX1_TESTING_POW_START[frame_i]
                                    - (perf.LORA_PERF_RX1_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_RX1_TESTING_NUM_POW[frame_i] - 1));

                                if (perf.PerfTestItemCK[frame_i].Checked)
                                {
                                    tmp_rx_max_mp = perf.LORA_PERF_RX1_TESTING_POW_START[frame_i] > tmp_rx_max_mp ?
                                                    perf.LORA_PERF_RX1_TESTING_POW_START[frame_i] : tmp_rx_max_mp;
                                    tmp_rx_min_mp = tmp_tp_mp < tmp_rx_min_mp ?
                                                    tmp_tp_mp : tmp_rx_min_mp;
                                }
                            }
                        }
                        if (PN_PERF_PER_RX2_CK_TOP.BackColor != Color.White)
                        {
                            for (frame_i = 0; frame_i < perf.IDX_END_OF_RX1; frame_i++)
                            {
                                tmp_tp_mp = perf.LORA_PERF_RX2_TESTING_POW_START[frame_i]
                                    - (perf.LORA_PERF_RX2_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_RX2_TESTING_NUM_POW[frame_i] - 1));
                                if (perf.PerfTestItemCK[frame_i + perf.IDX_END_OF_RX1].Checked)
                                {
                                    tmp_rx_max_mp = perf.LORA_PERF_RX2_TESTING_POW_START[frame_i] > tmp_rx_max_mp ?
                                                    perf.LORA_PERF_RX2_TESTING_POW_START[frame_i] : tmp_rx_max_mp;
                                    tmp_rx_min_mp = tmp_tp_mp < tmp_rx_min_mp ?
                                                    tmp_tp_mp : tmp_rx_min_mp;
                                }
                            }
                        }
                    }

                    // Class A covers twice NUM_ED_PER_TEST_ITEM items because RX1 and RX2 items
                    // follow each other. Any other class gets 0, so the range loop is skipped.
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        nm_itm = perf.NUM_ED_PER_TEST_ITEM;
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        nm_itm = perf.NUM_ED_PER_TEST_ITEM;
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        nm_itm = perf.NUM_ED_PER_TEST_ITEM * 2;
                    }
                    else
                    {
                        nm_itm = 0;
                    }

                    // This second pass recomputes each stop power regardless of panel colour. It
                    // stops at the first checked item whose stop is below rwc.EQUIP_MIN_POW and
                    // names that item's label in the message.
                    for (frame_i = 0; frame_i < nm_itm; frame_i++)
                    {
                        if (GetText(LB_CFG_CLASS).Contains("Class B"))
                        {
                            tmp_tp_mp = perf.LORA_PERF_PING_TESTING_POW_START[frame_i]
                                - (perf.LORA_PERF_PING_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_PING_TESTING_NUM_POW[frame_i] - 1));
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                        {
                            tmp_tp_mp = perf.LORA_PERF_RXC_TESTING_POW_START[frame_i]
                                - (perf.LORA_PERF_RXC_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_RXC_TESTING_NUM_POW[frame_i] - 1));
                        }
                        else
                        {
                            // Indexes from IDX_END_OF_RX1 onward read the RX2 arrays, offset by
                            // IDX_END_OF_RX1. For example, with IDX_END_OF_RX1 = 8, frame_i 10
                            // reads RX2 entry 2.
                            if (frame_i < perf.IDX_END_OF_RX1)
                            {
                                tmp_tp_mp = perf.LORA_PERF_RX1_TESTING_POW_START[frame_i]
                                    - (perf.LORA_PERF_RX1_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_RX1_TESTING_NUM_POW[frame_i] - 1));
                            }
                            else
                            {
                                tmp_tp_mp = perf.LORA_PERF_RX2_TESTING_POW_START[frame_i - perf.IDX_END_OF_RX1]
                                    - (perf.LORA_PERF_RX2_TESTING_POW_STEP[frame_i - perf.IDX_END_OF_RX1] * (perf.LORA_PERF_RX2_TESTING_NUM_POW[frame_i - perf.IDX_END_OF_RX1] - 1));
                            }
                        }

                        if ((tmp_tp_mp < (double)rwc.EQUIP_MIN_POW) && perf.PerfTestItemCK[frame_i].Checked)
                        {
                            str_too_low_itm = "'" + GetText(perf.PerfTestItemLB[frame_i]) + "'";
                            range_err = 1;
                            break;
                        }
                    }
                    if (range_err == 1)
                    {
                        MessageBox.Show(str_too_low_itm + " STOP POWER is lower than RWC5020's MIN POWER .\nPlease set parameters correctly");
                        return;
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    // Gateways use the GW power arrays for the first IDX_END_OF_RX1 items only.
                    for (frame_i = 0; frame_i < perf.IDX_END_OF_RX1; frame_i++)
                    {
                        tmp_tp_mp = perf.LORA_PERF_GW_TESTING_POW_START[frame_i]
                            - (perf.LORA_PERF_GW_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_GW_TESTING_NUM_POW[frame_i] - 1));

                        if (perf.PerfTestItemCK[frame_i].Checked)
                        {
                            tmp_rx_max_mp = perf.LORA_PERF_GW_TESTING_POW_START[frame_i] > tmp_rx_max_mp ?
                                            perf.LORA_PERF_GW_TESTING_POW_START[frame_i] : tmp_rx_max_mp;
                            tmp_rx_min_mp = tmp_tp_mp < tmp_rx_min_mp ?
                                            tmp_tp_mp : tmp_rx_min_mp;
                        }
                    }
                    for (frame_i = 0; frame_i < perf.IDX_END_OF_RX1; frame_i++)
                    {
                        tmp_tp_mp = perf.LORA_PERF_GW_TESTING_POW_START[frame_i] - (perf.LORA_PERF_GW_TESTING_POW_STEP[frame_i] * (perf.LORA_PERF_GW_TESTING_NUM_POW[frame_i] - 1));

                        // Each iteration first sets the item name from PERF_TEST_ITEM_TITLE_BACK.
                        // It also sets gPerfTestReportSel to TEST_PERF_PER_RX1 and passes it to
                        // the perf tab; on a range error the name is replaced by the label text.
                        str_too_low_itm = "'" + perf.PERF_TEST_ITEM_TITLE_BACK[frame_i] + "'";
                        set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel = perf.TEST_PERF_PER_RX1);

                        if ((tmp_tp_mp < (double)rwc.EQUIP_MIN_POW) && perf.PerfTestItemCK[frame_i].Checked)
                        {
                            str_too_low_itm = "'" + GetText(perf.PerfTestItemLB[frame_i]) + "'";
                            range_err = 1;
                            break;
                        }
                    }
                    if (range_err == 1)
                    {
                        MessageBox.Show(str_too_low_itm + " STOP POWER is lower than RWC5020's MIN POWER .\nPlease set parameters correctly");
                        return;
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                {
                }
                else
                {
                }

                // Three group flags cover RX items below IDX_END_OF_RX2, the power range and the
                // clock range. Only checked and visible boxes count, and the start is refused when
                // the OR of all three is 0.
                int at_lest_1_item_is_checked = 0;
                int at_lest_1_tp_item_is_checked = 0;
                int at_lest_1_clk_item_is_checked = 0;

                for (frame_i = 0; frame_i < perf.IDX_END_OF_RX2; frame_i++)
                {
                    if ((perf.PerfTestItemCK[frame_i].Checked) && perf.PerfTestItemCK[frame_i].Visible)
                    {
                        at_lest_1_item_is_checked = 1;
                        break;
                    }
                }
                for (frame_i = 0; frame_i < perf.IDX_END_OF_POW - perf.IDX_STT_OF_POW; frame_i++)
                {
                    if ((perf.PerfTestItemCK[frame_i + perf.IDX_STT_OF_POW].Checked) && perf.PerfTestItemCK[frame_i + perf.IDX_STT_OF_POW].Visible)
                    {
                        at_lest_1_tp_item_is_checked = 1;
                        break;
                    }
                }
                for (frame_i = 0; frame_i < perf.IDX_END_OF_CLK - perf.IDX_STT_OF_CLK; frame_i++)
                {
                    if ((perf.PerfTestItemCK[frame_i + perf.IDX_STT_OF_CLK].Checked) && perf.PerfTestItemCK[frame_i + perf.IDX_STT_OF_CLK].Visible)
                    {
                        at_lest_1_clk_item_is_checked = 1;
                        break;
                    }
                }
                if ((at_lest_1_item_is_checked | at_lest_1_tp_item_is_checked | at_lest_1_clk_item_is_checked) == 0)
                {
                    MessageBox.Show("NO items are selected");
                    return;
                }

                int lora_key_chk_err = -1;
                // verify_lora_keys returns -1 when the keys pass and any other value aborts the
                // start. Codes below 12 index rwc.key_err_str for a message; other codes return
                // without one.
                lora_key_chk_err = verify_lora_keys();
                if (-1 != lora_key_chk_err)
                {
                    if (lora_key_chk_err < 12)
                    {
                        MessageBox.Show(rwc.key_err_str[lora_key_chk_err]);
                    }
                    return;
                }

                this.set_per_graph_min_max();
                this.refresh_per_graphs();

                // From here the start is committed. The caption becomes "STOP TEST", but the
                // button stays disabled.
                rwc.gProgRunningFlag = 1;
                SetText(BT_RUN_PERF_TEST, "STOP TEST");
                rwc.Dlg_Enable(BT_RUN_PERF_TEST, false);
                system_change_bt_img_to(BT_RUN_PERF_TEST, img_btn_stop);

                rwc.gRunStat = rwc.RUNNING_PERF_TEST;
                rwc.gAtest_flag = 1;

                set_log_viewer();
                hide_ck_per_graph_rx1();
                hide_ck_per_graph_rx2();
                PRG_CREATING_DOC.Visible = true;

                // Only the graph groups that have a selected item are redrawn.
                if (at_lest_1_item_is_checked != 0) this.refresh_per_graphs();
                if (at_lest_1_tp_item_is_checked != 0) this.refresh_tpow_graphs();
                if (at_lest_1_clk_item_is_checked != 0) this.refresh_edclk_graphs();

                // Blocks the UI thread for two seconds before the stop-monitor timer and the
                // worker start.
                Thread.Sleep(2000);

                this.timer_stop_mon.Start();
                // The worker must be created after every check, because returning earlier leaves
                // no thread running.
                this.thr_auto_perf = new Thread(Start_Lora_PerfAuto_Thread);

                // The controls are locked before the thread starts. The worker unlocks them
                // through gui_enable_all_buttons when the run ends.
                gui_disable_buttons_4_run_perf();

                this.thr_auto_perf.Start();
            }
            else if (GetText(BT_RUN_PERF_TEST).Contains("STOP"))
            {
                // The stop branch does not touch thr_auto_perf. It re-enables the controls,
                // records the finish time and clears gAtest_flag, leaving the run button disabled.
                rwc.gRunStat = rwc.RUNNING_PERF_TEST;
                rwc.Dlg_Enable(BT_RUN_PERF_TEST, false);

                enable_buttons_after_perf_test();
                set_test_finish_time("PERF_PER");
                rwc.gAtest_flag = 0;
                set_log_viewer();
                rwc.Dlg_Enable(BT_RUN_PERF_TEST, false);

                set_rx_gain_warn_win_invisible();
            }
        }
    }

    /// <summary>
    /// Locks the main menu, configuration, DUT, report, connection and perf-tab controls and the
    /// menu bar for the length of a run. The worker's gui_enable_all_buttons undoes this.
    /// </summary>
    private void gui_disable_buttons_4_run_perf()
    {
        this.gui_disable_all_main_menu();
        rwc.Dlg_Enable(GR_PERF_TEST_CONFIG, false);
        rwc.Dlg_Enable(CB_DUT_LIST, false);
        rwc.Dlg_Enable(BT_NEW_DUT, false);
        rwc.Dlg_Enable(GB_PERF_SENS_TEST_COND, false);
        rwc.Dlg_Enable(BT_RESET_PERF_TEST_PARAMS, false);
        rwc.Dlg_Enable(BT_CREATE_REPORT, false);
        rwc.Dlg_Enable(BT_CON_STATUS_TXT, false);
        rwc.Dlg_Enable(BT_OPEN_REPORT, false);

        rwc.Dlg_Enable(GRB_DORRIBEX_CON, false);
        rwc.Dlg_Enable(PN_CONNECT_SETUP, false);
        rwc.Dlg_Enable(PN_PERF_TAB, false);
        this.disabled_menu_bar();
    }

    /// <summary>
    /// True only when the graph checkbox is checked, visible and enabled. rx_idx % 10 picks the
    /// checkbox, so indexes 3 and 13 read the same box.
    /// </summary>
    private bool Rx1_display_condition_while_test(int rx_idx)
    {
        if (rwc.Dlg_GetCkChk(perf.gCkPerGraph[rx_idx % 10]) &&
            rwc.Dlg_GetVis(perf.gCkPerGraph[rx_idx % 10])
            && perf.gCkPerGraph[rx_idx % 10].Enabled) return true;
        return false;
    }
    /// <summary>
    /// Uses the same test as the RX1 version, so RX2 indexes also wrap onto the same ten
    /// checkboxes.
    /// </summary>
    private bool Rx2_display_condition_while_test(int rx_idx)
    {
        if (rwc.Dlg_GetCkChk(perf.gCkPerGraph[rx_idx % 10]) &&
            rwc.Dlg_GetVis(perf.gCkPerGraph[rx_idx % 10])
            && perf.gCkPerGraph[rx_idx % 10].Enabled) return true;
        return false;
    }
    /// <summary>
    /// The idle variant applies the same checked, visible and enabled test as the running variant.
    /// </summary>
    private bool Rx1_display_condition_while_idle(int rx_idx)
    {
        if (rwc.Dlg_GetCkChk(perf.gCkPerGraph[rx_idx % 10]) &&
            rwc.Dlg_GetVis(perf.gCkPerGraph[rx_idx % 10])
            && perf.gCkPerGraph[rx_idx % 10].Enabled) return true;
        return false;
    }
    /// <summary>
    /// Returns the same result as the other three for any given rx_idx.
    /// </summary>
    private bool Rx2_display_condition_while_idle(int rx_idx)
    {
        if (rwc.Dlg_GetCkChk(perf.gCkPerGraph[rx_idx % 10]) &&
            rwc.Dlg_GetVis(perf.gCkPerGraph[rx_idx % 10])
            && perf.gCkPerGraph[rx_idx % 10].Enabled) return true;
        return false;
    }

}
}
