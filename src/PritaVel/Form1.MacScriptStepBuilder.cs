/*
 * Builds script steps of MAC commands in TREE_MAC_CMD_SCRIPT from the form's current control
 * values, and keeps the payload text boxes in step with their size controls. The get_edt_*
 * builders read up to three command slots (controls prefixed MAC_1_, MAC_2_, MAC_3_) plus the
 * user-defined and FOpts payload controls, and turn each value into a "NAME value" TreeNode.
 * BT_ADD_MAC_CMD_Click wraps those nodes in one parent per command, then wraps everything in a
 * single numbered top-level step. Steps are numbered from the shared counter rwc.gMacScriptCnt,
 * which only clear_mac_script_editor resets. Deleting and clearing act on top-level steps only.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        //New Channel
        private void MAC_3_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e)
        {
            // The decimal Value is cast to int, which drops any fraction, so 4.0 becomes 4.
            // LB_MAC_3_NEW_CH_FREQ is passed along with it. Only the third command slot has this
            // handler here.
            set_newch_freq_value_text((int)(MAC_3_NEWCH_NUM_INDEX.Value), LB_MAC_3_NEW_CH_FREQ);
        }

        /// <summary>
        /// Ties the character limit of TB_USER_PAYLOAD to the chosen payload size at two characters
        /// per unit, so a size of 5 allows 10 characters and 0 allows none. In WinForms, changing
        /// MaxLength does not cut text already in the box, so set_payload_tb_limit runs its two
        /// helper calls on the existing text once the new limit is in place.
        /// </summary>
        private void NUM_USER_PAYLOAD_SIZE_ValueChanged(object sender, EventArgs e)
        {
            set_payload_tb_limit(TB_USER_PAYLOAD, NUM_USER_PAYLOAD_SIZE.Value);
        }

        /// <summary>
        /// A size of 0 leaves the box empty and read-only, since a MaxLength of 0 would lift the
        /// limit instead.
        /// </summary>
        private void set_payload_tb_limit(TextBox tb, decimal size)
        {
            int len = (int)(size * 2);
            tb.ReadOnly = (len == 0);
            tb.MaxLength = (len == 0) ? 1 : len;
            if (len == 0)
            {
                tb.Text = "";
                return;
            }
            add_zero_in_TB(tb);
            disp_pos_ato_TEXT(tb);
        }

        /// <summary>
        /// Equals is an exact, case-sensitive comparison. The panel shows only when the selected
        /// text is exactly "USER"; any other selection, including an empty one, hides it.
        /// </summary>
        private void CB_USER_PAYLOAD_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(CB_USER_PAYLOAD_TYPE.Text.Equals("USER"))
                PN_USER_PAYLOAD.Visible = true;
            else
                PN_USER_PAYLOAD.Visible = false;
        }

        /// <summary>
        /// The limit is read from NUM_MAC_FOPT_SIZE, the same control whose text the builders write
        /// out as FOPTS_SIZE or PAYLOAD_SIZE for the user-defined command. A value of 4 therefore
        /// allows 8 characters in MAC_1_USER_TB_PAYLOAD.
        /// </summary>
        private void MAC_1_USER_NUM_PL_SIZE_ValueChanged(object sender, EventArgs e)
        {
            set_payload_tb_limit(MAC_1_USER_TB_PAYLOAD, NUM_MAC_FOPT_SIZE.Value);
        }

        /// <summary>
        /// Returns the child nodes for one command slot. idx 0, 1 or 2 picks the MAC_1_, MAC_2_ or
        /// MAC_3_ controls, and mac_cmd must match a command name exactly. Each node's text is a
        /// parameter name, a space and the control's current text, e.g. "DUTY_CYCLE 3". A null
        /// result makes the caller create the command node with no children.
        /// </summary>
        private TreeNode[] get_edt_mac_cmd_params_tree(int idx, string mac_cmd)
        {
            // DEVICE_STATUS carries no parameters, so null is returned for every idx.
            if (mac_cmd.Equals("DEVICE_STATUS"))
            {
                return null;
            }
            else if (mac_cmd.Equals("LINK_ADR_REQ"))
            {
                if (idx == 0)
                {
                    // The fourth node's name depends on the data-rate text. If it contains "250"
                    // or "FSK", the node reads "ADR_CH_MASK_OPT 0x" followed by the mask text;
                    // otherwise it reads "ADR_CH_MASK 0x" followed by it. The "0x" is literal and
                    // the mask text is appended unchanged.
                    return new TreeNode[4] {
                            new TreeNode("ADR_DR " +  MAC_1_LINKADR_CB_DR.Text),
                            new TreeNode("ADR_TX_POW " + MAC_1_LINKADR_NUM_TXPOW.Text),
                            new TreeNode("ADR_NB_TRANS " + MAC_1_LINKADR_NUM_NB_TRANS.Text),
                            new TreeNode((MAC_1_LINKADR_CB_DR.Text.Contains("250") || MAC_1_LINKADR_CB_DR.Text.Contains("FSK")? "ADR_CH_MASK_OPT 0x" : "ADR_CH_MASK 0x") + MAC_1_LINKADR_NUM_CH_MASK.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[4] {
                            new TreeNode("ADR_DR " +  MAC_2_LINKADR_CB_DR.Text),
                            new TreeNode("ADR_TX_POW " + MAC_2_LINKADR_NUM_TXPOW.Text),
                            new TreeNode("ADR_NB_TRANS " + MAC_2_LINKADR_NUM_NB_TRANS.Text),
                            new TreeNode((MAC_2_LINKADR_CB_DR.Text.Contains("250") || MAC_2_LINKADR_CB_DR.Text.Contains("FSK")? "ADR_CH_MASK_OPT 0x" : "ADR_CH_MASK 0x") + MAC_2_LINKADR_NUM_CH_MASK.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[4] {
                            new TreeNode("ADR_DR " +  MAC_3_LINKADR_CB_DR.Text),
                            new TreeNode("ADR_TX_POW " + MAC_3_LINKADR_NUM_TXPOW.Text),
                            new TreeNode("ADR_NB_TRANS " + MAC_3_LINKADR_NUM_NB_TRANS.Text),
                            new TreeNode((MAC_3_LINKADR_CB_DR.Text.Contains("250") || MAC_3_LINKADR_CB_DR.Text.Contains("FSK")? "ADR_CH_MASK_OPT 0x" : "ADR_CH_MASK 0x") + MAC_3_LINKADR_NUM_CH_MASK.Text),
                        };
                }
            }
            else if (mac_cmd.Equals("DUTY_CYCLE"))
            {
                // Same shape as most commands here: one branch per slot, each reading only that
                // slot's controls. An idx outside 0..2 reaches the return null below.
                if (idx == 0)
                {
                    return new TreeNode[1] {
                            new TreeNode("DUTY_CYCLE " + MAC_1_DUTY_CYCLE.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[1] {
                            new TreeNode("DUTY_CYCLE " + MAC_2_DUTY_CYCLE.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[1] {
                            new TreeNode("DUTY_CYCLE " + MAC_3_DUTY_CYCLE.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("RX_PARAM_SETUP"))
            {
                // All three values are taken from the controls' Text as displayed, not from a
                // numeric Value.
                if (idx == 0)
                {
                    return new TreeNode[3] {
                            new TreeNode("RX1_DR_OFFSET " + MAC_1_RXSET_NUM_RX1_DR_OFF.Text),
                            new TreeNode("RX2_FREQUENCY " + MAC_1_RXSET_NUM_RX2_FREQ.Text),
                            new TreeNode("RX2_DR " + MAC_1_RXSET_CB_RX2_DR.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[3] {
                            new TreeNode("RX1_DR_OFFSET " + MAC_2_RXSET_NUM_RX1_DR_OFF.Text),
                            new TreeNode("RX2_FREQUENCY " + MAC_2_RXSET_NUM_RX2_FREQ.Text),
                            new TreeNode("RX2_DR " + MAC_2_RXSET_CB_RX2_DR.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[3] {
                            new TreeNode("RX1_DR_OFFSET " + MAC_3_RXSET_NUM_RX1_DR_OFF.Text),
                            new TreeNode("RX2_FREQUENCY " + MAC_3_RXSET_NUM_RX2_FREQ.Text),
                            new TreeNode("RX2_DR " + MAC_3_RXSET_CB_RX2_DR.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("TX_PARAM_SETUP"))
            {
                if (idx == 0)
                {
                    return new TreeNode[3] {
                            new TreeNode("MAX_EIRP " + MAC_1_CB_MAX_EIRP.Text),
                            new TreeNode("UL_TIME " + MAC_1_TXSET_CB_UL_TIME.Text),
                            new TreeNode("DL_TIME " + MAC_1_TXSET_CB_DL_TIME.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[3] {
                            new TreeNode("MAX_EIRP " + MAC_2_CB_MAX_EIRP.Text),
                            new TreeNode("UL_TIME " + MAC_2_TXSET_CB_UL_TIME.Text),
                            new TreeNode("DL_TIME " + MAC_2_TXSET_CB_DL_TIME.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[3] {
                            new TreeNode("MAX_EIRP " + MAC_3_CB_MAX_EIRP.Text),
                            new TreeNode("UL_TIME " + MAC_3_TXSET_CB_UL_TIME.Text),
                            new TreeNode("DL_TIME " + MAC_3_TXSET_CB_DL_TIME.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("NEW_CHANNEL"))
            {
                if (idx == 0)
                {
                    return new TreeNode[4] {
                            new TreeNode("NEW_CH_MODE " + MAC_1_NEWCH_CB_MODE.Text),
                            new TreeNode("NEW_CH_INDEX " + MAC_1_NEWCH_NUM_INDEX.Text),
                            new TreeNode("NEW_CH_MAX_DR " + MAC_1_NEWCH_NUM_MAX_DR.Text),
                            new TreeNode("NEW_CH_MIN_DR " + MAC_1_NEWCH_NUM_MIN_DR.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[4] {
                            new TreeNode("NEW_CH_MODE " + MAC_2_NEWCH_CB_MODE.Text),
                            new TreeNode("NEW_CH_INDEX " + MAC_2_NEWCH_NUM_INDEX.Text),
                            new TreeNode("NEW_CH_MAX_DR " + MAC_2_NEWCH_NUM_MAX_DR.Text),
                            new TreeNode("NEW_CH_MIN_DR " + MAC_2_NEWCH_NUM_MIN_DR.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[4] {
                            new TreeNode("NEW_CH_MODE " + MAC_3_NEWCH_CB_MODE.Text),
                            new TreeNode("NEW_CH_INDEX " + MAC_3_NEWCH_NUM_INDEX.Text),
                            new TreeNode("NEW_CH_MAX_DR " + MAC_3_NEWCH_NUM_MAX_DR.Text),
                            new TreeNode("NEW_CH_MIN_DR " + MAC_3_NEWCH_NUM_MIN_DR.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("RX_TIMING_SETUP"))
            {
                if (idx == 0)
                {
                    return new TreeNode[1] {
                            new TreeNode("RECEIVE_DELAY " + MAC_1_RXTIME_NUM_DELAY.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[1] {
                            new TreeNode("RECEIVE_DELAY " + MAC_2_RXTIME_NUM_DELAY.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[1] {
                            new TreeNode("RECEIVE_DELAY " + MAC_3_RXTIME_NUM_DELAY.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("DL_CHANNEL"))
            {
                if (idx == 0)
                {
                    return new TreeNode[2] {
                            new TreeNode("DL_CH_INDEX " + MAC_1_DLCH_NUM_INDEX.Text),
                            new TreeNode("DL_CH_FREQUENCY " + MAC_1_DLCH_NUM_FREQ.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[2] {
                            new TreeNode("DL_CH_INDEX " + MAC_2_DLCH_NUM_INDEX.Text),
                            new TreeNode("DL_CH_FREQUENCY " + MAC_2_DLCH_NUM_FREQ.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[2] {
                            new TreeNode("DL_CH_INDEX " + MAC_3_DLCH_NUM_INDEX.Text),
                            new TreeNode("DL_CH_FREQUENCY " + MAC_3_DLCH_NUM_FREQ.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("ACTIVATE_TM"))
            {
            }
            else if (mac_cmd.Equals("DEACTIVATE_TM"))
            {
            }
            else if (mac_cmd.Equals("CONFIRMED_TM"))
            {
            }
            else if (mac_cmd.Equals("UNCONFIRMED_TM"))
            {
            }
            else if (mac_cmd.Equals("ECHO_REQUEST_TM"))
            {
                if (idx == 0)
                {
                    return new TreeNode[2] {
                            new TreeNode("ECHO_LENGTH " + MAC_1_ECHO_LEN.Text),
                            new TreeNode("ECHO_PAYLOAD " + MAC_1_ECHO_REQ_TB_PAYLOAD.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[2] {
                            new TreeNode("ECHO_LENGTH " + MAC_2_ECHO_LEN.Text),
                            new TreeNode("ECHO_PAYLOAD " + MAC_2_ECHO_REQ_TB_PAYLOAD.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[2] {
                            new TreeNode("ECHO_LENGTH " + MAC_3_ECHO_LEN.Text),
                            new TreeNode("ECHO_PAYLOAD " + MAC_3_ECHO_REQ_TB_PAYLOAD.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("TRIGGER_JOIN_REQ_TM"))
            {
            }
            else if (mac_cmd.Equals("ENABLE_CW_MODE_TM"))
            {
                if (idx == 0)
                {
                    return new TreeNode[3] {
                            new TreeNode("CW_FREQUENCY " + MAC_1_CW_FREQ_NUM.Text),
                            new TreeNode("CW_POWER " + MAC_1_CW_POWR_NUM.Text),
                            new TreeNode("CW_TIMEOUT " + MAC_1_CW_TOUT_NUM.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[3] {
                            new TreeNode("CW_FREQUENCY " + MAC_2_CW_FREQ_NUM.Text),
                            new TreeNode("CW_POWER " + MAC_2_CW_POWR_NUM.Text),
                            new TreeNode("CW_TIMEOUT " + MAC_2_CW_TOUT_NUM.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[3] {
                            new TreeNode("CW_FREQUENCY " + MAC_3_CW_FREQ_NUM.Text),
                            new TreeNode("CW_POWER " + MAC_3_CW_POWR_NUM.Text),
                            new TreeNode("CW_TIMEOUT " + MAC_3_CW_TOUT_NUM.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("BEACON_FREQ"))
            {
                if (idx == 0)
                {
                    // The frequency comes from the numeric Value formatted with three decimals
                    // ("F3"), and every gSepChar in that text is replaced with ".". So a Value of
                    // 868.1 ends up as "868.100".
                    return new TreeNode[1] {
                            new TreeNode("BEACON_FREQUENCY " + MAC_1_BEACON_FREQ_NUM.Value.ToString("F3").Replace(gSepChar,".")),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[1] {
                            new TreeNode("BEACON_FREQUENCY " + MAC_2_BEACON_FREQ_NUM.Value.ToString("F3").Replace(gSepChar,".")),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[1] {
                            new TreeNode("BEACON_FREQUENCY " + MAC_3_BEACON_FREQ_NUM.Value.ToString("F3").Replace(gSepChar,".")),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("PING_SLOT_CH_REQ"))
            {
                if (idx == 0)
                {
                    // Uses the same three-decimal format and gSepChar replacement as BEACON_FREQ,
                    // applied to the ping frequency.
                    return new TreeNode[1] {
                            new TreeNode("PING_FREQUENCY " + MAC_1_PING_FREQ_NUM.Value.ToString("F3").Replace(gSepChar,".")),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[1] {
                            new TreeNode("PING_FREQUENCY " + MAC_2_PING_FREQ_NUM.Value.ToString("F3").Replace(gSepChar,".")),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[1] {
                            new TreeNode("PING_FREQUENCY " + MAC_3_PING_FREQ_NUM.Value.ToString("F3").Replace(gSepChar,".")),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("FORCE_REJOIN_REQ"))
            {
                // Unlike the other commands, this one gathers the slot's nodes in ret and returns
                // once. ret stays null for an idx outside 0..2, the same result the others give.
                TreeNode[] ret = null;
                if (idx == 0)
                {
                    ret = new TreeNode[4] {
                            new TreeNode("REJOIN_RETRY_NUM " + MAC_1_FORCE_REJOIN_RETRY_NUM.Text),
                            new TreeNode("REJOIN_PERIOD " + MAC_1_FORCE_REJOIN_PERIOD_NUM.Text),
                            new TreeNode("REJOIN_DR " + MAC_1_FORCE_REJOIN_DR_CB.Text),
                            new TreeNode("FORCE_REJOIN_TYPE " + MAC_1_FORCE_REJOIN_TYPE_CB.Text),
                        };
                }
                else if (idx == 1)
                {
                    ret = new TreeNode[4] {
                            new TreeNode("REJOIN_RETRY_NUM " + MAC_2_FORCE_REJOIN_RETRY_NUM.Text),
                            new TreeNode("REJOIN_PERIOD " + MAC_2_FORCE_REJOIN_PERIOD_NUM.Text),
                            new TreeNode("REJOIN_DR " + MAC_2_FORCE_REJOIN_DR_CB.Text),
                            new TreeNode("FORCE_REJOIN_TYPE " + MAC_2_FORCE_REJOIN_TYPE_CB.Text),
                        };
                }
                else if (idx == 2)
                {
                    ret = new TreeNode[4] {
                            new TreeNode("REJOIN_RETRY_NUM " + MAC_3_FORCE_REJOIN_RETRY_NUM.Text),
                            new TreeNode("REJOIN_PERIOD " + MAC_3_FORCE_REJOIN_PERIOD_NUM.Text),
                            new TreeNode("REJOIN_DR " + MAC_3_FORCE_REJOIN_DR_CB.Text),
                            new TreeNode("FORCE_REJOIN_TYPE " + MAC_3_FORCE_REJOIN_TYPE_CB.Text),
                        };
                }
                return ret;
            }
            else if (mac_cmd.Equals("REJOIN_SETUP_REQ"))
            {
                if (idx == 0)
                {
                    return new TreeNode[2] {
                            new TreeNode("REJOIN_MAX_TIME " + MAC_1_REJOIN_MAX_T_NUM.Text),
                            new TreeNode("REJOIN_MAX_CNT " + MAC_1_REJOIN_MAX_CNT_NUM.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[2] {
                            new TreeNode("REJOIN_MAX_TIME " + MAC_2_REJOIN_MAX_T_NUM.Text),
                            new TreeNode("REJOIN_MAX_CNT " + MAC_2_REJOIN_MAX_CNT_NUM.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[2] {
                            new TreeNode("REJOIN_MAX_TIME " + MAC_3_REJOIN_MAX_T_NUM.Text),
                            new TreeNode("REJOIN_MAX_CNT " + MAC_3_REJOIN_MAX_CNT_NUM.Text),
                        };
                }
                return null;
            }
            else if (mac_cmd.Equals("ADR_SETUP_REQ"))
            {
                if (idx == 0)
                {
                    return new TreeNode[2] {
                            new TreeNode("ADR_SETUP_LIMIT " + MAC_1_ADR_SETUP_LIMIT_NUM.Text),
                            new TreeNode("ADR_DELAY_CM " + MAC_1_ADR_DELAY_CM_NUM.Text),
                        };
                }
                else if (idx == 1)
                {
                    return new TreeNode[2] {
                            new TreeNode("ADR_SETUP_LIMIT " + MAC_2_ADR_SETUP_LIMIT_NUM.Text),
                            new TreeNode("ADR_DELAY_CM " + MAC_2_ADR_DELAY_CM_NUM.Text),
                        };
                }
                else if (idx == 2)
                {
                    return new TreeNode[2] {
                            new TreeNode("ADR_SETUP_LIMIT " + MAC_3_ADR_SETUP_LIMIT_NUM.Text),
                            new TreeNode("ADR_DELAY_CM " + MAC_3_ADR_DELAY_CM_NUM.Text),
                        };
                }
                return null;
            }
            // Reached whenever no branch above returned. That covers the names with empty branches
            // (ACTIVATE_TM, DEACTIVATE_TM, CONFIRMED_TM, UNCONFIRMED_TM, TRIGGER_JOIN_REQ_TM), any
            // unlisted name, and LINK_ADR_REQ with idx outside 0..2. Only slot 0 with
            // CK_USER_DEFINED_MAC checked gets user-defined nodes here; every other case ends at
            // the final return null.
            if (CK_USER_DEFINED_MAC.Checked && idx == 0)
            {
                // The FOpts radio selects the two-node FOPTS_SIZE/FOPTS form. Any other radio
                // state, including neither checked, gets the three-node FPORT form.
                if (RB_CMD_FIEDL_FO.Checked)
                {
                    return new TreeNode[2] {
                            new TreeNode("FOPTS_SIZE " + NUM_MAC_FOPT_SIZE.Text),
                            new TreeNode("FOPTS " + MAC_1_USER_TB_PAYLOAD.Text),
                        };
                }
                else
                {
                    return new TreeNode[3] {
                            new TreeNode("FPORT " + NUM_MAC_FPORT.Text),
                            new TreeNode("PAYLOAD_SIZE " + NUM_MAC_FOPT_SIZE.Text),
                            new TreeNode("PAYLOAD " + MAC_1_USER_TB_PAYLOAD.Text),
                        };
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the three MAC_PAYLOAD children from the separate user payload controls. The port
        /// is read from NUM_MAC_FPORT, the same control the user-defined command uses for FPORT. A
        /// new array is returned on every call, never null.
        /// </summary>
        private TreeNode[] get_edt_payload_params_tree()
        {
            return new TreeNode[3] {
                    new TreeNode("PAYLOAD_SIZE " + NUM_USER_PAYLOAD_SIZE.Text),
                    new TreeNode("PAYLOAD_PORT " + NUM_MAC_FPORT.Text),
                    new TreeNode("PAYLOAD " + TB_USER_PAYLOAD.Text),
            };
        }

        /// <summary>
        /// Builds slot 1's nodes when CK_USER_DEFINED_MAC is checked. The field radios choose
        /// between a payload form (size, port, data) and an FOpts form (size, data). Both forms
        /// take their size from NUM_MAC_FOPT_SIZE and their data from MAC_1_USER_TB_PAYLOAD.
        /// </summary>
        private TreeNode[] get_edt_user_defined_params_tree()
        {
            if(RB_CMD_FIEDL_PL.Checked)
            {
                return new TreeNode[3] {
                        new TreeNode("PAYLOAD_SIZE " + NUM_MAC_FOPT_SIZE.Text),
                        new TreeNode("FPORT " + NUM_MAC_FPORT.Text),
                        new TreeNode("PAYLOAD " + MAC_1_USER_TB_PAYLOAD.Text),
                };
            }
            else if(RB_CMD_FIEDL_FO.Checked)
            {
                return new TreeNode[2] {
                        new TreeNode("FOPTS_SIZE " + NUM_MAC_FOPT_SIZE.Text),
                        new TreeNode("FOPTS " + MAC_1_USER_TB_PAYLOAD.Text),
                };
            }
            // With neither field radio checked there is nothing to build, so null is returned.
            return null;
        }

        /// <summary>
        /// Adds one numbered step to the script in four stages. It collects each checked slot's
        /// parameter nodes and wraps them in parent nodes. It then builds the step node: a leading
        /// settings line, the command nodes, an optional MAC_PAYLOAD node and a trailing "SLEEP 1".
        /// Finally it inserts the step after the current selection.
        /// </summary>
        private void BT_ADD_MAC_CMD_Click(object sender, EventArgs e)
        {

            // Everything below runs only while the DUT type label contains "END DEVICE". For any
            // other type a click does nothing and shows no message.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                // At least one of the three slots must be checked. Otherwise only the message at
                // the end is shown, and neither the counter nor the tree changes.
                if (CK_MAC_CMD_1_SET.Checked || CK_MAC_CMD_2_SET.Checked || CK_MAC_CMD_3_SET.Checked)
                {
                    // Running insert position inside the new step. Each Insert below
                    // post-increments it, so children keep the order in which they are added.
                    var idx_of_list_items = 0;
                    TreeNode[] tree_script_mac_fpl1 = null;
                    TreeNode tree_script_mac_fpl1_p = null;
                    TreeNode[] tree_script_mac_fpl2 = null;
                    TreeNode tree_script_mac_fpl2_p = null;
                    TreeNode[] tree_script_mac_fpl3 = null;
                    TreeNode tree_script_mac_fpl3_p = null;
                    TreeNode[] tree_script_mac_payload = null;
                    TreeNode tree_script_mac_payload_p = null;

                    // Parameter nodes are read for all checked slots before any parent node is
                    // made. Only slot 1 can be a user-defined command.
                    if (CK_MAC_CMD_1_SET.Checked)
                    {
                        if (CK_USER_DEFINED_MAC.Checked)
                        {
                            tree_script_mac_fpl1 = get_edt_user_defined_params_tree();
                        }
                        else
                        {
                            // Slot 1 is passed as idx 0, and slots 2 and 3 pass 1 and 2 below,
                            // matching the MAC_1_, MAC_2_ and MAC_3_ controls.
                            tree_script_mac_fpl1 = get_edt_mac_cmd_params_tree(0, CB_UTIL_EDT_MAC_CMD_1.Text);
                        }
                    }
                    if (CK_MAC_CMD_2_SET.Checked)
                    {
                        tree_script_mac_fpl2 = get_edt_mac_cmd_params_tree(1, CB_UTIL_EDT_MAC_CMD_2.Text);
                    }
                    if (CK_MAC_CMD_3_SET.Checked)
                    {
                        tree_script_mac_fpl3 = get_edt_mac_cmd_params_tree(2, CB_UTIL_EDT_MAC_CMD_3.Text);
                    }
                    // The MAC_PAYLOAD data is read only when the FOpts field is selected; it is
                    // placed after the commands.
                    if (RB_CMD_FIEDL_FO.Checked)
                        tree_script_mac_payload = get_edt_payload_params_tree();

                    if (CK_MAC_CMD_1_SET.Checked)
                    {
                        // The label tests only the payload radio, so whenever RB_CMD_FIEDL_PL is
                        // unchecked the node is named USER_DEFINE_MAC_CMD(FOPTS). For a normal
                        // command, a null parameter array gives a bare node named after the combo
                        // text, e.g. "DEVICE_STATUS".
                        if (CK_USER_DEFINED_MAC.Checked)
                            if (RB_CMD_FIEDL_PL.Checked)
                                tree_script_mac_fpl1_p = new TreeNode("USER_DEFINE_MAC_CMD(PAYLOAD)", tree_script_mac_fpl1);
                            else
                                tree_script_mac_fpl1_p = new TreeNode("USER_DEFINE_MAC_CMD(FOPTS)", tree_script_mac_fpl1);
                        else
                            tree_script_mac_fpl1_p = (tree_script_mac_fpl1 == null) ? new TreeNode(CB_UTIL_EDT_MAC_CMD_1.Text) : new TreeNode(CB_UTIL_EDT_MAC_CMD_1.Text, tree_script_mac_fpl1);
                    }
                    if (CK_MAC_CMD_2_SET.Checked)
                    {
                        tree_script_mac_fpl2_p = (tree_script_mac_fpl2 == null) ? new TreeNode(CB_UTIL_EDT_MAC_CMD_2.Text) : new TreeNode(CB_UTIL_EDT_MAC_CMD_2.Text, tree_script_mac_fpl2);
                    }
                    if (CK_MAC_CMD_3_SET.Checked)
                    {
                        tree_script_mac_fpl3_p = (tree_script_mac_fpl3 == null) ? new TreeNode(CB_UTIL_EDT_MAC_CMD_3.Text) : new TreeNode(CB_UTIL_EDT_MAC_CMD_3.Text, tree_script_mac_fpl3);
                    }
                    if (RB_CMD_FIEDL_FO.Checked)
                    {
                        tree_script_mac_payload_p = (tree_script_mac_payload == null) ? new TreeNode("MAC_PAYLOAD") : new TreeNode("MAC_PAYLOAD", tree_script_mac_payload);

                    }

                    // The counter is pre-incremented, so the first step after start-up or a clear
                    // ends in _1. Deleting a step does not lower the counter: after deleting step
                    // 2 of three, the next step is still "<DutName>_MAC_Script_Proc_4".
                    TreeNode tree_script_mac_cmd = new TreeNode(PrjData.DutName + "_MAC_Script_Proc_" + (++rwc.gMacScriptCnt));
                    // Bold text sets the top-level step nodes apart from their children.
                    tree_script_mac_cmd.NodeFont = new Font("Calibri", 9, FontStyle.Bold);

                    // The settings line is built in this order: the checked confirm radio's text
                    // and "|", the field radio's text and "|", then the NUM_MAC_AND_TO text, with
                    // "|RX1" or "|RX2" appended when the slot radios are visible. If neither
                    // confirm radio is checked, the string starts directly with the field text.
                    var mac_type_disp_string = "";
                    if (RB_MAC_CONF.Checked)
                        mac_type_disp_string = mac_type_disp_string + RB_MAC_CONF.Text + "|";
                    if (RB_MAC_UNCONF.Checked)
                        mac_type_disp_string = mac_type_disp_string + RB_MAC_UNCONF.Text + "|";
                    // Any state other than the FOpts radio checked is written using the payload
                    // radio's text.
                    if (RB_CMD_FIEDL_FO.Checked)
                    {
                        mac_type_disp_string = mac_type_disp_string + RB_CMD_FIEDL_FO.Text + "|";
                        mac_type_disp_string = mac_type_disp_string + NUM_MAC_AND_TO.Text;
                    }
                    else
                    {
                        mac_type_disp_string = mac_type_disp_string + RB_CMD_FIEDL_PL.Text + "|";
                        mac_type_disp_string = mac_type_disp_string + NUM_MAC_AND_TO.Text;
                    }

                    // When the RX slot radios are hidden, no slot suffix is added, even if one of
                    // them is checked.
                    if (RB_LA_DL_SLOT_RX1.Visible)
                    {
                        if (RB_LA_DL_SLOT_RX1.Checked)
                            mac_type_disp_string = mac_type_disp_string + "|RX1";
                        if (RB_LA_DL_SLOT_RX2.Checked)
                            mac_type_disp_string = mac_type_disp_string + "|RX2";
                    }

                    TreeNode tree_script_mac_cmd_conf = new TreeNode(mac_type_disp_string);
                    // The settings line is always the step's first child, at index 0.
                    tree_script_mac_cmd.Nodes.Insert(idx_of_list_items++, tree_script_mac_cmd_conf);

                    //mac command 1
                    if (CK_MAC_CMD_1_SET.Checked)
                        tree_script_mac_cmd.Nodes.Insert(idx_of_list_items++, tree_script_mac_fpl1_p);
                    //mac command 2
                    if (CK_MAC_CMD_2_SET.Checked)
                        tree_script_mac_cmd.Nodes.Insert(idx_of_list_items++, tree_script_mac_fpl2_p);
                    //mac command 3
                    if (CK_MAC_CMD_3_SET.Checked)
                        tree_script_mac_cmd.Nodes.Insert(idx_of_list_items++, tree_script_mac_fpl3_p);
                    //payload for fopts
                    if (RB_CMD_FIEDL_FO.Checked)
                    {
                        tree_script_mac_cmd.Nodes.Insert(idx_of_list_items++, tree_script_mac_payload_p);

                    }
                    // Every step ends with a "SLEEP 1" child after its commands and payload.
                    tree_script_mac_cmd.Nodes.Insert(idx_of_list_items++, "SLEEP 1");

                    // An empty tree, or one with nothing selected, gets the step appended at the
                    // end. Otherwise the step goes directly after the top-level step that contains
                    // the selection.
                    if (TREE_MAC_CMD_SCRIPT.Nodes.Count == 0)
                    {
                        TREE_MAC_CMD_SCRIPT.Nodes.Add(tree_script_mac_cmd);
                    }
                    else
                    {
                        if (TREE_MAC_CMD_SCRIPT.SelectedNode != null)
                        {
                            int cur_idx = 0;
                            // Level 0 is a step, level 1 a child such as a command node, and level
                            // 2 a parameter node; each resolves to its top-level step. If a
                            // parameter under the step at index 2 is selected, the new step goes
                            // to index 3. Any deeper level leaves cur_idx at 0, which puts the
                            // step first.
                            if (TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 0)
                            {
                                cur_idx = TREE_MAC_CMD_SCRIPT.SelectedNode.Index + 1;
                            }
                            else if (TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 1)
                            {
                                cur_idx = TREE_MAC_CMD_SCRIPT.SelectedNode.Parent.Index + 1;
                            }
                            else if (TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 2)
                            {
                                cur_idx = TREE_MAC_CMD_SCRIPT.SelectedNode.Parent.Parent.Index + 1;
                            }
                            TREE_MAC_CMD_SCRIPT.Nodes.Insert(cur_idx, tree_script_mac_cmd);
                        }
                        else
                        {
                            TREE_MAC_CMD_SCRIPT.Nodes.Add(tree_script_mac_cmd);
                        }
                    }
                    // ExpandAll runs only while BT_EXT_COL_MAC_SCRIPT shows "+"; otherwise the
                    // tree's expansion is left as it is.
                    if (BT_EXT_COL_MAC_SCRIPT.Text.Equals("+"))
                    {
                        TREE_MAC_CMD_SCRIPT.ExpandAll();
                    }
                }
                else
                {
                    MessageBox.Show("At least one mac command should be selected");
                }
            }
        }

        /// <summary>
        /// Removes only a selected top-level step; a selected command or parameter inside a step
        /// leaves the tree unchanged. rwc.gMacScriptCnt is not touched. Any exception during the
        /// checks, removal or refocus is caught and discarded, so the button never shows an error.
        /// </summary>
        private void Del_mac_cmd_in_script()
        {
            try
            {
                if (TREE_MAC_CMD_SCRIPT.Nodes.Count > 0
                    && TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 0
                    && TREE_MAC_CMD_SCRIPT.SelectedNode != null)
                {
                    TREE_MAC_CMD_SCRIPT.Nodes.Remove(TREE_MAC_CMD_SCRIPT.SelectedNode);
                    TREE_MAC_CMD_SCRIPT.SelectedNode.TreeView.Focus();
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Clears the whole script. When inforcely is true the confirmation dialog is skipped;
        /// otherwise the user is asked, but only if the tree has steps. An empty tree is left alone
        /// with no prompt in either case.
        /// </summary>
        private void clear_mac_script_editor(bool inforcely = false)
        {
            bool do_confirm = false;
            DialogResult rst = DialogResult.No;
            if (inforcely == true)
            {
                do_confirm = true;
                rst = DialogResult.Yes;
            }
            else if(TREE_MAC_CMD_SCRIPT.Nodes.Count > 0)
            {
                do_confirm = true;
                rst = MessageBox.Show("Remove all Scripts?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            // All three conditions must hold. A forced call on an empty tree passes the first and
            // third but fails the second, so nothing happens.
            if (do_confirm == true
                && TREE_MAC_CMD_SCRIPT.Nodes.Count > 0
                && rst == DialogResult.Yes)
            {
                try
                {
                    TREE_MAC_CMD_SCRIPT.Nodes.Clear();
                    // The counter goes back to 0 together with the tree, so the next added step is
                    // numbered _1 again. This reset happens only when the clear is actually
                    // carried out.
                    rwc.gMacScriptCnt = 0;
                }
                catch { }
            }
        }

        /// <summary>
        /// Delete button: acts only on a selected top-level step, as handled by
        /// Del_mac_cmd_in_script.
        /// </summary>
        private void BT_DEL_MAC_CMD_Click(object sender, EventArgs e)
        {
            Del_mac_cmd_in_script();
        }

        /// <summary>
        /// Clear button: calls with inforcely left false, so a non-empty script is removed only
        /// after the user answers Yes.
        /// </summary>
        private void BT_CLR_MAC_CMD_Click(object sender, EventArgs e)
        {
            clear_mac_script_editor();
        }
    }
}
