/*
 * Partial Form1 members that drive certification test runs on the device and write the results
 * into the message terminal. SetText and the styling helpers write formatted blocks into
 * MY_MSG_TERM: the test information banner, the link-message column header and the verdict table.
 * The per-region setup methods turn a test item index into remote command strings. Each string is
 * a Module1 command name, a space and a value read from a form control, and each is sent through
 * query_remote_cmd. Other helpers read key values back from the device and start the shared
 * one-second timer_sec. They also record begin/finish times and elapsed-time strings into PrjData,
 * picking fields by substrings of the test name.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Timers;

using System.Xml.Serialization;
using System.Windows.Forms;
using OpenTK.Input;
using OpenTK.Graphics;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Keys = System.Windows.Forms.Keys;

using Microsoft.Office.Interop.Word;
using Microsoft.Office;
using RichTextBox = System.Windows.Forms.RichTextBox;
using ComboBox = System.Windows.Forms.ComboBox;
using DataFormats = System.Windows.Forms.DataFormats;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

using TextBox = System.Windows.Forms.TextBox;
using Button = System.Windows.Forms.Button;
using System.Drawing.Imaging;



namespace LoRa
{
    public partial class Form1
    {
        /// <summary>
        /// Resets the per-item elapsed counter, enables the item timer and starts timer_sec with a
        /// one-second interval. begin_timer_total_test_time works the same way on the same
        /// timer_sec object, so it also sets the interval and calls Start.
        /// </summary>
        private void begin_timer_Curr_item_test_time()
        {
            // The counter is cleared before the timer is enabled and started, so the first tick
            // counts up from zero rather than from the previous item's value.
            Module1.gCurrItemElpsTime = 0;

            enable_item_timer();

            timer_sec.Interval = 1000;

            // Any exception from Start is caught and discarded, so the caller gets no sign that
            // the timer failed to run.
            try
            {
                timer_sec.Start();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same sequence as begin_timer_Curr_item_test_time, but it clears and enables the
        /// total-test counter instead of the per-item one.
        /// </summary>
        private void begin_timer_total_test_time()
        {
            Module1.gTotalElpsTime = 0;

            enable_total_timer();

            timer_sec.Interval = 1000;

            try
            {
                timer_sec.Start();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Writes the column header row for the link message table into MY_MSG_TERM. test_idx 0
        /// skips the date-and-time block and picks the header variant whose spacing around the Time
        /// column differs. Any other index prints the current UTC-offset time first. Exceptions
        /// from the text helpers are swallowed.
        /// </summary>
        private void link_msg_header_title(int test_idx)
        {
            try
            {
                set_mytext_head(9);
                set_mytext_bcolor(Color.White);
                if (test_idx != 0)
                {
                    SetText(MY_MSG_TERM, "\t" + "\n" + "\t" + "[TEST DATE & TIME]" + "\n" + "\t" + Module1.get_utc_offset_time() + "\n\n");
                    set_mytext_head(9);
                }
               
                SetText(MY_MSG_TERM, "\t" + "[LINK MESSAGE]" + "\n");
                set_mytext_head(9);
                SetText(MY_MSG_TERM, "\t");
                // The header row is drawn on a light gray, underlined background. The color is set
                // back to white once the row is written, so body lines that follow are not shaded.
                set_mytext_bcolor(Color.LightGray);
                set_mytext_underline();
                set_linktext_regular();
                // The two header strings differ only in the spaces around "Time" and "DEL", which
                // shifts where the later columns line up.
                if(test_idx == 0){
                    SetText(MY_MSG_TERM, " L CH DR SF  BW    Pow   Time DEL FCNT Adr Ack FP AAR B Port M   Dwell   CMD\t\t     CNTS  \n");
                }
                else{
                    SetText(MY_MSG_TERM, " L CH DR SF  BW    Pow  Time  DEL FCNT Adr Ack FP AAR B Port M   Dwell   CMD\t\t     CNTS  \n");
                }

                set_mytext_bcolor(Color.White);
                set_linktext_regular();
            }
            catch (Exception ex)
            {

            }
        }   //--->end of link_msg_header_title


        #region FOR_CERTIFICATION

        /// <summary>
        /// Prints the verdict block: a title, a rule, the verdict text colored by content, an
        /// optional reason and the elapsed time. The elapsed time is copied from the
        /// LB_ELAPSED_TIME_CURR_ITEM label as it reads at call time. There is no try block here, so
        /// a null verdict or reason throws from Contains/Equals straight to the caller.
        /// </summary>
        private void write_certi_test_verdic_table(string CERTI_VERDICT, string CERTI_REASON)
        {
            set_mytext_bcolor(Color.White);
            set_mytext_head(9);
            SetText(MY_MSG_TERM, "\n");

            set_mytext_head(9);
            SetText(MY_MSG_TERM, "\t" + "[TEST RESULT]" + "\n");
            set_mytext_head(9);
            SetText(MY_MSG_TERM, "\t" + "\t" + "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n");

            set_mytext_head(9);
            SetText(MY_MSG_TERM, "\t" + "\t" + "[VERDICT]" + "\n" + "\t" + "\t" + "\t");
            // PASS is tested before FAIL, so a verdict such as "PASS (FAIL RETRY)" is shown in
            // blue. Text containing neither word is printed in black.
            if (CERTI_VERDICT.Contains("PASS"))
            {
                set_myRtbText_fcolor(MY_MSG_TERM, Color.Blue);
                SetText(MY_MSG_TERM, CERTI_VERDICT + "\n");
            }
            else if (CERTI_VERDICT.Contains("FAIL"))
            {
                set_myRtbText_fcolor(MY_MSG_TERM, Color.Red);
                SetText(MY_MSG_TERM, CERTI_VERDICT + "\n");
            }
            else
            {
                set_myRtbText_fcolor(MY_MSG_TERM, Color.Black);
                SetText(MY_MSG_TERM, CERTI_VERDICT + "\n");
            }
            // Font color is reset to black after the verdict so the reason and rule lines below
            // are not drawn in blue or red.
            set_myRtbText_fcolor(MY_MSG_TERM, Color.Black);

            // Exact, case-sensitive match. Only the string "NONE" hides the reason block; "none"
            // or "NONE " would still be printed as a reason.
            if (!CERTI_REASON.Equals("NONE"))
            {
                set_mytext_head(9);
                SetText(MY_MSG_TERM, "\t" + "\t" + "[REASON]" + "\n");
                set_mytext_head(9);
                SetText(MY_MSG_TERM, "\t" + "\t" + "\t" + CERTI_REASON + "\n");
            }
            set_mytext_bcolor(Color.White);
            set_mytext_head(9);
            SetText(MY_MSG_TERM, "\t" + "\t" + "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n");

            set_mytext_head(9);
            SetText(MY_MSG_TERM, "\t" + "\t" + "[ELAPSED TIME] " + LB_ELAPSED_TIME_CURR_ITEM.Text + "\n\n\n\n\n");
            set_mytext_head(9);
        } //--->end of write_certi_test_verdic_table

        /// <summary>
        /// Maps progress to a whole percentage for PRG_CREATING_DOC. For example, testing 3 of
        /// tot_num 8 gives 300/8 = 37.5, truncated to 37, and testing 12 of 10 gives 120, clamped
        /// to 100. Only the upper end is clamped. An exception from assigning Value, such as with a
        /// tot_num of zero, is swallowed and the bar keeps its old value.
        /// </summary>
        private void set_test_proc_percent(int testing, int tot_num)
        {
            try {
                int TEST_PROC_PERCENT = (int)((float)testing * 100.0 / (float)tot_num);
                int TEST_PERCENT = (TEST_PROC_PERCENT >= 100) ? 100 : (int)TEST_PROC_PERCENT;

                PRG_CREATING_DOC.Value = TEST_PERCENT;
            }
            catch (Exception ex) {

            }
        }   //--->end of set_test_proc_percent

        /// <summary>
        /// For KR items 7, 8 and 30 through 40 inclusive, sends three commands: target power,
        /// target PER and packet count. Each value comes from its numeric control, for example
        /// "&lt;cmd&gt; 5". Every other index sends nothing. The timeout is doubled and then cast
        /// to ushort, so a to above 32767 wraps around instead of failing.
        /// </summary>
        unsafe private void setup_cert_kr_params(int items_idx, int to)
        {
            if ((7 == items_idx) || (8 == items_idx) || ((30 <= items_idx) && (40 >= items_idx)))
            {
                decimal prev_val;

                prev_val = NUM_KR_PARAM_RX_TARGET_POW.Value;
                // decimal.ToString uses the current culture, so the value text follows the
                // machine's number format.
                query_remote_cmd(new string(Module1.lora_conf_certi_tx_pow) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_KR_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_per) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_KR_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_num_packet) + " " + prev_val.ToString(), (ushort)(to * 2));
            }
        } //--->end of setup_cert_kr_params

        /// <summary>
        /// India variant of the same three-command receive setup. It applies only to items 6, 36
        /// and 37 and reads the NUM_IN_PARAM controls.
        /// </summary>
        unsafe private void setup_cert_in_params(int items_idx, int to)
        {
            if ((6 == items_idx) || (36 == items_idx) || (37 == items_idx))
            {
                decimal prev_val;

                prev_val = NUM_IN_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_tx_pow) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_IN_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_per) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_IN_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_num_packet) + " " + prev_val.ToString(), (ushort)(to * 2));
            }
        }   //--->end of setup_cert_in_params

        /// <summary>
        /// Sends nothing to the device and ignores both arguments. It only writes a notice line to
        /// text target 1012.
        /// </summary>
        private void setup_cert_all_params(int items_idx, int to)
        {
            SetText(1012, "\n\n >> setup_cert_all_params() : NO action yet << \n\n");
        }   //--->end of setup_cert_all_params

        /// <summary>
        /// AS variant of the three-command receive setup. It applies to items 5, 6 and 46 through
        /// 57 inclusive and reads the NUM_AS_PARAM controls.
        /// </summary>
        unsafe private void setup_cert_as_params(int items_idx, int to)
        {
            if ((5 == items_idx) || (6 == items_idx) || ((46 <= items_idx) && (57 >= items_idx)))
            {
                decimal prev_val;

                prev_val = NUM_AS_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_tx_pow) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_AS_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_per) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_AS_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_num_packet) + " " + prev_val.ToString(), (ushort)(to * 2));
            }
        }   //--->end of setup_cert_as_params

        /// <summary>
        /// EU variant of the three-command receive setup. It applies only to items 12, 38, 39 and
        /// 40 and reads the NUM_EU_PARAM controls.
        /// </summary>
        unsafe private void setup_cert_eu_params(int items_idx, int to)
        {
            if ((12 == items_idx) || (38 == items_idx) || (39 == items_idx) || (40 == items_idx))
            {
                decimal prev_val;

                prev_val = NUM_EU_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_tx_pow) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_EU_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_per) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_EU_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_num_packet) + " " + prev_val.ToString(), (ushort)(to * 2));
            }

        }  //--->end of setup_cert_eu_params

        /// <summary>
        /// US setup differs by item. Items 5 and 22 send a receive delay, each from its own
        /// control. Items 10, 33 and 34 send the power/PER/packet triple with a doubled timeout.
        /// Item 21 sends the RX1 data-rate offset, RX2 data rate and RX2 frequency index. Several
        /// ifs can match different items, but no index appears in two groups, so each call sends at
        /// most one group.
        /// </summary>
        unsafe private void setup_cert_us_params(int items_idx, int to)
        {
            if (5 == items_idx) {
                // These commands pass the control's Text rather than Value, so the displayed text
                // is sent as is. The timeout here is to itself, not doubled.
                query_remote_cmd(new string(Module1.lora_conf_certi_rcv_delay) + " " + NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Text, (ushort)to);
            }

            if ((10 == items_idx) || (33 == items_idx) || (34 == items_idx))
            {
                decimal prev_val;

                prev_val = NUM_US_CERTI_PARAM_RX_TARGET_POW.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_tx_pow) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_US_CERTI_PARAM_RX_TARGET_PER.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_per) + " " + prev_val.ToString(), (ushort)(to * 2));

                prev_val = NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value;
                query_remote_cmd(new string(Module1.lora_conf_certi_num_packet) + " " + prev_val.ToString(), (ushort)(to * 2));
            }

            if (21 == items_idx) {
                query_remote_cmd(new string(Module1.lora_conf_certi_rx1_dr_ofs) + " " + NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Text, (ushort)to);
                query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr) + " " + CB_US_CERTI_PARAM_07_01_RX2_DR.Text, (ushort)to);
                query_remote_cmd(new string(Module1.lora_conf_certi_rx2_freq_idx) + " " + NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Text, (ushort)to);
            }

            if (22 == items_idx) {
                query_remote_cmd(new string(Module1.lora_conf_certi_rcv_delay) + " " + NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Text, (ushort)to);
            }
            
        }  //--->end of setup_cert_us_params

        /// <summary>
        /// Maps SK items 18 to 36 onto three command families by offset. Items 18 to 23 call
        /// send_sk_cert_18_cmd(index - 18). Items 24 to 29 call send_sk_cert_19_cmd(index - 24) and
        /// also send the matching rx2_dr command. Items 30 to 36 call send_sk_cert_20_cmd(index -
        /// 30). For example, item 26 sends send_sk_cert_19_cmd(2) followed by
        /// lora_conf_certi_rx2_dr2. The timeout is cast to short for the helper calls, so values
        /// above 32767 wrap.
        /// </summary>
        unsafe private void setup_cert_sk_params(int items_idx, int to)
        {
            if ((18 <= items_idx) && (36 >= items_idx))
            {
                if (18 == items_idx) {
                    send_sk_cert_18_cmd(0, (short)to);
                }
                else if (19 == items_idx) {
                    send_sk_cert_18_cmd(1, (short)to);
                }
                else if (20 == items_idx) {
                    send_sk_cert_18_cmd(2, (short)to);
                }
                else if (21 == items_idx) {
                    send_sk_cert_18_cmd(3, (short)to);
                }
                else if (22 == items_idx) {
                    send_sk_cert_18_cmd(4, (short)to);
                }
                else if (23 == items_idx) {
                    send_sk_cert_18_cmd(5, (short)to);
                }
                else if (24 == items_idx)
                {
                    send_sk_cert_19_cmd(0, (short)to);
                    // The RX2 data-rate command carries no argument and uses twice the timeout
                    // given to the preceding helper call.
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr0), (ushort)(to * 2));
                }
                else if (25 == items_idx)
                {
                    send_sk_cert_19_cmd(1, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr1), (ushort)(to * 2));
                }
                else if (26 == items_idx) {
                    send_sk_cert_19_cmd(2, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr2), (ushort)(to * 2));
                }
                else if (27 == items_idx) {
                    send_sk_cert_19_cmd(3, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr3), (ushort)(to * 2));
                }
                else if (28 == items_idx) {
                    send_sk_cert_19_cmd(4, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr4), (ushort)(to * 2));
                }
                else if (29 == items_idx) {
                    send_sk_cert_19_cmd(5, (short)to);
                    query_remote_cmd(new string(Module1.lora_conf_certi_rx2_dr5), (ushort)(to * 2));
                }
                else if (30 == items_idx) {
                    send_sk_cert_20_cmd(0, (short)to);
                }
                else if (31 == items_idx) {
                    send_sk_cert_20_cmd(1, (short)to);
                }
                else if (32 == items_idx) {
                    send_sk_cert_20_cmd(2, (short)to);
                }
                else if (33 == items_idx) {
                    send_sk_cert_20_cmd(3, (short)to);
                }
                else if (34 == items_idx) {
                    send_sk_cert_20_cmd(4, (short)to);
                }
                else if (35 == items_idx) {
                    send_sk_cert_20_cmd(5, (short)to);
                }
                else if (36 == items_idx) {
                    send_sk_cert_20_cmd(6, (short)to);
                }
            }
        }  //--->end of setup_cert_sk_params 

        /// <summary>
        /// Prepares the FUOTA parameter panel for the item, then sends that item's CONF commands
        /// with timeout to. The panel is hidden, retitled and its item text filled in before any
        /// command goes out. Items 1 and 3 send nothing. Indexes outside 1 to 9 only get the panel
        /// setup.
        /// </summary>
        private void setup_cert_fuota_params(int items_idx, int to) {
            string fuota_params_val = null;
            set_fuota_params_invis();
            GRB_FUOTA_CONFIG.Text = "TEST PARAMETER";
            fuota_params_val = "";
            setup_fuota_certi_test_params_text(items_idx);
            if (1 == items_idx) {

            }
            else if (2 == items_idx) {
                decimal app_time_period = NUM_FUOTA_APP_PERIOD.Value;
                query_remote_cmd("CONF:LINK:APP_TIME_PERIOD " + app_time_period.ToString(), (ushort)to);
            }
            else if (3 == items_idx) {

            }
            else if (4 == items_idx)
            {
                // Reboot time mode comes from the first checked radio button. TIME also sends year
                // through second from the controls' text. If no button in the group is checked, no
                // mode command is sent.
                if (RB_FUOTA_RBT_TIME.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE TIME", (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_YEAR " + NUM_FUOTA_RBTIME_YEAR.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_MONTH " + NUM_FUOTA_RBTIME_MONTH.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_DAY " + NUM_FUOTA_RBTIME_DAY.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_HOUR " + NUM_FUOTA_RBTIME_HOUR.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_MINUTE " + NUM_FUOTA_RBTIME_MIN.Text, (ushort)to);
                    query_remote_cmd("CONF:LINK:FM_REBOOT_SECOND " + NUM_FUOTA_RBTIME_SEC.Text, (ushort)to);
                }
                else if (RB_FUOTA_RBT_ASAP.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE ASAP", (ushort)to);
                }
                else if (RB_FUOTA_RBT_CANCEL.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE CANCEL", (ushort)to);
                }
                
                // The countdown group is handled independently of the time mode above, so both a
                // mode and a countdown command can go out for item 4.
                if (RB_FUOTA_RBT_CD_VAL.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_CD " + NUM_FUOTA_REBOOT_CD_VALUE.Text, (ushort)to);
                }
                else if (RB_FUOTA_RBT_CD_ASAP.Checked)
                {
                    query_remote_cmd("CONF:LINK:FM_REBOOT_CD 0", (ushort)to);
                }
                else if (RB_FUOTA_RBT_CD_CANCEL.Checked)
                {
                    // The cancel choice sends the literal text "0xFFFFFF" as the countdown value.
                    query_remote_cmd("CONF:LINK:FM_REBOOT_CD 0xFFFFFF", (ushort)to);
                }
            }
            else if (5 == items_idx) {
                // The "0x" prefix is added here, so the control is expected to hold the version
                // digits without a prefix.
                query_remote_cmd("CONF:LINK:FM_DEL_FW_VER 0x" + NUM_FUOTA_DEL_FW_VER.Text, (ushort)to);
            }
            else if ((6 == items_idx) || (9 == items_idx)) {
                // Items 6 and 9 send the full fragmentation session, multicast group and key
                // configuration. SelectedIndex is -1 when nothing is selected, and it would then
                // be sent as "-1".
                int FRAG_SESS_IDX = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
                query_remote_cmd("CONF:LINK:FRAG_INDEX " + FRAG_SESS_IDX.ToString(), (ushort)to);

                decimal FRAG_SESS_SIZE = NUM_FUOTA_FRAG_SIZE.Value;
                query_remote_cmd("CONF:LINK:FRAG_SIZE " + FRAG_SESS_SIZE.ToString(), (ushort)to);

                query_remote_cmd("CONF:LINK:FRAG_DESCRIPTOR 0x" + NUM_FUOTA_DESC.Text, (ushort)to);

                int FRAG_SESS_ALGO = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                query_remote_cmd("CONF:LINK:FRAG_ALGO " + FRAG_SESS_ALGO.ToString(), (ushort)to);

                query_remote_cmd("CONF:LINK:NB_FRAG " + NUM_FUOTA_NB_FRAG.Text, (ushort)to);

                // Padding comes from the Module1.gFuotaPadSize global rather than a form control,
                // so it must already be set before this item runs.
                int FUOTA_FRAG_PADDING = Module1.gFuotaPadSize;
                query_remote_cmd("CONF:LINK:FRAG_PADDING " + FUOTA_FRAG_PADDING.ToString(), (ushort)to);

                query_remote_cmd("CONF:LINK:MC_GROUP_ID " + CB_FUOTA_MC_GRP.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:MC_ADDR 0x" + NUM_FUOTA_MC_ADDR.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:MC_FREQ " + NUM_FUOTA_MC_FREQ.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:MC_DR " + CB_FUOTA_DL_DR.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:MC_INTERVAL " + NUM_FUOTA_MC_INTV.Text, (ushort)to);
                
                query_remote_cmd("CONF:PROTOCOL:GEN_APP_KEY 0x" + TB_GEN_APP_KEY.Text, (ushort)to);

                query_remote_cmd("CONF:PROTOCOL:MC_KEY 0x" + TB_FUOTA_MKEY.Text, (ushort)to);

                // The only difference between item 9 and item 6 is this binary write, which runs
                // after all configuration commands have been sent.
                if (9 == items_idx) {
                    // The write is skipped while the label text is exactly ".bin".
                    if (!LB_FUOTA_BIN_FNAME.Text.Equals(".bin")) {
                        write_bin_to_dut(LB_FUOTA_BIN_FNAME.Text);
                    }
                }

            }
            else if (7 == items_idx) {
                // Item 7 sends only the multicast group settings and the two keys, without any
                // fragmentation parameters.
                query_remote_cmd("CONF:LINK:MC_GROUP_ID " + CB_FUOTA_MC_GRP.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:MC_ADDR 0x" + NUM_FUOTA_MC_ADDR.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:MC_FREQ " + NUM_FUOTA_MC_FREQ.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:MC_DR " + CB_FUOTA_DL_DR.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:MC_INTERVAL " + NUM_FUOTA_MC_INTV.Text, (ushort)to);
                
                query_remote_cmd("CONF:PROTOCOL:GEN_APP_KEY 0x" + TB_GEN_APP_KEY.Text, (ushort)to);

                query_remote_cmd("CONF:PROTOCOL:MC_KEY 0x" + TB_FUOTA_MKEY.Text, (ushort)to);
            }
            else if (8 == items_idx) {
                // Item 8 sends only the fragmentation settings and then the binary, with no
                // multicast or key commands.
                int FRAG_SESS_IDX = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
                query_remote_cmd("CONF:LINK:FRAG_INDEX " + FRAG_SESS_IDX.ToString(), (ushort)to);

                query_remote_cmd("CONF:LINK:FRAG_SIZE " + NUM_FUOTA_FRAG_SIZE.Text, (ushort)to);

                query_remote_cmd("CONF:LINK:FRAG_DESCRIPTOR 0x" + NUM_FUOTA_DESC.Text, (ushort)to);

                int FRAG_SESS_ALGO = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                query_remote_cmd("CONF:LINK:FRAG_ALGO " + FRAG_SESS_ALGO.ToString(), (ushort)to);

                query_remote_cmd("CONF:LINK:NB_FRAG " + NUM_FUOTA_NB_FRAG.Text, (ushort)to);

                int FUOTA_FRAG_PADDING = Module1.gFuotaPadSize;
                query_remote_cmd("CONF:LINK:FRAG_PADDING " + FUOTA_FRAG_PADDING.ToString(), (ushort)to);

                if (!LB_FUOTA_BIN_FNAME.Text.Equals(".bin")) {
                    write_bin_to_dut(LB_FUOTA_BIN_FNAME.Text);
                }
            }
        }//--->end of setup_cert_fuota_params

        /// <summary>
        /// Only the DevEUI is read here. get_dev_addr, get_nwks_key and get_apps_key are separate
        /// and are not called from this method.
        /// </summary>
        private void get_lorawan_keys()
        {
            get_dev_eui();
        }//--->end of get_lorawan_keys

        /// <summary>
        /// Queries the device with a 3000 timeout, removes every "0x" from the reply (for example
        /// "0xABCD" becomes "ABCD") and shows it in TB_KEY_VALUE_DEV_EUI. The same text is also
        /// kept in gTestedDevEUI. If the reply is null, Replace throws, the exception is swallowed,
        /// and both the text box and gTestedDevEUI keep their earlier values.
        /// </summary>
        private void get_dev_eui()
        {
            string str_dev_eui = null;
            str_dev_eui = query_remote_cmd("READ:PROTOCOL:DEV_EUI?", 3000);
            try
            {
                TB_KEY_VALUE_DEV_EUI.Text = str_dev_eui.Replace("0x", "");
                gTestedDevEUI = TB_KEY_VALUE_DEV_EUI.Text;
            }
            catch (Exception ex)
            {

            }
        } //--->end of get_dev_eui

        /// <summary>
        /// Same read-strip-display pattern as get_dev_eui, for the device address. Nothing is
        /// stored beyond the text box.
        /// </summary>
        private void get_dev_addr()
        {
            string str_dev_addr = null;
            str_dev_addr = query_remote_cmd("READ:PROTOCOL:DEV_ADDR?", 3000);
            try
            {
                TB_KEY_VALUE_DEV_ADDR.Text = str_dev_addr.Replace("0x", "");
            }
            catch (Exception ex)
            {

            }
        } //--->end of get_dev_addr()

        /// <summary>
        /// Same read-strip-display pattern as get_dev_eui, filling TB_KEY_VALUE_NWKS.
        /// </summary>
        private void get_nwks_key()
        {
            string str_nwks_key = null;
            str_nwks_key = query_remote_cmd("READ:PROTOCOL:NWKS_KEY?", 3000);
            try
            {
                TB_KEY_VALUE_NWKS.Text = str_nwks_key.Replace("0x", "");
            }
            catch (Exception ex)
            {

            }
        } //--->end of get_nwks_key

        /// <summary>
        /// Same read-strip-display pattern as get_dev_eui, filling TB_KEY_VALUE_APPS.
        /// </summary>
        private void get_apps_key()
        {
            string str_apps_key = null;
            str_apps_key = query_remote_cmd("READ:PROTOCOL:APPS_KEY?", 3000);
            try
            {
                TB_KEY_VALUE_APPS.Text = str_apps_key.Replace("0x", "");
            }
            catch (Exception ex)
            {

            }
        } //--->end of get_apps_key

        /// <summary>
        /// Writes the test information banner: project name and DUT name from PrjData, the tester
        /// serial passed in as SN, and the current UTC-offset time. The heading sits on a lavender
        /// background, and white is restored before the rule and detail lines are written.
        /// </summary>
        private void lora_certi_face_title(string SN)
        {
            SetText(MY_MSG_TERM, "\n\n\t");

            set_mytext_bcolor(Color.Lavender);
            set_mytext_regular(9);
            SetText(MY_MSG_TERM, "[TEST INFORMATION]" + "\n");

            set_mytext_bcolor(Color.White);
            set_mytext_regular(9);
            SetText(MY_MSG_TERM, "\t" + "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n");

            set_mytext_regular(9);
            SetText(MY_MSG_TERM, "\t" + "\t" + "PROJECT NAME     : " + PrjData.PrjName + "\n");

            set_mytext_regular(9);
            SetText(MY_MSG_TERM, "\t" + "\t" + "DUT NAME         : " + PrjData.DutName + "\n");

            set_mytext_regular(9);
            SetText(MY_MSG_TERM, "\t" + "\t" + "TESTER SERIAL    : " + SN + "\n");

            set_mytext_regular(9);
            SetText(MY_MSG_TERM, "\t" + "\t" + "TEST DATE & TIME : " + Module1.get_utc_offset_time() + "\n");

            set_mytext_regular(9);
            SetText(MY_MSG_TERM, "\t" + "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n\n");
            set_mytext_regular(9);
        } //--->end of lora_certi_face_title
        #endregion //--->End of FOR_CERTIFICATION

        /// <summary>
        /// Writes a large heading into MY_TEST_RESULT_MSG. Titles containing "ALL REGION" get one
        /// tab. Other titles get two tabs, plus a third when shorter than 25 characters; for
        /// example, "CERT EU" (7 characters) gets three tabs. The heading is bold, underlined, dark
        /// blue Calibri 20. Afterwards the selection goes back to bold black Calibri 8.25 for the
        /// text that follows.
        /// </summary>
        private void write_header_text_at_showbox(string TITLE)
        {
            try
            {
                if (TITLE.Contains("ALL REGION")) SetText(MY_TEST_RESULT_MSG, "\n" + "\t");
                else
                {
                    SetText(MY_TEST_RESULT_MSG, "\n" + "\t" + "\t");

                    if (TITLE.Length < 25) SetText(MY_TEST_RESULT_MSG, "\t");
                }

                // Style is set on richTextBox1's selection before SetText writes the title, so the
                // order of these lines decides which text gets the heading font.
                richTextBox1.SelectionFont = new System.Drawing.Font(
                                                        "Calibri",
                                                        20,
                                                        FontStyle.Bold | FontStyle.Underline);

                richTextBox1.SelectionColor = Color.DarkBlue;
                SetText(MY_TEST_RESULT_MSG, TITLE + "\n");

                richTextBox1.SelectionFont = new System.Drawing.Font(
                    "Calibri",
                    8.25f,
                    FontStyle.Bold);
                //black font selection..
                richTextBox1.SelectionColor = Color.Black;
            }
            catch (Exception ex)
            {

            }
        } //--->end of write_header_text_at_showbox


        /// <summary>
        /// Stamps the begin time into LB_BEGIN_TIME and clears LB_FINISH_TIME. It then copies the
        /// begin time into the PrjData field for each key found in TEST_NAME. The checks are
        /// independent ifs, so a name containing several keys sets several fields, and a name
        /// containing none changes only the labels.
        /// </summary>
        private void set_test_begin_time(string TEST_NAME)
        {
            DateTime my_date_result;
            my_date_result = new DateTime();

            DateTime curr_datetime;
            curr_datetime = DateTime.Now;

            LB_BEGIN_TIME.Text   = Module1.get_current_time_mystr(curr_datetime.ToString());
            LB_FINISH_TIME.Text  = "";

            if (TEST_NAME.Contains("CERT_EU"))  PrjData.EuTestBeginDate      = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("CERT_US"))  PrjData.UsTestBeginDate      = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("CERT_AS"))  PrjData.AsTestBeginDate      = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("CERT_KR"))  PrjData.KrTestBeginDate      = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("CERT_IN"))  PrjData.InTestBeginDate      = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("CERT_SK"))  PrjData.SkTestBeginDate      = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("CERT_ALL")) PrjData.AllTestBeginDate     = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("MFG"))      PrjData.MfgTestBeginDate     = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("PERF_PER")) PrjData.PerfTestBeginDate    = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("PERF_LBT")) PrjData.PerfLbtBeginDate     = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("PERF_NREG"))PrjData.PerfNonRegBeginDate  = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("UTIL_FUOTA_CERT")) PrjData.FotcTestBeginDate = LB_BEGIN_TIME.Text;
            if (TEST_NAME.Contains("UTIL_FUOTA_RWC")) PrjData.FotrTestBeginDate = LB_BEGIN_TIME.Text;
        }//--->end of void set_test_begin_time(string TEST_NAME)
        /// <summary>
        /// Stamps the finish time and, for each key found in TEST_NAME, stores it in PrjData with
        /// an elapsed string. The string is converted by change_sec2str from that test's Module1
        /// counter, so the counter must be final before this call. Keys are matched the same way as
        /// in set_test_begin_time.
        /// </summary>
        private void set_test_finish_time(string TEST_NAME)
        {
            DateTime my_date_result;
            my_date_result = new DateTime();

            DateTime curr_datetime;
            curr_datetime = DateTime.Now;

            LB_FINISH_TIME.Text   = Module1.get_current_time_mystr(curr_datetime.ToString());

            if (TEST_NAME.Contains("CERT_EU")) {
                PrjData.EuTestFinishDate = LB_FINISH_TIME.Text;
                PrjData.EuElapsedTime    = Module1.change_sec2str(Module1.gEuTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_US")) {
                PrjData.UsTestFinishDate = LB_FINISH_TIME.Text;
                PrjData.UsElapsedTime = Module1.change_sec2str(Module1.gUsTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_AS")) {
                PrjData.AsTestFinishDate = LB_FINISH_TIME.Text;
                PrjData.AsElapsedTime = Module1.change_sec2str(Module1.gAsTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_KR")) {
                PrjData.KrTestFinishDate     = LB_FINISH_TIME.Text;
                PrjData.KrElapsedTime = Module1.change_sec2str(Module1.gKrTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_IN")) {
                PrjData.InTestFinishDate     = LB_FINISH_TIME.Text;
                PrjData.InElapsedTime = Module1.change_sec2str(Module1.gInTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_SK")) {
                PrjData.SkTestFinishDate     = LB_FINISH_TIME.Text;
                PrjData.SkElapsedTime = Module1.change_sec2str(Module1.gSkTestDoneTime);
            }
            if (TEST_NAME.Contains("CERT_ALL")) {
                PrjData.AllTestFinishDate    = LB_FINISH_TIME.Text;
                PrjData.AllElapsedTime = Module1.change_sec2str(Module1.gAllTestDoneTime);
            }
            if (TEST_NAME.Contains("MFG")) {
                PrjData.MfgTestFinishDate    = LB_FINISH_TIME.Text;
                PrjData.MfgElapsedTime = Module1.change_sec2str(Module1.gMfgElapsedTime);
            }
            if (TEST_NAME.Contains("PERF_PER")) {
                PrjData.PerfTestFinishDate   = LB_FINISH_TIME.Text;
                PrjData.PerfPerElasedTime = Module1.change_sec2str(Module1.gPerfPerElapsedTime);
            }
            if (TEST_NAME.Contains("PERF_LBT")) {
                PrjData.PerfLbtFinishDate      = LB_FINISH_TIME.Text;
                PrjData.PerfLbtElasedTime = Module1.change_sec2str(Module1.gPerfLbtElapsedTime);
            }
            if (TEST_NAME.Contains("PERF_NREG")) {
                PrjData.PerfNonRegFinishDate   = LB_FINISH_TIME.Text;
                PrjData.PerfNonRegElasedTime = Module1.change_sec2str(Module1.gPerfNonRegElapsedTime);
            }
            if (TEST_NAME.Contains("UTIL_FUOTA_CERT")) {
                PrjData.FotcTestFinishDate   = LB_FINISH_TIME.Text;
                PrjData.FotcElapsedTime = Module1.change_sec2str(Module1.gFuotaCertElapsedTime);
            }
            if (TEST_NAME.Contains("UTIL_FUOTA_RWC")) {
                PrjData.FotrTestFinishDate   = LB_FINISH_TIME.Text;
                PrjData.FotrElapsedTime = Module1.change_sec2str(Module1.gFuotaRWCElapsedTime);
            }
        }//--->end of void set_test_finish_time(string TEST_NAME)

        /// <summary>
        /// Ends an automatic certification run. Buttons are re-enabled first, then gAtest_flag is
        /// cleared to 0 and gRunStat is set to CERTI_TEST_FINISHED_STATE for code that checks the
        /// run state.
        /// </summary>
        private void CertiAutoTestComplete()
        {
            string curr_datetime = null;
            DateTime my_date_result;
            my_date_result = new DateTime();

            DateTime curr_date;
            curr_date = DateTime.Now;

            curr_datetime = Module1.get_current_time_mystr(curr_date.ToString());

            enable_buttons_after_certi_test();

            Module1.gAtest_flag = 0;
            Module1.gRunStat = _run_mode_t.CERTI_TEST_FINISHED_STATE;

        } //--->end of CertiAutoTestComplete()



    }//--->end of Form1 partial class
}//--->end of Namespace
