/*
 * Creates a new device profile inside the open project and then resets the screens and shared test
 * state to match it. The new name is checked first. The project folder is then scanned for a
 * profile file with the same name, which may be overwritten. The profile directory is created, and
 * the choices in the creation panel are copied into the configuration controls and the shared rwc
 * and perf fields. Test parameters are then reset or carried over, and the profile is saved and
 * reopened. The reset helpers copy each live nst or perf field back from its _back or _DEFAULT
 * partner, then call set_nst_values_from_mem, so the screen only changes after memory has been
 * restored.
 */
using System;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using CefSharp;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// method picks the caller. With rwc.DUT_CTRL_METHOD_BY_REMOTE_PC no dialog is shown and
        /// every confirmation counts as Yes. With rwc.DUT_CTRL_METHOD_BY_RWC5020 each step asks the
        /// operator. rwc.gCreating_Dut_flag is raised here and is lowered near the end of the
        /// method.
        /// </summary>
        private void create_new_dut(int method)
        {
            // Starts as No so that only an explicit Yes, from the remote path or from a dialog,
            // lets the overwrite branch go ahead.
            DialogResult gResult = DialogResult.No;
			rwc.gCreating_Dut_flag = 1;
			// Both paths make the project and name checks: the remote path answers the remote PC
			// on Serial_listener, the local path shows a message.
			if(method == rwc.DUT_CTRL_METHOD_BY_REMOTE_PC)
			{ 
				gResult = DialogResult.Yes;
                if (PrjData.PrjName.Equals("NONE"))
                {
                    Serial_listener.Write("Create or open a project first!\n");
                    return;
                }
                // "NONE" is the marker for "no DUT", so it cannot be used as a real DUT name.
                if (TB_NEW_DUT_NAME.Text.Equals("NONE"))
                {
                    Serial_listener.Write("Forbidden DUT NAME\n");
                    return;
                }
                if (TB_NEW_DUT_NAME.Text.Equals(""))
                {
                    Serial_listener.Write("NO DUT NAME!!\n");
                    return;
                }
			}
			else if(method == rwc.DUT_CTRL_METHOD_BY_RWC5020)
			{ 
				// "NONE" is the value PrjName holds when no project is open, which is why the
				// message asks the operator to create or open one.
				if (PrjData.PrjName.Equals("NONE"))
				{
					MessageBox.Show("Create or open a project first!", "New DUT File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				if (TB_NEW_DUT_NAME.Text.Equals("NONE"))
				{
					MessageBox.Show("Forbidden DUT NAME", "New DUT File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}

				if (TB_NEW_DUT_NAME.Text.Equals(""))
				{
					MessageBox.Show("NO DUT NAME!!", "New DUT File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
			}

			// Compared without case, so "dut1" is refused while "DUT1" is open, because the two
			// would name the same profile on disk.
			if (TB_NEW_DUT_NAME.Text.ToUpper().Equals((CB_DUT_LIST.Text).ToUpper()))
            {
                if (method == rwc.DUT_CTRL_METHOD_BY_REMOTE_PC) Serial_listener.Write("Cannot create a new DUT named same to the opened DUT\n");
                else MessageBox.Show("Cannot create a new DUT named same to the opened DUT");
                return;
            }

            string savedDutName = "";
            // Set to 1 when any accepted profile file in the project folder carries the new name;
            // it then selects the overwrite branch below.
            int duplicateDut = 0; // not duplicated : 0

            string[] AllFiles;
            try
            {
                // GetFiles lists only the files directly in the project folder, so duplicates are
                // found by their profile file and not by their directory. A missing or bad path
                // throws; the creation panel is shown again and the method returns, with a message
                // only on the local path.
                AllFiles = Directory.GetFiles(PrjData.PrjPath);
            }
            catch (Exception) //prjpath가 없을때.
            {
                if (method == rwc.DUT_CTRL_METHOD_BY_RWC5020)
                {
                    MessageBox.Show("Cannot find directory\nPlease check if prject path is correct");
                }
                else if (method == rwc.DUT_CTRL_METHOD_BY_REMOTE_PC)
                {
                    Serial_listener.Write("Cannot find directory\nPlease check if prject path is correct\n");
                }
                PN_CREATING_DUT.Visible = true;
                return;
            }
            
            // The loop does not stop at the first match. Only the profile files (find_valid_ini gives
            // FILE_YES) are compared, without case, against the name that get_only_filename gives.
            for (int i = 0; i < AllFiles.Length; i++)
            {
                if (find_valid_ini(AllFiles[i]) == rwc.FILE_YES)
                {
                    if (TB_NEW_DUT_NAME.Text.ToUpper().Equals(get_only_filename(AllFiles[i]).ToUpper()))
                    {
                        duplicateDut = 1;
                    }
                }
            }

            // Stays 1 unless the operator declines to overwrite an existing profile.
            int okay_do = 1;
            if (duplicateDut == 1)
            {
                // On the local path the operator decides. On the remote path an existing profile
                // is kept and the method returns at once, without showing the panel again.
                if (method == rwc.DUT_CTRL_METHOD_BY_RWC5020)
                {
                    gResult = MessageBox.Show(TB_NEW_DUT_NAME.Text + " is already existed.\nOverwrite?", "New DUT File", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                else if (method == rwc.DUT_CTRL_METHOD_BY_REMOTE_PC)
				{ 
					Serial_listener.Write(TB_NEW_DUT_NAME.Text + " is already existed. Name a different one\n");
					return; //2023.01.15 exist one is keeping.
				}					
					

				// Overwrite removes the existing profile file and then its directory, recursively.
				// Every exception is swallowed, so a directory that is already gone does not stop
				// creation, but in that case the file delete has already happened. The second
				// delete runs only if the directory still exists after the first.
				if (DialogResult.Yes == gResult)
                {                    
                    try
                    {
                        string sDIRpath, sINIpath;
                       	sDIRpath = PrjData.PrjPath + "\\" + TB_NEW_DUT_NAME.Text;
                       	sINIpath = PrjData.PrjPath + "\\" + TB_NEW_DUT_NAME.Text + ".ini";
                       	del_myfile_by_fname(sINIpath);
                       	Directory.Delete(sDIRpath, true);
                       	
                       	if (Directory.Exists(sDIRpath))
                       	{
                   			Directory.Delete(sDIRpath, true);
                       	}
                    }
                    catch (Exception)
                    {                        
                    }
                    okay_do = 1;
                }
                else
                {
                    okay_do = 0;
                }
            }

            // Declining the overwrite leaves the project untouched and shows the creation panel
            // again.
            if (okay_do == 0)
            {
                PN_CREATING_DUT.Visible = true;
                return;
            }

            // A new name is confirmed with "Create ...?" on the local path. A confirmed overwrite
            // goes ahead without a second question.
            gResult = DialogResult.No;
            if (duplicateDut == 0)
            {
                if(method == rwc.DUT_CTRL_METHOD_BY_RWC5020)
				{
					gResult = MessageBox.Show("Create " + TB_NEW_DUT_NAME.Text + "?", "New DUT File", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				}
                else if(method == rwc.DUT_CTRL_METHOD_BY_REMOTE_PC)
				{
					gResult = DialogResult.Yes;
				}
            }
            else
            {
                gResult = DialogResult.Yes;
            }

            if (DialogResult.Yes == gResult)
            {                
                // The wait window is removed by remov_wait_win at the end of the method. That call
                // also runs when the operator answers No here.
                popup_wait_win();
                richTextBox1.Clear();
                // When a profile is currently loaded, its name is kept in savedDutName so it can
                // be restored if creating the new directory fails.
                if (!(PrjData.DutIniName.Equals("NONE")) && !(PrjData.DutIniName.Equals("")))
                {                    
                    try
                    {
                        set_dut_ini_name();
                        savedDutName = PrjData.DutName;
                    }
                    catch (Exception) { }

                    //ini문제를 failsafe하기 위해 우선 ini_name 변경후 새로운 파일로 만들자.
                }
                
                // The new name goes from the panel to TB_DUT_NAME and PrjData.DutName.
                // set_dut_ini_name must run after that and before PrjData.DutPath and DutIniName
                // are used for the directory and for save_ini_dut.
                TB_DUT_NAME.Text = TB_NEW_DUT_NAME.Text;
                PrjData.DutName = TB_DUT_NAME.Text;
                set_dut_ini_name();

                try
                {
                    // CreateDirectory does nothing when the directory already exists, and throws
                    // when, for example, a file already has that path. After the 300 ms pause a
                    // missing directory only triggers a message, and the method carries on.
                    Directory.CreateDirectory(PrjData.DutPath);
                    Thread.Sleep(300);
                    if (!(new DirectoryInfo(PrjData.DutPath).Exists))
                    {
                        MessageBox.Show("Cannot create the DUT directory.");
                    }
                }
                catch (Exception)
                {                    
                    // Puts back the name of the profile that was loaded before, so the project
                    // does not point at a profile that was never created.
                    PrjData.DutName = savedDutName;
                    set_dut_ini_name();
                    TB_DUT_NAME.Text = PrjData.DutName;
                    remov_wait_win();
                    if (method == rwc.DUT_CTRL_METHOD_BY_REMOTE_PC) Serial_listener.Write("Cannot create the DUT directory.\nSame name file can be already existed\n");
                    else MessageBox.Show("Cannot create the DUT directory.\nSame name file can be already existed");
                    PN_CREATING_DUT.Visible = true;
                    return;
                }
				
                copy_cb_items(CB_OPERATOR, CB_NEW_OPERATOR);

                set_dut_cfg_labels();
                // Copies by index, so CB_NEW_DUT_TYPE and CB_DORRIBEX5020_MODE must list the same items
                // in the same order; the same holds for the two region lists. Both new-panel
                // combos need a selection, because Items[-1] would throw.
                CB_DORRIBEX5020_MODE.SelectedIndex = CB_NEW_DUT_TYPE.SelectedIndex;
                CB_DORRIBEX5020_MODE.Text = CB_DORRIBEX5020_MODE.Items[CB_DORRIBEX5020_MODE.SelectedIndex].ToString();
                CB_LORA_REGION.SelectedIndex = CB_NEW_DUT_REGION.SelectedIndex;
                CB_LORA_REGION.Text = CB_LORA_REGION.Items[CB_LORA_REGION.SelectedIndex].ToString();
                // Index 0 becomes "END DEVICE" and any other index "GATEWAY". Later branches read
                // these label texts with Contains("END"), Contains("GATE") and
                // Contains("GATEWAY").
                LB_CFG_DUT_TYPE.Text = (CB_NEW_DUT_TYPE.SelectedIndex == 0) ? "END DEVICE" : "GATEWAY";
                LB_CFG_REGION.Text = CB_NEW_DUT_REGION.Text;                

				// These shared indices feed reset_ul_dr_default_ato_resion_in_mem and are copied
				// further into the link, perf and func indices at 240.
				rwc.gPrvDevTypeIdx = CB_DORRIBEX5020_MODE.SelectedIndex; 
				perf.gLORA_PERF_ED_REGION = CB_NEW_DUT_REGION.SelectedIndex;
				perf.gLORA_PERF_DUT_TYPE = CB_NEW_DUT_TYPE.SelectedIndex;
				perf.gPerfTestedRegion = CB_LORA_REGION.SelectedIndex;
                reset_ul_dr_default_ato_resion_in_mem();
                
                CB_LORAWAN_VER.SelectedIndex = CB_NEW_LORAWAN_VER.SelectedIndex;
                CB_CFG_CLASS.SelectedIndex = CB_NEW_CLASS.SelectedIndex;
                CB_CFG_CLASS.Text = CB_NEW_CLASS.Text;
                // The performance scenario lists depend on the version text, so they are rebuilt
                // only after CB_LORAWAN_VER has been set from the new panel.
                listup_perf_per_scenario(CB_PERF_PER_SCENARIO, CB_LORAWAN_VER.Text);
				listup_perf_pow_scenario(CB_PERF_TXPOW_SCENARIO, CB_LORAWAN_VER.Text);


                // Region matching is by substring of the label, so any label containing "AS" takes
                // the AS branch. Only KR, AS and CN regions take the operator choice. The same
                // block runs again at 332, after the resets, so the operator, channel mode and
                // offset from the creation panel are the values in place when the profile is
                // saved.
                if ((GetText(LB_CFG_REGION).Contains("KR")) || (GetText(LB_CFG_REGION).Contains("AS")) || (GetText(LB_CFG_REGION).Contains("CN")))
                {
                    CB_OPERATOR.SelectedIndex = CB_NEW_OPERATOR.SelectedIndex;

                    if (GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        CB_AS_CH_MODE.SelectedIndex = CB_NEW_AS_CH_MODE.SelectedIndex;
                        NUM_AS_FREQ_OFS.Value = NUM_NEW_AS_FREQ_OFS.Value;
                        LB_CFG_AS_F_OFS.Text = NUM_AS_FREQ_OFS.Value.ToString();
                        save_ch_vary_as923_ato_bandmode();
                        LB_CN_AS_CH_PLAN.Text = CB_AS_CH_MODE.Text;
                        set_as_band_mode();

                    }

                    if (GetText(LB_CFG_REGION).Contains("CN"))
                    {
                        // The channel plan index from the panel is used only when the version text
                        // contains "1.0.4" and the new version text contains "LoRa"; otherwise
                        // index 0 is selected.
                        CB_CN_CH_PLAN.SelectedIndex = (GetText(CB_LORAWAN_VER).Contains("1.0.4") && CB_NEW_LORAWAN_VER.Text.Contains("LoRa")) ? CB_NEW_CN_CH_PLAN.SelectedIndex : 0;
                        CB_CN_CH_PLAN.Text = CB_NEW_CN_CH_PLAN.Text;
                        LB_CN_AS_CH_PLAN.Text = CB_CN_CH_PLAN.Text;
                        set_cn_ch_plan();
                    }
                }
                
                set_dut_cfg_labels();
                reset_fuota_all_params_default();
                set_op_params_vis_in_cfg_win();
                change_params_ato_lora_ver();

                act_tester_mode_ato_sel();
                set_lora_region_ato_cb();

                set_default_rx2_freq_dr_ato_region_in_cfg_win();
                // Builds the certification tab for the new region index before the per-test
                // indices below are aligned.
                set_certi_tab(CB_NEW_DUT_REGION.SelectedIndex);
                

                
                // Link, performance and function tests all start from the same device type and
                // region as the new profile.
                rwc.gLinkDutTypeIdx = rwc.gPrvDevTypeIdx;
                rwc.gPerfDutTypeIdx = rwc.gPrvDevTypeIdx;
                rwc.gFuncDutTypeIdx = rwc.gPrvDevTypeIdx;
                rwc.gPrvRegionIdx = perf.gPerfTestedRegion;
                rwc.gLinkRegionIdx = perf.gPerfTestedRegion; 
                rwc.gPerfRegionIdx = perf.gPerfTestedRegion; 
                rwc.gFuncRegionIdx = perf.gPerfTestedRegion; 
                TAB_UTIL_SUB.SelectedIndex = 0;
                TAB_PERF_SUB.SelectedIndex = 0; 


                try
                {
                    // init_duts_all_test_result_status runs with gOpeningDutDataflag raised. The
                    // loop then spins with no sleep until gCertTreeInitializingFlag leaves 1,
                    // holding this thread. The flag is lowered after the try, so an exception does
                    // not leave it raised.
                    rwc.gOpeningDutDataflag = 1;
                    init_duts_all_test_result_status();
                    while (rwc.gCertTreeInitializingFlag == 1);
                    //test initialized수정. mem에 절대 쓰지 말것.
                }
                catch (Exception) { }
                rwc.gOpeningDutDataflag = 0;

                Thread.Sleep(200);
                // Makes RX1 DR0 the clicked data rate for the performance tab.
                gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;

                // Backups of the manufacturing, signal generator and analyser parameters are taken
                // before the optional resets below.
                backup_mfg_params();
                backup_sg_params();
                backup_sa_params();
                save_fuota_params_to_mem();		
                show_ch_mask_and_rx2_freq_vis_in_perftab();

                //reset before test				
                reset_malfunction_indi_in_linktab();
                reset_nrt_tested_flag();
                init_gw_nrt_auto_all_mem();
                reset_ch_mask_value_default_in_perftab();	
                reset_chgrp_mask_default_in_cfgwin();
                reset_target_ch_mask();
                reset_region_ping_bc_freq();
                act_tester_mode_ato_sel();
                // When checked, every parameter group goes back to its defaults. Otherwise the
                // current testing values are copied into the tested set, only for the new device
                // type and class. Gateways get PER and power. End devices get only the first
                // matching class in the order B, C, A, and Class A gets RX2, RX1 and TX power.
                if (CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked)
                {
                    reset_perf_params();
                    reset_all_key_values();
					reset_mfg_all_params_default();
                    reset_nst_sg_params_default();
                    reset_nst_sa_params_default();
                    reset_fuota_all_params_default();
                }
                else
                {
                    reset_chgrp_mask_default_in_cfgwin();					
                    if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                    {
                        save_gwt_per_value_to_testing_mem();
                        copy_perf_gwt_per_params_testing_2_tested();
                        set_gwt_per_value_from_testing_mem();
                        save_perf_curr_gwt_pow_test_params();
                        copy_perf_gwt_pow_params_testing_2_tested();
                        set_gwt_pow_value_from_testing_mem();
                    }
                    else if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                    {
                        if (GetText(LB_CFG_CLASS).Contains("Class B"))
                        {
                            save_edt_per_ping_value_to_testing_mem();
                            copy_perf_edt_ping_params_testing_2_tested();
                            set_edt_per_ping_value_from_testing_mem();
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                        {
                            save_edt_per_rxc_value_to_testing_mem();
                            copy_perf_edt_rxc_params_testing_2_tested();
                            set_edt_per_rxc_value_from_testing_mem();
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                        {
                            save_edt_per_rx2_value_to_testing_mem();
                            copy_perf_edt_rx2_params_testing_2_tested();
                            set_edt_per_rx2_value_from_testing_mem();

                            save_edt_per_rx1_value_to_testing_mem();
                            copy_perf_edt_rx1_params_testing_2_tested();
                            set_edt_per_rx1_value_from_testing_mem();

                            save_edt_txpow_value_to_testing_mem();
                            copy_perf_edt_pow_params_testing_2_tested();
                            set_edt_pow_value_from_testing_mem();
                        }
                    }
                }
                

                if ((GetText(LB_CFG_REGION).Contains("KR")) || (GetText(LB_CFG_REGION).Contains("AS")) || (GetText(LB_CFG_REGION).Contains("CN")))
                {
                    CB_OPERATOR.SelectedIndex = CB_NEW_OPERATOR.SelectedIndex;

                    if (GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        CB_AS_CH_MODE.SelectedIndex = CB_NEW_AS_CH_MODE.SelectedIndex;
                        NUM_AS_FREQ_OFS.Value = NUM_NEW_AS_FREQ_OFS.Value;
                        LB_CFG_AS_F_OFS.Text = NUM_AS_FREQ_OFS.Value.ToString();
                        save_ch_vary_as923_ato_bandmode();
                        LB_CN_AS_CH_PLAN.Text = CB_AS_CH_MODE.Text;
                        set_as_band_mode();

                    }

                    if (GetText(LB_CFG_REGION).Contains("CN"))
                    {
                        CB_CN_CH_PLAN.SelectedIndex = (GetText(CB_LORAWAN_VER).Contains("1.0.4") && CB_NEW_LORAWAN_VER.Text.Contains("LoRa")) ? CB_NEW_CN_CH_PLAN.SelectedIndex : 0;
                        CB_CN_CH_PLAN.Text = CB_NEW_CN_CH_PLAN.Text;
                        LB_CN_AS_CH_PLAN.Text = CB_CN_CH_PLAN.Text;
                        set_cn_ch_plan();
                    }
                }
                
                set_ch_mask_ato_8_64_ch(0);

                try
                {
					myDebug_msg("create_new_dut() save_ini_dut... ");
					// A failed save is only logged; the profile list is still updated and opened.
					save_ini_dut(PrjData.DutIniName, "");
                }
                catch (Exception)
                {
					myDebug_msg("create_new_dut() errors in save_ini_dut()");
                }
                
                try
                {
					myDebug_msg("create_new_dut() update_dut_list_n_open... ");
					update_dut_list_n_open(rwc.CREATE_DUT_MODE);
                }
                catch (Exception)
                {
					myDebug_msg("create_new_dut() errors in update_dut_list_n_open()");
				}
                Thread.Sleep(200);
                if (method == rwc.DUT_CTRL_METHOD_BY_REMOTE_PC)
                {
                    Serial_listener.Write(TB_NEW_DUT_NAME.Text + " is created\n");
                }
            }			
            // Runs whether or not the profile was created. Each certification region object is
            // reset only when it exists, and Nodes[0] on myCertRg requires its tree to hold at
            // least one node.
            set_cert_tab_en_disen();
            this.Enabled = true;
            
            if (myCertRg != null)
            {
                myCertRg.reset_tested_all_cert_data();
                myCertRg.set_cert_item_black();
                myCertRg.Tree.Nodes[0].Checked = false;
            }
            if (myCertFt != null)
            {
                myCertFt.reset_tested_all_cert_data();
                myCertFt.set_cert_item_black();
            }
            if (myCertRgReTX != null)
            {
                myCertRgReTX.reset_tested_all_cert_data();
                myCertRgReTX.set_cert_item_black();
            }
            if (myCertRgSimil != null)
            {
                myCertRgSimil.reset_tested_all_cert_data();
                myCertRgSimil.set_cert_item_black();
            }
            if (myCertRgApack != null)
            {
                myCertRgApack.reset_tested_all_cert_data();
                myCertRgApack.set_cert_item_black();
            }
            if (myCertRgEdur != null)
            {
                myCertRgEdur.reset_tested_all_cert_data();
                myCertRgEdur.set_cert_item_black();
            }
            
            clear_mac_script_editor(false);
            set_monitor_windows_disp();
            init_gwt_abp_ul_dl_ch_list_in_cfg_win((int)NUM_PERF_CH_MASK.Value);
            enable_util_menu_buttons();
            click_cert_buttons_act();
            system_show_scr_ato_license();
            set_config_display_status_bar();
            click_perf_test_title(perf.TEST_PERF_PER_RX1);
            show_current_work(0);
            select_main_tab_sub_tab();
            // Creation ends here: the flag is lowered and the wait window is closed last.
            rwc.gCreating_Dut_flag = 0;
            remov_wait_win();
        }

        /// <summary>
        /// Restores every signal generator field from its _back copy, sets the sync word and
        /// payload to fixed literals, then refreshes the controls from memory. The refresh must
        /// stay last, or the screen would show stale values. gNst_Sg_fsk_swd_sz is read from
        /// gNst_Sg_fsk_sword_sz_back.
        /// </summary>
        private void reset_nst_sg_params_default()
        {
            nst.gNst_Sg_tx_pow = nst.gNst_Sg_tx_pow_back;
            nst.gNst_Sg_freq = nst.gNst_Sg_freq_back;
            nst.gNst_Sg_ploss = nst.gNst_Sg_ploss_back;
            nst.gNst_Sg_rx_g = nst.gNst_Sg_rx_g_back;
            nst.gNst_Sg_sig_mode = nst.gNst_Sg_sig_mode_back;
            nst.gNst_Sg_network = nst.gNst_Sg_network_back;
            nst.gNst_Sg_sf = nst.gNst_Sg_sf_back;
            nst.gNst_Sg_bw = nst.gNst_Sg_bw_back;
            nst.gNst_Sg_cr = nst.gNst_Sg_cr_back;
            nst.gNst_Sg_crc = nst.gNst_Sg_crc_back;
            nst.gNst_Sg_tx_pol = nst.gNst_Sg_tx_pol_back;
            nst.gNst_Sg_rx_pol = nst.gNst_Sg_rx_pol_back;
            nst.gNst_Sg_tout = nst.gNst_Sg_tout_back;
            nst.gNst_Sg_fsk_fm_dev = nst.gNst_Sg_fsk_fm_dev_back;
            nst.gNst_Sg_fsk_dr = nst.gNst_Sg_fsk_dr_back;
            nst.gNst_Sg_fsk_swd_sz = nst.gNst_Sg_fsk_sword_sz_back;
            nst.gNst_Sg_pre_sz = nst.gNst_Sg_pre_sz_back;
            nst.gNst_Sg_tx_intv = nst.gNst_Sg_tx_intv_back;
            nst.gNst_Sg_pkt_num = nst.gNst_Sg_pkt_num_back;
            nst.gNst_Sg_pl_sz = nst.gNst_Sg_pl_sz_back;
            nst.gNst_Sg_implicit_hd = nst.gNst_Sg_implicit_hd_back;
            nst.gNst_Sg_implicit_hd_cr = nst.gNst_Sg_implicit_hd_cr_back;
            nst.gNst_Sg_implicit_hd_crc = nst.gNst_Sg_implicit_hd_crc_back;
            nst.gNst_Sg_implicit_hd_sz = nst.gNst_Sg_implicit_hd_sz_back;

            // These two strings have no _back copy, so they are reset to fixed literals rather
            // than restored.
            nst.NST_SG_FSK_SWORD = "C194C1";
            nst.NST_SG_PL = "00000000000000000000000000000001";

            set_nst_values_from_mem();
        }

        /// <summary>
        /// Mirrors the signal generator reset for the analyser fields. It adds the gain warning and
        /// frame count averaging fields, has no implicit header CRC field and resets no literal
        /// strings.
        /// </summary>
        private void reset_nst_sa_params_default()
        {
            nst.gNst_Sa_tx_pow = nst.gNst_Sa_tx_pow_back;
            nst.gNst_Sa_freq = nst.gNst_Sa_freq_back;
            nst.gNst_Sa_ploss = nst.gNst_Sa_ploss_back;
            nst.gNst_Sa_rx_g = nst.gNst_Sa_rx_g_back;
            nst.gNst_Sa_gain_warn_to = nst.gNst_Sa_gain_warn_to_back;
            nst.gNst_Sa_sig_mode = nst.gNst_Sa_sig_mode_back;
            nst.gNst_Sa_network = nst.gNst_Sa_network_back;
            nst.gNst_Sa_sf = nst.gNst_Sa_sf_back;
            nst.gNst_Sa_bw = nst.gNst_Sa_bw_back;
            nst.gNst_Sa_cr = nst.gNst_Sa_cr_back;
            nst.gNst_Sa_crc = nst.gNst_Sa_crc_back;
            nst.gNst_Sa_tx_pol = nst.gNst_Sa_tx_pol_back;
            nst.gNst_Sa_rx_pol = nst.gNst_Sa_rx_pol_back;
            nst.gNst_Sa_tout = nst.gNst_Sa_tout_back;
            nst.gNst_Sa_fsk_fm_dev = nst.gNst_Sa_fsk_fm_dev_back;
            nst.gNst_Sa_fsk_dr = nst.gNst_Sa_fsk_dr_back;
            nst.gNst_Sa_fsk_swd_sz = nst.gNst_Sa_fsk_sword_sz_back;
            nst.gNst_Sa_pre_sz = nst.gNst_Sa_pre_sz_back;
            nst.gNst_Sa_tx_intv = nst.gNst_Sa_tx_intv_back;
            nst.gNst_Sa_pkt_num = nst.gNst_Sa_pkt_num_back;
            nst.gNst_Sa_pl_sz = nst.gNst_Sa_pl_sz_back;
            nst.gNst_Sa_fcnt_avg_n = nst.gNst_Sa_fcnt_avg_n_back;
            nst.gNst_Sa_implicit_hd = nst.gNst_Sa_implicit_hd_back;
            nst.gNst_Sa_implicit_hd_cr = nst.gNst_Sa_implicit_hd_cr_back;
            nst.gNst_Sa_implicit_hd_sz = nst.gNst_Sa_implicit_hd_sz_back;

            set_nst_values_from_mem();
        }

        /// <summary>
        /// Restores the manufacturing fields, including the PER, power and timeout criteria, from
        /// their _back copies. It also writes the gain warning value straight into both numeric
        /// controls. NumericUpDown.Value throws when the value falls outside the control's Minimum
        /// and Maximum. CB_RX_AGC is set from gNst_Sa_Rx_AGC, which this method does not reset.
        /// </summary>
        private void reset_mfg_all_params_default()
        {
            nst.gMfg_tx_pow = nst.gMfg_tx_pow_back;
            nst.gMfg_freq = nst.gMfg_freq_back;
            nst.gMfg_ploss = nst.gMfg_ploss_back;
            nst.gMfg_rx_g = nst.gMfg_rx_g_back;
            nst.gMfg_sig_mode = nst.gMfg_sig_mode_back;
            nst.gMfg_network = nst.gMfg_network_back;
            nst.gMfg_sf = nst.gMfg_sf_back;
            nst.gMfg_bw = nst.gMfg_bw_back;
            nst.gMfg_cr = nst.gMfg_cr_back;
            nst.gMfg_crc = nst.gMfg_crc_back;
            nst.gMfg_tx_pol = nst.gMfg_tx_pol_back;
            nst.gMfg_rx_pol = nst.gMfg_rx_pol_back;
            nst.gMfg_tout = nst.gMfg_tout_back;
            nst.gMfg_fsk_fm_dev = nst.gMfg_fsk_fm_dev_back;
            nst.gMfg_fsk_dr = nst.gMfg_fsk_dr_back;
            nst.gMfg_fsk_swd_sz = nst.gMfg_fsk_sword_sz_back;
            nst.gMfg_pre_sz = nst.gMfg_pre_sz_back;
            nst.gMfg_tx_intv = nst.gMfg_tx_intv_back;
            nst.gMfg_pkt_num = nst.gMfg_pkt_num_back;
            nst.gMfg_pl_sz = nst.gMfg_pl_sz_back;
            nst.gMfg_per_cri = nst.gMfg_per_cri_back;
            nst.gMfg_pow_ucri = nst.gMfg_pow_ucri_back;
            nst.gMfg_pow_dcri = nst.gMfg_pow_dcri_back;
            nst.gMfg_to = nst.gMfg_to_back;

            nst.NST_MFG_FSK_SWORD = "C194C1";
            nst.NST_MFG_PL = "00000000000000000000000000000001";
            
            nst.gMfg_rx_gain_warn_to = nst.gMfg_rx_g_warn_to_back;
            NUM_NST_RX_GAIN_WARN_TO.Value = (decimal)nst.gMfg_rx_gain_warn_to;
            CB_RX_AGC.SelectedIndex = nst.gNst_Sa_Rx_AGC;
            NUM_RX_GAIN_WARN_TO.Value = (decimal)nst.gMfg_rx_gain_warn_to;

            set_nst_values_from_mem();
        }

        /// <summary>
        /// Resets the OTAA and ABP masks of every region, but shows only the ABP mask, and only for
        /// the region in the label. "EU_8" is tested before "EU_4". KZ and IL labels match no
        /// branch and leave NUM_PERF_CH_MASK unchanged.
        /// </summary>
        private void reset_ch_mask_value_default_in_perftab()
        {
            perf.gEU8_CH_MASK_OTAA = perf.EU8_CH_MASK_OTAA_DEFAULT;
            perf.gEU8_CH_MASK_ABP = perf.EU8_CH_MASK_ABP_DEFAULT;
            perf.gEU4_CH_MASK_OTAA = perf.EU4_CH_MASK_OTAA_DEFAULT;
            perf.gEU4_CH_MASK_ABP = perf.EU4_CH_MASK_ABP_DEFAULT;
            perf.gKR_CH_MASK_OTAA = perf.KR_CH_MASK_OTAA_DEFAULT;
            perf.gKR_CH_MASK_ABP = perf.KR_CH_MASK_ABP_DEFAULT;
            perf.gAS_CH_MASK_OTAA = perf.AS_CH_MASK_OTAA_DEFAULT;
            perf.gAS_CH_MASK_ABP = perf.AS_CH_MASK_ABP_DEFAULT;
            perf.gIN_CH_MASK_OTAA = perf.IN_CH_MASK_OTAA_DEFAULT;
            perf.gIN_CH_MASK_ABP = perf.IN_CH_MASK_ABP_DEFAULT;
            perf.gRU_CH_MASK_OTAA = perf.RU_CH_MASK_OTAA_DEFAULT;
            perf.gRU_CH_MASK_ABP = perf.RU_CH_MASK_ABP_DEFAULT;
            perf.gKZ_CH_MASK_OTAA = perf.KZ_CH_MASK_OTAA_DEFAULT;
            perf.gKZ_CH_MASK_ABP = perf.KZ_CH_MASK_ABP_DEFAULT;
            perf.gIL_CH_MASK_OTAA = perf.IL_CH_MASK_OTAA_DEFAULT;
            perf.gIL_CH_MASK_ABP = perf.IL_CH_MASK_ABP_DEFAULT;

            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)perf.gEU8_CH_MASK_ABP;
            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)perf.gEU4_CH_MASK_ABP;
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)perf.gKR_CH_MASK_ABP;
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)perf.gAS_CH_MASK_ABP;
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)perf.gIN_CH_MASK_ABP;
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                NUM_PERF_CH_MASK.Value = (decimal)perf.gRU_CH_MASK_ABP;
            }
        }

        /// <summary>
        /// The power window's top is REGION_US_MAX_POW plus the offset for the selected region, and
        /// its bottom is 2 lower. For example, a sum of 20.5 gives a maximum of 20.5 and a minimum
        /// of 18.5. The packet count goes back to 60.
        /// </summary>
        private void reset_perf_gwt_pow_params()
        {
            double dac_step = get_power_offset_ato_region(CB_LORA_REGION.SelectedIndex);

            NUM_PERF_POW_CRI_MAX_00.Value = (decimal)(REGION_US_MAX_POW + dac_step);
            NUM_PERF_POW_CRI_MIN_00.Value = (decimal)(REGION_US_MAX_POW + dac_step - 2.0);
            NUM_PERF_TXPOW_PKT.Value = 60;
        }

        /// <summary>
        /// Picks the reset by device type and class label, with Class B tested before C and A. The
        /// range check, stop values and protocol defaults run afterwards for every type, even when
        /// no label matches.
        /// </summary>
        private void reset_perf_params()
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                {
                    reset_perf_edt_ping_params();
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    reset_perf_edt_rxc_params();
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                {
                    reset_perf_edt_rx2_params();
                    reset_perf_edt_rx1_params();
                    reset_perf_edt_pow_params();
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                reset_perf_gwt_per_params();
                reset_perf_gwt_pow_params();
            }

            check_invalid_sens_cri_range_all();
            change_sens_pow_stop_values();
            load_prot_cfg_params_as_default();
        }
    }
}
