/*
 * Keeps the transmit-power and sensitivity settings consistent as the user edits them, and drives
 * the packet-error graph, listen-before-talk and gateway automatic-test views of the form. Most
 * handlers check the shared flags in rwc before acting: gAtest_flag while an automatic test runs,
 * gOpeningDutDataflag while values are written in bulk, and gTrasmitting_cmd while a command is
 * being sent. Edits to power targets and limits go to a per-row range check and then to
 * save_prv_perf_params. Graph controls end in refresh_per_graphs. Gateway test labels switch
 * perf.gCurGwTestSel and reload that test's stored results. open_cw_freq_spec fills a symmetric
 * interference-offset table in perf from a settings file and shows the positive half in a grid.
 */
using System;

using System.Drawing;


using System.Windows.Forms;

using System.Net.NetworkInformation;

using System.Drawing.Drawing2D;



using System.IO.Ports;


using System.Net.Sockets;


using Newtonsoft.Json;




namespace PritaVel {
    public partial class Form1 : Form {
		/// <summary>
		/// Finds which of the sixteen rows (00 to 15) the changed minimum belongs to by reference
		/// comparison, then checks that row's target, minimum and maximum together; a control that
		/// matches no row does nothing.
		/// </summary>
		void check_invalid_perf_pow_range_by_cri_min(NumericUpDown cri_min) {
			if (cri_min == NUM_PERF_POW_CRI_MIN_00) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_00, NUM_PERF_POW_CRI_MIN_00, NUM_PERF_POW_CRI_MAX_00);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_01) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_01, NUM_PERF_POW_CRI_MIN_01, NUM_PERF_POW_CRI_MAX_01);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_02) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_02, NUM_PERF_POW_CRI_MIN_02, NUM_PERF_POW_CRI_MAX_02);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_03) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_03, NUM_PERF_POW_CRI_MIN_03, NUM_PERF_POW_CRI_MAX_03);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_04) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_04, NUM_PERF_POW_CRI_MIN_04, NUM_PERF_POW_CRI_MAX_04);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_05) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_05, NUM_PERF_POW_CRI_MIN_05, NUM_PERF_POW_CRI_MAX_05);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_06) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_06, NUM_PERF_POW_CRI_MIN_06, NUM_PERF_POW_CRI_MAX_06);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_07) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_07, NUM_PERF_POW_CRI_MIN_07, NUM_PERF_POW_CRI_MAX_07);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_08) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_08, NUM_PERF_POW_CRI_MIN_08, NUM_PERF_POW_CRI_MAX_08);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_09) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_09, NUM_PERF_POW_CRI_MIN_09, NUM_PERF_POW_CRI_MAX_09);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_10) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_POW_CRI_MIN_10, NUM_PERF_POW_CRI_MAX_10);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_11) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_POW_CRI_MIN_11, NUM_PERF_POW_CRI_MAX_11);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_12) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_POW_CRI_MIN_12, NUM_PERF_POW_CRI_MAX_12);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_13) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_POW_CRI_MIN_13, NUM_PERF_POW_CRI_MAX_13);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_14) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_POW_CRI_MIN_14, NUM_PERF_POW_CRI_MAX_14);}
			if (cri_min == NUM_PERF_POW_CRI_MIN_15) {check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_POW_CRI_MIN_15, NUM_PERF_POW_CRI_MAX_15);}
		}
		/// <summary>
		/// Same row lookup as the minimum version, keyed on the maximum control, so an edit to
		/// either limit checks the same target/min/max triple.
		/// </summary>
		void check_invalid_perf_pow_range_by_cri_max(NumericUpDown cri_max) {
			if (cri_max == NUM_PERF_POW_CRI_MAX_00) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_00, NUM_PERF_POW_CRI_MIN_00, NUM_PERF_POW_CRI_MAX_00); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_01) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_01, NUM_PERF_POW_CRI_MIN_01, NUM_PERF_POW_CRI_MAX_01); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_02) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_02, NUM_PERF_POW_CRI_MIN_02, NUM_PERF_POW_CRI_MAX_02); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_03) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_03, NUM_PERF_POW_CRI_MIN_03, NUM_PERF_POW_CRI_MAX_03); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_04) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_04, NUM_PERF_POW_CRI_MIN_04, NUM_PERF_POW_CRI_MAX_04); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_05) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_05, NUM_PERF_POW_CRI_MIN_05, NUM_PERF_POW_CRI_MAX_05); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_06) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_06, NUM_PERF_POW_CRI_MIN_06, NUM_PERF_POW_CRI_MAX_06); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_07) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_07, NUM_PERF_POW_CRI_MIN_07, NUM_PERF_POW_CRI_MAX_07); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_08) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_08, NUM_PERF_POW_CRI_MIN_08, NUM_PERF_POW_CRI_MAX_08); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_09) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_09, NUM_PERF_POW_CRI_MIN_09, NUM_PERF_POW_CRI_MAX_09); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_10) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_POW_CRI_MIN_10, NUM_PERF_POW_CRI_MAX_10); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_11) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_POW_CRI_MIN_11, NUM_PERF_POW_CRI_MAX_11); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_12) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_POW_CRI_MIN_12, NUM_PERF_POW_CRI_MAX_12); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_13) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_POW_CRI_MIN_13, NUM_PERF_POW_CRI_MAX_13); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_14) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_POW_CRI_MIN_14, NUM_PERF_POW_CRI_MAX_14); }
			if (cri_max == NUM_PERF_POW_CRI_MAX_15) { check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_POW_CRI_MIN_15, NUM_PERF_POW_CRI_MAX_15); }
		}
		private void NUM_PERF_POW_TARGET_00_ValueChanged(object sender, EventArgs e) {
			// Checks run only for the CW scenario and outside bulk loading; the range check is
			// skipped during an automatic test, but the save still happens.
			if (rwc.gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains(perf.PERF_POW_TEST_CERTI_CW)) {
				if (rwc.gAtest_flag == 0) {check_invalid_perf_pow_range_by_target((NumericUpDown)sender);}
				save_prv_perf_params();
			}
		}
		private void NUM_PERF_POW_CRI_MIN_00_ValueChanged(object sender, EventArgs e) {
			if (rwc.gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains(perf.PERF_POW_TEST_CERTI_CW)) {
				if (rwc.gAtest_flag == 0) { check_invalid_perf_pow_range_by_cri_min((NumericUpDown)sender); }
				save_prv_perf_params();
			}
		}
		private void NUM_PERF_POW_CRI_MAX_00_ValueChanged(object sender, EventArgs e) {
			if (rwc.gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains(perf.PERF_POW_TEST_CERTI_CW)) {
				if (rwc.gAtest_flag == 0) { check_invalid_perf_pow_range_by_cri_max((NumericUpDown)sender); }
				save_prv_perf_params();
			}
		}


		/// <summary>
		/// Shows the first fifteen target fields and keeps row 15's target hidden; re-setting it
		/// inside the loop leaves the same end state as setting it once.
		/// </summary>
		void visible_en_pow_target() {
			for (int i = 0; i < 15; i++) {
				perf.PerfPowTargetVal[i].Visible = true;
				NUM_PERF_POW_TARGET_15.Visible = false;
			}
		}

		/// <summary>
		/// Hides all sixteen target fields, including row 15.
		/// </summary>
		void visible_dis_pow_target() {
			for (int i = 0; i < 16; i++) {
				perf.PerfPowTargetVal[i].Visible = false;
			}
		}

		private void CB_PERF_TXPOW_SCENARIO_SelectedIndexChanged(object sender, EventArgs e) {
			// The CW scenario shows the CW parameter panel with targets in dBm; any other scenario
			// shows the spreading-factor panel, labels power as an index and hides the targets.
			if (CB_PERF_TXPOW_SCENARIO.Text.Contains(perf.PERF_POW_TEST_CERTI_CW)) {
				
				PN_PERF_TXPOW_SF.Visible = false;
				PN_PERF_CW_PARAM.Visible = true;
				LB_POW_PERF_TITLE.Text = "POWER(dBm)";
				visible_en_pow_target();
			}
			else{
				PN_PERF_TXPOW_SF.Visible = true;
				PN_PERF_CW_PARAM.Visible = false;
				LB_POW_PERF_TITLE.Text = "POWER(Index)";
				visible_dis_pow_target();
			}
			// Runs for both branches so range validity, test text and status bar match the newly
			// chosen scenario.
			check_pow_target_range_valid_ato_mode();
			set_perf_pow_test_text();
			set_config_display_status_bar();
			// The mask and RX2 frequency controls are redrawn only when the power test is the
			// report shown.
			if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER) {
				show_ch_mask_and_rx2_freq_vis_in_perftab();
				change_target_mask_ck(perf.gPERF_POW_ED_TARGET_MASK_VAL);
			}
		}

		private void NUM_PERF_TXPOW_PATH_LOSS_ValueChanged(object sender, EventArgs e) {
			// One path-loss value feeds the certification and user path-loss fields as well, so
			// all three stay equal.
			NUM_CERTI_PATHLOSS.Value = NUM_PERF_TXPOW_PATH_LOSS.Value;
			NUM_PERF_USER_PATH_LOSS.Value = NUM_PERF_TXPOW_PATH_LOSS.Value;
			save_prv_perf_params();
		}

		private void CB_PERF_TXPOW_DR_SelectedIndexChanged(object sender, EventArgs e) {
			// Acts only when gForbid_region_idx is 0 and the power test is the selected report;
			// the chosen data rate is copied to the shared clicked-DR label before the channel
			// mask is rebuilt for it.
			if (rwc.gForbid_region_idx == 0 && perf.gPerfTestReportSel == perf.TEST_PERF_POWER) {
				gLB_CLICKED_DR.Text = CB_PERF_TXPOW_DR.Text;
				save_ul_dr_selected_index(CB_PERF_TXPOW_DR);
				show_ch_mask_ato_dr();
			}
		}

		private void NUM_PERF_TXPOW_PKT_ValueChanged(object sender, EventArgs e) {
			save_prv_perf_params();
		}

		private void LB_PERF_PARAM_P_START_TITLE_MouseDoubleClick(object sender, MouseEventArgs e) {
			if (rwc.gAtest_flag == 0) {
				// Setting gOpeningDutDataflag makes handlers that test it skip per-field checks
				// and saves during the bulk write; the whole set is saved and checked once
				// afterwards, then the flag is cleared.
				rwc.gOpeningDutDataflag = 1;
				// Starts at index 1 because index 0 is the DR0 source value being copied to every
				// row up to IDX_END_OF_RX1.
				for (int i = 1; i < perf.IDX_END_OF_RX1; i++) {
					set_decimal_val(perf.PerfPerStartVal[i], NUM_PERF_SENS_POW_START_DR0.Value);
				}
				save_prv_perf_params();
				// Stop values are recomputed from the new start values before the limits are
				// checked against them.
				change_sens_pow_stop_values();
				check_invalid_sens_cri_range_all();
				rwc.gOpeningDutDataflag = 0;
			}
		}

		private void LB_PERF_PARAM_P_CRI_TITLE_MouseDoubleClick(object sender, MouseEventArgs e) {
			if (rwc.gAtest_flag == 0) {
				rwc.gOpeningDutDataflag = 1;
				// Copies the DR0 limit to every row up to IDX_END_OF_RX1 while the bulk flag
				// suppresses per-field handling.
				for (int i = 1; i < perf.IDX_END_OF_RX1; i++) {
					perf.PerfPerCriVal[i].Value = NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
				}
				rwc.gOpeningDutDataflag = 0;
			}
			// Saving and checking sit outside the automatic-test guard, so they run even when no
			// values were copied.
			save_prv_perf_params();
			check_invalid_sens_cri_range_all();
		}

		void set_ck_per_all_checked() {
			for (int i = 0; i < perf.gCkPerGraph.Length; i++) {
				perf.gCkPerGraph[i].Checked = true;
			}
		}

		/// <summary>
		/// Fills the graph checkbox table: slots 0 to 9 and 10 to 19 hold the same ten DR
		/// checkboxes, so one checkbox stands for the same DR in both halves.
		/// </summary>
		void set_ck_per_graph() {
			int i = 0;
			perf.gCkPerGraph[i++] = CK_GRH_DR0; perf.gCkPerGraph[i++] = CK_GRH_DR1; perf.gCkPerGraph[i++] = CK_GRH_DR2; perf.gCkPerGraph[i++] = CK_GRH_DR3; perf.gCkPerGraph[i++] = CK_GRH_DR4;
			perf.gCkPerGraph[i++] = CK_GRH_DR5; perf.gCkPerGraph[i++] = CK_GRH_DR6; perf.gCkPerGraph[i++] = CK_GRH_DR7; perf.gCkPerGraph[i++] = CK_GRH_DR8; perf.gCkPerGraph[i++] = CK_GRH_DR9;
			perf.gCkPerGraph[i++] = CK_GRH_DR0; perf.gCkPerGraph[i++] = CK_GRH_DR1; perf.gCkPerGraph[i++] = CK_GRH_DR2; perf.gCkPerGraph[i++] = CK_GRH_DR3; perf.gCkPerGraph[i++] = CK_GRH_DR4;
			perf.gCkPerGraph[i++] = CK_GRH_DR5; perf.gCkPerGraph[i++] = CK_GRH_DR6; perf.gCkPerGraph[i++] = CK_GRH_DR7; perf.gCkPerGraph[i++] = CK_GRH_DR8; perf.gCkPerGraph[i++] = CK_GRH_DR9;
			// Colours the first gMyPen.Length checkboxes with the matching pen, so each checkbox
			// shows its curve's colour; gCkPerGraph must hold at least that many entries.
			for (i = 0; i < gMyPen.Length; i++) {
				perf.gCkPerGraph[i].ForeColor = gMyPen[i].Color;
			}
		}
		
		private void CK_GRH_DR_CheckedChanged(object sender, EventArgs e) {
			if (rwc.gAtest_flag == 0) { refresh_per_graphs(); }
		}

		private void CK_PER_GRAPH_RX1_CheckedChanged(object sender, EventArgs e) {
			// Redraws only when no bulk load, automatic test or command transmission is under way,
			// so the graph is not rebuilt mid-update.
			if (rwc.gOpeningDutDataflag == 0 && rwc.gAtest_flag == 0 && rmt.gTrasmitting_cmd == 0) { refresh_per_graphs(); }
		}

		private void CK_PER_GRAPH_RX2_CheckedChanged(object sender, EventArgs e) {
			if (rwc.gOpeningDutDataflag == 0 && rwc.gAtest_flag == 0 && rmt.gTrasmitting_cmd == 0) { refresh_per_graphs(); }
		}

		private void CK_SHOW_DR_STR_CheckedChanged(object sender, EventArgs e) {
			if (rwc.gOpeningDutDataflag == 0 && rwc.gAtest_flag == 0 && rmt.gTrasmitting_cmd == 0) { refresh_per_graphs(); }
		}

		void zoom_per_graph() {
			// Each stored edge is written only if it lies within the control's Minimum and
			// Maximum, so out-of-range values never reach the control and that edge keeps its
			// current value.
			if ((decimal)perf.gPerGraphXleft <= NUM_GRH_XLEFT.Maximum && (decimal)perf.gPerGraphXleft >= NUM_GRH_XLEFT.Minimum) {
				rwc.Dlg_SetNumVal(NUM_GRH_XLEFT, (decimal)perf.gPerGraphXleft);
			}
			if ((decimal)perf.gPerGraphXRight <= NUM_GRH_XRIGHT.Maximum && (decimal)perf.gPerGraphXRight >= NUM_GRH_XRIGHT.Minimum) {
				rwc.Dlg_SetNumVal(NUM_GRH_XRIGHT, (decimal)perf.gPerGraphXRight);
			}
			if (rwc.gAtest_flag == 0) {refresh_per_graphs();}
		}
		private void BT_FIT_PER_GRAPH_Click(object sender, EventArgs e) { zoom_per_graph(); }
		private void NUM_GRH_XLEFT_ValueChanged(object sender, EventArgs e) {
			// The left edge must stay at least 10 above the right edge; e.g. with right at -120,
			// entering -115 for left is raised to -110. Setting Value here raises this event
			// again, but the condition is then false.
			int offset = 10;
			if (NUM_GRH_XLEFT.Value < NUM_GRH_XRIGHT.Value + offset) {
				NUM_GRH_XLEFT.Value = NUM_GRH_XRIGHT.Value + offset;
			}
			if (rwc.gAtest_flag == 0) {refresh_per_graphs();}
		}
		private void NUM_GRH_XRIGHT_ValueChanged(object sender, EventArgs e) {
			int offset = 10;
			// Mirror rule for the right edge: with left at -20, entering -15 for right is lowered
			// to -30, keeping the 10-unit gap.
			if (NUM_GRH_XRIGHT.Value > NUM_GRH_XLEFT.Value - offset) {
				NUM_GRH_XRIGHT.Value = NUM_GRH_XLEFT.Value - offset;
			}
			if (rwc.gAtest_flag == 0) { refresh_per_graphs(); }
		}

		private void NUM_PERF_PER_SCALE_ValueChanged(object sender, EventArgs e) {
			// Rescaling redraws even during an automatic test; only command transmission blocks
			// it.
			if (rmt.gTrasmitting_cmd == 0) { refresh_per_graphs(); }
		}


		private Boolean check_is_rwc2020_connedted()
		{
			Boolean bRet;
			int temn;
			string query_rx = null;

			// An RWC5021P never reports the companion generator as connected, whatever the
			// instrument answers.
			if(GetText(LB_SERIAL).Contains("RWC5021P"))
			{
				bRet = false;
				goto check_is_conn_exit;
			}
			
			if (rwc.gRWC5020_IsConnected != 1)
			{
				bRet = false;
				goto check_is_conn_exit;
			}

			temn = 2;
			SetText(BT_LBT_INDI, "wait...");
			query_rx = "";
			rwc.Dlg_Enable(BT_LBT_INDI, false);
			Boolean found = false;
			// Makes at most 2 attempts, each a query with timeout 3000 followed by
			// Thread.Sleep(1000) on a miss, including after the last miss. All of this runs on
			// the calling thread, which is the UI thread when reached from a click.
			do
			{
				query_rx = rmt.query_remote_cmd("READ:RWC2020:CONNECTED?", 3000);
				if (query_rx.Contains("YES"))
				{
					found = true;
					break;
				}
				System.Threading.Thread.Sleep(1000);
				temn--;
			} while (temn != 0);

			// On success the indicator button stays disabled; only the failure path enables it
			// again.
			if (found == true)
			{
				SetText(LB_DORRIBEX2010A_STAT, "RWC2020A : CONNECTED");
				LB_DORRIBEX2010A_STAT.BackColor = System.Drawing.Color.PaleGreen;
				rwc.Dlg_SetColor(LB_DORRIBEX2010A_STAT, System.Drawing.Color.Blue);
				BT_LBT_INDI.BackColor = System.Drawing.Color.GreenYellow;
			}
			else if (found == false)
			{
				rwc.Dlg_Enable(BT_LBT_INDI, true);
				SetText(LB_DORRIBEX2010A_STAT, "RWC2020A : NOT CONNECTED");
				LB_DORRIBEX2010A_STAT.BackColor = System.Drawing.Color.Transparent;
				rwc.Dlg_SetColor(LB_DORRIBEX2010A_STAT, System.Drawing.Color.White);
				BT_LBT_INDI.BackColor = System.Drawing.Color.FloralWhite;
				bRet = false;
				goto check_is_conn_exit;
			}
			SetText(BT_LBT_INDI, "RWC2020A");
			bRet = true;

check_is_conn_exit:
			return bRet;
		}
		
		/// <summary>
		/// This re-polls the connection on every call, so it can block for the full polling time.
		/// RF output is switched only when the poll succeeds.
		/// </summary>
		private void enable_dorribex2020a()
		{
			if (check_is_rwc2020_connedted() == true)
			{
				rmt.query_remote_cmd("CONF:RWC2020:RF_OUT ON", 3000);
			}
		}

		private void disable_dorribex2020a()
		{
			if (check_is_rwc2020_connedted() == true)
			{
				rmt.query_remote_cmd("CONF:RWC2020:RF_OUT OFF", 3000);
			}
		}

		/// <summary>
		/// Text matching none of the levels leaves the current background colour unchanged.
		/// </summary>
		private void set_lbt_ch_color(ComboBox CB)
		{
			if (CB.Text.Equals("+5"))
			{
				Color color = Color.OrangeRed;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("+4"))
			{
				Color color = Color.Tomato;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("+3"))
			{
				Color color = Color.Salmon;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("+2"))
			{
				Color color = Color.Orange;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("+1"))
			{
				Color color = Color.NavajoWhite;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("0"))
			{
				Color color = Color.Linen;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("-1"))
			{
				Color color = Color.LightCyan;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("-2"))
			{
				Color color = Color.PowderBlue;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("-3"))
			{
				Color color = Color.LightSkyBlue;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("-4"))
			{
				Color color = Color.SkyBlue;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("-5"))
			{
				Color color = Color.DeepSkyBlue;
				CB.BackColor = color;
			}
			if (CB.Text.Equals("OFF"))
			{
				Color color = Color.Gray;
				CB.BackColor = color;
			}
		}

		private void BT_LBT_INDI_Click(object sender, EventArgs e) {
			check_is_rwc2020_connedted();
		}

		private void CB_LBT_TEST_1_CH00_SelectedIndexChanged(object sender, EventArgs e) {
			set_lbt_ch_color((ComboBox)sender);
		}

		private void LB_LBT_CH_MODE_TITLE_Click(object sender, EventArgs e) {
			if (rwc.gAtest_flag == 0) {
				// The chosen LBT mode is stored in perf.gCurLbtTestSel before the auto parameters
				// for it are applied.
				perf.gCurLbtTestSel = perf.UTIL_LBT_CHANN_MODE_TEST_IDX;
				set_perf_lbt_auto_params(perf.gCurLbtTestSel);
			}
		}

		private void LB_LBT_BURST_MODE_TITLE_Click(object sender, EventArgs e) {
			if (rwc.gAtest_flag == 0) {
				perf.gCurLbtTestSel = perf.UTIL_LBT_BURST_MODE_TEST_IDX;
				set_perf_lbt_auto_params(perf.gCurLbtTestSel);
			}
		}


		private void NUM_LBT_NORMAL_POW_ValueChanged(object sender, EventArgs e) {
			// Picks the burst picture by comparing normal power against burst power; equal powers
			// use the first image.
			if (NUM_LBT_NORMAL_POW.Value > NUM_LBT_BURST_POW.Value) {
				change_pn_img_to(PN_LBT_BURST_PIC, img_lbt_burst2);
			} else {
				change_pn_img_to(PN_LBT_BURST_PIC, img_lbt_burst1);
			}
		}


		private void BT_SKIP_GW_AUTO_SENS_Click(object sender, EventArgs e) {
			// Has effect only while an automatic test runs; it sets perf.gSkipGWtest_per_item to 1
			// and relabels the button, leaving the actual skip to the code that reads that flag.
			if (rwc.gAtest_flag == 1) {
				BT_SKIP_GW_AUTO_SENS.Text = "Skipping..";
				perf.gSkipGWtest_per_item = 1;//skip
			}
		}
		private void BT_RESET_RXPK_CNT_Click(object sender, EventArgs e) {
			// The received-packet counter can be reset only while no automatic test is running.
			if (rwc.gAtest_flag == 0) {
				perf.gRxpkCnt = 0;
				BT_RESET_RXPK_CNT.Text = "RxPk Cnt=0";
			}
		}


		/// <summary>
		/// Keeps the second AGC selector on the same index as this one.
		/// </summary>
		private void CB_NRT_RX_AGC_SelectedIndexChanged(object sender, EventArgs e) { CB_RX_AGC.SelectedIndex = CB_NRT_RX_AGC.SelectedIndex; }

		void disp_init_g_text(string Equip, ComboBox myCB, Label myLB) {
			// For 5020B or 5020M equipment the text "LOWER" is tested before "LOW", since any text
			// containing "LOWER" also contains "LOW" and would get the wrong range.
			if (Equip.Contains("5020B") || Equip.Contains("5020M")) {
				if (myCB.Text.Contains("LOWER")) { myLB.Text = "Over +10dBm"; }
				else if (myCB.Text.Contains("LOW")) { myLB.Text = "+10 ~ -15dBm"; }
				else if (myCB.Text.Contains("MEDIUM")) { myLB.Text = "-15 ~ -40dBm"; }
				else if (myCB.Text.Contains("HIGH")) { myLB.Text = "Less -40dBm"; }
			}else {
				// Other equipment has three gain levels with different thresholds; text matching
				// none of them leaves the label unchanged.
				if (myCB.Text.Contains("LOW")) { myLB.Text = "Over +12dBm"; }
				else if (myCB.Text.Contains("MEDIUM")) { myLB.Text = "+12 ~ -12dBm"; }
				else if (myCB.Text.Contains("HIGH")) { myLB.Text = "Less -12dBm"; }
			}
		}

		private void CB_NRT_INIT_RX_G_SelectedIndexChanged(object sender, EventArgs e) {
			// Mirrors the selection onto the second gain selector, then updates its range label,
			// its parameters and the displayed gain state in that order.
			CB_NST_INIT_RX_G.SelectedIndex = CB_NRT_INIT_RX_G.SelectedIndex;
			disp_init_g_text(LB_DORRIBEX5020x.Text, CB_NST_INIT_RX_G, LB_NST_RX_GAIN);
			changed_nst_params();
			set_cur_rx_gain_stat();
		}

		private void BT_GWT_NRT_DEFAULT_Click(object sender, EventArgs e) { set_gwt_nrt_value_default(); }

		private void LB_GW_AUTO_TX_TABLE_Click(object sender, EventArgs e) {
			// Unlike the other test labels, this one reloads the TX table settings and results
			// even when that test is already selected.
			if (rwc.gAtest_flag == 0) { set_perf_gw_auto_params(perf.PERF_GW_NST_TXPOW_TEST_IDX); read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_TXPOW_TEST_IDX); }
		}

		private void LB_GW_AUTO_RSSI_Click(object sender, EventArgs e) {
			// Switches only when RSSI is not the current test, so a repeat click does not reload
			// the same results.
			if (rwc.gAtest_flag == 0 && perf.gCurGwTestSel != perf.PERF_GW_NST_RSSI_TEST_IDX) { set_perf_gw_auto_params(perf.PERF_GW_NST_RSSI_TEST_IDX); read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_RSSI_TEST_IDX); }
		}

		private void LB_GW_AUTO_SENS_Click(object sender, EventArgs e) {
			if (rwc.gAtest_flag == 0 && perf.gCurGwTestSel != perf.PERF_GW_NST_SENS_TEST_IDX) { set_perf_gw_auto_params(perf.PERF_GW_NST_SENS_TEST_IDX); read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_SENS_TEST_IDX); }
		}

		private void LB_GW_AUTO_FOFS_Click(object sender, EventArgs e) {
			if (rwc.gAtest_flag == 0 && perf.gCurGwTestSel != perf.PERF_GW_NST_FREQ_TOL_TEST_IDX) { set_perf_gw_auto_params(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX); read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX); }
		}

		private void LB_GW_AUTO_CW_INF_Click(object sender, EventArgs e) {
			if (rwc.gAtest_flag == 0 && perf.gCurGwTestSel != perf.PERF_GW_NST_CW_INF_TEST_IDX) { set_perf_gw_auto_params(perf.PERF_GW_NST_CW_INF_TEST_IDX); read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_CW_INF_TEST_IDX);}
		}

		private void CB_GWT_NRT_US_SUBBD_SelectedIndexChanged(object sender, EventArgs e) {
			// The frequencies shown are first saved under the old sub-band index, then the index
			// is updated and the new sub-band's values are read, so switching never loses edits.
			save_gwt_nrt_freq_values(perf.gCurGwTestSel, perf.gGwtNrtUsSbIndex);
			perf.gGwtNrtUsSbIndex = CB_GWT_NRT_US_SUBBD.SelectedIndex;
			read_gwt_nrt_freq_values(perf.gCurGwTestSel, perf.gGwtNrtUsSbIndex);
		}

		/// <summary>
		/// Returns the last power of the table; e.g. start -10, step 2, count 5 gives -10 + 2*4 =
		/// -2. A count of 0 gives start minus step.
		/// </summary>
		string gw_atuo_tx_pow_table_stop(int start,int step,int num) {
			return (start + step * (num - 1)).ToString();
		}


		private void NUM_GW_AUTO_TX_POW_START_ValueChanged(object sender, EventArgs e) {
			// Each of the three inputs recomputes the stop text from all three current values.
			TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)NUM_GW_AUTO_TX_POW_START.Value, (int)NUM_GW_AUTO_TX_POW_STEP.Value, (int)NUM_GW_AUTO_TX_POW_NUMS.Value);
		}

		private void NUM_GW_AUTO_TX_POW_STEP_ValueChanged(object sender, EventArgs e) {
			TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)NUM_GW_AUTO_TX_POW_START.Value, (int)NUM_GW_AUTO_TX_POW_STEP.Value, (int)NUM_GW_AUTO_TX_POW_NUMS.Value);
		}

		private void NUM_GW_AUTO_TX_POW_NUMS_ValueChanged(object sender, EventArgs e) {
			TB_GW_AUTO_TX_POW_STOP.Text = gw_atuo_tx_pow_table_stop((int)NUM_GW_AUTO_TX_POW_START.Value, (int)NUM_GW_AUTO_TX_POW_STEP.Value, (int)NUM_GW_AUTO_TX_POW_NUMS.Value);
		}

		private void NUM_GW_TX_POW_TABLE_PKT_ValueChanged(object sender, EventArgs e) {
		}

		private void open_cw_freq_spec() {
			// Nothing is loaded unless the project is valid; a failure to open the file is
			// swallowed and the reads below then work on whatever the ini object holds.
			if (!IF_PRJ_VALID()) { return; }
			string freq_str = ""; string freq_spec_str = "";
			int bad_flag = 0;int str_valid = 1;
			double v_td = 0; double d_td = 0;
			var getIni = new ini();
			try { getIni.INIFile(CW_INF_FRQ_FNAME_STR()); } catch (Exception) { }
			int nums = getIni.IniReadValue("CW_TEST_F_INFO", "NUM_FREQ", 0);
			// A NUM_FREQ of 0 sets bad_flag, so the grid, count and table are all left as they
			// were.
			if (nums == 0) { bad_flag = 1; nums = 17; }
			if (bad_flag == 0) {
				// The grid is cleared only on a good read, then refilled with one row per entry
				// that parses.
				if (DGRID_CW_FREQ.RowCount > 0) { DGRID_CW_FREQ.Rows.Clear(); }
				NUM_CW_INF_FREQ_NUMBER.Value = nums;
				for (int i = 0; i < nums; i++) {
					freq_str = getIni.IniReadValue("CW_TEST_F_INFO", "FREQ_" + i.ToString(), "");
					freq_spec_str = getIni.IniReadValue("CW_TEST_F_INFO", "SPEC_" + i.ToString(), "");
					if (freq_str.Length > 0) {
						// Points in the file are replaced by gSepChar before parsing; an entry
						// that fails to parse zeroes its table slot and adds no grid row, and an
						// empty entry is skipped entirely.
						try { double.Parse(freq_str.Replace(".", gSepChar)); double.Parse(freq_spec_str.Replace(".", gSepChar)); str_valid = 1; } catch (Exception) { str_valid = 0; }
						if (str_valid == 1) {
							v_td = double.Parse(freq_str.Replace(".", gSepChar));
							d_td = double.Parse(freq_spec_str.Replace(".", gSepChar));
							// Entry i goes to slot nums-1+i and, except for i = 0, its negated
							// frequency goes to slot nums-1-i, giving 2*nums-1 slots mirrored
							// about the centre. With nums = 3: i=0 fills 2, i=1 fills 3 and 1, i=2
							// fills 4 and 0.
							perf.CW_INF_COND_TESTING[nums - 1 + i, 0] = v_td;
							perf.CW_INF_COND_TESTING[nums - 1 + i, 1] = d_td;
							if (i != 0) {
								perf.CW_INF_COND_TESTING[nums - 1 - i, 0] = -(v_td);
								perf.CW_INF_COND_TESTING[nums - 1 - i, 1] = d_td;
							}
							Object[] values = { freq_str, freq_spec_str };
							DGRID_CW_FREQ.Rows.Add(values);
						}
						else {
							perf.CW_INF_COND_TESTING[nums - 1 + i, 0] = 0; perf.CW_INF_COND_TESTING[nums - 1 + i, 1] = 0;
						}
					}
				}
			}
		}

		/// <summary>
		/// Reloads the table from file each time before the settings panel is shown, so the grid
		/// reflects the file rather than earlier edits.
		/// </summary>
		private void BT_SET_FRERQ_CW_INF_Click(object sender, EventArgs e) { open_cw_freq_spec(); show_panel(PN_PERF_CW_INF_FREQ_SET); }

		private void CK_SHOW_DW_RESULT_TEXT_CheckedChanged(object sender, EventArgs e) {
			if(rwc.gAtest_flag == 0) {
				// Marks the run state idle, then rebuilds the current gateway test view and its
				// results so the text option takes effect.
				rwc.gRunStat = rwc.IDLE;
				set_perf_gw_auto_params(perf.gCurGwTestSel);
				read_perf_gw_nrt_test_result_from_file(perf.gCurGwTestSel);
			}
		}

		private void CK_SHOW_GW_PKTS_CheckedChanged(object sender, EventArgs e) {
			// Shows or hides the packet monitor panel to follow the checkbox.
			if (CK_SHOW_GW_PKTS.Checked) { show_panel(PN_JSON_MON); } else { hide_panel(PN_JSON_MON); }
		}

	}
}
