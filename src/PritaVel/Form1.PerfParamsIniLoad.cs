/*
 * Reads the saved performance-test settings of the current project's device under test from its
 * ini file and spreads them over the shared perf tables and the form's controls. A single method
 * does the work in a fixed order: guard checks, open the file, raise the opening flag, branch on
 * the device-type and class label texts to fill the matching sections, read the channel masks that
 * apply to every device, copy each block's testing values into its tested copy and back onto the
 * screen, then load the test-item check boxes. The closing steps read the sync option, recheck the
 * item states, refresh what is enabled and visible, and restore the opening flag. Values flow
 * between the ini sections, the perf arrays and the controls, so the order of reads, copies and
 * refreshes matters.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Runtime.InteropServices;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Takes no arguments and returns nothing; all results land in perf fields and form
        /// controls. If the project or device check fails, or the settings file cannot be opened,
        /// it returns early and leaves every value and flag as it was.
        /// </summary>
        private void open_ini_perf_parm()
        {
            // This guard runs before ext_min_max_class_b_freq or any file access, so an invalid
            // project or device changes nothing at all.
            if (INVALID_PRJ_DUT())
            {
                return;
            }
            // Runs before the file is opened and before any Class B keys are read, so whatever it
            // sets up is already in place when the ping values arrive.
            ext_min_max_class_b_freq();

            ini pf = new ini();

            // open ini file

            try
            {
                // Any exception while opening the file is swallowed and the method returns at
                // once. No flag has been changed yet, so nothing needs restoring.
                pf.INIFile(DUT_PARAMS_FNAME_STR());
            }
            catch (Exception e5)
            {
                return;
            }

            // Saves the current opening state so the closing step can put it back instead of
            // forcing a fixed value.
            int org_stts = dorribex.gOpeningDutDataflag;

            try
            {
                // Held at 1 while the saved values are pushed into controls and perf tables, and
                // only put back to org_stts in the final lines.
                dorribex.gOpeningDutDataflag = 1;

                // Shared holder for every numeric read below: each value is read as a double and
                // then handed to set_decimal_val or set_combobx_sel.
                double tmp_n = 0;

                // Matching is by substring of the label text. The end-device and gateway checks
                // are two separate ifs, so a label containing both texts would run both blocks.
                try
                {
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    // Classes are tested in the order B, C, A, and the first match wins. Class
                    // text that matches none of them reads no class-specific section, though the
                    // mask and check-box reads further down still run.
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        // Per-index keys have no padding, so i = 3 reads POW_START_3 and
                        // SENSE_CRI_3. Step, count, target PER and packet count live only in
                        // element 0 of their arrays.
                        for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                        {
                            // Each read passes the array's present entry as its default argument.
                            perf.LORA_PERF_PING_TESTING_POW_START[i] = pf.IniReadValue("PING_PER", "POW_START_" + i, perf.LORA_PERF_PING_TESTING_POW_START[i]);
                            perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[i] = pf.IniReadValue("PING_PER", "SENSE_CRI_" + i, perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[i]);
                        }
                        perf.LORA_PERF_PING_TESTING_POW_STEP[0] = pf.IniReadValue("PING_PER", "POW_STEP", perf.LORA_PERF_PING_TESTING_POW_STEP[0]);
                        perf.LORA_PERF_PING_TESTING_NUM_POW[0] = pf.IniReadValue("PING_PER", "POW_NUMS", perf.LORA_PERF_PING_TESTING_NUM_POW[0]);
                        perf.LORA_PERF_PING_TESTING_TARGET_PER[0] = pf.IniReadValue("PING_PER", "TRGT_PER", perf.LORA_PERF_PING_TESTING_TARGET_PER[0]);
                        perf.LORA_PERF_PING_TESTING_NUM_PACKET[0] = pf.IniReadValue("PING_PER", "PKT_NUMs", perf.LORA_PERF_PING_TESTING_NUM_PACKET[0]);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                        {
                            perf.LORA_PERF_RXC_TESTING_POW_START[i] = pf.IniReadValue("RXC_PER", "POW_START_" + i, perf.LORA_PERF_RXC_TESTING_POW_START[i]);
                            perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[i] = pf.IniReadValue("RXC_PER", "SENSE_CRI_" + i, perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[i]);
                        }
                        perf.LORA_PERF_RXC_TESTING_POW_STEP[0] = pf.IniReadValue("RXC_PER", "POW_STEP", perf.LORA_PERF_RXC_TESTING_POW_STEP[0]);
                        perf.LORA_PERF_RXC_TESTING_NUM_POW[0] = pf.IniReadValue("RXC_PER", "POW_NUMS", perf.LORA_PERF_RXC_TESTING_NUM_POW[0]);
                        perf.LORA_PERF_RXC_TESTING_TARGET_PER[0] = pf.IniReadValue("RXC_PER", "TRGT_PER", perf.LORA_PERF_RXC_TESTING_TARGET_PER[0]);
                        perf.LORA_PERF_RXC_TESTING_NUM_PACKET[0] = pf.IniReadValue("RXC_PER", "PKT_NUMs", perf.LORA_PERF_RXC_TESTING_NUM_PACKET[0]);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        // Class A also loads the receive path loss and payload length straight
                        // into their numeric controls, passing the controls' current values
                        // converted to double as defaults.
                        tmp_n = pf.IniReadValue("RX1_PER", "PLOSS", (double)NUM_RF_PATHLOSS.Value);
                        set_decimal_val(NUM_RF_PATHLOSS, tmp_n);

                        tmp_n = pf.IniReadValue("RX1_PER", "PL_LENG", (double)NUM_PERF_PL_LENGTH.Value);
                        set_decimal_val(NUM_PERF_PL_LENGTH, tmp_n);

                        // The RX1 target mask is a plain perf field with no control involved here.
                        perf.gPERF_PER_ED_TARGET_MASK_VAL = pf.IniReadValue("RX1_PER", "PER_TMASK", perf.gPERF_PER_ED_TARGET_MASK_VAL);

                        // Same key pattern as the ping and Class C sections, under section
                        // RX1_PER.
                        for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                        {
                            perf.LORA_PERF_RX1_TESTING_POW_START[i] = pf.IniReadValue("RX1_PER", "POW_START_" + i, perf.LORA_PERF_RX1_TESTING_POW_START[i]);
                            perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[i] = pf.IniReadValue("RX1_PER", "SENSE_CRI_" + i, perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[i]);
                        }
                        perf.LORA_PERF_RX1_TESTING_POW_STEP[0] = pf.IniReadValue("RX1_PER", "POW_STEP", perf.LORA_PERF_RX1_TESTING_POW_STEP[0]);
                        perf.LORA_PERF_RX1_TESTING_NUM_POW[0] = pf.IniReadValue("RX1_PER", "POW_NUMS", perf.LORA_PERF_RX1_TESTING_NUM_POW[0]);
                        perf.LORA_PERF_RX1_TESTING_TARGET_PER[0] = pf.IniReadValue("RX1_PER", "TRGT_PER", perf.LORA_PERF_RX1_TESTING_TARGET_PER[0]);
                        perf.LORA_PERF_RX1_TESTING_NUM_PACKET[0] = pf.IniReadValue("RX1_PER", "PKT_NUMs", perf.LORA_PERF_RX1_TESTING_NUM_PACKET[0]);

                        // The scenario is read from the file only when the tested version string
                        // contains one of these two texts. For any other version the combo box is
                        // forced to its first entry. In both branches perf.CB_PERF_PER_SCENARIO
                        // ends up holding the same index as the combo box.
                        if (perf.PERF_TESTED_WAN_VER_STR.Contains("1.0.2") || perf.PERF_TESTED_WAN_VER_STR.Contains("1.0.3"))
                        {
                            // The saved index goes straight into SelectedIndex. An index outside
                            // the item list throws, and the catch around the end-device block then
                            // skips the rest of that block.
                            CB_PERF_PER_SCENARIO.SelectedIndex = pf.IniReadValue("RX1_PER", "SCENARIO", CB_PERF_PER_SCENARIO.SelectedIndex);
                            CB_PERF_PER_SCENARIO.Text = CB_PERF_PER_SCENARIO.Items[CB_PERF_PER_SCENARIO.SelectedIndex].ToString();
                            perf.CB_PERF_PER_SCENARIO = CB_PERF_PER_SCENARIO.SelectedIndex;
                        }
                        else
                        {
                            CB_PERF_PER_SCENARIO.SelectedIndex = 0;
                            CB_PERF_PER_SCENARIO.Text = CB_PERF_PER_SCENARIO.Items[CB_PERF_PER_SCENARIO.SelectedIndex].ToString();
                            perf.CB_PERF_PER_SCENARIO = CB_PERF_PER_SCENARIO.SelectedIndex;
                        }

                        // rx2

                        NUM_CFG_RX2_FREQ.Value = (decimal)pf.IniReadValue("RX2_PER", "RX2_FREQ", perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex]);

                        // RX2 entries fall back to the RX1 values loaded just above, not to their
                        // own previous contents. So when the file has RX1 keys but no RX2 keys,
                        // both tables get the same start powers and criteria.
                        for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                        {
                            perf.LORA_PERF_RX2_TESTING_POW_START[i] = pf.IniReadValue("RX2_PER", "POW_START_" + i, perf.LORA_PERF_RX1_TESTING_POW_START[i]);
                            perf.LORA_PERF_RX2_TESTING_SENS_CRITERIA[i] = pf.IniReadValue("RX2_PER", "SENSE_CRI_" + i, perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[i]);
                        }
                        perf.LORA_PERF_RX2_TESTING_POW_STEP[0] = pf.IniReadValue("RX2_PER", "POW_STEP", perf.LORA_PERF_RX2_TESTING_POW_STEP[0]);
                        perf.LORA_PERF_RX2_TESTING_NUM_POW[0] = pf.IniReadValue("RX2_PER", "POW_NUMS", perf.LORA_PERF_RX2_TESTING_NUM_POW[0]);
                        perf.LORA_PERF_RX2_TESTING_TARGET_PER[0] = pf.IniReadValue("RX2_PER", "TRGT_PER", perf.LORA_PERF_RX2_TESTING_TARGET_PER[0]);
                        perf.LORA_PERF_RX2_TESTING_NUM_PACKET[0] = pf.IniReadValue("RX2_PER", "PKT_NUMs", perf.LORA_PERF_RX2_TESTING_NUM_PACKET[0]);

                        // Runs again after the mask and commit steps further down, so the RX2
                        // frequency is stored both before and after those changes.
                        save_rx2_freq_to_mem_in_perftab();

                        // ed_txpow params
                        for (int i = 0; i < perf.IDX_END_OF_POW - perf.IDX_STT_OF_POW; i++)
                        {
                            // The ED_POW section reuses the RX key names: POW_START_i holds the
                            // maximum criterion and SENSE_CRI_i the minimum. The loop count is the
                            // width of the power-item range; for example, if IDX_STT_OF_POW were
                            // 10 and IDX_END_OF_POW 16, indices 0 to 5 would be read.
                            perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[i] = pf.IniReadValue("ED_POW", "POW_START_" + i, perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[i]);
                            perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[i] = pf.IniReadValue("ED_POW", "SENSE_CRI_" + i, perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[i]);
                        }
                        // The CW frequency, timeout, path loss and packet count are read into
                        // their controls one by one, each using the control's current value as its
                        // default.
                        tmp_n = pf.IniReadValue("ED_POW", "TXPOW_CW_FREQ", (double)NUM_PERF_CW_FREQ.Value);
                        set_decimal_val(NUM_PERF_CW_FREQ, tmp_n);

                        tmp_n = pf.IniReadValue("ED_POW", "TXPOW_CW_TOUT", (double)NUM_PERF_CW_TOUT.Value);
                        set_decimal_val(NUM_PERF_CW_TOUT, tmp_n);

                        tmp_n = pf.IniReadValue("ED_POW", "TXPOW_PLOSS", (double)NUM_PERF_TXPOW_PATH_LOSS.Value);
                        set_decimal_val(NUM_PERF_TXPOW_PATH_LOSS, tmp_n);

                        tmp_n = pf.IniReadValue("ED_POW", "TXPOW_PKT", (double)NUM_PERF_TXPOW_PKT.Value);
                        set_decimal_val(NUM_PERF_TXPOW_PKT, tmp_n);

                        // The read is a double but is cast to int before it selects an entry, so
                        // the combo-box index is rounded toward zero.
                        tmp_n = pf.IniReadValue("ED_POW", "TXPOW_MODE", CB_PERF_TXPOW_SCENARIO.SelectedIndex);
                        set_combobx_sel(CB_PERF_TXPOW_SCENARIO, (int)tmp_n);

                        // The uplink data-rate reset runs before the saved index is applied, and
                        // save_ul_dr_selected_index runs after it. The stored selection is
                        // therefore the one loaded from the file, not whatever the reset left
                        // behind.
                        reset_ul_dr_default_ato_resion_in_mem();
                        tmp_n = pf.IniReadValue("ED_POW", "TXPOW_DR", CB_PERF_TXPOW_DR.SelectedIndex);
                        set_combobx_sel(CB_PERF_TXPOW_DR, (int)tmp_n);
                        save_ul_dr_selected_index(CB_PERF_TXPOW_DR);

                        // The target mask is read before the per-item target powers.
                        perf.gPERF_POW_ED_TARGET_MASK_VAL = pf.IniReadValue("ED_POW", "POW_TMASK", perf.gPERF_POW_ED_TARGET_MASK_VAL);

                        // Key names are TXPOW_TARGET_ followed by an unpadded index, so i = 2
                        // reads TXPOW_TARGET_2. Each loaded value is written into the numeric
                        // control held in perf.PerfPowTargetVal.
                        for (int i = 0; i < (perf.IDX_END_OF_POW - perf.IDX_STT_OF_POW); i++)
                        {
                            set_decimal_val(perf.PerfPowTargetVal[i], (decimal)pf.IniReadValue("ED_POW",
                                "TXPOW_TARGET_" + i.ToString(), (double)perf.PerfPowTargetVal[i].Value));
                        }
                        perf.gPERF_POW_ED_TARGET_MASK_VAL = pf.IniReadValue("ED_POW", "POW_TMASK", perf.gPERF_POW_ED_TARGET_MASK_VAL);

                        // Collects a text dump of the clock values; it is shown only when the
                        // debug-window box is ticked.
                        string rd_vav = "";


                        // ed_clk
                        for (int i = 0; i < (perf.IDX_END_OF_CLK - perf.IDX_STT_OF_CLK); i++)
                        {
                            set_decimal_val(perf.PerfClkPowVal[i], (decimal)pf.IniReadValue("ED_CLK",
                                "ClkPow_" + i.ToString("D2"), (double)perf.PerfClkPowVal[i].Value));

                            set_decimal_val(perf.PerfClkCriVal[i], (decimal)pf.IniReadValue("ED_CLK",
                                "ClkCri_" + i.ToString("D2"), (double)perf.PerfClkCriVal[i].Value));

                            rd_vav += String.Format("clkpow{0:D2}=", i) + perf.PerfClkPowVal[i].Value.ToString() + "\n";
                            rd_vav += String.Format("clkcri{0:D2}=", i) + perf.PerfClkCriVal[i].Value.ToString() + "\n";

                            // The tested and testing arrays read the same key, so both always end
                            // up equal. With the sync box ticked, the default argument for every
                            // index is element 0 instead of the entry's own value.
                            if (CK_CLK_OFS_SYNC_PARAM.Checked == true)
                            {
                                // Example with sync ticked: if STEP_05 is read, entry 5 takes its
                                // value; the default passed for it is element 0.
                                perf.LORA_PERF_CLK_TESTED_STEP_OFS[i] =  pf.IniReadValue("ED_CLK", "STEP_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTED_STEP_OFS[0]);
                                perf.LORA_PERF_CLK_TESTING_STEP_OFS[i] = pf.IniReadValue("ED_CLK", "STEP_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTING_STEP_OFS[0]);
                                perf.LORA_PERF_CLK_TESTED_NUM_PKT[i] =   pf.IniReadValue("ED_CLK", "PKT_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTED_NUM_PKT[0]);
                                perf.LORA_PERF_CLK_TESTING_NUM_PKT[i] =  pf.IniReadValue("ED_CLK", "PKT_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTING_NUM_PKT[0]);
                                perf.LORA_PERF_CLK_TESTED_TARGET_PER[i] = pf.IniReadValue("ED_CLK", "TARGET_PER_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTED_TARGET_PER[0]);
                                perf.LORA_PERF_CLK_TESTING_TARGET_PER[i] =  pf.IniReadValue("ED_CLK", "TARGET_PER_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTING_TARGET_PER[0]);
                            }
                            else
                            {
                                // With sync unticked, each entry's own previous value is passed as
                                // its default.
                                perf.LORA_PERF_CLK_TESTED_STEP_OFS[i]   = pf.IniReadValue("ED_CLK", "STEP_"+i.ToString("D2"), perf.LORA_PERF_CLK_TESTED_STEP_OFS[i]);
                                perf.LORA_PERF_CLK_TESTING_STEP_OFS[i] = pf.IniReadValue("ED_CLK", "STEP_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTING_STEP_OFS[i]);
                                perf.LORA_PERF_CLK_TESTED_NUM_PKT[i]    = pf.IniReadValue("ED_CLK", "PKT_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTED_NUM_PKT[i]);
                                perf.LORA_PERF_CLK_TESTING_NUM_PKT[i]   = pf.IniReadValue("ED_CLK", "PKT_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTING_NUM_PKT[i]);
                                perf.LORA_PERF_CLK_TESTED_TARGET_PER[i] = pf.IniReadValue("ED_CLK", "TARGET_PER_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTED_TARGET_PER[i]);
                                perf.LORA_PERF_CLK_TESTING_TARGET_PER[i] = pf.IniReadValue("ED_CLK", "TARGET_PER_" + i.ToString("D2"), perf.LORA_PERF_CLK_TESTING_TARGET_PER[i]);
                            }

                            rd_vav += String.Format("step{0}=", i) + perf.LORA_PERF_CLK_TESTED_STEP_OFS[i].ToString() + "\n";
                            rd_vav += String.Format("pkt{0:D2}=", i) + perf.LORA_PERF_CLK_TESTED_NUM_PKT[i].ToString() + "\n";

                            // Read back from the controls after set_decimal_val has run, so the
                            // tested and testing power and criterion arrays match what the clock
                            // controls hold.
                            perf.LORA_PERF_CLK_TESTED_POW_VAL[i] = (double)perf.PerfClkPowVal[i].Value;
                            perf.LORA_PERF_CLK_TESTED_CRI_VAL[i] = (double)perf.PerfClkCriVal[i].Value;

                            perf.LORA_PERF_CLK_TESTING_POW_VAL[i] = (double)perf.PerfClkPowVal[i].Value;
                            perf.LORA_PERF_CLK_TESTING_CRI_VAL[i] = (double)perf.PerfClkCriVal[i].Value;
                        }
                        // The clock scenario and mask are plain perf fields with no controls
                        // involved.
                        perf.CB_PERF_ED_CLK_SCENARIO = pf.IniReadValue("ED_CLK", "SCENARIO", perf.CB_PERF_ED_CLK_SCENARIO);
                        perf.gPERF_CLK_ED_TARGET_MASK_VAL = pf.IniReadValue("ED_CLK", "TMASK", perf.gPERF_CLK_ED_TARGET_MASK_VAL);

                        // The start offset is read once into the testing array and then copied to
                        // the tested array, so both hold one value.
                        perf.LORA_PERF_CLK_TESTING_START_OFS[0] = pf.IniReadValue("ED_CLK", "START", perf.LORA_PERF_CLK_TESTING_START_OFS[0]);
                        perf.LORA_PERF_CLK_TESTED_START_OFS[0] = perf.LORA_PERF_CLK_TESTING_START_OFS[0];


                        rd_vav += "scene=" + perf.CB_PERF_ED_CLK_SCENARIO.ToString() + "\n";
                        rd_vav += "mask=" + perf.gPERF_CLK_ED_TARGET_MASK_VAL.ToString() + "\n";
                        rd_vav += "start=" + perf.LORA_PERF_CLK_TESTING_START_OFS[0].ToString() + "\n";

                        // The dump is built on every load but only displayed in a message box when
                        // this box is ticked.
                        if (CK_SHOW_DEBUG_WIN.Checked == true)
                        {
                            MessageBox.Show("open_ini_perf_param() opening_ed_clk\n" + rd_vav);
                        }

                    }
                }
                }
                catch (Exception e6)
                {
                    myDebug_msg("reading err open_ini_perf_parm() " + e6.Message);
                }

                // Unlike the end-device block, every read here has its own empty catch. A failed
                // read or control update skips only that one item and loading carries on.
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    // The loop runs once per base channel, gBASE_CH_NUM times; if one index fails,
                    // the empty catch drops all the remaining channels.
                    try { for (int i = 0; i < gBASE_CH_NUM; i++)
                        {
                            perf.LORA_PERF_GW_TESTING_POW_START[i] = pf.IniReadValue("GW_PER", "POW_START_" + i, perf.LORA_PERF_GW_TESTING_POW_START[i]);
                            perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[i] = pf.IniReadValue("GW_PER", "SENSE_CRI_" + i, perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[i]);
                        }
                    } catch { }
                    // As in the end-device sections, only element 0 holds step, count, target PER
                    // and packet count.
                    try { perf.LORA_PERF_GW_TESTING_POW_STEP[0] = pf.IniReadValue("GW_PER", "POW_STEP", perf.LORA_PERF_GW_TESTING_POW_STEP[0]); } catch { }
                    try { perf.LORA_PERF_GW_TESTING_NUM_POW[0] = pf.IniReadValue("GW_PER", "POW_NUMS", perf.LORA_PERF_GW_TESTING_NUM_POW[0]); } catch { }
                    try { perf.LORA_PERF_GW_TESTING_TARGET_PER[0] = pf.IniReadValue("GW_PER", "TRGT_PER", perf.LORA_PERF_GW_TESTING_TARGET_PER[0]); } catch { }
                    try { perf.LORA_PERF_GW_TESTING_NUM_PACKET[0] = pf.IniReadValue("GW_PER", "PKT_NUMs", perf.LORA_PERF_GW_TESTING_NUM_PACKET[0]); } catch { }

                    // These three power values are single fields, not arrays.
                    try { perf.LORA_PERF_GW_TESTING_POW_CRI_MAX = pf.IniReadValue("GW_POW", "CRI_MAX", perf.LORA_PERF_GW_TESTING_POW_CRI_MAX); } catch { }
                    try { perf.LORA_PERF_GW_TESTING_POW_CRI_MIN = pf.IniReadValue("GW_POW", "CRI_MIN", perf.LORA_PERF_GW_TESTING_POW_CRI_MIN); } catch { }
                    try { perf.LORA_PERF_GW_TESTING_NUM_POW_PKT = pf.IniReadValue("GW_POW", "NUM_PKT", perf.LORA_PERF_GW_TESTING_NUM_POW_PKT); } catch { }

                    // Runs after GW_PER and GW_POW are stored but before the NRT values are read,
                    // so only those two sections are reflected by this call.
                    try { set_gwt_per_value_from_testing_mem(); } catch { }

                    // nrt params
                    try { tmp_n = pf.IniReadValue("GW_NRT", "F0", (double)NUM_GWT_NRT_FREQ_0.Value);
                        set_decimal_val(NUM_GWT_NRT_FREQ_0, tmp_n);
                        myDebug_msg("reading nrt F0=" + NUM_GWT_NRT_FREQ_0.Value.ToString());
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "F1", (double)NUM_GWT_NRT_FREQ_1.Value);
                        set_decimal_val(NUM_GWT_NRT_FREQ_1, tmp_n);
                        myDebug_msg("reading nrt F1=" + NUM_GWT_NRT_FREQ_1.Value.ToString());
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "F2", (double)NUM_GWT_NRT_FREQ_2.Value);
                        set_decimal_val(NUM_GWT_NRT_FREQ_2, tmp_n);
                        myDebug_msg("reading nrt F2=" + NUM_GWT_NRT_FREQ_2.Value.ToString());
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "F3", (double)NUM_GWT_NRT_FREQ_3.Value);
                        set_decimal_val(NUM_GWT_NRT_FREQ_3, tmp_n);
                        myDebug_msg("reading nrt F3=" + NUM_GWT_NRT_FREQ_3.Value.ToString());
                    } catch { }

                    // The transmit interval and automatic transmit-power start, step and count are
                    // read into their controls, each guarded on its own.
                    try { tmp_n = pf.IniReadValue("GW_NRT", "TI", (double)NUM_GW_TX_INTV.Value);
                        set_decimal_val(NUM_GW_TX_INTV, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "TX_POW_START", (double)NUM_GW_AUTO_TX_POW_START.Value);
                        set_decimal_val(NUM_GW_AUTO_TX_POW_START, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "TX_POW_STEP", (double)NUM_GW_AUTO_TX_POW_STEP.Value);
                        set_decimal_val(NUM_GW_AUTO_TX_POW_STEP, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "TX_POW_NUMS", (double)NUM_GW_AUTO_TX_POW_NUMS.Value);
                        set_decimal_val(NUM_GW_AUTO_TX_POW_NUMS, tmp_n);
                    } catch { }

                    // The packet counts for the power table, RSSI, sensitivity and
                    // frequency-offset tests follow the same guarded pattern.
                    try { tmp_n = pf.IniReadValue("GW_NRT", "TX_POW_PKTS", (double)NUM_GW_TX_POW_TABLE_PKT.Value);
                        set_decimal_val(NUM_GW_TX_POW_TABLE_PKT, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "RSSI_NUM_PKT", (double)NUM_GW_RSSI_NUM_PKT.Value);
                        set_decimal_val(NUM_GW_RSSI_NUM_PKT, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "SENS_NUM_PKT", (double)NUM_GW_SENS_NUM_PKT.Value);
                        set_decimal_val(NUM_GW_SENS_NUM_PKT, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "FOFS_NUM_PKT", (double)NUM_GW_FOFS_NUM_PKT.Value);
                        set_decimal_val(NUM_GW_FOFS_NUM_PKT, tmp_n);
                    } catch { }

                    /* cw interferen */
                    try { tmp_n = pf.IniReadValue("GW_NRT", "WANT_PLOSS", (double)NUM_GW_WANT_PLOSS.Value);
                        set_decimal_val(NUM_GW_WANT_PLOSS, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "INTF_PLOSS", (double)NUM_CW_INF_UNWANT_PLOSS.Value);
                        set_decimal_val(NUM_CW_INF_UNWANT_PLOSS, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_PL_SIZE", (double)NUM_CW_INF_PL_SIZE.Value);
                        set_decimal_val(NUM_CW_INF_PL_SIZE, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_NUM_PKT", (double)NUM_CW_INF_NUM_PKT.Value);
                        set_decimal_val(NUM_CW_INF_NUM_PKT, tmp_n);
                    } catch { }


                    // Each setting has its own key and control, and a failure on one leaves the
                    // rest still loading.
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_SF7", (double)NUM_CW_INF_POWER_SF7.Value);
                        set_decimal_val(NUM_CW_INF_POWER_SF7, tmp_n);
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_SF8", (double)NUM_CW_INF_POWER_SF8.Value);
                        set_decimal_val(NUM_CW_INF_POWER_SF8, tmp_n);
                    } catch { }

                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_SF9", (double)NUM_CW_INF_POWER_SF9.Value);
                        set_decimal_val(NUM_CW_INF_POWER_SF9, tmp_n);
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_SF10", (double)NUM_CW_INF_POWER_SF10.Value);
                        set_decimal_val(NUM_CW_INF_POWER_SF10, tmp_n);
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_SF11", (double)NUM_CW_INF_POWER_SF11.Value);
                        set_decimal_val(NUM_CW_INF_POWER_SF11, tmp_n);
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_SF12", (double)NUM_CW_INF_POWER_SF12.Value);
                        set_decimal_val(NUM_CW_INF_POWER_SF12, tmp_n);
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_SF8_500", (double)NUM_CW_INF_POWER_SF8_500.Value);
                        set_decimal_val(NUM_CW_INF_POWER_SF8_500, tmp_n);
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_SF7_250", (double)NUM_CW_INF_POWER_SF7_250.Value);
                        set_decimal_val(NUM_CW_INF_POWER_SF7_250, tmp_n);
                    } catch { }
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_FSK", (double)NUM_CW_INF_POWER_FSK.Value);
                        set_decimal_val(NUM_CW_INF_POWER_FSK, tmp_n);
                    } catch { }
                    // Target PER for the interference test, read in the same guarded way.
                    try { tmp_n = pf.IniReadValue("GW_NRT", "CW_TPER", (double)NUM_CW_INF_TARGET_PER.Value);
                        set_decimal_val(NUM_CW_INF_TARGET_PER, tmp_n);
                    } catch { }

                    // One try covers both nested loops, so the first exception ends every
                    // remaining frequency read for every channel.
                    try
                    {
                        // Keys combine both indices, so cha_s = 1 and ch_s = 2 read TX_DF_1_2 and
                        // RX_DF_1_2. The transmit frequency is stored by ch_s alone, so each pass
                        // over cha_s overwrites it and the read for the last cha_s is what
                        // remains.
                        for (int cha_s = 0; cha_s < gBASE_CH_NUM; cha_s++)
                        {
                            for (int ch_s = 0; ch_s < perf.GW_AUTO_NUM_FREQ; ch_s++)
                            {
                                // The region label is matched by substring in the order US, AU,
                                // EU_868, EU_433, AS, CN, KR, IN, RU. A label matching none of
                                // them leaves both frequency tables untouched.
                                if (GetText(LB_CFG_REGION).Contains("US"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_US[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    // Only US and AU have two-dimensional receive defaults indexed
                                    // by both channel and frequency. The later regions index their
                                    // defaults by ch_s alone, so every base channel gets the same
                                    // default list.
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_US[cha_s, ch_s]);
                                    // Receive frequencies are stored as float, so the double read
                                    // is narrowed.
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                                else if (GetText(LB_CFG_REGION).Contains("AU"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_AU[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_AU[cha_s, ch_s]);
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                                else if (GetText(LB_CFG_REGION).Contains("EU_868"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_EU8[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_EU8[ch_s]);
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                                else if (GetText(LB_CFG_REGION).Contains("EU_433"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_EU4[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_EU4[ch_s]);
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                                else if (GetText(LB_CFG_REGION).Contains("AS"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_AS[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_AS[ch_s]);
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                                else if (GetText(LB_CFG_REGION).Contains("CN"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_CN[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_CN[ch_s]);
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                                else if (GetText(LB_CFG_REGION).Contains("KR"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_KR[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_KR[ch_s]);
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                                else if (GetText(LB_CFG_REGION).Contains("IN"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_IN[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_IN[ch_s]);
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                                else if (GetText(LB_CFG_REGION).Contains("RU"))
                                {
                                    tmp_n = pf.IniReadValue("GW_NRT", "TX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqDlDefault_RU[ch_s]);
                                    perf.gGwtNrtTxFreq[ch_s] = tmp_n;
                                    tmp_n = pf.IniReadValue("GW_NRT", "RX_DF_" + cha_s + "_" + ch_s, perf.gGwtNrtFreqUlDefault_RU[ch_s]);
                                    perf.gGwtNrtRxFreq[cha_s, ch_s] = (float)tmp_n;
                                }
                            }
                        }
                    }
                    catch { }
                }
                // Mask values are read for every device type, outside the type branches. Each of
                // the six masks goes through set_decimal_val from a double.
                tmp_n = pf.IniReadValue("MASK_VAL", "MASK_VAL_0", (double)NUM_RF_CH_MASK_0.Value);
                set_decimal_val(NUM_RF_CH_MASK_0, tmp_n);

                tmp_n = pf.IniReadValue("MASK_VAL", "MASK_VAL_1", (double)NUM_RF_CH_MASK_1.Value);
                set_decimal_val(NUM_RF_CH_MASK_1, tmp_n);

                tmp_n = pf.IniReadValue("MASK_VAL", "MASK_VAL_2", (double)NUM_RF_CH_MASK_2.Value);
                set_decimal_val(NUM_RF_CH_MASK_2, tmp_n);

                tmp_n = pf.IniReadValue("MASK_VAL", "MASK_VAL_3", (double)NUM_RF_CH_MASK_3.Value);
                set_decimal_val(NUM_RF_CH_MASK_3, tmp_n);

                tmp_n = pf.IniReadValue("MASK_VAL", "MASK_VAL_4", (double)NUM_RF_CH_MASK_4.Value);
                set_decimal_val(NUM_RF_CH_MASK_4, tmp_n);

                tmp_n = pf.IniReadValue("MASK_VAL", "MASK_VAL_5", (double)NUM_RF_CH_MASK_5.Value);
                set_decimal_val(NUM_RF_CH_MASK_5, tmp_n);

                // Runs only once all six masks are set, so the uplink channel list is rebuilt from
                // the complete new mask set rather than after each change.
                save_ul_ch_mask_and_listup_ch_after_mask_changed();

                // Uses the shorter substrings GATE and END here, unlike the GATEWAY and END DEVICE
                // checks above.
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    // For gateways the order is: store the screen values into testing memory, copy
                    // testing to tested, then write testing memory back to the screen. That
                    // captures the NRT and CW controls just loaded.
                    save_gwt_per_value_to_testing_mem();
                    copy_perf_gwt_per_params_testing_2_tested();
                    set_gwt_per_value_from_testing_mem();
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        // End devices copy testing to tested first and then refresh the screen
                        // from testing memory, with no save from the screen beforehand.
                        copy_perf_edt_ping_params_testing_2_tested();
                        set_edt_per_ping_value_from_testing_mem();
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        copy_perf_edt_rxc_params_testing_2_tested();
                        set_edt_per_rxc_value_from_testing_mem();
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        // Class A commits four blocks in the order RX2, RX1, transmit power,
                        // clock; each copy comes right before its own screen refresh.
                        copy_perf_edt_rx2_params_testing_2_tested();
                        set_edt_per_rx2_value_from_testing_mem();

                        copy_perf_edt_rx1_params_testing_2_tested();
                        set_edt_per_rx1_value_from_testing_mem();
                        copy_perf_edt_pow_params_testing_2_tested();
                        set_edt_pow_value_from_testing_mem();
                        copy_perf_edt_clk_params_testing_2_tested();
                        set_edt_clk_value_from_testing_mem();
                    }
                }
                myDebug_msg("reading start open_ini_perf_parm()");

                // Stores the RX2 frequency again after the masks and commits, for every device
                // type.
                save_rx2_freq_to_mem_in_perftab();

                // PerfTestItemCK
                for (int i = 0; i < perf.PerfTestItemCK.Length; i++)
                {

                    // The first power item is the only exception: for gateways it always reads the
                    // fixed key CK_PERF_TPOW_00, whatever that check box is named.
                    if (i == perf.IDX_STT_OF_POW)
                    {
                        if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                        {
                            perf.PerfTestItemCK[i].Checked = pf.IniReadValue("PERF_CK", "CK_PERF_TPOW_00", perf.PerfTestItemCK[i].Checked);
                        }
                        else
                        {
                            perf.PerfTestItemCK[i].Checked = pf.IniReadValue("PERF_CK", perf.PerfTestItemCK[i].Name, perf.PerfTestItemCK[i].Checked);
                        }
                    }
                    else
                    {
                        perf.PerfTestItemCK[i].Checked = pf.IniReadValue("PERF_CK", perf.PerfTestItemCK[i].Name, perf.PerfTestItemCK[i].Checked);
                    }

                    myDebug_msg("open_ini_perf_param() perfCK_" + i.ToString() + " " + perf.PerfTestItemCK[i].Checked.ToString());
                }
            }
            catch (Exception e5)
            {
                myDebug_msg("reading err open_ini_perf_parm() " + e5.Message);
            }

            // Read after the try, so the sync option is loaded even when the reads above stopped
            // early.
            CK_PERF_PARAM_SYNC.Checked = pf.IniReadValue("INFO", "SYNC_PARAM", CK_PERF_PARAM_SYNC.Checked);

            // Rechecks the RX1, RX2 and transmit-power item states on the newly loaded values
            // before refresh_perf_items_en_vis updates what is enabled and visible.
            check_perf_per_rx1_ck_status();
            check_perf_per_rx2_ck_status();
            check_perf_txpow_ck_status();

            refresh_perf_items_en_vis();

            // Puts the opening flag back to the value saved before the reads. The project-opening
            // flag is cleared to 0 whatever its earlier value was.
            dorribex.gOpeningDutDataflag = org_stts;
            dorribex.gOpeningPrjFlag = 0;
        }
    }
}
