/*
 * Holds main-form handlers and helpers for per-region channel and data-rate settings, the two
 * FUOTA test runs, and a few key, address and network inputs. Region-keyed values live in Module1
 * fields, chosen by matching codes in the region label. A shared Module1 flag blocks re-entry when
 * one handler changes a control that fires another. Both FUOTA runs drive a remote unit through
 * query_remote_cmd: the single run configures and starts the link, then polls status until IDLE,
 * while the certification run walks nine numbered items in order. Both watch Module1.gAtest_flag,
 * so clearing it ends a run early and still reaches its finishing steps.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net.Sockets;

using System.Threading;
using System.Timers;
using Microsoft.Vbe.Interop;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using System.Linq.Expressions;
using Word = Microsoft.Office.Interop.Word;
using System.Reflection.Emit;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Opens the per-target channel panel. Focus moves to the panel's close control first, then
        /// the stored channel and frequency list is loaded, and only then is the panel shown.
        /// </summary>
        private void BT_TARGET_CH_MASK_FREQ_Click(Object sender, System.EventArgs e)
        {
            PN_CLOSE_PERF_PER_TARGET_MASK_CH_INFO.Focus();
            load_target_ch_freq_list();
            PN_PERF_PER_TARGET_CH_INFO.Visible = true;
        }

        /// <summary>
        /// Mirrors the open handler: focus moves off the panel's editors, the list is saved back,
        /// and then the panel is hidden.
        /// </summary>
        private void PN_CLOSE_PERF_PER_TARGET_MASK_CH_INFO_Click(System.Object sender, System.EventArgs e)
        {
            PN_CLOSE_PERF_PER_TARGET_MASK_CH_INFO.Focus();
            save_target_ch_freq_list();
            PN_PERF_PER_TARGET_CH_INFO.Visible = false;
        }

        /// <summary>
        /// Returns the stored uplink data-rate index for the region named in LB_CFG_REGION. Codes
        /// are tested with Contains in a fixed order, so the first code found in the label wins,
        /// and a label matching none returns 0. Example: a label containing only "KR" fails the
        /// five earlier tests and yields gUplinkDrIdx_KR.
        /// </summary>
        private int get_current_ul_dr_index()
        {
            int inx_my = 0;

            if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                inx_my =  Module1.gUplinkDrIdx_EU8;
            }
            else if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                inx_my = Module1.gUplinkDrIdx_EU4;
            }
            else if (LB_CFG_REGION.Text.Contains("US"))
            {
                inx_my = Module1.gUplinkDrIdx_US;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                inx_my = Module1.gUplinkDrIdx_AU;
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                inx_my = Module1.gUplinkDrIdx_AS;
            }
            else if (LB_CFG_REGION.Text.Contains("KR"))
            {
                inx_my = Module1.gUplinkDrIdx_KR;
            }
            else if (LB_CFG_REGION.Text.Contains("IN"))
            {
                inx_my = Module1.gUplinkDrIdx_IN;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                inx_my = Module1.gUplinkDrIdx_CN;
            }
            else if (LB_CFG_REGION.Text.Contains("RU"))
            {
                inx_my = Module1.gUplinkDrIdx_RU;
            }
            else if (LB_CFG_REGION.Text.Contains("KZ"))
            {
                inx_my = Module1.gUplinkDrIdx_KZ;
            }
            return (inx_my);
        }


        /// <summary>
        /// Stores a combo box's SelectedIndex into the same region field that
        /// get_current_ul_dr_index reads, using the same test order so the two stay paired. When no
        /// code matches, nothing is stored. A box with no selection has SelectedIndex -1, and that
        /// value is stored as is.
        /// </summary>
        private void save_ul_dr_selected_index(ComboBox myCB)
        {
           if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                Module1.gUplinkDrIdx_EU8 = myCB.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                Module1.gUplinkDrIdx_EU4 = myCB.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("US"))
            {
                Module1.gUplinkDrIdx_US = myCB.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                Module1.gUplinkDrIdx_AU = myCB.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                Module1.gUplinkDrIdx_AS = myCB.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("KR"))
            {
                Module1.gUplinkDrIdx_KR = myCB.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("IN"))
            {
                Module1.gUplinkDrIdx_IN = myCB.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                Module1.gUplinkDrIdx_CN = myCB.SelectedIndex;
            }
            else if (LB_CFG_REGION.Text.Contains("RU"))
            {
                Module1.gUplinkDrIdx_RU = myCB.SelectedIndex;

            }
            else if (LB_CFG_REGION.Text.Contains("KZ"))
            {
                Module1.gUplinkDrIdx_KZ = myCB.SelectedIndex;
            }
        }


        /// <summary>
        /// Each selection change on the gateway-test data-rate box is saved at once for the current
        /// region.
        /// </summary>
        private void CB_PROT_GWT_UL_DR_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            save_ul_dr_selected_index(CB_PROT_GWT_UL_DR);
        }

        /// <summary>
        /// Acts only when Module1.gForbid_region_idx is 0 and gPerfTestReportSel is 2. It then
        /// mirrors the text to gLB_CLICKED_DR, stores the index for the region, and refreshes the
        /// channel mask through show_ch_mask_ato_dr after both stores.
        /// </summary>
        private void CB_PERF_TXPOW_DR_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            if (Module1.gForbid_region_idx == 0 && Module1.gPerfTestReportSel == 2)
            {
                gLB_CLICKED_DR.Text = CB_PERF_TXPOW_DR.Text;
                save_ul_dr_selected_index(CB_PERF_TXPOW_DR);
                show_ch_mask_ato_dr();
            }
        }

        /// <summary>
        /// Saves the frequency-offset control into the Module1 field for whichever AS_923 mode, 1
        /// to 4, the mode box names; any other text stores nothing. The decimal Value is cast to
        /// double for storage.
        /// </summary>
        private void save_ch_vary_as923_ato_bandmode()
        {      
            if (CB_AS_CH_MODE.Text.Contains("AS_923-1"))
            {
                Module1.gAsChMode_Ofs_1 = (double)NUM_AS_FREQ_OFS.Value;
            }
            else if (CB_AS_CH_MODE.Text.Contains("AS_923-2"))
            {
                Module1.gAsChMode_Ofs_2 = (double)NUM_AS_FREQ_OFS.Value;
            }
            else if (CB_AS_CH_MODE.Text.Contains("AS_923-3"))
            {
                Module1.gAsChMode_Ofs_3 = (double)NUM_AS_FREQ_OFS.Value;
            }
            else if (CB_AS_CH_MODE.Text.Contains("AS_923-4"))
            {
                Module1.gAsChMode_Ofs_4 = (double)NUM_AS_FREQ_OFS.Value;
            }       
        }

        /// <summary>
        /// gForbid_band_mode_flag is set before the two updates and cleared after them. Any call
        /// that arrives here while they are changing controls therefore returns at once instead of
        /// recursing.
        /// </summary>
        private void set_as_band_mode()
        {
            if (Module1.gForbid_band_mode_flag == 1) return;
            Module1.gForbid_band_mode_flag = 1;
            update_ch_vary_as923_ato_bandmode();
            update_ch_list_as923();            
            Module1.gForbid_band_mode_flag = 0;
        }

        /// <summary>
        /// Uses the same flag as set_as_band_mode, so while either one is mid-update the other also
        /// returns immediately. The group list is rebuilt before the CN470 channel list is
        /// refreshed.
        /// </summary>
        private void set_cn_ch_plan()
        {
            if(Module1.gForbid_band_mode_flag == 1) return;
            Module1.gForbid_band_mode_flag = 1;          
            setup_china_ch_mode_group_list_ato_op_in_cfg_win();
            update_ch_list_cn470();
            Module1.gForbid_band_mode_flag = 0;
        }

       
        private void CB_CN_CH_PLAN_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void CB_AS_BAND_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Replaces mySocket with a new IPv4 UDP socket. Errors from Close are ignored so the
        /// replacement still goes ahead, Module1.Sleep(3000) separates the close from the creation,
        /// and an exception from construction is ignored as well.
        /// </summary>
        private void reInit_mysocket()
        {
            try
            {
                mySocket.Close();
            }
            catch (Exception err)
            {
                
            }

            Module1.Sleep(3000);
            
            try
            {
                mySocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            }
            catch (Exception err)
            {
               
            }            
        }
        /// <summary>
        /// Writes the test-condition block to RTB_SUMMARY. Each FUOTA parameter panel contributes
        /// only if its Location.X is below 100, and within a panel each value is written only if
        /// its control is Visible. set_mytext_summary is called around nearly every write, and the
        /// block ends with a rule line and set_mytext_head(9).
        /// </summary>
        private void disp_fuota_title()
        {
            Point PN_FUOTA_1_2_Loc;
            int FragSize, NbFrag, FragAlgo;
            decimal FragIndex;
            Point PN_FUOTA_5_Loc;
            Point PN_FUOTA_4_Loc;
            Point PN_FUOTA_3_LOC;
            Point PN_FUOTA_2_LOC;
         

            int pre_fixed_ms = 3000;

            set_mytext_summary();
            SetText(RTB_SUMMARY, "\t\t[TEST CONDITION]\n");

            set_mytext_summary();
            SetText(RTB_SUMMARY, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");

            // FUOTA DATA
            set_mytext_summary();
            // Panel 1_2 contributes only the period value, and only when that control is visible.
            PN_FUOTA_1_2_Loc = PN_FUOTA_1_2_APP_PARAMS.Location;
            if (PN_FUOTA_1_2_Loc.X < 100)
            {
                if (NUM_FUOTA_APP_PERIOD.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tPERIOD   :  \t" + NUM_FUOTA_APP_PERIOD.Text + "\n");
                }
                set_mytext_summary();
            }


            // For reboot time, the time mode comes from the first checked radio of the time, ASAP
            // and cancel group. The count-down group is then tested with three separate ifs, so
            // every checked option there is printed.
            PN_FUOTA_2_LOC = PN_FUOTA_2_2_RST_TIME_PARAM.Location;

            if (PN_FUOTA_2_LOC.X < 100)
            {
                SetText(RTB_SUMMARY, "\t\t[REBOOT TIME]\n");
                set_mytext_summary();
                SetText(RTB_SUMMARY, "\t\t\tTIME\n");
                set_mytext_summary();
                // An explicit time prints six fields, year through second, each taken from its
                // control's Text.
                if (RB_FUOTA_RBT_TIME.Checked == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tYEAR    : " + NUM_FUOTA_RBTIME_YEAR.Text + "\n");
                    set_mytext_summary();
                    SetText(RTB_SUMMARY, "\t\t\tMONT    : " + NUM_FUOTA_RBTIME_MONTH.Text + "\n");
                    set_mytext_summary();
                    SetText(RTB_SUMMARY, "\t\t\tDAY     : " + NUM_FUOTA_RBTIME_DAY.Text + "\n");
                    set_mytext_summary();
                    SetText(RTB_SUMMARY, "\t\t\tHOUR    : " + NUM_FUOTA_RBTIME_HOUR.Text + "\n");
                    set_mytext_summary();
                    SetText(RTB_SUMMARY, "\t\t\tMIN     : " + NUM_FUOTA_RBTIME_MIN.Text + "\n");
                    set_mytext_summary();
                    SetText(RTB_SUMMARY, "\t\t\tSEC     : " + NUM_FUOTA_RBTIME_SEC.Text + "\n");
                    set_mytext_summary();
                }
                else if (RB_FUOTA_RBT_ASAP.Checked == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tASAP\n");
                }
                else if (RB_FUOTA_RBT_CANCEL.Checked == true)
                {
                    SetText(RTB_SUMMARY, "\t\tCANCEL\n\n");
                }
                set_mytext_summary();
                SetText(RTB_SUMMARY, "\t\t[COUNT DOWN]\n");
                set_mytext_summary();
                if (RB_FUOTA_RBT_CD_VAL.Checked == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tVALUE   : " + NUM_FUOTA_REBOOT_CD_VALUE.Text + "\n");
                }
                set_mytext_summary();
                if (RB_FUOTA_RBT_CD_ASAP.Checked == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tASAP\n");
                }
                set_mytext_summary();
                if(RB_FUOTA_RBT_CD_CANCEL.Checked == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tCANCEL\n");
                }
                set_mytext_summary();

            }


            // PN_FUOTA_2_LOC is reused for the firmware-version panel. The version text is printed
            // after a literal 0x prefix, without any conversion.
            PN_FUOTA_2_LOC = PN_FUOTA_2_3_FW_VER_PARAM.Location;

            if (PN_FUOTA_2_LOC.X < 100)
            {
                if (NUM_FUOTA_DEL_FW_VER.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tFW VERSION    :  \t0x" + NUM_FUOTA_DEL_FW_VER.Text + "\n");
                }
                set_mytext_summary();
            }


            // In the fragmentation section, index and algorithm are the combo boxes' SelectedIndex
            // values and size is the control's decimal Value. Fragment count and padding come from
            // Module1.gFuotaNbFrag and gFuotaPadSize, not from controls.
            PN_FUOTA_3_LOC = PN_FUOTA_3_1_FRAG_PARAMS.Location;
            if (PN_FUOTA_3_LOC.X < 100)
            {
                SetText(RTB_SUMMARY, "\t\t[FRAGMENTATION]\n");
                set_mytext_summary();
                if (CB_UTIL_FUOTA_FRAG_SESSION.Visible == true)
                {
                    FragIndex = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
                    SetText(RTB_SUMMARY, "\t\t\tFRAGMENT INDEX \t: \t" + FragIndex.ToString() + "\n");
                }


                set_mytext_summary();
                if (NUM_FUOTA_FRAG_SIZE.Visible == true)
                {
                    decimal val = NUM_FUOTA_FRAG_SIZE.Value;
                    SetText(RTB_SUMMARY, "\t\t\tFRAGMENT SIZE  \t: \t" + val.ToString() + "\n");
                }

                set_mytext_summary();
                if (NUM_FUOTA_DESC.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tDESCRIPTOR     \t: \t0x" + NUM_FUOTA_DESC.Text + "\n");
                }

                set_mytext_summary();
                if (CB_UTIL_FUOTA_FRAG_ALGO.Visible == true)
                {
                    FragAlgo = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                    SetText(RTB_SUMMARY, "\t\t\tFRAG ALGORITHM \t: \t" + FragAlgo.ToString() + "\n");
                }


                set_mytext_summary();
                if (NUM_FUOTA_NB_FRAG.Visible == true)
                {
                    NbFrag = Module1.gFuotaNbFrag;
                    SetText(RTB_SUMMARY, "\t\t\tNB FRAGMENT    \t: \t" + NbFrag.ToString() + "\n");
                }

                set_mytext_summary();
                // Padding size is printed whenever the fragment-size control is visible, because
                // this test reuses that control.
                if (NUM_FUOTA_FRAG_SIZE.Visible == true)
                {
                    FragSize = Module1.gFuotaPadSize;
                    SetText(RTB_SUMMARY, "\t\t\tPADDING SIZE   \t: \t" + FragSize.ToString() + "\n");
                }
                set_mytext_summary();

            }



            // For panel 5_1, both the section header and the group line depend on CB_FUOTA_MC_GRP
            // being visible. The address gets a 0x prefix, while frequency, data rate and interval
            // are written as displayed text.
            PN_FUOTA_5_Loc = PN_FUOTA_5_1_MULTC_PARAMS.Location;
            if (PN_FUOTA_5_Loc.X < 100)
            {
                if (CB_FUOTA_MC_GRP.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t[MULTICASE]\n");
                }
                set_mytext_summary();
                if (CB_FUOTA_MC_GRP.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tMC GROUP    \t: \t" + CB_FUOTA_MC_GRP.Text + "\n");
                }

                set_mytext_summary();
                if (NUM_FUOTA_MC_ADDR.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tMC ADDR     \t: \t0x" + NUM_FUOTA_MC_ADDR.Text + "\n");
                }

                set_mytext_summary();
                if (NUM_FUOTA_MC_FREQ.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tMC FREQ     \t: \t" + NUM_FUOTA_MC_FREQ.Text + "\n");
                }

                set_mytext_summary();
                if (CB_FUOTA_DL_DR.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tMC DR       \t: \t" + CB_FUOTA_DL_DR.Text + "\n");
                }

                set_mytext_summary();
                if (NUM_FUOTA_MC_INTV.Visible == true)
                {
                    SetText(RTB_SUMMARY, "\t\t\tMC INTERVAL \t:  \t" + NUM_FUOTA_MC_INTV.Text + "\n");
                }

                set_mytext_summary();


            }

            // Closes the condition block with a rule line and a heading format of 9.
            SetText(RTB_SUMMARY, "\t\t");  set_mytext_summary();
            SetText(RTB_SUMMARY, "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n\n"); set_mytext_head(9);


        }

        /// <summary>
        /// Clears gLinkStopSent_flag before sending the run command, which re-arms
        /// send_link_stop_cmd so one stop can follow this run. The command text is built with new
        /// string from Module1's stored value and sent with a 30000 timeout.
        /// </summary>
        private unsafe void send_link_run_cmd()
        {
            Module1.gLinkStopSent_flag = 0;
            query_remote_cmd(new string(Module1.lora_exec_link_run), 30000);
        }

        /// <summary>
        /// Sends the stop command at most once per run. The flag is set before sending, so later
        /// calls return without sending until send_link_run_cmd clears it.
        /// </summary>
        private unsafe void send_link_stop_cmd()
        {
            if (Module1.gLinkStopSent_flag == 0)
            {
                Module1.gLinkStopSent_flag = 1;
                query_remote_cmd(new string(Module1.lora_exec_link_stop), 30000);              
            }
        }

        private void save_fuota_test_result()
        {
        }

        /// <summary>
        /// Runs one FUOTA session against the remote unit. It prints the header and conditions,
        /// configures and starts the link, polls status until the unit reports IDLE, then writes
        /// verdict, reason and elapsed time. Both the abort jumps and the normal path end at
        /// resume_work, which forces progress to 100 and calls the completion handlers.
        /// </summary>
        private unsafe void do_util_fuota_dorribex_auto_win(int to)  // to is Time_Out
        {
            string read_res;
            string link_ans;
            int link_idx;
            Button my_bt = null;

            string read_fuota_result;
            string read_fuota_reason;

            read_fuota_result = null;
            read_fuota_reason = null;
            link_ans = null;
            read_res = null;

            // my_bt is the run button. It is disabled only while the setup commands are sent and
            // is re-enabled before polling starts.
            my_bt = BT_RUN_FUOTA_DORRIBEX_TEST;
            begin_timer_total_test_time();
            set_test_begin_time("UTIL_FUOTA_DORRIBEX");
            RTB_TMP.Text = "";
            richTextBox1.Text = "";

            my_bt.Enabled = true;

            PROG_FUOTA.Value = 0;

            int prog_sec, certi_set_cmd_setup_time, total_test_time;

            Color textColor;



            int prog_val, total_send_packet;

            int cnt = 10;

            prog_val = 0;
            total_send_packet = 100;


            PROG_FUOTA.Value = prog_val;

            SetText(RTB_SUMMARY, "\n\t\t\t\t\t"); set_mytext_head(14);
            textColor = Color.Navy;
            set_myRtbText_fcolor(RTB_SUMMARY, textColor);
            SetText(RTB_SUMMARY, "LORA FUOTA TEST\n");
            textColor = Color.Black;
            set_myRtbText_fcolor(RTB_SUMMARY, textColor);

            disp_fuota_title();

            // With the auto-test flag cleared or a skip requested, nothing is sent to the unit and
            // control jumps straight to resume_work.
            if (Module1.gAtest_flag == 0 || Module1.gSkipFlag == 1)
            {
                goto resume_work;
            }

            link_msg_header_title(0);

            // The remote-lock command is sent only when the serial label does not contain
            // DORRIBEX5020M.
            if (LB_SERIAL.Text.Contains("DORRIBEX5020M") == false)
            {
                query_remote_cmd(new string(Module1.lora_conf_remote_lock), (ushort)to);                
            }


            // The setup runs in this order: setup_cert_fuota_params with 9, clear link messages,
            // start the link, send the certification item command with its setup time, then pause
            // 5000 ms before polling.
            setup_cert_fuota_params(9, to);
            query_remote_cmd("EXEC:LINK:MSG_RESET", (ushort)to);
            my_bt.Enabled = false;
            send_link_run_cmd();
            // 0x135 is appended as decimal text by ToString, so the command ends in " 309".
            certi_set_cmd_setup_time = 0x135;
            query_remote_cmd(new string(Module1.lora_conf_certi_item) + " " + certi_set_cmd_setup_time.ToString(), 30000);
            System.Threading.Thread.Sleep(5000);
            my_bt.Enabled = true;


            // The flags are checked again here because they can change during the setup commands
            // and the pause. From this point, every abort also sends the certification-stop
            // command.
            if (Module1.gAtest_flag == 0 || Module1.gSkipFlag == 1)
            {
                query_remote_cmd(new string(Module1.lora_conf_certi_stop), (ushort)to);
                goto resume_work;
            }

            link_idx = 1;
            prog_sec = 0;
            int tw243_rev_num = 0, tw243_rev_content = 0;
            read_fuota_reason = "";
            int max_total_packet;

            read_fuota_result = "";
            read_fuota_reason = "";
            read_res = "";
            // Progress is scaled against twice the fragment count. Example: gFuotaNbFrag 50 gives
            // 100, so a reported progress of 30 shows 30 percent.
            max_total_packet = Module1.gFuotaNbFrag * 2;

                // Each pass reads the status. IDLE drains link messages, reads verdict and reason,
                // and leaves the loop. BUSY drains messages and updates the bar. Any other answer
                // just waits Module1.Sleep(1000) and asks again.
                for (; ; )
                {
                    if (Module1.gAtest_flag == 0 || Module1.gSkipFlag == 1)
                    {
                        query_remote_cmd(new string(Module1.lora_conf_certi_stop), (ushort)to);
                        goto resume_work;
                    }

                    read_fuota_result = query_remote_cmd("READ:CERT:STATUS?", (ushort)to);
                    if (read_fuota_result.Contains("IDLE"))
                    {

                    // Drains queued link messages until the unit answers with an empty string or
                    // text containing "NA". Each message is shown with a Module1.Sleep(50) pause,
                    // and the abort check runs before every read.
                    for (; ; )
                    {
                        if (Module1.gAtest_flag == 0 || Module1.gSkipFlag == 1)
                        {
                            query_remote_cmd(new string(Module1.lora_conf_certi_stop), (ushort)to);
                            goto resume_work;
                        }

                        link_ans = "";
                        link_ans = query_remote_cmd(new string(Module1.lora_read_link_msg), (ushort)to);
                        if (link_ans.Equals("") || link_ans.Contains("NA"))
                        {
                            break;
                        }
                        show_link_msg_while_test(link_ans);
                        Module1.Sleep(50);

                    }

                        // read_fuota_result is overwritten with the verdict here, so after the
                        // loop it holds the verdict rather than the status text. Both reads are
                        // followed by 200 ms sleeps.
                        read_fuota_result = query_remote_cmd(new string(Module1.lora_read_certi_verdict), (ushort)to);
                        System.Threading.Thread.Sleep(200);
                        read_fuota_reason = query_remote_cmd(new string(Module1.lora_read_certi_reason), (ushort)to);
                        System.Threading.Thread.Sleep(200);

                        break;
                    }
                    else if (read_fuota_result.Contains("BUSY"))
                    {
                    for (; ; )
                    {
                        if (Module1.gAtest_flag == 0 || Module1.gSkipFlag == 1)
                        {
                            query_remote_cmd(new string(Module1.lora_conf_certi_stop), (ushort)to);
                            goto resume_work;
                        }

                        read_res = "";
                        read_res = query_remote_cmd(new string(Module1.lora_read_link_msg), (ushort)to);
                        if (read_res.Equals("") || read_res.Contains("NA"))
                        {
                            break;
                        }
                        show_link_msg_while_test(read_res);
                        Module1.Sleep(50);

                    }

                        // If int.Parse rejects the progress answer, or max_total_packet is zero,
                        // the exception lands in the empty catch and prog_val keeps its previous
                        // value.
                        try
                        {
                            read_fuota_result = query_remote_cmd("READ:LINK:FRAG_PROGRESS?", (ushort)to);
                            tw243_rev_num = int.Parse(read_fuota_result);
                            prog_val = (tw243_rev_num * 100) / max_total_packet;
                        }
                        catch (Exception ex1)
                        {

                        }
                        // Values above 100 are clamped before reaching the bar. Example: 130
                        // received with a maximum of 100 computes 130 and is shown as 100.
                        if (prog_val <= 100)
                        {
                            tw243_rev_content = prog_val;
                        }
                        else
                        {
                            tw243_rev_content = 100;
                        }
                        PROG_FUOTA.Value = tw243_rev_content;


                    }
                    Module1.Sleep(1000);

                }

                // The current item's elapsed time is copied into both Module1 item-time fields.
                Module1.DORRIBEX_FUOTA_ITEM_TEST_TIME = Module1.gCurrItemElpsTime;
                Module1.DORRIBEX_FUOTA_ITEM_TESTED_TIME = Module1.gCurrItemElpsTime;

                set_mytext_regular(9);

                set_test_finish_time("UTIL_FUOTA_DORRIBEX");

                
                SetText(RTB_SUMMARY, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
                set_mytext_regular(9);
                SetText(RTB_SUMMARY, "\t\t\tVERDICT\t" + read_fuota_result + "\n");
                set_mytext_regular(9);
                SetText(RTB_SUMMARY, "\t\t\tREASON \t" + read_fuota_reason + "\n");
                set_mytext_regular(9);
                SetText(RTB_SUMMARY, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
                set_mytext_regular(9);
                set_mytext_regular(9);
                SetText(RTB_SUMMARY, "\t\t[ELAPSED TIME] " + LB_ELAPSED_TIME_CURR_ITEM.Text + "\n\n\n");



                // The report is saved as RTF under the DUT folder only when the DUT type label
                // contains "END DEVICE". set_pass_fail_text_change runs on RTB_TMP first, so its
                // changes are in the saved file. Any exception from saving is ignored, so
                // resume_work still runs.
                try
                {
                    string rstFile;
                    rstFile = "";
                    if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                    {
                        rstFile = PrjData.DutPath + "\\" + PrjData.DutName + "_FUOTA_RESULT.rtf";
                    }
                Module1.set_pass_fail_text_change(RTB_TMP);
                RTB_TMP.SaveFile(rstFile, RichTextBoxStreamType.RichText);
                }
                catch (Exception my_err)
                {

                }

            // Reached on both completion and abort. It sets the bar to 100, calls
            // FuotaAutoTestComplete, restores the run button image and clears
            // gTimer_stop_mon_flag.
            resume_work:
            {
                PROG_FUOTA.Value = 100;
                FuotaAutoTestComplete();
                system_change_bt_img_to(BT_RUN_FUOTA_DORRIBEX_TEST, 105);
                Module1.gTimer_stop_mon_flag = 0;
            }
        }


 
        
        /// <summary>
        /// Runs the FUOTA certification suite. It reads the serial for the report header, sets the
        /// protocol from the class label, then tries items 1 to 9 in order, running each whose
        /// Module1 check flag is true. A verdict of -1 or a cleared gAtest_flag ends the loop, and
        /// the stop command, timer stop and button re-enable follow either way.
        /// </summary>
        private unsafe void do_util_fuota_cert_auto_win(int to)  // to is Time_Out
        {
            bool is_checked = true;
            int verdict;
            int rv, fr;
            string mystr1 = null;

            // CERTI FUOTA START
            begin_timer_total_test_time();
            set_test_begin_time("UTIL_FUOTA_CERT");
            RTB_SUMMARY.Clear();
            verdict = 0;

            rv = 0;
            fr = 0;
            Module1.gFuotaCertiTestingCnt = 0;

            write_header_text_at_showbox("FUOTA CERTIFICATION TEST REPORT");


            mystr1 = "";
            mystr1 = query_remote_cmd(new string(Module1.lora_read_serial), (ushort)to);
            lora_certi_face_title(mystr1);

            // The class label is upper-cased into the command; for example, a label of "b" sends
            // "CONF:PROTOCOL:B".
            query_remote_cmd("CONF:PROTOCOL:" + LB_CFG_CLASS.Text.ToUpper(), (ushort)to);

                // rv runs from 1 to 9, and fr - 1 maps it to cases 0 to 8. Case n runs item n + 1
                // with group index 0 for items 1-2, 1 for items 3-5, 2 for items 6-7, 3 for item 8
                // and 4 for item 9.
                for (rv = 1; rv < 10; rv++)
                {
                    System.Threading.Thread.Sleep(10);

                    // The flag is checked before each item. gProgRunningFlag is cleared here and
                    // again after the loop.
                    if (Module1.gAtest_flag == 0)
                    {
                        Module1.gProgRunningFlag = 0;
                        break;
                    }

                    fr = rv;

                    switch (fr - 1)
                    {
                        case 0:
                            if (Module1.CERTI_FUOTA_01_01_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(1);
                                verdict = do_certi_fuota_item((ushort)to, 0, 1);

                            }
                            break;
                        case 1:
                            if (Module1.CERTI_FUOTA_01_02_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(2);
                                verdict = do_certi_fuota_item((ushort)to, 0, 2);

                            }
                            break;
                        case 2:
                            if (Module1.CERTI_FUOTA_02_01_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(3);
                                verdict = do_certi_fuota_item((ushort)to, 1, 3);

                            }
                            break;
                        case 3:
                            if (Module1.CERTI_FUOTA_02_02_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(4);
                                verdict = do_certi_fuota_item((ushort)to, 1, 4);

                            }
                            break;
                        case 4:
                            if (Module1.CERTI_FUOTA_02_03_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(5);
                                verdict = do_certi_fuota_item((ushort)to, 1, 5);

                            }
                            break;
                        case 5:
                            if (Module1.CERTI_FUOTA_03_01_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(6);
                                verdict = do_certi_fuota_item((ushort)to, 2, 6);

                            }
                            break;
                        case 6:
                            if (Module1.CERTI_FUOTA_03_02_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(7);
                                verdict = do_certi_fuota_item((ushort)to, 2, 7);

                            }
                            break;
                        case 7:
                            if (Module1.CERTI_FUOTA_04_01_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(8);
                                verdict = do_certi_fuota_item((ushort)to, 3, 8);

                            }
                            break;
                        case 8:
                            if (Module1.CERTI_FUOTA_05_01_CK == is_checked)
                            {
                                setup_fuota_certi_test_params_text(9);
                                verdict = do_certi_fuota_item((ushort)to, 4, 9);

                            }
                            break;


                    }   // end of switch



                    // The tree colouring is refreshed after every pass, including passes where the
                    // item was unchecked.
                    set_certi_tested_tree_color(TREE_CERTI_FT_TC);

                    // A -1 from an item ends the suite. Skipped items leave verdict untouched, and
                    // since -1 breaks at once, it always comes from the item just run.
                    if (verdict == -1) break;


                }   // end of for

            // Teardown runs in this order: certification stop to the unit, total timer stopped,
            // finish time recorded, config group and buttons re-enabled, and gAtest_flag cleared
            // last.
            Module1.gProgRunningFlag = 0;
            query_remote_cmd(new string(Module1.lora_conf_certi_stop), (ushort)to);


            stop_timer_total_test_time();
            set_test_finish_time("UTIL_FUOTA_CERT");
            GRB_FUOTA_CONFIG.Enabled = true;
            Module1.gTimer_stop_mon_flag = 0;
            enable_buttons_after_certi_test();
            save_fuota_test_result();
            Module1.gAtest_flag = 0;
        }

        /// <summary>
        /// Picks a firmware file; the filter offers .bin, .sfb, .txt and all files, with .bin as
        /// the default. On OK with a non-empty name, the path goes to LB_FUOTA_BIN_FNAME, and that
        /// label's text is passed to fuota_open_file_and_ldpc.
        /// </summary>
        private void BT_FUOTA_FILE_OPEN_Click(object sender, EventArgs e)
        {
           
            OpenFileDialog dlg = null;

            close_my_popup();

            dlg = new OpenFileDialog();

            dlg.DefaultExt = "bin";
            dlg.Filter = "bin file(*.bin)|*.bin|sfb files (*.sfb)|*.sfb|Text files (*.txt)|*.txt|All files(*.*)|*.*";
            dlg.Title = "select a binary File";
            if (dlg.ShowDialog() == DialogResult.OK && !dlg.FileName.Equals(""))
            {
                LB_FUOTA_BIN_FNAME.Text = dlg.FileName;
                fuota_open_file_and_ldpc(LB_FUOTA_BIN_FNAME.Text);
            }
        }

        /// <summary>
        /// Re-runs fuota_open_file_and_ldpc on the chosen file whenever the fragment size changes.
        /// Label text of exactly ".bin" means no file is processed.
        /// </summary>
        private void NUM_FUOTA_FRAG_SIZE_ValueChanged(object sender, EventArgs e)
        {
            if (!LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
            {
                fuota_open_file_and_ldpc(LB_FUOTA_BIN_FNAME.Text);
            }
        }
        /// <summary>
        /// Enter passes the key text box to Module1.add_zero_in_TB; other keys do nothing here.
        /// </summary>
        private void TB_GEN_APP_KEY_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(TB_GEN_APP_KEY);
            }
        }
        /// <summary>
        /// Every typed character goes to Module1.check_only_hex with its event args before the
        /// control inserts it.
        /// </summary>
        private void TB_GEN_APP_KEY_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        /// <summary>
        /// Both key release and mouse click refresh LB_KEY_SIZE_FT_AKEY from the text box through
        /// Module1.disp_pos_ato_TEXT.
        /// </summary>
        private void TB_GEN_APP_KEY_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_GEN_APP_KEY, LB_KEY_SIZE_FT_AKEY);
        }
        private void TB_GEN_APP_KEY_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_GEN_APP_KEY, LB_KEY_SIZE_FT_AKEY);
        }
        private void PN_CLOSE_VERSION_INFO_Click(object sender, EventArgs e)
        {
            PN_VERSION_INFO.Visible = false;
        }

        /// <summary>
        /// Hides the version panel, then asks the shell to open the download page with
        /// Process.Start. A failure to launch is ignored.
        /// </summary>
        private void BT_OPEN_UPGRADE_SITE_Click(object sender, EventArgs e)
        {
            PN_VERSION_INFO.Visible = false;
            try
            {
                System.Diagnostics.Process.Start("http://vendor.example/down/01.php");
            }
            catch (Exception my_err)
            {

            }
        }

        /// <summary>
        /// Copies the RF path loss into the certification path-loss control. NumericUpDown.Value
        /// throws for values outside that control's Minimum to Maximum, so its range must cover
        /// this one's.
        /// </summary>
        private void NUM_RF_PATHLOSS_ValueChanged(object sender, EventArgs e)
        {
            decimal tmp = NUM_RF_PATHLOSS.Value;

            NUM_CERTI_PATHLOSS.Value = tmp;

        }

        /// <summary>
        /// Rebuilds the device address with the network ID's low 7 bits in its top 7 bits, keeping
        /// the address's low 25 bits. Example: ID 0x13 and address 00000001 give (0x13 &lt;&lt; 25)
        /// | 1 = 0x26000001, shown as "26000001". The shared flag stops the TextChanged handler
        /// below from writing back, and finally clears the flag even if parsing throws.
        /// </summary>
        private void NUM_PROT_NET_ID_ValueChanged(object sender, EventArgs e)
        {
            if (Module1.gIntNetIDChnaging_Flag == 1) return;
            Module1.gIntNetIDChnaging_Flag = 1;
            try
            {
            uint nwkIDTmp, devAddr;
            uint tmp;
            nwkIDTmp = (uint)NUM_PROT_NET_ID.Value;
            // Convert.ToInt32 with base 16 accepts the 0X prefix and returns eight-digit values
            // above 7FFFFFFF as negative numbers. The uint cast turns these back into the same
            // bits.
            devAddr = (uint)Convert.ToInt32("0X" + TB_KEY_VALUE_DEV_ADDR.Text, 16);
            tmp = ((nwkIDTmp & 0x7F) << 25) | (devAddr & 0x01FFFFFF);
            TB_KEY_VALUE_DEV_ADDR.Text = tmp.ToString("X8");
            }
            finally
            {
                Module1.gIntNetIDChnaging_Flag = 0;
            }
        }

        /// <summary>
        /// Works in the reverse direction: it keeps network ID bits 7 and up (mask 0xFFFF80) and
        /// replaces the low 7 bits with the address's top 7 bits. Example: address 26000001 gives
        /// 0x26000001 &gt;&gt; 25 = 0x13, so an ID of 0 becomes 19. The flag stops this assignment
        /// from re-triggering NUM_PROT_NET_ID_ValueChanged.
        /// </summary>
        private void TB_KEY_VALUE_DEV_ADDR_TextChanged(object sender, EventArgs e)
        {
            if (Module1.gIntNetIDChnaging_Flag == 1) return;
            Module1.gIntNetIDChnaging_Flag = 1;
            try
            {
            uint nwkIDTmp, devAddr;
            decimal dectmp;
            nwkIDTmp = (uint)NUM_PROT_NET_ID.Value;
            devAddr = (uint)Convert.ToInt32("0X" + TB_KEY_VALUE_DEV_ADDR.Text, 16);
            dectmp = (decimal)((nwkIDTmp & 0xFFFF80) | ((devAddr >> 25) & 0x7F));
            NUM_PROT_NET_ID.Value = dectmp;
            }
            finally
            {
                Module1.gIntNetIDChnaging_Flag = 0;
            }
        }

        /// <summary>
        /// Returns without hiding the panel when no project or DUT is set. Otherwise it sends the
        /// frame-counter update only if the unit is connected and the version box reads exactly
        /// 1.1, and hides the panel in either case.
        /// </summary>
        private void BT_SEND_UPDATE_AFCNT_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\")  || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0) return;

            if (Module1.gDORRIBEX5020_IsConnected != 0 && CB_LORAWAN_VER.Text.Equals("1.1"))
            {
                query_remote_cmd("CONF:PROTOCOL:UPDATE_AFCNT " + TB_AFCNT_VAL.Text, 3000);
            }
            PN_AFCNT.Visible = false;
        }

        /// <summary>
        /// Each of the four address fields reapplies the address through system_set_ip on every key
        /// press. KeyPress fires before the typed character reaches the control.
        /// </summary>
        private void NUM_IPA_1_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_2_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_3_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_4_KeyPress(object sender, KeyPressEventArgs e)
        {
            system_set_ip();
        }
        /// <summary>
        /// Stores the beacon frequency for the current region unless gForbid_region_idx is 1.
        /// Unlike the data-rate helpers, these are separate ifs, so a label containing several
        /// codes updates every matching field, and a label with none stores nothing.
        /// </summary>
        private void save_region_Bcon_freq()
        {

            if (Module1.gForbid_region_idx == 1) return;

            if (LB_CFG_REGION.Text.Contains("EU_8"))
            {
                Module1.gBconFreq_EU8 = (double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("EU_4"))
            {
                Module1.gBconFreq_EU4 = (double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("US"))
            {
                Module1.gBconFreq_US = (double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("AU"))
            {
                Module1.gBconFreq_AU = (double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("CN"))
            {
                Module1.gBconFreq_CN = (double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("KR"))
            {
                Module1.gBconFreq_KR = (double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("AS"))
            {
                Module1.gBconFreq_AS = (double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("IN"))
            {
                Module1.gBconFreq_IN = (double)NUM_PROT_BEACON_FREQ.Value;
            }

            if (LB_CFG_REGION.Text.Contains("RU"))
            {
                Module1.gBconFreq_RU = (double)NUM_PROT_BEACON_FREQ.Value;
            }
        }
    }
}
