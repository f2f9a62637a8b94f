/*
 * Switches the form between the certification, performance, link-log and utility tabs and their
 * sub-tabs, and recolours it for the chosen theme. Click handlers refuse to act while
 * rwc.gDisp_thread_flag is 1 or rwc.gAtest_flag is set. They then select a tab page and call
 * set_wins_ato_func, which reads the selected tabs to set panel visibility and rmt.MenuTab.
 * Utility handlers store their choice in rwc.selected_util_sub and save NST and FUOTA values
 * before reshaping the form. A theme change reruns the palette, the main button highlight and both
 * sub-tab highlights.
 */
using System;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shows the parameter group box that matches the command picked in CB_UTIL_GWT_MAC_CMD_1.
        /// Everything is hidden first, so any command text other than DEVICE_MODE or RESET_IND
        /// leaves the group empty. When CK_USER_DEFINED_MAC is checked, the user payload panel
        /// takes priority over the combo box selection and no command-specific box is shown at all.
        /// </summary>
        private void set_gwt_mac_cmd_1_params()
        {
            rwc.Dlg_Visible(PN_USER_PAYLOAD_1, false);
            hide_gr_mac_1_cmd();

            if (CK_USER_DEFINED_MAC.Checked == true)
            {
                set_user_payload_visible();
                // The extra 30 pixels of height make room for the user payload controls; returning
                // here skips the reset to the base size below.
                GRB_MAC_CMD_1.Size = new System.Drawing.Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y + 30);
                return;
            }

            //--------------------------
            GRB_MAC_CMD_1.Size = new System.Drawing.Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y);

            // The match is exact and case-sensitive, so the combo box items must be spelled
            // exactly like this for a box to appear.
            if (CB_UTIL_GWT_MAC_CMD_1.Text.Equals("DEVICE_MODE"))
            {
                set_mac_param_box_visible(GRB_GWT_DEV_MD_INDI_1);
                return;
            }

            if (CB_UTIL_GWT_MAC_CMD_1.Text.Equals("RESET_IND"))
            {
                set_mac_param_box_visible(GRB_GWT_RESET_INDI_1);
                return;
            }
        }

        /// <summary>
        /// Same selection logic as the first command slot but without the user-defined payload
        /// path: the group always goes back to the base size MAC_CMD_GR_SIZE_X by MAC_CMD_GR_SIZE_Y
        /// before at most one box is shown.
        /// </summary>
        private void set_gwt_mac_cmd_2_params()
        {
            hide_gr_mac_2_cmd();
            GRB_MAC_CMD_2.Size = new System.Drawing.Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y);

            if (CB_UTIL_GWT_MAC_CMD_2.Text.Equals("DEVICE_MODE"))
            {
                set_mac_param_box_visible(GRB_GWT_DEV_MD_INDI_2);
                return;
            }

            if (CB_UTIL_GWT_MAC_CMD_2.Text.Equals("RESET_IND"))
            {
                set_mac_param_box_visible(GRB_GWT_RESET_INDI_2);
                return;
            }
        }

        /// <summary>
        /// Third command slot, handled the same way as the second with its own group box and
        /// parameter boxes.
        /// </summary>
        private void set_gwt_mac_cmd_3_params()
        {
            hide_gr_mac_3_cmd();
            GRB_MAC_CMD_3.Size = new System.Drawing.Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y);

            if (CB_UTIL_GWT_MAC_CMD_3.Text.Equals("DEVICE_MODE"))
            {
                set_mac_param_box_visible(GRB_GWT_DEV_MD_INDI_3);
                return;
            }

            if (CB_UTIL_GWT_MAC_CMD_3.Text.Equals("RESET_IND"))
            {
                set_mac_param_box_visible(GRB_GWT_RESET_INDI_3);
                return;
            }
        }

        /// <summary>
        /// Brings the side panels in line with whichever main tab and sub-tab are currently
        /// selected, so callers must change SelectedTab before calling it. Each main tab branch
        /// also writes its REMOTE_MENU_ACT value to rmt.MenuTab. If none of the four tabs is
        /// selected, no panel changes and MenuTab keeps its old value, but set_log_viewer still
        /// runs at the end.
        /// </summary>
        private void set_wins_ato_func()
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                rmt.MenuTab = (int)REMOTE_MENU_ACT.CERTI;

                // The certification tab changes no panel visibility in this method; it only sets
                // the remote menu value and calls refresh_cert_ck_ato_opt.
                refresh_cert_ck_ato_opt();
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {

                // The MAC command panel, its title bar and the MFG window are hidden for every
                // performance sub-tab. The sub-tab then chooses between the report splitter and
                // the gateway auto-test result panel.
                show_hide_perf_per_graph();

                rwc.Dlg_Visible(PN_MAC_COMMAND, false);
                rwc.Dlg_Visible(PN_SEND_MAC_CMD_TITLE_BAR, false);
                rwc.Dlg_Visible(PN_MFG_WINDOW, false);

                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                {
                    rwc.Dlg_Visible(SPT_PERF_REPORT, true);
                    rwc.Dlg_Visible(PN_GW_AUTO_RESULT, false);
                    // PER is the only sub-tab that shows the report splitter, and the report
                    // selection held in perf.gPerfTestReportSel is passed back in when it
                    // reappears.
                    click_perf_test_title(perf.gPerfTestReportSel);
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                {
                    rwc.Dlg_Visible(SPT_PERF_REPORT, false);
                    rwc.Dlg_Visible(PN_GW_AUTO_RESULT, false);
                    // The LBT sub-tab gets an empty text box each time the panels are rearranged.
                    richTextBox1.Text = "";
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    rwc.Dlg_Visible(SPT_PERF_REPORT, false);
                    rwc.Dlg_Visible(PN_GW_AUTO_RESULT, true);
                }
                rmt.MenuTab = (int)REMOTE_MENU_ACT.PERF;
            }

            else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                rwc.Dlg_Visible(SPT_PERF_REPORT, false);
                // Link-log is the only main tab that shows both the MAC command panel and its
                // title bar.
                rwc.Dlg_Visible(PN_MAC_COMMAND, true);
                rwc.Dlg_Visible(PN_MFG_WINDOW, false);
                rwc.Dlg_Visible(PN_GW_AUTO_RESULT, false);
                rwc.Dlg_Visible(PN_SEND_MAC_CMD_TITLE_BAR, true);
                rmt.MenuTab = (int)REMOTE_MENU_ACT.LINK;
            }

            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                // All shared panels are hidden first, so each utility sub-tab only turns on what
                // it uses; both FUOTA sub-tabs end with everything hidden.
                rwc.Dlg_Visible(PN_SEND_MAC_CMD_TITLE_BAR, false);
                rwc.Dlg_Visible(PN_MAC_COMMAND, false);
                rwc.Dlg_Visible(SPT_PERF_REPORT, false);
                rwc.Dlg_Visible(PN_GW_AUTO_RESULT, false);
                
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                {
                    rwc.Dlg_Visible(PN_NST_MSG_BOX_TITLE, false);
                    rwc.Dlg_Visible(PN_MAC_COMMAND, false);
                    rwc.Dlg_Visible(PN_MFG_WINDOW, true);
                }

                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                {
                    // The NST sub-tab sets Visible directly rather than through rwc.Dlg_Visible.
                    // It turns PN_MAC_COMMAND back on after the hide above, together with the NST
                    // message box title.
                    PN_MAC_COMMAND.Visible = true;
                    PN_MFG_WINDOW.Visible = false;
                    PN_NST_MSG_BOX_TITLE.Visible = true;
                }

                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                {
                    rwc.Dlg_Visible(PN_NST_MSG_BOX_TITLE, false);
                    rwc.Dlg_Visible(PN_MAC_COMMAND, false);
                    rwc.Dlg_Visible(PN_MFG_WINDOW, false);
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
                {
                    rwc.Dlg_Visible(PN_NST_MSG_BOX_TITLE, false);
                    rwc.Dlg_Visible(PN_MAC_COMMAND, false);
                    rwc.Dlg_Visible(PN_MFG_WINDOW, false);
                }
                rmt.MenuTab = (int)REMOTE_MENU_ACT.UTIL;
            }
            // Runs for every tab, including when no branch matched.
            set_log_viewer();
        }

        /// <summary>
        /// Main tab buttons share one guard. While rwc.gDisp_thread_flag is 1, the wait window is
        /// shown and nothing changes. While rwc.gAtest_flag is non-zero, the click is ignored
        /// without any message.
        /// </summary>
        private void BT_SEL_CERTI_TAB_Click(object sender, EventArgs e)
        {
            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            if (rwc.gAtest_flag == 0)
            {

                TAB_MAIN_MENU.SelectedTab = TAB_LORA_CERTI;
                set_wins_ato_func();
            }
        }

        private void BT_SEL_PERF_TAB_Click(object sender, EventArgs e)
        {
            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            if (rwc.gAtest_flag == 0)
            {
                TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                set_wins_ato_func();
                // The form is re-enabled only after the panels are arranged, and the three
                // checkbox status checks run once the performance tab is current.
                this.Enabled = true;

                check_perf_per_rx1_ck_status();
                check_perf_per_rx2_ck_status();
                check_perf_txpow_ck_status(); ;
            }
        }

        private void BT_SEL_LINK_LOG_TAB_Click(object sender, EventArgs e)
        {
            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            if (rwc.gAtest_flag == 0)
            {
                TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;
                set_wins_ato_func();
            }
        }

        private void BT_SEL_UTIL_TAB_Click(object sender, EventArgs e)
        {
            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            if (rwc.gAtest_flag == 0)
            {
                TAB_MAIN_MENU.SelectedTab = TAB_UTIL;
                set_wins_ato_func();
            }
        }

        /// <summary>
        /// rwc.selected_perf_sub is recorded on every click, but the tab switch and panel refresh
        /// run only when the PER sub-tab is not already showing.
        /// </summary>
        private void BT_PERF_PER_TAB_Click(object sender, EventArgs e)
        {
            rwc.selected_perf_sub = rwc.SUB_PERF_PER;
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_PER)
            {
                TAB_PERF_SUB.SelectedTab = TAB_PERF_PER;
                // The sub-tab must already be selected here because set_wins_ato_func reads
                // TAB_PERF_SUB.SelectedTab to pick the panels.
                set_wins_ato_func();
                set_perf_menu_ato_sub();
            }
        }

        private void BT_PERF_LBT_TAB_Click(object sender, EventArgs e)
        {
            rwc.selected_perf_sub = rwc.SUB_PERF_LBT;
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_LBT_TEST)
            {
                TAB_PERF_SUB.SelectedTab = TAB_PERF_LBT_TEST;
                // Here the sub-menu update runs before the panel refresh, the reverse of the order
                // in the PER and gateway handlers.
                set_perf_menu_ato_sub();
                set_wins_ato_func();
            }
            // The text box is cleared on every click, even when LBT was already the selected
            // sub-tab.
            richTextBox1.Text = "";
        }

        private void BT_PERF_GW_AUTO_TEST_Click(object sender, EventArgs e)
        {
            // The gateway auto-test sub-tab is stored as rwc.SUB_PERF_NRT.
            rwc.selected_perf_sub = rwc.SUB_PERF_NRT;
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_GW_AUTO_TEST)
            {
                TAB_PERF_SUB.SelectedTab = TAB_PERF_GW_AUTO_TEST;
                set_wins_ato_func();
                set_perf_menu_ato_sub();
                // After the switch, CB_NRT_RX_AGC is set from nst.gNst_Sa_Rx_AGC.
                set_combobx_sel(CB_NRT_RX_AGC, nst.gNst_Sa_Rx_AGC);
            }
        }

        /// <summary>
        /// Utility sub-tab handlers test rwc.gAtest_flag before the display-thread flag, so during
        /// an automatic test the click is dropped without the wait window appearing.
        /// </summary>
        private void BT_UTIL_MFG_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
                return;

            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            rwc.selected_util_sub = rwc.SUB_UTIL_MFG;

            // NST values are saved before CB_NST_TRX is cleared and refilled, so the save happens
            // while the combo box still holds the previous mode.
            save_nst_values_to_mem();

            // The combo box is left with a single entry, so the mode it shows always matches the
            // button that was pressed.
            CB_NST_TRX.Items.Clear();
            CB_NST_TRX.Items.Add("MFG");
            CB_NST_TRX.Text = "MFG";
            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_MFG;
            set_util_menu_ato_sub();
            set_wins_ato_func();
        }

        private void BT_UTIL_NST_SG_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
                return;

            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            // SG and SA share the TAB_UTIL_NST page; only rwc.selected_util_sub and the CB_NST_TRX
            // entry tell them apart.
            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
            rwc.selected_util_sub = rwc.SUB_UTIL_NSG;

            save_nst_values_to_mem();

            CB_NST_TRX.Items.Clear();
            CB_NST_TRX.Items.Add("SG");
            CB_NST_TRX.Text = "SG";

            set_util_menu_ato_sub();
            // Resetting the scrollbar to 0 makes the formula below give Top = 0 whatever the
            // sizes, e.g. SCROLL_SCALE * (200 - 500) * 0 / 100 = 0, so the inner protocol panel
            // returns to its start. The arithmetic is integer, so a Value of 50 with the same
            // sizes and a scale of 1 would give -150.
            VSCR_NST_PROT.Value = 0;
            PN_NST_PROT_INN.Top = SCROLL_SCALE * (VSCR_NST_PROT.Size.Height - PN_NST_PROT_INN.Size.Height) * VSCR_NST_PROT.Value / 100;
            set_wins_ato_func();
        }

        /// <summary>
        /// Same flow as the SG handler, storing rwc.SUB_UTIL_NSA and the SA entry instead.
        /// </summary>
        private void BT_UTIL_NST_SA_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
                return;

            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
            rwc.selected_util_sub = rwc.SUB_UTIL_NSA;

            save_nst_values_to_mem();

            CB_NST_TRX.Items.Clear();
            CB_NST_TRX.Items.Add("SA");
            CB_NST_TRX.Text = "SA";

            set_util_menu_ato_sub();
            VSCR_NST_PROT.Value = 0;
            PN_NST_PROT_INN.Top = SCROLL_SCALE * (VSCR_NST_PROT.Size.Height - PN_NST_PROT_INN.Size.Height) * VSCR_NST_PROT.Value / 100;
            set_wins_ato_func();
        }

        /// <summary>
        /// Besides the NST values, the FUOTA parameters are also saved before the sub-tab changes,
        /// and the handler ends by calling remov_wait_win.
        /// </summary>
        private void BT_UTIL_FUOTA_CERT_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
                return;

            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            rwc.selected_util_sub = rwc.SUB_UTIL_FTC;

            save_nst_values_to_mem();
            save_fuota_params_to_mem();

            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_CERT;
            set_util_menu_ato_sub();
            remov_wait_win();
        }

        /// <summary>
        /// Same as the FUOTA certification handler but with rwc.SUB_UTIL_FTR; here the panels are
        /// refreshed through set_wins_ato_func before the sub-menu update.
        /// </summary>
        private void BT_UTIL_FUOTA_RWC_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
                return;

            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            rwc.selected_util_sub = rwc.SUB_UTIL_FTR;

            save_nst_values_to_mem();
            save_fuota_params_to_mem();

            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_DORRIBEX;
            set_wins_ato_func();
            set_util_menu_ato_sub();
            remov_wait_win();
        }

        private void CK_MAC_CMD_1_SET_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void CK_MAC_CMD_2_SET_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        private void CK_MAC_CMD_3_SET_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Each command combo box, in both the edit and gateway slots, hands off to the per-slot
        /// method with the same number.
        /// </summary>
        private void CB_UTIL_EDT_MAC_CMD_1_SelectedIndexChanged(object sender, EventArgs e)
        {
              set_edt_mac_cmd_1_params();       
        }

        private void CB_UTIL_EDT_MAC_CMD_2_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_edt_mac_cmd_2_params();
        }

        private void CB_UTIL_EDT_MAC_CMD_3_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_edt_mac_cmd_3_params();
        }

        private void CB_UTIL_GWT_MAC_CMD_1_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_gwt_mac_cmd_1_params();
        }

        private void CB_UTIL_GWT_MAC_CMD_2_SelectedIndexChanged(object sender, EventArgs e)
        {
           set_gwt_mac_cmd_2_params();
        }

        private void CB_UTIL_GWT_MAC_CMD_3_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_gwt_mac_cmd_3_params();
        }
        
        //---
        private void set_main_bt_unsel(Button myBT)
        {
            // A new Font is created on each call; the selected style below differs only in bold
            // weight and theme-dependent colours.
            myBT.ForeColor = NON_SEL_TXT_COLOR;

            myBT.Font = new System.Drawing.Font("Calibri", 11, System.Drawing.FontStyle.Regular);

            myBT.BackColor = NON_SEL_BT_COLOR;
        }
        private void set_main_bt_sel(Button myBT)
        {
            myBT.ForeColor = SELECTED_TXT_COLOR;

            myBT.Font = new System.Drawing.Font("Calibri", 11, System.Drawing.FontStyle.Bold);

            // Picks the highlight from the theme radio buttons in the order blue, gray, green; if
            // none of them is checked, the blue colour is used.
            myBT.BackColor = RB_BLUE.Checked ? SELECTED_BT_COLOR_BLUE : RB_GRAY.Checked ? SELECTED_BT_COLOR_GRAY : RB_GREEN.Checked ? SELECTED_BT_COLOR_GREEN : SELECTED_BT_COLOR_BLUE;

        }

        /// <summary>
        /// Before moving the highlight, saves the test parameters of the current certification
        /// control and the previous performance parameters. The certification save is chosen by
        /// myCert.IdNum and receives myCert.Title_idx. An IdNum matching none of the constants
        /// saves nothing, and a null control goes straight to save_prv_perf_params. Because the
        /// theme handler calls this too, the saving also happens on theme changes.
        /// </summary>
        private void set_main_button_color()
        {
            certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);

            if (PrjData.PrjName.Equals("NONE") || PrjData.PrjName.Equals(".\\")) { }
            else
            {
                if (myCert != null)
                {
                    if (myCert.IdNum == CERTI_ENUM_EU)
                    {
                        cert_save_eu_test_params(myCert.Title_idx);
                    }
                    if (myCert.IdNum == CERTI_ENUM_US)
                    {
                        cert_save_us_test_params(myCert.Title_idx);
                    }
                    if (myCert.IdNum == CERTI_ENUM_AS)
                    {
                        cert_save_as_test_params(myCert.Title_idx);
                    }
                    if (myCert.IdNum == CERTI_ENUM_IN)
                    {
                        cert_save_in_test_params(myCert.Title_idx);
                    }
                    if (myCert.IdNum == CERTI_ENUM_KR)
                    {
                        cert_save_kr_test_params(myCert.Title_idx);
                    }

                    if (myCert.IdNum == CERTI_ENUM_SK)
                    {
                        cert_save_sk_test_params(myCert.Title_idx);
                    }

                    if (myCert.IdNum == CERTI_ENUM_ALL)
                    {
                        cert_save_cert_dummy_params(myCert.Title_idx);
                    }

                    if (myCert.IdNum == CERTI_ENUM_FUOTA)
                    {
                        cert_save_fuota_test_params(myCert.Title_idx);
                    }

                }
                save_prv_perf_params();
            }

            // All four main buttons are reset first, so at most one ends up highlighted; if the
            // selected page is none of the four, none is.
            set_main_bt_unsel(BT_SEL_PERF_TAB);
            set_main_bt_unsel(BT_SEL_CERTI_TAB);
            set_main_bt_unsel(BT_SEL_LINK_LOG_TAB);
            set_main_bt_unsel(BT_SEL_UTIL_TAB);

            //---
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                set_main_bt_sel(BT_SEL_LINK_LOG_TAB);
                return;
            }

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                set_main_bt_sel(BT_SEL_PERF_TAB);
                return;
            }


            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                set_main_bt_sel(BT_SEL_CERTI_TAB);
                return;
            }

            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                set_main_bt_sel(BT_SEL_UTIL_TAB);
                return;
            }
        }
        //---

        private void setup_color_titlebar()
        {
            // The initial values are the palette used when no theme radio button is checked; each
            // branch below then overwrites every local colour.
            System.Drawing.Color panelSub_colr = SUB_WIN_TITLE_COLOR;
            System.Drawing.Color panelSub_Text_colr = SUB_WIN_TEXT_COLOR; ;

            System.Drawing.Color title_back_col = System.Drawing.Color.MidnightBlue;
            System.Drawing.Color title_txt_col = System.Drawing.Color.MidnightBlue;
            System.Drawing.Color tx_rx_bt_col = System.Drawing.Color.CornflowerBlue;
            System.Drawing.Color tx_rx_bt_col2 = System.Drawing.Color.SkyBlue;
            System.Drawing.Color assit_back_col2 = System.Drawing.Color.White;
            System.Drawing.Color assist_back_col = System.Drawing.Color.AliceBlue;
            System.Drawing.Color assist_back_col3 = System.Drawing.Color.AliceBlue;
            System.Drawing.Color assist_back_col4 = System.Drawing.Color.AliceBlue;

            if (RB_GRAY.Checked)
            {
                panelSub_Text_colr = SUB_WIN_TEXT_COLOR;
                assit_back_col2 = System.Drawing.Color.GhostWhite;
                title_back_col = System.Drawing.Color.Black;
                title_txt_col = System.Drawing.Color.Black;
                tx_rx_bt_col = System.Drawing.Color.Gray;
                tx_rx_bt_col2 = System.Drawing.Color.LightGray;
                panelSub_colr = System.Drawing.Color.LightGray;

                assist_back_col = System.Drawing.Color.WhiteSmoke;
                assist_back_col3 = System.Drawing.Color.GhostWhite;
                assist_back_col4 = System.Drawing.Color.FloralWhite;


            }
            else if (RB_BLUE.Checked)
            {
                // The blue branch differs from the defaults only in title_txt_col (Navy),
                // tx_rx_bt_col2 and panelSub_colr (LightSteelBlue), assit_back_col2 (AliceBlue)
                // and assist_back_col4 (Azure).
                panelSub_Text_colr = SUB_WIN_TEXT_COLOR;
                assit_back_col2 = System.Drawing.Color.AliceBlue;
                title_back_col = System.Drawing.Color.MidnightBlue;
                title_txt_col = System.Drawing.Color.Navy;
                tx_rx_bt_col = System.Drawing.Color.CornflowerBlue;
                tx_rx_bt_col2 = System.Drawing.Color.LightSteelBlue;
                panelSub_colr = System.Drawing.Color.LightSteelBlue;

                assist_back_col = System.Drawing.Color.AliceBlue;
                assist_back_col3 = System.Drawing.Color.AliceBlue;
                assist_back_col4 = System.Drawing.Color.Azure;
            }
            else if (RB_GREEN.Checked)
            {
                // Green is the only theme that keeps SUB_WIN_TITLE_COLOR for sub-window title
                // panels, while every theme uses SUB_WIN_TEXT_COLOR for their text.
                panelSub_Text_colr = SUB_WIN_TEXT_COLOR;
                assit_back_col2 = System.Drawing.Color.Honeydew;
                title_back_col = System.Drawing.Color.DarkSlateGray;
                title_txt_col = System.Drawing.Color.DarkSlateGray;
                tx_rx_bt_col = System.Drawing.Color.DarkSeaGreen;
                tx_rx_bt_col2 = System.Drawing.Color.Honeydew;
                panelSub_colr = SUB_WIN_TITLE_COLOR;

                assist_back_col = System.Drawing.Color.MintCream;
                assist_back_col3 = System.Drawing.Color.Honeydew;
                assist_back_col4 = System.Drawing.Color.MintCream;

            }
            PN_GRAPH_BACK.BackColor = assist_back_col3;
            panel38.BackColor = assist_back_col3;
            panel40.BackColor = assist_back_col3;
            PN_RF_CH_LIST.BackColor = assist_back_col3;

            PN_OTAA.BackColor = assist_back_col4; ;
            PN_ABP.BackColor = assist_back_col4;

            RTB_UL_CH_LISTUP.BackColor = assist_back_col4;
            RTB_DL_CH_LISTUP.BackColor = assist_back_col4;

            //----------------------------------------------------
            menuStrip1.BackColor = title_back_col;
            // title_back_col covers the menu strip, status bar, connection setup and DUT creation
            // areas.
            PN_STATUS_BOTTOM.BackColor = title_back_col;
            LB_DORRIBEX5020x.BackColor = title_back_col;
            TB_CURRENT_WORK.BackColor = title_back_col;
            TB_STATUS.BackColor = title_back_col;
            PN_CONNECT_SETUP.BackColor = title_back_col;
            // title_txt_col is applied as BackColor to the project, DUT and report path fields and
            // the new DUT button. It is used as ForeColor only on LB_SEND_MAC_CMD_TITLE and
            // LB_PERF_GRAPH_TITLE.
            GB_PRJ_PATH.BackColor = title_txt_col;
            CB_DUT_LIST.BackColor = title_txt_col;
            GB_REPORT_PATH.BackColor = title_txt_col;
            BT_NEW_DUT.BackColor = title_txt_col;
            TB_PRJ_NAME.BackColor = title_txt_col;

            TB_REPORT_FNAME.BackColor = title_txt_col;
            PN_NEW_DUT_MAKE.BackColor = title_back_col;
            TB_PROJECT_PATH.BackColor = title_txt_col;
            LB_SEND_MAC_CMD_TITLE.ForeColor = title_txt_col;
            TB_DUT_PATH.BackColor = title_txt_col;
            TB_AGC_STAT.BackColor = title_back_col;

            // tx_rx_bt_col is the title-bar colour for the certification, performance, utility,
            // link and FUOTA panels. tx_rx_bt_col2 below is the second shade, used for the timer
            // and packet log bars.
            PN_FUOTA_CERT_TITLE.BackColor = tx_rx_bt_col;

            PN_NST_TEST_TITLE.BackColor = tx_rx_bt_col;
            PN_CERTI_EU_TITLE.BackColor = tx_rx_bt_col;
            PN_UTIL_DUT_CTRL_TITLE.BackColor = tx_rx_bt_col;
            LB_PERF_GRAPH_TITLE.ForeColor = title_txt_col;
            PN_CERTI_AS_TITLE.BackColor = tx_rx_bt_col;
            PN_UTIL_MFG_TITLE.BackColor = tx_rx_bt_col;
            PN_CERTI_US_TITLE.BackColor = tx_rx_bt_col;
            PN_UTIL_LBT_TITLE.BackColor = tx_rx_bt_col;
            PN_CERTI_KR_TITLE.BackColor = tx_rx_bt_col;
            PN_UTIL_GW_NST_TITLE.BackColor = tx_rx_bt_col;
            PN_CERTI_SKT_TITLE.BackColor = tx_rx_bt_col;
            PN_LINK_ANAL_TITLE.BackColor = tx_rx_bt_col;
            PN_NST_MSG_BOX_TITLE.BackColor = tx_rx_bt_col;
            PN_MFG_LOG_TITLE.BackColor = tx_rx_bt_col;
            PN_PERF_TITLE.BackColor = tx_rx_bt_col;
            PN_CERTI_IN_TITLE.BackColor = tx_rx_bt_col;
            PN_LINK_MAC_TITLE.BackColor = tx_rx_bt_col;
            PN_MAC_SCRIPT_EDIT.BackColor = tx_rx_bt_col;
            PN_SCRIPT_EDITOR_HEADER.BackColor = tx_rx_bt_col;
            PN_CERTI_ALL_TITLE.BackColor = tx_rx_bt_col;

            PN_MFG_WINDOW_TITLE.BackColor = tx_rx_bt_col;
            PN_UTIL_SCR_TITLE_BAR.BackColor = tx_rx_bt_col;
            PN_UTIL_DORRIBEX_CTRL_TITLE_BAR.BackColor = tx_rx_bt_col;
            PN_CERT_SIDE_TITLE.BackColor = tx_rx_bt_col;
            PN_PERF_SIDE_TITLE.BackColor = tx_rx_bt_col;
            PN_UTIL_SIDE_TITLE.BackColor = tx_rx_bt_col;

            PN_FUOTA_CERT_TITLE.BackColor = tx_rx_bt_col;
            PN_FUOTA_DORRIBEX_TITLE.BackColor = tx_rx_bt_col;

            PN_TIMER_TITLE_BAR.BackColor = tx_rx_bt_col2;
            panel13.BackColor = tx_rx_bt_col2;
            panel30.BackColor = tx_rx_bt_col2;
            PN_PACKET_DATA_LOG_TITLE.BackColor = tx_rx_bt_col2;

            // Sub-window title panels take panelSub_colr and their labels take panelSub_Text_colr,
            // so each title's text and background change together.
            PN_CLASS_C_PER_WARN_TITLE.BackColor = panelSub_colr;
            PN_CONFIG_TITLE.BackColor = panelSub_colr;
            LB_CONFIG_TITLE.ForeColor = panelSub_Text_colr;
            PN_DUT_PORT_CFG_TITLE.BackColor = panelSub_colr;
            label30.ForeColor = panelSub_Text_colr;
            panel2.BackColor = panelSub_colr;
            LB_DUT_PORT_CFG_TITLE.ForeColor = panelSub_Text_colr;
            PN_DORRIBEX5020_CON.BackColor = panelSub_colr;
            LB_DORRIBEX5020_CON_TITLE.ForeColor = panelSub_Text_colr;
            panel34.BackColor = panelSub_colr;
            label73.ForeColor = panelSub_Text_colr;
            panel44.BackColor = panelSub_colr;
            label60.ForeColor = panelSub_Text_colr;
            panel12.BackColor = panelSub_colr;
            label29.ForeColor = panelSub_Text_colr;

            PN_REMOTE_CTRL_BAR.BackColor = panelSub_colr;
            LB_REMOTE_CTRL_TITLE.ForeColor = panelSub_Text_colr;
            panel71.BackColor = panelSub_colr;
            PN_MALF_TITLE.BackColor = panelSub_colr;
            PN_GW_IP_CFG_TITLE.BackColor = panelSub_colr;

            // assist_back_col fills the button panels of each certification region and the
            // performance parameter panels.
            PN_IN_CERTI_BUTTONS.BackColor = assist_back_col;
            PN_EU_CERTI_BUTTONS.BackColor = assist_back_col;
            PN_AS_CERTI_BUTTONS.BackColor = assist_back_col;
            PN_US_CERTI_BUTTONS.BackColor = assist_back_col;
            PN_KR_CERTI_BUTTONS.BackColor = assist_back_col;
            PN_SKT_CERTI_BUTTONS.BackColor = assist_back_col;
            PN_PERF_POW_SUB_PARAM.BackColor = assist_back_col;
            PN_ALL_CERTI_BUTTONS.BackColor = assist_back_col;


            PN_RETX_CERTI_BUTTONS.BackColor = assist_back_col;
            PN_SIMIL_CERTI_BUTTONS.BackColor = assist_back_col; ;
            PN_CLS_B_CERTI_BUTTONS.BackColor = assist_back_col;
            PN_CLS_C_CERTI_BUTTONS.BackColor = assist_back_col;

            panel59.BackColor = assist_back_col;
            panel45.BackColor = assist_back_col;
            PN_EDT_CLK_PARAM_CTRL.BackColor = assist_back_col;

            panel45.BackColor = assist_back_col;

            PN_PERF_PER_SUB_PARAM.BackColor = assist_back_col;

            panel46.BackColor = assist_back_col;
            panel10.BackColor = assist_back_col;
            PN_PERF_ITEM_TITLE.BackColor = assist_back_col;

            PN_CREATING_DUT.BackColor = assist_back_col4;
            // assit_back_col2 is the background for the configuration, instrument control, DUT
            // port and report list areas.
            panel3.BackColor = assit_back_col2;
            PN_DORRIBEX5020A_CONTROL.BackColor = assit_back_col2;
            PN_DUT_PORT_CFG.BackColor = assit_back_col2;
            PN_REPORT_LIST_BOX.BackColor = assit_back_col2;

            PN_CONFIG.BackColor = assit_back_col2;
        }

        /// <summary>
        /// Sub-tab buttons use NON_SEL_TXT_COLOR_LB, a text colour separate from the
        /// NON_SEL_TXT_COLOR used by the main tab buttons.
        /// </summary>
        private void set_btns_unsel(Button myBtn)
        {
            myBtn.ForeColor = NON_SEL_TXT_COLOR_LB;
            myBtn.BackColor = NON_SEL_BT_COLOR;
        }

        /// <summary>
        /// Enables SG, SA and MFG unconditionally. Both FUOTA buttons are enabled only when the DUT
        /// type label text contains END and are disabled otherwise.
        /// </summary>
        private void gui_enable_all_util_sub()
        {
            BT_UTIL_NST_SG.Enabled = true;
            BT_UTIL_NST_SA.Enabled = true; 
            BT_UTIL_MFG.Enabled = true;
            BT_UTIL_FUOTA_DORRIBEX.Enabled = (GetText(LB_CFG_DUT_TYPE).Contains("END")) ? true : false;
            BT_UTIL_FUOTA_CERT.Enabled = (GetText(LB_CFG_DUT_TYPE).Contains("END")) ? true : false;
        }

        private void set_perf_sel_sub_color()
        {
            // The gateway auto-test button is enabled only for a DUT type containing GATE.
            BT_PERF_GW_AUTO_TEST.Enabled = (GetText(LB_CFG_DUT_TYPE).Contains("GATE")) ? true : false;
            // The menu item is hidden whenever the model label contains 5021P, and otherwise
            // follows the same GATE test. So a 5021P model with a GATE DUT still hides it.
            controlDUTGWToolStripMenuItem.Visible = (GetText(LB_DORRIBEX5020x).Contains("5021P")) ? false : (GetText(LB_CFG_DUT_TYPE).Contains("GATE")) ? true : false;
            BT_PERF_PER_TAB.BackColor = NON_SEL_BT_COLOR;
            BT_PERF_PER_TAB.ForeColor = NON_SEL_TXT_COLOR_LB;
            BT_PERF_LBT_TAB.BackColor = NON_SEL_BT_COLOR;
            BT_PERF_LBT_TAB.ForeColor = NON_SEL_TXT_COLOR_LB;
            BT_PERF_GW_AUTO_TEST.BackColor = NON_SEL_BT_COLOR;
            BT_PERF_GW_AUTO_TEST.ForeColor = NON_SEL_TXT_COLOR_LB;

            // A default Color is Color.Empty, and that stays as the highlight if no theme radio
            // button is checked.
            System.Drawing.Color selected_bt_colr = new System.Drawing.Color();

            System.Drawing.Color selected_txt_colr = SELECTED_TXT_COLOR;

            if (RB_BLUE.Checked)
                selected_bt_colr = SELECTED_BT_COLOR_BLUE;

            else if (RB_GRAY.Checked)
                selected_bt_colr = SELECTED_BT_COLOR_GRAY;

            else if (RB_GREEN.Checked)
                selected_bt_colr = SELECTED_BT_COLOR_GREEN;

            //---
            if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
            {
                BT_PERF_PER_TAB.BackColor = selected_bt_colr;
                BT_PERF_PER_TAB.ForeColor = selected_txt_colr;
                return;
            }

            if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
            {
                BT_PERF_LBT_TAB.BackColor = selected_bt_colr;
                BT_PERF_LBT_TAB.ForeColor = selected_txt_colr;
                return;
            }
            //---
            if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST )
            { 
                // The gateway sub-tab is highlighted only for a GATE DUT; otherwise the method
                // returns with all three buttons in the unselected style.
                if ((GetText(LB_CFG_DUT_TYPE).Contains("GATE")))
                {
                    BT_PERF_GW_AUTO_TEST.BackColor = selected_bt_colr;
                    BT_PERF_GW_AUTO_TEST.ForeColor = selected_txt_colr;
                }
                return;
            }
        }

        /// <summary>
        /// Unlike the performance version, this highlight follows rwc.selected_util_sub rather than
        /// the selected tab page, so the handlers store that value before this runs.
        /// </summary>
        private void set_util_sel_sub_color()
        {
            set_btns_unsel(BT_UTIL_NST_SG);
            set_btns_unsel(BT_UTIL_NST_SA);
            set_btns_unsel(BT_UTIL_MFG);
            set_btns_unsel(BT_UTIL_FUOTA_CERT);
            set_btns_unsel(BT_UTIL_FUOTA_DORRIBEX);

            // Runs after the reset, so the Enabled state of the FUOTA buttons is recomputed from
            // the DUT type on every recolour.
            gui_enable_all_util_sub();

            System.Drawing.Color selected_bt_colr = new System.Drawing.Color();

            System.Drawing.Color selected_txt_colr = SELECTED_TXT_COLOR;

            if (RB_BLUE.Checked)
                selected_bt_colr = SELECTED_BT_COLOR_BLUE;

            else if (RB_GRAY.Checked)
                selected_bt_colr = SELECTED_BT_COLOR_GRAY;

            else if (RB_GREEN.Checked)
                selected_bt_colr = SELECTED_BT_COLOR_GREEN;

            //---
            if (rwc.selected_util_sub == rwc.SUB_UTIL_MFG)
            {
                BT_UTIL_MFG.BackColor = selected_bt_colr;
                BT_UTIL_MFG.ForeColor = selected_txt_colr;
            }

            if (rwc.selected_util_sub == rwc.SUB_UTIL_NSG)
            {
                BT_UTIL_NST_SG.BackColor = selected_bt_colr;
                BT_UTIL_NST_SG.ForeColor = selected_txt_colr;
            }

            if (rwc.selected_util_sub == rwc.SUB_UTIL_NSA)
            {
                BT_UTIL_NST_SA.BackColor = selected_bt_colr;
                BT_UTIL_NST_SA.ForeColor = selected_txt_colr;
            }

            if (rwc.selected_util_sub == rwc.SUB_UTIL_FTC)
            {
                // The FUOTA certification button is highlighted only while it is visible.
                if (BT_UTIL_FUOTA_CERT.Visible) { 
                    BT_UTIL_FUOTA_CERT.BackColor = selected_bt_colr;
                    BT_UTIL_FUOTA_CERT.ForeColor = selected_txt_colr;
                }
            }

            if (rwc.selected_util_sub == rwc.SUB_UTIL_FTR)
            {
                BT_UTIL_FUOTA_DORRIBEX.BackColor = selected_bt_colr;
                BT_UTIL_FUOTA_DORRIBEX.ForeColor = selected_txt_colr;
            }
        }

        /// <summary>
        /// While rwc.gAtest_flag is non-zero, theme changes are not applied. Otherwise the palette
        /// is applied first, and the three highlight methods then recolour the selected buttons on
        /// top of it.
        /// </summary>
        private void RB_BLUE_CheckedChanged(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 0)
            {
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
            }
        }
        /// <summary>
        /// Returns the length in characters of the longest entry in CB_DUT_LIST, or 0 when the list
        /// is empty. For entries "a1" and "dut_03", the loop keeps 2 and then 6, and returns 6.
        /// </summary>
        private int get_dut_fname_max_leng()
        {
            int lg = 0;
            if (CB_DUT_LIST.Items.Count > 0)
            {
                for (int i = 0; i < CB_DUT_LIST.Items.Count; i++)
                {
                    lg = (lg < CB_DUT_LIST.Items[i].ToString().Length) ? CB_DUT_LIST.Items[i].ToString().Length : lg;
                }
            }
            return (lg);
        }
    }
}
