/*
 * Saves and clears the gateway test log, reacts to the chart display options, enlarges one of four
 * result charts, and paints each result chart with its red limit mask. Each Paint handler first
 * checks gAllNrtChartDoNotUpdate and a per-panel busy flag, then calls a paint_PN_* method only
 * while the panel is visible. That method sets a shared rwc.gUpdating_* flag, refreshes
 * RTB_GW_AUTO_INFO from the current testing packet, and hands the *_TESTED_VAL arrays
 * (rwc.gAtest_flag 0) or the *_TESTING_VAL arrays (rwc.gAtest_flag 1) to a draw_* routine.
 * DrawLimitLine takes a three-point mask from ApplyNrtChartLimit and maps each point into panel
 * pixels with ConvertNrtToPixel. The option checkboxes set rwc.gResizeGwPN to 1 before calling
 * renew_gw_auto_test_graph_and_text.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using static System.Convert;
using Newtonsoft.Json;
using CefSharp;

namespace PritaVel
{
    public partial class Form1
    {
        /// <summary>
        /// Writes the log box as plain text into PrjData.DutPath and opens it; the name joins the
        /// DUT name text, a suffix for the selected test and the current time passed through
        /// remove_colon, e.g. DUT name "A" with the sensitivity test selected gives
        /// DutPath\A_GW_SENSITIVITY_&lt;time&gt;.txt.
        /// </summary>
        private void BT_SAVE_GW_JSON_MSG_Click(object sender, EventArgs e)
        {
            string fn;

            try
            {
                // Nothing is written when INVALID_PRJ() reports true, and nothing when the log box
                // holds no text.
                if (INVALID_PRJ())
                {
                    return;
                }

                if (RTB_GW_TESTING_LOG.Text.Length == 0)
                    return;

                // The name starts empty and is only filled below when a branch matches.
                fn = "";
                // With rwc.gAtest_flag 0 the suffix follows perf.gCurGwTestSel, checked against
                // six test indices in turn; any other flag value gives the plain name
                // "<DUT>_<time>.txt" with no test suffix.
                if (rwc.gAtest_flag == 0)
                {
                    if (perf.gCurGwTestSel == perf.PERF_GW_NST_TXPOW_TEST_IDX)
                    {
                        fn = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_TX_PW_RESULT_" + remove_colon(DateTime.Now.ToString()) + ".txt";
                    }
                    if (perf.gCurGwTestSel == perf.PERF_GW_NST_RSSI_TEST_IDX)
                    {
                        fn = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_PER_RSSI_RESULT_" + remove_colon(DateTime.Now.ToString()) + ".txt";
                    }
                    if (perf.gCurGwTestSel == perf.PERF_GW_NST_SENS_TEST_IDX)
                    {
                        fn = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_SENSITIVITY_" + remove_colon(DateTime.Now.ToString()) + ".txt";
                    }
                    if (perf.gCurGwTestSel == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX)
                    {
                        fn = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_FREQ_TOL_" + remove_colon(DateTime.Now.ToString()) + ".txt";
                    }
                    if (perf.gCurGwTestSel == perf.PERF_GW_NST_CW_INF_TEST_IDX)
                    {
                        fn = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_CW_IMM_" + remove_colon(DateTime.Now.ToString()) + ".txt";
                    }
                    if (perf.gCurGwTestSel == perf.PERF_GW_NST_ADJ_TEST_IDX)
                    {
                        fn = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_IMD_" + remove_colon(DateTime.Now.ToString()) + ".txt";
                    }
                }
                else
                {
                    fn = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_" + remove_colon(DateTime.Now.ToString()) + ".txt";
                }
                // PlainText writes only the characters of the log, without RTF formatting.
                RTB_GW_TESTING_LOG.SaveFile(fn, RichTextBoxStreamType.PlainText);
                // Starting a .txt path through the shell opens it in the program Windows
                // associates with that extension; where none opens it (Mono), the saved file
                // stays unopened and no error is shown.
                try
                {
                    System.Diagnostics.Process.Start(fn);
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Empties the gateway testing log box that the save button writes to disk.
        /// </summary>
        private void BT_CLEAR_GW_PACKET_LOG_Click(object sender, EventArgs e)
        {
            RTB_GW_TESTING_LOG.Clear();
        }

        /// <summary>
        /// Returns without redrawing while rwc.gwt_nrt_result_update_wait_flag or
        /// rwc.gCreatingGwtNrtReport is 1; otherwise it flags a panel resize and rebuilds graphs
        /// and text.
        /// </summary>
        private void CK_GW_AUTO_SHOW_RESULT_F1_CheckedChanged(object sender, EventArgs e)
        {
            if (rwc.gwt_nrt_result_update_wait_flag == 1)
                return;
            if (rwc.gCreatingGwtNrtReport == 1)
                return;
            rwc.gResizeGwPN = 1;

            renew_gw_auto_test_graph_and_text();
        }

        /// <summary>
        /// Same two guards and redraw as the F1 result checkbox above.
        /// </summary>
        private void CK_GW_AUTO_SHOW_RESULT_SF7_CheckedChanged(object sender, EventArgs e)
        {
            if (rwc.gwt_nrt_result_update_wait_flag == 1)
                return;
            if (rwc.gCreatingGwtNrtReport == 1)
                return;
            rwc.gResizeGwPN = 1;

            renew_gw_auto_test_graph_and_text();
        }
       
        /// <summary>
        /// Flips the button caption between "-" and "+"; any caption other than "-" becomes "-".
        /// </summary>
        private void change_bt_text_p_m(Button myBT)
        {
            myBT.Text = (myBT.Text.Equals("-")) ? "+" : "-";
        }

        /// <summary>
        /// Reads the caption after the click handler has flipped it: "-" enlarges the chart in PN,
        /// any other caption shows all four charts again.
        /// </summary>
        private void set_gw_test_pn_enlarge(Panel PN, Button BT)
        {
            if (BT.Text.Equals("-"))
            {
                // rwc.gPnLarge_isRequested stays 1 while a chart is enlarged and goes back to 0 on
                // restore.
                rwc.gPnLarge_isRequested = 1; //enlarge

                // Code treats SPT_GWT_SNR_PANEL Panel2 as holding SPT_GWT_RSSI and Panel1 as
                // holding SPT_GWT_SNR, so each case shows one outer side and then one inner panel
                // of that side.
                if (PN == PN_RSSI_CH_MEAN_VS_POW)
                {
                    SPT_GWT_SNR_PANEL.Panel2Collapsed = false;
                    SPT_GWT_SNR_PANEL.Panel1Collapsed = true;
                    SPT_GWT_RSSI.Panel1Collapsed = false;
                    SPT_GWT_RSSI.Panel2Collapsed = true;
                }

                if (PN == PN_RSSI_CH_ERR_VS_POW)
                {
                    SPT_GWT_SNR_PANEL.Panel2Collapsed = false;
                    SPT_GWT_SNR_PANEL.Panel1Collapsed = true;
                    SPT_GWT_RSSI.Panel1Collapsed = true;
                    SPT_GWT_RSSI.Panel2Collapsed = false;
                }

                // The SNR and PER charts live in SPT_GWT_SNR, so the outer Panel1 is kept and
                // Panel2 is hidden.
                if (PN == PN_SNR_VS_POW)
                {
                    SPT_GWT_SNR_PANEL.Panel1Collapsed = false;
                    SPT_GWT_SNR_PANEL.Panel2Collapsed = true;
                    SPT_GWT_SNR.Panel1Collapsed = false;
                    SPT_GWT_SNR.Panel2Collapsed = true;
                }
                if (PN == PN_PER_VS_POW)
                {
                    SPT_GWT_SNR_PANEL.Panel1Collapsed = false;
                    SPT_GWT_SNR_PANEL.Panel2Collapsed = true;
                    SPT_GWT_SNR.Panel1Collapsed = true;
                    SPT_GWT_SNR.Panel2Collapsed = false;
                }
            }
            else
            {
                // Restore clears every collapse flag on all three splitters, whichever chart was
                // enlarged.
                SPT_GWT_SNR_PANEL.Panel2Collapsed = false;
                SPT_GWT_SNR_PANEL.Panel1Collapsed = false;
                SPT_GWT_RSSI.Panel1Collapsed = false;
                SPT_GWT_RSSI.Panel2Collapsed = false;
                SPT_GWT_SNR.Panel1Collapsed = false;
                SPT_GWT_SNR.Panel2Collapsed = false;

                rwc.gPnLarge_isRequested = 0; // recover size
            }
            // Repaints the charts so they are drawn at the new panel sizes.
            invalidate_gw_auto_graph();
        }

        /// <summary>
        /// The caption is flipped before the layout call, so a "+" button becomes "-" and enlarges
        /// the error chart, and a second click turns it back to "+" and restores; the sender must
        /// be a Button for the cast.
        /// </summary>
        private void BT_GW_RSSICH_ERR_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m((Button)sender);
            set_gw_test_pn_enlarge(PN_RSSI_CH_ERR_VS_POW, (Button)sender);
        }
        /// <summary>
        /// Same toggle for the mean RSSI chart.
        /// </summary>
        private void BT_GW_RSSICH_MEAN_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m((Button)sender);
            set_gw_test_pn_enlarge(PN_RSSI_CH_MEAN_VS_POW, (Button)sender);
        }

        /// <summary>
        /// Same toggle for the SNR chart.
        /// </summary>
        private void BT_GW_SNR_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m((Button)sender);
            set_gw_test_pn_enlarge(PN_SNR_VS_POW, (Button)sender);
        }

        /// <summary>
        /// Same toggle for the PER chart.
        /// </summary>
        private void BT_GW_PER_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m((Button)sender);
            set_gw_test_pn_enlarge(PN_PER_VS_POW, (Button)sender);
        }
        /// <summary>
        /// Legend, dot and thick-line options skip only while rwc.gCreatingGwtNrtReport is 1;
        /// unlike the result checkboxes they do not check the update-wait flag.
        /// </summary>
        private void CK_SHOW_GW_LEGEND_CheckedChanged(object sender, EventArgs e)
        {
            if (rwc.gCreatingGwtNrtReport == 1)
                return;
            rwc.gResizeGwPN = 1;

            renew_gw_auto_test_graph_and_text();
        }
        private void CK_SHOW_GW_GRAPH_DOT_CheckedChanged(object sender, EventArgs e)
        {
            if (rwc.gCreatingGwtNrtReport == 1)
                return;
            rwc.gResizeGwPN = 1;

            renew_gw_auto_test_graph_and_text();
        }

        private void CK_GWT_NRT_GRAPH_THICK_CheckedChanged(object sender, EventArgs e)
        {
            if (rwc.gCreatingGwtNrtReport == 1)
                return;
            rwc.gResizeGwPN = 1;

            renew_gw_auto_test_graph_and_text();
        }

        /// <summary>
        /// Maps a mask point in chart units to panel pixels; x is x_start plus (pts.X - relative_x)
        /// times x_resol, while y depends on chart_name, and the result is (0,0) when the mask
        /// checkbox is off or the name has no mapping.
        /// </summary>
        PointF ConvertNrtToPixel(PointF pts, float relative_x, float x_start, float x_stop, float x_resol, float y_start, float y_stop, float y_resol, string chart_name)
        {
            int x = 0;
            int y = 0;

            // With CK_SHOW_NRT_MASK unchecked every point becomes (0,0), so the three points
            // collapse to a single pixel.
            if (CK_SHOW_NRT_MASK.Checked == false)
            {
                return new PointF(x, y);
            }

            if (chart_name == "SNR_VS_POWER")
            {
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("ConvertNrtToPixel() SNR_VS_POWER:");
                }
                // y_start is the pixel of value 0 and screen y grows downward, so higher values go
                // up; e.g. pts (-120, 5), relative_x -140, x_start 60, x_resol 4, y_start 300,
                // y_resol 10 gives (140, 250).
                x = (int)(x_start + (pts.X - relative_x) * x_resol);
                y = (int)(y_start - pts.Y * y_resol);
            }
            else if (chart_name == "PER_VS_POWER")
            {
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("ConvertNrtToPixel() PER_VS_POWER:");
                }
                x = (int)(x_start + (pts.X - relative_x) * x_resol);
                // Y is read as a percent: 0 lands on y_stop and 100 on y_start, e.g. y_start 20,
                // y_stop 220, Y 10 gives 220 - 0.1 * 200 = 200.
                y = (int)(y_stop - (pts.Y / 100) * (y_stop - y_start));
            }
            else if (chart_name == "MEAN_RSSI")
            {
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("ConvertNrtToPixel() MEAN_RSSI:");
                }
                x = (int)(x_start + (pts.X - relative_x) * x_resol);
                y = (int)(y_start - pts.Y * y_resol);
            }
            else if (chart_name == "RSSI_ERR")
            {
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("ConvertNrtToPixel() RSSI_ERR:");
                }
                x = (int)(x_start + (pts.X - relative_x) * x_resol);
                // Zero sits halfway between y_start and y_stop so errors of both signs fit; e.g.
                // y_start 20, y_stop 220, Y 3, y_resol 10 gives 120 - 30 = 90.
                y = (int)((y_stop + y_start) / 2 - pts.Y * y_resol);
            }
            else if (chart_name == "SENSITIVITY")
            {
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("ConvertNrtToPixel() SENSITIVITY:");
                }
                x = (int)(x_start + (pts.X - relative_x) * x_resol);
                // Same percent scale as the PER chart.
                y = (int)(y_stop - (pts.Y / 100) * (y_stop - y_start));
            }
            else if (chart_name == "FREQ_ERR")
            {
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("ConvertNrtToPixel() FREQ_ERR:");
                }
                x = (int)(x_start + (pts.X - relative_x) * x_resol);
                // Same percent scale as the PER chart.
                y = (int)(y_stop - (pts.Y / 100) * (y_stop - y_start));
            }
            else if (chart_name == "CW_IMMUNITY")
            {
                // No mapping is made for this chart, so its points stay (0,0).
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("ConvertNrtToPixel() CW_IMMUNITY:");
                }
            }
            else
            {
                if (CK_SHOW_DEBUG_WIN.Checked)
                {
                    myDebug_msg("ConvertNrtToPixel() NA:");
                }
            }
            // Logs the pixel result, and the int casts above have already dropped any fraction of
            // a pixel.
            if (CK_SHOW_DEBUG_WIN.Checked)
            {
                myDebug_msg(String.Format(":pts=({0},{1})", x, y));
            }

            return new PointF(x, y);
        }

        /// <summary>
        /// Draws the mask as a two-segment red polyline through the three points that
        /// ApplyNrtChartLimit returns; upperlower is passed on to pick the mask and defaults to
        /// "lower".
        /// </summary>
        private void DrawLimitLine(Graphics g, float relative_x, float x_start, float x_stop, float x_resol, float y_start, float y_stop, float y_resol, string chart_name, string upperlower = "lower")
        {
            Color color = Color.Red;
            (PointF, PointF, PointF) limitMask = ApplyNrtChartLimit(chart_name, upperlower);
            if (CK_SHOW_DEBUG_WIN.Checked)
            {
                myDebug_msg("DrawLimitLine():" + chart_name + ":" + upperlower + ":" + limitMask.ToString());
            }

            // The 1-pixel pen is disposed when the using block ends.
            using (Pen pen = new Pen(color, 1))
            {
                // All three points use the same chart_name mapping, so they must share one set of
                // axis values.
                PointF[] pts = { ConvertNrtToPixel(limitMask.Item1, relative_x, x_start, x_stop, x_resol, y_start, y_stop, y_resol, chart_name),
                             ConvertNrtToPixel(limitMask.Item2, relative_x, x_start, x_stop, x_resol, y_start, y_stop, y_resol, chart_name),
                             ConvertNrtToPixel(limitMask.Item3, relative_x, x_start, x_stop, x_resol, y_start, y_stop, y_resol, chart_name)
                             };
                g.DrawLines(pen, pts);
            }
        }

        /// <summary>
        /// A set busy flag makes any paint request that arrives while this chart is still being
        /// drawn return at once.
        /// </summary>
        private void PN_RSSI_CH_ERR_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            if (gAllNrtChartDoNotUpdate)
            {
                return;
            }

            // update chart only a time, other requested are ignored.
            if (gPaint_flag_PN_RSSI_CH_ERR_VS_POW)
            {
                return;
            }

            gPaint_flag_PN_RSSI_CH_ERR_VS_POW = true;
            // Hidden panels are skipped, yet the busy flag is still set and cleared around the
            // check.
            if (((Panel)sender).Visible == true)
            {
                paint_PN_NRT_RSSI_CH_ERR_VS_POW(PN_RSSI_CH_ERR_VS_POW, e);
            }
            // Clearing the flag here lets the next paint request through.
            gPaint_flag_PN_RSSI_CH_ERR_VS_POW = false;
        }

        /// <summary>
        /// Same gate as the RSSI error chart, around the SNR paint.
        /// </summary>
        private void PN_SNR_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            if (gAllNrtChartDoNotUpdate)
            {
                return;
            }
            
            // update chart only a time, other requested are ignored.
            if (gPaint_flag_PN_SNR_VS_POW)
            {
                return;
            }

            gPaint_flag_PN_SNR_VS_POW = true;
            if (((Panel)sender).Visible == true)
            {
                paint_PN_NRT_SNR_VS_POW(PN_SNR_VS_POW, e);
            }
            gPaint_flag_PN_SNR_VS_POW = false;
        }

        /// <summary>
        /// Same gate as the RSSI error chart, around the mean RSSI paint.
        /// </summary>
        private void PN_RSSI_CH_MEAN_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            if (gAllNrtChartDoNotUpdate)
            {
                return;
            }
            
            // update chart only a time, other requested are ignored.
            if (gPaint_flag_PN_RSSI_CH_MEAN_VS_POW)
            {
                return;
            }

            gPaint_flag_PN_RSSI_CH_MEAN_VS_POW = true;
            if (((Panel)sender).Visible == true)
            {
                paint_PN_NRT_RSSI_CH_MEAN_VS_POW(PN_RSSI_CH_MEAN_VS_POW, e);
            }
            gPaint_flag_PN_RSSI_CH_MEAN_VS_POW = false;
        }

        /// <summary>
        /// Same gate as the RSSI error chart, around the PER paint.
        /// </summary>
        private void PN_PER_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            if (gAllNrtChartDoNotUpdate)
            {
                return;
            }
            
            // update chart only a time, other requested are ignored.
            if (gPaint_flag_PN_PER_VS_POW)
            {
                return;
            }

            gPaint_flag_PN_PER_VS_POW = true;
            if (((Panel)sender).Visible == true)
            {
                paint_PN_NRT_PER_VS_POW(PN_PER_VS_POW, e);
            }
            gPaint_flag_PN_PER_VS_POW = false;
        }

        /// <summary>
        /// Same gate as the RSSI error chart, around the sensitivity paint.
        /// </summary>
        private void PN_SENS_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            if (gAllNrtChartDoNotUpdate)
            {
                return;
            }
            
            // update chart only a time, other requested are ignored.
            if (gPaint_flag_PN_SENS_VS_POW)
            {
                return;
            }

            gPaint_flag_PN_SENS_VS_POW = true;
            if (((Panel)sender).Visible == true)
            {
                paint_PN_NRT_SENS_VS_POW(PN_SENS_VS_POW, e);
            }
            gPaint_flag_PN_SENS_VS_POW = false;
        }

        private void PN_OPOW_VS_IPOW_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Same gate as the RSSI error chart, around the frequency offset paint.
        /// </summary>
        private void PN_PER_VS_FOFFSET_Paint(object sender, PaintEventArgs e)
        {
            if (gAllNrtChartDoNotUpdate)
            {
                return;
            }
            
            // update chart only a time, other requested are ignored.
            if (gPaint_flag_PN_PER_VS_FOFFSET)
            {
                return;
            }

            gPaint_flag_PN_PER_VS_FOFFSET = true;
            if (((Panel)sender).Visible == true)
            {
                paint_PN_NRT_PER_VS_FOFFSET(PN_PER_VS_FOFFSET, e);
            }
            gPaint_flag_PN_PER_VS_FOFFSET = false;
        }

        /// <summary>
        /// Same gate as the RSSI error chart, around the CW interference paint.
        /// </summary>
        private void PN_CW_INF_RESULT_Paint(object sender, PaintEventArgs e)
        {
            if (gAllNrtChartDoNotUpdate)
            {
                return;
            }

            // update chart only a time, other requested are ignored.
            if (gPaint_flag_PN_CW_INF_RESULT)
            {
                return;
            }

            gPaint_flag_PN_CW_INF_RESULT = true;
            if (((Panel)sender).Visible == true)
            {
                paint_PN_NRT_PN_CW_INF_RESULT(PN_CW_INF_RESULT, e);
            }
            gPaint_flag_PN_CW_INF_RESULT = false;
        }


        /// <summary>
        /// Copies the shown-result check boxes, one per frequency and one per data rate, into
        /// perf.NRT_SENS_FREQ_CHECKED and perf.NRT_SENS_SF_CHECKED, the selections the gateway
        /// graphs are drawn with.
        /// </summary>
        private void update_gw_sens_checked()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                perf.NRT_SENS_FREQ_CHECKED[i] = CK_GW_AUTO_SHOW_RESULT_F[i].Checked;
            }
            for (int i = 0; i < perf.GW_AUTO_NUM_SF; i++)
            {
                perf.NRT_SENS_SF_CHECKED[i] = CK_GW_AUTO_SHOW_RESULT_SF[i].Checked;
            }
        }

        /// <summary>
        /// ref_sensitiviy is passed unchanged to draw_gwt_nrt_sens_result as its reference values.
        /// </summary>
        private void paint_PN_NRT_SENS_VS_POW(Panel pn, PaintEventArgs e)
        {
            double[] ref_sensitiviy = { -140, 5, 8 };
            
            // rwc.gUpdating_gwt_nrt_sens_graph is a second guard shared through rwc; while it is 1
            // the call runs let_resize_do and draws nothing.
            if (rwc.gUpdating_gwt_nrt_sens_graph == 1)
            {
                let_resize_do();
                return;
            }

            rwc.gUpdating_gwt_nrt_sens_graph = 1;
            myDebug_msg("paint_PN_NRT_SENS_VS_POW()");
            // update_gw_sens_checked runs before drawing, so the SF and frequency selections
            // passed below are current.
            update_gw_sens_checked();

            // The info text is built from the current sensitivity testing packet and is both shown
            // in RTB_GW_AUTO_INFO and drawn on the chart.
            string testing_info = gw_auto_result_info(perf.gGwSENSTestingPkt, 16);
            RTB_GW_AUTO_INFO.Text = testing_info;
            // rwc.gAtest_flag 0 draws GW_SENS_TESTED_VAL and 1 draws GW_SENS_TESTING_VAL; any
            // other value leaves the panel undrawn.
            if (rwc.gAtest_flag == 0)
            {
                draw_gwt_nrt_sens_result(pn, e.Graphics, perf.GW_SENS_TESTED_VAL,
                        perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED, ref_sensitiviy, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info);
            }
            else if (rwc.gAtest_flag == 1)
            {
                draw_gwt_nrt_sens_result(pn, e.Graphics, perf.GW_SENS_TESTING_VAL, 
                        perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED, ref_sensitiviy, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info);
            }
            
            // The busy flag is cleared only after the 10 ms pause.
            Thread.Sleep(10);
            rwc.gUpdating_gwt_nrt_sens_graph = 0;
        }

        /// <summary>
        /// Frequency offset chart; same guard, info refresh and TESTED/TESTING choice as the
        /// sensitivity chart, using the offset packet and GW_FOFS arrays.
        /// </summary>
        private void paint_PN_NRT_PER_VS_FOFFSET(Panel pn, PaintEventArgs e)
        {
            if (rwc.gUpdating_gwt_nrt_ftol_graph == 1)
            {
                let_resize_do();
                return;
            }

            rwc.gUpdating_gwt_nrt_ftol_graph = 1;
            update_gw_sens_checked();
            myDebug_msg("updating foffset graph(GWT)");

            string testing_info = gw_auto_result_info(perf.gGwFofsTestingPkt, 16);
            RTB_GW_AUTO_INFO.Text = testing_info;
            if (rwc.gAtest_flag == 0)
            {
                draw_gwt_nrt_fofs_result(pn, e.Graphics, perf.GW_FOFS_TESTED_VAL, 
                        perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info);
            }
            else if (rwc.gAtest_flag == 1)
            {
                draw_gwt_nrt_fofs_result(pn, e.Graphics,
                     perf.GW_FOFS_TESTING_VAL, 
                     perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info);
            }

            Thread.Sleep(10);
            rwc.gUpdating_gwt_nrt_ftol_graph = 0;
        }

        /// <summary>
        /// Clock offset chart; it passes an empty info string and perf.gCkPerGraph and leaves
        /// RTB_GW_AUTO_INFO unchanged.
        /// </summary>
        private void paint_PN_EDT_PER_VS_CLKOFS(Panel pn, PaintEventArgs e)
        {
            if (rwc.gUpdating_gwt_edt_clkofs_graph == 1)
            {
                let_resize_do();
                return;
            }

            rwc.gUpdating_gwt_edt_clkofs_graph = 1;
            myDebug_msg("updating coffset graph(EDT)");

            string testing_info = "";
            if (rwc.gAtest_flag == 0)
            {
                myDebug_msg("showing measured()");
                draw_edt_clk_ofs_result(pn, e.Graphics, perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL, perf.gCkPerGraph, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info);
            }
            else if (rwc.gAtest_flag == 1)
            {
                myDebug_msg("showing measuring()");
                draw_edt_clk_ofs_result(pn, e.Graphics, perf.LORA_PERF_ED_CLK_MEASURING_PER_VAL, perf.gCkPerGraph, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info);
            }
            Thread.Sleep(10);
            rwc.gUpdating_gwt_edt_clkofs_graph = 0;
        }

        /// <summary>
        /// Mean RSSI chart, guarded by its own rwc.gUpdating_gwt_nrt_rssi_m_graph flag.
        /// </summary>
        private void paint_PN_NRT_RSSI_CH_MEAN_VS_POW(Panel pn, PaintEventArgs e)
        {
            if (rwc.gUpdating_gwt_nrt_rssi_m_graph == 1)
            {
                let_resize_do();
                return;
            }

            rwc.gUpdating_gwt_nrt_rssi_m_graph = 1;

            myDebug_msg("paint_PN_NRT_RSSI_CH_MEAN_VS_POW()");
            update_gw_sens_checked();

            string testing_info = gw_auto_result_info(perf.gGwRssiTestingPkt, 16);
            RTB_GW_AUTO_INFO.Text = testing_info;

            // With rwc.gAtest_flag 0 the stop power comes from perf.gGwNrtRssiStopPow; with 1 it
            // is the current NUM_GW_RSSI_POW_STOP value, truncated to int.
            if (rwc.gAtest_flag == 0)
            {
                draw_gwt_nrt_rssi_ch_mean_result(pn, e.Graphics, perf.GW_RSSI_TESTED_VAL, perf.NRT_SENS_SF_CHECKED, 
                                    perf.NRT_SENS_FREQ_CHECKED, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, 
                                    CK_GWT_NRT_GRAPH_THICK.Checked, testing_info, perf.gGwNrtRssiStopPow);
            }
            else if (rwc.gAtest_flag == 1)
            {
                draw_gwt_nrt_rssi_ch_mean_result(pn, e.Graphics, perf.GW_RSSI_TESTING_VAL, perf.NRT_SENS_SF_CHECKED, 
                                    perf.NRT_SENS_FREQ_CHECKED, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, 
                                    CK_GWT_NRT_GRAPH_THICK.Checked, testing_info, (int)NUM_GW_RSSI_POW_STOP.Value);
            }

            Thread.Sleep(10);
            rwc.gUpdating_gwt_nrt_rssi_m_graph = 0;
        }

        /// <summary>
        /// PER chart; it picks the stop power the same way as the mean RSSI chart.
        /// </summary>
        private void paint_PN_NRT_PER_VS_POW(Panel pn, PaintEventArgs e)
        {
            if (rwc.gUpdating_gwt_nrt_per_graph == 1)
            {
                let_resize_do();
                return;
            }

            rwc.gUpdating_gwt_nrt_per_graph = 1;

            update_gw_sens_checked();
            string testing_info = gw_auto_result_info(perf.gGwPERTestingPkt, 16);
            RTB_GW_AUTO_INFO.Text = testing_info;
            if (rwc.gAtest_flag == 0)
            {
                draw_gwt_nrt_per_result(pn, e.Graphics, perf.GW_PER_TESTED_VAL, perf.NRT_SENS_SF_CHECKED, 
                                        perf.NRT_SENS_FREQ_CHECKED, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, 
                                        CK_GWT_NRT_GRAPH_THICK.Checked, testing_info, perf.gGwNrtRssiStopPow);
            }
            else if (rwc.gAtest_flag == 1)
            {

                draw_gwt_nrt_per_result(pn, e.Graphics, 
                    perf.GW_PER_TESTING_VAL, perf.NRT_SENS_SF_CHECKED, 
                    perf.NRT_SENS_FREQ_CHECKED, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, 
                    CK_GWT_NRT_GRAPH_THICK.Checked, testing_info, (int)NUM_GW_RSSI_POW_STOP.Value);
            }
            Thread.Sleep(10);
            rwc.gUpdating_gwt_nrt_per_graph = 0;
        }
        /// <summary>
        /// SNR chart; it sets rwc.gUpdating_gwt_nrt_snr_graph without first testing it, and draws
        /// from the RSSI packet and GW_RSSI arrays.
        /// </summary>
        private void paint_PN_NRT_SNR_VS_POW(Panel pn, PaintEventArgs e)
        {
            rwc.gUpdating_gwt_nrt_snr_graph = 1;
            myDebug_msg("paint_PN_NRT_SNR_VS_POW()");
            update_gw_sens_checked();

            string testing_info = gw_auto_result_info(perf.gGwRssiTestingPkt, 16);
            RTB_GW_AUTO_INFO.Text = testing_info;

            if (rwc.gAtest_flag == 0)
            {
                draw_gwt_nrt_snr_result(pn, e.Graphics, perf.GW_RSSI_TESTED_VAL, perf.NRT_SENS_SF_CHECKED, 
                        perf.NRT_SENS_FREQ_CHECKED, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info, perf.gGwNrtRssiStopPow);
            }
            else if (rwc.gAtest_flag == 1)
            {
                draw_gwt_nrt_snr_result(pn, e.Graphics, perf.GW_RSSI_TESTING_VAL,
                                    perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED, CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info, (int)NUM_GW_RSSI_POW_STOP.Value);
            }
            Thread.Sleep(10);
            rwc.gUpdating_gwt_nrt_snr_graph = 0;
        }

        /// <summary>
        /// While the SNR flag is 1 this chart returns at once, without calling let_resize_do.
        /// </summary>
        private void paint_PN_NRT_RSSI_CH_ERR_VS_POW(Panel pn, PaintEventArgs e)
        {
            if (rwc.gUpdating_gwt_nrt_snr_graph == 1)
            {
                return;
            }
            // Its own busy flag is checked only after the SNR flag.
            if (rwc.gUpdating_gwt_nrt_rssi_e_graph == 1)
            {
                let_resize_do();
                return;
            }

            rwc.gUpdating_gwt_nrt_rssi_e_graph = 1;

            myDebug_msg("paint_PN_NRT_RSSI_CH_ERR_VS_POW()");
            update_gw_sens_checked();

            string testing_info = gw_auto_result_info(perf.gGwRssiTestingPkt, 16);
            RTB_GW_AUTO_INFO.Text = testing_info;

            // Uses the same RSSI arrays and stop power choice as the mean RSSI chart.
            if (rwc.gAtest_flag == 0)
            {
                draw_gwt_nrt_rssi_ch_err_result(pn, e.Graphics, perf.GW_RSSI_TESTED_VAL,
                     perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED, 
                     CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info, perf.gGwNrtRssiStopPow);
            }
            else if (rwc.gAtest_flag == 1)
            {
                draw_gwt_nrt_rssi_ch_err_result(pn, e.Graphics, perf.GW_RSSI_TESTING_VAL,
                     perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED, 
                     CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info, (int)NUM_GW_RSSI_POW_STOP.Value);
            }
            Thread.Sleep(10);
            rwc.gUpdating_gwt_nrt_rssi_e_graph = 0;
        }

        /// <summary>
        /// CW interference chart; the mask checkbox state goes straight to the draw routine,
        /// together with the offset count, durations and spec arrays.
        /// </summary>
        private void paint_PN_NRT_PN_CW_INF_RESULT(Panel pn, PaintEventArgs e)
        {
            if (rwc.gUpdating_gwt_nrt_cwinf_graph == 1)
            {
                let_resize_do();
                return;
            }

            rwc.gUpdating_gwt_nrt_cwinf_graph = 1;

            myDebug_msg("paint_PN_NRT_PN_CW_INF_RESULT()");

            update_gw_sens_checked();

            string testing_info = gw_auto_result_info(perf.gGwCwTestingPkt, 16);
            RTB_GW_AUTO_INFO.Text = testing_info;


            // rwc.gAtest_flag picks CW_INF_COND_TESTED and CW_INF_TESTED_VAL for 0, or the TESTING
            // pair for 1.
            if (rwc.gAtest_flag == 0)
            {
                draw_gwt_nrt_cwinf_result(CK_SHOW_NRT_MASK.Checked, e.Graphics, perf.gNum_cw_inf_fofs, pn, perf.CW_INF_DUR,
                                  perf.CW_INF_SPEC, perf.CW_INF_COND_TESTED, perf.CW_INF_TESTED_VAL,
                                  perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED,
                                  CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info);
            }
            else if (rwc.gAtest_flag == 1)
            {
                draw_gwt_nrt_cwinf_result(CK_SHOW_NRT_MASK.Checked, e.Graphics, perf.gNum_cw_inf_fofs, pn, perf.CW_INF_DUR,
                                  perf.CW_INF_SPEC, perf.CW_INF_COND_TESTING, perf.CW_INF_TESTING_VAL,
                                  perf.NRT_SENS_SF_CHECKED, perf.NRT_SENS_FREQ_CHECKED,
                                  CK_SHOW_GW_LEGEND.Checked, CK_SHOW_GW_GRAPH_DOT.Checked, CK_GWT_NRT_GRAPH_THICK.Checked, testing_info);
            }
            // The busy flag is cleared only after the 10 ms pause.
            Thread.Sleep(10);
            rwc.gUpdating_gwt_nrt_cwinf_graph = 0;
        }
    }
}
