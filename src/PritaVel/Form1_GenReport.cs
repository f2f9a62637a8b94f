/*
 * Turns saved test results into documents. One path reads a gateway transmit-power INI file and
 * writes a plain-text summary into a RichTextBox. The other builds an HTML performance report in a
 * StringBuilder: document start, an inline style block, a header image, a summary block, an
 * optional sub-test section and a script block. It then writes the report to the file chosen in
 * saveFileDialog1 and opens it. The listen-before-talk section is built by loading saved RTF
 * result files into the shared RTB_TMP control and converting each one. The panel helpers emit a
 * button, a title and two divs under one id, and each helper leaves its body div open. Everything
 * touches form controls and rwc state, so it must run on the WinForms UI thread.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rewrites RTB from scratch, appending fixed sections in order: purpose, conditions,
        /// parameters, result. The tested-frequency and SF table comes first under conditions,
        /// written by display_sum_sf_tested_str_txtable. Numeric fields are formatted with "F1" and
        /// then have gSepChar replaced by a dot, so every value shows one decimal and a dot
        /// separator, e.g. 4.1 becomes "4.1".
        /// </summary>
        void write_gw_auto_summary_tx_out(RichTextBox RTB, double[] Freq, int[] freq_tested, int[,,] sf_tested,
                                      double pathloss, double interval, double start_p, double step_p, int num_pow, int num_pkt, int elap_t)
        {
            RTB.Clear();
            RTB.AppendText("\t[TEST PURPOSE]\n");
            RTB.AppendText("\t\tTo measure accuracy of output power of DUT(gateway)\n\n");
            RTB.AppendText("\t[TEST CONDITION]\n");


            display_sum_sf_tested_str_txtable(freq_tested, Freq, sf_tested, RTB);

            RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1").Replace(gSepChar, ".") + "\tdB\n");
            RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1").Replace(gSepChar, ".") + "\tsec\n\n");

            RTB.AppendText("\t[TEST PARAMETERS]\n");
            RTB.AppendText("\t\tPOWER START\t:\t" + start_p.ToString("F1").Replace(gSepChar, ".") + "\tdBm\n");
            RTB.AppendText("\t\tPOWER STEP\t:\t" + step_p.ToString("F1").Replace(gSepChar, ".") + "\tdB\n");

            // num_pow is an int, but "F1" still adds a decimal, so 7 powers print as "7.0".
            RTB.AppendText("\t\t# POWERS\t:\t" + num_pow.ToString("F1").Replace(gSepChar, ".") + "\n");

            // The stop power is derived, not read: start + (count - 1) * step, e.g. 13 + (7 - 1) *
            // 1 = 19. A count of 1 gives the start power, and a count of 0 gives start minus step.
            // This value uses plain ToString, so it has no fixed decimals and no gSepChar
            // replacement.
            RTB.AppendText("\t\tPOWER STOP\t:\t" + 
                ((start_p + (num_pow - 1) * step_p)).ToString() + "\tdBm" + "\n");

            // As with the power count, an int packet count of 20 prints as "20.0".
            RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1").Replace(gSepChar, ".") + "\n\n");

            RTB.AppendText("\t[TEST RESULT]\n");

            // elap_t is converted to text by time_to_string; this method only places the result.
            RTB.AppendText("\t\tELAPSED TIME\t:\t" + time_to_string(elap_t) + "\n");
            RTB.AppendText("\t\tThe TX Output Power was measured.\n" + "\t\tRefer to the following result\n\n");
          
        }

        void display_sum_sf_tested_str_txtable(int[] freq_tested, double[] Freq, int[,,] sf_tested, RichTextBox RTB)
        {
            string[] rates = { "SF7BW", "/SF8BW", "/SF9BW", "/SF10BW", "/SF11BW", "/SF12BW" };
            for (int f = 0; f < 4; f++)
            {
                // A frequency is listed when it is flagged or when any of its rates is tested;
                // the TX power reader leaves freq_tested at 0 and marks the rates only.
                bool tested = freq_tested[f] != 0;
                for (int bw = 0; bw < 2; bw++)
                    for (int sf = 0; sf < 6; sf++)
                        tested |= sf_tested[bw, f, sf] != 0;
                if (!tested)
                    continue;
                RTB.AppendText("\t\tFREQUENCY\t:\t");
                RTB.AppendText(Freq[f].ToString("F4").Replace(",", ".").Replace("'", "."));
                RTB.AppendText(" Mhz\n");
                RTB.AppendText("\t\tDATARATE\t:\t");
                // Prints one DATARATE line per bandwidth, 125 first and then 500, so each
                // frequency produces two lines even when a bandwidth has no tested rate.
                for (int bw = 0; bw < 2; bw++)
                {
                    for (int sf = 0; sf < 6; sf++)
                    {
                        // The flag array is laid out as [bandwidth, frequency, rate]; only the
                        // first 6 rates of each row are read.
                        if (sf_tested[bw, f, sf] != 0)
                            RTB.AppendText(rates[sf] + (bw == 0 ? "125" : "500"));
                    }
                    RTB.AppendText("\n");
                }
            }
        }

        /// <summary>
        /// Reads one saved transmit-power test file into local values and hands them to
        /// write_gw_auto_summary_tx_out, so the summary lands in RTB_TMP. The caller's freq array
        /// is updated in place and passed on. Branches depend on rwc.gRunStat, not on the gRunStat
        /// parameter.
        /// </summary>
        private void read_gw_txpow_header_for_gen_doc(int gRunStat, string fname, RichTextBox RTB_TMP, double[] freq)
        {
            // Clearing first means an unreadable file leaves RTB_TMP empty rather than showing a
            // previous summary.
            RTB_TMP.Clear();

            int[] tested_freq = new int[4] { 0, 0, 0, 0 }; ;
            int[,,] tested_sf = new int[2, 4, 9];
            // These initial values are the fallbacks passed to the typed INI reads below. pathloss
            // and interval are replaced by parsing string reads that carry their own defaults.
            double pathloss = 4.1;
            double interval = 0.2; ;
            double textpow_start = 13;
            double textpow_step = 1;
            double textpow_stop = 20;
            int textpow_num = 7;
            int Npkt = 20;



            ini si = new ini();
            // If the INI file cannot be opened, the method returns early. RTB_TMP stays cleared
            // and freq stays unchanged.
            try
            {
                si.INIFile(fname);
            }
            catch (Exception)
            {
                return;
            }

            string val_str = "";

            val_str = si.IniReadValue("FREQ", "FREQ0", "0.0");
            try
            {
                // Each frequency comes from the label of the matching result checkbox after its
                // channel prefix is stripped, e.g. "F1:868.1" becomes 868.1. Both the one-based
                // and zero-based prefixes are removed. If the text does not parse, the empty catch
                // keeps the caller's existing freq entry.
                freq[0] = Double.Parse(CK_GW_AUTO_SHOW_RESULT_F1.Text.Replace("F1:", "").Replace("F0:", ""));
            }
            catch { }

            val_str = si.IniReadValue("FREQ", "FREQ1", "0.0");
            try
            {
                freq[1] = Double.Parse(CK_GW_AUTO_SHOW_RESULT_F2.Text.Replace("F2:", "").Replace("F1:", ""));
            }
            catch { }

            val_str = si.IniReadValue("FREQ", "FREQ2", "0.0");

            try
            {
                freq[2] = Double.Parse(CK_GW_AUTO_SHOW_RESULT_F3.Text.Replace("F3:", "").Replace("F2:", ""));
            }
            catch { }

            val_str = si.IniReadValue("FREQ", "FREQ3", "0.0");
            try
            {
                freq[3] = Double.Parse(CK_GW_AUTO_SHOW_RESULT_F4.Text.Replace("F4:", "").Replace("F3:", ""));
            }
            catch { }


            val_str = si.IniReadValue("TEST_COND", "PATHLOSS", "0.0");
            // While generating documents, dots in the stored text are swapped for gSepChar before
            // parsing, so a stored "4.1" parses under a culture that uses another separator.
            // Otherwise the text is parsed as stored. A non-numeric value throws out of this
            // method, because there is no try here.
            pathloss = (rwc.gRunStat == rwc.RUNNING_GEN_DOC) ? Double.Parse(val_str.Replace(".", gSepChar)) : Double.Parse(val_str);

            val_str = si.IniReadValue("TEST_COND", "INTERVAL", "0.2");
            // Interval uses the same separator handling as pathloss, with "0.2" as the default
            // when the key is absent.
            interval = (rwc.gRunStat == rwc.RUNNING_GEN_DOC) ? Double.Parse(val_str.Replace(".", gSepChar)) : Double.Parse(val_str);

            // The (int) casts drop any fractional part before the value is stored back into the
            // double fields, so only whole dB start, step and stop values reach the summary.
            textpow_start = (int)si.IniReadValue("TEST_COND", "POW_START", textpow_start);
            textpow_step = (int)si.IniReadValue("TEST_COND", "POW_STEP", textpow_step);
            textpow_stop = (int)si.IniReadValue("TEST_COND", "POW_STOP", textpow_stop);
            textpow_num = si.IniReadValue("TEST_COND", "POW_NUM", textpow_num);
            Npkt = si.IniReadValue("TEST_COND", "PKT_NUM", Npkt);

            // Fills the tested flags for 4 frequencies, 2 groups and SF slots 0 to 5. Slots 6 to 8
            // of the 9-wide array keep their zero. Group 0 keys have no prefix and group 1 keys
            // are prefixed with the group, e.g. frequency 2, slot 3 reads "2_3_TESTED" and then
            // "1_2_3_TESTED". A missing key reads as 0.
            for (int fidx = 0; fidx < 4; fidx++)
            {
                for (int j = 0; j < 2; j++)
                {
                    for (int k = 0; k < 6; k++)
                    {
                       
                        if (j == 0)
                        {
                            tested_sf[j, fidx, k] = si.IniReadValue("TESTED_FLAG", fidx.ToString() + "_" + k.ToString() + "_TESTED", 0);
                        }
                        else
                        {
                            tested_sf[j, fidx, k] = si.IniReadValue("TESTED_FLAG", j.ToString() + "_" + fidx.ToString() + "_" + k.ToString() + "_TESTED", 0);
                        }
                    }
                }
            }
            int elaps_t;
            // get_gwnr_item_test_time takes the already-open ini object, so the elapsed time comes
            // from the same file.
            elaps_t = get_gwnr_item_test_time(si);
            string xt;
            xt = si.IniReadValue("TIME_INFO", "TEST_TIME", " ");

            // tested_freq is passed as initialised, with all four entries 0. The per-frequency
            // detail reaches the summary through tested_sf and freq.
            write_gw_auto_summary_tx_out(RTB_TMP, freq, tested_freq, tested_sf, pathloss, interval, textpow_start, textpow_step, textpow_num, Npkt, elaps_t);
        }

        /// <summary>
        /// Starts the document: doctype, html, head, a UTF-8 meta tag and the opening body tag,
        /// then one script tag. With no argument the script is loaded from a fixed remote address.
        /// Otherwise js_src is used verbatim as the src, and the report generator passes a full
        /// local file path here. The result must be closed later by get_html_body_end.
        /// </summary>
        string get_html_body_start(string js_src = null)
        {
            string html1 = "";

            string eol = Environment.NewLine;

            html1 += "<!DOCTYPE html>" + eol;
            html1 += "<html>" + eol + "<head>" + eol;
            html1 += "<meta charset=\"utf-8\">" + eol;
            html1 += "<body>" + eol;

            if (js_src == null)
            {
                html1 += "<script src = \"https://ajax.googleapis.com/ajax/libs/jquery/3.3.1/jquery.min.js\">";
            }
            else
            {
                html1 += "<script src = \"" + js_src + "\">";
            }
            // One closing tag serves both branches, so each branch only opens the script tag.
            html1 += "</script >" + eol;

            return html1;
        }

        /// <summary>
        /// Closes only the body and html elements opened by get_html_body_start. No newline follows
        /// the final tag.
        /// </summary>
        string get_html_body_end()
        {
            string html = "";
            string eol = Environment.NewLine;
            html += "</body>" + eol;
            html += "</html>";
            return html;
        }

        /// <summary>
        /// Returns the whole style block as one string, appended straight after the document start.
        /// The panel-button, panel-body, coloredtitle and center classes here are the ones emitted
        /// by the panel helpers and the report header below.
        /// </summary>
        string get_report_css_html()
        {
            string css1 = "";
            string eol = Environment.NewLine;
            css1 = css1 + "<style>" + eol +
                                     "span.p-name {" + "display: inline-block;" + "width: 218px;" + "}" + eol +

                                     "span.p-name2 {" + "display: inline-block;" + "width: 400px;" + "}" + eol +

                                     "th, td {border: 0px solid;}" + eol +

                                     ".panel-body{" + "margin: 2px 0px 2px 20px;" + "}" + eol +

                                     ".panel-button{" + "" + "margin:0px; line-height:0;" + "}" + eol +
                                     ".raw-button{" + "" + "margin:0px; line-height:0;" + "width: 100px;" + "}" + eol +

                                     ".result_box {"
                                     + eol
                                     + "    border: 1px solid #C4C4C4;"
                                     + eol
                                     + "    border-radius: 5px;"
                                     + eol
                                     + "    margin: 10px 30px 10px 30px;"  // up, ri, dn, left
                                     + eol
                                     + "    padding: 5px;"
                                     + eol
                                     + "    height: auto !important;"
                                     + eol
                                     + "    overflow: hidden;"
                                     + eol
                                     + "}"
                                     + eol
                                     + ".result_box p {"
                                     + eol
                                     + "    height: auto !important;"
                                     + eol
                                     + "    width: auto !important;"
                                     + eol
                                     + "    line-height: 1.5 !important;"
                                     + eol
                                     + "    margin: 2px 0 !important;"
                                     + eol
                                     + "}"
                                     + eol

                                     + ".text-blue{background-color: \"blue\";}" + eol
                                     + ".text-black{color: \"black\";}" + eol
                                     + ".text-gray{color: \"gray\";}" + eol
                                     + ".text-green{color: \"green\";}" + eol
                                     + ".text-red{color: \"red\";}" + eol

                                     + "tr:nth-child(even) {" +
                                     "background-color:#D6EEEE;" + "}" + eol +

                                     "div.p {line-height: 50%;}" + eol +

                                     "msg_title_bar {" +
                                     "width: 10000px;" +
                                     "inline - size: 1500px;" +
                                     "}" + eol +

                                     "table {" + eol +
                                     "border: 1px solid;" + eol +
                                     "font-size: 90%;" + eol +
                                     "margin-left: 2%;" + eol +
                                     "font-family: Calibri;" + eol +
                                     "width: 96%;" + eol +
                                     "}" + eol +

                                     "tr.HEADER {" + eol +
                                     "background-color: AliceBlue;" + eol +
                                     "color: white;" + eol +
                                     "}" + eol +

                                     "tr {" + eol +
                                     "border: 1px solid;" + eol +
                                     "}" + eol +

                                     "tr.td {" +
                                     "color:white;" +
                                     "}" + eol +

                                     "td {" +
                                     "border: 0px solid;" +
                                     "}" +

                                     "tr-subtitle {" +
                                     "background-color:#D6EEEE;" +
                                     "}" + eol +

                                     "tr-maintitle {" + eol +
                                     "background-color:conrflowerblue;" + eol +
                                     "}" + eol +

                                     "th" + eol + "{" + eol + "background-color:cornflowerblue;" + eol + "}" + eol +

                                     "h1, h2, h3, h4, h5, h6, p {" + eol +
                                     "font-family: Calibri;" + eol +
                                     "}" + eol +
                                     "div {" +
                                     "font-family: consolas;" +
                                     "font-size: 88%;" +
                                     "}" + eol +

                                     // image position
                                     ".result_img {" +
                                     "margin-left: auto; margin - right: auto; " +
                                     "}"
                                     + eol +

                                     // image
                                     "#img_5020m {" +
                                     "width: 200px;" +
                                     "height: 100px;" +
                                     "border: 0px solid black;" +
                                     "border - radius: 5px;" +
                                     "margin-left: auto; margin - right: auto; " +
                                     "}"
                                     + eol +

                                     // image
                                     "#img_5021p {" +
                                     "width: 200px;" +
                                     "height: 100px;" +
                                     "border: 0px solid black;" +
                                     "border - radius: 5px;" +
                                     "margin-left: auto; margin - right: auto; " +
                                     "}"
                                     + eol +

                                     // image
                                     "#img_5020b {" +
                                     "width: 200px;" +
                                     "height: 100px;" +
                                     "border: 0px solid black;" +
                                     "border - radius: 5px;" +
                                     "margin-left: auto; margin - right: auto; " +
                                     "}"
                                     + eol +

                                     // image position
                                     ".center {" +
                                     "display: block;" +
                                     "margin-left: auto;" +
                                     "margin-right: auto;" +
                                     "}" + eol +

                                     // image
                                     ".left_img {" +
                                     "display: block;" +
                                     "margin-left: auto;" +
                                     "margin-right: auto;" +
                                     "}" + eol +


                                    ".top_title {" +
                                    "border: 1px solid cornflowblue;" +
                                    "border - radius: 5px;" +
                                    "}"
                                     + eol +

                                    ".msg_title_bar {" +
                                    "display: inline-block;" +
                                    "border - radius: 5px;" +
                                    "}"
                                     + eol +
                                    "button {" +
                                    "color: gray;" +
                                    "width: 17px;" +
                                    "height: 17px;" +
                                    "font-family: calibri;" +
                                    "font-size: 100%;" +
                                    "text-align: top;" +
                                    "margin: 0px;" +
                                    "}" + eol +

                                    "p {" +
                                    "font-family: consolas;" +
                                    "width: 10000px;" +
                                    "font-size: 88%;" +
                                    "height: 0.2em;" +
                                    "}" + eol +

                                    "h1 {" +
                                    "color: #158FFA;" +
                                    "border - bottom:1px solid #CCC;" +
                                    "text - align:center;" +
                                    "border-radius:3px;" +
                                    "}" + eol +

                                     ".main_title {" +
                                    "font-size: 110%;" +
                                    "font-weight: bold;" +
                                    "}" + eol +

                                    ".coloredtitle {" +
                                    "color: CornflowerBlue;" +
                                    "font-family: calibri;" +
                                    "font-size: 12px;" +
                                     "}" + eol +

                                     ".bg-info{ color: white;}" + eol +
                                     ".subtitle { font-family: calibri;}" + eol +

                                    ".titlebox {" +
                                    "font-size: 80%; font-weight: regular;font-family: calibri;  background-color: ivory; color: dimgray;" +
                                    "border: 1px solid lightgray;" +
                                    "border-radius:4px;" +
                                    "}" + eol +
                                   "</style >" + eol;
            // The block is rebuilt on every call; nothing is cached.
            return css1;
        }

        /// <summary>
        /// Builds the full performance report in a fixed order: document start with the local
        /// script path, styles, title, header image, summary, optional sub-test section, script
        /// block, document end. It then saves the report and shows it. A wait window covers the
        /// whole operation.
        /// </summary>
        void gen_perf_result_report_html_file()
        {
            popup_wait_win_report();
            string path = "";
            myDebug_msg("gen_doc_perf_per() start");
            string progPath = Path.GetDirectoryName(Application.ExecutablePath);
            // The script file is expected beside the executable, and its full local path goes into
            // the report's src attribute.
            string js_path = Path.Combine(progPath, "jquery-3.6.0.min.js");
            System.Text.StringBuilder html = new System.Text.StringBuilder();
            string eol = Environment.NewLine;
          
            string t_msg = "LoRaWAN Performance Test Report";
            html.Append(get_html_body_start(js_path));

            html.Append(get_report_css_html());
            html.Append("<h1 style=\"text-align:center;color:navy\" " + "class=\"top_title\"> "
                + t_msg
                + "</h1>" + eol
                );



            // insert image
            string img_report_header_path = Path.Combine(progPath, "report_header.png");
            // The header image is referenced by its absolute path in the program folder. The saved
            // report shows it only where that file can be reached.
            html.Append("<div>" + "<img src =\"" + img_report_header_path + "\" class=\"center\" "
                + "id=\"img_report_header\"" + ">" + "</div>" + eol);

            string perf_info_html = "";
            // The summary is wrapped in a div except when the LBT sub-tab is selected. The same
            // test guards the closing tag, so the pair stays matched as long as the selected tab
            // does not change in between.
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_LBT_TEST)
            {
                html.Append("<div>" + eol);
            }
            // The summary markup always uses the PER mode constant. It is appended to the report
            // and also kept in perf_info_html.
            html.Append(perf_info_html = create_cert_or_perf_summary_info_face(rwc.PERF_PER));
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_LBT_TEST)
            {
                html.Append("</div>" + eol);
            }

            // The PER sub-test adds nothing beyond the summary. LBT appends the converted RTF
            // results, NRT appends markup built from its INI data, and any other value adds
            // nothing.
            if (rwc.selected_perf_sub != rwc.SUB_PERF_PER)
            {
                if (rwc.selected_perf_sub == rwc.SUB_PERF_LBT)
                {
                    html.Append(get_perf_lbt_all_html_from_rtf());
                }
                else if (rwc.selected_perf_sub == rwc.SUB_PERF_NRT)
                {
                    html.Append(get_perf_nrt_all_html_from_ini());
                }
            }

            // The script block is appended after all section markup and just before the closing
            // tags.
            html.Append(get_html_perf_report_func_js() + eol);
            html.Append(get_html_body_end());

            try
            {
                // StreamWriter with only a path writes UTF-8, matching the meta charset, and
                // overwrites any existing file. A write failure is reported and the method stops
                // before the open step.
                using (StreamWriter outputFile = new StreamWriter(saveFileDialog1.FileName))
                {
                    outputFile.WriteLine(html.ToString());                    
                }

            }
            catch (Exception ex)
            {
                remov_wait_win();
                MessageBox.Show(ex.Message);
                return;
            }

            try
            {
                // When gGenReport is 1, the saved file is opened with its shell-associated
                // program. Otherwise path is handed to ChromeLoadFile for the embedded view.
                // Errors in either branch are swallowed.
                if (rwc.gGenReport == 1)
                {
                    System.Diagnostics.Process.Start(saveFileDialog1.FileName);
                }
                else
                {
                    path = saveFileDialog1.FileName;
                    ChromeLoadFile(path);
                }
            }
            catch { }

            // Both steps above catch their own exceptions, so the wait window is always removed
            // here.
            remov_wait_win();
        }

     
        /// <summary>
        /// Returns the LBT section as HTML, with a heading and content for channel mode and then
        /// for burst mode. Each mode's result file is built as DutPath, a backslash, DutName and
        /// the mode's name constant. Before building, this method disables the form, hides the
        /// report option group, zeroes the progress bar and sets gCreatingDocFlag to 1.
        /// </summary>
        string get_perf_lbt_all_html_from_rtf()
        {
            string eol = System.Environment.NewLine;
            string html1 = "";

            string progPath = Path.GetDirectoryName(Application.ExecutablePath);

            this.Enabled = false;
            GR_GW_AUTO_REPORT_OPT.Visible = false;

            PRG_CREATING_DOC.Value = 0;
            rwc.gCreatingDocFlag = 1;

            string rfile_path;

            // The index passed to each conversion starts at 10 and rises only after a file is
            // converted. If both files exist, channel gets 10 and burst gets 11. If only burst
            // exists, it gets 10.
            int eidx = 10;


            // channel mode
            html1 = html1 + "<h2>LBT Test Result : Channel Mode</h2>";

            rfile_path = PrjData.DutPath + "\\" + PrjData.DutName + LBT_CHANN_RESULT_NAME_STR;

            try
            {
                if (File.Exists(rfile_path))
                {
                    // RTB_TMP is shared scratch space, and loading replaces whatever it held. The
                    // conversion below reads it straight away, before the next load.
                    RTB_TMP.LoadFile(rfile_path, RichTextBoxStreamType.RichText);
                    html1 = html1 + convert_lbt_test_item_rtf_to_html(eidx++, RTB_TMP) + eol;
                }
                else
                {
                    // A missing file yields a gray "Not Tested" line under the heading instead of
                    // an empty section.
                    html1 = html1 + "<h4 style=\"color:gray;\"> &nbsp;&nbsp;&nbsp;&nbsp;" + "Not Tested" + "</h4>" + eol;
                }
            }
            catch (Exception)
            {
            }


            // burst mode
            html1 = html1 + "<h2>LBT Test Result : Burst Mode</h2>";

            // Burst mode follows the same steps as channel mode, using its own name constant.
            rfile_path = PrjData.DutPath + "\\" + PrjData.DutName + LBT_BURST_RESULT_NAME_STR;

            try
            {
                if (File.Exists(rfile_path))
                {
                    RTB_TMP.LoadFile(rfile_path, RichTextBoxStreamType.RichText);
                    html1 = html1 + convert_lbt_test_item_rtf_to_html(eidx++, RTB_TMP) + eol;
                }
                else
                {
                    html1 = html1 + "<h4 style=\"color:gray;\"> &nbsp;&nbsp;&nbsp;&nbsp;" + "Not Tested" + "</h4>" + eol;
                }
            }
            catch (Exception)
            {
            }
            return html1;
        }

       /// <summary>
       /// Converts one LBT result file to HTML and also saves that fragment beside the source. The
       /// returned string and the saved file hold only the heading and converted content, with no
       /// document start or styles. It sets the same form and flag state as the two-mode version
       /// and resets gCreatingDocFlag to 0 before returning.
       /// </summary>
       string get_perf_lbt_single_html_from_rtf(string fname)
        {
            string eol = System.Environment.NewLine;
            string html1 = "";


            this.Enabled = false;
            GR_GW_AUTO_REPORT_OPT.Visible = false;

            PRG_CREATING_DOC.Value = 0;
            rwc.gCreatingDocFlag = 1;

            int eidx = 10;

            // The mode label depends only on the file name. Any name without
            // "BURST_MODE_TEST_RESULT" is labelled Channel Mode.
            html1 = html1 + "<h3>LBT Test Result" +(fname.Contains("BURST_MODE_TEST_RESULT")? " : Burst Mode":" : Channel Mode" )+ "</h3>" + eol;
                                

            try
            {
                if (File.Exists(fname))
                {
                    RTB_TMP.LoadFile(fname, RichTextBoxStreamType.RichText);
                    html1 = html1 + convert_lbt_test_item_rtf_to_html(eidx++, RTB_TMP) + eol;

                    // The output name is made by replacing every ".rtf" in the path with ".html",
                    // e.g. X_RESULT.rtf becomes X_RESULT.html. A failure here is caught, and the
                    // converted HTML is still returned.
                    using (StreamWriter outputFile = new StreamWriter(fname.Replace(".rtf", ".html")))
                    {
                        outputFile.WriteLine(html1.ToString());
                    }

                }
                else
                {
                    // A missing file gives the "Not Tested" line, and nothing is written to disk.
                    html1 = html1 + "<h4 style=\"color:gray;\"> &nbsp;&nbsp;&nbsp;&nbsp;" + "Not Tested" + "</h4>" + eol;
                }
            }
            catch (Exception)
            {
            }

            rwc.gCreatingDocFlag = 0;
            return html1;
        }




        /// <summary>
        /// Appends a collapsible panel header to the given html: a "-" button, a navy title, an
        /// empty panel-more div and an opened panel-body div. The button's data-panelId and both
        /// div ids are panel_name and doc_idx joined by an underscore, e.g. "lbt_10". The body div
        /// is left open, so the caller must append "&lt;/div&gt;" after the panel content.
        /// </summary>
        string insert_html_extract_button(int doc_idx, string html, string panel_name, string item_title)
        {
            html = html + "<div><button class=\"panel-button\" data-panelId=\"" + panel_name + "_" + doc_idx.ToString() + "\">-</button>";
            html = html + "<span style=\"font-size:12.0pt; font-family:'Calibri'; color:navy\"" +
                                    ">" + item_title + "</span></div>";
            html = html + "<div id=\"" + panel_name + "_" + doc_idx.ToString() + "\" class=\"panel-more\"></div>";
            html = html + "<div id=\"" + panel_name + "_" + doc_idx.ToString() + "\" class=\"panel-body\">";
            return html;
        }

        /// <summary>
        /// Produces the same markup as insert_html_extract_button but starts from an empty string.
        /// The caller appends it and must close the open panel-body div.
        /// </summary>
        string insert_pbutton_for_item_title(int doc_idx, string panel_name, string item_title)
        {
            string html = "";
            html = html + "<div><button class=\"panel-button\" data-panelId=\"" + panel_name + "_" 
                + doc_idx.ToString() + "\">-</button>";
            html = html + "<span style=\"font-size:12.0pt; font-family:'Calibri'; color:navy\"" +
                                    ">" + item_title + "</span></div>";
            html = html + "<div id=\"" + panel_name + "_" + doc_idx.ToString() + "\" class=\"panel-more\"></div>";
            html = html + "<div id=\"" + panel_name + "_" + doc_idx.ToString() + "\" class=\"panel-body\">";
            return html;
        }

        /// <summary>
        /// Builds a data-level panel header with the smaller coloredtitle style. ptitle is part of
        /// the id, e.g. panel "perf", title "RSSI", index 3 gives "perf_RSSI_3". This lets several
        /// data panels share a doc_idx without clashing. ptitle goes into the id and the visible
        /// text unchanged, so any spaces in it also appear in the id.
        /// </summary>
        string insert_pbutton_for_data(int doc_idx, string panel_name, string ptitle)
        {
            string html = "";
            html = html + "<div><button class=\"panel-button\" data-panelId=\"" + panel_name + "_" + ptitle + "_" + doc_idx.ToString() + "\">-</button>";
            html = html + "<span class=\"coloredtitle\">&nbsp;&nbsp;" 
                + ptitle + "&nbsp;</span></div>" ;
            html = html + "<div id=\"" + panel_name + "_" + ptitle + "_" + doc_idx.ToString() + "\" class=\"panel-more\"></div>";
            html = html + "<div id=\"" + panel_name + "_" + ptitle + "_" + doc_idx.ToString() + "\" class=\"panel-body\">";
            return html;
        }
    }
}
