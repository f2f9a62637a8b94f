/*
 * Application state shared by the main form's jobs, held by the form as rwc (and reached under the
 * name dorribex too). It carries the run and menu flags (gRunStat with the RUNNING_ codes,
 * selected_main_menu with the MAIN_MENU_ and SUB_ codes, the many g..._flag re-entry guards), the
 * tester option table (Lora_lic_name and Lora_lic_val with the LIC_ indices), the test-done flags,
 * the field positions of a link message line, message texts, and the power limits of each tester
 * model. The Dlg_ helpers read or change a control from any thread: off the control's own thread
 * they Invoke the work on it, and any exception is dropped, like the helpers of Form1_utils.cs.
 * The HTML writer mirrors the rich-text report into an .html file as coloured text.
 * Flags are plain ints (0 off, 1 on) as the callers test them; startup values follow the earlier
 * version's reset methods where the names match.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace PritaVel
{
    public class appCtrl
    {
        #region Run state
        // gRunStat holds one of these codes for the job that is running.
        public readonly int IDLE = 0;
        public readonly int RUNNING_CERTI_TEST = 1;
        public readonly int RUNNING_PERF_TEST = 2;
        public readonly int RUNNING_LBT_TEST = 3;
        public readonly int RUNNING_GW_AUTO_TEST = 4;
        public readonly int RUNNING_LOGGING = 5;
        public readonly int RUNNING_SCRIPT_TEST = 6;
        public readonly int RUNNING_RMT_CMD = 7;
        public readonly int RUNNING_RMT_SCR = 8;
        public readonly int RUNNING_DUT_CMD = 9;
        public readonly int RUNNING_UTIL_NST_TX = 10;
        public readonly int RUNNING_UTIL_NST_RX = 11;
        public readonly int RUNNING_UTIL_FUOTA = 12;
        /// <summary>
        /// While gRunStat equals this, numbers read back from result files have their dots turned
        /// into the local decimal separator before parsing.
        /// </summary>
        public readonly int RUNNING_GEN_DOC = 13;
        public int gRunStat = 0;

        public int gAtest_flag = 0;
        public int gProgRunningFlag = 0;
        public int gSkipFlag = 0;
        public int gRunStopFlag = 0;
        public int gSkipScripRunFlag = 0;
        public int gDisp_thread_flag = 0;
        public int gTimer_stop_mon_flag = 0;
        public int gTotalTimeEn = 0;
        public int gCurrItemTimeEn = 0;
        public int gTotalElpsTime = 0;
        public int gTotalEstTime = 0;
        public int gCurrItemElpsTime = 0;
        public int gCurrItemEstTime = 0;
        public int gTestWoEquip = 0;
        public int gDemoUnit = 0;
        public int gDemoPrjFlag = 0;
        public int Form_running_flag = 0;
        public int gmyCounter = 0;
        #endregion

        #region Menus
        // The values follow the main tab order: certification, performance, link log, utility.
        public readonly int MAIN_MENU_CERT = 0;
        public readonly int MAIN_MENU_PERF = 1;
        public readonly int MAIN_MENU_LINK = 2;
        public readonly int MAIN_MENU_UTIL = 3;

        public readonly int SUB_PERF_PER = 0;
        public readonly int SUB_PERF_LBT = 1;
        public readonly int SUB_PERF_NRT = 2;

        public readonly int SUB_UTIL_MFG = 0;
        public readonly int SUB_UTIL_NSG = 1;
        public readonly int SUB_UTIL_NSA = 2;
        public readonly int SUB_UTIL_FTC = 3;
        public readonly int SUB_UTIL_FTR = 4;

        public int selected_main_menu = 0;
        public int selected_cert_sub = 0;
        public int selected_perf_sub = 0;
        public int selected_link_sub = 0;
        public int selected_util_sub = 0;
        public int gChangingMainMenuFlag = 0;
        #endregion

        #region Tester connection and remote control
        public readonly int UNCONNECTED = 0;
        public readonly int CONNECTED = 1;
        public int gConnectStat = 0;
        public int gRWC5020_IsConnected = 0;
        public bool gLanOpen = true;
        public string gIpAddr = "";
        public string gHostNIC_NAME = "NIC_NONE";
        public string gHostNIC_IP = "0.0.0.0";
        public int gScannig_ip_thread_alive = 0;
        public int gScannig_comp_thread_alive = 0;
        public int gStopListenProc = 1;
        public int gSockLister_run_flag = 0;
        public int gReadingRmtCmds_flag = 0;

        // Serial port roles passed to open_rs232 and init_rs232_port_list.
        public readonly int RS232_DUT = 0;
        public readonly int RS232_RWC5020 = 1;
        public readonly int RS232_REMOTE = 2;

        // Screen-capture source passed to the remote controller.
        public readonly int RWC5020_SCR = 0;
        public readonly int RWC2020_SCR = 1;

        public readonly int DUT_CTRL_METHOD_BY_RWC5020 = 0;
        public readonly int DUT_CTRL_METHOD_BY_REMOTE_PC = 1;

        /// <summary>
        /// Commands listed for a remote PC: column 0 the command, column 1 an example parameter
        /// (empty when it takes none). Tester remote commands are passed on to the tester; CONNECT
        /// (the tester's IP) and NEW_DUT (a DUT name) the program carries out itself. The list ends
        /// at the "dummy" row.
        /// </summary>
        public readonly string[,] RWC5020_RMT_CMD_FOR_PC = {
            { "*IDN?", "" },
            { "*SERIAL?", "" },
            { "READ:SYSTEM:SW_VERSION?", "" },
            { "READ:SYSTEM:IP_TYPE?", "" },
            { "READ:SYSTEM:IP_ADDR?", "" },
            { "CONF:SYSTEM:DEC_SEPARATOR", "DOT" },
            { "CONF:FREQ", "868.1" },
            { "CONF:PROTOCOL:CLASS", "A" },
            { "CONF:PROTOCOL:DEV_EUI", "0000000000000000" },
            { "CONF:PROTOCOL:APP_KEY", "00000000000000000000000000000000" },
            { "CONF:LINK:RX2_DR", "0" },
            { "CONF:LINK:RX2_FREQ", "869.525" },
            { "CONF:LINK:PAYLOAD_SIZE", "10" },
            { "CONF:CERT:TEST_OPT_DR", "ON" },
            { "READ:CERT:STATUS?", "" },
            { "READ:LINK:MAC_SEND_STATUS?", "" },
            { "READ:LINK:DUTY_CYCLE?", "" },
            { "READ:SENSITIVITY:LAST_PER?", "" },
            { "READ:POWER:CH:AVG?", "" },
            { "READ:NST:TX:STATUS?", "" },
            { "CONNECT", "192.168.0.33" },
            { "NEW_DUT", "DUT1" },
            { "dummy", "" },
        };
        public readonly int SUPPORT_GATHER_RMT_CMD = 1;
        public readonly int ENABLE_GW_AUTO = 1;
        public readonly int ENABLE_DEMO_PRJ = 1;
        public readonly int ENABLE_PC_CTRL = 1;
        /// <summary>
        /// 1 adds the current date and time to the window title.
        /// </summary>
        public readonly int TESTING = 0;
        #endregion

        #region Tester options (licences)
        // Indices into Lora_lic_val and Lora_lic_name. Form1 lists NUM_LIC (18) entries: 0 and 1
        // are shown ON without a query, 2 to 17 are asked from the tester. The last two are never
        // asked, so they stay locked.
        public readonly int LIC_UTIL_IDX = 0;
        public readonly int LIC_OPT_MAINT_IDX = 1;
        public readonly int LIC_PERF_IDX = 2;
        public readonly int LIC_GWT_IDX = 3;
        public readonly int LIC_NST_IDX = 4;
        public readonly int LIC_EDT_IDX = 5;
        public readonly int LIC_CERTI_SK_IDX = 6;
        public readonly int LIC_CERTI_EU8_IDX = 7;
        public readonly int LIC_CERTI_EU4_IDX = 8;
        public readonly int LIC_CERTI_AS_IDX = 9;
        public readonly int LIC_CERTI_US_IDX = 10;
        public readonly int LIC_CERTI_AU_IDX = 11;
        public readonly int LIC_CERTI_KR_IDX = 12;
        public readonly int LIC_CERTI_IN_IDX = 13;
        public readonly int LIC_CERTI_RU_IDX = 14;
        public readonly int LIC_BAND_400 = 15;
        public readonly int LIC_BAND_900 = 16;
        public readonly int LIC_OPT_WARRANTY = 17;
        public readonly int LIC_CERTI_AIOT_IDX = 18;
        public readonly int LIC_CH_PLAN = 19;

        /// <summary>
        /// Column 0 is the option query sent to the tester, which answers ON, OFF or NAK (the
        /// warranty query answers a date); column 1 is the name shown in the licence menu.
        /// </summary>
        public readonly string[,] Lora_lic_name = {
            { "READ:SYSTEM:OPTION:UTIL?", "UTILITY" },
            { "READ:SYSTEM:OPTION:MAINT?", "MAINTENANCE" },
            { "READ:SYSTEM:OPTION:PERF?", "PERFORMANCE" },
            { "READ:SYSTEM:OPTION:GWT?", "GATEWAY TEST" },
            { "READ:SYSTEM:OPTION:NST?", "NON-SIGNALLING TEST" },
            { "READ:SYSTEM:OPTION:EDT?", "END DEVICE TEST" },
            { "READ:SYSTEM:OPTION:CERT_SKT?", "CERTIFICATION SKT" },
            { "READ:SYSTEM:OPTION:CERT_EU868?", "CERTIFICATION EU868" },
            { "READ:SYSTEM:OPTION:CERT_EU433?", "CERTIFICATION EU433" },
            { "READ:SYSTEM:OPTION:CERT_AS923?", "CERTIFICATION AS923" },
            { "READ:SYSTEM:OPTION:CERT_US915?", "CERTIFICATION US915" },
            { "READ:SYSTEM:OPTION:CERT_AU915?", "CERTIFICATION AU915" },
            { "READ:SYSTEM:OPTION:CERT_KR920?", "CERTIFICATION KR920" },
            { "READ:SYSTEM:OPTION:CERT_IN865?", "CERTIFICATION IN865" },
            { "READ:SYSTEM:OPTION:CERT_RU864?", "CERTIFICATION RU864" },
            { "READ:SYSTEM:OPTION:BAND_400?", "400 MHz BAND" },
            { "READ:SYSTEM:OPTION:BAND_900?", "900 MHz BAND" },
            { "READ:SYSTEM:OPTION:WARRANTY?", "WARRANTY" },
            { "READ:SYSTEM:OPTION:CERT_AIOT?", "CERTIFICATION AIoT" },
            { "READ:SYSTEM:OPTION:CH_PLAN?", "64 CHANNEL PLAN" },
        };

        /// <summary>
        /// The same queries with the names the 5021P model shows: its certification options are
        /// named by region alone, as in its "No ... License" messages.
        /// </summary>
        public readonly string[,] Lora_lic_name_5021p = {
            { "READ:SYSTEM:OPTION:UTIL?", "UTILITY" },
            { "READ:SYSTEM:OPTION:MAINT?", "MAINTENANCE" },
            { "READ:SYSTEM:OPTION:PERF?", "PERFORMANCE" },
            { "READ:SYSTEM:OPTION:GWT?", "GATEWAY TEST" },
            { "READ:SYSTEM:OPTION:NST?", "NON-SIGNALLING TEST" },
            { "READ:SYSTEM:OPTION:EDT?", "END DEVICE TEST" },
            { "READ:SYSTEM:OPTION:CERT_SKT?", "SKT" },
            { "READ:SYSTEM:OPTION:CERT_EU868?", "EU868" },
            { "READ:SYSTEM:OPTION:CERT_EU433?", "EU433" },
            { "READ:SYSTEM:OPTION:CERT_AS923?", "AS" },
            { "READ:SYSTEM:OPTION:CERT_US915?", "US" },
            { "READ:SYSTEM:OPTION:CERT_AU915?", "AU" },
            { "READ:SYSTEM:OPTION:CERT_KR920?", "KR" },
            { "READ:SYSTEM:OPTION:CERT_IN865?", "IN" },
            { "READ:SYSTEM:OPTION:CERT_RU864?", "RU" },
            { "READ:SYSTEM:OPTION:BAND_400?", "400 MHz BAND" },
            { "READ:SYSTEM:OPTION:BAND_900?", "900 MHz BAND" },
            { "READ:SYSTEM:OPTION:WARRANTY?", "WARRANTY" },
            { "READ:SYSTEM:OPTION:CERT_AIOT?", "AIoT" },
            { "READ:SYSTEM:OPTION:CH_PLAN?", "64 CHANNEL PLAN" },
        };

        public bool[] Lora_lic_val = new bool[20];
        public bool ghas_64ch_opt = false;

        // Serial numbers of the machines that may run every option without a tester. They are
        // unknown, so they stay null and match no machine.
        public readonly string HDD_SERIAL_PELTAVO_TEST = null;
        public readonly string HDD_SERIAL_PELTAVO_TEST2 = null;
        public readonly string HDD_SERIAL_PELTAVO_TEST4 = null;
        public readonly string HDD_SERIAL_PELTAVO_TEST5 = null;
        public readonly string HDD_SERIAL_PELTAVO_TEST7 = null;
        #endregion

        #region Tester models
        // Output power range of each tester model in dBm.
        public readonly int MIN_POW_RWC5020A = -150;
        public readonly int MAX_POW_RWC5020A = -10;
        public readonly int MIN_POW_RWC5020B = -150;
        public readonly int MAX_POW_RWC5020B = 0;
        public readonly int MIN_POW_RWC5020B_64 = -150;
        public readonly int MAX_POW_RWC5020B_64 = 0;
        public readonly int MIN_POW_RWC5021P = -30;
        public readonly int MAX_POW_RWC5021P = 0;
        /// <summary>
        /// The range of the connected model; set_equip_pow_range copies one of the pairs above.
        /// </summary>
        public int EQUIP_MIN_POW = -150;
        public int EQUIP_MAX_POW = 0;
        public decimal MIN_POW_STEP_VAL = 0.5M;
        public int gPerfPowStepResol = 1;

        public string gUSED_EQUIP = "RWC5020A";
        public string gUSED_EQUIP_SN = "0x0000000";
        public double AppVerFamily = 1.33;
        /// <summary>
        /// Version of this program: the family 1.33 plus the sub-version 0.0091, as in the earlier
        /// version's AppVer.
        /// </summary>
        public double gSw_version = 1.3391;
        public int g_face_image_cnt = 0;
        #endregion

        #region Messages
        public readonly string BASE_TITLE_STR = "LoRaWAN Tester ";
        public readonly string DEMO_PROJECT_SITE_STR = "https://www.downloads.example/down/01.php?download_type=2";
        public readonly string MSG_CONNECT_RWC502x_PLEASE = "Please connect the RWC502x tester first.";
        public readonly string MSG_CANNOT_CONNECT_RWC502x = "Cannot connect to the RWC502x tester.";
        public readonly string MSG_RWC502x_NOT_CONNECTED = "The RWC502x tester is not connected.";
        /// <summary>
        /// Marker added to a tree node's text while its item runs.
        /// </summary>
        public readonly string CERT_TESTING_NOW_STR = " - Testing";

        // key_err_str is indexed by these codes, which verify_lora_keys returns for an empty key.
        public readonly int ERR_APP_KEY = 0;
        public readonly int ERR_NWK_KEY = 1;
        public readonly int ERR_DEV_EUI = 2;
        public readonly int ERR_APP_EUI = 3;
        public readonly int ERR_JOIN_EUI = 4;
        public readonly int ERR_APPS_KEY = 5;
        public readonly int ERR_NWKS_KEY = 6;
        public readonly int ERR_DEV_ADDR = 7;
        public readonly int ERR_FNWKS_IKEY = 8;
        public readonly int ERR_SNWKS_IKEY = 9;
        public readonly int ERR_NWKS_EKEY = 10;
        public readonly string[] key_err_str = {
            "Please enter the App key.",
            "Please enter the Network key.",
            "Please enter the Device EUI.",
            "Please enter the App EUI.",
            "Please enter the Join EUI.",
            "Please enter the App session key.",
            "Please enter the Network session key.",
            "Please enter the Device address.",
            "Please enter the Forwarding network session integrity key.",
            "Please enter the Serving network session integrity key.",
            "Please enter the Network session encryption key.",
        };
        #endregion

        #region Link messages
        // Tab-separated field positions of a link message line from the tester.
        public readonly int COLOR_POS = 0;
        public readonly int UD_MSG_POS = 1;
        public readonly int CH_MSG_POS = 2;
        public readonly int DR_MSG_POS = 3;
        public readonly int SF_MSG_POS = 4;
        public readonly int BW_MSG_POS = 5;
        public readonly int PW_MSG_POS = 6;
        public readonly int TM_MSG_POS = 7;
        public readonly int DL_MSG_POS = 8;
        public readonly int CN_MSG_POS = 9;
        public readonly int AD_MSG_POS = 10;
        public readonly int AK_MSG_POS = 11;
        public readonly int FP_MSG_POS = 12;
        public readonly int AA_MSG_POS = 13;
        public readonly int BF_MSG_POS = 14;
        public readonly int PT_MSG_POS = 15;
        public readonly int MT_MSG_POS = 16;
        public readonly int DW_MSG_POS = 17;
        public readonly int CMD_MSG_POS = 18;
        public readonly int AG_MSG_POS = 21;

        // Column alignment for the reform helpers.
        public readonly int ALIGN_L = 0;
        public readonly int ALIGN_C = 1;
        public readonly int ALIGN_R = 2;

        /// <summary>
        /// Head line of a saved link log, one tab-separated name per field.
        /// </summary>
        public readonly string LINK_MSG_DUMP_HEAD_STR = "L\tCH\tDR\tSF\tBW\tPow\tTime\tDel\t" +
                                                        "FCnt\tAdr\tAck\tFP\tAAR\tB\tPort\tM\tDwell\tCMD\tCONTENTS\n";
        // Column titles over the link messages of a report, padded as link_msg_reform pads the
        // fields (right-aligned, one space after each).
        public readonly string LINK_MSG_TITLE_STR_LINK = " L CH DR SF   BW    Pow   Time D  FCnt Ad Ak   FP AAR B Port M  Dwell  CMD                 CONTENTS\n";
        public readonly string LINK_MSG_TITLE_STR_PERF = " L CH DR SF   BW    Pow   Time D  FCnt Ad Ak   FP AAR B Port M  Dwell  CMD                 CONTENTS\n";

        public bool gLinkMessageLog_Flag = false;
        public bool show_duty_cycle_info = false;
        public int gLinkMsgCnt = 0;
        public int gLinkStopSent_flag = 0;
        public int gLinkTheadStop_flag = 0;
        public int gGetting_link_msg = 0;
        public int gLaDumpFlag = 0;
        public int gThread_LA_Busy_Flag = 0;
        public int gSetMacCmd_Flag = 0;
        public int gSetMacCmd_Preparing = 0;
        public int gSetScriptCmd_Flag = 0;
        public int gMacScriptCnt = 0;
        #endregion

        #region Test done flags and scripts
        /// <summary>
        /// One entry per test index of Form1 (CERT_EU_TEST_IDX to CERT_ALL_EDUR_TEST_IDX), each
        /// NOT_TESTED or TESTED.
        /// </summary>
        public int[] LORA_TEST_DONE_FLAG = new int[19];

        /// <summary>
        /// The values a LORA_TEST_DONE_FLAG entry takes.
        /// </summary>
        public class TestFinishSts
        {
            public readonly int NOT_TESTED = 0;
            public readonly int TESTED = 1;
        }
        public readonly TestFinishSts TEST_FINISH_STS = new TestFinishSts();

        public bool cert_tested_flag = false;
        public bool cert_not_tested_flag = false;
        public bool cert_region_en = false;
        public bool cert_all_region_en = false;
        public int gCert104_TC_Sel = 0;
        public int gCertChkChanged = 0;
        public int gCertTreeInitializingFlag = 0;
        public int gJumpedFromEuCerti = 0;
        public int gCreating_cert_summary_table = 0;
        public int disp_cert_table_sum = 0;
        /// <summary>
        /// Data fields of a row of the certification summary table: the first names the row's
        /// class, the others are the visible cells.
        /// </summary>
        public readonly string[] cert_table_contents = { "FLAG", "ITEMS", "VERDICT", "SUB_VERDICT" };

        public int gDutCmdLoaded = 0;
        public double gDutCmdSeqCmdIntv = 1.5;
        public int gForStartIdx = 0;
        public int gForEndIdx = 0;
        public int gFOR_ITER = 0;
        public int gFOR_RUN_NUM = 0;
        #endregion

        #region Project and DUT
        public readonly string RWC5020A_UTIL_INI = "\\RWC5020A_UTIL.ini";
        public readonly int NUM_SAVED_LAST_PRJ = 10;
        public readonly int FILE_NO = 0;
        public readonly int FILE_YES = 1;
        public readonly int CREATE_DUT_MODE = 0;
        public readonly int DEL_DUT_MODE = 1;
        /// <summary>
        /// Modes of set_target_mask_ck_enables_n_value_set; _SET_ must equal perf._SET_.
        /// </summary>
        public readonly int _SAVE_ = 0;
        public readonly int _SET_ = 1;

        public int gOpeningDutDataflag = 0;
        public int gOpeningPrjFlag = 0;
        public int gOpeningPrjIniFlag = 0;
        public int gUpdating_dut_list_flag = 0;
        public int gCreating_Dut_flag = 0;
        public int gSaving_file_flag = 0;
        public int gSet_new_dut_opt = 0;
        public int gPrvDutListIdx = 0;
        public int gShow_current_work_cnt = 0;
        public double gDUT_INI_Ver = 0.0;
        public string gTestedDevEUI = "0000000000000000";

        public int gPrvDevTypeIdx = 0;
        public int gLinkDutTypeIdx = 0;
        public int gPerfDutTypeIdx = 0;
        public int gFuncDutTypeIdx = 0;
        public int gPrvRegionIdx = 0;
        public int gLinkRegionIdx = 0;
        public int gPerfRegionIdx = 0;
        public int gFuncRegionIdx = 0;
        #endregion

        #region Screen and parameter guards
        public int gForbid_region_idx = 0;
        public int gForbid_band_mode_flag = 0;
        public int gSetting_region_ch_info = 0;
        public int gSetting_Ch_Group = 0;
        public bool gchanging_ch_opt_flag = false;
        public int gChMaskChaging_flag = 0;
        public int gSaving_ch_mask_val = 0;
        public int gChaing_ping_freq = 0;
        public int gChangedNstParmas_Flag = 0;
        public int gChanging_conf_params_flag = 0;
        public int gSkParamChanging_Flag = 0;
        public int gPerfMask_Changing_flag = 0;
        public int gPerfRx1CheckChanging = 0;
        public int gPerfRx2CheckChanging = 0;
        public int gIntNetIDChnaging_Flag = 0;
        public int operator_changing_flag = 0;
        public int gSizeChanging = 0;
        public int gWaitingResize = 0;
        public int gResizingScrt_flag = 0;
        public int gResizingPerfGwAuto_flag = 0;
        public int gSpyResizing_Flag = 0;
        public int gResizeGwPN = 1;
        public int gPnLarge_isRequested = 0;
        public int gConfig_win_x = 0;
        public int gConfig_win_y = 0;
        #endregion

        #region Performance, gateway and utility tests
        public readonly int PERF_PER = 0;
        public readonly int PERF_LBT = 1;
        public readonly int PERF_GWNR = 2;
        public int gUpdatePerfTestResultFlag = 0;
        public int gBusyLBT = 0;
        public int gLbtTestIdx = 0;
        public int gLbtTimeElapsed = 0;
        public int gCntUpLbtTime = 0;
        public int gCurLbtTestSel = -1;
        public int gRead_gw_auto_data_flag = 1;
        public int gCreatingGwtNrtReport = 0;
        public int gwt_nrt_result_update_wait_flag = 0;
        public int gUpdating_gwt_nrt_sens_graph = 0;
        public int gUpdating_gwt_nrt_ftol_graph = 0;
        public int gUpdating_gwt_edt_clkofs_graph = 0;
        public int gUpdating_gwt_nrt_rssi_m_graph = 0;
        public int gUpdating_gwt_nrt_per_graph = 0;
        public int gUpdating_gwt_nrt_snr_graph = 0;
        public int gUpdating_gwt_nrt_rssi_e_graph = 0;
        public int gUpdating_gwt_nrt_cwinf_graph = 0;

        public int gCurrMfgState = 0;
        public int gPrvMfgState = 0;
        public int gMfgSeqNum = 0;
        public int gMfgEst_time = 0;
        public int gMfgStop_Flag = 0;
        public int gMfgMsgRead_Busy_Flag = 0;
        #endregion

        #region Reports
        public bool report_using_html = true;
        public string NewLine = Environment.NewLine;
        /// <summary>
        /// Indent at the start of a report line.
        /// </summary>
        public readonly string REPORT_INDENT = "\t";
        public int doc_idx = 0;
        public int gHtmlDocCnt = 0;
        public int gGenReport = 0;
        public int gCreatingDocFlag = 0;
        public int gGwtNrtGenDocGraphIdx = 0;
        public int resultbox_outline_start = 0;
        public int nrt_prg_start = 0;
        public int nrt_prg_stop = 0;

        private StreamWriter html_writer;
        private readonly object html_lock = new object();

        /// <summary>
        /// Starts the HTML copy of a report at path, replacing any file there. A writer still open
        /// from an earlier report is closed first. Each write is flushed at once, so the file is
        /// complete even when no close follows.
        /// </summary>
        public void new_html_writer(string path)
        {
            lock (html_lock)
            {
                html_writer?.Dispose();
                html_writer = new StreamWriter(path, false);
                html_writer.AutoFlush = true;
            }
        }

        /// <summary>
        /// Writes text in colour to the open HTML file; without one it does nothing. A piece that
        /// is a tag, such as "&lt;div&gt;" or "&lt;br&gt;&lt;br&gt;", is written as it is. Other
        /// text is escaped and put in a span of the colour, tagged with the report item doc_idx;
        /// its spaces, tabs and line breaks are kept as the rich-text report shows them.
        /// </summary>
        public void html_write(Color color, string text, int doc_idx)
        {
            lock (html_lock)
            {
                if (html_writer == null) return;
                if (text.StartsWith("<") && text.EndsWith(">"))
                {
                    html_writer.Write(text);
                    return;
                }
                string body = WebUtility.HtmlEncode(text)
                    .Replace("\t", "    ")
                    .Replace(" ", "&nbsp;")
                    .Replace("\r", "")
                    .Replace("\n", "<br>" + Environment.NewLine);
                html_writer.Write("<span class=\"doc" + doc_idx.ToString() + "\" style=\"color:" +
                                  ColorTranslator.ToHtml(color) + "\">" + body + "</span>");
            }
        }

        public void close_html_writer()
        {
            lock (html_lock)
            {
                html_writer?.Dispose();
                html_writer = null;
            }
        }
        #endregion

        #region Dialog helpers
        // Runs act on ctrl's thread: directly when already there, through Invoke otherwise. Any
        // exception is dropped, so a closed form or a bad index leaves the control unchanged.
        // Under Mono a control with no handle yet never asks for Invoke, and a handle made on a
        // worker binds the control to that thread, so the nearest parent with a handle decides.
        internal static void OnUi(Control ctrl, Action act)
        {
            try
            {
                Control owner = HandleOwner(ctrl);
                if (owner.InvokeRequired) owner.Invoke(act);
                else act();
            }
            catch
            {
            }
        }

        // The same for a read; a failure gives the default value of T.
        private static T OnUi<T>(Control ctrl, Func<T> get)
        {
            try
            {
                Control owner = HandleOwner(ctrl);
                if (owner.InvokeRequired) return (T)owner.Invoke(get);
                return get();
            }
            catch
            {
                return default(T);
            }
        }

        private static Control HandleOwner(Control ctrl)
        {
            while (!ctrl.IsHandleCreated && ctrl.Parent != null) ctrl = ctrl.Parent;
            return ctrl;
        }

        public void Dlg_Visible(Control ctrl, bool visible) { OnUi(ctrl, () => ctrl.Visible = visible); }

        public bool Dlg_GetVis(Control ctrl) { return OnUi(ctrl, () => ctrl.Visible); }

        public void Dlg_Enable(Control ctrl, bool enable) { OnUi(ctrl, () => ctrl.Enabled = enable); }

        public void Dlg_Location(Control ctrl, Point pos) { OnUi(ctrl, () => ctrl.Location = pos); }

        public void Dlg_SetPos(Control ctrl, Point pos) { OnUi(ctrl, () => ctrl.Location = pos); }

        /// <summary>
        /// True brings the control to the front of its siblings, false sends it to the back.
        /// </summary>
        public void Dlg_FronBack(Control ctrl, bool front)
        {
            OnUi(ctrl, () => { if (front) ctrl.BringToFront(); else ctrl.SendToBack(); });
        }

        /// <summary>
        /// Moves child into parent's controls.
        /// </summary>
        public void Dlg_Attach(Control parent, Control child) { OnUi(parent, () => parent.Controls.Add(child)); }

        public void Dlg_SetColor(Control ctrl, Color color) { OnUi(ctrl, () => ctrl.ForeColor = color); }

        public void Dlg_SetFont(Control ctrl, Font font) { OnUi(ctrl, () => ctrl.Font = font); }

        public double Dlg_GetNumVal(NumericUpDown num) { return OnUi(num, () => (double)num.Value); }

        public void Dlg_SetNumVal(NumericUpDown num, decimal value) { OnUi(num, () => num.Value = value); }

        public bool Dlg_GetCkChk(CheckBox ck) { return OnUi(ck, () => ck.Checked); }

        public void Dlg_SetCk(CheckBox ck, bool check) { OnUi(ck, () => ck.Checked = check); }

        public int Dlg_GetCbIdx(ComboBox cb) { return OnUi(cb, () => cb.SelectedIndex); }

        public void Dlg_SetCbIdx(ComboBox cb, int idx) { OnUi(cb, () => cb.SelectedIndex = idx); }

        public void Dlg_CbItemAdd(ComboBox cb, string item) { OnUi(cb, () => cb.Items.Add(item)); }

        public void Dlg_SetPrgBar(ProgressBar bar, int value) { OnUi(bar, () => bar.Value = value); }

        /// <summary>
        /// Sets the font and colours the next text appended to the box is written in.
        /// </summary>
        public void Dlg_SetRtbForm(RichTextBox rtb, Font font, Color fore, Color back)
        {
            OnUi(rtb, () =>
            {
                rtb.SelectionFont = font;
                rtb.SelectionColor = fore;
                rtb.SelectionBackColor = back;
            });
        }

        /// <summary>
        /// A menu item is no control; its owning strip decides the thread.
        /// </summary>
        public void Dlg_MenuEn(ToolStripMenuItem item, bool enable)
        {
            Control owner = item.GetCurrentParent();
            if (owner == null) item.Enabled = enable;
            else OnUi(owner, () => item.Enabled = enable);
        }

        /// <summary>
        /// Text of the child node idx under the root node root, as in a certification tree.
        /// </summary>
        public string Dlg_GetTrNdText(TreeView tr, int root, int idx)
        {
            return OnUi(tr, () => tr.Nodes[root].Nodes[idx].Text);
        }

        /// <summary>
        /// Text of a node by level: level 0 is the top-level node idx, level 1 its child sub.
        /// </summary>
        public string Dlg_GetTrNdText(TreeView tr, int level, int idx, int sub)
        {
            return OnUi(tr, () => (level == 0) ? tr.Nodes[idx].Text : tr.Nodes[idx].Nodes[sub].Text);
        }

        public void Dlg_SetTrNdText(TreeView tr, int level, int idx, int sub, string text)
        {
            OnUi(tr, () =>
            {
                if (level == 0) tr.Nodes[idx].Text = text;
                else tr.Nodes[idx].Nodes[sub].Text = text;
            });
        }

        /// <summary>
        /// Expands and scrolls the tree so the node can be seen.
        /// </summary>
        public void Dlg_SetTrNdEnvis(TreeView tr, TreeNode tn) { OnUi(tr, () => tn.EnsureVisible()); }
        #endregion
    }
}
