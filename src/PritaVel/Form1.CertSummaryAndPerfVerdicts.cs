/*
 * Builds the certificate summary table and refreshes verdict colours on the performance-test
 * screen. disp_cert_result_n_make_table_by_item walks the certificate tree, taking each verdict
 * from a node's fore colour. It appends either JavaScript object literals, which
 * get_cert_summary_table_op_js renders into the empty tbody from get_cert_summary_table_html_js,
 * or RTF table rows. perf_renew_per_tested_graph_and_text reads the perf result arrays, colours
 * each item label, then rolls items into group verdicts for sensitivity, transmit power and clock,
 * picking arrays by the DUT-type and class label text. rwc.gUpdatePerfTestResultFlag stays 1
 * throughout that refresh.
 */
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        // for printing summary table in certificate
        private string get_cert_summary_table_op_js(string MyTableStr)
        {
            // Returns two script blocks. The first declares the row data and fills the tbody with
            // id myCertTable produced by get_cert_summary_table_html_js; the second colours cells
            // and rows by verdict text. Both need that table to be in the page already when the
            // scripts run.
            string LINE_SEP = Environment.NewLine;
            string ret_str = "";
            int ii = 0;
            ret_str += "<script >" + LINE_SEP;
            // MyTableStr is a comma-separated list of object literals such as "{ 'FLAG':'HEADER',
            // ... },". Wrapping it in brackets turns it into a JavaScript array, and array literal
            // syntax accepts the trailing comma after the last object.
            string CertTableJsonString = "var CertTableJson = [" + MyTableStr + "]";
            myDebug_msg("get_cert_summary_table_op_js() " + MyTableStr);
            ret_str += (CertTableJsonString + LINE_SEP);
            // The call comes before the function declaration, which works because JavaScript
            // hoists function declarations within the script block.
            ret_str += ("buildTable(CertTableJson)" + LINE_SEP);
            ret_str += ("function buildTable(data){" + LINE_SEP);
            ret_str += ("var table = document.getElementById('myCertTable')" + LINE_SEP);
            ret_str += ("for (var i = 0; i < data.length; i++)" + LINE_SEP);
            ret_str += ("{" + LINE_SEP);
            // Each row is built as a template literal. The first entry of rwc.cert_table_contents
            // names the data field used as the row's class attribute, not as a visible cell.
            ret_str += ("var row = `<tr class=\"${ data[i]." + rwc.cert_table_contents[0] + "}\" >" + LINE_SEP);
            // Cells start at index 1 so they line up with the header cells, which also skip index
            // 0.
            ii = 1;
            while (ii < rwc.cert_table_contents.Length)
            {
                // The third entry's cell gets two non-breaking spaces on each side as padding;
                // every other field is emitted bare.
                if (ii == 2)
                {
                    ret_str += ("<td>&nbsp&nbsp${ data[i]." + rwc.cert_table_contents[ii] + "}&nbsp&nbsp</td>" + LINE_SEP);
                }
                else
                {
                    ret_str += ("<td>${ data[i]." + rwc.cert_table_contents[ii] + "}</td>" + LINE_SEP);
                }
                ii += 1;
            }
            ret_str += ("</tr>`" + LINE_SEP);
            // Each row is appended to innerHTML, so rows appear in array order, which is the order
            // of the tree walk that produced them.
            ret_str += ("table.innerHTML += row" + LINE_SEP);
            ret_str += ("}" + LINE_SEP);
            ret_str += ("}" + LINE_SEP);
            ret_str += ("</script >" + LINE_SEP);
            // This block runs after the first, so the :contains selectors see the rows already
            // inserted. The $ calls need jQuery to be loaded in the page.
            ret_str += ("<script >" + LINE_SEP);
            // Matching is by substring, and later rules override earlier ones. A row containing
            // both PASS and FAIL ends up red, and a row that also contains NOT TESTED ends up
            // gray.
            ret_str += ("$(\"td:contains('PASS')\").css({ color: 'blue'});");
            ret_str += ("$(\"td:contains('FAIL')\").css({ color: 'red'});");
            ret_str += ("$(\"td:contains('NOT TESTED')\").css({ color: 'gray'});");
            ret_str += ("$(\"tr:contains('PASS')\").css({ color: 'blue'});");
            ret_str += ("$(\"tr:contains('FAIL')\").css({ color: 'red'});");
            ret_str += ("$(\"tr:contains('NOT TESTED')\").css({ color: 'gray'});");
            ret_str += (" </script >" + LINE_SEP);
            return ret_str;
        }

        /// <summary>
        /// Emits the static table shell: a header row with one th per entry of
        /// rwc.cert_table_contents except index 0, and an empty tbody with id myCertTable that the
        /// script from get_cert_summary_table_op_js fills. It must be placed before that script in
        /// the page.
        /// </summary>
        private string get_cert_summary_table_html_js()
        {
            string LINE_SEP = Environment.NewLine;
            string ret_str = "";
            int ii = 0;
            ret_str += ("<table class=\"table table-striped\">" + LINE_SEP);
            ret_str += ("<tr class=\"bg-info\">" + LINE_SEP);
            ii = 0;
            while (ii < (rwc.cert_table_contents.Length))
            {
                if (ii > 0)
                {
                    ret_str += ("<th>" + rwc.cert_table_contents[ii] + "</th>" + LINE_SEP);
                }
                ii += 1;
            }
            ret_str += ("</tr>" + LINE_SEP);
            ret_str += ("<tbody id = \"myCertTable\" >" + LINE_SEP);
            ret_str += ("</tbody >" + LINE_SEP);
            ret_str += ("</table >" + LINE_SEP);
            ret_str += ("<br><br><br><br>" + LINE_SEP);
            return ret_str;
        }

        /// <summary>
        /// Returns without doing anything when there is no current selective certificate or when
        /// rwc.gCreating_cert_summary_table is 1, so a request made while a table is being built is
        /// dropped.
        /// </summary>
        private void create_cert_summary_table(int Cert_idx, RichTextBox rtb)
        {
            if (get_cur_certctrl(CERT_SELETIVE) == null)
            {
                return;
            }
            if (rwc.gCreating_cert_summary_table == 1)
            {
                return;
            }
            // The wait window stays up for the whole create_html_cert_summary_table call and is
            // removed after that call returns.
            popup_wait_win_report();

            create_html_cert_summary_table();
            remov_wait_win();
        }

        /// <summary>
        /// Colours every occurrence of word in the box. Each search restarts one character after
        /// the previous hit, so overlapping hits are found too; for example, "PASS ok PASS" gives
        /// hits at 0 and 8. startIndex shifts every selection, so callers whose Text indices match
        /// the box positions pass 0.
        /// </summary>
        private void CheckKeyword(RichTextBox Rchtxt, string word, Color color, int startIndex)
        {
            if (Rchtxt.Text.Contains(word))
            {
                int indexOfKeyWord = -1;
                // The caret position is saved once up front. After each coloured hit the selection
                // collapses back to it and the typing colour returns to black, so the caret and
                // any text typed later keep their place and colour.
                int selectStart = Rchtxt.SelectionStart;

                while ((indexOfKeyWord = Rchtxt.Text.IndexOf(word, indexOfKeyWord + 1)) != -1)
                {
                    Rchtxt.Select(indexOfKeyWord + startIndex, word.Length);
                    Rchtxt.SelectionColor = color;
                    Rchtxt.Select(selectStart, 0);
                    Rchtxt.SelectionColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// None of the three words contains another, so the calls can run in any order without one
        /// recolouring another's hits.
        /// </summary>
        private void set_pass_fail_text_change(RichTextBox rtb)
        {
            string PASS_STR = "PASS";
            string FAIL_STR = "FAIL";
            string NOT_TESTED_STR = "NOT TESTED";

            CheckKeyword(rtb, PASS_STR, Color.Blue, 0);
            CheckKeyword(rtb, FAIL_STR, Color.Red, 0);
            CheckKeyword(rtb, NOT_TESTED_STR, Color.Gray, 0);
        }

        /// <summary>
        /// Closes the item's first RTF cell, leaves the second empty, puts the verdict in the third
        /// and ends the row. Sub-item verdicts therefore line up in the rightmost of the three
        /// cells defined by para_str. Any code other than pass, fail or not-tested leaves the third
        /// cell blank.
        /// </summary>
        private string get_result_text_for_table(int result)
        {
            if (result == TESTED_PASS)
            {
                return "\\cell  \\cell    PASS\\cell \\row ";
            }
            else if (result == TESTED_FAIL)
            {
                return "\\cell  \\cell    FAIL\\cell \\row ";
            }
            else if (result == TESTED_NO)
            {
                return "\\cell  \\cell NOT TESTED\\cell \\row ";
            }
            else
            {
                return "\\cell  \\cell           \\cell \\row ";
            }
        }

        /// <summary>
        /// Returns the index of the first short name contained in test_name, scanning only the
        /// first list_numb entries. Index 0 stands both for a match on the first entry and for no
        /// match, so a caller that keeps only results above 0 treats both alike. Matching is by
        /// substring, so the order of item_name decides which of two overlapping names wins.
        /// </summary>
        private int find_tested_item_index_by_name(string[] item_name, string test_name, int list_numb)
        {
            int ii = 0;
            ii = 0;
            while (ii < list_numb)
            {
                if (test_name.Contains(item_name[ii]) == true)
                {
                    return ii;
                }
                ii += 1;
            }
            return 0;
        }

        /// <summary>
        /// Recursively walks the children of treeNode, appends one summary row per child to tb and
        /// returns the extended string. Each call hands its string to the recursion and continues
        /// from what comes back, so rows come out in depth-first pre-order. In HTML mode a row is
        /// an object literal for get_cert_summary_table_op_js; otherwise it is an RTF table row.
        /// With no current certificate, an empty string is returned instead of tb.
        /// </summary>
        private string disp_cert_result_n_make_table_by_item(TreeNode treeNode, string[] item_short_name, int list_numb, string tb, int level)
        {
            int result = NOT_TESTED;
            int tested_item_index = 0;
            string result_str;
            string indent_str = "";

            certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);
            if (myCert == null)
            {
                return "";
            }
            try
            {
                string para_str = "";
                if (rwc.report_using_html == true)
                {
                    para_str = "";
                }
                else
                {
                    // This RTF row definition is emitted before every row. \trowd starts a row,
                    // the \trbrdr and \clbrdr groups draw single-line borders, \cellx6000,
                    // \cellx7500 and \cellx9000 set the right edges of three cells in twips, and
                    // \intbl\fs20 puts the following text in the table at 10-point size.
                    para_str = ("\\trowd\\trgaph208\\trleft-108\\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrl\\brdrs\\brdrw10" + "\\brdrcf1 \\trbrdrb\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw10\\brdrcf1 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr" + "\\brdrw15\\brdrs \\cellx6000" + " \\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\" + "brdrw15\\brdrs \\cellx7500" + " \\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\" + "brdrw15\\brdrs \\cellx9000" + " \\intbl\\fs20 ");
                }

                result = NOT_TESTED;
                int Idx = 0;
                tested_item_index = 0;
                result_str = "";
                indent_str = "";

                // level counts depth. It is incremented here and level - 1 indent units are built,
                // so with a starting level of 0 the direct children get no indent and the
                // grandchildren get one.
                level += 1;
                try
                {
                    if (true)
                    {
                        int jj = 0;
                        jj = 0;
                        while (jj < level - 1)
                        {
                            if (rwc.report_using_html == true)
                            {
                                // HTML needs non-breaking entities because plain spaces collapse;
                                // the RTF branch uses four spaces per level.
                                indent_str += "&nbsp &nbsp ";
                            }
                            else
                            {
                                indent_str += "    ";
                            }
                            jj += 1;
                        }
                    }

                    // Children are handled in index order. Each child's verdict comes only from
                    // its fore colour: blue is pass, red is fail, and any other colour, including
                    // the default, counts as not tested. The child gets its row, and if it has
                    // children the recursion appends their rows right after it.
                    Idx = 0;
                    while (Idx < treeNode.Nodes.Count)
                    {
                        // for printing in gray for NOT TESTED item
                        if (treeNode.Nodes[Idx].ForeColor == Color.Blue)
                        {
                            result = TESTED_PASS;
                            result_str = "   PASS";
                        }
                        else if (treeNode.Nodes[Idx].ForeColor == Color.Red)
                        {
                            result = TESTED_FAIL;
                            result_str = "   FAIL";
                        }
                        else
                        {
                            result = NOT_TESTED;
                            result_str = "NOT TESTED";
                        }

                        // Nodes whose Name contains "TITLE" are group headers and always produce a
                        // row, with the verdict in the header column (VERDICT in HTML, the second
                        // RTF cell). In RTF a header whose text has no "." is set in bold; in HTML
                        // both cases come out the same.
                        if (treeNode.Nodes[Idx].Name.Contains("TITLE"))
                        {
                            if (treeNode.Nodes[Idx].Text.Contains("."))
                            {
                                if (rwc.report_using_html == true)
                                {
                                    // FLAG 'HEADER' marks header rows; item rows carry an empty
                                    // FLAG.
                                    tb += "{  'FLAG':'HEADER', 'ITEMS':'" + indent_str + treeNode.Nodes[Idx].Text + "','VERDICT':'" + result_str + "','SUB_VERDICT':''},";
                                }
                                else
                                {
                                    // \b0 closes bold after the verdict. No bold was opened in
                                    // this branch, so here it changes nothing.
                                    tb += (indent_str + para_str + treeNode.Nodes[Idx].Text + "  \\cell " + result_str + "\\cell  \\b0 \\cell \\row ");
                                }
                            }
                            else
                            {
                                if (rwc.report_using_html == true)
                                {
                                    tb += "{  'FLAG':'HEADER', 'ITEMS':'" + indent_str + treeNode.Nodes[Idx].Text + "','VERDICT':'" + result_str + "','SUB_VERDICT':''},";
                                }
                                else
                                {
                                    tb += (indent_str + para_str + "\\b " + treeNode.Nodes[Idx].Text + "  \\cell " + result_str + "\\cell  \\b0 \\cell \\row ");
                                }
                            }
                        }
                        else
                        {
                            // Item nodes are matched against item_short_name to decide whether
                            // they get a row: the EU certificate matches on the node's display
                            // Text, and every other certificate matches on its Name.
                            if (myCert.IdNum == CERTI_ENUM_EU)
                            {
                                tested_item_index = find_tested_item_index_by_name(item_short_name, treeNode.Nodes[Idx].Text, list_numb);
                            }
                            else if (myCert.IdNum == CERTI_ENUM_ALL || myCert.IdNum == CERTI_ENUM_ALL_RETX || myCert.IdNum == CERTI_ENUM_ALL_SIMIL || myCert.IdNum == CERTI_ENUM_ALL_APACK || myCert.IdNum == CERTI_ENUM_ALL_EDUR || myCert.IdNum == CERTI_ENUM_CLS_B || myCert.IdNum == CERTI_ENUM_CLS_C)
                            {
                                tested_item_index = find_tested_item_index_by_name(item_short_name, treeNode.Nodes[Idx].Name, list_numb);
                            }
                            else
                            {
                                tested_item_index = find_tested_item_index_by_name(item_short_name, treeNode.Nodes[Idx].Name, list_numb);
                            }
                            // Only a match at index 1 through list_numb - 1 produces a row. An
                            // item with no match (index 0) is left out of the table, but its
                            // children are still walked.
                            if (tested_item_index > 0)
                            {
                                if (tested_item_index < list_numb)
                                {
                                    if (rwc.report_using_html == true)
                                    {
                                        // The HTML item row puts the verdict in SUB_VERDICT and
                                        // leaves VERDICT empty, so headers and items show their
                                        // results in different columns.
                                        string result_str_from_peri = "";
                                        if (result == TESTED_PASS)
                                        {
                                            result_str_from_peri = "PASS";
                                        }
                                        else if (result == TESTED_FAIL)
                                        {
                                            result_str_from_peri = "FAIL";
                                        }
                                        else if (result == TESTED_NO)
                                        {
                                            result_str_from_peri = "NOT TESTED";
                                        }
                                        else
                                        {
                                            result_str_from_peri = "";
                                        }
                                        tb += "{  'FLAG':'', 'ITEMS':'" + indent_str + treeNode.Nodes[Idx].Text + "','VERDICT':'','SUB_VERDICT':'" + result_str_from_peri + "'},";
                                    }
                                    else
                                    {
                                        // The node text fills the first RTF cell, and
                                        // get_result_text_for_table closes the row with the
                                        // verdict in the third cell.
                                        tb += (indent_str + para_str + treeNode.Nodes[Idx].Text + get_result_text_for_table(result));
                                    }
                                }
                            }
                        }

                        // Recursion happens for headers and items alike, including items that got
                        // no row of their own.
                        if (treeNode.Nodes[Idx].Nodes.Count > 0)
                        {
                            tb = disp_cert_result_n_make_table_by_item(treeNode.Nodes[Idx], item_short_name, list_numb, tb, level);
                        }
                        Idx += 1;
                    }
                }
                catch
                {
                    // An error part-way through keeps the rows appended so far and returns them;
                    // the message only goes to the debug output.
                    myDebug_msg("summary table error 1");
                }
            }
            catch
            {
                myDebug_msg("summary table error 2");
            }
            return tb;
        }

        /// <summary>
        /// Moves the content of myRtb_a, with its formatting, into myRtb_b at myRtb_b's current
        /// caret, then clears the source. Any exception is swallowed, and if the insert throws,
        /// the source is not cleared.
        /// </summary>
        private void copy_rtf_to_rtf(RichTextBox myRtb_a, RichTextBox myRtb_b)
        {
            try
            {
                // The whole RTF goes in at myRtb_b's selection without the clipboard: Mono's
                // RichTextBox leaves its caret broken after pasting a copied selection.
                myRtb_b.SelectedRtf = myRtb_a.Rtf;

                try
                {
                    myRtb_a.Clear();
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stop power = start - step * (count - 1), because the count of points includes the start.
        /// For example, start -100.0, step 2.0 and 11 steps give -120.0. The value is shown with
        /// one decimal, any gSepChar in that text becomes ".", and it is drawn red when below
        /// rwc.EQUIP_MIN_POW.
        /// </summary>
        private void set_stop_value_ato_start_step(NumericUpDown START_VAL, TextBox STOP_VAL)
        {
            double PerfSensPowStopValueD = 0;
            PerfSensPowStopValueD = Convert.ToDouble(START_VAL.Value - (NUM_PERF_SENS_POW_STEP.Value * (NUM_PERF_SENS_STEP_NUMBER.Value - 1)));
            STOP_VAL.Text = (PerfSensPowStopValueD).ToString("F1").Replace(gSepChar, ".");
            STOP_VAL.ForeColor = (PerfSensPowStopValueD < rwc.EQUIP_MIN_POW) ? Color.Red : Color.Black;
        }

        /// <summary>
        /// Runs the range check for every RX1 sensitivity row, pairing each row's criterion, start
        /// and stop controls by the same index.
        /// </summary>
        private void check_invalid_sens_cri_range_all()
        {
            int ii = 0;
            for (ii = 0; ii < perf.IDX_END_OF_RX1; ii++)
            {
                check_invalid_sens_cri_range(perf.PerfPerCriVal[ii], perf.PerfPerStartVal[ii], perf.PerfPerStopStr[ii]);
            }
        }

        /// <summary>
        /// Recomputes every RX1 row's stop text from that row's start value and the shared step
        /// size and step count; call it after any of those values changes.
        /// </summary>
        private void change_sens_pow_stop_values()
        {
            int ii = 0;
            for (ii = 0; ii < perf.IDX_END_OF_RX1; ii++)
            {
                set_stop_value_ato_start_step(perf.PerfPerStartVal[ii], perf.PerfPerStopStr[ii]);
            }
        }

        private void clear_begin_end_time_label()
        {
            SetText(LB_BEGIN_TIME, "");
            SetText(LB_FINISH_TIME, "");
        }

        /// <summary>
        /// Maps a result code to its verdict word. Any other code gives a single space, which the
        /// string overload of set_result_text_color maps to black.
        /// </summary>
        private string get_result_text_ato_value(int result)
        {
            if (result == TESTED_NO)
            {
                return "NOT TESTED";
            }
            else if (result == TESTED_PASS)
            {
                return "PASS";
            }
            else if (result == TESTED_FAIL)
            {
                return "FAIL";
            }
            else
            {
                return " ";
            }
        }

        /// <summary>
        /// Colours the label by result code; codes other than the three known ones get black. Any
        /// exception from rwc.Dlg_SetColor is swallowed.
        /// </summary>
        private void set_result_text_color(int result, Label label)
        {
            try
            {
                if (result == TESTED_FAIL)
                {
                    rwc.Dlg_SetColor(label, MY_TEXT_COLOR_FAIL);
                }
                else if (result == TESTED_PASS)
                {
                    rwc.Dlg_SetColor(label, MY_TEXT_COLOR_PASS);
                }
                else if (result == TESTED_NO)
                {
                    rwc.Dlg_SetColor(label, MY_TEXT_COLOR_NONE);
                }
                else
                {
                    rwc.Dlg_SetColor(label, Color.Black);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tests FAIL before PASS and then "NO", so both "NOT TESTED" and the "NO" placeholder used
        /// by perf_renew_per_tested_graph_and_text get the none colour. Unlike the int overload,
        /// this one lets exceptions reach the caller.
        /// </summary>
        private void set_result_text_color(string str, Label label)
        {
            if (str.Contains("FAIL"))
            {
                rwc.Dlg_SetColor(label, MY_TEXT_COLOR_FAIL);
            }
            else if (str.Contains("PASS"))
            {
                rwc.Dlg_SetColor(label, MY_TEXT_COLOR_PASS);
            }
            else if (str.Contains("NO"))
            {
                rwc.Dlg_SetColor(label, MY_TEXT_COLOR_NONE);
            }
            else
            {
                rwc.Dlg_SetColor(label, Color.Black);
            }
        }

        /// <summary>
        /// Appends perf.PERF_TESTING_NOW_STR at most once, so repeated calls while a test runs
        /// leave a single marker; remove_testing_text strips every occurrence.
        /// </summary>
        private void add_testing_text(Label myLB)
        {
            if (!(GetText(myLB).Contains(perf.PERF_TESTING_NOW_STR)))
            {
                SetText(myLB, GetText(myLB) + perf.PERF_TESTING_NOW_STR);
            }
        }

        private void remove_testing_text(Label myLB)
        {
            if (GetText(myLB).Contains(perf.PERF_TESTING_NOW_STR))
            {
                SetText(myLB, GetText(myLB).Replace(perf.PERF_TESTING_NOW_STR, ""));
            }
        }

        /// <summary>
        /// Makes two passes over the perf result arrays. The first colours each per-item label from
        /// its own result and strips the testing marker; the second rolls groups of items into one
        /// verdict per group label. Both passes swallow exceptions, so the flag set here is reset
        /// at the end even when a pass fails.
        /// </summary>
        private void perf_renew_per_tested_graph_and_text()
        {
            double[] local_av_power = new double[16];
            double local_gw_sum_pwr = 0;
            double ch_nums = 0;
            int jj = 0;
            int tt = 0;
            object MyPerVal;

            rwc.gUpdatePerfTestResultFlag = 1;
            SetText(LB_PERF_TESTING_PROC, "");


            int ii = 0;
            try
            {

                // This first pass checks the DUT type for "END", while the second pass checks for
                // "END DEVICE".
                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {

                        // Class B reads the ping-slot arrays and Class C the RXC arrays, both over
                        // the RX1 index range. A label is recoloured only when its result is pass,
                        // fail or not tested; any other code leaves it as it is.
                        ii = 0;
                        while (ii < perf.IDX_END_OF_RX1)
                        {

                            // A measured sensitivity is formatted only when it lies above
                            // rwc.EQUIP_MIN_POW and at or below 0.
                            if (perf.LORA_PERF_PING_MEASURED_SENS[ii] > rwc.EQUIP_MIN_POW && perf.LORA_PERF_PING_MEASURED_SENS[ii] <= 0)
                            {
                                MyPerVal = perf.LORA_PERF_PING_MEASURED_SENS[ii].ToString("F1").Replace(gSepChar, ".");
                            }
                            if (perf.PERF_TEST_RESULT_PING[ii] == TESTED_PASS || perf.PERF_TEST_RESULT_PING[ii] == TESTED_FAIL || perf.PERF_TEST_RESULT_PING[ii] == TESTED_NO)
                            {
                                set_result_text_color(perf.PERF_TEST_RESULT_PING[ii], perf.PerfTestItemLB[ii]);
                                remove_testing_text(perf.PerfTestItemLB[ii]);
                            }
                            ii += 1;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        ii = 0;
                        while (ii < perf.IDX_END_OF_RX1)
                        {

                            if (perf.LORA_PERF_RXC_MEASURED_SENS[ii] > rwc.EQUIP_MIN_POW && perf.LORA_PERF_RXC_MEASURED_SENS[ii] <= 0)
                            {
                                MyPerVal = perf.LORA_PERF_RXC_MEASURED_SENS[ii].ToString("F1").Replace(gSepChar, ".");
                            }

                            if (perf.PERF_TEST_RESULT_RXC[ii] == TESTED_PASS || perf.PERF_TEST_RESULT_RXC[ii] == TESTED_FAIL || perf.PERF_TEST_RESULT_RXC[ii] == TESTED_NO)
                            {
                                set_result_text_color(perf.PERF_TEST_RESULT_RXC[ii], perf.PerfTestItemLB[ii]);
                                remove_testing_text(perf.PerfTestItemLB[ii]);
                            }
                            ii += 1;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        ii = 0;
                        // Class A runs one index, ii, over the whole item list from IDX_STT_OF_RX1
                        // up to IDX_END_OF_CLK. Each sub-range (RX1, RX2, power, clock) turns ii
                        // into an offset into its own measurement array, while PERF_TEST_PF_A and
                        // PerfTestItemLB are indexed by ii directly. Each item has its own try, so
                        // an error on one item does not stop the rest.
                        while (ii < (perf.IDX_END_OF_CLK - perf.IDX_STT_OF_RX1))
                        {
                            try
                            {
                                if (ii < perf.IDX_END_OF_RX1)
                                {

                                    if (perf.LORA_PERF_RX1_MEASURED_SENS[ii] > rwc.EQUIP_MIN_POW && perf.LORA_PERF_RX1_MEASURED_SENS[ii] <= 0)
                                    {
                                        MyPerVal = perf.LORA_PERF_RX1_MEASURED_SENS[ii].ToString("F1").Replace(gSepChar, ".");
                                    }
                                }
                                else if (ii < perf.IDX_END_OF_RX2)
                                {
                                    // The RX2 offset is taken relative to IDX_END_OF_RX1, so the
                                    // first RX2 item reads element 0.
                                    tt = (ii - perf.IDX_END_OF_RX1);
                                    if (perf.LORA_PERF_RX2_MEASURED_SENS[tt] > rwc.EQUIP_MIN_POW && perf.LORA_PERF_RX2_MEASURED_SENS[tt] <= 0)
                                    {
                                        MyPerVal = perf.LORA_PERF_RX2_MEASURED_SENS[tt].ToString("F1").Replace(gSepChar, ".");
                                    }
                                }
                                else if (ii < perf.IDX_END_OF_POW)
                                {
                                    // Averages the item's channel powers over the channels at or
                                    // above rwc.EQUIP_MIN_POW. For example, channels at -5.0 and
                                    // -6.0 plus one below the minimum give -11.0 / 2 = -5.5. If no
                                    // channel qualifies, ch_nums is 0 and 0.0 / 0 gives NaN, which
                                    // fails the comparison below, so nothing is formatted.
                                    jj = (ii - perf.IDX_STT_OF_POW);
                                    local_av_power[jj] = Convert.ToDouble(0);
                                    int ch_cnt = 0;
                                    int pow_ch_nums = get_pow_ch_nums();
                                    ch_cnt = 0;
                                    ch_nums = 0;
                                    while (ch_cnt < pow_ch_nums)
                                    {
                                        if (perf.LORA_PERF_MEASURED_CH_AV[jj, ch_cnt] >= rwc.EQUIP_MIN_POW)
                                        {
                                            local_av_power[jj] += perf.LORA_PERF_MEASURED_CH_AV[jj, ch_cnt];
                                            ch_nums += 1;
                                        }
                                        ch_cnt += 1;
                                    }
                                    local_av_power[jj] = local_av_power[jj] / ch_nums;
                                    if (local_av_power[jj] > perf.INVALID_POW_VAL)
                                    {
                                        MyPerVal = local_av_power[jj].ToString("F1").Replace(gSepChar, ".");
                                    }
                                }
                                else if (ii < perf.IDX_END_OF_CLK)
                                {
                                    jj = (ii - perf.IDX_STT_OF_CLK);
                                    // Clock results are formatted only when they fall within 0 to
                                    // 1 inclusive.
                                    if (perf.LORA_PERF_CLK_MEASURED_PER[jj] >= 0 && perf.LORA_PERF_CLK_MEASURED_PER[jj] <= 1)
                                    {
                                        MyPerVal = (perf.LORA_PERF_CLK_MEASURED_PER[jj]).ToString("F1").Replace(gSepChar, ".");
                                    }
                                }
                                // In Class A every label is recoloured whatever its result code,
                                // unlike in Class B and C.
                                set_result_text_color(perf.PERF_TEST_PF_A[ii], perf.PerfTestItemLB[ii]);
                                remove_testing_text(perf.PerfTestItemLB[ii]);
                            }
                            catch (Exception ex)
                            {
                                myDebug_msg("perf_renew_per_tested_graph_and_text() err" + "\n" + "      " + ex.ToString());
                            }
                            ii += 1;
                        }
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    // The loop runs one step past the per-item count. Indices below
                    // NUM_GW_PER_TEST_ITEM are sensitivity items, and the extra step handles the
                    // averaged transmit power.
                    ii = 0;
                    while (ii < (perf.NUM_GW_PER_TEST_ITEM + 1))
                    {
                        if (ii < perf.NUM_GW_PER_TEST_ITEM)
                        {
                            // Gateway sensitivity is formatted when it is at or below
                            // perf.INVALID_PER_VAL and above perf.INVALID_POW_VAL.
                            if (perf.LORA_PERF_GW_MEASURED_SENS[ii] <= perf.INVALID_PER_VAL && perf.LORA_PERF_GW_MEASURED_SENS[ii] > perf.INVALID_POW_VAL)
                            {
                                MyPerVal = perf.LORA_PERF_GW_MEASURED_SENS[ii].ToString("F1").Replace(gSepChar, ".");
                            }
                        }
                        else
                        {
                            // The power step reuses ii as its channel counter, so when it ends ii
                            // equals NUM_GW_PER_TEST_ITEM again. The result check below then reads
                            // that slot, and the outer increment ends the loop.
                            local_gw_sum_pwr = 0;
                            ii = 0;
                            ch_nums = 0;
                            while (ii < perf.NUM_GW_PER_TEST_ITEM)
                            {
                                if (perf.LORA_PERF_GW_MEASURED_CH_AV[ii] >= rwc.EQUIP_MIN_POW)
                                {
                                    local_gw_sum_pwr += perf.LORA_PERF_GW_MEASURED_CH_AV[ii];
                                    ch_nums += 1;
                                }
                                ii += 1;
                            }
                            local_gw_sum_pwr = local_gw_sum_pwr / ch_nums;
                            if (local_gw_sum_pwr > perf.INVALID_POW_VAL)
                            {
                                MyPerVal = local_gw_sum_pwr.ToString("F1").Replace(gSepChar, ".");
                            }
                        }
                        if (perf.PERF_GW_TEST_RESULT[ii] == TESTED_PASS || perf.PERF_GW_TEST_RESULT[ii] == TESTED_FAIL || perf.PERF_GW_TEST_RESULT[ii] == TESTED_NO)
                        {
                            // When the index equals perf.PERF_POW_GW_IDX, the result goes to
                            // LB_PERF_TPOW_00 instead of an item label.
                            if (ii == perf.PERF_POW_GW_IDX)
                            {
                                set_result_text_color(perf.PERF_GW_TEST_RESULT[ii], LB_PERF_TPOW_00);
                                SetText(LB_PERF_TPOW_00, GetText(LB_PERF_TPOW_00).Replace(perf.PERF_TESTING_NOW_STR, ""));
                            }
                            else
                            {
                                set_result_text_color(perf.PERF_GW_TEST_RESULT[ii], perf.PerfTestItemLB[ii]);
                                SetText(perf.PerfTestItemLB[ii], GetText(perf.PerfTestItemLB[ii]).Replace(perf.PERF_TESTING_NOW_STR, ""));
                            }
                        }
                        ii += 1;
                    }
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                {
                }
            }
            catch (Exception ex)
            {
            }


            // Second pass: each group starts as "NO" with a sum of zero. A fail code sets "FAIL";
            // otherwise the codes are added, and a group with no fail and a positive sum becomes
            // "PASS". A group whose codes sum to zero or less stays "NO". Class A and gateway
            // groups stop at the first fail, while Class B and C loops scan every item.
            int temp_ping = 0;
            int temp_sens1 = 0;
            int temp_sens2 = 0;
            int temp_tpow = 0;
            int temp_clk = 0;
            string str_temp_ping = "NO";
            string str_temp_sens1 = "NO";
            string str_temp_sens2 = "NO";
            string str_temp_tpow = "NO";
            string str_temp_clk = "NO";

            temp_ping = 0;
            temp_sens1 = 0;
            temp_sens2 = 0;
            temp_tpow = 0;
            temp_clk = 0;
            str_temp_ping = "NO";
            str_temp_sens1 = "NO";
            str_temp_sens2 = "NO";
            str_temp_tpow = "NO";
            str_temp_clk = "NO";
            try
            {
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        ii = 0;
                        while (ii < perf.IDX_END_OF_RX1)
                        {
                            if (perf.PERF_TEST_RESULT_PING[ii] == TESTED_FAIL)
                            {
                                str_temp_ping = "FAIL";
                            }
                            else
                            {
                                temp_ping += perf.PERF_TEST_RESULT_PING[ii];
                            }
                            ii += 1;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        ii = 0;
                        while (ii < perf.IDX_END_OF_RX1)
                        {
                            if (perf.PERF_TEST_RESULT_RXC[ii] == TESTED_FAIL)
                            {
                                str_temp_sens2 = "FAIL";
                            }
                            else
                            {
                                temp_sens2 += perf.PERF_TEST_RESULT_RXC[ii];
                            }
                            ii += 1;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        ii = 0;
                        while (ii < perf.IDX_END_OF_RX1)
                        {
                            if (perf.PERF_TEST_PF_A[ii] == TESTED_FAIL)
                            {
                                str_temp_sens1 = "FAIL";
                                break;
                            }
                            else
                            {
                                temp_sens1 += perf.PERF_TEST_PF_A[ii];
                            }
                            ii += 1;
                        }
                        // Any single fail in the RX1 range gives "FAIL" whatever the other items
                        // hold; without one, the group becomes "PASS" only when the summed codes
                        // are positive.
                        if (str_temp_sens1.Contains("FAIL") == false && temp_sens1 > 0)
                        {
                            str_temp_sens1 = "PASS";
                        }
                        ii = 0;
                        while (ii < perf.IDX_END_OF_RX1)
                        {
                            // RX2 items are read from IDX_STT_OF_RX2 onward, taking as many items
                            // as the RX1 range holds.
                            tt = (ii + perf.IDX_STT_OF_RX2);
                            if (perf.PERF_TEST_PF_A[tt] == TESTED_FAIL)
                            {
                                str_temp_sens2 = "FAIL";
                                break;
                            }
                            else
                            {
                                temp_sens2 += perf.PERF_TEST_PF_A[tt];
                            }
                            ii += 1;
                        }
                        if (str_temp_sens2.Contains("FAIL") == false && temp_sens2 > 0)
                        {
                            str_temp_sens2 = "PASS";
                        }
                        ii = 0;
                        while (ii < (perf.NUM_POW_ED_TEST_ITEM))
                        {
                            // Power items span NUM_POW_ED_TEST_ITEM entries starting at
                            // IDX_STT_OF_POW.
                            tt = (ii + perf.IDX_STT_OF_POW);
                            if (perf.PERF_TEST_PF_A[tt] == TESTED_FAIL)
                            {
                                str_temp_tpow = "FAIL";
                                break;
                            }
                            else
                            {
                                temp_tpow += perf.PERF_TEST_PF_A[tt];
                            }
                            ii += 1;
                        }
                        if (str_temp_tpow.Contains("FAIL") == false && temp_tpow > 0)
                        {
                            str_temp_tpow = "PASS";
                        }
                        ii = 0;
                        while (ii < perf.IDX_END_OF_RX1)
                        {
                            tt = (ii + perf.IDX_STT_OF_CLK);
                            if (perf.PERF_TEST_PF_A[tt] == TESTED_FAIL)
                            {
                                str_temp_clk = "FAIL";
                                break;
                            }
                            else
                            {
                                temp_clk += perf.PERF_TEST_PF_A[tt];
                            }
                            ii += 1;
                        }
                        if (str_temp_clk.Contains("FAIL") == false && temp_clk > 0)
                        {
                            str_temp_clk = "PASS";
                        }
                    }
                }


                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    ii = 0;
                    while (ii < perf.NUM_GW_PER_TEST_ITEM)
                    {
                        if (perf.PERF_GW_TEST_RESULT[ii] == TESTED_FAIL)
                        {
                            str_temp_sens1 = "FAIL";
                            break;
                        }
                        else
                        {
                            temp_sens1 += perf.PERF_GW_TEST_RESULT[ii];
                        }
                        ii += 1;
                    }
                    if (str_temp_sens1.Contains("FAIL") == false && temp_sens1 > 0)
                    {
                        str_temp_sens1 = "PASS";
                    }
                    // The gateway transmit power verdict comes from the single slot after the
                    // sensitivity items and is mapped straight to its word.
                    str_temp_tpow = get_result_text_ato_value(perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM]);
                }
                // Labels are chosen by LB_CFG_CLASS alone, outside the DUT type checks. Class B
                // and C decide PASS here and colour only LB_PERF_SENS_RX1 (Class C from the
                // str_temp_sens2 group), while Class A colours all four group labels.
                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                {
                    if (str_temp_ping.Contains("FAIL") == false && temp_ping > 0)
                    {
                        str_temp_ping = "PASS";
                    }
                    set_result_text_color(str_temp_ping, LB_PERF_SENS_RX1);
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    if (str_temp_sens2.Contains("FAIL") == false && temp_sens2 > 0)
                    {
                        str_temp_sens2 = "PASS";
                    }
                    set_result_text_color(str_temp_sens2, LB_PERF_SENS_RX1);
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                {
                    set_result_text_color(str_temp_sens1, LB_PERF_SENS_RX1);
                    set_result_text_color(str_temp_sens2, LB_PERF_SENS_RX2);
                    set_result_text_color(str_temp_tpow, LB_PERF_TX_POWER);
                    set_result_text_color(str_temp_clk, LB_PERF_ED_CLK);
                }
            }
            catch (Exception ex)
            {
            }

            // The graphs are redrawn before rwc.gUpdatePerfTestResultFlag drops back to 0.
            invalidate_perf_graphs();
            rwc.gUpdatePerfTestResultFlag = 0;
        }
    }
}
