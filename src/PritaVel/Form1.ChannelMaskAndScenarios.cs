/*
 * Configures the test bench for the region and device type on screen. It fills the scenario combo
 * boxes by protocol version and keeps the channel-mask control, the sixteen per-channel target
 * checkboxes and the region's stored masks in step with each other. It rebuilds the gateway uplink
 * and downlink channel grids from a mask, and loads certification results and tested times from an
 * ini file. The form's state is held in the appCtrl and perfCtrl instances: appCtrl flags stop
 * rebuilds while data is loading or a mask is being saved, and perfCtrl holds the per-region
 * masks, channel tables and target masks that these methods read and overwrite.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Windows.Forms;
using PritaVel;
using CefSharp;
using CefSharp.WinForms;

namespace PritaVel
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private void read_gwt_nrt_all_data()
        {
            // The flag is raised before the five reads and is not cleared in this method.
            rwc.gRead_gw_auto_data_flag = 1;
            // The five gateway results are read one after another in a fixed order: transmit
            // power, RSSI, sensitivity, frequency tolerance, then CW interference.
            read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_TXPOW_TEST_IDX);
            read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_RSSI_TEST_IDX);
            read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_SENS_TEST_IDX);
            read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX);
            read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_CW_INF_TEST_IDX);
        }

        private void listup_perf_per_scenario(ComboBox myCB, string Version)
        {
            // Versions are matched with Contains, so "1.0.2" and "1.0.3" are tested first; a
            // version matching neither branch leaves the existing items untouched before index 0
            // is selected.
            if (Version.Contains("1.0.2") || Version.Contains("1.0.3"))
            {
                myCB.Items.Clear();
                myCB.Items.Add("CERTI_ECHO");
                myCB.Items.Add("CERTI_DL_CNT");
                myCB.Items.Add("NORMAL_UL");
            }
            else if (Version.Contains("1.0.4") || Version.Contains("1.1"))
            {
                myCB.Items.Clear();
                myCB.Items.Add("NORMAL_UL");

            }
            // Always selects the first entry, so the per scenario starts on CERTI_ECHO for
            // 1.0.2/1.0.3 and on NORMAL_UL for 1.0.4/1.1.
            myCB.SelectedIndex = 0;
        }

        private void listup_perf_pow_scenario(ComboBox myCB, string Version)
        {
            if (Version.Contains("1.0.2") || Version.Contains("1.0.3"))
            {
                myCB.Items.Clear();
                myCB.Items.Add("NORMAL_UL");
                myCB.Items.Add("CERTI_DL_CNT");
                myCB.Items.Add("CERTI_CW");
            }
            else if (Version.Contains("1.0.4") || Version.Contains("1.1"))
            {
                myCB.Items.Clear();
                myCB.Items.Add("NORMAL_UL");
                myCB.Items.Add("CERTI_CW");

            }
            // For both version groups the first entry is NORMAL_UL, so the power scenario always
            // starts there.
            myCB.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns the region's minimum channel mask, the bits that are ORed into an end device's
        /// mask when it is saved. Matching is done with Contains in the order shown, so the first
        /// region code found in the text wins.
        /// </summary>
        int get_min_ch_mask(string Region)
        {
            if (Region.Contains("EU_8"))
            {
                return perf.gEU8_MIN_CH_MASK;
            }
            else if (Region.Contains("EU_4"))
            {
                return perf.gEU4_MIN_CH_MASK;
            }
            else if (Region.Contains("KR"))
            {
                return perf.gKR_MIN_CH_MASK;
            }
            else if (Region.Contains("AS"))
            {
                return perf.gAS_MIN_CH_MASK;
            }
            else if (Region.Contains("IN"))
            {
                return perf.gIN_MIN_CH_MASK;
            }
            else if (Region.Contains("RU"))
            {
                return perf.gRU_MIN_CH_MASK;
            }
            else if (Region.Contains("US"))
            {
                return perf.gUS_MIN_CH_MASK;
            }
            else if (Region.Contains("AU"))
            {
                return perf.gAU_MIN_CH_MASK;
            }
            else if (Region.Contains("CN"))
            {
                return perf.gCN_MIN_CH_MASK;
            }
            // Fallback for an unmatched region: 7 sets bits 0 to 2.
            return 7;
        }

        /// <summary>
        /// Same lookup as get_min_ch_mask, using the same region order, but returns the region's
        /// maximum mask.
        /// </summary>
        int get_max_ch_mask(string Region)
        {
            if (Region.Contains("EU_8"))
            {
                return perf.gEU8_MAX_CH_MASK;
            }
            else if (Region.Contains("EU_4"))
            {
                return perf.gEU4_MAX_CH_MASK;
            }
            else if (Region.Contains("KR"))
            {
                return perf.gKR_MAX_CH_MASK;
            }
            else if (Region.Contains("AS"))
            {
                return perf.gAS_MAX_CH_MASK;
            }
            else if (Region.Contains("IN"))
            {
                return perf.gIN_MAX_CH_MASK;
            }
            else if (Region.Contains("RU"))
            {
                return perf.gRU_MAX_CH_MASK;
            }
            else if (Region.Contains("US"))
            {
                return perf.gUS_MAX_CH_MASK;
            }
            else if (Region.Contains("AU"))
            {
                return perf.gAU_MAX_CH_MASK;
            }
            else if (Region.Contains("CN"))
            {
                return perf.gCN_MAX_CH_MASK;
            }
            // Fallback for an unmatched region: 15 sets bits 0 to 3.
            return 15;
        }

        private void disp_rx2_freq_dr_text()
        {
            // The label shows the RX2 frequency exactly as it is held in the numeric control.
            LB_RF_CH_INFO_RX2_FREQ.Text = NUM_PERF_RX2_FREQ.Value.ToString();
            if (CB_CFG_RX2_DR.Items.Count > 0)
            {
                if (CB_LORA_REGION.SelectedIndex >= 0)
                {
                    // The RX2 data rate index comes from a perfCtrl table indexed by the region
                    // combo position, so that table must have an entry for every region in
                    // CB_LORA_REGION.
                    CB_CFG_RX2_DR.SelectedIndex = perf.LORA_PERF_RX2_TESTED_DR[CB_LORA_REGION.SelectedIndex];
                }
                // If the selection is still negative after the lookup, it falls back to the first
                // data rate so that the Items access below has a valid index.
                if (CB_CFG_RX2_DR.SelectedIndex < 0)
                {
                    CB_CFG_RX2_DR.SelectedIndex = 0;
                }
                CB_CFG_RX2_DR.Text = CB_CFG_RX2_DR.Items[CB_CFG_RX2_DR.SelectedIndex].ToString();
            }
            // The label is set from the combo text even when the combo has no items, in which case
            // it copies whatever text is already there.
            LB_RF_CH_INFO_RX2_DR.Text = CB_CFG_RX2_DR.Text;
        }

        void update_ch_list_ato_region_in_cfg_win()
        {
            // While DUT data is being opened, the lists are not rebuilt, so values loaded part-way
            // are not replaced by region defaults.
            if (rwc.gOpeningDutDataflag == 1)
            {
                return;
            }
            // set_ch_mask_ato_8_64_ch(0) is called both before and after the region's list update,
            // so the mask is applied again after the lists are rebuilt.
            save_variable_freq();
            set_ch_mask_ato_8_64_ch(0);
            // The region order here differs from get_min_ch_mask: IN is tested before AS, and AU
            // before US.
            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                update_ch_list_eu868();
            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                update_ch_list_eu433();
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                update_ch_list_kr920();
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                update_ch_list_in865();
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                update_ch_list_as923();
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                update_ch_list_ru864();
            }
            else if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                update_ch_list_au915();
            }
            else if (GetText(LB_CFG_REGION).Contains("US"))
            {
                update_ch_list_us915();
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                update_ch_list_cn470();
            }
            set_ch_mask_ato_8_64_ch(0);
            // After the lists are rebuilt, the RX2 labels are refreshed from the current controls.
            disp_rx2_freq_dr_text();
        }

        /// <summary>
        /// Each target checkbox is enabled only when its bit is set in the channel mask. For
        /// example, a mask of 0x0007 enables P_0 to P_2 and disables P_3 to P_F.
        /// </summary>
        void target_mask_enabled_with_chmask()
        {
            CK_UL_CH_MASK_P_0.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x1) == 1);
            CK_UL_CH_MASK_P_1.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x2) == 2);
            CK_UL_CH_MASK_P_2.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x4) == 4);
            CK_UL_CH_MASK_P_3.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x8) == 8);
            CK_UL_CH_MASK_P_4.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x10) == 0x10);
            CK_UL_CH_MASK_P_5.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x20) == 0x20);
            CK_UL_CH_MASK_P_6.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x40) == 0x40);
            CK_UL_CH_MASK_P_7.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x80) == 0x80);
            CK_UL_CH_MASK_P_8.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x100) == 0x100);
            CK_UL_CH_MASK_P_9.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x200) == 0x200);
            CK_UL_CH_MASK_P_A.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x400) == 0x400);
            CK_UL_CH_MASK_P_B.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x800) == 0x800);
            CK_UL_CH_MASK_P_C.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x1000) == 0x1000);
            CK_UL_CH_MASK_P_D.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x2000) == 0x2000);
            CK_UL_CH_MASK_P_E.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x4000) == 0x4000);
            CK_UL_CH_MASK_P_F.Enabled = (((int)NUM_PERF_CH_MASK.Value & 0x8000) == 0x8000);
        }

        /// <summary>
        /// Uses &amp;=, so a box stays checked only if it was already checked and its bit is in the
        /// mask; this method can clear boxes but never checks one. For example, with mask 0x0005 a
        /// checked P_1 is cleared, while a checked P_2 stays checked.
        /// </summary>
        void target_mask_ck_with_chmask()
        {
            CK_UL_CH_MASK_P_0.Checked &= (((int)NUM_PERF_CH_MASK.Value & 0x1) == 1);
            CK_UL_CH_MASK_P_1.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 1 & 0x1) == 1);
            CK_UL_CH_MASK_P_2.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 2 & 0x1) == 1);
            CK_UL_CH_MASK_P_3.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 3 & 0x1) == 1);
            CK_UL_CH_MASK_P_4.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 4 & 0x1) == 1);
            CK_UL_CH_MASK_P_5.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 5 & 0x1) == 1);
            CK_UL_CH_MASK_P_6.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 6 & 0x1) == 1);
            CK_UL_CH_MASK_P_7.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 7 & 0x1) == 1);
            CK_UL_CH_MASK_P_8.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 8 & 0x1) == 1);
            CK_UL_CH_MASK_P_9.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 9 & 0x1) == 1);
            CK_UL_CH_MASK_P_A.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 10 & 0x1) == 1);
            CK_UL_CH_MASK_P_B.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 11 & 0x1) == 1);
            CK_UL_CH_MASK_P_C.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 12 & 0x1) == 1);
            CK_UL_CH_MASK_P_D.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 13 & 0x1) == 1);
            CK_UL_CH_MASK_P_E.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 14 & 0x1) == 1);
            CK_UL_CH_MASK_P_F.Checked &= (((int)NUM_PERF_CH_MASK.Value >> 15 & 0x1) == 1);
        }

        void filtout_target_mask_n_ckbox_with_ch_mask()
        {
            // Clears target bits that fall outside the channel mask: a per target of 0x000F with a
            // mask of 0x0007 becomes 0x0007.
            perf.gPERF_PER_ED_TARGET_MASK_VAL &= (int)NUM_PERF_CH_MASK.Value;
            perf.gPERF_POW_ED_TARGET_MASK_VAL &= (int)NUM_PERF_CH_MASK.Value;
            target_mask_enabled_with_chmask();
            target_mask_ck_with_chmask();
        }

        void save_txpow_ch_mask_value_to_mem_n_update_ch_list()
        {
            // A call made while the flag is 1 returns without doing anything; the flag is set for
            // the whole save and cleared at the end.
            if (rwc.gSaving_ch_mask_val == 1)
            {
                return;
            }
            rwc.gSaving_ch_mask_val = 1;
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // For end devices the region minimum is ORed in, so those channels stay on. For
                // example, a value of 0x10 with a minimum of 7 becomes 0x17. The lookup reads
                // LB_CFG_REGION.Text directly, while the other checks go through GetText.
                NUM_PERF_CH_MASK.Value = (int)NUM_PERF_CH_MASK.Value | get_min_ch_mask(LB_CFG_REGION.Text);
                // End devices always store into the ABP slot, whatever the OTAA/ABP combo shows.
                // Only EU_8, EU_4, KR, AS, IN and RU have a stored mask; for other regions the
                // value is still filtered and applied below.
                if (GetText(LB_CFG_REGION).Contains("EU_8"))
                {
                    perf.gEU8_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (GetText(LB_CFG_REGION).Contains("EU_4"))
                {
                    perf.gEU4_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    perf.gKR_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    perf.gAS_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    perf.gIN_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
                else if (GetText(LB_CFG_REGION).Contains("RU"))
                {
                    perf.gRU_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // For gateways the minimum mask is not ORed in, and the value goes into the OTAA
                // or ABP slot according to the activation combo.
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                {
                    if (GetText(LB_CFG_REGION).Contains("EU_8"))
                    {
                        perf.gEU8_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("EU_4"))
                    {
                        perf.gEU4_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("KR"))
                    {
                        perf.gKR_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        perf.gAS_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("IN"))
                    {
                        perf.gIN_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("RU"))
                    {
                        perf.gRU_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
                    }
                }
                else if (CB_OTAA_ABP.Text.Contains("ABP"))
                {
                    // Only gateway ABP also replaces the gateway per target mask, using the whole
                    // channel mask.
                    perf.gPERF_PER_GW_TARGET_MASK_VAL = (int)NUM_PERF_CH_MASK.Value;
                    if (GetText(LB_CFG_REGION).Contains("EU_8"))
                    {
                        perf.gEU8_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("EU_4"))
                    {
                        perf.gEU4_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("KR"))
                    {
                        perf.gKR_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        perf.gAS_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("IN"))
                    {
                        perf.gIN_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("RU"))
                    {
                        perf.gRU_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
                    }
                }
            }
            // Filtering and the list rebuild run after the mask is stored, so the targets and
            // grids follow the new value.
            filtout_target_mask_n_ckbox_with_ch_mask();
            update_ch_list_ato_region_in_cfg_win();
            rwc.gSaving_ch_mask_val = 0;
        }

        /// <summary>
        /// Fills certCtrl.TestResult and ItemTestedTime from dut_ini and returns the same certCtrl
        /// that was passed in. Items are indexed from 1, so index 0 is never written.
        /// </summary>
        certCtrl get_cert_test_result_from_ini_2(ini dut_ini, certCtrl certCtrl, string TestedStr)
        {
            int num = 0;
            int num2 = 0;
            string text;
            myDebug_msg("get_cert_test_result_from_ini_2() reading cert data:" + certCtrl.RegionStr);
            // When the item is not tested, every result is set to TESTED_NO, no times are read,
            // and the total time becomes 0.
            if (TestedStr.Contains("NO"))
            {
                myDebug_msg("get_cert_test_result_from_ini_2() tested NO " + certCtrl.RegionStr);
                for (num = 1; num < certCtrl.num_cert_items; num++)
                {
                    certCtrl.TestResult[num] = TESTED_NO;
                }
            }
            else
            {
                myDebug_msg("get_cert_test_result_from_ini_2() tested YES " + certCtrl.RegionStr);
                for (num = 1; num < certCtrl.num_cert_items; num++)
                {
                    // FUOTA items are keyed by their short name with no default given; all other
                    // items are keyed by their full name, with "NO" as the default.
                    if (certCtrl.IdNum == CERTI_ENUM_FUOTA)
                    {
                        text = dut_ini.IniReadValue("TESTED_ITEM_INFO_" + certCtrl.RegionStr, certCtrl.test_item_short_str[num]);
                    }
                    else
                    {
                        text = dut_ini.IniReadValue("TESTED_ITEM_INFO_" + certCtrl.RegionStr, certCtrl.item_name_full_str[num], "NO");
                    }
                    myDebug_msg("get_cert_test_result_from_ini_2()[" + num.ToString() + "]" + certCtrl.test_item_short_str[num].Replace(" ", "") + ":" + text);
                    // PASS is checked before FAIL, so a value containing both counts as a pass;
                    // any other text, including the "NO" default, counts as not tested.
                    certCtrl.TestResult[num] = (text.Contains("PASS") ? TESTED_PASS : (text.Contains("FAIL") ? TESTED_FAIL : TESTED_NO));
                    myDebug_msg("get_cert_test_result_from_ini_2()[" + num.ToString() + "]" + certCtrl.TestResult[num]);
                    // Times are read and summed only for items that passed or failed. For example,
                    // items with times 30 and 45 and one untested item give a total of 75.
                    if (certCtrl.TestResult[num] != TESTED_NO)
                    {
                        if (certCtrl.IdNum == CERTI_ENUM_FUOTA)
                        {
                            // Time keys follow the same naming rule as the result keys, with
                            // "_TIME" added, in the TESTED_TIME_INFO_ section, and default to 0.
                            certCtrl.ItemTestedTime[num] = dut_ini.IniReadValue("TESTED_TIME_INFO_" + certCtrl.RegionStr, certCtrl.test_item_short_str[num] + "_TIME", 0);
                        }
                        else
                        {
                            certCtrl.ItemTestedTime[num] = dut_ini.IniReadValue("TESTED_TIME_INFO_" + certCtrl.RegionStr, certCtrl.item_name_full_str[num] + "_TIME", 0);
                        }
                        myDebug_msg("get_cer_test_reuslt_from_ini_2() " + certCtrl.test_item_short_str[num]);
                        myDebug_msg("get_cer_test_reuslt_from_ini_2() elapsed_t[" + num.ToString() + "]=" + certCtrl.ItemTestedTime[num].ToString());
                        num2 += certCtrl.ItemTestedTime[num];
                    }
                }
            }
            certCtrl.TotalElsTime = num2;
            // PrjData.CertElapsedTime is shared project state, so whichever call runs last sets
            // it.
            PrjData.CertElapsedTime = time_to_string(certCtrl.TotalElsTime);
            certCtrl.ElapsedTimeStr = time_to_string(num2);
            myDebug_msg("get_cert_test_result_from_ini_2() tested_time=" + certCtrl.ElapsedTimeStr + " certname=" + certCtrl.IdNum.ToString());
            // The cert checkboxes are refreshed once the results are stored.
            refresh_cert_ck_ato_opt();
            return certCtrl;
        }

        /// <summary>
        /// Rebuilds both gateway grids for the region on the label and writes the perfCtrl UL/DL
        /// ABP tables and the DL target list. The loops run over indexes 0 up to the highest set
        /// bit in the low eight mask bits, and a row is added only for an index whose bit is set.
        /// Regions without a branch, such as US, AU and CN, are left with empty grids.
        /// </summary>
        private void init_gwt_abp_ul_dl_ch_list_in_cfg_win(int mask)
        {
            int num = 8;
            num = get_iter_from_mask(mask);
            // Rows are cleared first, so a rebuild never appends to the previous list.
            if (DGRID_GW_UL_CH_LIST.RowCount > 0)
            {
                DGRID_GW_UL_CH_LIST.Rows.Clear();
            }
            if (DGRID_GW_DL_CH_LIST.RowCount > 0)
            {
                DGRID_GW_DL_CH_LIST.Rows.Clear();
            }
            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                for (int i = 0; i < num; i++)
                {
                    // EU_8 uses two bands: indexes 0 to 2 give 868.1, 868.3 and 868.5; index 3
                    // onward restarts at 867.1, so 3 gives 867.1 and 4 gives 867.3. Unlike the
                    // other regions, table entries are written only for masked channels.
                    if (i < 3)
                    {
                        if (((mask >> i) & 0x1) == 1)
                        {
                            perf.gCommon_gwt_ul_abp_ch_list[i] = 868.1 + 0.2 * i;
                            // "F4" formats with four decimals, so 868.1 is shown as 868.1000.
                            DGRID_GW_UL_CH_LIST.Rows.Add("UL_CH_" + i.ToString("D2"), (868.1 + 0.2 * i).ToString("F4").Replace(gSepChar, "."));
                        }
                    }
                    else if (((mask >> i) & 0x1) == 1)
                    {
                        perf.gCommon_gwt_ul_abp_ch_list[i] = 867.1 + 0.2 * (i - 3);
                        DGRID_GW_UL_CH_LIST.Rows.Add("UL_CH_" + i.ToString("D2"), (867.1 + 0.2 * (i - 3)).ToString("F4").Replace(gSepChar, "."));
                    }
                }
                for (int j = 0; j < num; j++)
                {
                    if (j < 3)
                    {
                        if (((mask >> j) & 0x1) == 1)
                        {
                            perf.gCommon_gwt_dl_abp_ch_list[j] = 868.1 + 0.2 * j;
                            DGRID_GW_DL_CH_LIST.Rows.Add("DL_CH_" + j.ToString("D2"), (868.1 + 0.2 * j).ToString("F4").Replace(gSepChar, "."));
                            // The DL target list is written only for masked channels, so unmasked
                            // entries keep whatever they held before.
                            perf.gPER_TESTING_TARGET_DL_FREQ_LIST[j] = 868.1 + 0.2 * j;
                        }
                    }
                    else if (((mask >> j) & 0x1) == 1)
                    {
                        perf.gCommon_gwt_dl_abp_ch_list[j] = 867.1 + 0.2 * (j - 3);
                        DGRID_GW_DL_CH_LIST.Rows.Add("DL_CH_" + j.ToString("D2"), (867.1 + 0.2 * (j - 3)).ToString("F4").Replace(gSepChar, "."));
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[j] = 867.1 + 0.2 * (j - 3);
                    }
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                for (int k = 0; k < num; k++)
                {
                    // Every table entry in range is written, even for unmasked channels; index 1
                    // is 433.375.
                    perf.gCommon_gwt_ul_abp_ch_list[k] = 433.175 + 0.2 * k;
                    if (((mask >> k) & 0x1) == 1)
                    {
                        DGRID_GW_UL_CH_LIST.Rows.Add("UL_CH_" + k.ToString("D2"), (433.175 + 0.2 * k).ToString("F4").Replace(gSepChar, "."));
                    }
                }
                for (int l = 0; l < num; l++)
                {
                    perf.gCommon_gwt_dl_abp_ch_list[l] = 433.175 + 0.2 * l;
                    if (((mask >> l) & 0x1) == 1)
                    {
                        DGRID_GW_DL_CH_LIST.Rows.Add("DL_CH_" + l.ToString("D2"), (433.175 + 0.2 * l).ToString("F4").Replace(gSepChar, "."));
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[l] = 433.175 + 0.2 * l;
                    }
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                for (int m = 0; m < num; m++)
                {
                    // KR channels are 200 kHz apart from 922.1, so index 2 is 922.5.
                    perf.gCommon_gwt_ul_abp_ch_list[m] = 922.1 + 0.2 * m;
                    if (((mask >> m) & 0x1) == 1)
                    {
                        DGRID_GW_UL_CH_LIST.Rows.Add("UL_CH_" + m.ToString("D2"), (922.1 + 0.2 * m).ToString("F4").Replace(gSepChar, "."));
                    }
                }
                for (int n = 0; n < num; n++)
                {
                    perf.gCommon_gwt_dl_abp_ch_list[n] = 922.1 + 0.2 * n;
                    if (((mask >> n) & 0x1) == 1)
                    {
                        DGRID_GW_DL_CH_LIST.Rows.Add("DL_CH_" + n.ToString("D2"), (922.1 + 0.2 * n).ToString("F4").Replace(gSepChar, "."));
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[n] = 922.1 + 0.2 * n;
                    }
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                for (int num2 = 0; num2 < num; num2++)
                {
                    // IN starts at 865.0625, so index 1 is 865.2625.
                    perf.gCommon_gwt_ul_abp_ch_list[num2] = 865.0625 + 0.2 * num2;
                    if (((mask >> num2) & 0x1) == 1)
                    {
                        DGRID_GW_UL_CH_LIST.Rows.Add("UL_CH_" + num2.ToString("D2"), (865.0625 + 0.2 * num2).ToString("F4").Replace(gSepChar, "."));
                    }
                }
                for (int num3 = 0; num3 < num; num3++)
                {
                    perf.gCommon_gwt_dl_abp_ch_list[num3] = 865.0625 + 0.2 * num3;
                    if (((mask >> num3) & 0x1) == 1)
                    {
                        DGRID_GW_DL_CH_LIST.Rows.Add("DL_CH_" + num3.ToString("D2"), (865.0625 + 0.2 * num3).ToString("F4").Replace(gSepChar, "."));
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[num3] = 865.0625 + 0.2 * num3;
                    }
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                for (int num4 = 0; num4 < num; num4++)
                {
                    // AS frequencies come from the typed lines of the rich text boxes, one line
                    // per index, rather than from a formula.
                    string text = num4 < RTB_UL_CH_LISTUP.Lines.Length ? RTB_UL_CH_LISTUP.Lines[num4] : "";
                    try
                    {
                        // The line's "." is turned into the culture's separator before the parse, as
                        // the grid shows it with "."; a line that still fails to parse leaves the
                        // previous table entry in place, and its raw text is still shown in the grid.
                        perf.gCommon_gwt_ul_abp_ch_list[num4] = double.Parse(text.Replace(".", gSepChar));
                    }
                    catch
                    {
                    }
                    if (((mask >> num4) & 0x1) == 1)
                    {
                        DGRID_GW_UL_CH_LIST.Rows.Add("UL_CH_" + num4.ToString("D2"), text.Replace(gSepChar, "."));
                    }
                }
                for (int num5 = 0; num5 < num; num5++)
                {
                    string text2 = num5 < RTB_DL_CH_LISTUP.Lines.Length ? RTB_DL_CH_LISTUP.Lines[num5] : "";
                    try
                    {
                        perf.gCommon_gwt_dl_abp_ch_list[num5] = double.Parse(text2.Replace(".", gSepChar));
                    }
                    catch
                    {
                    }
                    if (((mask >> num5) & 0x1) == 1)
                    {
                        DGRID_GW_DL_CH_LIST.Rows.Add("DL_CH_" + num5.ToString("D2"), text2.Replace(gSepChar, "."));
                        // For AS the DL target takes the parsed table value, not the displayed
                        // text.
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[num5] = perf.gCommon_gwt_dl_abp_ch_list[num5];
                    }
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                for (int num6 = 0; num6 < num; num6++)
                {
                    // RU channels are 200 kHz apart from 868.9, so index 1 is 869.1.
                    perf.gCommon_gwt_ul_abp_ch_list[num6] = 868.9 + 0.2 * num6;
                    if (((mask >> num6) & 0x1) == 1)
                    {
                        DGRID_GW_UL_CH_LIST.Rows.Add("UL_CH_" + num6.ToString("D2"), (868.9 + 0.2 * num6).ToString("F4").Replace(gSepChar, "."));
                    }
                }
                for (int num7 = 0; num7 < num; num7++)
                {
                    perf.gCommon_gwt_dl_abp_ch_list[num7] = 868.9 + 0.2 * num7;
                    if (((mask >> num7) & 0x1) == 1)
                    {
                        DGRID_GW_DL_CH_LIST.Rows.Add("DL_CH_" + num7.ToString("D2"), (868.9 + 0.2 * num7).ToString("F4").Replace(gSepChar, "."));
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[num7] = 868.9 + 0.2 * num7;
                    }
                }
            }
        }

        /// <summary>
        /// Gives one past the highest set bit in the low eight bits of mask and ignores higher
        /// bits. For example, 0x07 gives 3, 0x05 gives 3 and 0xFF gives 8.
        /// </summary>
        private int get_iter_from_mask(int mask)
        {
            int result = 0;
            for (int i = 0; i < 8; i++)
            {
                result = (((mask >> i) & 0x1) == 1) ? (i + 1) : result;
            }
            return result;
        }
    }
}
