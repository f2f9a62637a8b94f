/*
 * Builds the channel lists and stores the channel-group masks shown on the main window for the
 * selected region and device type. For the KR920 band, update_ch_list_kr920 sets up the data-rate,
 * RX2 and beacon settings. It then writes one uplink and one downlink line per channel into two
 * rich text boxes, highlighting channels whose bit is set in the default mask, and copies the
 * downlink frequencies into perf for testing. For US, AU and CN,
 * reset_chgrp_mask_default_in_cfgwin restores default group masks in the six mask fields and in
 * perf. For CN it then calls set_ed_ch_mask_val_cn or set_gw_ch_mask_val_cn, which load the stored
 * perf masks into the fields and show only the groups in use; save_ed_ch_mask_val_cn writes the
 * fields back to the same perf masks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using System.Diagnostics.Eventing.Reader;
using System.Net.NetworkInformation;
using System.Runtime.ConstrainedExecution;

namespace PritaVel
{
    public partial class Form1 : Form // Form은 윈도우 입니다.
    {
        /// <summary>
        /// Rebuilds both KR920 channel boxes from scratch, choosing the channel count and
        /// frequencies from the device type, the 8-channel checkbox and the OTAA/ABP choice, and
        /// sets NUM_PERF_CH_MASK to the matching default.
        /// </summary>
        private void update_ch_list_kr920()
        {
            // rwc.gForbid_region_idx acts as a busy flag: a call made while it is 1 returns at
            // once, so the lists are not rebuilt while a rebuild is already under way. Only the
            // last line of the method sets it back to 0, so every path must run to the end.
            if (rwc.gForbid_region_idx == 1)
                return;

            rwc.gForbid_region_idx = 1;

            // Both boxes are cleared first because every branch below only appends text.
            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();

            // The frequency-change panel is shown for an end device in 8-channel mode, or for a
            // gateway in ABP mode, and hidden otherwise.
            PN_CHANGE_UL_CH_FREQ.Visible = (GetText(LB_CFG_DUT_TYPE).Contains("END") && CK_ED_8CH.Checked) ||
                        (GetText(LB_CFG_DUT_TYPE).Contains("GATE") && CB_OTAA_ABP.Text.Contains("ABP"));

            PN_PERF_TXPOW_CHMASK.Visible = true;
            LB_BCON_INFO.Visible = false;

            set_tx_pow_ch_mask_range("KR");
            PN_REGION_OP.Visible = true;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                PN_CLAA_MODE.Visible = false;
                // With the 64-channel option the end device uses the SF56 data-rate tables;
                // otherwise it uses the plain KR tables. Both calls pass the same beacon data rate
                // and the same last two arguments.
                if (rwc.ghas_64ch_opt == true)
                    set_edt_dr_list(perf.REGION_KR_920, perf.NUN_ED_DR_KR_SF56, perf.NUN_ED_RX2_DR_KR_SF56, perf.PARM_INIT_SYS_RF_KR920_BCON_DR_VALUE, 2, 0);
                else
                    set_edt_dr_list(perf.REGION_KR_920, perf.NUN_ED_DR_KR, perf.NUN_ED_RX2_DR_KR, perf.PARM_INIT_SYS_RF_KR920_BCON_DR_VALUE, 2, 0);
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                set_gw_dr_list(perf.REGION_KR_920);

            // Runs after the data-rate lists are filled, since the RX2 settings are derived for
            // the region just set up.
            set_rx2_freq_dr_ato_region();

            // NUM_EDTABLE_CH stays 0 for a gateway, because only the end-device branch uses it.
            int NUM_EDTABLE_CH = 0;
            int chmask_temp;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                NUM_EDTABLE_CH = perf.EDITABLE_CH_KR;

                // The end-device mask always starts from the ABP default, whatever CB_OTAA_ABP
                // shows. chmask_temp keeps it as an int so that bit i can be tested for channel i.
                NUM_PERF_CH_MASK.Value = perf.gKR_CH_MASK_ABP; // Default CH_MASK Value
                chmask_temp = (int)NUM_PERF_CH_MASK.Value;

                if (CK_ED_8CH.Checked)
                {
                    // First the editable channels, which take fixed frequencies from
                    // perf.KR_DEFAULT_FREQ.
                    for (int i = 0; i < NUM_EDTABLE_CH; i++)
                    {

                        // Bit i set means channel i is enabled: with a mask of 0x05, channels 00
                        // and 02 get the emphasised style before their line is appended, and
                        // make_linefont_unimpact restores the normal style after each line.
                        if (((chmask_temp >> i) & 0x0001) == 1) make_linefont_impact(RTB_DL_CH_LISTUP);
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + perf.KR_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, "."));
                        RTB_DL_CH_LISTUP.AppendText("\n");
                        // Only downlink frequencies are recorded in
                        // perf.gPER_TESTING_TARGET_DL_FREQ_LIST, indexed by channel number. The
                        // uplink loops only display text.
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)perf.KR_DEFAULT_FREQ[i];
                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    // Channels from NUM_EDTABLE_CH up to gBASE_CH_NUM are spaced 0.2 MHz apart,
                    // starting at NUM_CH_VERI_FREQ. If that field holds 922.1 and NUM_EDTABLE_CH
                    // is 3, channel 05 gets 922.1 + 0.2 × 2 = 922.5, shown as "922.5000". The sum
                    // is done in decimal and only converted to float when stored.
                    for (int i = NUM_EDTABLE_CH; i < gBASE_CH_NUM; i++)
                    {
                        if (((chmask_temp >> i) & 0x0001) == 1) make_linefont_impact(RTB_DL_CH_LISTUP);
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + (NUM_CH_VERI_FREQ.Value + (decimal)0.2 * (i - NUM_EDTABLE_CH)).ToString("F4").Replace(gSepChar, "."));
                        RTB_DL_CH_LISTUP.AppendText("\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(NUM_CH_VERI_FREQ.Value + (decimal)0.2 * (i - NUM_EDTABLE_CH));
                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    // The uplink list repeats the same two frequency ranges as the downlink list
                    // but stores nothing.
                    for (int i = 0; i < NUM_EDTABLE_CH; i++)
                    {
                        if (((chmask_temp >> i) & 0x0001) == 1) make_linefont_impact(RTB_UL_CH_LISTUP);
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + perf.KR_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, "."));
                        RTB_UL_CH_LISTUP.AppendText("\n");
                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }

                    for (int i = NUM_EDTABLE_CH; i < gBASE_CH_NUM; i++)
                    {
                        // Uplink channels past the editable range are always blue: enabled ones
                        // use the emphasised blue style, disabled ones plain blue.
                        if (((chmask_temp >> i) & 0x0001) == 1) make_linefont_impactblue(RTB_UL_CH_LISTUP);
                        else make_linefont_blue(RTB_UL_CH_LISTUP);
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (NUM_CH_VERI_FREQ.Value + (decimal)0.2 * (i - NUM_EDTABLE_CH)).ToString("F4").Replace(gSepChar, "."));
                        RTB_UL_CH_LISTUP.AppendText("\n");
                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                }
                else
                {
                    // Without 8-channel mode, all perf.gCH_MAX channels come from
                    // perf.KR_DEFAULT_FREQ, and uplink and downlink show the same frequency per
                    // channel.
                    for (int i = 0; i < perf.gCH_MAX; i++)
                    {
                        if (((chmask_temp >> i) & 0x0001) == 1) make_linefont_impact(RTB_DL_CH_LISTUP);
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + perf.KR_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, "."));
                        RTB_DL_CH_LISTUP.AppendText("\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)perf.KR_DEFAULT_FREQ[i];
                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }

                    for (int i = 0; i < perf.gCH_MAX; i++)
                    {
                        if (((chmask_temp >> i) & 0x0001) == 1) make_linefont_impact(RTB_UL_CH_LISTUP);
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + perf.KR_DEFAULT_FREQ[i].ToString("F4").Replace(gSepChar, "."));
                        RTB_UL_CH_LISTUP.AppendText("\n");
                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // An OTAA gateway lists perf.gNUM_KR_GW_CH_MASK channels at a fixed 922.1 MHz plus
                // 0.2 MHz per channel, for example channel 03 at 922.1 + 0.6 = 922.7. No line is
                // highlighted here, and chmask_temp is not used.
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                {
                    NUM_PERF_CH_MASK.Value = perf.gKR_CH_MASK_OTAA;
                    for (int i = 0; i < perf.gNUM_KR_GW_CH_MASK; i++)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + ((922.1 + (i * 0.2))).ToString("F4").Replace(gSepChar, "."));
                        RTB_UL_CH_LISTUP.AppendText("\n");
                    }
                    for (int i = 0; i < perf.gNUM_KR_GW_CH_MASK; i++)
                    {
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + ((922.1 + (i * 0.2))).ToString("F4").Replace(gSepChar, "."));
                        RTB_DL_CH_LISTUP.AppendText("\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(922.1 + (i * 0.2));
                    }
                }
                else
                {
                    // An ABP gateway loads its own default mask and leaves building both lists to
                    // set_gwt_ul_dl_ABP_ch_list_ato_mask, which receives that mask.
                    NUM_PERF_CH_MASK.Value = perf.gKR_CH_MASK_ABP;
                    chmask_temp = (int)NUM_PERF_CH_MASK.Value;
                    set_gwt_ul_dl_ABP_ch_list_ato_mask(chmask_temp);
                }
            }

            LB_BCON_INFO.Visible = false;
            // Resets the selection colour so that text added to the uplink box later does not keep
            // a blue style from the loops.
            RTB_UL_CH_LISTUP.SelectionColor = Color.Black;
            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();
            // Clearing the flag last lets the next region change rebuild the lists again.
            rwc.gForbid_region_idx = 0;
        }
        /// <summary>
        /// Restores the default channel-group masks for the current region. It sets both the limits
        /// and the values of the NUM_RF_CH_MASK fields and, for US/AU and CN, the matching perf
        /// fields. Other regions only have the limits of the first two fields adjusted, and their
        /// values are left as they are.
        /// </summary>
        private void reset_chgrp_mask_default_in_cfgwin()
        {
            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
            {
                if (CK_ED_64CH.Checked)
                {
                    // Each Maximum is raised before any Value is written, because a NumericUpDown
                    // throws when it is given a value above its current Maximum.
                    NUM_RF_CH_MASK_0.Maximum = 65535;
                    NUM_RF_CH_MASK_1.Maximum = 65535;
                    NUM_RF_CH_MASK_2.Maximum = 65535;
                    NUM_RF_CH_MASK_3.Maximum = 65535;
                    NUM_RF_CH_MASK_4.Maximum = 65535;
                    NUM_RF_CH_MASK_5.Maximum = 65535;


                    // Four full groups of 16 channels plus 255 (eight channels) in the fifth
                    // group, which is 72 channels in all. The sixth field's value is left as it
                    // is.
                    NUM_RF_CH_MASK_0.Value = 65535;
                    NUM_RF_CH_MASK_1.Value = 65535;
                    NUM_RF_CH_MASK_2.Value = 65535;
                    NUM_RF_CH_MASK_3.Value = 65535;
                    NUM_RF_CH_MASK_4.Value = 255;

                    // US and AU receive identical defaults, whichever of the two regions is
                    // selected.
                    perf.gChMask_US_0 = 65535;
                    perf.gChMask_US_1 = 65535;
                    perf.gChMask_US_2 = 65535;
                    perf.gChMask_US_3 = 65535;
                    perf.gChMask_US_4 = 255;
                    perf.gChMask_AU_0 = 65535;
                    perf.gChMask_AU_1 = 65535;
                    perf.gChMask_AU_2 = 65535;
                    perf.gChMask_AU_3 = 65535;
                    perf.gChMask_AU_4 = 255;
                }
                else
                {
                    NUM_RF_CH_MASK_0.Maximum = 65535;
                    NUM_RF_CH_MASK_1.Maximum = 65535;
                    NUM_RF_CH_MASK_2.Maximum = 65535;
                    NUM_RF_CH_MASK_3.Maximum = 65535;
                    NUM_RF_CH_MASK_4.Maximum = 65535;
                    NUM_RF_CH_MASK_5.Maximum = 65535;

                    // Without the 64-channel option only channels 0–7 (255) and bit 0 of the fifth
                    // group (1) are enabled.
                    NUM_RF_CH_MASK_0.Value = 255;
                    NUM_RF_CH_MASK_1.Value = 0;
                    NUM_RF_CH_MASK_2.Value = 0;
                    NUM_RF_CH_MASK_3.Value = 0;
                    NUM_RF_CH_MASK_4.Value = 1;

                    perf.gChMask_US_0 = 255;
                    perf.gChMask_US_1 = 0;
                    perf.gChMask_US_2 = 0;
                    perf.gChMask_US_3 = 0;
                    perf.gChMask_US_4 = 1;
                    perf.gChMask_AU_0 = 255;
                    perf.gChMask_AU_1 = 0;
                    perf.gChMask_AU_2 = 0;
                    perf.gChMask_AU_3 = 0;
                    perf.gChMask_AU_4 = 1;
                }
                // Returns here so that US/AU never reaches the CN handling below.
                return;
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                // In 8-channel mode every field is limited to 8 bits and only the first group is
                // enabled. The perf masks are not changed in this case.
                if (CK_ED_8CH.Checked)
                {
                    NUM_RF_CH_MASK_0.Maximum = 255;
                    NUM_RF_CH_MASK_1.Maximum = 255;
                    NUM_RF_CH_MASK_2.Maximum = 255;
                    NUM_RF_CH_MASK_3.Maximum = 255;
                    NUM_RF_CH_MASK_4.Maximum = 255;
                    NUM_RF_CH_MASK_5.Maximum = 255;

                    NUM_RF_CH_MASK_0.Value = 255;
                    NUM_RF_CH_MASK_1.Value = 0;
                    NUM_RF_CH_MASK_2.Value = 0;
                    NUM_RF_CH_MASK_3.Value = 0;
                    NUM_RF_CH_MASK_4.Value = 0;
                    NUM_RF_CH_MASK_5.Value = 0;
                }
                else
                {
                    NUM_RF_CH_MASK_0.Maximum = 65535;
                    NUM_RF_CH_MASK_1.Maximum = 65535;
                    NUM_RF_CH_MASK_2.Maximum = 65535;
                    NUM_RF_CH_MASK_3.Maximum = 65535;
                    NUM_RF_CH_MASK_4.Maximum = 65535;
                    NUM_RF_CH_MASK_5.Maximum = 65535;

                    // Stored defaults: 32-channel group 1 uses groups 0–1, group 2 uses groups
                    // 2–3, and 48-channel mode uses groups 0–2, each with all 16 bits set.
                    perf.gChMask_CN_32GR1_0 = 65535;
                    perf.gChMask_CN_32GR1_1 = 65535;
                    perf.gChMask_CN_32GR1_2 = 0;
                    perf.gChMask_CN_32GR1_3 = 0;
                    perf.gChMask_CN_32GR2_0 = 0;
                    perf.gChMask_CN_32GR2_1 = 0;
                    perf.gChMask_CN_32GR2_2 = 65535;
                    perf.gChMask_CN_32GR2_3 = 65535;
                    perf.gChMask_CN_48GR_0 = 65535;
                    perf.gChMask_CN_48GR_1 = 65535;
                    perf.gChMask_CN_48GR_2 = 65535;

                    // These field values are only provisional: the set_ed_ch_mask_val_cn or
                    // set_gw_ch_mask_val_cn call below loads values from perf into the fields,
                    // replacing them for any case it handles.
                    if (this.CK_ED_64CH.Text == "48 CH")
                    {
                        NUM_RF_CH_MASK_0.Value = 65535;
                        NUM_RF_CH_MASK_1.Value = 65535;
                        NUM_RF_CH_MASK_2.Value = 65535;
                        NUM_RF_CH_MASK_3.Value = 65535;
                        NUM_RF_CH_MASK_4.Value = 65535;
                        NUM_RF_CH_MASK_5.Value = 65535;

                        NUM_RF_CH_MASK_0.Maximum = 65535;
                        NUM_RF_CH_MASK_1.Maximum = 65535;
                        NUM_RF_CH_MASK_2.Maximum = 65535;
                        NUM_RF_CH_MASK_3.Maximum = 65535;
                        NUM_RF_CH_MASK_4.Maximum = 65535;
                        NUM_RF_CH_MASK_5.Maximum = 65535;
                    }
                    else
                    {
                        NUM_RF_CH_MASK_0.Value = 65535;
                        NUM_RF_CH_MASK_1.Value = 65535;
                        NUM_RF_CH_MASK_2.Value = 0;
                        NUM_RF_CH_MASK_3.Value = 0;
                        NUM_RF_CH_MASK_4.Value = 65535;
                        NUM_RF_CH_MASK_5.Value = 65535;

                        NUM_RF_CH_MASK_0.Maximum = 65535;
                        NUM_RF_CH_MASK_1.Maximum = 65535;
                        NUM_RF_CH_MASK_2.Maximum = 65535;
                        NUM_RF_CH_MASK_3.Maximum = 65535;
                        NUM_RF_CH_MASK_4.Maximum = 65535;
                        NUM_RF_CH_MASK_5.Maximum = 65535;
                    }

                }
                // The device type decides whether the end-device rules, which depend on the LoRa
                // version and the plan, or the gateway rule, all six groups, fill the fields.
                if (this.LB_CFG_DUT_TYPE.Text.Contains("ED"))
                    this.set_ed_ch_mask_val_cn();
                else
                    set_gw_ch_mask_val_cn();
            }
            else if (rwc.ghas_64ch_opt == true)
            {
                // For any other region only the limit of the first two fields changes: 16 bits
                // with the 64-channel option, 8 bits without.
                NUM_RF_CH_MASK_0.Maximum = 65535;
                NUM_RF_CH_MASK_1.Maximum = 65535;
            }
            else
            {
                NUM_RF_CH_MASK_0.Maximum = 255;
                NUM_RF_CH_MASK_1.Maximum = 255;
            }
        }
        /// <summary>
        /// Loads all six CN gateway masks from perf into the fields and shows every field. All six
        /// fields are raised to 65535 first, so that a stored 16-bit value is not rejected by a
        /// lower limit left over from 8-channel mode.
        /// </summary>
        private void set_gw_ch_mask_val_cn()
        {
            NUM_RF_CH_MASK_0.Maximum = 65535;
            NUM_RF_CH_MASK_1.Maximum = 65535;
            NUM_RF_CH_MASK_2.Maximum = 65535;
            NUM_RF_CH_MASK_3.Maximum = 65535;
            NUM_RF_CH_MASK_4.Maximum = 65535;
            NUM_RF_CH_MASK_5.Maximum = 65535;

            NUM_RF_CH_MASK_0.Value = perf.gChMask_CN_0;
            NUM_RF_CH_MASK_1.Value = perf.gChMask_CN_1;
            NUM_RF_CH_MASK_2.Value = perf.gChMask_CN_2;
            NUM_RF_CH_MASK_3.Value = perf.gChMask_CN_3;
            NUM_RF_CH_MASK_4.Value = perf.gChMask_CN_4;
            NUM_RF_CH_MASK_5.Value = perf.gChMask_CN_5;

            NUM_RF_CH_MASK_0.Visible = true;
            NUM_RF_CH_MASK_1.Visible = true;
            NUM_RF_CH_MASK_2.Visible = true;
            NUM_RF_CH_MASK_3.Visible = true;
            NUM_RF_CH_MASK_4.Visible = true;
            NUM_RF_CH_MASK_5.Visible = true;
        }
        /// <summary>
        /// Loads the CN end-device masks that fit the LoRa version and channel plan into the fields
        /// and shows only the groups that plan uses. Groups 3–5 are hidden through their PN_CHMASK
        /// panels, while fields 0–2 are always made visible. Any version or plan combination not
        /// listed leaves values and visibility unchanged.
        /// </summary>
        private void set_ed_ch_mask_val_cn()
        {
            // For LoRa 1.0.4 or 1.1 the plan label decides: a 20M plan uses four groups and a 26M
            // plan uses three, all read from the gChMask_CN_ fields.
            if (GetText(LB_CFG_LORA_VER).Contains("1.0.4") || GetText(LB_CFG_LORA_VER).Contains("1.1"))
            {
                if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A") || LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                {
                    NUM_RF_CH_MASK_0.Value = perf.gChMask_CN_0;
                    NUM_RF_CH_MASK_1.Value = perf.gChMask_CN_1;
                    NUM_RF_CH_MASK_2.Value = perf.gChMask_CN_2;
                    NUM_RF_CH_MASK_3.Value = perf.gChMask_CN_3;

                    NUM_RF_CH_MASK_0.Visible = true;
                    NUM_RF_CH_MASK_1.Visible = true;
                    NUM_RF_CH_MASK_2.Visible = true;
                    PN_CHMASK_3.Visible = true;
                    PN_CHMASK_4.Visible = false;
                    PN_CHMASK_5.Visible = false;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A") || LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                {
                    NUM_RF_CH_MASK_0.Value = perf.gChMask_CN_0;
                    NUM_RF_CH_MASK_1.Value = perf.gChMask_CN_1;
                    NUM_RF_CH_MASK_2.Value = perf.gChMask_CN_2;

                    NUM_RF_CH_MASK_0.Visible = true;
                    NUM_RF_CH_MASK_1.Visible = true;
                    NUM_RF_CH_MASK_2.Visible = true;
                    PN_CHMASK_3.Visible = false;
                    PN_CHMASK_4.Visible = false;
                    PN_CHMASK_5.Visible = false;
                }
            }
            else
            {
                // For other versions a gateway gets all six groups, and an end device gets the set
                // chosen by its channel checkboxes.
                if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
                {
                    NUM_RF_CH_MASK_0.Value = perf.gChMask_CN_0;
                    NUM_RF_CH_MASK_1.Value = perf.gChMask_CN_1;
                    NUM_RF_CH_MASK_2.Value = perf.gChMask_CN_2;
                    NUM_RF_CH_MASK_3.Value = perf.gChMask_CN_3;
                    NUM_RF_CH_MASK_4.Value = perf.gChMask_CN_4;
                    NUM_RF_CH_MASK_5.Value = perf.gChMask_CN_5;

                    NUM_RF_CH_MASK_0.Visible = true;
                    NUM_RF_CH_MASK_1.Visible = true;
                    NUM_RF_CH_MASK_2.Visible = true;
                    PN_CHMASK_3.Visible = true;
                    PN_CHMASK_4.Visible = true;
                    PN_CHMASK_5.Visible = true;
                }
                else if (CK_ED_64CH.Checked)
                {
                    // The text of CK_ED_64CH names the mode. "96 CH" uses all six gChMask_CN_
                    // groups, text containing "32" uses group 1 of the 32-channel set, and text
                    // containing "48" uses the three 48-channel groups.
                    if (CK_ED_64CH.Text.Equals("96 CH"))
                    {
                        NUM_RF_CH_MASK_0.Value = perf.gChMask_CN_0;
                        NUM_RF_CH_MASK_1.Value = perf.gChMask_CN_1;
                        NUM_RF_CH_MASK_2.Value = perf.gChMask_CN_2;
                        NUM_RF_CH_MASK_3.Value = perf.gChMask_CN_3;
                        NUM_RF_CH_MASK_4.Value = perf.gChMask_CN_4;
                        NUM_RF_CH_MASK_5.Value = perf.gChMask_CN_5;

                        NUM_RF_CH_MASK_0.Visible = true;
                        NUM_RF_CH_MASK_1.Visible = true;
                        NUM_RF_CH_MASK_2.Visible = true;
                        PN_CHMASK_3.Visible = true;
                        PN_CHMASK_4.Visible = true;
                        PN_CHMASK_5.Visible = true;
                    }
                    else if (CK_ED_64CH.Text.Contains("32"))
                    {
                        NUM_RF_CH_MASK_0.Value = perf.gChMask_CN_32GR1_0;
                        NUM_RF_CH_MASK_1.Value = perf.gChMask_CN_32GR1_1;
                        NUM_RF_CH_MASK_2.Value = perf.gChMask_CN_32GR1_2;
                        NUM_RF_CH_MASK_3.Value = perf.gChMask_CN_32GR1_3;

                        NUM_RF_CH_MASK_0.Visible = true;
                        NUM_RF_CH_MASK_1.Visible = true;
                        NUM_RF_CH_MASK_2.Visible = true;
                        PN_CHMASK_3.Visible = true;
                        PN_CHMASK_4.Visible = false;
                        PN_CHMASK_5.Visible = false;
                    }
                    else if (CK_ED_64CH.Text.Contains("48"))
                    {

                        NUM_RF_CH_MASK_0.Value = perf.gChMask_CN_48GR_0;
                        NUM_RF_CH_MASK_1.Value = perf.gChMask_CN_48GR_1;
                        NUM_RF_CH_MASK_2.Value = perf.gChMask_CN_48GR_2;

                        NUM_RF_CH_MASK_0.Visible = true;
                        NUM_RF_CH_MASK_1.Visible = true;
                        NUM_RF_CH_MASK_2.Visible = true;
                        PN_CHMASK_3.Visible = false;
                        PN_CHMASK_4.Visible = false;
                        PN_CHMASK_5.Visible = false;
                    }
                }
                else if (CK_ED_32CH_GR2.Checked)
                {
                    // The second 32-channel group has its own checkbox and its own four stored
                    // masks, separate from group 1.
                    NUM_RF_CH_MASK_0.Value = perf.gChMask_CN_32GR2_0;
                    NUM_RF_CH_MASK_1.Value = perf.gChMask_CN_32GR2_1;
                    NUM_RF_CH_MASK_2.Value = perf.gChMask_CN_32GR2_2;
                    NUM_RF_CH_MASK_3.Value = perf.gChMask_CN_32GR2_3;

                    NUM_RF_CH_MASK_0.Visible = true;
                    NUM_RF_CH_MASK_1.Visible = true;
                    NUM_RF_CH_MASK_2.Visible = true;
                    PN_CHMASK_3.Visible = true;
                    PN_CHMASK_4.Visible = false;
                    PN_CHMASK_5.Visible = false;
                }
            }
        }
        /// <summary>
        /// Writes the fields back into the same perf masks that set_ed_ch_mask_val_cn reads, chosen
        /// by the same checkbox and text tests, so that a load followed by a save keeps each plan's
        /// masks apart. The end-device path does not look at the LoRa version or the plan label,
        /// and when neither checkbox is ticked nothing is saved.
        /// </summary>
        private void save_ed_ch_mask_val_cn()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("ED"))
            {
                if (CK_ED_64CH.Checked)
                {
                    if (CK_ED_64CH.Text.Equals("96 CH"))
                    {
                        // The explicit decimal-to-ushort cast throws OverflowException for values
                        // above 65535, which the field Maximum of 65535 set elsewhere keeps from
                        // occurring.
                        perf.gChMask_CN_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                        perf.gChMask_CN_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                        perf.gChMask_CN_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                        perf.gChMask_CN_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                        perf.gChMask_CN_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                        perf.gChMask_CN_5 = (ushort)NUM_RF_CH_MASK_5.Value;
                    }
                    else if (CK_ED_64CH.Text.Contains("32"))
                    {
                        perf.gChMask_CN_32GR1_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                        perf.gChMask_CN_32GR1_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                        perf.gChMask_CN_32GR1_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                        perf.gChMask_CN_32GR1_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                    }
                    else if (CK_ED_64CH.Text.Contains("48"))
                    {
                        perf.gChMask_CN_48GR_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                        perf.gChMask_CN_48GR_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                        perf.gChMask_CN_48GR_2 = (ushort)NUM_RF_CH_MASK_2.Value;

                    }
                }
                else if (CK_ED_32CH_GR2.Checked)
                {
                    perf.gChMask_CN_32GR2_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    perf.gChMask_CN_32GR2_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    perf.gChMask_CN_32GR2_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    perf.gChMask_CN_32GR2_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                }
            }
            else
            {
                // Any device type without "ED" in its text is saved as a gateway, with all six
                // groups.
                perf.gChMask_CN_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                perf.gChMask_CN_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                perf.gChMask_CN_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                perf.gChMask_CN_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                perf.gChMask_CN_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                perf.gChMask_CN_5 = (ushort)NUM_RF_CH_MASK_5.Value;
            }
        }
    }
}
