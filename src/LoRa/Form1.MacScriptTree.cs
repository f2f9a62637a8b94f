/*
 * Builds the parameter child nodes for the MAC command script tree from one of three sets of
 * per-slot controls (MAC_1, MAC_2, MAC_3), handles that tree's expand, collapse and reorder
 * buttons, and starts or stops a MAC script run on a worker thread. get_edt_mac_cmd_params_tree
 * turns a command name and slot index into "KEY value" TreeNodes, or null when the command takes
 * no parameters. The run handler passes through a chain of guards: busy flag, tester model against
 * DUT type, connection, then license. It then sets shared Module1 flags and starts
 * Thread_MacScript, which calls lora_mac_script_auto and hands UI updates back to the form with
 * BeginInvoke. Stopping doesn't touch the thread; it only relabels and disables the button and
 * clears the shared flags. AppendLinkDumpStr writes lines to swLaDump only while that writer is
 * set.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Net.Sockets;
using Newtonsoft.Json;          // for Serialize/Deserialize
using Newtonsoft.Json.Linq;     // for JToken
using System.Threading;

// For AES
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

// NOTE: references to Word and COM object must defined and in project node to use them
using Microsoft.Vbe.Interop;
using Microsoft.Office.Interop.Word;
using OpenTK;
using OpenTK.Graphics.OpenGL;

using System.Runtime.InteropServices;    // For Marshal.SizeOf

namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns a fresh array of TreeNodes, each with text "KEY value", where the value comes
        /// from the MAC_1, MAC_2 or MAC_3 controls chosen by idx 0, 1 or 2. Any other idx gives
        /// null for every named command. The result is also null for DEVICE_STATUS, for the empty
        /// ACTIVATE_TM, DEACTIVATE_TM, CONFIRMED_TM, UNCONFIRMED_TM and TRIGGER_JOIN_REQ_TM
        /// branches, and for names not listed here. The one exception is the user-defined fallback
        /// at the end, which applies only when idx is 0.
        /// </summary>
        private TreeNode[] get_edt_mac_cmd_params_tree(int idx,  string mac_cmd)
        {
            // ul_time: UL_TIME 0 - no restriction / UL_TIME 1 - 400ms
            // DL_TIME: DL_TIME 0 - no restriction / DL_TIME 1 - 400ms
            // NEW_CH_DR_RANGE:  NEW_CH_MAX_DR 15 (any DR) / NEW_CH_MAX_DR ddd (specified DR)
            // RX_TIMING_SETUP: RECEIVE_DELAY 1
            //                                 2
            //                                 3 - 15
            TreeNode[] edt_mac_cmd_params_tree = null;
            TreeNode[] tn_3 = null, tn_4 = null;

            // string.Equals is an ordinal, case-sensitive comparison, so "link_adr_req" or a name
            // with trailing spaces matches no branch and ends up null, unless the user-defined
            // fallback below picks it up.
            if (mac_cmd.Equals("DEVICE_STATUS"))        // 0x06, DEV_STATUS_REQ 
            {                                           // MAC Commands (CID 06/86 : Device Status) does not have additional parameters
                // Leaving null here is what keeps DEVICE_STATUS out of the user-defined fallback
                // too, because that check excludes this name explicitly.
                edt_mac_cmd_params_tree = null;
            }
            else if (mac_cmd.Equals("LINK_ADR_REQ"))     // 0x03, LINK_ADR_REQ
            {
                // Each command repeats the same three-way split on idx. A new slot needs a new
                // branch in every command; otherwise it silently yields null.
                if(idx==0)  // MAC-1
                {
                    tn_3 = new TreeNode[4];
                    // The four LINK_ADR nodes are always built in this order: data rate, TX power,
                    // NbTrans, then the channel mask.
                    tn_3[0] = new TreeNode("ADR_DR " + MAC_1_LINKADR_CB_DR.Text);
                    tn_3[1] = new TreeNode("ADR_TX_POW " + MAC_1_LINKADR_NUM_TXPOW.Text);
                    tn_3[2] = new TreeNode("ADR_NB_TRANS " + MAC_1_LINKADR_NUM_NB_TRANS.Text);
                    // The key of the fourth node depends on the data-rate combo's text. If it
                    // contains "250" or "FSK" anywhere as a substring, the key is ADR_CH_MASK_OPT;
                    // otherwise it is ADR_CH_MASK. The "0x" is literal text, so a mask control
                    // showing "00FF" yields "ADR_CH_MASK 0x00FF".
                    if (MAC_1_LINKADR_CB_DR.Text.Contains("250") || (MAC_1_LINKADR_CB_DR.Text.Contains("FSK"))) tn_3[3] = new TreeNode("ADR_CH_MASK_OPT 0x" + MAC_1_LINKADR_NUM_CH_MASK.Text);
                    else tn_3[3] = new TreeNode("ADR_CH_MASK 0x" + MAC_1_LINKADR_NUM_CH_MASK.Text);
                    edt_mac_cmd_params_tree = tn_3;
                }
                else if(idx==1)  // MAC-2
                {
                    tn_4 = new TreeNode[4];
                    tn_4[0] = new TreeNode("ADR_DR " + MAC_2_LINKADR_CB_DR.Text);
                    tn_4[1] = new TreeNode("ADR_TX_POW " + MAC_2_LINKADR_NUM_TXPOW.Text);
                    tn_4[2] = new TreeNode("ADR_NB_TRANS " + MAC_2_LINKADR_NUM_NB_TRANS.Text);
                    // Same substring rule as MAC-1, applied to the MAC-2 data-rate combo.
                    if (MAC_2_LINKADR_CB_DR.Text.Contains("250") || (MAC_2_LINKADR_CB_DR.Text.Contains("FSK"))) tn_4[3] = new TreeNode("ADR_CH_MASK_OPT 0x" + MAC_2_LINKADR_NUM_CH_MASK.Text);
                    else tn_4[3] = new TreeNode("ADR_CH_MASK 0x" + MAC_2_LINKADR_NUM_CH_MASK.Text);
                    edt_mac_cmd_params_tree = tn_4;
                }
                else if (idx == 2)  // MAC-3
                {
                    TreeNode[] tn_5 = new TreeNode[4];
                    tn_5[0] = new TreeNode("ADR_DR " + MAC_3_LINKADR_CB_DR.Text);
                    tn_5[1] = new TreeNode("ADR_TX_POW " + MAC_3_LINKADR_NUM_TXPOW.Text);
                    tn_5[2] = new TreeNode("ADR_NB_TRANS " + MAC_3_LINKADR_NUM_NB_TRANS.Text);
                    // Same substring rule again, read from the MAC-3 controls.
                    if (MAC_3_LINKADR_CB_DR.Text.Contains("250") || (MAC_3_LINKADR_CB_DR.Text.Contains("FSK"))) tn_5[3] = new TreeNode("ADR_CH_MASK_OPT 0x" + MAC_3_LINKADR_NUM_CH_MASK.Text);
                    else tn_5[3] = new TreeNode("ADR_CH_MASK 0x" + MAC_3_LINKADR_NUM_CH_MASK.Text);
                    edt_mac_cmd_params_tree = tn_5;
                }
            }
            else if (mac_cmd.Equals("DUTY_CYCLE"))              // 0x04, DUTY_CYCLE_REQ
            {
                if(idx==0)
                {
                    TreeNode[] tn_6 = new TreeNode[1];
                    // DUTY_CYCLE carries one node; the control's text is copied unchanged.
                    tn_6[0] = new TreeNode("DUTY_CYCLE " + MAC_1_DUTY_CYCLE.Text);
                    edt_mac_cmd_params_tree = tn_6;
                }
                else if (idx==1)
                {
                    TreeNode[] tn_7 = new TreeNode[1];
                    tn_7[0] = new TreeNode("DUTY_CYCLE " + MAC_2_DUTY_CYCLE.Text);
                    edt_mac_cmd_params_tree = tn_7;
                }
                else if (idx==2)
                {
                    TreeNode[] tn_8 = new TreeNode[1];
                    tn_8[0] = new TreeNode("DUTY_CYCLE " + MAC_3_DUTY_CYCLE.Text);
                    edt_mac_cmd_params_tree = tn_8;
                }
            }
            else if (mac_cmd.Equals("RX_PARAM_SETUP"))  // 0x05, RX_PARAM_SETUP_REQ
            {
                if (idx == 0)   // MAC-1
                {
                    TreeNode[] tn_9 = new TreeNode[3];
                    // Three RX_PARAM_SETUP nodes, in the order offset, RX2 frequency, RX2 data
                    // rate. The frequency is taken from the control's Text, so it keeps the
                    // control's own number formatting; the beacon and ping branches below format
                    // it themselves instead.
                    tn_9[0] = new TreeNode("RX1_DR_OFFSET " + MAC_1_RXSET_NUM_RX1_DR_OFF.Text);
                    tn_9[1] = new TreeNode("RX2_FREQUENCY " + MAC_1_RXSET_NUM_RX2_FREQ.Text);
                    tn_9[2] = new TreeNode("RX2_DR " + MAC_1_RXSET_CB_RX2_DR.Text);
                    edt_mac_cmd_params_tree = tn_9; 
                }
                else if(idx == 1)   // MAC-2
                {
                    TreeNode[] tn_10 = new TreeNode[3];
                    tn_10[0] = new TreeNode("RX1_DR_OFFSET " + MAC_2_RXSET_NUM_RX1_DR_OFF.Text);
                    tn_10[1] = new TreeNode("RX2_FREQUENCY " + MAC_2_RXSET_NUM_RX2_FREQ.Text);
                    tn_10[2] = new TreeNode("RX2_DR " + MAC_2_RXSET_CB_RX2_DR.Text);
                    edt_mac_cmd_params_tree = tn_10;
                }
                else if(idx == 2)   // MAC-3
                {
                    TreeNode[] tn_11 = new TreeNode[3];
                    tn_11[0] = new TreeNode("RX1_DR_OFFSET " + MAC_3_RXSET_NUM_RX1_DR_OFF.Text);
                    tn_11[1] = new TreeNode("RX2_FREQUENCY " + MAC_3_RXSET_NUM_RX2_FREQ.Text);
                    tn_11[2] = new TreeNode("RX2_DR " + MAC_3_RXSET_CB_RX2_DR.Text);
                    edt_mac_cmd_params_tree = tn_11;
                }
            }
            else if (mac_cmd.Equals("TX_PARAM_SETUP"))               // 0x09, TX_PARAM_SETUP
            {
                if (idx == 0)
                {
                    TreeNode[] tn_12 = new TreeNode[3];
                    // TX_PARAM_SETUP takes the EIRP, uplink dwell and downlink dwell values
                    // straight from the combo texts.
                    tn_12[0] = new TreeNode("MAX_EIRP " + MAC_1_CB_MAX_EIRP.Text);
                    tn_12[1] = new TreeNode("UL_TIME " + MAC_1_TXSET_CB_UL_TIME.Text);
                    tn_12[2] = new TreeNode("DL_TIME " + MAC_1_TXSET_CB_DL_TIME.Text);
                    edt_mac_cmd_params_tree = tn_12;
                }
                else if(idx == 1)
                {
                    TreeNode[] tn_13 = new TreeNode[3];
                    tn_13[0] = new TreeNode("MAX_EIRP " + MAC_2_CB_MAX_EIRP.Text);
                    tn_13[1] = new TreeNode("UL_TIME " + MAC_2_TXSET_CB_UL_TIME.Text);
                    tn_13[2] = new TreeNode("DL_TIME " + MAC_2_TXSET_CB_DL_TIME.Text);
                    edt_mac_cmd_params_tree = tn_13;
                }
                else if(idx == 2)
                {
                    TreeNode[] tn_14 = new TreeNode[3];
                    tn_14[0] = new TreeNode("MAX_EIRP " + MAC_3_CB_MAX_EIRP.Text);
                    tn_14[1] = new TreeNode("UL_TIME " + MAC_3_TXSET_CB_UL_TIME.Text);
                    tn_14[2] = new TreeNode("DL_TIME " + MAC_3_TXSET_CB_DL_TIME.Text);
                    edt_mac_cmd_params_tree = tn_14;
                }
            }
            else if (mac_cmd.Equals("NEW_CHANNEL"))     // 0x07, NEW_CHANNEL_REQ
            {
                if(idx == 0)    // MAC-1
                {
                    TreeNode[] tn_15 = new TreeNode[4];
                    // Four NEW_CHANNEL nodes. MAX_DR comes before MIN_DR, and both are read from
                    // numeric controls as text.
                    tn_15[0] = new TreeNode("NEW_CH_MODE " + MAC_1_NEWCH_CB_MODE.Text);
                    tn_15[1] = new TreeNode("NEW_CH_INDEX " + MAC_1_NEWCH_NUM_INDEX.Text);
                    tn_15[2] = new TreeNode("NEW_CH_MAX_DR " + MAC_1_NEWCH_NUM_MAX_DR.Text);
                    tn_15[3] = new TreeNode("NEW_CH_MIN_DR " + MAC_1_NEWCH_NUM_MIN_DR.Text);
                    edt_mac_cmd_params_tree = tn_15;
                }
                else if(idx == 1)     // MAC-2
                {
                    TreeNode[] tn_16 = new TreeNode[4];
                    tn_16[0] = new TreeNode("NEW_CH_MODE " + MAC_2_NEWCH_CB_MODE.Text);
                    tn_16[1] = new TreeNode("NEW_CH_INDEX " + MAC_2_NEWCH_NUM_INDEX.Text);
                    tn_16[2] = new TreeNode("NEW_CH_MAX_DR " + MAC_2_NEWCH_NUM_MAX_DR.Text);
                    tn_16[3] = new TreeNode("NEW_CH_MIN_DR " + MAC_2_NEWCH_NUM_MIN_DR.Text);
                    edt_mac_cmd_params_tree = tn_16;
                }
                else if(idx == 2)      // MAC-3
                {
                    TreeNode[] tn_17 = new TreeNode[4];
                    tn_17[0] = new TreeNode("NEW_CH_MODE " + MAC_3_NEWCH_CB_MODE.Text);
                    tn_17[1] = new TreeNode("NEW_CH_INDEX " + MAC_3_NEWCH_NUM_INDEX.Text);
                    tn_17[2] = new TreeNode("NEW_CH_MAX_DR " + MAC_3_NEWCH_NUM_MAX_DR.Text);
                    tn_17[3] = new TreeNode("NEW_CH_MIN_DR " + MAC_3_NEWCH_NUM_MIN_DR.Text);
                    edt_mac_cmd_params_tree = tn_17;
                }
            }
            else if (mac_cmd.Equals("RX_TIMING_SETUP"))     // 0x08, RX_TIMING_SETUP
            {
                if (idx == 0)
                {
                    TreeNode[] tn_18 = new TreeNode[1];
                    // Only the receive delay is sent; the comment block at the top of the method
                    // lists the values it may take.
                    tn_18[0] = new TreeNode("RECEIVE_DELAY " + MAC_1_RXTIME_NUM_DELAY.Text);
                    edt_mac_cmd_params_tree = tn_18;
                }
                else if(idx == 1)
                {
                    TreeNode[] tn_19 = new TreeNode[1];
                    tn_19[0] = new TreeNode("RECEIVE_DELAY " + MAC_2_RXTIME_NUM_DELAY.Text);
                    edt_mac_cmd_params_tree = tn_19;
                }
                else if(idx == 2)
                {
                    TreeNode[] tn_20 = new TreeNode[1];
                    tn_20[0] = new TreeNode("RECEIVE_DELAY " + MAC_3_RXTIME_NUM_DELAY.Text);
                    edt_mac_cmd_params_tree = tn_20;
                }
            }
            else if (mac_cmd.Equals("DL_CHANNEL"))   // 0x0A, DL_CHANNEL_REQ
            {
                if(idx == 0)
                {
                    TreeNode[] tn_21 = new TreeNode[2];
                    // DL_CHANNEL pairs a channel index with a frequency. Both are copied as text,
                    // with no range check here.
                    tn_21[0] = new TreeNode("DL_CH_INDEX " + MAC_1_DLCH_NUM_INDEX.Text);
                    tn_21[1] = new TreeNode("DL_CH_FREQUENCY " + MAC_1_DLCH_NUM_FREQ.Text);
                    edt_mac_cmd_params_tree = tn_21; 
                }
                else if(idx == 1)
                {
                    TreeNode[] tn_22 = new TreeNode[2];
                    tn_22[0] = new TreeNode("DL_CH_INDEX " + MAC_2_DLCH_NUM_INDEX.Text);
                    tn_22[1] = new TreeNode("DL_CH_FREQUENCY " + MAC_2_DLCH_NUM_FREQ.Text);
                    edt_mac_cmd_params_tree = tn_22;
                }
                else if(idx == 2)
                {
                    TreeNode[] tn_23 = new TreeNode[2];
                    tn_23[0] = new TreeNode("DL_CH_INDEX " + MAC_3_DLCH_NUM_INDEX.Text);
                    tn_23[1] = new TreeNode("DL_CH_FREQUENCY " + MAC_3_DLCH_NUM_FREQ.Text);
                    edt_mac_cmd_params_tree = tn_23;
                }
            }
            else if (mac_cmd.Equals("ACTIVATE_TM"))   // 0x11, ACTIVATE_TM
            {
            }
            else if (mac_cmd.Equals("DEACTIVATE_TM"))     // 0x12, DEACTIVATE_TM
            {
            }
            else if (mac_cmd.Equals("CONFIRMED_TM"))      // 0x13, CONFIRMED_TM
            {
            }
            else if (mac_cmd.Equals("UNCONFIRMED_TM"))     // 0x14, UNCONFIRMED_TM
            {
            }
            else if (mac_cmd.Equals("ECHO_REQUEST_TM"))     // 0x15, ECHO_REQUEST_TM
            {
                if (idx == 0)
                {
                    TreeNode[] tn_24 = new TreeNode[2];
                    // ECHO_LENGTH and ECHO_PAYLOAD are read separately; nothing here checks that
                    // the length matches the payload text.
                    tn_24[0] = new TreeNode("ECHO_LENGTH " + MAC_1_ECHO_LEN.Text);
                    tn_24[1] = new TreeNode("ECHO_PAYLOAD " + MAC_1_ECHO_REQ_TB_PAYLOAD.Text);
                    edt_mac_cmd_params_tree = tn_24;
                }
                else if (idx == 1)
                {
                    TreeNode[] tn_25 = new TreeNode[2];
                    tn_25[0] = new TreeNode("ECHO_LENGTH " + MAC_2_ECHO_LEN.Text);
                    tn_25[1] = new TreeNode("ECHO_PAYLOAD " + MAC_2_ECHO_REQ_TB_PAYLOAD.Text);
                    edt_mac_cmd_params_tree = tn_25;
                }
                else if (idx == 2)
                {
                    TreeNode[] tn_26 = new TreeNode[2];
                    tn_26[0] = new TreeNode("ECHO_LENGTH " + MAC_3_ECHO_LEN.Text);
                    tn_26[1] = new TreeNode("ECHO_PAYLOAD " + MAC_3_ECHO_REQ_TB_PAYLOAD.Text);
                    edt_mac_cmd_params_tree = tn_26;
                }
            }
            else if (mac_cmd.Equals("TRIGGER_JOIN_REQ_TM"))      // 0x17, TRIGGER_JOIN_REQ_TM
            {
            }
            else if (mac_cmd.Equals("ENABLE_CW_MODE_TM"))       // 0x18, ENABLE_CW_MODE_TM
            {
                if (idx == 0)
                {
                    TreeNode[] tn_27 = new TreeNode[3];
                    // The three CW mode nodes (frequency, power, timeout) come from numeric
                    // controls' Text, in that fixed order.
                    tn_27[0] = new TreeNode("CW_FREQUENCY " + MAC_1_CW_FREQ_NUM.Text);
                    tn_27[1] = new TreeNode("CW_POWER " + MAC_1_CW_POWR_NUM.Text);
                    tn_27[2] = new TreeNode("CW_TIMEOUT " + MAC_1_CW_TOUT_NUM.Text);
                    edt_mac_cmd_params_tree = tn_27;
                }
                else if (idx == 1)
                {
                    TreeNode[] tn_28 = new TreeNode[3];
                    tn_28[0] = new TreeNode("CW_FREQUENCY " + MAC_2_CW_FREQ_NUM.Text);
                    tn_28[1] = new TreeNode("CW_POWER " + MAC_2_CW_POWR_NUM.Text);
                    tn_28[2] = new TreeNode("CW_TIMEOUT " + MAC_2_CW_TOUT_NUM.Text);
                    edt_mac_cmd_params_tree = tn_28;
                }
                else if (idx == 2)
                {
                    TreeNode[] tn_29 = new TreeNode[3];
                    tn_29[0] = new TreeNode("CW_FREQUENCY " + MAC_3_CW_FREQ_NUM.Text);
                    tn_29[1] = new TreeNode("CW_POWER " + MAC_3_CW_POWR_NUM.Text);
                    tn_29[2] = new TreeNode("CW_TIMEOUT " + MAC_3_CW_TOUT_NUM.Text);
                    edt_mac_cmd_params_tree = tn_29;
                }
            }
            else if (mac_cmd.Equals("BEACON_FREQ"))          // 0x19, BEACON_FREQ
            {                  
                if (idx == 0)
                {
                    TreeNode[] tn_30 = new TreeNode[1];
                    // Here the numeric control's decimal Value is used rather than its Text.
                    // ToString("F3") rounds to three decimals using the current culture, and every
                    // occurrence of gSepChar is then replaced with ".". If gSepChar holds ","
                    // under a comma-decimal culture, 869.5254 becomes "869,525" and then
                    // "869.525".
                    tn_30[0] = new TreeNode("BEACON_FREQUENCY " + MAC_1_BEACON_FREQ_NUM.Value.ToString("F3").Replace(gSepChar, "."));
                    edt_mac_cmd_params_tree = tn_30;
                }
                else if (idx == 1)
                {
                    TreeNode[] tn_31 = new TreeNode[1];
                    tn_31[0] = new TreeNode("BEACON_FREQUENCY " + MAC_2_BEACON_FREQ_NUM.Value.ToString("F3").Replace(gSepChar, "."));
                    edt_mac_cmd_params_tree = tn_31;
                }
                else if (idx == 2)
                {
                    TreeNode[] tn_32 = new TreeNode[1];
                    tn_32[0] = new TreeNode("BEACON_FREQUENCY " + MAC_3_BEACON_FREQ_NUM.Value.ToString("F3").Replace(gSepChar, "."));
                    edt_mac_cmd_params_tree = tn_32;
                }
            }
            else if (mac_cmd.Equals("PING_SLOT_CH_REQ"))        // 0x1B, PING_SLOT_CH_REQ
            {
                if (idx == 0)
                {
                    TreeNode[] tn_30 = new TreeNode[1];
                    // Same three-decimal, separator-replaced formatting as BEACON_FREQ, applied to
                    // the ping slot frequency control.
                    tn_30[0] = new TreeNode("PING_FREQUENCY " + MAC_1_PING_FREQ_NUM.Value.ToString("F3").Replace(gSepChar, "."));
                    edt_mac_cmd_params_tree = tn_30;
                }
                else if (idx == 1)
                {
                    TreeNode[] tn_31 = new TreeNode[1];
                    tn_31[0] = new TreeNode("PING_FREQUENCY " + MAC_2_PING_FREQ_NUM.Value.ToString("F3").Replace(gSepChar, "."));
                    edt_mac_cmd_params_tree = tn_31;
                }
                else if (idx == 2)
                {
                    TreeNode[] tn_32 = new TreeNode[1];
                    tn_32[0] = new TreeNode("PING_FREQUENCY " + MAC_3_PING_FREQ_NUM.Value.ToString("F3").Replace(gSepChar, "."));
                    edt_mac_cmd_params_tree = tn_32;
                }
            }
            else if (mac_cmd.Equals("FORCE_REJOIN_REQ"))        // 0x1C, FORCE_REJOIN_REQ
            {
                if (idx == 0)
                {
                    //FORCE_REJOIN_TYPE op: resync-1)|rejoin-0)
                    // <FORCE_REJOIN_TYPE ADDED in V1.0.2 PACKAGE>
                    TreeNode[] tn_32 = new TreeNode[4];
                    // Four FORCE_REJOIN nodes: retry count, period, data rate, and the rejoin type
                    // last.
                    tn_32[0] = new TreeNode("REJOIN_RETRY_NUM " + MAC_1_FORCE_REJOIN_RETRY_NUM.Text);
                    tn_32[1] = new TreeNode("REJOIN_PERIOD " + MAC_1_FORCE_REJOIN_PERIOD_NUM.Text);
                    tn_32[2] = new TreeNode("REJOIN_DR " + MAC_1_FORCE_REJOIN_DR_CB.Text);
                    tn_32[3] = new TreeNode("FORCE_REJOIN_TYPE " + MAC_1_FORCE_REJOIN_TYPE_CB.Text);
                    edt_mac_cmd_params_tree = tn_32;
                }
                else if (idx == 1)
                {
                    // <FORCE_REJOIN_TYPE ADDED in V1.0.2 PACKAGE>
                    TreeNode[] tn_33 = new TreeNode[4];
                    tn_33[0] = new TreeNode("REJOIN_RETRY_NUM " + MAC_2_FORCE_REJOIN_RETRY_NUM.Text);
                    tn_33[1] = new TreeNode("REJOIN_PERIOD " + MAC_2_FORCE_REJOIN_PERIOD_NUM.Text);
                    tn_33[2] = new TreeNode("REJOIN_DR " + MAC_2_FORCE_REJOIN_DR_CB.Text);
                    tn_33[3] = new TreeNode("FORCE_REJOIN_TYPE " + MAC_2_FORCE_REJOIN_TYPE_CB.Text);
                    edt_mac_cmd_params_tree = tn_33;
                }
                else if (idx == 2)
                {
                    // <FORCE_REJOIN_TYPE ADDED in V1.0.2 PACKAGE>
                    TreeNode[] tn_34 = new TreeNode[4];
                    tn_34[0] = new TreeNode("REJOIN_RETRY_NUM " + MAC_3_FORCE_REJOIN_RETRY_NUM.Text);
                    tn_34[1] = new TreeNode("REJOIN_PERIOD " + MAC_3_FORCE_REJOIN_PERIOD_NUM.Text);
                    tn_34[2] = new TreeNode("REJOIN_DR " + MAC_3_FORCE_REJOIN_DR_CB.Text);
                    tn_34[3] = new TreeNode("FORCE_REJOIN_TYPE " + MAC_3_FORCE_REJOIN_TYPE_CB.Text);
                    edt_mac_cmd_params_tree = tn_34;
                }
            }
            else if (mac_cmd.Equals("REJOIN_SETUP_REQ"))        // 0x1D, REJOIN_SETUP_REQ
            {
                if (idx == 0)
                {
                    TreeNode[] tn_35 = new TreeNode[2];
                    // REJOIN_SETUP sends the maximum time and maximum count as two nodes, copied
                    // as text.
                    tn_35[0] = new TreeNode("REJOIN_MAX_TIME " + MAC_1_REJOIN_MAX_T_NUM.Text);
                    tn_35[1] = new TreeNode("REJOIN_MAX_CNT " + MAC_1_REJOIN_MAX_CNT_NUM.Text);
                    edt_mac_cmd_params_tree = tn_35;
                }
                else if (idx == 1)
                {
                    TreeNode[] tn_36 = new TreeNode[2];
                    tn_36[0] = new TreeNode("REJOIN_MAX_TIME " + MAC_2_REJOIN_MAX_T_NUM.Text);
                    tn_36[1] = new TreeNode("REJOIN_MAX_CNT " + MAC_2_REJOIN_MAX_CNT_NUM.Text);
                    edt_mac_cmd_params_tree = tn_36;
                }
                else if (idx == 2)
                {
                    TreeNode[] tn_37 = new TreeNode[2];
                    tn_37[0] = new TreeNode("REJOIN_MAX_TIME " + MAC_3_REJOIN_MAX_T_NUM.Text);
                    tn_37[1] = new TreeNode("REJOIN_MAX_CNT " + MAC_3_REJOIN_MAX_CNT_NUM.Text);
                    edt_mac_cmd_params_tree = tn_37;
                }
            }
            else if (mac_cmd.Equals("ADR_SETUP_REQ"))          // 0x1F, ADR_SETUP_REQ
            {
                if (idx == 0)
                {
                    TreeNode[] tn_38 = new TreeNode[2];
                    // Both ADR_SETUP nodes are always produced, so the ADR_DELAY_CM control's text
                    // is included even when it was left at its default.
                    tn_38[0] = new TreeNode("ADR_SETUP_LIMIT " + MAC_1_ADR_SETUP_LIMIT_NUM.Text);
                    // ADR_DELAY_CM added in V1.1.2
                    tn_38[1] = new TreeNode("ADR_DELAY_CM " + MAC_1_ADR_DELAY_CM_NUM.Text);
                    edt_mac_cmd_params_tree = tn_38;
                }
                else if (idx == 1)
                {
                    TreeNode[] tn_39 = new TreeNode[2];
                    tn_39[0] = new TreeNode("ADR_SETUP_LIMIT " + MAC_2_ADR_SETUP_LIMIT_NUM.Text);
                    tn_39[1] = new TreeNode("ADR_DELAY_CM " + MAC_2_ADR_DELAY_CM_NUM.Text);
                    edt_mac_cmd_params_tree = tn_39;
                }
                else if (idx == 2)
                {
                    TreeNode[] tn_40 = new TreeNode[2];
                    tn_40[0] = new TreeNode("ADR_SETUP_LIMIT " + MAC_3_ADR_SETUP_LIMIT_NUM.Text);
                    tn_40[1] = new TreeNode("ADR_DELAY_CM " + MAC_3_ADR_DELAY_CM_NUM.Text);
                    edt_mac_cmd_params_tree = tn_40;
                }
            }

            // Fallback for a user-defined command. It runs only when the checkbox is ticked, idx
            // is 0, no branch above built nodes, and the command isn't DEVICE_STATUS. So with the
            // box ticked, idx 0 and an unlisted name or an empty _TM branch, the user payload is
            // returned. With idx 1 or 2, the same name still gives null.
            if(CK_USER_DEFINED_MAC.Checked && (idx==0) && (edt_mac_cmd_params_tree == null) && !mac_cmd.Equals("DEVICE_STATUS"))
            {
                // With the FOpts radio button checked, the size and payload become FOPTS_SIZE and
                // FOPTS. Otherwise they become PAYLOAD_SIZE and PAYLOAD, preceded by an FPORT
                // node. Both forms read the same size and payload controls.
                if(RB_CMD_FIEDL_FO.Checked)
                {
                    // add APP field as a parameter
                    TreeNode[] tn_41 = new TreeNode[2];
                    tn_41[0] = new TreeNode("FOPTS_SIZE " + MAC_1_USER_NUM_PL_SIZE.Text);
                    tn_41[1] = new TreeNode("FOPTS " + MAC_1_USER_TB_PAYLOAD.Text);
                    edt_mac_cmd_params_tree = tn_41;
                }
                else
                {
                    // add APP field as a parameter
                    TreeNode[] tn_42 = new TreeNode[3];
                    tn_42[0] = new TreeNode("FPORT " + MAC_1_USER_NUM_FPORT.Text);
                    tn_42[1] = new TreeNode("PAYLOAD_SIZE " + MAC_1_USER_NUM_PL_SIZE.Text);
                    tn_42[2] = new TreeNode("PAYLOAD " + MAC_1_USER_TB_PAYLOAD.Text);
                    edt_mac_cmd_params_tree = tn_42;
                }
            }
            // Callers get either null, meaning no child nodes, or a new array whose nodes belong
            // to no tree yet.
            return edt_mac_cmd_params_tree;
        }

        /// <summary>
        /// Toggles the whole script tree. When the label is "-", the tree expands and the label
        /// becomes "+". Any other label collapses it and sets "-". An empty tree returns before the
        /// label changes.
        /// </summary>
        private void BT_EXT_COL_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            // Returning early on an empty tree keeps the label from flipping when there is nothing
            // to expand or collapse.
            if (TREE_MAC_CMD_SCRIPT.Nodes.Count == 0) return;

            if(BT_EXT_COL_MAC_SCRIPT.Text.Equals("-"))
            {
                BT_EXT_COL_MAC_SCRIPT.Text = "+";
                TREE_MAC_CMD_SCRIPT.ExpandAll();
            }
            else
            {
                BT_EXT_COL_MAC_SCRIPT.Text = "-";
                TREE_MAC_CMD_SCRIPT.CollapseAll();
            }
        }

        private void BT_TREE_MAC_ITEM_UP_Click(object sender, EventArgs e)
        {
            // The up and down buttons share Module1.TreeItem_UpDown on the script tree; they
            // differ only in the first argument, 0 here and 1 for the down button.
            Module1.TreeItem_UpDown(0, TREE_MAC_CMD_SCRIPT);
        }

        private void BT_TREE_MAC_ITEM_DN_Click(object sender, EventArgs e)
        {
            // Same shared helper as the up button, called with 1.
            Module1.TreeItem_UpDown(1, TREE_MAC_CMD_SCRIPT);
        }

        /// <summary>
        /// Run/stop handler, which branches on the button's current text. Before either branch it
        /// runs the guards in order: busy flag, tester model against DUT type, connection, then
        /// license. Each guard ends the handler on its own failure value.
        /// </summary>
        private void BT_RUN_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            // While gDisp_thread_flag is 1, the click only shows the wait window; no flags or
            // buttons change.
            if(Module1.gDisp_thread_flag==1)
            {
                popup_wait_win();
                return;
            }

            // Both checks are substring matches. A tester label containing "5021P" together with a
            // DUT type containing "GATE" is refused with a message before any connection check
            // runs.
            if (LB_RWC5020x.Text.Contains("5021P"))
            {
                if(LB_CFG_DUT_TYPE.Text.Contains("GATE"))
                {
                    MessageBox.Show("RWC5021P dose not support GWT\nCreate a new DUT file in EDT mode");
                    return;
                }
            }

            // check VALID CONN BEFORE RUN ALL
            int conn_stat = check_connection_valid_proj();
            // Only -1 from check_connection_valid_proj stops the run. This return doesn't call
            // enable_buttons_after_logging, unlike the license failure below.
            if (conn_stat == -1) return;
           
            // 1.0.5 add - user license check
            int lic_status = check_5021p_lic();
            // A license result of -1 re-enables the buttons through enable_buttons_after_logging
            // before returning. Any other value lets the run continue.
            if (lic_status == -1)
            {
                enable_buttons_after_logging();
                return;
            }

            // Start Logging if Stopped
            if (BT_RUN_MAC_SCRIPT.Text.Equals("RUN"))
            {
                // When the link button still reads START, the logging handler is called directly
                // with this click's sender and arguments, so logging is running before the script
                // starts.
                if (BT_RUN_LINK.Text.Contains("START"))
                {
                    BT_START_LOGGING_Click(sender, e);
                }
                // The one-second pause runs on the UI thread, so the form doesn't respond during
                // it. It happens on every RUN press, whether or not logging was just started.
                System.Threading.Thread.Sleep(1000);
            }

            if (BT_RUN_MAC_SCRIPT.Text.Equals("RUN"))
            {
                // The shared flags are set before the worker starts, so the thread and the rest of
                // the form see the running state from its first step.
                Module1.gProgRunningFlag = 1;
                Module1.gRunStat = _run_mode_t.RUN_MAC_COL;
                Module1.gAtest_flag = 1;
                gui_disable_buttons_4_run_script();

                // 200913 - run_mac.script
                thr_auto_scrt = new Thread(new ThreadStart(Thread_MacScript));
                // The manual MAC send button is disabled separately from
                // gui_disable_buttons_4_run_script before the script thread begins.
                BT_MAC_SEND.Enabled = false;
                // The thread starts last, after the flags and buttons are in place. It isn't
                // joined, so the handler returns at once while the script runs in the background.
                thr_auto_scrt.Start();
            }
            else if (BT_RUN_MAC_SCRIPT.Text.Equals("STOP"))
            {
                // STOP doesn't abort or join thr_auto_scrt. It shows "Waiting..." and disables the
                // button so it can't be pressed again, then clears gProgRunningFlag and
                // gAtest_flag. A button text other than RUN or STOP, such as "Waiting...", matches
                // neither branch and does nothing.
                Module1.gRunStat = _run_mode_t.RUN_MAC_COL;
                BT_RUN_MAC_SCRIPT.Text = "Waiting...";
                BT_RUN_MAC_SCRIPT.Enabled = false;

                Module1.gProgRunningFlag = 0;
                Module1.gAtest_flag = 0;
            }
        }

        /// <summary>
        /// Worker-thread body. It sets gAtest_flag and gRunStat again, to the values the handler
        /// already set, then runs lora_mac_script_auto(3000) synchronously. No try/catch surrounds
        /// that call, so an exception from it skips every step below.
        /// </summary>
        private void Thread_MacScript()
        {
            Module1.gAtest_flag = 1;

            Module1.gRunStat = _run_mode_t.RUN_MAC_COL;
            // Control returns here only after lora_mac_script_auto has finished.
            lora_mac_script_auto(3000);

            // creating document is compplete
            this.BeginInvoke((MethodInvoker)delegate { PRG_CREATING_DOC.Visible = false; });

            // The progress bar hide and the timer start are posted to the UI thread with
            // BeginInvoke, because WinForms controls and timers must be used from the thread that
            // owns them. This flag, by contrast, is cleared directly on the worker thread, between
            // the two posts.
            Module1.gAtest_flag = 0;
            // timer_stop_mon is started only after the script returns, so whatever it does on the
            // UI thread follows the end of the run.
            this.BeginInvoke((MethodInvoker)delegate { timer_stop_mon.Start(); });
        }

        // <FUNCTIOANL DEF>
        // MAC List
        // LINK_ADR_REQ, DUTY_CYCLE, RX_PARAM_SETUP, TX_PARAM_SETUP, NEW_CHANNEL, RXTIMING, DL_CHANNEL,
        // ACTIVATE_TM, DEACTIVATE_TM, CONFIRMED_TM, UNCONFIRMED_TM, ECHO_REQUEST, TRIGGER_JOIN_REQ,
        // CW_MODE, BEACON_FREQ, PING_SLOT_CHANNEL, FORCE_REJOIN, REJOIN_SETUP, ADR_SETUP, USER_DEFINED
        // <END OF FUNCTIOANL DEF>

        private void set_script_cmd_flag_hi()
        {
            // Sets the shared Module1.gSetScriptCmd_Flag to 1 and records the change through
            // myDebug_msg. set_script_cmd_flag_lo is the matching reset to 0.
            Module1.gSetScriptCmd_Flag = 1;
            myDebug_msg("gSetScriptCmd_Flag=1");
        }

        private void set_script_cmd_flag_lo()
        {
            // Resets the same shared flag to 0, with a matching debug line.
            Module1.gSetScriptCmd_Flag = 0;
            myDebug_msg("gSetScriptCmd_Flag=0");
        }

        /// <summary>
        /// Writes one entry to the link dump writer. When swLaDump is null the call returns and
        /// nothing is recorded. A null line throws at the Contains call, because the null check
        /// covers only the writer.
        /// </summary>
        public void AppendLinkDumpStr(string line)
        {
            if (swLaDump == null)
                return;

            string str_nl="";

            // The newline test looks at the line before the tab replacement. So "A\t[B]" counts as
            // having no newline even though the replaced text contains one.
            if (line.Contains("\n"))
                str_nl = "";
            else
                str_nl = "\n";

            // Each "\t[" becomes "\n[", which puts every bracketed item on its own line. The extra
            // "\n" plus WriteLine's own terminator ends lines without a newline with a blank line.
            // For example, "A\t[B]" is written as "A", "[B]", then an empty line.
            swLaDump.WriteLine(line.Replace("\t[", "\n[") + str_nl);
        }
    }
}
