/*
 * Handles the configuration window's buttons, combo boxes, numeric fields and key text boxes,
 * keeping the mirrored controls on other tabs and the per-region values in `perf`, `rwc` and `nst`
 * in step with what the user edits. The reset button first builds a preview of the default limits
 * from the backup arrays, chosen by DUT type, device class and the selected report. After the user
 * confirms, it calls the matching reset routines and then the range checks. Several handlers set a
 * shared flag in `rwc` before they update controls and clear it afterwards, so that change events
 * raised during the update return early. The hex key boxes share one pipeline: key filtering on
 * KeyPress, padding or trimming on Enter, and a length and caret readout on KeyUp or click. Two
 * helpers at the end build a 0/1 line with exactly half of its entries set, drawn from a 23-bit
 * shift-register sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using CefSharp.WinForms;
using CefSharp;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shows a confirmation dialog that previews the default limits for the current DUT type
        /// and report selection, and resets only when the answer is Yes. The preview values come
        /// from the `*_BACKUP` arrays, and `gOpeningDutDataflag` is cleared on every exit.
        /// </summary>
        private void BT_RESET_PERF_TEST_PARAMS_Click(object sender, EventArgs e)
        {
            String cMsg = "";
            String Msg1 = "";
            int n = 0;
            Double pwv_ofs = 0.0;
            int num_ofs = 0;

            DialogResult dr;

            // DUT type, class and region are all matched by substring on label text, so each
            // branch depends on the exact wording of those labels.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {

                // For US and AU, every displayed power is shifted by 8.0 and data-rate labels
                // start at DR8 instead of DR0.
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                {
                    pwv_ofs = 8.0;
                    num_ofs = 8;
                }
                else
                {
                    pwv_ofs = 0.0;
                    num_ofs = 0;
                }

                if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                {
                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                {
                    Msg1 += "\n\nPING       ---------------\n";
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    Msg1 += "\n\nRXC        ---------------\n";
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                {
                    Msg1 += "\n\nRX1 WINDOW ---------------\n";
                }

                Msg1 += "DR\tSTART\tSTOP\tCRITERIA\n";

                Double value = 0.0;

                for (n = 0; n < perf.NUM_ED_PER_TEST_ITEM; n++)
                {
                    // The stop power is start − steps × step size + 1, plus the region offset. For
                    // example, start −100, 20 steps of 1 and no offset give −100 − 20 + 1 = −119,
                    // while US gives −111 with a displayed start of −92.
                    value = perf.LORA_PERF_RX1_POW_START_BACKUP[n] - perf.LORA_PERF_RX1_NUM_POW_BACKUP[n] * perf.LORA_PERF_RX1_POW_STEP_BACKUP[n] + (1.0 + pwv_ofs);

                    // The data-rate index is formatted with "F1", so the row reads "DR8.0" rather
                    // than "DR8".
                    cMsg = "DR" + (n + num_ofs).ToString("F1") + "\t" 
                        + (perf.LORA_PERF_RX1_POW_START_BACKUP[n] + pwv_ofs).ToString("F1") + "\t" 
                        + value.ToString("F1") + "\t" 
                        + (perf.LORA_PERF_RX1_SENS_CRITERIA_BACKUP[n]+pwv_ofs).ToString("F1") + "\n";

                    // Rows DR0 to DR4 always appear. Rows 5 to 7 appear only when their label on
                    // the performance tab is visible, so the preview matches the data rates the
                    // region offers.
                    if (n < 5)
                    {
                        Msg1 += cMsg;
                    }
                    else
                    {
                        if (n == 5 && LB_PERF_RX1_DR5.Visible == true)
                        {
                            Msg1 += cMsg;
                        }
                        if (n == 6 && LB_PERF_RX1_DR6.Visible == true)
                        {
                            Msg1 += cMsg;
                        }
                        if (n == 7 && LB_PERF_RX1_DR7.Visible == true)
                        {
                            Msg1 += cMsg;
                        }
                    }
                }

                Msg1 += "\nSTEP\t#POW\t#PKT\tTARGET PER\n";

                // The step, power count, packet count and target PER lines take only entry 0 of
                // each backup array, so these values are shown as shared by all data rates.
                Msg1 += perf.LORA_PERF_RX1_POW_STEP_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_RX1_NUM_POW_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_RX1_NUM_PACKET_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_RX1_TARGET_PER_BACKUP[0].ToString() + "\n\n";

                // The channel-mask line is chosen by separate substring tests, so a region label
                // containing more than one of these codes adds more than one line.
                if (GetText(LB_CFG_REGION).Contains("EU"))
                {
                    Msg1 += "CH MASK = 0x7\n\n";
                }

                if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    Msg1 += "CH MASK = 0x7\n\n";
                }

                if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    Msg1 += "CH MASK = 0x3\n\n";
                }

                if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    Msg1 += "CH MASK = 0x7\n\n";
                }
                if (GetText(LB_CFG_REGION).Contains("RU"))
                {
                    Msg1 += "CH MASK = 0x3\n\n";
                }
            }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
            {
                Msg1 += "\n\nRX2 WINDOW ---------------\n";

                Msg1 += "DR\tSTART\tSTOP\tCRITERIA\n";

                Double value = 0.0;

                for (n = 0; n < perf.NUM_ED_PER_TEST_ITEM; n++)
                {
                    value = perf.LORA_PERF_RX2_POW_START_BACKUP[n] - perf.LORA_PERF_RX2_NUM_POW_BACKUP[n] * perf.LORA_PERF_RX2_POW_STEP_BACKUP[n] + (1.0 + pwv_ofs);

                    cMsg = "DR" + (n + num_ofs).ToString("F1") + "\t" 
                        + (perf.LORA_PERF_RX2_POW_START_BACKUP[n] + pwv_ofs).ToString("F1") + "\t" 
                        + value.ToString("F1") + "\t" 
                        + (perf.LORA_PERF_RX2_SENS_CRITERIA_BACKUP[n] + pwv_ofs).ToString("F1") + "\n";

                    if (n < 5)
                    {
                        Msg1 += cMsg;
                    }
                    else
                    {
                        if (n == 5 && LB_PERF_RX2_DR5.Visible == true)
                        {
                            Msg1 += cMsg;
                        }
                        if (n == 6 && LB_PERF_RX2_DR6.Visible == true)
                        {
                            Msg1 += cMsg;
                        }
                        if (n == 7 && LB_PERF_RX2_DR7.Visible == true)
                        {
                            Msg1 += cMsg;
                        }
                    }
                }

                Msg1 += "\nSTEP\t#OWT\t#PKT\tTARGET PER\n";

                Msg1 += perf.LORA_PERF_RX2_POW_STEP_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_RX2_NUM_POW_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_RX2_NUM_PACKET_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_RX2_TARGET_PER_BACKUP[0].ToString() + "\n\n";

                Msg1 += "RX2 FREQUENCY\n";

                if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    // The RX2 frequency is looked up by region index. For AS the offset from
                    // NUM_AS_FREQ_OFS is added first, and any `gSepChar` in the formatted text is
                    // replaced with a period.
                    Msg1 += (perf.LORA_PERF_RX2_FREQ_BACKUP[CB_LORA_REGION.SelectedIndex] + (Double)NUM_AS_FREQ_OFS.Value).ToString("F4").Replace(gSepChar, ".") + " MHz\n\n";
                }
                else
                {
                    Msg1 += perf.LORA_PERF_RX2_FREQ_BACKUP[CB_LORA_REGION.SelectedIndex].ToString("F4").Replace(gSepChar, ".") + " MHz\n\n"; 
                }
            }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
            {        
                    Msg1 += "\n\nPOWER CRITERIA --------------\n";
                    Msg1 += "IDX\t\tMIN\tMAX\n";

                    // The region-dependent power offset is loaded before the criteria rows are
                    // built.
                    get_power_offset_ato_region(CB_LORA_REGION.SelectedIndex);

                    for (n = 0; n < perf.NUM_POW_ED_TEST_ITEM; n++)
                    {
                        cMsg = "TXPower" + n.ToString("F1") + "  \t"
                            + (perf.LORA_PERF_POW_CH_CRI_MIN_BACKUP[n] + pwv_ofs).ToString("F1") + "\t"
                            + (perf.LORA_PERF_POW_CH_CRI_MAX_BACKUP[n] + pwv_ofs)
                            .ToString("F1") + "\n";

                        // The first six TX power rows always appear. Later rows appear only when
                        // their test-item check box, at position n + `IDX_STT_OF_POW`, is visible.
                        if (n < 6)
                        {
                            Msg1 += cMsg;
                        }
                        else
                        {
                            if (perf.PerfTestItemCK[n + perf.IDX_STT_OF_POW].Visible == true)
                            {
                                Msg1 += cMsg;
                            }
                        }
                    }
              }
        }
            
        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
        {
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                {
                    pwv_ofs = 8.0;
                    num_ofs = 8;
                }
                else
                {
                    pwv_ofs = 0.0;
                    num_ofs = 0;
                }
                Msg1 += "\n\n---------------------------\n";

                Msg1 += "DR\tSTART\tSTOP\tCRITERIA\n";

                Double value = 0.0;

                for (n = 0; n < perf.NUM_ED_PER_TEST_ITEM; n++)
                {
                    // Unlike the end-device rows, the gateway stop value adds 1 but not `pwv_ofs`,
                    // while start and criteria are still shifted.
                    value = perf.LORA_PERF_GW_POW_START_BACKUP[n] - perf.LORA_PERF_GW_NUM_POW_BACKUP[n] * perf.LORA_PERF_GW_POW_STEP_BACKUP[n] + 1;

                    cMsg = (perf.LORA_PERF_GW_POW_START_BACKUP[n] + pwv_ofs).ToString("F1") + "\t"
                        + value.ToString("F1") + "\t"
                        + (perf.LORA_PERF_GW_SENS_CRITERIA_BACKUP[n] + pwv_ofs).ToString("F1") + "\n";

                    // Gateway rows are labelled with the first three characters of the matching
                    // test-item label, and n wraps modulo `IDX_END_OF_RX1`. Only rows whose label
                    // is visible are listed.
                    if (perf.PerfTestItemLB[(n % perf.IDX_END_OF_RX1)].Visible == true)
                    {
                        Msg1 += perf.PerfTestItemLB[(n % perf.IDX_END_OF_RX1)].Text.Substring(0, 3) + "\t";
                        Msg1 += cMsg;
                    }
                   
                }

                Msg1 += "\nSTEP\t#POW\t#PKT\tTARGET PER\n";

                Msg1 += perf.LORA_PERF_GW_POW_STEP_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_GW_NUM_POW_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_GW_NUM_PACKET_BACKUP[0].ToString() + "\t";
                Msg1 += perf.LORA_PERF_GW_TARGET_PER_BACKUP[0].ToString() + "\n\n";
            }

        else if (GetText(LB_CFG_DUT_TYPE).Contains("NON"))
        {

        }
            
            dr = MessageBox.Show("Are you sure to reset all parameters as a default?" + Msg1, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == dr)
            {

                // The reset routine is chosen by the same DUT type, report and class tests that
                // chose the preview, so what is reset matches what was shown.
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                    {
                        if (GetText(LB_CFG_CLASS).Contains("Class B"))
                        {
                            reset_perf_edt_ping_params();
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                        {
                            reset_perf_edt_rxc_params();
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                        {
                            reset_perf_edt_rx1_params();
                        }
                    }
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
                    {
                        reset_perf_edt_rx2_params();
                    }
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                    {
                        reset_perf_edt_pow_params();
                    }

                    rwc.gOpeningDutDataflag = 0x0;

                    // Runs after the end-device parameters are restored so that the start and stop
                    // powers are derived from the reset values.
                    change_per_start_stop_pow();
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                    {
                        reset_perf_gwt_per_params();
                    }
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                    {
                        reset_perf_gwt_pow_params();
                    }

                    // For a gateway the channel group and mask also go back to their defaults,
                    // whichever report is selected. For an RX2 report nothing else is reset.
                    reset_chgrp_mask_default_in_cfgwin();

                    rwc.gOpeningDutDataflag = 0x0;
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                {
                   
                }

                // Both range checks run after any confirmed reset so the restored values are
                // validated against the current mode.
                check_invalid_sens_cri_range_all();
                check_pow_target_range_valid_ato_mode();
            }

            rwc.gOpeningDutDataflag = 0x0;
        }

        /// <summary>
        /// Asks for confirmation, naming MFG parameters for a DUT type containing "NON" and
        /// PROTOCOL parameters otherwise. Protocol defaults are loaded only for a Yes answer on a
        /// DUT type without "NON"; a NON type loads nothing here.
        /// </summary>
        private void BT_DEFAULT_PARAMS_Click(object sender, EventArgs e)
        {
            String cMsg = "";

            if(GetText(LB_CFG_DUT_TYPE).Contains("NON"))
            {
                cMsg= "MFG";
            }
            else
            {
                cMsg = "PROTOCOL";
            }

            DialogResult dr = MessageBox.Show("Are you sure to reset all " + cMsg + " parameters as a default?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == dr && !GetText(LB_CFG_DUT_TYPE).Contains("NON"))
            {
                load_prot_cfg_params_as_default();
            }
        }
        /// <summary>
        /// Saves the protocol parameters to the ini data only when a DUT name other than "NONE" is
        /// set, then always hides the configuration window.
        /// </summary>
        private void BT_SYNC_TO_RWC5020A_Click(object sender, EventArgs e)
        {
            if (!PrjData.DutName.Equals("NONE"))
            {
                save_ini_prot_params();
            }

            set_config_win_invisible();
        }

        private void BT_CANCEL_PARAM_Click(object sender, EventArgs e)
        {
            set_config_win_invisible();
        }

        private void CB_CN_CH_PLAN_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        private void CB_AS_CH_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void NUM_AS_FREQ_OFS_ValueChanged(object sender, EventArgs e)
        {
           
        }
        
        private void CB_CFG_CLASS_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_class_b_ping_slot_img_vis();
        }

        /// <summary>
        /// Rebuilds the window layout first, then the region channel list, then stores TX power and
        /// channel mask, and only then refreshes the status bar and certification check boxes. The
        /// later steps read what the earlier ones set.
        /// </summary>
        private void CB_OTAA_ABP_SelectedIndexChanged(object sender, EventArgs e)
        {
            setup_cfg_win_params_and_pos();

            update_ch_list_ato_region_in_cfg_win();
            save_txpow_ch_mask_value_to_mem_n_update_ch_list();

            set_config_display_status_bar();

            refresh_cert_ck_ato_opt();
        }

        private void CB_NST_TRX_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_nst_trx();
        }
        /// <summary>
        /// Keeps the NST initial-gain selection equal to this one, then refreshes the input power
        /// range text and the gain status.
        /// </summary>
        private void CB_RX_INIT_GAIN_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_NST_INIT_RX_G.SelectedIndex = CB_RX_INIT_GAIN.SelectedIndex;

            disp_init_g_text(LB_DORRIBEX5020x.Text, CB_RX_INIT_GAIN, LB_INPUT_POW_RANGE);

            set_cur_rx_gain_stat();
        }

        /// <summary>
        /// Mirrors the warning timeout to the NST control and stores it as an int in
        /// `nst.gMfg_rx_gain_warn_to`.
        /// </summary>
        private void NUM_RX_GAIN_WARN_TO_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();

            NUM_NST_RX_GAIN_WARN_TO.Value = NUM_RX_GAIN_WARN_TO.Value;
            nst.gMfg_rx_gain_warn_to = (int)NUM_NST_RX_GAIN_WARN_TO.Value;
        }

        /// <summary>
        /// Re-entry guard: the updates below can change controls that raise this event again, and
        /// any nested call returns while `operator_changing_flag` is 1.
        /// </summary>
        private void CB_OPERATOR_SelectedIndexChanged(object sender, EventArgs e)
        {
            myDebug_msg("CB_OPERATOR_SelectedIndexChanged() start" + CB_OPERATOR.Text);

            if (rwc.operator_changing_flag == 1) return;
            rwc.operator_changing_flag = 1;

            // Order matters: parameter visibility, then the China channel-mode group list,
            // frequencies, channel list, status bar and finally layout.
            set_op_params_vis_in_cfg_win();

            setup_china_ch_mode_group_list_ato_op_in_cfg_win();

            load_variable_freq_in_cfg_win();

            update_ch_list_ato_region_in_cfg_win();

            set_config_display_status_bar();

            setup_cfg_win_params_and_pos();

            rwc.operator_changing_flag = 0;

            myDebug_msg("CB_OPERATOR_SelectedIndexChanged() finish" + CB_OPERATOR.Text);
        }

        /// <summary>
        /// Picks the RF channel group from the stored per-plan values when the channel plan or CLAA
        /// mode changes. It returns without doing anything, including the save and CN470 list
        /// update, while `perf.gSetting_Ch_Group` is 1.
        /// </summary>
        private void claa_ica_mode_changed_event()
        {
            {
                if (perf.gSetting_Ch_Group == 1) return;
                {
                    if (LB_CN_AS_CH_PLAN.Text.Contains("LoRa"))
                    {
                        {
                            // Each 20 MHz or 26 MHz plan, A or B, has its own remembered group
                            // index in `perf`.
                            if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
                            {
                                set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp20A);
                            }
                            else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                            {
                                set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp20B);
                            }
                            else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
                            {
                                set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp26A);
                            }
                            else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                            {
                                set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp26B);
                            }
                        }
                    }
                    else if (LB_CFG_LORA_OP.Text.Contains("ICA"))
                    {
                        // For ICA, the CLAA mode index is stored as the "inter" group before
                        // selection. In INTER mode the group index therefore equals the mode
                        // index, and SAME mode uses `gIcaChGrpSame` instead.
                        perf.gIcaChGrpInter = CB_CLAA_MODE.SelectedIndex;

                        if (CB_CLAA_MODE.Text.Contains("INTER"))
                        {
                            set_combobx_sel(CB_RF_CHGRP, perf.gIcaChGrpInter);
                        }
                        else if(CB_CLAA_MODE.Text.Contains("SAME"))
                        {
                            set_combobx_sel(CB_RF_CHGRP, perf.gIcaChGrpSame);
                        }
                    }

                }



                if (perf.gSetting_Ch_Group == 0)
                    sel_perf_test_item_display_in_perftab(5);

                // The flag cleared here is `rwc.gSetting_Ch_Group`, not the `perf` flag tested
                // above.
                rwc.gSetting_Ch_Group = 0;
            }

            // The mode index is saved before the CN470 channel list is rebuilt from it.
            save_claa_mode_idx();

            update_ch_list_cn470();
        }
        private void CB_CLAA_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            claa_ica_mode_changed_event();
        }
        /// <summary>
        /// Skipped while the region index is locked. A second guard flag stops the check-box update
        /// from re-entering this handler when it changes the mask value.
        /// </summary>
        private void NUM_PERF_CH_MASK_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gForbid_region_idx == 1) return;

            if (rwc.gPerfMask_Changing_flag == 1) return;
            rwc.gPerfMask_Changing_flag = 1;

            update_ch_mask_ckbox();

            rwc.gPerfMask_Changing_flag = 0;
        }
        /// <summary>
        /// Resets the text colour to black, then remembers the chosen group per region: US and AU
        /// keep their own index, and CN saves the CLAA mode index. The channel list and performance
        /// graphs are then refreshed for every region.
        /// </summary>
        private void CB_RF_CHGRP_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_RF_CHGRP.ForeColor = Color.Black;
            if (LB_CFG_REGION.Text.Contains("US"))
            {
                perf.gUsChGrpA = CB_RF_CHGRP.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                perf.gAuChGrpA = CB_RF_CHGRP.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                save_claa_mode_idx();
            }

            update_ch_list_ato_region_in_cfg_win();

            invalidate_perf_graphs();
        }     
        
        /// <summary>
        /// Ignored while the region index is locked. Otherwise any mask change rebuilds the channel
        /// list.
        /// </summary>
        private void NUM_RF_CH_MASK_0_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gForbid_region_idx == 1) return;

            update_ch_list_ato_region_in_cfg_win();
        }
        private void CK_EUI_YES_CheckedChanged(object sender, EventArgs e)
        {
            system_set_key_enable_ato_eui();
        }

        /// <summary>
        /// Makes the text exactly MaxLength characters. Shorter text gets leading zeros, longer
        /// text loses characters from the front, and the result is upper-cased. For example, with
        /// MaxLength 8, "1a" becomes "0000001A"; with MaxLength 4, "ABCDEF" becomes "CDEF".
        /// </summary>
        private void add_zero_in_TB(TextBox TB_KEY_VALUE)
        {
            int diff;
            String TempStr= TB_KEY_VALUE.Text;

            diff = TB_KEY_VALUE.MaxLength - TB_KEY_VALUE.Text.Length;

            if (diff > 0)
            {
                for (int i = 0; i < diff; i++)
                {
                    TB_KEY_VALUE.Text = "0" + TB_KEY_VALUE.Text;
                    
                    }
            }
            else
            {
                // When diff is negative, −diff is the count of surplus leading characters. A diff
                // of 0 removes nothing.
                TB_KEY_VALUE.Text = TempStr.Remove(0, - diff);
                TB_KEY_VALUE.SelectionStart = 0;
            }

            TB_KEY_VALUE.Text = TB_KEY_VALUE.Text.ToUpper();
        }

        /// <summary>
        /// Marks the key handled, so it is discarded, unless it is a hex digit in either case,
        /// Backspace, or one of the two control characters listed.
        /// </summary>
        private void check_only_hex(KeyPressEventArgs e)
        {
            char c = e.KeyChar;

            if (!((c >= 'A' && c <= 'F') ||
                 (c >= 'a' && c <= 'f') ||
                 (c >= '0' && c <= '9') ||
                 (c == (char)Keys.Back) ||
                 (c == (char)3) ||
                 (c == (char)22)))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Writes "length(posN)" to the label paired with the given text box, where N is the number
        /// of characters to the right of the caret. For example, "ABCD" with the caret after the
        /// first character shows "4(pos3)".
        /// </summary>
        private void disp_pos_ato_TEXT(TextBox TB_KEY_VALUE)
        {
            // A box with no pairing below writes its readout to this new label, which is not on
            // the form, so nothing visible changes.
            Label LB_KEY_LEN = new Label();
       
            if (TB_KEY_VALUE == TB_KEY_VALUE_APP) LB_KEY_LEN = LB_KEY_SIZE_APP;
            if (TB_KEY_VALUE == TB_KEY_VALUE_DEV_EUI) LB_KEY_LEN = LB_KEY_SIZE_DEV_EUI;
            if (TB_KEY_VALUE == TB_KEY_VALUE_APP_EUI) LB_KEY_LEN = LB_KEY_SIZE_APP_EUI;
            if (TB_KEY_VALUE == TB_KEY_VALUE_NWK) LB_KEY_LEN = LB_KEY_SIZE_NWK;
            if (TB_KEY_VALUE == TB_KEY_VALUE_JOIN_EUI) LB_KEY_LEN = LB_KEY_SIZE_JOIN_EUI;
            if (TB_KEY_VALUE == TB_KEY_VALUE_DEV_ADDR) LB_KEY_LEN = LB_KEY_SIZE_DEV_ADDR;
            if (TB_KEY_VALUE == TB_KEY_VALUE_APPS) LB_KEY_LEN = LB_KEY_SIZE_APPS;
            if (TB_KEY_VALUE == TB_KEY_VALUE_NWKS) LB_KEY_LEN = LB_KEY_SIZE_NWKS;
            if (TB_KEY_VALUE == TB_KEY_VALUE_FNWKS) LB_KEY_LEN = LB_KEY_SIZE_FNWKS;
            if (TB_KEY_VALUE == TB_KEY_VALUE_SNWKS) LB_KEY_LEN = LB_KEY_SIZE_SNWKS;
            if (TB_KEY_VALUE == TB_KEY_VALUE_NWKSE) LB_KEY_LEN = LB_KEY_SIZE_NWKSE;
            if (TB_KEY_VALUE == TB_GW_PERIODIC_UL_PAYLOAD) LB_KEY_LEN = LB_GW_UL_PL_POS;
            if (TB_KEY_VALUE == TB_GEN_APP_KEY) LB_KEY_LEN = LB_KEY_SIZE_FT_AKEY;
            if (TB_KEY_VALUE == TB_FUOTA_MKEY) LB_KEY_LEN = LB_KEY_SIZE_FT_MKEY;
            if (TB_KEY_VALUE == TB_MFG_PAYLOAD) LB_KEY_LEN = LB_MFG_PL_POS;
            if (TB_KEY_VALUE == MAC_1_ECHO_REQ_TB_PAYLOAD) LB_KEY_LEN = MAC_1_LB_ECHO_REQ_POS;
            if (TB_KEY_VALUE == MAC_2_ECHO_REQ_TB_PAYLOAD) LB_KEY_LEN = MAC_2_LB_ECHO_REQ_POS;
            if (TB_KEY_VALUE == MAC_3_ECHO_REQ_TB_PAYLOAD) LB_KEY_LEN = MAC_3_LB_ECHO_REQ_POS;
            if (TB_KEY_VALUE == MAC_1_USER_TB_PAYLOAD) LB_KEY_LEN = MAC_1_LB_PL_POS;
            if (TB_KEY_VALUE == TB_USER_PAYLOAD) LB_KEY_LEN = LB_USER_PAYLOAD_POS;
            if (TB_KEY_VALUE == TB_GEN_APP_KEY2) LB_KEY_LEN = LB_KEY_SIZE_GEN_AKEY2;

            // Both branches produce the same text, so very short input is displayed in the same
            // format.
            if (TB_KEY_VALUE.Text.Length < 2)
            {
                LB_KEY_LEN.Text = TB_KEY_VALUE.Text.Length.ToString() + "(pos" + (TB_KEY_VALUE.Text.Length - TB_KEY_VALUE.SelectionStart).ToString() + ")";
            }
            else
            {
                LB_KEY_LEN.Text = TB_KEY_VALUE.Text.Length.ToString() + "(pos" + (TB_KEY_VALUE.Text.Length - TB_KEY_VALUE.SelectionStart).ToString() + ")";
            }
        }
        
        private void TB_KEY_VALUE_MouseClick(object sender, MouseEventArgs e)
        {
            disp_pos_ato_TEXT((TextBox)sender);
        }

        /// <summary>
        /// Ctrl+A selects all only when Control is the sole modifier held. Enter pads or trims the
        /// text to its maximum length.
        /// </summary>
        private void act_tb_key_val(object sender, KeyEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {
                if (e.KeyCode == Keys.A)
                {
                    ((TextBox)sender).SelectAll();
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                add_zero_in_TB((TextBox)sender);
            }
        }

        private void TB_KEY_VALUE_KeyDown(object sender, KeyEventArgs e)
        {
            act_tb_key_val(sender, e);
        }

        private void TB_KEY_VALUE_KeyPress(object sender, KeyPressEventArgs e)
        {
            check_only_hex(e);
        }

        private void TB_KEY_VALUE_KeyUp(object sender, KeyEventArgs e)
        {
            disp_pos_ato_TEXT((TextBox)sender);
        }

        /// <summary>
        /// Keeps the certification path loss equal to the RF path loss.
        /// </summary>
        private void NUM_RF_PATHLOSS_ValueChanged(object sender, EventArgs e)
        {
            NUM_CERTI_PATHLOSS.Value = NUM_RF_PATHLOSS.Value;
        }
        /// <summary>
        /// The same RX2 frequency is copied to the performance and FUOTA multicast fields before it
        /// is stored in memory.
        /// </summary>
        private void NUM_CFG_RX2_FREQ_ValueChanged(object sender, EventArgs e)
        {
            NUM_PERF_RX2_FREQ.Value = NUM_CFG_RX2_FREQ.Value;

            NUM_FUOTA_MC_FREQ.Value = NUM_CFG_RX2_FREQ.Value;

            save_rx2_freq_to_mem_in_perftab();
        }
        /// <summary>
        /// Stores the RX2 data rate for the current region, but only when the combo box has been
        /// filled. An empty list would give SelectedIndex −1.
        /// </summary>
        private void save_rx2_dr_to_mem_in_linktab()
        {
            if (CB_CFG_RX2_DR.Items.Count > 0)
            {
                perf.LORA_CFG_RX2_TESTED_DR[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;

            }
        }

        /// <summary>
        /// The chosen RX2 data rate is stored as the tested value, mirrored to the protocol combo
        /// box and stored as the testing value, all indexed by region.
        /// </summary>
        private void CB_CFG_RX2_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            save_rx2_dr_to_mem_in_linktab();

            CB_PROT_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.SelectedIndex;

            perf.LORA_PERF_RX2_TESTING_DR[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
        }

        /// <summary>
        /// Stores the beacon frequency in the field for the current region. The tests are
        /// independent, so a label matching several substrings writes each matching field. Nothing
        /// is stored while the region index is locked.
        /// </summary>
        private void save_region_Bcon_freq()
        {
            if (rwc.gForbid_region_idx == 1) return;

            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                perf.gBconFreq_EU8 = (Double)NUM_PROT_BEACON_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                perf.gBconFreq_EU4 = (Double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (GetText(LB_CFG_REGION).Contains("US"))
            {
                perf.gBconFreq_US = (Double)NUM_PROT_BEACON_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                perf.gBconFreq_AU = (Double)NUM_PROT_BEACON_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                perf.gBconFreq_CN = (Double)NUM_PROT_BEACON_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                perf.gBconFreq_KR = (Double)NUM_PROT_BEACON_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                perf.gBconFreq_AS = (Double)NUM_PROT_BEACON_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                perf.gBconFreq_IN = (Double)NUM_PROT_BEACON_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                perf.gBconFreq_RU = (Double)NUM_PROT_BEACON_FREQ.Value;
            }
        }

        private void save_region_Ping_freq()
        {
            // Two guards: the region lock, and a re-entry flag held while the Class B frequency
            // limits are applied, since that can change this control's value.
            if (rwc.gForbid_region_idx == 1) return;

            if (rwc.gChaing_ping_freq == 1) return;
            rwc.gChaing_ping_freq = 1;

            // The limits are applied before the value is read, so the stored ping frequency
            // reflects any clamping they cause.
            ext_min_max_class_b_freq();

            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                perf.gPingFreq_EU8 = (Double)NUM_CFG_PING_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                perf.gPingFreq_EU4 = (Double)NUM_CFG_PING_FREQ.Value;
            }

            if (GetText(LB_CFG_REGION).Contains("US"))
            {
                perf.gPingFreq_US = (Double)NUM_CFG_PING_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                perf.gPingFreq_AU= (Double)NUM_CFG_PING_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                perf.gPingFreq_CN = (Double)NUM_CFG_PING_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                perf.gPingFreq_KR = (Double)NUM_CFG_PING_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                perf.gPingFreq_AS = (Double)NUM_CFG_PING_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                perf.gPingFreq_IN = (Double)NUM_CFG_PING_FREQ.Value;
            }
            if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                perf.gPingFreq_RU = (Double)NUM_CFG_PING_FREQ.Value;
            }

            rwc.gChaing_ping_freq = 0;
        }
        private void NUM_PROT_BEACON_FREQ_ValueChanged(object sender, EventArgs e)
        {
            save_region_Bcon_freq();
        }
        private void NUM_CFG_PING_FREQ_ValueChanged(object sender, EventArgs e)
        {
            save_region_Ping_freq();
        }

        /// <summary>
        /// Same refresh order as the OTAA/ABP change: layout, channel list, then TX power and mask
        /// storage.
        /// </summary>
        private void CB_CLB_PERIOD_DOWN_SelectedIndexChanged(object sender, EventArgs e)
        {
            setup_cfg_win_params_and_pos();

            update_ch_list_ato_region_in_cfg_win();
            save_txpow_ch_mask_value_to_mem_n_update_ch_list();
        }

        private void CB_PROT_GWT_UL_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            save_ul_dr_selected_index(CB_PROT_GWT_UL_DR);
        }

        private void CB_GWT_UL_PERIODIC_SelectedIndexChanged(object sender, EventArgs e)
        {
            setup_cfg_win_params_and_pos();

            update_ch_list_ato_region_in_cfg_win();
            save_txpow_ch_mask_value_to_mem_n_update_ch_list();
        }


        /// <summary>
        /// Each payload byte is two hex characters, so MaxLength is twice the size. Reducing the
        /// size trims leading characters from the existing payload. Any exception from these steps
        /// is swallowed.
        /// </summary>
        private void NUM_GWT_UL_PL_SIZE_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                TB_GW_PERIODIC_UL_PAYLOAD.MaxLength = (int)(NUM_GWT_UL_PL_SIZE.Value * 2);
                add_zero_in_TB(TB_GW_PERIODIC_UL_PAYLOAD);
                disp_pos_ato_TEXT(TB_GW_PERIODIC_UL_PAYLOAD);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the top 7 bits of the device address with the low 7 bits of the network ID and
        /// keeps its low 25 bits. For example, ID 0x13 and address 12345678 give 0x26000000 |
        /// 0x00345678 = "26345678".
        /// </summary>
        private void NUM_PROT_NET_ID_ValueChanged(object sender, EventArgs e)
        {
            uint tmp_id;
            uint tmp_dev_address;

            if (rwc.gIntNetIDChnaging_Flag == 0)
            {
                rwc.gIntNetIDChnaging_Flag = 1;
                try
                {
                tmp_id = (uint)NUM_PROT_NET_ID.Value;
                // A base-16 parse returns a negative Int32 when the top bit is set, and the uint
                // cast restores the same 32 bits.
                tmp_dev_address = (uint)Convert.ToInt32("0x"+TB_KEY_VALUE_DEV_ADDR.Text, 16);

                TB_KEY_VALUE_DEV_ADDR.Text = (((0x7F & tmp_id) << 25) | (0x1FFFFFF & tmp_dev_address)).ToString("X8");
                }
                finally
                {
                rwc.gIntNetIDChnaging_Flag = 0;
                }
            }
        }

        private void PN_CLOSE_PERF_TEST_CFG_MouseClick(object sender, MouseEventArgs e)
        {
            set_config_win_invisible();
        }

        /// <summary>
        /// Tab changes are ignored while a project ini file is being opened.
        /// </summary>
        private void TAB_MAIN_MENU_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rwc.gOpeningPrjIniFlag == 1)
            {
                return;
            }

            main_menu_tab_sel();
        }

        /// <summary>
        /// Advances a 23-bit shift register by one step: the value moves right by one, and bit 0
        /// XOR bit 5 is fed into bit 22. For example, start 1 gives bit0 = 1 and bit5 = 0, so the
        /// result is 2^22 = 4194304.
        /// </summary>
        uint prbs23(uint start)
        {
            uint output = start;
            uint b_0 = output & 1;
            uint b_5 = (output & (uint)0x0000020) / 0x20;
            uint x = (uint)Math.Floor((decimal)output / 2) + (uint)((b_0 ^ b_5) * Math.Pow(2, 22));
            return x;
        }

        /// <summary>
        /// Clears the first M entries of `ml` and sets exactly floor(M/2) distinct positions below
        /// M to 1, choosing them from the shift-register sequence seeded by N and M. The same N and
        /// M always give the same line. The caller's array is filled and returned, so it must hold
        /// at least M entries.
        /// </summary>
        byte[] matrix_line(uint N, uint M, byte[] ml)
        {
            uint count = 0;
            uint s = 1 + 1001 * (N + M + 1);
            uint x = 0;
            uint j;

            for (int i = 0; i < M; i++)
            {
                ml[i] = 0;
            }

            // `x` is 1 only when M equals 2 raised to the floor of log2(M), i.e. M is a power of
            // two. It widens the modulus below to M + 1.
            if (M == (uint)Math.Pow(2, Math.Floor(Math.Log(M, 2))))
            {
                x = 1;
            }

            // For M of 0 or 1 the target count is 0, so the loop never runs and the line stays all
            // zeros.
            while (count < (uint)Math.Floor((decimal)M / 2))
            {
                // Starting above any valid index forces at least one draw, and draws repeat until
                // one falls below M.
                j = 0x10000;
                while (j >= M)
                {
                    s = prbs23(s);
                    j = s % (M + x);
                }

                // A repeated position is not counted, so the loop keeps drawing until floor(M/2)
                // different positions are set.
                if (ml[j] == 0)
                {
                    ml[j] = 1;
                    count += 1;
                }

            }

            return ml;
        }
       
    }
}
