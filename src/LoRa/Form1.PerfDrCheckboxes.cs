/*
 * Drives the performance tab of Form1. Each data-rate checkbox keeps its RX1, RX2 or TX-power
 * group checkbox in step and updates the selected-item count. A click on a checkbox also selects a
 * test: it stores the report index in Module1.gPerfTestReportSel (0 RX1, 1 RX2, 2 TX power) and
 * the item index, then refreshes the parameter text, the channel-mask panel, the chart and the
 * graph, in that order, because those steps read the stored indices. Module1 globals hold the
 * shared state: the target-mask values, which are clipped against NUM_PERF_CH_MASK, and the flags
 * that suppress work while DUT data is opening, during automatic testing or during bulk checkbox
 * changes. The file also dispatches the channel list by region, rebuilds the manufacturing
 * signal-mode list and advances the elapsed-time counters each second.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Schema;
using Newtonsoft.Json.Linq;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Bit n of NUM_PERF_CH_MASK gates checkbox P_n, and &amp;= can only clear a box, never set
        /// one. For example, a mask value of 5 (binary 101) leaves P_0 and P_2 as they were and
        /// unchecks P_1 and P_3 to P_7. Bits above 7 are ignored.
        /// </summary>
        private void target_mask_ck_with_chmask()
        {
            CK_UL_CH_MASK_P_0.Checked &= ((int)NUM_PERF_CH_MASK.Value & 0x01) > 0;
            CK_UL_CH_MASK_P_1.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 1) & 0x01) > 0;
            CK_UL_CH_MASK_P_2.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 2) & 0x01) > 0;
            CK_UL_CH_MASK_P_3.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 3) & 0x01) > 0;
            CK_UL_CH_MASK_P_4.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 4) & 0x01) > 0;
            CK_UL_CH_MASK_P_5.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 5) & 0x01) > 0;
            CK_UL_CH_MASK_P_6.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 6) & 0x01) > 0;
            CK_UL_CH_MASK_P_7.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 7) & 0x01) > 0;
        }

        /// <summary>
        /// Drops every channel outside the channel mask from both end-device target masks; for
        /// example, a target of 0xFF with a channel mask of 0x0F becomes 0x0F. The gateway target
        /// masks are left as they are. The checkbox states are then ANDed with the same mask.
        /// </summary>
        private void filtout_target_mask_n_ckbox_with_ch_mask()
        {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL &= (int)NUM_PERF_CH_MASK.Value;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL &= (int)NUM_PERF_CH_MASK.Value;

            target_mask_enabled_with_chmask();
            target_mask_ck_with_chmask();
        }


        /// <summary>
        /// When gForbid_region_idx is 1, nothing runs, not even the frequency save. Otherwise the
        /// region label is matched by substring and the first match wins, so "EU_8" and "EU_4" are
        /// tested before the shorter codes. If no code matches, no channel list is rebuilt, but the
        /// RX2 text is still refreshed.
        /// </summary>
        private void update_ch_list_ato_region_in_cfg_win()
        {
            if (Module1.gForbid_region_idx == 1) return;
            save_variable_freq();

            if (LB_CFG_REGION.Text.Contains("EU_8"))
                update_ch_list_eu868();
            else if (LB_CFG_REGION.Text.Contains("EU_4"))
                update_ch_list_eu433();
            else if (LB_CFG_REGION.Text.Contains("KR"))
                update_ch_list_kr920();
            else if (LB_CFG_REGION.Text.Contains("IN"))
                update_ch_list_in865();
            else if (LB_CFG_REGION.Text.Contains("AS"))
                update_ch_list_as923();
            else if (LB_CFG_REGION.Text.Contains("RU"))
                update_ch_list_ru864();
            else if (LB_CFG_REGION.Text.Contains("AU"))
                update_ch_list_au915();
            else if (LB_CFG_REGION.Text.Contains("US"))
                update_ch_list_us915();
            else if (LB_CFG_REGION.Text.Contains("CN"))
                update_ch_list_cn470();

            disp_rx2_freq_dr_text();
        }

        /// <summary>
        /// The new-channel frequency labels for the three MAC indexes are set only after the region
        /// channel list has been updated.
        /// </summary>
        private void save_num_ch_verify_freq_value()
        {
            update_ch_list_ato_region_in_cfg_win();
            set_newch_freq_value_text((int)MAC_1_NEWCH_NUM_INDEX.Value, LB_MAC_1_NEW_CH_FREQ);
            set_newch_freq_value_text((int)MAC_2_NEWCH_NUM_INDEX.Value, LB_MAC_2_NEW_CH_FREQ);
            set_newch_freq_value_text((int)MAC_3_NEWCH_NUM_INDEX.Value, LB_MAC_3_NEW_CH_FREQ);
        }
        private void NUM_CH_VERI_FREQ_ValueChanged(object sender, EventArgs e)
        {
            save_num_ch_verify_freq_value();
        }

        /// <summary>
        /// Counts only items that are both checked and visible across PerfTestItemCK[0..30], so a
        /// checked but hidden item is not counted. The count is rebuilt from zero on each call, so
        /// repeated calls give the same result.
        /// </summary>
        private void count_Perf_test_items()
        {
            Module1.gPerfSelectedImemCnt = 0;
            for (int i = 0; i < 31; i++)
            {
                if (PerfTestItemCK[i].Checked && PerfTestItemCK[i].Visible == true)
                    Module1.gPerfSelectedImemCnt += 1;
            }

            // Outside automatic testing the label shows only the selection count. During a run it
            // shows progress, for example "Testing : 3/10".
            if (Module1.gAtest_flag == 0)
                LB_PERF_TESTING_CNT.Text = "Selected : " + Module1.gPerfSelectedImemCnt.ToString();
            else
                LB_PERF_TESTING_CNT.Text = "Testing : " + Module1.gPerfTestingImemCnt.ToString() + "/" + Module1.gPerfSelectedImemCnt.ToString();
        }

        /// <summary>
        /// Stores the parameters of the report that is active now, so callers must run it before
        /// changing gPerfTestReportSel. Without a project or DUT, while DUT data is opening, or
        /// when the performance tab is not shown, nothing is saved.
        /// </summary>
        private void save_prv_perf_params()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
                return;
            if (Module1.gOpeningDutDataflag == 1) return;
            if (TAB_MAIN_MENU.SelectedTab != TAB_PERF) return;

            // When CK_PERF_PARAM_SYNC is checked, RX1 and RX2 are saved together, whichever of
            // them is active. Report 2 saves power parameters chosen by DUT type. Any other report
            // value saves nothing.
            if (Module1.gPerfTestReportSel == 0)
            {
                save_perf_rx1_curr_test_params();
                if (CK_PERF_PARAM_SYNC.Checked == true)
                    save_perf_rx2_curr_test_params();
            }
            else if (Module1.gPerfTestReportSel == 1)
            {
                save_perf_rx2_curr_test_params();
                if (CK_PERF_PARAM_SYNC.Checked == true)
                    save_perf_rx1_curr_test_params();
            }
            else if (Module1.gPerfTestReportSel == 2)
            {
                if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                    save_perf_curr_edt_pow_test_params();
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                    save_perf_curr_gwt_pow_test_params();
            }
        }

        /// <summary>
        /// Opens parameter window 0 and draws the RX1 graph, then saves the checkbox states.
        /// </summary>
        private void show_perf_graph_rx1()
        {
            perf_sel_perf_params_window(0);
            perf_renew_per_tested_graph_and_text();
            set_perf_param_text_and_sel_test_graph_in_perftab(0);
            save_perf_ck();
        }

        /// <summary>
        /// Same sequence as the RX1 version, but uses window and report index 1.
        /// </summary>
        private void show_perf_graph_rx2()
        {
            perf_sel_perf_params_window(1);
            perf_renew_per_tested_graph_and_text();
            set_perf_param_text_and_sel_test_graph_in_perftab(1);
            save_perf_ck();
        }

        /// <summary>
        /// Records the clicked DR label in gLB_CLICKED_DR, which the channel-mask visibility check
        /// later searches for FSK or 250. It recomputes the RX1 group state before selecting the
        /// test. Selection is skipped while gPerfRx1CheckChanging marks a bulk change or DUT data
        /// is loading, so programmatic checks do not each switch the view. Items 0 to 7 map to RX1
        /// test indexes 0 to 7 with report 0.
        /// </summary>
        private void CK_PERF_RX1_DR0_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;
            check_perf_per_rx1_ck_status();
            if ((Module1.gPerfRx1CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx1_perf_dr_click(0, 0);
        }

        private void CK_PERF_RX1_DR1_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR1.Text;
            check_perf_per_rx1_ck_status();
            if ((Module1.gPerfRx1CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx1_perf_dr_click(1, 0);
        }

        private void CK_PERF_RX1_DR2_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR2.Text;
            check_perf_per_rx1_ck_status();
            if ((Module1.gPerfRx1CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx1_perf_dr_click(2, 0);
        }

        private void CK_PERF_RX1_DR3_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR3.Text;
            check_perf_per_rx1_ck_status();
            if ((Module1.gPerfRx1CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx1_perf_dr_click(3, 0);
        }

        private void CK_PERF_RX1_DR4_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR4.Text;
            check_perf_per_rx1_ck_status();
            if ((Module1.gPerfRx1CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx1_perf_dr_click(4, 0);
        }

        private void CK_PERF_RX1_DR5_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR5.Text;
            check_perf_per_rx1_ck_status();
            if ((Module1.gPerfRx1CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx1_perf_dr_click(5, 0);
        }

        private void CK_PERF_RX1_DR6_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR6.Text;
            check_perf_per_rx1_ck_status();
            if ((Module1.gPerfRx1CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx1_perf_dr_click(6, 0);
        }

        /// <summary>
        /// Last RX1 box; item 7 is the upper end of the 0 to 7 range that
        /// check_perf_per_rx1_ck_status scans.
        /// </summary>
        private void CK_PERF_RX1_DR7_CheckedChanged(object sender, EventArgs e)
        {
            gLB_CLICKED_DR.Text = LB_PERF_RX1_DR7.Text;
            check_perf_per_rx1_ck_status();
            if ((Module1.gPerfRx1CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx1_perf_dr_click(7, 0);
        }

        private void CK_EUI_YES_CheckedChanged(object sender, EventArgs e)
        {
            system_set_key_enable_ato_eui();
        }

        // chart related
        private void show_perf_per_chart()
        {
            // The PER panel and the TX-power panel swap positions rather than visibility. The
            // panel placed at y=500 sits below the one in view at y=12.
            PN_PERF_PER_RX.Location = new Point(8, 12);
            PN_PERF_TX_POWER.Location = new Point(8, 500);
        }

        private void show_perf_pow_chart()
        {
            // Mirror of show_perf_per_chart: the TX-power panel moves to the top.
            PN_PERF_PER_RX.Location = new Point(8, 500);
            PN_PERF_TX_POWER.Location = new Point(8, 12);
        }
        // chart related

        private void set_perf_pow_test_text()
        {
            // "END" is a substring test, so any DUT type containing it takes this branch. The
            // analyzer model label picks the title: 5020A gets the power-only title, and the other
            // listed models get power and frequency. The inner title names frequency only for a CW
            // scenario. An unlisted model leaves both labels unchanged.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if (LB_RWC5020x.Text.Contains("5020A"))
                {
                    LB_PERF_TX_POWER.Text = "TX POWER TEST";
                    LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
                }
                else if (LB_RWC5020x.Text.Contains("5020B"))
                {
                    // In WinForms label text, "&&" displays as a single ampersand instead of
                    // marking a mnemonic.
                    LB_PERF_TX_POWER.Text = "TX POWER && FREQ TEST";


                    if (CB_PERF_TXPOW_SCENARIO.Text.Contains("CW"))
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
                    else
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
                }
                else if (LB_RWC5020x.Text.Contains("5021B"))
                {
                    LB_PERF_TX_POWER.Text = "TX POWER && FREQ TEST";
                    if (CB_PERF_TXPOW_SCENARIO.Text.Contains("CW"))
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
                    else
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
                }
                else if (LB_RWC5020x.Text.Contains("5020M"))
                {
                    LB_PERF_TX_POWER.Text = "TX POWER && FREQ TEST";

                    if (CB_PERF_TXPOW_SCENARIO.Text.Contains("CW"))
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
                    else
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
                }
                else if (LB_RWC5020x.Text.Contains("5021M"))
                {
                    LB_PERF_TX_POWER.Text = "TX POWER && FREQ TEST";
                    if (CB_PERF_TXPOW_SCENARIO.Text.Contains("CW"))
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
                    else
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
                }
                else if (LB_RWC5020x.Text.Contains("5021P"))
                {
                    LB_PERF_TX_POWER.Text = "TX POWER && FREQ TEST";
                    if (CB_PERF_TXPOW_SCENARIO.Text.Contains("CW"))
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER && FREQUENCY";
                    else
                        LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
                }

            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                LB_PERF_TX_POWER.Text = "TX POWER TEST";
                LB_PERF_TXPOW_TITLE.Text = "TX POWER INDEX";
            }
        }

        /// <summary>
        /// Controls.Add reparents the one shared PN_CH_MASK_CK panel, removing it from its previous
        /// parent. RX reports place it in panel18 at (11,67), and the power report places it in
        /// panel56 at (11,0). The checkboxes are loaded from the end-device target mask of the
        /// matching test. Any other report value leaves the panel where it is.
        /// </summary>
        private void move_ch_mask_loc()
        {
            if (Module1.gPerfTestReportSel == 0 || Module1.gPerfTestReportSel == 1)
            {
                panel18.Controls.Add(PN_CH_MASK_CK);
                PN_CH_MASK_CK.Location = new Point(11, 67);
                change_target_mask_ck(Module1.gPERF_PER_ED_TARGET_MASK_VAL);
            }
            else if (Module1.gPerfTestReportSel == 2)
            {
                panel56.Controls.Add(PN_CH_MASK_CK);
                PN_CH_MASK_CK.Location = new Point(11, 0);
                change_target_mask_ck(Module1.gPERF_POW_ED_TARGET_MASK_VAL);
            }

            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") && Module1.gPerfTestReportSel == 0)
                BT_TARGET_CH_MASK_FREQ.Visible = true;
            else
                BT_TARGET_CH_MASK_FREQ.Visible = false;

            // Recomputes panel visibility after the move; that routine sets BT_TARGET_CH_MASK_FREQ
            // by the same rule again.
            show_ch_mask_and_rx2_freq_vis_in_perftab();
        }

        /// <summary>
        /// The group state is refreshed even with no project open. After that, nothing else happens
        /// while DUT data is opening.
        /// </summary>
        private void CK_PERF_TXP_IDX_0_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_txpow_ck_status();
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
                return;

            if (Module1.gOpeningDutDataflag == 0)
            {
                if (Module1.gAtest_flag == 0)
                {
                    // While the display thread flag is set, the handler returns before switching
                    // reports or recounting.
                    if (Module1.gDisp_thread_flag != 0)
                        return;
                    // Must run before gPerfTestReportSel becomes 2, because the save routine reads
                    // that value to decide which report's parameters to store.
                    save_prv_perf_params();
                    Module1.gPerfTestReportSel = 2;
                    set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
                }
                count_Perf_test_items();
            }
        }

        /// <summary>
        /// TX-power items occupy PerfTestItemCK[16..30], 15 slots, and only visible ones count. The
        /// top panel shows a tri-state colour: white for none checked, black for every visible item
        /// checked and light gray for some. For example, 15 visible with 4 checked gives light
        /// gray. Because only visible items are counted, checked never exceeds visible, so &lt;=
        /// holds only at equality.
        /// </summary>
        private void check_perf_txpow_ck_status()
        {
            int inum_of_checked_to_tal = 0;
            int inum_of_visible_to_tal = 0;

            for (int i = 16; i < 31; i++)
            {
                if (PerfTestItemCK[i].Visible == true)
                {
                    inum_of_visible_to_tal += 1;
                    if (PerfTestItemCK[i].Checked == true)
                        inum_of_checked_to_tal += 1;
                }
            }

            if (inum_of_checked_to_tal == 0)
            {
                PN_PERF_TX_POW_CK_TOP.BackColor = Color.White;
                // Setting the group checkbox raises its CheckedChanged only when the value
                // actually changes.
                CK_PERF_TX_POW.Checked = false;
            }
            else
            {
                if (inum_of_visible_to_tal <= inum_of_checked_to_tal)
                    PN_PERF_TX_POW_CK_TOP.BackColor = Color.Black;
                else
                    PN_PERF_TX_POW_CK_TOP.BackColor = Color.LightGray;
                CK_PERF_TX_POW.Checked = true;
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// Same tri-state logic over the RX1 items PerfTestItemCK[0..7]. For example, 8 visible
        /// with all 8 checked gives a black top panel, and 0 checked gives white and unchecks
        /// CK_PERF_SENS_RX1.
        /// </summary>
        private void check_perf_per_rx1_ck_status()
        {
            int inum_of_checked_to_tal = 0;
            int inum_of_visible_to_tal = 0;

            for (int i = 0; i < 8; i++)
            {
                if (PerfTestItemCK[i].Visible == true)
                {
                    inum_of_visible_to_tal += 1;
                    if (PerfTestItemCK[i].Checked == true)
                        inum_of_checked_to_tal += 1;
                }
            }

            if (inum_of_checked_to_tal == 0)
            {
                PN_PERF_PER_RX1_CK_TOP.BackColor = Color.White;
                CK_PERF_SENS_RX1.Checked = false;
            }
            else
            {
                CK_PERF_SENS_RX1.Checked = true;
                if (inum_of_visible_to_tal <= inum_of_checked_to_tal)
                    PN_PERF_PER_RX1_CK_TOP.BackColor = Color.Black;
                else
                    PN_PERF_PER_RX1_CK_TOP.BackColor = Color.LightGray;
            }
            count_Perf_test_items();
        }


        /// <summary>
        /// Same tri-state logic over the RX2 items PerfTestItemCK[8..15], driving CK_PERF_SENS_RX2
        /// and its top panel.
        /// </summary>
        private void check_perf_per_rx2_ck_status()
        {
            int inum_of_checked_to_tal = 0;
            int inum_of_visible_to_tal = 0;

            for (int i = 8; i < 16; i++)
            {
                if (PerfTestItemCK[i].Visible == true)
                {
                    inum_of_visible_to_tal += 1;
                    if (PerfTestItemCK[i].Checked == true)
                        inum_of_checked_to_tal += 1;
                }
            }

            if (inum_of_checked_to_tal == 0)
            {
                PN_PERF_PER_RX2_CK_TOP.BackColor = Color.White;
                CK_PERF_SENS_RX2.Checked = false;
            }
            else
            {
                CK_PERF_SENS_RX2.Checked = true;
                if (inum_of_visible_to_tal <= inum_of_checked_to_tal)
                    PN_PERF_PER_RX2_CK_TOP.BackColor = Color.Black;
                else
                    PN_PERF_PER_RX2_CK_TOP.BackColor = Color.LightGray;
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// Clips both end-device masks to the channel mask first, so the value applied below never
        /// holds a channel that is off. Gateway masks are applied unclipped. Report 1 applies no
        /// mask, and DUT types matching neither branch skip straight to the visibility update.
        /// </summary>
        private void show_ch_mask_ato_dr()
        {
            Module1.gPERF_PER_ED_TARGET_MASK_VAL &= (int)NUM_PERF_CH_MASK.Value;
            Module1.gPERF_POW_ED_TARGET_MASK_VAL &= (int)NUM_PERF_CH_MASK.Value;

            // Writes a trace line only while the RTB_MY text box is visible.
            if (RTB_MY.Visible)
                RTB_MY.AppendText("show_ch_mask_ato_dr();  calling set_target_mask_ck_enables_n_value_set()\n");

            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                if (Module1.gPerfTestReportSel == 0)
                    set_target_mask_ck_enables_n_value_set(1, Module1.gPERF_PER_ED_TARGET_MASK_VAL);
                else if (Module1.gPerfTestReportSel == 2)
                    set_target_mask_ck_enables_n_value_set(1, Module1.gPERF_POW_ED_TARGET_MASK_VAL);
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (Module1.gPerfTestReportSel == 0)
                    set_target_mask_ck_enables_n_value_set(1, Module1.gPERF_PER_GW_TARGET_MASK_VAL);
                else if (Module1.gPerfTestReportSel == 2)
                    set_target_mask_ck_enables_n_value_set(1, Module1.gPERF_POW_GW_TARGET_MASK_VAL);
            }
            show_ch_mask_and_rx2_freq_vis_in_perftab();
        }

        /// <summary>
        /// Moving focus to the form takes it off the clicked checkbox. In automatic test mode only
        /// the count is refreshed, and the test selection stays untouched.
        /// </summary>
        private void rx1_perf_dr_click(int test_idx, int report_idx)
        {
            this.Focus();
            if (Module1.gAtest_flag == 0)
            {
                // Without a project or DUT the method returns before recounting.
                if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
                    return;

                // Both indexes must be stored first, because the parameter text, the mask panel
                // move and the parameter renewal that follow read them from Module1.
                Module1.gPerfTestReportSel = report_idx;
                Module1.gPerfPerTestItemIdx = test_idx;
                set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
                move_ch_mask_loc();

                show_perf_per_chart();
                perf_renew_test_params(Module1.gPerfPerTestItemIdx);
                set_config_display_status_bar();
                show_perf_graph_rx1();
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// Same sequence as rx1_perf_dr_click but finishes with the RX2 graph. Callers pass test
        /// indexes 8 to 15 with report 1.
        /// </summary>
        private void rx2_perf_dr_click(int test_idx, int report_idx)
        {
            this.Focus();
            if (Module1.gAtest_flag == 0)
            {
                if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
                    return;
                Module1.gPerfTestReportSel = report_idx;
                Module1.gPerfPerTestItemIdx = test_idx;

                set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
                move_ch_mask_loc();
                show_perf_per_chart();
                perf_renew_test_params(Module1.gPerfPerTestItemIdx);
                set_config_display_status_bar();
                show_perf_graph_rx2();
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// For end devices, report 0 shows the channel mask only when none of these hold: Class B,
        /// Class C, a US/AU/CN region, or a last clicked DR label containing FSK or 250. The
        /// checkboxes are reloaded from the PER mask only on that final branch. For example, a
        /// Class A device in a region other than US/AU/CN, whose clicked label lacks FSK and 250,
        /// shows the mask.
        /// </summary>
        private void show_ch_mask_and_rx2_freq_vis_in_perftab()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                PN_PERF_TXPOW_DR.Visible = true;
                if (Module1.gPerfTestReportSel == 0)
                {
                    PN_PERF_ED_RX2_FREQ.Visible = false;
                    if (LB_CFG_CLASS.Text.Contains("Class B"))
                        PN_CH_MASK_CK.Visible = false;
                    else if (LB_CFG_CLASS.Text.Contains("Class C"))
                        PN_CH_MASK_CK.Visible = false;
                    else if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN"))
                        PN_CH_MASK_CK.Visible = false;
                    else
                    {
                        if (!gLB_CLICKED_DR.Text.Contains("FSK") && !gLB_CLICKED_DR.Text.Contains("250"))
                            PN_CH_MASK_CK.Visible = true;
                        else
                            PN_CH_MASK_CK.Visible = false;
                        change_target_mask_ck(Module1.gPERF_PER_ED_TARGET_MASK_VAL);
                    }
                }
                else if (Module1.gPerfTestReportSel == 1)
                {
                    PN_PERF_ED_RX2_FREQ.Visible = true;
                    PN_CH_MASK_CK.Visible = false;
                }
                else if (Module1.gPerfTestReportSel == 2)
                {
                    // In power mode the DR combo and a CW scenario decide visibility, in place of
                    // the clicked label. The power mask is reloaded whether or not the panel is
                    // shown.
                    if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN"))
                        PN_CH_MASK_CK.Visible = false;
                    else
                    {
                        if (!CB_PERF_TXPOW_DR.Text.Contains("FSK") && !CB_PERF_TXPOW_DR.Text.Contains("250") && !CB_PERF_TXPOW_SCENARIO.Text.Contains("CW"))
                            PN_CH_MASK_CK.Visible = true;
                        else
                            PN_CH_MASK_CK.Visible = false;
                    }
                    change_target_mask_ck(Module1.gPERF_POW_ED_TARGET_MASK_VAL);
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // Gateways hide the channel mask, the RX2 frequency panel and the TX-power DR
                // panel in every report.
                PN_CH_MASK_CK.Visible = false;
                PN_PERF_ED_RX2_FREQ.Visible = false;
                PN_PERF_TXPOW_DR.Visible = false;
            }

            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") && Module1.gPerfTestReportSel == 0)
                BT_TARGET_CH_MASK_FREQ.Visible = true;
            else
                BT_TARGET_CH_MASK_FREQ.Visible = false;
        }

        /// <summary>
        /// RX2 handlers leave gLB_CLICKED_DR unchanged; report 1 hides the channel mask without
        /// reading it. DR0 to DR7 map to test indexes 8 to 15 with report 1, guarded by
        /// gPerfRx2CheckChanging.
        /// </summary>
        private void CK_PERF_RX2_DR0_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((Module1.gPerfRx2CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx2_perf_dr_click(8, 1);
        }

        private void CK_PERF_RX2_DR1_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((Module1.gPerfRx2CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx2_perf_dr_click(9, 1);
        }

        private void CK_PERF_RX2_DR2_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((Module1.gPerfRx2CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx2_perf_dr_click(10, 1);
        }

        private void CK_PERF_RX2_DR3_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((Module1.gPerfRx2CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx2_perf_dr_click(11, 1);
        }

        private void CK_PERF_RX2_DR4_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((Module1.gPerfRx2CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx2_perf_dr_click(12, 1);
        }

        private void CK_PERF_RX2_DR5_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((Module1.gPerfRx2CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx2_perf_dr_click(13, 1);
        }

        private void CK_PERF_RX2_DR6_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((Module1.gPerfRx2CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx2_perf_dr_click(14, 1);
        }

        private void CK_PERF_RX2_DR7_CheckedChanged(object sender, EventArgs e)
        {
            check_perf_per_rx2_ck_status();
            if ((Module1.gPerfRx2CheckChanging == 0) && (Module1.gOpeningDutDataflag == 0))
                rx2_perf_dr_click(15, 1);
        }

        /// <summary>
        /// The index is read before Items.Clear, which resets SelectedIndex to -1. It is restored
        /// only if it fits the new list, otherwise 0 is used. For example, CW at index 2 becomes
        /// LORA when switching to the two-item manufacturing list. If neither sub-tab is selected,
        /// the list is left alone, but the resize still runs.
        /// </summary>
        private void set_nst_trx()
        {
            int idx;
            idx = CB_MFG_SIG_MODE.SelectedIndex;

            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
            {
                CB_MFG_SIG_MODE.Items.Clear();
                CB_MFG_SIG_MODE.Items.Add("LORA");
                CB_MFG_SIG_MODE.Items.Add("FSK");
                CB_MFG_SIG_MODE.SelectedIndex = (idx >= 0 && idx <= CB_MFG_SIG_MODE.Items.Count - 1 ? idx : 0);
                CB_MFG_SIG_MODE.Text = CB_MFG_SIG_MODE.Items[CB_MFG_SIG_MODE.SelectedIndex].ToString();
            }
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
            {
                CB_MFG_SIG_MODE.Items.Clear();
                CB_MFG_SIG_MODE.Items.Add("LORA");
                CB_MFG_SIG_MODE.Items.Add("FSK");
                CB_MFG_SIG_MODE.Items.Add("CW");
                CB_MFG_SIG_MODE.SelectedIndex = (idx >= 0 && idx <= CB_MFG_SIG_MODE.Items.Count - 1 ? idx : 0);
                CB_MFG_SIG_MODE.Text = CB_MFG_SIG_MODE.Items[CB_MFG_SIG_MODE.SelectedIndex].ToString();
            }

            resize_mfg_window();
        }

        private void CB_NST_TRX_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_nst_trx();
        }

        /// <summary>
        /// Converts the estimated total and current-item seconds to display text with
        /// Module1.change_sec2str.
        /// </summary>
        void UpdateEstTimeInfo()
        {
            LB_ESTI_TIME_TOTAL.Text = Module1.change_sec2str(Module1.gTotalEstTime);
            LB_ESTI_TIME_CURR_ITEM.Text = Module1.change_sec2str(Module1.gCurrItemEstTime);
        }

        /// <summary>
        /// Elapsed counters advance only during automatic testing and only while their enable flags
        /// are 1. Each label shows the value from before its increment, so the first tick shows 0
        /// and leaves the counter at 1. The PC-time sync runs on every tick, whether or not a test
        /// is running.
        /// </summary>
        private void timer_sec_Tick(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 1)
            {
                if (Module1.gTotalTimeEn == 1)
                {
                    LB_ELAPSED_TIME_TOTAL.Text = Module1.change_sec2str(Module1.gTotalElpsTime);
                    Module1.gTotalElpsTime += 1;
                }
                if (Module1.gCurrItemTimeEn == 1)
                {
                    LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(Module1.gCurrItemElpsTime);
                    Module1.gCurrItemElpsTime += 1;
                }
            }

            if (CK_SYNC_PCTIME_AUTO.Checked == true)
                get_cur_time_info();
        }

        /// <summary>
        /// Repaints the flow image only when the state has changed while no command is transmitting
        /// and no resize is pending. gPrvMfgState is not updated here, so a repaint can repeat on
        /// later calls until other code updates it.
        /// </summary>
        private void mfg_state_validate()
        {
            if ((Module1.gPrvMfgState != Module1.gCurrMfgState) && Module1.gTrasmitting_cmd == 0 && Module1.gSizeChanging == 0 && Module1.gWaitingResize == 0)
            {
                PN_MFG_FLOW_IMG_TRANSP.Invalidate();
            }
        }

    }
}
