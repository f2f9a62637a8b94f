/*
 * Builds the performance-test summary report as an HTML page and shows it in the embedded browser.
 * The visibility of the result labels for RX1 and RX2 sensitivity, TX power and clock offset
 * decides which sections are included. get_perf_per_summary_table_html_js writes one empty table
 * per section, followed by a script that declares the result data as JavaScript arrays and fills
 * the tables in the browser. create_perf_per_summary_table_html wraps that fragment in a page,
 * saves it to the temp folder and loads it. create_perf_per_summary_table is the entry point, and
 * it returns early unless the performance PER tab is showing and no other display or project load
 * is in progress.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Newtonsoft.Json;
using static PritaVel.Form1;


namespace PritaVel
{
    public partial class Form1 : Form
    {

        //html file for report of per result 
        //data cre by java script
        string get_perf_per_summary_table_html_js()
        {
            // Returns an HTML fragment, not a full page: the table bodies are left empty and are
            // filled by the script at the end of the fragment. If an exception escapes, whatever
            // was built up to that point is returned, so the caller can get a fragment with a
            // script that is never closed.
            string s0 = "";
            string s1 = "";
            string s2 = "";
            string s3 = "";
            string s4 = "";
            string s5 = "";
            string s6 = "";
            string s8 = "";
            string s9 = "";
            string s10 = "";
            string s11 = "";
            string fltot_path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            string nl = Environment.NewLine;
            int i;

            try
            {
                // Each section writes a header row from the title array and an empty tbody with a
                // fixed id; the script below uses that id to find the table.
                if (LB_PERF_SENS_RX1.Visible == true)
                {
                    s0 = s0 + @"<h5>[&nbsp;" + LB_PERF_SENS_RX1.Text + @"&nbsp;]</h5>" + nl;
                    s0 = s0 + @"<table class=""per1_table table-striped"">" + nl;
                    s0 = s0 + @"<tr class=""bg-info"">" + nl;
                    // These titles are used again as the JavaScript property names for each cell,
                    // so a header and its cell always come from the same string.
                    for (i = 0; i < perf.Perf_per_summary_title.Length; i++)
                    {
                        s0 = s0 + @"<th>" + perf.Perf_per_summary_title[i] + @"</th>" + nl;
                    }
                    s0 = s0 + @"</tr>" + nl;
                    s0 = s0 + @"<tbody id = ""myTable_per1"" >" + nl;
                    s0 = s0 + @"</tbody>" + nl;
                    s0 = s0 + @"</table>" + nl;
                }

                if (LB_PERF_SENS_RX2.Visible == true)
                {
                    s0 = s0 + @"<h5>[&nbsp;" + LB_PERF_SENS_RX2.Text + @"&nbsp;]</h5>" + nl;
                    s0 = s0 + @"<table class=""per2_table table-striped"">" + nl;
                    s0 = s0 + @"<tr class=""bg-info"">" + nl;
                    for (i = 0; i < perf.Perf_per_summary_title.Length; i++)
                    {
                        s0 = s0 + @"<th>" + perf.Perf_per_summary_title[i] + @"</th>" + nl;
                    }
                    s0 = s0 + @"</tr>" + nl;
                    s0 = s0 + @"<tbody id = ""myTable_per2"" >" + nl;
                    s0 = s0 + @"</tbody>" + nl;
                    s0 = s0 + @"</table>" + nl;
                }
                // The power table has MAX_POW_CNT + 2 columns: PowerIndex first, Verdict last, and
                // MAX_POW_CNT channel or RX2 columns between them.
                int MAX_POW_CNT = get_pow_ch_nums();

                if (LB_PERF_TX_POWER.Visible == true)
                {
                    s0 = s0 + @"<h5>[&nbsp;TX POWER&nbsp;]</h5>" + nl;
                    s0 = s0 + @"<table class=""pow_table table-striped"">" + nl;
                    s0 = s0 + @"<tr class=""bg-info"">" + nl;
                    // Example for an END device with MAX_POW_CNT = 8 and no channel group: i = 0
                    // gives PowerIndex, i = 1..8 give CH00..CH07 and i = 9 gives Verdict.
                    for (i = 0; i < MAX_POW_CNT + 2; i++)
                    {
                        if (i == 0)
                        {
                            s0 = s0 + @"<th>PowerIndex</th>" + nl;
                        }
                        else if (i == MAX_POW_CNT + 1)
                        {
                            s0 = s0 + @"<th>Verdict</th>" + nl;
                        }
                        else if (LB_CFG_DUT_TYPE.Text.Contains("END") == true)
                        {
                            if (CB_RF_CHGRP.Visible == true)
                            {
                                // The channel group moves the labels by 8 per group. With group
                                // index 1, i = 1 gives 1 + 8 - 1 = 7, so the label is CH07. The
                                // label is the channel number padded to two digits.
                                s0 = s0 + @"<th>CH" + (i + 8 * get_ch_group_index() - 1).ToString("00") + @"</th>" + nl;
                            }
                            else
                            {
                                s0 = s0 + @"<th>CH" + (i - 1).ToString("00") + @"</th>" + nl;
                            }
                        }
                        else if (LB_CFG_DUT_TYPE.Text.Contains("GATE") == true)
                        {
                            // For a gateway, the last data column (i == MAX_POW_CNT) is headed RX2
                            // instead of a channel number.
                            if (i == MAX_POW_CNT)
                            {
                                s0 = s0 + @"<th>RX2</th>" + nl;
                            }
                            else
                            {
                                s0 = s0 + @"<th>CH" + (i - 1).ToString("00") + @"</th>" + nl;
                            }
                        }
                    }
                    s0 = s0 + @"</tr>" + nl;
                    s0 = s0 + @"<tbody id = ""myTable_pow"" >" + nl;
                    s0 = s0 + @"</tbody>" + nl;
                    s0 = s0 + @"</table>" + nl;
                }

                // The frequency table is written only for END devices, and so is its build call
                // further down; its data array depends only on the TX power label.
                if ((LB_CFG_DUT_TYPE.Text.Contains("END") == true) && (LB_PERF_TX_POWER.Visible == true))
                {
                    s0 = s0 + @"<h5>[&nbsp;FREQUENCY&nbsp;]</h5>" + nl;
                    s0 = s0 + @"<table class=""freq_table table-striped"">" + nl;
                    s0 = s0 + @"<tr class=""bg-info"">" + nl;
                    for (i = 0; i < perf.Perf_freq_summary_title.Length; i++)
                    {
                        s0 = s0 + @"<th>" + perf.Perf_freq_summary_title[i] + @"</th>" + nl;
                    }
                    s0 = s0 + @"</tr>" + nl;
                    s0 = s0 + @"<tbody id = ""myTable_freq"" >" + nl;
                    s0 = s0 + @"</tbody>" + nl;
                    s0 = s0 + @"</table>" + nl;
                }

                if ((LB_CFG_DUT_TYPE.Text.Contains("END") == true) && (LB_PERF_ED_CLK.Visible == true))
                {
                    try
                    {
                        s0 = s0 + @"<h5>[&nbsp;SYSTEM CLOCK OFFSET IMMUNITY&nbsp;]</h5>" + nl;
                        s0 = s0 + @"<table class=""clk_table table-striped"">" + nl;
                        s0 = s0 + @"<tr class=""bg-info"">" + nl;
                        for (i = 0; i < perf.Perf_ed_clk_summary_title.Length; i++)
                        {
                            s0 = s0 + @"<th>" + perf.Perf_ed_clk_summary_title[i] + @"</th>" + nl;
                        }
                        s0 = s0 + @"</tr>" + nl;
                        s0 = s0 + @"<tbody id = ""myTable_clk"" >" + nl;
                        s0 = s0 + @"</tbody>" + nl;
                        s0 = s0 + @"</table>" + nl;
                    }
                    catch (Exception)
                    { }
                }

                // Order inside the script: array declarations, then buildTable calls, then the
                // function definitions. The calls can come before the definitions because
                // JavaScript hoists function declarations. The tables are already above the
                // script, so getElementById finds their tbody elements.
                s0 = s0 + @"<script >" + nl;
                if (LB_PERF_SENS_RX1.Visible == true)
                {
                    // The returned string is placed between the brackets as written, so it must be
                    // a comma-separated list of JavaScript object literals whose property names
                    // match the column titles.
                    s1 = get_perf_summary_result_str_for_html(perf.PERRX1_DATA);
                    s8 = "var " + "myArrayPer1 = [" + s1 + "]";
                    s0 = s0 + s8 + nl;
                }
                if (LB_PERF_SENS_RX2.Visible == true)
                {
                    s2 = get_perf_summary_result_str_for_html(perf.PERRX2_DATA);
                    s9 = "var " + "myArrayPer2 = [" + s2 + "]";
                    s0 = s0 + s9 + nl;
                }
                if (LB_PERF_TX_POWER.Visible == true)
                {
                    s3 = get_perf_summary_result_str_for_html(perf.POW_DATA);
                    s10 = "var " + "myArrayPow = [" + s3 + "]";
                    s0 = s0 + s10 + nl;

                    // Frequency data is emitted together with power data, both gated by the TX
                    // power label.
                    s4 = get_perf_summary_result_str_for_html(perf.FRQ_DATA);
                    s11 = "var " + "myArrayFreq = [" + s4 + "]";
                    s0 = s0 + s11 + nl;
                }

                if (LB_PERF_ED_CLK.Visible == true)
                {
                    s5 = get_perf_summary_result_str_for_html(perf.CLK_DATA);
                    s6 = "var " + "myArrayClk = [" + s5 + "]";
                    s0 = s0 + s6 + nl;
                }

                if (LB_PERF_SENS_RX1.Visible == true)
                {
                    s0 = s0 + @"buildTable_per1(myArrayPer1)" + nl;
                }

                if (LB_PERF_SENS_RX2.Visible == true)
                {
                    s0 = s0 + @"buildTable_per2(myArrayPer2)" + nl;
                }

                if (LB_PERF_TX_POWER.Visible == true)
                {
                    s0 = s0 + @"buildTable_pow(myArrayPow)" + nl;
                }

                if ((LB_CFG_DUT_TYPE.Text.Contains("END") == true) && (LB_PERF_TX_POWER.Visible == true))
                {
                    s0 = s0 + @"buildTable_freq(myArrayFreq)" + nl;
                }
                try
                {
                    if (LB_PERF_ED_CLK.Visible == true)
                    {
                        s0 = s0 + @"buildTable_clk(myArrayClk)" + nl;
                    }
                }
                catch (Exception)
                { }

                if (LB_PERF_SENS_RX1.Visible == true)
                {
                    s0 = s0 + @"function buildTable_per1(data){" + nl;
                    s0 = s0 + @"var table = document.getElementById('myTable_per1')" + nl;
                    // The i inside this generated JavaScript is the browser's row index. It is
                    // separate from the C# loop variable i used below to emit the cells.
                    s0 = s0 + @"for (var i = 0; i < data.length; i++)" + nl;
                    s0 = s0 + @"{" + nl;
                    s0 = s0 + @"var row = `<tr >" + nl;
                    for (i = 0; i < perf.Perf_per_summary_title.Length; i++)
                    {
                        // Emits a template-literal cell such as <td>${ data[i].PER}</td> for a
                        // title PER. The browser resolves it per row, so each title has to be a
                        // valid property identifier.
                        s0 = s0 + @"<td>${ data[i]." + perf.Perf_per_summary_title[i] + @"}</td>" + nl;
                    }
                    s0 = s0 + @"</tr>`" + nl;
                    // Each row is appended by re-assigning innerHTML, so every data element
                    // becomes one table row in order.
                    s0 = s0 + @"table.innerHTML += row" + nl;
                    s0 = s0 + @"}" + nl;
                    s0 = s0 + @"}" + nl;
                }
                if (LB_PERF_SENS_RX2.Visible == true)
                {
                    s0 = s0 + @"function buildTable_per2(data){" + nl;
                    s0 = s0 + @"var table = document.getElementById('myTable_per2')" + nl;
                    s0 = s0 + @"for (var i = 0; i < data.length; i++)" + nl;
                    s0 = s0 + @"{" + nl;
                    s0 = s0 + @"var row = `<tr >" + nl;
                    for (i = 0; i < perf.Perf_per_summary_title.Length; i++)
                    {
                        s0 = s0 + @"<td>${ data[i]." + perf.Perf_per_summary_title[i] + @"}</td>" + nl;
                    }
                    s0 = s0 + @"</tr>`" + nl;
                    s0 = s0 + @"table.innerHTML += row" + nl;
                    s0 = s0 + @"}" + nl;
                    s0 = s0 + @"}" + nl;
                }

                if (LB_PERF_TX_POWER.Visible == true)
                {
                    s0 = s0 + @"function buildTable_pow(data){" + nl;
                    s0 = s0 + @"var table = document.getElementById('myTable_pow')" + nl;
                    s0 = s0 + @"for (var i = 0; i < data.length; i++)" + nl;
                    s0 = s0 + @"{" + nl;
                    s0 = s0 + @"var row = `<tr >" + nl;
                    // Row cells follow the header layout. Column MAX_POW_CNT always reads the RX2
                    // field, and the other middle columns read CH plus (i - 1) padded to two
                    // digits, so i = 3 reads CH02. This naming does not add the channel group
                    // offset.
                    for (i = 0; i < MAX_POW_CNT + 2; i++)
                    {
                        if (i == 0)
                        {
                            s0 = s0 + @"<td>${ data[i].PowerIndex}</td>" + nl;
                        }
                        else if (i == MAX_POW_CNT)
                        {
                            s0 = s0 + @"<td>${ data[i].RX2}</td>" + nl;
                        }
                        else if (i == MAX_POW_CNT + 1)
                        {
                            s0 = s0 + @"<td>${ data[i].Verdict}</td>" + nl;
                        }
                        else
                        {
                            s0 = s0 + @"<td>${ data[i].CH" + (i - 1).ToString("00") + @"}</td>" + nl;
                        }
                    }
                    s0 = s0 + @"</tr>`" + nl;
                    s0 = s0 + @"table.innerHTML += row" + nl;
                    s0 = s0 + @"}" + nl;
                    s0 = s0 + @"}" + nl;
                }

                if (LB_PERF_TX_POWER.Visible == true)
                {
                    s0 = s0 + @"function buildTable_freq(data){" + nl;
                    s0 = s0 + @"var table = document.getElementById('myTable_freq')" + nl;
                    s0 = s0 + @"for (var i = 0; i < data.length; i++)" + nl;
                    s0 = s0 + @"{" + nl;
                    s0 = s0 + @"var row = `<tr >" + nl;
                    for (i = 0; i < perf.Perf_freq_summary_title.Length; i++)
                    {
                        s0 = s0 + @"<td>${ data[i]." + perf.Perf_freq_summary_title[i] + @"}</td>" + nl;
                    }
                    s0 = s0 + @"</tr>`" + nl;
                    s0 = s0 + @"table.innerHTML += row" + nl;
                    s0 = s0 + @"}" + nl;
                    s0 = s0 + @"}" + nl;
                }
                try
                {
                    string clk_js = "";
                    if (LB_PERF_ED_CLK.Visible == true)
                    {
                        clk_js = clk_js + @"function buildTable_clk(data){" + nl;
                        clk_js = clk_js + @"var table = document.getElementById('myTable_clk')" + nl;
                        clk_js = clk_js + @"for (var i = 0; i < data.length; i++)" + nl;
                        clk_js = clk_js + @"{" + nl;
                        clk_js = clk_js + @"var row = `<tr >" + nl;
                        for (i = 0; i < perf.Perf_ed_clk_summary_title.Length; i++)
                        {
                            clk_js = clk_js + @"<td>${ data[i]." + perf.Perf_ed_clk_summary_title[i] + @"}</td>" + nl;
                        }
                        clk_js = clk_js + @"</tr>`" + nl;
                        clk_js = clk_js + @"table.innerHTML += row" + nl;
                        clk_js = clk_js + @"}" + nl;
                        clk_js = clk_js + @"}" + nl;
                    }
                    // This closes the script opened before the array declarations, so the fragment
                    // is only well formed when this block is reached.
                    clk_js = clk_js + @"</script >" + nl;

                    clk_js = clk_js + @"<script >" + nl;
                    // A second script colours result cells after the tables have been built.
                    // jQuery's :contains matches substrings and is case-sensitive, so any cell
                    // with PASS anywhere in its text turns blue.
                    clk_js = clk_js + @"$(""td:contains('PASS')"").css({ color: ""blue""});";
                    clk_js = clk_js + @"$(""td:contains('FAIL')"").css({ color: ""red""});";
                    clk_js = clk_js + @"$(""td:contains('NOT TESTED')"").css({ color: ""gray""});";

                    clk_js = clk_js + @"</script >" + nl;
                    s0 = s0 + clk_js;
                }
                catch (Exception)
                { }
            }
            catch (Exception err)
            {
                // Errors are reported only when the debug checkbox is visible; otherwise they are
                // ignored silently.
                if (CK_SHOW_DEBUG_WIN.Visible == true)
                {
                    MessageBox.Show("get_perf_per_summary_table_html_js() err\n" + err.ToString());
                }
            }
            return s0;
        }

        /// <summary>
        /// Assembles the full page in this order: page start, styles, title, then the table
        /// fragment. It then writes the page to disk and shows it in the browser control.
        /// </summary>
        void create_perf_per_summary_table_html(string report_title)
        {
            try
            {
                string fltot_path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                System.Text.StringBuilder s0 = new System.Text.StringBuilder();
                string nl = Environment.NewLine;

                // The jQuery file next to the executable is passed to the page start. The
                // PASS/FAIL colouring script depends on jQuery being loaded.
                string jqueryFname = Path.Combine(fltot_path, @"jquery-3.6.0.min.js");
                s0.Append(get_html_body_start(jqueryFname));
                s0.Append(get_report_css_html());
                s0.Append(@"<h3> " + report_title + @"</h3>" + nl);
                s0.Append(get_perf_per_summary_table_html_js());

                s0.Append(@"</body>" + nl);
                s0.Append(@"</html>");
                try
                {
                    // The same file name in dir_temp is reused on every call, and StreamWriter
                    // replaces its contents. Write or load failures are ignored silently by the
                    // inner catch.
                    string html_file = Path.Combine(dir_temp, "perf_per_result.html");
                    using (StreamWriter sw = new StreamWriter(html_file))
                    {
                        sw.WriteLine(s0.ToString());
                    }
                    RptChrome.Visible = true;
                    RptChrome.BringToFront();
                    RptChrome.Enabled = true;
                    ChromeLoadFile("file:///" + html_file);

                    myDebug_msg("create_perf_per_summary_table_html() Chrome done: fname= " + html_file);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception err)
            {
                if (CK_SHOW_DEBUG_WIN.Visible == true)
                {
                    MessageBox.Show("create_perf_per_summary_table_html() err" + err.ToString());
                }
            }
        }

        void create_perf_per_summary_table(RichTextBox rtb)
        {
            // Both tab checks must pass, so the report is rebuilt only while the PER sub-tab of
            // the performance tab is selected.
            if (TAB_MAIN_MENU.SelectedTab != TAB_PERF) { myDebug_msg("create_perf_per_summary_table() not perf tab"); return; }
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_PER) { myDebug_msg("create_perf_per_summary_table() not per"); return; }

            if (rwc.gOpeningPrjIniFlag == 1) { myDebug_msg("create_perf_per_summary_table() opening ini"); return; }
            if (rwc.gDisp_thread_flag == 1) { myDebug_msg("create_perf_per_summary_table() displaying"); return; }
            // gDisp_thread_flag works as a re-entry guard: a call made while it is 1 returns
            // early. The flag is set back to 0 once the chosen report builder returns.
            rwc.gDisp_thread_flag = 1;
            // report_using_html chooses between the browser HTML report and the rich-text report
            // drawn into rtb.
            if (rwc.report_using_html == true)
            {
                create_perf_per_summary_table_html("Performance Test Summary Table");
            }
            else
            {
                create_perf_per_summary_table_rtf(rtb);
            }
            rwc.gDisp_thread_flag = 0;
        }
    }
}
