/*
 * Keeps the link-analysis and protocol-configuration screens of the main form in step with shared
 * state held in Module1. The layout code works as a chain: choosing FOPTS or payload, or toggling
 * user-defined MAC, runs setup_link_ana_display. That method relabels and clamps the payload
 * controls, stacks the MAC command groups, then calls set_script_editor_in_linkana to place the
 * script panel under them. backupProtParams copies the protocol controls into Module1 globals, and
 * load_prot_cfg_params_as_default reads most of those globals back. The remaining handlers check
 * for updates, send frame-counter updates to a connected tester, recolour LBT channel selectors,
 * track certification test parameters and print a DUT header.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Security.Principal;
using Microsoft.Win32;
using System.Data.OleDb;
using System.IO;
using System.IO.Ports;
using Microsoft.Vbe.Interop;
using System.Net.NetworkInformation;
using System.Runtime;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;

namespace LoRa
{
	public partial class Form1 : global::System.Windows.Forms.Form
	{
		/// <summary>
		/// Places the MAC script panel and sizes its tree from the positions that
		/// setup_link_ana_display has just set. The gResizingScrt_flag guard stops a re-entrant
		/// call, for example from a resize event the Location change raises, from redoing the
		/// layout partway through. The checked arithmetic throws OverflowException instead of
		/// wrapping if a size sum overflows.
		/// </summary>
		private void set_script_editor_in_linkana()
		{
			if (Module1.gResizingScrt_flag == 1)
			{
				return;
			}
			Module1.gResizingScrt_flag = 1;
			PN_MAC_SCRIPT.BringToFront();
			// The "+" branch puts the panel under the payload group, or at its top when that group
			// is hidden, and gives the tree the height that is left. Example: with a tab height of
			// 700 and a panel Y of 400, the tree height is 700 - 400 - 80 = 220.
			if (this.BT_SCRIPT_EDIT_ENLARGE.Text.Equals("+"))
			{
				if (this.GR_USER_PAYLOAD.Visible)
				{
					Point val2 = this.GR_USER_PAYLOAD.Location;
					Size size = this.GR_USER_PAYLOAD.Size;
					Point location = this.PN_MAC_SCRIPT.Location;
					Point val = new Point(location.X, checked(checked(val2.Y + size.Height) + 5));
					this.PN_MAC_SCRIPT.Location = val;
				}
				else
				{
					Point location2 = this.GR_USER_PAYLOAD.Location;
					Point location3 = this.PN_MAC_SCRIPT.Location;
					Point val = new Point(location3.X, location2.Y);
					this.PN_MAC_SCRIPT.Location = val;
				}
				Size clientSize = this.TAB_MAIN_MENU.Size;
				Point location4 = this.PN_MAC_SCRIPT.Location;
				Size size2 = this.TREE_MAC_CMD_SCRIPT.Size;
				Size size3 = new Size(size2.Width, checked(checked(clientSize.Height - location4.Y) - 80));
				this.TREE_MAC_CMD_SCRIPT.Size = size3;
			}
			else
			{
				// In the other state the panel moves up to the top of the MAC command group and
				// the tree takes a fixed share of the tab height. Example: a tab height of 700
				// gives 700 - 139 = 561.
				Point location5 = this.GR_MAC_CMD_EDIT.Location;
				Point location6 = this.PN_MAC_SCRIPT.Location;
				Point val = new Point(location6.X, location5.Y);
				this.PN_MAC_SCRIPT.Location = val;
				Size clientSize2 = this.TAB_MAIN_MENU.Size;
				Size size4 = this.TREE_MAC_CMD_SCRIPT.Size;
				Size size5 = new Size(size4.Width, checked(clientSize2.Height - 139));
				this.TREE_MAC_CMD_SCRIPT.Size = size5;
			}
			Module1.gResizingScrt_flag = 0;
		}

		/// <summary>
		/// Relabels the payload controls for the chosen field (FOPTS or payload), clamps the size
		/// control, stacks the command group boxes and finally repositions the script editor. The
		/// clamping limits are num (upper, 15) and num2 (lower, 1) for FOPTS, and num5 (lower, 0)
		/// for payload.
		/// </summary>
		private void setup_link_ana_display()
		{
			int num = 15;
			int num2 = 1;
			int num5 = 0;
			if (this.RB_CMD_FIEDL_FO.Checked)
			{
				this.GR_USER_PAYLOAD.Visible = true;
				this.LB_MAC_1_USER_PL_SIZE_NAME.Text = "FOPTS SIZE";
				this.LB_MAC_1_USER_PL_TYPE_NAME.Text = "FOPTS TYPE";
				this.GR_MAC_CMD_EDIT.Text = "MAC COMMAND (FOPTS)";
				this.label107.Text = "FOPTS";
			}
			else
			{
				this.GR_USER_PAYLOAD.Visible = false;
				this.LB_MAC_1_USER_PL_SIZE_NAME.Text = "PAYLOAD SIZE";
				this.LB_MAC_1_USER_PL_TYPE_NAME.Text = "PAYLOAD TYPE";
				this.GR_MAC_CMD_EDIT.Text = "MAC COMMAND (PAYLOAD)";
				this.label107.Text = "PAYLOAD";
			}
			// Groups 2 and 3 are shown or hidden only when the DUT type label names an end device
			// or gateway. Hiding them also clears their SET boxes, so no hidden command stays
			// selected.
			bool flag = this.LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") || this.LB_CFG_DUT_TYPE.Text.Contains("GATEWAY");
			if (flag)
			{
				bool @checked = this.CK_USER_DEFINED_MAC.Checked;
				if (@checked)
				{
					this.GRB_MAC_CMD_2.Visible = false;
					this.GRB_MAC_CMD_3.Visible = false;
					this.CK_MAC_CMD_2_SET.Checked = false;
					this.CK_MAC_CMD_3_SET.Checked = false;
				}
				else
				{
					this.GRB_MAC_CMD_2.Visible = true;
					this.GRB_MAC_CMD_3.Visible = true;
				}
			}
			bool @checked2 = this.CK_USER_DEFINED_MAC.Checked;
			if (@checked2)
			{
				// With user-defined MAC on, the FPort panel appears only for payload mode, and the
				// size maximum is 15 for FOPTS or 250 for payload.
				this.PN_FPORT_SHOW.Visible = (this.RB_CMD_FIEDL_FO.Checked ? false : true);
				int num6 = this.RB_CMD_FIEDL_FO.Checked ? 15 : 250;
				this.MAC_1_USER_NUM_PL_SIZE.Maximum = (decimal)num6;
			}
			bool @checked3 = this.RB_CMD_FIEDL_FO.Checked;
			if (@checked3)
			{
				// FOPTS sizes are forced into 1..15. Example: a value of 20 becomes 15, and 0
				// becomes 1.
				bool flag2 = this.MAC_1_USER_NUM_PL_SIZE.Value > (decimal)num;
				this.MAC_1_USER_NUM_PL_SIZE.Value = (flag2 ? ((decimal)num) : this.MAC_1_USER_NUM_PL_SIZE.Value);
			}
			bool checked4 = this.RB_CMD_FIEDL_FO.Checked;
			if (checked4)
			{
				bool flag3 = this.MAC_1_USER_NUM_PL_SIZE.Value < (decimal)num2;
				this.MAC_1_USER_NUM_PL_SIZE.Value = (flag3 ? ((decimal)num2) : this.MAC_1_USER_NUM_PL_SIZE.Value);
			}
			bool @checked5 = this.RB_CMD_FIEDL_PL.Checked;
			if (@checked5)
			{
				// Payload mode only enforces the lower bound of 0; its upper bound comes from the
				// Maximum set above.
				bool flag4 = this.MAC_1_USER_NUM_PL_SIZE.Value < (decimal)num5;
				this.MAC_1_USER_NUM_PL_SIZE.Value = (flag4 ? ((decimal)num5) : this.MAC_1_USER_NUM_PL_SIZE.Value);
			}
			// The visibility of group 2 decides whether the edit frame is tall enough for three
			// command groups or one; 18 pixels are added for the frame border. Example: three
			// groups of 60 give 60 + 60 + 60 + 18 = 198.
			bool visible = this.GRB_MAC_CMD_2.Visible;
			if (visible)
			{
				Size size = this.GRB_MAC_CMD_1.Size;
				Size size2 = this.GRB_MAC_CMD_2.Size;
				Size size3 = this.GRB_MAC_CMD_3.Size;
				Size size4 = this.GR_MAC_CMD_EDIT.Size;
				Size size5 = new Size(size4.Width, checked(checked(checked(size.Height + size2.Height) + size3.Height) + 18));
				this.GR_MAC_CMD_EDIT.Size = size5;
			}
			else
			{
				Size size6 = this.GRB_MAC_CMD_1.Size;
				Size size7 = this.GR_MAC_CMD_EDIT.Size;
				Size size8 = new Size(size7.Width, checked(size6.Height + 18));
				this.GR_MAC_CMD_EDIT.Size = size8;
			}
			Point location = this.GR_MAC_CMD_EDIT.Location;
			Size size9 = this.GR_MAC_CMD_EDIT.Size;
			Point location2 = this.GR_USER_PAYLOAD.Location;
			// The payload group sits 2 pixels below the resized command frame. That must happen
			// before set_script_editor_in_linkana, which positions the script panel from the
			// payload group.
			Point val = new Point(location2.X, checked(checked(location.Y + size9.Height) + 2));
			this.GR_USER_PAYLOAD.Location = val;
			this.set_script_editor_in_linkana();
		}

		/// <summary>
		/// Each radio change re-lays out the tab and then rebuilds the MAC command list, so the
		/// list matches the new field choice.
		/// </summary>
		private void RB_CMD_FIEDL_PL_CheckedChanged(object sender, EventArgs e)
		{
			this.setup_link_ana_display();
			this.refresh_mac_cmd_list_in_linktab();
		}

		private void RTB_MY_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			this.RTB_MY.Clear();
		}

		/// <summary>
		/// Shares the payload radio's handler because both buttons of the pair need the same
		/// refresh.
		/// </summary>
		private void RB_CMD_FIEDL_FO_CheckedChanged(object sender, EventArgs e)
		{
			this.RB_CMD_FIEDL_PL_CheckedChanged(sender, e);
		}

		private void BT_CON_STATUS_TXT_Click(object sender, EventArgs e)
		{
			this.system_con_dorribex_idn();
		}

		/// <summary>
		/// Downloads the version text by FTP and shows it next to the running version in the
		/// version panel. A show_msg_flag of zero makes a failure silent; any other value reports
		/// it in a warning box.
		/// </summary>
		private void check_new_version(int show_msg_flag)
		{
			WebResponse response = null;
			WebRequest webRequest = null;
			try
			{
				this.RTB_VERSION_INFO.Clear();
				webRequest = WebRequest.Create("ftp://updates.example:30/home/version.txt");
				webRequest.Credentials = new NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
				response = webRequest.GetResponse();
				Stream responseStream = response.GetResponseStream();
				StreamReader streamReader = new StreamReader(responseStream);
				string text = streamReader.ReadToEnd();
				// AppVer is formatted to three decimals, with gSepChar replaced by a dot. Example:
				// 1.2 becomes "1.200" and is shown as "V1.200" whatever the separator from the
				// number format.
				this.RTB_VERSION_INFO.AppendText("      DORRIBEX502x Application\n     Your Version = V" + Module1.AppVer.ToString("F3").Replace(gSepChar, ".") + "\n    Latest " + text);
				this.PN_VERSION_INFO.Visible = true;
				response.Close();
			}
			catch (Exception ex)
			{
				if (show_msg_flag != 0)
				{
					MessageBox.Show("Unable to check the latest version.\n" + ex.Message, "Check Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			finally
			{
				// The finally block closes the response on both the success path and the failure
				// path; it stays null when GetResponse itself failed.
				if (response != null)
				{
					response.Close();
				}
			}
		}

		/// <summary>
		/// Pushes the protocol values held in Module1 back into the configuration controls and
		/// resets the counter, key and EUI text boxes to fixed defaults. The region-dependent
		/// helpers run after the channel group, plan and mode selections are restored, and the DL
		/// slot, gateway UL DR and RX2 DR combos are set after them.
		/// </summary>
		private void load_prot_cfg_params_as_default()
		{
			Module1.set_combobx_sel(this.CB_PROT_MAC_RSP_FLD, Module1.gProtMacRspFld);
			this.CK_EUI_YES.Checked = (Module1.gProtEuiYes != 0);
			Module1.set_combobx_sel(this.CB_CLAA_MODE, Module1.gProtClaaMode);
			Module1.set_combobx_sel(this.CB_RF_CHGRP, Module1.gProtChGroup);
			Module1.set_combobx_sel(this.CB_OTAA_ABP, Module1.gProtOtaaAbp);
			Module1.set_combobx_sel(this.CB_PROT_NW_TYPE, Module1.gProtNwType);
			Module1.set_combobx_sel(this.CB_OPERATOR, Module1.gProtOp);
			Module1.set_combobx_sel(this.CB_PROT_ADR_ONOFF, Module1.gProtAdrOnOff);
			Module1.set_combobx_sel(this.CB_CLB_PERIOD_DOWN, Module1.gProtClassbPeriodicDl);
			Module1.set_combobx_sel(this.CB_RX_INIT_GAIN, Module1.gProtRfRxinitGIdx);
			Module1.set_combobx_sel(this.CB_PROT_MAC_RSP_SLOT, Module1.gProtMacRspSlot);
			// Unlike its neighbours, this value is cast from gMfg_rx_g_warn_to_back and is not a
			// gProt field.
			this.set_decimal_val(this.NUM_NST_RX_GAIN_WARN_TO, (decimal)Module1.gMfg_rx_g_warn_to_back);
			Module1.set_combobx_sel(this.CB_GWT_UL_PERIODIC, Module1.gProtGwUlPeriod);
			this.set_decimal_val(this.NUM_GWT_UL_INTEVAL, Module1.gProtGwUlInterval);
			Module1.set_combobx_sel(this.CB_UL_DWELL_T, Module1.gCfgUlDwell);
			Module1.set_combobx_sel(this.CB_DL_DWELL_T, Module1.gCfgDlDwell);
			Module1.set_combobx_sel(this.CB_CN_CH_PLAN, Module1.gProtCnChPlan);
			Module1.set_combobx_sel(this.CB_AS_CH_MODE, Module1.gProtAsChMode);
			this.set_decimal_val(this.NUM_GWT_UL_FPORT, Module1.gProtGwUlFport);
			this.set_decimal_val(this.NUM_GWT_UL_PL_SIZE, Module1.gProtGwUlPlSize);
			this.set_decimal_val(this.NUM_PROT_RX1_DR_OFS, Module1.gProtRx1DrOfs);
			this.set_decimal_val(this.NUM_GW_SEC, Module1.gProtGwSec);
			this.set_decimal_val(this.NUM_PROT_NET_ID, Module1.gProtNetId);
			this.set_decimal_val(this.NUM_PROT_RX_DLY, Module1.gProtRxDly);
			this.set_decimal_val(this.NUM_PROT_BEACON_TOFFSET, Module1.gProtBeaconTo);
			this.set_decimal_val(this.NUM_PROT_BEACON_PING_PERI, Module1.gProtBeaconPingPeri);
			this.set_decimal_val(this.NUM_LINK_MARGIN, Module1.gProtLinkMargin);
			this.set_decimal_val(this.NUM_PROT_BEACON_LAT, Module1.gProtBeaconLat);
			this.set_decimal_val(this.NUM_GATEWAY_CNT, Module1.gProtGwCnt);
			this.set_decimal_val(this.NUM_PROT_BEACON_LON, Module1.gProtBeaconLon);
			this.set_decimal_val(this.NUM_PROT_MAC_RSP_BAT, Module1.gProtMacRspBat);
			this.set_decimal_val(this.NUM_PROT_PING_TOFFSET, Module1.gProtPingTo);
			this.set_decimal_val(this.NUM_RF_TX_POW, Module1.gProtRfTxPow);
			this.set_decimal_val(this.NUM_RF_CH_MASK_0, Module1.gProtRfChMask0);
			this.set_decimal_val(this.NUM_RF_PATHLOSS, Module1.gProtRfPathloss);
			this.set_decimal_val(this.NUM_RF_CH_MASK_1, Module1.gProtRfChMask1);
			this.set_decimal_val(this.NUM_RF_FREQ_OFFSET, Module1.gProtRfFreqOff);
			this.set_decimal_val(this.NUM_RF_CH_MASK_2, Module1.gProtRfChMask2);
			this.set_decimal_val(this.NUM_RF_TIME_OFFSET, Module1.gProtRfTimeOff);
			this.set_decimal_val(this.NUM_RF_CH_MASK_3, Module1.gProtRfChMask3);
			this.set_decimal_val(this.NUM_RF_SYSCLK_OFFSET, Module1.gProtRfSysclkOff);
			this.set_decimal_val(this.NUM_RF_CH_MASK_4, Module1.gProtRfChMask4);
			this.set_decimal_val(this.NUM_GW_DAY, Module1.gProtGwDay);
			this.set_decimal_val(this.NUM_GW_YEAR, Module1.gProtGwYear);
			this.set_decimal_val(this.NUM_GW_HOUR, Module1.gProtGwHour);
			this.set_decimal_val(this.NUM_GW_MONTH, Module1.gProtGwMonth);
			this.set_decimal_val(this.NUM_GW_MIN, Module1.gProtGwMin);
			// The frame counters start at all-ones hex, eight digits each.
			this.TB_AFCNT_VAL.Text = "FFFFFFFF";
			this.TB_FCNT_VAL.Text = "FFFFFFFF";
			this.TB_KEY_VALUE_APP.Text = "00000000000000000000000000000001";
			this.TB_KEY_VALUE_DEV_ADDR.Text = "00000001";
			this.TB_KEY_VALUE_NWK.Text = "00000000000000000000000000000001";
			this.TB_KEY_VALUE_NWKS.Text = "00000000000000000000000000000001";
			this.TB_KEY_VALUE_DEV_EUI.Text = "0000000000000001";
			this.TB_KEY_VALUE_FNWKS.Text = "00000000000000000000000000000001";
			this.TB_KEY_VALUE_JOIN_EUI.Text = "0000000000000001";
			this.TB_KEY_VALUE_SNWKS.Text = "00000000000000000000000000000001";
			this.TB_KEY_VALUE_APP_EUI.Text = "0000000000000001";
			this.TB_KEY_VALUE_NWKSE.Text = "00000000000000000000000000000001";
			this.TB_KEY_VALUE_APPS.Text = "00000000000000000000000000000001";
			// From here the derived settings (beacon range, RX2 text, channel masks, uplink DR)
			// are rebuilt from the region choices restored above.
			this.set_beacon_freq_min_max();
			this.disp_rx2_freq_dr_text();
			this.reset_ch_mask_value_default_in_perftab();
			this.reset_target_ch_mask();
			this.reset_ul_dr_default_ato_resion_in_mem();
			Module1.set_combobx_sel(this.CB_PROT_DL_SLOT, Module1.gProtDlSlot);
			Module1.set_combobx_sel(this.CB_PROT_GWT_UL_DR, Module1.gProtGwUlDr);
			Module1.set_combobx_sel(this.CB_PROT_RX2_DR, Module1.gProtRx2Dr);
			this.set_default_rx2_freq_dr_ato_region_in_cfg_win();
			this.load_default_vary_freq();
		}

		private void checkUpgradeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.check_new_version(1);
		}

		/// <summary>
		/// Asks for confirmation with a prompt that names MFG or PROTOCOL, depending on whether the
		/// DUT type label contains "NON". The protocol defaults are loaded only after a Yes when
		/// the label lacks "NON".
		/// </summary>
		private void BT_DEFAULT_PARAMS_Click(object sender, EventArgs e)
		{
			string text = null;
			text = "";
			bool flag = this.LB_CFG_DUT_TYPE.Text.Contains("NON");
			if (flag)
			{
				text = "MFG";
			}
			else
			{
				text = "PROTOCOL";
			}
			bool flag2 = DialogResult.Yes == MessageBox.Show("Are you sure to reset all " + text + " parameters as a default?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (flag2)
			{
				bool flag3 = this.LB_CFG_DUT_TYPE.Text.Contains("NON");
				if (!flag3)
				{
					this.load_prot_cfg_params_as_default();
				}
			}
		}

		/// <summary>
		/// Snapshots the protocol controls into Module1 globals, which
		/// load_prot_cfg_params_as_default later writes back to the controls. Combo boxes are
		/// stored as SelectedIndex, so a combo with nothing selected stores -1. gCfgRx2Dr,
		/// gProtBeaconFreq and gProtPingFreq are saved here, but the loader does not set them back
		/// directly.
		/// </summary>
		private void backupProtParams()
		{
			Module1.gProtRfFreqOff = this.NUM_RF_FREQ_OFFSET.Value;
			Module1.gProtOtaaAbp = this.CB_OTAA_ABP.SelectedIndex;
			Module1.gProtRfTimeOff = this.NUM_RF_TIME_OFFSET.Value;
			Module1.gProtRfSysclkOff = this.NUM_RF_SYSCLK_OFFSET.Value;
			Module1.gProtEuiYes = (this.CK_EUI_YES.Checked ? 1 : 0);
			Module1.gProtOp = this.CB_OPERATOR.SelectedIndex;
			Module1.gProtGwYear = this.NUM_GW_YEAR.Value;
			Module1.gProtAdrOnOff = this.CB_PROT_ADR_ONOFF.SelectedIndex;
			Module1.gProtGwMonth = this.NUM_GW_MONTH.Value;
			Module1.gProtMacRspSlot = this.CB_PROT_MAC_RSP_SLOT.SelectedIndex;
			Module1.gProtGwDay = this.NUM_GW_DAY.Value;
			Module1.gProtMacRspFld = this.CB_PROT_MAC_RSP_FLD.SelectedIndex;
			Module1.gProtDlSlot = this.CB_PROT_DL_SLOT.SelectedIndex;
			Module1.gProtGwHour = this.NUM_GW_HOUR.Value;
			Module1.gProtGwMin = this.NUM_GW_MIN.Value;
			Module1.gProtBeaconPingPeri = this.NUM_PROT_BEACON_PING_PERI.Value;
			Module1.gProtGwSec = this.NUM_GW_SEC.Value;
			Module1.gProtBeaconLat = this.NUM_PROT_BEACON_LAT.Value;
			Module1.gProtNetId = this.NUM_PROT_NET_ID.Value;
			Module1.gProtBeaconLon = this.NUM_PROT_BEACON_LON.Value;
			Module1.gProtRx1DrOfs = this.NUM_PROT_RX1_DR_OFS.Value;
			Module1.gProtBeaconTo = this.NUM_PROT_BEACON_TOFFSET.Value;
			Module1.gProtRxDly = this.NUM_PROT_RX_DLY.Value;
			Module1.gProtPingTo = this.NUM_PROT_PING_TOFFSET.Value;
			Module1.gProtClassbPeriodicDl = this.CB_CLB_PERIOD_DOWN.SelectedIndex;
			Module1.gProtLinkMargin = this.NUM_LINK_MARGIN.Value;
			Module1.gProtGwUlInterval = this.NUM_GWT_UL_INTEVAL.Value;
			Module1.gProtClaaMode = this.CB_CLAA_MODE.SelectedIndex;
			Module1.gProtGwCnt = this.NUM_GATEWAY_CNT.Value;
			Module1.gProtChGroup = this.CB_RF_CHGRP.SelectedIndex;
			Module1.gProtMacRspBat = this.NUM_PROT_MAC_RSP_BAT.Value;
			Module1.gProtNwType = this.CB_PROT_NW_TYPE.SelectedIndex;
			Module1.gProtRfChMask0 = this.NUM_RF_CH_MASK_0.Value;
			Module1.gProtRfChMask1 = this.NUM_RF_CH_MASK_1.Value;
			// Automatic RX gain is always recorded as off; no control value is read for it.
			Module1.gProtRfRxGainAuto = 0;
			Module1.gProtRfTxPow = this.NUM_RF_TX_POW.Value;
			Module1.gProtRfChMask2 = this.NUM_RF_CH_MASK_2.Value;
			Module1.gProtRfPathloss = this.NUM_RF_PATHLOSS.Value;
			Module1.gProtRfChMask3 = this.NUM_RF_CH_MASK_3.Value;
			Module1.gProtRfRxinitGIdx = this.CB_RX_INIT_GAIN.SelectedIndex;
			Module1.gProtRfChMask4 = this.NUM_RF_CH_MASK_4.Value;
			Module1.gProtGwUlDr = this.CB_PROT_GWT_UL_DR.SelectedIndex;
			Module1.gProtGwUlPeriod = this.CB_GWT_UL_PERIODIC.SelectedIndex;
			Module1.gProtGwUlFport = this.NUM_GWT_UL_FPORT.Value;
			Module1.gProtGwUlPlSize = this.NUM_GWT_UL_PL_SIZE.Value;
			Module1.gProtRx2Dr = this.CB_PROT_RX2_DR.SelectedIndex;
			Module1.gCfgRx2Dr = this.CB_CFG_RX2_DR.SelectedIndex;
			Module1.gCfgUlDwell = this.CB_UL_DWELL_T.SelectedIndex;
			Module1.gCfgDlDwell = this.CB_DL_DWELL_T.SelectedIndex;
			Module1.gProtBeaconFreq = this.NUM_PROT_BEACON_FREQ.Value;
			Module1.gProtPingFreq = this.NUM_CFG_PING_FREQ.Value;
			Module1.gProtAsChMode = this.CB_AS_CH_MODE.SelectedIndex;
			Module1.gProtCnChPlan = this.CB_CN_CH_PLAN.SelectedIndex;
		}

		/// <summary>
		/// Stores the packet count for certification item 17 or 18, whichever gSkCerti_Title_idx
		/// names, and recounts the selected tests. gSkParamChanging_Flag keeps this handler from
		/// acting while another parameter update is in progress. The decimal-to-int cast truncates
		/// any fraction.
		/// </summary>
		private void NUM_SKT_18_PARAM_PACKETS_DR0_ValueChanged(object sender, EventArgs e)
		{
			bool flag = Module1.gSkParamChanging_Flag != 0;
			if (!flag)
			{
				Module1.gSkParamChanging_Flag = 1;
				bool flag2 = Module1.gSkCerti_Title_idx == 17;
				if (flag2)
				{
					Module1.SK_CERTI_17_PACKET_NUM = (int)this.NUM_SKT_18_PARAM_PACKETS_DR0.Value;
				}
				bool flag3 = Module1.gSkCerti_Title_idx == 18;
				if (flag3)
				{
					Module1.SK_CERTI_18_PACKET_NUM = (int)this.NUM_SKT_18_PARAM_PACKETS_DR0.Value;
				}
				this.countup_sk_sel_num_certi_test();
				Module1.gSkParamChanging_Flag = 0;
			}
		}

		/// <summary>
		/// Same guard and index choice as the packet handler, but it stores the target PER and does
		/// not recount the selected tests.
		/// </summary>
		private void NUM_SKT_18_PARAM_PER_DR0_ValueChanged(object sender, EventArgs e)
		{
			bool flag = Module1.gSkParamChanging_Flag != 0;
			if (!flag)
			{
				Module1.gSkParamChanging_Flag = 1;
				bool flag2 = Module1.gSkCerti_Title_idx == 17;
				if (flag2)
				{
					Module1.SK_CERTI_17_TARGET_PER = (int)this.NUM_SKT_18_PARAM_PER_DR0.Value;
				}
				bool flag3 = Module1.gSkCerti_Title_idx == 18;
				if (flag3)
				{
					Module1.SK_CERTI_18_TARGET_PER = (int)this.NUM_SKT_18_PARAM_PER_DR0.Value;
				}
				Module1.gSkParamChanging_Flag = 0;
			}
		}

		/// <summary>
		/// Sends the frame counter in TB_FCNT_VAL to the tester, but only when a project and DUT
		/// are loaded and a DUT is chosen in the list. LoRaWAN 1.1 uses the UPDATE_NFCNT command
		/// and other versions use UPDATE_FCNT. The panel is hidden even when the tester is not
		/// connected and nothing is sent.
		/// </summary>
		private void BT_SEND_UPDATE_CNT_Click(object sender, EventArgs e)
		{
			bool flag = this.PrjData.PrjName.Equals(".\\") || this.PrjData.PrjName.Equals("NONE") || this.PrjData.DutName.Equals("NONE") || this.CB_DUT_LIST.Text.Length == 0;
			if (!flag)
			{
				bool flag2 = Module1.gDORRIBEX5020_IsConnected != 0;
				if (flag2)
				{
					bool flag3 = this.CB_LORAWAN_VER.Text.Equals("1.1");
					if (flag3)
					{
						this.query_remote_cmd("CONF:PROTOCOL:UPDATE_NFCNT " + this.TB_FCNT_VAL.Text, 3000);
					}
					else
					{
						this.query_remote_cmd("CONF:PROTOCOL:UPDATE_FCNT " + this.TB_FCNT_VAL.Text, 3000);
					}
				}
				this.PN_UPDATE_FCNT.Visible = false;
			}
		}

		/// <summary>
		/// Each of the eight LBT channel handlers recolours only its own combo box, through the
		/// shared Module1 helper.
		/// </summary>
		private void CB_LBT_TEST_1_CH00_SelectedIndexChanged(object sender, EventArgs e)
		{
			Module1.set_lbt_ch_color(this.CB_LBT_TEST_1_CH00);
		}

		private void CB_LBT_TEST_1_CH01_SelectedIndexChanged(object sender, EventArgs e)
		{
			Module1.set_lbt_ch_color(this.CB_LBT_TEST_1_CH01);
		}

		private void CB_LBT_TEST_1_CH02_SelectedIndexChanged(object sender, EventArgs e)
		{
			Module1.set_lbt_ch_color(this.CB_LBT_TEST_1_CH02);
		}

		private void CB_LBT_TEST_1_CH03_SelectedIndexChanged(object sender, EventArgs e)
		{
			Module1.set_lbt_ch_color(this.CB_LBT_TEST_1_CH03);
		}

		private void CB_LBT_TEST_1_CH04_SelectedIndexChanged(object sender, EventArgs e)
		{
			Module1.set_lbt_ch_color(this.CB_LBT_TEST_1_CH04);
		}

		private void CB_LBT_TEST_1_CH05_SelectedIndexChanged(object sender, EventArgs e)
		{
			Module1.set_lbt_ch_color(this.CB_LBT_TEST_1_CH05);
		}

		private void CB_LBT_TEST_1_CH06_SelectedIndexChanged(object sender, EventArgs e)
		{
			Module1.set_lbt_ch_color(this.CB_LBT_TEST_1_CH06);
		}

		private void CB_LBT_TEST_1_CH07_SelectedIndexChanged(object sender, EventArgs e)
		{
			Module1.set_lbt_ch_color(this.CB_LBT_TEST_1_CH07);
		}

		/// <summary>
		/// Writes a framed block with the project and DUT names from PrjData, plus the given serial
		/// and date, through SetText with target 1015. The regular 9-point style is set again after
		/// each line.
		/// </summary>
		private void display_basic_dut_data_sn_date(string SN, string Date)
		{
			this.SetText(1015, "\t");
			this.set_mytext_regular(9f);
			this.SetText(1015, "[DUT INFORMATION]\n");
			this.set_mytext_bcolor(Color.White);
			this.set_mytext_regular(9f);
			this.SetText(1015, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
			this.set_mytext_regular(9f);
			this.SetText(1015, "\t\t\tPROJECT NAME     : " + this.PrjData.PrjName + "\n");
			this.set_mytext_regular(9f);
			this.SetText(1015, "\t\t\tDUT NAME         : " + this.PrjData.DutName + "\n");
			this.set_mytext_regular(9f);
			this.SetText(1015, "\t\t\tTESTER SERIAL    : " + SN + "\n");
			this.set_mytext_regular(9f);
			this.SetText(1015, "\t\t\tTEST DATE & TIME : " + Date + "\n");
			this.set_mytext_regular(9f);
			this.SetText(1015, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n\n\n");
			this.set_mytext_regular(9f);
		}

		/// <summary>
		/// Raises gAtest_flag and sets the generic burst run mode around the blocking LBT test run,
		/// then hides the progress bar and clears the flag.
		/// </summary>
		private void StartLoraLbtThread()
		{
			Module1.gAtest_flag = 1;
			Module1.gRunStat = _run_mode_t.GENERIC_LORA_BURST;
			this.do_perf_lbt_test_auto_win(3000);
			this.PRG_CREATING_DOC.Visible = false;
			Module1.gAtest_flag = 0;
		}
	}
}
