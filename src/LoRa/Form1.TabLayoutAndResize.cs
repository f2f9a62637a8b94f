/*
 * Manages the main window's layout and a few configuration handlers. do_resize is a polling loop.
 * Every 500 ms it checks flags shared through Module1, and when a resize is pending and no
 * command, link-message or analysis work is running, it applies one batch of size and position
 * changes on the UI thread through Invoke. The tab-specific helpers such as
 * set_cert_tabs_size_and_pos run only when their tab is selected. Other methods refresh views from
 * combo and button events, send a region-dependent uplink channel command through
 * query_remote_cmd, and enable checkboxes from the bits of a numeric mask.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
namespace LoRa
{
	public partial class Form1: Form
	{

		/// <summary>
		/// While gOpeningDutDataflag equals 1 this handler does nothing. Otherwise it refreshes
		/// test-item visibility first and then the status bar.
		/// </summary>
		private void CK_ERR_CHK_METHOD_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 1)
			{
			}
			else
			{
				setup_test_item_vis_ato_class_n_mode_in_perftab();
				set_config_display_status_bar();
			}
		}

		/// <summary>
		/// Acts only when gAtest_flag is 0. It hides four panels and the config window, then
		/// refreshes the channel list unless the certification tab is selected.
		/// </summary>
		private void BT_DUT_PORT_OPEN_2_Click(object sender, EventArgs e)
		{
			if (Module1.gAtest_flag == 0)
			{
				PN_CONFIG.Visible = false;
				PN_CREATING_DUT.Visible = false;
				PN_REPORT_LIST_BOX.Visible = false;
				PN_DUT_CMD.Visible = false;
				// g is true when either scan button's text contains "STOP", so the control panel
				// stays visible while a scan is shown as running.
				bool g = BT_SCAN_RWC_COMP.Text.Contains("STOP") || BT_SCAN_IP.Text.Contains("STOP") ? true : false;
				PN_RWC5020A_CONTROL.Visible = g;
				set_config_win_invisible();
				if (TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI)
				{
					update_ch_list_ato_region_in_cfg_win();
				}
			}
		}

		/// <summary>
		/// gResizingCertWin_flag guards against re-entry. A second call made while it is 1 returns
		/// at once. Every size here is derived from the form height or from TAB_CERTI_SUB.
		/// do_resize sets TAB_CERTI_SUB before calling this method.
		/// </summary>
		private void set_cert_tabs_size_and_pos()
		{
			if (Module1.gResizingCertWin_flag == 1)
			{
				return;
			}
			Module1.gResizingCertWin_flag = 1;
			PN_CERTI_REGION.Size = new Size(PN_CERTI_REGION.Size.Width, this.Height - 196);
			PN_CERTI_REGION_SHAOW.Size = new Size(PN_CERTI_REGION_SHAOW.Size.Width, this.Height - 195);
			// Each region's parameter group box is 35 px narrower than the sub-tab. With the 537
			// px width set in do_resize, that gives 502 px.
			GRB_EU_CERTI_PARAMS.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, GRB_EU_CERTI_PARAMS.Size.Height);
			GRB_US_CERTI_PARAMS.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, GRB_US_CERTI_PARAMS.Size.Height);
			GRB_AS_CERTI_PARAMS.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, GRB_AS_CERTI_PARAMS.Size.Height);
			GRB_KR_CERTI_PARAMS.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, GRB_KR_CERTI_PARAMS.Size.Height);
			GRB_IN_CERTI_PARAMS.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, GRB_IN_CERTI_PARAMS.Size.Height);
			GRB_SKT_CERTI_PARAMS.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, GRB_SKT_CERTI_PARAMS.Size.Height);
			// The group boxes are pinned near the bottom at Y = height - 147. For a sub-tab height
			// of 600 this is 600 - 176 + 29 = 453.
			GRB_EU_CERTI_PARAMS.Location = new Point(GRB_EU_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);
			GRB_US_CERTI_PARAMS.Location = new Point(GRB_US_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);
			GRB_AS_CERTI_PARAMS.Location = new Point(GRB_AS_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);
			GRB_KR_CERTI_PARAMS.Location = new Point(GRB_KR_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);
			GRB_IN_CERTI_PARAMS.Location = new Point(GRB_IN_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);
			GRB_SKT_CERTI_PARAMS.Location = new Point(GRB_SKT_CERTI_PARAMS.Location.X, TAB_CERTI_SUB.Size.Height - 176 + 29);
			// The test-case trees are the sub-tab height minus 219 tall. For a height of 600 they
			// are 381 px.
			TREE_CERTI_EU_TC.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);
			TREE_CERTI_ALL_TC.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);
			TREE_CERTI_US_TC.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);
			TREE_CERTI_AS_TC.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);
			TREE_CERTI_KR_TC.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);
			TREE_CERTI_IN_TC.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);
			TREE_CERTI_SK_TC.Size = new Size(TAB_CERTI_SUB.Size.Width - 35, TAB_CERTI_SUB.Size.Height - 219);


			// These panel heights are read from the tree heights set just above, so these lines
			// must stay after them. A tree of 381 px gives a panel of 362 px.
			this.panel50.Size = new Size(this.panel50.Size.Width, this.TREE_CERTI_EU_TC.Size.Height - 19);
			this.panel54.Size = new Size(this.panel54.Size.Width, this.TREE_CERTI_US_TC.Size.Height - 19);
			this.panel65.Size = new Size(this.panel65.Size.Width, this.TREE_CERTI_AS_TC.Size.Height - 19);
			this.panel78.Size = new Size(this.panel78.Size.Width, this.TREE_CERTI_KR_TC.Size.Height - 19);
			this.panel66.Size = new Size(this.panel66.Size.Width, this.TREE_CERTI_SK_TC.Size.Height - 19);
			Module1.gResizingCertWin_flag = 0;
		}

		/// <summary>
		/// Gives each listed link-command group box a fixed 425 x 75 size. The form size plays no
		/// part, and the resize loop does not call this method.
		/// </summary>
		private void set_link_cmd_tabs_size_and_pos()
		{
			GRB_USER_DEFINED_MAC_PARAM_1.Size = new Size(425, 75);
			GRB_GWT_RESET_INDI_1.Size = new Size(425, 75);
			GRB_GWT_RESET_INDI_2.Size = new Size(425, 75);
			GRB_GWT_RESET_INDI_3.Size = new Size(425, 75);
			GRB_GWT_DEV_MD_INDI_1.Size = new Size(425, 75);
			GRB_GWT_DEV_MD_INDI_2.Size = new Size(425, 75);
			GRB_GWT_DEV_MD_INDI_3.Size = new Size(425, 75);
			GRB_ECHO_RQST_TM_CONFIG_1.Size = new Size(425, 75);
			GRB_ECHO_RQST_TM_CONFIG_2.Size = new Size(425, 75);
			GRB_ECHO_RQST_TM_CONFIG_3.Size = new Size(425, 75);
			GRB_LINK_ADR_PARAM_CONFIG_1.Size = new Size(425, 75);
			GRB_LINK_ADR_PARAM_CONFIG_2.Size = new Size(425, 75);
			GRB_LINK_ADR_PARAM_CONFIG_3.Size = new Size(425, 75);
			GRB_RX_PARAM_CONFIG_1.Size = new Size(425, 75);
			GRB_RX_PARAM_CONFIG_2.Size = new Size(425, 75);
			GRB_RX_PARAM_CONFIG_3.Size = new Size(425, 75);
			GRB_TX_PARAM_CONFIG_1.Size = new Size(425, 75);
			GRB_TX_PARAM_CONFIG_2.Size = new Size(425, 75);
			GRB_TX_PARAM_CONFIG_3.Size = new Size(425, 75);
			GRB_NEW_CH_PARAM_CONFIG_1.Size = new Size(425, 75);
			GRB_NEW_CH_PARAM_CONFIG_2.Size = new Size(425, 75);
			GRB_NEW_CH_PARAM_CONFIG_3.Size = new Size(425, 75);
			GRB_RX_TIMING_PARAM_CONFIG_1.Size = new Size(425, 75);
			GRB_RX_TIMING_PARAM_CONFIG_2.Size = new Size(425, 75);
			GRB_RX_TIMING_PARAM_CONFIG_3.Size = new Size(425, 75);
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_1.Size = new Size(425, 75);
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_2.Size = new Size(425, 75);
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_3.Size = new Size(425, 75);
			GRB_DUTY_CYCLE_PARAM_CONFIG_1.Size = new Size(425, 75);
			GRB_DUTY_CYCLE_PARAM_CONFIG_2.Size = new Size(425, 75);
			GRB_DUTY_CYCLE_PARAM_CONFIG_3.Size = new Size(425, 75);
			GRB_DL_CH_PARAM_CONFIG_1.Size = new Size(425, 75);
			GRB_DL_CH_PARAM_CONFIG_2.Size = new Size(425, 75);
			GRB_DL_CH_PARAM_CONFIG_3.Size = new Size(425, 75);
			GRB_FORCE_REJOIN_REQ_1.Size = new Size(425, 75);
			GRB_FORCE_REJOIN_REQ_2.Size = new Size(425, 75);
			GRB_FORCE_REJOIN_REQ_3.Size = new Size(425, 75);
			GRB_ADR_SETUP_REQ_1.Size = new Size(425, 75);
			GRB_ADR_SETUP_REQ_2.Size = new Size(425, 75);
			GRB_ADR_SETUP_REQ_3.Size = new Size(425, 75);
			GRB_PING_SLOT_CH_REQ_1.Size = new Size(425, 75);
			GRB_PING_SLOT_CH_REQ_2.Size = new Size(425, 75);
			GRB_PING_SLOT_CH_REQ_3.Size = new Size(425, 75);
			GRB_BEACON_FREQ_1.Size = new Size(425, 75);
			GRB_BEACON_FREQ_2.Size = new Size(425, 75);
			GRB_BEACON_FREQ_3.Size = new Size(425, 75);
			GRB_REJOIN_SETUP_REQ_1.Size = new Size(425, 75);
			GRB_REJOIN_SETUP_REQ_2.Size = new Size(425, 75);
			GRB_REJOIN_SETUP_REQ_3.Size = new Size(425, 75);
			GRB_ENABLE_CW_TM_CONFIG_1.Size = new Size(425, 75);
			GRB_ENABLE_CW_TM_CONFIG_2.Size = new Size(425, 75);
			GRB_ENABLE_CW_TM_CONFIG_3.Size = new Size(425, 75);
		}

		/// <summary>
		/// Loops until gStop_resizing is 1, sleeping between passes. Called on the UI thread it
		/// would block that thread, and its Invoke calls are what marshal the layout work onto the
		/// UI thread.
		/// </summary>
		private void do_resize()
		{
			while (true)
			{
				// A pass works only when a resize is requested (gWaitingResize is 1) and none is
				// under way (gSizeChanging is 0). gSizeChanging stays 1 for the whole pass.
				if (Module1.gSizeChanging == 0 && Module1.gWaitingResize == 1)
				{
					Module1.gSizeChanging = 1;
					// When deferred is true, gWaitingResize is left at 1, so the next pass retries
					// the resize.
					bool deferred = false;
					// When the form is minimized no layout is done, and the request is still
					// cleared further down.
					if (WindowState != FormWindowState.Minimized)
					{
						try
						{
							// While a command is being transmitted, link messages are being
							// fetched or the analysis thread is busy, the resize is postponed. It
							// is retried every 500 ms until all three flags are clear.
							if (Module1.gTrasmitting_cmd == 1 || Module1.gGetting_link_msg == 1 || Module1.gThread_LA_Busy_Flag == 1)
							{
								Module1.gSizeChanging = 0;
								Module1.gWaitingResize = 1;
								deferred = true;
							}
							else
							{
								// Invoke runs the delegate synchronously on the UI thread.
								// deferred is a captured local, so a value assigned inside the
								// delegate is seen once Invoke returns.
								Invoke((MethodInvoker)delegate
								{
								int LOC_X;

								// LOC_X is the x boundary where the right-hand area starts. For a
								// form width of 1600, PN_GRAPH_BACK becomes 1600 - 683 - 40 = 877
								// wide and PN_REPORT_WIN becomes 1600 - 683 - 22 = 895 wide.
								LOC_X = 683;

								PN_GRAPH_BACK.Size = new Size(this.Width - LOC_X - 40, 217);
								// The PER panel is centred in the graph area. The two power panels
								// sit either side of the centre, each with a 5 px gap.
								PN_DRAW_PER.Location = new Point(PN_GRAPH_BACK.Size.Width / 2 - PN_DRAW_PER.Size.Width / 2, PN_DRAW_PER.Location.Y);
								PN_DRAW_TPOW_CHIDX.Location = new Point(PN_GRAPH_BACK.Size.Width / 2 - PN_DRAW_TPOW_CHIDX.Size.Width - 5, this.PN_DRAW_TPOW_CHIDX.Location.Y);
								PN_DRAW_TPOW_PIDX.Location = new Point(PN_GRAPH_BACK.Size.Width / 2 + 5, this.PN_DRAW_TPOW_PIDX.Location.Y);
								PN_TIME_WIN.Location = new Point(this.Size.Width - LOC_X - 206, 1);
								PN_STATUS_BOTTOM.Location = new Point(0, this.Height - 63);
								PN_STATUS_BOTTOM.Size = new Size(this.Width - 11, 25);
								TB_CURRENT_WORK.Location = new Point(this.Width / 2 - TB_CURRENT_WORK.Size.Width / 2, TB_CURRENT_WORK.Location.Y);
								PB_EQUIP_ICO.Location = new Point(this.Width - 72, PB_EQUIP_ICO.Location.Y);
								PN_CONNECT_SETUP.Location = new Point(this.Width - 350, this.PN_CONNECT_SETUP.Location.Y);
								PN_REPORT_WIN.Location = new Point(LOC_X + 1, PN_REPORT_WIN.Location.Y);
								PN_REPORT_WIN.Size = new Size(this.Width - LOC_X - 22, this.Height - 120 - 65);
								PN_REPORT_PATHBOX.Location = new Point(LOC_X, this.PN_REPORT_PATHBOX.Location.Y);
								PN_REPORT_PATHBOX.Size = new Size(this.Width - LOC_X - 20, PN_REPORT_PATHBOX.Size.Height);
								TAB_MAIN_MENU.Size = new Size(TAB_MAIN_MENU.Size.Width, this.Height - 120 - 31);
								Module1.Sleep(5u);

								PN_MAIN_MENU.Size = new Size(PN_MAIN_MENU.Size.Width, PN_MAIN_MENU.Size.Height);
								GB_PRJ_PATH.Size = new Size(680, GB_PRJ_PATH.Size.Height);
								PN_PRJ_PATHBOX.Size = new Size(674, PN_PRJ_PATHBOX.Size.Height);
								PN_REPORT_BT.Size = new Size(this.Width - LOC_X - 21, PN_REPORT_BT.Size.Height);
								PRG_CREATING_DOC.Size = new Size(PN_REPORT_BT.Size.Width - 30, this.PRG_CREATING_DOC.Size.Height);
								GB_REPORT_PATH.Size = new Size(this.Width - LOC_X - 19, GB_REPORT_PATH.Size.Height);
								TB_DUT_PATH.Size = new Size(GB_REPORT_PATH.Size.Width - 104, TB_DUT_PATH.Size.Height);
								TB_REPORT_FNAME.Size = new Size(GB_REPORT_PATH.Size.Width - 104, TB_REPORT_FNAME.Size.Height);
								PN_NEW_DUT_MAKE.Location = new Point(GB_PRJ_PATH.Size.Width - PN_NEW_DUT_MAKE.Size.Width - 4, this.PN_NEW_DUT_MAKE.Location.Y);
								// TAB_CERTI_SUB must be sized before set_cert_tabs_size_and_pos
								// runs below, because that method reads its size. For a form
								// height of 900 the sub-tab is 738 tall, and the util and perf
								// sub-tabs copy this size.
								TAB_CERTI_SUB.Size = new Size(537, this.Height - 162);
								TAB_UTIL_SUB.Size = new Size(TAB_CERTI_SUB.Size.Width, TAB_CERTI_SUB.Size.Height);
								TAB_PERF_SUB.Size = new Size(TAB_CERTI_SUB.Size.Width, TAB_CERTI_SUB.Size.Height);
								Thread.Sleep(5);

								PN_UTIL_TAB_SHADOW.Size = new Size(PN_UTIL_TAB_SHADOW.Size.Width, this.Height - 195);
								PN_PERF_TAB_SHADOW.Size = PN_UTIL_TAB_SHADOW.Size;
								PN_UTIL_TAB.Size = new Size(PN_UTIL_TAB.Size.Width, this.Height - 196);
								PN_PERF_TAB.Size = PN_UTIL_TAB.Size;
								// The option group is aligned to the bottom edge of PN_PERF_TAB,
								// so it must follow the line that sets that panel's height.
								GRB_CERT_OPT_TEST_CK.Location = new Point(GRB_CERT_OPT_TEST_CK.Location.X, this.PN_PERF_TAB.Size.Height - GRB_CERT_OPT_TEST_CK.Size.Height);
								PN_SPY_WINDOW.Size = new Size(this.Width - LOC_X - 38, PN_SPY_WINDOW.Size.Height);
								PN_TIME_WINDOW.Location = new Point(PN_TIME_WINDOW.Location.X, PN_REPORT_WIN.Size.Height - 29);
								PN_TIME_WINDOW.Size = new Size(this.Width - LOC_X - 37, PN_TIME_WINDOW.Size.Height);
								// The certification layout is recomputed only while that tab is
								// shown. When the tab is hidden, its controls keep their previous
								// sizes.
								if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
								{
									set_cert_tabs_size_and_pos();
								}

								Module1.Sleep(5u);

								// PN_GW_AUTO_RESULT is placed exactly over PN_MAC_COMMAND, with
								// the same size and position.
								PN_GW_AUTO_RESULT.Size = PN_MAC_COMMAND.Size;
								PN_GW_AUTO_RESULT.Location = PN_MAC_COMMAND.Location;
								PN_LINK_MSG.Size = new Size(PN_LINK_MSG.Size.Width, TAB_MAIN_MENU.Size.Height - 40);
								set_rwc_con_box_size();
								Module1.Sleep(10u);

								PN_VERSION_INFO.Location = new Point(this.Size.Width / 2 - this.PN_VERSION_INFO.Size.Width / 2, this.Size.Height / 2 - PN_VERSION_INFO.Size.Height / 2);
								if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
								{
									set_script_editor_in_linkana();
								}

								if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
								{
									set_perf_gw_auto_size_and_pos();
								}

								Module1.Sleep(5u);

								PN_NST_PROT_EXT.Size = new Size(this.PN_NST_PROT_EXT.Size.Width, this.Size.Height - 235);
								this.VSCR_NST_PROT.Size = new Size(this.VSCR_NST_PROT.Size.Width, this.Size.Height - 235);
								// On the FUOTA certification tab the config group sits 3 px below
								// the FT tree. On TAB_UTIL_FUOTA_RWC it is fixed at (14, 35). On
								// any other tab it is left where it is.
								if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
								{
									GRB_FUOTA_CONFIG.Location = new Point(14, TREE_CERTI_FT_TC.Location.Y + TREE_CERTI_FT_TC.Size.Height + 3);
								}
								else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
								{
									GRB_FUOTA_CONFIG.Location = new Point(14, 35);
								}

								// The busy flags are checked again after the layout, because work
								// may have started during it. In that case the monitor windows and
								// the stored size are skipped, and the resize stays pending.
								if (Module1.gTrasmitting_cmd == 1 || Module1.gGetting_link_msg == 1 || Module1.gThread_LA_Busy_Flag == 1)
								{
									Module1.gSizeChanging = 0;
									Module1.gWaitingResize = 1;
									deferred = true;
								}
								else
								{
									set_monitor_windows_disp();
									// The size recorded in gThisSizeWidth and gThisSizeHeight is
									// the one the monitor windows were last laid out for.
									Module1.gThisSizeWidth = this.Size.Width;
									Module1.gThisSizeHeight = this.Size.Height;
								}
								});
							}
						}
						catch (Exception)
						{
						}

					}
					// This is reached after a completed pass, after a minimized skip, or after an
					// exception in the try block, which is discarded. Only a deferral keeps the
					// request pending.
					if (!deferred)
					{
						Module1.gWaitingResize = 0;
					}
					// gSizeChanging is reset on every path, so the next pass can start.
					Module1.gSizeChanging = 0;
				}
				Thread.Sleep(500);
				// The stop flag is checked only after the sleep. Stopping can therefore take up to
				// 500 ms, plus the time of any pass already running.
				if (Module1.gStop_resizing == 1)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Does anything only when the DUT type label contains "END". The region label picks the
		/// frequency and channel index. The tests use Contains and the first match wins, so "EU_8"
		/// is tested before "EU_4". For KR, an operator text containing neither "LoRaWAN" nor "SKT"
		/// sends nothing, and so does any region label that matches no branch.
		/// </summary>
		private void send_vari_freq_ch_cmd()
		{
			int idx;
			float freq;
			if (LB_CFG_DUT_TYPE.Text.Contains("END"))
			{
				if (LB_CFG_REGION.Text.Contains("AS"))
				{
					freq = Module1.gCH_VERI_FREQ_AS;
					idx = 2;
					// The frequency is formatted with four decimals, every gSepChar is replaced
					// with ".", and 30000 is passed as the timeout. Index 2 with 865.0625 gives
					// "CONF:RF:UL_CH 2 865.0625".
					query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + freq.ToString("F4").Replace(gSepChar, "."), 30000);
				}
				else if (LB_CFG_REGION.Text.Contains("RU"))
				{
					freq = Module1.gCH_VERI_FREQ_RU;
					idx = 4;
					query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + freq.ToString("F4").Replace(gSepChar, "."), 30000);
				}
				else if (LB_CFG_REGION.Text.Contains("KR"))
				{
					if (CB_OPERATOR.Text.Contains("LoRaWAN"))
					{
						freq = Module1.gCH_VERI_FREQ_KR;
						idx = 4;
						query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + freq.ToString("F4").Replace(gSepChar, "."), 30000);
					}
					else if (CB_OPERATOR.Text.Contains("SKT"))
					{
						freq = Module1.gCH_VERI_FREQ_SKT;
						idx = 4;
						query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + freq.ToString("F4").Replace(gSepChar, "."), 30000);
					}
				}
				else if (LB_CFG_REGION.Text.Contains("IN"))
				{
					freq = Module1.gCH_VERI_FREQ_IN;
					idx = 2;
					query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + freq.ToString("F4").Replace(gSepChar, "."), 30000);
				}
				else if (LB_CFG_REGION.Text.Contains("EU_8"))
				{
					freq = Module1.gCH_VERI_FREQ_EU8;
					idx = 3;
					query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + freq.ToString("F4").Replace(gSepChar, "."), 30000);
				}
				else if (LB_CFG_REGION.Text.Contains("EU_4"))
				{
					freq = Module1.gCH_VERI_FREQ_EU4;
					idx = 4;
					query_remote_cmd("CONF:RF:UL_CH " + idx.ToString() + " " + freq.ToString("F4").Replace(gSepChar, "."), 30000);
				}
			}
		}

		/// <summary>
		/// Bit i of NUM_PERF_CH_MASK enables checkbox P_i, and only bits 0 to 7 are used. A value
		/// of 5 (binary 101) enables P_0 and P_2 and disables the other six. Only Enabled changes;
		/// the checked state is left as it is.
		/// </summary>
		private void target_mask_enabled_with_chmask()
		{
			CK_UL_CH_MASK_P_0.Enabled = ((int)NUM_PERF_CH_MASK.Value & 1) != 0 ? true : false;
			CK_UL_CH_MASK_P_1.Enabled = ((int)NUM_PERF_CH_MASK.Value & 2) != 0 ? true : false;
			CK_UL_CH_MASK_P_2.Enabled = ((int)NUM_PERF_CH_MASK.Value & 4) != 0 ? true : false;
			CK_UL_CH_MASK_P_3.Enabled = ((int)NUM_PERF_CH_MASK.Value & 8) != 0 ? true : false;
			CK_UL_CH_MASK_P_4.Enabled = ((int)NUM_PERF_CH_MASK.Value & 16) != 0 ? true : false;
			CK_UL_CH_MASK_P_5.Enabled = ((int)NUM_PERF_CH_MASK.Value & 32) != 0 ? true : false;
			CK_UL_CH_MASK_P_6.Enabled = ((int)NUM_PERF_CH_MASK.Value & 64) != 0 ? true : false;
			CK_UL_CH_MASK_P_7.Enabled = ((int)NUM_PERF_CH_MASK.Value & 128) != 0 ? true : false;
		}
	}

}
