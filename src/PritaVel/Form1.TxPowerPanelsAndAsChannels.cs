/*
 * Sets up the performance-tab controls for the region and DUT type shown in the configuration
 * labels. It shows or hides the TX-power panel groups, fills RX2 frequencies and data-rate
 * visibility, sets the channel-mask range, and draws the AS923 uplink and downlink channel lists
 * with mask highlighting. Flags on rwc (gOpeningDutDataflag, gChMaskChaging_flag,
 * gForbid_region_idx) make the routines return early while a load or rebuild is in progress, so
 * nested calls triggered during a rebuild do nothing. The perf tables are shared state: they
 * supply frequencies and data-rate strings, and they receive the downlink target frequencies used
 * by the PER test.
 */
using CefSharp;
using System.Windows.Forms;
using Newtonsoft.Json;
namespace PritaVel
{
    partial class Form1 : Form
    {
        #region editable tx power
        /// <summary>
        /// EU_8 shows panel groups 1 and 6 and hides groups 8, 11 and the extension scrollbar.
        /// Resetting VSCR_TXPOW_EXT.Value to 0 first leaves the scrollbar at its start, whatever
        /// region was shown before.
        /// </summary>
        private void set_tx_pow_param_eu8()
        {
            VSCR_TXPOW_EXT.Value = 0;
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);
            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
        }
        /// <summary>
        /// EU_4 shows only panel group 1. The panel and edit groups 6, 8 and 11 are hidden.
        /// </summary>
        private void set_tx_pow_param_eu4()
        {
            VSCR_TXPOW_EXT.Value = 0;
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, false);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);
            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
        }

        /// <summary>
        /// US always shows groups 1, 6 and 8. Group 11 and the scrollbar depend on the version text
        /// read from CB_LORAWAN_VER.
        /// </summary>
        private void set_tx_pow_param_us()
        {
            VSCR_TXPOW_EXT.Value = 0;
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, true);

            // Only text containing "1.0.2" hides group 11 and the scrollbar. Any other text,
            // including an empty one, shows them.
            if (GetText(CB_LORAWAN_VER).Contains("1.0.2"))
            {
                rwc.Dlg_Visible(PN_EDT_POWERS_11, false);
                rwc.Dlg_Visible(PN_TX_POW_11, false);
                rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            }
            else
            {
                rwc.Dlg_Visible(PN_EDT_POWERS_11, true);
                rwc.Dlg_Visible(PN_TX_POW_11, true);
                rwc.Dlg_Visible(VSCR_TXPOW_EXT, true);
            }
        }
        /// <summary>
        /// AU uses exactly the same visibility rules as US, including the version check on
        /// CB_LORAWAN_VER.
        /// </summary>
        private void set_tx_pow_param_au()
        {
            VSCR_TXPOW_EXT.Value = 0;

            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, true);

            if (GetText(CB_LORAWAN_VER).Contains("1.0.2"))
            {
                rwc.Dlg_Visible(PN_EDT_POWERS_11, false);
                rwc.Dlg_Visible(PN_TX_POW_11, false);
                rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            }
            else
            {
                rwc.Dlg_Visible(PN_EDT_POWERS_11, true);
                rwc.Dlg_Visible(PN_TX_POW_11, true);
                rwc.Dlg_Visible(VSCR_TXPOW_EXT, true);
            }
        }

        /// <summary>
        /// CN ends in the same visible state as EU_8. Here the scrollbar is hidden before its value
        /// is reset to 0, but the result is the same.
        /// </summary>
        private void set_tx_pow_param_cn()
        {
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);

            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            VSCR_TXPOW_EXT.Value = 0;
        }

        /// <summary>
        /// KR shows groups 1 and 6 and hides group 8, group 11 and the scrollbar.
        /// </summary>
        private void set_tx_pow_param_kr()
        {
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);

            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            VSCR_TXPOW_EXT.Value = 0;
        }
        /// <summary>
        /// AS shows groups 1 and 6 whatever the LoRa version. The version only changes which
        /// data-rate count the caller passes.
        /// </summary>
        private void set_tx_pow_param_as()
        {
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);

            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            VSCR_TXPOW_EXT.Value = 0;
        }

        /// <summary>
        /// Same visibility as KR: groups 1 and 6 shown, the rest hidden, scrollbar reset to 0.
        /// </summary>
        private void set_tx_pow_param_il()
        {
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);

            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            VSCR_TXPOW_EXT.Value = 0;
        }

        /// <summary>
        /// Same visibility as KR: groups 1 and 6 shown, the rest hidden, scrollbar reset to 0.
        /// </summary>
        private void set_tx_pow_param_ru()
        {
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);

            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            VSCR_TXPOW_EXT.Value = 0;
        }

        /// <summary>
        /// Same visibility as KR: groups 1 and 6 shown, the rest hidden, scrollbar reset to 0.
        /// </summary>
        private void set_tx_pow_param_kz()
        {
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, false);
            rwc.Dlg_Visible(PN_TX_POW_11, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, false);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);

            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            VSCR_TXPOW_EXT.Value = 0;
        }

        /// <summary>
        /// IN shows groups 1, 6 and 8 but never group 11 or the scrollbar, and it has no version
        /// check.
        /// </summary>
        private void set_tx_pow_param_in()
        {
            rwc.Dlg_Visible(PN_TX_POW_1, true);
            rwc.Dlg_Visible(PN_TX_POW_6, true);
            rwc.Dlg_Visible(PN_TX_POW_8, true);
            rwc.Dlg_Visible(PN_TX_POW_11,false);
            rwc.Dlg_Visible(PN_EDT_POWERS_1, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_6, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_8, true);
            rwc.Dlg_Visible(PN_EDT_POWERS_11, false);

            rwc.Dlg_Visible(VSCR_TXPOW_EXT, false);
            VSCR_TXPOW_EXT.Value = 0;
        }
        #endregion

        #region perf region change visible
        /// <summary>
        /// call_fnc_idx only labels the debug trace. For example, a value of 3 logs
        /// "sel_perf_test_item_display_in_perftab(3)". Nothing else in the method reads it.
        /// </summary>
        private void sel_perf_test_item_display_in_perftab(int call_fnc_idx = 0)
        {
            // While DUT data is being opened, nothing on the performance tab is changed.
            if (rwc.gOpeningDutDataflag == 1) return;
            // A SelectedIndex of -1 would make the RX2_DEFAULT_FREQ and LORA_PERF_RX2_TESTING_FREQ
            // lookups below throw. Forcing it to 0 selects the first region instead.
            if (CB_LORA_REGION.SelectedIndex < 0)
            {
                CB_LORA_REGION.SelectedIndex = 0;
            }

            if (RTB_MY.Visible)
            {
                myAddText(RTB_MY, DEBUG_TEXT, "sel_perf_test_item_display_in_perftab(" + call_fnc_idx.ToString() + ")\n");
            }

            #region default 값 가져오기 : substwith 
            // All three MAC RX2 frequency boxes get the default for the region combo index, for
            // every DUT type. The branches below test the LB_CFG_REGION text instead of this
            // index.
            rwc.Dlg_SetNumVal(MAC_1_RXSET_NUM_RX2_FREQ, (decimal)perf.RX2_DEFAULT_FREQ[CB_LORA_REGION.SelectedIndex]);
            rwc.Dlg_SetNumVal(MAC_2_RXSET_NUM_RX2_FREQ, (decimal)perf.RX2_DEFAULT_FREQ[CB_LORA_REGION.SelectedIndex]);
            rwc.Dlg_SetNumVal(MAC_3_RXSET_NUM_RX2_FREQ, (decimal)perf.RX2_DEFAULT_FREQ[CB_LORA_REGION.SelectedIndex]);
            #endregion

            #region 게이트 웨이인 경우
            // The region text is tested with Contains in this else-if order, and the first hit
            // wins. "EU" therefore covers both EU_8 and EU_4. Text that matches no region leaves
            // the RX1 visibility unchanged.
            if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                set_tx_pow_param_gw();
                PN_PERF_ED_RX2_FREQ.Visible = false;
                // Blocks the calling thread for 100 ms before the region-specific visibility is
                // applied.
                System.Threading.Thread.Sleep(100);
                if (GetText(LB_CFG_REGION).Contains("EU"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_EU_GWT_UL_DR_STR, perf.NUN_GWT_PER_DR_EU);
                }
                else if (GetText(LB_CFG_REGION).Contains("US"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_US_GWT_UL_DR_STR, perf.NUN_GWT_PER_DR_US);
                }
                else if (GetText(LB_CFG_REGION).Contains("AU"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_AU_GWT_UL_DR_STR, perf.NUN_GWT_PER_DR_AU);
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_AS_GWT_UL_DR_STR, perf.NUN_GWT_PER_DR_AS);
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_KR_GWT_UL_DR_STR, perf.NUN_GWT_PER_DR_KR);
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_IN_GWT_UL_DR_STR, perf.NUN_GWT_PER_DR_IN);
                }
                else if (GetText(LB_CFG_REGION).Contains("CN"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_CN_GWT_UL_DR_STR, perf.NUN_GWT_PER_DR_CN);
                }
                else if (GetText(LB_CFG_REGION).Contains("RU"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_RU_GWT_UL_DR_STR, perf.NUN_GWT_PER_DR_RU);
                }
            }
            #endregion

            #region 단말 인 경우
            // This is a separate if rather than an else, so a label containing both "GATEWAY" and
            // "END" runs both branches. RX1 and RX2 visibility come from the same string table and
            // count, and the TX-power panels are set last.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                show_ch_mask_and_rx2_freq_vis_in_perftab();
                set_rx2_freq_value_in_perf();
                System.Threading.Thread.Sleep(100);
                if (GetText(LB_CFG_REGION).Contains("US"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_US_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_US_SF56);
                    set_perf_rx2_test_vis(perf.PERF_TEST_US_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_US_SF56);
                    set_tx_pow_param_us();
                }
                else if (GetText(LB_CFG_REGION).Contains("AU"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_AU_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_AU_SF56);
                    set_perf_rx2_test_vis(perf.PERF_TEST_AU_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_AU_SF56);
                    set_tx_pow_param_au();
                }
                else if (GetText(LB_CFG_REGION).Contains("EU_8"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_EU_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_EU_8_SF56);
                    set_perf_rx2_test_vis(perf.PERF_TEST_EU_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_EU_8_SF56);
                    set_tx_pow_param_eu8();
                }
                else if (GetText(LB_CFG_REGION).Contains("EU_4"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_EU_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_EU_4_SF56);
                    set_perf_rx2_test_vis(perf.PERF_TEST_EU_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_EU_4_SF56);
                    set_tx_pow_param_eu4();
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    // Version text containing 1.0.2 or 1.0.3 picks the _103 count, and any other
                    // text picks _104. Both cases pass the V104_SF56 string table, so only the
                    // count differs.
                    if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                    {
                        set_perf_rx1_test_vis(perf.PERF_TEST_AS_EDT_DL_DR_STR_V104_SF56, perf.NUN_ED_DNLINK_DR_AS_103_SF56);
                        set_perf_rx2_test_vis(perf.PERF_TEST_AS_EDT_DL_DR_STR_V104_SF56, perf.NUN_ED_DNLINK_DR_AS_103_SF56);
                    }
                    else
                    {
                        set_perf_rx1_test_vis(perf.PERF_TEST_AS_EDT_DL_DR_STR_V104_SF56, perf.NUN_ED_DNLINK_DR_AS_104_SF56);
                        set_perf_rx2_test_vis(perf.PERF_TEST_AS_EDT_DL_DR_STR_V104_SF56, perf.NUN_ED_DNLINK_DR_AS_104_SF56);
                    }
                    set_tx_pow_param_as();
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_KR_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_KR_SF56);
                    set_perf_rx2_test_vis(perf.PERF_TEST_KR_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_KR_SF56);
                    set_tx_pow_param_kr();
                }
                else if (GetText(LB_CFG_REGION).Contains("CN"))
                {
                    // CN passes the plain string table together with the SF56 count.
                    set_perf_rx1_test_vis(perf.PERF_TEST_CN_EDT_DL_DR_STR, perf.NUN_ED_DNLINK_DR_CN_SF56);
                    set_perf_rx2_test_vis(perf.PERF_TEST_CN_EDT_DL_DR_STR, perf.NUN_ED_DNLINK_DR_CN_SF56);
                    set_tx_pow_param_cn();
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    // For IN, the version picks both the string table and the count: V103 for
                    // 1.0.2 or 1.0.3, otherwise V104.
                    if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                    {
                        set_perf_rx1_test_vis(perf.PERF_TEST_IN_EDT_DL_DR_STR_V103_SF56, perf.NUN_ED_DNLINK_DR_IN_103_SF56);
                        set_perf_rx2_test_vis(perf.PERF_TEST_IN_EDT_DL_DR_STR_V103_SF56, perf.NUN_ED_DNLINK_DR_IN_103_SF56);
                    }
                    else
                    {
                        set_perf_rx1_test_vis(perf.PERF_TEST_IN_EDT_DL_DR_STR_V104_SF56, perf.NUN_ED_DNLINK_DR_IN_104_SF56);
                        set_perf_rx2_test_vis(perf.PERF_TEST_IN_EDT_DL_DR_STR_V104_SF56, perf.NUN_ED_DNLINK_DR_IN_104_SF56);
                    }
                    set_tx_pow_param_in();
                }
                else if (GetText(LB_CFG_REGION).Contains("RU"))
                {
                    set_perf_rx1_test_vis(perf.PERF_TEST_RU_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_RU_SF56);
                    set_perf_rx2_test_vis(perf.PERF_TEST_RU_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_RU_SF56);
                    set_tx_pow_param_ru();
                }

                // Logs the RX2 test frequency for the current region index. The index was forced
                // to be valid at the top of the method.
                myDebug_msg("sel_perf_test_item_display_in_perftab() rx2 freq=" + perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex].ToString());
            }
            #endregion

            // These two refresh steps run for every DUT type, after all visibility changes.
            change_sens_pow_stop_values();
            disp_rx2_freq_dr_text();
        }
        #endregion

        #region channel mask range change
        /// <summary>
        /// gChMaskChaging_flag stops nested calls while the mask limits change. get_min_ch_mask and
        /// get_max_ch_mask run before set_ch_mask_max applies the limits.
        /// </summary>
        private void set_tx_pow_ch_mask_range(string Region)
        {
            if (rwc.gChMaskChaging_flag == 1) return;
            rwc.gChMaskChaging_flag = 1;

            get_min_ch_mask(Region);
            get_max_ch_mask(Region);
            // The mask is read before set_ch_mask_max changes the limits, so an end device gets
            // its previous mask written back afterwards.
            int tmp_mask_val = (int)rwc.Dlg_GetNumVal(NUM_PERF_CH_MASK);
            set_ch_mask_max();

            // This test needs the full text "END DEVICE", while other methods here only check for
            // "END".
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                rwc.Dlg_SetNumVal(NUM_PERF_CH_MASK, (decimal)tmp_mask_val);
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // For a gateway in ABP, the mask is forced to gPERF_PER_GW_TARGET_MASK_VAL and the
                // limits are applied again. Any mode text without "ABP" keeps the current value
                // and enables the box.
                if (CB_OTAA_ABP.Text.Contains("ABP"))
                {
                    rwc.Dlg_SetNumVal(NUM_PERF_CH_MASK, (decimal)perf.gPERF_PER_GW_TARGET_MASK_VAL);
                    set_ch_mask_max();
                }
                else
                {
                    rwc.Dlg_Enable(NUM_PERF_CH_MASK, true);
                }
            }

            // The enable rule runs for every DUT type, and the guard is cleared only after it.
            set_NUM_PERF_CH_MASK_en();
            rwc.gChMaskChaging_flag = 0;
        }
        #endregion

        #region as region ch mask function
        /// <summary>
        /// Sets the selection background on RB to TARGET_MASK_COLOR and the foreground on
        /// RTB_UL_CH_LISTUP to black. With an empty selection at the end of the box, the formatting
        /// applies to the text appended next. Callers therefore set it just before AppendText and
        /// call make_linefont_unimpact right after, so only that one line is highlighted.
        /// </summary>
        void make_linefont_impact(System.Windows.Forms.RichTextBox RB)
        {
            RB.SelectionBackColor = TARGET_MASK_COLOR;
            RTB_UL_CH_LISTUP.SelectionColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Same effect as make_linefont_impact.
        /// </summary>
        void make_linefont_impactblue(System.Windows.Forms.RichTextBox RB)
        {
            RB.SelectionBackColor = TARGET_MASK_COLOR;
            RTB_UL_CH_LISTUP.SelectionColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Same effect as make_linefont_unimpact: the selection background goes back to the box's
        /// own background.
        /// </summary>
        void make_linefont_blue(System.Windows.Forms.RichTextBox RB)
        {
            RB.SelectionBackColor = RB.BackColor;
            RTB_UL_CH_LISTUP.SelectionColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Restores RB's default background for text appended next, ending a highlighted line.
        /// </summary>
        void make_linefont_unimpact(System.Windows.Forms.RichTextBox RB)
        {
            RB.SelectionBackColor = RB.BackColor;
            RTB_UL_CH_LISTUP.SelectionColor = System.Drawing.Color.Black;
        }
        #endregion

        #region CN LoRa SST
        /// <summary>
        /// Maps a channel-group label to an index by substring, and the first match wins. An
        /// unmatched operator or group returns 0, which cannot be told apart from the first group.
        /// Example: ("LoRa", "CH 16~23") returns 2, and ("ICA", "2B1") returns 10.
        /// </summary>
        private int get_cn_grp_idx(string OP, string ch_grp)
        {
            int tmp = 0;
            // An operator string containing both "LoRa" and "ICA" takes the LoRa path.
            if (OP.Contains("LoRa"))
            {
                if (ch_grp.Contains("00~07")) tmp = 0;
                else if (ch_grp.Contains("08~15")) tmp = 1;
                else if (ch_grp.Contains("16~23")) tmp = 2;
                else if (ch_grp.Contains("24~31")) tmp = 3;
                else if (ch_grp.Contains("32~39")) tmp = 4;
                else if (ch_grp.Contains("40~47")) tmp = 5;
                else if (ch_grp.Contains("48~55")) tmp = 6;
                else if (ch_grp.Contains("56~63")) tmp = 7;
                else if (ch_grp.Contains("64~71")) tmp = 8;
                else if (ch_grp.Contains("72~79")) tmp = 9;
                else if (ch_grp.Contains("80~87")) tmp = 10;
                else if (ch_grp.Contains("88~95")) tmp = 11;
            }
            else if (OP.Contains("ICA"))
            {
                // ICA groups are numbered A groups first, 1A1 to 4A2 as 0 to 7, then B groups, 1B1
                // to 4B2 as 8 to 15.
                if (ch_grp.Contains("1A1")) tmp = 0;
                else if (ch_grp.Contains("1A2")) tmp = 1;
                else if (ch_grp.Contains("2A1")) tmp = 2;
                else if (ch_grp.Contains("2A2")) tmp = 3;
                else if (ch_grp.Contains("3A1")) tmp = 4;
                else if (ch_grp.Contains("3A2")) tmp = 5;
                else if (ch_grp.Contains("4A1")) tmp = 6;
                else if (ch_grp.Contains("4A2")) tmp = 7;
                else if (ch_grp.Contains("1B1")) tmp = 8;
                else if (ch_grp.Contains("1B2")) tmp = 9;
                else if (ch_grp.Contains("2B1")) tmp = 10;
                else if (ch_grp.Contains("2B2")) tmp = 11;
                else if (ch_grp.Contains("3B1")) tmp = 12;
                else if (ch_grp.Contains("3B2")) tmp = 13;
                else if (ch_grp.Contains("4B1")) tmp = 14;
                else if (ch_grp.Contains("4B2")) tmp = 15;
            }

            return tmp;
        }
        #endregion

        #region AS 주파수를 ABP/OTAA에 따라서 다르게 보여줌
        /// <summary>
        /// Uses the same gForbid_region_idx guard as the US and AU rebuilds. The steps run in a
        /// fixed order: clear the lists, show the AS panels, set the mask range, fill the data-rate
        /// lists, set RX2, then draw the channel lists.
        /// </summary>
        private void update_ch_list_as923()
        {
            if (rwc.gForbid_region_idx == 1) return;
            rwc.gForbid_region_idx = 1;

            double rx2_ofs = 0;
            RTB_UL_CH_LISTUP.Clear();
            RTB_DL_CH_LISTUP.Clear();
            PN_PERF_TXPOW_CHMASK.Visible = true;
            // Only region text containing "IN" hides the uplink-frequency panel. For other regions
            // its visibility is left as it was.
            if (CB_LORA_REGION.Text.Contains("IN"))
            {
                PN_CHANGE_UL_CH_FREQ.Visible = false;
            }
            LB_BCON_INFO.Visible = false;
            PN_REGION_OP.Visible = true;
            // The beacon offset is used only by the gateway OTAA listing below.
            rx2_ofs = get_rx2_beacon_freq_ofs_as();
            set_tx_pow_ch_mask_range("AS");

            #region 단말을 만드는 경우
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (rwc.ghas_64ch_opt)
                {
                    // The AS beacon data rate is passed as the ping, link-ADR, beacon and FUOTA
                    // selection, with 2 for force-rejoin and 2 for RX2. ghas_64ch_opt picks the
                    // SF56 counts.
                    set_edt_dr_list(perf.REGION_AS_926,
                                    perf.NUN_ED_DR_AS_SF56,
                                    perf.NUN_ED_RX2_DR_AS_SF56,
                                    perf.PARM_INIT_SYS_RF_AS923_BCON_DR_VALUE, 2, 2);
                }
                else
                {
                    set_edt_dr_list(perf.REGION_AS_926,
                                    perf.NUN_ED_DR_AS,
                                    perf.NUN_ED_RX2_DR_AS,
                                    perf.PARM_INIT_SYS_RF_AS923_BCON_DR_VALUE, 2, 2);
                }
            }
            #endregion
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                set_gw_dr_list(perf.REGION_AS_926);
            }
            set_rx2_freq_dr_ato_region();

            #region set UL/DL Freq
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // An end device always loads the stored ABP mask, whatever the OTAA/ABP choice.
                // Assigning NumericUpDown.Value outside Minimum..Maximum throws, so the stored
                // mask must fit the range set just above. Bit i highlights channel i. For example,
                // mask 5 (binary 101) highlights CH_00 and CH_02.
                NUM_PERF_CH_MASK.Value = (decimal)perf.gAS_CH_MASK_ABP;
                int tmp_mask = (int)NUM_PERF_CH_MASK.Value;
                int i = 0;
                int max = perf.EDITABLE_CH_AS;
                double val = 0;
                // 8-channel mode fixes gCH_MAX at 8. Channels below EDITABLE_CH_AS come from the
                // CB_AS_CH_MODE row of AS_DEFAULT_8_FREQ_923 plus NUM_AS_FREQ_OFS. The remaining
                // channels up to 7 are spaced 0.2 MHz from NUM_CH_VERI_FREQ.
                if (CK_ED_8CH.Checked)
                {
                    perf.gCH_MAX = 8;
                    max = perf.EDITABLE_CH_AS;
                    for (i = 0; i < max; i++)
                    {
                        if (((tmp_mask >> i) & 0x1) == 1) make_linefont_impact(RTB_DL_CH_LISTUP);
                        // F4 prints four decimals, and Replace turns any gSepChar in the result
                        // into a dot.
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + (perf.AS_DEFAULT_8_FREQ_923[CB_AS_CH_MODE.SelectedIndex, i] + (double)NUM_AS_FREQ_OFS.Value).ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.AS_DEFAULT_8_FREQ_923[CB_AS_CH_MODE.SelectedIndex, i] + (double)NUM_AS_FREQ_OFS.Value;
                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }
                    // Example: if max were 6 and NUM_CH_VERI_FREQ were 923.6, CH_06 is 923.6 and
                    // CH_07 is 923.8. When EDITABLE_CH_AS is 8 or more, this loop runs zero times.
                    for (i = max; i < perf.gCH_MAX; i++)
                    {
                        val = (double)NUM_CH_VERI_FREQ.Value + (0.2 * (i - max));
                        if (((tmp_mask >> i) & 0x1) == 1) make_linefont_impact(RTB_DL_CH_LISTUP);
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + val.ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = val;
                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }
                    for (i = 0; i < max; i++)
                    {
                        if (((tmp_mask >> i) & 0x1) == 1) make_linefont_impact(RTB_UL_CH_LISTUP);
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + (perf.AS_DEFAULT_8_FREQ_923[CB_AS_CH_MODE.SelectedIndex, i] + (double)NUM_AS_FREQ_OFS.Value).ToString("F4").Replace(gSepChar, ".") + "\n");
                        // The UL loop writes the same frequencies into the DL target list a second
                        // time.
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.AS_DEFAULT_8_FREQ_923[CB_AS_CH_MODE.SelectedIndex, i] + (double)NUM_AS_FREQ_OFS.Value;
                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                    // Extra uplink channels use make_linefont_impactblue for set bits. Clear bits
                    // call make_linefont_blue, which restores the default background.
                    for (i = max; i < perf.gCH_MAX; i++)
                    {
                        val = (double)NUM_CH_VERI_FREQ.Value + (0.2 * (i - max));
                        if (((tmp_mask >> i) & 0x1) == 1) make_linefont_impactblue(RTB_UL_CH_LISTUP);
                        else make_linefont_blue(RTB_UL_CH_LISTUP);
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + val.ToString("F4").Replace(gSepChar, ".") + "\n");
                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                }
                else
                {
                    // gCH_MAX is not set in this branch, so the channel count is whatever it
                    // already holds, for example 8 left from an earlier 8-channel pass.
                    max = perf.gCH_MAX;
                    for (i = 0; i < perf.gCH_MAX; i++)
                    {
                        val = perf.AS_DEFAULT_FREQ_923[CB_AS_CH_MODE.SelectedIndex, i] + (double)NUM_AS_FREQ_OFS.Value;
                        if (((tmp_mask >> i) & 0x1) == 1) make_linefont_impact(RTB_DL_CH_LISTUP);
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  " + val.ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = val;
                        make_linefont_unimpact(RTB_DL_CH_LISTUP);
                    }
                    for (i = 0; i < perf.gCH_MAX; i++)
                    {
                        val = perf.AS_DEFAULT_FREQ_923[CB_AS_CH_MODE.SelectedIndex, i] + (double)NUM_AS_FREQ_OFS.Value;
                        if (((tmp_mask >> i) & 0x1) == 1) make_linefont_impact(RTB_UL_CH_LISTUP);
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  " + val.ToString("F4").Replace(gSepChar, ".") + "\n");
                        make_linefont_unimpact(RTB_UL_CH_LISTUP);
                    }
                }
            }
            #endregion
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // Gateway OTAA loads the OTAA mask and lists gNUM_AS_GW_CH_MASK identical UL and
                // DL channels at column 0 of the mode row plus rx2_ofs plus 0.2*i, with no
                // highlighting. For example, i = 3 adds 0.6 MHz.
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                {
                    NUM_PERF_CH_MASK.Value = (decimal)perf.gAS_CH_MASK_OTAA;

                    for (int i = 0; i < perf.gNUM_AS_GW_CH_MASK; i++)
                    {
                        RTB_UL_CH_LISTUP.AppendText("UL_CH_" + i.ToString("D2") + "  "
                            + (perf.AS_DEFAULT_FREQ_923[CB_AS_CH_MODE.SelectedIndex, 0] + rx2_ofs + (0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                    }
                    for (int i = 0; i < perf.gNUM_AS_GW_CH_MASK; i++)
                    {
                        RTB_DL_CH_LISTUP.AppendText("DL_CH_" + i.ToString("D2") + "  "
                            + (perf.AS_DEFAULT_FREQ_923[CB_AS_CH_MODE.SelectedIndex, 0] + rx2_ofs + (0.2 * i)).ToString("F4").Replace(gSepChar, ".") + "\n");
                        perf.gPER_TESTING_TARGET_DL_FREQ_LIST[i] = perf.AS_DEFAULT_FREQ_923[CB_AS_CH_MODE.SelectedIndex, 0] + rx2_ofs + (0.2 * i);
                    }
                }
                else
                {
                    // ABP lists are drawn by set_gwt_ul_dl_ABP_ch_list_ato_mask from the stored
                    // ABP mask. The same range rule applies to the Value assignment.
                    NUM_PERF_CH_MASK.Value = (decimal)perf.gAS_CH_MASK_ABP;
                    int tmp_mask2 = (int)NUM_PERF_CH_MASK.Value;

                    set_gwt_ul_dl_ABP_ch_list_ato_mask(tmp_mask2);
                }
            }
            // The final refresh steps run for every DUT type, and clearing the guard comes last so
            // nested calls stay blocked until everything is rebuilt.
            LB_BCON_INFO.Visible = false;
            RTB_UL_CH_LISTUP.SelectionColor = System.Drawing.Color.Black;
            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();
            rwc.gForbid_region_idx = 0;
        }
        #endregion
    }
}
