/*
 * Builds and runs downlink network-command transmissions on the connected tester from the current
 * form state. A click on the send button starts a worker thread that does several things in turn:
 * it waits for any previous send and the link-analysis thread to go quiet, and it checks that the
 * tester reports IDLE. It then sends the command count and each checked command slot with its
 * parameters, the downlink slot, the message type, the field and any user payload, and finally the
 * execute command. The shared flags gSetMacCmd_Preparing and gSetMacCmd_Flag mark the preparing
 * and sending phases, and the stop path clears them. The script button starts or flags down a
 * separate background script thread. Two small helpers pull fields out of pipe-separated and
 * space-separated command strings.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json;
using CefSharp;
using CefSharp.WinForms;
using System.Threading;
using System.Windows;
using ThreadState = System.Threading.ThreadState;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;
using Padding = System.Windows.Forms.Padding;
using ListViewItem = System.Windows.Forms.ListViewItem;
using System.Security.Policy;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sends the command chosen in the third command slot, tagged with index. The index is its
        /// 1-based position among the checked slots, as assigned by start_send_mac_cmd_single.
        /// Every command in a branch carries that same index, so the tester can group the
        /// instruction and its parameters under one command number.
        /// </summary>
        private void set_cmd_num_3(int index)
        {
            // When the tester is not connected, nothing is sent and the method returns without
            // effect.
            if (rwc.gRWC5020_IsConnected == 1)
            {
                string str_rtn = "";
                string str_test = "";

                // The DUT type label decides which combo box is read. A label that contains
                // neither "GATEWAY" nor "END DEVICE" sends nothing. The combo comparisons use
                // exact, case-sensitive Equals, so text matching no branch also sends nothing.
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) //gui upload
                {
                    // Gateway commands take no parameters: only the instruction line is sent. For
                    // example, index 1 with LINK_CHECK_REQ sends lora_conf_link_inst_mac_cmd
                    // followed by " 1 LINK_CHECK".
                    if (GetText(CB_UTIL_GWT_MAC_CMD_3).Equals("LINK_CHECK_REQ"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " LINK_CHECK";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }
                    else if (GetText(CB_UTIL_GWT_MAC_CMD_3).Equals("DEVICE_TIME"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DEVICE_TIME";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }
                    else if (GetText(CB_UTIL_GWT_MAC_CMD_3).Equals("DEVICE_MODE"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DEVICE_MODE";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }
                    else if (GetText(CB_UTIL_GWT_MAC_CMD_3).Equals("RESET_IND"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " RESET_IND";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    // In several end-device branches the keyword sent differs from the combo text.
                    // For example, DEVICE_STATUS is sent as DEV_STATUS, and the *_REQ entries drop
                    // their suffix. Changing combo items therefore means keeping both strings in
                    // step.
                    if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("DEVICE_STATUS"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DEV_STATUS";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("LINK_ADR_REQ"))
                    {
                        // The instruction line always goes first and its parameter lines follow,
                        // each with the same index.
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " LINK_ADR";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_adr_dr + " " + index.ToString() + " " + GetText(MAC_3_LINKADR_CB_DR);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_adr_tx_pow + " " + index.ToString() + " " + GetText(MAC_3_LINKADR_NUM_TXPOW);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_adr_nb_trans + " " + index.ToString() + " " + GetText(MAC_3_LINKADR_NUM_NB_TRANS);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The channel mask control holds bare hex digits and "0x" is prefixed
                        // here. For example, control text "00FF" at index 2 is sent as
                        // "<lora_conf_link_adr_ch_mask> 2 0x00FF".
                        str_test = rmt.lora_conf_link_adr_ch_mask + " " + index.ToString() + " 0x" + GetText(MAC_3_LINKADR_NUM_CH_MASK);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The mask-control parameter is sent only while its control is enabled, so
                        // the tester receives four or five LINK_ADR parameter lines depending on
                        // form state.
                        if (MAC_3_LINKADR_NUM_MASK_CTRL.Enabled)
                        {
                            str_test = rmt.lora_conf_link_adr_mask_ctrl + " " + index.ToString() + " " + GetText(MAC_3_LINKADR_NUM_MASK_CTRL);
                            rmt.query_remote_cmd(str_test);
                            str_rtn += str_test + "\n";
                        }
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("DUTY_CYCLE"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DUTY_CYCLE";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // Example: index 3 with MAC_3_DUTY_CYCLE showing "5" sends "<inst_mac_cmd>
                        // 3 DUTY_CYCLE", then "<lora_conf_link_max_duty_cycle> 3 5".
                        str_test = rmt.lora_conf_link_max_duty_cycle + " " + index.ToString() + " " + GetText(MAC_3_DUTY_CYCLE);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("RX_PARAM_SETUP"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " RX_PARAM_SETUP";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The three RX parameter lines are sent in a fixed order: RX1 data-rate
                        // offset, then RX2 frequency, then RX2 data rate. Each value is passed as
                        // the control's text without conversion.
                        str_test = rmt.lora_conf_prot_rx1_dr_offset + " " + index.ToString() + " " + GetText(MAC_3_RXSET_NUM_RX1_DR_OFF);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_prot_rx2_freq + " " + index.ToString() + " " + GetText(MAC_3_RXSET_NUM_RX2_FREQ);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_prot_rx2_dr + " " + index.ToString() + " " + GetText(MAC_3_RXSET_CB_RX2_DR);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("TX_PARAM_SETUP"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " TX_PARAM_SETUP";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_max_eirp + " " + index.ToString() + " " + GetText(MAC_3_CB_MAX_EIRP);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_ul_dwell_time + " " + index.ToString() + " " + GetText(MAC_3_TXSET_CB_UL_TIME);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_dl_dwell_time + " " + index.ToString() + " " + GetText(MAC_3_TXSET_CB_DL_TIME);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("NEW_CHANNEL"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " NEW_CHANNEL";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The NEW_CHANNEL parameters go in the order mode, index, max data rate,
                        // min data rate. The control text is forwarded unchanged, so the range
                        // checks are whatever the controls enforce.
                        str_test = rmt.lora_conf_link_new_ch_mode + " " + index.ToString() + " " + GetText(MAC_3_NEWCH_CB_MODE);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_new_ch_idx + " " + index.ToString() + " " + GetText(MAC_3_NEWCH_NUM_INDEX);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_new_ch_max_dr + " " + index.ToString() + " " + GetText(MAC_3_NEWCH_NUM_MAX_DR);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_new_ch_min_dr + " " + index.ToString() + " " + GetText(MAC_3_NEWCH_NUM_MIN_DR);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("RX_TIMING_SETUP"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " RX_TIMING_SETUP";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_rx_rcv_delay + " " + index.ToString() + " " + GetText(MAC_3_RXTIME_NUM_DELAY);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("DL_CHANNEL"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DL_CHANNEL";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_dl_ch_idx + " " + index.ToString() + " " + GetText(MAC_3_DLCH_NUM_INDEX);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_dl_ch_freq + " " + index.ToString() + " " + GetText(MAC_3_DLCH_NUM_FREQ);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("ACTIVATE_TM"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " ACTIVATE_TM";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("DEACTIVATE_TM"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DEACTIVATE_TM";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("CONFIRMED_TM"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " CONFIRMED_TM";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("UNCONFIRMED_TM"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " UNCONFIRMED_TM";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("ECHO_REQUEST_TM"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " ECHO_REQUEST_TM";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The echo length is sent before the echo payload text. The two values are
                        // taken independently from their controls, and nothing here checks that
                        // they agree.
                        str_test = rmt.lora_conf_link_echo_tm_len + " " + index.ToString() + " " + GetText(MAC_3_ECHO_LEN);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_echo_tm_pl + " " + index.ToString() + " " + GetText(MAC_3_ECHO_REQ_TB_PAYLOAD);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("TRIGGER_JOIN_REQ_TM"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " TRIGGER_JOIN_REQ_TM";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("ENABLE_CW_MODE_TM"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " ENABLE_CW_MODE_TM";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The continuous-wave test command is followed by three parameter lines in
                        // the order timeout, frequency, power.
                        str_test = rmt.lora_conf_link_cw_timeout + " " + index.ToString() + " " + GetText(MAC_3_CW_TOUT_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_cw_freq + " " + index.ToString() + " " + GetText(MAC_3_CW_FREQ_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_cw_pow + " " + index.ToString() + " " + GetText(MAC_3_CW_POWR_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("BEACON_FREQ"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " BEACON_FREQ";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_beacon_freq + " " + index.ToString() + " " + GetText(MAC_3_BEACON_FREQ_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("PING_SLOT_CH_REQ"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " PING_SLOT_CH";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_ping_freq + " " + index.ToString() + " " + GetText(MAC_3_PING_FREQ_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_ping_dr + " " + index.ToString() + " " + GetText(MAC_3_PING_DR_CB);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("FORCE_REJOIN_REQ"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " FORCE_REJOIN";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The forced-rejoin branch sends four parameter lines after the
                        // instruction: data rate, type, retry count and period.
                        str_test = rmt.lora_conf_link_rejoin_dr + " " + index.ToString() + " " + GetText(MAC_3_FORCE_REJOIN_DR_CB);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_rejoin_type + " " + index.ToString() + " " + GetText(MAC_3_FORCE_REJOIN_TYPE_CB);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_rejoin_retry + " " + index.ToString() + " " + GetText(MAC_3_FORCE_REJOIN_RETRY_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_rejoin_period + " " + index.ToString() + " " + GetText(MAC_3_FORCE_REJOIN_PERIOD_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("REJOIN_SETUP_REQ"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " REJOIN_SETUP";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The rejoin setup sends its max-time value before its max-count value,
                        // both as raw control text.
                        str_test = rmt.lora_conf_link_rejoin_max_time_n + " " + index.ToString() + " " + GetText(MAC_3_REJOIN_MAX_T_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_rejoin_max_cnt_n + " " + index.ToString() + " " + GetText(MAC_3_REJOIN_MAX_CNT_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";
                    }

                    else if (GetText(CB_UTIL_EDT_MAC_CMD_3).Equals("ADR_SETUP_REQ"))
                    {
                        str_test = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " ADR_SETUP";
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        // The ADR setup sends the limit exponent, then the delay exponent.
                        str_test = rmt.lora_conf_link_adr_limit_exp + " " + index.ToString() + " " + GetText(MAC_3_ADR_SETUP_LIMIT_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                        str_test = rmt.lora_conf_link_adr_dly_exp + " " + index.ToString() + " " + GetText(MAC_3_ADR_DELAY_CM_NUM);
                        rmt.query_remote_cmd(str_test);
                        str_rtn += str_test + "\n";

                    }
                }
            }
        }
        /// <summary>
        /// Runs on a worker thread started by send_mac_cmd_click. It disables the send button,
        /// waits for the previous send and the link-analysis thread to finish, and aborts if the
        /// tester is not IDLE. Otherwise it configures the checked command slots plus the slot,
        /// type, field and user payload, then issues the execute command. It ends by marking the
        /// shared flags as sending.
        /// </summary>
        private void start_send_mac_cmd_single()
        {
            send_malfunction_cmd();
            set_send_mac_cmd_btn_wait();
            // gSetMacCmd_Preparing is raised before the waits so other code can see that a send is
            // being assembled.
            rwc.gSetMacCmd_Preparing = 1;
            myDebug_msg("Waiting available");
            // The budget is 100 with a 100 ms sleep, which allows 101 checks, roughly 10 seconds.
            // On timeout the loop just breaks and the method continues as if the wait had
            // succeeded.
            int cnt = 100;
            while (true)
            {
                if (rwc.gSetMacCmd_Flag == 0)
                {
                    rwc.gSetMacCmd_Preparing = 1;
                    break;
                }
                if (cnt-- == 0)
                {
                    break;
                }
                System.Threading.Thread.Sleep(100);
            }
            // The second wait, on gThread_LA_Busy_Flag, has its own 10-second budget. The worst
            // case before the status query is therefore about 20 seconds.
            cnt = 100;
            while (true)
            {
                if (rwc.gThread_LA_Busy_Flag == 0)
                {
                    rwc.gSetMacCmd_Preparing = 1;
                    break;
                }
                if (cnt-- == 0)
                {
                    break;
                }
                System.Threading.Thread.Sleep(100);
            }
            myDebug_msg("Waiting done..");
            string str_rtn;

            // A reply is treated as busy only when it is non-empty and lacks "IDLE". An empty
            // reply therefore falls through and the send proceeds.
            str_rtn = rmt.query_remote_cmd("READ:LINK:MAC_SEND_STATUS?");

            // On a busy tester both flags are cleared, "NA now" is logged to the spy box, and the
            // buttons are restored before returning. No configuration is sent.
            if (str_rtn.Length > 0 && !str_rtn.Contains("IDLE"))
            {
                rwc.gSetMacCmd_Flag = 0;
                rwc.gSetMacCmd_Preparing = 0;

                myAddText(RTB_SPY, SPY_TEXT, "NA now" + "\n");
                set_send_mac_cmd_btn_idle();
                set_bt_run_mac_script_en();
                return;
            }
            // mac_num packs the indexes of the checked slots consecutively from 1. For example,
            // with only slots 2 and 3 checked, slot 2 is sent as command 1 and slot 3 as command
            // 2. The third slot does not increment because it is last.
            int mac_num = 1;

            int num_mac = get_num_mac_cmds();
            if (num_mac > 0)
            {
                // Both buttons are disabled while the command list is being sent. Only BT_MAC_SEND
                // is re-enabled at the end of this method.
                rwc.Dlg_Enable(BT_RUN_MAC_SCRIPT, false);
                rwc.Dlg_Enable(BT_MAC_SEND, false);

                get_and_show_logging_msg();

                // The answer timeout and the total command count are sent before any individual
                // command, ahead of the per-index lines.
                rmt.query_remote_cmd("CONF:LINK:MAC_ANS_TO " + GetText(NUM_MAC_AND_TO));
                rmt.query_remote_cmd(rmt.lora_conf_link_num_of_cmd + " " + num_mac.ToString());

                // The end-device and gateway branches are identical. A DUT type matching neither
                // sends the count but no commands.
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) // edt upload
                {
                    if (CK_MAC_CMD_1_SET.Checked)
                    {
                        set_cmd_num_1(mac_num);
                        mac_num++;
                    }
                    if (CK_MAC_CMD_2_SET.Checked)
                    {
                        set_cmd_num_2(mac_num);
                        mac_num++;
                    }
                    if (CK_MAC_CMD_3_SET.Checked)
                    {
                        set_cmd_num_3(mac_num);
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) // gateway
                {
                    if (CK_MAC_CMD_1_SET.Checked)
                    {
                        set_cmd_num_1(mac_num);
                        mac_num++;
                    }
                    if (CK_MAC_CMD_2_SET.Checked)
                    {
                        set_cmd_num_2(mac_num);
                        mac_num++;
                    }
                    if (CK_MAC_CMD_3_SET.Checked)
                    {
                        set_cmd_num_3(mac_num);
                    }
                }
                // When the slot group is visible, RXR takes priority if its label is shown;
                // otherwise the checked RX1 or RX2 radio decides. If neither radio is checked, no
                // slot command is sent.
                if (GR_LINK_DL_SLOT.Visible)
                {
                    if (LB_WOR_RXR.Visible)
                    {
                        rmt.query_remote_cmd("CONF:PROTOCOL:DOWNLINK_SLOT RXR");
                    }
                    else
                    {
                        if (RB_LA_DL_SLOT_RX1.Checked)
                        {
                            rmt.query_remote_cmd("CONF:PROTOCOL:DOWNLINK_SLOT RX1");
                        }
                        else if (RB_LA_DL_SLOT_RX2.Checked)
                        {
                            rmt.query_remote_cmd("CONF:PROTOCOL:DOWNLINK_SLOT RX2");
                        }
                    }
                }

                else if (GetText(LB_CFG_CLASS).Contains("Class B"))
                {
                    rmt.query_remote_cmd("CONF:PROTOCOL:DOWNLINK_SLOT PING");
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    rmt.query_remote_cmd("CONF:PROTOCOL:DOWNLINK_SLOT RXC");
                }

                // With neither radio checked, no message-type command is sent.
                if (RB_MAC_CONF.Checked)
                {
                    rmt.query_remote_cmd(rmt.lora_conf_link_mac_type + " CONFIRMED");
                }
                else if (RB_MAC_UNCONF.Checked)
                {
                    rmt.query_remote_cmd(rmt.lora_conf_link_mac_type + " UNCONFIRMED");
                }

                // The field choice is sent here. send_user_defined_cmd reads the same radios, so
                // the user payload commands match the field announced to the tester.
                if (RB_CMD_FIEDL_PL.Checked)
                {
                    rmt.query_remote_cmd(rmt.lora_conf_link_mac_field + " PAYLOAD");
                }
                else if (RB_CMD_FIEDL_FO.Checked)
                {
                    rmt.query_remote_cmd(rmt.lora_conf_link_mac_field + " FOPTS");
                }

                // User payload settings must be in place before the execute command, because the
                // send starts on the next line.
                send_user_defined_cmd();

                // After execution, Preparing drops to 0 and gSetMacCmd_Flag rises to 1. That flag
                // is what the first wait loop of the next send waits to see cleared.
                rmt.query_remote_cmd(rmt.lora_exec_link_mac_send);
                rwc.gSetMacCmd_Preparing = 0;
                rwc.gSetMacCmd_Flag = 1;
            }
            else
            {
                // With no commands counted, the count and slot settings are skipped, but the user
                // payload is still configured and the send is still executed.
                send_user_defined_cmd();
                rmt.query_remote_cmd(rmt.lora_exec_link_mac_send);
                rwc.gSetMacCmd_Preparing = 0;
                rwc.gSetMacCmd_Flag = 1;
            }
            // BT_RUN_MAC_SCRIPT stays disabled on the send path. stop_send_mac_cmd_single is what
            // re-enables it.
            rwc.Dlg_Enable(BT_MAC_SEND, true);
        }

        /// <summary>
        /// Configures the user-supplied port, payload and FOpts on the tester. Which commands are
        /// sent depends on the user-defined checkbox, the field radios and whether the payload
        /// group is visible.
        /// </summary>
        private void send_user_defined_cmd()
        {
            if (CK_USER_DEFINED_MAC.Checked == true)
            {
                // In payload mode, the port and size are always sent. The payload text is sent
                // only when the box is non-empty.
                if (RB_CMD_FIEDL_PL.Checked) // Payload
                {
                    rmt.query_remote_cmd("CONF:LINK:FPORT " + GetText(NUM_MAC_FPORT));
                    rmt.query_remote_cmd("CONF:LINK:PAYLOAD_SIZE " + GetText(NUM_USER_PAYLOAD_SIZE));
                    if (TB_USER_PAYLOAD.Text.Length > 0)
                    {
                        rmt.query_remote_cmd("CONF:LINK:PAYLOAD " + GetText(TB_USER_PAYLOAD));
                    }
                }
                else if (RB_CMD_FIEDL_FO.Checked) // Foption
                {
                    // In FOpts mode, the FOpts size and bytes come from MAC_1_USER_TB_PAYLOAD and
                    // are sent first. The port and the FOpts-mode payload size and text follow.
                    // Each empty text box skips only its own data command.
                    rmt.query_remote_cmd("CONF:LINK:FOPTS_SIZE " + GetText(NUM_MAC_FOPT_SIZE));
                    if (MAC_1_USER_TB_PAYLOAD.Text.Length > 0)
                    {
                        rmt.query_remote_cmd("CONF:LINK:FOPTS " + GetText(MAC_1_USER_TB_PAYLOAD));
                    }

                    rmt.query_remote_cmd("CONF:LINK:FPORT " + GetText(NUM_MAC_FPORT));
                    rmt.query_remote_cmd("CONF:LINK:FOPTS_PAYLOAD_SIZE " + GetText(NUM_USER_PAYLOAD_SIZE));
                    if (TB_USER_PAYLOAD.Text.Length > 0)
                    {
                        rmt.query_remote_cmd("CONF:LINK:FOPTS_PAYLOAD " + GetText(TB_USER_PAYLOAD));
                    }
                }
            }
            else if (GR_USER_PAYLOAD.Visible) // Craft msg
            {
                rmt.query_remote_cmd("CONF:LINK:FPORT " + GetText(NUM_MAC_FPORT));
                rmt.query_remote_cmd("CONF:LINK:FOPTS_PAYLOAD_SIZE " + GetText(NUM_USER_PAYLOAD_SIZE));
                if (TB_USER_PAYLOAD.Text.Length > 0)
                {
                    rmt.query_remote_cmd("CONF:LINK:FOPTS_PAYLOAD " + GetText(TB_USER_PAYLOAD));
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread started by send_mac_cmd_click when the button reads STOP. It
        /// asks the tester to stop sending and clears the shared send flags.
        /// </summary>
        private void stop_send_mac_cmd_single()
        {
            rwc.gSetMacCmd_Preparing = 1;
            string str_rtn;

            str_rtn = rmt.query_remote_cmd("EXEC:LINK:MAC_STOP");
            // A "DENIED" reply ends the method after the message box: the flags are cleared and
            // the send button re-enabled. set_send_mac_cmd_btn_idle is not called and
            // BT_RUN_MAC_SCRIPT is not re-enabled on this path.
            if (str_rtn.Contains("DENIED"))
            {
                System.Windows.Forms.MessageBox.Show("Cannot stop while CW Test Mode", "INFORMATION",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                rwc.Dlg_Enable(BT_MAC_SEND, true);
                rwc.gSetMacCmd_Flag = 0;
                rwc.gSetMacCmd_Preparing = 0;
                return;
            }
            // Any other reply, including an empty one, is taken as a successful stop.
            rwc.gSetMacCmd_Flag = 0;
            rwc.gSetMacCmd_Preparing = 0;
            set_send_mac_cmd_btn_idle();
            rwc.Dlg_Enable(BT_RUN_MAC_SCRIPT, true);
        }

        /// <summary>
        /// Handles the send/stop button: it applies several guards and then starts either
        /// start_send_mac_cmd_single or stop_send_mac_cmd_single on a new thread. The thread is
        /// stored in thr_stop_mac_send_single for both cases.
        /// </summary>
        private void send_mac_cmd_click()
        {
            // The two payload boxes are passed through add_zero_in_TB before any guard, so this
            // happens even when the click is then rejected.
            add_zero_in_TB(TB_USER_PAYLOAD);
            add_zero_in_TB(MAC_1_USER_TB_PAYLOAD);

            // While gDisp_thread_flag is 1, the click only shows the wait popup.
            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            // A 5021P tester with a gateway DUT is refused outright.
            if (GetText(LB_DORRIBEX5020x).Contains("5021P"))
            {
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    System.Windows.Forms.MessageBox.Show("RWC5021P dose not support GWT" + "\n" + "Create a new DUT file in EDT mode");
                    return;
                }
            }

            // Nothing happens while BT_RUN_LINK still offers START.
            if (BT_RUN_LINK.Text.Contains("START"))
            {
                return;
            }
            // The send check uses Contains but the stop check uses an exact Equals, so the button
            // must read exactly "STOP" for stopping. When the tester is not connected, either
            // branch does nothing without a message.
            if (BT_MAC_SEND.Text.Contains("SEND"))
            {
                if (rwc.gRWC5020_IsConnected == 1)
                {
                    // Zero counted commands are rejected here, so the send thread starts only when
                    // at least one command was counted at click time.
                    if (get_num_mac_cmds() == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Select at least one command");
                        return;
                    }
                    // Unlike the script thread, this thread is not marked as background.
                    thr_stop_mac_send_single = new System.Threading.Thread(this.start_send_mac_cmd_single);
                    thr_stop_mac_send_single.Start();
                }
            }
            else if (BT_MAC_SEND.Text.Equals("STOP"))
            {
                if (rwc.gRWC5020_IsConnected == 1)
                {
                    // The button is disabled before the stop thread starts to block repeat clicks.
                    // stop_send_mac_cmd_single re-enables it on both of its paths.
                    rwc.Dlg_Enable(BT_MAC_SEND, false);
                    thr_stop_mac_send_single = new System.Threading.Thread(this.stop_send_mac_cmd_single);
                    thr_stop_mac_send_single.Start();
                }
            }
        }

        private void BT_MAC_SEND_Click(object sender, EventArgs e)
        {
            send_mac_cmd_click();
        }

        //Exe command on each block level
        private void BT_RUN_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            // The socket is initialized on demand before any guard, so it may be created even when
            // the click is then rejected.
            if (rmt.rwcSock2 == null)
            {
                rmt.init_socket(1, TB_IPADR.Text, "5001", true, 5000);
            }

            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            if (GetText(LB_DORRIBEX5020x).Contains("5021P"))
            {
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    System.Windows.Forms.MessageBox.Show("RWC5021P dose not support GWT" + "\n" + "Create a new DUT file in EDT mode");
                    return;
                }
            }
            // A return value of -1 from check_connection_valid_proj aborts the click.
            if (check_connection_valid_proj() == -1) return;

            if (TREE_MAC_CMD_SCRIPT.Nodes.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("No item is added");
                return;
            }
            // If the license check fails, the buttons are restored through
            // enable_buttons_after_logging before returning.
            if (check_5021p_lic() == -1)
            {
                enable_buttons_after_logging();
                return;
            }

            // When running and the link evaluation is not yet started, it is started first. The
            // one-second sleep runs on every RUN click, on the UI thread.
            if (BT_RUN_MAC_SCRIPT.Text.Equals("RUN")) // distinguish stop or running
            {
                if (BT_RUN_LINK.Text.Contains("START")) // Dut to dut test, it starts the LoRa Evaluation automatically
                {
                    click_run_LA();
                }
                System.Threading.Thread.Sleep(1000);
            }

            // The button text is read again after click_run_LA and the sleep, so the branch
            // reflects the state at this point.
            if (BT_RUN_MAC_SCRIPT.Text.Equals("RUN"))
            {
                rwc.gProgRunningFlag = 1;
                rwc.gRunStat = rwc.RUNNING_SCRIPT_TEST;
                rwc.gAtest_flag = 1; // 오토런 플레그
                gui_disable_buttons_4_run_script();
                // The script thread is a background thread, so it does not keep the process alive
                // on exit.
                thr_auto_scrt = new System.Threading.Thread(new ThreadStart(Thread_MacScript));
                BT_MAC_SEND.Enabled = false;
                thr_auto_scrt.IsBackground = true;
                thr_auto_scrt.Start();
            }
            else if (BT_RUN_MAC_SCRIPT.Text.Equals("STOP"))
            {

                // Stopping does not join or abort thr_auto_scrt: it only clears gProgRunningFlag
                // and gAtest_flag. It also shows "Waiting..." with the button disabled, and leaves
                // the rest to the running script thread.
                rwc.gRunStat = rwc.RUNNING_SCRIPT_TEST;
                BT_RUN_MAC_SCRIPT.Text = "Waiting...";
                rwc.Dlg_Enable(BT_RUN_MAC_SCRIPT, false);
                rwc.gProgRunningFlag = 0;
                rwc.gAtest_flag = 0;
            }
        }
        private void BT_SKIP_SCRIPT_RUN_Click(object sender, EventArgs e)
        {
            // The skip request is raised only while the run button reads STOP, which is the only
            // time a script is running.
            if (BT_RUN_MAC_SCRIPT.Text.Contains("STOP"))
               rwc.gSkipScripRunFlag = 1;
        }

        /// <summary>
        /// Returns the pipe-separated field at idx, with idx clamped into range. For example,
        /// "A|B|C" gives "C" for idx 5 and "A" for idx -1. An empty string yields the single empty
        /// field.
        /// </summary>
        private string get_info_from_cmd_params(Int32 idx, string myCMD)
        {
            string rtnVal = "";

            string[] pSplit = myCMD.Split("|".ToCharArray());
            try
            {
                // The clamping keeps the index access in bounds, and any exception is swallowed so
                // the result falls back to an empty string.
                idx = (idx >= pSplit.Length ? pSplit.Length - 1 : (idx < 0 ? 0 : idx));
                rtnVal = pSplit[idx];
            }
            catch
            {

            }

            return rtnVal;
        }
        /// <summary>
        /// Returns the first space-separated token, but only when at least two tokens exist. For
        /// example, "SEND 3" gives "SEND", while "SEND" alone or " SEND 3" with a leading space
        /// gives an empty string.
        /// </summary>
        private string split_cmd_from_script(String CMD_PARAMS)
        {
            string rtnVal = "";


            string[] s2 = CMD_PARAMS.Split(' ');
            if (s2.Length > 1)
            {
                if (s2[0].Length > 0)
                {
                    rtnVal = s2[0];
                }
                else
                {
                    rtnVal = "";
                }
            }
            return rtnVal;
        }
    }
}
