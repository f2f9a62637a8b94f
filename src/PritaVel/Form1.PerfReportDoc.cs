/*
 * Builds the performance-test report as a rich-text document, then saves it, converts it and opens
 * it. gen_perf_result_report_doc_file takes one of three paths based on the selected TAB_PERF_SUB
 * tab: PER, LBT or gateway automatic test. Each path adds a header image, a logo and a summary
 * face to RTB_SUMMARY, then adds charts and per-test result files. RTB_TMP is used as a staging
 * box whose contents are copied into RTB_SUMMARY. The form stays disabled while the document is
 * built, and rwc.gCreatingDocFlag is raised while gateway parameters are loaded.
 * create_final_report_doc routes the request to an HTML or doc builder by menu, and
 * add_summary_report pastes a saved rich-text file at the end of a box through the clipboard.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        #region "Functions - performance test"
        /// <summary>
        /// Everything is appended to RTB_SUMMARY and written to saveFileDialog1.FileName, so that
        /// file name must already be set. The selected TAB_PERF_SUB tab picks the branch; any tab
        /// other than PER, LBT or gateway automatic test does nothing.
        /// </summary>
        private void gen_perf_result_report_doc_file()
        {
            // Loop index over the test items; the gateway branch also reuses it as its save-status
            // flag, where 0 means saved and 1 means the save threw.
            int idx;

            // Save status, with the meaning reversed between branches: in the PER branch 1 means
            // the save succeeded, in the LBT branch 0 means it succeeded.
            int ret;

            // Holds the gateway progress percentage so it can be range-checked before it is
            // written to the progress bar.
            int tmp_i;


            if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
            {
                calc_perf_tested_time();

                // Disabling the whole form blocks user input while the rich-text boxes and the
                // clipboard are in use. Every exception in the building block below is caught, so
                // the form is re-enabled at the end of this branch.
                this.Enabled = false;


                try
                {
                    // Header image first, then logo, both into the summary text; each insert is
                    // followed by a 200 ms pause before the next step.
                    add_chart_graph(REPORT_HEADER_IMG, SUMMARY_TEXT);
                    Thread.Sleep(200);

                    add_chart_graph(PERF_LOGO_IMG, SUMMARY_TEXT);
                    Thread.Sleep(200);

                    // rwc.PERF_PER selects the PER variant of the summary face, which the
                    // certification and performance reports share.
                    create_cert_or_perf_summary_info_face(rwc.PERF_PER);
                    RTB_SUMMARY.ScrollToCaret();
                    // The PER summary table is written into RTB_SUMMARY straight after the face
                    // and before any chart.
                    create_perf_per_summary_table(RTB_SUMMARY);
                    Thread.Sleep(100);

                    myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n");

                    // All PER check boxes are set before the charts are pasted.
                    set_ck_per_all_checked();

                    // The DUT type is matched by substring in LB_CFG_DUT_TYPE in the order end
                    // device, gateway, non-signal. Text that matches none of them gets no receiver
                    // chart.
                    if ((LB_CFG_DUT_TYPE.Text).Contains("END DEVICE"))
                    {
                        // Chart 1 for receiver sensitivity
                        if ((PN_PERF_PER_RX1_CK_TOP.BackColor != Color.White || PN_PERF_PER_RX2_CK_TOP.BackColor != Color.White) &&
                                (LB_PERF_SENS_RX1.ForeColor != Color.Black || LB_PERF_SENS_RX2.ForeColor != Color.Black))
                        {
                            // For an end device the chart is added when at least one of the
                            // RX1/RX2 panels is not white and at least one sensitivity label is
                            // not black. The code treats a white panel or black label as nothing
                            // to report.
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "[PER Chart for Receiver Sensitivity]\n");

                            // The chart image is placed in RTB_TMP through TMP_TEXT, and
                            // copy_rtf_to_rtf then carries it into RTB_SUMMARY after the heading.
                            add_chart_graph(PASTE_PERF_PER_IMG, TMP_TEXT);
                            Thread.Sleep(200);
                            copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
                        }
                    }
                    else if ((LB_CFG_DUT_TYPE.Text).Contains("GATEWAY"))
                    {
                        // Gateway Rx1 Only
                        if (PN_PERF_PER_RX1_CK_TOP.BackColor != Color.White && LB_PERF_SENS_RX1.ForeColor != Color.Black)
                        {
                            // Gateways only check RX1: both the RX1 panel colour and the RX1
                            // sensitivity label must show a result.
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "[PER Chart for Receiver Sensitivity]\n");

                            add_chart_graph(PASTE_PERF_PER_IMG, TMP_TEXT);
                            Thread.Sleep(200);
                            copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
                        }
                    }
                    else if ((LB_CFG_DUT_TYPE.Text).Contains("NON-SIGNAL"))
                    {
                        // Non-signal node
                        if (PN_PERF_PER_RX1_CK_TOP.BackColor != Color.White && LB_PERF_SENS_RX1.ForeColor != Color.Black)
                        {
                            // Non-signal nodes use the same RX1-only test as gateways.
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "[PER Chart for Receiver Sensitivity]\n");

                            add_chart_graph(PASTE_PERF_PER_IMG, TMP_TEXT);
                            Thread.Sleep(200);
                            copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
                        }
                    }

                    // Chart 2 for channel tx power
                    if (PN_PERF_TX_POW_CK_TOP.BackColor != Color.White && LB_PERF_TX_POWER.ForeColor != Color.Black)
                    {
                        // The power heading is written only for end devices and gateways; a
                        // non-signal DUT gets the power images without a heading.
                        if ((LB_CFG_DUT_TYPE.Text).Contains("END DEVICE"))
                        {
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\n\n[Power Chart w.r.t Channels]\n");
                        }
                        else if ((LB_CFG_DUT_TYPE.Text).Contains("GATEWAY"))
                        {
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\n\n[Power Chart w.r.t Channels]\n");
                        }
                        // Both power images are staged in RTB_TMP and moved to RTB_SUMMARY in one
                        // copy, so they appear together under the heading.
                        add_chart_graph(PASTE_PERF_POW_IMG, TMP_TEXT);
                        Thread.Sleep(200);
                        add_chart_graph(PASTE_PERF_POW2_IMG, TMP_TEXT);
                        Thread.Sleep(200);
                        copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
                    }

                    // Clock Shift Tolerance ####################################
                    if (PN_PERF_ED_CLK_CK_TOP.Visible == true && PN_PERF_ED_CLK_CK_TOP.BackColor != Color.White &&
                            LB_PERF_ED_CLK.ForeColor != Color.Black)
                    {
                        // This section needs the clock panel to be visible as well as coloured,
                        // and the label not black. Only end devices get the heading line.
                        if ((LB_CFG_DUT_TYPE.Text).Contains("END DEVICE"))
                        {
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\n\n[Clock Shift Immunity]\n");
                        }
                        myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\n\nTODO\n");
                    }
                    // Temporary chart bitmaps are deleted only after the last add_chart_graph in
                    // this branch, so this call must stay after all image inserts.
                    del_temp_bmps();

                    // A form-feed character followed by a tab separates the chart part from the
                    // per-test results part.
                    myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\u000C\t");

                    // The selection font is switched to Calibri 18 bold underline just for the
                    // title line and then set back to 8.25 regular. Text added later takes the
                    // current selection font, so this order matters.
                    rwc.Dlg_SetRtbForm(RTB_SUMMARY, new Font("Calibri", 18, FontStyle.Bold | FontStyle.Underline), Color.Black, Color.White);
                    myAddText(RTB_SUMMARY, SUMMARY_TEXT, "PERFORMANCE TEST RESULT (" + PrjData.DutName + ")\n");
                    rwc.Dlg_SetRtbForm(RTB_SUMMARY, new Font("Calibri", 8.25F, FontStyle.Regular), Color.Black, Color.White);
                    myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n");

                    just_take_time("Waiting...");

                    // The device class picks both the item-name list and the result array. Class B
                    // uses PERF_TEST_ITEM_B with PERF_TEST_RESULT_PING, Class C uses
                    // PERF_TEST_ITEM_C with PERF_TEST_RESULT_RXC, and any other class uses
                    // PERF_TEST_ITEM_A with PERF_TEST_PF_A. Each result array must be at least as
                    // long as the count it is looped over.
                    if ((LB_CFG_DUT_TYPE.Text).Contains("END DEVICE"))
                    {
                        if ((LB_CFG_CLASS.Text).Contains("Class B"))
                        {
                            for (idx = 0; idx < (int)perf.PERF_TEST_ITEM_B.Length; idx++)
                            {
                                if (perf.PERF_TEST_RESULT_PING[idx] != TESTED_NO)
                                {
                                    // Result files follow the pattern DutPath + "\" + DutName +
                                    // "_" + item name + ".rtf". Items marked TESTED_NO are
                                    // skipped, but the 200 ms pause runs for every index.
                                    add_summary_report_from_file(RTB_SUMMARY, PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_B[idx] + ".rtf");
                                }
                                Thread.Sleep(200);
                            }
                        }
                        else if ((LB_CFG_CLASS.Text).Contains("Class C"))
                        {
                            for (idx = 0; idx < (int)perf.PERF_TEST_ITEM_C.Length; idx++)
                            {
                                if (perf.PERF_TEST_RESULT_RXC[idx] != TESTED_NO)
                                {
                                    add_summary_report_from_file(RTB_SUMMARY, PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_C[idx] + ".rtf");
                                }
                                Thread.Sleep(200);
                            }
                        }
                        else
                        {
                            // Here the loop count is NUM_LORA_PERF_TEST, and the pause runs only
                            // for items that are added.
                            for (idx = 0; idx < perf.NUM_LORA_PERF_TEST; idx++)
                            {
                                if (perf.PERF_TEST_PF_A[idx] != TESTED_NO)
                                {
                                    add_summary_report_from_file(RTB_SUMMARY, PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_ITEM_A[idx] + ".rtf");
                                    Thread.Sleep(200);
                                }
                                // Progress is 100 / N * idx; for example with N = 20 and idx = 5
                                // it is 25. The last index gives 95, so this loop never reaches
                                // 100. The range check keeps the value inside 0 to 100.
                                if ((100.0f / (float)(perf.NUM_LORA_PERF_TEST) * (float)idx) <= 100 && (100.0f / (float)(perf.NUM_LORA_PERF_TEST) * (float)idx) >= 0) PRG_CREATING_DOC.Value = (int)(100.0f / (float)(perf.NUM_LORA_PERF_TEST) * (float)idx);
                            }
                        }
                    }
                    else if ((LB_CFG_DUT_TYPE.Text).Contains("GATEWAY"))
                    {
                        {
                            // The loop length comes from PERF_GW_TEST_RESULT, so PERF_TEST_GW_ITEM
                            // must have at least as many names. The file names use the same
                            // DutName_item.rtf pattern.
                            for (idx = 0; idx < perf.PERF_GW_TEST_RESULT.Length; idx++)
                            {
                                if (perf.PERF_GW_TEST_RESULT[idx] != TESTED_NO)
                                {
                                    add_summary_report_from_file(RTB_SUMMARY, PrjData.DutPath + "\\" + PrjData.DutName + "_" + perf.PERF_TEST_GW_ITEM[idx] + ".rtf");
                                    Thread.Sleep(200);
                                }
                                // The divisor is fixed at 9 and does not depend on the array
                                // length. For example, idx 4 gives 44, while idx 10 gives 111; 111
                                // fails the check, so the bar keeps its previous value.
                                tmp_i = (int)(100.0 / 9.0 * (float)idx);
                                if (tmp_i <= 100 && tmp_i >= 0) PRG_CREATING_DOC.Value = tmp_i;
                            }
                        }
                    }
                    else if ((LB_CFG_DUT_TYPE.Text).Contains("NON-SIGNAL"))
                    {

                    }

                }
                catch (Exception)
                {

                }

                // Create Doc	
                ret = 1;

                // The save runs even when building threw, because the catch above swallows
                // everything; whatever was appended up to the failure is saved.
                try
                {
                    RTB_SUMMARY.SaveFile(saveFileDialog1.FileName + ".rtf", RichTextBoxStreamType.RichText);
                }
                catch (Exception)
                {
                    ret = 0;
                }

                if (ret == 1)
                {
                    // Conversion runs with DOC_ONLY and only when the rich-text save did not
                    // throw.
                    Create_pdf_doc(saveFileDialog1.FileName, DOC_ONLY);
                }

                try
                {
                    // Opens the saved file with its associated application. This runs even when
                    // the save failed, and any error here only shows a message box.
                    Process.Start(saveFileDialog1.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Opening file error happened");
                }

                try
                {
                    // Both boxes are cleared so the next report starts from empty content.
                    RTB_SUMMARY.Clear();
                    RTB_TMP.Clear();
                }
                catch (Exception)
                {

                }

                this.Enabled = true;

            }
            else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
            {
                // The LBT branch hides the gateway report options, resets the progress bar and
                // raises rwc.gCreatingDocFlag until the document is done.
                this.Enabled = false;
                GR_GW_AUTO_REPORT_OPT.Visible = false;
                PRG_CREATING_DOC.Value = 0;
                rwc.gCreatingDocFlag = 1;
                try
                {

                string gwt_path_str = "";

                add_chart_graph(REPORT_HEADER_IMG, SUMMARY_TEXT);
                Thread.Sleep(200);
                add_chart_graph(PERF_LOGO_IMG, SUMMARY_TEXT);
                Thread.Sleep(200);

                create_cert_or_perf_summary_info_face(rwc.PERF_LBT);

                RTB_SUMMARY.ScrollToCaret();

                // The title box is built in RTB_TMP and then copied into RTB_SUMMARY with
                // cpy_rtb_2_rtb.
                make_title_box(RTB_TMP, "LBT TEST REPORT");
                cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);

                SetText(TB_STATUS, "Creating LBT TEST report...");

                // Two result files are added, channel results first and then burst results. Their
                // names are DutPath + "\" + DutName + suffix constant, without the underscore used
                // in the PER branch.
                gwt_path_str = PrjData.DutPath + "\\" + PrjData.DutName + LBT_CHANN_RESULT_NAME_STR;
                add_summary_report_from_file(RTB_SUMMARY, gwt_path_str);

                gwt_path_str = PrjData.DutPath + "\\" + PrjData.DutName + LBT_BURST_RESULT_NAME_STR;
                add_summary_report_from_file(RTB_SUMMARY, gwt_path_str);

                // Create Doc	
                ret = 0;

                // This branch does not catch errors from its building steps, so an exception
                // before this point leaves the method and reaches the caller.
                try
                {
                    RTB_SUMMARY.SaveFile(saveFileDialog1.FileName + ".rtf", RichTextBoxStreamType.RichText);
                }
                catch (Exception)
                {
                    ret = 1;
                }

                if (ret == 0)
                {
                    Create_pdf_doc(saveFileDialog1.FileName, DOC_ONLY);
                }

                try
                {
                    Process.Start(saveFileDialog1.FileName);
                }
                catch (Exception)
                {
                    MessageBox.Show("Opening file error happened");
                }

                }
                finally
                {
                    // Both boxes are cleared so the next report starts from empty content, and
                    // the flag is cleared and the form re-enabled on every path.
                    RTB_SUMMARY.Clear();
                    RTB_TMP.Clear();
                    rwc.gCreatingDocFlag = 0;
                    this.Enabled = true;
                }
            }
            else
            {
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    this.Enabled = false;
                    // Remembers the current gateway test selection. Every section below calls
                    // set_perf_gw_auto_params with its own index, and the saved value is restored
                    // at the end.
                    int w = perf.gCurGwTestSel;

                    GR_GW_AUTO_REPORT_OPT.Visible = false;
                    PRG_CREATING_DOC.Value = 0;

                    // The same four values go to every header reader and graph redraw in this
                    // branch, so all sections use the same set.
                    double[] tmpFreq = { 867.1, 867.3, 867.5, 867.9 };

                    // image merge

                    add_chart_graph(REPORT_HEADER_IMG, SUMMARY_TEXT);
                    Thread.Sleep(200);
                    add_chart_graph(PERF_LOGO_IMG, SUMMARY_TEXT);
                    Thread.Sleep(200);

                    create_cert_or_perf_summary_info_face(rwc.PERF_GWNR);

                    // The caret is moved to the end before and after the newline so later pastes
                    // and text go at the end of the summary.
                    RTB_SUMMARY.SelectionStart = RTB_SUMMARY.Text.Length;
                    RTB_SUMMARY.ScrollToCaret();

                    RTB_SUMMARY.AppendText("\n");

                    RTB_SUMMARY.SelectionStart = RTB_SUMMARY.Text.Length;
                    RTB_SUMMARY.ScrollToCaret();

                    // Progress steps through fixed values: 3 after the face, 10 after TX power,
                    // 40, 60, 80 and 85 in the RSSI section, 92 after sensitivity, 95 after
                    // frequency offset and 100 after CW.
                    PRG_CREATING_DOC.Value = (int)(3);

                    // TX power report
                    try
                    {
                        myDebug_msg("starting gen NRT tx pow");
                        // The flag is raised only while the section's parameters are set, and each
                        // section has its own try, so a failure in one section is logged and the
                        // next section still runs.
                        rwc.gCreatingDocFlag = 1;
                        set_perf_gw_auto_params(perf.PERF_GW_NST_TXPOW_TEST_IDX);
                        rwc.gCreatingDocFlag = 0;
                        make_title_box(RTB_TMP, "TEST NAME - TX OUTPUT POWER CALIBRATION");
                        cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                        RTB_TMP.Clear();

                        ini tmpIni = null;

                        // A black label means no result; the section then prints NOT TESTED under
                        // its title.
                        if (LB_GW_AUTO_TX_TABLE.ForeColor != Color.Black)
                        {
                            SetText(TB_STATUS, "Creating TX OUTPUT POWER CALIBRATION report...");
                            String tmpStr = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_TXPOW_RESULT_NAME_STR;
                            myDebug_msg("fname=" + tmpStr);
                            // The header is written into RTB_TMP and copied over, and the data
                            // rows read from the INI file are then appended directly to
                            // RTB_SUMMARY.
                            read_gw_txpow_header_for_gen_doc(rwc.gRunStat, tmpStr, RTB_TMP, tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            RTB_TMP.Clear();

                            try
                            {
                                tmpIni = new ini();
                                tmpIni.INIFile(tmpStr);
                            }
                            catch (Exception)
                            {
                                // An INI load failure goes to this section's handler, which logs
                                // it so the remaining sections, the save and the open step run.
                                throw;
                            }
                            read_gw_txpow_data_only(tmpIni, RTB_SUMMARY, false);
                        }
                        else
                        {
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\tNOT TESTED\n");
                        }

                        // Each section ends with a newline, a form feed and another newline to
                        // separate it from the next.
                        myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\u000C\n");
                        PRG_CREATING_DOC.Value = 10;
                        myDebug_msg("finishing gen NRT pow");
                    }
                    catch (Exception ex)
                    {
                        myDebug_msg("error while gen NRT TX \n" + ex.ToString());
                    }


                    // RSSI report
                    try
                    {
                        myDebug_msg("starting gen NRT rssi");
                        rwc.gCreatingDocFlag = 1;
                        set_perf_gw_auto_params(perf.PERF_GW_NST_RSSI_TEST_IDX);
                        // For this and later sections, results are reloaded from file for the
                        // section's index before its graphs are drawn.
                        read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_RSSI_TEST_IDX);
                        rwc.gCreatingDocFlag = 0;
                        make_title_box(RTB_TMP, "TEST NAME - PER/RSSI/SNR");
                        cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                        RTB_TMP.Clear();

                        if (LB_GW_AUTO_RSSI.ForeColor != Color.Black)
                        {
                            SetText(TB_STATUS, "Creating PER/RSSI/SNR report...");
                            String tmpStr = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_RSSI_RESULT_NAME_STR;
                            // The second assignment replaces the first, so both the header and the
                            // INI file read later use the PER result file.
                            tmpStr = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_PER_RESULT_NAME_STR;
                            myDebug_msg("fname=" + tmpStr);
                            read_gw_rssi_header_for_gen_doc(rwc.gRunStat, tmpStr, RTB_TMP, tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            // Polls every 300 ms until rwc.gCreatingDocFlag is no longer 1.
                            while (rwc.gCreatingDocFlag == 1)
                            {
                                Thread.Sleep(300);
                                if (rwc.gCreatingDocFlag == 0) break;
                            }

                            // per vs. pow
                            SetText(TB_STATUS, "Creating PER vs. POWER report...");
                            // rwc.gGwtNrtGenDocGraphIdx chooses the graph drawn on
                            // PN_GWT_NRT_GRAPH_TEMP. Its values are 0 PER vs power, 1 SNR vs
                            // power, 2 RSSI channel mean, 3 RSSI channel error, 4 sensitivity, 5
                            // PER vs frequency offset and 6 CW interferer. The panel is
                            // invalidated, and then the redraw call receives the title prefix and
                            // the value set.
                            rwc.gGwtNrtGenDocGraphIdx = 0;
                            PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                            redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[PER vs. POWER ", tmpFreq);
                            // The graph output staged in RTB_TMP is copied into the summary after
                            // each redraw.
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            PRG_CREATING_DOC.Value = 40;

                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\u000C\n");
                            Thread.Sleep(100);
                            PRG_CREATING_DOC.Value = 40;
                            while (rwc.gCreatingDocFlag == 1)
                            {
                                Thread.Sleep(300);
                                if (rwc.gCreatingDocFlag == 0) break;
                            }

                            // snr vs. pow
                            SetText(TB_STATUS, "Creating SNR vs. POWER report...");
                            // Same steps as the previous graph, with index 1 and the SNR title.
                            rwc.gGwtNrtGenDocGraphIdx = 1;
                            PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                            redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[SNR vs. POWER ", tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            PRG_CREATING_DOC.Value = 60;
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\u000C\n");
                            Thread.Sleep(100);
                            PRG_CREATING_DOC.Value = 60;
                            while (rwc.gCreatingDocFlag == 1)
                            {
                                Thread.Sleep(300);
                                if (rwc.gCreatingDocFlag == 0) break;
                            }

                            // rssi ch mean
                            SetText(TB_STATUS, "Creating RSSI(Ch Mean vs. POWER) report...");
                            // Same steps with index 2 for the RSSI channel mean graph.
                            rwc.gGwtNrtGenDocGraphIdx = 2;
                            PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                            redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[RSSI Channel Mean vs. POWER", tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            PRG_CREATING_DOC.Value = 80;
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\u000C\n");
                            Thread.Sleep(100);
                            PRG_CREATING_DOC.Value = 80;
                            while (rwc.gCreatingDocFlag == 1)
                            {
                                Thread.Sleep(300);
                                if (rwc.gCreatingDocFlag == 0) break;
                            }

                            // rssi ch err
                            SetText(TB_STATUS, "Creating RSSI(Ch Error vs. POWER) report...");
                            // Same steps with index 3; RTB_TMP is cleared only after this last
                            // RSSI graph.
                            rwc.gGwtNrtGenDocGraphIdx = 3;
                            PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                            redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[RSSI Channel Error vs. POWER", tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            RTB_TMP.Clear();

                            ini tmpIni = null;
                            try
                            {
                                tmpIni = new ini();
                                tmpIni.INIFile(tmpStr);
                            }
                            catch (Exception)
                            {
                                throw;
                            }

                            // The numeric data rows are added only when CK_SHOW_DW_RESULT_TEXT is
                            // checked; the graphs are always added.
                            if (CK_SHOW_DW_RESULT_TEXT.Checked == true)
                                read_gw_per_rssi_data_only(tmpIni, RTB_SUMMARY, false);

                            PRG_CREATING_DOC.Value = 85;
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\u000C\n");
                        }
                        else
                        {
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\tNOT TESTED\n");
                        }

                        myDebug_msg("finishing gen NRT pow");
                    }
                    catch (Exception ex)
                    {
                        myDebug_msg("error while gen NRT rssi \n" + ex.ToString());
                    }

                    // Sensitivity report
                    try
                    {
                        myDebug_msg("starting gen NRT sens");
                        rwc.gCreatingDocFlag = 1;
                        set_perf_gw_auto_params(perf.PERF_GW_NST_SENS_TEST_IDX);
                        read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_SENS_TEST_IDX);
                        rwc.gCreatingDocFlag = 0;
                        make_title_box(RTB_TMP, "TEST NAME - SENSITIVITY");
                        cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                        RTB_TMP.Clear();

                        if (LB_GW_AUTO_SENS.ForeColor != Color.Black)
                        {
                            SetText(TB_STATUS, "Creating SENSITIVITY report...");
                            String tmpStr = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_SENS_RESULT_NAME_STR;
                            // The sensitivity header is read from the sensitivity result file and
                            // staged in RTB_TMP.
                            read_gw_sens_header_for_gen_doc(rwc.gRunStat, tmpStr, RTB_TMP, tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            while (rwc.gCreatingDocFlag == 1)
                            {
                                Thread.Sleep(300);
                                if (rwc.gCreatingDocFlag == 0) break;
                            }
                            // Index 4 draws the sensitivity graph.
                            rwc.gGwtNrtGenDocGraphIdx = 4;
                            PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                            redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[SENSITIVITY vs. POWER", tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            RTB_TMP.Clear();

                            ini tmpIni = null;
                            try
                            {
                                tmpIni = new ini();
                                tmpIni.INIFile(tmpStr);
                            }
                            catch (Exception)
                            {
                                throw;
                            }

                            if (CK_SHOW_DW_RESULT_TEXT.Checked == true)
                                read_gw_sens_data_only(tmpIni, RTB_SUMMARY, false);
                        }
                        else
                        {
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\tNOT TESTED\n");
                        }

                        myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\u000C\n");

                        PRG_CREATING_DOC.Value = 92;
                        myDebug_msg("finishing gen NRT sens");
                    }
                    catch (Exception ex)
                    {
                        myDebug_msg("error while gen NRT sens \n" + ex.ToString());
                    }

                    // Freq Offset report
                    try
                    {
                        myDebug_msg("starting gen NRT fofs");
                        rwc.gCreatingDocFlag = 1;
                        set_perf_gw_auto_params(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX);
                        read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX);
                        rwc.gCreatingDocFlag = 0;
                        make_title_box(RTB_TMP, "TEST NAME - FREQUENCY ERROR TOLERANCE");
                        cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                        RTB_TMP.Clear();

                        if (LB_GW_AUTO_FOFS.ForeColor != Color.Black)
                        {
                            SetText(TB_STATUS, "Creating FREQUENCY ERROR TOLERANCE report...");

                            String tmpStr = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_FOFS_RESULT_NAME_STR;

                            read_gw_fofs_header_for_gen_doc(rwc.gRunStat, tmpStr, RTB_TMP, tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);

                            // The RTB_TMP caret is moved to its end before the wait, so the graph
                            // content follows the header.
                            RTB_TMP.SelectionStart = RTB_TMP.Text.Length;
                            RTB_TMP.ScrollToCaret();

                            while (rwc.gCreatingDocFlag == 1)
                            {
                                Thread.Sleep(300);
                                if (rwc.gCreatingDocFlag == 0) break;
                            }
                            // Index 5 draws PER against frequency offset.
                            rwc.gGwtNrtGenDocGraphIdx = 5;
                            PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                            redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[PER vs. FREQ OFFSET", tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            RTB_TMP.Clear();

                            ini tmpIni = null;
                            try
                            {
                                tmpIni = new ini();
                                tmpIni.INIFile(tmpStr);
                            }
                            catch (Exception)
                            {
                                throw;
                            }

                            if (CK_SHOW_DW_RESULT_TEXT.Checked == true)
                                read_gw_fofs_data_only(tmpIni, RTB_SUMMARY, false);
                        }
                        else
                        {
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\tNOT TESTED\n");
                        }


                        myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\u000C\n");
                        PRG_CREATING_DOC.Value = 95;

                        myDebug_msg("finishing gen NRT fofs");
                    }
                    catch (Exception ex)
                    {
                        myDebug_msg("error while gen NRT fofs \n" + ex.ToString());
                    }

                    // CW Interferer/Blocker report
                    try
                    {
                        myDebug_msg("starting gen NRT intf");
                        rwc.gCreatingDocFlag = 1;
                        set_perf_gw_auto_params(perf.PERF_GW_NST_CW_INF_TEST_IDX);
                        read_perf_gw_nrt_test_result_from_file(perf.PERF_GW_NST_CW_INF_TEST_IDX);
                        rwc.gCreatingDocFlag = 0;
                        make_title_box(RTB_TMP, "TEST NAME - CW INTERFERER/BLOCKER IMMUNITY");
                        cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                        RTB_TMP.Clear();

                        if (LB_GW_AUTO_CW_INF.ForeColor != Color.Black)
                        {
                            SetText(TB_STATUS, "Creating CW INTERFERER/BLOCKER IMMUNITY report...");

                            // The CW section first stages tabs, the setup image and two blank
                            // lines in RTB_TMP, so the image comes before the header.
                            myAddText(RTB_TMP, TMP_TEXT, "\t\t\t");
                            add_chart_graph(PERF_CW_SET_IMG, TMP_TEXT);
                            myAddText(RTB_TMP, TMP_TEXT, "\n\n");

                            String tmpStr = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_CW_INF_RESULT_NAME_STR;

                            read_gw_cw_inf_header_for_gen_doc(rwc.gRunStat, tmpStr, RTB_TMP, tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n\u000C\n");

                            while (rwc.gCreatingDocFlag == 1)
                            {
                                Thread.Sleep(300);
                                if (rwc.gCreatingDocFlag == 0) break;
                            }
                            // Index 6 draws the CW interferer graph. Its title has no leading
                            // tabs, unlike the other sections.
                            rwc.gGwtNrtGenDocGraphIdx = 6;
                            PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                            redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "[UNWANTED POWER vs. RELATIVE CW INTERFERER FREQUENCY", tmpFreq);
                            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);
                            RTB_TMP.Clear();

                            ini tmpIni = null;
                            try
                            {
                                tmpIni = new ini();
                                tmpIni.INIFile(tmpStr);
                            }
                            catch (Exception)
                            {
                                throw;
                            }

                            if (CK_SHOW_DW_RESULT_TEXT.Checked == true)
                                read_gw_cw_inf_data_only(tmpIni, RTB_SUMMARY, false);

                            // When the data is present, a form feed is added here and again after
                            // the branch, so this section can end with two form feeds.
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\u000C\n");
                        }
                        else
                        {
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\tNOT TESTED\n");
                        }

                        myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\u000C\n");

                        PRG_CREATING_DOC.Value = 100;
                        myDebug_msg("finishing gen NRT intf");
                    }
                    catch (Exception ex)
                    {
                        myDebug_msg("error while gen NRT intf \n" + ex.ToString());
                    }

                    // Create Doc	
                    idx = 0;

                    // idx is reused as the save flag here: 0 means saved, 1 means the save threw.
                    try
                    {
                        RTB_SUMMARY.SaveFile(saveFileDialog1.FileName + ".rtf", RichTextBoxStreamType.RichText);
                    }
                    catch (Exception)
                    {
                        idx = 1;
                    }

                    if (idx == 0)
                    {
                        Create_pdf_doc(saveFileDialog1.FileName, DOC_ONLY);
                    }

                    try
                    {
                        Process.Start(saveFileDialog1.FileName);
                    }
                    catch (Exception)
                    {
                        // The open step runs whatever the save result; a failure shows a message
                        // asking for a compatible application.
                        MessageBox.Show("Opening file error happened\nDo you have any doc file compatible application");
                    }

                    try
                    {
                        RTB_SUMMARY.Clear();
                        RTB_TMP.Clear();
                    }
                    catch (Exception)
                    {

                    }

                    int tmp3 = 0;

                    // display all show result setting
                    for (tmp3 = 0; tmp3 < CK_GW_AUTO_SHOW_RESULT_F.Length; tmp3++) CK_GW_AUTO_SHOW_RESULT_F[tmp3].Checked = true;
                    // After the report, every frequency and spreading-factor show-result check box
                    // is set back to checked.
                    for (tmp3 = 0; tmp3 < CK_GW_AUTO_SHOW_RESULT_SF.Length; tmp3++) CK_GW_AUTO_SHOW_RESULT_SF[tmp3].Checked = true;

                    PRG_CREATING_DOC.Value = 100;
                    GR_GW_AUTO_REPORT_OPT.Visible = true;
                    // The graph size is reset, the remembered test selection restored and the flag
                    // cleared before the form is re-enabled.
                    set_gw_test_result_graph_size();
                    set_perf_gw_auto_params(w);
                    rwc.gCreatingDocFlag = 0;
                    this.Enabled = true;
                }
            }

        }
        #endregion


        #region "Functions - report"

        //===========================================================================
        // Print doc/html =======================================================
        //===========================================================================
        private void create_final_report_doc()
        {
            // The certification tab is checked first through TAB_MAIN_MENU.SelectedTab; the other
            // cases use rwc.selected_main_menu and its sub-selection fields.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                certCtrl cert;
                cert = get_cur_certctrl(CERT_SELETIVE);
                myDebug_msg("create_final_report_doc() start certi");
                // Selects the first child of the first root node before generating, so the tree
                // needs a root that has a child. This path has no try, so any exception from it
                // reaches the caller.
                cert.Tree.SelectedNode = cert.Tree.Nodes[0].FirstNode;
                // rwc.report_using_html decides HTML or doc output in every branch of this method.
                if (rwc.report_using_html)
                    gen_certi_result_table_html_file_from_rtf(cert.IdNum);
                else
                    gen_certi_result_table_doc_file_from_rtf(cert.IdNum);
            }
            else if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF)
            {
                if (rwc.report_using_html)
                {

                    try
                    {
                        // PER uses the RTB-based HTML builder, while LBT and NRT both go to
                        // gen_perf_result_report_html_file. Errors are swallowed.
                        if (rwc.selected_perf_sub == rwc.SUB_PERF_PER)
                        {
                            create_html_perf_per_report_all_from_rtb(1, "PERFORMANCE TEST RESULT", RTB_TMP, 0);
                        }
                        else if (rwc.selected_perf_sub == rwc.SUB_PERF_LBT)
                        {
                            gen_perf_result_report_html_file();
                        }
                        else if (rwc.selected_perf_sub == rwc.SUB_PERF_NRT)
                        {
                            gen_perf_result_report_html_file();
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
                else
                {
                    try
                    {
                        // The doc path always calls gen_perf_result_report_doc_file, which chooses
                        // its branch by the TAB_PERF_SUB tab, not by rwc.selected_perf_sub.
                        gen_perf_result_report_doc_file();
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Creating report error happened");
                        this.Enabled = true;
                    }
                }
            }
            else if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL)
            {
                // FTC builds the report from the current certCtrl like the certification tab, but
                // without selecting a tree node first. FTR uses the separate update-result
                // builders.
                if (rwc.selected_util_sub == rwc.SUB_UTIL_FTC)
                {
                    myDebug_msg("create_final_report_doc() start certi_fuota");
                    certCtrl cert = get_cur_certctrl(CERT_SELETIVE);
                    if (rwc.report_using_html)
                        gen_certi_result_table_html_file_from_rtf(cert.IdNum);
                    else
                        gen_certi_result_table_doc_file_from_rtf(cert.IdNum);
                }
                else if (rwc.selected_util_sub == rwc.SUB_UTIL_FTR)
                {
                    if (rwc.report_using_html)
                        show_fuota_rwc_result_as_html();
                    else
                        try { gen_fuota_rwc_doc(); } catch (Exception) { rwc.gCreatingDocFlag = 0; }
                }
            }
        }

        /// <summary>
        /// Appends the whole content of a rich-text file to the end of myRtb by loading it into
        /// RTB_TMP and pasting it through the clipboard.
        /// </summary>
        private void add_summary_report(RichTextBox myRtb, string filename)
        {
            // Setting openFileDialog1.FileName is a side effect, left holding the last file added.
            openFileDialog1.FileName = filename;

            try
            {
                // Loading replaces whatever RTB_TMP held. If the file is missing or unreadable,
                // LoadFile throws before anything is pasted, so myRtb stays unchanged and the
                // error is ignored.
                RTB_TMP.LoadFile(filename, RichTextBoxStreamType.RichText);
                RTB_TMP.SelectAll();
                // Copy overwrites the system clipboard, so any clipboard content from before is
                // lost.
                RTB_TMP.Copy();

                // The caret is moved to the end of myRtb so the paste appends instead of replacing
                // a selection.
                myRtb.SelectionStart = myRtb.Text.Length;
                myRtb.ScrollToCaret();
                myRtb.Paste();
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
