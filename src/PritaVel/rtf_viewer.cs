/*
 * Runs the instrument's LoRa test sequences from the main form. The production (MFG) run and the
 * standalone SG/SA tests are started by their button handlers, which check the project, the
 * licence and the connection first. Polling loops then query instrument status strings and stop
 * when a shared flag is cleared (gAtest_flag or gMfgStop_Flag) or the instrument reports
 * completion. The FUOTA run executes on a worker thread: it sends the parameters, polls
 * certification status and fragment progress, and then writes the verdict and DUT versions into
 * RTF and optional HTML reports.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PritaVel
{
	// These delegates define some actions we can do (Invoke) on eg to the WinForms UI thread 
	// and means that threads other than the UI thread can update WinForm components 
    internal delegate void AddTextDelegateLogCtrl(RichTextBox richTextbox, string txt4draw); // log update delegate

    public partial class Form1 : Form
    {
        /// <summary>
        /// Polls the instrument's production status every ~100 ms until gMfgStop_Flag is set or a
        /// STOP reply arrives. Each finished measurement adds one grid row with time, DUT info,
        /// power, PER and verdict, coloured against the form's limits. On exit it saves settings,
        /// restores the UI and sends the MFG stop command.
        /// </summary>
        private void run_mfg_thread()
        {
			// Set to 1 when a poll ends with a result that must be recorded as a grid row, and to
			// 0 for IDLE, which records nothing.
			int esc_flag = 0;
			bool mfg_stopped = false;
			string returnStr = "";

			string power = "";
			string per = "";

			string time_str = "";

			int start_time;
			int cur_time;

			while (true)
            {
				// This flag stays 1 while the loop queries the instrument. It drops to 0 only
				// after the log is shown and during the pause between measurements.
				rwc.gMfgMsgRead_Busy_Flag = 1;

				mfg_state_validate();

				// Checked before each measurement so a STOP press takes effect without another
				// status query.
				if (rwc.gMfgStop_Flag == 1)
				{
					break;
				}

				rwc.gPrvMfgState = rwc.gCurrMfgState;

                PN_MFG_FLOW_IMG.Visible = true;
				PN_MFG_FLOW_IMG.BringToFront();

				// TickCount is in milliseconds. The difference taken after the poll loop gives the
				// time shown in the row.
				start_time = System.Environment.TickCount;
				get_rx_gain_stat();

				while (true)
				{
					System.Threading.Thread.Sleep(50);
					rwc.gMfgMsgRead_Busy_Flag = 1;
					if (rwc.gMfgStop_Flag == 1)
					{
						mfg_stopped = true;
						break;
					}

					// While gSizeChanging is 1, no status query is made and the loop only sleeps.
					if (rwc.gSizeChanging != 1)
					{
						returnStr = rmt.query_remote_cmd(rmt.lora_read_nst_mfg_status);

						// Replies are matched by substring in this order, and the first match
						// wins. Any reply matching none of them, including an empty one, falls to
						// MFG_DUMMY and is still recorded as a finished measurement.
						if (returnStr.Contains("STOP"))
						{
							set_mfg_run_params(nst.MFG_STOP, 0, 0);
							mfg_stopped = true;
							break;
						}
						else if (returnStr.Contains("BUSY"))
						{
							set_mfg_run_params(nst.MFG_BUSY, 1, -1);
						}
						else if (returnStr.Contains("WAIT_REPORT"))
						{
							set_mfg_run_params(nst.MFG_WAIT_R, 1, -1);
						}
						else if (returnStr.Contains("IDLE"))
						{
							set_mfg_run_params(nst.MFG_IDLE, 0, 0);
							esc_flag = 0;
							break;
						}
						else if (returnStr.Contains("PASS"))
						{
							set_mfg_run_params(nst.MFG_PASS, 0, 0);
							esc_flag = 1;
							break;
						}
						else if (returnStr.Contains("FAIL"))
						{
							set_mfg_run_params(nst.MFG_FAIL, 0, 0);
							esc_flag = 1;
							break;
						}
						else if (returnStr.Contains("TIME_OUT"))
						{
							set_mfg_run_params(nst.MFG_TO, 0, 0);
							esc_flag = 1;
							break;
						}
						else
						{
							set_mfg_run_params(nst.MFG_DUMMY, 0, 0);
							esc_flag = 1;
							break;
						}

						// Only BUSY and WAIT_REPORT reach this point, because every other branch
						// leaves the loop. The log is refreshed while the instrument is still
						// measuring.
						rwc.gMfgMsgRead_Busy_Flag = 1;
						if (rwc.gSizeChanging != 1)
						{
							get_and_show_logging_msg();
							rwc.gPrvMfgState = rwc.gCurrMfgState;
							rwc.gMfgMsgRead_Busy_Flag = 0;
						}
					}

					System.Threading.Thread.Sleep(50);
					rwc.gMfgMsgRead_Busy_Flag = 1;
				}

				// A stop, whether from the flag or from a STOP reply, ends the outer loop without
				// recording a row.
				if (mfg_stopped)
					break;
				
				if (esc_flag == 1)
				{
					cur_time = System.Environment.TickCount;
					// Reuses start_time as the duration. For example, a start of 1000 and an end
					// of 4500 give "3500 ms".
					start_time = cur_time - start_time;
					time_str = start_time.ToString() + " ms";

					double dPower = 0;
					double dPer = 0;
					esc_flag = 0;

					string didStr="";
					power = rmt.query_remote_cmd(rmt.lora_read_nst_mfg_pow);
					per = rmt.query_remote_cmd(rmt.lora_read_nst_mfg_per);

					// The instrument sends a dot as the decimal mark. The dot is replaced by
					// gSepChar before the culture-dependent double.Parse. An empty reply leaves
					// the value at 0 for the limit checks below.
					if(power.Length > 0) dPower = double.Parse(((power).Replace(".", gSepChar)));
					if(per.Length > 0) dPer = double.Parse(((per).Replace(".", gSepChar)));

					didStr = rmt.query_remote_cmd("READ:NST:MFG:DUT_INFO?");

					// A timed-out measurement shows dashes in place of power and PER and a TIME
					// OUT verdict.
					if (rwc.gCurrMfgState == nst.MFG_TO)
					{						
						myAddText(RTB_SPY, SPY_TEXT, "SEQ" + rwc.gMfgSeqNum.ToString() + " - Measuring time out\n\n");
						DGRID_MFG.Rows.Add(new object[] { rwc.gMfgSeqNum.ToString(), time_str, didStr,"---", "---", "TIME OUT" });
					}
					else
					{
						myAddText(RTB_SPY, SPY_TEXT, "SEQ" + rwc.gMfgSeqNum.ToString() + " - Measuring Done\n\n");
						DGRID_MFG.Rows.Add(new object[] { rwc.gMfgSeqNum.ToString(), time_str, didStr,power, per, returnStr });
					}

					// Scrolls so the newest row is visible.
					int rowid = DGRID_MFG.Rows.Count - 1;
					DGRID_MFG.FirstDisplayedScrollingRowIndex = rowid;
					// The row to style is selected by gMfgSeqNum, which increases by one only
					// after a row has been recorded.
					DataGridViewRow dgv_nst_mfg_row = DGRID_MFG.Rows[rwc.gMfgSeqNum];

					if (returnStr.Contains("PASS"))
					{
						dgv_nst_mfg_row.Cells[nst.MFG_VRD_POS].Style.BackColor = Color.White;
						dgv_nst_mfg_row.Cells[nst.MFG_VRD_POS].Style.ForeColor = Color.Blue;
					}
					else if (returnStr.Contains("FAIL"))
					{
						dgv_nst_mfg_row.Cells[nst.MFG_VRD_POS].Style.BackColor = Color.Red;
						dgv_nst_mfg_row.Cells[nst.MFG_VRD_POS].Style.ForeColor = Color.White;
					}
					else if (returnStr.Equals("TIME_OUT"))
					{
						dgv_nst_mfg_row.Cells[nst.MFG_VRD_POS].Style.BackColor = Color.White;
						dgv_nst_mfg_row.Cells[nst.MFG_VRD_POS].Style.ForeColor = Color.Red;
					}

					// Power passes when it is inside the inclusive range from NUM_MFG_POW_DCRI to
					// NUM_MFG_POW_UCRI. With limits of -5 and 5, a reading of 3.2 turns blue and 6
					// turns red.
					if ( (dPower >= (double)NUM_MFG_POW_DCRI.Value) && (dPower <= (double)NUM_MFG_POW_UCRI.Value))
						dgv_nst_mfg_row.Cells[nst.MFG_POW_POS].Style.ForeColor = Color.Blue;
					else
						dgv_nst_mfg_row.Cells[nst.MFG_POW_POS].Style.ForeColor = Color.Red;

					// PER passes when it is at or below NUM_MFG_PER_CRI. For example, with a limit
					// of 1.0, a reading of 0.8 shows blue.
					if (dPer <= (double)NUM_MFG_PER_CRI.Value)
						dgv_nst_mfg_row.Cells[nst.MFG_PER_POS].Style.ForeColor = Color.Blue;
					else
						dgv_nst_mfg_row.Cells[nst.MFG_PER_POS].Style.ForeColor = Color.Red;
					
					rwc.gMfgSeqNum++;
				}

				// The only window between measurements in which the busy flag is 0.
				rwc.gMfgMsgRead_Busy_Flag = 0;				
				System.Threading.Thread.Sleep(100);
				rwc.gMfgMsgRead_Busy_Flag = 1;
			}

			// Runs after either stop path so the settings are saved and the instrument is told to
			// stop.
			save_ini_nst();
			stop_auto_mp_test();
			rmt.query_remote_cmd("EXEC:NST:MFG:STOP");
		}

		/// <summary>
		/// Restores the MFG button and clears the run flags. gMfgStop_Flag goes back to 0 so the
		/// next run's loop does not exit at once.
		/// </summary>
		private void stop_auto_mp_test()
		{
			rwc.Dlg_Enable(BT_RUN_UTIL_MFG, true);
			SetText(BT_RUN_UTIL_MFG, "RUN");
			rwc.gMfgMsgRead_Busy_Flag = 0;
			rwc.gMfgStop_Flag = 0;
			rwc.gAtest_flag = 0;
			
			rwc.Dlg_Visible(PN_MSG_FLOW_CHART, false);

			SetText(BT_RUN_UTIL_MFG, UTIL_RUN_TEXT);
			system_change_bt_img_to(BT_RUN_UTIL_MFG, img_btn_run);

			gui_enable_all_buttons();
		}

		/// <summary>
		/// Toggles the production run. The RUN path checks the licence and connection and then
		/// starts the instrument's MFG sequence and the timers. The STOP path sets the flag that
		/// run_mfg_thread polls.
		/// </summary>
		private void BT_RUN_UTIL_MFG_Click(object sender, EventArgs e)
		{
			// While the display thread flag is 1, the click only shows the wait window.
			if (rwc.gDisp_thread_flag == 1)
			{
				popup_wait_win();
				return;
			}

			close_my_popup();

			rwc.gTotalElpsTime = 0;
			rwc.gTotalTimeEn = 1;

			if(check_connection_valid_proj() == -1)
				return;

			if (BT_RUN_UTIL_MFG.Text.Contains("RUN"))
            {
				int band_lic;
				band_lic = ck_band_freq_lic();
				if(band_lic!=0)
				{
					// A return of 1 means the 400 MHz licence is missing. Any other nonzero value
					// reports the 900 MHz licence.
					System.Windows.Forms.MessageBox.Show("No BAND Option license(" + ((band_lic == 1) ? "400 MHz)" : "900 MHz)" ));
					return;
				}

				popup_wait_win();

				// An empty reply to the identity query marks the instrument as unconnected and
				// abandons the run. Only a non-empty reply sends the run command.
				if (rmt.query_idn("*IDN?").Length == 0)
				{
					system_setup_dorribex5020_stat_uncon();
					remov_wait_win();
					return;
				}
				else
				{				
					rwc.gProgRunningFlag = 1;
					rwc.gAtest_flag = 1;
				
					gui_disable_buttons_4_run_mfg();
					BT_RUN_UTIL_MFG.Text = UTIL_STOP_TEXT;
					system_change_bt_img_to(BT_RUN_UTIL_MFG, img_btn_stop);

					// The remote lock is sent unless the serial label contains the model string
					// checked here.
					if (!LB_SERIAL.Text.Contains("RWC5020M"))
						rmt.query_remote_cmd(rmt.lora_conf_remote_lock);

					// The PC-side parameters are pushed before the run command so the instrument
					// measures with the current settings.
					sync_param_btw_pc_2_dorribex5020();

					rmt.query_remote_cmd(rmt.lora_conf_nst_mfg_run);
					BT_RUN_UTIL_MFG.Enabled = true;
				}
				
				rwc.Dlg_Visible(PN_MSG_FLOW_CHART, true);
                show_panel(PN_MFG_FLOW_IMG_TRANSP);
				PN_MFG_FLOW_IMG_TRANSP.BringToFront();
				
				mfg_state_validate();
				timer_mfg_logging.Enabled = true;
				timer_mfg_logging.Start();

				begin_timer_total_test_time();
				timer_stop_mon.Start();
				
				remov_wait_win();
				return;
			}

			if (BT_RUN_UTIL_MFG.Text.Contains("STOP"))
			{
				rwc.gProgRunningFlag = 0;
				BT_RUN_UTIL_MFG.Enabled = false;
				BT_RUN_UTIL_MFG.Text = "   Waiting";
				
				// Sends the stop query and then raises gMfgStop_Flag. The polling loop checks that
				// flag every 50 ms.
				rmt.query_remote_cmd(rmt.lora_read_nst_mfg_stop);
				PRG_MFG_RUNNING.Value = 0;
				rwc.gMfgStop_Flag = 1;

				// The logging timer is stopped here only when RUN_MFG_WITH_TIMER is true.
				if (RUN_MFG_WITH_TIMER)
				{
					timer_mfg_logging.Stop();
					timer_mfg_logging.Enabled = false;
					timer_stop_mon.Start();
				}

				stop_timer_total_test_time();
				save_ini_nst();
				
				rwc.gAtest_flag = 0;
				rwc.gTimer_stop_mon_flag = 0;
				set_rx_gain_warn_win_invisible();
				enable_buttons_after_mfg();
			}
		}

		/// <summary>
		/// Runs on thr_auto_nst. In SG mode it starts the TX sequence and waits until the TX status
		/// reads IDLE. In SA mode it starts RX and refreshes the power readings whenever the
		/// measurement count changes. Both modes stop early when gAtest_flag is cleared, sending
		/// the matching STOP command and waiting 1 s.
		/// </summary>
		private void lora_nst_sga_test()
		{
			string rx_max_str;
			bool test_stopped = false;
			 
			int cur_power_number = 0;
			int new_power_number = 0, valid_pow_num=0;

			rwc.gAtest_flag = 1;

			if (CB_NST_TRX.Text.Contains("SG")) 
			{
				rmt.query_remote_cmd("EXEC:LINK:MSG_RESET");
				rwc.gRunStat = rwc.RUNNING_UTIL_NST_TX;
				begin_timer_total_test_time();
				rmt.query_remote_cmd("EXEC:NST:TX:RUN");
				rwc.Dlg_Enable(BT_RUN_UTIL_NST, true);

				while (true)
				{
					get_rx_gain_stat();

					if (rwc.gAtest_flag == 0)
					{
						rmt.query_remote_cmd("EXEC:NST:TX:STOP");
						System.Threading.Thread.Sleep(1000);
						break;
					}
	
					// Drains the instrument's link messages. An empty reply or one containing "NA"
					// means none remain. Each reply is shown before this check, so the last empty
					// or NA reply is displayed too.
					while (true)
					{
						if (rwc.gAtest_flag == 0)
						{
							rmt.query_remote_cmd("EXEC:NST:TX:STOP");
							System.Threading.Thread.Sleep(1000);
							test_stopped = true;
							break;
						}

						string rx_link_msg = "";
						rx_link_msg = rmt.query_remote_cmd("READ:NST:LINK_MSG?");

						show_link_msg_while_test(rx_link_msg);

						if (rx_link_msg.Length == 0 || rx_link_msg.Contains("NA"))
							break;
						System.Threading.Thread.Sleep(10);
					}

					// A stop found while draining messages must also leave the outer loop.
					if (test_stopped)
						break;

					// IDLE means the TX sequence has finished. Otherwise the loop waits 500 ms and
					// polls again.
					rx_max_str = rmt.query_remote_cmd("READ:NST:TX:STATUS?");
					if (rx_max_str.Contains("IDLE"))
						break;
					System.Threading.Thread.Sleep(500);
				}
			}
			else if (CB_NST_TRX.Text.Contains("SA")) 
			{
				valid_pow_num = 0;
				cur_power_number = 0;
				new_power_number = 0;

				rmt.query_remote_cmd("EXEC:LINK:MSG_RESET");

				// If the flag was cleared before RX started, the method only sends the RX stop and
				// skips the loop.
				if (rwc.gAtest_flag == 0) 
				{
					rmt.query_remote_cmd("EXEC:NST:RX:STOP");
					System.Threading.Thread.Sleep(1000);
				}
				else
				{
					rwc.gRunStat = rwc.RUNNING_UTIL_NST_RX;
					begin_timer_total_test_time();

					rmt.query_remote_cmd("EXEC:NST:RX:RUN");
					// Waits 1 s after the run command before the STOP button is re-enabled.
					System.Threading.Thread.Sleep(1000);
					rwc.Dlg_Enable(BT_RUN_UTIL_NST, true);

					while (true)
					{
						get_rx_gain_stat();

						if (rwc.gAtest_flag == 0)
						{
							rmt.query_remote_cmd("EXEC:NST:RX:STOP");
							System.Threading.Thread.Sleep(1000);
							break;
						}

						while (true)
						{
							if (rwc.gAtest_flag == 0)
							{
								rmt.query_remote_cmd("EXEC:NST:RX:STOP");
								System.Threading.Thread.Sleep(1000);
								test_stopped = true;	// end of test
								break;
							}

							string rx_link_msg = "";
							rx_link_msg = rmt.query_remote_cmd("READ:NST:LINK_MSG?");

							show_link_msg_while_test(rx_link_msg);

							if (rx_link_msg.Length == 0 || rx_link_msg.Contains("NA"))
								break;
							System.Threading.Thread.Sleep(10);
						}

						if (test_stopped)
							break;

						string new_power_str = rmt.query_remote_cmd("READ:NST:RX:POW_NUM?");

						// The reply is parsed once as a test, and a failed parse keeps the
						// previous count. For example, a current count of 11 and a reply of "12"
						// refresh the labels and store 12. A reply of "abc" keeps 11 and refreshes
						// nothing.
						try
						{
							valid_pow_num = 0;
							int.Parse(new_power_str);
							valid_pow_num = 1;
						}
						catch (Exception)
						{
							valid_pow_num = 0;
							new_power_number = cur_power_number;
						}

						if (valid_pow_num == 1)
							new_power_number = int.Parse(new_power_str);
						else
							new_power_number = cur_power_number;

						if (new_power_number != cur_power_number)
						{
							SetText(LB_NST_RX_P_MIN, rmt.query_remote_cmd("READ:NST:RX:POW_MIN?"));
							SetText(LB_NST_RX_P_AVG, rmt.query_remote_cmd("READ:NST:RX:POW_AVG?"));
							SetText(LB_NST_RX_P_MAX, rmt.query_remote_cmd("READ:NST:RX:POW_MAX?"));

							// Frequency statistics are read only for the listed serial models and
							// only in CW signal mode.
							if (LB_SERIAL.Text.Contains("RWC5020B") || LB_SERIAL.Text.Contains("RWC5020M"))
							{
								if (CB_MFG_SIG_MODE.Text.Equals("CW"))
								{
									SetText(LB_NST_RX_F_MIN, rmt.query_remote_cmd("READ:RF:MEASURED_FREQ_MIN?"));
									SetText(LB_NST_RX_F_AVG, rmt.query_remote_cmd("READ:RF:MEASURED_FREQ_AVG?"));
									SetText(LB_NST_RX_F_MAX, rmt.query_remote_cmd("READ:RF:MEASURED_FREQ_MAX?"));
								}
							}

							cur_power_number = new_power_number;
						}

						System.Threading.Thread.Sleep(500);
					}
				}
			}
		
			// Reached on both a stop and a normal IDLE end, so the buttons and timer are always
			// restored when the thread finishes.
			rwc.gAtest_flag = 0;
			rwc.gTimer_stop_mon_flag = 0;

			gui_enable_buttons_4_run_nst();
			stop_timer_total_test_time();
		}

		/// <summary>
		/// Toggles the SG/SA test. RUN starts lora_nst_sga_test on a new thread. STOP clears
		/// gAtest_flag, and the thread detects that, stops the instrument and re-enables the
		/// buttons.
		/// </summary>
		private void BT_RUN_UTIL_NST_Click(object sender, EventArgs e)
		{
			if (rwc.gDisp_thread_flag == 1)
			{
				popup_wait_win();
				return;
			}

			Button bt = BT_RUN_UTIL_NST;
			close_my_popup();

			rwc.gTotalElpsTime = 0;
			rwc.gTotalTimeEn = 1;

			if(check_connection_valid_proj() == -1)
				return;

			if (bt.Text.Contains("RUN"))
			{
				int band_lic;
				band_lic = ck_band_freq_lic();
				if(band_lic!=0)
				{
					System.Windows.Forms.MessageBox.Show("No BAND Option license(" + ((band_lic == 1) ? "400 MHz)" : "900 MHz)" ));
					return;
				}

				popup_wait_win();

				// If the instrument does not answer the identity query, the run is abandoned and
				// the wait window is removed.
				if (rmt.query_idn("*IDN?").Length == 0)
				{
					system_setup_dorribex5020_stat_uncon();
					remov_wait_win();
					return;
				}
				else
				{				
					rwc.gProgRunningFlag = 1;
					rwc.gAtest_flag = 1;

					gui_disable_buttons_4_run_nst();
					bt.Text = UTIL_STOP_TEXT;
					system_change_bt_img_to(bt, img_btn_stop);

					if (!LB_SERIAL.Text.Contains("RWC5020M"))
						rmt.query_remote_cmd(rmt.lora_conf_remote_lock);

					sync_param_btw_pc_2_dorribex5020();

					thr_auto_nst = new System.Threading.Thread(lora_nst_sga_test);
					thr_auto_nst.Start();
					timer_stop_mon.Start();
				}
				remov_wait_win();
			}
			else if (bt.Text.Contains("STOP"))
			{
				rwc.gAtest_flag = 0;
				rwc.gProgRunningFlag = 0;
				bt.Enabled = false;
				SetText(BT_RUN_UTIL_NST, "   Waiting");

				rwc.gAtest_flag = 0;
				save_ini_nst();

				stop_timer_total_test_time();
				set_rx_gain_warn_win_invisible();
			}
		}

		/// <summary>
		/// Adding richTextBox1 to the RTF tab moves it from its current parent and shows it there.
		/// </summary>
		private void show_rtb_reporter()
		{
			TABP_LOG_RTF.Controls.Add(richTextBox1);
			TAB_LOG_SEL.SelectedTab = TABP_LOG_RTF;
			richTextBox1.BringToFront();
			richTextBox1.Visible = true;
		}

		/// <summary>
		/// Moves the browser report control into the web tab and fills the tab with it.
		/// </summary>
		private void show_chrome_reporter()
		{
			TABP_LOG_WEB.Controls.Add(RptChrome);
			RptChrome.Dock = DockStyle.Fill;
			TAB_LOG_SEL.SelectedTab = TABP_LOG_WEB;
			RptChrome.BringToFront();
		}

		/// <summary>
		/// Runs the FUOTA test on the worker thread. It sends the parameters, polls the
		/// certification status every second, and on completion writes the DUT versions, verdict,
		/// reason and elapsed time to the report. Any abort skips the report section.
		/// </summary>
		private void do_util_fuota_rwc_auto_win()
		{
			perf.gFuotaRWCTotElapsedTime = 0;
			// The start tick is also kept in gMfgEst_time. That field is overwritten with the
			// elapsed milliseconds when the test finishes.
			int start_time = rwc.gMfgEst_time = System.Environment.TickCount;
		
			show_rtb_reporter();

			LB_ELAPSED_TIME_CURR_ITEM.Text = LB_ELAPSED_TIME_TOTAL.Text;

			int pgen_slot = 309; 
			int pgen_slot_clsB = 310; 

			Button bt_certi_ul_test = BT_RUN_FUOTA_DORRIBEX_TEST;

			begin_timer_total_test_time();

			set_test_begin_time("UTIL_FUOTA_RWC");

			RTB_TMP.Text = "";
			richTextBox1.Text = "";

			bt_certi_ul_test.Enabled = true;

			PROG_FUOTA.Value = 0;
			int nProgVal = 0;
			PROG_FUOTA.Value = nProgVal;
			string strTmp = "";

			// A report path is produced only for an END DEVICE DUT type. The HTML path is derived
			// by swapping the .rtf extension.
			if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE")) 
			{
				strTmp = FUOTA_RWC_REPORT_STR();
			}

			// Old report files are removed before writing, and failures to delete are ignored.
			if (System.IO.File.Exists(strTmp.Replace(".rtf",".html")))
			{
				try 
				{
					System.IO.File.Delete(strTmp.Replace(".rtf",".html"));
				}
				catch {}
			}

			if (gUSE_HTML_WRITING)
				rwc.new_html_writer(strTmp.Replace(".rtf",".html"));
			
			if (System.IO.File.Exists(strTmp))
			{
				try 
				{
					System.IO.File.Delete(strTmp);
				}
				catch {}
			}

			myAddText(richTextBox1, RPT_N_TMP, "\n\t\t\t\t\t");
			set_mytext_head(14);
			set_myRtbText_fcolor(RPT_N_TMP, Color.Navy);
			myAddText(richTextBox1, RPT_N_TMP, "\n");
			set_myRtbText_fcolor(RPT_N_TMP, Color.Black);
			disp_fuota_test_condition(myCertFt.FUOTA_CERTI_05_01);

			if (rwc.gAtest_flag != 0 && rwc.gSkipFlag != 1)
			{
				link_msg_header_title(PERF_PER_POW_CLK_TEST_IDX);

				if (!LB_SERIAL.Text.Contains("RWC5020M"))
					rmt.query_remote_cmd(rmt.lora_conf_remote_lock);

				// A nonzero return aborts the test. BT_FUOTA_ENC is marked and
				// gFuotaFragChanged_flag is set so the next start re-runs do_fuota_encoding.
				if ( send_cmd_cert_fuota_params(myCertFt.FUOTA_CERTI_05_01) != 0 )
				{
					System.Windows.Forms.MessageBox.Show(this, "file downloading err\nFUOTA test will be stopped.");
					BT_FUOTA_ENC.BackColor = Color.PaleGreen;
					gFuotaFragChanged_flag = true;
				}
				else
				{
					rmt.query_remote_cmd("EXEC:LINK:MSG_RESET");
					bt_certi_ul_test.Enabled = false;

					// The slot number sent depends on whether CLASS_B is selected. The button is
					// disabled while it is sent.
					if (CB_FUOTA_MULT.Text.Contains("CLASS_B"))
					{
						send_cert_num_cmd(pgen_slot_clsB.ToString());
					}
					else
					{
						send_cert_num_cmd(pgen_slot.ToString());
					}

					bt_certi_ul_test.Enabled = true;

					if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
					{
						rmt.query_remote_cmd(rmt.lora_conf_certi_stop);
					}
					else
					{
						bool test_aborted = false;
						uint base_file_size=1;
						string rx_verdict="", rx_reason="", rx_file_status="";

						base_file_size = nst.gFuotaNbFrag*2;	// eg 274 -> 548

						// Polls the status once per second. IDLE drains the remaining link
						// messages, reads the verdict and reason and ends the loop. BUSY drains
						// messages and updates the progress bar. Any other status just waits.
						// Every level checks the stop and skip flags and sends the certification
						// stop.
						while(true)
						{
							LB_ELAPSED_TIME_CURR_ITEM.Text = LB_ELAPSED_TIME_TOTAL.Text;

							if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
							{
								rmt.query_remote_cmd(rmt.lora_conf_certi_stop);
								test_aborted = true;
								break;
							}

							rx_file_status = rmt.query_remote_cmd("READ:CERT:STATUS?");

							if(rx_file_status.Contains("IDLE"))  // status : "IDLE"
							{
								while (true)
								{
									if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
									{
										rmt.query_remote_cmd(rmt.lora_conf_certi_stop);
										test_aborted = true;
										break;
									}

									string rx_link_msg  ="";
									rx_link_msg = rmt.query_remote_cmd(rmt.lora_read_link_msg);
		
									// Unlike the SG/SA loops, this loop checks for an empty or NA
									// reply before display, so such replies are not shown.
									if (rx_link_msg.Equals("") || rx_link_msg.Contains("NA"))
										break;

									show_link_msg_while_test(rx_link_msg);

									System.Threading.Thread.Sleep(50);
								}

								if (test_aborted)
									break;

								rx_verdict = rmt.query_remote_cmd(rmt.lora_read_certi_verdict);
								// The 200 ms pauses separate the verdict and reason queries.
								System.Threading.Thread.Sleep(200);
								rx_reason = rmt.query_remote_cmd(rmt.lora_read_certi_reason);
								System.Threading.Thread.Sleep(200);
								break;
							}
							else if(rx_file_status.Contains("BUSY"))	// status : "BUSY"
							{
								LB_ELAPSED_TIME_CURR_ITEM.Text = LB_ELAPSED_TIME_TOTAL.Text;
								
								while (true)
								{
									if (rwc.gAtest_flag == 0 || rwc.gSkipFlag == 1)
									{
										rmt.query_remote_cmd(rmt.lora_conf_certi_stop);
										test_aborted = true;
										break;
									}

									string rx_link_msg  ="";
									rx_link_msg = rmt.query_remote_cmd(rmt.lora_read_link_msg);
		
									if (rx_link_msg.Equals("") || rx_link_msg.Contains("NA"))
										break;
									show_link_msg_while_test(rx_link_msg);

									System.Threading.Thread.Sleep(50);
								}

								if (test_aborted)
									break;

								rx_file_status = rmt.query_remote_cmd("READ:LINK:FRAG_PROGRESS?");

								int can_you_parse = 0;
								try	{ int.Parse(rx_file_status) ; can_you_parse = 1;}
								catch { }

								if (can_you_parse == 1)
								{
									// Progress is the fragment count as a percentage of
									// base_file_size. For example, 137 of 548 gives 25. A reply
									// that does not parse keeps the previous value.
									try	{ nProgVal = (int)((int.Parse(rx_file_status) * 100.0) / (base_file_size)); }
									catch { }
								}

								// Values above 100 are clamped to fit the progress bar. For
								// example, 600 of 548 computes to 109 and displays 100.
								PROG_FUOTA.Value = (nProgVal<=100) ? nProgVal : 100;
							}
							System.Threading.Thread.Sleep(1000);
						}

						if (!test_aborted)
						{
							set_mytext_regular(9);

							// Stores the elapsed milliseconds and the whole seconds. For example,
							// 125400 ms gives 125 after integer division.
							perf.gFuotaRWCTotElapsedTime = (rwc.gMfgEst_time = System.Environment.TickCount - start_time) / 1000;

							set_test_finish_time("UTIL_FUOTA_RWC");

							LB_ELAPSED_TIME_CURR_ITEM.Text = LB_ELAPSED_TIME_TOTAL.Text;

							set_myRtbText_fcolor(Color.Black);

							// clock synch
							string ver_cs = rmt.query_remote_cmd("READ:LINK:FUOTA_CLOCK_VER?");
							
							// frag dat blk trans
							string ver_dt = rmt.query_remote_cmd("READ:LINK:FUOTA_FRAGMENT_VER?");

							// rem multcast setup
							string ver_ms = rmt.query_remote_cmd("READ:LINK:FUOTA_MULTICAST_VER?");

							myAddText(richTextBox1, RPT_N_TMP, "\t[TEST RESULT]\n\t\t"); 
							set_mytext_summary_format();
							myAddText(richTextBox1, RPT_N_TMP, PERF_HEAD_STR_LINE + "\n");
							set_mytext_regular(9);
							myAddText(richTextBox1, RPT_N_TMP, "\t\t[TESTED DUT VERSIONS]\n");
							set_mytext_regular(9);
							set_mytext_summary_format();
							myAddText(richTextBox1, RPT_N_TMP, "\t\t\tClock Synchronization            :\t" + ver_cs.Replace("\n","").Replace("\r","") + "\n");
							set_mytext_summary_format();
							myAddText(richTextBox1, RPT_N_TMP, "\t\t\tFragmented Data Block Transport  :\t" + ver_dt.Replace("\n","").Replace("\r","") + "\n");
							set_mytext_summary_format();
							myAddText(richTextBox1, RPT_N_TMP, "\t\t\tRemote Multicast Setup           :\t" + ver_ms.Replace("\n","").Replace("\r","") + "\n");

							set_mytext_summary_format();
							myAddText(richTextBox1, RPT_N_TMP, "\t\t[VERDICT]\n\t\t\t");

							// The verdict line is blue for PASS, red for FAIL and black otherwise.
							if (rx_verdict.Contains("PASS")) 
								set_myRtbText_fcolor(Color.Blue);
							else if (rx_verdict.Contains("FAIL"))
								set_myRtbText_fcolor(Color.Red);
							else
								set_myRtbText_fcolor(Color.Black);

							myAddText(richTextBox1, RPT_N_TMP, rx_verdict + "\n");

							set_mytext_regular(9);
							set_myRtbText_fcolor(Color.Black);
							
							myAddText(richTextBox1, RPT_N_TMP, "\t\t[REASON] \n\t\t\t" + rx_reason.Replace("\n","").Replace("\r","") + "\n");

							set_mytext_regular(9);

							myAddText(richTextBox1, RPT_N_TMP, "\t\t");
							set_mytext_summary_format();
							myAddText(richTextBox1, RPT_N_TMP, PERF_HEAD_STR_LINE + "\n");
							set_mytext_regular(9);
							
							set_mytext_regular(9);
							SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(rwc.gCurrItemElpsTime));

							myCertFt.ElapsedTimeStr = LB_ELAPSED_TIME_TOTAL.Text;
							
							myAddText(richTextBox1, RPT_N_TMP, "\t[ELAPSED TIME] " + LB_ELAPSED_TIME_TOTAL.Text + "\n\n\n");

							try
							{
								strTmp = "";
								if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE")) 
								{
									strTmp = FUOTA_RWC_REPORT_STR();
								}
								// The RTF report is saved from RTB_TMP. Any exception is swallowed
								// so the cleanup below still runs.
								set_pass_fail_text_change(RTB_TMP);				
								RTB_TMP.SaveFile(strTmp, RichTextBoxStreamType.RichText);
							}
							catch(Exception)
							{}
						}
					}
				}
			}

			// The progress bar is forced to 100 even after an abort.
			PROG_FUOTA.Value = 100;
			FuotaAutoTestComplete();
			
			system_change_bt_img_to(BT_RUN_FUOTA_DORRIBEX_TEST, img_btn_run);
			
			LB_ELAPSED_TIME_CURR_ITEM.Text = LB_ELAPSED_TIME_TOTAL.Text;

			save_ini_dut(PrjData.DutIniName, "");

			if (gUSE_HTML_WRITING)
				rwc.close_html_writer();

			// If no RTF report exists but an HTML one does, the HTML file is deleted so it does
			// not stand alone.
			if (!System.IO.File.Exists(strTmp) && System.IO.File.Exists(strTmp.Replace(".rtf",".html")))
			{
				try {	System.IO.File.Delete(strTmp.Replace(".rtf",".html")); }
				catch {}
			}

			rwc.gTimer_stop_mon_flag = 0;
		}

		/// <summary>
		/// Thread entry for the FUOTA run. It re-encodes when the fragments have changed, syncs the
		/// parameters and runs the test. It then clears the run flags and shows the HTML result
		/// when that report mode is on.
		/// </summary>
		private void StartLoraFuotaRwcAutoThread()
		{
			if(gFuotaFragChanged_flag)
			{
				do_fuota_encoding();
			}

			set_test_begin_time("UTIL_FUOTA_RWC");
			rwc.gAtest_flag = 1;
			rwc.gRunStat = rwc.RUNNING_UTIL_FUOTA;
			
			sync_param_btw_pc_2_dorribex5020();
			save_fuota_params_to_mem();

			do_util_fuota_rwc_auto_win();

			rwc.gAtest_flag = 0;
			rwc.gProgRunningFlag = 0;

			if (rwc.report_using_html)
			{
				set_log_viewer();
				show_fuota_rwc_result_as_html();
			}

			set_test_finish_time("UTIL_FUOTA_RWC");
		}

		/// <summary>
		/// Starts or stops the FUOTA run. START checks the project, DUT, connection, licence and
		/// binary, and then launches StartLoraFuotaRwcAutoThread. STOP only clears gAtest_flag,
		/// which the worker polls.
		/// </summary>
		private void BT_RUN_FUOTA_RWC_TEST_Click(object sender, EventArgs e)
		{
			if (rwc.gDisp_thread_flag == 1)
			{
				popup_wait_win();
				return;
			}

			if (PrjData.PrjName.Equals("NONE"))
			{
				System.Windows.Forms.MessageBox.Show("Please create or open project, first");
				return;
			}

			if (PrjData.DutName.Equals("NONE") || GetText(CB_DUT_LIST).Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Please create DUT, first");
				return;
			}

			if (rwc.gRWC5020_IsConnected == 0)
			{
				System.Windows.Forms.MessageBox.Show(MSG_RWC502x_NOT_CONNECTED);
				return;
			}

			Button bt = BT_RUN_FUOTA_DORRIBEX_TEST;
			close_my_popup();

			rwc.gTotalElpsTime = 0;
			rwc.gTotalTimeEn = 1;

			if(!IF_PRJ_VALID())
				return;

			if(check_connection_valid_proj() == -1)
				return;

			if (bt.Text.Contains("START"))
			{
				RptChrome.Visible = false;
				RptChrome.SendToBack();

				int band_lic;
				band_lic = ck_band_lic();

				if(band_lic!=0)
				{
					System.Windows.Forms.MessageBox.Show("No BAND Option license(" + ((band_lic == 1) ? "400 MHz)" : "900 MHz)" ));
					return;
				}

				// The connection check is skipped when gTestWoEquip is 1.
				if (rwc.gTestWoEquip != 1)	{
					if (rwc.gRWC5020_IsConnected == 0)	{
						System.Windows.Forms.MessageBox.Show(MSG_RWC502x_NOT_CONNECTED);
						return;
					}
				}

				// A label that reads only ".bin" is treated as meaning no binary has been
				// selected.
				if (LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
				{
					System.Windows.Forms.MessageBox.Show("NO bin file is selected\nNeed to select a binary to test item");
					if (rwc.report_using_html)
					{
						set_log_viewer();
						show_fuota_rwc_result_as_html();
					}
					return;
				}

				rwc.gProgRunningFlag = 1;

				// The button stays disabled until the worker re-enables it at the start of the
				// test.
				bt.Enabled = false;
				bt.Text = "STOP";
				system_change_bt_img_to(bt, img_btn_stop);

				rwc.gRunStat = rwc.RUNNING_UTIL_FUOTA;
				rwc.gAtest_flag = 1;

				thr_auto_fuota = new System.Threading.Thread(StartLoraFuotaRwcAutoThread);
				thr_auto_fuota.Start();

				timer_stop_mon.Start();
			}
			else if (bt.Text.Contains("STOP"))
			{
				rwc.gRunStat = rwc.RUNNING_UTIL_FUOTA;
				bt.Text = "Waiting...";
				rwc.gAtest_flag = 0;
				set_rx_gain_warn_win_invisible();
				system_change_bt_img_to(bt, img_btn_run);
			}
		}



		private void do_util_fuota_cert_auto_win()
		{

		}

		private void save_fuota_test_result()
		{
		}



		/// <summary>
		/// Thread entry for the certification variant. The RUN click has already raised
		/// gAtest_flag, so a STOP clicked before this thread runs is kept and the run ends at its
		/// first check. It syncs the parameters, runs lora_certi_test_auto_win and clears the flags
		/// afterwards.
		/// </summary>
		private void StartLoraFuotaCertAutoThread()
		{
			rwc.gRunStat = rwc.RUNNING_UTIL_FUOTA;
			
			sync_param_btw_pc_2_dorribex5020();
			lora_certi_test_auto_win();
	
			rwc.gAtest_flag = 0;
			rwc.gProgRunningFlag = 0;
		}

	}
}
