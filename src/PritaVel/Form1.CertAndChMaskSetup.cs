/*
 * Builds the channel-mask and certification setup of the main form from the configuration labels:
 * DUT type, region, class, protocol version and operator. setup_operator_ato_region_version fills
 * the operator list and copies the choice into LB_CFG_LORA_OP, which initialize_cert_ctrl later
 * reads to pick the KR or SKT certification tree. open_project_infos loads the project settings,
 * selects a DUT and calls select_dut_list_and_run to load that DUT's settings.
 * set_ch_mask_ato_8_64_ch shows and lays out the mask panels, then clamps the mask value through
 * set_ch_mask_max. read_perf_tested_time turns durations stored in the settings file into a
 * display string. Work in progress is marked through shared rwc flags that are set before each
 * update and cleared after it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using CefSharp.WinForms;

using CefSharp;



namespace PritaVel
{
    public partial class Form1 : Form
    {
        private void get_rf_chgrp_stat()
        {
            // Joins DUT type, region, channel-group text, whether the group combo is visible and
            // the 8-channel checkbox state with "/" into one status string, so the result of the
            // last layout pass can be read on screen.
            LB_TEST.Text = 
                LB_CFG_DUT_TYPE.Text + "/" + LB_CFG_REGION.Text + "/"
              + CB_RF_CHGRP.Text + "/"
              + CB_RF_CHGRP.Visible.ToString() + "/"
              + CK_ED_8CH.Checked.ToString();
        }
        /// <summary>
        /// Loads per-item durations for the configured device class from two settings sections: one
        /// says whether an item was tested, the other holds its time. Item arrays are indexed from
        /// 0, relative to each range's start index.
        /// </summary>
        private string read_perf_tested_time(ini my_ini)
        {
            int i;
            // The class checks run B, then C, then A; class text that matches none of them loads
            // no item times at all.
            if (GetText(LB_CFG_CLASS).Contains("Class B"))
            {
                // Class B ping items use the RX1 range width as their count.
                for (i = 0; i < perf.IDX_END_OF_RX1 - perf.IDX_STT_OF_RX1; i++)
                {
                    // A missing key reads as "NO", so an item that was never recorded gets a time
                    // of 0 and its stored time is not read.
                    if (my_ini.IniReadValue("TESTED_ITEM_INFO_PERF", "PERF_SENS_CLB_DR" + i, "NO").Equals("NO"))
                    {
                        perf.PERF_ITEM_TESTED_PING_TIME_ED[i] = 0;
                    }
                    else
                    {
                        // The int overload returns 0 when the time key is absent, even if the item
                        // is marked as tested.
                        perf.PERF_ITEM_TESTED_PING_TIME_ED[i] =
                            my_ini.IniReadValue("TESTED_TIME_INFO_PERF", "PING_PER_DR" + i + "_TIME", 0);
                    }
                    perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + perf.PERF_ITEM_TESTED_PING_TIME_ED[i];
                }
            }
            else if (GetText(LB_CFG_CLASS).Contains("Class C"))
            {
                for (i = 0; i < perf.IDX_END_OF_RX1 - perf.IDX_STT_OF_RX1; i++)
                {
                    if (my_ini.IniReadValue("TESTED_ITEM_INFO_PERF", "PERF_SENS_CLC_DR" + i, "NO").Equals("NO"))
                    {
                        perf.PERF_ITEM_TESTED_RXC_TIME_ED[i] = 0;
                    }
                    else
                    {
                        perf.PERF_ITEM_TESTED_RXC_TIME_ED[i] =
                            my_ini.IniReadValue("TESTED_TIME_INFO_PERF", "RXC_PER_DR" + i + "_TIME", 0);
                    }
                    perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + perf.PERF_ITEM_TESTED_RXC_TIME_ED[i];
                }
            }
            else if (GetText(LB_CFG_CLASS).Contains("Class A"))
            {
                for (i = 0; i < perf.IDX_END_OF_RX1 - perf.IDX_STT_OF_RX1; i++)
                {
                    if (my_ini.IniReadValue("TESTED_ITEM_INFO_PERF", "PERF_SENS_RX1_DR" + i, "NO").Equals("NO"))
                    {
                        perf.PERF_ITEM_TESTED_RX1_TIME_ED[i] = 0;
                    }
                    else
                    {
                        perf.PERF_ITEM_TESTED_RX1_TIME_ED[i] =
                            my_ini.IniReadValue("TESTED_TIME_INFO_PERF", "RX1_PER_DR" + i + "_TIME", 0);
                    }
                    perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + perf.PERF_ITEM_TESTED_RX1_TIME_ED[i];
                }
                for (i = 0; i < perf.IDX_END_OF_RX2 - perf.IDX_STT_OF_RX2; i++)
                {
                    if (my_ini.IniReadValue("TESTED_ITEM_INFO_PERF", "PERF_SENS_RX2_DR" + i, "NO").Equals("NO"))
                    {
                        perf.PERF_ITEM_TESTED_RX2_TIME_ED[i] = 0;
                    }
                    else
                    {
                        perf.PERF_ITEM_TESTED_RX2_TIME_ED[i] =
                            my_ini.IniReadValue("TESTED_TIME_INFO_PERF", "RX2_PER_DR" + i + "_TIME", 0);
                    }
                    perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + perf.PERF_ITEM_TESTED_RX2_TIME_ED[i];
                }
                for (i = 0; i < perf.IDX_END_OF_POW - perf.IDX_STT_OF_POW; i++)
                {
                    if (my_ini.IniReadValue("TESTED_ITEM_INFO_PERF", "PERF_TX_POW_TXPOWER_" + i, "NO").Equals("NO"))
                    {
                        perf.PERF_ITEM_TESTED_POW_TIME_ED[i] = 0;
                    }
                    else
                    {
                        perf.PERF_ITEM_TESTED_POW_TIME_ED[i] =
                            my_ini.IniReadValue("TESTED_TIME_INFO_PERF", "TX_POW_IDX" + i + "_TIME", 0);
                    }
                    perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + perf.PERF_ITEM_TESTED_POW_TIME_ED[i];
                }
                for (i = 0; i < perf.IDX_END_OF_CLK - perf.IDX_STT_OF_CLK; i++)
                {
                    // Clock items take their tested-flag key from the PERF_TEST_ITEM_A name table,
                    // offset by IDX_STT_OF_CLK. The other groups build their keys from the loop
                    // index instead.
                    if (my_ini.IniReadValue("TESTED_ITEM_INFO_PERF", perf.PERF_TEST_ITEM_A[perf.IDX_STT_OF_CLK + i], "NO").Equals("NO"))
                    {
                        perf.PERF_ITEM_TESTED_CLK_TIME_ED[i] = 0;
                    }
                    else
                    {
                        perf.PERF_ITEM_TESTED_CLK_TIME_ED[i] =
                            my_ini.IniReadValue("TESTED_TIME_INFO_PERF", "TX_CLK_IDX_" + i + "_TIME", 0);
                    }
                    perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + perf.PERF_ITEM_TESTED_CLK_TIME_ED[i];
                }
            }
            // calc_perf_tested_time resets the shared total to zero and rebuilds it from the RX1,
            // RX2 and power helpers, so the returned string is that rebuilt total.
            calc_perf_tested_time();
            return (time_to_string(perf.gPerfPerTotElapsedTime));
        }

       

        private void calc_perf_tested_time()
        {
            // The total is a shared field that the other code adds to with +=, so it must be
            // zeroed before it is summed again.
            perf.gPerfPerTotElapsedTime = 0;

            perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + calc_perf_per_rx1_tested_time();
            perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + calc_perf_per_rx2_tested_time();
            perf.gPerfPerTotElapsedTime = perf.gPerfPerTotElapsedTime + calc_perf_pow_tested_time();
            // The same formatted total is kept in both the project data and the perf state.
            PrjData.PerfPerElasedTime = time_to_string(perf.gPerfPerTotElapsedTime);
            perf.PerElapsedTimeStr = time_to_string(perf.gPerfPerTotElapsedTime);
        }
        /// <summary>
        /// Rebuilds the certCtrl objects for one test family. CERT_REGIONAL builds the regional
        /// trees from version, region, class and operator. CERT_FUOTA builds the single FUOTA tree.
        /// Any other type changes nothing.
        /// </summary>
        private void initialize_cert_ctrl(int type)
        {
            if (type == CERT_REGIONAL)
            {
                // All five regional references are dropped first, so a controller left over from
                // an earlier class or region can't stay active. For 1.0.2/1.0.3 only myCertRg is
                // rebuilt, and the other four stay null.
                if (myCertRg != null)
                {
                    myCertRg = null;
                }

                if (myCertRgReTX != null)
                {
                    myCertRgReTX = null;
                }

                if (myCertRgSimil != null)
                {
                    myCertRgSimil = null;
                }

                if (myCertRgApack != null)
                {
                    myCertRgApack = null;
                }

                if (myCertRgEdur != null)
                {
                    myCertRgEdur = null;
                }

                // The version is taken from the CB_LORAWAN_VER combo, not the LB_CFG_LORA_VER
                // label that the operator and mask code read.
                if (GetText(CB_LORAWAN_VER).Contains("1.0.2") || GetText(CB_LORAWAN_VER).Contains("1.0.3"))
                {
                    myDebug_msg("init cert 1.0.2/3");
                    // These region checks are separate ifs, not an else-if chain, so if the text
                    // matches several codes the last matching block wins. If it matches none,
                    // myCertRg stays null and the done message is skipped.
                    if (GetText(LB_CFG_REGION).Contains("EU"))
                    {
                        myCertRg = new certCtrl(CERTI_ENUM_EU, "EU",
                           TREE_CERTI_EU_TC, LB_EU_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                           BT_CERTI_EU_ALL_EXT, BT_RUN_EU_CERTI_TEST,
                           RTB_MY);
                    }

                    if (GetText(LB_CFG_REGION).Contains("US"))
                    {
                        myCertRg = new certCtrl(CERTI_ENUM_US, "US",
                           TREE_CERTI_US_TC, LB_US_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                           BT_CERTI_US_ALL_EXT, BT_RUN_US_CERTI_TEST,
                           RTB_MY);
                    }

                    if (GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        myCertRg = new certCtrl(CERTI_ENUM_AS, "AS",
                           TREE_CERTI_AS_TC, LB_AS_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                           BT_CERTI_AS_ALL_EXT, BT_RUN_AS_CERTI_TEST,
                           RTB_MY);
                    }

                    if (GetText(LB_CFG_REGION).Contains("IN"))
                    {
                        myCertRg = new certCtrl(CERTI_ENUM_IN, "IN",
                           TREE_CERTI_IN_TC, LB_IN_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                           BT_CERTI_IN_ALL_EXT, BT_RUN_IN_CERTI_TEST,
                           RTB_MY);
                    }

                    if (GetText(LB_CFG_REGION).Contains("KR"))
                    {
                        // Within KR the operator picks the tree: "LoRaWAN" gives the KR tree, and
                        // any other operator text gives the SKT tree.
                        if (GetText(LB_CFG_LORA_OP).Contains("LoRaWAN"))
                        {
                            myCertRg = new certCtrl(CERTI_ENUM_KR, "KR",
                                   TREE_CERTI_KR_TC, LB_KR_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                                   BT_CERTI_KR_ALL_EXT, BT_RUN_KR_CERTI_TEST,
                                   RTB_MY);
                        }
                        else
                        {
                            myCertRg = new certCtrl(CERTI_ENUM_SK, "SKT",
                                    TREE_CERTI_SK_TC, LB_SK_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                                    BT_CERTI_SK_ALL_EXT, BT_RUN_SK_CERTI_TEST,
                                    RTB_MY);
                        }
                    }

                    if (myCertRg != null)
                    {
                        myDebug_msg("init cert 1.0.2/3 done REGION_STR=" + myCertRg.RegionStr);
                    }
                }
                else
                {
                    // From here on (any version other than 1.0.2/1.0.3), one shared tree set is
                    // used for all regions, with the region passed only as a string.
                    myDebug_msg("init cert 1.0.4 " + GetText(LB_CFG_CLASS));
                    string region_str = "";

                    // "EU_8" and "EU_4" are tested before the shorter codes so that the two EU
                    // bands stay apart. If no code matches, region_str stays empty and is still
                    // passed to the controllers.
                    if (GetText(LB_CFG_REGION).Contains("EU_8"))
                    {
                        region_str = "EU_868";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("EU_4"))
                    {
                        region_str = "EU_433";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("US"))
                    {
                        region_str = "US_915";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("AU"))
                    {
                        region_str = "AU_915";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("CN"))
                    {
                        region_str = "CN_470";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("KR"))
                    {
                        region_str = "KR_920";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        region_str = "AS_923";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("IN"))
                    {
                        region_str = "IN_865";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("RU"))
                    {
                        region_str = "RU_864";
                    }
                    else if (GetText(LB_CFG_REGION).Contains("KZ"))
                    {
                        region_str = "KZ_865";
                    }
                    // Class A gets five controllers (main, ReTX, SIMIL, APACK, EDUR), each with
                    // its own tree, count label and select-all button, but all sharing the
                    // BT_RUN_ALL_CERTI_TEST run button. Classes B and C get one each; any other
                    // class leaves all five null.
                    if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        myCertRg = new certCtrl(CERTI_ENUM_ALL, region_str,
                            TREE_CERTI_ALL_TC, LB_ALL_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                            BT_CERTI_ALL_ALL_EXT, BT_RUN_ALL_CERTI_TEST,
                            RTB_MY);

                        myCertRgReTX = new certCtrl(CERTI_ENUM_ALL_RETX, region_str,
                            TREE_CERTI_ReTX_TC, LB_ALL_CERTI_RETX_SEL_NUM, CB_LORAWAN_VER.Text,
                            BT_CERTI_ALL_ALL_RETX_EXT, BT_RUN_ALL_CERTI_TEST,
                            RTB_MY);

                        myCertRgSimil = new certCtrl(CERTI_ENUM_ALL_SIMIL, region_str,
                           TREE_CERTI_SIMIL_TC, LB_ALL_CERTI_SIMIL_SEL_NUM, CB_LORAWAN_VER.Text,
                           BT_CERTI_ALL_ALL_SIMIL_EXT, BT_RUN_ALL_CERTI_TEST,
                           RTB_MY);

                        myCertRgApack = new certCtrl(CERTI_ENUM_ALL_APACK, region_str,
                           TREE_CERTI_APACK_TC, LB_ALL_CERTI_APACK_SEL_NUM, CB_LORAWAN_VER.Text,
                           BT_CERTI_ALL_APACK_EXT, BT_RUN_ALL_CERTI_TEST,
                           RTB_MY);

                        myCertRgEdur = new certCtrl(CERTI_ENUM_ALL_EDUR, region_str,
                           TREE_CERTI_EDUR_TC, LB_ALL_CERTI_EDUR_SEL_NUM, CB_LORAWAN_VER.Text,
                           BT_CERTI_ALL_EDUR_EXT, BT_RUN_ALL_CERTI_TEST,
                           RTB_MY);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        myCertRg = new certCtrl(CERTI_ENUM_CLS_B, region_str,
                            TREE_CERTI_CLS_B_TC, LB_CLS_B_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                            BT_CERTI_CLS_B_ALL_EXT, BT_RUN_CLS_B_CERTI_TEST,
                            RTB_MY);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        myCertRg = new certCtrl(CERTI_ENUM_CLS_C, region_str,
                            TREE_CERTI_CLS_C_TC, LB_CLS_C_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                            BT_CERTI_CLS_C_ALL_EXT, BT_RUN_CLS_C_CERTI_TEST,
                            RTB_MY);
                    }

                    myDebug_msg("init cert 1.0.4 done");
                }
            }
            else if (type == CERT_FUOTA)
            {
                if (myCertFt != null)
                {
                    myCertFt = null;
                }

                // The FUOTA controller is given the EU run button as its run control.
                myCertFt = new certCtrl(CERTI_ENUM_FUOTA, "FUOTA",
                  TREE_CERTI_FT_TC, LB_FUOTA_CERTI_SEL_NUM, CB_LORAWAN_VER.Text,
                  BT_CERTI_FUOTA_ALL_EXT, BT_RUN_EU_CERTI_TEST,
                  RTB_MY);
            }
        }

        /// <summary>
        /// Loads the DUT chosen in CB_DUT_LIST. gUpdating_dut_list_flag stays 1 for the whole
        /// update and the combo is disabled, so the selection can't change midway. With an empty
        /// list only the flags, the saved index and the labels are updated.
        /// </summary>
        private void select_dut_list_and_run()
        {

            rwc.gUpdating_dut_list_flag = 1;
            if (CB_DUT_LIST.Items.Count != 0)
            {
                popup_wait_win();

                CB_DUT_LIST.Enabled = false;

                // An empty or "NONE" entry skips loading but still closes the popup and refreshes
                // the image and report lists from the current PrjData.DutPath.
                if (!CB_DUT_LIST.Text.Equals("") && !CB_DUT_LIST.Text.Equals("NONE"))
                {
                    // Results are cleared and the DUT name is stored before set_dut_ini_name,
                    // which builds the settings file name from that DUT name.
                    init_duts_all_test_result_status();
                    TB_DUT_NAME.Text = CB_DUT_LIST.Text;

                    PrjData.DutName = TB_DUT_NAME.Text;

                    set_dut_ini_name();

                    try
                    {
                        // The region label is copied from CB_LORA_REGION only after open_ini_dut
                        // has run. If the load throws, both the copy and the 500 ms pause are
                        // skipped and only a debug message is written.
                        open_ini_dut(2);
                        LB_CFG_REGION.Text = CB_LORA_REGION.Text;
                        Thread.Sleep(500);
                    }
                    catch
                    {
                        myDebug_msg("select_dut_list_and_run() opening_ini_dut() error..");
                    }

                }

                // Each follow-up step has its own try, so a failure in one (popup close, image
                // list, report list) doesn't stop the others or leave the combo disabled.
                try
                {
                    close_my_popup();
                }
                catch
                {

                }

                try // BMP update
                {
                    update_bmp_list(PrjData.DutPath);
                }
                catch
                {

                }

                try
                {
                    update_report_list(PrjData.DutPath);
                }
                catch
                {
                }

                CB_DUT_LIST.Enabled = true;

            }
            rwc.gUpdating_dut_list_flag = 0;
            // The index is saved after the flag is cleared, so it holds the selection just loaded,
            // or -1 when nothing is selected.
            rwc.gPrvDutListIdx = CB_DUT_LIST.SelectedIndex;

            set_dut_cfg_labels();
            myDebug_msg("select_dut_list_and_run() finished");
        }
        /// <summary>
        /// Opens the project named by the project settings file, makes sure its folder exists, then
        /// selects and loads its DUT. gOpeningPrjFlag is set to 1 at the start.
        /// </summary>
        private void open_project_infos()
        {
            int ini_dir_check = 0;

            rwc.gOpeningPrjFlag = 1;
            set_prj_ini_name();
            // With no settings name, or the name "NONE", the method returns before any loading or
            // control updates.
            if ((PrjData.PrjIniName.Length == 0) || (PrjData.PrjIniName.Equals("NONE")))
            {
                rwc.gOpeningPrjFlag = 0;
                return;
            }
            else
            {
                open_ini_prj(PrjData.PrjIniName);
                if (!PrjData.PrjName.Equals("NONE"))
                {
                    // The folder is created only for a named project with a real path other than
                    // ".\\". CreateDirectory does nothing if the folder exists and throws on a bad
                    // path, so ini_dir_check is 1 only when the folder is usable.
                    if ((PrjData.PrjPath.Length > 0) && (!PrjData.PrjPath.Equals(".\\")))
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(PrjData.PrjPath);
                            ini_dir_check = 1;
                        }
                        catch (Exception)
                        {
                            ini_dir_check = 0;
                        }
                    }
                }

                if (ini_dir_check == 1)
                {
                    set_dut_ini_name();

                    // If PrjData.DutName is not in the list, the index stays 0 and the first DUT
                    // is loaded instead. For example, with items {"A","B"} and DutName "C", "A"
                    // gets selected.
                    int new_selected_idx = 0;

                    // dut list box manipulation
                    if (CB_DUT_LIST.Items.Count > 0)
                    {
                        for (int i = 0; i < CB_DUT_LIST.Items.Count; i++)
                        {
                            if (CB_DUT_LIST.Items[i].ToString().Equals(PrjData.DutName))
                            {
                                new_selected_idx = i;
                                break;
                            }
                        }
                        CB_DUT_LIST.SelectedIndex = new_selected_idx;
                        // The index is set first because select_dut_list_and_run reads
                        // CB_DUT_LIST.Text and SelectedIndex for the selected DUT.
                        select_dut_list_and_run();
                    }
                    else
                    {
                        CB_DUT_LIST.Text = "NONE";
                    }
                    Thread.Sleep(300);
                }

                // These control and label refreshes run even when the folder check failed, so the
                // form shows the project settings that were just read.
                set_en_dis_del_cur_dut();
                set_en_dis_del_cur_prj();
                set_config_display_status_bar();
                set_dut_cfg_labels();
                rwc.gOpeningPrjFlag = 0;

                myDebug_msg("open_project_infos() finished");
            }
        }
        /// <summary>
        /// Refills the operator combo for the configured region and version, then copies the
        /// selected operator into LB_CFG_LORA_OP. gSetting_Ch_Group is 1 while the items are
        /// cleared and added. call_id is used only in the debug message.
        /// </summary>
        private void setup_operator_ato_region_version(int call_id)
        {
            rwc.gSetting_Ch_Group = 1;



            // AS offers only LoRaWAN and leaves the PN_NEW_OPERATOR panel as it was.
            if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                CB_OPERATOR.Items.Clear();
                CB_OPERATOR.Items.Add("LoRaWAN");
                CB_OPERATOR.SelectedIndex = 0;
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                // CN on 1.0.2/1.0.3 forces the stored China operator back to 0 and hides the
                // new-operator panel. Other CN versions keep the stored gChinaOp, but the list
                // still holds only one item.
                if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                {
                    CB_OPERATOR.Items.Clear();
                    CB_OPERATOR.Items.Add("LoRaWAN");
                    CB_OPERATOR.SelectedIndex = 0;
                    perf.gChinaOp = 0;
                    rwc.Dlg_Visible(PN_NEW_OPERATOR, false);

                    set_combobx_sel(CB_OPERATOR, perf.gChinaOp);
                }
                else
                {
                    CB_OPERATOR.Items.Clear();
                    CB_OPERATOR.Items.Add("LoRaWAN");
                    CB_OPERATOR.SelectedIndex = 0;
                    set_combobx_sel(CB_OPERATOR, perf.gChinaOp);
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                // KR is the only region with three operators; the saved Korean operator index (0
                // LoRaWAN, 1 SKT, 2 AIoT in list order) is restored.
                rwc.Dlg_Visible(PN_NEW_OPERATOR, true);
                CB_OPERATOR.Items.Clear();
                CB_OPERATOR.Items.Add("LoRaWAN");
                CB_OPERATOR.Items.Add("SKT");
                CB_OPERATOR.Items.Add("AIoT");
                set_combobx_sel(CB_OPERATOR, perf.gKoreaOp);
            }
            else
            {
                rwc.Dlg_Visible(PN_NEW_OPERATOR, false);
                CB_OPERATOR.Items.Clear();
                CB_OPERATOR.Items.Add("LoRaWAN");
                CB_OPERATOR.SelectedIndex = 0;
                CB_OPERATOR.Text = ("LoRaWAN");
            }

            
            myDebug_msg("setup_operator_ato_region_version(" + call_id + ") " + CB_OPERATOR.SelectedIndex + " " + CB_OPERATOR.Text);

            // initialize_cert_ctrl reads this label to choose the KR or SKT certification tree.
            LB_CFG_LORA_OP.Text = CB_OPERATOR.Text;
            rwc.gSetting_Ch_Group = 0;
        }
        /// <summary>
        /// Decides whether the current channel setting may run. The check !(64CH | 32CH_GR2) |
        /// option is true when neither wide-channel box is checked or when rwc.ghas_64ch_opt is
        /// set. For example, 64CH checked with no option gives !(true) | false = false.
        /// </summary>
        private bool check_can_run_with_64_ch_mode()
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                // The FUOTA utility tab uses the same end-device rule; other utility tabs depend
                // only on the option flag.
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
                {
                    return (!(CK_ED_64CH.Checked | CK_ED_32CH_GR2.Checked)) | (rwc.ghas_64ch_opt); // RWC
                    // 5028ED 64ch optma, RWC 64ch option
                }
                else
                {
                    return rwc.ghas_64ch_opt;
                }
            }
            else
            {
                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    return (!(CK_ED_64CH.Checked | CK_ED_32CH_GR2.Checked)) | (rwc.ghas_64ch_opt); // RWC
                    // 5028ED 64ch optma, RWC 64ch option
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    return true;
                }
                else
                {
                    return rwc.ghas_64ch_opt;
                }
            }
        }
        /// <summary>
        /// Sets the mask spinner's maximum for the region, then ANDs the current value with that
        /// maximum. Setting Maximum already clamps Value, and the AND result never exceeds Maximum,
        /// so the assignment stays in range. For example, a value of 255 with a new maximum of 15
        /// gives 255 &amp; 15 = 15.
        /// </summary>
        private void set_ch_mask_max()
        {
            rwc.Dlg_Visible(PN_PERF_CH__MASK_EXT, false);
            NUM_PERF_CH_MASK.Maximum = get_max_ch_mask(GetText(LB_CFG_REGION));
            NUM_PERF_CH_MASK.Value = ((int)NUM_PERF_CH_MASK.Value) & ((int)NUM_PERF_CH_MASK.Maximum);
        }
        /// <summary>
        /// True when the region text contains US, AU or CN, the regions whose channel-group item is
        /// shown in set_ch_mask_ato_8_64_ch.
        /// </summary>
        private bool get_is_multi_ch_region()
        {
            return LB_CFG_REGION.Text.Contains("US") ||
                   LB_CFG_REGION.Text.Contains("AU") ||
                   LB_CFG_REGION.Text.Contains("CN");

        }
        /// <summary>
        /// Shows, hides and places the channel-mask panels for the DUT type, region, version,
        /// channel plan and operator. It then sets the group-box height, refreshes the target-mask
        /// checkboxes and updates the status string.
        /// </summary>
        private void set_ch_mask_ato_8_64_ch(int check = 0)
        {
            bool pn_sel;

            // On the certification tab the config group is shown only for the US tab, for the ALL
            // tab with AU/US, or for Class B/C with AU/US. Every other tab always shows it.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                bool dlg_vis;
                if ((TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US) ||
                    ((TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL) && (GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("US"))) ||
                  ((GetText(LB_CFG_CLASS).Contains("Class B") || GetText(LB_CFG_CLASS).Contains("Class C")) && (GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("US"))))
                {
                    dlg_vis = true;
                }
                else
                {
                    dlg_vis = false;
                }
                rwc.Dlg_Visible(GRB_US_CHGRP_CONFIG, dlg_vis);
            }
            else
            {
                rwc.Dlg_Visible(GRB_US_CHGRP_CONFIG, true);
            }

            rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, true);

            // gchanging_ch_opt_flag stays true while the panels are rebuilt. The END branch clears
            // it itself, and it is cleared again further down for every DUT type.
            rwc.gchanging_ch_opt_flag = true;
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                // Sets the wide-channel checkbox label: "64 CH" for US/AU, "96 CH" for CN on
                // 1.0.2/1.0.3, "32 Gr1" for the CN 20M_A/20M_B plans, "48 CH" for other CN plans
                // and "16 CH" for all other regions.
                if (LB_CFG_REGION.Text.Contains("US") ||
                    LB_CFG_REGION.Text.Contains("AU") ||
                    LB_CFG_REGION.Text.Contains("CN"))
                {
                    if (LB_CFG_REGION.Text.Contains("US") ||
                        LB_CFG_REGION.Text.Contains("AU"))
                    {
                        CK_ED_64CH.Text = "64 CH";
                    }
                    else if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))  // CN 96CH
                    {
                        CK_ED_64CH.Text = "96 CH";
                    }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A") || LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                    {
                        CK_ED_64CH.Text = "32 Gr1";
                    }
                    else
                    {
                        CK_ED_64CH.Text = "48 CH";
                    }
                }
                else
                {
                    CK_ED_64CH.Text = "16 CH";
                }

                // The full mask panel is shown only when a wide-channel box is checked. US/AU show
                // mask rows 3 to 5 in the narrower 268-wide panel, and CN uses 322.
                if (CK_ED_64CH.Checked || CK_ED_32CH_GR2.Checked)
                {
                    // 64ch

                    if (LB_CFG_REGION.Text.Contains("US") ||
                        LB_CFG_REGION.Text.Contains("AU"))
                    {
                        rwc.Dlg_Visible(PN_REGION_OP, false);
                        rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, true);
                        PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 18);
                        rwc.Dlg_Visible(PN_CHMASK_3, true);
                        rwc.Dlg_Visible(PN_CHMASK_4, true);
                        rwc.Dlg_Visible(PN_CHMASK_5, true);
                        rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, false);
                        PN_RF_GWT_CH_MASK.Size = new Size(268, PN_RF_GWT_CH_MASK.Size.Height); // 24byte
                    }
                    else if (LB_CFG_REGION.Text.Contains("CN"))
                    {
                        if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))  // 1.3 CN 96CH
                        {
                            rwc.Dlg_Visible(PN_REGION_OP, false);
                            rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, true);
                            PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 18);
                            PN_RF_GWT_CH_MASK.Size = new Size(322, PN_RF_GWT_CH_MASK.Size.Height); // 32byte
                            rwc.Dlg_Visible(PN_CHMASK_3, true);
                            rwc.Dlg_Visible(PN_CHMASK_4, true);
                            rwc.Dlg_Visible(PN_CHMASK_5, true);

                            // For CN on 1.0.2/1.0.3 the group-item row stays visible only in
                            // 8-channel mode.
                            if (CK_ED_8CH.Checked)
                            {
                                rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, true);
                            }
                            else
                            {
                                rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, false);
                            }



                            // With an ICA operator the region-operator panel replaces the mask
                            // panel.
                            if (GetText(LB_CFG_LORA_OP).Contains("ICA"))
                            {
                                rwc.Dlg_Visible(PN_REGION_OP, true);
                                rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, false);
                            }
                        }
                        else
                        {
                            // The 20M plans keep mask row 3 and the 26M plans hide rows 3 to 5.
                            // Any other plan text leaves the panels as they were, before
                            // set_ed_ch_mask_val_cn fills the CN mask values.
                            if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A") || LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                            {
                                rwc.Dlg_Visible(PN_REGION_OP, false);
                                rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, true);
                                PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 18);
                                PN_RF_GWT_CH_MASK.Size = new Size(322, PN_RF_GWT_CH_MASK.Size.Height); // 32byte
                                rwc.Dlg_Visible(PN_CHMASK_3, true);
                                rwc.Dlg_Visible(PN_CHMASK_4, false);
                                rwc.Dlg_Visible(PN_CHMASK_5, false);
                                rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, false);
                            }
                            else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A") || LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                            {
                                rwc.Dlg_Visible(PN_REGION_OP, false);
                                rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, true);
                                PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 18);
                                PN_RF_GWT_CH_MASK.Size = new Size(322, PN_RF_GWT_CH_MASK.Size.Height); // 32byte
                                rwc.Dlg_Visible(PN_CHMASK_3, false);
                                rwc.Dlg_Visible(PN_CHMASK_4, false);
                                rwc.Dlg_Visible(PN_CHMASK_5, false);
                                rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, false);
                            }
                            set_ed_ch_mask_val_cn();
                        }


                    }
                    else
                    {
                        rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, false);
                        rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, false);
                    }
                }
                else
                {
                    rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, false);
                    // With no wide-channel box checked, the mask panel is hidden and only the
                    // US/AU/CN group selector remains.
                    rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN")));
                }
                PN_RF_GWT_CH_MASK.BringToFront();
                // The maximum is set after the panels change so that the mask value is clamped for
                // the region.
                set_ch_mask_max();
                rwc.gchanging_ch_opt_flag = false;
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                CK_ED_64CH.Text = "64 CH";

                // Gateways always label the box "64 CH" and show the region-operator panel for CN,
                // KR and AS. The mask panel appears for US/AU/CN whatever the checkbox state.
                rwc.Dlg_Visible(PN_REGION_OP, (GetText(LB_CFG_REGION).Contains("CN") || GetText(LB_CFG_REGION).Contains("KR") || GetText(LB_CFG_REGION).Contains("AS")));
                if (LB_CFG_REGION.Text.Contains("US") ||
                    LB_CFG_REGION.Text.Contains("AU") ||
                    LB_CFG_REGION.Text.Contains("CN"))
                {
                    rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, true);
                    if (LB_CFG_REGION.Text.Contains("US") ||
                        LB_CFG_REGION.Text.Contains("AU"))
                    {
                        rwc.Dlg_Visible(PN_CHMASK_3, true);
                        rwc.Dlg_Visible(PN_CHMASK_4, true);
                        rwc.Dlg_Visible(PN_CHMASK_5, true);
                    }
                    else
                    {
                        set_ed_ch_mask_val_cn();
                    }
                    rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, false);
                    if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU")) PN_RF_GWT_CH_MASK.Size = new Size(268, PN_RF_GWT_CH_MASK.Size.Height); // 24byte
                    if (GetText(LB_CFG_REGION).Contains("CN")) PN_RF_GWT_CH_MASK.Size = new Size(322, PN_RF_GWT_CH_MASK.Size.Height); // 32byte
                }
                else
                {
                    rwc.Dlg_Visible(PN_RF_GWT_CH_MASK, false);
                    rwc.Dlg_Visible(PN_ED_CH_GRP_ITEM, false);
                }
            }
            // This layout pass runs for every DUT type and replaces the y values set above. The
            // mask panel moves down to y 58 when any option panel is visible, otherwise it sits at
            // y 18.
            pn_sel = PN_REGION_OP.Visible || PN_CLAA_MODE.Visible || PN_ED_CH_GRP_ITEM.Visible || PN_PERF_TXPOW_CHMASK.Visible;
            if (pn_sel)
            {
                PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 58);
            }
            else
            {
                PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 18);
            }

            // The group box grows to 108 only when the mask panel and an option panel are both
            // visible, so both fit; otherwise it is 68.
            if ((PN_RF_GWT_CH_MASK.Visible) & (pn_sel))
            {
                GRB_US_CHGRP_CONFIG.Size = new Size(GRB_US_CHGRP_CONFIG.Size.Width, 108);
            }
            else
            {
                GRB_US_CHGRP_CONFIG.Size = new Size(GRB_US_CHGRP_CONFIG.Size.Width, 68);
            }
            rwc.gchanging_ch_opt_flag = false;

            set_target_mask_ck_enables_n_value_set(rwc._SAVE_, 0);
            // The group combo follows the group-item panel's visibility, which get_rf_chgrp_stat
            // then records in the status string.
            rwc.Dlg_Visible(CB_RF_CHGRP, (PN_ED_CH_GRP_ITEM.Visible));

            get_rf_chgrp_stat();
        }



    }
}
