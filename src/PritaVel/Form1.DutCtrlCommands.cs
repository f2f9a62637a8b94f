/*
 * Runs the operator-facing side of the main window: sending user command scripts to the device
 * under test over its serial port, switching between certification test-case panels, keeping
 * performance graph panels centred, saving and clearing manufacturing results, and picking the
 * host network address. set_dut_ctrl_condi decides whether the DUT control pane is shown and opens
 * the DUT port when needed. BT_DUT_CTRL_RUN_SEND_Click starts Ctrl_DUT_Cmds_thrd_function on a
 * worker thread. That thread checks the script, plays it line by line and stops when
 * rwc.gAtest_flag is cleared. The popup shell talks to the port through the SharedData flags, and
 * timer_logging_dut_rsp_Tick serves those requests on the UI thread.
 */
using CefSharp;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
namespace PritaVel
{
    public partial class Form1 : Form
    {
        #region DUT CTRL SERIAL PORT AND COMMAND BLOCK
        /// <summary>
        /// Brings the DUT control pane and the port labels in line with the "send command to DUT"
        /// checkbox. With the box checked, it opens the DUT port if needed and asks for a user
        /// command file if none is loaded. With it unchecked, it only collapses the pane and
        /// refreshes the labels.
        /// </summary>
        private void set_dut_ctrl_condi()
        {
            // A hidden checkbox is forced off, so the next test reduces to its Checked state and a
            // stale check cannot show the pane.
            if (CK_SEND_CMD_2_DUT_CERTI.Visible == false)
            {
                CK_SEND_CMD_2_DUT_CERTI.Checked = false;
            }

            if (CK_SEND_CMD_2_DUT_CERTI.Checked && CK_SEND_CMD_2_DUT_CERTI.Visible)
            {
                SP_SPY.Panel2Collapsed = false;

                // A nonzero DUTShellPop_Flag means the shell is popped out in its own window, so
                // the embedded response box and its pop-out button are hidden.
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

                if (serialPort_dut.IsOpen)
                {
                    LB_DUT_PORT_NAME.Text = serialPort_dut.PortName;
                    LB_DUT_BRATE.Text = serialPort_dut.BaudRate.ToString();
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }
                else
                {
                    // Opens the port only if it is closed. The labels are then read again below,
                    // because the open attempt may fail and leave the port closed.
                    open_rs232(rwc.RS232_DUT, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                }

                if (serialPort_dut.IsOpen)
                {
                    LB_DUT_PORT_NAME.Text = serialPort_dut.PortName;
                    LB_DUT_BRATE.Text = serialPort_dut.BaudRate.ToString();
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }
                else
                {
                    // The port is still closed after the open attempt, so the labels are blanked
                    // instead of showing a stale name and baud rate.
                    LB_DUT_PORT_NAME.Text = "";
                    LB_DUT_BRATE.Text = "";
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }

                // Without a loaded user command file there is nothing to send. The flag records
                // that the command panel was reached from certification before the load dialog is
                // called.
                if (rwc.gDutCmdLoaded == 0)
                {
                    MessageBox.Show("To use specifed DUT control commands,\nLoad a your own Dut Command file."
                        + "\n\n  [SETUP] > [Control DUT] > [Load User Cmds]");
                    rwc.gJumpedFromEuCerti = 1;
                    PN_DUT_CMD.BringToFront();
                    PN_DUT_CMD.Visible = true;

                    load_dut_ctrl_file("");
                }
            }
            else
            {
                SP_SPY.Panel2Collapsed = true;
                RTB_RSP_FROM_DUT.Visible = false;
                BT_POPUP_SHELL.Visible = false;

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
        /// <summary>
        /// Overrides the user's check in two cases: on the LoRa certification tab when the SKT
        /// sub-tab is not selected, and on the performance tab when the operator label contains
        /// neither "aiot" nor "skt". Setting Checked to false raises this handler again whenever
        /// the value really changes, so set_dut_ctrl_condi may run twice.
        /// </summary>
        private void CK_SEND_CMD_2_DUT_CERTI_CheckedChanged(object sender, EventArgs e)
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI && TAB_CERTI_SUB.SelectedTab != TAB_CERTI_SKT)
                CK_SEND_CMD_2_DUT_CERTI.Checked = false;
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF &&
                GetText(LB_CFG_LORA_OP).ToLower().Contains("aiot") == false && GetText(LB_CFG_LORA_OP).ToLower().Contains("skt") == false)
                CK_SEND_CMD_2_DUT_CERTI.Checked = false;

            set_dut_ctrl_condi();
        }

        #region DuT Popup Win Control
        /// <summary>
        /// Records the left-button press point in the shared myPanelMouseDownLocation. move_pop_win
        /// reads it while the mouse moves, so the press must come before the drag.
        /// </summary>
        private void panel44_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) myPanelMouseDownLocation = e.Location;
        }
        private void panel44_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) move_pop_win(e, PN_DUT_CMD);
        }
        #endregion
        private void BT_POPUP_SHELL_Click(object sender, EventArgs e)
        {
            popup_dut_mon_shell();
        }
        /// <summary>
        /// Timer handler that serves one pending popup-shell request: it writes the queued command
        /// to the DUT, then passes back whatever reply bytes have already arrived. It also restores
        /// the embedded response box after the popup shell closes, and reads the remote PC's port
        /// when bytes wait there.
        /// </summary>
        private void timer_logging_dut_rsp_Tick(object sender, EventArgs e)
        {
            try
            {
                if (Serial_listener.IsOpen && Serial_listener.BytesToRead > 0)
                {
                    Serial_listener_DataReceived(Serial_listener, null);
                }
            }
            catch
            {
                // A port whose far end went away throws here; the next tick tries again.
            }

            if (serialPort_dut.IsOpen && CK_SEND_CMD_2_DUT_CERTI.Visible)
            {
                if (serialPort_dut.IsOpen)
                {
                    // SendDutCmd_POP_Flag is set by the popup shell and cleared here only after a
                    // read succeeds. It acts as a one-shot handshake, so each request is handled
                    // once.
                    if (SharedData.SendDutCmd_POP_Flag == 1)
                    {
                        if (SharedData.DUT_CMD_POP.Length > 0)
                        {
                            // The outgoing command is echoed in blue in the utility log only while
                            // that panel is visible. The colour is reset to black so that later
                            // text is not tinted.
                            if (PN_UTIL_DUT_CTRL.Visible == true)
                            {
                                richTextBox1.SelectionColor = Color.Blue;
                                richTextBox1.AppendText(SharedData.DUT_CMD_POP);
                                richTextBox1.ScrollToCaret();
                                richTextBox1.SelectionColor = Color.Black;
                            }

                            if (serialPort_dut.IsOpen)
                            {
                                // WriteLine appends the port's NewLine string. The buffer is then
                                // emptied so the same command is not sent again on the next tick.
                                serialPort_dut.WriteLine(SharedData.DUT_CMD_POP);
                                SharedData.DUT_CMD_POP = "";
                            }
                        }

                        string rxData = "";
                        try
                        {
                            // ReadExisting returns only bytes already buffered. A reply that
                            // arrives later is picked up by a later request, not by this one.
                            rxData = serialPort_dut.ReadExisting();
                            SharedData.DUT_RSP = rxData;
                        }
                        catch
                        {
                            // If the read fails, the method returns with the flag still set, so
                            // the next tick tries the same request again.
                            return;
                        }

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

            // The popup shell raises DUTShellPopClosed_Flag when it closes. Clearing it here makes
            // the restore of the embedded box and the relayout run only once.
            if (SharedData.DUTShellPopClosed_Flag == 1)
            {
                SharedData.DUTShellPopClosed_Flag = 0;
                RTB_RSP_FROM_DUT.Visible = true;
                BT_POPUP_SHELL.Visible = true;
                resize_spy_dut_ctrl();
            }
        }
        /// <summary>
        /// Locks the menus and every script-editing and port button while a script runs. The run
        /// button is the one exception: it stays enabled because it now serves as the stop button.
        /// </summary>
        private void disable_buttons_for_dut_ctrl()
        {
            gui_disable_all_main_menu();

            BT_UTIL_RMT_SEND_CMDS.Enabled = false;
            BT_UTIL_RMT_SAVE_CMD.Enabled = false;
            BT_UTIL_RMT_OPEN_FILE.Enabled = false;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = false;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = false;
            CB_DORRIBEX5020A_USAGE_TEMPLATE.Enabled = false;
            BT_UTIL_RMT_STEP_SEND.Enabled = false;
            BT_UTIL_RMT_SEND_LINE.Enabled = false;
            BT_DUT_CTRL_RUN_SEND.Enabled = true;
            BT_CLEAR_DUT_CMD_SCR.Enabled = false;
            BT_CON_DUT_RS232.Enabled = false;
            BT_SHOW_DUT_CMD.Enabled = false;
            BT_DUT_CTRL_FILE_SAVE.Enabled = false;
            BT_DUT_CTRL_FILE_OPEN.Enabled = false;
            BT_SEND_DUT_CTRL_CMD.Enabled = false;
            BT_SEND_DUT_CTRL_CMD_LINE.Enabled = false;
            RTB_SEND_CMD.Enabled = false;
        }
        /// <summary>
        /// Worker-thread body that plays the DUT command script in three passes. It first counts
        /// invalid lines, then finds the loop count and the END_FOR position, then sends each line
        /// in order. A script with errors is rejected before anything is sent.
        /// </summary>
        private void Ctrl_DUT_Cmds_thrd_function()
        {
            string[] cmds;
            int total_line_num = 0;
            int i;
            int cmd_err_num = 0;
            int for_matched_num = 0;

            cmds = RTB_DUT_CMD_WIN.Lines;
            total_line_num = cmds.Length;

            i = 0;
            // Lines are checked against the DGRID_DUT_CMD table only when a user command file is
            // loaded. Otherwise cmd_err_num stays 0 and the script runs without checks.
            for (i = 0; i < total_line_num; i++)
            {
                if (rwc.gDutCmdLoaded == 1)
                {
                    if (dut_ctrl_cmdr.verify_dut_cmd(cmds[i], DGRID_DUT_CMD) != 0)
                    {
                        cmd_err_num++;
                    }
                }
            }

            for_matched_num = 0;
            i = 0;
            for (i = 0; i < total_line_num; i++)
            {
                // The loop count is the last space-separated token of a START_FOR line. Example:
                // "START_FOR 3" gives gFOR_ITER 3 with the loop enabled. A non-numeric token, or a
                // value below 1, disables looping and sets the count to 1.
                if (cmds[i].Contains("START_FOR"))
                {
                    rwc.gForStartIdx = i;
                    string[] for_cmds;
                    for_cmds = cmds[i].Split(" ".ToCharArray());
                    if (for_cmds.Length >= 2)
                    {
                        try
                        {
                            // This first parse only tests whether the token is numeric. The value
                            // is parsed again below to store it.
                            int.Parse(for_cmds[for_cmds.Length - 1]);
                            for_matched_num = 1;
                        }
                        catch (Exception)
                        {
                            for_matched_num = 0;
                            rwc.gFOR_ITER = 1;
                        }

                        if (for_matched_num == 1)
                        {
                            try
                            {
                                rwc.gFOR_ITER = int.Parse(for_cmds[for_cmds.Length - 1]);
                                for_matched_num = 1;
                                if (rwc.gFOR_ITER < 1)
                                {
                                    rwc.gFOR_ITER = 1;
                                    for_matched_num = 0;
                                }
                            }
                            catch (Exception)
                            {
                                for_matched_num = 0;
                                rwc.gFOR_ITER = 1;
                            }
                        }
                    }
                }

                // Only the last END_FOR line's index is kept. The loop-back test below compares
                // against it.
                if (cmds[i].Contains("END_FOR"))
                {
                    rwc.gForEndIdx = i;
                }
            }

            if (cmd_err_num == 0)
            {
                disable_buttons_for_dut_ctrl();
            }
            else
            {
                enable_buttons_after_dut_ctrl();
                MessageBox.Show("Total command lines:" + total_line_num.ToString() + "\nBut, still there are some errors"
                    + "\nPlease fix commands");
                rwc.gAtest_flag = 0;
                rwc.gProgRunningFlag = 0;
                Send_Cmd_thr.Abort();
                return;
            }

            rwc.gAtest_flag = 1;
            rwc.gFOR_RUN_NUM = 0;
            i = 0;
            for (i = 0; i < total_line_num; i++)
            {
                // Checked before every line, so a stop request (gAtest_flag cleared by the button)
                // or gRunStopFlag ends the run at the next line, not in the middle of a send.
                if (rwc.gAtest_flag == 0 || rwc.gRunStopFlag == 1)
                {
                    break;
                }

                // Any line containing "#" anywhere is treated as a comment and skipped completely.
                if (cmds[i].Contains("#") == false && cmds[i].Equals("\n") == false)
                {
                    // "SLEEP n" blocks this worker thread for n milliseconds, with n taken as the
                    // last token after trailing spaces are trimmed; a value that is not a number
                    // gives no wait. The UI thread keeps running.
                    if (cmds[i].Contains("SLEEP"))
                    {
                        string[] sleep_cmds;
                        sleep_cmds = cmds[i].Trim().Split(" ".ToCharArray());
                        if (sleep_cmds.Length >= 2)
                        {
                            if (rwc.gAtest_flag != 0)
                            {
                                int sleep_val;
                                int.TryParse(sleep_cmds[sleep_cmds.Length - 1], out sleep_val);
                                Thread.Sleep(sleep_val);
                            }
                        }
                    }
                    else if (cmds[i].Contains("START_FOR") || cmds[i].Contains("END_FOR"))
                    {
                        // Loop markers send nothing to the DUT. START_FOR only logs the pass
                        // number, e.g. "-->ITER:1" on the first pass.
                        if (cmds[i].Contains("START_FOR"))
                        {
                            myAddText(RTB_DUT_CMD_RSP, DUT_CMD_RUN_TEXT, "-->ITER:" + (rwc.gFOR_RUN_NUM + 1).ToString() + "\n");
                        }
                    }
                    else if (cmds[i].Length > 0)
                    {
                        dut_ctrl_cmdr.send_dut_ctrl_cmd(cmds[i], RTB_DUT_CMD_RSP);
                    }
                }

                // On the line just before END_FOR, while passes remain, i is set to gForStartIdx -
                // 1 so the loop's i++ resumes at gForStartIdx. With a count of 3, the jump happens
                // at 3→2 and at 2→1, which gives three passes in total.
                if (for_matched_num == 1 && rwc.gFOR_ITER > 1 && i == rwc.gForEndIdx - 1)
                {
                    rwc.gFOR_RUN_NUM++;
                    i = rwc.gForStartIdx - 1;
                    rwc.gFOR_ITER--;
                }
            }

            // Clears the running flags, hands the final cleanup to timer_stop_mon, and unlocks the
            // buttons.
            rwc.gAtest_flag = 0;
            rwc.gProgRunningFlag = 0;
            rwc.gRunStat = rwc.RUNNING_DUT_CMD;
            appCtrl.OnUi(this, timer_stop_mon.Start);
            enable_buttons_after_dut_ctrl();


        }
        /// <summary>
        /// Start/stop toggle chosen by the button text. Run requires a non-empty script, an open
        /// DUT port, and a project and DUT name other than "NONE". It then starts the worker
        /// thread.
        /// </summary>
        private void BT_DUT_CTRL_RUN_SEND_Click(object sender, EventArgs e)
        {
            close_my_popup();

            if (RTB_DUT_CMD_WIN.Text.Length == 0)
            {
                MessageBox.Show("NO Commands");
                return;
            }

            if (serialPort_dut.IsOpen == false)
            {
                MessageBox.Show("Connect serial port to DUT");
                return;
            }

            if (serialPort_dut.IsOpen)
            {
                if (PrjData.PrjName.Equals("NONE"))
                {
                    MessageBox.Show("You have to create or open a Project");
                    return;
                }

                if (PrjData.DutName.Equals("NONE"))
                {
                    MessageBox.Show("You have to create a DUT name");
                    return;
                }

                if (BT_DUT_CTRL_RUN_SEND.Text == UTIL_RUN_TEXT)
                {
                    system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, img_btn_stop);
                    BT_DUT_CTRL_RUN_SEND.Text = UTIL_STOP_TEXT;
                    rwc.gRunStat = rwc.RUNNING_DUT_CMD;

                    rwc.gProgRunningFlag = 1;
                    Send_Cmd_thr = new Thread(Ctrl_DUT_Cmds_thrd_function);
                    Send_Cmd_thr.Start();
                }
                else if (BT_DUT_CTRL_RUN_SEND.Text == UTIL_STOP_TEXT)
                {
                    // Stop only clears gAtest_flag. The worker finishes its current line and exits
                    // at its next check, and timer_stop_mon handles the rest of the cleanup.
                    system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, img_btn_stop);
                    BT_DUT_CTRL_RUN_SEND.Text = UTIL_RUN_TEXT;
                    rwc.gAtest_flag = 0;
                    timer_stop_mon.Start();
                }
            }
        }
        #endregion
        /// <summary>
        /// Centres each graph panel horizontally in PN_GRAPH_BACK, pinned to the top. Example: a
        /// back width of 800 and a panel width of 600 give x = 400 - 300 - 1 = 99.
        /// </summary>
        private void set_perf_graph_pn_loc()
        {
            PN_DRAW_PER.Location = new Point(PN_GRAPH_BACK.Size.Width / 2 - PN_DRAW_PER.Size.Width / 2 - 1, 0);
            PN_GRAPH_POW.Location = new Point(PN_GRAPH_BACK.Size.Width / 2 - PN_GRAPH_POW.Size.Width / 2 - 1, 0);
            PN_DRAW_CLK_SHIFT.Location = new Point(PN_GRAPH_BACK.Size.Width / 2 - PN_DRAW_CLK_SHIFT.Size.Width / 2 - 1, 0);
        }
        private void PN_GRAPH_BACK_SizeChanged(object sender, EventArgs e)
        {
            set_perf_graph_pn_loc();
        }
        private void CK_TPOW_AUTOSCALE_CheckedChanged(object sender, EventArgs e)
        {
            refresh_tpow_graphs();
        }

        private void BT_TEST_Click(object sender, EventArgs e)
        {
        }

        private void GR_MAC_CMD_EDIT_Enter(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Certification test-case buttons are ignored while a test runs. The LoRaWAN 1.0.4 Class
        /// A/B/C setting picks the sub-tab. Only Class A brings up panel 0 and sets the test-case
        /// index, and the summary table is refreshed in every case.
        /// </summary>
        private void BT_CERT_104_2_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
            {
                return;
            }

            if (GetText(CB_LORAWAN_VER).Contains("1.0.4") && GetText(LB_CFG_CLASS).Contains("Class A"))
            {
                PN_CERT_104_2.BringToFront();
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
                rwc.gCert104_TC_Sel = 0;
                set_cert_btn_color();
            }
            else if (GetText(CB_LORAWAN_VER).Contains("1.0.4") && GetText(LB_CFG_CLASS).Contains("Class B"))
            {
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_CLS_B;
            }
            else if (GetText(CB_LORAWAN_VER).Contains("1.0.4") && GetText(LB_CFG_CLASS).Contains("Class C"))
            {
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_CLS_C;
            }

            show_cert_summary_table();
        }

        private void BT_CERT_104_5_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
            {
                return;
            }

            // Acts only on the all-test-case sub-tab. It sets gCert104_TC_Sel to 1; the
            // neighbouring buttons use 2 and 3, and the 1.0.4 button uses 0.
            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
            {
                PN_CERT_104_5.BringToFront();
                rwc.gCert104_TC_Sel = 1;
                set_cert_btn_color();
                show_cert_summary_table();
            }
        }

        private void BT_CERT_104_6_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
            {
                return;
            }

            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
            {
                PN_CERT_104_6.BringToFront();
                rwc.gCert104_TC_Sel = 2;
                set_cert_btn_color();
                show_cert_summary_table();
            }
        }

        private void BT_CERT_104_APACK_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 1)
            {
                return;
            }

            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
            {
                PN_CERT_104_APACK.BringToFront();
                rwc.gCert104_TC_Sel = 3;
                set_cert_btn_color();
                show_cert_summary_table();
            }
        }

        /// <summary>
        /// Applies a tree check change to the current selective certification control, then copies
        /// its total estimated time to the display. Returns early when no control is selected.
        /// </summary>
        private void ch_tree_sub_chkbox(TreeView myTr, TreeViewEventArgs e)
        {
            certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);
            if (myCert == null)
            {
                myDebug_msg("ch_tree_sub_chkbox() myCert==null");
                return;
            }

            // gCertChkChanged is a reentry guard. A call that arrives while a change is being
            // applied returns at once, and the flag is cleared only after all steps finish.
            if (rwc.gCertChkChanged == 1)
            {
                return;
            }
            rwc.gCertChkChanged = 1;

            // The last argument is true only for the Apack and Edur certification controls.
            if (myCert == myCertRgApack || myCert == myCertRgEdur)
                myCert.cert_chk_item_act(e, myTr, LB_CFG_LORA_VER.Text, LB_CFG_REGION.Text, CB_OTAA_ABP.Text, CK_CERT_ADR.Checked, CK_CERT_OPT_DR.Checked, true);
            else
                myCert.cert_chk_item_act(e, myTr, LB_CFG_LORA_VER.Text, LB_CFG_REGION.Text, CB_OTAA_ABP.Text, CK_CERT_ADR.Checked, CK_CERT_OPT_DR.Checked, false);

            // For these three trees, the first node is reset and testing item 1 is forced on after
            // every change.
            if (myTr == TREE_CERTI_ALL_TC || myTr == TREE_CERTI_CLS_B_TC || myTr == TREE_CERTI_EDUR_TC)
            {
                set_cert_tree_first_node();
                myCert.ck_testing_items[1] = true;
            }

            rwc.gTotalEstTime = myCert.TotalEstTime;

            UpdateEstTimeInfo();

            // Resets the text zoom to 1. Setting Value raises NUM_TEXT_ZOOM_ValueChanged when the
            // value changes.
            NUM_TEXT_ZOOM.Value = 1;

            rwc.gCertChkChanged = 0;
        }

        private void BT_CERTI_CLS_B_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_CLS_B_TC);
        }

        private void BT_CERTI_CLS_C_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_CLS_C_TC);
        }

        private void BT_CERTI_ALL_ALL_RETX_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_ReTX_TC);
        }

        private void BT_CERTI_ALL_ALL_SIMIL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_SIMIL_TC);
        }

        private void BT_CERTI_ALL_APACK_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_APACK_TC);
        }

        #region NETWORK SERVER TEST

        private void CB_NST_IMPLICIT_HD_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();
            setup_cfg_win_params_and_pos();
        }

        private void BT_SYNC_NST_Click(object sender, EventArgs e)
        {
            if (rwc.gRWC5020_IsConnected != 0)
            {
                send_nst_cmds_ato_params();
            }
        }
        /// <summary>
        /// Implicit header ON keeps bandwidth selectable for any spreading factor. Otherwise SF
        /// "ANY" forces bandwidth to the first entry and locks it. Every branch then applies the
        /// parameters.
        /// </summary>
        private void CB_MFG_SF_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CB_NST_IMPLICIT_HD.Text.Contains("ON"))
            {
                CB_MFG_BW.Enabled = true;
                changed_nst_params();
            }
            else if (CB_MFG_SF.Text.Contains("ANY"))
            {
                CB_MFG_BW.SelectedIndex = 0;
                CB_MFG_BW.Enabled = false;
                changed_nst_params();
            }
            else
            {
                CB_MFG_BW.Enabled = true;
                changed_nst_params();
            }
        }
        #endregion
        /// <summary>
        /// Zooms in 0.1 at a time while below Maximum. Setting Value also raises
        /// NUM_TEXT_ZOOM_ValueChanged, so set_text_zoom runs from there as well.
        /// </summary>
        private void BT_TEXT_SCL_INC_Click(object sender, EventArgs e)
        {
            if (NUM_TEXT_ZOOM.Value < NUM_TEXT_ZOOM.Maximum)
            {
                NUM_TEXT_ZOOM.Value = NUM_TEXT_ZOOM.Value + 0.1M;
                set_text_zoom();
            }
        }
        private void BT_TEXT_SCL_DEC_Click(object sender, EventArgs e)
        {
            if (NUM_TEXT_ZOOM.Value > NUM_TEXT_ZOOM.Minimum)
            {
                NUM_TEXT_ZOOM.Value = NUM_TEXT_ZOOM.Value - 0.1M;
                set_text_zoom();
            }
        }
        #region PRIVATE PERF CONFIG WINDOW
        /// <summary>
        /// The title panel, its label and label504 all drag the same config window. Each records
        /// the press point for move_pop_win.
        /// </summary>
        private void PN_CONFIG_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) myPanelMouseDownLocation = e.Location;
        }
        private void PN_CONFIG_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) move_pop_win(e, PN_PERF_TEST_CONFIG);
        }
        private void LB_CONFIG_TITLE_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) myPanelMouseDownLocation = e.Location;
        }
        private void LB_CONFIG_TITLE_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) move_pop_win(e, PN_PERF_TEST_CONFIG);
        }
        #endregion
        private void label504_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) myPanelMouseDownLocation = e.Location;
        }
        private void label504_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) move_pop_win(e, PN_PERF_TEST_CONFIG);
        }
        private void CK_SHOW_LOCAL_IP_ON_APP_CheckedChanged(object sender, EventArgs e)
        {
            set_form_title_text();
        }

        /// <summary>
        /// Several resize events all pin the splitter at 25 pixels, so the header row keeps its
        /// height whatever resize happens.
        /// </summary>
        private void SPT_MFG_RESULT_Resize(object sender, EventArgs e)
        {
            SPT_MFG_RESULT.SplitterDistance = 25;
        }
        private void SPT_MFG_RESULT_SizeChanged(object sender, EventArgs e)
        {
            SPT_MFG_RESULT.SplitterDistance = 25;
        }

        private void SPT_MFG_RESULT_Panel1_SizeChanged(object sender, EventArgs e)
        {
            SPT_MFG_RESULT.SplitterDistance = 25;
        }
        private void SPT_MFG_LINK_MSG_SizeChanged(object sender, EventArgs e)
        {
            SPT_MFG_LINK_MSG.SplitterDistance = 25;
        }
        private void SPT_MFG_LINK_MSG_Panel1_SizeChanged(object sender, EventArgs e)
        {
            SPT_MFG_LINK_MSG.SplitterDistance = 25;
        }

        /// <summary>
        /// Copies the five channel-mask spinners into the region's saved masks and relists the
        /// channels. A gateway always saves. An end device saves only in 64-channel or 32-channel
        /// group-2 mode, and otherwise nothing changes.
        /// </summary>
        private void save_ul_ch_mask_and_listup_ch_after_mask_changed()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // Regions are matched by substring in the order US, AU, CN, and the first match
                // wins. Each spinner value is cast to ushort to form one 16-bit mask word.
                if (LB_CFG_REGION.Text.Contains("US"))
                {
                    perf.gChMask_US_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    perf.gChMask_US_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    perf.gChMask_US_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    perf.gChMask_US_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                    perf.gChMask_US_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("AU"))
                {
                    perf.gChMask_AU_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    perf.gChMask_AU_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    perf.gChMask_AU_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    perf.gChMask_AU_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                    perf.gChMask_AU_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    save_ed_ch_mask_val_cn();
                }

                update_ch_list_ato_region_in_cfg_win();
            }
            else
            {
                if (CK_ED_64CH.Checked == true || CK_ED_32CH_GR2.Checked == true)
                {
                    if (LB_CFG_REGION.Text.Contains("US"))
                    {
                        perf.gChMask_US_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                        perf.gChMask_US_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                        perf.gChMask_US_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                        perf.gChMask_US_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                        perf.gChMask_US_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("AU"))
                    {
                        perf.gChMask_AU_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                        perf.gChMask_AU_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                        perf.gChMask_AU_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                        perf.gChMask_AU_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                        perf.gChMask_AU_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                    }
                    else if (LB_CFG_REGION.Text.Contains("CN"))
                    {
                        save_ed_ch_mask_val_cn();
                    }
                    update_ch_list_ato_region_in_cfg_win();
                }
            }
        }

        private void NUM_CH_MASK_0_ValueChanged(object sender, EventArgs e)
        {
            save_ul_ch_mask_and_listup_ch_after_mask_changed();
        }

        /// <summary>
        /// Parameters are saved only when no test is running, so changes made during a run are not
        /// stored.
        /// </summary>
        private void NUM_PERF_SENS_TARGET_PER_ValueChanged(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 0) save_prv_perf_params();
        }
        /// <summary>
        /// Applies only while the graph is expanded (the "▲" button text). The splitter is held at
        /// 240 pixels or more, that height is saved, and the visible graph panels are redrawn at
        /// the new size.
        /// </summary>
        private void SPT_PERF_REPORT_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (BT_EXPAND_PER_GRAPH.Text.Equals("▲"))
            {
                if (SPT_PERF_REPORT.SplitterDistance < 240) SPT_PERF_REPORT.SplitterDistance = 240;
                perf.gGraph_hight = SPT_PERF_REPORT.SplitterDistance;

                if (PN_DRAW_PER.Visible) PN_DRAW_PER.Invalidate();
                if (PN_DRAW_TPOW_CHIDX.Visible) PN_DRAW_TPOW_CHIDX.Invalidate();
                if (PN_DRAW_TPOW_PIDX.Visible) PN_DRAW_TPOW_PIDX.Invalidate();
                if (PN_DRAW_CLK_SHIFT.Visible) PN_DRAW_CLK_SHIFT.Invalidate();
            }
        }
        private void PN_CLASS_C_PER_WARN_CLOSE_Click(object sender, EventArgs e)
        {
            hide_class_c_warning();
        }
        private void BT_CLASS_C_PER_WARN_CLOSE_Click(object sender, EventArgs e)
        {
            hide_class_c_warning();
        }
        /// <summary>
        /// Writes the manufacturing grid as RTF. Each row holds cells 0 to nst.MFG_VRD_POS, each
        /// cell preceded by a tab, and ends with a newline. Example: with MFG_VRD_POS 3, each row
        /// gets four tab-led cells. An empty grid writes no file, and save errors are shown in a
        /// message box.
        /// </summary>
        private void BT_SAVE_MFG_DATA_Click(object sender, EventArgs e)
        {
            close_my_popup();

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Log Files|*.rtf";
            saveFileDialog1.Title = "Save MFG result";

            int i = 0;
            int j = 0;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                RichTextBox rr = new RichTextBox();

                if (DGRID_MFG.Rows.Count != 0)
                {
                    for (i = 0; i < DGRID_MFG.Rows.Count; i++)
                    {
                        for (j = 0; j < (nst.MFG_VRD_POS + 1); j++)
                        {
                            rr.AppendText("\t" + DGRID_MFG.Rows[i].Cells[j].Value.ToString());
                        }
                        rr.AppendText("\n");
                    }
                    try
                    {
                        rr.SaveFile(saveFileDialog1.FileName, RichTextBoxStreamType.RichText);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Save failed: " + ex.Message);
                    }
                }
            }

        }

        private void BT_CLEAR_MFG_RESULT_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Would you delete all test result?", "CONFIRM",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == result)
            {
                // Resets the sequence counter along with the rows, so numbering starts again for
                // new results.
                rwc.gMfgSeqNum = 0;
                DGRID_MFG.Rows.Clear();
            }
        }
        
        /// <summary>
        /// Finds the IPv4 address whose adapter description and address both appear in the chosen
        /// combo text. Only adapters that are up and are Ethernet or Wi-Fi are searched. The match
        /// becomes the host adapter and address, and is applied with system_set_ip; if several
        /// match, the last one found wins.
        /// </summary>
        private void CB_SERVER_IP_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if ((adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    || (adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                {
                    IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
                    foreach (UnicastIPAddressInformation ip in adapterProperties.UnicastAddresses)
                    {
                        if ((CB_SERVER_IP.Text.Contains(adapter.Description)) && CB_SERVER_IP.Text.Contains(ip.Address.ToString()) && ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            rmt.gHostAdapt = adapter;
                            rmt.gHostIpProp = ip;
                            rmt.gHostNIC_NAME = rmt.gHostAdapt.Description;
                            rmt.gHostNIC_IP = rmt.gHostIpProp.Address.ToString();
                            system_set_ip();
                        }
                    }
                }
            }
        }
        private void LB_DUT_PORT_Click(object sender, EventArgs e)
        {
            PN_DUT_PORT_CFG.Visible = true;
        }

        private void regional_params_valueChanged(object sender, EventArgs e)
        {
        }
        private void PN_CLOSEBOX_GW_IP_Click(object sender, EventArgs e)
        {
            PN_GW_IP_CFG.Visible = false;
        }
        /// <summary>
        /// The address is applied again on every value change and on each key down, press and up
        /// event, so a single keystroke calls system_set_ip several times.
        /// </summary>
        private void NUM_IP_ValueChanged(object sender, EventArgs e)
        {
            system_set_ip();
        }
        private void NUM_IPA_KeyDown(object sender, KeyEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_KeyUp(object sender, KeyEventArgs e)
        {
            system_set_ip();
        }
        /// <summary>
        /// Selects all the text in the spinner, so typing after focus replaces the whole number
        /// instead of adding digits to it.
        /// </summary>
        private void sel_num_all_text(NumericUpDown myNum)
        {
            myNum.Select(0, myNum.Text.Length);
        }
        private void NUM_IPA_Enter(object sender, EventArgs e)
        {
            sel_num_all_text((NumericUpDown)sender);
        }

        private void NUM_TEXT_ZOOM_ValueChanged(object sender, EventArgs e)
        {
            set_text_zoom();
        }

        /// <summary>
        /// Double-click resets the zoom to 1.
        /// </summary>
        private void NUM_TEXT_ZOOM_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            NUM_TEXT_ZOOM.Value = 1;
            set_text_zoom();
        }
    }
}
