/*
 * Draws three line charts of PER results onto a WinForms panel's Graphics: PER against interfere
 * power, PER against signal level from a configurable sweep, and PER against signal level from
 * -140 dBm up to a stop power. Each method follows the same steps. It sets fixed margins, draws a
 * light-gray frame and a grid with axis labels, and optionally calls a legend helper. It then
 * walks the unmanaged result array as four frequency blocks, each holding seven sf blocks, and
 * draws one colored curve for every checked frequency/sf pair. The caller must supply arrays large
 * enough for the stride each method uses, and check flags of 4 and 7 entries.
 */
using MIVOLIO.Measurement;
using MIVOLIO.Source;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{

    /// <summary>
    /// Plots PER against interfere power. test_condi[0] is the first x-axis label, test_condi[1] is
    /// the label step per column, and test_condi[2] is the number of columns, with one data point
    /// per column. RESULT is read as 4 frequency blocks of 350 entries, each split into 7 sf blocks
    /// of 50.
    /// </summary>
    internal static unsafe void draw_gwt_mivolio_adj_result(Panel PN, Graphics g, RESULT_VALUE* RESULT,
    bool* sf_check, bool* freq_check, float* test_condi, [MarshalAs(UnmanagedType.U1)] bool show_legend, [MarshalAs(UnmanagedType.U1)] bool show_dot, [MarshalAs(UnmanagedType.U1)] bool thick, string title_str)
    {
        float start_x;
        float start_y;
        float end_x;
        float end_y;
        float cell_W;
        float cell_H;

        float modify_x;
        float modify_y;

        int i;
        float x_scale;
        float y_scale;
        Pen my_pen;
        float point;
        int j;
        float x_val;
        float y_val;

        float draw_x_val;
        float draw_y_val;

        int k;
        int l;
        Brush fc = null;

        int m;
        float prexvalue = 0;
        float preyvalue = 0;

        int tmpint;

        int s_num;
        int f_num;

        float devider;

        int show_row;
        int show_cnt;

        float modify_num;

        my_pen = null;
        g.SmoothingMode = SmoothingMode.AntiAlias;

        // The plot area is inset 30 px on the left, top and bottom and 25 px on the right, and
        // every coordinate below is measured from these margins.
        start_x = 30;
        start_y = 30;
        end_x = 25;
        end_y = 30;
        // The thick flag only sets the curve pen width (2 px instead of 1 px); grid lines and
        // markers get no other scaling.
        if (thick == true)
        {
            modify_num = 2f;
        }
        else
        {
            modify_num = 1f;
        }
        modify_x = modify_num;
        // Despite its name, y_scale holds the number of x-axis columns. It also bounds the data
        // index k, so each curve has test_condi[2] points.
        y_scale = test_condi[2];
        float x_offset = 10;

        // The plot width is split into test_condi[2] equal columns and the height into 10 rows of
        // 10 % each. For example, a 455x300 panel with 8 columns gives cell_W = 400/8 = 50 and
        // cell_H = 240/10 = 24.
        cell_W = (float)((PN.Size.Width - start_x - end_x) / (float)y_scale);
        cell_H = (float)((PN.Size.Height - start_y - end_y) / x_offset);
        draw_x_val = test_condi[1];
        draw_y_val = 10;

        // Sample k is placed at the left edge of column k, so the curve's x spacing equals the
        // grid spacing.
        x_scale = cell_W;

        string meas_x_string = "INTERFERE POWER (dBm)";
        string meas_y_string = "PER (%)";
        g.DrawString("SENSITIVITY vs. INTERFERE POWER", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 3, 3);
        // The axis title's x position treats each character as about 4 px wide, and the title sits
        // 14 px below the plot's bottom edge.
        g.DrawString(meas_x_string, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)((PN.Size.Width - end_x - start_x - meas_x_string.Length * 4) / 2), PN.Size.Height - start_y + 14);

        g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, start_x + 150 + 50, 3);
        g.DrawRectangle(Pens.LightGray, start_x, start_y, PN.Size.Width - start_x - end_x, PN.Size.Height - start_y - end_y);

        // The loop runs one step past the column count, so the last label sits at the right
        // border. The last vertical line is skipped because the frame rectangle already draws it.
        for (i = 0; i < y_scale + 1; i += 1)
        {
            if (i < y_scale)
            {
                g.DrawLine(Pens.LightGray, (float)(start_x + i * cell_W), start_y, (float)(start_x + i * cell_W), PN.Size.Height - end_y);
            }

            // i starts at 0 and only grows, so the first branch always applies and every x label
            // starts 7 px left of its grid line.
            if (i >= 0)
            {
                tmpint = -7;
            }
            else
            {
                tmpint = -10;
            }

            // Label i reads test_condi[0] + i * test_condi[1]; with {-40, 2, 8} the labels run
            // -40, -38, ... up to -24 across 9 positions.
            g.DrawString(((float)((float)test_condi[0] + i * draw_x_val)).ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x + i * cell_W + tmpint), (float)(PN.Size.Height - end_y + 2));
        }
        // Eleven horizontal lines (j = 0..10) mark 100 % at the top down to 0 % at the bottom, in
        // steps of 10.
        for (j = 0; j < draw_y_val + 1; j += 1)
        {
            g.DrawLine(Pens.LightGray, start_x, (float)(start_y + j * cell_H), PN.Size.Width - end_x, (float)(start_y + j * cell_H));

            // Each label is right-aligned against the left border by shifting it 6 px further left
            // per character. "100" goes 19 px left, "50" goes 13 px left and "0" goes 7 px left;
            // the 4-character branch cannot be reached with labels between 0 and 100.
            if ((100d - j * draw_y_val).ToString("F0").Length == 4)
            {
                g.DrawString((100d - j * draw_y_val).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 25), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * draw_y_val).ToString("F0").Length == 3)
            {
                g.DrawString((100d - j * draw_y_val).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 19), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * draw_y_val).ToString("F0").Length == 2)
            {
                g.DrawString((100d - j * draw_y_val).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 13), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * draw_y_val).ToString("F0").Length == 1)
            {
                g.DrawString((100d - j * draw_y_val).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 7), (float)(start_y - 7 + j * cell_H));
            }
        }

        if (show_legend == true)
        {
            // The legend is anchored at the plot's right edge, 120 px below its top. It is drawn
            // before the curves, so curves can paint over it.
            draw_gwt_mivolio_gen_legend_box_big(g, (int)(PN.Size.Width - end_x), (int)(start_y + 120), sf_check, freq_check, show_dot, thick);
        }

        i = 0;
        j = 0;
        k = 0;
        l = 0;
        x_val = 0;
        s_num = 0;
        f_num = 0;
        prexvalue = 0;
        preyvalue = 0;
        i = 0;

        // Frequency index i selects a block of 350 results and also chooses the marker shape drawn
        // when show_dot is set.
        while (i < 4)
        {
            f_num = freq_check[i] ? 1 : 0;
            {
                if (f_num != 0)
                {
                    j = 0;
                    while (j < 7) // sf
                    {
                        // Each of the 7 sf indices draws its own curve only when its check flag is
                        // set; the sf index alone chooses the color, so the same color repeats
                        // across frequencies.
                        s_num = sf_check[j] ? 1 : 0;
                        {
                            if (s_num != 0)
                            {
                                // j is always 0..6 here, so every path through the switch leaves
                                // my_pen non-null before its Width is set.
                                switch (j)
                                {
                                    case 0:
                                        my_pen = new Pen(Color.YellowGreen);
                                        fc = Brushes.YellowGreen;
                                        break;
                                    case 1:
                                        my_pen = new Pen(Color.Violet);
                                        fc = Brushes.Violet;
                                        break;
                                    case 2:
                                        my_pen = new Pen(Color.DarkGreen);
                                        fc = Brushes.DarkGreen;
                                        break;
                                    case 3:
                                        my_pen = new Pen(Color.SkyBlue);
                                        fc = Brushes.SkyBlue;
                                        break;
                                    case 4:
                                        my_pen = new Pen(Color.DarkRed);
                                        fc = Brushes.DarkRed;
                                        break;
                                    case 5:
                                        my_pen = new Pen(Color.DarkBlue);
                                        fc = Brushes.DarkBlue;
                                        break;
                                    case 6:
                                        my_pen = new Pen(Color.DimGray);
                                        fc = Brushes.DimGray;
                                        break;
                                }

                                my_pen.Width = modify_x;
                                k = 0;
                                // 10000 is a sentinel meaning no previous point, so the first
                                // valid sample of a curve only sets the start point and draws no
                                // segment.
                                prexvalue = 10000;
                                preyvalue = 10000;

                                // Entry k of frequency i and sf j sits at i*350 + j*50 + k. For
                                // example, i=1, j=2, k=3 reads index 453. The index stays inside
                                // its own sf block only while test_condi[2] is at most 50.
                                while (k < y_scale)
                                {
                                    // Entries whose use_value is not 1 are skipped without
                                    // touching the previous point. The line therefore bridges
                                    // straight across unused entries.
                                    if (RESULT[i * 350 + j * 50 + k].use_value == 1)
                                    {
                                        point = (float)RESULT[i * 350 + j * 50 + k].per_value;

                                        // per_value is read as a fraction from 0 to 1; anything
                                        // outside that range is not plotted.
                                        if (point <= 1 && point >= 0)
                                        {
                                            x_val = (float)(start_x + k * x_scale);
                                            // The fraction is flipped into screen space, so 0
                                            // lands on the bottom border and 1 on the top. With a
                                            // 300 px panel, point 0.25 gives y = 300 - 30 -
                                            // 0.25*240 = 210.
                                            y_val = (float)(PN.Size.Height - end_y - (point * (PN.Size.Height - start_y - end_y)));

                                            // --- show_dot이 true면 dot 형태로 그림 ---
                                            if (show_dot == true)
                                            {
                                                // The marker helper depends on the frequency index:
                                                // draw_circ_dot for 0, draw_rect_dot for 1,
                                                // draw_cros_dot for 2 and draw_tria_dot for 3. Each
                                                // is drawn at the integer-truncated point with size
                                                // 4, and any exception is caught and ignored.
                                                if (i == 0 && point >= 0 && point <= 1)
                                                {
                                                    try { draw_circ_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                                }

                                                if (i == 0 && point >= 0 && point <= 1)
                                                {
                                                    try { draw_circ_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                                }
                                                if (i == 1 && point >= 0 && point <= 1)
                                                {
                                                    try { draw_rect_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                                }
                                                if (i == 2 && point >= 0 && point <= 1)
                                                {
                                                    try { draw_cros_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                                }
                                                if (i == 3 && point >= 0 && point <= 1)
                                                {
                                                    try { draw_tria_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }
                                                }
                                            }

                                            // A segment joins the previous valid point to this one
                                            // only when a previous point exists. A drawing
                                            // exception is swallowed, so the remaining segments
                                            // still draw.
                                            if (k > 0 && prexvalue != 10000) // line drawing
                                            {
                                                try { g.DrawLine(my_pen, prexvalue, preyvalue, x_val, y_val); } catch (Exception ex) { }
                                            }

                                            prexvalue = x_val;
                                            preyvalue = y_val;
                                        }
                                        else
                                        {
                                            // An out-of-range value resets the sentinel, so the
                                            // curve breaks here and restarts at the next valid
                                            // sample instead of joining across the gap.
                                            prexvalue = 10000;
                                            preyvalue = 10000;
                                        }
                                    }
                                    k += 1;
                                }
                                // A new Pen is created for each checked frequency/sf pair and
                                // disposed after its curve, so the pen never carries over between
                                // curves.
                                my_pen.Dispose();
                            }
                            j += 1;
                        }
                    }
                }

                i += 1;
            }
        }

    }

    /// <summary>
    /// Plots PER against signal level. cond[0] is the first x label, cond[1] is the label step per
    /// column and also the number of samples per column, and cond[2] is the column count. Each
    /// curve has a fixed 41 samples, read from 4 frequency blocks of 287 entries split into 7 sf
    /// blocks of 41.
    /// </summary>
    internal static unsafe void draw_gwt_mivolio_sens_result(Panel PN, Graphics g, SENSI_VALUE* SENS_TEST_RESULT,
    bool* sf_check, bool* freq_check, float* cond, [MarshalAs(UnmanagedType.U1)] bool show_legend, [MarshalAs(UnmanagedType.U1)] bool show_dot, [MarshalAs(UnmanagedType.U1)] bool thick, string title_str)
    {
        float start_x;
        float start_y;
        float end_x;
        float end_y;
        float cell_W;
        float cell_H;

        float modify_x;
        float modify_y;

        int i;
        float x_scale;
        float y_scale;
        Pen my_pen;
        float point;
        int j;
        float x_val;
        float y_val;

        float draw_x_val;
        float draw_y_val;

        int k;
        int l;
        Brush fc = null;
        int m;
        float preXvalue = 0;
        float preYvalue = 0;

        int tmpint;

        int s_num;
        int f_num;

        float devider;

        int show_row;
        int show_cnt;

        float modify_num;

        my_pen = null;
        g.SmoothingMode = SmoothingMode.AntiAlias;

        start_x = 30;
        start_y = 30;
        end_x = 25;
        end_y = 30;
        if (thick == true)
        {
            modify_num = 2f;
        }
        else
        {
            modify_num = 1f;
        }
        modify_x = modify_num;
        // draw_y_val holds the column count here, and draw_x_val below holds the 10 % row step;
        // the names do not match their axes.
        draw_y_val = cond[2];
        float x_offset = 10;

        cell_W = (float)((PN.Size.Width - start_x - end_x) / (float)draw_y_val);
        cell_H = (float)((PN.Size.Height - start_y - end_y) / x_offset);

        // devider is both the label increment per column and the number of samples that share one
        // column width.
        devider = cond[1];
        draw_x_val = x_offset;

        // Adjacent samples are 1/cond[1] of a column apart, so sample k lands where the axis reads
        // cond[0] + k. With cond = {-120, 5, 8} on a 455 px panel, cell_W = 50 and x_scale = 10,
        // so k = 12 sits at x = 150, 2.4 columns in, which reads -108.
        x_scale = (float)(cell_W / devider);

        // y_scale (cell_H / 10) is not used for plotting; y positions come from the fraction times
        // the full plot height.
        y_scale = (float)(cell_H / (float)draw_x_val);

        string meas_x_string = "SIGNAL LEVEL (dBm)";
        string meas_y_string = "PER (%)";
        g.DrawString("SENSITIVITY vs. POWER", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 3, 3);
        g.DrawString(meas_x_string, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)((PN.Size.Width - end_x - start_x - meas_x_string.Length * 4) / 2), PN.Size.Height - start_y + 14);

        g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, start_x + 150 + 50, 3);
        g.DrawRectangle(Pens.LightGray, start_x, start_y, PN.Size.Width - start_x - end_x, PN.Size.Height - start_y - end_y);

        for (i = 0; i < draw_y_val + 1; i += 1)
        {
            if (i < draw_y_val)
            {
                g.DrawLine(Pens.LightGray, (float)(start_x + i * cell_W), start_y, (float)(start_x + i * cell_W), PN.Size.Height - end_y);
            }
            if (i >= 0)
            {
                tmpint = -7;
            }
            else
            {
                tmpint = -10;
            }
            // Label i reads cond[0] + i * cond[1] and is shifted 7 px left of its grid line,
            // because i is never negative.
            g.DrawString(((float)(cond[0] + i * devider)).ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x + i * cell_W + tmpint), (float)(PN.Size.Height - end_y + 2));
        }
        // Draws the same 11-row percentage grid as the interfere chart, with labels right-aligned
        // by their character count.
        for (j = 0; j < draw_x_val + 1; j += 1)
        {
            g.DrawLine(Pens.LightGray, start_x, (float)(start_y + j * cell_H), PN.Size.Width - end_x, (float)(start_y + j * cell_H));

            if ((100d - j * draw_x_val).ToString("F0").Length == 4)
            {
                g.DrawString((100d - j * draw_x_val).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 25), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * draw_x_val).ToString("F0").Length == 3)
            {
                g.DrawString((100d - j * draw_x_val).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 19), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * draw_x_val).ToString("F0").Length == 2)
            {
                g.DrawString((100d - j * draw_x_val).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 13), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * draw_x_val).ToString("F0").Length == 1)
            {
                g.DrawString((100d - j * draw_x_val).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 7), (float)(start_y - 7 + j * cell_H));
            }
        }

        if (show_legend == true)
        {
            // Uses the same large legend position as the interfere chart: at the right edge, 120
            // px down, drawn beneath the curves.
            draw_gwt_mivolio_gen_legend_box_big(g, (int)(PN.Size.Width - end_x), (int)(start_y + 120), sf_check, freq_check, show_dot, thick);
        }

        i = 0;
        j = 0;
        k = 0;
        l = 0;
        y_val = 0;
        s_num = 0;
        f_num = 0;
        preXvalue = 0;
        preYvalue = 0;
        i = 0;

        while (i < 4)
        {
            f_num = freq_check[i] ? 1 : 0;
            if (f_num != 0)
            {
                j = 0;
                while (j < 7) // sf
                {
                    s_num = sf_check[j] ? 1 : 0;
                    if (s_num != 0)
                    {
                        switch (j)
                        {
                            case 0:
                                my_pen = new Pen(Color.YellowGreen);
                                fc = Brushes.YellowGreen;
                                break;
                            case 1:
                                my_pen = new Pen(Color.Violet);
                                fc = Brushes.Violet;
                                break;
                            case 2:
                                my_pen = new Pen(Color.DarkGreen);
                                fc = Brushes.DarkGreen;
                                break;
                            case 3:
                                my_pen = new Pen(Color.SkyBlue);
                                fc = Brushes.SkyBlue;
                                break;
                            case 4:
                                my_pen = new Pen(Color.DarkRed);
                                fc = Brushes.DarkRed;
                                break;
                            case 5:
                                my_pen = new Pen(Color.DarkBlue);
                                fc = Brushes.DarkBlue;
                                break;
                            case 6:
                                my_pen = new Pen(Color.DimGray);
                                fc = Brushes.DimGray;
                                break;
                        }
                        my_pen.Width = modify_x;
                        k = 0;
                        preXvalue = 10000;
                        preYvalue = 10000;

                        // The curve always walks 41 samples, whatever the column settings. With
                        // cond[1] = 5 and 8 columns that fills exactly the 40 units of the axis;
                        // other settings can leave samples short of, or past, the right border.
                        while (k < 41)
                        {
                            // Entry k of frequency i and sf j sits at i*287 + j*41 + k, where 287
                            // = 7*41. For example, i=2, j=1, k=0 reads index 615.
                            if ((SENS_TEST_RESULT[i * 287 + j * 41 + k].use_value == 1))
                            {
                                point = (float)SENS_TEST_RESULT[i * 287 + j * 41 + k].per_value;
                                if (point <= 1d && point >= 0)
                                {
                                    {
                                        x_val = (float)(start_x + k * x_scale);
                                        y_val = (float)(PN.Size.Height - end_y - (point * (PN.Size.Height - start_y - end_y)));

                                        // --- show_dot이 true면 dot 형태로 그림 ---
                                        if (show_dot == true)
                                        {
                                            if (i == 0 && point >= 0 && point <= 1)
                                            {
                                                try { draw_circ_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                            }
                                            if (i == 1 && point >= 0 && point <= 1)
                                            {
                                                try { draw_rect_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                            }
                                            if (i == 2 && point >= 0 && point <= 1)
                                            {
                                                try { draw_cros_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                            }
                                            if (i == 3 && point >= 0 && point <= 1)
                                            {
                                                try { draw_tria_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }
                                            }
                                        }

                                        // Same sentinel rule as the other charts: a segment is
                                        // drawn only after a previous in-range sample of this
                                        // curve.
                                        if ((k > 0) && (preXvalue != 10000)) // line drawing
                                        {
                                            try { g.DrawLine(my_pen, preXvalue, preYvalue, x_val, y_val); } catch (Exception ex) { }
                                        }

                                        preXvalue = x_val;
                                        preYvalue = y_val;

                                    }
                                }
                                else
                                {
                                    // Breaks the curve at an out-of-range sample. Samples with
                                    // use_value other than 1 do not break it.
                                    preXvalue = 10000;
                                    preYvalue = 10000;
                                }
                            }
                            k += 1;
                        }
                        my_pen.Dispose();
                    }
                    j += 1;
                }
            }
            i += 1;
        }

    }

    /// <summary>
    /// Plots PER against signal level from -140 dBm up to StopPow in 10 dB columns, with one sample
    /// per 1 dB. PER_TEST_RESULT is read as 4 frequency blocks of 917 entries, each split into 7 sf
    /// blocks of 131. This chart uses the small legend, which is placed according to how many
    /// frequencies are checked.
    /// </summary>
    internal static unsafe void draw_gwt_mivolio_per_result(Panel PN, Graphics g, PER_VALUE* PER_TEST_RESULT,
 bool* sf_check, bool* freq_check, [MarshalAs(UnmanagedType.U1)] bool show_legend, [MarshalAs(UnmanagedType.U1)] bool show_dot, [MarshalAs(UnmanagedType.U1)] bool thick, string title_str, int StopPow)
    {
        float start_x;
        float start_y;
        float end_x;
        float end_y;
        float cell_W;
        float cell_H;

        float modify_x;
        float modify_y;

        int i;
        float x_scale;
        float y_scale;
        Pen my_pen;
        float point;
        int j;
        float x_val;
        float y_val;

        float draw_x_val;
        float draw_y_val;

        int k;
        int l;
        Brush fc = null;
        int m;
        float preXvalue = 0;
        float preYvalue = 0;

        int tmpint;

        int s_num;
        int f_num;

        float devider;

        int show_row;
        int show_cnt;
        int tmp_max_row;

        float modify_num;

        my_pen = null;
        g.SmoothingMode = SmoothingMode.AntiAlias;

        start_x = 30;
        start_y = 30;
        end_x = 25;
        end_y = 30;
        if (thick == true)
        {
            modify_num = 2f;
        }
        else
        {
            modify_num = 1f;
        }
        modify_x = modify_num;
        // Integer division truncates the column count. StopPow -60 gives (80)/10 = 8 columns
        // ending at -60, while -65 gives 75/10 = 7 columns ending at -70. StopPow must be above
        // -140 for at least one column to exist.
        draw_y_val = (StopPow + 140) / 10;
        float x_offset = 10;

        cell_W = (float)((PN.Size.Width - start_x - end_x) / (float)draw_y_val);
        cell_H = (float)((PN.Size.Height - start_y - end_y) / x_offset);

        draw_x_val = 10;
        devider = 10;

        y_scale = (float)(cell_H / (float)draw_x_val);
        // Each column spans 10 samples, so x_scale is a tenth of a column and sample k sits where
        // the axis reads -140 + k.
        x_scale = (float)(cell_W / (float)10);

        string meas_x_string = "SIGNAL LEVEL (dBm)";
        string meas_y_string = "PER (%)";
        // The heading and title start further left here (x = 21 and start_x + 150) than in the
        // other two charts.
        g.DrawString("PER vs. POWER", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 21, 3);
        g.DrawString(meas_x_string, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)((PN.Size.Width - end_x - start_x - meas_x_string.Length * 4) / 2), PN.Size.Height - start_y + 14);

        g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, start_x + 150, 3);
        g.DrawRectangle(Pens.LightGray, start_x, start_y, PN.Size.Width - start_x - end_x, PN.Size.Height - start_y - end_y);

        for (i = 0; i < draw_y_val + 1; i += 1)
        {
            if (i < draw_y_val)
            {
                g.DrawLine(Pens.LightGray, (float)(start_x + i * cell_W), start_y, (float)(start_x + i * cell_W), PN.Size.Height - end_y);
            }

            if (i >= 0)
            {
                tmpint = -7;
            }
            else
            {
                tmpint = -10;
            }

            // The x labels are fixed at -140, -130, ... and are independent of any test condition.
            // Each one is shifted 7 px left of its grid line.
            g.DrawString(((float)((float)-140 + i * 10)).ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x + i * cell_W + tmpint), (float)(PN.Size.Height - end_y + 2));
        }
        // The row count is fixed at 11 lines, and each label is right-aligned by its character
        // count as in the other charts.
        for (j = 0; j < 11; j += 1)
        {
            g.DrawLine(Pens.LightGray, start_x, (float)(start_y + j * cell_H), PN.Size.Width - end_x, (float)(start_y + j * cell_H));

            if ((100d - j * 10).ToString("F0").Length == 4)
            {
                g.DrawString((100d - j * 10).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 25), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * 10).ToString("F0").Length == 3)
            {
                g.DrawString((100d - j * 10).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 19), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * 10).ToString("F0").Length == 2)
            {
                g.DrawString((100d - j * 10).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 13), (float)(start_y - 7 + j * cell_H));
            }
            else if ((100d - j * 10).ToString("F0").Length == 1)
            {
                g.DrawString((100d - j * 10).ToString("F0"), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (float)(start_x - 7), (float)(start_y - 7 + j * cell_H));
            }
        }

        i = 0;
        j = 0;
        k = 0;
        l = 0;
        y_val = 0;
        m = 0;
        point = 0;
        preXvalue = 0;
        preYvalue = 0;
        // show_row counts the checked frequencies, and each one reserves 80 px (show_cnt) of
        // legend width.
        show_cnt = 80;
        show_row = 0;
        for (i = 0; i < 4; i++)
        {
            show_row += freq_check[i] ? 1 : 0;
        }

        if (show_legend == true)
        {
            // The legend grows leftward from the plot's right edge, 80 px per checked frequency.
            // With 3 checked frequencies on a 455 px panel it starts at x = 455 - 25 - 240 = 190,
            // 10 px below the plot's top.
            draw_gwt_mivolio_gen_legend_box_small(g, (int)(PN.Size.Width - end_x - show_row * show_cnt), (int)(start_y + 10), sf_check, freq_check, show_dot, thick);
        }


        i = 0;
        while (i < 4)
        {
            if (freq_check[i])
            {
                j = 0;
                while (j < 7) // sf
                {
                    if (sf_check[j])
                    {
                        switch (j)
                        {
                            case 0:
                                my_pen = new Pen(Color.YellowGreen);
                                fc = Brushes.YellowGreen;
                                break;
                            case 1:
                                my_pen = new Pen(Color.Violet);
                                fc = Brushes.Violet;
                                break;
                            case 2:
                                my_pen = new Pen(Color.DarkGreen);
                                fc = Brushes.DarkGreen;
                                break;
                            case 3:
                                my_pen = new Pen(Color.SkyBlue);
                                fc = Brushes.SkyBlue;
                                break;
                            case 4:
                                my_pen = new Pen(Color.DarkRed);
                                fc = Brushes.DarkRed;
                                break;
                            case 5:
                                my_pen = new Pen(Color.DarkBlue);
                                fc = Brushes.DarkBlue;
                                break;
                            case 6:
                                my_pen = new Pen(Color.DimGray);
                                fc = Brushes.DimGray;
                                break;
                        }

                        my_pen.Width = modify_x;
                        k = 0;
                        preXvalue = 10000;
                        preYvalue = 10000;
                        // k runs 0..draw_y_val*10 inclusive, giving 81 samples for 8 columns, so
                        // the last sample sits on the right border. The index stays within one
                        // 131-entry sf block only while draw_y_val is at most 13, that is, StopPow
                        // up to -10.
                        while (k < draw_y_val * 10 + 1)
                        {
                            // Entry k of frequency i and sf j sits at i*917 + j*131 + k, where 917
                            // = 7*131. For example, i=1, j=0, k=40 reads index 957, the -100 dBm
                            // sample of the second frequency.
                            if (PER_TEST_RESULT[i * 917 + j * 131 + k].use_value == 1)
                            {
                                point = (float)PER_TEST_RESULT[i * 917 + j * 131 + k].per_value;
                                if (point <= 1d && (point >= 0))
                                {
                                    {
                                        // x = 30 + k * cell_W/10. On a 455 px panel with 8
                                        // columns, cell_W = 50, so k = 25 (-115 dBm) gives x =
                                        // 155.
                                        x_val = (float)(start_x + k * x_scale);
                                        y_val = (float)(PN.Size.Height - end_y - (point * (PN.Size.Height - start_y - end_y)));

                                        // --- show_dot이 true면 dot 형태로 그림 ---
                                        if (show_dot == true)
                                        {
                                            if (i == 0 && point >= 0 && point <= 1)
                                            {
                                                try { draw_circ_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                            }

                                            if (i == 1 && point >= 0 && point <= 1)
                                            {
                                                try { draw_rect_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                            }
                                            if (i == 2 && point >= 0 && point <= 1)
                                            {
                                                try { draw_cros_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }

                                            }
                                            if (i == 3 && point >= 0 && point <= 1)
                                            {
                                                try { draw_tria_dot(g, my_pen, (int)x_val, (int)y_val, 4); } catch (Exception ex) { }
                                            }
                                        }

                                        if ((k > 0) && (preXvalue != 10000)) // line drawing
                                        {
                                            try { g.DrawLine(my_pen, preXvalue, preYvalue, x_val, y_val); } catch (Exception ex) { }
                                        }

                                        preXvalue = x_val;
                                        preYvalue = y_val;
                                    }
                                }
                                else
                                {
                                    // An out-of-range PER breaks the curve. The next valid sample
                                    // starts a new segment without linking back.
                                    preXvalue = 10000;
                                    preYvalue = 10000;
                                }
                            }
                            k += 1;
                        }
                        // The Pen from the switch is disposed once its curve is finished; the
                        // brush is one of the shared system brushes and is not disposed.
                        my_pen.Dispose();
                    }
                    j += 1;
                }
            }
            i += 1;
        }
    }
}
