/*
 * Runs one regional LoRaWAN certification case at a time against the remote instrument and records
 * its outcome. do_cert_item_test drives each case: it marks the case as testing in its tree, sends
 * path loss and the region's parameters through the send_cmd_cert_*_params helpers, starts the
 * link-message run and enters the case number. It then polls status until IDLE while draining link
 * messages, and at the end writes the verdict table, saves the RTF, sums tested time and restores
 * the tree. Every helper re-reads the current certCtrl from get_cur_certctrl(CERT_SELETIVE) and
 * does nothing when it is null. Stopping depends on the shared rwc.gAtest_flag and rwc.gSkipFlag,
 * which the driver checks before each wait.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sends the KR receiver settings (target power, target PER, packet count) from the KR
        /// numeric inputs, but only when items_idx is one of the listed KR cases; any other case
        /// sends nothing.
        /// </summary>
        private void send_cmd_cert_kr_params(int items_idx)
        {
            // Looked up on every call, so the indices compared below always belong to the
            // certification selected right now.
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            if (CUR_CERT.KR_CERTI_05_01 == items_idx    || CUR_CERT.KR_CERTI_05_02 == items_idx || CUR_CERT.KR_CERTI_14_01 == items_idx ||
                CUR_CERT.KR_CERTI_14_02 == items_idx    || CUR_CERT.KR_CERTI_14_03 == items_idx || CUR_CERT.KR_CERTI_14_04 == items_idx ||
                CUR_CERT.KR_CERTI_14_05 == items_idx    || CUR_CERT.KR_CERTI_14_06 == items_idx || CUR_CERT.KR_CERTI_15_01 == items_idx ||
                CUR_CERT.KR_CERTI_15_02 == items_idx    || CUR_CERT.KR_CERTI_15_03 == items_idx || CUR_CERT.KR_CERTI_15_04 == items_idx ||
                CUR_CERT.KR_CERTI_15_05 == items_idx)
            {
                // The three commands always go in the order power, PER, packet count; each
                // argument is decimal.ToString() of the control's Value in the current culture,
                // joined to the command by one space.
                rmt.query_remote_cmd(rmt.lora_conf_certi_tx_pow + " " + NUM_KR_PARAM_RX_TARGET_POW.Value.ToString()); 
                rmt.query_remote_cmd(rmt.lora_conf_certi_per + " " + NUM_KR_PARAM_RX_TARGET_PER.Value.ToString());
                rmt.query_remote_cmd(rmt.lora_conf_certi_num_packet + " " + NUM_KR_PARAM_RX_PACKET_NUM.Value.ToString());
            }
        }

        /// <summary>
        /// Same pattern as the KR helper, limited to the three IN cases and fed from the IN inputs.
        /// </summary>
        private void send_cmd_cert_in_params(int items_idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;
            if (CUR_CERT.IN_CERTI_05_04 == items_idx    || CUR_CERT.IN_CERTI_13_01 == items_idx || CUR_CERT.IN_CERTI_14_01 == items_idx)
            {
                rmt.query_remote_cmd(rmt.lora_conf_certi_tx_pow + " " + NUM_IN_PARAM_RX_TARGET_POW.Value.ToString()); 
                rmt.query_remote_cmd(rmt.lora_conf_certi_per + " " + NUM_IN_PARAM_RX_TARGET_PER.Value.ToString());
                rmt.query_remote_cmd(rmt.lora_conf_certi_num_packet + " " + NUM_IN_PARAM_RX_PACKET_NUM.Value.ToString());
            }
        }
        private void send_cmd_cert_all_params(int items_idto)
        {
            SetText(RTB_SPY, "\n\n >> send_cmd_cert_all_params() : NO action yet << \n\n");
        }

        /// <summary>
        /// Same pattern for the fourteen AS cases, using the AS numeric inputs.
        /// </summary>
        private void send_cmd_cert_as_params(int items_idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            if (CUR_CERT.AS_CERTI_04_01 == items_idx    || CUR_CERT.AS_CERTI_04_02 == items_idx || CUR_CERT.AS_CERTI_16_01 == items_idx ||
                CUR_CERT.AS_CERTI_16_02 == items_idx    || CUR_CERT.AS_CERTI_16_03 == items_idx || CUR_CERT.AS_CERTI_16_04 == items_idx ||
                CUR_CERT.AS_CERTI_16_05 == items_idx    || CUR_CERT.AS_CERTI_17_01 == items_idx || CUR_CERT.AS_CERTI_17_02 == items_idx ||
                CUR_CERT.AS_CERTI_17_03 == items_idx    || CUR_CERT.AS_CERTI_17_04 == items_idx || CUR_CERT.AS_CERTI_17_05 == items_idx ||
                CUR_CERT.AS_CERTI_17_06 == items_idx    || CUR_CERT.AS_CERTI_17_07 == items_idx)
            {
                rmt.query_remote_cmd(rmt.lora_conf_certi_tx_pow + " " + NUM_AS_PARAM_RX_TARGET_POW.Value.ToString()); 
                rmt.query_remote_cmd(rmt.lora_conf_certi_per + " " + NUM_AS_PARAM_RX_TARGET_PER.Value.ToString());
                rmt.query_remote_cmd(rmt.lora_conf_certi_num_packet + " " + NUM_AS_PARAM_RX_PACKET_NUM.Value.ToString());
            }
        }
        /// <summary>
        /// Same pattern for the four EU cases, using the EU numeric inputs.
        /// </summary>
        private void send_cmd_cert_eu_params(int items_idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            if (CUR_CERT.EU_CERTI_04_1c == items_idx    || CUR_CERT.EU_CERTI_05_9a == items_idx || CUR_CERT.EU_CERTI_05_9b == items_idx || CUR_CERT.EU_CERTI_05_9c == items_idx)
            {
                rmt.query_remote_cmd(rmt.lora_conf_certi_tx_pow + " " + NUM_EU_PARAM_RX_TARGET_POW.Value.ToString()); 
                rmt.query_remote_cmd(rmt.lora_conf_certi_per + " " + NUM_EU_PARAM_RX_TARGET_PER.Value.ToString());
                rmt.query_remote_cmd(rmt.lora_conf_certi_num_packet + " " + NUM_EU_PARAM_RX_PACKET_NUM.Value.ToString());
            }
        }

        /// <summary>
        /// US cases get different command sets: receive delay for 02_04 and 08_01, power/PER/packet
        /// count for 03_04, 10_01 and 11_01, and RX1 offset, RX2 data rate and RX2 frequency index
        /// for 07_01. The checks are separate ifs, so every block whose index matches is sent.
        /// </summary>
        private void send_cmd_cert_us_params(int items_idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            if (CUR_CERT.US_CERTI_02_04 == items_idx)   
            {           
                // Uses the control's Text rather than Value, so the delay goes out exactly as the
                // control displays it.
                rmt.query_remote_cmd(rmt.lora_conf_certi_rcv_delay + " " + NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Text);
            }

            if (CUR_CERT.US_CERTI_03_04 == items_idx || CUR_CERT.US_CERTI_10_01 == items_idx    || CUR_CERT.US_CERTI_11_01 == items_idx)
            {
                rmt.query_remote_cmd(rmt.lora_conf_certi_tx_pow + " " + NUM_US_CERTI_PARAM_RX_TARGET_POW.Value.ToString()); 
                rmt.query_remote_cmd(rmt.lora_conf_certi_per + " " + NUM_US_CERTI_PARAM_RX_TARGET_PER.Value.ToString());
                rmt.query_remote_cmd(rmt.lora_conf_certi_num_packet + " " + NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value.ToString()); 
            }

            if (CUR_CERT.US_CERTI_07_01 == items_idx)
            {
                // The three RX window settings are sent in this order; the RX2 data rate comes
                // from the combo box's Text.
                rmt.query_remote_cmd(rmt.lora_conf_certi_rx1_dr_ofs + " " + NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Text); 
                rmt.query_remote_cmd(rmt.lora_conf_certi_rx2_dr + " " + CB_US_CERTI_PARAM_07_01_RX2_DR.Text);
                rmt.query_remote_cmd(rmt.lora_conf_certi_rx2_freq_idx + " " + NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Text);
            }

            if (CUR_CERT.US_CERTI_08_01 == items_idx)
            {
                rmt.query_remote_cmd(rmt.lora_conf_certi_rcv_delay + " " + NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Text);
            }
        }

        /// <summary>
        /// Sends the per-case power SK_CERTI_17_TARGET_POW[idx] with the shared PER and packet
        /// count; send_cmd_cert_sk_params passes idx 0 to 5, and an idx outside the array makes the
        /// indexer throw.
        /// </summary>
        private void send_sk_cert_18_cmd(int idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            rmt.query_remote_cmd(rmt.lora_conf_certi_tx_pow + " " + CUR_CERT.SK_CERTI_17_TARGET_POW[idx].ToString());
            rmt.query_remote_cmd(rmt.lora_conf_certi_per + " " + CUR_CERT.SK_CERTI_17_TARGET_PER.ToString());
            rmt.query_remote_cmd(rmt.lora_conf_certi_num_packet + " " + CUR_CERT.SK_CERTI_17_PACKET_NUM.ToString());
        }

        /// <summary>
        /// Same as the helper above but reads the SK_CERTI_18 power array, PER and packet count.
        /// </summary>
        private void send_sk_cert_19_cmd(int idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            rmt.query_remote_cmd(rmt.lora_conf_certi_tx_pow + " " + CUR_CERT.SK_CERTI_18_TARGET_POW[idx].ToString());
            rmt.query_remote_cmd(rmt.lora_conf_certi_per + " " + CUR_CERT.SK_CERTI_18_TARGET_PER.ToString());
            rmt.query_remote_cmd(rmt.lora_conf_certi_num_packet + " " + CUR_CERT.SK_CERTI_18_PACKET_NUM.ToString());
        }
        /// <summary>
        /// Sends a minimum and maximum power criterion for case idx (0 to 6 from the caller), taken
        /// from SK_CERTI_POW_MIN and SK_CERTI_POW_MAX at the same index.
        /// </summary>
        private void send_sk_cert_20_cmd(int idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            rmt.query_remote_cmd(rmt.lora_conf_certi_cri_min_pow + " " + CUR_CERT.SK_CERTI_POW_MIN[idx].ToString());
            rmt.query_remote_cmd(rmt.lora_conf_certi_cri_max_pow + " " + CUR_CERT.SK_CERTI_POW_MAX[idx].ToString());
        }

        /// <summary>
        /// The outer test only filters out cases that take no SK parameters. Inside it, one if/else
        /// chain serves the SKT_CERTI_18_xx and 19_xx cases and a second chain serves 20_xx,
        /// mapping suffix 01..07 to array index 0..6. For example, SKT_CERTI_19_03 calls
        /// send_sk_cert_19_cmd(2) and then sends lora_conf_certi_rx2_dr2.
        /// </summary>
        private void send_cmd_cert_sk_params(int items_idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            // SK_18 : RND_PL
            if (CUR_CERT.SKT_CERTI_18_01 == items_idx || CUR_CERT.SKT_CERTI_18_02 == items_idx || CUR_CERT.SKT_CERTI_18_03 == items_idx ||
                 CUR_CERT.SKT_CERTI_18_04 == items_idx || CUR_CERT.SKT_CERTI_18_05 == items_idx || CUR_CERT.SKT_CERTI_18_06 == items_idx ||

                // SK_19 RND_PL_2
                CUR_CERT.SKT_CERTI_19_01 == items_idx || CUR_CERT.SKT_CERTI_19_02 == items_idx || CUR_CERT.SKT_CERTI_19_03 == items_idx ||
                CUR_CERT.SKT_CERTI_19_04 == items_idx || CUR_CERT.SKT_CERTI_19_05 == items_idx || CUR_CERT.SKT_CERTI_19_06 == items_idx ||
                // SK_20 RND_PL_3
                CUR_CERT.SKT_CERTI_20_01 == items_idx   || CUR_CERT.SKT_CERTI_20_02 == items_idx || CUR_CERT.SKT_CERTI_20_03 == items_idx ||
                CUR_CERT.SKT_CERTI_20_04 == items_idx   || CUR_CERT.SKT_CERTI_20_05 == items_idx || CUR_CERT.SKT_CERTI_20_06 == items_idx ||
                CUR_CERT.SKT_CERTI_20_07 == items_idx)
            {
                // 인증 조건 공동 설정
                if (CUR_CERT.SKT_CERTI_18_01 == items_idx)
                {
                    send_sk_cert_18_cmd(0);
                }
                else if (CUR_CERT.SKT_CERTI_18_02 == items_idx)
                {
                    send_sk_cert_18_cmd(1);
                }
                else if (CUR_CERT.SKT_CERTI_18_03 == items_idx)
                {
                    send_sk_cert_18_cmd(2);
                }
                else if (CUR_CERT.SKT_CERTI_18_04 == items_idx)
                {
                    send_sk_cert_18_cmd(3);
                }
                else if (CUR_CERT.SKT_CERTI_18_05 == items_idx)
                {
                    send_sk_cert_18_cmd(4);
                }
                else if (CUR_CERT.SKT_CERTI_18_06 == items_idx)
                {
                    send_sk_cert_18_cmd(5);
                }
                else if (CUR_CERT.SKT_CERTI_19_01 == items_idx)
                {
                    send_sk_cert_19_cmd(0);
                    // 19_xx cases also select the RX2 data rate whose number equals the array
                    // index, sent after the power/PER/packet commands.
                    rmt.query_remote_cmd(rmt.lora_conf_certi_rx2_dr0);
                }
                else if (CUR_CERT.SKT_CERTI_19_02 == items_idx)
                {
                    send_sk_cert_19_cmd(1);
                    rmt.query_remote_cmd(rmt.lora_conf_certi_rx2_dr1);
                }
                else if (CUR_CERT.SKT_CERTI_19_03 == items_idx)
                {
                    send_sk_cert_19_cmd(2);
                    rmt.query_remote_cmd(rmt.lora_conf_certi_rx2_dr2);
                }
                else if (CUR_CERT.SKT_CERTI_19_04 == items_idx)
                {
                    send_sk_cert_19_cmd(3);
                    rmt.query_remote_cmd(rmt.lora_conf_certi_rx2_dr3);
                }
                else if (CUR_CERT.SKT_CERTI_19_05 == items_idx)
                {
                    send_sk_cert_19_cmd(4);
                    rmt.query_remote_cmd(rmt.lora_conf_certi_rx2_dr4);
                }
                else if (CUR_CERT.SKT_CERTI_19_06 == items_idx)
                {
                    send_sk_cert_19_cmd(5);
                    rmt.query_remote_cmd(rmt.lora_conf_certi_rx2_dr5);
                }


                // A separate if chain that is evaluated even after an 18 or 19 match; it acts only
                // when items_idx equals a 20_xx index.
                if (CUR_CERT.SKT_CERTI_20_01 == items_idx)
                {
                    send_sk_cert_20_cmd(0);
                }
                else if (CUR_CERT.SKT_CERTI_20_02 == items_idx)
                {
                    send_sk_cert_20_cmd(1);
                }
                else if (CUR_CERT.SKT_CERTI_20_03 == items_idx)
                {
                    send_sk_cert_20_cmd(2);
                }
                else if (CUR_CERT.SKT_CERTI_20_04 == items_idx)
                {
                    send_sk_cert_20_cmd(3);
                }
                else if (CUR_CERT.SKT_CERTI_20_05 == items_idx)
                {
                    send_sk_cert_20_cmd(4);
                }
                else if (CUR_CERT.SKT_CERTI_20_06 == items_idx)
                {
                    send_sk_cert_20_cmd(5);
                }
                else if (CUR_CERT.SKT_CERTI_20_07 == items_idx)
                {
                    send_sk_cert_20_cmd(6);
                }
            }
        }
        // 공통 베리딕 표시 함수
        private void write_certi_test_verdic_table(string CERTI_VERDICT, string CERTI_REASON)
        {
            // div
            set_mytext_bcolor(Color.White); mySetRtbFont(Color.Black);
            // Appends a verdict block to richTextBox1 under the RPT_N_TMP report: a blank line,
            // the [TEST RESULT] header and rule, the colored verdict, the reason unless it is
            // exactly NONE, a second rule and the elapsed time. Every line is preceded by
            // set_mytext_head(9) and indented with rwc.REPORT_INDENT.
            set_mytext_head(9);
            myAddText(richTextBox1, RPT_N_TMP, "\n");

            set_mytext_head(9); myAddText(richTextBox1, RPT_N_TMP, rwc.REPORT_INDENT + "[TEST RESULT]" + "\n");
            set_mytext_head(9); myAddText(richTextBox1, RPT_N_TMP, rwc.REPORT_INDENT + "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n");
            set_mytext_head(9); myAddText(richTextBox1, RPT_N_TMP, rwc.REPORT_INDENT + "\t[VERDICT]" + "\n" + rwc.REPORT_INDENT + "\t\t");

            // PASS is tested first, so a verdict containing both words is drawn blue; an empty
            // verdict or one with neither word is drawn black.
            if (CERTI_VERDICT.Contains("PASS"))
            {
                set_myRtbText_fcolor(Color.Blue); myAddText(richTextBox1, RPT_N_TMP, CERTI_VERDICT + "\n");
            }
            else if (CERTI_VERDICT.Contains("FAIL"))
            {
                set_myRtbText_fcolor(Color.Red); myAddText(richTextBox1, RPT_N_TMP, CERTI_VERDICT + "\n");
            }
            else
            {
                set_myRtbText_fcolor(RPT_N_TMP, Color.Black); myAddText(richTextBox1, RPT_N_TMP, CERTI_VERDICT + "\n");
            }
            // Resets the text color so the reason and footer lines are not drawn in the verdict
            // color.
            set_myRtbText_fcolor(RPT_N_TMP, Color.Black);

            // Equals is ordinal and case-sensitive, so only the exact string NONE hides the
            // reason; an empty reason, which several do_cert_item_test paths produce, still prints
            // a [REASON] heading over a blank line.
            if (!CERTI_REASON.Equals("NONE"))
            {
                set_mytext_head(9); myAddText(richTextBox1, RPT_N_TMP, rwc.REPORT_INDENT + "\t[REASON]" + "\n");
                set_mytext_head(9); myAddText(richTextBox1, RPT_N_TMP, rwc.REPORT_INDENT + "\t\t" + CERTI_REASON + "\n");
            }

            set_mytext_bcolor(Color.White); mySetRtbFont(Color.Black);
            set_mytext_head(9); myAddText(richTextBox1, RPT_N_TMP, rwc.REPORT_INDENT + "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━" + "\n");
            // The elapsed time is the label's text at the moment the table is written.
            set_mytext_head(9); myAddText(richTextBox1, RPT_N_TMP, rwc.REPORT_INDENT + "\t[ELAPSED TIME] " + LB_ELAPSED_TIME_CURR_ITEM.Text + "\n\n\n\n\n");
            set_mytext_head(9);
        }

        /// <summary>
        /// Recomputes CUR_CERT.TestDoneTime from scratch as the sum of ItemTestedTime over every
        /// item whose result is not TESTED_NO; index 0 is skipped and the loop stops before
        /// num_cert_items. For example, results PASS, TESTED_NO, FAIL at indices 1 to 3 with times
        /// 10, 20, 30 give 40.
        /// </summary>
        private void get_cert_calc_tested_time()
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            int i;

            // Reset first so that calling this after every case never double-counts.
            CUR_CERT.TestDoneTime = 0;
            for (i = 1; i < CUR_CERT.num_cert_items; i++)
            {
                if (CUR_CERT.TestResult[i] != TESTED_NO)
                {
                    CUR_CERT.TestDoneTime += CUR_CERT.ItemTestedTime[i];
                }
            }
        }
        /// <summary>
        /// Runs the case items_idx from start to end and returns 0, or returns -1 only when there
        /// is no current certification. The per-case arrays test_item_time, esti_item_time,
        /// tested_item_str and TestResult are all indexed by items_idx. CertTree decides which
        /// regional parameter helper runs, while CUR_CERT.Tree decides how the tree is marked.
        /// </summary>
        private int do_cert_item_test(
            int CERT_IDX, int[] test_item_time, int[] esti_item_time, string[] tested_item_str, int testing_cnt, int total_num,
            Label TestingIdxLabel, int[,] cert_sub_idx, TreeView CertTree, int[] TestResult, int NUM_TIEM_MAX, Button RunBtn,
            int CERT_ITEM_OFS, int title_index, int items_idx
            )
        {
            // Set before the null check, so rwc.doc_idx changes even when the method returns -1.
            rwc.doc_idx = items_idx;
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return -1;

            // Arms the run flag; every later check treats gAtest_flag 0 or gSkipFlag 1 as a
            // request to end this case.
            rwc.gAtest_flag = 1;
            // test_cond_wait_time starts at 30, but the polling loop overwrites it with 10000
            // before reading it.
            int i = 0, test_cond_wait_time = 30, all_item_pass_result = 0, retx_index;
            bool test_stopped = false;
            string tmp_str = "", CERTI_STATUS = "", CERTI_VERDICT = "", CERTI_REASON = "";

            // An out-of-range items_idx throws here and is swallowed, leaving rwc.gCurrItemEstTime
            // at its previous value for UpdateEstTimeInfo.
            try { rwc.gCurrItemEstTime = esti_item_time[items_idx]; myDebug_msg("do_cert_item_test() esti_item_time = " + esti_item_time[items_idx].ToString()); }
            catch (Exception) { };

            begin_timer_Curr_item_test_time();
            UpdateEstTimeInfo();
            // Both report boxes are emptied so they hold only this case's output.
            SetText(RTB_TMP, "");
            SetText(richTextBox1, "");

            // APP PACK - GROUP SUPPORT 설정
            if (CUR_CERT == myCertRgApack)
            {
                // Only the APP PACK certification gets the multiple-group setting, taken from
                // CK_APP_PACK_MULTI_GRP before any other command is sent.
                if (CK_APP_PACK_MULTI_GRP.Checked) { rmt.query_remote_cmd("CONF:CERT:SUPPORT_MULTIPLE_GROUP ON"); }
                else { rmt.query_remote_cmd("CONF:CERT:SUPPORT_MULTIPLE_GROUP OFF"); }
            }

            set_test_proc_percent(testing_cnt, total_num);
            // testing_cnt is zero-based, so testing_cnt 2 of total_num 10 shows "Testing:3/10".
            SetText(TestingIdxLabel, "Testing:" + (testing_cnt + 1).ToString() + '/' + total_num.ToString());

            // These trees list cases by short name, so the case node is found by its text under
            // Nodes[0]; all other trees are marked through CUR_CERT's own index-based method.
            if ((CUR_CERT.Tree == TREE_CERTI_EU_TC || CUR_CERT.Tree == TREE_CERTI_ALL_TC  || CUR_CERT.Tree == TREE_CERTI_ReTX_TC ||
                CUR_CERT.Tree == TREE_CERTI_SIMIL_TC || CUR_CERT.Tree == TREE_CERTI_APACK_TC || CUR_CERT.Tree == TREE_CERTI_EDUR_TC ||
                CUR_CERT.Tree == TREE_CERTI_CLS_B_TC || CUR_CERT.Tree == TREE_CERTI_CLS_C_TC)
                )
            {
                if (CertTree == TREE_CERTI_EU_TC)
                {
                    set_eu_certi_testing_str_text_n_color(CUR_CERT.Tree.Nodes[0], CUR_CERT.test_item_short_str[items_idx]);
                }
                else
                {
                    set_eu_certi_testing_str_text_n_color(CUR_CERT.Tree.Nodes[0], CUR_CERT.test_item_short_str[items_idx]);
                }
            }
            else
            {
                CUR_CERT.set_tested_item_certi_testing(items_idx);
            }

            set_header_text_link_msg(CERT_IDX, title_index, items_idx);
            // Cleared before the run so that a stop at any point leaves no stale result or time
            // from an earlier attempt.
            TestResult[items_idx] = ((int)TESTED_NO); test_item_time[items_idx] = 0;
            if (CK_SEND_CMD_2_DUT_CERTI.Checked)
                send_dut_ctrl_cmd_if_need();

            // gSkipFlag is not reset on entry, so if it is still set here the case is recorded as
            // NOT_TESTED and no command reaches the instrument.
            if (0 == rwc.gAtest_flag || 1 == rwc.gSkipFlag)
            {
                TestResult[items_idx] = ((int)NOT_TESTED);
            }
            else
            {
                // LoRaWAN Path loss 설정
                rmt.query_remote_cmd(rmt.lora_conf_rf_path_loss + " " + NUM_CERTI_PATHLOSS.Value.ToString());

                // LoRaWAN 인증 시나리오의 파라메터 설정
                if ((CertTree == TREE_CERTI_EU_TC)) { send_cmd_cert_eu_params(items_idx); }
                else if ((CertTree == TREE_CERTI_US_TC)) { send_cmd_cert_us_params(items_idx); }
                else if ((CertTree == TREE_CERTI_AS_TC)) { send_cmd_cert_as_params(items_idx); }
                else if ((CertTree == TREE_CERTI_SK_TC)) { send_cmd_cert_sk_params(items_idx); }
                else if ((CertTree == TREE_CERTI_KR_TC)) { send_cmd_cert_kr_params(items_idx); }
                else if ((CertTree == TREE_CERTI_IN_TC)) { send_cmd_cert_in_params(items_idx); }
                else if (CertTree == TREE_CERTI_FT_TC) { send_cmd_cert_fuota_params(items_idx); }

                // 인증 시작
                rmt.query_remote_cmd(rmt.lora_exec_link_msg_start);
                // Three seconds pass between lora_exec_link_msg_start and the case number. Only
                // the helper matching CertTree ran before the start, so trees outside the list,
                // such as ALL or ReTX, send path loss alone.
                Thread.Sleep(3000);

                // 인증 번호 입력
                rwc.Dlg_Enable(RunBtn, false);
                // The number sent is the case index plus the certification's offset; for example,
                // items_idx 5 with CERT_ITEM_OFS 100 sends "105". RunBtn is disabled only while
                // send_cert_num_cmd runs.
                send_cert_num_cmd((items_idx + CERT_ITEM_OFS).ToString());
                rwc.Dlg_Enable(RunBtn, true);

                // certi 번호 입력 성공시 dut 제어 커맨드 전송
                send_dut_ctrl_cmd_if_need();  // DUT control if need...
                // The DUT call just above ignores CK_SEND_CMD_2_DUT_CERTI, unlike the call made
                // before the run.
                Thread.Sleep(100);

                // A stop during the start sequence records NOT_TESTED, whereas a stop once polling
                // has begun records TESTED_FAIL.
                if (0 == rwc.gAtest_flag || 1 == rwc.gSkipFlag)
                {
                    TestResult[items_idx] = ((int)NOT_TESTED);
                }
                else
                {
                    // retx_index is set to 0 and never changed (the loop increments i), so a
                    // verdict that is neither PASS nor FAIL also breaks out at the retx_index == 0
                    // branch, and the loop always makes exactly one pass.
                    for (retx_index = 0; ; i++)
                    {
                        // This allows 10000 polls before giving up. Each pass sleeps at least 1.2
                        // s, so the limit is roughly 3.3 hours plus query and drain time.
                        test_cond_wait_time = 10000;

                        if (0 == rwc.gAtest_flag || 1 == rwc.gSkipFlag)
                        {
                            TestResult[items_idx] = ((int)TESTED_FAIL); test_stopped = true; break;
                        }

                        while (true)
                        {
                            // 인증 번호 입력해도 바로 나오지 않아 
                            // 다음 link msg 가 나올때까지 retry 유도함 
                            get_rx_gain_stat();

                            if (0 == rwc.gAtest_flag || 1 == rwc.gSkipFlag)
                            {
                                TestResult[items_idx] = ((int)TESTED_FAIL); test_stopped = true; break;
                            }

                            // Status is polled on every pass; the branches below look only at
                            // whether the reply contains IDLE or BUSY.
                            CERTI_STATUS = rmt.query_remote_cmd(rmt.lora_read_certi_status);


                            Thread.Sleep(200);

                            // An empty reply becomes "NA", which matches neither IDLE nor BUSY, so
                            // that pass only counts down and waits.
                            tmp_str = ((CERTI_STATUS.Length > 0) ? CERTI_STATUS : ""); tmp_str = ((0 == tmp_str.Length) ? "NA" : tmp_str);
                            // IDLE is checked before BUSY and means the run is over: the verdict
                            // and reason are read and the status loop ends.
                            if (tmp_str.Contains("IDLE"))
                            {
                                if (CERT_IDX == CERT_SK_TEST_IDX)
                                {
                                    // Any exception in the SK branch is swallowed, leaving
                                    // CERTI_VERDICT as it was (empty unless already set), which
                                    // get_verdic_value scores as -1.
                                    try
                                    {
                                        // skt 인증 시 자동 FAIL 하지 않고 사용자 선택하도록 수정
                                        if (CUR_CERT.SKT_CERTI_21_01 == items_idx || CUR_CERT.SKT_CERTI_22_01 == items_idx ||
                                            CUR_CERT.SKT_CERTI_23_01 == items_idx || CUR_CERT.SKT_CERTI_24_01 == items_idx ||
                                            CUR_CERT.SKT_CERTI_25_01 == items_idx || CUR_CERT.SKT_CERTI_26_01 == items_idx ||
                                            CUR_CERT.SKT_CERTI_27_01 == items_idx)
                                        {
                                            // For SKT cases 21_01 to 27_01 the operator decides
                                            // instead of the instrument: Yes gives PASS, No gives
                                            // FAIL, and the reason is left empty.
                                            DialogResult dlgPassFail = DialogResult.No;

                                            dlgPassFail = MessageBox.Show(
                                                    "     PASS? ", "VERDICT",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                            if (DialogResult.Yes == dlgPassFail) { CERTI_VERDICT = "PASS"; }
                                            else { CERTI_VERDICT = "FAIL"; }

                                            CERTI_REASON = "";
                                        }
                                        else
                                        {
                                            // Testing Done으로 변경되면 그동안의 결과 값 받아옴...
                                            CERTI_VERDICT = rmt.query_remote_cmd(rmt.lora_read_certi_verdict);

                                            // SK cases at or after SKT_CERTI_18_01 always read the
                                            // reason; earlier SK cases read it only when the
                                            // verdict lacks PASS and otherwise leave it empty.
                                            if (items_idx >= CUR_CERT.SKT_CERTI_18_01) { CERTI_REASON = rmt.query_remote_cmd(rmt.lora_read_certi_reason); }
                                            else { CERTI_REASON = ((!CERTI_VERDICT.Contains("PASS")) ? rmt.query_remote_cmd(rmt.lora_read_certi_reason) : ""); }
                                        }

                                        Thread.Sleep(200);
                                    }
                                    catch (Exception) { };
                                }
                                else
                                {
                                    // Testing Done으로 바로 표시되고, 그동안의 결과 값 받아옴...
                                    CERTI_VERDICT = rmt.query_remote_cmd(rmt.lora_read_certi_verdict); CERTI_REASON = rmt.query_remote_cmd(rmt.lora_read_certi_reason);
                                    Thread.Sleep(200);
                                }
                                // Leaves the status loop directly, skipping the stop check, the
                                // countdown and the 1 s sleep below.
                                break;
                            }
                            else if (tmp_str.Contains("BUSY"))
                            {
                                // App Pack 인증 2010xx 시나리오를 위해 계속 링크 메세지 조회해서 보여주기.
                                while (true)
                                {
                                    if (0 == rwc.gAtest_flag || 1 == rwc.gSkipFlag)
                                    {
                                        TestResult[items_idx] = ((int)TESTED_FAIL); test_stopped = true; break;
                                    }
                                    string str_2 = "";
                                    // While the status is BUSY, link messages are shown every 500
                                    // ms until a reply is empty or contains the substring NA
                                    // anywhere; then the status is polled again.
                                    str_2 = rmt.query_remote_cmd(rmt.lora_read_link_msg);
                                    if (str_2.Equals("") || str_2.Contains("NA")) break;

                                    // UI에 보여주기
                                    show_link_msg_while_test(str_2); Thread.Sleep(500);
                                }
                                // A stop seen inside the drain must also end the status loop,
                                // because the inner break only leaves the drain.
                                if (test_stopped) break;

                                if (CK_SEND_CMD_2_DUT_CERTI.Checked)
                                    send_dut_ctrl_cmd_if_need();  // DUT control if need...
                            }

                            if (0 == rwc.gAtest_flag || 1 == rwc.gSkipFlag)
                            {
                                TestResult[items_idx] = ((int)TESTED_FAIL); test_stopped = true; break;
                            }

                            // Post-decrement makes the test true on the pass where the counter was
                            // already 0, i.e. the 10001st pass. A timeout sets gSkipFlag, which
                            // the end of the method then handles like a stop.
                            if (test_cond_wait_time-- == 0)
                            {
                                SetText(TB_STATUS, "NO response\n"); rwc.gSkipFlag = 1;
                                test_stopped = true;
                                break;
                            }

                            Thread.Sleep(1000);
                        }
                        // Needed because the break inside the status loop only leaves that loop.
                        if (test_stopped) break;

                        // 남아 있는 링크 메세지 마무리 조회
                        while (true)
                        {
                            if (0 == rwc.gAtest_flag || 1 == rwc.gSkipFlag)
                            {
                                TestResult[items_idx] = ((int)TESTED_FAIL); test_stopped = true; break;
                            }
                            string str_1 = "";
                            // The final drain shows link messages still queued after IDLE, using
                            // the same empty-or-NA end rule.
                            str_1 = rmt.query_remote_cmd(rmt.lora_read_link_msg);
                            if (str_1.Equals("") || str_1.Contains("NA")) break;

                            // UI에 보여주기
                            show_link_msg_while_test(str_1); Thread.Sleep(500);
                        }
                        if (test_stopped) break;

                        // get_verdic_value gives 1 only for a verdict containing PASS and -1 for
                        // anything else, including an empty verdict.
                        all_item_pass_result = get_verdic_value(CERTI_VERDICT);
                        if (all_item_pass_result == TESTED_PASS)
                        {
                            break;
                        }
                        else if (all_item_pass_result == TESTED_FAIL)
                        {
                            break;
                        }
                        else if (retx_index == 0) // retx 인증 의 경우 ... 
                        {
                            break;
                        }

                        Thread.Sleep(10);
                    }

                    // Only a case that reached IDLE gets a verdict table; stopped or timed-out
                    // cases get none. TestResult takes the raw 1 or -1 here and is normalized
                    // further down.
                    if (!test_stopped)
                    {
                        TestResult[items_idx] = all_item_pass_result;

                        write_certi_test_verdic_table(CERTI_VERDICT, CERTI_REASON);
                    }
                }
            }

            // 규제인증 테스트 완료 후 LoRa WAN 키 정보를 갱신
            get_lorawan_keys();

            // Elapsed time goes into both the caller's array and the certification's
            // ItemTestedTime, which get_cert_calc_tested_time sums.
            test_item_time[items_idx] = rwc.gCurrItemElpsTime; CUR_CERT.ItemTestedTime[items_idx] = rwc.gCurrItemElpsTime;

            // Done 된 항목에 대해서만 누적되도록 수정
            rwc.LORA_TEST_DONE_FLAG[CERT_IDX] = ((1 == rwc.gSkipFlag) ? (rwc.LORA_TEST_DONE_FLAG[CERT_IDX] | TESTED) : ((rwc.LORA_TEST_DONE_FLAG[CERT_IDX] | TESTED)));

            // Both arms of the ternary above OR in TESTED, so the done flag gets that bit whether
            // or not the case was skipped. A stop or timeout is scored TESTED_FAIL, and gSkipFlag
            // is cleared so the next call does not find it set and record NOT_TESTED.
            if (0 == rwc.gAtest_flag || 1 == rwc.gSkipFlag)
            {
                TestResult[items_idx] = ((int)TESTED_FAIL); rwc.gSkipFlag = 0;
                get_cert_calc_tested_time();
                try
                {
                    // The file path is DutPath, a backslash, then DutName, an underscore,
                    // tested_item_str[items_idx] and ".rtf"; for example, DutName A with item name
                    // X gives A_X.rtf inside DutPath.
                    string strfilename = PrjData.DutPath + @"\" + (PrjData.DutName + @"_" + tested_item_str[items_idx] + ".rtf");
                    RTB_TMP.SaveFile(strfilename, RichTextBoxStreamType.RichText);
                }
                catch (Exception)
                {
                    MessageBox.Show("do_cert_item_test() fail to save rtf result file");
                }
            }
            else
            {
                // all_item_pass_result is 1 only for a PASS verdict, so every other outcome,
                // including no verdict, ends as TESTED_FAIL; save errors on this path show a
                // message.
                if (all_item_pass_result == 1) { TestResult[items_idx] = TESTED_PASS; }
                else { TestResult[items_idx] = TESTED_FAIL; }
                get_cert_calc_tested_time();
                try
                {
                    string strfilename = PrjData.DutPath + @"\" + (PrjData.DutName + @"_" + tested_item_str[items_idx] + ".rtf");
                    RTB_TMP.SaveFile(strfilename, RichTextBoxStreamType.RichText);
                }
                catch (Exception)
                {
                    MessageBox.Show("do_cert_item_test() fail to save rtf result file");
                }
            }

            // The tree is restored the same way it was marked at the start: name-matched trees
            // drop the " - Testing" suffix, and indexed trees get their text and color through
            // cert_sub_idx. The condition reads CUR_CERT.Tree, but the removal walks CertTree.
            if ((CUR_CERT.Tree == TREE_CERTI_EU_TC || CUR_CERT.Tree == TREE_CERTI_ALL_TC || CUR_CERT.Tree == TREE_CERTI_ReTX_TC ||
                CUR_CERT.Tree == TREE_CERTI_SIMIL_TC || CUR_CERT.Tree == TREE_CERTI_APACK_TC || CUR_CERT.Tree == TREE_CERTI_EDUR_TC ||
                CUR_CERT.Tree == TREE_CERTI_CLS_B_TC || CUR_CERT.Tree == TREE_CERTI_CLS_C_TC)
                )
            {
                remove_testing_str_from_certi_item(CertTree.Nodes[0], CUR_CERT.test_item_short_str[items_idx]);
            }
            else
            {
                return_certi_tested_item_text_n_color(CertTree, cert_sub_idx, NUM_TIEM_MAX, items_idx, TestResult[items_idx]);
            }
            CUR_CERT.tested_flag = true;

            // The DUT and project INI files are written after every case, stopped ones included.
            save_ini_dut(PrjData.DutIniName, "CERT");
            save_ini_prj(PrjData.PrjIniName);

            // APP PACK and EDUR color their tree with all three flags true; other certifications
            // pass the ADR and OPT DR check boxes and false.
            if (CUR_CERT == myCertRgApack || CUR_CERT == myCertRgEdur)
            {
                CUR_CERT.set_certi_tested_tree_color(GetText(CB_LORAWAN_VER), GetText(CB_LORA_REGION), GetText(CB_OTAA_ABP), true, true, true);
            }
            else
            {
                CUR_CERT.set_certi_tested_tree_color(GetText(CB_LORAWAN_VER), GetText(CB_LORA_REGION), GetText(CB_OTAA_ABP), CK_CERT_ADR.Checked, CK_CERT_OPT_DR.Checked, false);
            }


            // The timer is stopped only on this final path; the -1 early return happens before the
            // timer is started.
            stop_timer_Curr_item_test_time(); // 2023.02.17 최대값 방지...
            return (0);
        }
        /// <summary>
        /// Walks the subtree depth-first; every node whose name or text contains testedItem as a
        /// substring is turned black and loses " - Testing". Because the match is a substring, an
        /// item such as TC1 also matches TC10. The two Replace("  ", " ") calls shrink up to four
        /// spaces to one, e.g. "A    B" becomes "A B".
        /// </summary>
        private void remove_testing_str_from_certi_item(TreeNode treeNode, string testedItem)
        {
            System.Collections.IEnumerator eNode = treeNode.Nodes.GetEnumerator();
            while (eNode.MoveNext())
            {
                TreeNode ctrl = (TreeNode)eNode.Current;
                if ((GetNdName(ctrl).Contains(testedItem)) || (GetNdText(ctrl).Contains(testedItem)))
                {
                    myDebug_msg("remove_testing_str_from_certi_item() " + GetNdText(ctrl));
                    ctrl.ForeColor = Color.Black;
                    SetNdText(ctrl.TreeView, ctrl, GetNdText(ctrl).Replace(" - Testing", "").Replace("  ", " ").Replace("  ", " "));
                }

                // Recurses into children whether or not the parent matched, so nested cases are
                // cleared too.
                if (ctrl.Nodes.Count > 0)
                {
                    remove_testing_str_from_certi_item(ctrl, testedItem);
                }
            }
        }
        /// <summary>
        /// Maps a result code to its tree color: TESTED_NO black, TESTED_PASS blue, TESTED_FAIL
        /// red, and any other code sky blue.
        /// </summary>
        private Color get_color_ato_result(int result)
        {
            if (result == (int)TESTED_NO)
            {
                return Color.Black;
            }
            else if (result == (int)TESTED_PASS)
            {
                return Color.Blue;
            }
            else if (result == (int)TESTED_FAIL)
            {
                return Color.Red;
            }
            else
            {
                return Color.SkyBlue;
            }
        }

        /// <summary>
        /// n is the one-based case index; row n-1 of item_sub_idx holds the group index under
        /// Nodes[0] and the child index inside that group. For n = 3 the node is
        /// Nodes[0].Nodes[item_sub_idx[2,0]].Nodes[item_sub_idx[2,1]]. An n outside 1..max_item_n
        /// is ignored, and any indexing exception is swallowed, leaving the tree unchanged.
        /// </summary>
        private void return_certi_tested_item_text_n_color(TreeView myTR, int[,] item_sub_idx, int max_item_n, int n, int pass_fail)
        {
            try
            {
                if (n > 0 && n <= max_item_n)
                {
                    // Removes rwc.CERT_TESTING_NOW_STR from the node text before recoloring the
                    // node by its result.
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1, 0]].Nodes[item_sub_idx[n - 1, 1]].Text = myTR.Nodes[0].Nodes[item_sub_idx[n - 1, 0]].Nodes[item_sub_idx[n - 1, 1]].Text.Replace(rwc.CERT_TESTING_NOW_STR, "");
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1, 0]].Nodes[item_sub_idx[n - 1, 1]].ForeColor = get_color_ato_result(pass_fail);
                }

            }
            catch (Exception) { }
        }
        /// <summary>
        /// Returns 1 when the verdict contains PASS and -1 otherwise; the FAIL branch returns the
        /// same -1 as the fallthrough, so empty or unknown verdicts count as failures.
        /// </summary>
        private int get_verdic_value(string CERTI_VERDICT)
        {
            if (CERTI_VERDICT.Contains("PASS"))
            {
                return 1;
            }
            else if (CERTI_VERDICT.Contains("FAIL"))
            {
                return -1;
            }

            return -1;
        }

        /// <summary>
        /// Sends TEST_OPT_DR ON or OFF to match CK_CERT_OPT_DR.
        /// </summary>
        private void set_cert_test_option_dr()
        {
            if (CK_CERT_OPT_DR.Checked)
                rmt.query_remote_cmd("CONF:CERT:TEST_OPT_DR ON");
            else
                rmt.query_remote_cmd("CONF:CERT:TEST_OPT_DR OFF");
        }
        /// <summary>
        /// Dispatches to the setup helper for the current certification's IdNum; the checks are
        /// independent ifs, and an IdNum that matches none of them does nothing.
        /// </summary>
        private void set_cert_regional_test_parameter(int idx)
        {
            certCtrl CUR_CERT = get_cur_certctrl(CERT_SELETIVE);

            if (CUR_CERT == null) return;

            if (CUR_CERT.IdNum == CERTI_ENUM_EU)
            {
                setup_eu_certi_test_params(idx);
            }

            if (CUR_CERT.IdNum == CERTI_ENUM_US)
            {
                setup_us_certi_test_params(idx);
            }

            if (CUR_CERT.IdNum == CERTI_ENUM_AS)
            {
                setup_as_certi_test_params(idx);
            }

            if (CUR_CERT.IdNum == CERTI_ENUM_KR)
            {
                setup_kr_certi_test_params(idx);
            }

            if (CUR_CERT.IdNum == CERTI_ENUM_IN)
            {
                setup_in_certi_test_params(idx);
            }

            if (CUR_CERT.IdNum == CERTI_ENUM_SK)
            {
                setup_sk_certi_test_params(idx);
            }

            if (CUR_CERT.IdNum == CERTI_ENUM_FUOTA)
            {
                setup_fuota_certi_test_params_text(idx);
            }
        }
    }
}
