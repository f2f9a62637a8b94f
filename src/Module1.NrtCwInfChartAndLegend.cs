/*
 * Renders a CW interferer immunity chart and its legend with GDI+, and formats and saves related
 * test text and results. draw_gwt_nrt_cwinf_result sizes a grid from the panel, can draw a red
 * spec outline mirrored inward from both plot edges, can call the big legend helper, and then
 * plots one polyline for each checked frequency and checked sf pairing from a flat result buffer.
 * draw_gwt_nrt_gen_legend_box_small uses the same colour-per-sf and marker-per-frequency scheme,
 * laid out as columns per frequency and rows per sf. The two reform methods pad a string to a
 * width chosen by message index, for fixed-column text. The two save methods write values into an
 * INI object and then save it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

internal unsafe partial class Module1
{
    /// <summary>
    /// Seventeen-entry arrays, sized like the 17 spec segments the chart reads. Inside
    /// draw_gwt_nrt_cwinf_result, the pointer parameters with these same names hide these fields,
    /// so the chart reads whatever buffers the caller passes.
    /// </summary>
    internal static float[] CW_INF_DUR = new float[17];
    internal static float[] CW_INF_SPEC = new float[17];

    /// <summary>
    /// Draws a white legend box at (l_x_start, l_y_start). It has one 80-pixel column per checked
    /// freq_check entry (the first 4 are read) and one 10-pixel row per checked sf_check entry (the
    /// first 7 are read). Each row shows a short line in the sf colour, an optional marker at both
    /// ends whose shape depends on the column's frequency index, and a "Fn_" label. The pointers
    /// must address at least 4 and 7 bools.
    /// </summary>
    internal static void draw_gwt_nrt_gen_legend_box_small(Graphics g, int l_x_start, int l_y_start, bool* sf_check, bool* freq_check, bool show_dot, bool thick)
    {
        int colWidth;
        Pen pen = null;
        int row, pad, col, boxX, sfIdx, boxY, freqIdx, rowHeight, lineOffset, boxHeight;
        colWidth = 80;
        boxHeight = 0;
        rowHeight = 10;
        int i, j, colCount;
        int lineLen = 10;
        colCount = 0;
        int x1, y1, x2, y2;
        float width;
        // thick selects 2-pixel pens, otherwise 1-pixel pens.
        if (thick)
            width = 2.0f;
        else
            width = 1.0f;
        float penWidth = width;

        // The column count sets the box width.
        for (i = 0; i < 4; i++)
        {
            if (freq_check[i])
                colCount = colCount + 1;
        }

        // Height grows by 10 for each checked sf; with none checked, boxHeight stays 0 and the
        // guard below skips all drawing.
        for (j = 0; j < 7; j++)
        {
            if (sf_check[j])
                boxHeight = boxHeight + rowHeight;
        }
        int clamped;
        if (boxHeight > 0)
            clamped = boxHeight;
        else
            clamped = 0;
        boxHeight = clamped;

        // Only the sf count gates drawing; if sf entries are checked but no frequency is, the box
        // is drawn with zero width and the loops draw nothing.
        if (boxHeight > 0 && colWidth > 0)
        {
            boxX = l_x_start;
            boxY = l_y_start;
            // The 5 extra pixels leave room under the last row, whose line sits at 7 + 10*row; for
            // example, 3 rows put the last line at y 27 in a box 35 high.
            g.FillRectangle(Brushes.White, boxX, boxY, colWidth * colCount, boxHeight + 5);
            g.DrawRectangle(Pens.LightGray, boxX, boxY, colWidth * colCount, boxHeight + 5);

            row = 0;
            sfIdx = 0;
            col = 0;
            // lineOffset and pad fix the sample line inside each column: x1 = boxX + 40 + 15 + 7 +
            // 2 + 80*col = boxX + 64 + 80*col, with x2 10 pixels further right.
            lineOffset = 15;
            pad = 7;

            // col advances only for checked frequencies, so columns pack left with no gaps; row
            // restarts at 0 for each column.
            for (freqIdx = 0; freqIdx < 4; freqIdx++)
            {
                row = 0;
                if (freq_check[freqIdx])
                {
                    for (sfIdx = 0; sfIdx < 7; sfIdx++)
                    {
                        // The colour depends only on sfIdx, using the same mapping as the chart's
                        // curves. A pen is created and disposed for every sfIdx, checked or not.
                        switch (sfIdx)
                        {
                            case 0:
                                pen = new Pen(Color.YellowGreen);
                                break;
                            case 1:
                                pen = new Pen(Color.Violet);
                                break;
                            case 2:
                                pen = new Pen(Color.DarkGreen);
                                break;
                            case 3:
                                pen = new Pen(Color.SkyBlue);
                                break;
                            case 4:
                                pen = new Pen(Color.DarkRed);
                                break;
                            case 5:
                                pen = new Pen(Color.DarkBlue);
                                break;
                            case 6:
                                pen = new Pen(Color.DimGray);
                                break;

                        }
                        pen.Width = penWidth;

                        // The four frequency branches share the same geometry and differ only in
                        // marker and label prefix: circle outlines for F1, square outlines for F2,
                        // and the draw_cros_dot and draw_tria_dot helpers for F3 and F4. Example:
                        // column 1, row 2 gives a line from boxX+144 to boxX+154 at boxY+27, with
                        // the label at boxX+82, boxY+23.
                        if (freqIdx == 0 && sf_check[sfIdx]) // F1
                        {
                            x1 = boxX + colWidth / 2 + lineOffset + colWidth * col + pad + 2;
                            y1 = boxY + rowHeight * row + pad;
                            x2 = boxX + colWidth / 2 + lineOffset + colWidth * col + lineLen + pad + 2;
                            y2 = boxY + rowHeight * row + pad;
                            g.DrawLine(pen, x1, y1, x2, y2);
                            if (show_dot)
                                g.DrawEllipse(pen, x1 - 2, y1 - 2, 4, 4);
                            if (show_dot)
                                g.DrawEllipse(pen, x2 - 2, y2 - 2, 4, 4);
                            // The label starts 2 pixels inside the column and 4 pixels above the
                            // line's y, so the text sits to the left of the sample line.
                            g.DrawString(("F1_" + get_gw_sf_str(sfIdx)), new Font("consolas", 6, FontStyle.Regular), Brushes.Black, boxX + col * colWidth + 2, y1 - 4);
                            // row advances only for checked sf entries, so rows pack with no gaps
                            // for skipped ones.
                            row = row + 1;
                        }

                        if (freqIdx == 1 && sf_check[sfIdx]) // F2
                        {
                            x1 = boxX + colWidth / 2 + lineOffset + colWidth * col + pad + 2;
                            y1 = boxY + rowHeight * row + pad;
                            x2 = boxX + colWidth / 2 + lineOffset + colWidth * col + lineLen + pad + 2;
                            y2 = boxY + rowHeight * row + pad;
                            g.DrawLine(pen, x1, y1, x2, y2);
                            if (show_dot)
                                g.DrawRectangle(pen, x1 - 2, y1 - 2, 4, 4);
                            if (show_dot)
                                g.DrawRectangle(pen, x2 - 2, y2 - 2, 4, 4);
                            g.DrawString(("F2_" + get_gw_sf_str(sfIdx)), new Font("consolas", 6, FontStyle.Regular), Brushes.Black, boxX + col * colWidth + 2, y1 - 4);
                            row = row + 1;
                        }

                        if (freqIdx == 2 && sf_check[sfIdx]) // F3
                        {
                            x1 = boxX + colWidth / 2 + lineOffset + colWidth * col + pad + 2;
                            y1 = boxY + rowHeight * row + pad;
                            x2 = boxX + colWidth / 2 + lineOffset + colWidth * col + lineLen + pad + 2;
                            y2 = boxY + rowHeight * row + pad;
                            g.DrawLine(pen, x1, y1, x2, y2);
                            if (show_dot)
                                draw_cros_dot(g, pen, x1, y1, 4);
                            if (show_dot)
                                draw_cros_dot(g, pen, x2, y2, 4);
                            g.DrawString(("F3_" + get_gw_sf_str(sfIdx)), new Font("consolas", 6, FontStyle.Regular), Brushes.Black, boxX + col * colWidth + 2, y1 - 4);
                            row = row + 1;
                        }

                        if (freqIdx == 3 && sf_check[sfIdx]) // F4
                        {
                            x1 = boxX + colWidth / 2 + lineOffset + colWidth * col + pad + 2;
                            y1 = boxY + rowHeight * row + pad;
                            x2 = boxX + colWidth / 2 + lineOffset + colWidth * col + lineLen + pad + 2;
                            y2 = boxY + rowHeight * row + pad;
                            g.DrawLine(pen, x1, y1, x2, y2);
                            if (show_dot)
                                draw_tria_dot(g, pen, x1, y1, 4);
                            if (show_dot)
                                draw_tria_dot(g, pen, x2, y2, 4);
                            g.DrawString(("F4_" + get_gw_sf_str(sfIdx)), new Font("consolas", 6, FontStyle.Regular), Brushes.Black, boxX + col * colWidth + 2, y1 - 4);
                            row = row + 1;
                        }

                        pen.Dispose();
                    }
                    col = col + 1;
                }
            }

        }
    }

    /// <summary>
    /// Draws the full chart into g, using PN.Size for the layout. CW_INF_RESULT_VAL holds 3 floats
    /// per point and CW_INF_X_VAL holds 2 floats per point, with x in the even slot. NUM_ITEMS
    /// points are read per curve; freq_check and sf_check must address at least 4 and 7 bools.
    /// </summary>
    internal static void draw_gwt_nrt_cwinf_result(bool show_spec, Graphics g, int NUM_ITEMS, System.Windows.Forms.Panel PN,
                                      float* CW_INF_DUR, float* CW_INF_SPEC, float* CW_INF_X_VAL,
                                      float* CW_INF_RESULT_VAL, bool* freq_check, bool* sf_check,
                                      bool show_legend, bool show_dot, bool thick, string title_str)
    {
        float prevSpecY = 0;
        int i;
        float left;
        int freqIdx;
        Pen pen;
        float ptY, ptX;
        Brush brush;
        float top;
        int item, sfIdx, specIdx;
        float yStep, rightX, segWidth, bottom, yDivs, segStart, xStep, right, value, prevX, specY1, specY2, prevY, segEnd, xDivs;
        string xTitle = null;
        float xOffset;
        int freqOn, labelOffset;
        float width, marginBottom, marginRight, marginTop, marginLeft, yScale, xScale, yUnit, xUnit, plotHeight, plotWidth, penWidth;

        pen = null; brush = null;

        // Margins are in pixels, with 32 x-divisions and 12 y-divisions. Example: a 400x300 panel
        // gives plotWidth 345 and xStep about 10.78, and plotHeight 240 with yStep 20.
        marginLeft = 30; marginTop = 30; marginRight = 25; marginBottom = 30; xDivs = 32; yDivs = 12;
        if (thick)
            width = 2.0f;
        else
            width = 1.0f;
        penWidth = width;

        // Antialiasing applies to all later drawing on g and remains set on the caller's Graphics
        // after return.
        g.SmoothingMode = SmoothingMode.AntiAlias;

        plotWidth = (float)(PN.Size.Width - marginLeft - marginRight);
        plotHeight = (float)(PN.Size.Height - marginTop - marginBottom);
        left = marginLeft;
        top = marginTop;
        right = (float)(PN.Size.Width - marginRight);
        bottom = (float)(PN.Size.Height - marginBottom);
        xStep = (float)((right - left) / xDivs);
        yStep = (float)((bottom - top) / yDivs);
        xTitle = "RELATIVE CW INTERFERER FREQUENCY(MHz)";
        g.DrawString("CW INTERFERER IMMUNITY", new Font("Calibri", 8, FontStyle.Bold), Brushes.Black, 3, 3);

        // The axis title is roughly centred by assuming about 4 pixels per character: its 37
        // characters shift it left by 74 pixels.
        g.DrawString(xTitle, new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, left + (right - left) / 2 - (xTitle.Length * 4 / 2), bottom + 14);
        g.DrawString(title_str, new Font("consolas", 7, FontStyle.Regular), Brushes.Black, left + 150 + 150, 3);

        g.DrawRectangle(Pens.LightGray, left, top, plotWidth, plotHeight);

        // Draws 33 labels from -16 to 16, one per division, so the centre reads 0. Vertical lines
        // are drawn only for i < 32 because the rectangle already draws the right edge.
        for (i = 0; i < (xDivs + 1); i++)
        {
            if (i < xDivs)
                g.DrawLine(Pens.LightGray, (left + i * xStep), top, left + i * xStep, bottom);
            // Negative labels carry a minus sign, so they shift 3 more pixels left to stay roughly
            // centred under their line.
            if (i - 16 >= 0)
                labelOffset = -7;
            else
                labelOffset = -10;
            using (Font labelFont = new Font("consolas", 7, FontStyle.Regular))
                g.DrawString((i - 16).ToString(), labelFont, Brushes.DarkGray, (left + i * xStep + labelOffset), bottom + 2);
        }

        // Grid lines fall at top + i*yStep for i 0..11, with the bottom edge drawn by the
        // rectangle. Labels count upward from the bottom, so i*10 runs from 0 at the bottom to 110
        // one step below the top.
        for (i = 0; i < yDivs; i++)
        {
            g.DrawLine(Pens.LightGray, left, (top + i * yStep), right, top + i * yStep);
            // Each extra digit shifts the label 6 more pixels left, which right-aligns the numbers
            // against the plot edge.
            if ((i * 10).ToString().Length == 4)
                g.DrawString((i * 10).ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (left - 25), (top - 7 + (yDivs - i) * yStep));
            else if ((i * 10).ToString().Length == 3)
                g.DrawString((i * 10).ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (left - 19), (top - 7 + (yDivs - i) * yStep));
            else if ((i * 10).ToString().Length == 2)
                g.DrawString((i * 10).ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (left - 13), (top - 7 + (yDivs - i) * yStep));
            else if ((i * 10).ToString().Length == 1)
                g.DrawString((i * 10).ToString(), new Font("consolas", 7, FontStyle.Regular), Brushes.DarkGray, (left - 7), (top - 7 + (yDivs - i) * yStep));
        }

        segWidth = 0;
        rightX = right;
        segStart = left;
        segEnd = left;
        // One x unit per division and ten y units per division make xScale equal to xStep pixels
        // per unit and yScale equal to yStep / 10; a value of 110 lands 11 divisions above the
        // bottom.
        xUnit = 1;
        yUnit = 10;

        xScale = (float)(xStep / xUnit);
        yScale = (float)(yStep / yUnit);

        // Segments are laid end to end from the left edge, each xStep*CW_INF_DUR[k] wide at a
        // height of CW_INF_SPEC[k]/10 divisions. They are mirrored by walking rightX leftward from
        // the right edge, so the outline is symmetric. From the second segment on, a vertical line
        // joins the previous height at each boundary. Example: DUR[0]=2 and SPEC[0]=50 draw from
        // left to left+2*xStep and from right-2*xStep to right, both 5 divisions above the bottom.
        if (show_spec)
        {
            for (specIdx = 0; specIdx < 17; specIdx++)
            {
                segWidth = (float)(xStep * CW_INF_DUR[specIdx]);
                segStart = segEnd;
                segEnd = (float)(segStart + segWidth);
                specY1 = (float)(bottom - CW_INF_SPEC[specIdx] / 10 * yStep);
                specY2 = specY1;
                g.DrawLine(Pens.Red, segStart, specY2, segEnd, specY1);
                if (specIdx > 0)
                    g.DrawLine(Pens.Red, segStart, specY2, segStart, prevSpecY);
                rightX = (float)(rightX - segWidth);
                g.DrawLine(Pens.Red, rightX, specY2, rightX + segWidth, specY1);
                if (specIdx > 0)
                    g.DrawLine(Pens.Red, rightX + segWidth, specY2, rightX + segWidth, prevSpecY);
                prevSpecY = specY1;
            }
        }

        // The legend is drawn at a fixed offset (left+110, top+120) before the curves, so curves
        // drawn afterwards can cross over it.
        if (show_legend)
            draw_gwt_nrt_gen_legend_box_big(g, (int)(left + 110), (int)(top + 120), sf_check, freq_check, show_dot, thick);

        freqOn = 0;
        // 10000 marks "no previous point"; while it is set, the next valid point starts a new line
        // piece instead of connecting back.
        prevX = 10000;
        prevY = 10000;
        value = 0;
        xOffset = 0;
        ptX = 0;
        ptY = 0;

        for (freqIdx = 0; freqIdx < 4; freqIdx++)
        {
            if (freq_check[freqIdx])
                freqOn = 1;
            else
                freqOn = 0;

            if (freqOn != 0)
            {
                for (sfIdx = 0; sfIdx < 7; sfIdx++)
                {
                    if (sf_check[sfIdx])
                    {
                        // Uses the same sf colour mapping as the legend. The shared Brushes entry
                        // fills markers and is not disposed, while the Pen is disposed after the
                        // curve.
                        switch (sfIdx)
                        {
                            case 0:
                                pen = new Pen(Color.YellowGreen);
                                brush = Brushes.YellowGreen;
                                break;
                            case 1:
                                pen = new Pen(Color.Violet);
                                brush = Brushes.Violet;
                                break;
                            case 2:
                                pen = new Pen(Color.DarkGreen);
                                brush = Brushes.DarkGreen;
                                break;
                            case 3:
                                pen = new Pen(Color.SkyBlue);
                                brush = Brushes.SkyBlue;
                                break;
                            case 4:
                                pen = new Pen(Color.DarkRed);
                                brush = Brushes.DarkRed;
                                break;
                            case 5:
                                pen = new Pen(Color.DarkBlue);
                                brush = Brushes.DarkBlue;
                                break;
                            case 6:
                                pen = new Pen(Color.DimGray);
                                brush = Brushes.DimGray;
                                break;

                        }
                        pen.Width = penWidth;

                        // The reset for each curve keeps a curve from connecting to the last point
                        // of the previous one.
                        prevX = 10000;
                        prevY = 10000;
                        for (item = 0; item < NUM_ITEMS; item++)
                        {
                            // Each frequency block holds 861 floats (7 sf blocks of 123), and each
                            // sf block holds 41 items of 3 floats. Indexes stay inside one sf
                            // block only while NUM_ITEMS is at most 41. Example: freq 1, sf 2,
                            // item 4 gives 861+246+12 = 1119. Slot 0 is a status and slot 1 the
                            // value.
                            int resIdx = freqIdx * 861 + sfIdx * 123 + item * 3;
                            // A zero status skips the item without resetting the marker, so the
                            // line continues across it from the previous valid point to the next.
                            if (CW_INF_RESULT_VAL[resIdx] != 0)
                            {
                                value = CW_INF_RESULT_VAL[resIdx + 1];
                                // Values outside 0..110, the span of the y labels, are not drawn
                                // and they reset the marker, which breaks the curve at that item.
                                if ((value <= 110) && (value >= 0))
                                {
                                    // x is measured from the plot centre, so x 0 sits under label
                                    // 0. For example, x = -3 with value 40 lands three divisions
                                    // left of centre and four divisions above the bottom.
                                    xOffset = (float)(xScale * CW_INF_X_VAL[item * 2]);
                                    ptX = (float)(left + xOffset + (right - left) / 2); ptY = (float)(bottom - value * yScale);
                                    if (show_dot)
                                    {
                                        // Status 1 gives filled circles or squares for the first
                                        // two frequencies, and any other nonzero status uses the
                                        // outline helpers; the third and fourth frequencies use
                                        // the same helper in both cases.
                                        if (CW_INF_RESULT_VAL[resIdx] == 1)
                                        {
                                            if (freqIdx == 0)
                                                g.FillEllipse(brush, ptX - 2, ptY - 2, 4, 4);
                                            if (freqIdx == 1)
                                                g.FillRectangle(brush, ptX - 2, ptY - 2, 4, 4);
                                            if (freqIdx == 2)
                                                draw_cros_dot(g, pen, (int)ptX, (int)ptY, 4);
                                            if (freqIdx == 3)
                                                draw_tria_dot(g, pen, (int)ptX, (int)ptY, 4);
                                        }
                                        else
                                        {
                                            if (freqIdx == 0)
                                                draw_circ_dot(g, pen, (int)ptX, (int)ptY, 4);
                                            if (freqIdx == 1)
                                                draw_rect_dot(g, pen, (int)ptX, (int)ptY, 4);
                                            if (freqIdx == 2)
                                                draw_cros_dot(g, pen, (int)ptX, (int)ptY, 4);
                                            if (freqIdx == 3)
                                                draw_tria_dot(g, pen, (int)ptX, (int)ptY, 4);
                                        }
                                    }

                                    // A segment is drawn only back to a previous valid point of
                                    // the same curve.
                                    if (item > 0 && prevX != 10000)
                                        g.DrawLine(pen, prevX, prevY, ptX, ptY);
                                    prevX = ptX;
                                    prevY = ptY;
                                }
                                else
                                {
                                    prevX = 10000;
                                    prevY = 10000;
                                }
                            }
                        }
                        pen.Dispose();

                    }
                }
            }
        }
    }

    /// <summary>
    /// Pads MSG_STR to a column width chosen by msg_idx and then appends a separator. msg_idx 0
    /// yields an empty string, 7 yields the text behind two spaces with no padding, and any index
    /// outside 0..7 returns the text unchanged. align_t 2 right-aligns, 1 centres and 0
    /// left-aligns; any other value adds only the separator. Text longer than the width makes
    /// padCount negative, so no padding runs and nothing is cut.
    /// </summary>
    internal static string nst_msg_reform(int msg_idx, string MSG_STR, int align_t)
    {
        int width = 0;
        string result;
        int padCount;

        switch (msg_idx)
        {
            case 0:
                return "";
            case 1:
                width = 4; break;
            case 2:
                width = 2; break;
            case 3:
                width = 3; break;
            case 4:
                width = 6; break;
            case 5:
                width = 8; break;
            case 6:
                width = 4; break;
            case 7:
                return ("  " + MSG_STR);
            default:
                return MSG_STR;
        }

        if (align_t == 2)
        {
            padCount = width - MSG_STR.Length;
            for (int i = 0; i < padCount; i++)
                MSG_STR = (" " + MSG_STR);
        }
        else if (align_t == 1)
        {
            padCount = width - MSG_STR.Length;
            // With odd padding, the extra space goes on the left: width 6 with "abc" gives
            // padCount 3, leftPad 2 and rightPad 1, producing "  abc ".
            int leftPad = padCount - (padCount / 2);
            int rightPad = padCount - leftPad;
            for (int i = 0; i < leftPad; i++)
                MSG_STR = (" " + MSG_STR);
            for (int i = 0; i < rightPad; i++)
                MSG_STR = (MSG_STR + " ");
        }
        else if (align_t == 0)
        {
            padCount = width - MSG_STR.Length;
            for (int i = 0; i < padCount; i++)
                MSG_STR = (MSG_STR + " ");
        }

        // Index 6 gets three trailing spaces and the others get two; for example, idx 1 with a
        // right-aligned "7" gives "   7" plus "  ", six characters in all.
        if (msg_idx == 6)
            result = (MSG_STR + "   ");
        else
            result = (MSG_STR + "  ");

        return result;
    }

    /// <summary>
    /// Applies the same padding rules as nst_msg_reform to indexes 1..17, with widths from 1 to 6.
    /// Index 0 gives an empty string and any other index returns the text unchanged. Example:
    /// msg_idx 9 (width 5) with "7" and align_t 2 gives "    7" plus one space.
    /// </summary>
    internal static string link_msg_reform(int msg_idx, string MSG_STR, int align_t)
    {
        int width = 0;
        int padCount;

        switch (msg_idx)
        {
            case 0:
                return "";
            case 1:
                width = 2; break;
            case 2:
                width = 2; break;
            case 3:
                width = 2; break;
            case 4:
                width = 2; break;
            case 5:
                width = 4; break;
            case 6:
                width = 6; break;
            case 7:
                width = 6; break;
            case 8:
                width = 1; break;
            case 9:
                width = 5; break;
            case 10:
                width = 2; break;
            case 11:
                width = 2; break;
            case 12:
                width = 4; break;
            case 13:
                width = 3; break;
            case 14:
                width = 1; break;
            case 15:
                width = 4; break;
            case 16:
                width = 1; break;
            case 17:
                width = 6; break;

            default:
                return MSG_STR;
        }

        if (align_t == 2)
        {
            padCount = width - MSG_STR.Length;
            for (int i = 0; i < padCount; i++)
                MSG_STR = (" " + MSG_STR);
        }
        else if (align_t == 1)
        {
            padCount = width - MSG_STR.Length;
            int leftPad = padCount - (padCount / 2);
            int rightPad = padCount - leftPad;
            for (int i = 0; i < leftPad; i++)
                MSG_STR = (" " + MSG_STR);
            for (int i = 0; i < rightPad; i++)
                MSG_STR = (MSG_STR + " ");
        }
        else if (align_t == 0)
        {
            padCount = width - MSG_STR.Length;
            for (int i = 0; i < padCount; i++)
                MSG_STR = (MSG_STR + " ");
        }

        // The one-space separator is appended unless the padded text contains "FSK", in which case
        // the text is returned as padded.
        if (!MSG_STR.Contains("FSK"))
            MSG_STR = (MSG_STR + " ");

        return MSG_STR;
    }

    /// <summary>
    /// Writes one frequency value, the test conditions and the per-point results for a single
    /// freq_idx and sf_idx into my_ini, then saves it. Decimals pass through Replace so that a
    /// comma or apostrophe used as the decimal separator is written as a dot.
    /// </summary>
    internal static void save_gw_txpow_result_sfdata_tofile(myini.INI my_ini, double pathloss, float pow_start, float pow_step, float pow_stop, int pow_num, int pkt_num, float* freq, int freq_idx, int sf_idx, float* RESULT)
    {
        try
        {
            int point;
            float tested, tgtPow, avgPow, minPow, maxPow;

            float freqVal = *(freq + freq_idx);
            // The frequency and the pathloss use default ToString precision, while the power
            // settings are fixed to one decimal with "F1".
            my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freqVal.ToString().Replace(",", ".").Replace("'", "."));

            my_ini.writeINI("TEST_COND", "POW_START", pow_start.ToString("F1").Replace(",", ".").Replace("'", "."));

            my_ini.writeINI("TEST_COND", "POW_STEP", pow_step.ToString("F1").Replace(",", ".").Replace("'", "."));

            my_ini.writeINI("TEST_COND", "POW_STOP", pow_stop.ToString("F1").Replace(",", ".").Replace("'", "."));

            my_ini.writeINI("TEST_COND", "POW_NUM", pow_num.ToString());

            my_ini.writeINI("TEST_COND", "PKT_NUM", pkt_num.ToString());

            my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(",", ".").Replace("'", "."));

            // Points are written only when freq_idx is below 4 and sf_idx is below 7. RESULT holds
            // 5 floats per point, 100 points per sf block and 7 sf blocks (3500 floats) per
            // frequency. For example, freq 1, sf 2, point 3 reads from offset 3500+1000+15 = 4515.
            if ((freq_idx < 4) && (sf_idx < 7))
                for (point = 0; point < pow_num; point++)
                {
                    float* entry = RESULT + freq_idx * 3500 + sf_idx * 500 + point * 5;
                    // Each point gets its own section named freq_sf_point, such as "1_2_3",
                    // holding TESTED, TGT_POW, AVG_POW, MIN_POW and MAX_POW.
                    string key = freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + point.ToString();

                    tested = entry[0];
                    // TESTED is written with no decimals, unlike the power values.
                    my_ini.writeINI(key, "TESTED", tested.ToString("F0"));

                    tgtPow = entry[1];
                    my_ini.writeINI(key, "TGT_POW", tgtPow.ToString("F1").Replace(",", ".").Replace("'", "."));

                    avgPow = entry[2];
                    my_ini.writeINI(key, "AVG_POW", avgPow.ToString("F1").Replace(",", ".").Replace("'", "."));

                    minPow = entry[3];
                    my_ini.writeINI(key, "MIN_POW", minPow.ToString("F1").Replace(",", ".").Replace("'", "."));

                    maxPow = entry[4];
                    my_ini.writeINI(key, "MAX_POW", maxPow.ToString("F1").Replace(",", ".").Replace("'", "."));
                }
        }
        catch (Exception)
        {
        }
        // saveINI runs after the try block, so when an exception is swallowed, the entries written
        // before it are still saved.
        my_ini.saveINI();
    }

    /// <summary>
    /// Writes the given begin time under TIME_INFO/TEST_TIME in the INI file fname and saves it.
    /// Exceptions from writing or saving are swallowed, while a failure in the INI constructor,
    /// which runs outside the try, reaches the caller.
    /// </summary>
    internal static void save_gw_autotest_test_begin_time(string fname, string beging_time)
    {
        myini.INI my_ini = null;
        my_ini = new myini.INI(fname);

        try
        {
            my_ini.writeINI("TIME_INFO", "TEST_TIME", beging_time);
            my_ini.saveINI();
        }
        catch (Exception)
        {
        }
    }

}
