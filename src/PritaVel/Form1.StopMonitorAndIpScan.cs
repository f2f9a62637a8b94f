/*
 * Handles the instrument-side controls of the main form. A stop-monitor timer runs once a test has
 * ended: it sends a stop command chosen by the active tab, re-enables the buttons for whatever was
 * running and returns the run state to idle. IP scanning runs on a worker thread that sends an
 * identity query over UDP to each host number in the chosen range and lists the responders, and a
 * shared alive flag lets the scan button cancel it. Serial queries go through
 * query_remote_cmd_uart, which waits for any transfer in progress, drains stale input, writes one
 * line and reads one line back. Both the command and the reply are echoed to the spy log through
 * set_show_hide_spy_text.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Drawing.Imaging;
using System.IO;
using System.Net.NetworkInformation;
using System.IO.Ports;
using CefSharp;
using CefSharp.WinForms;
using System.Diagnostics;
using Newtonsoft.Json.Linq;


namespace PritaVel {
	public partial class Form1 : Form {
		/// <summary>
		/// for tests always stop at exit point
		/// </summary>
		private void timer_stop_mon_Tick(object sender, EventArgs e) {
			// Runs only when no test is active and this cleanup has not yet run. The last steps
			// set gTimer_stop_mon_flag to 1 and stop the timer, so the cleanup happens once per
			// stop.
			if (rwc.gAtest_flag == 0 && rwc.gTimer_stop_mon_flag == 0) {
				if (rwc.gRWC5020_IsConnected == 1) {
					reset_deci_symbol();
				}

				if (rwc.gRWC5020_IsConnected == 1) {
					// On the certification tab the link is stopped only if its checkbox is set. On
					// the performance tab an unchecked box sends a sensitivity stop instead. Any
					// other tab always stops the link, and gLinkStopSent_flag records that a link
					// stop went out.
					if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) {
						// end after test
						if (CK_STOP_LINK_AFTER_CERT_TEST.Checked) {
							rmt.query_remote_cmd(rmt.lora_exec_link_stop);
							rwc.gLinkStopSent_flag = 1;
						}
					}
					else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF) {
						// end after test
						if (CK_STOP_LINK_AFTER_PERF_TEST.Checked) {
							rmt.query_remote_cmd(rmt.lora_exec_link_stop);
							rwc.gLinkStopSent_flag = 1;
						}
						else {
							// sens_stop
							rmt.query_remote_cmd(rmt.lora_exec_sens_stop);
						}
					}
					else {
						rmt.query_remote_cmd(rmt.lora_exec_link_stop);
						rwc.gLinkStopSent_flag = 1;
					}
				}
				
				// wait 300 ms to stable on event of recieving response of "LINK:STOP"
				Thread.Sleep(300);
				
				// Re-enables the buttons of the run that just ended. A performance test only waits
				// another second here and a remote script does nothing, since the general block
				// below covers both.
				if (rwc.gRunStat == rwc.RUNNING_CERTI_TEST) {
					enable_buttons_after_certi_test();
				}
				else if (rwc.gRunStat == rwc.RUNNING_LOGGING) {
					enable_buttons_after_logging();
				}
				else if (rwc.gRunStat == rwc.RUNNING_PERF_TEST) {
					System.Threading.Thread.Sleep(1000);
				}
				else if (rwc.gRunStat == rwc.RUNNING_RMT_SCR) {
				}
				else if (rwc.gRunStat == rwc.RUNNING_RMT_CMD) {
					enable_buttons_after_rmt();
				}
				else if (rwc.gRunStat == rwc.RUNNING_DUT_CMD) {
					enable_buttons_after_dut_ctrl();
				}
				else if (rwc.gRunStat == rwc.RUNNING_GEN_DOC) {
					enable_buttons_after_gen_doc();
				}
				else if (rwc.gRunStat == rwc.RUNNING_LBT_TEST) {
					enable_buttons_after_lbt_test();
				}
				else if (rwc.gRunStat == rwc.RUNNING_SCRIPT_TEST) {
					enable_buttons_after_script();
				}
				else if (rwc.gRunStat == rwc.RUNNING_GW_AUTO_TEST) {
					enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
				}
				else if (rwc.gRunStat == rwc.RUNNING_UTIL_FUOTA) {
					FuotaAutoTestComplete();
				}
				else if (rwc.gRunStat == rwc.RUNNING_UTIL_NST_TX) {
					gui_enable_buttons_4_run_nst();
				}
				else if (rwc.gRunStat == rwc.RUNNING_UTIL_NST_RX) {
					gui_enable_buttons_4_run_nst();
				}
				// Every state except a script test also gets the whole set of re-enable calls, so
				// controls that any run left disabled come back even if gRunStat matched no branch
				// above.
				if(rwc.gRunStat != rwc.RUNNING_SCRIPT_TEST){	// SCRIPT는 LINK:STOP를 이미 전송했으므로 ACK/NACK 기다리지 않음.
					enable_buttons_after_certi_test();
					enable_buttons_after_perf_test();
					enable_buttons_after_rmt();
					enable_buttons_after_dut_ctrl();
					enable_buttons_after_gen_doc();
					enable_buttons_after_mfg();
					enable_buttons_after_lbt_test();
					enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
					PN_NEW_DUT_MAKE.Enabled = true;
				}
				set_rx_gain_warn_win_invisible();
				gui_enable_all_buttons();

				// Going back to IDLE and raising the flag must come after the re-enabling; later
				// ticks then skip the whole block until the flag is cleared again.
				rwc.gRunStat = rwc.IDLE;
				rwc.gTimer_stop_mon_flag = 1;
				timer_stop_mon.Stop();
			}
		}
		private void RTB_SEND_CMD_VScroll(object sender, EventArgs e) {
			dorribex_ctrl_cmdr.calc_line_num_of_script();
		}
		private void RTB_SEND_CMD_MouseClick(object sender, MouseEventArgs e) {
			close_my_popup();
		}
		private void RTB_SEND_CMD_KeyDown(object sender, KeyEventArgs e) {
			// Return makes the helper index and show the command on the current line.
			if (e.KeyCode == Keys.Return) {
				dorribex_ctrl_cmdr.ctrl_cmd_indexing_showing();
			}
		}
		private void RTB_DUT_CMD_WIN_VScroll(object sender, EventArgs e) {
			dut_ctrl_cmdr.calc_line_num_of_script();
		}
		private void RTB_DUT_CMD_WIN_MouseClick(object sender, MouseEventArgs e) {
			close_my_popup();
		}
		private void RTB_DUT_CMD_WIN_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				dut_ctrl_cmdr.ctrl_cmd_indexing_showing();
			}
		}
		/// <summary>
		/// Switching the link type swaps the visible connection panel and marks the instrument as
		/// unconnected.
		/// </summary>
		private void CK_CTRL_RWC_VIA_LAN_CheckedChanged(object sender, EventArgs e) {
			set_vis_con_panel("LAN");
			system_setup_dorribex5020_stat_uncon();
		}
		private void CK_CTRL_RWC_VIA_RS232_CheckedChanged(object sender, EventArgs e) {
			set_vis_con_panel("COM");
			system_setup_dorribex5020_stat_uncon();
		}


		#region scan ip 

		private void thread_scan_ip_not_use() {
			// prgbar show
			string ipFront = "";
			int ipstart = 0;
			int ipstop = 0;

			this.Invoke(new Action(() => {
				ipFront = LB_SCAN_IP_FRONT.Text;
				ipstart = (int)NUM_SCAN_IP_START.Value;
				ipstop = (int)NUM_SCAN_IP_STOP.Value;
				PRG_SCAN_IP.Value = 0;
			}));
			int range = ipstop - ipstart + 1;

			byte[] request = Encoding.ASCII.GetBytes("*IDN?\n");
			try {
				rmt.LocalAddress = rmt.gHostIpProp.Address;
			    rmt.rwcSock_scan = new Socket(rmt.LocalAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
				rmt.rwcSock_scan.SendTimeout = 50;
				rmt.rwcSock_scan.ReceiveTimeout = 50;

				int range_idx = 1;
				for (int i = ipstart; i < ipstop; i++) {
					if (rwc.gScannig_ip_thread_alive == 0) {
						SetText(RTB_SPY, "alive == 0");
						break;
					}
					try {
						IPEndPoint rwcEndPoint = new IPEndPoint(IPAddress.Parse(ipFront + i.ToString()), (int)rmt.RwcPortNumber);
						rmt.rwcSock_scan.SendTo(request, rwcEndPoint);

						string rt = rmt.DataReceived(rmt.rwcSock_scan, 0);
						if (rt.Contains("RWC502")) {
							string myAddr = string.Format("{0}\t{1}\n", i, rt.Replace("\r", "").Replace("\n", ""));
							SetText(RTB_SPY, myAddr);
						}
					}
					catch (Exception) { }

					int percent = (int)(((float)range_idx++ * 100.0 / range));
					PRG_SCAN_IP.Value = Math.Min(100, percent);
				}
			}
			catch (Exception ex) {
				this.Invoke(new Action(() => {
					SetText(RTB_SPY, "Error: " + ex.Message);
				}));
			}
			finally {
				if (rmt.rwcSock_scan != null)
					rmt.rwcSock_scan.Close();
				MessageBox.Show("Scan Completed");
			}
		}

		private void thread_scan_ip() {
			byte[] request = new byte[1024];
			byte[] response = new byte[1600];

			// Raises the alive flag that the loop polls; when BT_SCAN_IP_Click clears it, the scan
			// ends at the next host.
			rwc.gScannig_ip_thread_alive = 1;
			myAddText(RTB_SPY, SPY_TEXT, "Start scanning IPs, wait please.\n");

			string cmd = "*IDN?\n";
			request = Encoding.ASCII.GetBytes(cmd);

			// Start tick for the elapsed-time line; the difference is divided by 1000 to give
			// whole seconds.
			int st_time = Environment.TickCount;

			rwc.Dlg_SetPrgBar(PRG_SCAN_IP, 0);
			int range_idx = 1;
			try {
				if (rmt.LocalAddress == null) {
					rmt.LocalAddress = IPAddress.Any;
				}
				// IPAddress.Any gives an IPv4 socket whatever LocalAddress held before. The 50 ms
				// send and receive timeouts cap the wait for each host.
				rmt.LocalAddress = IPAddress.Any;
				rmt.rwcSock_scan = new Socket(rmt.LocalAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
				rmt.rwcSock_scan.SendTimeout = 50;
				rmt.rwcSock_scan.ReceiveTimeout = 50;
				int start = (int)NUM_SCAN_IP_START.Value;
				int stop = (int)NUM_SCAN_IP_STOP.Value;
				int range = stop - start + 1;
				// Covers start through stop inclusive with one UDP query per host, the address
				// being the front label text plus the host number. For example, 10 to 20 queries
				// 11 hosts.
				for (int i = start; i <= stop; i++) {
					if (rwc.gScannig_ip_thread_alive == 0) {
						break;
					}
					try {
						rmt.DestAddress_scan = IPAddress.Parse(LB_SCAN_IP_FRONT.Text + i.ToString());
						rmt.RemoteIpEndPoint_scan = new IPEndPoint(rmt.DestAddress_scan, 5001);
					}
					catch (Exception) {
					}
					try {
						request = Encoding.ASCII.GetBytes("*IDN?\n");
						rmt.rwcSock_scan.SendTo(request, rmt.RemoteIpEndPoint_scan);
					}
					catch (Exception) {
					}
					try {
						// Cleared before each receive because the whole 1600-byte buffer is
						// decoded, so bytes from a longer earlier reply would otherwise trail the
						// new one.
						Array.Clear(response, 0, response.Length);
						rmt.rwcSock_scan.Receive(response);
						string scan_ip = System.Text.Encoding.UTF8.GetString(response);
						// Only replies containing RWC are logged, as host number, tab, reply. A
						// receive timeout throws and is swallowed, so the loop moves on.
						if (scan_ip.Contains("RWC")) {
							myAddText(RTB_SPY, SPY_TEXT, i.ToString() + "\t" + scan_ip.Replace("\r", ""));
						}
					}
					catch (Exception) { }

					// range_idx counts the hosts done. With start 10 and stop 19 the range is 10,
					// so after the fourth host the bar shows 4*100/10 = 40; the clamp keeps the
					// value at or below 100.
					int percent = (int)(((float)range_idx++ * 100 / range));
					rwc.Dlg_SetPrgBar(PRG_SCAN_IP, percent >= 100 ? 100 : percent);
				}
			}
			catch (Exception ex) {
				this.Invoke(new Action(() => {
					SetText(RTB_SPY, "Error: " + ex.Message);
				}));
			}
			finally {
				if (rmt.rwcSock_scan != null)
					rmt.rwcSock_scan.Close();
			}
			// Runs after the socket is closed, whether the loop finished or was cancelled; it then
			// hides the bar, restores the button text, enables again the connect button and the
			// link choice that BT_SCAN_IP_Click disabled, and clears the alive flag.
			myAddText(RTB_SPY, SPY_TEXT, "Elapsed time=" + time_to_string((Environment.TickCount - st_time) / 1000) + "\n");
			rwc.Dlg_Visible(PRG_SCAN_IP, false);
			SetText(BT_SCAN_IP, "SCAN");
			rwc.Dlg_Enable(BT_CON_STATUS_TXT, true);
			rwc.Dlg_Enable(CK_CTRL_DORRIBEX_VIA_LAN, true);
			rwc.Dlg_Enable(CK_CTRL_DORRIBEX_VIA_RS232, true);
			rwc.gScannig_ip_thread_alive = 0;
		}

		private void thread_scan_ip_old() {
			MessageBox.Show("thread_scan_ip() start");
			byte[] request = new byte[1500];
			byte[] response = new byte[1500];
			
			if (rmt.LocalAddress == null) {
				rmt.LocalAddress = IPAddress.Any;
			}
			rmt.LocalIpEndPoint = new IPEndPoint(rmt.LocalAddress, rmt.LAN_PORT);
			rmt.rwcSock_scan = new Socket(rmt.LocalAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
			rmt.rwcSock_scan.SendTimeout = 50;
			rmt.rwcSock_scan.ReceiveTimeout = 50;

			string rst = "";
			int start_time = Environment.TickCount;

			rwc.Dlg_SetPrgBar(PRG_SCAN_IP, 0);
			int ck_cnt = 1;
			int start = (int)NUM_SCAN_IP_START.Value;
			int stop = (int)NUM_SCAN_IP_STOP.Value;
			int range = stop - start + 1;


			string cmd = "*IDN?\n";
		    request = Encoding.ASCII.GetBytes(cmd);

			PRG_SCAN_IP.Value = 0;
			for (int i = start; i <= stop; i++, ck_cnt++) {
				if(rwc.gScannig_ip_thread_alive == 0){
					break;
				}

				try {
					rmt.DestAddress_scan = IPAddress.Parse(LB_SCAN_IP_FRONT.Text + i.ToString());
					rmt.RemoteIpEndPoint_scan = new IPEndPoint(rmt.DestAddress_scan, (int)rmt.RwcPortNumber);
				}
				catch (Exception) {
					myAddText(RTB_SPY, SPY_TEXT, string.Format("thread scan() err ip={0}\n",rmt.DestAddress_scan));
				}
                try {
					rmt.RemoteIpEndPoint_scan = null;
				}
                catch (Exception) {
					myAddText(RTB_SPY, SPY_TEXT, "thread scan() rmt.RemoteIpEndPoint_scan==null\n");
					continue;
                }
				try {
					request = Encoding.ASCII.GetBytes("*IDN?");
					rmt.rwcSock_scan.SendTo(request, rmt.RemoteIpEndPoint_scan);
				}
				catch (Exception) {
					myAddText(RTB_SPY, SPY_TEXT, string.Format("thread scan() SendTo  err idx={0} ip={1}\n",i, rmt.DestAddress_scan));
				}
				try {
					rst = rmt.DataReceived(rmt.rwcSock_scan, 0);
					if (rst.Contains("RWC502")) {
						myAddText(RTB_SPY, SPY_TEXT, i.ToString() + "\t" + rst.Replace("\r", "").Replace("\n", "") + "\n");
					}
				}
				catch (Exception) { }

				int percent = (int)(((float)ck_cnt * 100.0 / range));
				PRG_SCAN_IP.Value = percent >= 100 ? 100 : percent;
			}

			MessageBox.Show("thread_scan_ip() end");
			myAddText(RTB_SPY, SPY_TEXT, "Elapsed time=" + time_to_string((Environment.TickCount - start_time) / 1000) + "\n");

			rwc.Dlg_Visible(PRG_SCAN_IP, false);
			SetText(BT_SCAN_IP, "SCAN");
			rwc.Dlg_Enable(BT_CON_STATUS_TXT, true);
			rwc.Dlg_Enable(CK_CTRL_DORRIBEX_VIA_LAN, true);
			rwc.Dlg_Enable(CK_CTRL_DORRIBEX_VIA_RS232, true);
			rwc.gScannig_ip_thread_alive = 0;
		}

		private void BT_SCAN_IP_Click(object sender, EventArgs e) {
			// The same button toggles. While a scan runs it clears the alive flag and waits 100
			// ms, giving the worker time to see the flag before the bar is hidden.
			if (rwc.gScannig_ip_thread_alive == 1) {
				rwc.gScannig_ip_thread_alive = 0;
				Thread.Sleep(100);
				PRG_SCAN_IP.Visible = false;
				BT_SCAN_IP.Text = "SCAN";
				return;
            }
			rwc.gScannig_ip_thread_alive = 1;
			PRG_SCAN_IP.Value = 0;
			PRG_SCAN_IP.Visible = true;
			BT_SCAN_IP.Text = "STOP";
			BT_CON_STATUS_TXT.Enabled = false;
			CK_CTRL_DORRIBEX_VIA_LAN.Enabled = false;
			CK_CTRL_DORRIBEX_VIA_RS232.Enabled = false;

			// The scan runs on its own thread so the form keeps handling clicks, including the
			// STOP press.
			scan_ip_thr = new Thread(thread_scan_ip);
			scan_ip_thr.Start();
		}

		#endregion

		private void BT_SHOW_DUT_CMD_Click(object sender, EventArgs e) {
			close_my_popup();
			show_panel(PN_DUT_CMD);
		}

		private void BT_DUT_PORT_OPEN_Click(object sender, EventArgs e) {
			close_my_popup();
			show_panel(PN_DUT_PORT_CFG);
		}

		private void BT_RESCAN_RS232_Click(object sender, EventArgs e) {
			// The inner panel is disabled while the port list is rebuilt and enabled again once
			// init_rs232_port_list returns.
			PN_DUT_CTRL_PORT_INSIDE.Enabled = false;
			init_rs232_port_list(rwc.RS232_DUT, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
			PN_DUT_CTRL_PORT_INSIDE.Enabled = true;
		}

		private void BT_CON_DUT_RS232_Click(object sender, EventArgs e) {
			open_rs232(rwc.RS232_DUT, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
		}

		private void PN_CLOSE_DUT_PORT_CFG_MouseClick(object sender, MouseEventArgs e) {
			hide_panel(PN_DUT_PORT_CFG);
		}

		private void BT_CLOSE_DUT_CTRL_PORT_WIN_Click(object sender, EventArgs e) {
			hide_panel(PN_DUT_PORT_CFG);
		}



		private void thread_scan_com() {
			// Fills the instrument port list, then sets the controls from whether the serial port
			// ended up open. An open port unlocks the settings panel, locks the port combo and
			// turns the button into CLOSE; a closed port does the reverse and keeps SCAN COM
			// available.
			rwc.Dlg_FronBack(BT_OPENN_DORRIBEX_COMP, true);
			init_rs232_port_list(rwc.RS232_RWC5020, serialPort_dorribex, BT_SCAN_DORRIBEX_COMP, CB_DORRIBEX_COMP, CB_DORRIBEX_COMP_BAUD);
			rwc.Dlg_Enable(PN_CTRL_DORRIBEX_VIA_RS232, serialPort_dorribex.IsOpen ? true : false);
			appCtrl.OnUi(PN_CTRL_DORRIBEX_VIA_RS232, () => PN_CTRL_DORRIBEX_VIA_RS232.BackColor = serialPort_dorribex.IsOpen ? Color.Ivory : Color.Gainsboro);
			rwc.Dlg_Enable(CB_DORRIBEX_COMP, !serialPort_dorribex.IsOpen);
			SetText(BT_OPENN_DORRIBEX_COMP, serialPort_dorribex.IsOpen ? "CLOSE" : "OPEN");
			rwc.Dlg_Enable(BT_SCAN_DORRIBEX_COMP, !serialPort_dorribex.IsOpen);
			// Clears the alive flag when done, so the next click starts a new scan instead of
			// cancelling one.
			rwc.gScannig_comp_thread_alive = 0;
			SetText(BT_SCAN_DORRIBEX_COMP, "SCAN COM");
			rwc.Dlg_Enable(BT_CON_STATUS_TXT, true);
			rwc.Dlg_Enable(CK_CTRL_DORRIBEX_VIA_LAN, true);
			rwc.Dlg_Enable(CK_CTRL_DORRIBEX_VIA_RS232, true);
		}

		private void BT_SCAN_RWC_COMP_Click(object sender, EventArgs e) {
			// reset list
			CB_DORRIBEX_COMP.Items.Clear();

			// A click while the COM scan runs only clears the flag. The port list is cleared on
			// every click, before this check.
			if (rwc.gScannig_comp_thread_alive == 1) {
				rwc.gScannig_comp_thread_alive = 0;
				return;
			}
			rwc.gScannig_comp_thread_alive = 1;

			// ETC
			BT_CON_STATUS_TXT.Enabled = false;
			CK_CTRL_DORRIBEX_VIA_LAN.Enabled = false;
			CK_CTRL_DORRIBEX_VIA_RS232.Enabled = false;
			BT_SCAN_DORRIBEX_COMP.Text = "STOP";

			scan_ip_thr = new Thread(thread_scan_com);
			scan_ip_thr.Start();
		}

		private void BT_OPENN_RWC_COMP_Click(object sender, EventArgs e) {
			open_rs232(rwc.RS232_RWC5020, serialPort_dorribex, BT_OPENN_DORRIBEX_COMP, CB_DORRIBEX_COMP, CB_DORRIBEX_COMP_BAUD);

			// Marks the instrument connected only when the RS232 mode is selected and the port
			// really opened.
			rwc.gRWC5020_IsConnected = (CK_CTRL_DORRIBEX_VIA_RS232.Checked && serialPort_dorribex.IsOpen) ? 1 : 0;

			set_ctrl_rwc_comp_panel_enable();

			if (!serialPort_dorribex.IsOpen)
				system_setup_dorribex5020_stat_uncon();
		}

		private void set_show_hide_spy_text(string CmdStr, string myStr) {
			// On the certification, performance, utility and link-log tabs, RX gain reads and
			// several status or setup commands stay out of the spy log, and link message or
			// command queries go to the debug output instead. On other tabs only the option,
			// system-time and 7014: commands are left out.
			if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI || TAB_MAIN_MENU.SelectedTab == TAB_PERF || TAB_MAIN_MENU.SelectedTab == TAB_UTIL || TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG ) {
				if (CmdStr.Contains("READ:RF:RX_GAIN")) {
					// skip
				}
				else if (CmdStr.Contains("LINK_MSG?") || CmdStr.Contains("LINK_CMD?")) {
					myDebug_msg(myStr);
				}
				else if (CmdStr.Contains(":DEBUG_MSG") || CmdStr.Contains(":DEC_SEPARATOR") || CmdStr.Contains("SYSTEM:OPTION") || CmdStr.Contains("INFO:SYS_TIME") || CmdStr.Contains("7014:")) {
					// skip
				}
				else {
					myAddText(RTB_SPY, SPY_TEXT, myStr);
				}
			}
			else {
				if (CmdStr.Contains("SYSTEM:OPTION") || CmdStr.Contains("INFO:SYS_TIME") || CmdStr.Contains("7014:")) {
				}
				else {
					myAddText(RTB_SPY, SPY_TEXT, myStr);
				}
			}
		}

		private string query_remote_cmd_uart(string cmd) {
			if (serialPort_dorribex.IsOpen) {
				// If another transfer holds gTrasmitting_cmd, this waits in 100 ms steps until the
				// flag clears. It gives up after 100 tries, about 10 s, and goes ahead anyway.
				if (rmt.gTrasmitting_cmd == 1) {
					int cnt = 0;
					while (true) {
						if (rmt.gTrasmitting_cmd == 0) {
							break;
						}
						else if (cnt++ == 100) {
							break;
						}
						else {
							Thread.Sleep(100);
						}
					}
				}
				rmt.gTrasmitting_cmd = 1;
				// Line endings are stripped so exactly one newline is sent, whatever the caller
				// passed. For example, READ:SYSTEM:IP_TYPE?\n goes out with a single \n.
				cmd = cmd.Replace("\n", "").Replace("\r", "");
				try {
					// Drains input until ReadExisting returns nothing, so the ReadLine below gets
					// the reply to this command and not a leftover line. It reads only while bytes
					// wait: under Mono, ReadExisting on an empty port blocks for ReadTimeout.
					while (serialPort_dorribex.BytesToRead > 0) {
						string re_str = serialPort_dorribex.ReadExisting();
						if (re_str.Length == 0) {
							break;
						}
						else {
							Thread.Sleep(20);
						}
					}
				}
				catch (Exception) { }

				try {
					RTB_SPY.SelectionColor = Color.Brown;
					set_show_hide_spy_text(cmd, cmd + "\n");
				}
				catch (Exception) { }
				
				try {
					serialPort_dorribex.Write(cmd + "\n");
				}
				catch (Exception) {
					rmt.gTrasmitting_cmd = 0;
					return "";
				}

				rmt.gTrasmitting_cmd = 0;
				gSpRspStr = "";
				// The identity query gets 500 ms timeouts so a silent port fails fast; other
				// commands may take up to 10 s to answer.
				if (cmd.Contains("*IDN")) {
					serialPort_dorribex.WriteTimeout = 500; // 500 ms
					serialPort_dorribex.ReadTimeout = 500;
				}
				else {
					serialPort_dorribex.WriteTimeout = 1000;
					serialPort_dorribex.ReadTimeout = 10000;
				}
				rmt.gTrasmitting_cmd = 0;
				Thread.Sleep(50);
				rmt.gTrasmitting_cmd = 1;
				try {
					// ReadLine returns one line. A non-empty line comes back with carriage returns
					// removed and one newline added; on timeout it throws and the empty string is
					// returned.
					gSpRspStr = serialPort_dorribex.ReadLine();
					if (gSpRspStr.Length > 0) {
						gSpRspStr = gSpRspStr.Replace("\r", "").Replace("\n", "") + "\n";
					}
				}
				catch (Exception) {
				}
				// Commands are logged in brown and replies in orange, both through the same tab
				// filter.
				RTB_SPY.SelectionColor = Color.Orange;
				set_show_hide_spy_text(cmd, gSpRspStr);
				rmt.gTrasmitting_cmd = 0;
				return gSpRspStr; // valid response
			}
			else {
				return "";
			}
		}

		private void scan_current_lan_stat_rwc() {
			// Does nothing unless the port is open. It sends the identity query first and discards
			// the reply, then reads the address type and the address into the labels with line
			// endings removed.
			if (serialPort_dorribex.IsOpen) {
				query_remote_cmd_uart("*IDN?");
				LB_DORRIBEX_CUR_TYPE.Text = query_remote_cmd_uart("READ:SYSTEM:IP_TYPE?\n").Replace("\n","").Replace("\r", "");
				LB_DORRIBEX_CUR_IP.Text = query_remote_cmd_uart("READ:SYSTEM:IP_ADDR?\n").Replace("\n", "").Replace("\r", "");
			}
		}

		private void BT_GET_RWC_STAT_Click(object sender, EventArgs e) {
			scan_current_lan_stat_rwc();
		}

		private void BT_SET_RWC_TO_Click(object sender, EventArgs e) {
			if (!serialPort_dorribex.IsOpen) {
				return;
			}
			// Sets the address type from the combo text; the address itself is sent only when the
			// type contains STATIC.
			query_remote_cmd_uart("CONF:SYSTEM:IP_TYPE " + CB_DORRIBEX_TYPE_TO.Text);
			if (CB_DORRIBEX_TYPE_TO.Text.Contains("STATIC")) {
				query_remote_cmd_uart("CONF:SYSTEM:IP_ADDR " + TB_DORRIBEX_IP_TO.Text);
			}
		}
		private void checkUpgradeToolStripMenuItem_Click(object sender, EventArgs e) {
			check_new_version(1);
		}

		private void check_new_version(int show_msg_flag) {
			// The wait window is shown while the server is queried; the catch removes it before
			// showing the failure message.
			popup_wait_win();
			System.Net.WebResponse Resp = null;
			try {
				RTB_VERSION_INFO.Clear();
				string testfilelocation = "ftp://updates.example:30/home/RWC5020BM/version.txt";
				System.Net.WebRequest request = System.Net.WebRequest.Create(testfilelocation);
				request.Credentials = new NetworkCredential("<ftp-user>", "<ftp-password>");
				Resp = request.GetResponse();

				System.IO.Stream stream = Resp.GetResponseStream();
				System.IO.StreamReader sr = new System.IO.StreamReader(stream);
				string result = sr.ReadToEnd();
				// The local version is printed with three decimals, with gSepChar replaced by a
				// dot. With gSepChar ",", version 1.25 formats as 1,250 and shows as V1.250.
				RTB_VERSION_INFO.AppendText("      RWC502x Application" + "\n     Your Version = V" + rwc.gSw_version.ToString("F3").Replace(gSepChar, ".") + "\n     Latest " + result);
				show_panel(PN_VERSION_INFO);
				Resp.Close();
			}
			catch (Exception) {
				remov_wait_win();
				System.Windows.Forms.MessageBox.Show("Fail to connect RWC server");
			}
			if (Resp != null) Resp.Close();
			remov_wait_win();
		}

		private void homePageToolStripMenuItem_Click(object sender, EventArgs e) {
			try {
				// Opens the home page in the default browser; any failure to start it is ignored.
				System.Diagnostics.Process.Start("http://www.vendor-home.example/");
			}
			catch (Exception) { }
		}

		private void PN_FACE_IMG_INSIDE_Click(object sender, EventArgs e) {
			hide_panel(PN_FACE_IMG);
		}

		private void PN_CLOSE_VERSION_INFO_Click(object sender, EventArgs e) {
			hide_panel(PN_VERSION_INFO);
		}

		private void BT_OPEN_UPGRADE_SITE_Click(object sender, EventArgs e) {
			hide_panel(PN_VERSION_INFO);
		}
	}
}
