/*
 * Manages which controls on the main form are enabled, visible or labelled while tests, scripts,
 * logging or report generation run, and restores them afterwards. Each run has a
 * gui_disable_buttons_4_* method that locks navigation, DUT selection, reporting and connection
 * controls. gui_enable_all_buttons is the shared way back: it re-enables everything and recomputes
 * each state that depends on the serial label, the instrument connection flag, the demo flag and
 * the selected tab. The file also holds small handlers for the debug window, the remote command
 * dump, the PER graph fit, text zoom and the three MAC echo payload editors.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Vbe.Interop; 
using System.Diagnostics;



namespace LoRa
{	
	public partial class Form1 : Form
	{	
		/// <summary>
		/// Sets the base state from Module1.gDemoUnit first, so the button is enabled only when
		/// that flag is 0. The tab check then overrides it to disabled on the Util MFG or NST
		/// sub-tabs, so the order of the two steps matters.
		/// </summary>
		private void set_craet_report_bt_enable()
		{
			BT_CREATE_REPORT.Enabled = (Module1.gDemoUnit == 0);

			if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
			{
				if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG ||
				    TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
				{
				    BT_CREATE_REPORT.Enabled = false;
				}
			}
		}
		/// <summary>
		/// Locks the form for a certification run. It disables the parameter groups, config
		/// buttons, tab selectors, DUT and report controls and the connection panel, and shows
		/// PRG_CREATING_DOC. gui_enable_all_buttons undoes every one of these settings.
		/// </summary>
		private void gui_disable_buttons_4_run_certi()
		{		
			disabled_menu_bar();
			cert_disable_param_grp();
			gui_set_cert_config_btns_false();
			testConfigToolStripMenuItem.Enabled = false;
			CB_DUT_LIST.Enabled = false;
			BT_SEL_LINK_LOG_TAB.Enabled = false;
			BT_SEL_UTIL_TAB.Enabled = false;
			BT_SEL_PERF_TAB.Enabled = false;
			BT_NEW_DUT.Enabled = false;
			BT_OPEN_REPORT.Enabled = false;
			BT_CREATE_REPORT.Enabled = false;
			BT_CON_STATUS_TXT.Enabled = false;
			PN_CONNECT_SETUP.Enabled = false;
			CK_SEND_CMD_2_DUT_CERTI.Enabled = false;
			PRG_CREATING_DOC.Visible = true;
			GRB_RWC_CON.Enabled = false;
		}
		/// <summary>
		/// Pairs with cert_disable_param_grp and touches the same six region groups; any region
		/// group added later must be added to both.
		/// </summary>
		private void cert_enable_param_grp()
		{
			GRB_EU_CERTI_PARAMS.Enabled = true;
			GRB_US_CERTI_PARAMS.Enabled = true;
			GRB_AS_CERTI_PARAMS.Enabled = true;
			GRB_KR_CERTI_PARAMS.Enabled = true;
			GRB_IN_CERTI_PARAMS.Enabled = true;
			GRB_SKT_CERTI_PARAMS.Enabled = true;
		}
		private void cert_disable_param_grp()
		{
			GRB_EU_CERTI_PARAMS.Enabled = false;
			GRB_US_CERTI_PARAMS.Enabled = false;
			GRB_AS_CERTI_PARAMS.Enabled = false;
			GRB_KR_CERTI_PARAMS.Enabled = false;
			GRB_IN_CERTI_PARAMS.Enabled = false;
			GRB_SKT_CERTI_PARAMS.Enabled = false;
		}
		/// <summary>
		/// Every control below is hidden or disabled when LB_RWC5020x text contains "5021P", and
		/// shown or enabled otherwise. The screen capture item uses its own rule.
		/// </summary>
		private void invisable_items_ato_rwc()
		{
			// different for RWC5021P 
			PN_NST_SA_FREQ.Visible = (!LB_RWC5020x.Text.Contains("5021P"));
			CK_UTIL_GW_FREQ_TOL_TEST.Enabled = (!LB_RWC5020x.Text.Contains("5021P"));
			TB_AGC_STAT.Visible = (!LB_RWC5020x.Text.Contains("5021P"));
			LB_RWC2010A_STAT.Visible = (!LB_RWC5020x.Text.Contains("5021P"));
			PN_2020_IMG.Visible = (!LB_RWC5020x.Text.Contains("5021P"));
			controlDUTGWToolStripMenuItem.Visible = (!LB_RWC5020x.Text.Contains("5021P"));
			// Hidden when the label contains "5020M" or the longer "RWC5021P"; a label containing
			// "5021P" without the "RWC" prefix leaves this item visible even though the items
			// above are hidden.
			screenCaptureToolStripMenuItem.Visible = 
				!(  LB_RWC5020x.Text.Contains("5020M") ||
                	LB_RWC5020x.Text.Contains("RWC5021P"));

		}
		/// <summary>
		/// Restores the form after any run, generation or script. Later steps override earlier
		/// ones, so the order matters: the report button is recomputed after the generic enables,
		/// and the serial-model branch runs before invisable_items_ato_rwc applies the
		/// model-specific hiding.
		/// </summary>
		private void gui_enable_all_buttons()
		{
			gui_enable_all_main_menu();
			gui_set_cert_config_btns_true();
			gui_set_cert_run_btns_true();
			Update_cert_selected_nums();

			cert_enable_param_grp();
			enabled_menu_bar();

			GR_PERF_TEST_CONFIG.Enabled = true;
			BT_NEW_DUT.Enabled = true;
			CB_DUT_LIST.Enabled = true;
			GB_PERF_SENS_TEST_COND.Enabled = true;       
			BT_RESET_PERF_TEST_PARAMS.Enabled = true;

			// Runs after the blanket enables so the demo and Util sub-tab rules still decide the
			// report button.
			set_craet_report_bt_enable();
			
			BT_OPEN_REPORT.Enabled = true;
			BT_CON_STATUS_TXT.Enabled = true;
			GRB_RWC_CON.Enabled = true;
			PN_CONNECT_SETUP.Enabled = true;
			CK_SEND_CMD_2_DUT_CERTI.Enabled = true;
			PRG_CREATING_DOC.Visible = false;
			set_test_menu_cfg_enable();
        	// The LBT panel is enabled only when the connection flag is exactly 1.
        	PN_LBT.Enabled = (Module1.gRWC5020_IsConnected == 1);
			set_bt_run_mac_script_en();
        	BT_PERF_PER_TAB.Enabled = true;
			BT_PERF_LBT_TAB.Enabled = true;       
			BT_LBT_INDI.Enabled = true;
			BT_UTIL_MFG_CFG.Enabled = true;
			PN_PERF_TAB.Enabled = true;
			BT_UTIL_LBT_CFG.Enabled = true;
			PN_NEW_DUT_MAKE.Enabled = true;

			// Serial labels containing RWC5020B, RWC5020M, RWC5021B or RWC5021M enable the perf
			// run buttons and Util sub-buttons. RWC5021P and any unmatched serial, including an
			// empty label, take the disable_5021p_ns_function path instead.
			if (LB_SERIAL.Text.Contains("RWC5021P"))
			{
				disable_5021p_ns_function();
			}
			else if (LB_SERIAL.Text.Contains("RWC5020B"))
			{
				// Only these four models reach this call, so gui_enable_all_perf_run takes its
				// unconditional true branch here and never tests the connection flag.
				gui_enable_all_perf_run();
				gui_enable_all_util_sub();
			}
			else if (LB_SERIAL.Text.Contains("RWC5020M"))
			{
				gui_enable_all_perf_run();
				gui_enable_all_util_sub();
			}
			else if (LB_SERIAL.Text.Contains("RWC5021B"))
			{
				gui_enable_all_perf_run();
				gui_enable_all_util_sub();
			}
			else if (LB_SERIAL.Text.Contains("RWC5021M"))
			{
				gui_enable_all_perf_run();
				gui_enable_all_util_sub();
			}
			else
			{
				disable_5021p_ns_function();
			}
			invisable_items_ato_rwc();

		    gui_enable_all_util_menu();

			// The MAC command panel shows on the link-log tab, or on the Util tab when CB_NST_TRX
			// text contains "SG" or "SA". On any other tab it is hidden.
			PN_MAC_COMMAND.Visible=(TAB_MAIN_MENU.SelectedTab==TAB_LINK_LOG)||
				(TAB_MAIN_MENU.SelectedTab==TAB_UTIL && CB_NST_TRX.Text.Contains("SG"))||
				(TAB_MAIN_MENU.SelectedTab==TAB_UTIL && CB_NST_TRX.Text.Contains("SA"));

			system_show_scr_ato_license();

			BT_RUN_FUOTA_CERTI_TEST.Text = "START TEST";
			BT_RUN_FUOTA_RWC_TEST.Text = "START TEST";
			enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
			perf_renew_per_tested_graph_and_text();
			// Clears both timing enable flags in Module1 so that no elapsed-time tracking carries
			// over from the finished run.
			Module1.gTotalTimeEn=0;
			Module1.gCurrItemTimeEn=0;

			if (BT_RUN_PERF_TEST.Text.ToLower().Contains("waiting") && !BT_RUN_PERF_TEST.Enabled)
			{
				BT_RUN_PERF_TEST.Text="START TEST";
			}

			// Whatever the conditional above did, the perf button text always ends as "START
			// TEST".
			BT_RUN_PERF_TEST.Text = "START TEST";

			BT_RUN_ALL_CERTI_TEST.Text = "START TEST";
			// Every run button gets its idle text and the same BT_EU_CERTI_RUN_IMG image, whatever
			// its region. Util buttons use the padded "       RUN" text instead of "START TEST".
			system_change_bt_img_to(BT_RUN_ALL_CERTI_TEST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_EU_CERTI_TEST.Text = "START TEST";
			system_change_bt_img_to(BT_RUN_EU_CERTI_TEST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_US_CERTI_TEST.Text = "START TEST";
			system_change_bt_img_to(BT_RUN_US_CERTI_TEST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_AS_CERTI_TEST.Text = "START TEST";
			system_change_bt_img_to(BT_RUN_AS_CERTI_TEST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_KR_CERTI_TEST.Text = "START TEST";
			system_change_bt_img_to(BT_RUN_KR_CERTI_TEST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_SK_CERTI_TEST.Text = "START TEST";
			system_change_bt_img_to(BT_RUN_SK_CERTI_TEST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_IN_CERTI_TEST.Text = "START TEST";
			system_change_bt_img_to(BT_RUN_IN_CERTI_TEST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_UTIL_MFG.Text = "       RUN";
			system_change_bt_img_to(BT_RUN_UTIL_MFG, BT_EU_CERTI_RUN_IMG);

			BT_RUN_LBT.Text = "       RUN";
			system_change_bt_img_to(BT_RUN_LBT, BT_EU_CERTI_RUN_IMG);

			BT_RUN_UTIL_NST.Text = "       RUN";
			system_change_bt_img_to(BT_RUN_UTIL_NST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_FUOTA_CERTI_TEST.Text = "START TEST";

			system_change_bt_img_to(BT_RUN_FUOTA_CERTI_TEST, BT_EU_CERTI_RUN_IMG);

			BT_RUN_FUOTA_RWC_TEST.Text = "START TEST";

			system_change_bt_img_to(BT_RUN_FUOTA_RWC_TEST, BT_EU_CERTI_RUN_IMG);
		}
		/// <summary>
		/// Certification tab access is delegated to set_cert_tab_en_disen instead of being forced
		/// on, unlike the other three tab selectors.
		/// </summary>
		private void gui_enable_all_main_menu()
		{
			set_cert_tab_en_disen();
			BT_SEL_PERF_TAB.Enabled = true;
			BT_SEL_UTIL_TAB.Enabled = true;
			BT_SEL_LINK_LOG_TAB.Enabled = true;
		}
		/// <summary>
		/// Only the two NST parameter panels are forced on here. The Util sub-buttons are set
		/// elsewhere, by gui_enable_all_util_sub in gui_enable_all_buttons, according to the model.
		/// </summary>
		private void gui_enable_all_util_menu()
		{
			set_util_sel_sub_color();	
		
			PN_NST_PROT_PARAMS.Enabled = true;
			PN_NST_RF_PARAMS.Enabled = true;
		}
		/// <summary>
		/// Turns off the perf, LBT and gateway auto run buttons together; gui_enable_all_perf_run
		/// recomputes the same three.
		/// </summary>
		private void gui_disable_all_perf_run()
		{
			BT_RUN_PERF_TEST.Enabled = false;
			BT_RUN_LBT.Enabled = false;
			BT_RUN_GW_AUTO_TEST.Enabled = false;
		}
		private void gui_disable_all_util_run()
		{
			BT_RUN_UTIL_MFG.Enabled = false;
			BT_RUN_UTIL_NST.Enabled = false;
			BT_RUN_FUOTA_CERTI_TEST.Enabled = false;
			BT_RUN_FUOTA_RWC_TEST.Enabled = false;
		}
		/// <summary>
		/// Blocks switching between the four main tabs while something runs.
		/// </summary>
		private void gui_disable_all_main_menu()
		{
			BT_SEL_CERTI_TAB.Enabled = false;
			BT_SEL_PERF_TAB.Enabled = false;
			BT_SEL_UTIL_TAB.Enabled = false;
			BT_SEL_LINK_LOG_TAB.Enabled = false;
		}
		private void gui_disable_all_util_menu()
		{
			BT_UTIL_NST_SG.Enabled = false;
			BT_UTIL_NST_SA.Enabled = false;
			BT_UTIL_MFG.Enabled = false;
			BT_UTIL_FUOTA_CERT.Enabled = false;
			BT_UTIL_FUOTA_RWC.Enabled = false;
			PN_NST_PROT_PARAMS.Enabled = false;
			PN_NST_RF_PARAMS.Enabled = false;
		}
		/// <summary>
		/// Each button follows the same rule. A serial containing RWC5021P gives false. Otherwise,
		/// a serial containing any of RWC5020B, RWC5020M, RWC5021B or RWC5021M gives true. Any
		/// other serial gives true only when Module1.gRWC5020_IsConnected == 1. For example, an
		/// unmatched serial with the flag at 0 leaves the button disabled.
		/// </summary>
		private void gui_enable_all_perf_run()
		{
			BT_RUN_PERF_TEST.Enabled = 
				   LB_SERIAL.Text.Contains("RWC5021P") ? false :
                   (
						!LB_SERIAL.Text.Contains("RWC5020B") && 
						!LB_SERIAL.Text.Contains("RWC5020M") && 
						!LB_SERIAL.Text.Contains("RWC5021B") && 
						!LB_SERIAL.Text.Contains("RWC5021M") ? 
						(Module1.gRWC5020_IsConnected == 1) : true);
			BT_RUN_LBT.Enabled = 
				   LB_SERIAL.Text.Contains("RWC5021P") ? false :
                   (
						!LB_SERIAL.Text.Contains("RWC5020B") && 
						!LB_SERIAL.Text.Contains("RWC5020M") && 
						!LB_SERIAL.Text.Contains("RWC5021B") && 
						!LB_SERIAL.Text.Contains("RWC5021M") ? 
						(Module1.gRWC5020_IsConnected == 1) : true);
			BT_RUN_GW_AUTO_TEST.Enabled = 
				   LB_SERIAL.Text.Contains("RWC5021P") ? false :
                   (
						!LB_SERIAL.Text.Contains("RWC5020B") && 
						!LB_SERIAL.Text.Contains("RWC5020M") && 
						!LB_SERIAL.Text.Contains("RWC5021B") && 
						!LB_SERIAL.Text.Contains("RWC5021M") ? 
						(Module1.gRWC5020_IsConnected == 1) : true);       
		}
		/// <summary>
		/// Uses the same three-way rule as gui_enable_all_perf_run for the MFG, NST and both FUOTA
		/// run buttons, so a change to the model list must be made in both methods.
		/// </summary>
		private void gui_enable_all_util_run()
		{
			BT_RUN_UTIL_MFG.Enabled =
				   LB_SERIAL.Text.Contains("RWC5021P") ? false :
                   (
						!LB_SERIAL.Text.Contains("RWC5020B") && 
						!LB_SERIAL.Text.Contains("RWC5020M") && 
						!LB_SERIAL.Text.Contains("RWC5021B") && 
						!LB_SERIAL.Text.Contains("RWC5021M") ? 
						(Module1.gRWC5020_IsConnected == 1) : true);
			BT_RUN_UTIL_NST.Enabled = 
				   LB_SERIAL.Text.Contains("RWC5021P") ? false :
                   (
						!LB_SERIAL.Text.Contains("RWC5020B") && 
						!LB_SERIAL.Text.Contains("RWC5020M") && 
						!LB_SERIAL.Text.Contains("RWC5021B") && 
						!LB_SERIAL.Text.Contains("RWC5021M") ? 
						(Module1.gRWC5020_IsConnected == 1) : true);
			BT_RUN_FUOTA_CERTI_TEST.Enabled = 
				   LB_SERIAL.Text.Contains("RWC5021P") ? false :
                   (
						!LB_SERIAL.Text.Contains("RWC5020B") && 
						!LB_SERIAL.Text.Contains("RWC5020M") && 
						!LB_SERIAL.Text.Contains("RWC5021B") && 
						!LB_SERIAL.Text.Contains("RWC5021M") ? 
						(Module1.gRWC5020_IsConnected == 1) : true);
			BT_RUN_FUOTA_RWC_TEST.Enabled = 
				   LB_SERIAL.Text.Contains("RWC5021P") ? false :
                   (
						!LB_SERIAL.Text.Contains("RWC5020B") && 
						!LB_SERIAL.Text.Contains("RWC5020M") && 
						!LB_SERIAL.Text.Contains("RWC5021B") && 
						!LB_SERIAL.Text.Contains("RWC5021M") ? 
						(Module1.gRWC5020_IsConnected == 1) : true);			
		}
		/// <summary>
		/// The two FUOTA buttons are enabled only when LB_CFG_DUT_TYPE text contains "END"; the
		/// other three sub-buttons are always enabled.
		/// </summary>
		private void gui_enable_all_util_sub()
		{
			BT_UTIL_NST_SG.Enabled = true;
			BT_UTIL_NST_SA.Enabled = true;
			BT_UTIL_MFG.Enabled = true;

			BT_UTIL_FUOTA_RWC.Enabled = LB_CFG_DUT_TYPE.Text.Contains("END");
			BT_UTIL_FUOTA_CERT.Enabled = LB_CFG_DUT_TYPE.Text.Contains("END");
		}
		/// <summary>
		/// Shared lockdown used by the MFG, NST and LBT runs. Each caller adds the few run-specific
		/// controls it also needs to disable.
		/// </summary>
		private void gui_disable_menu_common()
		{
			gui_disable_all_main_menu();
			gui_disable_all_util_menu();
			disabled_menu_bar();
			CB_DUT_LIST.Enabled = false;
			BT_NEW_DUT.Enabled = false;
			BT_CREATE_REPORT.Enabled = false;
			BT_OPEN_REPORT.Enabled = false;
			PN_CONNECT_SETUP.Enabled = false;
			BT_CON_STATUS_TXT.Enabled = false;
			GRB_RWC_CON.Enabled = false;
		}
		/// <summary>
		/// The top-level menus are toggled as a group; enabled_menu_bar reverses exactly these
		/// four.
		/// </summary>
		private void disabled_menu_bar()
		{
			projectToolStripMenuItem.Enabled = false;
			setupToolStripMenuItem.Enabled = false;
			utilityToolStripMenuItem.Enabled = false;
			hepToolStripMenuItem.Enabled = false;
		}
		private void enabled_menu_bar()
		{
			projectToolStripMenuItem.Enabled = true;
			setupToolStripMenuItem.Enabled = true;
			utilityToolStripMenuItem.Enabled = true;
			hepToolStripMenuItem.Enabled = true;
		}
		/// <summary>
		/// Locks tabs, DUT, report and connection controls while logging. Unlike
		/// gui_disable_menu_common, it leaves the Util sub-menu buttons untouched.
		/// </summary>
		private void gui_disable_buttons_4_run_logging()
		{
			gui_disable_all_main_menu();

			CB_DUT_LIST.Enabled = false;
			BT_NEW_DUT.Enabled = false;
			BT_CREATE_REPORT.Enabled = false;
			BT_OPEN_REPORT.Enabled = false;
			PN_CONNECT_SETUP.Enabled = false;
			BT_CON_STATUS_TXT.Enabled = false;
			GRB_RWC_CON.Enabled = false;
			disabled_menu_bar();
		}
		private void gui_disable_buttons_4_run_mfg()
		{
			gui_disable_menu_common();
			BT_UTIL_MFG_CFG.Enabled = false;
			BT_RUN_UTIL_MFG.Enabled = false;
			// Shows the message flow chart panel during an MFG run; nothing in this file hides it
			// again.
			PN_MSG_FLOW_CHART.Visible = true;
		}
		private void gui_disable_buttons_4_run_nst()
		{
			gui_disable_menu_common();
			BT_RUN_UTIL_NST.Enabled = false;
		}
		/// <summary>
		/// Calls gui_enable_all_buttons first, then forces the NST run button on and resets its
		/// label. This overrides any model-based disabling that the general restore applied to it.
		/// </summary>
		private void gui_enable_buttons_4_run_nst()
		{
			gui_enable_all_buttons();
			BT_RUN_UTIL_NST.Enabled = true;
			BT_RUN_UTIL_NST.Text = "       RUN";
			system_change_bt_img_to(BT_RUN_UTIL_NST, BT_EU_CERTI_RUN_IMG);
		}
		private void gui_disable_buttons_4_run_lbt()
		{
			gui_disable_menu_common();
			BT_UTIL_LBT_CFG.Enabled = false;
			BT_LBT_INDI.Enabled = false;
			BT_RUN_LBT.Enabled = false;
		}
		/// <summary>
		/// Besides the common locks, this disables the perf config groups and the two gateway test
		/// panels so test conditions cannot change mid-run.
		/// </summary>
		private void gui_disable_buttons_4_run_perf()
		{
			gui_disable_all_main_menu();
			GR_PERF_TEST_CONFIG.Enabled = false;
			CB_DUT_LIST.Enabled = false;
			BT_NEW_DUT.Enabled = false;
			GB_PERF_SENS_TEST_COND.Enabled = false;
			BT_RESET_PERF_TEST_PARAMS.Enabled = false;
			BT_CREATE_REPORT.Enabled = false;
			BT_CON_STATUS_TXT.Enabled = false;
			BT_OPEN_REPORT.Enabled = false;
			GRB_RWC_CON.Enabled = false;
			PN_CONNECT_SETUP.Enabled = false;
			PN_PERF_TAB.Enabled = false;
			PN_GW_NORM_TEST.Enabled = false;
			PN_GW_CW_INF_TEST.Enabled = false;
			disabled_menu_bar();
		}
		/// <summary>
		/// Disables the script run button but relabels it "STOP" with the abort image.
		/// gui_enable_all_buttons later recomputes its state through set_bt_run_mac_script_en.
		/// </summary>
		private void gui_disable_buttons_4_run_script()
		{
			BT_RUN_LINK.Enabled = false;
			CB_DUT_LIST.Enabled = false;
			BT_NEW_DUT.Enabled = false;
			BT_CREATE_REPORT.Enabled = false;
			BT_OPEN_REPORT.Enabled = false;
			BT_CON_STATUS_TXT.Enabled = false;
			GRB_RWC_CON.Enabled = false;
			PN_MAC_SCRIPT_EDIT.Enabled = false;
			BT_RUN_MAC_SCRIPT.Enabled = false;
			PN_CONNECT_SETUP.Enabled = false;
			disabled_menu_bar();
			BT_RUN_MAC_SCRIPT.Text = "STOP";
			gui_disable_all_main_menu();
			system_change_bt_img_to(BT_RUN_MAC_SCRIPT, BT_ABORT_MINI);
		}
		/// <summary>
		/// Locks run, navigation and DUT controls and shows the progress bar while a report
		/// document is generated. enable_buttons_after_gen_doc is the matching restore.
		/// </summary>
		private void gui_disable_buttons_4_gen_doc()
		{
			set_cert_run_btns_false();
			gui_disable_all_main_menu();
			gui_disable_all_util_menu();
			gui_disable_all_perf_run();
			PRG_CREATING_DOC.Visible = true;
			CB_DUT_LIST.Enabled = false;
			BT_NEW_DUT.Enabled = false;
			GB_PERF_SENS_TEST_COND.Enabled = false;
			BT_CREATE_REPORT.Enabled = false;
			BT_OPEN_REPORT.Enabled = false;
			BT_CON_STATUS_TXT.Enabled = false;
			PN_CONNECT_SETUP.Enabled = false;
			GRB_RWC_CON.Enabled = false;
			disabled_menu_bar();
		}
		/// <summary>
		/// Resets the report button text and status line, then runs the full restore.
		/// gui_enable_all_buttons evaluates the report button rule again and also hides the
		/// progress bar, so the last line repeats its result.
		/// </summary>
		private void enable_buttons_after_gen_doc()
		{
			BT_CREATE_REPORT.Text = "CREATE REPORT";
			set_craet_report_bt_enable();
			TB_STATUS.Text = "";
			gui_enable_all_buttons();            
			PRG_CREATING_DOC.Visible = false;
		}
		/// <summary>
		/// Reads the instrument's remote command buffer into RTB_RMT_CMD_BUF and saves it as a text
		/// file under the DUT path. It returns at once, with no message, when the connection flag
		/// is 0. do_clear is not read in this body.
		/// </summary>
		private void dump_rmt_cmd(int do_clear)
		{
			RichTextBox tb = null;
			string fname = null; 
			
			if (Module1.gRWC5020_IsConnected == 0) 
			{
				return;
			}
			
			tb = RTB_RMT_CMD_BUF;                         
			// The buffer box is cleared first, so an empty result means the instrument returned
			// nothing rather than old text remaining.
			tb.Clear();   
			read_remote_cmd_data(tb, 0, 3000);

			if (tb.Text.Length > 0) 
			{
				DateTime date1 = new DateTime();
				// Sets date1 to the local time on the computer.
				date1 = DateTime.Now;
				// File name is DutPath\<DUT name>_RmtCmds_<timestamp>.txt. The timestamp comes
				// from DateTime.ToString passed through Module1.remove_colon, and the default date
				// text can contain colons, which Windows file names do not allow.
				fname = PrjData.DutPath + @"\" + TB_DUT_NAME.Text + "_RmtCmds_" + Module1.remove_colon(date1.ToString()) + ".txt";
				
				tb.SaveFile(fname, RichTextBoxStreamType.PlainText);
				// Process.Start on a .txt path opens it with the shell's default handler for that
				// file type.
				Process.Start(fname);
			} else 
			{
				MessageBox.Show("No remoted cmds in RWC502x");
			}
		}

		private void readCmdsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			dump_rmt_cmd(1);   
		}

		private void clearCmdsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Sends EXEC:INFO:REMOTE_CLEAR to the instrument with the same 3000 value used when
			// reading.
			query_remote_cmd("EXEC:INFO:REMOTE_CLEAR", 3000);    
		}

		/// <summary>
		/// Stores the press point in shared Module1 state; it is stored only for the left button.
		/// </summary>
		private void PN_DEBUG_WIN_TITLE_MouseDown(object sender, MouseEventArgs e)
		{
		    if (e.Button == MouseButtons.Left) 
			{
            	// Record the location of the mouse down.
            	Module1.myPanelMouseDownLocation = e.Location;
        	}
		}

		private void PN_DEBUG_WIN_TITLE_MouseMove(object sender, MouseEventArgs e)
		{
			// Sleeps 10 ms on every mouse move over the title bar, even when no button is held,
			// which slows down how often move events are handled.
			Module1.Sleep(10);

			if (e.Button == MouseButtons.Left ) 
			{
				move_pop_win(e, PN_DEBUG_WIN);
			}
		}

		private void CK_SHOW_DEBUG_WIN_CheckedChanged(object sender, EventArgs e)
		{	

            if (CK_SHOW_DEBUG_WIN.Checked) 
			{
				 // Places the panel near the bottom-right of the form, 20 px from the right edge
				 // and 60 px from the bottom. For example, a 1200x800 form and a 400x300 panel
				 // give (780, 440).
				 PN_DEBUG_WIN.Location = new Point(this.Size.Width - PN_DEBUG_WIN.Size.Width - 20,
				 			                       this.Size.Height - PN_DEBUG_WIN.Size.Height - 60);
				PN_DEBUG_WIN.Visible = true;	
			} else 
			{
				PN_DEBUG_WIN.Visible = false;			
			}
		}

		/// <summary>
		/// Copies the stored graph bounds into the two up-down controls, then redraws. Setting
		/// NumericUpDown.Value outside Minimum..Maximum throws, so an out-of-range bound is skipped
		/// and the control keeps its old value.
		/// </summary>
		private void zoom_per_graph()
		{
			if ((decimal)Module1.gPerGraphXleft <= this.NUM_GRH_XLEFT.Maximum &&
				(decimal)Module1.gPerGraphXleft >= this.NUM_GRH_XLEFT.Minimum)
			{
                this.NUM_GRH_XLEFT.Value = (decimal)Module1.gPerGraphXleft; 
			}

			if ((decimal)Module1.gPerGraphXRight <= this.NUM_GRH_XRIGHT.Maximum &&
				(decimal)Module1.gPerGraphXRight >= this.NUM_GRH_XRIGHT.Minimum)
			{
                this.NUM_GRH_XRIGHT.Value = (decimal)Module1.gPerGraphXRight;
			}
            	
			// The repaint is requested only when gAtest_flag is 0.
			if (Module1.gAtest_flag == 0)
			{
				PN_DRAW_PER.Invalidate();			
			}
		}

		private void BT_FIT_PER_GRAPH_Click(object sender, EventArgs e)
		{
			zoom_per_graph();
		}

		/// <summary>
		/// Clamps the factor to 0.5..3.0 and applies the same value to all four rich text boxes.
		/// For example, 4.2 becomes 3 and 0.2 becomes 0.5.
		/// </summary>
		void set_text_zoom(float value)
        {
			if (value < 0.5)
			{ 
				value = 0.5f;
			} else if (value > 3.0)
			{ 
				value = 3f;
			}
			RTB_LOG.ZoomFactor = value;
			RTB_MFG.ZoomFactor = value;
			this.richTextBox1.ZoomFactor = value;
			RTB_TX_POW_TBL.ZoomFactor = value;
		}
		
		
		
		private void BT_PERF_SUM_CHECK_Click(object sender, EventArgs e)
		{
			// The cast to int truncates any fractional part of the up-down value.
			decimal value = this.NUM_PERF_TEST_IDX.Value;
			write_perf_test_cond_title((int)value);
		}

		private void richTextBox1_MouseClick(object sender, MouseEventArgs e)
		{
			// Acts only when gAtest_flag is 1. It resets the text style, moves the caret to the
			// end and scrolls there, then moves focus to RTB_SPY, so a click cannot leave the view
			// away from the latest output.
			if (Module1.gAtest_flag == 1)
			{
				set_showtext_regular();
				richTextBox1.SelectionStart = richTextBox1.Text.Length;
            	richTextBox1.ScrollToCaret();
				RTB_SPY.Focus();
			}
		}

		private void richTextBox1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (Module1.gAtest_flag == 1)
			{
				set_showtext_regular();
				richTextBox1.SelectionStart = richTextBox1.Text.Length;
            	richTextBox1.ScrollToCaret();
				RTB_SPY.Focus();
			}
		}

		/// <summary>
		/// The payload box's MaxLength is set to twice the length up-down value; for example, 5
		/// allows 10 characters. The box is then passed to add_zero_in_TB, and the position label
		/// is refreshed. The MAC_2 and MAC_3 handlers repeat this for their own controls.
		/// </summary>
		private void MAC_1_ECHO_LEN_ValueChanged(object sender, EventArgs e)
		{
			int test = 2;
			var len = (int)(this.MAC_1_ECHO_LEN.Value * (decimal)test);
			this.MAC_1_ECHO_REQ_TB_PAYLOAD.MaxLength = len;
			Module1.add_zero_in_TB(this.MAC_1_ECHO_REQ_TB_PAYLOAD);	
			Module1.disp_pos_ato_TEXT(this.MAC_1_ECHO_REQ_TB_PAYLOAD, this.MAC_1_LB_ECHO_REQ_POS);
		}

		private void MAC_2_ECHO_LEN_ValueChanged(object sender, EventArgs e)
		{
			int test = 2;
			var len = (int)(this.MAC_2_ECHO_LEN.Value * (decimal)test);
			this.MAC_2_ECHO_REQ_TB_PAYLOAD.MaxLength = len;
			Module1.add_zero_in_TB(this.MAC_2_ECHO_REQ_TB_PAYLOAD);
			Module1.disp_pos_ato_TEXT(this.MAC_2_ECHO_REQ_TB_PAYLOAD, this.MAC_2_LB_ECHO_REQ_POS);			
		}

		private void MAC_3_ECHO_LEN_ValueChanged(object sender, EventArgs e)
		{
			int test = 2;
			var len = (int)(this.MAC_3_ECHO_LEN.Value * (decimal)test);
			this.MAC_3_ECHO_REQ_TB_PAYLOAD.MaxLength = len;
			Module1.add_zero_in_TB(this.MAC_3_ECHO_REQ_TB_PAYLOAD);
			Module1.disp_pos_ato_TEXT(this.MAC_3_ECHO_REQ_TB_PAYLOAD, this.MAC_3_LB_ECHO_REQ_POS);
		}

		/// <summary>
		/// Each keystroke is passed to Module1.check_only_hex before it reaches the box; the same
		/// filter is attached to all three payload boxes.
		/// </summary>
		private void MAC_1_ECHO_REQ_TB_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
		{
			Module1.check_only_hex(e);
		}

		/// <summary>
		/// Key release and mouse click both refresh the caret-position label so it follows the
		/// current position.
		/// </summary>
		private void MAC_1_ECHO_REQ_TB_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
		{
			Module1.disp_pos_ato_TEXT(this.MAC_1_ECHO_REQ_TB_PAYLOAD, this.MAC_1_LB_ECHO_REQ_POS);
		}

		private void MAC_1_ECHO_REQ_TB_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
		{
			Module1.disp_pos_ato_TEXT(this.MAC_1_ECHO_REQ_TB_PAYLOAD, this.MAC_1_LB_ECHO_REQ_POS);		
		}

		private void MAC_1_ECHO_REQ_TB_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
		{
			// Only Enter triggers add_zero_in_TB here. Other keys change the text without it,
			// until the length up-down changes or Enter is pressed.
			if (e.KeyCode == Keys.Enter) 
			{
				Module1.add_zero_in_TB(this.MAC_1_ECHO_REQ_TB_PAYLOAD);
			}    		
		}

		private void MAC_2_ECHO_REQ_TB_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
		{
			Module1.check_only_hex(e);			
		}

		private void MAC_2_ECHO_REQ_TB_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
		{
			Module1.disp_pos_ato_TEXT(this.MAC_2_ECHO_REQ_TB_PAYLOAD, this.MAC_2_LB_ECHO_REQ_POS);
		}

		private void MAC_2_ECHO_REQ_TB_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
		{
			 Module1.disp_pos_ato_TEXT(this.MAC_2_ECHO_REQ_TB_PAYLOAD, this.MAC_2_LB_ECHO_REQ_POS);
		}
		
		private void MAC_2_ECHO_REQ_TB_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) 
			{
				Module1.add_zero_in_TB(this.MAC_2_ECHO_REQ_TB_PAYLOAD);
			}
		}

		private void MAC_3_ECHO_REQ_TB_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
		{
			Module1.check_only_hex(e);
		}

		private void MAC_3_ECHO_REQ_TB_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
		{
			Module1.disp_pos_ato_TEXT(this.MAC_3_ECHO_REQ_TB_PAYLOAD, this.MAC_3_LB_ECHO_REQ_POS);			
		}

		private void MAC_3_ECHO_REQ_TB_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
		{
			 Module1.disp_pos_ato_TEXT(this.MAC_3_ECHO_REQ_TB_PAYLOAD, this.MAC_3_LB_ECHO_REQ_POS);
		}
		
	}	
}
