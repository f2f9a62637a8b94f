/*
 * Routes text from any thread into the form's rich text boxes and status fields, and wraps the
 * remote command query with typed helpers. SetText is the single entry point: a numeric flag
 * selects the target control, and some targets are colored by keywords in the text before it is
 * appended. The send and get helpers build command strings from native strings and numbers, pass
 * them to query_remote_cmd, and turn failures into empty strings or zeros. The rest adapts the UI
 * to the connected equipment: power limits, gain lists, step resolution, manual menu entries,
 * clock fields and connection status.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Appends text and keeps the newest line in view. Every logging branch of SetText goes
        /// through this helper, so changing it changes scrolling for all of them.
        /// </summary>
        private void add_rtb_text_and_scroldown(RichTextBox RTB, String text)
        {
            // AppendText adds at the end no matter where the caret is. Any SelectionColor set just
            // before the call is what the new text is drawn in.
            RTB.AppendText(text);
            //Autoscroll
            RTB.SelectionStart = RTB.Text.Length;
            // Placing the caret at the end and then calling ScrollToCaret is what makes the box
            // scroll; moving the caret alone does not scroll.
            RTB.ScrollToCaret();
        }
        /// <summary>
        /// Moves the caret to the end like the helper above but never scrolls, so the user keeps
        /// their view while text is added below it.
        /// </summary>
        private void add_rtb_text_no_scroll(RichTextBox RTB, String text)
        {
            RTB.AppendText(text);
            RTB.SelectionStart = RTB.Text.Length;
        }
        /// <summary>
        /// Must be callable from worker threads. The flag picks the target: 2000 and 2001 are
        /// tested as they are, and any other flag has 1000 taken off and is matched in the switch.
        /// For example, flag 1012 becomes case 12 and flag 1105 becomes case 105. Flags that match
        /// nothing, such as 500 (giving -500), fall to default and are dropped without an error.
        /// </summary>
        private void SetText(int flag, string str)
        {
            String str2 = null;
            // The check is made on richTextBox1 but the call is marshalled through the form. Both
            // belong to the same UI thread, so either one tells whether the caller is on it.
            if (this.richTextBox1.InvokeRequired)
            {
                SetTextDelegate d = new SetTextDelegate(SetText);
                object[] objArray1 = new object[] { flag, str };
                // Invoke blocks the worker until the UI thread has run SetText again with the same
                // arguments, which then takes the else branch.
                this.Invoke(d, objArray1);
            }
            else
            {
                int local1 = flag;
                str2 = str;
                int local2 = local1;

                // These two flags are checked before the subtraction because 2000 - 1000 = 1000
                // would land in the 1000s range of the switch, which is outside every case.
                if (local2 == 2000)
                {
                    add_rtb_text_and_scroldown(RTB_TMP, str2);
                }
                else if (local2 == 2001)
                {
                    add_rtb_text_and_scroldown(RTB_SUMMARY, str2);
                }
                else
                {
                    // Cases are flag minus 1000. Each case writes to a different control, so
                    // adding a target means choosing an offset that is not already listed below.
                    switch (local2 - 1000)
                    {
                        case 0:
                            add_rtb_text_and_scroldown(richTextBox1, str2);
                            break;
                        // Case 1 replaces the status text rather than appending to it, so only the
                        // latest message stays visible.
                        case 1:
                            TB_STATUS.Text = str;
                            break;
                        // Offsets listed here are accepted but do nothing. To route a new flag
                        // into one of them, it must be moved out of this list first.
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                        case 13:
                        case 14:
                        case 17:
                        case 18:
                        case 26:
                        case 30:
                        case 31:
                        case 32:
                        case 33:
                        case 34:
                        case 35:
                        case 36:
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                        case 41:
                        case 42:
                        case 43:
                        case 44:
                        case 45:
                        case 46:
                        case 47:
                        case 48:
                        case 49:
                        case 50:
                        case 51:
                        case 52:
                        case 53:
                        case 54:
                        case 55:
                        case 56:
                        case 57:
                        case 58:
                        case 59:
                        case 60:
                        case 61:
                        case 62:
                        case 63:
                        case 64:
                        case 65:
                        case 66:
                        case 67:
                        case 68:
                        case 69:
                        case 70:
                        case 71:
                        case 72:
                        case 73:
                        case 74:
                        case 75:
                        case 76:
                        case 77:
                        case 78:
                        case 79:
                        case 80:
                        case 81:
                        case 82:
                        case 83:
                        case 84:
                        case 85:
                        case 86:
                        case 87:
                        case 88:
                        case 89:
                        case 90:
                        case 91:
                        case 92:
                        case 93:
                        case 94:
                        case 95:
                        case 96:
                        case 97:
                        case 98:
                        case 99:
                        case 100:
                        case 102:
                            break;
                        // The spy log is written only while gLinkMessageLog_Flag is 0. Any other
                        // value mutes every caller that uses flag 1012, including the command and
                        // reply echoes from query_rwc_uart.
                        case 12:
                            if (Module1.gLinkMessageLog_Flag == 0)
                            {
                                add_rtb_text_and_scroldown(RTB_SPY, str2);
                            }
                            break;
                        // Case 15 writes the same text twice, to the scratch box and to the main
                        // log.
                        case 15:
                            add_rtb_text_and_scroldown(RTB_TMP, str2);
                            add_rtb_text_and_scroldown(richTextBox1, str2);
                            break;
                        case 16:
                            // After the text is appended, the box is trimmed against the current
                            // value of NUM_LINK_MAX_LINE, so lowering that control shortens the
                            // log on the next message.
                            add_rtb_text_and_scroldown(RTB_LOG, str2);
                            Module1.limit_rtb_lines(RTB_LOG, (int)NUM_LINK_MAX_LINE.Value);
                            break;
                        // The first match wins. "START_FOR" is tested before "#", so "# START_FOR"
                        // turns orange, while "# END_FOR" turns lavender because "#" is tested
                        // before "END_FOR". Text matching no keyword is blue.
                        case 19:
                            #region DUT_RSP_COLOR
                            if (str2.Contains("START_FOR"))
                            {
                                Color CmdColor = Color.Orange;
                                RTB_DUT_CMD_WIN.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("#"))
                            {
                                Color CmdColor = Color.Lavender;
                                RTB_DUT_CMD_WIN.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("END_FOR"))
                            {
                                Color CmdColor = Color.Orange;
                                RTB_DUT_CMD_WIN.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("SLEEP"))
                            {
                                Color CmdColor = Color.DimGray;
                                RTB_DUT_CMD_WIN.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("->ITER"))
                            {
                                Color CmdColor = Color.Green;
                                RTB_DUT_CMD_WIN.SelectionColor = CmdColor;
                            }
                            else
                            {
                                Color CmdColor = Color.Blue;
                                RTB_DUT_CMD_WIN.SelectionColor = CmdColor;
                            }
                            // The color was set while the caret was at the end after the previous
                            // append, so it applies only to this appended line.
                            add_rtb_text_and_scroldown(RTB_DUT_CMD_WIN, str2);
                            #endregion
                            break;
                        // Command prefixes are tested before comment and loop markers. A
                        // commented-out "#CONF:..." line is therefore blue, not lavender. Text
                        // with no known keyword is black.
                        case 20:
                            if (str2.Contains("CONF:"))
                            {
                                Color CmdColor = Color.Blue;
                                RTB_SEND_CMD.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("EXEC:"))
                            {
                                Color CmdColor = Color.Purple;
                                RTB_SEND_CMD.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("READ:"))
                            {
                                Color CmdColor = Color.Green;
                                RTB_SEND_CMD.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("#"))
                            {
                                Color CmdColor = Color.Lavender;
                                RTB_SEND_CMD.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("START_FOR"))
                            {
                                Color CmdColor = Color.Orange;
                                RTB_SEND_CMD.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("END_FOR"))
                            {
                                Color CmdColor = Color.Orange;
                                RTB_SEND_CMD.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("SLEEP"))
                            {
                                Color CmdColor = Color.Gray;
                                RTB_SEND_CMD.SelectionColor = CmdColor;
                            }
                            else
                            {
                                Color CmdColor = Color.Black;
                                RTB_SEND_CMD.SelectionColor = CmdColor;
                            }
                            add_rtb_text_and_scroldown(RTB_SEND_CMD, str2);
                            break;
                        // Here str is a file path, not display text. The RTF file is loaded into
                        // RTB_TMP, copied to the system clipboard and pasted at richTextBox1's
                        // caret, so formatting survives. Whatever the clipboard held before is
                        // replaced.
                        case 21: //EVENT LOG RICH TEXT COPY & PASTE
                            try
                            {
                                // A failed load is swallowed. RTB_TMP is then cleared, so
                                // nothing is copied.
                                try { RTB_TMP.LoadFile(str, RichTextBoxStreamType.RichText); }
                                catch (Exception) { RTB_TMP.Clear(); }
                                // An empty or unreadable file leaves RTB_TMP empty. The copy and
                                // the paste below are then both skipped, so no clipboard content
                                // from before is pasted by mistake.
                                if (RTB_TMP.Text.Length > 0)
                                {
                                    RTB_TMP.SelectAll();
                                    RTB_TMP.Copy();
                                }
                            }
                            catch (Exception) { }
                            try
                            {
                                if (RTB_TMP.Text.Length > 0)
                                {
                                    // A short pause sits between the copy and the paste. Any
                                    // exception from the paste is swallowed, so a failed transfer
                                    // leaves richTextBox1 unchanged without a message.
                                    Module1.Sleep(50);
                                    richTextBox1.Paste();
                                }
                            }
                            catch (Exception) { }
                            break;
                        case 22:
                            add_rtb_text_and_scroldown(RTB_RSP_FROM_DUT, str2);
                            break;
                        case 23:
                            add_rtb_text_and_scroldown(RTB_TX_POW_TBL, str2);
                            break;
                        case 24:
                            add_rtb_text_and_scroldown(RTB_RMT_CMD_LIST, str2);
                            break;
                        case 25:
                            add_rtb_text_and_scroldown(RTB_MFG, str2);
                            break;
                        // The same keyword rules as case 19, applied to RTB_DUT_CMD_RSP. The
                        // fallback color is blue here and sky blue in case 28, so callers pick
                        // flag 1027 or 1028 to tell the two kinds of lines apart.
                        case 27:
                            #region DUT_RSP_COLOR
                            if (str2.Contains("START_FOR"))
                            {
                                Color CmdColor = Color.Orange;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("#"))
                            {
                                Color CmdColor = Color.Lavender;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("END_FOR"))
                            {
                                Color CmdColor = Color.Orange;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("SLEEP"))
                            {
                                Color CmdColor = Color.DimGray;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("->ITER"))
                            {
                                Color CmdColor = Color.Green;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else
                            {
                                Color CmdColor = Color.Blue;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            add_rtb_text_and_scroldown(RTB_DUT_CMD_RSP, str2);
                            #endregion
                            break;
                        case 28:
                            #region DUT_RSP_COLOR
                            if (str2.Contains("START_FOR"))
                            {
                                Color CmdColor = Color.Orange;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("#"))
                            {
                                Color CmdColor = Color.Lavender;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("END_FOR"))
                            {
                                Color CmdColor = Color.Orange;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("SLEEP"))
                            {
                                Color CmdColor = Color.DimGray;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else if (str2.Contains("->ITER"))
                            {
                                Color CmdColor = Color.Green;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            else
                            {
                                // The only difference from case 27 is this fallback color.
                                Color CmdColor = Color.SkyBlue;
                                RTB_DUT_CMD_RSP.SelectionColor = CmdColor;
                            }
                            add_rtb_text_and_scroldown(RTB_DUT_CMD_RSP, str2);
                            #endregion
                            break;
                        // Every line is sky blue; no keyword is inspected.
                        case 29:
                            Color DbgCmdColor = Color.SkyBlue;
                            RTB_RWC_CMD_RSP.SelectionColor = DbgCmdColor;
                            add_rtb_text_and_scroldown(RTB_RWC_CMD_RSP, str2);
                            break;
                        // Every line goes to RTB_GW_JSON_LOG. The line cap depends on gAtest_flag:
                        // with the flag at 1 the user's NUM_NRT_MAX_LINE value applies; otherwise
                        // the control's Maximum is used, so the log may grow to the largest cap
                        // the control allows.
                        case 101:
                            add_rtb_text_and_scroldown(RTB_GW_JSON_LOG, str2);
                            if (Module1.gAtest_flag == 1)
                            {
                                Module1.limit_rtb_lines(RTB_GW_JSON_LOG, (int)(NUM_NRT_MAX_LINE.Value));
                            }
                            else
                            {
                                Module1.limit_rtb_lines(RTB_GW_JSON_LOG, (int)(NUM_NRT_MAX_LINE.Maximum));
                            }
                            break;
                        case 103:
                            add_rtb_text_and_scroldown(RTB_GW_TESTING_LOG, str2);
                            break;
                        // Unlike case 103, this appends without moving the caret or scrolling. It
                        // suits partial text that later output will continue.
                        case 104:
                            RTB_GW_TESTING_LOG.AppendText(str2);
                            break;
                        case 105:
                            add_rtb_text_and_scroldown(RTB_MY, str2);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Polls the remote MAC send state with a 3000 timeout and updates the buttons to match. An
        /// empty reply changes nothing.
        /// </summary>
        private void get_mac_send_stat()
        {
            String tmp_str = null;
            tmp_str = "";
            tmp_str= query_remote_cmd("READ:LINK:MAC_SEND_STATUS?",3000);
            if (tmp_str.Length > 0)
            {
                // The first match wins: a reply containing both "IDLE" and "BUSY" counts as idle.
                // Only the idle branch re-enables script runs and clears gSetMacCmd_Flag. A
                // timeout resets the send button but leaves the flag as it was.
                if (tmp_str.Contains("IDLE"))
                {
                    set_send_mac_cmd_btn_idle();
                    set_bt_run_mac_script_en();
                    Module1.gSetMacCmd_Flag = 0;
                }
                else if(tmp_str.Contains("TIMEOUT"))
                {
                    set_send_mac_cmd_btn_idle();
                }
                else if (tmp_str.Contains("BUSY"))
                {
                    set_send_mac_cmd_btn_wait();
                }
            }
        }
        /// <summary>
        /// The Class B timing title and chart are shown exactly when the duty cycle label is
        /// hidden, and the other way round. The choice is driven by whether the class label's text
        /// contains "Class B".
        /// </summary>
        private void set_class_b_ping_slot_img_vis()
        {
            if (LB_CFG_CLASS.Text.Contains("Class B"))
            {
                LB_CLASSB_TIME_TITLE.Visible = true;
                PB_CLASSB_TIME_CHART.Visible = true;
                LB_DUTY_CYCLE.Visible = false;
            }
            else
            {
                LB_CLASSB_TIME_TITLE.Visible = false;
                PB_CLASSB_TIME_CHART.Visible = false;
                LB_DUTY_CYCLE.Visible = true;
            }
        }
        /// <summary>
        /// The native command must be a null-terminated byte string; new string(sbyte*) reads up to
        /// the terminator using the system's default code page. Any reply is discarded.
        /// </summary>
        private unsafe void send_remote_cmd(sbyte* cmd, UInt16 hci_timeout)
        {
            string tmp_cmd = new string(cmd);
            query_remote_cmd(tmp_cmd, hci_timeout);
        }
        /// <summary>
        /// The integer is appended after one space, e.g. a command with value -20 is sent as the
        /// command text followed by " -20".
        /// </summary>
        private unsafe void send_remote_cmd_with_integer(sbyte* cmd, int value, UInt16 hci_timeout)
        {
            string tmp_cmd = new string(cmd);
            int value2 = value;
            query_remote_cmd(tmp_cmd + " " + value2.ToString(), hci_timeout);
        }
        /// <summary>
        /// F4 always gives four decimals, e.g. 2.5 becomes "2.5000". Then any occurrence of
        /// gSepChar is replaced with a period, so the separator sent does not depend on the PC's
        /// culture.
        /// </summary>
        private unsafe void send_remote_cmd_with_float(sbyte* cmd, double value, UInt16 hci_timeout)
        {
            string tmp_cmd = new string(cmd);
            double value2 = value;
            query_remote_cmd(tmp_cmd + " " + value2.ToString("F4").Replace(gSepChar, "."), hci_timeout);
        }

        /// <summary>
        /// Returns 0 when the query throws, when the reply is empty, or when the reply is not a
        /// plain integer, e.g. "12.5" or "12 dBm". A real reply of "0" cannot be told apart from a
        /// failure.
        /// </summary>
        private unsafe int get_rsp_int_remote_cmd(sbyte* cmd, UInt16 hci_timeout)
        {
            string ret_str = null;
            int tmp_int = 0;
            ret_str = "";
            try
            {
                ret_str = query_remote_cmd(new string(cmd), hci_timeout);
            }
            catch (Exception) { }
            try
            {
                // int.Parse uses the current culture and accepts leading and trailing whitespace,
                // but rejects decimals, so a reply of "3.0" yields 0.
                if (ret_str.Length > 0) tmp_int = int.Parse(ret_str); else tmp_int = 0;
            }
            catch (Exception)
            {

            }
            // The result is the initial 0 unless parsing succeeded.
            return tmp_int;
        }

        /// <summary>
        /// Like the integer getter, but parses as double and narrows to float. Failures give 0,
        /// e.g. a reply of "-87.25" returns -87.25f, and "N/A" returns 0.
        /// </summary>
        private unsafe float get_rsp_flt_remote_cmd(sbyte* cmd, UInt16 hci_timeout)
        {
            string ret_str = null;
            float tmp_flt = 0;
            ret_str = "";
            try
            {
                ret_str = query_remote_cmd(new string(cmd), hci_timeout);
            }
            catch (Exception) { }
            try
            {
                // double.Parse follows the current culture. Where the culture's decimal mark is a
                // comma, a reply with a dot may parse to a different value or fail to 0.
                if (ret_str.Length > 0) tmp_flt = (float)double.Parse(ret_str); else tmp_flt = 0;
            }
            catch (Exception)
            {

            }
            return tmp_flt;
        }

        /// <summary>
        /// Decides whether a command or reply text (myStr) is echoed, based on the command string
        /// and the selected main tab. Echoes go to the spy log through flag 1012, or to RTB_MY
        /// through flag 1105.
        /// </summary>
        private void set_show_hide_spy_text(string CmdStr, string myStr)
        {
            // On these four tabs the filter is stricter. Receive-gain reads are never echoed, link
            // queries go to RTB_MY instead of the spy log, and debug-message and decimal-separator
            // commands are also suppressed.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI ||
                TAB_MAIN_MENU.SelectedTab == TAB_PERF ||
                TAB_MAIN_MENU.SelectedTab == TAB_UTIL ||
                TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                if (CmdStr.Contains("READ:RF:RX_GAIN"))
                {

                }
                else if (CmdStr.Contains("LINK_MSG?") || CmdStr.Contains("LINK_CMD?"))
                {
                    // The text is sent only while RTB_MY is visible; otherwise link query output
                    // is dropped.
                    if (RTB_MY.Visible) SetText(1105, myStr);
                }
                else
                {
                    if (CmdStr.Contains(":DEBUG_MSG") ||
                        CmdStr.Contains(":DEC_SEPARATOR") ||
                        CmdStr.Contains("SYSTEM:OPTION") ||
                        CmdStr.Contains("CERT:ITEM") ||
                        CmdStr.Contains("INFO:SYS_TIME") ||
                        CmdStr.Contains("7014:"))
                    { /* DO NOTHING */ }
                    else
                    {
                        SetText(1012, myStr);
                    }
                }
            }
            else
            {
                // On any other tab, receive-gain reads and link queries are echoed to the spy log
                // like other commands. Only these four patterns are suppressed.
                if (CmdStr.Contains("CERT:ITEM") ||
                    CmdStr.Contains("SYSTEM:OPTION") ||
                    CmdStr.Contains("INFO:SYS_TIME") ||
                    CmdStr.Contains("7014:"))
                { /* DO NOTHING */ }
                else
                {
                    SetText(1012, myStr);
                }
            }
        }

        /// <summary>
        /// Sends a line over serialPort1, waits the given delay, then returns whatever bytes have
        /// arrived. There is no framing, so a slow device yields a partial or empty reply. Returns
        /// an empty string when the port is closed.
        /// </summary>
        private string query_rwc_uart(string cmd, int delay)
        {
            string ret_str = null;
            ret_str = "";
            if (serialPort1.IsOpen)
            {
                // The command is colored brown and the reply orange in the spy log. Both echoes
                // still depend on gLinkMessageLog_Flag inside SetText.
                Color tmp_color = Color.Brown;
                RTB_SPY.SelectionColor = tmp_color;
                SetText(1012, cmd);
                serialPort1.WriteLine(cmd);
                Module1.Sleep((UInt32)delay);
                try
                {
                    // ReadExisting does not wait. Bytes arriving after the sleep are left in the
                    // buffer and show up at the start of the next call's reply.
                    ret_str = serialPort1.ReadExisting();
                }
                catch (Exception)
                {
                    ret_str = "";
                }
                tmp_color = Color.Orange;
                RTB_SPY.SelectionColor = tmp_color;
                SetText(1012, ret_str);
            }
            return ret_str;
        }

        /// <summary>
        /// Click handler for the manual menu items built by listup_manual; the sender must be a
        /// ToolStripMenuItem. The first two titles open an external web page through the shell. All
        /// other titles map to a local file under .\Manual, taken relative to the process's current
        /// directory.
        /// </summary>
        private void openManul(object sender, EventArgs e)
        {

            string tmp_str = null;
            ToolStripItem tmp_menu_info = null;
            tmp_str = null;
            FileInfo fi = null;

            tmp_menu_info = (ToolStripMenuItem)sender;

            tmp_str = "";

            // These titles must equal the strings set in listup_manual character for character. A
            // mismatch drops into the local-file branch and looks for a file named after the
            // title.
            if (tmp_menu_info.Text.Equals("RWC502x Application Program Manual"))
            {
                System.Diagnostics.Process.Start("https://www.manuals.example/down/01.php?admin_mode=read&no=327&page=1&search=&download_type=&cate_type=");
            }
            else if(tmp_menu_info.Text.Equals("RWC502x Tester User Manual"))
            {
                System.Diagnostics.Process.Start("https://www.manuals.example/down/01.php?admin_mode=read&no=327&page=1&search=&download_type=&cate_type=");
            }
            else
            {
                // The two release-note titles map to fixed PDF names. Any other title is used as
                // the file name itself.
                if (tmp_menu_info.Text.Equals("PC APP Release Note"))
                {
                    tmp_str = "RWC502x PC APP Release Note.pdf";
                }
                else if (tmp_menu_info.Text.Equals("Firmware Release Note"))
                {
                    tmp_str = "RWC502x Firmware Release Note.pdf";
                }
                else
                {
                    tmp_str = tmp_menu_info.Text;
                }

                // The existence check comes first so that a missing file gives a "Cannot find"
                // message and a file that exists but cannot be opened gives "Cannot open". Both
                // messages show the file name.
                fi = new FileInfo(".\\Manual\\" + tmp_str);
                if (fi.Exists)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(".\\Manual\\" + tmp_str);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Cannot open file\n" + tmp_str);
                    }
                }
                else
                {
                    MessageBox.Show("Cannot find file\n" + tmp_str);
                }
            }
        }

        /// <summary>
        /// Rebuilds the manual submenu with four fixed entries, each wired to openManul.
        /// </summary>
        private void listup_manual()
        {
            int i;
            ToolStripMenuItem submenuItem = null; ;
            string tmp_title = null;

            submenuItem = null;
            // Clearing first means repeated calls replace the entries instead of adding copies.
            manualStripMenuItem.DropDownItems.Clear();
            tmp_title = "";

            i = 0;

            // i runs 0 to 3. Exactly one of the if blocks sets each item's text, and each item
            // gets its own Click handler.
            while (i < 4)
            {
                submenuItem = new ToolStripMenuItem();
                submenuItem.Click += new EventHandler(openManul);

                if (i == 0)
                {
                    submenuItem.Text = "RWC502x Application Program Manual";
                }

                if (i == 1)
                {
                    submenuItem.Text = "RWC502x Tester User Manual";
                }

                if (i == 2)
                {
                    submenuItem.Text = "PC APP Release Note";
                }

                if (i == 3)
                {
                    submenuItem.Text = "Firmware Release Note";
                }
                manualStripMenuItem.DropDownItems.Add(submenuItem);
                i++;

            }
        }

        /// <summary>
        /// Disables all six regional certification run buttons at once.
        /// </summary>
        private void set_cert_run_btns_false()
        {
            BT_RUN_EU_CERTI_TEST.Enabled = false;
            BT_RUN_US_CERTI_TEST.Enabled = false;
            BT_RUN_AS_CERTI_TEST.Enabled = false;
            BT_RUN_IN_CERTI_TEST.Enabled = false;
            BT_RUN_KR_CERTI_TEST.Enabled = false;
            BT_RUN_SK_CERTI_TEST.Enabled = false;
        }
        /// <summary>
        /// Re-enabling is left to set_cert_tab_en_disen, so which buttons come back depends on that
        /// method rather than being a mirror of the disable above.
        /// </summary>
        private void gui_set_cert_run_btns_true()
        {
            set_cert_tab_en_disen();
        }
        /// <summary>
        /// Marks the equipment as connected in Module1's shared flags, shows "CONNECTED" in black
        /// on lavender, and resets the connection state machine to idle.
        /// </summary>
        private void system_setup_rwc5020_stat_con()
        {
            Module1.gRWC5020_IsConnected = 1;
            BT_CON_STATUS_TXT.Text = "CONNECTED";
            Module1.gLanOpen = true;
            BT_CON_STATUS_TXT.ForeColor = Color.Black;
            BT_CON_STATUS_TXT.BackColor = Color.Lavender;

            Module1.gConnectStat = _rwc_con_stat_t.RWC_CON_STAT_IDLE;
            if (CK_CTRL_RWC_VIA_LAN.Checked)
            {
                // With LAN control checked, the control panel is visible only while one of the two
                // scan buttons reads "STOP". Otherwise it is hidden.
                PN_RWC5020A_CONTROL.Visible = BT_SCAN_RWC_COMP.Text.Contains("STOP") || BT_SCAN_IP.Text.Contains("STOP");
            }
        }


        /// <summary>
        /// Copies the PC clock into the six gateway date and time fields.
        /// </summary>
        private void get_cur_time_info()
        {
            // DateTime.Now is read once, so all fields come from the same moment.
            DateTime now = DateTime.Now;
            // Assigning a NumericUpDown Value outside its Minimum and Maximum throws
            // ArgumentOutOfRangeException, so each control's range must admit every calendar
            // value.
            NUM_GW_YEAR.Value = (now.Year);
            NUM_GW_MONTH.Value = (now.Month);
            NUM_GW_DAY.Value = (now.Day);
            NUM_GW_HOUR.Value = (now.Hour);
            NUM_GW_MIN.Value = (now.Minute);
            NUM_GW_SEC.Value = (now.Second);
        }

        /// <summary>
        /// Sends the six date and time fields as separate commands, from year to second, each with
        /// a 3000 timeout. Each value is sent as the decimal's text, e.g. a minute of 7 gives
        /// "CONF:PROTOCOL:MINUTE 7".
        /// </summary>
        private void system_sync_pc_time_to_equip()
        {
            query_remote_cmd("CONF:PROTOCOL:YEAR " + NUM_GW_YEAR.Value, 3000);
            query_remote_cmd("CONF:PROTOCOL:MONTH " + NUM_GW_MONTH.Value, 3000);
            query_remote_cmd("CONF:PROTOCOL:DAY " + NUM_GW_DAY.Value, 3000);
            query_remote_cmd("CONF:PROTOCOL:HOUR " + NUM_GW_HOUR.Value, 3000);
            query_remote_cmd("CONF:PROTOCOL:MINUTE " + NUM_GW_MIN.Value, 3000);
            query_remote_cmd("CONF:PROTOCOL:SECOND " + NUM_GW_SEC.Value, 3000);
        }

        /// <summary>
        /// Clamps both transmit power controls into the range for the equipment string, then
        /// narrows the controls to that range. For example, at -5 in the first branch, -5 &gt; -10,
        /// so the value becomes -10. In the third branch -100 &lt; -30, so it becomes -30. A string
        /// matching no branch leaves both controls unchanged.
        /// </summary>
        private void set_equip_pow_range(String equip)
        {
            int MAX_RWC5020A_POWER = -10;
            int MIN_RWC5020A_POWER = -150;
            int MAX_RWC5020B_POWER = 0;
            int MIN_RWC5020B_POWER = -150;
            int MAX_RWC5021P_POWER = 0;
            int MIN_RWC5021P_POWER = -30;

            // Branches are checked in order, and a string is matched on a substring. The second
            // branch accepts either of two model strings with the same limits.
            if (equip.Contains("RWC5020A"))
            {
                // The value is clamped while the old Minimum and Maximum still apply; only then
                // are the limits replaced below.
                if (NUM_MFG_TX_POW.Value > MAX_RWC5020A_POWER)
                {
                    NUM_MFG_TX_POW.Value = MAX_RWC5020A_POWER;
                }
                else
                {
                    if (NUM_MFG_TX_POW.Value < MIN_RWC5020A_POWER)
                    {
                        NUM_MFG_TX_POW.Value = MIN_RWC5020A_POWER;
                    }
                }

                if (NUM_RF_TX_POW.Value > MAX_RWC5020A_POWER)
                {
                    NUM_RF_TX_POW.Value = MAX_RWC5020A_POWER;
                }
                else
                {
                    if (NUM_RF_TX_POW.Value < MIN_RWC5020A_POWER)
                    {
                        NUM_RF_TX_POW.Value = MIN_RWC5020A_POWER;
                    }
                }

                // Both controls share one range, so the factory and RF power settings always have
                // identical limits after this call.
                NUM_MFG_TX_POW.Maximum = MAX_RWC5020A_POWER;
                NUM_RF_TX_POW.Maximum = MAX_RWC5020A_POWER;
                NUM_MFG_TX_POW.Minimum = MIN_RWC5020A_POWER;
                NUM_RF_TX_POW.Minimum = MIN_RWC5020A_POWER;

            }
            else if (equip.Contains("RWC5020B") || equip.Contains("RWC5020M"))
            {
                if (NUM_MFG_TX_POW.Value > MAX_RWC5020B_POWER)
                {
                    NUM_MFG_TX_POW.Value = MAX_RWC5020B_POWER;
                }
                else
                {
                    if (NUM_MFG_TX_POW.Value < MIN_RWC5020B_POWER)
                    {
                        NUM_MFG_TX_POW.Value = MIN_RWC5020B_POWER;
                    }
                }

                if (NUM_RF_TX_POW.Value > MAX_RWC5020B_POWER)
                {
                    NUM_RF_TX_POW.Value = MAX_RWC5020B_POWER;
                }
                else
                {
                    if (NUM_RF_TX_POW.Value < MIN_RWC5020B_POWER)
                    {
                        NUM_RF_TX_POW.Value = MIN_RWC5020B_POWER;
                    }
                }

                NUM_MFG_TX_POW.Maximum = MAX_RWC5020B_POWER;
                NUM_RF_TX_POW.Maximum = MAX_RWC5020B_POWER;
                NUM_MFG_TX_POW.Minimum = MIN_RWC5020B_POWER;
                NUM_RF_TX_POW.Minimum = MIN_RWC5020B_POWER;
            }
            else if (equip.Contains("RWC5021P"))
            {
                // The third branch has the narrowest span, -30 to 0, so values such as -100
                // carried over from another branch are raised to -30.
                if (NUM_MFG_TX_POW.Value > MAX_RWC5021P_POWER)
                {
                    NUM_MFG_TX_POW.Value = MAX_RWC5021P_POWER;
                }
                else
                {
                    if (NUM_MFG_TX_POW.Value < MIN_RWC5021P_POWER)
                    {
                        NUM_MFG_TX_POW.Value = MIN_RWC5021P_POWER;
                    }
                }

                if (NUM_RF_TX_POW.Value > MAX_RWC5021P_POWER)
                {
                    NUM_RF_TX_POW.Value = MAX_RWC5021P_POWER;
                }
                else
                {
                    if (NUM_RF_TX_POW.Value < MIN_RWC5021P_POWER)
                    {
                        NUM_RF_TX_POW.Value = MIN_RWC5021P_POWER;
                    }
                }

                NUM_MFG_TX_POW.Maximum = MAX_RWC5021P_POWER;
                NUM_RF_TX_POW.Maximum = MAX_RWC5021P_POWER;
                NUM_MFG_TX_POW.Minimum = MIN_RWC5021P_POWER;
                NUM_RF_TX_POW.Minimum = MIN_RWC5021P_POWER;
            }

        }

        /// <summary>
        /// Rebuilds the three initial receive-gain lists from the equipment label. The first model
        /// string gets three levels and any other text gets a fourth, "LOWER".
        /// </summary>
        private void update_rx_gain_list()
        {
            // Clearing Items also clears each box's selection, so callers must select a level
            // again after this runs.
            CB_RX_INIT_GAIN.Items.Clear();
            CB_NST_INIT_RX_G.Items.Clear();
            CB_NRT_INIT_RX_G.Items.Clear();
            if (LB_RWC5020x.Text.Contains("RWC5020A"))
            {
                CB_RX_INIT_GAIN.Items.Add("HIGH");
                CB_RX_INIT_GAIN.Items.Add("MEDIUM");
                CB_RX_INIT_GAIN.Items.Add("LOW");

                CB_NST_INIT_RX_G.Items.Add("HIGH");
                CB_NST_INIT_RX_G.Items.Add("MEDIUM");
                CB_NST_INIT_RX_G.Items.Add("LOW");

                CB_NRT_INIT_RX_G.Items.Add("HIGH");
                CB_NRT_INIT_RX_G.Items.Add("MEDIUM");
                CB_NRT_INIT_RX_G.Items.Add("LOW");
            }
            else
            {

                // Any label text that lacks the first model string, including an empty one, takes
                // this four-level branch.
                CB_RX_INIT_GAIN.Items.Add("HIGH");
                CB_RX_INIT_GAIN.Items.Add("MEDIUM");
                CB_RX_INIT_GAIN.Items.Add("LOW");
                CB_RX_INIT_GAIN.Items.Add("LOWER");

                CB_NST_INIT_RX_G.Items.Add("HIGH");
                CB_NST_INIT_RX_G.Items.Add("MEDIUM");
                CB_NST_INIT_RX_G.Items.Add("LOW");
                CB_NST_INIT_RX_G.Items.Add("LOWER");

                CB_NRT_INIT_RX_G.Items.Add("HIGH");
                CB_NRT_INIT_RX_G.Items.Add("MEDIUM");
                CB_NRT_INIT_RX_G.Items.Add("LOW");
                CB_NRT_INIT_RX_G.Items.Add("LOWER");
            }
        }
        /// <summary>
        /// Sets the sensitivity power step's minimum, display precision and increment from the
        /// equipment label, and publishes the same minimum to Module1. gPerfPowStepResol equals 1
        /// divided by the minimum step in both branches: 1 / 1.0 = 1 and 1 / 0.5 = 2.
        /// </summary>
        private void update_perf_sens_resol()
        {
            int MIN_PERF_POW_STEP_001DB_VAL = 1;
            double MIN_PERF_POW_STEP_05DB_VALL = 0.5;

            // For the first model string the step becomes whole numbers only. A current value of
            // 0.5 is raised to 1 before the new Minimum is applied.
            if (LB_RWC5020x.Text.Contains("RWC5020A"))
            {
                Module1.MIN_POW_STEP_VAL = 1.0;
                Module1.gPerfPowStepResol = 1;
                if (NUM_PERF_SENS_POW_STEP.Value < (decimal)Module1.MIN_POW_STEP_VAL)
                {
                    NUM_PERF_SENS_POW_STEP.Value = (decimal)Module1.MIN_POW_STEP_VAL;
                }

                // DecimalPlaces 0 shows whole numbers, and the increment of 1 keeps the arrow
                // buttons on whole steps.
                NUM_PERF_SENS_POW_STEP.Minimum = (decimal)Module1.MIN_POW_STEP_VAL;
                NUM_PERF_SENS_POW_STEP.DecimalPlaces = 0;
                NUM_PERF_SENS_POW_STEP.Increment = (decimal)(MIN_PERF_POW_STEP_001DB_VAL);
            }
            else
            {
                // All other equipment allows half steps. Here the Minimum is lowered first, which
                // cannot push the current value outside the range, and the value check below only
                // matters if it was under 0.5.
                Module1.MIN_POW_STEP_VAL = 0.5;
                Module1.gPerfPowStepResol = 2;
                NUM_PERF_SENS_POW_STEP.Minimum = (decimal)Module1.MIN_POW_STEP_VAL;

                if (NUM_PERF_SENS_POW_STEP.Value < (decimal)Module1.MIN_POW_STEP_VAL)
                {
                    NUM_PERF_SENS_POW_STEP.Value = (decimal)Module1.MIN_POW_STEP_VAL;
                }

                // One decimal place is enough to show 0.5 steps, e.g. 1.5.
                NUM_PERF_SENS_POW_STEP.DecimalPlaces = 1;
                NUM_PERF_SENS_POW_STEP.Increment = (decimal)(MIN_PERF_POW_STEP_05DB_VALL);
            }
        }

    }
}
