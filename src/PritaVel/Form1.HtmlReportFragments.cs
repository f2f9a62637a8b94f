/*
 * Assembles HTML fragments for the test report from each test's saved results.
 * get_perf_nrt_html_from_each_ini builds up to five gateway test sections, chosen by nrt_idx. For
 * each one it loads the saved result file into the scratch rich text box, converts it to HTML
 * under collapsible title and data buttons, and adds graphs drawn on a temporary panel. It writes
 * the fragment to an .html file beside the result file and returns the accumulated markup.
 * insert_perf_per_data_as_html picks a range of test indexes from report_sel, the DUT type and the
 * device class, then joins the per-item .html fragments already on disk, creating any that are
 * missing. Both methods share the progress bar, rwc's document counter and flags, and the label
 * colors and result arrays that record which items ran.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms.VisualStyles;

using System.Net.Sockets;

using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Builds the gateway test part of the report. One of the five single-test constants in
        /// nrt_idx produces only that section, and perf.NRT_ALL produces all five in order.
        /// item_div is never reset between sections, so under NRT_ALL each later section's .html
        /// file also holds the markup of the sections before it, and the returned string holds all
        /// of them. Each section sits in its own try block, so a failure ends only that section's
        /// remaining steps and the next section still runs.
        /// </summary>
        String get_perf_nrt_html_from_each_ini(int nrt_idx)
        {
            ini perf_ini = null;
            String nl = System.Environment.NewLine;
            String item_div="";
            string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
            String perf_html_filename = "";
            // Four fixed frequency values passed unchanged to every header reader and graph
            // routine below.
            double[] FREQ = new double[4] { 867.1, 867.3, 867.5, 867.9 };

            // Takes one value from the shared rwc.doc_idx counter and advances it by one; every
            // later button and block id in this method is counted up locally from item_n.
            int item_n = rwc.doc_idx++;

            // Raised for the whole build and lowered only when execution reaches the end of the
            // method.
            rwc.gCreatingDocFlag = 1;            
            // Puts the bar at the start of whatever window the previous build left in
            // rwc.nrt_prg_start.
            PRG_CREATING_DOC.Value = rwc.nrt_prg_start;

            // Section 1, TX output power, runs when asked for alone or as part of NRT_ALL.
            if ((nrt_idx == perf.NRT_POWER_TABLE) || (nrt_idx == perf.NRT_ALL))
            {
                try
                {
                    // The panel name pairs the title button with the block it expands; it is
                    // renamed for the DATA block further down.
                    String panel_name1 = "panel_nrt_tx_all";
                    String item_str = " 1. TX OUT POWER MEASUREMENT";
                    perf_html_filename = PrjData.DutPath + @"\" + PrjData.DutName + perf.GW_TXPOW_RESULT_NAME_STR;
                    // A label still black means the test never ran, and the else branch writes
                    // only a Not Tested line.
                    if (LB_GW_AUTO_TX_TABLE.ForeColor != Color.Black)
                    {
                        RTB_TMP.Clear();
                        // Loads this test's parameters before the header is read, so the reader
                        // and converter work with the TX power settings.
                        set_perf_gw_auto_params(perf.PERF_GW_NST_TXPOW_TEST_IDX);
                        make_title_box(RTB_TMP, "TEST NAME - TX OUTPUT POWER CALIBRATION");
                        // Trace: if doc_idx was 5 on entry, item_n becomes 6 here, the title
                        // button uses 6, the header conversion uses 6, and the DATA button and
                        // table use 8.
                        item_n=item_n+1;
                        item_div += insert_pbutton_for_item_title(item_n, panel_name1, item_str);
                        // Resets the bar and opens a 0 to 2 window for the header conversion.
                        PRG_CREATING_DOC.Value = 0;
                        rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                        rwc.nrt_prg_stop = 2;
                        SetText(TB_STATUS, "Creating TX OUTPUT POWER CALIBRATION report...");
                        // Result file is DutPath\DutName followed by
                        // perf.GW_TXPOW_RESULT_NAME_STR; the same string with ".ini" replaced by
                        // ".html" names the fragment written below.
                        perf_html_filename = PrjData.DutPath + @"\" + PrjData.DutName + perf.GW_TXPOW_RESULT_NAME_STR;
                        myDebug_msg("fname=" + perf_html_filename);
                        // Fills RTB_TMP with the header part of the result, using the current run
                        // status and the frequency list.
                        read_gw_txpow_header_for_gen_doc(rwc.gRunStat, perf_html_filename, RTB_TMP, FREQ);

                        item_div += "<div class=\"result_box\">";
                        // The outline flag is raised only around the header conversion and lowered
                        // right after it, so data tables are converted without it.
                        rwc.resultbox_outline_start = 1;

                        // Post-increment: this block gets the current id and item_n moves on by
                        // one for the next step.
                        item_div += convert_perf_nrt_test_item_rtf_to_html(item_n++, RTB_TMP);
                        rwc.resultbox_outline_start = 0;
                        item_div += "<br></div>";
                        // A failure while loading or reading the data loses only the DATA block;
                        // the header already in item_div is kept and the file is still written.
                        try
                        {
                            // Opens a 2 to 10 window for loading and converting the data table.
                            PRG_CREATING_DOC.Value = 2;
                            rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                            rwc.nrt_prg_stop = 10;
                            // A fresh ini object is loaded from the same result file whose header
                            // was just read.
                            perf_ini = new ini();
                            perf_ini.INIFile(perf_html_filename);
                            RTB_TMP.Clear();
                            // Refills the cleared scratch box with the table values only.
                            read_gw_txpow_data_only(perf_ini, RTB_TMP, true);
                            panel_name1 = "panel_nrt_tx_data";
                            item_n ++;
                            item_div += "<br>";
                            item_div += insert_pbutton_for_data(item_n, panel_name1, "DATA");
                            item_div += convert_perf_nrt_test_item_rtf_to_html(item_n, RTB_TMP);
                            item_div += "<br></div>";
                        }
                        catch (Exception) { }

                        // Closes the section's wrapper after the DATA block.
                        item_div += "<br></div><br><br>";
                        // Appends a newline, form feed and newline to the summary box, separating
                        // what follows from this section.
                        myAddText(RTB_SUMMARY,  SUMMARY_TEXT, "\n\f\n");
                       myDebug_msg("finishing gen NRT pow");
                    }
                    else
                    {
                        // Untested item: a navy title and a gray Not Tested line, with no button,
                        // file read or graph.
                        item_div = item_div + "<span style=\"font-size:12.0pt; font-family:'Calibri'; color:navy\">" + item_str + "</span>" + nl;
                        item_div = item_div + "<span style=\"color:gray\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </span>" + nl;
                    }
                    // write html           
                    using (StreamWriter outputFile = new StreamWriter(perf_html_filename.Replace(".ini", ".html")))
                    {
                        outputFile.WriteLine(item_div.ToString());
                    }
                    // Moves the bar to the end of the current window and makes that the start for
                    // the next section.
                    PRG_CREATING_DOC.Value = rwc.nrt_prg_stop;
                    rwc.nrt_prg_start = PRG_CREATING_DOC.Value;


                }
                catch (Exception ex) { myDebug_msg("error while gen NRT pow \n" + ex.ToString()); }
            }
            // Section 2, RSSI and packet error results, with four graphs and an optional data
            // table.
            if ((nrt_idx == perf.NRT_RSSI) || (nrt_idx == perf.NRT_ALL))
            {
            
                try
                {

                    String panel_name2 = "panel_nrt_rssi_all";
                    // Item title is the label's own text with a "2." prefix.
                    String item_str = " 2. " + LB_GW_AUTO_RSSI.Text;
                    if (LB_GW_AUTO_RSSI.ForeColor != Color.Black)
                    {
                        // Loads the RSSI test parameters before its header and graphs are
                        // produced.
                        set_perf_gw_auto_params(perf.PERF_GW_NST_RSSI_TEST_IDX);
                        item_n++;
                        item_div += insert_pbutton_for_item_title(item_n, panel_name2, item_str);
                        RTB_TMP.Clear();

                        // Reads the file named with perf.GW_PER_RESULT_NAME_STR; the fragment is
                        // written beside it as .html.
                        perf_html_filename = PrjData.DutPath + @"\" + PrjData.DutName + perf.GW_PER_RESULT_NAME_STR;
                        read_gw_rssi_header_for_gen_doc(rwc.gRunStat, perf_html_filename, RTB_TMP, FREQ);

                        item_div += "<div class=\"result_box\">";
                        rwc.resultbox_outline_start = 1;
                        
                        // Opens a 10 to 15 window for the header and graphs.
                        PRG_CREATING_DOC.Value = 10;
                        rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                        rwc.nrt_prg_stop = 15;

                        // Header conversion takes the current id, then item_n advances so the
                        // GRAPH button gets the next one.
                        item_div += convert_perf_nrt_test_item_rtf_to_html(item_n++, RTB_TMP);
                        
                        rwc.resultbox_outline_start = 0;
                        item_div += "<br></div><br>";
                        // Graph indexes 0 to 3 pick the four plots of this section in turn; each
                        // index is set and the panel invalidated before the routine appends that
                        // plot's HTML under its caption.
                        rwc.gGwtNrtGenDocGraphIdx = 0;
                        PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                        item_div += insert_pbutton_for_data(item_n, panel_name2, "GRAPH");
                        item_div += redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[PER vs. POWER]", FREQ);
                        
                        rwc.gGwtNrtGenDocGraphIdx = 1;
                        PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                        item_div += redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[SNR vs. POWER]", FREQ);

                        rwc.gGwtNrtGenDocGraphIdx = 2;
                        PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                        item_div += redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[RSSI MEAN vs. POWER]", FREQ);

                        rwc.gGwtNrtGenDocGraphIdx = 3;
                        PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                        item_div += redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[RSSI ERR vs. POWER]", FREQ);

                        // Closes the container opened with the GRAPH button.
                        item_div = item_div + "</div>" + nl;
                        // With the box unchecked the section ends after the graphs.
                        if (CK_ADD_NRT_DATA_ALSO.Checked)
                        {
                            // Opens a 15 to 50 window for the optional data table.
                            PRG_CREATING_DOC.Value = 15;
                            rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                            rwc.nrt_prg_stop = 50;
                            RTB_TMP.Clear();
                            // Clearing perf_ini first means a failed construction leaves null
                            // rather than an object from an earlier section; a load failure is
                            // swallowed and the reader still runs.
                            perf_ini = null;
                            try
                            {
                                perf_ini = new ini();
                                perf_ini.INIFile(perf_html_filename);
                            }
                            catch (Exception) { }

                            // Fills the scratch box with the table values read from the loaded
                            // file.
                            read_gw_per_rssi_data_only(perf_ini, RTB_TMP, true);

                            panel_name2 = "panel_nrt_rssi_data";
                            item_n++;
                            item_div += "<br>";
                            item_div += insert_pbutton_for_data(item_n, panel_name2, "DATA");
                            // Data tables in this section go through the _2 conversion routine
                            // rather than the one used for headers.
                            item_div += convert_perf_nrt_test_item_rtf_to_html_2(item_n++, RTB_TMP);
                            item_div += "<br></div>";
                        }

                        // Closes the section's wrapper after the graphs and any DATA block.
                        item_div += "<br></div><br><br>";

                        // Marks the tested RSSI path as reaching the halfway point of the whole
                        // build.
                        PRG_CREATING_DOC.Value = 50;

                    }
                    else
                    {
                        // Untested RSSI item: title and Not Tested line only.
                        item_div = item_div + "<span style=\"font-size:12.0pt; font-family:'Calibri'; color:navy\">" + item_str + "</span>" + nl;
                        item_div = item_div + "<span style=\"color:gray\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </span>" + nl;
                    }

                    // write html           
                    using (StreamWriter outputFile = new StreamWriter(perf_html_filename.Replace(".ini", ".html")))
                    {
                        outputFile.WriteLine(item_div.ToString());
                    }

                    // Bar jumps to the end of the current window, which becomes the next section's
                    // start.
                    PRG_CREATING_DOC.Value = rwc.nrt_prg_stop;
                    rwc.nrt_prg_start = PRG_CREATING_DOC.Value;


                }
                catch (Exception ex) { myDebug_msg("error while gen NRT rssi \n" + ex.ToString()); }
            }
            // Section 3, sensitivity, with one graph and an optional data table.
            if ((nrt_idx == perf.NRT_SENS) || (nrt_idx == perf.NRT_ALL))
            {

                try
                {

                    String panel_name3 = "panel_nrt_sens_all";
                    String item_str = " 3. " + LB_GW_AUTO_SENS.Text;
                    // The window is set before the tested check, so the untested path also ends by
                    // moving the bar to 90.
                    rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                    rwc.nrt_prg_stop = 90;
                    if (LB_GW_AUTO_SENS.ForeColor != Color.Black)
                    {
                        // Loads the sensitivity test parameters before its header is read.
                        set_perf_gw_auto_params(perf.PERF_GW_NST_SENS_TEST_IDX);
                        item_n++;
                        item_div += insert_pbutton_for_item_title(item_n, panel_name3, item_str);

                        // Opens a 50 to 65 window for the header and graph.
                        PRG_CREATING_DOC.Value = 50;
                        rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                        rwc.nrt_prg_stop = 65;
                        RTB_TMP.Clear();

                        // Reads the file named with perf.GW_SENS_RESULT_NAME_STR.
                        perf_html_filename = PrjData.DutPath + @"\" + PrjData.DutName + perf.GW_SENS_RESULT_NAME_STR;
                        read_gw_sens_header_for_gen_doc(rwc.gRunStat, perf_html_filename, RTB_TMP, FREQ);


                        // The wrapper opened here holds only the header and is closed three steps
                        // later.
                        item_div += "<div class=\"result_box\">";
                        rwc.resultbox_outline_start = 1;

                        item_div += convert_perf_nrt_test_item_rtf_to_html(item_n++, RTB_TMP);
                        rwc.resultbox_outline_start = 0;
                        item_div += "<br></div>";

                        // Graph index 4 selects the sensitivity plot.
                        rwc.gGwtNrtGenDocGraphIdx = 4;
                        PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                        item_div += insert_pbutton_for_data(item_n, panel_name3, "GRAPH");
                        item_div += redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[SENSITIVITY vs. POWER]", FREQ);

                        item_div = item_div + "</div>" + nl;
                        // The optional data table gets the 65 to 90 window.
                        if (CK_ADD_NRT_DATA_ALSO.Checked)
                        {
                            PRG_CREATING_DOC.Value = 65;
                            rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                            rwc.nrt_prg_stop = 90;
                            RTB_TMP.Clear();
                            // Clearing perf_ini first means a failed construction leaves null; a
                            // load failure is swallowed and the reader still runs.
                            perf_ini = null;
                            try
                            {
                                perf_ini = new ini();
                                perf_ini.INIFile(perf_html_filename);
                            }
                            catch (Exception) { }

                            read_gw_per_rssi_data_only(perf_ini, RTB_TMP, true);

                            // DATA block gets its own panel id so its button expands only the
                            // table.
                            panel_name3 = "panel_nrt_sens_data";
                            item_n++;
                            item_div += "<br>";
                            item_div += insert_pbutton_for_data(item_n, panel_name3, "DATA");
                            item_div += convert_perf_nrt_test_item_rtf_to_html_2(item_n++, RTB_TMP);
                            item_div += "<br></div>";
                        }

                        // Closes the section's wrapper.
                        item_div += "<br></div><br><br>";

                    }
                    else
                    {
                        // Untested sensitivity item: title and Not Tested line only.
                        item_div = item_div + "<span style=\"font-size:12.0pt; font-family:'Calibri'; color:navy\">" + item_str + "</span>" + nl;
                        item_div = item_div + "<span style=\"color:gray\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </span>" + nl;
                    }

                    // write html           
                    using (StreamWriter outputFile = new StreamWriter(perf_html_filename.Replace(".ini", ".html")))
                    {
                        outputFile.WriteLine(item_div.ToString());
                    }

                    // Sets the bar to the 90 mark before the section's closing update.
                    PRG_CREATING_DOC.Value = 90; //total
                    myDebug_msg("finishing gen NRT sens");
                    PRG_CREATING_DOC.Value = rwc.nrt_prg_stop;
                    rwc.nrt_prg_start = PRG_CREATING_DOC.Value;

                }
                catch (Exception ex) { myDebug_msg("error while gen NRT sens \n" + ex.ToString()); }
            }
            // Section 4, frequency offset tolerance, with one graph and an optional data table.
            if ((nrt_idx == perf.NRT_FOFS) || (nrt_idx == perf.NRT_ALL))
            {
                try
                {

                    String panel_name4 = "panel_nrt_fofs_all";
                    String item_str = " 4. " + LB_GW_AUTO_FOFS.Text;
                    // The window is set before the tested check, so the untested path ends with
                    // the bar at 95.
                    rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                    rwc.nrt_prg_stop = 95;

                    if (LB_GW_AUTO_FOFS.ForeColor != Color.Black)
                    {
                        // Loads the frequency tolerance test parameters before the header is read.
                        set_perf_gw_auto_params(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX);
                        item_n++;
                        item_div += insert_pbutton_for_item_title(item_n, panel_name4, item_str);

                        // Reads the file named with perf.GW_FOFS_RESULT_NAME_STR.
                        perf_html_filename = PrjData.DutPath + @"\" + PrjData.DutName + perf.GW_FOFS_RESULT_NAME_STR;

                        RTB_TMP.Clear();
                        // Opens a 90 to 93 window for the header and graph.
                        PRG_CREATING_DOC.Value = 90;
                        rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                        rwc.nrt_prg_stop = 93;

                        read_gw_fofs_header_for_gen_doc(rwc.gRunStat, perf_html_filename, RTB_TMP, FREQ);

                        item_div += "<div class=\"result_box\">";
                        rwc.resultbox_outline_start = 1;

                        
                        item_div += convert_perf_nrt_test_item_rtf_to_html(item_n++, RTB_TMP);

                        rwc.resultbox_outline_start = 0;
                        item_div += "<br></div>";

                        // Graph index 5 selects the packet error versus frequency offset plot.
                        rwc.gGwtNrtGenDocGraphIdx = 5;
                        PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                        item_div += insert_pbutton_for_data(item_n, panel_name4, "GRAPH");
                        item_div += redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP, "\t\t[PER vs. FREQ OFFSET]", FREQ);

                        item_div = item_div + "</div>" + nl;
                        
                        // The optional data table gets the 93 to 95 window.
                        if (CK_ADD_NRT_DATA_ALSO.Checked)
                        {
                            PRG_CREATING_DOC.Value = 93;
                            rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                            rwc.nrt_prg_stop = 95;
                            RTB_TMP.Clear();
                            // Clearing perf_ini first means a failed construction leaves null; a
                            // load failure is swallowed and the reader still runs.
                            perf_ini = null;
                            try
                            {
                                perf_ini = new ini();
                                perf_ini.INIFile(perf_html_filename);
                            }
                            catch (Exception) { }

                            // Reads the offset table into the scratch box for the DATA block.
                            read_gw_fofs_data_only(perf_ini, RTB_TMP, true);

                            panel_name4 = "panel_nrt_fofs_data";
                            item_n ++;
                            item_div += "<br>";
                            item_div += insert_pbutton_for_data(item_n, panel_name4, "DATA");
                            item_div += convert_perf_nrt_test_item_rtf_to_html_2(item_n++, RTB_TMP);
                            item_div += "<br></div>";
                        }

                        item_div += "<br></div><br><br>";
                    }
                    else
                    {
                        // Untested frequency offset item: title and Not Tested line only.
                        item_div = item_div + "<span style=\"font-size:12.0pt; font-family:'Calibri'; color:navy\">" + item_str + "</span>" + nl;
                        item_div = item_div + "<span style=\"color:gray\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </span>" + nl;
                    }

                    // write html           
                    using (StreamWriter outputFile = new StreamWriter(perf_html_filename.Replace(".ini", ".html")))
                    {
                        outputFile.WriteLine(item_div.ToString());
                    }

                    PRG_CREATING_DOC.Value = rwc.nrt_prg_stop;
                    rwc.nrt_prg_start = PRG_CREATING_DOC.Value;


                }
                catch (Exception ex) { myDebug_msg("error while gen NRT fofs \n" + ex.ToString()); }
            }
            // Section 5, CW interference, the last section; it brings the bar to 100.
            if ((nrt_idx == perf.NRT_CW) || (nrt_idx == perf.NRT_ALL))
            {
                try
                {

                    String panel_name5 = "panel_nrt_cwinf_all";
                    String item_str = " 5. " + LB_GW_AUTO_CW_INF.Text;
                    // Window set before the tested check, so the untested path ends at 100.
                    rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                    rwc.nrt_prg_stop = 100;
                    if (LB_GW_AUTO_CW_INF.ForeColor != Color.Black)
                    {
                        // Loads the CW interference test parameters before the header is read.
                        set_perf_gw_auto_params(perf.PERF_GW_NST_CW_INF_TEST_IDX);
                        item_n++;
                        item_div += insert_pbutton_for_item_title(item_n, panel_name5, item_str);

                        // Opens a 95 to 97 window for the header and graph.
                        PRG_CREATING_DOC.Value = 95;
                        rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                        rwc.nrt_prg_stop = 97;


                        RTB_TMP.Clear();
                        // Reads the file named with perf.GW_CW_INF_RESULT_NAME_STR.
                        perf_html_filename = PrjData.DutPath + @"\" + PrjData.DutName + perf.GW_CW_INF_RESULT_NAME_STR;
                        read_gw_cw_inf_header_for_gen_doc(rwc.gRunStat, perf_html_filename, RTB_TMP, FREQ);


                        item_div += "<div class=\"result_box\">";
                        rwc.resultbox_outline_start = 1;

                        item_div += convert_perf_nrt_test_item_rtf_to_html(item_n++, RTB_TMP);
                        rwc.resultbox_outline_start = 0;
                        item_div += "<br></div>";

                        // Graph index 6 selects the interference plot; its caption has no leading
                        // tabs, unlike the other sections.
                        rwc.gGwtNrtGenDocGraphIdx = 6;
                        PN_GWT_NRT_GRAPH_TEMP.Invalidate();
                        item_div += insert_pbutton_for_data(item_n, panel_name5, "GRAPH");
                        item_div += redraw_save_gwt_nrt_result_img_wrt_freq_sf_for_gendoc(PN_GWT_NRT_GRAPH_TEMP,
                                "[UNWANTED POWER vs. RELATIVE CW INTERFERER FREQUENCY]", FREQ);

                        item_div = item_div + "</div>" + nl;
                        // The optional data table gets the 97 to 100 window.
                        if (CK_ADD_NRT_DATA_ALSO.Checked)
                        {
                            PRG_CREATING_DOC.Value = 97;
                            rwc.nrt_prg_start = PRG_CREATING_DOC.Value;
                            rwc.nrt_prg_stop = 100;
                            RTB_TMP.Clear();
                            // Clearing perf_ini first means a failed construction leaves null; a
                            // load failure is swallowed and the reader still runs.
                            perf_ini = null;
                            try
                            {
                                perf_ini = new ini();
                                perf_ini.INIFile(perf_html_filename);
                            }
                            catch (Exception) { }

                            // Reads the CW interference table into the scratch box for the DATA
                            // block.
                            read_gw_cw_inf_data_only(perf_ini, RTB_TMP, true);

                            panel_name5 = "panel_nrt_cwinf_data";
                            item_n ++;
                            item_div += "<br>";
                            item_div += insert_pbutton_for_data(item_n, panel_name5, "DATA");
                            item_div += convert_perf_nrt_test_item_rtf_to_html_2(item_n++, RTB_TMP);
                            item_div += "<br></div>";
                        }

                        item_div += "<br></div><br><br>";
                    }
                    else
                    {
                        // Untested CW item: title and Not Tested line only.
                        item_div = item_div + "<span style=\"font-size:12.0pt; font-family:'Calibri'; color:navy\">" + item_str + "</span>" + nl;
                        item_div = item_div + "<span style=\"color:gray\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </span>" + nl;
                    }

                    // write html           
                    using (StreamWriter outputFile = new StreamWriter(perf_html_filename.Replace(".ini", ".html")))
                    {
                        outputFile.WriteLine(item_div.ToString());
                    }

                    PRG_CREATING_DOC.Value = rwc.nrt_prg_stop;
                    rwc.nrt_prg_start = PRG_CREATING_DOC.Value;


                }
                catch (Exception ex) { myDebug_msg("error while gen NRT cw \n" + ex.ToString()); }


            }            

            // Lowered only here, after every selected section has finished or been abandoned by
            // its own catch.
            rwc.gCreatingDocFlag = 0;
            // Returns the markup of every section built in this call, in section order.
            return item_div;
        }

        /// <summary>
        /// Joins the per-item HTML fragments for the part of the report chosen by report_sel. For
        /// each index in the range, an item whose label is visible adds its saved .html file. If
        /// that file is missing it is generated with convert_pert_rtb_to_html_and_save, and if its
        /// result entry equals TESTED_NO a Not Tested entry is written instead. A group heading is
        /// added when the index reaches the start of a group. Which arrays and headings are used
        /// depends on the DUT type and class labels.
        /// </summary>
        private String insert_perf_per_data_as_html(int report_sel = 0)
        {
            String nl = System.Environment.NewLine;
            String str = "";
            int j;
            // Starting id for any buttons inserted here, kept well above the ids taken from
            // rwc.doc_idx; it counts up by one per button.
            int inserted_btn_n = 10000;
            String ini_fname = ""; ;
            int new_num_btn = 0;
            int insert_cnt = 0;
            int idx_start = 0;
            // The range 0 to 32 stays in effect only when report_sel matches none of the constants
            // below.
            int idx_end = 32;
            // Prefix DutPath\DutName_; each item name plus ".html" is appended to it to find that
            // item's fragment.
            String ini_path = PrjData.DutPath + @"\" + PrjData.DutName + "_";

            // The report_sel constants choose a range from the perf index constants; for example
            // TEST_PERF_PER_RX2 spans IDX_STT_OF_RX2 up to, but not including, IDX_END_OF_RX2.
            if (report_sel == perf.TEST_PERF_PER_RX1)
            {
                idx_start = perf.IDX_STT_OF_RX1;
                idx_end = perf.IDX_END_OF_RX1;
            }
            else if (report_sel == perf.TEST_PERF_PER_RX2)
            {
                idx_start = perf.IDX_STT_OF_RX2;
                idx_end = perf.IDX_END_OF_RX2;
            }
            else if (report_sel == perf.TEST_PERF_POWER)
            {
                idx_start = perf.IDX_STT_OF_POW;
                idx_end = perf.IDX_END_OF_POW;
            }
            else if (report_sel == perf.TEST_PERF_ED_CLK)
            {
                idx_start = perf.IDX_STT_OF_CLK;
                idx_end = perf.IDX_END_OF_CLK;
            }
            else if (report_sel == perf.TEST_PERF_ALL)
            {
                // TEST_PERF_ALL runs from the first RX1 index up to the end of the clock group,
                // covering every group in between.
                idx_start = perf.IDX_STT_OF_RX1;
                idx_end = perf.IDX_END_OF_CLK;
            }
            // For Class B or C the end index becomes 8 whatever report_sel chose; the gateway
            // branch later sets its own range.
            if (LB_CFG_CLASS.Text.Contains("Class B") || LB_CFG_CLASS.Text.Contains("Class C")) idx_end = 8;


            // Being false, this sends every heading below down the plain h3 path instead of the
            // button path, and no closing div is appended.
            bool new_functions = false;

            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                if (LB_CFG_CLASS.Text.Contains("Class B"))
                {
                    // Class B output is produced only for the RX1 or ALL selections; any other
                    // selection returns an empty string.
                    if ((report_sel == perf.TEST_PERF_PER_RX1) || (report_sel == perf.TEST_PERF_ALL))
                    {
                        // all Rx related item under Class B will be printed under Class A...
                        for (j = idx_start; j < idx_end; j++)
                        {
                            // The scratch box is emptied before each Class B item.
                            if (RTB_TMP.Text.Length > 0) RTB_TMP.Clear();
                            // The RX1 heading is written once, when the loop reaches the first RX1
                            // index.
                            if (j == perf.IDX_STT_OF_RX1)
                            {
                                if (new_functions)
                                {
                                    str += insert_pbutton_for_item_title(inserted_btn_n++, LB_PERF_SENS_RX1.Text, LB_PERF_SENS_RX1.Text);
                                }
                                else
                                {
                                    str = str + "<h3> " + LB_PERF_SENS_RX1.Text + "</h3>" + "<br>" + nl;
                                }
                            }

                            // Items with a hidden label add nothing, not even a Not Tested line.
                            if (perf.PerfTestItemLB[j].Visible)
                            {
                                try
                                {
                                    // Class B takes its results from PERF_TEST_RESULT_PING and its
                                    // file names from PERF_TEST_ITEM_B.
                                    if (perf.PERF_TEST_RESULT_PING[j] != TESTED_NO)
                                    {
                                        ini_fname = ini_path + perf.PERF_TEST_ITEM_B[j] + ".html";
                                        if (System.IO.File.Exists(ini_fname))
                                        {
                                            // An existing fragment is inserted as it is, followed
                                            // by rwc.NewLine.
                                            str = str + System.IO.File.ReadAllText(ini_fname) + rwc.NewLine;
                                        }
                                        else
                                        {
                                            // A missing fragment is generated and saved under that
                                            // name, using the next value of rwc.doc_idx.
                                            str += convert_pert_rtb_to_html_and_save(rwc.doc_idx++, ini_fname);
                                        }
                                    }
                                    else
                                    {
                                        // Not Tested entry uses the item name from
                                        // PERF_TEST_ITEM_B as its title.
                                        str = str + "<br><h4 id=\"item-title\"> " + perf.PERF_TEST_ITEM_B[j] + "</h4>" + rwc.NewLine;
                                        str = str + "<h5 style=\"color:gray;\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + rwc.NewLine;
                                    }
                                }
                                catch (Exception perf_per_ex)
                                {
                                    // The catch sits inside the loop, so a failing item shows a
                                    // message box and the next item is still processed.
                                    System.Windows.Forms.MessageBox.Show("insert_perf_per_data_as_html() err" + perf_per_ex.ToString());
                                }
                            }
                            // Progress is the index's share of all tests: with NUM_LORA_PERF_TEST
                            // at 20 and j at 5 the bar goes to 25; values outside 0 to 100 leave
                            // the bar unchanged.
                            new_num_btn = (int)(100.0f / (float)perf.NUM_LORA_PERF_TEST * (float)j);
                            if ((new_num_btn >= 0) && (new_num_btn <= 100)) PRG_CREATING_DOC.Value = new_num_btn;
                        }
                        if (new_functions) str += "</div>";
                        str += "<br><br>";
                    }
                }
                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                {
                    // Class C follows the Class B path with PERF_TEST_RESULT_RXC and
                    // PERF_TEST_ITEM_C, but has no try block, so a file error leaves the method.
                    if ((report_sel == perf.TEST_PERF_PER_RX1) || (report_sel == perf.TEST_PERF_ALL))
                    {
                        for (j = idx_start; j < idx_end; j++)
                        {
                            if (j == perf.IDX_STT_OF_RX1)
                            {
                                if (new_functions)
                                {
                                    str += insert_pbutton_for_item_title(inserted_btn_n++, LB_PERF_SENS_RX1.Text, LB_PERF_SENS_RX1.Text);
                                }
                                else
                                {
                                    str = str + "<h3 style=\"color:navy;\">" + LB_PERF_SENS_RX1.Text + "</h3>" + nl;
                                }
                            }

                            // Hidden items add nothing to the Class C output.
                            if (perf.PerfTestItemLB[j].Visible)
                            {
                                if (perf.PERF_TEST_RESULT_RXC[j] != TESTED_NO)
                                {
                                    ini_fname = ini_path + perf.PERF_TEST_ITEM_C[j] + ".html";
                                    if (System.IO.File.Exists(ini_fname))
                                    {
                                        str = str + System.IO.File.ReadAllText(ini_fname) + rwc.NewLine;
                                    }
                                    else str += convert_pert_rtb_to_html_and_save(rwc.doc_idx++, ini_fname);
                                }
                                else
                                {
                                    // Not Tested entry uses the item name from PERF_TEST_ITEM_C as
                                    // its title.
                                    str = str + "<br><h4 id=\"item-title\">" + perf.PERF_TEST_ITEM_C[j] + "</h4>" + rwc.NewLine;
                                    str = str + "<h5 style=\"color:gray;\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + rwc.NewLine;
                                }
                            }

                            // Same index-based progress as the Class B loop.
                            new_num_btn = (int)(100.0f / (float)perf.NUM_LORA_PERF_TEST * (float)j);
                            if ((new_num_btn >= 0) && (new_num_btn <= 100)) PRG_CREATING_DOC.Value = new_num_btn;
                        }
                        if (new_functions) str += "</div>";
                        str += "<br><br>";
                    }
                }
                else if (LB_CFG_CLASS.Text.Contains("Class A"))
                {
                    // LoRa_END_DEVICE Class A the RX1 and RX2 are separately tested..
                    insert_cnt = 0;
                    // Class A walks the whole range once; each group heading is added when j
                    // reaches that group's start and report_sel includes the group.
                    for (j = idx_start; j < idx_end; j++)
                    {
                        // Checked on every index but matches only at IDX_STT_OF_RX1.
                        if ((report_sel == perf.TEST_PERF_PER_RX1) || (report_sel == perf.TEST_PERF_ALL))
                        {
                            if (j == perf.IDX_STT_OF_RX1)
                            {
                                if (new_functions)
                                {
                                    str += insert_pbutton_for_item_title(inserted_btn_n++, "RX1_PER", LB_PERF_SENS_RX1.Text);
                                    insert_cnt = 1;
                                }
                                else
                                {
                                    str = str + "<br><h3 style=\"height: 0.5em\" > " + LB_PERF_SENS_RX1.Text + "</h3>" + rwc.NewLine;
                                }
                            }
                        }
                        if ((report_sel == perf.TEST_PERF_PER_RX2) || (report_sel == perf.TEST_PERF_ALL))
                        {
                            if (j == perf.IDX_STT_OF_RX2)
                            {
                                if (new_functions)
                                {
                                    // insert_cnt records that a button container is open, so it is
                                    // closed before the next group's button.
                                    if (insert_cnt == 1) str += "</div><br><br>";
                                    str += insert_pbutton_for_item_title(inserted_btn_n++, "RX2_PER", LB_PERF_SENS_RX2.Text);
                                }
                                else
                                {
                                    str = str + "<br><h3 style=\"height: 0.5em\" > " + LB_PERF_SENS_RX2.Text + "</h3>" + rwc.NewLine;
                                }
                            }
                        }
                        // The power group heading is added only when report_sel is TEST_PERF_POWER
                        // or TEST_PERF_ALL.
                        if ((report_sel == perf.TEST_PERF_POWER) || (report_sel == perf.TEST_PERF_ALL))
                        {

                            if (j == perf.IDX_STT_OF_POW)
                            {
                                if (new_functions)
                                {
                                    if (insert_cnt == 1) str += "</div><br><br>";
                                    str += insert_pbutton_for_item_title(inserted_btn_n++, "TXPOWER", LB_PERF_TX_POWER.Text);
                                }
                                else
                                {
                                    str = str + "<br><h3 style=\"height: 0.5em\" > " + LB_PERF_TX_POWER.Text + "</h3>" + rwc.NewLine;
                                }
                            }
                        }
                        // The clock group heading is added only when report_sel is
                        // TEST_PERF_ED_CLK or TEST_PERF_ALL.
                        if ((report_sel == perf.TEST_PERF_ED_CLK) || (report_sel == perf.TEST_PERF_ALL))
                        {

                            if (j == perf.IDX_STT_OF_CLK)
                            {
                                if (new_functions)
                                {
                                    if (insert_cnt == 1) str += "</div><br><br>";
                                    str += insert_pbutton_for_item_title(inserted_btn_n++, "ED_CLK", LB_PERF_ED_CLK.Text);
                                }
                                else
                                {
                                    str = str + "<br><h3 style=\"height: 0.5em\" > " + LB_PERF_ED_CLK.Text + "</h3>" + rwc.NewLine;
                                }
                            }
                        }

                        // Class A items with a hidden label add nothing.
                        if (perf.PerfTestItemLB[j].Visible)
                        {
                            // Class A results come from PERF_TEST_PF_A and file names from
                            // PERF_TEST_ITEM_A.
                            if (perf.PERF_TEST_PF_A[j] != TESTED_NO)
                            {
                                // Class A titles come from the item label's text and are written
                                // before the fragment, tested or not.
                                str = str + "<h4 id=\"item-title\" > " + perf.PerfTestItemLB[j].Text + "</h4>" + rwc.NewLine;

                                {
                                    ini_fname = ini_path + perf.PERF_TEST_ITEM_A[j] + ".html";
                                    if (System.IO.File.Exists(ini_fname))
                                    {
                                        str = str + System.IO.File.ReadAllText(ini_fname) + rwc.NewLine;
                                    }
                                    else str += convert_pert_rtb_to_html_and_save(rwc.doc_idx++, ini_fname);
                                }
                            }
                            else
                            {
                                // Not Tested entries in Class A keep the label text as their
                                // title.
                                str = str + "<h4 id=\"item-title\" > " + perf.PerfTestItemLB[j].Text + "</h4>" + rwc.NewLine;
                                str = str + "<h5 style=\"color:gray;\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + rwc.NewLine;
                            }
                        }
                        // Same index-based progress as the other end-device loops.
                        new_num_btn = (int)(100.0f / (float)perf.NUM_LORA_PERF_TEST * (float)j);
                        if ((new_num_btn >= 0) && (new_num_btn <= 100)) PRG_CREATING_DOC.Value = new_num_btn;
                    }
                    if (new_functions) str += "</div>";
                    str += "<br><br>";
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // The gateway branch sets its own range: only index 8 for TEST_PERF_POWER,
                // otherwise indexes 0 to 7.
                if (report_sel == perf.TEST_PERF_POWER)
                {
                    idx_start = 8;
                    idx_end = 9;
                }
                else
                {
                    idx_start = 0;
                    idx_end = 8;
                }
                // Each index is logged with myDebug_msg along with the file it looks for.
                for (j = idx_start; j < idx_end; j++)
                {
                    myDebug_msg("insert_perf_per_data_as_html() index=" + j.ToString());
                    // The RX1 heading comes first, and the transmit power heading is added when j
                    // reaches IDX_OF_GW_POW.
                    if (j == perf.IDX_STT_OF_RX1)
                    {
                        if (new_functions)
                        {
                                str += insert_pbutton_for_item_title(inserted_btn_n++, LB_PERF_SENS_RX1.Text, LB_PERF_SENS_RX1.Text);
                                insert_cnt = 1;
                        }
                        else
                        {
                            str = str + "<h3> " + LB_PERF_SENS_RX1.Text + "</h3>" + nl;
                        }

                    }
                    else if (j == perf.IDX_OF_GW_POW)
                    {
                        // A button container opened for RX1 is closed before the power button is
                        // added.
                        if (new_functions)
                        {
                            if(insert_cnt==1) str += "</div>";
                            str += insert_pbutton_for_item_title(inserted_btn_n++, LB_PERF_TX_POWER.Text, LB_PERF_SENS_RX1.Text);
                        }
                        else
                        {
                            str = str + "<br><h3> " + LB_PERF_TX_POWER.Text + "</h3>" + nl;
                        }
                    }

                    // Indexes below IDX_END_OF_GWPER need a visible label to be included; indexes
                    // at or above it are included whatever their label's visibility.
                    if (j < perf.IDX_END_OF_GWPER)
                    {
                        if (perf.PerfTestItemLB[j].Visible)
                        {
                            // Gateway results come from PERF_GW_TEST_RESULT and file names from
                            // PERF_TEST_GW_ITEM.
                            if (perf.PERF_GW_TEST_RESULT[j] != TESTED_NO)
                            {
                                ini_fname = ini_path + perf.PERF_TEST_GW_ITEM[j] + ".html";
                                myDebug_msg("insert_perf_per_data_as_html() fname=" + ini_fname);
                                if (System.IO.File.Exists(ini_fname))
                                {
                                    str = str + System.IO.File.ReadAllText(ini_fname) + rwc.NewLine;
                                    myDebug_msg("insert_perf_per_data_as_html() str=\n" + str);
                                }
                                else
                                {
                                    myDebug_msg("insert_perf_per_data_as_html() file is not exist fname=" + ini_fname);
                                    str += convert_pert_rtb_to_html_and_save(rwc.doc_idx++, ini_fname);
                                }
                            }
                            else
                            {
                                str = str + "<br><h4 id=\"item-title\">" + perf.PERF_TEST_GW_ITEM[j] + "</h4>" + rwc.NewLine;
                                str = str + "<h5 style=\"color:gray;\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + rwc.NewLine;
                            }
                        }
                    }
                    else
                    {
                        // Same lookup as above, without the visibility check: saved fragment,
                        // generated fragment, or Not Tested.
                        if (perf.PERF_GW_TEST_RESULT[j] != TESTED_NO)
                        {
                            ini_fname = ini_path + perf.PERF_TEST_GW_ITEM[j] + ".html"; 
                            myDebug_msg("insert_perf_per_data_as_html() fname=" + ini_fname);
                            if (System.IO.File.Exists(ini_fname))
                            {
                                str = str + System.IO.File.ReadAllText(ini_fname) + rwc.NewLine;
                                myDebug_msg("insert_perf_per_data_as_html() str=\n" + str);
                            }
                            else
                            {
                                myDebug_msg("insert_perf_per_data_as_html() file is not exist fname=" + ini_fname);
                                str += convert_pert_rtb_to_html_and_save(rwc.doc_idx++, ini_fname);
                            }
                        }
                        else
                        {
                            str = str + "<br><h4 id=\"item-title\">" + perf.PERF_TEST_GW_ITEM[j] + "</h4>" + rwc.NewLine;
                            str = str + "<h5 style=\"color:gray;\">&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + rwc.NewLine;
                        }

                      
                   }
                    // Scaled to 7: j = 3 gives 42, j = 7 gives 100 and j = 8 gives 114, which the
                    // range check rejects, so the power-only report leaves the bar unchanged.
                    new_num_btn = (int)(100.0 / 7 * (float)j);
                    if ((new_num_btn >= 0) && (new_num_btn <= 100)) PRG_CREATING_DOC.Value = new_num_btn;
                }
                if (new_functions) str += "</div>";
                str += "<br><br>";

            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
            {
            }
            // The NON-SIGNAL type and any unmatched type return an empty string.
            return str;
        }


    }
}
