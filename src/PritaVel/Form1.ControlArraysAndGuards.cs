/*
 * Fills the form's lookup tables that tie per-item WinForms controls to the perf object's arrays,
 * so other code can reach a test item, data rate or power step by index instead of by control
 * name. assign_compo_to_arr is the entry point: it builds the checkbox and label arrays, binds the
 * receive, clock and transmit-power criteria controls, loads default gateway frequencies and binds
 * the gateway frequency grid. The remaining helpers gate the UI on project and device state, build
 * result file paths under PrjData.DutPath, and switch the instrument link between LAN and serial,
 * keeping the serial panel's controls in step with whether serialPort_dorribex is open.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Media;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Binds the 16 transmit-power steps, index 0 to 15, to their minimum and maximum controls;
        /// index k here is the same step as CK_PERF_TPOW_k, so a control put at the wrong index
        /// checks another step against the wrong limits. The arrays are filled, not created, here
        /// and must already hold at least 16 slots.
        /// </summary>
        private void init_perf_pow_min_max()
        {
            perf.PerfPowMinVal[0] = NUM_PERF_POW_CRI_MIN_00;
            perf.PerfPowMinVal[1] = NUM_PERF_POW_CRI_MIN_01;
            perf.PerfPowMinVal[2] = NUM_PERF_POW_CRI_MIN_02;
            perf.PerfPowMinVal[3] = NUM_PERF_POW_CRI_MIN_03;
            perf.PerfPowMinVal[4] = NUM_PERF_POW_CRI_MIN_04;
            perf.PerfPowMinVal[5] = NUM_PERF_POW_CRI_MIN_05;
            perf.PerfPowMinVal[6] = NUM_PERF_POW_CRI_MIN_06;
            perf.PerfPowMinVal[7] = NUM_PERF_POW_CRI_MIN_07;
            perf.PerfPowMinVal[8] = NUM_PERF_POW_CRI_MIN_08;
            perf.PerfPowMinVal[9] = NUM_PERF_POW_CRI_MIN_09;
            perf.PerfPowMinVal[10] = NUM_PERF_POW_CRI_MIN_10;
            perf.PerfPowMinVal[11] = NUM_PERF_POW_CRI_MIN_11;
            perf.PerfPowMinVal[12] = NUM_PERF_POW_CRI_MIN_12;
            perf.PerfPowMinVal[13] = NUM_PERF_POW_CRI_MIN_13;
            perf.PerfPowMinVal[14] = NUM_PERF_POW_CRI_MIN_14;
            perf.PerfPowMinVal[15] = NUM_PERF_POW_CRI_MIN_15;
            perf.PerfPowMaxVal[0] = NUM_PERF_POW_CRI_MAX_00;
            perf.PerfPowMaxVal[1] = NUM_PERF_POW_CRI_MAX_01;
            perf.PerfPowMaxVal[2] = NUM_PERF_POW_CRI_MAX_02;
            perf.PerfPowMaxVal[3] = NUM_PERF_POW_CRI_MAX_03;
            perf.PerfPowMaxVal[4] = NUM_PERF_POW_CRI_MAX_04;
            perf.PerfPowMaxVal[5] = NUM_PERF_POW_CRI_MAX_05;
            perf.PerfPowMaxVal[6] = NUM_PERF_POW_CRI_MAX_06;
            perf.PerfPowMaxVal[7] = NUM_PERF_POW_CRI_MAX_07;
            perf.PerfPowMaxVal[8] = NUM_PERF_POW_CRI_MAX_08;
            perf.PerfPowMaxVal[9] = NUM_PERF_POW_CRI_MAX_09;
            perf.PerfPowMaxVal[10] = NUM_PERF_POW_CRI_MAX_10;
            perf.PerfPowMaxVal[11] = NUM_PERF_POW_CRI_MAX_11;
            perf.PerfPowMaxVal[12] = NUM_PERF_POW_CRI_MAX_12;
            perf.PerfPowMaxVal[13] = NUM_PERF_POW_CRI_MAX_13;
            perf.PerfPowMaxVal[14] = NUM_PERF_POW_CRI_MAX_14;
            perf.PerfPowMaxVal[15] = NUM_PERF_POW_CRI_MAX_15;

            // Target values use the same 0 to 15 step index as the limits above.
            perf.PerfPowTargetVal[0] = NUM_PERF_POW_TARGET_00;
            perf.PerfPowTargetVal[1] = NUM_PERF_POW_TARGET_01;
            perf.PerfPowTargetVal[2] = NUM_PERF_POW_TARGET_02;
            perf.PerfPowTargetVal[3] = NUM_PERF_POW_TARGET_03;
            perf.PerfPowTargetVal[4] = NUM_PERF_POW_TARGET_04;
            perf.PerfPowTargetVal[5] = NUM_PERF_POW_TARGET_05;
            perf.PerfPowTargetVal[6] = NUM_PERF_POW_TARGET_06;
            perf.PerfPowTargetVal[7] = NUM_PERF_POW_TARGET_07;
            perf.PerfPowTargetVal[8] = NUM_PERF_POW_TARGET_08;
            perf.PerfPowTargetVal[9] = NUM_PERF_POW_TARGET_09;
            perf.PerfPowTargetVal[10] = NUM_PERF_POW_TARGET_10;
            perf.PerfPowTargetVal[11] = NUM_PERF_POW_TARGET_11;
            perf.PerfPowTargetVal[12] = NUM_PERF_POW_TARGET_12;
            perf.PerfPowTargetVal[13] = NUM_PERF_POW_TARGET_13;
            perf.PerfPowTargetVal[14] = NUM_PERF_POW_TARGET_14;
            perf.PerfPowTargetVal[15] = NUM_PERF_POW_TARGET_15;
        }

        /// <summary>
        /// Binds the receive sensitivity settings for DR0 to DR9: index n in the start, criteria
        /// and stop arrays all refer to data rate n. Stop entries are text boxes rather than
        /// numeric controls, so PerfPerStopStr exposes Text, not Value.
        /// </summary>
        private void init_perf_per_start_cri()
        {
            perf.PerfPerStartVal[0] = NUM_PERF_SENS_POW_START_DR0;
            perf.PerfPerStartVal[1] = NUM_PERF_SENS_POW_START_DR1;
            perf.PerfPerStartVal[2] = NUM_PERF_SENS_POW_START_DR2;
            perf.PerfPerStartVal[3] = NUM_PERF_SENS_POW_START_DR3;
            perf.PerfPerStartVal[4] = NUM_PERF_SENS_POW_START_DR4;
            perf.PerfPerStartVal[5] = NUM_PERF_SENS_POW_START_DR5;
            perf.PerfPerStartVal[6] = NUM_PERF_SENS_POW_START_DR6;
            perf.PerfPerStartVal[7] = NUM_PERF_SENS_POW_START_DR7;
            perf.PerfPerStartVal[8] = NUM_PERF_SENS_POW_START_DR8;
            perf.PerfPerStartVal[9] = NUM_PERF_SENS_POW_START_DR9;

            perf.PerfPerCriVal[0] = NUM_PERF_SENS_POW_CRITERIA_DR0;
            perf.PerfPerCriVal[1] = NUM_PERF_SENS_POW_CRITERIA_DR1;
            perf.PerfPerCriVal[2] = NUM_PERF_SENS_POW_CRITERIA_DR2;
            perf.PerfPerCriVal[3] = NUM_PERF_SENS_POW_CRITERIA_DR3;
            perf.PerfPerCriVal[4] = NUM_PERF_SENS_POW_CRITERIA_DR4;
            perf.PerfPerCriVal[5] = NUM_PERF_SENS_POW_CRITERIA_DR5;
            perf.PerfPerCriVal[6] = NUM_PERF_SENS_POW_CRITERIA_DR6;
            perf.PerfPerCriVal[7] = NUM_PERF_SENS_POW_CRITERIA_DR7;
            perf.PerfPerCriVal[8] = NUM_PERF_SENS_POW_CRITERIA_DR8;
            perf.PerfPerCriVal[9] = NUM_PERF_SENS_POW_CRITERIA_DR9;

            perf.PerfPerStopStr[0] = TB_NUM_PERF_STOP_POW_DR0;
            perf.PerfPerStopStr[1] = TB_NUM_PERF_STOP_POW_DR1;
            perf.PerfPerStopStr[2] = TB_NUM_PERF_STOP_POW_DR2;
            perf.PerfPerStopStr[3] = TB_NUM_PERF_STOP_POW_DR3;
            perf.PerfPerStopStr[4] = TB_NUM_PERF_STOP_POW_DR4;
            perf.PerfPerStopStr[5] = TB_NUM_PERF_STOP_POW_DR5;
            perf.PerfPerStopStr[6] = TB_NUM_PERF_STOP_POW_DR6;
            perf.PerfPerStopStr[7] = TB_NUM_PERF_STOP_POW_DR7;
            perf.PerfPerStopStr[8] = TB_NUM_PERF_STOP_POW_DR8;
            perf.PerfPerStopStr[9] = TB_NUM_PERF_STOP_POW_DR9;
        }

        /// <summary>
        /// Binds the clock offset controls for DR0 to DR9; PerfClkPowVal[n] and PerfClkCriVal[n]
        /// both belong to data rate n.
        /// </summary>
        private void init_perf_clk_start_cri()
        {
            perf.PerfClkPowVal[0] = NUM_POW_EDT_CLK_OFS_DR0;
            perf.PerfClkPowVal[1] = NUM_POW_EDT_CLK_OFS_DR1;
            perf.PerfClkPowVal[2] = NUM_POW_EDT_CLK_OFS_DR2;
            perf.PerfClkPowVal[3] = NUM_POW_EDT_CLK_OFS_DR3;
            perf.PerfClkPowVal[4] = NUM_POW_EDT_CLK_OFS_DR4;
            perf.PerfClkPowVal[5] = NUM_POW_EDT_CLK_OFS_DR5;
            perf.PerfClkPowVal[6] = NUM_POW_EDT_CLK_OFS_DR6;
            perf.PerfClkPowVal[7] = NUM_POW_EDT_CLK_OFS_DR7;
            perf.PerfClkPowVal[8] = NUM_POW_EDT_CLK_OFS_DR8;
            perf.PerfClkPowVal[9] = NUM_POW_EDT_CLK_OFS_DR9;

            perf.PerfClkCriVal[0] = NUM_EDT_CLK_OFS_CRI_DR0;
            perf.PerfClkCriVal[1] = NUM_EDT_CLK_OFS_CRI_DR1;
            perf.PerfClkCriVal[2] = NUM_EDT_CLK_OFS_CRI_DR2;
            perf.PerfClkCriVal[3] = NUM_EDT_CLK_OFS_CRI_DR3;
            perf.PerfClkCriVal[4] = NUM_EDT_CLK_OFS_CRI_DR4;
            perf.PerfClkCriVal[5] = NUM_EDT_CLK_OFS_CRI_DR5;
            perf.PerfClkCriVal[6] = NUM_EDT_CLK_OFS_CRI_DR6;
            perf.PerfClkCriVal[7] = NUM_EDT_CLK_OFS_CRI_DR7;
            perf.PerfClkCriVal[8] = NUM_EDT_CLK_OFS_CRI_DR8;
            perf.PerfClkCriVal[9] = NUM_EDT_CLK_OFS_CRI_DR9;
        }

        /// <summary>
        /// Builds the parallel checkbox and label arrays, both sized perf.NUM_LORA_PERF_TEST, with
        /// one running index so position i is the same test in both. The fixed layout is RX1
        /// DR0-DR9 at 0-9, RX2 DR0-DR9 at 10-19, power steps 00-15 at 20-35 and clock DR0-DR9 at
        /// 36-45, 46 entries in all; a smaller size throws IndexOutOfRangeException and a larger
        /// one leaves trailing nulls.
        /// </summary>
        private void init_perf_ck()
        {
            int idx = 0;

            perf.PerfTestItemCK = new CheckBox[perf.NUM_LORA_PERF_TEST];
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR0;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR1;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR2;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR3;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR4;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR5;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR6;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR7;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR8;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX1_DR9;

            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR0;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR1;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR2;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR3;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR4;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR5;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR6;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR7;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR8;
            perf.PerfTestItemCK[idx++] = CK_PERF_RX2_DR9;

            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_00;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_01;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_02;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_03;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_04;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_05;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_06;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_07;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_08;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_09;

            // Steps 10 to 15 follow straight on, landing at indexes 30 to 35.
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_10;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_11;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_12;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_13;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_14;
            perf.PerfTestItemCK[idx++] = CK_PERF_TPOW_15;

            // Clock items start at index 36, after the 20 receive items and 16 power items.
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR0;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR1;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR2;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR3;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR4;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR5;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR6;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR7;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR8;
            perf.PerfTestItemCK[idx++] = CK_PERF_EDCLK_DR9;

            // The index restarts so labels line up one to one with the checkboxes; adding an item
            // to only one of the two lists shifts every later label onto the wrong test.
            idx = 0;
            perf.PerfTestItemLB = new Label[perf.NUM_LORA_PERF_TEST];
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR0;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR1;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR2;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR3;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR4;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR5;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR6;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR7;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR8;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX1_DR9;

            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR0;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR1;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR2;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR3;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR4;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR5;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR6;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR7;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR8;
            perf.PerfTestItemLB[idx++] = LB_PERF_RX2_DR9;

            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_00;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_01;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_02;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_03;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_04;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_05;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_06;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_07;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_08;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_09;

            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_10;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_11;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_12;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_13;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_14;
            perf.PerfTestItemLB[idx++] = LB_PERF_TPOW_15;

            // Clock labels use the CLK names while their checkboxes use EDCLK; both occupy indexes
            // 36 to 45.
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR0;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR1;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR2;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR3;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR4;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR5;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR6;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR7;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR8;
            perf.PerfTestItemLB[idx++] = LB_PERF_CLK_DR9;
        }

        /// <summary>
        /// Binds the gateway test's four frequency controls and a 4 by 9 checkbox grid: the row is
        /// the frequency (F1 to F4 as 0 to 3) and the column the modulation, SF7 to SF12 at 0 to 5,
        /// SF8_500 at 6, SF7_250 at 7 and FSK at 8. For example, CkGwtNrtFreqSf_TRx[2, 3] is F3
        /// with SF10.
        /// </summary>
        private void init_perf_nrt()
        {
            perf.NumGwtNrtFreqVal[0] = NUM_GWT_NRT_FREQ_0;
            perf.NumGwtNrtFreqVal[1] = NUM_GWT_NRT_FREQ_1;
            perf.NumGwtNrtFreqVal[2] = NUM_GWT_NRT_FREQ_2;
            perf.NumGwtNrtFreqVal[3] = NUM_GWT_NRT_FREQ_3;

            perf.CkGwtNrtFreqSf_TRx[0, 0] = CK_GW_NRT_F1_SF7;
            perf.CkGwtNrtFreqSf_TRx[0, 1] = CK_GW_NRT_F1_SF8;
            perf.CkGwtNrtFreqSf_TRx[0, 2] = CK_GW_NRT_F1_SF9;
            perf.CkGwtNrtFreqSf_TRx[0, 3] = CK_GW_NRT_F1_SF10;
            perf.CkGwtNrtFreqSf_TRx[0, 4] = CK_GW_NRT_F1_SF11;
            perf.CkGwtNrtFreqSf_TRx[0, 5] = CK_GW_NRT_F1_SF12;
            perf.CkGwtNrtFreqSf_TRx[0, 6] = CK_GW_NRT_F1_SF8_500;
            perf.CkGwtNrtFreqSf_TRx[0, 7] = CK_GW_NRT_F1_SF7_250;
            perf.CkGwtNrtFreqSf_TRx[0, 8] = CK_GW_NRT_F1_FSK;

            perf.CkGwtNrtFreqSf_TRx[1, 0] = CK_GW_NRT_F2_SF7;
            perf.CkGwtNrtFreqSf_TRx[1, 1] = CK_GW_NRT_F2_SF8;
            perf.CkGwtNrtFreqSf_TRx[1, 2] = CK_GW_NRT_F2_SF9;
            perf.CkGwtNrtFreqSf_TRx[1, 3] = CK_GW_NRT_F2_SF10;
            perf.CkGwtNrtFreqSf_TRx[1, 4] = CK_GW_NRT_F2_SF11;
            perf.CkGwtNrtFreqSf_TRx[1, 5] = CK_GW_NRT_F2_SF12;
            perf.CkGwtNrtFreqSf_TRx[1, 6] = CK_GW_NRT_F2_SF8_500;
            perf.CkGwtNrtFreqSf_TRx[1, 7] = CK_GW_NRT_F2_SF7_250;
            perf.CkGwtNrtFreqSf_TRx[1, 8] = CK_GW_NRT_F2_FSK;

            perf.CkGwtNrtFreqSf_TRx[2, 0] = CK_GW_NRT_F3_SF7;
            perf.CkGwtNrtFreqSf_TRx[2, 1] = CK_GW_NRT_F3_SF8;
            perf.CkGwtNrtFreqSf_TRx[2, 2] = CK_GW_NRT_F3_SF9;
            perf.CkGwtNrtFreqSf_TRx[2, 3] = CK_GW_NRT_F3_SF10;
            perf.CkGwtNrtFreqSf_TRx[2, 4] = CK_GW_NRT_F3_SF11;
            perf.CkGwtNrtFreqSf_TRx[2, 5] = CK_GW_NRT_F3_SF12;
            perf.CkGwtNrtFreqSf_TRx[2, 6] = CK_GW_NRT_F3_SF8_500;
            perf.CkGwtNrtFreqSf_TRx[2, 7] = CK_GW_NRT_F3_SF7_250;
            perf.CkGwtNrtFreqSf_TRx[2, 8] = CK_GW_NRT_F3_FSK;

            perf.CkGwtNrtFreqSf_TRx[3, 0] = CK_GW_NRT_F4_SF7;
            perf.CkGwtNrtFreqSf_TRx[3, 1] = CK_GW_NRT_F4_SF8;
            perf.CkGwtNrtFreqSf_TRx[3, 2] = CK_GW_NRT_F4_SF9;
            perf.CkGwtNrtFreqSf_TRx[3, 3] = CK_GW_NRT_F4_SF10;
            perf.CkGwtNrtFreqSf_TRx[3, 4] = CK_GW_NRT_F4_SF11;
            perf.CkGwtNrtFreqSf_TRx[3, 5] = CK_GW_NRT_F4_SF12;
            perf.CkGwtNrtFreqSf_TRx[3, 6] = CK_GW_NRT_F4_SF8_500;
            perf.CkGwtNrtFreqSf_TRx[3, 7] = CK_GW_NRT_F4_SF7_250;
            perf.CkGwtNrtFreqSf_TRx[3, 8] = CK_GW_NRT_F4_FSK;

            // Each test frequency is a row of the SF box: its label and frequency, then its SF boxes:
            // SF8 500 or SF7 250 in one column (only one of their panels shows), FSK, and SF7 to
            // SF12. The frequency panel, which holds the SF8 500 panel, ends where SF7 begins and
            // lies behind the SF7 250 panel; the US sub-band picker takes its row below.
            Label[] lbGwtNrtFreq = { label635, label528, label398, label634 };
            for (int f = 0; f < perf.GW_AUTO_NUM_FREQ; f++)
            {
                SetText(lbGwtNrtFreq[f], "F" + (f + 1));
                lbGwtNrtFreq[f].Location = new Point(0, 21 * f + 2);
                perf.NumGwtNrtFreqVal[f].Bounds = new Rectangle(17, 21 * f, 66, 20);
            }
            PN_GWT_NRT_FREQS.Location = new Point(3, 16);
            PN_GWT_NRT_FREQS.SendToBack();
            PN_GWT_NRT_US_SUBBD.Location = new Point(0, 82);
            SetText(label393, "SUB BAND");
            CB_GWT_NRT_US_SUBBD.Bounds = new Rectangle(66, 3, 130, 21);
            int sfX = 84, sfPanelX = sfX;
            foreach (int s in new[] { 6, 7, 8, 0, 1, 2, 3, 4, 5 })
            {
                Control pn = perf.CkGwtNrtFreqSf_TRx[0, s].Parent;
                Point at = pn.Parent == PN_GWT_NRT_FREQS ? Point.Empty : PN_GWT_NRT_FREQS.Location;
                if (s == 0)
                    PN_GWT_NRT_FREQS.Size = new Size(sfX, 106);
                if (s == 6 || s == 7 || s == 0)
                    sfPanelX = sfX;
                int w = 0;
                for (int f = 0; f < perf.GW_AUTO_NUM_FREQ; f++)
                {
                    CheckBox ck = perf.CkGwtNrtFreqSf_TRx[f, s];
                    ck.Text = ck.Name.Substring("CK_GW_NRT_F1_".Length).Replace('_', ' ');
                    ck.Location = new Point(sfX - sfPanelX, 21 * f);
                    w = Math.Max(w, ck.PreferredSize.Width);
                }
                pn.Bounds = new Rectangle(at.X + sfPanelX, at.Y, sfX + w - sfPanelX, 84);
                if (s != 6)
                    sfX += w;
            }
        }

        /// <summary>
        /// Wires all control arrays and defaults. init_perf_ck must run before anything reads
        /// PerfTestItemCK or PerfTestItemLB, since it is the only place here that creates them;
        /// set_init_values writes straight into the frequency controls, so its order against
        /// init_perf_nrt does not change what they show.
        /// </summary>
        private void assign_compo_to_arr()
        {
            init_perf_ck();
            init_perf_per_start_cri();
            init_perf_clk_start_cri();
            init_perf_pow_min_max();
            set_init_values();
            init_perf_nrt();
            // Loads gGwtNrtRxFreq from the US uplink defaults, SUB_CH_IDX rows of GW_AUTO_NUM_FREQ
            // entries each.
            int i = 0;
            for (i = 0; i < perf.SUB_CH_IDX; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++)
                {
                    perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_US[i, j];
                }
            }
        }

        /// <summary>
        /// Resets the gateway test frequencies: transmit from the EU8 downlink defaults, receive
        /// from the US uplink defaults, then shows transmit entries 0 to 3 in the four frequency
        /// controls.
        /// </summary>
        private void set_init_values()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                perf.gGwtNrtTxFreq[i] = perf.gGwtNrtFreqDlDefault_EU8[i];
            }

            for (int i = 0; i < perf.SUB_CH_IDX; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_FREQ; j++)
                {
                    perf.gGwtNrtRxFreq[i, j] = perf.gGwtNrtFreqUlDefault_US[i, j];
                }
            }

            // Entries 0 to 3 are read whatever GW_AUTO_NUM_FREQ is; NumericUpDown.Value throws
            // ArgumentOutOfRangeException when a default lies outside the control's Minimum to
            // Maximum, so each control's range must cover its default.
            NUM_GWT_NRT_FREQ_0.Value = (decimal)perf.gGwtNrtTxFreq[0];
            NUM_GWT_NRT_FREQ_1.Value = (decimal)perf.gGwtNrtTxFreq[1];
            NUM_GWT_NRT_FREQ_2.Value = (decimal)perf.gGwtNrtTxFreq[2];
            NUM_GWT_NRT_FREQ_3.Value = (decimal)perf.gGwtNrtTxFreq[3];

        }

        /// <summary>
        /// True only when a project is chosen, a DUT name is set and the DUT list shows text; a
        /// project name of .\ or NONE counts as unset. PrjName and DutName must not be null, since
        /// Equals and Length are called on them directly.
        /// </summary>
        private bool VALID_PRJ_DUT()
        {
            if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE"))
            {
                if (PrjData.DutName.Length > 0 && !PrjData.DutName.Equals("NONE"))
                {
                    if (GetText(CB_DUT_LIST).Length > 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Nearly the negation of VALID_PRJ_DUT, but an empty DutName is not checked: with PrjName
        /// P1, an empty DutName and list text X, both this and VALID_PRJ_DUT return false.
        /// </summary>
        private bool INVALID_PRJ_DUT()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE"))
            {
                return true;
            }

            if (PrjData.DutName.Equals("NONE") || GetText(CB_DUT_LIST).Length == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks only the project name, against the same two unset markers.
        /// </summary>
        private bool INVALID_PRJ()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checks only PrjData.DutName and ignores the DUT list text; INVALID_DUT_2 also counts an
        /// empty list.
        /// </summary>
        private bool INVALID_DUT()
        {
            if (PrjData.DutName.Length == 0)
                return true;

            if (PrjData.DutName.Equals("NONE"))
                return true;

            return false;
        }

        /// <summary>
        /// Exact negation of the three DUT checks in VALID_PRJ_DUT, with no project check.
        /// </summary>
        private bool INVALID_DUT_2()
        {
            if (PrjData.DutName.Length == 0)
                return true;

            if (PrjData.DutName.Equals("NONE"))
                return true;

            if (GetText(CB_DUT_LIST).Length == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Gives the same result as !INVALID_PRJ_DUT, so an empty DutName also passes here;
        /// gui_set_cert_config_btns_true uses it as its gate.
        /// </summary>
        private bool IF_PRJ_VALID()
        {
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || GetText(CB_DUT_LIST).Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Uses the text in TB_DUT_NAME, not PrjData.DutName, so the file follows the box, which
        /// may differ from the stored name; DutPath D and box text dev1 give D\dev1_CW_INF_FRQ.ini.
        /// </summary>
        private string CW_INF_FRQ_FNAME_STR()
        {
            string fname = PrjData.DutPath + "\\" + GetText(TB_DUT_NAME) + "_CW_INF_FRQ.ini";
            return fname;
        }

        /// <summary>
        /// Built from PrjData.DutName, so the report keeps the stored name even if TB_DUT_NAME is
        /// edited; DutName dev1 gives dev1_FUOTA_RESULT.rtf under DutPath.
        /// </summary>
        private string FUOTA_RWC_REPORT_STR()
        {
            string fname = PrjData.DutPath + "\\" + PrjData.DutName + "_FUOTA_RESULT.rtf";
            return fname;
        }

        /// <summary>
        /// Same pattern as the FUOTA report, with _FUOTA_CERT_RESULT.rtf as the suffix.
        /// </summary>
        private string FUOTA_CERT_REPORT_STR()
        {
            string fname = PrjData.DutPath + "\\" + PrjData.DutName + "_FUOTA_CERT_RESULT.rtf";
            return fname;
        }

        /// <summary>
        /// No underscore precedes Param, so box text dev1 under DutPath D gives D\dev1Param.ini.
        /// </summary>
        private string DUT_PARAMS_FNAME_STR()
        {
            string fname = PrjData.DutPath + "\\" + GetText(TB_DUT_NAME) + "Param.ini";
            return fname;
        }

        /// <summary>
        /// Mirrors serialPort_dorribex.IsOpen in the UI: when open, the serial command panel is enabled
        /// and ivory, the port list and scan button are locked so the open port cannot be changed
        /// under it, and the button offers CLOSE; when closed, the reverse. Call it after every
        /// open or close so the controls match the port.
        /// </summary>
        private void set_ctrl_rwc_comp_panel_enable()
        {
            PN_CTRL_DORRIBEX_VIA_RS232.Enabled = serialPort_dorribex.IsOpen ? true : false;
            PN_CTRL_DORRIBEX_VIA_RS232.BackColor = serialPort_dorribex.IsOpen ? Color.Ivory : Color.Gainsboro;
            CB_DORRIBEX_COMP.Enabled = !serialPort_dorribex.IsOpen;
            BT_OPENN_DORRIBEX_COMP.Text = serialPort_dorribex.IsOpen ? "CLOSE" : "OPEN";
            BT_SCAN_DORRIBEX_COMP.Enabled = !serialPort_dorribex.IsOpen;
        }

        /// <summary>
        /// Chooses the link by a substring test on sel: any text containing LAN, case-sensitive,
        /// selects network and everything else selects serial. rmt.cmdPath becomes 0 for LAN or 1
        /// for serial only when rmt exists, so the panels still switch before rmt is created.
        /// </summary>
        private void set_vis_con_panel(string sel)
        {
            if (sel.Contains("LAN"))
            {
                if(rmt!=null)
                    rmt.cmdPath = 0;
                hide_panel(PN_DORRIBEX_CON_COM);
                show_panel(PN_DORRIBEX_CON_LAN);
                rwc.Dlg_Visible(GRB_SCAN_IP, true);
                GRB_SCAN_IP.BringToFront();
                // Choosing LAN closes an open serial port so it is released.
                if (serialPort_dorribex.IsOpen)
                    serialPort_dorribex.Close();
            }
            else
            {
                if (rmt != null)
                    rmt.cmdPath = 1;
                hide_panel(PN_DORRIBEX_CON_LAN);
                rwc.Dlg_Visible(GRB_SCAN_IP, false);
                show_panel(PN_DORRIBEX_CON_COM);
            }
            // Runs in both branches so the serial controls reflect the port after a possible close
            // above.
            set_ctrl_rwc_comp_panel_enable();
        }

        /// <summary>
        /// Draws the summary for the certification item chosen by CERT_SELETIVE into richTextBox1;
        /// when there is no current item nothing is drawn and the box keeps its old content.
        /// </summary>
        private void show_cert_summary_table()
        {
            certCtrl cur_certitem = null;

            cur_certitem = get_cur_certctrl(CERT_SELETIVE);
            if (cur_certitem == null)
            {
                return;
            }
            else
            {
                create_cert_summary_table(cur_certitem.IdNum, richTextBox1);
            }
        }

        /// <summary>
        /// The menu's enabled state follows VALID_PRJ_DUT rather than being forced on, so it stays
        /// off until project and DUT are valid.
        /// </summary>
        private void set_test_menu_cfg_enable()
        {
            rwc.Dlg_MenuEn(testConfigToolStripMenuItem, VALID_PRJ_DUT());
        }

        /// <summary>
        /// Sets the same validity-based state as the enable variant; set_perf_config_btns_false
        /// forces the menu off after calling it.
        /// </summary>
        private void set_test_menu_cfg_disable()
        {
            rwc.Dlg_MenuEn(testConfigToolStripMenuItem, VALID_PRJ_DUT());
        }


        /// <summary>
        /// The explicit false after the validity-based call decides the final state, so the menu
        /// ends disabled even with a valid project.
        /// </summary>
        private void set_perf_config_btns_false()
        {
            set_test_menu_cfg_disable();
            rwc.Dlg_MenuEn(testConfigToolStripMenuItem, false);
            rwc.Dlg_Enable(BT_PERF_CONFIG, false);
        }


        /// <summary>
        /// BT_PERF_CONFIG is enabled unconditionally, while the menu still depends on
        /// VALID_PRJ_DUT.
        /// </summary>
        private void set_perf_config_btns_true()
        {
            set_test_menu_cfg_enable();
            rwc.Dlg_Enable(BT_PERF_CONFIG, true);
        }

        /// <summary>
        /// Enables all eleven certification and utility configuration buttons, but returns early
        /// with no change when IF_PRJ_VALID fails, so buttons that are already disabled stay
        /// disabled.
        /// </summary>
        private void gui_set_cert_config_btns_true()
        {
            if (!IF_PRJ_VALID())
                return;
            rwc.Dlg_Enable(BT_EU_CERTI_CONFIG, true);
            rwc.Dlg_Enable(BT_US_CERTI_CONFIG, true);
            rwc.Dlg_Enable(BT_AS_CERTI_CONFIG, true);
            rwc.Dlg_Enable(BT_KR_CERTI_CONFIG, true);
            rwc.Dlg_Enable(BT_SK_CERTI_CONFIG, true);
            rwc.Dlg_Enable(BT_IN_CERTI_CONFIG, true);
            rwc.Dlg_Enable(BT_UTIL_MFG_CFG, true);
            rwc.Dlg_Enable(BT_UTIL_LBT_CFG, true);
            rwc.Dlg_Enable(BT_ALL_CERTI_CONFIG, true);
            rwc.Dlg_Enable(BT_CLS_B_CERTI_CONFIG, true);
            rwc.Dlg_Enable(BT_CLS_C_CERTI_CONFIG, true);
        }

        /// <summary>
        /// Disables the same eleven buttons with no validity check, so it always locks the
        /// certification setup.
        /// </summary>
        private void gui_set_cert_config_btns_false()
        {
            rwc.Dlg_Enable(BT_EU_CERTI_CONFIG, false);
            rwc.Dlg_Enable(BT_US_CERTI_CONFIG, false);
            rwc.Dlg_Enable(BT_AS_CERTI_CONFIG, false);
            rwc.Dlg_Enable(BT_KR_CERTI_CONFIG, false);
            rwc.Dlg_Enable(BT_SK_CERTI_CONFIG, false);
            rwc.Dlg_Enable(BT_IN_CERTI_CONFIG, false);
            rwc.Dlg_Enable(BT_UTIL_MFG_CFG, false);
            rwc.Dlg_Enable(BT_UTIL_LBT_CFG, false);
            rwc.Dlg_Enable(BT_ALL_CERTI_CONFIG, false);
            rwc.Dlg_Enable(BT_CLS_B_CERTI_CONFIG, false);
            rwc.Dlg_Enable(BT_CLS_C_CERTI_CONFIG, false);
        }
    }
}
