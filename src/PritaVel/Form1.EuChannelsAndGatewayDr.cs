/*
 * Rebuilds the region-dependent part of the tester's form for EU868 or EU433. It clears and
 * refills the uplink and downlink channel lists, emphasises channels whose bit is set in the
 * channel mask, and stores each downlink frequency as a packet-error-test target. Both region
 * updaters share rwc.gForbid_region_idx as a re-entry guard. They pick data-rate lists through
 * set_edt_dr_list or set_gw_dr_list, depending on whether the device under test is an end device
 * or a gateway, and finish with set_beacon_freq_min_max and disp_rx2_freq_dr_text. The beacon/ping
 * helpers widen each NumericUpDown range, then narrow it to the band named in LB_CFG_REGION and
 * clamp the stored value into it.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using WK = System.Windows.Forms;


using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Dynamic;


namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds the EU868 view in a fixed order: data-rate lists and RX2 settings first, then
        /// the channel lists from NUM_PERF_CH_MASK and, for editable channels, NUM_CH_VERI_FREQ,
        /// then beacon/ping ranges and the RX2 text. If LB_CFG_DUT_TYPE contains neither "END" nor
        /// "GATEWAY", only the panel, range and RX2 steps run and both lists stay empty.
        /// </summary>
        void update_ch_list_eu868()
        {
            // Any call made while a rebuild is running, through either region updater, returns at
            // once, so the lists are never cleared halfway through being drawn; the flag goes back
            // to 0 only as the last step.
            if (rwc.gForbid_region_idx == 1)
            {
                return;
            }

            rwc.gForbid_region_idx = 1;

            // Both lists are cleared before anything is appended, so every call redraws them from
            // scratch instead of adding to old rows.
            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();

            PN_PERF_TXPOW_CHMASK.Visible = true;

            // The frequency-change panel is shown for an end device with the 8-channel option
            // checked, or for a gateway in ABP mode; the gateway test here matches "GATE" while
            // the branches below match "GATEWAY".
            PN_CHANGE_UL_CH_FREQ.Visible = (GetText(LB_CFG_DUT_TYPE).Contains("END") && CK_ED_8CH.Checked) || (GetText(LB_CFG_DUT_TYPE).Contains("GATE") && CB_OTAA_ABP.Text.Contains("ABP")) ? true : false;
            LB_BCON_INFO.Visible = false;
            PN_REGION_OP.Visible = false;
            set_tx_pow_ch_mask_range("EU_8");

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // The end-device mask is reset to the stored ABP default on every rebuild, so a
                // mask the user typed is replaced here.
                NUM_PERF_CH_MASK.Value = perf.gEU8_CH_MASK_ABP;

                // With the 64-channel option the SF56 data-rate tables are passed; all other
                // arguments are the same in both calls.
                if (rwc.ghas_64ch_opt)
                {
                    set_edt_dr_list(perf.REGION_EU_868, perf.NUN_ED_DR_EU_SF56, perf.NUN_ED_RX2_DR_EU_SF56, perf.PARM_INIT_SYS_RF_EU868_BCON_DR_VALUE, 2, 0);
                }
                else
                {
                    set_edt_dr_list(perf.REGION_EU_868, perf.NUN_ED_DR_EU, perf.NUN_ED_RX2_DR_EU, perf.PARM_INIT_SYS_RF_EU868_BCON_DR_VALUE, 2, 0);
                }

            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                set_gw_dr_list(perf.REGION_EU_868);
            }

            set_rx2_freq_dr_ato_region();

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                int i;
                int tmp_8ch_num = perf.EDITABLE_CH_EU8;
                // Bit i of this value decides whether row i is emphasised, e.g. a mask of 5
                // (binary 101) emphasises channels 0 and 2 in both lists.
                int temp = (int)NUM_PERF_CH_MASK.Value;

                // With the 8-channel option the list has three parts: the first EDITABLE_CH_EU8
                // rows from EU_DEFAULT_8_FREQ, computed rows up to just before index gCH_MAX - 1,
                // and a final row with the fixed index 7.
                if (CK_ED_8CH.Checked)
                {
                    for (i = 0; i < tmp_8ch_num; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            // The emphasis style is chosen before AppendText so it applies to the
                            // appended line, and make_linefont_unimpact afterwards returns the box
                            // to normal for the next row.
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        // ToString("F4") always writes four decimals, so 868.1 becomes "868.1000";
                        // any gSepChar in that text is turned into a dot.
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") +
                            "  " + perf.EU_DEFAULT_8_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                        // Only downlink rows are stored in gPER_TESTING_TARGET_DL_FREQ_LIST,
                        // indexed by channel number; the uplink list is drawn for display only.
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.EU_DEFAULT_8_FREQ[i];

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    // Computed rows step 0.2 up from NUM_CH_VERI_FREQ, counted from the first
                    // computed index: with a base of 867.1 and three default rows, channel 3 is
                    // 867.1000, channel 4 is 867.3000 and channel 5 is 867.5000.
                    for (i = tmp_8ch_num; i < (perf.gCH_MAX - 1); i++)
                    {

                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") +
                            "  " + (NUM_CH_VERI_FREQ.Value + 0.2M * (i - tmp_8ch_num)).ToString("F4").Replace(gSepChar, ".") + "\n");

                        // The step is summed in decimal, so 0.2 increments stay exact until the
                        // single cast to double for the test-target table.
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (double)(NUM_CH_VERI_FREQ.Value + 0.2M * (i - tmp_8ch_num));

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    // The final row always uses index 7 and its default frequency; its emphasis
                    // follows bit 7 of the mask like any other row.
                    i = 7;

                    if ((temp >> i & 1) == 1)
                    {
                        make_linefont_impact(RTB_DL_CH_LISTUP);
                    }

                    RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") +
                        "  " + perf.EU_DEFAULT_8_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                    perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.EU_DEFAULT_8_FREQ[i];

                    make_linefont_unimpact(RTB_DL_CH_LISTUP);

                    /***************************************************************************/

                    for (i = 0; i < tmp_8ch_num; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_UL_CH_LISTUP);
                        }

                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") +
                            "  " + perf.EU_DEFAULT_8_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }

                    for (i = tmp_8ch_num; i < (perf.gCH_MAX - 1); i++)
                    {
                        // Computed uplink rows are always blue, in the emphasised blue style when
                        // their mask bit is set, which sets them apart from the default-frequency
                        // rows.
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impactblue(RTB_UL_CH_LISTUP);
                        }
                        else
                        {
                            make_linefont_blue(RTB_UL_CH_LISTUP);
                        }

                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") +
                            "  " + (NUM_CH_VERI_FREQ.Value + 0.2M * (i - tmp_8ch_num)).ToString("F4").Replace(gSepChar, ".") + "\n");

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }

                    i = 7;
                    if ((temp >> i & 1) == 1)
                    {
                        make_linefont_impact(RTB_UL_CH_LISTUP);
                    }

                    RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") +
                        "  " + perf.EU_DEFAULT_8_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                    make_linefont_unimpact(RTB_UL_CH_LISTUP);

                    /***************************************************************************/
                }
                else
                {
                    // Without the 8-channel option all gCH_MAX rows come from EU_DEFAULT_FREQ, and
                    // the same values go into the downlink test-target table.
                    for (i = 0; i < perf.gCH_MAX; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + perf.EU_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.EU_DEFAULT_FREQ[i];

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    for (i = 0; i < perf.gCH_MAX; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_UL_CH_LISTUP);
                        }

                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + perf.EU_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // A gateway in OTAA mode gets a fixed list that ignores the mask bits:
                // gNUM_EU8_GW_CH_MASK rows starting at 868.1 in steps of 0.2, so channel 2 is
                // 868.5000.
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                {
                    NUM_PERF_CH_MASK.Value = perf.gEU8_CH_MASK_OTAA;
                    int i;

                    for (i = 0; i < perf.gNUM_EU8_GW_CH_MASK; i++)
                    {
                        // This sum is a double and can carry a tiny binary error; F4 rounds it
                        // away in the text, while the stored downlink target below keeps the
                        // double as computed.
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") +
                            "  " + (868.1 + 0.2 * i).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }

                    for (i = 0; i < perf.gNUM_EU8_GW_CH_MASK; i++)
                    {
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") +
                            "  " + (868.1 + 0.2 * i).ToString("F4").Replace(gSepChar, ".") + "\n");

                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = 868.1 + 0.2 * i;
                    }
                }
                else
                {
                    //LoRa GATE & ABP
                    NUM_PERF_CH_MASK.Value = perf.gEU8_CH_MASK_ABP;
                    // Any gateway mode whose text lacks "OTAA" takes this path; the mask passed on
                    // is the ABP default just written into the control.
                    int chmask = (int)NUM_PERF_CH_MASK.Value;
                    set_gwt_ul_dl_ABP_ch_list_ato_mask(chmask);
                }
            }

            LB_BCON_INFO.Visible = false;
            // Leaves the uplink box's selection color black so text added to it later does not
            // take on the blue used for computed rows.
            RTB_UL_CH_LISTUP.SelectionColor = Color.Black;

            // Beacon and ping ranges are chosen from LB_CFG_REGION, not from the band this method
            // draws.
            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();

            // Cleared last so the next region change can rebuild the view again.
            rwc.gForbid_region_idx = 0;
        }

        /// <summary>
        /// Same sequence as the EU868 updater but with EDITABLE_CH_EU4, EU433_DEFAULT_FREQ and the
        /// EU4 masks; its 8-channel layout has no separately written last row.
        /// </summary>
        void update_ch_list_eu433()
        {
            // Shares gForbid_region_idx with the EU868 updater, so neither can start while the
            // other is running.
            if (rwc.gForbid_region_idx == 1)
            {
                return;
            }

            rwc.gForbid_region_idx = 1;

            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();

            PN_PERF_TXPOW_CHMASK.Visible = true;

            PN_CHANGE_UL_CH_FREQ.Visible = (GetText(LB_CFG_DUT_TYPE).Contains("END") && CK_ED_8CH.Checked) || (GetText(LB_CFG_DUT_TYPE).Contains("GATE") && CB_OTAA_ABP.Text.Contains("ABP")) ? true : false;
            LB_BCON_INFO.Visible = false;
            PN_REGION_OP.Visible = false;
            set_tx_pow_ch_mask_range("EU_4");

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                NUM_PERF_CH_MASK.Value = perf.gEU4_CH_MASK_ABP;

                if (rwc.ghas_64ch_opt)
                {
                    set_edt_dr_list(perf.REGION_EU_433, perf.NUN_ED_DR_EU_SF56, perf.NUN_ED_RX2_DR_EU_SF56, perf.PARM_INIT_SYS_RF_EU433_BCON_DR_VALUE, 2, 0);
                }
                else
                {
                    set_edt_dr_list(perf.REGION_EU_433, perf.NUN_ED_DR_EU, perf.NUN_ED_RX2_DR_EU, perf.PARM_INIT_SYS_RF_EU433_BCON_DR_VALUE, 2, 0);
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                set_gw_dr_list(perf.REGION_EU_433);
            }

            set_rx2_freq_dr_ato_region();

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                int i;
                int tmp_4ch_num = perf.EDITABLE_CH_EU4;
                int temp = (int)NUM_PERF_CH_MASK.Value;

                // Here the computed rows run through index gCH_MAX - 1: with a base of 434.1 and
                // four default rows, channel 4 is 434.1000 and channel 5 is 434.3000.
                if (CK_ED_8CH.Checked)
                {
                    for (i = 0; i < tmp_4ch_num; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + perf.EU433_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.EU433_DEFAULT_FREQ[i];

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    for (i = tmp_4ch_num; i < perf.gCH_MAX; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") +
                            "  " + (NUM_CH_VERI_FREQ.Value + 0.2M * (i - tmp_4ch_num)).ToString("F4").Replace(gSepChar, ".") + "\n");

                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (double)(NUM_CH_VERI_FREQ.Value + 0.2M * (i - tmp_4ch_num));

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    for (i = 0; i < tmp_4ch_num; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_UL_CH_LISTUP);
                        }

                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + perf.EU433_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }

                    for (i = tmp_4ch_num; i < perf.gCH_MAX; i++)
                    {
                        // As in EU868, computed uplink rows are always blue, emphasised when their
                        // mask bit is set.
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impactblue(RTB_UL_CH_LISTUP);
                        }
                        else
                        {
                            make_linefont_blue(RTB_UL_CH_LISTUP);
                        }

                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (NUM_CH_VERI_FREQ.Value + 0.2M * (i - tmp_4ch_num)).ToString("F4").Replace(gSepChar, ".") + "\n");

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                }
                else
                {

                    // Without the 8-channel option every row, uplink and downlink, comes from
                    // EU433_DEFAULT_FREQ.
                    for (i = 0; i < perf.gCH_MAX; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_DL_CH_LISTUP);
                        }

                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + perf.EU433_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.EU433_DEFAULT_FREQ[i];

                        make_linefont_unimpact(RTB_DL_CH_LISTUP);

                    }

                    for (i = 0; i < perf.gCH_MAX; i++)
                    {
                        if ((temp >> i & 1) == 1)
                        {
                            make_linefont_impact(RTB_UL_CH_LISTUP);
                        }

                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + perf.EU433_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, ".") + "\n");

                        make_linefont_unimpact(RTB_UL_CH_LISTUP);

                    }
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // Fixed OTAA gateway list starting at 433.175 in steps of 0.2, so channel 1 is
                // 433.3750 and channel 2 is 433.5750; mask bits do not emphasise any row.
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                {
                    NUM_PERF_CH_MASK.Value = perf.gEU4_CH_MASK_OTAA;
                    int i;
                    for (i = 0; i < perf.gNUM_EU4_GW_CH_MASK; i++)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") +
                            "  " + (433.175 + 0.2 * i).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }

                    for (i = 0; i < perf.gNUM_EU4_GW_CH_MASK; i++)
                    {
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") +
                            "  " + (433.175 + 0.2 * i).ToString("F4").Replace(gSepChar, ".") + "\n");

                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = 433.175 + 0.2 * i;
                    }
                }
                else
                {
                    //LoRa GATE & ABP
                    NUM_PERF_CH_MASK.Value = perf.gEU4_CH_MASK_ABP;
                    // Same ABP hand-off as EU868, using the EU4 ABP default mask.
                    int chmask = (int)NUM_PERF_CH_MASK.Value;
                    set_gwt_ul_dl_ABP_ch_list_ato_mask(chmask);
                }
            }

            LB_BCON_INFO.Visible = false;
            RTB_UL_CH_LISTUP.SelectionColor = Color.Black;

            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();

            rwc.gForbid_region_idx = 0;
        }

        /// <summary>
        /// Opens the two main beacon and ping controls to 0..1100, so the region bounds set
        /// afterwards start from a range that already contains them whatever band was set before;
        /// gChaing_ping_freq is 1 only while these ranges change.
        /// </summary>
        void ext_min_max_class_b_freq()
        {
            rwc.gChaing_ping_freq = 1;

            NUM_PROT_BEACON_FREQ.Minimum = 0;
            NUM_PROT_BEACON_FREQ.Maximum = 1100;

            NUM_CFG_PING_FREQ.Minimum = 0;
            NUM_CFG_PING_FREQ.Maximum = 1100;

            rwc.gChaing_ping_freq = 0;
        }

        /// <summary>
        /// Sets one control to [min, max] with the value clamped into it, e.g. min 863, max 870
        /// with val 875 gives 870 and val 850 gives 863. Clamping first matters because
        /// NumericUpDown throws ArgumentOutOfRangeException when Value is set outside its range.
        /// </summary>
        void set_beacon_ping_freq_min_max_val_each(NumericUpDown myNum, decimal min, decimal max, decimal val)
        {
            // Widening first means each new bound is set against a range that already holds it
            // while Minimum and Maximum change one at a time.
            myNum.Minimum = 0;
            myNum.Maximum = 1100;


            val = val < min ? min : val > max ? max : val;
            myNum.Minimum = min;
            myNum.Maximum = max;
            myNum.Value = val;
        }

        /// <summary>
        /// Picks the band by substring of LB_CFG_REGION in this fixed order, first match wins, and
        /// applies it to four ping and four beacon controls. The region's stored gPingFreq seeds
        /// both the ping and the beacon controls. If no key matches, min, max and val stay 0 and
        /// all eight controls are pinned to 0.
        /// </summary>
        void set_beacon_freq_min_max()
        {
            ext_min_max_class_b_freq();

            decimal min = 0, max = 0, val = 0;

            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                min = perf.FREQ_MIN_EU_8;
                max = perf.FREQ_MAX_EU_8;
                val = (decimal)perf.gPingFreq_EU8;
            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                min = perf.FREQ_MIN_EU_4;
                max = perf.FREQ_MAX_EU_4;
                val = (decimal)perf.gPingFreq_EU4;
            }
            else if (GetText(LB_CFG_REGION).Contains("US"))
            {
                min = perf.FREQ_MIN_US;
                max = perf.FREQ_MAX_US;
                val = (decimal)perf.gPingFreq_US;
            }
            else if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                min = perf.FREQ_MIN_AU;
                max = perf.FREQ_MAX_AU;
                val = (decimal)perf.gPingFreq_AU;
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                min = perf.FREQ_MIN_KR;
                max = perf.FREQ_MAX_KR;
                val = (decimal)perf.gPingFreq_KR;
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                min = perf.FREQ_MIN_CN_4;
                max = perf.FREQ_MAX_CN_4;
                val = (decimal)perf.gPingFreq_CN;
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                min = perf.FREQ_MIN_IN;
                max = perf.FREQ_MAX_IN;
                val = (decimal)perf.gPingFreq_IN;
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                min = perf.FREQ_MIN_AS;
                max = perf.FREQ_MAX_AS;
                val = (decimal)perf.gPingFreq_AS;
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                min = perf.FREQ_MIN_RU;
                max = perf.FREQ_MAX_RU;
                val = (decimal)perf.gPingFreq_RU;
            }

            set_beacon_ping_freq_min_max_val_each(NUM_CFG_PING_FREQ, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_1_PING_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_2_PING_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_3_PING_FREQ_NUM, min, max, val);

            set_beacon_ping_freq_min_max_val_each(NUM_PROT_BEACON_FREQ, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_1_BEACON_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_2_BEACON_FREQ_NUM, min, max, val);
            set_beacon_ping_freq_min_max_val_each(MAC_3_BEACON_FREQ_NUM, min, max, val);
        }

        /// <summary>
        /// Refills one combo box with the data-rate strings for the region in LB_CFG_REGION and
        /// selects that region's stored index; the choice comes from the label text.
        /// </summary>
        void setup_region_gw_dr(ComboBox myCB, int region, int type)
        {
            int tmp_num = 0, dr_idx = 0;
            // Items are cleared once here, so repeated calls replace the list instead of growing
            // it.
            if (myCB.Items.Count > 0)
            {
                myCB.Items.Clear();
            }

            if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                tmp_num = perf.NUN_GW_UPLINK_DR_EU;
                dr_idx = perf.gUplinkDrIdx_EU8;

                // The length check caps the item count at the string table's length when
                // NUN_GW_UPLINK_DR_EU is larger.
                for (int i = 0; i < tmp_num; i++)
                {
                    if (i < perf.PERF_TEST_EU_GWT_UL_DR_STR.Length)
                    {
                        myCB.Items.Add(perf.PERF_TEST_EU_GWT_UL_DR_STR[i]);
                    }
                }
                // The stored index must be below the item count, since ComboBox throws
                // ArgumentOutOfRangeException otherwise; Text then copies the selected string.
                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();


            }

            // EU_4 uses the same string table as EU_8 but its own stored index.
            if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                tmp_num = perf.NUN_GW_UPLINK_DR_EU;
                dr_idx = perf.gUplinkDrIdx_EU4;

                for (int i = 0; i < tmp_num; i++)
                {
                    if (i < perf.PERF_TEST_EU_GWT_UL_DR_STR.Length)
                    {
                        myCB.Items.Add(perf.PERF_TEST_EU_GWT_UL_DR_STR[i]);
                    }
                }
                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
            }


            if (LB_CFG_REGION.Text.Contains("US"))
            {
                // For RX2/ping boxes the US list is the first six end-device downlink strings,
                // while the selection still comes from gUplinkDrIdx_US.
                if (type == perf.GW_DR_TYPE_RX2_PING)
                {
                    tmp_num = perf.NUN_GW_UPLINK_DR_US;
                    dr_idx = perf.gUplinkDrIdx_US;

                    for (int i = 0; i < 6; i++)
                    {
                        myCB.Items.Add(perf.PERF_TEST_US_EDT_DL_DR_STR[i]);
                    }
                }
                else
                {
                    tmp_num = perf.NUN_GW_UPLINK_DR_US;
                    dr_idx = perf.gUplinkDrIdx_US;

                    for (int i = 0; i < tmp_num; i++)
                    {
                        if (i < perf.PERF_TEST_US_GWT_UL_DR_STR.Length)
                        {
                            myCB.Items.Add(perf.PERF_TEST_US_GWT_UL_DR_STR[i]);
                        }
                    }
                }

                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
            }

            if (LB_CFG_REGION.Text.Contains("AU"))
            {
                // For AU RX2/ping boxes tmp_num and dr_idx keep their initial 0, so the first of
                // the six downlink strings is always selected.
                if (type == perf.GW_DR_TYPE_RX2_PING)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        myCB.Items.Add(perf.PERF_TEST_AU_EDT_DL_DR_STR[i]);
                    }
                }
                else
                {
                    tmp_num = perf.NUN_GW_UPLINK_DR_AU;
                    dr_idx = perf.gUplinkDrIdx_AU;

                    for (int i = 0; i < tmp_num; i++)
                    {
                        if (i < perf.PERF_TEST_AU_GWT_UL_DR_STR.Length)
                        {
                            myCB.Items.Add(perf.PERF_TEST_AU_GWT_UL_DR_STR[i]);
                        }
                    }
                }

                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
            }

            if (LB_CFG_REGION.Text.Contains("CN"))
            {
                tmp_num = perf.NUN_GW_UPLINK_DR_CN;
                dr_idx = perf.gUplinkDrIdx_CN;

                for (int i = 0; i < tmp_num; i++)
                {
                    if (i < perf.PERF_TEST_CN_GWT_UL_DR_STR.Length)
                    {
                        myCB.Items.Add(perf.PERF_TEST_CN_GWT_UL_DR_STR[i]);
                    }
                }

                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
            }

            if (LB_CFG_REGION.Text.Contains("KR"))
            {
                tmp_num = perf.NUN_GW_UPLINK_DR_KR;
                dr_idx = perf.gUplinkDrIdx_KR;

                for (int i = 0; i < tmp_num; i++)
                {
                    if (i < perf.PERF_TEST_KR_GWT_UL_DR_STR.Length)
                    {
                        myCB.Items.Add(perf.PERF_TEST_KR_GWT_UL_DR_STR[i]);
                    }
                }

                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
            }

            if (LB_CFG_REGION.Text.Contains("AS"))
            {
                // A LoRa version text containing 1.0.2 or 1.0.3 selects the V103 table; any other
                // text, including empty, gets the V104 table.
                if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                {
                    tmp_num = perf.NUN_GW_UPLINK_DR_AS_V103;
                    dr_idx = perf.gUplinkDrIdx_AS;

                    for (int i = 0; i < tmp_num; i++)
                    {
                        if (i < perf.PERF_TEST_AS_GWT_UL_DR_STR_V103.Length)
                        {
                            myCB.Items.Add(perf.PERF_TEST_AS_GWT_UL_DR_STR_V103[i]);
                        }
                    }
                }
                else
                {
                    tmp_num = perf.NUN_GW_UPLINK_DR_AS_V104;
                    dr_idx = perf.gUplinkDrIdx_AS;

                    for (int i = 0; i < tmp_num; i++)
                    {
                        if (i < perf.PERF_TEST_AS_GWT_UL_DR_STR_V104.Length)
                        {
                            myCB.Items.Add(perf.PERF_TEST_AS_GWT_UL_DR_STR_V104[i]);
                        }
                    }
                }

                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
            }

            if (LB_CFG_REGION.Text.Contains("IN"))
            {
                // Same version rule as AS, with the IN tables.
                if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                {
                    tmp_num = perf.NUN_GW_UPLINK_DR_IN_V103;
                    dr_idx = perf.gUplinkDrIdx_IN;

                    for (int i = 0; i < tmp_num; i++)
                    {
                        if (i < perf.PERF_TEST_IN_GWT_UL_DR_STR_V103.Length)
                        {
                            myCB.Items.Add(perf.PERF_TEST_IN_GWT_UL_DR_STR_V103[i]);
                        }
                    }
                }
                else
                {
                    tmp_num = perf.NUN_GW_UPLINK_DR_IN_V104;
                    dr_idx = perf.gUplinkDrIdx_IN;

                    for (int i = 0; i < tmp_num; i++)
                    {
                        if (i < perf.PERF_TEST_IN_GWT_UL_DR_STR_V104.Length)
                        {
                            myCB.Items.Add(perf.PERF_TEST_IN_GWT_UL_DR_STR_V104[i]);
                        }
                    }
                }

                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
            }

            if (LB_CFG_REGION.Text.Contains("RU"))
            {
                tmp_num = perf.NUN_GW_UPLINK_DR_RU;
                dr_idx = perf.gUplinkDrIdx_RU;

                for (int i = 0; i < tmp_num; i++)
                {
                    if (i < perf.PERF_TEST_RU_GWT_UL_DR_STR.Length)
                    {
                        myCB.Items.Add(perf.PERF_TEST_RU_GWT_UL_DR_STR[i]);
                    }
                }

                myCB.SelectedIndex = dr_idx;
                myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
            }
        }

        /// <summary>
        /// Fills the six gateway combos only when gAtest_flag is 0; otherwise they keep their
        /// current items. The first two get uplink data rates, the other four the RX2/ping lists.
        /// </summary>
        void set_gw_dr_list(int region)
        {
            if (rwc.gAtest_flag == 0)
            {
                setup_region_gw_dr(CB_PROT_GWT_UL_DR, region, perf.GW_DR_TYPE_UL);
                setup_region_gw_dr(CB_PERF_TXPOW_DR, region, perf.GW_DR_TYPE_UL);
                setup_region_gw_dr(CB_PROT_BEACON_DR, region, perf.GW_DR_TYPE_RX2_PING);
                setup_region_gw_dr(CB_PROT_BEACON_PING_DR, region, perf.GW_DR_TYPE_RX2_PING);
                setup_region_gw_dr(CB_PROT_RX2_DR, region, perf.GW_DR_TYPE_RX2_PING);
                setup_region_gw_dr(CB_CFG_RX2_DR, region, perf.GW_DR_TYPE_RX2_PING);
            }
        }
    }
}
