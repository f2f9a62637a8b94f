/*
 * Runs the tester's remote-command scripts, steps through DUT serial scripts, and puts the test
 * screens back after each kind of automatic test ends. The Run button checks the connection,
 * project and DUT, then starts a worker thread. The worker reads the loop markers into the shared
 * rwc fields, checks every line again, and then runs the lines. A line is a pause, a loop marker,
 * or a command that the command helper sends to the tester or to the DUT's serial port. Stop only
 * clears rwc.gAtest_flag, and the worker checks that flag before each line. The completion
 * handlers clear the same flags, set rwc.gRunStat back to idle where they do so, and restore
 * button images, labels and the performance parameter editors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Media;
using System.Net.Sockets;
using CefSharp.WinForms;
using CefSharp;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        #region DUT Controller Panel
        void PN_CLOSE_DUT_CTRL_Click(object sender, EventArgs e)
        {
            hide_panel(PN_UTIL_DUT_CTRL);
        }
		void BT_SHOW_RWC_RMT_TEMPLATE_Click(object sender, System.EventArgs e)
		{
			// The button text records the state. "+" means the template list is hidden, so a click
			// shows the list and changes the text to "-". The next click hides the list and
			// changes the text back to "+".
			CB_DORRIBEX5020A_USAGE_TEMPLATE.Visible = (BT_SHOW_DORRIBEX_RMT_TEMPLATE.Text.Equals("+")) ? true : false;
			BT_SHOW_DORRIBEX_RMT_TEMPLATE.Text = (BT_SHOW_DORRIBEX_RMT_TEMPLATE.Text.Equals("+")) ? "-" : "+";
		}
		/// <summary>
		/// Toggles between running and stopping the remote script. A run needs a non-empty script,
		/// a connected tester, and a project and DUT whose names are not "NONE". The button's
		/// current text decides whether this click starts or stops.
		/// </summary>
		void BT_UTIL_RMT_SEND_CMDS_Click(object sender, System.EventArgs e)
        {
            close_my_popup();
            if (RTB_SEND_CMD.Text.Length == 0)
            {
                MessageBox.Show("NO Commands");
                return;
            }
            // If the tester is not connected, one identification attempt is made first. The check
            // below reads the connection state after that attempt.
            if (rwc.gRWC5020_IsConnected == 0)
                system_con_rwc_idn();

            if (rwc.gRWC5020_IsConnected == 0)
            {
                MessageBox.Show(rwc.MSG_RWC502x_NOT_CONNECTED);
                system_setup_dorribex5020_stat_uncon();
                return;
            }

            if (rwc.gRWC5020_IsConnected == 1)
            {
                if (PrjData.PrjName.Equals("NONE"))
                {
                    MessageBox.Show("Please create or open a Project");
                    return;
                }
                if (PrjData.DutName.Equals("NONE"))
                {
                    MessageBox.Show("Please create or select a DUT");
                    return;
                }
                // The button text acts as the run state. UTIL_RUN_TEXT means idle, so this click
                // starts a run.
                if (BT_UTIL_RMT_SEND_CMDS.Text == UTIL_RUN_TEXT)
                {
                    BT_UTIL_RMT_SEND_CMDS.Text = UTIL_STOP_TEXT;
                    system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, img_btn_stop);

                    // These flags must be set before the thread starts. The worker stops at its
                    // first line if rwc.gAtest_flag is still 0.
                    rwc.gRunStat = rwc.RUNNING_RMT_CMD;
                    rwc.gProgRunningFlag = 1;
                    rwc.gAtest_flag = 1;

                    Send_Cmd_thr = new Thread(Send_Rwc_Rmt_Cmds_thrd_function);
                    Send_Cmd_thr.Start();
                    timer_stop_mon.Start();
                }
                else if (BT_UTIL_RMT_SEND_CMDS.Text == UTIL_STOP_TEXT)
                {
                    // Stopping does not end the thread. Clearing rwc.gAtest_flag makes the worker
                    // stop before its next line, and any SLEEP already in progress runs to the
                    // end.
                    BT_UTIL_RMT_SEND_CMDS.Text = UTIL_RUN_TEXT;
                    system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, img_btn_run);
                    rwc.gAtest_flag = 0;
                }
            }
        }
        /// <summary>
        /// Reads the script once to find its single loop. Later matches overwrite earlier ones, so
        /// the last START_FOR and the last END_FOR win. The count is the last space-separated word
        /// of the START_FOR line. "START_FOR 3" gives 3, a negative count gives 1, and a trailing
        /// space gives an empty word and so 1. "START_FOR" with no count leaves gFOR_ITER at 0. A
        /// count that is not a number gives 1.
        /// </summary>
        void rmt_scan_cmds_for_context()
        {
            int i = 0;
            // These values are reset so that no loop state carries over from the last run. Without
            // a START_FOR line, gFOR_ITER stays 0 and the worker never jumps back.
            rwc.gForStartIdx = 0;
            rwc.gForEndIdx = 0;
            rwc.gFOR_ITER = 0;
            rwc.gFOR_RUN_NUM = 0;

            string[] lines = RTB_SEND_CMD.Lines;
            int total_lines = lines.Length;
            for (i = 0; i < total_lines; i++)
            {
                if (lines[i].Contains("START_FOR"))
                {
                    rwc.gForStartIdx = i;
                    string[] words = lines[i].Split(" ".ToCharArray());
                    if (words.Length >= 2)
                    {
                        if (!words[words.Length - 1].Equals(""))
                        {
                            int for_iter_val;
                            if (!int.TryParse(words[words.Length - 1], out for_iter_val)) for_iter_val = 1;
                            rwc.gFOR_ITER = (for_iter_val < 0) ? 1 : for_iter_val;
                        }
                        else
                            rwc.gFOR_ITER = 1;
                    }
                }
                if (lines[i].Contains("END_FOR"))
                    rwc.gForEndIdx = i;
            }
            dorribex_ctrl_cmdr.verify_cmd_and_show_result(0);
        }
        /// <summary>
        /// Locks every main menu item and every editing control, so the script text cannot change
        /// while it runs. Only the run/stop button stays enabled, so the run can still be stopped.
        /// </summary>
        void disable_buttons_for_rmt()
        {
            gui_disable_all_main_menu();
            BT_UTIL_RMT_SEND_CMDS.Enabled = true;
            BT_UTIL_RMT_SAVE_CMD.Enabled = false;
            BT_UTIL_RMT_OPEN_FILE.Enabled = false;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = false;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = false;
            CB_DORRIBEX5020A_USAGE_TEMPLATE.Enabled = false;
            BT_UTIL_RMT_STEP_SEND.Enabled = false;
            BT_UTIL_RMT_SEND_LINE.Enabled = false;
            RTB_SEND_CMD.Enabled = false;
        }
        /// <summary>
        /// Worker thread body. It takes the script lines once, so edits made after the start do not
        /// change this run. The first pass checks every line and sends nothing if any line fails.
        /// The second pass runs the lines, including the jump back for the loop. The cleanup at the
        /// end runs after a rejected script, a stopped run and a finished run alike.
        /// </summary>
        void Send_Rwc_Rmt_Cmds_thrd_function()
        {
            rmt_scan_cmds_for_context();
            string[] lines= RTB_SEND_CMD.Lines;
            int total_line_num = lines.Length;

            string err_str = "";
            int err_cnt = 0;
            int result = 0;
            int i=0;

			// reverify error during excution
			for (i = 0; i < total_line_num; i++)
			{
				// Lines holding "D<" are checked against the DUT command table in DGRID_DUT_CMD,
				// and all other lines as tester commands. Any non-zero result counts as an error.
				if (lines[i].Contains("D<"))
					result = dorribex_ctrl_cmdr.verify_dut_cmd_2(lines[i], DGRID_DUT_CMD);
				else
					result = dorribex_ctrl_cmdr.verify_rwc_cmd_2(lines[i]);

				if (result != 0)
				{
					err_cnt++;
					// Errors are listed with 1-based numbers, so a failure on the third line shows
					// as "Err #:3".
					err_str += "Err #:" + (i + 1).ToString() + "\n";
				}
			}

			// A single bad line stops the whole run before any command goes out. The spy window
			// lists the failing lines.
			if (err_cnt != 0)
			{
				myAddText(RTB_SPY, SPY_TEXT, "Still there are some wrong commands\n" +
					"If you want to use DUT commands(D<..),\nPlease load them using DUT command mapper\n" + err_str);
			}
			else
			{
				disable_buttons_for_rmt(); // reverify end. now disable buttons

				for (i = 0; i < total_line_num; i++)  // processing lines
				{
					// This stop check runs once per line, before the line is sent. Either the Stop
					// button (rwc.gAtest_flag) or rwc.gRunStopFlag ends the run.
					if (rwc.gAtest_flag == 0 || rwc.gRunStopFlag == 1) break; // stop script
					// Shows the 0-based index of the line, which is one less than the numbering
					// used in the error list.
					SetText(LB_SENDING_LINE, "Sending:" + ((i)).ToString());

					// A line with "#" anywhere in it is treated as a comment and skipped, as is a
					// line equal to "\n".
					if (!(lines[i].Contains("#") || lines[i].Equals("\n")))
					{
						// "SLEEP 500" blocks this worker thread for 500 ms, since the last word
						// goes to Thread.Sleep as milliseconds; a last word that is not a number
						// gives no wait. The UI thread does not wait.
						if (lines[i].Contains("SLEEP"))
						{
							string[] words = lines[i].Split(" ".ToCharArray());
							if ((words.Length >= 2) && rwc.gAtest_flag != 0 && int.TryParse(words[words.Length - 1], out int sleep_ms))
								Thread.Sleep(sleep_ms);
						}
						else if (lines[i].Contains("START_FOR")) // for loop
						{
							// Prints the pass number before the loop body runs. The first pass
							// shows "-.ITER:1", because gFOR_RUN_NUM starts at 0.
							myAddText(RTB_SPY, SPY_TEXT, "-.ITER:" + ((rwc.gFOR_RUN_NUM + 1)).ToString() + "\n");
						}
						else if (lines[i].Contains("END_FOR")) // for loop
						{
						}
						else
							dorribex_ctrl_cmdr.parse_and_send_line_command(lines[i], RTB_RSP_FROM_DUT);
					}

					// for looping
					if ((rwc.gFOR_ITER > 1) && (i == (rwc.gForEndIdx - 1)))
					{
						rwc.gFOR_RUN_NUM++;
						i = (rwc.gForStartIdx - 1);
						rwc.gFOR_ITER--;
					}
				}
			}
            // Runs on every exit path, so the flags are clear and the buttons restored even when
            // the script was rejected.
            SetText(LB_SENDING_LINE, "");
            rwc.gAtest_flag = 0;
            rwc.gProgRunningFlag = 0;
            rwc.gRunStat = rwc.IDLE;
            rwc.gTimer_stop_mon_flag = 0;

            enable_buttons_after_rmt();
        }
        void PN_CLOSE_RWC_CTRL_Click(object sender, EventArgs e)
        {
            hide_panel(PN_UTIL_DORRIBEX_CTRL);
        }
        void BT_UTIL_RMT_SAVE_CMD_Click(object sender, EventArgs e)
        {
            dorribex_ctrl_cmdr.save_cmdr_file();
        }
        void BT_UTIL_RMT_OPEN_FILE_Click(object sender, EventArgs e)
        {
            dorribex_ctrl_cmdr.open_cmdr_file();
        }
        void BT_UTIL_RMT_CLEAR_CMD_Click(object sender, EventArgs e)
        {
            dorribex_ctrl_cmdr.Rtb_cmds.Clear();
        }
        /// <summary>
        /// Checks the tester script, then redraws its lines in the script's text style.
        /// </summary>
        void BT_UTIL_RMT_VERIFY_CMD_Click(object sender, EventArgs e)
        {
            dorribex_ctrl_cmdr.verify_cmd_and_show_result(0);
            set_scripter_line_color(dorribex_ctrl_cmdr);

        }

        /// <summary>
        /// Splits on "&lt;". A line starting "R&lt;" goes to the tester, and one starting "D&lt;"
        /// goes to the DUT serial port. A line with no "&lt;" is sent to the tester as it stands.
        /// For example, "D&lt;AT+VER" gives the prefix "D" and the command "AT+VER". Only the text
        /// between the first and second "&lt;" is used. Any other prefix sends nothing.
        /// </summary>
        void parse_and_send_line_command(string line_cmd, RichTextBox RTB)
        {
            if (line_cmd.Length == 0) return;

            string[] words = line_cmd.Split("<".ToCharArray());
            string cmd = "";
            if (words.Length > 1)
            {
                cmd = words[1];
                if (words[0].Equals("R"))
                {
                    rmt.query_remote_cmd(cmd);
                }
                else if (words[0].Equals("D"))
                {
                    if (serialPort_dut.IsOpen)
                    {
                        // Adds the line ending chosen by gDutCmdEolType from the helper's EOL_CHAR
                        // table.
                        cmd += dorribex_ctrl_cmdr.EOL_CHAR[dorribex_ctrl_cmdr.gDutCmdEolType];
                        // The command is echoed in brown. The color is then set to orange so that
                        // the response appended next shows differently.
                        RTB.SelectionColor = Color.Brown;
                        RTB.AppendText(cmd);
                        RTB.ScrollToCaret();
                        RTB.SelectionColor = Color.Orange;
                        SharedData.DUT_CMD = cmd; SharedData.SendDutCmd_Flag = 1;
                        try
                        {
                            string rsp = "";
                            try
                            {
                                if (cmd.Length > 0)
                                {
                                    // WriteLine also adds the port's NewLine. ReadExisting returns
                                    // only bytes already received, without waiting, so a slow
                                    // reply can leave rsp empty.
                                    serialPort_dut.WriteLine(cmd);
                                    rsp = serialPort_dut.ReadExisting();
                                }
                            }
                            catch (Exception) { rsp = ""; }

                            // Both response fields are updated even when nothing came back. If the
                            // port is closed, nothing is sent and no response field is changed.
                            SharedData.DUT_RSP = rsp; SharedData.DUT_RSP_BACK = rsp;
                            if (rsp.Length != 0)
                            {
                                RTB.AppendText(rsp);
                                RTB.ScrollToCaret();
                            }
                        }
                        catch (Exception) {}
                    }
                }
            }
            else
            {
                cmd = words[0];
                rmt.query_remote_cmd(cmd);
            }
        }
        void BT_UTIL_RMT_SEND_LINE_Click(object sender, EventArgs e)
        {
            dorribex_ctrl_cmdr.send_rwc_rmt_cmd(TB_UTIL_RMT_CMD_LINE.Text);
        }
        /// <summary>
        /// Sends the current tester line. It first moves the line counter on by one, which raises
        /// ValueChanged and brings up the next script line through ctrl_cmd_indexing_showing.
        /// </summary>
        void BT_UTIL_RMT_STEP_SEND_Click(object sender, EventArgs e)
        {
            if (TB_UTIL_RMT_CMD_LINE.Text.Equals("")) return;
            if (rwc.gRWC5020_IsConnected == 1)
            {
                if (TB_UTIL_RMT_CMD_LINE.Text.Length > 0)
                {
                    NUM_UTIL_RMT_GET_LINE.Value += 1;
                    dorribex_ctrl_cmdr.send_rwc_rmt_cmd(TB_UTIL_RMT_CMD_LINE.Text);
                }
            }
            else
                MessageBox.Show(rwc.MSG_CONNECT_RWC502x_PLEASE);
        }
        void NUM_UTIL_RMT_GET_LINE_ValueChanged(object sender, EventArgs e)
        {
            dorribex_ctrl_cmdr.ctrl_cmd_indexing_showing();
        }

        /// <summary>
        /// Adds a ready-made template after the existing script text instead of replacing it. Index
        /// 1 adds the performance template and index 2 the NST LoRa template. Any other index adds
        /// nothing.
        /// </summary>
        void CB_RWC5020A_USAGE_TEMPLATE_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CB_DORRIBEX5020A_USAGE_TEMPLATE.SelectedIndex == 1)
            {
                for (int i = 0; i < dorribex_ctrl_cmdr.RWC5020_USAGE_1_PERF_NUM; i++)
                {
                    try { RTB_SEND_CMD.AppendText(dorribex_ctrl_cmdr.RWC5020_USAGE_1_PERF[i] + "\n"); }
                    catch (Exception) { }
                }
                dorribex_ctrl_cmdr.verify_cmd_and_show_result(0);
            }
            else if (CB_DORRIBEX5020A_USAGE_TEMPLATE.SelectedIndex == 2)
            {
                for (int i = 0; i < dorribex_ctrl_cmdr.RWC5020_USAGE_2_NST_LORA_NUM; i++)
                {
                    try { RTB_SEND_CMD.AppendText(dorribex_ctrl_cmdr.RWC5020_USAGE_2_NST_LORA[i] + "\n"); }
                    catch (Exception) { }
                }
                dorribex_ctrl_cmdr.verify_cmd_and_show_result(0);
            }

        }
        #endregion

        #region DUT Script GUI
        void BT_DUT_CTRL_FILE_SAVE_Click(object sender, EventArgs e)
        {
            dut_ctrl_cmdr.save_cmdr_file();
        }
        void BT_DUT_CTRL_FILE_OPEN_Click(object sender, EventArgs e)
        {
            dut_ctrl_cmdr.open_cmdr_file();
   
        }
        void BT_CLEAR_DUT_CMD_SCR_Click(object sender, EventArgs e)
        {
            dut_ctrl_cmdr.Rtb_cmds.Clear();
        }
        /// <summary>
        /// Redraws a script box in its own text style. It reads the lines, clears the box, and
        /// writes each line back. A newline is added after every line except the last, so the line
        /// count stays the same. An empty box returns before it is cleared.
        /// </summary>
        void set_scripter_line_color(scripter myScr)
        {
            if (myScr.Rtb_cmds.Lines.Length == 0) return;

            string[] lines = myScr.Rtb_cmds.Lines;
            int i = 0, cnt = lines.Length;

            myScr.Rtb_cmds.Clear();
            for (i = 0; i < cnt; i++)
            {
				if (myScr == dorribex_ctrl_cmdr)
				{
					if (i < cnt - 1)
						myAddText(myScr.Rtb_cmds, RWC_CMD_TEXT, lines[i] + "\n");
					else
						myAddText(myScr.Rtb_cmds, RWC_CMD_TEXT, lines[i]);
					myDebug_msg("set_scripter_line_color(dorribex_ctrl_cmdr) added=" + lines[i]);
				}
				else if (myScr == dut_ctrl_cmdr)
				{
					if (i < cnt - 1)
						myAddText(myScr.Rtb_cmds, DUT_CMD_RSP_TEXT, lines[i] + "\n");
					else
						myAddText(myScr.Rtb_cmds, DUT_CMD_RSP_TEXT, lines[i]);
					myDebug_msg("set_scripter_line_color(dut_ctrl_cmdr) added=" + lines[i]);
				}
			}
		}
        /// <summary>
        /// The DUT script is checked with argument 1, while the tester script uses 0.
        /// </summary>
        void BT_UTIL_VERIFY_DUT_CMD_Click(object sender, EventArgs e)
        {
            dut_ctrl_cmdr.verify_cmd_and_show_result(1);
            set_scripter_line_color(dut_ctrl_cmdr);

        }
        void NUM_DUT_CTRL_CMD_ValueChanged(object sender, EventArgs e)
        {
            dut_ctrl_cmdr.ctrl_cmd_indexing_showing();
        }
        void BT_SEND_DUT_CTRL_CMD_Click(object sender, EventArgs e)
        {
            dut_ctrl_cmdr.send_dut_ctrl_cmd(TB_DUT_CTRL_CMD.Text, RTB_DUT_CMD_RSP);
        }

        /// <summary>
        /// Steps through the DUT script one line at a time. The counter moves on for every line.
        /// Script-control lines (#, SLEEP, START_FOR, END_FOR, or a single space) are counted but
        /// never sent to the DUT.
        /// </summary>
        void BT_SEND_DUT_CTRL_CMD_LINE_Click(object sender, EventArgs e)
        {
            if (dut_ctrl_cmdr.SerialPort.IsOpen)
            {
                if (TB_DUT_CTRL_CMD.Text.Length > 0)
                {
                    NUM_DUT_CTRL_CMD.Value += 1;
                    if (!(TB_DUT_CTRL_CMD.Text.Contains("#") || TB_DUT_CTRL_CMD.Text.Contains("SLEEP")
                        || TB_DUT_CTRL_CMD.Text.Contains("START_FOR") || TB_DUT_CTRL_CMD.Text.Contains("END_FOR")
                        || TB_DUT_CTRL_CMD.Text.Equals(" ")))
                        dut_ctrl_cmdr.send_dut_ctrl_cmd(TB_DUT_CTRL_CMD.Text, RTB_DUT_CMD_RSP);
                }
            }
            else
                MessageBox.Show("Please connect a DUT through COMPORT first");
        }
        /// <summary>
        /// Recounts the line numbers after each edit, so the step counters match the text.
        /// </summary>
        void RTB_SEND_CMD_TextChanged(object sender, EventArgs e)
        {
            dorribex_ctrl_cmdr.calc_line_num_of_script();
        }
        void RTB_DUT_CMD_WIN_TextChanged(object sender, EventArgs e)
        {
            dut_ctrl_cmdr.calc_line_num_of_script();
        }
        /// <summary>
        /// Restores the MAC script screen. It removes the "testing now" marker from each top-level
        /// tree node and sets the node colors back; each node is wrapped in its own try so one bad
        /// node does not stop the rest. BT_RUN_LINK is enabled only when the tester is connected,
        /// and not for the case of a 5021P model together with a GATE DUT type.
        /// </summary>
        void enable_buttons_after_script()
        {
            rwc.gAtest_flag = 0;
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, img_btn_run);
            SetText(BT_RUN_MAC_SCRIPT, "RUN");
            if (TREE_MAC_CMD_SCRIPT.Nodes.Count > 0)
            {
                int i = 0;
                for (i = 0; i < TREE_MAC_CMD_SCRIPT.Nodes.Count; i++)
                {
                    try { rwc.Dlg_SetTrNdText(TREE_MAC_CMD_SCRIPT, 0, i, 0, rwc.Dlg_GetTrNdText(TREE_MAC_CMD_SCRIPT, 0, i, 0).Replace(perf.PERF_TESTING_NOW_STR, "")); }
                    catch { }
                    try { appCtrl.OnUi(TREE_MAC_CMD_SCRIPT, () => TREE_MAC_CMD_SCRIPT.Nodes[i].ForeColor = Color.DarkSlateBlue); }
                    catch { }
                }
            }
            rwc.Dlg_Enable(PN_MAC_SCRIPT_EDIT, true);
            set_bt_run_mac_script_en();
            rwc.Dlg_Enable(BT_RUN_LINK,
                 (!GetText(LB_DORRIBEX5020x).Contains("5021P") || !GetText(LB_CFG_DUT_TYPE).Contains("GATE")) && (rwc.gRWC5020_IsConnected == 1));
            
            rwc.Dlg_Enable(BT_MAC_SEND, true);
        }

        /// <summary>
        /// Stamps the end time, restores the certification buttons and marks the tester idle.
        /// </summary>
        void CertiAutoTestComplete()
        {
            DateTime dt=DateTime.Now;
            get_current_time_mystr(dt.ToString());
            enable_buttons_after_certi_test();
            rwc.gAtest_flag = 0;
            rwc.gRunStat = rwc.IDLE;
        }

        /// <summary>
        /// Removes the highlight from a test item label: white background and regular font.
        /// </summary>
        void set_perf_per_test_item_unsel(Label myLB)
        {
            myLB.BackColor = Color.White;
            rwc.Dlg_SetFont(myLB, myRegFont_85);
        }
        /// <summary>
        /// Highlights a test item label with the selection color and a bold font.
        /// </summary>
        void set_perf_per_test_item_sel(Label myLB)
        {
            myLB.BackColor = SELECTED_BK_COLOR;
            rwc.Dlg_SetFont(myLB, myBoldFont_85);
        }
        /// <summary>
        /// Chooses the parameter box title from the test item index. Indices are checked against
        /// the ascending bounds for RX1, RX2, power and clock. An index at or past IDX_END_OF_CLK
        /// leaves the title unchanged. An end device takes a suffix from its class; for example,
        /// Class A with sync unchecked and an RX1 index shows "TEST PARAMETERS(RX1)".
        /// </summary>
        void set_perf_per_parambox_title(int test_item_idx)
        {
            myDebug_msg("set_perf_per_parambox_title()");
            string ed_test_type = "";
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    ed_test_type = "(PING)";
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    ed_test_type = "(RXC)";
                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    ed_test_type = "(RX1)";
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS(UL)");
            else
                SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS");

            // When idle, Class B and C end devices show their suffix for every index. The sync
            // checkbox hides the suffix for RX1 and RX2.
            if (rwc.gAtest_flag == 0)
            {
                if (GetText(LB_CFG_CLASS).Contains("Class B") || GetText(LB_CFG_CLASS).Contains("Class C"))
                    SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS" + ed_test_type);
                else
                {
                    if (test_item_idx < perf.IDX_END_OF_RX1)
                        SetText(GRB_PERF_PER_TEST_PARAM, (CK_PERF_PARAM_SYNC.Checked) ? "TEST PARAMETERS" : "TEST PARAMETERS" + ed_test_type);
                    else if (test_item_idx < perf.IDX_END_OF_RX2)
                        SetText(GRB_PERF_PER_TEST_PARAM, ((CK_PERF_PARAM_SYNC.Checked == true)) ? "TEST PARAMETERS" : "TEST PARAMETERS(RX2)");
                    else if (test_item_idx < perf.IDX_END_OF_POW)
                        SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS(POW)");
                    else if (test_item_idx < perf.IDX_END_OF_CLK)
                        SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS(CLK)");
                }
            }
            else
            {
                if (test_item_idx < perf.IDX_END_OF_RX1)
                    SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS" + ed_test_type);
                else if (test_item_idx < perf.IDX_END_OF_RX2)
                    SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS(RX2)");
                else if (test_item_idx < perf.IDX_END_OF_POW)
                    SetText(GRB_PERF_POW_TEST_PARAM, "TEST PARAMETERS(POW)");
                else if (test_item_idx < perf.IDX_END_OF_CLK)
                    SetText(GRB_PERF_CLK_TEST_PARAM, "TEST PARAMETERS(CLK)");
            }
        }
        /// <summary>
        /// Same titles, but chosen from perf.gPerfTestReportSel instead of an item index. All item
        /// highlights are cleared first, so none stays selected.
        /// </summary>
        void set_perf_per_parambox_title()
        {
            int i = 0;
            for (i = 0; i < perf.IDX_END_OF_CLK; i++)
                set_perf_per_test_item_unsel(perf.PerfTestItemLB[i]);

            string ed_test_type = "";

            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    ed_test_type = "(PING)";
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    ed_test_type = "(RXC)";
                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    ed_test_type = "(RX1)";
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS(UL)");
            else
                SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS");

            if (rwc.gAtest_flag == 0)
            {
                if (GetText(LB_CFG_CLASS).Contains("Class B") || GetText(LB_CFG_CLASS).Contains("Class C"))
                    SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS" + ed_test_type);
                else
                {
                    if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                        SetText(GRB_PERF_PER_TEST_PARAM, (CK_PERF_PARAM_SYNC.Checked) ? "TEST PARAMETERS" : "TEST PARAMETERS" + ed_test_type);
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
                        SetText(GRB_PERF_PER_TEST_PARAM, ((CK_PERF_PARAM_SYNC.Checked == true)) ? "TEST PARAMETERS" : "TEST PARAMETERS(RX2)");
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                        SetText(GRB_PERF_POW_TEST_PARAM, "TEST PARAMETERS(POW)");
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
                        SetText(GRB_PERF_CLK_TEST_PARAM, "TEST PARAMETERS(CLK)");
                }
            }
            else
            {
                if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                    SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS" + ed_test_type);
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
                    SetText(GRB_PERF_PER_TEST_PARAM, "TEST PARAMETERS(RX2)");
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                    SetText(GRB_PERF_POW_TEST_PARAM, "TEST PARAMETERS(POW)");
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
                    SetText(GRB_PERF_CLK_TEST_PARAM, "TEST PARAMETERS(CLK)");
            }
        }
        /// <summary>
        /// Fills in the RX2 frequency from the region table, but only when idle. The region index
        /// must be within the table; no selection (-1) is skipped.
        /// </summary>
        void set_rx2_freq_value_in_perf()
        {
            if (CB_LORA_REGION.SelectedIndex >= 0 && CB_LORA_REGION.SelectedIndex < perf.NUM_LORA_REGION)
            {
                myDebug_msg("set_rx2_freq_value_in_perf() called regsion_sel=" + CB_LORA_REGION.SelectedIndex.ToString() + " " + CB_LORA_REGION.Text);
                if (rwc.gAtest_flag == 0)
                {
                    rwc.Dlg_SetNumVal(NUM_PERF_RX2_FREQ, (decimal)perf.LORA_PERF_RX2_TESTING_FREQ[CB_LORA_REGION.SelectedIndex]);
                }
            }
        }
        /// <summary>
        /// Refreshes the performance editors for one test item. The matching category label is
        /// highlighted, the box title and item label are set, and the saved values are loaded by
        /// index range and DUT type. End devices have RX1, RX2, power and clock ranges; gateways
        /// have PER items below NUM_GW_PER_TEST_ITEM and the power item at that index.
        /// </summary>
        void perf_renew_test_params(Int32 items)
        {
            myDebug_msg("perf_renew_test_params()");
            // All four category labels are cleared first, so only the label matching
            // gPerfTestReportSel stays highlighted.
            LB_PERF_SENS_RX2.BackColor = Color.Transparent;
            LB_PERF_SENS_RX1.BackColor = Color.Transparent;
            LB_PERF_TX_POWER.BackColor = Color.Transparent;
            LB_PERF_ED_CLK.BackColor = Color.Transparent;


            if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                LB_PERF_SENS_RX1.BackColor = SELECTED_BK_COLOR;
            if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
                LB_PERF_SENS_RX2.BackColor = SELECTED_BK_COLOR;
            if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                LB_PERF_TX_POWER.BackColor = SELECTED_BK_COLOR;
            if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
                LB_PERF_ED_CLK.BackColor = SELECTED_BK_COLOR;

            set_perf_per_parambox_title(items);
            // items must be a valid index into perf.PerfTestItemLB.
            set_perf_per_test_item_sel(perf.PerfTestItemLB[items]);
            Int32 idx = items;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (idx < perf.IDX_END_OF_RX2)
                {
                    if (idx < perf.IDX_END_OF_RX1)
                        renew_edt_rx1_start_step_cri_from_mem();
                    else
                    {
                        renew_edt_rx2_start_step_cri_from_mem();
                        // The RX2 frequency is set after the RX2 start, step and criteria values
                        // are loaded.
                        set_rx2_freq_value_in_perf();
                    }
                    // The range checks and the start/stop power update run only after the
                    // sensitivity values are loaded.
                    check_invalid_sens_cri_range_all();
                    change_per_start_stop_pow();
                }
                else if (idx < perf.IDX_END_OF_POW)
                    set_edt_pow_value_from_testing_mem();
                else if (idx < perf.IDX_END_OF_CLK)
                {
                    set_edt_clk_value_from_testing_mem();
                    set_edt_clk_value_from_testing_mem();
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                if (idx < perf.NUM_GW_PER_TEST_ITEM)
                {
                    renew_gwt_rx1_start_step_cri_from_mem();
                    check_invalid_sens_cri_range_all();
                    change_per_start_stop_pow();
                }
                else if (idx < perf.NUM_GW_PER_TEST_ITEM + 1)
                {
                    rwc.Dlg_SetNumVal(NUM_PERF_POW_CRI_MAX_00, (decimal)perf.LORA_PERF_GW_TESTING_POW_CRI_MAX);
                    rwc.Dlg_SetNumVal(NUM_PERF_POW_CRI_MIN_00, (decimal)perf.LORA_PERF_GW_TESTING_POW_CRI_MIN);
                    rwc.Dlg_SetNumVal(NUM_PERF_TXPOW_PKT, (decimal)perf.LORA_PERF_GW_TESTING_NUM_POW_PKT);
                }
            }
            sel_perf_test_item_display_in_perftab(2);
        }

        /// <summary>
        /// Resets the counters and the run button after a performance test. gAtest_flag is cleared
        /// before perf_renew_test_params, because the titles and the RX2 frequency it sets are only
        /// updated in the idle state.
        /// </summary>
        void PerfAutoTestComplete()
        {
            DateTime dt = DateTime.Now;
            get_current_time_mystr(dt.ToString());
            enable_buttons_after_perf_test();
            gui_enable_all_buttons();
            rwc.gAtest_flag = 0;
            rwc.gRunStat = rwc.IDLE;
            perf.gPerfTestingImemCnt = 0;
            LB_PERF_TESTING_CNT.Text = "Selected : " + perf.gPerfSelectedImemCnt.ToString();
            perf_renew_test_params(perf.gPerfPerTestItemIdx);
            system_change_bt_img_to(BT_RUN_PERF_TEST, img_btn_run);
            SetText(BT_RUN_PERF_TEST, "START TEST");
        }

        /// <summary>
        /// Clears the run state and sets both FUOTA run buttons and the FUOTA settings back to
        /// idle.
        /// </summary>
        void FuotaAutoTestComplete()
        {
            DateTime dt = DateTime.Now;
            get_current_time_mystr(dt.ToString());
            gui_enable_all_buttons();
            rwc.gAtest_flag = 0;
            system_change_bt_img_to(BT_RUN_FUOTA_DORRIBEX_TEST, img_btn_run);
            system_change_bt_img_to(BT_RUN_FUOTA_CERTI_TEST, img_btn_run);
            rwc.gRunStat = rwc.IDLE;
            SetText(BT_RUN_FUOTA_CERTI_TEST, "START TEST");
            rwc.Dlg_Enable(GRB_FUOTA_CONFIG, true);
            rwc.Dlg_Enable(BT_RUN_FUOTA_CERTI_TEST, true);
        }
        /// <summary>
        /// Resets only the run state and the MAC script run button. Other buttons are left as they
        /// are.
        /// </summary>
        void ScriptAutoTestComplete()
        {
            DateTime dt = DateTime.Now;
            get_current_time_mystr(dt.ToString());
            rwc.gAtest_flag = 0;
            rwc.gRunStat = rwc.IDLE;
            SetText(BT_RUN_MAC_SCRIPT, "RUN");
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, img_btn_run);
        }
        /// <summary>
        /// After logging ends, the link button text is reset only when no script test is running. A
        /// MAC send button still showing STOP is set back to SEND and its flag cleared.
        /// </summary>
        void enable_buttons_after_logging()
        {
            gui_enable_all_buttons();
            rwc.gAtest_flag = 0;
            if (rwc.gRunStat != rwc.RUNNING_SCRIPT_TEST)
            {
                BT_RUN_LINK.Text = "START"; system_change_bt_img_to(BT_RUN_LINK, img_btn_run);
            }
            if (BT_MAC_SEND.Text.Contains("STOP"))
            {
                set_send_mac_cmd_btn_idle();
                perf.gSetMacCmd_Flag = 0;
            }
            rwc.Dlg_Enable(BT_RUN_LINK, (!GetText(LB_DORRIBEX5020x).Contains("5021P") || !GetText(LB_CFG_DUT_TYPE).Contains("GATE")) && rwc.gRWC5020_IsConnected == 1);
        }

        /// <summary>
        /// The "STOP" text set here is what enable_buttons_after_logging looks for.
        /// </summary>
        void set_send_mac_cmd_btn_wait()
        {
            BT_MAC_SEND.BackColor = Color.GreenYellow;
            SetText(BT_MAC_SEND, "STOP");
        }
        void set_send_mac_cmd_btn_idle()
        {
            BT_MAC_SEND.BackColor = Color.White;
            SetText(BT_MAC_SEND, "SEND");
            BT_MAC_SEND.Enabled = true;
        }
        /// <summary>
        /// Locks the common menu and the manufacturing controls, and shows the message flow chart
        /// while that test runs.
        /// </summary>
        void gui_disable_buttons_4_run_mfg()
        {
            gui_disable_menu_common();
            BT_UTIL_MFG_CFG.Enabled = false;
            BT_RUN_UTIL_MFG.Enabled = false;
            PN_MSG_FLOW_CHART.Visible = true;
        }
        void gui_disable_buttons_4_run_nst()
        {
            gui_disable_menu_common();
            BT_RUN_UTIL_NST.Enabled = false;
        }
        /// <summary>
        /// Re-enables everything and sets the NST run button back to its run text and image.
        /// </summary>
        void gui_enable_buttons_4_run_nst()
        {
            gui_enable_all_buttons();
            BT_RUN_UTIL_NST.Enabled = true;
            BT_RUN_UTIL_NST.Text = UTIL_RUN_TEXT;
            system_change_bt_img_to(BT_RUN_UTIL_NST, img_btn_run);
        }
        /// <summary>
        /// Locks the common menu and the LBT controls while that test runs.
        /// </summary>
        void gui_disable_buttons_4_run_lbt()
        {
            gui_disable_menu_common();
            BT_UTIL_LBT_CFG.Enabled = false;
            BT_LBT_INDI.Enabled = false;
            BT_RUN_LBT.Enabled = false;
        }
        #endregion
   }
}
