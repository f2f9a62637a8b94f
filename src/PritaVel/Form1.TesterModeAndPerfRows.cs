/*
 * Drives the test-console screens from the current configuration labels (device type, region,
 * class, LoRaWAN version), showing or hiding the data-rate rows, channel-mask boxes, second-window
 * frequency panel and MAC command lists on the performance and link tabs. act_tester_mode_ato_sel
 * and change_params_ato_lora_ver are the entry points, and they run the refresh helpers in a fixed
 * order. Most decisions are substring tests on label texts such as LB_CFG_DUT_TYPE and
 * LB_CFG_REGION rather than typed state. Values are shared with the perf and rwc objects, notably
 * the selected report (perf.gPerfTestReportSel), the per-test target mask values and
 * rwc.ghas_64ch_opt. change_target_mask_ck turns a mask into sixteen check boxes and reads them
 * back as a number.
 */
namespace PritaVel
{
    using CefSharp;
    using CefSharp.WinForms;
    using System;
    using System.IO.Ports;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds every tester-mode dependent part of the screen after a mode change, but only
        /// when a DUT ini is loaded (anything other than the text "NONE").
        /// </summary>
        private void act_tester_mode_ato_sel()
        {
            if (!PrjData.DutIniName.Equals("NONE"))
            {
                // Each step has its own try/catch, so an exception in one step is only logged
                // through myDebug_msg and the later steps still run; the steps after the last
                // catch are not guarded, so their exceptions reach the caller.
                try
                {
                    save_variable_freq();
                }
                catch (Exception ex)
                {
                    myDebug_msg("act_tester_mode_ato_sel_1_err = " + ex.ToString());
                }
                try
                {
                    // Runs after save_variable_freq so the channel-mask and RX2 panels are shown
                    // against the frequencies that were just saved.
                    show_ch_mask_and_rx2_freq_vis_in_perftab();
                }
                catch (Exception ex)
                {
                    myDebug_msg("act_tester_mode_ato_sel_1_err = " + ex.ToString());
                }
                try
                {
                    setup_test_item_vis_ato_class_n_mode_in_perftab();
                }
                catch (Exception ex)
                {
                    myDebug_msg("act_tester_mode_ato_sel_2_err = " + ex.ToString());
                }
                try
                {
                    listup_class_option();
                }
                catch (Exception ex)
                {
                    myDebug_msg("act_tester_mode_ato_sel_3_err = " + ex.ToString());
                }
                try
                {
                    setup_mac_cmd_send_opt_in_linktab();
                }
                catch (Exception ex)
                {
                    myDebug_msg("act_tester_mode_ato_sel_4_err = " + ex.ToString());
                }
                try
                {
                    setup_region_ch_info();
                }
                catch (Exception ex)
                {
                    myDebug_msg("act_tester_mode_ato_sel_5_err = " + ex.ToString());
                }
                // The tested-graph refresh runs only when VALID_PRJ_DUT() is true; window layout
                // and the current-work display are updated in either case.
                if (VALID_PRJ_DUT())
                {
                    perf_renew_per_tested_graph_and_text();
                }
                setup_cfg_win_params_and_pos();
                show_current_work(6);
            }
        }

        /// <summary>
        /// Refills the three MAC command combo boxes of the link tab for the current device type
        /// and tries to keep what each box had selected before; a type that is neither END DEVICE
        /// nor GATEWAY leaves the boxes untouched.
        /// </summary>
        private void refresh_mac_cmd_list_in_linktab()
        {
            int idx;
            string cmd;
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                // Each box's text is read before its items are cleared, because clearing the items
                // can drop the current selection and its text.
                string prevCmd1 = GetText(CB_UTIL_EDT_MAC_CMD_1);
                CB_UTIL_EDT_MAC_CMD_1.Items.Clear();
                string prevCmd2 = GetText(CB_UTIL_EDT_MAC_CMD_2);
                CB_UTIL_EDT_MAC_CMD_2.Items.Clear();
                string prevCmd3 = GetText(CB_UTIL_EDT_MAC_CMD_3);
                CB_UTIL_EDT_MAC_CMD_3.Items.Clear();
                idx = 0;
                // The loop has no upper bound of its own: the command array must end with a
                // "DUMMY" entry, which marks the end of the list and is never added.
                while (true)
                {
                    // RB_CMD_FIEDL_PL picks between the two end-device command arrays,
                    // LORA_EDT_MACS and LORA_EDT_MACS_WO_TM, so the list shown follows that radio
                    // button.
                    if (RB_CMD_FIEDL_PL.Checked)
                    {
                        cmd = perf.LORA_EDT_MACS[idx];
                    }
                    else
                    {
                        cmd = perf.LORA_EDT_MACS_WO_TM[idx];
                    }
                    if (cmd.Equals("DUMMY"))
                    {
                        break;
                    }
                    CB_UTIL_EDT_MAC_CMD_1.Items.Add(cmd);
                    CB_UTIL_EDT_MAC_CMD_2.Items.Add(cmd);
                    CB_UTIL_EDT_MAC_CMD_3.Items.Add(cmd);
                    idx++;
                }
                // Finds the first item whose text contains the previous text; if no item matches,
                // idx ends equal to Items.Count and that value is what reaches set_combobx_sel.
                for (idx = 0; idx < CB_UTIL_EDT_MAC_CMD_1.Items.Count; idx++)
                {
                    if (CB_UTIL_EDT_MAC_CMD_1.Items[idx].ToString().Contains(prevCmd1))
                    {
                        break;
                    }
                }
                set_combobx_sel(CB_UTIL_EDT_MAC_CMD_1, idx);
                // The params of a row are refreshed right after its selection is restored, so they
                // follow the command that is now selected.
                set_edt_mac_cmd_1_params();
                for (idx = 0; idx < CB_UTIL_EDT_MAC_CMD_2.Items.Count; idx++)
                {
                    if (CB_UTIL_EDT_MAC_CMD_2.Items[idx].ToString().Contains(prevCmd2))
                    {
                        break;
                    }
                }
                set_combobx_sel(CB_UTIL_EDT_MAC_CMD_2, idx);
                set_edt_mac_cmd_2_params();
                for (idx = 0; idx < CB_UTIL_EDT_MAC_CMD_3.Items.Count; idx++)
                {
                    if (CB_UTIL_EDT_MAC_CMD_3.Items[idx].ToString().Contains(prevCmd3))
                    {
                        break;
                    }
                }
                set_combobx_sel(CB_UTIL_EDT_MAC_CMD_3, idx);
                set_edt_mac_cmd_3_params();
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                string prevGwCmd1 = GetText(CB_UTIL_GWT_MAC_CMD_1);
                CB_UTIL_GWT_MAC_CMD_1.Items.Clear();
                string prevGwCmd2 = GetText(CB_UTIL_GWT_MAC_CMD_2);
                CB_UTIL_GWT_MAC_CMD_2.Items.Clear();
                string prevGwCmd3 = GetText(CB_UTIL_GWT_MAC_CMD_3);
                CB_UTIL_GWT_MAC_CMD_3.Items.Clear();
                idx = 0;
                // Same "DUMMY"-terminated walk as for end devices, over LORA_GWT_MACS; items go in
                // through rwc.Dlg_CbItemAdd here rather than through Items.Add.
                while (true)
                {
                    cmd = perf.LORA_GWT_MACS[idx];
                    if (cmd.Equals("DUMMY"))
                    {
                        break;
                    }
                    rwc.Dlg_CbItemAdd(CB_UTIL_GWT_MAC_CMD_1, cmd);
                    rwc.Dlg_CbItemAdd(CB_UTIL_GWT_MAC_CMD_2, cmd);
                    rwc.Dlg_CbItemAdd(CB_UTIL_GWT_MAC_CMD_3, cmd);
                    idx++;
                }
                // The three gateway boxes get the same restore-previous-selection search as the
                // end-device boxes, with the same Items.Count result when nothing matches.
                for (idx = 0; idx < CB_UTIL_GWT_MAC_CMD_1.Items.Count; idx++)
                {
                    if (CB_UTIL_GWT_MAC_CMD_1.Items[idx].ToString().Contains(prevGwCmd1))
                    {
                        break;
                    }
                }
                set_combobx_sel(CB_UTIL_GWT_MAC_CMD_1, idx);
                set_gwt_mac_cmd_1_params();
                for (idx = 0; idx < CB_UTIL_GWT_MAC_CMD_2.Items.Count; idx++)
                {
                    if (CB_UTIL_GWT_MAC_CMD_2.Items[idx].ToString().Contains(prevGwCmd2))
                    {
                        break;
                    }
                }
                set_combobx_sel(CB_UTIL_GWT_MAC_CMD_2, idx);
                set_gwt_mac_cmd_2_params();
                for (idx = 0; idx < CB_UTIL_GWT_MAC_CMD_3.Items.Count; idx++)
                {
                    if (CB_UTIL_GWT_MAC_CMD_3.Items[idx].ToString().Contains(prevGwCmd3))
                    {
                        break;
                    }
                }
                set_combobx_sel(CB_UTIL_GWT_MAC_CMD_3, idx);
                set_gwt_mac_cmd_3_params();
            }
        }

        /// <summary>
        /// Labels all three gateway MAC command rows with the same pair of texts: "LoRaWAN " plus
        /// the selected version, and the upper-cased class; for example version "1.0.3" and class
        /// "Class A" give "LoRaWAN 1.0.3" and "CLASS A".
        /// </summary>
        private void setup_gwt_mac_cmd_text()
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                SetText(LB_GWT_MAC_RESET_INDI_1, "LoRaWAN " + GetText(CB_LORAWAN_VER));
                SetText(LB_GWT_MAC_DEV_MD_INDI_1, GetText(LB_CFG_CLASS).ToUpper());
                SetText(LB_GWT_MAC_RESET_INDI_2, "LoRaWAN " + GetText(CB_LORAWAN_VER));
                SetText(LB_GWT_MAC_DEV_MD_INDI_2, GetText(LB_CFG_CLASS).ToUpper());
                SetText(LB_GWT_MAC_RESET_INDI_3, "LoRaWAN " + GetText(CB_LORAWAN_VER));
                SetText(LB_GWT_MAC_DEV_MD_INDI_3, GetText(LB_CFG_CLASS).ToUpper());
            }
        }

        /// <summary>
        /// Applies a LoRaWAN version change: sets the work title for the performance or link tab
        /// and then refreshes layout, MAC command lists, status bar, test-item display and gateway
        /// texts, in that order.
        /// </summary>
        private void change_params_ato_lora_ver()
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                // On any tab other than these two, TB_CURRENT_WORK keeps its old text.
                TB_CURRENT_WORK.Text = "PERFORMANCE " + CB_LORAWAN_VER.Text;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                TB_CURRENT_WORK.Text = "LINK ANALYZER " + CB_LORAWAN_VER.Text;
            }
            setup_cfg_win_params_and_pos();
            refresh_mac_cmd_list_in_linktab();
            set_config_display_status_bar();
            sel_perf_test_item_display_in_perftab(6);
            setup_gwt_mac_cmd_text();
        }

        /// <summary>
        /// Returns the RX2 and beacon frequency offset; it is the NUM_AS_FREQ_OFS value only when
        /// the region label contains "AS", and 0.0 for every other region.
        /// </summary>
        private double get_rx2_beacon_freq_ofs_as()
        {
            double freqOfs = 0.0;
            if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                freqOfs = (double)NUM_AS_FREQ_OFS.Value;
                // As a side effect, the AS offset is also echoed into LB_CFG_AS_F_OFS; for other
                // regions that label is left as it was.
                LB_CFG_AS_F_OFS.Text = freqOfs.ToString();
            }
            return freqOfs;
        }

        /// <summary>
        /// Sets up the RX1 and end-device clock rows of the performance tab: the first num_rx_drs
        /// data-rate rows are shown and titled from title_chararr, the rest are hidden, and rows
        /// whose title names SF5 or SF6 are enabled from rwc.ghas_64ch_opt.
        /// </summary>
        private void set_perf_rx1_test_vis(string[] title_chararr, int num_rx_drs)
        {
            // All arrays below are indexed by data rate 0 to 9, so index i in one array always
            // belongs to the same row in the others.
            CheckBox[] rx1Checks = new CheckBox[]
            {
                CK_PERF_RX1_DR0, CK_PERF_RX1_DR1, CK_PERF_RX1_DR2, CK_PERF_RX1_DR3, CK_PERF_RX1_DR4, CK_PERF_RX1_DR5, CK_PERF_RX1_DR6, CK_PERF_RX1_DR7, CK_PERF_RX1_DR8, CK_PERF_RX1_DR9
            };
            CheckBox[] clkChecks = new CheckBox[]
            {
                CK_PERF_EDCLK_DR0, CK_PERF_EDCLK_DR1, CK_PERF_EDCLK_DR2, CK_PERF_EDCLK_DR3, CK_PERF_EDCLK_DR4, CK_PERF_EDCLK_DR5, CK_PERF_EDCLK_DR6, CK_PERF_EDCLK_DR7, CK_PERF_EDCLK_DR8, CK_PERF_EDCLK_DR9
            };
            Label[] rx1Labels = new Label[]
            {
                LB_PERF_RX1_DR0, LB_PERF_RX1_DR1, LB_PERF_RX1_DR2, LB_PERF_RX1_DR3, LB_PERF_RX1_DR4, LB_PERF_RX1_DR5, LB_PERF_RX1_DR6, LB_PERF_RX1_DR7, LB_PERF_RX1_DR8, LB_PERF_RX1_DR9
            };
            Label[] titleLabels = new Label[]
            {
                LB_PERF_TEST_ITEM_TITLE_DR0, LB_PERF_TEST_ITEM_TITLE_DR1, LB_PERF_TEST_ITEM_TITLE_DR2, LB_PERF_TEST_ITEM_TITLE_DR3, LB_PERF_TEST_ITEM_TITLE_DR4, LB_PERF_TEST_ITEM_TITLE_DR5, LB_PERF_TEST_ITEM_TITLE_DR6, LB_PERF_TEST_ITEM_TITLE_DR7, LB_PERF_TEST_ITEM_TITLE_DR8, LB_PERF_TEST_ITEM_TITLE_DR9
            };
            Label[] clkLabels = new Label[]
            {
                LB_PERF_CLK_DR0, LB_PERF_CLK_DR1, LB_PERF_CLK_DR2, LB_PERF_CLK_DR3, LB_PERF_CLK_DR4, LB_PERF_CLK_DR5, LB_PERF_CLK_DR6, LB_PERF_CLK_DR7, LB_PERF_CLK_DR8, LB_PERF_CLK_DR9
            };
            Label[] clkParamLabels = new Label[]
            {
                LB_PERF_ED_CLK_PARAM_DR0, LB_PERF_ED_CLK_PARAM_DR1, LB_PERF_ED_CLK_PARAM_DR2, LB_PERF_ED_CLK_PARAM_DR3, LB_PERF_ED_CLK_PARAM_DR4, LB_PERF_ED_CLK_PARAM_DR5, LB_PERF_ED_CLK_PARAM_DR6, LB_PERF_ED_CLK_PARAM_DR7, LB_PERF_ED_CLK_PARAM_DR8, LB_PERF_ED_CLK_PARAM_DR9
            };
            Panel[] paramPanels = new Panel[]
            {
                PN_TEST_PARMS_DR0, PN_TEST_PARMS_DR1, PN_TEST_PARMS_DR2, PN_TEST_PARMS_DR3, PN_TEST_PARMS_DR4, PN_TEST_PARMS_DR5, PN_TEST_PARMS_DR6, PN_TEST_PARMS_DR7, PN_TEST_PARMS_DR8, PN_TEST_PARMS_DR9
            };
            // The spare panels are new Panel objects that are not added to any form; they fill
            // indices 0 to 5 of criPanels so that all ten rows can be handled alike, while only
            // DR6 to DR9 reach a real clock-offset criterion panel.
            Panel spare0 = new Panel();
            Panel spare1 = new Panel();
            Panel spare2 = new Panel();
            Panel spare3 = new Panel();
            Panel spare4 = new Panel();
            Panel spare5 = new Panel();
            Panel[] criPanels = new Panel[]
            {
                spare0, spare1, spare2, spare3, spare4, spare5, PN_POW_EDT_CLK_OFS_CRI_DR6, PN_POW_EDT_CLK_OFS_CRI_DR7, PN_POW_EDT_CLK_OFS_CRI_DR8, PN_POW_EDT_CLK_OFS_CRI_DR9
            };
            CheckBox[] graphChecks = new CheckBox[]
            {
                CK_GRH_DR0, CK_GRH_DR1, CK_GRH_DR2, CK_GRH_DR3, CK_GRH_DR4, CK_GRH_DR5, CK_GRH_DR6, CK_GRH_DR7, CK_GRH_DR8, CK_GRH_DR9
            };

            set_perf_per_parambox_title();
            // title_chararr must hold at least perf.IDX_END_OF_RX1 entries, because every row up
            // to that index gets a title, hidden rows included.
            for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
            {
                SetText(rx1Labels[i], title_chararr[i]);
                SetText(clkLabels[i], title_chararr[i]);
                if (i < num_rx_drs)
                {
                    rwc.Dlg_Visible(paramPanels[i], true);
                    rwc.Dlg_Visible(rx1Checks[i], true);
                    rwc.Dlg_Visible(clkChecks[i], true);
                    rwc.Dlg_Visible(rx1Labels[i], true);
                    rwc.Dlg_Visible(clkLabels[i], true);
                    rwc.Dlg_Visible(clkParamLabels[i], true);
                    rwc.Dlg_Visible(criPanels[i], true);
                    // The row title text is cut at the first underscore and only the part before
                    // it is kept; a title such as "A_B" puts "A" on the title, clock-param and
                    // graph labels.
                    string[] arr = rx1Labels[i].Text.Split("_".ToCharArray());
                    titleLabels[i].Text = arr[0];
                    clkParamLabels[i].Text = arr[0];
                    graphChecks[i].Text = arr[0];
                }
                else
                {
                    rwc.Dlg_Visible(rx1Checks[i], false);
                    rwc.Dlg_Visible(clkChecks[i], false);
                    rwc.Dlg_Visible(rx1Labels[i], false);
                    rwc.Dlg_Visible(clkLabels[i], false);
                    rwc.Dlg_Visible(clkParamLabels[i], false);
                    rwc.Dlg_Visible(paramPanels[i], false);
                    rwc.Dlg_Visible(criPanels[i], false);
                }
            }

            // Enabling by spreading factor is done only for end devices; gateways keep whatever
            // Enabled state the rows already had.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                // CN regions skip both region branches, so their rows keep their current Enabled
                // state.
                if (!GetText(LB_CFG_REGION).Contains("CN"))
                {
                    if (GetText(LB_CFG_REGION).Contains("IN") || GetText(LB_CFG_REGION).Contains("EU") ||
                        GetText(LB_CFG_REGION).Contains("AS") || GetText(LB_CFG_REGION).Contains("KR") ||
                        GetText(LB_CFG_REGION).Contains("RU"))
                    {
                        // This branch walks every row up to IDX_END_OF_RX1, hidden rows included,
                        // and logs each row's name, text and Enabled state; the US/AU branch below
                        // walks only the first num_rx_drs rows and logs nothing.
                        for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                        {
                            // Rows whose title contains SF6 or SF5 are enabled only if
                            // rwc.ghas_64ch_opt is true; all other rows are always enabled.
                            if (rx1Labels[i].Text.Contains("SF6") || rx1Labels[i].Text.Contains("SF5"))
                            {
                                rwc.Dlg_Enable(paramPanels[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(rx1Labels[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(clkLabels[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(rx1Checks[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(clkChecks[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(criPanels[i], rwc.ghas_64ch_opt);
                                myDebug_msg(string.Format("rx1_vis() oSF6-{0}=", i) + rx1Labels[i].Name.ToString() + ":" + rx1Labels[i].Text + ":" +
                                            rx1Labels[i].Enabled.ToString());
                            }
                            else
                            {
                                paramPanels[i].Enabled = true;
                                rx1Labels[i].Enabled = true;
                                clkLabels[i].Enabled = true;
                                rx1Checks[i].Enabled = true;
                                clkChecks[i].Enabled = true;
                                criPanels[i].Enabled = true;
                                myDebug_msg(string.Format("rx1_vis() xSF56-{0}=", i) + rx1Labels[i].Name.ToString() + ":" + rx1Labels[i].Text + ":" +
                                            rx1Labels[i].Enabled.ToString());
                            }
                        }
                    }
                    else if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                    {
                        for (int i = 0; i < num_rx_drs; i++)
                        {
                            if (rx1Labels[i].Text.Contains("SF6") || rx1Labels[i].Text.Contains("SF5"))
                            {
                                rwc.Dlg_Enable(paramPanels[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(rx1Labels[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(clkLabels[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(rx1Checks[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(clkChecks[i], rwc.ghas_64ch_opt);
                                rwc.Dlg_Enable(criPanels[i], rwc.ghas_64ch_opt);
                            }
                            else
                            {
                                paramPanels[i].Enabled = true;
                                rx1Labels[i].Enabled = true;
                                clkLabels[i].Enabled = true;
                                rx1Checks[i].Enabled = true;
                                clkChecks[i].Enabled = true;
                                criPanels[i].Enabled = true;
                            }
                        }
                    }
                }
                // Keeps a copy of every test-item label text up to IDX_END_OF_CLK in
                // PERF_TEST_ITEM_TITLE_BACK, taken after the titles above have been set.
                for (int i = 0; i < perf.IDX_END_OF_CLK; i++)
                {
                    perf.PERF_TEST_ITEM_TITLE_BACK[i] = perf.PerfTestItemLB[i].Text;
                }
            }

            // When the parameter box title has "(RXC)" or "(PING)", or the DUT is a gateway, the
            // first num_rx_drs parameter panels and RX1 check boxes are shown again whatever
            // happened above.
            if (GetText(GRB_PERF_PER_TEST_PARAM).Contains("(RXC)") ||
                GetText(GRB_PERF_PER_TEST_PARAM).Contains("(PING)") || GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                for (int i = 0; i < num_rx_drs; i++)
                {
                    rwc.Dlg_Visible(paramPanels[i], true);
                    rwc.Dlg_Visible(rx1Checks[i], true);
                }
            }
            // Runs last so each graph check box takes the final visibility of its RX1 check box;
            // for example with num_rx_drs = 6, the graph boxes DR6 to DR9 end up hidden.
            for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
            {
                rwc.Dlg_Visible(graphChecks[i], rx1Checks[i].Visible);
            }
        }

        /// <summary>
        /// Second-window counterpart of set_perf_rx1_test_vis: only the RX2 labels and check boxes
        /// are shown, titled and enabled; parameter panels are touched only in the final block.
        /// </summary>
        private void set_perf_rx2_test_vis(string[] title_chararr, int num_rx_drs)
        {
            CheckBox[] rx2Checks = new CheckBox[]
            {
                CK_PERF_RX2_DR0, CK_PERF_RX2_DR1, CK_PERF_RX2_DR2, CK_PERF_RX2_DR3, CK_PERF_RX2_DR4, CK_PERF_RX2_DR5, CK_PERF_RX2_DR6, CK_PERF_RX2_DR7, CK_PERF_RX2_DR8, CK_PERF_RX2_DR9
            };
            Label[] rx2Labels = new Label[]
            {
                LB_PERF_RX2_DR0, LB_PERF_RX2_DR1, LB_PERF_RX2_DR2, LB_PERF_RX2_DR3, LB_PERF_RX2_DR4, LB_PERF_RX2_DR5, LB_PERF_RX2_DR6, LB_PERF_RX2_DR7, LB_PERF_RX2_DR8, LB_PERF_RX2_DR9
            };
            Panel[] paramPanels = new Panel[]
            {
                PN_TEST_PARMS_DR0, PN_TEST_PARMS_DR1, PN_TEST_PARMS_DR2, PN_TEST_PARMS_DR3, PN_TEST_PARMS_DR4, PN_TEST_PARMS_DR5, PN_TEST_PARMS_DR6, PN_TEST_PARMS_DR7, PN_TEST_PARMS_DR8, PN_TEST_PARMS_DR9
            };

            set_perf_per_parambox_title();
            // As for RX1, title_chararr needs at least IDX_END_OF_RX1 entries; rows at or past
            // num_rx_drs get a title but are hidden.
            for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
            {
                SetText(rx2Labels[i], title_chararr[i]);
                if (i < num_rx_drs)
                {
                    rwc.Dlg_Visible(rx2Checks[i], true);
                    rwc.Dlg_Visible(rx2Labels[i], true);
                }
                else
                {
                    rwc.Dlg_Visible(rx2Checks[i], false);
                    rwc.Dlg_Visible(rx2Labels[i], false);
                }
            }

            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                // The region list here has no RU, so an RU end device falls through both branches
                // and its RX2 rows keep their Enabled state.
                if (GetText(LB_CFG_REGION).Contains("IN") || GetText(LB_CFG_REGION).Contains("EU") ||
                    GetText(LB_CFG_REGION).Contains("AS") || GetText(LB_CFG_REGION).Contains("KR"))
                {
                    for (int i = 0; i < num_rx_drs; i++)
                    {
                        // SF5 and SF6 rows follow rwc.ghas_64ch_opt, every other shown row is
                        // enabled; only the first num_rx_drs rows are visited in both branches.
                        if (rx2Labels[i].Text.Contains("SF6") || rx2Labels[i].Text.Contains("SF5"))
                        {
                            rwc.Dlg_Enable(rx2Labels[i], rwc.ghas_64ch_opt);
                            rwc.Dlg_Enable(rx2Checks[i], rwc.ghas_64ch_opt);
                        }
                        else
                        {
                            rx2Labels[i].Enabled = true;
                            rx2Checks[i].Enabled = true;
                        }
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                {
                    for (int j = 0; j < num_rx_drs; j++)
                    {
                        if (rx2Labels[j].Text.Contains("SF6") || rx2Labels[j].Text.Contains("SF5"))
                        {
                            rwc.Dlg_Enable(rx2Labels[j], rwc.ghas_64ch_opt);
                            rwc.Dlg_Enable(rx2Checks[j], rwc.ghas_64ch_opt);
                        }
                        else
                        {
                            rx2Labels[j].Enabled = true;
                            rx2Checks[j].Enabled = true;
                        }
                    }
                }
            }

            // For the "(RXC)" and "(PING)" parameter boxes or a gateway DUT, the shared parameter
            // panels of the first num_rx_drs rows are shown together with their RX2 check boxes.
            if (GetText(GRB_PERF_PER_TEST_PARAM).Contains("(RXC)") ||
                GetText(GRB_PERF_PER_TEST_PARAM).Contains("(PING)") || GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                for (int i = 0; i < num_rx_drs; i++)
                {
                    rwc.Dlg_Visible(paramPanels[i], true);
                    rwc.Dlg_Visible(rx2Checks[i], true);
                }
            }
        }

        /// <summary>
        /// Clears the check of every test item whose label is disabled, so a disabled data rate
        /// cannot stay selected; items with an enabled label keep their check state.
        /// </summary>
        private void refresh_perf_items_en_vis()
        {
            for (int i = 0; i < perf.IDX_END_OF_CLK; i++)
            {
                perf.PerfTestItemCK[i].Checked = (perf.PerfTestItemLB[i].Enabled ? perf.PerfTestItemCK[i].Checked : false);
            }
        }

        /// <summary>
        /// Shows a target channel mask as sixteen check boxes and stores the resulting value for
        /// the selected report; nothing happens while a project or DUT data file is being opened
        /// (either flag equals 1).
        /// </summary>
        private void change_target_mask_ck(int tmask)
        {
            if (rwc.gOpeningPrjFlag == 1)
            {
                return;
            }
            if (rwc.gOpeningDutDataflag == 1)
            {
                return;
            }
            int prevCkEn = perf.gTargetMask_ck_en;
            // A box is checked only where the bit is set in both tmask and the NUM_PERF_CH_MASK
            // value; for example tmask 0x00FF with a channel mask of 0x000F checks bits 0 to 3
            // only.
            int chMask = (int)NUM_PERF_CH_MASK.Value;
            // gTargetMask_ck_en stays 0 while the boxes are being set, so any code that reads it
            // during these changes sees the flag cleared.
            perf.gTargetMask_ck_en = 0;
            PN_PERF_PER_TARGET_CH_INFO.Visible = false;
            int maskVal = 0;
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_0, (tmask & chMask & 1) == 1);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_1, (tmask & chMask & 2) == 2);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_2, (tmask & chMask & 4) == 4);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_3, (tmask & chMask & 8) == 8);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_4, (tmask & chMask & 16) == 16);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_5, (tmask & chMask & 32) == 32);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_6, (tmask & chMask & 64) == 64);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_7, (tmask & chMask & 128) == 128);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_8, (tmask & chMask & 256) == 256);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_9, (tmask & chMask & 512) == 512);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_A, (tmask & chMask & 1024) == 1024);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_B, (tmask & chMask & 2048) == 2048);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_C, (tmask & chMask & 4096) == 4096);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_D, (tmask & chMask & 8192) == 8192);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_E, (tmask & chMask & 16384) == 16384);
            rwc.Dlg_SetCk(CK_UL_CH_MASK_P_F, (tmask & chMask & 32768) == 32768);
            // The mask is read back from the boxes, so it holds only bits inside the channel mask;
            // with the example above maskVal is 0xF and the label reads "(0xF)".
            maskVal = ((CK_UL_CH_MASK_P_0.Checked ? 1 : 0) | (CK_UL_CH_MASK_P_1.Checked ? 2 : 0) |
                    (CK_UL_CH_MASK_P_2.Checked ? 4 : 0) | (CK_UL_CH_MASK_P_3.Checked ? 8 : 0) |
                    (CK_UL_CH_MASK_P_4.Checked ? 16 : 0) | (CK_UL_CH_MASK_P_5.Checked ? 32 : 0) |
                    (CK_UL_CH_MASK_P_6.Checked ? 64 : 0) | (CK_UL_CH_MASK_P_7.Checked ? 128 : 0) |
                    (CK_UL_CH_MASK_P_8.Checked ? 256 : 0) | (CK_UL_CH_MASK_P_9.Checked ? 512 : 0) |
                    (CK_UL_CH_MASK_P_A.Checked ? 1024 : 0) | (CK_UL_CH_MASK_P_B.Checked ? 2048 : 0) |
                    (CK_UL_CH_MASK_P_C.Checked ? 4096 : 0) | (CK_UL_CH_MASK_P_D.Checked ? 8192 : 0) |
                    (CK_UL_CH_MASK_P_E.Checked ? 16384 : 0) | (CK_UL_CH_MASK_P_F.Checked ? 32768 : 0));
            // The value is stored only for the RX1 PER and power reports; for any other report
            // only the label is updated.
            if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
            {
                perf.gPERF_PER_ED_TARGET_MASK_VAL = maskVal;
            }
            else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
            {
                perf.gPERF_POW_ED_TARGET_MASK_VAL = maskVal;
            }
            gLB_CLICKED_TARGET_MASK.Text = "(0x" + maskVal.ToString("X") + ")";
            perf.gTargetMask_ck_en = prevCkEn;
        }

        /// <summary>
        /// Chooses which mask and RX2 panels the performance tab shows for the selected report, the
        /// device class and the region, and reloads the target mask for the report where the mask
        /// box can be shown.
        /// </summary>
        private void show_ch_mask_and_rx2_freq_vis_in_perftab()
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                rwc.Dlg_Visible(PN_PERF_TXPOW_DR, true);
                // RX1 PER: the RX2 frequency panel is hidden, and the channel-mask box shows only
                // for Class A outside US, AU and CN, and then only when the clicked data rate
                // names neither FSK nor 250.
                if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                {
                    rwc.Dlg_Visible(PN_PERF_ED_RX2_FREQ, false);
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU") ||
                            GetText(LB_CFG_REGION).Contains("CN"))
                        {
                            rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                        }
                        else
                        {
                            rwc.Dlg_Visible(PN_CH_MASK_CK, (GetText(gLB_CLICKED_DR).Contains("FSK") || GetText(gLB_CLICKED_DR).Contains("250") ? false : true));
                            // The stored RX1 mask is reloaded only in this Class A branch; for
                            // Class B and C the boxes keep their previous state.
                            change_target_mask_ck(perf.gPERF_PER_ED_TARGET_MASK_VAL);
                        }
                    }
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
                {
                    rwc.Dlg_Visible(PN_PERF_ED_RX2_FREQ, true);
                    rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                {
                    if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU") ||
                        GetText(LB_CFG_REGION).Contains("CN"))
                    {
                        rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                    }
                    else
                    {
                        rwc.Dlg_Visible(PN_CH_MASK_CK, (GetText(CB_PERF_TXPOW_DR).Contains("FSK") || GetText(CB_PERF_TXPOW_DR).Contains("250") || GetText(CB_PERF_TXPOW_SCENARIO).Contains("CW") ? false : true));
                    }
                    change_target_mask_ck(perf.gPERF_POW_ED_TARGET_MASK_VAL);
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
                {
                    rwc.Dlg_Visible(PN_PERF_ED_RX2_FREQ, false);
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU") ||
                            GetText(LB_CFG_REGION).Contains("CN"))
                        {
                            rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                        }
                        else
                        {
                            rwc.Dlg_Visible(PN_CH_MASK_CK, (GetText(gLB_CLICKED_DR).Contains("FSK") || GetText(gLB_CLICKED_DR).Contains("250") ? false : true));
                            change_target_mask_ck(perf.gPERF_CLK_ED_TARGET_MASK_VAL);
                        }
                    }
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                rwc.Dlg_Visible(PN_CH_MASK_CK, false);
                rwc.Dlg_Visible(PN_PERF_ED_RX2_FREQ, false);
                rwc.Dlg_Visible(PN_PERF_TXPOW_DR, false);
            }
            // These three lines run for every DUT type: the target-mask button shows only for end
            // devices in the RX1 or clock report, the PER step panel for either PER report, and
            // the clock step panel for end devices in the clock report.
            rwc.Dlg_Visible(BT_TARGET_CH_MASK_FREQ, GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE") && (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1 || perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK));
            rwc.Dlg_Visible(PN_PERF_PER_STEP, perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1 || perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2);
            rwc.Dlg_Visible(PN_PERF_CLK_STEP, (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) && (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK));
        }

        /// <summary>
        /// Prepares the TX power area for a gateway: the extension scroll bar is moved back to 0
        /// before it and the power panels 1, 6, 8 and 11 and their end-device power panels are
        /// hidden.
        /// </summary>
        private void set_tx_pow_param_gw()
        {
            VSCR_TXPOW_EXT.Value = 0;
            rwc.Dlg_Visible(PN_TX_POW_1, false);
            rwc.Dlg_Visible(PN_TX_POW_6, false);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);
            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
        }
    }
}
