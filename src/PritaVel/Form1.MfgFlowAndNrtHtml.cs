/*
 * Handles part of the main form's UI. A paint handler outlines the box of the manufacturing flow
 * image that matches the current test state. Yes/No prompts guard parameter resets and log
 * clearing, and small handlers toggle the report graph area, open the saved log file, refresh
 * channel frequency labels and resize the DUT list on hover. Two converters turn the lines of a
 * RichTextBox report into HTML strings; the detailed one reads each line's text and
 * first-character colors and emits nested panel divs paired with buttons through data-panelId
 * attributes. Shared state lives in rwc, perf and lclvar fields, including the re-entry flags
 * gPaint_flag_PN_MFG_FLOW_IMG_TRANSP and gChaning_Vary_Freq, which each handler sets before its
 * work and clears after.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using System.IO.Compression;
using CefSharp;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        #region GRAPH
        /// <summary>
        /// Draws on the paint graphics of the overlay panel but takes its sizes from
        /// PN_MFG_FLOW_IMG, so the outline lines up with the image underneath whatever size the
        /// image control has.
        /// </summary>
        private void PN_MFG_FLOW_IMG_TRANSP_Paint(object sender, PaintEventArgs e)
        {
        

            // The flag blocks a nested paint while one is in progress and is cleared at the end,
            // so a paint that returns here draws nothing.
            if(gPaint_flag_PN_MFG_FLOW_IMG_TRANSP == true)
            {
                return;
            }

            gPaint_flag_PN_MFG_FLOW_IMG_TRANSP = true;

            // Reference size of the flow image in pixels; the box coordinates below are given in
            // this space and scaled to the control's actual size.
            int mfg_img_width = 638; //image width
            int mfg_img_height = 508; //image height
            int pass_ofs_x = 44; //pass image x offset
            int pass_ofs_y = 70; //pass image y offset
            int pass_w = 234; //pass image width
            int pass_h = 75; //pass image height
            // The busy and wait-response boxes reuse the pass box's x and width; only their
            // heights are listed, and their y positions come from stacking.
            int busy_h = 177; //busy image height
            int wr_h = 110; //wait response image height
            // The _w value serves as the vertical gap between stacked boxes below; the _h value
            // goes to draw_round_rect as its last argument.
            int draw_round_rect_w = 5; 
            int draw_round_rect_h = 5; 

            //create graphics
            Graphics gx = e.Graphics;
            gx.SmoothingMode = SmoothingMode.HighSpeed;   //have to use this to prevent flickering when draw

            // 1 means draw the outline, 0 means leave the overlay empty.
            int tmr_act = 0;

            // With timer mode on, boxes appear only while timer_mfg_logging runs; otherwise they
            // are always drawn.
            if(RUN_MFG_WITH_TIMER == true)
            {
                tmr_act = timer_mfg_logging.Enabled == true ? 1 : 0; //when timer is disabled, no drawing
            }
            else
            {
                tmr_act = 1;
            }


            if(tmr_act == 1)
            {
                //for pass image
                int img_ofs_x = PN_MFG_FLOW_IMG.Size.Width * pass_ofs_x / mfg_img_width;
                // Multiplying before dividing keeps integer precision. For a 319x254 control the x
                // offset above is 319*44/638 = 22, and here y = 254*70/508 = 35, w = 319*234/638 =
                // 117, h = 254*75/508 = 37 (truncated from 37.5).
                int img_ofs_y = PN_MFG_FLOW_IMG.Size.Height * pass_ofs_y  / mfg_img_height;
                int img_w = PN_MFG_FLOW_IMG.Size.Width * pass_w / mfg_img_width;
                int img_h = PN_MFG_FLOW_IMG.Size.Height * pass_h / mfg_img_height;
                
                //for busy image
                int img_ofs_x_busy = img_ofs_x;
                // Boxes stack downward with a 5 pixel gap: in the 319x254 example the busy box
                // starts at 35 + 37 + 5 = 77 with height 254*177/508 = 88.
                int img_ofs_y_busy = img_ofs_y + img_h + draw_round_rect_w;
                int img_w_busy = img_w;
                int img_h_busy = PN_MFG_FLOW_IMG.Size.Height * busy_h / mfg_img_height;
                
                //for wait response image
                int img_ofs_x_wr = img_ofs_x_busy;
                // Continuing the example, the wait-response box starts at 77 + 88 + 5 = 170 with
                // height 254*110/508 = 55.
                int img_ofs_y_wr = img_ofs_y_busy + img_h_busy + draw_round_rect_w;
                int img_w_wr = img_w;
                int img_h_wr = PN_MFG_FLOW_IMG.Size.Height * wr_h / mfg_img_height;


                // Stopped and idle states outline the top box, the same box the finished states
                // use further down.
                if(rwc.gCurrMfgState == nst.MFG_STOP || rwc.gCurrMfgState == nst.MFG_IDLE)
                {
                    
                    draw_round_rect(gx, img_ofs_x, img_ofs_y, img_w, img_h, draw_round_rect_h);
                }

                if(rwc.gCurrMfgState == nst.MFG_BUSY)
                {
                                       
                    draw_round_rect(gx, img_ofs_x_busy, img_ofs_y_busy, img_w_busy, img_h_busy, draw_round_rect_h);
                }

                if(rwc.gCurrMfgState == nst.MFG_WAIT_R)
                {
                    draw_round_rect(gx, img_ofs_x_wr, img_ofs_y_wr, img_w_wr, img_h_wr, draw_round_rect_h);
                }

                // Pass, fail and timeout share the top box with idle and stop, so the outline
                // alone does not tell these states apart; a state matching none of the four checks
                // draws nothing.
                if(rwc.gCurrMfgState == nst.MFG_FAIL || rwc.gCurrMfgState == nst.MFG_PASS || rwc.gCurrMfgState == nst.MFG_TO)
                {
                    draw_round_rect(gx, img_ofs_x, img_ofs_y, img_w, img_h, draw_round_rect_h);
                }
                

            }

            gPaint_flag_PN_MFG_FLOW_IMG_TRANSP = false;

        }


        #endregion


        /// <summary>
        /// Resets the manufacturing parameters only on Yes; No or closing the dialog leaves them
        /// unchanged.
        /// </summary>
        private void BT_RESET_MFG_PARAMS_Click(object sender, EventArgs e)
        {
            DialogResult result;

            result = MessageBox.Show("All parameters will be reset\n", ("WARNING"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if(result == DialogResult.Yes)
            {
                reset_mfg_all_params_default(); //SET CONFIG PARAMS TO DEFAULT
            }

        }

        /// <summary>
        /// The manufacturing, FUOTA and FUOTA RWC config buttons all make this same call with true.
        /// </summary>
        private void BT_UTIL_MFG_CFG_Click(object sender, EventArgs e)
        {
            click_test_config_bt(true);
        }



        private void reset_nst_all_params_default()
        {
            // Resets only while the NST utility sub-tab is showing. SG is tested first, so a
            // selection whose text contains both SG and SA resets the SG set.
            if(TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SG")) reset_nst_sg_params_default();
            else if(TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SA")) reset_nst_sa_params_default();
            
            // Runs even when neither reset ran, reloading the NST controls from the stored values.
            set_nst_values_from_mem();
        }

        private void BT_RESET_NST_PARAMS_Click(object sender, EventArgs e)
        {
            DialogResult result;

            result = MessageBox.Show("All parameters will be reset\n", ("WARNING"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if(result == DialogResult.Yes)
            {
                reset_nst_all_params_default(); //SET CONFIG PARAMS TO DEFAULT
            }
        }

        private void BT_RESET_FUOTA_CERT_Click(object sender, EventArgs e)
        {
            DialogResult result;

            result = MessageBox.Show("All parameters will be reset\n", ("WARNING"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if(result == DialogResult.Yes)
            {
                reset_fuota_all_params_default(); //SET CONFIG PARAMS TO DEFAULT
            }
        }

        /// <summary>
        /// Same reset as the certification button: both FUOTA buttons clear the one FUOTA parameter
        /// set.
        /// </summary>
        private void BT_RESET_FUOTA_RWC_Click(object sender, EventArgs e)
        {
            DialogResult result;

            result = MessageBox.Show("All parameters will be reset\n", ("WARNING"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if(result == DialogResult.Yes)
            {
                reset_fuota_all_params_default(); //SET CONFIG PARAMS TO DEFAULT
            }
        }

        private void BT_UTIL_FUOTA_RWC_CFG_Click(object sender, EventArgs e)
        {
            click_test_config_bt(true);
        }

        private void BT_UTIL_FUOTA_CFG_Click(object sender, EventArgs e)
        {
            click_test_config_bt(true);
        }



        /// <summary>
        /// Double-clicking copies the first row's minimum power into every minimum control, so all
        /// rows share one limit.
        /// </summary>
        private void label45_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < perf.PerfPowMinVal.Length; i++)
            {
                perf.PerfPowMinVal[i].Value = NUM_PERF_POW_CRI_MIN_00.Value;
            }
        }

        /// <summary>
        /// Same idea for the upper limits, copying the first row's maximum into the maximum
        /// controls.
        /// </summary>
        private void label52_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < perf.PerfPowMinVal.Length; i++)
            {
                perf.PerfPowMaxVal[i].Value = NUM_PERF_POW_CRI_MAX_00.Value;
            }
        }


        /// <summary>
        /// Hover resizing is active only while gAtest_flag is 0, and a "NONE" selection keeps the
        /// list out of size mode 1.
        /// </summary>
        private void CB_DUT_LIST_MouseEnter(object sender, EventArgs e)
        {
           
            if(rwc.gAtest_flag==0)
            {
                if(CB_DUT_LIST.Text.Equals("NONE")==false)
                {
                    set_dut_list_size_normal(1);                   
                }
            }
            
        }
        /// <summary>
        /// Leaving restores size mode 0 and moves focus to the form, so the combo box no longer
        /// holds focus after the pointer leaves.
        /// </summary>
        private void CB_DUT_LIST_MouseLeave(object sender, EventArgs e)
        {
            if(rwc.gAtest_flag == 0)
            {
                set_dut_list_size_normal(0);
                this.Focus();
            }

        }
       

        /// <summary>
        /// Repeats the enter logic on every move, so size mode 1 is reapplied the whole time the
        /// pointer moves over the list.
        /// </summary>
        private void CB_DUT_LIST_MouseMove(object sender, MouseEventArgs e)
        {

            if(rwc.gAtest_flag == 0)
            {
                if(CB_DUT_LIST.Text.Equals("NONE")==false)
                {
                    set_dut_list_size_normal(1);
                }
            }


        }

        /// <summary>
        /// The button glyph is the only record of the toggle state: a down arrow means collapsed,
        /// so clicking expands.
        /// </summary>
        private void BT_EXPAND_PER_GRAPH_Click(object sender, EventArgs e)
        {
            if(BT_EXPAND_PER_GRAPH.Text.Equals("▼"))
            {
                BT_EXPAND_PER_GRAPH.Text = "▲";
                // Restores the height saved by the last collapse.
                SPT_PERF_REPORT.SplitterDistance = perf.gGraph_hight;
                PN_DRAW_PER.Visible = true;
                PN_GRAPH_POW.Visible = true;
                LB_PERF_GRAPH_TITLE.Visible = false;
            }
            else
            {
                BT_EXPAND_PER_GRAPH.Text = "▼";
                // Saving before shrinking to 20 keeps the user's splitter position for the next
                // expand; swapping these two lines would store 20.
                perf.gGraph_hight = SPT_PERF_REPORT.SplitterDistance;
                SPT_PERF_REPORT.SplitterDistance = 20;
                PN_DRAW_PER.Visible = false;
                PN_GRAPH_POW.Visible = false;
                LB_PERF_GRAPH_TITLE.Visible = true;
            }
        }

        /// <summary>
        /// The FileInfo constructor throws for an empty or malformed path, and the outer catch
        /// swallows that with no message; a well-formed path that does not exist reports "Cannot
        /// find file" instead.
        /// </summary>
        private void BT_OPEN_SAVED_LMSG_Click(object sender, EventArgs e)
        {
            try
            {
                if (new FileInfo(TB_LOGGING_FNAME.Text).Exists)
                {
                    try
                    {
                        // On .NET Framework, Process.Start with a plain path goes through the
                        // shell, so the file opens in the program associated with its extension;
                        // any failure shows "Cannot open file".
                        Process.Start(TB_LOGGING_FNAME.Text);
                    }
                    catch
                    {
                        MessageBox.Show("Cannot open file\n" + TB_LOGGING_FNAME.Text);
                    }
                }
                else
                {
                    MessageBox.Show("Cannot find file\n" + TB_LOGGING_FNAME.Text);
                }
            }
            catch
            {
                //이때는 처리하지 않는다.
            }
        }



        /// <summary>
        /// The channel list refresh is called first, then each of the three MAC new-channel index
        /// spinners has its frequency label rewritten from its current index.
        /// </summary>
        private void save_num_ch_verify_freq_value()
        {

            update_ch_list_ato_region_in_cfg_win();

            set_newch_freq_value_text((int)MAC_1_NEWCH_NUM_INDEX.Value, LB_MAC_1_NEW_CH_FREQ);
            set_newch_freq_value_text((int)MAC_2_NEWCH_NUM_INDEX.Value, LB_MAC_2_NEW_CH_FREQ);
            set_newch_freq_value_text((int)MAC_3_NEWCH_NUM_INDEX.Value, LB_MAC_3_NEW_CH_FREQ);

        }


        /// <summary>
        /// gChaning_Vary_Freq is set while the labels are rebuilt, so any ValueChanged raised
        /// during that work returns at once instead of recursing.
        /// </summary>
        private void NUM_CH_VERI_FREQ_ValueChanged(object sender, EventArgs e)
        {
            if (gChaning_Vary_Freq == 1)
            {
                //Form1.continue로 실행이 넘어가면 다시 색이 바뀜 발생함
                //이때는 return해서 잉여처리를 더이상 하지 않도록함.
                return;
            }

            gChaning_Vary_Freq = 1;


            save_num_ch_verify_freq_value();


            gChaning_Vary_Freq = 0;


        }

        /// <summary>
        /// Clears the log box that belongs to the visible tab after a Yes/No prompt; an already
        /// empty box gets no prompt and nothing is cleared.
        /// </summary>
        private void BT_CLEAR_MSG_Click(object sender, EventArgs e)
        {

            // Closes the popup before the MessageBox appears.
            close_my_popup();

            int dlete = 1;

            // The link log tab and the NST utility tab both map to RTB_LOG, the MFG utility tab
            // maps to RTB_MFG, and any other tab falls back to richTextBox1.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                if (RTB_LOG.Text.Length > 0) dlete = 1;
                else dlete = 0;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
            {
                if (RTB_LOG.Text.Length > 0) dlete = 1;
                else dlete = 0;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
            {
                if (RTB_MFG.Text.Length > 0) dlete = 1;
                else dlete = 0;
            }
            else if(richTextBox1.Text.Length > 0)
            {
                dlete = 1;
            }
            else
            {
                dlete = 0;
            }

            // The clear branches repeat the same tab checks in the same order, so the box that
            // gets cleared is the one whose length was tested above.
            if (dlete == 1)
            {
                DialogResult result = MessageBox.Show("All messages will be deleted\n", ("WARNING"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {

                    if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                    {
                        RTB_LOG.Clear();
                        // After Clear, Lines is empty, so the label reads "LN=0".
                        LB_LOG_LINE_NUM.Text = "LN=" + RTB_LOG.Lines.Length.ToString();
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                    {
                        RTB_LOG.Clear();
                        LB_LOG_LINE_NUM.Text = "LN=" + RTB_LOG.Lines.Length.ToString();
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                    {
                        RTB_MFG.Clear();
                        LB_LOG_LINE_NUM.Text = "LN=" + RTB_MFG.Lines.Length.ToString();
                    }
                    else
                    {
                        richTextBox1.Clear(); //REMOVE CHAT CONTENTS
                    }


                }
            }

        }



        /// <summary>
        /// Marks the NST parameters as changed, then rebuilds the config window layout.
        /// </summary>
        private void CB_MFG_SIG_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            changed_nst_params();

            setup_cfg_win_params_and_pos(); //이렇게 해줘야 번호가 다 보임.

        }



        /// <summary>
        /// Does nothing unless VALID_PRJ_DUT() returns true; otherwise the selection is stored in
        /// perf.gPerfTestReportSel before the title click is processed.
        /// </summary>
        private void LB_PERF_SENS_TITLE_Click(object sender, EventArgs e)
        {
            if(VALID_PRJ_DUT())
            {
                perf.gPerfTestReportSel = perf.TEST_PERF_PER_TABLE;
                click_perf_test_title(perf.gPerfTestReportSel);
            }
        }


        
        /// <summary>
        /// Plain conversion: every line becomes one paragraph with a four-space indent, and no
        /// colors or section markers are read. An empty box returns "".
        /// </summary>
        private string convert_perf_nrt_test_item_rtf_to_html_2(int doc_idx, RichTextBox rtb)
        {

            string html_doc = "";
            
            string rn = System.Environment.NewLine;


            if (rtb.Lines.Length != 0)
            {
                for (int i = 0; i < rtb.Lines.Length; i++)
                {
                    // HTML collapses runs of spaces, so each space becomes &nbsp; to keep the
                    // columns of the text report aligned. For "A  B" the output is <p>, four
                    // &nbsp;, A&nbsp;&nbsp;B, </p> and a newline.
                    html_doc += "<p>&nbsp;&nbsp;&nbsp;&nbsp;" + rtb.Lines[i].Replace(" ", "&nbsp;") + "</p>" + rn;
                }
            }

            return html_doc;
        }


       
        /// <summary>
        /// Walks the report line by line, reading each line's text and color to pick one HTML form.
        /// Title lines open panel-body divs keyed by doc_idx, and later titles or the end of the
        /// report close them depending on the selected menu. It also moves PRG_CREATING_DOC between
        /// rwc.nrt_prg_start and rwc.nrt_prg_stop.
        /// </summary>
        private string convert_perf_nrt_test_item_rtf_to_html(int doc_idx, RichTextBox rtb)
        {

            myDebug_msg("convert_perf_nrt_test_item_rtf_to_html() start");

            string html_doc = "";

            // True between the first and second separator line of a pair, while result lines are
            // wrapped in a result_box div.
            bool tr_start = false;

            string rn = System.Environment.NewLine;

            //진행바 관련
            int progress_diff = rwc.nrt_prg_stop - rwc.nrt_prg_start;

            int total_cnt = rtb.Lines.Length;
            // Progress is refreshed every div_val lines, about 100 times in all. With fewer than
            // 100 lines div_val is 0, the modulo below throws, and the empty catch skips every
            // progress update.
            int div_val = total_cnt / 100;
            int progress_cnt = 0;


            // An empty box returns "" and leaves the progress bar untouched.
            if (rtb.Lines.Length != 0)
            {
                for (int i = 0; i < rtb.Lines.Length; i++)
                {
                    try
                    {
                        if (i % div_val == 0)
                        {
                            // Example with 250 lines, start 10 and stop 90: div_val is 2; at i = 2
                            // the count is 1 and val = 10 + (2*1/250)*80 = 10.64, truncated to 10;
                            // at i = 248 the count is 124 and val = 10 + 79.36, giving 89.
                            int val = rwc.nrt_prg_start + (int)(((double)div_val * (double)progress_cnt++ / (double)total_cnt) * (double)progress_diff);

                            // Clamps to 0..100, since setting ProgressBar.Value outside its range
                            // throws.
                            val = val < 0 ? 0 : val > 100 ? 100 : val;

                            PRG_CREATING_DOC.Value = val;
                        }    
                    }
                    catch
                    {
                        //이때는 처리하지 않는다.
                    }

                    string line_style = "";
                    string back_line_style = "";
                    string line = rtb.Lines[i];
                    int tmp_idx = rtb.GetFirstCharIndexFromLine(i);
                    // A zero-length selection at the line's first character makes SelectionColor
                    // and SelectionBackColor report that character's colors, so one color stands
                    // for the whole line.
                    rtb.Select(tmp_idx, 0);

                    // Color.ToString gives "Color [Red]" for a named color; lowercasing and
                    // replacing " [" and "]" turn it into the CSS "color: red;".
                    if (rtb.SelectionColor.ToString().Length > 0)
                        line_style = rtb.SelectionColor.ToString().ToLower().Replace(" [", ": ").Replace("]", "") + ";";


                    // Only on the gateway auto test tab: frequency and spreading-factor header
                    // lines get fixed colors, and other lines add their background color.
                    if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                    {
                        if ((line.Contains("F1:") || line.Contains("F2:") || line.Contains("F3:") || line.Contains("F4:") || line.Contains("F :"))
                        && (line.Contains("SF7BW") || line.Contains("SF8BW") || line.Contains("SF9BW") || line.Contains("SF10BW") || line.Contains("SF11BW") || line.Contains("SF12BW")))
                        {
                            line_style = "color:black;";
                            back_line_style = "background-color:lightray;";

                        }
                        else
                        {
                            if (rtb.SelectionBackColor.ToString().Length > 0)
                            {
                                // "Color [White]" becomes "background-color:white;" here and is
                                // appended to the text color, so one style attribute carries both.
                                back_line_style = "background-" + rtb.SelectionBackColor.ToString().ToLower().Replace(" [", ":").Replace("]", "") + ";";
                                line_style = line_style + " " + back_line_style;
                            }
                        }
                    }



                    // These edits change only the emitted text; the branch tests below read the
                    // untouched rtb.Lines[i], so a marker such as "L CH DR SF  BW    " still
                    // matches with its plain spaces.
                    line = line.Replace(" CNTS", "             CNTS"); //만약에 espnow raw data 인 경우에 해당됨
                    line = line.Replace("raw-x", "RAW-Off");
                    line = line.Replace("raw-o", "RAW-On");

                    line = line.Replace(" ", "&nbsp;");
                    // Must follow the space conversion, because the pattern it removes contains
                    // &nbsp; rather than spaces.
                    line = line.Replace("\t&nbsp;L&nbsp;CH", "L&nbsp;CH"); // 불필요한 tab을 삭제함.


                    // In this chain the first matching test wins, so its order matters. Colored
                    // lines without the tab U/D markers become raw data rows that share the id
                    // named by the RAW button's data-panelId.
                    if ((!rtb.Lines[i].Contains("\t U") && !rtb.Lines[i].Contains("\t D"))  && (line_style.Contains("skyblue") || line_style.Contains("silver") || line_style.Contains("lightcoral")))
                    {
                        html_doc += "<p style=\"" + line_style + "\" id=\"raw_data" + doc_idx.ToString() + "\" class=\"panel-body\"> &nbsp;&nbsp;&nbsp;&nbsp;" + line + "</p>" + rn;
                    }
                    else if (rtb.Lines[i].Contains("\t U") || rtb.Lines[i].Contains("\t D") || rtb.Lines[i].Contains("->"))
                    {
                        // Lines with the tab U/D markers or "->" stay plain paragraphs even if
                        // they also contain a title marker, since this test comes before the title
                        // tests.
                        html_doc += "<p style=\"" + line_style + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + line + "</p>" + rn;
                    }
                    else if (rtb.Lines[i].Contains("[LINK MESSAGE]")) //panel 버튼 등록
                    {
                        // Opens a panel-body div without closing it; the "</div>" written at a
                        // later [TEST RESULT] line in the perf menu, or at the end, closes it.
                        html_doc += "<div><button class=\"panel-button\" data-panelId=\"panel_link_msg" + doc_idx.ToString() + "\">-</button>";
                        html_doc += "<span class=\"coloredtitle\">&nbsp;&nbsp;[LINK MESSAGE]&nbsp;</span></div>" +
                                    "<div id=\"panel_link_msg" + doc_idx.ToString() + "\" class=\"panel-more\"></div>";
                        html_doc += "<div id=\"panel_link_msg" + doc_idx.ToString() + "\" class=\"panel-body\">";
                    }
                    else if (rtb.Lines[i].Contains("[TEST RESULT]"))
                    {
                        // Closes the open link message panel, except in the NRT perf sub-menu.
                        if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub != rwc.SUB_PERF_NRT) html_doc += "</div>" + rn;

                        html_doc += "<p style=\"" + line_style + "\" class=\"subtitle\">&nbsp;&nbsp;<span class=\"coloredtitle\">" + line + "&nbsp;</span></p>";
                        
                    }
                    else if (rtb.Lines[i].Contains("[TEST PARAMETERS]"))
                    {
                        html_doc += "<p style=\"" + line_style + "\" class=\"subtitle\">&nbsp;&nbsp;<span class=\"coloredtitle\">" + line + "&nbsp;</span></p>";
                    }
                    else if (rtb.Lines[i].Contains("[TEST CONDITION]"))
                    {
                        html_doc += "<p style=\"" + line_style + "\" class=\"subtitle\">&nbsp;&nbsp;<span class=\"coloredtitle\">" + line + "</span></p>";
                    }
                    else if (rtb.Lines[i].Contains("[ELAPSED TIME]"))
                    {
                        // The bracketed marker is rewritten as "ELAPSED TIME : " before the value.
                        html_doc += "<p style=\"" + line_style + "\" class=\"subtitle\">&nbsp;&nbsp;<span>" + line.Replace("[ELAPSED TIME]", "ELAPSED TIME : ") + "&nbsp;</span></p>";
                    }
                    else if (rtb.Lines[i].Contains("[TEST PURPOSE]"))
                    {
                        html_doc += "<p style=\"color: black\" >&nbsp;<span class=\"coloredtitle\">" + line + "&nbsp;</span></p>";
                    }
                    else if (rtb.Lines[i].Contains("TX POWER && FREQ TEST") && rtb.Lines[i].Contains(":")) //NST TX POWER TEST
                    {
                        // In the PER sub-menu each new title first closes the panel opened by the
                        // previous title, so titles follow each other as sibling panels.
                        if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub == rwc.SUB_PERF_PER) html_doc += "</div><br>";

                        string panelid = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + rn;
                        html_doc += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + panelid + "&nbsp;&nbsp;<span class=\"main_title\">" + line + "</span></div>" + rn;

                        html_doc += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + rn;
                    }
                    else if (rtb.Lines[i].Contains("TX POWER TEST ")) //ESPNOW PER DEFAULT
                    {
                        // Reached only by lines that missed the "&&" form with a colon above; the
                        // trailing space in "TX POWER TEST " keeps a line that ends with those
                        // words for the next branch.
                        if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub == rwc.SUB_PERF_PER) html_doc += "</div><br>";

                        string panelid = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + rn;
                        html_doc += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + panelid + "&nbsp;&nbsp;<span class=\"main_title\">" + line + "</span></div>" + rn;
                       

                        html_doc += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + rn;
                    }
                    else if (rtb.Lines[i].Contains("PER USING"))
                    {
                        if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub == rwc.SUB_PERF_PER) html_doc += "</div><br>";

                        string panelid = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + rn;
                        html_doc += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + panelid + "&nbsp;&nbsp;<span class=\"main_title\">" + line + "</span></div>" + rn;
                       

                        html_doc += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + rn;
                    }
                    else if (rtb.Lines[i].Contains("PER OF GATEWAY") || rtb.Lines[i].Contains("TX POWER TEST") || rtb.Lines[i].Contains("GW POWER")) //ESPNOW PER GATEWAY
                    {
                        // Catches the gateway titles and any "TX POWER TEST" the earlier branches
                        // left, such as one at the very end of a line.
                        if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF && rwc.selected_perf_sub == rwc.SUB_PERF_PER) html_doc += "</div><br>";

                        string panelid = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" + rn;
                        html_doc += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + panelid + "&nbsp;&nbsp;<span class=\"main_title\">" + line + "</span></div>" + rn;

                        html_doc += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">" + rn;
                    }
                    else if (rtb.Lines[i].Contains("VELLAVAN_TC_"))
                    {
                        // A marker line that also contains "items" stays a plain paragraph; any
                        // other opens a titled panel.
                        if (rtb.Lines[i].Contains("items")) html_doc += "<p style=\"" + line_style + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + line + "</p>";
                        else
                        {
                            string  panelid = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>";

                            html_doc += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" >" + panelid + "&nbsp;&nbsp;<span class=\"main_title\">" + line + "</span></div>";
                        

                            html_doc += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">";
                        }
                    }
                    else if (rtb.Lines[i].Contains("CERTI_ITEM_") && (rtb.Lines[i].Contains(":")==false)) //ESPNOW PER DEFAULT
                    {
                        // Reached only for item lines without a colon; lines with one fall through
                        // to later branches.
                        string panelid = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>";

                        html_doc += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" class=\"titlebox\">" + panelid + "&nbsp;&nbsp;<span class=\"main_title\">" + line + "</span></div>" ;
 

                        html_doc += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">";
                    }
                    else if (rtb.Lines[i].Contains(": DR"))
                    {
                        string panelid = "<button class=\"panel-button\" data-panelId=\"panel_cert_title" + doc_idx.ToString() + "\">-</button>" ;


                        html_doc += "<div style=\"border: solid 1px #4D545E; padding: 2px;\" >" + panelid + "&nbsp;&nbsp;<span class=\"main_title\">" + line + "</span></div>" ;
                        html_doc += "<div id=\"panel_cert_title" + doc_idx.ToString() + "\" class=\"panel-body\">";
                    }
                    else if (rtb.Lines[i].Contains("L CH DR SF  BW    "))
                    {
                        // The column header row carries a RAW toggle button whose data-panelId
                        // matches the raw data row ids written above.
                        html_doc += "<div class=\"msg_title_bar\" style=\"background-color: lightgray\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + line + "&nbsp;&nbsp;&nbsp;&nbsp;" + 
                                                                    "<button  style=\"width: 100px\"  class=\"raw-button\" data-panelId=\"raw_data"+ doc_idx.ToString() +"\">RAW-Off</button></div>" + rn;
                    }
                    else if (rtb.Lines[i].Contains("━━━━━━━━"))
                    {
                        // Separator lines alternate between opening and closing a result_box div;
                        // an odd count leaves the last one open.
                        if (tr_start == false)
                        {
                            tr_start = true;
                            html_doc += "<div class=\"result_box\">";
                        }
                        else
                        {
                            tr_start = false;
                            html_doc += "<br></div>";
                        }
                    }
                    else if (rtb.Lines[i].Contains("TEST PURPOSE"))
                    {
                        html_doc += "<p style=\"" + line_style + "\" class=\"subtitle\"><span class=\"coloredtitle\">&nbsp;&nbsp;" + line + "&nbsp;</span></p>";
                    }
                    else if (tr_start == true || rwc.resultbox_outline_start == 1)
                    {
                        // Reached for lines inside a result box, or for any line while
                        // rwc.resultbox_outline_start is 1. IndexOf > 0 sends a line that starts
                        // with a colon to the bracket or default indent instead.
                        if (line.IndexOf(":") > 0)
                        {

                            // Timestamp lines with "UTC" and "/" keep their layout in a monospace
                            // font instead of being split at the colon.
                            if (rtb.Lines[i].Contains("UTC") && rtb.Lines[i].Contains("/"))
                            {
                                html_doc += "<p style=\"" + line_style + ";font-family:consolas;\"class=\"subtitle\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + line + "</p>";
                            }
                            else
                            {

                                html_doc += reformed_str_with_colon(line_style, line);


                            }
                        }
                        else if(line.Contains("["))
                        {
                            // Bracketed lines get a four-space indent and other lines eight, so
                            // plain values sit deeper than labels.
                            html_doc += "<p style=\"" + line_style + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + line + "</p>";
                        }
                        else
                        {
                            html_doc += "<p style=\"" + line_style + "\">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;" + line + "</p>";
                        }
                    }
                    else
                    {
                        html_doc += "<p style=\"" + line_style + "\">&nbsp;&nbsp;&nbsp;&nbsp;" + line + "</p>";
                    }

                }

                // True only when neither the perf main menu nor the NRT sub-menu is selected, and
                // then one final div is closed.
                if (rwc.selected_main_menu != rwc.MAIN_MENU_PERF && rwc.selected_perf_sub != rwc.SUB_PERF_NRT)
                {
                    html_doc += "</div>";
                }

            }


            // Applies the raw-x renaming once more across the whole assembled markup.
            html_doc = html_doc.Replace("raw-x", "RAW-Off");//raw-x 백업

            return html_doc;
        }

    }
}
