/*
 * Builds report documents in the form's rich text boxes and puts buttons and flags back in order
 * after each kind of run. StartGenReport sets the run flags and calls make_summary_doc, which
 * picks a generator from the selected tabs, such as gen_fuota_rwc_doc. The generators fill
 * RTB_SUMMARY or RTB_TMP with pasted images and text, and content built in RTB_TMP is moved into
 * RTB_SUMMARY with cpy_rtb_2_rtb. State is shared through globals such as gCreatingDocFlag,
 * gAtest_flag and gRunStat, and through the system clipboard, which several methods overwrite and
 * then clear. The enable_buttons_after_* methods reset the controls once logging, MFG, script,
 * gateway or performance runs finish.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.ExceptionServices;
using WindowsFormsApplication3;
using System.Security.Cryptography;

using wordapp = Microsoft.Office.Interop.Word;
using formdoc = Microsoft.Office.Interop.Word.Document;
using System.Reflection.Emit;
using System.Runtime.Remoting.Messaging;
using System.Diagnostics.Eventing.Reader;
using System.Transactions;
using System.CodeDom;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Input;
using OpenTK.Graphics.OpenGL;
using System.Drawing.Imaging;
using System.Security.Policy;
using OpenTK.Platform.Windows;
using System.Security.Cryptography.X509Certificates;

namespace LoRa
{
    using static Module1;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Moves the whole content of RTB_A to the end of RTB_B through the system clipboard.
        /// Whatever the clipboard held before is replaced, and the copied content stays on it
        /// afterwards. RTB_A is cleared only after the paste, which leaves it empty for the next
        /// fragment; gen_fuota_rwc_doc builds its title in RTB_TMP this way and moves it into
        /// RTB_SUMMARY.
        /// </summary>
        private void cpy_rtb_2_rtb(RichTextBox RTB_A, RichTextBox RTB_B)
        {
            RTB_A.SelectAll();
            RTB_A.Copy();
            Sleep(50);
            RTB_B.Paste();
            // The caret goes to the end of RTB_B so the next insertion lands after the pasted
            // block.
            RTB_B.SelectionStart = RTB_B.Text.Length;
            RTB_B.ScrollToCaret();
            Sleep(200);
            RTB_A.Clear();
            Sleep(100);
        }

        /// <summary>
        /// Builds the FUOTA RWC report in RTB_SUMMARY, saves it to saveFileDialog1.FileName plus .rtf
        /// as rich text, converts it to PDF and opens the file. The form is disabled for the whole
        /// run and gCreatingDocFlag is 1 until the end.
        /// </summary>
        private void gen_fuota_rwc_doc()
        {
            // i records the save outcome: 0 when SaveFile succeeded and 1 when it threw. The PDF
            // step and the opening of the file run only when it is 0.
            int i;

            this.Enabled = false;
            this.PRG_CREATING_DOC.Value = 0;
            gCreatingDocFlag = 1;

            // 2001 is the same code that paste_img_to_rtb maps to RTB_SUMMARY; the graphs with
            // indexes 17 and 7 are added before the summary face and the title.
            add_chart_graph(17, 2001);
            System.Threading.Thread.Sleep(200);

            add_chart_graph(7, 2001);
            System.Threading.Thread.Sleep(200);

            create_cert_perf_summary_info_face(_Certi_t.CERTI_FUOTA_RWC);

            RTB_SUMMARY.ScrollToCaret();

            make_title_box(RTB_TMP, "FUOTA TEST REPORT");
            cpy_rtb_2_rtb(RTB_TMP, RTB_SUMMARY);

            SetText(1001, "Creating TUOTA TEST report...");
            // (char)12 is the form-feed control character, written as a one-character string
            // through the same 2001 code.
            SetText(2001, (char)12 + "");
            // The path argument comes from the project data. For example, DutPath "dir" and
            // DutName "Node" give "dir\Node_FUOTA_RESULT.rtf".
            add_summary_report(this.RTB_SUMMARY,
                PrjData.DutPath + "\\" +
                PrjData.DutName + "_FUOTA_RESULT.rtf");

            i = 0;
            try
            {
                // The RTF is written to FileName with ".rtf" appended, while Create_pdf_doc and
                // Process.Start receive FileName as it is. For FileName "report", the rich text
                // lands in "report.rtf" and the later calls get "report".
                RTB_SUMMARY.SaveFile(saveFileDialog1.FileName + ".rtf", RichTextBoxStreamType.RichText);
            }
            catch (Exception)
            {
                i = 1;
                MessageBox.Show("Saving file error happened");
            }

            if (i == 0)
            {
                Create_pdf_doc(saveFileDialog1.FileName, 1);
            }
            // Opening the file is tried only when the save worked, and a failure here only shows a
            // message box.
            try
            {
                if (i == 0) System.Diagnostics.Process.Start(saveFileDialog1.FileName);
            }
            catch (Exception)
            {
                MessageBox.Show("Opening file error happened");
            }

            // These resets are reached only if nothing above throws outside the two try blocks.
            // When something does throw, the catch in make_summary_doc restores gCreatingDocFlag
            // and Enabled instead.
            gCreatingDocFlag = 0;
            this.Enabled = true;
        }

        /// <summary>
        /// The four frequency checkboxes act as view filters for the gateway result panel.
        /// draw_gwt_nrt_result_wrt_freq_sf_for_gendoc clears them all and then checks one, so it
        /// renders one frequency at a time.
        /// </summary>
        private void set_nrt_freq_view_ck_all_enable()
        {
            this.CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_F4.Checked = true;
        }

        private void set_nrt_freq_view_ck_all_disable()
        {
            this.CK_GW_AUTO_SHOW_RESULT_F1.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_F2.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_F3.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_F4.Checked = false;
        }

        /// <summary>
        /// Same pattern for the seven SF checkboxes, SF7 to SF12 plus SF8_500, which the SF capture
        /// loop clears and then sets one at a time.
        /// </summary>
        private void set_nrt_sf_view_ck_all_enable()
        {
            this.CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;
            this.CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = true;
        }

        private void set_nrt_sf_view_ck_all_disable()
        {
            this.CK_GW_AUTO_SHOW_RESULT_SF7.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_SF8.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_SF9.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_SF10.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_SF11.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_SF12.Checked = false;
            this.CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = false;
        }

        /// <summary>
        /// Renders the gateway result panel once per selection chosen by the three radio buttons
        /// and appends each capture to RTB_TMP through gw.bmp and add_chart_graph(29, 2000); 2000
        /// is the code paste_img_to_rtb maps to RTB_TMP. The three if blocks are independent, so
        /// each checked button adds its own set of captures. freq_val is read as a raw pointer:
        /// when RB_GW_AUTO_WRT_FREQ is checked, the caller must supply at least four floats,
        /// freq_val[0] to freq_val[3].
        /// </summary>
        unsafe private void draw_gwt_nrt_result_wrt_freq_sf_for_gendoc(Panel myPanel, string DESCRIPT, float *freq_val)
        {
            gCreatingDocFlag = 1;
            int i, j;
            float f_val;

            // RTB_TMP starts empty, so the captures of this call are the only content it holds.
            this.RTB_TMP.Clear();
            if (RB_GW_AUTO_WRT_FREQ.Checked)
            {
                SetText(2000, "\n" + DESCRIPT + "\n");
                this.RTB_TMP.SelectionStart = this.RTB_TMP.Text.Length;
                this.RTB_TMP.ScrollToCaret();

                // Four passes, one per frequency checkbox; after the loop only F4 is left checked.
                for (i = 0; i < 4; i++)
                {
                    set_nrt_freq_view_ck_all_disable();
                    if (i == 0)
                        this.CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
                    if (i == 1)
                        this.CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
                    if (i == 2)
                        this.CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;
                    if (i == 3)
                        this.CK_GW_AUTO_SHOW_RESULT_F4.Checked = true;

                    // Invalidate only queues a repaint of the panel; it does not paint before
                    // returning.
                    myPanel.Invalidate();

                    this.RTB_TMP.SelectionStart = this.RTB_TMP.Text.Length;
                    this.RTB_TMP.ScrollToCaret();

                    save_pnimg_to_file2(myPanel, "gw.bmp", 600, 380);
                    add_chart_graph(29, 2000);
                    System.Threading.Thread.Sleep(500);

                    // Pointer arithmetic: *(freq_val + i) is freq_val[i], the frequency that
                    // matches the checkbox checked in this pass.
                    f_val = *(freq_val + i);

                    // The caption follows the image. gSepChar is replaced by '.', so when gSepChar
                    // holds the comma a culture writes, 868.1f formatted with F4 as "868,1000"
                    // becomes "868.1000MHz".
                    SetText(2000, "\n\t" + "@ FREQ " + (f_val).ToString("F4").Replace(gSepChar, ".") + "MHz" + "\n\n");
                    this.RTB_TMP.SelectionStart = this.RTB_TMP.Text.Length;
                    this.RTB_TMP.ScrollToCaret();
                }
            }


            if (RB_GW_AUTO_WRT_SF.Checked)
            {
                // All frequencies are checked first, so each SF pass shows every frequency. Seven
                // passes follow, with index 6 selecting SF8_500, and only SF8_500 is left checked
                // afterwards. Unlike the frequency loop, this loop writes no caption text per
                // pass.
                set_nrt_freq_view_ck_all_enable();

                for (j = 0; j < 7; j++)
                {
                    set_nrt_sf_view_ck_all_disable();
                    if (j == 0)
                        this.CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
                    if (j == 1)
                        this.CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
                    if (j == 2)
                        this.CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
                    if (j == 3)
                        this.CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
                    if (j == 4)
                        this.CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
                    if (j == 5)
                        this.CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;
                    if (j == 6)
                        this.CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = true;

                    myPanel.Invalidate();

                    save_pnimg_to_file2(myPanel, "gw.bmp", 600, 380);

                    add_chart_graph(29, 2000);

                    this.RTB_TMP.ScrollToCaret();

                    System.Threading.Thread.Sleep(500);
                }
            }

            // With every frequency and SF checkbox checked, a single capture covers all results at
            // once.
            if (RB_GW_AUTO_WRT_FSF.Checked)
            {
                set_nrt_sf_view_ck_all_enable();
                set_nrt_freq_view_ck_all_enable();

                myPanel.Invalidate();

                save_pnimg_to_file2(myPanel, "gw.bmp", 600, 380);
                add_chart_graph(29, 2000);
                this.RTB_TMP.SelectionStart = this.RTB_TMP.Text.Length;
                this.RTB_TMP.ScrollToCaret();
                System.Threading.Thread.Sleep(500);
            }

            // gCreatingDocFlag is set to 0 here regardless of what it held before the call.
            gCreatingDocFlag = 0;

        }

        /// <summary>
        /// Maps a certification kind to its version string from PrjData. Any value not listed, such
        /// as CERTI_FUOTA_RWC, yields the empty string.
        /// </summary>
        private string get_cert_version_str(_Certi_t Cert_idx)
        {
            string s_version;
            s_version = "";

            if (Cert_idx == _Certi_t.CERTI_EU)
            {
                s_version = PrjData.EU_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERTI_US)
            {
                s_version = PrjData.US_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERTI_AS)
            {
                s_version = PrjData.AS_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERTI_KR)
            {
                s_version = PrjData.KR_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERTI_IN)
            {
                s_version = PrjData.IN_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERTI_SK)
            {
                s_version = PrjData.SK_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERTI_ALL)
            {
                s_version = PrjData.ALL_VER_STR;
            }
            else if (Cert_idx == _Certi_t.CERTI_FUOTA)
            {
                s_version = PrjData.FUOTA_VER_STR;
            }

            return s_version;
        }

        /// <summary>
        /// Returns the fixed category count for a certification kind, for example 13 for CERTI_US.
        /// Kinds not listed, such as CERTI_FUOTA_RWC, return 0.
        /// </summary>
        int get_cert_num_category(_Certi_t CERT_ID)
        {
            int num_cate = 0;
            if (_Certi_t.CERTI_EU == CERT_ID)
            {
                num_cate = 5;
            }
            else if (_Certi_t.CERTI_US == CERT_ID)
            {
                num_cate = 13;
            }
            else if (_Certi_t.CERTI_AS == CERT_ID)
            {
                num_cate = 18;
            }
            else if (_Certi_t.CERTI_KR == CERT_ID)
            {
                num_cate = 17;
            }
            else if (_Certi_t.CERTI_IN == CERT_ID)
            {
                num_cate = 14;
            }
            else if (_Certi_t.CERTI_SK == CERT_ID)
            {
                num_cate = 27;
            }
            else if (_Certi_t.CERTI_ALL == CERT_ID)
            {
                num_cate = 5;
            }
            else if (_Certi_t.CERTI_FUOTA == CERT_ID)
            {
                num_cate = 5;
            }

            return num_cate;
        }

        /// <summary>
        /// Only CERTI_EU and CERTI_ALL have an item-index lookup; every other kind returns 0
        /// without looking at item. The two ifs are separate, but they cannot both match because
        /// CERT_ID holds a single value.
        /// </summary>
        int get_cert_tested_item_index_2(_Certi_t CERT_ID, string item)
        {
            int ret = 0;

            if (_Certi_t.CERTI_EU == CERT_ID)
            {
                ret = get_tested_item_index_eu_certi_test_v16(item);
            }
            if (_Certi_t.CERTI_ALL == CERT_ID)
            {
                ret = get_tested_item_index_all_certi_test(item);
            }

            return ret;
        }

        /// <summary>
        /// Chooses the report generator from the selected main tab and sub tab; combinations not
        /// listed do nothing. Exceptions from every generator are swallowed. Only the FUOTA RWC
        /// branch also restores gCreatingDocFlag and Enabled, since gen_fuota_rwc_doc disables the
        /// form for its run.
        /// </summary>
        private void make_summary_doc()
        {

            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERTI_EU);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERTI_US);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERTI_SK);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERTI_KR);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERTI_IN);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERTI_AS);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERTI_ALL);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                try
                {
                    gen_perf_doc();
                }
                catch (Exception)
                {
                }
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                {
                    try
                    {
                        gen_certi_result_doc(_Certi_t.CERTI_FUOTA);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                {
                    try
                    {
                        gen_fuota_rwc_doc();
                    }
                    catch (Exception)
                    {
                        // Undoes the state gen_fuota_rwc_doc set on entry, which its own closing
                        // lines reset only when it runs to the end.
                        gCreatingDocFlag = 0;
                        this.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps report generation in run-state flags: it clears RTB_SUMMARY, marks the run as
        /// E_GEN_REPORT, calls make_summary_doc and then resets the flags and buttons. Because
        /// make_summary_doc catches exceptions from the generators, these resets also run after a
        /// failed report.
        /// </summary>
        private void StartGenReport()
        {
            gCreatingGwtNrtReport = 1;
            gui_disable_buttons_4_gen_doc();
            this.PRG_CREATING_DOC.Value = 0;
            this.RTB_SUMMARY.Clear();

            just_take_time("Creating report document...");
            gRunStat = _run_mode_t.E_GEN_REPORT;
            gProgRunningFlag = 1;

            make_summary_doc();

            gProgRunningFlag = 0;
            gGenReport = 0;
            gAtest_flag = 0;
            gTimer_stop_mon_flag = 0;
            // Cleanup runs after make_summary_doc has returned, once all pasting into the boxes is
            // done.
            del_temp_bmps();

            enable_buttons_after_gen_doc();
            gCreatingGwtNrtReport = 0;
        }

        /// <summary>
        /// Rebuilds the report list from PrjData.DutPath each time before the list panel is shown.
        /// </summary>
        private void BT_OPEN_REPORT_Click(object sender, EventArgs e)
        {
            this.close_my_popup();
            this.update_report_list(PrjData.DutPath);
            PN_REPORT_LIST_BOX.Visible = true;
        }

        /// <summary>
        /// Clears the message box that belongs to the current tab, after a Yes/No confirmation.
        /// quest is 1 when that box has text and 0 when it is empty; an empty box skips the dialog
        /// and leaves everything unchanged. TAB_LINK_LOG and the NST sub tab share RTB_LOG.
        /// </summary>
        private void BT_CLEAR_MSG_Click(object sender, EventArgs e)
        {
            int quest = 1;
            this.close_my_popup();

            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                if (RTB_LOG.Text.Length > 0)
                    quest = 1;
                else
                    quest = 0;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
            {
                if (RTB_LOG.Text.Length > 0)
                    quest = 1;
                else
                    quest = 0;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
            {
                if (RTB_MFG.Text.Length > 0)
                    quest = 1;
                else 
                    quest = 0;
            }
            else
            {
                if (richTextBox1.Text.Length > 0)
                    quest = 1;
                else
                    quest = 0;
            }

            if (quest == 1)
            {
                DialogResult dialogResult = MessageBox.Show("All messages will be deleted\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                    {
                        // After Clear the box has no lines, so the label reads "LN=0".
                        RTB_LOG.Clear();
                        int line_number = RTB_LOG.Lines.Length; ;
                        LB_LOG_LINE_NUM.Text = "LN=" + line_number;
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                    {
                        RTB_LOG.Clear();
                        int line_number = RTB_LOG.Lines.Length;
                        LB_LOG_LINE_NUM.Text = "LN=" + line_number;
                    }
                    else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                    {
                        RTB_MFG.Clear();
                        int line_number = RTB_MFG.Lines.Length;
                        LB_LOG_LINE_NUM.Text = "LN=" + line_number;
                    }
                    else
                    {
                        // Only the log and MFG branches update LB_LOG_LINE_NUM; clearing
                        // richTextBox1 leaves the label as it was.
                        richTextBox1.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Restores the controls after a logging run. The START text and image come back only when
        /// gRunStat is not E_RUN_NST. A STOP label on BT_MAC_SEND marks a send in progress, which
        /// is set back to idle and has its flag cleared.
        /// </summary>
        private void enable_buttons_after_logging()
        {
            gui_enable_all_buttons();
            gAtest_flag = 0;
            if (gRunStat != _run_mode_t.E_RUN_NST)
            {
                BT_RUN_LINK.Text = "START";
                system_change_bt_img_to(BT_RUN_LINK, 105);
            }
            if (BT_MAC_SEND.Text.Contains("STOP"))
            {
                set_send_mac_cmd_btn_idle();
                gSetMacCmd_Flag = 0;
            }

            // BT_RUN_LINK stays disabled whenever LB_RWC5020x contains "5021P" and LB_CFG_DUT_TYPE
            // contains "GATE". Otherwise it is enabled exactly when gRWC5020_IsConnected is 1, so
            // any other value, 2 included, disables it.
            if (LB_RWC5020x.Text.Contains("5021P") && LB_CFG_DUT_TYPE.Text.Contains("GATE"))
                BT_RUN_LINK.Enabled = false;
            else
                BT_RUN_LINK.Enabled = (gRWC5020_IsConnected == 1) ? true : false;
        }

        /// <summary>
        /// Resets the MFG run button to its RUN state, hides the flow-chart panel and clears
        /// gAtest_flag before enabling all buttons.
        /// </summary>
        private void enable_buttons_after_mfg()
        {
            gAtest_flag = 0;
            PN_MSG_FLOW_CHART.Visible = false;
            BT_RUN_UTIL_MFG.Enabled = true;
            BT_RUN_UTIL_MFG.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_UTIL_MFG, 105);
            gui_enable_all_buttons();
        }

        private void enable_buttons_after_certi_test()
        {
            gui_enable_all_buttons();
            gAtest_flag = 0;
        }

        private void enable_buttons_after_lbt_test()
        {
            gui_enable_all_buttons();
            gAtest_flag = 0;
            BT_RUN_LBT.Text = "       RUN";
            system_change_bt_img_to(BT_RUN_LBT, 105);
            BT_RUN_LBT.Enabled = true;
            PN_LBT.Enabled = true;
        }

        /// <summary>
        /// Resets the script run button and strips the " - Testing" marker and highlight colour
        /// from the top-level nodes of the script tree; child nodes are not visited.
        /// </summary>
        private void enable_buttons_after_script()
        {
            int i;

            gAtest_flag = 0;

            system_change_bt_img_to(BT_RUN_MAC_SCRIPT, 105);
            this.BT_RUN_MAC_SCRIPT.Text = "RUN";
            if (this.TREE_MAC_CMD_SCRIPT.Nodes.Count > 0)
            {
                for (i = 0; i < this.TREE_MAC_CMD_SCRIPT.Nodes.Count; i++)
                {
                    // Each node gets its own try blocks, so an error on one node does not stop the
                    // remaining nodes from being reset.
                    try
                    {
                        this.TREE_MAC_CMD_SCRIPT.Nodes[i].Text =
                            this.TREE_MAC_CMD_SCRIPT.Nodes[i].Text.Replace(" - Testing", "");
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        Color c = Color.DarkSlateBlue;
                        this.TREE_MAC_CMD_SCRIPT.Nodes[i].ForeColor = c;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            this.PN_MAC_SCRIPT_EDIT.Enabled = true;
            set_bt_run_mac_script_en();

            // Same BT_RUN_LINK rule as in enable_buttons_after_logging: disabled for the "5021P"
            // and "GATE" pair, otherwise enabled only when gRWC5020_IsConnected is 1.
            if (LB_RWC5020x.Text.Contains("5021P") && LB_CFG_DUT_TYPE.Text.Contains("GATE"))
                this.BT_RUN_LINK.Enabled = false;
            else
                this.BT_RUN_LINK.Enabled = (gRWC5020_IsConnected == 1) ? true : false;
            BT_MAC_SEND.Enabled = true;
        }

        /// <summary>
        /// Returns the gateway auto-test controls to idle. BT is re-enabled with the RUN text, and
        /// each result label loses its " - Testing" suffix. set_gw_nrt_test_test_color is called
        /// with 0 to 4 in label order, and gRunStat ends as E_RUN_IDLE.
        /// </summary>
        private void enable_buttons_after_gw_auto(Button BT)
        {
            gAtest_flag = 0;
            // The JSON mode command is sent only when a connection exists and the gateway
            // auto-test sub tab is showing; 3000 is passed to query_remote_cmd as given.
            if (gRWC5020_IsConnected != 0 && TAB_MAIN_MENU.SelectedTab == TAB_PERF &&
                TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
            {
                // It need to set JSON mode off
                query_remote_cmd("CONF:PROTOCOL:JSON_MODE OFF", 3000);
            }

            system_change_bt_img_to(BT, 105);
            PN_GW_NORM_TEST.Enabled = true;
            PN_GW_CW_INF_TEST.Enabled = true;
            BT.Enabled = true;
            BT.Text = "RUN";
            LB_GW_AUTO_TX_TABLE.Text = LB_GW_AUTO_TX_TABLE.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(0);
            LB_GW_AUTO_RSSI.Text = LB_GW_AUTO_RSSI.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(1);
            LB_GW_AUTO_SENS.Text = LB_GW_AUTO_SENS.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(2);
            LB_GW_AUTO_FOFS.Text = LB_GW_AUTO_FOFS.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(3);
            LB_GW_AUTO_CW_INF.Text = LB_GW_AUTO_CW_INF.Text.Replace(" - Testing", "");
            set_gw_nrt_test_test_color(4);
            gRunStat = _run_mode_t.E_RUN_IDLE;


        }

        /// <summary>
        /// Restores the performance tab after a test: the graph selection follows
        /// gPerfTestReportSel, the status label is emptied and the button shows START TEST again.
        /// </summary>
        private void enable_buttons_after_perf_test()
        {
            gAtest_flag = 0;
            set_perf_param_text_and_sel_test_graph_in_perftab(gPerfTestReportSel);
            LB_PER_STAT.Text = "";
            BT_RUN_PERF_TEST.Text = "START TEST";
            system_change_bt_img_to(BT_RUN_PERF_TEST, 105);
        }



        /// <summary>
        /// Appends str and moves the caret to the end, so the box scrolls to the new text and later
        /// pastes land after it.
        /// </summary>
        private void add_text_to_myrtb(RichTextBox RTB, string str)
        {
            RTB.AppendText(str);
            RTB.SelectionStart = RTB.Text.Length;
            RTB.ScrollToCaret();
        }

        /// <summary>
        /// Captures the panel's client area as a bitmap and pastes it into Rtb at its current caret
        /// through the clipboard. The bitmap is one pixel larger than the client size each way: a
        /// 600x380 client area gives a 601x381 bitmap, while DrawToBitmap draws only the 600x380
        /// ClientRectangle. Errors at any stage are swallowed, and the clipboard is cleared
        /// afterwards.
        /// </summary>
        private void copy_img_to_rtb(Panel PN, RichTextBox Rtb)
        {
            Bitmap bmp = null;
            try
            {
                bmp = new Bitmap(PN.ClientSize.Width + 1, PN.ClientSize.Height + 1);
                Rectangle bounds = PN.ClientRectangle;
                PN.DrawToBitmap(bmp, bounds);

                Clipboard.SetDataObject(bmp);

                try
                {
                    Rtb.ScrollToCaret();
                    Rtb.Paste();
                }
                catch (Exception) { }

                try
                {
                    Clipboard.Clear();
                }
                catch (Exception) { }

            }
            catch (Exception) { }
            // Dispose sits outside the try, so the bitmap is released even when drawing or pasting
            // failed.
            if (bmp != null) bmp.Dispose();
        }

        /// <summary>
        /// Loads file_name, scales it and pastes it through the clipboard into the box chosen by
        /// rtb_idx, then appends linefeed. The codes are 2001 for RTB_SUMMARY, 0 for richTextBox1,
        /// 2000 for RTB_TMP, and 2002 for both richTextBox1 and RTB_TMP; any other code pastes
        /// nothing. A file that cannot be opened makes the method return without effect.
        /// </summary>
        private void paste_img_to_rtb(int rtb_idx, string file_name, int width_t, int height_t, string linefeed)
        {
            bool tf = true;
            System.IO.Stream dummy = null;
            dummy = null;
            int width2 = width_t, height2 = height_t;

            Image image1 = null;
            System.IO.Stream s = null;

            bool open_flag;

            System.Drawing.Bitmap bmp = null;

            // The file is opened through openFileDialog1 and closed at once, only to test that it
            // can be read; open_flag records the outcome.
            openFileDialog1.FileName = file_name;
            try
            {
                dummy = openFileDialog1.OpenFile();
                dummy.Close();
                open_flag = true;
            }
            catch (Exception)
            {
                open_flag = false;
            }

            if (open_flag == tf)
            {
                try
                {
                    // Image.FromStream needs its stream to stay open for the image's lifetime, so
                    // s is closed only after image1 has been disposed below.
                    s = new System.IO.FileStream(file_name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    image1 = Image.FromStream(s);

                    // A zero size keeps the file's own dimension: width_t 0 and height_t 380 on an
                    // 800x500 image give an 800x380 bitmap.
                    if (width_t == 0)
                        width2 = image1.Size.Width;
                    else
                        width2 = width_t;

                    if (height_t == 0)
                        height2 = image1.Size.Height;
                    else
                        height2 = height_t;

                    // This constructor scales image1 to width2 by height2.
                    bmp = new System.Drawing.Bitmap(image1, width2, height2);

                    Clipboard.SetDataObject(bmp);

                    // The clipboard keeps the same bitmap through the switch, so case 2002 can
                    // paste it into two boxes.
                    switch (rtb_idx)
                    {
                        case 2001:
                            try
                            {
                                this.RTB_SUMMARY.SelectionStart = this.RTB_SUMMARY.Text.Length;
                                this.RTB_SUMMARY.ScrollToCaret();
                                this.RTB_SUMMARY.Paste();
                                add_text_to_myrtb(RTB_SUMMARY, linefeed);
                                Sleep(200);
                            }
                            catch (Exception) { }
                            break;

                        case 0:
                            try
                            {
                                richTextBox1.SelectionStart = richTextBox1.Text.Length;
                                richTextBox1.ScrollToCaret();
                                richTextBox1.Paste();
                                add_text_to_myrtb(richTextBox1, linefeed);
                                Sleep(200);
                            }
                            catch (Exception) { }
                            break;

                        case 2000:
                            try
                            {
                                this.RTB_TMP.SelectionStart = this.RTB_TMP.Text.Length;
                                this.RTB_TMP.ScrollToCaret();
                                this.RTB_TMP.Paste();
                                add_text_to_myrtb(RTB_TMP, linefeed);
                                Sleep(200);
                            }
                            catch (Exception) { }
                            break;

                        case 2002:
                            try
                            {
                                richTextBox1.SelectionStart = richTextBox1.Text.Length;
                                richTextBox1.ScrollToCaret();
                                richTextBox1.Paste();
                                add_text_to_myrtb(richTextBox1, linefeed);
                                Sleep(200);
                            }
                            catch (Exception) { }
                            try
                            {
                                this.RTB_TMP.SelectionStart = this.RTB_TMP.Text.Length;
                                this.RTB_TMP.ScrollToCaret();
                                this.RTB_TMP.Paste();
                                add_text_to_myrtb(RTB_TMP, linefeed);
                                Sleep(200);
                            }
                            catch (Exception) { }
                            break;
                    }

                    // Cleanup runs in the order image, clipboard, bitmap, then stream, and is
                    // reached only when nothing above it in the try threw.
                    image1.Dispose();
                    try
                    {
                        Clipboard.Clear();
                    }
                    catch (Exception) { }

                    bmp.Dispose();
                    s.Close();
                }
                catch (Exception) { }
            }
        }



    }
}
