/*
 * Renders bench-test results into panel graphics as line charts: tx output power and power error
 * against stepped input level, SNR against signal level with upper and lower limit masks, and
 * frequency-offset and clock-offset tolerance curves. Every chart method follows the same order.
 * It computes a plot rectangle from the margins, then draws the frame and grid, then the legend or
 * limit masks if any. Last it walks a result array indexed by frequency, spreading factor and
 * step, and plots only entries whose field 0 holds the tested flag. Curve color comes from the pen
 * indexed by spreading factor, dot shape from frequency index. Each method overwrites that pen's
 * Width, so the pen array is state shared between charts.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Security.Cryptography;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Plots one value per step for each selected spreading factor, reading frequency row 0
        /// only (FF stays 0 throughout), so freq_check reaches only the legend.
        /// </summary>
        void draw_gwt_nrt_outpow_vs_inpow(Panel PN, Graphics g, double[,,,] TXPOW_TEST_RESULT, bool[] sf_check, bool[] freq_check, bool show_legend, bool show_dot, bool thick, string title_str, double startpow, double steppow, double num_pow)
        {
            // Indices into the last dimension of the result array; field 0 is the tested flag, VAL
            // is scanned for the lowest label, and IN_POWER is the value actually plotted.
            int VAL = 1;
            int IN_POWER = 2;
            int STT_POW = 3;
            int END_POW = 4;

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; //DrawLine 앤타이 알리AS

            float xb_margin = XB_MARGIN_INIT;
            float yb_margin = YB_MARGIN_INIT;
            float xf_margin = XF_MARGIN_INIT;
            float yf_margin = YF_MARGIN_INIT;
            float thickness_value;
            if (thick == true) { thickness_value = 2f; }
            else { thickness_value = 1f; }


            // One extra division is added in both directions, so num_pow 10 gives an 11 by 11
            // grid.
            float x_ctrl = 1f;
            float Xxx_div = (float)num_pow + x_ctrl;
            float Yyy_div = (float)num_pow + x_ctrl;
            int I;
            float GraphW = PN.Size.Width - xb_margin - xf_margin;
            float GraphH = PN.Size.Height - yb_margin - yf_margin;
            float SX = xb_margin; // 원점
            float SY = yb_margin; // 원점
            float XENX = PN.Size.Width - xf_margin;
            float XENY = PN.Size.Height - yf_margin; // 종점
            // Worked: a 600 px panel with margins 50 and 30 and 11 divisions gives XWIDTH = 520 /
            // 11 ≈ 47.3 px.
            float XWIDTH = (XENX - SX) / (float)Xxx_div;
            float YWIDTH = (XENY - SY) / (float)Yyy_div;
            float STEP_DIV_X = (float)steppow;
            float STEP_DIV_Y = (float)steppow;
            // Pixels per dB: one division spans steppow dB, so XWIDTH 47.3 with steppow 5 gives ≈
            // 9.5 px per dB, and step II is drawn at SX + (II + 1) * 9.5.
            float C_XPER_X = XWIDTH / STEP_DIV_X;
            float C_YPER_Y = YWIDTH / STEP_DIV_Y;

            string pow = "SIGNAL LEVEL (dBm)";


            g.DrawString("Measured Power" + "", myChartTitleStyle, Brushes.Black, 21, 3);

            g.DrawRectangle(Pens.LightGray, SX, SY, GraphW, GraphH);

            // Vertical lines at the start of each division; the right edge comes from the
            // rectangle drawn above.
            for (I = 0; I < Xxx_div; I++)
            {
                g.DrawLine(Pens.LightGray, SX + I * XWIDTH, SY, SX + I * (XWIDTH), XENY);
            }
            for (I = 0; I < Yyy_div; I++)
            {
                g.DrawLine(Pens.LightGray, SX, SY + I * YWIDTH, XENX, SY + I * YWIDTH);
            }

            if (show_legend == true)
            {
                // Legend sits 10 px inside the plot's top-left corner.
                draw_gwt_nrt_gen_legend_box_small(g, (int)SX + 10, (int)SY + 10, sf_check, freq_check, show_dot, thick);
            }


            // Stored previous point of the running curve, x in MEM_Y and y in PrevMEM_Y; the value
            // 1000 marks a break so the next point starts a fresh segment.
            double MEM_Y = 1000;
            double PrevMEM_Y = 1000;
            int SS;
            int FF = 0;
            int II;


            // Extremes start at ±100000 so the first sample always replaces them; with no
            // spreading factor selected they keep these values and the labels are derived from
            // them.
            float max_signal_y = -100000;
            float min_signal_y = 100000;

            float max_input_x = -100000;
            float min_input_x = 100000;

            // First pass scans num_pow steps of each selected spreading factor for the ranges that
            // set the axis labels.
            for (SS = 0; SS < perf.GW_AUTO_NUM_SF; SS++)
            {
                if (sf_check[SS] == true)
                {

                    for (II = 0; II < num_pow; II++)
                    {
                        if (min_signal_y > (float)TXPOW_TEST_RESULT[FF, SS, II, VAL])
                        {
                            min_signal_y = (float)TXPOW_TEST_RESULT[FF, SS, II, VAL];
                        }
                        if (max_signal_y < (float)TXPOW_TEST_RESULT[FF, SS, II, VAL])
                        {
                            max_signal_y = (float)TXPOW_TEST_RESULT[FF, SS, II, VAL];
                        }
                        if (TXPOW_TEST_RESULT[FF, SS, II, 0] == 1 && TXPOW_TEST_RESULT[FF, SS, II, IN_POWER] < 1000 && min_input_x > (float)TXPOW_TEST_RESULT[FF, SS, II, IN_POWER])
                        {
                            min_input_x = (float)TXPOW_TEST_RESULT[FF, SS, II, IN_POWER];
                        }
                        if (TXPOW_TEST_RESULT[FF, SS, II, 0] == 1 && TXPOW_TEST_RESULT[FF, SS, II, IN_POWER] < 1000 && max_input_x < (float)TXPOW_TEST_RESULT[FF, SS, II, IN_POWER])
                        {
                            max_input_x = (float)TXPOW_TEST_RESULT[FF, SS, II, IN_POWER];
                        }
                    }
                }
            }

            // Lowest x label is one step below the smallest VAL entry, e.g. minimum -12.4 with
            // steppow 5 gives -17.4.
            float start_y = (float)min_signal_y - (float)steppow;
            // Integer division truncates the maximum IN_POWER entry to a whole number before one
            // step is added: 14.37 gives 1437 / 100 = 14, then 19.
            float stop_y = (int)(max_input_x * 100) / 100 + (float)steppow;


            // Second pass draws each selected spreading factor as a connected curve on the scale
            // found above.
            for (SS = 0; SS < perf.GW_AUTO_NUM_SF; SS++)
            {
                if (sf_check[SS] == true)
                {
                    // Set on the shared pen, so both the dot helpers and the connecting line use
                    // this width.
                    gMyPen[SS].Width = thickness_value;
                    MEM_Y = 1000;
                    for (II = 0; II < Xxx_div; II++)
                    {
                        // Only entries flagged 1 are plotted; any other flag leaves the stored
                        // point untouched, so the curve joins across that step.
                        if (TXPOW_TEST_RESULT[FF, SS, II, 0] == 1)
                        {
                            double MEM_TX_PWR = TXPOW_TEST_RESULT[FF, SS, II, IN_POWER];
                            float MEM_STT_POW = (float)TXPOW_TEST_RESULT[FF, SS, II, STT_POW];
                            float MEM_END_POW = (float)TXPOW_TEST_RESULT[FF, SS, II, END_POW];

                            float CURRENT_X;
                            float CURRENT_Y;


                            // Values of 1000 or more count as missing: nothing is drawn and the
                            // stored point is reset so the curve breaks there.
                            if (MEM_TX_PWR < 1000)
                            {

                                CURRENT_X = (int)(SX + ((float)(II + x_ctrl) * C_XPER_X));
                                // Y is measured down from the top edge, where a value equal to
                                // stop_y lands; e.g. 9 with stop_y 19 at 5.45 px per dB lies 54.5
                                // px below SY.
                                CURRENT_Y = (int)(SY - (MEM_TX_PWR - stop_y) * C_YPER_Y);


                                // Dot shape encodes the frequency index: circle, square, cross and
                                // triangle for 0 to 3; any other index gets no marker, only the
                                // line. Each draw call is wrapped so one failing call does not
                                // stop the chart.
                                if (show_dot == true)
                                {
                                    if (FF == 0)
                                    {

                                        try
                                        {
                                            draw_circ_dot(g, gMyPen[SS], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                        }
                                        catch (Exception) { }
                                    }
                                    if (FF == 1)
                                    {
                                        try
                                        {
                                            draw_rect_dot(g, gMyPen[SS], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                        }
                                        catch (Exception) { }
                                    }
                                    if (FF == 2)
                                    {
                                        try
                                        {
                                            draw_cros_dot(g, gMyPen[SS], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                        }
                                        catch (Exception) { }
                                    }
                                    if (FF == 3)
                                    {
                                        try
                                        {
                                            draw_tria_dot(g, gMyPen[SS], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                        }
                                        catch (Exception) { }
                                    }


                                }
                                // MEM_Y is cleared at the start of each series, so a new series
                                // never joins the last point of the one before; the 1000 test
                                // skips the segment right after a break.
                                if (II > 0 && MEM_Y != 1000)
                                {
                                    try
                                    {
                                        g.DrawLine(gMyPen[SS], (float)MEM_Y, (float)PrevMEM_Y, (float)CURRENT_X, (float)CURRENT_Y);
                                    }
                                    catch (Exception) { }
                                }
                                MEM_Y = CURRENT_X;
                                PrevMEM_Y = CURRENT_Y;
                            }
                            else
                            {
                                MEM_Y = 1000;
                                PrevMEM_Y = 1000;
                            }


                        }
                    }
                }
            }



            // Painted after the curves so anything that strayed below the plot area is covered
            // before the x labels are drawn on top.
            g.FillRectangle(Brushes.Ivory, 1, (float)GraphH + SY, (int)PN.Width, PN.Height - (float)GraphH - SY - 1);
            // Centring subtracts half the character count in pixels rather than a measured text
            // width, so the caption sits only roughly mid-plot.
            g.DrawString(pow, myChartFontStyle, Brushes.DimGray, GraphW / 2f - pow.Length / 2, (float)GraphH + SY + 14);
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, SX + perf.RSLT_PN_SCRIPT_POS_X, perf.RSLT_PN_SCRIPT_POS_Y);
            for (I = 0; I < Xxx_div + 1f; I++)
            {
                g.DrawString((start_y + I * STEP_DIV_X).ToString(), myChartFontStyle, Brushes.DimGray, SX + I * XWIDTH + (I >= 0 ? -7 : -10), (int)GraphH + SY + 2);
            }

            for (I = 0; I < Yyy_div + 1f; I++)
            {
                // Labels descend from stop_y by steppow per division and are rounded to whole
                // numbers.
                g.DrawString((stop_y - I * STEP_DIV_Y).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 25, SY - 7 + I * YWIDTH);
            }
        }

        /// <summary>
        /// Plots power error, computed per step as the IN_POWER field minus the VAL field, for
        /// every selected frequency and spreading factor, using the same grid geometry and point
        /// placement as the output-power chart.
        /// </summary>
        void draw_gwt_nrt_powerr_vs_inpow(Panel PN, Graphics g, double[,,,] TXPOW_TEST_RESULT, bool[] sf_check, bool[] freq_check, bool show_legend, bool show_dot, bool thick, string title_str, double startpow, double steppow, double num_pow)
        {
            int VAL = 1;
            int IN_POWER = 2;
            int STT_POW = 3;
            int END_POW = 4;


            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; //DrawLine 앤타이 알리AS

            float xb_margin = XB_MARGIN_INIT;
            float yb_margin = YB_MARGIN_INIT;
            float xf_margin = XF_MARGIN_INIT;
            float yf_margin = YF_MARGIN_INIT;
            float thickness_value;
            if (thick == true) { thickness_value = 2f; }
            else { thickness_value = 1f; }


            float x_ctrl = 1f;
            float Xxx_div = (float)num_pow + x_ctrl;
            float Yyy_div = (float)num_pow + x_ctrl;
            int I;
            float GraphW = PN.Size.Width - xb_margin - xf_margin;
            float GraphH = PN.Size.Height - yb_margin - yf_margin;
            float SX = xb_margin; // 원점
            float SY = yb_margin; // 원점
            float XENX = PN.Size.Width - xf_margin;
            float XENY = PN.Size.Height - yf_margin; // 종점
            float XWIDTH = (XENX - SX) / (float)Xxx_div;
            float YWIDTH = (XENY - SY) / (float)Yyy_div;
            float STEP_DIV_X = (float)steppow;
            float STEP_DIV_Y = (float)steppow;
            float C_XPER_X = XWIDTH / STEP_DIV_X;
            float C_YPER_Y = YWIDTH / STEP_DIV_Y;
            string pow = "SIGNAL TX POWER (dBm)";


            g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24); // 배경
            g.DrawString("MEASURED POWER ERROR", myChartTitleStyle, Brushes.Black, 21, 3);

            g.DrawRectangle(Pens.LightGray, SX, SY, GraphW, GraphH);

            for (I = 0; I < Xxx_div; I++)
            {
                g.DrawLine(Pens.LightGray, SX + I * XWIDTH, SY, SX + I * (XWIDTH), XENY);
            }
            for (I = 0; I < Yyy_div; I++)
            {
                g.DrawLine(Pens.LightGray, SX, SY + I * YWIDTH, XENX, SY + I * YWIDTH);
            }

            if (show_legend == true)
            {
                draw_gwt_nrt_gen_legend_box_small(g, (int)SX + 10, (int)SY + 10, sf_check, freq_check, show_dot, thick);
            }


            double MEM_Y = 1000;
            double PrevMEM_Y = 1000;
            int SS;
            int FF;
            int II;


            double max_signal_y = -100000;
            double min_signal_y = 100000;

            // Error extremes across all selected series; the maximum sets the top label.
            double max_power_error = -100000;
            double min_power_error = 100000;
            double power_error = 0;


            // The range scan covers every selected frequency and spreading factor, so all curves
            // share one scale.
            for (FF = 0; FF < perf.GW_AUTO_NUM_FREQ; FF++)
            {
                if (freq_check[FF] == true)
                {
                    for (SS = 0; SS < perf.GW_AUTO_NUM_SF; SS++)
                    {
                        if (sf_check[SS] == true)
                        {
                            for (II = 0; II < num_pow; II++)
                            {
                                // Worked: IN_POWER 10.0 and VAL 8.3 give an error of 1.7 dB; the
                                // error is positive whenever VAL is below IN_POWER.
                                power_error = TXPOW_TEST_RESULT[FF, SS, II, IN_POWER] - TXPOW_TEST_RESULT[FF, SS, II, VAL];
                                if (min_signal_y > TXPOW_TEST_RESULT[FF, SS, II, VAL])
                                {
                                    min_signal_y = TXPOW_TEST_RESULT[FF, SS, II, VAL];
                                }
                                if (max_signal_y < TXPOW_TEST_RESULT[FF, SS, II, VAL])
                                {
                                    max_signal_y = TXPOW_TEST_RESULT[FF, SS, II, VAL];
                                }
                                if (TXPOW_TEST_RESULT[FF, SS, II, 0] == 1 && TXPOW_TEST_RESULT[FF, SS, II, IN_POWER] < 1000 && min_power_error > power_error)
                                {
                                    min_power_error = power_error;
                                }
                                if (TXPOW_TEST_RESULT[FF, SS, II, 0] == 1 && TXPOW_TEST_RESULT[FF, SS, II, IN_POWER] < 1000 && max_power_error < power_error)
                                {
                                    max_power_error = power_error;
                                }
                            }
                        }
                    }
                }
            }

            // The cast truncates toward zero: minimum -10.6 with step 5 gives (int)(-15.6) = -15.
            int start_y = (int)(min_signal_y - steppow);
            // Multiplying and dividing by 100 cancel in double arithmetic, so only the int cast
            // rounds: a maximum error of 1.7 with step 5 gives (int)6.7 = 6.
            int stop_y = (int)(max_power_error * 100 / 100 + steppow);


            for (FF = 0; FF < perf.GW_AUTO_NUM_FREQ; FF++)
            {
                if (freq_check[FF] == true)
                {
                    for (SS = 0; SS < perf.GW_AUTO_NUM_SF; SS++)
                    {
                        if (sf_check[SS] == true)
                        {
                            gMyPen[SS].Width = thickness_value;
                            MEM_Y = 1000;
                            for (II = 0; II < Xxx_div; II++)
                            {
                                if (TXPOW_TEST_RESULT[FF, SS, II, 0] == 1)
                                {
                                    float MEM_STT_POW = (float)TXPOW_TEST_RESULT[FF, SS, II, STT_POW];
                                    float MEM_END_POW = (float)TXPOW_TEST_RESULT[FF, SS, II, END_POW];
                                    double MEM_TX_PWR = TXPOW_TEST_RESULT[FF, SS, II, IN_POWER];
                                    // The error is recomputed here so the plotted value matches
                                    // the one scanned for the scale.
                                    power_error = MEM_TX_PWR - TXPOW_TEST_RESULT[FF, SS, II, VAL];

                                    float CURRENT_X;
                                    float CURRENT_Y;


                                    if (MEM_TX_PWR < 1000)
                                    {

                                        CURRENT_X = (int)(SX + ((float)(II + x_ctrl) * C_XPER_X));
                                        // An error equal to stop_y lies on the top edge; each dB
                                        // below it moves C_YPER_Y pixels down.
                                        CURRENT_Y = (int)(SY - (power_error - stop_y) * C_YPER_Y);


                                        if (show_dot == true)
                                        {
                                            if (FF == 0)
                                            {

                                                try
                                                {
                                                    draw_circ_dot(g, gMyPen[SS], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                                }
                                                catch (Exception) { }
                                            }
                                            if (FF == 1)
                                            {
                                                try
                                                {
                                                    draw_rect_dot(g, gMyPen[SS], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                                }
                                                catch (Exception) { }
                                            }
                                            if (FF == 2)
                                            {
                                                try
                                                {
                                                    draw_cros_dot(g, gMyPen[SS], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                                }
                                                catch (Exception) { }
                                            }
                                            if (FF == 3)
                                            {
                                                try
                                                {
                                                    draw_tria_dot(g, gMyPen[SS], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                                }
                                                catch (Exception) { }
                                            }

                                        }
                                        // Same joining rule as the output-power chart: the stored
                                        // point is cleared at the start of each series, so a new
                                        // series never links to the previous one.
                                        if (II > 0 && MEM_Y != 1000)
                                        {
                                            try
                                            {
                                                g.DrawLine(gMyPen[SS], (float)MEM_Y, (float)PrevMEM_Y, (float)CURRENT_X, (float)CURRENT_Y);
                                            }
                                            catch (Exception) { }
                                        }
                                        MEM_Y = CURRENT_X;
                                        PrevMEM_Y = CURRENT_Y;
                                    }
                                    else
                                    {
                                        MEM_Y = 1000;
                                        PrevMEM_Y = 1000;
                                    }


                                }
                            }
                        }
                    }
                }
            }




            // Covers anything drawn below the plot area before the x labels are added.
            g.FillRectangle(Brushes.Ivory, 1, (float)GraphH + SY, (int)PN.Width, PN.Height - (float)GraphH - SY - 1);
            g.DrawString(pow, myChartFontStyle, Brushes.DimGray, GraphW / 2f - pow.Length / 2, (float)GraphH + SY + 14);
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, SX + perf.RSLT_PN_SCRIPT_POS_X, perf.RSLT_PN_SCRIPT_POS_Y);
            for (II = 0; II < Xxx_div + 1f; II++)
            {
                g.DrawString((start_y + II * STEP_DIV_X).ToString(), myChartFontStyle, Brushes.DimGray, SX + II * XWIDTH + (II >= 0 ? -7 : -10), (int)GraphH + SY + 2);
            }

            // SS is reused here only as a label counter; labels descend from stop_y by steppow.
            for (SS = 0; SS < Yyy_div + 1f; SS++)
            {
                g.DrawString((stop_y - SS * STEP_DIV_Y).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 25, SY - 7 + SS * YWIDTH);
            }
        }

        /// <summary>
        /// Plots SNR per selected frequency and spreading factor, one point per dB from -140 dBm up
        /// to StopPow, over upper and lower limit masks drawn on the same scale.
        /// </summary>
        void draw_gwt_nrt_snr_result(Panel PN, Graphics g, double[,,,] RSSI_TEST_RESULT, bool[] sf_check, bool[] freq_check, bool show_legend, bool show_dot, bool thick, string title_str, double StopPow)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; //DrawLine 앤타이 알리AS

            float xb_margin = XB_MARGIN_INIT;
            float yb_margin = YB_MARGIN_INIT;
            float xf_margin = XF_MARGIN_INIT;
            float yf_margin = YF_MARGIN_INIT;


            // One division per 10 dB starting at -140: StopPow -40 gives (int)(100 / 10) = 10
            // divisions, and -35 is truncated to the same 10.
            float Xxx_div = (int)((StopPow + 140) / 10);
            // Nine 5 dB divisions, labelled 20 at the top down to -25 at the bottom.
            float Yyy_div = 9;

            float thickness_value;
            if (thick == true) { thickness_value = 2f; }
            else { thickness_value = 1f; }


            int i;

            float GraphW = PN.Size.Width - xb_margin - xf_margin;
            float GraphH = PN.Size.Height - yb_margin - yf_margin;

            float SX = xb_margin; // 원점
            float SY = yb_margin; // 원점
            float EEX = PN.Size.Width - xf_margin;
            float EEY = PN.Size.Height - yf_margin; // 종점

            float XWIDTH = (EEX - SX) / (float)Xxx_div;
            float YWIDTH = (EEY - SY) / (float)Yyy_div;

            float steppowx = 10f;
            float steppowy = 5f;

            // Pixels per dB on each axis; e.g. XWIDTH 52 px over 10 dB gives 5.2 px per dB.
            float STEP_DIV_X = XWIDTH / steppowx;
            float STEP_DIV_Y = YWIDTH / steppowy;

            int btn_size_ctrl = 80;
            g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24); // 배경
            string SIGNALr = "SIGNAL LEVEL (dBm)";

            g.DrawString("SNR vs. POWER", myChartTitleStyle, Brushes.Black, 21, 3);

            g.DrawRectangle(Pens.LightGray, SX, SY, GraphW, GraphH);

            // Runs Xxx_div + 1 times but draws only Xxx_div lines; the right edge comes from the
            // rectangle.
            for (i = 0; i < Xxx_div + 1f; i++)
            {
                if (i < Xxx_div)
                    g.DrawLine(Pens.LightGray, SX + i * XWIDTH, SY, SX + i * (XWIDTH), EEY);
            }

            for (i = 0; i < Yyy_div + 1f; i++)
            {
                g.DrawLine(Pens.LightGray, SX, SY + i * YWIDTH, EEX, SY + i * YWIDTH);
            }
            int ind_f;
            int ind_s;
            int INT_I;
            double MEM_Y = 1000;
            double PrevMEM_Y = 1000;
            double signal_level = 1000;



            // Counts selected frequencies to size the legend leftward from the right edge.
            int count_fcheck = 0;
            for (ind_f = 0; ind_f < perf.GW_AUTO_NUM_FREQ; ind_f++)
            {
                count_fcheck += freq_check[ind_f] == true ? 1 : 0;
            }


            if (show_legend == true)
            {
                // Reserves 80 px per selected frequency, e.g. two frequencies anchor the legend at
                // EEX - 160, 100 px above the bottom.
                draw_gwt_nrt_gen_legend_box_small(g, (int)EEX - count_fcheck * btn_size_ctrl, (int)EEY - 100, sf_check, freq_check, show_dot, thick);
            }

            // SY + 4 * YWIDTH is the 0 dB line (the fifth label, 20 - 4 * 5); both masks use the
            // -140 dBm origin and the same per-dB scales as the curves so they line up, and are
            // drawn first so curves paint over them.
            DrawLimitLine(g, -140, SX, EEX, STEP_DIV_X, SY + 4 * YWIDTH, EEY, STEP_DIV_Y, _maskManager.cnameSNR, "upper");
            DrawLimitLine(g, -140, SX, EEX, STEP_DIV_X, SY + 4 * YWIDTH, EEY, STEP_DIV_Y, _maskManager.cnameSNR, "lower");

            for (ind_f = 0; ind_f < perf.GW_AUTO_NUM_FREQ; ind_f++)
            {
                if (freq_check[ind_f] == true)
                {
                    for (ind_s = 0; ind_s < perf.GW_AUTO_NUM_SF; ind_s++)
                    {
                        if (sf_check[ind_s] == true)
                        {
                            gMyPen[ind_s].Width = thickness_value;
                            MEM_Y = 1000;
                            // INT_I is one 1 dB step from -140 dBm, so 10 divisions read 101
                            // entries covering -140 to -40.
                            for (INT_I = 0; INT_I < Xxx_div * 10f + 1f; INT_I++)
                            {
                                if (RSSI_TEST_RESULT[ind_f, ind_s, INT_I, 0] == 1)
                                {
                                    // perf.RSSI_SNR_POS selects the field holding the plotted
                                    // value; 1000 or more counts as missing and breaks the curve.
                                    signal_level = RSSI_TEST_RESULT[ind_f, ind_s, INT_I, perf.RSSI_SNR_POS];
                                    if (signal_level < 1000)
                                    {

                                        float CURRENT_X = SX + (float)(INT_I) * (float)STEP_DIV_X;
                                        // Positive values rise above the 0 dB line: SNR 10 at 6 px
                                        // per dB lands 60 px above it.
                                        float CURRENT_Y = SY + 4 * YWIDTH - ((float)signal_level) * STEP_DIV_Y;



                                        if (show_dot == true)
                                        {
                                            if (ind_f == 0)
                                            {

                                                try
                                                {
                                                    draw_circ_dot(g, gMyPen[ind_s], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                                }
                                                catch (Exception) { }
                                            }
                                            if (ind_f == 1)
                                            {
                                                try
                                                {
                                                    draw_rect_dot(g, gMyPen[ind_s], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                                }
                                                catch (Exception) { }
                                            }
                                            if (ind_f == 2)
                                            {
                                                try
                                                {
                                                    draw_cros_dot(g, gMyPen[ind_s], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                                }
                                                catch (Exception) { }
                                            }
                                            if (ind_f == 3)
                                            {
                                                try
                                                {
                                                    draw_tria_dot(g, gMyPen[ind_s], (int)CURRENT_X, (int)CURRENT_Y, perf.BX_SIZE);
                                                }
                                                catch (Exception) { }
                                            }


                                        }
                                        // The stored point is cleared at the start of each series,
                                        // so a new series never links to the last point of the
                                        // previous one.
                                        if (INT_I > 0 && MEM_Y != 1000)
                                        {
                                            try
                                            {
                                                g.DrawLine(gMyPen[ind_s], (float)MEM_Y, (float)PrevMEM_Y, CURRENT_X, CURRENT_Y);
                                            }
                                            catch (Exception) { }
                                        }
                                        MEM_Y = CURRENT_X;
                                        PrevMEM_Y = CURRENT_Y;
                                    }
                                    else
                                    {
                                        MEM_Y = 1000;
                                        PrevMEM_Y = 1000;
                                    }


                                }
                            }
                        }
                    }
                }
            }



            // Covers anything drawn below the plot area before the x labels are added.
            g.FillRectangle(Brushes.Ivory, 1, (float)GraphH + SY, (int)PN.Width, PN.Height - (float)GraphH - SY - 1);
            g.DrawString(SIGNALr, myChartFontStyle, Brushes.DimGray, GraphW / 2f - SIGNALr.Length / 2, (float)GraphH + SY + 14);
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, SX + perf.RSLT_PN_SCRIPT_POS_X, perf.RSLT_PN_SCRIPT_POS_Y);
            for (INT_I = 0; INT_I < Xxx_div + 1f; INT_I++)
            {
                // X labels every 10 dB starting at -140.
                g.DrawString((-140 + INT_I * steppowx).ToString(), myChartFontStyle, Brushes.DimGray, SX + INT_I * XWIDTH + (INT_I >= 0 ? -7 : -10), (int)GraphH + SY + 2);
            }
            for (INT_I = 0; INT_I < Yyy_div + 1f; INT_I++)
            {
                // Right-aligns y labels by string length: each extra character moves the label 6
                // px further left, so "-25" goes at SX - 19 and "5" at SX - 7.
                if ((20 - INT_I * steppowy).ToString("F0").Length == 4)
                {
                    g.DrawString((20 - INT_I * steppowy).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 25, SY - 7 + INT_I * YWIDTH);
                }
                else if ((20 - INT_I * steppowy).ToString("F0").Length == 3)
                {
                    g.DrawString((20 - INT_I * steppowy).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 19, SY - 7 + INT_I * YWIDTH);
                }
                else if ((20 - INT_I * steppowy).ToString("F0").Length == 2)
                {
                    g.DrawString((20 - INT_I * steppowy).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 13, SY - 7 + INT_I * YWIDTH);
                }
                else if ((20 - INT_I * steppowy).ToString("F0").Length == 1)
                {
                    g.DrawString((20 - INT_I * steppowy).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 7, SY - 7 + INT_I * YWIDTH);
                }

            }
        }

        /// <summary>
        /// Plots, for each selected frequency and spreading factor, a result fraction from 0 to 1
        /// per offset step on a fixed -40 to +40 ppm axis, over a 100-to-0 y scale and upper and
        /// lower limit masks.
        /// </summary>
        void draw_gwt_nrt_fofs_result(Panel PN, Graphics g, double[,,,] FOFS_TEST_RESULT, bool[] sf_check, bool[] freq_check, bool show_legend, bool show_dot, bool thick, string title_str)
        {
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; //DrawLine 앤타이 알리AS

            float xb_margin = XB_MARGIN_INIT;
            float yb_margin = YB_MARGIN_INIT;
            float xf_margin = XF_MARGIN_INIT;
            float yf_margin = YF_MARGIN_INIT;
            float thickness_value;
            if (thick == true) { thickness_value = 2f; }
            else { thickness_value = 1f; }


            // 16 divisions of 5 ppm span -40 to +40; 10 divisions of 10 span 100 down to 0.
            int XAXIAS = 16;
            int YCOUNT = 10;

            int i;

            float GraphW = PN.Size.Width - xb_margin - xf_margin;
            float GraphH = PN.Size.Height - yb_margin - yf_margin;

            float SX = xb_margin; // 원점
            float SY = yb_margin; // 원점
            float EEX = PN.Size.Width - xf_margin;
            float EEY = PN.Size.Height - yf_margin; // 종점

            float XWIDTH = (EEX - SX) / (float)XAXIAS;
            float YWIDTH = (EEY - SY) / (float)YCOUNT;

            float steppowx = 5f;
            float steppowy = 10f;

            // STEP_DIV_X is pixels per ppm, so step c is drawn at -40 + c ppm and c = 40 falls on
            // 0 ppm; STEP_DIV_Y goes only to the masks.
            float STEP_DIV_X = XWIDTH / steppowx;
            float STEP_DIV_Y = YWIDTH / steppowy;

            g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24);

            g.DrawString("FREQUENCY ERROR TOLERANCE", myChartTitleStyle, Brushes.Black, 3, 3);
            string SIGNALr = "FREQUENCY OFFSET (ppm)";
            // Caption centred by estimating 4 px per character of text.
            g.DrawString(SIGNALr, myChartFontStyle, Brushes.DimGray, (EEX - SX - SIGNALr.Length * 4) / 2f, (float)EEY + 14);
            // Title sits 80 px further right than on the power charts.
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, SX + perf.RSLT_PN_SCRIPT_POS_X + 80, perf.RSLT_PN_SCRIPT_POS_Y);

            // Masks come first, so the frame and grid drawn afterwards lie on top of them.
            DrawLimitLine(g, -40, SX, EEX, STEP_DIV_X, SY, EEY, STEP_DIV_Y, _maskManager.cnameFERR, "upper");
            DrawLimitLine(g, -40, SX, EEX, STEP_DIV_X, SY, EEY, STEP_DIV_Y, _maskManager.cnameFERR, "lower");
            g.DrawRectangle(Pens.DimGray, SX, SY, GraphW, GraphH);
            for (i = 0; i < 16 + 1; i++)
            {
                if (i < 16)
                    g.DrawLine(Pens.DimGray, SX + i * XWIDTH, SY, SX + i * (XWIDTH), EEY);
                // Labels every 5 ppm from -40; i is never negative, so the offset is always -7.
                g.DrawString((-40 + i * steppowx).ToString(), myChartFontStyle, Brushes.DimGray, SX + i * XWIDTH + (i >= 0 ? -7 : -10), EEY + 2);
            }

            for (i = 0; i < 10 + 1; i++)
            {
                g.DrawLine(Pens.DimGray, SX, SY + i * YWIDTH, EEX, SY + i * YWIDTH);

                {
                    // Right-aligns y labels by length, 6 px further left per extra character.
                    if ((100 - i * steppowy).ToString("F0").Length == 4)
                    {
                        g.DrawString((100 - i * steppowy).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 25, SY - 7 + i * YWIDTH);
                    }
                    else if ((100 - i * steppowy).ToString("F0").Length == 3)
                    {
                        g.DrawString((100 - i * steppowy).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 19, SY - 7 + i * YWIDTH);
                    }
                    else if ((100 - i * steppowy).ToString("F0").Length == 2)
                    {
                        g.DrawString((100 - i * steppowy).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 13, SY - 7 + i * YWIDTH);
                    }
                    else if ((100 - i * steppowy).ToString("F0").Length == 1)
                    {
                        g.DrawString((100 - i * steppowy).ToString("F0"), myChartFontStyle, Brushes.DimGray, SX - 7, SY - 7 + i * YWIDTH);
                    }
                }

            }


            int gr;
            int r;
            int c;
            // Stored previous point; 10000 means no point to join from.
            float MEM_X2 = 10000;
            int PrevMEM_Y2 = 10000;
            double signal_level = 0;


            if (show_legend == true)
            {
                // Legend placed just right of the plot's mid-width and slightly above mid-height.
                draw_gwt_nrt_gen_legend_box_big(g, (int)(EEX - SX) / 2 + 65, (int)(EEY - SY) / 2 - 15, sf_check, freq_check, show_dot, thick);
            }

            for (gr = 0; gr < perf.GW_AUTO_NUM_FREQ; gr++)
            {
                if ((freq_check[gr] == true ? 1 : 0) == 1)
                {
                    for (r = 0; r < perf.GW_AUTO_NUM_SF; r++)
                    {
                        if ((sf_check[r] == true ? 1 : 0) == 1)
                        {
                            gMyPen[r].Width = thickness_value;
                            MEM_X2 = 10000;
                            // Reads perf.NUM_ED_CLK_OFS_PPM_FIXED steps per series, each 1 ppm
                            // apart on the x axis.
                            for (c = 0; c < perf.NUM_ED_CLK_OFS_PPM_FIXED; c++)
                            {
                                if (FOFS_TEST_RESULT[gr, r, c, 0] == 1)
                                {
                                    signal_level = FOFS_TEST_RESULT[gr, r, c, 1];
                                    int CURRENT_X = (int)(SX + (float)(c * STEP_DIV_X));
                                    // 0 maps to the bottom edge and 1 to the top; e.g. 0.9 on a
                                    // 300 px tall plot lands 270 px above EEY, level with the 90
                                    // label.
                                    int CURRENT_Y = (int)(EEY - signal_level * (EEY - SY));

                                    // Dots appear only for values within 0 to 1, but the
                                    // connecting line below is drawn for any tested value.
                                    if (show_dot == true)
                                    {
                                        if ((gr == 0) && (signal_level >= 0.0f) && (signal_level <= 1.0f))
                                        {
                                            draw_circ_dot(g, gMyPen[r], CURRENT_X, CURRENT_Y, perf.BX_SIZE);
                                        }
                                        if ((gr == 1) && (signal_level >= 0.0f) && (signal_level <= 1.0f))
                                        {
                                            draw_rect_dot(g, gMyPen[r], CURRENT_X, CURRENT_Y, perf.BX_SIZE);
                                        }
                                        if ((gr == 2) && (signal_level >= 0.0f) && (signal_level <= 1.0f))
                                        {
                                            draw_cros_dot(g, gMyPen[r], CURRENT_X, CURRENT_Y, perf.BX_SIZE);
                                        }
                                        if ((gr == 3) && (signal_level >= 0.0f) && (signal_level <= 1.0f))
                                        {
                                            draw_tria_dot(g, gMyPen[r], CURRENT_X, CURRENT_Y, perf.BX_SIZE);
                                        }
                                    }
                                    // The stored point is cleared at the start of each series,
                                    // so a new series never joins the previous one; an
                                    // untested step breaks the line.
                                    if (c > 0 && MEM_X2 != 10000)
                                    {
                                        g.DrawLine(gMyPen[r], MEM_X2, PrevMEM_Y2, CURRENT_X, CURRENT_Y);
                                    }
                                    MEM_X2 = CURRENT_X;
                                    PrevMEM_Y2 = CURRENT_Y;
                                }
                                else
                                {


                                    // Resetting to 10000 stops the next tested step from linking
                                    // back across the gap.
                                    MEM_X2 = 10000;
                                    PrevMEM_Y2 = 10000;
                                }


                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Plots clock-offset results per device index on the same -40 to +40 ppm and 0-to-1 scale
        /// as the frequency chart. Series selection comes from perf.gCkPerGraph, not the sf_check
        /// argument, and the result array is indexed [series, step, field].
        /// </summary>
        void draw_edt_clk_ofs_result(Panel PN, Graphics g, double[,,] CLKOFS_TEST_RESULT, CheckBox[] sf_check, bool show_legend, bool show_dot, bool thick, string title_str)
        {

            myDebug_msg("draw_edt_clk_ofs_result()");

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias; //DrawLine 앤타이 알리AS

            // Left and right margins come from perf rather than the shared margin fields.
            float xb_margin = perf.PER_GRAPH_X;
            float yb_margin = YB_MARGIN_INIT;
            float xf_margin = perf.PER_GRAPH_XR;
            float yf_margin = YF_MARGIN_INIT;
            float thickness_value;
            if (thick == true) { thickness_value = 2f; }
            else { thickness_value = 1f; }


            int XAXIAS = 16;
            int YCOUNT = 10;

            int I;

            float GraphW = PN.Size.Width - xb_margin - xf_margin;
            float GraphH = PN.Size.Height - yb_margin - yf_margin;

            float SX = xb_margin; // 원점
            float SY = yb_margin; // 원점
            float EEX = PN.Size.Width - xf_margin;
            float EEY = PN.Size.Height - yf_margin; // 종점

            float XWIDTH = (EEX - SX) / (float)XAXIAS;
            float YWIDTH = (EEY - SY) / (float)YCOUNT;

            float steppowx = 5f;
            float steppowy = 10f;

            // Pixels per ppm; no y factor is needed because results are fractions spread over the
            // full plot height.
            float STEP_DIV_X = XWIDTH / steppowx;

            g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24);

            g.DrawString("CLOCK OFFSET IMMUNITY", myChartTitleStyle, Brushes.Black, 3, 3);
            string SIGNALr = "CLOCK OFFSET (ppm)";
            // Caption centring estimates 2 px per character.
            g.DrawString(SIGNALr, myChartFontStyle, Brushes.DimGray, (EEX - SX - SIGNALr.Length * 2) / 2f, (float)EEY + 14);
            g.DrawString(title_str, myChartFontStyle, Brushes.Black, SX + perf.RSLT_PN_SCRIPT_POS_X + 80, perf.RSLT_PN_SCRIPT_POS_Y);

            g.DrawRectangle(Pens.LightGray, SX, SY, GraphW, GraphH);
            for (I = 0; I < XAXIAS + 1; I++)
            {
                if (I < XAXIAS)
                    g.DrawLine(Pens.LightGray, SX + I * XWIDTH, SY, SX + I * (XWIDTH), EEY);
                g.DrawString((-40 + I * steppowx).ToString(), myChartFontStyle, Brushes.DimGray, SX + I * XWIDTH + (I >= 0 ? -7 : -10), EEY + 2);
            }

            for (I = 0; I < YCOUNT + 1; I++)
            {
                g.DrawLine(Pens.LightGray, SX, SY + I * YWIDTH, EEX, SY + I * YWIDTH);

                // Label text is formatted once, then offset 6 px further left per extra character,
                // as in the other charts.
                string strDrawY = (100 - I * steppowy).ToString("F0");
                int valueX;
                if (strDrawY.Length == 4) { valueX = (int)SX - 25; }
                else if (strDrawY.Length == 3) { valueX = (int)SX - 19; }
                else if (strDrawY.Length == 2) { valueX = (int)SX - 13; }
                else { valueX = (int)SX - 7; }

                g.DrawString(strDrawY, myChartFontStyle, Brushes.DimGray, valueX, SY - 7 + I * YWIDTH);
            }


            int iDev;
            int c;

            // Series count is the span between the two perf indices; indices beyond the checkbox
            // array count as unselected.
            int usedSF = perf.IDX_END_OF_CLK- perf.IDX_STT_OF_CLK;
            var totSF = perf.gCkPerGraph;

            for (iDev = 0; iDev < usedSF; iDev++)
            {
                bool isSelSF = (iDev < totSF.Length) && (totSF[iDev].Checked == true);
                // Width is set on every series' pen, selected or not.
                gMyPen[iDev].Width = thickness_value;
                // Line state is per series, so curves never join across devices.
                bool continueLine = false;
                float prevCurX = 0;
                float prevCurY = 0;

                if (isSelSF == true)
                {
                    for (c = 0; c < perf.NUM_ED_CLK_OFS_PPM_FIXED; c++)
                    {
                        // Field 0 is compared with perf.TESTED to decide whether a step was
                        // measured.
                        if (CLKOFS_TEST_RESULT[iDev, c, 0] == perf.TESTED)
                        {
                            double signal_level = CLKOFS_TEST_RESULT[iDev, c, 1];

                            // Values outside 0 to 1 are skipped entirely: no dot, and the next
                            // valid point joins straight back to the last valid one.
                            if (0 <= signal_level && signal_level <= 1)
                            {
                                float currX = (SX + (float)(c * STEP_DIV_X));
                                // e.g. 0.5 on a 300 px tall plot lands 150 px above EEY.
                                float currY = EEY - (float)signal_level * (EEY - SY);

                                // Circle dots are always drawn here, whatever show_dot holds.
                                draw_circ_dot(g, gMyPen[iDev], (int)currX, (int)currY, perf.BX_SIZE);

                                if (continueLine == true)
                                {
                                    g.DrawLine(gMyPen[iDev], prevCurX, prevCurY, currX, currY);
                                }

                                prevCurX = currX;
                                prevCurY = currY;
                                continueLine = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
