/*
 * Handles the performance-test part of the form: showing and hiding the test settings panel,
 * exporting and clearing the tester's remote command log, filtering and defaulting the new device
 * profile fields, and keeping the check state of the sensitivity, transmit power and clock test
 * items in step. All test items live in one checkbox array, perf.PerfTestItemCK, split into
 * half-open index ranges that init_perf_idx_ato_option sets. Each group status method scans its
 * range, repaints that group's top box and ends in count_Perf_test_items. Most actions depend on
 * shared flags in rwc: gAtest_flag must be 0 before settings change, gOpeningDutDataflag blocks
 * saving while device data loads, and gDisp_thread_flag blocks switching reports. A report switch
 * saves the outgoing report's parameters through save_prv_perf_params before
 * perf.gPerfTestReportSel changes.
 */
namespace PritaVel
{
    using System;
    using System.Windows.Forms;
    using System.Drawing.Text;
    using System.Drawing;
    using System.Diagnostics;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    partial class Form1 : Form
    {
        /// <summary>
        /// Raises the settings panel and centres it on the form, storing the position in
        /// rwc.gConfig_win_x/y. For example, a 1200 by 800 form and a 600 by 400 panel give x = 600
        /// - 300 = 300 and y = 400 - 200 = 200.
        /// </summary>
        private void set_config_win_visible()
        {
            PN_PERF_TEST_CONFIG.BringToFront();
            rwc.gConfig_win_x = this.Size.Width/2 - PN_PERF_TEST_CONFIG.Size.Width/2;
            rwc.gConfig_win_y = this.Size.Height/2 - PN_PERF_TEST_CONFIG.Size.Height/2;
            PN_PERF_TEST_CONFIG.Location = new System.Drawing.Point(rwc.gConfig_win_x, rwc.gConfig_win_y);
        }
        
        /// <summary>
        /// Hides the panel by moving it off the form, not by clearing Visible. The last position is
        /// first saved into rwc.gConfig_win_x/y, so it must be read before Location is overwritten.
        /// </summary>
        private void set_config_win_invisible()
        {
            PN_PERF_TEST_CONFIG.SendToBack();
            rwc.gConfig_win_x = PN_PERF_TEST_CONFIG.Location.X;
            rwc.gConfig_win_y = PN_PERF_TEST_CONFIG.Location.Y;
            // The panel is placed two widths left of the form and below its bottom edge, so no
            // part of it can overlap the client area. For example, a 600 wide panel goes to x =
            // -1210.
            PN_PERF_TEST_CONFIG.Location = new System.Drawing.Point(-PN_PERF_TEST_CONFIG.Size.Width*2 -10,
                this.Height+10);
        }
        
        /// <summary>
        /// Opens the settings panel only while rwc.gAtest_flag is 0. A link that is running must be
        /// stopped, or the user refuses and the panel stays closed. show_warn only controls the
        /// not-connected warning; the panel still opens without a connection.
        /// </summary>
        private void click_test_config_bt(Boolean show_warn = true)
        {
            try
            {
                // Starts as "NOT" so that, without a connection, the flow below takes the
                // not-connected branch.
                string cmd_str = "NOT";
                string query_str1 = "";
                // Removes the wait window and any popup before a modal box or the settings panel
                // can appear.
                remov_wait_win();
                close_my_popup();
                if(rwc.gAtest_flag == 0)
                {
                    if(rwc.gRWC5020_IsConnected == 1)
                    {
                        // Asks the tester for its link status. Only the substrings RUNNING,
                        // STOPPED and NOT are examined in the reply.
                        cmd_str = rmt.query_remote_cmd(rmt.lora_read_link_status);
                    }
                    else
                    {
                        cmd_str = "NOT";
                    }

                    // The branches are tested in this order, so a reply that contains both RUNNING
                    // and NOT counts as running. A reply with none of the three words falls
                    // through and the panel opens without a prompt.
                    if(cmd_str.Contains("RUNNING"))
                    {
                        DialogResult ret_val = DialogResult.No;
                        query_str1 = "The LinkAnalyzer is already running with a DUT\n"+
                            "In order to configure parameters\n"+
                            "LinkAnalyzer must be stopped\n\n"+
                            "If you click [YES] LinkAnalyzer will be stopped and you can configure parameters.\n"+
                            "If you click [No] the activation will be kept and you cannot configure parameters";
                        ret_val = MessageBox.Show(query_str1,"Confirm",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                        
                        // No returns before the panel opens, so a running link is never disturbed
                        // from here.
                        if(ret_val == DialogResult.No)
                        {
                            return;
                        }
                        else if((ret_val == DialogResult.Yes) && (BT_CON_STATUS_TXT.Text.Contains("CONNECTED")))
                        {
                            // The stop command is sent only when the connection label reads
                            // CONNECTED. With Yes and any other label, the method carries on and
                            // opens the panel without stopping.
                            send_link_stop_cmd();
                        }
                    }
                    else if(cmd_str.Contains("STOPPED"))
                    {
                    }
                    else if(cmd_str.Contains("NOT"))
                    {
                        if(show_warn == true)
                        {
                            MessageBox.Show(rwc.MSG_RWC502x_NOT_CONNECTED+
                            "\nPlease confirm the RWC502x is connected\n"+
                            "Without connection, configuation the parameters can not be effective");
                        }
                    }

                    // Protocol parameters are loaded only when a device is open, and not while the
                    // UTIL menu's MFG sub-page is selected.
                    if(PrjData.DutName.Equals("NONE") != true)
                    {
                        if( (rwc.selected_main_menu != rwc.MAIN_MENU_UTIL) ||
                            (rwc.selected_util_sub != rwc.SUB_UTIL_MFG) )
                        {
                            open_ini_prot_params();
                        }
                    }
                    // Validation and setup run before the panel is shown, so it appears with its
                    // values already filled in. set_config_win_visible runs last, so the centred
                    // position is the one that applies.
                    validate_all_key_values();
                    setup_cfg_win_params_and_pos();
                    set_config_win_visible();
                }
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// The menu item and the button both open the panel with the not-connected warning turned
        /// on.
        /// </summary>
        private void testConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            click_test_config_bt(true);
        }

        private void BT_EU_CERTI_CONFIG_Click(object sender, EventArgs e)
        {
            click_test_config_bt(true);
        }

        /// <summary>
        /// Reads the remote commands the tester has gathered since its last REMOTE_CLEAR into myRB,
        /// one a line: their number (READ:INFO:REMOTE_NUM?), then each by its 1-based index
        /// (READ:INFO:REMOTE_CMD? n). No answer or a non-number reads none. dat_type is 0 from the
        /// one caller and picks nothing else. Returns the number of commands read.
        /// </summary>
        private int read_remote_cmd_data(RichTextBox myRB, int dat_type)
        {
            int num;
            if (!int.TryParse(rmt.query_remote_cmd("READ:INFO:REMOTE_NUM?"), out num)) return 0;
            for (int i = 1; i <= num; i++)
            {
                myRB.AppendText(rmt.query_remote_cmd("READ:INFO:REMOTE_CMD? " + i).Replace("\r", "").Replace("\n", "") + "\n");
            }
            return num;
        }
        
        /// <summary>
        /// Runs only while connected. When the buffer has text, it is saved as plain text in the
        /// device folder and opened in the shell. When the buffer is empty, a message box is shown
        /// instead.
        /// </summary>
        private void dump_rmt_cmd(int do_clear)
        {
            string fileName = "";
            RichTextBox myRTB = RTB_RMT_CMD_BUF;
            if(rwc.gRWC5020_IsConnected == 1)
            {
                // The shared RichTextBox is cleared first, so the file holds only what this read
                // returns and nothing left from an earlier dump.
                myRTB.Clear();
                read_remote_cmd_data(myRTB,0);
                if(myRTB.Text.Length > 0)
                {
                    // The file name is built as DutPath\<device name>_RmtCmds_<time>.txt. The
                    // current time goes through remove_colon because colons are not allowed in
                    // Windows file names.
                    fileName = PrjData.DutPath+"\\"+TB_DUT_NAME.Text+"_RmtCmds_"+
                        remove_colon(System.DateTime.Now.ToString())+".txt";
                    myRTB.SaveFile(fileName, RichTextBoxStreamType.PlainText);
                    // Process.Start on a .txt path opens it in the program that Windows associates
                    // with text files; where none opens it (Mono), the saved file stays unopened.
                    try
                    {
                        Process.Start(fileName);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    MessageBox.Show("No remoted cmds in RWC502x");
                }
            }
        }

        private void readRemoteCmdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dump_rmt_cmd(1);
        }

        private void clearCmdsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the clear command to the tester and ignores the reply. Unlike the dump, this
            // does not check the connection flag first.
            rmt.query_remote_cmd("EXEC:INFO:REMOTE_CLEAR");
        }

        /// <summary>
        /// A whitelist filter for KeyPress. Any character outside it is marked Handled, so the text
        /// box never receives it. Letters, digits, space and ( ) + - . = @ [ ] _ { } are allowed.
        /// Among control keys, Backspace, Ctrl+C, Ctrl+Z, Escape and DEL are allowed. Characters
        /// such as / \ : * ? " &lt; &gt; | are dropped.
        /// </summary>
        private void check_char_valid(KeyPressEventArgs e)
        {
            char keyachar = e.KeyChar;
            if ((keyachar >= 'A' && keyachar <= 'Z') ||
                (keyachar >= 'a' && keyachar <= 'z') ||
                (keyachar >= '0' && keyachar <= '9') ||   //0~9
                (keyachar == (char)0x03) || //Ctrl+C
                (keyachar == (char)Keys.Back) ||
                (keyachar == (char)0x1A) || //Ctrl+Z
                (keyachar == (char)Keys.Escape) ||
                (keyachar == (char)Keys.Space) ||
                (keyachar == (char)0x28) || //'('
                (keyachar == (char)0x29) || //')'
                (keyachar == (char)0x2B) || //'+'
                (keyachar == (char)0x2D) || //'-'
                (keyachar == (char)0x2E) || //'.'
                (keyachar == (char)0x3D) || //'='
                (keyachar == (char)0x40) || //'@'
                (keyachar == (char)0x5B) || //'['
                (keyachar == (char)0x5D) || //']'
                (keyachar == (char)0x5F) || //'_'
                (keyachar == (char)0x7B) || //'{'
                (keyachar == (char)0x7D) || //'}'
                (keyachar == (char)0x7F)    //DEL
            )
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rebuilds the new-device options to match the region and version. The operator list and
        /// the channel plan, AS channel mode and 8/64-channel panels follow the selected region
        /// (CN, AS or KR) and the LoRaWAN version. rwc.gSet_new_dut_opt is 1 only while this runs,
        /// so a nested call made during the rebuild returns at once.
        /// </summary>
        private void set_new_dut_opt()
        {
            if(rwc.gSet_new_dut_opt == 1)
            {
                // This early return leaves the flag as it is. Only the normal run to the end
                // resets it to 0.
                return;
            }
            // Resets the 8/64-channel panel to the default place and visibility first. The region
            // blocks below then move it for CN 1.0.4/1.1 and for KR.
            PN_NEW_CH_PLAN_8_64.Enabled = rwc.ghas_64ch_opt;
            PN_NEW_CH_PLAN_8_64.Visible = rwc.ghas_64ch_opt;
            PN_NEW_CH_PLAN_8_64.Location = new System.Drawing.Point(3,117);
            rwc.gSet_new_dut_opt = 1;

            // Shows the operator panel for KR, CN and AS only. The CN block below can hide it
            // again.
            PN_NEW_OPERATOR.Visible = CB_NEW_DUT_REGION.Text.Contains("KR") || CB_NEW_DUT_REGION.Text.Contains("CN") || CB_NEW_DUT_REGION.Text.Contains("AS");

            // CN offers only the LoRaWAN operator. For versions 1.0.2 and 1.0.3, both the operator
            // panel and the CN channel plan panel are hidden. Any other version shows the channel
            // plan panel.
            if(CB_NEW_DUT_REGION.Text.Contains("CN") == true)
            {
                CB_NEW_OPERATOR.Items.Clear();
                CB_NEW_OPERATOR.Items.Add("LoRaWAN");
                if((CB_NEW_LORAWAN_VER.Text.Contains("1.0.2") == true) ||
                (CB_NEW_LORAWAN_VER.Text.Contains("1.0.3") == true))
                {
                    PN_NEW_OPERATOR.Visible = false;
                }
                PN_NEW_CN_CHPLAN.Visible = ((CB_NEW_LORAWAN_VER.Text.Contains("1.0.2") == true) ||
                (CB_NEW_LORAWAN_VER.Text.Contains("1.0.3") == true)) ? false : true;
                CB_NEW_OPERATOR.SelectedIndex = 0;
                // Contains("1.1") also matches any version text that has 1.1 in it, so such a
                // version also moves the channel panel down.
                if((CB_NEW_LORAWAN_VER.Text.Contains("1.0.4") == true) ||
                (CB_NEW_LORAWAN_VER.Text.Contains("1.1") == true))
                {
                    PN_NEW_CH_PLAN_8_64.Location = new System.Drawing.Point(3,161);
                }
                // The Text is set from the selected item so the combo shows "LoRaWAN" right after
                // the item list is replaced.
                CB_NEW_OPERATOR.Text = CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex].ToString();
            }
            else
            {
                PN_NEW_CN_CHPLAN.Visible = false;
            }
            
            // AS also gets only the LoRaWAN operator and shows the AS channel mode panel. Every
            // other region hides that panel.
            if(CB_NEW_DUT_REGION.Text.Contains("AS"))
            {
                CB_NEW_OPERATOR.Items.Clear();
                CB_NEW_OPERATOR.Items.Add("LoRaWAN");
                show_panel(PN_NEW_AS_CHMODE);
                CB_NEW_OPERATOR.SelectedIndex = 0;
                CB_NEW_OPERATOR.Text = CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex].ToString();
            }
            else
            {
                hide_panel(PN_NEW_AS_CHMODE);
            }
            if(CB_NEW_DUT_REGION.Text.Contains("KR") == true)
            {
                // The KR list is rebuilt when it holds fewer than two items or the second item
                // is not SKT, so a list with a single item, like the one the CN or AS branches
                // leave, is replaced here.
                if( (CB_NEW_OPERATOR.Items.Count < 2) ||
                (CB_NEW_OPERATOR.Items[1].ToString().Contains("SKT") == false) )
                {
                    CB_NEW_OPERATOR.Items.Clear();
                    CB_NEW_OPERATOR.Items.Add("LoRaWAN");
                    CB_NEW_OPERATOR.Items.Add("SKT");
                    CB_NEW_OPERATOR.Items.Add("AIoT");
                    CB_NEW_OPERATOR.SelectedIndex = 0;
                    CB_NEW_OPERATOR.Text = CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex].ToString();
                    PN_NEW_OPERATOR.SendToBack();
                }
                // For KR, the 8/64-channel panel is moved to its own place and raised above the
                // operator panel, which was sent back.
                PN_NEW_CH_PLAN_8_64.Location = new System.Drawing.Point(3,140);
                PN_NEW_CH_PLAN_8_64.Visible = rwc.ghas_64ch_opt;
                PN_NEW_CH_PLAN_8_64.BringToFront();

            }
            set_multi_ch_mode_8_64ch_for_new_dut();
            // Cleared only after set_multi_ch_mode_8_64ch_for_new_dut has run, so that call is
            // still inside the guarded section.
            rwc.gSet_new_dut_opt = 0;
        }
        private void TB_NEW_DUT_NAME_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the name box creates the device, the same as the create button.
            if (e.KeyCode == Keys.Return)
            {
                this.create_new_dut_click();
            }
        }

        /// <summary>
        /// Runs every typed character through the whitelist in check_char_valid.
        /// </summary>
        private void TB_NEW_DUT_NAME_KeyPress(object sender, KeyPressEventArgs e)
        {
            check_char_valid(e);
        }

        /// <summary>
        /// Every new-device option handler below does the same thing: it rebuilds the default name
        /// from the current choices.
        /// </summary>
        private void CB_NEW_DUT_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }

        private void CB_NEW_DUT_REGION_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();

        }

        private void CB_NEW_LORAWAN_VER_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }

        private void CB_NEW_CLASS_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }

        private void CB_NEW_OPERATOR_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }

        private void CB_NEW_CN_CH_PLAN_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }

        /// <summary>
        /// Picks a preset frequency offset from the mode text. "-1" gives 0, "-2" gives -1.8, "-3"
        /// gives -6.6 and "-4" gives -5.9. Any other text leaves the offset as it is. Setting Value
        /// fires NUM_NEW_AS_FREQ_OFS_ValueChanged, which also refreshes the default name.
        /// </summary>
        private void CB_NEW_AS_CH_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(CB_NEW_AS_CH_MODE.Text.Contains("-1"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = 0;
            }
            else if(CB_NEW_AS_CH_MODE.Text.Contains("-2"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = new decimal(-1.8);
            }
            else if(CB_NEW_AS_CH_MODE.Text.Contains("-3"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = new decimal(-6.6);
            }
            else if(CB_NEW_AS_CH_MODE.Text.Contains("-4"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = new decimal(-5.9);
            }
            set_default_new_name();
        }

        private void NUM_NEW_AS_FREQ_OFS_ValueChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }

        private void PN_CLOSEBOX_NEW_DUT_Click(object sender, EventArgs e)
        {
            hide_panel(PN_CREATING_DUT);
        }
        /// <summary>
        /// Counts the items in the whole array from index 0 up to IDX_END_OF_CLK that are checked,
        /// visible and enabled. With the layout from init_perf_idx_ato_option, that covers all 46
        /// items. For example, three RX1 items and two clock items checked show "Selected : 5" when
        /// idle. During a test the label shows "Testing : m/n", where m is gPerfTestingImemCnt as
        /// it stands.
        /// </summary>
        private void count_Perf_test_items()
        {
            perf.gPerfSelectedImemCnt = 0;
            for( int i = 0; i < perf.IDX_END_OF_CLK; i++)
            {
                if(
                    (perf.PerfTestItemCK[i].Checked == true)
                    && (perf.PerfTestItemCK[i].Visible == true)
                    && perf.PerfTestItemCK[i].Enabled == true
                )
                {
                    perf.gPerfSelectedImemCnt++;
                }
            }
            
            if(rwc.gAtest_flag == 0)
            {
                LB_PERF_TESTING_CNT.Text = "Selected : "+
                    perf.gPerfSelectedImemCnt.ToString() ;

            }
            else
            {
                LB_PERF_TESTING_CNT.Text = "Testing : "+
                    perf.gPerfTestingImemCnt.ToString() +"/"+
                    perf.gPerfSelectedImemCnt.ToString() ;
            }

        }

        /// <summary>
        /// Clock group state. Among visible items 36 to 45, none checked gives a white top box and
        /// clears CK_PERF_CLK_IMM. All checked gives black, and some checked gives light grey.
        /// Unlike the RX1 and RX2 scans, this one counts visible items whether or not they are
        /// enabled. For example, 10 visible with 4 checked gives light grey.
        /// </summary>
        private void check_perf_ed_clk_ck_status()
        {
            int cnt_ck = 0;
            int cnt_dr = 0;
            int idx = 0;
            
            // The loop runs over the range length, and idx moves it onto the clock part of the
            // array.
            for (int i = 0; i < (perf.IDX_END_OF_CLK- perf.IDX_STT_OF_CLK); i++)
            {
                idx = i + perf.IDX_STT_OF_CLK;
                if(perf.PerfTestItemCK[idx].Visible == true)
                {
                    cnt_dr++;
                    if (perf.PerfTestItemCK[idx].Checked == true)
                    {
                        cnt_ck++;
                    }
                }
            }
            if (cnt_ck == 0)
            {
                PN_PERF_ED_CLK_CK_TOP.BackColor = Color.White;
                CK_PERF_CLK_IMM.Checked = false;
            }
            else
            {
                CK_PERF_CLK_IMM.Checked = true;
                // <= rather than == also paints black if the checked count ever reaches the
                // visible count.
                if (cnt_dr <= cnt_ck)
                {
                    PN_PERF_ED_CLK_CK_TOP.BackColor = Color.Black;
                }
                else
                {
                    PN_PERF_ED_CLK_CK_TOP.BackColor = Color.LightGray;
                }
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// RX1 group state over indices 0 up to IDX_END_OF_RX1, counting only items that are both
        /// visible and enabled. Zero checked gives white and clears CK_PERF_SENS_RX1. All checked
        /// gives black, and a partial selection gives light grey.
        /// </summary>
        private void check_perf_per_rx1_ck_status()
        {
            int cnt_ck = 0;
            int cnt_dr = 0;
            
            for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
            {
                if((perf.PerfTestItemCK[i].Visible == true) &&
                (perf.PerfTestItemCK[i].Enabled == true))
                {
                    cnt_dr++;
                    if (perf.PerfTestItemCK[i].Checked == true)
                    {
                        cnt_ck++;
                    }
                }
            }
            if (cnt_ck == 0)
            {
                PN_PERF_PER_RX1_CK_TOP.BackColor = Color.White;
                CK_PERF_SENS_RX1.Checked = false;
            }
            else
            {
                CK_PERF_SENS_RX1.Checked = true;
                if (cnt_dr <= cnt_ck)
                {
                    PN_PERF_PER_RX1_CK_TOP.BackColor = Color.Black;
                }
                else
                {
                    PN_PERF_PER_RX1_CK_TOP.BackColor = Color.LightGray;
                }
            }

            count_Perf_test_items();
        }

        /// <summary>
        /// Same three-colour rule as RX1, applied to the RX2 range IDX_STT_OF_RX2 up to
        /// IDX_END_OF_RX2 (10 to 19).
        /// </summary>
        private void check_perf_per_rx2_ck_status()
        {
            int cnt_ck = 0;
            int cnt_dr = 0;
            
            for (int i = perf.IDX_STT_OF_RX2; i < perf.IDX_END_OF_RX2; i++)
            {
                if((perf.PerfTestItemCK[i].Visible == true) &&
                (perf.PerfTestItemCK[i].Enabled == true))
                {
                    cnt_dr++;
                    if (perf.PerfTestItemCK[i].Checked == true)
                    {
                        cnt_ck++;
                    }
                }
            }
            if (cnt_ck == 0)
            {
                PN_PERF_PER_RX2_CK_TOP.BackColor = Color.White;
                CK_PERF_SENS_RX2.Checked = false;
            }
            else
            {
                CK_PERF_SENS_RX2.Checked = true;
                if (cnt_dr <= cnt_ck)
                {
                    PN_PERF_PER_RX2_CK_TOP.BackColor = Color.Black;
                }
                else
                {
                    PN_PERF_PER_RX2_CK_TOP.BackColor = Color.LightGray;
                }
            }
            count_Perf_test_items();
        }

        /// <summary>
        /// Copies the label text of the clicked RX1 data-rate box into gLB_CLICKED_DR, then
        /// refreshes the RX1 group state. DR8 and DR9 update the label only when perf.SF56_enabled
        /// is set; otherwise the previous text stays.
        /// </summary>
        private void check_rx1_ckbox(CheckBox myCk)
        {
            if (myCk == CK_PERF_RX1_DR0)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;
            }
            else if (myCk == CK_PERF_RX1_DR1)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR1.Text;
            }
            else if (myCk == CK_PERF_RX1_DR2)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR2.Text;
            }
            else if (myCk == CK_PERF_RX1_DR3)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR3.Text;
            }
            else if (myCk == CK_PERF_RX1_DR4)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR4.Text;
            }
            else if (myCk == CK_PERF_RX1_DR5)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR5.Text;
            }
            else if (myCk == CK_PERF_RX1_DR6)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR6.Text;
            }
            else if (myCk == CK_PERF_RX1_DR7)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR7.Text;
            }
            else if (myCk == CK_PERF_RX1_DR8)
            {
                if(perf.SF56_enabled == true)
                {
                    gLB_CLICKED_DR.Text = LB_PERF_RX1_DR8.Text;
                }
            }
            else if (myCk == CK_PERF_RX1_DR9)
            {
                if(perf.SF56_enabled == true)
                {
                    gLB_CLICKED_DR.Text = LB_PERF_RX1_DR9.Text;
                }
            }
            check_perf_per_rx1_ck_status();
        }

        /// <summary>
        /// The clock group is recomputed as a whole, so which box was clicked does not matter here.
        /// </summary>
        private void check_ed_clk_ckbox(CheckBox myCk)
        {
            check_perf_ed_clk_ck_status();   
        }
        /// <summary>
        /// Sets the half-open index layout of the test item array. RX1 is 0 to 9, RX2 is 10 to 19,
        /// power is 20 to 35 and clock is 36 to 45, for 46 items in all. Each start equals the
        /// previous end, so changing one end moves the ranges after it.
        /// </summary>
        private void init_perf_idx_ato_option()
        {
            perf.IDX_STT_OF_RX1 = 0;
            perf.IDX_END_OF_RX1 = 10;
            perf.IDX_STT_OF_RX2 = perf.IDX_END_OF_RX1;
            perf.IDX_END_OF_RX2 = 20;            
            perf.IDX_STT_OF_POW = perf.IDX_END_OF_RX2;
            perf.IDX_END_OF_POW = 36;
            perf.IDX_STT_OF_CLK = perf.IDX_END_OF_POW;
            perf.IDX_END_OF_CLK = 46;
            perf.NUM_PER_ED_RX1_ITEM = 10;
            perf.NUM_PER_ED_RX2_ITEM = 10;
            perf.NUM_POW_ED_TEST_ITEM = 16;
            perf.NUM_CLK_ED_TEST_ITEM = 10;
            perf.NUM_LORA_PERF_TEST = perf.IDX_END_OF_CLK;
            perf.NUM_DRs = perf.NUM_PER_ED_RX1_ITEM;
            
            // init_perf_ck is called only after every bound and count above has been set.
            init_perf_ck();
            // Fills gPerfPerItemidx as an identity map, so entry n refers to test item n.
            for (int testid = 0; testid < perf.NUM_LORA_PERF_TEST; testid++)
            {
                perf.gPerfPerItemidx[testid] = testid;
            }
        }
        /// <summary>
        /// Same as check_rx1_ckbox for the RX2 boxes, except that DR8 and DR9 always update the
        /// label without checking SF56_enabled.
        /// </summary>
        private void check_rx2_ckbox(CheckBox myCk)
        {
            if (myCk == CK_PERF_RX2_DR0)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR0.Text;
            }
            else if (myCk == CK_PERF_RX2_DR1)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR1.Text;
            }
            else if (myCk == CK_PERF_RX2_DR2)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR2.Text;
            }
            else if (myCk == CK_PERF_RX2_DR3)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR3.Text;
            }
            else if (myCk == CK_PERF_RX2_DR4)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR4.Text;
            }
            else if (myCk == CK_PERF_RX2_DR5)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR5.Text;
            }
            else if (myCk == CK_PERF_RX2_DR6)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR6.Text;
            }
            else if (myCk == CK_PERF_RX2_DR7)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR7.Text;
            }
            else if (myCk == CK_PERF_RX2_DR8)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR8.Text;
            }
            else if (myCk == CK_PERF_RX2_DR9)
            {
                gLB_CLICKED_DR.Text = LB_PERF_RX2_DR9.Text;
            }
            check_perf_per_rx2_ck_status();
            check_perf_per_rx2_ck_status();
        }

        /// <summary>
        /// Clicking a group's top box passes to the matching set_*_checkbox_top_in_perftab routine
        /// for that group.
        /// </summary>
        private void PN_PERF_PER_RX1_CK_TOP_Click(object sender, EventArgs e)
        {
            set_rx1_checkbox_top_in_perftab();
        }

        private void PN_PERF_PER_RX2_CK_TOP_Click(object sender, EventArgs e)
        {
            set_rx2_checkbox_top_in_perftab();
        }

        private void PN_PERF_TX_POW_CK_TOP_Click(object sender, EventArgs e)
        {
            set_txpow_checkbox_top_in_perftab();
        }
        /// <summary>
        /// The cast assumes the sender is a CheckBox. check_rx2_ckbox tells the boxes apart by
        /// reference, so this one handler can serve every RX2 data-rate box.
        /// </summary>
        private void CK_PERF_RX2_DR0_CheckedChanged(object sender, EventArgs e)
        {
            check_rx2_ckbox((CheckBox)sender);
        }

        private void CK_PERF_RX1_DR0_CheckedChanged(object sender, EventArgs e)
        {
            check_rx1_ckbox((CheckBox)sender);
        }

        /// <summary>
        /// Power group state. For a GATEWAY, only the first power item counts and cnt_dr stays 0,
        /// so that item checked gives black and unchecked gives white. For an END device, the
        /// visible items 20 to 35 use the white, light grey and black rule. Any other device type
        /// counts nothing and gives white.
        /// </summary>
        private void check_perf_txpow_ck_status()
        {
            int cnt_ck = 0;
            int cnt_dr = 0;
            
            if(GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                if(perf.PerfTestItemCK[perf.IDX_STT_OF_POW].Checked)
                {
                    cnt_ck++;
                }
            }
            else if(GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                for (int i = perf.IDX_STT_OF_POW; i < perf.IDX_END_OF_POW; i++)
                {
                    if(perf.PerfTestItemCK[i].Visible == true)
                    {
                        cnt_dr++;
                        if (perf.PerfTestItemCK[i].Checked == true)
                        {
                            cnt_ck++;
                        }
                    }
                }
            }
            if (cnt_ck == 0)
            {
                PN_PERF_TX_POW_CK_TOP.BackColor = Color.White;
                CK_PERF_TX_POW.Checked = false;
            }
            else
            {
                if (cnt_dr <= cnt_ck)
                {
                    PN_PERF_TX_POW_CK_TOP.BackColor = Color.Black;
                }
                else
                {
                    PN_PERF_TX_POW_CK_TOP.BackColor = Color.LightGray;
                }
                CK_PERF_TX_POW.Checked = true;
            }
            count_Perf_test_items();
        }
        

        /// <summary>
        /// Saves the RX1-side parameters into testing memory. It runs only with a valid project,
        /// the PERF tab selected and gAtest_flag at 0. End devices save by class: Class B uses the
        /// ping routine, Class C the RXC routine and Class A the RX1 routine. Gateways use the
        /// gateway routine.
        /// </summary>
        private void save_perf_rx1_curr_test_params()
        {
            if(INVALID_PRJ_DUT())
            {
                return;
            }
            if(TAB_MAIN_MENU.SelectedTab != TAB_PERF)
            {
                return;
            }
            if(rwc.gAtest_flag == 0)
            {
                if(GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if(GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        save_edt_per_ping_value_to_testing_mem();
                    }
                    else if(GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        save_edt_per_rxc_value_to_testing_mem();
                    }
                    else if(GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        save_edt_per_rx1_value_to_testing_mem();
                    }
                }
                else if(GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    save_gwt_per_value_to_testing_mem();
                }
            }
        }
        /// <summary>
        /// RX2 parameters exist only for end devices. The RX2 frequency is stored before the RX2
        /// values.
        /// </summary>
        private void save_perf_rx2_curr_test_params()
        {
            if(INVALID_PRJ_DUT())
            {
                return;
            }
            if(TAB_MAIN_MENU.SelectedTab != TAB_PERF)
            {
                return;
            }

            if(rwc.gAtest_flag == 0)
            {
                if(GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    save_rx2_freq_to_mem_in_perftab();
                    save_edt_per_rx2_value_to_testing_mem();
                }
            }
        }
        /// <summary>
        /// Saves the parameters of the report that is shown now, chosen by perf.gPerfTestReportSel.
        /// It must run before that selection changes, or the values would be stored under the new
        /// report. Nothing is saved while device data is being opened.
        /// </summary>
        private void save_prv_perf_params()
        {
            if(INVALID_PRJ_DUT())
            {
                return;
            }
            if(rwc.gOpeningDutDataflag == 1)
            {
                return;
            }
            if(TAB_MAIN_MENU.SelectedTab != TAB_PERF)
            {
                return;
            }
            if(perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
            {
                // When CK_PERF_PARAM_SYNC is checked, the other receive window is saved as well.
                // The selected window is always saved first.
                save_perf_rx1_curr_test_params();
                if(CK_PERF_PARAM_SYNC.Checked)
                {
                    save_perf_rx2_curr_test_params();
                }
            }
            else if(perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
            {
                save_perf_rx2_curr_test_params();
                if(CK_PERF_PARAM_SYNC.Checked)
                {
                    save_perf_rx1_curr_test_params();
                }
            }
            else if((perf.gPerfTestReportSel == perf.TEST_PERF_POWER) )
            {
                // Power is saved by device type. Clock parameters below are saved only for end
                // devices.
                if(GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    save_perf_curr_edt_pow_test_params();
                }
                else if(GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    save_perf_curr_gwt_pow_test_params();
                }
            }                
            else if(perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
            {
                if(GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    save_perf_curr_edt_clk_test_params();
                }
            }
        }
        /// <summary>
        /// Saves clock parameters, with the same project, tab and gAtest_flag guards as the other
        /// save methods.
        /// </summary>
        private void save_perf_curr_edt_clk_test_params()
        {
            if(INVALID_PRJ_DUT())
            {
                return;
            }
            if(TAB_MAIN_MENU.SelectedTab != TAB_PERF)
            {
                return;
            }
            if(rwc.gAtest_flag == 0)
            {
                if(GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    save_edt_clk_value_to_testing_mem();
                }
            }
        }
        /// <summary>
        /// Saves end-device transmit power parameters under the same guards.
        /// </summary>
        private void save_perf_curr_edt_pow_test_params()
        {
            if(INVALID_PRJ_DUT())
            {
                return;
            }
            if(TAB_MAIN_MENU.SelectedTab != TAB_PERF)
            {
                return;
            }
            if(rwc.gAtest_flag == 0)
            {
                if(GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    save_edt_txpow_value_to_testing_mem();
                }
            }
        }

        /// <summary>
        /// Refreshes the power group state on every change. Then, if no device data is loading, no
        /// test is running and the display thread is idle, it saves the outgoing report and
        /// switches the view to the power report. The item count is redone at the end, including
        /// during a test.
        /// </summary>
        private void check_powtest_ckbox(CheckBox myCk)
        {
            check_perf_txpow_ck_status();
            if(IF_PRJ_VALID() != true)
            {
                return;
            }
            if(rwc.gOpeningDutDataflag == 0)
            {
                if(rwc.gAtest_flag == 0)
                {
                    if(rwc.gDisp_thread_flag == 1)
                    {
                        return ;
                    }
                    // Saving has to come before the selection changes below, so the previous
                    // report's values go to that report.
                    save_prv_perf_params();
                    perf.gPerfTestReportSel = perf.TEST_PERF_POWER;
                    set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);
                }
                count_Perf_test_items();

            }
        }

        /// <summary>
        /// Shared power checkbox handler. The sender tells which item changed.
        /// </summary>
        private void CK_PERF_TPOW_00_CheckedChanged(object sender, EventArgs e)
        {
            check_powtest_ckbox((CheckBox)sender);
        }

        private void LB_PERF_SENS_RX1_Click(object sender, EventArgs e)
        {
            // Focus moves to the form first, so any control being edited loses focus before the
            // report changes.
            this.Focus();
            if(rwc.gDisp_thread_flag == 1)
            {
                return;
            }
            if(IF_PRJ_VALID() != true)
            {
                return ;
            }
            if(rwc.gOpeningDutDataflag == 0)
            {
                if(rwc.gAtest_flag == 0)
                {
                    // Sets the RX1 report as selected and lets click_perf_test_title update the
                    // view. This runs only when no test is running and no device data is loading.
                    perf.gPerfTestReportSel = perf.TEST_PERF_PER_RX1;
                    click_perf_test_title(perf.gPerfTestReportSel);
                }
            }
        }
        /// <summary>
        /// RX2 counterpart of LB_PERF_SENS_RX1_Click, with the same guards in the same order.
        /// </summary>
        private void LB_PERF_SENS_RX2_Click(object sender, EventArgs e)
        {
            this.Focus();
            if(rwc.gDisp_thread_flag == 1)
            {
                return;
            }
            if(IF_PRJ_VALID() != true)
            {
                return ;
            }
            if(rwc.gOpeningDutDataflag == 0)
            {
                if(rwc.gAtest_flag == 0)
                {
                    perf.gPerfTestReportSel = perf.TEST_PERF_PER_RX2;
                    click_perf_test_title(perf.gPerfTestReportSel);         
                }
            }
        }

    }
}
