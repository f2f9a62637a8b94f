/*
 * Works out how many channel columns the transmit-power graph needs and paints that graph onto a
 * panel for end devices or gateways. get_pow_ch_nums reads the device-type, region, version and
 * channel-plan labels and the channel-count radio buttons. The Paint handler of PN_DRAW_TPOW_CHIDX
 * calls it, picks a fixed or autoscaled dBm range, draws the frame and the channel and dBm ticks,
 * then plots one series per power test item from the perf measurement arrays. When
 * dorribex.gAtest_flag is 1, a series is shown only if its checkbox is ticked; otherwise the
 * handler sets the series count from the device type and gates each series on stored pass/fail
 * values. A resize goes through refresh_per_graphs, and set_num_perf_txpow_test_ato_region stores
 * a per-region test count in perf.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace PritaVel
{
	public partial class Form1 : Form
	{
        /// <summary>
        /// The same object as rwc. Supplies EQUIP_MIN_POW, the lowest level that counts as a real
        /// measurement, and gAtest_flag, which selects A-test or production drawing.
        /// </summary>
        private appCtrl dorribex => rwc;

        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            // The graph's column spacing, label thinning and dBm scale all come from the panel's
            // current size, so a resize has to pass through here.
            refresh_per_graphs();
        }


        /// <summary>
        /// Index of the 8-channel group selected in CB_RF_CHGRP, read on its own thread: group g
        /// holds channels 8g to 8g + 7.
        /// </summary>
        private int get_ch_group_index()
        {
            return rwc.Dlg_GetCbIdx(CB_RF_CHGRP);
        }

        /// <summary>
        /// Returns the number of x-axis columns. Matching is by substring and the branch order
        /// decides ties. Any device type that matches neither "END" nor "GATEWAY" gets the default
        /// of 8.
        /// </summary>
        private int get_pow_ch_nums()
        {
            // Default used by every branch that matches nothing more specific, such as an end
            // device in any region other than US, AU or CN.
            int rv = 8;

            // End-device path: its result is returned without the extra RX2 column that gateways
            // get.
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if(LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
                {
                    if (CK_ED_64CH.Checked)
                    {
                        // One radio button covers both wide plans, so its caption, not a separate
                        // control, decides between 96 and 64.
                        if(CK_ED_64CH.Text.Contains("96")) { rv = 96; }
                        else { rv = 64; }

                    }
                    else
                    {
                        rv = 8;  
                    }
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    // Tested in order 96, 48, 32. A checked CK_ED_64CH whose caption has "48" is
                    // already taken by the 48 test, so in practice the 32 result comes from
                    // CK_ED_32CH_GR2.
                    if (CK_ED_64CH.Checked && CK_ED_64CH.Text.Contains("96"))   {  rv = 96; }
                    else if (CK_ED_64CH.Checked && CK_ED_64CH.Text.Contains("48"))  {  rv = 48;}
                    else if (CK_ED_32CH_GR2.Checked || (CK_ED_64CH.Checked && CK_ED_64CH.Text.Contains("48")))  {  rv = 32; }
                    else
                    {
                        rv = 8;
                    }
                }

                    return rv;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // Gateway path: region and version choose the base count, and one column is added
                // on return.
                if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
                {
                    rv = 8;
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    // The LoRa version label wins over the channel plan. A CN gateway on 1.0.2 or
                    // 1.0.3 gets 48 whatever the plan says; a plan matching neither "20M_" nor
                    // "26M_" leaves the default 8.
                    if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3") ) { rv = 48; }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_")) {rv = 64;  }
                    else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_")) { rv = 24; }
                }
                else
                {
                    rv = 8;
                }


                // Example: CN gateway on version 1.0.3 gives 48 + 1 = 49 columns, and the Paint
                // handler labels the last of them "RX2".
                return rv+1;//rx2 channel을 추가한다 
            }




            else return rv;
        }


        /// <summary>
        /// Paints the TX power vs channel graph. Every layout value is recomputed from the panel
        /// size on each paint, and all drawing runs inside one try block, so any failure drops the
        /// rest of the frame.
        /// </summary>
        private void PN_DRAW_TPOW_CHIDX_Paint(object sender, PaintEventArgs e)
        {
            // Drops a paint that arrives while another is still running, instead of drawing over
            // it.
            if (gPaint_flag_PN_DRAW_TPOW_CHIDX) return;
            gPaint_flag_PN_DRAW_TPOW_CHIDX = true;

            Font myfont1 = new Font("calibri", 7F, FontStyle.Regular);
            Font myfont2 = new Font("calibri", 10F, FontStyle.Bold);
            Font myfont3 = new Font("calibri", 8F, FontStyle.Regular);

            // With no DUT selected, the handler skips straight to clearing the guard.
            if (PrjData.DutName.Equals("NONE") == false)
            {
                // Start values that any valid sample overwrites. If autoscale finds no sample in
                // range they stay as they are, leaving gMax below gMin.
                double gMax = -1000;
                double gMin = 1000;
                double yStep = 5;
                // Margin in dB added above the highest and below the lowest sample when
                // autoscaling.
                double xAddedPower = 1;
                int k;
                int gStep = 0;
                try
                {
                    int i = 0;
                    int ch = 0;
                    // Fixed 3-pixel shift applied to every column's x position: ticks, points,
                    // lines and labels alike.
                    int j = 3;
                    int nPERF_PER_CH_MAX = perf.NUM_PERF_POW_CH_MAX;

                    Graphics g = e.Graphics;

                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    // Clears the 22-pixel title band before the title is redrawn at y = 2.
                    g.FillRectangle(myBr, 0, 0, PN_DRAW_TPOW_CHIDX.Size.Width, 22);
                    // Replaces the perf default before any loop uses the column count.
                    nPERF_PER_CH_MAX = get_pow_ch_nums();//ED 32, 64, 96 CH 또는 Gateway 48ch 에 따라 수가 결정 

                    // Autoscale only counts samples from EQUIP_MIN_POW up to but not including 40
                    // dBm. Example: samples 12.3 and 14.8 give gMax 15.8 and gMin 11.3, so gStep =
                    // 4.5 / 0.5 = 9 rows of 0.5 dB.
                    if (CK_TPOW_AUTOSCALE.Checked)
                    {
                        if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                        {
                            // Scans every current series and channel. It uses
                            // LORA_PERF_MEASURING_POW_IDX as it stood before this paint resets it
                            // further down.
                            for (i = 0; i < perf.LORA_PERF_MEASURING_POW_IDX; i++)
                            {
                                for (ch = 0; ch < nPERF_PER_CH_MAX; ch++)
                                {
                                    if (perf.LORA_PERF_MEASURED_CH_AV[i, ch] >= dorribex.EQUIP_MIN_POW && perf.LORA_PERF_MEASURED_CH_AV[i, ch] < 40.0)
                                    {
                                        if (perf.LORA_PERF_MEASURED_CH_AV[i, ch] > gMax) gMax = perf.LORA_PERF_MEASURED_CH_AV[i, ch];
                                        if (perf.LORA_PERF_MEASURED_CH_AV[i, ch] < gMin) gMin = perf.LORA_PERF_MEASURED_CH_AV[i, ch];
                                    }
                                }
                            }
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                        {
                            // A gateway has a single measured row, so only the channel dimension
                            // is scanned.
                            for (ch = 0; ch < nPERF_PER_CH_MAX; ch++)
                            {
                                if (perf.LORA_PERF_GW_MEASURED_CH_AV[ch] >= dorribex.EQUIP_MIN_POW && perf.LORA_PERF_GW_MEASURED_CH_AV[ch] < 40.0)
                                {
                                    if (perf.LORA_PERF_GW_MEASURED_CH_AV[ch] > gMax) gMax = perf.LORA_PERF_GW_MEASURED_CH_AV[ch];
                                    if (perf.LORA_PERF_GW_MEASURED_CH_AV[ch] < gMin) gMin = perf.LORA_PERF_GW_MEASURED_CH_AV[ch];
                                }
                            }
                        }

                        yStep = 0.5;

                        gMax = gMax + xAddedPower;
                        gMin = gMin - xAddedPower;
                    }
                    else
                    {
                        // Fixed scale: 30 down to -30 dBm in 5 dB steps, which gives 12 rows.
                        yStep = 5;
                        gMax = 30;
                        gMin = -30;
                    }

                    // Truncated to whole rows, then gStepSize2 spreads the exact range evenly over
                    // them. Example: a 4.3 dB range at 0.5 gives 8 rows of 0.5375 dB each.
                    gStep = (int)((gMax - gMin) / yStep);
                    double gStepSize2 = (gMax - gMin) / gStep;

                    // Plot area is the panel minus the left and right margins and the top and
                    // bottom margins held in perf.
                    int xCanvasSize = PN_DRAW_TPOW_CHIDX.Size.Width - perf.PER_GRAPH_X - perf.PER_GRAPH_XE;
                    int yCanvasSize = PN_DRAW_TPOW_CHIDX.Size.Height - perf.PER_GRAPH_Y - perf.POW_GRAPH_YE;
                    // Pixel width of one channel column. Example: an 800-pixel canvas with 9
                    // columns gives about 88.9 pixels per column.
                    double xStepSize2 = (1.0 * xCanvasSize) / (1.0 * nPERF_PER_CH_MAX);
                    // Pixel height of one scale row. Example: a 360-pixel canvas with 12 rows
                    // gives 30 pixels per row.
                    double yStepSize2 = (1.0 * yCanvasSize) / (1.0 * gStep);

                    int graphX = perf.PER_GRAPH_X;
                    int graphY = perf.PER_GRAPH_Y;
                    // Right and bottom edges of the plot area in panel coordinates, used for grid
                    // lines and tick labels.
                    int graphXE = PN_DRAW_TPOW_CHIDX.Size.Width - perf.PER_GRAPH_XE;
                    int graphYE = PN_DRAW_TPOW_CHIDX.Size.Height - perf.POW_GRAPH_YE;

                    //rect
                    g.DrawRectangle(Pens.DimGray, graphX, graphY, xCanvasSize, yCanvasSize);

                    //draw x
                    int xs = 1;
                    
                    // One vertical grid line and at most one label per channel, each at the column
                    // centre: graphX + k·xStepSize2 + xStepSize2/2 + j.
                    for (k = 0; k < nPERF_PER_CH_MAX; k++)
                    {
                        g.DrawLine(Pens.Gainsboro,
                            (int)(graphX + (k * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                            graphY,
                            (int)(graphX + (k * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                            graphYE); //Postion, 횡선 

                        string str2 = "";
                        // The last column is labelled "RX2" only when the type text lacks "END"
                        // and contains "GATE". The continue skips the normal "CH" label for that
                        // column.
                        if (k == (nPERF_PER_CH_MAX -1) && GetText(LB_CFG_DUT_TYPE).Contains("END") == false && GetText(LB_CFG_DUT_TYPE).Contains("GATE") == true)
                        {
                            str2 = "RX2";
                            g.DrawString(str2, myfont3, Brushes.DimGray,
                            (int)(graphX + (k * xStepSize2)) + (int)(xStepSize2 / 2) - 10 + j, graphYE);
                            continue;
                        }




                        // The label branches look at CK_ED_64CH and CB_RF_CHGRP whatever the
                        // device type is.
                        if (CK_ED_64CH.Checked) //64 or 96 CH
                        {
                            xs = 2;
                            // With 10 or more columns, labels are thinned by panel width so they
                            // do not overlap. Example: 64 columns on an 800-pixel panel gives xs =
                            // 4, so CH0, CH4, CH8 and so on.
                            if (nPERF_PER_CH_MAX > 9)
                            {
                                if (PN_DRAW_TPOW_CHIDX.Size.Width > 1700) xs = 1;
                                else if (PN_DRAW_TPOW_CHIDX.Size.Width > 1000) xs = 2;
                                else if (PN_DRAW_TPOW_CHIDX.Size.Width > 500) xs = 4;
                                else xs = 8;

                                if ((int)(k % xs) == 0) { str2 = "CH" + k; }


                            }
                            else str2 = "CH" + k;
                        }
                        else if (CB_RF_CHGRP.Visible)//8 CH using Group option
                        {
                            // Eight-channel group view: labels are offset by eight times
                            // get_ch_group_index(), so a result of 2 shows CH16 to CH23.
                            str2 = "CH" + ((int)k + get_ch_group_index() * 8);
                        }
                        else // NOT 64 or 96 CH
                        {
                            // More than 24 columns uses the same width thresholds as the wide
                            // plans. Between 10 and 24 columns the thresholds drop to 600, 400 and
                            // 200 pixels.
                            if (nPERF_PER_CH_MAX > 24)
                            {
                                xs = 2;
                                if (PN_DRAW_TPOW_CHIDX.Size.Width > 1700) xs = 1;
                                else if (PN_DRAW_TPOW_CHIDX.Size.Width > 1000) xs = 2;
                                else if (PN_DRAW_TPOW_CHIDX.Size.Width > 500) xs = 4;
                                else xs = 8;

                                if ((int)(k % xs) == 0) { str2 = "CH" + k; }

                            }
                            else if (nPERF_PER_CH_MAX > 9)
                            {
                                xs = 2;
                                if (PN_DRAW_TPOW_CHIDX.Size.Width > 600) xs = 1;
                                else if (PN_DRAW_TPOW_CHIDX.Size.Width > 400) xs = 2;
                                else if (PN_DRAW_TPOW_CHIDX.Size.Width > 200) xs = 4;
                                else xs = 8;

                                if ((int)(k % xs) == 0) { str2 = "CH" + k; }


                            }
                            else str2 = "CH" + k;

                        }


                        // An empty str2 still goes through DrawString, so skipped columns simply
                        // get no visible text.
                        g.DrawString(str2, myfont3,
                            Brushes.DimGray,
                            (int)(graphX + (k * xStepSize2)) + (int)(xStepSize2 / 2) - 10 + j, graphYE);
                    }

                    //draw y
                    for (k = 0; k < gStep + 1; k++)
                    {
                        // Only interior lines are drawn because the frame rectangle already covers
                        // the top and bottom edges. gStep + 1 labels run from gMax down to gMin.
                        if (k > 0 && k < gStep)
                        {
                            g.DrawLine(Pens.Gainsboro,
                            graphX,
                            (int)(graphY + (k * yStepSize2)),
                            graphXE,
                            (int)(graphY + (k * yStepSize2)));
                        }

                        // Label for row k is gMax − k·gStepSize2 with one decimal. On the fixed
                        // scale that gives 30.0, 25.0 … -30.0.
                        string str1 = ((gMax - gStepSize2 * k).ToString("F1"));
                        g.DrawString(str1, myfont3, Brushes.DimGray, 5, (int)(graphY + (k * yStepSize2)) - 5);
                    }


                    //내용 여기서는 측정한 것을 그려줌 
                    g.DrawString("CAHNNEL INDEX", myfont3, Brushes.DimGray, (int)((graphXE - graphX) / 2), (int)(graphYE + 12));
                    // Unit caption under the dBm labels on the left edge.
                    g.DrawString("(dBm)", myfont3, Brushes.DimGray, 4, (int)(graphYE + 12));


                    // Point diameter in pixels. Each circle is shifted up and left by half of it
                    // so that it is centred on the value.
                    int gDrawPointSize = 6;

                    // Outside A-test mode the series count is set from the device type. The
                    // plotting loop below uses it at once, and the next paint's autoscale scan
                    // uses it too.
                    if (dorribex.gAtest_flag == 0)
                    {
                        if (GetText(LB_CFG_DUT_TYPE).Contains("END")) {                           
                            // End devices plot every power test item perf defines for them.
                            perf.LORA_PERF_MEASURING_POW_IDX = perf.NUM_POW_ED_TEST_ITEM;
                        }
                        else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                        {
                            perf.LORA_PERF_MEASURING_POW_IDX = 1;//ED 는 3개 했지만 여기서는 1개만;                          
                        }
                        else
                        {
                            // An unrecognised device type plots no series.
                            perf.LORA_PERF_MEASURING_POW_IDX = 0;
                        }

                        g.DrawString("TX POWER vs. CH", myfont2, Brushes.Black, (int)(PN_DRAW_TPOW_CHIDX.Size.Width / 2) - 48, 2);

                    }
                    else
                    {
                        g.DrawString("TX POWER vs. CH", myfont2, Brushes.Black, (int)(PN_DRAW_TPOW_CHIDX.Size.Width / 2) - 48, 2);
                    }

                    int gDrawFlag = 0;
                    // One pass per power test item. The y position of a value v is graphY + (gMax
                    // − v) / gStepSize2 · yStepSize2. Example: on the fixed scale with 30-pixel
                    // rows, 14 dBm lands 96 pixels below graphY.
                    for (i = 0; i < perf.LORA_PERF_MEASURING_POW_IDX; i++)
                    {
                        gDrawFlag = 0;
                        // Result titles for power items start at IDX_STT_OF_POW in the shared
                        // per-item arrays, and the same offset is used for PERF_TEST_PF_A below.
                        string gpow_name = perf.PERF_TEST_ITEM_TITLE_BACK[i + perf.IDX_STT_OF_POW];

                        if (dorribex.gAtest_flag == 1) //A-TEST 그려줌
                        {
                            // Item 0's checkbox always counts. Items 1 to 14 count only while
                            // their panel is visible, and items beyond 14 are never drawn in this
                            // mode.
                            if (i == 0 && CK_PERF_TPOW_00.Checked == true) { gDrawFlag = 1; }

                            if (PN_TX_POW_1.Visible)
                            {
                                if (i == 1 && CK_PERF_TPOW_01.Checked == true) { gDrawFlag = 1; }
                                if (i == 2 && CK_PERF_TPOW_02.Checked == true) { gDrawFlag = 1; }
                                if (i == 3 && CK_PERF_TPOW_03.Checked == true) { gDrawFlag = 1; }
                                if (i == 4 && CK_PERF_TPOW_04.Checked == true) { gDrawFlag = 1; }
                                if (i == 5 && CK_PERF_TPOW_05.Checked == true) { gDrawFlag = 1; }
                            }

                            if (PN_TX_POW_6.Visible)
                            {
                                if (i == 6 && CK_PERF_TPOW_06.Checked == true) { gDrawFlag = 1; }
                                if (i == 7 && CK_PERF_TPOW_07.Checked == true) { gDrawFlag = 1; }
                            }

                            if (PN_TX_POW_8.Visible)
                            {
                                if (i == 8 && CK_PERF_TPOW_08.Checked == true) { gDrawFlag = 1; }
                                if (i == 9 && CK_PERF_TPOW_09.Checked == true)  { gDrawFlag = 1; }
                                if (i == 10 && CK_PERF_TPOW_10.Checked == true) { gDrawFlag = 1; }
                            }

                            if (PN_TX_POW_11.Visible)
                            {
                                if (i == 11 && CK_PERF_TPOW_11.Checked == true) { gDrawFlag = 1; }
                                if (i == 12 && CK_PERF_TPOW_12.Checked == true) { gDrawFlag = 1; }
                                if (i == 13 && CK_PERF_TPOW_13.Checked == true) { gDrawFlag = 1; }
                                if (i == 14 && CK_PERF_TPOW_14.Checked == true) { gDrawFlag = 1; }
                            }

                            if (gDrawFlag == 1)
                            {
                                // Each channel with a value of at least EQUIP_MIN_POW gets a
                                // circle. A segment joins it to the previous channel only when
                                // that channel also has a valid value, so gaps break the trace.
                                for (ch = 0; ch < nPERF_PER_CH_MAX; ch++)
                                {
                                    if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                    {                                        
                                        if (perf.LORA_PERF_MEASURED_CH_AV[i, ch] >= dorribex.EQUIP_MIN_POW)
                                        {
                                            g.DrawEllipse(gMyPerPen[ch % perf.IDX_END_OF_RX2],
                                            (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) - ((int)(gDrawPointSize / 2)) + j,
                                            (float)(graphY + ((gMax - perf.LORA_PERF_MEASURED_CH_AV[i, ch]) / gStepSize2 * yStepSize2) - (gDrawPointSize / 2)),
                                            gDrawPointSize,
                                            gDrawPointSize);


                                            if (ch > 0 && perf.LORA_PERF_MEASURED_CH_AV[i, ch - 1] >= dorribex.EQUIP_MIN_POW && perf.LORA_PERF_MEASURED_CH_AV[i, ch] >= dorribex.EQUIP_MIN_POW)
                                            {
                                                g.DrawLine(gMyPerPen[ch % perf.IDX_END_OF_RX2],
                                                (int)(graphX + ((ch - 1) * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                                                graphY + (int)(((gMax - perf.LORA_PERF_MEASURED_CH_AV[i, ch - 1]) / gStepSize2 * yStepSize2)),
                                                (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                                                graphY + (int)(((gMax - perf.LORA_PERF_MEASURED_CH_AV[i, ch]) / gStepSize2 * yStepSize2)));
                                            }
                                        }
                                    }
                                    else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                    {
                                        // Gateway data is one row indexed by channel alone, so the
                                        // item index i is not used for the value.
                                        if (perf.LORA_PERF_GW_MEASURED_CH_AV[ch] >= dorribex.EQUIP_MIN_POW)
                                        {
                                            g.DrawEllipse(gMyPerPen[ch % perf.IDX_END_OF_RX2],
                                            (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) - ((int)(gDrawPointSize / 2)) + j,
                                            (float)(graphY + ((gMax - perf.LORA_PERF_GW_MEASURED_CH_AV[ch]) / gStepSize2 * yStepSize2) - (gDrawPointSize / 2)),
                                            gDrawPointSize,
                                            gDrawPointSize);

                                            if (ch > 0 && perf.LORA_PERF_GW_MEASURED_CH_AV[ch - 1] >= dorribex.EQUIP_MIN_POW && perf.LORA_PERF_GW_MEASURED_CH_AV[ch] >= dorribex.EQUIP_MIN_POW)
                                            {
                                                g.DrawLine(gMyPerPen[ch % perf.IDX_END_OF_RX2],
                                                (int)(graphX + ((ch - 1) * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                                                graphY + (int)(((gMax - perf.LORA_PERF_GW_MEASURED_CH_AV[ch - 1]) / gStepSize2 * yStepSize2)),
                                                (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                                                graphY + (int)(((gMax - perf.LORA_PERF_GW_MEASURED_CH_AV[ch]) / gStepSize2 * yStepSize2)));
                                            }
                                        }
                                    }                                   
                                }
                            }
                        }
                        else//FCT(양산공정)
                        {
                            // Production mode has no checkboxes: an end-device series is drawn
                            // only when its PERF_TEST_PF_A entry is nonzero.
                            for (ch = 0; ch < nPERF_PER_CH_MAX; ch++)
                            {
                                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                                {
                                    if (ch == 0 && perf.PERF_TEST_PF_A[i + perf.IDX_STT_OF_POW] != 0)//fail 이면 순서 명칭 안 뿌림 
                                    {
                                        // The "P" + i tag sits 17 pixels left of channel 0 at that
                                        // channel's value height. It is drawn even when that value
                                        // is below EQUIP_MIN_POW.
                                        g.DrawString("P" + i, myfont1, gMyPerBrush[ch % perf.IDX_END_OF_RX2],
                                            (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) - 17 + j,
                                            (float)(graphY + ((gMax - perf.LORA_PERF_MEASURED_CH_AV[i, ch]) / gStepSize2 * yStepSize2) - 5));
                                    }

                                    if (perf.LORA_PERF_MEASURED_CH_AV[i, ch] >= dorribex.EQUIP_MIN_POW && perf.PERF_TEST_PF_A[i + perf.IDX_STT_OF_POW] != 0)
                                    {
                                        g.DrawEllipse(gMyPerPen[ch % perf.IDX_END_OF_RX2],
                                        (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) - ((int)(gDrawPointSize / 2)) + j,
                                        (float)(graphY + ((gMax - perf.LORA_PERF_MEASURED_CH_AV[i, ch]) / gStepSize2 * yStepSize2) - (gDrawPointSize / 2)),
                                        gDrawPointSize,
                                        gDrawPointSize);

                                        if (ch > 0 && perf.LORA_PERF_MEASURED_CH_AV[i, ch - 1] >= dorribex.EQUIP_MIN_POW && perf.LORA_PERF_MEASURED_CH_AV[i, ch] >= dorribex.EQUIP_MIN_POW)
                                        {
                                            g.DrawLine(gMyPerPen[ch % perf.IDX_END_OF_RX2],
                                            (int)(graphX + ((ch - 1) * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                                            graphY + (int)(((gMax - perf.LORA_PERF_MEASURED_CH_AV[i, ch - 1]) / gStepSize2 * yStepSize2)),
                                            (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                                            graphY + (int)(((gMax - perf.LORA_PERF_MEASURED_CH_AV[i, ch]) / gStepSize2 * yStepSize2)));
                                        }
                                    }

                                }
                                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                                {
                                    // Gateway series are all gated by the same single entry,
                                    // PERF_GW_TEST_RESULT[NUM_GW_PER_TEST_ITEM], whatever i is.
                                    if (ch == 0 && perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM] != 0)//fail 이면 순서 명칭 안 뿌림 
                                    {
                                        g.DrawString("P" + i, myfont1, gMyPerBrush[ch % perf.IDX_END_OF_RX2],
                                            (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) - 17 + j,
                                            (float)(graphY + ((gMax - perf.LORA_PERF_GW_MEASURED_CH_AV[ch]) / gStepSize2 * yStepSize2) - 5));
                                    }

                                    if (perf.LORA_PERF_GW_MEASURED_CH_AV[ch] >= dorribex.EQUIP_MIN_POW && perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM] != 0)
                                    {
                                        g.DrawEllipse(gMyPerPen[ch % perf.IDX_END_OF_RX2],
                                        (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) - ((int)(gDrawPointSize / 2)) + j,
                                        (float)(graphY + ((gMax - perf.LORA_PERF_GW_MEASURED_CH_AV[ch]) / gStepSize2 * yStepSize2) - (gDrawPointSize / 2)),
                                        gDrawPointSize,
                                        gDrawPointSize);

                                        if (ch > 0 && perf.LORA_PERF_GW_MEASURED_CH_AV[ch - 1] >= dorribex.EQUIP_MIN_POW && perf.LORA_PERF_GW_MEASURED_CH_AV[ch] >= dorribex.EQUIP_MIN_POW)
                                        {
                                            g.DrawLine(gMyPerPen[ch % perf.IDX_END_OF_RX2],
                                            (int)(graphX + ((ch - 1) * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                                            graphY + (int)(((gMax - perf.LORA_PERF_GW_MEASURED_CH_AV[ch - 1]) / gStepSize2 * yStepSize2)),
                                            (int)(graphX + (ch * xStepSize2)) + (int)(xStepSize2 / 2) + j,
                                            graphY + (int)(((gMax - perf.LORA_PERF_GW_MEASURED_CH_AV[ch]) / gStepSize2 * yStepSize2)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any drawing failure is logged with its full text, and the frame is left
                    // partly drawn.
                    myDebug_msg("CHPOW err" + ex.ToString());
                }
            }
            // Cleared outside the try and the DutName test, so both the skipped and the failed
            // paths release the guard.
            myfont1.Dispose();
            myfont2.Dispose();
            myfont3.Dispose();
            gPaint_flag_PN_DRAW_TPOW_CHIDX = false;
        }

        //각 지역별 , Tx Power 시험 아이템 개수를 할당하여 준다 (2020.03.19)
        private void set_num_perf_txpow_test_ato_region(string Region)
        {
            // Reads the region from LB_CFG_REGION, tested in this order. "EU_8" and "EU_4" are
            // told apart by the character after "EU_". A text matching none of the codes leaves
            // gNum_Perf_TxPow_Test unchanged.
            if (GetText(LB_CFG_REGION).Contains("EU_8"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_EU_868;
            }
            else if (GetText(LB_CFG_REGION).Contains("EU_4"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_EU_433;
            }
            else if (GetText(LB_CFG_REGION).Contains("US"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_US_915;
            }
            else if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_AU_915;
            }
            else if (GetText(LB_CFG_REGION).Contains("CN"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_CN_470;
            }
            else if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_KR_920;
            }
            else if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_AS_926;
            }
            else if (GetText(LB_CFG_REGION).Contains("IN"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_IN_865;
            }
            else if (GetText(LB_CFG_REGION).Contains("RU"))
            {
                perf.gNum_Perf_TxPow_Test = perf.NUM_POW_TEST_RU_864;
            }
        }
    }
}
