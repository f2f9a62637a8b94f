/*
 * Builds and sends the lines that set up one MAC command slot on the connected instrument, using
 * the state of a group of form controls. set_cmd_num_1 does nothing unless rwc reports a
 * connection. It then takes one of three paths: the user-defined checkbox, a gateway command list,
 * or an end-device command list, chosen by the text of the DUT type label. Each path first sends a
 * line naming the command type for the slot. Commands that carry parameters then send one line per
 * parameter, each of the form prefix, slot index, value, passed one at a time to
 * rmt.query_remote_cmd. Every path that matches ends with a call to send_user_defined_cmd.
 */
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets up command slot index from the MAC_1 controls. The index only goes into the text of
        /// each line; the controls read are always the MAC_1 set, whatever index is passed.
        /// Example: with index 2, an end device, DUTY_CYCLE selected and the duty cycle control
        /// showing 5, two lines go out in order. The first is lora_conf_link_inst_mac_cmd followed
        /// by " 2 DUTY_CYCLE", and the second is lora_conf_link_max_duty_cycle followed by " 2 5".
        /// </summary>
        private void set_cmd_num_1(int index)
        {
            // Compared with 1 rather than tested as a boolean. When not connected, the method ends
            // with no error or message.
            if (rwc.gRWC5020_IsConnected == 1)
            {
                string lv_msg_ack = "";
                // Reused for every line. Each assignment replaces it completely before the next
                // query_remote_cmd call.
                String msg_to_send = "";

                // Checked first, so it takes precedence over the DUT type label and both combo
                // boxes.
                if (CK_USER_DEFINED_MAC.Checked)
                {
                    // The line is the prefix, a space, the slot index, then USER_DEFINED. For
                    // index 1 that gives the prefix followed by " 1 USER_DEFINED".
                    msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " USER_DEFINED";
                    rmt.query_remote_cmd(msg_to_send);
                    lv_msg_ack += msg_to_send + "\n";
                    // Runs only after the slot type line has been passed to query_remote_cmd.
                    send_user_defined_cmd();
                }
                else
                {
                    // Uses Contains rather than Equals, so the label may carry other text around
                    // the type name.
                    if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                    {
                        // Gateway commands read no parameter controls here; each sends only the
                        // slot type line.
                        if (GetText(CB_UTIL_GWT_MAC_CMD_1).Equals("LINK_CHECK_REQ"))
                        {
                            // The combo text LINK_CHECK_REQ is sent as the shorter token
                            // LINK_CHECK. The other gateway items are sent unchanged.
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " LINK_CHECK";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_GWT_MAC_CMD_1).Equals("DEVICE_TIME"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DEVICE_TIME";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_GWT_MAC_CMD_1).Equals("DEVICE_MODE"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DEVICE_MODE";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_GWT_MAC_CMD_1).Equals("RESET_IND"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " RESET_IND";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        // Runs whether or not a gateway item matched. An unrecognised or empty
                        // selection still reaches send_user_defined_cmd, with no slot type line
                        // sent before it.
                        send_user_defined_cmd();
                    }
                    // END DEVICES
                    else if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                    {
                        // Every end-device branch sends the slot type line first, then its
                        // parameters in a fixed order, one query_remote_cmd call each.
                        if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("DEVICE_STATUS"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DEV_STATUS";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("LINK_ADR_REQ"))
                        {
                            // LINK_ADR_REQ has the longest sequence. After the type line come data
                            // rate, TX power, NbTrans and channel mask, then mask control only
                            // when its control is enabled, so four or five parameter lines follow.
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " LINK_ADR";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_adr_dr + " " + index.ToString() + " " + GetText(MAC_1_LINKADR_CB_DR);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_adr_tx_pow + " " + index.ToString() + " " + GetText(MAC_1_LINKADR_NUM_TXPOW);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_adr_nb_trans + " " + index.ToString() + " " + GetText(MAC_1_LINKADR_NUM_NB_TRANS);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // The 0x prefix is joined to the control text unchanged, with no
                            // number conversion. Text 00FF goes out as " 1 0x00FF" after the
                            // prefix for index 1, while text 255 would go out as 0x255. The text
                            // must therefore already be in hex digits to carry the intended value.
                            msg_to_send = rmt.lora_conf_link_adr_ch_mask + " " + index.ToString() + " 0x" + GetText(MAC_1_LINKADR_NUM_CH_MASK);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // Tests Enabled rather than the value. While the control is disabled,
                            // the mask control line is skipped entirely, whatever number it holds.
                            if (MAC_1_LINKADR_NUM_MASK_CTRL.Enabled)
                            {
                                msg_to_send = rmt.lora_conf_link_adr_mask_ctrl + " " + index.ToString() + " " + GetText(MAC_1_LINKADR_NUM_MASK_CTRL);
                                rmt.query_remote_cmd(msg_to_send);
                                lv_msg_ack += msg_to_send + "\n";
                            }
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("DUTY_CYCLE"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DUTY_CYCLE";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // This is the only parameter, so the command is one type line plus one
                            // value line.
                            msg_to_send = rmt.lora_conf_link_max_duty_cycle + " " + index.ToString() + " " + GetText(MAC_1_DUTY_CYCLE);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("RX_PARAM_SETUP"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " RX_PARAM_SETUP";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // The RX1 data rate offset is sent before the RX2 frequency and the
                            // RX2 data rate.
                            msg_to_send = rmt.lora_conf_prot_rx1_dr_offset + " " + index.ToString() + " " + GetText(MAC_1_RXSET_NUM_RX1_DR_OFF);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_prot_rx2_freq + " " + index.ToString() + " " + GetText(MAC_1_RXSET_NUM_RX2_FREQ);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_prot_rx2_dr + " " + index.ToString() + " " + GetText(MAC_1_RXSET_CB_RX2_DR);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("TX_PARAM_SETUP"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " TX_PARAM_SETUP";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // Max EIRP and both dwell times come from combo boxes, so their texts
                            // go out exactly as the combo items are written.
                            msg_to_send = rmt.lora_conf_link_max_eirp + " " + index.ToString() + " " + GetText(MAC_1_CB_MAX_EIRP);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_ul_dwell_time + " " + index.ToString() + " " + GetText(MAC_1_TXSET_CB_UL_TIME);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_dl_dwell_time + " " + index.ToString() + " " + GetText(MAC_1_TXSET_CB_DL_TIME);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("NEW_CHANNEL"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " NEW_CHANNEL";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // The mode is sent first, then channel index, max data rate and min
                            // data rate, so max precedes min in the sequence.
                            msg_to_send = rmt.lora_conf_link_new_ch_mode + " " + index.ToString() + " " + GetText(MAC_1_NEWCH_CB_MODE);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_new_ch_idx + " " + index.ToString() + " " + GetText(MAC_1_NEWCH_NUM_INDEX);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_new_ch_max_dr + " " + index.ToString() + " " + GetText(MAC_1_NEWCH_NUM_MAX_DR);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_new_ch_min_dr + " " + index.ToString() + " " + GetText(MAC_1_NEWCH_NUM_MIN_DR);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("RX_TIMING_SETUP"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " RX_TIMING_SETUP";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // A single receive delay value follows the type line.
                            msg_to_send = rmt.lora_conf_link_rx_rcv_delay + " " + index.ToString() + " " + GetText(MAC_1_RXTIME_NUM_DELAY);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("DL_CHANNEL"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DL_CHANNEL";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // The channel index line is sent before the frequency line for the
                            // same slot.
                            msg_to_send = rmt.lora_conf_link_dl_ch_idx + " " + index.ToString() + " " + GetText(MAC_1_DLCH_NUM_INDEX);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_dl_ch_freq + " " + index.ToString() + " " + GetText(MAC_1_DLCH_NUM_FREQ);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("ACTIVATE_TM"))
                        {
                            // ACTIVATE_TM, DEACTIVATE_TM, CONFIRMED_TM and UNCONFIRMED_TM each
                            // send only the type line, using the combo text as the token.
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " ACTIVATE_TM";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("DEACTIVATE_TM"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " DEACTIVATE_TM";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("CONFIRMED_TM"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " CONFIRMED_TM";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("UNCONFIRMED_TM"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " UNCONFIRMED_TM";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("ECHO_REQUEST_TM"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " ECHO_REQUEST_TM";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // The length is sent before the payload. The two values come from
                            // separate controls and are sent independently.
                            msg_to_send = rmt.lora_conf_link_echo_tm_len + " " + index.ToString() + " " + GetText(MAC_1_ECHO_LEN);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // The payload text is appended as typed. A payload containing spaces
                            // ends up as several space-separated words after the slot index, and
                            // an empty box leaves the line ending with the space after the index.
                            msg_to_send = rmt.lora_conf_link_echo_tm_pl + " " + index.ToString() + " " + GetText(MAC_1_ECHO_REQ_TB_PAYLOAD);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("TRIGGER_JOIN_REQ_TM"))
                        {
                            // Sends only the type line; no parameter controls are read.
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " TRIGGER_JOIN_REQ_TM";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("ENABLE_CW_MODE_TM"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " ENABLE_CW_MODE_TM";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // CW timeout, frequency and power follow in that order, each from its
                            // own numeric control.
                            msg_to_send = rmt.lora_conf_link_cw_timeout + " " + index.ToString() + " " + GetText(MAC_1_CW_TOUT_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_cw_freq + " " + index.ToString() + " " + GetText(MAC_1_CW_FREQ_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_cw_pow + " " + index.ToString() + " " + GetText(MAC_1_CW_POWR_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("BEACON_FREQ"))
                        {
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " BEACON_FREQ";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            // The beacon frequency is the only parameter.
                            msg_to_send = rmt.lora_conf_link_beacon_freq + " " + index.ToString() + " " + GetText(MAC_1_BEACON_FREQ_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("PING_SLOT_CH_REQ"))
                        {
                            // The combo text PING_SLOT_CH_REQ is sent as PING_SLOT_CH. It is
                            // followed by the ping slot frequency, then a data rate taken from a
                            // combo box.
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " PING_SLOT_CH";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_ping_freq + " " + index.ToString() + " " + GetText(MAC_1_PING_FREQ_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_ping_dr + " " + index.ToString() + " " + GetText(MAC_1_PING_DR_CB);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("FORCE_REJOIN_REQ"))
                        {
                            // Sent as FORCE_REJOIN. Four parameter lines follow: data rate, rejoin
                            // type, retry count and period.
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " FORCE_REJOIN";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_rejoin_dr + " " + index.ToString() + " " + GetText(MAC_1_FORCE_REJOIN_DR_CB);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_rejoin_type + " " + index.ToString() + " " + GetText(MAC_1_FORCE_REJOIN_TYPE_CB);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_rejoin_retry + " " + index.ToString() + " " + GetText(MAC_1_FORCE_REJOIN_RETRY_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_rejoin_period + " " + index.ToString() + " " + GetText(MAC_1_FORCE_REJOIN_PERIOD_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("REJOIN_SETUP_REQ"))
                        {
                            // Sent as REJOIN_SETUP, with the max time value sent before the max
                            // count value.
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " REJOIN_SETUP";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_rejoin_max_time_n + " " + index.ToString() + " " + GetText(MAC_1_REJOIN_MAX_T_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_rejoin_max_cnt_n + " " + index.ToString() + " " + GetText(MAC_1_REJOIN_MAX_CNT_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        else if (GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("ADR_SETUP_REQ"))
                        {
                            // Sent as ADR_SETUP, with the limit exponent sent before the delay
                            // exponent.
                            msg_to_send = rmt.lora_conf_link_inst_mac_cmd + " " + index.ToString() + " ADR_SETUP";
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_adr_limit_exp + " " + index.ToString() + " " + GetText(MAC_1_ADR_SETUP_LIMIT_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";

                            msg_to_send = rmt.lora_conf_link_adr_dly_exp + " " + index.ToString() + " " + GetText(MAC_1_ADR_DELAY_CM_NUM);
                            rmt.query_remote_cmd(msg_to_send);
                            lv_msg_ack += msg_to_send + "\n";
                        }
                        // Reached after any end-device branch, including when no item matched. So
                        // once connected and with the checkbox clear, send_user_defined_cmd always
                        // runs for an end device.
                        send_user_defined_cmd();
                    }
                }

            }
        }
    }
}
