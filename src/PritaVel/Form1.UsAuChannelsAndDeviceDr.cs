// --------------------------------------------------------------------------------
// File : Form1.cs
//
// Main Block for LoRa Test Application
//
// --------------------------------------------------------------------------------
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Timers;
using System.IO;
using System.IO.Ports;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds one data-rate combo from the table that matches the region label, ghas_64ch_opt
        /// and, for AS and IN, the LoRa version. Region text is matched with Contains in this
        /// else-if order, and the first hit wins. If the text matches no region, the combo is left
        /// empty with nothing selected. In most branches num_item is both the item count and a
        /// direct index into the table, so it must not exceed the table length or the indexing
        /// throws.
        /// </summary>
        private void setup_region_edt_dr(ComboBox myCB, int num_item, int sel)
        {
            // Clearing first lets repeated calls on a region or version change replace the items
            // instead of appending duplicates.
            myCB.Items.Clear();

            // EU_8 and EU_4 share the same tables; only ghas_64ch_opt picks between the SF56 and
            // plain string sets.
            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                for (int i = 0; i < num_item; i++)
                {
                    if (rwc.ghas_64ch_opt == true)
                        myCB.Items.Add(perf.PERF_TEST_EU_EDT_DL_DR_STR_SF56[i]);
                    else
                        myCB.Items.Add(perf.PERF_TEST_EU_EDT_DL_DR_STR[i]);
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                for (int i = 0; i < num_item; i++)
                {
                    if (rwc.ghas_64ch_opt == true)
                        myCB.Items.Add(perf.PERF_TEST_EU_EDT_DL_DR_STR_SF56[i]);
                    else
                        myCB.Items.Add(perf.PERF_TEST_EU_EDT_DL_DR_STR[i]);
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                for (int i = 0; i < num_item; i++)
                    myCB.Items.Add(perf.PERF_TEST_CN_EDT_DL_DR_STR[i]);
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                for (int i = 0; i < num_item; i++)
                {
                    if (rwc.ghas_64ch_opt == true)
                        myCB.Items.Add(perf.PERF_TEST_KR_EDT_DL_DR_STR_SF56[i]);
                    else
                        myCB.Items.Add(perf.PERF_TEST_KR_EDT_DL_DR_STR[i]);
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                for (int i = 0; i < num_item; i++)
                {
                    // Only version text containing 1.0.2 or 1.0.3 selects the V103 tables. Any
                    // other text, including an unrecognised version, falls through to the V104
                    // tables.
                    if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                    {
                        if (rwc.ghas_64ch_opt == true)
                            myCB.Items.Add(perf.PERF_TEST_AS_EDT_DL_DR_STR_V103_SF56[i]);
                        else
                            myCB.Items.Add(perf.PERF_TEST_AS_EDT_DL_DR_STR_V103[i]);
                    }
                    else
                    {
                        if (rwc.ghas_64ch_opt == true)
                            myCB.Items.Add(perf.PERF_TEST_AS_EDT_DL_DR_STR_V104_SF56[i]);
                        else
                            myCB.Items.Add(perf.PERF_TEST_AS_EDT_DL_DR_STR_V104[i]);
                    }
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                for (int i = 0; i < num_item; i++)
                {
                    if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                    {
                        if (rwc.ghas_64ch_opt == true)
                            myCB.Items.Add(perf.PERF_TEST_IN_EDT_DL_DR_STR_V103_SF56[i]);
                        else
                            myCB.Items.Add(perf.PERF_TEST_IN_EDT_DL_DR_STR_V103[i]);
                    }
                    else
                    {
                        if (rwc.ghas_64ch_opt == true)
                            myCB.Items.Add(perf.PERF_TEST_IN_EDT_DL_DR_STR_V104_SF56[i]);
                        else
                            myCB.Items.Add(perf.PERF_TEST_IN_EDT_DL_DR_STR_V104[i]);
                    }
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                // RU always uses the SF56 table, whatever ghas_64ch_opt says.
                for (int i = 0; i < num_item; i++)
                {
                    myCB.Items.Add(perf.PERF_TEST_RU_EDT_DL_DR_STR_SF56[i]);
                }

            }
            else if (GetText(LB_CFG_REGION).Contains("US"))
            {
                // Controls are compared by reference. For an END DEVICE DUT, the TX-power combo
                // and the three link-ADR and three force-rejoin combos get the uplink table. Every
                // other combo (RX2, ping, beacon, FUOTA) and every combo for a gateway DUT falls
                // to the downlink branch.
                if (((myCB == CB_PERF_TXPOW_DR)&&(GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_1_LINKADR_CB_DR)&& (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) || 
                    ((myCB == MAC_2_LINKADR_CB_DR) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) || 
                    ((myCB == MAC_3_LINKADR_CB_DR) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_1_FORCE_REJOIN_DR_CB) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_2_FORCE_REJOIN_DR_CB) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_3_FORCE_REJOIN_DR_CB) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))))
                {
                    if (rwc.ghas_64ch_opt == true)
                    {
                        // The uplink branch copies the whole table and ignores num_item. The
                        // caller's sel is then checked only against this table's length.
                        for (int i = 0; i < perf.PERF_TEST_US_EDT_UL_DR_STR_SF56.Length; i++)
                        {
                            myCB.Items.Add(perf.PERF_TEST_US_EDT_UL_DR_STR_SF56[i]);
                        }
                    }
                    else
                    { 
                        for (int i = 0; i < perf.PERF_TEST_US_EDT_UL_DR_STR.Length; i++)
                        {
                            myCB.Items.Add(perf.PERF_TEST_US_EDT_UL_DR_STR[i]);
                        }
                    }
                }
                else
                {
                    // Downlink combos take just the first num_item entries. For example, num_item
                    // = 4 lists table entries 0 to 3.
                    if (rwc.ghas_64ch_opt == true)
                    {
                        for (int i = 0; i < num_item; i++)
                            myCB.Items.Add(perf.PERF_TEST_US_EDT_DL_DR_STR_SF56[i]);
                    }
                    else
                    {
                        for (int i = 0; i < num_item; i++)
                            myCB.Items.Add(perf.PERF_TEST_US_EDT_DL_DR_STR[i]);
                    }
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                // Same control test as in the US branch, but the uplink and downlink string tables
                // come from the AU set.
                if (((myCB == CB_PERF_TXPOW_DR) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_1_LINKADR_CB_DR)&& (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_2_LINKADR_CB_DR) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_3_LINKADR_CB_DR) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_1_FORCE_REJOIN_DR_CB) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_2_FORCE_REJOIN_DR_CB) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) ||
                    ((myCB == MAC_3_FORCE_REJOIN_DR_CB) && (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))))
                {
                    if (rwc.ghas_64ch_opt == true)
                    {
                        for (int i = 0; i < perf.PERF_TEST_AU_EDT_UL_DR_STR_SF56.Length; i++)
                            myCB.Items.Add(perf.PERF_TEST_AU_EDT_UL_DR_STR_SF56[i]);   
                    }
                    else
                    {
                        for (int i = 0; i < perf.PERF_TEST_AU_EDT_UL_DR_STR.Length; i++)
                            myCB.Items.Add(perf.PERF_TEST_AU_EDT_UL_DR_STR[i]);
                    }

                }
                else
                {
                    if (rwc.ghas_64ch_opt == true)
                    {
                        for (int i = 0; i < num_item; i++)
                            myCB.Items.Add(perf.PERF_TEST_AU_EDT_DL_DR_STR_SF56[i]);                        
                    }
                    else
                    {
                        for (int i = 0; i < num_item; i++)
                            myCB.Items.Add(perf.PERF_TEST_AU_EDT_DL_DR_STR[i]);
                    }
                }
            }

            // Selection rule: for example, sel = 2 with 8 items selects index 2. sel = 10 with 8
            // items only sets Text to the first item and leaves SelectedIndex as Clear left it. An
            // empty combo gets no text at all.
            if (myCB.Items.Count > 0)
            {
                if (sel < myCB.Items.Count)
                {
                    myCB.SelectedIndex = sel;
                    // Text is copied from the selected item so the displayed text matches the
                    // selection.
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }
                else
                {
                    myCB.Text = myCB.Items[0].ToString();
                }
            }

        }

        /// <summary>
        /// Refills every end-device data-rate combo on the form. num_ed_rx1_dr sizes the link-ADR,
        /// ping and force-rejoin lists. num_ed_rx2_dr sizes the RX2, beacon, TX-power and FUOTA
        /// lists. The indices choose the initial selections: ping_dr_idx for link-ADR, ping, beacon
        /// and FUOTA, region_dr_idx for force-rejoin, and rx2_idx for RX2.
        /// </summary>
        private void set_edt_dr_list(int region,int num_ed_rx1_dr, int num_ed_rx2_dr, int ping_dr_idx, int region_dr_idx, int rx2_idx)
        {
            int cur_dr_idx;

            // With gAtest_flag nonzero nothing is rebuilt, and every combo keeps its previous
            // items and selection.
            if (rwc.gAtest_flag == 0)
            {
                setup_region_edt_dr(MAC_1_LINKADR_CB_DR, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_2_LINKADR_CB_DR, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_3_LINKADR_CB_DR, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_1_PING_DR_CB, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_2_PING_DR_CB, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_3_PING_DR_CB, num_ed_rx1_dr, ping_dr_idx);
                setup_region_edt_dr(MAC_1_RXSET_CB_RX2_DR, num_ed_rx2_dr, rx2_idx);
                setup_region_edt_dr(MAC_2_RXSET_CB_RX2_DR, num_ed_rx2_dr, rx2_idx);
                setup_region_edt_dr(MAC_3_RXSET_CB_RX2_DR, num_ed_rx2_dr, rx2_idx);

                setup_region_edt_dr(MAC_1_FORCE_REJOIN_DR_CB, num_ed_rx1_dr, region_dr_idx);
                setup_region_edt_dr(MAC_2_FORCE_REJOIN_DR_CB, num_ed_rx1_dr, region_dr_idx);
                setup_region_edt_dr(MAC_3_FORCE_REJOIN_DR_CB, num_ed_rx1_dr, region_dr_idx);

                setup_region_edt_dr(CB_PROT_RX2_DR, num_ed_rx2_dr, rx2_idx);
                setup_region_edt_dr(CB_CFG_RX2_DR, num_ed_rx2_dr, rx2_idx);
                setup_region_edt_dr(CB_PROT_BEACON_DR, num_ed_rx2_dr, ping_dr_idx);
                setup_region_edt_dr(CB_PROT_BEACON_PING_DR, num_ed_rx2_dr, ping_dr_idx);

                // The current uplink index is fetched before CB_PERF_TXPOW_DR is cleared, then
                // used as its selection. An index past the new list length falls back to showing
                // the first item.
                cur_dr_idx = get_current_ul_dr_index();
                setup_region_edt_dr(CB_PERF_TXPOW_DR, num_ed_rx2_dr, cur_dr_idx);
                setup_region_edt_dr(CB_FUOTA_DL_DR, num_ed_rx2_dr, ping_dr_idx);
            }
        }

        /// <summary>
        /// Lets each link-ADR mask box accept any 16-bit mask from 0 to 65535.
        /// </summary>
        private void update_link_adr_mask_max()
        {
            MAC_1_LINKADR_NUM_CH_MASK.Maximum = UInt16.MaxValue;
            MAC_2_LINKADR_NUM_CH_MASK.Maximum = UInt16.MaxValue;
            MAC_3_LINKADR_NUM_CH_MASK.Maximum = UInt16.MaxValue;
        }

        /// <summary>
        /// Rebuilds the US915 controls: mask boxes, data-rate lists, RX2 settings and the uplink
        /// and downlink channel text. gForbid_region_idx is a re-entry guard: while it is 1, any
        /// call to this method or to update_ch_list_au915 returns at once. This stops a rebuild
        /// from restarting itself while it changes the controls. The flag is cleared again at the
        /// end.
        /// </summary>
        private void update_ch_list_us915()
        {
            if (rwc.gForbid_region_idx == 1)
                return;
            rwc.gForbid_region_idx = 1;

            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();

            PN_PERF_TXPOW_CHMASK.Visible = false;

            LB_BCON_INFO.Visible = true;
            PN_REGION_OP.Visible = false;
            NUM_RF_CH_MASK_0.Visible = true;
            NUM_RF_CH_MASK_1.Visible = true;
            NUM_RF_CH_MASK_2.Visible = true;
            NUM_RF_CH_MASK_3.Visible = true;
            NUM_RF_CH_MASK_4.Visible = true;
            NUM_RF_CH_MASK_5.Visible = true;

            // The TX-power mask range is set for US before the DUT-specific lists and values are
            // filled.
            set_tx_pow_ch_mask_range("US");

            // When the DUT label contains neither END nor GATEWAY, no data-rate lists and no
            // channel lists are built. Only the RX2, beacon and display refresh steps run.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // Example: an end device passes the US beacon data rate as ping_dr_idx, 2 as the
                // force-rejoin selection and 0 as the RX2 selection. The SF56 counts are used when
                // ghas_64ch_opt is set.
                if(rwc.ghas_64ch_opt == true)
                    set_edt_dr_list(perf.REGION_US_915, perf.NUN_ED_DR_US_SF56, perf.NUN_ED_RX2_DR_US_SF56, perf.PARM_INIT_SYS_RF_US915_BCON_DR_VALUE, 2, 0);
                else
                    set_edt_dr_list(perf.REGION_US_915, perf.NUN_ED_DR_US, perf.NUN_ED_RX2_DR_US, perf.PARM_INIT_SYS_RF_US915_BCON_DR_VALUE, 2, 0);
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // NumericUpDown throws when Value is outside Minimum..Maximum. Mask 4's maximum is
                // therefore raised to 65535 before the stored value is written, then lowered to
                // 255 because only its low 8 bits (channels 64 to 71) are used. Example: a stored
                // 0x1FF is shown as 255.
                set_ch_mask_max();
                NUM_RF_CH_MASK_4.Maximum = UInt16.MaxValue;
                NUM_RF_CH_MASK_0.Value = (Decimal)perf.gChMask_US_0;
                NUM_RF_CH_MASK_1.Value = (Decimal)perf.gChMask_US_1;
                NUM_RF_CH_MASK_2.Value = (Decimal)perf.gChMask_US_2;
                NUM_RF_CH_MASK_3.Value = (Decimal)perf.gChMask_US_3;
                NUM_RF_CH_MASK_4.Value = (perf.gChMask_US_4 > 255) ? (Decimal)255 : (Decimal)perf.gChMask_US_4;
                NUM_RF_CH_MASK_4.Maximum = (Decimal)255;
                set_gw_dr_list(perf.REGION_US_915);
            }
            // RX2 frequency and data rate are set after the data-rate combos are refilled, and
            // before the channel lists are drawn.
            set_rx2_freq_dr_ato_region();

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (CK_ED_64CH.Checked == true)
                {
                    for (int i = 0; i < gBASE_CH_NUM; i++)
                    {
                        // Downlink channel i is at 923.3 + 0.6*i MHz. For example, i = 7 gives
                        // 927.5, printed as DL_CH_07  927.5000. F4 rounding hides small
                        // floating-point error in 0.6*i. Each value is also stored for the PER
                        // test.
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + (923.3 + (double)(0.6 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (923.3 + (double)(0.6 * i));
                    }

                    // In 64-channel mode all 64 narrow uplink channels are listed at 902.3 + 0.2*i
                    // MHz, from UL_CH_00 at 902.3 to UL_CH_63 at 914.9.
                    for (int i = 0; i < 64; i++)
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (902.3 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");

                    // Wide channels are numbered from 64 at 903.0 + 1.6*i MHz. For example, i = 7
                    // gives UL_CH_71 at 914.2.
                    for (int i = 0; i < gBASE_CH_NUM; i++)
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (64 + i).ToString("D2") + "  " + (903.0 + (double)(1.6 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");

                }
                else
                {
                    for (int i = 0; i < gBASE_CH_NUM; i++)
                    {
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + (923.3 + (double)(0.6 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (923.3 + (double)(0.6 * i));
                    }


                    // Group mode lists one block of uplink channels starting at channel 8*g, where
                    // g is CB_RF_CHGRP.SelectedIndex. Example: g = 1 lists UL_CH_08 at 903.9
                    // through UL_CH_15 at 905.3.
                    for (int i = 0; i < gBASE_CH_NUM; i++)
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (i + 8 * CB_RF_CHGRP.SelectedIndex).ToString("D2") + "  " + (902.3 + (double)(0.2 * (i + 8 * CB_RF_CHGRP.SelectedIndex))).ToString("F4").Replace(gSepChar, ".") + "\n");

                    // Each group adds exactly one wide channel, 64 + g. Example: g = 1 gives
                    // UL_CH_65 at 904.6.
                    RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (64 + CB_RF_CHGRP.SelectedIndex).ToString("D2") + "  " + (903.0 + (double)(1.6 * CB_RF_CHGRP.SelectedIndex)).ToString("F4").Replace(gSepChar, ".") + "\n");

                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                for (int i = 0; i < gBASE_CH_NUM; i++)
                {
                    RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + (923.3 + (double)(0.6 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    // Here the value is narrowed to float before it is stored, while the
                    // end-device branch stores the double unchanged.
                    perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(923.3 + (double)(0.6 * i));
                }

                // Each of masks 0 to 3 covers 16 channels. Bit b of mask k lists channel 16*k + b
                // at 902.3 + 0.2*channel MHz. Example: NUM_RF_CH_MASK_1 = 3 lists UL_CH_16 at
                // 905.5 and UL_CH_17 at 905.7.
                for (int i = 0; i < 16; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_0.Value >> i & 0x1) == 1)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (902.3 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }

                for (int i = 16; i < 32; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_1.Value >> (i - 16) & 0x1) == 1)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (902.3 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }

                for (int i = 32; i < 48; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_2.Value >> (i - 32) & 0x1) == 1)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (902.3 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }

                for (int i = 48; i < 64; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_3.Value >> (i - 48) & 0x1) == 1)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (902.3 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }

                // Mask 4 uses only bits 0 to 7, for wide channels 64 to 71 at 903.0 + 1.6*(i-64)
                // MHz. Higher bits are never read.
                for (int i = 64; i < 72; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_4.Value >> (i - 64) & 0x1) == 1)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (903.0 + (double)(1.6 * (i - 64))).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }
            }

            LB_BCON_INFO.Visible = true;
            // Sets the insertion colour so text added to the uplink box from here on is black.
            RTB_UL_CH_LISTUP.SelectionColor = Color.Black;

            // Beacon frequency limits and the RX2 text are refreshed only after the channel lists
            // exist, still under the guard flag.
            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();

            rwc.gForbid_region_idx = 0;
        }

        /// <summary>
        /// Refills the channel-group combo for US and AU, or hands the work to the AS or CN
        /// helpers. It holds gForbid_region_idx at 1 throughout, so update_ch_list_us915 and
        /// update_ch_list_au915 return early while the group combo is half filled. The flag is set
        /// back to 0 unconditionally at the end. A caller that had set it to 1 loses its guard
        /// after this call.
        /// </summary>
        private void setup_rf_ch_grp()
        {
            // The link-ADR mask limits are raised first, so the mask values set later in any
            // region are accepted.
            update_link_adr_mask_max();

            rwc.gForbid_region_idx = 1;

            setup_operator_ato_region_version(3);

            if (GetText(LB_CFG_REGION).Contains("US"))
            {
                CB_RF_CHGRP.Items.Clear();
                for (int i = 0; i < perf.NUM_US_CH_GRP; i++)
                    CB_RF_CHGRP.Items.Add(perf.US_CH_GROUP[i]);

                set_combobx_sel(CB_RF_CHGRP, perf.gUsChGrpA);
            }
            else if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                // AU reuses the US group names and count. Only the stored selection, gAuChGrpA, is
                // AU-specific.
                CB_RF_CHGRP.Items.Clear();
                for (int i = 0; i < perf.NUM_US_CH_GRP; i++)
                    CB_RF_CHGRP.Items.Add(perf.US_CH_GROUP[i]);

                set_combobx_sel(CB_RF_CHGRP, perf.gAuChGrpA);
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                update_ch_vary_as923_ato_bandmode();
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                setup_china_ch_mode_group_list_ato_op_in_cfg_win();
            }

            rwc.gForbid_region_idx = 0;
        }

        /// <summary>
        /// Rebuilds the AU915 controls with the same guard flag and step order as
        /// update_ch_list_us915. The difference is that end devices have no 64-channel listing.
        /// </summary>
        private void update_ch_list_au915()
        {
            if (rwc.gForbid_region_idx == 1)
                return;
            rwc.gForbid_region_idx = 1;

            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();

            set_tx_pow_ch_mask_range("AU");

            PN_PERF_TXPOW_CHMASK.Visible = false;

            LB_BCON_INFO.Visible = true;
            PN_REGION_OP.Visible = false;
            NUM_RF_CH_MASK_0.Visible = true;
            NUM_RF_CH_MASK_1.Visible = true;
            NUM_RF_CH_MASK_2.Visible = true;
            NUM_RF_CH_MASK_3.Visible = true;
            NUM_RF_CH_MASK_4.Visible = true;
            NUM_RF_CH_MASK_5.Visible = true;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (rwc.ghas_64ch_opt == true)
                    set_edt_dr_list(perf.REGION_AU_915, perf.NUN_ED_DR_AU_SF56, perf.NUN_ED_RX2_DR_AU_SF56, perf.PARM_INIT_SYS_RF_AU915_BCON_DR_VALUE, 2, 0);
                else
                    set_edt_dr_list(perf.REGION_AU_915, perf.NUN_ED_DR_AU, perf.NUN_ED_RX2_DR_AU, perf.PARM_INIT_SYS_RF_AU915_BCON_DR_VALUE, 2, 0);
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                set_ch_mask_max();
                NUM_RF_CH_MASK_4.Maximum = UInt16.MaxValue;
                NUM_RF_CH_MASK_0.Value = (Decimal)perf.gChMask_AU_0;
                NUM_RF_CH_MASK_1.Value = (Decimal)perf.gChMask_AU_1;
                NUM_RF_CH_MASK_2.Value = (Decimal)perf.gChMask_AU_2;
                NUM_RF_CH_MASK_3.Value = (Decimal)perf.gChMask_AU_3;
                // Unlike US, a stored mask 4 above 255 is replaced by 1, which lists only
                // UL_CH_64. Example: 0x1FF gives 1, so the only wide channel listed is UL_CH_64 at
                // 915.9 MHz.
                NUM_RF_CH_MASK_4.Value = (perf.gChMask_AU_4 > 255) ? (Decimal)1 : (Decimal)perf.gChMask_AU_4;
                NUM_RF_CH_MASK_4.Maximum = (Decimal)255;
                set_gw_dr_list(perf.REGION_AU_915);
            }
            set_rx2_freq_dr_ato_region();
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                for (int i = 0; i < gBASE_CH_NUM; i++)
                {
                    RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + (923.3 + (double)(0.6 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (float)(923.3 + (double)(0.6 * i));
                }

                // The channel numbers shift with the group (8*g + i), and the frequency is
                // AU_DEFAULT_FREQ[i] shifted by 1.6*g MHz, so each group prints its own frequencies.
                for (int i = 0; i < gBASE_CH_NUM; i++)
                    RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (i + 8 * CB_RF_CHGRP.SelectedIndex).ToString("D2") + "  " + (perf.AU_DEFAULT_FREQ[i] + (double)(1.6 * CB_RF_CHGRP.SelectedIndex)).ToString("F4").Replace(gSepChar, ".") + "\n");

                // The wide channel's frequency is read from AU_DEFAULT_FREQ[8], so that table
                // needs at least nine entries.
                RTB_UL_CH_LISTUP.AppendText("UL_CH_" + (64 + CB_RF_CHGRP.SelectedIndex).ToString("D2") + "  " + (perf.AU_DEFAULT_FREQ[8] + (double)(1.6 * CB_RF_CHGRP.SelectedIndex)).ToString("F4").Replace(gSepChar, ".") + "\n");
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                for (int i = 0; i < gBASE_CH_NUM; i++)
                {
                    RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + (923.3 + (double)(0.6 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = (923.3 + (double)(0.6 * i));
                }

                for (int i = 0; i < 16; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_0.Value >> i & 0x1) == 1)
                    {
                        // AU narrow channels sit at 915.2 + 0.2*i MHz. For example, UL_CH_63 is at
                        // 927.8.
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (915.2 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }

                for (int i = 16; i < 32; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_1.Value >> (i - 16) & 0x1) == 1)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (915.2 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }

                for (int i = 32; i < 48; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_2.Value >> (i - 32) & 0x1) == 1)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (915.2 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }

                for (int i = 48; i < 64; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_3.Value >> (i - 48) & 0x1) == 1)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (915.2 + (double)(0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }

                for (int i = 64; i < 72; i++)
                {
                    if (((Int32)NUM_RF_CH_MASK_4.Value >> (i - 64) & 0x1) == 1)
                    {
                        // AU wide channels sit at 915.9 + 1.6*(i-64) MHz. For example, UL_CH_71 is
                        // at 927.1.
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (915.9 + (double)(1.6 * (i - 64))).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                }
            }

            LB_BCON_INFO.Visible = true;
            RTB_UL_CH_LISTUP.SelectionColor = Color.Black;

            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();

            // Clearing the guard last re-enables region list updates only after every control has
            // been rebuilt.
            rwc.gForbid_region_idx = 0;
        }
    }
}
