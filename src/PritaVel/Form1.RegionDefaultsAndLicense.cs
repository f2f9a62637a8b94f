/*
 * Drives the main monitor screen. When the region changes, it reruns region setup and picks the
 * default second-receive-window data rate and frequency from the region, device type, protocol
 * version and channel plan. It mirrors those values into the configuration, protocol and
 * performance controls and into perf's per-region arrays, indexed by CB_LORA_REGION.SelectedIndex.
 * It also loads each region's default gateway test frequencies into perf's shared tables and
 * numeric inputs, and lays out the gateway result panels. Button and tab enabling is split into
 * small enable and disable helpers that system_show_scr_ato_license calls in a fixed order, so
 * later calls override earlier ones.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection.Emit;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        #region "Main monitor"

        /// <summary>
        /// Region parameters are rebuilt only when rwc.gOpeningDutDataflag is 0; with any other
        /// value the existing region parameters are left as they are. The target mask checkboxes
        /// are filtered against the channel mask in either case. Then each performance top panel
        /// painted black has its matching set_..._top_in_perftab routine run again.
        /// </summary>
        private void set_lora_region_ato_cb()
        {
            if (rwc.gOpeningDutDataflag == 0)
            {
                setup_region_params();
            }

            filtout_target_mask_n_ckbox_with_ch_mask();

            myDebug_msg("set_lora_region_ato_cb()");


            // Exceptions from the performance-tab refresh are caught and only logged, so a region
            // change never throws out of this method from this block.
            try
            {
                if (PN_PERF_PER_RX1_CK_TOP.BackColor == Color.Black) set_rx1_checkbox_top_in_perftab();
                if (PN_PERF_PER_RX2_CK_TOP.BackColor == Color.Black) set_rx2_checkbox_top_in_perftab();
                if (PN_PERF_TX_POW_CK_TOP.BackColor == Color.Black) set_txpow_checkbox_top_in_perftab();
                if (PN_PERF_ED_CLK_CK_TOP.BackColor == Color.Black) set_ed_clk_checkbox_top_in_perftab();

                sel_perf_test_item_display_in_perftab(4);
            }
            catch(Exception e)
            {
                myDebug_msg("set_lora_region_ato_cb() err=" + e.ToString());
            }
        }

        /// <summary>
        /// Matches substrings of the region label in a fixed order and takes the first match. It
        /// selects that region's RX2 data rate, stores the index in perf.LORA_PERF_RX2_DR_BK for
        /// the current region, and then restores both data-rate combo boxes from that stored index.
        /// A label that matches none of the listed regions leaves the stored index untouched, so
        /// the previously saved rate comes back. The RX2 frequency is then chosen by its own
        /// branch, and every view of it is updated.
        /// </summary>
        private void set_default_rx2_freq_dr_ato_region_in_cfg_win()
        {

            if (CB_CFG_RX2_DR.Items.Count > 0)
            {
                // The order of these Contains tests matters. EU_868 and EU_433 are tested before
                // the shorter codes, and a label containing several codes takes the earliest one
                // listed.
                if (GetText(LB_CFG_REGION).Contains("EU_868")) 
                { 
                    // If the exact item text is not in the list, IndexOf returns -1. That clears
                    // the combo selection, and -1 is what gets stored for the region.
                    CB_CFG_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.Items.IndexOf("DR0_SF12BW125");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
                }
                else if (GetText(LB_CFG_REGION).Contains("EU_433"))
                {
                    CB_CFG_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.Items.IndexOf("DR0_SF12BW125");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    CB_CFG_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.Items.IndexOf("DR2_SF10BW125");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
                }
                else if (GetText(LB_CFG_REGION).Contains("US"))
                {
                    CB_CFG_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.Items.IndexOf("DR8_SF12BW500");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
                }
                else if (GetText(LB_CFG_REGION).Contains("AU"))
                {
                    CB_CFG_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.Items.IndexOf("DR8_SF12BW500");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
                }
                else if (GetText(LB_CFG_REGION).Contains("CN"))
                {
                    CB_CFG_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.Items.IndexOf("DR1_SF11BW125");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    CB_CFG_RX2_DR.SelectedIndex=CB_CFG_RX2_DR.Items.IndexOf("DR0_SF12BW125");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    CB_CFG_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.Items.IndexOf("DR2_SF10BW125");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;

                }
                else if (GetText(LB_CFG_REGION).Contains("RU"))
                {
                    CB_CFG_RX2_DR.SelectedIndex = CB_CFG_RX2_DR.Items.IndexOf("DR0_SF12BW125");
                    perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex] = CB_CFG_RX2_DR.SelectedIndex;
                }

                // Both combo boxes are restored from the saved per-region index. If that
                // assignment throws, for example because the index is beyond the protocol combo's
                // list, both fall back to the first item.
                try
                {
                    if (CB_CFG_RX2_DR.Items.Count < 1)
                    {
                        CB_CFG_RX2_DR.SelectedIndex = 0;
                        CB_PROT_RX2_DR.SelectedIndex = 0;
                    }
                    else
                    {
                        CB_CFG_RX2_DR.SelectedIndex = perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex];
                        CB_PROT_RX2_DR.SelectedIndex = perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex];
                    }
                    myDebug_msg("set_default_rx2_freq_dr_ato_region_in_cfg_win() CB_CFG_RX2_DR.SelectedIndex =" + CB_CFG_RX2_DR.SelectedIndex.ToString());
                }
                catch
                {
                    CB_CFG_RX2_DR.SelectedIndex = 0;
                    CB_PROT_RX2_DR.SelectedIndex = 0;
                }
                
                // The label and the protocol combo take their text from the configuration combo
                // after its index is settled, so all three show the same rate.
                LB_RF_CH_INFO_RX2_DR.Text = CB_CFG_RX2_DR.Text;
                CB_PROT_RX2_DR.Text = CB_CFG_RX2_DR.Text;
            }

            // Records the rate index to be tested for this region. This runs even when the combo
            // list is empty, copying whatever backup index the region already had.
            perf.LORA_PERF_RX2_TESTED_DR[CB_LORA_REGION.SelectedIndex] = perf.LORA_PERF_RX2_DR_BK[CB_LORA_REGION.SelectedIndex];

            // CN derives the RX2 frequency from the channel group, device type, protocol version
            // and channel plan. Every other region uses its saved frequency plus an offset.
            if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                int grp_idx = get_cn_grp_idx(LB_CFG_LORA_OP.Text, CB_RF_CHGRP.Text);
                // 470.3 is the start value. It stays unchanged for any device type, version or
                // plan that no branch below matches.
                double rx2_freq = 470.3;

                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    if (GetText(LB_CFG_LORA_VER).Contains("1.0.2")|| GetText(LB_CFG_LORA_VER).Contains("1.0.3")) {
                        if (GetText(LB_CFG_LORA_OP).Contains("ICA"))
                        {
                            // Each channel group steps the frequency by 1.6. For example, grp_idx
                            // 2 gives 470.3 + 3.2 = 473.5.
                            rx2_freq = rx2_freq + 1.6 * grp_idx;
                        }
                        else
                        {
                            // Operator labels without ICA keep the region's saved RX2 frequency
                            // instead of the group formula.
                            rx2_freq = perf.LORA_PERF_RX2_FREQ_BACKUP[CB_LORA_REGION.SelectedIndex];
                        }
                        // The same rx2_freq is written again at the end of the CN branch, so these
                        // two writes just refresh the label earlier.
                        NUM_PERF_RX2_FREQ.Value = (decimal)rx2_freq;
                        LB_RF_CH_INFO_RX2_FREQ.Text = NUM_PERF_RX2_FREQ.Text;
                    }



                    else if(GetText(LB_CFG_LORA_VER).Contains("1.0.4")|| GetText(LB_CFG_LORA_VER).Contains("1.1"))
                    {
                        // The channel-plan label picks the base. With 20M_A and OTAA, grp_idx 1
                        // gives 485.3 + 1.6 = 486.9.
                        if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
                        {
                            rx2_freq = 485.3 + 1.6 * grp_idx;
                            if (!CB_OTAA_ABP.Text.Contains("OTAA")) rx2_freq = 486.9; // rx2_freq fixed to 20M_A C16 recommended 20MHz fixed.
                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                        {
                            rx2_freq = (grp_idx < 4) ? 478.3 : 498.3; // 20M band's first group rx2 freq is 478.3 and others are 498.3
                            if (!CB_OTAA_ABP.Text.Contains("OTAA")) rx2_freq = 498.3; // rx2_freq fixed to 20M_B C201 recommended 20MHz fixed.	
                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
                        {
                            // The 26M plans use one fixed value whatever the group or activation
                            // mode.
                            rx2_freq = 492.5;

                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                        {
                            rx2_freq = 502.5;

                        }


                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    // For gateways on 1.0.2 or 1.0.3, no statement changes rx2_freq, so the start
                    // value 470.3 is kept.
                    if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                    {
                        if (GetText(LB_CFG_LORA_OP).Contains("ICA"))
                        {
                        }
                    }
                    else if (GetText(LB_CFG_LORA_VER).Contains("1.0.4") || GetText(LB_CFG_LORA_VER).Contains("1.1"))
                    {
                        if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
                        {
                            // For a gateway, 20M_A is always 486.9. For an end device it depends
                            // on the group and on OTAA.
                            rx2_freq = 486.9; 

                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                        {
                             rx2_freq = (grp_idx < 4) ? 478.3 : 498.3; // 20M band's first group rx2 freq is 478.3 and others are 498.3

                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
                        {
                            rx2_freq = 492.5;
                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                        {
                            rx2_freq = 502.5;

                        }
                    }
                }

                // Assigning a Value outside the NumericUpDown's Minimum–Maximum range throws
                // ArgumentOutOfRangeException, and nothing in this method catches it.
                NUM_PERF_RX2_FREQ.Value = (decimal)rx2_freq;
            }
            else
            {
                // Non-CN regions add get_rx2_beacon_freq_ofs_as() to the saved per-region
                // frequency. The sum is cast to decimal for the numeric control.
                NUM_PERF_RX2_FREQ.Value = (decimal)(perf.LORA_PERF_RX2_FREQ_BACKUP[CB_LORA_REGION.SelectedIndex]+ get_rx2_beacon_freq_ofs_as());
            }

            // The final frequency is copied to the info label, the configuration numeric box and
            // perf.LORA_PERF_RX2_TESTING_FREQ as a double, so later tests and the display read the
            // same number.
            LB_RF_CH_INFO_RX2_FREQ.Text = NUM_PERF_RX2_FREQ.Text;
            NUM_CFG_RX2_FREQ.Value = NUM_PERF_RX2_FREQ.Value;
            perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex] = (double)NUM_PERF_RX2_FREQ.Value;

            // Runs last, after every control and array already holds the new rate and frequency.
            disp_rx2_freq_dr_text();
        }

        /// <summary>
        /// Stacks the result views inside PN_GW_AUTO_RESULT. An info group 77 pixels high sits at
        /// the top, and below it a graph area takes the rest of the height minus 10 pixels. For
        /// example, a 600×400 result panel gives a graph area at y = 77 sized 600×313.
        /// </summary>
        private void set_gw_test_result_graph_size()
        {
            GR_GW_AUTO_INFO.Size = new Size(PN_GW_AUTO_RESULT.Size.Width, 77);
            PN_GW_AUTO_GRAPH_AREA.Location = new Point(0, GR_GW_AUTO_INFO.Size.Height);
            PN_GW_AUTO_GRAPH_AREA.Size = new Size(PN_GW_AUTO_RESULT.Size.Width, PN_GW_AUTO_RESULT.Size.Height - GR_GW_AUTO_INFO.Size.Height-10);

            // Each alternative result view is given the graph area's size, so whichever one is
            // shown fills the same space.
            PN_SENS_VS_POW.Size = PN_GW_AUTO_GRAPH_AREA.Size;

            // The SNR panel computes the same size directly from the result panel rather than
            // copying the graph area's size.
            SPT_GWT_SNR_PANEL.Size = new Size(PN_GW_AUTO_RESULT.Size.Width, PN_GW_AUTO_RESULT.Size.Height - GR_GW_AUTO_INFO.Size.Height - 10);

            PN_PER_VS_FOFFSET.Size = PN_GW_AUTO_GRAPH_AREA.Size;

            PN_CW_INF_RESULT.Size = PN_GW_AUTO_GRAPH_AREA.Size;

            RTB_TX_POW_TBL.Size = PN_GW_AUTO_GRAPH_AREA.Size;

            PN_RSSI_PER.Size = PN_GW_AUTO_GRAPH_AREA.Size;

            // Only PN_RSSI_PER is anchored on all four sides, so it keeps stretching with its
            // container after this call; the others keep the size set here.
            PN_RSSI_PER.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            set_gwt_nrt_graph_order(perf.gCurGwTestSel);// put the graph set here.

        }


        /// <summary>
        /// The manufacturing and DUT-control views are resized every time. The gateway graph layout
        /// is redone only when rmt.gTrasmitting_cmd is 0, so it stays unchanged while that flag is
        /// nonzero.
        /// </summary>
        private void set_monitor_windows_disp() {

            resize_mfg_window();
            resize_spy_dut_ctrl();
            if (rmt.gTrasmitting_cmd == 0) {
                set_gw_test_result_graph_size();
            }
        }

        /// <summary>
        /// The MFG window fills its area (PN_MFG_WINDOW is docked), so only its inside follows a
        /// size change: the result grid and the link-message log share it evenly and both title
        /// rows stay 25 pixels high. A window not laid out yet, too small for the split, is left
        /// as it is.
        /// </summary>
        private void resize_mfg_window() {
            try {
                SPT_MFG.SplitterDistance = ((SPT_MFG.Orientation == Orientation.Horizontal) ? SPT_MFG.Height : SPT_MFG.Width) / 2;
                SPT_MFG_RESULT.SplitterDistance = 25;
                SPT_MFG_LINK_MSG.SplitterDistance = 25;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Loads the region's default gateway test frequencies. Uplink values fill every row of
        /// perf.gGwtNrtRxFreq, and downlink values fill perf.gGwtNrtTxFreq. US and AU defaults are
        /// two-dimensional, with a separate row per sub-channel index; other regions copy one
        /// shared row into each of the perf.SUB_CH_IDX rows. A region label that matches none of
        /// the tests leaves both tables as they were.
        /// </summary>
        private void set_gwt_nrt_value_default() { 


                if (GetText(LB_CFG_REGION).Contains("US")) {

                    for (int i = 0; i < perf.SUB_CH_IDX; i++) {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++) {
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_US[i, j];
                            // The downlink table is one-dimensional, so it is filled only during
                            // the first row pass; later passes would write the same values.
                            if (i == 0) 
                            {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_US[j];
                            }
                        }
                    }
                }

                else if (GetText(LB_CFG_REGION).Contains("AU"))
                {
                    for (int i = 0; i < perf.SUB_CH_IDX; i++)
                    {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++)
                        {
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_AU[i, j];
                            if (i == 0)
                            {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_AU[j];
                            }
                        }
                    }

                }
                else if (GetText(LB_CFG_REGION).Contains("EU_868"))
                {
                   for (int i = 0; i < perf.SUB_CH_IDX; i++) {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++) {
                            // The EU_868 uplink default is a single row indexed only by j, so all
                            // sub-channel rows get identical frequencies.
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_EU8[j];
                            if (i == 0) {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_EU8[j];
                            }
                        }
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("EU_433"))
                {
                    for (int i = 0; i < perf.SUB_CH_IDX; i++)
                    {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++)
                        {
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_EU4[j];
                            if (i == 0)
                            {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_EU4[j];
                            }
                        }
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    for (int i = 0; i < perf.SUB_CH_IDX; i++) {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++) {
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_AS[j];
                            if (i == 0) {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_AS[j];
                            }
                        }
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("CN"))
                {
                    for (int i = 0; i < perf.SUB_CH_IDX; i++) {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++) {
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_CN[j];
                            if (i == 0) {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_CN[j];
                            }
                        }
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    for (int i = 0; i < perf.SUB_CH_IDX; i++) {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++) {
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_KR[j];
                            if (i == 0) {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_KR[j];
                            }
                        }
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    for (int i = 0; i < perf.SUB_CH_IDX; i++) {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++) {
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_IN[j];
                            if (i == 0) {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_IN[j];
                            }
                        }
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("RU"))
                {
                    for (int i = 0; i < perf.SUB_CH_IDX; i++) {
                        for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++) {
                            perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_RU[j];
                            if (i == 0) {
                                perf.gGwtNrtTxFreq[j] = perf.gGwtNrtFreqDlDefault_RU[j];
                            }
                        }
                    }
                }

            // Pushes the downlink frequencies into the numeric inputs held in
            // perf.NumGwtNrtFreqVal. This runs for every region, including an unmatched one, which
            // shows the values already in the table.
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++) {
                perf.NumGwtNrtFreqVal[i].Value = (decimal)perf.gGwtNrtTxFreq[i];
            }

            // The sub-band selector is reset to its first entry after the defaults are loaded.
            CB_GWT_NRT_US_SUBBD.SelectedIndex = 0;
        }

        /// <summary>
        /// Decides which certification runs are allowed. Both flags start true and are then
        /// narrowed: only end devices on protocol 1.0.2, 1.0.3 or 1.0.4 can keep either flag.
        /// Gateways and any other protocol version clear both. The flags then gate the
        /// certification tab and the all-region and class B/C buttons, while each single-region
        /// button follows only its own licence flag.
        /// </summary>
        private void set_cert_tab_en_disen()
        {
            // The tab is enabled first. Its final state is applied again once the flags are
            // computed.
            rwc.Dlg_Enable(BT_SEL_CERTI_TAB, true);

            rwc.cert_region_en = true;
            rwc.cert_all_region_en = true;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                {
                    // For 1.0.2 and 1.0.3, the listed regions, KZ, and any class B or class C
                    // label (compared in lower case) disable all certification. The class test is
                    // part of the same OR, so it applies whatever the region.
                    if (GetText(LB_CFG_REGION).Contains("433") ||
                       GetText(LB_CFG_REGION).Contains("AU") ||
                       GetText(LB_CFG_REGION).Contains("CN") ||
                       GetText(LB_CFG_REGION).Contains("RU") ||
                       GetText(LB_CFG_REGION).Contains("KZ") ||
                       GetText(LB_CFG_CLASS).ToLower().Contains("class b") ||
                       GetText(LB_CFG_CLASS).ToLower().Contains("class c"))
                    {
                        rwc.cert_region_en = false;
                        rwc.cert_all_region_en = false;

                    }
                    else if (GetText(LB_CFG_REGION).Contains("KR"))
                    {
                        // KR is disabled only for operator labels containing AIoT; otherwise both
                        // flags keep their initial true.
                        if (GetText(LB_CFG_LORA_OP).Contains("AIoT"))
                        {
                            rwc.cert_region_en = false;
                            rwc.cert_all_region_en = false;
                        }

                    }
                    else
                    {
                        // The remaining regions allow region certification but not the all-region
                        // run.
                        rwc.cert_region_en = true;
                        rwc.cert_all_region_en = false;
                    }
                }

                else if (GetText(LB_CFG_LORA_VER).Contains("1.0.4"))
                {
                    // For 1.0.4, CN, KZ, and KR with an SK or AIoT operator label disable
                    // everything; every other region enables both flags.
                    if (GetText(LB_CFG_REGION).Contains("CN") ||
                       GetText(LB_CFG_REGION).Contains("KZ") ||
                       (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("SK")) ||
                       (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("AIoT")))
                    {
                        rwc.cert_region_en = false;
                        rwc.cert_all_region_en = false;

                    }
                    else
                    {
                        rwc.cert_region_en = true;
                        rwc.cert_all_region_en = true;
                    }
                }
                else
                {
                    // Any other protocol version, 1.1 for example, disables certification for end
                    // devices.
                    rwc.cert_region_en = false;
                    rwc.cert_all_region_en = false;
                }
            }
            else
            {
                rwc.cert_region_en = false;
                rwc.cert_all_region_en = false;
            }

            set_fuota_visible();
            set_perm_c_option();

            // The certification tab stays usable when either flag is set.
            rwc.Dlg_Enable(BT_SEL_CERTI_TAB, (rwc.cert_region_en || rwc.cert_all_region_en));


            rwc.Dlg_Enable(BT_RUN_EU_CERTI_TEST, rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX]);
            rwc.Dlg_Enable(BT_RUN_US_CERTI_TEST, rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX]);
            rwc.Dlg_Enable(BT_RUN_KR_CERTI_TEST, rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX]);
            rwc.Dlg_Enable(BT_RUN_AS_CERTI_TEST, rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX]);
            rwc.Dlg_Enable(BT_RUN_SK_CERTI_TEST, rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX]);
            rwc.Dlg_Enable(BT_RUN_IN_CERTI_TEST, rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX]);
            // The all-region and class B/C buttons need cert_all_region_en plus at least one
            // certification licence. The RU, AU and EU4 licences count here, although no
            // single-region button in this method uses them.
            rwc.Dlg_Enable(BT_RUN_ALL_CERTI_TEST, (rwc.cert_all_region_en & (rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])));
            rwc.Dlg_Enable(BT_RUN_CLS_B_CERTI_TEST, (rwc.cert_all_region_en & (rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])));
            rwc.Dlg_Enable(BT_RUN_CLS_C_CERTI_TEST, (rwc.cert_all_region_en & (rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX] || rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])));

        }

        /// <summary>
        /// The three other main tabs are enabled unconditionally, while the certification tab
        /// follows the flags computed by set_cert_tab_en_disen.
        /// </summary>
        private void gui_enable_all_main_menu() {
            set_cert_tab_en_disen();

            rwc.Dlg_Enable(BT_SEL_PERF_TAB, true);
            rwc.Dlg_Enable(BT_SEL_UTIL_TAB, true);
            rwc.Dlg_Enable(BT_SEL_LINK_LOG_TAB, true);
        }

        /// <summary>
        /// Util parameter panels are enabled after the sub-menu colours are set.
        /// </summary>
        private void gui_enable_all_util_menu() {
            set_util_sel_sub_color();
            rwc.Dlg_Enable(PN_NST_PROT_PARAMS, true);
            rwc.Dlg_Enable(PN_NST_RF_PARAMS, true);
        }

        /// <summary>
        /// Turns off the three performance run buttons; gui_enable_all_perf_run is the matching
        /// enable.
        /// </summary>
        private void gui_disable_all_perf_run() {
            rwc.Dlg_Enable(BT_RUN_PERF_TEST, false);
            rwc.Dlg_Enable(BT_RUN_LBT, false);
            rwc.Dlg_Enable(BT_RUN_GW_AUTO_TEST, false);
        }

        private void gui_disable_all_util_run() {

            rwc.Dlg_Enable(BT_RUN_UTIL_MFG, false);
            rwc.Dlg_Enable(BT_RUN_UTIL_NST, false);
            rwc.Dlg_Enable(BT_RUN_FUOTA_CERTI_TEST, false);
            rwc.Dlg_Enable(BT_RUN_FUOTA_DORRIBEX_TEST, false);
        }

        /// <summary>
        /// Disables all four main tab buttons, including certification, whatever the certification
        /// flags hold.
        /// </summary>
        private void gui_disable_all_main_menu() {
            rwc.Dlg_Enable(BT_SEL_CERTI_TAB, false);
            rwc.Dlg_Enable(BT_SEL_PERF_TAB, false);
            rwc.Dlg_Enable(BT_SEL_UTIL_TAB, false);
            rwc.Dlg_Enable(BT_SEL_LINK_LOG_TAB, false);
        }

        /// <summary>
        /// Disables the util sub-menu buttons and both NST parameter panels.
        /// gui_enable_all_util_menu re-enables only the panels.
        /// </summary>
        private void gui_disable_all_util_menu() {
            rwc.Dlg_Enable(BT_UTIL_NST_SG, false);
            rwc.Dlg_Enable(BT_UTIL_NST_SA, false);
            rwc.Dlg_Enable(BT_UTIL_MFG, false);
            rwc.Dlg_Enable(BT_UTIL_FUOTA_CERT, false);
            rwc.Dlg_Enable(BT_UTIL_FUOTA_DORRIBEX, false);
            rwc.Dlg_Enable(PN_NST_PROT_PARAMS, false);
            rwc.Dlg_Enable(PN_NST_RF_PARAMS, false);
        }

        /// <summary>
        /// Each performance run button needs a serial label without the excluded model string, plus
        /// either one of the four listed model strings or rwc.gRWC5020_IsConnected equal to 1. The
        /// exclusion wins, so such a label stays disabled even when connected.
        /// </summary>
        private void gui_enable_all_perf_run() {
            rwc.Dlg_Enable(BT_RUN_PERF_TEST, (!GetText(LB_SERIAL).Contains("RWC5021P") &&((GetText(LB_SERIAL).Contains("RWC5020B") || GetText(LB_SERIAL).Contains("RWC5020M") || GetText(LB_SERIAL).Contains("RWC5021B") || GetText(LB_SERIAL).Contains("RWC5021M") || (rwc.gRWC5020_IsConnected == 1)))));
            rwc.Dlg_Enable(BT_RUN_LBT, (!GetText(LB_SERIAL).Contains("RWC5021P") && ((GetText(LB_SERIAL).Contains("RWC5020B") || GetText(LB_SERIAL).Contains("RWC5020M") || GetText(LB_SERIAL).Contains("RWC5021B") || GetText(LB_SERIAL).Contains("RWC5021M") || (rwc.gRWC5020_IsConnected == 1)))));
            rwc.Dlg_Enable(BT_RUN_GW_AUTO_TEST, (!GetText(LB_SERIAL).Contains("RWC5021P") && ((GetText(LB_SERIAL).Contains("RWC5020B") || GetText(LB_SERIAL).Contains("RWC5020M") || GetText(LB_SERIAL).Contains("RWC5021B") || GetText(LB_SERIAL).Contains("RWC5021M") || (rwc.gRWC5020_IsConnected == 1)))));
        }

        /// <summary>
        /// Clears only the six single-region certification buttons. The all-region and class
        /// buttons keep their state until set_cert_tab_en_disen sets them.
        /// </summary>
        private void set_cert_run_btns_false()
        {
            rwc.Dlg_Enable(BT_RUN_EU_CERTI_TEST, false);
            rwc.Dlg_Enable(BT_RUN_US_CERTI_TEST, false);
            rwc.Dlg_Enable(BT_RUN_AS_CERTI_TEST, false);
            rwc.Dlg_Enable(BT_RUN_IN_CERTI_TEST, false);
            rwc.Dlg_Enable(BT_RUN_KR_CERTI_TEST, false);
            rwc.Dlg_Enable(BT_RUN_SK_CERTI_TEST, false);
        }
        /// <summary>
        /// The excluded model string disables both util and performance runs through the two shared
        /// helpers.
        /// </summary>
        private void disable_5021p_ns_function() {
            gui_disable_all_util_run();
            gui_disable_all_perf_run();
        }
        /// <summary>
        /// Util run buttons follow the same model and connection rule as the performance run
        /// buttons.
        /// </summary>
        private void gui_enable_all_util_run()
        {
            rwc.Dlg_Enable(BT_RUN_UTIL_MFG, (!GetText(LB_SERIAL).Contains("RWC5021P") && ((GetText(LB_SERIAL).Contains("RWC5020B") || GetText(LB_SERIAL).Contains("RWC5020M") || GetText(LB_SERIAL).Contains("RWC5021B") || GetText(LB_SERIAL).Contains("RWC5021M") || (rwc.gRWC5020_IsConnected == 1)))));
            rwc.Dlg_Enable(BT_RUN_UTIL_NST, (!GetText(LB_SERIAL).Contains("RWC5021P") && ((GetText(LB_SERIAL).Contains("RWC5020B") || GetText(LB_SERIAL).Contains("RWC5020M") || GetText(LB_SERIAL).Contains("RWC5021B") || GetText(LB_SERIAL).Contains("RWC5021M") || (rwc.gRWC5020_IsConnected == 1)))));
            rwc.Dlg_Enable(BT_RUN_FUOTA_CERTI_TEST, (!GetText(LB_SERIAL).Contains("RWC5021P") && ((GetText(LB_SERIAL).Contains("RWC5020B") || GetText(LB_SERIAL).Contains("RWC5020M") || GetText(LB_SERIAL).Contains("RWC5021B") || GetText(LB_SERIAL).Contains("RWC5021M") || (rwc.gRWC5020_IsConnected == 1)))));
            rwc.Dlg_Enable(BT_RUN_FUOTA_DORRIBEX_TEST, (!GetText(LB_SERIAL).Contains("RWC5021P") && ((GetText(LB_SERIAL).Contains("RWC5020B") || GetText(LB_SERIAL).Contains("RWC5020M") || GetText(LB_SERIAL).Contains("RWC5021B") || GetText(LB_SERIAL).Contains("RWC5021M") || (rwc.gRWC5020_IsConnected == 1)))));
        }

        /// <summary>
        /// Applies licences and the instrument model to the screen in a fixed order, where each
        /// step can override the previous one. For example, with no performance licence and a
        /// listed serial, the performance buttons end up disabled and the util buttons follow the
        /// model rule. When rwc.gTestWoEquip is 1, the final block re-enables performance and util
        /// controls regardless of licence or model.
        /// </summary>
        private void system_show_scr_ato_license() {

            set_cert_run_btns_false();

            gui_disable_all_perf_run();
            // Util runs are enabled here and again in the else branch below. For the excluded
            // model, the if branch turns them back off.
            gui_enable_all_util_run();

            if (rwc.Lora_lic_val[rwc.LIC_PERF_IDX]) {
                gui_enable_all_perf_run();
            }
            // For the excluded model string, util and performance runs are disabled, overriding
            // the licence check just above.
            if (GetText(LB_SERIAL).Contains("RWC5021P")) {
                disable_5021p_ns_function();
            } else {
                gui_enable_all_util_menu();
                gui_enable_all_util_run();
            }

            // Serial labels containing 5020A get the clock test disabled; all others have it
            // enabled.
            if (GetText(LB_SERIAL).Contains("5020A"))
            {
                enable_edt_clk_test(false);
            }
            else
            {
                enable_edt_clk_test(true);
            }



            // Certification state is recomputed after set_cert_run_btns_false cleared the
            // single-region buttons, so those buttons end up following their licences.
            set_cert_tab_en_disen();

            rwc.Dlg_Enable(PN_SCRIPT_EDITOR_HEADER, (rwc.gRWC5020_IsConnected == 1));
            rwc.Dlg_Enable(PN_MAC_COMMAND, (rwc.gRWC5020_IsConnected == 1));

            // The link button needs a connected instrument. When connected, it is blocked only
            // when LB_DORRIBEX5020x holds the excluded model string and the DUT type contains GATE.
            rwc.Dlg_Enable(BT_RUN_LINK, ((!GetText(LB_DORRIBEX5020x).Contains("5021P") || !GetText(LB_CFG_DUT_TYPE).Contains("GATE"))&& (rwc.gRWC5020_IsConnected == 1)));

            // Test-without-equipment mode re-enables performance and util controls last,
            // overriding the licence and model checks. The certification and link decisions above
            // are left as they are.
            if (rwc.gTestWoEquip == 1) {
                gui_enable_all_perf_run();
                gui_enable_all_util_menu();
                gui_enable_all_util_run();
            }
        }

        /// <summary>
        /// Rebuilds the signal-mode list for the active util sub-tab. The NST tab offers LORA, FSK
        /// and CW; any other tab offers only LORA and FSK. The previous index is kept while it is
        /// still in range and otherwise reset to 0, so CW at index 2 becomes LORA when leaving the
        /// NST tab.
        /// </summary>
        private void set_nst_trx() {
            int backup_mode = CB_MFG_SIG_MODE.SelectedIndex;

            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST) {
                CB_MFG_SIG_MODE.Items.Clear();
                CB_MFG_SIG_MODE.Items.Add("LORA");
                CB_MFG_SIG_MODE.Items.Add("FSK");
                CB_MFG_SIG_MODE.Items.Add("CW");
                CB_MFG_SIG_MODE.SelectedIndex = (backup_mode < 0 || backup_mode > (CB_MFG_SIG_MODE.Items.Count - 1)) ? 0 : backup_mode;
                CB_MFG_SIG_MODE.Text = CB_MFG_SIG_MODE.Items[CB_MFG_SIG_MODE.SelectedIndex].ToString();
            }
            else {
                CB_MFG_SIG_MODE.Items.Clear();
                CB_MFG_SIG_MODE.Items.Add("LORA");
                CB_MFG_SIG_MODE.Items.Add("FSK");
                CB_MFG_SIG_MODE.SelectedIndex = (backup_mode < 0 || backup_mode > (CB_MFG_SIG_MODE.Items.Count - 1)) ? 0 : backup_mode;
                CB_MFG_SIG_MODE.Text = CB_MFG_SIG_MODE.Items[CB_MFG_SIG_MODE.SelectedIndex].ToString();
            }
            // The SF setup and window resize run after the list is rebuilt, so they see the newly
            // selected mode.
            set_sf_for_nst();
            resize_mfg_window();
        }



        /// <summary>
        /// Maps a (title, idx) pair to a flat 1-based item number, counting title by title. Title 0
        /// has two items, title 1 has three, title 2 has two, and titles 3 and 4 have one each. For
        /// example, title 1 with idx 2 gives 2 + 3 = 5. Any other pair, including negative or
        /// out-of-range values, returns 1, the same as title 0, idx 0.
        /// </summary>
        private int get_fuota_item_idx(int title, int idx) {
            if ((title == 0) && (idx == 0)) return 1;
            if ((title == 0) && (idx == 1)) return 2;
            if ((title == 1) && (idx == 0)) return 3;
            if ((title == 1) && (idx == 1)) return 4;
            if ((title == 1) && (idx == 2)) return 5;
            if ((title == 2) && (idx == 0)) return 6;
            if ((title == 2) && (idx == 1)) return 7;
            if ((title == 3) && (idx == 0)) return 8;
            if ((title == 4) && (idx == 0)) return 9;
            return 1;
        }
        #endregion
    }



}
