/*
 * Switches the performance, certification and utility sub-tabs of the LoRa test form and displays
 * stored certification results. The tab handlers read global state from Module1 and PrjData, move
 * shared panels between tab pages, restyle the selector buttons and reload the result views. The
 * reporting routines walk a certification TreeNode hierarchy in which each node's ForeColor
 * encodes that item's state. They match node text or name against a native table of item names,
 * then either copy per-item .rtf result files into a rich text box or build an RTF table of PASS,
 * FAIL and NOT TESTED rows. Several routines return early while Module1.gAtest_flag is 1, while
 * the display thread flag is set, or when no project or DUT is loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using Microsoft.Win32;

namespace LoRa
{
	public partial class Form1 : System.Windows.Forms.Form
	{


		//////////////  Performance test Frame /////////////


		private void set_perf_menu_ato_sub()
		{
            // All widget refreshing is skipped while gAtest_flag is 1. In that case only
            // show_current_work(2) and the gateway auto-test reload below still run.
            if (Module1.gAtest_flag == 0)
            {
                close_my_popup();
                set_cmd_2_dut_certi_visible();
                // Each performance sub-tab shows its own accumulated elapsed time in the shared
                // LB_ELAPSED_TIME_TOTAL label, converted from seconds by Module1.change_sec2str.
                // The gateway report options group is shown only on the gateway auto-test tab.
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                {
                    GR_GW_AUTO_REPORT_OPT.Visible = false;
                    set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
                    LB_ELAPSED_TIME_TOTAL.Text = Module1.change_sec2str(Module1.gPerfPerElapsedTime);
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                {
                    LB_ELAPSED_TIME_TOTAL.Text = Module1.change_sec2str(Module1.gPerfLbtElapsedTime);
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    GR_GW_AUTO_REPORT_OPT.Visible = true;
                    LB_ELAPSED_TIME_TOTAL.Text = Module1.change_sec2str(Module1.gPerfNonRegElapsedTime);
                }

                // Test item visibility is rebuilt only when gOpeningDutDataflag is 0.
                if (Module1.gOpeningDutDataflag == 0)
                {
                    setup_test_item_vis_ato_class_n_mode_in_perftab();
                }

                set_perf_sel_sub_color();

                // The main result box is cleared when no real project or DUT is loaded: a project
                // name of .\ or NONE, a DUT name of NONE, or an empty DUT selection.
                if (PrjData.PrjName.Equals(".\\")
                || PrjData.PrjName.Equals("NONE")
                || PrjData.DutName.Equals("NONE")
                || CB_DUT_LIST.Text.Length == 0)
                {
                    richTextBox1.Clear();
                }
            }
            show_current_work(2);


            
            // The gateway auto-test parameters and the saved non-regression results for
            // gCurGwTestSel are reloaded on every call, whatever the value of gAtest_flag.
            if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
            {
                set_perf_gw_auto_params(Module1.gCurGwTestSel);
                read_perf_gw_nrt_test_result_from_file(Module1.gCurGwTestSel);
            }
        }

		// TAB_CERTI_SUB.SelectedIndexChanged: ®
		private void TAB_CERTI_SUB_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{

			// gCertTabChanging_flag stays 1 while the popup is closed, the DUT controls are
			// updated and the wait window is removed. It is cleared before
			// set_cmd_2_dut_certi_visible runs.
			Module1.gCertTabChanging_flag = 1;

		  	close_my_popup();              
			
			set_dut_ctrl_condi();

			remov_wait_win();

			Module1.gCertTabChanging_flag = 0;
				
			set_cmd_2_dut_certi_visible();

		}

        private void BT_UTIL_VERIFY_DUT_CMD_Click(object sender, EventArgs e)
        {
            verify_cmd_and_show_result(RTB_DUT_CMD_WIN);
        }

        private void DGRID_DUT_CMD_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            string my_cmd_id = null;
            EventArgs numArgs=null; 
            DataGridViewImageCell img_sel;
            img_sel = null; 

            // RowIndex is -1 for the header row, so double-clicks on the header do nothing.
            if (e.RowIndex >= 0)
            {
                img_sel = DGRID_DUT_CMD.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewImageCell;

                // Column 1 holds the command id. An empty cell has a null Value and is ignored.
                if (DGRID_DUT_CMD.Rows[e.RowIndex].Cells[1].Value == null) return;
                // A newline is appended to the id before Module1.parsing_dut_cmd, and another
                // after its result, so each chosen command lands on its own line of
                // RTB_DUT_CMD_WIN.
                my_cmd_id = DGRID_DUT_CMD.Rows[e.RowIndex].Cells[1].Value.ToString() + "\n";
                RTB_DUT_CMD_WIN.Text = RTB_DUT_CMD_WIN.Text + Module1.parsing_dut_cmd(my_cmd_id) + "\n";
                // The value-changed handler is called directly, with a null EventArgs, after the
                // command text has changed.
                NUM_DUT_CTRL_CMD_ValueChanged(sender, numArgs);
            }
        }

        private void click_cert_buttons_act()
        {
            // The region tab cannot change while gAtest_flag is 1.
            if (Module1.gAtest_flag == 1) return;

            // Versions 1.0.2 and 1.0.3 pick a region-specific tab from the configured region text,
            // and 1.0.4 always uses the combined ALL tab. Any other version text leaves the title
            // and the selected tab as they were.
            if ((LB_CFG_LORA_VER.Text.Contains("1.0.2")) || (LB_CFG_LORA_VER.Text.Contains("1.0.3")))
            {
                // The checks are ordered substring tests. EU_8 is tested first, then US, then KR
                // split by operator text (LoRaWAN or SK), then IN and AS. A KR region with neither
                // operator, or an unrecognised region, falls through to the EU868 default.
                if (LB_CFG_REGION.Text.Contains("EU_8"))
                {
                    LB_CERT_REGION_TITLE.Text = "EU868";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                }
                else if (LB_CFG_REGION.Text.Contains("US"))
                {
                    LB_CERT_REGION_TITLE.Text = "US915";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_US;
                }
                else if (LB_CFG_REGION.Text.Contains("KR") && LB_CFG_LORA_OP.Text.Contains("LoRaWAN"))
                {
                    LB_CERT_REGION_TITLE.Text = "KR920";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_KR;
                }
                else if (LB_CFG_REGION.Text.Contains("KR") && LB_CFG_LORA_OP.Text.Contains("SK"))
                {
                    LB_CERT_REGION_TITLE.Text = " SKT ";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_SKT;
                }
                else if (LB_CFG_REGION.Text.Contains("IN"))
                {
                    LB_CERT_REGION_TITLE.Text = "IN865";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_IN;
                }
                else if (LB_CFG_REGION.Text.Contains("AS"))
                {
                    LB_CERT_REGION_TITLE.Text = "AS923";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_AS;
                }
                else
                {
                    LB_CERT_REGION_TITLE.Text = "EU868";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                }
                
            }
            else if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
            {
                LB_CERT_REGION_TITLE.Text = " ALL ";
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
            }
        }

        /// <summary>
        /// Restores a selector button to the unselected look: cornflower-blue text on white.
        /// </summary>
        private void set_btns_unsel(Button myBtn)
        {
            Color fcol = Color.CornflowerBlue;
            myBtn.ForeColor = fcol;
            Color bcol = Color.White;
            myBtn.BackColor = bcol;
        }

        /// <summary>
        /// All five utility selector buttons are reset first, so at most one button, the one
        /// matching the current sub-tab, ends up highlighted.
        /// </summary>
        private void set_util_sel_sub_color()
        {
            set_btns_unsel(BT_UTIL_NST_SG); 
            set_btns_unsel(BT_UTIL_NST_SA); 
            set_btns_unsel(BT_UTIL_MFG);
            set_btns_unsel(BT_UTIL_FUOTA_CERT);
            set_btns_unsel(BT_UTIL_FUOTA_RWC);
            gui_enable_all_util_sub();

            // The highlight color follows the theme radio buttons. If none of the three is
            // checked, bcol stays the default empty Color.
            Color bcol = new Color();
            Color fcol = Color.White;
            if (RB_BLUE.Checked) bcol = Color.Blue;
            else if (RB_GRAY.Checked) bcol = Color.DimGray;
            else if (RB_GREEN.Checked) bcol = Color.DarkGreen;
            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
            {              
                // On the shared NST tab, the button to highlight is chosen by the text of
                // CB_NST_TRX, which the SG and SA click handlers set just before they switch tabs.
                if (CB_NST_TRX.Text.Equals("SG")) { BT_UTIL_NST_SG.BackColor = bcol; BT_UTIL_NST_SG.ForeColor = fcol; }
                else if (CB_NST_TRX.Text.Equals("SA")) {  BT_UTIL_NST_SA.BackColor = bcol; BT_UTIL_NST_SA.ForeColor = fcol; }
            }
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG) { BT_UTIL_MFG.BackColor = bcol; BT_UTIL_MFG.ForeColor = fcol; }
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC) { BT_UTIL_FUOTA_RWC.BackColor = bcol; BT_UTIL_FUOTA_RWC.ForeColor = fcol; }
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
            {
                // The FUOTA certification button is highlighted only while it is visible.
                if (BT_UTIL_FUOTA_CERT.Visible == true) { BT_UTIL_FUOTA_CERT.BackColor = bcol; BT_UTIL_FUOTA_CERT.ForeColor = fcol; }
            }

        }

        private void set_util_menu_ato_sub()
        {
            close_my_popup();
            myDebug_msg("set_util_menu_ato_sub()");
            // gChangingMainMenuFlag is set to 1 for the whole refresh and reset to 0 at its end.
            if (Module1.gAtest_flag == 0)
            {
                Module1.gChangingMainMenuFlag = 1;
                set_cmd_2_dut_certi_visible();

                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
                {
                    // PN_NST_PROT_EXT is one panel shared by the MFG and NST tabs. Adding it to a
                    // tab's Controls reparents it, so it is moved into whichever tab is now shown
                    // before its values are reloaded from memory.
                    TAB_UTIL_MFG.Controls.Add(PN_NST_PROT_EXT);
                    set_nst_trx();
                    set_nst_values_from_mem();
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                {
                    TAB_UTIL_NST.Controls.Add(PN_NST_PROT_EXT);
                    set_nst_trx();

                    set_nst_values_from_mem();

                    // After the clear, RTB_LOG has no lines, so the label reads LN=0.
                    RTB_LOG.Clear();
                    int sl = RTB_LOG.Lines.Length;
                    LB_LOG_LINE_NUM.Text = "LN=" + sl.ToString();
                }

                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                {
                    // GRB_FUOTA_CONFIG is likewise shared between the two FUOTA tabs and is
                    // reparented here.
                    TAB_UTIL_FUOTA_CERT.Controls.Add(GRB_FUOTA_CONFIG);
                    Point ap = TREE_CERTI_FT_TC.Location;
                    Size asi = TREE_CERTI_FT_TC.Size;
                    // The group is placed at X=14, 3 pixels below the test case tree. For example,
                    // a tree at Y=40 with height 300 puts the group at Y=343.
                    Point na = new Point(14, ap.Y+asi.Height+3);
                    GRB_FUOTA_CONFIG.Location = na;
                    // The parameter captions come from the FUOTA item index computed from the
                    // current title index and node index.
                    setup_fuota_certi_test_params_text(Module1.get_fuota_item_idx(Module1.gFuotaCerti_Title_idx, Module1.gFuotaCerti_NodeIndex));
                    set_fuota_params_from_mem(); 
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                {
                    TAB_UTIL_FUOTA_RWC.Controls.Add(GRB_FUOTA_CONFIG);
                    Point fg = new Point(14, 35);
                    GRB_FUOTA_CONFIG.Location = fg;
                    // The RWC tab uses caption set 9, a fixed position near the top of the tab and
                    // its own group title.
                    setup_fuota_certi_test_params_text(9);
                    GRB_FUOTA_CONFIG.Text = "FUOTA PARAMETERS";
                    set_fuota_params_from_mem();
                }
                
                set_util_sel_sub_color();

                show_current_work(4);

                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                {
                    RTB_TMP.Clear(); 
                    // RTB_TMP is cleared before the FUOTA certification summary table is built
                    // into richTextBox1.
                    create_cert_summary_table(_Certi_t.Fuota_cert, richTextBox1);
                    try
                    {
                        // Clipboard access can throw when another process holds the clipboard; any
                        // failure here is ignored.
                        Clipboard.Clear();
                    }
                    catch (Exception e)
                    {
                    }
                }
                else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC)
                {
                    richTextBox1.Clear();
                    try
                    {
                        // The RWC view loads the saved <DutName>_FUOTA_RESULT.rtf from the DUT
                        // folder. Any exception from the read is swallowed.
                        read_file_copy_rtb(PrjData.DutPath + "\\" + PrjData.DutName + "_FUOTA_RESULT.rtf", richTextBox1);
                    }
                    catch (Exception e)
                    {
                    }
                }
                // A pending NST parameter change is signalled by painting the sync button pale
                // green.
                if (Module1.gChangedNstParmas_Flag == 1)
                {
                    Color bagcl = Color.PaleGreen;
                    BT_SYNC_NST.BackColor = bagcl;
                }
                Module1.gChangingMainMenuFlag = 0;
            }           
        }

        private void BT_UTIL_MFG_Click(object sender, EventArgs e)
        {
            // While the display thread flag is set, tab switches are refused and only the wait
            // popup is shown.
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            // The current NST entries are saved to memory before CB_NST_TRX is reset and the tab
            // changes, so set_util_menu_ato_sub can reload them for the new mode.
            save_nst_values_to_mem();
            CB_NST_TRX.Items.Clear();
            CB_NST_TRX.Items.Add("MFG");
            CB_NST_TRX.Text = "MFG";
            // The tab must be selected before set_util_menu_ato_sub is called, because that
            // routine branches on TAB_UTIL_SUB.SelectedTab.
            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_MFG;
            set_util_menu_ato_sub();
        }

        private void BT_UTIL_NST_SG_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            save_nst_values_to_mem();
            CB_NST_TRX.Items.Clear();
            CB_NST_TRX.Items.Add("SG");
            CB_NST_TRX.Text = "SG";
            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
            set_util_menu_ato_sub();
            // The protocol panel scroll is reset. With Value at 0 the formula always gives Top =
            // 0; for example, heights 300 and 500 give (300-500)*5*0/100 = 0.
            VSCR_NST_PROT.Value = 0;
            Size vscr_svs = VSCR_NST_PROT.Size;
            Size vscr_svs2 = PN_NST_PROT_INN.Size;
            PN_NST_PROT_INN.Top = (vscr_svs.Height - vscr_svs2.Height) * 5 * VSCR_NST_PROT.Value / 100;
        }

        private void BT_UTIL_NST_SA_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            // Follows the same sequence as the SG handler, with SA as the only transceiver choice.
            save_nst_values_to_mem();
            CB_NST_TRX.Items.Clear();
            CB_NST_TRX.Items.Add("SA");
            CB_NST_TRX.Text = "SA";
            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
            set_util_menu_ato_sub();
            VSCR_NST_PROT.Value = 0;
            Size vscr_svs = VSCR_NST_PROT.Size;
            Size vscr_svs2 = PN_NST_PROT_INN.Size;
            PN_NST_PROT_INN.Top = (vscr_svs.Height - vscr_svs2.Height) * 5 * VSCR_NST_PROT.Value / 100;
        }


        private void BT_UTIL_FUOTA_CERT_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            // Both the NST and the FUOTA parameters are saved before the switch, because the FUOTA
            // tabs reload their fields from memory.
            save_nst_values_to_mem();
            save_fuota_params_to_mem();
            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_CERT;
            set_util_menu_ato_sub();
        }

        private void BT_UTIL_FUOTA_RWC_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            save_nst_values_to_mem();
            save_fuota_params_to_mem();
            TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_RWC;
            set_util_menu_ato_sub();
        }

        // display the test title upper side
        private void display_certi_report_result_title(_Certi_t CERT_ID)
        {

            int title_idx = 0;
            string my_toxt2 = null;

            // Text is written through SetText with id 1000. Each font and color is set on
            // richTextBox1's selection before the text it is meant to style.
            SetText(1000, "\n\t\t");

            title_idx = 0;

            richTextBox1.SelectionFont = new Font("Calibri", 20, FontStyle.Bold | FontStyle.Underline);
            Color tcol1 = Color.DarkBlue;
            richTextBox1.SelectionColor = tcol1;
            // Each certification kind writes its own heading and takes its current title index
            // from Module1. An unmatched value leaves title_idx at 0.
            if (CERT_ID == _Certi_t.EU_cert)
            {
                SetText(1000, "PRE-CERTIFICATION TEST RESULT (EU)" + "\n\n");
                title_idx = Module1.gEuCerti_Title_idx;
            }
            else if (CERT_ID == _Certi_t.US_cert)
            {
                SetText(1000, "PRE-CERTIFICATION TEST RESULT (US)" + "\n\n");
                title_idx = Module1.gUsCerti_Title_idx;
            }
            else if (CERT_ID == _Certi_t.AS_cert)
            {
                SetText(1000, "PRE-CERTIFICATION TEST RESULT (AS)" + "\n\n");
                title_idx = Module1.gAsCerti_Title_idx;
            }
            else if (CERT_ID == _Certi_t.KR_cert)
            {
                SetText(1000, "PRE-CERTIFICATION TEST RESULT (KR)" + "\n\n");
                title_idx = Module1.gKrCerti_Title_idx;
            }
            else if (CERT_ID == _Certi_t.IN_cert)
            {
                SetText(1000, "PRE-CERTIFICATION TEST RESULT (IN)" + "\n\n");
                title_idx = Module1.gInCerti_Title_idx;
            }
            else if (CERT_ID == _Certi_t.SK_cert)
            {
                SetText(1000, "CERTIFICATION TEST RESULT (SKT)" + "\n\n");
                title_idx = Module1.gSkCerti_Title_idx;
            }  
            else if (CERT_ID == _Certi_t.ALL_cert)
            {
                // For the combined ALL certification, the heading uses the first two characters of
                // the region label; for example, EU_868 gives (EU).
                SetText(1000, "PRE-CERTIFICATION TEST RESULT (" + LB_CFG_REGION.Text.Substring(0, 2) + ")" + "\n\n");
                title_idx = Module1.gAllCerti_Title_idx;
            }
            else if (CERT_ID == _Certi_t.Fuota_cert)
            {
                SetText(1000, "FUOTA CERTIFICATION TEST RESULT" + "\n\n");
                title_idx = Module1.gFuotaCerti_Title_idx;
            }

            richTextBox1.SelectionFont = new Font("Calibri", 14.5f, FontStyle.Bold);
            Color tcol2 = Color.Black;
            richTextBox1.SelectionColor = tcol2;

            // The category line is looked up from the certification kind and title index and is
            // written in 14.5 pt bold black.
            my_toxt2 = get_cert_test_category_str(CERT_ID, title_idx);

            SetText(1000, my_toxt2);

            // The selection font is set back to 8.25 pt regular, so text written afterwards is not
            // styled as a heading.
            richTextBox1.SelectionFont = new Font("Calibri", 8.25f, FontStyle.Regular);

          
        }

        /// <summary>
        /// Maps a certification tab to Module1's per-region item index lookup. Any other tab,
        /// including TAB_CERTI_ALL, yields 0.
        /// </summary>
        private int get_tested_item_index_certi_test_ato_region(TabPage RgTab, int title_idx, int sub_idx)
        {
            int index = 0;
            if (RgTab == TAB_CERTI_EU) index = Module1.get_tested_item_index_eu_certi_test(title_idx, sub_idx);
            else if (RgTab == TAB_CERTI_US) index = Module1.get_tested_item_index_us_certi_test(title_idx, sub_idx);
            else if (RgTab == TAB_CERTI_AS) index = Module1.get_tested_item_index_as_certi_test(title_idx, sub_idx);
            else if (RgTab == TAB_CERTI_KR) index = Module1.get_tested_item_index_kr_certi_test(title_idx, sub_idx);
            else if (RgTab == TAB_CERTI_IN) index = Module1.get_tested_item_index_in_certi_test(title_idx, sub_idx);
            else if (RgTab == TAB_CERTI_SKT) index = Module1.get_tested_item_index_sk_certi_test(title_idx, sub_idx);
            else if (RgTab == TAB_UTIL_FUOTA_CERT) index = Module1.get_tested_item_index_fuota_certi_test(title_idx, sub_idx); 
            
            return index;
        }
        /// <summary>
        /// A linear scan that returns the first index in item_name[0..list_numb) whose text is
        /// contained in test_name. Each sbyte* entry is converted with new string, so it must be
        /// NUL-terminated. Order matters: if entry 3 is TC1 and test_name starts with TC12, then 3
        /// is returned even when a later entry is TC12. A match at 0 and no match both return 0, so
        /// callers accept only indexes greater than 0.
        /// </summary>
        private unsafe int find_tested_item_index_by_name(sbyte** item_name, string test_name, int list_numb)
        {
            var char_index = 0;
            var ret_index = 0;
            
            for (char_index = 0  /* 0 is not valid */; char_index < list_numb; char_index++)
            {
                if (test_name.Contains(new string(item_name[char_index])))
                {
                    return char_index;
                }
            }

            return ret_index;
        }

        /// <summary>
        /// Recursively appends the stored results of a tree node and its descendants to
        /// RTB_SUMMARY. Nothing is written when no project or DUT is loaded. Exceptions are
        /// swallowed separately for the node's own block and for the child loop.
        /// </summary>
        private unsafe void gather_cert_result_in_summary(TreeNode treeNode, string FnamePath, sbyte** item_name, sbyte** tested_fname, int list_numb)
        {
            TreeNode treeNode2 = null;
            IEnumerator myEnum = null;
            int item_idx = 0;

            string[] strSplit = null;
            string token_Text = null;

            if ((PrjData.PrjName.Equals(".\\"))
            || (PrjData.PrjName.Equals("NONE"))
            || (PrjData.DutName.Equals("NONE"))
            || (CB_DUT_LIST.Text.Length == 0)) return;

            myEnum = treeNode.Nodes.GetEnumerator();

            item_idx = 0;

            try
            {
                RTB_SUMMARY.SelectionFont = new Font("Calibri", 10, FontStyle.Underline);

                    // The node itself is handled first. When its text matches an item, Gray or
                    // Black produce a title box plus a Not Tested note. Other colors copy the
                    // result file, and a nonzero read result adds a title box and a failure note.
                    item_idx = find_tested_item_index_by_name(item_name, treeNode.Text, list_numb);

                    if ((item_idx > 0) && (item_idx < list_numb))
                    {
                        int read_result = 0;
                        Color ftcol = Color.Gray;
                        Color ftcol2 = Color.Black;

                        if (!(treeNode.ForeColor == ftcol) && !(treeNode.ForeColor == ftcol2))
                        {
                            // The file name comes from the tested_fname entry at the same index as
                            // the matching item_name entry, so the two tables must be parallel and
                            // at least list_numb long.
                            read_result = read_file_copy_rtb(FnamePath + new string(tested_fname[item_idx]) + ".rtf", RTB_SUMMARY);

                            if (read_result != 0)
                            {
                                // A heading for the node is built in RTB_TMP and copied into
                                // RTB_SUMMARY ahead of the failure note.
                                Module1.make_title_box(RTB_TMP, treeNode.Text);
                                copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
                                SetText(2001, "\t" + " : Fail to the result file" + "\n\n\n");
                            }
                        }
                        else
                        {
                            Module1.make_title_box(RTB_TMP, treeNode.Text);
                            copy_rtf_to_rtf(RTB_TMP, RTB_SUMMARY);
                            SetText(2001, "\t" + " : Not Tested" + "\n\n\n");
                        }
                    }
            }
            catch (Exception e)
            {

            }

            // An exception in the node's own block does not stop the child loop below.
            try
            {
                while (myEnum.MoveNext())
                {
                    treeNode2 = (TreeNode)myEnum.Current;

                    // The indent depth follows the dot count of the child text. A text that splits
                    // into three pieces on '.', such as 3.1.2 Name, gets two indents of two
                    // spaces.
                    strSplit = treeNode2.Text.Split(Module1.myStr2CharArr("."));

                    int strlng = strSplit.Length - 1;

                    token_Text = "";

                   for (int i = 0; i < strlng; i++)
                    {
                        token_Text = token_Text + "  ";
                    }

                    set_showtext_11_bold();
                    SetText(2001, token_Text + treeNode2.Text + "\n\n");

                    RTB_SUMMARY.SelectionFont = new Font("Calibri", 10, FontStyle.Underline);

                    // Children whose Name contains TITLE are headings only. Other children get a
                    // status line or their copied result file.
                    if (!treeNode2.Name.Contains("TITLE"))
                    {
                        item_idx = find_tested_item_index_by_name(item_name, treeNode2.Text, list_numb);

                        if ((item_idx > 0) && (item_idx < list_numb))
                        {
                            Color fcol3 = Color.Gray;
                            // Inside the loop, Gray means not available and Black means not
                            // tested; any other color reads the result file.
                            if (treeNode2.ForeColor == fcol3)
                            {
                                SetText(2001, "\t" + " : Not available item" + "\n\n\n");
                            }
                            else
                            {
                                Color fcol4 = Color.Black;
                                if (!(treeNode2.ForeColor == fcol4))
                                {
                                    int read_result = read_file_copy_rtb(FnamePath + new string(tested_fname[item_idx]) + ".rtf", RTB_SUMMARY);

                                    if (read_result != 0)
                                    {
                                        SetText(2001, "\t" + "\t" + " : Fail to the result file" + "\n\n\n");
                                    }
                                }
                                else
                                {
                                    SetText(2001, "\t" + "\t" + " : Not Tested" + "\n\n\n");
                                }
                            }
                        }

                    }
                    // Subtrees are handled by recursion after a 10 ms pause. The recursive call
                    // handles the child again as its own node before it walks the child's
                    // children.
                    if ((treeNode2.Nodes.Count) > 0)
                    {
                        System.Threading.Thread.Sleep(10);
                        gather_cert_result_in_summary(treeNode2, FnamePath, item_name, tested_fname, list_numb);
                    }
                }
            }
            catch (Exception e)
            {

            }
        }


        /// <summary>
        /// Recursively builds an RTF table string with one three-column row per reported child,
        /// appends it to tb and returns the extended string, so each caller must keep the returned
        /// value. level is incremented on entry, and each row gets four spaces per level above the
        /// first: a top call with level 0 adds no indent, and its children get four spaces.
        /// </summary>
        private unsafe string disp_cert_result_n_make_table(_Certi_t Cert_idx, TreeNode treeNode, sbyte** item_name,  int list_numb, string tb, int level)
        {
            int i = 0;

            int item_idx = 0;
            int found_idx = 0;
            string get_dec = null;
            string pn_dec = null;
            string res_txt = null;
            int res_udv = 0;
            string new_line_st=null;


            try
            {
                new_line_st = "\\b " + "\t" + "  \\cell " + "\t" + "\\cell "  + " " + "\\b0 \\cell \\row ";
                // pn_dec starts a new RTF table row with single-line row and cell borders and
                // three cells whose right edges sit at 6000, 7500 and 9000 twips. It then enters
                // the table at 10 pt, since fs20 is given in half-points.
                pn_dec = "\\trowd" + "\\trgaph208" + "\\trleft-108"
                    + "\\trbrdrt" + "\\brdrs" + "\\brdrw10" + "\\brdrcf1 " 
					+ "\\trbrdrl"  + "\\brdrs" + "\\brdrw10" + "\\brdrcf1 " 
					+ "\\trbrdrb" + "\\brdrs" + "\\brdrw10" + "\\brdrcf1 " 
					+ "\\trbrdrr" + "\\brdrs" + "\\brdrw10" + "\\brdrcf1 "
                    + "\\clbrdrt" + "\\brdrw15" + "\\brdrs"
                    + "\\clbrdrl" + "\\brdrw15" + "\\brdrs" 
					+ "\\clbrdrb" + "\\brdrw15" + "\\brdrs" 
					+ "\\clbrdrr" + "\\brdrw15" + "\\brdrs " + "\\cellx6000 "
					+ "\\clbrdrt" + "\\brdrw15" + "\\brdrs" 
					+ "\\clbrdrl"  + "\\brdrw15" + "\\brdrs" 
					+ "\\clbrdrb" + "\\brdrw15" + "\\brdrs" 
					+ "\\clbrdrr" + "\\brdrw15" + "\\brdrs " + "\\cellx7500 "
					+ "\\clbrdrt" + "\\brdrw15" + "\\brdrs" 
					+ "\\clbrdrl" + "\\brdrw15" + "\\brdrs" 
					+ "\\clbrdrb" + "\\brdrw15" + "\\brdrs" 
					+ "\\clbrdrr" + "\\brdrw15" + "\\brdrs " + "\\cellx9000 "
                    + "\\intbl" + "\\fs20 ";

                res_udv = 0;
                item_idx = 0;
                found_idx = 0;
                res_txt = "";
                get_dec = "";
                level = level + 1;

                try
                {
                    for (i = 0; i < (level - 1); i++)
                    {
                        get_dec = get_dec + "    ";
                    }

                    for (item_idx = 0; item_idx < treeNode.Nodes.Count; item_idx++)
                    {
                        // A child's ForeColor encodes its outcome: Blue is PASS with res_udv 1,
                        // Red is FAIL with -1, and any other color is NOT TESTED with 0.
                        Color fcol2 = Color.Blue;
                        if (treeNode.Nodes[item_idx].ForeColor == fcol2)
                        {
                            res_udv = 1;
                        }
                        else
                        {
                            Color fcol = Color.Red;
                            if (treeNode.Nodes[item_idx].ForeColor == fcol)
                            {
                                res_udv = -1;
                            }
                            else
                            {
                                res_udv = 0;
                            }
                        }

                        Color fcol3 = Color.Blue;
                        if (treeNode.Nodes[item_idx].ForeColor == fcol3)
                        {
                            res_txt = "   PASS";
                        }
                        else
                        {
                            Color fcol = Color.Red;
                            if (treeNode.Nodes[item_idx].ForeColor == fcol)
                            {
                                res_txt = "   FAIL";
                            }
                            else
                            {
                                res_txt = "NOT TESTED";
                            }
                        }

                        // A TITLE node always gets a row with its outcome in the middle cell.
                        // Titles without a dot are set bold, and every title row ends with b0 to
                        // turn bold off.
                        if (treeNode.Nodes[item_idx].Name.Contains("TITLE"))
                        {
                            if (treeNode.Nodes[item_idx].Text.Contains("."))
                            {
                                tb = tb + get_dec + pn_dec + treeNode.Nodes[item_idx].Text + "  \\cell " + res_txt + "\\cell " + " " + "\\b0 \\cell \\row ";
                            }
                            else
                            {
                                tb = tb + get_dec + pn_dec + "\\b " + treeNode.Nodes[item_idx].Text + "  \\cell " + res_txt + "\\cell " + " " + "\\b0 \\cell \\row ";
                            }
                        }
                        else
                        {

                            // Non-title nodes are matched by Text when Cert_idx is 0 or ALL_cert,
                            // and by Name otherwise. They get a row, with cells from
                            // Module1.get_result_text_for_table, only for a match index above 0
                            // and below list_numb.
                            if ((int)Cert_idx == 0)
                            {
                                found_idx = find_tested_item_index_by_name(item_name, treeNode.Nodes[item_idx].Text, list_numb);
                            }
                            else if (Cert_idx == _Certi_t.ALL_cert)
                            {
                                found_idx = find_tested_item_index_by_name(item_name, treeNode.Nodes[item_idx].Text, list_numb);
                            }
                            else
                            {
                                found_idx = find_tested_item_index_by_name(item_name, treeNode.Nodes[item_idx].Name, list_numb);
                            }
                            if ((found_idx > 0) && (found_idx < list_numb))
                            {
                                tb = tb + get_dec + pn_dec + treeNode.Nodes[item_idx].Text + Module1.get_result_text_for_table(res_udv);
                            }
                        }

                        // Children recurse with the updated tb and the incremented level, so
                        // nested rows are indented one step further.
                        if (treeNode.Nodes[item_idx].Nodes.Count > 0)
                        {
                            tb = disp_cert_result_n_make_table(Cert_idx, treeNode.Nodes[item_idx], item_name, list_numb, tb, level);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception stops the walk of this node, shows a message and returns the
                    // rows gathered so far.
                    MessageBox.Show("summary table error 1");
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("summary table error 2");
            }

            return tb;
        }

        /// <summary>
        /// Follows the same walk as gather_cert_result_in_summary, but appends plain text and file
        /// contents to the given TargetRtb, with no indentation and no title boxes.
        /// </summary>
        private unsafe void disp_cert_result_in_showbox(RichTextBox TargetRtb, TreeNode treeNode, string FnamePath, sbyte** item_name, sbyte** tested_fname, int list_numb)
        {
            TreeNode treeNode2 = null;
            IEnumerator myEnum = null;

            int item_idx = 0;
            int read_result = 0;
            string token_Text = "";

            if ((PrjData.PrjName.Equals(".\\"))
            || (PrjData.PrjName.Equals("NONE"))
            || (PrjData.DutName.Equals("NONE"))
            || (CB_DUT_LIST.Text.Length == 0)) return;

            myEnum = treeNode.Nodes.GetEnumerator();

            try
            {

                set_showtext_regular();

                // The node itself gets a line with its text when it matches an item. Gray or Black
                // mean Not Tested, and other colors read its result file; an exception during that
                // read leaves read_result unchanged.
                item_idx = find_tested_item_index_by_name(item_name, treeNode.Text, list_numb);

                if ((item_idx > 0) && (item_idx < list_numb))
                {
                    TargetRtb.AppendText(treeNode.Text + "\n\n");
                    Color fcol = Color.Gray;
                    Color fcol2 = Color.Black;
                    if (!(treeNode.ForeColor == fcol) && !(treeNode.ForeColor == fcol2))
                    {
                        try
                        {
                            read_result = read_file_copy_rtb(FnamePath + new string(tested_fname[item_idx]) + ".rtf", TargetRtb);
                        }

                        catch (Exception e)
                        {

                        }

                        if (read_result != 0)
                        {
                            TargetRtb.AppendText("\t" + " : Fail to the result file" + "\n\n\n");
                        }
                    }
                    else
                    {
                        TargetRtb.AppendText("\t" + " : Not Tested" + "\n\n\n");
                    }
                }

            }
            catch (Exception e)
            {

            }

            try
            {
                while (myEnum.MoveNext())
                {
                    treeNode2 = (TreeNode)myEnum.Current;

                    set_showtext_regular();
                    string[] strSplit = treeNode.Text.Split(Module1.myStr2CharArr("."));

                    int strlng = strSplit.Length;

                    token_Text = "";

                    // Each child's text is written on its own line. token_Text is empty, so no
                    // indent is applied.
                    TargetRtb.AppendText(token_Text + treeNode2.Text + "\n\n");

                    if (!treeNode2.Name.Contains("TITLE"))
                    {
                        item_idx = find_tested_item_index_by_name(item_name, treeNode2.Text, list_numb);

                        if ((item_idx > 0) && (item_idx < list_numb))
                        {
                            Color fcol3 = Color.Gray;
                            if (treeNode2.ForeColor == fcol3)
                            {
                                TargetRtb.AppendText("\t" + " : Not available item" + "\n\n\n");
                            }
                            else
                            {

                                Color fcol5 = Color.Black;
                                if (!(treeNode2.ForeColor == fcol5))
                                {
                                    try
                                    {
                                        // Here a read exception sets read_result to -1, so the
                                        // item is reported as a failed result file.
                                        read_result = read_file_copy_rtb(FnamePath + new string(tested_fname[item_idx]) + ".rtf", TargetRtb);
                                    }
                                    catch (Exception e)
                                    {
                                        read_result = -1;

                                    }

                                    if (read_result != 0)
                                    {
                                        System.Threading.Thread.Sleep(10);
                                        TargetRtb.AppendText("\t" + " : Fail to the result file" + "\n\n\n");
                                    }
                                }
                                else
                                {
                                    TargetRtb.AppendText("\t" + " : Not Tested" + "\n\n\n");
                                }
                            }
                        }

                    }
                    // Children that have their own nodes are walked recursively into the same
                    // TargetRtb.
                    if ((treeNode2.Nodes.Count) > 0)
                    {
                        disp_cert_result_in_showbox(TargetRtb, treeNode2, FnamePath, item_name, tested_fname, list_numb);
                    }
                }
            }
            catch (Exception e)
            {

            }
        }
    }
}
