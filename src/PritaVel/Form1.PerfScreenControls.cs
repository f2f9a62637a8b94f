/*
 * Handles the performance-test screen of the form: clicks on result labels, power and step
 * controls, channel-mask checkboxes and the target-channel panel. Most handlers first check shared
 * flags on rwc: they do nothing while gDisp_thread_flag is 1 or gOpeningDutDataflag is 1, and they
 * skip user-driven work while gAtest_flag is nonzero. A label click maps the clicked control to an
 * index constant on perf and stores it in perf.gPerfPerTestItemIdx. It then prepares that test's
 * parameters and rebuilds the single-result HTML report from richTextBox1. Control edits go
 * through save_prv_perf_params and the range checks. Selecting a DUT resets the per-test done
 * flags and then sets the screen back to the RX1 PER report.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CefSharp;
using CefSharp.WinForms;
using System.IO.Ports;
using System.Media;
using System.Linq;
using Newtonsoft.Json;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Picks the transmit-power report as the current selection and redraws the title. It
        /// ignores the click while a display thread runs, when no valid project is open, while DUT
        /// data is loading, or during an auto test.
        /// </summary>
        private void LB_PERF_TX_POWER_Click(object sender, EventArgs e)
        {
            // Moves focus to the form first, so a control that was being edited gives up focus
            // before the report changes.
            this.Focus();
            if (rwc.gDisp_thread_flag == 1) return;
            if (IF_PRJ_VALID() == false) return;

            if (rwc.gOpeningDutDataflag == 0)
            {
                myDebug_msg("LB_PERF_TX_POWER_Click()");
                if (rwc.gAtest_flag == 0)
                {
                    perf.gPerfTestReportSel = perf.TEST_PERF_POWER;
                    click_perf_test_title(perf.gPerfTestReportSel);
                }
            }
        }
        /// <summary>
        /// Loads the DUT chosen in the list and resets the performance screen for it. The
        /// placeholder "NONE" and empty text are ignored.
        /// </summary>
        private void CB_DUT_LIST_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CB_DUT_LIST.Text == "NONE" || CB_DUT_LIST.Text.Length == 0) return;
            if (rwc.gOpeningDutDataflag == 1) return;
            if (rwc.gAtest_flag == 0)
            {
                // The form stays disabled until the reset steps below have run.
                this.Enabled = false;
                set_dut_list_size_normal(0);

                if (rwc.gUpdating_dut_list_flag == 1) return;
                if (rwc.gOpeningDutDataflag == 1) return;
                if (rwc.gOpeningPrjFlag == 1) return;
                select_dut_list_and_run();
            }
            // gOpeningDutDataflag is held at 1 from here to the reset below. The ValueChanged and
            // CheckedChanged handlers in this class return early while it is 1, so the
            // programmatic changes made by the clearing calls don't trigger saves.
            rwc.gOpeningDutDataflag = 1;
            // Clearing every done flag makes the next display read each result set again, instead
            // of reusing data from the previous DUT.
            perf.read_gwt_nrt_txtbl_data_done = 0;
            perf.read_gwt_nrt_per_data_done = 0;
            perf.read_gwt_nrt_rssi_data_done = 0;
            perf.read_gwt_nrt_sens_data_done = 0;
            perf.read_gwt_nrt_per_fofs_data_done = 0;
            perf.read_gwt_nrt_cwinf_data_done = 0;
            clear_mac_script_editor(false);
            set_config_display_status_bar();
            this.Enabled = true;
            rwc.gOpeningDutDataflag = 0;


            // for the initial setting on PER Test Tab
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                click_perf_test_title(perf.gPerfTestReportSel);
            }
            // for the initial setting on Auto Test Tab
            set_bt_run_mac_script_en();

            // Any background colour other than white on BT_GW_IP_CONFIG sets rwc.gStopListenProc
            // to 1.
            if (BT_GW_IP_CONFIG.BackColor != Color.White) rwc.gStopListenProc = 1;

            set_wins_ato_func();

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF_PER)
            {
                sel_perf_test_item_display_in_perftab(-2);
                // The gateway auto-test sub-tab gets its transmit-power parameters reset, and its
                // stored result is read from file.
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    set_perf_gw_auto_params(perf.PERF_GW_NST_TXPOW_TEST_IDX);         // reset params from popup window
                    read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_TXPOW_TEST_IDX);       // read from file
                }
            }

            set_text_zoom();
            remov_wait_win();
            // Whatever was selected before, the screen ends on the PER sub-view with the RX1 PER
            // report selected, and then refreshes the channel, status and graph displays.
            rwc.selected_perf_sub = rwc.SUB_PERF_PER;
            perf.gPerfTestReportSel = perf.TEST_PERF_PER_RX1;
            click_perf_test_title(perf.gPerfTestReportSel);
            set_perf_sel_sub_color();
            show_64ch_available();
            show_current_work(11);
            check_perf_per_rx1_ck_status();
            check_perf_per_rx2_ck_status();
            zoom_per_graph();
        }
        /// <summary>
        /// Maps an RX1 data-rate label to its sensitivity index and shows that result. A label that
        /// matches none of the ten branches leaves the index at 0.
        /// </summary>
        private void click_perf_per_rx1_result(Label myLB)
        {
            if (IF_PRJ_VALID() == false) return;
            if (rwc.gDisp_thread_flag == 1) return;
            if (rwc.gOpeningDutDataflag == 0)
            {
                // The log viewer is set up before the index lookup, and this happens even during
                // an auto test.
                set_log_viewer();
                int myIdx = 0;
                if (myLB == LB_PERF_RX1_DR0)
                {
                    myIdx = perf.PERF_SENS_RX1_DR0_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR1)
                {
                    myIdx = perf.PERF_SENS_RX1_DR1_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR2)
                {
                    myIdx = perf.PERF_SENS_RX1_DR2_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR3)
                {
                    myIdx = perf.PERF_SENS_RX1_DR3_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR4)
                {
                    myIdx = perf.PERF_SENS_RX1_DR4_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR5)
                {
                    myIdx = perf.PERF_SENS_RX1_DR5_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR6)
                {
                    myIdx = perf.PERF_SENS_RX1_DR6_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR7)
                {
                    myIdx = perf.PERF_SENS_RX1_DR7_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR8)
                {
                    myIdx = perf.PERF_SENS_RX1_DR8_IDX;
                }
                else if (myLB == LB_PERF_RX1_DR9)
                {
                    myIdx = perf.PERF_SENS_RX1_DR9_IDX;
                }
                if (rwc.gAtest_flag == 0)
                {
                    myDebug_msg("click_perf_per_rx1_result() idx=" + myIdx.ToString());
                    gLB_CLICKED_DR.Text = myLB.Text;
                    // This is the same click routine the RX2 path uses, with TEST_PERF_PER_RX1
                    // telling it which receive window is meant.
                    rx1_perf_dr_click(myIdx, perf.TEST_PERF_PER_RX1);
                    perf.gPerfPerTestItemIdx = myIdx;
                    create_html_perf_report_single_from_rtb(0, "Perforamnce Test Result", richTextBox1);
                }
            }
        }
        /// <summary>
        /// The RX2 counterpart of click_perf_per_rx1_result. It does not call set_log_viewer.
        /// </summary>
        private void click_perf_per_rx2_result(Label myLB)
        {
            if (IF_PRJ_VALID() == false) return;
            if (rwc.gDisp_thread_flag == 1) return;
            if (rwc.gOpeningDutDataflag == 0)
            {
                int myIdx = 0;
                if (myLB == LB_PERF_RX2_DR0)
                {
                    myIdx = perf.PERF_SENS_RX2_DR0_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR1)
                {
                    myIdx = perf.PERF_SENS_RX2_DR1_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR2)
                {
                    myIdx = perf.PERF_SENS_RX2_DR2_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR3)
                {
                    myIdx = perf.PERF_SENS_RX2_DR3_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR4)
                {
                    myIdx = perf.PERF_SENS_RX2_DR4_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR5)
                {
                    myIdx = perf.PERF_SENS_RX2_DR5_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR6)
                {
                    myIdx = perf.PERF_SENS_RX2_DR6_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR7)
                {
                    myIdx = perf.PERF_SENS_RX2_DR7_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR8)
                {
                    myIdx = perf.PERF_SENS_RX2_DR8_IDX;
                }
                else if (myLB == LB_PERF_RX2_DR9)
                {
                    myIdx = perf.PERF_SENS_RX2_DR9_IDX;
                }
                // Unlike the RX1 path, the selected index is stored even when an auto test is
                // running. Only the display and the report are skipped in that case.
                perf.gPerfPerTestItemIdx = myIdx;
                if (rwc.gAtest_flag == 0)
                {
                    gLB_CLICKED_DR.Text = myLB.Text;
                    rx1_perf_dr_click(myIdx, perf.TEST_PERF_PER_RX2);
                    perf.gPerfPerTestItemIdx = myIdx;
                    create_html_perf_report_single_from_rtb(0, "Perforamnce Test Result", richTextBox1);
                }
            }
        }
        private void LB_PERF_RX1_Click(object sender, EventArgs e)
        {
            // All RX1 data-rate labels share this handler, so sender is always one of those labels
            // and the cast holds.
            click_perf_per_rx1_result((Label)sender);
        }

        private void LB_PERF_RX2_Click(object sender, EventArgs e)
        {
            click_perf_per_rx2_result((Label)sender);
        }

        /// <summary>
        /// Maps a transmit-power label (00 to 15) to its power index and then sets up and reports
        /// that test. An unmatched sender leaves the index at 0.
        /// </summary>
        private void click_perf_pow_test_label(object sender)
        {
            int myIdx = 0;
            if ((Label)sender == LB_PERF_TPOW_00)
            {
                myIdx = perf.PERF_TX_POW_IDX_0;
            }
            else if ((Label)sender == LB_PERF_TPOW_01)
            {
                myIdx = perf.PERF_TX_POW_IDX_1;
            }
            else if ((Label)sender == LB_PERF_TPOW_02)
            {
                myIdx = perf.PERF_TX_POW_IDX_2;
            }
            else if ((Label)sender == LB_PERF_TPOW_03)
            {
                myIdx = perf.PERF_TX_POW_IDX_3;
            }
            else if ((Label)sender == LB_PERF_TPOW_04)
            {
                myIdx = perf.PERF_TX_POW_IDX_4;
            }
            else if ((Label)sender == LB_PERF_TPOW_05)
            {
                myIdx = perf.PERF_TX_POW_IDX_5;
            }
            else if ((Label)sender == LB_PERF_TPOW_06)
            {
                myIdx = perf.PERF_TX_POW_IDX_6;
            }
            else if ((Label)sender == LB_PERF_TPOW_07)
            {
                myIdx = perf.PERF_TX_POW_IDX_7;
            }
            else if ((Label)sender == LB_PERF_TPOW_08)
            {
                myIdx = perf.PERF_TX_POW_IDX_8;
            }
            else if ((Label)sender == LB_PERF_TPOW_09)
            {
                myIdx = perf.PERF_TX_POW_IDX_9;
            }
            else if ((Label)sender == LB_PERF_TPOW_10)
            {
                myIdx = perf.PERF_TX_POW_IDX_10;
            }
            else if ((Label)sender == LB_PERF_TPOW_11)
            {
                myIdx = perf.PERF_TX_POW_IDX_11;
            }
            else if ((Label)sender == LB_PERF_TPOW_12)
            {
                myIdx = perf.PERF_TX_POW_IDX_12;
            }
            else if ((Label)sender == LB_PERF_TPOW_13)
            {
                myIdx = perf.PERF_TX_POW_IDX_13;
            }
            else if ((Label)sender == LB_PERF_TPOW_14)
            {
                myIdx = perf.PERF_TX_POW_IDX_14;
            }
            else if ((Label)sender == LB_PERF_TPOW_15)
            {
                myIdx = perf.PERF_TX_POW_IDX_15;
            }
            // save_prv_perf_params runs only when the current report is not already the power one,
            // and always before perf_setup_txpow_params.
            if (perf.gPerfTestReportSel != perf.TEST_PERF_POWER)
            {
                save_prv_perf_params();
            }
            perf_setup_txpow_params(myIdx);
            perf.gPerfPerTestItemIdx = myIdx;
            create_html_perf_report_single_from_rtb(0, "Perforamnce Test Result", richTextBox1);
        }
        /// <summary>
        /// Maps a clock-offset label (DR0 to DR9) to its index and then sets up and reports that
        /// test.
        /// </summary>
        private void click_perf_ed_clk_test_label(object sender)
        {
            int myIdx = 0;
            if ((Label)sender == LB_PERF_CLK_DR0)
            {
                myIdx = perf.PERF_ED_CLK_IDX_00;
            }
            else if ((Label)sender == LB_PERF_CLK_DR1)
            {
                myIdx = perf.PERF_ED_CLK_IDX_01;
            }
            else if ((Label)sender == LB_PERF_CLK_DR2)
            {
                myIdx = perf.PERF_ED_CLK_IDX_02;
            }
            else if ((Label)sender == LB_PERF_CLK_DR3)
            {
                myIdx = perf.PERF_ED_CLK_IDX_03;
            }
            else if ((Label)sender == LB_PERF_CLK_DR4)
            {
                myIdx = perf.PERF_ED_CLK_IDX_04;
            }
            else if ((Label)sender == LB_PERF_CLK_DR5)
            {
                myIdx = perf.PERF_ED_CLK_IDX_05;
            }
            else if ((Label)sender == LB_PERF_CLK_DR6)
            {
                myIdx = perf.PERF_ED_CLK_IDX_06;
            }
            else if ((Label)sender == LB_PERF_CLK_DR7)
            {
                myIdx = perf.PERF_ED_CLK_IDX_07;
            }
            else if ((Label)sender == LB_PERF_CLK_DR8)
            {
                myIdx = perf.PERF_ED_CLK_IDX_08;
            }
            else if ((Label)sender == LB_PERF_CLK_DR9)
            {
                myIdx = perf.PERF_ED_CLK_IDX_09;
            }
            // Stores the selection relative to IDX_STT_OF_CLK rather than as the absolute index
            // kept in gPerfPerTestItemIdx.
            gPerfClkSelIdx = myIdx - perf.IDX_STT_OF_CLK;

            // Saving happens only on a switch from another report type, and before
            // perf_setup_edclk_params runs.
            if (perf.gPerfTestReportSel != perf.TEST_PERF_ED_CLK)
            {
                save_prv_perf_params();
            }
            perf_setup_edclk_params(myIdx);
            perf.gPerfPerTestItemIdx = myIdx;
            create_html_perf_report_single_from_rtb(0, "Perforamnce Test Result", richTextBox1);
        }

        /// <summary>
        /// This handler is shared by the transmit-power labels. move_ch_mask_loc runs even during
        /// an auto test, but selecting the test does not.
        /// </summary>
        private void LB_PERF_TPOW_00_Click(object sender, EventArgs e)
        {
            if (IF_PRJ_VALID() == false) return;
            if (rwc.gDisp_thread_flag == 1) return;
            move_ch_mask_loc();
            if (rwc.gAtest_flag == 0)
            {
                set_log_viewer();
                click_perf_pow_test_label(sender);
            }
        }
        /// <summary>
        /// Lowers every RX1 start power by 1, or by 10 when the 10-step box is checked. It then
        /// recomputes the stop powers, saves, and checks all criteria ranges again.
        /// </summary>
        private void BT_DEC_PER_START_POW_Click(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 0)
            {
                decimal myStep = CK_PERF_PER_10STEP.Checked == true ? 10 : 1;
                // mySub makes sure a full step fits above Minimum. For example, with the 10-step
                // box checked and Minimum -140, a value of -130 passes (-130 > -131) and becomes
                // -140. A value of -135 fails and stays unchanged. With single steps, any value
                // above Minimum drops by 1.
                decimal mySub = CK_PERF_PER_10STEP.Checked == true ? 9 : 0;
                // Only indices below IDX_END_OF_RX1 are adjusted, so only the RX1 start controls
                // change.
                for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                {
                    if (perf.PerfPerStartVal[i].Value > perf.PerfPerStartVal[i].Minimum + mySub)
                    {
                        perf.PerfPerStartVal[i].Value -= myStep;
                    }
                }
                change_per_start_stop_pow();
                save_prv_perf_params();
                check_invalid_sens_cri_range_all();
            }
        }

        /// <summary>
        /// Raises every RX1 start power by the same step and then does the same follow-up steps as
        /// the decrement.
        /// </summary>
        private void BT_INC_PER_START_POW_Click(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 0)
            {
                decimal myStep = CK_PERF_PER_10STEP.Checked == true ? 10 : 1;
                decimal mySub = CK_PERF_PER_10STEP.Checked == true ? 9 : 0;
                for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                {
                    // This mirrors the decrement check. With 10-step and Maximum 0, a value of -10
                    // passes (-10 < -9) and becomes 0, while -5 stays unchanged.
                    if (perf.PerfPerStartVal[i].Value < perf.PerfPerStartVal[i].Maximum - mySub)
                    {
                        perf.PerfPerStartVal[i].Value += myStep;
                    }
                }
                change_per_start_stop_pow();
                save_prv_perf_params();
                check_invalid_sens_cri_range_all();
            }
        }

        /// <summary>
        /// Lowers every RX1 criterion value by 1 or 10 using the same step guard. Unlike the
        /// start-power buttons, it does not save, recompute or recheck the ranges, and it does not
        /// check the loading flag.
        /// </summary>
        private void BT_DEC_PER_CRI_POW_Click(object sender, EventArgs e)
        {
            decimal myStep = CK_PERF_PER_10STEP.Checked == true ? 10 : 1;
            decimal mySub = CK_PERF_PER_10STEP.Checked == true ? 9 : 0;
            for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
            {
                if (perf.PerfPerCriVal[i].Value > perf.PerfPerCriVal[i].Minimum + mySub)
                {
                    perf.PerfPerCriVal[i].Value -= myStep;
                }
            }
        }

        /// <summary>
        /// Raises every RX1 criterion value, with the same guard and the same lack of follow-up as
        /// the decrement.
        /// </summary>
        private void BT_INC_PER_CRI_POW_Click(object sender, EventArgs e)
        {
            decimal myStep = CK_PERF_PER_10STEP.Checked == true ? 10 : 1;
            decimal mySub = CK_PERF_PER_10STEP.Checked == true ? 9 : 0;
            for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
            {
                if (perf.PerfPerCriVal[i].Value < perf.PerfPerCriVal[i].Maximum - mySub)
                {
                    perf.PerfPerCriVal[i].Value += myStep;
                }
            }
        }
        /// <summary>
        /// Finds which start-power box changed and checks only that data rate's criterion, start
        /// value and stop text box. The tests are separate ifs, but at most one of them can match.
        /// </summary>
        private void click_num_Perf_sens_pow_start(NumericUpDown myNum)
        {
            if (myNum == NUM_PERF_SENS_POW_START_DR0)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR0, NUM_PERF_SENS_POW_START_DR0, TB_NUM_PERF_STOP_POW_DR0);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR1)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR1, NUM_PERF_SENS_POW_START_DR1, TB_NUM_PERF_STOP_POW_DR1);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR2)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR2, NUM_PERF_SENS_POW_START_DR2, TB_NUM_PERF_STOP_POW_DR2);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR3)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR3, NUM_PERF_SENS_POW_START_DR3, TB_NUM_PERF_STOP_POW_DR3);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR4)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR4, NUM_PERF_SENS_POW_START_DR4, TB_NUM_PERF_STOP_POW_DR4);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR5)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR5, NUM_PERF_SENS_POW_START_DR5, TB_NUM_PERF_STOP_POW_DR5);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR6)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR6, NUM_PERF_SENS_POW_START_DR6, TB_NUM_PERF_STOP_POW_DR6);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR7)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR7, NUM_PERF_SENS_POW_START_DR7, TB_NUM_PERF_STOP_POW_DR7);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR8)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR8, NUM_PERF_SENS_POW_START_DR8, TB_NUM_PERF_STOP_POW_DR8);
            }
            if (myNum == NUM_PERF_SENS_POW_START_DR9)
            {
                check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR9, NUM_PERF_SENS_POW_START_DR9, TB_NUM_PERF_STOP_POW_DR9);
            }
        }
        /// <summary>
        /// This handler is shared by all the start-power boxes. The stop powers are recomputed and
        /// saved before the range check, so the check sees the updated stop value.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR0_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            if (rwc.gAtest_flag == 0)
            {
                if (rwc.gOpeningDutDataflag == 0)
                {
                    change_per_start_stop_pow();
                    save_prv_perf_params();
                }
                click_num_Perf_sens_pow_start((NumericUpDown)sender);
            }
        }
        /// <summary>
        /// When the number of sensitivity steps changes, the parameters are saved first, then the
        /// stop powers are recomputed from the new count, and then every range is checked again.
        /// </summary>
        private void NUM_PERF_SENS_STEP_NUMBER_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            if (rwc.gOpeningDutDataflag == 0)
            {
                if (rwc.gAtest_flag == 0)
                {
                    save_prv_perf_params();
                    change_sens_pow_stop_values();
                    check_invalid_sens_cri_range_all();
                }
            }
        }
        /// <summary>
        /// A criterion change saves the parameters and then checks every data rate, not only the
        /// one that changed.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR0_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            if (rwc.gAtest_flag == 0)
            {
                if (rwc.gOpeningDutDataflag == 0) save_prv_perf_params();
                check_invalid_sens_cri_range_all();
            }
        }
        /// <summary>
        /// Keeps the sensitivity power step at or above MIN_POW_STEP_VAL, then saves, recomputes
        /// the stop powers and checks again.
        /// </summary>
        private void NUM_PERF_SENS_POW_STEP_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            // Writing Value inside its own ValueChanged raises the event again. The second pass
            // finds the value already in range and makes no further change.
            if (NUM_PERF_SENS_POW_STEP.Value < rwc.MIN_POW_STEP_VAL) NUM_PERF_SENS_POW_STEP.Value = rwc.MIN_POW_STEP_VAL;
            if (rwc.gOpeningDutDataflag == 0)
            {
                if (rwc.gAtest_flag == 0)
                {
                    // With a resolution of 2, the step is rounded down to a multiple of 0.5. For
                    // example, 1.7 becomes (int)3.4 = 3, and 3 * 5 / 10 = 1.5. Re-entry with 1.5
                    // gives 3 again, so the value settles.
                    if (rwc.gPerfPowStepResol == 2)
                    {
                        int myVal = (int)(NUM_PERF_SENS_POW_STEP.Value * rwc.gPerfPowStepResol);
                        NUM_PERF_SENS_POW_STEP.Value = (decimal)((myVal * 5) / 10d);
                    }
                    save_prv_perf_params();
                    change_sens_pow_stop_values();
                    check_invalid_sens_cri_range_all();

                    // Sets the PER graph scale to the step, with a floor of 1. For example, a step
                    // of 0.5 gives a scale of 1, and 2.5 gives 2.5. A step above the scale's
                    // Maximum leaves the scale unchanged.
                    if (NUM_PERF_SENS_POW_STEP.Value <= NUM_PERF_PER_SCALE.Maximum)
                    {
                        if (NUM_PERF_SENS_POW_STEP.Value > 1)
                            NUM_PERF_PER_SCALE.Value = NUM_PERF_SENS_POW_STEP.Value;
                        else NUM_PERF_PER_SCALE.Value = 1;
                    }
                }
            }
        }
        private void NUM_PERF_SENS_POW_REPEAT_NUMBER_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            if (rwc.gAtest_flag == 0) save_prv_perf_params();
        }

        /// <summary>
        /// Copies the user path loss into the RF, certification and transmit-power path-loss boxes
        /// so all views show one value, and then saves.
        /// </summary>
        private void NUM_PERF_USER_PATH_LOSS_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            NUM_RF_PATHLOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
            NUM_CERTI_PATHLOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
            NUM_PERF_TXPOW_PATH_LOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;

            save_prv_perf_params();
        }

        /// <summary>
        /// Copies the RX2 frequency into the config and multicast boxes and the RF channel info
        /// label, then stores it in memory.
        /// </summary>
        private void NUM_PERF_RX2_FREQ_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            NUM_CFG_RX2_FREQ.Value = NUM_PERF_RX2_FREQ.Value; 
            NUM_FUOTA_MC_FREQ.Value = NUM_PERF_RX2_FREQ.Value;
            LB_RF_CH_INFO_RX2_FREQ.Text = NUM_PERF_RX2_FREQ.Text;
            save_rx2_freq_to_mem_in_perftab();
        }

        /// <summary>
        /// Checkbox edits are saved back to the target mask only while perf.gTargetMask_ck_en is 1.
        /// Otherwise the change is not written back.
        /// </summary>
        private void CK_UL_CH_MASK_P_7_CheckedChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            if (perf.gTargetMask_ck_en == 1)
            {
                set_target_mask_ck_enables_n_value_set(rwc._SAVE_, 0);

            }
        }
        /// <summary>
        /// A scenario change rebuilds which test items are visible in the perf tab and then
        /// refreshes the status bar.
        /// </summary>
        private void CB_PERF_PER_SCENARIO_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            setup_test_item_vis_ato_class_n_mode_in_perftab();

            set_config_display_status_bar();
        }
        private void NUM_PERF_PL_LENGTH_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningDutDataflag == 1) return;
            if (rwc.gAtest_flag == 0) save_prv_perf_params();
        }
        /// <summary>
        /// Trims the end-device target masks to the channels allowed by NUM_PERF_CH_MASK, then sets
        /// the mask checkboxes from the mask that fits the DUT type and the current report.
        /// </summary>
        private void show_ch_mask_ato_dr()
        {
            // The AND clears every bit outside the allowed channels. For example, 0xFF & 0x0F =
            // 0x0F, which keeps channels 0 to 3. The gateway mask is not trimmed here.
            perf.gPERF_PER_ED_TARGET_MASK_VAL &= (int)NUM_PERF_CH_MASK.Value;
            perf.gPERF_POW_ED_TARGET_MASK_VAL &= (int)NUM_PERF_CH_MASK.Value;
            if (RTB_MY.Visible) RTB_MY.AppendText("show_ch_mask_ato_dr();  calling set_target_mask_ck_enables_n_value_set()\n");
            // Any other DUT type, or a report other than RX1 PER or power, leaves the checkboxes
            // as they are. The visibility update below runs in every case.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                {
                    set_target_mask_ck_enables_n_value_set(rwc._SET_, perf.gPERF_PER_ED_TARGET_MASK_VAL);
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                {
                    set_target_mask_ck_enables_n_value_set(rwc._SET_, perf.gPERF_POW_ED_TARGET_MASK_VAL);
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                {
                    set_target_mask_ck_enables_n_value_set(rwc._SET_, perf.gPERF_PER_GW_TARGET_MASK_VAL);
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                {
                    set_target_mask_ck_enables_n_value_set(rwc._SET_, perf.gPERF_PER_GW_TARGET_MASK_VAL);
                }
            }
            show_ch_mask_and_rx2_freq_vis_in_perftab();
        }
        /// <summary>
        /// Fills the target-channel grid with one row per channel, made of a key and a frequency.
        /// Rows are built only for the RX1 PER report, and a frequency row is added only for end
        /// devices.
        /// </summary>
        private void load_target_ch_freq_list()
        {
            show_ch_mask_ato_dr();
            int myMASK = 0;
            int myChecked = 0;
            // For gateways, and for reports other than RX1 PER and power, myMASK stays 0, so no
            // channel gets a row.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                {
                    myMASK = perf.gPERF_PER_ED_TARGET_MASK_VAL;
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                {
                    myMASK = perf.gPERF_POW_ED_TARGET_MASK_VAL;
                }
            }
            if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
            {
                DGRID_PERF_ED_PER_TARGET_CH_FREQ.Rows.Clear();
                try
                {
                    string key = "";
                    string val = "";
                    // A channel is listed only if its mask bit is set and its checkbox is enabled.
                    // Indices of 8 and above never set myChecked, so they are never listed. For
                    // example, a mask of 0b101 with boxes 0 to 2 enabled gives rows for channels
                    // 00 and 02.
                    for (int i = 0; i < gBASE_CH_NUM; i++)
                    {
                        if (i == 0 && CK_UL_CH_MASK_P_0.Enabled == true) myChecked = 1;
                        if (i == 1 && CK_UL_CH_MASK_P_1.Enabled == true) myChecked = 1;
                        if (i == 2 && CK_UL_CH_MASK_P_2.Enabled == true) myChecked = 1;
                        if (i == 3 && CK_UL_CH_MASK_P_3.Enabled == true) myChecked = 1;
                        if (i == 4 && CK_UL_CH_MASK_P_4.Enabled == true) myChecked = 1;
                        if (i == 5 && CK_UL_CH_MASK_P_5.Enabled == true) myChecked = 1;
                        if (i == 6 && CK_UL_CH_MASK_P_6.Enabled == true) myChecked = 1;
                        if (i == 7 && CK_UL_CH_MASK_P_7.Enabled == true) myChecked = 1;

                        if ((myMASK & (1 << i)) != 0 && myChecked == 1)
                        {
                            // The "D2" format pads the index to two digits, for example
                            // "TARGET_DL_CH 02". save_target_ch_freq_list parses this key back.
                            key = "TARGET_DL_CH " + i.ToString("D2");
                            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                            {
                                // The frequency is formatted with four decimals, and any gSepChar
                                // in it is replaced with a dot, so 868.1 becomes "868.1000".
                                val = perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i].ToString("F4").Replace(gSepChar, ".");
                                String[] row = { key, val };
                                DGRID_PERF_ED_PER_TARGET_CH_FREQ.Rows.Add(row);
                            }
                        }
                        // The flag is reset each time so the enabled state of one channel does not
                        // carry over to the next index.
                        myChecked = 0;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Writes the grid's edited frequencies back into perf.gPER_TESTING_TARGET_DL_FREQ_LIST,
        /// matched by the channel index in each row's key. This happens for the RX1 PER report and
        /// end devices only.
        /// </summary>
        private void save_target_ch_freq_list()
        {
            if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
            {
                if (DGRID_PERF_ED_PER_TARGET_CH_FREQ.RowCount > 0)
                {
                    try
                    {
                        for (int i = 0; i < DGRID_PERF_ED_PER_TARGET_CH_FREQ.RowCount; i++)
                        {
                            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                            {
                                // Field 1 of the key text is parsed as the channel index, which
                                // matches the "TARGET_DL_CH nn" keys that load_target_ch_freq_list
                                // writes.
                                int idx = int.Parse(get_param_from_rcmd(DGRID_PERF_ED_PER_TARGET_CH_FREQ.Rows[i].Cells[0].Value.ToString(), 1));
                                // A parse failure or an empty cell throws into the empty catch.
                                // Rows before it keep their new values, and the rows after it are
                                // not saved.
                                perf.gPER_TESTING_TARGET_DL_FREQ_LIST[idx] = (float)double.Parse(DGRID_PERF_ED_PER_TARGET_CH_FREQ.Rows[i].Cells[1].Value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Opening the panel reloads the grid from the current masks and frequencies, so it always
        /// shows the stored state.
        /// </summary>
        private void BT_TARGET_CH_MASK_FREQ_Click(object sender, EventArgs e)
        {
            PN_CLOSE_PERF_PER_TARGET_MASK_CH_INFO.Focus();
            load_target_ch_freq_list();
            show_panel(PN_PERF_PER_TARGET_CH_INFO);
        }

        private void PN_CLOSE_PERF_PER_TARGET_MASK_CH_INFO_Click(object sender, EventArgs e)
        {
            PN_CLOSE_PERF_PER_TARGET_MASK_CH_INFO.Focus();
            // The edits are saved before the panel is hidden. Closing it some other way would skip
            // save_target_ch_freq_list, and the edits would be lost.
            save_target_ch_freq_list();
            hide_panel(PN_PERF_PER_TARGET_CH_INFO);
        }

        /// <summary>
        /// Toggling the PER window updates the monitor windows and then redraws the parameters and
        /// graph for the current report.
        /// </summary>
        private void CK_SHOW_PER_WIN_CheckedChanged(object sender, EventArgs e)
        {
            set_monitor_windows_disp();
            set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);

        }

        /// <summary>
        /// Builds the clock-offset summary header with 83 columns: "DR", then 81 offset columns,
        /// then "Verdict".
        /// </summary>
        private void init_ed_clk_test_result_title()
        {
            double step = 1;
            perf.perf_ed_clk_test_nums = 81;
            int num_col = (int)perf.perf_ed_clk_test_nums + 2; // DR Column and Verdict Column are added
            perf.Perf_ed_clk_summary_title = new string[num_col];
            for (int i = 0; i < num_col; i++)
            {
                if (i == 0) perf.Perf_ed_clk_summary_title[i] = "DR";
                else if (i == num_col - 1) perf.Perf_ed_clk_summary_title[i] = "Verdict";
                else if (i <= num_col / 2)
                {
                    // Columns 1 to 41 (num_col / 2 = 41) get the "n" prefix, and columns 42 to 81
                    // get "p". For example, with a start offset of -40, column 1 gives |40 - 1 +
                    // 1| = "n40", column 41 gives "n0", column 42 gives |-40 + 42 - 1| = "p1", and
                    // column 81 gives "p40".
                    perf.Perf_ed_clk_summary_title[i] = "n" + (Math.Abs(((double)perf.LORA_PERF_CLK_TESTED_START_OFS[0] * -1) - (i * step) + 1)).ToString();
                }
                else
                {
                    perf.Perf_ed_clk_summary_title[i] = "p" + (Math.Abs((double)perf.LORA_PERF_CLK_TESTED_START_OFS[0] + (i * step) - 1)).ToString();
                }
            }
        }
    }
}
