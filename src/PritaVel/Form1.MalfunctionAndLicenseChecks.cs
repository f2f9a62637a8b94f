/*
 * Holds the main form's handlers for protocol defaults, performance-test limits, creating a device
 * under test, malfunction options and pre-test checks. Defaults flow from the perf object into the
 * configuration controls. The perf-tab save methods copy control values back into perf's testing
 * arrays. Malfunction checkboxes drive both a two-line indicator and, for the no-answer options,
 * remote ON/OFF commands sent through rmt. The licence and project checks return 0 to continue, or
 * a non-zero code so the caller can stop before a test begins.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace PritaVel
{
    public partial class Form1 : Form
    {
        // #=================================== APPLY DEFAULT DUT PARAMS ==========================
        private void load_prot_cfg_params_as_default() {
            /*======================= Main MENU - PROTOCOL ================ */
            set_combobx_sel(CB_PROT_MAC_RSP_FLD, perf.gProtMacRspFld);
            set_combobx_sel(CB_PROT_MAC_CR, perf.gProtMacCR);
            /** EUI option */
            CK_EUI_YES.Checked = perf.gProtEuiYes;

            set_combobx_sel(CB_CLAA_MODE, perf.gProtClaaMode);
            set_combobx_sel(CB_RF_CHGRP, perf.gProtChGroup);
            set_combobx_sel(CB_OTAA_ABP, perf.gProtOtaaAbp);

            set_combobx_sel(CB_PROT_NW_TYPE, perf.gProtNwType);

            set_combobx_sel(CB_OPERATOR, perf.gProtOp);
            set_combobx_sel(CB_PROT_ADR_ONOFF, perf.gProtAdrOnOff);
            set_combobx_sel(CB_CLB_PERIOD_DOWN, perf.gProtClassbPeriodicDl);
            set_combobx_sel(CB_RX_INIT_GAIN, perf.gProtRfRxinitGIdx);
            set_combobx_sel(CB_PROT_MAC_RSP_SLOT, perf.gProtMacRspSlot);

            /** NST Warn Time KEEP BACK write status */
            set_decimal_val(NUM_NST_RX_GAIN_WARN_TO, (decimal)nst.gMfg_rx_g_warn_to_back);
            /*======================= Main MENU - PROTOCOL ================ */
            set_combobx_sel(CB_GWT_UL_PERIODIC, perf.gProtGwUlPeriod);
            set_decimal_val(NUM_GWT_UL_INTEVAL, perf.gProtGwUlInterval);

            /** Depend on LoRaWAN region */
            set_combobx_sel(CB_UL_DWELL_T, perf.gCfgUlDwell);
            set_combobx_sel(CB_DL_DWELL_T, perf.gCfgDlDwell);

            set_combobx_sel(CB_CN_CH_PLAN, perf.gProtCnChPlan);
            set_combobx_sel(CB_AS_CH_MODE, perf.gProtAsChMode);

            set_decimal_val(NUM_GWT_UL_FPORT, perf.gProtGwUlFport);
            set_decimal_val(NUM_GWT_UL_PL_SIZE, perf.gProtGwUlPlSize);

            set_decimal_val(NUM_PROT_RX1_DR_OFS, perf.gProtRx1DrOfs);

            set_decimal_val(NUM_GW_SEC, perf.gProtGwSec);

            /**  next, Net ID */
            set_decimal_val(NUM_PROT_NET_ID, perf.gProtNetId);
            /**  next, RxDly */
            set_decimal_val(NUM_PROT_RX_DLY, perf.gProtRxDly);
            /**  next, offset time of beacon */
            set_decimal_val(NUM_PROT_BEACON_TOFFSET, perf.gProtBeaconTo);
            set_decimal_val(NUM_PROT_BEACON_PING_PERI, perf.gProtBeaconPingPeri);
            /**  next, link margin */
            set_decimal_val(NUM_LINK_MARGIN, perf.gProtLinkMargin);
            /**  next, beacon latitude */
            set_decimal_val(NUM_PROT_BEACON_LAT, perf.gProtBeaconLat);
            /**  next, gateway number */
            set_decimal_val(NUM_GATEWAY_CNT, perf.gProtGwCnt);
            /**  next, beacon longitude */
            set_decimal_val(NUM_PROT_BEACON_LON, perf.gProtBeaconLon);
            /**  next, MAC answer */
            set_decimal_val(NUM_PROT_MAC_RSP_BAT, perf.gProtMacRspBat);
            /**  next, ping offset time */
            set_decimal_val(NUM_PROT_PING_TOFFSET, perf.gProtPingTo);
            /**  next, RF Tx power */
            set_decimal_val(NUM_RF_TX_POW, perf.gProtRfTxPow);
            // Channel mask words 0 to 4 are loaded one word per control, in index order.
            set_decimal_val(NUM_RF_CH_MASK_0, perf.gProtRfChMask0);
            set_decimal_val(NUM_RF_CH_MASK_1, perf.gProtRfChMask1);
            set_decimal_val(NUM_RF_CH_MASK_2, perf.gProtRfChMask2);
            set_decimal_val(NUM_RF_CH_MASK_3, perf.gProtRfChMask3);
            set_decimal_val(NUM_RF_CH_MASK_4, perf.gProtRfChMask4);
            /**  next, pathloss */
            set_decimal_val(NUM_RF_PATHLOSS, perf.gProtRfPathloss);
            set_decimal_val(NUM_RF_FREQ_OFFSET, perf.gProtRfFreqOff);
            set_decimal_val(NUM_RF_TIME_OFFSET, perf.gProtRfTimeOff);
            set_decimal_val(NUM_RF_SYSCLK_OFFSET, perf.gProtRfSysclkOff);
            /**  Next, Epoch Time */
            set_decimal_val(NUM_GW_DAY, perf.gProtGwDay);
            set_decimal_val(NUM_GW_YEAR, perf.gProtGwYear);
            set_decimal_val(NUM_GW_HOUR, perf.gProtGwHour);
            set_decimal_val(NUM_GW_MONTH, perf.gProtGwMonth);
            set_decimal_val(NUM_GW_MIN, perf.gProtGwMin);
            // Both counter text boxes are filled with the fixed all-F hex text rather than a value
            // from perf.
            TB_AFCNT_VAL.Text = "FFFFFFFF";
            TB_FCNT_VAL.Text = "FFFFFFFF";

            /** All keys as all 00 or all FF */
            reset_all_key_values();
            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();
            /*---------Perf channel mask reset -------------------*/
            reset_ch_mask_value_default_in_perftab();
            reset_target_ch_mask();
            reset_ul_dr_default_ato_resion_in_mem();
            // The downlink slot combo is set after the channel-mask and data-rate resets rather
            // than with the other combos above.
            set_combobx_sel(CB_PROT_DL_SLOT, perf.gProtDlSlot);

            set_default_rx2_freq_dr_ato_region_in_cfg_win();
            load_default_vary_freq();
            update_ch_list_ato_region_in_cfg_win();
        }

        /*=============================================================================================
         * Perf Test - Parameter setting
         *============================================================================================*/
        private void save_edt_clk_value_to_testing_mem()
        {
            // Loops over the span between the clock start and end indices, but writes the arrays
            // from slot 0. Each slot x takes its power and criterion from control x.
            for (int x = 0; x < (perf.IDX_END_OF_CLK - perf.IDX_STT_OF_CLK); x++)
            {
                // If any read or write for an index throws, the empty catch skips the rest of that
                // slot and the loop moves on. Earlier assignments in that slot stay written and
                // later slots still run.
                try
                {
                    perf.LORA_PERF_CLK_TESTING_POW_VAL[x] = (double)perf.PerfClkPowVal[x].Value;
                    perf.LORA_PERF_CLK_TESTING_CRI_VAL[x] = (double)perf.PerfClkCriVal[x].Value;
                    // Start offset, packet count and step offset come from single shared controls,
                    // so every slot receives the same value.
                    perf.LORA_PERF_CLK_TESTING_START_OFS[x] = (double)NUM_PERF_CLK_OFS_START.Value;
                    perf.LORA_PERF_CLK_TESTING_NUM_PKT[x] = (int)NUM_PERF_SENS_POW_REPEAT_NUMBER.Value;
                    perf.LORA_PERF_CLK_TESTING_STEP_OFS[x] = (double)NUM_PERF_CLK_OFS_STEP.Value;
                }
                catch { }
            }
            // The clock scenario is taken from the same combo box that the RX1 save uses for its
            // PER scenario.
            perf.CB_PERF_ED_CLK_SCENARIO = CB_PERF_PER_SCENARIO.SelectedIndex;
        }

        /// <summary>
        /// Stores each channel's maximum and minimum Tx power limits, by index, from the paired
        /// control arrays. This loop has no try/catch, so an index missing from a control array
        /// throws.
        /// </summary>
        private void save_edt_txpow_value_to_testing_mem()
        {
            for (int x = 0; x < (perf.IDX_END_OF_POW - perf.IDX_STT_OF_POW); x++)
            {
                perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[x] = (double)perf.PerfPowMaxVal[x].Value;
                perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[x] = (double)perf.PerfPowMinVal[x].Value;
            }
        }

        /// <summary>
        /// Gateway PER sweep. The first loop stores start power and sensitivity criterion per slot
        /// from that slot's controls.
        /// </summary>
        private void save_gwt_per_value_to_testing_mem()
        {
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_GW_TESTING_POW_START[x] = (double)perf.PerfPerStartVal[x].Value;
                perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[x] = (double)perf.PerfPerCriVal[x].Value;
            }
            // The second loop gives every slot the same step, step count, target PER and packet
            // count, read from the shared sensitivity controls. For example, a step of 1 with 10
            // steps repeats 1 and 10 in every slot.
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_GW_TESTING_POW_STEP[x] = (double)NUM_PERF_SENS_POW_STEP.Value;
                perf.LORA_PERF_GW_TESTING_NUM_POW[x] = (int)NUM_PERF_SENS_STEP_NUMBER.Value;
                perf.LORA_PERF_GW_TESTING_TARGET_PER[x] = (double)NUM_PERF_SENS_TARGET_PER.Value;
                perf.LORA_PERF_GW_TESTING_NUM_PACKET[x] = (int)NUM_PERF_SENS_POW_REPEAT_NUMBER.Value;
            }
        }

        /// <summary>
        /// Same pattern as the gateway save, but writes the ping arrays: per-slot start and
        /// criterion, then shared sweep settings in every slot.
        /// </summary>
        private void save_edt_per_ping_value_to_testing_mem()
        {
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_PING_TESTING_POW_START[x] = (double)perf.PerfPerStartVal[x].Value;
                perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[x] = (double)perf.PerfPerCriVal[x].Value;
            }
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_PING_TESTING_POW_STEP[x] = (double)NUM_PERF_SENS_POW_STEP.Value;
                perf.LORA_PERF_PING_TESTING_NUM_POW[x] = (int)NUM_PERF_SENS_STEP_NUMBER.Value;
                perf.LORA_PERF_PING_TESTING_TARGET_PER[x] = (double)NUM_PERF_SENS_TARGET_PER.Value;
                perf.LORA_PERF_PING_TESTING_NUM_PACKET[x] = (int)NUM_PERF_SENS_POW_REPEAT_NUMBER.Value;
            }
        }

        /// <summary>
        /// Same pattern again for the RXC arrays. All these PER saves read the same start and
        /// criterion controls, so whichever save runs decides which test gets the values on screen.
        /// </summary>
        private void save_edt_per_rxc_value_to_testing_mem()
        {
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_RXC_TESTING_POW_START[x] = (double)perf.PerfPerStartVal[x].Value;
                perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[x] = (double)perf.PerfPerCriVal[x].Value;
            }
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_RXC_TESTING_POW_STEP[x] = (double)NUM_PERF_SENS_POW_STEP.Value;
                perf.LORA_PERF_RXC_TESTING_NUM_POW[x] = (int)NUM_PERF_SENS_STEP_NUMBER.Value;
                perf.LORA_PERF_RXC_TESTING_TARGET_PER[x] = (double)NUM_PERF_SENS_TARGET_PER.Value;
                perf.LORA_PERF_RXC_TESTING_NUM_PACKET[x] = (int)NUM_PERF_SENS_POW_REPEAT_NUMBER.Value;
            }
        }

        /// <summary>
        /// RX1 variant. Besides the shared pattern, this is the only PER save that also records the
        /// scenario selection.
        /// </summary>
        private void save_edt_per_rx1_value_to_testing_mem()
        {
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_RX1_TESTING_POW_START[x] = (double)perf.PerfPerStartVal[x].Value;
                perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[x] = (double)perf.PerfPerCriVal[x].Value;
            }
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_RX1_TESTING_POW_STEP[x] = (double)NUM_PERF_SENS_POW_STEP.Value;
                perf.LORA_PERF_RX1_TESTING_NUM_POW[x] = (int)NUM_PERF_SENS_STEP_NUMBER.Value;
                perf.LORA_PERF_RX1_TESTING_TARGET_PER[x] = (double)NUM_PERF_SENS_TARGET_PER.Value;
                perf.LORA_PERF_RX1_TESTING_NUM_PACKET[x] = (int)NUM_PERF_SENS_POW_REPEAT_NUMBER.Value;
            }
            // Only the RX1 save updates perf.CB_PERF_PER_SCENARIO. The RX2, ping, RXC and gateway
            // saves leave it unchanged.
            perf.CB_PERF_PER_SCENARIO = CB_PERF_PER_SCENARIO.SelectedIndex;
        }

        /// <summary>
        /// RX2 variant of the same per-slot-then-shared copy, without storing the scenario.
        /// </summary>
        private void save_edt_per_rx2_value_to_testing_mem()
        {
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_RX2_TESTING_POW_START[x] = (double)perf.PerfPerStartVal[x].Value;
                perf.LORA_PERF_RX2_TESTING_SENS_CRITERIA[x] = (double)perf.PerfPerCriVal[x].Value;
            }
            for (int x = 0; x < perf.IDX_END_OF_RX1; x++)
            {
                perf.LORA_PERF_RX2_TESTING_POW_STEP[x] = (double)NUM_PERF_SENS_POW_STEP.Value;
                perf.LORA_PERF_RX2_TESTING_NUM_POW[x] = (int)NUM_PERF_SENS_STEP_NUMBER.Value;
                perf.LORA_PERF_RX2_TESTING_TARGET_PER[x] = (double)NUM_PERF_SENS_TARGET_PER.Value;
                perf.LORA_PERF_RX2_TESTING_NUM_PACKET[x] = (int)NUM_PERF_SENS_POW_REPEAT_NUMBER.Value;
            }
        }

        /// <summary>
        /// Stores the gateway Tx power pass window and packet count. It returns without writing
        /// when the project or DUT is invalid, when the perf tab is not showing, or when
        /// rwc.gAtest_flag is non-zero.
        /// </summary>
        private void save_perf_curr_gwt_pow_test_params()
        {
            if (INVALID_PRJ_DUT()) return;
            if (TAB_MAIN_MENU.SelectedTab != TAB_PERF)
                return;

            if (rwc.gAtest_flag == 0)
            {
                // The check only asks whether the DUT type label contains the gateway text; any
                // other type writes nothing.
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    // Only the first max/min controls (index 00) are used, giving one limit pair
                    // for the gateway rather than one per channel.
                    perf.LORA_PERF_GW_TESTING_POW_CRI_MAX = (double)NUM_PERF_POW_CRI_MAX_00.Value;
                    perf.LORA_PERF_GW_TESTING_POW_CRI_MIN = (double)NUM_PERF_POW_CRI_MIN_00.Value;
                    perf.LORA_PERF_GW_TESTING_NUM_POW_PKT = (double)NUM_PERF_TXPOW_PKT.Value;
                }
            }
        }
        /*=============================================================================================
         * Perf Test - Set default certification tab
         *============================================================================================*/
        private void set_certi_tab(int sel_index)
        {
            if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
            {
                // Both EU regions share the EU tab. The last else also sends any region not listed
                // here to the EU tab.
                if (sel_index == (int)perf.REGION_EU_868 ||
                    sel_index == (int)perf.REGION_EU_433) TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                else if (sel_index == (int)perf.REGION_US_915) TAB_CERTI_SUB.SelectedTab = TAB_CERTI_US;
                else if (sel_index == (int)perf.REGION_AS_926) TAB_CERTI_SUB.SelectedTab = TAB_CERTI_AS;
                else if (sel_index == (int)perf.REGION_KR_920)
                    TAB_CERTI_SUB.SelectedTab = (GetText(LB_CFG_LORA_OP).Contains("LoRaWAN"))
                        ? TAB_CERTI_KR : TAB_CERTI_SKT;
                else if (sel_index == (int)perf.REGION_IN_865) TAB_CERTI_SUB.SelectedTab = TAB_CERTI_IN;
                else TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
            }
            else if (GetText(LB_CFG_LORA_VER).Contains("1.0.4"))
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
        }
        private void update_ch_mask_ckbox() //switching from 1.04 to 1.02
        {
            // First clears any bits the selected region does not allow, by ANDing the current mask
            // with the region maximum.
            int tmp_ch_mask = get_max_ch_mask(CB_LORA_REGION.Text);
            NUM_PERF_CH_MASK.Value = (decimal)((int)NUM_PERF_CH_MASK.Value & tmp_ch_mask);
            int packed_limit = (int)NUM_PERF_CH_MASK.Value;
            // Scans bits 7 down to 0 for the highest set bit. For 36 (binary 100100) the loop
            // stops at bit 5. If no low bit is set, the loop ends with top_bit at -1.
            int top_bit = 7;
            for (; top_bit >= 0; top_bit--)
            {
                if (((packed_limit >> top_bit) & 1) == 1) break;
            }
            // Sets every bit below the top one, so the mask becomes a contiguous run from bit 0.
            // For example, 36 | (2^5 - 1) = 36 | 31 = 63. When top_bit is -1, 2^-1 - 1 = -0.5
            // truncates to 0, so a zero mask stays zero.
            packed_limit |= (int)(Math.Pow(2d, top_bit) - 1d);
            NUM_PERF_CH_MASK.Value = (decimal)packed_limit;
            //save perf ch parameter
            save_txpow_ch_mask_value_to_mem_n_update_ch_list();
        }
        /*=============================================================================================
         *                 CREATING NEW DUT
         * ========================================================================================== */
        private void create_new_dut_click()
        {
            // An empty name returns without any message. A demo project is refused with a message,
            // and the panel stays open.
            if (TB_NEW_DUT_NAME.Text.Length == 0) return;

            if (rwc.gDemoPrjFlag == 1)
            {
                MessageBox.Show("Cannot create a dut with demo project\nCreate a new project");
                return;
            }

            // Hides the creation panel before creating the DUT. The same panel is hidden again at
            // the end.
            PN_CREATING_DUT.Visible = false;
            /*================ 5023 Creating after 1.0.1.9 build ===================*/
            create_new_dut(rwc.DUT_CTRL_METHOD_BY_RWC5020);
            // Clears the creating flag once creation has returned. The channel mask is then
            // reconciled with the new DUT's region, and the status bar is refreshed.
            rwc.gCreating_Dut_flag = 0;
            update_ch_mask_ckbox();
            set_config_display_status_bar();

            PN_CREATING_DUT.Visible = false;
        }

        private void BT_CREAT_DUT_Click(object sender, System.EventArgs e)
        {
            create_new_dut_click();
        }

        private void BT_CANCEL_DUT_Click(object sender, System.EventArgs e)
        {
            // Cancelling clears the typed name, so the next creation starts from an empty box.
            TB_NEW_DUT_NAME.Text = "";
            PN_CREATING_DUT.Visible = false;
        }
        /*============================================================*
         * MAC Comand Panels
         *============================================================*/
        private void CK_USER_DEFINED_MAC_CheckedChanged(object sender, System.EventArgs e)
        {
            // For end devices, checking the box shows the user payload panel and hides the three
            // preset MAC command combos. Unchecking reverses both.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                /*================= User Defined Payload ===========*/
                PN_USER_PAYLOAD_1.Visible = CK_USER_DEFINED_MAC.Checked;
                set_edt_mac_cmd_1_params();
                CB_UTIL_EDT_MAC_CMD_1.Visible = CK_USER_DEFINED_MAC.Checked == false;
                CB_UTIL_EDT_MAC_CMD_2.Visible = CK_USER_DEFINED_MAC.Checked == false;
                CB_UTIL_EDT_MAC_CMD_3.Visible = CK_USER_DEFINED_MAC.Checked == false;
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // Gateways have no user payload panel shown here. Only their preset combos are
                // hidden or shown. For any other DUT type, only the link-tab send options are
                // refreshed.
                set_gwt_mac_cmd_1_params();
                CB_UTIL_GWT_MAC_CMD_1.Visible = CK_USER_DEFINED_MAC.Checked == false;
                CB_UTIL_GWT_MAC_CMD_2.Visible = CK_USER_DEFINED_MAC.Checked == false;
                CB_UTIL_GWT_MAC_CMD_3.Visible = CK_USER_DEFINED_MAC.Checked == false;
            }
            setup_mac_cmd_send_opt_in_linktab();
        }

        /*========================================================
         *                 Malfunction Configuration
         *========================================================*/
        private void set_malfunction_ind()
        {
            LB_MALF_IND.Text = "";
            LB_MALF_IND2.Text = "";
            String temp_str = "";

            if (CK_MALF_MIC_ERR.Checked)
            {
                LB_MALF_IND.Text += "MIC";
            }
            if (CK_MALF_MHDR.Checked)
            {
                // A "+" goes in only when something is already in the label, so no separator leads
                // the text.
                if (LB_MALF_IND.Text.Length > 0) LB_MALF_IND.Text += "+";
                LB_MALF_IND.Text += "MHDR";
            }
            if (CK_MALF_FHDR.Checked)
            {
                if (LB_MALF_IND.Text.Length > 0) LB_MALF_IND.Text += "+";
                LB_MALF_IND.Text += "FHDR";
            }
            if (CK_MALF_MIC_ERR.Checked == false &&
                CK_MALF_MHDR.Checked == false &&
                CK_MALF_FHDR.Checked == false)
            {
                LB_MALF_IND.Text = "";
            }
            if (CK_MALF_NO_ANS_TO_JOIN_REQ.Checked == false &&
                CK_MALF_NO_ANS_TO_MAC_CMD.Checked == false &&
                CK_MALF_NO_ANS_TO_CONFIR_UP.Checked == false &&
                CK_MALF_NO_ANS_TO_APP_CMD.Checked == false)
            {
                LB_MALF_IND2.Text = "";
            }
            if (CK_MALF_NO_ANS_TO_JOIN_REQ.Checked)
            {
                temp_str += "JR";
            }
            if (CK_MALF_NO_ANS_TO_MAC_CMD.Checked)
            {
                if (temp_str.Length > 0) temp_str += "+";
                temp_str += "MC";
            }
            if (CK_MALF_NO_ANS_TO_CONFIR_UP.Checked)
            {
                if (temp_str.Length > 0) temp_str += "+";
                temp_str += "CU";
            }
            if (CK_MALF_NO_ANS_TO_APP_CMD.Checked)
            {
                if (temp_str.Length > 0) temp_str += "+";
                temp_str += "AC";
            }

            // The "No ans to " prefix is added only when at least one no-answer option is set, so
            // line two stays blank otherwise.
            if (CK_MALF_NO_ANS_TO_JOIN_REQ.Checked || CK_MALF_NO_ANS_TO_MAC_CMD.Checked || CK_MALF_NO_ANS_TO_CONFIR_UP.Checked || CK_MALF_NO_ANS_TO_APP_CMD.Checked)
            {
                LB_MALF_IND2.Text += "No ans to ";
                LB_MALF_IND2.Text += temp_str;
            }
            // When all seven options are clear, line one shows "NONE" and line two is blanked.
            if (CK_MALF_MIC_ERR.Checked == false &&
                CK_MALF_MHDR.Checked == false &&
                CK_MALF_FHDR.Checked == false &&
                CK_MALF_NO_ANS_TO_APP_CMD.Checked == false &&
                CK_MALF_NO_ANS_TO_MAC_CMD.Checked == false &&
                CK_MALF_NO_ANS_TO_CONFIR_UP.Checked == false &&
                CK_MALF_NO_ANS_TO_JOIN_REQ.Checked == false)
            {
                LB_MALF_IND.Text = "NONE";
                LB_MALF_IND2.Text = "";
            }

            // The "END DEVICE" check comes first. For end devices, any of the seven options turns
            // the button tomato; for gateways, only the three frame-error options count. Any other
            // DUT type leaves the button colour as it is.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                BT_CFG_MALF.BackColor =
                    (CK_MALF_MIC_ERR.Checked || CK_MALF_MHDR.Checked || CK_MALF_FHDR.Checked ||
                    CK_MALF_NO_ANS_TO_JOIN_REQ.Checked || CK_MALF_NO_ANS_TO_MAC_CMD.Checked ||
                    CK_MALF_NO_ANS_TO_CONFIR_UP.Checked || CK_MALF_NO_ANS_TO_APP_CMD.Checked)
                    ? Color.Tomato : Color.White;
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
            {
                BT_CFG_MALF.BackColor =
                    (CK_MALF_MIC_ERR.Checked || CK_MALF_MHDR.Checked || CK_MALF_FHDR.Checked)
                    ? Color.Tomato : Color.White;

            }
        }
        /* ========================================================
        *  Reset Malfunction Parameters
        ============================================================== */
        private void reset_malfunction_indi_in_linktab()
        {
            // Clears every malfunction checkbox. Changing a box's Checked value raises its
            // CheckedChanged event, so the label and button colour are set to the reset state
            // last.
            LB_MALF_IND.Text = "";
            CK_MALF_MIC_ERR.Checked = false;
            CK_MALF_MHDR.Checked = false;
            CK_MALF_FHDR.Checked = false;
            CK_MALF_NO_ANS_TO_JOIN_REQ.Checked = false;
            CK_MALF_NO_ANS_TO_MAC_CMD.Checked = false;
            CK_MALF_NO_ANS_TO_CONFIR_UP.Checked = false;
            CK_MALF_NO_ANS_TO_APP_CMD.Checked = false;
            LB_MALF_IND.Text = "NONE";
            BT_CFG_MALF.BackColor = Color.White;
        }
        private void send_malfunction_no_ans_to_jr()
        {
            // Each no-answer option is sent to the instrument as a separate remote command, ON
            // when the box is checked and OFF otherwise. Because the handlers send it on every
            // change, clearing a box sends OFF as well.
            rmt.query_remote_cmd("CONF:LINK:NO_ANSWER_TO_JOIN_REQUEST " + (CK_MALF_NO_ANS_TO_JOIN_REQ.Checked ? "ON" : "OFF"));
        }

        private void send_malfunction_no_ans_to_mc()
        {
            rmt.query_remote_cmd("CONF:LINK:NO_ANSWER_TO_MAC_COMMAND " + (CK_MALF_NO_ANS_TO_MAC_CMD.Checked ? "ON" : "OFF"));
        }
        private void send_malfunction_no_ans_to_cu()
        {
            rmt.query_remote_cmd("CONF:LINK:NO_ANSWER_TO_CONFIRMED_UP " + (CK_MALF_NO_ANS_TO_CONFIR_UP.Checked ? "ON" : "OFF"));
        }
        private void send_malfunction_no_ans_to_ac()
        {
            rmt.query_remote_cmd("CONF:LINK:NO_ANSWER_TO_APP_COMMAND " + (CK_MALF_NO_ANS_TO_APP_CMD.Checked ? "ON" : "OFF"));
        }
        /// <summary>
        /// The MIC error option only refreshes the indicator here and sends no remote command.
        /// </summary>
        private void CK_MALF_MIC_ERR_CheckedChanged(object sender, System.EventArgs e)
        {
            set_malfunction_ind();
        }

        private void CK_MALF_NO_ANS_TO_JOIN_REQ_CheckedChanged(object sender, System.EventArgs e)
        {
            // The indicator is refreshed before the command is sent, so the display already
            // reflects the change when the instrument is told.
            set_malfunction_ind();
            send_malfunction_no_ans_to_jr();
        }

        private void CK_MALF_NO_ANS_TO_MAC_CMD_CheckedChanged(object sender, System.EventArgs e)
        {
            set_malfunction_ind();
            send_malfunction_no_ans_to_mc();
        }

        private void CK_MALF_NO_ANS_TO_CONFIR_UP_CheckedChanged(object sender, System.EventArgs e)
        {
            set_malfunction_ind();
            send_malfunction_no_ans_to_cu();
        }

        private void CK_MALF_NO_ANS_TO_APP_CMD_CheckedChanged(object sender, System.EventArgs e)
        {
            set_malfunction_ind();
            send_malfunction_no_ans_to_ac();
        }

        private void BT_CFG_MALF_Click(object sender, System.EventArgs e)
        {
            // The panel is resized for the DUT type before it is shown, so a gateway never opens
            // with the no-answer group visible.
            set_malfunc_win_size();
            show_panel(PN_MALF_OPT);
        }

        private void PN_CLOSE_MALF_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            hide_panel(PN_MALF_OPT);
        }

        private void set_malfunc_win_size()
        {
            // End devices get the 204-pixel panel with the no-answer group. Other DUT types get
            // the 100-pixel panel without it.
            if(GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                PN_MALF_OPT.Size = new Size(PN_MALF_OPT.Size.Width, 204);
                rwc.Dlg_Visible(PN_MALF_NO_ANS_TO, true);
            }
            else
            {
                PN_MALF_OPT.Size = new Size(PN_MALF_OPT.Size.Width, 100);
                rwc.Dlg_Visible(PN_MALF_NO_ANS_TO, false);
                // Hiding the group also clears its four options, so a non-end-device DUT cannot
                // keep a no-answer option set that it can no longer see.
                CK_MALF_NO_ANS_TO_JOIN_REQ.Checked = false;
                CK_MALF_NO_ANS_TO_MAC_CMD.Checked = false;
                CK_MALF_NO_ANS_TO_CONFIR_UP.Checked = false;
                CK_MALF_NO_ANS_TO_APP_CMD.Checked = false;
            }
        }
        /* ============================================================
         *                   License check
         *
         * ============================================================ */
        private int check_5021p_lic()
        {
            if (LB_SERIAL.Text.Contains("RWC5021P"))
            {
                // Region labels are matched by substring in this order, so EU_868 and EU_433 are
                // tested before the shorter two-letter codes.
                if (GetText(LB_CFG_REGION).Contains("EU_868"))
                {
                    if (rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX] == false)
                    {
                        MessageBox.Show("No EU868 License");
                        return -1;
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("EU_433"))
                {
                    if (rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX] == false)
                    {
                        MessageBox.Show("No EU433 License");
                        return -1;
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    if (rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX] == false)
                    {
                        MessageBox.Show("No AS License");
                        return -1;
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("US"))
                {
                    if (rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX] == false)
                    {
                        MessageBox.Show("No US License");
                        return -1;
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("AU"))
                {
                    if (rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX] == false)
                    {
                        MessageBox.Show("No AU License");
                        return -1;
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    if (rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX] == false)
                    {
                        MessageBox.Show("No KR License");
                        return -1;
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    if (rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX] == false)
                    {
                        MessageBox.Show("No IN License");
                        return -1;
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("RU"))
                {
                    if (rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX] == false)
                    {
                        MessageBox.Show("No RU License");
                        return -1;
                    }
                }
            }
            return 0;
        }
        private int ck_band_lic()
        {
            // Returns 0 when both band licences cover the region, 1 when the 400 band licence is
            // missing for a CN_4 or EU_4 region, and 2 when the 900 band licence is missing for
            // one of the listed regions. No message is shown here; the caller acts on the code.
            int band_error = 0;
            /**==================================================================*
            * only 5023
            * 400 - CN_4xx, EU_4xx ==> No lora_lic_val[LIC_BAND_400] lic
            * 900 - US_915, AU_915,EU_868, KR_920, AS_923, AS_925 ==> No lora_lic_val[LIC_BAND_900] lic
            *==================================================================*/
            if (rwc.Lora_lic_val[rwc.LIC_BAND_400] == false)
            {
                if (GetText(LB_CFG_REGION).Contains("CN_4") || GetText(LB_CFG_REGION).Contains("EU_4"))
                    band_error = 1;
            }
            // The 900 band check runs second, so when both checks match, the result is 2.
            if (rwc.Lora_lic_val[rwc.LIC_BAND_900] == false)
            {
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU") ||
                    GetText(LB_CFG_REGION).Contains("KR") || GetText(LB_CFG_REGION).Contains("EU_8") ||
                    GetText(LB_CFG_REGION).Contains("AS") || GetText(LB_CFG_REGION).Contains("IN") ||
                    GetText(LB_CFG_REGION).Contains("RU") || GetText(LB_CFG_REGION).Contains("KZ"))
                    band_error = 2;
            }
            /**==================================================================*
            * only 5023
            * LIC_CH_PLAN
            *==================================================================*/
            rwc.ghas_64ch_opt = rwc.Lora_lic_val[rwc.LIC_CH_PLAN];
            return band_error;
        }
        private int check_connection_valid_proj()
        {
            // The checks run in a fixed order (demo project, project, DUT, then instrument
            // connection). Only the first failure is reported, with a message and -1; 0 means all
            // passed.
            if (rwc.gDemoPrjFlag == 1)
            {
                MessageBox.Show("Cannot run with demo project\n");
                return -1;
            }
            // "NONE" marks a project or DUT that has not been created or opened.
            if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("A project must be created or opened to test");
                return -1;
            }
            if (PrjData.DutName.Equals("NONE"))
            {
                MessageBox.Show("A DUT must be created or opened to test");
                return -1;
            }
            if (rwc.gRWC5020_IsConnected == 0)
            {
                MessageBox.Show(rwc.MSG_CONNECT_RWC502x_PLEASE);
                return -1;
            }
            return 0;
        }
    }
}
