/*
 * Builds the test summary report, either as an HTML fragment or by appending formatted rich text
 * to RTB_SUMMARY, and turns a saved rich-text report into a Word document or PDF through Word
 * automation. Which summary is built depends on the currently selected main tab and sub-tab. The
 * document flow runs gen_certi_result_table_doc_file_from_rtf. It adds header images, the cover
 * summary and the summary table, then walks the certification tree with
 * gather_cert_result_in_summary, pasting each tested item's saved RTF result. The box is then
 * saved, and Create_pdf_doc adds a footer and converts it. RTB_SUMMARY and RTB_TMP are shared
 * scratch boxes that this flow fills and clears, and several steps move text through the
 * clipboard. The last part maps the shared index rwc.gGwtNrtGenDocGraphIdx to a result image file
 * name and to the painter of a temporary graph panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Drawing;
using System.Runtime.Remoting.Contexts;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Security;

using System.Threading;
using static System.Double;
using System.CodeDom;
using System.Linq.Expressions;
using System.Runtime.InteropServices.ComTypes;
using System.Reflection;
using System.IO.Ports;
using System.Runtime.InteropServices.WindowsRuntime;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Takes the title, begin and finish dates and elapsed time from the selected tabs:
        /// certification data comes from the certCtrl for CERT_SELETIVE, performance data from
        /// perf. If no tab combination matches, these values stay empty. With rwc.report_using_html
        /// set it returns an HTML cover fragment. Otherwise it appends the cover to RTB_SUMMARY and
        /// returns an empty string, so callers that ignore the result rely on that side effect.
        /// </summary>
        string     create_cert_or_perf_summary_info_face(int test_idx)
        {
            string html = "";

            // Each label starts with two tabs and has a tab on each side of the colon, so the
            // values line up with the other rich-text rows.
            string TEST_BEGIN_DATE_STR =   "\t\tTest Begin Date   \t:\t";
            string TEST_FINISH_DATE_STR =  "\t\tTest Finish Date  \t:\t";
            string TEST_TOTAL_TIME_STR =   "\t\tTotal Tested Time \t:\t";
            string TestSummary = "";
            string TestBeginDate = "";
            string TestFinishDate = "";
            string TestTime = "";
            string Version = "";

            // The certification control is fetched for every tab because the HTML branch checks
            // its tested_flag even for performance reports.
            certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);

            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                myDebug_msg("create_cert_or_perf_summary_info_face() CERT " + myCert.ElapsedTimeStr);
                TestSummary    = "Test Summary";
                // Each value carries its own newline because the rich-text branch appends it right
                // after a label without adding one; the elapsed time gets two newlines to leave a
                // blank line before the next block.
                TestBeginDate  = myCert.TestBeginDate + "\n";
                TestFinishDate = myCert.TestFinishDate +"\n";
                TestTime       = myCert.ElapsedTimeStr + "\n\n";
                // Example: with version text V the title becomes "Test Summary V". When
                // LB_CFG_LORA_VER's text contains 1.0.4, the region label is added on a new
                // indented line, and three newlines then end the title block.
                TestSummary    = TestSummary    + " " + get_cert_version_str();
                if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
                {
                    TestSummary    = TestSummary    + "\n\t\t" +  LB_CFG_REGION.Text;
                }
                TestSummary += "\n\n\n";
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
            {
                myDebug_msg("create_cert_or_perf_summary_info_face() TAB_PERF_PER");
                TestSummary    = "\tSensitivity & Power Test Result\n\n\n";
                TestBeginDate  = perf.PerTestBeginDate + "\n";
                TestFinishDate = perf.PerTestFinishDate + "\n";
                TestTime = perf.PerElapsedTimeStr + "\n\n";
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
            {
                myDebug_msg("create_cert_or_perf_summary_info_face() TAB_PERF_LBT_TEST");
                TestSummary = "\t\tLBT Test Result\n\n\n";
                TestBeginDate = perf.LbtBeginDate + "\n";
                TestFinishDate = perf.LbtFinishDate + "\n";
                TestTime = perf.LbtElapsedTimeStr + "\n\n";
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
            {
                myDebug_msg("create_cert_or_perf_summary_info_face() TAB_PERF_GW_AUTO_TEST");
                TestSummary = "\tGateway Non-Regression Test Result\n\n\n";
                TestBeginDate = perf.NrtBeginDate + "\n";
                TestFinishDate = perf.NrtFinishDate + "\n";
                TestTime = perf.NrtElapsedTimeStr + "\n\n";
            }

            // HTML mode builds the fragment as a string and does not touch any rich-text box.
            if (rwc.report_using_html)
            {
                string mynl = Environment.NewLine;
                string exePath = Path.GetDirectoryName(Application.ExecutablePath);

                //generate html report
                html = html + "<h2 style=\"color:navy; text-align:center\" class=\"top_title\">" + TestSummary + "</h2>";

                // The detail rows are emitted only when the certification control's tested_flag is
                // set, even on the performance tabs; otherwise the fragment holds just the title
                // heading.
                if (myCert.tested_flag)
                {
                    // The cover_page wrapper is skipped on the LBT sub-tab. The matching close
                    // further down uses the same test, so opened and closed div tags stay
                    // balanced.
                    if (TAB_PERF_SUB.SelectedTab != TAB_PERF_LBT_TEST )
                    {
                        html = html + "<div id=\"cover_page\">" + mynl;
                    }

                    html = html + "<div class=\"result_box\">";
                    html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspTested Project Name </span><span>&nbsp:&nbsp" + PrjData.PrjName + "</span></p>" + mynl;
                    html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspTested DUT Name     </span><span>&nbsp:&nbsp" + PrjData.DutName + "</span></p>" + mynl;
                    html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspDevice EUI          </span><span>&nbsp:&nbsp0x" + rwc.gTestedDevEUI + "</span></p>" + mynl;
                    // On the gateway sub-tab, a fixed second equipment label is appended after the
                    // used equipment name.
                    if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                    {
                        html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspTest Equipment      </span><span>&nbsp:&nbsp" + rwc.gUSED_EQUIP + ", RWC2020A</span></p>" + mynl;
                    }
                    else
                    {
                        html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspTest Equipment      </span><span>&nbsp:&nbsp" + rwc.gUSED_EQUIP + "</span></p>" + mynl;
                    }
                    html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspSerial Number       </span><span>&nbsp:&nbsp" + rwc.gUSED_EQUIP_SN + "</span></p>" + mynl;
                    html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspTest Begin Date     </span><span>&nbsp:&nbsp" + TestBeginDate + "</span></p>" + mynl;
                    html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspTest Finish Date    </span><span>&nbsp:&nbsp" + TestFinishDate + "</span></p>" + mynl;
                    html = html + "<p><span class=\"p-name\">&nbsp&nbsp&nbsp&nbsp&nbsp&nbspTotal Tested Time   </span><span>&nbsp:&nbsp" + TestTime + " </span></p>" + mynl;

                    // The picture is chosen by substring and the first match wins: a name
                    // containing 5020B or 5020A gets rwc5020b.jpg even if it also contains another
                    // code, and a name matching none of the three adds no image. The image source
                    // is an absolute path in the executable's folder.
                    if (rwc.gUSED_EQUIP.Contains("5020B") || rwc.gUSED_EQUIP.Contains("5020A"))
                    {
                        string imgPath = Path.Combine(exePath, "rwc5020b.jpg");
                        html = html + "<div><img src =\"" + imgPath + "\" class=\"center\" id=\"img_5020b\"></div>";
                    }
                    else if (rwc.gUSED_EQUIP.Contains("5021P"))
                    {
                        string imgPath = Path.Combine(exePath, "rwc5021p.jpg");
                        html = html + "<div><img src =\"" + imgPath + "\" class=\"center\" id =\"img_5021p\"></div>";
                    }
                    else if (rwc.gUSED_EQUIP.Contains("5020M"))
                    {
                        string imgPath = Path.Combine(exePath, "rwc5020m.jpg");
                        html = html + "<div><img src =\"" + imgPath + "\" class=\"center\" id=\"img_5020m\"></div>";
                    }

                    if ( TAB_PERF_SUB.SelectedTab != TAB_PERF_LBT_TEST )
                    {
                        html = html + "</div>" + mynl;                        
                    } 
                    html = html + "</div>" + mynl;
                    
                    // Only the certification cover gets trailing line breaks, which push the
                    // following content down.
                    if ( TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                    {
                        html = html + "<br><br><br><br>" + mynl;
                    }
                }
                return html;
            }
            else
            {
                // Rich-text mode: each append is preceded by a Dlg_SetRtbForm call with the font
                // to use, in black on white. The sizes are 16 pt bold for the title, 12 pt for the
                // rows and 8.25 pt for the rule under the title.
                float FONT_SIZE1 = 16;
                float FONT_SIZE2 = 12;
                float FONT_SIZE3 = 8.25f;

                Font f1 = new Font("Calibri", FONT_SIZE1, FontStyle.Bold);
                Font f2 = new Font("Calibri", FONT_SIZE2, FontStyle.Regular);
                Font f3 = new Font("Calibri", FONT_SIZE3, FontStyle.Regular);

                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f1, Color.Black, Color.White);
                // Leading blank lines and two tabs place the title lower on the page and indented.
                RTB_SUMMARY.AppendText("\n\n\n\n\n\t\t");

                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f1, Color.Black, Color.White);
                RTB_SUMMARY.AppendText(TestSummary);
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f3, Color.Black, Color.White);
                RTB_SUMMARY.AppendText("\t\t________________________________________________\n\n");

                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                RTB_SUMMARY.AppendText("\t\tTested Project Name \t:\t" + PrjData.PrjName + "\n");
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                RTB_SUMMARY.AppendText("\t\tTested DDUT Name    \t:\t" + PrjData.DutName + "\n");
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                RTB_SUMMARY.AppendText("\t\tDevice EUI          \t:\t0x" + rwc.gTestedDevEUI + "\n");
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    RTB_SUMMARY.AppendText("\t\tTest Equipment      \t:\t" + rwc.gUSED_EQUIP + ", RWC2020A" + "\n");
                }
                else
                {
                    RTB_SUMMARY.AppendText("\t\tTest Equipment      \t:\t" + rwc.gUSED_EQUIP + "\n");
                }
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                RTB_SUMMARY.AppendText("\t\tSerial Number       \t:\t" + rwc.gUSED_EQUIP_SN + "\n");
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                RTB_SUMMARY.AppendText(TEST_BEGIN_DATE_STR + TestBeginDate);
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                RTB_SUMMARY.AppendText(TEST_FINISH_DATE_STR + TestFinishDate);
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                RTB_SUMMARY.AppendText(TEST_TOTAL_TIME_STR + TestTime);

                // The equipment image goes between the detail rows and the closing rule, and the
                // UI thread then pauses for one second before continuing.
                add_chart_graph(RWC5020_IMG, SUMMARY_TEXT);

                Thread.Sleep(1000);

                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                RTB_SUMMARY.AppendText("\t\t________________________________________________\n\n");

                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f2, Color.Black, Color.White);
                // A form-feed character follows the closing rule, and the font is set back to 8.25
                // pt for whatever is appended next.
                RTB_SUMMARY.AppendText("\f");

                rwc.Dlg_SetRtbForm(RTB_SUMMARY, f3, Color.Black, Color.White);
                RTB_SUMMARY.ScrollToCaret();
                return "";
            }
        }

        /// <summary>
        /// Appends each item's result at one level of the certification tree to RTB_SUMMARY, then
        /// recurses into children. A node's text is looked up in item_name, and the same index
        /// picks the file name from tested_fname; only indexes 1 through list_numb minus 1 count as
        /// found. Node colour selects the outcome: the disabled colour gives "Not available item",
        /// black gives "Not Tested", and any other colour pastes the saved result file. Nothing is
        /// appended when IF_PRJ_VALID reports no valid project.
        /// </summary>
        void gather_cert_result_in_summary(
            TreeNode treeNode,
            string   FnamePath,
            string[] item_name,
            string[] tested_fname,
            Int32    list_numb)
        {
            string descriptionString = "";
            string space = "";
            int found_idx = 9999;

            if (IF_PRJ_VALID() == false)
            {
                return;
            }

            IEnumerator enumerator = treeNode.Nodes.GetEnumerator();
            int i = 0; ;

            // This first block reports treeNode itself. A node coloured neither gray nor black
            // gets its saved result pasted, and a gray or black one gets a title box built in
            // RTB_TMP plus a Not Tested line. Any exception here is swallowed, and the child walk
            // still runs.
            try
            {
                rwc.Dlg_SetRtbForm(RTB_SUMMARY, new Font("Calibri", 10f, FontStyle.Underline), Color.Black, Color.White);

                found_idx = find_tested_item_index_by_name(item_name, treeNode.Text, list_numb);
                if (found_idx > 0 && found_idx < list_numb)
                {
                    if (treeNode.ForeColor != Color.Gray && treeNode.ForeColor != Color.Black)
                    {
                        // A non-zero return from read_file_copy_rtb is treated as a missing or
                        // unreadable file: a title box for the node is built in RTB_TMP and copied
                        // over first, then a failure note follows.
                        if (read_file_copy_rtb(FnamePath + tested_fname[found_idx] + ".rtf", RTB_SUMMARY) != 0)
                        {
                            make_title_box(RTB_TMP, treeNode.Text);
                            copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
                            myAddText(RTB_SUMMARY, SUMMARY_TEXT, rwc.REPORT_INDENT + " : Fail to the result file\n\n\n");
                        }
                    }
                    else
                    {
                        make_title_box(RTB_TMP, treeNode.Text);
                        copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
                        myAddText(RTB_SUMMARY, SUMMARY_TEXT, rwc.REPORT_INDENT + " : Not Tested\n\n\n");
                    }
                }
            }
            catch (Exception ex1)
            {
                ;
            }

            try
            {
                while (enumerator.MoveNext())
                {
                    TreeNode tn = (TreeNode)enumerator.Current;
                    // Counting dots gives the depth of numbered text, e.g. 2.3.1 has two dots. The
                    // for loop covers only the next statement, so the heading and lookup below run
                    // once per child.
                    int numDot = tn.Text.Split(".".ToCharArray()).Length - 1; //Get the number of dots
                    for (i = 0; i < numDot; i++)
                        descriptionString = descriptionString + space;

                        // Each child gets a heading line with its text and a blank line, then the
                        // font goes back to underlined 10 pt Calibri for the result text.
                        set_showtext_11_bold();
                        myAddText(RTB_SUMMARY, SUMMARY_TEXT, descriptionString + tn.Text + "\n\n");
                        rwc.Dlg_SetRtbForm(RTB_SUMMARY, new Font("Calibri", 10f, FontStyle.Underline), Color.Black, Color.White);

                        // Nodes whose Name contains TITLE are section headings only and get no
                        // result lookup.
                        if (tn.Name.Contains("TITLE") == false)
                        {
                            found_idx = find_tested_item_index_by_name(item_name, tn.Text, list_numb);
                            if (found_idx > 0 && found_idx < list_numb)
                            {
                            if (tn.ForeColor == CERT_DISABLED_COLOR)
                            {
                                myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\t : Not available item\n\n\n");
                            }
                            else if (tn.ForeColor != Color.Black)
                            {
                                // Worked example: with FnamePath dir\D1_ and
                                // tested_fname[found_idx] equal to X, the file read is
                                // dir\D1_X.rtf.
                                if (read_file_copy_rtb(FnamePath + tested_fname[found_idx] + ".rtf", RTB_SUMMARY) != 0)
                                {
                                    myAddText(RTB_SUMMARY, SUMMARY_TEXT, rwc.REPORT_INDENT + "\t : Fail to the result file\n\n\n");
                                }
                            }
                            else
                            {
                                myAddText(RTB_SUMMARY, SUMMARY_TEXT, rwc.REPORT_INDENT + "\t : Not Tested\n\n\n");
                            }
                        }
                    }

                    // Children are handled by a recursive call, which also runs the top block for
                    // tn, and a short sleep comes before each descent. An exception anywhere in
                    // this loop silently ends the walk of this level.
                    if (tn.Nodes.Count > 0)
                    {
                        Thread.Sleep(10);
                        gather_cert_result_in_summary(tn, FnamePath,item_name,tested_fname,list_numb);
                    }
                }
            }
            catch (Exception ex2)
            {
                ;
            }
        }

        /// <summary>
        /// Builds the HTML certification report by passing the root tree node's text and a new,
        /// empty RichTextBox to create_html_cert_report_from_rtb2. It uses the control for
        /// CERT_SELETIVE and only logs and returns when none is found.
        /// </summary>
        void gen_certi_result_table_html_file_from_rtf(int Sel_Certi)
        {
            certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);
            if (myCert == null)
            {
                myDebug_msg("gen_certi_result_table_html_file_from_rtf() myCert is null");
                return;
            }

            RichTextBox rtb = new RichTextBox();

            myDebug_msg("gen_certi_result_table_html_file_from_rtf() using html");
            create_html_cert_report_from_rtb2(1, myCert.Tree.Nodes[0].Text, rtb);
        }

        /// <summary>
        /// Assembles the Word report for the certification given by Sel_Certi: header image, logo,
        /// cover summary, summary table, a heading with the DUT name, then every tree item's
        /// result. The box is then saved as rich text under the name picked in the save dialog plus
        /// .rtf, converted to a Word document under that name and opened with the shell, and the
        /// scratch boxes are cleared. The form is disabled for the whole run and re-enabled at the
        /// end. A build error shows one message box, and the save and conversion steps still run.
        /// </summary>
        void gen_certi_result_table_doc_file_from_rtf(int Sel_Certi)
        {
            certCtrl myCert = get_cur_certctrl(Sel_Certi);
            if (myCert == null)
            {
                return;
            }

            this.Enabled = false;

            RichTextBox RTB_SUMMARY_TEMP = new RichTextBox();
            SaveFileDialog sfd1 = new SaveFileDialog();
            sfd1.Filter = "Word Document|*.doc";
            sfd1.ShowDialog();

            try
            {      
                // RTB_TMP is emptied first because it serves as the scratch box for title boxes
                // and copied results during the walk.
                SetText(RTB_TMP, "");
                add_chart_graph(REPORT_HEADER_IMG,SUMMARY_TEXT);
                // CERTI_ENUM_SK gets the SK logo; every other certification value gets the EU
                // logo.
                if (CERTI_ENUM_SK == Sel_Certi)
                {
                    // for SK certification
                    add_chart_graph(SK_CERTI_LOGO_IMG,SUMMARY_TEXT);
                }
                else
                {
                    add_chart_graph(EU_CERTI_LOGO_IMG,SUMMARY_TEXT);
                }
                // The return value is discarded, so this step adds content only in rich-text mode,
                // where the cover is appended to RTB_SUMMARY.
                create_cert_or_perf_summary_info_face(Sel_Certi);
                RTB_SUMMARY.ScrollToCaret();
                create_cert_summary_table(Sel_Certi, RTB_SUMMARY);
                myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\t");
                // A font set on SelectionFont applies to the text myAddText appends next: a 14 pt
                // bold underlined heading, then back to 8.25 pt regular.
                RTB_SUMMARY.SelectionFont = new Font("Calibri", 14f, FontStyle.Bold | FontStyle.Underline);
                myAddText(RTB_SUMMARY,SUMMARY_TEXT, "Tested result including link messages (" + PrjData.DutName + ")\n");
                RTB_SUMMARY.SelectionFont = new Font("Calibri", 8.25f, FontStyle.Regular);
                myAddText(RTB_SUMMARY, SUMMARY_TEXT, "\n");

                // Result files are named by prefixing the DUT folder and name, e.g. folder dir and
                // name D1 give dir\D1_, to which gather_cert_result_in_summary appends the item
                // file name and .rtf.
                string FnamePath = PrjData.DutPath + "\\"+  PrjData.DutName + "_";

                TreeNode tempnode = myCert.Tree.Nodes[0];
                // Tree text is matched against the short item strings, while the full item strings
                // at the same index supply the file names.
                gather_cert_result_in_summary(tempnode, FnamePath, 
                    myCert.test_item_short_str, 
                    myCert.item_name_full_str,
                    myCert.num_cert_items);
            }
            catch (Exception e)
            {
                MessageBox.Show("Error happened");
            }

            int result1 = 0;
            try
            {
                // A failed save sets result1, which skips the Word conversion; the open and
                // cleanup steps below run either way.
                RTB_SUMMARY.SaveFile(sfd1.FileName + ".rtf", RichTextBoxStreamType.RichText);
            }
            catch (Exception e)
            {
            result1 = 1;
            }

            // make a doc file from the saved rtf file
            if (result1 == 0)
            {               
                // Create_pdf_doc reads FnameStr plus .rtf, writes the document under FnameStr and
                // then deletes that .rtf file.
                Create_pdf_doc(sfd1.FileName,DOC_ONLY);
            }

            this.Enabled = true;

            try
            {
                // Opens the saved file with its associated program; a failure to open is ignored.
                Process.Start(sfd1.FileName);
            }
            catch (Exception e)
            {
                ;
            }

            Thread.Sleep(100);

            // Both scratch boxes are cleared so the next report starts from empty content.
            RTB_SUMMARY.Clear();
            RTB_TMP.Clear();
            SetText(TB_STATUS, " ");

            this.Enabled = true;

        }

        /// <summary>
        /// Opens FnameStr.rtf in Word through COM and adds a centred page footer. It then saves the
        /// result under FnameStr as a Word document, a PDF or both, depending on type, closes the
        /// window and deletes the .rtf file, which is kept when opening or saving failed. Each stage
        /// catches its own errors and shows them only when DOC_DEBUG_MESSAGE_ON is 1, so a failing
        /// stage does not stop the later ones. If Open fails, doc_object stays null and every later
        /// call on it throws into its catch.
        /// </summary>
        private void Create_pdf_doc(string FnameStr, int type)
        {
            Microsoft.Office.Interop.Word.Application word_object = null;
            bool doc_saved = false;
            try
            {
                object input_file = FnameStr + ".rtf";
                object output_file = FnameStr;
                object output_file_doc = FnameStr;
                // Word's Open and SaveAs take their arguments by reference as objects, so the
                // formats, target names and Missing.Value placeholders are boxed here once and
                // reused.
                object doc_type = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument;
                object pdf_type = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatPDF;
                object missing = Missing.Value;
                // As the third argument, false opens the file read-write and saves it without
                // locked comments.
                object odd_file = false;

                // if a doc file exist with the same name, it should be deleted.
                del_myfile_by_fname(FnameStr + ".doc");

                // Creates the COM object registered under this CLSID and casts it to Word's
                // Application interface.
                word_object =
                   (Microsoft.Office.Interop.Word.Application)
                   System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(
                   new Guid("000209FF-0000-0000-C000-000000000046")));

                Microsoft.Office.Interop.Word.Document doc_object = null;
                try
                {
                    Microsoft.Office.Interop.Word.Documents docs = word_object.Documents;
                    doc_object = docs.Open(ref input_file,
                                              ref missing,
                                              ref odd_file,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing,
                                              ref missing);
                }
                catch (Exception e1)
                {
                    ;
                }

                try
                {
                    // Activating the document makes its window the one whose ActiveWindow and
                    // Selection the footer steps drive.
                    doc_object.Activate();
                }
                catch (Exception e7)
                {
                    if (DOC_DEBUG_MESSAGE_ON == 1)
                        MessageBox.Show(e7.ToString());
                }


                try
                {
                    // this is page footer
                    doc_object.ActiveWindow.ActivePane.View.SeekView
                    = Microsoft.Office.Interop.Word.WdSeekView.wdSeekMainDocument;
                    // Moving the view to the main document and then to the current page footer
                    // leaves the selection inside the footer, so the border, alignment, font and
                    // typed text below apply there.
                    doc_object.ActiveWindow.ActivePane.View.SeekView
                    = Microsoft.Office.Interop.Word.WdSeekView.wdSeekCurrentPageFooter;
                    // The bottom border is set to a single 0.75 pt line before any footer text is
                    // typed.
                    doc_object.ActiveWindow.Selection.Borders[Microsoft.Office.Interop.Word.
                                       WdBorderType.wdBorderBottom].LineStyle =
                                       Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleSingle;
                    doc_object.ActiveWindow.Selection.Borders[Microsoft.Office.Interop.Word.
                                       WdBorderType.wdBorderBottom].LineWidth =
                                       Microsoft.Office.Interop.Word.WdLineWidth.wdLineWidth075pt;
                    doc_object.ActiveWindow.Selection.Paragraphs.Alignment =
                                       Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                    doc_object.ActiveWindow.Selection.Font.Name = "Calibri";
                    doc_object.ActiveWindow.Selection.Font.Size = 10;
                    doc_object.ActiveWindow.Selection.Font.Bold = 1;
                    doc_object.ActiveWindow.Selection.TypeText("FOR OFFICIAL USE ONLY");
                }
                catch (Exception e2)
                {
                    if (DOC_DEBUG_MESSAGE_ON == 1)
                        MessageBox.Show(e2.ToString());
                }
                try
                {
                    // page xx of xx
                    doc_object.ActiveWindow.Selection.Paragraphs.Alignment =
                                       Microsoft.Office.Interop.Word.WdParagraphAlignment.wdAlignParagraphCenter;
                    doc_object.ActiveWindow.Selection.Font.Name = "Calibri";
                    doc_object.ActiveWindow.Selection.Font.Size = 10;
                    doc_object.ActiveWindow.Selection.Font.Bold = 1;
                    doc_object.ActiveWindow.Selection.TypeText("PAGE");
                    // The page number and the total page count are inserted as Word fields at the
                    // selection, so Word fills them in for each page; the order is the typed word
                    // PAGE, the page field, " of ", then the page count field.
                    object field = Microsoft.Office.Interop.Word.WdFieldType.wdFieldPage;
                    doc_object.ActiveWindow.Selection.Fields.Add(doc_object.ActiveWindow.Selection.Range, ref field, ref missing, ref missing);
                    doc_object.ActiveWindow.Selection.TypeText(" of ");
                    object field2 = Microsoft.Office.Interop.Word.WdFieldType.wdFieldNumPages;
                    doc_object.ActiveWindow.Selection.Fields.Add(doc_object.ActiveWindow.Selection.Range, ref field2, ref missing, ref missing);
                }
                catch (Exception e3)
                {
                    if (DOC_DEBUG_MESSAGE_ON == 1)
                        MessageBox.Show(e3.ToString());
                }

                // PDF_DOC saves the Word document first and then, after a two-second pause, saves
                // the same open document again as PDF. Every option uses FnameStr as the name, and
                // the format argument sets the file kind; any other type value saves nothing.
                if (type == PDF_ONLY)
                {               // pdf only
                    doc_object.SaveAs(ref output_file, ref pdf_type, ref odd_file, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing);
                }
                else if (type == DOC_ONLY)
                {            // word doc only
                    doc_object.SaveAs(ref output_file_doc, ref doc_type, ref odd_file, ref missing, ref missing, ref missing,
                  ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                  ref missing, ref missing);
                }
                else if (type == PDF_DOC)
                {             // first doc, then pdf
                    doc_object.SaveAs(ref output_file_doc, ref doc_type, ref odd_file, ref missing, ref missing, ref missing,
                      ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                      ref missing, ref missing);

                    Thread.Sleep(2000);

                    doc_object.SaveAs(ref output_file, ref pdf_type, ref odd_file, ref missing, ref missing, ref missing,
                        ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                        ref missing, ref missing);
                }
                // Closes the document's active window, passing Missing for both optional
                // arguments.
                Microsoft.Office.Interop.Word.Window window_object = doc_object.ActiveWindow;

                window_object.Close(ref missing, ref missing);
                doc_saved = true;
            }
            catch (Exception ex)
            {
                ;
            }
            if (word_object != null) { object no_save = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges; object m = Missing.Value; try { word_object.Quit(ref no_save, ref m, ref m); } catch (Exception) { } }

            try
            {
                // Setting the attributes to Archive alone clears flags such as read-only before
                // the intermediate .rtf is deleted; a failure here is ignored. The .rtf stays when
                // no document was saved from it.
                string myFname = FnameStr + ".rtf";
                if (doc_saved)
                {
                    System.IO.File.SetAttributes(myFname, System.IO.FileAttributes.Archive);
                    System.IO.File.Delete(myFname);
                }
            }
            catch (Exception e)
            {
                ;
            }
        }

        /// <summary>
        /// Appends a saved RTF file to the end of myRtb by loading it into RTB_TMP and moving it
        /// through the clipboard, which replaces the clipboard's previous content.
        /// openFileDialog1's file name is set to the path first. If loading fails, myRtb is left
        /// unchanged.
        /// </summary>
        void add_summary_report_from_file(RichTextBox myRtb, string filename)
        {
            openFileDialog1.FileName = filename;
            try
            {
                RTB_TMP.LoadFile(filename, RichTextBoxStreamType.RichText);
                RTB_TMP.SelectAll();
                RTB_TMP.Copy();
                myRtb.SelectionStart = myRtb.Text.Length;
                myRtb.ScrollToCaret();
                myRtb.Paste();

            }
            catch (Exception e)
            {
                ;
            }
        }

        /// <summary>
        /// Moves the whole content of RTB_A into RTB_B through the clipboard, pasting at RTB_B's
        /// current selection rather than at its end. It then puts RTB_B's caret at the end and
        /// empties RTB_A.
        /// </summary>
        void cpy_rtb_2_rtb(RichTextBox RTB_A, RichTextBox RTB_B)
        {
            RTB_A.SelectAll();
            RTB_A.Copy();
            RTB_B.Paste();
            RTB_B.SelectionStart = RTB_B.Text.Length;
            RTB_B.ScrollToCaret();
            RTB_A.Clear();
        }

        /// <summary>
        /// Maps rwc.gGwtNrtGenDocGraphIdx values 0 to 6 to one result image constant and returns an
        /// image path in gDutReportImgPath plus a title. The path is the constant without .bmp,
        /// then idx, then .bmp, e.g. a constant A.bmp with idx 2 gives A2.bmp. The title is the
        /// constant without .bmp. Any other index returns two empty strings.
        /// </summary>
        private (string imgFileName,string graphTitle) get_img_name_ato_panel(Panel myPanel, int idx)
        {
            String exePath = Path.GetDirectoryName(Application.ExecutablePath);
            string imgPath = "";
            string graphTitle = "";
            if (rwc.gGwtNrtGenDocGraphIdx == 0)
            {
                imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_NRT_PER_VS_POW.Replace(".bmp", "") + idx.ToString() + ".bmp");
                graphTitle = RESULT_BMP_FNAME_NRT_PER_VS_POW.Replace(".bmp", "");
            }
            else if (rwc.gGwtNrtGenDocGraphIdx == 1)
            {
                imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_NRT_SNR_VS_POW.Replace(".bmp", "") + idx.ToString() + ".bmp");
                graphTitle = RESULT_BMP_FNAME_NRT_SNR_VS_POW.Replace(".bmp", "");
            }
            else if (rwc.gGwtNrtGenDocGraphIdx == 2)
            {
                imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_NRT_RSSI_CH_MEAN.Replace(".bmp", "") + idx.ToString() + ".bmp");
                graphTitle = RESULT_BMP_FNAME_NRT_RSSI_CH_MEAN.Replace(".bmp", "");
            }
            else if (rwc.gGwtNrtGenDocGraphIdx == 3)
            {
                imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_NRT_RSSI_CH_ERR.Replace(".bmp", "") + idx.ToString() + ".bmp");
                graphTitle = RESULT_BMP_FNAME_NRT_RSSI_CH_ERR.Replace(".bmp", "");
            }
            else if (rwc.gGwtNrtGenDocGraphIdx == 4)
            {
                imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_NRT_SENSITIVITY.Replace(".bmp", "") + idx.ToString() + ".bmp");
                graphTitle = RESULT_BMP_FNAME_NRT_SENSITIVITY.Replace(".bmp", "");
            }
            else if (rwc.gGwtNrtGenDocGraphIdx == 5)
            {
                imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_NRT_FREQ_TOL.Replace(".bmp", "") + idx.ToString() + ".bmp");
                graphTitle = RESULT_BMP_FNAME_NRT_FREQ_TOL.Replace(".bmp", "");
            }
            else if (rwc.gGwtNrtGenDocGraphIdx == 6)
            {
                imgPath = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_NRT_CW_INF.Replace(".bmp", "") + idx.ToString() + ".bmp");
                graphTitle = RESULT_BMP_FNAME_NRT_CW_INF.Replace(".bmp", "");
            }

            return (imgPath, graphTitle);
        }

        /// <summary>
        /// Paint handler for the temporary gateway graph panel; it draws the graph chosen by the
        /// same shared index that picks the image file name.
        /// </summary>
        private void PN_GWT_NRT_GRAPH_TEMP_Paint(object sender, PaintEventArgs e)
        {
            paint_GWT_NRT_GRAPH_TEMP(PN_GWT_NRT_GRAPH_TEMP, e, rwc.gGwtNrtGenDocGraphIdx);
        }

        /// <summary>
        /// Dispatches index values 0 to 6 to one painter each, and each painter draws on
        /// PN_GWT_NRT_GRAPH_TEMP. An index outside that range paints nothing.
        /// </summary>
        private void paint_GWT_NRT_GRAPH_TEMP(Panel pn, PaintEventArgs e, int index)
        {
            if (index == 0)
            {
                paint_PN_NRT_PER_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 1)
            {
                paint_PN_NRT_SNR_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 2)
            {
                paint_PN_NRT_RSSI_CH_MEAN_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 3)
            {
                paint_PN_NRT_RSSI_CH_ERR_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 4)
            {
                paint_PN_NRT_SENS_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 5)
            {
                paint_PN_NRT_PER_VS_FOFFSET(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 6)
            {
                paint_PN_NRT_PN_CW_INF_RESULT(PN_GWT_NRT_GRAPH_TEMP, e);
            }
        }
    }
}
