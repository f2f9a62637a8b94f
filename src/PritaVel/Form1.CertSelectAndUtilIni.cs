/*
 * Closes the floating panels, sizes the DUT list, saves certification test parameters when the
 * selection changes, builds an automatic name for a new DUT, and writes the user's settings to an
 * ini file. Most handlers do nothing while rwc.gAtest_flag is nonzero, so settings and selections
 * are not changed during that state. When a certification tree node is picked, the parameters of
 * the item being left are saved first, and only then is the new title index worked out and its
 * report shown. A new DUT is started by closing the other panels, toggling the creation panel and
 * filling in a suggested name. The settings writer keeps a recent-project list in which slot PRJ_0
 * holds the open project.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using System.IO.Ports;
using Newtonsoft.Json;
using System.Drawing;
using System.Net.Sockets;
using System.IO;
using Read = Newtonsoft.Json.Required;
using System.Runtime.Remoting.Contexts;
using System.Resources;
using Microsoft.Win32;


namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Mode 0 always restores the fixed 279 px width. Any other mode widens the combo by 7 px
        /// per character, but only when the longest name is over 45 characters; for example, 60
        /// characters gives 420 px. Exactly 45 stays at 279 px even though 45 * 7 would be 315. The
        /// panel is always kept 70 px wider than the combo, so 420 gives a 490 px panel.
        /// </summary>
        private void set_dut_list_size_normal(int mode)
        {
            if (mode == 0)
            {
                CB_DUT_LIST.Size = new Size(279, 21);
                PN_NEW_DUT_MAKE.Size = new Size(CB_DUT_LIST.Size.Width + 70, PN_NEW_DUT_MAKE.Size.Height);
            }
            else
            {
                int maxlenk_n = get_dut_fname_max_leng();
                if (maxlenk_n > 45)
                {
                    CB_DUT_LIST.Size = new Size(maxlenk_n * 7, 21);
                }
                else
                {
                    CB_DUT_LIST.Size = new Size(279, 21);
                }
                PN_NEW_DUT_MAKE.Size = new Size(CB_DUT_LIST.Size.Width + 70, PN_NEW_DUT_MAKE.Size.Height);
            }
                
        }
        /// <summary>
        /// Hides every pop-up panel, then shrinks the DUT list back to its fixed width. The control
        /// panel is the one exception to the hiding (see below).
        /// </summary>
        private void close_my_popup()
        {

            //panel dialog
            rwc.Dlg_Visible(PN_CONFIG, false);
            rwc.Dlg_Visible(PN_CREATING_DUT, false);
            rwc.Dlg_Visible(PN_REPORT_LIST_BOX, false);
            rwc.Dlg_Visible(PN_PERF_CW_INF_FREQ_SET, false);
            rwc.Dlg_Visible(PN_DUT_CMD, false);
            rwc.Dlg_Visible(PN_DUT_PORT_CFG, false);
            rwc.Dlg_Visible(PN_REMOTE_PORT_CFG, false);
            rwc.Dlg_Visible(PN_PC_REMOTE_CMD_LIST, false);           
            // The control panel is set visible rather than hidden whenever either scan button's
            // caption contains "STOP", so closing pop-ups leaves it on screen in that state.
            rwc.Dlg_Visible(PN_DORRIBEX5020A_CONTROL, (BT_SCAN_DORRIBEX_COMP.Text.Contains("STOP")
                                               || BT_SCAN_IP.Text.Contains("STOP")) == true ? true : false);
            rwc.Dlg_Visible(PN_GW_IP_CFG, false);
            rwc.Dlg_Visible(PN_PERF_PER_TARGET_CH_INFO, false);
            rwc.Dlg_Visible(PN_PERF_PER_TARGET_CH_INFO, false);

            set_config_win_invisible();
            // Mode 0 gives the fixed 279 px list, undoing any widening done while a pop-up was
            // open.
            set_dut_list_size_normal(0);
            
        }

        /// <summary>
        /// Opens the settings panel only when rwc.gAtest_flag is zero. Other pop-ups are closed
        /// first so this is the only one open, and BringToFront puts it above any overlapping
        /// controls.
        /// </summary>
        private void favorateEnvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 0)
            {
                close_my_popup();
                PN_CONFIG.BringToFront();
                PN_CONFIG.Visible = true;
            }
        }

        private void PN_CLOSEBOX_SET_FAVOR_Click(object sender, EventArgs e)
        {
            PN_CONFIG.Visible = false;
        }

        private void BT_PN_CINFIG_CLOSE_Click(object sender, EventArgs e)
        {
            PN_CONFIG.Visible = false;
        }

        

        private void UpdateEstTimeInfo()
        {
            SetText(LB_ESTI_TIME_TOTAL, time_to_string(rwc.gTotalEstTime));
            SetText(LB_ESTI_TIME_CURR_ITEM, time_to_string(rwc.gCurrItemEstTime));
        }

        /// <summary>
        /// Routes the save to the region-specific saver chosen by the IdNum of the current
        /// certCtrl. All the combined and class variants share the dummy saver. FUOTA, and any id
        /// not listed, saves nothing. It returns without saving when rwc.gAtest_flag is nonzero or
        /// there is no current certCtrl.
        /// </summary>
        private void cert_save_test_params(int test_idx)
        {
            if (rwc.gAtest_flag != 0)
            {
                return;
            }
            else
            {
                certCtrl ctrl = get_cur_certctrl(CERT_SELETIVE);
                if (ctrl == null) return;

                if (ctrl.IdNum == CERTI_ENUM_EU)
                {
                    cert_save_eu_test_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_US)
                {
                    cert_save_us_test_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_AS)
                {
                    cert_save_as_test_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_KR)
                {
                    cert_save_kr_test_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_SK)
                {
                    cert_save_sk_test_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_IN)
                {
                    cert_save_in_test_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_ALL)
                {
                    cert_save_cert_dummy_params(test_idx); 
                }
                else if (ctrl.IdNum == CERTI_ENUM_ALL_RETX)
                {
                    cert_save_cert_dummy_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_ALL_SIMIL)
                {
                    cert_save_cert_dummy_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_ALL_APACK)
                {
                    cert_save_cert_dummy_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_ALL_EDUR)
                {
                    cert_save_cert_dummy_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_CLS_B)
                {
                    cert_save_cert_dummy_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_CLS_C)
                {
                    cert_save_cert_dummy_params(test_idx);
                }
                else if (ctrl.IdNum == CERTI_ENUM_FUOTA)
                {

                }
            }
            return;
        }
        
        /// <summary>
        /// Only title indices 3 and 4 carry EU RX parameters; for any other index the stored values
        /// are left as they were. The RX target PER and power are converted from decimal to double,
        /// and the packet count is truncated to int.
        /// </summary>
        void cert_save_eu_test_params(int idx)
        {
            if (rwc.gAtest_flag != 0)
            {
                return;
            }
            else
            {
                certCtrl ctrl = get_cur_certctrl(CERT_SELETIVE);
                {
                    if ((idx == 3) || (idx == 4))
                    {
                        ctrl.EU_CERTI_RX12_TARGET_PER = (double)NUM_EU_PARAM_RX_TARGET_PER.Value;
                        ctrl.EU_CERTI_RX12_TARGET_POW = (double)NUM_EU_PARAM_RX_TARGET_POW.Value;
                        ctrl.EU_CERTI_RX12_PACKET_NUM = (int)NUM_EU_PARAM_RX_PACKET_NUM.Value;
                    }
                }
            }

        }

        /// <summary>
        /// Handles a click on a certification tree node. The order of steps matters: the previous
        /// item's parameters are saved under the old Title_idx before it is overwritten. Saving
        /// after the update would write the on-screen values into the newly selected item. Nothing
        /// happens while rwc.gAtest_flag is 1 or rwc.gOpeningDutDataflag is 1, or when there is no
        /// current certCtrl or VALID_PRJ_DUT() is false.
        /// </summary>
        private void cert_sel_item_act(System.Windows.Forms.TreeNode Node)
        {
            if (rwc.gAtest_flag == 1)
            {
                return;
            }

            if (rwc.gOpeningDutDataflag == 1)
            {
                return;
            }

            certCtrl CurCertStr = get_cur_certctrl(CERT_SELETIVE);
            if (CurCertStr == null) return;

            // The node's Name is used to look up the title index, while its displayed Text is used
            // to reselect the node in the tree.
            string Text = Node.Name;
            string Text1 = Node.Text;
            string Level = Node.Level.ToString();
            string Index = Node.Index.ToString();
            TreeView TvPTR = CurCertStr.Tree;

            myDebug_msg("cert_sel_item_act() " + Text);

            if (VALID_PRJ_DUT())
            {
                try
                {
                    // Any exception from here on, including an empty tree making Nodes[0] throw,
                    // is swallowed. In that case the selection simply stops partway through.
                    int Plevel = 0;

                    // 변경 전 파라메터값 확인 및 저장
                    cert_save_test_params(CurCertStr.Title_idx);
                    // end

                    CurCertStr.Title_idx = (Text.Length > 0) ? CurCertStr.get_title_idx_using_node_str(Text) : 0;
                    // A level-1 node overrides the name lookup with its position among its
                    // siblings. For example, the third child of the root gives Title_idx 2
                    // whatever its name is. An empty Name on a deeper node gives 0.
                    CurCertStr.Title_idx = (Int32.Parse(Level) == 1) ? Int32.Parse(Index) : CurCertStr.Title_idx;

                    CurCertStr.select_node_by_name(TvPTR, TvPTR.Nodes[0], Text1);
                    CurCertStr.NodeLevel = Int32.Parse(Level);
                    CurCertStr.NodeIndex = Int32.Parse(Index);
                    // Loads the per-item parameter controls for the new Title_idx, so the next
                    // save reads values that belong to this item.
                    set_cert_regional_test_parameter(CurCertStr.Title_idx);  // 인증 각 테스트항목 마다 설정해야 할 파라메터설정
                    Plevel = CurCertStr.NodeLevel;
                    myDebug_msg("cur_level " + Plevel.ToString());

                    // Level 0 is the root node. It shows the region's summary table in
                    // richTextBox1 instead of a single item's report.
                    if (Plevel == 0)
                    {
                        RptChrome.BringToFront();
                        rwc.disp_cert_table_sum = 1;

                        create_cert_summary_table(CurCertStr.IdNum, richTextBox1);

                        try
                        {
                            // Clipboard.Clear throws when another process holds the clipboard;
                            // that failure is ignored so the summary is still shown.
                            Clipboard.Clear();
                        }
                        catch(Exception e2)
                        {

                        }

                        return;
                    }
                    else
                    {
                        rwc.disp_cert_table_sum = 0;
                        RptChrome.BringToFront();
                        myDebug_msg("cert_sel_item_act() display begin");
                        // Any deeper node clears the summary flag and shows the report for the
                        // selected item on the thread started here.
                        show_report_thread(3);                        

                        return;
                    }

                }
                catch (Exception e3)
                {

                }
            }
        }


        /// <summary>
        /// The caption doubles as the state: "▼" means collapsed, so the tree is fully expanded and
        /// the arrow flips. Any other caption collapses everything but then reopens the root, so
        /// top-level items stay visible. An empty tree makes Nodes[0] throw.
        /// </summary>
        private void set_expand_cert_items(Button BT, TreeView TREE)
        {
            if (BT.Text.Equals("▼"))
            {
                BT.Text = "▲";
                TREE.ExpandAll();
            }
            else
            {
                BT.Text = "▼";
                TREE.CollapseAll();
                TREE.Nodes[0].Expand();
            }
        }
        /// <summary>
        /// All the region buttons share the toggle. The sender is cast to Button, so these handlers
        /// must only be wired to Button controls.
        /// </summary>
        private void BT_CERTI_EU_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_EU_TC);
        }
        private void BT_CERTI_US_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_US_TC);
        }
        private void BT_CERTI_AS_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_AS_TC);
        }
        private void BT_CERTI_SK_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_SK_TC);
        }
        private void BT_CERTI_KR_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_KR_TC);
        }
        private void BT_CERTI_IN_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_IN_TC);
        }
        private void BT_CERTI_ALL_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items((Button)sender, TREE_CERTI_ALL_TC);
        }
        /// <summary>
        /// Builds the suggested name only when auto naming is checked; otherwise TB_NEW_DUT_NAME is
        /// left untouched. For example, type text containing "END", region "EU_868", version
        /// "1.0.3" and class "CLASS A" give "EDT_EU868_V103_CLASSA", followed by the multi-channel
        /// suffix.
        /// </summary>
        private void set_default_new_name()
        {
            // Runs before the name is assembled, so the values and Visible flags read below are
            // those left after it.
            set_new_dut_opt();
            if (CK_AUTO_DUT_NAMING.Checked)
            {
                string New_DutName = "";
                // Any type text without "END" falls back to the "GWT" prefix.
                New_DutName += CB_NEW_DUT_TYPE.Text.Contains("END") ? "EDT" : "GWT";
                New_DutName += "_" + CB_NEW_DUT_REGION.Text.Replace("_", "");
                New_DutName += "_V" + CB_NEW_LORAWAN_VER.Text.Replace(".", "");

                New_DutName += "_" + CB_NEW_CLASS.Text.Replace(" ", "");

                // KR, CN, or Asia

                if ((CB_NEW_DUT_REGION.Text.Contains("KR")) || (CB_NEW_DUT_REGION.Text.Contains("AS")) || (CB_NEW_DUT_REGION.Text.Contains("CN")))
                {
                    // KR, CN
                    New_DutName += "_" + CB_NEW_OPERATOR.Text.ToUpper();

                    // Region matching uses substring tests, so any region text containing "CN"
                    // gets the channel plan. That plan is added only while its combo is visible.
                    if (CB_NEW_DUT_REGION.Text.Contains("CN"))
                    {
                        New_DutName += CB_NEW_CN_CH_PLAN.Visible ? "_" + CB_NEW_CN_CH_PLAN.Text : "";
                    }
                    if (CB_NEW_DUT_REGION.Text.Contains("AS"))
                    {
                        // The offset is added only while its control is visible. A value of 2 adds
                        // "_Fofs2".
                        New_DutName += NUM_NEW_AS_FREQ_OFS.Visible ? "_Fofs" + NUM_NEW_AS_FREQ_OFS.Value.ToString() : "";
                    }
                }

                // The multi-channel suffix is always appended last, even when the region branch
                // added nothing.
                TB_NEW_DUT_NAME.Text = New_DutName + get_new_multi_ch_mod_str();
                
                



            }
            
        }
        /// <summary>
        /// A demo project blocks DUT creation before any panel is touched. In every other case
        /// richTextBox1 is cleared at the end, even when no project is open.
        /// </summary>
        private void new_dut_btn_click()
        {
            if (rwc.gDemoPrjFlag == 1)
            {
                MessageBox.Show("Cannot create a dut with demo project\nCreate a new project");
                return;
            }

            rwc.Dlg_Visible(PN_CONFIG, false);
            rwc.Dlg_Visible(PN_CREATING_DUT, false);
            rwc.Dlg_Visible(PN_REPORT_LIST_BOX, false);
            rwc.Dlg_Visible(PN_DUT_CMD, false);
            rwc.Dlg_Visible(PN_DUT_PORT_CFG, false);
            rwc.Dlg_Visible(PN_DORRIBEX5020A_CONTROL, (BT_SCAN_DORRIBEX_COMP.Text.Contains("STOP")
                                               || BT_SCAN_IP.Text.Contains("STOP")) == true ? true : false);

            // "NONE" is the project name used when no project is open, and it stops the creation
            // panel from opening.
            if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("Please, create or open a project first!", "New DUT File", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // A second click while the creation panel is showing hides it. The name is still
                // regenerated after either branch.
                if (PN_CREATING_DUT.Visible == false)
                    rwc.Dlg_Visible(PN_CREATING_DUT, true);
                else
                    PN_CREATING_DUT.Visible = false;

                set_default_new_name();

                // Focus goes to the name box so the suggested name can be edited straight away.
                TB_NEW_DUT_NAME.Focus();
            }
            

            richTextBox1.Clear();
        }
        private void BT_NEW_DUT_Click(object sender, EventArgs e)
        {
            this.new_dut_btn_click();
        }

        private void projectToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Writes the LAST_PRJ, PRJ_INFO, UTIL_ENV, UTIL_GW, RS232 and MENUS sections of the
        /// settings file, then marks the file hidden. A recent-list failure shows a message box and
        /// writing goes on. Any other exception is only logged through myDebug_msg, and writing
        /// stops at that point.
        /// </summary>
        private void save_ini_util(string fname)
        {

            try
            {
                ini ini_file = new ini();
                try
                {
                    // If the ini object cannot be set up for fname, nothing at all is written and
                    // no message is shown.
                    ini_file.INIFile(fname);
                }
                catch (Exception e)
                {
                    return;
                }

                
                
                // Each option string starts empty, so a value that matches none of the tests below
                // is written as an empty entry.
                string Arr_RP = "";
                string Arr_MR = "";
                string Arr_MV = "";
                string Arr_RL = "";
                string Arr_SP = "";
                string Arr_SV = "";
                string Arr_MM = "";

                Arr_MR = CK_REMOTE_NEW_WIN.Checked ? "NEW" : "NO";
                Arr_MV = CB_WITHOUT_NAME.Checked ? "NONE" : "ASK";
                Arr_SP = CK_SHOW_SPY.Checked ? "ENABLE" : "DISALBE";

                // NEW2
                if (rwc.selected_main_menu == rwc.MAIN_MENU_CERT) Arr_RL = "CERTI";
                // Main-menu ids are mapped to fixed names. If none matches, MAIN_MENU is written
                // empty.
                if (rwc.selected_main_menu == rwc.MAIN_MENU_PERF) Arr_RL = "PERF";
                if (rwc.selected_main_menu == rwc.MAIN_MENU_LINK) Arr_RL = "LINK_LOG";
                if (rwc.selected_main_menu == rwc.MAIN_MENU_UTIL) Arr_RL = "UTIL";

                // UTIL SUB MENU
                if (rwc.selected_util_sub == rwc.SUB_UTIL_MFG) Arr_MM = "UTIL_MFG";
                if (rwc.selected_util_sub == rwc.SUB_UTIL_NSG) Arr_MM = "UTIL_NST_TX";
                if (rwc.selected_util_sub == rwc.SUB_UTIL_NSA) Arr_MM = "UTIL_NST_RX";
                if (rwc.selected_util_sub == rwc.SUB_UTIL_FTC) Arr_MM = "UTIL_FUOTA_CERT";
                if (rwc.selected_util_sub == rwc.SUB_UTIL_FTR) Arr_MM = "UTIL_FUOTA_RWC";

                try
                {
                    // The open project's file path is stored in PRJ_0 and is also used to skip
                    // duplicates of it in the menu list.
                    string last_prj_in_prj = TB_PROJECT_PATH.Text + ".prj";                    
                    if (projectListToolStripMenuItem1.DropDownItems.Count == 0)
                    {
                        if (!PrjData.PrjName.Equals("NONE"))
                            ini_file.IniWriteValue("LAST_PRJ", "PRJ_0", last_prj_in_prj);
                    }
                    else
                    {
                        // rr is 1 when PRJ_0 holds the open project; menu entries are then written
                        // from PRJ_rr onward in menu order. The test uses the menu position i, so
                        // only the first NUM_SAVED_LAST_PRJ - rr menu entries are considered. For
                        // example, with 5 slots and a menu of [A, current, B]: PRJ_0 is current,
                        // PRJ_1 is A, PRJ_2 is B, and PRJ_3 and PRJ_4 are blanked.
                        int idx = 0;
                        int rr = 0;

                        if (!PrjData.PrjName.Equals("NONE"))
                        {
                            ini_file.IniWriteValue("LAST_PRJ", "PRJ_0", last_prj_in_prj);
                            rr = 1;
                        }
                        else
                        {
                            rr = 0;
                        }
                        
                        if (projectListToolStripMenuItem1.DropDownItems.Count > 0)
                        {
                            for (int i = 0; i < projectListToolStripMenuItem1.DropDownItems.Count; i++)
                            {
                                if ((i < (rwc.NUM_SAVED_LAST_PRJ - rr)) 
                                    && (!projectListToolStripMenuItem1.DropDownItems[i].ToString().Equals(last_prj_in_prj))
                                    && (projectListToolStripMenuItem1.DropDownItems[i].ToString().Length > 0))
                                {
                                    ini_file.IniWriteValue("LAST_PRJ", "PRJ_" + (idx + rr).ToString(), projectListToolStripMenuItem1.DropDownItems[i].ToString());
                                    idx++;
                                }
                            }
                        }
                        // Blanks every slot after the last one written, so a shorter list does not
                        // leave entries from an earlier, longer save in the file.
                        for( int i = idx + rr; i < rwc.NUM_SAVED_LAST_PRJ; i++)
                        {
                            ini_file.IniWriteValue("LAST_PRJ", "PRJ_" + (i).ToString(), "");
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("writing last project file error");
                }

                // Every gSepChar in these texts is replaced by a dot before it is written.
                ini_file.IniWriteValue("PRJ_INFO", "LAST_PRJ_PATH", TB_PROJECT_PATH.Text.Replace(gSepChar, "."));
                ini_file.IniWriteValue("PRJ_INFO", "LAST_PRJ_NAME", TB_PRJ_NAME.Text.Replace(gSepChar, "."));
                ini_file.IniWriteValue("PRJ_INFO", "LAST_DUT_NAME", TB_DUT_NAME.Text.Replace(gSepChar, "."));
                ini_file.IniWriteValue("UTIL_ENV", "IP_ADDR", TB_IPADR.Text.Replace(gSepChar, "."));

                ini_file.IniWriteValue("UTIL_ENV", "DUT_GW_ADDR", TB_DUT_GW_IP.Text.Replace(gSepChar, "."));
                ini_file.IniWriteValue("UTIL_ENV", "DUT_GW_HOST_PORT", TB_GW_HOST_PORT.Text);


                // Saves the form's current outer size as the stored width and height.
                ini_file.IniWriteValue("UTIL_ENV", "FORM_W", Size.Width);
                ini_file.IniWriteValue("UTIL_ENV", "FORM_H", Size.Height);

                ini_file.IniWriteValue("UTIL_ENV", "REPORT_FORMAT", Arr_RP);
                ini_file.IniWriteValue("UTIL_ENV", "REMOTE_WIN", Arr_MR);
                ini_file.IniWriteValue("UTIL_ENV", "FILE_SAVE_ASK", Arr_MV);
                ini_file.IniWriteValue("UTIL_ENV", "VIEW_SPY", Arr_SP);

                // CREATE_DOC is always written as 1, regardless of any control on the form.
                ini_file.IniWriteValue("UTIL_ENV", "CREATE_DOC", 1);

                ini_file.IniWriteValue("UTIL_ENV", "CK_PASTE_CAPTURED_IMG", CK_PASTE_CAPTURED_IMG.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_SHOW_LINKMSG_WHILE_TEST", CK_SHOW_LINKMSG_WHILE_TEST.Checked);                
                ini_file.IniWriteValue("UTIL_ENV", "RELOAD_DUT_CTRL_FILE", CK_RELOAD_DUT_CTRL_AT_START.Checked);

                ini_file.IniWriteValue("UTIL_ENV", "DUT_CTRL_FILE_NAME", PrjData.DutCtrlFname);
                ini_file.IniWriteValue("UTIL_ENV", "CK_PER_GRAPH", CK_SHOW_PER_WIN.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_SPY", CK_SHOW_SPY.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_PERF_PARAM_INIT", CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked);

                ini_file.IniWriteValue("UTIL_ENV", "ZOOM_SCALE", NUM_TEXT_ZOOM.Value.ToString());
                
                ini_file.IniWriteValue("UTIL_ENV", "CK_ATTACH_RAW_DAT_CERTI", CK_ATTACH_RAW_DAT_CERTI.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_STOP_LINK_AFTER_CERT_TEST", CK_STOP_LINK_AFTER_CERT_TEST.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_CERT_ADR", CK_CERT_ADR.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_CERT_OPT_DR", CK_CERT_OPT_DR.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_CERT_PERM_C", CK_CERT_PERM_C.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_STOP_LINK_AFTER_PERF_TEST", CK_STOP_LINK_AFTER_PERF_TEST.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_SHOW_GW_LEGEND", CK_SHOW_GW_LEGEND.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_SHOW_GW_GRAPH_DOT", CK_SHOW_GW_GRAPH_DOT.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_GWT_NRT_GRAPH_THICK", CK_GWT_NRT_GRAPH_THICK.Checked);
                ini_file.IniWriteValue("UTIL_ENV", "CK_SHOW_NRT_MASK", CK_SHOW_NRT_MASK.Checked);

                // The line limits are written as the decimal values of their up-down controls.
                ini_file.IniWriteValue("UTIL_ENV", "MAX_LN_SPY", NUM_SPY_MAX_LINE.Value);
                ini_file.IniWriteValue("UTIL_ENV", "MAX_LN_LA", NUM_LINK_MAX_LINE.Value);
                ini_file.IniWriteValue("UTIL_ENV", "MAX_LN_NRT_JSON", NUM_NRT_MAX_LINE.Value);

                ini_file.IniWriteValue("UTIL_GW", "TEST_SCR", perf.gCurGwTestSel);               

                // The selected item is written, not the first one. If items exist but none is
                // selected, "NONE" is written as when the list is empty.
                if ((CB_DUT_RS232_COMP.Items.Count > 0) && (CB_DUT_RS232_COMP.SelectedIndex >= 0))
                {
                    ini_file.IniWriteValue("RS232", "COM_PORT", CB_DUT_RS232_COMP.Items[CB_DUT_RS232_COMP.SelectedIndex].ToString());
                }
                else
                {
                    ini_file.IniWriteValue("RS232", "COM_PORT", "NONE");
                }

                // The theme is written only when one of the three radio buttons is checked. If
                // none is checked, the THEME key already in the file is left as it was.
                ini_file.IniWriteValue("RS232", "AUTO_OPEN", CK_OPEN_DUT_PORT_AT_START.Checked);

                // NEW2
                ini_file.IniWriteValue("MENUS",  "MAIN_MENU", Arr_RL);
                ini_file.IniWriteValue("MENUS",  "TAB_CERTI_SUB", Arr_SV);
                ini_file.IniWriteValue("MENUS",  "TAB_UTIL_SUB", Arr_MM);

                // theme setting
                if (RB_BLUE.Checked == true) ini_file.IniWriteValue("MENUS", "THEME", "BLUE");
                else if (RB_GRAY.Checked == true) ini_file.IniWriteValue("MENUS", "THEME", "GRAY");
                else if (RB_GREEN.Checked == true) ini_file.IniWriteValue("MENUS", "THEME", "GREEN");

                // Assigning Attributes replaces all of the file's attributes with Hidden alone.
                // This step is reached only when every write above succeeded.
                FileInfo info = new FileInfo(fname);
                info.Attributes = FileAttributes.Hidden;
            }
            catch (Exception e)
            {
                myDebug_msg("save_ini_util() err\n" + e.ToString());
            }
            
        }
    }
}
