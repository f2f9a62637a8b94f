/*
 * Sends the form's current settings to a connected RWC5020 as text commands, one at a time,
 * through query_remote_cmd with a timeout in milliseconds. sync_param_btw_pc_2_rwc5020 is the
 * entry point: it picks between the non-signalling set (send_nst_cmds_ato_params) and the protocol
 * set (send_prot_cmds_ato_params) by the selected tab, Module1.gChangedNstParmas_Flag and the
 * tester's activation status. Both senders run between popup_wait_win and remov_wait_win. Which
 * commands go out is decided mostly by control visibility and by substring tests on label and
 * combo texts. The uplink channel-mask checkbox handlers share one guard flag and one update call.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace LoRa
{
	public partial class Form1 : Form
	{

		/// <summary>
		/// Sends the non-signalling parameter set, but only when the tester is connected and the
		/// NST change flag is 1. Each parameter command is sent only if its control is Visible, so
		/// the current layout decides the command list. For example, with CB_NST_TRX containing
		/// "SG" and CB_MFG_SF visible showing 7, the tester receives "CONF:NST:TX:SF 7".
		/// </summary>
		private unsafe void send_nst_cmds_ato_params()
		{
			// Holds the mode token (TX, RX or MFG) that is placed inside every CONF:NST:<mode>:...
			// command below.
			string text;
			string key;
			// If either test fails, nothing is sent and the flag is left unchanged, so a later
			// call can still send the pending changes.
			if (Module1.gRWC5020_IsConnected == 1 && Module1.gChangedNstParmas_Flag == 1)
			{
				popup_wait_win();
				// The values are saved to memory before any command is sent.
				save_nst_values_to_mem();
				ushort cmd_timeout_value = 3000;
				// "SG" is tested before "SA", so a text containing both maps to TX. A text
				// containing neither, including an empty one, falls through to MFG.
				if (CB_NST_TRX.Text.Contains("SG"))
				{
					text = "TX";
				}
				else
				{
					text = CB_NST_TRX.Text.Contains("SA") ? "RX" : "MFG";
				}
				// Repeats the mode decision made above for the mode command itself. Both decisions
				// must be kept in step when a mode is added.
				if (CB_NST_TRX.Text.Contains("SG"))
				{
					key = "CONF:TESTER_MODE NST_TX";
				}
				else
				{
					key = CB_NST_TRX.Text.Contains("SA") ? "CONF:TESTER_MODE NST_RX" : "CONF:TESTER_MODE NST_MFG";
				}
				// The tester mode command is sent before any parameter command.
				query_remote_cmd(key, cmd_timeout_value);
				if (NUM_MFG_TX_POW.Visible)
				{
					// The command prefix is built from the Module1 char array and joined to the
					// control's displayed Text by one space. The value therefore goes out exactly
					// as it is shown, including its decimal separator.
					query_remote_cmd(new string(Module1.lora_conf_rf_pow) + " " + NUM_MFG_TX_POW.Text, cmd_timeout_value);
				}
				if (NUM_MFG_FREQ.Visible)
				{
					query_remote_cmd(new string(Module1.lora_conf_rf_freq) + " " + NUM_MFG_FREQ.Text, cmd_timeout_value);
				}
				if (NUM_MFG_PATHLOSS.Visible)
				{
					query_remote_cmd(new string(Module1.lora_conf_rf_pathloss) + " " + NUM_MFG_PATHLOSS.Text, cmd_timeout_value);
				}
				if (PN_NST_RX_INIT_GAIN.Visible)
				{
					// Uses the NST-page gain controls. send_prot_cmds_ato_params sends the same
					// commands from different controls.
					query_remote_cmd("CONF:RF:RX_GAIN " + CB_NST_INIT_RX_G.Text, cmd_timeout_value);
					// decimal.ToString() with no format uses the current culture, so the separator
					// depends on the thread's culture settings.
					decimal rxGainWarnTo = NUM_NST_RX_GAIN_WARN_TO.Value;
					query_remote_cmd("CONF:RF:RX_GAIN_WARNING_TO " + rxGainWarnTo.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:RX_AGC " + CB_RX_AGC.Text, cmd_timeout_value);
				}
				if (CB_MFG_SIG_MODE.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":MODE",
						" ",
						CB_MFG_SIG_MODE.Text
					}), cmd_timeout_value);
				}
				if (CB_MFG_NETWORT.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":NETWORK",
						" ",
						CB_MFG_NETWORT.Text
					}), cmd_timeout_value);
				}
				if (CB_NST_TX_POL.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":TX_POLARITY",
						" ",
						CB_NST_TX_POL.Text
					}), cmd_timeout_value);
				}
				if (CB_NST_RX_POL.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":RX_POLARITY",
						" ",
						CB_NST_RX_POL.Text
					}), cmd_timeout_value);
				}
				if (CB_MFG_SF.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":SF",
						" ",
						CB_MFG_SF.Text
					}), cmd_timeout_value);
				}
				if (CB_MFG_BW.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":BW",
						" ",
						CB_MFG_BW.Text
					}), cmd_timeout_value);
				}
				if (CB_NST_CR.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":CR",
						" ",
						CB_NST_CR.Text
					}), cmd_timeout_value);
				}
				if (NUM_NST_FSK_FM_DEV.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":FM_DEVIATION",
						" ",
						NUM_NST_FSK_FM_DEV.Text
					}), cmd_timeout_value);
				}
				if (NUM_NST_FSK_DATARATE.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":DATA_RATE",
						" ",
						NUM_NST_FSK_DATARATE.Text
					}), cmd_timeout_value);
				}
				if (NUM_NST_FSK_SWORD_SIZE.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":SYNC_WORD_SIZE",
						" ",
						NUM_NST_FSK_SWORD_SIZE.Text
					}), cmd_timeout_value);
				}
				// No space is put after "0x", so a text of 12AB produces
				// "CONF:NST:<mode>:SYNC_WORD 0x12AB".
				if (TB_NST_FSK_SWORD.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":SYNC_WORD 0x",
						TB_NST_FSK_SWORD.Text
					}), cmd_timeout_value);
				}
				if (NUM_MFG_TIME_OUT.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":CW_TEST_INTERVAL",
						" ",
						NUM_MFG_TIME_OUT.Text
					}), cmd_timeout_value);
				}
				if (PN_NST_SA_FCNT_AVG.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":FCNT_AVG_N",
						" ",
						NUM_NST_SA_FCNT_AVG.Text
					}), cmd_timeout_value);
				}
				// PREAMBLE_SIZE is also sent from NUM_NST_SA_PRE_SIZE at the end of this method.
				// If both controls are visible, that later value is the one sent last.
				if (NUM_MFG_PRE_SIZE.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":PREAMBLE_SIZE",
						" ",
						NUM_MFG_PRE_SIZE.Text
					}), cmd_timeout_value);
				}
				if (NUM_MFG_PACKETS_NUM.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":REPEAT_NUM",
						" ",
						NUM_MFG_PACKETS_NUM.Text
					}), cmd_timeout_value);
				}
				if (NUM_MFG_TX_INTV.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":PACKET_INTERVAL",
						" ",
						NUM_MFG_TX_INTV.Text
					}), cmd_timeout_value);
				}
				if (NUM_MFG_PL_SIZE.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":PAYLOAD_SIZE",
						" ",
						NUM_MFG_PL_SIZE.Text
					}), cmd_timeout_value);
				}
				if (TB_MFG_PAYLOAD.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":PAYLOAD",
						" ",
						TB_MFG_PAYLOAD.Text
					}), cmd_timeout_value);
				}
				if (NUM_MFG_PER_CRI.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":PER_CRITERIA",
						" ",
						NUM_MFG_PER_CRI.Text
					}), cmd_timeout_value);
				}
				if (NUM_MFG_POW_UCRI.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":POW_CRITERIA_UPPER",
						" ",
						NUM_MFG_POW_UCRI.Text
					}), cmd_timeout_value);
				}
				if (NUM_MFG_POW_DCRI.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":POW_CRITERIA_LOWER",
						" ",
						NUM_MFG_POW_DCRI.Text
					}), cmd_timeout_value);
				}
				if (NUM_MFG_TO.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":TIME_OUT",
						" ",
						NUM_MFG_TO.Text
					}), cmd_timeout_value);
				}
				if (NUM_NST_SA_PRE_SIZE.Visible)
				{
					query_remote_cmd(string.Concat(new string[]
					{
						"CONF:NST:",
						text,
						":PREAMBLE_SIZE",
						" ",
						NUM_NST_SA_PRE_SIZE.Text
					}), cmd_timeout_value);
				}
				remov_wait_win();
				// Resets the two run buttons to white and clears the change flag, so the sync path
				// skips this method until the flag is set to 1 again.
				BT_RUN_UTIL_NST.BackColor = Color.White;
				BT_RUN_UTIL_MFG.BackColor = Color.White;
				Module1.gChangedNstParmas_Flag = 0;
			}
		}

		/// <summary>
		/// Sends the full protocol configuration in a fixed order: tester mode, region, version,
		/// class, keys, region channel setup, network, MAC and uplink options, Class B, RF levels,
		/// offsets, RX2 and device-specific values. Only the non-signalling mode branch checks the
		/// connection flag. Every other command is sent regardless of it.
		/// </summary>
		private unsafe void send_prot_cmds_ato_params()
		{
			popup_wait_win();
			ushort cmd_timeout_value = 3000;
			// "END" is tested before "GATEWAY". If no branch matches, no mode command is sent and
			// the method still goes on with all the parameters. Mode commands here wait up to
			// 30000 ms; the NST ones wait 3000 ms.
			if (LB_CFG_DUT_TYPE.Text.Contains("END"))
			{
				query_remote_cmd("CONF:TESTER_MODE EDT", 30000);
			}
			else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
			{
				query_remote_cmd("CONF:TESTER_MODE GWT", 30000);
			}
			else if (LB_CFG_DUT_TYPE.Text.Contains("NON") && Module1.gRWC5020_IsConnected != 0)
			{
				// Unlike send_nst_cmds_ato_params, a CB_NST_TRX text matching none of SG, SA or
				// MFG sends no mode command at all.
				if (CB_NST_TRX.Text.Contains("SG"))
				{
					query_remote_cmd("CONF:TESTER_MODE NST_TX", 3000);
				}
				else if (CB_NST_TRX.Text.Contains("SA"))
				{
					query_remote_cmd("CONF:TESTER_MODE NST_RX", 3000);
				}
				else if (CB_NST_TRX.Text.Contains("MFG"))
				{
					query_remote_cmd("CONF:TESTER_MODE NST_MFG", 3000);
				}
			}
			// Fixed 1000 ms pause between the mode command and the first parameter command.
			Module1.Sleep(1000u);
			query_remote_cmd("CONF:PROTOCOL:REGION " + LB_CFG_REGION.Text, cmd_timeout_value);
			// No space follows "LoRaWAN", so a version text of 1.0.3 is sent as
			// "CONF:PROTOCOL:PROTOCOL_VER LoRaWAN1.0.3".
			query_remote_cmd("CONF:PROTOCOL:PROTOCOL_VER LoRaWAN" + CB_LORAWAN_VER.Text, cmd_timeout_value);
			// If the class label contains none of the three class names, no CLASS command is sent.
			if (LB_CFG_CLASS.Text.Contains("Class A"))
			{
				query_remote_cmd("CONF:PROTOCOL:CLASS A", cmd_timeout_value);
			}
			else if (LB_CFG_CLASS.Text.Contains("Class B"))
			{
				query_remote_cmd("CONF:PROTOCOL:CLASS B", cmd_timeout_value);
			}
			else if (LB_CFG_CLASS.Text.Contains("Class C"))
			{
				query_remote_cmd("CONF:PROTOCOL:CLASS C", cmd_timeout_value);
			}
			// The test-mode setting uses send_remote_cmd rather than query_remote_cmd, and is sent
			// only for end devices whose checkbox is visible.
			if (LB_CFG_DUT_TYPE.Text.Contains("END") && CK_TEST_MODE_WHEN_ACTIVATE.Visible)
			{
				if (CK_TEST_MODE_WHEN_ACTIVATE.Checked)
				{
					send_remote_cmd(Module1.lora_conf_prot_set_test_mode_on, cmd_timeout_value);
				}
				else
				{
					send_remote_cmd(Module1.lora_conf_prot_set_test_mode_off, cmd_timeout_value);
				}
			}
			// send_keys_command runs after the class and before the region channel setup.
			send_keys_command(cmd_timeout_value);
			// This test needs "END DEVICE", while the other tests need only "END". A DUT label
			// containing "END" but not "END DEVICE" gets the EDT mode but no channel setup here.
			if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
			{
				// Region tests use substring matching and run in order: US/AU, then CN/KR, then
				// AS, then all others. A region text matching an earlier test never reaches a
				// later branch.
				if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
				{
					query_remote_cmd("CONF:RF:CH_GROUP " + CB_RF_CHGRP.Text, cmd_timeout_value);
					Module1.Sleep(100u);
				}
				else if (LB_CFG_REGION.Text.Contains("CN") || LB_CFG_REGION.Text.Contains("KR"))
				{
					query_remote_cmd("CONF:PROTOCOL:OPERATOR " + LB_CFG_LORA_OP.Text, cmd_timeout_value);
					Module1.Sleep(100u);
					if (LB_CFG_REGION.Text.Contains("CN"))
					{
						// For CN, an operator text containing "ICA" selects ICA_CH_MODE; any other
						// operator selects CN470_CH_PLAN. CH_GROUP follows in both cases.
						if (LB_CFG_LORA_OP.Text.Contains("ICA"))
						{
							query_remote_cmd("CONF:RF:ICA_CH_MODE " + CB_CLAA_MODE.Text, cmd_timeout_value);
							Module1.Sleep(100u);
						}
						else
						{
							query_remote_cmd("CONF:RF:CN470_CH_PLAN " + LB_CN_AS_CH_PLAN.Text, cmd_timeout_value);
						}
						query_remote_cmd("CONF:RF:CH_GROUP " + CB_RF_CHGRP.Text, cmd_timeout_value);
						Module1.Sleep(100u);
					}
					else
					{
						// For KR end devices, mask 0 is sent as the control's text with a 0x
						// prefix.
						query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text, cmd_timeout_value);
						Module1.Sleep(100u);
					}
				}
				else if (LB_CFG_REGION.Text.Contains("AS"))
				{
					query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text, cmd_timeout_value);
					Module1.Sleep(100u);
					query_remote_cmd("CONF:RF:AS923_CH_GROUP " + CB_AS_CH_MODE.Text, cmd_timeout_value);
					query_remote_cmd("CONF:RF:AS923_FREQ_OFFSET " + NUM_AS_FREQ_OFS.Text, cmd_timeout_value);
				}
				else
				{
					query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text, cmd_timeout_value);
					Module1.Sleep(100u);
				}
			}
			else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
			{
				// Gateway masks are sent as the decimal Value with no 0x prefix, unlike the
				// end-device hex text. US/AU send masks 0 to 4, and CN sends masks 0 to 5.
				if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
				{
					query_remote_cmd("CONF:RF:CH_MASK_0 " + NUM_RF_CH_MASK_0.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_1 " + NUM_RF_CH_MASK_1.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_2 " + NUM_RF_CH_MASK_2.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_3 " + NUM_RF_CH_MASK_3.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_4 " + NUM_RF_CH_MASK_4.Value.ToString(), cmd_timeout_value);
				}
				else if (LB_CFG_REGION.Text.Contains("CN"))
				{
					query_remote_cmd("CONF:RF:CH_MASK_0 " + NUM_RF_CH_MASK_0.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_1 " + NUM_RF_CH_MASK_1.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_2 " + NUM_RF_CH_MASK_2.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_3 " + NUM_RF_CH_MASK_3.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_4 " + NUM_RF_CH_MASK_4.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:RF:CH_MASK_5 " + NUM_RF_CH_MASK_5.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:PROTOCOL:OPERATOR " + LB_CFG_LORA_OP.Text, cmd_timeout_value);
					if (LB_CFG_LORA_OP.Text.Contains("LoRaWAN"))
					{
						// The CN470 channel plan is sent only when the operator text contains
						// "LoRaWAN".
						query_remote_cmd("CONF:RF:CN470_CH_PLAN " + LB_CN_AS_CH_PLAN.Text, cmd_timeout_value);
					}
				}
				else if (LB_CFG_REGION.Text.Contains("KR"))
				{
					query_remote_cmd("CONF:PROTOCOL:OPERATOR " + LB_CFG_LORA_OP.Text, cmd_timeout_value);
				}
				else if (LB_CFG_REGION.Text.Contains("AS"))
				{
					query_remote_cmd("CONF:RF:AS923_CH_GROUP " + CB_AS_CH_MODE.Text, cmd_timeout_value);
					query_remote_cmd("CONF:RF:AS923_FREQ_OFFSET " + NUM_AS_FREQ_OFS.Text, cmd_timeout_value);
				}
			}
			// Runs for every DUT type, after the region-specific block.
			send_gwt_abp_chmask_list_cmd();
			query_remote_cmd("CONF:PROTOCOL:NETWORK " + CB_PROT_NW_TYPE.Text, cmd_timeout_value);
			query_remote_cmd("CONF:PROTOCOL:ADR " + CB_PROT_ADR_ONOFF.Text, cmd_timeout_value);
			query_remote_cmd("CONF:PROTOCOL:MAC_RSP_FIELD " + CB_PROT_MAC_RSP_FLD.Text, cmd_timeout_value);
			if (CB_PROT_MAC_RSP_SLOT.Visible)
			{
				query_remote_cmd("CONF:PROTOCOL:MAC_RSP_SLOT " + CB_PROT_MAC_RSP_SLOT.Text, cmd_timeout_value);
			}
			// DOWNLINK_SLOT is tested on CB_PROT_MAC_RSP_SLOT's visibility, not CB_PROT_DL_SLOT's.
			// Hiding the MAC response slot combo therefore suppresses both commands.
			if (CB_PROT_MAC_RSP_SLOT.Visible)
			{
				query_remote_cmd("CONF:PROTOCOL:DOWNLINK_SLOT " + CB_PROT_DL_SLOT.Text, cmd_timeout_value);
			}
			// "NONE" is sent unchanged, and any other text X is sent as X_DOWN. For Class B the
			// same command is sent again further down.
			if (CB_CLB_PERIOD_DOWN.Visible)
			{
				string periodicDown;
				if (!CB_CLB_PERIOD_DOWN.Text.Equals("NONE"))
				{
					periodicDown = CB_CLB_PERIOD_DOWN.Text + "_DOWN";
				}
				else
				{
					periodicDown = CB_CLB_PERIOD_DOWN.Text;
				}
				query_remote_cmd("CONF:PROTOCOL:PERIODIC_DOWNLINK " + periodicDown, cmd_timeout_value);
			}
			if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
			{
				query_remote_cmd("CONF:PROTOCOL:UPLINK_DR " + CB_PROT_GWT_UL_DR.Text, cmd_timeout_value);
			}
			if (CB_GWT_UL_PERIODIC.Visible)
			{
				query_remote_cmd("CONF:PROTOCOL:PERIODIC_UPLINK " + CB_GWT_UL_PERIODIC.Text, cmd_timeout_value);
			}
			// MAC_INTERVAL can go out twice. It is sent here when its control is visible, and
			// again below when the payload box is hidden and the periodic mode contains LINK_CHECK
			// or DL_COUNTER.
			if (NUM_GWT_UL_INTEVAL.Visible)
			{
				query_remote_cmd("CONF:LINK:MAC_INTERVAL " + NUM_GWT_UL_INTEVAL.Text, cmd_timeout_value);
			}
			if (NUM_GWT_UL_FPORT.Visible)
			{
				query_remote_cmd("CONF:LINK:FPORT " + NUM_GWT_UL_FPORT.Text, cmd_timeout_value);
			}
			if (NUM_GWT_UL_PL_SIZE.Visible)
			{
				query_remote_cmd("CONF:LINK:PAYLOAD_SIZE " + NUM_GWT_UL_PL_SIZE.Text, cmd_timeout_value);
			}
			if (TB_GW_PERIODIC_UL_PAYLOAD.Visible)
			{
				query_remote_cmd("CONF:LINK:PAYLOAD " + TB_GW_PERIODIC_UL_PAYLOAD.Text, cmd_timeout_value);
			}
			else
			{
				// This branch reads NUM_GWT_UL_INTEVAL.Text even if that control is hidden.
				if (CB_GWT_UL_PERIODIC.Text.Contains("LINK_CHECK"))
				{
					query_remote_cmd("CONF:LINK:MAC_INTERVAL " + NUM_GWT_UL_INTEVAL.Text, cmd_timeout_value);
				}
				else
				{
					if (CB_GWT_UL_PERIODIC.Text.Contains("DL_COUNTER"))
					{
						query_remote_cmd("CONF:LINK:MAC_INTERVAL " + NUM_GWT_UL_INTEVAL.Text, cmd_timeout_value);
					}
				}
			}
			if (PN_UL_DWELL_T.Visible)
			{
				query_remote_cmd("CONF:PROTOCOL:UL_DWELL_TIME " + CB_UL_DWELL_T.Text, cmd_timeout_value);
			}
			if (PN_DL_DWELL_T.Visible)
			{
				query_remote_cmd("CONF:PROTOCOL:DL_DWELL_TIME " + CB_DL_DWELL_T.Text, cmd_timeout_value);
			}
			// Under Class B, a gateway sends only ping periodicity, and an end device sends
			// latitude, longitude and the two time offsets. Both then send the beacon and ping
			// frequency and data rate.
			if (LB_CFG_CLASS.Text.Contains("Class B"))
			{
				if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
				{
					query_remote_cmd("CONF:PROTOCOL:PING_PERIODICITY " + NUM_PROT_BEACON_PING_PERI.Value.ToString(), cmd_timeout_value);
				}
				if (LB_CFG_DUT_TYPE.Text.Contains("END"))
				{
					query_remote_cmd("CONF:PROTOCOL:LATITUDE " + NUM_PROT_BEACON_LAT.Value.ToString(), cmd_timeout_value);
				}
				if (LB_CFG_DUT_TYPE.Text.Contains("END"))
				{
					query_remote_cmd("CONF:PROTOCOL:LONGITUDE " + NUM_PROT_BEACON_LON.Value.ToString(), cmd_timeout_value);
				}
				if (LB_CFG_DUT_TYPE.Text.Contains("END"))
				{
					query_remote_cmd("CONF:PROTOCOL:BEACON_TIME_OFFSET " + NUM_PROT_BEACON_TOFFSET.Value.ToString(), cmd_timeout_value);
				}
				if (LB_CFG_DUT_TYPE.Text.Contains("END"))
				{
					query_remote_cmd("CONF:PROTOCOL:PING_TIME_OFFSET " + NUM_PROT_PING_TOFFSET.Value.ToString(), cmd_timeout_value);
				}
				query_remote_cmd("CONF:RF:BEACON_FREQ " + NUM_PROT_BEACON_FREQ.Value.ToString(), cmd_timeout_value);
				query_remote_cmd("CONF:RF:BEACON_DR " + CB_PROT_BEACON_DR.Text, cmd_timeout_value);
				query_remote_cmd("CONF:RF:PING_FREQ " + NUM_CFG_PING_FREQ.Value.ToString(), cmd_timeout_value);
				query_remote_cmd("CONF:RF:PING_DR " + CB_PROT_BEACON_PING_DR.Text, cmd_timeout_value);
			}
			// CONF:RF:FREQ is sent only while the utility tab is showing its MFG or NST sub-tab.
			if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
			{
				if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
				{
					query_remote_cmd("CONF:RF:FREQ " + NUM_MFG_FREQ.Value.ToString(), cmd_timeout_value);
				}
			}
			query_remote_cmd("CONF:RF:TX_POW " + NUM_RF_TX_POW.Value.ToString(), cmd_timeout_value);
			query_remote_cmd("CONF:RF:RX_GAIN " + CB_RX_INIT_GAIN.Text, cmd_timeout_value);
			query_remote_cmd("CONF:RF:RX_GAIN_WARNING_TO " + NUM_RX_GAIN_WARN_TO.Value.ToString(), cmd_timeout_value);
			// The three offsets are skipped on the certification tab, and outside it each needs
			// its panel to be visible.
			if (TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI)
			{
				if (PN_SYSCLK_OFS.Visible)
				{
					query_remote_cmd("CONF:RF:SYSCLK_OFFSET " + NUM_RF_SYSCLK_OFFSET.Value.ToString(), cmd_timeout_value);
				}
				if (PN_FREQ_OFS.Visible)
				{
					query_remote_cmd("CONF:RF:FREQ_OFFSET " + NUM_RF_FREQ_OFFSET.Value.ToString(), cmd_timeout_value);
				}
				if (PN_TIME_OFS.Visible)
				{
					query_remote_cmd("CONF:RF:TIME_OFFSET " + NUM_RF_TIME_OFFSET.Value.ToString(), cmd_timeout_value);
				}
			}
			query_remote_cmd("CONF:RF:PATH_LOSS " + NUM_RF_PATHLOSS.Value.ToString(), cmd_timeout_value);
			// Variable frequency channels are sent before the RX2 frequency and data rate.
			send_vari_freq_ch_cmd();
			query_remote_cmd("CONF:PROTOCOL:RX2_FREQ " + LB_RF_CH_INFO_RX2_FREQ.Text, cmd_timeout_value);
			// For OTAA end devices RX2_DR is sent again below from CB_PROT_RX2_DR. That later
			// value is the one sent last.
			query_remote_cmd("CONF:PROTOCOL:RX2_DR " + CB_CFG_RX2_DR.Text, cmd_timeout_value);
			if (LB_CFG_DUT_TYPE.Text.Contains("END"))
			{
				// PC time is pushed to the equipment for end devices only, before their protocol
				// values.
				system_sync_pc_time_to_equip();
				// NET_ID, DEV_ADDR, RX1 offset, RX2 data rate and receive delay are sent only when
				// the activation combo contains "OTAA".
				if (CB_OTAA_ABP.Text.Contains("OTAA"))
				{
					query_remote_cmd("CONF:PROTOCOL:NET_ID " + NUM_PROT_NET_ID.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:PROTOCOL:DEV_ADDR 0x" + TB_KEY_VALUE_DEV_ADDR.Text, cmd_timeout_value);
					query_remote_cmd("CONF:PROTOCOL:RX1_DR_OFFSET " + NUM_PROT_RX1_DR_OFS.Value.ToString(), cmd_timeout_value);
					query_remote_cmd("CONF:PROTOCOL:RX2_DR " + CB_PROT_RX2_DR.Text, cmd_timeout_value);
					query_remote_cmd("CONF:PROTOCOL:RECEIVE_DELAY " + NUM_PROT_RX_DLY.Value.ToString(), cmd_timeout_value);
				}
				decimal linkMargin = NUM_LINK_MARGIN.Value;
				query_remote_cmd("CONF:PROTOCOL:LINK_MARGIN " + linkMargin.ToString(), cmd_timeout_value);
				decimal num = NUM_GATEWAY_CNT.Value;
				query_remote_cmd("CONF:PROTOCOL:GATEWAY_CNT " + num.ToString(), cmd_timeout_value);
			}
			else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
			{
				query_remote_cmd("CONF:PROTOCOL:BATTERY " + NUM_PROT_MAC_RSP_BAT.Value.ToString(), cmd_timeout_value);
				query_remote_cmd("CONF:PROTOCOL:SNR_MARGIN " + NUM_PROT_MAC_RSP_SNR_MARGIN.Value.ToString(), cmd_timeout_value);
			}
			if (LB_CFG_CLASS.Text.Contains("Class B"))
			{
				string periodicDownlink;
				if (!CB_CLB_PERIOD_DOWN.Text.Equals("NONE"))
				{
					periodicDownlink = CB_CLB_PERIOD_DOWN.Text + "_DOWN";
				}
				else
				{
					periodicDownlink = CB_CLB_PERIOD_DOWN.Text;
				}
				query_remote_cmd("CONF:PROTOCOL:PERIODIC_DOWNLINK " + periodicDownlink, cmd_timeout_value);
			}
			// MIC error display is the last command, sent for every DUT type.
			query_remote_cmd("CONF:LINK:MIC_ERR_DISPLAY " + CB_PROT_MIC_ERR_DISP.Text, cmd_timeout_value);
			remov_wait_win();
			// Blocks the calling thread for 500 ms after the wait window is removed.
			Thread.Sleep(500);
		}

		/// <summary>
		/// Entry point for pushing settings. It saves protocol parameters when a DUT is named,
		/// sends commands only while connected, and always finishes with set_deci_symbol and
		/// remov_wait_win.
		/// </summary>
		private void sync_param_btw_pc_2_rwc5020()
		{
			string text;
			popup_wait_win();
			// When DutName is "NONE", nothing is saved, but the sync still runs.
			if (!PrjData.DutName.Equals("NONE"))
			{
				save_ini_prot_params();
			}
			if (Module1.gRWC5020_IsConnected != 0)
			{
				if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
				{
					// On the utility tab, a FUOTA sub-tab gets the full protocol set. Any other
					// sub-tab gets the NST set only when the change flag is 1, a test
					// send_nst_cmds_ato_params repeats itself.
					if (TAB_UTIL_SUB.SelectedTab.Text.Contains("FUOTA"))
					{
						send_prot_cmds_ato_params();
					}
					else if (Module1.gChangedNstParmas_Flag == 1)
					{
						send_nst_cmds_ato_params();
					}
				}
				else
				{
					text = "";
					// The protocol set is re-sent only when the activation status reply contains
					// "NO". Otherwise the tester keeps its current protocol settings.
					text = query_remote_cmd("READ:LINK:ACTIVATION_STATUS?", 3000);
					if (text.Contains("NO"))
					{
						send_prot_cmds_ato_params();
					}
					// On the gateway auto-test page, the gain and AGC come from the NRT controls,
					// while the warning timeout is read from NUM_NST_RX_GAIN_WARN_TO.
					if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
					{
						query_remote_cmd("CONF:RF:RX_GAIN " + CB_NRT_INIT_RX_G.Text, 3000);
						decimal rxGainWarnTo = NUM_NST_RX_GAIN_WARN_TO.Value;
						query_remote_cmd("CONF:RF:RX_GAIN_WARNING_TO " + rxGainWarnTo.ToString(), 3000);
						query_remote_cmd("CONF:RF:RX_AGC " + CB_NRT_RX_AGC.Text, 3000);
					}
				}
			}
			// Runs after all commands, and also when the tester is not connected.
			set_deci_symbol();
			remov_wait_win();
		}

		/// <summary>
		/// Saves the protocol parameters and hides the configuration window. This handler sends no
		/// tester command itself.
		/// </summary>
		private void BT_SYNC_TO_RWC5020A_Click(object sender, EventArgs e)
		{
			if (!PrjData.DutName.Equals("NONE"))
			{
				save_ini_prot_params();
			}
			set_config_win_invisible();
		}

		/// <summary>
		/// All eight mask-bit handlers are identical and pass (0, 0), so the bit that changed is
		/// not passed on. When gTargetMask_ck_en is anything other than 1, a check change is
		/// ignored.
		/// </summary>
		private void CK_UL_CH_MASK_P_0_CheckedChanged(object sender, EventArgs e)
		{
			if (Module1.gTargetMask_ck_en == 1)
			{
				set_target_mask_ck_enables_n_value_set(0, 0);
			}
		}

		private void CK_UL_CH_MASK_P_1_CheckedChanged(object sender, EventArgs e)
		{
			if (Module1.gTargetMask_ck_en == 1)
			{
				set_target_mask_ck_enables_n_value_set(0, 0);
			}
		}

		private void CK_UL_CH_MASK_P_2_CheckedChanged(object sender, EventArgs e)
		{
			if (Module1.gTargetMask_ck_en == 1)
			{
				set_target_mask_ck_enables_n_value_set(0, 0);
			}
		}

		private void CK_UL_CH_MASK_P_3_CheckedChanged(object sender, EventArgs e)
		{
			if (Module1.gTargetMask_ck_en == 1)
			{
				set_target_mask_ck_enables_n_value_set(0, 0);
			}
		}

		private void CK_UL_CH_MASK_P_4_CheckedChanged(object sender, EventArgs e)
		{
			if (Module1.gTargetMask_ck_en == 1)
			{
				set_target_mask_ck_enables_n_value_set(0, 0);
			}
		}

		private void CK_UL_CH_MASK_P_5_CheckedChanged(object sender, EventArgs e)
		{
			if (Module1.gTargetMask_ck_en == 1)
			{
				set_target_mask_ck_enables_n_value_set(0, 0);
			}
		}

		private void CK_UL_CH_MASK_P_6_CheckedChanged(object sender, EventArgs e)
		{
			if (Module1.gTargetMask_ck_en == 1)
			{
				set_target_mask_ck_enables_n_value_set(0, 0);
			}
		}

		private void CK_UL_CH_MASK_P_7_CheckedChanged(object sender, EventArgs e)
		{
			if (Module1.gTargetMask_ck_en == 1)
			{
				set_target_mask_ck_enables_n_value_set(0, 0);
			}
		}
	}
}
