using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Vbe.Interop;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using OpenTK.Graphics.OpenGL;
using Word = Microsoft.Office.Interop.Word;
namespace LoRa
{
    public partial class Form1 : Form
    {
		private void create_cert_perf_summary_info_face(_Certi_t Cert_idx)
		{
			string title = null;
			string b_title4 = null;
			string b_title5 = null;
			string b_title6 = null;
			string testDutBox = null;
			string testBeginDate = null;
			string testEndedDate = null;
			string testElapsedTime = null;
			b_title4 = "\t\tTest Begin Date   \t:\t";
			b_title5 = "\t\tTest Finish Date  \t:\t";
			b_title6 = "\t\tTotal Tested Time \t:\t";
			title = "";
			testDutBox = "";
			testBeginDate = "";
			testEndedDate = "";
			testElapsedTime = "";

			switch (Cert_idx)
			{
				case _Certi_t.Cert_EU:
					title = "\tLoRa EU Certification ";
					testBeginDate = b_title4 + LoRa.PrjData.EuTestBeginDate + "\n";
					testEndedDate = b_title5 + LoRa.PrjData.EuTestFinishDate + "\n";
					testElapsedTime = b_title6 + LoRa.PrjData.EuElapsedTime + "\n\n";
					break;
				case _Certi_t.Cert_US:
					title = "\tLoRa US Certification ";
					testBeginDate = b_title4 + LoRa.PrjData.UsTestBeginDate + "\n";
					testEndedDate = b_title5 + LoRa.PrjData.UsTestFinishDate + "\n";
					testElapsedTime = b_title6 + LoRa.PrjData.UsElapsedTime + "\n\n";
					break;
				case _Certi_t.Cert_AS:
					title = "\tLoRa AS Certification ";
					testBeginDate = b_title4 + LoRa.PrjData.AsTestBeginDate + "\n";
					testEndedDate = b_title5 + LoRa.PrjData.AsTestFinishDate + "\n";
					testElapsedTime = b_title6 + LoRa.PrjData.AsElapsedTime + "\n\n";
					break;
				case _Certi_t.Cert_KR:
					title = "\tLoRa KR Certification ";
					testBeginDate = b_title4 + LoRa.PrjData.KrTestBeginDate + "\n";
					testEndedDate = b_title5 + LoRa.PrjData.KrTestFinishDate + "\n";
					testElapsedTime = b_title6 + LoRa.PrjData.KrElapsedTime + "\n\n";
					break;
				case _Certi_t.Cert_IN:
					title = "\tLoRa IN Certification ";
					testBeginDate = b_title4 + LoRa.PrjData.InTestBeginDate + "\n";
					testEndedDate = b_title5 + LoRa.PrjData.InTestFinishDate + "\n";
					testElapsedTime = b_title6 + LoRa.PrjData.InElapsedTime + "\n\n";
					break;
				case _Certi_t.Cert_SKT:
					title = "\tLoRa SKT Certification ";
					testBeginDate = b_title4 + LoRa.PrjData.SkTestBeginDate + "\n";
					testEndedDate = b_title5 + LoRa.PrjData.SkTestFinishDate + "\n";
					testElapsedTime = b_title6 + LoRa.PrjData.SkElapsedTime + "\n\n";
					break;
				case _Certi_t.Cert_ALL:
					title = "LORA CERTIFICATION TEST SUMMARY ";
					testBeginDate = b_title4 + LoRa.PrjData.AllTestBeginDate + "\n";
					testEndedDate = b_title5 + LoRa.PrjData.AllTestFinishDate + "\n";
					testElapsedTime = b_title6 + LoRa.PrjData.AllElapsedTime + "\n\n";
					break;
				case _Certi_t.Cert_PERF:
					if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_PERF)
					{
						if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_PER)
						{
							title = "\tSENSITIVITY & POWER TEST RESULT\n\n\n";
							testBeginDate = b_title4 + LoRa.PrjData.PerfTestBeginDate + "\n";
							testEndedDate = b_title5 + LoRa.PrjData.PerfTestFinishDate + "\n";
							testElapsedTime = b_title6 + LoRa.PrjData.PerfPerElasedTime + "\n\n";
						}
						else if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_LBT_TEST)
						{
							title = "\t\tLBT TEST RESULT\n\n\n";
							testBeginDate = b_title4 + LoRa.PrjData.PerfLbtBeginDate + "\n";
							testEndedDate = b_title5 + LoRa.PrjData.PerfLbtFinishDate + "\n";
							testElapsedTime = b_title6 + LoRa.PrjData.PerfLbtElasedTime + "\n\n";
						}
						else if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_GW_AUTO_TEST)
						{
							title = "\tGW V2 NON-REGRESSION TEST RESULT\n\n\n";
							testBeginDate = b_title4 + LoRa.PrjData.PerfNonRegBeginDate + "\n";
							testEndedDate = b_title5 + LoRa.PrjData.PerfNonRegFinishDate + "\n";
							testElapsedTime = b_title6 + LoRa.PrjData.PerfNonRegElasedTime + "\n\n";
						}
					}
					else
					{
						if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_UTIL && this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_FUOTA_RWC)
						{
							title = "\tLoRaWAN FUOTA TEST RESULT\n\n\n";
							testBeginDate = b_title4 + LoRa.PrjData.FotrTestBeginDate + "\n";
							testEndedDate = b_title5 + LoRa.PrjData.FotrTestFinishDate + "\n";
							testElapsedTime = b_title6 + LoRa.PrjData.FotrElapsedTime + "\n\n";
						}
					}
					break;
				case _Certi_t.Cert_FUOTA:
					title = "\tLoRa FUOTA Certification ";
					testBeginDate = b_title4 + LoRa.PrjData.FotcTestBeginDate + "\n";
					testEndedDate = b_title5 + LoRa.PrjData.FotcTestFinishDate + "\n";
					testElapsedTime = b_title6 + LoRa.PrjData.FotcElapsedTime + "\n\n";
					break;
			}

			title += LoRa.Form1.get_cert_version_str(Cert_idx);
			if (this.LB_CFG_LORA_VER.Text.Contains("1.0.4"))
			{
				title += "\n\t\t" + this.LB_CFG_REGION.Text;
			}
			title += "\n\n\n";
			int sizeSub = 12;
			int sizeTit = 16;

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", 16f, FontStyle.Bold);
			this.RTB_SUMMARY.AppendText("\n\n\n\n\n\t\t");

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeTit, FontStyle.Bold);
			this.RTB_SUMMARY.AppendText(title);

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText("\t\t________________________________________________\n\n");

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText("\t\tTested Model Name \t:\t" + LoRa.PrjData.PrjName + "\n");

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText("\t\tTested Device Name\t:\t" + LoRa.PrjData.DutName + "\n");

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText("\t\tDevice EUI        \t:\t0x" + LoRa.Module1.gTestedDevEUI + "\n");

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_GW_AUTO_TEST)
			{
				this.RTB_SUMMARY.AppendText("\t\tTest Equipment    \t:\t" + LoRa.Module1.gUSED_EQUIP + ", RWC2020A\n");
			}
			else
			{
				this.RTB_SUMMARY.AppendText("\t\tTest Equipment    \t:\t" + LoRa.Module1.gUSED_EQUIP + "\n");
			}

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText("\t\tSerial Number     \t:\t" + LoRa.Module1.gUSED_EQUIP_SN + "\n");

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText(testBeginDate);

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText(testEndedDate);

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText(testElapsedTime);

			this.add_chart_graph(20, 2001);
			LoRa.Module1.Sleep(1000U);
			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText("\t\t________________________________________________\n\n");

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", (float)sizeSub, FontStyle.Regular);
			this.RTB_SUMMARY.AppendText("\f");

			this.RTB_SUMMARY.SelectionFont = new Font("Calibri", 8.25f, FontStyle.Regular);
			this.RTB_SUMMARY.ScrollToCaret();
		}
		private void BT_CREATE_REPORT_MouseMove(object sender, MouseEventArgs e)
		{
            if ( PrjData.DutName.Equals("NONE") == true || this.CB_DUT_LIST.Text.Length <= 0) { return; }
			if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_LORA_CERTI)
			{
				if (this.TAB_CERTI_SUB.SelectedTab == this.TAB_CERTI_EU)
				{
					this.TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_EU_TEST_RESULT.doc";
				}
				else if (this.TAB_CERTI_SUB.SelectedTab == this.TAB_CERTI_US)
				{
					this.TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_USCA_TEST_RESULT.doc";
				}
				else if (this.TAB_CERTI_SUB.SelectedTab == this.TAB_CERTI_AS)
				{
					this.TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_AS_TEST_RESULT.doc";
				}
				else if (this.TAB_CERTI_SUB.SelectedTab == this.TAB_CERTI_KR)
				{
					this.TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_KR_TEST_RESULT.doc";
				}
				else if (this.TAB_CERTI_SUB.SelectedTab == this.TAB_CERTI_IN)
				{
					this.TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_IN_TEST_RESULT.doc";
				}
				else if (this.TAB_CERTI_SUB.SelectedTab == this.TAB_CERTI_SKT)
				{
					this.TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_SKT_TEST_RESULT.doc";
				}
				else if (this.TAB_CERTI_SUB.SelectedTab == this.TAB_CERTI_ALL)
				{
					this.TB_REPORT_FNAME.Text = PrjData.DutName + "_CERTIFICATION_ALL_TEST_RESULT.doc";
				}
				else
				{
					this.TB_REPORT_FNAME.Text = "";
				}
			}
			else if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_PERF)
			{
				if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_PER)
				{
					if (this.LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
					{
						this.TB_REPORT_FNAME.Text = PrjData.DutName + "_ED_PERFORMANCE_TEST_RESULT.doc";
					}
					else if (this.LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
					{
						this.TB_REPORT_FNAME.Text = PrjData.DutName + "_GW_PERFORMANCE_TEST_RESULT.doc";
					}
					else if (this.LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
					{
						this.TB_REPORT_FNAME.Text = PrjData.DutName + "_NS_PERFORMANCE_TEST_RESULT.doc";
					}
				}
				else if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_GW_AUTO_TEST)
				{
					this.TB_REPORT_FNAME.Text = PrjData.DutName + "_GW_NON_REGRESSION_TEST_RESULT.doc";
				}
			}
			else
			{
				this.TB_REPORT_FNAME.Text = "";
			}
		}

		private void BT_CREATE_REPORT_MouseLeave(object sender, EventArgs e)
		{
			this.TB_REPORT_FNAME.Text = "";
		}

		private void BT_SKIP_CUR_ITEM_Click(object sender, EventArgs e)
		{
			LoRa.Module1.gSkipFlag = 1;
		}

		private void BT_SKIP_CUR_ITEM_ALL_Click(object sender, EventArgs e)
		{
			LoRa.Module1.gSkipFlag = 1;
		}
		private void RTB_RSP_FROM_DUT_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			this.RTB_RSP_FROM_DUT.Clear();
		}
		private void BT_CLOSE_DUT_CTRL_PORT_WIN_Click(object sender, EventArgs e)
		{
			this.PN_DUT_PORT_CFG.Visible = false;
		}

		private void openPortToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gAtest_flag != 0)
			{
				return;
			}
			this.close_my_popup();
			this.PN_DUT_PORT_CFG.Visible = true;
		}

		private void showCmdsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gAtest_flag != 0)
			{
				return;
			}
			this.close_my_popup();
			this.PN_DUT_CMD.BringToFront();
			this.PN_DUT_CMD.Visible = true;
		}
		private void BT_SHOW_DUT_CTRL_CMDS2_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gAtest_flag != 0)
			{
				return;
			}
			this.close_my_popup();
			this.PN_DUT_CMD.BringToFront();
			this.PN_DUT_CMD.Visible = true;
		}
		private void BT_SHOW_DUT_CTRL_PORT2_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gAtest_flag != 0)
			{
				return;
			}

			this.close_my_popup();
			LoRa.Module1.gScannig_comp_thread_alive = 1;
			LoRa.Module1.init_rs232_port_list(1, this.serialPort_dut, this.BT_CON_DUT_RS232, this.CB_DUT_RS232_COMP, this.CB_DUT_RS232_BAUD);
			LoRa.Module1.gScannig_comp_thread_alive = 0;
			this.PN_DUT_PORT_CFG.BringToFront();
			this.PN_DUT_PORT_CFG.Visible = true;
		}
		private unsafe void BT_MOVE_TO_LINK_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gRWC5020_IsConnected == 1)
			{
				Form1.send_remote_cmd(LoRa.Module1.lora_conf_move_scr_link, 30000);
			}
		}

		private unsafe void BT_MOVE_TO_POW_TIME_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gRWC5020_IsConnected == 1)
			{
				Form1.send_remote_cmd(LoRa.Module1.lora_conf_move_scr_pow_time, 30000);
			}
		}

		private unsafe void BT_MOVE_TO_POW_CH_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gRWC5020_IsConnected == 1)
			{
				Form1.send_remote_cmd(LoRa.Module1.lora_conf_move_scr_pow_ch, 30000);
			}
		}

		private unsafe void BT_MOVE_TO_SENS_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gRWC5020_IsConnected == 1)
			{
				Form1.send_remote_cmd(LoRa.Module1.lora_conf_move_scr_sens, 30000);
			}
		}
		private void BT_RUN_LINK_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gRWC5020_IsConnected == 1)
			{
				this.send_link_run_cmd();
			}
		}
		private unsafe void BT_RUN_SENS_Click(object sender, EventArgs e)
		{
			if (LoRa.Module1.gRWC5020_IsConnected == 1)
			{
				Form1.send_remote_cmd(LoRa.Module1.lora_exec_sens_run, 30000);
				LoRa.Module1.Sleep(5000U);
			}
		}
		private void set_mac_script_en()
		{
			this.PN_MAC_SCRIPT.Visible = true;
			this.PN_MAC_SCRIPT.Enabled = true;
			this.PN_MAC_SCRIPT_EDIT.Enabled = true;
		}

		private void set_mac_script_dis()
		{
			this.PN_MAC_SCRIPT.Visible = false;
			this.PN_MAC_SCRIPT.Enabled = false;
			this.PN_MAC_SCRIPT_EDIT.Enabled = false;
		}
		private void setup_mac_cmd_send_opt_in_linktab()
		{
			this.PN_USER_PAYLOAD_1.Visible = false;
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                set_mac_script_en();
                this.CB_UTIL_GWT_MAC_CMD_2.Visible = false;
                this.CB_UTIL_GWT_MAC_CMD_3.Visible = false;
                this.CB_UTIL_GWT_MAC_CMD_1.Visible = false;
                this.CB_UTIL_EDT_MAC_CMD_2.Visible = true;
                this.CB_UTIL_EDT_MAC_CMD_3.Visible = true;

                this.CB_UTIL_EDT_MAC_CMD_1.Visible = (this.CK_USER_DEFINED_MAC.Checked != true);

                this.set_edt_mac_cmd_1_params();
                this.set_edt_mac_cmd_2_params();
                this.set_edt_mac_cmd_3_params();
            }
            else if (this.LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                set_mac_script_dis();
                this.CB_UTIL_EDT_MAC_CMD_2.Visible = false;
                this.CB_UTIL_EDT_MAC_CMD_3.Visible = false;
                this.CB_UTIL_EDT_MAC_CMD_1.Visible = false;
                this.CB_UTIL_GWT_MAC_CMD_2.Visible = true;
                this.CB_UTIL_GWT_MAC_CMD_3.Visible = true;

                this.CB_UTIL_GWT_MAC_CMD_1.Visible = (this.CK_USER_DEFINED_MAC.Checked != true);

                this.set_gwt_mac_cmd_1_params();
                this.set_gwt_mac_cmd_2_params();
                this.set_gwt_mac_cmd_3_params();
            }
            else
            {
                this.set_mac_script_dis();
            }
			this.setup_link_ana_display();
		}
        
        private void CB_UTIL_DEVICE_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
			this.setup_mac_cmd_send_opt_in_linktab();
        }

        private void MAC_1_USER_NUM_PL_SIZE_ValueChanged(object sender, EventArgs e)
        {
            int wordByte = 2;
            this.MAC_1_USER_TB_PAYLOAD.MaxLength = (int)(this.MAC_1_USER_NUM_PL_SIZE.Value * (decimal)wordByte);
            LoRa.Module1.add_zero_in_TB(this.MAC_1_USER_TB_PAYLOAD);
            LoRa.Module1.disp_pos_ato_TEXT(this.MAC_1_USER_TB_PAYLOAD, this.MAC_1_LB_PL_POS);
        }
        private void maccmd_adr_dr_idx_from_str(System.Windows.Forms.ComboBox myCB, string dr_str)
        {
            myCB.SelectedIndex = 0;
            int i = 0;
            for ( i = 0; i < myCB.Items.Count; i++)
            {
                if (myCB.Items[i].ToString().Contains(dr_str) == true) { myCB.SelectedIndex = i;  break; }
            }
            myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
        }
        private void set_user_payload_visible()
        {
            this.PN_USER_PAYLOAD_1.Visible = (this.CK_USER_DEFINED_MAC.Checked == true);
        }
        private void set_gwt_mac_cmd_1_params()
        {
            this.PN_USER_PAYLOAD_1.Visible = false;

            this.hide_gr_mac_1_cmd();
            if (this.CK_USER_DEFINED_MAC.Checked == true)
            {
                this.GRB_USER_DEFINED_MAC_PARAM_1.Location = new Point(211, 8);
                set_user_payload_visible();
                this.GRB_MAC_CMD_1.Size = new System.Drawing.Size(644, 120); ;
                return;
            }
            this.GRB_MAC_CMD_1.Size = new System.Drawing.Size(644, 90); ;

            if (this.CB_UTIL_GWT_MAC_CMD_1.Text.Equals("DEVICE_MODE")) { this.set_mac_param_box_visible(this.GRB_GWT_DEV_MD_INDI_1); }
            else if (this.CB_UTIL_GWT_MAC_CMD_1.Text.Equals("RESET_IND")) { this.set_mac_param_box_visible(this.GRB_GWT_RESET_INDI_1); }

        }
        private void set_gwt_mac_cmd_2_params()
        {
            this.hide_gr_mac_2_cmd();
            this.GRB_MAC_CMD_2.Size = new System.Drawing.Size(644, 90); ;

            if (this.CB_UTIL_GWT_MAC_CMD_2.Text.Equals("DEVICE_MODE")) { this.set_mac_param_box_visible(this.GRB_GWT_DEV_MD_INDI_2); }
            else if (this.CB_UTIL_GWT_MAC_CMD_2.Text.Equals("RESET_IND")) { this.set_mac_param_box_visible(this.GRB_GWT_RESET_INDI_2); }

        }
        private void set_gwt_mac_cmd_3_params()
        {
            this.hide_gr_mac_3_cmd();
            this.GRB_MAC_CMD_3.Size = new System.Drawing.Size(644, 90);

            
            if (this.CB_UTIL_GWT_MAC_CMD_3.Text.Equals("DEVICE_MODE")) { this.set_mac_param_box_visible(this.GRB_GWT_DEV_MD_INDI_3); }
            else if(this.CB_UTIL_GWT_MAC_CMD_3.Text.Equals("RESET_IND")) { this.set_mac_param_box_visible(this.GRB_GWT_RESET_INDI_3); }
        }
        private void CB_UTIL_GWT_MAC_CMD_1_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.set_gwt_mac_cmd_1_params();
        }
        private void CB_UTIL_GWT_MAC_CMD_2_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.set_gwt_mac_cmd_2_params();
        }

        private void CB_UTIL_GWT_MAC_CMD_3_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.set_gwt_mac_cmd_3_params();
        }

        private void set_mac_param_box_visible(GroupBox myBox)
        {
            myBox.Location = new Point(211, 8);
            myBox.Show();
        }
        private void set_edt_mac_cmd_1_params()
        {
            this.PN_USER_PAYLOAD_1.Visible = false;
            this.hide_gr_mac_1_cmd();
            if (this.CK_USER_DEFINED_MAC.Checked == true)
            {
                this.GRB_USER_DEFINED_MAC_PARAM_1.Location = new Point(211, 8);
                set_user_payload_visible();
                this.GRB_MAC_CMD_1.Size = new System.Drawing.Size(644, 120); 
                setup_link_ana_display();
                return;
            }
            this.GRB_MAC_CMD_1.Size = new System.Drawing.Size(644, 90); 
            if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("DEVICE_STATUS") == true) { return; }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("LINK_ADR_REQ")== true) { this.set_mac_param_box_visible(this.GRB_LINK_ADR_PARAM_CONFIG_1); this.set_mac_cmd_ch_mask_visible(); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("DUTY_CYCLE") == true) { this.set_mac_param_box_visible(this.GRB_DUTY_CYCLE_PARAM_CONFIG_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("RX_PARAM_SETUP") == true) { this.set_mac_param_box_visible(this.GRB_RX_PARAM_CONFIG_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("TX_PARAM_SETUP") == true) { this.set_mac_param_box_visible(this.GRB_TX_PARAM_CONFIG_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("NEW_CHANNEL") == true) { this.set_mac_param_box_visible(this.GRB_NEW_CH_PARAM_CONFIG_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("RX_TIMING_SETUP") == true) { this.set_mac_param_box_visible(this.GRB_RX_TIMING_PARAM_CONFIG_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("DL_CHANNEL") == true) { this.set_mac_param_box_visible(this.GRB_DL_CH_PARAM_CONFIG_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("ACTIVATE_TM") == true) { return; }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("DEACTIVATE_TM") == true) { return; }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("CONFIRMED_TM") == true) { return; }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("UNCONFIRMED_TM") == true) { return; }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("ECHO_REQUEST_TM")== true) { this.set_mac_param_box_visible(this.GRB_ECHO_RQST_TM_CONFIG_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("TRIGGER_JOIN_REQ_TM") == true) { return; }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("ENABLE_CW_MODE_TM") == true) { this.set_mac_param_box_visible(this.GRB_ENABLE_CW_TM_CONFIG_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("BEACON_FREQ") == true) { this.set_mac_param_box_visible(this.GRB_BEACON_FREQ_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("PING_SLOT_CH_REQ") == true) { this.set_mac_param_box_visible(this.GRB_PING_SLOT_CH_REQ_1); }
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("FORCE_REJOIN_REQ") == true) { this.set_mac_param_box_visible(this.GRB_FORCE_REJOIN_REQ_1);}
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("REJOIN_SETUP_REQ") == true) { this.set_mac_param_box_visible(this.GRB_REJOIN_SETUP_REQ_1);}
            else if (this.CB_UTIL_EDT_MAC_CMD_1.Text.Equals("ADR_SETUP_REQ") == true) { this.set_mac_param_box_visible(this.GRB_ADR_SETUP_REQ_1);}
        }
    }
}
