/*
 * Draws three line charts onto a WinForms panel with GDI+: transmit power error against set power,
 * SNR against signal level, and packet error rate against frequency offset. Each method takes only
 * its size from PN and does all drawing through g. It lays out a grid inside 30/25 px margins,
 * draws the grid and an optional legend through a shared helper, then walks a flat result array by
 * pointer. It plots one series for each pair of enabled freq_check (4 flags) and sf_check (7
 * flags) entries, coloured by the sf_check index and marked by the freq_check index. A sentinel
 * value in last_x and last_y breaks a series wherever a point must not be joined to the one before
 * it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// Sequential record of five floats, 20 bytes per element; the power-error chart reads only
/// pass_or_fail, setup and measured, and plots a point only when pass_or_fail equals exactly 1.
/// </summary>
struct TXPOW_Result
{
    public float pass_or_fail;
    public float setup;
    public float measured;
    public float delta;
    public float power_error;
}

/// <summary>
/// Size = 40 fixes the pointer stride at 40 bytes, so RSSI_TEST_RESULT + n lands 40 * n bytes in,
/// even though only offsets 0 and 36 are named; the bytes between them are never read here.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
struct RSSI_Result
{
    [FieldOffset(0)]
    public float pass_or_fail;
    /// <summary>
    /// An SNR of 1000 or more is treated as no reading and breaks the plotted line at that point.
    /// </summary>
    [FieldOffset(36)]
    public float snr;
}

/// <summary>
/// 12-byte stride with pass_or_fail at offset 0 and packet_error_rate at offset 4; bytes 8 to 11
/// are neither named nor read.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
struct FOFS_Result
{
    [FieldOffset(0)]
    public float pass_or_fail;
    /// <summary>
    /// Read as a fraction: 0 plots on the bottom grid line and 1 on the top border, matching the 0
    /// to 100 y labels.
    /// </summary>
    [FieldOffset(4)]
    public float packet_error_rate;
}

internal partial class Module1
{
    /// <summary>
    /// Plots measured minus setup power for each enabled series. A first pass over the enabled data
    /// finds the lowest setup power and the highest passing error, which anchor the x labels and
    /// the top y label; a second pass draws the series. Data for (f1, d1, s1) sits at f1*700 +
    /// d1*100 + s1, so each d1 block holds 100 slots and s1 runs from 0 up to num_pow. Both grid
    /// dimensions are num_pow + 1 cells, and each cell spans steppow dB on either axis.
    /// </summary>
    internal static unsafe void draw_gwt_nrt_powerr_vs_inpow(Panel PN, Graphics g, TXPOW_Result* TXPOW_TEST_RESULT, bool* sf_check, bool* freq_check, bool show_legend, bool show_dot, bool thick, string title_str, float startpow, float steppow, float num_pow)
    {
        bool true_flag = true;

        int f1 = 0;
        int d1 = 0;
        int s1 = 0;
        int i;

        Pen p1;
        Brush b;
        float left_margin, top_margin, right_margin, bottom_margin;
        float mx1, mx2, mx3, mx4, chart_width, chart_height, box_x, box_y;
        float cb_x, cell_height, x_unit, mkx;
        float b_temp, res;
        float post_x, post_y, last_x, last_y;
        float pow_error, pow_result, measured;
        float min_pow, max_pow, min_err, max_err;
        float x_start, y_top, label;
        string x_str = null;
        int add;
        TXPOW_Result* item;

        //设置颜色、样式
        p1 = null;
        b = null;

        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

        left_margin = 30;
        top_margin = 30;
        right_margin = 25;
        bottom_margin = 30;

        // thick raises every series pen from 1 px to 2 px.
        if (thick == true_flag)
        {
            res = 2;
        }
        else
        {
            res = 1;
        }

        b_temp = 1.0F;

        // The extra cell leaves one step of room on each side: point s1 sits on grid line s1 + 1,
        // so the last point lands on line num_pow and the right border is one cell beyond it.
        chart_width = num_pow + b_temp;
        // The height uses the same count, so the vertical span in dB grows with the number of
        // points: num_pow = 10 with steppow = 1 gives 11 rows of 1 dB each.
        chart_height = num_pow + b_temp;

        mx1 = Convert.ToSingle(PN.Size.Width) - left_margin - right_margin;
        mx2 = Convert.ToSingle(PN.Size.Height) - top_margin - bottom_margin;
        box_x = left_margin;
        box_y = top_margin;

        //设置网格中长宽等分的间距
        mx3 = Convert.ToSingle(PN.Size.Width) - right_margin;
        mx4 = Convert.ToSingle(PN.Size.Height) - bottom_margin;
        cb_x = (mx3 - box_x) / chart_width;//也是画线所需，这里得到每格宽
        cell_height = (mx4 - box_y) / chart_height;//也是画线所需，这里得到每格高
        x_unit = cb_x / steppow;
        // mkx turns dB of error into pixels: a row is steppow dB tall, so 1 dB is cell_height /
        // steppow pixels.
        mkx = cell_height / steppow;

        x_str = "SIGNAL TX POWER (dBm)";
        g.DrawString("MEASURED POWER ERROR", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);
        //以上设置完毕，下一步画出横纵坐标及虚线
        g.DrawRectangle(Pens.LightGray, box_x, box_y, mx1, mx2);

        i = 0;
        while (Convert.ToSingle(i) < chart_width)
        {
            g.DrawLine(Pens.LightGray, box_x + Convert.ToSingle(i) * cb_x, box_y, box_x + Convert.ToSingle(i) * cb_x, mx4);
            i = i + 1;
        }
        i = 0;
        while (Convert.ToSingle(i) < chart_height)
        {
            g.DrawLine(Pens.LightGray, box_x, box_y + Convert.ToSingle(i) * cell_height, mx3, box_y + Convert.ToSingle(i) * cell_height);
            i = i + 1;
        }
        if (show_legend)
        {
            // The small legend sits 10 px inside the top-left corner of the plot box.
            draw_gwt_nrt_gen_legend_box_small(g, (int)(box_x + 10), (int)(box_y + 10), sf_check, freq_check, show_dot, thick);
        }

        // 1000 in last_x and last_y means there is no previous point to join. The ±100000 starting
        // values let the first compared value replace each extreme.
        pow_result = 0;
        last_x = 1000;
        last_y = 1000;
        min_pow = 100000;
        max_pow = -100000;
        min_err = 100000;
        max_err = -100000;
        pow_error = 0;

        f1 = 0;
        while (f1 < 4)
        {
            // The bool pointers are read as bytes, one per flag, and any nonzero byte counts as
            // checked; freq_check is read at 4 positions and sf_check at 7.
            if (*((byte*)freq_check + f1) != 0)
            {
                d1 = 0;
                while (d1 < 7)
                {
                    if (*((byte*)sf_check + d1) != 0)
                    {
                        s1 = 0;
                        while (Convert.ToSingle(s1) < num_pow)
                        {
                            // This first pass only finds the axis ranges. The power range uses
                            // every point; the error range skips failed and no-reading points.
                            item = TXPOW_TEST_RESULT + f1 * 700 + d1 * 100 + s1;
                            pow_error = item->measured - item->setup;
                            if (min_pow > item->setup)
                            {
                                min_pow = item->setup;
                            }
                            if (max_pow < item->setup)
                            {
                                max_pow = item->setup;
                            }
                            if (item->pass_or_fail == 1 && item->measured < 1000 && min_err > pow_error)
                            {
                                min_err = pow_error;
                            }
                            if (item->pass_or_fail == 1 && item->measured < 1000 && max_err < pow_error)
                            {
                                max_err = pow_error;
                            }
                            s1 = s1 + 1;
                        }//for end
                    }
                    d1 = d1 + 1;
                }//for end
            }
            f1 = f1 + 1;
        }//for end

        x_start = min_pow - steppow;
        // (int)(max_err * 100) / 100 is integer division, truncating toward zero to a whole
        // number: max_err = 2.37 gives 237 / 100 = 2, and with steppow = 1 the top label becomes
        // 3. With no passing reading, max_err keeps its -100000 start and y_top becomes -100000 +
        // steppow.
        y_top = Convert.ToSingle((int)(max_err * 100) / 100) + steppow;

        f1 = 0;
        while (f1 < 4)
        {
            if (*((byte*)freq_check + f1) != 0)
            {
                d1 = 0;
                while (d1 < 7)
                {
                    if (*((byte*)sf_check + d1) != 0)
                    {
                        // d1 only takes values 0 to 6 and each case creates a pen, so p1 is set
                        // before its width is assigned.
                        switch (d1)
                        {
                            case 0:
                                p1 = new Pen(Color.YellowGreen);
                                b = Brushes.YellowGreen;
                                break;
                            case 1:
                                p1 = new Pen(Color.Violet);
                                b = Brushes.Violet;
                                break;
                            case 2:
                                p1 = new Pen(Color.DarkGreen);
                                b = Brushes.DarkGreen;
                                break;
                            case 3:
                                p1 = new Pen(Color.SkyBlue);
                                b = Brushes.SkyBlue;
                                break;
                            case 4:
                                p1 = new Pen(Color.DarkRed);
                                b = Brushes.DarkRed;
                                break;
                            case 5:
                                p1 = new Pen(Color.DarkBlue);
                                b = Brushes.DarkBlue;
                                break;
                            case 6:
                                p1 = new Pen(Color.DimGray);
                                b = Brushes.DimGray;
                                break;
                        }//switch end
                        p1.Width = res;
                        // Resetting the sentinel for each series stops a new series from joining
                        // the last point of the previous one.
                        last_x = 1000;
                        last_y = 1000;
                        s1 = 0;
                        while (Convert.ToSingle(s1) < num_pow)
                        {
                            item = TXPOW_TEST_RESULT + f1 * 700 + d1 * 100 + s1;
                            // A point whose pass_or_fail is not 1 is skipped without touching
                            // last_x, so the line runs straight across it to the next passing
                            // point.
                            if (item->pass_or_fail == 1)
                            {
                                measured = item->measured;
                                pow_result = measured - item->setup;
                                // A measured value of 1000 or more means no reading; the else
                                // branch resets the sentinel so the series breaks there.
                                if (measured < 1000)
                                {
                                    // Point s1 is placed s1+1 cells right of the box edge, one
                                    // cell per power step, under its x label.
                                    post_x = box_x + (Convert.ToSingle(s1) + b_temp) * cb_x;
                                    // This equals box_y + (y_top - error) * mkx: with y_top = 3,
                                    // steppow = 1 and an error of 2.37 dB, the point sits 0.63
                                    // rows below the top border.
                                    post_y = box_y - (pow_result - y_top) * mkx;

                                    if (show_dot == true_flag)
                                    {
                                        // f1 picks the marker helper: draw_circ_dot for 0,
                                        // draw_rect_dot for 1, draw_cros_dot for 2 and
                                        // draw_tria_dot for 3, each drawn at size 4 at the point
                                        // truncated to whole pixels. Exceptions from the helpers
                                        // are caught and dropped, so one failing point does not
                                        // stop the rest of the chart.
                                        if (f1 == 0)
                                        {
                                            try
                                            {
                                                draw_circ_dot(g, p1, (int)post_x, (int)post_y, 4);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        if (f1 == 1)
                                        {
                                            try
                                            {
                                                draw_rect_dot(g, p1, (int)post_x, (int)post_y, 4);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        if (f1 == 2)
                                        {
                                            try
                                            {
                                                draw_cros_dot(g, p1, (int)post_x, (int)post_y, 4);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        if (f1 == 3)
                                        {
                                            try
                                            {
                                                draw_tria_dot(g, p1, (int)post_x, (int)post_y, 4);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                    }
                                    // A segment is drawn only when a previous point exists in this
                                    // series.
                                    if (s1 > 0 && last_x != 1000)
                                    {
                                        try
                                        {
                                            g.DrawLine(p1, last_x, last_y, post_x, post_y);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                    last_x = post_x;
                                    last_y = post_y;
                                }
                                else
                                {
                                    last_x = 1000;
                                    last_y = 1000;
                                }
                            }
                            s1 = s1 + 1;
                        }//for end
                        // Each series owns its pen and releases it before the next series creates
                        // one.
                        p1.Dispose();
                    }
                    d1 = d1 + 1;
                }//for end
            }
            f1 = f1 + 1;
        }//for end

        b = Brushes.Ivory;
        // Painting the strip below the plot box covers any marker or segment that ran past the
        // bottom edge. It must come after plotting and before the x labels, which are drawn on top
        // of it.
        g.FillRectangle(b, 1, mx4, PN.Width, PN.Height - mx4 - 1.0F); //牢记重绘要绘制原本区域颜色
        //画单位
        g.DrawString(x_str, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (mx3 - box_x) / 2 - Convert.ToSingle(x_str.Length / 2), mx4 + 14);
        g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, box_x + 150, 3);

        i = 0;
        // This loop draws one more label than there are vertical grid lines, so the right border
        // also gets a value; each label is shifted 7 px left to sit under its line.
        while (Convert.ToSingle(i) < chart_width + 1)
        {
            if (i >= 0)
            {
                add = -7;
            }
            else
            {
                add = -10;
            }
            label = x_start + Convert.ToSingle(i) * steppow;
            g.DrawString(label.ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, box_x + Convert.ToSingle(i) * cb_x + add, mx4 + 2);
            i = i + 1;
        }
        i = 0;
        while (Convert.ToSingle(i) < chart_height + 1)
        {
            // Row i is labelled y_top minus i steps, rounded to a whole number by F0, which
            // matches the y mapping used for the points.
            label = y_top - Convert.ToSingle(i) * steppow;
            g.DrawString(label.ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, box_x - 25, box_y - 7 + Convert.ToSingle(i) * cell_height);
            i = i + 1;
        }
    }

    /// <summary>
    /// Plots SNR against signal level for each enabled series. The x axis starts at -140 dBm with
    /// one cell per 10 dB and one data slot per dB, so slot j maps to -140 + j dBm. The y axis is
    /// fixed at nine 5 dB rows running from +20 down to -25. Data for (f1, d1, j) sits at f1*917 +
    /// d1*131 + j, and j runs from 0 to chart_width * 10.
    /// </summary>
    internal static unsafe void draw_gwt_nrt_snr_result(Panel PN, Graphics g, RSSI_Result* RSSI_TEST_RESULT, bool* sf_check, bool* freq_check, bool show_legend, bool show_dot, bool thick, string title_str, int StopPow)
    {
        bool true_flag = true;
        int f1 = 0, d1, j, i;
        Pen p1;
        Brush b;
        float left_margin, top_margin, right_margin, bottom_margin;
        float box_x, box_y;
        float chart_width, chart_height;
        float mx1, mx2, mx3, mx4;
        float cb_x, cell_height;
        float x_step, y_step;
        float x_unit, mkx;
        float res;
        float snr;
        float post_x, post_y, last_x, last_y;
        float label;
        int legend_width;
        int freq_count;
        int add;
        int label_off;
        string label_txt;
        string x_str = null;
        RSSI_Result* item;

        p1 = null;
        b = null;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

        left_margin = 30;
        top_margin = 30;
        right_margin = 25;
        bottom_margin = 30;
        // Integer division happens before the float conversion and drops any remainder: StopPow =
        // -15 gives 125 / 10 = 12 cells, plotting -140 to -20 dBm. StopPow = -10 gives 13 cells
        // and j up to 130, the last slot of a 131-slot block.
        chart_width = (StopPow + 140) / 10;
        if (thick == true_flag)
        {
            res = 2;
        }
        else
        {
            res = 1;
        }
        chart_height = 9;

        mx1 = Convert.ToSingle(PN.Size.Width) - left_margin - right_margin;
        mx2 = Convert.ToSingle(PN.Size.Height) - top_margin - bottom_margin;
        box_x = left_margin;//第一个点的坐标
        box_y = top_margin;
        mx3 = Convert.ToSingle(PN.Size.Width) - right_margin;//右边界的坐标
        mx4 = Convert.ToSingle(PN.Size.Height) - bottom_margin;
        cb_x = (mx3 - box_x) / chart_width;//每格宽度
        cell_height = (mx4 - box_y) / chart_height;//每格的高度
        x_step = 10;//赋值具体长宽
        y_step = 5;
        // x_unit is the width of 1 dB, a tenth of a cell, and mkx is the height of 1 dB of SNR, a
        // fifth of a row.
        x_unit = cb_x / x_step;
        mkx = cell_height / y_step;
        legend_width = 80;
        x_str = "SIGNAL LEVEL (dBm)";
        using (Font fnt = new Font("Calibri", 8, FontStyle.Bold)) g.DrawString("SNR vs. POWER", fnt, Brushes.Black, 21, 3);
        g.DrawRectangle(Pens.LightGray, box_x, box_y, mx1, mx2);

        i = 0;
        // Draws vertical lines for cells 0 to chart_width - 1; the rectangle gives the right
        // border.
        while (Convert.ToSingle(i) < chart_width + 1)
        {
            if (Convert.ToSingle(i) < chart_width)
            {
                g.DrawLine(Pens.LightGray, box_x + Convert.ToSingle(i) * cb_x, box_y, box_x + Convert.ToSingle(i) * cb_x, mx4);
            }
            i = i + 1;
        }
        i = 0;
        // Ten passes draw all row lines, including the top and bottom borders.
        while (Convert.ToSingle(i) < chart_height + 1)
        {
            g.DrawLine(Pens.LightGray, box_x, box_y + Convert.ToSingle(i) * cell_height, mx3, box_y + Convert.ToSingle(i) * cell_height);
            i = i + 1;
        }

        snr = 1000;
        last_x = 1000;
        last_y = 1000;
        freq_count = 0;
        f1 = 0;
        while (f1 < 4)
        {
            //将四个频点的 Boolean 值相加 结果应是 0~4
            freq_count = freq_count + *((byte*)freq_check + f1);
            f1 = f1 + 1;
        }
        if (show_legend)
        {
            // The legend moves 80 px left for each enabled frequency, so its right side stays near
            // the plot border; it sits 100 px above the bottom of the box.
            draw_gwt_nrt_gen_legend_box_small(g, (int)(mx3 - freq_count * legend_width), (int)(mx4 - 100), sf_check, freq_check, show_dot, thick);
        }
        f1 = 0;
        while (f1 < 4)
        {
            if (*((byte*)freq_check + f1) != 0)
            {
                d1 = 0;
                while (d1 < 7)
                {
                    if (*((byte*)sf_check + d1) != 0)
                    {
                        switch (d1)
                        {
                            case 0:
                                p1 = new Pen(Color.YellowGreen);
                                b = Brushes.YellowGreen;
                                break;
                            case 1:
                                p1 = new Pen(Color.Violet);
                                b = Brushes.Violet;
                                break;
                            case 2:
                                p1 = new Pen(Color.DarkGreen);
                                b = Brushes.DarkGreen;
                                break;
                            case 3:
                                p1 = new Pen(Color.SkyBlue);
                                b = Brushes.SkyBlue;
                                break;
                            case 4:
                                p1 = new Pen(Color.DarkRed);
                                b = Brushes.DarkRed;
                                break;
                            case 5:
                                p1 = new Pen(Color.DarkBlue);
                                b = Brushes.DarkBlue;
                                break;
                            case 6:
                                p1 = new Pen(Color.DimGray);
                                b = Brushes.DimGray;
                                break;
                        }//switch end
                        p1.Width = res;
                        last_x = 1000;
                        last_y = 1000;
                        j = 0;
                        // j runs to chart_width * 10, one slot per dB across the full axis
                        // including the right border: with chart_width 12 that is slots 0 to 120.
                        while (Convert.ToSingle(j) < chart_width * 10 + 1)
                        {
                            item = RSSI_TEST_RESULT + f1 * 917 + d1 * 131 + j;
                            // As in the power chart, a failed point leaves the sentinel alone and
                            // the line bridges it, while an SNR of 1000 or more breaks it.
                            if (item->pass_or_fail == 1)
                            {
                                //画线功能
                                snr = item->snr;
                                if (snr < 1000)
                                {
                                    post_x = box_x + Convert.ToSingle(j) * x_unit;
                                    // SNR 0 lands on the fourth row line, which is labelled 0, and
                                    // the point moves up one row per 5 dB, so SNR 20 reaches the
                                    // top border and -25 the bottom.
                                    post_y = box_y + 4 * cell_height - snr * mkx;
                                    if (show_dot == true_flag)
                                    {
                                        if (f1 == 0)
                                        {
                                            try
                                            {
                                                draw_circ_dot(g, p1, (int)post_x, (int)post_y, 4);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        if (f1 == 1)
                                        {
                                            try
                                            {
                                                draw_rect_dot(g, p1, (int)post_x, (int)post_y, 4);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        if (f1 == 2)
                                        {
                                            try
                                            {
                                                draw_cros_dot(g, p1, (int)post_x, (int)post_y, 4);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                        if (f1 == 3)
                                        {
                                            try
                                            {
                                                draw_tria_dot(g, p1, (int)post_x, (int)post_y, 4);
                                            }
                                            catch (Exception ex)
                                            {
                                            }
                                        }
                                    }
                                    if (j > 0 && last_x != 1000)
                                    {
                                        try
                                        {
                                            g.DrawLine(p1, last_x, last_y, post_x, post_y);
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }

                                    last_x = post_x;
                                    last_y = post_y;
                                }
                                else
                                {
                                    last_x = 1000;
                                    last_y = 1000;
                                }
                            }
                            j = j + 1;
                        }
                        p1.Dispose();
                    }
                    d1 = d1 + 1;
                }//for
            }
            f1 = f1 + 1;
        }//for
        b = Brushes.Ivory;
        // The same bottom-strip fill as in the power chart covers marks below the box before the
        // labels are drawn.
        g.FillRectangle(b, 1, mx4, PN.Width, PN.Height - mx4 - 1.0F);
        //写X轴内容
        using (Font fnt = new Font("consolas", 7, FontStyle.Regular)) g.DrawString(x_str, fnt, Brushes.DarkGray, (mx3 - box_x) / 2 - Convert.ToSingle(x_str.Length / 2), mx4 + 14);
        using (Font fnt = new Font("consolas", 7, FontStyle.Regular)) g.DrawString(title_str, fnt, Brushes.Black, box_x + 150, 3);

        i = 0;
        while (Convert.ToSingle(i) < chart_width + 1)
        {
            if (i >= 0)
            {
                add = -7;
            }
            else
            {
                add = -10;
            }
            // Grid line i is labelled -140 + 10i dBm.
            label = -140 + Convert.ToSingle(i) * x_step;
            using (Font fnt = new Font("consolas", 7, FontStyle.Regular)) g.DrawString(label.ToString(), fnt, Brushes.DarkGray, box_x + Convert.ToSingle(i) * cb_x + add, mx4 + 2);
            i = i + 1;
        }
        i = 0;
        while (Convert.ToSingle(i) < chart_height + 1)
        {
            //写左边高度内容
            label_txt = (20d - Convert.ToSingle(i) * (double)y_step).ToString("F0");
            label_off = 0;
            if (label_txt.Length == 4)
            {
                label_off = 25;
            }
            else if (label_txt.Length == 3)
            {
                label_off = 19;
            }
            else if (label_txt.Length == 2)
            {
                label_off = 13;
            }
            else if (label_txt.Length == 1)
            {
                label_off = 7;
            }
            if (label_off != 0)
            {
                using (Font fnt = new Font("consolas", 7, FontStyle.Regular)) g.DrawString(label_txt, fnt, Brushes.DarkGray, box_x - label_off, box_y - 7 + Convert.ToSingle(i) * cell_height);
            }
            i = i + 1;
        }
    }

    /// <summary>
    /// Plots packet error rate against frequency offset on a fixed 16 by 10 grid, with x from -40
    /// to +40 ppm in 5 ppm cells and y from 0 to 100 percent. Data for (f1, d1, i) sits at f1*567 +
    /// d1*81 + i, and slot i maps to -40 + i ppm. Unlike the other two charts, the labels and
    /// legend are drawn before the data, and the area below the box is not repainted afterwards.
    /// </summary>
    internal static unsafe void draw_gwt_nrt_fofs_result(Panel PN, Graphics g, FOFS_Result* FOFS_TEST_RESULT, bool* sf_check, bool* freq_check, bool show_legend, bool show_dot, bool thick, string title_str)
    {
        bool true_flag = true;

        int f1 = 0;
        int d1;
        int i;

        Pen p1;
        Brush b;
        float left_margin, top_margin, right_margin, bottom_margin;
        float chart_width;
        float chart_height;
        float box_x;
        float box_y;
        float mx1;
        float mx2;
        float mx3;
        float mx4;
        float cb_x;
        float cell_height;
        float x_step;
        float y_step;
        float x_unit;
        float per;
        float post_x;
        float post_y;
        float last_x;
        float last_y;
        float label;
        float res;
        int add2;
        int label_off;
        string label_txt;
        string x_lab_str = null;
        FOFS_Result* item;

        p1 = null;
        b = null;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

        left_margin = 30;
        top_margin = 30;
        right_margin = 25;
        bottom_margin = 30;
        if (thick == true_flag)
        {
            res = 2;
        }
        else
        {
            res = 1;
        }

        chart_width = 16;
        chart_height = 10;
        mx1 = Convert.ToSingle(PN.Size.Width) - left_margin - right_margin;
        mx2 = Convert.ToSingle(PN.Size.Height) - top_margin - bottom_margin;
        box_x = left_margin;
        box_y = top_margin;
        mx3 = Convert.ToSingle(PN.Size.Width) - right_margin;//右边界的坐标
        mx4 = Convert.ToSingle(PN.Size.Height) - bottom_margin;
        cb_x = (mx3 - box_x) / chart_width;//每格宽度
        cell_height = (mx4 - box_y) / chart_height;//每格的高度
        x_step = 5;
        y_step = 10;
        // x_unit is the width of 1 ppm, a fifth of a cell, so slot 80 lands on the right border at
        // cell 16.
        x_unit = cb_x / x_step;
        x_lab_str = "Frequency Offset (ppm)";
        g.DrawString("FREQUENCY ERROR TOLERANCE", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 3, 3);
        //绘制部分说明功能字符
        g.DrawString(x_lab_str, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (mx3 - box_x - Convert.ToSingle(x_lab_str.Length * 4)) / 2, mx4 + 14);
        g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, box_x + 150 + 80, 3);
        //绘制列表行
        g.DrawRectangle(Pens.LightGray, box_x, box_y, mx1, mx2);

        i = 0;
        // Grid lines and x labels share one loop; the extra pass labels the right border (+40)
        // without drawing a line over it.
        while (Convert.ToSingle(i) < chart_width + 1)
        {
            if (Convert.ToSingle(i) < chart_width)
            {
                g.DrawLine(Pens.LightGray, box_x + Convert.ToSingle(i) * cb_x, box_y, box_x + Convert.ToSingle(i) * cb_x, mx4);
            }
            if (i >= 0)
            {
                add2 = -7;
            }
            else
            {
                add2 = -10;
            }
            label = -40 + Convert.ToSingle(i) * x_step;
            g.DrawString(label.ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, box_x + Convert.ToSingle(i) * cb_x + add2, mx4 + 2);
            i = i + 1;
        }
        i = 0;
        while (Convert.ToSingle(i) < chart_height + 1)
        {
            g.DrawLine(Pens.LightGray, box_x, box_y + Convert.ToSingle(i) * cell_height, mx3, box_y + Convert.ToSingle(i) * cell_height);
            // 100 - 10i puts 100 at the top and 0 at the bottom; label_off right-aligns the text
            // as in the SNR chart.
            label_txt = (100d - Convert.ToSingle(i) * (double)y_step).ToString("F0");
            label_off = 0;
            if (label_txt.Length == 4)
            {
                label_off = 25;
            }
            else if (label_txt.Length == 3)
            {
                label_off = 19;
            }
            else if (label_txt.Length == 2)
            {
                label_off = 13;
            }
            else if (label_txt.Length == 1)
            {
                label_off = 7;
            }
            if (label_off != 0)
            {
                g.DrawString(label_txt, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, box_x - label_off, box_y - 7 + Convert.ToSingle(i) * cell_height);
            }
            i = i + 1;
        }
        if (show_legend)
        {
            // The large legend is placed 65 px right of the plot's horizontal middle and 15 px
            // above its vertical middle.
            draw_gwt_nrt_gen_legend_box_big(g, (int)((mx3 - box_x) / 2 + 65), (int)((mx4 - box_y) / 2 - 15), sf_check, freq_check, show_dot, thick);
        }

        per = 0;
        post_x = 0;
        post_y = 0;
        last_x = 10000;//数据覆盖范围过广，会超过float的定义，无上限则会报错
        last_y = 10000;
        f1 = 0;
        while (f1 < 4)
        {
            if (*((byte*)freq_check + f1) != 0)
            {
                d1 = 0;
                while (d1 < 7)
                {
                    if (*((byte*)sf_check + d1) != 0)
                    {
                        switch (d1)
                        {
                            case 0:
                                p1 = new Pen(Color.YellowGreen);
                                b = Brushes.YellowGreen;
                                break;
                            case 1:
                                p1 = new Pen(Color.Violet);
                                b = Brushes.Violet;
                                break;
                            case 2:
                                p1 = new Pen(Color.DarkGreen);
                                b = Brushes.DarkGreen;
                                break;
                            case 3:
                                p1 = new Pen(Color.SkyBlue);
                                b = Brushes.SkyBlue;
                                break;
                            case 4:
                                p1 = new Pen(Color.DarkRed);
                                b = Brushes.DarkRed;
                                break;
                            case 5:
                                p1 = new Pen(Color.DarkBlue);
                                b = Brushes.DarkBlue;
                                break;
                            case 6:
                                p1 = new Pen(Color.DimGray);
                                b = Brushes.DimGray;
                                break;
                        }//select
                        p1.Width = res;
                        i = 0;
                        while (i < 81)
                        {
                            item = FOFS_TEST_RESULT + f1 * 567 + d1 * 81 + i;
                            // A failed point resets the sentinel, so this series breaks at the gap
                            // instead of bridging it as the other two charts do.
                            if (item->pass_or_fail == 1)
                            {
                                per = item->packet_error_rate;
                                post_x = box_x + Convert.ToSingle(i) * x_unit;
                                // A rate of 0 maps to the bottom line mx4 and 1 maps to box_y;
                                // 0.25 sits 2.5 rows up, between the 20 and 30 labels.
                                post_y = mx4 - per * (mx4 - box_y);
                                if (show_dot == true_flag)
                                {
                                    // Markers appear only for rates within 0 to 1, but points
                                    // outside that range still feed the line.
                                    if (f1 == 0 && per >= 0 && per <= 1)
                                    {
                                        draw_circ_dot(g, p1, (int)post_x, (int)post_y, 4);
                                    }
                                    if (f1 == 1 && per >= 0 && per <= 1)
                                    {
                                        draw_rect_dot(g, p1, (int)post_x, (int)post_y, 4);
                                    }
                                    if (f1 == 2 && per >= 0 && per <= 1)
                                    {
                                        draw_cros_dot(g, p1, (int)post_x, (int)post_y, 4);
                                    }
                                    if (f1 == 3 && per >= 0 && per <= 1)
                                    {
                                        draw_tria_dot(g, p1, (int)post_x, (int)post_y, 4);
                                    }
                                }
                                // last_x is not reset between series, so the i > 0 test is what
                                // keeps the first point of a series from joining the last point of
                                // the series before it.
                                if (i > 0 && last_x != 10000)
                                {
                                    g.DrawLine(p1, last_x, last_y, post_x, post_y);
                                }

                                last_x = post_x;
                                last_y = post_y;
                            }
                            else
                            {
                                last_x = 10000;
                                last_y = 10000;
                            }
                            i = i + 1;
                        }
                        // Each series releases its own pen before the next series creates one.
                        p1.Dispose();
                    }//pass,fail is 0
                    d1 = d1 + 1;
                }//for
            }
            f1 = f1 + 1;
        }
    }
}
