/*
 * Turns the form's current selections into text commands and sends them one at a time through
 * rmt.query_remote_cmd. These cover the activation mode and keys, one performance-verification
 * uplink channel, non-signalling and MFG test parameters, and the gateway ABP channel lists. Which
 * commands are sent depends on whether controls are visible or enabled and on substrings of label
 * and combo text, so the layout for the current mode must already be in place before these methods
 * run. The NST sender runs only when the tester is connected and rwc.gChangedNstParmas_Flag is
 * set; it first backs up the active tab's values through save_nst_values_to_mem and clears the
 * flag when it finishes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// RUN MFG Window에서 TESTER 슬롯에 KEYS 값을 송신한다.
        /// </summary>
        private void send_keys_command()
        {
            // Any activation text containing "OTAA" sends the OTAA command, and anything else
            // falls through to ABP. The EUI-check yes/no command is added only when the DUT type
            // label contains "END DEVICE".
            if (GetText(CB_OTAA_ABP).Contains("OTAA"))
            {
                rmt.query_remote_cmd(rmt.conf_prot_activate_otaa);
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if (CK_EUI_YES.Checked)
                        rmt.query_remote_cmd(rmt.lora_conf_check_eui_yes);
                    else
                        rmt.query_remote_cmd(rmt.lora_conf_check_eui_no);
                }
                    
            }
            else
                rmt.query_remote_cmd(rmt.conf_prot_activate_abp);
            // Each key or identifier is sent only while its text box is enabled, so the enabled
            // state set elsewhere decides which values reach the tester. The value is the raw box
            // text with "0x" prepended and is not checked here.
            if (TB_KEY_VALUE_APP.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:APP_KEY 0x" + GetText(TB_KEY_VALUE_APP));
            }
            if (TB_KEY_VALUE_DEV_EUI.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:DEV_EUI 0x" + GetText(TB_KEY_VALUE_DEV_EUI));
            }

            if (TB_KEY_VALUE_DEV_ADDR.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:DEV_ADDR 0x" + GetText(TB_KEY_VALUE_DEV_ADDR));
            }
            // This pair is sent on every call regardless of enabled state: a version label
            // containing "1.1" sends JOIN_EUI, and any other version sends APP_EUI.
            if (GetText(LB_CFG_LORA_VER).Contains("1.1"))
                rmt.query_remote_cmd("CONF:PROTOCOL:JOIN_EUI 0x" + GetText(TB_KEY_VALUE_JOIN_EUI));
            else
                 rmt.query_remote_cmd("CONF:PROTOCOL:APP_EUI 0x" + GetText(TB_KEY_VALUE_APP_EUI));
            
            if (TB_KEY_VALUE_NWK.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:NWK_KEY 0x" + GetText(TB_KEY_VALUE_NWK));
            }
          
            if (TB_KEY_VALUE_APPS.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:APPS_KEY 0x" + GetText(TB_KEY_VALUE_APPS));
            }
            if (TB_KEY_VALUE_NWKS.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:NWKS_KEY 0x" + GetText(TB_KEY_VALUE_NWKS));
            }
            // The FNWKS and SNWKS boxes map to the *_IKEY commands, and the NWKSE box below maps
            // to NWKS_EKEY.
            if (TB_KEY_VALUE_FNWKS.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:FNWKS_IKEY 0x" + GetText(TB_KEY_VALUE_FNWKS));
            }
            if (TB_KEY_VALUE_SNWKS.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:SNWKS_IKEY 0x" + GetText(TB_KEY_VALUE_SNWKS));
            }
            if (TB_KEY_VALUE_NWKSE.Enabled)
            {
                rmt.query_remote_cmd("CONF:PROTOCOL:NWKS_EKEY 0x" + GetText(TB_KEY_VALUE_NWKSE));
            }
        }

        /// <summary>
        /// Sends a single UL_CH command made of the region's editable channel index and its
        /// verification frequency. The frequency is formatted with four decimals, and gSepChar is
        /// replaced with "." so the tester always gets a dot separator; for example, 923.1 becomes
        /// "923.1000". Nothing is sent unless the DUT type contains "END" and the verification
        /// frequency control is visible.
        /// </summary>
        private void send_vari_freq_ch_cmd() //New-0.9.28 only for performance verfication
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("END") && NUM_CH_VERI_FREQ.Visible == true)
            {
                // Regions are tested in this order and the first Contains match wins. A region
                // matching none of them sends nothing.
                if (GetText(LB_CFG_REGION).Contains("AS"))
                    rmt.query_remote_cmd("CONF:RF:UL_CH " + perf.EDITABLE_CH_AS.ToString() + " " + perf.gCH_VERI_FREQ_AS.ToString("F4").Replace(gSepChar, "."));
                else if (GetText(LB_CFG_REGION).Contains("RU"))
                    rmt.query_remote_cmd("CONF:RF:UL_CH " + perf.EDITABLE_CH_RU.ToString() + " " + perf.gCH_VERI_FREQ_RU.ToString("F4").Replace(gSepChar, "."));
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    // For KR the operator combo's Text is read directly and picks the channel and
                    // frequency pair. An operator matching none of the three sends nothing.
                    if (CB_OPERATOR.Text.Contains("LoRaWAN"))
                        rmt.query_remote_cmd("CONF:RF:UL_CH " + perf.EDITABLE_CH_KR.ToString() + " " + perf.gCH_VERI_FREQ_KR.ToString("F4").Replace(gSepChar, "."));
                    else if (CB_OPERATOR.Text.Contains("SKT"))
                        rmt.query_remote_cmd("CONF:RF:UL_CH " + perf.EDITABLE_CH_SK.ToString() + " " + perf.gCH_VERI_FREQ_SKT.ToString("F4").Replace(gSepChar, "."));
                    else if (CB_OPERATOR.Text.Contains("AIoT"))
                        rmt.query_remote_cmd("CONF:RF:UL_CH " + perf.EDITABLE_CH_AIOT.ToString() + " " + perf.gCH_VERI_FREQ_AIOT.ToString("F4").Replace(gSepChar, "."));
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                    rmt.query_remote_cmd("CONF:RF:UL_CH " + perf.EDITABLE_CH_IN.ToString() + " " + perf.gCH_VERI_FREQ_IN.ToString("F4").Replace(gSepChar, "."));
                else if (GetText(LB_CFG_REGION).Contains("EU_8"))
                    rmt.query_remote_cmd("CONF:RF:UL_CH " + perf.EDITABLE_CH_EU8.ToString() + " " + perf.gCH_VERI_FREQ_EU8.ToString("F4").Replace(gSepChar, "."));
                else if (GetText(LB_CFG_REGION).Contains("EU_4"))
                    rmt.query_remote_cmd("CONF:RF:UL_CH " + perf.EDITABLE_CH_EU4.ToString() + " " + perf.gCH_VERI_FREQ_EU4.ToString("F4").Replace(gSepChar, "."));
             }
        }

        /// <summary>
        /// Backs up the MFG, SG and SA parameter sets all at once, whatever tab is showing.
        /// </summary>
        private void init_nst_values_to_mem()
        {
            backup_mfg_params();
            backup_sg_params();
            backup_sa_params();
        }

        /// <summary>
        /// Backs up only the set belonging to the selected sub-tab. On the NST tab, the TRX text
        /// chooses SG or SA, and if it contains neither, nothing is saved.
        /// </summary>
        private void save_nst_values_to_mem()
        {
            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)                
                backup_mfg_params();
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
            {
                if(CB_NST_TRX.Text.Contains("SG")==true)
                    backup_sg_params();
                else if(CB_NST_TRX.Text.Contains("SA")==true)
                    backup_sa_params();
            }    
        }
        private void send_nst_cmds_ato_params()
        {
            // Both conditions must equal 1. Without a connection or a pending change, the method
            // does nothing and leaves the flag unchanged.
            if (rwc.gRWC5020_IsConnected == 1 && rwc.gChangedNstParmas_Flag == 1)
            {
                popup_wait_win();
                // The values are saved before any command is sent, so the backup matches what is
                // about to be sent.
                save_nst_values_to_mem();
                string temp;

                // temp becomes the middle of every CONF:NST path. For example, with SG selected
                // and SF 7, the command is "CONF:NST:TX:SF 7"; with neither SG nor SA, the path is
                // CONF:NST:MFG.
                if (CB_NST_TRX.Text.Contains("SG"))
                    temp = "TX";
                else if (CB_NST_TRX.Text.Contains("SA"))
                    temp = "RX";
                else
                    temp = "MFG";
                string tx;

                // The tester mode command is sent first, ahead of all the parameters that follow.
                if (CB_NST_TRX.Text.Contains("SG"))
                    tx = "CONF:TESTER_MODE NST_TX";
                else if (CB_NST_TRX.Text.Contains("SA"))
                    tx = "CONF:TESTER_MODE NST_RX";
                else
                    tx = "CONF:TESTER_MODE NST_MFG";
                rmt.query_remote_cmd(tx);

                // Each parameter is sent only while its control is visible, using the control's
                // displayed Text as the value. Hidden fields for the current mode are therefore
                // skipped.
                if (NUM_MFG_TX_POW.Visible)
                    rmt.query_remote_cmd(rmt.lora_conf_rf_pow + " " + NUM_MFG_TX_POW.Text);
                if (NUM_MFG_FREQ.Visible)
                    rmt.query_remote_cmd(rmt.lora_conf_rf_freq + " " + NUM_MFG_FREQ.Text);
                if (NUM_MFG_PATHLOSS.Visible)
                    rmt.query_remote_cmd(rmt.lora_conf_rf_pathloss + " " + NUM_MFG_PATHLOSS.Text);
                // The receive gain, gain-warning timeout and AGC settings are sent together, keyed
                // on the visibility of their panel rather than each control.
                if (PN_NST_RX_INIT_GAIN.Visible)
                {
                    rmt.query_remote_cmd("CONF:RF:RX_GAIN " + CB_NST_INIT_RX_G.Text);
                    rmt.query_remote_cmd("CONF:RF:RX_GAIN_WARNING_TO " + NUM_NST_RX_GAIN_WARN_TO.Value.ToString());
                    rmt.query_remote_cmd("CONF:RF:RX_AGC " + CB_RX_AGC.Text);
                }

                if (CB_MFG_SIG_MODE.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":MODE " + CB_MFG_SIG_MODE.Text);
                if (CB_MFG_NETWORT.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":NETWORK " + CB_MFG_NETWORT.Text);
                if (CB_NST_IMPLICIT_HD.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":IMPLICIT_HEADER " + CB_NST_IMPLICIT_HD.Text);
                if (CB_NST_IMPLICIT_HD_CR.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":IMPLICIT_CR " + CB_NST_IMPLICIT_HD_CR.Text);
                if (NUM_NST_IMPLICIT_HD_SZ.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":IMPLICIT_PAYLOAD_SIZE " + NUM_NST_IMPLICIT_HD_SZ.Text);
                if (CB_NST_IMPLICIT_HD_CRC.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":IMPLICIT_CRC " + CB_NST_IMPLICIT_HD_CRC.Text);
                if (CB_NST_TX_POL.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":TX_POLARITY " + CB_NST_TX_POL.Text);
                if (CB_NST_RX_POL.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":RX_POLARITY " + CB_NST_RX_POL.Text);
                if (CB_MFG_SF.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":SF " + CB_MFG_SF.Text);
                if (CB_MFG_BW.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":BW " + CB_MFG_BW.Text);
                if (!temp.Contains("SA") && CB_NST_CR.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":CR " + CB_NST_CR.Text);
                if (CB_NST_CRC.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":CRC " + CB_NST_CRC.Text);
                if (NUM_NST_FSK_FM_DEV.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":FM_DEVIATION " + NUM_NST_FSK_FM_DEV.Text);
                if (NUM_NST_FSK_DATARATE.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":DATA_RATE " + NUM_NST_FSK_DATARATE.Text);
                if (NUM_NST_FSK_SWORD_SIZE.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":SYNC_WORD_SIZE " + NUM_NST_FSK_SWORD_SIZE.Text);
                // The sync word is sent as hex with "0x" prepended to the box text.
                if (TB_NST_FSK_SWORD.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":SYNC_WORD 0x" + TB_NST_FSK_SWORD.Text);

                //common
                if (NUM_MFG_TIME_OUT.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":CW_TEST_INTERVAL " + NUM_MFG_TIME_OUT.Text);
                // The frame-count averaging value is keyed on its panel's visibility, but the
                // value is read from NUM_NST_SA_FCNT_AVG.
                if (PN_NST_SA_FCNT_AVG.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":FCNT_AVG_N " + NUM_NST_SA_FCNT_AVG.Text);
                if (NUM_MFG_PRE_SIZE.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":PREAMBLE_SIZE " + NUM_MFG_PRE_SIZE.Text);
                if (NUM_MFG_PACKETS_NUM.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":REPEAT_NUM " + NUM_MFG_PACKETS_NUM.Text);
                if (NUM_MFG_TX_INTV.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":PACKET_INTERVAL " + NUM_MFG_TX_INTV.Text);
                if (NUM_MFG_PL_SIZE.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":PAYLOAD_SIZE " + NUM_MFG_PL_SIZE.Text);
                if (TB_MFG_PAYLOAD.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":PAYLOAD " + TB_MFG_PAYLOAD.Text);
                if (NUM_MFG_PER_CRI.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":PER_CRITERIA " + NUM_MFG_PER_CRI.Text);
                if (NUM_MFG_POW_UCRI.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":POW_CRITERIA_UPPER " + NUM_MFG_POW_UCRI.Text);
                if (NUM_MFG_POW_DCRI.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":POW_CRITERIA_LOWER " + NUM_MFG_POW_DCRI.Text);
                if (NUM_MFG_TO.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":TIME_OUT " + NUM_MFG_TO.Text);
                // This sends PREAMBLE_SIZE from the SA control. If NUM_MFG_PRE_SIZE was also
                // visible, this command follows that one.
                if (NUM_NST_SA_PRE_SIZE.Visible)
                    rmt.query_remote_cmd("CONF:NST:" + temp + ":PREAMBLE_SIZE " + NUM_NST_SA_PRE_SIZE.Text);

                //Relay control for NST
                send_relay_mode_cmd();

                // After the relay command, the wait window is removed and both run buttons are
                // reset to white. Clearing the flag makes later calls do nothing until a parameter
                // is changed again.
                remov_wait_win();
                BT_RUN_UTIL_NST.BackColor = Color.White;
                BT_RUN_UTIL_MFG.BackColor = Color.White;
                rwc.gChangedNstParmas_Flag = 0;
            }
        }

        /// <summary>
        /// RUN MFG Window에서 TESTER 슬롯에 Channel 값을 송신한다.
        /// </summary>
        private void send_gwt_abp_chmask_list_cmd()
        {
            // Applies only when the DUT type is a gateway and the activation combo text contains
            // "ABP"; otherwise nothing is sent.
            if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") && CB_OTAA_ABP.Text.Contains("ABP"))
            {
                // The mask box text is sent as hex with "0x" prepended.
                rmt.query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text);
                if (DGRID_GW_UL_CH_LIST.RowCount > 0)
                {
                    for (int i = 0; i < DGRID_GW_UL_CH_LIST.RowCount; i++)
                    {
                        // Rows 0 to 3 are skipped, and each later row sends both UL_CH and DL_CH
                        // with the same row index, taking the frequency from cell 1. For example,
                        // 6 uplink rows produce commands for channels 4 and 5. The downlink grid
                        // must have at least as many rows as the uplink grid and no empty cell 1,
                        // or the indexing or ToString call throws.
                        if (i >= 4)
                        {
                            rmt.query_remote_cmd("CONF:RF:UL_CH " + i.ToString() + " " + DGRID_GW_UL_CH_LIST.Rows[i].Cells[1].Value.ToString().Replace(gSepChar, "."));
                            rmt.query_remote_cmd("CONF:RF:DL_CH " + i.ToString() + " " + DGRID_GW_DL_CH_LIST.Rows[i].Cells[1].Value.ToString().Replace(gSepChar, "."));
                        }
                    }
                }
            }
        }
    }
}
