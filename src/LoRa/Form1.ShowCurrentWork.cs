/*
 * Rearranges the main window so that its panels, titles and time labels match the selected main
 * tab and sub-tab, and handles the small popup, file-list, project and DUT-command interactions
 * around that layout. show_current_work is the hub. It first resets shared pieces: it zeroes the
 * time labels, parks the manufacturing panel off-screen and narrows the time panel. A branch per
 * tab then shows or hides panels, and it ends by rebuilding the configuration status bar and
 * setting Module1.gWaitingResize. Many click handlers call close_my_popup to hide every floating
 * panel before they show a single one. Module1 flags such as gAtest_flag and gOpeningDutDataflag
 * decide whether a tab change or a spin-box edit may load parameters or recalculate the
 * sensitivity power sweep.
 */
namespace LoRa
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Data.OleDb;
    using System.Windows.Forms;

    using Microsoft.Vbe.Interop;  //package install : Install-Package Microsoft.Vbe.Interop -Version 15.0.4420.1018

    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds the layout for the selected main tab. set_link_menu_ato_sub and
        /// set_cert_menu_ato_sub call it after switching menus. The common reset runs first, so a
        /// panel opened for an earlier tab stays hidden unless the new tab's branch turns it on
        /// again.
        /// </summary>
        private void show_current_work(int call_f_idx)
        {
            // The four time labels start at zero; the PER, LBT, gateway and FUOTA branches then
            // put back the total elapsed time stored in PrjData for that test.
            LB_ESTI_TIME_TOTAL.Text = "00:00:00";
            LB_ESTI_TIME_CURR_ITEM.Text = "00:00:00";
            LB_ELAPSED_TIME_TOTAL.Text = "00:00:00";
            LB_ELAPSED_TIME_CURR_ITEM.Text = "00:00:00";

            System.Threading.Thread.Sleep(1);

            set_craet_report_bt_enable();
            enable_util_menu_buttons();

            // The manufacturing panel is hidden by moving it to y = -1000 and sending it behind
            // the other controls, not by clearing Visible; only the MFG utility sub-tab moves it
            // back to (8, 3).
            Point eMfgWinPos2 = new Point(5, -1000);
            PN_MFG_WINDOW.Location = eMfgWinPos2;
            PN_MFG_WINDOW.SendToBack();

            // The time panel keeps its height and is narrowed to 115 pixels; the certification
            // branch widens it again to 175.
            Size time_win_size = PN_TIME_WIN.Size;
            PN_TIME_WIN.Size = new Size(115, time_win_size.Height);  //shrink time windows
            // The MAC command panel is shown on the link analyzer tab, or on the utility tab when
            // the NST mode text contains "SG" or "SA". For example, the utility tab with "SA"
            // selected shows it, and the performance tab hides it. The FUOTA sub-tabs hide it
            // again later.
            if((TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) || 
              ((TAB_MAIN_MENU.SelectedTab == TAB_UTIL) && (CB_NST_TRX.Text.Contains("SG"))) ||
              ((TAB_MAIN_MENU.SelectedTab == TAB_UTIL) && (CB_NST_TRX.Text.Contains("SA"))))
            {
                PN_MAC_COMMAND.Visible = true;
            }
            else
            {
                PN_MAC_COMMAND.Visible = false;
            }

            // The NST receive power panel starts hidden; only the NST "SA" case below turns it
            // back on.
            PN_NST_RX_POW_FREQ.Visible = false;
            set_cmd_2_dut_certi_visible(); //20230717 added

            // LoRa certification UI set-up.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {     
                // The log is cleared only when it holds lines, so the certification tab always
                // opens with an empty log.
                if(richTextBox1.Lines.Length > 0)
                    richTextBox1.Clear();

                set_perf_per_pow_disable();
                PN_NST_RX_POW_FREQ.Visible = false;
                CK_TEST_MODE_WHEN_ACTIVATE.Visible = false;
                GR_GW_AUTO_REPORT_OPT.Visible = false;
                PN_TIME_WIN.Visible = true;
                PN_GW_AUTO_RESULT.Visible = false;
                PN_SEND_MAC_CMD_TITLE_BAR.Visible = false;
                richTextBox1.Visible = true;
                GRB_CERT_OPT_TEST_CK.Visible = true;
                // The size is read again and only the width changes to 175, which overrides the
                // 115-pixel narrowing above.
                time_win_size = PN_TIME_WIN.Size;
                PN_TIME_WIN.Size = new Size(175, time_win_size.Height);
                show_cert_summary_table();
                set_cmd_2_dut_certi_visible(); //20230717 added
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                CK_TEST_MODE_WHEN_ACTIVATE.Visible = false;
                PN_NST_RX_POW_FREQ.Visible = false;
                set_cmd_2_dut_certi_visible(); //20230717 added
                set_craet_report_bt_enable();

                // Three performance sub-tabs are handled; any other sub-tab keeps just the common
                // settings made above.
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                {
                    TB_CURRENT_WORK.Text = "PERFORMANCE - PER & TxPow : " + CB_LORAWAN_VER.Text;

                    // Controls.Add moves a control out of its current parent, so these two panels
                    // are re-attached to these containers every time the PER sub-tab is shown.
                    PN_PERF_SENS_TEST_PARAM.Controls.Add(PN_PERF_PER_PARAM);
                    groupBox2.Controls.Add(PN_PERF_PER_RX);
                    
                    PN_TIME_WIN.Visible = true;
                    richTextBox1.Visible = true;
                    PN_GW_AUTO_RESULT.Visible = false;
                    PN_SEND_MAC_CMD_TITLE_BAR.Visible = false;


                    // This branch only disables the configuration button when no DUT is selected;
                    // it does not enable it here.
                    if (PrjData.DutName.Equals("NONE"))
                    {
                        BT_PERF_CONFIG.Enabled = false;
                    }

                    // The report title is picked automatically only when no automatic test is
                    // running and a real project and DUT are loaded. That means a project name
                    // other than ".\" and "NONE", a non-empty DUT name other than "NONE", and text
                    // in the DUT combo box.
                    if ((Module1.gAtest_flag == 0) &&
                            !(PrjData.PrjName.Equals(@".\"))       &&
                            !(PrjData.PrjName.Equals("NONE"))      &&
                            (PrjData.DutName.Length > 0)           &&
                            !(PrjData.DutName.Equals("NONE"))      &&
                            (CB_DUT_LIST.Text.Length > 0))
                    {
                        click_perf_test_title(Module1.gPerfTestReportSel);
                    }

                    invalidate_perf_graphs();

                    // The stored PER elapsed time replaces the "00:00:00" written at the start of
                    // the method.
                    LB_ELAPSED_TIME_TOTAL.Text = PrjData.PerfPerElasedTime;
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                {
                    set_perf_per_pow_disable();

                    TB_CURRENT_WORK.Text = "PERFORMANCE - LBT";
                    
                    // Unlike the certification branch, the LBT branch clears the log even when it
                    // is empty.
                    richTextBox1.Clear();  //for debug
                    PN_GW_AUTO_RESULT.Visible = false;

                    richTextBox1.Visible = true;
                    PN_TIME_WIN.Visible = true;
                    
                    Point eMfgWinPos = new Point(5, -1000);
                    PN_MFG_WINDOW.Location = eMfgWinPos;
                    PN_MFG_WINDOW.SendToBack();

                    // LBT parameters are loaded from the current selection only when gAtest_flag
                    // is 0, so switching tabs during an automatic run leaves the running
                    // parameters untouched.
                    if (Module1.gAtest_flag == 0)
                    {
                        set_perf_lbt_auto_params(Module1.gCurLbtTestSel);
                    }

                    LB_ELAPSED_TIME_TOTAL.Text = PrjData.PerfLbtElasedTime;
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    set_perf_per_pow_disable();

                    TB_CURRENT_WORK.Text = "PERFORMANCE - NON-REGRESSION OF GW";                    
                    // The gateway result panel is shown and brought to the front; every other
                    // branch hides it.
                    PN_GW_AUTO_RESULT.Visible = true;
                    PN_GW_AUTO_RESULT.BringToFront();
                    
                    PN_TIME_WIN.Visible = true;

                    renew_gw_auto_test_graph_and_text();  //20220325 added

                    LB_ELAPSED_TIME_TOTAL.Text = PrjData.PerfNonRegElasedTime;
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                set_perf_per_pow_disable();

                PN_NST_RX_POW_FREQ.Visible = false;
                PN_MAC_COMMAND.Visible = true;  //added 20220305
                // The signal header goes to y = 36 and the NS header to y = -100, out of view; the
                // utility tab swaps these two positions.
                PN_LINK_LOG_SIG_HEAD.Location = new Point(0, 36);
                PN_LINK_LOG_NS_HEAD.Location = new Point(0, -100);
                TB_CURRENT_WORK.Text = "LINK ANALYZER " + CB_LORAWAN_VER.Text;

                if (PN_MAC_COMMAND.Visible == true)
                {
                    PN_LINK_ANAL_TITLE.BringToFront();
                    PN_LINK_ANAL_TITLE.Visible = true;
                }
                CK_TEST_MODE_WHEN_ACTIVATE.Visible = true;
                set_cmd_2_dut_certi_visible();  //20220323 added

                PN_TIME_WIN.Visible = false;
                PN_SEND_MAC_CMD_TITLE_BAR.Visible = true;  //20220304
                PN_GW_AUTO_RESULT.Visible = false;  //20220304

                PN_MAC_COMMAND.Enabled = true;  //20220304
                set_craet_report_bt_enable();  //20230317 added

                richTextBox1.Visible = false;  //20220323 added
                PN_MAC_COMMAND.Show();

                // The NST mode combo box is offered only when the configured DUT type label
                // contains "NON".
                if (LB_CFG_DUT_TYPE.Text.Contains("NON"))
                    CB_NST_TRX.Visible = true;
                else
                    CB_NST_TRX.Visible = false;
                // These two helpers run after the visibility changes above, so they see the link
                // analyzer layout already in place.
                set_mac_cmd_ch_mask_visible();
                setup_link_ana_display();
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                set_perf_per_pow_disable();

                PN_LINK_LOG_SIG_HEAD.Location = new Point(0, -100);
                PN_LINK_LOG_NS_HEAD.Location = new Point(0, 36);
                // The title starts as the generic functional-test text; the NST, MFG and FUOTA
                // sub-tabs append their own suffix to it.
                TB_CURRENT_WORK.Text = "FUNCTIONAL TEST";     

                richTextBox1.Clear();
                if (PN_MAC_COMMAND.Visible == true)
                {
                    PN_LINK_ANAL_TITLE.BringToFront();
                    PN_LINK_ANAL_TITLE.Visible = true;
                }
                CK_TEST_MODE_WHEN_ACTIVATE.Visible = false;
                set_cmd_2_dut_certi_visible();  //20220323 added

                PN_SEND_MAC_CMD_TITLE_BAR.Visible = false;  //add 20220313.
                PN_GW_AUTO_RESULT.Visible = false;

                // In the NST sub-tab the mode must equal "SG" or "SA" exactly, while the check at
                // the top uses Contains. "SA" also shows the receive power and frequency panel,
                // and its frequency sub-panel appears only when the instrument label contains
                // "5020M" or "5020B".
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                {
                    BT_CREATE_REPORT.Enabled = false;

                    PN_NST_RX_POW_FREQ.Visible = false;
                    if (CB_NST_TRX.Text.Equals("SG"))
                    {
                        TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - NST SG";
                    }
                    if (CB_NST_TRX.Text.Equals("SA"))
                    {
                        TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - NST SA";
                        PN_NST_RX_POW_FREQ.Visible = true;
                        if (LB_RWC5020x.Text.Contains("5020M") || LB_RWC5020x.Text.Contains("5020B"))
                        {
                            PN_NST_SA_FREQ.Visible = true;
                        }
                        else
                        {
                            PN_NST_SA_FREQ.Visible = false;
                        }
                    }
                    // The NST message title replaces the log box here; both the log and the time
                    // panel are hidden.
                    PN_NST_MSG_BOX_TITLE.BringToFront();
                    PN_NST_MSG_BOX_TITLE.Visible = true;
                    richTextBox1.Visible = false;
                    PN_TIME_WIN.Visible = false;

                    eMfgWinPos2 = new Point(5, -1000);
                    PN_MFG_WINDOW.Location = eMfgWinPos2;
                    PN_MFG_WINDOW.SendToBack();                    
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                {
                    // The MFG sub-tab brings the manufacturing panel on screen at (8, 3) in front
                    // of the other controls and moves the DUT port configuration panel to (450,
                    // 195).
                    BT_CREATE_REPORT.Enabled = false;

                    TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - MFG";
                    
                    richTextBox1.Visible = false;
                    PN_TIME_WIN.Visible = true;
                    PN_MFG_WINDOW.Location = new Point(8, 3);
                    PN_MFG_WINDOW.BringToFront();
                    PN_DUT_PORT_CFG.Location = new Point(450, 195);
                }
                else if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT) ||
                         (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC))
                {
                    set_craet_report_bt_enable();

                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                    {
                        TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - FUOTA CERTIFICATION";
                    }
                    else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                    {
                        TB_CURRENT_WORK.Text = TB_CURRENT_WORK.Text + " - FUOTA TEST";
                    }

                    PN_MAC_COMMAND.Visible = false;
                    richTextBox1.Visible = true;
                    PN_TIME_WIN.Visible = true;

                    richTextBox1.BringToFront();                    
                    PN_NST_MSG_BOX_TITLE.Visible = false;
                    // The manufacturing panel is parked off-screen again, but unlike the NST
                    // branch it is not sent to the back.
                    eMfgWinPos2 = new Point(5, -1000);
                    PN_MFG_WINDOW.Location = eMfgWinPos2;

                    PN_DUT_PORT_CFG.Location = new Point(450, 195); 

                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                    {
                        LB_ELAPSED_TIME_TOTAL.Text = PrjData.FotcElapsedTime;
                    }
                    else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                    {
                        LB_ELAPSED_TIME_TOTAL.Text = PrjData.FotrElapsedTime;
                    }
                }
            }
            else
            {
                // Any other main tab only updates the certification command controls and hides the
                // time panel.
                set_cmd_2_dut_certi_visible();  //20230717 added
                PN_TIME_WIN.Visible = false;
            }

            // These calls run after every branch, so the status bar, the class B ping slot image
            // and the DUT control sizes reflect the tab that was just chosen.
            set_config_display_status_bar();
            set_class_b_ping_slot_img_vis();

            resize_spy_dut_ctrl();

            // The flag is set only after all layout changes above are complete.
            Module1.gWaitingResize = 1;  //20220220 added.  
        }

        /// <summary>
        /// Builds the status text "type / region / version / class / OTAA-ABP". " TEST" is removed
        /// from the DUT type and the class is upper-cased. For example, type "END DEVICE TEST" and
        /// class "a" give "END DEVICE / … / A / …".
        /// </summary>
        private void set_config_display_status_bar()
        {
            String disp_data = null;

            disp_data = LB_CFG_DUT_TYPE.Text.Replace(" TEST", "") + " / " + LB_CFG_REGION.Text + " / "
                      + CB_LORAWAN_VER.Text + " / " + LB_CFG_CLASS.Text.ToUpper() + " / " + CB_OTAA_ABP.Text;

            // Only the link analyzer and performance tabs add region details, and the first
            // matching region wins. KR adds the operator; AS adds the operator, channel mode and
            // frequency offset; CN adds the operator plus a channel plan or mode; other regions
            // add nothing. On any tab not listed, the label keeps its previous text.
            if ((TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) ||
                (TAB_MAIN_MENU.SelectedTab == TAB_PERF))
            {
                if(LB_CFG_REGION.Text.Contains("KR"))
                {
                    LB_CONFIG_STAT_TEXT.Text = disp_data + " / " + CB_OPERATOR.Text;
                }
                else if(LB_CFG_REGION.Text.Contains("AS"))
                {
                    LB_CONFIG_STAT_TEXT.Text = disp_data + " / " + CB_OPERATOR.Text;
                    LB_CONFIG_STAT_TEXT.Text = LB_CONFIG_STAT_TEXT.Text +
                                               " / CH-MODE : " + CB_AS_CH_MODE.Text +
                                               " / F-OFFSET : " + LB_CFG_AS_F_OFS.Text;
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    // With an operator label containing "LoRa", the channel plan depends on the
                    // version label. "1.0.2" gives false or false, so no plan is added; "1.1"
                    // gives true, so the plan is appended. Other CN operators get the CLAA mode
                    // instead.
                    if(LB_CFG_LORA_OP.Text.Contains("LoRa"))
                    {
                        LB_CONFIG_STAT_TEXT.Text = disp_data + " / " + CB_OPERATOR.Text;
                        if (!(LB_CFG_LORA_VER.Text.Contains("1.0.2")) || (LB_CFG_LORA_VER.Text.Contains("1.0.3")))
                        {
                            LB_CONFIG_STAT_TEXT.Text = LB_CONFIG_STAT_TEXT.Text + " / CH-PLAN : " + LB_CN_AS_CH_PLAN.Text;
                        }
                    }
                    else
                    {
                        LB_CONFIG_STAT_TEXT.Text = disp_data + " / " + CB_OPERATOR.Text + " / MODE : " + CB_CLAA_MODE.Text;
                    }
                }
                else
                {
                    LB_CONFIG_STAT_TEXT.Text = disp_data;
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                LB_CONFIG_STAT_TEXT.Text = disp_data;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                LB_CONFIG_STAT_TEXT.Text = disp_data;
            }
        }

        /// <summary>
        /// Returns the length of the longest DUT list entry, or 0 when the list is empty.
        /// </summary>
        private int get_dut_fname_max_leng()
        {
            int i;
            int len = 0;

            if (CB_DUT_LIST.Items.Count > 0)
            {
                for (i = 0; i < CB_DUT_LIST.Items.Count; i++)
                {
                    len = (len < CB_DUT_LIST.Items[i].ToString().Length) ? CB_DUT_LIST.Items[i].ToString().Length : len;
                }
            }

            return len;
        }
        /// <summary>
        /// Mode 0 always sets 279×21. Any other mode widens the box to 7 pixels per character only
        /// when the longest name is over 45 characters. For example, 50 characters give 350 pixels,
        /// while 45 or fewer keep 279.
        /// </summary>
        private void set_dut_list_size_normal(int mode) 
        {
            if (mode == 0)
            {
                CB_DUT_LIST.Size = new Size(279, 21);
            }
            else
            {
                int fname_max_len = get_dut_fname_max_leng();
                CB_DUT_LIST.Size = (fname_max_len > 45) ? new Size(fname_max_len * 7, 21) : new Size(279, 21);
            }
        }

        /// <summary>
        /// Hides every floating panel and restores the DUT list to its normal width. Click handlers
        /// call it before they bring up one panel, so only one popup is showing at a time.
        /// </summary>
        private void close_my_popup()
        {
            PN_CONFIG.Visible = false;
            PN_CREATING_DUT.Visible = false;
            PN_REPORT_LIST_BOX.Visible = false;
            PN_PERF_CW_INF_FREQ_SET.Visible = false;
            PN_DUT_CMD.Visible = false;
            PN_DUT_PORT_CFG.Visible = false;
            
            PN_REMOTE_PORT_CFG.Visible = false;
            PN_PC_REMOTE_CMD_LIST.Visible = false;

            // The instrument control panel stays visible while either scan button reads "STOP", so
            // a scan in progress keeps its panel on screen.
            if ((BT_SCAN_RWC_COMP.Text.Contains("STOP")) ||
                (BT_SCAN_IP.Text.Contains("STOP")))
                PN_RWC5020A_CONTROL.Visible = true;  //for scan port by add debug.
            else
                PN_RWC5020A_CONTROL.Visible = false;

            PN_GW_IP_CFG.Visible = false;
            PN_PERF_PER_TARGET_CH_INFO.Visible = false;
            PN_PERF_PER_TARGET_CH_INFO.Visible = false;
            
            set_config_win_invisible();

            set_dut_list_size_normal(0);
        }

        private void LST_CAPT_BMP_KeyDown(object sender, KeyEventArgs e)
        {
            KeyAction_in_list(LST_CAPT_BMP, e);
        }

        /// <summary>
        /// The sender is a recent-project menu item whose text is a project file path. Clicking the
        /// project that is already open (title path plus ".prj") does nothing.
        /// </summary>
        private void BT_OPEN_PRJ_Click(object sender, EventArgs e)
        {
            ToolStripItem item = null;
            FileInfo fi = null;

            item = (ToolStripMenuItem)sender;

            if (item.Text.Equals(TB_PROJECT_PATH.Text + ".prj"))
            {
                //don't do anything. the file at the title.
            }
            else
            {
                // The form is disabled and a wait window is shown during the switch. Both the
                // success and the failure path remove the wait window, re-enable the form and
                // clear gAtest_flag at the end.
                this.Enabled = false;
                popup_wait_win();

                // The ini files are saved before switching only when a real project is loaded
                // (not ".\" or "NONE").
                if (!(PrjData.PrjName.Equals(@".\")) &&  //if data was stored in ini file. save it.
                     !(PrjData.PrjName.Equals("NONE")))
                {
                    save_ini_util("rwc5020.ini");
                    save_ini_prj(PrjData.PrjIniName);   //20220530 added
                    System.Threading.Thread.Sleep(300);
                }
                
                // The file's existence is checked before open_prj is called; a missing file leads
                // to the offer to remove it from the list.
                fi = new FileInfo(item.Text);
                if (fi.Exists)
                {
                    open_prj(item.Text);

                    // The check runs again on the newly loaded project, so the settings and the
                    // recent-project list are saved only when the project that was opened is a
                    // real one.
                    if (!(PrjData.PrjName.Equals(@".\")) &&  //if data was stored in ini file. save it.
                         !(PrjData.PrjName.Equals("NONE")))
                    {
                        save_ini_util("rwc5020.ini");
                        update_last_prj_list("rwc5020.ini");
                    }

                    remov_wait_win();
                }
                else
                {
                    int i = 0;

                    // The wait window is removed before the question dialog is shown, and the form
                    // is still disabled while the dialog is open.
                    remov_wait_win();
                    DialogResult result = MessageBox.Show("Failed to open the project\n" +
                                                          "Remove the project from the list?\n\n" +
                                                           item.Text, "WARNING",
                                                           MessageBoxButtons.YesNo,
                                                           MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // Entries are matched by display text. After RemoveAt the loop index is
                        // stepped back, so an entry that follows a removed duplicate is still checked.
                        for (i = 0; i < projectListToolStripMenuItem1.DropDownItems.Count; i++)
                        {
                            if (projectListToolStripMenuItem1.DropDownItems[i].ToString().Equals(item.Text))
                            {
                                projectListToolStripMenuItem1.DropDownItems.RemoveAt(i);
                                i--;
                            }
                        }
                        // The list is saved after the loop even when no entry matched the text.
                        save_ini_util("rwc5020.ini");
                    }
                }
                this.Enabled = true;
                Module1.gAtest_flag = 0;
            }
        }

        private void FavorateEnvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The configuration panel opens only when no automatic test is running; other popups
            // are closed first.
            if (Module1.gAtest_flag == 0)
            {
                close_my_popup();
                PN_CONFIG.BringToFront();
                PN_CONFIG.Visible = true;
            }
        }

        /// <summary>
        /// Clicking in the command box, the log or a tab page closes any open popup.
        /// </summary>
        private void RTB_SEND_CMD_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }

        private void TAB_PERF_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }

        private void RTB_LOG_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }

        private void TAB_UTIL_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();            
        }

        /// <summary>
        /// Only the Delete key does anything. The selection is clamped to a valid item first: -1
        /// (nothing selected) becomes 0, and an index past the end becomes the last item. The file
        /// name is the DUT folder plus the item text.
        /// </summary>
        private void KeyAction_in_list(ListBox LST, KeyEventArgs e)
        {
            String fname = null;

            if (e.KeyCode == Keys.Delete)
            {
                if (LST.Items.Count > 0)
                {
                    if (LST.SelectedIndex > (LST.Items.Count - 1))
                        LST.SelectedIndex = LST.Items.Count - 1;

                    if (LST.SelectedIndex < 0)
                        LST.SelectedIndex = 0;

                    fname = PrjData.DutPath + "\\" + LST.Items[LST.SelectedIndex].ToString();

                    DialogResult result = MessageBox.Show("Delete file?\n" +
                                                          LST.Items[LST.SelectedIndex].ToString(), "File",
                                                          MessageBoxButtons.YesNo,
                                                          MessageBoxIcon.Question);

                    // After the file is deleted, only the list that received the key is rebuilt
                    // from the DUT folder.
                    if (result == DialogResult.Yes)
                    {
                        Module1.del_myfile_by_fname(fname);
                        if (LST == LST_REPORT)
                            update_report_list(PrjData.DutPath);
                        if (LST == LST_CAPT_BMP)
                            update_bmp_list(PrjData.DutPath);

                    }
                }
            }


        }

        private void LST_REPORT_KeyDown(object sender, KeyEventArgs e)
        {
            KeyAction_in_list(LST_REPORT, e);
        }

        /// <summary>
        /// Counts Module1.gLoraLinkTOVal down by one per tick and never below zero. For example,
        /// starting at 3, the ticks show "Left time : 2", then 1, then write "TimeOUt" and stop the
        /// timer. A value already 0 stops it on the first tick.
        /// </summary>
        private void timer_lora_link_to_Tick(object sender, EventArgs e)
        {

            if (Module1.gLoraLinkTOVal > 0)
            {
                Module1.gLoraLinkTOVal--;
            }

            if (Module1.gLoraLinkTOVal == 0)
            {
                SetText(1001, "TimeOUt");
                timer_lora_link_to.Stop();
            }
            else
            {
                SetText(1001, "Left time : " + Module1.gLoraLinkTOVal.ToString());
                timer_lora_link_to.Start();
            }

        }

        private void BT_SHOW_DUT_CMD_Click(object sender, EventArgs e)
        {
            close_my_popup();
            PN_DUT_CMD.BringToFront();
            PN_DUT_CMD.Visible = true;
        }

        /// <summary>
        /// The close button only hides the command panel; unlike the show button, it does not close
        /// the other popups.
        /// </summary>
        private void BT_CLOSE_DUT_CMD_Click(object sender, EventArgs e)
        {  
            PN_DUT_CMD.BringToFront();
            PN_DUT_CMD.Visible = false;
        }

        /// <summary>
        /// The stop power is start − step × (count − 1). For example, start -100, step 0.5 and 10
        /// steps give -100 − 0.5 × 9 = -104.5. The text has one decimal place with the gSepChar
        /// separator replaced by a period, and it turns red when the value is below -150.
        /// </summary>
        private void set_stop_value_ato_start_step(NumericUpDown START_VAL, TextBox STOP_VAL)
        {
            double SINGLE_POWER = 1;
            double stop_val = 0;

            stop_val = (double)(START_VAL.Value -
                      NUM_PERF_SENS_POW_STEP.Value * (NUM_PERF_SENS_STEP_NUMBER.Value - (decimal)SINGLE_POWER));
            STOP_VAL.Text = stop_val.ToString("F1").Replace(gSepChar, ".");

            if (stop_val < -150)
                STOP_VAL.ForeColor = System.Drawing.Color.Red;
            else
                STOP_VAL.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Checks the criteria, start and stop fields for all eight entries, indices 0 to 7, so
        /// each of the three arrays needs at least eight elements.
        /// </summary>
        private void check_invalid_sens_cri_range_all()
        {
            for(int i = 0; i < 8; i++)
            {
                Module1.check_invalid_sens_cri_range(PerfPerCriVal[i], PerfPerStartVal[i], PerfPerStopStr[i]);
            }
        }

        /// <summary>
        /// Recomputes all eight stop values from their start fields with the current step size and
        /// step count.
        /// </summary>
        private void change_sens_pow_stop_values()
        {
            for(int i = 0; i < 8; i++)
            {
                set_stop_value_ato_start_step(PerfPerStartVal[i], PerfPerStopStr[i]);
            }
        }

        private void NUM_PERF_SENS_POW_STEP_ValueChanged(object sender, EventArgs e)
        {
            double PAGE_STIP_VAL = 1;

            // The step is first raised to at least Module1.MIN_POW_STEP_VAL, even while a DUT is
            // being opened or a test is running.
            if (NUM_PERF_SENS_POW_STEP.Value < (decimal)Module1.MIN_POW_STEP_VAL)
                NUM_PERF_SENS_POW_STEP.Value = (decimal)Module1.MIN_POW_STEP_VAL;

            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            { 
                // With a resolution of 2, the step is cut down to a multiple of 0.5. For example,
                // 1.3 gives (int)2.6 = 2, which becomes 1.0, and 1.7 gives 3, which becomes 1.5.
                // Setting Value fires this handler again, but the snapped value maps to itself, so
                // the second pass leaves it unchanged.
                if (Module1.gPerfPowStepResol == 2)
                {
                    int step_cnt = (int)((double)(NUM_PERF_SENS_POW_STEP.Value) * (double)Module1.gPerfPowStepResol);
                    NUM_PERF_SENS_POW_STEP.Value = (decimal)(step_cnt * 5 / 10d);  // (0.5/1) => (5/10)
                }

                // Parameters are saved before the stop values are recalculated and checked, so the
                // new step is included in both.
                save_prv_perf_params();
                change_sens_pow_stop_values();

                check_invalid_sens_cri_range_all(); //20220418 added
                                
                // updated to Scale value follow to Sense Power Step.
                if (NUM_PERF_SENS_POW_STEP.Value <= NUM_PERF_PER_SCALE.Maximum)
                {
                    if (NUM_PERF_SENS_POW_STEP.Value > (decimal)PAGE_STIP_VAL)
                    {
                        NUM_PERF_PER_SCALE.Value = NUM_PERF_SENS_POW_STEP.Value;
                    }
                    else
                    {
                        NUM_PERF_PER_SCALE.Value = (decimal)PAGE_STIP_VAL;
                    }
                }
            }
        }

        private void NUM_PERF_SENS_STEP_NUMBER_ValueChanged(object sender, EventArgs e)
        {
            // A change in step count recalculates the stop values only outside DUT loading and
            // automatic tests, as the step-size handler does.
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
                change_sens_pow_stop_values();
                check_invalid_sens_cri_range_all(); //20220418 added
            }
        }

        private void BT_LOAD_DUT_CMD_Click(object sender, EventArgs e)
        {
            OpenFileDialog od = null;

            // The command panel is shown over the configuration, DUT creation, report list and
            // port panels, which are hidden first.
            PN_CONFIG.Visible = false;
            PN_CREATING_DUT.Visible = false;
            PN_REPORT_LIST_BOX.Visible = false;
            PN_DUT_PORT_CFG.Visible = false;

            if ((BT_SCAN_RWC_COMP.Text.Contains("STOP")) ||
                (BT_SCAN_IP.Text.Contains("STOP")))
                PN_RWC5020A_CONTROL.Visible = true;  //for scan port by add debug.
            else
                PN_RWC5020A_CONTROL.Visible = false;
            
            // Exceptions raised in this block, including those from the dialog or the load, are
            // caught and nothing else happens.
            try
            {
                od = new OpenFileDialog();
                od.DefaultExt = "txt";
                od.Filter = "Command file|*.txt";
                od.Title = "select a Commands File";

                // The dialog opens on the name in the remote file box. load_dut_ctrl_file returns
                // 0 on success; any other value reloads with an empty name and clears the stored
                // file name.
                od.FileName = TB_UTIL_RMT_FNAME.Text; 

                if (od.ShowDialog() == DialogResult.OK)
                {
                    int eError = load_dut_ctrl_file(od.FileName);
                    if (eError == 0)
                    {
                        PrjData.DutCtrlFname = od.FileName;
                    }
                    else
                    {
                        load_dut_ctrl_file("");
                        PrjData.DutCtrlFname = "";
                    }

                    PN_DUT_CMD.BringToFront();
                    PN_DUT_CMD.Visible = true;
                }
            }
            catch (Exception) { }
        }

        private void PN_DUT_CMD_LIST_CLOSE_MouseClick(object sender, MouseEventArgs e)
        {
            PN_DUT_CMD.Visible = false;
        }

        private void RTB_DUT_CMD_WIN_MouseClick(object sender, MouseEventArgs e)
        {
            close_my_popup();
        }

        private void BT_CLEAR_DUT_CMD_SCR_Click(object sender, EventArgs e)
        {
            RTB_DUT_CMD_WIN.Clear();
            TB_DUT_CTRL_CMD.Text = "";
        }

        private void RTB_DUT_CMD_WIN_KeyDown(object sender, KeyEventArgs e)
        {  
            // The Return key hands the command window, the line counter and the command box to
            // Module1.ctrl_cmd_indexing_showing.
            if (e.KeyCode == Keys.Return)
            {
                Module1.ctrl_cmd_indexing_showing(RTB_DUT_CMD_WIN, NUM_DUT_CTRL_CMD, TB_DUT_CTRL_CMD);
            }
        }

        private void BT_SEND_DUT_CTRL_CMD_Click(object sender, EventArgs e)
        {
            send_dut_ctrl_cmd(TB_DUT_CTRL_CMD.Text);                
        }

        /// <summary>
        /// Sends the current command line only when the DUT port is open and the text is not empty.
        /// The line counter goes up by one even when the line is not sent.
        /// </summary>
        private void BT_SEND_DUT_CTRL_CMD_LINE_Click(object sender, EventArgs e)
        {
            int CMD_INDEX = 1;
            if (serialPort_dut.IsOpen)
            {
                if (TB_DUT_CTRL_CMD.Text.Length > 0)
                {
                    NUM_DUT_CTRL_CMD.Value = NUM_DUT_CTRL_CMD.Value + (decimal)CMD_INDEX;
                    // A line is not sent when it contains "#", "SLEEP", "START_FOR" or "END_FOR",
                    // or when it is exactly one space.
                    if ((TB_DUT_CTRL_CMD.Text.Contains("#"))           ||
                        (TB_DUT_CTRL_CMD.Text.Contains("SLEEP"))       ||
                        (TB_DUT_CTRL_CMD.Text.Contains("START_FOR"))   ||
                        (TB_DUT_CTRL_CMD.Text.Contains("END_FOR"))     ||
                        (TB_DUT_CTRL_CMD.Text.Equals(" ")))
                    {

                    }
                    else
                    {
                        send_dut_ctrl_cmd(TB_DUT_CTRL_CMD.Text);
                    }
                }
            }
            else
            {
                MessageBox.Show("Connect DUT first");
            }
        }
        /// <summary>
        /// Clears the log, so the line label always reads "LN=0", and then rebuilds the link
        /// analyzer layout with show_current_work.
        /// </summary>
        private void set_link_menu_ato_sub()
        {
            close_my_popup();  //20220203
			RTB_LOG.Clear();
			int line_num = RTB_LOG.Lines.Length;
			LB_LOG_LINE_NUM.Text = "LN=" + line_num.ToString();
			set_cmd_2_dut_certi_visible();  //20220307 added
			show_current_work(3);
        }

        private void set_class_list_ato_menu()
        {
        }

        /// <summary>
        /// Runs the certification button actions before show_current_work, which then builds the
        /// certification layout; resize_spy_dut_ctrl runs once inside show_current_work and once
        /// more here.
        /// </summary>
        private void set_cert_menu_ato_sub()
        {
            close_my_popup();  //20220203

            click_cert_buttons_act(); 

            show_current_work(1);  
            resize_spy_dut_ctrl();
        }
    }
}
