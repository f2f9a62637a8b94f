/*
 * Builds test reports into rich text boxes, saves them as RTF and then PDF, and opens the result.
 * It also saves or clears the spy log, resets regional certification parameters from their backup
 * copies, and maps scroll bar values onto inner panel offsets. On each timer tick it either polls
 * the instrument's manufacturing status or calls run_mfg_thread. When a measurement finishes, that
 * poll adds one row to DGRID_MFG and colours it. Shared state lives in flags on rwc, such as
 * gCreatingDocFlag, gMfgSeqNum and gPrvMfgState/gCurrMfgState, which these methods set and clear
 * in a fixed order.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using CefSharp;
using System.Drawing;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.IO.Ports;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        #region [GENERATE_R_R_DOC]
        /// <summary>
        /// Builds the FUOTA report in a fixed order: header image and logo go into the summary
        /// first, then the summary info. The title box is then built in RTB_TMP and copied after
        /// them, and the report text is appended last. Saving uses saveFileDialog1.FileName, so a
        /// path must already be chosen before this runs.
        /// </summary>
        private void gen_fuota_rwc_doc()
        {
            // Input stays blocked and gCreatingDocFlag stays 1 for the whole build; both are
            // restored only at the end.
            this.Enabled = false;
            PRG_CREATING_DOC.Value = 0;

            rwc.gCreatingDocFlag = 1;

            add_chart_graph(REPORT_HEADER_IMG, SUMMARY_TEXT);               // Create header image
            // Each pause blocks the calling thread for 200 ms, so the two images add 400 ms before
            // the summary info is built.
            Thread.Sleep(200);
            add_chart_graph(PERF_LOGO_IMG, SUMMARY_TEXT);                   // Add built-in logo
            Thread.Sleep(200);

            create_cert_or_perf_summary_info_face(CERT_FUOTA_TEST_IDX);     // Create summary info.

            RTB_SUMMARY.ScrollToCaret();

            make_title_box(RTB_TMP, "FUOTA TEST REPORT " + get_cert_version_str());

            // The title must be in RTB_TMP before this copy, so that it lands after the images and
            // summary info in RTB_SUMMARY.
            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);                            // Copy GWT temp file and summary file
            SetText(TB_STATUS, "Creating TUOTA TEST report...");
            
            SetText(TB_STATUS, "\x0C");

            add_summary_report(RTB_SUMMARY, FUOTA_RWC_REPORT_STR());

            // Gates the PDF step and the open attempt below: both run only on an RTF file that was
            // actually written.
            int SaveErr = 0;

            try
            {
                // A failed save (bad path, locked file) sets SaveErr and shows a message.
                RTB_SUMMARY.SaveFile(saveFileDialog1.FileName + ".rtf", RichTextBoxStreamType.RichText);
            }
            catch (Exception)
            {
                SaveErr = 1;
                MessageBox.Show("Saving file error happened");
            }

            if (SaveErr == 0)
            {
                Create_pdf_doc(saveFileDialog1.FileName, DOC_ONLY);  // 0 : document + raw data, 1 : document only

            }

            // Open RTF file
            try
            {
                // Starting a document path opens it in the application the shell associates with
                // its extension; a failure shows a message box instead.
                if (SaveErr == 0) Process.Start(saveFileDialog1.FileName);
            }
            catch (Exception)
            {
                MessageBox.Show("gen_fuota_rwc_doc() Opening file error happened");
            }

            rwc.gCreatingDocFlag = 0;
            this.Enabled = true;
        }
                
        /// <summary>
        /// Runs the final report build synchronously on the calling thread, with the performance
        /// tab, the browser and the doc buttons disabled and a wait popup shown. It clears
        /// gGenReport, gAtest_flag and gTimer_stop_mon_flag afterwards, so a new report or monitor
        /// cycle starts from zero.
        /// </summary>
        private void StartGenReport()
        {
            PN_PERF_TAB.Enabled = false;
            popup_wait_win_report();

            RptChrome.Enabled = false;
            rwc.gCreatingGwtNrtReport = 1;

            gui_disable_buttons_4_gen_doc();

            rwc.Dlg_SetPrgBar(PRG_CREATING_DOC, 0);

            // Clearing the summary first keeps the new report from being appended to a previous
            // one.
            SetText(RTB_SUMMARY, "");
            just_take_time("Creating report document...");
            // gRunStat is set here but not reset by this method.
            rwc.gRunStat = rwc.RUNNING_GEN_DOC;

            // gProgRunningFlag is 1 only while create_final_report_doc runs.
            rwc.gProgRunningFlag = 1;
            create_final_report_doc();
            rwc.gProgRunningFlag = 0;

            rwc.gGenReport = 0;

            rwc.gAtest_flag = 0;
            rwc.gTimer_stop_mon_flag = 0;

            // The temporary bitmaps are deleted only after the document build has returned.
            del_temp_bmps();

            enable_buttons_after_gen_doc();

           rwc.gCreatingGwtNrtReport = 0;

            remov_wait_win();
            PN_PERF_TAB.Enabled = true;
            RptChrome.Enabled = true;
            this.Enabled = true;
            rwc.gCreatingGwtNrtReport = 0;
            rwc.gwt_nrt_result_update_wait_flag = 0;
        }
        #endregion // [GENERATE_R_R_DOC]

        #region [Monitor_rpt]

        private void BT_OPEN_REPORT_Click(object sender, EventArgs e)
        {
            close_my_popup();

            // With DutPath "proj" this gives "proj\report"; Path.Combine inserts the separator
            // when needed.
            var path = System.IO.Path.Combine(PrjData.DutPath, "report");

            update_report_list(path);

            show_panel(PN_REPORT_LIST_BOX);
        }

        private void BT_CLOSE_REPORT_BOX_Click(object sender, EventArgs e)
        {
            hide_panel(PN_REPORT_LIST_BOX);
        }

        private void PN_CLOSE_REPORT_BOX_Click(object sender, EventArgs e)
        {
            hide_panel(PN_REPORT_LIST_BOX);
        }

        /// <summary>
        /// Returns true only when the selected file exists and opens. Only LST_REPORT launches
        /// the file with its associated application; for other lists this is just an open
        /// check.
        /// </summary>
        bool Select_n_open_file_in_list(System.Windows.Forms.ListBox LST)
        {
            bool ok = true;
            bool flag_cant_open;
            System.IO.Stream instr = null;
            bool result;

            flag_cant_open = false;
            if (LST.Items.Count > 0)
            {
                if (LST.SelectedIndex > LST.Items.Count - 1)
                {
                    // The index is clamped into range before it builds the path.
                    LST.SelectedIndex = LST_REPORT.Items.Count - 1;
                }
                else if (LST.SelectedIndex < 0)
                {
                    LST.SelectedIndex = 0;
                }

                // The list is filled from the DUT's report folder (BT_OPEN_REPORT_Click).
                openFileDialog1.FileName = Path.Combine(PrjData.DutPath, "report", LST.Items[LST.SelectedIndex].ToString());
                try
                {
                    instr = openFileDialog1.OpenFile();

                    instr.Close();
                    flag_cant_open = true;
                }
                catch (Exception)
                {
                    flag_cant_open = false;
                    result = flag_cant_open;
                    return result;
                }
                if (flag_cant_open == ok && LST == LST_REPORT)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(openFileDialog1.FileName);

                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Cannot open file or find correct executables application");
                    }
                }
            }
            result = flag_cant_open;
            return result;
        }
        private void LST_REPORT_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            bool ok = true;
            bool flag_cant_open = Select_n_open_file_in_list(LST_REPORT);
            if (flag_cant_open == ok)
            {
                hide_panel(PN_REPORT_LIST_BOX);
            }
        }
        #endregion //[Menitor_Rpt]

        // SPY
        private void save_spy_message()
        {
            // Runs on thr_save_spy. The name and the save run on the UI thread through Invoke,
            // which passes their exceptions back here; any failure, from building the name, saving
            // or opening the file, is shown in a message box.
            string spy_msg_file = null;
            try
            {
                this.Invoke((MethodInvoker)delegate
                {
                    // Name is DutPath, then the DUT name, then "_SPY_" and the current local time
                    // passed through remove_colon, then ".txt". Colons are not allowed in Windows
                    // file names.
                    spy_msg_file = (PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_SPY_" + remove_colon(DateTime.Now.ToString()) + ".txt");

                    // PlainText drops all formatting, so the file holds only the log's characters.
                    RTB_SPY.SaveFile(spy_msg_file, RichTextBoxStreamType.PlainText);
                });
                Process.Start(spy_msg_file);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        private void BT_SAVE_SPY_TEXT_Click(object sender, EventArgs e)
        {
            // Without a valid project nothing is saved and no thread is started.
            if (INVALID_PRJ())
            {
                return;
            }

            thr_save_spy = new Thread(save_spy_message);
            thr_save_spy.Start();

            
        }

        private void BT_CLR_SPY_Click(object sender, EventArgs e)
        {
            RTB_SPY.Clear();
        }

        private void BT_SKIP_CUR_CERT_ITEM_Click(object sender, EventArgs e)
        {
            // Only raises the flag; this method never clears it.
            rwc.gSkipFlag = 1;
        }

        private void CK_SHOW_TMP_RTB_CheckedChanged(object sender, EventArgs e)
        {
            if (CK_SHOW_TMP_RTB.Checked)
            {
                show_panel(RTB_TMP);
            }
            else
            {
                hide_panel(RTB_TMP);
            }
        }

        /// <summary>
        /// The clicked button picks the region, and the reset acts only when Title_idx is one of
        /// that region's titles: EU 3 or 4, AS 3, 15 or 16, KR 17, 18 or 19. Any other index does
        /// nothing and shows no dialog. On Yes, backup values are copied over the live ones, and
        /// the region's setup method is called with Title_idx to apply them.
        /// </summary>
        private void set_cert_params_as_default(Button myBt)
        {
            // The tree object can be resetted by changing the items according to LoRaWAN version.
            // This tree handling should be updated when any of tree structure is changed
            certCtrl msi = get_cur_certctrl(CERT_SELETIVE);

            // Without a current certCtrl the reset is silently skipped.
            if (msi == null)
            {
                return;
            }
            
            // EU868
            // 0) RF Performance Mode   
            // 1) RF Performance(MOD) RX12   1.0.3 -> 1.0.4로 Upgrade 되면서 아래 3개 항목이 늘어남.
            // 2) RF Sensitivity Mode
            // 3) RF Range Mode
            // 4) RF Range(MOD) RX12

            string target_title = "";

            // EU Region
            if (myBt == BT_RESET_EU_CERTI_PARAMS)   //ok
            {

                // The title is read from the root's child at Title_idx, so the tree's first root
                // node must have at least Title_idx + 1 children.
                if ((3 == msi.Title_idx) || (4 == msi.Title_idx)) //F_PERF_NMRX_RX12, F_PERF_RANGE_MOD_RX12
                {
                    target_title = msi.Tree.Nodes[0].Nodes[msi.Title_idx].Text;
                    DialogResult result = MessageBox.Show("Are you sure to reset all parameters of\n[" + target_title + "]\nas a default?",
                                                "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (DialogResult.Yes == result)
                    {
                        // The same three backup values serve both EU titles.
                        msi.EU_CERTI_RX12_TARGET_POW = msi.EU_CERTI_RX12_TARGET_POW_BACKUP;
                        msi.EU_CERTI_RX12_TARGET_PER = msi.EU_CERTI_RX12_TARGET_PER_BACKUP;
                        msi.EU_CERTI_RX12_PACKET_NUM = msi.EU_CERTI_RX12_PACKET_NUM_BACKUP;

                        setup_eu_certi_test_params(msi.Title_idx);
                    }
                }
            }
            
            // AS Region
            else if (myBt == BT_RESET_AS_CERTI_PARAMS)   //ok
            {

                // All three AS titles share one set of RX12 power, PER and packet count values.
                if ((msi.Title_idx == 3) || (msi.Title_idx == 15) || (msi.Title_idx == 16)) //F_PERF_NMRX_RX12
                {
                    target_title = msi.Tree.Nodes[0].Nodes[msi.Title_idx].Text;
                    DialogResult result = MessageBox.Show("Are you sure to reset all parameters of\n[" + target_title + "]\nas a default?",
                                                "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (DialogResult.Yes == result)
                    {
                        msi.AS_CERTI_RX12_TARGET_POW = msi.AS_CERTI_RX12_TARGET_POW_BACKUP;
                        msi.AS_CERTI_RX12_TARGET_PER = msi.AS_CERTI_RX12_TARGET_PER_BACKUP;
                        msi.AS_CERTI_RX12_PACKET_NUM = msi.AS_CERTI_RX12_PACKET_NUM_BACKUP;
                        setup_as_certi_test_params(msi.Title_idx);
                        
                    }
                }
            }

            // KR Region
            else if (myBt == BT_RESET_KR_CERTI_PARAMS)   //ok
            {

                if ((msi.Title_idx == 17) || (msi.Title_idx == 18) || (msi.Title_idx == 19)) //F_PERF_NMRX_RX12
                {
                    target_title = msi.Tree.Nodes[0].Nodes[msi.Title_idx].Text;
                    DialogResult result = MessageBox.Show("Are you sure to reset all parameters of\n[" + target_title + "]\nas a default?",
                                                "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (DialogResult.Yes == result)
                    {
                        // Each KR title has its own values, restored entry by entry into the
                        // existing arrays, so those arrays must hold at least six entries for
                        // titles 17 and 18. The arrays themselves are kept, not replaced.
                        if (msi.Title_idx == 17) //F_PERF_NMRX_RX12
                        {
                            msi.SK_CERTI_17_TARGET_PER = msi.SK_CERTI_17_TARGET_PER_BACKUP;
                            msi.SK_CERTI_17_PACKET_NUM = msi.SK_CERTI_17_PACKET_NUM_BACKUP;
                            msi.SK_CERTI_17_TARGET_POW[0] = msi.SK_CERTI_17_TARGET_POW_BACKUP[0];
                            msi.SK_CERTI_17_TARGET_POW[1] = msi.SK_CERTI_17_TARGET_POW_BACKUP[1];
                            msi.SK_CERTI_17_TARGET_POW[2] = msi.SK_CERTI_17_TARGET_POW_BACKUP[2];
                            msi.SK_CERTI_17_TARGET_POW[3] = msi.SK_CERTI_17_TARGET_POW_BACKUP[3];
                            msi.SK_CERTI_17_TARGET_POW[4] = msi.SK_CERTI_17_TARGET_POW_BACKUP[4];
                            msi.SK_CERTI_17_TARGET_POW[5] = msi.SK_CERTI_17_TARGET_POW_BACKUP[5];
                            setup_sk_certi_test_params(msi.Title_idx);
                            
                        }
                        else if (msi.Title_idx == 18)
                        {
                            msi.SK_CERTI_18_TARGET_PER = msi.SKT_CERTI_18_TARGET_PER_BACKUP;
                            msi.SK_CERTI_18_PACKET_NUM = msi.SK_CERTI_18_PACKET_NUM_BACKUP;
                            msi.SK_CERTI_18_TARGET_POW[0] = msi.SK_CERTI_18_TARGET_POW_BACKUP[0];
                            msi.SK_CERTI_18_TARGET_POW[1] = msi.SK_CERTI_18_TARGET_POW_BACKUP[1];
                            msi.SK_CERTI_18_TARGET_POW[2] = msi.SK_CERTI_18_TARGET_POW_BACKUP[2];
                            msi.SK_CERTI_18_TARGET_POW[3] = msi.SK_CERTI_18_TARGET_POW_BACKUP[3];
                            msi.SK_CERTI_18_TARGET_POW[4] = msi.SK_CERTI_18_TARGET_POW_BACKUP[4];
                            msi.SK_CERTI_18_TARGET_POW[5] = msi.SK_CERTI_18_TARGET_POW_BACKUP[5];
                            setup_sk_certi_test_params(msi.Title_idx);
                            
                        }
                        else if (msi.Title_idx == 19)
                        {
                            // Title 19 restores eight min/max power pairs, so both live and backup
                            // arrays need at least eight entries.
                            msi.SK_CERTI_POW_MIN[0] = msi.SK_CERTI_POW_MIN_BACKUP[0];
                            msi.SK_CERTI_POW_MAX[0] = msi.SK_CERTI_POW_MAX_BACKUP[0];
                            msi.SK_CERTI_POW_MIN[1] = msi.SK_CERTI_POW_MIN_BACKUP[1];
                            msi.SK_CERTI_POW_MAX[1] = msi.SK_CERTI_POW_MAX_BACKUP[1];
                            msi.SK_CERTI_POW_MIN[2] = msi.SK_CERTI_POW_MIN_BACKUP[2];
                            msi.SK_CERTI_POW_MAX[2] = msi.SK_CERTI_POW_MAX_BACKUP[2];
                            msi.SK_CERTI_POW_MIN[3] = msi.SK_CERTI_POW_MIN_BACKUP[3];
                            msi.SK_CERTI_POW_MAX[3] = msi.SK_CERTI_POW_MAX_BACKUP[3];
                            msi.SK_CERTI_POW_MIN[4] = msi.SK_CERTI_POW_MIN_BACKUP[4];
                            msi.SK_CERTI_POW_MAX[4] = msi.SK_CERTI_POW_MAX_BACKUP[4];
                            msi.SK_CERTI_POW_MIN[5] = msi.SK_CERTI_POW_MIN_BACKUP[5];
                            msi.SK_CERTI_POW_MAX[5] = msi.SK_CERTI_POW_MAX_BACKUP[5];
                            msi.SK_CERTI_POW_MIN[6] = msi.SK_CERTI_POW_MIN_BACKUP[6];
                            msi.SK_CERTI_POW_MAX[6] = msi.SK_CERTI_POW_MAX_BACKUP[6];
                            msi.SK_CERTI_POW_MIN[7] = msi.SK_CERTI_POW_MIN_BACKUP[7];
                            msi.SK_CERTI_POW_MAX[7] = msi.SK_CERTI_POW_MAX_BACKUP[7];
                            setup_sk_certi_test_params(msi.Title_idx);
                              
                        }                    
                    }
                }
            }
        }

        private void BT_RESET_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            // Casting sender to Button means this handler may only be wired to buttons; any other
            // sender throws InvalidCastException.
            Button msg = (Button)sender;
            set_cert_params_as_default(msg);
        }

        private void PN_CLOSE_JSON_MON_Click(object sender, EventArgs e)
        {
            hide_panel(PN_JSON_MON);
            // Unchecking keeps the check box in step with the hidden panel; if it was checked this
            // raises its CheckedChanged event.
            CK_SHOW_GW_PKTS.Checked = false;
        }


        private void BT_RESET_FORM_SIZE_Click(object sender, EventArgs e)
        {
            // Restores a fixed 1366 x 800 window size regardless of screen size.
            this.Size = new System.Drawing.Size(1366, 800);
        }
        #region [RESIZE_CHART]
        
        private void PN_CW_INF_RESULT_Resize(object sender, EventArgs e)
        {
            // A hidden panel is not invalidated; a visible one is queued for a repaint at its new
            // size.
            if (((Panel)sender).Visible)
            {
                ((Panel)sender).Invalidate();
            }
        }

        private void PN_SENS_VS_POW_Resize(object sender, EventArgs e)
        {
            if (((Panel)sender).Visible)
            {
                ((Panel)sender).Invalidate();
            }
        }

        private void PN_PER_VS_FOFFSET_Resize(object sender, EventArgs e)
        {
            if (((Panel)sender).Visible)
            {
                ((Panel)sender).Invalidate();
            }
        }

        private void PN_PER_VS_POW_Resize(object sender, EventArgs e)
        {
            if (((Panel)sender).Visible)
            {
                ((Panel)sender).Invalidate();
            }
        }

        /// <summary>
        /// Finds the first match of targetString from the start of the text, then replaces
        /// everything from that point to the end, the target included, with newText. Example: text
        /// "AB==C", target "==", newText "X" gives "ABX". If there is no match the text is left
        /// unchanged and the box does not get focus. Otherwise the caret ends at the end of the
        /// text.
        /// </summary>
        public void UpdateTextAfterTarget(RichTextBox rtb, string targetString, string newText)
        {
            // Find the position of the target string
            int targetPosition = rtb.Find(targetString, 0, rtb.TextLength, RichTextBoxFinds.None);

            if (targetPosition != -1)
            {
                // Select from the target string to the end of the text
                rtb.SelectionStart = targetPosition;
                rtb.SelectionLength = rtb.TextLength - targetPosition;

                // Replace the selected text with the new text
                rtb.SelectedText = newText;

                // Reset the selection
                rtb.SelectionStart = rtb.TextLength;
                rtb.SelectionLength = 0;

                rtb.Focus();
            }
        }

        /// <summary>
        /// Top = SCROLL_SCALE * (outer height - inner height - 30) * Value / 100, computed in
        /// integers with the multiplication done first. Example: outer 400, inner 900, Value 50
        /// gives 2 * (-530) * 50 / 100 = -530. A negative Top lifts the taller inner panel so its
        /// lower part shows; Value 0 gives Top 0.
        /// </summary>
        private void VSCR_ADV_PARM_Scroll_t()
        {
            // Move the inner panel up based on scrollbar movement
            PN_ADV_PARM.Top = SCROLL_SCALE * (PN_ADV_PARM_EXT.Size.Height - PN_ADV_PARM.Size.Height - 30) * VSCR_ADV_PARM.Value / 100;

            if (LB_SCROL_POS.Visible)
            {
                // Debug readout shown only while the label is visible: top, outer height, inner
                // height, scroll value, scroll bar Y and a bar height, separated by '/'.
                LB_SCROL_POS.Text = "top=" + PN_ADV_PARM.Top.ToString() + "/" + PN_ADV_PARM_EXT.Size.Height.ToString() + "/"
                            + PN_ADV_PARM.Size.Height.ToString() + "/" + VSCR_ADV_PARM.Value.ToString() + "/"
                            + VSCR_ADV_PARM.Location.Y.ToString() + "/" + VSCR_ADV_CH_INFO.Size.Height.ToString();
            }
        }

        private void VSCR_ADV_CH_INFO_Scroll_t()
        {
            // Move the inner panel up based on scrollbar movement
            PN_ADV_CH.Top = SCROLL_SCALE * (PN_CH_PARM_EXT.Size.Height - PN_ADV_CH.Size.Height - 30) * VSCR_ADV_CH_INFO.Value / 100;

            if (LB_SCROL_POS.Visible)
            {
                LB_SCROL_POS.Text = "top=" + PN_ADV_CH.Top.ToString() + "/" + PN_CH_PARM_EXT.Size.Height.ToString() + "/"
                            + PN_ADV_CH.Size.Height.ToString() + "/" + VSCR_ADV_CH_INFO.Value.ToString() + "/"
                            + VSCR_ADV_CH_INFO.Location.Y.ToString() + "/" + VSCR_ADV_CH_INFO.Size.Height.ToString();
            }
        }

        private void VSCR_NST_PROT_Scroll_t()
        {

            // Unlike the other two panels, this uses the scroll bar's height with no 30-pixel
            // margin. Example: bar 300, inner 500, Value 100 gives 2 * (-200) * 100 / 100 = -400.
            PN_NST_PROT_INN.Top = SCROLL_SCALE * (VSCR_NST_PROT.Size.Height - PN_NST_PROT_INN.Size.Height) * VSCR_NST_PROT.Value / 100;
        }

        private void VSCR_ADV_PARM_Scroll(object sender, ScrollEventArgs e)
        {
            VSCR_ADV_PARM_Scroll_t();
        }

        private void VSCR_ADV_CH_INFO_Scroll(object sender, ScrollEventArgs e)
        {
            VSCR_ADV_CH_INFO_Scroll_t();
        }

        private void VSCR_NST_PROT_Scroll(object sender, ScrollEventArgs e)
        {
            VSCR_NST_PROT_Scroll_t();
        }

        /// <summary>
        /// Turns a wheel movement into scroll bar steps and moves the matching panel. It calls the
        /// matching _t method directly because setting Value in code does not raise the bar's
        /// Scroll event. Nothing happens while the bar is hidden.
        /// </summary>
        private void scroll_parameter_window(VScrollBar myScr, MouseEventArgs e)
        {
            int reqStep = 100;                       // Scroll bar stepping

            if (myScr.Visible)
            {
                // Integer division: a standard notch of 120 gives 1 step, -240 gives -2, and a
                // small delta such as 60 gives 0, so it does not move the bar.
                int mv = e.Delta / reqStep;


                // Wheel up gives a positive delta and lowers Value, which moves the panel back
                // toward the top.
                int aa = myScr.Value - mv;

                // Clamped to 0..100 because Value throws when set outside the bar's range; this
                // assumes Minimum 0 and Maximum of at least 100.
                myScr.Value = aa < 0 ? 0 : aa > 100 ? 100 : aa;

                if (VSCR_ADV_PARM == myScr)
                {
                    VSCR_ADV_PARM_Scroll_t();
                }

                if (VSCR_NST_PROT == myScr)
                {
                    VSCR_NST_PROT_Scroll_t();
                }

                if (VSCR_ADV_CH_INFO == myScr)
                {
                    VSCR_ADV_CH_INFO_Scroll_t();
                }
            }
        }

        private void MY_VSCR_SIG_PROT_MouseWheel(object sender, MouseEventArgs e)
        {
            scroll_parameter_window(VSCR_ADV_PARM, e);
        }

        private void MY_VSCR_SIG_RF_MouseWheel(object sender, MouseEventArgs e)
        {
            scroll_parameter_window(VSCR_ADV_CH_INFO, e);
        }

        private void MY_VSCR_NST_PROT_MouseWheel(object sender, MouseEventArgs e)
        {
            scroll_parameter_window(VSCR_NST_PROT, e);
        }

        private void PN_SNR_VS_POW_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click re-centres all three splitters: the outer one by height, the two inner
            // ones by width.
            SPT_GWT_SNR_PANEL.SplitterDistance = SPT_GWT_SNR_PANEL.Height / 2;
            SPT_GWT_SNR.SplitterDistance = SPT_GWT_SNR.Width / 2;
            SPT_GWT_RSSI.SplitterDistance = SPT_GWT_RSSI.Width / 2;
        }

        private void MY_NONE_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;  // Do nothing to mouse event
        }

        #endregion // [RESIZE_CHART]

        private void BT_CERTI_FUOTA_ALL_EXT_Click(object sender, EventArgs e)
        {
                // Passes the clicked button and the FUOTA test case tree to set_expand_cert_items.
                set_expand_cert_items((Button)sender, TREE_CERTI_FT_TC);
        }

        #region [TIMER]
        /// <summary>
        /// In timer mode each tick polls the instrument once, and a result is logged only when the
        /// state moves from BUSY or WAIT_REPORT to PASS, FAIL or TIME_OUT. Elapsed time is measured
        /// from the last IDLE reply. The logged row holds sequence number, elapsed time, serial,
        /// power, PER and verdict. Outside timer mode each tick calls run_mfg_thread instead.
        /// </summary>
        private void timer_mfg_logging_Tick(object sender, EventArgs e)
        {
            string s_response, s1, s2;
            int _proceedFlag;

            if (RUN_MFG_WITH_TIMER)
            {
                // gMfgMsgRead_Busy_Flag is 1 while this tick talks to the instrument and back to 0
                // at the end of the polling path.
                rwc.gMfgMsgRead_Busy_Flag = 1;

                _proceedFlag = 0;

                s_response = "";
                s1 = "";
                s2 = "";

                // Compares the states from the previous tick, since gPrvMfgState is updated only
                // after this check; the flow image is not repainted while a command is being
                // transmitted.
                if ((rwc.gPrvMfgState != rwc.gCurrMfgState) && (rmt.gTrasmitting_cmd == 0))
                {
                    PN_MFG_FLOW_IMG_TRANSP.Invalidate();
                }

                // Saving the old state before the new status is read lets the transition test
                // below compare this tick with the one before.
                rwc.gPrvMfgState = rwc.gCurrMfgState;


                get_rx_gain_stat();

                #region Mfg_ctrl
                get_and_show_logging_msg();                                              // To show the foll at out of MFG. operation by forcing exception

                s_response = rmt.query_remote_cmd(rmt.lora_read_nst_mfg_status);

                // Order matters because matching is by substring: STOP is tested first,
                // WAIT_REPORT before PASS, and TIME_OUT after PASS and FAIL. Any other reply, the
                // empty string included, maps to MFG_DUMMY.
                if (s_response.Contains("STOP"))
                {
                    set_mfg_run_params(nst.MFG_STOP, 0, 0);
                }
                else if (s_response.Contains("IDLE"))
                {
                    set_mfg_run_params(nst.MFG_IDLE, 0, 0);
                    // Every IDLE reply resets the start time, so the elapsed time counts from the
                    // last idle poll before the run.
                    rwc.gMfgEst_time = Environment.TickCount;
                }
                else if (s_response.Contains("BUSY"))
                {
                    set_mfg_run_params(nst.MFG_BUSY, 1, -1);
                }
                else if (s_response.Contains("WAIT_REPORT"))
                {
                    set_mfg_run_params(nst.MFG_WAIT_R, 1, -1);
                    // WAIT_REPORT also triggers a state check on every tick it is seen, not only
                    // when a result is logged.
                    mfg_state_validate();
                }
                else if (s_response.Contains("PASS"))
                {
                    set_mfg_run_params(nst.MFG_PASS, 0, 0);
                }
                else if (s_response.Contains("FAIL"))
                {
                    set_mfg_run_params(nst.MFG_FAIL, 0, 0);
                }
                else if (s_response.Contains("TIME_OUT"))
                {
                    set_mfg_run_params(nst.MFG_TO, 0, 0);
                }
                else
                {
                    set_mfg_run_params(nst.MFG_DUMMY, 0, 0);
                }

                if (((rwc.gPrvMfgState == nst.MFG_BUSY) && (rwc.gCurrMfgState == nst.MFG_PASS)) ||
                    ((rwc.gPrvMfgState == nst.MFG_BUSY) && (rwc.gCurrMfgState == nst.MFG_FAIL)) ||
                    ((rwc.gPrvMfgState == nst.MFG_BUSY) && (rwc.gCurrMfgState == nst.MFG_TO)) ||
                    ((rwc.gPrvMfgState == nst.MFG_WAIT_R) && (rwc.gCurrMfgState == nst.MFG_PASS)) ||
                    ((rwc.gPrvMfgState == nst.MFG_WAIT_R) && (rwc.gCurrMfgState == nst.MFG_FAIL)) ||
                    ((rwc.gPrvMfgState == nst.MFG_WAIT_R) && (rwc.gCurrMfgState == nst.MFG_TO))
                )
                {
                    _proceedFlag = 1;
                }
                else
                {
                    _proceedFlag = 0;
                }

                if (_proceedFlag == 1)
                {
                    // Turns the stored start tick into elapsed milliseconds. Example: IDLE seen at
                    // 10000 and result at 13500 give "3500 ms".
                    rwc.gMfgEst_time = Environment.TickCount - rwc.gMfgEst_time;
                    string temp_est_time = rwc.gMfgEst_time.ToString() + " ms";

                    double powRes = 0.0, perRes = 0.0;
                    _proceedFlag = 0;
                    string serNum = "";

                    s1 = rmt.query_remote_cmd(rmt.lora_read_nst_mfg_pow);
                    s2 = rmt.query_remote_cmd(rmt.lora_read_nst_mfg_per);

                    // An empty reply leaves the value at 0.0. A non-numeric reply makes
                    // double.Parse throw, and that is not caught in this method. Example: "-12.5"
                    // with gSepChar "," becomes "-12,5" for a comma culture.
                    if (s1.Length > 0)
                    {
                        powRes = double.Parse(s1.Replace(".", gSepChar));
                    }

                    if (s2.Length > 0)
                    {
                        perRes = double.Parse(s2.Replace(".", gSepChar));
                    }


                    // Get serial number
                    serNum = rmt.query_remote_cmd("READ:NST:MFG:DUT_INFO?",30000);

                    // Time-out rows show "---" for power and PER and a fixed "TIME OUT" verdict;
                    // other rows show the raw power, PER and status replies.
                    if (rwc.gCurrMfgState == nst.MFG_TO)
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "SEQ" + rwc.gMfgSeqNum.ToString() + " - Measuring time out\n\n");
                        object[] rowData = new object[6] { rwc.gMfgSeqNum.ToString(), temp_est_time, serNum, "---", "---", "TIME OUT" };

                        // Columns are, in order: sequence number, elapsed time, serial, power, PER
                        // and verdict. The grid then scrolls so the new row is visible.
                        DGRID_MFG.Rows.Add(rowData);
                        int lastRow = DGRID_MFG.Rows.Count - 1;
                        DGRID_MFG.FirstDisplayedScrollingRowIndex = lastRow;

                        // Adds the same row once more when the sequence number is beyond the last
                        // row index. Example: seq 5 with 3 rows becomes 4 rows after the first
                        // add; since 5 > 3, a fifth row is added.
                        if (rwc.gMfgSeqNum > DGRID_MFG.Rows.Count - 1)
                        {
                            DGRID_MFG.Rows.Add(rowData);
                            lastRow = DGRID_MFG.Rows.Count - 1;
                            DGRID_MFG.FirstDisplayedScrollingRowIndex = lastRow;
                        }

                    }
                    else
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "SEQ" + rwc.gMfgSeqNum.ToString() + " - Measuring Done\n\n");

                        object[] rowData = new object[6] { rwc.gMfgSeqNum.ToString(), temp_est_time, serNum, s1, s2, s_response };

                        DGRID_MFG.Rows.Add(rowData);
                        int lastRow = DGRID_MFG.Rows.Count - 1;
                        DGRID_MFG.FirstDisplayedScrollingRowIndex = lastRow;

                        if (rwc.gMfgSeqNum > DGRID_MFG.Rows.Count - 1)
                        {
                            DGRID_MFG.Rows.Add(rowData);
                            lastRow = DGRID_MFG.Rows.Count - 1;
                            DGRID_MFG.FirstDisplayedScrollingRowIndex = lastRow;
                        }
                    }

                    // The row is picked by sequence number, so the grid must hold more than
                    // gMfgSeqNum rows or this indexer throws.
                    DataGridViewRow currentRow = DGRID_MFG.Rows[rwc.gMfgSeqNum];
                    // Verdict cell: PASS is blue on white and FAIL white on red. Only a reply
                    // exactly equal to "TIME_OUT" gets red on white; any other reply keeps the
                    // default style.
                    if (s_response.Contains("PASS"))
                    {
                        currentRow.Cells[nst.MFG_VRD_POS].Style.BackColor = Color.White;
                        currentRow.Cells[nst.MFG_VRD_POS].Style.ForeColor = Color.Blue;
                    }
                    else if (s_response.Contains("FAIL"))
                    {
                        currentRow.Cells[nst.MFG_VRD_POS].Style.BackColor = Color.Red;
                        currentRow.Cells[nst.MFG_VRD_POS].Style.ForeColor = Color.White;
                    }
                    else if (s_response.Equals("TIME_OUT"))
                    {
                        currentRow.Cells[nst.MFG_VRD_POS].Style.BackColor = Color.White;
                        currentRow.Cells[nst.MFG_VRD_POS].Style.ForeColor = Color.Red;
                    }
                    
                    // Power passes when it lies within the inclusive range DCRI..UCRI. Example:
                    // -3.2 with limits -5 and 0 is blue. This colouring also runs for time-out
                    // rows, using the parsed values even though those cells show "---".
                    if ((powRes >= (double)NUM_MFG_POW_DCRI.Value) && (powRes <= (double)NUM_MFG_POW_UCRI.Value))
                    {
                        currentRow.Cells[nst.MFG_POW_POS].Style.ForeColor = Color.Blue;
                    }
                    else
                    {
                        currentRow.Cells[nst.MFG_POW_POS].Style.ForeColor = Color.Red;
                    }

                    // PER passes when it is at most the PER limit; equal to the limit counts as a
                    // pass.
                    if (perRes <= (double)NUM_MFG_PER_CRI.Value)
                    {
                        currentRow.Cells[nst.MFG_PER_POS].Style.ForeColor = Color.Blue;
                    }
                    else
                    {
                        currentRow.Cells[nst.MFG_PER_POS].Style.ForeColor = Color.Red;
                    }

                    mfg_state_validate();

                    // Advancing the sequence number makes the next logged result target the next
                    // row.
                    rwc.gMfgSeqNum++;
                }

                rwc.gMfgMsgRead_Busy_Flag = 0;
            }

            #endregion //[Mfg_ctrl] 
            else
            {
                // With timer polling off, each tick calls run_mfg_thread instead.
                run_mfg_thread();
            }
        }
        #endregion //[TIMER]
        

        /// <summary>
        /// Draws a rounded rectangle outline with a 2-pixel red pen, using four edges shortened by
        /// r at both ends and four quarter arcs in 2r boxes. The arcs run 180-270 at top-left,
        /// 270-360 at top-right, 0-90 at bottom-right and 90-180 at bottom-left. Example: x=0, y=0,
        /// width=100, height=50, r=10 gives a top edge from 10 to 90 and a top-left arc in the box
        /// (0,0,20,20). For the straight parts to have non-negative length, r must be at most half
        /// of the smaller side.
        /// </summary>
        private void draw_round_rect(Graphics g, int x, int y, int width, int height, int r)
        {
            Pen blackPen = new Pen(Color.Red);
            blackPen.Width = 2f;
            g.DrawLine(blackPen, x + r, y, (x - r + width), y);
            g.DrawArc(blackPen, x, y, 2 * r, 2 * r, 180, 90);
            g.DrawLine(blackPen, x + r, y + height, (x - r + width), y + height);
            g.DrawArc(blackPen, x + width - r - r, y, 2 * r, 2 * r, 270, 90);
            g.DrawLine(blackPen, x, y + r, x, y + height - r);
            g.DrawArc(blackPen, x + width - r - r, y + height - r - r, 2 * r, 2 * r, 0, 90);
            g.DrawLine(blackPen, x + width, y + r, x + width, y + height - r);
            g.DrawArc(blackPen, x, y + height - r - r, 2 * r, 2 * r, 90, 90);
        }
    }
}
