/*
 * Draws four kinds of result chart onto a panel's Graphics: sensitivity against interferer power,
 * sensitivity against signal level, packet error rate against power, and mean channel signal
 * strength. Each method follows the same order: a 24 px title strip, a light-gray grid with axis
 * labels, an optional legend, limit masks where used, then one curve per checked frequency and
 * spreading factor. Result arrays are indexed [frequency, spreading factor, point, field], where
 * one field is a 1-means-tested flag and another holds the value. Margins, fonts, brushes, the
 * per-spreading-factor pens gMyPen, the perf constants and _maskManager are shared form state. The
 * pen widths set here stay in effect after each call returns.
 */
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        //**************************************************
        //*            Graphics for NONSIGNAL              *
        //**************************************************

        private void draw_gwt_nrt_adj_result(Panel PN, Graphics g, double[,,,] RESULT, bool[] sf_check, bool[] freq_check, double[] test_condi, bool show_legend, bool show_dot, bool thick, string title_str)
        {
            // Plots fractional results (0 to 1, shown as 0–100 on the Y axis) against interferer
            // power. The X axis is built from test_condi: [0] is the first label, [1] the label
            // step, and [2] the column count.
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Margins are in pixels from the panel edges. The plot area is the rectangle between
            // (XB, YB) and (XF, YF).
            int XBE = XB_MARGIN_INIT, YBE = YB_MARGIN_INIT, XFE = XF_MARGIN_INIT, YFE = YF_MARGIN_INIT;
            double LT = 1;
            if (thick == true) { LT = 2; }
            // test_condi[2] sets both the number of grid columns and the number of data points
            // read per curve. The Y axis always has 10 rows of 10 percent.
            double X_SPAN_POINT = test_condi[2];
            double Y_SPAN_POINT = 10;

            int i = 0;// iterator

            int rect_w = PN.Size.Width - XBE - XFE;
            int rect_h = PN.Size.Height - YBE - YFE;

            int XB_POINT = XBE;
            int YB_POINT = YBE;

            int XF_POINT = PN.Size.Width - XFE;
            int YF_POINT = PN.Size.Height - YFE;

            // The int cast truncates the column width. For example, a 500 px plot with 7 columns
            // gives 71 px per column, so the last label sits 3 px left of the rectangle's right
            // edge.
            int span_x = (int)((XF_POINT - XB_POINT) / X_SPAN_POINT);
            int span_y = (int)((YF_POINT - YB_POINT) / Y_SPAN_POINT);

            // Fills the 24 px title strip across the panel top with myBr before any text is drawn
            // over it.
            g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24);

            string xlegend_line1 = "INTERFERE POWER (dBm)";

            g.DrawString("SENSITIVITY vs. INTERFERE POWER", myChartTitleStyle, Brushes.Black, 3, 3);
            // The legend's X position is half of the plot width minus an estimate of 4 px per
            // character, measured from the panel's left edge. For example, the 21-character text
            // with a 500 px plot starts at (500 - 84) / 2 = 208.
            g.DrawString(xlegend_line1, myChartFontStyle, Brushes.DimGray, (XF_POINT - XB_POINT - xlegend_line1.Length * 4) / 2, YF_POINT + 14);
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, XB_POINT + perf.RSLT_PN_SCRIPT_POS_X + 50, perf.RSLT_PN_SCRIPT_POS_Y); ;
            g.DrawRectangle(Pens.LightGray, XB_POINT, YB_POINT, rect_w, rect_h);
            // f is the label increment per grid column. It is converted to float only for the
            // label arithmetic.
            float f = Convert.ToSingle(test_condi[1]);

            // Draws one more label than there are vertical lines, because the rightmost grid line
            // is the rectangle edge drawn above.
            for (i = 0; i < X_SPAN_POINT + 1; i++)
            {
                if (i < X_SPAN_POINT)
                {
                    g.DrawLine(Pens.LightGray, XB_POINT + (i * span_x), YB_POINT, XB_POINT + i * span_x, YF_POINT);
                }

                double temp_font = (test_condi[0] + i * f);
                // Because i is never negative, every label is offset 7 px left of its grid line.
                g.DrawString(Convert.ToString(temp_font), myChartFontStyle, Brushes.DimGray, XB_POINT + i * span_x + (i >= 0 ? -7 : -10), YF_POINT + 2);

            }

            // Y labels run from 100 at the top down to 0 at the bottom. Shorter strings are drawn
            // closer to the axis, for example "100" at 19 px left, "50" at 13 px and "0" at 7 px.
            for (i = 0; i < Y_SPAN_POINT + 1; i++)
            {
                g.DrawLine(Pens.LightGray, XB_POINT, YB_POINT + i * span_y, XF_POINT, YB_POINT + i * span_y);
                if (Convert.ToString(100 - i * 10).Length == 4) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 25, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 3) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 19, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 2) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 13, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 1) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 7, (YB_POINT - 7) + i * span_y);
            }
            if (show_legend == true)
            {
                // The large legend is anchored at the plot's right edge, 120 px below the plot
                // top.
                draw_gwt_nrt_gen_legend_box_big(g, XF_POINT, YB_POINT + 120, sf_check, freq_check, show_dot, thick);
            }
            int l = 0;
            int j = 0;

            int fst_x = 0;
            int fst_y = 0;

            double test_rslt = 0;

            float old_x = 0;
            float old_y = 0;

            // Loops over frequencies, then spreading factors. Colour comes from the spreading
            // factor's pen, and the marker shape comes from the frequency index.
            for (l = 0; l < perf.GW_AUTO_NUM_FREQ; l++)
            {
                if (freq_check[l] == true)
                {
                    for (j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                    {
                        if (sf_check[j] == true)
                        {
                            // Sets the width on the shared pen itself, so the width applies to
                            // later drawing with that pen as well.
                            gMyPen[j].Width = (float)LT;
                            old_x = 10000; old_y = 10000;
                            // Reads only indices 0 to X_SPAN_POINT - 1, so the point under the
                            // last X label is never plotted.
                            for (i = 0; i < X_SPAN_POINT; i++)
                            {
                                // Points whose tested flag is not 1 are skipped without changing
                                // old_x. The line then bridges from the last plotted point to the
                                // next one.
                                if (RESULT[l, j, i, perf.TESTED_FALG_IDX] == 1)
                                {
                                    test_rslt = RESULT[l, j, i, perf.PER_VALUE_IDX];
                                    // Values outside 0..1 are not drawn, and old_x is set to the
                                    // 10000 sentinel so the curve is broken there instead of
                                    // joined across the gap.
                                    if (test_rslt <= 1 && test_rslt >= 0)
                                    {
                                        fst_x = (int)(XB_POINT + i * span_x);
                                        // The value is scaled to the full plot height, measured up
                                        // from the bottom. For example, 0.35 with rect_h 300 lands
                                        // 105 px above YF, on the 35 gridline level.
                                        fst_y = (int)(YF_POINT - test_rslt * rect_h);

                                        if (show_dot)
                                        {
                                            // Every point gets a circle. Frequencies 1, 2 and 3
                                            // also get a square, cross or triangle on top, and any
                                            // exception from a marker is discarded.
                                            if (test_rslt >= 0 && test_rslt <= 1) { try { draw_circ_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                            if (l == 0 && test_rslt >= 0 && test_rslt <= 1) { try { draw_circ_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                            if (l == 1 && test_rslt >= 0 && test_rslt <= 1) { try { draw_rect_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                            if (l == 2 && test_rslt >= 0 && test_rslt <= 1) { try { draw_cros_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                            if (l == 3 && test_rslt >= 0 && test_rslt <= 1) { try { draw_tria_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                        }
                                        // Joins the point to the previous one unless this is the
                                        // first column or the previous value was out of range
                                        // (sentinel 10000).
                                        if (i > 0 && old_x != 10000) { try { g.DrawLine(gMyPen[j], old_x, old_y, fst_x, fst_y); } catch (Exception) { } }
                                        old_x = fst_x;
                                        old_y = fst_y;
                                    }
                                    else { old_x = 10000; old_y = 10000; }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plots fractional results against signal level using float geometry, with no truncation
        /// of column widths. The X axis comes from cond: [0] is the first label, [1] the dB step
        /// per column, and [2] the column count. Data points are spaced per dB rather than per
        /// column.
        /// </summary>
        private void draw_gwt_nrt_sens_result(Panel PN, Graphics g, double[,,,] SENS_TEST_RESULT, bool[] sf_check, bool[] freq_check, double[] cond, bool show_legend, bool show_dot, bool thick, string title_str)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            float g_left_margin = XB_MARGIN_INIT, g_top_margin = YB_MARGIN_INIT, g_bottom_margin = YF_MARGIN_INIT, g_right_margin = XF_MARGIN_INIT;

            float LT = 1;
            if (thick == true) LT = 2;

            // cond[2] is the number of columns. The Y axis is fixed at 10 rows of 10 percent.
            float hor_num_of_point = (float)cond[2];
            float ver_num_of_point = 10;

            int i = 0;// iterator

            float rect_w = PN.Size.Width - g_left_margin - g_right_margin;
            float rect_h = PN.Size.Height - g_top_margin - g_bottom_margin;

            float XB_POINT = g_left_margin;
            float YB_POINT = g_top_margin;

            float XF_POINT = PN.Size.Width - g_right_margin;
            float YF_POINT = PN.Size.Height - g_bottom_margin;

            float span_x = (XF_POINT - XB_POINT) / hor_num_of_point;
            float span_y = (YF_POINT - YB_POINT) / ver_num_of_point;

            // dot_tick is the number of pixels per label unit on X. For example, with 60 px
            // columns and a 10 dB step, each data index advances 6 px, so index 25 lands 2.5
            // columns from the left edge.
            float hor_span_num = (float)cond[1];
            float ver_span_num = 10;
            float dot_tick = span_x / hor_span_num;
            // dot_tick_ver is the number of pixels per unit of the 0–100 Y scale, because each of
            // the 10 rows spans 10 units. It is used only to scale the limit masks.
            float dot_tick_ver = span_y / ver_span_num;


            g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24);

            string xAxisLegend = "SIGNAL LEVEL (dBm)";

            g.DrawString("SENSITIVITY vs. POWER", myChartTitleStyle, Brushes.Black, 3, 3);
            g.DrawString(xAxisLegend, myChartFontStyle, Brushes.DimGray, (XF_POINT - XB_POINT - xAxisLegend.Length * 4) / 2, YF_POINT + 14);
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, XB_POINT + perf.RSLT_PN_SCRIPT_POS_X + 50, perf.RSLT_PN_SCRIPT_POS_Y); ;
            g.DrawRectangle(Pens.LightGray, XB_POINT, YB_POINT, rect_w, rect_h);

            for (i = 0; i < hor_num_of_point + 1; i++)
            {
                if (i < hor_num_of_point)
                {
                    g.DrawLine(Pens.LightGray, XB_POINT + (i * span_x), YB_POINT, XB_POINT + i * span_x, YF_POINT);
                }

                double temp_font = (cond[0] + i * hor_span_num);
                // Label values are cond[0] + i * cond[1]. For example, cond = {-140, 10, 4} gives
                // -140, -130, -120, -110 and -100.
                g.DrawString(Convert.ToString(temp_font), myChartFontStyle, Brushes.DimGray, XB_POINT + i * span_x + (i >= 0 ? -7 : -10), YF_POINT + 2);
            }

            for (i = 0; i < ver_num_of_point + 1; i++)
            {
                g.DrawLine(Pens.LightGray, XB_POINT, YB_POINT + i * span_y, XF_POINT, YB_POINT + i * span_y);
                if (Convert.ToString(100 - i * 10).Length == 4) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 25, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 3) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 19, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 2) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 13, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 1) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 7, (YB_POINT - 7) + i * span_y);
            }

            if (show_legend == true)
            {
                // The float bounds are cast to int because the legend helper takes pixel integers.
                // The legend sits at the right edge, 120 px below the top.
                draw_gwt_nrt_gen_legend_box_big(g, (int)XF_POINT, (int)YB_POINT + 120, sf_check, freq_check, show_dot, thick);
            }

            int l = 0;
            int j = 0;

            int fst_x = 0;
            int fst_y = 0;

            double test_rslt = 0;

            float old_x = 0;
            float old_y = 0;

            // Draws the upper and lower masks named by _maskManager.cnameSENS. The -140 origin and
            // the per-unit pixel scales are passed in, and the origin does not depend on cond[0].
            DrawLimitLine(g, -140, XB_POINT, XF_POINT, dot_tick, YB_POINT, YF_POINT, dot_tick_ver, _maskManager.cnameSENS, "upper");
            DrawLimitLine(g, -140, XB_POINT, XF_POINT, dot_tick, YB_POINT, YF_POINT, dot_tick_ver, _maskManager.cnameSENS, "lower");

            for (l = 0; l < perf.GW_AUTO_NUM_FREQ; l++)
            {
                if (freq_check[l] == true)
                {
                    for (j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                    {
                        if (sf_check[j] == true)
                        {
                            gMyPen[j].Width = (float)LT;
                            old_x = 10000; old_y = 10000;
                            // Always reads 41 points per curve, indices 0 to 40, whatever the
                            // column settings are.
                            for (i = 0; i < 41; i++)
                            {
                                if (SENS_TEST_RESULT[l, j, i, 0] == 1)
                                {
                                    test_rslt = SENS_TEST_RESULT[l, j, i, 1];
                                    if (test_rslt <= 1 && test_rslt >= 0)
                                    {
                                        // Index i sits i label units to the right of the left
                                        // edge, so point i corresponds to a level of cond[0] + i.
                                        fst_x = (int)(XB_POINT + i * dot_tick);
                                        fst_y = (int)(YF_POINT - test_rslt * rect_h);

                                        if (show_dot)
                                        {
                                            if (l == 0 && test_rslt >= 0 && test_rslt <= 1) { try { draw_circ_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                            if (l == 1 && test_rslt >= 0 && test_rslt <= 1) { try { draw_rect_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                            if (l == 2 && test_rslt >= 0 && test_rslt <= 1) { try { draw_cros_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                            if (l == 3 && test_rslt >= 0 && test_rslt <= 1) { try { draw_tria_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception) { } }
                                        }
                                        // Draws a segment only when there is a previous in-range
                                        // point. The sentinel 10000 set on out-of-range values
                                        // breaks the curve.
                                        if (i > 0 && old_x != 10000) { try { g.DrawLine(gMyPen[j], old_x, old_y, fst_x, fst_y); } catch (Exception) { } }
                                        old_x = fst_x;
                                        old_y = fst_y;
                                    }
                                    else { old_x = 10000; old_y = 10000; }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plots packet error rate (0 to 1, shown as 0–100) against signal level, from -140 dBm up
        /// to StopPow in fixed 10 dB columns. Points are taken at 1 dB steps. The limit masks are
        /// drawn first, so the grid lines are painted over them.
        /// </summary>
        private void draw_gwt_nrt_per_result(Panel PN, Graphics g, double[,,,] PER_TEST_RESULT,
                                                                   bool[] sf_check, bool[] freq_check, bool show_legend, bool show_dot, bool thick, string title_str,
                                                                   double StopPow)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            float g_left_margin = XB_MARGIN_INIT, g_top_margin = YB_MARGIN_INIT, g_bottom_margin = YF_MARGIN_INIT, g_right_margin = XF_MARGIN_INIT;

            float LT = 1;
            if (thick == true) LT = 2;

            // The column count is truncated to whole 10 dB steps. For example, StopPow -40 gives
            // 10 columns ending at -40, and -45 gives 9 columns ending at -50. At least one column
            // needs StopPow of -130 or more.
            float hor_num_of_point = (int)((StopPow + 140) / 10);
            const int ver_num_of_point = 10;

            int i = 0; // iterator

            float rect_w = PN.Size.Width - g_left_margin - g_right_margin;
            float rect_h = PN.Size.Height - g_top_margin - g_bottom_margin;

            float XB_POINT = g_left_margin;
            float YB_POINT = g_top_margin;

            float XF_POINT = PN.Size.Width - g_right_margin;
            float YF_POINT = PN.Size.Height - g_bottom_margin;

            float span_x = (XF_POINT - XB_POINT) / hor_num_of_point;
            float span_y = (YF_POINT - YB_POINT) / ver_num_of_point;

            // Ten data points per column, so dot_tick is the number of pixels per dB. dot_tick_ver
            // is the number of pixels per unit of the 0–100 Y scale.
            float dot_tick = span_x / 10; ;
            float dot_tick_ver = span_y / 10;

            g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24);

            string xAxisLegend = "SIGNAL LEVEL (dBm)";

            g.DrawString("PER vs. POWER", myChartTitleStyle, Brushes.Black, 21, 3);
            g.DrawString(xAxisLegend, myChartFontStyle, Brushes.DimGray, (XF_POINT - XB_POINT - xAxisLegend.Length * 4) / 2, YF_POINT + 14);
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, XB_POINT + perf.RSLT_PN_SCRIPT_POS_X, perf.RSLT_PN_SCRIPT_POS_Y);

            // The mask name "PER_VS_POWER" is fixed here, while the other charts take their mask
            // name from _maskManager.
            DrawLimitLine(g, -140, XB_POINT, XF_POINT, dot_tick, YB_POINT, YF_POINT, dot_tick_ver, "PER_VS_POWER", "upper");
            DrawLimitLine(g, -140, XB_POINT, XF_POINT, dot_tick, YB_POINT, YF_POINT, dot_tick_ver, "PER_VS_POWER", "lower");

            g.DrawRectangle(Pens.LightGray, XB_POINT, YB_POINT, rect_w, rect_h);
            for (i = 0; i < hor_num_of_point + 1; i++)
            {
                if (i < hor_num_of_point)
                {
                    g.DrawLine(Pens.LightGray, XB_POINT + (i * span_x), YB_POINT, XB_POINT + i * span_x, YF_POINT);
                }
                // X labels step by 10 from -140, matching the fixed column size.
                g.DrawString(Convert.ToString(-140 + i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT + i * span_x + (i >= 0 ? -7 : -10), YF_POINT + 2);
            }

            for (i = 0; i < ver_num_of_point + 1; i++)
            {
                g.DrawLine(Pens.LightGray, XB_POINT, YB_POINT + i * span_y, XF_POINT, YB_POINT + i * span_y);
                if (Convert.ToString(100 - i * 10).Length == 4) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 25, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 3) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 19, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 2) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 13, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(100 - i * 10).Length == 1) g.DrawString(Convert.ToString(100 - i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT - 7, (YB_POINT - 7) + i * span_y);
            }


            int k;
            int l;
            int m;

            double test_rslt;
            float old_x = 0;
            float old_y = 0;

            int font_space = 80;  // 주파수의 폰트의 길이에 따라 주파수 범례 위치 조절해야 하는데
                                  // 엑셀시트에 입력한 주파수와 frequency 폰트 크기가 비례해서 늘려서 위치 조절해야합니다

            int num_freq = 0;

            // Counts the checked frequencies so the small legend can be shifted left by 80 px for
            // each one.
            for (k = 0; k < perf.GW_AUTO_NUM_FREQ; k++)
            {
                if (freq_check[k] == true)
                {
                    num_freq = num_freq + 1;
                }
            }

            if (show_legend == true)
            {
                // For example, with 3 checked frequencies the legend starts 240 px left of the
                // plot's right edge, 10 px below the top.
                draw_gwt_nrt_gen_legend_box_small(g, (int)XF_POINT - num_freq * font_space, (int)YB_POINT + 10, sf_check, freq_check, show_dot, thick);
            }

            for (k = 0; k < perf.GW_AUTO_NUM_FREQ; k++)
            {
                if (freq_check[k] == true)
                {
                    for (l = 0; l < perf.GW_AUTO_NUM_SF; l++)
                    {
                        if (sf_check[l] == true)
                        {
                            gMyPen[l].Width = (float)LT;
                            old_x = 10000; old_y = 10000;
                            // Reads hor_num_of_point * 10 + 1 points, so the last column's right
                            // edge is included. For example, StopPow -40 reads indices 0 to 100,
                            // where index m is -140 + m dBm.
                            for (m = 0; m < hor_num_of_point * 10 + 1; m++)
                            {
                                if (PER_TEST_RESULT[k, l, m, 0] == 1)
                                {
                                    test_rslt = PER_TEST_RESULT[k, l, m, 1];
                                    if (test_rslt <= 1 && test_rslt >= 0)
                                    {
                                        int fst_x = (int)(XB_POINT + m * dot_tick);
                                        // The PER value is scaled to the full plot height, so a
                                        // PER of 1 sits on the top edge and 0 on the bottom edge.
                                        int fst_y = (int)(YF_POINT - test_rslt * rect_h);

                                        if (show_dot)
                                        {
                                            if (k == 0 && test_rslt >= 0 && test_rslt <= 1) { try { draw_circ_dot(g, gMyPen[l], fst_x, fst_y, perf.BX_SIZE); } catch (Exception ex) { } }
                                            if (k == 1 && test_rslt >= 0 && test_rslt <= 1) { try { draw_rect_dot(g, gMyPen[l], fst_x, fst_y, perf.BX_SIZE); } catch (Exception ex) { } }
                                            if (k == 2 && test_rslt >= 0 && test_rslt <= 1) { try { draw_cros_dot(g, gMyPen[l], fst_x, fst_y, perf.BX_SIZE); } catch (Exception ex) { } }
                                            if (k == 3 && test_rslt >= 0 && test_rslt <= 1) { try { draw_tria_dot(g, gMyPen[l], fst_x, fst_y, perf.BX_SIZE); } catch (Exception ex) { } }
                                        }

                                        // The same gap rule applies as in the other charts. The
                                        // first index never draws a segment, and the 10000
                                        // sentinel breaks the line after an out-of-range value.
                                        if (m > 0 && old_x != 10000) { try { g.DrawLine(gMyPen[l], old_x, old_y, fst_x, fst_y); } catch (Exception) { } }
                                        old_x = fst_x;
                                        old_y = fst_y;
                                    }
                                    else { old_x = 10000; old_y = 10000; }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Plots the measured mean channel signal strength in dBm against signal level. The X axis
        /// runs from -140 in 10 dB columns, and the Y axis runs from 0 at the top down to -120 in 6
        /// rows of 20 dB. Curves are drawn before the bottom labels, then the area below the plot
        /// is repainted so labels stay legible.
        /// </summary>
        private void draw_gwt_nrt_rssi_ch_mean_result(Panel PN, Graphics g, double[,,,] RSSI_TEST_RESULT,
                                                                   bool[] sf_check, bool[] freq_check, bool show_legend, bool show_dot, bool thick, string title_str,
                                                                   double StopPow)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            float g_left_margin = XB_MARGIN_INIT, g_top_margin = YB_MARGIN_INIT, g_bottom_margin = YF_MARGIN_INIT, g_right_margin = XF_MARGIN_INIT;

            float LT = 1;
            if (thick == true) LT = 2;

            float hor_num_of_point = (int)((StopPow + 140) / 10);
            // Six rows of 20 dB give a Y range of 0 to -120 dBm.
            const int ver_num_of_point = 6;

            int i = 0; // iterator

            float rect_w = PN.Size.Width - g_left_margin - g_right_margin;
            float rect_h = PN.Size.Height - g_top_margin - g_bottom_margin;

            float XB_POINT = g_left_margin;
            float YB_POINT = g_top_margin;

            float XF_POINT = PN.Size.Width - g_right_margin;
            float YF_POINT = PN.Size.Height - g_bottom_margin;

            float span_x = (XF_POINT - XB_POINT) / hor_num_of_point;
            float span_y = (YF_POINT - YB_POINT) / ver_num_of_point;

            float dot_tick = span_x / 10; ;
            // dot_tick is the number of pixels per dB on X. dot_tick_ver is the number of pixels
            // per dB on Y, since each row spans 20 dB.
            float dot_tick_ver = span_y / 20;

            g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24);

            string xAxisLegend = "SIGNAL LEVEL (dBm)";

            g.DrawString("RSSI CH MEAN", myChartTitleStyle, Brushes.Black, 21, 3);

            g.DrawRectangle(Pens.LightGray, XB_POINT, YB_POINT, rect_w, rect_h);

            for (i = 0; i < hor_num_of_point + 1; i++)
            {
                if (i < hor_num_of_point)
                {
                    g.DrawLine(Pens.LightGray, XB_POINT + (i * span_x), YB_POINT, XB_POINT + i * span_x, YF_POINT);
                }
            }

            for (i = 0; i < ver_num_of_point + 1; i++)
            {
                g.DrawLine(Pens.LightGray, XB_POINT, YB_POINT + i * span_y, XF_POINT, YB_POINT + i * span_y);
            }

            if (show_legend == true)
            {
                // The small legend is placed at the top-left of the plot, 10 px inside both edges.
                draw_gwt_nrt_gen_legend_box_small(g, (int)XB_POINT + 10, (int)YB_POINT + 10, sf_check, freq_check, show_dot, thick);
            }

            int l = 0;
            int j = 0;

            int fst_x = 0;
            int fst_y = 0;

            // 1000 is the "no measurement" value. It is used both for the reading and as the break
            // marker for the previous point.
            double msrd_sgnl_pwr = 1000;

            double old_x = 1000;
            double old_y = 1000;

            // Masks are drawn with the same -140 origin and per-dB scales as the curves, under the
            // name _maskManager.cnameMRSS.
            DrawLimitLine(g, -140, XB_POINT, XF_POINT, dot_tick, YB_POINT, YF_POINT, dot_tick_ver, _maskManager.cnameMRSS, "upper");
            DrawLimitLine(g, -140, XB_POINT, XF_POINT, dot_tick, YB_POINT, YF_POINT, dot_tick_ver, _maskManager.cnameMRSS, "lower");

            for (l = 0; l < perf.GW_AUTO_NUM_FREQ; l++)
            {
                if (freq_check[l] == true)
                {
                    for (j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                    {
                        if (sf_check[j] == true)
                        {
                            gMyPen[j].Width = (float)LT;
                            old_x = 1000; old_y = 1000;
                            for (i = 0; i < hor_num_of_point * 10 + 1; i++)
                            {
                                if (RSSI_TEST_RESULT[l, j, i, 0] == 1)
                                {
                                    // The field index perf.RSSI_CH_AVG_POS selects the
                                    // channel-mean reading from the point's record.
                                    msrd_sgnl_pwr = RSSI_TEST_RESULT[l, j, i, perf.RSSI_CH_AVG_POS];
                                    // Readings of 1000 or more are treated as absent. They set the
                                    // previous point to the sentinel, so no segment crosses the
                                    // gap.
                                    if (msrd_sgnl_pwr < 1000)
                                    {
                                        fst_x = (int)(XB_POINT + i * dot_tick);
                                        // The reading is measured down from the top edge. For
                                        // example, -60 dBm with 20 dB rows lands 3 rows below YB,
                                        // and -120 lands on the bottom edge.
                                        fst_y = (int)(YB_POINT - msrd_sgnl_pwr * dot_tick_ver);

                                        if (show_dot)
                                        {
                                            if (l == 0) { try { draw_circ_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception ex) { } }
                                            if (l == 1) { try { draw_rect_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception ex) { } }
                                            if (l == 2) { try { draw_cros_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception ex) { } }
                                            if (l == 3) { try { draw_tria_dot(g, gMyPen[j], fst_x, fst_y, perf.BX_SIZE); } catch (Exception ex) { } }
                                        }
                                        // Coordinates are kept as doubles but cast to int for
                                        // drawing. The sentinel 1000 means the last reading was
                                        // missing.
                                        if (i > 0 && old_x != 1000) { try { g.DrawLine(gMyPen[j], (int)old_x, (int)old_y, (int)fst_x, (int)fst_y); } catch (Exception ex) { } }
                                        old_x = fst_x;
                                        old_y = fst_y;
                                    }
                                    else { old_x = 1000; old_y = 1000; }
                                }
                            }
                        }
                    }
                }
            }

            // Repaints the band below the plot in Ivory to hide any curve or marker parts drawn
            // below YF. This is why the axis text is drawn only after the curves.
            g.FillRectangle(Brushes.Ivory, 1, YF_POINT, PN.Width, PN.Height - YF_POINT - 1);
            // Centres the axis title using half the plot width minus half the string length, with
            // integer division. For example, the 18-character text is shifted 9 px left.
            g.DrawString(xAxisLegend, myChartFontStyle, Brushes.DimGray, (XF_POINT - XB_POINT) / 2 - xAxisLegend.Length / 2, YF_POINT + 14);
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, XB_POINT + perf.RSLT_PN_SCRIPT_POS_X, perf.RSLT_PN_SCRIPT_POS_Y);

            for (i = 0; i < hor_num_of_point + 1; i++)
            {
                // X labels step by 10 from -140, one per column edge, each offset 7 px left of its
                // grid line.
                g.DrawString(Convert.ToString(-140 + i * 10), myChartFontStyle, Brushes.DimGray, XB_POINT + i * span_x + (i >= 0 ? -7 : -10), YF_POINT + 2);
            }

            for (i = 0; i < ver_num_of_point + 1; i++)
            {
                // Labels run from 0 down to -120. Wider strings start further left, for example
                // "-120" (4 characters) at 25 px, "-20" at 19 px and "0" at 7 px.
                if (Convert.ToString(-i * 20).Length == 4) g.DrawString(Convert.ToString(-i * 20), myChartFontStyle, Brushes.DimGray, XB_POINT - 25, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(-i * 20).Length == 3) g.DrawString(Convert.ToString(-i * 20), myChartFontStyle, Brushes.DimGray, XB_POINT - 19, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(-i * 20).Length == 2) g.DrawString(Convert.ToString(-i * 20), myChartFontStyle, Brushes.DimGray, XB_POINT - 13, (YB_POINT - 7) + i * span_y);
                else if (Convert.ToString(-i * 20).Length == 1) g.DrawString(Convert.ToString(-i * 20), myChartFontStyle, Brushes.DimGray, XB_POINT - 7, (YB_POINT - 7) + i * span_y);
            }
        }
    }
}
