/*
 * Creates DUTs inside the open project, rebuilds the DUT list from the project folder, and
 * switches the form to whichever DUT is selected. Creation starts in BT_NEW_DUT_Click, which shows
 * the creation panel. It continues in BT_CREAT_DUT_Click, which calls create_new_dut(0). That
 * method validates the name, handles an existing DUT of the same name, and creates the DUT folder.
 * It then copies the "new DUT" choices into the config controls and Module1 globals, resets all
 * result state and saves the DUT ini. Finally update_dut_list_n_open(1) rescans the folder and
 * opens the new DUT. Picking from CB_DUT_LIST goes through select_dut_list_and_run instead. The
 * Module1 flags gOpeningDutDataflag, gUpdating_dut_list_flag, gCreating_Dut_flag and
 * gCertTreeInitializingFlag are shared state that tells the list handler to skip work while these
 * routines change controls in code.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32; //Registry
using Newtonsoft.Json.Linq;
namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Resets every per-DUT result display before a DUT is created or switched to: begin/end
        /// times, the tested-datetime labels for each listed index, perf PER/LBT/gateway results
        /// and cert conditions. It then rebuilds the cert summary for whichever certification
        /// sub-tab is visible. gCertTreeInitializingFlag stays 1 through the reset and is cleared
        /// before load_default_vary_freq. create_new_dut waits for that flag to reach 0 after
        /// calling this.
        /// </summary>
        private void init_duts_all_test_result_status()
        {
            Module1.gCertTreeInitializingFlag = 1;
            clear_begin_end_time_label();
            Clear_cert_test_time_4_new_dut();
            clear_tested_datetime_text(1);
            clear_tested_datetime_text(2);
            clear_tested_datetime_text(3);
            clear_tested_datetime_text(5);
            clear_tested_datetime_text(6);
            clear_tested_datetime_text(4);
            clear_tested_datetime_text(7);
            clear_tested_datetime_text(10);
            clear_tested_datetime_text(20);
            clear_tested_datetime_text(21);
            clear_tested_datetime_text(22);
            clear_tested_datetime_text(23);
            Clear_dut_perf_test_time();
            init_cert_test_condition();
            init_perf_per_result_gui_status();
            init_perf_lbt_result_gui_status();
            init_perf_gw_auto_result_gui_status();
            set_cert_menu_ato_sub();
            Module1.gCertTreeInitializingFlag = 1;
            try
            {
                // Graph renewal failures are swallowed so the remaining reset steps still run.
                perf_renew_per_tested_graph_and_text();
            }
            catch (Exception)
            {
            }
            try
            {
                renew_gw_auto_test_graph_and_text();
            }
            catch (Exception)
            {
            }
            // Only a DUT type label containing "END" or "GATE" reloads the RX1 start/step criteria
            // from memory; any other label text leaves them as they were.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                renew_edt_rx1_start_step_cri_from_mem();
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                renew_gwt_rx1_start_step_cri_from_mem();
            }
            // Runs after the criteria reload above, so the stop values and range check see the
            // restored criteria.
            change_sens_pow_stop_values();
            check_invalid_sens_cri_range_all();
            // Cleared here, before the frequency defaults and summary table, which is the point a
            // waiting create_new_dut continues from.
            Module1.gCertTreeInitializingFlag = 0;
            load_default_vary_freq();
            // The summary table is rebuilt only when the certification tab is current. Each region
            // sub-tab maps to its _Certi_t value and is written into richTextBox1. A failure
            // leaves the box as it was. When no sub-tab matches, nothing is drawn.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if (TAB_CERTI_EU == TAB_CERTI_SUB.SelectedTab)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.EUR_CERT, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_US == TAB_CERTI_SUB.SelectedTab)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.US_CERT, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_AS == TAB_CERTI_SUB.SelectedTab)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.AS_CERT, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_KR == TAB_CERTI_SUB.SelectedTab)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.KR_CERT, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_IN == TAB_CERTI_SUB.SelectedTab)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.IN_CERT, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_SKT == TAB_CERTI_SUB.SelectedTab)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.SKT_CERT, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TAB_CERTI_ALL == TAB_CERTI_SUB.SelectedTab)
                {
                    try
                    {
                        create_cert_summary_table(_Certi_t.ALL_CERT, richTextBox1);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Refused in a demo project, before any panel changes. Otherwise it hides the other side
        /// panels and shows the control panel only while either scan button reads "STOP". With no
        /// project open ("NONE") it warns, clears the text box and stops.
        /// </summary>
        private void BT_NEW_DUT_Click(object sender, EventArgs e)
        {
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot create a dut with demo project\nCreate a new project");
                return;
            }

            PN_CONFIG.Visible = false;
            PN_CREATING_DUT.Visible = false;
            PN_REPORT_LIST_BOX.Visible = false;
            PN_DUT_CMD.Visible = false;
            PN_DUT_PORT_CFG.Visible = false;
            PN_RWC5020A_CONTROL.Visible = (BT_SCAN_RWC_COMP.Text.Contains("STOP") || BT_SCAN_IP.Text.Contains("STOP"));
            if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("Please, create or open a project first!", "New DUT File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                richTextBox1.Clear();
                return;
            }

            // The creation panel was hidden a few lines above, so this toggle always ends with the
            // panel visible.
            if (PN_CREATING_DUT.Visible==false)
            {
                PN_CREATING_DUT.Visible = true;
            }
            else
            {
                PN_CREATING_DUT.Visible = false;
            }
            // Pre-fills the name box and puts the cursor there for typing.
            set_default_new_name();
            TB_NEW_DUT_NAME.Focus();
            richTextBox1.Clear();
        }

        /// <summary>
        /// Picks the certification sub-tab from a region index, as passed by create_new_dut from
        /// CB_NEW_DUT_REGION. For LoRaWAN 1.0.2/1.0.3: 0 or 1 selects EU, 2 US, 6 AS and 7 IN,
        /// while 5 selects KR when the operator label contains "LoRaWAN" and SKT otherwise. Any
        /// other index falls back to EU. Version 1.0.4 always uses the combined ALL tab. Other
        /// version text leaves the tab untouched. Example: version "1.0.3", index 5, operator label
        /// without "LoRaWAN" → TAB_CERTI_SKT.
        /// </summary>
        private void set_certi_tab(int sel_index)
        {
            if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
            {
                if (sel_index == 0 || sel_index == 1)
                {
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                }
                else if (sel_index == 2)
                {
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_US;
                }
                else if (sel_index == 6)
                {

                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_AS;

                }
                else if (sel_index == 5)
                {
                    TabPage tp;
                    if (LB_CFG_LORA_OP.Text.Contains("LoRaWAN"))
                    {
                        tp = TAB_CERTI_KR;
                    }
                    else
                    {
                        tp = TAB_CERTI_SKT;
                    }
                    TAB_CERTI_SUB.SelectedTab = tp;


                }
                else if (sel_index == 7)
                {
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_IN;

                }
                else
                {
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                }
            }
            else if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
            {
                TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
            }
        }

        /// <summary>
        /// Mirrors the current config combo texts into the LB_CFG_* labels. Code in this file tests
        /// these labels with Contains (for example "END", "GATE", "KR"), so it must run after the
        /// combos change.
        /// </summary>
        private void set_dut_cfg_labels()
        {
            LB_CFG_DUT_TYPE.Text = CB_RWC5020_MODE.Text;
            LB_CFG_REGION.Text = CB_LORA_REGION.Text;
            LB_CFG_LORA_VER.Text = CB_LORAWAN_VER.Text;
            LB_CFG_CLASS.Text = CB_CFG_CLASS.Text;
        }

        /// <summary>
        /// Replaces dst's items with string copies of src's items. An empty src returns at once,
        /// leaving dst's old items in place. Only the items are copied, not the selection or text.
        /// </summary>
        private void copy_cb_items(ComboBox dst, ComboBox src)
        {
            if (src.Items.Count == 0)
            {
                return;
            }
            if (dst.Items.Count > 0)
            {
                dst.Items.Clear();
            }
            int i = 0;
            while (i < src.Items.Count)
            {
                dst.Items.Add(src.Items[i].ToString());
                i++;
            }
        }

        /// <summary>
        /// Restores the per-region uplink data-rate index kept in Module1 to fixed defaults.
        /// create_new_dut calls it so a new DUT does not inherit the previous DUT's choices.
        /// </summary>
        private void reset_ul_dr_default_ato_resion_in_mem()
        {
            Module1.gUplinkDrIdx_EU8 = 0;
            Module1.gUplinkDrIdx_EU4 = 0;
            Module1.gUplinkDrIdx_US = 0;
            Module1.gUplinkDrIdx_CN = 4;
            Module1.gUplinkDrIdx_AU = 2;
            Module1.gUplinkDrIdx_AS = 2;
            Module1.gUplinkDrIdx_KR = 0;
            Module1.gUplinkDrIdx_IN = 2;
            Module1.gUplinkDrIdx_RU = 2;
            Module1.gUplinkDrIdx_KZ = 2;
        }

        /// <summary>
        /// Creates a DUT from the "new DUT" controls. With method 0 it is interactive: it checks
        /// for an open project and a name that is neither "NONE" nor empty, and asks before
        /// creating or overwriting. With method 1 there are no dialogs. Errors go to
        /// Serial_listener, creation is assumed confirmed, and an existing DUT of that name makes
        /// it return silently. For any other method value with a new name, nothing is created but
        /// the trailing UI refresh still runs.
        /// </summary>
        private void create_new_dut(int method)
        {
            DialogResult result1 = default(DialogResult);
            // Marks creation in progress; BT_CREAT_DUT_Click clears it again after the call, which
            // covers the early returns below.
            Module1.gCreating_Dut_flag = 1;
            CK_SEND_CMD_2_DUT_CERTI.Checked = false;
            if (method == 0)
            {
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
            // Case-insensitive comparison against the DUT currently open, for both methods: typing
            // "dut1" while "DUT1" is open is refused.
            if (TB_NEW_DUT_NAME.Text.ToUpper().Equals(CB_DUT_LIST.Text.ToUpper()))
            {
                if (method == 1)
                {
                    Serial_listener.Write("Cannot create a new DUT named same to the opened DUT\n");
                }
                else
                {
                    MessageBox.Show("Cannot create a new DUT named same to the opened DUT");
                }
                return;
            }

            string prev_dut_name = "";
            int is_already_created = 0;
            string[] files = null;
            try
            {
                // A project folder that cannot be listed ends creation with the panel reopened;
                // only method 0 shows a message.
                files = Directory.GetFiles(PrjData.PrjPath);
            }
            catch (Exception)
            {
                if (method == 0)
                {
                    MessageBox.Show("Cannot find directory\nPlease check if prject path is correct");
                }
                PN_CREATING_DUT.Visible = true;
                return;
            }
            checked
            {
                // An existing DUT is any project-folder file that find_valid_ini returns 0 for and
                // whose get_only_filename result equals the typed name, ignoring case.
                int k = 0;
                while (k < files.Length)
                {
                    if (Module1.find_valid_ini(files[k]) == 0 && TB_NEW_DUT_NAME.Text.ToUpper().Equals(Module1.get_only_filename(files[k]).ToUpper()))
                    {
                        is_already_created = 1;
                    }
                    k++;
                }
                int ok_flag = 1;
                // For an existing name, method 0 asks to overwrite and method 1 returns. A Yes
                // deletes the DUT ini and then the DUT folder recursively, with one retry if the
                // folder still exists. Any exception during deletion is ignored and creation
                // continues. A No reopens the panel and stops.
                if (is_already_created == 1)
                {
                    if (method == 0)
                    {
                        result1 = MessageBox.Show(TB_NEW_DUT_NAME.Text + " is already existed.\nOverwrite?", "New DUT File", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else if (method == 1)
                    {
                        return;
                    }
                    if (DialogResult.Yes == result1)
                    {
                        bool isDeletedCASE1 = false;
                        try
                        {
                            string prev_dut_path_name = PrjData.PrjPath + "\\" + TB_NEW_DUT_NAME.Text;
                            string tmp_name_ini = PrjData.PrjPath + "\\" + TB_NEW_DUT_NAME.Text + ".ini";
                            isDeletedCASE1 = false;
                            Module1.del_myfile_by_fname(tmp_name_ini);
                            Directory.Delete(prev_dut_path_name, recursive: true);
                            if (Directory.Exists(prev_dut_path_name))
                            {
                                isDeletedCASE1 = false;
                                Directory.Delete(prev_dut_path_name, recursive: true);
                            }
                            else
                            {
                                isDeletedCASE1 = true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        ok_flag = 1;
                    }
                    else
                    {
                        ok_flag = 0;
                    }
                }
                if (ok_flag == 0)
                {
                    PN_CREATING_DUT.Visible = true;
                    return;
                }

                // A new name is confirmed by dialog (method 0) or assumed (method 1). An overwrite
                // was already confirmed above, so it is forced to Yes.
                DialogResult result = DialogResult.No;

                if (is_already_created == 0)
                {
                    if (method == 0)
                    {
                        result = MessageBox.Show("Create " + TB_NEW_DUT_NAME.Text + "?", "New DUT File", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    else if (method == 1)
                    {
                        result = DialogResult.Yes;
                    }
                }
                else
                {
                    result = DialogResult.Yes;
                }
                if (DialogResult.Yes == result)
                {
                    popup_wait_win();
                    richTextBox1.Clear();
                    // Keeps the previously open DUT's name so a folder-creation failure below can
                    // switch back to it.
                    if (!PrjData.DutIniName.Equals("NONE") && !PrjData.DutIniName.Equals(""))
                    {
                        try
                        {
                            set_dut_ini_name();
                            prev_dut_name = PrjData.DutName;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // DutName changes first and set_dut_ini_name runs for it before
                    // PrjData.DutPath is read for the new folder.
                    TB_DUT_NAME.Text = TB_NEW_DUT_NAME.Text;
                    PrjData.DutName = TB_DUT_NAME.Text;
                    set_dut_ini_name();
                    try
                    {
                        // On failure the previous DUT name, ini name and text box are restored and
                        // the form is re-enabled. The message goes to the serial listener or a
                        // dialog, depending on the method.
                        Directory.CreateDirectory(PrjData.DutPath);
                        Thread.Sleep(300);
                    }
                    catch (Exception)
                    {
                        PrjData.DutName = prev_dut_name;
                        set_dut_ini_name();
                        TB_DUT_NAME.Text = PrjData.DutName;
                        remov_wait_win();
                        Enabled = true;
                        if (method == 1)
                        {
                            Serial_listener.Write("Cannot make folder!\nSame name file can be already existed\n");
                        }
                        else
                        {
                            MessageBox.Show("Cannot make folder!\nSame name file can be already existed");
                        }
                        PN_CREATING_DUT.Visible = true;
                        return;
                    }
                    // The operator list is copied before the region block below selects an index
                    // in CB_OPERATOR by CB_NEW_OPERATOR's index.
                    copy_cb_items(CB_OPERATOR, CB_NEW_OPERATOR);
                    set_dut_cfg_labels();
                    // Config combos take the same indices as the matching "new DUT" combos, and
                    // their Text is set from the selected item.
                    CB_RWC5020_MODE.SelectedIndex = CB_NEW_DUT_TYPE.SelectedIndex;
                    CB_RWC5020_MODE.Text = CB_RWC5020_MODE.Items[CB_RWC5020_MODE.SelectedIndex].ToString();
                    CB_LORA_REGION.SelectedIndex = CB_NEW_DUT_REGION.SelectedIndex;
                    CB_LORA_REGION.Text = CB_LORA_REGION.Items[CB_LORA_REGION.SelectedIndex].ToString();
                    // Index 0 gives "END DEVICE" and anything else "GATEWAY"; both texts contain
                    // the "END"/"GATE" substrings that later checks in this file look for.
                    string text = (CB_NEW_DUT_TYPE.SelectedIndex == 0) ? "END DEVICE" : "GATEWAY";
                    LB_CFG_DUT_TYPE.Text = text;
                    LB_CFG_REGION.Text = CB_NEW_DUT_REGION.Text;
                    Module1.gLORA_PERF_ED_REGION = CB_NEW_DUT_REGION.SelectedIndex;
                    Module1.gLORA_PERF_DUT_TYPE = CB_NEW_DUT_TYPE.SelectedIndex;
                    Module1.gPrvDevTypeIdx = CB_RWC5020_MODE.SelectedIndex;
                    Module1.gPerfTestedRegion = CB_LORA_REGION.SelectedIndex;
                    reset_ul_dr_default_ato_resion_in_mem();
                    CB_LORAWAN_VER.SelectedIndex = CB_NEW_LORAWAN_VER.SelectedIndex;
                    CB_CFG_CLASS.SelectedIndex = CB_NEW_CLASS.SelectedIndex;
                    CB_CFG_CLASS.Text = CB_NEW_CLASS.Text;
                    // Scenario lists depend on the LoRaWAN version text, so they are rebuilt after
                    // the version index is set.
                    Module1.listup_perf_per_scenario(CB_PERF_PER_SCENARIO, CB_LORAWAN_VER.Text);
                    Module1.listup_perf_pow_scenario(CB_PERF_TXPOW_SCENARIO, CB_LORAWAN_VER.Text);
                    // KR, AS and CN regions copy the operator index. AS also copies the channel
                    // mode and frequency offset, shows the offset and applies the band mode. CN
                    // takes the new channel plan index only when the version contains "1.0.4" and
                    // the new version text contains "LoRa"; otherwise it uses index 0. Example:
                    // version "1.0.3" → CB_CN_CH_PLAN index 0.
                    if (LB_CFG_REGION.Text.Contains("KR") || LB_CFG_REGION.Text.Contains("AS") || LB_CFG_REGION.Text.Contains("CN"))
                    {
                        CB_OPERATOR.SelectedIndex = CB_NEW_OPERATOR.SelectedIndex;
                        if (LB_CFG_REGION.Text.Contains("AS"))
                        {
                            CB_AS_CH_MODE.SelectedIndex = CB_NEW_AS_CH_MODE.SelectedIndex;
                            decimal value = NUM_NEW_AS_FREQ_OFS.Value;
                            NUM_AS_FREQ_OFS.Value = value;
                            LB_CFG_AS_F_OFS.Text = NUM_AS_FREQ_OFS.Value.ToString();
                            save_ch_vary_as923_ato_bandmode();
                            LB_CN_AS_CH_PLAN.Text = CB_AS_CH_MODE.Text;
                            set_as_band_mode();
                        }
                        if (LB_CFG_REGION.Text.Contains("CN"))
                        {
                            int index = (CB_LORAWAN_VER.Text.Contains("1.0.4") && CB_NEW_LORAWAN_VER.Text.Contains("LoRa")) ? CB_NEW_CN_CH_PLAN.SelectedIndex : 0;
                            CB_CN_CH_PLAN.SelectedIndex = index;
                            CB_CN_CH_PLAN.Text = CB_NEW_CN_CH_PLAN.Text;
                            LB_CN_AS_CH_PLAN.Text = CB_CN_CH_PLAN.Text;
                            set_cn_ch_plan();
                        }
                    }
                    // Labels are refreshed again because the region block may have changed combos
                    // that the following config routines read.
                    set_dut_cfg_labels();
                    reset_fuota_all_params_default();
                    set_op_params_vis_in_cfg_win();
                    change_params_ato_lora_ver();
                    act_tester_mode_ato_sel();
                    set_lora_region_ato_cb();
                    set_default_rx2_freq_dr_ato_region_in_cfg_win();
                    // The cert tab is chosen from the new-DUT region index, not from the config
                    // combo.
                    set_certi_tab(CB_NEW_DUT_REGION.SelectedIndex);
                    // Link, perf and function views all take the new DUT's type and region indices
                    // so no tab keeps the previous DUT's settings.
                    Module1.gLinkDutTypeIdx = Module1.gPrvDevTypeIdx;
                    Module1.gPerfDutTypeIdx = Module1.gPrvDevTypeIdx;
                    Module1.gFuncDutTypeIdx = Module1.gPrvDevTypeIdx;
                    Module1.gPrvRegionIdx = Module1.gPerfTestedRegion;
                    Module1.gLinkRegionIdx = Module1.gPerfTestedRegion;
                    Module1.gPerfRegionIdx = Module1.gPerfTestedRegion;
                    Module1.gFuncRegionIdx = Module1.gPerfTestedRegion;
                    TAB_UTIL_SUB.SelectedIndex = 0;
                    TAB_PERF_SUB.SelectedIndex = 0;
                    try
                    {
                        // While this flag is 1, CB_DUT_LIST_SelectedIndexChanged returns at once,
                        // so list changes made during the reset do not trigger a DUT switch. The
                        // loop after the call waits until init_duts_all_test_result_status clears
                        // gCertTreeInitializingFlag.
                        Module1.gOpeningDutDataflag = 1;
                        init_duts_all_test_result_status();
                        while (Module1.gCertTreeInitializingFlag != 0) ;
                    }
                    catch (Exception)
                    {
                    }
                    Module1.gOpeningDutDataflag = 0;
                    Thread.Sleep(200);
                    // The clicked data-rate label starts at the DR0 label's text.
                    gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;
                    // Backs up the current parameter sets and resets channel masks, NRT state and
                    // ping/beacon frequencies to region defaults.
                    backup_mfg_params();
                    backup_sg_params();
                    backup_sa_params();
                    save_fuota_params_to_mem();
                    show_ch_mask_and_rx2_freq_vis_in_perftab();
                    reset_malfunction_indi_in_linktab();
                    reset_nrt_tested_flag();
                    init_gw_nrt_auto_all_mem();
                    reset_ch_mask_value_default_in_perftab();
                    reset_chgrp_mask_default_in_cfgwin();
                    reset_target_ch_mask();
                    reset_region_ping_bc_freq();
                    // With the checkbox set, perf, key, parameter and FUOTA values go back to
                    // defaults. Otherwise the current values move through save, copy-to-tested and
                    // set-from-testing, in that order, for the parameter groups of the DUT's type.
                    // Gateway uses PER and power. An end device uses the Class B ping group, the
                    // Class C RXC group, or else the RX2, RX1 and TX-power groups.
                    if (CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked)
                    {
                        reset_perf_params();
                        set_all_key_values();
                        reset_mfg_all_params_default();
                        reset_nst_sg_params_default();
                        reset_nst_sa_params_default();
                        reset_fuota_all_params_default();
                    }
                    else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
                    {
                        save_gwt_per_value_to_testing_mem();
                        copy_perf_gwt_per_params_testing_2_tested();
                        set_gwt_per_value_from_testing_mem();
                        save_perf_curr_gwt_pow_test_params();
                        copy_perf_gwt_pow_params_testing_2_tested();
                        set_gwt_pow_value_from_testing_mem();
                    }
                    else if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                    {
                        if (LB_CFG_CLASS.Text.Contains("Class B"))
                        {
                            save_edt_per_ping_value_to_testing_mem();
                            copy_perf_edt_ping_params_testing_2_tested();
                            set_edt_per_ping_value_from_testing_mem();
                        }
                        else if (LB_CFG_CLASS.Text.Contains("Class C"))
                        {
                            save_edt_per_rxc_value_to_testing_mem();
                            copy_perf_edt_rxc_params_testing_2_tested();
                            set_edt_per_rxc_value_from_testing_mem();
                        }
                        else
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
                    // Region-specific selections are applied again after the parameter resets
                    // above, so they are the last values set before saving.
                    if (LB_CFG_REGION.Text.Contains("KR") || LB_CFG_REGION.Text.Contains("AS") || LB_CFG_REGION.Text.Contains("CN"))
                    {
                        CB_OPERATOR.SelectedIndex = CB_NEW_OPERATOR.SelectedIndex;
                        if (LB_CFG_REGION.Text.Contains("AS"))
                        {
                            CB_AS_CH_MODE.SelectedIndex = CB_NEW_AS_CH_MODE.SelectedIndex;
                            decimal value2 = NUM_NEW_AS_FREQ_OFS.Value;
                            NUM_AS_FREQ_OFS.Value = value2;
                            LB_CFG_AS_F_OFS.Text = NUM_AS_FREQ_OFS.Value.ToString();
                            save_ch_vary_as923_ato_bandmode();
                            LB_CN_AS_CH_PLAN.Text = CB_AS_CH_MODE.Text;
                            set_as_band_mode();
                        }
                        if (LB_CFG_REGION.Text.Contains("CN"))
                        {
                            int index2 = (CB_LORAWAN_VER.Text.Contains("1.0.4") && CB_NEW_LORAWAN_VER.Text.Contains("LoRa")) ? CB_NEW_CN_CH_PLAN.SelectedIndex : 0;
                            CB_CN_CH_PLAN.SelectedIndex = index2;
                            CB_CN_CH_PLAN.Text = CB_NEW_CN_CH_PLAN.Text;
                            LB_CN_AS_CH_PLAN.Text = CB_CN_CH_PLAN.Text;
                            set_cn_ch_plan();
                        }
                    }
                    try
                    {
                        // Saves the new DUT's ini, then rescans the folder in mode 1, which
                        // selects and opens the DUT whose name matches TB_NEW_DUT_NAME. Errors
                        // here are swallowed.
                        save_ini_dut(PrjData.DutIniName);
                        update_dut_list_n_open(1);
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(200);
                }
                // From here the UI refresh runs whether or not the creation was confirmed.
                set_cert_tab_en_disen();
                Enabled = true;
                clear_mac_script_editor();
                set_monitor_windows_disp();
                // The decimal value is truncated by the int cast, e.g. 3.7 becomes 3.
                int task_sendPing_period = (int)NUM_PERF_CH_MASK.Value;
                init_gwt_abp_ul_dl_ch_list_in_cfg_win(task_sendPing_period);
                enable_util_menu_buttons();
                click_cert_buttons_act();
                system_show_scr_ato_license();
                set_config_display_status_bar();
                click_perf_test_title(0);
                show_current_work(0);
                select_main_tab_sub_tab();
                // Clears the creating flag and removes the wait window on the normal path.
                Module1.gCreating_Dut_flag = 0;
                remov_wait_win();
            }
        }
        /// <summary>
        /// An empty name does nothing and a demo project is refused. Otherwise it runs interactive
        /// creation, clears the creating flag left set by any early return, and refreshes the mask
        /// checkboxes and status bar.
        /// </summary>
        private void BT_CREAT_DUT_Click(object sender, EventArgs e)
        {
            if (TB_NEW_DUT_NAME.Text.Length == 0)
            {
                return;
            }
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot create a dut with demo project\nCreate a new project");
                return;
            }
            PN_CREATING_DUT.Visible = false;
            create_new_dut(0);
            Module1.gCreating_Dut_flag = 0;
            update_ch_mask_ckbox();
            set_config_display_status_bar();
            // Hidden again because create_new_dut reopens the panel on several failure paths; this
            // leaves it hidden after every outcome.
            PN_CREATING_DUT.Visible = false;
        }

        /// <summary>
        /// Puts the form in its no-project state. Names and ini names use the "NONE" marker that
        /// other checks here compare against, while paths become empty strings and the DUT list is
        /// emptied.
        /// </summary>
        private void init_prj_name_as_NONE()
        {
            PrjData.PrjPath = "";
            TB_PROJECT_PATH.Text = "";
            PrjData.DutPath = "";
            TB_DUT_PATH.Text = "";
            PrjData.PrjIniName = "NONE";
            TB_PRJ_NAME.Text = "NONE";
            PrjData.PrjName = "NONE";
            TB_DUT_NAME.Text = "NONE";
            PrjData.DutIniName = "NONE";
            CB_DUT_LIST.Items.Clear();
            PrjData.DutName = "NONE";
            CB_DUT_LIST.Text = "NONE";
            PrjData.DutParmIniName = "NONE";
        }
        /// <summary>
        /// Rebuilds CB_DUT_LIST from the project folder: each file that find_valid_ini returns 0
        /// for becomes an entry, and the count goes to PrjData.num_dut. With no DUTs, or with mode
        /// 0, nothing is selected and DutName becomes "NONE". Otherwise it selects the entry
        /// matching TB_NEW_DUT_NAME (ignoring case), sets DutPath and DutIniName from PrjPath, and
        /// opens it with open_ini_dut(1).
        /// </summary>
        private void update_dut_list_n_open(int mode)
        {
            int len = 1;
            string[] files = null;
            CB_DUT_LIST.Enabled = false;
            DGRID_MFG.Rows.Clear();
            Module1.gUpdating_dut_list_flag = 1;
            // Outside any try, so a folder that cannot be listed throws to the caller;
            // create_new_dut wraps this call in its own try.
            files = Directory.GetFiles(PrjData.PrjPath);
            checked
            {
                int prv_num = CB_DUT_LIST.Items.Count;
                int num = 0;
                int i = 0;
                try
                {
                    CB_DUT_LIST.Items.Clear();
                    CB_DUT_LIST.Text = "";
                    int j = 0;
                    while (j < files.Length)
                    {
                        if (Module1.find_valid_ini(files[j]) == 0)
                        {
                            CB_DUT_LIST.Items.Add(Module1.get_only_filename(files[j]));
                            i++;
                        }
                        j++;
                    }
                    num = i;
                    PrjData.num_dut = i;
                    if (i == 0)
                    {
                        CB_DUT_LIST.Text = "";
                        PrjData.DutName = "NONE";
                    }
                    else if (mode == 0)
                    {
                        CB_DUT_LIST.Text = "";
                        PrjData.DutName = "NONE";
                    }
                    else
                    {
                        try
                        {
                            if (CB_DUT_LIST.Items.Count > 0)
                            {
                                int j2 = 0;
                                while (j2 < CB_DUT_LIST.Items.Count)
                                {
                                    // Case-insensitive match, so a new DUT typed "unit2" selects a
                                    // list entry "UNIT2".
                                    if (CB_DUT_LIST.Items[j2].ToString().ToLower().Equals(TB_NEW_DUT_NAME.Text.ToLower()))
                                    {
                                        CB_DUT_LIST.SelectedIndex = j2;
                                        CB_DUT_LIST.Text = CB_DUT_LIST.Items[CB_DUT_LIST.SelectedIndex].ToString();
                                        break;
                                    }
                                    j2++;
                                }
                                PrjData.DutName = CB_DUT_LIST.Text;
                                PrjData.DutPath = PrjData.PrjPath + "\\" + PrjData.DutName;
                                PrjData.DutIniName = PrjData.PrjPath + "\\" + PrjData.DutName + ".ini";
                                CB_DUT_LIST.Text = CB_DUT_LIST.Items[CB_DUT_LIST.SelectedIndex].ToString();
                                open_ini_dut(1);
                            }
                            else
                            {
                                CB_DUT_LIST.Text = "";
                                PrjData.DutName = "NONE";
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The PER scale takes the sensitivity power step only when the step does not
                    // exceed the scale's maximum; a larger step leaves the scale unchanged.
                    decimal maximum = NUM_PERF_PER_SCALE.Maximum;
                    if (NUM_PERF_SENS_POW_STEP.Value <= maximum)
                    {
                        decimal value = NUM_PERF_SENS_POW_STEP.Value;
                        NUM_PERF_PER_SCALE.Value = value;
                    }
                    if (CB_DUT_LIST.Text.Equals("NONE"))
                    {
                        delCurrentDUTToolStripMenuItem1.Enabled = false;
                    }
                    else
                    {
                        delCurrentDUTToolStripMenuItem1.Enabled = true;
                    }

                    try
                    {
                        // The project ini is rewritten after every rescan; a failure there is
                        // ignored.
                        save_ini_prj(PrjData.PrjIniName);
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
                // Recomputed after the try so the delete item reflects the final list text even if
                // an exception skipped the earlier assignment: enabled only for non-empty text
                // other than "NONE".
                delCurrentDUTToolStripMenuItem1.Enabled = (CB_DUT_LIST.Text.Length != 0 && !CB_DUT_LIST.Text.Equals("NONE"));
                // Text zoom goes back to 1 on every rescan.
                decimal inc_val = len;
                NUM_TEXT_ZOOM.Value = inc_val;
                decimal value2 = NUM_TEXT_ZOOM.Value;
                set_text_zoom((float)value2);
                Module1.gUpdating_dut_list_flag = 0;
                // The perf display is redrawn only when the perf tab is visible.
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    disp_thread(0);
                }
                CB_DUT_LIST.Enabled = true;
            }
        }
        /// <summary>
        /// Discards the typed name and hides the creation panel without creating anything.
        /// </summary>
        private void BT_CANCEL_DUT_Click(object sender, EventArgs e)
        {
            TB_NEW_DUT_NAME.Text = "";
            PN_CREATING_DUT.Visible = false;
        }

        /// <summary>
        /// Saves only when a DUT is open; "NONE" means none is.
        /// </summary>
        private void saveDUTDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!PrjData.DutName.Equals("NONE"))
            {
                save_ini_dut(PrjData.DutIniName);
            }
        }

        /// <summary>
        /// Switches to the DUT named in CB_DUT_LIST while holding gUpdating_dut_list_flag. With a
        /// real name it first resets all result displays, then sets the DUT name and ini name,
        /// opens the ini with open_ini_dut(2) and copies the region into its label. The popup
        /// close, bitmap list and report list refresh each sit in their own try, so one failure
        /// does not skip the others. An empty list skips all of this but still records the selected
        /// index and refreshes the labels.
        /// </summary>
        private void select_dut_list_and_run()
        {
            Module1.gUpdating_dut_list_flag = 1;
            if (CB_DUT_LIST.Items.Count != 0)
            {
                popup_wait_win();
                CB_DUT_LIST.Enabled = false;
                if (!CB_DUT_LIST.Text.Equals("") && !CB_DUT_LIST.Text.Equals("NONE"))
                {
                    init_duts_all_test_result_status();
                    TB_DUT_NAME.Text = CB_DUT_LIST.Text;
                    PrjData.DutName = TB_DUT_NAME.Text;
                    set_dut_ini_name();
                    try
                    {
                        open_ini_dut(2);
                        LB_CFG_REGION.Text = CB_LORA_REGION.Text;
                        Thread.Sleep(500);
                    }
                    catch (Exception)
                    {
                    }
                }
                try
                {
                    close_my_popup();
                }
                catch (Exception)
                {
                }
                try
                {
                    update_bmp_list(PrjData.DutPath);
                }
                catch (Exception)
                {
                }
                try
                {
                    update_report_list(PrjData.DutPath);
                }
                catch (Exception)
                {
                }
                CB_DUT_LIST.Enabled = true;
            }
            Module1.gUpdating_dut_list_flag = 0;
            Module1.gPrvDutListIdx = CB_DUT_LIST.SelectedIndex;
            set_dut_cfg_labels();
        }

        /// <summary>
        /// Returns at once while gOpeningDutDataflag is 1, which create_new_dut sets during its
        /// reset. When gAtest_flag is 0 the form is disabled; if a list update, DUT open or project
        /// open is in progress it returns there. Otherwise it resets FUOTA defaults, unchecks
        /// sending commands to the DUT and switches DUT. With gAtest_flag non-zero no switch
        /// happens, but the refresh below still runs.
        /// </summary>
        private void CB_DUT_LIST_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Module1.gOpeningDutDataflag == 1)
            {
                return;
            }
            if (Module1.gAtest_flag == 0)
            {
                this.Enabled = false;
                set_dut_list_size_normal(0);
                if (Module1.gUpdating_dut_list_flag == 1 || Module1.gOpeningDutDataflag == 1 || Module1.gOpeningPrjFlag == 1)
                {
                    return;
                }
                reset_fuota_all_params_default();
                CK_SEND_CMD_2_DUT_CERTI.Checked = false;
                select_dut_list_and_run();
            }
            // The flag is raised around these refreshes so any list events they cause return at
            // the top of this handler.
            Module1.gOpeningDutDataflag = 1;
            clear_mac_script_editor();
            set_config_display_status_bar();
            this.Enabled = true;
            Module1.gOpeningDutDataflag = 0;
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                // The perf tab redraws with the currently selected report via gPerfTestReportSel.
                click_perf_test_title(Module1.gPerfTestReportSel);
            }
            set_bt_run_mac_script_en();
            remov_wait_win();
        }
    }
}
