/*
 * Loads the firmware-update-over-the-air settings for an end-device under test and provides
 * cross-thread helpers for the form's controls. open_fuota_params_ini reads two settings sections
 * into the shared nst fields and into several controls. It then calls set_fuota_params_from_mem,
 * which copies one of the two sets into the screen controls, chosen by the open tab. The other
 * helpers each cache a delegate to themselves. When called off the UI thread, they Invoke that
 * delegate on the control's thread and swallow any exception. myAddText routes text to a pane
 * chosen by an index code, setting colour and font first and trimming some panes through
 * limit_rtb_lines.
 */
using System;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Drawing;


namespace PritaVel {
    partial class Form1 : Form
    {

        /// <summary>
        /// Runs only for a valid project whose type label says END DEVICE. Each IniReadValue call
        /// passes the current value as its default, so a key missing from the file leaves that
        /// setting unchanged. FUOTA_R fills the gFotr fields and FUOTA_C fills the gFotc fields and
        /// most controls.
        /// </summary>
        private void open_fuota_params_ini()
        {
            if (INVALID_PRJ_DUT()) return;

            // GetText is used so the label can be read from any thread; a label without this
            // phrase, or an empty result from a failed read, skips loading.
            if (!GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) return;

            ini myini = new ini();

            // If the settings file cannot be opened, the method returns quietly and every field
            // and control keeps its value.
            try
            {
                myini.INIFile(DUT_PARAMS_FNAME_STR());
            }
            catch (Exception e)
            {
                return;
            }
            string str_valt,str_valt2;
            str_valt = "TIME";
            str_valt2 = "TIME";
            // The default passed in is the field's own value, so a missing key is a no-op; the
            // return type follows the default's type, as the string and double reads in this
            // method show.
            nst.gFOTr_GenAppKEY = myini.IniReadValue("FUOTA_R", "MC_KEY", nst.gFOTr_GenAppKEY);
            nst.gFotr_MultiType = myini.IniReadValue("FUOTA_R", "FRAG_MULTITYPE", nst.gFotr_MultiType);
            nst.gFotr_FrgAlg = myini.IniReadValue("FUOTA_R", "FRAG_ALGO", nst.gFotr_FrgAlg);
            nst.gFotr_McGrp = myini.IniReadValue("FUOTA_R", "MC_GROUP_ID", nst.gFotr_McGrp);
            nst.gFotr_McDr = myini.IniReadValue("FUOTA_R", "MC_DR", nst.gFotr_McDr);
            nst.gFotr_FrgSs = myini.IniReadValue("FUOTA_R", "FRAG_INDEX", nst.gFotr_FrgSs);
            nst.gFotr_FrgPad = myini.IniReadValue("FUOTA_R", "FRAG_PADDING", nst.gFotr_FrgPad);
            nst.gFotr_FwVer = myini.IniReadValue("FUOTA_R", "DEL_FW_VER", nst.gFotr_FwVer);
            nst.gFotr_FrgSz = myini.IniReadValue("FUOTA_R", "FRAG_SIZE", nst.gFotr_FrgSz);
            nst.gFotr_FrgDes = myini.IniReadValue("FUOTA_R", "FRAG_DESCRIPTOR", nst.gFotr_FrgDes);
            nst.gFotr_FrgNb = myini.IniReadValue("FUOTA_R", "NB_FRAG", nst.gFotr_FrgNb);
            nst.gFotr_McAdr = myini.IniReadValue("FUOTA_R", "MC_ADDR", nst.gFotr_McAdr);
            nst.gFotr_GenKey= myini.IniReadValue("FUOTA_R", "gFotr_GenKey", nst.gFotr_GenKey);
            nst.gFotr_GenKey = myini.IniReadValue("FUOTA_R", "gFotr_GenKey", nst.gFotr_GenKey);
            nst.gFotr_MultiKey = myini.IniReadValue("FUOTA_R", "gFotr_MultiKey", nst.gFotr_MultiKey);
            // The default is the current value as text with commas replaced by gSepChar; for
            // example, a frequency that formats as 868,1 is passed as 868 followed by gSepChar and
            // 1. double.Parse then reads it with the current culture.
            try
            {
                nst.gFotr_McFrq = double.Parse(myini.IniReadValue("FUOTA_R", "MC_FREQ", nst.gFotr_McFrq.ToString().Replace(",", gSepChar)));
                nst.gFotr_McIntv = double.Parse(myini.IniReadValue("FUOTA_R", "MC_INTERVAL", nst.gFotr_McIntv.ToString().Replace(",", gSepChar)));
            }
            catch (Exception e)
            {
                // A parse failure only logs to the debug pane. Because both reads share one try
                // block, a bad MC_FREQ also stops MC_INTERVAL from being read.
                myDebug_msg("reading fuota data error");
            }
            // NumericUpDown.Value throws when the value is outside Minimum..Maximum, and nothing
            // here catches it, so such a value ends the method before the remaining keys and the
            // final control update.
            NUM_FUOTA_APP_PERIOD.Value = (decimal)myini.IniReadValue("FUOTA_C", "APP_TIME_PERIOD", (double)NUM_FUOTA_APP_PERIOD.Value);
            // A missing key gives TIME. The checks run in the order TIME, ASAP, CANCEL with
            // Contains, and a value matching none leaves all three radio buttons as they were.
            str_valt = myini.IniReadValue("FUOTA_C", "RB_TIME_MODE", "TIME");

            if (str_valt.Contains("TIME")) RB_FUOTA_RBT_TIME.Checked = true;
            else if (str_valt.Contains("ASAP")) RB_FUOTA_RBT_ASAP.Checked = true;
            else if (str_valt.Contains("CANCEL")) RB_FUOTA_RBT_CANCEL.Checked = true;

            // The reboot date and time parts are read one by one into their numeric controls, each
            // defaulting to its current value.
            NUM_FUOTA_RBTIME_YEAR.Value = (decimal)myini.IniReadValue("FUOTA_C", "RB_YEAR", (double)NUM_FUOTA_RBTIME_YEAR.Value);
            NUM_FUOTA_RBTIME_MONTH.Value = (decimal)myini.IniReadValue("FUOTA_C", "RB_MONTH", (double)NUM_FUOTA_RBTIME_MONTH.Value);
            NUM_FUOTA_RBTIME_DAY.Value = (decimal)myini.IniReadValue("FUOTA_C", "RB_DAY", (double)NUM_FUOTA_RBTIME_DAY.Value);
            NUM_FUOTA_RBTIME_HOUR.Value = (decimal)myini.IniReadValue("FUOTA_C", "RB_HOUR", (double)NUM_FUOTA_RBTIME_HOUR.Value);
            NUM_FUOTA_RBTIME_MIN.Value = (decimal)myini.IniReadValue("FUOTA_C", "RB_MINUTE", (double)NUM_FUOTA_RBTIME_MIN.Value);
            NUM_FUOTA_RBTIME_SEC.Value = (decimal)myini.IniReadValue("FUOTA_C", "RB_SECOND", (double)NUM_FUOTA_RBTIME_SEC.Value);

            // The countdown mode follows the same rules as the time mode: TIME by default, first
            // Contains match wins, no match leaves the buttons unchanged.
            str_valt2=myini.IniReadValue("FUOTA_C", "RB_CD_MODE", "TIME");

            if (str_valt2.Contains("TIME")) RB_FUOTA_RBT_CD_VAL.Checked = true;
            else if (str_valt2.Contains("ASAP")) RB_FUOTA_RBT_CD_ASAP.Checked = true;
            else if (str_valt2.Contains("CANCEL")) RB_FUOTA_RBT_CD_CANCEL.Checked = true;

            NUM_FUOTA_REBOOT_CD_VALUE.Value = (decimal)myini.IniReadValue("FUOTA_C", "RB_CD_VAL", (double)NUM_FUOTA_REBOOT_CD_VALUE.Value);

            // The certification set has no FRAG_MULTITYPE read, and neither set reads redundancy
            // or packet loss; set_fuota_params_from_mem uses whatever those fields already hold.
            nst.gFOTc_GenAppKEY = myini.IniReadValue("FUOTA_C", "MC_KEY", nst.gFOTc_GenAppKEY);
            nst.gFotc_FrgAlg = myini.IniReadValue("FUOTA_C", "FRAG_ALGO", nst.gFotc_FrgAlg);
            nst.gFotc_McGrp = myini.IniReadValue("FUOTA_C", "MC_GROUP_ID", nst.gFotc_McGrp);
            nst.gFotc_McDr = myini.IniReadValue("FUOTA_C", "MC_DR", nst.gFotc_McDr);
            nst.gFotc_FrgSs = myini.IniReadValue("FUOTA_C", "FRAG_INDEX", nst.gFotc_FrgSs);
            nst.gFotc_FrgPad = myini.IniReadValue("FUOTA_C", "FRAG_PADDING", nst.gFotc_FrgPad);
            nst.gFotc_FwVer = myini.IniReadValue("FUOTA_C", "DEL_FW_VER", nst.gFotc_FwVer);
            nst.gFotc_FrgSz = myini.IniReadValue("FUOTA_C", "FRAG_SIZE", nst.gFotc_FrgSz);
            nst.gFotc_FrgDes = myini.IniReadValue("FUOTA_C", "FRAG_DESCRIPTOR", nst.gFotc_FrgDes);
            nst.gFotc_FrgNb = myini.IniReadValue("FUOTA_C", "NB_FRAG", nst.gFotc_FrgNb);
            nst.gFotc_McAdr = myini.IniReadValue("FUOTA_C", "MC_ADDR", nst.gFotc_McAdr);
            nst.gFotc_GenKey = myini.IniReadValue("FUOTA_C", "gFotc_GenKey", nst.gFotc_GenKey);
            nst.gFotc_GenKey = myini.IniReadValue("FUOTA_C", "gFotc_GenKey", nst.gFotc_GenKey);
            nst.gFotc_MultiKey = myini.IniReadValue("FUOTA_C", "gFotc_MultiKey", nst.gFotc_MultiKey);
            // This block behaves like the FUOTA_R block: a failed parse logs and skips the rest of
            // it.
            try
            {
                nst.gFotc_McFrq = double.Parse(myini.IniReadValue("FUOTA_C", "MC_FREQ", nst.gFotc_McFrq.ToString().Replace(",", gSepChar)));
                nst.gFotc_McIntv = double.Parse(myini.IniReadValue("FUOTA_C", "MC_INTERVAL", nst.gFotc_McIntv.ToString().Replace(",", gSepChar)));
            }
            catch (Exception e)
            {
                myDebug_msg("reading fuota data error");
            }
            // Runs only after both sections are loaded, so the controls show whichever set the
            // current tab selects.
            set_fuota_params_from_mem();
        }

        /// <summary>
        /// Keeps only the newest line_num lines of the pane; the work and thread marshalling are
        /// done in set_rtb_line_nums.
        /// </summary>
        private void limit_rtb_lines(RichTextBox myRTB, int line_num) {
            set_rtb_line_nums(myRTB, line_num);
        }

        /// <summary>
        /// Moves the caret to the end after appending, so the newest text is scrolled into view. It
        /// touches the control directly, so callers must already be on the UI thread, as the
        /// myAddText branches are.
        /// </summary>
        private void add_rtb_text_and_scroldown(RichTextBox RTB, string text) {
            RTB.AppendText(text);
            RTB.SelectionStart = RTB.Text.Length;
            RTB.ScrollToCaret();
        }

        /// <summary>
        /// Trims the oldest lines when the pane holds more than line_num. Off the UI thread it
        /// Invokes the cached delegate with the same arguments, so the trim itself always runs on
        /// the control's thread. Any exception is dropped.
        /// </summary>
        private void set_rtb_line_nums(RichTextBox myRTB,int line_num)
        {
            try
            {
                if (_setLineNum == null)
                {
                    _setLineNum = set_rtb_line_nums;
                }

                if (myRTB.InvokeRequired)
                {
                    myRTB.Invoke(_setLineNum, new object[] { myRTB, line_num });
                }
                else
                {
                    if (myRTB.Lines.Length > line_num)
                    {
                        int idx=myRTB.GetFirstCharIndexFromLine(0);
                        int idx2 = myRTB.GetFirstCharIndexFromLine(myRTB.Lines.Length - line_num);
                        // ReadOnly is cleared for the delete and set afterwards, so the pane
                        // always ends read-only, even if it was editable before.
                        myRTB.ReadOnly = false;
                        myRTB.SelectionStart = idx;
                        myRTB.SelectionLength = idx2;
                        myRTB.SelectedText = "";
                        myRTB.SelectionStart = myRTB.Text.Length;
                        myRTB.ScrollToCaret();
                        myRTB.ReadOnly = true;

                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the selected index of a ComboBox on its own thread. A control that is not a
        /// ComboBox, or an index out of range, throws, and the exception is dropped so the
        /// selection stays unchanged.
        /// </summary>
        private void set_cb_sel(Control ctrl,int sel)
        {
            try
            {
                if (_selector == null)
                {
                    _selector = set_cb_sel;
                }

                if (ctrl.InvokeRequired)
                {
                    ctrl.Invoke(_selector, new object[] { ctrl,sel });

                }
                else
                {
                    ((ComboBox)ctrl).SelectedIndex = sel;
                }
            }
            catch
            {
                               
            }

        }
        
        /// <summary>
        /// Moves a control to the given client coordinates, marshalling to the control's thread
        /// when needed. Errors are dropped.
        /// </summary>
        private void set_comp_pos(Control ctrl, int x, int y)
        {
            try
            {
                if (_Poser == null)
                {
                    _Poser = set_comp_pos;
                }

                if (ctrl.InvokeRequired)
                {
                    ctrl.Invoke(_Poser, new object[] { ctrl,x,y });

                }
                else
                {
                    ctrl.Location=new Point(x,y);
                }
            }
            catch
            {
                               
            }

        }
        
        /// <summary>
        /// Returns the number of lines in a RichTextBox. It returns 0 when the control is not a
        /// RichTextBox or the read throws.
        /// </summary>
        private int GetLineNum(Control ctrl)
        {
            try
            {
                if( _LineNumGetter == null)
                {
                    _LineNumGetter = GetLineNum;
                }

                if( ctrl.InvokeRequired)
                {
                    int line_cnt = (int)ctrl.Invoke(_LineNumGetter, new object[] { ctrl });

                    return line_cnt;
                }
                else
                {
                    return (((RichTextBox)ctrl).Lines.Length);
                }

            }
            catch
            {
                               return 0;
            }


        }
        
        /// <summary>
        /// Off the UI thread, the string comes back as the Invoke result. Any failure gives an
        /// empty string, so callers' Contains checks simply fail instead of throwing.
        /// </summary>
        private string GetText(Control ctrl)
        {
            try
            {

                if (_textGetter == null)
                {
                    _textGetter = GetText;
                }


                if (ctrl.InvokeRequired)
                {
                    
                    return (string)ctrl.Invoke(_textGetter, new object[] {ctrl});

                }
                else
                {
                    return ctrl.Text;
                }

            }
            catch
            {
                               return "";
            }
        }

        /// <summary>
        /// Reads the node text on the calling thread without Invoke. A null node throws inside the
        /// try and gives an empty string.
        /// </summary>
        private string GetNdText(TreeNode ctrl)
        {
            try
            {

                if (_NdtextGetter == null)
                {
                    _NdtextGetter = GetNdText;
                }

                return ctrl.Text;


            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reads the node name on the calling thread. A null node gives an empty string.
        /// </summary>
        private string GetNdName(TreeNode ctrl)
        {
            try
            {

                if (_NdNameGetter == null)
                {
                    _NdNameGetter = GetNdName;
                }

                return ctrl.Name;


            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// A TreeNode has no InvokeRequired, so the owning TreeView decides which thread sets the
        /// node text.
        /// </summary>
        private void SetNdText(TreeView tr, TreeNode tn,string str)
        {
            try
            {
                if (_NdtextSetter == null)
                {
                    _NdtextSetter = SetNdText;
                }


                if (tr.InvokeRequired)
                {
                    tr.Invoke(_NdtextSetter, new object[] { tr, tn, str });
                }
                else
                {
                    tn.Text = str;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sets Text on the control's thread. Errors are dropped, leaving the old text.
        /// </summary>
        private void SetText(Control ctrl, string str)
        {
            try
            {
                if (_textSetter == null)
                {
                    _textSetter = SetText;
                }


                if (ctrl.InvokeRequired)
                {
                    ctrl.Invoke(_textSetter, new object[] { ctrl, str });
                }
                else
                {
                    ctrl.Text = str;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Central text router, called from any thread. After the visibility check and marshalling,
        /// idx picks the target pane and the colour rules. Most branches write to fixed panes
        /// whatever ctrl is. Only the command branches and the final fallback write to ctrl itself.
        /// A ctrl that is not a RichTextBox throws at the cast and nothing is shown.
        /// </summary>
        private void myAddText(Control ctrl, int idx, string text)
        {
            try
            {
                RichTextBox RTB = (RichTextBox)ctrl;
                // Hidden panes drop the text before any Invoke, except RTB_TMP, which always
                // receives it.
                if (RTB != RTB_TMP)
                {
                    if (!RTB.Visible) return;
                }

                if (_textAppender == null)
                {
                    _textAppender = myAddText;
                }


                if (ctrl.InvokeRequired)
                {
                    ctrl.Invoke(_textAppender, new object[] { ctrl, idx, text });

                }
                else
                {
                    // When ctrl is RTB_RSP_FROM_DUT, nothing is done. DUT replies reach that pane
                    // only through the DUT_RPL_TEXT index passed with another control.
                    if ((RichTextBox)ctrl != RTB_RSP_FROM_DUT)
                    {
                        if (idx == DUT_RPL_TEXT)
                        {
                            add_rtb_text_and_scroldown(RTB_RSP_FROM_DUT, text);
                        }
                        else if (idx == RPT_N_TMP)
                        {
                            // Selection colour, font and background are set before appending, so
                            // the appended text takes gRtbColor and gRtbFont. A White background
                            // becomes Transparent. When the source pane is RTB_TX_POW_TBL, RTB_TMP
                            // gets Ivory instead.
                            try
                            {
                                richTextBox1.SelectionColor = gRtbColor;

                                richTextBox1.SelectionFont = gRtbFont;
                                if (gRtbBackColor != Color.White) richTextBox1.SelectionBackColor = gRtbBackColor;
                                else richTextBox1.SelectionBackColor = Color.Transparent;

                                RTB_TMP.SelectionColor = gRtbColor;
                                RTB_TMP.SelectionFont = gRtbFont;
                                if (gRtbBackColor != Color.White) RTB_TMP.SelectionBackColor = gRtbBackColor;
                                else
                                {
                                    if (RTB == RTB_TX_POW_TBL) RTB_TMP.SelectionBackColor = Color.Ivory;
                                    else RTB_TMP.SelectionBackColor = Color.Transparent;
                                }



                            }
                            catch
                            {

                            }
                            // HTML output needs both the report flag and gUSE_HTML_WRITING set.
                            // Write errors are dropped, so pane output still happens.
                            if (rwc.report_using_html)
                            {
                                try
                                {
                                    if (gUSE_HTML_WRITING)
                                    {
                                        rwc.html_write(gRtbColor, text, rwc.doc_idx);

                                    }

                                }
                                catch
                                {

                                }
                            }

                            // Padding " CNTS" happens after the HTML write, so only the two panes
                            // get the widened text and HTML gets the original.
                            text = text.Replace(" CNTS", "             CNTS");

                            add_rtb_text_and_scroldown(RTB_TMP, text);
                            add_rtb_text_and_scroldown(richTextBox1, text);
                        }
                        else if (idx == SUMMARY_TEXT)
                        {
                            try
                            {

                                // Unlike the other panes, the summary pane takes gRtbBackColor as
                                // it is, White included.
                                RTB_SUMMARY.SelectionColor = gRtbColor;
                                RTB_SUMMARY.SelectionFont = gRtbFont;
                                RTB_SUMMARY.SelectionBackColor = gRtbBackColor;


                            }
                            catch
                            {

                            }
                            add_rtb_text_and_scroldown(RTB_SUMMARY, text);
                        }
                        else if (idx == TMP_TEXT)
                        {
                            try
                            {

                                // This branch and the one below both map a White background to
                                // Transparent before appending.
                                RTB_TMP.SelectionColor = gRtbColor;
                                RTB_TMP.SelectionFont = gRtbFont;
                                if (gRtbBackColor != Color.White) RTB_TMP.SelectionBackColor = gRtbBackColor;
                                else RTB_TMP.SelectionBackColor = Color.Transparent;


                            }
                            catch
                            {

                            }
                            add_rtb_text_and_scroldown(RTB_TMP, text);
                        }
                        else if (idx == SHOWBOX_TEXT)
                        {
                            try
                            {

                                richTextBox1.SelectionColor = gRtbColor;
                                richTextBox1.SelectionFont = gRtbFont;
                                if (gRtbBackColor != Color.White) richTextBox1.SelectionBackColor = gRtbBackColor;
                                else richTextBox1.SelectionBackColor = Color.Transparent;


                            }
                            catch
                            {

                            }
                            add_rtb_text_and_scroldown(richTextBox1, text);
                        }
                        else if (idx == LOGBOX_TEXT)
                        {
                            try
                            {
                                // The log pane always uses an Ivory background, whatever
                                // gRtbBackColor is. It is then trimmed to the line count in
                                // NUM_LINK_MAX_LINE.
                                RTB_LOG.SelectionColor = gRtbColor;
                                RTB_LOG.SelectionFont = gRtbFont;
                                RTB_LOG.SelectionBackColor = Color.Ivory;


                            }
                            catch
                            {

                            }
                            add_rtb_text_and_scroldown(RTB_LOG, text);

                            limit_rtb_lines(RTB_LOG, (int)NUM_LINK_MAX_LINE.Value);


                        }
                        else if (idx == STATUS_TEXT)
                        {
                            // The status box is replaced, not appended to.
                            TB_STATUS.Text = text;

                        }
                        else if (idx == GW_PKTS_TEXT)
                        {

                            add_rtb_text_and_scroldown(RTB_GW_JSON_LOG, text);

                            // When gAtest_flag is 1, the gateway log keeps the configured line
                            // count. Otherwise it keeps up to that control's Maximum.
                            if (rwc.gAtest_flag == 1) limit_rtb_lines(RTB_GW_JSON_LOG, (int)NUM_NRT_MAX_LINE.Value);
                            else limit_rtb_lines(RTB_GW_JSON_LOG, (int)NUM_NRT_MAX_LINE.Maximum);

                        }

                        else if (idx == SPY_TEXT)
                        {
                            // SPY text is appended only while gLinkMessageLog_Flag is false.
                            // Trimming and scrolling run either way.
                            if (!rwc.gLinkMessageLog_Flag)
                            {
                                add_rtb_text_and_scroldown(RTB_SPY, text);
                            }
                            limit_rtb_lines(RTB_SPY, (int)NUM_SPY_MAX_LINE.Value);

                            RTB_SPY.ScrollToCaret();


                        }
                        else if (idx == GW_AUTO_SBOX_SCR)
                        {
                            // SCR scrolls to the new text. The TEXT index below appends without
                            // moving the caret.
                            add_rtb_text_and_scroldown(RTB_GW_TESTING_LOG, text);

                        }
                        else if (idx == GW_AUTO_SBOX_TEXT)
                        {
                            RTB_GW_TESTING_LOG.AppendText(text);
                        }
                        else if (idx == TX_POW_TBL_TEXT)
                        {

                            add_rtb_text_and_scroldown(RTB_TX_POW_TBL, text);

                        }
                        else if (idx == RMT_CMD_LST_TEXT)
                        {

                            add_rtb_text_and_scroldown(RTB_RMT_CMD_LIST, text);

                        }
                        else if (idx == MFG_TEXT)
                        {
                            add_rtb_text_and_scroldown(RTB_MFG, text);
                            // The manufacturing pane has a fixed limit of 2000 lines rather than a
                            // user setting.
                            limit_rtb_lines(RTB_MFG, 2000);
                        }
                        else if (idx == DEBUG_TEXT)
                        {

                            add_rtb_text_and_scroldown(RTB_MY, text);

                        }
                        else if (idx == RWC_CMD_TEXT)
                        {
                            // The first keyword that matches decides the colour. For example, a
                            // line with both CONF: and # is Blue, because CONF: is checked first.
                            // Lines with no keyword are Black.
                            if (text.Contains("CONF:")) ((RichTextBox)ctrl).SelectionColor = Color.Blue;
                            else if (text.Contains("EXEC:")) ((RichTextBox)ctrl).SelectionColor = Color.Purple;
                            else if (text.Contains("READ:")) ((RichTextBox)ctrl).SelectionColor = Color.Green;
                            else if (text.Contains("#")) ((RichTextBox)ctrl).SelectionColor = Color.Lavender;
                            else if(text.Contains("START_FOR")) ((RichTextBox)ctrl).SelectionColor = Color.Orange;
                            else if (text.Contains("END_FOR")) ((RichTextBox)ctrl).SelectionColor = Color.Orange;
                            else if (text.Contains("SLEEP")) ((RichTextBox)ctrl).SelectionColor = Color.Gray;
                            else ((RichTextBox)ctrl).SelectionColor = Color.Black;

                            add_rtb_text_and_scroldown((RichTextBox)ctrl, text);
                        }
                        else if (idx == DUT_CMD_RUN_TEXT)
                        {
                            // START_FOR is checked before #, so "# START_FOR" is Orange. ".ITER"
                            // lines are Green, and anything unmatched is Blue.
                            if (text.Contains("START_FOR")) ((RichTextBox)ctrl).SelectionColor = Color.Orange;
                            else if (text.Contains("#")) ((RichTextBox)ctrl).SelectionColor = Color.Lavender;
                            else if (text.Contains("END_FOR")) ((RichTextBox)ctrl).SelectionColor = Color.Orange;
                            else if(text.Contains("SLEEP")) ((RichTextBox)ctrl).SelectionColor = Color.DimGray;
                            else if (text.Contains(".ITER")) ((RichTextBox)ctrl).SelectionColor = Color.Green;
                            else ((RichTextBox)ctrl).SelectionColor = Color.Blue;
                            add_rtb_text_and_scroldown((RichTextBox)ctrl, text);
                        }
                        else if (idx == DUT_CMD_RSP_TEXT)
                        {
                            // Same order as the run branch, but unmatched response lines are
                            // SkyBlue.
                            if (text.Contains("START_FOR")) ((RichTextBox)ctrl).SelectionColor = Color.Orange;
                            else if (text.Contains("#")) ((RichTextBox)ctrl).SelectionColor = Color.Lavender;
                            else if (text.Contains("END_FOR")) ((RichTextBox)ctrl).SelectionColor = Color.Orange;
                            else if (text.Contains("SLEEP")) ((RichTextBox)ctrl).SelectionColor = Color.DimGray;
                            else if (text.Contains(".ITER")) ((RichTextBox)ctrl).SelectionColor = Color.Green;
                            else ((RichTextBox)ctrl).SelectionColor = Color.SkyBlue;
                            add_rtb_text_and_scroldown((RichTextBox)ctrl, text);
                        }
                        else if (idx == DUT_CMD_TEXT)
                        {
                            // Same rules as the run branch, with a Blue default.
                            if (text.Contains("START_FOR")) ((RichTextBox)ctrl).SelectionColor = Color.Orange;
                            else if (text.Contains("#")) ((RichTextBox)ctrl).SelectionColor = Color.Lavender;
                            else if (text.Contains("END_FOR")) ((RichTextBox)ctrl).SelectionColor = Color.Orange;
                            else if (text.Contains("SLEEP")) ((RichTextBox)ctrl).SelectionColor = Color.DimGray;
                            else if (text.Contains(".ITER")) ((RichTextBox)ctrl).SelectionColor = Color.Green;
                            else ((RichTextBox)ctrl).SelectionColor = Color.Blue;
                            add_rtb_text_and_scroldown((RichTextBox)ctrl, text);
                        }
                        else if (idx == REPORT_TEXT)
                        {
                            // Here text is a file path. The file is loaded as rich text into
                            // RTB_TMP, replacing its content. If RTB_TMP is not empty, it is
                            // copied through the clipboard and pasted into richTextBox1 at its
                            // current selection, which overwrites the clipboard contents. Load
                            // errors are ignored.
                            try
                            {
                                try
                                {
                                    RTB_TMP.LoadFile(text, RichTextBoxStreamType.RichText);
                                }
                                catch { };

                                if (RTB_TMP.Text.Length > 0)
                                {
                                    RTB_TMP.SelectAll();
                                    RTB_TMP.Copy();
                                    richTextBox1.Paste();
                                }
                            }
                            catch
                            {
                            }

                        }
                        else
                        {
                            // Any other index appends to ctrl itself and scrolls down.
                            add_rtb_text_and_scroldown(RTB, text);
                        }


                    }
                }
                   



            }


            catch
            {

            }


        }

        /// <summary>
        /// Adds a newline to each message. Messages are shown only while RTB_MY is visible.
        /// </summary>
        private void myDebug_msg(string msg)
        {
            if (RTB_MY.Visible)
            {
                myAddText(RTB_MY, DEBUG_TEXT, msg + "\n");
            }

        }

        /// <summary>
        /// Chooses which stored set to display. The certification set (sel 0) is used only when the
        /// utility tab shows the certification sub-tab. In every other case the RWC set (sel 1) is
        /// used.
        /// </summary>
        private void set_fuota_params_from_mem()
        {
            int sel = 0;
            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
            {
                sel = 0;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
            {
                sel = 1;
            }
            else
            {
                sel = 1;
            }
                rwc.Dlg_SetCbIdx(CB_UTIL_FUOTA_FRAG_ALGO, sel == 0 ? nst.gFotc_FrgAlg : nst.gFotr_FrgAlg);
            // The multicast type always comes from the RWC set, since the certification section
            // has no such field.
            rwc.Dlg_SetCbIdx(CB_FUOTA_MULT, nst.gFotr_MultiType);
                rwc.Dlg_SetCbIdx(CB_FUOTA_MC_GRP, sel == 0 ? nst.gFotc_McGrp : nst.gFotr_McGrp);
                rwc.Dlg_SetCbIdx(CB_FUOTA_DL_DR, sel == 0 ? nst.gFotc_McDr : nst.gFotr_McDr);
                rwc.Dlg_SetCbIdx(CB_UTIL_FUOTA_FRAG_SESSION, sel == 0 ? nst.gFotc_FrgSs : nst.gFotr_FrgSs);
                rwc.Dlg_SetCbIdx(CB_FUOTA_REDUN, sel == 0 ? nst.gFotc_Redun : nst.gFotr_Redun);
                // Packet-loss fields are cast to int to serve as a combo index.
                rwc.Dlg_SetCbIdx(CB_FUOTA_PKT_LOST, sel == 0 ? (int)nst.gFotc_PktLost : (int)nst.gFotr_PktLost);
            // The padding size goes to the shared gFuotaPadSize, not to a control.
            nst.gFuotaPadSize = sel == 0 ? nst.gFotc_FrgPad : nst.gFotr_FrgPad;
            rwc.Dlg_SetNumVal(NUM_FUOTA_FRAG_SIZE, sel == 0 ? (decimal)nst.gFotc_FrgSz : (decimal)nst.gFotr_FrgSz);
            TB_FUOTA_DESC.Text = sel == 0 ? nst.gFotc_FrgDes : nst.gFotr_FrgDes;
            try
            {
                // A descriptor longer than 8 characters is replaced with eight F characters. A
                // 9-character value is replaced, while an 8-character one is kept as it is.
                if (TB_FUOTA_DESC.Text.Length > 8) TB_FUOTA_DESC.Text = "FFFFFFFF";
            }
            catch { };
            TB_FUOTA_MC_ADDR.Text = sel == 0 ? nst.gFotc_McAdr : nst.gFotr_McAdr;
            try
            {
                // The multicast address follows the same rule: more than 8 characters gives eight
                // F characters.
                if (TB_FUOTA_MC_ADDR.Text.Length > 8) TB_FUOTA_MC_ADDR.Text = "FFFFFFFF";
            }
            catch { };
            rwc.Dlg_SetNumVal(NUM_FUOTA_NB_FRAG, sel == 0 ? (decimal)nst.gFotc_FrgNb : (decimal)nst.gFotr_FrgNb);
            rwc.Dlg_SetNumVal(NUM_FUOTA_MC_FREQ, sel == 0 ? (decimal)nst.gFotc_McFrq : (decimal)nst.gFotr_McFrq);
            rwc.Dlg_SetNumVal(NUM_FUOTA_MC_INTV, sel == 0 ? (decimal)nst.gFotc_McIntv : (decimal)nst.gFotr_McIntv);
            // SetText is used for the key boxes so they are set on the control's thread.
            SetText(TB_GEN_APP_KEY, sel == 0 ? nst.gFotc_GenKey : nst.gFotr_GenKey);
            SetText(TB_FUOTA_MKEY, sel == 0 ? nst.gFotc_MultiKey : nst.gFotr_MultiKey);

            if (sel == 0)
            {
                // The firmware version is clamped into the control's range. For example, if
                // Maximum were 255 and the stored version 300, 255 would be set, and a version
                // below Minimum would set Minimum.
                rwc.Dlg_SetNumVal(NUM_FUOTA_DEL_FW_VER, (double)NUM_FUOTA_DEL_FW_VER.Maximum < nst.gFotc_FwVer ? NUM_FUOTA_DEL_FW_VER.Maximum :
                ((double)NUM_FUOTA_DEL_FW_VER.Minimum > nst.gFotc_FwVer ? NUM_FUOTA_DEL_FW_VER.Minimum : (decimal)nst.gFotc_FwVer));
            }
            else
            {
                rwc.Dlg_SetNumVal(NUM_FUOTA_DEL_FW_VER, (double)NUM_FUOTA_DEL_FW_VER.Maximum < nst.gFotr_FwVer ? NUM_FUOTA_DEL_FW_VER.Maximum :
            ((double)NUM_FUOTA_DEL_FW_VER.Minimum > nst.gFotr_FwVer ? NUM_FUOTA_DEL_FW_VER.Minimum : (decimal)nst.gFotr_FwVer));

            }

        }

    }
}
