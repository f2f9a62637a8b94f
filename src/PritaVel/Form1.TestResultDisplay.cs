/*
 * Builds the report shown in the main form's rich text box from per-item result files saved in the
 * project's DUT folder, for either a certification tree or the performance tests.
 * disp_test_result_thrd is the entry point. It blocks re-entry with rwc.gDisp_thread_flag, zeroes
 * the shared elapsed and estimated time totals, then either hands off to the certification
 * renderer or walks the selected performance index range. Each tested item gets its saved .rtf,
 * and each untested one gets a grey title box with a "Not Tested" line. make_title_box,
 * write_header_text_at_showbox and show_per_not_tested_item_notice use RTB_TMP as a staging box
 * whose contents are copied into the target. The other methods handle performance item clicks,
 * channel-mask checkbox values and the zoom shared by the report browser and the text boxes.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Linq;
using CefSharp;
namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Renders the certification report for the selected tree node as RTF. EU and all-region
        /// certificates go to disp_cert_result_in_showbox. Otherwise a level-1 node (a title) lists
        /// every sub-item under it and a level-2 node shows one item. Times go into
        /// rwc.gCurrItemElpsTime and rwc.gCurrItemEstTime, which disp_test_result_thrd zeroes
        /// before calling, so level-1 sums start from zero.
        /// </summary>
        private void disp_cert_result_ato_region_rtf_format()
        {
            myDebug_msg("disp_cert_result_ato_region_rtf_format() start");
            certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);

            // Nothing is drawn when no certificate control matches the current selection.
            if (myCert == null)
                return;

            int node_level = myCert.NodeLevel;
            int[] sub_items = myCert.Sub_items_num;
            int title_index = myCert.Title_idx;
            int[] test_stat = myCert.TestResult;
            int[] tested_time = myCert.ItemTestedTime;
            int[] test_estimate_time = myCert.ItemTestEstiTime;
            string[] item_name_full = myCert.item_name_full_str;
            int certID = myCert.IdNum;
            int node_idx = myCert.NodeIndex;
            int rtb_idx;

            // The title heading is written first, so it heads both the delegated output and the
            // per-item output.
            display_certi_report_result_title(title_index);

            // Prefix shared by every per-item result file; a full path is this plus the item's
            // full name and ".rtf", e.g. DUT name "dev" and item "X" give "<DutPath>\dev_X.rtf".
            string fname = PrjData.DutPath + "\\" + PrjData.DutName + "_";

            myDebug_msg("disp_cert_result_ato_region_rtf_format() ID=" + certID.ToString());
            if ((certID == CERTI_ENUM_EU) || (certID == CERTI_ENUM_ALL))
            {
                myDebug_msg("EU disp_cert_result_ato_region_rtf_format() level=" + node_level.ToString() + " items=" + sub_items[title_index].ToString());
                // These certificates are rendered from the tree's selected node with the short and
                // full item name tables, so the node-level logic below does not apply to them.
                disp_cert_result_in_showbox(richTextBox1, myCert.Tree.SelectedNode, fname, myCert.test_item_short_str, myCert.item_name_full_str, myCert.num_cert_items);
                return;
            }
            else
            {

                myDebug_msg("Else disp_cert_result_ato_region_rtf_format() level=" + node_level.ToString() + "items=" + sub_items[title_index].ToString());

                // A level-1 node is a title, and sub_items[title_index] gives how many items sit
                // under it.
                if (node_level == 1)
                {
                    for (int i = 0; i < sub_items[title_index]; i++)
                    {
                        // Maps the (title, position) pair to the flat index used by TestResult,
                        // both time arrays and item_name_full.
                        rtb_idx = myCert.get_cert_tested_item_index(title_index, i);
                        myDebug_msg("disp_cert_result_ato_region_rtf_format() title_idx=" + title_index.ToString() + " sub=" + i.ToString() + " i=" + rtb_idx.ToString());
                        myDebug_msg("disp_cert_result_ato_region_rtf_format() test_stat=" + test_stat[rtb_idx].ToString());
                        // A tested item adds its stored times to the running totals and inserts
                        // its saved RTF; e.g. two tested sub-items with elapsed times 30 and 45
                        // leave a total of 75.
                        if (test_stat[rtb_idx] != TESTED_NO)
                        {
                            rwc.gCurrItemElpsTime += tested_time[rtb_idx];
                            rwc.gCurrItemEstTime += test_estimate_time[rtb_idx];
                            read_file_copy_rtb(fname + item_name_full[rtb_idx] + ".rtf", richTextBox1);
                            myDebug_msg("disp_cert_result_ato_region_rtf_format() opening" + fname + item_name_full[rtb_idx] + ".rtf");
                        }
                        else
                        {
                            // An untested item gets a grey title box built in RTB_TMP, which is
                            // copied over and followed by an indented "Not Tested" line. The
                            // regular 8.25 pt font is set first so the box starts from a known
                            // style.
                            set_mytext_regular(8.25f);
                            string tmp_str = myCert.get_cert_test_sub_item_str(title_index, i);
                            make_title_box(RTB_TMP, tmp_str);
                            copy_rtf_to_rtf(RTB_TMP, richTextBox1);
                            myAddText(richTextBox1, SHOWBOX_TEXT, rwc.REPORT_INDENT + " : Not Tested" + "\n\n\n");
                            myDebug_msg("disp_cert_result_ato_region_rtf_format() not_tested" + fname + item_name_full[rtb_idx] + ".rtf");
                        }
                    }
                    // The labels show the title-wide sums only after every sub-item has been
                    // processed.
                    SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(rwc.gCurrItemElpsTime));
                    SetText(LB_ESTI_TIME_CURR_ITEM, time_to_string(rwc.gCurrItemEstTime));
                }
                else if (node_level == 2)
                {
                    // A level-2 node is a single item, and NodeIndex is its position under the
                    // title.
                    rtb_idx = myCert.get_cert_tested_item_index(title_index, node_idx);
                    myDebug_msg("disp_cert_result_ato_region_rtf_format() title_idx" + title_index.ToString() + " sub" + node_idx.ToString());

                    if (test_stat[rtb_idx] != TESTED_NO)
                    {
                        // Here the totals are replaced rather than added, so they hold only this
                        // item's times. The labels are left to disp_test_result_thrd, which sets
                        // them after this returns.
                        rwc.gCurrItemElpsTime = tested_time[rtb_idx];
                        rwc.gCurrItemEstTime = test_estimate_time[rtb_idx];
                        read_file_copy_rtb(fname + item_name_full[rtb_idx] + ".rtf", richTextBox1);
                        myDebug_msg("disp_cert_result_ato_region_rtf_format()2 opening" + fname + item_name_full[rtb_idx] + ".rtf");
                    }
                    else
                    {
                        set_mytext_regular(8.25f);
                        string tmp_str = myCert.get_cert_test_sub_item_str(title_index, node_idx);
                        if (certID == CERTI_ENUM_EU)
                        {
                            if (rtb_idx == 9)
                            {
                                richTextBox1.AppendText("\t" + "4.1 Default Setting" + "\n");
                            }
                            if (rtb_idx == 10)
                            {
                                richTextBox1.AppendText("\t" + "4.1.b Encryption" + "\n");
                            }
                            if (rtb_idx == 14)
                            {
                                richTextBox1.AppendText("\t" + "4.1.e Frame Sequence Number" + "\n");
                            }
                            if (rtb_idx == 17)
                            {
                                richTextBox1.AppendText("\t" + "4.2 Confirmed Frames" + "\n");
                            }
                            if (rtb_idx == 28)
                            {
                                richTextBox1.AppendText("\t" + "5.8 LinkADRReq" + "\n");
                            }
                            if (rtb_idx == 30)
                            {
                                richTextBox1.AppendText("\t" + "5.8.c Uplink Channel Management" + "\n");
                            }
                            if (rtb_idx == 36)
                            {
                                richTextBox1.AppendText("\t" + "5.8.f Coimmand Block Channle Management" + "\n");
                            }
                            if (rtb_idx == 38)
                            {
                                richTextBox1.AppendText("\t" + "5.9 RX Window Test" + "\n");
                            }
                            if (rtb_idx == 42)
                            {
                                richTextBox1.AppendText("\t" + "5.9.e Maximum Allowed Payload" + "\n");
                            }
                            if (rtb_idx == 44)
                            {
                                richTextBox1.AppendText("\t" + "5.10 MAC Commands in App-payload" + "\n");
                            }
                        }

                        // The untested item is shown the same way as at level 1: a staged title
                        // box, the copy, then an indented "Not Tested" line.
                        make_title_box(RTB_TMP, tmp_str);
                        copy_rtf_to_rtf(RTB_TMP, richTextBox1);
                        myDebug_msg("disp_cert_result_ato_region_rtf_format()2 not tested " + tmp_str);
                        myAddText(richTextBox1, SHOWBOX_TEXT, rwc.REPORT_INDENT + " : Not Tested" + "\n\n\n");
                    }
                }
            }
        }
        /// <summary>
        /// Builds the saved RTF path for one performance item from the current report selection,
        /// DUT type and device class. It returns an empty string when no branch matches or when
        /// item_idx is at or past the chosen name table's length, so callers can test for "" before
        /// opening a file.
        /// </summary>
        private string get_fname_perf_per_txpow_tested_file(int item_idx)
        {
            string fname = "";

            if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
            {
                // DUT type and class are read from the configuration labels' text. Class B is
                // checked before C and A, so the first matching substring wins.
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        if (item_idx < perf.PERF_TEST_ITEM_B.Length)
                            fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_B[item_idx] + ".rtf";
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        if (item_idx < perf.PERF_TEST_ITEM_C.Length)
                            fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_C[item_idx] + ".rtf";
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        if (item_idx < perf.PERF_TEST_ITEM_A.Length)
                            fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[item_idx] + ".rtf";
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    if (item_idx < perf.PERF_TEST_GW_ITEM.Length)
                        fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_GW_ITEM[item_idx] + ".rtf";
                }
            }
            else if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
            {
                // RX2 reports always take names from the class A table, whatever the DUT type.
                if (item_idx < perf.PERF_TEST_ITEM_A.Length)
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[item_idx] + ".rtf";
            }
            else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
            {
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if (item_idx < perf.PERF_TEST_ITEM_A.Length)
                        fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[item_idx] + ".rtf";
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    // For a gateway power report the bound check uses item_idx, but the name
                    // always comes from the entry at perf.NUM_GW_PER_TEST_ITEM, so every in-range
                    // index yields the same file.
                    if (item_idx < perf.PERF_TEST_GW_ITEM.Length)
                        fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_GW_ITEM[perf.NUM_GW_PER_TEST_ITEM] + ".rtf";
                }
            }

            return fname;
        }
        /// <summary>
        /// Rebuilds the report for the current menu and tab. rwc.gDisp_thread_flag marks a build in
        /// progress: a second call returns at once, and the running call clears the flag and
        /// removes the wait window at the end.
        /// </summary>
        private void disp_test_result_thrd()
        {
            myDebug_msg("disp_test_result_thrd() begin");
            // This early return leaves the flag and the wait window exactly as the running call
            // set them.
            if (rwc.gDisp_thread_flag == 1)
            {
                myDebug_msg("disp_test_result_thrd() begin");
                return;
            }
            rwc.gDisp_thread_flag = 1;
            popup_wait_win_report();

            // The shared totals are zeroed so the certification renderer's level-1 sums start
            // fresh.
            rwc.gCurrItemElpsTime = 0;
            rwc.gCurrItemEstTime = 0;
            // Scratch box where the performance RTF report and the HTML builders assemble content
            // before it is shown. RTB_TMP is cleared as well, because title boxes are staged
            // there.
            System.Windows.Forms.RichTextBox label_rtb = new System.Windows.Forms.RichTextBox();
            SetText(RTB_TMP, "");
            // The certification view serves both the certification menu and the FTC utility page.
            if ((rwc.selected_main_menu == rwc.MAIN_MENU_CERT) || ((rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) && (rwc.selected_util_sub == rwc.SUB_UTIL_FTC)))
            {
                SetText(richTextBox1, "");

                certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);
                if (myCert != null)
                {
                    // Any exception while building is caught here, so control still reaches the
                    // flag reset and wait-window removal at the end.
                    try
                    {
                        if (myCert.tested_flag)
                        {
                            myDebug_msg("disp_test_result_thrd() myCert.tested_flag " + myCert.tested_flag.ToString());
                            if (rwc.report_using_html == true)
                            {
                                // Passes 1 as the first argument when the root (level 0) is
                                // selected and 0 for deeper nodes, with a title taken from the
                                // root node's text.
                                if (myCert.NodeLevel == 0)
                                {
                                    create_html_cert_report_from_rtb2(1, myCert.Tree.Nodes[0].Text + " Result", label_rtb);
                                }
                                else
                                {
                                    create_html_cert_report_from_rtb2(0, myCert.Tree.Nodes[0].Text + " Result", label_rtb);
                                }
                            }
                            else
                            {
                                disp_cert_result_ato_region_rtf_format();
                            }
                        }
                        else
                        {
                            myDebug_msg("disp_test_result_thrd() myCert.tested_flag =0 ");
                        }

                        try
                        {
                            // The labels are set here for every certificate path, which covers the
                            // level-2 renderer that does not set them itself.
                            SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(rwc.gCurrItemElpsTime));
                            SetText(LB_ESTI_TIME_CURR_ITEM, time_to_string(rwc.gCurrItemEstTime));
                        }
                        catch
                        {
                            myDebug_msg("disp_test_result_thrd() myCert.tested_flag " + myCert.tested_flag.ToString());
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                {
                    SetText(richTextBox1, "");
                    // Performance reports are rebuilt only when rwc.gAtest_flag is 0.
                    if (rwc.gAtest_flag == 0)
                    {
                        if (rwc.report_using_html == true)
                        {
                            myDebug_msg("disp_test_result_thrd() perf html..");
                            create_html_perf_per_report_all_from_rtb(0, "PERFORMANCE TEST RESULT", label_rtb, 0);
                        }
                        else
                        {
                            myDebug_msg("disp_test_result_thrd() perf rtf..");
                            SetText(richTextBox1, "");
                            // The header goes straight into richTextBox1, while items are gathered
                            // in label_rtb and copied after it in one step.
                            write_header_text_at_showbox("PERFORMANCE TEST RESULT" + "\n");
                            int i;
                            // Each report kind walks its own half-open index range and checks its
                            // own result array. Class B uses PERF_TEST_RESULT_PING and class C
                            // uses PERF_TEST_RESULT_RXC. Class A and the RX2, power and clock
                            // reports use PERF_TEST_PF_A, and gateways use PERF_GW_TEST_RESULT.
                            if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                            {
                                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                {
                                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                    {
                                        for (i = perf.IDX_STT_OF_RX1; i < perf.IDX_END_OF_RX1; i++)
                                        {
                                            if (perf.PERF_TEST_RESULT_PING[i] != NOT_TESTED)
                                            {
                                                read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_B[i] + ".rtf", label_rtb);
                                            }
                                            else
                                            {
                                                show_per_not_tested_item_notice(i, label_rtb);
                                            }
                                        }
                                    }
                                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                    {
                                        for (i = perf.IDX_STT_OF_RX1; i < perf.IDX_END_OF_RX1; i++)
                                        {
                                            if (perf.PERF_TEST_RESULT_RXC[i] != NOT_TESTED)
                                            {
                                                read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_C[i] + ".rtf", label_rtb);
                                            }
                                            else
                                            {
                                                show_per_not_tested_item_notice(i, label_rtb);
                                            }
                                        }
                                    }
                                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                    {
                                        for (i = perf.IDX_STT_OF_RX1; i < perf.IDX_END_OF_RX1; i++)
                                        {
                                            if (perf.PERF_TEST_PF_A[i] != NOT_TESTED)
                                            {
                                                read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[i] + ".rtf", label_rtb);
                                            }
                                            else
                                            {
                                                show_per_not_tested_item_notice(i, label_rtb);
                                            }
                                        }
                                    }
                                }
                                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                {
                                    for (i = perf.IDX_STT_OF_RX1; i < perf.IDX_END_OF_RX1; i++)
                                    {
                                        if (perf.PERF_GW_TEST_RESULT[i] != NOT_TESTED)
                                        {
                                            read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_GW_ITEM[i] + ".rtf", label_rtb);
                                        }
                                        else
                                        {
                                            show_per_not_tested_item_notice(i, label_rtb);
                                        }
                                    }
                                }
                            }
                            else if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
                            {
                                for (i = perf.IDX_STT_OF_RX2; i < perf.IDX_END_OF_RX2; i++)
                                {
                                    if (perf.PERF_TEST_PF_A[i] != NOT_TESTED)
                                    {
                                        read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[i] + ".rtf", label_rtb);
                                    } 
                                    else
                                    {
                                        show_per_not_tested_item_notice(i, label_rtb);
                                    }
                                }
                            }
                            else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                            {
                                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                {
                                    for (i = perf.IDX_STT_OF_POW; i < perf.IDX_END_OF_POW; i++)
                                    {
                                        if (perf.PERF_TEST_PF_A[i] != NOT_TESTED)
                                        {
                                            read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[i] + ".rtf", label_rtb);
                                        }
                                        else
                                        {
                                            show_per_not_tested_item_notice(i, label_rtb);
                                        }
                                    }
                                }
                                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                {
                                    // The gateway power report shows one item, the entry at
                                    // perf.NUM_GW_PER_TEST_ITEM, the same one
                                    // get_fname_perf_per_txpow_tested_file names. Its not-tested
                                    // notice uses perf.PERF_TX_POW_IDX_0 to pick the section
                                    // title.
                                    if (perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM] != NOT_TESTED)
                                    {
                                        read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_GW_ITEM[perf.NUM_GW_PER_TEST_ITEM] + ".rtf", label_rtb);
                                    }
                                    else
                                    {
                                        show_per_not_tested_item_notice(perf.PERF_TX_POW_IDX_0, label_rtb);
                                    }
                                }
                            }
                            else if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
                            {
                                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                {
                                    for (i = perf.IDX_STT_OF_CLK; i < perf.IDX_END_OF_CLK; i++)
                                    {
                                        if (perf.PERF_TEST_PF_A[i] != NOT_TESTED)
                                        {
                                            read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[i] + ".rtf", label_rtb);
                                        }
                                        else
                                        {
                                            show_per_not_tested_item_notice(i, label_rtb);
                                        }
                                    }
                                }
                            }
                            copy_rtf_to_rtf(label_rtb, richTextBox1);
                            // Clearing the selection and moving the caret to the start makes the
                            // report open at its top.
                            richTextBox1.SelectionLength = 0;
                            richTextBox1.SelectionStart = 0;
                        }
                    }

                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                {
                    // The LBT page only writes a debug line with the buffer lengths, when either
                    // LBT test is flagged done and rwc.gAtest_flag is 0. No report text is built
                    // here.
                    if ((rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] == 1 || rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] == 1) && (rwc.gAtest_flag == 0))
                    {
                        myDebug_msg("disp_test_result_thrd() LBT result text_size=" + label_rtb.Text.Length.ToString() + " " + richTextBox1.Text.Length.ToString());
                    }
                }
            }
            label_rtb.Dispose();
            rwc.gDisp_thread_flag = 0;
            remov_wait_win();
        }
        /// <summary>
        /// Applies NUM_TEXT_ZOOM to both report views. CefSharp takes a zoom level where 0 is the
        /// default size, so the control value is scaled by 0.25; e.g. 2 gives level 0.5. Browser
        /// failures are ignored so the text boxes are still zoomed.
        /// </summary>
        private void set_text_zoom()
        {
            float num;

            num = (float)NUM_TEXT_ZOOM.Value;
            try
            {
                RptChrome.SetZoomLevel(num * 0.25);
            }
            catch { }

            // RichTextBox.ZoomFactor rejects values outside 1/64 to 64, so the value is clamped to
            // 0.3–5 first; e.g. 0 becomes 0.3 and 8 becomes 5.
            num = num < 0.3f ? 0.3f : num > 5 ? 5 : num;
            RTB_LOG.ZoomFactor = (float)num;
            RTB_MFG.ZoomFactor = (float)num;
            richTextBox1.ZoomFactor = (float)num;
            RTB_TX_POW_TBL.ZoomFactor = (float)num;
        }
        /// <summary>
        /// Shows the RX1 parameter window, refreshes the graph and text from tested results, then
        /// selects the RX1 graph in the performance tab. show_perf_graph_rx2 does the same for RX2.
        /// </summary>
        private void show_perf_graph_rx1()
        {
            perf_sel_perf_params_window(perf.TEST_PERF_PER_RX1);
            perf_renew_per_tested_graph_and_text();
            set_perf_param_text_and_sel_test_graph_in_perftab(perf.TEST_PERF_PER_RX1);
        }
        private void show_perf_graph_rx2()
        {
            perf_sel_perf_params_window(perf.TEST_PERF_PER_RX2);
            perf_renew_per_tested_graph_and_text();
            set_perf_param_text_and_sel_test_graph_in_perftab(perf.TEST_PERF_PER_RX2);
        }
        /// <summary>
        /// Handles a click on an RX1 data-rate item. The report selection and item index are stored
        /// in perf globals first, because the calls that follow read them; test_idx is mapped
        /// through perf.gPerfPerItemidx. If rwc.gAtest_flag is not 0 the refresh is skipped, but
        /// count_Perf_test_items still runs. An invalid project returns before counting.
        /// </summary>
        private void rx1_perf_dr_click(int test_idx, int report_idx)
        {
            this.Focus();
            if (rwc.gAtest_flag == 0)
            {
                if (IF_PRJ_VALID() == false)
                    return;
                perf.gPerfTestReportSel = report_idx;
                perf.gPerfPerTestItemIdx = perf.gPerfPerItemidx[test_idx];
                set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);
                move_ch_mask_loc();
                show_perf_per_chart();
                perf_renew_test_params(perf.gPerfPerTestItemIdx);
                set_config_display_status_bar();
                show_perf_graph_rx1();
            }
            count_Perf_test_items();
        }
        /// <summary>
        /// Same sequence as rx1_perf_dr_click, ending with the RX2 graph instead.
        /// </summary>
        private void rx2_perf_dr_click(int test_idx, int report_idx)
        {
            this.Focus();
            if (rwc.gAtest_flag == 0)
            {
                if (IF_PRJ_VALID() == false)
                    return;
                perf.gPerfTestReportSel = report_idx;
                perf.gPerfPerTestItemIdx = perf.gPerfPerItemidx[test_idx];
                set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);
                move_ch_mask_loc();
                show_perf_per_chart();
                perf_renew_test_params(perf.gPerfPerTestItemIdx);
                set_config_display_status_bar();
                show_perf_graph_rx2();
            }
            count_Perf_test_items();
        }
        /// <summary>
        /// Rebuilds the report only when the project is valid and no report build, DUT opening, DUT
        /// creation or DUT list update is in progress. After a rebuild the zoom control is reset to
        /// 1.
        /// </summary>
        private void show_report_thread(int num)
        {
            if (rwc.gDisp_thread_flag == 1)
                return;
            if (IF_PRJ_VALID() == false)
                return;
            if (rwc.gOpeningDutDataflag == 1)
                return;
            if (rwc.gCreating_Dut_flag == 1)
                return;
            if (rwc.gUpdating_dut_list_flag == 1)
                return;

            disp_test_result_thrd();
            NUM_TEXT_ZOOM.Value = 1;
        }
        /// <summary>
        /// Computes the target channel mask, shows it in hex in gLB_CLICKED_TARGET_MASK and, in
        /// save mode for an end device, stores it for the current report. perf.gTargetMask_ck_en
        /// acts as a gate. When it is 0 the call returns after hiding the info panel. It is held at
        /// 0 while this runs, so nested calls return early, and it is set back to 1 at the end.
        /// </summary>
        private void set_target_mask_ck_enables_n_value_set(int set_mask_using_value, int value)
        {
            rwc.Dlg_Visible(PN_PERF_PER_TARGET_CH_INFO, false);
            int mask_val;
            if (perf.gTargetMask_ck_en == 0)
            {
                return;
            }
            perf.gTargetMask_ck_en = 0;

            mask_val = value;

            // Under _SET_ the given value is used as is. Any other mode keeps a non-zero value and
            // builds the mask from the checkboxes only when value is 0.
            if (set_mask_using_value == perf._SET_)
            {
                mask_val = value;
            }
            else if (value == 0)
            {
                mask_val = 0;
                // Each checkbox P_0..P_F sets one bit, with P_0 as bit 0. With CK_ED_64CH checked
                // all 16 count, otherwise only P_0..P_7. E.g. P_0 and P_3 give 1|8 = 9, and with
                // 64 channels P_A and P_F give 1024|32768 = 33792.
                if (CK_ED_64CH.Checked == true)
                {
                    mask_val = (((CK_UL_CH_MASK_P_0.Checked == true) ? 1 : 0) | ((CK_UL_CH_MASK_P_1.Checked == true) ? 2 : 0) | ((CK_UL_CH_MASK_P_2.Checked == true) ? 4 : 0)
                            | ((CK_UL_CH_MASK_P_3.Checked == true) ? 8 : 0) | ((CK_UL_CH_MASK_P_4.Checked == true) ? 16 : 0) | ((CK_UL_CH_MASK_P_5.Checked == true) ? 32 : 0) | ((CK_UL_CH_MASK_P_6.Checked == true) ? 64 : 0) | ((CK_UL_CH_MASK_P_7.Checked == true) ? 128 : 0)
                            | ((CK_UL_CH_MASK_P_8.Checked == true) ? 256 : 0) | ((CK_UL_CH_MASK_P_9.Checked == true) ? 512 : 0) | ((CK_UL_CH_MASK_P_A.Checked == true) ? 1024 : 0) | ((CK_UL_CH_MASK_P_B.Checked == true) ? 2048 : 0)
                            | ((CK_UL_CH_MASK_P_C.Checked == true) ? 4096 : 0) | ((CK_UL_CH_MASK_P_D.Checked == true) ? 8192 : 0) | ((CK_UL_CH_MASK_P_E.Checked == true) ? 16384 : 0) | ((CK_UL_CH_MASK_P_F.Checked == true) ? 32768 : 0));
                }
                else
                {
                    mask_val = (((CK_UL_CH_MASK_P_0.Checked == true) ? 1 : 0) | ((CK_UL_CH_MASK_P_1.Checked == true) ? 2 : 0) | ((CK_UL_CH_MASK_P_2.Checked == true) ? 4 : 0)
                            | ((CK_UL_CH_MASK_P_3.Checked == true) ? 8 : 0) | ((CK_UL_CH_MASK_P_4.Checked == true) ? 16 : 0) | ((CK_UL_CH_MASK_P_5.Checked == true) ? 32 : 0) | ((CK_UL_CH_MASK_P_6.Checked == true) ? 64 : 0) | ((CK_UL_CH_MASK_P_7.Checked == true) ? 128 : 0));
                }
            }

            // The mask is stored only in _SAVE_ mode and only for an end device, into the field
            // for RX1, power or clock reports. Other report kinds and gateways only update the
            // label.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                {
                    if (set_mask_using_value == perf._SAVE_)
                        perf.gPERF_PER_ED_TARGET_MASK_VAL = mask_val;
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                {
                    if (set_mask_using_value == perf._SAVE_)
                        perf.gPERF_POW_ED_TARGET_MASK_VAL = mask_val;
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
                {
                    if (set_mask_using_value == perf._SAVE_)
                        perf.gPERF_CLK_ED_TARGET_MASK_VAL = mask_val;
                }
            }
            // Upper-case hex without leading zeros; e.g. 33792 shows as "(0x8400)".
            gLB_CLICKED_TARGET_MASK.Text = "(0x" + mask_val.ToString("X") + ")";
            perf.gTargetMask_ck_en = 1;
        }
        /// <summary>
        /// Writes a title into richTextBox1 in 20 pt bold underlined dark blue, then leaves the
        /// font at 8.25 pt bold black for what follows. Titles containing "ALL REGION" get one
        /// leading tab; others get two, plus a third when shorter than 25 characters. E.g.
        /// "PERFORMANCE TEST RESULT\n" has 24 characters and gets three. Errors are ignored.
        /// </summary>
        private void write_header_text_at_showbox(string TITLE)
        {
            try
            {
                if (TITLE.Contains("ALL REGION"))
                {
                    myAddText(richTextBox1, SHOWBOX_TEXT, "\n\t");
                }
                else
                {
                    myAddText(richTextBox1, SHOWBOX_TEXT, "\n\t\t");
                    if (TITLE.Length < 25)
                        myAddText(richTextBox1, SHOWBOX_TEXT, "\t");
                }
                mySetRtbFont("Calibri", 20, FontStyle.Bold | FontStyle.Underline, Color.DarkBlue);
                myAddText(richTextBox1, SHOWBOX_TEXT, TITLE + "\n");
                mySetRtbFont("Calibri", 8.25f, FontStyle.Bold, Color.Black);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Clears rtb and writes title as a 10 pt bold line on light grey, with line breaks removed
        /// and two spaces, a tab and two newlines after it. It then sets 8.25 pt regular black on
        /// white for what follows. Only richTextBox1 and RTB_TMP receive text. RTB_TMP gets an
        /// extra leading tab, and when rwc.gAtest_flag is 1 both get one more.
        /// </summary>
        private void make_title_box(System.Windows.Forms.RichTextBox rtb, string title)
        {
            SetText(rtb, "");
            if (rwc.gAtest_flag == 1)
            {
                if (rtb == richTextBox1)
                {
                    myAddText(rtb, SHOWBOX_TEXT, "\t");
                }
                else if (rtb == RTB_TMP)
                {
                    myAddText(rtb, TMP_TEXT, "\t");
                }
            }
            mySetRtbFont("Calibri", 10, FontStyle.Bold, Color.Black, Color.LightGray);
            if (rtb == richTextBox1)
            {
                myAddText(rtb, SHOWBOX_TEXT, title.Replace("\n", "") + "  \t\n\n");
                mySetRtbFont("Calibri", 8.25f, FontStyle.Regular, Color.Black, Color.White);
            }
            else if (rtb == RTB_TMP)
            {
                myAddText(rtb, TMP_TEXT, "\t" + title.Replace("\n", "") + "  \t\n\n");
                mySetRtbFont("Calibri", 8.25f, FontStyle.Regular, Color.Black, Color.White);
            }
        }
        /// <summary>
        /// Adds a "Not Tested" entry for one performance item to myRtb. The section title comes
        /// from the first range end that perf_idx is below (RX1, RX2, power, clock). The entry is
        /// written only if that item's label is visible, using the label text with the testing-now
        /// marker removed. An index at or past perf.IDX_END_OF_CLK adds nothing.
        /// </summary>
        private void show_per_not_tested_item_notice(int perf_idx, System.Windows.Forms.RichTextBox myRtb, int sel_category = 0)
        {
            int flag = 0;

            if (perf_idx < perf.IDX_END_OF_RX1)
            {
                if (rwc.Dlg_GetVis(perf.PerfTestItemLB[perf_idx]))
                {
                    flag = 1;
                    make_title_box(RTB_TMP, GetText(LB_PERF_SENS_RX1) + " : " + GetText(perf.PerfTestItemLB[perf_idx]).Replace(perf.PERF_TESTING_NOW_STR, ""));
                }
            }
            else if (perf_idx < perf.IDX_END_OF_RX2)
            {
                if (rwc.Dlg_GetVis(perf.PerfTestItemLB[perf_idx]))
                {
                    flag = 1;
                    make_title_box(RTB_TMP, GetText(LB_PERF_SENS_RX2) + " : " + GetText(perf.PerfTestItemLB[perf_idx]).Replace(perf.PERF_TESTING_NOW_STR, ""));
                }
            }
            else if (perf_idx < perf.IDX_END_OF_POW)
            {
                if (rwc.Dlg_GetVis(perf.PerfTestItemLB[perf_idx]))
                {
                    flag = 1;
                    make_title_box(RTB_TMP, GetText(LB_PERF_TX_POWER) + " : " + GetText(perf.PerfTestItemLB[perf_idx]).Replace(perf.PERF_TESTING_NOW_STR, ""));
                }
            }
            else if (perf_idx < perf.IDX_END_OF_CLK)
            {
                if (rwc.Dlg_GetVis(perf.PerfTestItemLB[perf_idx]))
                {
                    flag = 1;
                    make_title_box(RTB_TMP, GetText(LB_PERF_ED_CLK) + " : " + GetText(perf.PerfTestItemLB[perf_idx]).Replace(perf.PERF_TESTING_NOW_STR, ""));
                }
            }

            if (flag == 1)
            {
                // The title box staged in RTB_TMP by make_title_box is copied in first, then the
                // "Not Tested" line follows in 9.75 pt regular.
                copy_rtf_to_rtf(RTB_TMP, myRtb);
                myRtb.ScrollToCaret();
                myRtb.SelectionFont = new Font("Calibri", 9.75f, FontStyle.Regular);
                myRtb.AppendText(rwc.REPORT_INDENT + " : Not Tested\n\n\n");
            }
        }
        /// <summary>
        /// Shows one performance item's saved result in richTextBox1, or its "Not Tested" notice,
        /// and for end devices updates the elapsed-time label. It runs only with a valid project
        /// and rwc.gAtest_flag at 0. It holds rwc.gDisp_thread_flag at 1 meanwhile, so
        /// show_report_thread and disp_test_result_thrd return early.
        /// </summary>
        private void perf_show_per_tested_single_result_to_rtb(int perf_idx)
        {
            if (IF_PRJ_VALID() == false)
            {
                myDebug_msg("perf_show_per_tested_single_result_to_rtb() prj invalid");
                return;
            }
            if (rwc.gAtest_flag == 0)
            {
                rwc.gDisp_thread_flag = 1;
                // flag stays 1 to show the saved file, and drops to 0 when the matching class or
                // gateway result array marks the item untested.
                int flag = 1;
                string fname = " ";
                richTextBox1.Clear();
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class B") && perf_idx < perf.IDX_END_OF_RX1)
                    {
                        if (perf_idx < perf.IDX_END_OF_RX1)
                        {
                            fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_B[perf_idx] + ".rtf";
                            if (perf.PERF_TEST_RESULT_PING[perf_idx] == NOT_TESTED)
                                flag = 0;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C") && perf_idx < perf.IDX_END_OF_RX1)
                    {
                        if (perf_idx < perf.IDX_END_OF_RX1)
                        {
                            fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_C[perf_idx] + ".rtf";
                            if (perf.PERF_TEST_RESULT_RXC[perf_idx] == NOT_TESTED)
                                flag = 0;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A") || perf_idx >= perf.IDX_END_OF_RX1)
                    {
                        fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[perf_idx] + ".rtf";
                        if (perf.PERF_TEST_PF_A[perf_idx] == NOT_TESTED)
                            flag = 0;
                    }

                    // Elapsed time comes from a per-section array indexed from that section's
                    // start; e.g. perf_idx = perf.IDX_STT_OF_RX2 + 2 reads
                    // PERF_ITEM_TESTED_RX2_TIME_ED[2]. The RX1 array is indexed with perf_idx
                    // directly.
                    if (perf_idx < perf.IDX_END_OF_RX1)
                    {
                        LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(perf.PERF_ITEM_TESTED_RX1_TIME_ED[perf_idx]);
                    }
                    else if (perf_idx < perf.IDX_END_OF_RX2)
                    {
                        LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(perf.PERF_ITEM_TESTED_RX2_TIME_ED[(perf_idx) - perf.IDX_STT_OF_RX2]);
                    }
                    else if (perf_idx < perf.IDX_END_OF_POW)
                    {
                        LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(perf.PERF_ITEM_TESTED_POW_TIME_ED[(perf_idx) - perf.IDX_STT_OF_POW]);
                    }
                    else if (perf_idx < perf.IDX_END_OF_CLK)
                    {
                        LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(perf.PERF_ITEM_TEST_CLK_TIME_ED[(perf_idx) - perf.IDX_STT_OF_CLK]);
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    if (perf_idx < perf.PERF_TEST_GW_ITEM.Length)
                    {
                        fname = PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_GW_ITEM[perf_idx] + ".rtf";
                        if (perf.PERF_GW_TEST_RESULT[perf_idx] == NOT_TESTED)
                            flag = 0;
                    }
                }

                myDebug_msg("perf_show_per_tested_single_result_to_rtb() fname=" + fname + " disp_en=" + flag.ToString());
                // A shown result gets the performance header, then the saved file's contents, with
                // the caret at the start.
                if (flag == 1)
                {
                    write_header_text_at_showbox("PERFORMANCE TEST RESULT" + "\n");
                    read_file_copy_rtb(fname, richTextBox1);
                    richTextBox1.SelectionStart = 0;
                }
                else
                {
                    richTextBox1.AppendText("\n");

                    // For gateways, an untested index past the RX1 range is shown with the notice
                    // for index 16 instead of its own.
                    if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                    {
                        if (perf_idx < perf.IDX_END_OF_RX1)
                            show_per_not_tested_item_notice(perf_idx, richTextBox1);
                        else
                            show_per_not_tested_item_notice(16, richTextBox1);
                    }
                    else
                        show_per_not_tested_item_notice(perf_idx, richTextBox1);
                }
                // Short pause before clearing the clipboard. Clipboard.Clear throws when the
                // clipboard cannot be opened, and that is caught so the busy flag is still
                // cleared.
                System.Threading.Thread.Sleep(100);
                try
                {
                    System.Windows.Forms.Clipboard.Clear();
                }
                catch (Exception)
                {
                    rwc.gDisp_thread_flag = 0;
                }
            }
            rwc.gDisp_thread_flag = 0;
        }
    }
}
