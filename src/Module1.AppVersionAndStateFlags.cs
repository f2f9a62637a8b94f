internal partial class Module1
{
	/// <summary>
	/// AppVer adds this to AppVerSubVer, so the two together give the one version number. Both must
	/// stay declared above AppVer in this file, because static initializers run in textual order
	/// within a file.
	/// </summary>
	public static double AppVerFamily = 1.33;

	public static double AppVerSubVer = 0.0091;

	/// <summary>
	/// An untyped unmanaged pointer that stays null until something assigns it. Any code that reads
	/// or writes through it must be compiled as unsafe, and the garbage collector does not track
	/// it.
	/// </summary>
	public unsafe static void* fuota_buf;

	public static int gScannig_ip_thread_alive;

	public static int gScannig_comp_thread_alive;

	public static int gLinkStopSent_flag;

	public static int gfuota_flength;

	public static int gFuotaPadSize;

	public static int gFuotaNbFrag;

	public static sbyte gGeneratingDoc_Flag;

	public static int gForbid_region_idx;

	public static int gChangedNstParmas_Flag;

	public static int gCreating_Dut_flag;

	public static int gPerfMask_Changing_flag;

	public static int gDisplaying_perf_flag;

	public static int gChanging_conf_params_flag;

	public static int gPrvDutListIdx;

	public static int gShow_current_work_cnt;

	public static sbyte gCertTabChanging_flag;

	public static sbyte gForbid_band_mode_flag;

	public static sbyte gChMaskChaging_flag;

	public static int gCreating_cert_summary_table;

	public static int gSetting_region_ch_info;

	public static int gSaving_ch_mask_val;

	public static sbyte gChecking_gw_adj;

	/// <summary>
	/// This is a mutable static field, not a const, so other code can change the 3000-line limit at
	/// run time.
	/// </summary>
	public static int NUM_MAX_LINES_LINK_LOG = 3000;

	public static sbyte gChangingMainMenuFlag;

	public static sbyte gCertChkChanged;

	public static sbyte gSet_new_dut_opt;

	public static int gLaDumpFlag;

	public static double gRegionPowOfs;

	public static int gGwNrt_TxTable_Tested_flag;

	public static int gGwNrt_Rssi_Tested_flag;

	public static int gGwNrt_Sens_Tested_flag;

	public static int gGwNrt_FTol_Tested_flag;

	public static int gGwNrt_CW_Tested_flag;

	public static int gResizingCertWin_flag;

	public static int gResizingScrt_flag;

	public static int gResizingPerfGwAuto_flag;

	public static int gGetting_link_msg;

	public static sbyte gLinkTheadStop_flag;

	public static int gMfgEst_time;

	/// <summary>
	/// The default width and height start at 1366 by 768 until other code overwrites them.
	/// </summary>
	public static int gThisSizeWidth = 1366;

	public static int gThisSizeHeight = 768;

	public static int gPerfPer_Scenario;

	public static int gPerfPow_Scenario;

	/// <summary>
	/// Unlike most fields here, this starts at a negative value, -10, rather than at zero.
	/// </summary>
	public static int gGwNrtRssiStopPow = -10;

	public static sbyte gWaitingSpRsp;

	public static int gScanRunFlag;

	/// <summary>
	/// Computed once, when the class is first initialized, as 1.33 + 0.0091, which is about 1.3391
	/// in double precision. Changing either part later does not update this value.
	/// </summary>
	public static double AppVer = AppVerFamily + AppVerSubVer;

	public static int gCreatingDocFlag;

	public static int gResizeGwPN = 1;

	public static int gResizeRefW;

	public static int gResizeRefH;

	public static int gCreatingGwtNrtReport;

	public static int gwt_nrt_result_update_wait_flag;

	public static int gUpdating_gwt_nrt_sens_graph;

	public static int gUpdating_gwt_nrt_txpow_graph;

	public static int gUpdating_gwt_nrt_txpowerr_graph;

	public static int gUpdating_gwt_nrt_per_graph;

	public static int gUpdating_gwt_nrt_rssi_m_graph;

	public static int gUpdating_gwt_nrt_rssi_e_graph;

	public static int gUpdating_gwt_nrt_snr_graph;

	public static int gUpdating_gwt_nrt_ftol_graph;

	public static int gUpdating_gwt_nrt_cwinf_graph;

	public static bool Rwc2020ConStat;

	public static int gIntNetIDChnaging_Flag;

	public static int gUpdating_dut_list_flag;

	/// <summary>
	/// This is an sbyte, limited to -128 through 127, while the matching y field is a full int.
	/// </summary>
	public static sbyte gConfig_win_x;

	public static int gConfig_win_y;

	/// <summary>
	/// A double holding 0.5 that other code may reassign, since it is not const.
	/// </summary>
	public static double MIN_POW_STEP_VAL = 0.5;

	public static double gScrFlag = 1d;

	public static double gStartValue;

	public static int gTargetMask_ck_en = 1;

	public static float gFadeCnt;

	public static int g_face_image_cnt;

	public static int RWC5020_CMD_MAX = 1;

	public static int gWaitingResize;

	public static sbyte gPnLarge_isRequested;

	/// <summary>
	/// Held as a short, so any port above 32767 would not fit. 1780 is within range.
	/// </summary>
	public static short GwPortNo = 1780;

	public static int gEthErrCnt;

	public static int gLbtTimeElapsed;

	public static int gLbtTestIdx;

	public static int gCntUpLbtTime;

	public static int gMacScriptCnt;

	public static int gClassChanging_Flag;

	public static int gDrawingCwInf_flag;

	public static int gSockLister_run_flag;

	public static int gTrasmitting_cmd;

	/// <summary>
	/// Starts set to 1, while most of the other int flags here start at their default of zero.
	/// </summary>
	public static int gStopListenProc = 1;

	public static int gCurGwTestSel;

	public static int gCurRfTestSel;

	/// <summary>
	/// Starts at -1 instead of zero, so it matches no non-negative index until a selection is
	/// assigned.
	/// </summary>
	public static int gCurLbtTestSel = -1;

	public static int gSkipScripRunFlag;

	public static int gChaing_ping_freq;

	public static int gUpdata_rssi_per_graph;

	public static int gUpdata_sens_graph;

	public static int gUpdata_fofs_graph;

	public static int gUpdata_cw_inf_graph;

	public static int gUpdata_adj_graph;

	public static int gRxpkCnt;

	public static int gSkipGWtest_per_item;
}
