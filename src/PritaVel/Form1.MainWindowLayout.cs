/*
 * Places and sizes the main window's tabs and panels at fixed pixel positions, then turns
 * link-analysis, channel-mask, downlink-slot and key controls on or off from the device type,
 * region and class in configuration labels. set_init_form_size_and_pos lays everything out against
 * a 1366 by 768 window, parks spare parameter panels at negative coordinates, and grows the window
 * at the end. set_mac_cmd_ch_mask_visible calls listup_class_option, which calls
 * system_set_key_enable_ato_eui. setup_link_ana_display restacks the MAC command group, the
 * payload group and then the script panel, each placed from the one above. Every choice rests on
 * substring matches of label text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Timers;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Lays out the whole form; every size derived from Width or Height below is computed while
        /// the form is 1366 by 768, before the final resize at the end.
        /// </summary>
        void set_init_form_size_and_pos()
        {
            //Main Menu TAB LOCATION
            TAB_MAIN_MENU.Location = new Point(-3, -30);

            //Child TAB LOCATION
            TAB_CERTI_SUB.Location = new Point(125, -25);
            TAB_PERF_SUB.Location = new Point(125, -25);
            TAB_UTIL_SUB.Location = new Point(125, -25);
            PN_UTIL_TAB.Location = new Point(2, 2);
            // The docked report, command, manufacturing and gateway result panels fill their
            // parents, and SP_SPY starts with its second pane collapsed.
            SPT_PERF_REPORT.Dock = DockStyle.Fill;
            PN_MAC_COMMAND.Dock = DockStyle.Fill;
            PN_MFG_WINDOW.Dock = DockStyle.Fill;
            PN_GW_AUTO_RESULT.Dock = DockStyle.Fill;
            SP_SPY.Panel2Collapsed = true;

            // Derived sizes further down read Size, Width or Height, so this fixed size must be
            // set before them; for example, the status bar then lands at 768 - 63 = 705.
            Size = new Size(1366, 768);
            SPT_FRAME.Size = new Size(1337, 675);
            SPT_FRAME.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            DGRID_PERF_ED_PER_TARGET_CH_FREQ.Location = new Point(-4, 14);

            PN_PERF_PER_TARGET_CH_INFO.Size = new Size(230, 130);
            PN_PERF_PER_TARGET_CH_INFO.Location = new Point(30, 355);

            int LinkTabLocation = 683; //--enter the if tab was changed-- modified 190612
            PN_PERF_TXPOW_SF.Location = new Point(75, 65);
            PN_PERF_CW_PARAM.Location = new Point(75, 65);
            RTB_TX_POW_TBL.Location = new Point(0, 0);
            PN_PERF_CW_INF_FREQ_SET.Location = new Point(360, 380);
            PN_PACKET_DATA_LOG_TITLE.Location = new Point(3, 394);

            GR_USER_PAYLOAD.Size = new Size(647, 80);

            PN_PC_REMOTE_CMD_LIST.Size = new Size(450, 400);

            PN_RF_CN_RXC_INFO.Location = new Point(8, 35);
            PN_CH_MASK_CK.Location = new Point(11, 67);
            PN_PERF_SCENARIO.Location = new Point(11, 109);
            PN_PERF_POW_SCENE.Location = new Point(11, 43);
            PN_PERF_PL_SIZE.Location = new Point(11, 134);
            PN_PERF_ED_RX2_FREQ.Location = new Point(11, 67);
            VSCR_ADV_PARM.Size = new Size(VSCR_ADV_PARM.Size.Width, 275);
            GR_PROT_PARM_CLASS_B.Location = new Point(2, 152);
            PN_GW_IP_CFG.Location = new Point(432, 155);
            PN_GW_IP_CFG.Size = new Size(274, 140);

            // The OTAA key panel stacks 3 pixels under whichever option panel is visible: an
            // option panel at Y 20 that is 40 high gives Y 63. With neither visible, it takes the
            // activation panel's own Y. Visible reads false while any parent is hidden, so before
            // the form is shown the last branch is taken.
            if (PN_PROT_PARAM_ED_ACT_COND.Visible == true)
            {
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y + PN_PROT_PARAM_ED_ACT_COND.Size.Height + 3);
            }
            else if (PN_PROT_PARAM_GWT_JNONCE_OPT.Visible == true)
            {
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_GWT_JNONCE_OPT.Location.Y + PN_PROT_PARAM_GWT_JNONCE_OPT.Size.Height + 3);
            }
            else
            {
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y);
            }
            // The ABP panel follows OTAA with the same 3-pixel gap, and the key group's height
            // then encloses the ABP panel's bottom plus 3, so this must run after OTAA is placed.
            PN_ABP.Location = new Point(PN_ABP.Location.X, PN_OTAA.Location.Y + PN_OTAA.Size.Height + 3);
            GR_CONFIG_KEYS.Size = new Size(GR_CONFIG_KEYS.Size.Width, PN_ABP.Location.Y + PN_ABP.Size.Height + 3);

            GR_PROT_PARM_TIME_INFO.Location = new Point(2, GR_PROT_PARM_TIME_INFO.Location.Y);

            GR_PROT_MAC_RESP_LINK_ANS.Location = new Point(2, GR_PROT_MAC_RESP_LINK_ANS.Location.Y);
            GR_PROT_MAC_RESP_DEV_STAT.Location = new Point(2, GR_PROT_MAC_RESP_DEV_STAT.Location.Y);
            GR_PROT_MAC_RESP_JACC.Location = new Point(2, GR_PROT_MAC_RESP_JACC.Location.Y);
            GR_PROT_LINK_PARAM.Location = new Point(2, GR_PROT_LINK_PARAM.Location.Y);

            PN_ED_CH_GRP_ITEM.Location = new Point(215, 18);

            GR_PROT_MAC_RESP_DEV_STAT.Size = new Size(336, 64);
            GR_PROT_PARM_TIME_INFO.Size = new Size(336, 143);
            GR_PROT_MAC_RESP_LINK_ANS.Size = new Size(336, 64);
            GR_PROT_LINK_PARAM.Size = new Size(336, 78);
            // Only the width is fixed here; the height computed from the ABP panel above is kept.
            GR_CONFIG_KEYS.Size = new Size(336, GR_CONFIG_KEYS.Size.Height);
            // The class B group height wraps the beacon info panel's bottom edge plus 5 pixels.
            GR_PROT_PARM_CLASS_B.Size = new Size(336, PN_PROT_BEACON_INFO.Location.Y + PN_PROT_BEACON_INFO.Size.Height + 5);
            GR_PROT_MAC_RESP_JACC.Size = new Size(336, 124);

            PN_ADV_PARM.Size = new Size(354, 380);
            panel20.Size = new Size(724, 460);
            PN_PERF_TEST_CONFIG.Size = new Size(739, 514);

            panel11.Location = new Point(4, 476);


            //----------------------------------------------



            PN_LINK_LOG_NS_HEAD.Location = new Point(0, -200);


            // The PER chart and the RX1 parameter window are selected as the starting performance
            // view.
            show_perf_per_chart();


            perf_sel_perf_params_window(perf.TEST_PERF_PER_RX1);





            #region wait_window_size_and_position //wait windows-- modified 190514


            // The wait panel starts 510 pixels left of its parent's edge, at Y 768 / 2 - 62 = 322
            // for this height; the ternary falls back to 10 when half the height is not above 62.
            PN_WAIT_WINDOW.Location = new Point(-510, Size.Height / 2 - 62 > 0 ? Size.Height / 2 - 62 : 10);

            rwc.Dlg_Visible(PN_WAIT_WINDOW, true);
            PN_WAIT_WINDOW.Size = new Size(208, 124);
            TB_WAIT_MSG.Size = new Size(168, 22);
            #endregion
            #region Certification-related

            // At Y -300 the certification parameter panels are moved well above their parent's top
            // edge until they are needed.
            PN_EU_CERTI_PARAM.Location = new Point(20, -300);

            #endregion


            #region User Define##########################################################            

            // Once sized to 90 pixels high, these panels end at Y -210, wholly above the visible
            // area.
            PN_US_CERTI_2_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_7_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_8_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_PER_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_PER_PARAM.Size = new Size(490, 90);
            PN_US_CERTI_7_PARAM.Size = new Size(490, 90);
            PN_US_CERTI_8_PARAM.Size = new Size(490, 90);
            PN_US_CERTI_2_PARAM.Size = new Size(490, 90);
            #endregion

            PN_CONFIG.Location = new Point(145, 26);
            PN_CONFIG.Size = new Size(243, 401);

            PN_CREATING_DUT.Location = new Point(680, 30);
            PN_CREATING_DUT.Size = new Size(360, 246);

            PN_DUT_CMD.Location = new Point(380, 230);
            PN_DUT_CMD.Size = new Size(614, 388);


            PN_DUT_PORT_CFG.Location = new Point(430, 155);
            PN_REMOTE_PORT_CFG.Location = new Point(430, 155);
            PN_DUT_PORT_CFG.Size = new Size(235, 112);
            PN_REMOTE_PORT_CFG.Size = new Size(235, 112);

            PN_NEW_CN_CHPLAN.Location = new Point(72, 137);
            PN_NEW_AS_CHMODE.Location = new Point(72, 137);

            PN_DRAW_PER.Location = new Point(10, PN_DRAW_PER.Location.Y);
            PN_DRAW_TPOW_CHIDX.Location = new Point(10, PN_DRAW_TPOW_CHIDX.Location.Y);
            // The second power graph starts just past the middle of the graph background: with a
            // width of 800 it goes to 10 + 400 + 5 = 415.
            PN_DRAW_TPOW_PIDX.Location = new Point(10 + PN_GRAPH_BACK.Size.Width / 2 + 5, PN_DRAW_TPOW_PIDX.Location.Y);

            

            // Sends the label behind its siblings so the surrounding panels draw over it.
            label229.SendToBack();

            PN_FACE_IMG.Location = new Point(373, 200);
            PN_FACE_IMG.Size = new Size(600, 380);

            PN_CERTI_REGION.Location = new Point(2, 2);

            PN_REPORT_LIST_BOX.Location = new Point(1000, 75);
            PN_REPORT_LIST_BOX.Size = new Size(297, 544);
            PN_CW_INF_RESULT.Location = new Point(0, 0);

            PN_SENS_VS_POW.Location = new Point(0, 0);
            PN_PER_VS_POW.Location = new Point(-1, 0);
            PN_SNR_VS_POW.Location = new Point(0, 0);
            PN_PER_VS_FOFFSET.Location = new Point(0, 0);
            PN_RSSI_PER.Location = new Point(0, 0);
            SPT_GWT_SNR_PANEL.Location = new Point(0, 0);



            //-----------------------------------------------------------
            //LINK ANAL INITIALIZE
            //-----------------------------------------------------------
            #region link_analysis



            GRB_MAC_CMD_1.Size = new Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y);
            // The payload panel is 5 pixels narrower than the first MAC command group.
            PN_USER_PAYLOAD_1.Size = new Size(GRB_MAC_CMD_1.Size.Width - 5, 32);
            // All three command groups get the same size and X and differ only in their Y
            // constant. Their end-device and gateway combo boxes share one position, the downlink
            // channel group is moved to the hide X, and the matching hide_gr_mac_N_cmd call then
            // resets the group.
            GRB_MAC_CMD_1.Location = new Point(MAC_CMD_GR_POX_X, MAC_CMD_GR_POX_Y1);
            CB_UTIL_EDT_MAC_CMD_1.Location = new Point(MAC_CMD_ITEM_POS_X, 30);
            CB_UTIL_GWT_MAC_CMD_1.Location = new Point(MAC_CMD_ITEM_POS_X, 30);
            GRB_DL_CH_PARAM_CONFIG_1.Location = new Point(MAC_CMD_PARAMS_HIDE_X, 17);


            hide_gr_mac_1_cmd();

            GRB_MAC_CMD_2.Size = new Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y);

            GRB_MAC_CMD_2.Location = new Point(MAC_CMD_GR_POX_X, MAC_CMD_GR_POX_Y2);
            CB_UTIL_EDT_MAC_CMD_2.Location = new Point(MAC_CMD_ITEM_POS_X, 30);
            CB_UTIL_GWT_MAC_CMD_2.Location = new Point(MAC_CMD_ITEM_POS_X, 30);
            GRB_DL_CH_PARAM_CONFIG_2.Location = new Point(MAC_CMD_PARAMS_HIDE_X, 17);


            hide_gr_mac_2_cmd();

            GRB_MAC_CMD_3.Size = new Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y);

            GRB_MAC_CMD_3.Location = new Point(MAC_CMD_GR_POX_X, MAC_CMD_GR_POX_Y3);
            CB_UTIL_EDT_MAC_CMD_3.Location = new Point(MAC_CMD_ITEM_POS_X, 30);
            CB_UTIL_GWT_MAC_CMD_3.Location = new Point(MAC_CMD_ITEM_POS_X, 30);
            GRB_DL_CH_PARAM_CONFIG_3.Location = new Point(MAC_CMD_PARAMS_HIDE_X, 17);
            // Only the third group also carries a continuous-wave test group, which is parked at
            // the same hide X.
            GRB_ENABLE_CW_TM_CONFIG_3.Location = new Point(MAC_CMD_PARAMS_HIDE_X, 13);


            hide_gr_mac_3_cmd();

            PN_MAC_SCRIPT.Size = new Size(661, 3000);
            PN_USER_PAYLOAD_1.Location = new Point(1, 70);
            set_vis_con_panel("LAN");
            // The instrument control panel sits 350 pixels from the window's right edge, at 1366 -
            // 350 = 1016.
            PN_DORRIBEX5020A_CONTROL.Location = new Point(Size.Width - 350, 30); //Modified 190401
            PN_SKT_CERTI_POW_PARAM.Location = new Point(20, -300);
            PN_SKT_CERTI_18_PARAM.Location = new Point(20, -300);
            PN_EU_CERTI_PARAM.Location = new Point(20, -300);
            PN_AS_CERTI_PARAM.Location = new Point(20, -300);
            PN_KR_CERTI_PARAM.Location = new Point(20, -300);
            PN_IN_CERTI_PARAM.Location = new Point(20, -300);


            PN_SEND_MAC_CMD_TITLE_BAR.Location = new Point(1, 1);
            //----------------------------------------------
            //Global Def Size
            //-------------------------------
            PN_STATUS_BOTTOM.Location = new Point(0, Height - 63);
            // The status bar is the window width less 11, which is 1355 at this point.
            PN_STATUS_BOTTOM.Size = new Size(Width - 11, 25);
            //--------------
            // TAP - REPORT
            //--------------
            PN_REPORT_WIN.Location = new Point(LinkTabLocation + 1, PN_REPORT_WIN.Location.Y);
            // The report window sits one pixel right of LinkTabLocation, at 684. Its width is what
            // remains after MENU_WIN_SIZE and 22 pixels, and its height is 768 - 185 = 583.
            PN_REPORT_WIN.Size = new Size(Width - MENU_WIN_SIZE - 22, Height - 120 - 65);
            // The main menu tab height becomes 768 - 162 = 606; the script editor later sizes its
            // tree from this height.
            TAB_MAIN_MENU.Size = new Size(TAB_MAIN_MENU.Size.Width, Height - 120 - 42);

            PN_REPORT_BT.Size = new Size(Width - MENU_WIN_SIZE - 21, PN_REPORT_BT.Size.Height);
            GB_REPORT_PATH.Size = new Size(Width - MENU_WIN_SIZE - 19, GB_REPORT_PATH.Size.Height);

            // The three sub-tab controls share one size, which is 595 high at this window height.
            TAB_CERTI_SUB.Size = new Size(MENU_WIN_SIZE - 139, Height - 173);
            TAB_UTIL_SUB.Size = TAB_CERTI_SUB.Size;
            TAB_PERF_SUB.Size = TAB_CERTI_SUB.Size;

            // This replaces the port panel Y set earlier and keeps its X.
            PN_DUT_PORT_CFG.Location = new Point(PN_DUT_PORT_CFG.Location.X, 275);


            //------------
            //UTIL VIEW
            //-------------
            if (Size.Width > 0 && Size.Height > 0) PN_UTIL_DUT_CTRL.Size = new Size(538, 600);
            if (Size.Width > 0 && Size.Height > 0) PN_UTIL_DORRIBEX_CTRL.Size = new Size(538, 600);
            if (Size.Width > 0 && Size.Height > 0) PN_UTIL_SCR_CAPT.Size = new Size(488, 600);

            // Utility panels are centred on the window: a 538 by 600 panel in 1366 by 768 lands at
            // (683 - 269, 384 - 300) = (414, 84).
            PN_UTIL_DUT_CTRL.Location = new Point(Size.Width / 2 - PN_UTIL_DUT_CTRL.Size.Width / 2, Size.Height / 2 - PN_UTIL_DUT_CTRL.Size.Height / 2);
            PN_UTIL_DORRIBEX_CTRL.Location = new Point(Size.Width / 2 - PN_UTIL_DORRIBEX_CTRL.Size.Width / 2, Size.Height / 2 - PN_UTIL_DORRIBEX_CTRL.Size.Height / 2);
            PN_UTIL_SCR_CAPT.Location = new Point(Size.Width / 2 - PN_UTIL_SCR_CAPT.Size.Width / 2, Size.Height / 2 - PN_UTIL_SCR_CAPT.Size.Height / 2);

            //--------------------
            //GWT PANEL
            //----------------------
            SPT_GWT_SNR_PANEL.SplitterDistance = SPT_GWT_SNR_PANEL.Height / 2;
            // The SNR and RSSI splitters split their containers in half by width, just as the SNR
            // panel is split by height.
            SPT_GWT_SNR.SplitterDistance = SPT_GWT_SNR.Width / 2;
            SPT_GWT_RSSI.SplitterDistance = SPT_GWT_RSSI.Width / 2;
            hide_class_c_warning();
            #endregion

            // These run after all fixed placement because they read the positions and sizes set
            // above.
            set_link_cmd_tabs_size_and_pos();
            setup_link_ana_display();
            // The window becomes 32 pixels taller than the size used for the derived values;
            // SPT_FRAME is anchored on all four sides, so it grows with the window.
            Size = new Size(1366, 800);
        }

        void hide_class_c_warning()
        {
            rwc.Dlg_Visible(PN_CLASS_C_PER_WARNING, false);
        }
        /// <summary>
        /// Returns at once when CK_CLASS_C_TEST_WARN is checked. Otherwise it brings the warning to
        /// the front, centres it horizontally 150 pixels above the vertical centre, shows it, and
        /// hands over to wait_class_c_warning.
        /// </summary>
        void show_class_c_warning()
        {
            if (CK_CLASS_C_TEST_WARN.Checked == true) return;

            PN_CLASS_C_PER_WARNING.BringToFront();
            // A 400 by 200 panel in a 1366 by 800 window goes to (683 - 200, 400 - 100 - 150) =
            // (483, 150).
            PN_CLASS_C_PER_WARNING.Location = new Point((Size.Width / 2) - (PN_CLASS_C_PER_WARNING.Size.Width / 2), (Size.Height / 2) - (PN_CLASS_C_PER_WARNING.Size.Height / 2) - 150);
            rwc.Dlg_Visible(PN_CLASS_C_PER_WARNING, true);

            wait_class_c_warning();
        }

        /// <summary>
        /// Gives the operator 3 seconds to read the Class C warning before the run goes on. The
        /// warning stays up until it is closed.
        /// </summary>
        void wait_class_c_warning()
        {
            System.Threading.Thread.Sleep(3000);
        }

        /// <summary>
        /// Enables the LinkADR mask inputs in all three MAC command editors from the device type
        /// and region.
        /// </summary>
        void set_mac_cmd_ch_mask_visible()
        {
            try
            {
                // Matching is by substring of the label text, so "END DEVICE" takes this branch.
                if (GetText(this.LB_CFG_DUT_TYPE).Contains("END"))
                {
                    // End devices in US, AU or CN regions get both the mask control and the
                    // channel mask enabled; other regions enable only the channel mask fields.
                    if (GetText(this.LB_CFG_REGION).Contains("US") || GetText(this.LB_CFG_REGION).Contains("AU") || GetText(this.LB_CFG_REGION).Contains("CN"))
                    {
                        rwc.Dlg_Enable(this.MAC_1_LINKADR_NUM_MASK_CTRL, true);
                        rwc.Dlg_Enable(this.MAC_1_LINKADR_NUM_CH_MASK, true);

                        rwc.Dlg_Enable(this.MAC_2_LINKADR_NUM_MASK_CTRL, true);
                        rwc.Dlg_Enable(this.MAC_2_LINKADR_NUM_CH_MASK, true);

                        rwc.Dlg_Enable(this.MAC_3_LINKADR_NUM_MASK_CTRL, true);
                        rwc.Dlg_Enable(this.MAC_3_LINKADR_NUM_CH_MASK, true);

                    }
                    else
                    {
                        rwc.Dlg_Enable(this.MAC_1_LINKADR_NUM_MASK_CTRL, false);
                        rwc.Dlg_Enable(this.MAC_1_LINKADR_NUM_CH_MASK, true);

                        rwc.Dlg_Enable(this.MAC_2_LINKADR_NUM_MASK_CTRL, false);
                        rwc.Dlg_Enable(this.MAC_2_LINKADR_NUM_CH_MASK, true);

                        rwc.Dlg_Enable(this.MAC_3_LINKADR_NUM_MASK_CTRL, false);
                        rwc.Dlg_Enable(this.MAC_3_LINKADR_NUM_CH_MASK, true);
                    }
                }
                else
                {
                    // Device types without "END" have their mask controls disabled here.
                    rwc.Dlg_Enable(this.MAC_1_LINKADR_NUM_CH_MASK, false);
                    rwc.Dlg_Enable(this.MAC_1_LINKADR_NUM_MASK_CTRL, false);
                    
                    rwc.Dlg_Enable(this.MAC_2_LINKADR_NUM_CH_MASK, false);
                    rwc.Dlg_Enable(this.MAC_2_LINKADR_NUM_MASK_CTRL, false);
                    
                    rwc.Dlg_Enable(this.MAC_3_LINKADR_NUM_CH_MASK, false);
                    rwc.Dlg_Enable(this.MAC_3_LINKADR_NUM_MASK_CTRL, false);
                }

                // Slot lists are refreshed after the mask fields. Any exception above is caught
                // and ignored, so this call is skipped when an earlier one throws.
                listup_class_option();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// For end devices the three EUI boxes are editable only while CK_EUI_YES is checked; for
        /// any other device type they are always editable.
        /// </summary>
        void system_set_key_enable_ato_eui()
        {
            if (GetText(this.LB_CFG_DUT_TYPE).Contains("END"))
            {
                TB_KEY_VALUE_DEV_EUI.Enabled = CK_EUI_YES.Checked;
                TB_KEY_VALUE_APP_EUI.Enabled = CK_EUI_YES.Checked;
                TB_KEY_VALUE_JOIN_EUI.Enabled = CK_EUI_YES.Checked;
                
            }
            else
            {
                TB_KEY_VALUE_DEV_EUI.Enabled = true;
                TB_KEY_VALUE_APP_EUI.Enabled = true;
                TB_KEY_VALUE_JOIN_EUI.Enabled = true;
            }
        }
        /// <summary>
        /// Rebuilds the MAC response slot list, the downlink slot list and the slot label from
        /// device type and class, then reapplies the EUI rule.
        /// </summary>
        void listup_class_option()
        {
            if (GetText(this.LB_CFG_DUT_TYPE).Contains("END"))
            {
                // Both lists are cleared first, so repeated calls add no duplicates; if the class
                // matches none of the three, the downlink list stays empty.
                CB_PROT_MAC_RSP_SLOT.Items.Clear();
                CB_PROT_DL_SLOT.Items.Clear();
                CB_PROT_MAC_RSP_SLOT.Items.Add("RX1");
                CB_PROT_MAC_RSP_SLOT.Items.Add("RX2");
                this.CB_PROT_MAC_RSP_SLOT.SelectedIndex = 0;
                this.CB_PROT_MAC_RSP_SLOT.Text = "RX1";


                // Class A offers RX1 and RX2 and shows the slot group. Classes B and C have one
                // fixed slot, so the group is hidden and the label names that slot.
                if (GetText(this.LB_CFG_CLASS).Contains("Class A"))
                {
                    CB_PROT_DL_SLOT.Items.Add("RX1");
                    CB_PROT_DL_SLOT.Items.Add("RX2");
                    this.CB_PROT_DL_SLOT.SelectedIndex = 0;
                    this.CB_PROT_DL_SLOT.Text = "RX1";

                    rwc.Dlg_Visible(this.GR_LINK_DL_SLOT, true);
                    this.LB_MAC_CMD_DL_SLOT.Text = "";
                    
                }
                else if (GetText(this.LB_CFG_CLASS).Contains("Class B"))
                {

                    CB_PROT_DL_SLOT.Items.Add("PING");
                    this.CB_PROT_DL_SLOT.SelectedIndex = 0;
                    this.CB_PROT_DL_SLOT.Text = "PING";

                    rwc.Dlg_Visible(this.GR_LINK_DL_SLOT, false);
                    this.LB_MAC_CMD_DL_SLOT.Text = "PING SLOT";
                }
                else if (GetText(this.LB_CFG_CLASS).Contains("Class C"))
                {

                    CB_PROT_DL_SLOT.Items.Add("RXC");
                    this.CB_PROT_DL_SLOT.SelectedIndex = 0;
                    this.CB_PROT_DL_SLOT.Text = "RXC";
                    rwc.Dlg_Visible(this.GR_LINK_DL_SLOT, false);
                    this.LB_MAC_CMD_DL_SLOT.Text = "RXC";
                }
            }
            else if (GetText(this.LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // For gateways the lists are left unchanged; only the group is hidden and the
                // label is set from the class.
                if (GetText(this.LB_CFG_CLASS).Contains("Class A"))
                {
                    rwc.Dlg_Visible(this.GR_LINK_DL_SLOT, false);
                    this.LB_MAC_CMD_DL_SLOT.Text = "";
                }
                else if (GetText(this.LB_CFG_CLASS).Contains("Class B"))
                {
                    rwc.Dlg_Visible(this.GR_LINK_DL_SLOT, false);
                    this.LB_MAC_CMD_DL_SLOT.Text = "PING SLOT";
                }
                else if (GetText(this.LB_CFG_CLASS).Contains("Class C"))
                {
                    rwc.Dlg_Visible(this.GR_LINK_DL_SLOT, false);
                    this.LB_MAC_CMD_DL_SLOT.Text = "RXC";
                }
            }
            else if (GetText(this.LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
            {
                // NON-SIGNAL hides the group and leaves the label as it was.
                rwc.Dlg_Visible(this.GR_LINK_DL_SLOT, false);
            }
            // This runs for every device type, including ones that match no branch.
            system_set_key_enable_ato_eui();
        }

        /// <summary>
        /// Puts the script panel under the payload group, or over the command editor when enlarged,
        /// and fits the script tree to the main tab height that remains.
        /// </summary>
        void set_script_editor_in_linkana()
        {
            // The flag blocks re-entry while the panel moves and resizes, and it is cleared at the
            // end.
            if (rwc.gResizingScrt_flag == 1) return;

            rwc.gResizingScrt_flag = 1;

            PN_MAC_SCRIPT.BringToFront();

            // "+" is the collapsed state. The panel goes 5 pixels below a visible payload group,
            // or to that group's Y when it is hidden. The tree gets the tab height minus the panel
            // Y minus 80, e.g. 606 - 300 - 80 = 226.
            if (BT_SCRIPT_EDIT_ENLARGE.Text.Equals("+") == true)
            {
                if (GR_USER_PAYLOAD.Visible == true)
                    PN_MAC_SCRIPT.Location = new Point(PN_MAC_SCRIPT.Location.X, GR_USER_PAYLOAD.Location.Y + GR_USER_PAYLOAD.Size.Height + 5);
                else
                    PN_MAC_SCRIPT.Location = new Point(PN_MAC_SCRIPT.Location.X, GR_USER_PAYLOAD.Location.Y);

                TREE_MAC_CMD_SCRIPT.Size = new Size(TREE_MAC_CMD_SCRIPT.Size.Width, TAB_MAIN_MENU.Size.Height - PN_MAC_SCRIPT.Location.Y - 80);
            }
            else
            {
                // Enlarged, the panel moves up to the command editor's Y, covering it, and the
                // tree height is the tab height minus 139, which is 467 for a 606-pixel tab.
                PN_MAC_SCRIPT.Location = new Point(PN_MAC_SCRIPT.Location.X, GR_MAC_CMD_EDIT.Location.Y);
                TREE_MAC_CMD_SCRIPT.Size = new Size(TREE_MAC_CMD_SCRIPT.Size.Width, TAB_MAIN_MENU.Size.Height - 139);
            }

            rwc.gResizingScrt_flag = 0;
        }

        /// <summary>
        /// Shows or hides the payload group, FOpts size panel and MAC command editors from the
        /// user-defined checkbox and field choice, then resizes and restacks the link tab.
        /// </summary>
        void setup_link_ana_display()
        {
            // With a user-defined MAC the payload group is always shown. Payload mode hides the
            // FOpts size panel, while FOpts mode shows it along with the FPort panel.
            if (this.CK_USER_DEFINED_MAC.Checked == true)
            {
                rwc.Dlg_Visible(GR_USER_PAYLOAD, true);

                if (RB_CMD_FIEDL_PL.Checked == true)
                {
                    rwc.Dlg_Visible(PN_FOPT_SIZE, false);

                }
                else
                {
                    rwc.Dlg_Visible(PN_USER_DEFINED_FPORT, true);
                    rwc.Dlg_Visible(PN_FOPT_SIZE, true);
                    // Adding the panel to the first command group's Controls moves it from its
                    // previous parent, so (217, 29) is relative to that group.
                    GRB_MAC_CMD_1.Controls.Add(PN_FOPT_SIZE);
                    PN_FOPT_SIZE.Location = new Point(217, 29);
                }
            }
            else if (RB_CMD_FIEDL_PL.Checked == true)
            {
                // Without a user-defined MAC, payload mode hides the payload group and FOpts mode
                // shows it; the FOpts size panel stays hidden either way.
                rwc.Dlg_Visible(GR_USER_PAYLOAD, false);
                rwc.Dlg_Visible(PN_FOPT_SIZE, false);

            }
            else if (RB_CMD_FIEDL_FO.Checked == true)
            {
                rwc.Dlg_Visible(GR_USER_PAYLOAD, true);
                rwc.Dlg_Visible(PN_FOPT_SIZE, false);
            }

            // Group and label titles follow the chosen field.
            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                GR_MAC_CMD_EDIT.Text = "MAC COMMAND (FOPTS)";
                label107.Text = "FOPTS";
            }
            else
            {
                GR_MAC_CMD_EDIT.Text = "MAC COMMAND (PAYLOAD)";
                label107.Text = "PAYLOAD";
            }

            // For end devices and gateways with a user-defined MAC, only the first editor can
            // show, and only in FOpts mode; its set box is checked and the other two are cleared.
            // Every other case shows all three editors.
            if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("END DEVICE")==true ||
                this.GetText(this.LB_CFG_DUT_TYPE).Contains("GATEWAY")==true
                )
            {
               
                if (CK_USER_DEFINED_MAC.Checked == true)
                {
                
                  
                    rwc.Dlg_Visible(this.GRB_MAC_CMD_1,RB_CMD_FIEDL_FO.Checked);
                    rwc.Dlg_Visible(this.GRB_MAC_CMD_2, false);
                    rwc.Dlg_Visible(this.GRB_MAC_CMD_3, false);
                    CK_MAC_CMD_1_SET.Checked = true;
                    CK_MAC_CMD_2_SET.Checked = false;
                    CK_MAC_CMD_3_SET.Checked = false;
                }
                else
                {
                   
                    rwc.Dlg_Visible(this.GRB_MAC_CMD_1, true);
                    rwc.Dlg_Visible(this.GRB_MAC_CMD_2, true);
                    rwc.Dlg_Visible(this.GRB_MAC_CMD_3, true);
                }
             
            }
            else
            { 
                 
                rwc.Dlg_Visible(this.GRB_MAC_CMD_1, true);
                rwc.Dlg_Visible(this.GRB_MAC_CMD_2, true);
                rwc.Dlg_Visible(this.GRB_MAC_CMD_3, true);
            
            }

            
            if (CK_USER_DEFINED_MAC.Checked == true)
            {
                // The maximum changes only with a user-defined MAC: 15 in FOpts mode and 250 in
                // payload mode.
                NUM_MAC_FOPT_SIZE.Maximum = RB_CMD_FIEDL_FO.Checked == true ? 15 : 250;
            }
            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                // FOpts mode clamps the size to 1..15, so 40 becomes 15 and 0 becomes 1; payload
                // mode only raises negatives to 0.
                NUM_MAC_FOPT_SIZE.Value = NUM_MAC_FOPT_SIZE.Value > 15 ? 15 : NUM_MAC_FOPT_SIZE.Value;
            }
            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                NUM_MAC_FOPT_SIZE.Value = NUM_MAC_FOPT_SIZE.Value < 1 ? 1 : NUM_MAC_FOPT_SIZE.Value;
            }
            if (RB_CMD_FIEDL_PL.Checked == true)
            {
                NUM_MAC_FOPT_SIZE.Value = NUM_MAC_FOPT_SIZE.Value < 0 ? 0 : NUM_MAC_FOPT_SIZE.Value;
            }

            // The edit group height follows the visible editors: 35 with none, otherwise all three
            // heights plus 18, or the first plus 18; with editors 100 high that gives 318 or 118.
            // Visible reads false while any parent is hidden.
            if (!GRB_MAC_CMD_1.Visible)
            {
                GR_MAC_CMD_EDIT.Size = new Size(GR_MAC_CMD_EDIT.Size.Width, 35);
            }
            else
            {
                if (GRB_MAC_CMD_2.Visible == true)
                {
                    GR_MAC_CMD_EDIT.Size = new Size(GR_MAC_CMD_EDIT.Size.Width, (GRB_MAC_CMD_1.Size.Height + GRB_MAC_CMD_2.Size.Height + GRB_MAC_CMD_3.Size.Height) + 18);
                }
                else
                {
                    GR_MAC_CMD_EDIT.Size = new Size(GR_MAC_CMD_EDIT.Size.Width, (GRB_MAC_CMD_1.Size.Height) + 18);
                }
            }
            // The payload group goes 2 pixels below the edit group, and the script panel is then
            // restacked from it, so this order must hold.
            GR_USER_PAYLOAD.Location = new Point(GR_USER_PAYLOAD.Location.X, GR_MAC_CMD_EDIT.Location.Y + GR_MAC_CMD_EDIT.Size.Height + 2);

            set_script_editor_in_linkana();
        }
    }
}
