/*
 * Rebuilds the CN470 uplink and downlink channel lists shown on the form. From the same settings
 * it also works out the second receive window (RX2) frequency and the target downlink frequency
 * table. The one method reads the device type, protocol version, option labels, a group index and
 * six 16-bit channel mask controls. It clears both list boxes and appends one line per channel,
 * giving the channel name and its frequency in MHz. Channel frequencies are a base plus 0.2 MHz
 * per channel, and each mask control gates a block of 16 channel numbers. The shared integer
 * rwc.gForbid_region_idx is set on entry and cleared on exit, so a call made while a rebuild is
 * running returns at once.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;


using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using CefSharp;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Works in three stages. First it checks the guard and sets up the panels. Then it runs
        /// the mask and data-rate helpers for the device type. Last it builds the lists, choosing a
        /// branch by device type, version text, option text and channel plan label. Each line is a
        /// zero-padded channel name and a frequency with four decimals. If no device type, version
        /// or plan matches, the lists stay empty and base_f_rx2 stays at 470.3. Results go to the
        /// two rich text boxes, perf.gPER_TESTING_TARGET_DL_FREQ_LIST, the mask controls it
        /// rewrites and NUM_PERF_RX2_FREQ.
        /// </summary>
        private void update_ch_list_cn470()
        {
            // frm_order holds the flag's value at entry; it is 1 only while another rebuild is
            // under way.
            int frm_order = rwc.gForbid_region_idx;

            // Returning here stops re-entry. Assigning control values further down, such as the
            // mask Value properties, can raise change events, and any call back into this method
            // during the rebuild ends at this check.
            if (frm_order == 1) return;
            rwc.gForbid_region_idx = 1;

            // Both boxes are emptied first because every branch below only appends. Without this
            // step the new channels would follow the previous listing.
            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();

            set_tx_pow_ch_mask_range("CN");
            // The transmit power mask panel is hidden and the beacon and region panels are shown.
            // The uplink frequency change panel appears only for an end device with CK_ED_8CH
            // checked, or for a gateway whose activation text contains ABP.
            PN_PERF_TXPOW_CHMASK.Visible = false;
            LB_BCON_INFO.Visible = true;
            PN_CHANGE_UL_CH_FREQ.Visible = ((GetText(LB_CFG_DUT_TYPE).Contains("END") && CK_ED_8CH.Checked) || (GetText(LB_CFG_DUT_TYPE).Contains("GATE") && CB_OTAA_ABP.Text.Contains("ABP"))) ? true : false;
            PN_REGION_OP.Visible = true;
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {

				// Passes the CN470 region and its data rate tables to set_edt_dr_list. The end
				// device channel mask values are loaded only when the region label also contains
				// CN.
				set_edt_dr_list(perf.REGION_CN_470, perf.NUN_ED_DR_CN, perf.NUN_ED_RX2_DR_CN, perf.PARM_INIT_SYS_RF_CN470_BCON_DR_VALUE, 2, 0);

				if (LB_CFG_REGION.Text.Contains("CN"))
				{
					set_ed_ch_mask_val_cn();
				}
                
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // For a gateway, set_ch_mask_max runs before set_gw_ch_mask_val_cn writes the CN
                // mask values, and the gateway data rate list is loaded last.
                set_ch_mask_max();
                set_gw_ch_mask_val_cn();

				set_gw_dr_list(perf.REGION_CN_470);
			}

            // Runs before the RX2 frequency is worked out below. For end devices, the value
            // computed later can then replace NUM_PERF_RX2_FREQ.
            set_rx2_freq_dr_ato_region();

            // ch_order picks the channel group. The ICA branches below reduce it to a place from 0
            // to 3 within one of four sub-bands.
            int ch_order = get_cn_grp_idx(LB_CFG_LORA_OP.Text, CB_RF_CHGRP.Text);
            int base_idx_ul = 0, base_idx_dl = 0;
            // These defaults stay in force whenever no branch below assigns them, so an unmatched
            // case reports base index 0 and 470.3 MHz.
            double base_f_ul = 470.3, base_f_dl = 470.3, base_f_rx2 = 470.3;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // The uplink box was cleared above, so this trace shows only the settings.
                myDebug_msg("update_ch_list_cn470() " + LB_CFG_DUT_TYPE.Text + " " + LB_CFG_LORA_OP.Text + " " + CK_ED_64CH.Checked.ToString() + "\n" + "\n" + RTB_UL_CH_LISTUP.Text);

                // The version is matched as a substring, so the label only has to contain the
                // version text.
                if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                {
                    if (GetText(LB_CFG_LORA_OP).Contains("ICA"))
                    {
                        // In SAME mode, uplink and downlink use the same sub-band. A ch_order from
                        // 0 to 15 picks one of four sub-bands in blocks of four. Each block sets
                        // the base channel index, base frequency and RX2 start, then reduces
                        // ch_order to 0–3. A ch_order outside 0–15 keeps the defaults.
                        if (CB_CLAA_MODE.Text.Contains("SAME"))
                        {
                            if (ch_order < 4)
                            {
                                base_idx_ul = 0;
                                base_f_ul = 470.3;

                                base_idx_dl = base_idx_ul;
                                base_f_dl = base_f_ul;
                                ch_order = ch_order + 0;

                                base_f_rx2 = 471.7;
                            }
                            else if (ch_order >= 4 && ch_order < 8)
                            {
                                // Example with gBASE_CH_NUM of 8: ch_order 5 lands here and
                                // becomes 1. Uplink and downlink channels are 108 to 115 at 491.9
                                // to 493.3 MHz, and RX2 is 491.7 + 1.6 = 493.3 MHz.
                                base_idx_ul = 100;
                                base_f_ul = 490.3;

                                base_idx_dl = base_idx_ul;
                                base_f_dl = base_f_ul;
                                ch_order = ch_order - 4;

                                base_f_rx2 = 491.7;
                            }
                            else if (ch_order >= 8 && ch_order < 12)
                            {
                                base_idx_ul = 68;
                                base_f_ul = 483.9;

                                base_idx_dl = base_idx_ul;
                                base_f_dl = base_f_ul;
                                ch_order = ch_order - 8;

                                base_f_rx2 = 485.3;
                            }
                            else if (ch_order >= 12 && ch_order < 16)
                            {
                                base_idx_ul = 166;
                                base_f_ul = 503.5;

                                base_idx_dl = base_idx_ul;
                                base_f_dl = base_f_ul;
                                ch_order = ch_order - 12;

                                base_f_rx2 = 504.9;
                            }

                        }
                        else if (CB_CLAA_MODE.Text.Contains("INTER"))
                        {
                            if (ch_order < 4)
                            {
                                base_idx_ul = 0;
                                base_f_ul = 470.3;

                                base_idx_dl = 68;
                                base_f_dl = 483.9;
                                ch_order = ch_order + 0;

                                base_f_rx2 = 485.3;
                            }
                            else if (ch_order >= 4 && ch_order < 8)
                            {
                                base_idx_ul = 100;
                                base_f_ul = 490.3;

                                base_idx_dl = 166;
                                base_f_dl = 503.5;
                                ch_order = ch_order - 4;

                                base_f_rx2 = 504.9;
                            }
                            else if (ch_order >= 8 && ch_order < 12)
                            {
                                // Example with gBASE_CH_NUM of 8: ch_order 10 reduces to 2. Uplink
                                // channels are 84 to 91 at 487.1 to 488.5 MHz, downlink channels
                                // 16 to 23 at 473.5 to 474.9 MHz, and RX2 is 471.7 + 3.2 = 474.9
                                // MHz.
                                base_idx_ul = 68;
                                base_f_ul = 483.9;

                                base_idx_dl = 0;
                                base_f_dl = 470.3;
                                ch_order = ch_order - 8;

                                base_f_rx2 = 471.7;
                            }
                            else if (ch_order >= 12 && ch_order < 16)
                            {
                                base_idx_ul = 166;
                                base_f_ul = 503.5;

                                base_idx_dl = 100;
                                base_f_dl = 490.3;
                                ch_order = ch_order - 12;

                                base_f_rx2 = 491.7;
                            }

                        }

                        // Each RX2 start is its downlink base plus 1.4 MHz. Adding 1.6 MHz per
                        // group therefore gives base_f_dl + 1.4 + 1.6 × ch_order, the same
                        // frequency as downlink entry i = 7 of the listed group.
                        base_f_rx2 = base_f_rx2 + 1.6 * (ch_order);
                        for (int i = 0; i < gBASE_CH_NUM; i++)
                        {
                            // The channel number uses ch_order % 4 while the frequency uses
                            // ch_order directly. For a reduced ch_order of 0 to 3 both add 8
                            // channels per group.
                            RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (base_idx_ul + i + 8 * (ch_order % 4)).ToString("D3") + "  " + ((base_f_ul + 0.2 * (i + (ch_order) * 8))).ToString("F4").Replace(gSepChar, ".") + "\n");
                        }
                        for (int i = 0; i < gBASE_CH_NUM; i++)
                        {
                            RTB_DL_CH_LISTUP.AppendText("DL_CH_" + (base_idx_dl + i + 8 * (ch_order % 4)).ToString("D3") + "  " + ((base_f_dl + 0.2 * (i + (ch_order) * 8))).ToString("F4").Replace(gSepChar, ".") + "\n");
                            // Target entries 0 to 7 get 485.5 to 486.9 MHz whatever group is
                            // chosen.
                            if (i < 8) perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(485.5 + 0.2 * i);
                        }
                        myDebug_msg("update_ch_list_cn470()1 " + LB_CFG_DUT_TYPE.Text + " " + LB_CFG_LORA_OP.Text + " " + CK_ED_64CH.Checked.ToString() + "\n" + "\n" + RTB_UL_CH_LISTUP.Text);
                    }
                    else
                    {
                        // Non-ICA plans on these versions use a fixed RX2 of 505.3 MHz, in both
                        // 64-channel and group modes.
                        base_f_rx2 = 505.3;
                        if (CK_ED_64CH.Checked)
                        {
                            myDebug_msg("update_ch_list_cn470()2 " + NUM_RF_CH_MASK_0.Text);
                            myDebug_msg("update_ch_list_cn470()2 " + NUM_RF_CH_MASK_1.Text);
                            myDebug_msg("update_ch_list_cn470()2 " + NUM_RF_CH_MASK_2.Text);
                            myDebug_msg("update_ch_list_cn470()2 " + NUM_RF_CH_MASK_3.Text);
                            myDebug_msg("update_ch_list_cn470()2 " + NUM_RF_CH_MASK_4.Text);
                            myDebug_msg("update_ch_list_cn470()2 " + NUM_RF_CH_MASK_5.Text);

                            // Bit b of mask k enables uplink channel 16k + b at 470.3 + 0.2 × (16k
                            // + b) MHz. The decimal Value is cast to int before shifting. Example:
                            // mask 1 = 0x0003 lists UL_CH_16 at 473.5 and UL_CH_17 at 473.7 MHz.
                            for (int i = 0; i < 16; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
                                {
                                    RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                            }
                            for (int i = 16; i < 32; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
                                {
                                    RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                            }
                            for (int i = 32; i < 48; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
                                {
                                    RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                            }
                            for (int i = 48; i < 64; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_3.Value >> (i - 48)) & 0x01) == 1)
                                {
                                    RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                            }
                            for (int i = 64; i < 80; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_4.Value >> (i - 64)) & 0x01) == 1)
                                {
                                    RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                            }
                            for (int i = 80; i < 96; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_5.Value >> (i - 80)) & 0x01) == 1)
                                {
                                    RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                            }


                            // Downlink channel n, from 0 to 47, sits at 500.3 + 0.2n MHz. It is
                            // listed once if uplink n or uplink n + 48 is enabled, since masks k
                            // and k + 3 hold those two bits. Example: only bit 0 of mask 3 set
                            // (UL_CH_48) lists DL_CH_00 at 500.3 MHz.
                            for (int i = 0; i < 16; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1 | (((int)NUM_RF_CH_MASK_3.Value >> i) & 0x01) == 1)
                                {
                                    RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                                // Target entries 0 to 7 get 500.3 to 501.7 MHz regardless of the
                                // masks.
                                if (i < 8) perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(500.3 + 0.2 * i);
                            }
                            for (int i = 16; i < 32; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1 | (((int)NUM_RF_CH_MASK_4.Value >> (i - 16)) & 0x01) == 1)
                                {
                                    RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                            }
                            for (int i = 32; i < 48; i++)
                            {
                                if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1 | (((int)NUM_RF_CH_MASK_5.Value >> (i - 32)) & 0x01) == 1)
                                {
                                    RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
                                }
                            }
                            myDebug_msg("update_ch_list_cn470()2 " + LB_CFG_DUT_TYPE.Text + " " + LB_CFG_LORA_OP.Text + " " + CK_ED_64CH.Checked.ToString() + "\n" + "\n" + RTB_UL_CH_LISTUP.Text);
                        }
                        else
                        {
                            // Group mode lists one block of uplink channels, starting at channel 8
                            // × ch_order, at 470.3 MHz plus 0.2 per channel. The test target table
                            // takes these uplink frequencies.
                            for (int i = 0; i < gBASE_CH_NUM; i++)
                            {
                                RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (i + 8 * ch_order).ToString("D2") + "  " + ((470.3 + 0.2 * (i + 8 * ch_order))).ToString("F4").Replace(gSepChar, ".") + "\n");
                                perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(470.3 + 0.2 * (i + 8 * ch_order));
                            }
                            for (int i = 0; i < gBASE_CH_NUM; i++)
                            {
                                // Downlink groups wrap every six uplink groups. Example: ch_order
                                // 7 gives uplink 56 to 63 at 481.5 to 482.9 MHz, and downlink 8 to
                                // 15 at 501.9 to 503.3 MHz, since 7 % 6 = 1.
                                RTB_DL_CH_LISTUP.AppendText("DL_CH_" + (i + 8 * (ch_order % 6)).ToString("D2") + "  " + ((500.3 + 0.2 * (i + 8 * (ch_order % 6)))).ToString("F4").Replace(gSepChar, ".") + "\n");
                            }
                            myDebug_msg("update_ch_list_cn470()3 " + LB_CFG_DUT_TYPE.Text + " " + LB_CFG_LORA_OP.Text + " " + CK_ED_64CH.Checked.ToString() + "\n" + "\n" + RTB_UL_CH_LISTUP.Text);
                        }
                    }

                }
                else if (GetText(LB_CFG_LORA_VER).Contains("1.0.4") || GetText(LB_CFG_LORA_VER).Contains("1.1"))
                {

					// On newer versions, the 64-channel and second 32-channel options list a whole
					// half of the plan rather than one group.
					if (CK_ED_64CH.Checked || CK_ED_32CH_GR2.Checked)
					{
						int i = 0;
						double f = 0;

						if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
						{
							if (CK_ED_64CH.Checked)
							{
								// The 64-channel option keeps the low 16 bits of masks 0 and 1 and
								// clears masks 2 and 3; the second-half option does the reverse.
								// With both checked the steps run in turn, and all four masks end
								// at zero. Each Value assignment can raise ValueChanged, and the
								// guard flag keeps a nested call from rebuilding.
								NUM_RF_CH_MASK_0.Value = (int)NUM_RF_CH_MASK_0.Value & 0xffff;
								NUM_RF_CH_MASK_1.Value = (int)NUM_RF_CH_MASK_1.Value & 0xffff;
								NUM_RF_CH_MASK_2.Value = (int)NUM_RF_CH_MASK_2.Value & 0x0000;
								NUM_RF_CH_MASK_3.Value = (int)NUM_RF_CH_MASK_3.Value & 0x0000;
							}

							if (CK_ED_32CH_GR2.Checked)
							{
								NUM_RF_CH_MASK_0.Value = (int)NUM_RF_CH_MASK_0.Value & 0x0000;
								NUM_RF_CH_MASK_1.Value = (int)NUM_RF_CH_MASK_1.Value & 0x0000;
								NUM_RF_CH_MASK_2.Value = (int)NUM_RF_CH_MASK_2.Value & 0xffff;
								NUM_RF_CH_MASK_3.Value = (int)NUM_RF_CH_MASK_3.Value & 0xffff;
							}

							// The test target table always receives all 64 uplink frequencies:
							// 470.3 to 476.5 MHz for entries 0 to 31 and 503.5 to 509.7 MHz for 32
							// to 63. The uplink box shows only the half whose option is checked.
							for (i = 0; i < 32; i++)
							{
								f = 470.3 + 0.2 * i;
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = f;
								if (CK_ED_64CH.Checked)
								{
									RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
								}
							}
							for (i = 32; i < 64; i++)
							{
								f = 503.5 + (i - 32) * 0.2;
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = f;
								if (CK_ED_32CH_GR2.Checked)
								{
									RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
								}
							}

							// Downlink entries 0 to 31 run from 483.9 to 490.1 MHz and appear under
							// the 64-channel option; entries 32 to 63 appear under the second-half option.
							for (i = 0; i < 64; i++)
							{
								f = 483.9 + i * 0.2;
								if (CK_ED_64CH.Checked && i < 32)
								{
									RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
								}
								if (CK_ED_32CH_GR2.Checked && i >= 32)
								{
									RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
								}
							}
						}

						else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
						{
							if (CK_ED_64CH.Checked)
							{
								NUM_RF_CH_MASK_0.Value = (int)NUM_RF_CH_MASK_0.Value & 0xffff;
								NUM_RF_CH_MASK_1.Value = (int)NUM_RF_CH_MASK_1.Value & 0xffff;
								NUM_RF_CH_MASK_2.Value = (int)NUM_RF_CH_MASK_2.Value & 0x0000;
								NUM_RF_CH_MASK_3.Value = (int)NUM_RF_CH_MASK_3.Value & 0x0000;
							}

							if (CK_ED_32CH_GR2.Checked)
							{
								NUM_RF_CH_MASK_0.Value = (int)NUM_RF_CH_MASK_0.Value & 0x0000;
								NUM_RF_CH_MASK_1.Value = (int)NUM_RF_CH_MASK_1.Value & 0x0000;
								NUM_RF_CH_MASK_2.Value = (int)NUM_RF_CH_MASK_2.Value & 0xffff;
								NUM_RF_CH_MASK_3.Value = (int)NUM_RF_CH_MASK_3.Value & 0xffff;
							}

							// In 20M_B, uplink and downlink lines share frequencies: 476.9 to
							// 483.1 MHz for the first half and 496.9 to 503.1 MHz for the second.
							for (i = 0; i < 32; i++)
							{
								f = 476.9 + i * 0.2;
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = f;
								if (CK_ED_64CH.Checked)
								{
									RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
									RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
								}
							}
							for (i = 32; i < 64; i++)
							{
								f = 496.9 + (i - 32) * 0.2;
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = f;
								if (CK_ED_32CH_GR2.Checked)
								{
									RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
									RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
								}
							}
						}

						else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
						{
							// 26M_A lists 48 uplink channels at 470.3 to 479.7 MHz and 24 downlink
							// channels at 490.1 to 494.7 MHz, without reading the masks.
							for (i = 0; i < 48; i++)
							{
								f = 470.3 + i * 0.2;
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = f;
								RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
							}
							for (i = 0; i < 24; i++)
							{
								f = 490.1 + i * 0.2;
								RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
							}
						}

						else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
						{
							// 26M_B uses 480.3 to 489.7 MHz for uplink and 500.1 to 504.7 MHz for
							// downlink.
							for (i = 0; i < 48; i++)
							{
								f = 480.3 + i * 0.2;
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = f;
								RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
							}
							for (i = 0; i < 24; i++)
							{
								f = 500.1 + i * 0.2;
								// Entries 0 to 23 of the target table are overwritten with the
								// downlink frequencies. The table ends as 24 downlink values
								// followed by the uplink values in entries 24 to 47.
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = f;
								RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("00") + " " + f.ToString("F4").Replace(gSepChar, ".") + "\n");
							}
						}
					}
					else
					{

						if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
						{
							// In single-group mode for 20M_A, groups 0 to 3 count from 470.3 MHz
							// and groups from 4 up count from 503.5 MHz, with ch_order % 4 giving
							// the place in the half. Example with gBASE_CH_NUM of 8: ch_order 5
							// lists UL_CH_40 to 47 at 505.1 to 506.5 MHz.
							double base_cf = ((ch_order < 4) ? 470.3 : 503.5);

							// RX2 moves 1.6 MHz per group from 485.3 MHz; any activation text
							// without OTAA uses a fixed 486.9 MHz.
							base_f_rx2 = 485.3 + 1.6 * (ch_order);

							if (!CB_OTAA_ABP.Text.Contains("OTAA"))
							{
								base_f_rx2 = 486.9;
							}

							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (i + gBASE_CH_NUM * ch_order).ToString("D2") + "  " + ((base_cf + 0.2 * (i + gBASE_CH_NUM * (ch_order % 4)))).ToString("F4").Replace(gSepChar, ".") + "\n");
								// The target table uses base_cf plus 8 channels per group within
								// the half.
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(base_cf + 0.2 * (i + 8 * (ch_order % 4)));
							}
							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								// Downlink channels take the uplink numbers at 483.9 MHz plus 0.2
								// per channel. Example: ch_order 5 with gBASE_CH_NUM of 8 gives
								// 491.9 to 493.3 MHz.
								RTB_DL_CH_LISTUP.AppendText("DL_CH_" + (i + gBASE_CH_NUM * ch_order).ToString("D2") + "  " + ((483.9 + 0.2 * (i + gBASE_CH_NUM * ch_order))).ToString("F4").Replace(gSepChar, ".") + "\n");
							}
						}
						else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
						{
							// 20M_B switches halves at group 4, between 476.9 and 496.9 MHz, and
							// the uplink and downlink lines get the same frequency. RX2 is 478.3
							// or 498.3 MHz, and always 498.3 MHz without OTAA.
							double base_cf = ((ch_order < 4) ? 476.9 : 496.9);

							base_f_rx2 = ((ch_order < 4) ? 478.3 : 498.3);

							if (!CB_OTAA_ABP.Text.Contains("OTAA"))
							{
								base_f_rx2 = 498.3;
							}

							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (i + gBASE_CH_NUM * ch_order).ToString("D2") + "  " + ((base_cf + 0.2 * (i + gBASE_CH_NUM * (ch_order % 4)))).ToString("F4").Replace(gSepChar, ".") + "\n");
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(base_cf + 0.2 * (i + 8 * (ch_order % 4)));
							}
							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_DL_CH_LISTUP.AppendText("DL_CH_" + (i + gBASE_CH_NUM * ch_order).ToString("D2") + "  " + ((base_cf + 0.2 * (i + gBASE_CH_NUM * (ch_order % 4)))).ToString("F4").Replace(gSepChar, ".") + "\n");
							}
						}
						else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
						{
							// In 26M_A, uplink groups continue from 470.3 MHz, while downlink
							// groups wrap every three uplink groups starting at 490.1 MHz. Example
							// with gBASE_CH_NUM of 8: ch_order 4 gives downlink 8 to 15 at 491.7
							// to 493.1 MHz.
							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (i + gBASE_CH_NUM * ch_order).ToString("D2") + "  " + ((470.3 + 0.2 * (i + gBASE_CH_NUM * ch_order))).ToString("F4").Replace(gSepChar, ".") + "\n");
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(470.3 + 0.2 * (i + 8 * ch_order));
							}
							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_DL_CH_LISTUP.AppendText("DL_CH_" + (i + gBASE_CH_NUM * (ch_order % 3)).ToString("D2") + "  " + ((490.1 + 0.2 * (i + gBASE_CH_NUM * (ch_order % 3)))).ToString("F4").Replace(gSepChar, ".") + "\n");
							}
							base_f_rx2 = 492.5;
						}
						else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
						{
							// 26M_B does the same with 480.3 MHz for uplink and 500.1 MHz for
							// downlink, and sets RX2 to 502.5 MHz.
							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (i + gBASE_CH_NUM * ch_order).ToString("D2") + "  " + ((480.3 + 0.2 * (i + gBASE_CH_NUM * ch_order))).ToString("F4").Replace(gSepChar, ".") + "\n");
								perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(480.3 + 0.2 * (i + gBASE_CH_NUM * ch_order));
							}
							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_DL_CH_LISTUP.AppendText("DL_CH_" + (i + gBASE_CH_NUM * (ch_order % 3)).ToString("D2") + "  " + ((500.1 + 0.2 * (i + gBASE_CH_NUM * (ch_order % 3)))).ToString("F4").Replace(gSepChar, ".") + "\n");
							}
							base_f_rx2 = 502.5;
						}
					}



					// RX2 is set again here for every plan after either listing branch. The
					// half-band branches above set none, so this gives them the same values as the
					// group branch. A plan label matching none of the four leaves 470.3 MHz.
					if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
					{
						base_f_rx2 = 485.3 + 1.6 * (ch_order);

						if (!CB_OTAA_ABP.Text.Contains("OTAA"))
						{
							base_f_rx2 = 486.9;
						}
					}
					else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
					{
						base_f_rx2 = ((ch_order < 4) ? 478.3 : 498.3);

						if (!CB_OTAA_ABP.Text.Contains("OTAA"))
						{
							base_f_rx2 = 498.3;
						}
					}
					else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
					{
						base_f_rx2 = 492.5;
					}
					else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
					{
						base_f_rx2 = 502.5;
					}
				}
                // The RX2 field is written only while LB_PERF_SENS_RX2 is drawn in black; any
                // other colour leaves the field unchanged. The double is cast to decimal for the
                // NumericUpDown.
                if (LB_PERF_SENS_RX2.ForeColor == System.Drawing.Color.Black) NUM_PERF_RX2_FREQ.Value = (decimal)base_f_rx2;
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {

				if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
				{
					if (GetText(LB_CFG_LORA_OP).Contains("ICA"))
					{
						// Gateway channel numbers keep the plan mapping, channel n at 470.3 + 0.2n
						// MHz. That gives 96 uplink channels, 8 to 103, at 471.9 to 490.9 MHz, and
						// 48 downlink channels, 76 to 123, at 485.5 to 494.9 MHz.
						if (CK_ED_64CH.Checked)
						{
							for (int i = 0; i < 96; i++)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", 8 + i, (471.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
							for (int i = 0; i < 48; i++)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", 76 + i, (485.5 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								if (i < 8) perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(485.5 + 0.2 * i);
							}
						}
						else
						{
							// Without the 64-channel option, only the first gBASE_CH_NUM channels
							// of each of those ranges are listed.
							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", 8 + i, (471.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
							for (int i = 0; i < gBASE_CH_NUM; i++)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", 76 + i, (485.5 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								if (i < 8) perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(485.5 + 0.2 * i);
							}
						}
					}
					else
					{
						// For non-ICA gateways, both branches build the same mask-driven lists as
						// the end device 64-channel case. Downlink n is listed when uplink n or n
						// + 48 is enabled, and target entries 0 to 7 get 500.3 to 501.7 MHz.
						if (CK_ED_64CH.Checked)
						{
							myDebug_msg("update_ch_list_cn470()\n");

							for (int i = 0; i < 16; i++)
							{
								if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 16; i < 32; i++)
							{
								if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 32; i < 48; i++)
							{
								if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 48; i < 64; i++)
							{
								if ((((int)NUM_RF_CH_MASK_3.Value >> (i - 48)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 64; i < 80; i++)
							{
								if ((((int)NUM_RF_CH_MASK_4.Value >> (i - 64)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 80; i < 96; i++)
							{
								if ((((int)NUM_RF_CH_MASK_5.Value >> (i - 80)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}


							for (int i = 0; i < 16; i++)
							{
								if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_3.Value >> i) & 0x01) == 1)
								{
									RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
								if (i < 8) perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(500.3 + 0.2 * i);
							}
							for (int i = 16; i < 32; i++)
							{
								if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_4.Value >> (i - 16)) & 0x01) == 1)
								{
									RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 32; i < 48; i++)
							{
								if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_5.Value >> (i - 32)) & 0x01) == 1)
								{
									RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							myDebug_msg("update_ch_list_cn470()\n" + "\n" + RTB_UL_CH_LISTUP.Text);
						}
						else
						{
							// Produces the same listing as the 64-channel branch, without the
							// trace messages.
							for (int i = 0; i < 16; i++)
							{
								if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 16; i < 32; i++)
							{
								if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 32; i < 48; i++)
							{
								if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 48; i < 64; i++)
							{
								if ((((int)NUM_RF_CH_MASK_3.Value >> (i - 48)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 64; i < 80; i++)
							{
								if ((((int)NUM_RF_CH_MASK_4.Value >> (i - 64)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 80; i < 96; i++)
							{
								if ((((int)NUM_RF_CH_MASK_5.Value >> (i - 80)) & 0x01) == 1)
								{
									RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}


							for (int i = 0; i < 16; i++)
							{
								if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_3.Value >> i) & 0x01) == 1)
								{
									RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
								if (i < 8) perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(500.3 + 0.2 * i);
							}
							for (int i = 16; i < 32; i++)
							{
								if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_4.Value >> (i - 16)) & 0x01) == 1)
								{
									RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
							for (int i = 32; i < 48; i++)
							{
								if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_5.Value >> (i - 32)) & 0x01) == 1)
								{
									RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
								}
							}
						}
					}
				}
				else if (GetText(LB_CFG_LORA_VER).Contains("1.0.4") || GetText(LB_CFG_LORA_VER).Contains("1.1"))
				{
					// On newer versions, gateway lists are gated by masks 0 to 3, with bit b of
					// mask k enabling channel 16k + b. Each frequency formula uses that
					// channel number, counted from 32 in an upper half.
					if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
					{
						base_f_rx2 = 486.9;

						for (int i = 0; i < 16; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 16; i < 32; i++)
						{
							if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 32; i < 48; i++)
						{
							if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
							{
								// For masks 2 and 3 the frequency is 503.5 + 0.2 × (i - 32) with i
								// from 32 up; bit 0 of mask 2 lists UL_CH_32 at 503.5 MHz.
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (503.5 + 0.2 * (i - 32)).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 48; i < 64; i++)
						{
							if ((((int)NUM_RF_CH_MASK_3.Value >> (i - 48)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (503.5 + 0.2 * (i - 32)).ToString("F4").Replace(gSepChar, ".")));
							}
						}

						// Each enabled channel n also lists downlink n at 483.9 + 0.2n MHz, across
						// all four masks.
						for (int i = 0; i < 16; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (483.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 16; i < 32; i++)
						{
							if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (483.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 32; i < 48; i++)
						{
							if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (483.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 48; i < 64; i++)
						{
							if ((((int)NUM_RF_CH_MASK_3.Value >> (i - 48)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (483.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
					}
					else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
					{
						// 20M_B uses one formula for both directions: 476.9 + 0.2n MHz for n below
						// 32 and 496.9 + 0.2(n - 32) MHz from 32 up. RX2 is chosen by ch_order.
						base_f_rx2 = ((ch_order < 4) ? 478.3 : 498.3);

						for (int i = 0; i < 16; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (476.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 16; i < 32; i++)
						{
							if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (476.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 32; i < 48; i++)
						{
							if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (496.9 + 0.2 * (i - 32)).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 48; i < 64; i++)
						{
							if ((((int)NUM_RF_CH_MASK_3.Value >> (i - 48)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (496.9 + 0.2 * (i - 32)).ToString("F4").Replace(gSepChar, ".")));
							}
						}

						for (int i = 0; i < 16; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (476.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 16; i < 32; i++)
						{
							if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (476.9 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 32; i < 48; i++)
						{
							if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (496.9 + 0.2 * (i - 32)).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 48; i < 64; i++)
						{
							if ((((int)NUM_RF_CH_MASK_3.Value >> (i - 48)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (496.9 + 0.2 * (i - 32)).ToString("F4").Replace(gSepChar, ".")));
							}
						}
					}
					else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
					{
						base_f_rx2 = 492.5;

						// 26M_A gates 48 uplink channels with masks 0 to 2, at 470.3 + 0.2n MHz.
						for (int i = 0; i < 16; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 16; i < 32; i++)
						{
							if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 32; i < 48; i++)
						{
							if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (470.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}

						// Downlink n, from 0 to 23, at 490.1 + 0.2n MHz, is listed when uplink n
						// or n + 24 is enabled. The three loops find those two bits in whichever
						// masks hold them. Example: only UL_CH_30 enabled (bit 14 of mask 1) lists
						// DL_CH_06 at 491.3 MHz.
						for (int i = 0; i < 8; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_1.Value >> (i + 8)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (490.1 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 8; i < 16; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_2.Value >> (i - 8)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (490.1 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 16; i < 24; i++)
						{
							if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_2.Value >> (i - 8)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (490.1 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
					}
					else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
					{
						base_f_rx2 = 502.5;

						// 26M_B repeats this layout with uplink at 480.3 + 0.2n MHz and downlink
						// at 500.1 + 0.2n MHz.
						for (int i = 0; i < 16; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (480.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 16; i < 32; i++)
						{
							if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (480.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 32; i < 48; i++)
						{
							if ((((int)NUM_RF_CH_MASK_2.Value >> (i - 32)) & 0x01) == 1)
							{
								RTB_UL_CH_LISTUP.AppendText(String.Format("UL_CH_{0:D2}  {1}\n", i, (480.3 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}

						// Uses the same n and n + 24 pairing as 26M_A, so bit 14 of mask 1 lists
						// DL_CH_06 here at 501.3 MHz.
						for (int i = 0; i < 8; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_1.Value >> (i + 8)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.1 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 8; i < 16; i++)
						{
							if ((((int)NUM_RF_CH_MASK_0.Value >> i) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_2.Value >> (i - 8)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.1 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
						for (int i = 16; i < 24; i++)
						{
							if ((((int)NUM_RF_CH_MASK_1.Value >> (i - 16)) & 0x01) == 1 || (((int)NUM_RF_CH_MASK_2.Value >> (i - 8)) & 0x01) == 1)
							{
								RTB_DL_CH_LISTUP.AppendText(String.Format("DL_CH_{0:D2}  {1}\n", i, (500.1 + 0.2 * i).ToString("F4").Replace(gSepChar, ".")));
							}
						}
					}
				}
            }
            // The beacon label is shown again after the lists are built, and the selection colour
            // of the uplink box is set to black.
            LB_BCON_INFO.Visible = true;
            RTB_UL_CH_LISTUP.SelectionColor = Color.Black;
            // The beacon limits and RX2 text are refreshed only after the lists and
            // NUM_PERF_RX2_FREQ are in place.
            set_beacon_freq_min_max();

            disp_rx2_freq_dr_text();


            // This is the only place the flag returns to 0, so every call that gets past the guard
            // and completes ends here.
            rwc.gForbid_region_idx = 0;
        }
    }
}
