/*
 * Fills the gateway uplink and downlink channel grids from a channel bitmask and the selected
 * region, and writes each enabled downlink frequency into perf's PER test frequency list as it
 * goes. The configuration window also shows or hides the operator and channel-plan panels by
 * region, LoRaWAN version and operator, then stores the chosen channel group index in a per-plan
 * field on perf. Two band-mode setters share rwc.gForbid_band_mode_flag as a guard, so their
 * nested update calls cannot run either setter again while one is in progress. Other methods
 * re-check and recolour up to five certification test trees from the current selections, and copy
 * one stored group of nst test settings into the shared MFG and NST controls, picked by the active
 * utility tab and the SG or SA choice.
 */
using System;
using System.Dynamic;
using System.Windows.Forms;
using System.Security.Cryptography;
using CefSharp;
using CefSharp.WinForms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds both gateway channel grids for the region shown in LB_CFG_REGION. Bit i of mask
        /// enables channel i, and get_iter_from_mask gives the upper bound of i. For each enabled
        /// channel it adds one row of label and frequency to each grid, and stores the downlink
        /// frequency at index i of perf.gPER_TESTING_TARGET_DL_FREQ_LIST. Entries for disabled
        /// channels are not written, so they keep whatever they held before.
        /// </summary>
        private void set_gwt_ul_dl_ABP_ch_list_ato_mask(int mask)
        {
            // rows is the exclusive upper bound for the channel index i in every loop below, so
            // channels at or above it are never added even when their mask bit is set.
            int rows = get_iter_from_mask(mask);
            int temp = 0;

            // Both grids are emptied first, so the loops below rebuild the tables from scratch and
            // do not append to rows left by an earlier mask.
            try
            {
                if (this.DGRID_GW_UL_CH_LIST.Rows.Count > 0)
                {
                    this.DGRID_GW_UL_CH_LIST.Rows.Clear();
                }
                
                if (this.DGRID_GW_DL_CH_LIST.Rows.Count > 0)
                {
                    this.DGRID_GW_DL_CH_LIST.Rows.Clear();
                }
                
            }
            catch
            {
                // Any exception thrown while clearing is swallowed, and the rebuild below still
                // runs on whatever rows remain.
                ;
            }

            // temp is the UL row count left after clearing, and every loop starts at that index.
            // The UL and DL grids are assumed to hold the same number of rows, because the DL
            // loops start from the UL count too.
            if (rows > this.DGRID_GW_UL_CH_LIST.RowCount)
            {
                temp = this.DGRID_GW_UL_CH_LIST.RowCount;

                // The region checks are separate ifs and not else-ifs, so a region label
                // containing more than one of these substrings would add rows once for each
                // substring it matches.
                if (this.GetText(this.LB_CFG_REGION).Contains("EU_8"))
                {
                    for (int i = temp; i < rows; i++)
                    {
                        // Channels 0 to 2 are spaced 0.2 MHz apart from 868.1, so i=2 gives 868.5.
                        // Channels 3 and up restart at 867.1, so i=3 gives 867.1 and i=7 gives
                        // 867.9.
                        if (i < 3)
                        {
                            // The mask test shifts the mask right by i and keeps bit 0. With mask
                            // 0x05 only channels 0 and 2 pass, and they give the rows UL_CH_00
                            // 868.1000 and UL_CH_02 868.5000.
                            if ((((mask >> i) & 1) == 1))
                            {
                                // F4 formats with the current culture, and replacing gSepChar with
                                // a dot makes the grid text use a dot separator. For example
                                // 868,1000 becomes 868.1000 when gSepChar is a comma. D2 pads the
                                // index, so i=7 gives UL_CH_07.
                                object[] row = { "UL_CH_" + i.ToString("D2"), (868.1 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                                this.DGRID_GW_UL_CH_LIST.Rows.Add(row);
                            }
                        }
                        else
                        {
                            if ((((mask >> i) & 1) == 1))
                            {
                                // The index is cast to double before subtracting 3, so channel 4
                                // gives 867.1 + 0.2 = 867.3.
                                object[] row = { "UL_CH_" + i.ToString("D2"), (867.1 + (0.2 * ((double)i - 3))).ToString("F4").Replace(this.gSepChar, ".") };
                                this.DGRID_GW_UL_CH_LIST.Rows.Add(row);
                            }
                        }
                    }

                    // The downlink table repeats the uplink frequencies channel for channel. This
                    // is the loop that also fills the PER frequency list used for downlink
                    // testing.
                    for (int i = temp; i < rows; i++)
                    {
                        if (i < 3)
                        {
                            if ((((mask >> i) & 1) == 1))
                            {
                                object[] row = { "DL_CH_" + i.ToString("D2"), (868.1 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                                this.DGRID_GW_DL_CH_LIST.Rows.Add(row);

                                // The list stores the unformatted double, so PER testing gets the
                                // raw frequency and not the rounded four-decimal text shown in the
                                // grid.
                                perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = 868.1 + (0.2 * (double)i);
                            }
                        }
                        else
                        {
                            if ((((mask >> i) & 1) == 1))
                            {
                                object[] row = { "DL_CH_" + i.ToString("D2"), (867.1 + (0.2 * ((double)i - 3))).ToString("F4").Replace(this.gSepChar, ".") };
                                this.DGRID_GW_DL_CH_LIST.Rows.Add(row);
                                perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = 867.1 + (0.2 * ((double)i - 3));
                            }
                        }
                    }
                }

                // The 433 MHz plan uses one run of 0.2 MHz steps from 433.175, so i=2 gives
                // 433.575.
                if (this.GetText(this.LB_CFG_REGION).Contains("EU_4"))
                {
                    for (int i = temp; i < rows; i++)
                    {

                        if ((((mask >> i) & 1) == 1))
                        {
                            // This row text goes to the UL grid. The DL loop below builds the same
                            // text and stores the same frequency in the PER list.
                            object[] row = { "UL_CH_" + i.ToString("D2"), (433.175 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                            this.DGRID_GW_UL_CH_LIST.Rows.Add(row);
                        }


                    }


                    for (int i = temp; i < rows; i++)
                    {

                        if ((((mask >> i) & 1) == 1))
                        {
                            object[] row = { "UL_CH_" + i.ToString("D2"), (433.175 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                            this.DGRID_GW_DL_CH_LIST.Rows.Add(row);
                            perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = 433.175 + (0.2 * (double)i);
                        }


                    }
                }

                // The KR plan steps 0.2 MHz from 922.1, so channel 3 gives 922.7.
                if (this.GetText(this.LB_CFG_REGION).Contains("KR"))
                {
                    for (int i = temp; i < rows; i++)
                    {

                        if ((((mask >> i) & 1) == 1))
                        {
                            object[] row = { "UL_CH_" + i.ToString("D2"), (922.1 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                            this.DGRID_GW_UL_CH_LIST.Rows.Add(row);
                        }


                    }


                    for (int i = temp; i < rows; i++)
                    {

                        if ((((mask >> i) & 1) == 1))
                        {
                            object[] row = { "UL_CH_" + i.ToString("D2"), (922.1 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                            this.DGRID_GW_DL_CH_LIST.Rows.Add(row);
                            this.perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = 922.1 + (0.2 * (double)i);
                        }
                    }
                }

                // The IN plan steps 0.2 MHz from 865.0625, so channel 1 gives 865.2625. F4 keeps
                // all four decimals, so it shows as 865.2625.
                if (this.GetText(this.LB_CFG_REGION).Contains("IN"))
                {
                    for (int i = temp; i < rows; i++)
                    {
                        if ((((mask >> i) & 1) == 1))
                        {
                            object[] row = { "UL_CH_" + i.ToString("D2"), (865.0625 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                            this.DGRID_GW_UL_CH_LIST.Rows.Add(row);
                        }


                    }


                    for (int i = temp; i < rows; i++)
                    {
                        if ((((mask >> i) & 1) == 1))
                        {
                            object[] row = { "UL_CH_" + i.ToString("D2"), (865.0625 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                            this.DGRID_GW_DL_CH_LIST.Rows.Add(row);
                            this.perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = 865.0625 + (0.2 * (double)i);
                        }
                    }
                }

                // AS frequencies are not computed from a fixed base. They are looked up in
                // perf.AS_DEFAULT_FREQ_923, with the row chosen by the CB_AS_CH_MODE index and the
                // column by the channel index, and then the NUM_AS_FREQ_OFS offset is added.
                if (this.GetText(this.LB_CFG_REGION).Contains("AS"))
                {
                    // Both AS branches fill the grids and the PER frequency list the same way, by
                    // table lookup plus offset.
                    if (this.CB_AS_CH_MODE.Text.Contains("AS_923-4"))
                    {
                        for (int i = temp; i < rows; i++)
                        {
                            if ((((mask >> i) & 1) == 1))
                            {
                                // The numeric offset is a decimal and is cast to float before it
                                // is added. SelectedIndex must be a valid table row and i a valid
                                // column, so a selected index of -1 would throw here.
                                object[] row = { "UL_CH_" + i.ToString("D2"), (this.perf.AS_DEFAULT_FREQ_923[this.CB_AS_CH_MODE.SelectedIndex, i] + ((float)this.NUM_AS_FREQ_OFS.Value)).ToString("F4").Replace(this.gSepChar, ".") };
                                this.DGRID_GW_UL_CH_LIST.Rows.Add(row);
                            }


                        }


                        for (int i = temp; i < rows; i++)
                        {
                            if ((((mask >> i) & 1) == 1))
                            {
                                object[] row = { "UL_CH_" + i.ToString("D2"), (this.perf.AS_DEFAULT_FREQ_923[this.CB_AS_CH_MODE.SelectedIndex, i] + ((float)this.NUM_AS_FREQ_OFS.Value)).ToString("F4").Replace(this.gSepChar, ".") };
                                this.DGRID_GW_DL_CH_LIST.Rows.Add(row);
                                this.perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = this.perf.AS_DEFAULT_FREQ_923[this.CB_AS_CH_MODE.SelectedIndex, i] + ((float)this.NUM_AS_FREQ_OFS.Value);
                            }
                        }



                    }
                    else
                    {
                        for (int i = temp; i < rows; i++)
                        {
                            if ((((mask >> i) & 1) == 1))
                            {
                                object[] row = { "UL_CH_" + i.ToString("D2"), (this.perf.AS_DEFAULT_FREQ_923[this.CB_AS_CH_MODE.SelectedIndex, i] + ((float)this.NUM_AS_FREQ_OFS.Value)).ToString("F4").Replace(this.gSepChar, ".") };
                                this.DGRID_GW_UL_CH_LIST.Rows.Add(row);
                            }


                        }


                        for (int i = temp; i < rows; i++)
                        {
                            if ((((mask >> i) & 1) == 1))
                            {
                                object[] row = { "UL_CH_" + i.ToString("D2"), (this.perf.AS_DEFAULT_FREQ_923[this.CB_AS_CH_MODE.SelectedIndex, i] + ((float)this.NUM_AS_FREQ_OFS.Value)).ToString("F4").Replace(this.gSepChar, ".") };
                                this.DGRID_GW_DL_CH_LIST.Rows.Add(row);
                                this.perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = this.perf.AS_DEFAULT_FREQ_923[this.CB_AS_CH_MODE.SelectedIndex, i] + ((float)this.NUM_AS_FREQ_OFS.Value);
                            }
                        }
                    }
                }

                // The RU plan steps 0.2 MHz from 868.9, so channel 1 gives 869.1.
                if (this.GetText(this.LB_CFG_REGION).Contains("RU"))
                {
                    for (int i = temp; i < rows; i++)
                    {

                        if ((((mask >> i) & 1) == 1))
                        {
                            object[] row = { "UL_CH_" + i.ToString("D2"), (868.9 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                            this.DGRID_GW_UL_CH_LIST.Rows.Add(row);
                        }

                    }


                    for (int i = temp; i < rows; i++)
                    {

                        if ((((mask >> i) & 1) == 1))
                        {
                            object[] row = { "UL_CH_" + i.ToString("D2"), (868.9 + (0.2 * i)).ToString("F4").Replace(this.gSepChar, ".") };
                            this.DGRID_GW_DL_CH_LIST.Rows.Add(row);
                            this.perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = 868.9 + (0.2 * (double)i);
                        }
                    }
                }
            }
            else if (rows < this.DGRID_GW_UL_CH_LIST.RowCount)
            {
                // This branch is reached only when the UL grid still has more rows than rows. It
                // removes the last row of both grids in lockstep until the UL count equals rows,
                // so the DL grid must hold at least as many rows as the UL grid.
                do
                {
                    {
                        this.DGRID_GW_UL_CH_LIST.Rows.RemoveAt(this.DGRID_GW_UL_CH_LIST.RowCount - 1);
                        this.DGRID_GW_DL_CH_LIST.Rows.RemoveAt(this.DGRID_GW_DL_CH_LIST.RowCount - 1);

                    }

                }

                while (rows != this.DGRID_GW_UL_CH_LIST.RowCount);
            }
        }

        /// <summary>
        /// Only acts when the region is CN. It copies the CB_RF_CHGRP selection into the perf field
        /// for the current plan or mode, so that each plan keeps its own group choice. For any
        /// other region, or any operator text other than LoRa or ICA, nothing is stored.
        /// </summary>
        private void save_claa_mode_idx()
        {
            if (this.GetText(this.LB_CFG_REGION).Contains("CN"))
            {
                // For the LoRa operator, the plan label picks one of four fields. The checks are
                // tested in order and the first match wins, and a plan label matching none of the
                // four stores nothing.
                if (this.GetText(this.LB_CFG_LORA_OP).Contains("LoRa"))
                {
                    if (this.LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
                    {
                        this.perf.gCnChGrp20A = this.CB_RF_CHGRP.SelectedIndex;
                    }
                    else if (this.LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                    {
                        this.perf.gCnChGrp20B = this.CB_RF_CHGRP.SelectedIndex;
                    }
                    else if (this.LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
                    {
                        this.perf.gCnChGrp26A = this.CB_RF_CHGRP.SelectedIndex;
                    }
                    else if (this.LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                    {
                        this.perf.gCnChGrp26B = this.CB_RF_CHGRP.SelectedIndex;
                    }
                }
                else if (this.GetText(this.LB_CFG_LORA_OP).Contains("ICA"))
                {
                    // The ICA mode index is always stored. The group index is then filed under
                    // INTER or SAME according to the mode text, and other mode texts keep only the
                    // mode index.
                    this.perf.gICAMode = this.CB_CLAA_MODE.SelectedIndex;
                    if (this.CB_CLAA_MODE.Text.Contains("INTER"))
                    {
                        this.perf.gIcaChGrpInter = this.CB_RF_CHGRP.SelectedIndex;
                    }
                    else if (this.CB_CLAA_MODE.Text.Contains("SAME"))
                    {
                        this.perf.gIcaChGrpSame = this.CB_RF_CHGRP.SelectedIndex;
                    }
                }
            }

        }

        /// <summary>
        /// Hides every region-specific panel and then re-shows only those the current region needs,
        /// so panels from a previously selected region do not stay visible. It also copies the
        /// operator and plan selections into perf, and ends by filing the channel group index.
        /// </summary>
        private void set_op_params_vis_in_cfg_win()
        {
            // All four panels start hidden. Regions other than KR, AS and CN leave them hidden and
            // store no operator index.
            this.PN_CLAA_MODE.Visible = false;
            this.PN_RF_CN_RXC_INFO.Visible = false;
            this.LB_CFG_AS_F_OFS.Visible = false;
            this.PN_CN_AS_CH.Visible = false;

            if (this.GetText(this.LB_CFG_REGION).Contains("KR"))
            {
                this.perf.gKoreaOp = this.CB_OPERATOR.SelectedIndex;
                // gProtOp mirrors the Korean operator index, so code that reads gProtOp sees the
                // KR choice.
                this.perf.gProtOp = this.perf.gKoreaOp;
            }
            else if (this.GetText(this.LB_CFG_REGION).Contains("AS"))
            {
                this.perf.gAsOp = this.CB_OPERATOR.SelectedIndex;
                this.perf.gAsChMd = this.CB_AS_CH_MODE.SelectedIndex;
                // AS shows the channel-mode panel and the frequency offset label, the controls
                // whose values drive the AS table lookup in the channel-list builder.
                this.PN_CN_AS_CH.Visible = true;
                this.LB_CFG_AS_F_OFS.Visible = true;
            }
            else if (this.GetText(this.LB_CFG_REGION).Contains("CN"))
            {
                this.perf.gChinaOp = this.CB_OPERATOR.SelectedIndex;
                this.perf.gCnChPlan = this.CB_CN_CH_PLAN.SelectedIndex;
                // The receive-channel info panel is shown only when the operator text contains
                // CLAA.
                this.PN_RF_CN_RXC_INFO.Visible = (this.GetText(this.LB_CFG_LORA_OP).Contains("CLAA") ? true : false);
                // The CLAA mode panel needs both a 1.0.2 or 1.0.3 version and the CLAA operator.
                // The channel-plan panel on the next line needs a version other than those two and
                // the LoRa operator, so both panels are not shown together for the same version
                // and operator.
                this.PN_CLAA_MODE.Visible = ((this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.2") || (this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.3"))) && this.GetText(this.LB_CFG_LORA_OP).Contains("CLAA")) ? true : false;
                this.PN_CN_AS_CH.Visible = ((!(this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.2")) && !(this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.3"))) && this.GetText(this.LB_CFG_LORA_OP).Contains("LoRa")) ? true : false;
            }

            // Runs for every region, but it stores values only for CN, after the CN plan index
            // above has been saved.
            this.save_claa_mode_idx();
        }

        /// <summary>
        /// The flag is shared with set_cn_ch_plan. While either setter is running, a nested call to
        /// either one returns at once. This stops the AS923 updates from re-entering through
        /// control events they may trigger. No try/finally surrounds the calls, so if one throws
        /// the flag stays 1 and later calls to both setters return immediately.
        /// </summary>
        private void set_as_band_mode()
        {
            if (this.rwc.gForbid_band_mode_flag == 1)
            {
                return;
            }
            else
            {
                this.rwc.gForbid_band_mode_flag = 1;
            }

            // The band-mode channel variation is updated before the AS923 channel list is rebuilt,
            // so the list reflects the new mode.
            this.update_ch_vary_as923_ato_bandmode();
            this.update_ch_list_as923();
            this.rwc.gForbid_band_mode_flag = 0;
        }

        /// <summary>
        /// Uses the same shared guard flag as set_as_band_mode. The CN group list is rebuilt for
        /// the operator before the CN470 channel list is refreshed from it.
        /// </summary>
        private void set_cn_ch_plan()
        {
            if (this.rwc.gForbid_band_mode_flag == 1)
            {
                return;
            }
            else
            {
                this.rwc.gForbid_band_mode_flag = 1;
            }

            this.setup_china_ch_mode_group_list_ato_op_in_cfg_win();
            this.update_ch_list_cn470();
            this.rwc.gForbid_band_mode_flag = 0;
        }

        /// <summary>
        /// Each certification tree that exists is re-checked from its root node's checked state and
        /// then recoloured, using the current LoRaWAN version, region and OTAA or ABP text. Trees
        /// that are null are skipped. Each tree must have at least one root node, because Nodes[0]
        /// is read directly.
        /// </summary>
        private void refresh_cert_ck_ato_opt()
        {
            if (this.myCertRg != null)
            {
                // The regular, ReTX and Simil trees pass the ADR and optional-DR checkbox states
                // and false as the last argument.
                this.myCertRg.CheckAllChildNodes(this.myCertRg.Tree.Nodes[0], this.myCertRg.Tree.Nodes[0].Checked, this.CB_LORAWAN_VER.Text,
                                                   this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, this.CK_CERT_ADR.Checked, this.CK_CERT_OPT_DR.Checked,
                                                   false);

                this.myCertRg.set_certi_tested_tree_color(this.CB_LORAWAN_VER.Text,
                                                    this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, this.CK_CERT_ADR.Checked, this.CK_CERT_OPT_DR.Checked,
                                                    false);
            }

            if (this.myCertRgReTX != null)
            {
                this.myCertRgReTX.CheckAllChildNodes(this.myCertRgReTX.Tree.Nodes[0], this.myCertRgReTX.Tree.Nodes[0].Checked, this.CB_LORAWAN_VER.Text,
                                                   this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, this.CK_CERT_ADR.Checked, this.CK_CERT_OPT_DR.Checked,
                                                   false);

                this.myCertRgReTX.set_certi_tested_tree_color(this.CB_LORAWAN_VER.Text, this.CB_LORA_REGION.Text, 
                                                        this.CB_OTAA_ABP.Text, this.CK_CERT_ADR.Checked, this.CK_CERT_OPT_DR.Checked, 
                                                        false);
            }

            if (this.myCertRgSimil != null)
            {
                this.myCertRgSimil.CheckAllChildNodes(this.myCertRgSimil.Tree.Nodes[0], this.myCertRgSimil.Tree.Nodes[0].Checked, this.CB_LORAWAN_VER.Text,
                                                   this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, this.CK_CERT_ADR.Checked, this.CK_CERT_OPT_DR.Checked,
                                                   false);

                this.myCertRgSimil.set_certi_tested_tree_color(this.CB_LORAWAN_VER.Text,
                                                    this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, this.CK_CERT_ADR.Checked, this.CK_CERT_OPT_DR.Checked,
                                                    false);
            }

            // The Apack and Edur trees ignore the ADR and optional-DR checkboxes. They always pass
            // true for both, and true as the last argument.
            if (this.myCertRgApack != null)
            {
                this.myCertRgApack.CheckAllChildNodes(this.myCertRgApack.Tree.Nodes[0], this.myCertRgApack.Tree.Nodes[0].Checked, this.CB_LORAWAN_VER.Text,
                                                   this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, true, true,
                                                   true);

                this.myCertRgApack.set_certi_tested_tree_color(this.CB_LORAWAN_VER.Text,
                                                    this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, true, true,
                                                    true);
            }

            if (this.myCertRgEdur != null)
            {
                this.myCertRgEdur.CheckAllChildNodes(this.myCertRgEdur.Tree.Nodes[0], this.myCertRgEdur.Tree.Nodes[0].Checked, this.CB_LORAWAN_VER.Text,
                                                   this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, true, true,
                                                   true);

                this.myCertRgEdur.set_certi_tested_tree_color(this.CB_LORAWAN_VER.Text,
                                                    this.CB_LORA_REGION.Text, this.CB_OTAA_ABP.Text, true, true,
                                                    true);
            }
        }

        /// <summary>
        /// Loads one stored settings group from nst into the controls that the MFG and NST pages
        /// share. The MFG tab loads the Mfg group, and the NST tab loads the SG or SA group chosen
        /// by CB_NST_TRX. If none of these match, only the AGC selection at the end is applied.
        /// </summary>
        private void set_nst_values_from_mem()
        {
            if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_MFG)
            {
                this.myDebug_msg("getting MFG from mem");
                this.TB_NST_FSK_SWORD.Text = this.nst.NST_MFG_FSK_SWORD;
                this.TB_MFG_PAYLOAD.Text = this.nst.NST_MFG_PL;
                this.set_combobx_sel(this.CB_NST_INIT_RX_G, this.nst.gMfg_rx_g);
                this.set_decimal_val(this.NUM_NST_RX_GAIN_WARN_TO, this.nst.gMfg_rx_gain_warn_to);
                // The copy runs after NUM_NST_RX_GAIN_WARN_TO is loaded from memory, so
                // NUM_RX_GAIN_WARN_TO gets the stored MFG value.
                this.NUM_RX_GAIN_WARN_TO.Value = this.NUM_NST_RX_GAIN_WARN_TO.Value;
                this.set_combobx_sel(this.CB_MFG_SIG_MODE, this.nst.gMfg_sig_mode);
                this.set_combobx_sel(this.CB_MFG_NETWORT, this.nst.gMfg_network);
                this.set_combobx_sel(this.CB_MFG_SF, this.nst.gMfg_sf);
                this.set_combobx_sel(this.CB_MFG_BW, this.nst.gMfg_bw);
                this.set_combobx_sel(this.CB_NST_CR, this.nst.gMfg_cr);
                this.set_combobx_sel(this.CB_NST_CRC, this.nst.gMfg_crc);
                this.set_combobx_sel(this.CB_NST_TX_POL, this.nst.gMfg_tx_pol);
                this.set_combobx_sel(this.CB_NST_RX_POL, this.nst.gMfg_rx_pol);
                this.set_combobx_sel(this.CB_RX_AGC, this.nst.gNst_Sa_Rx_AGC);
                this.set_decimal_val(this.NUM_MFG_TX_POW, this.nst.gMfg_tx_pow);
                this.set_decimal_val(this.NUM_MFG_FREQ, this.nst.gMfg_freq);
                this.set_decimal_val(this.NUM_MFG_PATHLOSS, this.nst.gMfg_ploss);
                this.set_decimal_val(this.NUM_MFG_TIME_OUT, this.nst.gMfg_tout);
                this.set_decimal_val(this.NUM_NST_FSK_FM_DEV, this.nst.gMfg_fsk_fm_dev);
                this.set_decimal_val(this.NUM_NST_FSK_DATARATE, this.nst.gMfg_fsk_dr);
                this.set_decimal_val(this.NUM_NST_FSK_SWORD_SIZE, this.nst.gMfg_fsk_swd_sz);
                this.set_decimal_val(this.NUM_MFG_PRE_SIZE, this.nst.gMfg_pre_sz);
                this.set_decimal_val(this.NUM_MFG_TX_INTV, this.nst.gMfg_tx_intv);
                this.set_decimal_val(this.NUM_MFG_PACKETS_NUM, this.nst.gMfg_pkt_num);
                this.set_decimal_val(this.NUM_MFG_PL_SIZE, this.nst.gMfg_pl_sz);
                this.set_decimal_val(this.NUM_MFG_PER_CRI, this.nst.gMfg_per_cri);
                this.set_decimal_val(this.NUM_MFG_POW_UCRI, this.nst.gMfg_pow_ucri);
                this.set_decimal_val(this.NUM_MFG_POW_DCRI, this.nst.gMfg_pow_dcri);
                this.set_decimal_val(this.NUM_MFG_TO, this.nst.gMfg_to);
                
            }
            else if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_NST && this.CB_NST_TRX.Text.Contains("SG"))
            {
                this.myDebug_msg("getting SG from mem");
                // The SG group writes the same text boxes and controls as the MFG branch, so those
                // controls show the SG values until another group is loaded. It also sets the
                // implicit-header controls, which the MFG branch leaves as they are.
                this.TB_NST_FSK_SWORD.Text = this.nst.NST_SG_FSK_SWORD;
                this.TB_MFG_PAYLOAD.Text = this.nst.NST_SG_PL;
                this.set_combobx_sel(this.CB_MFG_SIG_MODE, this.nst.gNst_Sg_sig_mode);
                this.set_combobx_sel(this.CB_MFG_NETWORT, this.nst.gNst_Sg_network);
                this.set_combobx_sel(this.CB_MFG_SF, this.nst.gNst_Sg_sf);
                this.set_combobx_sel(this.CB_MFG_BW, this.nst.gNst_Sg_bw);
                this.set_combobx_sel(this.CB_NST_INIT_RX_G, this.nst.gNst_Sg_rx_g);
                this.set_combobx_sel(this.CB_NST_CR, this.nst.gNst_Sg_cr);
                this.set_combobx_sel(this.CB_NST_CRC, this.nst.gNst_Sg_crc);
                this.set_combobx_sel(this.CB_NST_TX_POL, this.nst.gNst_Sg_tx_pol);
                this.set_combobx_sel(this.CB_NST_RX_POL, this.nst.gNst_Sg_rx_pol);
                this.set_combobx_sel(this.CB_RX_AGC, this.nst.gNst_Sa_Rx_AGC);
                this.set_decimal_val(this.NUM_MFG_TX_POW, this.nst.gNst_Sg_tx_pow);
                this.set_decimal_val(this.NUM_MFG_FREQ, this.nst.gNst_Sg_freq);
                this.set_decimal_val(this.NUM_MFG_PATHLOSS, this.nst.gNst_Sg_ploss);
                this.set_decimal_val(this.NUM_MFG_TIME_OUT, this.nst.gNst_Sg_tout);
                this.set_decimal_val(this.NUM_NST_FSK_FM_DEV, this.nst.gNst_Sg_fsk_fm_dev);
                this.set_decimal_val(this.NUM_NST_FSK_DATARATE, this.nst.gNst_Sg_fsk_dr);
                this.set_decimal_val(this.NUM_MFG_PL_SIZE, this.nst.gNst_Sg_pl_sz);
                this.set_decimal_val(this.NUM_NST_FSK_SWORD_SIZE, this.nst.gNst_Sg_fsk_swd_sz);
                this.set_decimal_val(this.NUM_MFG_PRE_SIZE, this.nst.gNst_Sg_pre_sz);
                this.set_decimal_val(this.NUM_MFG_TX_INTV, this.nst.gNst_Sg_tx_intv);
                this.set_decimal_val(this.NUM_MFG_PACKETS_NUM, this.nst.gNst_Sg_pkt_num);
                this.set_combobx_sel(this.CB_NST_IMPLICIT_HD, this.nst.gNst_Sg_implicit_hd);
                this.set_combobx_sel(this.CB_NST_IMPLICIT_HD_CR, this.nst.gNst_Sg_implicit_hd_cr);
                this.set_combobx_sel(this.CB_NST_IMPLICIT_HD_CRC, this.nst.gNst_Sg_implicit_hd_crc);
                this.set_decimal_val(this.NUM_NST_IMPLICIT_HD_SZ, this.nst.gNst_Sg_implicit_hd_sz);
            }

            else if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_NST && this.CB_NST_TRX.Text.Contains("SA"))
            {
                // The SA branch does not set the sync word or payload text boxes, so they keep
                // their previous contents. It sets the SA-only preamble and frame-count averaging
                // controls in addition to the shared ones.
                this.myDebug_msg("getting SA from mem");
                this.set_decimal_val(this.NUM_NST_RX_GAIN_WARN_TO, this.nst.gNst_Sa_gain_warn_to);
                this.set_combobx_sel(this.CB_MFG_SIG_MODE, this.nst.gNst_Sa_sig_mode);
                this.set_combobx_sel(this.CB_MFG_NETWORT, this.nst.gNst_Sa_network);
                this.set_combobx_sel(this.CB_MFG_SF, this.nst.gNst_Sa_sf);
                this.set_combobx_sel(this.CB_MFG_BW, this.nst.gNst_Sa_bw);
                this.set_combobx_sel(this.CB_NST_CR, this.nst.gNst_Sa_cr);
                this.set_combobx_sel(this.CB_NST_CRC, this.nst.gNst_Sa_crc);
                this.set_combobx_sel(this.CB_NST_TX_POL, this.nst.gNst_Sa_tx_pol);
                this.set_combobx_sel(this.CB_NST_RX_POL, this.nst.gNst_Sa_rx_pol);
                this.set_decimal_val(this.NUM_MFG_TX_POW, this.nst.gNst_Sa_tx_pow);
                this.set_decimal_val(this.NUM_MFG_PATHLOSS, this.nst.gNst_Sa_ploss);
                this.set_decimal_val(this.NUM_NST_FSK_FM_DEV, this.nst.gNst_Sa_fsk_fm_dev);
                this.set_decimal_val(this.NUM_NST_FSK_DATARATE, this.nst.gNst_Sa_fsk_dr);
                this.set_decimal_val(this.NUM_MFG_FREQ, this.nst.gNst_Sa_freq);
                this.set_decimal_val(this.NUM_NST_FSK_SWORD_SIZE, this.nst.gNst_Sa_fsk_swd_sz);
                this.set_decimal_val(this.NUM_MFG_PRE_SIZE, this.nst.gNst_Sa_pre_sz);
                this.set_decimal_val(this.NUM_MFG_TX_INTV, this.nst.gNst_Sa_tx_intv);
                this.set_decimal_val(this.NUM_MFG_PACKETS_NUM, this.nst.gNst_Sa_pkt_num);
                this.set_decimal_val(this.NUM_MFG_PL_SIZE, this.nst.gNst_Sa_pl_sz);
                this.set_decimal_val(this.NUM_NST_SA_PRE_SIZE, this.nst.gNst_Sa_pre_size);
                this.set_decimal_val(this.NUM_NST_SA_FCNT_AVG, this.nst.gNst_Sa_fcnt_avg_n);
                this.set_decimal_val(this.NUM_MFG_TIME_OUT, this.nst.gNst_Sa_tout);
                this.set_combobx_sel(this.CB_NST_IMPLICIT_HD, this.nst.gNst_Sa_implicit_hd);
                this.set_combobx_sel(this.CB_NST_IMPLICIT_HD_CR, this.nst.gNst_Sa_implicit_hd_cr);
                this.set_combobx_sel(this.CB_NST_IMPLICIT_HD_CRC, this.nst.gNst_Sa_implicit_hd_crc);
                this.set_decimal_val(this.NUM_NST_IMPLICIT_HD_SZ, this.nst.gNst_Sa_implicit_hd_sz);
            }
            // Runs after every branch, including when none matched, so CB_RX_AGC always ends up
            // showing gNst_Sa_Rx_AGC.
            this.set_combobx_sel(this.CB_RX_AGC, this.nst.gNst_Sa_Rx_AGC);
        }


    }

}
