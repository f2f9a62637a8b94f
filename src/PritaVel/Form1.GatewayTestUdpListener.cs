/*
 * Runs the gateway automated test and the UDP listener that supplies it with uplink statistics.
 * The Start button checks the selections, the license and the gateway IP, sets shared flags and
 * launches Run_LoraGwAutoThread on a worker thread. That thread steps through the test item
 * indexes, sets the tester's mode for each item and calls each selected measurement routine.
 * Meanwhile listen_gw_eth runs on its own background thread: it receives the gateway's
 * packet-forwarder datagrams, acknowledges PUSH_DATA and PULL_DATA, parses rxpk JSON, and adds
 * packet counts and linear RSSI/SNR minimum, maximum and sum to shared perf fields. The threads
 * and the UI coordinate only through shared flags such as gAtest_flag, gTrasmitting_cmd and
 * gStopListenProc.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net.Sockets;
using myJsonCtrl;
using Newtonsoft.Json;


namespace PritaVel
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Worker-thread body started by the Start button. It makes one pass over all test item
		/// indexes, and an index runs only if it matches a known item and that category's checkbox
		/// is ticked. Clearing gAtest_flag from the UI stops the pass before the next index, not
		/// inside a running measurement. The cleanup after the loop runs both after normal
		/// completion and after a stop.
		/// </summary>
		private void Run_LoraGwAutoThread()
		{
			SetText(LB_GWT_MON_STR, "...");
			dorribex.Dlg_Enable(PN_GWT_NRT_FREQS, false);
			dorribex.Dlg_Enable(PN_GWT_NRT_RESULT_CK_BOX, false);
			dorribex.Dlg_Enable(PN_GWT_NRT_PLOSS, false);
			dorribex.Dlg_Enable(NUM_GW_TX_INTV, false);
			dorribex.gAtest_flag = 1;
			dorribex.gRunStat = dorribex.RUNNING_GW_AUTO_TEST;
			dorribex.Dlg_Enable(TAB_GW_NRT, false);
			set_test_begin_time("PERF_NREG");

			// The path loss is sent with the local decimal separator replaced by a dot, so 12,5 on
			// a comma locale is sent as 12.5.
			rmt.query_remote_cmd("CONF:RF:PATH_LOSS "+NUM_GW_WANT_PLOSS.Value.ToString().Replace(gSepChar, "."));

			for (int gw_nrt_item_idx = 0; gw_nrt_item_idx < perf.NUM_GW_TEST_ITEMS; gw_nrt_item_idx++)
			{
				// This is called at the start of every item, before the stop check.
				enable_gw_ip_port();
				if (dorribex.gAtest_flag == 0)
					break;
				else
				{
					// Transmit-power test: the tester is put in its receive mode because here the
					// gateway transmits. The receive settings are sent only after a 3000 ms pause
					// that follows the mode change, and the counter label switches to the
					// transmit-packet form.
					if (gw_nrt_item_idx == perf.PERF_GW_NST_TXPOW_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_TX_OUT_TEST))
					{
						rmt.query_remote_cmd("CONF:TESTER_MODE NST_RX");
						Thread.Sleep(3000);
						rmt.query_remote_cmd("CONF:NST:RX:RX_POLARITY NORMAL");
						rmt.query_remote_cmd("CONF:NST:RX:CR CRC");
						rmt.query_remote_cmd("CONF:RF:SYSCLK_OFFSET 0");
						SetText(BT_RESET_RXPK_CNT, "TxPk Cnt=0");
					}
					else if ((gw_nrt_item_idx == perf.PERF_GW_NST_RSSI_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_RSSI_TEST))
						|| (gw_nrt_item_idx == perf.PERF_GW_NST_SENS_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_SENS_TEST))
						|| (gw_nrt_item_idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_FREQ_TOL_TEST))
						|| (gw_nrt_item_idx == perf.PERF_GW_NST_CW_INF_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_CW_INF_TEST)))
					{
						// The RSSI, sensitivity, frequency-tolerance and interference tests all
						// put the tester in transmit mode with LoRa modulation and coding rate
						// 4/5, so the gateway receives. The counter label switches to received
						// packets, which listen_gw_eth updates.
						rmt.query_remote_cmd("CONF:TESTER_MODE NST_TX");
						rmt.query_remote_cmd("CONF:NST:TX:TX_POLARITY NORMAL");
						rmt.query_remote_cmd("CONF:NST:TX:CR 4_5");
						rmt.query_remote_cmd("CONF:NST:TX:MODULATION LORA");
						SetText(BT_RESET_RXPK_CNT, "RxPk Cnt=0");
					}

					myDebug_msg("itering=" + gw_nrt_item_idx.ToString());
					// Each block below follows the same order: set the interference source state,
					// load the item parameters, append " - Testing" to the label, recolor it, run
					// the measurement on this thread, then remove the marker and recolor again.
					if (gw_nrt_item_idx == perf.PERF_GW_NST_TXPOW_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_TX_OUT_TEST))
					{
						disable_dorribex2020a();
						set_perf_gw_auto_params(gw_nrt_item_idx);
						SetText(LB_GW_AUTO_TX_TABLE, GetText(LB_GW_AUTO_TX_TABLE) + " - Testing");
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
						let_resize_do();
						do_perf_gwt_nrt_tx_tbl_test();
						// This removes the marker: "TX - Testing" becomes "TX - " after the first
						// Replace and "TX" after the second, and the last two collapse doubled
						// spaces.
						SetText(LB_GW_AUTO_TX_TABLE, GetText(LB_GW_AUTO_TX_TABLE).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
					}
					if (gw_nrt_item_idx == perf.PERF_GW_NST_RSSI_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_RSSI_TEST))
					{
						disable_dorribex2020a();
						set_perf_gw_auto_params(gw_nrt_item_idx);
						SetText(LB_GW_AUTO_RSSI, GetText(LB_GW_AUTO_RSSI) + " - Testing");
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
						let_resize_do();
						do_perf_gwt_nrt_per_rssi_test();
						SetText(LB_GW_AUTO_RSSI, GetText(LB_GW_AUTO_RSSI).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
					}
					if (gw_nrt_item_idx == perf.PERF_GW_NST_SENS_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_SENS_TEST))
					{
						disable_dorribex2020a();
						set_perf_gw_auto_params(gw_nrt_item_idx);
						SetText(LB_GW_AUTO_SENS, GetText(LB_GW_AUTO_SENS) + " - Testing");
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
						let_resize_do();
						do_perf_gwt_nrt_sens_test();
						SetText(LB_GW_AUTO_SENS, GetText(LB_GW_AUTO_SENS).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
					}
					if (gw_nrt_item_idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_FREQ_TOL_TEST))
					{
						disable_dorribex2020a();
						set_perf_gw_auto_params(gw_nrt_item_idx);
						SetText(LB_GW_AUTO_FOFS, GetText(LB_GW_AUTO_FOFS) + " - Testing");
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
						let_resize_do();
						do_perf_gwt_nrt_freq_tol_test();
						// The system-clock offset goes back to zero after the frequency-tolerance
						// test, matching the reset done before the transmit-power test.
						rmt.query_remote_cmd("CONF:RF:SYSCLK_OFFSET 0");
						SetText(LB_GW_AUTO_FOFS, GetText(LB_GW_AUTO_FOFS).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
					}
					if (gw_nrt_item_idx == perf.PERF_GW_NST_CW_INF_TEST_IDX && dorribex.Dlg_GetCkChk(CK_UTIL_GW_CW_INF_TEST))
					{
						// Only the interference item enables the external interference source;
						// every other item disables it first.
						enable_dorribex2020a();
						set_perf_gw_auto_params(gw_nrt_item_idx);
						SetText(LB_GW_AUTO_CW_INF, GetText(LB_GW_AUTO_CW_INF) + " - Testing");
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
						let_resize_do();
						do_perf_gwt_nrt_cw_inf_test();
						SetText(LB_GW_AUTO_CW_INF, GetText(LB_GW_AUTO_CW_INF).Replace("Testing", "").Replace(" - ", "").Replace("  ", "").Replace("  ", ""));
						set_gw_nrt_test_test_color(gw_nrt_item_idx);
					}
					// Both arrays get the current item's elapsed time for every index reached,
					// whether or not that item was selected and run.
					perf.PERF_ITEM_TEST_NON_REG[gw_nrt_item_idx] = dorribex.gCurrItemElpsTime;
					perf.PERF_ITEM_TESTED_NON_REG[gw_nrt_item_idx] = dorribex.gCurrItemElpsTime;
				}
			}
			// Cleanup order: mark the test finished, stop the timer, restore idle flags and the
			// button caption through set_gwt_nrt_bt_en, re-enable the controls, restore the
			// decimal symbol, then reload the results for the selected test and redraw the graph.
			set_test_finish_time("PERF_NREG");
			dorribex.LORA_TEST_DONE_FLAG[PERF_GWNR_TEST_IDX] = (int)dorribex.TEST_FINISH_STS.TESTED;
			stop_timer_total_test_time();
			set_gwt_nrt_bt_en();
			// Failures while changing the button image or hiding the counter are ignored, so the
			// rest of the cleanup still runs.
			try
			{
				system_change_bt_img_to(BT_RUN_GW_AUTO_TEST, img_btn_run);
				dorribex.gTimer_stop_mon_flag = 0;
				dorribex.Dlg_Visible(BT_RESET_RXPK_CNT, false);
			}
			catch (Exception)
			{
			}
			gui_enable_all_buttons();
			dorribex.Dlg_Enable(PN_GWT_NRT_FREQS, true);
			dorribex.Dlg_Enable(PN_GWT_NRT_RESULT_CK_BOX, true);
			dorribex.Dlg_Enable(PN_GWT_NRT_PLOSS, true);
			dorribex.Dlg_Enable(NUM_GW_TX_INTV, true);
			// This undoes the set_deci_symbol call that the Start button makes before launching
			// this thread.
			reset_deci_symbol();
			read_perf_gw_nrt_test_result_from_file(perf.gCurGwTestSel);
			invalidate_gw_auto_graph();
		}

		/// <summary>
		/// Returns the run button and panels to their idle state. Restoring the "START TEST"
		/// caption is what makes the next click take the Start branch of the click handler.
		/// </summary>
		private void set_gwt_nrt_bt_en()
		{
			SetText(LB_GW_AUTO_STAT, "");
			SetText(BT_RUN_GW_AUTO_TEST, "START TEST");
			dorribex.gAtest_flag = 0;
			dorribex.gProgRunningFlag = 0;
			dorribex.Dlg_Visible(PRG_CREATING_DOC, false);
			dorribex.Dlg_Enable(TAB_GW_NRT, true);
			dorribex.Dlg_Enable(BT_RUN_GW_AUTO_TEST, true);
			dorribex.Dlg_Enable(PN_GWT_NRT_FREQS, true);
			dorribex.Dlg_Enable(PN_GWT_NRT_PLOSS, true);
			dorribex.Dlg_Enable(PN_GWT_NRT_RESULT_CK_BOX, true);
			dorribex.Dlg_Enable(NUM_GW_TX_INTV, true);
		}

		/// <summary>
		/// Handles both Start and Stop, chosen by the button caption.
		/// </summary>
		private void BT_RUN_GW_AUTO_TEST_Click(object sender, EventArgs e)
		{
			// While the display thread flag is set, a wait popup is shown and nothing else
			// happens.
			if (dorribex.gDisp_thread_flag == 1)
			{
				popup_wait_win();
				return;
			}
			close_my_popup();
			SetText(TB_STATUS, "");
			if (check_connection_valid_proj() == -1)
				return;
			// The interference test needs the external source to be connected; this is checked
			// only when starting.
			if (GetText(BT_RUN_GW_AUTO_TEST) == "START TEST")
			{
				if (CK_UTIL_GW_CW_INF_TEST.Checked)
				{
					if (check_is_rwc2020_connedted() == false)
					{
						MessageBox.Show("In order to test interference\nDORRIBEX2020A must be connected\nCheck it again");
						return;
					}
				}
			}

			// These lines run on every click, including Stop, so the total elapsed-time counter
			// also restarts at zero then.
			richTextBox1.BringToFront();
			dorribex.gTotalElpsTime = 0;
			dorribex.gTotalTimeEn = 1;
			int i_testing = 0;
			string s_testing = "";
			if (GetText(BT_RUN_GW_AUTO_TEST) == "START TEST")
			{
				// A white IP-config button means no gateway address has been set up, so the IP
				// panel is shown instead of starting.
				if (BT_GW_IP_CONFIG.BackColor == Color.White)
				{
					MessageBox.Show("Setup GW IP Please");
					PN_GW_IP_CFG.Visible = true;
					return;
				}
				else
				{
					// ck_band_lic returns 0 when licensed. A return of 1 reports the 400 MHz
					// option as missing, and any other nonzero value reports the 900 MHz option.
					int lic_err = ck_band_lic();
					if (lic_err != 0)
					{
						MessageBox.Show("No BAND Option license(" + ((lic_err == 1) ? "400 MHz)" : "900 MHz)"));
						return;
					}
				}
				if (!CK_UTIL_GW_TX_OUT_TEST.Checked &&
					!CK_UTIL_GW_RSSI_TEST.Checked &&
					!CK_UTIL_GW_SENS_TEST.Checked &&
					!CK_UTIL_GW_FREQ_TOL_TEST.Checked &&
					!CK_UTIL_GW_CW_INF_TEST.Checked)
				{
					MessageBox.Show("At least ONE test category must be selected");
					return;
				}
				// Counts the frequency/SF checkboxes that are both visible and checked; a hidden
				// checkbox doesn't count even if it is checked.
				int at_least_one_check_box = 0;
				for (int f_chk = 0; f_chk < perf.GW_AUTO_NUM_FREQ; f_chk++)
				{
					for (int s_chk = 0; s_chk < perf.GW_AUTO_NUM_SF; s_chk++)
					{
						if (perf.CkGwtNrtFreqSf_TRx[f_chk, s_chk].Visible == true && perf.CkGwtNrtFreqSf_TRx[f_chk, s_chk].Checked == true)
						{
							at_least_one_check_box++;
						}
					}
				}
				if (at_least_one_check_box == 0)
				{
					MessageBox.Show("At least ONE test item (SFx) must be selected");
					return;
				}
				// A result label whose text color is not black counts as already tested, and each
				// such selected item is listed. For example, two items give "\n[A]\n[B]\nare
				// already tested…", and a single item gives "is".
				if (CK_UTIL_GW_TX_OUT_TEST.Checked && LB_GW_AUTO_TX_TABLE.ForeColor != Color.Black)
				{
					s_testing = s_testing + "\n[" + LB_GW_AUTO_TX_TABLE.Text + "]";
					i_testing++;
				}
				if (CK_UTIL_GW_RSSI_TEST.Checked && LB_GW_AUTO_RSSI.ForeColor != Color.Black)
				{
					s_testing = s_testing + "\n[" + LB_GW_AUTO_RSSI.Text + "]";
					i_testing++;
				}
				if (CK_UTIL_GW_SENS_TEST.Checked && LB_GW_AUTO_SENS.ForeColor != Color.Black)
				{
					s_testing = s_testing + "\n[" + LB_GW_AUTO_SENS.Text + "]";
					i_testing++;
				}
				if (CK_UTIL_GW_FREQ_TOL_TEST.Checked && LB_GW_AUTO_FOFS.ForeColor != Color.Black)
				{
					s_testing = s_testing + "\n[" + LB_GW_AUTO_FOFS.Text + "]";
					i_testing++;
				}
				if (CK_UTIL_GW_CW_INF_TEST.Checked && LB_GW_AUTO_CW_INF.ForeColor != Color.Black)
				{
					s_testing = s_testing + "\n[" + LB_GW_AUTO_CW_INF.Text + "]";
					i_testing++;
				}
				if (s_testing.Length != 0)
				{
					s_testing = s_testing + "\n";
					if (i_testing == 1)
						s_testing = s_testing + "is ";
					else
						s_testing = s_testing + "are ";
					s_testing = s_testing + "already tested\nIf you continue, tested item result is going to be overwritten.\nDo you want to continue to test?";
					if (MessageBox.Show(s_testing, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return;
					}
				}

				// The listener run flag is cleared here; listen_gw_eth sets it back to 1 on its
				// next loop pass.
				dorribex.gSockLister_run_flag = 0;

				if (BT_GW_IP_CONFIG.BackColor == Color.White)
				{
					MessageBox.Show("Setup GW IP Please");
					PN_GW_IP_CFG.Visible = true;
					return;
				}
				
				// JSON mode is switched on in the tester only when gRWC5020_IsConnected is 1.
				if(dorribex.gRWC5020_IsConnected == 1)
				{
					rmt.query_remote_cmd("CONF:PROTOCOL:JSON_MODE ON");
				}
				
				dorribex.gRunStat = dorribex.RUNNING_GW_AUTO_TEST;
				dorribex.gProgRunningFlag = 1;
				dorribex.gAtest_flag = 1;
				BT_RUN_GW_AUTO_TEST.Text = "STOP TEST";
				system_change_bt_img_to(BT_RUN_GW_AUTO_TEST, img_btn_stop);
				// The button is disabled here; set_gwt_nrt_bt_en enables it again when the worker
				// finishes.
				dorribex.Dlg_Enable(BT_RUN_GW_AUTO_TEST, false);
				BT_RESET_RXPK_CNT.Visible = true;
				gui_disable_buttons_4_run_perf();
				begin_timer_total_test_time();
				// Paired with reset_deci_symbol at the end of the worker thread.
				set_deci_symbol();
				thr_auto_gwnrt = new Thread(Run_LoraGwAutoThread);
				thr_auto_gwnrt.Start();
				timer_stop_mon.Start();
			}
			else if (BT_RUN_GW_AUTO_TEST.Text == "STOP TEST")
			{
				// Stop only clears the run flags. The worker finishes its current measurement and
				// exits at the next item check, and its cleanup restores "START TEST". Until then
				// the caption is "   Waiting", which matches neither branch, so further clicks
				// only reset the elapsed-time counters.
				dorribex.gRunStat = dorribex.RUNNING_GW_AUTO_TEST;
				dorribex.gProgRunningFlag = 0;
				dorribex.gAtest_flag = 0;
				dorribex.Dlg_Enable(BT_RUN_GW_AUTO_TEST, false);
				BT_RUN_GW_AUTO_TEST.Text = "   Waiting";
				dorribex.Dlg_Enable(BT_RUN_GW_AUTO_TEST, true);
				dorribex.Dlg_Enable(PN_GWT_NRT_RESULT_CK_BOX, true);
				dorribex.Dlg_Enable(PN_GWT_NRT_PLOSS, true);
				dorribex.Dlg_Enable(NUM_GW_TX_INTV, true);
			}
		}

		/// <summary>
		/// Listener loop for the gateway's UDP packet-forwarder traffic. It runs on the background
		/// thread started by listen_eth_thread_start. Each pass does the exit checks; then, while
		/// no command transmission is flagged, it makes one blocking receive, classifies the
		/// header, sends an acknowledgment, and for data from the configured gateway IP parses the
		/// JSON into the shared packet count and statistics.
		/// </summary>
		private void listen_gw_eth()
		{
			int rsp = 0;
			int rspLeng = 0;
			int sock_flag_none = 0;
			string s = "";
			string txt="";
			string x = "";
			double rssi_lin = 0.0;
			double snr_lin = 0.0;
			// New 2048-byte buffers are created each time the listener starts. Every Receive
			// replaces the receive buffer, so only the transmit buffer keeps this size.
			rmt.gGwTxDat = new byte[2048];
			rmt.gGwRxDat = new byte[2048];
			// retFlag 1 means the current datagram goes on to JSON parsing; a receive error, a
			// short packet or an identifier that isn't a data message clears it.
			int retFlag = 1;
			int thr_itr = 0;
			while (true)
			{
				dorribex.gSockLister_run_flag = 1;
				thr_itr++;
				// There are two exits: gStopListenProc leaves with the stopped button state, and
				// unchecking CK_GW_CTRL first closes the socket.
				if (dorribex.gStopListenProc == 1)
				{
					dorribex.gSockLister_run_flag = 0;
					set_listen_eth_btn_stopped();
					break;
				}
				if(CK_GW_CTRL.Checked == false)
				{
					rmt.myListener.Close();
					set_listen_eth_btn_stopped();
					dorribex.gSockLister_run_flag = 0;
					break;
				}
				// While gTrasmitting_cmd is set, no receive is attempted and each pass only sleeps
				// 10 ms.
				if (rmt.gTrasmitting_cmd == 0)
				{
					int rxLeng = 0;
					dorribex.gSockLister_run_flag = 1;
					retFlag = 1;
					if (!CK_GW_CTRL.Checked)
					{
						dorribex.gSockLister_run_flag = 0;
						dorribex.gStopListenProc = 1;
						set_listen_eth_btn_stopped();
						break;
					}
					else
					{
						if (rmt.gTrasmitting_cmd != 1)
						{
							try
							{
								try
								{
									Array.Clear(rmt.gGwRxDat, 0, rmt.gGwRxDat.Length);
								}
								catch
								{

								}
								try
								{
									rsp = 0;
									rspLeng = 0;
									// Blocks until a datagram arrives; a closed socket or any
									// other receive error is caught and skips the rest of the
									// receive handling.
									rmt.gGwRxDat = rmt.myListener.Receive(ref rmt.GwAnyIpEndPoint);
									rxLeng = rmt.gGwRxDat.Length;
								}
								catch (Exception)
								{
									retFlag = 0;
								}
								if (retFlag == 1)
								{
									// Packet-forwarder header: byte 0 is the protocol version,
									// bytes 1-2 the token and byte 3 the identifier. Datagrams
									// shorter than 4 bytes are dropped.
									if (rxLeng >= 4)
									{
										try
										{
											// Remembers version 1 or 2 for the acknowledgment; any
											// other value leaves the earlier value in
											// sock_flag_none.
											if(rmt.gGwRxDat[0] == 1)
												sock_flag_none = 1;
											else if(rmt.gGwRxDat[0] == 2)
												sock_flag_none = 2;
											
											// Unknown identifiers clear retFlag; for PULL_DATA,
											// the sender's port is stored in gGwPullPort.
											if(rmt.gGwRxDat[3] != rmt.GW_PUSH_DATA_ID & rmt.gGwRxDat[3] != rmt.GW_PUSH_ACK_ID)
											{
												if (rmt.gGwRxDat[3] == rmt.GW_PULL_DATA_ID)
												{
													rmt.gGwPullPort = rmt.GwAnyIpEndPoint.Port;
												}
												else if(rmt.gGwRxDat[3] != rmt.GW_PULL_RESP_ID & rmt.gGwRxDat[3] != rmt.GW_PULL_ACK_ID)
												{
													retFlag = 0;
												}
											}
											if (rmt.gGwRxDat[3] == rmt.GW_PUSH_DATA_ID)
											{
												try
												{
													// PUSH_DATA JSON starts after 12 bytes, the 4-byte
													// header plus the 8-byte gateway identifier. The
													// copy must leave room for a terminating 0, so a
													// payload of gGwRsp.Length bytes or more is dropped.
													// For example, a 200-byte datagram copies 188 bytes
													// and writes 0 at index 188.
													if (rmt.gGwRxDat.Length - 12 >= rmt.gGwRsp.Length)
													{
														retFlag = 0;
													}
													else
													{
														for (rsp = 0; rsp < rmt.gGwRxDat.Length - 12; rsp++)
														{	// header is removed
															rmt.gGwRsp[rsp] = rmt.gGwRxDat[rsp + 12];
														}
														rmt.gGwRsp[rsp] = 0;
														rspLeng = rsp;
													}
												}
												catch (Exception)
												{
													retFlag = 0;
												}
											}
											else if (rmt.gGwRxDat[3] == rmt.GW_PULL_DATA_ID)
											{
												try
												{
													// PULL_DATA strips only the 4-byte header, so the
													// gateway identifier stays in gGwRsp.
													if (rmt.gGwRxDat.Length - 4 >= rmt.gGwRsp.Length)
													{
														retFlag = 0;
													}
													else
													{
														for (rsp = 0; rsp < rmt.gGwRxDat.Length - 4; rsp++)
														{	// header is removed
															rmt.gGwRsp[rsp] = rmt.gGwRxDat[rsp + 4];
														}
														rmt.gGwRsp[rsp] = 0;
														rspLeng = rsp;
													}
												}
												catch (Exception)
												{
													retFlag = 0;
												}
											}
											else
											{											
												// Acknowledgments and PULL_RESP carry nothing to
												// parse: the response buffer is emptied and parsing
												// is skipped, and s becomes empty because rspLeng
												// stays 0.
												try
												{
													rmt.gGwRsp[0] = 0;
													retFlag = 0;
												}
												catch (Exception)
												{
													retFlag = 0;
												}
											}
											s = Encoding.ASCII.GetString(rmt.gGwRsp, 0, rspLeng);
											myDebug_msg("listen_gw_eth() RxLeng=" + rxLeng.ToString() + " RX_STR=" + s);
											if (CK_SHOW_GW_PKTS.Checked)
											{
												// Packets are logged only when a graph panel is
												// visible and a test is running. Datagrams over 20
												// bytes are logged as text and shorter ones by type
												// name.
												if (PN_SENS_VS_POW.Visible == true ||
													PN_PER_VS_POW.Visible == true ||
													PN_SNR_VS_POW.Visible == true ||
													PN_PER_VS_FOFFSET.Visible == true)
												{
													if (rxLeng > 20)
													{
														if (dorribex.gAtest_flag == 1)
														{
															myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, s + "\n");
															myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, "\n");
														}
													}
													else if (rmt.gGwRxDat[3] == rmt.GW_PUSH_DATA_ID)
													{
														if (dorribex.gAtest_flag == 1 && CK_SHOW_GW_PKTS.Checked)
														{
															myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, "Rcvd : PUSH_DATA\n");
														}
													}
													else if (rmt.gGwRxDat[3] == rmt.GW_PUSH_ACK_ID)
													{
														if (dorribex.gAtest_flag == 1 && CK_SHOW_GW_PKTS.Checked)
														{
															myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, "Rcvd : PUSH_ACK\n");
														}
													}
													else if (rmt.gGwRxDat[3] == rmt.GW_PULL_DATA_ID)
													{
														if (dorribex.gAtest_flag == 1 && CK_SHOW_GW_PKTS.Checked)
														{
															myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, "Rcvd : PULL_DATA\n");
														}
													}
													else if (rmt.gGwRxDat[3] == rmt.GW_PULL_RESP_ID)
													{
														if (dorribex.gAtest_flag == 1 && CK_SHOW_GW_PKTS.Checked)
														{
															myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, "Rcvd : PULL_RESP\n");
														}
													}
													else if (rmt.gGwRxDat[3] == rmt.GW_PULL_ACK_ID)
													{
														if (dorribex.gAtest_flag == 1 && CK_SHOW_GW_PKTS.Checked)
														{
															myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, "Rcvd : PULL_ACK\n");
														}
													}
												}
											}
										}
										catch (Exception)
										{
										}
										// Replies with a 4-byte acknowledgment: the remembered
										// version, the received token in bytes 1-2, then PUSH_ACK
										// or PULL_ACK.
										if (rmt.gGwRxDat[3] == rmt.GW_PUSH_DATA_ID || rmt.gGwRxDat[3] == rmt.GW_PULL_DATA_ID)
										{
											rmt.gGwTxDat[0] = (byte)((UInt16)sock_flag_none & 0x00FF);
											rmt.gGwTxDat[1] = (byte)((UInt16)rmt.gGwRxDat[1] & 0x00FF);
											rmt.gGwTxDat[2] = (byte)((UInt16)rmt.gGwRxDat[2] & 0x00FF);
											if (rmt.gGwRxDat[3] == rmt.GW_PUSH_DATA_ID)
											{
												rmt.gGwTxDat[3] = (byte)((UInt16)rmt.GW_PUSH_ACK_ID & 0x00FF);
												x = "Sent : PUSH_ACK\n";
											}
											else if(rmt.gGwRxDat[3]==rmt.GW_PULL_DATA_ID)
											{
												rmt.gGwTxDat[3] = (byte)((UInt16)rmt.GW_PULL_ACK_ID & 0x00FF);
												x = "Sent : PULL_ACK\n";
											}

											// The reply goes to the port the datagram came from,
											// but to the address already stored in GwIpEndPoint,
											// not the sender's address.
											rmt.GwIpEndPoint.Port = rmt.GwAnyIpEndPoint.Port;
											try
											{
												// Send failures are ignored.
												rmt.myListener.Send(rmt.gGwTxDat, 4, rmt.GwIpEndPoint);
												if (dorribex.gAtest_flag == 1 && CK_SHOW_GW_PKTS.Checked)
												{
													myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, x);
												}
											}
											catch { }
										}
									}
									else
									{
										retFlag = 0;
									}
								}
							}
							catch (Exception ex)
							{
								retFlag = 0;
								MessageBox.Show(ex.ToString());
							}
							try
							{
								if (retFlag == 1)
								{

									myDebug_msg("\n\n----listen_gw_eth() Trying to get JSON msg--------\n\n");
									// JSON is parsed only for datagrams whose source address text
									// equals the DUT gateway IP box exactly.
									if (rmt.GwAnyIpEndPoint.Address.ToString().Equals(TB_DUT_GW_IP.Text))
									{
										try
										{
											txt = s.Trim();
										}
										catch (Exception)
										{
											txt = "";
										}
										try
										{
											// Texts of 20 characters or fewer are ignored.
											// Messages containing "rxpk" are handled as uplinks,
											// and others containing "stat" as status reports.
											if (txt.Length > 20)
											{
												int j_start = 0;
												if (txt.Contains("rxpk"))
												{
													// Drops anything after the first "}]}" that closes
													// the rxpk array, so {"rxpk":[{…}]}xyz keeps
													// {"rxpk":[{…}]}.
													if (txt.Contains("}]}"))
													{
														j_start = txt.IndexOf("}]}");
														txt = txt.Substring(0, j_start + 3);
														
													}
													int j = 0;
													try
                                                    {
														// If deserializing fails, UpStrData stays null; the
														// next access to rxpk then throws and the outer
														// handler logs "fail to get JSON msg".
														myGwData.UpStrData = null;
														myGwData.UpStrData = JsonConvert.DeserializeObject<GwCtrl.LoraUpStr>(txt);
                                                    }
                                                    catch(Exception ex)
                                                    {
														myDebug_msg("\n\n----listen_gw_eth() invalid json rxpk--------\nmsg=" + txt + "\n\n" + ex.ToString() +"\n\n");
                                                    }
													j = 0;
													// num_gwt_nrt_testing_fidx is limited to at most 3
													// before it is used to index NumGwtNrtFreqVal.
													if(perf.num_gwt_nrt_testing_fidx > 3)
													{
														perf.num_gwt_nrt_testing_fidx = 3;
													}
													myDebug_msg("\n\nlisten_gw_eth() JSON object leng="+ myGwData.UpStrData.rxpk.Length.ToString());

													if(myGwData.UpStrData.rxpk.Length<2)
                                                    {
														j = 0;
													}
													
													// Two flags are OR-ed over all entries: some entry
													// carries the fixed test payload string, and some
													// entry has stat 1. Both must hold before the
													// counting pass runs.
													bool is_valid = false;
													bool is_crc_ok = false;
													j = 0;
													for (; j < myGwData.UpStrData.rxpk.Length; j++)
													{
														is_valid |= myGwData.UpStrData.rxpk[j].data.Contains("AAAAAAAAAAAAAAAAAAAAAA==");
														is_crc_ok |= (myGwData.UpStrData.rxpk[j].stat == 1);

														myDebug_msg("\nlisten_gw_eth() chidx=" + j + " freq=" + myGwData.UpStrData.rxpk[j].freq + " stat=" + myGwData.UpStrData.rxpk[j].stat + "\n");
													}

													if (myGwData.UpStrData != null & is_crc_ok & is_valid)
													{
														try
														{
															j = 0;
															for (; j < myGwData.UpStrData.rxpk.Length; j++)
															{
																// Counting pass: each entry with the test payload
																// counts if its frequency matches the frequency
																// under test.
																if (myGwData.UpStrData.rxpk[j].data.Contains("AAAAAAAAAAAAAAAAAAAAAA=="))
																{
																	// Frequencies are compared as truncated integers of
																	// frequency×10000 with a tolerance of ±1, which
																	// absorbs floating-point truncation: 868.1 may give
																	// 8680999 instead of 8681000 and still match.
																	if (((int)(myGwData.UpStrData.rxpk[j].freq * 10000.0) == (int)((double)perf.NumGwtNrtFreqVal[perf.num_gwt_nrt_testing_fidx].Value * 10000.0) + 1) ||
																		((int)(myGwData.UpStrData.rxpk[j].freq * 10000.0) == (int)((double)perf.NumGwtNrtFreqVal[perf.num_gwt_nrt_testing_fidx].Value * 10000.0) - 1) ||
																		((int)(myGwData.UpStrData.rxpk[j].freq * 10000.0) == (int)((double)perf.NumGwtNrtFreqVal[perf.num_gwt_nrt_testing_fidx].Value * 10000.0)))
																	{
																		perf.gRxpkCnt++;
																		SetText(BT_RESET_RXPK_CNT, "RxPk Cnt=" + perf.gRxpkCnt.ToString());
																		myDebug_msg("\n\nlisten_gw_eth() testFreq=" + ((int)((double)perf.NumGwtNrtFreqVal[perf.num_gwt_nrt_testing_fidx].Value * 10000.0) + 1) + " [" + j + "]freq" + (int)(myGwData.UpStrData.rxpk[j].freq * 10000.0) + " " + myGwData.UpStrData.rxpk[j].data);

																		// jver 2 entries carry RSSI and SNR in rsig[0]
																		// (rssic, lsnr); all other entries use the top-level
																		// rssi and lsnr.
																		int ver= 0;
																		try
                                                                        {
																			ver = myGwData.UpStrData.rxpk[j].jver;
																		}
                                                                        catch(Exception)
                                                                        {
																			ver = 0;
                                                                        }
																		if (ver==2)
																		{
																			// dB values are converted to linear units before the
																			// statistics: an RSSI of -100 gives 1e-10, and an
																			// SNR of 7.5 gives about 5.62.
																			rssi_lin = Math.Pow(10.0, myGwData.UpStrData.rxpk[j].rsig[0].rssic / 10.0);
																			snr_lin = Math.Pow(10.0, myGwData.UpStrData.rxpk[j].rsig[0].lsnr / 10.0);
																			SetText(LB_GWT_MON_STR, "V2:#" + perf.gRxpkCnt.ToString() +"-RSSI=" + myGwData.UpStrData.rxpk[j].rsig[0].rssic.ToString("F1").Replace(gSepChar, ".") + ",SNR=" + myGwData.UpStrData.rxpk[j].rsig[0].lsnr.ToString("F1").Replace(gSepChar, "."));
																		}
																		else
                                                                        {
																			rssi_lin = Math.Pow(10.0, myGwData.UpStrData.rxpk[j].rssi / 10.0);
																			snr_lin = Math.Pow(10.0, myGwData.UpStrData.rxpk[j].lsnr / 10.0);
																			SetText(LB_GWT_MON_STR, "V1:#" + perf.gRxpkCnt.ToString() + "-RSSI=" + myGwData.UpStrData.rxpk[j].rssi.ToString("F1").Replace(gSepChar, ".") + ",SNR=" + myGwData.UpStrData.rxpk[j].lsnr.ToString("F1").Replace(gSepChar, "."));
																		}

																		// Minimum, maximum and running sum in linear units
																		// are kept in shared perf fields, alongside
																		// gRxpkCnt.
																		if (rssi_lin < perf.gRssiMinLin)
																			perf.gRssiMinLin = rssi_lin;
																		if (rssi_lin > perf.gRssiMaxLin)
																			perf.gRssiMaxLin = rssi_lin;
																		perf.gRssiAvgLin += rssi_lin;

																		if (snr_lin < perf.gSnrMinLin)
																			perf.gSnrMinLin = snr_lin;
																		if (snr_lin > perf.gSnrMaxLin)
																			perf.gSnrMaxLin = snr_lin;
																		perf.gSnrAvgLin += snr_lin;
																	}
																}
															}
														}
														catch (Exception)
														{
														}
													}
												}
												else if (txt.Contains("stat"))
												{
													// Status messages are cut after the first "}}" and
													// parsed into UpStrData, but they add nothing to the
													// statistics here.
													if (txt.Contains("}}"))
													{
														j_start = txt.IndexOf("}}");
														txt = txt.Substring(0, j_start + 2);
													}
													try
													{
														myGwData.UpStrData = null;
														myGwData.UpStrData = JsonConvert.DeserializeObject<GwCtrl.LoraUpStr>(txt);
													}
													catch (Exception ex)
													{
														myDebug_msg("\n\n----listen_gw_eth() invalid json stat --------\nmsg=" + txt + "\n\n" + ex.ToString() + "\n\n");
													}
												}
											}
										}
										catch (Exception ex)
										{
											myDebug_msg("\n\n----fail to get JSON msg--------\n\n" + ex.ToString());
										}
									}
									else
									{
										myDebug_msg("\n\n----no JSON msg--------\n\n");
									}
								}
							}
							catch
							{
							}
							// Pauses 50 ms after each receive attempt.
							Thread.Sleep(50);
						}
					}
					dorribex.gSockLister_run_flag = 0;
					retFlag = 1;
				}
				dorribex.gSockLister_run_flag = 0;
				Thread.Sleep(10);
			}
			dorribex.gSockLister_run_flag = 0;
		}

		/// <summary>
		/// The thread is a background thread, so it doesn't keep the process alive. Each call
		/// creates a new thread and overwrites thr_ethernet.
		/// </summary>
		private void listen_eth_thread_start()
		{
			thr_ethernet = new Thread(listen_gw_eth);
			thr_ethernet.IsBackground = true;
			set_listen_eth_btn_working();
			thr_ethernet.Start();
		}

		/// <summary>
		/// Applies the gateway IP and port, hides the setup panel, then starts the listener thread.
		/// </summary>
		private void BT_BIND_GW_IP_Click(object sender, EventArgs e)
		{
			enable_gw_ip_port();
			dorribex.Dlg_Visible(PN_GW_IP_CFG, false);
			listen_eth_thread_start();
		}

		/// <summary>
		/// Updates the shared manufacturing-run state. A stat of MFG_DUMMY keeps the current state,
		/// and a negative cur_time_elps keeps the current elapsed time. For example, (MFG_DUMMY, 1,
		/// -1) only sets the time-enable flag.
		/// </summary>
		private void set_mfg_run_params(int stat, int cur_time_en, int cur_time_elps)
		{
			dorribex.gCurrMfgState = (stat == nst.MFG_DUMMY) ? dorribex.gCurrMfgState : stat;
			mfg_state_validate();
			dorribex.gCurrItemTimeEn = cur_time_en;
			dorribex.gCurrItemElpsTime = (cur_time_elps >= 0) ? cur_time_elps : dorribex.gCurrItemElpsTime;
		}

	}
}
