/*
 * Event handlers and helpers for one WinForms test form. The first part covers the floating JSON
 * monitor panel, copying the row-0 power limits to the other rows, keeping the two RX AGC combos
 * in step, LinkADR channel masks, and resizing the DUT creation panel. It also fills the index
 * arrays that link row or DR numbers to the perf controls. The label double-click handlers index
 * PerfPowMinVal and PerfPowMaxVal, so save_perf_pow_min_max has to have filled those arrays first.
 * The rest works the RWC instrument: a COM-port scan on a worker thread and an IP-range scan, each
 * toggled by its own alive flag, IP type and address commands over UART, and reference-clock
 * selection followed by a PLL lock check. Several handlers do nothing, or skip their copy step,
 * while gAtest_flag is nonzero.
 */
using System;
using System.IO.Ports;

using System.Windows.Forms;
using System.Drawing;


using System.Net.NetworkInformation;

using System.IO.Compression;
using System.Net.Sockets;

namespace LoRa
{
    public partial class Form1 : Form
    {
        //-------------------------------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------------------------------

        private void PN_CLOSE_JSON_MON_MouseClick(object sender, MouseEventArgs e)
        {
            // Clearing the show-packets checkbox keeps its state in line with the panel this
            // handler hides; the panel is only hidden, not disposed.
            CK_SHOW_GW_PKTS.Checked = false;
            PN_JSON_MON.Visible = false;
        }


        /// <summary>
        /// Only a left press records the grab point, in the myPanelMouseDownLocation field that
        /// these header handlers share.
        /// </summary>
        private void LB_JSON_MON_HEAD_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                myPanelMouseDownLocation = e.Location;
        }
        private void LB_JSON_MON_HEAD_MouseMove(object sender, MouseEventArgs e)
        {
            // A 10 ms sleep on each move event slows the drag redraw rate.
            Sleep(10);
            // A left-button drag passes PN_JSON_MON to move_pop_win, so dragging the label or the
            // panel header moves the same panel.
            if (e.Button == MouseButtons.Left)
                move_pop_win(e, PN_JSON_MON);
        }

        /// <summary>
        /// The panel header repeats the label header's handlers, so grabbing either area starts a
        /// drag of PN_JSON_MON.
        /// </summary>
        private void PN_JSON_MON_HEAD_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                myPanelMouseDownLocation = e.Location;
        }
        private void PN_JSON_MON_HEAD_MouseMove(object sender, MouseEventArgs e)
        {
            Sleep(10);
            if (e.Button == MouseButtons.Left)
                move_pop_win(e, PN_JSON_MON);
        }
        //-------------------------------------------------------------------------------------------------------------------

        //-------------------------------------------------------------------------------------------------------------------

        private void label45_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Copies the DR0 minimum to rows 1..15 only when no automatic test is running.
            // gOpeningDutDataflag is held at 1 during the copy, presumably so value-changed
            // handlers skip side effects. The save and range check run either way.
            if (gAtest_flag == 0)
            {
                gOpeningDutDataflag = 1;
                // The loop starts at 1 so row 0, the source, is not written; rows 1 to 15 get 15
                // copies of the row-0 minimum.
                for (int dr = 1; dr < 16; dr++)
                    set_decimal_val(PerfPowMinVal[dr], NUM_PERF_POW_CRI_MIN_00.Value);
                gOpeningDutDataflag = 0;
            }
            save_prv_perf_params();
            check_pow_target_range_valid_ato_mode();
        }

        /// <summary>
        /// Mirrors the minimum copy above for the max column: row 0's maximum is copied to rows
        /// 1..15 when no automatic test runs, and the params are then saved and range-checked.
        /// </summary>
        private void label52_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (gAtest_flag == 0)
            {
                gOpeningDutDataflag = 1;
                for (int dr = 1; dr < 16; dr++)
                    PerfPowMaxVal[dr].Value = NUM_PERF_POW_CRI_MAX_00.Value;
                gOpeningDutDataflag = 0;
            }
            save_prv_perf_params();
            check_pow_target_range_valid_ato_mode();
        }

        /// <summary>
        /// Saves the current params first, then redraws the perf tab for the current report
        /// selection and selects item 0.
        /// </summary>
        private void CK_PERF_PARAM_SYNC_CheckedChanged(object sender, EventArgs e)
        {
            save_prv_perf_params();
            set_perf_param_text_and_sel_test_graph_in_perftab(gPerfTestReportSel);
            sel_perf_test_item_display_in_perftab(0);
        }

        #region --------------------RX  AGC CB CONTROL------------------------------------------

        /// <summary>
        /// The combo index itself becomes the shared AGC setting, after which the params are marked
        /// changed and the AGC status display is refreshed.
        /// </summary>
        private void set_rx_agc()
        {
            // SelectedIndex is -1 when nothing is selected, and that value would be stored
            // unchanged.
            gNst_Sa_Rx_AGC = CB_RX_AGC.SelectedIndex;
            changed_nst_params();
            disp_rx_agc_stat();
        }

        #endregion

        /// <summary>
        /// Keeps the NRT AGC combo in step with this one before the shared AGC value is stored.
        /// </summary>
        private void CB_RX_AGC_SelectedIndexChanged(object sender, EventArgs e)
        {
            CB_NRT_RX_AGC.SelectedIndex = CB_RX_AGC.SelectedIndex;
            set_rx_agc();
        }

       

        #region ----------------remote cmd---------------------------

        /// <summary>
        /// Each of the three LinkADR rows pairs its DR combo text with its mask box; a mask change
        /// always reapplies, whatever DR is selected.
        /// </summary>
        private void MAC_1_LINKADR_NUM_CH_MASK_ValueChanged(object sender, EventArgs e)
        {
            set_mac_linkadr_ch_mask(MAC_1_LINKADR_CB_DR.Text, MAC_1_LINKADR_NUM_CH_MASK);
        }

        private void MAC_2_LINKADR_NUM_CH_MASK_ValueChanged(object sender, EventArgs e)
        {
            set_mac_linkadr_ch_mask(MAC_2_LINKADR_CB_DR.Text, MAC_2_LINKADR_NUM_CH_MASK);
        }

        private void MAC_3_LINKADR_NUM_CH_MASK_ValueChanged(object sender, EventArgs e)
        {
            set_mac_linkadr_ch_mask(MAC_3_LINKADR_CB_DR.Text, MAC_3_LINKADR_NUM_CH_MASK);
        }


        /// <summary>
        /// The mask is applied right away only for DR text containing "250" or "FSK"; other DRs
        /// wait until the mask value itself changes.
        /// </summary>
        private void MAC_1_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MAC_1_LINKADR_CB_DR.Text.Contains("250") || MAC_1_LINKADR_CB_DR.Text.Contains("FSK"))
                set_mac_linkadr_ch_mask(MAC_1_LINKADR_CB_DR.Text, MAC_1_LINKADR_NUM_CH_MASK);
        }

        private void MAC_2_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MAC_2_LINKADR_CB_DR.Text.Contains("250") || MAC_2_LINKADR_CB_DR.Text.Contains("FSK"))
                set_mac_linkadr_ch_mask(MAC_2_LINKADR_CB_DR.Text, MAC_2_LINKADR_NUM_CH_MASK);
        }

        private void MAC_3_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MAC_3_LINKADR_CB_DR.Text.Contains("250") || MAC_3_LINKADR_CB_DR.Text.Contains("FSK"))
                set_mac_linkadr_ch_mask(MAC_3_LINKADR_CB_DR.Text, MAC_3_LINKADR_NUM_CH_MASK);
        }

        #endregion

        /// <summary>
        /// Press sets the resize flag and release clears it; MouseMove resizes only between the
        /// two.
        /// </summary>
        private void PN_CREATING_DUT_MouseDown(object sender, MouseEventArgs e)
        {
            gResize_create_dut_win = true;
        }
        private void PN_CREATING_DUT_MouseUp(object sender, MouseEventArgs e)
        {
            gResize_create_dut_win = false;
        }
        /// <summary>
        /// Resizes the panel to follow the cursor while the button is held, but only while the new
        /// size stays above the 278 x 185 floor.
        /// </summary>
        private void PN_CREATING_DUT_MouseMove(object sender, MouseEventArgs e)
        {
            if (gResize_create_dut_win == true)
            {
                // The new size is PN_NEW_DUT_CREATE's location plus the cursor offset inside
                // PN_CREATING_DUT. Example: with the location at (100, 50) and the cursor at (200,
                // 150), the size is 300 x 200, which passes both checks. With a cursor X of 150
                // the width is 250, not over 278, so nothing changes.
                if (PN_NEW_DUT_CREATE.Location.Y + e.Y > 185 && PN_NEW_DUT_CREATE.Location.X + e.X > 278)
                    PN_CREATING_DUT.Size = new Size(PN_NEW_DUT_CREATE.Location.X + e.X, PN_NEW_DUT_CREATE.Location.Y + e.Y);
            }
        }

        /// <summary>
        /// Fills the lookup arrays so index i refers to the min/max/target controls of row i
        /// (0..15).
        /// </summary>
        private void save_perf_pow_min_max()        
        {
            // Row 0 is the source that the label double-click handlers copy into rows 1..15.
            PerfPowMinVal[0] = NUM_PERF_POW_CRI_MIN_00;
            PerfPowMaxVal[0] = NUM_PERF_POW_CRI_MAX_00;
            PerfPowTargetVal[0] = NUM_PERF_POW_TARGET_00;

            PerfPowMinVal[1] = NUM_PERF_POW_CRI_MIN_01;
            PerfPowMaxVal[1] = NUM_PERF_POW_CRI_MAX_01;
            PerfPowTargetVal[1] = NUM_PERF_POW_TARGET_01;

            PerfPowMinVal[2] = NUM_PERF_POW_CRI_MIN_02;
            PerfPowMaxVal[2] = NUM_PERF_POW_CRI_MAX_02;
            PerfPowTargetVal[2] = NUM_PERF_POW_TARGET_02;

            PerfPowMinVal[3] = NUM_PERF_POW_CRI_MIN_03;
            PerfPowMaxVal[3] = NUM_PERF_POW_CRI_MAX_03;
            PerfPowTargetVal[3] = NUM_PERF_POW_TARGET_03;

            PerfPowMinVal[4] = NUM_PERF_POW_CRI_MIN_04;
            PerfPowMaxVal[4] = NUM_PERF_POW_CRI_MAX_04;
            PerfPowTargetVal[4] = NUM_PERF_POW_TARGET_04;

            PerfPowMinVal[5] = NUM_PERF_POW_CRI_MIN_05;
            PerfPowMaxVal[5] = NUM_PERF_POW_CRI_MAX_05;
            PerfPowTargetVal[5] = NUM_PERF_POW_TARGET_05;

            PerfPowMinVal[6] = NUM_PERF_POW_CRI_MIN_06;
            PerfPowMaxVal[6] = NUM_PERF_POW_CRI_MAX_06;
            PerfPowTargetVal[6] = NUM_PERF_POW_TARGET_06;

            PerfPowMinVal[7] = NUM_PERF_POW_CRI_MIN_07;
            PerfPowMaxVal[7] = NUM_PERF_POW_CRI_MAX_07;
            PerfPowTargetVal[7] = NUM_PERF_POW_TARGET_07;

            PerfPowMinVal[8] = NUM_PERF_POW_CRI_MIN_08;
            PerfPowMaxVal[8] = NUM_PERF_POW_CRI_MAX_08;
            PerfPowTargetVal[8] = NUM_PERF_POW_TARGET_08;

            PerfPowMinVal[9] = NUM_PERF_POW_CRI_MIN_09;
            PerfPowMaxVal[9] = NUM_PERF_POW_CRI_MAX_09;
            PerfPowTargetVal[9] = NUM_PERF_POW_TARGET_09;

            PerfPowMinVal[10] = NUM_PERF_POW_CRI_MIN_10;
            PerfPowMaxVal[10] = NUM_PERF_POW_CRI_MAX_10;
            PerfPowTargetVal[10] = NUM_PERF_POW_TARGET_10;

            PerfPowMinVal[11] = NUM_PERF_POW_CRI_MIN_11;
            PerfPowMaxVal[11] = NUM_PERF_POW_CRI_MAX_11;
            PerfPowTargetVal[11] = NUM_PERF_POW_TARGET_11;

            PerfPowMinVal[12] = NUM_PERF_POW_CRI_MIN_12;
            PerfPowMaxVal[12] = NUM_PERF_POW_CRI_MAX_12;
            PerfPowTargetVal[12] = NUM_PERF_POW_TARGET_12;

            PerfPowMinVal[13] = NUM_PERF_POW_CRI_MIN_13;
            PerfPowMaxVal[13] = NUM_PERF_POW_CRI_MAX_13;
            PerfPowTargetVal[13] = NUM_PERF_POW_TARGET_13;

            PerfPowMinVal[14] = NUM_PERF_POW_CRI_MIN_14;
            PerfPowMaxVal[14] = NUM_PERF_POW_CRI_MAX_14;
            PerfPowTargetVal[14] = NUM_PERF_POW_TARGET_14;

            PerfPowMinVal[15] = NUM_PERF_POW_CRI_MIN_15;
            PerfPowMaxVal[15] = NUM_PERF_POW_CRI_MAX_15;
            PerfPowTargetVal[15] = NUM_PERF_POW_TARGET_15;
        }
        /// <summary>
        /// Only DR0..DR7 exist for the start, criteria and stop fields.
        /// </summary>
        private void save_perf_per_start_cri()
        {
            // The index is the DR number. Stop values are held in text boxes rather than numeric
            // controls, so they use a separate array.
            PerfPerStartVal[0] = NUM_PERF_SENS_POW_START_DR0;
            PerfPerCriVal[0] = NUM_PERF_SENS_POW_CRITERIA_DR0;
            PerfPerStopStr[0] = TB_NUM_PERF_STOP_POW_DR0;

            PerfPerStartVal[1] = NUM_PERF_SENS_POW_START_DR1;
            PerfPerCriVal[1] = NUM_PERF_SENS_POW_CRITERIA_DR1;
            PerfPerStopStr[1] = TB_NUM_PERF_STOP_POW_DR1;

            PerfPerStartVal[2] = NUM_PERF_SENS_POW_START_DR2;
            PerfPerCriVal[2] = NUM_PERF_SENS_POW_CRITERIA_DR2;
            PerfPerStopStr[2] = TB_NUM_PERF_STOP_POW_DR2;

            PerfPerStartVal[3] = NUM_PERF_SENS_POW_START_DR3;
            PerfPerCriVal[3] = NUM_PERF_SENS_POW_CRITERIA_DR3;
            PerfPerStopStr[3] = TB_NUM_PERF_STOP_POW_DR3;

            PerfPerStartVal[4] = NUM_PERF_SENS_POW_START_DR4;
            PerfPerCriVal[4] = NUM_PERF_SENS_POW_CRITERIA_DR4;
            PerfPerStopStr[4] = TB_NUM_PERF_STOP_POW_DR4;

            PerfPerStartVal[5] = NUM_PERF_SENS_POW_START_DR5;
            PerfPerCriVal[5] = NUM_PERF_SENS_POW_CRITERIA_DR5;
            PerfPerStopStr[5] = TB_NUM_PERF_STOP_POW_DR5;

            PerfPerStartVal[6] = NUM_PERF_SENS_POW_START_DR6;
            PerfPerCriVal[6] = NUM_PERF_SENS_POW_CRITERIA_DR6;
            PerfPerStopStr[6] = TB_NUM_PERF_STOP_POW_DR6;

            PerfPerStartVal[7] = NUM_PERF_SENS_POW_START_DR7;
            PerfPerCriVal[7] = NUM_PERF_SENS_POW_CRITERIA_DR7;
            PerfPerStopStr[7] = TB_NUM_PERF_STOP_POW_DR7;

        }

        /// <summary>
        /// Items 0..15 are RX entries (RX1 DR0-7 then RX2 DR0-7) and 16..31 are TX power rows
        /// 00..15; the arrays must be large enough to hold 32 entries.
        /// </summary>
        private void save_perf_ck()
        {
            PerfTestItemCK[0] = CK_PERF_RX1_DR0;
            PerfTestItemCK[16] = CK_PERF_TPOW_00;
            PerfTestItemLB[0] = LB_PERF_RX1_DR0;
            PerfTestItemLB[16] = LB_PERF_TPOW_00;
            

            // Each group fills the same slot pair: RX item n at index n and TX power row n at
            // index n + 16, in both the checkbox and label arrays.
            PerfTestItemCK[1] = CK_PERF_RX1_DR1;
            PerfTestItemCK[17] = CK_PERF_TPOW_01;
            PerfTestItemLB[1] = LB_PERF_RX1_DR1;
            PerfTestItemLB[17] = LB_PERF_TPOW_01;

            PerfTestItemCK[2] = CK_PERF_RX1_DR2;
            PerfTestItemCK[18] = CK_PERF_TPOW_02;
            PerfTestItemLB[2] = LB_PERF_RX1_DR2;
            PerfTestItemLB[18] = LB_PERF_TPOW_02;

            PerfTestItemCK[3] = CK_PERF_RX1_DR3;
            PerfTestItemCK[19] = CK_PERF_TPOW_03;
            PerfTestItemLB[3] = LB_PERF_RX1_DR3;
            PerfTestItemLB[19] = LB_PERF_TPOW_03;

            PerfTestItemCK[4] = CK_PERF_RX1_DR4;
            PerfTestItemCK[20] = CK_PERF_TPOW_04;
            PerfTestItemLB[4] = LB_PERF_RX1_DR4;
            PerfTestItemLB[20] = LB_PERF_TPOW_04;

            PerfTestItemCK[5] = CK_PERF_RX1_DR5;
            PerfTestItemCK[21] = CK_PERF_TPOW_05;
            PerfTestItemLB[5] = LB_PERF_RX1_DR5;
            PerfTestItemLB[21] = LB_PERF_TPOW_05;

            PerfTestItemCK[6] = CK_PERF_RX1_DR6;
            PerfTestItemCK[22] = CK_PERF_TPOW_06;
            PerfTestItemLB[6] = LB_PERF_RX1_DR6;
            PerfTestItemLB[22] = LB_PERF_TPOW_06;

            PerfTestItemCK[7] = CK_PERF_RX1_DR7;
            PerfTestItemCK[23] = CK_PERF_TPOW_07;
            PerfTestItemLB[7] = LB_PERF_RX1_DR7;
            PerfTestItemLB[23] = LB_PERF_TPOW_07;

            // Index 8 starts the RX2 block, so RX2 DRn sits at n + 8, while TX power row k always
            // sits at k + 16.
            PerfTestItemCK[8] = CK_PERF_RX2_DR0;
            PerfTestItemCK[24] = CK_PERF_TPOW_08;
            PerfTestItemLB[8] = LB_PERF_RX2_DR0;
            PerfTestItemLB[24] = LB_PERF_TPOW_08;

            PerfTestItemCK[9] = CK_PERF_RX2_DR1;
            PerfTestItemCK[25] = CK_PERF_TPOW_09;
            PerfTestItemLB[9] = LB_PERF_RX2_DR1;
            PerfTestItemLB[25] = LB_PERF_TPOW_09;

            PerfTestItemCK[10] = CK_PERF_RX2_DR2;
            PerfTestItemCK[26] = CK_PERF_TPOW_10;
            PerfTestItemLB[10] = LB_PERF_RX2_DR2;
            PerfTestItemLB[26] = LB_PERF_TPOW_10;

            PerfTestItemCK[11] = CK_PERF_RX2_DR3;
            PerfTestItemCK[27] = CK_PERF_TPOW_11;
            PerfTestItemLB[11] = LB_PERF_RX2_DR3;
            PerfTestItemLB[27] = LB_PERF_TPOW_11;

            PerfTestItemCK[12] = CK_PERF_RX2_DR4;
            PerfTestItemCK[28] = CK_PERF_TPOW_12;
            PerfTestItemLB[12] = LB_PERF_RX2_DR4;
            PerfTestItemLB[28] = LB_PERF_TPOW_12;

            PerfTestItemCK[13] = CK_PERF_RX2_DR5;
            PerfTestItemCK[29] = CK_PERF_TPOW_13;
            PerfTestItemLB[13] = LB_PERF_RX2_DR5;
            PerfTestItemLB[29] = LB_PERF_TPOW_13;

            PerfTestItemCK[14] = CK_PERF_RX2_DR6;
            PerfTestItemCK[30] = CK_PERF_TPOW_14;
            PerfTestItemLB[14] = LB_PERF_RX2_DR6;
            PerfTestItemLB[30] = LB_PERF_TPOW_14;

            PerfTestItemCK[15] = CK_PERF_RX2_DR7;
            PerfTestItemCK[31] = CK_PERF_TPOW_15;
            PerfTestItemLB[15] = LB_PERF_RX2_DR7;
            PerfTestItemLB[31] = LB_PERF_TPOW_15;
        }

        private void set_ctrl_rwc_comp_panel_enable()
        {
            // While the port is open, the command panel is enabled and ivory, the port combo and
            // scan button are disabled, and the button reads CLOSE. A closed port reverses each of
            // these and shows OPEN.
            PN_CTRL_RWC_VIA_RS232.Enabled = serialPort_rwc.IsOpen ? true : false;
            PN_CTRL_RWC_VIA_RS232.BackColor = serialPort_rwc.IsOpen ? System.Drawing.Color.Ivory : System.Drawing.Color.Gainsboro;
            CB_RWC_COMP.Enabled = serialPort_rwc.IsOpen ? false : true;
            BT_OPENN_RWC_COMP.Text = serialPort_rwc.IsOpen ? "CLOSE" : "OPEN";
            BT_SCAN_RWC_COMP.Enabled = serialPort_rwc.IsOpen ? false : true;
        }

        private void BT_GET_RWC_STAT_Click(object sender, EventArgs e)
        {
            // Button-driven refresh of the instrument's IP type and address labels, which does
            // nothing unless the UART port is open.
            scan_current_lan_stat_rwc();
        }

        /// <summary>
        /// Runs on a worker thread yet touches controls directly. The open button is moved on top
        /// of the panel while scanning and returned to its normal spot when done.
        /// </summary>
        private void thread_scan_com()
        {
            BT_OPENN_RWC_COMP.BringToFront();
            BT_OPENN_RWC_COMP.Location = new System.Drawing.Point(87, 5);

            // The click handler has already set the flag to 1; it stays 1 during the port scan,
            // and clearing it from the click handler is the stop request.
            gScannig_comp_thread_alive = 1;

            // Hands the RWC serial port, its open button and both combos to the shared port-list
            // routine.
            init_rs232_port_list(0, serialPort_rwc, BT_OPENN_RWC_COMP, CB_RWC_COMP, CB_RWC_COMP_BAUD);

            // Run after the scan so that the enabled states match whether serialPort_rwc is open
            // at that point.
            set_ctrl_rwc_comp_panel_enable();

            // Cleared whether the scan finished or was stopped, so the next click starts a new
            // scan rather than stopping one.
            gScannig_comp_thread_alive = 0;

            BT_SCAN_RWC_COMP.Text = "SCAN COM";

            // These three controls were disabled by the click handler when the scan started and
            // are enabled again only here.
            BT_CON_STATUS_TXT.Enabled = true;
            CK_CTRL_RWC_VIA_LAN.Enabled = true;
            CK_CTRL_RWC_VIA_RS232.Enabled = true;

            BT_OPENN_RWC_COMP.Location = new System.Drawing.Point(87, 100);
        }

        /// <summary>
        /// The same button both starts and stops the scan; stopping only clears the alive flag,
        /// which the scan routine is expected to poll.
        /// </summary>
        private void BT_SCAN_RWC_COMP_Click(object sender, EventArgs e)
        {
            if (gScannig_comp_thread_alive == 1)
                gScannig_comp_thread_alive = 0;
            else
            {
                // Set before the thread starts, so a second click while the scan runs takes the
                // stop branch.
                gScannig_comp_thread_alive = 1;
                BT_CON_STATUS_TXT.Enabled = false;
                CK_CTRL_RWC_VIA_LAN.Enabled = false;
                CK_CTRL_RWC_VIA_RS232.Enabled = false;

                BT_SCAN_RWC_COMP.Text = "STOP";

                // scan_ip_thr is also used by the IP scan; starting either scan replaces the
                // reference held in that field.
                scan_ip_thr = new System.Threading.Thread(thread_scan_com);
                scan_ip_thr.Start();
            }
        }


        // add resume refreshing; when the driving thread is done, then wake up resizting: if already checking resizing
        private void let_resize_continue()
        {
            // Only state 2 moves to 1; any other gWaitingResize value is left as it is.
            if (gWaitingResize == 2)
                gWaitingResize = 1;
        }
        private void scan_current_lan_stat_rwc()
        {
            // With the port closed the method returns early, and both labels keep their previous
            // text.
            if (!serialPort_rwc.IsOpen)
                return;

            // The *IDN? reply is discarded; this query only runs before the IP queries.
            query_remote_cmd_uart("*IDN?");            

            // Relies on query_remote_cmd_uart returning non-null; that holds here because the port
            // was checked open just above, though it could close between calls.
            LB_RWC_CUR_TYPE.Text = query_remote_cmd_uart("READ:SYSTEM:IP_TYPE?\n").Replace("\n", "").Replace("\r", "");
            // Both LF and CR are stripped so the label shows only the reply text.
            LB_RWC_CUR_IP.Text = query_remote_cmd_uart("READ:SYSTEM:IP_ADDR?\n").Replace("\n", "").Replace("\r", "");
        } 

        private void BT_SET_RWC_TO_Click(object sender, EventArgs e)
        {
            // Does nothing when the port is closed; the combo text follows the command word after
            // one space.
            if (!serialPort_rwc.IsOpen)
                return;

            // The type command is always sent, and it goes before any address command.
            query_remote_cmd_uart("CONF:SYSTEM:IP_TYPE " + CB_RWC_TYPE_TO.Text);

            // An address is sent only for a STATIC type; other types send just the type command.
            if(CB_RWC_TYPE_TO.Text.Contains("STATIC"))
                query_remote_cmd_uart("CONF:SYSTEM:IP_ADDR " + TB_RWC_IP_TO.Text);
        }

        private void TB_RWC_IP_TO_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keystroke filtering for the target IP box is delegated to check_only_dec_dot.
            check_only_dec_dot(e);
        }

        private void CK_CTRL_RWC_VIA_LAN_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on any change, unchecking included. It shows the LAN connection panel and then
            // resets the instrument status to unconnected; the RS232 handler below does the same
            // for COM.
            set_vis_con_panel("LAN");
            system_setup_rwc5020_stat_uncon();
            
        }

       

        private void CK_CTRL_RWC_VIA_RS232_CheckedChanged(object sender, EventArgs e)
        {
            
            set_vis_con_panel("COM");
            system_setup_rwc5020_stat_uncon();
        }
        private void PN_2020_IMG_Click(object sender, EventArgs e)
        {
            // Clicking the image runs the connection check for the 2020 instrument.
            check_is_rwc2020_connedted();
        }
        private void CB_RWC_TYPE_TO_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Address entry is enabled only while the type text contains STATIC, which matches
            // BT_SET_RWC_TO_Click sending an address only in that case.
            TB_RWC_IP_TO.Enabled = CB_RWC_TYPE_TO.Text.Contains("STATIC") ? true : false;
        }

        private void BT_GET_CLB_TIME_Click(object sender, EventArgs e)
        {
            // Fixed arguments are passed, and PB_CLASSB_TIME_CHART is given as the target picture
            // box.
            get_clb_tchart_img(8, 385, 632, 48, PB_CLASSB_TIME_CHART);
        }

        private void CK_SHOW_DW_RESULT_TEXT_CheckedChanged(object sender, EventArgs e)
        {
            // Outside an automatic test, the handler switches the run mode to TEST_RX, reapplies
            // the auto params for the current GW test and reloads that test's result from file.
            if (gAtest_flag == 0)
            {
                gRunStat = _run_mode_t.TEST_RX;
                set_perf_gw_auto_params(gCurGwTestSel);
                read_perf_gw_nrt_test_result_from_file(gCurGwTestSel);
            }
        }

        //--------------------------------------------------------------------------
        private void BT_SCAN_IP_Click(object sender, EventArgs e)
        {
            // Same toggle as the COM scan; stopping also hides the progress bar at once, while the
            // thread itself only sees the cleared flag.
            if (gScannig_ip_thread_alive == 1)
            {
                gScannig_ip_thread_alive = 0;
                PRG_SCAN_IP.Visible = false;
            }
            else
            {
                // The progress bar is reset to 0 and shown before the scan thread starts.
                gScannig_ip_thread_alive = 1;
                PRG_SCAN_IP.Value = 0; PRG_SCAN_IP.Visible = true;

                BT_SCAN_IP.Text = "STOP";

                BT_CON_STATUS_TXT.Enabled = false;
                CK_CTRL_RWC_VIA_LAN.Enabled = false;
                CK_CTRL_RWC_VIA_RS232.Enabled = false;

                scan_ip_thr = new System.Threading.Thread(thread_scan_ip);
                scan_ip_thr.Start();
            }
        }
        //--------------------------------------------------------------------------

        private void NUM_SCAN_IP_START_ValueChanged(object sender, EventArgs e)
        {
            int scan_gap = 1; // interval is 1
            // Example: start raised to 10 with stop at 10 makes stop 11. That change raises the
            // stop handler, which finds start below stop and does nothing, so the two handlers do
            // not loop.
            if (NUM_SCAN_IP_START.Value >= NUM_SCAN_IP_STOP.Value)
                NUM_SCAN_IP_STOP.Value = NUM_SCAN_IP_START.Value + scan_gap;
        }

        /// <summary>
        /// Mirror rule: lowering stop to or below start pulls start to stop-1.
        /// </summary>
        private void NUM_SCAN_IP_STOP_ValueChanged(object sender, EventArgs e)
        {
            int scan_gap = 1; // interval is 1
            // Example: stop lowered to 20 with start at 20 makes start 19.
            if (NUM_SCAN_IP_START.Value >= NUM_SCAN_IP_STOP.Value)
                NUM_SCAN_IP_START.Value = NUM_SCAN_IP_STOP.Value - scan_gap;
        }
        /// <summary>
        /// An emptied field is refilled with the limit: stop gets Maximum, start gets Minimum.
        /// </summary>
        private void NUM_SCAN_IP_STOP_KeyUp(object sender, KeyEventArgs e)
        {
            // Checked on every key release; only fully emptied text triggers the refill.
            if (NUM_SCAN_IP_STOP.Text.Length == 0)
            {
                NUM_SCAN_IP_STOP.Value = NUM_SCAN_IP_STOP.Maximum;
                NUM_SCAN_IP_STOP.Text = NUM_SCAN_IP_STOP.Value.ToString();
            }
        }
        private void NUM_SCAN_IP_START_KeyUp(object sender, KeyEventArgs e)
        {
            // Start falls back to Minimum, the opposite limit to stop, so an emptied field widens
            // the range rather than narrowing it.
            if (NUM_SCAN_IP_START.Text.Length == 0)
            {
                NUM_SCAN_IP_START.Value = NUM_SCAN_IP_START.Minimum;
                NUM_SCAN_IP_START.Text = NUM_SCAN_IP_START.Value.ToString();
            }
        }

       
        //---------------------GW TEST--------------------------//       
        private void NUM_GW_RSSI_POW_STOP_ValueChanged(object sender, EventArgs e)
        {            

            // Truncates toward zero to a multiple of 10, e.g. -87 becomes -80 and 45 becomes 40.
            // Setting Value again re-raises this event, but the second pass finds the value
            // already rounded and changes nothing.
            NUM_GW_RSSI_POW_STOP.Value = (decimal)((int)NUM_GW_RSSI_POW_STOP.Value / 10 * 10);
        }

        private void BT_GWT_NRT_DEFAULT_Click(object sender, EventArgs e)
        {
            // Delegates to set_gwt_nrt_value_default.
            set_gwt_nrt_value_default();
        }

        /// <summary>
        /// Order matters: the values shown on screen are saved under the old sub-band index before
        /// the index changes, then the new sub-band's values are loaded.
        /// </summary>
        private void CB_GWT_NRT_US_SUBBD_SelectedIndexChanged(object sender, EventArgs e)
        {
            save_gwt_nrt_freq_values(gCurGwTestSel, gGwtNrtUsSbIndex);
            gGwtNrtUsSbIndex = CB_GWT_NRT_US_SUBBD.SelectedIndex;
            read_gwt_nrt_freq_values(gCurGwTestSel, gGwtNrtUsSbIndex);
        }
        /// <summary>
        /// Only queries when connected. Any reply other than "LOCKED" (after removing CR) turns the
        /// title red and shows a modal warning; that includes an empty reply from a timeout.
        /// </summary>
        private void check_ref_pll()
        {
            string rtnStr = null;
            // With gRWC5020_IsConnected at 0, no query is sent and the title colour is left
            // unchanged.
            if (gRWC5020_IsConnected != 0)
            {
                rtnStr = query_remote_cmd("READ:CAL:PLL_LOCK?", 1000);

                if (!rtnStr.Replace("\r", "").Equals("LOCKED"))
                {
                    LB_REF_CLK_TITLE.ForeColor = System.Drawing.Color.Red;
                    MessageBox.Show("The reference PLL of the RWC502x is unlocked", "Warning");
                }
                else
                    LB_REF_CLK_TITLE.ForeColor = System.Drawing.Color.Yellow;
            }
        }
        private void CB_SYS_REF_CLK_SEL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected combo text is sent as the REF_CLK argument, passing 3000 where the lock
            // query passes 1000.
            query_remote_cmd("CONF:SYSTEM:REF_CLK " + CB_SYS_REF_CLK_SEL.Text, 3000);
            // Gives the instrument time to switch its reference clock before the lock state is
            // read back.
            Sleep(300);
            check_ref_pll();
        }

        private void hide_class_c_warning()
        {
            // Moving the panel rather than hiding it leaves Visible untouched, so showing it again
            // only needs a new location.
            PN_CLASS_C_PER_WARNING.Location = new System.Drawing.Point(100, -200);
        }

        private void show_class_c_warning()
        {
            // BringToFront comes first so the centred panel draws over other controls. Example: a
            // 1000 x 800 form and a 400 x 200 panel put the panel at (300, 300).
            PN_CLASS_C_PER_WARNING.BringToFront();
            // Centres the warning panel on the form; hide parks it off-screen at y = -200 instead
            // of hiding it.
            PN_CLASS_C_PER_WARNING.Location = new System.Drawing.Point(Size.Width / 2 - PN_CLASS_C_PER_WARNING.Size.Width / 2, Size.Height / 2 - PN_CLASS_C_PER_WARNING.Size.Height / 2);
        }
        private void PN_CLASS_C_PER_WARN_CLOSE_MouseClick(object sender, MouseEventArgs e)
        {
            // The close button only moves the panel off-screen through hide_class_c_warning.
            hide_class_c_warning();
        }
    }
}
