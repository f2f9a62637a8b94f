/*
 * Event handlers for one part of a Windows Forms main form that drives LoRa device tests, with all
 * shared settings and flags held in static fields of Module1. The transmit-power title label
 * handlers for indices 3 through 15 share one guard, then move the channel mask and load the
 * transmit-power parameter set numbered 16 above the label's index. Other handlers restore US
 * certification parameters from their backups, decide which RX1/RX2 data-rate rows to display, and
 * repaint the PER and transmit-power graphs. The channel-group handlers save and restore per-plan
 * group selections for CN region LoRa and ICA modes. The popup title handlers drag panels using
 * one mouse-down point shared between them.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Net.Sockets;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        #region perf_test
        /// <summary>
        /// Clicking the title of transmit-power index 3 loads parameter set 19; the label index
        /// plus 16 gives the set number.
        /// </summary>
        private void LB_PER_TX_POW_IDX_3_TITLE_Click(object sender, EventArgs e)
        {
            // The handler does nothing until a project and DUT are chosen and the DUT list has
            // text. The project name must be neither ".\\" nor "NONE", the DUT name must not be
            // "NONE", and Module1.gDisp_thread_flag must be 0.
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {

            }
            else
            {
                // The channel mask is moved whenever the guard passes, even when gAtest_flag is
                // set and the parameter setup below is skipped.
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    // When gPerfTestReportSel is 0x02, the current performance parameters are not
                    // saved before the new set is loaded.
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    // 19 is the set for label index 3 (3 + 16). The following handlers keep this
                    // offset up to index 15 and set 31.
                    perf_setup_txpow_params(19);
                }
            }
        }
        /// <summary>
        /// Same guard and sequence as the index 3 handler, passing set 20 for label index 4.
        /// </summary>
        private void LB_PER_TX_POW_IDX_4_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();

                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(20);
                }
            }
        }
        /// <summary>
        /// Same guard and sequence, passing set 21 for label index 5.
        /// </summary>
        private void LB_PER_TX_POW_IDX_5_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {

            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(21);
                }
            }
        }
        /// <summary>
        /// Index 6 maps to set 22.
        /// </summary>
        private void LB_PER_TX_POW_IDX_6_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(22);
                }
            }
        }
        /// <summary>
        /// Index 7 maps to set 23.
        /// </summary>
        private void LB_PER_TX_POW_IDX_7_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(23);
                }
            }
        }
        /// <summary>
        /// Index 8 maps to set 24.
        /// </summary>
        private void LB_PER_TX_POW_IDX_8_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(24);
                }
            }
        }
        /// <summary>
        /// Index 9 maps to set 25.
        /// </summary>
        private void LB_PER_TX_POW_IDX_9_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(25);
                }
            }
        }
        /// <summary>
        /// Index 10 maps to set 26.
        /// </summary>
        private void LB_PER_TX_POW_IDX_10_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(26);
                }
            }
        }

        /// <summary>
        /// Index 11 maps to set 27.
        /// </summary>
        private void LB_PER_TX_POW_IDX_11_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(27);
                }
            }
        }

        /// <summary>
        /// Index 12 maps to set 28.
        /// </summary>
        private void LB_PER_TX_POW_IDX_12_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(28);
                }
            }
        }

        /// <summary>
        /// Index 13 maps to set 29.
        /// </summary>
        private void LB_PER_TX_POW_IDX_13_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(29);
                }
            }
        }

        /// <summary>
        /// Index 14 maps to set 30.
        /// </summary>
        private void LB_PER_TX_POW_IDX_14_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {
            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(30);
                }
            }
        }

        /// <summary>
        /// Index 15 maps to set 31, the highest set any title label in this group requests.
        /// </summary>
        private void LB_PER_TX_POW_IDX_15_TITLE_Click(object sender, EventArgs e)
        {
            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")) || (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length <= 0) || (Module1.gDisp_thread_flag != 0))
            {

            }
            else
            {
                move_ch_mask_loc();
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 0x02) save_prv_perf_params();
                    perf_setup_txpow_params(31);
                }
            }
        }

        /// <summary>
        /// Restores the editable parameters of the selected US certification test to their backup
        /// values, after the user confirms.
        /// </summary>
        private void BT_RESET_US_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            // Only test titles 0x01, 0x02, 0x06, 0x07, 0x09 and 0x0a have resettable parameters.
            // For any other index the click does nothing, and no dialog is shown.
            if ((Module1.gUsCerti_Title_idx == 0x01) || (Module1.gUsCerti_Title_idx == 0x02) || (Module1.gUsCerti_Title_idx == 0x06)
                || (Module1.gUsCerti_Title_idx == 0x07) || (Module1.gUsCerti_Title_idx == 0x09) || (Module1.gUsCerti_Title_idx == 0x0a))
            {
                // The dialog names the test using the child node at gUsCerti_Title_idx under the
                // first root node of TREE_CERTI_US_TC. That child must exist for this lookup to
                // succeed.
                DialogResult result = MessageBox.Show("Are you sure to reset all parameters of\n[" 
                    + TREE_CERTI_US_TC.Nodes[0].Nodes[Module1.gUsCerti_Title_idx].Text + "]\nas a default?", "Confirm",
                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (DialogResult.Yes == result)
                {
                    if (Module1.gUsCerti_Title_idx == 0x01)
                    {
                        // Title 0x01 resets only its receive delay.
                        Module1.US_CERTI_02_04_RCV_DELAY = Module1.US_CERTI_02_04_RCV_DELAY_BACKUP;
                    }
                    else if ((Module1.gUsCerti_Title_idx == 0x02) || (Module1.gUsCerti_Title_idx == 0x09) || (Module1.gUsCerti_Title_idx == 0x0a))
                    {
                        // Titles 0x02, 0x09 and 0x0a share one RX1/RX2 target set of power, PER
                        // and packet count, so resetting any one of them resets all three.
                        Module1.US_CERTI_RX12_TARGET_POW = Module1.US_CERTI_RX12_TARGET_POW_BACKUP;
                        Module1.US_CERTI_RX12_TARGET_PER = Module1.US_CERTI_RX12_TARGET_PER_BACKUP;
                        Module1.US_CERTI_RX12_PACKET_NUM = Module1.US_CERTI_RX12_PACKET_NUM_BACKUP;
                    }
                    else if (Module1.gUsCerti_Title_idx == 0x06)
                    {
                        // Title 0x06 resets its RX1 data-rate offset, RX2 data rate and RX2
                        // frequency index together.
                        Module1.US_CERTI_07_01_RX1_DR_OFS = Module1.US_CERTI_07_01_RX1_DR_OFS_BACKUP;
                        Module1.US_CERTI_07_01_RX2_DR = Module1.US_CERTI_07_01_RX2_DR_BACKUP;
                        Module1.US_CERTI_07_01_RX2_FRQ_IDX = Module1.US_CERTI_07_01_RX2_FRQ_IDX_BACKUP;
                    }
                    else if (Module1.gUsCerti_Title_idx == 0x07)
                    {
                        // Title 0x07 resets only its receive delay.
                        Module1.US_CERTI_08_01_RCV_DELAY = Module1.US_CERTI_08_01_RCV_DELAY_BACKUP;
                    }
                    // Reapplies the restored globals to the test's parameter display. It runs only
                    // after a confirmed reset.
                    setup_us_certi_test_params(Module1.gUsCerti_Title_idx);
                }
            }
        }

        private void CK_RESULT_ON_ITEM_WIN_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling whether results appear on the item window redraws the PER graph and its
            // text from the stored results.
            perf_renew_per_tested_graph_and_text();
        }
        #endregion
        private void BT_PERF_LOAD_DUT_CMD_Click(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                // Hides the config, DUT-creation, report-list and port-config panels first, so the
                // DUT command panel is the only popup left open.
                PN_CONFIG.Visible = false;
                PN_CREATING_DUT.Visible = false;
                PN_REPORT_LIST_BOX.Visible = false;
                PN_DUT_PORT_CFG.Visible = false;
                // The RWC5020A control panel stays visible only while either scan button's caption
                // contains "STOP".
                PN_RWC5020A_CONTROL.Visible = BT_SCAN_RWC_COMP.Text.Contains("STOP") || BT_SCAN_IP.Text.Contains("STOP");
                // The panel is brought to the front before it is shown, so it draws over any
                // overlapping panels.
                PN_DUT_CMD.BringToFront();
                PN_DUT_CMD.Visible = true;
                set_config_win_invisible();
            }
        }
        #region perftab monitor control
        /// <summary>
        /// Returns 1 if row rx_idx should be shown during a test, otherwise 0. The row's own
        /// test-item checkbox counts when checked and visible. For indices 0 to 7, the matching RX1
        /// data-rate checkbox also counts; for example, rx_idx 3 checks CK_PERF_RX1_DR3.
        /// PerfTestItemCK is indexed by rx_idx for every call.
        /// </summary>
        private int Rx1_display_condition_while_test(int rx_idx)
        {
            int res = 0;
            if (((PerfTestItemCK[rx_idx].Checked) && (PerfTestItemCK[rx_idx].Visible)) ||
                ((rx_idx == 0) && (CK_PERF_RX1_DR0.Checked) && (CK_PERF_RX1_DR0.Visible)) ||
                ((rx_idx == 1) && (CK_PERF_RX1_DR1.Checked) && (CK_PERF_RX1_DR1.Visible)) ||
                ((rx_idx == 2) && (CK_PERF_RX1_DR2.Checked) && (CK_PERF_RX1_DR2.Visible)) ||
                ((rx_idx == 3) && (CK_PERF_RX1_DR3.Checked) && (CK_PERF_RX1_DR3.Visible)) ||
                ((rx_idx == 4) && (CK_PERF_RX1_DR4.Checked) && (CK_PERF_RX1_DR4.Visible)) ||
                ((rx_idx == 5) && (CK_PERF_RX1_DR5.Checked) && (CK_PERF_RX1_DR5.Visible)) ||
                ((rx_idx == 6) && (CK_PERF_RX1_DR6.Checked) && (CK_PERF_RX1_DR6.Visible)) ||
                ((rx_idx == 7) && (CK_PERF_RX1_DR7.Checked) && (CK_PERF_RX1_DR7.Visible)))
            {
                res = 1;
            }
            return res;
        }
        /// <summary>
        /// Rows 8 to 15 are RX2 data rates 0 to 7, at rx_idx minus 8. For example, rx_idx 10 is
        /// shown only if CK_PERF_RX2_DR2 is both checked and visible. Any index outside 8 to 15
        /// returns 0.
        /// </summary>
        private int Rx2_display_condition_while_test(int rx_idx)
        {
            int res = 0;
            if (((rx_idx == 8) && (CK_PERF_RX2_DR0.Checked) && (CK_PERF_RX2_DR0.Visible)) ||
                           ((rx_idx == 9) && (CK_PERF_RX2_DR1.Checked) && (CK_PERF_RX2_DR1.Visible)) ||
                           ((rx_idx == 10) && (CK_PERF_RX2_DR2.Checked) && (CK_PERF_RX2_DR2.Visible)) ||
                           ((rx_idx == 11) && (CK_PERF_RX2_DR3.Checked) && (CK_PERF_RX2_DR3.Visible)) ||
                           ((rx_idx == 12) && (CK_PERF_RX2_DR4.Checked) && (CK_PERF_RX2_DR4.Visible)) ||
                           ((rx_idx == 13) && (CK_PERF_RX2_DR5.Checked) && (CK_PERF_RX2_DR5.Visible)) ||
                           ((rx_idx == 14) && (CK_PERF_RX2_DR6.Checked) && (CK_PERF_RX2_DR6.Visible)) ||
                           ((rx_idx == 15) && (CK_PERF_RX2_DR7.Checked) && (CK_PERF_RX2_DR7.Visible)))
            {
                res = 1;
            }
            return res;
        }
        /// <summary>
        /// When idle, an RX1 row (index 0 to 7) counts as displayable if its data-rate checkbox is
        /// visible, whether checked or not.
        /// </summary>
        private int Rx1_display_condition_while_idle(int rx_idx)
        {
            int res = 0;
            if (((rx_idx == 0) && (CK_PERF_RX1_DR0.Visible)) || ((rx_idx == 1) && (CK_PERF_RX1_DR1.Visible)) ||
                        ((rx_idx == 2) && (CK_PERF_RX1_DR2.Visible)) || ((rx_idx == 3) && (CK_PERF_RX1_DR3.Visible)) ||
                        ((rx_idx == 4) && (CK_PERF_RX1_DR4.Visible)) || ((rx_idx == 5) && (CK_PERF_RX1_DR5.Visible)) ||
                        ((rx_idx == 6) && (CK_PERF_RX1_DR6.Visible)) || ((rx_idx == 7) && (CK_PERF_RX1_DR7.Visible)))
            {
                res = 1;
            }
            return res;
        }
        /// <summary>
        /// Idle rule for RX2 rows 8 to 15: only the visibility of the matching RX2 checkbox is
        /// tested.
        /// </summary>
        private int Rx2_display_condition_while_idle(int rx_idx)
        {
            int res = 0;
            if (((rx_idx == 8) && (CK_PERF_RX2_DR0.Visible)) || ((rx_idx == 9) && (CK_PERF_RX2_DR1.Visible)) ||
                        ((rx_idx == 10) && (CK_PERF_RX2_DR2.Visible)) || ((rx_idx == 11) && (CK_PERF_RX2_DR3.Visible)) ||
                        ((rx_idx == 12) && (CK_PERF_RX2_DR4.Visible)) || ((rx_idx == 13) && (CK_PERF_RX2_DR5.Visible)) ||
                        ((rx_idx == 14) && (CK_PERF_RX2_DR6.Visible)) || ((rx_idx == 15) && (CK_PERF_RX2_DR7.Visible)))
            {
                res = 1;
            }
            return res;
        }
        private void CK_SHOW_PER_WIN_CheckedChanged(object sender, EventArgs e)
        {
            // The monitor window layout is set first, so the parameter text and graph for the
            // current report selection are drawn into the new layout.
            set_monitor_windows_disp();
            set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
        }

        private void CK_PER_GRAPH_RX1_CheckedChanged(object sender, EventArgs e)
        {
            // The PER graph is repainted only when no DUT data is being opened, no auto test is
            // running and no command is transmitting. Otherwise the toggle takes effect at the
            // next repaint.
            if((Module1.gOpeningDutDataflag==0) && (Module1.gAtest_flag==0) && (Module1.gTrasmitting_cmd==0))
                PN_DRAW_PER.Invalidate();
        }

        private void CK_PER_GRAPH_RX2_CheckedChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0) && (Module1.gTrasmitting_cmd == 0))
                PN_DRAW_PER.Invalidate();
        }

        private void CK_SHOW_DR_STR_CheckedChanged(object sender, EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0) && (Module1.gTrasmitting_cmd == 0))
                PN_DRAW_PER.Invalidate();
        }
        /// <summary>
        /// Repaints both transmit-power graphs, by channel index and by power index, unless a
        /// command is being transmitted.
        /// </summary>
        private void refresh_tpow_graphs()
        {
            if (Module1.gTrasmitting_cmd == 0)
            {
                PN_DRAW_TPOW_CHIDX.Invalidate();
                PN_DRAW_TPOW_PIDX.Invalidate();
            }
        }
        private void NUM_PERF_PER_SCALE_ValueChanged(object sender, EventArgs e)
        {
            // The PER scale change is skipped while transmitting, and the graph redraws with the
            // new scale on its next paint.
            if(Module1.gTrasmitting_cmd==0)
                PN_DRAW_PER.Invalidate();
        }
        private void CK_TPOW_AUTOSCALE_CheckedChanged(object sender, EventArgs e)
        {
            refresh_tpow_graphs();
        }

        #endregion
        /// <summary>
        /// Sets how many transmit-power tests apply, based on the region label. The first matching
        /// substring wins, so "EU_8" is tested before "EU_4". For example, "EU_4" gives 6, "US"
        /// gives 16 and "IN" gives 11. If no listed substring matches, the previous count is kept.
        /// </summary>
        private void set_num_perf_txpow_test_ato_region(String Region)
        {
            if (LB_CFG_REGION.Text.Contains("EU_8")) { Module1.gNum_Perf_TxPow_Test = 8; }
            else if (LB_CFG_REGION.Text.Contains("EU_4")) { Module1.gNum_Perf_TxPow_Test = 6; }
            else if (LB_CFG_REGION.Text.Contains("US")) { Module1.gNum_Perf_TxPow_Test = 16; }
            else if (LB_CFG_REGION.Text.Contains("AU")) { Module1.gNum_Perf_TxPow_Test = 16; }
            else if (LB_CFG_REGION.Text.Contains("CN")) { Module1.gNum_Perf_TxPow_Test = 8; }
            else if (LB_CFG_REGION.Text.Contains("KR")) { Module1.gNum_Perf_TxPow_Test = 8; }
            else if (LB_CFG_REGION.Text.Contains("AS")) { Module1.gNum_Perf_TxPow_Test = 8; }
            else if (LB_CFG_REGION.Text.Contains("IN")) { Module1.gNum_Perf_TxPow_Test = 11; }
            else if (LB_CFG_REGION.Text.Contains("RU")) { Module1.gNum_Perf_TxPow_Test = 8; }
        }


        /// <summary>
        /// Changing the CLAA/ICA mode reselects the channel group stored for the new mode.
        /// </summary>
        private void CB_CLAA_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            claa_ica_mode_changed_event();
        }

        private void PN_CLOSE_PERF_TEST_CFG_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }

        /// <summary>
        /// Restores the channel group for the current CN channel plan or ICA mode, then saves
        /// indices and rebuilds the CN470 channel list. Together with save_claa_mode_idx, it
        /// remembers one group choice per plan and per mode.
        /// </summary>
        private void claa_ica_mode_changed_event()
        {
            // While gSetting_Ch_Group is 0x01, the whole method is skipped, and the flag is left
            // unchanged.
            if (Module1.gSetting_Ch_Group == 0x01) { return; }
            // A "LoRa" channel plan takes priority. The ICA branch runs only when the plan label
            // lacks "LoRa" and the operator label contains "ICA".
            if (LB_CN_AS_CH_PLAN.Text.Contains("LoRa"))
            {
                if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A")) { Module1.set_combobx_sel(CB_RF_CHGRP, Module1.gCnChGrp20A); }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B")) { Module1.set_combobx_sel(CB_RF_CHGRP, Module1.gCnChGrp20B); }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A")) { Module1.set_combobx_sel(CB_RF_CHGRP, Module1.gCnChGrp26A); }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B")) { Module1.set_combobx_sel(CB_RF_CHGRP, Module1.gCnChGrp26B); }
            }
            else if (LB_CFG_LORA_OP.Text.Contains("ICA"))
            {
                // The selected mode index is stored before the group is restored. "INTER" and
                // "SAME" each keep their own saved group.
                Module1.gICAMode = CB_CLAA_MODE.SelectedIndex;
                if (CB_CLAA_MODE.Text.Contains("INTER")) { Module1.set_combobx_sel(CB_RF_CHGRP, Module1.gIcaChGrpInter); }
                else if (CB_CLAA_MODE.Text.Contains("SAME")) { Module1.set_combobx_sel(CB_RF_CHGRP, Module1.gIcaChGrpSame); }
            }
            // Item 5 of the perf tab is refreshed only when the flag is 0x00. Any other value
            // except 0x01 skips the refresh, but still reaches the reset below.
            if (Module1.gSetting_Ch_Group == 0x00)
            {
                sel_perf_test_item_display_in_perftab(5);
            }
            // The flag is cleared here, so a skipped refresh applies to this call only.
            Module1.gSetting_Ch_Group = 0x00;
            // Saving after the restore writes the restored group back into the same global. The
            // CN470 list is then rebuilt from the final selection.
            save_claa_mode_idx();
            update_ch_list_cn470();
        }
        /// <summary>
        /// Stores the current channel group selection into the global for the active CN plan or ICA
        /// mode. Outside the CN region it stores nothing.
        /// </summary>
        private void save_claa_mode_idx()
        {
            if (LB_CFG_REGION.Text.Contains("CN"))
            {
                if (LB_CFG_LORA_OP.Text.Contains("LoRa"))
                {
                    // Each plan, 20M_A, 20M_B, 26M_A and 26M_B, has its own slot, and the first
                    // matching plan name is the one written.
                    if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A")) { Module1.gCnChGrp20A = CB_RF_CHGRP.SelectedIndex; }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B")) { Module1.gCnChGrp20B = CB_RF_CHGRP.SelectedIndex; }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A")) { Module1.gCnChGrp26A = CB_RF_CHGRP.SelectedIndex; }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B")) { Module1.gCnChGrp26B = CB_RF_CHGRP.SelectedIndex; }
                }
                else if (LB_CFG_LORA_OP.Text.Contains("ICA"))
                {
                    // For ICA, the mode index is saved along with the group of the selected mode.
                    Module1.gICAMode = CB_CLAA_MODE.SelectedIndex;
                    if (CB_CLAA_MODE.Text.Contains("INTER")) { Module1.gIcaChGrpInter = CB_RF_CHGRP.SelectedIndex; }
                    else if (CB_CLAA_MODE.Text.Contains("SAME")) { Module1.gIcaChGrpSame = CB_RF_CHGRP.SelectedIndex; }
                }
            }
        }
        private void CB_RF_CHGRP_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resets the text color to black when a group is picked.
            CB_RF_CHGRP.ForeColor = System.Drawing.Color.Black;
            // US and AU each keep a single group index. The CN region stores it per plan or mode
            // through save_claa_mode_idx. Every region then rebuilds its channel list.
            if (LB_CFG_REGION.Text.Contains("US"))
            {
                Module1.gUsChGrpA = CB_RF_CHGRP.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                Module1.gAuChGrpA = CB_RF_CHGRP.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                save_claa_mode_idx();
            }
            update_ch_list_ato_region_in_cfg_win();
        }
        /// <summary>
        /// The CLAA mode, CN RX info, AS frequency-offset label and CN/AS channel panels are hidden
        /// first. Only the branch for the current region then turns any of them back on, so other
        /// regions end with all four hidden.
        /// </summary>
        private void set_op_params_vis_in_cfg_win()
        {
            PN_CLAA_MODE.Visible = false;
            PN_RF_CN_RXC_INFO.Visible = false;
            LB_CFG_AS_F_OFS.Visible = false;
            PN_CN_AS_CH.Visible = false;
            if (LB_CFG_REGION.Text.Contains("KR"))
            {
                // Korea stores only the operator index.
                Module1.gKoreaOp = CB_OPERATOR.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                // AS stores the operator and channel mode, and shows the frequency offset and
                // channel panels.
                Module1.gAsOp = CB_OPERATOR.SelectedIndex;
                Module1.gAsChMd = CB_AS_CH_MODE.SelectedIndex;
                LB_CFG_AS_F_OFS.Visible = true;
                PN_CN_AS_CH.Visible = true;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                Module1.gChinaOp = CB_OPERATOR.SelectedIndex;
                Module1.gCnChPlan = CB_CN_CH_PLAN.SelectedIndex;
                // The CN RX info panel is shown whenever the operator label contains "CLAA",
                // whatever the version.
                PN_RF_CN_RXC_INFO.Visible = (LB_CFG_LORA_OP.Text.Contains("CLAA")) ? true : false;
                // The CLAA mode selector appears only for LoRaWAN versions 1.0.2 or 1.0.3 with a
                // CLAA operator.
                PN_CLAA_MODE.Visible = ((LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3")) && (LB_CFG_LORA_OP.Text.Contains("CLAA"))) ? true : false;
                // The CN/AS channel plan panel appears only for versions other than 1.0.2 and
                // 1.0.3 with a LoRa operator. So for CN it never shows together with the CLAA mode
                // selector.
                PN_CN_AS_CH.Visible = ((!LB_CFG_LORA_VER.Text.Contains("1.0.2")) && (!LB_CFG_LORA_VER.Text.Contains("1.0.3")) && (LB_CFG_LORA_OP.Text.Contains("LoRa"))) ? true : false;
            }
            // Saves the current channel group under the updated operator and plan.
            save_claa_mode_idx();
        }
        private void CB_OPERATOR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Globals and panel visibility are set first. The CN group list, variable frequencies
            // and channel list are then built from those globals, and the status bar and layout
            // are updated last.
            set_op_params_vis_in_cfg_win();
            setup_china_ch_mode_group_list_ato_op_in_cfg_win();
            load_variable_freq_in_cfg_win();
            update_ch_list_ato_region_in_cfg_win();
            set_config_display_status_bar();
            setup_cfg_win_params_and_pos();
        }
        private void BT_MAKE_DUT_CTRL_TEMPLATE_Click(object sender, EventArgs e)
        {
            // Does the same as the template-making menu item, passing the same sender and event
            // arguments.
            makeTempleteToolStripMenuItem_Click(sender, e);
        }

        private void BT_DUT_CTRL_HELP_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves panel PN by the mouse offset from the stored mouse-down point. For example, a
        /// panel at (100,50), a mouse-down at (10,5) and a move event at (14,8) give (104,53). The
        /// title bar's coordinates move with the panel, so the offset stays relative to the grab
        /// point.
        /// </summary>
        private void move_pop_win(MouseEventArgs e, Panel PN)
        {
            int dx, dy;
            dx = PN.Location.X + (e.X - Module1.myPanelMouseDownLocation.X);
            dy = PN.Location.Y + (e.Y - Module1.myPanelMouseDownLocation.Y);
            // A move is dropped, and the panel stays where it is, unless the new top-left keeps
            // the panel inside the form's Size. dy may be 0, but dx must be above 0, and both must
            // stay below the form size minus the panel size.
            if ((0 <= dy) && (dy < (Size.Height - PN.Size.Height)) && (0 < dx) && (dx < (Size.Width - PN.Size.Width)))
            {
                Point newlocation = new Point(dx, dy);
                PN.Location = newlocation;
            }
        }
        private void panel44_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Only a left-button press records the grab point. The point is kept in one
                // Module1 field shared by all draggable popups.
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }

        private void panel44_MouseMove(object sender, MouseEventArgs e)
        {
            // Module1.Sleep(10) runs on every move event, before the button check, so it is called
            // even when no button is held.
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Dragging this title bar moves PN_DUT_CMD.
                move_pop_win(e, PN_DUT_CMD);
            }
        }

        private void PN_CONFIG_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Stores the grab point for dragging the perf test config popup.
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }
        private void PN_CONFIG_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Dragging PN_CONFIG_TITLE moves PN_PERF_TEST_CONFIG.
                move_pop_win(e, PN_PERF_TEST_CONFIG);
            }
        }
        private void PN_DUT_PORT_CFG_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Stores the grab point for dragging the DUT port config panel.
                Module1.myPanelMouseDownLocation = e.Location;
            }
        }
        private void PN_DUT_PORT_CFG_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            Module1.Sleep(10);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Dragging this title moves PN_DUT_PORT_CFG. It uses the shared grab point, so it
                // relies on the mouse-down from this same title.
                move_pop_win(e, PN_DUT_PORT_CFG);
            }
        }
        /* This procedure was written for GWT_MAC Reset command from RCL. */
        private void setup_gwt_mac_cmd_text()
        {
            // Only for a GATEWAY DUT type; for any other type the labels keep their previous text.
            if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // All three indicator pairs get the same text: "LoRaWAN" plus the selected
                // version, and the upper-cased class label.
                LB_GWT_MAC_RESET_INDI_1.Text = "LoRaWAN " + CB_LORAWAN_VER.Text;
                LB_GWT_MAC_DEV_MD_INDI_1.Text = LB_CFG_CLASS.Text.ToUpper();

                LB_GWT_MAC_RESET_INDI_2.Text = "LoRaWAN " + CB_LORAWAN_VER.Text;
                LB_GWT_MAC_DEV_MD_INDI_2.Text = LB_CFG_CLASS.Text.ToUpper();

                LB_GWT_MAC_RESET_INDI_3.Text = "LoRaWAN " + CB_LORAWAN_VER.Text;
                LB_GWT_MAC_DEV_MD_INDI_3.Text = LB_CFG_CLASS.Text.ToUpper();
            }
        }
        private void CB_PERF_TEST_CLASS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the test class updates whether the class B ping-slot image is shown.
            set_class_b_ping_slot_img_vis();
        }
    }
}
