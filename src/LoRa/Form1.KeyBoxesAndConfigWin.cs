/*
 * Event handlers and helpers for the main form. One group covers the key and ID text boxes: for
 * each box, KeyPress goes to Module1.check_only_hex, and KeyUp and MouseClick go to
 * Module1.disp_pos_ato_TEXT with that box and its matching size label. Other handlers show and
 * hide popup panels, and a tick counter in Module1 decides how long the face image panel stays up.
 * click_test_config_bt is the one path behind every config button: it checks the remote link
 * state, loads and validates parameters, then centres the config panel, which is hidden by moving
 * it off-screen. The file ends with rich text font and colour helpers and the layout logic for DUT
 * control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Collections;


namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only the MouseClick event is wired here for this box, so its label is refreshed on click
        /// but not on typing.
        /// </summary>
        private void TB_FUOTA_MKEY_MouseClick(object sender, MouseEventArgs e)
        {
            // Pairs the text box with its size label; every key box below repeats this pairing
            // with its own label.
            Module1.disp_pos_ato_TEXT(TB_FUOTA_MKEY, LB_KEY_SIZE_FT_MKEY);
        }
        private void TB_KEY_VALUE_APP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The KeyPressEventArgs is passed on as-is, so check_only_hex can act on the key
            // before it reaches the box.
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_APP_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyUp is used rather than KeyPress so the label is refreshed after the box's text
            // has already changed.
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_APP, LB_KEY_SIZE_APP);
        }
        private void TB_KEY_VALUE_APP_MouseClick(object sender, MouseEventArgs e)
        {
            // Refreshing on click as well keeps the label current when the caret moves without
            // typing.
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_APP, LB_KEY_SIZE_APP);
        }
        private void TB_KEY_VALUE_DEV_EUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_DEV_EUI_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_DEV_EUI, LB_KEY_SIZE_DEV_EUI);
        }
        private void TB_KEY_VALUE_DEV_EUI_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_DEV_EUI, LB_KEY_SIZE_DEV_EUI);
        }
        private void TB_KEY_VALUE_APP_EUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_APP_EUI_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_APP_EUI, LB_KEY_SIZE_APP_EUI);
        }
        private void TB_KEY_VALUE_APP_EUI_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_APP_EUI, LB_KEY_SIZE_APP_EUI);
        }
        private void TB_KEY_VALUE_APPS_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_APPS_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_APPS, LB_KEY_SIZE_APPS);
        }
        private void TB_KEY_VALUE_APPS_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_APPS, LB_KEY_SIZE_APPS);
        }
        private void TB_KEY_VALUE_NWKS_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_NWKS_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_NWKS, LB_KEY_SIZE_NWKS);
        }
        private void TB_KEY_VALUE_NWKS_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_NWKS, LB_KEY_SIZE_NWKS);
        }
        private void TB_KEY_VALUE_NWK_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_NWK_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_NWK, LB_KEY_SIZE_NWK);
        }
        private void TB_KEY_VALUE_NWK_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_NWK, LB_KEY_SIZE_NWK);
        }
        private void TB_KEY_VALUE_JOIN_EUI_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_JOIN_EUI_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_JOIN_EUI, LB_KEY_SIZE_JOIN_EUI);
        }
        private void TB_KEY_VALUE_JOIN_EUI_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_JOIN_EUI, LB_KEY_SIZE_JOIN_EUI);
        }
        private void TB_KEY_VALUE_FNWKS_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_FNWKS_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_FNWKS, LB_KEY_SIZE_FNWKS);
        }
        private void TB_KEY_VALUE_FNWKS_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_FNWKS, LB_KEY_SIZE_FNWKS);
        }
        private void TB_KEY_VALUE_SNWKS_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_SNWKS_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_SNWKS, LB_KEY_SIZE_SNWKS);
        }
        private void TB_KEY_VALUE_SNWKS_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_SNWKS, LB_KEY_SIZE_SNWKS);
        }
        private void TB_KEY_VALUE_NWKSE_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_NWKSE_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_NWKSE, LB_KEY_SIZE_NWKSE);
        }
        private void TB_KEY_VALUE_NWKSE_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_NWKSE, LB_KEY_SIZE_NWKSE);
        }
        private void TB_KEY_VALUE_DEV_ADDR_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_KEY_VALUE_DEV_ADDR_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_DEV_ADDR, LB_KEY_SIZE_DEV_ADDR);
        }
        private void TB_KEY_VALUE_DEV_ADDR_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_KEY_VALUE_DEV_ADDR, LB_KEY_SIZE_DEV_ADDR);
        }
        /// <summary>
        /// Every handler from here to the end of the NWKSE group follows the same
        /// KeyPress/KeyUp/MouseClick pattern with a different box and label.
        /// </summary>
        private void BT_DUT_PORT_OPEN_Click(object sender, EventArgs e)
        {
            // close_my_popup runs first, then the port config panel is shown and raised above the
            // other controls.
            close_my_popup();
            PN_DUT_PORT_CFG.Visible = true;
            PN_DUT_PORT_CFG.BringToFront();
        }
        private void PN_CLOSE_DUT_PORT_CFG_MouseClick(object sender, MouseEventArgs e)
        {
            // The close control only hides the panel; the port settings on it stay as they are.
            PN_DUT_PORT_CFG.Visible = false;
        }
        private void PN_FACE_IMG_INSIDE_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking inside the face image hides the outer panel at once, before the tick count
            // runs out.
            PN_FACE_IMG.Visible = false;
        }
        /// <summary>
        /// Counts down Module1.g_face_image_cnt once per tick and hides the face panel when it
        /// reaches zero. For example, a count of 5 hides it on the fifth tick. A count that is
        /// already zero does nothing, so stray ticks are harmless.
        /// </summary>
        private void timer_face_show_Tick(object sender, EventArgs e)
        {
            if (Module1.g_face_image_cnt != 0)
            {
                Module1.g_face_image_cnt = Module1.g_face_image_cnt - 1;
                if (Module1.g_face_image_cnt == 0)
                {
                    PN_FACE_IMG.Visible = false;
                    // Stop and Enabled = false are both set so the timer stays off until a caller
                    // starts it again.
                    timer_face_show.Stop();
                    timer_face_show.Enabled = false;
                }
            }
        }
        private void aboutApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The face panel is shown only when Module1.gAtest_flag is 0; otherwise the menu item
            // does nothing.
            if (Module1.gAtest_flag == 0)
            {
                PN_FACE_IMG.Visible = true;
                PN_FACE_IMG.Focus();
                timer_face_show.Enabled = true;
                timer_face_show.Start();
                // The count is assigned, not added to, so reopening while the panel is up restarts
                // it at 5 ticks.
                Module1.g_face_image_cnt = 5;
            }
        }

        /// <summary>
        /// Centres the config panel on the form and records the new position in
        /// Module1.gConfig_win_x/y. For example, a 1200x800 form and a 600x400 panel give (600-300,
        /// 400-200) = (300, 200). The centre is recomputed on every show, so any position saved by
        /// set_config_win_invisible is overwritten here.
        /// </summary>
        private void set_config_win_visible()
        {
            PN_PERF_TEST_CONFIG.BringToFront();
            Module1.gConfig_win_x = (this.Size.Width / 2) - (PN_PERF_TEST_CONFIG.Size.Width / 2);
            Module1.gConfig_win_y = (this.Size.Height / 2) - (PN_PERF_TEST_CONFIG.Size.Height / 2);

            Point SetPoint = new Point(Module1.gConfig_win_x, Module1.gConfig_win_y);
            PN_PERF_TEST_CONFIG.Location = SetPoint;
        }
        /// <summary>
        /// Hides the config panel by moving it off the form instead of setting Visible, so its
        /// controls keep their state.
        /// </summary>
        private void set_config_win_invisible()
        {
            PN_PERF_TEST_CONFIG.SendToBack();

            // The current location is saved before the move, because the move below would
            // overwrite it.
            Module1.gConfig_win_x = PN_PERF_TEST_CONFIG.Location.X;
            Module1.gConfig_win_y = PN_PERF_TEST_CONFIG.Location.Y;

            // Puts the panel left of and below the form. For example, a 600-wide panel on an
            // 800-high form lands at (-1210, 810).
            Point SetPoint = new Point(-PN_PERF_TEST_CONFIG.Size.Width * 2 - 10, this.Height + 10);
            PN_PERF_TEST_CONFIG.Location = SetPoint;
        }
        /// <summary>
        /// Shared handler behind every config button. The whole sequence runs only when
        /// Module1.gAtest_flag is 0. Any exception thrown along the way is caught and dropped, and
        /// in that case the config panel is not shown.
        /// </summary>
        private unsafe void click_test_config_bt()
        {
            string str;

            str = null;
            try
            {
                remov_wait_win();
                close_my_popup();
                if (Module1.gAtest_flag == 0)
                {
                    // "NOT" is the default reply, so the not-connected branch below is taken
                    // whenever Module1.gRWC5020_IsConnected is 0 and no query is sent.
                    str = "NOT";
                    if (Module1.gRWC5020_IsConnected != 0)
                    {
                        // 3000 is passed as the second argument to query_remote_cmd, and its reply
                        // replaces the default string.
                        str = query_remote_cmd(new string(Module1.lora_read_link_status), 3000);
                    }
                    // The reply is tested in order: RUNNING, then STOPPED, then NOT. A reply that
                    // contains none of these falls through and the panel still opens.
                    if (str.Contains("RUNNING") == true)
                    {
                        DialogResult diaResult = MessageBox.Show("The LinkAnalyzer is already running with a DUT\n" +
                                        "In order to configure parametersLinkAnalyzer must be stopped\n\n" +
                                        "If you click [YES] LinkAnalyzer will be stopped and you can configure parameters.\n" +
                                        "If you click [No] the activation will be kept and you cannot configure parameters",
                                        "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            if (diaResult == DialogResult.No)
                            {
                               // Choosing No leaves the link running and returns before any
                               // parameters are loaded or the panel is shown.
                               return;
                            }
                            else if (diaResult == DialogResult.Yes)
                            {
                                // The stop command is sent only when the status button text
                                // contains "CONNECTED"; either way the method goes on to open the
                                // panel.
                                if (BT_CON_STATUS_TXT.Text.Contains("CONNECTED"))
                                {
                                    send_link_stop_cmd();
                                }
                            }
                    }
                    else if (str.Contains("STOPPED"))
                    {

                    }
                    else if (str.Contains("NOT"))
                    {
                        // This is only a warning: after it is closed, parameter loading and the
                        // panel still go ahead.
                        MessageBox.Show("RWC502x is not Connected" +
                                        "\nPlease confirm the RWC502x is connected" +
                                        "\nWithout connection, configuation the parameters can not be effective");
                    }
                    // INI protocol parameters are opened only when a DUT is selected, and never
                    // while the MFG sub-tab of the utility tab is active.
                    if (PrjData.DutName.Equals("NONE") == false)
                    {
                        if ((TAB_MAIN_MENU.SelectedTab == TAB_UTIL) && (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG))
                        {

                        }
                        else
                        {
                            open_ini_prot_params();
                        }
                    }
                    // Order matters here: key values are validated, then the panel's fields and
                    // position are set up, and only then is the panel centred and shown.
                    validate_all_key_values();
                    setup_cfg_win_params_and_pos();
                    set_config_win_visible();
                }

            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// This handler and the five below it all route to click_test_config_bt, so they share the
        /// same checks and results.
        /// </summary>
        private void BT_UTIL_FUOTA_CFG_Click(object sender, EventArgs e)
        {
            click_test_config_bt();
        }

        private void BT_NST_GW_TEST_CFG_Click(object sender, EventArgs e)
        {
            click_test_config_bt();
        }

        private void BT_EU_CERTI_CONFIG_Click(object sender, EventArgs e)
        {
            click_test_config_bt();
        }

        private void BT_LINK_ANA_CFG_Click(object sender, EventArgs e)
        {
            click_test_config_bt();
        }

        private void testConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            click_test_config_bt();
        }

        private void BT_UTIL_MFG_CFG_Click(object sender, EventArgs e)
        {
            click_test_config_bt();
        }

        private void BT_UTIL_LBT_CFG_Click(object sender, EventArgs e)
        {
            click_test_config_bt();
        }

        private void CB_MFG_MAC_ON_SelectedIndexChanged(object sender, EventArgs e)
        {
            // changed_nst_params runs before setup_cfg_win_params_and_pos so the panel layout is
            // rebuilt from the updated MFG parameters. The two combo handlers below do the same.
            changed_nst_params();
            setup_cfg_win_params_and_pos();
        }

        private void CB_MFG_PL_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
            setup_cfg_win_params_and_pos();
        }

        private void CB_MFG_SIG_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
            setup_cfg_win_params_and_pos();
        }

        /// <summary>
        /// Raises form opacity by 0.05 on each tick. For example, starting from 0.5 the form
        /// reaches full opacity after about ten ticks. It then hands over to the face panel with a
        /// count of 2.
        /// </summary>
        private void timerFadeIn_Tick(object sender, EventArgs e)
        {
            Module1.gFadeCnt = (float)(Module1.gFadeCnt + 0.05);
            if (Module1.gFadeCnt >= 1.0)
            {
                // Opacity is set to exactly 1.0 here, so rounding in the float running sum cannot
                // leave the form slightly see-through.
                this.Opacity = 1.0f;
                this.timerFadeIn.Enabled = false;
                PN_FACE_IMG.Visible = true;
                Module1.g_face_image_cnt = 2;
                // The face timer is started here with a count of 2, so timer_face_show_Tick hides
                // the panel after two ticks.
                timer_face_show.Start();
                this.timerFadeIn.Stop();
                this.timerFadeIn.Enabled = false;
            }
            else
            {
                this.Opacity = Module1.gFadeCnt;
            }
        }

        /// <summary>
        /// Sets the selection colour of the box chosen by index: 1015 sets both richTextBox1 and
        /// RTB_TMP, 2000 only RTB_TMP, 1016 RTB_LOG and 1025 RTB_MFG. Any other index changes
        /// nothing.
        /// </summary>
        private void set_myRtbText_fcolor(int rtb_idx, System.Drawing.Color myColor)
        {
            if (rtb_idx == 1015)
            {
                richTextBox1.SelectionColor = myColor;
                RTB_TMP.SelectionColor = myColor;
            }
            else if (rtb_idx == 2000)
            {
                RTB_TMP.SelectionColor = myColor;
            }
            else if (rtb_idx == 1016)
            {
                RTB_LOG.SelectionColor = myColor;
            }
            else if (rtb_idx == 1025) // MFG RTB
            {
                RTB_MFG.SelectionColor = myColor;
            }
        }
        /// <summary>
        /// SelectionFont changes the selected text, or the text typed next at the caret, in both
        /// boxes; the mytext helpers below keep richTextBox1 and RTB_TMP in step this way.
        /// </summary>
        private void set_mytext_fsize(float fsize)
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", fsize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new System.Drawing.Font("Consolas", fsize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        private void set_mytext_head(float fsize)
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Calibri", fsize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new System.Drawing.Font("Calibri", fsize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        /// <summary>
        /// Applies the same font settings as set_mytext_fsize.
        /// </summary>
        private void set_mytext_regular(float fsize)
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", fsize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new System.Drawing.Font("Consolas", fsize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        /// <summary>
        /// The sizes differ on purpose in this helper: richTextBox1 gets 8 pt and RTB_TMP gets 7
        /// pt.
        /// </summary>
        private void set_linktext_regular()
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new System.Drawing.Font("Consolas", 7f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        private void set_mytext_underline()
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        private void set_mytext_bold()
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        private void set_mytext_summary()
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            RTB_TMP.SelectionFont = new System.Drawing.Font("Consolas", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        /// <summary>
        /// Sets the background colour of the selection in both boxes, in the same way the font
        /// helpers set fonts.
        /// </summary>
        private void set_mytext_bcolor(System.Drawing.Color myColor)
        {
            richTextBox1.SelectionBackColor = myColor;
            RTB_TMP.SelectionBackColor = myColor;
        }
        /// <summary>
        /// This helper and the three showtext helpers below change only richTextBox1, not RTB_TMP.
        /// </summary>
        private void set_showtext_regular()
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", 8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        private void set_showtext_mid_bold()
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", 10f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        private void set_showtext_10_regular()
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", 10f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        private void set_showtext_11_bold()
        {
            richTextBox1.SelectionFont = new System.Drawing.Font("Consolas", 11f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        }
        /// <summary>
        /// Lays out the spy and DUT response boxes and updates the DUT port labels from the state
        /// of the certi checkbox. When the box is checked and visible, the two boxes split the
        /// width and the DUT port is opened if needed. Otherwise the spy box takes the full width
        /// and no port is opened.
        /// </summary>
        private void set_dut_ctrl_condi()
        {
            // A hidden checkbox is forced to unchecked so it cannot keep split mode on while the
            // user cannot see it.
            if (CK_SEND_CMD_2_DUT_CERTI.Visible == false)
            {
                CK_SEND_CMD_2_DUT_CERTI.Checked = false;
            }
            if ((CK_SEND_CMD_2_DUT_CERTI.Checked == true) && (CK_SEND_CMD_2_DUT_CERTI.Visible == true))
            {

                // When SharedData.DUTShellPop_Flag is nonzero, the response box and popup button
                // stay hidden, although the spy box is still halved below.
                if (SharedData.DUTShellPop_Flag == 0)
                {
                    RTB_RSP_FROM_DUT.Visible = true;
                    BT_POPUP_SHELL.Visible = true;
                }
                else
                {
                    RTB_RSP_FROM_DUT.Visible = false;
                    BT_POPUP_SHELL.Visible = false;
                }
                // 683 + 38 + 107 = 828 pixels are taken off the form width, and the rest is split
                // in half. For example, a 1628-wide form gives 400 each, with the response box
                // placed right after the spy box.
                RTB_SPY.Size = new System.Drawing.Size((this.Width - 683 - 38 - 107) / 2, RTB_SPY.Size.Height);
                RTB_RSP_FROM_DUT.Size = new System.Drawing.Size(RTB_SPY.Size.Width, RTB_SPY.Size.Height);
                RTB_RSP_FROM_DUT.Location = new System.Drawing.Point(RTB_SPY.Location.X + RTB_SPY.Size.Width, RTB_RSP_FROM_DUT.Location.Y);
                if (serialPort_dut.IsOpen)
                {
                    LB_DUT_PORT_NAME.Text = serialPort_dut.PortName;
                    LB_DUT_BRATE.Text = serialPort_dut.BaudRate.ToString();
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }
                else
                {
                    // open_rs232 is tried only while the port is closed. The IsOpen check below
                    // then decides whether the labels show the port or are cleared.
                    open_rs232(1, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                }

                if (serialPort_dut.IsOpen)
                {
                    LB_DUT_PORT_NAME.Text = serialPort_dut.PortName;
                    LB_DUT_BRATE.Text = serialPort_dut.BaudRate.ToString();
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }
                else
                {
                   LB_DUT_PORT_NAME.Text = "";
                   LB_DUT_BRATE.Text = "";
                   LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }
                
                // When no DUT command file is loaded yet, the user is prompted,
                // Module1.gJumpedFromEuCerti is set to 1, and the command panel is shown with an
                // empty path passed to load_dut_ctrl_file.
                if(Module1.gDutCmdLoaded == 0)
                {
                    MessageBox.Show("To use specifed DUT control commands,\nLoad a your own Dut Command file." +
                                    "\n\n  [SETUP] > [Control DUT] > [Load User Cmds]");
                    Module1.gJumpedFromEuCerti = 1;
                    PN_DUT_CMD.BringToFront();
                    PN_DUT_CMD.Visible = true;
                    load_dut_ctrl_file("");
                }
            }
            else
            {
                RTB_RSP_FROM_DUT.Visible = false;
                BT_POPUP_SHELL.Visible = false;

                // With split mode off, the spy box gets the full 828-less width, for example 800
                // on a 1628-wide form. The hidden response box is still sized to half that and
                // placed after it.
                RTB_SPY.Size = new System.Drawing.Size(this.Width - 683 - 38 - 107, RTB_SPY.Size.Height);
                RTB_RSP_FROM_DUT.Size = new System.Drawing.Size(RTB_SPY.Size.Width/2, RTB_SPY.Size.Height);
                RTB_RSP_FROM_DUT.Location = new System.Drawing.Point(RTB_SPY.Location.X + RTB_SPY.Size.Width, RTB_RSP_FROM_DUT.Location.Y);
                // This branch only reports the port state in the labels and never tries to open
                // the port.
                if (serialPort_dut.IsOpen)
                {
                    LB_DUT_PORT_NAME.Text = serialPort_dut.PortName;
                    LB_DUT_BRATE.Text = serialPort_dut.BaudRate.ToString();
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }
                else
                {
                    LB_DUT_PORT_NAME.Text = "";
                    LB_DUT_BRATE.Text = "";
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }

            }
        }

        private void CK_SEND_CMD_2_DUT_CERTI_CheckedChanged(object sender, EventArgs e)
        {
            // On the certi tab, the checkbox is allowed only on the SKT sub-tab; on any other
            // certi sub-tab it is forced off.
            if ((TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) &&
                (TAB_CERTI_SUB.SelectedTab != TAB_CERTI_SKT))
            {
                // Changing Checked from true to false here raises this handler again once, so
                // set_dut_ctrl_condi can run twice, and the nested run already sees the box
                // unchecked.
                CK_SEND_CMD_2_DUT_CERTI.Checked = false;
            }
            set_dut_ctrl_condi();
        }

        private void BT_CLEAR_DUT_CMD_Click(object sender, EventArgs e)
        {
            // Rows are cleared only when the grid has any, then the vendor label is blanked and
            // load_dut_ctrl_file is called with an empty path.
            if (DGRID_DUT_CMD.RowCount > 0)
            {
                DGRID_DUT_CMD.Rows.Clear();
            }
            LB_PERF_DUT_VENDOR_NAME.Text = "";
            load_dut_ctrl_file("");
        }
    }
}
