/*
 * Draws the packet-error-rate graph on the PN_DRAW_PER panel from one Paint handler that reads and
 * writes the shared perf and rwc state. With no device selected it draws only an empty ten-by-ten
 * grid. Otherwise a first pass over every RX1 and RX2 item works out the power span the data
 * covers and publishes it, and the axes and grid are then laid out from the span held in two range
 * controls. A second pass plots each item's PER points, the lines between them and their legends.
 * It uses live arrays while rwc.gAtest_flag is 1, and stored results plus a filled marker for each
 * measured sensitivity while it is 0. Two busy flags keep overlapping paints out and are cleared
 * on every exit after they are set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PritaVel
{

    public partial class Form1 : Form
    {
        /// <summary>
        /// Paint handler for PN_DRAW_PER. All drawing goes to e.Graphics, and the choice of arrays
        /// is driven by the texts of LB_CFG_DUT_TYPE, LB_CFG_CLASS and LB_CFG_REGION. While idle it
        /// also changes perf state: it fills the point counts and the item count before plotting
        /// and zeroes them afterwards.
        /// </summary>
        void PN_DRAW_PER_Paint(object sender, PaintEventArgs e)
        {
            // A paint that arrives while this handler is still marked busy returns at once, before
            // any fonts or graphics work.
            if (gPaint_flag_PN_DRAW_PER)
                return;

            // These returns happen before either busy flag is set, so nothing has to be cleared.
            // They skip the paint while the device list is being updated, while the project ini is
            // being opened, or while perf.gUpdataing_per_graph shows another graph update.
            if ((rwc.gUpdating_dut_list_flag == 1) || (rwc.gOpeningPrjIniFlag == 1))
                return;
            else if (perf.gUpdataing_per_graph == 1)
                return;

            // Two small fonts are used: the 7-point font for axis numbers and legends, and the
            // 8-point font for the mode captions in the top-left corner.
            Font myFont = new Font("calibri", 7, FontStyle.Regular);
            Font myFont2 = new Font("calibri", 8, FontStyle.Regular);

            // Both busy flags are set here. They are cleared again either in the NONE branch or at
            // the end of the method, and the outer catch falls through to that clearing code.
            perf.gUpdataing_per_graph = 1;

            gPaint_flag_PN_DRAW_PER = true;

            Graphics g;
            g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // Paints a band 22 pixels high across the full panel width with myBr before anything
            // else is drawn.
            g.FillRectangle(myBr, 0, 0, PN_DRAW_PER.Size.Width, 22);

            // Draw switches with ten entries per receive window, all starting true. The main loop
            // writes them again by RX1 index and by RX2 offset, so those values must stay below
            // 10. Otherwise the write throws, and the outer catch ends the paint.
            bool[] drawRx1 = new bool[10];
            bool[] drawRx2 = new bool[10];

            for (int i = 0; i < drawRx1.Length; i++)
            {
                drawRx1[i] = true;
                drawRx2[i] = true;
            }

            // With DutName "NONE" only a framed empty grid and the 1.0, 0.5 and 0.0 labels are
            // drawn. No perf result arrays are read, and both busy flags are released before
            // returning.
            if (PrjData.DutName.Equals("NONE"))
            {
                int i;

                // Plot geometry. pX and pY are the plot width and height, pX2 and pY2 its top-left
                // corner, and pR and pB its right and bottom edges. Example: a 600x400 panel with
                // PER_GRAPH_X 40, PER_GRAPH_XR 60 and PER_GRAPH_Y 30 gives pX 500, pY 340, pR 540
                // and pB 370.
                int pX = PN_DRAW_PER.Size.Width - (perf.PER_GRAPH_X + perf.PER_GRAPH_XR);
                int pY = PN_DRAW_PER.Size.Height - perf.PER_GRAPH_Y * 2;
                int pX2 = perf.PER_GRAPH_X;
                int pY2 = perf.PER_GRAPH_Y;
                int pR = PN_DRAW_PER.Size.Width - perf.PER_GRAPH_XR;
                int pB = PN_DRAW_PER.Size.Height - perf.PER_GRAPH_Y;

                // One tenth of the plot size, truncated to whole pixels. In the example above,
                // xUnit is (540-40)/10 = 50 and yUnit is (370-30)/10 = 34.
                int xUnit = (int)(((float)pR - (float)pX2) / 10);
                int yUnit = (int)(((float)pB - (float)pY2) / 10);

                g.DrawRectangle(System.Drawing.Pens.LightGray, pX2, pY2, pX, pY);

                g.DrawString("1.0", myFont, Brushes.DimGray, 2, pY2 - 7);
                // Both margins are PER_GRAPH_Y, so half the panel height is the vertical middle of
                // the plot, where PER 0.5 sits.
                g.DrawString("0.5", myFont, Brushes.DimGray, 2, (PN_DRAW_PER.Size.Height >> 1) - 7);
                g.DrawString("0.0", myFont, Brushes.DimGray, 2, pB - 7);

                // i runs from xUnit to 9*xUnit, which gives nine inner lines. The 9.5 bound stops
                // before a tenth line, which would land on or just inside the right border after
                // truncation. When xUnit is 0 the condition fails at once and no lines are drawn.
                for (i = xUnit; i < xUnit * 9.5; i += xUnit)
                {
                    g.DrawLine(System.Drawing.Pens.LightGray, pX2 + i, pY2, pX2 + i, pB);
                }
                for (i = yUnit; i < yUnit * 9.5; i += yUnit)
                {
                    // Same scheme for the nine horizontal lines, each yUnit apart starting from
                    // the top edge.
                    g.DrawLine(System.Drawing.Pens.LightGray, pX2, pY2 + i, pR, pY2 + i);
                }

                perf.gUpdataing_per_graph = 0;
                gPaint_flag_PN_DRAW_PER = false;
                myFont.Dispose();
                myFont2.Dispose();
                return;
            }

            try
            {
                int i, i2;

                // fLeft starts very low and fRight starts at 0, so the first contributing item
                // replaces both. After the scan, fLeft holds the highest start power seen and
                // fRight the lowest end power. The defaults -130 dBm, 1 dB step and 10 steps apply
                // until some branch assigns values.
                double fLeft = -1000;
                double fRight = 0;
                double pow_start = -130.0;
                double pow_step = 1.0;
                double num_pow = 10.0;
                double num_pow_before_test = 0;
                int testP;

                // Range scan over every item index below IDX_END_OF_RX2. RX1 items index their
                // arrays directly, and RX2 items index theirs by i - IDX_STT_OF_RX2. Because
                // pow_start, pow_step and num_pow are never reset per item, an item that no branch
                // handles reuses the previous item's values.
                for (i = 0; i < perf.IDX_END_OF_RX2; i++)
                {
                    // During a test, only items that pass the RX1 or RX2 display condition take
                    // part, and their sweep values come from the *_TESTING_* arrays chosen by DUT
                    // type and class.
                    if (rwc.gAtest_flag == 1)
                    {
                        if (Rx1_display_condition_while_test((i)) || Rx2_display_condition_while_test((i)))
                        {
                            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                            {
                                try
                                {
                                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                    {
                                        // Classes B and C only fill RX1 items, so RX2 indices keep
                                        // the previous values.
                                        if (i < perf.IDX_END_OF_RX1)
                                        {
                                            pow_start = perf.LORA_PERF_PING_TESTING_POW_START[i];
                                            pow_step = perf.LORA_PERF_PING_TESTING_POW_STEP[i];
                                            num_pow = perf.LORA_PERF_PING_TESTING_NUM_POW[i];
                                        }
                                    }
                                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                    {
                                        if (i < perf.IDX_END_OF_RX1)
                                        {
                                            pow_start = perf.LORA_PERF_RXC_TESTING_POW_START[i];
                                            pow_step = perf.LORA_PERF_RXC_TESTING_POW_STEP[i];
                                            num_pow = perf.LORA_PERF_RXC_TESTING_NUM_POW[i];
                                        }
                                    }
                                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                    {
                                        if (i < perf.IDX_END_OF_RX1)
                                        {
                                            pow_start = perf.LORA_PERF_RX1_TESTING_POW_START[i];
                                            pow_step = perf.LORA_PERF_RX1_TESTING_POW_STEP[i];
                                            num_pow = perf.LORA_PERF_RX1_TESTING_NUM_POW[i];

                                        }
                                        else if (i < perf.IDX_END_OF_RX2)
                                        {
                                            // RX2 offset. For example, with IDX_STT_OF_RX2 at 8,
                                            // item 10 reads entry 2 of the RX2 arrays.
                                            testP = i - perf.IDX_STT_OF_RX2;

                                            pow_start = perf.LORA_PERF_RX2_TESTING_POW_START[testP];
                                            pow_step = perf.LORA_PERF_RX2_TESTING_POW_STEP[testP];
                                            num_pow = perf.LORA_PERF_RX2_TESTING_NUM_POW[testP];
                                        }
                                    }
                                }
                                catch (Exception eex)
                                {
                                    // An out-of-range index in these arrays is only logged, and
                                    // the range update below still runs with the values held so
                                    // far.
                                    myDebug_msg("PN_DRAW_PER_Paint(1) err=" + eex.ToString());
                                }
                            }
                            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                            {
                                // A gateway item only ever raises pow_start. Because pow_start
                                // carries over between items, each gateway item uses the highest
                                // start seen so far.
                                if (i < perf.IDX_END_OF_RX1)
                                {
                                    if (pow_start < perf.LORA_PERF_GW_TESTING_POW_START[i])
                                    {
                                        pow_start = perf.LORA_PERF_GW_TESTING_POW_START[i];
                                    }
                                    pow_step = perf.LORA_PERF_GW_TESTING_POW_STEP[i];
                                    num_pow = perf.LORA_PERF_GW_TESTING_NUM_POW[i];
                                }
                            }

                            else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                            {
                            }

                            // The end of the sweep is start minus step times count.
                            // num_pow_before_test is 0 here, so the whole count is used. Example:
                            // start -100 dBm, step 1, count 30 gives -130, which becomes fRight if
                            // it is lower than the current value.
                            if (fRight > (pow_start - pow_step * (num_pow - num_pow_before_test)))
                                fRight = (pow_start - pow_step * (num_pow - num_pow_before_test));

                            // fLeft keeps the highest start power among the contributing items.
                            if (fLeft < pow_start)
                                fLeft = pow_start;
                        }
                    }
                    else if (rwc.gAtest_flag == 0)
                    {
                        // Idle: sweep values come from the stored *_TESTED_* arrays. They are used
                        // only for items whose result is not TESTED_NO and, for classes C and A
                        // and for gateways, whose PerfTestItemLB entry is both visible and
                        // enabled.
                        if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                        {
                            try
                            {
                                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                {
                                    if (i < perf.IDX_END_OF_RX1)
                                    {
                                        // A Class B item needs both a PING result and an RXC
                                        // result before its PING sweep values are taken.
                                        if (perf.PERF_TEST_RESULT_PING[i] != TESTED_NO)
                                        {
                                            if (i < perf.IDX_END_OF_RX1)
                                            {
                                                if (perf.PERF_TEST_RESULT_RXC[i] != TESTED_NO)
                                                {
                                                    if (i < perf.IDX_END_OF_RX1)
                                                    {
                                                        pow_start = perf.LORA_PERF_PING_TESTED_POW_START[i];
                                                        pow_step = perf.LORA_PERF_PING_TESTED_POW_STEP[i];
                                                        num_pow = perf.LORA_PERF_PING_TESTED_NUM_POW[i];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                {
                                    if (i < perf.IDX_END_OF_RX1)
                                    {
                                        if (perf.PERF_TEST_RESULT_RXC[i] != TESTED_NO)
                                        {
                                            if (i < perf.IDX_END_OF_RX1)
                                            {
                                                if (perf.PerfTestItemLB[i].Visible && perf.PerfTestItemLB[i].Enabled)
                                                {
                                                    pow_start = perf.LORA_PERF_RXC_TESTED_POW_START[i];
                                                    pow_step = perf.LORA_PERF_RXC_TESTED_POW_STEP[i];
                                                    num_pow = perf.LORA_PERF_RXC_TESTED_NUM_POW[i];
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                {
                                    // Class A checks PERF_TEST_PF_A by the plain item index for
                                    // both windows, while the RX2 sweep arrays are read by offset.
                                    if (perf.PERF_TEST_PF_A[i] != TESTED_NO)
                                    {
                                        if (i < perf.IDX_END_OF_RX1)
                                        {
                                            if (perf.PerfTestItemLB[i].Visible && perf.PerfTestItemLB[i].Enabled)
                                            {
                                                pow_start = perf.LORA_PERF_RX1_TESTED_POW_START[i];
                                                pow_step = perf.LORA_PERF_RX1_TESTED_POW_STEP[i];
                                                num_pow = perf.LORA_PERF_RX1_TESTED_NUM_POW[i];
                                            }
                                        }
                                        else if (i < perf.IDX_END_OF_RX2)
                                        {
                                            if (perf.PerfTestItemLB[i].Visible && perf.PerfTestItemLB[i].Enabled)
                                            {
                                                testP = i - perf.IDX_STT_OF_RX2;

                                                pow_start = perf.LORA_PERF_RX2_TESTED_POW_START[testP];
                                                pow_step = perf.LORA_PERF_RX2_TESTED_POW_STEP[testP];
                                                num_pow = perf.LORA_PERF_RX2_TESTED_NUM_POW[testP];
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception eex)
                            {
                                myDebug_msg("PN_DRAW_PER_Paint(2) ED err=" + eex.ToString());
                            }
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                        {
                            try
                            {
                                // Gateway results are read only for indices below
                                // NUM_GW_PER_TEST_ITEM.
                                if ((int)i < perf.NUM_GW_PER_TEST_ITEM)
                                {
                                    if (perf.PERF_GW_TEST_RESULT[i] != TESTED_NO)
                                    {
                                        if (perf.PerfTestItemLB[i].Visible && perf.PerfTestItemLB[i].Enabled)
                                        {
                                            pow_start = perf.LORA_PERF_GW_TESTED_POW_START[i];
                                            pow_step = perf.LORA_PERF_GW_TESTED_POW_STEP[i];
                                            num_pow = perf.LORA_PERF_GW_TESTED_NUM_POW[i];
                                        }
                                    }
                                }
                            }
                            catch (Exception eex)
                            {
                                myDebug_msg("PN_DRAW_PER_Paint(2) GW err=" + eex.ToString());
                            }
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                        {
                        }

                        // Unlike the live pass, every index reaches these lines. An item with no
                        // stored result therefore still adds whatever values the previous item or
                        // the initial defaults left behind. If nothing was ever assigned, the span
                        // includes -130 to -140 dBm.
                        if (fRight > pow_start - pow_step * (num_pow - num_pow_before_test))
                            fRight = pow_start - pow_step * (num_pow - num_pow_before_test);

                        if (fLeft < pow_start)
                            fLeft = pow_start;
                    }
                }

                // The span is clamped to the range the equipment can produce: fLeft to at most
                // EQUIP_MAX_POW and fRight to at least EQUIP_MIN_POW.
                if (fLeft > rwc.EQUIP_MAX_POW)
                    fLeft = rwc.EQUIP_MAX_POW;

                if (fRight < rwc.EQUIP_MIN_POW)
                    fRight = rwc.EQUIP_MIN_POW;

                // The computed span is published as whole dBm, with the cast truncating toward
                // zero, so -130.5 becomes -130.
                perf.gPerGraphXleft = (int)fLeft;
                perf.gPerGraphXRight = (int)fRight;

                // The drawing below uses the span held in the NUM_GRH_XLEFT and NUM_GRH_XRIGHT
                // controls, not the span just computed.
                fLeft = rwc.Dlg_GetNumVal(NUM_GRH_XLEFT);
                fRight = rwc.Dlg_GetNumVal(NUM_GRH_XRIGHT);

                // w_grid is the span in whole dB, and dX_unit is pixels per dB. Example: left -80
                // and right -130 give w_grid 50, and a 500-pixel plot gives dX_unit 10. If both
                // controls hold the same value, w_grid is 0 and the floating-point division yields
                // infinity rather than throwing.
                int w_grid = (int)(fLeft - fRight);
                int pX = PN_DRAW_PER.Size.Width - (perf.PER_GRAPH_X + perf.PER_GRAPH_XR);
                int pY = PN_DRAW_PER.Size.Height - perf.PER_GRAPH_Y * 2;

                double dX_unit = (double)((double)pX / w_grid);
                // One vertical unit is a tenth of the plot height, which is one 0.1 step of PER.
                // With pY 340, dY_unit is 34.
                double dY_unit = (double)pY / 10.0;
                // The truncated pixels-per-dB value is stored in perf for use outside this method.
                perf.gXPIX_PER = (int)dX_unit;

                int pX2 = perf.PER_GRAPH_X;
                int pY2 = perf.PER_GRAPH_Y;
                int pR = PN_DRAW_PER.Size.Width - perf.PER_GRAPH_XR;
                int pB = PN_DRAW_PER.Size.Height - perf.PER_GRAPH_Y;

                // scale is the spacing in dB of the vertical gridlines. When one dB is wider than
                // 25 pixels, it is also the spacing of the x-axis numbers.
                int scale = (int)rwc.Dlg_GetNumVal(NUM_PERF_PER_SCALE);
                g.DrawRectangle(System.Drawing.Pens.LightGray, pX2, pY2, pX, pY);

                // A darker outer frame sits 7 pixels outside the plot on the left and right and 6
                // pixels outside it above and below.
                g.DrawRectangle(System.Drawing.Pens.DimGray, pX2 - 7, pY2 - 6, pX + 14, pY + 12);

                for (i = scale; i < w_grid; i += scale)
                {
                    g.DrawLine(System.Drawing.Pens.Gainsboro, (int)(pX2 + i * dX_unit), pY2, (int)(pX2 + i * dX_unit), pB);
                }

                // Nine horizontal lines at PER 0.1 through 0.9.
                for (i = 1; i < 10; i++)
                {
                    g.DrawLine(System.Drawing.Pens.Gainsboro, pX2, (int)(pY2 + i * dY_unit), pR, (int)(pY2 + i * dY_unit));
                }

                int iSy_offset = 10;

                // The x axis runs from high power on the left to low power on the right, so label
                // i reads fLeft - i. Each number is shifted 10 pixels left to sit roughly under
                // its position.
                if (dX_unit > 25)
                {
                    for (i = 0; i < w_grid; i += scale)
                    {
                        g.DrawString(((int)fLeft - i).ToString(), myFont, Brushes.DimGray, (float)((int)(pX2 - 10 + i * dX_unit)), (float)(pB + iSy_offset));
                    }
                }
                else
                {
                    // When dB steps are 25 pixels or narrower, labels use a fixed 5 dB spacing
                    // instead. With dX_unit 10 and fLeft -80, labels read -80, -75, -70 and so on,
                    // 50 pixels apart.
                    int month = 5;
                    for (i = 0; i < w_grid; i += month)
                    {
                        g.DrawString(((int)fLeft - i).ToString(), myFont, Brushes.DimGray, (float)((int)(pX2 - 10 + i * dX_unit)), (float)(pB + iSy_offset));
                    }
                }

                // The right-edge value is drawn on its own, because the loops above stop before i
                // reaches w_grid.
                g.DrawString(((int)fRight).ToString(), myFont, Brushes.DimGray, (float)pR - 10, (float)(pB + iSy_offset));
                g.DrawString("(dBm)", myFont, Brushes.DimGray, (float)pR + 15, (float)(pB + iSy_offset));

                g.DrawString("1.0", myFont, Brushes.DimGray, 2, pY2 - 7);
                g.DrawString("0.5", myFont, Brushes.DimGray, 2, (PN_DRAW_PER.Size.Height >> 1) - 7);
                g.DrawString("0.0", myFont, Brushes.DimGray, 2, pB - 7);


                // Working coordinates reused for every point. pX_tmp and pY_tmp are the top-left
                // corner of a POINT_SIZE box, mtmpX and mtmpY its centre, and mtmpX2 and mtmpY2
                // the centre of the previous step.
                Int32 pX_tmp = 0;
                Int32 pY_tmp = 0;

                // sLX is the vertical offset of a legend string from its point. Negative values
                // place it higher up, because y grows downward.
                int sLX = 3;
                Int32 mtmpX = 0;
                Int32 mtmpY = 0;
                Int32 mtmpX2 = 0;
                Int32 mtmpY2 = 0;

                Int32 mtmpLx2 = 0;
                Int32 mtmpLy2 = 0;
                Int32 mtmpLx3 = 0;
                Int32 mtmpLy3 = 0;

                // Marker size in pixels. Half of it, 3, is subtracted to centre a marker on its
                // point.
                int POINT_SIZE = 6;

                // Idle only: the shared point counts *_MEASURING_PER_POW are filled from the
                // stored tested counts, and gLORA_PERF_MEASURING_PER_IDX is set to the number of
                // items to plot. While a test runs, nothing here writes them, and the loop below
                // uses whatever the shared state holds.
                if (rwc.gAtest_flag == 0)
                {
                    if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                    {
                        try
                        {
                            if (GetText(LB_CFG_CLASS).Contains("Class B"))
                            {
                                // Class B and Class C plot only the RX1 item range.
                                perf.gLORA_PERF_MEASURING_PER_IDX = perf.IDX_END_OF_RX1;

                                for (i = 0; i < perf.NUM_PER_ED_RX1_ITEM; i++)
                                {
                                    perf.LORA_PERF_PING_MEASURING_PER_POW[i] = perf.LORA_PERF_PING_TESTED_NUM_POW[i];
                                }
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                            {
                                perf.gLORA_PERF_MEASURING_PER_IDX = perf.IDX_END_OF_RX1;

                                for (i = 0; i < perf.NUM_PER_ED_RX1_ITEM; i++)
                                {
                                    perf.LORA_PERF_RXC_MEASURING_PER_POW[i] = perf.LORA_PERF_RXC_TESTED_NUM_POW[i];
                                }
                            }
                            else
                            {
                                // Any class text other than B or C, including Class A, lands here
                                // and plots both windows up to IDX_END_OF_RX2.
                                perf.gLORA_PERF_MEASURING_PER_IDX = perf.IDX_END_OF_RX2;

                                for (i = 0; i < perf.NUM_PER_ED_RX1_ITEM; i++)
                                {
                                    perf.LORA_PERF_RX1_MEASURING_PER_POW[i] = perf.LORA_PERF_RX1_TESTED_NUM_POW[i];
                                }

                                // This loop copies the RX2 tested counts using the RX1 item count
                                // as its bound.
                                for (i = 0; i < perf.NUM_PER_ED_RX1_ITEM; i++)
                                {
                                    perf.LORA_PERF_RX2_MEASURING_PER_POW[i] = perf.LORA_PERF_RX2_TESTED_NUM_POW[i];
                                }
                            }
                        }
                        catch (Exception eex)
                        {
                            myDebug_msg("PN_DRAW_PER_Paint(3) ED err=" + eex.ToString());
                        }
                    }
                    else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                    {
                        try
                        {
                            // Gateways plot only the RX1 item range. The region test picks between
                            // two branches that copy the same gateway counts into the RX1 count
                            // array.
                            perf.gLORA_PERF_MEASURING_PER_IDX = perf.IDX_END_OF_RX1;

                            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                            {
                                for (i = 0; i < perf.IDX_END_OF_RX1; i++)
                                {
                                    perf.LORA_PERF_RX1_MEASURING_PER_POW[i] = perf.LORA_PERF_GW_TESTED_NUM_POW[i];
                                }
                            }
                            else
                            {
                                for (i = 0; i < perf.IDX_END_OF_RX1; i++)
                                {
                                    perf.LORA_PERF_RX1_MEASURING_PER_POW[i] = perf.LORA_PERF_GW_TESTED_NUM_POW[i];
                                }
                            }
                        }
                        catch (Exception eex)
                        {
                            myDebug_msg("PN_DRAW_PER_Paint(3) GW err=" + eex.ToString());
                        }
                    }
                    else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                    {
                    }
                }


                // Main plotting loop, one item per pass. Inside it, the testP loop walks that
                // item's points, and the idle sensitivity marker follows it.
                for (i2 = 0; i2 < perf.gLORA_PERF_MEASURING_PER_IDX; i2++)
                {
                    // Both latches are cleared by item index on each pass. RX2 items read their
                    // latch by offset i2 - IDX_STT_OF_RX2, which is smaller than i2, so that entry
                    // was already cleared earlier in this same loop.
                    perf.gCkDontDrawPerRx1Rest[i2] = false;
                    perf.gCkDontDrawPerRx2Rest[i2] = false;
                    myDebug_msg(
             $"draw_per() measuring_idx={perf.gLORA_PERF_MEASURING_PER_IDX}");
                    if (i2 < perf.IDX_END_OF_RX1)
                    {
                        drawRx1[i2] = true;
                    }
                    else
                    {
                        // RX2 items reset their switch by offset, which is why the offset must
                        // stay below 10.
                        drawRx2[i2 - perf.IDX_STT_OF_RX2] = true;
                    }

                    // Legend text is a class prefix (B-, C-, 1- or 2-) plus the item's gCkPerGraph
                    // text. A class text that matches none of these leaves it empty.
                    string strPerArea = "";

                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        if (i2 < perf.IDX_END_OF_RX1)
                        {
                            strPerArea = "B-" + perf.gCkPerGraph[i2].Text;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        if (i2 < perf.IDX_END_OF_RX1)
                        {
                            strPerArea = "C-" + perf.gCkPerGraph[i2].Text;
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        if (i2 < perf.IDX_END_OF_RX1)
                        {
                            strPerArea = "1-" + perf.gCkPerGraph[i2].Text;
                        }
                        else if (i2 < perf.IDX_END_OF_RX2)
                        {
                            // RX2 legends take the text of the checkbox at the RX2 offset, so both
                            // windows share the same item names.
                            strPerArea = "2-" + perf.gCkPerGraph[i2 - perf.IDX_STT_OF_RX2].Text;
                        }
                    }

                    // measing_cnt is the index of the last point. The loop below runs measing_cnt
                    // + 1 times, so for a count of 12 it reads points 0 through 12. The second
                    // dimension of each *_MEASURING_PER_VAL array must therefore be larger than
                    // the count.
                    int measing_cnt = 0;

                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {
                        if (i2 < perf.IDX_END_OF_RX1)
                        {
                            measing_cnt = perf.LORA_PERF_PING_MEASURING_PER_POW[i2];
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        if (i2 < perf.IDX_END_OF_RX1)
                        {
                            measing_cnt = perf.LORA_PERF_RXC_MEASURING_PER_POW[i2];
                        }
                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        if (i2 < perf.IDX_END_OF_RX1)
                        {
                            measing_cnt = perf.LORA_PERF_RX1_MEASURING_PER_POW[i2];
                        }
                        else if (i2 < perf.IDX_END_OF_RX2)
                        {
                            measing_cnt = perf.LORA_PERF_RX2_MEASURING_PER_POW[i2 - perf.IDX_STT_OF_RX2];
                        }
                    }


                    for (testP = 0; testP < measing_cnt + 1; testP++)
                    {
                        // Reset per point before any legend offset is chosen below.
                        sLX = 10;

                        // pow_before_test holds the previous point's PER, or 0 for the first
                        // point, and pow_before_test2 the current point's PER. pow_before_test3
                        // later holds the point count used to find the last point while a test
                        // runs.
                        double pow_before_test = 0;
                        double pow_before_test2 = 0;
                        double pow_before_test3 = -10;

                        // If no branch below assigns values, the point is placed as if the sweep
                        // started at -10 dBm. When that is above fLeft, the x position falls left
                        // of the plot and the culling below hides it.
                        pow_start = -10;
                        pow_step = 1.0;

                        if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                        {
                            if (rwc.gAtest_flag == 1)
                            {
                                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                {
                                    if (i2 < perf.IDX_END_OF_RX1)
                                    {
                                        pow_start = perf.LORA_PERF_PING_TESTING_POW_START[i2];
                                        pow_step = perf.LORA_PERF_PING_TESTING_POW_STEP[i2];

                                        if (testP > 0)
                                            pow_before_test = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i2, testP - 1];

                                        pow_before_test2 = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i2, testP];
                                    }
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                {
                                    // During a test, Class C and both Class A windows read their
                                    // arrays only when the matching window checkbox is checked.
                                    // Class B and gateways do not check it.
                                    if (CK_PER_GRAPH_RX1.Checked)
                                    {
                                        pow_start = perf.LORA_PERF_RXC_TESTING_POW_START[i2];
                                        pow_step = perf.LORA_PERF_RXC_TESTING_POW_STEP[i2];
                                        if (testP > 0)
                                            pow_before_test = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i2, testP - 1];

                                        pow_before_test2 = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i2, testP];
                                    }
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                {
                                    if (i2 < perf.IDX_END_OF_RX1)
                                    {
                                        if (CK_PER_GRAPH_RX1.Checked)
                                        {
                                            pow_start = perf.LORA_PERF_RX1_TESTING_POW_START[i2];
                                            pow_step = perf.LORA_PERF_RX1_TESTING_POW_STEP[i2];

                                            if (testP > 0)
                                                pow_before_test = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i2, testP - 1];

                                            pow_before_test2 = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i2, testP];
                                        }
                                    }
                                    else
                                    {
                                        if (CK_PER_GRAPH_RX2.Checked)
                                        {
                                            pow_start = perf.LORA_PERF_RX2_TESTING_POW_START[i2 - perf.IDX_STT_OF_RX2];
                                            pow_step = perf.LORA_PERF_RX2_TESTING_POW_STEP[i2 - perf.IDX_STT_OF_RX2];

                                            if (testP > 0)
                                                pow_before_test = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i2 - perf.IDX_STT_OF_RX2, testP - 1];

                                            pow_before_test2 = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i2 - perf.IDX_STT_OF_RX2, testP];
                                        }
                                    }
                                }
                                myDebug_msg($"PN_DRAW_PER_Paint()\npow_start={pow_start}\npow_step={pow_step}\nmeasuring_per1={pow_before_test}\nmeasuring_per2={pow_before_test2}\n");

                            }
                            else if (rwc.gAtest_flag == 0)
                            {
                                // Idle values use the stored *_TESTED_* start and step but the
                                // same *_MEASURING_PER_VAL point arrays as the live case.
                                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                {
                                    if (i2 < perf.IDX_END_OF_RX1)
                                    {
                                        pow_start = perf.LORA_PERF_PING_TESTED_POW_START[i2];
                                        pow_step = perf.LORA_PERF_PING_TESTED_POW_STEP[i2];

                                        if (testP > 0)
                                            pow_before_test = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i2, testP - 1];

                                        pow_before_test2 = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i2, testP];
                                    }
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                {
                                    if (i2 < perf.IDX_END_OF_RX1)
                                    {
                                        pow_start = perf.LORA_PERF_RXC_TESTED_POW_START[i2];
                                        pow_step = perf.LORA_PERF_RXC_TESTED_POW_STEP[i2];

                                        if (testP > 0)
                                            pow_before_test = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i2, testP - 1];

                                        pow_before_test2 = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i2, testP];
                                    }
                                }
                                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                {
                                    if (i2 < perf.IDX_END_OF_RX1)
                                    {
                                        pow_start = perf.LORA_PERF_RX1_TESTED_POW_START[i2];
                                        pow_step = perf.LORA_PERF_RX1_TESTED_POW_STEP[i2];

                                        if (testP > 0)
                                            pow_before_test = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i2, testP - 1];

                                        pow_before_test2 = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i2, testP];
                                    }
                                    else
                                    {
                                        pow_start = perf.LORA_PERF_RX2_TESTED_POW_START[i2 - perf.IDX_STT_OF_RX2];
                                        pow_step = perf.LORA_PERF_RX2_TESTED_POW_STEP[i2 - perf.IDX_STT_OF_RX2];

                                        if (testP > 0)
                                            pow_before_test = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i2 - perf.IDX_STT_OF_RX2, testP - 1];

                                        pow_before_test2 = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i2 - perf.IDX_STT_OF_RX2, testP];
                                    }
                                }
                            }
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                        {
                            if (rwc.gAtest_flag == 1)
                            {
                                if (i2 < perf.IDX_END_OF_RX1)
                                {
                                    pow_start = perf.LORA_PERF_GW_TESTING_POW_START[i2];
                                    pow_step = perf.LORA_PERF_GW_TESTING_POW_STEP[i2];

                                    if (testP > 0)
                                        pow_before_test = perf.LORA_PERF_GW_MEASURING_PER_VAL[i2, testP - 1];

                                    pow_before_test2 = perf.LORA_PERF_GW_MEASURING_PER_VAL[i2, testP];
                                }
                            }
                            else if (rwc.gAtest_flag == 0)
                            {
                                if (i2 < perf.IDX_END_OF_RX1)
                                {
                                    pow_start = perf.LORA_PERF_GW_TESTED_POW_START[i2];
                                    pow_step = perf.LORA_PERF_GW_TESTED_POW_STEP[i2];

                                    if (testP > 0)
                                        pow_before_test = perf.LORA_PERF_GW_MEASURING_PER_VAL[i2, testP - 1];

                                    pow_before_test2 = perf.LORA_PERF_GW_MEASURING_PER_VAL[i2, testP];
                                }
                            }
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                        {
                        }


                        // Point x is the distance below fLeft plus testP steps, each part
                        // truncated separately. Example: fLeft -80, pow_start -90, dX_unit 10,
                        // testP 3 and step 1 give 100 + 30 + PER_GRAPH_X - 3.
                        pX_tmp = (int)((fLeft - pow_start) * dX_unit) + (int)(testP * (pow_step * dX_unit)) + perf.PER_GRAPH_X - POINT_SIZE / 2;
                        // Point y is measured up from pB. PER times 10 counts tenths, each dY_unit
                        // tall, so PER 0.5 with dY_unit 34 sits 170 pixels above pB, and PER 1.0
                        // reaches the top edge.
                        pY_tmp = (int)(pB - pow_before_test2 * 10.0 * dY_unit) + -POINT_SIZE / 2;

                        mtmpX = pX_tmp + POINT_SIZE / 2;
                        mtmpY = pY_tmp + POINT_SIZE / 2;

                        // Centre of the previous step, built with the same formula from testP - 1
                        // and the previous PER. For testP 0 it lies one step left of the first
                        // point, but lines are drawn only when testP > 0.
                        mtmpX2 = (int)((fLeft - pow_start) * dX_unit) + (int)((testP - 1) * (pow_step * dX_unit)) + perf.PER_GRAPH_X;
                        mtmpY2 = (int)(pB - pow_before_test * 10.0 * dY_unit);
                        mtmpLx3 = mtmpX2;
                        mtmpLy3 = mtmpY2;

                        mtmpLx2 = (int)((fLeft - pow_start) * dX_unit) + (int)(testP * (pow_step * dX_unit)) + perf.PER_GRAPH_X;
                        mtmpLy2 = (int)(pB - pow_before_test2 * 10.0 * dY_unit);

                        // Live plotting branch. It reads the PER values again and also fetches the
                        // point count, so that the last point gets the legend.
                        if (rwc.gAtest_flag == 1)
                        {
                            pow_before_test3 = -10;
                            pow_before_test = 0;
                            pow_before_test2 = 0;

                            bool display_flag = false;

                            try
                            {
                                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                                {
                                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                    {
                                        // The mode caption is redrawn at the same spot for every
                                        // point of every item.
                                        g.DrawString("USING PING", myFont2, Brushes.Black, pX2 + 5, pY2 + 5);

                                        if (i2 < perf.IDX_END_OF_RX1)
                                        {

                                            // The single & evaluates all three operands, so the
                                            // checkbox lookup runs even when the display condition
                                            // is false. The point shows only when the item passes
                                            // the live display condition, its PerfTestItemCK box
                                            // is checked and its draw switch is set.
                                            display_flag = (Rx1_display_condition_while_test((i2)) & (perf.PerfTestItemCK[i2].Checked) & (drawRx1[i2] == true));

                                            pow_before_test3 = perf.LORA_PERF_PING_MEASURING_PER_POW[i2];

                                            if (testP > 0)
                                                pow_before_test = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i2, testP - 1];

                                            pow_before_test2 = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i2, testP];
                                        }

                                    }

                                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                    {
                                        g.DrawString("USING RXC", myFont2, Brushes.Black, pX2 + 5, pY2 + 5);

                                        if (i2 < perf.IDX_END_OF_RX1)
                                        {
                                            display_flag = (Rx1_display_condition_while_test((i2)) & (perf.PerfTestItemCK[i2].Checked) & (drawRx1[i2] == true));
                                            pow_before_test3 = perf.LORA_PERF_RXC_MEASURING_PER_POW[i2];

                                            if (testP > 0)
                                                pow_before_test = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i2, testP - 1];

                                            pow_before_test2 = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i2, testP];
                                        }
                                    }
                                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                    {
                                        if (i2 < perf.IDX_END_OF_RX1)
                                        {
                                            g.DrawString("USING RX1 WINDOW", myFont2, Brushes.Black, pX2 + 5, pY2 + 5);

                                            display_flag = (Rx1_display_condition_while_test((i2)) & (perf.PerfTestItemCK[i2].Checked) & (drawRx1[i2] == true));
                                            pow_before_test3 = perf.LORA_PERF_RX1_MEASURING_PER_POW[i2];

                                            if (testP > 0)
                                                pow_before_test = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i2, testP - 1];

                                            pow_before_test2 = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i2, testP];
                                        }
                                        else
                                        {
                                            g.DrawString("USING RX2 WINDOW", myFont2, Brushes.Black, pX2 + 5, pY2 + 5);

                                            // RX2 items pass their offset to the RX2 display
                                            // condition and switch, but use the plain index for
                                            // PerfTestItemCK.
                                            display_flag = (Rx2_display_condition_while_test((i2 - perf.IDX_STT_OF_RX2)) & (perf.PerfTestItemCK[i2].Checked) & (drawRx2[i2 - perf.IDX_STT_OF_RX2] == true));
                                            pow_before_test3 = perf.LORA_PERF_RX2_MEASURING_PER_POW[i2 - perf.IDX_STT_OF_RX2];

                                            if (testP > 0)
                                                pow_before_test = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i2 - perf.IDX_STT_OF_RX2, testP - 1];

                                            pow_before_test2 = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i2 - perf.IDX_STT_OF_RX2, testP];
                                        }
                                    }
                                }
                                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                {
                                    if (i2 < perf.IDX_END_OF_RX1)
                                    {
                                        display_flag = (Rx1_display_condition_while_test((i2)) & (perf.PerfTestItemCK[i2].Checked) & (drawRx1[i2] == true));
                                        pow_before_test3 = perf.LORA_PERF_RX1_MEASURING_PER_POW[i2];

                                        if (testP > 0)
                                            pow_before_test = perf.LORA_PERF_GW_MEASURING_PER_VAL[i2, testP - 1];

                                        pow_before_test2 = perf.LORA_PERF_GW_MEASURING_PER_VAL[i2, testP];
                                    }
                                }
                                else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                                {
                                    // Non-signal devices never show live points.
                                    display_flag = false;
                                }
                            }
                            catch (Exception eex)
                            {
                                myDebug_msg("PN_DRAW_PER_Paint(3) err=" + eex.ToString());
                            }


                            // Points whose box starts more than one marker width left of the plot,
                            // or whose box starts right of pR, are hidden. So are items whose
                            // gCkPerGraph box is unchecked.
                            if (pX_tmp < perf.PER_GRAPH_X - POINT_SIZE)
                            {
                                display_flag = false;
                            }

                            if (pX_tmp > pR)
                            {
                                display_flag = false;
                            }

                            if (perf.gCkPerGraph[i2].Checked == false)
                            {
                                display_flag = false;
                            }

                            if (display_flag)
                            {
                                myDebug_msg(
$"draw_per() display_flag={display_flag}");

                                // RX1 points are circles and RX2 points are squares, both drawn
                                // with the item's own pen. gMyPerPen and gMyPerBrush therefore
                                // need an entry for every item index.
                                if (i2 < perf.IDX_END_OF_RX1)
                                    g.DrawEllipse(gMyPerPen[i2], pX_tmp, pY_tmp, POINT_SIZE, POINT_SIZE);
                                else
                                    g.DrawRectangle(gMyPerPen[i2], pX_tmp, pY_tmp, POINT_SIZE, POINT_SIZE);

                                if (testP > 0)
                                {
                                    // A line joins this point to the previous one only if both PER
                                    // values are at most 1.0, the current centre has positive y
                                    // and the previous centre is not left of the plot.
                                    if (pow_before_test2 <= 1.0 && pow_before_test <= 1.0 && mtmpY > 0 && mtmpX2 >= perf.PER_GRAPH_X)
                                    {
                                        myDebug_msg(
$"draw_per() drawging lineA=({mtmpX2},{mtmpY2},{mtmpX},{mtmpY})");
                                        if (mtmpX2 >= perf.PER_GRAPH_X)
                                        {
                                            myDebug_msg(
$"draw_per() drawging lineB=({mtmpX2},{mtmpY2},{mtmpX},{mtmpY})");

                                            g.DrawLine(gMyPerPen[i2], mtmpX2, mtmpY2, mtmpX, mtmpY);
                                        }
                                        else
                                        {
                                            myDebug_msg(
$"draw_per() drawging lineC=({mtmpX2},{mtmpY2},{mtmpX},{mtmpY})");
                                        }
                                    }
                                }

                                // The legend goes on the last point, where testP equals the point
                                // count. At PER 0.9 or less it sits 15 pixels above the point.
                                // Above 0.9, near the top edge, it sits 10 pixels below.
                                if (testP == pow_before_test3)
                                {
                                    sLX = (pow_before_test2 <= 0.9) ? -15 : 10;

                                    myDebug_msg("draw_per() drawging stringA");


                                    // Legends are drawn only while CK_SHOW_DR_STR is checked,
                                    // shifted right by iSy_offset / 3, which is 3 pixels.
                                    if (CK_SHOW_DR_STR.Checked)
                                    {
                                        myDebug_msg("draw_per() drawging stringB");
                                        g.DrawString(strPerArea, myFont, gMyPerBrush[i2], pX_tmp + 3 + iSy_offset / 3, pY_tmp + 3 + sLX);

                                    }
                                    else
                                    {
                                        myDebug_msg("draw_per() drawging stringC");
                                    }
                                }
                            }
                        }
                        else if (rwc.gAtest_flag == 0)
                        {
                            // Idle plotting branch. It draws the stored points of an item until
                            // the curve passes PER 0.5, then labels that point and stops the item.
                            bool display_flag = false;

                            int measing = 0;

                            // Both PER holders start at 10, above any plotted range, until a
                            // branch assigns them.
                            double pow_before_test_prev = 10;
                            double pow_before_test4 = 10;

                            string strPerArea2 = "";

                            if (i2 < perf.IDX_END_OF_RX1)
                            {
                                // continue here skips only this point and moves to the next testP,
                                // not to the next item.
                                if (CK_PER_GRAPH_RX1.Checked == false)
                                    continue;

                                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                {
                                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                                    {
                                        // Each class reads its own stored result and PER arrays.
                                        // The first point's previous PER is 0. Only Class A sets a
                                        // window caption.
                                        display_flag = (Rx1_display_condition_while_idle((i2)));
                                        measing = perf.PERF_TEST_RESULT_PING[i2];
                                        _ = perf.LORA_PERF_PING_TESTING_NUM_POW[i2];
                                        pow_before_test_prev = (testP > 0) ? perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i2, testP - 1] : 0;
                                        pow_before_test4 = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i2, testP];
                                        strPerArea2 = "";
                                    }
                                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                                    {
                                        display_flag = (Rx1_display_condition_while_idle((i2)));
                                        measing = perf.PERF_TEST_RESULT_RXC[i2];
                                        _ = perf.LORA_PERF_RXC_TESTING_NUM_POW[i2];
                                        pow_before_test_prev = (testP > 0) ? perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i2, testP - 1] : 0;
                                        pow_before_test4 = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i2, testP];
                                        strPerArea2 = "";
                                    }
                                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                    {
                                        display_flag = (Rx1_display_condition_while_idle(i2));
                                        measing = perf.PERF_TEST_PF_A[i2];
                                        _ = perf.LORA_PERF_RX1_TESTING_NUM_POW[i2];
                                        pow_before_test_prev = (testP > 0) ? perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i2, testP - 1] : 0;
                                        pow_before_test4 = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i2, testP];
                                        strPerArea2 = "RX1 O";
                                    }
                                }
                                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                {
                                    display_flag = (Rx1_display_condition_while_idle((i2)));
                                    measing = perf.PERF_GW_TEST_RESULT[i2];
                                    _ = perf.LORA_PERF_GW_TESTING_NUM_POW[i2];
                                    pow_before_test_prev = (testP > 0) ? perf.LORA_PERF_GW_MEASURING_PER_VAL[i2, testP - 1] : 0;
                                    pow_before_test4 = perf.LORA_PERF_GW_MEASURING_PER_VAL[i2, testP];
                                    strPerArea2 = "";
                                }
                                else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                                {
                                    display_flag = false;
                                }

                                if (pX_tmp < perf.PER_GRAPH_X - POINT_SIZE)
                                {
                                    display_flag = false;
                                }

                                if (pX_tmp > pR)
                                {
                                    display_flag = false;
                                }



                                // The point is hidden when the previous PER was at least 1 and the
                                // current one is at most 1, or when both exceed 1. Example:
                                // previous 1.0 and current 0.95 is hidden, previous 0.3 and
                                // current 0.6 is shown. The first point has previous PER 0, so
                                // neither rule hides it.
                                if (pow_before_test_prev >= 1 && pow_before_test4 <= 1)
                                    display_flag = false;

                                if (pow_before_test_prev > 1 && pow_before_test4 > 1)
                                    display_flag = false;

                                if (perf.gCkPerGraph[i2].Checked == false)
                                {
                                    display_flag = false;
                                }

                                // Once the drop latch for this item is set, later points of any
                                // item except item 0 are hidden.
                                if (i2 != 0)
                                {
                                    if (perf.gCkDontDrawPerRx1Rest[i2])
                                    {
                                        display_flag = false;
                                    }
                                }


                                // Points of items with no stored result are skipped. Otherwise, a
                                // fall in PER of more than 0.5 from the previous point sets the
                                // latch, for example from 0.9 to 0.3. Because the latch is set
                                // after the check above, the point where the drop happens is still
                                // drawn, and only later points are hidden.
                                if (measing == TESTED_NO)
                                    continue;
                                else
                                {
                                    if (pow_before_test_prev > pow_before_test4 + 0.5)
                                    {
                                        perf.gCkDontDrawPerRx1Rest[i2] = true;
                                    }
                                }


                                // The caption is drawn even when this point is hidden.
                                g.DrawString(strPerArea2, myFont2, Brushes.Black, pX2 + 5, pY2 + 5);

                                if (display_flag == false)
                                    continue;

                                // A circle is drawn for PER from 0 through 1.9. A line to the
                                // previous centre follows only when both PER values are at most
                                // 1.0 and that centre is not left of the plot.
                                if (pow_before_test4 <= 1.9 && pow_before_test4 >= 0)
                                {
                                    g.DrawEllipse(gMyPerPen[i2], pX_tmp, pY_tmp, POINT_SIZE, POINT_SIZE);

                                    if (testP > 0 && pow_before_test4 <= 1.0 && pow_before_test_prev <= 1.0 && mtmpX2 >= perf.PER_GRAPH_X)
                                    {
                                        g.DrawLine(gMyPerPen[i2], mtmpX2, mtmpY2, mtmpX, mtmpY);
                                    }
                                }
                                else
                                {
                                    // Outside that range, no marker is drawn. With legends
                                    // enabled, the legend is placed at mtmpLx3 and mtmpLy3 shifted
                                    // by sLX.
                                    sLX = (pow_before_test_prev <= 0.9) ? -20 : 5;

                                    if (CK_SHOW_DR_STR.Checked)
                                        g.DrawString(strPerArea, myFont, gMyPerBrush[i2], mtmpLx3 + iSy_offset / 3, mtmpLy3 + sLX);

                                }

                                // The first point above PER 0.5 gets the legend, and break ends
                                // this item's points. Example: PERs 0.0, 0.2, 0.7 and 1.0 draw
                                // three points, label the third and never reach the fourth.
                                if (pow_before_test4 > 0.5)
                                {
                                    sLX = (pow_before_test4 <= 0.9) ? -20 : 5;

                                    if (CK_SHOW_DR_STR.Checked)
                                        g.DrawString(strPerArea, myFont, gMyPerBrush[i2], mtmpX + iSy_offset / 3, mtmpY + sLX);


                                    break;
                                }


                            }

                            else if (i2 < perf.IDX_END_OF_RX2)
                            {
                                // Idle RX2 items use the same hiding, latch and stop rules as RX1.
                                // They apply only to END device types, draw squares only for PER
                                // from 0 to 1, and place legends 25 pixels further left with
                                // offsets of -10 and 15.
                                myDebug_msg("draw_per_paint() calc");

                                if (CK_PER_GRAPH_RX2.Checked)
                                {
                                    if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                    {
                                        // The result flag is read by plain item index, and the PER
                                        // arrays and display condition by RX2 offset.
                                        measing = perf.PERF_TEST_PF_A[i2];
                                        _ = perf.LORA_PERF_RX2_TESTING_NUM_POW[i2 - perf.IDX_STT_OF_RX2];
                                        pow_before_test_prev = (testP > 0) ? perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i2 - perf.IDX_STT_OF_RX2, testP - 1] : 0;
                                        pow_before_test4 = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i2 - perf.IDX_STT_OF_RX2, testP];
                                        display_flag = Rx2_display_condition_while_idle(i2 - perf.IDX_STT_OF_RX2);

                                        if (pX_tmp < perf.PER_GRAPH_X - POINT_SIZE)
                                        {
                                            display_flag = false;
                                        }

                                        if (pX_tmp > pR)
                                        {
                                            display_flag = false;
                                        }

                                        if (pow_before_test_prev >= 1 && pow_before_test4 <= 1)
                                            display_flag = false;

                                        if (pow_before_test_prev > 1 && pow_before_test4 > 1)
                                            display_flag = false;

                                        if (i2 != 0)
                                        {
                                            if (perf.gCkDontDrawPerRx2Rest[i2 - perf.IDX_STT_OF_RX2])
                                            {
                                                display_flag = false;
                                            }
                                        }


                                        // Nothing for RX2 is drawn unless
                                        // rwc.Dlg_GetVis(CK_PER_GRAPH_RX2) is true. Legends here
                                        // depend on rwc.Dlg_GetCkChk(CK_SHOW_DR_STR).
                                        if (rwc.Dlg_GetVis(CK_PER_GRAPH_RX2))
                                        {
                                            try
                                            {
                                                if (measing != TESTED_NO)  // data exist
                                                {
                                                    if (pow_before_test_prev > pow_before_test4 + 0.5)
                                                    {
                                                        perf.gCkDontDrawPerRx2Rest[i2 - perf.IDX_STT_OF_RX2] = true;
                                                    }

                                                    // The RX2 caption sits 12 pixels below the RX1
                                                    // caption, so both show together.
                                                    if (GetText(LB_CFG_CLASS).Contains("Class A"))
                                                        g.DrawString("RX2 ㅁ", myFont2, Brushes.Black, pX2 + 5, pY2 + 17);

                                                    if (display_flag)
                                                    {
                                                        if (pow_before_test4 <= 1 && pow_before_test4 >= 0)
                                                        {
                                                            g.DrawRectangle(gMyPerPen[i2], pX_tmp, pY_tmp, POINT_SIZE, POINT_SIZE);

                                                            if (testP > 0 && pow_before_test4 <= 1.0 && pow_before_test_prev <= 1.0 && mtmpX2 >= perf.PER_GRAPH_X)
                                                            {
                                                                g.DrawLine(gMyPerPen[i2], mtmpX2, mtmpY2, mtmpX, mtmpY);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            sLX = (pow_before_test_prev <= 0.9) ? -10 : 15;

                                                            if (rwc.Dlg_GetCkChk(CK_SHOW_DR_STR))
                                                                g.DrawString(strPerArea, myFont, gMyPerBrush[i2], mtmpLx3 + iSy_offset / 3 - 25, mtmpLy3 + sLX);

                                                        }

                                                        if (pow_before_test4 > 0.5)
                                                        {
                                                            sLX = (pow_before_test4 <= 0.9) ? -10 : 15;

                                                            if (rwc.Dlg_GetCkChk(CK_SHOW_DR_STR))
                                                                g.DrawString(strPerArea, myFont, gMyPerBrush[i2], mtmpX + iSy_offset / 3 - 25, mtmpY + sLX);


                                                            // The first RX2 point above PER 0.5 gets the legend
                                                            // and ends this item's points.
                                                            break;
                                                        }


                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // An exception while drawing one RX2 point is
                                                // logged, and the point loop continues.
                                                myDebug_msg(ex.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Idle only: after an item's points, a filled marker is placed at its measured
                    // sensitivity and PER. pX_tmp and pY_tmp start at -1000 to mark that no
                    // position has been set.
                    if (rwc.gAtest_flag == 0)
                    {
                        bool display_flag = false;

                        pX_tmp = -1000;
                        pY_tmp = -1000;

                        if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                        {
                            if (GetText(LB_CFG_CLASS).Contains("Class B"))
                            {
                                // Classes B and C need a non-zero stored result and a checked RX1
                                // window box. Their position uses the same mapping as the points,
                                // with no step offset.
                                if (perf.PERF_TEST_RESULT_PING[i2] != 0)
                                {
                                    if (CK_PER_GRAPH_RX1.Checked)
                                    {
                                        if (i2 < perf.IDX_END_OF_RX1)
                                        {
                                            pX_tmp = (int)((fLeft - perf.LORA_PERF_PING_MEASURED_SENS[i2]) * dX_unit) + perf.PER_GRAPH_X - POINT_SIZE / 2;
                                            pY_tmp = (int)(pB - perf.LORA_PERF_PING_MEASURED_PER[i2] * 10.0 * dY_unit) + -POINT_SIZE / 2;
                                            display_flag = true;
                                        }
                                    }
                                }
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                            {
                                if (perf.PERF_TEST_RESULT_RXC[i2] != 0)
                                {
                                    if (CK_PER_GRAPH_RX1.Checked)
                                    {
                                        if (i2 < perf.IDX_END_OF_RX1)
                                        {
                                            pX_tmp = (int)((fLeft - perf.LORA_PERF_RXC_MEASURED_SENS[i2]) * dX_unit) + perf.PER_GRAPH_X - POINT_SIZE / 2;
                                            pY_tmp = (int)(pB - perf.LORA_PERF_RXC_MEASURED_PER[i2] * 10.0 * dY_unit) + -POINT_SIZE / 2;
                                            display_flag = true;
                                        }
                                    }
                                }
                            }
                            else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                            {
                                // For Class A, the RX1 and RX2 checks cover index ranges that do
                                // not overlap, so at most one of them sets the position.
                                if (CK_PER_GRAPH_RX1.Checked)
                                {
                                    if (i2 < perf.IDX_END_OF_RX1 && perf.PERF_TEST_PF_A[i2] != 0)
                                    {
                                        pX_tmp = (int)((fLeft - perf.LORA_PERF_RX1_MEASURED_SENS[i2]) * dX_unit) + perf.PER_GRAPH_X - POINT_SIZE / 2;
                                        pY_tmp = (int)(pB - perf.LORA_PERF_RX1_MEASURED_PER[i2] * 10.0 * dY_unit) + -POINT_SIZE / 2;
                                        display_flag = true;
                                    }
                                }
                                if (CK_PER_GRAPH_RX2.Checked)
                                {

                                    if (i2 >= perf.IDX_END_OF_RX1 && perf.PERF_TEST_PF_A[i2] != 0)
                                    {
                                        pX_tmp = (int)((fLeft - perf.LORA_PERF_RX2_MEASURED_SENS[i2 - perf.IDX_STT_OF_RX2]) * dX_unit) + perf.PER_GRAPH_X - POINT_SIZE / 2;
                                        pY_tmp = (int)(pB - perf.LORA_PERF_RX2_MEASURED_PER[i2 - perf.IDX_STT_OF_RX2] * 10.0 * dY_unit) + -POINT_SIZE / 2;

                                        display_flag = true;
                                    }
                                }
                            }

                            // The marker is drawn only when a position was set. Visibility is
                            // taken again from the idle display condition and the plot edges. The
                            // left cut here is PER_GRAPH_X itself, so a marker reaching past the
                            // left border is hidden.
                            if (pX_tmp != -1000 && pY_tmp != -1000)
                            {
                                if (CK_PER_GRAPH_RX1.Checked)
                                {
                                    if (i2 < perf.IDX_END_OF_RX1)
                                    {
                                        display_flag = Rx1_display_condition_while_idle(i2);

                                        if (pX_tmp < perf.PER_GRAPH_X)
                                        {
                                            display_flag = false;
                                        }

                                        if (pX_tmp > pR)
                                        {
                                            display_flag = false;
                                        }

                                        // Filled circles and squares in the item's brush mark the
                                        // sensitivity on the same shapes as the outlined points.
                                        if (display_flag)
                                            e.Graphics.FillEllipse(gMyPerBrush[i2], pX_tmp, pY_tmp, POINT_SIZE, POINT_SIZE);

                                    }
                                }
                                if (CK_PER_GRAPH_RX2.Checked)
                                {
                                    if (i2 >= perf.IDX_END_OF_RX1)
                                    {
                                        display_flag = Rx2_display_condition_while_idle(i2 - perf.IDX_STT_OF_RX2);

                                        if (pX_tmp < perf.PER_GRAPH_X)
                                        {
                                            display_flag = false;
                                        }

                                        if (pX_tmp > pR)
                                        {
                                            display_flag = false;
                                        }

                                        if (display_flag)
                                            e.Graphics.FillRectangle(gMyPerBrush[i2], pX_tmp, pY_tmp, POINT_SIZE, POINT_SIZE);
                                    }
                                }

                            }
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                        {
                            // Gateway markers appear only for region text containing US or AU and
                            // for items other than 0, 1, 6 and 7. For any other region,
                            // display_flag stays false and no marker is drawn.
                            display_flag = false;

                            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                            {
                                if (i2 != 0 && i2 != 1 && i2 != 6 && i2 != 7)
                                {
                                    display_flag = true;
                                }
                                else
                                {
                                    display_flag = false;
                                }
                            }

                            if (display_flag)
                            {
                                if (perf.PERF_GW_TEST_RESULT[i2] != 0)
                                {
                                    if (i2 < perf.NUM_GW_PER_TEST_ITEM)
                                    {
                                        // The gateway position uses the same mapping as the
                                        // end-device markers, and visibility uses the RX1 idle
                                        // condition and the plot edges.
                                        pX_tmp = (int)((fLeft - perf.LORA_PERF_GW_MEASURED_SENS[i2]) * dX_unit) + perf.PER_GRAPH_X - POINT_SIZE / 2;
                                        pY_tmp = (int)(pB - perf.LORA_PERF_GW_MEASURED_PER[i2] * 10.0 * dY_unit) + -POINT_SIZE / 2;

                                        display_flag = Rx1_display_condition_while_idle(i2);

                                        if (pX_tmp < perf.PER_GRAPH_X)
                                        {
                                            display_flag = false;
                                        }
                                        if (pX_tmp > pR)
                                        {
                                            display_flag = false;
                                        }
                                        if (display_flag)
                                            e.Graphics.FillEllipse(gMyPerBrush[i2], pX_tmp, pY_tmp, POINT_SIZE, POINT_SIZE);
                                    }
                                }
                            }
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL"))
                        {
                        }
                    }
                }
                // After an idle paint, the point counts filled at the start and the item count are
                // zeroed. All four count arrays are cleared up to IDX_END_OF_RX1.
                if (rwc.gAtest_flag == 0)
                {
                    perf.gLORA_PERF_MEASURING_PER_IDX = 0;
                    for (i2 = 0; i2 < perf.IDX_END_OF_RX1; i2++)
                    {
                        perf.LORA_PERF_PING_MEASURING_PER_POW[i2] = 0;
                    }
                    for (i2 = 0; i2 < perf.IDX_END_OF_RX1; i2++)
                    {
                        perf.LORA_PERF_RXC_MEASURING_PER_POW[i2] = 0;
                    }
                    for (i2 = 0; i2 < perf.IDX_END_OF_RX1; i2++)
                    {
                        perf.LORA_PERF_RX1_MEASURING_PER_POW[i2] = 0;
                    }
                    for (i2 = 0; i2 < perf.IDX_END_OF_RX1; i2++)
                    {
                        perf.LORA_PERF_RX2_MEASURING_PER_POW[i2] = 0;
                    }
                }
            }
            catch (Exception eex)
            {
                // Any exception not caught earlier abandons the rest of the drawing. It is logged,
                // and control falls through to the flag clearing below.
                myDebug_msg("PN_DRAW_PER_Paint() err" + eex.ToString());
            }

            // Releases both busy flags and clears perf.gDoRefrashPer, whether or not the drawing
            // finished.
            perf.gUpdataing_per_graph = 0;
            perf.gDoRefrashPer = 0;
            gPaint_flag_PN_DRAW_PER = false;
            myFont.Dispose();
            myFont2.Dispose();
        }
    }
}
