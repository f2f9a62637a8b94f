/*
 * Sets the program's shared static fields to their starting values, starts the Windows Forms UI on
 * its own thread, provides an integer-power helper, and uses Word automation to turn an RTF file
 * into Word or PDF output. Each Init_ method assigns one field of the partial Module1 class and
 * takes no input. Init_InfinityCopy is the only one that reads another of these fields, so it has
 * to run after Init_Infinity. Create_pdf_doc and CreatePdf both open FnameStr.rtf, save it, quit
 * Word, and delete the .rtf only when opening and saving threw nothing. A failed run therefore
 * leaves the source file in place.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Office.Interop.Word;

internal partial class Module1
{
    /// <summary>
    /// Each Init_ method restores one field to a fixed value and does nothing else. Calling one
    /// mid-run resets only that field and leaves its Tested, Testing or _BACKUP partners as they
    /// were.
    /// </summary>
    internal static void Init_gLORA_PERF_MEASURING_PER_IDX() {
        gLORA_PERF_MEASURING_PER_IDX = 0;
    }

    /// <summary>
    /// The three measured-power fields start at -1000, far below the 29 to 30 window set further
    /// down. A value still equal to -1000 shows the field has kept its reset value.
    /// </summary>
    internal static void Init_LORA_PERF_GW_MEASURED_POW_MX() {
        LORA_PERF_GW_MEASURED_POW_MX = -1000;
    }

    internal static void Init_LORA_PERF_GW_MEASURED_POW_AV() {
        LORA_PERF_GW_MEASURED_POW_AV = -1000;
    }

    internal static void Init_LORA_PERF_GW_MEASURED_POW_MN() {
        LORA_PERF_GW_MEASURED_POW_MN = -1000;
    }

    /// <summary>
    /// The testing, backup and tested pairs all start at the same 29 to 30 window, so right after a
    /// full reset the three agree. None of these methods copies one pair into another.
    /// </summary>
    internal static void Init_LORA_PERF_GW_TESTING_POW_CRI_MIN() {
        LORA_PERF_GW_TESTING_POW_CRI_MIN = 29;
    }

    internal static void Init_LORA_PERF_GW_TESTING_POW_CRI_MAX() {
        LORA_PERF_GW_TESTING_POW_CRI_MAX = 30;
    }

    internal static void Init_LORA_PERF_GW_POW_CRI_MIN_BACKUP() {
        LORA_PERF_GW_POW_CRI_MIN_BACKUP = 29;
    }

    internal static void Init_LORA_PERF_GW_POW_CRI_MAX_BACKUP() {
        LORA_PERF_GW_POW_CRI_MAX_BACKUP = 30;
    }

    internal static void Init_LORA_PERF_GW_TESTED_POW_CRI_MIN() {
        LORA_PERF_GW_TESTED_POW_CRI_MIN = 29;
    }

    internal static void Init_LORA_PERF_GW_TESTED_POW_CRI_MAX() {
        LORA_PERF_GW_TESTED_POW_CRI_MAX = 30;
    }

    internal static void Init_LORA_PERF_GW_LAST_POW_STEP() {
        LORA_PERF_GW_LAST_POW_STEP = 1;
    }

    internal static void Init_LORA_PERF_GW_LAST_NUM_POW() {
        LORA_PERF_GW_LAST_NUM_POW = 10;
    }

    /// <summary>
    /// The target 0.1 is a fraction; against the 60 packets set next it amounts to 6 packets.
    /// </summary>
    internal static void Init_LORA_PERF_GW_LAST_TARGET_PER() {
        LORA_PERF_GW_LAST_TARGET_PER = 0.1;
    }

    internal static void Init_LORA_PERF_GW_LAST_NUM_PACKET() {
        LORA_PERF_GW_LAST_NUM_PACKET = 60;
    }

    internal static void Init_LORA_PERF_GW_MEASURING_PER_IDX() {
        LORA_PERF_GW_MEASURING_PER_IDX = 0;
    }

    internal static void Init_gLORA_PERF_GW_REGION() {
        gLORA_PERF_GW_REGION = 0;
    }

    internal static void Init_gLORA_PERF_ED_REGION() {
        gLORA_PERF_ED_REGION = 0;
    }

    internal static void Init_gLORA_PERF_DUT_TYPE() {
        gLORA_PERF_DUT_TYPE = 0;
    }

    /// <summary>
    /// This group and the Sk, Kr, Eu, Us, In, All and Fuota groups further down set their node and
    /// index fields, selection and testing counts and done times to 0. The groups differ slightly:
    /// the Sk group, for example, has no Sub_idx and adds gSkParamChanging_Flag.
    /// </summary>
    internal static void Init_gAsCerti_NodeLevel() {
        gAsCerti_NodeLevel = 0;
    }

    internal static void Init_gAsCerti_Title_idx() {
        gAsCerti_Title_idx = 0;
    }

    internal static void Init_gAsCerti_NodeIndex() {
        gAsCerti_NodeIndex = 0;
    }

    internal static void Init_gAsCerti_Sub_idx() {
        gAsCerti_Sub_idx = 0;
    }

    internal static void Init_gAsCertiSelCnt() {
        gAsCertiSelCnt = 0;
    }

    internal static void Init_gAsCertiTestingCnt() {
        gAsCertiTestingCnt = 0;
    }

    /// <summary>
    /// Only the first of the four channel-mode offsets starts at 0. The other three start at the
    /// negative constants shown, so resetting them is not the same as clearing them.
    /// </summary>
    internal static void Init_gAsChMode_Ofs_1() {
        gAsChMode_Ofs_1 = 0;
    }

    internal static void Init_gAsChMode_Ofs_2() {
        gAsChMode_Ofs_2 = -1.8;
    }

    internal static void Init_gAsChMode_Ofs_3() {
        gAsChMode_Ofs_3 = -6.6;
    }

    internal static void Init_gAsChMode_Ofs_4() {
        gAsChMode_Ofs_4 = -5.9;
    }

    internal static void Init_gAsTestDoneTime() {
        gAsTestDoneTime = 0;
    }

    /// <summary>
    /// The RX12 triple starts at power -30, target 0.05 and 60 packets; 0.05 of 60 is 3 packets.
    /// The Kr, Eu, Us and In groups repeat this triple with the same numbers.
    /// </summary>
    internal static void Init_AS_CERTI_RX12_TARGET_POW() {
        AS_CERTI_RX12_TARGET_POW = -30;
    }

    internal static void Init_AS_CERTI_RX12_TARGET_PER() {
        AS_CERTI_RX12_TARGET_PER = 0.05;
    }

    internal static void Init_AS_CERTI_RX12_PACKET_NUM() {
        AS_CERTI_RX12_PACKET_NUM = 60;
    }

    /// <summary>
    /// Each _BACKUP field starts equal to its working field, so comparing a working value with its
    /// backup finds no difference right after a reset.
    /// </summary>
    internal static void Init_AS_CERTI_RX12_TARGET_POW_BACKUP() {
        AS_CERTI_RX12_TARGET_POW_BACKUP = -30;
    }

    internal static void Init_AS_CERTI_RX12_TARGET_PER_BACKUP() {
        AS_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
    }

    internal static void Init_AS_CERTI_RX12_PACKET_NUM_BACKUP() {
        AS_CERTI_RX12_PACKET_NUM_BACKUP = 60;
    }

    internal static void Init_gSktCerti_NodeLevel() {
        gSktCerti_NodeLevel = 0;
    }

    internal static void Init_gSkCerti_Title_idx() {
        gSkCerti_Title_idx = 0;
    }

    internal static void Init_gSkCerti_NodeIndex() {
        gSkCerti_NodeIndex = 0;
    }

    internal static void Init_gSkCertiSelCnt() {
        gSkCertiSelCnt = 0;
    }

    internal static void Init_gSkCertiTestingCnt() {
        gSkCertiTestingCnt = 0;
    }

    internal static void Init_gSkTestDoneTime() {
        gSkTestDoneTime = 0;
    }

    internal static void Init_gSkParamChanging_Flag() {
        gSkParamChanging_Flag = 0;
    }

    /// <summary>
    /// The 17 and 18 items use a target of 0.1 over 100 packets, which is 10 packets. Their backup
    /// fields start with the same pair.
    /// </summary>
    internal static void Init_SK_CERTI_17_TARGET_PER() {
        SK_CERTI_17_TARGET_PER = 0.1;
    }

    internal static void Init_SK_CERTI_17_PACKET_NUM() {
        SK_CERTI_17_PACKET_NUM = 100;
    }

    internal static void Init_SK_CERTI_18_TARGET_PER() {
        SK_CERTI_18_TARGET_PER = 0.1;
    }

    internal static void Init_SK_CERTI_18_PACKET_NUM() {
        SK_CERTI_18_PACKET_NUM = 100;
    }

    internal static void Init_SK_CERTI_17_TARGET_PER_BACKUP() {
        SK_CERTI_17_TARGET_PER_BACKUP = 0.1;
    }

    internal static void Init_SK_CERTI_17_PACKET_NUM_BACKUP() {
        SK_CERTI_17_PACKET_NUM_BACKUP = 100;
    }

    internal static void Init_SKT_CERTI_18_TARGET_PER_BACKUP() {
        SKT_CERTI_18_TARGET_PER_BACKUP = 0.1;
    }

    internal static void Init_SK_CERTI_18_PACKET_NUM_BACKUP() {
        SK_CERTI_18_PACKET_NUM_BACKUP = 100;
    }

    internal static void Init_gKrCerti_NodeLevel() {
        gKrCerti_NodeLevel = 0;
    }

    internal static void Init_gKrCerti_Title_idx() {
        gKrCerti_Title_idx = 0;
    }

    internal static void Init_gKrCerti_NodeIndex() {
        gKrCerti_NodeIndex = 0;
    }

    internal static void Init_gKrCerti_Sub_idx() {
        gKrCerti_Sub_idx = 0;
    }

    internal static void Init_gKrCertiSelCnt() {
        gKrCertiSelCnt = 0;
    }

    internal static void Init_gKrCertiTestingCnt() {
        gKrCertiTestingCnt = 0;
    }

    internal static void Init_gKrTestDoneTime() {
        gKrTestDoneTime = 0;
    }

    internal static void Init_KR_CERTI_RX12_TARGET_POW() {
        KR_CERTI_RX12_TARGET_POW = -30;
    }

    internal static void Init_KR_CERTI_RX12_TARGET_PER() {
        KR_CERTI_RX12_TARGET_PER = 0.05;
    }

    internal static void Init_KR_CERTI_RX12_PACKET_NUM() {
        KR_CERTI_RX12_PACKET_NUM = 60;
    }

    internal static void Init_KR_CERTI_RX12_TARGET_POW_BACKUP() {
        KR_CERTI_RX12_TARGET_POW_BACKUP = -30;
    }

    internal static void Init_KR_CERTI_RX12_TARGET_PER_BACKUP() {
        KR_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
    }

    internal static void Init_KR_CERTI_RX12_PACKET_NUM_BACKUP() {
        KR_CERTI_RX12_PACKET_NUM_BACKUP = 60;
    }

    /// <summary>
    /// The Eu, In and All groups each have a CheckChanging field beside their tree fields, and each
    /// is reset to 0 here.
    /// </summary>
    internal static void Init_gEuCertCheckChanging() {
        gEuCertCheckChanging = 0;
    }

    internal static void Init_gEuCerti_NodeLevel() {
        gEuCerti_NodeLevel = 0;
    }

    internal static void Init_gEuCerti_Title_idx() {
        gEuCerti_Title_idx = 0;
    }

    internal static void Init_gEuCerti_NodeIndex() {
        gEuCerti_NodeIndex = 0;
    }

    internal static void Init_gEuCerti_Sub_idx() {
        gEuCerti_Sub_idx = 0;
    }

    internal static void Init_gEuCertiSelCnt() {
        gEuCertiSelCnt = 0;
    }

    internal static void Init_gEuCertiTestingCnt() {
        gEuCertiTestingCnt = 0;
    }

    internal static void Init_gEuTestDoneTime() {
        gEuTestDoneTime = 0;
    }

    internal static void Init_EU_CERTI_RX12_TARGET_POW() {
        EU_CERTI_RX12_TARGET_POW = -30;
    }

    internal static void Init_EU_CERTI_RX12_TARGET_PER() {
        EU_CERTI_RX12_TARGET_PER = 0.05;
    }

    internal static void Init_EU_CERTI_RX12_PACKET_NUM() {
        EU_CERTI_RX12_PACKET_NUM = 60;
    }

    internal static void Init_EU_CERTI_RX12_TARGET_POW_BACKUP() {
        EU_CERTI_RX12_TARGET_POW_BACKUP = -30;
    }

    internal static void Init_EU_CERTI_RX12_TARGET_PER_BACKUP() {
        EU_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
    }

    internal static void Init_EU_CERTI_RX12_PACKET_NUM_BACKUP() {
        EU_CERTI_RX12_PACKET_NUM_BACKUP = 60;
    }

    internal static void Init_gUsCerti_NodeLevel() {
        gUsCerti_NodeLevel = 0;
    }

    internal static void Init_gUsCerti_Title_idx() {
        gUsCerti_Title_idx = 0;
    }

    internal static void Init_gUsCerti_NodeIndex() {
        gUsCerti_NodeIndex = 0;
    }

    internal static void Init_gUsCerti_Sub_idx() {
        gUsCerti_Sub_idx = 0;
    }

    internal static void Init_gUsCertiSelCnt() {
        gUsCertiSelCnt = 0;
    }

    internal static void Init_gUsCertiTestingCnt() {
        gUsCertiTestingCnt = 0;
    }

    internal static void Init_gUsTestDoneTime() {
        gUsTestDoneTime = 0;
    }

    /// <summary>
    /// The US group adds timing and RX2 settings that are not found in the other regions: delays of
    /// 2, RX1 offset 1, RX2 data rate 0 and frequency index 1. Each has a _BACKUP twin starting at
    /// the same number.
    /// </summary>
    internal static void Init_US_CERTI_02_04_RCV_DELAY() {
        US_CERTI_02_04_RCV_DELAY = 2;
    }

    internal static void Init_US_CERTI_07_01_RX1_DR_OFS() {
        US_CERTI_07_01_RX1_DR_OFS = 1;
    }

    internal static void Init_US_CERTI_07_01_RX2_DR() {
        US_CERTI_07_01_RX2_DR = 0;
    }

    internal static void Init_US_CERTI_07_01_RX2_FRQ_IDX() {
        US_CERTI_07_01_RX2_FRQ_IDX = 1;
    }

    internal static void Init_US_CERTI_08_01_RCV_DELAY() {
        US_CERTI_08_01_RCV_DELAY = 2;
    }

    internal static void Init_US_CERTI_02_04_RCV_DELAY_BACKUP() {
        US_CERTI_02_04_RCV_DELAY_BACKUP = 2;
    }

    internal static void Init_US_CERTI_07_01_RX1_DR_OFS_BACKUP() {
        US_CERTI_07_01_RX1_DR_OFS_BACKUP = 1;
    }

    internal static void Init_US_CERTI_07_01_RX2_DR_BACKUP() {
        US_CERTI_07_01_RX2_DR_BACKUP = 0;
    }

    internal static void Init_US_CERTI_07_01_RX2_FRQ_IDX_BACKUP() {
        US_CERTI_07_01_RX2_FRQ_IDX_BACKUP = 1;
    }

    internal static void Init_US_CERTI_08_01_RCV_DELAY_BACKUP() {
        US_CERTI_08_01_RCV_DELAY_BACKUP = 2;
    }

    internal static void Init_US_CERTI_RX12_TARGET_PER() {
        US_CERTI_RX12_TARGET_PER = 0.05;
    }

    internal static void Init_US_CERTI_RX12_TARGET_POW() {
        US_CERTI_RX12_TARGET_POW = -30;
    }

    internal static void Init_US_CERTI_RX12_PACKET_NUM() {
        US_CERTI_RX12_PACKET_NUM = 60;
    }

    internal static void Init_US_CERTI_RX12_TARGET_PER_BACKUP() {
        US_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
    }

    internal static void Init_US_CERTI_RX12_TARGET_POW_BACKUP() {
        US_CERTI_RX12_TARGET_POW_BACKUP = -30;
    }

    internal static void Init_US_CERTI_RX12_PACKET_NUM_BACKUP() {
        US_CERTI_RX12_PACKET_NUM_BACKUP = 60;
    }

    internal static void Init_gInCertCheckChanging() {
        gInCertCheckChanging = 0;
    }

    internal static void Init_gInCerti_NodeLevel() {
        gInCerti_NodeLevel = 0;
    }

    internal static void Init_gInCerti_Title_idx() {
        gInCerti_Title_idx = 0;
    }

    internal static void Init_gInCerti_NodeIndex() {
        gInCerti_NodeIndex = 0;
    }

    internal static void Init_gInCerti_Sub_idx() {
        gInCerti_Sub_idx = 0;
    }

    internal static void Init_gInCertiSelCnt() {
        gInCertiSelCnt = 0;
    }

    internal static void Init_gInCertiTestingCnt() {
        gInCertiTestingCnt = 0;
    }

    internal static void Init_gInTestDoneTime() {
        gInTestDoneTime = 0;
    }

    internal static void Init_IN_CERTI_RX12_TARGET_POW() {
        IN_CERTI_RX12_TARGET_POW = -30;
    }

    internal static void Init_IN_CERTI_RX12_TARGET_PER() {
        IN_CERTI_RX12_TARGET_PER = 0.05;
    }

    internal static void Init_IN_CERTI_RX12_PACKET_NUM() {
        IN_CERTI_RX12_PACKET_NUM = 60;
    }

    internal static void Init_IN_CERTI_RX12_TARGET_POW_BACKUP() {
        IN_CERTI_RX12_TARGET_POW_BACKUP = -30;
    }

    internal static void Init_IN_CERTI_RX12_TARGET_PER_BACKUP() {
        IN_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
    }

    internal static void Init_IN_CERTI_RX12_PACKET_NUM_BACKUP() {
        IN_CERTI_RX12_PACKET_NUM_BACKUP = 60;
    }

    /// <summary>
    /// All six path-loss fields start at 0, unlike the CW-inf target below, which starts at 0.2.
    /// </summary>
    internal static void Init_gGwRssiPathloss() {
        gGwRssiPathloss = 0;
    }

    internal static void Init_gGwSensPathloss() {
        gGwSensPathloss = 0;
    }

    internal static void Init_gGwTxtablePathloss() {
        gGwTxtablePathloss = 0;
    }

    internal static void Init_gGwFofsPathloss() {
        gGwFofsPathloss = 0;
    }

    internal static void Init_gGwCwPathloss() {
        gGwCwPathloss = 0;
    }

    internal static void Init_gGwCwInfPathloss() {
        gGwCwInfPathloss = 0;
    }

    internal static void Init_gGwCwInfTestedTargetPer() {
        gGwCwInfTestedTargetPer = 0.2;
    }

    internal static void Init_gGwCwInfTestingTargetPer() {
        gGwCwInfTestingTargetPer = 0.2;
    }

    /// <summary>
    /// The Tx-power sweep starts at 13 with step 1 and 8 points. Stepping up from the start, the
    /// last point would be 13 + (8 - 1) × 1 = 20. The fields are float, so the literals are cast.
    /// </summary>
    internal static void Init_gGwTxpowTestedPstart() {
        gGwTxpowTestedPstart = (float)(13);
    }

    internal static void Init_gGwTxpowTestedPstep() {
        gGwTxpowTestedPstep = (float)(1);
    }

    internal static void Init_gGwTxpowTestedPNums() {
        gGwTxpowTestedPNums = (float)(8);
    }

    /// <summary>
    /// Packet counts and payload sizes for every test kind start at 0, in both the Tested and the
    /// Testing variants.
    /// </summary>
    internal static void Init_gGwTxpowTestedPkt() {
        gGwTxpowTestedPkt = 0;
    }

    internal static void Init_gGwRssiTestedPkt() {
        gGwRssiTestedPkt = 0;
    }

    internal static void Init_gGwPERTestedPkt() {
        gGwPERTestedPkt = 0;
    }

    internal static void Init_gGwSENSTestedPkt() {
        gGwSENSTestedPkt = 0;
    }

    internal static void Init_gGwCwTestedPkt() {
        gGwCwTestedPkt = 0;
    }

    internal static void Init_gGwFofsTestedPkt() {
        gGwFofsTestedPkt = 0;
    }

    internal static void Init_gGwAdjTestedPkt() {
        gGwAdjTestedPkt = 0;
    }

    internal static void Init_gGwTxpowTestingPkt() {
        gGwTxpowTestingPkt = 0;
    }

    internal static void Init_gGwRssiTestingPkt() {
        gGwRssiTestingPkt = 0;
    }

    internal static void Init_gGwPERTestingPkt() {
        gGwPERTestingPkt = 0;
    }

    internal static void Init_gGwSENSTestingPkt() {
        gGwSENSTestingPkt = 0;
    }

    internal static void Init_gGwCwTestingPkt() {
        gGwCwTestingPkt = 0;
    }

    internal static void Init_gGwFofsTestingPkt() {
        gGwFofsTestingPkt = 0;
    }

    internal static void Init_gGwAdjTestingPkt() {
        gGwAdjTestingPkt = 0;
    }

    internal static void Init_gGwTxpowTestedPlSize() {
        gGwTxpowTestedPlSize = 0;
    }

    internal static void Init_gGwRssiTestedPlSize() {
        gGwRssiTestedPlSize = 0;
    }

    internal static void Init_gGwPERTestedPlSize() {
        gGwPERTestedPlSize = 0;
    }

    internal static void Init_gGwSENSTestedPlSize() {
        gGwSENSTestedPlSize = 0;
    }

    internal static void Init_gGwCwTestedPlSize() {
        gGwCwTestedPlSize = 0;
    }

    internal static void Init_gGwAdjTestedPlSize() {
        gGwAdjTestedPlSize = 0;
    }

    internal static void Init_gGwFofsTestedPlSize() {
        gGwFofsTestedPlSize = 0;
    }

    internal static void Init_gGwTxpowTestingPlSize() {
        gGwTxpowTestingPlSize = 0;
    }

    internal static void Init_gGwRssiTestingPlSize() {
        gGwRssiTestingPlSize = 0;
    }

    internal static void Init_gGwPERTestingPlSize() {
        gGwPERTestingPlSize = 0;
    }

    internal static void Init_gGwSENSTestingPlSize() {
        gGwSENSTestingPlSize = 0;
    }

    internal static void Init_gGwCwTestingPlSize() {
        gGwCwTestingPlSize = 0;
    }

    internal static void Init_gGwAdjTestingPlSize() {
        gGwAdjTestingPlSize = 0;
    }

    internal static void Init_gGwFofsTestingPlSize() {
        gGwFofsTestingPlSize = 0;
    }

    /// <summary>
    /// The RSSI and SNR bounds start inverted: minimum 10000, maximum -10000. A running minimum or
    /// maximum compared against them is replaced by the first reading that lies between those
    /// bounds. The averages start at 0.
    /// </summary>
    internal static void Init_gRssiMinLin() {
        gRssiMinLin = (float)(10000);
    }

    internal static void Init_gRssiMaxLin() {
        gRssiMaxLin = (float)(-10000);
    }

    internal static void Init_gRssiAvgLin() {
        gRssiAvgLin = (float)(0);
    }

    internal static void Init_gSnrMinLin() {
        gSnrMinLin = (float)(10000);
    }

    internal static void Init_gSnrMaxLin() {
        gSnrMaxLin = (float)(-10000);
    }

    internal static void Init_gSnrAvgLin() {
        gSnrAvgLin = (float)(0);
    }

    internal static void Init_gNum_cw_inf_fofs() {
        gNum_cw_inf_fofs = 33;
    }

    internal static void Init_gAllCertCheckChanging() {
        gAllCertCheckChanging = 0;
    }

    internal static void Init_gAllCerti_NodeLevel() {
        gAllCerti_NodeLevel = 0;
    }

    internal static void Init_gAllCerti_Title_idx() {
        gAllCerti_Title_idx = 0;
    }

    internal static void Init_gAllCerti_NodeIndex() {
        gAllCerti_NodeIndex = 0;
    }

    internal static void Init_gAllCerti_Sub_idx() {
        gAllCerti_Sub_idx = 0;
    }

    internal static void Init_gAllCertiSelCnt() {
        gAllCertiSelCnt = 0;
    }

    internal static void Init_gAllCertiTestingCnt() {
        gAllCertiTestingCnt = 0;
    }

    internal static void Init_gAllTestDoneTime() {
        gAllTestDoneTime = 0;
    }

    internal static void Init_gFuotaCerti_NodeLevel() {
        gFuotaCerti_NodeLevel = 0;
    }

    internal static void Init_gFuotaCerti_Title_idx() {
        gFuotaCerti_Title_idx = 0;
    }

    internal static void Init_gFuotaCerti_NodeIndex() {
        gFuotaCerti_NodeIndex = 0;
    }

    internal static void Init_gFuotaCerti_Sub_idx() {
        gFuotaCerti_Sub_idx = 0;
    }

    internal static void Init_gFuotaCertiSelCnt() {
        gFuotaCertiSelCnt = 0;
    }

    internal static void Init_gFuotaCertiTestingCnt() {
        gFuotaCertiTestingCnt = 0;
    }

    internal static void Init_gFuotaRwciTestingCnt() {
        gFuotaRwciTestingCnt = 0;
    }

    internal static void Init_gFuotaTestDoneTime() {
        gFuotaTestDoneTime = 0;
    }

    /// <summary>
    /// All nine FUOTA check flags start false, so no FUOTA item is marked after a reset.
    /// </summary>
    internal static void Init_CERTI_FUOTA_01_01_CK() {
        CERTI_FUOTA_01_01_CK = false;
    }

    internal static void Init_CERTI_FUOTA_01_02_CK() {
        CERTI_FUOTA_01_02_CK = false;
    }

    internal static void Init_CERTI_FUOTA_02_01_CK() {
        CERTI_FUOTA_02_01_CK = false;
    }

    internal static void Init_CERTI_FUOTA_02_02_CK() {
        CERTI_FUOTA_02_02_CK = false;
    }

    internal static void Init_CERTI_FUOTA_02_03_CK() {
        CERTI_FUOTA_02_03_CK = false;
    }

    internal static void Init_CERTI_FUOTA_03_01_CK() {
        CERTI_FUOTA_03_01_CK = false;
    }

    internal static void Init_CERTI_FUOTA_03_02_CK() {
        CERTI_FUOTA_03_02_CK = false;
    }

    internal static void Init_CERTI_FUOTA_04_01_CK() {
        CERTI_FUOTA_04_01_CK = false;
    }

    internal static void Init_CERTI_FUOTA_05_01_CK() {
        CERTI_FUOTA_05_01_CK = false;
    }

    internal static void Init_RWC_FUOTA_ITEM_TEST_TIME() {
        RWC_FUOTA_ITEM_TEST_TIME = 0;
    }

    internal static void Init_RWC_FUOTA_ITEM_TESTED_TIME() {
        RWC_FUOTA_ITEM_TESTED_TIME = 0;
    }

    internal static void Init_RWC_FUOTA_TEST_ITEM() {
        RWC_FUOTA_TEST_ITEM = 0;
    }

    internal static void Init_RWC_FUOTA_TESTED_ITEM() {
        RWC_FUOTA_TESTED_ITEM = 0;
    }

    /// <summary>
    /// Fotc, Fotr and the Fotc _bk copy are set field by field in three runs. Fragment size starts
    /// at 48 and count at 16; their product is 768. The 4.2e+07 literals are 42,000,000.
    /// </summary>
    internal static void Init_gFotc_FrgSs() {
        gFotc_FrgSs = 0;
    }

    internal static void Init_gFotc_FwVer() {
        gFotc_FwVer = 0;
    }

    internal static void Init_gFotc_FrgIdx() {
        gFotc_FrgIdx = 0;
    }

    internal static void Init_gFotc_FrgSz() {
        gFotc_FrgSz = 48;
    }

    internal static void Init_gFotc_FrgAlg() {
        gFotc_FrgAlg = 0;
    }

    internal static void Init_gFotc_FrgNb() {
        gFotc_FrgNb = 16;
    }

    internal static void Init_gFotc_FrgPad() {
        gFotc_FrgPad = 0;
    }

    internal static void Init_gFotc_McGrp() {
        gFotc_McGrp = 0;
    }

    internal static void Init_gFotc_McFrq() {
        gFotc_McFrq = 868.1;
    }

    internal static void Init_gFotc_McDr() {
        gFotc_McDr = 0;
    }

    internal static void Init_gFotc_McIntv() {
        gFotc_McIntv = 0.5;
    }

    internal static void Init_gFotc_FrgDes() {
        gFotc_FrgDes = 4.2e+07;
    }

    internal static void Init_gFotc_McAdr() {
        gFotc_McAdr = 4.2e+07;
    }

    internal static void Init_gFotr_FrgSs() {
        gFotr_FrgSs = 0;
    }

    internal static void Init_gFotr_FwVer() {
        gFotr_FwVer = 0;
    }

    internal static void Init_gFotr_FrgIdx() {
        gFotr_FrgIdx = 0;
    }

    internal static void Init_gFotr_FrgSz() {
        gFotr_FrgSz = 48;
    }

    internal static void Init_gFotr_FrgAlg() {
        gFotr_FrgAlg = 0;
    }

    internal static void Init_gFotr_FrgNb() {
        gFotr_FrgNb = 16;
    }

    internal static void Init_gFotr_FrgPad() {
        gFotr_FrgPad = 0;
    }

    internal static void Init_gFotr_McGrp() {
        gFotr_McGrp = 0;
    }

    internal static void Init_gFotr_McFrq() {
        gFotr_McFrq = 868.1;
    }

    internal static void Init_gFotr_McDr() {
        gFotr_McDr = 0;
    }

    internal static void Init_gFotr_McIntv() {
        gFotr_McIntv = 0.5;
    }

    internal static void Init_gFotr_FrgDes() {
        gFotr_FrgDes = 4.2e+07;
    }

    internal static void Init_gFotr_McAdr() {
        gFotr_McAdr = 4.2e+07;
    }

    internal static void Init_gFotc_FrgSs_bk() {
        gFotc_FrgSs_bk = 0;
    }

    internal static void Init_gFotc_FwVer_bk() {
        gFotc_FwVer_bk = 0;
    }

    internal static void Init_gFotc_FrgIdx_bk() {
        gFotc_FrgIdx_bk = 0;
    }

    internal static void Init_gFotc_FrgSz_bk() {
        gFotc_FrgSz_bk = 48;
    }

    internal static void Init_gFotc_FrgAlg_bk() {
        gFotc_FrgAlg_bk = 0;
    }

    internal static void Init_gFotc_FrgNb_bk() {
        gFotc_FrgNb_bk = 16;
    }

    internal static void Init_gFotc_FrgPad_bk() {
        gFotc_FrgPad_bk = 0;
    }

    internal static void Init_gFotc_McGrp_bk() {
        gFotc_McGrp_bk = 0;
    }

    internal static void Init_gFotc_McFrq_bk() {
        gFotc_McFrq_bk = 868;
    }

    internal static void Init_gFotc_McDr_bk() {
        gFotc_McDr_bk = 0;
    }

    internal static void Init_gFotc_McIntv_bk() {
        gFotc_McIntv_bk = 0.5;
    }

    internal static void Init_gFotc_FrgDes_bk() {
        gFotc_FrgDes_bk = 4.2e+07;
    }

    internal static void Init_gFotc_McAdr_bk() {
        gFotc_McAdr_bk = 4.2e+07;
    }

    /// <summary>
    /// The run mode and connection state start as the enum constants shown, so the state reads as
    /// not connected until other code changes it.
    /// </summary>
    internal static void Init_gRunStat() {
        gRunStat = _run_mode_t.MODE_RWC_AIR_LORA;
    }

    internal static void Init_gConnectStat() {
        gConnectStat = _rwc_con_stat_t.RWC_DEV_NOT_CONNECTED;
    }

    internal static unsafe void Init_hPort() {
        hPort = -1;
    }

    /// <summary>
    /// Runs the UI message loop on the calling thread until Form1 closes. EnableVisualStyles and
    /// SetCompatibleTextRenderingDefault must come before any window exists.
    /// SetCompatibleTextRenderingDefault throws InvalidOperationException if a window has already
    /// been created.
    /// </summary>
    internal static void StartNewStaThread()
    {
        System.Windows.Forms.Application.EnableVisualStyles();
        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
        System.Windows.Forms.Application.Run(new LoRa.Form1());
        return;
    }

    /// <summary>
    /// Returns 0 right after starting the UI thread and does not wait for it. A thread built with
    /// new Thread is a foreground thread by default, so the process stays alive until Form1's loop
    /// ends.
    /// </summary>
    internal static int main(string[] args)
    {
        int wzReturn = 0;
        Thread FormThread = null;


        FormThread = new Thread(StartNewStaThread);
        // The apartment state has to be set before Start, because it cannot change once the thread
        // runs. Windows Forms and the Word COM calls below expect an STA thread.
        FormThread.ApartmentState = ApartmentState.STA;
        FormThread.Start();

        wzReturn = 0;
        return wzReturn;
    }

    /// <summary>
    /// Computes _X to the power _Y by squaring. It walks the bits of |_Y| from lowest to highest,
    /// multiplies Z by the current square on each set bit, then squares _X. Trace PowInt(3, 5): i =
    /// 101b gives Z = 3 and _X = 9; the next bit is 0, so _X becomes 81; the top bit gives Z = 243.
    /// _Y = 0 returns 1 after one pass. PowInt(2, -3) builds 8 and returns 0.125.
    /// </summary>
    internal static double PowInt(double _X, int _Y) {
        uint i;
        if (_Y >= 0)
        {
            i = (uint)_Y;
        }
        else
        {
            // In the default unchecked context, -int.MinValue stays int.MinValue, and the uint
            // cast turns it into 2147483648. That is the correct magnitude, so the loop still runs
            // on the full exponent.
            i = (uint)(-_Y);
        }
        double Z = 1;
        while (true)  {
            if ((i & 1) != 0)  {
                Z *= _X;
            }
            // The shift comes before the exit test, so the final set bit is multiplied in, and _X
            // is not squared one extra time after the last bit.
            i >>= 1;
            if (i == 0)
                break;
            _X *= _X;
        }
        // A negative exponent inverts the product. With _X = 0 this is 1.0 / 0, which yields
        // positive infinity rather than an exception.
        if (_Y < 0)
            return 1.0 / Z;
        return Z;
    }

    /// <summary>
    /// This method and the six after it each store one vc_attributes enum constant in its own
    /// field.
    /// </summary>
    internal static void Init_Yes() {
        gqp = vc_attributes.YesNoMaybe.Yes;
    }

    internal static void Init_No() {
        gqw = vc_attributes.YesNoMaybe.No;
    }

    internal static void Init_Maybe() {
        gqt = vc_attributes.YesNoMaybe.Maybe;
    }

    internal static void Init_NoAccess() {
        gql = vc_attributes.AccessType.NoAccess;
    }

    internal static void Init_Read() {
        gqv = vc_attributes.AccessType.Read;
    }

    internal static void Init_Write() {
        gqi = vc_attributes.AccessType.Write;
    }

    internal static void Init_ReadWrite() {
        gqn = vc_attributes.AccessType.ReadWrite;
    }

    /// <summary>
    /// Takes a pointer to a null-terminated ANSI name and returns DeleteFileA's result, which is
    /// nonzero on success and zero on failure. Both callers below ignore it.
    /// </summary>
    internal static unsafe int DeleteFile(sbyte* lpFileName) {
        int result = DeleteFileA(lpFileName);
        return result;
    }

    internal static void Init_Infinity() {
        gqh = double.PositiveInfinity;
    }

    /// <summary>
    /// Copies gqh as it is when this runs. Called before Init_Infinity, gqk gets gqh's earlier
    /// value instead of positive infinity.
    /// </summary>
    internal static void Init_InfinityCopy() {
        gqk = gqh;
    }

    /// <summary>
    /// Opens FnameStr.rtf in Word and writes a bold, centred Calibri 10 pt footer with a banner and
    /// page numbering. It then saves as chosen by type and deletes the .rtf, which is kept when
    /// opening or saving failed. Exceptions are kept in locals and never rethrown, so the caller
    /// gets no sign of failure.
    /// </summary>
    internal static unsafe void Create_pdf_doc(string FnameStr, int type)
    {
        Object filename;
        Object filenameDOC;
        Object filenamePDF;
        Object pFormat;
        Object pFormat_doc;
        Object pFormat_pdf;
        Object pConfirmCon;
        Object pMissing;
        Object pEndOfDoc;
        Microsoft.Office.Interop.Word.Application oWordApplication = null;
        Microsoft.Office.Interop.Word.Document oWordDocument = null;
        Exception ex = null;
        Exception ex1, ex2, ex3, ex4;

        try
        {
            // Only the source name gets an extension here. The .doc and PDF targets are passed as
            // the bare FnameStr, with the output type given by the format argument of SaveAs.
            filename = FnameStr + ".rtf";
            filenameDOC = FnameStr;
            filenamePDF = FnameStr;
            pFormat = (int)WdSaveFormat.wdFormatRTF;
            pFormat_doc = (int)WdSaveFormat.wdFormatDocument;
            pFormat_pdf = (int)WdSaveFormat.wdFormatPDF;
            // Type.Missing lets Word use its own default for every optional Open and SaveAs
            // argument it fills. The false in pMissing goes into Open's ReadOnly slot and SaveAs's
            // LockComments slot.
            pConfirmCon = Type.Missing;
            pMissing = false;
            pEndOfDoc = true;

            pEndOfDoc = "\\endofdoc"; /* \endofdoc is a predefined bookmark */


            // The .doc path goes to del_myfile_by_fname before Word starts, so that routine acts
            // ahead of any SaveAs to the same base name.
            del_myfile_by_fname(FnameStr + ".doc");

            oWordApplication = new Microsoft.Office.Interop.Word.Application();

            try
            {
                // If Open throws, the error goes to ex1 and oWordDocument stays null. Activate
                // then fails into ex, and the SaveAs or Close that follows throws into the outer
                // catch. Either way ex ends non-null and the .rtf is kept.
                oWordDocument = oWordApplication.Documents.Open
                    (ref filename,
                        ref pConfirmCon,
                        ref pMissing,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon,
                        ref pConfirmCon
              );
            }
            catch (Exception e)
            {
                ex1 = e;
            }


            try
            {
                // Unlike the footer steps, an Activate failure is stored in ex, the variable that
                // gates deleting the .rtf. A failure here alone keeps the source file.
                oWordDocument.Activate();
            }
            catch (Exception e1)
            {
                ex = e1;
            }


            try
            {
                // Switching to the main document first and then to the current page footer moves
                // the selection into the footer of the page where the selection sits. Everything
                // typed from here goes into that footer.
                oWordDocument.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekMainDocument;

                oWordDocument.ActiveWindow.ActivePane.View.SeekView = WdSeekView.wdSeekCurrentPageFooter;

                // The bottom border goes on the selection's footer paragraph as a single 0.75 pt
                // line.
                oWordDocument.ActiveWindow.Selection.Borders[WdBorderType.wdBorderBottom].LineStyle = WdLineStyle.wdLineStyleSingle;
                oWordDocument.ActiveWindow.Selection.Borders[WdBorderType.wdBorderBottom].LineWidth = WdLineWidth.wdLineWidth075pt;


                // The font and alignment are set before TypeText, so the inserted banner takes
                // them.
                oWordDocument.ActiveWindow.Selection.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                oWordDocument.ActiveWindow.Selection.Font.Name = "Calibri";
                oWordDocument.ActiveWindow.Selection.Font.Size = 10;
                oWordDocument.ActiveWindow.Selection.Font.Bold = 1;
                oWordDocument.ActiveWindow.Selection.TypeText("FOR OFFICIAL USE ONLY");
            }
            catch (Exception e2)
            {
                // Failures while formatting the footer go to ex2 and nothing reads it. The
                // document is still saved and the .rtf still deleted.
                ex2 = e2;
            }

            try
            {
                // The formatting is set again for the page-number text, which continues from where
                // the banner left the insertion point. A failure here goes to ex3 and likewise
                // does not stop saving.
                oWordDocument.ActiveWindow.Selection.Paragraphs.Alignment = WdParagraphAlignment.wdAlignParagraphCenter;
                oWordDocument.ActiveWindow.Selection.Font.Name = "Calibri";
                oWordDocument.ActiveWindow.Selection.Font.Size = 10;
                oWordDocument.ActiveWindow.Selection.Font.Bold = 1;
                oWordDocument.ActiveWindow.Selection.TypeText("PAGE");
                // wdFieldPage and wdFieldNumPages are fields that Word evaluates per page. One
                // footer therefore shows each page's own number and the total, for example 2 and 5
                // around " of " on page 2 of 5.
                Object index = WdFieldType.wdFieldPage;
                oWordDocument.ActiveWindow.Selection.Fields.Add(oWordDocument.ActiveWindow.Selection.Range, ref index, ref pConfirmCon, ref pConfirmCon);
                oWordDocument.ActiveWindow.Selection.TypeText(" of ");
                Object index2 = WdFieldType.wdFieldNumPages;
                oWordDocument.ActiveWindow.Selection.Fields.Add(oWordDocument.ActiveWindow.Selection.Range, ref index2, ref pConfirmCon, ref pConfirmCon);


            }
            catch (Exception e3)
            {
                ex3 = e3;
            }


            // Type 0 writes a Word document, type 1 a PDF, and type 2 both. Any other value skips
            // saving, but still closes the window and, with ex unset, deletes the .rtf, so nothing
            // of the file remains.
            if (type == 0)
            {
                // wdFormatDocument is Word's binary .doc format.
                oWordDocument.SaveAs(ref filenameDOC,
                    ref pFormat_doc,
                    ref pMissing,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon

                    );
            }

            else if (type == 1)
            {
                oWordDocument.SaveAs(ref filenamePDF,
                    ref pFormat_pdf,
                    ref pMissing,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon
                    );
            }


            else if (type == 2)
            {
                // For type 2 the PDF export comes first, then the two-second Sleep, then the save
                // in Word format under the same base name.
                oWordDocument.SaveAs(ref filenamePDF,
                    ref pFormat_pdf,
                    ref pMissing,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon
                    );

                Sleep(2000);

                oWordDocument.SaveAs(ref filenameDOC,
                    ref pFormat_doc,
                    ref pMissing,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon
                    );
            }

            // Passing Type.Missing for SaveChanges and RouteDocument leaves both to Word's
            // defaults. When Quit runs further down it uses wdDoNotSaveChanges for anything still
            // open.
            oWordDocument.ActiveWindow.Close(ref pConfirmCon, ref pConfirmCon);


            /* --- close --- wordDocument */

            System.IDisposable disposable_oWordDocument = oWordDocument as System.IDisposable;
            // The as-cast yields null when the Word object does not implement IDisposable; in that
            // case only the local reference is cleared.
            if (disposable_oWordDocument != null)
            {
                disposable_oWordDocument.Dispose();
                disposable_oWordDocument = null;
            }

            else
            {
                oWordDocument = null;
            }
            /*---------- close wordDc --------------------*/
        }
        catch (Exception e)
        {
            // This catch also takes failures in creating Word, in SaveAs and in Close. Each of
            // them sets ex and so keeps the .rtf.
            ex = e;
        }


        /* delete rtf */

        if (oWordApplication != null)
        {
            // Word is quit even after a failure, so no Word process stays behind.
            // wdDoNotSaveChanges stops Word from prompting about a document whose window was never
            // closed.
            Object doNotSave = WdSaveOptions.wdDoNotSaveChanges;
            Object noArg = Type.Missing;
            // The cast to _Application is needed because Application also exposes a Quit event,
            // which makes a direct Quit call ambiguous. A Quit failure goes to ex4 and does not
            // affect deleting the .rtf.
            try { ((_Application)oWordApplication).Quit(ref doNotSave, ref noArg, ref noArg); } catch (Exception qe) { ex4 = qe; }
        }
        oWordApplication = null;
        if (ex == null)
        try
        {
            // StringToHGlobalAnsi yields a null-terminated ANSI copy, the form the A-suffixed
            // Win32 calls expect. This block runs only when opening and saving above did not
            // throw, so the .rtf is kept as the only copy when no .doc or .pdf was written.
            IntPtr name_ptr = Marshal.StringToHGlobalAnsi(FnameStr + ".rtf");
            // The unmanaged buffer is used as the sbyte* that both Win32 calls take.
            sbyte* file_name = (sbyte*)name_ptr.ToPointer();
            // SetFileAttributesA replaces the whole attribute set. Because 0x20 does not include
            // the read-only bit, a read-only .rtf becomes deletable.
            SetFileAttributesA(file_name, 0x20);	// delete-able
            // The result is not checked, so an .rtf that cannot be deleted stays on disk without
            // any sign of it.
            DeleteFile(file_name);
            // Memory from StringToHGlobalAnsi must be released with FreeHGlobal.
            Marshal.FreeHGlobal(name_ptr);
        }
        catch (Exception e)
        {
            ex4 = e;
        }


    }


    /// <summary>
    /// Converts FnameStr.rtf to FnameStr.pdf with no footer added, then deletes the .rtf if that
    /// succeeded. As in Create_pdf_doc, exceptions end up in locals and are not rethrown.
    /// </summary>
    internal static unsafe void CreatePdf(string FnameStr)
    {
        Object filename;
        Object pFormat;
        Object pFormat_doc;
        Object pFormat_pdf;
        Object pConfirmCon;
        Object pMissing;

        Microsoft.Office.Interop.Word.Document oWordDocument = null;
        Microsoft.Office.Interop.Word.Application oWordApplication = null;
        // ex1 records failures in opening and saving and later decides whether the .rtf is
        // deleted. ex2 takes the Quit and deletion failures, and the later one overwrites the
        // earlier.
        Exception ex1 = null, ex2 = null;

        try
        {
            // Word starts before the names are built, inside the try. If Word cannot be created,
            // the failure lands in ex1 and the .rtf stays.
            oWordApplication = new Microsoft.Office.Interop.Word.Application();

            // Unlike Create_pdf_doc, the PDF target here carries the .pdf extension.
            filename = FnameStr + ".pdf";
            Object filenameRtf = FnameStr + ".rtf";
            Object filenameDoc = FnameStr + ".doc";

            pConfirmCon = Type.Missing;

            pFormat = (int)WdSaveFormat.wdFormatRTF;
            pFormat_doc = (int)WdSaveFormat.wdFormatDocument;
            pFormat_pdf = (int)WdSaveFormat.wdFormatPDF;


            pConfirmCon = Type.Missing;
            // As in Create_pdf_doc, false fills Open's ReadOnly slot and SaveAs's LockComments
            // slot.
            pMissing = false;

            // Open, Activate, SaveAs and Close share one try here. The first failure skips the
            // rest, including closing the window, and goes straight to quitting Word; the .rtf
            // is then kept.
            oWordDocument = oWordApplication.Documents.Open
                (ref filenameRtf,
                    ref pConfirmCon,
                    ref pMissing,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon
      );

            oWordDocument.Activate();

            // The only output is the PDF, written through wdFormatPDF. No footer or other edit is
            // made to the opened document first.
            oWordDocument.SaveAs(ref filename,
                    ref pFormat_pdf,
                    ref pMissing,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon,
                    ref pConfirmCon
                    );


            // With no arguments, C#'s optional COM parameters fill SaveChanges and RouteDocument
            // with Word's defaults.
            oWordDocument.ActiveWindow.Close();


            /* --- close --- wordDocument */

            System.IDisposable disposable_oWordDocument = oWordDocument as System.IDisposable;
            // The Word document is disposed only when it implements IDisposable. Otherwise the
            // reference simply goes out of scope.
            if (disposable_oWordDocument != null)
            {
                disposable_oWordDocument.Dispose();
            }

            /*---------- close wordDc --------------------*/
        }
        catch (Exception e)
        {
            // Any exception from the shared try keeps the .rtf. For example, an Open failure on a
            // missing file leaves ex1 set and skips the deletion block below.
            ex1 = e;
        }

        if (oWordApplication != null)
        {
            Object doNotSave = WdSaveOptions.wdDoNotSaveChanges;
            Object noArg = Type.Missing;
            // Word is quit whether or not conversion succeeded, without saving. As in
            // Create_pdf_doc, the cast to _Application avoids the Quit event ambiguity.
            try { ((_Application)oWordApplication).Quit(ref doNotSave, ref noArg, ref noArg); } catch (Exception qe) { ex2 = qe; }
        }

        /* delete rtf */

        if (ex1 == null)
        try
        {
            // The deletion runs only when ex1 is null. The name is copied to an ANSI buffer for
            // the A-suffixed Win32 calls.
            IntPtr name_ptr = Marshal.StringToHGlobalAnsi(FnameStr + ".rtf");
            sbyte* file_name = (sbyte*)name_ptr.ToPointer();
            // Overwriting the attributes with 0x20 drops a read-only flag, so the following
            // DeleteFile can remove the file.
            SetFileAttributesA(file_name, 0x20);	// delete-able
            DeleteFile(file_name);
            // The buffer from StringToHGlobalAnsi is released with the matching FreeHGlobal.
            Marshal.FreeHGlobal(name_ptr);
        }
        catch (Exception e)
        {
            // A deletion failure goes to ex2 and is not reported, so the caller cannot tell
            // whether the .rtf was removed.
            ex2 = e;
        }
    }
}
