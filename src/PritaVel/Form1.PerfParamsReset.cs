/*
 * Resets and mirrors the performance-test parameters kept in perf, chooses which test tab to show,
 * and loads spectrum limit masks from an INI file into a grid and a JSON text box. Most resets
 * follow one path. The *_BACKUP arrays are copied into the *_TESTING arrays, shifted by a region
 * power offset where one applies. The TESTING arrays are then copied into the TESTED arrays, and
 * finally the edit controls are refilled from TESTING memory. The active region is mostly found by
 * substring tests on the LB_CFG_REGION text, so that label must already name the region before any
 * reset runs; a few steps index per-region arrays with CB_LORA_REGION.SelectedIndex instead.
 */
using System;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PritaVel;

namespace PritaVel
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Ticks the first child and the first grandchild under the first top node in three
        /// certification trees, leaving the top nodes themselves as they are. Each tree must hold
        /// at least three levels under Nodes[0], or the indexing throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void set_cert_tree_first_node()
        {
            this.TREE_CERTI_ALL_TC.Nodes[0].Nodes[0].Checked = true;
            this.TREE_CERTI_ALL_TC.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            this.TREE_CERTI_CLS_B_TC.Nodes[0].Nodes[0].Checked = true;
            this.TREE_CERTI_CLS_B_TC.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            this.TREE_CERTI_EDUR_TC.Nodes[0].Nodes[0].Checked = true;
            this.TREE_CERTI_EDUR_TC.Nodes[0].Nodes[0].Nodes[0].Checked = true;
        }

        /// <summary>
        /// Puts all ten regions' stored uplink data-rate indexes back to their PARM_INIT defaults
        /// at once, whichever region is currently selected.
        /// </summary>
        private void reset_ul_dr_default_ato_resion_in_mem()
        {
            perf.gUplinkDrIdx_EU8 = perf.PARM_INIT_SYS_RF_EU868_UL_DR_VALUE;
            perf.gUplinkDrIdx_EU4 = perf.PARM_INIT_SYS_RF_EU433_UL_DR_VALUE;
            perf.gUplinkDrIdx_US = perf.PARM_INIT_SYS_RF_US915_UL_DR_VALUE;
            perf.gUplinkDrIdx_CN = perf.PARM_INIT_SYS_RF_CN470_UL_DR_VALUE;
            perf.gUplinkDrIdx_AU = perf.PARM_INIT_SYS_RF_AU915_UL_DR_VALUE;
            perf.gUplinkDrIdx_AS = perf.PARM_INIT_SYS_RF_AS923_UL_DR_VALUE;
            perf.gUplinkDrIdx_KR = perf.PARM_INIT_SYS_RF_KR920_UL_DR_VALUE;
            perf.gUplinkDrIdx_IN = perf.PARM_INIT_SYS_RF_IN865_UL_DR_VALUE;
            perf.gUplinkDrIdx_RU = perf.PARM_INIT_SYS_RF_RU864_UL_DR_VALUE;
            perf.gUplinkDrIdx_KZ = perf.PARM_INIT_SYS_RF_KZ865_UL_DR_VALUE;
        }

        /// <summary>
        /// Returns the stored uplink data-rate index for the region named in LB_CFG_REGION. The
        /// tests are substring matches taken in order, and the first hit wins, so "EU_8" and "EU_4"
        /// are told apart before any shorter token is tried. A label that matches none of the
        /// tokens yields 0.
        /// </summary>
        private int get_current_ul_dr_index()
        {
            int ul_dr_idx = 0;
            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_EU8;
            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_EU4;
            }
            else if (GetText(LB_CFG_REGION).Contains("US"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_US;
            }
            else if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_AU;
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_AS;
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_KR;
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_IN;
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_CN;
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_RU;
            }
            else if (GetText(LB_CFG_REGION).Contains("KZ"))
            {
                ul_dr_idx = perf.gUplinkDrIdx_KZ;
            }
            return ul_dr_idx;
        }

        /// <summary>
        /// Writes the combo box's SelectedIndex into the per-region slot, using the same ordered
        /// substring tests as get_current_ul_dr_index so a value saved here is the one read back
        /// there. When no token matches, nothing is stored; a combo box with no selection stores
        /// -1.
        /// </summary>
        private void save_ul_dr_selected_index(ComboBox myCB)
        {
            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                perf.gUplinkDrIdx_EU8 = myCB.SelectedIndex;

            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                perf.gUplinkDrIdx_EU4 = myCB.SelectedIndex;
            }
            else if (GetText(LB_CFG_REGION).Contains("US"))
            {
                perf.gUplinkDrIdx_US = myCB.SelectedIndex;
            }
            else if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                perf.gUplinkDrIdx_AU = myCB.SelectedIndex;
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                perf.gUplinkDrIdx_AS = myCB.SelectedIndex;
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                perf.gUplinkDrIdx_KR = myCB.SelectedIndex;
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                perf.gUplinkDrIdx_IN = myCB.SelectedIndex;
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                perf.gUplinkDrIdx_CN = myCB.SelectedIndex;
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                perf.gUplinkDrIdx_RU = myCB.SelectedIndex;
            }
            else if (GetText(LB_CFG_REGION).Contains("KZ"))
            {
                perf.gUplinkDrIdx_KZ = myCB.SelectedIndex;
            }
        }

        private void save_rx2_freq_to_mem_in_perftab()
        {
            // The bounds check keeps an unselected combo box (SelectedIndex -1) or an index at or
            // past NUM_LORA_REGION away from the per-region arrays; in that case nothing is saved
            // and the display is not refreshed.
            if (CB_LORA_REGION.SelectedIndex >= 0 && CB_LORA_REGION.SelectedIndex < perf.NUM_LORA_REGION)
            {
                // The spin-box frequency goes into both TESTED and TESTING, so the two copies
                // agree without a separate copy step.
                perf.LORA_PERF_RX2_TESTED_FREQ[CB_LORA_REGION.SelectedIndex] = (double)NUM_PERF_RX2_FREQ.Value;
                perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex] = (double)NUM_PERF_RX2_FREQ.Value;
                myDebug_msg("save_rx2_freq_to_mem_in_perftab()\trx2_freq=" + perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex].ToString());

                // The RX2 frequency/data-rate text is refreshed only after memory is updated, so
                // it shows the new value.
                disp_rx2_freq_dr_text();
            }
        }


        /// <summary>
        /// Copies every RX1 TESTING entry into the matching TESTED entry for all
        /// NUM_ED_PER_TEST_ITEM items; the RX1 reset calls it after filling TESTING, so TESTED
        /// receives the offset-adjusted values.
        /// </summary>
        private void copy_perf_edt_rx1_params_testing_2_tested()
        {

            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {
                perf.LORA_PERF_RX1_TESTED_POW_START[i] =    perf.LORA_PERF_RX1_TESTING_POW_START[i];
                perf.LORA_PERF_RX1_TESTED_SENS_CRITERIA[i] = perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[i];
                perf.LORA_PERF_RX1_TESTED_POW_STEP[i] =     perf.LORA_PERF_RX1_TESTING_POW_STEP[i];
                perf.LORA_PERF_RX1_TESTED_NUM_POW[i] =     perf.LORA_PERF_RX1_TESTING_NUM_POW[i];
                perf.LORA_PERF_RX1_TESTED_NUM_PACKET[i] = perf.LORA_PERF_RX1_TESTING_NUM_PACKET[i];
                perf.LORA_PERF_RX1_TESTED_TARGET_PER[i] = perf.LORA_PERF_RX1_TESTING_TARGET_PER[i];
            }
        }



        /// <summary>
        /// Sets both the PER and the power target channel masks to one region's OTAA default. The
        /// "EU" test matches both EU_8 and EU_4 labels, so either one gets
        /// EU8_CH_MASK_OTAA_DEFAULT, and any region not listed also falls back to that mask.
        /// </summary>
        private void reset_target_ch_mask()
        {
            if (GetText(LB_CFG_REGION).Contains("EU"))
            {
                perf.gPERF_PER_ED_TARGET_MASK_VAL = perf.EU8_CH_MASK_OTAA_DEFAULT;
                perf.gPERF_POW_ED_TARGET_MASK_VAL = perf.EU8_CH_MASK_OTAA_DEFAULT;
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                perf.gPERF_PER_ED_TARGET_MASK_VAL = perf.KR_CH_MASK_OTAA_DEFAULT;
                perf.gPERF_POW_ED_TARGET_MASK_VAL = perf.KR_CH_MASK_OTAA_DEFAULT;
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                perf.gPERF_PER_ED_TARGET_MASK_VAL = perf.AS_CH_MASK_OTAA_DEFAULT;
                perf.gPERF_POW_ED_TARGET_MASK_VAL = perf.AS_CH_MASK_OTAA_DEFAULT;
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                perf.gPERF_PER_ED_TARGET_MASK_VAL = perf.IN_CH_MASK_OTAA_DEFAULT;
                perf.gPERF_POW_ED_TARGET_MASK_VAL = perf.IN_CH_MASK_OTAA_DEFAULT;
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                perf.gPERF_PER_ED_TARGET_MASK_VAL = perf.RU_CH_MASK_OTAA_DEFAULT;
                perf.gPERF_POW_ED_TARGET_MASK_VAL = perf.RU_CH_MASK_OTAA_DEFAULT;
            }
            else
            {
                perf.gPERF_PER_ED_TARGET_MASK_VAL = perf.EU8_CH_MASK_OTAA_DEFAULT;
                perf.gPERF_POW_ED_TARGET_MASK_VAL = perf.EU8_CH_MASK_OTAA_DEFAULT;
            }
        }


        /// <summary>
        /// Rebuilds the RX1 test settings from their backups. For labels containing "US" or "AU",
        /// the start power and the sensitivity criterion are raised by 8; for example, a backup
        /// start of -120 becomes -112.
        /// </summary>
        private void reset_perf_edt_rx1_params()
        {
            double power_ofs = 0;
            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
            {
                power_ofs = 8;
            }
            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {

                // Only start power and sensitivity criterion take the offset; step, power count,
                // packet count and target PER are copied unchanged.
                perf.LORA_PERF_RX1_TESTING_POW_START[i] = perf.LORA_PERF_RX1_POW_START_BACKUP[i]   + power_ofs;
                perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[i] = perf.LORA_PERF_RX1_SENS_CRITERIA_BACKUP[i] + power_ofs;                
                perf.LORA_PERF_RX1_TESTING_POW_STEP[i]  = perf.LORA_PERF_RX1_POW_STEP_BACKUP[i];
                perf.LORA_PERF_RX1_TESTING_NUM_POW[i] =   perf.LORA_PERF_RX1_NUM_POW_BACKUP[i];
                perf.LORA_PERF_RX1_TESTING_NUM_PACKET[i] = perf.LORA_PERF_RX1_NUM_PACKET_BACKUP[i];
                perf.LORA_PERF_RX1_TESTING_TARGET_PER[i] = perf.LORA_PERF_RX1_TARGET_PER_BACKUP[i];
            }
            // Order matters here: TESTED is copied from TESTING after the loop, then the edit
            // controls are refilled from TESTING, and only then is the channel mask reset.
            copy_perf_edt_rx1_params_testing_2_tested();
            set_edt_per_rx1_value_from_testing_mem();
            reset_target_ch_mask();

        }

        /// <summary>
        /// Copies RX2 TESTING into TESTED item by item, the RX2 counterpart of the RX1 copy.
        /// </summary>
        private void copy_perf_edt_rx2_params_testing_2_tested()
        {

            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {
                perf.LORA_PERF_RX2_TESTED_POW_START[i] =    perf.LORA_PERF_RX2_TESTING_POW_START[i];
                perf.LORA_PERF_RX2_TESTED_SENS_CRITERIA[i] = perf.LORA_PERF_RX2_TESTING_SENS_CRITERIA[i];
                perf.LORA_PERF_RX2_TESTED_POW_STEP[i] =     perf.LORA_PERF_RX2_TESTING_POW_STEP[i];
                perf.LORA_PERF_RX2_TESTED_NUM_POW[i] =     perf.LORA_PERF_RX2_TESTING_NUM_POW[i];
                perf.LORA_PERF_RX2_TESTED_NUM_PACKET[i] = perf.LORA_PERF_RX2_TESTING_NUM_PACKET[i];
                perf.LORA_PERF_RX2_TESTED_TARGET_PER[i] = perf.LORA_PERF_RX2_TESTING_TARGET_PER[i];
            }
        }

        /// <summary>
        /// Rebuilds the RX2 test settings from backups with the same +8 shift for US and AU labels.
        /// It then restores the RX2 data rate and frequency for the region selected in
        /// CB_LORA_REGION.
        /// </summary>
        private void reset_perf_edt_rx2_params()
        {
            double power_ofs = 0;
            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
            {
                power_ofs = 8;
            }

            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {

                perf.LORA_PERF_RX2_TESTING_POW_START[i] = perf.LORA_PERF_RX2_POW_START_BACKUP[i]  + power_ofs;
                perf.LORA_PERF_RX2_TESTING_SENS_CRITERIA[i] = perf.LORA_PERF_RX2_SENS_CRITERIA_BACKUP[i] + power_ofs;
                perf.LORA_PERF_RX2_TESTING_POW_STEP[i] = perf.LORA_PERF_RX2_POW_STEP_BACKUP[i];
                perf.LORA_PERF_RX2_TESTING_NUM_POW[i] = perf.LORA_PERF_RX2_NUM_POW_BACKUP[i];
                perf.LORA_PERF_RX2_TESTING_NUM_PACKET[i] = perf.LORA_PERF_RX2_NUM_PACKET_BACKUP[i];
                perf.LORA_PERF_RX2_TESTING_TARGET_PER[i] = perf.LORA_PERF_RX2_TARGET_PER_BACKUP[i];
            }

            copy_perf_edt_rx2_params_testing_2_tested();
            set_edt_per_rx2_value_from_testing_mem();

            // These per-region writes index with CB_LORA_REGION.SelectedIndex without a check, so
            // a region must be selected first; an index of -1 throws IndexOutOfRangeException.
            perf.LORA_PERF_RX2_TESTED_DR[CB_LORA_REGION.SelectedIndex]      = perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex];
            perf.LORA_PERF_RX2_TESTING_DR[CB_LORA_REGION.SelectedIndex]     = perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex];            
            perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex] = perf.LORA_PERF_RX2_FREQ_BACKUP[CB_LORA_REGION.SelectedIndex];
            perf.LORA_PERF_RX2_TESTED_FREQ[CB_LORA_REGION.SelectedIndex] = perf.LORA_PERF_RX2_FREQ_BACKUP[CB_LORA_REGION.SelectedIndex];            
            // The spin box shows the backup frequency plus get_rx2_beacon_freq_ofs_as(), while the
            // TESTING and TESTED arrays above hold the backup value alone. Setting a NumericUpDown
            // value outside its Minimum..Maximum range throws ArgumentOutOfRangeException.
            NUM_PERF_RX2_FREQ.Value = (decimal) ( perf.LORA_PERF_RX2_FREQ_BACKUP[CB_LORA_REGION.SelectedIndex] + get_rx2_beacon_freq_ofs_as());            
            
            disp_rx2_freq_dr_text();
        }

        /// <summary>
        /// Copies ping TESTING into TESTED for each of the NUM_ED_PER_TEST_ITEM items.
        /// </summary>
        private void copy_perf_edt_ping_params_testing_2_tested()
        {
            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {
                perf.LORA_PERF_PING_TESTED_POW_START[i]     = perf.LORA_PERF_PING_TESTING_POW_START[i];
                perf.LORA_PERF_PING_TESTED_SENS_CRITERIA[i]  = perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[i];
                perf.LORA_PERF_PING_TESTED_POW_STEP[i]      = perf.LORA_PERF_PING_TESTING_POW_STEP[i];
                perf.LORA_PERF_PING_TESTED_NUM_POW[i]       = perf.LORA_PERF_PING_TESTING_NUM_POW[i];
                perf.LORA_PERF_PING_TESTED_NUM_PACKET[i]    = perf.LORA_PERF_PING_TESTING_NUM_PACKET[i];
                perf.LORA_PERF_PING_TESTED_TARGET_PER[i]    = perf.LORA_PERF_PING_TESTING_TARGET_PER[i];
            }
        }

        /// <summary>
        /// Copies RXC TESTING into TESTED for each of the NUM_ED_PER_TEST_ITEM items.
        /// </summary>
        private void copy_perf_edt_rxc_params_testing_2_tested()
        {            
            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {
                perf.LORA_PERF_RXC_TESTED_POW_START[i]      = perf.LORA_PERF_RXC_TESTING_POW_START[i];
                perf.LORA_PERF_RXC_TESTED_SENS_CRITERIA[i]   = perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[i];
                perf.LORA_PERF_RXC_TESTED_POW_STEP[i]       = perf.LORA_PERF_RXC_TESTING_POW_STEP[i];
                perf.LORA_PERF_RXC_TESTED_NUM_POW[i]       = perf.LORA_PERF_RXC_TESTING_NUM_POW[i];
                perf.LORA_PERF_RXC_TESTED_NUM_PACKET[i]    = perf.LORA_PERF_RXC_TESTING_NUM_PACKET[i];
                perf.LORA_PERF_RXC_TESTED_TARGET_PER[i]    = perf.LORA_PERF_RXC_TESTING_TARGET_PER[i];

            }

        }


        /// <summary>
        /// Rebuilds the ping settings. Start power and sensitivity come from each item's own backup
        /// plus the US/AU offset of 8. Step, power count, packet count and target PER are taken
        /// from backup index 0 for every item, so all items end up sharing those four values.
        /// </summary>
        private void reset_perf_edt_ping_params()
        {
            double power_ofs = 0;
            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
            {
                power_ofs = 8;
            }
            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {

                perf.LORA_PERF_PING_TESTING_POW_START[i] = perf.LORA_PERF_PING_POW_START_BACKUP[i] + power_ofs;
                perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[i] = perf.LORA_PERF_PING_SENS_CRITERIA_BACKUP[i] + power_ofs;
                perf.LORA_PERF_PING_TESTING_POW_STEP[i] =   perf.LORA_PERF_PING_POW_STEP_BACKUP[0];
                perf.LORA_PERF_PING_TESTING_NUM_POW[i] = perf.LORA_PERF_PING_NUM_POW_BACKUP[0];
                perf.LORA_PERF_PING_TESTING_NUM_PACKET[i] = perf.LORA_PERF_PING_NUM_PACKET_BACKUP[0];
                perf.LORA_PERF_PING_TESTING_TARGET_PER[i] = perf.LORA_PERF_PING_TARGET_PER_BACKUP[0];
            }

            copy_perf_edt_ping_params_testing_2_tested();
            set_edt_per_ping_value_from_testing_mem();

        }

        /// <summary>
        /// Works like the ping reset but for RXC: start power and criterion are per item with the
        /// US/AU offset, and the four shared values are copied from backup index 0 into every item.
        /// </summary>
        private void reset_perf_edt_rxc_params()
        {

            double power_ofs = 0;
            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
            {
                power_ofs = 8;
            }
            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {
                perf.LORA_PERF_RXC_TESTING_POW_START[i]     = perf.LORA_PERF_RXC_POW_START_BACKUP[i]    + power_ofs;
                perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[i]  = perf.LORA_PERF_RXC_SENS_CRITERIA_BACKUP[i] + power_ofs;
                perf.LORA_PERF_RXC_TESTING_POW_STEP[i] = perf.LORA_PERF_RXC_POW_STEP_BACKUP[0];
                perf.LORA_PERF_RXC_TESTING_NUM_POW[i] = perf.LORA_PERF_RXC_NUM_POW_BACKUP[0];
                perf.LORA_PERF_RXC_TESTING_NUM_PACKET[i] = perf.LORA_PERF_RXC_NUM_PACKET_BACKUP[0];
                perf.LORA_PERF_RXC_TESTING_TARGET_PER[i] = perf.LORA_PERF_RXC_TARGET_PER_BACKUP[0];
            }

            copy_perf_edt_rxc_params_testing_2_tested();
            set_edt_per_rxc_value_from_testing_mem();

        }



        /// <summary>
        /// Returns the CW frequency for a region index. The index is not range checked, so -1 or a
        /// value past the end of region_freq_cw throws.
        /// </summary>
        private double get_freq_when_cw_pow(int REGION)
        {
            return perf.region_freq_cw[REGION];
        }

        /// <summary>
        /// Copies the power-test max, min and CW target from TESTING into TESTED for
        /// NUM_POW_ED_TEST_ITEM items.
        /// </summary>
        private void copy_perf_edt_pow_params_testing_2_tested()
        {
            for (int i = 0; i < perf.NUM_POW_ED_TEST_ITEM; i++)
            {
                perf.LORA_PERF_TESTED_POW_CH_CRI_MAX[i]     = perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[i];
                perf.LORA_PERF_TESTED_POW_CH_CRI_MIN[i]     = perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[i];
                perf.LORA_PERF_TESTED_POW_TARGET_CW[i]      = perf.LORA_PERF_TESTING_POW_TARGET_CW[i];
            }
        }

        /// <summary>
        /// Copies the five clock-test values from TESTING into TESTED, one per clock-test item.
        /// </summary>
        private void copy_perf_edt_clk_params_testing_2_tested()
        {
            for (int i = 0; i < perf.NUM_CLK_ED_TEST_ITEM; i++)
            {
                perf.LORA_PERF_CLK_TESTED_POW_VAL[i]    = perf.LORA_PERF_CLK_TESTING_POW_VAL[i];
                perf.LORA_PERF_CLK_TESTED_CRI_VAL[i]    = perf.LORA_PERF_CLK_TESTING_CRI_VAL[i];
                perf.LORA_PERF_CLK_TESTED_TARGET_PER[i] = perf.LORA_PERF_CLK_TESTING_TARGET_PER[i];
                perf.LORA_PERF_CLK_TESTED_NUM_PKT[i]    = perf.LORA_PERF_CLK_TESTING_NUM_PKT[i];
                perf.LORA_PERF_CLK_TESTED_STEP_OFS[i]   = perf.LORA_PERF_CLK_TESTING_STEP_OFS[i];
            }
        }

        /// <summary>
        /// Rebuilds the end-device power criteria. The offset comes from
        /// get_power_offset_ato_region using the combo index, not the label text. Both limits are
        /// built from the max backup to form a window 2 wide; for example, a backup of 14 with
        /// offset 0 gives max 14 and min 12.
        /// </summary>
        private void reset_perf_edt_pow_params()
        {
            double power_ofs = get_power_offset_ato_region(CB_LORA_REGION.SelectedIndex);

            for (int i = 0; i < perf.NUM_POW_ED_TEST_ITEM; i++)
            {
                perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[i] = perf.LORA_PERF_POW_CH_CRI_MAX_BACKUP[i]  + power_ofs + 0;
                perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[i] = perf.LORA_PERF_POW_CH_CRI_MAX_BACKUP[i] + power_ofs - 2;
            }

            // Shows the region's CW frequency; NumericUpDown.Value takes a decimal, hence the cast
            // from double.
            NUM_PERF_CW_FREQ.Value = (decimal)get_freq_when_cw_pow(CB_LORA_REGION.SelectedIndex);

            copy_perf_edt_pow_params_testing_2_tested();
            set_edt_pow_value_from_testing_mem();

        }

        /// <summary>
        /// Copies the gateway power min and max criteria, which are single values rather than
        /// arrays, from TESTING to TESTED.
        /// </summary>
        private void copy_perf_gwt_pow_params_testing_2_tested()
        {
            perf.LORA_PERF_GW_TESTED_POW_CRI_MIN    = perf.LORA_PERF_GW_TESTING_POW_CRI_MIN;
            perf.LORA_PERF_GW_TESTED_POW_CRI_MAX    = perf.LORA_PERF_GW_TESTING_POW_CRI_MAX;
            perf.LORA_PERF_GW_TESTED_POW_CRI_MAX    = perf.LORA_PERF_GW_TESTING_POW_CRI_MAX;
        }

        /// <summary>
        /// Copies gateway PER TESTING into TESTED per item.
        /// </summary>
        private void copy_perf_gwt_per_params_testing_2_tested()
        {
            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {

                perf.LORA_PERF_GW_TESTED_POW_START[i]     = perf.LORA_PERF_GW_TESTING_POW_START[i];
                perf.LORA_PERF_GW_TESTED_SENS_CRITERIA[i] = perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[i];
                perf.LORA_PERF_GW_TESTED_POW_STEP[i]      = perf.LORA_PERF_GW_TESTING_POW_STEP[i];
                perf.LORA_PERF_GW_TESTED_NUM_POW[i]       = perf.LORA_PERF_GW_TESTING_NUM_POW[i];
                perf.LORA_PERF_GW_TESTED_NUM_PACKET[i]    = perf.LORA_PERF_GW_TESTING_NUM_PACKET[i];
                perf.LORA_PERF_GW_TESTED_TARGET_PER[i]    = perf.LORA_PERF_GW_TESTING_TARGET_PER[i];
            }
        }

        /// <summary>
        /// After performance item test_idx has run, copies the TESTING parameters of its group into
        /// TESTED, so the stored result is shown and reported with the criteria it was tested
        /// with: the gateway PER or power set, or for an end device the TX power set, or the ping
        /// (Class B), RXC (Class C), RX1 or RX2 set.
        /// </summary>
        private void update_perf_per_tested_params(int test_idx)
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
            {
                if (test_idx >= perf.IDX_STT_OF_POW) copy_perf_gwt_pow_params_testing_2_tested();
                else copy_perf_gwt_per_params_testing_2_tested();
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (test_idx >= perf.IDX_STT_OF_POW) copy_perf_edt_pow_params_testing_2_tested();
                else if (GetText(LB_CFG_CLASS).Contains("Class B")) copy_perf_edt_ping_params_testing_2_tested();
                else if (GetText(LB_CFG_CLASS).Contains("Class C")) copy_perf_edt_rxc_params_testing_2_tested();
                else if (test_idx < perf.IDX_END_OF_RX1) copy_perf_edt_rx1_params_testing_2_tested();
                else copy_perf_edt_rx2_params_testing_2_tested();
            }
        }

        /// <summary>
        /// Rebuilds the gateway PER settings from backups with the same US/AU +8 shift on start
        /// power and criterion. The offset is worked out inside the loop and comes out the same for
        /// every item.
        /// </summary>
        private void reset_perf_gwt_per_params()
        {
            for (int i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
            {
                double power_ofs = 0;
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                {
                    power_ofs = 8;
                }

                perf.LORA_PERF_GW_TESTING_POW_START[i] = perf.LORA_PERF_GW_POW_START_BACKUP[i] + power_ofs;
                perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[i] = perf.LORA_PERF_GW_SENS_CRITERIA_BACKUP[i] + power_ofs;

                perf.LORA_PERF_GW_TESTING_POW_STEP[i]       = perf.LORA_PERF_GW_POW_STEP_BACKUP[i];
                perf.LORA_PERF_GW_TESTING_NUM_POW[i]        = perf.LORA_PERF_GW_NUM_POW_BACKUP[i];
                perf.LORA_PERF_GW_TESTING_NUM_PACKET[i]     = perf.LORA_PERF_GW_NUM_PACKET_BACKUP[i];
                perf.LORA_PERF_GW_TESTING_TARGET_PER[i]     = perf.LORA_PERF_GW_TARGET_PER_BACKUP[i];
            }
            copy_perf_gwt_per_params_testing_2_tested();
            set_gwt_per_value_from_testing_mem();


        }


        /// <summary>
        /// Picks the main tab and the certification view from the DUT type, protocol version and
        /// region labels. It acts only when the certification tab, or for gateways the FUOTA
        /// utility sub-tab, is the one shown. Setups with no certification path here go to the
        /// performance tab; supported ones select the first tree node and rebuild the summary table
        /// in richTextBox1.
        /// </summary>
        private void select_main_tab_sub_tab()
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("END") && TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                {
                    // For 1.0.2 and 1.0.3, these regions are tested first and leave certification
                    // before the per-region trees below are tried. A region matching no branch
                    // leaves the current view unchanged.
                    if (GetText(LB_CFG_REGION).Contains("EU_4") || GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("CN") || GetText(LB_CFG_REGION).Contains("RU"))
                    {
                        TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                    }
                    else if (GetText(LB_CFG_REGION).Contains("EU_8"))
                    {
                        TREE_CERTI_EU_TC.SelectedNode = TREE_CERTI_EU_TC.Nodes[0];
                        create_cert_summary_table(CERTI_ENUM_EU, richTextBox1);
                    }
                    else if (GetText(LB_CFG_REGION).Contains("US"))
                    {
                        TREE_CERTI_US_TC.SelectedNode = TREE_CERTI_US_TC.Nodes[0];
                        create_cert_summary_table(CERTI_ENUM_US, richTextBox1);
                    }
                    else if (GetText(LB_CFG_REGION).Contains("KR"))
                    {
                        TREE_CERTI_KR_TC.SelectedNode = TREE_CERTI_KR_TC.Nodes[0];
                        create_cert_summary_table(CERTI_ENUM_KR, richTextBox1);
                    }
                    else if (GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        TREE_CERTI_AS_TC.SelectedNode = TREE_CERTI_AS_TC.Nodes[0];
                        create_cert_summary_table(CERTI_ENUM_AS, richTextBox1);
                    }
                    else if (GetText(LB_CFG_REGION).Contains("IN"))
                    {
                        TREE_CERTI_IN_TC.SelectedNode = TREE_CERTI_IN_TC.Nodes[0];
                        create_cert_summary_table(CERTI_ENUM_IN, richTextBox1);
                    }
                    else if (GetText(LB_CFG_REGION).Contains("SK"))
                    {
                        TREE_CERTI_SK_TC.SelectedNode = TREE_CERTI_SK_TC.Nodes[0];
                        create_cert_summary_table(CERTI_ENUM_SK, richTextBox1);
                    }
                }
                else if (GetText(LB_CFG_LORA_VER).Contains("1.0.4"))
                {
                    // In 1.0.4, all regions share one certification tree. The exceptions are CN,
                    // KZ, and KR with an operator label containing "SK", which go to the
                    // performance tab.
                    if     (GetText(LB_CFG_REGION).Contains("CN") || GetText(LB_CFG_REGION).Contains("KZ")
                        || (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("SK")) )
                    {
                        TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                    }                    
                    else
                    {
                        TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
                        TREE_CERTI_ALL_TC.SelectedNode = TREE_CERTI_ALL_TC.Nodes[0];
                        create_cert_summary_table(CERTI_ENUM_ALL, richTextBox1);                
                    }
                }
                else
                {
                    // Any other protocol version goes to the performance tab.
                    TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") && TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                // Gateways always leave the certification tab for the performance tab.
                TAB_MAIN_MENU.SelectedTab = TAB_PERF;
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") && TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
            {
                // Gateways are also moved off the FUOTA utility sub-tab to the performance tab.
                TAB_MAIN_MENU.SelectedTab = TAB_PERF;
            }

            // This runs after any tab change above, so the stored index matches the tab actually
            // shown before main_menu_tab_sel is called.
            set_main_tab_index();
            main_menu_tab_sel();
            myDebug_msg("select_main_tab_sub_tab() finished");
        }

        /// <summary>
        /// Records the shown main tab in rwc.selected_main_menu as 0 for certification, 1 for
        /// performance, 2 for link log and 3 for utility. Any other tab leaves the previous value.
        /// </summary>
        private void set_main_tab_index()
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                rwc.selected_main_menu = 0;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                rwc.selected_main_menu = 1;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                rwc.selected_main_menu = 2;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                rwc.selected_main_menu = 3;
            }
        }

        /// <summary>
        /// Loads the NRT limit masks. For each band key already in the current config, it reads
        /// twelve numbers from section NRT_LIM_{band}; a band key "B1", for instance, reads keys
        /// up1_x through lp3_y from section NRT_LIM_B1. If every band's six X coordinates end up 0,
        /// the defaults are restored. The grid and the indented JSON view are then rebuilt from the
        /// config.
        /// </summary>
        public void open_nrt_lim(ini my_ini, DataGridView dgv, RichTextBox rtbJson)
        {
            // Parse INI values and update the config
            bool foundData = false;
            // Without a config or threshold table there would be no band keys to walk, so defaults
            // are created first. Null is passed here; the JSON box is written at the end of the
            // method in every case.
            if (_maskManager.CurrentConfig == null || _maskManager.CurrentConfig.ThresholdSettings == null)
            {
                _maskManager.ResetToDefault(null);
            }
            // ToList makes the loop walk a fixed copy of the keys.
            foreach (var band in _maskManager.CurrentConfig.ThresholdSettings.Keys.ToList())
            {
                var sectionName = $"NRT_LIM_{band}";
                var threshold = _maskManager.CurrentConfig.ThresholdSettings[band];

                // Each read uses the current coordinate as its fallback, so a missing or
                // unparsable key leaves that point unchanged.
                threshold.UpperLimit.UP1.X = ParseIniDouble(my_ini, sectionName, "up1_x", threshold.UpperLimit.UP1.X);
                threshold.UpperLimit.UP1.Y = ParseIniDouble(my_ini, sectionName, "up1_y", threshold.UpperLimit.UP1.Y);
                threshold.UpperLimit.UP2.X = ParseIniDouble(my_ini, sectionName, "up2_x", threshold.UpperLimit.UP2.X);
                threshold.UpperLimit.UP2.Y = ParseIniDouble(my_ini, sectionName, "up2_y", threshold.UpperLimit.UP2.Y);
                threshold.UpperLimit.UP3.X = ParseIniDouble(my_ini, sectionName, "up3_x", threshold.UpperLimit.UP3.X);
                threshold.UpperLimit.UP3.Y = ParseIniDouble(my_ini, sectionName, "up3_y", threshold.UpperLimit.UP3.Y);

                threshold.LowerLimit.LP1.X = ParseIniDouble(my_ini, sectionName, "lp1_x", threshold.LowerLimit.LP1.X);
                threshold.LowerLimit.LP1.Y = ParseIniDouble(my_ini, sectionName, "lp1_y", threshold.LowerLimit.LP1.Y);
                threshold.LowerLimit.LP2.X = ParseIniDouble(my_ini, sectionName, "lp2_x", threshold.LowerLimit.LP2.X);
                threshold.LowerLimit.LP2.Y = ParseIniDouble(my_ini, sectionName, "lp2_y", threshold.LowerLimit.LP2.Y);
                threshold.LowerLimit.LP3.X = ParseIniDouble(my_ini, sectionName, "lp3_x", threshold.LowerLimit.LP3.X);
                threshold.LowerLimit.LP3.Y = ParseIniDouble(my_ini, sectionName, "lp3_y", threshold.LowerLimit.LP3.Y);                

                // Only the X coordinates decide emptiness: a band whose six X values are all 0
                // counts as empty even if its Y values are set. One non-empty band is enough to
                // keep the INI data.
                if (threshold.UpperLimit.UP1.X == 0 && threshold.LowerLimit.LP1.X == 0 &&
                    threshold.UpperLimit.UP2.X == 0 && threshold.LowerLimit.LP2.X == 0 &&
                    threshold.UpperLimit.UP3.X == 0 && threshold.LowerLimit.LP3.X == 0)
                {
                    foundData |= false;
                }
                else
                {
                    foundData |= true;
                }
            }

            // When all bands are empty, the values just read are replaced with defaults, and the
            // JSON box is passed so the reset can update it.
            if (!foundData)
            {
                _maskManager.ResetToDefault(rtbJson);
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("INI data is all zero. Resetting to default values.");
                }
            }

            // gNrtDgrid_initializing_flag is 1 only while BindConfigToGrid runs and is back to 0
            // once it returns.
            gNrtDgrid_initializing_flag = 1;
            _maskManager.BindConfigToGrid(dgv);
            gNrtDgrid_initializing_flag = 0;
            // The JSON view is written after the grid is bound, so both show the same config, and
            // ColorizeKeys runs only once the new text is in place.
            rtbJson.Text = JsonConvert.SerializeObject(_maskManager.CurrentConfig, Formatting.Indented);
            _maskManager.ColorizeKeys(rtbJson);
        }
        // Helper method for parsing doubles
        private double ParseIniDouble(ini my_ini, string section, string key, double defaultValue)
        {
            // The fallback is passed as text through ToString, and TryParse reads it with the same
            // current culture, so an unchanged fallback parses back to the same number.
            var value = my_ini.IniReadValue(section, key, defaultValue.ToString());
            // Unparsable text such as "abc" yields defaultValue instead of throwing or returning
            // TryParse's 0.
            return double.TryParse(value, out double result) ? result : defaultValue;
        }

    }
}
