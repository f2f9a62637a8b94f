/*
 * Sets up the region-dependent channel, channel-mask and multicast-frequency controls, and handles
 * the Project and DUT menu actions, the certification-tree expand buttons, the certification
 * parameter resets and the TX-power title clicks on the performance tab. The region is picked by
 * matching substrings of LB_CFG_REGION.Text and the device kind by LB_CFG_DUT_TYPE.Text. Work
 * flows from setup_region_params through setup_region_ch_info into per-region helpers, then into
 * saving and refreshing the mask display. Project and DUT handlers read and update the shared
 * PrjData record and the Module1 flags. Much of the window state, such as gAtest_flag and
 * gDemoPrjFlag, lives in static Module1 fields.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LoRa;


namespace LoRa
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// ------------------------------------------------------------------------------------
		/// -----  ***************    Setup up the Lora Regional parameters ****************
		/// ------------------------------------------------------------------------------------
		/// </summary>
		private void setup_region_ch_info()
		{
            //  LoRa Regional specification or Certification 
            double dut_freq_max;

            // Re-entry guard: while a setup pass is running the flag is 1, so a nested call made
            // while controls change returns at once and does not rebuild the panels a second time.
            if (Module1.gSetting_region_ch_info == 1) return;

            // The flag is cleared only at the last line of this method, so every path below must
            // reach the end for later calls to run again.
            Module1.gSetting_region_ch_info = 1;

            ext_min_max_class_b_freq();
            PN_CLAA_MODE.Visible = false;


            //target_channel_mask_valid_number cannot exceed
            //the number stated of this E-LoRa WAN supported channel count.
            dut_freq_max = 255;

            // The mask value control's upper limit is set to 255 before any branch writes a value,
            // because NumericUpDown.Value throws ArgumentOutOfRangeException for a value above
            // Maximum.
            NUM_PERF_CH_MASK.Maximum = (Decimal)dut_freq_max;

            // Only one of the two channel-mode combo boxes is loaded from its saved Module1
            // setting, depending on whether the region text holds "AS" or "CN"; other regions
            // leave both as they are.
            if (LB_CFG_REGION.Text.Contains("AS"))
            {
                Module1.set_combobx_sel(CB_AS_CH_MODE, Module1.gAsChMd);
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                Module1.set_combobx_sel(CB_CN_CH_PLAN, Module1.gCnChPlan);
            }
            // Held at 1 across all the mask and frequency control changes below and set back to 0
            // just before the mask display is refreshed.
            Module1.gChMaskChaging_flag = 1;

            // End-device path: choose panel visibility from a group of regions, reset the link ADR
            // mask limit, then set the region's multicast frequency and run its channel setup
            // helper.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                PN_PERF_TXPOW_CHMASK.Enabled = true;
                BT_TARGET_CH_MASK_FREQ.Visible = true;  

                    
                // Substring tests mean the order of these branches matters; a region text matching
                // no group leaves the panel visibility as it was.
                if (LB_CFG_REGION.Text.Contains("AS") ||
                    LB_CFG_REGION.Text.Contains("EU_4") ||
                    LB_CFG_REGION.Text.Contains("KR") ||
                    LB_CFG_REGION.Text.Contains("RU")
                    )
                {
                    PN_PERF_TXPOW_CHMASK.Visible = true;
                    PN_CHANGE_UL_CH_FREQ.Visible = true;
                    NUM_PERF_CH_MASK.Maximum = (Decimal)dut_freq_max;
                }
                else if (LB_CFG_REGION.Text.Contains("EU_8") ||
                        LB_CFG_REGION.Text.Contains("IN"))
                {
                    PN_PERF_TXPOW_CHMASK.Visible = true;
                    PN_CHANGE_UL_CH_FREQ.Visible = true;  
                    NUM_PERF_CH_MASK.Maximum = (Decimal)dut_freq_max;
                }
                else if (LB_CFG_REGION.Text.Contains("US") ||
                        LB_CFG_REGION.Text.Contains("AU") ||
                        LB_CFG_REGION.Text.Contains("CN"))
                {
                    // For US, AU and CN end devices the TX power and channel-mask panel is hidden
                    // and the mask value is forced to 255, the top of the range set above.
                    PN_PERF_TXPOW_CHMASK.Visible = false;
                    NUM_PERF_CH_MASK.Maximum = (Decimal)dut_freq_max;
                    NUM_PERF_CH_MASK.Value = (Decimal)dut_freq_max;
                    PN_CHANGE_UL_CH_FREQ.Visible = false;
                }

                // Runs after the visibility choice above and before the per-region channel helpers
                // below, for every end-device region.
                update_link_adr_mask_max();

                // "EU_868" and "EU_433" are tested before the shorter codes; each branch stores
                // one fixed multicast frequency in NUM_FUOTA_MC_FREQ, so that control's range must
                // hold the value or the setter throws.
                if (LB_CFG_REGION.Text.Contains("EU_868"))
                {
                    PN_CHANGE_UL_CH_FREQ.Visible = true;
                    // The literal is cast through Decimal because the control's Value property is
                    // decimal.
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)869.525;

                    setup_region_op_n_ch_eu868();
                }
                else if (LB_CFG_REGION.Text.Contains("EU_433"))
                {
                    PN_CHANGE_UL_CH_FREQ.Visible = true;
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)434.665;

                    setup_region_op_n_ch_eu433();
                }
                else if (LB_CFG_REGION.Text.Contains("AS"))
                {
                    PN_CHANGE_UL_CH_FREQ.Visible = true;
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)921.900;

                    setup_region_op_n_ch_as923();
                }
                else if (LB_CFG_REGION.Text.Contains("US"))
                {
                    // US, AU and CN end devices hide the uplink channel frequency panel, while
                    // every other end-device region handled here shows it.
                    PN_CHANGE_UL_CH_FREQ.Visible = false;
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)923.300;

                    setup_region_op_n_ch_us915();
                }
                else if (LB_CFG_REGION.Text.Contains("AU"))
                {
                    PN_CHANGE_UL_CH_FREQ.Visible = false;
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)923.300;

                    setup_region_op_n_ch_au915();
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    PN_CHANGE_UL_CH_FREQ.Visible = false;
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)505.3;

                    setup_region_op_n_ch_cn470();
                }
                else if (LB_CFG_REGION.Text.Contains("KR"))
                {
                    PN_CHANGE_UL_CH_FREQ.Visible = true;
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)923.2;

                    setup_region_op_n_ch_kr920();
                }
                else if (LB_CFG_REGION.Text.Contains("IN"))
                {
                    PN_CHANGE_UL_CH_FREQ.Visible = true;
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)866.55;

                    setup_region_op_n_ch_in865();
                }
                else if (LB_CFG_REGION.Text.Contains("RU"))
                {
                    PN_CHANGE_UL_CH_FREQ.Visible = true;
                    NUM_FUOTA_MC_FREQ.Value = (Decimal)869.1;

                    setup_region_op_n_ch_ru864();
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                PN_CHANGE_UL_CH_FREQ.Visible = false;

                if (LB_CFG_REGION.Text.Contains("US"))
                {
                    PN_PERF_TXPOW_CHMASK.Enabled = false;
                    PN_GW_CH_LIST_ITEMS.Visible = false;

                    setup_region_op_n_ch_us915();
                }
                else if (LB_CFG_REGION.Text.Contains("AU"))
                {
                    PN_PERF_TXPOW_CHMASK.Enabled = false;
                    PN_GW_CH_LIST_ITEMS.Visible = false;

                    setup_region_op_n_ch_au915();
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    PN_PERF_TXPOW_CHMASK.Enabled = false;
                    PN_GW_CH_LIST_ITEMS.Visible = false;

                    setup_region_op_n_ch_cn470();
                }
                else
                {
                    // Other gateway regions hide the target mask frequency button and show the TX
                    // power and mask panel, then branch on the activation mode text.
                    BT_TARGET_CH_MASK_FREQ.Visible = false;
                    PN_PERF_TXPOW_CHMASK.Visible = true;
                    PN_PERF_TXPOW_CHMASK.Enabled = true;
               
                    // In OTAA mode the mask value is built from the region's gateway channel count
                    // as pow(2.0, count) minus one; the result must lie within the control's range
                    // (255 at most here), or setting Value throws ArgumentOutOfRangeException.
                    if (CB_OTAA_ABP.Text.Contains("OTAA"))
                    {
                        PN_GW_CH_LIST_ITEMS.Visible = false;
                        
                        if (LB_CFG_REGION.Text.Contains("EU_868"))
                        {
                            NUM_PERF_CH_MASK.Value = (Decimal)(Module1.pow(2.0, Module1.gNUM_EU8_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_eu868();
                        }
                        else if (LB_CFG_REGION.Text.Contains("EU_433"))
                        {
                            NUM_PERF_CH_MASK.Value = (Decimal)(Module1.pow(2.0, Module1.gNUM_EU4_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_eu433();
                        } 
                        else if (LB_CFG_REGION.Text.Contains("AS"))
                        {
                            NUM_PERF_CH_MASK.Value = (Decimal)(Module1.pow(2.0, Module1.gNUM_AS_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_as923();
                        }
                        else if (LB_CFG_REGION.Text.Contains("KR"))
                        {                            
                            NUM_PERF_CH_MASK.Value = (Decimal)(Module1.pow(2.0, Module1.gNUM_KR_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_kr920(); 
                        }
                        else if (LB_CFG_REGION.Text.Contains("IN"))
                        {
                            NUM_PERF_CH_MASK.Value = (Decimal)(Module1.pow(2.0, Module1.gNUM_IN_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_in865();
                        }
                        else if (LB_CFG_REGION.Text.Contains("RU"))
                        {                           
                            NUM_PERF_CH_MASK.Value = (Decimal)(Module1.pow(2.0, Module1.gNUM_RU_GW_CH_MASK) - 1);
                            setup_region_op_n_ch_ru864();
                        }
                    }
                    else //default : ABP
                    {
                        PN_GW_CH_LIST_ITEMS.Visible = true;
                        NUM_PERF_CH_MASK.Maximum = (Decimal)dut_freq_max;
                    }
                }   
            }

            // Cleared before the display refresh so that the refresh and the steps after it run
            // with the flag at 0.
            Module1.gChMaskChaging_flag = 0;
            show_ch_mask_and_rx2_freq_vis_in_perftab();
                    
            // Saves the frequencies now set, before the three new-channel labels below are
            // rewritten from their index controls.
            save_variable_freq();

            // Each index control's decimal value is cast to int, which drops any fraction, and the
            // matching label is filled in for that channel index.
            Decimal Index = MAC_1_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)Index, LB_MAC_1_NEW_CH_FREQ);
            Index = MAC_2_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)Index, LB_MAC_2_NEW_CH_FREQ);
            Index = MAC_3_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)Index, LB_MAC_3_NEW_CH_FREQ);

            // Applies the channel mask to the target mask and check boxes as the last step, before
            // the re-entry guard is released.
            filtout_target_mask_n_ckbox_with_ch_mask();
	        Module1.gSetting_region_ch_info = 0;
        }

        /// <summary>
        /// With a scenario text holding "CERTI_CW", each of the 16 TX power target, min and max
        /// entries is passed to Module1's range check; otherwise the min and max fields go back to
        /// black text. PerfPowTargetVal, PerfPowMinVal and PerfPowMaxVal need at least 16 elements
        /// each, or indexing throws.
        /// </summary>
        private void check_pow_target_range_valid_ato_mode()
        {
            if (CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
            {
                for (int i = 0; i < 16; i++)
                {
                    Module1.check_invalid_perf_pow_range(PerfPowTargetVal[i],
                        PerfPowMinVal[i], PerfPowMaxVal[i]);
                }          
            }
            else
            {
                for (int i = 0; i < 16; i++)
                {
                   PerfPowMinVal[i].ForeColor = Color.Black;
                   PerfPowMaxVal[i].ForeColor = Color.Black;
                }
            }
        }

        /// <summary>
        /// Runs in a fixed order: show performance item 3, rebuild the region channel setup, then
        /// show work screen 7, skipped while gOpeningDutDataflag is set.
        /// </summary>
        private void setup_region_params()
        {
            /*  LoRa Regional specification or Certification */
            sel_perf_test_item_display_in_perftab(3);
            
            setup_region_ch_info();

            if (Module1.gOpeningDutDataflag == 0)
             show_current_work(7);

        }

		/// <summary>
		/// Skips the region parameter rebuild while DUT data is being opened, but always reapplies
		/// the channel mask filter and ends by showing performance item 4.
		/// </summary>
		private void set_lora_region_ato_cb()
		{
		    if(Module1.gOpeningDutDataflag == 0)
            {
		        setup_region_params();
            }

            filtout_target_mask_n_ckbox_with_ch_mask();

            // A black background on a top check-box panel marks that panel's state; only panels in
            // that state have their top check box set again after the mask filter changed.
            if (PN_PERF_PER_RX1_CK_TOP.BackColor == Color.Black)
               {
                set_rx1_checkbox_top_in_perftab();
               } 
           if (PN_PERF_PER_RX2_CK_TOP.BackColor == Color.Black)
               {
                set_rx2_checkbox_top_in_perftab();
               }
           if (PN_PERF_TX_POW_CK_TOP.BackColor == Color.Black)
               {
                set_txpow_checkbox_top_in_perftab();
               }
			sel_perf_test_item_display_in_perftab(4);
		}

        /// <summary>
        /// Toggles a test-case tree on the button's arrow text: "▼" expands every node and flips
        /// the text to "▲"; any other text collapses the tree and reopens only the first root node
        /// so its direct children stay in view. The tree must have at least one root node, or
        /// Nodes[0] throws.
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
        /// Each certification expand button below passes itself and its own test-case tree to the
        /// shared toggle.
        /// </summary>
        private void BT_CERTI_FUOTA_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_FUOTA_ALL_EXT, TREE_CERTI_FT_TC);
        }
        private void BT_CERTI_EU_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_EU_ALL_EXT, TREE_CERTI_EU_TC);   
        }
        private void BT_CERTI_US_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_US_ALL_EXT, TREE_CERTI_US_TC);
        }
        private void BT_CERTI_AS_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_AS_ALL_EXT, TREE_CERTI_AS_TC);
        }

        private void BT_CERTI_KR_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_KR_ALL_EXT, TREE_CERTI_KR_TC);
        }
        private void BT_CERTI_SK_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_SK_ALL_EXT, TREE_CERTI_SK_TC);
        }
        private void BT_CERTI_IN_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_IN_ALL_EXT, TREE_CERTI_IN_TC);
        }

        private void BT_CERTI_ALL_ALL_EXT_Click(object sender, EventArgs e)
        {
            set_expand_cert_items(BT_CERTI_ALL_ALL_EXT, TREE_CERTI_ALL_TC);
        }

        /// <summary>
        /// Creates a project folder from the save dialog's chosen file and returns 0 on success or
        /// -1 on failure. A name without ".prj" or ".PRJ" returns -1 at once, before the window is
        /// disabled. Mixed case such as ".Prj" fails this test, and because Contains searches the
        /// whole path, the text may appear anywhere in it.
        /// </summary>
        private int create_new_project(SaveFileDialog savePrj)
        {
            int ok_create;

            String temp_PrjName = TB_PRJ_NAME.Text;
            String temp_PrjPath = TB_PROJECT_PATH.Text;
            String temp_DutName = TB_DUT_NAME.Text;
            String temp_DutPath = TB_DUT_PATH.Text;

            int new_prj_ret;

            if (!savePrj.FileName.Contains(".prj") && !savePrj.FileName.Contains(".PRJ"))
            {
                return -1;
            }
            // Errors from clearing the log box and from saving the utility ini are swallowed, so
            // creation goes on even when that save fails.
            try
            {
                richTextBox1.Clear();

                try
                {
                    save_ini_util("rwc5020.ini");
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }

            Module1.gDemoPrjFlag = 0;
            // The window stays disabled while the parameter ini files are saved and the folder is
            // created; both result branches below enable it again.
            this.Enabled = false;
            save_ini_prot_params();
            save_ini_nst();
            save_fuota_params_ini();
            save_ini_perf_parm();

            ok_create = 0;

            // The current project and DUT text boxes are captured again, right before
            // set_prj_name_path changes PrjData, so a failed folder creation can restore exactly
            // these values.
            temp_PrjName = TB_PRJ_NAME.Text;
            temp_PrjPath = TB_PROJECT_PATH.Text;
            temp_DutName = TB_DUT_NAME.Text;
            temp_DutPath = TB_DUT_PATH.Text;

            // Derives PrjData.PrjPath and related fields from the chosen file name;
            // Directory.CreateDirectory then builds that folder and succeeds without error if it
            // already exists.
            set_prj_name_path(savePrj.FileName);
            /* Folder Create First*/
            try
            {
                Directory.CreateDirectory(PrjData.PrjPath);
                ok_create = 1;
            }
            catch (Exception)
            {
                ok_create = 0;
            }

            if (ok_create == 1)
            {
                // On success the text boxes and PrjData are first reset to the "NONE"
                // placeholders, and the DUT list is emptied, so nothing from the previous
                // project's DUT carries over.
                TB_PRJ_NAME.Text = "NONE";
                TB_PROJECT_PATH.Text = ".\\";
                TB_DUT_NAME.Text = "NONE";
                TB_DUT_PATH.Text = "" ;

                PrjData.PrjName = TB_PRJ_NAME.Text;
                PrjData.PrjPath = TB_PROJECT_PATH.Text;
                PrjData.DutName = TB_DUT_NAME.Text;


                PrjData.MotherPath = ".";

                CB_DUT_LIST.Items.Clear();
                CB_DUT_LIST.Text = "NONE";

                // Called a second time because the resets above overwrote the paths it set; the
                // project ini name is then worked out from the new paths.
                set_prj_name_path(savePrj.FileName);
                set_prj_ini_name();

                // The project ini is written only when a real ini name was derived; a "NONE" name
                // skips the save but still opens the project information.
                if (!PrjData.PrjIniName.Equals("NONE"))
                {
	                save_ini_prj(PrjData.PrjIniName);
                }

                open_project_infos();

                delCurrentProjectToolStripMenuItem1.Enabled = true;
                init_duts_all_test_result_status();

                update_bmp_list(PrjData.DutPath);
                this.Enabled = true;
                new_prj_ret = 0;
            }
            else
            {
                // Failure path: restores the text boxes and PrjData from the captured values,
                // reapplies the project name, reports the error and returns -1.
                TB_PRJ_NAME.Text = temp_PrjName;
                TB_PROJECT_PATH.Text = temp_PrjPath;
                TB_DUT_NAME.Text = temp_DutName;
                TB_DUT_PATH.Text = temp_DutPath;

                PrjData.PrjName = TB_PRJ_NAME.Text;
                PrjData.PrjPath = TB_PROJECT_PATH.Text;
                PrjData.DutName = TB_DUT_NAME.Text;

                set_prj_name_path(PrjData.PrjName);

                MessageBox.Show("Cannot create file\ndue to some reason");
                this.Enabled = true;
                new_prj_ret = -1;
            }

            return new_prj_ret;
        }

        private void newProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Sets up the shared save dialog for .prj files and creates the project only when the
            // user confirms with OK.
            savePrj.DefaultExt = "prj";
            savePrj.Filter = "Project file|*.prj";
            savePrj.Title = "New Project file";
            savePrj.FileName = "*.prj";

            if (savePrj.ShowDialog() == DialogResult.OK)
            {
	            create_new_project(savePrj);
            }
        }

        /* This is called some place if legacy infos are not stable.  */
        /* To refresh all legacy infos, follow this function........  */
        private void open_prj(String prj_name)
        {
            // Loads a project from its ini file name: record the name and its mother path, reset
            // DUT results when both a path and a DUT exist, load the project information, then
            // sync the menu, DUT path and text boxes with PrjData.
            PrjData.PrjIniName = prj_name;
            String MotherPath;
            MotherPath = Module1.mother_path(prj_name);
            PrjData.MotherPath = MotherPath;

            // Result reset runs only with a non-empty mother path and a named DUT, and any
            // exception from it is swallowed so opening carries on.
            if (!Module1.mother_path(prj_name).Equals("") &&
                !PrjData.DutName.Equals("NONE"))
            {
                try
                {
                    init_duts_all_test_result_status();
                }
                catch (Exception) { }
            }

            set_prj_name_path(prj_name);
            open_project_infos();

            // The delete-project menu entry is enabled only when a real project name was loaded.
            if(PrjData.PrjName.Equals("NONE"))
            {
                delCurrentProjectToolStripMenuItem1.Enabled = false;
                

            }
            else
            {
                delCurrentProjectToolStripMenuItem1.Enabled = true;
                

            }
            // With no DUT selected the DUT path box shows "NONE" and the image list is not
            // rebuilt.
            if(CB_DUT_LIST.Text.Equals("NONE"))
            {
                TB_DUT_PATH.Text = "NONE";
            }
            else
            {
                update_bmp_list(PrjData.DutPath);
            }

            // Copies the loaded PrjData values into the text boxes after open_project_infos has
            // filled them.
            TB_PRJ_NAME.Text = PrjData.PrjName;
            TB_PROJECT_PATH.Text = PrjData.PrjPath;
            TB_DUT_NAME.Text = PrjData.DutName;

            // If the performance tab is showing, its current report title is re-selected so the
            // display matches the new project's data.
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                click_perf_test_title(Module1.gPerfTestReportSel);
            }
        }

        /// <summary>
        /// Switches projects: rejects a file name that lacks ".prj" or holds ".ini" anywhere, so
        /// "a.prj.ini" is refused; otherwise it saves the current project, opens the chosen one and
        /// records it in the last-project list.
        /// </summary>
        private void save_prvprj_open_newprj(OpenFileDialog myOpenPrj)
        {
            if (!myOpenPrj.FileName.Contains(".prj") || myOpenPrj.FileName.Contains(".ini"))
            {
                MessageBox.Show("Wrong file name or format");
                remov_wait_win();
            }
            else 
            {
                popup_wait_win();

                // The outgoing project is saved only when its name is neither ".\\" nor "NONE";
                // save errors are ignored, and a 300 ms pause follows a save that did not throw.
                if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE"))
                {
                    try
                    {
                        save_ini_util("rwc5020.ini");
                        save_ini_prj(PrjData.PrjIniName);
                        Thread.Sleep(300);
                    }
                    catch (Exception)
                    {
                    }
                }
                PrjData.PrjIniName = myOpenPrj.FileName;

				open_prj(PrjData.PrjIniName);
                                
                // Same validity test on the project just opened; only a real project is written to
                // the utility ini and added to the last-project list.
                if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE"))
                {
                    save_ini_util("rwc5020.ini");
                    update_last_prj_list("rwc5020.ini");
                }

                // Re-enables the window and clears the automatic test flag whatever the opened
                // project was, then closes the wait window.
                this.Enabled = true;
                Module1.gAtest_flag = 0;

                remov_wait_win();
            }
        }

        private void openProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (openPrj.ShowDialog() == DialogResult.OK)
            {
                save_prvprj_open_newprj(openPrj);
            }
        }

        /// <summary>
        /// Deletes the current project's ini file and folder after a Yes/No confirmation; demo
        /// projects are refused and a "NONE" project only gets an information message.
        /// </summary>
        private void delCurrentProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot delete demo project\n");
            }
            else
            {
                if (!PrjData.PrjName.Equals("NONE"))
                {
                    DialogResult r = MessageBox.Show("Would you delete the RPOJECT file? " + PrjData.PrjName , "Information",
                       MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (DialogResult.Yes == r)
                    {
                        try
                        {
                            Module1.del_myfile_by_fname(PrjData.PrjIniName);
                            // The folder is deleted recursively, then checked again and deleted
                            // once more if it still exists.
                            Directory.Delete(PrjData.PrjPath, true);

                            if(Directory.Exists(PrjData.PrjPath))
                                {
                                    Directory.Delete(PrjData.PrjPath, true);
                                }
                        }
                        catch (Exception ex)
                        {
                            // On any error the window is re-enabled, the automatic test flag is
                            // cleared and the method returns before the project reset below.
                            MessageBox.Show("Cannot delete project\n" + ex.Message);
                            this.Enabled = true;
                            Module1.gAtest_flag = 0;
                            return;
                        }

                        // The reset below runs only when the deletion completed without error.
                        init_prj_name_as_NONE();

                        // Resets DUT results, disables the delete entry, clears the log and
                        // rebuilds the image list for the now-empty project.
                        init_duts_all_test_result_status();
                        delCurrentProjectToolStripMenuItem1.Enabled = false;

                        if (richTextBox1.Text.Length > 0)
                        {
                            richTextBox1.Clear();
                        }
                        update_bmp_list(PrjData.DutPath);
                        PrjData.PrjName = "NONE";
                        LB_CONFIG_STAT_TEXT.Text = ".";
                    }
                }
                else
                {
                    MessageBox.Show("There is no valid project", "Information", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // Reached on every non-demo path except the error return above, so the window is
                // always enabled again there.
                this.Enabled = true;
                Module1.gAtest_flag = 0;
            }
        }

        /// <summary>
        /// Creating a DUT needs a non-demo project with an ini name that is neither empty nor
        /// "NONE"; when these hold, the DUT creation panel is shown.
        /// </summary>
        private void newDUTToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot create a dut with demo project\nCreate a new project");
                return;
            }

            /* There is no valid project file */
            if (PrjData.PrjIniName.Length == 0 || PrjData.PrjIniName.Equals("NONE"))
            {
                MessageBox.Show("Create or open a project first!");
                return;
            }

            PN_CREATING_DUT.Visible = true; 
        }

        /// <summary>
        /// Deletes the current DUT's ini file and folder after confirmation. Unlike project
        /// deletion, a failure only shows a message, and the DUT path, log, results and DUT list
        /// are reset anyway.
        /// </summary>
        private void delCurrentDUTToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot delete the dut with demo project\n");
            }
            else
            {
                if (!PrjData.DutName.Equals("NONE"))
                {
                    DialogResult r = MessageBox.Show("Would you delete the DUT file? " + PrjData.DutName , "Information",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (DialogResult.Yes == r)
                    {
                        this.Enabled = false;
                        try
                        {
                            Module1.del_myfile_by_fname(PrjData.DutIniName);

                            // The folder is deleted recursively, then after a 100 ms pause it is
                            // checked and deleted again if still present.
                            Directory.Delete(PrjData.DutPath, true);
                            Module1.Sleep(100);
                            if (Directory.Exists(PrjData.DutPath) !=false)
                            {
                              
                                    Directory.Delete(PrjData.DutPath, true);
                                    Module1.Sleep(100);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Cannot delete DUT\n" + ex.Message);
                        }

                        TB_DUT_PATH.Text = "" ;
                        richTextBox1.Text = "";

                        init_duts_all_test_result_status();
                        // Reloads the DUT list and opens its entry at index 0 after the removal.
                        update_dut_list_n_open(0);
                    }
                }
                else
                {
                    MessageBox.Show("There is no valid project", "Information", 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // Refreshes the certification buttons and status bar on every non-demo path; the
                // PER drawing panel is repainted only when gTrasmitting_cmd is 0.
                click_cert_buttons_act();
                set_config_display_status_bar();
                if (Module1.gTrasmitting_cmd == 0)
                {
                    PN_DRAW_PER.Invalidate();
                }
                this.Enabled = true;
            }        
        }  
        /*EU CERTI INFOS======================*/
        private void BT_RESET_EU_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            // Resets the EU test's three receive parameters to their saved backups only for tree
            // indices 3 and 4; the index must name an existing child of the tree's first root
            // node, or Nodes throws.
            String msg = null;

            if (Module1.gEuCerti_Title_idx == 3 ||       /* TC_EU_3_1_1*/
                Module1.gEuCerti_Title_idx == 4)        /* TC_EU_3_2_1*/
            {
                msg = "";
                msg = (TREE_CERTI_EU_TC).Nodes[0].Nodes[Module1.gEuCerti_Title_idx].Text;
                

                DialogResult r = MessageBox.Show(
                    "Are you sure to reset all parameters of\n["+ msg +
                    "]\nas a default?", "Confirm", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == r)
                {    
                    // The backups are copied back into the working target power, PER and packet
                    // count before the test parameters are reloaded for the same index.
                    Module1.EU_CERTI_RX12_TARGET_POW = Module1.EU_CERTI_RX12_TARGET_POW_BACKUP;
                    Module1.EU_CERTI_RX12_TARGET_PER = Module1.EU_CERTI_RX12_TARGET_PER_BACKUP;
                    Module1.EU_CERTI_RX12_PACKET_NUM = Module1.EU_CERTI_RX12_PACKET_NUM_BACKUP;

                    setup_eu_certi_test_params(Module1.gEuCerti_Title_idx);
                }
            }
        }
        /// <summary>
        /// Same reset as the EU button, for AS indices 3, 15 and 16, using the AS backups.
        /// </summary>
        private void BT_RESET_AS_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            if (Module1.gAsCerti_Title_idx == 3 ||       /* TC_AS_3_1_1*/
                Module1.gAsCerti_Title_idx == 15 ||             /* TC_AS_TP_ACK_CHASYNC */
                Module1.gAsCerti_Title_idx == 16)               /* TC_AS_TP_FINISH_SESSIN  */
            {
                DialogResult r = MessageBox.Show(
                    "Are you sure to reset all parameters of\n[" +
                    (TREE_CERTI_AS_TC).Nodes[0].Nodes[Module1.gAsCerti_Title_idx].Text +
                    "]\nas a default?", "Confirm",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == r)
                {
                    Module1.AS_CERTI_RX12_TARGET_POW = Module1.AS_CERTI_RX12_TARGET_POW_BACKUP;
                    Module1.AS_CERTI_RX12_TARGET_PER = Module1.AS_CERTI_RX12_TARGET_PER_BACKUP;
                    Module1.AS_CERTI_RX12_PACKET_NUM = Module1.AS_CERTI_RX12_PACKET_NUM_BACKUP;

                    setup_as_certi_test_params(Module1.gAsCerti_Title_idx);
                }
            }        
        }

        /// <summary>
        /// Same reset for KR indices 4, 13 and 14, using the KR backups.
        /// </summary>
        private void BT_RESET_KR_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            if (Module1.gKrCerti_Title_idx == 4 ||       /* TC_KR_4_1_1 */
                Module1.gKrCerti_Title_idx == 13 ||             /* TC_KR_TP_ACK_CHASYNC  */
                Module1.gKrCerti_Title_idx == 14)               /* TC_KR_TP_FINISH_SESSIN */
            {
                DialogResult r = MessageBox.Show(
                    "Are you sure to reset all parameters of\n[" +
                    (TREE_CERTI_KR_TC).Nodes[0].Nodes[Module1.gKrCerti_Title_idx].Text +
                    "]\nas a default?", "Confirm",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == r)
                {
                    Module1.KR_CERTI_RX12_TARGET_POW = Module1.KR_CERTI_RX12_TARGET_POW_BACKUP;
                    Module1.KR_CERTI_RX12_TARGET_PER = Module1.KR_CERTI_RX12_TARGET_PER_BACKUP;
                    Module1.KR_CERTI_RX12_PACKET_NUM = Module1.KR_CERTI_RX12_PACKET_NUM_BACKUP;

                    setup_kr_certi_test_params(Module1.gKrCerti_Title_idx);
                }
            }       
        }

        /// <summary>
        /// Same reset for IN indices 2, 10 and 11, using the IN backups.
        /// </summary>
        private void BT_RESET_IN_CERTI_PARAMS_Click(object sender, EventArgs e)
        {
            if (Module1.gInCerti_Title_idx == 2 ||
                Module1.gInCerti_Title_idx == 10 ||      /* TC_IN_TP_ACK_CHASYNC */
                Module1.gInCerti_Title_idx == 11)        /* TC_IN_TP_FINISH_SESSIN  */
            {
                DialogResult r = MessageBox.Show(
                    "Are you sure to reset all parameters of\n[" +
                    (TREE_CERTI_IN_TC).Nodes[0].Nodes[Module1.gInCerti_Title_idx].Text +
                    "]\nas a default?", "Confirm",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (DialogResult.Yes == r)
                {
                    Module1.IN_CERTI_RX12_TARGET_POW = Module1.IN_CERTI_RX12_TARGET_POW_BACKUP;
                    Module1.IN_CERTI_RX12_TARGET_PER = Module1.IN_CERTI_RX12_TARGET_PER_BACKUP;
                    Module1.IN_CERTI_RX12_PACKET_NUM = Module1.IN_CERTI_RX12_PACKET_NUM_BACKUP;

                    setup_in_certi_test_params(Module1.gInCerti_Title_idx);
                }
            }
        }
        /// <summary>
        /// Switches the performance tab to report selection 2 and loads the given test item. End
        /// devices use the passed item, gateways always use item 8, and any other device text
        /// leaves the previous item index in place. The calls then run in order: move the mask,
        /// pick the parameter window, renew parameters, show the single result, set the title and
        /// graph.
        /// </summary>
        private void perf_setup_txpow_params(int test_item)
        {
            close_my_popup();
            Module1.gPerfTestReportSel = 2;

            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                Module1.gPerfPerTestItemIdx = test_item;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                Module1.gPerfPerTestItemIdx = 8;    /* PERF_GW_CW_OFFSET */
            }

            move_ch_mask_loc();
            perf_sel_perf_params_window(Module1.gPerfTestReportSel);
            perf_renew_test_params(Module1.gPerfPerTestItemIdx);
            perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
            set_perf_param_text_and_sel_test_graph_in_perftab(Module1.gPerfTestReportSel);
        }


        /// <summary>
        /// TX power title 0 opens item 16, but only when a project and DUT are loaded and a DUT is
        /// listed, when gDisp_thread_flag is 0 and when no automatic test is running.
        /// </summary>
        private void LB_PER_TX_POW_IDX_0_TITLE_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") || 
                PrjData.PrjName.Equals("NONE") || 
                PrjData.DutName.Equals("NONE") ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {
                move_ch_mask_loc();

                if (Module1.gAtest_flag == 0)
                {
                    // Parameters of the previous report are saved only when switching in from
                    // another selection; a click while already on report 2 skips the save.
                    if (Module1.gPerfTestReportSel != 2)
                    {
                        save_prv_perf_params();
                    }

                    perf_setup_txpow_params(16);    /* PERF_TX_POW_0_OFFSET */
                }
            }
        }
        /// <summary>
        /// Same guards and flow as title 0, opening item 17.
        /// </summary>
        private void LB_PER_TX_POW_IDX_1_TITLE_Click(object sender, EventArgs e)
        { 
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {
                move_ch_mask_loc();

                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 2)
                    {
                        save_prv_perf_params();
                    }

                    perf_setup_txpow_params(17);    /* PERF_TX_POW_1_OFFSET */
                }
            }     
        }

        /// <summary>
        /// Same guards and flow as title 0, opening item 18.
        /// </summary>
        private void LB_PER_TX_POW_IDX_2_TITLE_Click(object sender, EventArgs e)
        {
            if (PrjData.PrjName.Equals(".\\") ||
                PrjData.PrjName.Equals("NONE") ||
                PrjData.DutName.Equals("NONE") ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }

            if (Module1.gDisp_thread_flag == 0)
            {
                move_ch_mask_loc();

                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gPerfTestReportSel != 2)
                    {
                        save_prv_perf_params();
                    }

                    perf_setup_txpow_params(18);
                }
            }       
        }
    }
}
