/*
 * Form1 event handlers for the performance power-limit spinners, serial port scanning and
 * connecting, server network adapter selection, the window title, per-region channel verification
 * frequency, and two manual panel scrollers. Each criterion MIN (rows 8–15) and MAX (rows 0–15)
 * handler re-checks its row's target, min and max controls through
 * Module1.check_invalid_perf_pow_range. That check runs only when no DUT data is being opened, the
 * TX power scenario text contains "CERTI_CW", and Module1.gAtest_flag is 0. Every handler then
 * calls save_prv_perf_params, whether or not the check ran. Choosing a server IP stores the
 * matching adapter and IPv4 address in the gHost* fields and re-creates the socket;
 * set_form_title_text later reads gHostIpProp. The frequency helpers copy NUM_CH_VERI_FREQ to and
 * from per-region Module1 globals, chosen by substrings of the region and operation labels.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Office.Interop.Word;
using FontStyle = System.Drawing.FontStyle;

namespace LoRa
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Despite the SENS_POW_CRI_POW_MIN name, this handler checks the NUM_PERF_POW_*_08 triple,
		/// the same triple the MAX_8 handler checks. Any edit to either bound re-validates the row.
		/// The non-short-circuit &amp; evaluates both operands, so the scenario text is read even
		/// while DUT data is opening.
		/// </summary>
		private void NUM_PERF_SENS_POW_CRI_POW_MIN_8_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_08, NUM_PERF_POW_CRI_MIN_08, NUM_PERF_POW_CRI_MAX_08);
				}
			}
			// Runs whether or not the range check ran, so values loaded from DUT data or entered
			// during automatic testing are still saved.
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MIN_9_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_09, NUM_PERF_POW_CRI_MIN_09, NUM_PERF_POW_CRI_MAX_09);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MIN_10_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_POW_CRI_MIN_10, NUM_PERF_POW_CRI_MAX_10);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MIN_11_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_POW_CRI_MIN_11, NUM_PERF_POW_CRI_MAX_11);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MIN_12_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_POW_CRI_MIN_12, NUM_PERF_POW_CRI_MAX_12);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MIN_13_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_POW_CRI_MIN_13, NUM_PERF_POW_CRI_MAX_13);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MIN_14_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_POW_CRI_MIN_14, NUM_PERF_POW_CRI_MAX_14);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MIN_15_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_POW_CRI_MIN_15, NUM_PERF_POW_CRI_MAX_15);
				}
			}
			save_prv_perf_params();
		}

		/// <summary>
		/// The MAX handlers mirror the MIN handlers row for row. MAX_0 through MAX_7 are the only
		/// handlers here for rows 0–7.
		/// </summary>
		private void NUM_PERF_SENS_POW_CRI_POW_MAX_0_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_00, NUM_PERF_POW_CRI_MIN_00, NUM_PERF_POW_CRI_MAX_00);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_1_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_01, NUM_PERF_POW_CRI_MIN_01, NUM_PERF_POW_CRI_MAX_01);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_2_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_02, NUM_PERF_POW_CRI_MIN_02, NUM_PERF_POW_CRI_MAX_02);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_3_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_03, NUM_PERF_POW_CRI_MIN_03, NUM_PERF_POW_CRI_MAX_03);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_4_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_04, NUM_PERF_POW_CRI_MIN_04, NUM_PERF_POW_CRI_MAX_04);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_5_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_05, NUM_PERF_POW_CRI_MIN_05, NUM_PERF_POW_CRI_MAX_05);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_6_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_06, NUM_PERF_POW_CRI_MIN_06, NUM_PERF_POW_CRI_MAX_06);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_7_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_07, NUM_PERF_POW_CRI_MIN_07, NUM_PERF_POW_CRI_MAX_07);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_8_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_08, NUM_PERF_POW_CRI_MIN_08, NUM_PERF_POW_CRI_MAX_08);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_9_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_09, NUM_PERF_POW_CRI_MIN_09, NUM_PERF_POW_CRI_MAX_09);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_10_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_POW_CRI_MIN_10, NUM_PERF_POW_CRI_MAX_10);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_11_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_POW_CRI_MIN_11, NUM_PERF_POW_CRI_MAX_11);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_12_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_POW_CRI_MIN_12, NUM_PERF_POW_CRI_MAX_12);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_13_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_POW_CRI_MIN_13, NUM_PERF_POW_CRI_MAX_13);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_14_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_POW_CRI_MIN_14, NUM_PERF_POW_CRI_MAX_14);
				}
			}
			save_prv_perf_params();
		}

		private void NUM_PERF_SENS_POW_CRI_POW_MAX_15_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gOpeningDutDataflag == 0 & CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
			{
				if (Module1.gAtest_flag == 0)
				{
					Module1.check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_POW_CRI_MIN_15, NUM_PERF_POW_CRI_MAX_15);
				}
			}
			save_prv_perf_params();
		}

		/// <summary>
		/// Returns the index of fname among the files directly in path, or -1 if it is absent or
		/// the directory is empty. Directory.GetFiles returns entries prefixed with path, so fname
		/// must be given in that same combined form. string.Equals compares ordinally and
		/// case-sensitively. A missing directory makes GetFiles throw, and the exception is not
		/// caught here.
		/// </summary>
		private int check_if_files_exist(string path, string fname)
		{
			int num;
			string[] fileArray = null;
			fileArray = Directory.GetFiles(path);
			int num2 = -1;
			num = 0;
			if (fileArray.Length != 0)
			{
				num = 0;
				while (num < fileArray.Length)
				{
					// The first exact match wins, so the loop stops at the lowest matching index.
					if (fileArray[num].Equals(fname))
					{
						num2 = (num >= fileArray.Length) ? -1 : num;
						break;
					}
					checked { num++; }
				}
			}
			return num2;
		}

		/// <summary>
		/// The scan runs synchronously on the UI thread. gScannig_comp_thread_alive stays 1 for the
		/// whole init_rs232_port_list call and returns to 0 after it. The remote port always uses
		/// index 3 and Serial_listener, the same pair that BT_CON_REMOTE_RS232_Click passes to
		/// open_rs232.
		/// </summary>
		private void BT_RESCAN_REMOTE_RS232_Click(object sender, EventArgs e)
		{
			Module1.gScannig_comp_thread_alive = 1;
			Module1.init_rs232_port_list(3, Serial_listener, BT_CON_REMOTE_RS232, CB_REMOTE_RS232_COMP, CB_REMOTE_RS232_BAUD);
			Module1.gScannig_comp_thread_alive = 0;
		}

		private void BT_CON_REMOTE_RS232_Click(object sender, EventArgs e)
		{
			open_rs232(3, Serial_listener, BT_CON_REMOTE_RS232, CB_REMOTE_RS232_COMP, CB_REMOTE_RS232_BAUD);
		}

		/// <summary>
		/// Uses index 1 and serialPort_dut, matching the arguments BT_RESCAN_RS232_Click passes
		/// when it rescans the DUT ports.
		/// </summary>
		private void BT_CON_DUT_RS232_Click(object sender, EventArgs e)
		{
			open_rs232(1, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
		}

		private void PN_CLOSE_REMOTE_PORT_CFG_MouseClick(object sender, MouseEventArgs e)
		{
			PN_REMOTE_PORT_CFG.Visible = false;
		}

		private void BT_CLOSE_REMOTE_CTRL_PORT_WIN_Click(object sender, EventArgs e)
		{
			PN_REMOTE_PORT_CFG.Visible = false;
		}

		private void BT_RESCAN_RS232_Click(object sender, EventArgs e)
		{
			// The DUT port panel is disabled while the blocking scan runs, so its controls cannot
			// be used during it, and is enabled again afterwards.
			PN_DUT_CTRL_PORT_INSIDE.Enabled = false;
			Module1.gScannig_comp_thread_alive = 1;
			Module1.init_rs232_port_list(1, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
			PN_DUT_CTRL_PORT_INSIDE.Enabled = true;
			Module1.gScannig_comp_thread_alive = 0;
		}

		/// <summary>
		/// Searches every adapter that is Up and is either Ethernet or Wi-Fi. An address is picked
		/// only if the combo text contains both the adapter's description and the address string,
		/// and the address is IPv4. The search does not stop at the first hit: each match
		/// overwrites the gHost* fields and calls init_mySocket again, so the last match wins. If
		/// nothing matches, the previous host settings stay as they were.
		/// </summary>
		private void CB_SERVER_IP_SelectedIndexChanged(object sender, EventArgs e)
		{
			NetworkInterface networkInterface;
			NetworkInterface[] interfaces = null;
			networkInterface = null;
			IEnumerator<UnicastIPAddressInformation> enumerator = null;
			UnicastIPAddressInformation unicastIPAddressInformation = null;
			interfaces = NetworkInterface.GetAllNetworkInterfaces();
			int num = 0;
			while (num < interfaces.Length)
			{
				networkInterface = interfaces[num];
				if ((networkInterface.OperationalStatus == OperationalStatus.Up & networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet) || (networkInterface.OperationalStatus == OperationalStatus.Up & networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
				{
					// Each adapter gets its own enumerator, and the finally block disposes it even
					// if init_mySocket throws partway through the addresses.
					enumerator = networkInterface.GetIPProperties().UnicastAddresses.GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							unicastIPAddressInformation = enumerator.Current;
							if (CB_SERVER_IP.Text.Contains(networkInterface.Description) && CB_SERVER_IP.Text.Contains(unicastIPAddressInformation.Address.ToString()) && unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
							{
								gHostAdapt = networkInterface;
								gHostIpProp = unicastIPAddressInformation;
								gHostNIC_NAME = gHostAdapt.Description;
								gHostNIC_IP = gHostIpProp.Address.ToString();
								init_mySocket();
							}
						}
					}
					finally
					{
						if (enumerator != null)
						{
							enumerator.Dispose();
						}
					}
				}
				checked { num++; }
			}
		}

		private void set_form_title_text()
		{
			string text = null;
			string text2 = null;
			text = "";
			if (Module1.gDemoUnit != 0)
			{
				text = text + " - DEMO - ";
			}
			try
			{
				text2 = gHostIpProp.Address.ToString();
				LB_SERVER_IP.Text = "SERVER IP : " + text2;
				// The IP is appended only when the box is checked and the address string is
				// non-empty. The demo marker is added independently of this check.
				if (CK_SHOW_LOCAL_IP_ON_APP.Checked && text2.Length > 0)
				{
					text = text + "     Local IP=" + text2;
				}
				Text = "FenveVia : LoRaWAN Autotest" + "( " + LB_VERSION.Text + "  " + LB_DORRIBEX5020x.Text + " )" + text;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Stores the spinner value as a float in every region global whose key the region label
		/// contains. The checks are independent ifs, not else-ifs, so a label containing several
		/// keys writes several globals. For KR, the target is chosen by the operation label:
		/// "LoRaWAN" selects the KR global and "SKT" selects the SKT global. If the operation label
		/// contains neither, nothing is stored for KR.
		/// </summary>
		private void save_variable_freq()
		{
			if (LB_CFG_REGION.Text.Contains("EU_868"))
			{
				Module1.gCH_VERI_FREQ_EU8 = (float)NUM_CH_VERI_FREQ.Value;
			}
			if (LB_CFG_REGION.Text.Contains("EU_433"))
			{
				Module1.gCH_VERI_FREQ_EU4 = (float)NUM_CH_VERI_FREQ.Value;
			}
			if (LB_CFG_REGION.Text.Contains("AS"))
			{
				Module1.gCH_VERI_FREQ_AS = (float)NUM_CH_VERI_FREQ.Value;
			}
			if (LB_CFG_REGION.Text.Contains("KR"))
			{
				if (LB_CFG_LORA_OP.Text.Contains("LoRaWAN"))
				{
					Module1.gCH_VERI_FREQ_KR = (float)NUM_CH_VERI_FREQ.Value;
				}
				else if (LB_CFG_LORA_OP.Text.Contains("SKT"))
				{
					Module1.gCH_VERI_FREQ_SKT = (float)NUM_CH_VERI_FREQ.Value;
				}
			}
			if (LB_CFG_REGION.Text.Contains("IN"))
			{
				Module1.gCH_VERI_FREQ_IN = (float)NUM_CH_VERI_FREQ.Value;
			}
			if (LB_CFG_REGION.Text.Contains("RU"))
			{
				Module1.gCH_VERI_FREQ_RU = (float)NUM_CH_VERI_FREQ.Value;
			}
		}

		/// <summary>
		/// Loads the spinner from the region globals through an else-if chain tested in the order
		/// EU_8, EU_4, KR, IN, AS, RU, so only the first matching key is used. This differs from
		/// save_variable_freq, which writes every matching key. The local variable names do not
		/// match the globals they hold. Setting NumericUpDown.Value outside its Minimum and Maximum
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		private void load_variable_freq_in_cfg_win()
		{
			decimal ch_veri_freq_RU;
			decimal ch_veri_freq_SKT;
			decimal ch_veri_freq_KR;
			decimal ch_veri_freq_IN;
			if (LB_CFG_REGION.Text.Contains("EU_8"))
			{
				decimal value = (decimal)Module1.gCH_VERI_FREQ_EU8;
				NUM_CH_VERI_FREQ.Value = value;
			}
			else if (LB_CFG_REGION.Text.Contains("EU_4"))
			{
				ch_veri_freq_RU = (decimal)Module1.gCH_VERI_FREQ_EU4;
				NUM_CH_VERI_FREQ.Value = ch_veri_freq_RU;
			}
			else if (LB_CFG_REGION.Text.Contains("KR"))
			{
				// The test here is the broader "LoRa" rather than "LoRaWAN". An operation label
				// containing "LoRa" takes this branch before the SKT check is reached.
				if (LB_CFG_LORA_OP.Text.Contains("LoRa"))
				{
					ch_veri_freq_SKT = (decimal)Module1.gCH_VERI_FREQ_KR;
					NUM_CH_VERI_FREQ.Value = ch_veri_freq_SKT;
				}
				else if (LB_CFG_LORA_OP.Text.Contains("SKT"))
				{
					ch_veri_freq_KR = (decimal)Module1.gCH_VERI_FREQ_SKT;
					NUM_CH_VERI_FREQ.Value = ch_veri_freq_KR;
				}
			}
			else if (LB_CFG_REGION.Text.Contains("IN"))
			{
				ch_veri_freq_IN = (decimal)Module1.gCH_VERI_FREQ_IN;
				NUM_CH_VERI_FREQ.Value = ch_veri_freq_IN;
			}
			else if (LB_CFG_REGION.Text.Contains("AS"))
			{
				// The AS region does not read gCH_VERI_FREQ_AS here. It delegates to
				// update_ch_vary_as923_ato_bandmode instead, even though save_variable_freq does
				// write that global.
				update_ch_vary_as923_ato_bandmode();
			}
			else if (LB_CFG_REGION.Text.Contains("RU"))
			{
				ch_veri_freq_RU = (decimal)Module1.gCH_VERI_FREQ_RU;
				NUM_CH_VERI_FREQ.Value = ch_veri_freq_RU;
			}
		}

		/// <summary>
		/// Changing the OTAA/ABP choice refreshes the configuration window in this order. First it
		/// repositions the window parameters, then rebuilds the channel list for the region. Only
		/// after that does it save the TX power channel mask, so the save works on the freshly
		/// built list. Finally it updates the status bar and the certification checkboxes.
		/// </summary>
		private void CB_OTAA_ABP_SelectedIndexChanged(object sender, EventArgs e)
		{
			setup_cfg_win_params_and_pos();
			update_ch_list_ato_region_in_cfg_win();
			save_txpow_ch_mask_value_to_mem_n_update_ch_list();
			set_config_display_status_bar();
			refresh_cert_ck_ato_opt();
		}

		private void VSCR_ADV_PARM_Scroll(object sender, ScrollEventArgs e)
		{
			Size size = PN_ADV_PARM_EXT.Size;
			// The offset is (outer height − inner height − 30) × 5 × scroll value / 100, using
			// integer division that truncates toward zero. For example, an outer height of 400,
			// inner height of 600 and value 20 gives (−230 × 5 × 20) / 100 = −230, moving the
			// panel up by its full overflow. If the inner panel is shorter than outer − 30, the
			// result is positive and the panel moves down.
			PN_ADV_PARM.Top = (size.Height - PN_ADV_PARM.Size.Height - 30) * 5 * VSCR_ADV_PARM.Value / 100;
		}

		private void VSCR_ADV_CH_INFO_Scroll(object sender, ScrollEventArgs e)
		{
			Size size = PN_CH_PARM_EXT.Size;
			// Uses the same formula as the advanced-parameter scroller, applied to PN_ADV_CH
			// inside PN_CH_PARM_EXT and driven by VSCR_ADV_CH_INFO.
			PN_ADV_CH.Top = (size.Height - PN_ADV_CH.Size.Height - 30) * 5 * VSCR_ADV_CH_INFO.Value / 100;
		}
	}
}
