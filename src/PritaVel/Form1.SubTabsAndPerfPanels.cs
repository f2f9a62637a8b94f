/*
 * Switches the utility and link sub-tabs of the main form and arranges the performance-test
 * panels. When the utility sub-tab changes, set_util_menu_ato_sub moves the shared panels into the
 * selected tab and reloads their values from memory. The moved panels are the non-signal protocol
 * panel and the FUOTA configuration group. It then fills the report area: a summary table for the
 * certification tab, or, for the RWC tab, the FUOTA report shown as HTML in the embedded browser
 * or as rich text copied from the saved RTF file. The performance-tab methods read the device
 * type, class and instrument model from label text, then move panels between on-screen and
 * negative, off-screen coordinates so only the selected test's chart and parameter box stays in
 * view. Chart repaints are skipped while rmt.gTrasmitting_cmd is nonzero.
 */
using Newtonsoft.Json.Linq;
using PritaVel.Properties;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using static PritaVel.Form1;

namespace PritaVel
{
    public partial class Form1 : Form
    {

        #region TAB_UTIL_SUB.selectedIndexChanged

        /// <summary>
        /// Does nothing unless rwc.gAtest_flag is 0. It sets rwc.gChangingMainMenuFlag to 1 for the
        /// whole rebuild and back to 0 at the end, so code reading that flag can see a tab change
        /// in progress. A WinForms control has only one parent, so adding PN_NST_PROT_EXT or
        /// GRB_FUOTA_CONFIG to a tab takes it out of the tab that held it before.
        /// </summary>
        private void set_util_menu_ato_sub()
        {
            close_my_popup();

            if (rwc.gAtest_flag == 0)
            {
                rwc.gChangingMainMenuFlag = 1;
                set_cmd_2_dut_certi_visible();


                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                {
                    // MFG and NST share this one panel, so it is moved into whichever of the two
                    // is selected and then refilled from the stored values.
                    TAB_UTIL_MFG.Controls.Add(PN_NST_PROT_EXT);
                    set_nst_trx();
                    set_nst_values_from_mem();
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                {
                    TAB_UTIL_NST.Controls.Add(PN_NST_PROT_EXT);
                    set_nst_trx();
                    set_nst_values_from_mem();

                    // Only the NST tab clears the log; the counter then shows the line count of
                    // the empty log.
                    RTB_LOG.Clear();
                    LB_LOG_LINE_NUM.Text = "LN=" + RTB_LOG.Lines.Length.ToString();


                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                {
                    // Here the group is anchored to the bottom, so it keeps its distance from the
                    // bottom edge on resize. It starts 3 pixels below the test-case tree: a tree
                    // at Y=40 with height 300 puts the group at Y=343.
                    GRB_FUOTA_CONFIG.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                    TAB_UTIL_FUOTA_CERT.Controls.Add(GRB_FUOTA_CONFIG);

                    GRB_FUOTA_CONFIG.Location = new Point(14, TREE_CERTI_FT_TC.Location.Y + TREE_CERTI_FT_TC.Size.Height + 3);

                    if (myCertFt != null)
                    {
                        // The parameter text follows the tree item stored in
                        // perf.gFuotaCerti_Title_idx and perf.gFuotaCerti_NodeIndex. When myCertFt
                        // is null this step is skipped, but the stored values are still loaded.
                        setup_fuota_certi_test_params_text(get_fuota_item_idx(perf.gFuotaCerti_Title_idx, perf.gFuotaCerti_NodeIndex));
                    }
                    set_fuota_params_from_mem();


                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
                {
                    // On the RWC tab the same group is anchored to the top at a fixed (14, 35). It
                    // always shows the FUOTA_CERTI_05_01 parameters, and its title is overwritten.
                    GRB_FUOTA_CONFIG.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                    TAB_UTIL_FUOTA_DORRIBEX.Controls.Add(GRB_FUOTA_CONFIG);
                    GRB_FUOTA_CONFIG.Location = new Point(14, 35);

                    if (myCertFt != null)
                    {
                        setup_fuota_certi_test_params_text(myCertFt.FUOTA_CERTI_05_01);
                    }
                    else
                    {
                        // Unlike the certification tab, a null myCertFt here is reported in a
                        // message box, and loading then continues.
                        MessageBox.Show("myCertFt is null");
                    }

                    GRB_FUOTA_CONFIG.Text = "FUOTA PARAMETERS";
                    set_fuota_params_from_mem();
                }

                set_util_sel_sub_color();
                show_current_work((int)perf.PE_WIN_IDX.TAB_UTIL_IDX);

                // This second pass runs after the colour and work-area updates and fills the
                // report area of the two FUOTA tabs.
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                {
                    RTB_TMP.Clear();

                    create_cert_summary_table(CERTI_ENUM_FUOTA, richTextBox1);


                    // windows clipboard 
                    try
                    {
                        // Clipboard.Clear throws when the clipboard cannot be opened, for example
                        // while another process holds it; the empty catch lets the tab switch
                        // finish anyway.
                        Clipboard.Clear();
                    }
                    catch { }

                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX) //FUOTA_REPORT_WIN
                {
                    richTextBox1.Clear();

                    // Any exception from either report path is swallowed, so an absent or
                    // unreadable report leaves richTextBox1 empty and the tab change still
                    // completes.
                    try
                    {
                        // rwc.report_using_html picks the renderer. For HTML the browser control
                        // is raised above the text box; otherwise it is sent behind richTextBox1,
                        // which receives the RTF copy.
                        if (rwc.report_using_html)
                        {
                            RptChrome.BringToFront();
                            show_fuota_rwc_result_as_html();
                        }
                        else
                        {
                            RptChrome.SendToBack();
                            read_file_copy_rtb(FUOTA_RWC_REPORT_STR(), richTextBox1);
                        }
                    } catch
                    {
                    }
                }


                // A pending NST parameter change is flagged by turning the sync button green; this
                // method never sets it back to another colour.
                if (rwc.gChangedNstParmas_Flag == 1)
                    BT_SYNC_NST.BackColor = Color.PaleGreen;

                rwc.gChangingMainMenuFlag = 0;

                set_log_viewer();
            } // gAtest_flag == 0)
        }
        /// <summary>
        /// Builds one HTML page from the page start, CSS, a heading, the FUOTA RWC report body, a
        /// script block and the page end. In report mode (rwc.gGenReport == 1) the page is written
        /// to saveFileDialog1.FileName, which is set elsewhere and never prompted for here, and
        /// then opened through the shell. Otherwise it goes to fuota_report.html in dir_temp and is
        /// loaded into the browser. The method returns at once unless both the utility main tab and
        /// the FUOTA RWC sub-tab are selected, so a call from elsewhere cannot draw over another
        /// screen.
        /// </summary>
        private void show_fuota_rwc_result_as_html()
        {
            if ((TAB_MAIN_MENU.SelectedTab != TAB_UTIL) || (TAB_UTIL_SUB.SelectedTab != TAB_UTIL_FUOTA_DORRIBEX)) return;
            popup_wait_win_report();
            myDebug_msg("show_fuota_rwc_result_as_html() start");

            string savePath = Path.GetDirectoryName(Application.ExecutablePath);
            string htmlCode = Path.Combine(savePath, "jquery-3.6.0.min.js");
            string dummyhtml = Path.Combine(dir_temp, "dummy.html");
            StringBuilder sb = new StringBuilder();
            string newLine = System.Environment.NewLine;
            string hStr = "";

            if (rwc.gGenReport == 1)
                hStr = "LoRaWAN FUOTA Test Report";
            else
                hStr = "LoRaWAN FUOTA Test Result";
            string b = "";


            RptChrome.Visible = true;

            // Passed to convert_cert_test_item_rtf_to_html as its item-number argument; the single
            // call below receives 10.
            int iHtmlItemCount = 10;
            sb.Append(get_html_body_start(htmlCode));
            sb.Append(get_report_css_html());
            sb.Append("<h2 style=\"color:navy; text-align:center; font-family:calibri;\"> " + hStr + "</h2>" + newLine);
            // Report mode inserts a header image referenced by its full path in the program
            // folder.
            if (rwc.gGenReport == 1)
            {
                var reportImg = Path.Combine(savePath, "report_header.png");

                sb.Append("<div><img src =\"" + reportImg + "\" class=\"center\" id=\"img_report_header\"></div>" + newLine);
            }

            sb.Append("<div>" + newLine);
            try
            {
                RTB_TMP.Clear();
                // A saved HTML copy of the report is preferred. The RTF path with ".rtf" replaced
                // by ".html" is read as it is when present, so report.rtf looks for report.html.
                // Otherwise the RTF is converted and the result is written to that .html path, so
                // later calls skip the conversion.
                var htmlReport = FUOTA_RWC_REPORT_STR().Replace(".rtf", ".html");
                if (File.Exists(htmlReport))
                    sb.Append(File.ReadAllText(htmlReport));
                else if (File.Exists(FUOTA_RWC_REPORT_STR()))
                {
                    RTB_TMP.LoadFile(FUOTA_RWC_REPORT_STR(), RichTextBoxStreamType.RichText);
                    // An RTF file that loads with no text is treated like an absent file and shown
                    // as Not Tested.
                    if (RTB_TMP.Text.Length > 0)
                    {
                        b = convert_cert_test_item_rtf_to_html(iHtmlItemCount++, RTB_TMP);
                        sb.Append(b);

                        // create report and save file to html
                        using (StreamWriter outputFile = new StreamWriter(htmlReport))
                            outputFile.WriteLine(b);
                    }
                    else
                        sb.Append("<h4 style=\"color:gray; font-family:calibri\" >&nbsp;&nbsp;&nbsp;&nbsp; Not Tested </h4>" + newLine);
                }
                else
                    sb.Append("<h4 style=\"color:gray; font-family:calibri\" >&nbsp;&nbsp;&nbsp;&nbsp; Not Tested </h4>" + newLine);
            }
            catch
            {

            }
            // The closing tags, script and page end are appended even when reading the report
            // failed, so the page is always complete.
            sb.Append("</div>" + newLine);


            sb.Append(get_html_perf_report_func_js() + newLine);
            sb.Append(get_html_body_end());

            if (rwc.gGenReport == 1)
            {
                // create report and save file to html
                try
                {
                    using (StreamWriter outputFile = new StreamWriter(saveFileDialog1.FileName))
                        outputFile.WriteLine(sb.ToString());
                }
                catch
                {
                    remov_wait_win();
                    throw;
                }

                myDebug_msg("show_fuota_rwc_result_as_html() end\n");
                try
                {
                    // Process.Start on an .html path opens it with the program the shell
                    // associates with that extension. Any failure is shown with the full exception
                    // text.
                    System.Diagnostics.Process.Start(saveFileDialog1.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("show_fuota_rwc_result_as_html error\n" + ex.ToString());
                }
            }
            else
            {
                // Preview mode overwrites the same fuota_report.html in dir_temp on every call,
                // then raises the browser and loads that file.
                dummyhtml = Path.Combine(dir_temp, "fuota_report.html");
                try
                {
                    using (StreamWriter outputFile = new StreamWriter(dummyhtml))
                        outputFile.WriteLine(sb.ToString());
                    RptChrome.Visible = true;
                    RptChrome.BringToFront();
                    ChromeLoadFile(dummyhtml);
                }
                catch
                {

                }
            }

            remov_wait_win();
        }
        /// <summary>
        /// Loads the RTF file into the scratch box RTB_TMP and then copies it into myRtb through
        /// copy_rtf_to_rtf. Returns 0 on success, or -1 after logging the exception. If the load
        /// fails, myRtb is left untouched. RTB_TMP is also cleared and reused by the FUOTA HTML
        /// builder and the certification branch, so its contents last only until the next of these
        /// calls.
        /// </summary>
        private int read_file_copy_rtb(string fname, RichTextBox myRtb)
        {
            try
            {
                RTB_TMP.Clear();
                // RTB_TMP contains origin FUOTA REPORT
                RTB_TMP.LoadFile(fname, RichTextBoxStreamType.RichText);

                // deep color copy 
                copy_rtf_to_rtf(RTB_TMP, myRtb);

                return 0;
            }
            catch (Exception ex)
            {
                myDebug_msg("read_file_copy_rtb()\n" + ex.ToString());
                return -1;
            }
        }
        /// <summary>
        /// Link-tab counterpart of set_util_menu_ato_sub. It clears the log through SetText and
        /// resets the line counter, but skips the rwc.gAtest_flag check and the menu-changing flag.
        /// </summary>
        private void set_link_menu_ato_sub()
        {
            close_my_popup();

            SetText(RTB_LOG, "");
            SetText(LB_LOG_LINE_NUM, "LN=" + RTB_LOG.Lines.Length.ToString());

            set_cmd_2_dut_certi_visible();

            show_current_work((int)perf.PE_WIN_IDX.TAB_LINK_IDX);
            set_log_viewer();
        }

        /// <summary>
        /// The three show_perf_*_chart methods keep exactly one of the PER, TX power and clock
        /// panels at X=8. The other two are parked at X=-500, past the left edge, all on row
        /// perf.PERF_TEST_ITEM_BOX_POS_Y.
        /// </summary>
        private void show_perf_per_chart()
        {
            rwc.Dlg_Location(PN_PERF_PER_RX, new Point(8, perf.PERF_TEST_ITEM_BOX_POS_Y));
            rwc.Dlg_Location(PN_PERF_TX_POWER, new Point(-500, perf.PERF_TEST_ITEM_BOX_POS_Y));
            rwc.Dlg_Location(PN_PERF_CLK_IMM, new Point(-500, perf.PERF_TEST_ITEM_BOX_POS_Y));
        }

        private void show_perf_pow_chart()
        {
            rwc.Dlg_Location(PN_PERF_PER_RX, new Point(-500, perf.PERF_TEST_ITEM_BOX_POS_Y));
            rwc.Dlg_Location(PN_PERF_TX_POWER, new Point(8, perf.PERF_TEST_ITEM_BOX_POS_Y));
            rwc.Dlg_Location(PN_PERF_CLK_IMM, new Point(-500, perf.PERF_TEST_ITEM_BOX_POS_Y));
        }

        private void show_perf_clk_chart()
        {
            rwc.Dlg_Location(PN_PERF_PER_RX, new Point(-500, perf.PERF_TEST_ITEM_BOX_POS_Y));
            rwc.Dlg_Location(PN_PERF_TX_POWER, new Point(-500, perf.PERF_TEST_ITEM_BOX_POS_Y));
            rwc.Dlg_Location(PN_PERF_CLK_IMM, new Point(8, perf.PERF_TEST_ITEM_BOX_POS_Y));
        }

        /// <summary>
        /// Moves the single channel-mask panel into the parameter panel of the test in
        /// perf.gPerfTestReportSel and reloads its boxes from that test's own stored mask. PER and
        /// clock both use PN_PERF_PER_SUB_PARAM at (11, 67); power uses PN_PERF_POW_SUB_PARAM at
        /// (11, 0). For any other selection the panel stays where it was.
        /// </summary>
        private void move_ch_mask_loc()
        {
            if ((perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1) || (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2))
            {
                rwc.Dlg_Attach(PN_PERF_PER_SUB_PARAM, PN_CH_MASK_CK);
                rwc.Dlg_Location(PN_CH_MASK_CK, new Point(11, 67));
                change_target_mask_ck(perf.gPERF_PER_ED_TARGET_MASK_VAL);
            }
            else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
            {
                rwc.Dlg_Attach(PN_PERF_POW_SUB_PARAM, PN_CH_MASK_CK);
                rwc.Dlg_Location(PN_CH_MASK_CK, new Point(11, 0));
                change_target_mask_ck(perf.gPERF_POW_ED_TARGET_MASK_VAL);
            }
            else if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
            {
                rwc.Dlg_Attach(PN_PERF_PER_SUB_PARAM, PN_CH_MASK_CK);
                rwc.Dlg_Location(PN_CH_MASK_CK, new Point(11, 67));
                change_target_mask_ck(perf.gPERF_CLK_ED_TARGET_MASK_VAL);
            }

            // The mask-frequency button is visible only for an END DEVICE on the RX1 PER test.
            rwc.Dlg_Visible(BT_TARGET_CH_MASK_FREQ, ((GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) && (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)) ? true : false);

            show_ch_mask_and_rx2_freq_vis_in_perftab();
        }

        /// <summary>
        /// Calls move_ch_mask_loc first, which reads perf.gPerfTestReportSel rather than parm_win.
        /// Every caller in this file passes the value that variable already holds, so the mask
        /// lands in the box being shown. The chart and parameter group for parm_win then move to
        /// the show X, and the other two to the hide X.
        /// </summary>
        private void perf_sel_perf_params_window(int parm_win)
        {
            move_ch_mask_loc();
            if ((parm_win == perf.TEST_PERF_PER_RX1) || (parm_win == perf.TEST_PERF_PER_RX2))
            {
                show_perf_per_chart();

                rwc.Dlg_Location(GRB_PERF_PER_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_SHOW, POS_Y_PERF_TEST_PARAMS_PN));
                rwc.Dlg_Location(GRB_PERF_POW_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_HIDE, POS_Y_PERF_TEST_PARAMS_PN));
                rwc.Dlg_Location(GRB_PERF_CLK_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_HIDE, POS_Y_PERF_TEST_PARAMS_PN));

                // PN_PERF_PER_SUB_PARAM is shared by the PER and clock groups, so it is moved into
                // whichever of the two is shown. The power case leaves it where it is.
                GRB_PERF_PER_TEST_PARAM.Controls.Add(PN_PERF_PER_SUB_PARAM);
            }
            else if (parm_win == perf.TEST_PERF_POWER)
            {
                show_perf_pow_chart();
                rwc.Dlg_Location(GRB_PERF_PER_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_HIDE, POS_Y_PERF_TEST_PARAMS_PN));
                rwc.Dlg_Location(GRB_PERF_POW_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_SHOW, POS_Y_PERF_TEST_PARAMS_PN));
                rwc.Dlg_Location(GRB_PERF_CLK_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_HIDE, POS_Y_PERF_TEST_PARAMS_PN));
            }
            else if (parm_win == perf.TEST_PERF_ED_CLK)
            {
                show_perf_clk_chart();
                rwc.Dlg_Location(GRB_PERF_PER_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_HIDE, POS_Y_PERF_TEST_PARAMS_PN));
                rwc.Dlg_Location(GRB_PERF_POW_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_HIDE, POS_Y_PERF_TEST_PARAMS_PN));
                rwc.Dlg_Location(GRB_PERF_CLK_TEST_PARAM, new Point(POS_X_PERF_TEST_PARAMS_PN_SHOW, POS_Y_PERF_TEST_PARAMS_PN));

                GRB_PERF_CLK_TEST_PARAM.Controls.Add(PN_PERF_PER_SUB_PARAM);
            }
        }

        /// <summary>
        /// Lays out the performance tab from the texts of LB_CFG_DUT_TYPE and LB_CFG_CLASS.
        /// Substring tests pick the case in order: a type containing END is handled as an end
        /// device, then GATEWAY, then NON-SIGNAL. A type matching none only gets the two default
        /// labels and the common tail at the end.
        /// </summary>
        private void setup_test_item_vis_ato_class_n_mode_in_perftab()
        {
            // Defaults set on every call and overwritten below per device type or class.
            SetText(LB_PERF_SENS_RX1, "PER USING RX1 WINDOW");
            SetText(LB_PERF_TPOW_00, "TXPower0");
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                rwc.Dlg_Visible(PN_PERF_RX2_TEST, true);

                // The signalling log header moves into view at Y=36 and the non-signal header is
                // parked at Y=-100. DarkRed marks an end device, as Blue marks a gateway below.
                rwc.Dlg_Location(PN_LINK_LOG_SIG_HEAD, new Point(0, 36));
                rwc.Dlg_Location(PN_LINK_LOG_NS_HEAD, new Point(0, -100));
                PN_LINK_LOG_SIG_HEAD.BackColor = Color.DarkRed;



                rwc.Dlg_Enable(CB_PERF_TXPOW_SCENARIO, true);

                set_perf_per_parambox_title();

                // Class B and C devices get no RX2, TX-power or scenario selectors. The TX-power
                // selector is still moved to the RX2 selector's spot, and only the PER chart is
                // shown.
                if (GetText(LB_CFG_CLASS).Contains("Class B") || GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    rwc.Dlg_Visible(PN_PERF_RX2_TEST, false);
                    rwc.Dlg_Visible(PN_PERF_PER_RX2_SEL, false);
                    rwc.Dlg_Visible(PN_PERF_TX_POW_SEL, false);

                    rwc.Dlg_Location(PN_PERF_TX_POW_SEL, PN_PERF_PER_RX2_SEL.Location);
                    show_perf_per_chart();

                    rwc.Dlg_Visible(PN_PERF_SCENARIO, false);

                    rwc.Dlg_Enable(CB_PERF_PER_SCENARIO, false);
                    rwc.Dlg_Visible(PN_PERF_ED_RX2_FREQ, false);

                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        SetText(LB_PERF_SENS_RX1, "PER USING PING");
                        SetText(LB_PERF_PER_RX1_TITLE, "DR WITH PING SLOT");
                    }
                    if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        SetText(LB_PERF_SENS_RX1, "PER USING RXC");
                        SetText(LB_PERF_PER_RX1_TITLE, "DR WITH RXC SLOT");
                    }
                }
                else
                {
                    // Any class text without Class B or Class C takes this path. All selectors
                    // come back, and the TX-power selector returns to its own fixed spot (19, 49).
                    rwc.Dlg_Visible(PN_PERF_PER_RX2_SEL, true);
                    rwc.Dlg_Visible(PN_PERF_TX_POW_SEL, true);
                    rwc.Dlg_Location(PN_PERF_TX_POW_SEL, new Point(19, 49));
                    rwc.Dlg_Visible(PN_PERF_SCENARIO, true);
                    rwc.Dlg_Visible(PN_PERF_RX2_TEST, true);
                    rwc.Dlg_Visible(PN_PERF_CLK_IMM_SEL, true);


                    rwc.Dlg_Enable(CB_PERF_PER_SCENARIO, true);

                    SetText(LB_PERF_SENS_RX1, "PER USING RX1 WINDOW");

                    // The stored selection decides which test's DR buttons, chart and parameter
                    // box are set up. Each branch passes that same value to
                    // perf_sel_perf_params_window.
                    if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX1)
                    {
                        SetText(LB_PERF_PER_RX1_TITLE, "DR WITH RX1 WINDOW");
                        rwc.Dlg_Visible(PN_PERF_ED_RX2_FREQ, false);
                        rwc.Dlg_Visible(BT_TARGET_CH_MASK_FREQ, (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) ? true : false);

                        // RX1 starts at its DR0 index with the RX2 frequency box hidden; the RX2
                        // branch below instead shows that box and hides the mask-frequency button.
                        rx1_perf_dr_click(perf.PERF_SENS_RX1_DR0_IDX, perf.TEST_PERF_PER_RX1);
                        perf_sel_perf_params_window(perf.TEST_PERF_PER_RX1);

                        show_perf_per_chart();
                    }
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_PER_RX2)
                    {
                        SetText(LB_PERF_PER_RX1_TITLE, "DR WITH RX1 WINDOW");
                        rwc.Dlg_Visible(PN_PERF_ED_RX2_FREQ, true);
                        rwc.Dlg_Visible(BT_TARGET_CH_MASK_FREQ, false);

                        rx2_perf_dr_click(perf.PERF_SENS_RX2_DR0_IDX, perf.TEST_PERF_PER_RX2);
                        perf_sel_perf_params_window(perf.TEST_PERF_PER_RX2);
                        show_perf_per_chart();
                    }
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                    {
                        SetText(LB_PERF_SENS_RX1, "PER USING RX1 WINDOW");
                        show_perf_pow_chart();

                        perf_sel_perf_params_window(perf.TEST_PERF_POWER);
                        perf.gPerfTestReportSel = perf.TEST_PERF_POWER;
                        rwc.Dlg_Visible(BT_TARGET_CH_MASK_FREQ, false);
                    }
                    else if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
                    {
                        SetText(LB_PERF_SENS_RX1, "PER USING RX1 WINDOW");
                        show_perf_clk_chart();
                        perf_sel_perf_params_window(perf.TEST_PERF_ED_CLK);

                        perf.gPerfTestReportSel = perf.TEST_PERF_ED_CLK;
                    }


                    // cfg button all enable
                    set_test_menu_cfg_enable();
                    SetText(LB_PERF_TPOW_00, perf.PERF_TEST_ITEM_TITLE_BACK[perf.IDX_STT_OF_POW]);

                    rwc.Dlg_Visible(CB_NST_TRX, false);
                }

                SetText(LB_PERF_TPOW_00, "TXPower0");

                gui_set_cert_config_btns_true();

            } /* end of (GetText(LB_CFG_DUT_TYPE).Contains("END")) */
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // A gateway has no RX2 PER test, so that selector is hidden and the TX-power
                // selector takes its place. The PER scenario is locked to NORMAL_UL, and the
                // TX-power scenario to index 0.
                rwc.Dlg_Visible(BT_TARGET_CH_MASK_FREQ, false);
                rwc.Dlg_Visible(PN_PERF_PER_RX2_SEL, false);
                rwc.Dlg_Visible(PN_PERF_TX_POW_SEL, true);

                rwc.Dlg_Location(PN_PERF_TX_POW_SEL, PN_PERF_PER_RX2_SEL.Location);

                rwc.Dlg_Visible(PN_PERF_SCENARIO, true);
                rwc.Dlg_Visible(PN_PERF_CLK_IMM_SEL, false);
                rwc.Dlg_Location(PN_LINK_LOG_SIG_HEAD, new Point(0, 36));

                PN_LINK_LOG_SIG_HEAD.BackColor = Color.Blue;

                rwc.Dlg_Location(PN_LINK_LOG_NS_HEAD, new Point(0, -100));

                perf.gPerfPerTestItemIdx = 0;
                // The scenario is looked up by its text, so this relies on the list holding a
                // NORMAL_UL entry.
                CB_PERF_PER_SCENARIO.SelectedIndex = CB_PERF_PER_SCENARIO.Items.IndexOf("NORMAL_UL");
                SetText(CB_PERF_PER_SCENARIO, CB_PERF_PER_SCENARIO.Items[CB_PERF_PER_SCENARIO.SelectedIndex].ToString());

                CB_PERF_TXPOW_SCENARIO.SelectedIndex = 0;
                rwc.Dlg_Enable(CB_PERF_TXPOW_SCENARIO, false);
                SetText(CB_PERF_TXPOW_SCENARIO, perf.PERF_POW_TEST_NORMAL_UL);

                SetText(LB_PERF_SENS_RX1, "PER OF GATEWAY");
                SetText(LB_PERF_PER_RX1_TITLE, "DR");

                rwc.Dlg_Visible(PN_PERF_ED_RX2_FREQ, false);
                rwc.Dlg_Enable(CB_PERF_PER_SCENARIO, false);
                rwc.Dlg_Visible(PN_PERF_RX2_TEST, false);
                rwc.Dlg_Visible(PN_PERF_SCENARIO, true);

                gui_set_cert_config_btns_true();
                set_test_menu_cfg_enable();

                SetText(LB_PERF_TPOW_00, "GW POWER");

                // RX2 sensitivity and every RX2 item are unchecked, so nothing from an end-device
                // setup stays selected for a gateway.
                CK_PERF_SENS_RX2.Checked = false;
                rwc.Dlg_Visible(CB_NST_TRX, false);

                set_perf_per_rx2_all_unck_in_perftab();
                // Uses whichever test is stored in perf.gPerfTestReportSel, unlike the end-device
                // branches, which each name their test.
                perf_sel_perf_params_window(perf.gPerfTestReportSel);
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
            {
                // Non-signalling swaps the two log headers and locks the PER scenario at
                // NORMAL_UL. It also shows CB_NST_TRX, which the end-device and gateway paths
                // hide.
                rwc.Dlg_Location(PN_LINK_LOG_SIG_HEAD, new Point(0, -100));
                rwc.Dlg_Location(PN_LINK_LOG_NS_HEAD, new Point(0, 36));
                CB_PERF_PER_SCENARIO.SelectedIndex = CB_PERF_PER_SCENARIO.Items.IndexOf("NORMAL_UL");
                SetText(CB_PERF_PER_SCENARIO, CB_PERF_PER_SCENARIO.Items[CB_PERF_PER_SCENARIO.SelectedIndex].ToString());

                SetText(LB_PERF_SENS_RX1, "PER USING NON-SIGNALING");

                rwc.Dlg_Enable(CB_PERF_PER_SCENARIO, false);
                rwc.Dlg_Visible(PN_PERF_RX2_TEST, false);

                rwc.Dlg_Visible(CB_NST_TRX, true);
            }

            // Both run for every device type after the layout above, so the power labels and the
            // clicked title match the final state.
            set_perf_pow_test_text();
            click_perf_test_title(perf.gPerfTestReportSel);
        }

        /// <summary>
        /// Sets the TX power labels from the device type and the instrument model text in
        /// LB_DORRIBEX5020x. For an end device, 5020A gets plain TX power labels. Every other listed
        /// model gets the power-and-frequency heading, and its title reads power and frequency only
        /// when the TX-power scenario text contains CW. An unlisted model or a non-signal device
        /// leaves the labels unchanged.
        /// </summary>
        private void set_perf_pow_test_text()
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (GetText(LB_DORRIBEX5020x).Contains("5020A"))
                {
                    SetText(LB_PERF_TX_POWER, "TX POWER TEST");
                    SetText(LB_PERF_TXPOW_TITLE, "TX POWER INDEX");
                }
                else if (GetText(LB_DORRIBEX5020x).Contains("5020B"))
                {
                    // The doubled ampersand displays as a single & in a label that has mnemonics
                    // enabled, which is the WinForms default.
                    SetText(LB_PERF_TX_POWER, "TX POWER && FREQ TEST");
                    SetText(LB_PERF_TXPOW_TITLE,
                        (CB_PERF_TXPOW_SCENARIO.Text.Contains("CW")) ? "TX POWER && FREQUENCY" : "TX POWER INDEX");
                }
                else if (GetText(LB_DORRIBEX5020x).Contains("5021B"))
                {
                    SetText(LB_PERF_TX_POWER, "TX POWER && FREQ TEST");
                    SetText(LB_PERF_TXPOW_TITLE,
                        (CB_PERF_TXPOW_SCENARIO.Text.Contains("CW")) ? "TX POWER && FREQUENCY" : "TX POWER INDEX");
                }
                else if (GetText(LB_DORRIBEX5020x).Contains("5020M"))
                {
                    SetText(LB_PERF_TX_POWER, "TX POWER && FREQ TEST");
                    SetText(LB_PERF_TXPOW_TITLE, 
                        CB_PERF_TXPOW_SCENARIO.Text.Contains("CW") ? "TX POWER && FREQUENCY" : "TX POWER INDEX");
                }
                else if (GetText(LB_DORRIBEX5020x).Contains("5021M"))
                {
                    SetText(LB_PERF_TX_POWER, "TX POWER && FREQ TEST");
                    SetText(LB_PERF_TXPOW_TITLE,
                        CB_PERF_TXPOW_SCENARIO.Text.Contains("CW") ? "TX POWER && FREQUENCY" : "TX POWER INDEX");
                }
                else if (GetText(LB_DORRIBEX5020x).Contains("5021P"))
                {
                    SetText(LB_PERF_TX_POWER, "TX POWER && FREQ TEST");
                    SetText(LB_PERF_TXPOW_TITLE,
                        CB_PERF_TXPOW_SCENARIO.Text.Contains("CW") ? "TX POWER && FREQUENCY" : "TX POWER INDEX");
                }
            }else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                SetText(LB_PERF_TX_POWER, "TX POWER TEST");
                SetText(LB_PERF_TXPOW_TITLE, "TX POWER INDEX");
            }
        }

        /// <summary>
        /// Opens the upper pane of SPT_PERF_REPORT only when the show-PER box is checked and the
        /// PER sub-menu of the performance menu is active; otherwise that pane is collapsed. The
        /// split container is always brought to the front first, and it is only ever made visible,
        /// never hidden, here.
        /// </summary>
        private void show_hide_perf_per_graph()
        {
            SPT_PERF_REPORT.BringToFront();
            if (
                     (CK_SHOW_PER_WIN.Checked == true)
                   && (rwc.selected_main_menu == rwc.MAIN_MENU_PERF)
                   && (rwc.selected_perf_sub == rwc.SUB_PERF_PER)
               )
            {
                rwc.Dlg_Visible(SPT_PERF_REPORT, true);
                SPT_PERF_REPORT.Panel1Collapsed = false;
            }
            else
                SPT_PERF_REPORT.Panel1Collapsed = true;
        }

        private void set_perf_per_chart_enable()
        {
            show_hide_perf_per_graph();

            // 반드시 CHECKBOX 가 나중에 출력되도록 BringToFront()가 나중에 수행되도록 해준다...
            PN_DRAW_PER.BringToFront();
            // PN_PERF_CK_GRAPH_SHOW is shared with the clock chart, which takes it in
            // set_perf_edclk_chart_enable.
            PN_DRAW_PER.Controls.Add(PN_PERF_CK_GRAPH_SHOW);
        }
        /// <summary>
        /// Unlike the PER and clock versions, this does not take PN_PERF_CK_GRAPH_SHOW, which stays
        /// with whichever chart last held it.
        /// </summary>
        private void set_perf_pow_chart_enable()
        {
            show_hide_perf_per_graph();
            PN_GRAPH_POW.BringToFront();
        }
        private void set_perf_edclk_chart_enable()
        {
            show_hide_perf_per_graph();
            PN_DRAW_CLK_SHIFT.BringToFront();
            PN_DRAW_CLK_SHIFT.Controls.Add(PN_PERF_CK_GRAPH_SHOW);
        }
        /// <summary>
        /// These four methods show a PER graph checkbox by placing it at CHART_Y_POS, or hide it by
        /// moving it to Y=-100, keeping its X.
        /// </summary>
        private void show_ck_per_graph_rx1()
        {
            rwc.Dlg_Location(CK_PER_GRAPH_RX1, new Point(CK_PER_GRAPH_RX1.Location.X, CHART_Y_POS));
        }

        private void hide_ck_per_graph_rx1()
        {
            rwc.Dlg_Location(CK_PER_GRAPH_RX1, new Point(CK_PER_GRAPH_RX1.Location.X, -100));
        }

        private void show_ck_per_graph_rx2()
        {
            rwc.Dlg_Location(CK_PER_GRAPH_RX2, new Point(CK_PER_GRAPH_RX2.Location.X, CHART_Y_POS));
        }

        private void hide_ck_per_graph_rx2()
        {
            rwc.Dlg_Location(CK_PER_GRAPH_RX2, new Point(CK_PER_GRAPH_RX2.Location.X, -100));
        }

        /// <summary>
        /// The power panels are invalidated only while rmt.gTrasmitting_cmd is 0; at any other
        /// value the repaint waits for a later call. Any exception is swallowed.
        /// </summary>
        void refresh_tpow_graphs()
        {
            try
            {
                if (rmt.gTrasmitting_cmd == 0)
                {
                    PN_DRAW_TPOW_CHIDX.Invalidate();
                    PN_DRAW_TPOW_PIDX.Invalidate();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Invalidates the clock-shift panel along with the PER panel, so the clock chart also
        /// repaints on a PER refresh. refresh_edclk_graphs repaints the clock panel alone. Unlike
        /// refresh_tpow_graphs, this has no try block.
        /// </summary>
        void refresh_per_graphs()
        {
            if (rmt.gTrasmitting_cmd == 0)
            {
                PN_DRAW_PER.Invalidate();
                PN_DRAW_CLK_SHIFT.Invalidate();
            }
        }

        private void refresh_edclk_graphs()
        {
            if (rmt.gTrasmitting_cmd == 0)
            {
                PN_DRAW_CLK_SHIFT.Invalidate();
            }
        }

        #endregion TAB_UTIL_SUB.selectedIndexChanged



    } // Form1 end
}
