/*
 * Turns the LoRaWAN MAC command chosen on the form into remote queries for one numbered slot on a
 * connected instrument. set_cmd_num_2 reads the device-type label to choose between the gateway
 * and end-device command lists, then reads the selected command from the matching combo box. For
 * that command it sends one line naming the command for the slot, followed by one line per setting
 * of that command. Each line is a keyword string held by rmt, a space, the slot index, a space,
 * and a value. Nothing is sent unless rwc reports a connection, and a command text that matches no
 * branch sends nothing.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// index is the slot number and is inserted after every keyword. For example, index 3 with
        /// LINK_CHECK_REQ on a gateway sends the instruction keyword followed by "3 LINK_CHECK".
        /// Within each command the line naming the command is always sent before its settings.
        /// </summary>
        private void set_cmd_num_2(int index)
        {
            // When not connected, the method returns without reading any control or sending
            // anything.
            if (rwc.gRWC5020_IsConnected == 1)
            {
                // temp accumulates every sent line, each followed by "\n", in send order;
                // query_temp holds only the line currently being sent.
                string temp = "";
                string query_temp = "";

                // Contains is used rather than Equals, so a label such as "DUT: GATEWAY" still
                // matches. The gateway test runs first, so a label containing both words is
                // handled as a gateway.
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    // Gateway commands carry no settings; each branch sends a single line.
                    // LINK_CHECK_REQ is sent as the shorter token LINK_CHECK, while the other
                    // gateway commands keep the text of the combo box.
                    if (GetText(CB_UTIL_GWT_MAC_CMD_2).Equals("LINK_CHECK_REQ"))
                    {
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " LINK_CHECK";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_GWT_MAC_CMD_2).Equals("DEVICE_TIME"))
                    {
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " DEVICE_TIME";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_GWT_MAC_CMD_2).Equals("DEVICE_MODE"))
                    {
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " DEVICE_MODE";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_GWT_MAC_CMD_2).Equals("RESET_IND"))
                    {
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " RESET_IND";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    // DEVICE_STATUS takes no settings and is sent as DEV_STATUS, one line.
                    if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("DEVICE_STATUS"))
                    {
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " DEV_STATUS";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("LINK_ADR_REQ"))
                    {
                        // Sends five lines, or six when the mask-control field is enabled: the
                        // command, then data rate, TX power, NbTrans and channel mask. With index
                        // 2 and mask control disabled, five queries go out, each carrying " 2 "
                        // after its keyword.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " LINK_ADR";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_adr_dr + " " + index + " " + GetText(MAC_2_LINKADR_CB_DR);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_adr_tx_pow + " " + index + " " + GetText(MAC_2_LINKADR_NUM_TXPOW);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_adr_nb_trans + " " + index + " " + GetText(MAC_2_LINKADR_NUM_NB_TRANS);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_adr_ch_mask + " " + index + " 0x" + GetText(MAC_2_LINKADR_NUM_CH_MASK);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        // When the control is disabled, no mask-control line is sent at all; no
                        // default value is substituted.
                        if (MAC_2_LINKADR_NUM_MASK_CTRL.Enabled == true)
                        {
                            query_temp = rmt.lora_conf_link_adr_mask_ctrl + " " + index + " " + GetText(MAC_2_LINKADR_NUM_MASK_CTRL);
                            rmt.query_remote_cmd(query_temp);
                            temp = temp + query_temp + "\n";
                        }
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("DUTY_CYCLE"))
                    {
                        // Two lines: the command, then the maximum duty-cycle value read from
                        // MAC_2_DUTY_CYCLE.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " DUTY_CYCLE";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_max_duty_cycle + " " + index + " " + GetText(MAC_2_DUTY_CYCLE);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("RX_PARAM_SETUP"))
                    {
                        // The three settings use keywords from the lora_conf_prot_ group rather
                        // than lora_conf_link_. They are sent in the order RX1 data-rate offset,
                        // RX2 frequency, then RX2 data rate.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " RX_PARAM_SETUP";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_prot_rx1_dr_offset + " " + index + " " + GetText(MAC_2_RXSET_NUM_RX1_DR_OFF);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_prot_rx2_freq + " " + index + " " + GetText(MAC_2_RXSET_NUM_RX2_FREQ);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_prot_rx2_dr + " " + index + " " + GetText(MAC_2_RXSET_CB_RX2_DR);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("TX_PARAM_SETUP"))
                    {
                        // Sends the maximum EIRP, uplink dwell time and downlink dwell time, all
                        // taken as the text selected in their combo boxes.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " TX_PARAM_SETUP";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_max_eirp + " " + index + " " + GetText(MAC_2_CB_MAX_EIRP);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_ul_dwell_time + " " + index + " " + GetText(MAC_2_TXSET_CB_UL_TIME);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_dl_dwell_time + " " + index + " " + GetText(MAC_2_TXSET_CB_DL_TIME);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("NEW_CHANNEL"))
                    {
                        // Sends mode, channel index, maximum data rate and then minimum data rate.
                        // Maximum goes before minimum, and this code does not compare the two
                        // values.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " NEW_CHANNEL";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_new_ch_mode + " " + index + " " + GetText(MAC_2_NEWCH_CB_MODE);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_new_ch_idx + " " + index + " " + GetText(MAC_2_NEWCH_NUM_INDEX);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_new_ch_max_dr + " " + index + " " + GetText(MAC_2_NEWCH_NUM_MAX_DR);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_new_ch_min_dr + " " + index + " " + GetText(MAC_2_NEWCH_NUM_MIN_DR);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("RX_TIMING_SETUP"))
                    {
                        // One setting: the receive delay from MAC_2_RXTIME_NUM_DELAY.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " RX_TIMING_SETUP";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_rx_rcv_delay + " " + index + " " + GetText(MAC_2_RXTIME_NUM_DELAY);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("DL_CHANNEL"))
                    {
                        // Sends the downlink channel index, then its frequency.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " DL_CHANNEL";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_dl_ch_idx + " " + index + " " + GetText(MAC_2_DLCH_NUM_INDEX);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_dl_ch_freq + " " + index + " " + GetText(MAC_2_DLCH_NUM_FREQ);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("ACTIVATE_TM"))
                    {
                        // ACTIVATE_TM, DEACTIVATE_TM, CONFIRMED_TM and UNCONFIRMED_TM take no
                        // settings; each sends only its command line, with the combo text used as
                        // the token.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " ACTIVATE_TM";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("DEACTIVATE_TM"))
                    {
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " DEACTIVATE_TM";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("CONFIRMED_TM"))
                    {
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " CONFIRMED_TM";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("UNCONFIRMED_TM"))
                    {
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " UNCONFIRMED_TM";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("ECHO_REQUEST_TM"))
                    {
                        // Length and payload are sent as separate lines. Nothing here checks the
                        // payload against the length, so the two values come from independent
                        // controls.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " ECHO_REQUEST_TM";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_echo_tm_len + " " + index + " " + GetText(MAC_2_ECHO_LEN);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_echo_tm_pl + " " + index + " " + GetText(MAC_2_ECHO_REQ_TB_PAYLOAD);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("TRIGGER_JOIN_REQ_TM"))
                    {
                        // No settings; a single command line.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " TRIGGER_JOIN_REQ_TM";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("ENABLE_CW_MODE_TM"))
                    {
                        // Sends timeout, frequency and power in that order, after the command
                        // line.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " ENABLE_CW_MODE_TM";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_cw_timeout + " " + index + " " + GetText(MAC_2_CW_TOUT_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_cw_freq + " " + index + " " + GetText(MAC_2_CW_FREQ_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_cw_pow + " " + index + " " + GetText(MAC_2_CW_POWR_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("BEACON_FREQ"))
                    {
                        // One setting: the beacon frequency.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " BEACON_FREQ";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_beacon_freq + " " + index + " " + GetText(MAC_2_BEACON_FREQ_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("PING_SLOT_CH_REQ"))
                    {
                        // PING_SLOT_CH_REQ is sent as PING_SLOT_CH, followed by the frequency and
                        // then the text of the data-rate combo box.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " PING_SLOT_CH";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_ping_freq + " " + index + " " + GetText(MAC_2_PING_FREQ_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_ping_dr + " " + index + " " + GetText(MAC_2_PING_DR_CB);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("FORCE_REJOIN_REQ"))
                    {
                        // FORCE_REJOIN_REQ is sent as FORCE_REJOIN, followed by data rate, rejoin
                        // type, retry count and period.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " FORCE_REJOIN";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_rejoin_dr + " " + index + " " + GetText(MAC_2_FORCE_REJOIN_DR_CB);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_rejoin_type + " " + index + " " + GetText(MAC_2_FORCE_REJOIN_TYPE_CB);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_rejoin_retry + " " + index + " " + GetText(MAC_2_FORCE_REJOIN_RETRY_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_rejoin_period + " " + index + " " + GetText(MAC_2_FORCE_REJOIN_PERIOD_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("REJOIN_SETUP_REQ"))
                    {
                        // REJOIN_SETUP_REQ is sent as REJOIN_SETUP, followed by the maximum-time
                        // value and then the maximum-count value.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " REJOIN_SETUP";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_rejoin_max_time_n + " " + index + " " + GetText(MAC_2_REJOIN_MAX_T_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_rejoin_max_cnt_n + " " + index + " " + GetText(MAC_2_REJOIN_MAX_CNT_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                    else if (GetText(CB_UTIL_EDT_MAC_CMD_2).Equals("ADR_SETUP_REQ"))
                    {
                        // ADR_SETUP_REQ is sent as ADR_SETUP, followed by the limit exponent and
                        // then the delay exponent. This is the last branch; any other end-device
                        // selection falls through without sending a line.
                        query_temp = rmt.lora_conf_link_inst_mac_cmd + " " + index + " ADR_SETUP";
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_adr_limit_exp + " " + index + " " + GetText(MAC_2_ADR_SETUP_LIMIT_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                        query_temp = rmt.lora_conf_link_adr_dly_exp + " " + index + " " + GetText(MAC_2_ADR_DELAY_CM_NUM);
                        rmt.query_remote_cmd(query_temp);
                        temp = temp + query_temp + "\n";
                    }
                }
            }
        }
    }
}
