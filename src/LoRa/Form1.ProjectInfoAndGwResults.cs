/*
 * Keeps the main form in step with the open project and DUT. It enables or disables configuration
 * and utility controls, chooses the main tab and certification tree from the DUT type, LoRa
 * version and region labels, and paints the form in one of three colour schemes. Opening a project
 * derives the .prj and DUT .ini paths from PrjData, creates the project directory, selects the
 * matching DUT in CB_DUT_LIST and refreshes menus and labels. Test results go to and come from INI
 * and RTF files beside the DUT, and shared Module1 flags such as gOpeningPrjFlag, gAtest_flag,
 * gResizeGwPN and gDisp_thread_flag gate when each step runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// A project counts as usable only when PrjName is neither ".\\" nor "NONE", DutName is
        /// non-empty and not "NONE", and CB_DUT_LIST shows some text. One test switches every
        /// control here on or off together, so a control added to one branch needs its counterpart
        /// in the other.
        /// </summary>
        private void enable_util_menu_buttons()
        {
            if ((!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE")) && ((PrjData.DutName.Length > 0 && !PrjData.DutName.Equals("NONE")) && (CB_DUT_LIST.Text.Length > 0)))
            {
                gui_set_cert_config_btns_true();
                set_perf_config_btns_true();
                BT_LINK_ANA_CFG.Enabled = true;
                // BT_RUN_LINK stays off when the connection label contains "5021P" and the DUT
                // type label contains "GATE", which also matches "GATEWAY". Otherwise it is on
                // only when Module1.gRWC5020_IsConnected equals 1.
                BT_RUN_LINK.Enabled = LB_RWC5020x.Text.Contains("5021P") && LB_CFG_DUT_TYPE.Text.Contains("GATE") ? false : (Module1.gRWC5020_IsConnected == 1);
                PN_AFCNT.Enabled = true;
                PN_FCNT_TITLE.Enabled = true;
                PN_UPDATE_FCNT.Enabled = true;
                BT_UTIL_MFG_CFG.Enabled = true;
                BT_UTIL_FUOTA_CFG.Enabled = true;
                BT_UTIL_FUOTA_RWC_CFG.Enabled = true;
                dUTControlToolStripMenuItem.Enabled = true;
                delCurrentDUTToolStripMenuItem1.Enabled = true;
                dUTControlToolStripMenuItem.Enabled = true;
                controlDUTGWToolStripMenuItem.Enabled = true;
                remoteByOtherToolStripMenuItem.Enabled = true;
            }
            else
            {
                gui_set_cert_config_btns_false();
                set_perf_config_btns_false();
                BT_LINK_ANA_CFG.Enabled = false;
                BT_RUN_LINK.Enabled = false;
                PN_AFCNT.Enabled = false;
                PN_FCNT_TITLE.Enabled = false;
                PN_UPDATE_FCNT.Enabled = false;
                BT_UTIL_MFG_CFG.Enabled = false;
                BT_UTIL_FUOTA_CFG.Enabled = false;
                BT_UTIL_FUOTA_RWC_CFG.Enabled = false;
                dUTControlToolStripMenuItem.Enabled = false;
                delCurrentDUTToolStripMenuItem1.Enabled = false;
                dUTControlToolStripMenuItem.Enabled = false;
                controlDUTGWToolStripMenuItem.Enabled = false;
                remoteByOtherToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// The total restarts from zero on each call, so repeated calls do not pile up. The RX1,
        /// RX2 and power parts are summed, and Module1.change_sec2str formats the sum for
        /// PrjData.PerfPerElasedTime. For example, parts of 10, 20 and 30 give 60 before
        /// formatting.
        /// </summary>
        private void calc_perf_tested_time()
        {
            Module1.gPerfPerElapsedTime = 0;
            Module1.gPerfPerElapsedTime += calc_perf_per_rx1_tested_time();
            Module1.gPerfPerElapsedTime += calc_perf_per_rx2_tested_time();
            Module1.gPerfPerElapsedTime += calc_perf_per_pow_tested_time();
            PrjData.PerfPerElasedTime = Module1.change_sec2str(Module1.gPerfPerElapsedTime);
        }

        /// <summary>
        /// Acts in only three cases: an END DUT on the certification tab, a GATEWAY DUT on the
        /// certification tab, or a GATEWAY DUT on the FUOTA RWC utility sub-tab. Any other
        /// combination leaves the tabs alone.
        /// </summary>
        private void select_main_tab_sub_tab()
        {
            if ((LB_CFG_DUT_TYPE.Text.Contains("END") && (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)))
            {
                // All matching is by substring on label text, and the first branch that matches
                // wins. A region containing "CN" goes to TAB_PERF before the EU_8, US and later
                // tests are tried. A region matching none of the listed strings leaves the current
                // tab and tree unchanged.
                if (((LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))))
                {
                    if ((LB_CFG_REGION.Text.Contains("EU_4") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN") || LB_CFG_REGION.Text.Contains("RU")))
                    {
                        TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                    }
                    else if (LB_CFG_REGION.Text.Contains("EU_8"))
                    {
                        // Nodes[0] needs the tree to hold at least one node; indexing an empty
                        // node collection throws. The summary for the matching region table is
                        // then rebuilt into richTextBox1.
                        TREE_CERTI_EU_TC.SelectedNode = TREE_CERTI_EU_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERTI_EU_T, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("US"))
                    {
                        TREE_CERTI_US_TC.SelectedNode = TREE_CERTI_US_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERTI_US_T, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("KR"))
                    {
                        TREE_CERTI_KR_TC.SelectedNode = TREE_CERTI_KR_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERTI_KR_T, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("AS"))
                    {
                        TREE_CERTI_AS_TC.SelectedNode = TREE_CERTI_AS_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERTI_AS_T, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("IN"))
                    {
                        TREE_CERTI_IN_TC.SelectedNode = TREE_CERTI_IN_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERTI_IN_T, richTextBox1);
                    }
                    else if (LB_CFG_REGION.Text.Contains("SK"))
                    {
                        TREE_CERTI_SK_TC.SelectedNode = TREE_CERTI_SK_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERTI_SK_T, richTextBox1);
                    }
                }
                else if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
                {
                    // For 1.0.4, a KR region goes to TAB_PERF only when the operator label also
                    // contains "SK". Other KR setups, and every region except CN and KZ, use the
                    // shared TAB_CERTI_ALL tree.
                    if (LB_CFG_REGION.Text.Contains("CN") || LB_CFG_REGION.Text.Contains("KZ") || (LB_CFG_REGION.Text.Contains("KR") && LB_CFG_LORA_OP.Text.Contains("SK")))
                    {
                        TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                    }
                    else
                    {
                        // The sub-tab is switched before its tree node is selected, so the ALL
                        // tree is the visible one when the summary is drawn.
                        TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
                        TREE_CERTI_ALL_TC.SelectedNode = TREE_CERTI_ALL_TC.Nodes[0];
                        create_cert_summary_table(_Certi_t.CERTI_ALL_T, richTextBox1);
                    }
                }
                else
                {
                    // Any other version text, including an empty label, moves an END DUT from the
                    // certification tab to TAB_PERF.
                    TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                }
            }
            else if ((LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") && (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)))
            {
                // A gateway DUT on the certification tab is moved to TAB_PERF without checking
                // version or region.
                TAB_MAIN_MENU.SelectedTab = TAB_PERF;
            }
            else
            {
                // A gateway DUT is also moved off the FUOTA RWC utility sub-tab to TAB_PERF.
                if ((LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") && (TAB_MAIN_MENU.SelectedTab == TAB_UTIL
                    && (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC))))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                }
            }
        }

        /// <summary>
        /// Writes num_test entries from three parallel native arrays. ITEM[i] is a null-terminated
        /// sbyte string used as the key, and TRESULT[i] becomes result text in section
        /// TESTED_ITEM_INFO_&lt;Cert&gt;. TTIME[i] goes to TESTED_TIME_INFO_&lt;Cert&gt; under key
        /// &lt;item&gt;_TIME. All three pointers must cover at least num_test elements, and a
        /// num_test of zero or less writes nothing.
        /// </summary>
        private unsafe void save_cert_test_result(myini.INI dut_ini, string Cert, int* TRESULT, sbyte** ITEM, int* TTIME, int num_test)
        {
            int index = 0;
            // A failing write ends the loop and is reported, so entries after it are not saved.
            try
            {
                for (index = 0; (index < num_test); index = (index + 1))
                {
                    dut_ini.writeINI(("TESTED_ITEM_INFO_" + Cert), new string(ITEM[index]), Module1.get_result_text_ato_value(TRESULT[index]));
                    // Only items whose result is not ATO_NOT_TESTED get a time entry. With Cert
                    // "EU" and a tested item "TC1", key TC1 is written in TESTED_ITEM_INFO_EU and
                    // TC1_TIME in TESTED_TIME_INFO_EU.
                    if ((TRESULT[index] != (int)_TC_t.ATO_NOT_TESTED))
                    {
                        dut_ini.writeINI(("TESTED_TIME_INFO_" + Cert), (new string(ITEM[index]) + "_TIME"), TTIME[index]);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Saving test results failed: " + ex.Message);
            }
        }

        /// <summary>
        /// The project INI name is PrjPath plus ".prj", so PrjPath "P" gives "P.prj". The "NONE"
        /// project gets the name "NONE" and an empty MotherPath instead, and open_project_infos
        /// tests for that name before reading anything.
        /// </summary>
        private void set_prj_ini_name()
        {
            if (PrjData.PrjName.Equals("NONE"))
            {
                PrjData.PrjIniName = "NONE";
                PrjData.MotherPath = "";
            }
            else
            {
                PrjData.PrjIniName = (PrjData.PrjPath + ".prj");
                // MotherPath is derived from the INI name just built, so PrjIniName must be set
                // first.
                PrjData.MotherPath = Module1.mother_path(PrjData.PrjIniName);
            }
        }

        /// <summary>
        /// The DUT folder is PrjPath\DutName, and its INI is that folder name plus ".ini", so the
        /// INI sits beside the folder rather than inside it. For example, PrjPath P and DutName D
        /// give folder P\D and INI P\D.ini. For "NONE", only DutIniName changes; DutPath and
        /// TB_DUT_PATH keep their previous values.
        /// </summary>
        private void set_dut_ini_name()
        {
            if (PrjData.DutName.Equals("NONE"))
            {
                PrjData.DutIniName = "NONE";
            }
            else
            {
                PrjData.DutPath = ((PrjData.PrjPath + "\\") + PrjData.DutName);
                TB_DUT_PATH.Text = PrjData.DutPath;
                PrjData.DutIniName = (((PrjData.PrjPath + "\\") + PrjData.DutName) + ".ini");
            }
        }

        /// <summary>
        /// gOpeningPrjFlag stays 1 while a project loads; it is cleared at the end of either
        /// branch, including an empty or "NONE" INI name.
        /// </summary>
        private void open_project_infos()
        {
            // Stays 0 unless Directory.CreateDirectory returns normally, which it also does when
            // the directory already exists. DUT selection below runs only when this is 1.
            int flag_prjdir_created = 0;
            Module1.gOpeningPrjFlag = 1;
            set_prj_ini_name();
            // An empty or "NONE" INI name skips loading and every refresh step below, leaving
            // menus and labels as they were.
            if ((PrjData.PrjIniName.Length == 0 || PrjData.PrjIniName.Equals("NONE")))
            {
                Module1.gOpeningPrjFlag = 0;
            }
            else
            {
                open_ini_prj(PrjData.PrjIniName);
                // PrjName is tested again here, after open_ini_prj, so this check uses PrjData as
                // it stands after that call.
                if (!PrjData.PrjName.Equals("NONE"))
                {
                    // An empty path or ".\\" is never created, which leaves flag_prjdir_created at
                    // 0 and skips DUT selection.
                    if ((PrjData.PrjPath.Length > 0 && !PrjData.PrjPath.Equals(".\\")))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(PrjData.PrjPath);
                            flag_prjdir_created = 1;
                        }
                        catch (Exception)
                        {
                            // A failure to create the directory is not reported; its only effect
                            // is that DUT selection is skipped.
                            flag_prjdir_created = 0;
                        }
                    }
                }
                if ((flag_prjdir_created == 1))
                {
                    set_dut_ini_name();
                    // Falls back to index 0 when no item text equals DutName. With DutName "D2"
                    // and items "D1" and "D3", "D1" is selected.
                    int index_cb = 0;
                    if ((CB_DUT_LIST.Items.Count > 0))
                    {
                        for (int i = 0; (i < CB_DUT_LIST.Items.Count); i = (i + 1))
                        {
                            if (CB_DUT_LIST.Items[i].ToString().Equals(PrjData.DutName))
                            {
                                index_cb = i;
                                break;
                            }
                        }
                        // Setting SelectedIndex raises SelectedIndexChanged when the index
                        // changes, and gOpeningPrjFlag is still 1 at this point.
                        // select_dut_list_and_run then runs for the chosen entry.
                        CB_DUT_LIST.SelectedIndex = index_cb;
                        select_dut_list_and_run();
                    }
                    else
                    {
                        // With an empty list the box text is set to "NONE" rather than left empty.
                        CB_DUT_LIST.Text = "NONE";
                    }
                    Module1.Sleep(300);
                }
                // These refreshes run whether or not the directory was created, so menus and
                // labels follow the loaded project even when DUT selection was skipped.
                BT_NEW_DUT.Enabled = PrjData.PrjName.Equals("NONE") ? false : true;
                set_en_dis_del_cur_dut();
                set_en_dis_del_cur_prj();
                set_config_display_status_bar();
                set_dut_cfg_labels();
                Module1.gOpeningPrjFlag = 0;
            }
        }

        private void set_en_dis_del_cur_dut()
        {
            // Uses the same DUT test as enable_util_menu_buttons but ignores PrjName.
            delCurrentDUTToolStripMenuItem1.Enabled = ((PrjData.DutName.Length != 0) && (!PrjData.DutName.Equals("NONE") && (CB_DUT_LIST.Text.Length != 0)));
        }

        private void set_en_dis_del_cur_prj()
        {
            // Tests only DutName, non-empty and not "NONE"; the text of CB_DUT_LIST is not
            // consulted here.
            delCurrentProjectToolStripMenuItem1.Enabled = ((PrjData.DutName.Length != 0) && !PrjData.DutName.Equals("NONE"));
        }

        /// <summary>
        /// Starts from a default palette and replaces all ten colours when RB_GRAY, RB_BLUE or
        /// RB_GREEN is checked. They are tested in that order, so the first checked one wins, and
        /// with none checked the defaults apply. Each variable is a role shared by a group of
        /// controls below, so a scheme change only needs the variables edited.
        /// </summary>
        private void setup_color_titlebar()
        {
            Color c_title_0 = Color.ForestGreen;
            Color c_title_bg_1 = Color.White;
            Color c_title_frame_1 = Color.MidnightBlue;
            Color c_title_frame_2 = Color.MidnightBlue;
            Color c_title_frame_2back = Color.CornflowerBlue;
            Color c_title_frame_3 = Color.SkyBlue;
            Color c_title_bg_2 = Color.White;
            Color c_title_bg_3 = Color.AliceBlue;
            Color c_grid = Color.AliceBlue;
            Color c_grid_bg = Color.AliceBlue;
            if (RB_GRAY.Checked)
            {
                c_title_frame_3 = Color.LightGray;
                c_title_0 = Color.LightGray;
                c_title_frame_1 = Color.Black;
                c_title_frame_2 = Color.Black;
                c_title_frame_2back = Color.Gray;
                c_title_bg_1 = Color.White;
                c_title_bg_2 = Color.GhostWhite;
                c_title_bg_3 = Color.WhiteSmoke;
                c_grid = Color.FloralWhite;
                c_grid_bg = Color.GhostWhite;
            }
            else if (RB_BLUE.Checked)
            {
                c_title_frame_3 = Color.LightSteelBlue;
                c_title_0 = Color.LightSteelBlue;
                c_title_frame_1 = Color.MidnightBlue;
                c_title_frame_2 = Color.Navy;
                c_title_frame_2back = Color.CornflowerBlue;
                c_title_bg_1 = Color.White;
                c_title_bg_2 = Color.AliceBlue;
                c_title_bg_3 = Color.AliceBlue;
                c_grid = Color.Azure;
                c_grid_bg = Color.AliceBlue;
            }
            else if (RB_GREEN.Checked)
            {
                c_title_frame_3 = Color.Honeydew;
                c_title_0 = Color.ForestGreen;
                c_title_frame_1 = Color.DarkSlateGray;
                c_title_frame_2 = Color.DarkSlateGray;
                c_title_frame_2back = Color.DarkSeaGreen;
                c_title_bg_1 = Color.White;
                c_title_bg_2 = Color.Honeydew;
                c_title_bg_3 = Color.MintCream;
                c_grid = Color.MintCream;
                c_grid_bg = Color.Honeydew;
            }
            // Grid roles colour the channel-list background and the OTAA, ABP and channel text
            // boxes.
            panel38.BackColor = c_grid_bg;
            panel40.BackColor = c_grid_bg;
            PN_RF_CH_LIST.BackColor = c_grid_bg;
            PN_OTAA.BackColor = c_grid;
            PN_ABP.BackColor = c_grid;
            RTB_UL_CH_LISTUP.BackColor = c_grid;
            RTB_DL_CH_LISTUP.BackColor = c_grid;
            // c_title_frame_1 colours the menu strip, the bottom status bar, the connection-setup
            // panel and the status text boxes.
            menuStrip1.BackColor = c_title_frame_1;
            PN_STATUS_BOTTOM.BackColor = c_title_frame_1;
            LB_RWC5020x.BackColor = c_title_frame_1;
            TB_CURRENT_WORK.BackColor = c_title_frame_1;
            TB_STATUS.BackColor = c_title_frame_1;
            PN_CONNECT_SETUP.BackColor = c_title_frame_1;
            // c_title_frame_2 colours the project, report and DUT path controls and the DUT list.
            // It is also used as text colour for the send-command title.
            GB_PRJ_PATH.BackColor = c_title_frame_2;
            CB_DUT_LIST.BackColor = c_title_frame_2;
            GB_REPORT_PATH.BackColor = c_title_frame_2;
            BT_NEW_DUT.BackColor = c_title_frame_2;
            TB_PRJ_NAME.BackColor = c_title_frame_2;
            TB_REPORT_FNAME.BackColor = c_title_frame_2;
            TB_PROJECT_PATH.BackColor = c_title_frame_2;
            // status send cmd
            LB_SEND_MAC_CMD_TITLE.ForeColor = c_title_frame_2;
            TB_DUT_PATH.BackColor = c_title_frame_2;
            TB_AGC_STAT.BackColor = c_title_frame_1;
            // Section title panels on every tab share c_title_frame_2back, so they change together
            // with the scheme.
            PN_FUOTA_CERT_TITLE.BackColor = c_title_frame_2back;
            PN_NST_TEST_TITLE.BackColor = c_title_frame_2back;
            PN_CERTI_EU_TITLE.BackColor = c_title_frame_2back;
            PN_UTIL_DUT_CTRL_TITLE.BackColor = c_title_frame_2back;
            PN_CERTI_AS_TITLE.BackColor = c_title_frame_2back;
            PN_UTIL_MFG_TITLE.BackColor = c_title_frame_2back;
            PN_CERTI_US_TITLE.BackColor = c_title_frame_2back;
            PN_UTIL_LBT_TITLE.BackColor = c_title_frame_2back;
            PN_CERTI_KR_TITLE.BackColor = c_title_frame_2back;
            PN_UTIL_GW_NST_TITLE.BackColor = c_title_frame_2back;
            PN_CERTI_SKT_TITLE.BackColor = c_title_frame_2back;
            PN_LINK_ANAL_TITLE.BackColor = c_title_frame_2back;
            PN_NST_MSG_BOX_TITLE.BackColor = c_title_frame_2back;
            PN_MFG_LOG_TITLE.BackColor = c_title_frame_2back;
            PN_PERF_TITLE.BackColor = c_title_frame_2back;
            PN_CERTI_IN_TITLE.BackColor = c_title_frame_2back;
            PN_LINK_MAC_TITLE.BackColor = c_title_frame_2back;
            PN_MAC_SCRIPT_EDIT.BackColor = c_title_frame_2back;
            PN_SCRIPT_EDITOR_HEADER.BackColor = c_title_frame_2back;
            PN_CERTI_ALL_TITLE.BackColor = c_title_frame_2back;
            PN_MFG_WINDOW_TITLE.BackColor = c_title_frame_2back;
            PN_UTIL_SCR_TITLE_BAR.BackColor = c_title_frame_2back;
            PN_UTIL_RWC_CTRL_TITLE_BAR.BackColor = c_title_frame_2back;
            PN_CERT_SIDE_TITLE.BackColor = c_title_frame_2back;
            PN_PERF_SIDE_TITLE.BackColor = c_title_frame_2back;
            PN_UTIL_SIDE_TITLE.BackColor = c_title_frame_2back;
            PN_FUOTA_CERT_TITLE.BackColor = c_title_frame_2back;
            PN_FUOTA_RWC_TITLE.BackColor = c_title_frame_2back;
            // c_title_frame_3 is the lighter bar colour for the timer and packet-log titles.
            PN_TIMER_TITLE_BAR.BackColor = c_title_frame_3;
            panel13.BackColor = c_title_frame_3;
            panel30.BackColor = c_title_frame_3;
            PN_PACKET_DATA_LOG_TITLE.BackColor = c_title_frame_3;
            // Header panels take c_title_0 while their labels take c_title_bg_1, so each header
            // and its text change as a pair.
            PN_CLASS_C_PER_WARN_TITLE.BackColor = c_title_0;
            PN_CONFIG_TITLE.BackColor = c_title_0;
            LB_CONFIG_TITLE.ForeColor = c_title_bg_1;
            PN_DUT_PORT_CFG_TITLE.BackColor = c_title_0;
            label30.ForeColor = c_title_bg_1;
            panel2.BackColor = c_title_0;
            LB_DUT_PORT_CFG_TITLE.ForeColor = c_title_bg_1;
            PN_RWC5020_CON.BackColor = c_title_0;
            LB_RWC5020_CON_TITLE.ForeColor = c_title_bg_1;
            panel34.BackColor = c_title_0;
            label73.ForeColor = c_title_bg_1;
            panel44.BackColor = c_title_0;
            label60.ForeColor = c_title_bg_1;
            panel12.BackColor = c_title_0;
            label29.ForeColor = c_title_bg_1;
            PN_REMOTE_CTRL_BAR.BackColor = c_title_0;
            LB_REMOTE_CTRL_TITLE.ForeColor = c_title_bg_1;
            panel71.BackColor = c_title_0;
            PN_MALF_TITLE.BackColor = c_title_0;
            PN_GW_IP_CFG_TITLE.BackColor = c_title_0;
            // Certification button strips and several side panels use c_title_bg_3.
            PN_IN_CERTI_BUTTONS.BackColor = c_title_bg_3;
            PN_EU_CERTI_BUTTONS.BackColor = c_title_bg_3;
            PN_AS_CERTI_BUTTONS.BackColor = c_title_bg_3;
            PN_US_CERTI_BUTTONS.BackColor = c_title_bg_3;
            PN_KR_CERTI_BUTTONS.BackColor = c_title_bg_3;
            PN_SKT_CERTI_BUTTONS.BackColor = c_title_bg_3;
            panel56.BackColor = c_title_bg_3;
            panel59.BackColor = c_title_bg_3;
            panel45.BackColor = c_title_bg_3;
            panel18.BackColor = c_title_bg_3;
            panel46.BackColor = c_title_bg_3;
            panel10.BackColor = c_title_bg_3;
            panel39.BackColor = c_title_bg_3;
            PN_CREATING_DUT.BackColor = c_grid;
            // Main content panels for configuration, DUT ports, instrument control and reports use
            // c_title_bg_2.
            panel3.BackColor = c_title_bg_2;
            PN_RWC5020A_CONTROL.BackColor = c_title_bg_2;
            PN_DUT_PORT_CFG.BackColor = c_title_bg_2;
            PN_REPORT_LIST_BOX.BackColor = c_title_bg_2;
            PN_CONFIG.BackColor = c_title_bg_2;
        }

        /// <summary>
        /// Refreshes the gateway view only when gCreatingDocFlag is 0 and gResizeGwPN is non-zero.
        /// Test index 0 reloads from file only while gAtest_flag is 0. Other indices go to
        /// set_perf_gw_auto_params instead.
        /// </summary>
        private void renew_gw_auto_test_graph_and_text()
        {
            if (((Module1.gCreatingDocFlag == 0) && (Module1.gResizeGwPN != 0)))
            {
                if ((Module1.gCurGwTestSel == 0))
                {
                    if ((Module1.gAtest_flag == 0))
                    {
                        update_gw_sens_checked();
                        read_perf_gw_nrt_test_result_from_file(Module1.gCurGwTestSel);
                        // The info text is rebuilt after the file read, so it reflects whatever
                        // that read loaded.
                        RTB_GW_AUTO_INFO.Text = gw_auto_result_info(Module1.gGwTxpowTestedPkt, 16);
                    }
                }
                else
                {
                    set_perf_gw_auto_params(Module1.gCurGwTestSel);
                }
            }
            // Cleared on every path, including when nothing was refreshed, so one request gives at
            // most one refresh.
            Module1.gResizeGwPN = 0;
        }

        /// <summary>
        /// Resets the selection to test index 0, highlights the TX table label and sets the other
        /// four labels to AliceBlue. The closing refresh does nothing unless gResizeGwPN was
        /// already non-zero, and it then sets that flag to 0.
        /// </summary>
        private void init_perf_gw_auto_gui_status()
        {
            Module1.gCurGwTestSel = 0;
            LB_GW_AUTO_TX_TABLE.BackColor = Color.LightSteelBlue;
            LB_GW_AUTO_SENS.BackColor = Color.AliceBlue;
            LB_GW_AUTO_RSSI.BackColor = Color.AliceBlue;
            LB_GW_AUTO_FOFS.BackColor = Color.AliceBlue;
            LB_GW_AUTO_CW_INF.BackColor = Color.AliceBlue;
            set_gw_auto_titletext_color_black();
            RTB_GW_TESTING_LOG.Clear();
            renew_gw_auto_test_graph_and_text();
        }

        /// <summary>
        /// Maps idx 0 to 4 to files named &lt;DutName&gt;_GW_&lt;kind&gt;_RESULT.ini in DutPath and
        /// loads each one that exists. Index 1 loads both the RSSI and PER files. Any other idx
        /// loads nothing but still redraws the graph. Missing files are skipped, and exceptions
        /// from the readers are swallowed.
        /// </summary>
        private void read_perf_gw_nrt_test_result_from_file(int idx)
        {
            string ini_s = null;
            myDebug_msg("read_perf_gw_nrt_test_result_from_file()");
            // Returns before the log is cleared or the wait window shown when no real project or
            // DUT is open, so the log and time label keep their contents.
            if ((PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE")
                || (CB_DUT_LIST.Text.Length == 0)))
            {
                return;
            }
            RTB_GW_TESTING_LOG.Clear();
            LB_GW_TEST_TIME.Text = "";
            // The empty catch below ensures a failing read still reaches remov_wait_win, which
            // closes the window opened here.
            popup_wait_win();
            ini_s = "";
            try
            {
                switch (idx)
                {

                    case 0:
                        {
                            // DutPath P\D and DutName D give P\D\D_GW_TXPOW_RESULT.ini.
                            ini_s = ((PrjData.DutPath + "\\")
                                + (PrjData.DutName + "_GW_TXPOW_RESULT.ini"));
                            // result file is exist, copy result text and graph data from it.
                            if (System.IO.File.Exists(ini_s))
                            {
                                read_gw_txpow_result_fromfile(ini_s);
                            }
                            break;
                        }

                    case 1:
                        {
                            ini_s = ((PrjData.DutPath + "\\")
                                + (PrjData.DutName + "_GW_RSSI_RESULT.ini"));
                            // result file is exist, copy result text and graph data from it.
                            if (System.IO.File.Exists(ini_s))
                            {
                                read_gw_rssi_result_fromfile(ini_s);
                            }
                            // ini_s is reused for the PER file, which is read after the RSSI file;
                            // both feed the index-1 view.
                            ini_s = ((PrjData.DutPath + "\\")
                                + (PrjData.DutName + "_GW_PER_RESULT.ini"));
                            // result file is exist, copy result text and graph data from it.
                            if (System.IO.File.Exists(ini_s))
                            {
                                read_gw_per_result_fromfile(ini_s);
                            }
                            break;
                        }

                    case 2:
                        {
                            ini_s = ((PrjData.DutPath + "\\")
                                + (PrjData.DutName + "_GW_SENS_RESULT.ini"));
                            // result file is exist, copy result text and graph data from it.
                            if (System.IO.File.Exists(ini_s))
                            {
                                read_gw_sens_result_fromfile(ini_s);
                            }
                            break;
                        }

                    case 3:
                        {
                            ini_s = ((PrjData.DutPath + "\\")
                                + (PrjData.DutName + "_GW_FOFS_RESULT.ini"));
                            // result file is exist, copy result text and graph data from it.
                            if (System.IO.File.Exists(ini_s))
                            {
                                read_gw_fofs_result_fromfile(ini_s);
                            }
                            break;
                        }

                    case 4:
                        {
                            ini_s = ((PrjData.DutPath + "\\")
                                + (PrjData.DutName + "_GW_CW_INF_RESULT.ini"));
                            // result file is exist, copy result text and graph data from it.
                            if (System.IO.File.Exists(ini_s))
                            {
                                read_gw_cw_inf_result_fromfile(ini_s);
                            }
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }
            // Redraws even when no file existed, so the graph shows whatever data it already held.
            invalidate_gw_auto_graph();
            remov_wait_win();
        }

        /// <summary>
        /// Copies a saved LBT result RTF into richTextBox1 under a header; idx 0 is the
        /// channel-mode file and idx 1 the burst-mode file. It runs only while gAtest_flag and
        /// gDisp_thread_flag are both 0. It holds gDisp_thread_flag at 1 meanwhile, so a second
        /// call in that time does nothing.
        /// </summary>
        private void read_perf_lbt_test_result(int idx)
        {
            string ini_s = null;
            if ((PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE")
                || (CB_DUT_LIST.Text.Length == 0)))
            {
                return;
            }
            if (((Module1.gAtest_flag == 0) && (Module1.gDisp_thread_flag == 0)))
            {
                Module1.gDisp_thread_flag = 1;
                // For an idx other than 0 or 1, ini_s stays empty and is still passed to
                // read_file_copy_rtb after the header is written.
                ini_s = "";
                try
                {
                    switch (idx)
                    {
                        case 0:
                            {
                                ini_s = ((PrjData.DutPath + "\\")
                                            + (PrjData.DutName + "_EDT_LBT_CHANN_MODE_TEST_RESULT.rtf"));
                                break;
                            }
                        case 1:
                            {
                                ini_s = ((PrjData.DutPath + "\\")
                                            + (PrjData.DutName + "_EDT_LBT_BURST_MODE_TEST_RESULT.rtf"));
                                break;
                            }
                    }
                }
                catch (Exception)
                {
                }
                richTextBox1.Clear();
                write_header_text_at_showbox(("LBT TEST RESULT\n"));
                read_file_copy_rtb(ini_s, richTextBox1);
                // Putting SelectionStart at 0 moves the caret to the start of the shown text.
                richTextBox1.SelectionStart = 0;
                Module1.Sleep(100);
                try
                {
                    // Clipboard.Clear throws when the clipboard cannot be opened, so that failure
                    // is ignored rather than stopping the flag reset below.
                    Clipboard.Clear();
                }
                catch (Exception)
                {
                }
                // Resetting the flag lets the next call display results again.
                Module1.gDisp_thread_flag = 0;
            }
        }

        /// <summary>
        /// Raises the graph panel or panels for the gateway test index, using the same 0 to 4
        /// numbering as read_perf_gw_nrt_test_result_from_file. Other idx values change nothing.
        /// </summary>
        private void set_gwt_nrt_graph_order(int idx)
        {
            if ((idx == 0))
            {
                RTB_TX_POW_TBL.BringToFront();
            }
            else if ((idx == 1))
            {
                // When all four enlarge buttons read "+", the four index-1 panels are raised in
                // this order, so PN_SNR_VS_POW ends on top.
                if ((BT_GW_RSSICH_ERR_PN_ENLARGE.Text.Equals("+") && (BT_GW_RSSICH_MEAN_PN_ENLARGE.Text.Equals("+") && (BT_GW_SNR_PN_ENLARGE.Text.Equals("+") && BT_GW_PER_PN_ENLARGE.Text.Equals("+")))))
                {
                    PN_RSSI_CH_MEAN_VS_POW.BringToFront();
                    PN_RSSI_CH_ERR_VS_POW.BringToFront();
                    PN_PER_VS_POW.BringToFront();
                    PN_SNR_VS_POW.BringToFront();
                }
                // Each button reading "-" raises its own panel afterwards, above the others. With
                // several at "-", the last one tested here ends on top, so PER wins over SNR, mean
                // and error.
                if (BT_GW_RSSICH_ERR_PN_ENLARGE.Text.Equals("-"))
                {
                    PN_RSSI_CH_ERR_VS_POW.BringToFront();
                }
                if (BT_GW_RSSICH_MEAN_PN_ENLARGE.Text.Equals("-"))
                {
                    PN_RSSI_CH_MEAN_VS_POW.BringToFront();
                }
                if (BT_GW_SNR_PN_ENLARGE.Text.Equals("-"))
                {
                    PN_SNR_VS_POW.BringToFront();
                }
                if (BT_GW_PER_PN_ENLARGE.Text.Equals("-"))
                {
                    PN_PER_VS_POW.BringToFront();
                }
            }
            else if ((idx == 2))
            {
                PN_SENS_VS_POW.BringToFront();
            }
            else if ((idx == 3))
            {
                PN_PER_VS_FOFFSET.BringToFront();
            }
            else if ((idx == 4))
            {
                PN_CW_INF_RESULT.BringToFront();
            }
        }
    }
}
