/*
 * Drives the MAC-command send panel, the link malfunction settings, the pop-out DUT serial shell
 * and the RX performance-item clicks of the main form. Combo-box changes rebuild which MAC
 * parameter group boxes are visible. The SEND/STOP button starts worker threads that talk to the
 * instrument through query_remote_cmd, and the button's own Text records which state it is in. A
 * timer tick relays queued shell commands to the DUT serial port and stores the reply in
 * SharedData, exchanging flags with Form_dut_ctrl. The performance-tab handlers run only when a
 * project and DUT are loaded and no display thread, DUT load or automatic test is running.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;                     // Sleep
using System.IO;                            // File IO
using DataTable = System.Data.DataTable;
using Newtonsoft.Json;

namespace LoRa
{
    public partial class Form1 : Form
    {
        // Controls_util_mac_cmd.cs
        private void set_edt_mac_cmd_2_params()
        {
            // Hides every slot-2 group box first, so at most one parameter box is left visible
            // afterwards; text that matches no branch leaves them all hidden.
            hide_gr_mac_2_cmd();

            // Commands whose branch is empty take no parameters, so no group box is shown for
            // them.
            if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DEVICE_STATUS"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("LINK_ADR_REQ"))
            {
                // Group box 
                set_mac_param_box_visible(GRB_LINK_ADR_PARAM_CONFIG_2);
                // The channel-mask control call takes no slot argument, so slots 2 and 3 share the
                // same channel-mask visibility.
                set_mac_cmd_ch_mask_visible();
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DUTY_CYCLE"))
            {
                set_mac_param_box_visible(GRB_DUTY_CYCLE_PARAM_CONFIG_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("RX_PARAM_SETUP"))
            {
                set_mac_param_box_visible(GRB_RX_PARAM_CONFIG_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("TX_PARAM_SETUP"))
            {
                set_mac_param_box_visible(GRB_TX_PARAM_CONFIG_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("NEW_CHANNEL"))
            {
                set_mac_param_box_visible(GRB_NEW_CH_PARAM_CONFIG_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("RX_TIMING_SETUP"))
            {
                set_mac_param_box_visible(GRB_RX_TIMING_PARAM_CONFIG_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DL_CHANNEL"))
            {
                set_mac_param_box_visible(GRB_DL_CH_PARAM_CONFIG_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ACTIVATE_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DEACTIVATE_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("CONFIRMED_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("UNCONFIRMED_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ECHO_REQUEST_TM"))
            {
                set_mac_param_box_visible(GRB_ECHO_RQST_TM_CONFIG_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("TRIGGER_JOIN_REQ_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ENABLE_CW_MODE_TM"))
            {
                set_mac_param_box_visible(GRB_ENABLE_CW_TM_CONFIG_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("BEACON_FREQ"))
            {
                set_mac_param_box_visible(GRB_BEACON_FREQ_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("PING_SLOT_CH_REQ"))
            {
                set_mac_param_box_visible(GRB_PING_SLOT_CH_REQ_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("FORCE_REJOIN_REQ"))
            {
                set_mac_param_box_visible(GRB_FORCE_REJOIN_REQ_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("REJOIN_SETUP_REQ"))
            {
                set_mac_param_box_visible(GRB_REJOIN_SETUP_REQ_2);
            }
            else if (CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ADR_SETUP_REQ"))
            {
                set_mac_param_box_visible(GRB_ADR_SETUP_REQ_2);
            }
        }

        private void set_edt_mac_cmd_3_params()
        {
            // Same selection logic as slot 2, applied to the slot-3 combo box and its own "_3"
            // group boxes after hiding them.
            hide_gr_mac_3_cmd();

            if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DEVICE_STATUS"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("LINK_ADR_REQ"))
            {
                // Group box 
                set_mac_param_box_visible(GRB_LINK_ADR_PARAM_CONFIG_3);
                // Shares the channel-mask visibility call with slot 2.
                set_mac_cmd_ch_mask_visible();
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DUTY_CYCLE"))
            {
                set_mac_param_box_visible(GRB_DUTY_CYCLE_PARAM_CONFIG_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("RX_PARAM_SETUP"))
            {
                set_mac_param_box_visible(GRB_RX_PARAM_CONFIG_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("TX_PARAM_SETUP"))
            {
                set_mac_param_box_visible(GRB_TX_PARAM_CONFIG_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("NEW_CHANNEL"))
            {
                set_mac_param_box_visible(GRB_NEW_CH_PARAM_CONFIG_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("RX_TIMING_SETUP"))
            {
                set_mac_param_box_visible(GRB_RX_TIMING_PARAM_CONFIG_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DL_CHANNEL"))
            {
                set_mac_param_box_visible(GRB_DL_CH_PARAM_CONFIG_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ACTIVATE_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DEACTIVATE_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("CONFIRMED_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("UNCONFIRMED_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ECHO_REQUEST_TM"))
            {
                set_mac_param_box_visible(GRB_ECHO_RQST_TM_CONFIG_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("TRIGGER_JOIN_REQ_TM"))
            {
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ENABLE_CW_MODE_TM"))
            {
                set_mac_param_box_visible(GRB_ENABLE_CW_TM_CONFIG_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("BEACON_FREQ"))
            {
                set_mac_param_box_visible(GRB_BEACON_FREQ_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("PING_SLOT_CH_REQ"))
            {
                set_mac_param_box_visible(GRB_PING_SLOT_CH_REQ_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("FORCE_REJOIN_REQ"))
            {
                set_mac_param_box_visible(GRB_FORCE_REJOIN_REQ_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("REJOIN_SETUP_REQ"))
            {
                set_mac_param_box_visible(GRB_REJOIN_SETUP_REQ_3);
            }
            else if (CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ADR_SETUP_REQ"))
            {
                set_mac_param_box_visible(GRB_ADR_SETUP_REQ_3);
            }
        }

        private void CB_UTIL_EDT_MAC_CMD_1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each combo change rebuilds its slot's parameter boxes, so only the group box for the
            // newly chosen command stays visible.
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

        private void MAC_1_USER_TB_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keystroke filtering for the payload box is handed to Module1.check_only_hex, which
            // receives the key event before the character reaches the text box.
            Module1.check_only_hex(e);
        }

        private void MAC_1_USER_TB_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            // The position label is refreshed on key-up and also on mouse click, because the caret
            // can be moved either way.
            Module1.disp_pos_ato_TEXT(MAC_1_USER_TB_PAYLOAD, MAC_1_LB_PL_POS);
        }

        private void MAC_1_USER_TB_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(MAC_1_USER_TB_PAYLOAD, MAC_1_LB_PL_POS);
        }

        private void MAC_1_USER_TB_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the Module1 padding helper on the payload text; BT_MAC_SEND_Click runs
            // the same helper before it sends.
            if(e.KeyCode == Keys.Return)
            {
                Module1.add_zero_in_TB(MAC_1_USER_TB_PAYLOAD);
            }
        }

        private void set_bt_run_mac_script_en()
        {
            // RWC5021P dose not support GWT mode
            if (LB_RWC5020x.Text.Contains("5021P") && LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                // "GATE" also matches "GATEWAY", so any gateway DUT type on a 5021P unit keeps the
                // script button disabled regardless of connection.
                BT_RUN_MAC_SCRIPT.Enabled = false;
            }
            else
            {
                // Otherwise the button follows the connection flag: enabled only when
                // gRWC5020_IsConnected is exactly 1.
                BT_RUN_MAC_SCRIPT.Enabled = Module1.gRWC5020_IsConnected == 1 ? true : false; 
            }
        }

        private int get_num_mac_cmds()
        {
            bool isChecked = true;

            // Counts the ticked MAC command slots; BT_MAC_SEND_Click refuses to start sending when
            // this is zero.
            int rtn_num_mac_cmds = 0;
            {

                // Slot 1 counts for any DUT type.
                if(CK_MAC_CMD_1_SET.Checked == isChecked)
                {
                    rtn_num_mac_cmds++;
                }

                // Slots 2 and 3 count only when the DUT type text contains "END DEVICE" or
                // "GATEWAY". Example: slots 1 and 3 ticked gives 2 for an end device but 1 for any
                // other type text.
                if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                {
                    if (CK_MAC_CMD_2_SET.Checked == isChecked)
                    {
                        rtn_num_mac_cmds++;
                    }

                    if (CK_MAC_CMD_3_SET.Checked == isChecked)
                    {
                        rtn_num_mac_cmds++;
                    }
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    if (CK_MAC_CMD_2_SET.Checked == isChecked)
                    {
                        rtn_num_mac_cmds++;
                    }

                    if (CK_MAC_CMD_3_SET.Checked == isChecked)
                    {
                        rtn_num_mac_cmds++;
                    }
                }
            }

            return rtn_num_mac_cmds;
        }

        private void send_malfunction_no_ans_to_jr()
        {
            // Each no-answer checkbox maps to one remote command with ON or OFF appended, so the
            // instrument always receives the checkbox's current state.
            string isChecked = CK_MALF_NO_ANS_TO_JOIN_REQ.Checked ? "ON" : "OFF";
            query_remote_cmd("CONF:LINK:NO_ANSWER_TO_JOIN_REQUEST " + isChecked);
        }

        private void send_malfunction_no_ans_to_mc()
        {
            string isChecked = CK_MALF_NO_ANS_TO_MAC_CMD.Checked ? "ON" : "OFF";
            query_remote_cmd("CONF:LINK:NO_ANSWER_TO_MAC_COMMAND " + isChecked);
        }

        private void send_malfunction_no_ans_to_cu()
        {
            string isChecked = CK_MALF_NO_ANS_TO_CONFIR_UP.Checked ? "ON" : "OFF";

            query_remote_cmd("CONF:LINK:NO_ANSWER_TO_CONFIRMED_UP " + isChecked);
        }
        private void send_malfunction_cmd_no_ans()
        {
            // The three no-answer settings are sent only for an end-device DUT; for other types
            // nothing is sent here.
            if(LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                send_malfunction_no_ans_to_jr();
                send_malfunction_no_ans_to_mc();
                send_malfunction_no_ans_to_cu();
            }
        }

        private void send_malfunction_cmd()
        {
            // A non-white malfunction button means malfunction mode is on; the individual error
            // settings are sent only in that case.
            if(BT_CFG_MALF.BackColor != Color.White)
            {
                // The master switch is sent before the individual error settings.
                query_remote_cmd("CONF:LINK:MALFUNCTION ON");

                string isChecked;

                isChecked = CK_MALF_MIC_ERR.Checked ? "ON" : "OFF";
                query_remote_cmd("CONF:LINK:MIC_ERROR " + isChecked);

                isChecked = CK_MALF_MHDR.Checked ? "ON" : "OFF";
                query_remote_cmd("CONF:LINK:MHDR_ERROR " + isChecked);
                // The XOR mask is sent only when its error is enabled; the text box content is
                // sent with "0x" prefixed, so it must hold bare hex digits.
                if (CK_MALF_MHDR.Checked)
                {
                    query_remote_cmd("CONF:LINK:XOR_MHDR 0x" + TB_MALF_MHDR.Text);
                }

                isChecked = CK_MALF_FHDR.Checked ? "ON" : "OFF";
                query_remote_cmd("CONF:LINK:FHDR_ERROR " + isChecked);
                if(CK_MALF_FHDR.Checked)
                {
                    query_remote_cmd("CONF:LINK:XOR_FHDR 0x" + TB_MALF_FHDR.Text);
                }

                // The no-answer settings go last and only for end devices.
                send_malfunction_cmd_no_ans();
            }
            else
            {
                // When malfunction is off, only the master OFF is sent; the individual error
                // settings on the instrument are left as they were.
                query_remote_cmd("CONF:LINK:MALFUNCTION OFF");
            }
        }

        private void set_send_mac_cmd_btn_wait()
        {
            // The button Text doubles as the send state: BT_MAC_SEND_Click treats "STOP" as
            // sending in progress and "SEND" as idle.
            BT_MAC_SEND.BackColor = Color.GreenYellow;
            BT_MAC_SEND.Text = "STOP";
        }
        private void set_send_mac_cmd_btn_idle()
        {
            // Idle state also re-enables the button, because a STOP click disables it until the
            // stop finishes.
            BT_MAC_SEND.BackColor = Color.White;
            BT_MAC_SEND.Text = "SEND";
            BT_MAC_SEND.Enabled = true;
        }

        private void BT_MAC_SEND_Click(object sender, EventArgs e)
        {
            // Modified for Hex string that commonly use in this GUI S/W
            Module1.add_zero_in_TB(TB_USER_PAYLOAD);

            // Right tab - main mac tab
            Module1.add_zero_in_TB(MAC_1_USER_TB_PAYLOAD);

            // The checks run in priority order: a busy display thread shows the wait popup and
            // nothing else happens.
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
            }
            else if(LB_RWC5020x.Text.Contains("5021P") && LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                // RWC5021P dose not support GWT mode
                MessageBox.Show("RWC5021P dose not support GWT\nCreate a new DUT file in EDT mode");
            }
            else if (BT_RUN_LINK.Text.Contains("START"))
            {

            }
            else if(BT_MAC_SEND.Text.Contains("SEND"))
            {
                // With no instrument connection a SEND click does nothing and shows no message.
                if (Module1.gRWC5020_IsConnected == 1)
                {
                    // The count of ticked slots depends on the DUT type, see get_num_mac_cmds.
                    if (get_num_mac_cmds() == 0)
                    {
                        MessageBox.Show("Select at least one command");
                    }
                    else
                    {
                        // Sending runs on a worker thread kept in thr_stop_mac_send_single, the
                        // same field the stop thread uses.
                        thr_stop_mac_send_single = new Thread(start_send_mac_cmd_single);

                        thr_stop_mac_send_single.Start();
                    }
                }
            }
            else if (BT_MAC_SEND.Text.Equals("STOP"))
            {
                if (Module1.gRWC5020_IsConnected == 1)
                {
                    // The button is disabled before the stop thread starts so a second STOP click
                    // cannot start another stop; stop_send_mac_cmd_single or
                    // set_send_mac_cmd_btn_idle turns it back on.
                    BT_MAC_SEND.Enabled = false;
                    thr_stop_mac_send_single = new Thread(stop_send_mac_cmd_single);

                    thr_stop_mac_send_single.Start();
                }
            }
        }
        
        private void stop_send_mac_cmd_single()
        {
            string rcv = null;
            // gSetMacCmd_Preparing is held at 1 while the stop query is outstanding and cleared on
            // both outcomes.
            Module1.gSetMacCmd_Preparing = 1;
            rcv = "";

            rcv = query_remote_cmd("EXEC:LINK:MAC_STOP");
            // A reply containing "DENIED" means the instrument refused to stop; the button is
            // re-enabled but its text stays "STOP", so the next click tries to stop again.
            if(rcv.Contains("DENIED"))
            {
                MessageBox.Show(
                    "Cannot stop while CW Test Mode",
                    "INFORMATION",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // Both MAC-command flags are cleared even though the stop was refused.
                BT_MAC_SEND.Enabled = true;
                Module1.gSetMacCmd_Flag = 0;
                Module1.gSetMacCmd_Preparing = 0;
            }
            else
            {
                // On an accepted stop the flags are cleared, the send button returns to "SEND",
                // and the script button is enabled again.
                Module1.gSetMacCmd_Flag = 0;
                Module1.gSetMacCmd_Preparing = 0;

                set_send_mac_cmd_btn_idle();

                BT_RUN_MAC_SCRIPT.Enabled = true;
            }
        }

        private void popup_dut_mon_shell()
        {
            Form_dut_ctrl secondForm = null;

            // To prevent while checking thread
            SharedData.DUTShellPop_Flag = 1;
            
            // The inline response box and the pop-out button are hidden while the separate shell
            // window is open; the timer tick shows them again once
            // SharedData.DUTShellPopClosed_Flag becomes 1.
            RTB_RSP_FROM_DUT.Visible = false;
            BT_POPUP_SHELL.Visible = false;

            secondForm = new Form_dut_ctrl();
            // Show is non-modal, so this method returns at once and the main form keeps running
            // its timers.
            secondForm.Show();

            resize_spy_dut_ctrl();
        }
        private void BT_POPUP_SHELL_Click(object sender, EventArgs e)
        {
            popup_dut_mon_shell();
        }

        private void dUTMonitorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            popup_dut_mon_shell();
        }
        private void timer_logging_dut_rsp_Tick(object sender, EventArgs e)
        {
            bool isVis = true;
            string getStr = null;

            // Relays to the serial port only when it is open and the certification send checkbox
            // is visible; the shell window signals pending work through
            // SharedData.SendDutCmd_POP_Flag.
            if (serialPort_dut.IsOpen && CK_SEND_CMD_2_DUT_CERTI.Visible)
            {
                if (serialPort_dut.IsOpen)
                {
                    if (SharedData.SendDutCmd_POP_Flag == 1)
                    {
                        // A pending command is echoed in blue to the inline log, only when the
                        // control panel is visible, then written with WriteLine and cleared so it
                        // is sent once.
                        if (SharedData.DUT_CMD_POP.Length > 0)
                        {
                            if(PN_UTIL_DUT_CTRL.Visible == isVis)
                            {
                                richTextBox1.SelectionColor = Color.Blue;
                                richTextBox1.AppendText(SharedData.DUT_CMD_POP);
                                richTextBox1.ScrollToCaret();
                                richTextBox1.SelectionColor = Color.Black;
                            }

                            if (serialPort_dut.IsOpen)
                            {
                                serialPort_dut.WriteLine(SharedData.DUT_CMD_POP);
                                SharedData.DUT_CMD_POP = "";
                            }

                        }

                        getStr = "";
                        try
                        {
                            // Whatever input is buffered at this tick becomes the shared response;
                            // a response that arrives after this read is not captured by this
                            // request.
                            getStr = serialPort_dut.ReadExisting();
                            SharedData.DUT_RSP = getStr;
                        }
                        catch (Exception)
                        {
                            // On a read error the tick returns with the request flag still 1, so
                            // the next tick runs the relay step again; the closed-window check
                            // below is also skipped for this tick.
                            return;
                        }

                        // Clearing the flag marks the request handled, so later ticks skip the
                        // relay until the shell sets it again.
                        SharedData.SendDutCmd_POP_Flag = 0;
                    }
                }
                else
                {
                    BT_CON_DUT_RS232.Text = "OPEN";
                    CB_DUT_RS232_BAUD.Enabled = true;
                    CB_DUT_RS232_COMP.Enabled = true;
                    SharedData.DUT_COMP = "";
                    SharedData.DUT_BAUD = "";
                }
            }

            // Runs on every tick whatever the port state, restoring the inline controls hidden by
            // popup_dut_mon_shell and resetting the flag so the restore happens once.
            if (SharedData.DUTShellPopClosed_Flag == 1)
            {
                SharedData.DUTShellPopClosed_Flag = 0;
                RTB_RSP_FROM_DUT.Visible = true;
                BT_POPUP_SHELL.Visible = true;
                resize_spy_dut_ctrl();
            }
        }

        private void TB_DUT_CTRL_CMD_KeyDown(object sender, KeyEventArgs e)
        {
            EventArgs evn = null;

            if(e.KeyCode == Keys.Return)
            {
                // Enter sends the command through the button's click handler, passing the text box
                // as sender and null event args.
                BT_SEND_DUT_CTRL_CMD_Click(sender, evn);
            }
        }
        // Controls_tab_perf.cs
        private void set_perf_per_test_item_unsel(Label myLB)
        {
            // Unselected items are drawn white and regular; selected ones are light steel blue and
            // bold, both in Consolas 8.25 so the label size does not change between states.
            myLB.BackColor = Color.White;

            myLB.Font = new Font("Consolas", 8.25F, FontStyle.Regular);
        }
        private void set_perf_per_test_item_sel(Label myLB)
        {
            myLB.BackColor = Color.LightSteelBlue;

            myLB.Font = new Font("Consolas", 8.25F, FontStyle.Bold);
        }

        private void save_perf_rx1_curr_test_params()
        {
            // The project guard used throughout the performance tab: a project name of ".\\" or
            // "NONE", a DUT name of "NONE", or an empty DUT list means nothing is loaded, so
            // nothing is saved.
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                    PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                // To prevent TB_DUT_NAME, TB_DUT_NUMBER
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    // Values are copied to testing memory only while the performance tab is
                    // selected and no automatic test is running.
                    if (Module1.gAtest_flag == 0)
                    {
                        if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                        {
                            // For end devices the RX window to save follows the class label: Class
                            // B goes to the ping values, Class C to the RX-C values, anything else
                            // to RX1.
                            if (LB_CFG_CLASS.Text.Contains("Class B"))
                            {
                                save_edt_per_ping_value_to_testing_mem();
                            }
                            else if (LB_CFG_CLASS.Text.Contains("Class C"))
                            {
                                save_edt_per_rxc_value_to_testing_mem();
                            }
                            else
                            {
                                save_edt_per_rx1_value_to_testing_mem();
                            }
                        }
                        else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                        {
                            save_gwt_per_value_to_testing_mem();
                        }
                        else // Non-Signal
                        {

                        }
                    }
                }
            }
        }
        private void save_perf_rx2_curr_test_params()
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                // To prevent TB_DUT_NAME, TB_DUT_NUMBER
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    if (Module1.gAtest_flag == 0)
                    {
                        if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                        {
                            // The RX2 frequency is saved before the other RX2 values; other DUT
                            // types save nothing here.
                            save_rx2_freq_to_mem_in_perftab();
                            save_edt_per_rx2_value_to_testing_mem();
                        }
                    }
                }
            }
        }
        private void save_perf_curr_edt_pow_test_params()
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                // To prevent TB_DUT_NAME, TB_DUT_NUMBER
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    if (Module1.gAtest_flag == 0)
                    {
                        if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                        {
                            // Only end devices have their TX power values saved here; gateway
                            // power limits are handled by save_perf_curr_gwt_pow_test_params.
                            save_edt_txpow_value_to_testing_mem();
                        }
                    }
                }
            }
        }
        private void save_perf_curr_gwt_pow_test_params()
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                // To prevent TB_DUT_NAME, TB_DUT_NUMBER
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    if (Module1.gAtest_flag == 0)
                    {
                        if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                        {
                            // The gateway power limits are copied from the numeric controls into
                            // Module1 globals, converted from decimal to double.
                            Module1.LORA_PERF_GW_TESTING_POW_CRI_MAX = (double)NUM_PERF_POW_CRI_MAX_00.Value;
                            Module1.LORA_PERF_GW_TESTING_POW_CRI_MIN = (double)NUM_PERF_POW_CRI_MIN_00.Value;
                        }
                    }
                }
            }
        }

        private void click_perf_rx1_perf_item(int idx)
        {
            // The index wraps modulo 8 onto the eight RX1 labels: idx 10 selects the label at
            // position 2, so PerfTestItemLB needs at least eight entries.
            gLB_CLICKED_DR.Text = PerfTestItemLB[idx % 8].Text;
        }
        private void LB_PERF_RX1_DR0_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                // Clicks are ignored while a display thread runs, while DUT data is being opened
                // or while an automatic test is running.
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) &&
                        (Module1.gAtest_flag == 0))
                    {
                        gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;

                        rx1_perf_dr_click(0);
                        // Shows the stored result for whatever index Module1.gPerfPerTestItemIdx
                        // holds after the click handler has run.
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX1_DR1_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        gLB_CLICKED_DR.Text = LB_PERF_RX1_DR1.Text;

                        rx1_perf_dr_click(1);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX1_DR2_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        gLB_CLICKED_DR.Text = LB_PERF_RX1_DR2.Text;

                        rx1_perf_dr_click(2);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX1_DR3_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        gLB_CLICKED_DR.Text = LB_PERF_RX1_DR3.Text;

                        rx1_perf_dr_click(3);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX1_DR4_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) &&
                        (Module1.gAtest_flag == 0))
                    {
                        gLB_CLICKED_DR.Text = LB_PERF_RX1_DR4.Text;

                        rx1_perf_dr_click(4);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX1_DR5_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        gLB_CLICKED_DR.Text = LB_PERF_RX1_DR5.Text;

                        rx1_perf_dr_click(5);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX1_DR6_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        gLB_CLICKED_DR.Text = LB_PERF_RX1_DR6.Text;

                        rx1_perf_dr_click(6);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX1_DR7_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        gLB_CLICKED_DR.Text = LB_PERF_RX1_DR7.Text;

                        rx1_perf_dr_click(7);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX2_DR0_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        // RX2 items use indices 8 to 10, continuing after the eight RX1 items;
                        // unlike RX1 clicks, they leave gLB_CLICKED_DR unchanged.
                        rx2_perf_dr_click(8);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX2_DR1_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        rx2_perf_dr_click(9);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }

        private void LB_PERF_RX2_DR2_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            else
            {
                if (Module1.gDisp_thread_flag == 0)
                {
                    if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
                    {
                        rx2_perf_dr_click(10);
                        perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
                    }
                }
            }
        }
    }
}
