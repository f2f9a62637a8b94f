/*
 * Updates the performance tab when its sub-tab or report selection changes. set_perf_menu_ato_sub
 * reads which sub-tab is selected and shows that sub-tab's total elapsed time. For the PER sub-tab
 * it calls set_perf_param_text_and_sel_test_graph_in_perftab with perf.gPerfTestReportSel. That
 * method reads the DUT type and class from the text of LB_CFG_DUT_TYPE and LB_CFG_CLASS, relabels
 * and shows or hides the graph checkboxes and CK_PERF_PARAM_SYNC, and redraws the matching chart.
 * Both methods branch on rwc.gAtest_flag, and only its values 0 and 1 reach the type and class
 * handling.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        #region scratch
        /// <summary>
        /// Type and class are found by substring search on label text, so a label with none of the
        /// expected strings leaves the checkboxes and sync option as the previous call set them.
        /// The PER test uses SelReport, while the power and ED clock branches read
        /// perf.gPerfTestReportSel; the caller below passes that same field, so the two agree
        /// there.
        /// </summary>
        private void set_perf_param_text_and_sel_test_graph_in_perftab(int SelReport)
        {
            // The MAC command panel is hidden on every call, whichever branch follows.
            rwc.Dlg_Visible(this.PN_MAC_COMMAND, false);

            set_perf_per_parambox_title();

            // When the PER window is not shown, only the sync option's visibility is updated, and
            // the charts are disabled at the end.
            if (CK_SHOW_PER_WIN.Checked == true)
            {
                if (SelReport == perf.TEST_PERF_PER_RX1 ||
                    SelReport == perf.TEST_PERF_PER_RX2)
                {
                    // The PER chart is enabled only while the performance main menu is selected;
                    // the checkboxes below are still updated either way.
                    if (rwc.selected_main_menu != rwc.MAIN_MENU_PERF)
                    {
                        set_perf_per_pow_disable();
                    }
                    else
                    {
                        set_perf_per_chart_enable();
                    }                    

                    // Flag value 1 handles class first and DUT type second; any value other than 0
                    // or 1 skips all checkbox setup but still redraws the PER graphs.
                    if (rwc.gAtest_flag == 1)
                    {
                        // Class A labels the first graph checkbox "RX1" and offers both graphs
                        // plus sync; Class B and C reuse that checkbox as "PING" or "RXC" and hide
                        // the second graph and sync.
                        if (GetText(LB_CFG_CLASS).Contains("Class A") == true)
                        {   // Class A
                            SetText(CK_PER_GRAPH_RX1, "RX1");
                            show_ck_per_graph_rx1();
                            show_ck_per_graph_rx2();                            
                            rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, true);
                        }
                        else
                        {
                            if (GetText(LB_CFG_CLASS).Contains("Class B") == true)
                            {   // Class B                            
                                SetText(CK_PER_GRAPH_RX1, "PING");
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();                                
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class C") == true)
                            {   // Class C
                                SetText(CK_PER_GRAPH_RX1, "RXC");
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();                                
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                            }
                        }

                        // This check runs after the class block, so a gateway always ends with
                        // sync hidden and both graph checkboxes hidden, whatever the class set;
                        // CK_PER_GRAPH_RX1 is then made visible again through Dlg_Visible.
                        if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") == true)
                        {   // gateway
                            hide_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                            rwc.Dlg_Visible(CK_PER_GRAPH_RX1, true);
                            rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                        }
                    }
                    else if (rwc.gAtest_flag == 0)
                    {
                        // Flag value 0 tests DUT type first, and class matters only for an end
                        // device.
                        if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE") == true)
                        {   // end_device
                            if (GetText(LB_CFG_CLASS).Contains("Class B") == true)
                            {   // Class B
                                SetText(CK_PER_GRAPH_RX1, "PING");
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class C") == true)
                            {   // Class C
                                SetText(CK_PER_GRAPH_RX1, "RXC");
                                show_ck_per_graph_rx1();
                                hide_ck_per_graph_rx2();
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class A") == true)
                            {   // Class A
                                SetText(CK_PER_GRAPH_RX1, "RX1");
                                show_ck_per_graph_rx1();
                                show_ck_per_graph_rx2();
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, true);
                            }

                            // A second pass on sync by test item index: items below
                            // perf.IDX_END_OF_RX1 keep the class rule just applied, and items at
                            // or after it show sync for every class. Example: end device, Class B,
                            // index equal to IDX_END_OF_RX1 gives the "PING" label and no second
                            // graph, with sync hidden at the class step and then shown here.
                            if (perf.gPerfPerTestItemIdx < perf.IDX_END_OF_RX1)
                            {
                                if (GetText(LB_CFG_CLASS).Contains("Class B") == true)
                                {   // Class B                                
                                    rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class C") == true)
                                {   // Class C                                
                                    rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class A") == true)
                                {   // Class A
                                    rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, true);
                                }
                            }
                            else
                            {
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, true);
                            }
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") == true)
                        {   // gateway
                            // Unlike the flag-1 gateway path, this one checks the first graph and
                            // does not make CK_PER_GRAPH_RX1 visible again after the hide calls.
                            CK_PER_GRAPH_RX1.Checked = true;
                            rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                            hide_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                        }
                        else
                        {   // not selected yet
                            // With no DUT type recognised, set_perf_per_chart_enable is called
                            // again, so the chart ends enabled even if the menu check above
                            // disabled it.
                            rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                            set_perf_per_chart_enable();
                            show_ck_per_graph_rx1();
                            hide_ck_per_graph_rx2();
                        }
                    }

                    // Runs for every DUT type and flag value once the PER branch is taken.
                    refresh_per_graphs();
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_POWER)
                {
                    // Power and ED clock reports each enable and redraw their own chart; any other
                    // report value leaves the charts untouched while the PER window is shown.
                    set_perf_pow_chart_enable();
                    refresh_tpow_graphs();
                }
                else if (perf.gPerfTestReportSel == perf.TEST_PERF_ED_CLK)
                {
                    set_perf_edclk_chart_enable();
                    refresh_edclk_graphs();
                }
            }
            else
            {
                // Same sync rules as the PER branch, without touching the graph checkboxes; with
                // flag 1 there is no gateway override here, so a gateway's sync follows its class.
                if (rwc.gAtest_flag == 1)
                {
                    if (GetText(LB_CFG_CLASS).Contains("Class A") == true)
                    {   // Class A                       
                        rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, true);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class B") == true)
                    {   // Class B
                        rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C") == true)
                    {   // Class C                        
                        rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                    }
                }
                else if (rwc.gAtest_flag == 0)
                {
                    if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE") == true)
                    {   // end_device
                        if (GetText(LB_CFG_CLASS).Contains("Class B") == true)
                        {   // Class B
                            rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class C") == true)
                        {   // Class C
                            rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class A") == true)
                        {    // Class A
                            rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, true);
                        }

                        // Items at or after perf.IDX_END_OF_RX1 show sync regardless of class,
                        // matching the PER branch.
                        if (perf.gPerfPerTestItemIdx < perf.IDX_END_OF_RX1)
                        {
                            if (GetText(LB_CFG_CLASS).Contains("Class B") == true)
                            {   // Class B                                
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class C") == true)
                            {   // Class C                                
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class A") == true)
                            {   // Class A
                                rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, true);
                            }
                        }
                        else
                        {
                            rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, true);
                        }
                    }
                    else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") == true)
                    {   // gateway                       
                        rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                    }
                    else
                    {   // not selected yet                       
                        rwc.Dlg_Visible(CK_PERF_PARAM_SYNC, false);
                    }
                }
                // Runs for every flag value, so the PER and power charts end disabled whenever the
                // PER window checkbox is cleared.
                set_perf_per_pow_disable();
            }
        }

        /// <summary>
        /// The display updates run only when rwc.gAtest_flag is 0. Showing the current work,
        /// loading gateway auto-test settings and results, and setting the log viewer run for every
        /// flag value.
        /// </summary>
        private void set_perf_menu_ato_sub()
        {
            if (rwc.gAtest_flag == 0)
            {
                close_my_popup();
                set_cmd_2_dut_certi_visible();

                // Each sub-tab writes its own total elapsed time into the same label through
                // time_to_string.
                if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                {
                    rwc.Dlg_Visible(GR_GW_AUTO_REPORT_OPT, false);
                    set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);
                    SetText(LB_ELAPSED_TIME_TOTAL, time_to_string(perf.gPerfPerTotElapsedTime));
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                {
                    SetText(LB_ELAPSED_TIME_TOTAL, time_to_string(perf.gPerfLbtTotElapsedTime));
                    // Switching to the LBT sub-tab empties richTextBox1.
                    richTextBox1.Text = "";
                }
                else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    rwc.Dlg_Visible(GR_GW_AUTO_REPORT_OPT, true);
                    SetText(LB_ELAPSED_TIME_TOTAL, time_to_string(perf.gPerfNonRegTotElapsedTime));
                }
                // Test item visibility is rebuilt only while rwc.gOpeningDutDataflag is 0.
                if (rwc.gOpeningDutDataflag == 0)
                {
                    setup_test_item_vis_ato_class_n_mode_in_perftab();
                }
                set_perf_sel_sub_color();

                // richTextBox1 is also cleared when INVALID_PRJ_DUT returns true, whichever
                // sub-tab is selected.
                if (INVALID_PRJ_DUT() == true)
                {
                    richTextBox1.Clear();
                }

            }
            show_current_work(2);
            // The gateway auto-test parameters and stored results for perf.gCurGwTestSel are
            // reloaded on every call with that sub-tab selected, outside the flag check.
            if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
            {
                set_perf_gw_auto_params(perf.gCurGwTestSel);
                read_perf_gw_nrt_test_result_from_file(perf.gCurGwTestSel);
            }

            // set_log_viewer runs last on every path.
            set_log_viewer();
        }
        #endregion
    }
}
