/*
 * Generates report content from measured radio results, either as HTML text or as rich text
 * written into RTB_TMP, with dorribex.report_using_html choosing the format in both methods. One
 * method changes which result traces the shown checkboxes select, saves the chart panel to an
 * image file for each frequency or spreading-factor view, and inserts each image into the report.
 * The other formats one row of the packet-error-rate summary from the perf arrays for one test
 * type and item. When item_idx is 0 in rich-text mode, that row is preceded by a bold title row
 * and the column header text. dorribex.gCreatingDocFlag stays at 1 for the whole image run.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Drawing.Drawing2D;
using System.IO.Compression;

namespace PritaVel
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Returns HTML only. In rich-text mode tableStr never grows, so the method returns an
        /// empty string and all output goes into RTB_TMP through myAddText and the image paste
        /// calls.
        /// </summary>
        string redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(Panel myPanel, string DESCRIPT, double[] freq_val)
        {
            // Set to 1 for the duration of image generation and cleared just before the return.
            dorribex.gCreatingDocFlag = 1;

            int n;
            // Clearing RTB_TMP first means each call's rich-text output holds only this section.
            RTB_TMP.Clear();

            string tableStr = "";
            string img_id = "";
            string img_path = "";

            if (dorribex.report_using_html) { tableStr = tableStr + "<h4>" + DESCRIPT + "</h4>"; }
            else
            {
                // Doc-path callers pass the title with "[" but without "]", which is added here.
                myAddText(RTB_TMP, TMP_TEXT, "\n" + DESCRIPT + "]\n");
                // Moving the caret to the end after each insertion makes the next text or image
                // land at the end of the box and not at the old selection.
                RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
            }


            // The three modes are tested with separate ifs and not else-if, so every radio button
            // that is checked produces its own set of images.
            if (RB_GW_AUTO_WRT_FREQ.Checked == true)
            {

                // freq_val must hold at least GW_AUTO_NUM_FREQ entries. Replacing gSepChar with
                // "." keeps a dot decimal separator under any culture, so 868.1 prints as
                // "868.1000".
                for (n = 0; n < perf.GW_AUTO_NUM_FREQ; n++)
                {
                    if (dorribex.report_using_html) { tableStr = tableStr + "<p>@ FREQ " + freq_val[n].ToString("F4").Replace(gSepChar, ".") + " MHz</p>"; }
                    else
                    {
                        RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
                        myAddText(RTB_TMP, TMP_TEXT, "\n\t@ FREQ " + freq_val[n].ToString("F4").Replace(gSepChar, ".") + "MHz\n\n");
                        RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
                    }


                    // set_nrt_freq_view_ck_all_disable runs before one box is checked, so the
                    // panel shows only the current frequency. Only indexes 0 to 3 map to a box, so
                    // for n of 4 or more no frequency box gets checked here.
                    set_nrt_freq_view_ck_all_disable();
                    if (n == 0) { CK_GW_AUTO_SHOW_RESULT_F1.Checked = true; }
                    else if (n == 1) { CK_GW_AUTO_SHOW_RESULT_F2.Checked = true; }
                    else if (n == 2) { CK_GW_AUTO_SHOW_RESULT_F3.Checked = true; }
                    else if (n == 3) { CK_GW_AUTO_SHOW_RESULT_F4.Checked = true; }
                    (img_path, img_id) = get_img_name_ato_panel(myPanel, n);
                    // An empty path from get_img_name_ato_panel means there is no image for this
                    // panel and index, so nothing is saved or inserted.
                    if (img_path.Length > 0)
                    {
                        // Every image is saved at the fixed size perf.GW_AUTO_PIC_SIZE_W by
                        // perf.GW_AUTO_PIC_SIZE_H, whatever the panel's size on screen.
                        save_pnimg_to_file2(myPanel, img_path, perf.GW_AUTO_PIC_SIZE_W, perf.GW_AUTO_PIC_SIZE_H);
                        if (dorribex.report_using_html) { tableStr = tableStr + "<img src =\"" + img_path + "\" id=\"" + img_id + "\" class=\"center\">"; }
                        else
                        {
                            RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
                            // In rich-text mode the file just written is read back and pasted, so
                            // the save must come first.
                            open_img_file_and_paste_to_rtb(TMP_TEXT, img_path, 0, 0, "\n ");
                        }
                    }
                }
            }

            if (RB_GW_AUTO_WRT_SF.Checked == true)
            {
                // In this mode the frequency boxes are all enabled and the spreading-factor boxes
                // are stepped through one at a time.
                set_nrt_freq_view_ck_all_enable();
                for (n = 0; n < perf.GW_AUTO_NUM_SF; n++)
                {
                    if (dorribex.report_using_html) { tableStr = tableStr + "<p> @ " + get_gw_sf_str(n) + "</p>"; }
                    else
                    {
                        RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
                        myAddText(RTB_TMP, TMP_TEXT, "\n\t\t" + DESCRIPT + " @ " + get_gw_sf_str(n) + "\n\n");
                        RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
                    }
                    set_nrt_sf_view_ck_all_disable();
                    // CK_GW_AUTO_SHOW_RESULT_SF must have at least GW_AUTO_NUM_SF elements, or
                    // this indexing throws.
                    CK_GW_AUTO_SHOW_RESULT_SF[n].Checked = true;
                    // Invalidate asks the panel to repaint with the new selection before it is
                    // captured.
                    myPanel.Invalidate();
                    (img_path, img_id) = get_img_name_ato_panel(myPanel, n);
                    if (img_path.Length > 0)
                    {
                        save_pnimg_to_file2(myPanel, img_path, perf.GW_AUTO_PIC_SIZE_W, perf.GW_AUTO_PIC_SIZE_H);
                        if (dorribex.report_using_html) { tableStr = tableStr + "<img src =\"" + img_path + "\" id=\"" + img_id + "\" class=\"center\">"; }
                        else
                        {
                            RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
                            open_img_file_and_paste_to_rtb(TMP_TEXT, img_path, 0, 0, "\n ");
                        }
                    }
                }
            }
            // The combined view enables every frequency and spreading-factor box and saves a
            // single image, always with index 0. The description text comes after the image here,
            // not before it.
            if (RB_GW_AUTO_WRT_FSF.Checked == true)
            {
                set_nrt_sf_view_ck_all_enable();
                set_nrt_freq_view_ck_all_enable();
                myPanel.Invalidate();
                (img_path, img_id) = get_img_name_ato_panel(myPanel, 0);
                if (img_path.Length > 0)
                {
                    save_pnimg_to_file2(myPanel, img_path, perf.GW_AUTO_PIC_SIZE_W, perf.GW_AUTO_PIC_SIZE_H);
                    if (dorribex.report_using_html) { tableStr = tableStr + "<img src =\"" + img_path + "\" id=\"" + img_id + "\" class=\"center\">"; }
                    else
                    {
                        RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
                        open_img_file_and_paste_to_rtb(TMP_TEXT, img_path, 0, 0, "\n ");
                        // Blocks the calling thread for half a second after each rich-text paste
                        // in this mode.
                        Thread.Sleep(500);
                    }
                }
                if (dorribex.report_using_html) { tableStr = tableStr + "<p>" + DESCRIPT + "</p>"; }
                else
                {
                    RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();
                    myAddText(RTB_TMP, TMP_TEXT, "\n\t\t" + DESCRIPT + "\n\n");
                    RTB_TMP.SelectionStart = RTB_TMP.Text.Length; RTB_TMP.ScrollToCaret();

                }
            }

            dorribex.gCreatingDocFlag = 0;
            return tableStr;

        }

        /// <summary>
        /// type picks which of the five perf array families (CLB, CLC, RX1, RX2, GW) supplies the
        /// values. Cells start as a single space, so an untested or out-of-range item still yields
        /// empty-looking cells and not missing ones. test_result is the value that
        /// get_result_text_ato_value turns into the verdict text.
        /// </summary>
        private string create_perf_per_sub_line(int type, int item_idx, string TestTitle, string PerResult_TitleStr, string Final_verdict
            , string MakeRowStrSingleTitle, string MakeRowStrPerTbl, int test_result)
        {

            string perf_spec_val = " ";
            string perf_result_val = " ";
            string mstr = "";
            string title_str = "";
            string verdict_str = " ";
            string margin_val = " ";
            string perf_sf_val = " ";
            string perf_start_pw_val = " ";
            string perf_step_pw_val = " ";
            string perf_num_step_val = " ";
            string perf_tgt_per_val = " ";
            string perf_tgt_num_packet_val = " ";

            // These starting values match no measurement. A PER of 10 is outside 0 to 1, so the
            // margin stays blank, and a sensitivity of -1000 is below -200, so the result stays
            // blank when no branch loads real data.
            double retrieved_ck = 10;
            double retrieved_sens = -1000;

            if (type == perf.CLB_PER)
            {

                // Each branch reads its arrays only when item_idx is below perf.IDX_END_OF_RX1 and
                // the item was tested. Otherwise the space defaults and the starting values are
                // kept.
                if (item_idx < perf.IDX_END_OF_RX1 && test_result != NOT_TESTED)
                {
                    perf_start_pw_val = perf.LORA_PERF_PING_TESTED_POW_START[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_spec_val = perf.LORA_PERF_PING_TESTED_SENS_CRITERIA[item_idx].ToString().Replace(gSepChar, ".");
                    perf_step_pw_val = perf.LORA_PERF_PING_TESTED_POW_STEP[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_num_step_val = perf.LORA_PERF_PING_TESTED_NUM_POW[item_idx].ToString();
                    perf_tgt_per_val = perf.LORA_PERF_PING_TESTED_TARGET_PER[item_idx].ToString("F3").Replace(gSepChar, ".");
                    perf_tgt_num_packet_val = perf.LORA_PERF_PING_TESTED_NUM_PACKET[item_idx].ToString("F0");
                    // This is the last power of the sweep, start minus step times (count minus 1).
                    // For example, start -120, step 0.5 and 21 steps give -120 - 0.5*20 = -130.0.
                    // It fills the fourth column, Perf_per_summary_title[3].
                    perf_sf_val = (perf.LORA_PERF_PING_TESTED_POW_START[item_idx] - (perf.LORA_PERF_PING_TESTED_POW_STEP[item_idx] * (perf.LORA_PERF_PING_TESTED_NUM_POW[item_idx] - 1))).ToString("F1").Replace(gSepChar, ".");

                    retrieved_ck = perf.LORA_PERF_PING_MEASURED_PER[item_idx];
                    retrieved_sens = perf.LORA_PERF_PING_MEASURED_SENS[item_idx];
                }

            }

            else if (type == perf.CLC_PER)
            {
                if (item_idx < perf.IDX_END_OF_RX1 && test_result != NOT_TESTED)
                {
                    perf_start_pw_val = perf.LORA_PERF_RXC_TESTED_POW_START[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_spec_val = perf.LORA_PERF_RXC_TESTED_SENS_CRITERIA[item_idx].ToString().Replace(gSepChar, ".");
                    perf_step_pw_val = perf.LORA_PERF_RXC_TESTED_POW_STEP[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_num_step_val = perf.LORA_PERF_RXC_TESTED_NUM_POW[item_idx].ToString();
                    perf_tgt_per_val = perf.LORA_PERF_RXC_TESTED_TARGET_PER[item_idx].ToString("F3").Replace(gSepChar, ".");
                    perf_tgt_num_packet_val = perf.LORA_PERF_RXC_TESTED_NUM_PACKET[item_idx].ToString("F0");
                    perf_sf_val = (perf.LORA_PERF_RXC_TESTED_POW_START[item_idx] - (perf.LORA_PERF_RXC_TESTED_POW_STEP[item_idx] * (perf.LORA_PERF_RXC_TESTED_NUM_POW[item_idx] - 1))).ToString("F1").Replace(gSepChar, ".");

                    retrieved_ck = perf.LORA_PERF_RXC_MEASURED_PER[item_idx];
                    retrieved_sens = perf.LORA_PERF_RXC_MEASURED_SENS[item_idx];

                }
            }

            else if (type == perf.RX1_PER)
            {
                if (item_idx < perf.IDX_END_OF_RX1 && test_result != NOT_TESTED)
                {
                    perf_start_pw_val = perf.LORA_PERF_RX1_TESTED_POW_START[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_spec_val = perf.LORA_PERF_RX1_TESTED_SENS_CRITERIA[item_idx].ToString();
                    perf_step_pw_val = perf.LORA_PERF_RX1_TESTED_POW_STEP[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_num_step_val = perf.LORA_PERF_RX1_TESTED_NUM_POW[item_idx].ToString();
                    perf_tgt_per_val = perf.LORA_PERF_RX1_TESTED_TARGET_PER[item_idx].ToString("F3").Replace(gSepChar, ".");
                    perf_tgt_num_packet_val = perf.LORA_PERF_RX1_TESTED_NUM_PACKET[item_idx].ToString("F0");
                    perf_sf_val = (perf.LORA_PERF_RX1_TESTED_POW_START[item_idx] - (perf.LORA_PERF_RX1_TESTED_POW_STEP[item_idx] * (perf.LORA_PERF_RX1_TESTED_NUM_POW[item_idx] - 1))).ToString("F1").Replace(gSepChar, ".");

                    retrieved_ck = perf.LORA_PERF_RX1_MEASURED_PER[item_idx];
                    retrieved_sens = perf.LORA_PERF_RX1_MEASURED_SENS[item_idx];

                }
            }

            else if (type == perf.RX2_PER)
            {
                if (item_idx < perf.IDX_END_OF_RX1 && test_result != NOT_TESTED)
                {
                    perf_start_pw_val = perf.LORA_PERF_RX2_TESTED_POW_START[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_spec_val = perf.LORA_PERF_RX2_TESTED_SENS_CRITERIA[item_idx].ToString();
                    perf_step_pw_val = perf.LORA_PERF_RX2_TESTED_POW_STEP[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_num_step_val = perf.LORA_PERF_RX2_TESTED_NUM_POW[item_idx].ToString();
                    perf_tgt_per_val = perf.LORA_PERF_RX2_TESTED_TARGET_PER[item_idx].ToString("F3").Replace(gSepChar, ".");
                    perf_tgt_num_packet_val = perf.LORA_PERF_RX2_TESTED_NUM_PACKET[item_idx].ToString("F0");
                    perf_sf_val = (perf.LORA_PERF_RX2_TESTED_POW_START[item_idx] - (perf.LORA_PERF_RX2_TESTED_POW_STEP[item_idx] * (perf.LORA_PERF_RX2_TESTED_NUM_POW[item_idx] - 1))).ToString("F1").Replace(gSepChar, ".");

                    retrieved_ck = perf.LORA_PERF_RX2_MEASURED_PER[item_idx];
                    retrieved_sens = perf.LORA_PERF_RX2_MEASURED_SENS[item_idx];

                }
            }

            else if (type == perf.GW_PER)
            {
                if (item_idx < perf.IDX_END_OF_RX1 && test_result != NOT_TESTED)
                {
                    perf_start_pw_val = perf.LORA_PERF_GW_TESTED_POW_START[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_spec_val = perf.LORA_PERF_GW_TESTED_SENS_CRITERIA[item_idx].ToString();
                    perf_step_pw_val = perf.LORA_PERF_GW_TESTED_POW_STEP[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_num_step_val = perf.LORA_PERF_GW_TESTED_NUM_POW[item_idx].ToString();
                    perf_tgt_per_val = perf.LORA_PERF_GW_TESTED_TARGET_PER[item_idx].ToString("F3").Replace(gSepChar, ".");
                    perf_tgt_num_packet_val = perf.LORA_PERF_GW_TESTED_NUM_PACKET[item_idx].ToString("F1").Replace(gSepChar, ".");
                    perf_sf_val = (perf.LORA_PERF_GW_TESTED_POW_START[item_idx] - (perf.LORA_PERF_GW_TESTED_POW_STEP[item_idx] * (perf.LORA_PERF_GW_TESTED_NUM_POW[item_idx] - 1))).ToString("F1").Replace(gSepChar, ".");

                    retrieved_ck = perf.LORA_PERF_GW_MEASURED_PER[item_idx];
                    retrieved_sens = perf.LORA_PERF_GW_MEASURED_SENS[item_idx];

                }
            }


            // Only the first item of a table adds the title row, which holds the test title and
            // the final verdict, and then the header string PerResult_TitleStr. In HTML mode
            // nothing is added here.
            if (item_idx == 0)
            {
                title_str = TestTitle + "  :  " + Final_verdict;
                if (dorribex.report_using_html == false)
                {
                    // The text uses RTF control words: \b and \b0 toggle bold, \cell ends a cell,
                    // \row ends a row, \intbl marks paragraphs inside a table, and \fs18 sets the
                    // font size in half-points.
                    mstr += (MakeRowStrSingleTitle + @"\b " + title_str + @"\b0 \cell \row \intbl\fs18 " + MakeRowStrPerTbl);
                    mstr += PerResult_TitleStr;
                }
            }

            try
            {
                if (test_result != TESTED_NO)
                {
                    // Sensitivity of 10 or more prints "NA", below -200 prints blank (this covers
                    // the -1000 starting value), and anything else prints with one decimal, so
                    // -132.46 becomes "-132.5".
                    if (retrieved_sens >= 10) { perf_result_val = "NA"; }
                    else if (retrieved_sens < -200) { perf_result_val = ""; }
                    else { perf_result_val = retrieved_sens.ToString("F1").Replace(gSepChar, "."); }
                    // The margin cell shows the measured PER with three decimals only when it lies
                    // between 0 and 1, so 0.0123 prints "0.012" and the starting value of 10
                    // prints blank.
                    if (retrieved_ck > 1.0 || retrieved_ck < 0.0) { margin_val = ""; }
                    else { margin_val = retrieved_ck < 3276.7 ? retrieved_ck.ToString("F3").Replace(gSepChar, ".") : "NA"; }
                    verdict_str = get_result_text_ato_value(test_result);
                }
                else
                {
                    margin_val = "";
                    perf_result_val = "";
                    verdict_str = get_result_text_ato_value(test_result);
                }
            }
            catch (Exception)
            {
                // Any exception in the formatting above, including one from
                // get_result_text_ato_value, leaves blank result and margin cells and the verdict
                // "NOT TESTED".
                perf_result_val = "";
                margin_val = "";
                verdict_str = "NOT TESTED";
            }

            bool tested = false;
            // Both branches read the Visible flag of perf.PerfTestItemLB[item_idx], so a row is
            // written only for a visible item. Any other type value leaves tested false and adds
            // no row.
            if (type == perf.CLB_PER || type == perf.CLC_PER || type == perf.RX1_PER || type == perf.GW_PER) { tested = perf.PerfTestItemLB[item_idx].Visible; }
            else if (type == perf.RX2_PER) { tested = perf.PerfTestItemLB[item_idx].Visible; }

            if (tested)
            {
                string t2 = "";
                string t3 = perf.PerfTestItemLB[item_idx].Text;
                // The label's text is cut to a short name: four characters for DR10 to DR13 and
                // three otherwise. So "DR12 ..." gives "DR12" and "DR5 ..." gives "DR5". The text
                // must be at least that long, or Substring throws.
                t2 = (t3.Contains("DR10") || t3.Contains("DR11") || t3.Contains("DR12") || t3.Contains("DR13")) ? t3.Substring(0, 4) : t3.Substring(0, 3);
                title_str = " " + t2;



                if (dorribex.report_using_html)
                {
                    // In HTML mode each row becomes one object keyed by Perf_per_summary_title[0]
                    // to [9], ending in a comma so rows can be joined one after another into a
                    // list.
                    mstr = mstr + "{\"" + perf.Perf_per_summary_title[0] + "\":\"" + title_str + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[1] + "\":\"" + perf_start_pw_val + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[2] + "\":\"" + perf_step_pw_val + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[3] + "\":\"" + perf_sf_val + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[4] + "\":\"" + perf_tgt_per_val + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[5] + "\":\"" + perf_tgt_num_packet_val + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[6] + "\":\"" + perf_spec_val + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[7] + "\":\"" + perf_result_val + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[8] + "\":\"" + margin_val + "\",";
                    mstr = mstr + "\"" + perf.Perf_per_summary_title[9] + "\":\"" + verdict_str + "\"},";

                    
                }
                else
                {
                    // The rich-text row has nine cells. Result and margin share one cell as
                    // "result/margin", for example "-132.5/0.012".
                    mstr = mstr + MakeRowStrPerTbl + title_str + @"\cell \intbl\fs17 ";
                    mstr = mstr + perf_start_pw_val + @"\cell \intbl\fs17 ";
                    mstr = mstr + perf_step_pw_val + @"\cell \intbl\fs17 ";
                    mstr = mstr + perf_sf_val + @"\cell \intbl\fs17  ";
                    mstr = mstr + perf_tgt_per_val + @"\cell \intbl\fs17 ";
                    mstr = mstr + perf_tgt_num_packet_val + @"\cell \intbl\fs17 ";
                    mstr = mstr + perf_spec_val + @"\cell \intbl\fs17 ";
                    mstr = mstr + perf_result_val + @"/" + margin_val + @"\cell \intbl\fs17 ";
                    mstr = mstr + verdict_str + @"\cell \intbl\fs17 \row ";
                }
            }

            // Returns an empty string when the item is hidden and no title row was added.
            return mstr;
        }


    }
}
