/*
 * Fills in the relay wake-up defaults for each regional band and turns the relay settings and the
 * link run and stop commands into remote command strings for the instrument. It also polls the
 * instrument in batches for tab-separated link messages, pads each field into fixed-width columns
 * and colours the line by its one-letter code before appending it to the log boxes. Colour and
 * font are not passed along with the text: they sit in the shared gRtbColor, gRtbFsize and
 * gRtbFont fields and are set just before each myAddText call. Reading messages and writing the
 * optional dump depend on rwc.selected_main_menu and the sub-menu state, while the output box is
 * chosen from the tab that is selected.
 */
using System;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.Remoting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static System.Net.Mime.MediaTypeNames;
using System.Linq;
using System.Xml.Linq;
using CefSharp.WinForms;
using CefSharp;
using PritaVel.Properties;


namespace PritaVel {
    public partial class Form1 {

        /// <summary>
        /// Reads the region label and loads perf defaults into both wake-up channels, 0 and 1: the
        /// wake-up frequency, the ack frequency and a data-rate index, which set_wor_dr applies to
        /// the matching combo box. If no region key matches, the controls keep the values they
        /// already had.
        /// </summary>
        private void set_relay_params() {
            // These checks are independent ifs, not else-if chains, so if the region text held
            // more than one key, the block that runs last would leave its values in the controls.
            if (GetText(LB_CFG_REGION).Contains("EU_8")) {
                NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_EU868;
                NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_EU868;
                set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_EU868, 0);

                NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_EU868;
                NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_EU868;
                set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_EU868, 0);
            }

            if (GetText(LB_CFG_REGION).Contains("RU")) {
                NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_RU864;
                NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_RU864;
                set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_RU864, 0);

                NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_RU864;
                NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_RU864;
                set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_RU864, 0);
            }

            if (GetText(LB_CFG_REGION).Contains("IN")) {
                NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_IN865;
                NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_IN865;
                set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_IN865, 0);

                NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_IN865;
                NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_IN865;
                set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_IN865, 0);
            }

            if (GetText(LB_CFG_REGION).Contains("EU_4")) {
                NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_EU433;
                NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_EU433;
                set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_EU433, 0);

                NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_EU433;
                NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_EU433;
                set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_EU433, 0);
            }

            // The AS band is narrowed further by the channel-plan label, read from its Text
            // property directly. If the plan text matches none of the four sub-plans, nothing is
            // changed.
            if (GetText(LB_CFG_REGION).Contains("AS")) {
                if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-1")) {
                    NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_AS923_1;
                    NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_AS923_1;
                    set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_AS923_1, 0);

                    NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_AS923_1;
                    NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_AS923_1;
                    set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_AS923_1, 0);
                } else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-2")) {
                    NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_AS923_2;
                    NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_AS923_2;
                    set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_AS923_2, 0);

                    NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_AS923_2;
                    NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_AS923_2;
                    set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_AS923_2, 0);
                } else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-3")) {
                    NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_AS923_3;
                    NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_AS923_3;
                    set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_AS923_3, 0);

                    NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_AS923_3;
                    NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_AS923_3;
                    set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_AS923_3, 0);
                } else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-4")) {
                    NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_AS923_4;
                    NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_AS923_4;
                    set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_AS923_4, 0);

                    NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_AS923_4;
                    NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_AS923_4;
                    set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_AS923_4, 0);
                }
            }

            if (GetText(LB_CFG_REGION).Contains("KR")) {
                NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_KR920;
                NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_KR920;
                set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_KR920, 0);

                NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_KR920;
                NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_KR920;
                set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_KR920, 0);
            }

            if (GetText(LB_CFG_REGION).Contains("US")) {
                NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_US915;
                NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_US915;
                set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_US915, 0);

                NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_US915;
                NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_US915;
                set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_US915, 0);
            }

            if (GetText(LB_CFG_REGION).Contains("AU")) {
                NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_AU915;
                NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_AU915;
                set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_AU915, 0);

                NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_AU915;
                NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_AU915;
                set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_AU915, 0);
            }

            if (GetText(LB_CFG_REGION).Contains("CN")) {
                NUM_WOR_FREQ_0.Value = perf.WOR_0_FREQ_DEFALT_CN470;
                NUM_WOR_ACK_FREQ_0.Value = perf.WOR_0_ACK_FREQ_DEFALT_CN470;
                set_wor_dr(CB_WOR_DR_0, perf.WOR_0_DR_DEFAULT_IDX_CN470, 0);

                NUM_WOR_FREQ_1.Value = perf.WOR_1_FREQ_DEFALT_CN470;
                NUM_WOR_ACK_FREQ_1.Value = perf.WOR_1_ACK_FREQ_DEFALT_CN470;
                set_wor_dr(CB_WOR_DR_1, perf.WOR_1_DR_DEFAULT_IDX_CN470, 0);
            }

        }


        /// <summary>
        /// The command sent depends on the selected main tab. On the link log tab, relay mode is
        /// turned on only when the relay options panel is visible and the combo box says ON. Every
        /// other listed tab forces relay mode OFF, and a tab that is not listed sends nothing.
        /// </summary>
        private void send_relay_mode_cmd() {
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) {
                if (PN_RELAY_ACTION_OPT.Visible) {
                    if (CB_LINK_REALY_MODE.Text.Contains("ON")) {
                        rmt.query_remote_cmd("CONF:PROTOCOL:RELAY_MODE ON");

                        // The WOR_ACK setting goes out only when the DUT type label contains END.
                        // The key, the channel 0 frequencies and, when its panel is visible, the
                        // channel 1 frequencies are sent for every relay-on run.
                        if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {
                            rmt.query_remote_cmd("CONF:PROTOCOL:WOR_ACK " + CB_EDT_WOR_ACK.Text);
                        }

                        // The code adds the 0x prefix itself, so the text box must hold only the
                        // hex digits, or the prefix would appear twice.
                        rmt.query_remote_cmd("CONF:PROTOCOL:GEN_APP_KEY 0x" + TB_GEN_APP_KEY2.Text);

                        rmt.query_remote_cmd("CONF:RF:WOR_FREQ 0 " + NUM_WOR_FREQ_0.Value.ToString());
                        rmt.query_remote_cmd("CONF:RF:WOR_ACK_FREQ 0 " + NUM_WOR_ACK_FREQ_0.Value.ToString());

                        // Channel 1 is sent only while its panel is visible. When it is hidden,
                        // the instrument keeps whatever channel 1 frequencies it already had.
                        if (PN_RELAY_WOR_1.Visible) {
                            rmt.query_remote_cmd("CONF:RF:WOR_FREQ 1 " + NUM_WOR_FREQ_1.Value.ToString());
                            rmt.query_remote_cmd("CONF:RF:WOR_ACK_FREQ 1 " + NUM_WOR_ACK_FREQ_1.Value.ToString());
                        }
                    } else {
                        rmt.query_remote_cmd("CONF:PROTOCOL:RELAY_MODE OFF");
                    }
                } else {
                    rmt.query_remote_cmd("CONF:PROTOCOL:RELAY_MODE OFF");
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL) {
                rmt.query_remote_cmd("CONF:PROTOCOL:RELAY_MODE OFF");
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF) {
                rmt.query_remote_cmd("CONF:PROTOCOL:RELAY_MODE OFF");
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) {
                // On the certification tab, relay mode is left untouched only for the all-tests
                // sub-tab with gCert104_TC_Sel equal to 4. Any other sub-tab or selection sends
                // OFF.
                if (TAB_CERTI_SUB.SelectedTab != TAB_CERTI_ALL || rwc.gCert104_TC_Sel != 4) {
                    rmt.query_remote_cmd("CONF:PROTOCOL:RELAY_MODE OFF");
                }
            }
        }
        /// <summary>
        /// The order matters: the stop flag is cleared first, then the relay configuration is sent,
        /// and the run command goes last, so the run starts with the relay settings already
        /// applied.
        /// </summary>
        private void send_link_run_cmd() {
            rwc.gLinkStopSent_flag = 0;

            send_relay_mode_cmd();

            rmt.query_remote_cmd(rmt.lora_exec_link_run);
        }

        /// <summary>
        /// Starts the link and gives the tester the number of the certification case (or test
        /// scenario) to run, waiting up to 30 s for the reply as the case set-up takes time.
        /// </summary>
        private void send_cert_num_cmd(string num) {
            send_link_run_cmd();
            rmt.query_remote_cmd("CONF:CERT:ITEM " + num, 30000);
        }

        /// <summary>
        /// The flag is raised before the stop command is sent, so other code that reads
        /// gLinkStopSent_flag sees the stop even while the query is still in progress.
        /// </summary>
        private void send_link_stop_cmd() {
            rwc.gLinkStopSent_flag = 1;
            rmt.query_remote_cmd(rmt.lora_exec_link_stop);
        }

        /// <summary>
        /// Only stores the colour in the shared gRtbColor field and changes nothing on screen.
        /// Callers set it right before the myAddText call that should use it.
        /// </summary>
        private void set_myRtbText_fcolor(Color myColor) {
            gRtbColor = myColor;
        }

        /// <summary>
        /// The index is accepted but ignored, so every text box shares the single gRtbColor value.
        /// </summary>
        private void set_myRtbText_fcolor(int index, Color myColor) {
            gRtbColor = myColor;
        }

        /// <summary>
        /// Resets the shared font to 8-point regular Consolas. A monospaced font is what keeps the
        /// space-padded columns lined up, and a new Font object is created only when the shared
        /// font is not already that one.
        /// </summary>
        private void set_linktext_regular() {
            gRtbFsize = 8f;
            if (gRtbFont == null || gRtbFont.Size != gRtbFsize || gRtbFont.Style != FontStyle.Regular || gRtbFont.Name != "Consolas") {
                gRtbFont = new Font("Consolas", gRtbFsize, FontStyle.Regular);
            }
        }

        /// <summary>
        /// The index is ignored; this overload just forwards the code to the single-argument
        /// version.
        /// </summary>
        private void set_link_msg_text_color(int idx, string msg) {
            set_link_msg_text_color(msg);
        }

        /// <summary>
        /// Maps a one-letter code to a text colour by exact match. An unknown code, or one with
        /// extra characters, leaves the previous colour in place, but the font is always reset to
        /// regular.
        /// </summary>
        private void set_link_msg_text_color(string msg) {
            if (msg.Equals("B")) {
                set_myRtbText_fcolor(Color.Blue);
            } else if (msg.Equals("K")) {
                set_myRtbText_fcolor(Color.Black);
            } else if (msg.Equals("O")) {
                set_myRtbText_fcolor(Color.DeepSkyBlue);
            } else if (msg.Equals("R")) {
                set_myRtbText_fcolor(Color.Red);
            } else if (msg.Equals("E")) {
                set_myRtbText_fcolor(Color.Red);
            } else if (msg.Equals("G")) {
                set_myRtbText_fcolor(Color.DarkGreen);
            } else if (msg.Equals("C")) {
                set_myRtbText_fcolor(Color.Green);
            } else if (msg.Equals("W")) {
                set_myRtbText_fcolor(Color.SlateGray);
            }
            set_linktext_regular();
        }

        /// <summary>
        /// Uses a lighter palette for raw payload lines. Only K, W, B, O and R are mapped; any
        /// other code keeps the colour of the line before, and rtb_idx is ignored.
        /// </summary>
        private void set_raw_data_color(int rtb_idx, string COLOR) {
            if (COLOR.Equals("K")|| COLOR.Equals("W")) {
                set_myRtbText_fcolor(Color.Silver);
            } else if (COLOR.Equals("B") || COLOR.Equals("O")) {
                set_myRtbText_fcolor(Color.SkyBlue);
            } else if (COLOR.Equals("R")) {
                set_myRtbText_fcolor(Color.LightCoral);
            }
            set_linktext_regular();
        }

        /// <summary>
        /// Pads one field of a manufacturing-style message to the fixed width for its position. The
        /// colour field is dropped, the data field gets a two-space prefix with no padding, and any
        /// unlisted position is returned unchanged with no separator. A value longer than its width
        /// gives a negative pad count, so the loops do not run and the value is kept whole, not
        /// cut.
        /// </summary>
        private string nst_msg_reform(int msg_idx, string MSG_STR, int align_t) {
            int reform_len = 0;
            int lpad_cnt = 0;
            int rpad_cnt = 0;

            if (msg_idx == nst.NST_CLR_POS) {
                return "";
            }
            else if (msg_idx == nst.NST_SEQ_POS) {
                reform_len = 4;
            }
            else if (msg_idx == nst.NST_SF_POS) {
                reform_len = 2;
            }
            else if (msg_idx == nst.NST_BW_POS) {
                reform_len = 3;
            }
            else if (msg_idx == nst.NST_POW_POS) {
                reform_len = 6;
            }
            else if (msg_idx == nst.NST_TIM_POS) {
                reform_len = 8;
            }
            else if (msg_idx == nst.NST_DWL_POS) {
                reform_len = 4;
            }
            else if (msg_idx == nst.NST_DAT_POS) {
                return "  " + MSG_STR;
            }
            else {
                return MSG_STR;
            }

            // Right-align example: width 4 and "12" give a pad count of 2 and the value "  12".
            // The two-space separator added below then makes it "  12  ".
            if (align_t == rwc.ALIGN_R) {
                lpad_cnt = reform_len - MSG_STR.Length;
                for (int i = 0; i < lpad_cnt; i++) {
                    MSG_STR = " " + MSG_STR;
                }
            }
            else if (align_t == rwc.ALIGN_C) {
                // With an odd remainder, the extra space goes on the left. For width 8 and
                // "12345", myCnt is 3, lpad_cnt is 3 - 1 = 2 and rpad_cnt is 1, which gives "
                // 12345 ".
                int myCnt = reform_len - MSG_STR.Length;
                lpad_cnt = myCnt - (myCnt / 2);
                rpad_cnt = myCnt - lpad_cnt;

                for (int i = 0; i < lpad_cnt; i++) {
                    MSG_STR = " " + MSG_STR;
                }
                for (int i = 0; i < rpad_cnt; i++) {
                    MSG_STR = MSG_STR + " ";
                }

            }
            else if (align_t == rwc.ALIGN_L) {
                rpad_cnt = reform_len - MSG_STR.Length;
                for (int i = 0; i < rpad_cnt; i++) {
                    MSG_STR = MSG_STR + " ";
                }
            }
            // The DWL column is followed by three spaces and every other padded column by two. An
            // align_t value that matches none of the three modes still gets the separator, only
            // without padding.
            if (msg_idx == nst.NST_DWL_POS) {
                return MSG_STR + "   ";
            }
            else {
                return MSG_STR + "  ";
            }
        }


        /// <summary>
        /// Does the same column padding for ordinary link messages, with widths from 1 to 6 that
        /// depend on the field position. The colour field is dropped, and unlisted positions come
        /// back unchanged. The caller uses it only for fields before CMD_MSG_POS.
        /// </summary>
        private string link_msg_reform(int msg_idx, string MSG_STR, int align_t) {
            int reform_len = 0;
            int lpad_cnt = 0;
            int rpad_cnt = 0;

            if (msg_idx == rwc.COLOR_POS) {
                return "";
            }

            else if (msg_idx == rwc.UD_MSG_POS) {
                reform_len = 2;
            }

            else if (msg_idx == rwc.CH_MSG_POS) {
                reform_len = 2;
            }
            else if (msg_idx == rwc.DR_MSG_POS) {
                reform_len = 2;
            }
            else if (msg_idx == rwc.SF_MSG_POS) {
                reform_len = 2;
            }
            else if (msg_idx == rwc.BW_MSG_POS) {
                reform_len = 4;
            }
            else if (msg_idx == rwc.PW_MSG_POS) {
                reform_len = 6;
            }
            else if (msg_idx == rwc.TM_MSG_POS) {
                reform_len = 6;
            }
            else if (msg_idx == rwc.DL_MSG_POS) {
                reform_len = 1;
            }
            else if (msg_idx == rwc.CN_MSG_POS) {
                reform_len = 5;
            }
            else if (msg_idx == rwc.AD_MSG_POS) {
                reform_len = 2;
            }
            else if (msg_idx == rwc.AK_MSG_POS) {
                reform_len = 2;
            }
            else if (msg_idx == rwc.FP_MSG_POS) {
                reform_len = 4;
            }
            else if (msg_idx == rwc.AA_MSG_POS) {
                reform_len = 3;
            }
            else if (msg_idx == rwc.BF_MSG_POS) {
                reform_len = 1;
            }
            else if (msg_idx == rwc.PT_MSG_POS) {
                reform_len = 4;
            }
            else if (msg_idx == rwc.MT_MSG_POS) {
                reform_len = 1;
            }
            else if (msg_idx == rwc.DW_MSG_POS) {
                reform_len = 6;
            }
            else {
                return MSG_STR;
            }
            

            if (align_t == rwc.ALIGN_R) {
                lpad_cnt = reform_len - MSG_STR.Length;
                for (int i = 0; i < lpad_cnt; i++) {
                    MSG_STR = " " + MSG_STR;
                }
            }
            else if (align_t == rwc.ALIGN_C) {
                int myCnt = reform_len - MSG_STR.Length;
                lpad_cnt = myCnt - (myCnt / 2);
                rpad_cnt = myCnt - lpad_cnt;

                for (int i = 0; i < lpad_cnt; i++) {
                    MSG_STR = " " + MSG_STR;
                }
                for (int i = 0; i < rpad_cnt; i++) {
                    MSG_STR = MSG_STR + " ";
                }

            }
            else if (align_t == rwc.ALIGN_L) {
                rpad_cnt = reform_len - MSG_STR.Length;
                for (int i = 0; i < rpad_cnt; i++) {
                    MSG_STR = MSG_STR + " ";
                }
            }
            // Any padded value that contains FSK is returned without the one-space separator. For
            // width 4, "FSK" becomes " FSK", while "125" becomes " 125 ", so the column after an
            // FSK value starts one character earlier.
            if (MSG_STR.Contains("FSK")) {
                return MSG_STR;
            } else {
                return MSG_STR + " ";
            }
        }


        /// <summary>
        /// Turns one raw reply into a display line. It strips CR and LF, ignores replies under 3
        /// characters and splits on tabs, then either echoes a short status line (codes C and E) or
        /// builds a padded line from more than 3 fields. Any other case, such as 2 or 3 fields with
        /// a normal code, writes nothing.
        /// </summary>
        private void show_link_msg_while_test(string MSG) {

            int rtb_idx = RPT_N_TMP;
            MSG = MSG.Replace("\n", "").Replace("\r", "");

            if (MSG.Length >= 3) {
                if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF) {
                    set_linktext_regular();
                }

                try {
                    int i;
                    int j;
                    string msg = "";
                    string remain_msg = "";

                    string[] part = MSG.Split("\t".ToCharArray());

                    // The text-box index follows rwc.selected_main_menu. In the utility menu only
                    // the MFG sub-menu uses MFG_TEXT; NSG and NSA only log a debug line and then
                    // fall through to RPT_N_TMP like the rest. The link menu uses LOGBOX_TEXT.
                    if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF) {
                        rtb_idx = RPT_N_TMP;
                    } else if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) {
                        if(rwc.selected_util_sub == rwc.SUB_UTIL_NSG || rwc.selected_util_sub == rwc.SUB_UTIL_NSA) {
                            myDebug_msg("show_link_msg_while_test() " + rwc.selected_util_sub.ToString());
                            rtb_idx = RPT_N_TMP;
                        }
                        if (rwc.selected_util_sub == rwc.SUB_UTIL_MFG) {
                            rtb_idx = MFG_TEXT;
                        } else {
                            rtb_idx = RPT_N_TMP;
                        }
                    }

                    else if (rwc.selected_main_menu == rwc.MAIN_MENU_LINK) {
                        rtb_idx = LOGBOX_TEXT;
                    } else if (rwc.selected_main_menu == rwc.MAIN_MENU_CERT) {
                        rtb_idx = RPT_N_TMP;
                    }

                    j = part.Length;

                    try {
                        // If the split gave fewer fields than COLOR_POS requires, the index
                        // throws, and the inner catch shows it in a message box.
                        if (part[rwc.COLOR_POS].Equals("C") || part[rwc.COLOR_POS].Equals("E")) {

                            if (part[rwc.COLOR_POS].Equals("C")) {
                                set_myRtbText_fcolor(rtb_idx, Color.Green);
                            }
                            if (part[rwc.COLOR_POS].Equals("E")) {
                                set_myRtbText_fcolor(rtb_idx, Color.Red);
                            }

                            // Status lines show only the last field, indented, and it is written
                            // to both richTextBox1 and RTB_LOG.
                            myAddText(richTextBox1, rtb_idx, rwc.REPORT_INDENT + part[part.Length - 1] + "\n");
                            myAddText(RTB_LOG, rtb_idx, rwc.REPORT_INDENT + part[part.Length - 1] + "\n");
                        } else if (j > 3) {
                            // The leading indent depends on the menu. There is none in the link
                            // menu, five spaces in the utility sub-menus other than FTC and FTR,
                            // and REPORT_INDENT everywhere else.
                            if (rwc.selected_main_menu != rwc.MAIN_MENU_LINK) {
                                if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF) {
                                    msg += rwc.REPORT_INDENT;
                                } else if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) {
                                    if (rwc.selected_util_sub == rwc.SUB_UTIL_FTC || rwc.selected_util_sub == rwc.SUB_UTIL_FTR) {
                                        msg += rwc.REPORT_INDENT;
                                    } else {
                                        msg += "     ";
                                    }
                                } else {
                                    msg += rwc.REPORT_INDENT;
                                }
                            }

                            // In MFG, NSG and NSA every field, the last one included, goes through
                            // nst_msg_reform. Otherwise the checks run in order: fields before
                            // CMD_MSG_POS are padded, the command is padded to 20 characters, the
                            // AG field is bracketed, the last field becomes raw data and any other
                            // field is joined with a space. So if the command field is also the
                            // last one, it is treated as the command.
                            for (i = 0; i < j; i++) {
                                if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) {
                                    if (rwc.selected_util_sub == rwc.SUB_UTIL_MFG ||
                                        rwc.selected_util_sub == rwc.SUB_UTIL_NSG ||
                                        rwc.selected_util_sub == rwc.SUB_UTIL_NSA) {   // MFG, NSG, NSA
                                        msg += nst_msg_reform(i, part[i], rwc.ALIGN_R);
                                        continue;
                                    }
                                }

                                if (i < rwc.CMD_MSG_POS) {
                                    msg += link_msg_reform(i, part[i], rwc.ALIGN_R);
                                }
                                else if (i == rwc.CMD_MSG_POS) {
                                    // A command is preceded by one space and padded to 20
                                    // characters. A 7-character command gets 13 trailing spaces,
                                    // and one of 20 characters or more is left as it is.
                                    msg = msg + " " + part[i];
                                    if (part[i].Length < 20) {
                                        for (int z = 0; z < (20 - part[i].Length); z++) {
                                            msg += " ";
                                        }
                                    }
                                } else if (i == rwc.AG_MSG_POS) {
                                    // The AG field is dropped entirely when the checkbox is
                                    // cleared, so later fields move left.
                                    if (CK_SHOW_AGC_INFO_W_LINK_MSG.Checked) {
                                        msg = msg + "[" + part[i] + "]";
                                    }
                                }
                                else if (i == part.Length - 1) {

                                    // The last field is kept aside as raw data to print on its own
                                    // line. Link keeps it without indent only when raw data is
                                    // ticked, utility FTC and FTR and certification always keep it
                                    // with an indent, and performance needs the raw data box.
                                    // Certification deletes "\n\n" outright instead of collapsing
                                    // it, and other cases leave remain_msg empty.
                                    if (rwc.selected_main_menu == rwc.MAIN_MENU_LINK) {
                                        if (CK_LINK_SHOW_RAW_DATA.Checked) {
                                            part[i] = part[i].Replace("\r", "");
                                            part[i] = part[i].Replace("\n\n", "\n");
                                            if (part[i].Length > 0) {
                                                remain_msg = part[i];
                                            }
                                            else {
                                                remain_msg = "";
                                            }
                                        }
                                    } else if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) {
                                        if (rwc.selected_util_sub == rwc.SUB_UTIL_FTC || rwc.selected_util_sub == rwc.SUB_UTIL_FTR) {
                                            part[i] = part[i].Replace("\r", "");
                                            part[i] = part[i].Replace("\n\n", "\n");
                                            if (part[i].Length > 0) {
                                                remain_msg = rwc.REPORT_INDENT + part[i];
                                            } else {
                                                remain_msg = "";
                                            }
                                        }
                                    } else if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF) {
                                        if (CK_LINK_SHOW_RAW_DATA.Checked) {
                                            part[i] = part[i].Replace("\r", "");
                                            part[i] = part[i].Replace("\n\n", "\n");
                                            if (part[i].Length > 0) {
                                                remain_msg = rwc.REPORT_INDENT + part[i];
                                            }
                                            else {
                                                remain_msg = "";
                                            }
                                        }
                                    } else if (rwc.selected_main_menu == rwc.MAIN_MENU_CERT) {
                                        part[i] = part[i].Replace("\r", "");
                                        part[i] = part[i].Replace("\n\n", "");
                                        if (part[i].Length > 0) {
                                            remain_msg = rwc.REPORT_INDENT + part[i];
                                        }
                                        else {
                                            remain_msg = "";
                                        }
                                    }
                                }
                                else {
                                    msg = msg + part[i] + " ";
                                }
                            }

                            // Where the line goes depends on the selected tab, not on the menu
                            // state used above. On the link log tab a space is written first and
                            // then the line without its first character, with the colour set again
                            // before the second append.
                            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) {
                                set_link_msg_text_color(rtb_idx, part[rwc.COLOR_POS]);
                                myAddText(RTB_LOG, rtb_idx, " ");
                                set_link_msg_text_color(rtb_idx, part[rwc.COLOR_POS]);
                                myAddText(RTB_LOG, rtb_idx, msg.Substring(1) + "\n");
                            } else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF_PER) {
                                set_link_msg_text_color(rtb_idx, part[rwc.COLOR_POS]);
                                myAddText(RTB_LOG, rtb_idx, rwc.REPORT_INDENT + msg.Substring(1) + "\n");
                            } else {
                                // NSG and NSA lines outside the two named tabs go to RTB_LOG at
                                // LOGBOX_TEXT, even though rtb_idx was RPT_N_TMP. All other lines
                                // go to richTextBox1.
                                if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL &&
                                    (rwc.selected_util_sub == rwc.SUB_UTIL_NSG || rwc.selected_util_sub == rwc.SUB_UTIL_NSA)) {
                                    myDebug_msg("show_link_msg_while_test() utill logging idx=" + rtb_idx.ToString());
                                    set_link_msg_text_color(LOGBOX_TEXT, part[rwc.COLOR_POS]);
                                    myAddText(RTB_LOG, LOGBOX_TEXT, msg + "\n");
                                } else {
                                    set_link_msg_text_color(rtb_idx, part[rwc.COLOR_POS]);
                                    myAddText(richTextBox1, rtb_idx, msg + "\n");
                                }
                            }

                            // The raw colour is applied only when its option is on. Link uses the
                            // raw data checkbox, while certification and performance use
                            // CK_ATTACH_RAW_DAT_CERTI, so otherwise the raw text keeps the colour
                            // of the line above. The raw text is written to both boxes and
                            // followed by a blank line.
                            if (remain_msg.Length > 0) {
                                if (rwc.selected_main_menu == rwc.MAIN_MENU_LINK) {
                                    if (CK_LINK_SHOW_RAW_DATA.Checked) {
                                        set_raw_data_color(rtb_idx, part[rwc.COLOR_POS]);

                                    }
                                } else if (rwc.selected_main_menu == rwc.MAIN_MENU_CERT) {
                                    if (CK_ATTACH_RAW_DAT_CERTI.Checked) {
                                        set_raw_data_color(rtb_idx, part[rwc.COLOR_POS]);
                                    }

                                } else if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF) {
                                    if (CK_ATTACH_RAW_DAT_CERTI.Checked) {
                                        set_raw_data_color(rtb_idx, part[rwc.COLOR_POS]);
                                    }

                                } else {
                                    if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL &&
                                        (rwc.selected_util_sub == rwc.SUB_UTIL_FTC || rwc.selected_util_sub == rwc.SUB_UTIL_FTR)) {
                                        set_raw_data_color(rtb_idx, part[rwc.COLOR_POS]);
                                    } else {
                                        set_linktext_regular();
                                    }
                                }
                                myAddText(richTextBox1, rtb_idx, remain_msg + "\n\n");
                                myAddText(RTB_LOG, rtb_idx, remain_msg + "\n\n");
                            }
                        }
                    } catch (Exception e) {
                        // The inner catch reports the exception in a message box. Anything that
                        // escapes to the outer catch is ignored without a message.
                        MessageBox.Show(e.ToString());
                    }
                } catch (Exception e) {
                }
            }
        }


        /// <summary>
        /// Asks for a repaint of the flow-image panel only when the manufacturing state has changed
        /// and no command is being transmitted. It does not copy the current state into
        /// gPrvMfgState.
        /// </summary>
        private void mfg_state_validate() {
            if (rwc.gPrvMfgState != rwc.gCurrMfgState && rmt.gTrasmitting_cmd == 0) {
                PN_MFG_FLOW_IMG_TRANSP.Invalidate();
            }
        }

        /// <summary>
        /// Polls up to 100 messages over rwcSock3 and pauses 50 ms after each one, so a full batch
        /// spends at least 5 seconds sleeping on this thread. gGetting_link_msg stays at 1 for the
        /// whole loop.
        /// </summary>
        private void get_and_show_logging_msg() {
            richTextBox1.SelectionBackColor = Color.Transparent;
            RTB_TMP.SelectionBackColor = Color.Transparent;
            RTB_LOG.SelectionBackColor = Color.Transparent;

            myDebug_msg("get_and_show_logging_msg() " + rwc.selected_main_menu.ToString());
            string currMsg = "";

            int cnt = 100;  //한 thread 주기에 수행할 msg 읽기수. 읽고 show_link_msg_while_test(currMsg) 실행
            rwc.gGetting_link_msg = 1;
            do {
                currMsg = "";

                if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) {
                    if (rwc.selected_util_sub == rwc.SUB_UTIL_MFG ||
                        rwc.selected_util_sub == rwc.SUB_UTIL_NSG ||
                        rwc.selected_util_sub == rwc.SUB_UTIL_NSA) {
                        // The flow panel is refreshed only on a change into MFG_WAIT_R, before the
                        // next NST message is read.
                        if (rwc.gCurrMfgState != rwc.gPrvMfgState && rwc.gCurrMfgState == nst.MFG_WAIT_R) {
                            mfg_state_validate();
                        }

                        currMsg = rmt.query_remote_cmd(rmt.rwcSock3, rmt.lora_read_nst_link_msg);
                    } else {
                        currMsg = rmt.query_remote_cmd(rmt.rwcSock3, rmt.lora_read_link_msg);
                    }

                } else {
                    currMsg = rmt.query_remote_cmd(rmt.rwcSock3, rmt.lora_read_link_msg);
                }

                // An empty reply, or one that contains NA anywhere, counts as no answer and ends
                // the batch early.
                if (currMsg.Length == 0 || currMsg.Contains("NA")) {
                    myDebug_msg("get_and_show_logging_msg() no answer to lora_read_link_msg");
                    break;
                }

                show_link_msg_while_test(currMsg);
                // The dump gets the raw reply with its first two characters removed, not the
                // padded display line.
                if (rwc.gLaDumpFlag == 1) {
                    AppendLinkDumpStr(currMsg.Remove(0, 2));
                }
                cnt--;
                Thread.Sleep(50);
            } while (cnt != 0);

            // The flag is cleared once the loop ends, whether the count ran out or the batch
            // stopped on no answer.
            rwc.gGetting_link_msg = 0;
        }

        /// <summary>
        /// Does nothing when the writer is null, so callers can pass a writer that was never
        /// opened.
        /// </summary>
        public void AppendLine2StrWr(StreamWriter myStrWr, string line) {
            if (myStrWr != null) {
                myStrWr.WriteLine(line);
            }
        }
        /// <summary>
        /// Breaks each tab that precedes "[" into a newline, and adds a newline when the original
        /// line had none. So "a\t[b]" is written as "a\n[b]\n" plus the newline from WriteLine,
        /// which leaves a blank line after the entry.
        /// </summary>
        public void AppendLinkDumpStr(string line) {
            if (swLaDump != null) {
                swLaDump.WriteLine(line.Replace("\t[", "\n[") + (line.Contains("\n")? "" : "\n"));
            }
        }

        /// <summary>
        /// Queries the MAC send status and updates the button state. An empty reply changes
        /// nothing. IDLE also re-enables the script button and clears gSetMacCmd_Flag, TIMEOUT only
        /// resets the button and leaves the flag set, and BUSY shows the waiting state.
        /// </summary>
        private void get_mac_send_stat() {
            string myResult = "";

            myResult = rmt.query_remote_cmd("READ:LINK:MAC_SEND_STATUS?");
            if (myResult.Length > 0) {
                if (myResult.Contains("IDLE")) {
                    set_send_mac_cmd_btn_idle();
                    set_bt_run_mac_script_en();
                    rwc.gSetMacCmd_Flag = 0;
                } else if (myResult.Contains("TIMEOUT")) {
                    set_send_mac_cmd_btn_idle();
                } else if (myResult.Contains("BUSY")) {
                    set_send_mac_cmd_btn_wait();
                }
            }
        }
    }
}
