/*
 * Draws two RSSI line charts onto a panel's Graphics: channel mean against signal level, and
 * channel error against signal level. It also holds the marker, spreading-factor label and
 * legend-box helpers that the charts share. Both charts use the same margins, the same 10 dB x
 * grid and the same nested loop over 4 frequencies and 7 spreading factors. In that loop the
 * spreading factor picks the colour and the frequency picks the marker shape (circle, square,
 * cross, triangle). Each chart draws its grid, legend and curves first, then paints an ivory strip
 * under the plot and writes the axis text last. The big legend box uses the same colour and marker
 * mapping, so its rows match the curves.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

internal partial class Module1
{

    ////////////////// NRT - RSSI ///////////

    internal static void draw_gwt_nrt_rssi_ch_mean_result(Panel PN,
        Graphics g,
        NRT_GWS_DATA.RSSI_TEST_TAG[] RSSI_TEST_RESULT
        , bool[] sf_check
        , bool[] freq_check,
        bool show_legend,
        bool show_dot,
        bool thick,
        string title_str,
        int StopPow
        )
    {

        // Sets anti-aliasing on the caller's Graphics and leaves it set afterwards. Preconditions:
        // freq_check needs at least 4 entries and sf_check at least 7. For every enabled pair,
        // RSSI_TEST_RESULT[k].DATA[j].data needs at least rssi_width*10+1 samples, or an
        // IndexOutOfRangeException escapes.
        g.SmoothingMode = SmoothingMode.AntiAlias;
        // Left and top margins of the plot area in pixels. The right and bottom margins below
        // leave room for the x tick labels and the unit string under the plot.
        float xst = 30;
        float yst = 30;

        float graph_area_width = 25;
        float graph_area_height = 30;
        float pen_width;
        if (thick == true)
        {
            pen_width = 2;
        }
        else
        {
            pen_width = 1;
        }

        // StopPow + 140 is divided as an int before the float conversion, so the column count
        // truncates. StopPow -30 gives 11 columns of 10 dB spanning -140 to -30 dBm. StopPow -35
        // gives 10 columns, ending at -40.
        float rssi_width = (StopPow + 140) / 10;
        // Six rows of 20 dB each cover 0 down to -120 dBm, matching the y labels drawn at the end.
        float height = 6;

        #region drawline

        float x = xst;
        float y = yst;
        float width = (PN.Size.Width - xst - graph_area_width);
        float stop_y = (PN.Size.Height - yst - graph_area_height);


        float y_stop = (float)(y + stop_y);
        float w = (float)(x + width);


        // Pixel size of one 10 dB column and one row. For example, a 600 px wide panel gives width
        // 545, which is about 49.5 px per column with 11 columns.
        float _rssi_pw = (float)(w - x) / rssi_width;
        float _h_height = (float)(y_stop - y) / height;


        int i = (int)0;

        #endregion

        float f1 = 10;
        float f2 = 20;
        // dif_w is the pixel step per data sample. There are ten samples per column, so sample l
        // lands on the x position labelled -140 + l. dif_h is pixels per dB, since a row spans 20
        // dB.
        float dif_w = (float)_rssi_pw / f1;
        float dif_h = (float)_h_height / f2;


        #region Unit



        string x_unit_str = "SIGNAL LEVEL (dBm)";
        string y_unit_str = "RSSI Ch. Mean (dBm)";



        #endregion
        // Fixed chart heading at the top-left; title_str is placed further right at the end.
        g.DrawString("RSSI CH MEAN", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);






        #region grid
        // The outline rectangle supplies the right border, which is why the vertical-line loop
        // skips column rssi_width.
        g.DrawRectangle(Pens.LightGray, x, y, width, stop_y);
        i = 0;
        while ((float)i < (float)(rssi_width + 1))
        {
            if ((float)i < (float)rssi_width)
            {
                g.DrawLine(Pens.LightGray, (float)(x + i * _rssi_pw), y, (float)(x + i * _rssi_pw), y_stop);
            }
            i++;
        }

        i = 0;
        // height + 1 lines, so both the top and bottom edges are drawn.
        while ((float)i < (float)(height + 1))
        {
            g.DrawLine(Pens.LightGray, x, (float)(y + i * _h_height), w, (float)(y + i * _h_height));
            i++;
        }

        // The legend is drawn before the curves, so curves paint over it. It is anchored 10 px
        // inside the plot's top-left corner.
        if (show_legend)
        {
            Module1.draw_gwt_nrt_gen_legend_box_small(g, (int)(x + 10), (int)(y + 10), sf_check, freq_check, show_dot, thick);
        }
        #endregion
        Pen mypen = null;
        Brush mybrush = null;
        int k = (int)0;
        int j = (int)0;
        int l = (int)0;
        // 1000 is the sentinel for "no previous point" in old_x/old_y. A result of 1000 or more
        // means no value.
        float old_x = 1000;
        float old_y = 1000;
        float result = 1000;
        float sum_mean = 0;
        float sum_err = 0;
        float err_result = 0;

        k = 0;
        // Each enabled frequency k and spreading factor j pair becomes one polyline. k picks the
        // marker shape and j picks the colour.
        while (k < 4)
        {
            if (freq_check[k] != false)
            {
                j = 0;

                while (j < 7)
                {
                    #region pen setting
                    // A new Pen is made for each series and disposed once its samples are drawn.
                    // The brushes are shared system brushes and are not disposed.
                    if (sf_check[j] != false)
                    {
                        switch (j)
                        {
                            case 0:
                                mypen = new Pen(Color.YellowGreen);
                                mybrush = Brushes.YellowGreen;
                                break;
                            case 1:
                                mypen = new Pen(Color.Violet);
                                mybrush = Brushes.Violet;
                                break;
                            case 2:
                                mypen = new Pen(Color.DarkGreen);
                                mybrush = Brushes.DarkGreen;
                                break;
                            case 3:
                                mypen = new Pen(Color.SkyBlue);
                                mybrush = Brushes.SkyBlue;
                                break;
                            case 4:
                                mypen = new Pen(Color.DarkRed);
                                mybrush = Brushes.DarkRed;
                                break;
                            case 5:
                                mypen = new Pen(Color.DarkBlue);
                                mybrush = Brushes.DarkBlue;
                                break;
                            case 6:
                                mypen = new Pen(Color.DimGray);
                                mybrush = Brushes.DimGray;
                                break;

                        }

                        mypen.Width = pen_width;
                        l = 0;
                        // Reset per series so the first point of a curve is not joined to the last
                        // point of the previous curve.
                        old_x = 1000;
                        old_y = 1000;
                        #endregion
                        // Samples 0 through rssi_width*10 inclusive, one per dB starting at -140.
                        while ((float)l < (float)(rssi_width * 10 + 1))
                        {
                            #region cal data

                            // Samples whose valid flag is not 1 are passed over without touching
                            // old_x, so the line joins the valid points on either side. Only a
                            // valid sample with result of 1000 or more breaks the line.
                            if (RSSI_TEST_RESULT[k].DATA[j].data[l].valid == 1)
                            {
                                sum_mean = RSSI_TEST_RESULT[k].DATA[j].data[l].sum_mean;
                                result = RSSI_TEST_RESULT[k].DATA[j].data[l].mean_result;
                                sum_err = RSSI_TEST_RESULT[k].DATA[j].data[l].sum_err;
                                err_result = RSSI_TEST_RESULT[k].DATA[j].data[l].err_result;

                                if (result < 1000)
                                {
                                    float x_point = (float)(x + (float)l * dif_w);
                                    // 0 dBm sits on the top edge and lower readings move down. For
                                    // example, -60 is three rows down, on the -60 label. Values
                                    // below -120 fall under y_stop and end up under the ivory
                                    // strip.
                                    float y_point = (float)(y - (float)result * dif_h);


                                    if (show_dot == true)
                                    {
                                        if (k == 0)
                                        {
                                            // A failure drawing one marker is caught and ignored,
                                            // so the rest of the series still draws.
                                            try
                                            {
                                                Module1.draw_circ_dot(g, mypen, (int)x_point, (int)y_point, 4);
                                            }
                                            catch (Exception)
                                            {
                                               
                                            }
                                        }
                                        if (k == 1)
                                        {
                                            try
                                            {
                                                Module1.draw_rect_dot(g, mypen, (int)x_point, (int)y_point, 4);
                                            }
                                            catch (Exception)
                                            {
                                               
                                            }
                                        }
                                        if (k == 2)
                                        {
                                            try
                                            {
                                                Module1.draw_cros_dot(g, mypen, (int)x_point, (int)y_point, 4);
                                            }
                                            catch (Exception)
                                            {
                                                
                                            }
                                        }
                                        if (k == 3)
                                        {
                                            try
                                            {
                                                Module1.draw_tria_dot(g, mypen, (int)x_point, (int)y_point, 4);
                                            }
                                            catch (Exception)
                                            {
                                                
                                            }
                                        }
                                    }
                                    // A segment needs a plotted predecessor in the same series;
                                    // the first sample and points after a break only set the
                                    // start.
                                    if ((l > 0) && (old_x != 1000))
                                    {
                                        try
                                        {
                                            g.DrawLine(mypen, old_x, old_y, x_point, y_point);

                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    old_x = x_point;
                                    old_y = y_point;
                                }
                                else
                                {
                                    old_x = 1000;
                                    old_y = 1000;
                                }
                            }
                            #endregion

                            l++;
                        }
                        mypen.Dispose();
                    }
                    j++;
                }
            }
            k++;
        }

        #region Unit draing


        // The strip is painted after all curves, so it covers anything drawn below the plot, and
        // the axis text is written over it. Moving this before the series loop would let curves
        // overwrite the labels.
        mybrush = Brushes.Ivory;
        g.FillRectangle(mybrush, 1, y_stop, PN.Width, (float)(PN.Height - y_stop - 1));
        // Approximate centring: half the plot width minus half the character count (integer
        // division), not a measured text width.
        g.DrawString(x_unit_str, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)((w - x) / 2 - x_unit_str.Length / 2), (float)(y_stop + 14));
        g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, (float)(x + 150), 3);
        // One tick label per column edge, rssi_width + 1 labels from -140 in 10 dB steps. Each is
        // shifted 7 px left to sit under its grid line, 2 px below the plot.
        i = 0;
        while ((float)i < (float)(rssi_width + 1))
        {
            int tmp;
            if(i >= 0)
            {
                tmp = -7;
            }
            else
            {
                tmp = -10;
            }
            float str = -140 + (float)i * f1;
            using (Font tick_font = new Font("consolas", 7, FontStyle.Regular))
            {
                g.DrawString(str.ToString(), tick_font, Brushes.DarkGray, (float)(x + (float)i * _rssi_pw + tmp), (float)(y_stop + 2));
            }
            i++;
        }

        i = 0;
        // Y labels run 0, -20, … -120. The x offset is chosen by string length so the labels end
        // near the same column: 4 chars go 25 px left, 3 go 19, 2 go 13 and 1 goes 7. The -7
        // centres each label vertically on its grid line.
        while ((float)i < (float)(height + 1))
        {

            if (((-(float)i * f2)).ToString("F0").Length == 4)
            {
                g.DrawString((-(float)i * f2).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x - 25), (float)(y - 7 + (float)i * _h_height));
            }
            else
            {
                if (((-(float)i * f2)).ToString("F0").Length == 3)
                {
                    g.DrawString((-(float)i * f2).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x - 19), (float)(y - 7 + (float)i * _h_height));
                }
                else
                {

                    if (((-(float)i * f2)).ToString("F0").Length == 2)
                    {
                        g.DrawString((-(float)i * f2).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x - 13), (float)(y - 7 + (float)i * _h_height));
                    }
                    else
                    {
                        if (((-(float)i * f2)).ToString("F0").Length == 1)
                        {
                            g.DrawString((-(float)i * f2).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x - 7), (float)(y - 7 + (float)i * _h_height));
                        }
                    }
                }
            }
            i++;
        }
        #endregion

    }

    /// <summary>
    /// Plots err_result per sample, using the mean chart's layout, array preconditions and series
    /// loop. The y axis is centred on a zero line with a ±20 dB range, and the legend is anchored
    /// near the top-right instead of the top-left.
    /// </summary>
    internal static void draw_gwt_nrt_rssi_ch_err_result(Panel PN,
        Graphics g,
        NRT_GWS_DATA.RSSI_TEST_TAG[] RSSI_TEST_RESULT,
        bool[] sf_check
        , bool[] freq_check,
        bool show_legend,
        bool show_dot,
        bool thick,
        string title_str,
        int StopPow)
    {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        float xst = 30;
        float yst = 30;

        float graph_area_width = 25;
        float graph_area_height = 30;

        float pen_width;
        if (thick == true)
        {
            pen_width = 2;
        }
        else
        {
            pen_width = 1;
        }

        float rssi_width = (StopPow + 140) / 10;
        // Eight rows of 5 dB each: labels run from +20 at the top to -20 at the bottom, with 0 on
        // the middle grid line.
        float height = 8;


        #region drawline
        float x = xst;
        float y = yst;
        float width = (PN.Size.Width - xst - graph_area_width);
        float stop_y = (PN.Size.Height - yst - graph_area_height);


        float y_stop = (float)(y + stop_y);
        float w = (float)(x + width);


        float _rssi_pw = (float)(w - x) / rssi_width;
        float _h_height = (float)(y_stop - y) / height;


        int i = 0;
        #endregion

        float f1 = 10;
        float f2 = 5;
        float dif_w = (float)_rssi_pw / f1;
        float dif_h = (float)_h_height / f2;

        #region Unit
        // Starts at 1 and gains one per enabled frequency. It is only used to place the legend.
        int pln_num = 1;
        string x_unit_str = "SIGNAL LEVEL (dBm)";
        string y_unit_str = "RSSI Ch. Error (dB)";




        #endregion

        g.DrawString("RSSI CH ERROR", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);

        #region grid
        g.DrawRectangle(Pens.LightGray, x, y, width, stop_y);
        i = 0;
        while ((float)i < (float)(rssi_width + 1))
        {
            if ((float)i < (float)rssi_width)
            {
                g.DrawLine(Pens.LightGray, (float)(x + i * _rssi_pw), y, (float)(x + i * _rssi_pw), y_stop);
            }
            i++;
        }

        i = 0;
        while ((float)i < (float)(height + 1))
        {
            g.DrawLine(Pens.LightGray, x, (float)(y + i * _h_height), w, (float)(y + i * _h_height));
            i++;
        }

        for (int a = 0; a < 4; a++)
        {
            pln_num += freq_check[a] ? 1 : 0;
        }

        if (show_legend)
        {
            // Legend x equals w minus 80 px per enabled frequency. With two frequencies enabled,
            // pln_num is 3 and x = w - 240 + 80 = w - 160. The top sits 10 px below the plot top.
            Module1.draw_gwt_nrt_gen_legend_box_small(g, (int)(w - (float)(pln_num * 80) + 80), (int)(y + 10), sf_check, freq_check, show_dot, thick);
        }


        #endregion
        Pen mypen = null;
        Brush mybrush = null;
        int k = (int)0;
        int j = (int)0;
        int l = (int)0;

        float err_result = 0;

        float err_result_f = 0;

        // Previous point stored as ints, with 1000 meaning none. Segments therefore start from the
        // truncated previous position but end at the float x_point/y_point.
        int plot_x = (int)1000;
        int plot_y = (int)1000;

        float add_txt_x = 20;
        k = 0;
        while (k < 4)
        {
            if (freq_check[k] != false)
            {
                j = 0;

                while (j < 7)
                {
                    #region pen setting
                    if (sf_check[j] != false)
                    {
                        switch (j)
                        {
                            case 0:
                                mypen = new Pen(Color.YellowGreen);
                                mybrush = Brushes.YellowGreen;
                                break;
                            case 1:
                                mypen = new Pen(Color.Violet);
                                mybrush = Brushes.Violet;
                                break;
                            case 2:
                                mypen = new Pen(Color.DarkGreen);
                                mybrush = Brushes.DarkGreen;
                                break;
                            case 3:
                                mypen = new Pen(Color.SkyBlue);
                                mybrush = Brushes.SkyBlue;
                                break;
                            case 4:
                                mypen = new Pen(Color.DarkRed);
                                mybrush = Brushes.DarkRed;
                                break;
                            case 5:
                                mypen = new Pen(Color.DarkBlue);
                                mybrush = Brushes.DarkBlue;
                                break;
                            case 6:
                                mypen = new Pen(Color.DimGray);
                                mybrush = Brushes.DimGray;
                                break;

                        }

                        mypen.Width = pen_width;

                        l = 0;
                        plot_x = 1000;
                        plot_y = 1000;
                        #endregion
                        // Same sample range and break rules as the mean chart. Only a valid sample
                        // with err_result of 1000 or more breaks the line.
                        while ((float)l < (float)(rssi_width * 10 + 1))
                        {
                            #region cal data

                            if (RSSI_TEST_RESULT[k].DATA[j].data[l].valid == 1)
                            {
                                err_result = RSSI_TEST_RESULT[k].DATA[j].data[l].err_result;

                                if (err_result < 1000)
                                {
                                    float x_point = (float)(x + (float)l * dif_w);
                                    // (y_stop + y)/2 is the 0 dB line and dif_h is one fifth of a
                                    // row. So err 5 sits one row above the middle on the +5 label,
                                    // and -20 lands on the bottom edge. Errors beyond ±20 fall
                                    // outside the grid, and those below it are hidden by the
                                    // strip.
                                    float y_point = (float)(((y_stop + y) / 2) - (float)err_result * dif_h);


                                    if (show_dot == true)
                                    {
                                        // The err_result < 1000 tests repeat the enclosing check
                                        // and are always true here.
                                        if ((k == 0) && (err_result < 1000))
                                        {
                                            try
                                            {
                                                Module1.draw_circ_dot(g, mypen, (int)x_point, (int)y_point, 4);
                                            }
                                            catch (Exception)
                                            {
                                              
                                            }
                                        }
                                        if ((k == 1) && (err_result < 1000))
                                        {
                                            try
                                            {
                                                Module1.draw_rect_dot(g, mypen, (int)x_point, (int)y_point, 4);
                                            }
                                            catch (Exception)
                                            {
                                                
                                            }
                                        }
                                        if ((k == 2) && (err_result < 1000))
                                        {
                                            try
                                            {
                                                Module1.draw_cros_dot(g, mypen, (int)x_point, (int)y_point, 4);
                                            }
                                            catch (Exception)
                                            {
                                                
                                            }
                                        }
                                        if ((k == 3) && (err_result < 1000))
                                        {
                                            try
                                            {
                                                Module1.draw_tria_dot(g, mypen, (int)x_point, (int)y_point, 4);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                    // Segments are drawn only after an earlier plotted point in
                                    // this series.
                                    if ((l > 0) && (plot_x != 1000))
                                    {
                                        try
                                        {
                                            g.DrawLine(mypen, (float)plot_x, (float)plot_y, x_point, y_point);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }

                                    plot_x = (int)x_point;
                                    plot_y = (int)y_point;
                                    err_result_f = err_result;
                                }
                                else
                                {
                                    plot_x = 1000;
                                    plot_y = 1000;
                                }
                            }
                            #endregion

                            l++;
                        }
                        mypen.Dispose();
                    }
                    j++;
                } //sf_spread
            }
            k++;
        } //freq
        #region Unit draing


        mybrush = Brushes.Ivory;
        // Painted after the curves for the same reason as in the mean chart: it hides anything
        // below y_stop before the labels are written.
        g.FillRectangle(mybrush, 1, y_stop, PN.Width, (float)(PN.Height - y_stop - 1));
        g.DrawString(x_unit_str, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)((w - x) / 2 - x_unit_str.Length / 2), (float)(y_stop + 14));
        g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, (float)(x + 150), 3);
        i = 0;
        while ((float)i < (float)(rssi_width + 1))
        {
            int tmp;
            if(i >= 0)
            {
                tmp = -7;
            }
            else
            {
                tmp = -10;
            }
            float str = -140 + (float)i * (float)f1;
            using (Font tick_font = new Font("consolas", 7, FontStyle.Regular))
            {
                g.DrawString((str).ToString(), tick_font, Brushes.DarkGray, (float)(x + (float)i * _rssi_pw + tmp), (float)(y_stop + 2));
            }
            i++;
        }

        i = 0;
        while ((float)i < (float)(height + 1))
        {

            // Labels are add_txt_x minus 5 per row: 20, 15, … 0, … -20. The offset is chosen by
            // length as before, so "-20" goes 19 px left and "5" goes 7 px.
            if (((add_txt_x - (float)i * f2)).ToString("F0").Length == 4)
            {
                g.DrawString((add_txt_x - (float)i * (float)f2).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x - 25), (float)(y - 7 + (float)i * _h_height));
            }
            else
            {
                if (((add_txt_x - (float)i * f2)).ToString("F0").Length == 3)
                {
                    g.DrawString((add_txt_x - (float)i * (float)f2).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x - 19), (float)(y - 7 + (float)i * _h_height));
                }
                else
                {
                    if (((add_txt_x - (float)i * f2)).ToString("F0").Length == 2)
                    {
                        g.DrawString((add_txt_x - (float)i * f2).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x - 13), (float)(y - 7 + (float)i * _h_height));
                    }
                    else
                    {
                        if (((add_txt_x - (float)i * f2)).ToString("F0").Length == 1)
                        {
                            g.DrawString((add_txt_x - (float)i * f2).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(x - 7), (float)(y - 7 + (float)i * _h_height));
                        }
                    }
                }
            }
            i++;
        }


        #endregion


    }


    /// <summary>
    /// Outline circle of diameter size around (x, y). size/2 is integer division, so an odd size
    /// puts the centre half a pixel right and down.
    /// </summary>
    internal static void draw_circ_dot(Graphics g, Pen mypen, int x, int y, int size)
    {
        g.DrawEllipse(mypen, (x - size / 2), y - size / 2, size, size);
    }
    /// <summary>
    /// Square outline of side size, positioned the same way as the circle.
    /// </summary>
    internal static void draw_rect_dot(Graphics g, Pen mypen, int x, int y, int size)
    {
        g.DrawRectangle(mypen, (x - size / 2), y - size / 2, size, size);
    }
    /// <summary>
    /// Two diagonals crossing at (x, y), each reaching size/2 in every direction.
    /// </summary>
    internal static void draw_cros_dot(Graphics g, Pen mypen, int x, int y, int size)
    {
        g.DrawLine(mypen, x - size / 2, y - size / 2, x + size / 2, y + size / 2);
        g.DrawLine(mypen, x - size / 2, y + size / 2, x + size / 2, y - size / 2);

    }
    /// <summary>
    /// Outline triangle with the apex at y - size/2 and the base at y + size/2, running from x -
    /// size/2 to x + size/2.
    /// </summary>
    internal static void draw_tria_dot(Graphics g, Pen mypen, int x, int y, int size)
    {
        g.DrawLine(mypen, x, y - size / 2, x - size / 2, y + size / 2);
        g.DrawLine(mypen, x, y - size / 2, x + size / 2, y + size / 2);
        g.DrawLine(mypen, x - size / 2, y + size / 2, x + size / 2, y + size / 2);
    }

    /// <summary>
    /// Indices 0 to 5 map to SF7 to SF12. The bandwidth is BW500 when region contains "US" or "AU"
    /// (a case-sensitive substring test) and BW125 otherwise. Index 6 or above returns "SF8BW500"
    /// either way. Example: index 2 gives "SF9BW125" outside those regions. A null region throws
    /// from Contains.
    /// </summary>
    internal static string get_gw_sf_str_txtbl(int sf_idx, string region)
    {
        if (region.Contains("US") || region.Contains("AU"))
        {

            if (sf_idx < 6)
            {
                return "SF" + (sf_idx + 7).ToString() + "BW500";
            }
            else
            {
                return "SF8BW500";
            }
        }
        else
        {
            if (sf_idx < 6)
            {
                return "SF" + (sf_idx + 7).ToString() + "BW125";
            }
            else
            {
                return "SF8BW500";
            }
        }

    }
    /// <summary>
    /// Region-free form used by the big legend: indices 0 to 5 give SF7BW125 to SF12BW125, and 6 or
    /// above gives "SF8BW500".
    /// </summary>
    internal static string get_gw_sf_str(int sf_idx)
    {
        if (sf_idx < 6)
        {
            return "SF" + (sf_idx + 7).ToString() + "BW125";
        }
        else
        {
            return "SF8BW500";
        }
    }

    /// <summary>
    /// Draws the legend 10 px inside (x_stop, y_stop): the first frequency block ends there and
    /// further blocks stack below it. There is one row per enabled spreading factor for each
    /// enabled frequency, and the frequency blocks are separated by 5 px gaps.
    /// </summary>
    internal static void draw_gwt_nrt_gen_legend_box_big(Graphics g, int x_stop, int y_stop, bool[] sf_check, bool[] freq_check,
        bool show_dot, bool thick)
    {

        // i counts legend rows drawn so far across all frequency blocks and sets each row's
        // vertical position.
        int i_spr = (int)0;
        int i_frq = (int)0;
        int i = (int)0;
        int j = (int)0;
        int start_x = 0;
        int start_y = 0;
        int line_x = 0;
        int line_y = 0;
        int end_x = 0;
        int end_y = 0;

        int box_width = 95;
        int box_height = 0;
        int interval = 14;

        int sum_freq = 0;

        int add_x = 20;

        int space = 5;

        // Same line widths as the charts, so the legend samples match the curves.
        float pen_width;
        if (thick == true)
        {
            pen_width = 2;
        }
        else
        {
            pen_width = 1;
        }
        #region sf_height
        // sum_freq is the number of enabled frequencies, which is the number of stacked blocks.
        while (i_frq < (int)4)
        {
            if (freq_check[i_frq] != false)
            {
                sum_freq++;
            }
            i_frq++;
        }

        // One frequency block is 14 px per enabled spreading factor. For example, 3 enabled SFs
        // give a 42 px block.
        while (j < (int)7)
        {
            if (sf_check[j] != false)
            {
                box_height = box_height + interval;
            }
            j++;
        }
        box_height = (box_height > 0) ? box_height : 0;
        #endregion

        // Nothing is drawn when no spreading factor is enabled.
        if ((box_height > 0) && (box_width > 0))
        {
            // start_x is 105 px left of x_stop. start_y subtracts only one block's height, so
            // later blocks extend below y_stop.
            start_x = x_stop - box_width - 10;
            start_y = y_stop - box_height - 10;


            // Blocks plus 5 px gaps: with 3 SFs and 2 frequencies the box is 42*2 + 5 = 89 px
            // tall. With no frequency enabled, sum_freq is 0 and the loop below draws no rows.
            g.FillRectangle(Brushes.White, start_x, start_y, box_width, box_height * sum_freq + space * (sum_freq - 1));
            g.DrawRectangle(Pens.LightGray, start_x, start_y, box_width, box_height * sum_freq + space * (sum_freq - 1));

            i = (int)0;
            i_spr = (int)0;

            add_x = 20;
            
            i_frq = (int)0;
            // space now becomes the running vertical offset: 0 for the first block, growing by 5
            // after each enabled block.
            space = 0;
            while ((int)i_frq < (int)4)
            {
                if (freq_check[i_frq] != false)
                {
                    i_spr = (int)0;

                    while (i_spr < (int)7)
                    {
                        #region pen setting
                        // A pen is built for every spreading-factor index, disabled ones included,
                        // and disposed at the end of each pass.
                        Pen mypen = null;
                        Brush mybrush = null;

                        switch (i_spr)
                        {
                            case 0:
                                mypen = new Pen(Color.YellowGreen);
                                mybrush = Brushes.YellowGreen;
                                break;
                            case 1:
                                mypen = new Pen(Color.Violet);
                                mybrush = Brushes.Violet;
                                break;
                            case 2:
                                mypen = new Pen(Color.DarkGreen);
                                mybrush = Brushes.DarkGreen;
                                break;
                            case 3:
                                mypen = new Pen(Color.SkyBlue);
                                mybrush = Brushes.SkyBlue;
                                break;
                            case 4:
                                mypen = new Pen(Color.DarkRed);
                                mybrush = Brushes.DarkRed;
                                break;
                            case 5:
                                mypen = new Pen(Color.DarkBlue);
                                mybrush = Brushes.DarkBlue;
                                break;
                            case 6:
                                mypen = new Pen(Color.DimGray);
                                mybrush = Brushes.DimGray;
                                break;
                        }
                        #endregion


                        mypen.Width = pen_width;

                        // The sample line runs 20 px, from 67 to 87 px inside the box (box_width/2
                        // is 47, plus add_x 20). The row centre is start_y + 7 + 14*i + space.
                        line_x = start_x + box_width / 2 + add_x;
                        line_y = start_y + interval / 2 + interval * i + space;
                        end_x = start_x + box_width / 2 + 20 + add_x;
                        end_y = start_y + interval / 2 + interval * i + space;

                        // The four branches differ only in marker shape and the F1 to F4 label
                        // prefix, matching chart markers for frequencies 0 to 3. Each label starts
                        // at the box's left edge, 5 px above the row centre. get_gw_sf_str ignores
                        // region, so indices 0 to 5 always show BW125 names.
                        if (i_frq == 0 && sf_check[i_spr] != false)
                        {
                            g.DrawLine(mypen, line_x, line_y, end_x, end_y);
                            if (show_dot == true)
                            {
                                draw_circ_dot(g, mypen, line_x, line_y, 4);
                                draw_circ_dot(g, mypen, end_x, end_y, 4);

                            }
                            using (Font label_font = new Font("consolas", 7, FontStyle.Regular))
                            {
                                g.DrawString("F1_" + get_gw_sf_str(i_spr), label_font, Brushes.Black, (float)start_x, (float)(start_y + interval / 2 + interval * i - 5 + space));
                            }
                            i = i + 1;
                        }
                        if ((i_frq == 1) && (sf_check[i_spr] != false))
                        {
                            g.DrawLine(mypen, line_x, line_y, end_x, end_y);
                            if (show_dot == true)
                            {
                                draw_rect_dot(g, mypen, line_x, line_y, 4);
                                draw_rect_dot(g, mypen, end_x, end_y, 4);

                            }
                            using (Font label_font = new Font("consolas", 7, FontStyle.Regular))
                            {
                                g.DrawString("F2_" + get_gw_sf_str(i_spr), label_font, Brushes.Black, (float)start_x, (float)(start_y + interval / 2 + interval * i - 5 + space));
                            }
                            i = i + 1;
                        }
                        if ((i_frq == 2) && (sf_check[i_spr] != false))
                        {
                            g.DrawLine(mypen, line_x, line_y, end_x, end_y);
                            if (show_dot == true)
                            {
                                draw_cros_dot(g, mypen, line_x, line_y, 4);
                                draw_cros_dot(g, mypen, end_x, end_y, 4);

                            }
                            using (Font label_font = new Font("consolas", 7, FontStyle.Regular))
                            {
                                g.DrawString("F3_" + get_gw_sf_str(i_spr), label_font, Brushes.Black, (float)start_x, (float)(start_y + interval / 2 + interval * i - 5 + space));
                            }
                            i = i + 1;
                        }
                        if ((i_frq == 3) && (sf_check[i_spr] != false))
                        {
                            g.DrawLine(mypen, line_x, line_y, end_x, end_y);
                            if (show_dot == true)
                            {
                                draw_tria_dot(g, mypen, line_x, line_y, 4);
                                draw_tria_dot(g, mypen, end_x, end_y, 4);

                            }
                            using (Font label_font = new Font("consolas", 7, FontStyle.Regular))
                            {
                                g.DrawString("F4_" + get_gw_sf_str(i_spr), label_font, Brushes.Black, (float)start_x, (float)(start_y + interval / 2 + interval * i - 5 + space));
                            }
                            i = i + 1;
                        }
                        mypen.Dispose();
                        i_spr++;
                    }
                    // Adds the 5 px gap before the next enabled block; disabled frequencies add
                    // nothing.
                    space += 5;

                }

                i_frq++;

            }


        }
    }
}
