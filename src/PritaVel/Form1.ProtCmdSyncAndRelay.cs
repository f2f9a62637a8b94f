/*
 * Turns the form's current settings into text commands for the tester and sends them one by one
 * through rmt.query_remote_cmd. sync_param_btw_pc_2_dorribex5020 is the entry point: it saves the
 * parameters and, if the tester is connected, decides whether the full set built by
 * send_prot_cmds_ato_params must be sent again. Which commands go out depends on the DUT type,
 * region and class labels, the dorribex flags, and which controls are visible, since hidden
 * controls are skipped. The remaining helpers format a local timestamp with its UTC offset, fill
 * the relay data-rate combos, and show or hide the relay controls.
 */
using Newtonsoft.Json;
using System;
using System.CodeDom;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using CefSharp;
using static PritaVel.Form1;
using Newtonsoft.Json.Linq;
using System.Security.Policy;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sends the full configuration in a fixed order: tester mode, protocol basics, test mode,
        /// keys, channel plan, link options, class B beacon, RF levels and offsets, RX2 and
        /// activation values, multi-channel mode, and relay mode last. Each call waits on
        /// query_remote_cmd, so the UI thread is busy for the whole sequence.
        /// </summary>
        private void send_prot_cmds_ato_params()
        {
            // The wait window is shown here and removed near the end, so the steps in between run
            // while it is up.
            popup_wait_win();

            // The DUT type is matched by substring, and "END" is tested before "GATEWAY". If no
            // branch matches, for example a "NON" type while the tester is not connected, no
            // tester-mode command is sent.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                rmt.query_remote_cmd("CONF:TESTER_MODE EDT");
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                rmt.query_remote_cmd("CONF:TESTER_MODE GWT");
            else if (GetText(LB_CFG_DUT_TYPE).Contains("NON") && dorribex.gRWC5020_IsConnected == 1)
            {
                // The NST sub-mode comes from the TRX combo: a value containing "SG" selects
                // NST_TX, "SA" selects NST_RX, and "MFG" selects NST_MFG.
                if (GetText(CB_NST_TRX).Contains("SG")) rmt.query_remote_cmd("CONF:TESTER_MODE NST_TX");
                else if (GetText(CB_NST_TRX).Contains("SA")) rmt.query_remote_cmd("CONF:TESTER_MODE NST_RX");
                else if (GetText(CB_NST_TRX).Contains("MFG")) rmt.query_remote_cmd("CONF:TESTER_MODE NST_MFG");
            }
            // Pauses one second after the mode command and before any region or protocol command
            // goes out.
            Thread.Sleep(1000);

            rmt.query_remote_cmd("CONF:PROTOCOL:REGION " + GetText(LB_CFG_REGION));
            // The version combo holds only the number, so for example "1.0.3" is sent as
            // "LoRaWAN1.0.3".
            rmt.query_remote_cmd("CONF:PROTOCOL:PROTOCOL_VER LoRaWAN" + GetText(CB_LORAWAN_VER));
            // Only the letter of the class label is sent, so "Class B" becomes
            // "CONF:PROTOCOL:CLASS B"; any other label sends no class command.
            if (GetText(LB_CFG_CLASS).Contains("Class A")) rmt.query_remote_cmd("CONF:PROTOCOL:CLASS A");
            else if (GetText(LB_CFG_CLASS).Contains("Class B")) rmt.query_remote_cmd("CONF:PROTOCOL:CLASS B");
            else if (GetText(LB_CFG_CLASS).Contains("Class C")) rmt.query_remote_cmd("CONF:PROTOCOL:CLASS C");

            // The test-mode on or off command is sent only while its checkbox is visible, so a
            // hidden checkbox leaves the tester's current setting unchanged.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END") && CK_TEST_MODE_WHEN_ACTIVATE.Visible)
            {
                if (CK_TEST_MODE_WHEN_ACTIVATE.Checked) rmt.query_remote_cmd(rmt.lora_conf_prot_set_test_mode_on);
                else rmt.query_remote_cmd(rmt.lora_conf_prot_set_test_mode_off);
            }

            // Keys are sent after class and test mode and before any channel configuration.
            send_keys_command();

            // This block matches the longer text "END DEVICE", while other end-device checks in
            // this method match only "END".
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                // For US or AU end devices, a checked 8-channel box sends one channel-group
                // command instead of masks. Otherwise each mask field is sent only if it is
                // visible, so the number of mask commands follows the form layout.
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                {
                    if (CK_ED_8CH.Checked) rmt.query_remote_cmd("CONF:RF:CH_GROUP " + GetText(CB_RF_CHGRP));
                    else
                    {
                        // Mask text is sent with a "0x" prefix, so the numeric control is expected
                        // to display hexadecimal digits.
                        if (NUM_RF_CH_MASK_0.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_RF_CH_MASK_0));
                        if (NUM_RF_CH_MASK_1.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_1 0x" + GetText(NUM_RF_CH_MASK_1));
                        if (NUM_RF_CH_MASK_2.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_2 0x" + GetText(NUM_RF_CH_MASK_2));
                        if (NUM_RF_CH_MASK_3.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_3 0x" + GetText(NUM_RF_CH_MASK_3));
                        if (NUM_RF_CH_MASK_4.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_4 0x" + GetText(NUM_RF_CH_MASK_4));
                        if (NUM_RF_CH_MASK_5.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_5 0x" + GetText(NUM_RF_CH_MASK_5));
                    }
                    Thread.Sleep(100);
                }
                else if (GetText(LB_CFG_REGION).Contains("CN") || GetText(LB_CFG_REGION).Contains("KR"))
                {
                    if (GetText(LB_CFG_REGION).Contains("CN"))
                    {
                        // CN with an operator containing "ICA" sends the ICA channel mode; every
                        // other CN operator sends the CN470 channel plan instead.
                        if (GetText(LB_CFG_LORA_OP).Contains("ICA"))
                        {
                            rmt.query_remote_cmd("CONF:RF:ICA_CH_MODE " + GetText(CB_CLAA_MODE));
                            Thread.Sleep(100);
                        }
                        else rmt.query_remote_cmd("CONF:RF:CN470_CH_PLAN " + GetText(LB_CN_AS_CH_PLAN));

                        // After the plan is set, CN uses the same group-or-masks choice as US and
                        // AU.
                        if (CK_ED_8CH.Checked) rmt.query_remote_cmd("CONF:RF:CH_GROUP " + GetText(CB_RF_CHGRP));
                        else
                        {
                            if (NUM_RF_CH_MASK_0.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_RF_CH_MASK_0));
                            if (NUM_RF_CH_MASK_1.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_1 0x" + GetText(NUM_RF_CH_MASK_1));
                            if (NUM_RF_CH_MASK_2.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_2 0x" + GetText(NUM_RF_CH_MASK_2));
                            if (NUM_RF_CH_MASK_3.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_3 0x" + GetText(NUM_RF_CH_MASK_3));
                            if (NUM_RF_CH_MASK_4.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_4 0x" + GetText(NUM_RF_CH_MASK_4));
                            if (NUM_RF_CH_MASK_5.Visible) rmt.query_remote_cmd("CONF:RF:CH_MASK_5 0x" + GetText(NUM_RF_CH_MASK_5));
                        }
                        Thread.Sleep(100);
                    }
                    else
                    {
                        // KR sends the operator first, then a single mask taken from the
                        // performance mask field rather than from the RF mask fields.
                        rmt.query_remote_cmd("CONF:PROTOCOL:OPERATOR " + GetText(LB_CFG_LORA_OP));
                        Thread.Sleep(100);
                        rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_PERF_CH_MASK));
                        Thread.Sleep(100);
                    }
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    // AS sends mask 0 from the performance field, then the AS923 channel group and
                    // frequency offset.
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_PERF_CH_MASK));
                    Thread.Sleep(100);
                    rmt.query_remote_cmd("CONF:RF:AS923_CH_GROUP " + GetText(CB_AS_CH_MODE));
                    rmt.query_remote_cmd("CONF:RF:AS923_FREQ_OFFSET " + GetText(NUM_AS_FREQ_OFS));
                }
                else
                {
                    // Regions not matched above send only mask 0, from the performance mask field.
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_PERF_CH_MASK));
                    Thread.Sleep(100);
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // Gateway masks ignore visibility: US and AU always send masks 0 to 4, and CN
                // always sends masks 0 to 5.
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                {
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_RF_CH_MASK_0));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_1 0x" + GetText(NUM_RF_CH_MASK_1));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_2 0x" + GetText(NUM_RF_CH_MASK_2));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_3 0x" + GetText(NUM_RF_CH_MASK_3));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_4 0x" + GetText(NUM_RF_CH_MASK_4));
                }
                else if (GetText(LB_CFG_REGION).Contains("CN"))
                {
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + GetText(NUM_RF_CH_MASK_0));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_1 0x" + GetText(NUM_RF_CH_MASK_1));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_2 0x" + GetText(NUM_RF_CH_MASK_2));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_3 0x" + GetText(NUM_RF_CH_MASK_3));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_4 0x" + GetText(NUM_RF_CH_MASK_4));
                    rmt.query_remote_cmd("CONF:RF:CH_MASK_5 0x" + GetText(NUM_RF_CH_MASK_5));

                    // The CN470 plan is sent to a gateway only when the operator label contains
                    // "LoRaWAN".
                    if (GetText(LB_CFG_LORA_OP).Contains("LoRaWAN")) rmt.query_remote_cmd("CONF:RF:CN470_CH_PLAN " + GetText(LB_CN_AS_CH_PLAN));
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    rmt.query_remote_cmd("CONF:PROTOCOL:OPERATOR " + GetText(LB_CFG_LORA_OP));
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    rmt.query_remote_cmd("CONF:RF:AS923_CH_GROUP " + GetText(CB_AS_CH_MODE));
                    rmt.query_remote_cmd("CONF:RF:AS923_FREQ_OFFSET " + GetText(NUM_AS_FREQ_OFS));
                }
            }
            // The ABP channel mask list is sent for every DUT type, after the region-specific
            // block.
            send_gwt_abp_chmask_list_cmd();

            rmt.query_remote_cmd("CONF:PROTOCOL:NETWORK " + GetText(CB_PROT_NW_TYPE));
            rmt.query_remote_cmd("CONF:PROTOCOL:ADR " + GetText(CB_PROT_ADR_ONOFF));
            rmt.query_remote_cmd("CONF:PROTOCOL:MAC_RSP_FIELD " + GetText(CB_PROT_MAC_RSP_FLD));
            rmt.query_remote_cmd("CONF:PROTOCOL:CR " + GetText(CB_PROT_MAC_CR));
            // Both the MAC response slot and the downlink slot depend on the visibility of the MAC
            // response slot combo.
            if (CB_PROT_MAC_RSP_SLOT.Visible) rmt.query_remote_cmd("CONF:PROTOCOL:MAC_RSP_SLOT " + GetText(CB_PROT_MAC_RSP_SLOT));
            if (CB_PROT_MAC_RSP_SLOT.Visible) rmt.query_remote_cmd("CONF:PROTOCOL:DOWNLINK_SLOT " + GetText(CB_PROT_DL_SLOT));
            // Any value other than "NONE" gets "_DOWN" appended, so a combo value "X" is sent as
            // "X_DOWN" and "NONE" is sent unchanged.
            if (CB_CLB_PERIOD_DOWN.Visible) rmt.query_remote_cmd("CONF:PROTOCOL:PERIODIC_DOWNLINK " + ((!GetText(CB_CLB_PERIOD_DOWN).Equals("NONE")) ? GetText(CB_CLB_PERIOD_DOWN) + "_DOWN" : GetText(CB_CLB_PERIOD_DOWN)));
            if (GetText(LB_CFG_DUT_TYPE).Contains("GATE")) rmt.query_remote_cmd("CONF:PROTOCOL:UPLINK_DR " + GetText(CB_PROT_GWT_UL_DR));
            if (CB_GWT_UL_PERIODIC.Visible) rmt.query_remote_cmd("CONF:PROTOCOL:PERIODIC_UPLINK " + GetText(CB_GWT_UL_PERIODIC));
            if (NUM_GWT_UL_INTEVAL.Visible) rmt.query_remote_cmd("CONF:LINK:MAC_INTERVAL " + GetText(NUM_GWT_UL_INTEVAL));
            if (NUM_GWT_UL_FPORT.Visible) rmt.query_remote_cmd("CONF:LINK:FPORT " + GetText(NUM_GWT_UL_FPORT));
            if (NUM_GWT_UL_PL_SIZE.Visible) rmt.query_remote_cmd("CONF:LINK:PAYLOAD_SIZE " + GetText(NUM_GWT_UL_PL_SIZE));
            // A visible payload box sends the payload. Otherwise the LINK_CHECK and DL_COUNTER
            // uplink types send the MAC interval, which may repeat the interval already sent
            // above.
            if (TB_GW_PERIODIC_UL_PAYLOAD.Visible) rmt.query_remote_cmd("CONF:LINK:PAYLOAD " + GetText(TB_GW_PERIODIC_UL_PAYLOAD));
            else if (GetText(CB_GWT_UL_PERIODIC).Contains("LINK_CHECK") || GetText(CB_GWT_UL_PERIODIC).Contains("DL_COUNTER")) rmt.query_remote_cmd("CONF:LINK:MAC_INTERVAL " + GetText(NUM_GWT_UL_INTEVAL));
            if (PN_UL_DWELL_T.Visible) rmt.query_remote_cmd("CONF:PROTOCOL:UL_DWELL_TIME " + GetText(CB_UL_DWELL_T));
            if (PN_DL_DWELL_T.Visible) rmt.query_remote_cmd("CONF:PROTOCOL:DL_DWELL_TIME " + GetText(CB_DL_DWELL_T));


            // In Class B, a gateway gets only the ping periodicity and an end device gets position
            // and time offsets. Both then get beacon and ping frequency and data rate, with
            // numeric values read through Dlg_GetNumVal.
            if (GetText(LB_CFG_CLASS).Contains("Class B"))
            {
                if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")) rmt.query_remote_cmd("CONF:PROTOCOL:PING_PERIODICITY " + dorribex.Dlg_GetNumVal(NUM_PROT_BEACON_PING_PERI).ToString());
                if (GetText(LB_CFG_DUT_TYPE).Contains("END")) rmt.query_remote_cmd("CONF:PROTOCOL:LATITUDE " + dorribex.Dlg_GetNumVal(NUM_PROT_BEACON_LAT).ToString());
                if (GetText(LB_CFG_DUT_TYPE).Contains("END")) rmt.query_remote_cmd("CONF:PROTOCOL:LONGITUDE " + dorribex.Dlg_GetNumVal(NUM_PROT_BEACON_LON).ToString());
                if (GetText(LB_CFG_DUT_TYPE).Contains("END")) rmt.query_remote_cmd("CONF:PROTOCOL:BEACON_TIME_OFFSET " + dorribex.Dlg_GetNumVal(NUM_PROT_BEACON_TOFFSET).ToString());
                if (GetText(LB_CFG_DUT_TYPE).Contains("END")) rmt.query_remote_cmd("CONF:PROTOCOL:PING_TIME_OFFSET " + dorribex.Dlg_GetNumVal(NUM_PROT_PING_TOFFSET).ToString());

                rmt.query_remote_cmd("CONF:RF:BEACON_FREQ " + dorribex.Dlg_GetNumVal(NUM_PROT_BEACON_FREQ).ToString());
                rmt.query_remote_cmd("CONF:RF:BEACON_DR " + GetText(CB_PROT_BEACON_DR));
                rmt.query_remote_cmd("CONF:RF:PING_FREQ " + dorribex.Dlg_GetNumVal(NUM_CFG_PING_FREQ).ToString());
                rmt.query_remote_cmd("CONF:RF:PING_DR " + GetText(CB_PROT_BEACON_PING_DR));
            }


            if (dorribex.selected_main_menu == dorribex.MAIN_MENU_UTIL)
            {
                // A fixed RF frequency is sent only from the utility menu with the MFG or NST tab
                // selected.
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST) rmt.query_remote_cmd("CONF:RF:FREQ " + NUM_MFG_FREQ.Value.ToString()); ;
            }
            rmt.query_remote_cmd("CONF:RF:TX_POW " + NUM_RF_TX_POW.Value.ToString());
            rmt.query_remote_cmd("CONF:RF:RX_GAIN " + GetText(CB_RX_INIT_GAIN));
            rmt.query_remote_cmd("CONF:RF:RX_GAIN_WARNING_TO " + NUM_RX_GAIN_WARN_TO.Value.ToString());
            // The clock, frequency and time offsets are never sent from the certification menu; in
            // other menus each one is sent only while its panel is visible.
            if (dorribex.selected_main_menu != dorribex.MAIN_MENU_CERT)
            {
                if (PN_SYSCLK_OFS.Visible) rmt.query_remote_cmd("CONF:RF:SYSCLK_OFFSET " + NUM_RF_SYSCLK_OFFSET.Value.ToString());
                if (PN_FREQ_OFS.Visible) rmt.query_remote_cmd("CONF:RF:FREQ_OFFSET " + NUM_RF_FREQ_OFFSET.Value.ToString());
                if (PN_TIME_OFS.Visible) rmt.query_remote_cmd("CONF:RF:TIME_OFFSET " + NUM_RF_TIME_OFFSET.Value.ToString());
            }
            rmt.query_remote_cmd("CONF:RF:PATH_LOSS " + NUM_RF_PATHLOSS.Value.ToString());
            // The variable-frequency channel command follows path loss and precedes the RX2
            // settings.
            send_vari_freq_ch_cmd();

            // RX2 frequency and data rate are skipped only for a gateway using OTAA; every other
            // combination sends them.
            if (!GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") || !CB_OTAA_ABP.Text.Contains("OTAA"))
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:RX2_FREQ " + GetText(LB_RF_CH_INFO_RX2_FREQ));
                rmt.query_remote_cmd("CONF:PROTOCOL:RX2_DR " + GetText(CB_CFG_RX2_DR));
            }

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // The PC time is pushed to the tester before the end-device activation values.
                system_sync_pc_time_to_equip();
                if (GetText(CB_OTAA_ABP).Contains("OTAA"))
                {
                    // These values go out only for OTAA end devices. The RX2 data rate sent here
                    // from CB_PROT_RX2_DR follows the one sent earlier from CB_CFG_RX2_DR, so the
                    // tester receives this one last.
                    rmt.query_remote_cmd("CONF:PROTOCOL:NET_ID " + NUM_PROT_NET_ID.Value.ToString());
                    rmt.query_remote_cmd("CONF:PROTOCOL:DEV_ADDR 0x" + GetText(TB_KEY_VALUE_DEV_ADDR));
                    rmt.query_remote_cmd("CONF:PROTOCOL:RX1_DR_OFFSET " + NUM_PROT_RX1_DR_OFS.Value.ToString());
                    rmt.query_remote_cmd("CONF:PROTOCOL:RX2_DR " + GetText(CB_PROT_RX2_DR));
                    rmt.query_remote_cmd("CONF:PROTOCOL:RECEIVE_DELAY " + NUM_PROT_RX_DLY.Value.ToString());
                }
                rmt.query_remote_cmd("CONF:PROTOCOL:LINK_MARGIN " + NUM_LINK_MARGIN.Value.ToString());
                rmt.query_remote_cmd("CONF:PROTOCOL:GATEWAY_CNT " + NUM_GATEWAY_CNT.Value.ToString());
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:BATTERY " + NUM_PROT_MAC_RSP_BAT.Value.ToString());
                rmt.query_remote_cmd("CONF:PROTOCOL:SNR_MARGIN " + NUM_PROT_MAC_RSP_SNR_MARGIN.Value.ToString());

                // The join-nonce check is sent as YES or NO only while its option panel is
                // visible.
                if (PN_PROT_PARAM_GWT_JNONCE_OPT.Visible)
                {
                    if (CK_GWT_CHECK_JNONCE.Checked) rmt.query_remote_cmd("CONF:PROTOCOL:CHECK_JOIN_NONCE YES");
                    else rmt.query_remote_cmd("CONF:PROTOCOL:CHECK_JOIN_NONCE NO");
                }
            }

            // For Class B, periodic downlink is sent again regardless of whether its combo is
            // visible, using the same "_DOWN" suffix rule.
            if (GetText(LB_CFG_CLASS).Contains("Class B")) rmt.query_remote_cmd("CONF:PROTOCOL:PERIODIC_DOWNLINK " + ((!GetText(CB_CLB_PERIOD_DOWN).Equals("NONE")) ? GetText(CB_CLB_PERIOD_DOWN) + "_DOWN" : GetText(CB_CLB_PERIOD_DOWN)));


            rmt.query_remote_cmd("CONF:LINK:MIC_ERR_DISPLAY " + GetText(CB_PROT_MIC_ERR_DISP));

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // Multi-channel mode: without the 64-channel option, or with both boxes unchecked,
                // 8-CH is sent. US and AU send 64-CH. CN sends 96-CH for version 1.0.2 or 1.0.3;
                // otherwise a plan containing "20M_" sends group 1 or group 2 according to the
                // checkbox, and a plan containing "26M" sends 48-CH. Other regions send 16-CH.
                if (dorribex.ghas_64ch_opt)
                {
                    if (CK_ED_64CH.Checked || CK_ED_32CH_GR2.Checked)
                    {
                        if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU")) rmt.query_remote_cmd("CONF:RF:EDT_MULTI_CH 64-CH");
                        else if (LB_CFG_REGION.Text.Contains("CN"))
                        {
                            if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3")) rmt.query_remote_cmd("CONF:RF:EDT_MULTI_CH 96-CH");
                            else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_"))
                            {
                                // Under a 20M_ CN plan, the 64-channel checkbox selects 32-channel
                                // group 1.
                                if (CK_ED_64CH.Checked) rmt.query_remote_cmd("CONF:RF:EDT_MULTI_CH 32-CH_GROUP1");
                                else if (CK_ED_32CH_GR2.Checked) rmt.query_remote_cmd("CONF:RF:EDT_MULTI_CH 32-CH_GROUP2");
                            }
                            else if (LB_CN_AS_CH_PLAN.Text.Contains("26M")) rmt.query_remote_cmd("CONF:RF:EDT_MULTI_CH 48-CH");
                        }
                        else rmt.query_remote_cmd("CONF:RF:EDT_MULTI_CH 16-CH");
                    }
                    else rmt.query_remote_cmd("CONF:RF:EDT_MULTI_CH 8-CH");
                }
                else rmt.query_remote_cmd("CONF:RF:EDT_MULTI_CH 8-CH");
            }
            // Relay mode is the last configuration command. The wait window is removed before the
            // final 500 ms pause.
            send_relay_mode_cmd();
            remov_wait_win();
            Thread.Sleep(500);
        }


        /// <summary>
        /// Runs before a test. It saves the protocol parameters to the INI file unless the
        /// project's DUT name is "NONE", and then sends commands only if the tester is connected.
        /// The decimal symbol and system time are set whether or not it is connected.
        /// </summary>
        private void sync_param_btw_pc_2_dorribex5020()
        {
            popup_wait_win();

            if (!PrjData.DutName.Equals("NONE")) save_ini_prot_params();


            if (dorribex.gRWC5020_IsConnected == 1)
            {
                if (dorribex.selected_main_menu == dorribex.MAIN_MENU_UTIL)
                {
                    // In the utility menu, the FUOTA tab always resends the full protocol set.
                    // Other tabs send the NST set only when the changed-NST flag equals 1.
                    if (TAB_UTIL_SUB.SelectedTab.Text.Contains("FUOTA")) send_prot_cmds_ato_params();
                    else if (dorribex.gChangedNstParmas_Flag == 1) send_nst_cmds_ato_params();
                }
                else
                {
                    // Outside the utility menu, the full set is resent only when the activation
                    // status reply contains "NO", which leaves an active link's configuration
                    // untouched.
                    if (rmt.query_remote_cmd("READ:LINK:ACTIVATION_STATUS?").Contains("NO")) send_prot_cmds_ato_params();

                    if (dorribex.selected_main_menu == dorribex.MAIN_MENU_PERF && dorribex.selected_perf_sub == dorribex.SUB_PERF_NRT)
                    {
                        rmt.query_remote_cmd("CONF:RF:RX_GAIN " + CB_NRT_INIT_RX_G.Text);
                        rmt.query_remote_cmd("CONF:RF:RX_GAIN_WARNING_TO " + NUM_NST_RX_GAIN_WARN_TO.Value.ToString());
                        rmt.query_remote_cmd("CONF:RF:RX_AGC " + CB_NRT_RX_AGC.Text);
                    }
                }
            }

            set_deci_symbol();
            set_sys_time_to_equip();
            remov_wait_win();
        }

        /// <summary>
        /// Builds a string from DateTime.Now's default ToString followed by the whole-hour
        /// difference between local and UTC hours. Negative offsets show their minus sign, as in
        /// "(UTC-5H)".
        /// </summary>
        private string get_utc_offset_time()
        {

            DateTime localTime = DateTime.Now;
            DateTime utcTime = DateTime.UtcNow;


            int utcHour = localTime.Hour - utcTime.Hour;


            // Hours wrap at midnight, so the raw difference is brought back into -12..12. For
            // example, local 01:00 at UTC+9 is 16:00 UTC, giving 1 - 16 = -15, and -15 + 24 = 9.
            utcHour = utcHour < -12 ? utcHour + 24 : (utcHour > 12 ? utcHour - 24 : utcHour);

            return localTime.ToString() + " (UTC" + utcHour.ToString() + "H)";
        }

        /// <summary>
        /// Refills a data-rate combo, but only when gAtest_flag is 0; otherwise the combo is left
        /// untouched.
        /// </summary>
        void set_relay_dr_str(int region, ComboBox myCB, string[] DR_STR, int sel)
        {
            if (dorribex.gAtest_flag == 0)
            {
                int dr_nums = DR_STR.Length;

                // Existing items are cleared before any region block adds entries.
                if (myCB.Items.Count > 0)
                    myCB.Items.Clear();



                // Each region is tested with its own if rather than else-if, so a region label
                // containing more than one of these substrings runs every matching block.
                if (LB_CFG_REGION.Text.Contains("EU_8"))
                {

                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    // Selection sets SelectedIndex from sel and then copies that item's text into
                    // the combo, so sel must index an item that is present.
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();


                }

                if (LB_CFG_REGION.Text.Contains("EU_4"))
                {
                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }

                if (LB_CFG_REGION.Text.Contains("US"))
                {
                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }

                if (LB_CFG_REGION.Text.Contains("AU"))
                {
                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }

                if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }

                if (LB_CFG_REGION.Text.Contains("KR"))
                {
                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }
                if (LB_CFG_REGION.Text.Contains("AS"))
                {
                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }

                if (LB_CFG_REGION.Text.Contains("IN"))
                {
                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }

                if (LB_CFG_REGION.Text.Contains("RU"))
                {
                    for (int i = 0; i < dr_nums; i++)
                    {
                        myCB.Items.Add(DR_STR[i]);
                    }
                    myCB.SelectedIndex = sel;
                    myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
                }

            }

        }
        /// <summary>
        /// Relay slot and parameter controls depend on two things. Only relay mode containing "ON"
        /// together with a visible relay action panel hides the RX1/RX2 slot buttons and shows the
        /// WOR label and relay group; every other case shows the slot buttons and hides the relay
        /// items.
        /// </summary>
        void set_relay_param_vis()
        {
            if (CB_LINK_REALY_MODE.Text.Contains("ON"))
            {
                if (PN_RELAY_ACTION_OPT.Visible)
                {
                    RB_LA_DL_SLOT_RX1.Visible = false;
                    RB_LA_DL_SLOT_RX2.Visible = false;
                    LB_WOR_RXR.Visible = true;
                    GRB_RELAY_PARAM.Visible = true;
                }
                else
                {
                    RB_LA_DL_SLOT_RX1.Visible = true;
                    RB_LA_DL_SLOT_RX2.Visible = true;
                    LB_WOR_RXR.Visible = false;
                    GRB_RELAY_PARAM.Visible = false;
                }
            }
            else
            {
                RB_LA_DL_SLOT_RX1.Visible = true;
                RB_LA_DL_SLOT_RX2.Visible = true;
                LB_WOR_RXR.Visible = false;
                GRB_RELAY_PARAM.Visible = false;
            }

        }
        /// <summary>
        /// Fills a combo from cnts and selects default_idx. A null array returns without touching
        /// the combo, and an empty array leaves it empty with no selection.
        /// </summary>
        void set_wor_dr(ComboBox myCB, string[] cnts, int default_idx = 0)
        {
            if (cnts is null)
                return;

            // Any exception from clearing the items is swallowed, and filling continues on top of
            // whatever items remain.
            try
            {
                if (myCB.Items.Count > 0)
                    myCB.Items.Clear();
            }
            catch { }


            for (int i = 0; i < cnts.Length; i++)
            {
                myCB.Items.Add(cnts[i]);
            }


            // default_idx must be below cnts.Length; otherwise setting SelectedIndex throws
            // ArgumentOutOfRangeException. With the default of 0, any non-empty array selects its
            // first entry.
            if (myCB.Items.Count > 0)
            {
                myCB.SelectedIndex = default_idx;
                myCB.Text = myCB.Items[default_idx].ToString(); ;
            }

        }







    }
}
