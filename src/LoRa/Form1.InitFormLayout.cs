/*
 * Sets the main window's layout in code by giving its panels, group boxes and tabs fixed sizes and
 * positions, with many of them worked out from the form's current Width and Height. Panels that
 * should not show at first are moved to negative coordinates, which puts them outside the visible
 * client area. Some positions depend on values set earlier in the same method, so the order of the
 * statements matters. The file also stores the project name and path from a given path and resets
 * the gateway auto-test defaults before reloading saved results. It also clears the test begin and
 * finish dates for one region, chosen by an index.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Threading;
using Microsoft.Vbe.Interop;
using Word = Microsoft.Office.Interop.Word;
using Interop = Microsoft.Vbe.Interop;
using InterOpWord = Microsoft.Office.Interop.Word;

using System.Timers;
using Timer = System.Windows.Forms.Timer;

using System.Runtime.InteropServices.ComTypes;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using RWC5020X_App;
using Control = System.Windows.Forms.Control;
using System.Reflection.Emit;
using static LoRa.Form1;
using System.Data.Common;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using System.Data.SqlClient;


using LoRa;

using System.Net.NetworkInformation;
using Point = System.Drawing.Point;
using Panel = System.Windows.Forms.Panel;
using ComboBox = System.Windows.Forms.ComboBox;
using Drawing = System.Drawing;

namespace LoRa
{
    public partial class Form1 : Form
    {        

        /// <summary>
        /// Places every control in a set order and then calls the more specific layout helpers at
        /// the end. Because it reads Size, Width and Height, the result depends on the form's size
        /// when it is called. For a 1300x800 form, the status bar goes to y=737 and the report
        /// window becomes 595 pixels wide.
        /// </summary>
        private void set_init_form_size_and_pos()
        {
            #region GUI control

            /**** REPORT_WIN ****/
            int rpt_win_x = 683;

            /**** Link Ana ****/

            DGRID_PERF_ED_PER_TARGET_CH_FREQ.Location = new Drawing.Point(-4, 14);
            PN_PERF_PER_TARGET_CH_INFO.Size = new Drawing.Size(230, 130);
            PN_PERF_PER_TARGET_CH_INFO.Location = new Drawing.Point(30, 355);
            GR_MAC_CMD_EDIT.Size = new Drawing.Size(655, 106);
            PN_GRAPH_BACK.Location = new Drawing.Point(9, 5);

            PN_PERF_TXPOW_SF.Location = new Drawing.Point(75, 57);
            PN_PERF_CW_PARAM.Location = new Drawing.Point(75, 57);
            RTB_TX_POW_TBL.Location = new Drawing.Point(1, 0);

            PN_PERF_CW_INF_FREQ_SET.Location = new Drawing.Point(360, 380);


            

            /**** [GW Auto Ana] ****/
            PN_GW_CW_INF_TEST.Size = new Drawing.Size(524, 448);
            PN_GW_NORM_TEST.Size = new Drawing.Size(524, 448);
            PN_PACKET_DATA_LOG_TITLE.Location = new Drawing.Point(3, 394);

            GR_GW_RSSI_TEST.Size = new Drawing.Size(250, 140);
            GR_GW_TX_POW_TEST.Size = new Drawing.Size(250, 140);
            GR_GW_SENS_TEST.Size = new Drawing.Size(250, 140);
            GR_GW_FREQ_TOL_TEST.Size = new Drawing.Size(250, 140);

            /****[PC_Remote_Cmd]****/
            GR_USER_PAYLOAD.Size = new Drawing.Size(652, 80);
            PN_PC_REMOTE_CMD_LIST.Size = new Drawing.Size(450, 600);
            /****[RF_CHN_RXC_INFO]****/
            PN_RF_CN_RXC_INFO.Location = new Drawing.Point(8, 35);
            PN_CH_MASK_CK.Location = new Drawing.Point(11, 67);
            /****[PERF CHECK VARIABLE]****/
            PN_PERF_SCENARIO.Location = new Drawing.Point(11, 97);
            PN_PERF_ED_RX2_FREQ.Location = new Drawing.Point(11, 67);
            /**** [Protocol Simul Start] ****/

            VSCR_ADV_PARM.Size = new Drawing.Size(VSCR_ADV_PARM.Size.Width, 275);

            GR_PROT_PARM_CLASS_B.Location = new Drawing.Point(2, 152);

            PN_GW_IP_CFG.Location = new Drawing.Point(432, 155);
            PN_GW_IP_CFG.Size = new Drawing.Size(274, 140);

            if (this.PN_PROT_PARAM_ED_ACT_COND.Visible == true)
            {
                // Puts PN_OTAA right under the activation-condition panel with a 3-pixel gap when
                // that panel is visible, or in its place when it is hidden. For example, if the
                // panel is at Y=20 and 50 high, PN_OTAA goes to Y=73.
                PN_OTAA.Location = new Drawing.Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y + PN_PROT_PARAM_ED_ACT_COND.Size.Height + 3);
            }
            else
            {
                PN_OTAA.Location = new Drawing.Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y);
            }
            // PN_ABP is placed below PN_OTAA, so it must run after PN_OTAA's Y is final.
            PN_ABP.Location = new Drawing.Point(PN_ABP.Location.X, PN_OTAA.Location.Y + PN_OTAA.Size.Height + 3);
            // Sets the key group's height so it reaches 3 pixels below PN_ABP's bottom edge. The
            // later width-only resize keeps this height, so this line must come before it.
            GR_CONFIG_KEYS.Size = new Drawing.Size(GR_CONFIG_KEYS.Size.Width, PN_ABP.Location.Y + PN_ABP.Size.Height + 3);
            GR_PROT_PARM_TIME_INFO.Location = new Drawing.Point(2, GR_PROT_PARM_TIME_INFO.Location.Y);
            GR_PROT_MAC_RESP_LINK_ANS.Location = new Drawing.Point(2, GR_PROT_MAC_RESP_LINK_ANS.Location.Y);
            GR_PROT_MAC_RESP_DEV_STAT.Location = new Drawing.Point(2, GR_PROT_MAC_RESP_DEV_STAT.Location.Y);
            GR_PROT_MAC_RESP_JACC.Location = new Drawing.Point(2, GR_PROT_MAC_RESP_JACC.Location.Y);
            GR_PROT_LINK_PARAM.Location = new Drawing.Point(2, GR_PROT_LINK_PARAM.Location.Y);
            PN_CH_GRP_ITEM.Location = new Drawing.Point(215, 18);           

            GR_PROT_MAC_RESP_DEV_STAT.Size = new Drawing.Size(336, 64);
            GR_PROT_PARM_TIME_INFO.Size = new Drawing.Size(336, 143);
            GR_PROT_MAC_RESP_LINK_ANS.Size = new Drawing.Size(336, 64);
            GR_PROT_LINK_PARAM.Size = new Drawing.Size(336, 78);
            GR_CONFIG_KEYS.Size = new Drawing.Size(336, GR_CONFIG_KEYS.Size.Height);
            // Sets the Class B group's height from the bottom edge of the beacon-info panel plus a
            // 5-pixel margin, so the group grows with that panel.
            GR_PROT_PARM_CLASS_B.Size = new Drawing.Size(336, PN_PROT_BEACON_INFO.Location.Y + PN_PROT_BEACON_INFO.Size.Height + 5);
            GR_PROT_MAC_RESP_JACC.Size = new Drawing.Size(336, 124);
            PN_ADV_PARM.Size = new Drawing.Size(354, 380);
            /**** [PERF Test] ****/
            panel20.Size = new Drawing.Size(724, 460);
            PN_PERF_TEST_CONFIG.Size = new Drawing.Size(739, 514);
            panel11.Location = new Drawing.Point(6, 383);
            // Moves this header up to Y=-200, above the top of its parent, so it cannot be seen.
            PN_LINK_LOG_NS_HEAD.Location = new Drawing.Point(0, -200);

            int mfg_y;

            /*** MFG wIndow ***/
            PN_MFG_WINDOW.Size = new Drawing.Size(649, 465);
            // Parks the MFG window 1000 pixels above the visible area until something moves it
            // back.
            PN_MFG_WINDOW.Location = new Drawing.Point(8, -1000); ;

            PN_PERF_PER_PARAM.Location = new Drawing.Point(4, 3);

            // Uses half the form's height minus 62, and 62 is half of the 124-pixel wait-window
            // height set below, so the wait window ends up centered vertically. A 700-pixel-high
            // form gives 288. On a very small form the result is not positive, so 10 is used
            // instead.
            if (Size.Height / 2 - 62 > 0)
            {
                mfg_y = Size.Height / 2 - 62;
            }
            else
            {
                mfg_y = 10;
            }

            // The wait window is visible but starts 510 pixels left of the client area. Only its
            // vertical position is ready at this point.
            PN_WAIT_WINDOW.Location = new Drawing.Point(-510, mfg_y);
            PN_WAIT_WINDOW.Visible = true;
            PN_WAIT_WINDOW.Size = new Drawing.Size(208, 124);
            TB_WAIT_MSG.Size = new Drawing.Size(168, 22);

            /*** CONSTRUCTION  WINDOW ***/
            PN_EU_CERTI_PARAM.Location = new Drawing.Point(20, -300);
            // Parks the certification parameter panels 300 pixels above the visible area. They
            // share the same X position, so they sit in the same spot when shown.
            PN_US_CERTI_2_PARAM.Location = new Drawing.Point(20, -300);
            PN_US_CERTI_7_PARAM.Location = new Drawing.Point(20, -300);
            PN_US_CERTI_8_PARAM.Location = new Drawing.Point(20, -300);
            PN_US_CERTI_PER_PARAM.Location = new Drawing.Point(20, -300);

            PN_US_CERTI_PER_PARAM.Size = new Drawing.Size(490, 90);
            PN_US_CERTI_7_PARAM.Size = new Drawing.Size(490, 90);
            PN_US_CERTI_8_PARAM.Size = new Drawing.Size(490, 90);
            PN_US_CERTI_2_PARAM.Size = new Drawing.Size(490, 90);

            /**** dutcmd ****/
            PN_CONFIG.Location = new Drawing.Point(145, 26);
            PN_CONFIG.Size = new Drawing.Size(216, 401);

            PN_CREATING_DUT.Location = new Drawing.Point(680, 30);
            PN_CREATING_DUT.Size = new Drawing.Size(285, 246);
            PN_DUT_CMD.Location = new Drawing.Point(380, 230);
            PN_DUT_CMD.Size = new Drawing.Size(614, 388);

            /**** Configuration ****/

            PN_MAIN_MENU.Location = new Drawing.Point(5, 71);
            PN_DUT_PORT_CFG.Location = new Drawing.Point(430, 155);
            PN_REMOTE_PORT_CFG.Location = new Drawing.Point(430, 155);
            PN_DUT_PORT_CFG.Size = new Drawing.Size(235, 112);
            PN_REMOTE_PORT_CFG.Size = new Drawing.Size(235, 112);

            PN_NEW_CN_CHPLAN.Location = new Drawing.Point(72, 137);
            PN_NEW_AS_CHMODE.Location = new Drawing.Point(72, 137);
            PN_DRAW_PER.Size = new Drawing.Size(616, 210);
            PN_DRAW_TPOW_CHIDX.Size = new Drawing.Size(300, 210);
            PN_DRAW_TPOW_PIDX.Size = new Drawing.Size(300, 210);
            PN_GRAPH_BACK.Size = new Drawing.Size(643, 217);
            PN_DRAW_PER.Location = new Drawing.Point(10, PN_DRAW_PER.Location.Y);
            PN_DRAW_TPOW_CHIDX.Location = new Drawing.Point(10, PN_DRAW_TPOW_CHIDX.Location.Y);
            // Puts the power-index graph just right of the middle of the graph background. With a
            // width of 643, integer division gives 321 + 15 = 336.
            PN_DRAW_TPOW_PIDX.Location = new Drawing.Point(PN_GRAPH_BACK.Size.Width / 2 + 15, PN_DRAW_TPOW_PIDX.Location.Y);

            PN_FACE_IMG.Location = new Drawing.Point(373, 200);

            PN_FACE_IMG.Size = new Drawing.Size(600, 380);

            PN_CERTI_REGION.Location = new Drawing.Point(5, 3);
            PN_UTIL_TAB.Location = new Drawing.Point(5, 3);

            PN_REPORT_LIST_BOX.Location = new Drawing.Point(1000, 75);

            PN_REPORT_LIST_BOX.Size = new Drawing.Size(297, 544);            

            // Y=-24 moves the top edge of the sub-tab controls above their parent.
            TAB_CERTI_SUB.Location = new Drawing.Point(127, -24);
            TAB_UTIL_SUB.Location = new Drawing.Point(127, -24);
            TAB_PERF_SUB.Location = new Drawing.Point(127, -24);           
           

            PN_CW_INF_RESULT.Location = new Drawing.Point(0, 0);
            PN_SENS_VS_POW.Location = new Drawing.Point(0, 0);
            PN_PER_VS_POW.Location = new Drawing.Point(0, 0);
            PN_SNR_VS_POW.Location = new Drawing.Point(0, 0);
            PN_PER_VS_FOFFSET.Location = new Drawing.Point(0, 0);


            GRB_MAC_CMD_1.Size = new Drawing.Size(644, 90);
            // Makes the payload panel 5 pixels narrower than the MAC command group, which gives
            // 639.
            PN_USER_PAYLOAD_1.Size = new Drawing.Size(GRB_MAC_CMD_1.Size.Width - 5, 32);



            GRB_MAC_CMD_1.Location = new Drawing.Point(5, 15);
            CB_UTIL_EDT_MAC_CMD_1.Location = new Drawing.Point(55, 30);
            CB_UTIL_GWT_MAC_CMD_1.Location = new Drawing.Point(55, 30);
            GRB_DL_CH_PARAM_CONFIG_1.Location = new Drawing.Point(655, 17);

            // Each MAC command group is sized and placed before its hide helper runs. The three
            // groups are stacked at Y=15, 105 and 195, 90 pixels apart, which matches their
            // 90-pixel height.
            hide_gr_mac_1_cmd();

            GRB_MAC_CMD_2.Size = new Drawing.Size(644, 90);
            GRB_MAC_CMD_2.Location = new Drawing.Point(5, 105);
            CB_UTIL_EDT_MAC_CMD_2.Location = new Drawing.Point(55, 30);
            CB_UTIL_GWT_MAC_CMD_2.Location = new Drawing.Point(55, 30);
            GRB_DL_CH_PARAM_CONFIG_2.Location = new Drawing.Point(655, 17);

            hide_gr_mac_2_cmd();

            GRB_MAC_CMD_3.Size = new Drawing.Size(644, 90);
            GRB_MAC_CMD_3.Location = new Drawing.Point(5, 195);
            CB_UTIL_EDT_MAC_CMD_3.Location = new Drawing.Point(55, 30);
            CB_UTIL_GWT_MAC_CMD_3.Location = new Drawing.Point(55, 30);
            GRB_DL_CH_PARAM_CONFIG_3.Location = new Drawing.Point(655, 17);
            // Only the third MAC command group has the CW/TM configuration group, placed 4 pixels
            // higher than its DL channel group.
            GRB_ENABLE_CW_TM_CONFIG_3.Location = new Drawing.Point(655, 13);

            hide_gr_mac_3_cmd();
            // The script panel is made 3000 pixels high, much taller than the window, so it holds
            // more content than the window can show at once.
            PN_MAC_SCRIPT.Size = new Drawing.Size(661, 3000);
            PN_USER_PAYLOAD_1.Location = new Drawing.Point(1, 70);
            set_vis_con_panel("LAN");

            // Keeps the RWC5020A control panel 350 pixels from the form's right edge, whatever the
            // form's width.
            PN_RWC5020A_CONTROL.Location = new Drawing.Point(Size.Width - 350, 30);

            PN_SKT_CERTI_POW_PARAM.Location = new Drawing.Point(20, -300);
            PN_SKT_CERTI_18_PARAM.Location = new Drawing.Point(20, -300);

            PN_EU_CERTI_PARAM.Location = new Drawing.Point(20, -300);
            PN_AS_CERTI_PARAM.Location = new Drawing.Point(20, -300);
            PN_KR_CERTI_PARAM.Location = new Drawing.Point(20, -300);
            PN_IN_CERTI_PARAM.Location = new Drawing.Point(20, -300);
            PN_SEND_MAC_CMD_TITLE_BAR.Location = new Drawing.Point(1, 1);

            PN_PERF_POWER_TEST_PARAM.Location = new Drawing.Point(285, 3);
            PN_PERF_SENS_TEST_PARAM.Location = new Drawing.Point(6, 14);

            // The power-test panel is made visible here, next to the sensitivity panel, which is
            // placed on the left.
            PN_PERF_POWER_TEST_PARAM.Visible = true;

            /**** STATUS BOTOM ****/

            PN_STATUS_BOTTOM.Location = new Drawing.Point(0, this.Height - 63);
            // The status bar spans the form width minus 11 and sits 63 pixels above the bottom.
            // For a 1300x800 form that is 1289 wide at Y=737.
            PN_STATUS_BOTTOM.Size = new Drawing.Size(this.Width - 11, 25);
            // Centers the current-work text box across the form using its own width.
            TB_CURRENT_WORK.Location = new Drawing.Point(this.Width / 2 - TB_CURRENT_WORK.Size.Width / 2, TB_CURRENT_WORK.Location.Y);         
            // Keeps the equipment icon 72 pixels from the right edge.
            PB_EQUIP_ICO.Location = new Drawing.Point(this.Width - 72, PB_EQUIP_ICO.Location.Y);

            /**** REPORTWIN ****/

            PN_REPORT_WIN.Location = new Drawing.Point(rpt_win_x + 1, PN_REPORT_WIN.Location.Y);
            // Starts the report window one pixel right of the 683 offset and fills the remaining
            // width minus 22. With Width 1300 that is 595 pixels. Its height is the form height
            // minus 185.
            PN_REPORT_WIN.Size = new Drawing.Size(this.Width - rpt_win_x - 22, this.Height - 120 - 65);
            // The GW auto result panel takes the report window's Y position and starts at 683, one
            // pixel left of the report window.
            PN_GW_AUTO_RESULT.Location = new Drawing.Point(rpt_win_x, PN_REPORT_WIN.Location.Y);
            PN_REPORT_PATHBOX.Location = new Drawing.Point(rpt_win_x, PN_REPORT_PATHBOX.Location.Y);
            PN_REPORT_PATHBOX.Size = new Drawing.Size(this.Width - rpt_win_x - 17, PN_REPORT_PATHBOX.Size.Height);

            // The main tab control gets the form height minus 151 and keeps its width as it is.
            TAB_MAIN_MENU.Size = new Drawing.Size(TAB_MAIN_MENU.Size.Width, this.Height - 120 - 31);
            GB_PRJ_PATH.Size = new Drawing.Size(680, GB_PRJ_PATH.Size.Height);
            PN_PRJ_PATHBOX.Size = new Drawing.Size(674, PN_PRJ_PATHBOX.Size.Height);

            PN_REPORT_BT.Size = new Drawing.Size(this.Width - rpt_win_x - 21, PN_REPORT_BT.Size.Height);

           
            PRG_CREATING_DOC.Size = new Drawing.Size(PRG_CREATING_DOC.Size.Width, PRG_CREATING_DOC.Size.Height);

            GB_REPORT_PATH.Size = new Drawing.Size(this.Width - rpt_win_x - 19, GB_REPORT_PATH.Size.Height);

            // Right-aligns the new-DUT panel inside the project path group with a 4-pixel margin.
            // It uses the width of 680 set just above, so it must follow that line.
            PN_NEW_DUT_MAKE.Location = new Drawing.Point(GB_PRJ_PATH.Size.Width - PN_NEW_DUT_MAKE.Size.Width - 4, PN_NEW_DUT_MAKE.Location.Y);

            // The sub-tab height follows the form height minus 162. The utility and performance
            // sub-tabs then copy this same Size value.
            TAB_CERTI_SUB.Size = new Drawing.Size(537, this.Height - 162);

            TAB_UTIL_SUB.Size = TAB_CERTI_SUB.Size;
            TAB_PERF_SUB.Size = TAB_CERTI_SUB.Size;

            int dut_port_y = 275;

            // This replaces the Y of 155 set earlier and keeps X at 430, so the DUT port panel
            // ends up at Y=275.
            PN_DUT_PORT_CFG.Location = new Drawing.Point(PN_DUT_PORT_CFG.Location.X, dut_port_y);

            /**** PN_UTIL_DUT_CTRL Size and Location ****/
           
            if (Size.Width > 0 && Size.Height > 0)
            {
                // The fixed size is only applied when the form has a positive size. The centering
                // below runs either way.
                PN_UTIL_DUT_CTRL.Size = new Drawing.Size(538, 600);
            }

            // Centers the panel on the form. A 1300x800 form with a 538x600 panel gives (381,
            // 100). On a smaller form the coordinates can be negative.
            PN_UTIL_DUT_CTRL.Location = new Drawing.Point(Size.Width / 2 - PN_UTIL_DUT_CTRL.Size.Width / 2, Size.Height / 2 - PN_UTIL_DUT_CTRL.Size.Height / 2);

            if (Size.Width > 0 && Size.Height > 0)
            {
                PN_UTIL_RWC_CTRL.Size = new Drawing.Size(538, 600);
            }

            PN_UTIL_RWC_CTRL.Location = new Drawing.Point(Size.Width / 2 - PN_UTIL_RWC_CTRL.Size.Width / 2, Size.Height / 2 - PN_UTIL_RWC_CTRL.Size.Height / 2);

            if (Size.Width > 0 && Size.Height > 0)
            {
                PN_UTIL_SCR_CAPT.Size = new Drawing.Size(538, 600);
            }

            PN_UTIL_SCR_CAPT.Location = new Drawing.Point(Size.Width / 2 - PN_UTIL_SCR_CAPT.Size.Width / 2, Size.Height / 2 - PN_UTIL_SCR_CAPT.Size.Height / 2);
            hide_class_c_warning();

            // The remaining layout is done by these helpers in this order, after all the fixed
            // placements above are in place.
            set_link_cmd_tabs_size_and_pos();
            /*** TEST ***/
            setup_link_ana_display();
            /*** PERF_GW_AUTO_RESULT ***/
            set_perf_gw_auto_size_and_pos();
            renew_gw_auto_test_graph_and_text();
            resize_mfg_window();
            set_cert_tabs_size_and_pos();
            #endregion GUI control
        }
        /// <summary>
        /// Finds the project path from the given path, then takes the file name from that path as
        /// the project name. Both values are shown in the text boxes.
        /// </summary>
        private void set_prj_name_path(string prj_path)
        {
            PrjData.PrjPath = Module1.find_prj_path(prj_path);
            PrjData.PrjName = Module1.get_only_filename(PrjData.PrjPath);
            TB_PRJ_NAME.Text = PrjData.PrjName;
            TB_PROJECT_PATH.Text = PrjData.PrjPath;
            // Reads the name back from the text box, so PrjData keeps whatever the text box holds
            // after the assignment.
            PrjData.PrjName = TB_PRJ_NAME.Text;
        }
        /// <summary>
        /// Resets the gateway auto-test TX power controls to start 13, step 1 and count 8. Setting
        /// NumericUpDown.Value outside the control's Minimum or Maximum throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void init_perf_gw_auto_result_gui_status()
        {
            int tp_start = 13;
            int tp_step = 1;
            int tp_num = 8;

            NUM_GW_AUTO_TX_POW_START.Value = (decimal)tp_start;
            NUM_GW_AUTO_TX_POW_STEP.Value = (decimal)tp_step;
            NUM_GW_AUTO_TX_POW_NUMS.Value = (decimal)tp_num;

            // The stored test memory is set up first. Then come the GUI status, the parameters for
            // index 0, and last the saved results for the gateway test selected in
            // Module1.gCurGwTestSel.
            init_gw_nrt_auto_all_mem();

            init_perf_gw_auto_gui_status();
            set_perf_gw_auto_params(0);
            read_perf_gw_nrt_test_result_from_file(Module1.gCurGwTestSel);
            
        }
        /// <summary>
        /// Clears the begin and finish date strings for one test set by index: 1 EU, 2 US, 3 AS, 4
        /// Sk, 5 Kr, 6 In, 7 All, 10 Fotc and 20 Fotr. Any other index changes nothing.
        /// </summary>
        private void clear_tested_datetime_text(int idx)
        {
            if (idx == 1)
            {
                PrjData.EuTestBeginDate = "";
                PrjData.EuTestFinishDate = "";
            }
            else if (idx == 2)
            {
                PrjData.UsTestBeginDate = "";
                PrjData.UsTestFinishDate = "";
            }
            else if (idx == 3)
            {
                PrjData.AsTestBeginDate = "";
                PrjData.AsTestFinishDate = "";
            }
            else if (idx == 5)
            {
                PrjData.KrTestBeginDate = "";
                PrjData.KrTestFinishDate = "";
            }
            else if (idx == 6)
            {
                PrjData.InTestBeginDate = "";
                PrjData.InTestFinishDate = "";
            }
            else if (idx == 4)
            {
                PrjData.SkTestBeginDate = "";
                PrjData.SkTestFinishDate = "";
            }
            else if (idx == 7)
            {
                PrjData.AllTestBeginDate = "";
                PrjData.AllTestFinishDate = "";
            }
            else if (idx == 10)
            {
                PrjData.FotcTestBeginDate = "";
                PrjData.FotcTestFinishDate = "";
            }
            else if (idx == 20)
            {
                PrjData.FotrTestBeginDate = "";
                PrjData.FotrTestFinishDate = "";
            }
        }
    }
}
