/*
 * Resets many static fields of Module1 to fixed starting values. Each parameterless method assigns
 * one field a literal, an enum member or the current value of another field, and returns nothing.
 * The fields cover flags, selection indices, per-region channel masks and frequencies, timing
 * counters, and parallel radio settings for gMfg, gNst_Sg and gNst_Sa, each with a _back copy.
 * Only hsp reads a field that another method here sets: it copies IDX_END_OF_RX1, so it must run
 * after hsj to get 8.
 */
using System.Resources;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

partial class Module1
{
    internal static void hat()
    {
        // Like most methods here, hat writes one field and reads none. Calling it several times,
        // or in any order against its neighbours, gives the same result, 0.
        gGwAutoSelIndx = 0;
    }

    internal static void hau()
    {
        gGwtNrtGenDocGraphIdx = 0;
    }

    internal static void hav()
    {
        // gReadingRmtCmds_flag takes the int literal 0, so it cannot be a bool, because C# has no
        // implicit int-to-bool conversion. Code that tests it must compare against 0, not false.
        gReadingRmtCmds_flag = 0;
    }

    internal static void haw()
    {
        // haw through hbb copy a value rather than set a constant. Each reads its source field
        // (aio, aip, aiq, air, ais, ait in turn) at the moment of the call. The target keeps that
        // value, and a later assignment to the source does not change it.
        HDD_SERIAL_SHKYE_TEST = aio;
    }

    internal static void hax()
    {
        HDD_SERIAL_SHKYE_TEST2 = aip;
    }

    internal static void hay()
    {
        HDD_SERIAL_SHKYE_TEST3 = aiq;
    }

    internal static void haz()
    {
        HDD_SERIAL_SHKYE_TEST4 = air;
    }

    internal static void hba()
    {
        HDD_SERIAL_SHKYE_TEST5 = ais;
    }

    internal static void hbb()
    {
        HDD_SERIAL_SHKYE_TEST7 = ait;
    }

    internal static void hbc()
    {
        gTestWoEquip = 0;
    }

    internal static void hbd()
    {
        // Of the nine gCH_VERI_FREQ fields set from here to hbl, only EU8 (867.1) and SKT (922.7)
        // get a nonzero value; the other seven get 0F. The F suffix makes 867.1F a float literal,
        // so a double field would receive the nearest float value, which is not exactly 867.1.
        gCH_VERI_FREQ_EU8 = 867.1F;
    }

    internal static void hbe()
    {
        gCH_VERI_FREQ_EU4 = 0F;
    }

    internal static void hbf()
    {
        gCH_VERI_FREQ_AS = 0F;
    }

    internal static void hbg()
    {
        gCH_VERI_FREQ_KR = 0F;
    }

    internal static void hbh()
    {
        gCH_VERI_FREQ_SKT = 922.7F;
    }

    internal static void hbi()
    {
        gCH_VERI_FREQ_IN = 0F;
    }

    internal static void hbj()
    {
        gCH_VERI_FREQ_RU = 0F;
    }

    internal static void hbk()
    {
        gCH_VERI_FREQ_KZ = 0F;
    }

    internal static void hbl()
    {
        gCH_VERI_FREQ_IL = 0F;
    }

    internal static void hbm()
    {
        // Of the ten gUplinkDrIdx fields, EU8, EU4, US and KR start at 0, CN starts at 4, and AU,
        // AS, IN, RU and KZ start at 2. Each region has its own method, so resetting one region
        // leaves the others as they were.
        gUplinkDrIdx_EU8 = 0;
    }

    internal static void hbn()
    {
        gUplinkDrIdx_EU4 = 0;
    }

    internal static void hbo()
    {
        gUplinkDrIdx_US = 0;
    }

    internal static void hbp()
    {
        gUplinkDrIdx_CN = 4;
    }

    internal static void hbq()
    {
        gUplinkDrIdx_AU = 2;
    }

    internal static void hbr()
    {
        gUplinkDrIdx_AS = 2;
    }

    internal static void hbs()
    {
        gUplinkDrIdx_KR = 0;
    }

    internal static void hbt()
    {
        gUplinkDrIdx_IN = 2;
    }

    internal static void hbu()
    {
        gUplinkDrIdx_RU = 2;
    }

    internal static void hbv()
    {
        gUplinkDrIdx_KZ = 2;
    }

    internal static void hbw()
    {
        // hbw to hcd zero eight separate indices: the previous device type and region, plus the
        // region and DUT type of the Link, Perf and Func variants. Resetting one does not reset
        // the rest.
        gPrvDevTypeIdx = 0;
    }

    internal static void hbx()
    {
        gPrvRegionIdx = 0;
    }

    internal static void hby()
    {
        gLinkRegionIdx = 0;
    }

    internal static void hbz()
    {
        gPerfRegionIdx = 0;
    }

    internal static void hca()
    {
        gFuncRegionIdx = 0;
    }

    internal static void hcb()
    {
        gLinkDutTypeIdx = 0;
    }

    internal static void hcc()
    {
        gPerfDutTypeIdx = 0;
    }

    internal static void hcd()
    {
        gFuncDutTypeIdx = 0;
    }

    internal static void hce()
    {
        // The Chmb variants of the command counter and the processing flag are separate fields
        // with their own methods. Clearing gRemoteCmdBnum or gRmtProcFlag leaves
        // gChmbRemoteCmdBnum and gChmbRmtProcFlag untouched, so both of a pair must be called for
        // a full clear.
        gRemoteCmdBnum = 0;
    }

    internal static void hcf()
    {
        gChmbRemoteCmdBnum = 0;
    }

    internal static void hcg()
    {
        gRmtProcFlag = 0;
    }

    internal static void hch()
    {
        gChmbRmtProcFlag = 0;
    }

    internal static void hci()
    {
        gUpdatePerfTestResultFlag = 0;
    }

    internal static void hcj()
    {
        // hcj to hcy clear the per-region operation and channel-plan selectors, the Claa and ICA
        // mode and group fields, and gSetting_Ch_Group and gChangingRegionMask, all to integer 0.
        gChinaOp = 0;
    }

    internal static void hck()
    {
        gKoreaOp = 0;
    }

    internal static void hcl()
    {
        gAsOp = 0;
    }

    internal static void hcm()
    {
        gAsChMd = 0;
    }

    internal static void hcn()
    {
        gCnChPlan = 0;
    }

    internal static void hco()
    {
        gClaaMode = 0;
    }

    internal static void hcp()
    {
        gICAMode = 0;
    }

    internal static void hcq()
    {
        gClaaGrpModeA = 0;
    }

    internal static void hcr()
    {
        gClaaGrpModeB = 0;
    }

    internal static void hcs()
    {
        gClaaGrpModeC = 0;
    }

    internal static void hct()
    {
        gClaaGrpModeD = 0;
    }

    internal static void hcu()
    {
        gClaaGrpModeE = 0;
    }

    internal static void hcv()
    {
        gIcaChGrpInter = 0;
    }

    internal static void hcw()
    {
        gIcaChGrpSame = 0;
    }

    internal static void hcx()
    {
        gSetting_Ch_Group = 0;
    }

    internal static void hcy()
    {
        gChangingRegionMask = 0;
    }

    internal static void hcz()
    {
        // gLoaded and gTimerPlayFlag are bools and are cleared with false, unlike the integer
        // flags around them that use 0. Each must be tested with its own type.
        gLoaded = false;
    }

    internal static void hda()
    {
        gTimerPlayFlag = false;
    }

    internal static void hdb()
    {
        // x_dir, y_dir and gdir all start at 1 rather than 0, and each has its own method. All
        // three must be called for them to agree after a reset.
        x_dir = 1;
    }

    internal static void hdc()
    {
        y_dir = 1;
    }

    internal static void hdd()
    {
        gdir = 1;
    }

    internal static void hde()
    {
        // The five gChMask_US fields reset to 255, 0, 0, 0, 1. 255 is 0xFF, with all eight low
        // bits set, and 1 sets only bit 0, so nine bits are set across the five fields. hdj to hdn
        // give gChMask_AU_0 to _4 the same pattern.
        gChMask_US_0 = 255;
    }

    internal static void hdf()
    {
        gChMask_US_1 = 0;
    }

    internal static void hdg()
    {
        gChMask_US_2 = 0;
    }

    internal static void hdh()
    {
        gChMask_US_3 = 0;
    }

    internal static void hdi()
    {
        gChMask_US_4 = 1;
    }

    internal static void hdj()
    {
        gChMask_AU_0 = 255;
    }

    internal static void hdk()
    {
        gChMask_AU_1 = 0;
    }

    internal static void hdl()
    {
        gChMask_AU_2 = 0;
    }

    internal static void hdm()
    {
        gChMask_AU_3 = 0;
    }

    internal static void hdn()
    {
        gChMask_AU_4 = 1;
    }

    internal static void hdo()
    {
        // gChMask_CN has six fields, _0 to _5, and only _0 is nonzero. Its 255 gives eight set
        // bits, and _1 to _5 add none, so CN starts with one set bit fewer than US or AU.
        gChMask_CN_0 = 255;
    }

    internal static void hdp()
    {
        gChMask_CN_1 = 0;
    }

    internal static void hdq()
    {
        gChMask_CN_2 = 0;
    }

    internal static void hdr()
    {
        gChMask_CN_3 = 0;
    }

    internal static void hds()
    {
        gChMask_CN_4 = 0;
    }

    internal static void hdt()
    {
        gChMask_CN_5 = 0;
    }

    internal static void hdu()
    {
        // hdu to hfg mostly clear busy, opening, resizing, state and counter fields to 0. The
        // exceptions are gShowPeriodicDutRsp and gRead_gw_auto_data_flag, set to 1,
        // gNum_Perf_TxPow_Test, set to 16, and gToggleBlink, set to false.
        gSizeChanging = 0;
    }

    internal static void hdv()
    {
        gOpeningDutDataflag = 0;
    }

    internal static void hdw()
    {
        gOpeningPrjFlag = 0;
    }

    internal static void hdx()
    {
        gDelDutFlag = 0;
    }

    internal static void hdy()
    {
        gPrvDutIdx = 0;
    }

    internal static void hdz()
    {
        gLinkMsgCnt = 0;
    }

    internal static void hea()
    {
        Form_running_flag = 0;
    }

    internal static void hec()
    {
        gDemoUnit = 0;
    }

    internal static void hed()
    {
        gDutCmdLoaded = 0;
    }

    internal static void hee()
    {
        gShow_slide_adj_flag = 0;
    }

    internal static void hef()
    {
        gPrvSelectedList = 0;
    }

    internal static void heg()
    {
        gPerfRx1CheckChanging = 0;
    }

    internal static void heh()
    {
        gPerfRx2CheckChanging = 0;
    }

    internal static void hei()
    {
        gOpeningPrjIniFlag = 0;
    }

    internal static void hej()
    {
        gCertTreeInitializingFlag = 0;
    }

    internal static void hek()
    {
        gLinkMessageLog_Flag = 0;
    }

    internal static void hel()
    {
        gMfgMsgRead_Busy_Flag = 0;
    }

    internal static void hem()
    {
        gMfgStop_Flag = 0;
    }

    internal static void hen()
    {
        gSetScriptCmd_Flag = 0;
    }

    internal static void heo()
    {
        gSetMacCmd_Flag = 0;
    }

    internal static void hep()
    {
        gThread_LA_Busy_Flag = 0;
    }

    internal static void heq()
    {
        gSetMacCmd_Preparing = 0;
    }

    internal static void her()
    {
        gDisplay_Perf_Table = 0;
    }

    internal static void hes()
    {
        // gShowPeriodicDutRsp starts at 1, not 0, so a reset leaves it in its set state, not
        // cleared like the flags around it.
        gShowPeriodicDutRsp = 1;
    }

    internal static void het()
    {
        gDisp_thread_flag = 0;
    }

    internal static void heu()
    {
        gPerfPerTestItemIdx = 0;
    }

    internal static void hev()
    {
        gPerfTestReportSel = 0;
    }

    internal static void hew()
    {
        // 16 equals the width of the power index span set by hsm and hsn: IDX_END_OF_POW 32 minus
        // IDX_STT_OF_POW 16. The values are set independently, so changing one does not move the
        // other.
        gNum_Perf_TxPow_Test = 16;
    }

    internal static void hey()
    {
        gMfgResizing_Flag = 0;
    }

    internal static void hez()
    {
        gSpyResizing_Flag = 0;
    }

    internal static void hfa()
    {
        gInvalidate_gw_flag = 0;
    }

    internal static void hfb()
    {
        // gPrvMfgState here and gCurrMfgState in hfc both become 0. Right after both resets, a
        // comparison of previous and current state finds them equal.
        gPrvMfgState = 0;
    }

    internal static void hfc()
    {
        gCurrMfgState = 0;
    }

    internal static void hfd()
    {
        gToggleBlink = false;
    }

    internal static void hfe()
    {
        gMfgSeqNum = 0;
    }

    internal static void hff()
    {
        // gRead_gw_auto_data_flag starts at 1, while the neighbouring gSaving_file_flag starts at
        // 0.
        gRead_gw_auto_data_flag = 1;
    }

    internal static void hfg()
    {
        gSaving_file_flag = 0;
    }


    internal static void hfh()
    {
        // hfh to hfo clear the channel-group selectors to 0. US and AU have one each, and CN has
        // six: 20A, 20B, 26A, 26B, Claa and Ica.
        gUsChGrpA = 0;
    }

    internal static void hfi()
    {
        gAuChGrpA = 0;
    }

    internal static void hfj()
    {
        gCnChGrp20A = 0;
    }

    internal static void hfk()
    {
        gCnChGrp20B = 0;
    }

    internal static void hfl()
    {
        gCnChGrp26A = 0;
    }

    internal static void hfm()
    {
        gCnChGrp26B = 0;
    }

    internal static void hfn()
    {
        gCnChGrpClaa = 0;
    }

    internal static void hfo()
    {
        gCnChGrpIca = 0;
    }

    internal static void hfp()
    {
        // The gNUM_..._GW_CH_MASK values start at 3 for EU8, EU4, KR, IN and KZ, and at 2 for AS,
        // RU and IL. They are set separately from the _CH_MASK_OTAA and _ABP fields below.
        gNUM_EU8_GW_CH_MASK = 3;
    }

    internal static void hfq()
    {
        gNUM_EU4_GW_CH_MASK = 3;
    }

    internal static void hfr()
    {
        gNUM_AS_GW_CH_MASK = 2;
    }

    internal static void hfs()
    {
        gNUM_KR_GW_CH_MASK = 3;
    }

    internal static void hft()
    {
        gNUM_IN_GW_CH_MASK = 3;
    }

    internal static void hfu()
    {
        gNUM_RU_GW_CH_MASK = 2;
    }

    internal static void hfv()
    {
        gNUM_KZ_GW_CH_MASK = 3;
    }

    internal static void hfw()
    {
        gNUM_IL_GW_CH_MASK = 2;
    }

    internal static void hfx()
    {
        // The four gPERF target mask values all start at 7, binary 111, with the three lowest bits
        // set.
        gPERF_PER_ED_TARGET_MASK_VAL = 7;
    }

    internal static void hfy()
    {
        gPERF_POW_ED_TARGET_MASK_VAL = 7;
    }

    internal static void hfz()
    {
        gPERF_PER_GW_TARGET_MASK_VAL = 7;
    }

    internal static void hga()
    {
        gPERF_POW_GW_TARGET_MASK_VAL = 7;
    }

    internal static void hgb()
    {
        // Each region's OTAA mask here equals its ABP mask set by hgj to hgq. The value is 7 (bits
        // 0 to 2) for EU8, EU4, AS, IN and KZ, and 3 (bits 0 and 1) for KR, RU and IL. They are
        // separate fields, so editing one region's OTAA default leaves its ABP default unchanged.
        gEU8_CH_MASK_OTAA = 7;
    }

    internal static void hgc()
    {
        gEU4_CH_MASK_OTAA = 7;
    }

    internal static void hgd()
    {
        gAS_CH_MASK_OTAA = 7;
    }

    internal static void hge()
    {
        gKR_CH_MASK_OTAA = 3;
    }

    internal static void hgf()
    {
        gIN_CH_MASK_OTAA = 7;
    }

    internal static void hgg()
    {
        gRU_CH_MASK_OTAA = 3;
    }

    internal static void hgh()
    {
        gKZ_CH_MASK_OTAA = 7;
    }

    internal static void hgi()
    {
        gIL_CH_MASK_OTAA = 3;
    }

    internal static void hgj()
    {
        gEU8_CH_MASK_ABP = 7;
    }

    internal static void hgk()
    {
        gEU4_CH_MASK_ABP = 7;
    }

    internal static void hgl()
    {
        gAS_CH_MASK_ABP = 7;
    }

    internal static void hgm()
    {
        gKR_CH_MASK_ABP = 3;
    }

    internal static void hgn()
    {
        gIN_CH_MASK_ABP = 7;
    }

    internal static void hgo()
    {
        gRU_CH_MASK_ABP = 3;
    }

    internal static void hgp()
    {
        gKZ_CH_MASK_ABP = 7;
    }

    internal static void hgq()
    {
        gIL_CH_MASK_ABP = 3;
    }

    internal static void hgs()
    {
        // Each of the eleven gXX_MIN_CH_MASK fields starts at 1, with only bit 0 set. Each
        // gXX_MAX_CH_MASK starts at 255, except IN at 127. So each region's starting minimum is a
        // subset of its maximum's bits.
        gUS_MIN_CH_MASK = 1;
    }

    internal static void hgt()
    {
        gAU_MIN_CH_MASK = 1;
    }

    internal static void hgu()
    {
        gCN_MIN_CH_MASK = 1;
    }

    internal static void hgv()
    {
        gEU8_MIN_CH_MASK = 1;
    }

    internal static void hgw()
    {
        gEU4_MIN_CH_MASK = 1;
    }

    internal static void hgx()
    {
        gKR_MIN_CH_MASK = 1;
    }

    internal static void hgy()
    {
        gAS_MIN_CH_MASK = 1;
    }

    internal static void hgz()
    {
        gIN_MIN_CH_MASK = 1;
    }

    internal static void hha()
    {
        gRU_MIN_CH_MASK = 1;
    }

    internal static void hhb()
    {
        gKZ_MIN_CH_MASK = 1;
    }

    internal static void hhc()
    {
        gIL_MIN_CH_MASK = 1;
    }

    internal static void hhd()
    {
        gUS_MAX_CH_MASK = 255;
    }

    internal static void hhe()
    {
        gAU_MAX_CH_MASK = 255;
    }

    internal static void hhf()
    {
        gCN_MAX_CH_MASK = 255;
    }

    internal static void hhg()
    {
        gEU8_MAX_CH_MASK = 255;
    }

    internal static void hhh()
    {
        gEU4_MAX_CH_MASK = 255;
    }

    internal static void hhi()
    {
        gKR_MAX_CH_MASK = 255;
    }

    internal static void hhj()
    {
        gAS_MAX_CH_MASK = 255;
    }

    internal static void hhk()
    {
        // IN's maximum is 127, or 0x7F with bits 0 to 6 set, rather than the 255 of the other ten
        // regions. A mask with bit 7 set is therefore above IN's maximum but within the others.
        gIN_MAX_CH_MASK = 127;
    }

    internal static void hhl()
    {
        gRU_MAX_CH_MASK = 255;
    }

    internal static void hhm()
    {
        gKZ_MAX_CH_MASK = 255;
    }

    internal static void hhn()
    {
        gIL_MAX_CH_MASK = 255;
    }

    internal static void hhp()
    {
        // The three gCK_GW_SENS_FREQ values are bools, each cleared to false by its own method,
        // hhp, hhq or hhr.
        gCK_GW_SENS_FREQ0 = false;
    }

    internal static void hhq()
    {
        gCK_GW_SENS_FREQ1 = false;
    }

    internal static void hhr()
    {
        gCK_GW_SENS_FREQ2 = false;
    }

    internal static void hhs()
    {
        gBusyLBT = 0;
    }

    internal static void hht()
    {
        // hht to hhy zero the total and current-item estimated times, elapsed times and
        // time-enable values. Resetting only some of the six would mix numbers from a previous run
        // with a new one.
        gTotalEstTime = 0;
    }

    internal static void hhu()
    {
        gTotalElpsTime = 0;
    }

    internal static void hhv()
    {
        gCurrItemEstTime = 0;
    }

    internal static void hhw()
    {
        gCurrItemElpsTime = 0;
    }

    internal static void hhx()
    {
        gTotalTimeEn = 0;
    }

    internal static void hhy()
    {
        gCurrItemTimeEn = 0;
    }

    internal static void hhz()
    {
        gStop_resizing = 0;
    }

    internal static void hia()
    {
        gClassSelected = 0;
    }

    internal static void hif()
    {
        gDutCmdEolType = 0;
    }

    internal static void hig()
    {
        // 1.5F is a float literal. Among hif to hih, gDutCmdSeqCmdIntv is the only field given a
        // nonzero start.
        gDutCmdSeqCmdIntv = 1.5F;
    }

    internal static void hih()
    {
        gRWC5020_IsConnected = 0;
    }

    internal static void hii()
    {
        // gLanOpen starts true, while port_open, reset by hjn, starts false.
        gLanOpen = true;
    }

    internal static void hij()
    {
        g_RunStatCnt = 0;
    }

    internal static void hik()
    {
        gGenReport = 0;
    }

    internal static void hil()
    {
        gAtest_flag = 0;
    }

    internal static void him()
    {
        gTimer_stop_mon_flag = 0;
    }

    internal static void hin()
    {
        gProgRunningFlag = 0;
    }

    internal static void hio()
    {
        gSkipFlag = 0;
    }

    internal static void hip()
    {
        // gForStartIdx, gForEndIdx, gFOR_ITER and gFOR_RUN_NUM all start at 0. After a reset, the
        // start and end indices are equal and both counts are zero.
        gForStartIdx = 0;
    }

    internal static void hiq()
    {
        gForEndIdx = 0;
    }

    internal static void hir()
    {
        gFOR_ITER = 0;
    }

    internal static void his()
    {
        gFOR_RUN_NUM = 0;
    }

    internal static void hit()
    {
        gRunStopFlag = 0;
    }

    internal static void hiu()
    {
        gPerfSelectedImemCnt = 0;
    }

    internal static void hiv()
    {
        gPerfTestingImemCnt = 0;
    }

    internal static void hix()
    {
        // gEquipId and gTesterMode take enum members, not numbers. The line compiles only while
        // the named member exists in its enum, so renaming either member means editing here.
        gEquipId = _equip_id_t.EquipId_RWC2050;
    }

    internal static void hiy()
    {
        gTesterMode = _tester_mode_t.TesterM_Mfg;
    }

    internal static void hiz()
    {
        gTesterRecog = 0;
    }

    internal static void hja()
    {
        gDabInfoSelected = 0;
    }

    internal static void hjb()
    {
        gDrmInfoSelected = 0;
    }

    internal static void hjc()
    {
        // gDabInfoPopNum starts at 2 and gDrmInfoPopNum, in hjd, starts at 1. Both ...Selected
        // fields start at 0.
        gDabInfoPopNum = 2;
    }

    internal static void hjd()
    {
        gDrmInfoPopNum = 1;
    }

    internal static void hje()
    {
        gLoraLinkTOVal = 0;
    }

    internal static void hjf()
    {
        // The four gJumpedFrom flags (EU, US, KR and SKT certi) are each cleared by their own
        // method. None of these methods clears more than one.
        gJumpedFromEuCerti = 0;
    }

    internal static void hjg()
    {
        gJumpedFromUsCerti = 0;
    }

    internal static void hjh()
    {
        gJumpedFromKrCerti = 0;
    }

    internal static void hji()
    {
        gJumpedFromSKTCerti = 0;
    }

    internal static void hjl()
    {
        gSubIpValid = 0;
    }

    internal static void hjm()
    {
        gPerfPowStepResol = 1;
    }

    internal static void hjn()
    {
        port_open = false;
    }

    internal static void hjo()
    {
        gPerfTestedRegion = 0;
    }

    internal static void hjp()
    {
        gDemoPrjFlag = 0;
    }

    internal static void hjx()
    {
        // gBconFreq and gPingFreq match for EU8 (869.525), EU4 (434.665), KR (923.1), AS (923.4),
        // IN (866.55) and KZ (866.7), and both are 0 for US, AU and CN. These are double literals,
        // unlike the float literals of gCH_VERI_FREQ.
        gBconFreq_EU8 = 869.525;
    }

    internal static void hjy()
    {
        gBconFreq_EU4 = 434.665;
    }

    internal static void hjz()
    {
        gBconFreq_US = 0;
    }

    internal static void hka()
    {
        gBconFreq_AU = 0;
    }

    internal static void hkb()
    {
        gBconFreq_CN = 0;
    }

    internal static void hkc()
    {
        gBconFreq_KR = 923.1;
    }

    internal static void hkd()
    {
        gBconFreq_AS = 923.4;
    }

    internal static void hke()
    {
        gBconFreq_IN = 866.55;
    }

    internal static void hkf()
    {
        gBconFreq_RU = 869.1;
    }

    internal static void hkg()
    {
        gBconFreq_KZ = 866.7;
    }

    internal static void hkh()
    {
        gPingFreq_EU8 = 869.525;
    }

    internal static void hki()
    {
        gPingFreq_EU4 = 434.665;
    }

    internal static void hkj()
    {
        gPingFreq_US = 0;
    }

    internal static void hkk()
    {
        gPingFreq_AU = 0;
    }

    internal static void hkl()
    {
        gPingFreq_CN = 0;
    }

    internal static void hkm()
    {
        gPingFreq_KR = 923.1;
    }

    internal static void hkn()
    {
        gPingFreq_AS = 923.4;
    }

    internal static void hko()
    {
        gPingFreq_IN = 866.55;
    }

    internal static void hkp()
    {
        // gPingFreq_RU is 868.9, 0.2 below the 869.1 that hkf gives gBconFreq_RU. RU is the one
        // region where the two starting values differ.
        gPingFreq_RU = 868.9;
    }

    internal static void hkq()
    {
        gPingFreq_KZ = 866.7;
    }

    internal static void hlw()
    {
        gGwtNrtUsSbIndex = 0;
    }

    internal static void hmy()
    {
        // gProtAsChMode and gProtCnChPlan are separate from gAsChMd and gCnChPlan, which hcm and
        // hcn reset. Clearing one pair does not clear the other.
        gProtAsChMode = 0;
    }

    internal static void hmz()
    {
        gProtCnChPlan = 0;
    }

    internal static void hna()
    {
        // hna to hny reset the gMfg radio settings. The same numbers (tx_pow −10, freq 900,
        // pkt_num 50, pl_sz 16, pre_sz 8, tx_intv 0.05, fsk values 50, 50 and 3) are written again
        // for gNst_Sg, gNst_Sa and each _back copy. Changing one default leaves the other copies
        // at the old number.
        gMfg_Rx_AGC = 0;
    }

    internal static void hnb()
    {
        gMfg_tx_pow = -10;
    }

    internal static void hnc()
    {
        gMfg_freq = 900;
    }

    internal static void hnd()
    {
        gMfg_ploss = 0;
    }

    internal static void hne()
    {
        gMfg_rx_g = 1;
    }

    internal static void hnf()
    {
        gMfg_rx_gain_warn_to = 60;
    }

    internal static void hng()
    {
        gMfg_sig_mode = 0;
    }

    internal static void hnh()
    {
        gMfg_network = 0;
    }

    internal static void hni()
    {
        gMfg_sf = 0;
    }

    internal static void hnj()
    {
        gMfg_bw = 0;
    }

    internal static void hnk()
    {
        gMfg_cr = 0;
    }

    internal static void hnl()
    {
        gMfg_tx_pol = 0;
    }

    internal static void hnm()
    {
        gMfg_rx_pol = 0;
    }

    internal static void hnn()
    {
        // gMfg_tout takes the float literal 1F, while gMfg_tout_back and the gNst tout fields take
        // the int literal 1. Each holds the number 1.
        gMfg_tout = 1F;
    }

    internal static void hno()
    {
        gMfg_fsk_fm_dev = 50;
    }

    internal static void hnp()
    {
        gMfg_fsk_dr = 50;
    }

    internal static void hnq()
    {
        gMfg_fsk_swd_sz = 3;
    }

    internal static void hnr()
    {
        gMfg_pre_sz = 8;
    }

    internal static void hns()
    {
        gMfg_tx_intv = 0.05;
    }

    internal static void hnt()
    {
        gMfg_pkt_num = 50;
    }

    internal static void hnu()
    {
        gMfg_pl_sz = 16;
    }

    internal static void hnv()
    {
        gMfg_per_cri = 0.1;
    }

    internal static void hnw()
    {
        // gMfg_pow_ucri starts at 14 and gMfg_pow_dcri at −30, 44 apart, with gMfg_per_cri at 0.1.
        // hql, hqm and hqk give the _back copies the same three numbers.
        gMfg_pow_ucri = 14;
    }

    internal static void hnx()
    {
        gMfg_pow_dcri = -30;
    }
    internal static void hny()
    {
        gMfg_to = 5;
    }

    internal static void hnz()
    {
        // hnz to hos reset gNst_Sg with the same radio values as gMfg, including Rx_AGC 0. It sets
        // no criteria or timeout fields like gMfg_per_cri or gMfg_to.
        gNst_Sg_tx_pow = -10;
    }

    internal static void hoa()
    {
        gNst_Sg_freq = 900;
    }

    internal static void hob()
    {
        gNst_Sg_ploss = 0;
    }

    internal static void hoc()
    {
        gNst_Sg_Rx_AGC = 0;
    }

    internal static void hod()
    {
        gNst_Sg_rx_g = 1;
    }

    internal static void hoe()
    {
        gNst_Sg_sig_mode = 0;
    }

    internal static void hof()
    {
        gNst_Sg_network = 0;
    }

    internal static void hog()
    {
        gNst_Sg_sf = 0;
    }

    internal static void hoh()
    {
        gNst_Sg_bw = 0;
    }

    internal static void hoi()
    {
        gNst_Sg_cr = 0;
    }

    internal static void hoj()
    {
        gNst_Sg_tx_pol = 0;
    }

    internal static void hok()
    {
        gNst_Sg_rx_pol = 0;
    }

    internal static void hol()
    {
        gNst_Sg_tout = 1;
    }

    internal static void hom()
    {
        gNst_Sg_fsk_fm_dev = 50;
    }

    internal static void hon()
    {
        gNst_Sg_fsk_dr = 50;
    }

    internal static void hoo()
    {
        gNst_Sg_fsk_swd_sz = 3;
    }

    internal static void hop()
    {
        gNst_Sg_pre_sz = 8;
    }

    internal static void hoq()
    {
        gNst_Sg_tx_intv = 0.05;
    }

    internal static void hor()
    {
        gNst_Sg_pkt_num = 50;
    }

    internal static void hos()
    {
        gNst_Sg_pl_sz = 16;
    }

    internal static void hot()
    {
        gNst_Sa_tx_pow = -10;
    }

    internal static void hou()
    {
        gNst_Sa_freq = 900;
    }

    internal static void hov()
    {
        gNst_Sa_ploss = 0;
    }

    internal static void how()
    {
        gNst_Sa_Rx_AGC = 0;
    }

    internal static void hox()
    {
        gNst_Sa_rx_g = 1;
    }

    internal static void hoy()
    {
        gNst_Sa_sig_mode = 0;
    }

    internal static void hoz()
    {
        gNst_Sa_network = 0;
    }

    internal static void hpa()
    {
        gNst_Sa_sf = 0;
    }

    internal static void hpb()
    {
        gNst_Sa_bw = 0;
    }

    internal static void hpc()
    {
        gNst_Sa_cr = 0;
    }

    internal static void hpd()
    {
        gNst_Sa_tx_pol = 0;
    }

    internal static void hpe()
    {
        gNst_Sa_rx_pol = 0;
    }

    internal static void hpf()
    {
        gNst_Sa_tout = 1;
    }

    internal static void hpg()
    {
        // Among these resetters, only the gNst_Sa set has an fcnt_avg_n field, starting at 1. It
        // also gets both gNst_Sa_pre_sz (hpk) and gNst_Sa_pre_size (hpo), two separate fields each
        // set to 8.
        gNst_Sa_fcnt_avg_n = 1;
    }

    internal static void hph()
    {
        gNst_Sa_fsk_fm_dev = 50;
    }

    internal static void hpi()
    {
        gNst_Sa_fsk_dr = 50;
    }

    internal static void hpj()
    {
        gNst_Sa_fsk_swd_sz = 3;
    }

    internal static void hpk()
    {
        gNst_Sa_pre_sz = 8;
    }

    internal static void hpl()
    {
        gNst_Sa_tx_intv = 0.05;
    }

    internal static void hpm()
    {
        gNst_Sa_pkt_num = 50;
    }

    internal static void hpn()
    {
        gNst_Sa_pl_sz = 16;
    }

    internal static void hpo()
    {
        gNst_Sa_pre_size = 8;
    }

    internal static void hpp()
    {
        // hpp to hsb give each _back field the same value as its live field, so right after both
        // resets a live value equals its copy. Some names differ: gMfg_rx_g_warn_to_back gets 60
        // like gMfg_rx_gain_warn_to, and the fsk_sword_sz_back fields get 3 like fsk_swd_sz.
        gMfg_Rx_AGC_back = 0;
    }

    internal static void hpq()
    {
        gMfg_tx_pow_back = -10;
    }

    internal static void hpr()
    {
        gMfg_freq_back = 900;
    }

    internal static void hps()
    {
        gMfg_ploss_back = 0;
    }

    internal static void hpt()
    {
        gMfg_rx_g_back = 1;
    }

    internal static void hpu()
    {
        gMfg_rx_g_warn_to_back = 60;
    }

    internal static void hpv()
    {
        gMfg_sig_mode_back = 0;
    }

    internal static void hpw()
    {
        gMfg_network_back = 0;
    }

    internal static void hpx()
    {
        gMfg_sf_back = 0;
    }

    internal static void hpy()
    {
        gMfg_bw_back = 0;
    }

    internal static void hpz()
    {
        gMfg_cr_back = 0;
    }

    internal static void hqa()
    {
        gMfg_tx_pol_back = 0;
    }

    internal static void hqb()
    {
        gMfg_rx_pol_back = 0;
    }

    internal static void hqc()
    {
        gMfg_tout_back = 1;
    }

    internal static void hqd()
    {
        gMfg_fsk_fm_dev_back = 50;
    }

    internal static void hqe()
    {
        gMfg_fsk_dr_back = 50;
    }

    internal static void hqf()
    {
        gMfg_fsk_sword_sz_back = 3;
    }

    internal static void hqg()
    {
        gMfg_pre_sz_back = 8;
    }

    internal static void hqh()
    {
        gMfg_tx_intv_back = 0.05;
    }

    internal static void hqi()
    {
        gMfg_pkt_num_back = 50;
    }

    internal static void hqj()
    {
        gMfg_pl_sz_back = 16;
    }

    internal static void hqk()
    {
        gMfg_per_cri_back = 0.1;
    }

    internal static void hql()
    {
        gMfg_pow_ucri_back = 14;
    }

    internal static void hqm()
    {
        gMfg_pow_dcri_back = -30;
    }

    internal static void hqn()
    {
        gMfg_to_back = 5;
    }

    internal static void hqo()
    {
        gNst_Sg_tx_pow_back = -10;
    }

    internal static void hqp()
    {
        gNst_Sg_freq_back = 900;
    }

    internal static void hqq()
    {
        gNst_Sg_ploss_back = 0;
    }

    internal static void hqr()
    {
        gNst_Sg_rx_g_back = 1;
    }

    internal static void hqs()
    {
        gNst_Sg_sig_mode_back = 0;
    }

    internal static void hqt()
    {
        gNst_Sg_network_back = 0;
    }

    internal static void hqu()
    {
        gNst_Sg_sf_back = 0;
    }

    internal static void hqv()
    {
        gNst_Sg_bw_back = 0;
    }

    internal static void hqw()
    {
        gNst_Sg_cr_back = 0;
    }

    internal static void hqx()
    {
        gNst_Sg_Fsk_Header_back = 0;
    }

    internal static void hqy()
    {
        gNst_Sg_tx_pol_back = 0;
    }

    internal static void hqz()
    {
        gNst_Sg_rx_pol_back = 0;
    }

    internal static void hra()
    {
        gNst_Sg_tout_back = 1;
    }

    internal static void hrb()
    {
        gNst_Sg_fsk_fm_dev_back = 50;
    }

    internal static void hrc()
    {
        gNst_Sg_fsk_dr_back = 50;
    }

    internal static void hrd()
    {
        gNst_Sg_fsk_sword_sz_back = 3;
    }

    internal static void hre()
    {
        gNst_Sg_pre_sz_back = 8;
    }

    internal static void hrf()
    {
        gNst_Sg_tx_intv_back = 0.05;
    }

    internal static void hrg()
    {
        gNst_Sg_pkt_num_back = 50;
    }

    internal static void hrh()
    {
        gNst_Sg_pl_sz_back = 16;
    }

    internal static void hri()
    {
        gNst_Sa_tx_pow_back = -10;
    }

    internal static void hrj()
    {
        gNst_Sa_freq_back = 900;
    }

    internal static void hrk()
    {
        gNst_Sa_ploss_back = 0;
    }

    internal static void hrl()
    {
        gNst_Sa_rx_g_back = 1;
    }

    internal static void hrm()
    {
        gNst_Sa_sig_mode_back = 0;
    }

    internal static void hrn()
    {
        gNst_Sa_network_back = 0;
    }

    internal static void hro()
    {
        gNst_Sa_sf_back = 0;
    }

    internal static void hrp()
    {
        gNst_Sa_bw_back = 0;
    }

    internal static void hrq()
    {
        gNst_Sa_cr_back = 0;
    }

    internal static void hrr()
    {
        gNst_Sa_tx_pol_back = 0;
    }

    internal static void hrs()
    {
        gNst_Sa_rx_pol_back = 0;
    }

    internal static void hrt()
    {
        gNst_Sa_tout_back = 1;
    }

    internal static void hru()
    {
        gNst_Sa_fcnt_avg_n_back = 1;
    }

    internal static void hrv()
    {
        gNst_Sa_fsk_fm_dev_back = 50;
    }

    internal static void hrw()
    {
        gNst_Sa_fsk_dr_back = 50;
    }

    internal static void hrx()
    {
        gNst_Sa_fsk_sword_sz_back = 3;
    }

    internal static void hry()
    {
        gNst_Sa_pre_sz_back = 8;
    }

    internal static void hrz()
    {
        gNst_Sa_tx_intv_back = 0.05;
    }

    internal static void hsa()
    {
        gNst_Sa_pkt_num_back = 50;
    }

    internal static void hsb()
    {
        gNst_Sa_pl_sz_back = 16;
    }

    internal static void hsc()
    {
        // gPERF_EMU_ERR, gPERF_EMU_CNT and gPERF_EMU_ITR each have their own method. All three
        // must be called to zero the set.
        gPERF_EMU_ERR = 0;
    }

    internal static void hsd()
    {
        gPERF_EMU_CNT = 0;
    }

    internal static void hse()
    {
        gPERF_EMU_ITR = 0;
    }

    internal static void hsi()
    {
        // The six index bounds form three back-to-back spans: RX1 from 0 to 8, RX2 from 8 to 16
        // and POW from 16 to 32. Each span's end equals the next span's start. With exclusive
        // ends, RX1 and RX2 hold 8 slots each (0–7 and 8–15) and POW holds 16 (16–31).
        IDX_STT_OF_RX1 = 0;
    }

    internal static void hsj()
    {
        IDX_END_OF_RX1 = 8;
    }

    internal static void hsk()
    {
        IDX_STT_OF_RX2 = 8;
    }

    internal static void hsl()
    {
        IDX_END_OF_RX2 = 16;
    }

    internal static void hsm()
    {
        IDX_STT_OF_POW = 16;
    }

    internal static void hsn()
    {
        IDX_END_OF_POW = 32;
    }

    internal static void hso()
    {
        // DUT_INI_Ver gets the double literal 1.13, which has no exact binary form. An equality
        // test matches only a value produced from the same literal or parse, not one built by
        // arithmetic.
        DUT_INI_Ver = 1.13;
    }

    internal static void hsp()
    {
        // hsp copies the current value of IDX_END_OF_RX1, not the literal 8, so it yields 8 only
        // if hsj has already run. If called first, it copies the earlier value, and a later hsj
        // does not update IDX_GWT_POW.
        IDX_GWT_POW = IDX_END_OF_RX1;
    }

    internal static void hsq()
    {
        // gPerGraphXleft starts at −140 and gPerGraphXRight, in hsr, at −150, 10 below it.
        // gXPIX_PER, in hss, starts at 10.
        gPerGraphXleft = -140;
    }

    internal static void hsr()
    {
        gPerGraphXRight = -150;
    }

    internal static void hss()
    {
        gXPIX_PER = 10;
    }

    internal static void hst()
    {
        gUpdataing_per_graph = 0;
    }

    internal static void hsu()
    {
        gDoRefrashPer = 0;
    }

    internal static void htd()
    {
        PERF_GW_FREQ_PF = 0;
    }

    internal static void hti()
    {
        // hti to htt zero the done-time and elapsed-time fields for RfCerti, Mfg, PerfPer,
        // PerfNonReg, PerfLbt and Fuota. The Fuota elapsed time is split across two fields with
        // separate resetters.
        gRfCertiDoneTime = 0;
    }

    internal static void htj()
    {
        gMfgDoneTime = 0;
    }

    internal static void htk()
    {
        gPerfPerDoneTime = 0;
    }

    internal static void htl()
    {
        gPerfNonRegDoneTime = 0;
    }

    internal static void htm()
    {
        gPerfLbtDoneTime = 0;
    }

    internal static void htn()
    {
        gFuotaDoneTime = 0;
    }

    internal static void hto()
    {
        gMfgElapsedTime = 0;
    }

    internal static void htp()
    {
        gPerfPerElapsedTime = 0;
    }

    internal static void htq()
    {
        gPerfLbtElapsedTime = 0;
    }

    internal static void htr()
    {
        gPerfNonRegElapsedTime = 0;
    }

    internal static void hts()
    {
        gFuotaCertElapsedTime = 0;
    }

    internal static void htt()
    {
        gFuotaRWCElapsedTime = 0;
    }

    internal static void hwd()
    {
        LORA_PERF_MEASURING_POW_IDX = 0;
    }

    internal static void hzk()
    {
        // The RX1 settings in hzk to hzn and the RX2 settings in hzu to hzx start identical: step
        // 1, 10 powers, target 0.1 and 60 packets. They are separate fields, so resetting RX1
        // leaves RX2 as it was.
        LORA_PERF_RX1_LAST_POW_STEP = 1;
    }

    internal static void hzl()
    {
        LORA_PERF_RX1_LAST_NUM_POW = 10;
    }

    internal static void hzm()
    {
        LORA_PERF_RX1_LAST_TARGET_PER = 0.1;
    }

    internal static void hzn()
    {
        LORA_PERF_RX1_LAST_NUM_PACKET = 60;
    }

    internal static void hzu()
    {
        LORA_PERF_RX2_LAST_POW_STEP = 1;
    }

    internal static void hzv()
    {
        LORA_PERF_RX2_LAST_NUM_POW = 10;
    }

    internal static void hzw()
    {
        LORA_PERF_RX2_LAST_TARGET_PER = 0.1;
    }

    internal static void hzx()
    {
        LORA_PERF_RX2_LAST_NUM_PACKET = 60;
    }
}
