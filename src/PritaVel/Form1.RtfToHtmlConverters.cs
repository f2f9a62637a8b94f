/*
 * Converts the lines of a colour-formatted RichTextBox into an HTML fragment string, with one
 * converter each for performance, certification and LBT reports and a shared helper for key/value
 * lines. Every converter walks the lines in order and reads each line's foreground colour by
 * placing a zero-length selection at its first character. It then turns spaces into &nbsp; and
 * matches the raw line text against a chain of marker substrings to choose the markup. Marker
 * lines open collapsible panels and result boxes whose closing tags come from later marker lines,
 * so the output is only well nested when the markers arrive in the expected order. Values read
 * from the shared appCtrl instance (menu and sub-menu selection, gGenReport,
 * resultbox_outline_start) decide which branches run.
 */
using System;
using System.Windows.Forms;


namespace PritaVel
{
    /************************************************************************************************************/
    public partial class Form1 : Form
    {
        /// <summary>
        ///  COORDINATE : Lora Function 과 COMMON 영역의 Lora Function 은 관련이 있음
        /// Lora 보고서의 실제 정보를 html 구조로 변경해주는 작업
        /// </summary>  
        /// <param name="doc_idx">doc index</param> 
        /// <param name="rtb">RWC502x 결과보고서 data1</param>
        private string convert_perf_test_item_rtf_to_html(int doc_idx, RichTextBox rtb)
        {
            // Builds the performance report HTML in one pass over rtb.Lines. doc_idx is appended
            // to every panel and raw-data id, so ids produced for different documents differ.
            // Moving the selection to read colours changes rtb's selection as a side effect.
            myDebug_msg("convert_perf_test_item_rtf_to_html() start");

            string html_str = "";
            // Toggled by bar lines: 0 means the next bar opens a result_box div, 1 means the next
            // bar closes it.
            int result_box = 0;
            string new_line = Environment.NewLine;

            // An empty box returns an empty string and skips the closing div at the end.
            if (rtb.Lines.Length > 0)
            {
                for (int line = 0; line < rtb.Lines.Length; line++)
                {
                    string r_data_color_str = "";
                    string r_data_bg_color_str = "";
                    string r_data = rtb.Lines[line];
                    // A zero-length selection at the line's first character makes SelectionColor
                    // report that character's colour, so a whole line is styled from its first
                    // character only.
                    int idx = rtb.GetFirstCharIndexFromLine(line);
                    rtb.Select(idx, 0);

                    // color string
                    if (rtb.SelectionColor.ToString().Length > 0)
                    {
                        // Turns a named colour into an inline style, e.g. "Color [Red]" is lowered
                        // to "color [red]", " [" becomes ": ", "]" is dropped and ";" is added,
                        // giving "color: red;".
                        r_data_color_str = (rtb.SelectionColor.ToString().ToLower().Replace(" [", ": ").Replace("]", "") + ";");
                    }
                    // Coloring the results of the Performance Test 
                    if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST) // GW AUTO TEST 결과보고서 인지 확인하는 GW AUTO TEST Item if 문
                    {
                        // Marks an F-line that carries an SF token, so the box's own back colour
                        // below does not overwrite the fixed style given to it.
                        bool sf_line = false;
                        if (r_data.Contains("F1:") || r_data.Contains("F2:") || r_data.Contains("F3:") ||
                            r_data.Contains("F4:") || r_data.Contains("F :")) // GW AUTO TEST 결과보고서 인지 확인하는 F1 ~ F4 : Item if 문
                        {
                            // Example: a line containing "F2:" and "SF10BW" gets fixed text and
                            // background styles and sets sf_line; a line with "F2:" but no SFxBW
                            // token keeps its read colours.
                            if (r_data.Contains("SF7BW") || r_data.Contains("SF8BW") || r_data.Contains("SF9BW") ||
                                r_data.Contains("SF10BW") || r_data.Contains("SF11BW") || r_data.Contains("SF12BW")) // GW AUTO TEST 결과보고서 인지 확인하는 SF(Spreading Factor)7BW ~ 12BW Item if 문
                            {
                                r_data_color_str = "color:black;";
                                r_data_bg_color_str = "background-color:lightgray;";
                                r_data_color_str = r_data_color_str + " " + r_data_bg_color_str;
                                sf_line = true;
                            }
                        }

                        // Only on the GW auto test tab; other tabs never get a background style
                        // from this method.
                        if (!sf_line && rtb.SelectionBackColor.ToString().Length > 0)
                        {
                            // Example: "Color [White]" becomes "color [white]", then
                            // "color:white;", and with the prefix "background-color:white;"; it is
                            // then appended after the foreground style, e.g. "color: black;
                            // background-color:white;".
                            r_data_bg_color_str = "background-" + (rtb.SelectionBackColor.ToString().ToLower().Replace(" [", ":").Replace("]", "") + ";");
                            r_data_color_str = r_data_color_str + " " + r_data_bg_color_str;
                        }
                    }

                    // perf 결과에서 CNTS 줄 맞춰 주기 위해서 공백 추가. 
                    r_data = r_data.Replace(" CNTS", "             CNTS");

                    // Raw toggle labels are renamed before spaces are converted, because the match
                    // uses the plain form with no spaces.
                    r_data = r_data.Replace("raw-x", "RAW-Off");
                    r_data = r_data.Replace("raw-o", "RAW-On");

                    // From here on r_data is the converted copy, while every marker test below
                    // still looks at rtb.Lines[line], the untouched text with real spaces and
                    // tabs.
                    r_data = r_data.Replace(" ", "&nbsp;");
                    // This match uses the converted form ("&nbsp;L&nbsp;CH"), so it must run after
                    // the space conversion; it drops the tab before the column header text.
                    r_data = r_data.Replace("\t&nbsp;L&nbsp;CH", "L&nbsp;CH");

                    //COORDINATE : Lora COMMON 영역의 Lora Function 과 Function에 있는 Lora Function 은 연관성이 있음
                    if (!rtb.Lines[line].Contains("\t U") && !rtb.Lines[line].Contains("\t D"))  // 16.0.3 : fix bug cannot display skyblue line 
                        if (r_data_color_str.Contains("skyblue") || r_data_color_str.Contains("silver") || r_data_color_str.Contains("lightcoral"))
                        {
                            // Lines drawn in skyblue, silver or lightcoral that do not contain a
                            // tab followed by " U" or " D" become raw-data paragraphs with id
                            // raw_data+doc_idx, the same id the RAW button in the column header
                            // names, so that button can show or hide them. The inner if has no
                            // braces, so only the colour test sits under the tab check.
                            html_str += "<p style=\"" + r_data_color_str + "\" id=\"raw_data" + doc_idx.ToString() + "\" class=\"panel-body\"> &nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                            continue;
                        }
                    // COODINATE : is string ("|", "U", "D", "->") ? 
                    if (rtb.Lines[line].Contains("\t U") || rtb.Lines[line].Contains("\t D") || rtb.Lines[line].Contains("->"))
                    {
                        // Lines with a tab and " U" or " D", or with "->", get a four-space indent
                        // and skip every marker test below.
                        html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                    }
                    else
                    {
                        if (rtb.Lines[line].Contains("[LINK MESSAGE]"))
                        {
                            // Opens a collapsible link-message panel: the button's data-panelId
                            // names the panel-body div opened two statements later. That div is
                            // left open for the following lines and is closed by a later marker or
                            // by the end of the method, under the conditions there.
                            html_str += "<div><button class=\"panel-button\" data-panelId=\"panel_link_msg" + doc_idx.ToString() + "\">-</button>";
                            html_str += "<span class=\"coloredtitle\">&nbsp;&nbsp;[LINK MESSAGE]&nbsp;</span></div><div id=\"panel_link_msg" + doc_idx.ToString() + "\" class=\"panel-more\"></div>";
                            html_str += "<div id=\"panel_link_msg" + doc_idx.ToString() + "\" class=\"panel-body\">";
                        }
                        else if (rtb.Lines[line].Contains("[TEST RESULT]"))
                        {

                            // Closes the panel left open by an earlier link-message or title
                            // marker, only for the performance menu and only when the sub-menu is
                            // not SUB_PERF_NRT.
                            if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub != rwc.SUB_PERF_NRT)
                            {
                                html_str += "</div>" + new_line;
                            }
                            html_str += "<p style=\"" + r_data_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;<span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>";
                        }
                        else if (rtb.Lines[line].Contains("[TEST PARAMETERS]"))
                        {
                            // Parameters and condition headings are written as subtitles in the
                            // line's own colour; only the parameters heading adds a trailing
                            // &nbsp;.
                            html_str += "<p style=\"" + r_data_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;<span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>";
                        }
                        else if (rtb.Lines[line].Contains("[TEST CONDITION]"))
                        {
                            html_str += "<p style=\"" + r_data_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;<span class=\"coloredtitle\">" + r_data + "</span></p>";
                        }
                        else if (rtb.Lines[line].Contains("[ELAPSED TIME]"))
                        {
                            // Relabels the tag, e.g. "[ELAPSED TIME]&nbsp;12s" becomes "ELAPSED
                            // TIME : &nbsp;12s"; the tag is unchanged by the space conversion
                            // because it contains no space.
                            html_str += "<p style=\"" + r_data_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;<span>" + r_data.Replace("[ELAPSED TIME]", "ELAPSED TIME : ") + "&nbsp;</span></p>";
                        }
                        else if (rtb.Lines[line].Contains("[TEST PURPOSE]"))
                        {
                            // The bracketed purpose heading is always black whatever colour the
                            // line had, and it is caught here before the unbracketed TEST PURPOSE
                            // branch further down.
                            html_str += "<p style=\"color: black\" >&nbsp;&nbsp;<span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>";
                        }
                        else if (((rtb.Lines[line].Contains("TX POWER && FREQ TEST") && rtb.Lines[line].Contains(":")) || // GW AUTO TEST 결과보고서 인지 확인하는 TX POWER && FREQ TEST Item if 문
                            (rtb.Lines[line].Contains("TX POWER TEST ") || // 각 세부 항목별 타이틀 구분시 TX POWER TEST, PER TEST, CLOCK OFFSET TEST 순서대로 들어가 호출됨
                                rtb.Lines[line].Contains("PER USING") || // GW AUTO TEST 결과보고서 인지 확인하는 PER USIGN Item if 문
                                rtb.Lines[line].Contains("CLOCK OFFSET TEST") || // GW AUTO TEST 결과보고서 인지 확인하는 CLOCK OFFSET TEST Item if 문
                                rtb.Lines[line].Contains("PER OF GATEWAY") || // GW AUTO TEST 결과보고서 인지 확인하는 PER OF GATEWAY Item if 문
                                rtb.Lines[line].Contains("TX POWER TEST") || // GW AUTO TEST 결과보고서 인지 확인하는 TX POWER TEST Item if 문
                                rtb.Lines[line].Contains("GW POWER")))) // GW AUTO TEST 결과보고서 인지 확인하는 GW POWER Item if 문
                        {
                            // Under the PER sub-menu each new test title first closes the
                            // panel-body opened by the previous title and adds a line break.
                            if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub == rwc.SUB_PERF_PER)
                            {
                                html_str += "</div><br>";
                            }

                            // Title box whose collapse button names the panel-body div opened
                            // right after it; that div stays open for the lines of this test item,
                            // and continue skips the rest of the loop body.
                            string button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + new_line;
                            html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>" + new_line;
                            html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                            continue;
                        }
                        else if (rtb.Lines[line].Contains("SKT_TC_"))
                        {
                            // SKT_TC_ lines that mention "items" are plain indented text; any
                            // other SKT_TC_ line becomes a title box and opens a panel.
                            if (rtb.Lines[line].Contains("items"))
                            {
                                html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>";
                                continue;
                            }
                            string button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>";
                            html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" >" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>";
                            html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">";
                        }
                        else if (rtb.Lines[line].Contains("CERTI_ITEM_") && rtb.Lines[line].Contains(":") == false)
                        {
                            // CERTI_ITEM_ lines count as titles only when they contain no colon;
                            // "CERTI_ITEM_... : value" lines fall through to the general handling.
                            string button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>";
                            html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>";
                            html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">";
                            continue;
                        }
                        else if (rtb.Lines[line].Contains(": DR"))
                        {
                            // A line containing ": DR" is treated as a title and opens a panel. It
                            // is tested after the CERTI_ITEM_ branch, so a colon-free CERTI_ITEM_
                            // line never reaches it.
                            string button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>";
                            html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" >" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>";
                            html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">";
                            continue;
                        }
                        else if (rtb.Lines[line].Contains("L CH DR SF  BW    "))
                        {
                            // Column header bar with the RAW button. The button's data-panelId,
                            // raw_data+doc_idx, matches the id given to the coloured raw lines,
                            // and its label starts as RAW-Off.
                            html_str += "<div class=\"msg_title_bar\" style=\"background-color: lightgray\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "&nbsp;&nbsp;&nbsp;&nbsp;<button  style=\"width: 100px\"  class=\"raw-button\" data-panelId=\"raw_data" + doc_idx.ToString() + "\">RAW-Off</button></div>" + new_line;
                            continue;
                        }
                        else if (rtb.Lines[line].Contains("━━━━━━━━"))
                        {
                            // Bar lines alternate: the first opens a result_box div, the second
                            // closes it with a trailing <br>, the third opens again; an odd count
                            // leaves a box open in the output.
                            if (result_box == 0)
                            {
                                result_box = 1;
                                html_str = html_str + "<div class=\"result_box\">";
                            }
                            else
                            {
                                result_box = 0;
                                html_str = html_str + "<br></div>";
                            }
                        }
                        else if (rtb.Lines[line].Contains("TEST PURPOSE")) //16.0.8 : Tx Power, Frequency, PER의 start line 이전 보이지 않았던 문제 . AddCr2() only
                        {
                            // Reached only by TEST PURPOSE lines without the bracketed "[TEST
                            // PURPOSE]" form, which the earlier branch takes.
                            html_str = html_str + "<p style=\"" + r_data_color_str + "\" class=\"subtitle\"><span class=\"coloredtitle\">&nbsp;&nbsp;" + r_data + "&nbsp;</span></p>";
                        }
                        else
                        {
                            // Inside a result box, or when the shared outline flag is 1, lines are
                            // laid out by their colon and bracket content; otherwise they become a
                            // plain four-space paragraph.
                            if ((result_box == 1) || (rwc.resultbox_outline_start) == 1)
                            {
                                // IndexOf must be greater than 0, so a colon in the first
                                // position, or no colon, falls to the bracket and plain branches.
                                if (r_data.IndexOf(":") > 0)
                                {
                                    //17.2.3 버그픽스[bug-fix] UTC time 안보이는 증상 수정
                                    if ((rtb.Lines[line].Contains("UTC")) && (rtb.Lines[line].Contains("/")))
                                    {
                                        // UTC date lines with a slash contain colons in the time,
                                        // so they are written whole in Consolas instead of being
                                        // sent to the key/value helper.
                                        html_str += "<p style=\"" + r_data_color_str + ";font-family:consolas;\"class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>";
                                    }
                                    else
                                    {
                                        // The helper sees a colon past the first character and
                                        // returns the eight-space span form; it adds no newline
                                        // after the paragraph.
                                        html_str += reformed_str_with_colon(r_data_color_str, r_data);
                                    }
                                }
                                else if (rtb.Lines[line].Contains("["))
                                {
                                    // Colon-free lines with a bracket keep a four-space indent;
                                    // other colon-free lines inside a box get eight spaces.
                                    html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>";
                                }
                                else
                                {
                                    html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>";
                                }
                            }
                            else
                            {
                                html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>";
                            }
                        }
                    }
                }
                // Emitted only when the menu is not MAIN_MENU_PERF and the sub-menu is not
                // SUB_PERF_NRT, to close the panel opened by the last title or link-message
                // marker.
                if (rwc.selected_main_menu != rwc.MAIN_MENU_PERF && rwc.selected_perf_sub != rwc.SUB_PERF_NRT)
                {
                    html_str += "</div>";
                }
            }

            //19.11.11 : raw-x, raw-o 서버저장시 문제가 되는 부분 변경하여 저장
            html_str = html_str.Replace("raw-x", "RAW-Off");

            // Empty input returns an empty string.
            return html_str;
        }
        /// <summary>
        /// COORDINATE : Lora Function 과 COMMON 영역의 Lora Function 은 관련이 있음
        /// Lora 보고서의 실제 정보를 html 구조로 변경해주는 작업
        /// </summary>
        private string convert_cert_test_item_rtf_to_html(int doc_idx, RichTextBox rtb)
        {
            // Builds the certification report HTML with the same per-line colour read as the
            // performance converter, but with no tab-specific background colouring. Most branches
            // end with continue. When rtb has lines, a final "</div><br>" always closes the last
            // panel, and the runs of line breaks are collapsed before the string is returned.
            string html_str = "";
            int result_box = 0;
            string new_line = Environment.NewLine;

            int start = 0; 
            string r_data = "";
            string r_data_color_str = "";
            string button_str = "";
            // Reset to -1 for every line; it holds the first colon position in the converted
            // r_data, and msg1 and msg2 are the text before it and from it onward.
            int chr_index = -1; // colon index
            string msg1 = ""; //key
            string msg2 = ""; //valume

            if (rtb.Lines.Length > 0)
            {
                for (int line = 0; line < rtb.Lines.Length; line++)
                {
                    chr_index = -1;
                    // The CNTS padding is added before the space conversion, so the extra spaces
                    // also become &nbsp; and line up the count column.
                    r_data = rtb.Lines[line].Replace(" CNTS", "             CNTS").Replace(" ", "&nbsp;");
                    r_data = r_data.Replace("raw-x", "RAW-Off");

                    // r_data_color_str
                    start = rtb.GetFirstCharIndexFromLine(line);
                    rtb.Select(start, 0);
                    // Unlike the performance converter, no ";" is appended, e.g. "Color [Blue]"
                    // gives "color: blue".
                    r_data_color_str = rtb.SelectionColor.ToString().ToLower().Replace(" [", ": ").Replace("]", "");

                    //COORDINATE : Lora COMMON 영역의 Lora Function 과 Function에 있는 Lora Function 은 연관성이 있음
                    if (!rtb.Lines[line].Contains("\t U") && !rtb.Lines[line].Contains("\t D")) // 16.0.3 fix bug cannot display skyblue line 
                        if (r_data_color_str.Contains("skyblue") || r_data_color_str.Contains("silver") || r_data_color_str.Contains("lightcoral"))
                        {
                            // Raw-data paragraphs: coloured skyblue, silver or lightcoral and free
                            // of tab " U"/" D", tied to the RAW button through the id
                            // raw_data+doc_idx.
                            html_str += "<p style=\"" + r_data_color_str + "\" id=\"raw_data" + doc_idx.ToString() + "\" class=\"panel-body\"> &nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                            continue;
                        }
                    //COORDINATE : Lora r_data contains ("|", "U", "D", "->") ?
                    if (rtb.Lines[line].Contains("\t U") || rtb.Lines[line].Contains("\t D") || rtb.Lines[line].Contains("->"))
                    {
                        // Message lines (tab " U", tab " D" or "->") are written with a four-space
                        // indent and end the iteration.
                        html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                        continue;
                    }
                    else if (rtb.Lines[line].Contains("[LINK MESSAGE]")) //if // GW new protocol스펙 적용 : TEST RESULT "[.....]" 패턴 제외 / Data message 부터 보고서 표기
                    {
                        // Opens a collapsible link-message panel whose body div stays open until a
                        // later [TEST RESULT] line or the closing div at the end.
                        html_str += "<div><button class=\"panel-button\" data-panelId=\"panel_link_msg" + doc_idx.ToString() + "\">-</button>" + new_line;
                        html_str += "<span class=\"coloredtitle\">[LINK MESSAGE]&nbsp;</span></div><div id=\"panel_link_msg" + doc_idx.ToString() + "\" class=\"panel-more\"></div>";
                        html_str += "<div id=\"panel_link_msg" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                    }

                    // 패턴 별 TEST PURPOSE 박스 처리
                    else if (rtb.Lines[line].Contains("[") && rtb.Lines[line].Contains("TEST PURPOSE"))
                    {
                        // Both TEST PURPOSE branches write the same fixed heading and discard the
                        // line's own text and colour; the bracketed form is tested first, so a
                        // line with both a bracket and TEST PURPOSE never reaches the [MULTICAST]
                        // test.
                        html_str += "<p class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class=\"coloredtitle\">[TEST PURPOSE]&nbsp;</span></p>" + new_line;
                        continue;
                    }
                    else if (rtb.Lines[line].Contains("[MULTICAST]"))
                    {
                        // [MULTICAST] lines are plain four-space paragraphs in their own colour.
                        html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                        continue;
                    }
                    else if (rtb.Lines[line].Contains("TEST PURPOSE"))
                    {
                        html_str += "<p class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class=\"coloredtitle\">[TEST PURPOSE]&nbsp;</span></p>" + new_line;
                        continue;
                    }
                    else if (rtb.Lines[line].Contains("[TEST RESULT]"))
                    {
                        // [TEST RESULT] always closes the panel opened by the previous title or
                        // link-message marker before writing its heading, and the empty paragraph
                        // adds vertical space.
                        html_str = html_str + "</div>" + new_line;
                        html_str = html_str + "<p></p>"; //19.11.16 : cCERTITESTRATION 과 TEST RESULT의 출력 형식을 맞추기 위함
                        html_str += "<p style=\"" + r_data_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>" + new_line;
                        continue;
                    }
                    else if (rtb.Lines[line].Contains("[TEST CONDITION]"))
                    {
                        // The &nbsp; run sits outside the <p>, as loose text just before the
                        // heading.
                        html_str += "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<p style=\"" + r_data_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>" + new_line;
                        continue;
                    }
                    else if (rtb.Lines[line].Contains("[ELAPSED TIME]"))
                    {
                        // The "<br><br>" added here is reduced by the Replace passes at the end of
                        // the method.
                        html_str += "<p style=\"" + r_data_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span>" + r_data.Replace("[ELAPSED TIME]", "ELAPSED TIME : ") + "&nbsp;</span></p><br><br>" + new_line;
                        continue;
                    }
                    else if (rtb.Lines[line].Contains("(UTC"))
                    {
                        // (UTC lines outside a result box are caught here, so the (UTC test inside
                        // the box branch only sees lines that reach it through the else path.
                        html_str += "<p style=\"" + r_data_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p><br>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("TEST DATE & TIME"))
                    {
                        // Only the fixed label is written; any text after it on the line is
                        // dropped.
                        html_str += "<br><p style=\"" + r_data_color_str + "\" class=\"&nbsp;\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;TEST DATE & TIME</p>" + new_line;
                        continue;
                    }
                    else if (rtb.Lines[line].Contains("FUOTA_CERTI"))
                    {
                        // FUOTA and all-certification titles open a panel-body div that stays open
                        // for the following lines.
                        button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + new_line;
                        html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>" + new_line;
                        html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("LORA_CERTI_ALL"))
                    {
                        button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + new_line;
                        html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>" + new_line;
                        html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("SKT_TC_"))
                    {
                        // SKT_TC_ lines mentioning items, RX1 PER, RX2 PER or POWER are plain
                        // text; all other SKT_TC_ lines become titles that open a panel.
                        if (rtb.Lines[line].Contains("items") || rtb.Lines[line].Contains("RX1 PER") || rtb.Lines[line].Contains("RX2 PER") || rtb.Lines[line].Contains("POWER"))
                        {
                            html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>";
                        }
                        else
                        {
                            button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + new_line;
                            html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>" + new_line;
                            html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                        }
                    }
                    else if (rtb.Lines[line].Contains("CERTI_ITEM_") && !rtb.Lines[line].Contains(":"))
                    {
                        // The class B and class C titles below follow the same rule as
                        // CERTI_ITEM_: they are titles only when they contain no colon.
                        button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + new_line;
                        html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>" + new_line;
                        html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("LORA_CERTI_CLS_B_") && !rtb.Lines[line].Contains(":"))
                    {
                        button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + new_line;
                        html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>" + new_line;
                        html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("LORA_CERTI_CLS_C_") && !rtb.Lines[line].Contains(":"))
                    {
                        button_str = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + new_line;
                        html_str += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + button_str + "&nbsp;&nbsp;<span class=\"main_title\">" + r_data + "</span></div>" + new_line;
                        html_str += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("L CH DR SF  BW    "))
                    {
                        // Column header bar with the RAW button whose data-panelId matches the
                        // raw-data paragraph ids.
                        html_str += "<div class=\"msg_title_bar\" style=\"background-color: lightgray\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "&nbsp;&nbsp;&nbsp;&nbsp;<button  style=\"width: 100px\"  class=\"raw-button\" data-panelId=\"raw_data" + doc_idx.ToString() + "\">RAW-Off</button></div>" + new_line;
                        continue;
                    }
                    //16.0.3 : Bugfix 0413 LoRa FU, FUTA, CERTITEST ALL result 출력시 불필요한 테이블 박스가 포함된 문제
                    else
                    {
                        // Lines mentioning "LORA FUOTA TEST" produce no output at all.
                        if (!rtb.Lines[line].Contains("LORA FUOTA TEST"))
                        {
                            //FU, FUOTA 출력 결과 구간만 진입하도록 예외처리 조건문 추가
                            if (rtb.Lines[line].Contains("━━━━━━━━━━"))
                            {
                                if (result_box == 0)
                                {
                                    // Opening and closing alternate through result_box; continue
                                    // keeps the bar line itself out of the output.
                                    result_box = 1;
                                    html_str = html_str + "<div class=\"result_box\">" + new_line;
                                    continue;
                                }
                                else
                                {
                                    result_box = 0;
                                    html_str = html_str + "<br></div>" + new_line;
                                    continue;
                                }
                            }

                            // Inside a box, or with the shared outline flag at 1, lines are split
                            // by colon or indented by bracket; outside, only non-blank lines are
                            // written.
                            if ((result_box == 1) || (rwc.resultbox_outline_start) == 1)
                            {
                                chr_index = r_data.IndexOf(":");
                                // chr_index must be above 0, so a leading colon counts as no
                                // colon.
                                if (chr_index > 0)
                                {
                                    msg1 = r_data.Substring(0, chr_index);
                                    // msg2 starts at the colon itself, so the value span shows ":
                                    // value" right after the key span.
                                    msg2 = r_data.Substring(chr_index, r_data.Length - chr_index);

                                    if (rtb.Lines[line].Contains("["))
                                    {
                                        // Bracketed lines with a colon are written whole as one
                                        // p-name paragraph; (UTC lines get a trailing <br>.
                                        html_str += "<p style=\"" + r_data_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                                    }
                                    else if (rtb.Lines[line].Contains("(UTC"))
                                    {
                                        html_str += "<p style=\"" + r_data_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p><br>" + new_line;
                                    }
                                    //16.0.6 DR 값 출력시 TEST PURPOSE 박스 내에서만 적용되도록 수정
                                    else
                                    {
                                        // Other colon lines become two spans: the key in the line
                                        // colour with the p-name class, and the value unstyled.
                                        html_str += "<p><span style=\"" + r_data_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;&nbsp;" + msg1 + "</span><span>" + msg2 + "</span></p>" + new_line;
                                    }
                                }
                                else if (rtb.Lines[line].Contains("["))
                                {
                                    // Colon-free bracketed lines are indented four spaces; other
                                    // colon-free lines in a box are indented eight.
                                    html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                                }
                                else
                                {
                                    html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                                }
                            }
                            else if (rtb.Lines[line].Replace("\n", "").Replace("\r", "").Replace("\t", "").Length > 0)
                            {
                                html_str += "<p style=\"" + r_data_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                            }
                        } // exp for FU, FUOTA
                    }
                }

                // Closes the panel opened by the last title or link-message marker.
                html_str += "</div><br>" + new_line;
            }

            //19.11.11 : raw-x, raw-o 서버저장시 문제가 되는 부분 변경하여 저장
            html_str = html_str.Replace("raw-x", "RAW-Off");
            // Runs of three <br> are collapsed first, then pairs; e.g. four consecutive <br>
            // become two after the first pass and one after the second.
            html_str = html_str.Replace("<br><br><br>", "<br>");
            html_str = html_str.Replace("<br><br>", "<br>");

            // Empty input returns an empty string, since the closing div is only added inside the
            // line loop's guard.
            return html_str;
        }

        private string reformed_str_with_colon(string fore_color_str, string data_line)
        {
            // Formats one key/value line. Newline, carriage return and tab characters are removed
            // first, and a line that is empty after that yields an empty string, so callers can
            // append the result unconditionally. A colon past the first character gives an
            // eight-space indented span inside a paragraph; otherwise the result is a four-space
            // paragraph. fore_color_str is inserted verbatim as the style.
            string str_line = "";
            string data = data_line.Replace("\n", "").Replace("\r", "").Replace("\t", "");
            if (data.Length > 0)
            {
                if (data.IndexOf(":") > 0)
                {
                    str_line = "<p><span style=\"" + fore_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + data + "</span></p>";
                }
                else {
                    str_line = "<p style=\"" + fore_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + data + "</p>";
                }
            }
            return str_line;
        }

        private string convert_lbt_test_item_rtf_to_html(int doc_idx, RichTextBox rtb)
        {
            // Builds the LBT report HTML. Besides the shared markers, it keeps a small state
            // machine over bar lines and the lines after them, driven by rwc.gGenReport, to place
            // result boxes, a held date line and a counted TEST CONDITION block.
            string html_str = "";
            // Set on the first counted line after a result box closes in mode 0 and cleared on the
            // sixth; while set, unmatched lines take the key/value branch.
            bool is_xlsx_output = false;
            // True while a result_box div opened by a bar line is treated as open; the next bar
            // line closes it, depending on the report mode.
            bool tx_reported_flag = false;// 개별 결과 항목 보고서 출력 marker
            // Set by a [RESULT] line; in gGenReport mode 1 a bar line closes the open box only
            // once this is true.
            bool result_reported_flag = false;
            string new_line = Environment.NewLine;
            string fore_color_str = "";
            int idx = 0;
            string r_data = "";
            string date_and_time = "";
            // Set to 1 in mode 1 by a six-tab line or a DURATION line, then incremented by each
            // line that falls to the final else branch.
            int cond_tx_after_format = 0;
            // Set when a result box closes outside mode 1; while true and gGenReport is 0,
            // unmatched lines are counted by duration_cnt to build the TEST CONDITION block.
            bool result_str_insert = false; // 개별 결과 항목 보고서 출력 marker
            int duration_cnt = 0;

            if (rtb.Lines.Length > 0)
            {

                for (int line = 0; line < rtb.Lines.Length; line++)
                {
                    // Spaces become &nbsp; after the CNTS padding, so the padding also keeps the
                    // count column aligned.
                    r_data = rtb.Lines[line].Replace(" CNTS", "             CNTS").Replace(" ", "&nbsp;");
                    r_data = r_data.Replace("raw-x", "RAW-Off");

                    idx = rtb.GetFirstCharIndexFromLine(line);
                    rtb.Select(idx, 0);
                    // The colour style has no trailing ";", e.g. "Color [Green]" gives "color:
                    // green".
                    fore_color_str = rtb.SelectionColor.ToString().ToLower().Replace(" [", ": ").Replace("]", "");

                    //COORDINATE : Lora COMMON 영역의 Lora Function 과 Function에 있는 Lora Function 은 연관성이 있음
                    if (!rtb.Lines[line].Contains("\t U") && !rtb.Lines[line].Contains("\t D")) // 16.0.3 fix bug cannot display skyblue line 
                        if (fore_color_str.Contains("skyblue") || fore_color_str.Contains("silver") || fore_color_str.Contains("lightcoral"))
                        {
                            // Raw-data paragraphs tied to the RAW button by the id
                            // raw_data+doc_idx, as in the other converters.
                            html_str += "<p style=\"" + fore_color_str + "\" id=\"raw_data" + doc_idx.ToString() + "\" class=\"panel-body\"> &nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                            continue;
                        }
                    //COORDINATE : Lora r_data contains ("|", "U", "D", "->") ?
                    if (rtb.Lines[line].Contains("\t U") || rtb.Lines[line].Contains("\t D") || rtb.Lines[line].Contains("->"))
                    {
                        html_str += "<p style=\"" + fore_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("TEST PURPOSE")) // 패턴 별 TEST PURPOSE 박스 처리
                    {
                        // Any line containing TEST PURPOSE, bracketed or not, gets the fixed
                        // heading here; the line's own text and colour are not used.
                        html_str = html_str + "<p class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;<span class=\"coloredtitle\">&nbsp[TEST PURPOSE]&nbsp;</span></p>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("LBT TEST - CHANNEL MODE"))
                    {
                        html_str += "<p>&nbsp;&nbsp;&nbsp; <span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("LBT TEST - BURST MODE"))
                    {
                        html_str += "<p>&nbsp;&nbsp;&nbsp; <span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("DUT INFORMATION"))
                    {
                        // In gGenReport mode 1 the DUT INFORMATION heading is printed as [TEST
                        // CONDITION]; in any other mode it keeps its own label.
                        if (rwc.gGenReport == 1)
                        {
                            html_str += "<p>&nbsp;&nbsp;&nbsp; <span class=\"coloredtitle\">[TEST CONDITION]&nbsp;</span></p>" + new_line; //기존 [TEST CONDITION] 출력
                        }
                        else
                        {
                            html_str += "<p>&nbsp;&nbsp;&nbsp; <span class=\"coloredtitle\">" + "[DUT INFORMATION]" + "&nbsp;</span></p>" + new_line; // 1.1.8 Strings Rule Applied
                        }
                    }
                    else if (rtb.Lines[line].Contains("[LINK MESSAGE]")) //if // GW new protocol스펙 적용 : TEST RESULT "[.....]" 패턴 제외 / Data message 부터 보고서 표기
                    {
                        // Opens a link-message panel whose body div is closed by a later [RESULT]
                        // line.
                        html_str += "<div><button class=\"panel-button\" data-panelId=\"panel_link_msg" + doc_idx.ToString() + "\">-</button>" + new_line;
                        html_str += "<span class=\"coloredtitle\">&nbsp;&nbsp;[LINK MESSAGE]&nbsp;</span></div><div id=\"panel_link_msg" + doc_idx.ToString() + "\" class=\"panel-more\"></div>";
                        html_str += "<div id=\"panel_link_msg" + doc_idx.ToString() + "\" class=\"panel-body\">" + new_line;
                    }
                    // 패턴 별 TEST PURPOSE 박스 처리
                    else if (rtb.Lines[line].Contains("[") && rtb.Lines[line].Contains("TEST PURPOSE"))
                    {
                        html_str += "<p style=\"" + fore_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;<span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("[RESULT]"))
                    {
                        // [RESULT] closes the open panel and writes its heading. It then clears
                        // tx_reported_flag so the next bar opens a new result box, and sets
                        // result_reported_flag so that in mode 1 the bar after that can close it.
                        html_str = html_str + "</div><br><br>" + new_line;
                        html_str += "<p style=\"" + fore_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;<span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>" + new_line;
                        tx_reported_flag = false;
                        result_reported_flag = true;
                    }
                    else if (rtb.Lines[line].Contains("[TEST CONDITION]"))
                    {
                        html_str += "&nbsp;&nbsp;&nbsp;&nbsp;<p style=\"" + fore_color_str + "\" class=\"subtitle\"><span class=\"coloredtitle\">" + r_data + "&nbsp;</span></p>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("[ELAPSED TIME]"))
                    {

                        html_str += "<p style=\"" + fore_color_str + "\" class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;<span>" + r_data.Replace("[ELAPSED TIME]", "ELAPSED TIME : ") + "&nbsp;</span></p>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("L CH DR SF  BW    "))
                    {
                        html_str = html_str + "<div class=\"msg_title_bar\" style=\"background-color: lightgray\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "&nbsp;&nbsp;&nbsp;&nbsp;<button  style=\"width: 100px\"  class=\"raw-button\" data-panelId=\"raw_data" + doc_idx.ToString() + "\">RAW-Off</button></div>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("PROJECT NAME"))
                    {
                        // In mode 1 the PROJECT NAME, DUT NAME and TESTER SERIAL lines are
                        // dropped; in other modes they go through the key/value helper.
                        if (rwc.gGenReport != 1)  // 19.11.16 : Lora NSC 결과보고서 포멧과 똑같이 적용하기 위해 적용
                        {
                            html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                        }
                    }
                    else if (rtb.Lines[line].Contains("DUT NAME"))
                    {
                        if (rwc.gGenReport != 1)
                        {
                            html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                        }
                    }
                    else if (rtb.Lines[line].Contains("TESTER SERIAL"))
                    {
                        if (rwc.gGenReport != 1)
                        {
                            html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                        }
                    }
                    else if (rtb.Lines[line].Contains("LBT TEST"))
                    {
                        // Reached by LBT TEST lines other than the CHANNEL MODE and BURST MODE
                        // headings, which match earlier in the chain.
                        html_str = html_str + "<p style=\"" + fore_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                    }
                    else if (rtb.Lines[line].Contains("TEST DATE & TIME"))
                    {
                        // 19.11.16 : Lora 결과보고서 포멧에 맞게 수정
                        if (rwc.gGenReport == 1)
                        {
                            // Mode 1 holds the date line back, with every colon shown as " - " (a
                            // time 12:30 reads 12 - 30), until a six-tab line prints it.
                            date_and_time = r_data.Replace(":", " - ");
                        }
                        else
                        {
                            html_str += "<p style=\"" + fore_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + r_data.Replace(":", " - ") + "</p>" + new_line;
                        }
                    }
                    else if (rtb.Lines[line].Contains("\t\t\t\t\t\t"))
                    {
                        // 19.11.16 : Lora 결과보고서 포멧에 맞게 수정
                        if (rwc.gGenReport == 1)
                        {
                            // Writes the six-tab line, then the held date text (empty if no date
                            // line came first), then closes the open box with "<br></div>".
                            html_str += "<p><span style=\"" + fore_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;&nbsp;</span><span>&nbsp;&nbsp;&nbsp;" + r_data + "</span></p>" + new_line;
                            html_str += "<p style=\"" + fore_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + date_and_time + "</p>" + new_line;
                            html_str = html_str + "<br></div>" + new_line;
                            cond_tx_after_format = 1;
                        }
                        else
                        {
                            // Outside mode 1 the six-tab line closes the box and clears
                            // result_str_insert, so the counted TEST CONDITION block does not
                            // start or continue.
                            html_str += "<p><span style=\"" + fore_color_str + "\" class=\"p-name\">&nbsp;&nbsp;&nbsp;&nbsp;</span><span>&nbsp;&nbsp;&nbsp;" + r_data + "</span></p>" + new_line;
                            html_str = html_str + "<br></div>" + new_line;
                            result_str_insert = false;
                        }
                    }
                    else if (rtb.Lines[line].Contains("DURATION"))
                    {
                        // A DURATION line is always written through the helper; in mode 1 it also
                        // starts the cond_tx_after_format count.
                        if (rwc.gGenReport == 1)
                        {
                            cond_tx_after_format = 1;
                        }
                        html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                    }
                    else if (rtb.Lines[line].Contains("━━━━━━━━━━")) // 중요 패턴 : 이걸 인지해서 결과 출력 표시
                    {
                        // The first bar line opens a result_box. After that, mode 1 closes a box
                        // only once [RESULT] has been seen, and tx_reported_flag stays true, so
                        // each further bar adds another "<br></div><br><br>". Other modes close
                        // the box, clear the flag and set result_str_insert to start the counted
                        // block.
                        if (tx_reported_flag == false) // 시작의 경우
                        {
                            tx_reported_flag = true;
                            html_str = html_str + "<div class=\"result_box\">" + new_line;

                        }
                        else if (tx_reported_flag == true) // 종료의 경우우
                        {
                            // 19.11.16 : Lora NSC 결과보고서 따름
                            if (rwc.gGenReport == 1)
                            {
                                if (result_reported_flag)
                                {
                                    html_str = html_str + "<br></div><br><br>" + new_line;
                                }
                            }
                            else
                            {
                                tx_reported_flag = false;
                                html_str = html_str + "<br></div>" + new_line;
                                result_str_insert = true;
                            }
                        }

                    }
                    else
                    {
                        // Counted block, mode 0 only. The 1st unmatched line sets is_xlsx_output
                        // and is still written through the helper. The 2nd writes a [TEST
                        // CONDITION] heading and opens a result_box, and its own text is dropped.
                        // The 3rd to 5th are written through the helper, and the 6th closes the
                        // box, clearing both flags, without writing its text.
                        if (rwc.gGenReport == 0 && result_str_insert == true)
                        {
                            duration_cnt += 1;
                            int dd = 1;
                            if (duration_cnt == dd)
                            {
                                is_xlsx_output = true;
                            }
                            if (duration_cnt == dd + 1)
                            {
                                html_str = html_str + "<p>&nbsp;&nbsp;&nbsp; <span class=\"coloredtitle\">[TEST CONDITION]&nbsp;</span></p>" + new_line;
                                html_str = html_str + "<div class=\"result_box\">" + new_line;
                            }
                            else if (duration_cnt == dd + 5)
                            {
                                is_xlsx_output = false;
                                html_str = html_str + "<br></div>" + new_line;
                                result_str_insert = false;
                            }
                            else
                            {
                                html_str += reformed_str_with_colon(fore_color_str, r_data);
                            }
                        }
                        // 19.11.16 : Lora NSC 결과보고서 포멧 및 폴터에 맞게 수정
                        else if (tx_reported_flag || is_xlsx_output)
                        {
                            if (r_data.IndexOf(":") > 0) // 2 LINE DATA ( ~ : ~ ) 17.11.20 update 
                            {
                                if (rtb.Lines[line].Contains("["))
                                {
                                    html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                                }
                                else if (rtb.Lines[line].Contains("(UTC"))
                                {
                                    html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                                }
                                else
                                {
                                    html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                                }
                            }
                            else if (rtb.Lines[line].Contains("["))
                            {
                                html_str += "<p style=\"" + fore_color_str + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + r_data + "</p>" + new_line;
                            }
                            else
                            {
                                html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                            }
                        }
                        else
                        {
                            // 빈 줄의 줄바꿈 코드는 제거
                            if (rtb.Lines[line].Replace(System.Environment.NewLine, "").Length > 0)
                            {
                                html_str += reformed_str_with_colon(fore_color_str, r_data); // 18.02.07 출력 포맷 통일
                            }
                        }
                        // The count only advances once a mode-1 six-tab or DURATION line has set
                        // it to 1.
                        if (cond_tx_after_format > 0)
                        {
                            cond_tx_after_format += 1;
                        }
                    }
                }
            }

            //19.11.11 : raw-x, raw-o 서버저장시 문제가 되는 부분 변경하여 저장
            html_str = html_str.Replace("raw-x", "RAW-Off");

            // Empty input returns an empty string; unlike the certification converter, no closing
            // div is appended here.
            return html_str;
        }
    }

}
