/*
 * Fills the uplink and downlink channel list boxes for the RU864 and IN865 bands, sets their
 * data-rate and rx2 selections, and drives the region switch that calls setup_rf_ch_grp and then
 * one update_ch_list_ routine per region. The path is setup_region_params, then
 * setup_region_ch_info, then a setup_region_op_n_ch_ wrapper, then update_ch_list_, and finally
 * the beacon range and rx2 display. Flags on rwc act as re-entry guards: each is set to 1 on
 * entry, callers return at once while it is 1, and it is cleared at the end. Each downlink
 * frequency written is also stored in perf.gPER_TESTING_TARGET_DL_FREQ_LIST. The uplink box text
 * is parsed again by set_newch_freq_value_text. The rest of the file sets default transmit-power
 * targets per region and ticks or clears checkbox groups by index range.
 */
namespace PritaVel {
    using System;
    using System.Drawing;
    using System.IO.Ports;
    using System.Net.Sockets;
    using System.Windows.Forms;

    public partial class Form1 : System.Windows.Forms.Form {

        #region "=== rctCHG Private definition ==="
        /// <summary>
        /// Stores the rx2 frequency first, then selects the tested rx2 data rate for the current
        /// region, read from perf.LORA_CFG_RX2_TESTED_DR at CB_LORA_REGION.SelectedIndex, and
        /// refreshes the rx2 text in both cases.
        /// </summary>
        private void set_rx2_freq_dr_ato_region() {
            String sTmp;

            set_rx2_freq_value_in_perf();

            // SelectedIndex is only set when the combo box has items, because Windows Forms throws
            // for an index at or beyond Items.Count; with an empty list the text and count are
            // logged instead, and the stored entry must also be below Items.Count.
            if (CB_CFG_RX2_DR.Items.Count > 0
                && perf.LORA_CFG_RX2_TESTED_DR[CB_LORA_REGION.SelectedIndex] < CB_CFG_RX2_DR.Items.Count) {
                CB_CFG_RX2_DR.SelectedIndex = perf.LORA_CFG_RX2_TESTED_DR[CB_LORA_REGION.SelectedIndex];
            } else {
                sTmp = "set_rx2_freq_dr_ato_region() " +
                    "rx2_dr=" + CB_CFG_RX2_DR.Text + " " +
                    CB_CFG_RX2_DR.Items.Count.ToString();

                myDebug_msg(sTmp);
            }

            disp_rx2_freq_dr_text();
        }

        /// <summary>
        /// Rebuilds both RU864 list boxes from the channel mask, for either an end device
        /// (8-channel or full list) or a gateway (OTAA computed list or ABP mask list), then
        /// refreshes the beacon range and rx2 text.
        /// </summary>
        private void update_ch_list_ru864() {
            int i;
            int chk_bit;
            String sTmp;

            // Re-entry guard: while gForbid_region_idx is 1 every call returns without touching
            // the lists, and the flag is only cleared at the end of this method.
            if (rwc.gForbid_region_idx == 1) return;
            rwc.gForbid_region_idx = 1;

            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();

            // Contains("END") matches both "END" and "END DEVICE", so the frequency-change panel
            // shows for an end device with CK_ED_8CH ticked or for a gateway in ABP mode, and is
            // hidden otherwise.
            if ((GetText(LB_CFG_DUT_TYPE).Contains("END")
                && CK_ED_8CH.Checked)
                || (GetText(LB_CFG_DUT_TYPE).Contains("GATE")
                && CB_OTAA_ABP.Text.Contains("ABP"))) {
                PN_CHANGE_UL_CH_FREQ.Visible = true;
            } else {
                PN_CHANGE_UL_CH_FREQ.Visible = false;
            }

            PN_PERF_TXPOW_CHMASK.Visible = true;
            LB_BCON_INFO.Visible = false;
            PN_REGION_OP.Visible = false;

            // The "RU" key selects the transmit-power and channel-mask limits used for this band.
            set_tx_pow_ch_mask_range("RU");

            //===========================
            if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                // default datarate list
                if (rwc.ghas_64ch_opt) {
                    // With the 64-channel option the SF56 variants of the end-device and rx2
                    // data-rate lists are used; the last two arguments are the same in both
                    // branches.
                    set_edt_dr_list(
                        perf.REGION_RU_864,
                        perf.NUN_ED_DR_RU_SF56,
                        perf.NUN_ED_RX2_DR_RU_SF56,
                        perf.PARM_INIT_SYS_RF_RU864_BCON_DR_VALUE,
                        2,
                        0);
                } else {
                    set_edt_dr_list(
                        perf.REGION_RU_864,
                        perf.NUN_ED_DR_RU,
                        perf.NUN_ED_RX2_DR_RU,
                        perf.PARM_INIT_SYS_RF_RU864_BCON_DR_VALUE,
                        2,
                        0);
                }
            } else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) {
                // default datarate list
                set_gw_dr_list(perf.REGION_RU_864);
            }

            //=== rctCHG 2023.01.19 ===
            set_rx2_freq_dr_ato_region();

            //=== RU864_default ====
            if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                // Loads the ABP mask into the control and reads it back as an Int32 bitfield; bit
                // i set means channel i is enabled, so mask 5 (binary 101) highlights channels 0
                // and 2.
                int ch_num = perf.EDITABLE_CH_RU;
                NUM_PERF_CH_MASK.Value = perf.gRU_CH_MASK_ABP;
                var list_cks = (Int32)(NUM_PERF_CH_MASK.Value);

                // In 8-channel mode the first ch_num channels take fixed values from
                // RU_DEFAULT_8_FREQ, and channels ch_num up to gCH_MAX are computed from
                // NUM_CH_VERI_FREQ.
                if (CK_ED_8CH.Checked) {
                    /* 2 Rx freq */
                    for (i = 0; i < ch_num; i++) {
                        // Shifting right by i and masking with 1 isolates bit i; for list_cks 6
                        // (binary 110) and i 1, (6 >> 1) & 1 is 1, so channel 1 is drawn
                        // emphasised.
                        chk_bit = (Int32)(list_cks >> i) & 1;
                        if (chk_bit == 1) {
                            // Runs before AppendText so the emphasis applies to the line about to
                            // be written; the unimpact call after the append puts the style back
                            // for the next line.
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        sTmp = "DL_CH_" + i.ToString("D2");
                        sTmp += "  ";
                        // F4 always gives four decimals and gSepChar is replaced by a dot, so
                        // every line reads as "DL_CH_nn  ddd.dddd" whatever the culture.
                        sTmp += perf.RU_DEFAULT_8_FREQ[i].ToString("F4").Replace(gSepChar, ".");
                        sTmp += "\n";

                        RTB_DL_CH_LISTUP.AppendText(sTmp);
                        // The downlink target list uses the same index as the displayed channel,
                        // so entry i always matches line DL_CH_i.
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.RU_DEFAULT_8_FREQ[i];

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }
                    for (i = ch_num; i < perf.gCH_MAX; i++) {
                        chk_bit = (Int32)(list_cks >> i) & 1;
                        if (chk_bit == 1) {
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        sTmp = "DL_CH_" + i.ToString("D2");
                        sTmp += "  ";
                        // Channels past ch_num step by 0.2 from the control value in decimal
                        // arithmetic; for example, with ch_num 2 and NUM_CH_VERI_FREQ 868.7,
                        // channel 4 gets 868.7 + 0.2 × 2 = 869.1, shown as "869.1000".
                        sTmp += (NUM_CH_VERI_FREQ.Value +
                                 0.2M * (i - ch_num)).ToString("F4").Replace(gSepChar, ".");
                        sTmp += "\n";

                        RTB_DL_CH_LISTUP.AppendText(sTmp);
                        // Stores the same computed value as the displayed line, converted from
                        // decimal to float.
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(NUM_CH_VERI_FREQ.Value +
                                 0.2M * (i - ch_num));

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    /* 1 Rx freq */
                    for (i = 0; i < ch_num; i++) {
                        chk_bit = (Int32)(list_cks >> i) & 1;
                        if (chk_bit == 1) {
                            make_linefont_impact(RTB_UL_CH_LISTUP);
                        }

                        sTmp = "UL_CH_" + i.ToString("D2");
                        sTmp += "  ";
                        sTmp += perf.RU_DEFAULT_8_FREQ[i].ToString("F4").Replace(gSepChar, ".");
                        sTmp += "\n";

                        RTB_UL_CH_LISTUP.AppendText(sTmp);

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                    for (i = ch_num; i < perf.gCH_MAX; i++) {

                        // In the uplink list the computed upper channels are drawn in a blue
                        // style, emphasised when their mask bit is set and plain blue otherwise.
                        chk_bit = (Int32)(list_cks >> i) & 1;
                        if (chk_bit == 1) {
                            make_linefont_impactblue(RTB_UL_CH_LISTUP);
                        } else {
                            make_linefont_blue(RTB_UL_CH_LISTUP);
                        }

                        sTmp = "UL_CH_" + i.ToString("D2");
                        sTmp += "  ";
                        sTmp += (NUM_CH_VERI_FREQ.Value +
                                 0.2M * (i - ch_num)).ToString("F4").Replace(gSepChar, ".");
                        sTmp += "\n";

                        RTB_UL_CH_LISTUP.AppendText(sTmp);

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                } else {
                    // Without 8-channel mode all gCH_MAX channels of both lists come from
                    // RU_DEFAULT_FREQ, with the same mask highlighting.
                    for (i = 0; i < perf.gCH_MAX; i++) {
                        chk_bit = (Int32)(list_cks >> i) & 1;
                        if (chk_bit == 1) {
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        sTmp = "DL_CH_" + i.ToString("D2");
                        sTmp += "  ";
                        sTmp += perf.RU_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, ".");
                        sTmp += "\n";

                        RTB_DL_CH_LISTUP.AppendText(sTmp);
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.RU_DEFAULT_FREQ[i];

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }
                    for (i = 0; i < perf.gCH_MAX; i++) {
                        chk_bit = (Int32)(list_cks >> i) & 1;
                        if (chk_bit == 1) {
                            make_linefont_impact(RTB_UL_CH_LISTUP);
                        }

                        sTmp = "UL_CH_" + i.ToString("D2");
                        sTmp += "  ";
                        sTmp += perf.RU_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, ".");
                        sTmp += "\n";

                        RTB_UL_CH_LISTUP.AppendText(sTmp);

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                }


            } else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) {

                // A gateway in OTAA mode gets the OTAA mask, but its lists cover
                // gNUM_RU_GW_CH_MASK channels with no per-bit highlighting, at 868.9 + 0.2 ×
                // index: index 0 gives "868.9000" and index 2 gives "869.3000".
                if (CB_OTAA_ABP.Text.Contains("OTAA")) {
                    NUM_PERF_CH_MASK.Value = perf.gRU_CH_MASK_OTAA;

                    for (int iii = 0; iii < perf.gNUM_RU_GW_CH_MASK; iii++) {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + iii.ToString("D2") +
                            "  " + (868.9 + 0.2 * iii).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }

                    for (int iii = 0; iii < perf.gNUM_RU_GW_CH_MASK; iii++) {
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + iii.ToString("D2") +
                            "  " + (868.9 + 0.2 * iii).ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[iii] = (float)(868.9 + 0.2 * iii);
                    }
                } else {
                    // In ABP mode the mask is loaded, read back and passed on, and
                    // set_gwt_ul_dl_ABP_ch_list_ato_mask builds both lists from it.
                    NUM_PERF_CH_MASK.Value = perf.gRU_CH_MASK_ABP;
                    var list_cks2 = (Int32)(NUM_PERF_CH_MASK.Value);
                    set_gwt_ul_dl_ABP_ch_list_ato_mask(list_cks2);
                }
            }
            
            LB_BCON_INFO.Visible = false;

            // Resets the uplink selection colour to black so text appended later is not drawn in
            // the blue left by the upper channels.
            RTB_UL_CH_LISTUP.SelectionColor = Color.Black;

            // The beacon range and rx2 text are refreshed only after the lists and the mask are
            // final.
            set_beacon_freq_min_max();

            disp_rx2_freq_dr_text();

            // Clears the guard so the next region change can rebuild the lists.
            rwc.gForbid_region_idx = 0;
        }

        /// <summary>
        /// Same guard and result as the RU864 routine, but the work runs in two try blocks: a
        /// failure in the data-rate step does not stop the list step, and neither failure stops the
        /// closing refresh or the clearing of the guard.
        /// </summary>
        private void update_ch_list_in865() {
            int i;
            int chk_bit;
            String sTmp;

            if (rwc.gForbid_region_idx == 1) return;
            rwc.gForbid_region_idx = 1;

            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();

            PN_PERF_TXPOW_CHMASK.Visible = true;
            // For IN865 the frequency-change panel is always hidden, whatever the device type or
            // OTAA/ABP mode.
            PN_CHANGE_UL_CH_FREQ.Visible = false;
            LB_BCON_INFO.Visible = false;
            PN_REGION_OP.Visible = false;

            set_tx_pow_ch_mask_range("IN");

            try {
                //===========================
                if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                    // default datarate list
                    if (rwc.ghas_64ch_opt) {
                        // The data-rate lists are chosen as for RU864, but the last argument here
                        // is 2 where RU864 passes 0.
                        set_edt_dr_list(
                                     perf.REGION_IN_865,
                                     perf.NUN_ED_DR_IN_SF56,
                                     perf.NUN_ED_RX2_DR_IN_SF56,
                                     perf.PARM_INIT_SYS_RF_IN865_BCON_DR_VALUE,
                                     2,
                                    2);
                    } else {
                        set_edt_dr_list(
                                     perf.REGION_IN_865,
                                     perf.NUN_ED_DR_IN,
                                     perf.NUN_ED_RX2_DR_IN,
                                     perf.PARM_INIT_SYS_RF_IN865_BCON_DR_VALUE,
                                        2,
                                     2);
                    }
                } else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) {
                    // default datarate list
                    set_gw_dr_list(perf.REGION_IN_865);
                }

                //=== rctCHG 2023.01.19 ===
                set_rx2_freq_dr_ato_region();
            } catch (Exception exc) {
                // Exceptions are shown only when the debug checkbox is visible; otherwise they are
                // dropped and execution continues.
                if (CK_SHOW_DEBUG_WIN.Visible == true) {
                    MessageBox.Show("update_ch_list_in865() er1" + "\n" + exc.ToString());
                }
            }

            try {
                //=== IN865 ====
                if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                    // An end device loads the IN ABP mask; 8-channel mode lists gBASE_CH_NUM
                    // channels from IN_DEFAULT_8_FREQ in both boxes, with no computed upper
                    // channels as in RU864.
                    NUM_PERF_CH_MASK.Value = perf.gIN_CH_MASK_ABP;
                    var list_cks = (Int32)(NUM_PERF_CH_MASK.Value);

                    if (CK_ED_8CH.Checked) {
                        for (i = 0; i < gBASE_CH_NUM; i++) {
                            chk_bit = (Int32)(list_cks >> i) & 1;
                            if (chk_bit == 1) {
                                make_linefont_impact(RTB_DL_CH_LISTUP);
                            }

                            sTmp = "DL_CH_" + i.ToString("D2");
                            sTmp += "  ";
                            sTmp += perf.IN_DEFAULT_8_FREQ[i].ToString("F4").Replace(gSepChar, ".");
                            sTmp += "\n";

                            RTB_DL_CH_LISTUP.AppendText(sTmp);
                            perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.IN_DEFAULT_8_FREQ[i];

                            make_linefont_unimpact(RTB_DL_CH_LISTUP);
                        }
                        for (i = 0; i < gBASE_CH_NUM; i++) {
                            chk_bit = (Int32)(list_cks >> i) & 1;
                            if (chk_bit == 1) {
                                make_linefont_impact(RTB_UL_CH_LISTUP);
                            }

                            sTmp = "UL_CH_" + i.ToString("D2");
                            sTmp += "  ";
                            sTmp += perf.IN_DEFAULT_8_FREQ[i].ToString("F4").Replace(gSepChar, ".");
                            sTmp += "\n";

                            RTB_UL_CH_LISTUP.AppendText(sTmp);

                            make_linefont_unimpact(RTB_UL_CH_LISTUP);
                        }
                    } else {
                        // Without 8-channel mode both lists cover gCH_MAX channels from
                        // IN_DEFAULT_16_FREQ, highlighted per mask bit.
                        for (i = 0; i < perf.gCH_MAX; i++) {
                            chk_bit = (Int32)(list_cks >> i) & 1;
                            if (chk_bit == 1) {
                                make_linefont_impact(RTB_DL_CH_LISTUP);
                            }

                            sTmp = "DL_CH_" + i.ToString("D2");
                            sTmp += "  ";
                            sTmp += perf.IN_DEFAULT_16_FREQ[i].ToString("F4").Replace(gSepChar, ".");
                            sTmp += "\n";

                            RTB_DL_CH_LISTUP.AppendText(sTmp);
                            perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.IN_DEFAULT_16_FREQ[i];

                            make_linefont_unimpact(RTB_DL_CH_LISTUP);
                        }
                        for (i = 0; i < perf.gCH_MAX; i++) {
                            chk_bit = (Int32)(list_cks >> i) & 1;
                            if (chk_bit == 1) {
                                make_linefont_impact(RTB_UL_CH_LISTUP);
                            }

                            sTmp = "UL_CH_" + i.ToString("D2");
                            sTmp += "  ";
                            sTmp += perf.IN_DEFAULT_16_FREQ[i].ToString("F4").Replace(gSepChar, ".");
                            sTmp += "\n";

                            RTB_UL_CH_LISTUP.AppendText(sTmp);

                            make_linefont_unimpact(RTB_UL_CH_LISTUP);
                        }
                    }


                } else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) {

                    if (CB_OTAA_ABP.Text.Contains("OTAA")) {
                        // A gateway in OTAA mode gets three literal channels in both lists; only
                        // target entries 0 to 2 are written, and higher entries keep their earlier
                        // values.
                        NUM_PERF_CH_MASK.Value = perf.gIN_CH_MASK_OTAA;

                        RTB_UL_CH_LISTUP.AppendText("UL_CH_00  " + (865.0625).ToString("F4").Replace(gSepChar, ".") + "\n");
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_01  " + (865.4025).ToString("F4").Replace(gSepChar, ".") + "\n");
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_02  " + (865.9850).ToString("F4").Replace(gSepChar, ".") + "\n");

                        RTB_DL_CH_LISTUP.AppendText("DL_CH_00  " + (865.0625).ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[0] = 865.0625;
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_01  " + (865.4025).ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[1] = 865.4025;
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_02  " + (865.9850).ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[2] = 865.9850;
                    } else {
                        // ABP gateways build both lists from the mask, exactly as in the RU864
                        // routine.
                        NUM_PERF_CH_MASK.Value = perf.gIN_CH_MASK_ABP;
                        var list_cks2 = (Int32)(NUM_PERF_CH_MASK.Value);
                        set_gwt_ul_dl_ABP_ch_list_ato_mask(list_cks2);
                    }
                }
            } catch (Exception exc) {
                if (CK_SHOW_DEBUG_WIN.Visible == true) {
                    // Same reporting rule as the first block, tagged er2 so the failing step can
                    // be told apart.
                    MessageBox.Show("update_ch_list_in865() er2" + "\n" + exc.ToString());
                }
            }
            
            // The closing steps match RU864: black selection colour, beacon range, rx2 text, then
            // the guard is cleared.
            LB_BCON_INFO.Visible = false;

            RTB_UL_CH_LISTUP.SelectionColor = Color.Black;

            set_beacon_freq_min_max();

            disp_rx2_freq_dr_text();

            rwc.gForbid_region_idx = 0;
        }
        #endregion
        //------------------------------------------------------------------------

        private void setup_region_op_n_ch_eu868() {

            // Each region wrapper runs setup_rf_ch_grp first and then the region's list rebuild;
            // all nine wrappers keep this order.
            setup_rf_ch_grp();

            //===========================
            update_ch_list_eu868();
        }

        //------------------------------------------------------------------------

        private void setup_region_op_n_ch_eu433() {

            setup_rf_ch_grp();

            //===========================
            update_ch_list_eu433();
        }

        //------------------------------------------------------------------------

        private void setup_region_op_n_ch_us915() {

            setup_rf_ch_grp();

            //===========================
            update_ch_list_us915();
        }

        private void setup_region_op_n_ch_au915() {

            setup_rf_ch_grp();

            //===========================
            update_ch_list_au915();
        }

        private void setup_region_op_n_ch_as923() {

            setup_rf_ch_grp();

            //===========================
            update_ch_list_as923();
        }

        private void setup_region_op_n_ch_kr920() {

            setup_rf_ch_grp();

            //===========================
            update_ch_list_kr920();
        }

        private void setup_region_op_n_ch_cn470() {

            setup_rf_ch_grp();

            //===========================
            update_ch_list_cn470();
        }

        private void setup_region_op_n_ch_in865() {

            setup_rf_ch_grp();

            //===========================
            update_ch_list_in865();
        }

        private void setup_region_op_n_ch_ru864() {


            // The RU wrapper calls update_ch_list_ru864, which returns at once while
            // gForbid_region_idx is 1.
            setup_rf_ch_grp();

            //===========================
            update_ch_list_ru864();
        }
        //------------------------------------------------------------------------

        /// <summary>
        /// channel : ch_list, mask list
        /// datarate : dr_list, dwell time, cwnd 
        /// sub-band(us)
        /// characeristics
        /// </summary>
        private void setup_region_ch_info() {
            // Re-entry guard for the whole region setup; cleared only on the last line of this
            // method.
            if (rwc.gSetting_region_ch_info == 1) return;
            rwc.gSetting_region_ch_info = 1;

            ext_min_max_class_b_freq();

            PN_CLAA_MODE.Visible = false;

            set_ch_mask_max();

            // Restores the stored AS channel mode or CN channel plan into its combo box before the
            // lists are rebuilt.
            if (GetText(LB_CFG_REGION).Contains("AS")) {
                set_combobx_sel(CB_AS_CH_MODE, perf.gAsChMd);
            } else if (GetText(LB_CFG_REGION).Contains("CN")) {
                set_combobx_sel(CB_CN_CH_PLAN, perf.gCnChPlan);
            }

            // Held at 1 while the mask and region values are written below, and set back to 0
            // before the display is refreshed.
            rwc.gChMaskChaging_flag = 1;

            // Region tests use Contains and the first match wins, so their order decides which
            // branch a region label takes.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                PN_PERF_TXPOW_CHMASK.Enabled = true;
                BT_TARGET_CH_MASK_FREQ.Visible = true;

                // 8 channel
                if (GetText(LB_CFG_REGION).Contains("AS")
                    || GetText(LB_CFG_REGION).Contains("EU_4")
                    || GetText(LB_CFG_REGION).Contains("KR")
                    || GetText(LB_CFG_REGION).Contains("RU")) {
                    PN_PERF_TXPOW_CHMASK.Visible = true;
                    set_ch_mask_max();
                }

                // editable 8 channel
                else if (GetText(LB_CFG_REGION).Contains("EU_8")
                    || GetText(LB_CFG_REGION).Contains("IN")) {
                    PN_PERF_TXPOW_CHMASK.Visible = true;
                    set_ch_mask_max();
                }

                // 72 channel
                else if (GetText(LB_CFG_REGION).Contains("US")
                    || GetText(LB_CFG_REGION).Contains("AU")
                    || GetText(LB_CFG_REGION).Contains("CN")) {
                    // The 72-channel regions hide the power/mask panel; all three groups call
                    // set_ch_mask_max either way.
                    PN_PERF_TXPOW_CHMASK.Visible = false;
                    set_ch_mask_max();
                }
                // Updated after set_ch_mask_max so that the link-ADR mask limit is set after the
                // mask limit.
                update_link_adr_mask_max();

                if (GetText(LB_CFG_REGION).Contains("EU_868")) {
                    // Each end-device region first sets the default multicast frequency, for
                    // example 869.525 for EU_868, and then runs its setup wrapper.
                    NUM_FUOTA_MC_FREQ.Value = 869.525M;
                    setup_region_op_n_ch_eu868();
                } else if (GetText(LB_CFG_REGION).Contains("EU_433")) {
                    NUM_FUOTA_MC_FREQ.Value = 434.665M;
                    setup_region_op_n_ch_eu433();
                } else if (GetText(LB_CFG_REGION).Contains("AS")) {
                    NUM_FUOTA_MC_FREQ.Value = 921.9M;
                    setup_region_op_n_ch_as923();
                } else if (GetText(LB_CFG_REGION).Contains("US")) {
                    NUM_FUOTA_MC_FREQ.Value = 923.3M;
                    setup_region_op_n_ch_us915();
                } else if (GetText(LB_CFG_REGION).Contains("AU")) {
                    NUM_FUOTA_MC_FREQ.Value = 923.3M;
                    setup_region_op_n_ch_au915();
                } else if (GetText(LB_CFG_REGION).Contains("CN")) {
                    NUM_FUOTA_MC_FREQ.Value = 505.3M;
                    setup_region_op_n_ch_cn470();
                } else if (GetText(LB_CFG_REGION).Contains("KR")) {
                    NUM_FUOTA_MC_FREQ.Value = 923.2M;
                    setup_region_op_n_ch_kr920();
                } else if (GetText(LB_CFG_REGION).Contains("IN")) {
                    NUM_FUOTA_MC_FREQ.Value = 866.55M;
                    setup_region_op_n_ch_in865();
                } else if (GetText(LB_CFG_REGION).Contains("RU")) {
                    NUM_FUOTA_MC_FREQ.Value = 869.1M;
                    setup_region_op_n_ch_ru864();
                }
            }

            //================================
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) {

                // 72 channel
                if (GetText(LB_CFG_REGION).Contains("US")) {
                    // Gateways in US, AU and CN disable the power/mask panel and hide the gateway
                    // channel-item panel before their lists are built.
                    PN_PERF_TXPOW_CHMASK.Enabled = false;

                    PN_GW_CH_LIST_ITEMS.Visible = false;

                    setup_region_op_n_ch_us915();
                }

                // 72 channel
                else if (GetText(LB_CFG_REGION).Contains("AU")) {
                    PN_PERF_TXPOW_CHMASK.Enabled = false;

                    PN_GW_CH_LIST_ITEMS.Visible = false;

                    setup_region_op_n_ch_au915();
                }

                // 72 CN
                else if (GetText(LB_CFG_REGION).Contains("CN")) {
                    PN_PERF_TXPOW_CHMASK.Enabled = false;

                    PN_GW_CH_LIST_ITEMS.Visible = false;
                    setup_region_op_n_ch_cn470();
                } else {

                    // Other gateway regions show and enable the power/mask panel and hide the
                    // target mask-frequency button.
                    BT_TARGET_CH_MASK_FREQ.Visible = false;
                    PN_PERF_TXPOW_CHMASK.Visible = true;
                    PN_PERF_TXPOW_CHMASK.Enabled = true;

                    if (CB_OTAA_ABP.Text.Contains("OTAA")) {
                        PN_GW_CH_LIST_ITEMS.Visible = false;

                        if (GetText(LB_CFG_REGION).Contains("EU_868")) {
                            // OTAA sets the mask to 2^n − 1, so the lowest n bits are all 1: n 8
                            // gives 255. For RU and IN the list routine then overwrites this with
                            // its own OTAA mask constant.
                            NUM_PERF_CH_MASK.Value = (decimal)(Math.Pow(2.0,
                                perf.gNUM_EU8_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_eu868();
                        } else if (GetText(LB_CFG_REGION).Contains("EU_433")) {
                            NUM_PERF_CH_MASK.Value = (decimal)(Math.Pow(2.0,
                                perf.gNUM_EU4_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_eu433();
                        } else if (GetText(LB_CFG_REGION).Contains("AS")) {
                            NUM_PERF_CH_MASK.Value = (decimal)(Math.Pow(2.0,
                                perf.gNUM_AS_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_as923();
                        } else if (GetText(LB_CFG_REGION).Contains("KR")) {
                            NUM_PERF_CH_MASK.Value = (decimal)(Math.Pow(2.0,
                                perf.gNUM_KR_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_kr920();
                        } else if (GetText(LB_CFG_REGION).Contains("IN")) {
                            NUM_PERF_CH_MASK.Value = (decimal)(Math.Pow(2.0,
                                perf.gNUM_IN_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_in865();
                        } else if (GetText(LB_CFG_REGION).Contains("RU")) {
                            NUM_PERF_CH_MASK.Value = (decimal)(Math.Pow(2.0,
                                perf.gNUM_RU_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_ru864();
                        }

                    } else {
                        // In ABP mode the gateway channel-item panel is shown and no region
                        // wrapper runs, so the list boxes are not rebuilt on this path.
                        PN_GW_CH_LIST_ITEMS.Visible = true;
                    }
                }
            }

            rwc.gChMaskChaging_flag = 0;

            // Visibility refresh and frequency save run only after the mask flag is cleared.
            show_ch_mask_and_rx2_freq_vis_in_perftab();

            save_variable_freq();

            // The labels are read from the rebuilt uplink list, so they must run after the region
            // wrapper; each NUM index selects a line of that list.
            set_newch_freq_value_text((int)MAC_1_NEWCH_NUM_INDEX.Value, LB_MAC_1_NEW_CH_FREQ);
            set_newch_freq_value_text((int)MAC_2_NEWCH_NUM_INDEX.Value, LB_MAC_2_NEW_CH_FREQ);
            set_newch_freq_value_text((int)MAC_3_NEWCH_NUM_INDEX.Value, LB_MAC_3_NEW_CH_FREQ);

            // Runs last, after the mask and lists are final; the guard is released right after it.
            filtout_target_mask_n_ckbox_with_ch_mask();
            rwc.gSetting_region_ch_info = 0;
        }

        /// <summary>
        /// Reads a frequency from the uplink list by line index and writes "FREQUENCY : " plus that
        /// value into the label.
        /// </summary>
        private void set_newch_freq_value_text(int index, Label LB) {
            String[] sDat;
            String[] sTmp;

            // The trailing "\n" of the last line leaves an empty final element, so an index
            // pointing past the real lines gives a blank frequency.
            sTmp = RTB_UL_CH_LISTUP.Text.Split("\n".ToCharArray());

            if (index < sTmp.Length) {
                // Splitting on single spaces turns "UL_CH_03  865.4025" into "UL_CH_03", "",
                // "865.4025", because of the double space, so the frequency is element 2.
                sDat = sTmp[index].Split(" ".ToCharArray());

                // Lines with fewer than three parts, such as the empty tail, give a label with no
                // value.
                if (sDat.Length > 2) {
                    LB.Text = "FREQUENCY : " + sDat[2];
                } else {
                    LB.Text = "FREQUENCY : ";
                }
            } else {
                LB.Text = "FREQUENCY : ";
            }
        }

        //------------------------------------------------------------------------
        //------------------------------------------------------------------------

        private double get_power_offset_ato_region(int REGION) {

            // The region index is used directly as the array position in perf.region_pwer_offset.
            return perf.region_pwer_offset[REGION];
        }

        #region "=== rctCHG Private definition ==="
        /// <summary>
        /// Colours the min control red when the target is below it and the max control red when the
        /// target is above it; equal values count as in range. For target 14, min 10 and max 13,
        /// only max turns red.
        /// </summary>
        private void check_invalid_perf_pow_range(NumericUpDown target, NumericUpDown min, NumericUpDown max) {
            if (target.Value < min.Value) {
                min.ForeColor = System.Drawing.Color.Red;
            } else { min.ForeColor = System.Drawing.Color.Black; }

            if (target.Value > max.Value) {
                max.ForeColor = System.Drawing.Color.Red;
            } else { max.ForeColor = System.Drawing.Color.Black; }
        }

        private void check_pow_target_range_valid_ato_mode() {
            // Range colouring applies only in the certification CW scenario; in any other scenario
            // all 16 min and max controls are reset to black, so stale red never remains.
            if (CB_PERF_TXPOW_SCENARIO.Text.Contains(perf.PERF_POW_TEST_CERTI_CW)) {
                for (int tmp = 0; tmp < 16; tmp++) {
                    check_invalid_perf_pow_range(perf.PerfPowTargetVal[tmp],
                                                         perf.PerfPowMinVal[tmp],
                                                         perf.PerfPowMaxVal[tmp]
                                                    );
                }
            } else {
                for (int tmp = 0; tmp < 16; tmp++) {
                    perf.PerfPowMinVal[tmp].ForeColor = System.Drawing.Color.Black;
                    perf.PerfPowMaxVal[tmp].ForeColor = System.Drawing.Color.Black;
                }
            }
        }

        /// <summary>
        /// Sets each of the 16 targets to its backed-up maximum plus the region offset; a backup of
        /// 14.0 with offset −2.0 gives 12.0.
        /// </summary>
        private void set_tx_pow_as_default_ato_region() {
            double offset = 0;
            offset = get_power_offset_ato_region(CB_LORA_REGION.SelectedIndex);
            // When gAtest_flag is set the targets are left as they are, but the range check below
            // still runs.
            if (rwc.gAtest_flag == 0) {  // disable when aging
                for (int iii = 0; iii < 16; iii++) {
                    set_decimal_val(perf.PerfPowTargetVal[iii], (decimal)(perf.LORA_PERF_POW_CH_CRI_MAX_BACKUP[iii] + offset));
                }
            }
            // Re-colours the limits against the new targets.
            check_pow_target_range_valid_ato_mode();
        }

        private void setup_region_params() {
            // Selects display mode 3 before the region setup, which rebuilds the channel lists.
            sel_perf_test_item_display_in_perftab(3);

            /*** change setting info *************/
            setup_region_ch_info();

            /*** Last info ***********************/
            if (rwc.gOpeningDutDataflag == 0) {
                // The current-work display is updated only when no DUT data is being opened.
                show_current_work(7);
            }
        }

        //------------------------------------------------------------------------
        //------------------------------------------------------------------------
        private void set_perf_per_rx1_all_unck_in_perftab() {

            // The item ranges are half-open: IDX_STT is included and IDX_END is not.
            for (Int32 tmp = perf.IDX_STT_OF_RX1; tmp < perf.IDX_END_OF_RX1; tmp++) {
                perf.PerfTestItemCK[tmp].Checked = false;
            }
            // A white top panel marks the group as not all ticked; the tick routines test for
            // black.
            PN_PERF_PER_RX1_CK_TOP.BackColor = Color.White;
        }

        private void set_perf_per_rx2_all_unck_in_perftab() {

            for (Int32 tmp = perf.IDX_STT_OF_RX2; tmp < perf.IDX_END_OF_RX2; tmp++) {
                perf.PerfTestItemCK[tmp].Checked = false;
            }
            PN_PERF_PER_RX2_CK_TOP.BackColor = Color.White;
        }

        private void set_perf_pow_all_unck_in_perftab() {

            for (Int32 tmp = perf.IDX_STT_OF_POW; tmp < perf.IDX_END_OF_POW; tmp++) {
                perf.PerfTestItemCK[tmp].Checked = false;
            }
            PN_PERF_TX_POW_CK_TOP.BackColor = Color.White;
            // The power group also clears its separate master checkbox.
            CK_PERF_TX_POW.Checked = false;
        }

        private void set_perf_ed_clk_all_unck_in_perftab() {

            // Returns with nothing changed, top panel and CK_PERF_CLK_IMM included, when the
            // checkbox array is shorter than the clock range end.
            if (perf.PerfTestItemCK.Length < perf.IDX_END_OF_CLK) return;

            for (Int32 tmp = perf.IDX_STT_OF_CLK; tmp < perf.IDX_END_OF_CLK; tmp++) {
                perf.PerfTestItemCK[tmp].Checked = false;
            }
            PN_PERF_ED_CLK_CK_TOP.BackColor = Color.White;
            CK_PERF_CLK_IMM.Checked = false;
        }

        /// <summary>
        /// The top panel colour works as a toggle: if it is not black, every visible and enabled
        /// item in the range is ticked; if it is black, the group is cleared and the panel set
        /// white.
        /// </summary>
        private void set_rx1_checkbox_top_in_perftab() {
            // gPerfRx1CheckChanging stays 1 while the items change and is reset to 0 once the
            // group is updated.
            rwc.gPerfRx1CheckChanging = 1;

            if (PN_PERF_PER_RX1_CK_TOP.BackColor != Color.Black) {
                for (int iii = perf.IDX_STT_OF_RX1; iii < perf.IDX_END_OF_RX1; iii++) {
                    // Hidden or disabled items are set to unchecked rather than left as they were.
                    perf.PerfTestItemCK[iii].Checked = (perf.PerfTestItemCK[iii].Visible
                        && perf.PerfTestItemCK[iii].Enabled);
                    myDebug_msg("set_rx1_checkbox_top_in_perftab() " + iii.ToString() + " " + perf.PerfTestItemCK[iii].Checked.ToString());
                }
            } else
                set_perf_per_rx1_all_unck_in_perftab();

            rwc.gPerfRx1CheckChanging = 0;

        }

        /// <summary>
        /// Same toggle as rx1 over the rx2 range, with its own changing flag; neither routine turns
        /// the panel black itself.
        /// </summary>
        private void set_rx2_checkbox_top_in_perftab() {
            rwc.gPerfRx2CheckChanging = 1;

            if (PN_PERF_PER_RX2_CK_TOP.BackColor != Color.Black) {
                for (int iii = perf.IDX_STT_OF_RX2; iii < perf.IDX_END_OF_RX2; iii++) {
                    perf.PerfTestItemCK[iii].Checked = (perf.PerfTestItemCK[iii].Visible
                        && perf.PerfTestItemCK[iii].Enabled);
                    myDebug_msg("set_rx2_checkbox_top_in_perftab() " + iii.ToString() + " " + perf.PerfTestItemCK[iii].Checked.ToString());
                }
            } else
                set_perf_per_rx2_all_unck_in_perftab();

            rwc.gPerfRx2CheckChanging = 0;


        }

        /// <summary>
        /// Unlike rx1 and rx2, this toggle turns the panel black and ticks CK_PERF_TX_POW after
        /// ticking, so the next call clears the group.
        /// </summary>
        private void set_txpow_checkbox_top_in_perftab() {

            if (PN_PERF_TX_POW_CK_TOP.BackColor != Color.Black) {
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) {
                    for (int iii = perf.IDX_STT_OF_POW; iii < perf.IDX_END_OF_POW; iii++) {
                        // End devices tick every visible and enabled power item.
                        perf.PerfTestItemCK[iii].Checked = (perf.PerfTestItemCK[iii].Visible
                            && perf.PerfTestItemCK[iii].Enabled);
                        myDebug_msg("set_txpow_checkbox_top_in_perftab() " + iii.ToString() + " " + perf.PerfTestItemCK[iii].Checked.ToString());
                    }
                } else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE")) {
                    for (int iii = perf.IDX_STT_OF_POW; iii < perf.IDX_END_OF_POW; iii++) {
                        // Gateways tick only the first power item and untick the rest.
                        perf.PerfTestItemCK[iii].Checked = (iii == perf.IDX_STT_OF_POW) ? (true) : (false);
                    }
                }
                // The panel turns black even when the device type matches neither branch and no
                // item changed.
                PN_PERF_TX_POW_CK_TOP.BackColor = Color.Black;
                CK_PERF_TX_POW.Checked = true;
            } else
                set_perf_pow_all_unck_in_perftab();
        }

        private void set_ed_clk_checkbox_top_in_perftab() {

            // Only "END DEVICE" ticks clock items; any other type just turns the panel black and
            // ticks CK_PERF_CLK_IMM. This path has no array-length check, unlike the untick
            // routine.
            if (PN_PERF_ED_CLK_CK_TOP.BackColor != Color.Black) {
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) {
                    int tmp = 0;
                    for (int iii = 0; iii < perf.IDX_END_OF_CLK - perf.IDX_STT_OF_CLK; iii++) {
                        // iii counts from 0 within the clock range and tmp is the array position;
                        // the debug message logs the relative iii.
                        tmp = iii + perf.IDX_STT_OF_CLK;
                        perf.PerfTestItemCK[tmp].Checked = (perf.PerfTestItemCK[tmp].Visible
                            && perf.PerfTestItemCK[tmp].Enabled);
                        myDebug_msg("set_ed_clk_checkbox_top_in_perftab() " + iii.ToString() + " " + perf.PerfTestItemCK[tmp].Checked.ToString());
                    }
                }
                PN_PERF_ED_CLK_CK_TOP.BackColor = Color.Black;
                CK_PERF_CLK_IMM.Checked = true;
            } else
                set_perf_ed_clk_all_unck_in_perftab();
        }
        #endregion
        //------------------------------------------------------------------------
    }
}
