/*
 * Sets up the certification and RF performance screens for the device being tested. The device's
 * region, LoRaWAN version, class and type labels decide which certification sub-tab is shown and
 * which test buttons are highlighted. Saved test limits are copied from the `perf` arrays into the
 * numeric controls. The shared `dorribex.gOpeningDutDataflag` stays 1 during these bulk writes, so
 * code that checks it leaves the values alone. `init_duts_all_test_result_status` runs the full
 * reset for a new device, and `update_report_list` fills the report list from a folder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using CefSharp;
using CefSharp.WinForms;
using System.Net.Sockets;

namespace PritaVel
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows and colours the five Class A certification buttons. They are visible only when the
        /// class label contains "Class A" and the ALL sub-tab is selected; otherwise all five are
        /// hidden. The relay button is made visible only when `ENABLE_ED_RELAY` is set.
        /// `gCert104_TC_Sel` values 0 to 4 pick the one button drawn in the selected colours, and
        /// the other four get the non-selected colours. Any other value leaves the colours as they
        /// were.
        /// </summary>
        private void set_cert_btn_color()
        {
            if (GetText(LB_CFG_CLASS).Contains("Class A"))
            {
                if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
                {
                    BT_CERT_104_2.Visible = true;
                    BT_CERT_104_5.Visible = true;
                    BT_CERT_104_6.Visible = true;
                    BT_CERT_104_APACK.Visible = true;
                    if (ENABLE_ED_RELAY)
                    {
                        BT_CERT_104_EDUR.Visible = true;
                    }
                    // Each branch recolours all five buttons, so the previous highlight is always
                    // cleared whichever index is chosen.
                    if (dorribex.gCert104_TC_Sel == 0)
                    {
                        BT_CERT_104_2.BackColor = SELECTED_BT_COLOR_BLUE;
                        BT_CERT_104_2.ForeColor = SELECTED_TXT_COLOR;
                        BT_CERT_104_5.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_5.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_6.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_6.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_APACK.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_APACK.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_EDUR.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_EDUR.ForeColor = NON_SEL_TXT_COLOR_LB;
                    }
                    else if (dorribex.gCert104_TC_Sel == 1)
                    {
                        BT_CERT_104_5.BackColor = SELECTED_BT_COLOR_BLUE;
                        BT_CERT_104_5.ForeColor = SELECTED_TXT_COLOR;
                        BT_CERT_104_2.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_2.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_6.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_6.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_APACK.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_APACK.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_EDUR.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_EDUR.ForeColor = NON_SEL_TXT_COLOR_LB;
                    }
                    else if (dorribex.gCert104_TC_Sel == 2)
                    {
                        BT_CERT_104_6.BackColor = SELECTED_BT_COLOR_BLUE;
                        BT_CERT_104_6.ForeColor = SELECTED_TXT_COLOR;
                        BT_CERT_104_5.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_5.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_2.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_2.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_APACK.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_APACK.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_EDUR.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_EDUR.ForeColor = NON_SEL_TXT_COLOR_LB;
                    }
                    else if (dorribex.gCert104_TC_Sel == 3)
                    {
                        BT_CERT_104_APACK.BackColor = SELECTED_BT_COLOR_BLUE;
                        BT_CERT_104_APACK.ForeColor = SELECTED_TXT_COLOR;
                        BT_CERT_104_6.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_6.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_5.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_5.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_2.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_2.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_EDUR.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_EDUR.ForeColor = NON_SEL_TXT_COLOR_LB;
                    }
                    else if (dorribex.gCert104_TC_Sel == 4)
                    {
                        BT_CERT_104_EDUR.BackColor = SELECTED_BT_COLOR_BLUE;
                        BT_CERT_104_EDUR.ForeColor = SELECTED_TXT_COLOR;
                        BT_CERT_104_APACK.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_APACK.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_6.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_6.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_5.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_5.ForeColor = NON_SEL_TXT_COLOR_LB;
                        BT_CERT_104_2.BackColor = NON_SEL_BT_COLOR;
                        BT_CERT_104_2.ForeColor = NON_SEL_TXT_COLOR_LB;
                    }
                }
                else
                {
                    BT_CERT_104_2.Visible = false;
                    BT_CERT_104_5.Visible = false;
                    BT_CERT_104_6.Visible = false;
                    BT_CERT_104_APACK.Visible = false;
                    BT_CERT_104_EDUR.Visible = false;
                }
            }
            else
            {
                BT_CERT_104_2.Visible = false;
                BT_CERT_104_5.Visible = false;
                BT_CERT_104_6.Visible = false;
                BT_CERT_104_APACK.Visible = false;
                BT_CERT_104_EDUR.Visible = false;
            }
        }

        /// <summary>
        /// Picks the certification sub-tab from the configuration labels, then refreshes the
        /// buttons. While `gAtest_flag` is 1 it returns at once and changes nothing. Every test
        /// uses `Contains`, so the first matching branch wins. For example, a region label
        /// containing both "EU_8" and "US" goes to EU.
        /// </summary>
        private void click_cert_buttons_act()
        {
            if (dorribex.gAtest_flag==1) {
                return;
            }
            // Versions 1.0.2 and 1.0.3 choose the tab by region. Korea is split by operator label:
            // "LoRaWAN" goes to KR and "SK" goes to SKT. A KR region that matches neither operator
            // falls through to the later checks.
            if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
            {
                if (GetText(LB_CFG_REGION).Contains("EU_8"))
                {
                    LB_CERT_REGION_TITLE.Text = "EU868";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                }
                else if (GetText(LB_CFG_REGION).Contains("US"))
                {
                    LB_CERT_REGION_TITLE.Text = "US915";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_US;
                }
                else if (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("LoRaWAN"))
                {
                    LB_CERT_REGION_TITLE.Text = "KR920";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_KR;
                }
                else if (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("SK"))
                {
                    LB_CERT_REGION_TITLE.Text = " SKT ";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_SKT;
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    LB_CERT_REGION_TITLE.Text = "IN865";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_IN;
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    LB_CERT_REGION_TITLE.Text = "AS923";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_AS;
                }
                else
                {
                    LB_CERT_REGION_TITLE.Text = "EU868";
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_EU;
                }
            }
            else if (GetText(LB_CFG_LORA_VER).Contains("1.0.4"))
            {
                if (GetText(LB_CFG_REGION).Contains("EU_8"))
                {
                    LB_CERT_REGION_TITLE.Text = "EU868";
                }
                else if (GetText(LB_CFG_REGION).Contains("US"))
                {
                    LB_CERT_REGION_TITLE.Text = "US915";
                }
                else if (GetText(LB_CFG_REGION).Contains("KR"))
                {
                    LB_CERT_REGION_TITLE.Text = "KR920";
                }
                else if (GetText(LB_CFG_REGION).Contains("IN"))
                {
                    LB_CERT_REGION_TITLE.Text = "IN865";
                }
                else if (GetText(LB_CFG_REGION).Contains("AS"))
                {
                    LB_CERT_REGION_TITLE.Text = "AS923";
                }
                else
                {
                    LB_CERT_REGION_TITLE.Text = "EU868";
                }
                if (GetText(LB_CFG_CLASS).Contains("Class A"))
                {
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_ALL;
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class B"))
                {
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_CLS_B;
                }
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    TAB_CERTI_SUB.SelectedTab = TAB_CERTI_CLS_C;
                }
            }
            // This call must come after the tab is chosen, because `set_cert_btn_color` reads
            // `TAB_CERTI_SUB.SelectedTab` to decide visibility.
            set_cert_btn_color();
            // The title always ends as the raw text of the region label, whatever the branches
            // above assigned.
            LB_CERT_REGION_TITLE.Text = LB_CFG_REGION.Text;
        }

        /// <summary>
        /// Resets the gateway auto-test to start 13, step 1, count 8. It then clears memory and GUI
        /// state and applies the TX power test parameters. The saved results for the current
        /// gateway test are read last, so they are what the screen shows.
        /// </summary>
        private void init_perf_gw_auto_result_gui_status()
        {
            NUM_GW_AUTO_TX_POW_START.Value = 13;
            NUM_GW_AUTO_TX_POW_STEP.Value = 1;
            NUM_GW_AUTO_TX_POW_NUMS.Value = 8;
            init_gw_nrt_auto_all_mem();
            init_perf_gw_auto_gui_status();
            set_perf_gw_auto_params(perf.PERF_GW_NST_TXPOW_TEST_IDX);
            read_perf_gw_nrt_test_result_from_file(perf.gCurGwTestSel);
        }
        /// <summary>
        /// gCertTreeInitializingFlag stays at 1 for the whole reset and goes back to 0 at the end.
        /// </summary>
        private void init_perf_per_result_gui_status()
        {
            rwc.gCertTreeInitializingFlag = 1;
            init_perf_per_test_mem();
            Clear_dut_perf_test_time();
            clear_begin_end_time_label();
            SetText(TB_STATUS, "");

            // PerfTestItemLB must hold at least 32 labels.
            for (int i = 0; i < 32; i++)
            {
                Color forecolor = Color.Black;
                perf.PerfTestItemLB[i].ForeColor = forecolor;
            }
            set_gw_auto_titletext_color_black();
            Color text_color = Color.Black;
            LB_PERF_SENS_RX1.ForeColor = text_color;
            Color text_color_2 = Color.Black;
            LB_PERF_SENS_RX2.ForeColor = text_color_2;
            /*** Perf Result Update ***/
            invalidate_perf_graphs();
            // A failure while redrawing the graphs is ignored, so the flag below is still cleared.
            try
            {
                perf_renew_per_tested_graph_and_text();
            }
            catch (Exception)
            {

            }
            rwc.gCertTreeInitializingFlag = 0;
        }
        /// <summary>
        /// Rebuilds the certification view in a fixed order: it closes any popup, selects the tab
        /// and buttons, shows work view 1, resizes the controls and sets the log viewer.
        /// </summary>
        private void set_cert_menu_ato_sub()
        {
            myDebug_msg("set_cert_menu_ato_sub() started");
            close_my_popup();
            click_cert_buttons_act();
            show_current_work(1);
            resize_spy_dut_ctrl();
            myDebug_msg("set_cert_menu_ato_sub() finished");
            set_log_viewer();
        }
        /// <summary>
        /// Snaps every RX1 sensitivity start value down to a multiple of 0.5 toward zero, then
        /// recomputes the stop values. It does nothing while `gOpeningDutDataflag` is 1 or while
        /// `gAtest_flag` is not 0.
        /// </summary>
        private void change_per_start_stop_pow()
        {
            if(dorribex.gOpeningDutDataflag == 1)
            {
                return;
            }
            if (dorribex.gAtest_flag==0) {
            int stored_state = dorribex.gOpeningDutDataflag;
            // The flag is raised while the values are rewritten. Any nested call to this method,
            // or to others that check the flag, then returns early.
            dorribex.gOpeningDutDataflag = 1;
            try {
                    for (int i=0; i < perf.IDX_END_OF_RX1; i++) {
                        // The value is doubled and truncated, then halved. For example, -120.3
                        // gives -240.6, truncated to -240, so the result is -120.0. A value of
                        // 12.7 gives 25.4, truncated to 25, so the result is 12.5.
                        int temp_gen1 = (int)(((double)perf.PerfPerStartVal[i].Value)*2);
                        set_decimal_val(perf.PerfPerStartVal[i], (decimal)(temp_gen1 * 5 / 10d));
                    }
                    change_sens_pow_stop_values();
            }
            catch { }
            // The previous flag value is restored after the try/catch, so it comes back even when
            // a write throws. Exceptions are swallowed.
            dorribex.gOpeningDutDataflag = stored_state;
            }
        }

        /// <summary>
        /// Copies the stored RX1 limits into the sensitivity controls. These are the per-item start
        /// powers and criteria, plus the shared step, step count, target PER and packet count, each
        /// taken from element 0.
        /// </summary>
        private void set_edt_per_rx1_value_from_testing_mem()
        {
            dorribex.gOpeningDutDataflag = 1;
            for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
            {
                set_decimal_val(perf.PerfPerStartVal[i], perf.LORA_PERF_RX1_TESTING_POW_START[i]);

                set_decimal_val(perf.PerfPerCriVal[i], perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[i]);
            }
            set_decimal_val(NUM_PERF_SENS_POW_STEP, perf.LORA_PERF_RX1_TESTING_POW_STEP[0]);
            set_decimal_val(NUM_PERF_SENS_STEP_NUMBER, perf.LORA_PERF_RX1_TESTING_NUM_POW[0]);
            set_decimal_val(NUM_PERF_SENS_TARGET_PER, perf.LORA_PERF_RX1_TESTING_TARGET_PER[0]);
            set_decimal_val(NUM_PERF_SENS_POW_REPEAT_NUMBER, perf.LORA_PERF_RX1_TESTING_NUM_PACKET[0]);
            // The flag must be back at 0 before `change_per_start_stop_pow`, because that method
            // returns at once while the flag is 1.
            dorribex.gOpeningDutDataflag = 0;
            change_per_start_stop_pow();
        }
        /// <summary>
        /// Same as the RX1 loader, but it takes the RX2 arrays. It uses the same `IDX_END_OF_RX1`
        /// item count.
        /// </summary>
        private void set_edt_per_rx2_value_from_testing_mem()
        {
            dorribex.gOpeningDutDataflag = 1;
            for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
            {
                set_decimal_val(perf.PerfPerStartVal[i], perf.LORA_PERF_RX2_TESTING_POW_START[i]);

                set_decimal_val(perf.PerfPerCriVal[i], perf.LORA_PERF_RX2_TESTING_SENS_CRITERIA[i]);
            }
            set_decimal_val(NUM_PERF_SENS_POW_STEP, perf.LORA_PERF_RX2_TESTING_POW_STEP[0]);
            set_decimal_val(NUM_PERF_SENS_STEP_NUMBER, perf.LORA_PERF_RX2_TESTING_NUM_POW[0]);
            set_decimal_val(NUM_PERF_SENS_TARGET_PER, perf.LORA_PERF_RX2_TESTING_TARGET_PER[0]);
            set_decimal_val(NUM_PERF_SENS_POW_REPEAT_NUMBER, perf.LORA_PERF_RX2_TESTING_NUM_PACKET[0]);
            dorribex.gOpeningDutDataflag = 0;
            change_per_start_stop_pow();
        }

        /// <summary>
        /// Loads the ping-slot limits only when the device type contains "END" and the class
        /// contains "Class B". Otherwise it just raises and clears the flag. Like the RX1 and RX2
        /// loaders, it clears the flag before the rounding call.
        /// </summary>
        private void set_edt_per_ping_value_from_testing_mem()
        {
            dorribex.gOpeningDutDataflag = 1;
            if (GetText(LB_CFG_DUT_TYPE).Contains("END") && GetText(LB_CFG_CLASS).Contains("Class B"))
            {
                for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                {
                    set_decimal_val(perf.PerfPerStartVal[i], perf.LORA_PERF_PING_TESTING_POW_START[i]);
                    set_decimal_val(perf.PerfPerCriVal[i], perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[i]);
                }
                set_decimal_val(NUM_PERF_SENS_POW_STEP, perf.LORA_PERF_PING_TESTING_POW_STEP[0]);
                set_decimal_val(NUM_PERF_SENS_STEP_NUMBER, perf.LORA_PERF_PING_TESTING_NUM_POW[0]);
                set_decimal_val(NUM_PERF_SENS_TARGET_PER, perf.LORA_PERF_PING_TESTING_TARGET_PER[0]);
                set_decimal_val(NUM_PERF_SENS_POW_REPEAT_NUMBER, perf.LORA_PERF_PING_TESTING_NUM_PACKET[0]);
                dorribex.gOpeningDutDataflag = 0;
                change_per_start_stop_pow();
            }
            dorribex.gOpeningDutDataflag = 0;
        }

        /// <summary>
        /// Class C counterpart of the ping loader, reading the RXC arrays. It acts only for an
        /// "END" device with class "Class C".
        /// </summary>
        private void set_edt_per_rxc_value_from_testing_mem()
        {
            dorribex.gOpeningDutDataflag = 1;
            if (GetText(LB_CFG_DUT_TYPE).Contains("END") && GetText(LB_CFG_CLASS).Contains("Class C"))
            {
                for (int i = 0; i < perf.IDX_END_OF_RX1; i++)
                {
                    set_decimal_val(perf.PerfPerStartVal[i], perf.LORA_PERF_RXC_TESTING_POW_START[i]);
                    set_decimal_val(perf.PerfPerCriVal[i], perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[i]);
                }
                set_decimal_val(NUM_PERF_SENS_POW_STEP, perf.LORA_PERF_RXC_TESTING_POW_STEP[0]);
                set_decimal_val(NUM_PERF_SENS_STEP_NUMBER, perf.LORA_PERF_RXC_TESTING_NUM_POW[0]);
                set_decimal_val(NUM_PERF_SENS_TARGET_PER, perf.LORA_PERF_RXC_TESTING_TARGET_PER[0]);
                set_decimal_val(NUM_PERF_SENS_POW_REPEAT_NUMBER, perf.LORA_PERF_RXC_TESTING_NUM_PACKET[0]);
                dorribex.gOpeningDutDataflag = 0;
                change_per_start_stop_pow();
            }
            dorribex.gOpeningDutDataflag = 0;
        }
       
        /// <summary>
        /// Loads the gateway TX power limits and the packet count. The target is copied from the
        /// max control after it is set, so it matches what that control holds rather than the
        /// memory value.
        /// </summary>
        private void set_gwt_pow_value_from_testing_mem()
        {
            dorribex.gOpeningDutDataflag = 1;

            set_decimal_val(NUM_PERF_POW_CRI_MAX_00, perf.LORA_PERF_GW_TESTING_POW_CRI_MAX);
            set_decimal_val(NUM_PERF_POW_CRI_MIN_00, perf.LORA_PERF_GW_TESTING_POW_CRI_MIN);
            set_decimal_val(NUM_PERF_POW_TARGET_00, NUM_PERF_POW_CRI_MAX_00.Value);
            set_decimal_val(NUM_PERF_TXPOW_PKT, perf.LORA_PERF_GW_TESTING_NUM_POW_PKT);

            dorribex.gOpeningDutDataflag = 0;
        }

        /// <summary>
        /// For each of `NUM_POW_ED_TEST_ITEM` end-device power items, sets max and min from memory.
        /// The target is then set to that item's max control value.
        /// </summary>
        private void set_edt_pow_value_from_testing_mem()
        {
            dorribex.gOpeningDutDataflag = 1;

            for (int i = 0; i < perf.NUM_POW_ED_TEST_ITEM; i++)
            {
                set_decimal_val(perf.PerfPowMaxVal[i], perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[i]);
                set_decimal_val(perf.PerfPowMinVal[i], perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[i]);
                set_decimal_val(perf.PerfPowTargetVal[i], perf.PerfPowMaxVal[i].Value);
            }

            dorribex.gOpeningDutDataflag = 0;
        }

        /// <summary>
        /// Loads the clock offset test settings: per-item power and criteria, start and step
        /// offset, target PER, packet count and PER scenario. It returns without writing if the
        /// flag is already 1.
        /// </summary>
        private void set_edt_clk_value_from_testing_mem()
        {
            if(dorribex.gOpeningDutDataflag == 1)
            {
                return;
            }
            dorribex.gOpeningDutDataflag = 1;
            // Indexes run from 0 over `IDX_END_OF_CLK - IDX_STT_OF_CLK` items, so both the control
            // lists and the memory arrays are read relative to the clock range start.
            for (int i = 0; i < perf.IDX_END_OF_CLK-perf.IDX_STT_OF_CLK; i++)
            {
                // Assigning `NumericUpDown.Value` directly throws if the number is outside the
                // control's Minimum to Maximum range.
                perf.PerfClkPowVal[i].Value = (decimal)perf.LORA_PERF_CLK_TESTING_POW_VAL[i];
                perf.PerfClkCriVal[i].Value = (decimal)perf.LORA_PERF_CLK_TESTING_CRI_VAL[i];
            }
            NUM_PERF_CLK_OFS_START.Value = (decimal)perf.LORA_PERF_CLK_TESTING_START_OFS[0];
            NUM_PERF_CLK_OFS_STEP.Value = (decimal)perf.LORA_PERF_CLK_TESTING_STEP_OFS[0];

            NUM_PERF_SENS_TARGET_PER.Value = (decimal)perf.LORA_PERF_CLK_TESTING_TARGET_PER[0];
            NUM_PERF_SENS_POW_REPEAT_NUMBER.Value = (decimal)perf.LORA_PERF_CLK_TESTING_NUM_PKT[0];
            CB_PERF_PER_SCENARIO.SelectedIndex = (int)perf.CB_PERF_ED_CLK_SCENARIO;
            dorribex.gOpeningDutDataflag = 0;
        }

        /// <summary>
        /// Loads the gateway sensitivity limits for `NUM_GW_PER_TEST_ITEM` items into the shared
        /// start and criteria controls. The flag is cleared before rounding so that
        /// `change_per_start_stop_pow` is not skipped.
        /// </summary>
        private void set_gwt_per_value_from_testing_mem()
        {
            dorribex.gOpeningDutDataflag = 1;

            for (int i = 0; i < perf.NUM_GW_PER_TEST_ITEM; i++)
            {
                set_decimal_val(perf.PerfPerStartVal[i] ,perf.LORA_PERF_GW_TESTING_POW_START[i]);
            }
            for (int i = 0; i < perf.NUM_GW_PER_TEST_ITEM; i++)
            {
                set_decimal_val(perf.PerfPerCriVal[i], perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[i]);
            }
            set_decimal_val(NUM_PERF_SENS_POW_STEP, perf.LORA_PERF_GW_TESTING_POW_STEP[0]);
            set_decimal_val(NUM_PERF_SENS_STEP_NUMBER, perf.LORA_PERF_GW_TESTING_NUM_POW[0]);
            set_decimal_val(NUM_PERF_SENS_TARGET_PER, perf.LORA_PERF_GW_TESTING_TARGET_PER[0]);
            set_decimal_val(NUM_PERF_SENS_POW_REPEAT_NUMBER, perf.LORA_PERF_GW_TESTING_NUM_PACKET[0]);
            dorribex.gOpeningDutDataflag = 0;
            change_per_start_stop_pow();
        }

        /// <summary>
        /// Reloads the RX2 limits, then recomputes the stop powers from the new start, step and
        /// count values.
        /// </summary>
        private void renew_edt_rx2_start_step_cri_from_mem()
        {
            set_edt_per_rx2_value_from_testing_mem();
            change_sens_pow_stop_values();
        }

        /// <summary>
        /// Gateway counterpart: reloads the gateway sensitivity limits, then recomputes the stop
        /// powers.
        /// </summary>
        private void renew_gwt_rx1_start_step_cri_from_mem()
        {
            set_gwt_per_value_from_testing_mem();
            change_sens_pow_stop_values();
        }

        /// <summary>
        /// Chooses the limit set by class. Class B uses ping and Class C uses RXC. Class A uses the
        /// gateway set when the device type contains "GATE", and RX1 otherwise. With no class
        /// match, only the stop values are recomputed.
        /// </summary>
        private void renew_edt_rx1_start_step_cri_from_mem()
        {
            if(GetText(LB_CFG_CLASS).Contains("Class B"))
            {
                set_edt_per_ping_value_from_testing_mem();
            }
            else if(GetText(LB_CFG_CLASS).Contains("Class C"))
            {
                set_edt_per_rxc_value_from_testing_mem();
            }
            else if(GetText(LB_CFG_CLASS).Contains("Class A"))
            {
                if(GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    set_gwt_per_value_from_testing_mem();
                }else
                {
                    set_edt_per_rx1_value_from_testing_mem();
                }
            }
            change_sens_pow_stop_values();
        }

        /// <summary>
        /// Stores the current offset control value into the slot for the AS923 plan named in the
        /// plan label. A label matching none of the four plans stores nothing.
        /// </summary>
        private void save_ch_vary_as923_ato_bandmode()
        {
            if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-1"))
            {
                perf.gAsChMode_Ofs_1 = (double)NUM_AS_FREQ_OFS.Value;
            }
            else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-2"))
            {
                perf.gAsChMode_Ofs_2 = (double)NUM_AS_FREQ_OFS.Value;
            }
            else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-3"))
            {
                perf.gAsChMode_Ofs_3 = (double)NUM_AS_FREQ_OFS.Value;
            }
            else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-4"))
            {
                perf.gAsChMode_Ofs_4 = (double)NUM_AS_FREQ_OFS.Value;
            }
        }
        /// <summary>
        /// Restores the offset control for the current AS923 plan, then computes the verification
        /// frequency. The formula is the table entry at [mode index, editable AS channel] plus the
        /// offset. For example, an entry of 923.2 with an offset of -0.2 gives 923.0. The 8-channel
        /// table is used when `CK_ED_8CH` is checked.
        /// </summary>
        private double update_ch_vary_as923_ato_bandmode()
        {
            if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-1"))
            {
                NUM_AS_FREQ_OFS.Value = (decimal)perf.gAsChMode_Ofs_1;
            }
            else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-2"))
            {
                NUM_AS_FREQ_OFS.Value = (decimal)perf.gAsChMode_Ofs_2;
            }
            else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-3"))
            {
                NUM_AS_FREQ_OFS.Value = (decimal)perf.gAsChMode_Ofs_3;
            }
            else if (LB_CN_AS_CH_PLAN.Text.Contains("AS_923-4"))
            {
                NUM_AS_FREQ_OFS.Value = (decimal)perf.gAsChMode_Ofs_4;
            }
            if (CK_ED_8CH.Checked)
            {
                // The offset is read back from the control after it is restored above, so the
                // stored per-plan offset is the one applied.
                perf.gCH_VERI_FREQ_AS = perf.AS_DEFAULT_8_FREQ_923[CB_AS_CH_MODE.SelectedIndex, perf.EDITABLE_CH_AS] + (float)NUM_AS_FREQ_OFS.Value;
            }
            else
            {
                perf.gCH_VERI_FREQ_AS = perf.AS_DEFAULT_FREQ_923[CB_AS_CH_MODE.SelectedIndex, perf.EDITABLE_CH_AS] + (float)NUM_AS_FREQ_OFS.Value;
            }
            return perf.gCH_VERI_FREQ_AS;
        }
        /// <summary>
        /// Shows the stored verification frequency for the current region in `NUM_CH_VERI_FREQ`. A
        /// region that matches no branch leaves the control unchanged. So does a KR operator label
        /// that matches none of the three checks.
        /// </summary>
        private void load_variable_freq_in_cfg_win()
        {
            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                NUM_CH_VERI_FREQ.Value = (decimal)perf.gCH_VERI_FREQ_EU8;
            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                NUM_CH_VERI_FREQ.Value = (decimal)perf.gCH_VERI_FREQ_EU4;
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                // "LoRa" is tested before "SKT" and "AIoT", so any operator label containing
                // "LoRa" selects the KR frequency.
                if (GetText(LB_CFG_LORA_OP).Contains("LoRa"))
                {
                    NUM_CH_VERI_FREQ.Value = (decimal)perf.gCH_VERI_FREQ_KR;
                }
                else if (GetText(LB_CFG_LORA_OP).Contains("SKT"))
                {
                    NUM_CH_VERI_FREQ.Value = (decimal)perf.gCH_VERI_FREQ_SKT;
                }
                else if (GetText(LB_CFG_LORA_OP).Contains("AIoT"))
                {
                    NUM_CH_VERI_FREQ.Value = (decimal)perf.gCH_VERI_FREQ_AIOT;
                }
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                NUM_CH_VERI_FREQ.Value = (decimal)perf.gCH_VERI_FREQ_IN;
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                // AS923 is recomputed from the plan offset and channel mode rather than read from
                // a stored field.
                NUM_CH_VERI_FREQ.Value = (decimal)update_ch_vary_as923_ato_bandmode();
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                NUM_CH_VERI_FREQ.Value = (decimal)perf.gCH_VERI_FREQ_RU;
            }
        }
        /// <summary>
        /// Resets each region's verification frequency to its default table entry at that region's
        /// editable channel. AS923 is rebuilt from the current plan offset, not reset to a fixed
        /// entry. The current region's value is then pushed to the control.
        /// </summary>
        private void load_default_vary_freq()
        {
            perf.gCH_VERI_FREQ_EU8 = perf.EU_DEFAULT_8_FREQ[perf.EDITABLE_CH_EU8];
            perf.gCH_VERI_FREQ_EU4 = perf.EU433_DEFAULT_8_FREQ[perf.EDITABLE_CH_EU4];
            perf.gCH_VERI_FREQ_KR = perf.KR_DEFAULT_8_FREQ[perf.EDITABLE_CH_KR];
            perf.gCH_VERI_FREQ_SKT = perf.SKT_DEFAULT_8_FREQ[perf.EDITABLE_CH_SK];
            perf.gCH_VERI_FREQ_AIOT = perf.AIOT_DEFAULT_8_FREQ[perf.EDITABLE_CH_AIOT];
            perf.gCH_VERI_FREQ_IN = perf.IN_DEFAULT_8_FREQ[perf.EDITABLE_CH_IN];
            update_ch_vary_as923_ato_bandmode();
            perf.gCH_VERI_FREQ_RU = perf.RU_DEFAULT_8_FREQ[perf.EDITABLE_CH_RU];

            load_variable_freq_in_cfg_win();
        }

        /// <summary>
        /// Full reset for a new device. It clears the times and results and rebuilds the
        /// certification view. It reloads the sensitivity limits for the device type and recomputes
        /// and checks the ranges. It resets the verification frequencies and, on the certification
        /// tab, redraws the summary for the selected sub-tab.
        /// </summary>
        private void init_duts_all_test_result_status()
        {
            dorribex.gCertTreeInitializingFlag = 1;
            clear_begin_end_time_label();
            Clear_cert_test_time_4_new_dut();
            clear_cert_tested_datetime_text();
            Clear_dut_perf_test_time();
            init_perf_per_result_gui_status();
            init_perf_lbt_result_gui_status();
            init_perf_gw_auto_result_gui_status();
            set_cert_menu_ato_sub();
            dorribex.gCertTreeInitializingFlag = 1;
            perf_renew_per_tested_graph_and_text();
            renew_gw_auto_test_graph_and_text();
            // A device type with neither "END" nor "GATE" reloads no limits. The stop values and
            // range checks below still run.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                renew_edt_rx1_start_step_cri_from_mem();
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
            {
                renew_gwt_rx1_start_step_cri_from_mem();
            }
            change_sens_pow_stop_values();
            check_invalid_sens_cri_range_all();
            // `gCertTreeInitializingFlag` is cleared only after the limits are loaded and checked.
            dorribex.gCertTreeInitializingFlag = 0;
            load_default_vary_freq();
            // Summary table errors are swallowed, so a failed table leaves the reset itself
            // complete.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if (TAB_CERTI_EU == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_EU, richTextBox1); } catch { }
                }
                else if (TAB_CERTI_US == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_US, richTextBox1); } catch { }
                }
                else if (TAB_CERTI_AS == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_AS, richTextBox1); } catch { }
                }
                else if (TAB_CERTI_KR == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_KR, richTextBox1); } catch { }
                }
                else if (TAB_CERTI_IN == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_IN, richTextBox1); } catch { }
                }
                else if (TAB_CERTI_SKT == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_SK, richTextBox1); } catch { }
                }
                else if (TAB_CERTI_ALL == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_ALL, richTextBox1); } catch { }
                }
                else if (TAB_CERTI_CLS_B == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_CLS_B, richTextBox1); } catch { }
                }
                else if (TAB_CERTI_CLS_C == TAB_CERTI_SUB.SelectedTab)
                {
                    try { create_cert_summary_table(CERTI_ENUM_CLS_C, richTextBox1); } catch { }
                }
            }
        }
        /// <summary>
        /// Fills the report list from the files in `path`. It does nothing while `PrjData.DutName`
        /// is "NONE". If the folder cannot be listed, it returns after clearing the list and leaves
        /// the count label unchanged.
        /// </summary>
        private void update_report_list(string path)
        {
            if (!PrjData.DutName.Equals("NONE"))
            {
                try
                {
                    if (LST_REPORT.Items.Count > 0)
                    {
                        LST_REPORT.Items.Clear();
                    }
                }
                catch { }

                string[] files;
                try
                {
                    // `Directory.GetFiles` returns file paths only, not subfolders, and does not
                    // search subdirectories.
                    files = Directory.GetFiles(path);
                }
                catch
                {
                    return;
                }
                if(files.Length != 0)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        if (find_ext(files[i]).Equals("rtf") || find_ext(files[i]).Equals("RTF") || find_ext(files[i]).Equals("doc") || find_ext(files[i]).Equals("DOC") || find_ext(files[i]).Equals("pdf") || find_ext(files[i]).Equals("pdf") || find_ext(files[i]).Equals("HTML") || find_ext(files[i]).Equals("html"))
                        {
                            if (find_ext(files[i]).ToLower().Equals("html"))
                            {
                                LST_REPORT.Items.Add(find_name(files[i], "html"));
                            }
                            if (find_ext(files[i]).Equals("doc"))
                            {
                                try
                                {
                                    LST_REPORT.Items.Add(find_name(files[i], "doc"));
                                }
                                catch { }

                            }
                            if (find_ext(files[i]).Equals("DOC"))
                            {
                                try
                                {
                                    LST_REPORT.Items.Add(find_name(files[i], "DOC"));
                                }
                                catch { }
                            }
                        }
                    }
                }
                // The label reads "No file" for 0, "1 file" for 1, and for example "3 files" for
                // 3.
                if(LST_REPORT.Items.Count == 0)
                {
                    LB_LST_REPORT_NUM.Text = "No file";
                }else if (LST_REPORT.Items.Count == 1)
                {
                    LB_LST_REPORT_NUM.Text = LST_REPORT.Items.Count.ToString()+" file";
                }
                else
                {
                    LB_LST_REPORT_NUM.Text = LST_REPORT.Items.Count.ToString() + " files";
                }
            }
        }
        /// <summary>
        /// Replaces the two localized time-of-day markers in a date string with AM and PM. All
        /// other text is left unchanged.
        /// </summary>
        private string get_current_time_mystr(string DateStr)
        {
            return DateStr.Replace("오전", "AM").Replace("오후", "PM");
        }
        /// <summary>
        /// Clears the five gateway tested flags (TX table, RSSI, sensitivity, frequency tolerance,
        /// CW) by setting each to 0.
        /// </summary>
        private void reset_nrt_tested_flag()
        {
            perf.gGwNrt_TxTable_Tested_flag = 0;
            perf.gGwNrt_Rssi_Tested_flag = 0;
            perf.gGwNrt_Sens_Tested_flag = 0;
            perf.gGwNrt_FTol_Tested_flag = 0;
            perf.gGwNrt_CW_Tested_flag = 0;
        }

        private void set_gw_nrt_test_test_color(int idx)
        {
            if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
            {
                if (GetText(LB_GW_AUTO_TX_TABLE).Contains("Testing"))
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_TX_TABLE, Color.Green);
                }
                else
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_TX_TABLE, (perf.gGwNrt_TxTable_Tested_flag > 0) ? Color.Blue : (Color.Black));
                }
            }
            if (idx == perf.PERF_GW_NST_RSSI_TEST_IDX)
            {
                if (GetText(LB_GW_AUTO_RSSI).Contains("Testing"))
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_RSSI, Color.Green);
                }
                else
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_RSSI, (perf.gGwNrt_Rssi_Tested_flag > 0) ? Color.Blue : (Color.Black));
                }
            }
            if (idx == perf.PERF_GW_NST_SENS_TEST_IDX)
            {
                if (GetText(LB_GW_AUTO_SENS).Contains("Testing"))
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_SENS, Color.Green);
                }
                else
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_SENS, (perf.gGwNrt_Sens_Tested_flag > 0) ? Color.Blue : (Color.Black));
                }
            }
            if (idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX)
            {
                if (GetText(LB_GW_AUTO_FOFS).Contains("Testing"))
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_FOFS, Color.Green);
                }
                else
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_FOFS, (perf.gGwNrt_FTol_Tested_flag > 0) ? Color.Blue : (Color.Black));
                }
            }
            if (idx == perf.PERF_GW_NST_CW_INF_TEST_IDX)
            {
                if (GetText(LB_GW_AUTO_CW_INF).Contains("Testing"))
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_CW_INF, Color.Green);
                }
                else
                {
                    rwc.Dlg_SetColor(LB_GW_AUTO_CW_INF, (perf.gGwNrt_CW_Tested_flag > 0) ? Color.Blue : (Color.Black));
                }
            }
        }

        /// <summary>
        /// Pads the fraction to at least four digits, so "868.1" becomes "868.1000". Strings with
        /// no "." and fractions with four or more digits come back unchanged.
        /// </summary>
        private string add_zeros_in_freq(string str)
        {
            string[] retstr = null;

            retstr = str.Split(Module1.myStr2CharArr("."));

            if (retstr.Length > 1)
            {
                if (retstr[1].Length < 4)
                {
                    // The bound 4 - Length is recomputed each pass while only str grows, so the
                    // count stays fixed and the loop adds exactly the missing zeros.
                    for (int i = 0; i < (4 - retstr[1].Length); i++)
                    {
                        str = str + "0";
                    }
                }
            }
            return str;
        }

    }
}
