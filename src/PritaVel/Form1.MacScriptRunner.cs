/*
 * Runs a MAC command script, held in the tree TREE_MAC_CMD_SCRIPT, against the tester and shows
 * each command's result back in the tree. Each top-level node is one step: child 0 is a header
 * holding the MAC type, field, answer timeout and downlink slot, and the later children are MAC
 * commands, SLEEP delays or payload blocks whose own children carry parameters. Each step is
 * turned into CONF:LINK command lines, sent with EXEC, and then MAC_SEND_STATUS is polled until
 * the tester is idle or times out. The run and other threads coordinate through shared rwc flags;
 * clearing gAtest_flag makes the run stop at its next check. Smaller handlers send frame-counter
 * updates and look up the certification licence flag for the configured version and region.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Dynamic;
using CefSharp;
using System.Threading;
using System.Net.Sockets;
using CefSharp.WinForms;
using Newtonsoft.Json;

namespace PritaVel {
    public partial class Form1 : Form {
        /// <summary>
        /// Raises the shared flag rwc.gSetScriptCmd_Flag when a script run starts;
        /// set_script_cmd_flag_lo clears it in the run's cleanup. Each change is written to the
        /// debug log.
        /// </summary>
        void set_script_cmd_flag_hi() { rwc.gSetScriptCmd_Flag = 1; myDebug_msg("gSetScriptCmd_Flag=1"); }
        void set_script_cmd_flag_lo() { rwc.gSetScriptCmd_Flag = 0; myDebug_msg("gSetScriptCmd_Flag=0"); }

        /// <summary>
        /// Maps a script parameter keyword to the tester's CONF:LINK setting. The tests run in
        /// order and the first substring match wins, so for "ADR_DR 5" the result is
        /// "CONF:LINK:ADR_DR". The result is an empty string both for keywords that take no
        /// setting, such as DEVICE_STATUS or ACTIVATE_TM, and for text that matches nothing. The
        /// caller still joins an empty result with the parameter and sends that line.
        /// </summary>
        private string find_cmd_in_script(string CMD_PARAMS) {
            string found_cmd = "";
            /**** LINK ****/
            if (CMD_PARAMS.Contains("MULTI_MACS")) {
                found_cmd = "CONF:LINK:NUM_OF_CMD";
            }
            else if (CMD_PARAMS.Contains("MAC_FPORT")) {
                found_cmd = "CONF:LINK:FPORT";
            }
            else if (CMD_PARAMS.Contains("DEVICE_STATUS")) {  // This Command don't have any Params
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("ADR_DR")) {
                found_cmd = "CONF:LINK:ADR_DR";
            }
            else if (CMD_PARAMS.Contains("ADR_TX_POW")) {
                found_cmd = "CONF:LINK:ADR_TXPOW";
            }
            else if (CMD_PARAMS.Contains("ADR_NB_TRANS")) {
                found_cmd = "CONF:LINK:ADR_NB_TRANS";
            }
            else if (CMD_PARAMS.Contains("ADR_CH_MASK_OPT")) {
                found_cmd = "CONF:LINK:ADR_CH_MASK";
            }
            else if (CMD_PARAMS.Contains("ADR_CH_MASK")) {
                found_cmd = "CONF:LINK:ADR_CH_MASK";
            }
            else if (CMD_PARAMS.Contains("DUTY_CYCLE")) {
                found_cmd = "CONF:LINK:MAX_DUTY_CYCLE";
            }
            else if (CMD_PARAMS.Contains("RX1_DR_OFFSET")) {
                found_cmd = "CONF:LINK:RX1_DR_OFFSET";
            }
            else if (CMD_PARAMS.Contains("RX2_FREQUENCY")) {
                found_cmd = "CONF:LINK:RX2_FREQ";
            }
            else if (CMD_PARAMS.Contains("RX2_DR")) {
                found_cmd = "CONF:LINK:RX2_DR";
            }
            else if (CMD_PARAMS.Contains("MAX_EIRP")) {
                found_cmd = "CONF:LINK:MAX_EIRP";
            }
            else if (CMD_PARAMS.Contains("UL_TIME")) {
                found_cmd = "CONF:LINK:UL_DWELL_TIME";
            }
            else if (CMD_PARAMS.Contains("DL_TIME")) {
                found_cmd = "CONF:LINK:DL_DWELL_TIME";
            }
            else if (CMD_PARAMS.Contains("NEW_CH_MODE")) {
                found_cmd = "CONF:LINK:NEW_CH_MODE";
            }
            else if (CMD_PARAMS.Contains("NEW_CH_INDEX")) {
                found_cmd = "CONF:LINK:NEW_CH_INDEX";
            }
            else if (CMD_PARAMS.Contains("NEW_CH_MAX_DR")) {
                found_cmd = "CONF:LINK:NEW_CH_MAX_DR";
            }
            else if (CMD_PARAMS.Contains("NEW_CH_MIN_DR")) {
                found_cmd = "CONF:LINK:NEW_CH_MIN_DR";
            }
            else if (CMD_PARAMS.Contains("RECEIVE_DELAY")) {
                found_cmd = "CONF:LINK:RECEIVE_DELAY";
            }
            else if (CMD_PARAMS.Contains("DL_CH_INDEX")) {
                found_cmd = "CONF:LINK:DL_CH_INDEX";
            }
            else if (CMD_PARAMS.Contains("DL_CH_FREQUENCY")) {
                found_cmd = "CONF:LINK:DL_CH_FREQ";
            }
            else if (CMD_PARAMS.Contains("ACTIVATE_TM")) {  // No have any Params
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("DEACTIVATE_TM")) {  // No have any Params
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("CONFIRMED_TM")) {  // No have any Params
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("UNCONFIRMED_TM")) {   // No have any Params
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("ECHO_LENGTH")) {
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("TRIGGER_JOIN_REQ_TM")) {
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("CW_FREQUENCY")) {
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("CW_POWER")) {
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("CW_TIMEOUT")) {
                found_cmd = "";
            }
            else if (CMD_PARAMS.Contains("BEACON_FREQUENCY")) {
                found_cmd = "CONF:LINK:BEACON_FREQ";
            }
            else if (CMD_PARAMS.Contains("PING_FREQUENCY")) {
                found_cmd = "CONF:LINK:PING_FREQ";
            }
            else if (CMD_PARAMS.Contains("REJOIN_RETRY_NUM")) {
                found_cmd = "CONF:LINK:REJOIN_RETRY";
            }
            else if (CMD_PARAMS.Contains("REJOIN_PERIOD")) {
                found_cmd = "CONF:LINK:REJOIN_PERIOD";
            }
            else if (CMD_PARAMS.Contains("REJOIN_DR")) {
                found_cmd = "CONF:LINK:REJOIN_DR";
            }
            else if (CMD_PARAMS.Contains("FORCE_REJOIN_TYPE")) {
                found_cmd = "CONF:LINK:REJOIN_TYPE";
            }
            else if (CMD_PARAMS.Contains("REJOIN_MAX_TIME")) {
                found_cmd = "CONF:LINK:REJOIN_MAX_TIME_N";
            }
            else if (CMD_PARAMS.Contains("REJOIN_MAX_CNT")) {
                found_cmd = "CONF:LINK:REJOIN_MAX_CNT_N";
            }
            else if (CMD_PARAMS.Contains("ADR_SETUP_LIMIT")) {
                found_cmd = "CONF:LINK:ADR_LIMIT_EXP";
            }
            else if (CMD_PARAMS.Contains("ADR_DELAY_CM")) {
                found_cmd = "CONF:LINK:ADR_DELAY_EXP";
            }
            else if (CMD_PARAMS.Equals("PAYLOAD_PORT")) {
                found_cmd = "CONF:LINK:FPORT";
            }
            else if (CMD_PARAMS.Equals("PAYLOAD_SIZE")) {
                found_cmd = "CONF:LINK:PAYLOAD_SIZE";
            }
            else if (CMD_PARAMS.Equals("PAYLOAD")) {
                found_cmd = "CONF:LINK:PAYLOAD";
            }
            else if (CMD_PARAMS.Equals("FPORT")) {
                found_cmd = "CONF:LINK:FPORT";
            }
            else if (CMD_PARAMS.Equals("PAYLOAD_SIZE")) {
                found_cmd = "CONF:LINK:PAYLOAD_SIZE";
            }
            else if (CMD_PARAMS.Equals("FOPTS_SIZE")) {
                found_cmd = "CONF:LINK:FOPTS_SIZE";
            }
            else if (CMD_PARAMS.Equals("FOPTS")) {
                found_cmd = "CONF:LINK:FOPTS";
            }
            return found_cmd;
        }

        /// <summary>
        /// Maps a MAC command node's text to the command name sent with the instant MAC command
        /// line; for example, "LINK_ADR_REQ" gives "LINK_ADR". The first substring match wins, and
        /// the result is empty when nothing matches.
        /// </summary>
        private string find_script_mac(string myCMD) {
            string rv = "";

            if (myCMD.Contains("DEVICE_STATUS")) {
                rv = "DEV_STATUS";
            }
            else if (myCMD.Contains("LINK_ADR_REQ")) {
                rv = "LINK_ADR";
            }
            else if (myCMD.Contains("DUTY_CYCLE")) {
                rv = "DUTY_CYCLE";
            }
            else if (myCMD.Contains("RX_PARAM_SETUP")) {
                rv = "RX_PARAM_SETUP";
            }
            else if (myCMD.Contains("TX_PARAM_SETUP")) {
                rv = "TX_PARAM_SETUP";
            }
            else if (myCMD.Contains("NEW_CHANNEL")) {
                rv = "NEW_CHANNEL";
            }
            else if (myCMD.Contains("RX_TIMING_SETUP")) {
                rv = "RX_TIMING_SETUP";
            }
            else if (myCMD.Contains("DL_CHANNEL")) {
                rv = "DL_CHANNEL";
            }
            else if (myCMD.Contains("ACTIVATE_TM") && !myCMD.Contains("DEACTIVATE_TM")) {
                rv = "ACTIVATE_TM";
            }
            else if (myCMD.Contains("DEACTIVATE_TM")) {
                rv = "DEACTIVATE_TM";
            }
            else if (myCMD.Contains("CONFIRMED_TM") && !myCMD.Contains("UNCONFIRMED_TM")) {
                rv = "CONFIRMED_TM";
            }
            else if (myCMD.Contains("UNCONFIRMED_TM")) {
                rv = "UNCONFIRMED_TM";
            }
            else if (myCMD.Contains("ECHO_REQUEST_TM")) {
                rv = "ECHO_REQUEST_TM";
            }
            else if (myCMD.Contains("TRIGGER_JOIN_REQ_TM")) {
                rv = "TRIGGER_JOIN_REQ_TM";
            }
            else if (myCMD.Contains("ENABLE_CW_MODE_TM")) {
                rv = "ENABLE_CW_MODE_TM";
            }
            else if (myCMD.Contains("BEACON_FREQ")) {
                rv = "BEACON_FREQ";
            }
            else if (myCMD.Contains("PING_SLOT_CH_REQ")) {
                rv = "PING_SLOT_CH";
            }
            else if (myCMD.Contains("FORCE_REJOIN_REQ")) {
                rv = "FORCE_REJOIN";
            }
            else if (myCMD.Contains("REJOIN_SETUP_REQ")) {
                rv = "REJOIN_SETUP";
            }
            else if (myCMD.Contains("ADR_SETUP_REQ")) {
                rv = "ADR_SETUP";
            }
            else if (myCMD.Contains("USER_DEFINED")) {
                rv = "USER_DEFINED";
            }
            return rv;
        }

        /// <summary>
        /// Returns the second space-separated token of a parameter line: "ADR_DR 5" gives "5", and
        /// "RX2_DR 3 x" gives "3". A line with no space gives an empty string. So does a double
        /// space, because "ADR_DR  5" splits into "ADR_DR", "" and "5".
        /// </summary>
        private string split_prm_from_script(string CMD_PARAMS) {
            string retV = "";
            string[] tmp_NODE01s = CMD_PARAMS.Split(" ".ToCharArray());
            if (tmp_NODE01s.Length > 1) {
                if (tmp_NODE01s[1].Length > 0) {
                    retV = tmp_NODE01s[1];
                }
                else {
                    retV = "";
                }
            }
            return retV; // Return Data
        }

        /// <summary>
        /// Runs every step of the script tree over scr_sock. First it waits for the shared link
        /// thread to go idle and reads the serial, then sets the tester mode and the answer
        /// timeout. For each step it configures and sends the MAC commands, polls the send status,
        /// writes per-command results into the tree, and waits the step delay. Every exit, normal
        /// or stopped, goes through the cleanup at fsearch8.
        /// </summary>
        private void lora_mac_script_auto(Socket scr_sock)
        {
            int mac_cnt = 0, mac_cnt_pos = 0;
            set_script_cmd_flag_hi();

            string tmp_str = "";
            int lora_read_duty_cnt = 0;

            begin_timer_total_test_time();
            SetText(richTextBox1, "");
            perf.gPerfTestingImemCnt = 0;
            rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, 0);
            SetText(LB_PERF_TESTING_PROC, "");
            rwc.Dlg_Visible(PRG_CREATING_DOC, true);
            string ck_line = "";

            // Stays raised while a step's command lines are being sent, and is cleared once the
            // EXEC send has been issued.
            rwc.gSetMacCmd_Preparing = 1;

            // Polls every 100 ms until the link thread clears gThread_LA_Busy_Flag, so the tester
            // replies are not mixed with that thread's traffic.
            while (rwc.gThread_LA_Busy_Flag == 1) {
                Thread.Sleep(100);
                if (rwc.gThread_LA_Busy_Flag == 0) break;
            }
            rmt.query_remote_cmd(scr_sock, rmt.lora_read_serial);
            // gAtest_flag is cleared from outside to stop the run. Every stop check in this method
            // jumps to fsearch8, so the flags are always reset and the buttons re-enabled.
            if (rwc.gAtest_flag == 0) {
                rwc.gProgRunningFlag = 0; goto fsearch8;
            }
            while (rwc.gThread_LA_Busy_Flag == 1) {
                Thread.Sleep(100);
                if (rwc.gThread_LA_Busy_Flag == 0) break;
            }

            // The run button stays disabled while the tester switches mode and during the
            // following 2 s pause. The mode is picked from the DUT type label, and nothing is sent
            // if the label matches neither type.
            rwc.Dlg_Enable(BT_RUN_MAC_SCRIPT, false);
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE")) {
                rmt.query_remote_cmd(scr_sock, rmt.lora_conf_tester_mode_edt);
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY")) {
                rmt.query_remote_cmd(scr_sock, rmt.lora_conf_tester_mode_gwt );
            }
            Thread.Sleep(2000);
            rwc.Dlg_Enable(BT_RUN_MAC_SCRIPT, true);
            
            rmt.query_remote_cmd(scr_sock, "CONF:LINK:MAC_ANS_TO " + NUM_MAC_AND_TO.Text);

            int cm = 0, cnt = 0, mtp_cnt = 0;
            string link_mtp = "", link_field = "", next_dl_slot = "", tmp_tree_str = "", tmp_node_str = "";
            // Delay in milliseconds after each step. It starts at 1000 and only a SLEEP child
            // changes it, so a value set by one step carries over to every later step that has no
            // SLEEP.
            int cmd_20ms_wait_cnt = 1000;

            rwc.gSetMacCmd_Flag = 1;
            int addcount = 0;
            while (rwc.gThread_LA_Busy_Flag == 1) {
                Thread.Sleep(100);
                if (rwc.gThread_LA_Busy_Flag == 0) break;
            }

            for (mac_cnt = 0; mac_cnt < TREE_MAC_CMD_SCRIPT.Nodes.Count; mac_cnt++) {
                Thread.Sleep(5);
                if (rwc.gAtest_flag == 0) {
                    rwc.gProgRunningFlag = 0;
                    break;
                }
                mac_cnt_pos = mac_cnt;
                rwc.gSetMacCmd_Preparing = 1;

                // show Duty Cycle
                if (LB_DUTY_CYCLE.Visible == true) {
                    // Reads the duty cycle only on every tenth step, at indices 0, 10, 20 and so
                    // on, so the tester is queried less often.
                    if ((lora_read_duty_cnt++ % 10) == 0) {
                        SetText(LB_DUTY_CYCLE, "DutyCycle=" + rmt.query_remote_cmd(scr_sock, "READ:LINK:DUTY_CYCLE?").Replace("\n", "") + "%");
                    }
                }
                SetText(LB_LOG_LINE_NUM, "LN=" + RTB_LOG.Lines.Length.ToString());

                tmp_tree_str = TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Text.Replace("Testing", "").Replace(" - ", "").Replace(" ", "");
                rwc.Dlg_SetTrNdText(TREE_MAC_CMD_SCRIPT, 0, mac_cnt, 0, tmp_tree_str + rwc.CERT_TESTING_NOW_STR);
                appCtrl.OnUi(TREE_MAC_CMD_SCRIPT, () => TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].ForeColor = Color.Green);
                // Child 0 is used here before the child count is checked, so every step node needs
                // at least one child.
                rwc.Dlg_SetTrNdEnvis(TREE_MAC_CMD_SCRIPT, TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[0]);

                // A step with only its header child sends nothing, but the loop below still polls
                // the send status for it.
                if (TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes.Count >= 2) {
                    addcount = 0;
                    for (int sub_cnt = 0; sub_cnt < TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes.Count; sub_cnt++) {
                        if (rwc.gAtest_flag == 0) {
                            rwc.gProgRunningFlag = 0; goto fsearch8;
                        }
                        if (TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[sub_cnt].Text.Contains("SLEEP") || TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[sub_cnt].Text.Contains("MAC_PAYLOAD")) {
                            addcount++;
                        }
                    }
                    // The command count excludes the header and every SLEEP or MAC_PAYLOAD child.
                    // Example: header, LINK_ADR_REQ, DUTY_CYCLE_REQ and "SLEEP 1.5" give 4 − 1 − 1
                    // = 2.
                    rmt.query_remote_cmd(scr_sock, rmt.lora_conf_link_num_of_cmd + " " + (TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes.Count - 1 - addcount).ToString());

                    // The header child's text supplies fields 0 to 3: MAC type, MAC field, answer
                    // timeout and downlink slot.
                    tmp_node_str = TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[0].Text;

                    link_mtp = get_info_from_cmd_params(0, tmp_node_str);
                    rmt.query_remote_cmd(scr_sock, rmt.lora_conf_link_mac_type + " " + link_mtp);

                    link_field = get_info_from_cmd_params(1, tmp_node_str);
                    rmt.query_remote_cmd(scr_sock, rmt.lora_conf_link_mac_field + " " + link_field);

                    string link_mac_ans_to = get_info_from_cmd_params(2, tmp_node_str);
                    rmt.query_remote_cmd(scr_sock, "CONF:LINK:MAC_ANS_TO " + link_mac_ans_to);

                    // The downlink slot is only sent while its settings group is shown.
                    if (GR_LINK_DL_SLOT.Visible == true) {
                        next_dl_slot = get_info_from_cmd_params(3, tmp_node_str);
                        rmt.query_remote_cmd(scr_sock, "CONF:PROTOCOL:DOWNLINK_SLOT " + next_dl_slot);
                    }

                    string tmp_str2 = "", tmp_str3 = "", tmp_str4 = "", tmp_str5 = "", tmp_str6 = "", tmp_str7 = "";
                    for (cnt = 1; cnt < TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes.Count; cnt++) {
                        if (rwc.gAtest_flag == 0) {
                            rwc.gProgRunningFlag = 0; goto fsearch8;
                        }
                        
                        tmp_str = ""; tmp_str2 = ""; tmp_str3 = ""; tmp_str4 = ""; tmp_str5 = ""; tmp_str6 = ""; tmp_str7 = "";
                        tmp_str = TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Text;
                        if (!TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Text.Contains("SLEEP")) {
                            // Split works on the space and colon characters, not on the string " :
                            // ", so "LINK_ADR_REQ : Result OK" is cut back to "LINK_ADR_REQ". This
                            // removes the result text that an earlier run appended.
                            string[] sCmdCode = tmp_str.Split(" : ".ToCharArray());

                            if (sCmdCode.Length > 1)
                                rwc.Dlg_SetTrNdText(TREE_MAC_CMD_SCRIPT, 1, mac_cnt, cnt, sCmdCode[0]);
                        }

                        if (TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Text.Contains("SLEEP")) {
                            string[] tmp_MacCmd = tmp_str.Split(" ".ToCharArray());
                            if (tmp_MacCmd.Length > 1) {
                                try {
                                    // The last token is read as seconds, with "." replaced by
                                    // gSepChar before the parse. For example, "SLEEP 1.5" gives
                                    // 1500 ms. A value that fails to parse falls back to 1000 ms.
                                    cmd_20ms_wait_cnt = (int)(double.Parse(tmp_MacCmd[tmp_MacCmd.Length - 1].Replace(".", gSepChar)) * 1000);
                                } catch (Exception) {
                                    cmd_20ms_wait_cnt = 1000;
                                }
                            }
                        }
                        else if (TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Text.Contains("MAC_PAYLOAD")) {
                            // Each parameter child is reduced to its keyword, mapped to a setting
                            // and sent with its value. For example, keyword PAYLOAD_SIZE with
                            // parameter 10 sends "CONF:LINK:PAYLOAD_SIZE 10". Collapsing the
                            // double space keeps the line tidy when the parameter is empty.
                            for (mtp_cnt = 0; mtp_cnt < TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes.Count; mtp_cnt++) {
                                tmp_str2 = "";
                                tmp_str2 = split_cmd_from_script(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes[mtp_cnt].Text);

                                tmp_str3 = "";
                                tmp_str3 = find_cmd_in_script(tmp_str2);
                                tmp_str4 = "";
                                tmp_str4 = split_prm_from_script(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes[mtp_cnt].Text);
                                tmp_str5 = "";
                                tmp_str5 = tmp_str3 + " " + tmp_str4;

                                tmp_str5 = tmp_str5.Replace("  ", " ");
                                rmt.query_remote_cmd(scr_sock, tmp_str5);
                            }
                        }
                        else if (TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Text.Contains("USER_DEFINE_MAC_CMD(PAYLOAD)")) {
                            for (mtp_cnt = 0; mtp_cnt < TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes.Count; mtp_cnt++) {
                                tmp_str2 = "";
                                tmp_str2 = split_cmd_from_script(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes[mtp_cnt].Text);

                                tmp_str3 = "";
                                tmp_str3 = find_cmd_in_script(tmp_str2);
                                tmp_str4 = "";
                                tmp_str4 = split_prm_from_script(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes[mtp_cnt].Text);
                                tmp_str5 = "";
                                tmp_str5 = tmp_str3 + " " + tmp_str4;

                                tmp_str5 = tmp_str5.Replace("  ", " ");
                                rmt.query_remote_cmd(scr_sock, tmp_str5);
                            }

                            // User-defined commands are queued at their child index, like
                            // standard commands.
                            rmt.query_remote_cmd(scr_sock, "CONF:LINK:INSTANT_MAC_CMD " + cnt.ToString() + " USER_DEFINED");
                        }
                        else if (TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Text.Contains("USER_DEFINE_MAC_CMD(FOPTS)")) {
                            for (mtp_cnt = 0; mtp_cnt < TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes.Count; mtp_cnt++) {
                                if (rwc.gAtest_flag == 0) {
                                    rwc.gProgRunningFlag = 0; goto fsearch8;
                                }
                                
                                tmp_str2 = "";
                                tmp_str2 = split_cmd_from_script(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes[mtp_cnt].Text);

                                tmp_str3 = "";
                                tmp_str3 = find_cmd_in_script(tmp_str2);
                                tmp_str4 = "";
                                tmp_str4 = split_prm_from_script(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes[mtp_cnt].Text);
                                tmp_str5 = "";
                                tmp_str5 = tmp_str3 + " " + tmp_str4;

                                tmp_str5 = tmp_str5.Replace("  ", " ");
                                rmt.query_remote_cmd(scr_sock, tmp_str5);
                            }

                            rmt.query_remote_cmd(scr_sock, "CONF:LINK:INSTANT_MAC_CMD " + cnt.ToString() + " USER_DEFINED");
                        }
                        else {
                            tmp_str7 = "";
                            // Standard MAC command: the command is queued at its child index, and
                            // each parameter line is then sent with that same index. For example,
                            // child 2 "DUTY_CYCLE_REQ" with parameter "DUTY_CYCLE 3" sends the
                            // instant command with "2 DUTY_CYCLE", then "CONF:LINK:MAX_DUTY_CYCLE
                            // 2 3". Because the index is the tree position, a SLEEP child placed
                            // earlier shifts it.
                            tmp_str7 = find_script_mac(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Text);
                            rmt.query_remote_cmd(scr_sock, rmt.lora_conf_link_inst_mac_cmd + " " + cnt.ToString() + " " + tmp_str7);

                            for (mtp_cnt = 0; mtp_cnt < TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes.Count; mtp_cnt++) {
                                tmp_str4 = "";
                                tmp_str4 = find_cmd_in_script(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes[mtp_cnt].Text);
                                tmp_str5 = "";
                                tmp_str5 = split_prm_from_script(TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cnt].Nodes[mtp_cnt].Text);

                                tmp_str6 = tmp_str4 + " " + cnt.ToString() + " " + tmp_str5;
                                tmp_str6 = tmp_str6.Replace("  ", " ");
                                rmt.query_remote_cmd(scr_sock, tmp_str6);
                            }
                        }
                    }

                    // Only sent after every command and parameter line of the step has been set.
                    rmt.query_remote_cmd(scr_sock, rmt.lora_exec_link_mac_send);
                }

                rwc.gSetMacCmd_Preparing = 0;

                // Waits while the link message reader is busy, then waits for the link thread,
                // before the polling starts.
                while (rwc.gGetting_link_msg == 1) {
                    if (rwc.gGetting_link_msg == 0) goto fsearch5;
                    Thread.Sleep(100);
                }
            fsearch5:
                while (rwc.gThread_LA_Busy_Flag == 1) {
                    Thread.Sleep(100);
                    if (rwc.gThread_LA_Busy_Flag == 0) break;
                }
                // Polls the send status every 100 ms plus 200 ms. GOT_RSP does not end the loop;
                // only IDLE, TIMEOUT, a skip request or a stop does.
                bool got_rsp_read = false;
                while (true) {
                    ck_line = ""; get_and_show_logging_msg();
                    myDebug_msg("get LM from MacScript");
                    Thread.Sleep(100);
                    if (rwc.gAtest_flag == 0) {
                        rwc.gProgRunningFlag = 0; goto fsearch8;
                    }

                    ck_line = rmt.query_remote_cmd(scr_sock, "READ:LINK:MAC_SEND_STATUS?");

                    if (ck_line.Contains("GOT_RSP") && !got_rsp_read)
                    {
                        got_rsp_read = true;
                        // Results are read once per step for every child after the header except
                        // SLEEP and MAC_PAYLOAD children. Each result is appended to the
                        // child's text as " : Result …".
                        for (cm = 1; cm < TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes.Count; cm++) {
                            if (TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cm].Text.Contains("SLEEP") || TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cm].Text.Contains("MAC_PAYLOAD"))
                                continue;
                            ck_line = rmt.query_remote_cmd(scr_sock, "READ:LINK:MAC_SEND_RESULT? " + cm.ToString());

                            rwc.Dlg_SetTrNdText(TREE_MAC_CMD_SCRIPT, 1, mac_cnt, cm, TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].Nodes[cm].Text + " : Result " + ck_line.Replace("\r", "").Replace("\n", ""));
                        }
                    }
                    else if (ck_line.Contains("IDLE") || ck_line.Contains("TIMEOUT")) {
                        break;
                    }

                    // The skip request is consumed here, so it affects only the current step.
                    if (rwc.gSkipScripRunFlag == 1) {
                        rwc.gSkipScripRunFlag = 0;
                        break;
                    }
                    Thread.Sleep(200);
                }
                if (rwc.gAtest_flag == 0) {
                    rwc.gProgRunningFlag = 0; break;
                }

                Thread.Sleep(50);
                // Clears the shared busy flag so the link thread may run again between steps.
                rwc.gThread_LA_Busy_Flag = 0;
                while (rwc.gThread_LA_Busy_Flag == 1) {
                    Thread.Sleep(100);
                    if (rwc.gThread_LA_Busy_Flag == 0) break;
                }

                // Applies the SLEEP delay, or the one carried over, before the next step starts.
                Thread.Sleep(cmd_20ms_wait_cnt);

                // Restores the saved step name, which removes the "Testing" marker, and colours
                // the step as done.
                rwc.Dlg_SetTrNdText(TREE_MAC_CMD_SCRIPT, 0, mac_cnt, 0, tmp_tree_str.Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));

                appCtrl.OnUi(TREE_MAC_CMD_SCRIPT, () => TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt].ForeColor = Color.DarkSlateBlue);
            }
        // The common exit path: it cleans the text of the last step reached and resets the MAC and
        // script flags. It runs after a normal finish as well as after any stop.
        fsearch8:
            if (mac_cnt_pos < TREE_MAC_CMD_SCRIPT.Nodes.Count)
                rwc.Dlg_SetTrNdText(TREE_MAC_CMD_SCRIPT, 0, mac_cnt_pos, 0, TREE_MAC_CMD_SCRIPT.Nodes[mac_cnt_pos].Text.Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace(" ", ""));
            rwc.gSetMacCmd_Preparing = 0;
            set_script_cmd_flag_lo();
            rwc.gSetMacCmd_Flag = 0;
            enable_buttons_after_script();
        }

        /// <summary>
        /// Raises gAtest_flag so the run's stop checks pass, runs the script on the tester's second
        /// socket, then clears the flag. timer_stop_mon is started afterwards.
        /// </summary>
        void Thread_MacScript() {
            rwc.gAtest_flag = 1;
            rwc.gRunStat = rwc.RUNNING_SCRIPT_TEST;

            lora_mac_script_auto(rmt.rwcSock2);

            rwc.Dlg_Visible(PRG_CREATING_DOC, false);
            rwc.gAtest_flag = 0;
            appCtrl.OnUi(this, timer_stop_mon.Start);
        }

        /// <summary>
        /// Locks the connection, DUT, report and script-editing controls and menus for the run, and
        /// turns the run button into a STOP button.
        /// </summary>
        void gui_disable_buttons_4_run_script() {
            rwc.Dlg_Enable(BT_RUN_LINK, false);
            rwc.Dlg_Enable(CB_DUT_LIST, false);
            rwc.Dlg_Enable(BT_NEW_DUT, false);
            rwc.Dlg_Enable(BT_CREATE_REPORT, false);
            rwc.Dlg_Enable(BT_OPEN_REPORT, false);
            rwc.Dlg_Enable(BT_CON_STATUS_TXT, false);
            rwc.Dlg_Enable(GRB_DORRIBEX_CON, false);
            rwc.Dlg_Enable(PN_MAC_SCRIPT_EDIT, false);
            rwc.Dlg_Enable(BT_RUN_MAC_SCRIPT, false);
            rwc.Dlg_Enable(PN_CONNECT_SETUP, false);
            disabled_menu_bar();

            BT_RUN_MAC_SCRIPT.Text = "STOP";
            gui_disable_all_main_menu();
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, img_btn_stop);
        }

        /// <summary>
        /// Shows the network frame-counter panel when its radio button becomes selected, and hides
        /// the application-counter panel.
        /// </summary>
        private void RBT_NFCNT_EN_CheckedChanged(object sender, EventArgs e) {
            if (RBT_NFCNT_EN.Checked) {
                rwc.Dlg_Visible(PN_AFCNT, false);
                rwc.Dlg_Visible(PN_UPDATE_FCNT, true);
            }
        }

        private void RBT_AFCNT_EN_CheckedChanged(object sender, EventArgs e) {
            if (RBT_AFCNT_EN.Checked) {
                rwc.Dlg_Visible(PN_UPDATE_FCNT, false);
                rwc.Dlg_Visible(PN_AFCNT, true);
            }
        }

        /// <summary>
        /// Clicking a radio button that is already selected raises no CheckedChanged event. This
        /// click handler therefore reopens the panel after a send button has hidden it.
        /// </summary>
        private void RBT_AFCNT_EN_MouseClick(object sender, MouseEventArgs e) {
            if (RBT_AFCNT_EN.Checked) {
                rwc.Dlg_Visible(PN_UPDATE_FCNT, false);
                rwc.Dlg_Visible(PN_AFCNT, true);
            }
        }

        private void RBT_NFCNT_EN_MouseClick(object sender, MouseEventArgs e) {
            if (RBT_NFCNT_EN.Checked) {
                rwc.Dlg_Visible(PN_AFCNT, false);
                rwc.Dlg_Visible(PN_UPDATE_FCNT, true);
            }
        }

        /// <summary>
        /// For LoRaWAN 1.1 the value goes to the network frame counter (NFCNT); for other versions
        /// it goes to the single frame counter. The text box value is sent unchecked, and the panel
        /// is hidden even when nothing was sent.
        /// </summary>
        private void BT_SEND_UPDATE_CNT_Click(object sender, EventArgs e) {
            if (INVALID_PRJ_DUT()) return;
            if (rwc.gRWC5020_IsConnected == 1) {
                if (CB_LORAWAN_VER.Text.Equals("1.1"))
                    rmt.query_remote_cmd("CONF:PROTOCOL:UPDATE_NFCNT " + TB_FCNT_VAL.Text);
                else
                    rmt.query_remote_cmd("CONF:PROTOCOL:UPDATE_FCNT " + TB_FCNT_VAL.Text);
            }

            PN_UPDATE_FCNT.Visible = false;
        }

        /// <summary>
        /// The application frame counter exists only for version 1.1, so nothing is sent for other
        /// versions, but the panel is still hidden.
        /// </summary>
        private void BT_SEND_UPDATE_AFCNT_Click(object sender, EventArgs e) {
            if (INVALID_PRJ_DUT()) return;
            if ((rwc.gRWC5020_IsConnected == 1) && (CB_LORAWAN_VER.Text.Equals("1.1"))) {
                rmt.query_remote_cmd("CONF:PROTOCOL:UPDATE_AFCNT " + TB_AFCNT_VAL.Text);
            }

            PN_AFCNT.Visible = false;
        }

        /// <summary>
        /// Returns the licence flag for the configured version, region and, for KR, operator.
        /// Version and region are matched by substring in order, so the first region test that
        /// matches decides. For example, version 1.0.3 with region US returns the US certification
        /// entry.
        /// </summary>
        bool ck_cert_lic() {
            if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3")) {
                if (GetText(LB_CFG_REGION).Contains("EU_8"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX];
                else if (GetText(LB_CFG_REGION).Contains("US"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX];
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX];
                else if (GetText(LB_CFG_REGION).Contains("KR")) {
                    // KR licences are split by operator; an operator that matches none of these
                    // gives false.
                    if (GetText(LB_CFG_LORA_OP).Contains("LoRaWAN"))
                        return rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX];
                    else if (GetText(LB_CFG_LORA_OP).Contains("SKT"))
                        return rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX];
                    else if (GetText(LB_CFG_LORA_OP).Contains("AIoT"))
                        return rwc.Lora_lic_val[rwc.LIC_CERTI_AIOT_IDX];
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX];
            }
            else if (GetText(LB_CFG_LORA_VER).Contains("1.0.4")) {
                if (GetText(LB_CFG_REGION).Contains("EU_8"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX];
                else if (GetText(LB_CFG_REGION).Contains("EU_4"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX];
                else if (GetText(LB_CFG_REGION).Contains("US"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX];
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX];
                else if (GetText(LB_CFG_REGION).Contains("KR")) {
                    // For 1.0.4 there is no AIoT entry, so KR with operator AIoT returns false.
                    if (GetText(LB_CFG_LORA_OP).Contains("LoRaWAN"))
                        return rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX];
                    else if (GetText(LB_CFG_LORA_OP).Contains("SKT"))
                        return rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX];
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX];
                else if (GetText(LB_CFG_REGION).Contains("RU"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX];
                else if (GetText(LB_CFG_REGION).Contains("AU"))
                    return rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX];
            }

            // Reached for any version, region or operator combination not listed above, which
            // means it is treated as unlicensed.
            return false;
        }
    }
}
