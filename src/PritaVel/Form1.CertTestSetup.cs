/*
 * Runs the certification test screen of the main form. prepare_and_run_cert_test checks the board
 * link, the licences, the selection and the keys, then sets the shared run flags and starts a new
 * worker thread. The same button moves through start, stop and waiting states. Helper methods load
 * the parameter panel for each item, stamp begin and finish times into the result object that
 * matches the active tab or test name, and update a progress bar. The other methods write report
 * text through myAddText and re-apply a style before almost every write, so moving or removing a
 * setter changes how the following text looks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace PritaVel
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Handles a click on button BT and treats its caption as the run state. "START TEST"
		/// starts a run, a caption containing "STOP" asks for a stop and shows "Waiting...", and a
		/// caption containing "Waiting" goes back to "START TEST". The method argument only decides
		/// whether some refusals show a message box: with DUT_CTRL_METHOD_BY_RWC5020 the user
		/// sees a message, otherwise the call returns silently.
		/// </summary>
		private void prepare_and_run_cert_test(int method, Button BT)
		{
			/* method is either DORRIBEX5020 or Remote PC */
			int items_selected = 0;
			certCtrl cert;
			int my_retval;
			int err_chk;

			richTextBox1.BringToFront();
			close_my_popup();

			/* check connection of board */
			if (check_connection_valid_proj() == -1)
			{
				// If the project board link check fails, the method returns here, before any
				// caption is read.
				return;
			}

			// A caption containing "wait" in any letter case is ignored, so clicks in the waiting
			// state do nothing from this point.
			if (BT.Text.ToLower().Contains("wait") == true)
			{
				return;
			}

			// Starting with DUT command sending checked needs the DUT serial port to be open.
			// Otherwise the start is refused, with a message only when method is
			// DUT_CTRL_METHOD_BY_RWC5020.
			if(CK_SEND_CMD_2_DUT_CERTI.Checked == true && BT.Text.Equals("START TEST") == true && serialPort_dut.IsOpen == false)
			{
				if (method == dorribex.DUT_CTRL_METHOD_BY_RWC5020)
				{
					MessageBox.Show("Eventhough you make DUT_CONTROL checked\nbut serial port for controlling DUT is not opened correctly\n Please open it before test");
					return;
				}
				return;
			}

			// The skip flag and both summary boxes are reset on every click that passes the checks
			// above, stop clicks included.
			dorribex.gSkipFlag = 0;

			RTB_SUMMARY.Clear();
			RTB_TMP.Clear();

			/* handling start of test */
			if (BT.Text.Equals("START TEST") == true)
			{
				// The start checks run in this order, and each failure returns before any run flag
				// is set: certCtrl, band licence, certification licence, selection count,
				// instrument connection, empty selection, then keys.
				clear_begin_end_time_label();

				cert = get_cur_certctrl(CERT_SELETIVE);
				if (cert == null)
				{
					return;
				}

				items_selected = 0;

				// A return of 0 from ck_band_lic lets the start go on. Any other value stops it,
				// and the message names 400 MHz for a return of 1 and 900 MHz for any other
				// non-zero value.
				my_retval = ck_band_lic();
				if (my_retval != 0)
				{
					MessageBox.Show("No BAND Option license(" + (my_retval == 1 ? "400 MHz)" : "900 MHz)"));
					return;
				}

				if (ck_cert_lic() == false)
				{
					MessageBox.Show("No Certification Option license(" + LB_CFG_REGION.Text + ")");
					return;
				}

				// On the certification menu, the first child and grandchild of the tree's first
				// node are checked and the parameters are saved before the count is read. On the
				// FTC utility only the count is read. On any other menu items_selected stays 0, so
				// the start is refused below.
				if (dorribex.selected_main_menu == dorribex.MAIN_MENU_CERT)
				{
					TREE_CERTI_ALL_TC.Nodes[0].Nodes[0].Checked = true;
					TREE_CERTI_ALL_TC.Nodes[0].Nodes[0].Nodes[0].Checked = true;

					cert_save_test_params(cert.Title_idx);
					items_selected = cert.SelCnt;
				}
				else if (dorribex.selected_main_menu == dorribex.MAIN_MENU_UTIL && dorribex.selected_util_sub == dorribex.SUB_UTIL_FTC)
				{
					items_selected = cert.SelCnt;
				}

				// A disconnected instrument updates the setup status display and ends the start
				// with no message.
				if (dorribex.gRWC5020_IsConnected == 0)
				{
					system_setup_dorribex5020_stat_uncon();
					return;
				}

				if (items_selected == 0)
				{
					if (method == dorribex.DUT_CTRL_METHOD_BY_RWC5020)
					{
						MessageBox.Show("NO items are selected");
						return;
					}
					return;
				}

				err_chk = -1;
				// A result of -1 lets the start go on. Any other value stops it, and only values
				// below 12 show key_err_str at that index: 3 shows key_err_str[3], while 12 or
				// more, or a negative value other than -1, returns silently.
				err_chk = verify_lora_keys();

				if (-1 != err_chk)
				{
					if (err_chk < 12)
					{
						MessageBox.Show(dorribex.key_err_str[err_chk]);
					}
					return;
				}

				// The run flags, the run state and the STOP caption are all set before the worker
				// thread is created. The stop branch later sets gAtest_flag back to 0.
				dorribex.gProgRunningFlag = 1;
				dorribex.gAtest_flag = 1;

				dorribex.gRunStat = dorribex.RUNNING_CERTI_TEST;
				BT.Text = "STOP TEST";
				set_log_viewer();
				system_change_bt_img_to(BT, img_btn_stop);

				// Blocks the UI thread in 100 ms steps while gDisp_thread_flag is 1. This method
				// never changes that flag.
				while (dorribex.gDisp_thread_flag == 1)
				{
					Thread.Sleep(100);
				}

				/* thread terminate */
				try
				{		
					// A previous worker that is still alive is aborted before a new thread
					// replaces it. Any exception here is swallowed, including the one raised when
					// thr_auto_cert has never been assigned.
					if (thr_auto_cert.IsAlive == true)
					{
						thr_auto_cert.Abort();
					}
				}
				catch (Exception) { }

				// The buttons are disabled first. Then a new thread running
				// Start_LoraCertiAutoThread replaces thr_auto_cert, and the stop monitor and
				// seconds timers start after it.
				gui_disable_buttons_4_run_certi();
				thr_auto_cert = new Thread(Start_LoraCertiAutoThread);
				thr_auto_cert.Start();


				timer_stop_mon.Start();
				timer_sec.Start();
			}
			/* handling stop */
			else if (BT.Text.Contains("STOP") == true)
			{
				// Stop: gRunStat keeps the certification value and gAtest_flag drops to 0. After a
				// one-second pause on the UI thread the button is disabled while it shows
				// "Waiting...", the caption the wait check above ignores.
				dorribex.gRunStat = dorribex.RUNNING_CERTI_TEST;

				BT.Text = "Waiting...";
				dorribex.gAtest_flag = 0;
				set_log_viewer();

				System.Threading.Thread.Sleep(1000);
				dorribex.Dlg_Enable(BT, false);
				return;
			}
			else if (BT.Text.Contains("Waiting") == true)
			{
				// Puts back the start caption and the run image, clears gAtest_flag and hides the
				// RX gain warning.
				dorribex.gRunStat = dorribex.RUNNING_CERTI_TEST;
				BT.Text = "START TEST";
				dorribex.gAtest_flag = 0;
				system_change_bt_img_to(BT, img_btn_run);

				set_rx_gain_warn_win_invisible();
				return;
			}

			// Runs after a successful start, or when the caption matches none of the three states.
			set_rx_gain_warn_win_invisible();
		}

		/// <summary>
		/// Shows the parameter panel for the US certification item at index and fills its controls
		/// from the current certCtrl. All four panels are first moved to (20, -300), then only the
		/// matching panel is moved to (4, 22). Index 0 and any index not listed leave every panel
		/// parked there, and indexes 2, 9 and 10 share the packet-error panel.
		/// </summary>
		private void setup_us_certi_test_params(int index)
		{
			certCtrl cert;

			cert = get_cur_certctrl(CERT_SELETIVE);
			if (cert == null)
			{
				return;
			}

			LB_US_CERTI_PARAM_TITLE.Text = "[" + dorribex.Dlg_GetTrNdText(TREE_CERTI_US_TC, 0, index) + "]";
			PN_US_CERTI_PER_PARAM.Location = new Point(20, -300);
			PN_US_CERTI_2_PARAM.Location = new Point(20, -300);
			PN_US_CERTI_7_PARAM.Location = new Point(20, -300);
			PN_US_CERTI_8_PARAM.Location = new Point(20, -300);


			switch (index)
			{
				case 0:
					break;

				case 1:
					PN_US_CERTI_2_PARAM.Location = new Point(4, 22);
					// Setting NumericUpDown.Value throws when the stored value is outside the
					// control's Minimum and Maximum, so the certCtrl values must stay inside those
					// limits.
					NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Value = cert.US_CERTI_02_04_RCV_DELAY;
					break;
				case 2:
				case 9:
				case 10:
					PN_US_CERTI_PER_PARAM.Location = new Point(4, 22);
					NUM_US_CERTI_PARAM_RX_TARGET_POW.Value = cert.US_CERTI_RX12_TARGET_POW;
					NUM_US_CERTI_PARAM_RX_TARGET_PER.Value = (decimal)cert.US_CERTI_RX12_TARGET_PER;
					NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value = cert.US_CERTI_RX12_PACKET_NUM;
					break;
				case 6:
					PN_US_CERTI_7_PARAM.Location = new Point(4, 22);
					NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Value = cert.US_CERTI_07_01_RX1_DR_OFS;
					// SelectedIndex must be -1 or a valid item index, otherwise the ComboBox
					// throws.
					CB_US_CERTI_PARAM_07_01_RX2_DR.SelectedIndex = cert.US_CERTI_07_01_RX2_DR;
					NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Value = cert.US_CERTI_07_01_RX2_FRQ_IDX;

					break;

				case 7:
					PN_US_CERTI_8_PARAM.Location = new Point(4, 22);
					NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Value = cert.US_CERTI_08_01_RCV_DELAY;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Stamps the current time into LB_BEGIN_TIME, clears the finish label and copies the stamp
		/// to the result object for this test. When no certCtrl exists it returns before touching
		/// the labels, even for tests that don't use certCtrl.
		/// </summary>
		private void set_test_begin_time(string TEST_NAME = "")
		{
			certCtrl cert;

			cert = get_cur_certctrl(CERT_SELETIVE);
			if (cert == null)
			{
				return;
			}
						
			SetText(LB_BEGIN_TIME, get_current_time_mystr(DateTime.Now.ToString()));
			SetText(LB_FINISH_TIME, "");
			
			if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
			{
				// The stored date is read back from the label, so it is the string formatted by
				// get_current_time_mystr, not a DateTime.
				cert.TestBeginDate = GetText(LB_BEGIN_TIME);
				if (CK_SHOW_DEBUG_WIN.Checked == true)
				{
					myDebug_msg("set_test_begin_time()" + cert.ToString() + " t=" + LB_BEGIN_TIME.Text);
				}
			}
			else
			{
				// Outside the certification tab, TEST_NAME is matched by substring in this order,
				// so the first match wins: a name containing both "MFG" and "PERF_PER" counts as
				// MFG. An empty or unmatched name only updates the labels.
				if (TEST_NAME.Contains("MFG") == true)
				{
					perf.MfgBeginDate = GetText(LB_BEGIN_TIME);
				}
				else if (TEST_NAME.Contains("PERF_PER") == true)
				{
					perf.PerTestBeginDate = GetText(LB_BEGIN_TIME);
				}
				else if (TEST_NAME.Contains("PERF_LBT") == true)
				{
					perf.LbtBeginDate = GetText(LB_BEGIN_TIME);
				}
				else if (TEST_NAME.Contains("PERF_NREG") == true)
				{
					perf.NrtBeginDate = GetText(LB_BEGIN_TIME);
				}
				else if (TEST_NAME.Contains("UTIL_FUOTA_CERT") == true)
				{
					myCertFt.TestBeginDate = GetText(LB_BEGIN_TIME);
				}
				else if (TEST_NAME.Contains("UTIL_FUOTA_DORRIBEX") == true)
				{
					perf.FotrBeginDate = GetText(LB_BEGIN_TIME);
				}
			}
		}

		/// <summary>
		/// Works like set_test_begin_time but for the finish label. It also turns the matching
		/// elapsed-time total into a string with time_to_string. The certification tab stores only
		/// the finish date, with no elapsed string.
		/// </summary>
		private void set_test_finish_time(string TEST_NAME = "")
		{
			certCtrl cert;

			cert = get_cur_certctrl(CERT_SELETIVE);
			if (cert == null)
			{
				return;
			}

			SetText(LB_FINISH_TIME, get_current_time_mystr(DateTime.Now.ToString()));

			if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
			{
				cert.TestFinishDate = GetText(LB_FINISH_TIME);
			}
			else
			{
				if (TEST_NAME.Contains("MFG") == true)
				{
					perf.MfgFinishDate = GetText(LB_FINISH_TIME);
					perf.MfgElapsedTimeStr = time_to_string(perf.gMfgTotElapsedTime);
				}
				else if (TEST_NAME.Contains("PERF_PER") == true)
				{
					perf.PerTestFinishDate = GetText(LB_FINISH_TIME);
					perf.PerElapsedTimeStr = time_to_string(perf.gPerfPerTotElapsedTime);
				}
				else if (TEST_NAME.Contains("PERF_LBT") == true)
				{
					perf.LbtFinishDate = GetText(LB_FINISH_TIME);
					perf.LbtElapsedTimeStr = time_to_string(perf.gPerfLbtTotElapsedTime);
				}
				else if (TEST_NAME.Contains("PERF_NREG") == true)
				{
					perf.NrtFinishDate = GetText(LB_FINISH_TIME);
					perf.NrtElapsedTimeStr = time_to_string(perf.gPerfNonRegTotElapsedTime);
				}
				else if (TEST_NAME.Contains("UTIL_FUOTA_CERT") == true)
				{
					// The FUOTA certification finish is stored in myCertFt, but its elapsed time
					// is read from perf.gFuotaCertTotElapsedTime.
					myCertFt.TestFinishDate = GetText(LB_FINISH_TIME);
					myCertFt.ElapsedTimeStr = time_to_string(perf.gFuotaCertTotElapsedTime);
				}
				else if (TEST_NAME.Contains("UTIL_FUOTA_DORRIBEX") == true)
				{
					perf.FotrFinishDate = GetText(LB_FINISH_TIME);
					perf.FotrElapsedTimeStr = time_to_string(perf.gFuotaRWCTotElapsedTime);
				}
			}
		}

		/// <summary>
		/// Writes the [TEST INFORMATION] block through myAddText to richTextBox1 and RPT_N_TMP:
		/// project, DUT, tester serial SN and UTC-offset time, between two PERF_HEAD_STR_LINE
		/// rules. The heading is Lavender and the body lines are White, all at 9 pt regular.
		/// </summary>
		private void lora_certi_face_title(string SN)
		{
			myAddText(richTextBox1, RPT_N_TMP, "\n\n" + "\t");
			set_myRtbText_fcolor(Color.Lavender);
			set_mytext_regular(9.0f);
			myAddText(richTextBox1, RPT_N_TMP, "[TEST INFORMATION]" + "\n");
			set_myRtbText_fcolor(Color.White);
			set_mytext_regular(9.0f);
			myAddText(richTextBox1, RPT_N_TMP, "\t" + PERF_HEAD_STR_LINE + "\n");
			set_mytext_regular(9.0f);
			myAddText(richTextBox1, RPT_N_TMP, "\t\t" + "PROJECT NAME     : " + PrjData.PrjName + "\n");
			set_mytext_regular(9.0f);
			myAddText(richTextBox1, RPT_N_TMP, "\t\t" + "DUT NAME         : " + PrjData.DutName + "\n");
			set_mytext_regular(9.0f);
			myAddText(richTextBox1, RPT_N_TMP, "\t\t" + "TESTER SERIAL    : " + SN + "\n");
			set_mytext_regular(9.0f);
			myAddText(richTextBox1, RPT_N_TMP, "\t\t" + "TEST DATE & TIME : " + get_utc_offset_time() + "\n");
			set_mytext_regular(9.0f);
			myAddText(richTextBox1, RPT_N_TMP, "\t" + PERF_HEAD_STR_LINE + "\n\n");
			set_mytext_regular(9.0f);
		}

		private void send_cmd_cert_eu_params(int items_idx, int to)
		{
			// Only for the EU items 04_1c, 05_9a, 05_9b and 05_9c, sends three remote commands
			// that carry the target power, target PER and packet count from the EU numeric
			// controls. Every other item sends nothing.
			if (EU_CERTI_04_1c == items_idx ||
				EU_CERTI_05_9a == items_idx ||
				EU_CERTI_05_9b == items_idx ||
				EU_CERTI_05_9c == items_idx)
			{
				rmt.query_remote_cmd(rmt.lora_conf_certi_tx_pow + " " + NUM_EU_PARAM_RX_TARGET_POW.Value.ToString());
				rmt.query_remote_cmd(rmt.lora_conf_certi_per + " " + NUM_EU_PARAM_RX_TARGET_PER.Value.ToString());
				rmt.query_remote_cmd(rmt.lora_conf_certi_num_packet + " " + NUM_EU_PARAM_RX_PACKET_NUM.Value.ToString());
			}
		}

		private void set_test_proc_percent(int testing, int tot_num)
		{
			try
			{
				// Sets the progress bar to testing as a percentage of tot_num, capped at 100. For
				// example, 7 of 20 gives 35, and 25 of 20 gives 125, which becomes 100. Negative
				// results are not raised to 0. Any exception thrown by the bar update is
				// swallowed.
				int per = (int)(((((float)testing) * 100.0) / (float)tot_num));
				per = (per >= 100) ? 100 : per;
				dorribex.Dlg_SetPrgBar(PRG_CREATING_DOC, per);

			}
			catch (Exception) { }
		}

		/// <summary>
		/// Walks the subtree of treeNode depth-first. Every node whose Name contains "TITLE" is
		/// expanded. Every other node whose Name or Text contains testedItem turns green, is made
		/// visible, gets " - Testing" appended and is scrolled into view. Because matching is by
		/// substring, a short testedItem such as "1" marks every node whose name or text contains
		/// 1.
		/// </summary>
		private void set_eu_certi_testing_str_text_n_color(TreeNode treeNode, string testedItem)
		{
			/* here, treeNode indicats TREE_CERTI_EU_TC */
			foreach (TreeNode tn in treeNode.Nodes)
			{
				if (tn.Name.Contains("TITLE") == true)
				{
					tn.Expand();
				}
				if (tn.Name.Contains("TITLE") != true)
				{
					if (tn.Name.Contains(testedItem) || tn.Text.Contains(testedItem))
					{
						tn.ForeColor = Color.Green;
						dorribex.Dlg_SetTrNdEnvis(tn.TreeView, tn);

						// Keeps the suffix from being added again when the same item is marked
						// more than once.
						if (GetNdText(tn).Contains(" - Testing") == false)
						{
							SetNdText(tn.TreeView, tn, GetNdText(tn) + " - Testing");
						}
						tn.EnsureVisible();
					}
				}

				if (tn.Nodes.Count > 0)
				{
					set_eu_certi_testing_str_text_n_color(tn, testedItem);
				}
			}
		}

		private void set_mytext_underline()
		{
			mySetRtbFont("Consolas", FontStyle.Underline);
		}

		private void set_mytext_bcolor(Color myColor)
		{
			// Only stores the color in gRtbBackColor; no text is written here.
			gRtbBackColor = myColor;
		}

		private void set_mytext_head(float fsize)
		{
			mySetRtbFont("Calibri", fsize, FontStyle.Regular);
		}
		/* test summary */
		private void link_msg_header_title(int test_idx)
		{
			// Writes the report's date block and the [LINK MESSAGE] title. For
			// PERF_PER_POW_CLK_TEST_IDX the date block is skipped and the performance title is
			// used; any other index gets the date block and the link title.
			// set_header_text_link_msg passes its cert_cate here. Any exception is swallowed, so a
			// partly written header can be left behind.
			try
			{
				/* header title */
				set_mytext_head(9.0f);
				set_mytext_bcolor(Color.White);
				if (test_idx != PERF_PER_POW_CLK_TEST_IDX)
				{
					myAddText(richTextBox1, RPT_N_TMP, dorribex.REPORT_INDENT + "\n" + "\t" + "[TEST DATE & TIME]" + "\n" + "\t" + get_utc_offset_time() + "\n\n");
					set_mytext_head(9.0f);
				}
				// With HTML writing on, two line breaks are sent to the HTML document in the
				// current RTB color.
				if(gUSE_HTML_WRITING == true)
				{
					dorribex.html_write(gRtbColor, "<br><br>", dorribex.doc_idx);
				}
				myAddText(richTextBox1, RPT_N_TMP, "\n" + dorribex.REPORT_INDENT + "[LINK MESSAGE]" + "\n");
				set_mytext_head(9.0f);
				//	타이틀 작성
				myAddText(richTextBox1, RPT_N_TMP, dorribex.REPORT_INDENT);
				// The title is written underlined on light gray. The back color then goes back to
				// white for the text that follows.
				set_mytext_bcolor(Color.LightGray);
				set_mytext_underline();
				set_linktext_regular();
				if(test_idx == PERF_PER_POW_CLK_TEST_IDX)
				{
					myAddText(richTextBox1, RPT_N_TMP, dorribex.LINK_MSG_TITLE_STR_PERF);
				}
				else
				{
					myAddText(richTextBox1, RPT_N_TMP, dorribex.LINK_MSG_TITLE_STR_LINK);
				}
				set_mytext_bcolor(Color.White);
				set_linktext_regular();
			}
			catch (Exception)
			{
			}
		}

		private void set_mytext_summary_format()
		{
			mySetRtbFont("Consolas", 8.25f, FontStyle.Regular);
		}


		/// <summary>
		/// Writes the [TEST CONDITION] block for FUOTA item item_idx from the FUOTA controls,
		/// always through myCertFt. Each field is printed only while its control is Visible, so
		/// hidden options drop out of the report. Item 05_01 matches both the fragmentation block
		/// and the multicast block, so it gets both. The block always ends with a rule line and
		/// switches back to the 9 pt heading font.
		/// </summary>
		private void disp_fuota_test_condition(int item_idx)
		{
			certCtrl Cert = myCertFt;

			if (Cert == null) return;

			set_mytext_summary_format();
			myAddText(richTextBox1, RPT_N_TMP, "\t" + "[TEST CONDITION]" + "\n");
			set_mytext_summary_format();
			myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + PERF_HEAD_STR_LINE + "\n");
			set_mytext_summary_format();

			if(item_idx == Cert.FUOTA_CERTI_01_02)
			{
				if(NUM_FUOTA_APP_PERIOD.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "PERIOD" + "   :  " + "\t" + NUM_FUOTA_APP_PERIOD.Text + "\n");
				}
				set_mytext_summary_format();
			}

			if (item_idx == Cert.FUOTA_CERTI_02_02)
			{
				myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "[REBOOT TIME]" + "\n");
				set_mytext_summary_format();
				myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "TIME" + "\n");
				set_mytext_summary_format();

				// Reboot time prints the TIME fields, ASAP or CANCEL for the first checked option,
				// or nothing if none is checked. The three count-down options are checked one by
				// one, so every checked option is printed.
				if (RB_FUOTA_RBT_TIME.Checked == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "YEAR    : " + NUM_FUOTA_RBTIME_YEAR.Text + "\n");
					set_mytext_summary_format();
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "MONT    : " + NUM_FUOTA_RBTIME_MONTH.Text + "\n");
					set_mytext_summary_format();
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "DAY     : " + NUM_FUOTA_RBTIME_DAY.Text + "\n");
					set_mytext_summary_format();
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "HOUR    : " + NUM_FUOTA_RBTIME_HOUR.Text + "\n");
					set_mytext_summary_format();
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "MIN     : " + NUM_FUOTA_RBTIME_MIN.Text + "\n");
					set_mytext_summary_format();
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "SEC     : " + NUM_FUOTA_RBTIME_SEC.Text + "\n");
					set_mytext_summary_format();
				}
				else if (RB_FUOTA_RBT_ASAP.Checked == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "ASAP" + "\n");
				}
				else if (RB_FUOTA_RBT_CANCEL.Checked == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "CANCEL" + "\n\n");
				}

				set_mytext_summary_format();
				myAddText(richTextBox1, RPT_N_TMP, "\t" + "[COUNT DOWN]" + "\n");
				set_mytext_summary_format();

				if (RB_FUOTA_RBT_CD_VAL.Checked == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "VALUE   : " + NUM_FUOTA_REBOOT_CD_VALUE.Text + "\n");
				}
				set_mytext_summary_format();
				if (RB_FUOTA_RBT_CD_ASAP.Checked == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "ASAP" + "\n");
				}
				set_mytext_summary_format();
				if (RB_FUOTA_RBT_CD_CANCEL.Checked == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "CANCEL" + "\n");
				}
				set_mytext_summary_format();
			}

			if (item_idx == Cert.FUOTA_CERTI_02_03)
			{
				if(NUM_FUOTA_DEL_FW_VER.Visible == true)
				{
					// The hexadecimal fields get a 0x prefix, and the control text after it is
					// printed unchanged.
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "FW VERSION" + "    :  " + "\t" + "0x" + NUM_FUOTA_DEL_FW_VER.Text + "\n");
				}
				set_mytext_summary_format();
			}

			if (item_idx == Cert.FUOTA_CERTI_04_01)
			{
				myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "[FRAGMENTATION]" + "\n");
				set_mytext_summary_format();

				if (CB_UTIL_FUOTA_FRAG_SESSION.Visible == true)
				{
					// Fragment index and algorithm print SelectedIndex, so a combo box with no
					// selection prints -1.
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "FRAGMENT INDEX         :" + "\t" + CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex.ToString() + "\n");
				}
				set_mytext_summary_format();

				if (NUM_FUOTA_FRAG_SIZE.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "FRAGMENT SIZE          :" + "\t" + NUM_FUOTA_FRAG_SIZE.Value.ToString() + "\n");
				}
				set_mytext_summary_format();

				if (TB_FUOTA_DESC.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "DESCRIPTOR             :" + "\t" + "0x" + TB_FUOTA_DESC.Text + "\n");
				}
				set_mytext_summary_format();

				if (CB_UTIL_FUOTA_FRAG_ALGO.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "FRAG ALGORITHM         :" + "\t" + CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex.ToString() + "\n");
				}
				set_mytext_summary_format();

				if (CB_FUOTA_REDUN.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "REDUNDANCE LEVEL       :" + "\t" + CB_FUOTA_REDUN.Text + "\n");
				}
				set_mytext_summary_format();

				if (CB_FUOTA_PKT_LOST.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "PACKET LOST            :" + "\t" + CB_FUOTA_PKT_LOST.Text + "\n");
				}
				set_mytext_summary_format();
			}

			if (item_idx == Cert.FUOTA_CERTI_05_01)
			{
				myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "[FRAGMENTATION]" + "\n");
				set_mytext_summary_format();

				if (CB_UTIL_FUOTA_FRAG_SESSION.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "FRAGMENT INDEX         :" + "\t" + CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex.ToString() + "\n");
				}
				set_mytext_summary_format();

				if (NUM_FUOTA_FRAG_SIZE.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "FRAGMENT SIZE          :" + "\t" + NUM_FUOTA_FRAG_SIZE.Value.ToString() + "\n");
				}
				set_mytext_summary_format();

				if (TB_FUOTA_DESC.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "DESCRIPTOR             :" + "\t" + "0x" + TB_FUOTA_DESC.Text + "\n");
				}
				set_mytext_summary_format();
				
				if (CB_UTIL_FUOTA_FRAG_ALGO.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "FRAG ALGORITHM         :" + "\t" + CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex.ToString() + "\n");
				}
				set_mytext_summary_format();

				if (NUM_FUOTA_NB_FRAG.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "NB FRAGMENT            :" + "\t" + NUM_FUOTA_NB_FRAG.Text + "\n");
				}
				set_mytext_summary_format();

				if (LB_FUOTA_BIN_FNAME.Visible == true)
				{
					// Only the file name of the binary path is printed; for example, C:\fw\app.bin
					// prints app.bin.
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "BIN FNAME              :" + "\t" + Path.GetFileName(LB_FUOTA_BIN_FNAME.Text) + "\n");
				}
				set_mytext_summary_format();

				if (CB_FUOTA_REDUN.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "REDUNDANCE LEVEL       :" + "\t" + CB_FUOTA_REDUN.Text + "\n");
				}
				set_mytext_summary_format();

				if (CB_FUOTA_PKT_LOST.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "PACKET LOST            :" + "\t" + CB_FUOTA_PKT_LOST.Text + "\n");
				}
				set_mytext_summary_format();
			}


			if(item_idx == Cert.FUOTA_CERTI_03_01 || item_idx == Cert.FUOTA_CERTI_03_02 || item_idx == Cert.FUOTA_CERTI_05_01)
			{
				// The [MULTICAST] heading is printed only while the group combo box is visible,
				// even if other multicast fields are shown.
				if (CB_FUOTA_MC_GRP.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\n" + "\t" + "\t" + "[MULTICAST]" + "    " + "\n");
				}
				set_mytext_summary_format();

				if (CB_FUOTA_MC_GRP.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "MC GROUP               :" + "\t" + CB_FUOTA_MC_GRP.Text + "\n");
				}
				set_mytext_summary_format();

				if (TB_FUOTA_MC_ADDR.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "MC ADDR                :" + "\t" + "0x" + TB_FUOTA_MC_ADDR.Text + "\n");
				}
				set_mytext_summary_format();

				if (NUM_FUOTA_MC_FREQ.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "MC FREQUENCY           :" + "\t" + NUM_FUOTA_MC_FREQ.Text + "\n");
				}
				set_mytext_summary_format();

				if (CB_FUOTA_DL_DR.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "MC DR                  :" + "\t" + CB_FUOTA_DL_DR.Text + "\n");
				}
				set_mytext_summary_format();

				if (NUM_FUOTA_MC_INTV.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "MC INTERVAL            :" + "\t" + NUM_FUOTA_MC_INTV.Text + " Sec" + "\n");
				}
				set_mytext_summary_format();

				if (TB_GEN_APP_KEY.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "GEN_AKEY               :" + "\t" + "0x" + TB_GEN_APP_KEY.Text + "\n");
				}
				set_mytext_summary_format();

				if (TB_FUOTA_MKEY.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "MC KEY                 :" + "\t" + "0x" + TB_FUOTA_MKEY.Text + "\n");
				}
				set_mytext_summary_format();

				if (CB_FUOTA_REDUN.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "REDUNDANCE LEVEL       :" + "\t" + CB_FUOTA_REDUN.Text + "\n");
				}
				set_mytext_summary_format();

				if (CB_FUOTA_PKT_LOST.Visible == true)
				{
					myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t" + "\t" + "PACKET LOST            :" + "\t" + CB_FUOTA_PKT_LOST.Text + "\n");
				}
				set_mytext_summary_format();
			}
			// The closing rule is written for every item_idx, even one that matched no block.
			myAddText(richTextBox1, RPT_N_TMP, "\t" + "\t");
			set_mytext_summary_format();
			myAddText(richTextBox1, RPT_N_TMP, PERF_HEAD_STR_LINE + "\n\n");
			set_mytext_head(9.0f);
		}

		/* setting header text, link msg , purpose */
		private void set_header_text_link_msg(int cert_cate, int title_index, int items_idx)
		{
			// Builds the report heading for one test item. On the certification menu or the FTC
			// utility it puts a title box from item_name_full_str[items_idx], with asterisks
			// removed, into richTextBox1 and RTB_TMP, and into the HTML document when that is on.
			// It then adds the test purpose or FUOTA condition, unless cert_cate is the all,
			// retransmit, similar, class B or class C category. The link message header is written
			// on every menu, and any exception, such as a bad items_idx, ends the method silently.
			try
			{
				// && binds tighter than ||, so this reads as: certification menu, or the utility
				// menu together with the FTC sub-menu.
				if(dorribex.selected_main_menu == dorribex.MAIN_MENU_CERT || dorribex.selected_main_menu == dorribex.MAIN_MENU_UTIL && dorribex.selected_util_sub == dorribex.SUB_UTIL_FTC)
				{
					certCtrl Cert;
					Cert = get_cur_certctrl(CERT_SELETIVE);
					if (Cert == null)
						return;

					string tmpTopName = "";
					
					myAddText(richTextBox1, RPT_N_TMP, "\n");
					
					tmpTopName = Cert.item_name_full_str[items_idx];
					tmpTopName = tmpTopName.Replace("*", "");
					make_title_box(richTextBox1, tmpTopName);
					make_title_box(RTB_TMP, tmpTopName);

					if(gUSE_HTML_WRITING == true)
					{
						dorribex.html_write(Color.DarkBlue, tmpTopName, dorribex.doc_idx);
					}

					if (CERT_ALL_TEST_IDX != cert_cate && CERT_ALL_RETX_TEST_IDX != cert_cate && CERT_ALL_SIMIL_TEST_IDX != cert_cate && CERT_CLS_B_TEST_IDX != cert_cate && CERT_CLS_C_TEST_IDX != cert_cate)
					{
						if (dorribex.selected_main_menu == dorribex.MAIN_MENU_CERT)
						{
							mySetRtbFont("Calibri", 9.0f, FontStyle.Regular, Color.White);
							myAddText(richTextBox1, RPT_N_TMP, dorribex.REPORT_INDENT);
							mySetRtbFont("Consolas", 8.25f, FontStyle.Regular, Color.Black);
							myAddText(richTextBox1, RPT_N_TMP, "[ TEST PURPOSE ]\n");
							mySetRtbFont("Consolas", 8.25f, FontStyle.Regular, Color.Black);
							try
							{
								// US and IN purposes are indexed by item and other regions by
								// title. With title_index 2 and items_idx 5, US uses
								// test_purpose[5] and other regions use test_purpose[2]. An index
								// out of range is swallowed, so the purpose line is left out but
								// the heading stays.
								if (Cert.IdNum == CERTI_ENUM_US || Cert.IdNum == CERTI_ENUM_IN)
								{
									myAddText(richTextBox1, RPT_N_TMP, dorribex.REPORT_INDENT + Cert.test_purpose[items_idx] + dorribex.REPORT_INDENT + " : " + tmpTopName);
								}
								else
								{
									myAddText(richTextBox1, RPT_N_TMP, dorribex.REPORT_INDENT + Cert.test_purpose[title_index] + dorribex.REPORT_INDENT + " : " + tmpTopName);
								}
							}
							catch
							{

							}
						}

						if (dorribex.selected_main_menu == dorribex.MAIN_MENU_UTIL && dorribex.selected_util_sub == dorribex.SUB_UTIL_FTC)
						{					
							// Only these seven FUOTA items have a condition block; any other FTC
							// item gets no condition text.
							if (items_idx == Cert.FUOTA_CERTI_01_02
								|| items_idx == Cert.FUOTA_CERTI_02_02
								|| items_idx == Cert.FUOTA_CERTI_02_03
								|| items_idx == Cert.FUOTA_CERTI_03_01
								|| items_idx == Cert.FUOTA_CERTI_03_02
								|| items_idx == Cert.FUOTA_CERTI_04_01
								|| items_idx == Cert.FUOTA_CERTI_05_01
								)
							{
								disp_fuota_test_condition(items_idx);
							}
						}
					}
				}
				
				link_msg_header_title(cert_cate);
			}
			catch (Exception)
			{

			}
		}
	}
}
