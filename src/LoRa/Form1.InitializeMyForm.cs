/*
 * Sets up the main form once. It writes fixed sizes, positions and colours into designer controls,
 * seeds global default values, and makes the option combo boxes pick-only with first selections.
 * It then loads "rwc5020.ini" and splits the IP text into four clamped octet boxes. Project and
 * DUT names are reset to "NONE", a long chain of helper setup calls follows, and the form is
 * enabled as the very last step. set_vis_con_panel switches between the LAN and serial connection
 * panels, closing the serial port when LAN is chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        void initialize_myform()
        {
            // TRUE is compared against checkbox states below; iZERO and i255 are the octet bounds
            // used in clamping.
            bool TRUE = true;
            // i192, i168, iZERO and i100 are the per-octet fallbacks, so if all four octets fail
            // to parse the boxes read 192.168.0.100.
            int iZERO = 0; int i255 = 255; int i192 = 192; int i168 = 168; int i100 = 100;
            string[] strTok = null;

            CB_SYS_REF_CLK_SEL.Text = "INT";
            CB_SYS_REF_CLK_SEL.BackColor = Color.SlateGray;

            PN_GWT_NRT_GRAPH_TEMP.Size = new Size(600, 380);

            PN_GWT_NRT_GRAPH_TEMP.Location = new Point(0, 100);

            GRB_GWT_NRT_SF_BOX.Size = new Size(520, 125);

            GR_CONFIG_KEYS.Location = new Point(2, 27);

            PN_CN_AS_CH.Size = new Size(PN_CN_AS_CH.Size.Width, 49);

            GRB_US_CHGRP_CONFIG.Location = new Point(3, GRB_US_CHGRP_CONFIG.Location.Y);
            PN_GW_AUTO_GRAPH_AREA.Location = new Point(0, GR_GW_AUTO_INFO.Size.Height);

            RTB_GW_TESTING_LOG.Text = "";

            // Startup always chooses LAN, which closes the serial port if it is already open.
            set_vis_con_panel("LAN");

            system_setup_rwc5020_stat_uncon();

            PN_GW_CW_INF_TEST.BackColor = Color.White;
            PN_GW_NORM_TEST.BackColor = Color.White;

            GRB_MAC_CMD_1.BackColor = Color.Ivory;
            GRB_MAC_CMD_2.BackColor = Color.Ivory;
            GRB_MAC_CMD_3.BackColor = Color.Ivory;

            disable_5021p_ns_function();

            set_mac_script_en();

            RTB_GW_TESTING_LOG.BringToFront();

            // Pins the JSON monitor near the bottom-right corner; for example, a 1200x800 form and
            // a 400x300 panel give (780, 440).
            PN_JSON_MON.Location = new Point(this.Size.Width - PN_JSON_MON.Size.Width - 20,
                                             this.Size.Height - PN_JSON_MON.Size.Height - 60);

            // The headings embed the NumericUpDown values as they are at this moment.
            LB_JSON_MON_HEAD.Text = "JSON PACKET MONITOR (Max. " + NUM_NRT_MAX_LINE.Value + " Lines)";
            CK_SHOW_SPY.Text = "View SPY MSG (Max. " + NUM_SPY_MAX_LINE.Value + " Lines)";

            set_rx_gain_warn_win_invisible();

            PN_MALF_OPT.Location = new Point(450, 175);
            PN_MALF_OPT.Visible = false;
            PN_MALF_OPT.Size = new Size(PN_MALF_OPT.Size.Width, 100);

            PN_PROT_EDT_DL_DR.Location = new Point(12, 31);

            PN_PROT_GWT_UL_DR.Location = PN_PROT_EDT_DL_DR.Location;

            // Both generic app keys start as the same 32-character hex-length string.
            gFOTc_GenAppKEY = "12345678901234567890123456789012";
            gFOTr_GenAppKEY = "12345678901234567890123456789012";

            ext_min_max_class_b_freq();

            NST_MFG_FSK_SWORD = "C194C1";
            NST_SG_FSK_SWORD = "C194C1";
            NST_MFG_PL = "00000000000000000000000000000001";
            NST_SG_PL = "00000000000000000000000000000001";


            // These globals take each control's Maximum, converted from decimal to double.
            Module1.gFotc_FrgDes = (double)NUM_FUOTA_DESC.Maximum;
            Module1.gFotc_McAdr = (double)NUM_FUOTA_MC_ADDR.Maximum;

            Module1.gFotr_FrgDes = (double)NUM_FUOTA_DESC.Maximum;
            Module1.gFotr_McAdr = (double)NUM_FUOTA_MC_ADDR.Maximum;

            // These are read before the ini file is loaded below, so they take whatever text the
            // controls hold at this point.
            gFotc_GenKey = TB_GEN_APP_KEY.Text;
            gFotr_GenKey = TB_GEN_APP_KEY.Text;

            gFotc_MultiKey = TB_FUOTA_MKEY.Text;
            gFotr_MultiKey = TB_FUOTA_MKEY.Text;

            PERF_TESTED_WAN_VER_STR = "1.0.2";

            gUSED_EQUIP = "5020A";
            gUSED_EQUIP_SN = "0x0000001";

            // Unchecking a hidden box keeps the debug window off even if the designer left it
            // checked.
            if (CK_SHOW_DEBUG_WIN.Visible == false) // don't show Debug Window !
            {
                CK_SHOW_DEBUG_WIN.Checked = false;
            }

            PN_NST_CRI_PARAMS.Size = new Size(362, 116);

            DGRID_MFG.Location = new Point(-1, 29);

            PN_EDT_POWERS_EXT.Size = new Size(255, 239);

            PN_NST_PROT_PARM_FSK.Location = new Point(13, 48);
            PN_NST_PROT_PARM_LORA.Location = new Point(13, 48);

            // Height is the form height minus 235, floored at 1 so it never reaches zero or below;
            // 800 gives 565, while 200 gives 1.
            PN_NST_PROT_EXT.Size = new Size(PN_NST_PROT_EXT.Size.Width, (this.Size.Height - 235) > 0 ? (this.Size.Height - 235) : 1);
            VSCR_NST_PROT.Size = new Size(VSCR_NST_PROT.Size.Width, (this.Size.Height - 235) > 0 ? (this.Size.Height - 235) : 1);

            PN_UL_CH_LIST_ITEMS.Size = new Size(307, 170);
            PN_UL_CH_LIST_ITEMS.Location = new Point(4, 19);

            PN_GW_CH_LIST_ITEMS.Location = new Point(4, 19);

            TREE_CERTI_EU_TC.Location = new Point(13, 68);

            GR_USER_PAYLOAD.Location = new Point(2, 78);

            GRB_US_CHGRP_CONFIG.Size = new Size(334, GRB_US_CHGRP_CONFIG.Size.Height);
            GR_RF_PARAM.Size = new Size(334, GR_RF_PARAM.Size.Height);

            PN_NST_MSG_BOX_TITLE.Location = new Point(-1, -1);

            GRB_MAC_CMD_1.Text = "";
            GRB_MAC_CMD_2.Text = "";
            GRB_MAC_CMD_3.Text = "";

            refresh_mac_cmd_list_in_linktab();

            GR_USER_PAYLOAD.SendToBack();

            NUM_PROT_DEV_ADDR.Visible = false;
            // The hidden numeric box mirrors the device address text so that code reading it gets
            // the same value.
            NUM_PROT_DEV_ADDR.Text = TB_KEY_VALUE_DEV_ADDR.Text;

            openPrj.DefaultExt = "prj";
            openPrj.Filter = "Project file|*.prj";
            openPrj.Title = "select a Project File";
            openPrj.FileName = "*.prj";

            Module1.gDemoPrjFlag = 0;

            // Index 1 requires at least two items in the list, or the setter throws
            // ArgumentOutOfRangeException.
            CB_RX_INIT_GAIN.SelectedIndex = 1;

            openDemoProjectToolStripMenuItem.Visible = true;

            PN_MAC_COMMAND.Location = new Point(8, 3);

            change_pn_img_to(PN_LBT_BURST_PIC, 151);

            PN_UPDATE_FCNT.Location = new Point(166, 8);
            PN_AFCNT.Location = new Point(166, 8);

            system_change_bt_img_to(BT_RUN_ALL_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_EU_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_US_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_AS_CERTI_TEST, 105);

            system_change_bt_img_to(BT_RUN_KR_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_SK_CERTI_TEST, 105);

            system_change_bt_img_to(BT_RUN_IN_CERTI_TEST, 105);

            system_change_bt_img_to(BT_RUN_UTIL_MFG, 105);

            system_change_bt_img_to(BT_RUN_LBT, 105);
            system_change_bt_img_to(BT_RUN_UTIL_NST, 105);
            system_change_bt_img_to(BT_RUN_LINK, 105);
            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, 105);
            system_change_bt_img_to(BT_RUN_FUOTA_CERTI_TEST, 105);
            system_change_bt_img_to(BT_RUN_FUOTA_RWC_TEST, 105);

            Color cCOLOR = Color.LightBlue;

            ((System.Windows.Forms.UpDownBase)(this.NUM_PERF_CH_MASK)).BackColor = cCOLOR;

            RB_BLUE.Checked = true;

            BT_PERF_GW_AUTO_TEST.Visible = true;
            controlDUTGWToolStripMenuItem.Visible = true;
            remoteByOtherToolStripMenuItem.Visible = true;

            if (CK_BLACK_SCREEN.Checked == TRUE)
                ((System.Windows.Forms.TextBoxBase)(this.richTextBox1)).BackColor = System.Drawing.Color.Black;
            else
                ((System.Windows.Forms.TextBoxBase)(this.richTextBox1)).BackColor = System.Drawing.Color.White;

            if (CK_BLACK_SCREEN.Checked == TRUE)
                this.richTextBox1.ForeColor = Color.White;
            else
                this.richTextBox1.ForeColor = Color.Black;

            set_monitor_windows_disp();

            init_rmt_cmd_rtb();

            init_perf_gw_auto_result_gui_status();
            init_perf_lbt_result_gui_status();
            init_perf_per_result_gui_status();

            // DropDownList stops free typing, so each combo's Text can only come from its items;
            // this is set before the selections below.
            CB_RWC5020_MODE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_DUT_LIST.DropDownStyle = ComboBoxStyle.DropDownList;

            CB_NEW_DUT_TYPE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_DUT_REGION.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_LORA_REGION.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_OTAA_ABP.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_LORAWAN_VER.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_LORAWAN_VER.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_CFG_CLASS.DropDownStyle = ComboBoxStyle.DropDownList;

            CB_CN_CH_PLAN.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_CN_CH_PLAN.DropDownStyle = ComboBoxStyle.DropDownList;

            CB_AS_CH_MODE.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_AS_CH_MODE.DropDownStyle = ComboBoxStyle.DropDownList;

            CB_NEW_OPERATOR.DropDownStyle = ComboBoxStyle.DropDownList;
            CB_NEW_CLASS.DropDownStyle = ComboBoxStyle.DropDownList;

            backupProtParams();

            CB_RWC5020A_USAGE_TEMPLATE.SelectedIndex = 0;

            testConfigToolStripMenuItem.Enabled = false;

            Module1.gPerfPerTestItemIdx = 0;

            // Selecting index 0 requires a non-empty item list for each of these combos.
            CB_LORA_REGION.SelectedIndex = 0;

            CB_NEW_DUT_TYPE.SelectedIndex = 0;
            CB_NEW_DUT_REGION.SelectedIndex = 0;

            CB_RWC5020_MODE.SelectedIndex = 0;

            CB_UTIL_EDT_MAC_CMD_1.SelectedIndex = 0;
            CB_UTIL_EDT_MAC_CMD_2.SelectedIndex = 0;
            CB_UTIL_EDT_MAC_CMD_3.SelectedIndex = 0;

            CB_LORA_REGION.Text = CB_LORA_REGION.Items[CB_LORA_REGION.SelectedIndex].ToString();

            // Setting Text on a DropDownList combo selects the item with matching text, if the
            // list has one.
            CB_NEW_DUT_REGION.Text = "EU_868";

            Module1.gPerfTestReportSel = 0;

            show_perf_per_chart();

            set_cert_run_btns_false();

            LB_REGION_TITLE.Text = "REGION";

            // This runs after the defaults above are written, so any value it sets replaces them.
            open_ini_util("rwc5020.ini");

            listup_nic_adapter();

            // Each octet is parsed in its own try block, so one bad token only falls back that
            // box. For example, "10.0.300.x" gives 10, 0, 255 (clamped) and 100 (parse failed).
            // Fewer than four tokens throws IndexOutOfRangeException, which is caught and also
            // falls back.
            if (!TB_IPADR.Text.Equals(""))
            {
                strTok = TB_IPADR.Text.Split(Module1.myStr2CharArr("."));

                try
                {
                    // The value is clamped into 0..255; int.Parse runs up to three times on the
                    // same token.
                    NUM_IPA_1.Value = (int.Parse(strTok[0]) < iZERO) ? iZERO
                                : (int.Parse(strTok[0]) > i255) ? i255 : int.Parse(strTok[0]);
                }
                catch (Exception)
                {
                    NUM_IPA_1.Value = i192;
                }

                try
                {
                    NUM_IPA_2.Value = (int.Parse(strTok[1]) < iZERO) ? iZERO
                                : (int.Parse(strTok[1]) > i255) ? i255 : int.Parse(strTok[1]);
                }
                catch (Exception)
                {
                    NUM_IPA_2.Value = i168;
                }

                try
                {
                    NUM_IPA_3.Value = (int.Parse(strTok[2]) < iZERO) ? iZERO
                                : (int.Parse(strTok[2]) > i255) ? i255 : int.Parse(strTok[2]);
                }
                catch (Exception)
                {
                    NUM_IPA_3.Value = iZERO;
                }

                try
                {
                    NUM_IPA_4.Value = (int.Parse(strTok[3]) < iZERO) ? iZERO
                                : (int.Parse(strTok[3]) > i255) ? i255 : int.Parse(strTok[3]);
                }
                catch (Exception)
                {
                    NUM_IPA_4.Value = i100;
                }
            }

            // This runs even when TB_IPADR is empty, in which case the four boxes keep their
            // earlier values.
            system_set_ip();

            // These are reset after the ini file is loaded, so any project or DUT text loaded into
            // these boxes is overwritten.
            TB_PROJECT_PATH.Text = ".\\";
            TB_PRJ_NAME.Text = "NONE";
            TB_DUT_NAME.Text = "NONE";

            // PrjData is filled before the two name-setting calls so that those calls see the
            // current path and names.
            PrjData.PrjPath = TB_PROJECT_PATH.Text;
            PrjData.PrjName = TB_PRJ_NAME.Text;
            PrjData.DutName = TB_DUT_NAME.Text;

            set_prj_ini_name();
            set_dut_ini_name();

            // DutName was just set to "NONE", so this branch runs only if one of the two calls
            // above changes it.
            if (!PrjData.DutName.Equals("NONE") && !PrjData.DutPath.Contains("NONE"))
            {
                update_bmp_list(PrjData.DutPath);
            }

            // Report creation stays unavailable while no DUT is listed.
            if (CB_DUT_LIST.Text.Equals("NONE"))
            {
                BT_CREATE_REPORT.Enabled = false;
            }

            setup_color_titlebar();

            change_sens_pow_stop_values();

            check_invalid_sens_cri_range_all();

            // The unconnected status is applied again here, after the ini file and IP setup have
            // run.
            system_setup_rwc5020_stat_uncon();

            listup_class_option();

            set_init_form_size_and_pos();

            init_cw_inf_freq_spec();
            // The title bar colour setup is applied a second time, after the CW interference
            // setup.
            setup_color_titlebar();

            set_main_button_color();
            set_util_sel_sub_color();
            set_perf_sel_sub_color();

            get_rx_gain_stat();

            init_nst_values_to_mem();

            close_my_popup();


            // Adding the group box to this tab's Controls moves it from its previous parent, so
            // the Location below is relative to the tab.
            TAB_UTIL_FUOTA_RWC.Controls.Add(GRB_FUOTA_CONFIG);
            setup_fuota_certi_test_params_text(9);
            GRB_FUOTA_CONFIG.Location = new Point(14, 35);
            GRB_FUOTA_CONFIG.Text = "FUOTA PARAMETERS";

            main_menu_tab_sel();

            resize_mfg_window();

            show_current_work(0);

            set_init_all();
            // Enabling comes last, after every setup call above has run.
            this.Enabled = true;
        }

        /// <summary>
        /// Any sel containing "LAN" (a case-sensitive check) shows the LAN panel and IP scan; every
        /// other value shows the serial panel. A null sel throws NullReferenceException.
        /// </summary>
        void set_vis_con_panel(string sel)
        {
            if (sel.Contains("LAN"))
            {
                this.PN_RWC_CON_LAN.Visible = true;
                this.PN_RWC_CON_COM.Visible = false;

                this.GRB_SCAN_IP.Visible = true;

                // Leaving serial mode closes the port only if it is open; Close on a closed port
                // is never reached.
                if (serialPort_rwc.IsOpen)
                {
                    serialPort_rwc.Close();
                }
            }
            else
            {
                this.PN_RWC_CON_LAN.Visible = false;
                this.PN_RWC_CON_COM.Visible = true;

                this.GRB_SCAN_IP.Visible = false;
            }

            // This is shared by both branches, so the RWC control panel enable state is refreshed
            // after the visibility switch.
            set_ctrl_rwc_comp_panel_enable();
        }
    }
}
