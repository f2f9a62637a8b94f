// ReSharper disable InconsistentNaming

using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LoRa
{
	public partial class Form1
	{
		/*
		 *	GW Perfomance Auto Test Menu
		 */
		private void set_perf_gw_auto_params(int idx)
		{
			// The old index's checkbox states are saved before the selection globals change, and
			// the new index's states are read only after. Swapping these steps would file the
			// previous test's checkboxes under the new index.
			save_gwt_nrt_test_items_ckstat(Module1.gCurGwTestSel);
			Module1.gCurGwTestSel = idx;
			Module1.gGwAutoSelIndx = idx;
			read_gwt_nrt_test_items_ckstat(Module1.gCurGwTestSel);

			// Only a region label containing "US" or "AU" with test 0 gets the BW500 title. For
			// example, a "US" region with idx 2, or any other region with idx 0, shows "BW125".
			if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
			{
				if (idx == 0)
					LB_GWT_NRT_BW_TITLE.Text = "BW500";
				else
					LB_GWT_NRT_BW_TITLE.Text = "BW125";
			}
			else
				LB_GWT_NRT_BW_TITLE.Text = "BW125";


			// The group title copies the text of the selected test's label. Only indices 0 to 4
			// are handled, so idx 5 leaves the title as it was.
			if (idx == 0)
				GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_TX_TABLE.Text;
			else if (idx == 1)
				GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_RSSI.Text;
			else if (idx == 2)
				GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_SENS.Text;
			else if (idx == 3)
				GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_FOFS.Text;
			else if (idx == 4)
				GR_GW_AUTO_INFO.Text = "RESULT INFO : " + LB_GW_AUTO_CW_INF.Text;

			// The SF8/500 result checkbox and the sub-band panel appear only for US or AU regions.
			// In those regions the BW500 checkbox panel is also hidden for test 0.
			if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
			{
				CK_GW_AUTO_SHOW_RESULT_SF8_500.Visible = true;
				PN_GWT_NRT_US_SUBBD.Visible = true;
				PN_GWT_NRT_RX_BW500_CKBOX.Visible = (idx == 0) ? false : true;
			}
			else
			{
				PN_GWT_NRT_RX_BW500_CKBOX.Visible = false;
				CK_GW_AUTO_SHOW_RESULT_SF8_500.Visible = false;
				PN_GWT_NRT_US_SUBBD.Visible = false;
			}

			// The TX interval panel is hidden only for test 0, and the test-condition picture is
			// hidden only for test 4.
			PN_GW_ATUO_TX_INTV.Visible = (idx == 0) ? false : true;
			PN_GW_TEST_COND_PIC.Visible = (idx == 4) ? false : true;
			// For tests 4 and 5 the log title drops from y=394 to y=432. The log box is then
			// placed 3 pixels under the title's bottom edge, so it must follow this line.
			PN_PACKET_DATA_LOG_TITLE.Location = (idx == 4 || idx == 5) ? new Point(3, 432) : new Point(3, 394);
			RTB_GW_TESTING_LOG.Location = new Point(PN_PACKET_DATA_LOG_TITLE.Location.X, PN_PACKET_DATA_LOG_TITLE.Location.Y + PN_PACKET_DATA_LOG_TITLE.Size.Height + 3);

			// Only the selected test's group box sits at (4,0). Every other box is moved to x=768,
			// the same position used for every unselected box.
			GR_GW_TX_POW_TEST.Location = (idx == 0) ? new Point(4, 0) : new Point(768, 0);
			GR_GW_RSSI_TEST.Location = (idx == 1) ? new Point(4, 0) : new Point(768, 0);
			GR_GW_SENS_TEST.Location = (idx == 2) ? new Point(4, 0) : new Point(768, 0);
			GR_GW_FREQ_TOL_TEST.Location = (idx == 3) ? new Point(4, 0) : new Point(768, 0);

			// For idx 4 and 5 the normal-test panel is moved to x=768. The CW panel comes in only
			// for idx 4, so idx 5 shows neither panel at x 0–4.
			PN_GW_NORM_TEST.Location = (idx == 4 || idx == 5) ? new Point(768, 250) : new Point(0, 250);
			PN_GW_CW_INF_TEST.Location = (idx == 4) ? new Point(4, 250) : new Point(768, 250);

			// This runs after the log box is repositioned, because the log height it computes
			// depends on the new log Y position.
			set_perf_gw_auto_size_and_pos();

			// The selected test's label turns LightSteelBlue and the rest stay AliceBlue. This
			// matches the same idx checks used for placement.
			LB_GW_AUTO_TX_TABLE.BackColor = (idx == 0) ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.AliceBlue;
			LB_GW_AUTO_RSSI.BackColor = (idx == 1) ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.AliceBlue;
			LB_GW_AUTO_SENS.BackColor = (idx == 2) ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.AliceBlue;
			LB_GW_AUTO_FOFS.BackColor = (idx == 3) ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.AliceBlue;
			LB_GW_AUTO_CW_INF.BackColor = (idx == 4) ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.AliceBlue;

			// The skip button is hidden for test 0, and the CW spec checkbox is shown only for
			// test 4.
			BT_SKIP_GW_AUTO_SENS.Visible = (idx == 0) ? false : true;
			CK_SHOW_CW_INF_SPEC.Visible = (idx == 4) ? true : false;

			// The graph order is set for the new test before the graph is invalidated, so the
			// repaint uses that order.
			set_gwt_nrt_graph_order(idx);

			invalidate_gw_auto_graph();
		}

		/// <summary>
		/// The global LBT selection is stored first. For an idx other than 0 or 1, the method still
		/// stores it, paints both titles AliceBlue and clears the box without reading anything.
		/// </summary>
		private void set_perf_lbt_auto_params(int idx)
		{
			Module1.gCurLbtTestSel = idx;

			LB_LBT_CH_MODE_TITLE.BackColor = (idx == 0) ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.AliceBlue;
			LB_LBT_BURST_MODE_TITLE.BackColor = (idx == 1) ? System.Drawing.Color.LightSteelBlue : System.Drawing.Color.AliceBlue;

			richTextBox1.Clear();

			// A saved result is reloaded only when the selected title's ForeColor is something
			// other than black. Otherwise the text box stays empty after the clear.
			if ((idx == 0) && (LB_LBT_CH_MODE_TITLE.ForeColor != Color.Black)) read_perf_lbt_test_result(idx);
			if ((idx == 1) && (LB_LBT_BURST_MODE_TITLE.ForeColor != Color.Black)) read_perf_lbt_test_result(idx);
		}

		private void set_perf_gw_auto_size_and_pos()
		{
			// The global flag stops this method from running again while it is already resizing.
			// Any call made while the flag is 1 returns without changing sizes.
			if (Module1.gResizingPerfGwAuto_flag == 1) return;
			Module1.gResizingPerfGwAuto_flag = 1;
			PN_PACKET_DATA_LOG_TITLE.Size = new Size(GRB_GWT_NRT_SF_BOX.Size.Width, PN_PACKET_DATA_LOG_TITLE.Size.Height);
			PN_GW_NORM_TEST.Size = new Size(GRB_GWT_NRT_SF_BOX.Size.Width, 142);
			PN_GW_CW_INF_TEST.Size = new Size(GRB_GWT_NRT_SF_BOX.Size.Width, 180);
			// All four controls take the SF box's width. The log height fills the tab below the
			// log's top, minus 4 pixels. For example, with a tab height of 700 and log Y of 432,
			// the height is 700 − 432 − 4 = 264.
			RTB_GW_TESTING_LOG.Size = new Size(GRB_GWT_NRT_SF_BOX.Size.Width, this.TAB_PERF_GW_AUTO_TEST.Size.Height - RTB_GW_TESTING_LOG.Location.Y - 4);
			Module1.gResizingPerfGwAuto_flag = 0;
		}

		/// <summary>
		/// Every set-1 MAC command group box is stacked at the same point (655,13). Unlike the
		/// set-2 and set-3 versions, this set also moves the user-defined MAC parameter box, giving
		/// 18 boxes against 17.
		/// </summary>
		private void hide_gr_mac_1_cmd()
		{
			this.GRB_GWT_RESET_INDI_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_GWT_DEV_MD_INDI_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_USER_DEFINED_MAC_PARAM_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_LINK_ADR_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_RX_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_TX_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_NEW_CH_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_RX_TIMING_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_LINK_CHECK_ANS_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_DUTY_CYCLE_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_DL_CH_PARAM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_FORCE_REJOIN_REQ_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_ADR_SETUP_REQ_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_PING_SLOT_CH_REQ_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_BEACON_FREQ_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_REJOIN_SETUP_REQ_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_ECHO_RQST_TM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
			this.GRB_ENABLE_CW_TM_CONFIG_1.Location = new System.Drawing.Point(655, 13);
		}

		/// <summary>
		/// This does the same stacking at (655,13) for the set-2 boxes. There is no user-defined
		/// parameter box in this set.
		/// </summary>
		private void hide_gr_mac_2_cmd()
		{
			this.GRB_GWT_RESET_INDI_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_GWT_DEV_MD_INDI_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_LINK_ADR_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_RX_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_TX_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_NEW_CH_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_RX_TIMING_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_LINK_CHECK_ANS_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_DUTY_CYCLE_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_DL_CH_PARAM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_FORCE_REJOIN_REQ_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_ADR_SETUP_REQ_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_PING_SLOT_CH_REQ_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_BEACON_FREQ_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_REJOIN_SETUP_REQ_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_ECHO_RQST_TM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
			this.GRB_ENABLE_CW_TM_CONFIG_2.Location = new System.Drawing.Point(655, 13);
		}

		/// <summary>
		/// This does the same stacking at (655,13) for the set-3 boxes, matching the set-2 list
		/// name for name.
		/// </summary>
		private void hide_gr_mac_3_cmd()
		{
			this.GRB_GWT_RESET_INDI_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_GWT_DEV_MD_INDI_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_LINK_ADR_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_RX_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_TX_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_NEW_CH_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_RX_TIMING_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_LINK_CHECK_ANS_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_DUTY_CYCLE_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_DL_CH_PARAM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_FORCE_REJOIN_REQ_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_ADR_SETUP_REQ_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_PING_SLOT_CH_REQ_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_BEACON_FREQ_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_REJOIN_SETUP_REQ_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_ECHO_RQST_TM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
			this.GRB_ENABLE_CW_TM_CONFIG_3.Location = new System.Drawing.Point(655, 13);
		}


		/// <summary>
		/// The group is renamed and the bin-open panel is hidden. Four parameter panels move to
		/// (1000,22) and the multicast panel to (1000,115).
		/// </summary>
		private void set_fuota_params_invis()
		{
			GRB_FUOTA_CONFIG.Text = "TEST PARAMETER";
			PN_FUOTA_BIN_OPEN.Visible = false;
			this.PN_FUOTA_1_2_APP_PARAMS.Location = new System.Drawing.Point(1000, 22);
			this.PN_FUOTA_2_2_RST_TIME_PARAM.Location = new System.Drawing.Point(1000, 22);
			this.PN_FUOTA_2_3_FW_VER_PARAM.Location = new System.Drawing.Point(1000, 22);
			this.PN_FUOTA_3_1_FRAG_PARAMS.Location = new System.Drawing.Point(1000, 22);
			this.PN_FUOTA_5_1_MULTC_PARAMS.Location = new System.Drawing.Point(1000, 115);
		}

		/// <summary>
		/// Both the utility and the performance run controls are disabled by delegating to the two
		/// GUI helpers in turn.
		/// </summary>
		private void disable_5021p_ns_function()
		{
			gui_disable_all_util_run();
			gui_disable_all_perf_run();
		}
	}
}
