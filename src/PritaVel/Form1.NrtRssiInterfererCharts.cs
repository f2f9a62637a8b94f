/*
 * Draws receiver test charts onto a panel's Graphics and handles form events that keep related
 * settings consistent. Each chart lays out a grid inside the panel margins, draws axis labels and
 * limit or spec lines, then plots one polyline per checked frequency and spreading-factor pair,
 * with a marker shape chosen by the frequency index (circle, rectangle, cross, triangle). The
 * legend boxes use the same shape per frequency and the same gMyPen entry per SF index, so chart
 * and legend match. Chart methods overwrite the Width of the shared gMyPen pens on every call, so
 * the thick setting carries over to later users of those pens. The event handlers copy path-loss
 * values between controls, limit hex payload text lengths, reduce channel masks to one bit for
 * some data rates, and refresh channel frequency labels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Linq;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PritaVel
{
	public partial class Form1 : Form
	{
//=============== draw_gwt_nrt_rssi_ch_err_result ====================

		private void draw_gwt_nrt_rssi_ch_err_result(
			Panel PN,
			Graphics g,
			double[,,,] RSSI_TEST_RESULT,
			bool[] sf_check,
			bool[] freq_check,
			bool show_legend,
			bool show_dot,
			bool thick,
			string title_str,
			double StopPow				// region-dependent
		) {
			// Anti-aliasing stays set on g after this method returns, so later drawing on the same
			// Graphics is smoothed too.
			g.SmoothingMode = SmoothingMode.AntiAlias;

			float margin_left = XB_MARGIN_INIT;
			float margin_bot = YB_MARGIN_INIT;
			float margin_right = XF_MARGIN_INIT;
			float margin_top = YF_MARGIN_INIT;

			// Becomes the Width of each gMyPen entry before its series is drawn.
			float myPenThickness = thick ? 2.0F : 1.0F;

			// Number of 10 dB grid columns from -140 dBm up to StopPow, truncated to an integer;
			// StopPow -110 gives 3 columns, and -105 gives 3.5, which is cut to 3.
			float ChartHorizTotalVal = (int)((StopPow + 140.0) / 10);               // -140 dBm (최소 피워) 부터 -110 dBm(최대 피워)
			// Eight rows; with YZoomRatio of 5 dB per row, the Y axis spans 40 dB, labelled +20 at
			// the top down to -20 at the bottom.
			float ChartVerticalTotalVal = 8;                                    // 간격은 10 dB 마다

			int ii = 0;

			// Plot area is the panel minus the four margins; YzeroPos is the top edge on screen
			// and Ylimit the bottom edge, because screen Y grows downward.
			float ChartWidth = PN.Size.Width - margin_left - margin_right;
			float ChartHeight = PN.Size.Height - margin_bot - margin_top;
			float XzeroPos = margin_left;                               // X left start point
			float YzeroPos = margin_bot;                                // Y bot start point
			float Xlimit = PN.Size.Width - margin_right;                // X right end point
			float Ylimit = PN.Size.Height - margin_top;                 // Y top end point
			// Pixels per grid column and per grid row; for example a 300 px wide plot with 3
			// columns gives XZeroOne = 100.
			float XZeroOne = (Xlimit - XzeroPos) / ChartHorizTotalVal;
			float YZeroOne = (Ylimit - YzeroPos) / ChartVerticalTotalVal;

			// Each column is split into 10 steps, so one result index is 1 dB of signal level and
			// XMZeroOne is the number of pixels per dB.
			float XZoomRatio = 10.0f; // -140 부터 1 dB 단위 (195-> -140 dBm);
			float YZoomRatio = 5.0F;

			// Sub-step pixel sizes used to place data points; with XZeroOne 100 and YZeroOne 40, a
			// point moves 10 px per dB on X and 8 px per dB of error on Y.
			float XMZeroOne = XZeroOne / XZoomRatio;
			float YMZeroOne = YZeroOne / YZoomRatio;

			int gap = 1;

			// Fills the 24 px header strip with myBr before the title text is drawn over it.
			g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24);

			string header_str = "SIGNAL LEVEL (dBm)";

			g.DrawString("RSSI CH ERROR", myChartTitleStyle, Brushes.Black, 21, 3);
			g.DrawRectangle(Pens.LightGray, XzeroPos, YzeroPos, ChartWidth, ChartHeight);
			// Vertical lines are drawn only for ii below the column count, because the right
			// border already comes from DrawRectangle.
			for ( ii = 0; ii < ChartHorizTotalVal + 1; ii++ ) {
				if ( ii < ChartHorizTotalVal ) {
					g.DrawLine(Pens.LightGray, XzeroPos + ii * XZeroOne, YzeroPos, XzeroPos + ii * XZeroOne, Ylimit);
				}
			}
			// Horizontal lines run from top to bottom, both edges included.
			for ( ii = 0; ii < ChartVerticalTotalVal + 1; ii++ ) {
				g.DrawLine(Pens.LightGray, XzeroPos, YzeroPos + ii * YZeroOne, Xlimit, YzeroPos + ii * YZeroOne);
			}

			// draw Lligh-limit line
			int ii_from;
			// jj_last and jj_last_y use 1000 to mean that there is no previous point, so the next
			// point starts a new segment instead of joining the old one.
			int jj_from = 0;
			int jj_to = 0;
			double cur_val = (double)1000;
			int jj_last = 1000;
			int jj_last_y = 1000;
			// Value printed on the top Y label; each lower row label is 5 dB less.
			double ii_cur_dbm_offset = 20;
			// Width in pixels of one frequency column in the small legend; it matches l_width
			// there.
			int cur_ch = 80;

			// Upper and lower bounds named by _maskManager.cnameERSS are drawn with the same
			// origin and per-dB scale as the data, so they line up with the plotted points.
			DrawLimitLine(g, -140.0f,
				XzeroPos, Xlimit, XMZeroOne, YzeroPos, Ylimit, YMZeroOne,
				_maskManager.cnameERSS, "upper");
			DrawLimitLine(g, -140.0f,
				XzeroPos, Xlimit, XMZeroOne, YzeroPos, Ylimit, YMZeroOne,
				_maskManager.cnameERSS, "lower");

			// ii_from becomes 1 plus the number of checked frequencies; with 3 checked it is 4,
			// and the legend x of Xlimit - 4*80 + 80 = Xlimit - 240 makes three 80 px columns end
			// at the right edge.
			ii_from = gap;
			for ( ii = 0; ii < perf.GW_AUTO_NUM_FREQ; ii++ ) {												// F1. F2. F3. F4
				ii_from += freq_check[ii] == true ? 1 : 0;
			}

			if ( show_legend ) {
				draw_gwt_nrt_gen_legend_box_small(g, (int)Xlimit - ii_from * cur_ch + cur_ch, (int)YzeroPos + 10, sf_check, freq_check, show_dot, thick);
			}

			// Loops over frequency, then SF, then power step; RSSI_TEST_RESULT index 0 of the last
			// dimension is a valid flag and perf.RSSI_CH_ERR_POS holds the measured error.
			for ( ii = 0; ii < perf.GW_AUTO_NUM_FREQ; ii++ ) {
				if ( freq_check[ii] == true ) {
					/* 각각의 주파수에 대해.. */
					for (jj_from = 0; jj_from < perf.GW_AUTO_NUM_SF; jj_from++ ) {
						if ( sf_check[jj_from] == true ) {
							gMyPen[jj_from].Width = myPenThickness;
							jj_last = 1000;
							jj_last_y = 1000;
							// Walks every 1 dB step including the end point; 3 columns give 31
							// steps, indices 0 to 30.
							for ( jj_to = 0; jj_to < ChartHorizTotalVal * 10 + 1; jj_to++ ) {							// -140 ~ -110
								// Steps whose flag is not 1 are skipped without touching jj_last,
								// so the line bridges over them to the next valid step.
								if ( RSSI_TEST_RESULT[ii, jj_from, jj_to, 0] == 1 ) {
									cur_val = RSSI_TEST_RESULT[ii, jj_from, jj_to, perf.RSSI_CH_ERR_POS]; // jj_from : SF,  jj_to : 각 피워 레벨
									// A value of 1000 or more breaks the polyline: the previous
									// point is cleared so the next valid value starts fresh.
									if ( cur_val < (double)1000 ) {
										int x_pt = (int)(XzeroPos + jj_to * XMZeroOne);
										// Zero error sits on the vertical middle of the plot and
										// positive error goes up; with YMZeroOne 8, an error of 5
										// dB lands 40 px above the middle.
										int y_pt = (int)((Ylimit + YzeroPos) / 2 - cur_val * YMZeroOne);
										if ( show_dot ) {
											// Marker shape follows the frequency index; each draw
											// is wrapped in try/catch, so a failing call skips
											// only that marker and the chart continues.
											if ( ii == 0 && cur_val < 1000 ) {
												try {
													draw_circ_dot(g, gMyPen[jj_from], x_pt, y_pt, perf.BX_SIZE);
												} catch ( Exception ) { }
											}
											if ( ii == 1 && cur_val < 1000 ) {
												try {
													draw_rect_dot(g, gMyPen[jj_from], x_pt, y_pt, perf.BX_SIZE);
												} catch ( Exception ) { }
											}
											if ( ii == 2 && cur_val < 1000 ) {
												try {
													draw_cros_dot(g, gMyPen[jj_from], x_pt, y_pt, perf.BX_SIZE);
												} catch ( Exception ) { }
											}
											if ( ii == 3 && cur_val < 1000 ) {
												try {
													draw_tria_dot(g, gMyPen[jj_from], x_pt, y_pt, perf.BX_SIZE);
												} catch ( Exception ) { }
											}
										}
										// A segment joins to the previous valid point only when
										// this is not the first power step and a previous point is
										// recorded.
										if ( jj_to > 0 && jj_last != 1000 ) {
											try {
												g.DrawLine(gMyPen[jj_from], (float)jj_last, (float)jj_last_y, (float)x_pt, (float)y_pt);
											} catch ( Exception ) { }
										}
										jj_last = x_pt;
										jj_last_y = y_pt;
									} else {
										jj_last = 1000;
										jj_last_y = 1000;
									}
								}
							}
						}
					}
				}
			}

			// Paints Ivory from the plot bottom to the panel bottom, covering any segments drawn
			// below the grid; the X labels are drawn afterwards so they stay visible.
			g.FillRectangle(Brushes.Ivory, 1, (float)Ylimit, (float)PN.Width, (float)(PN.Height - Ylimit - 1)); // 그리드 윤곽선 넘어간 부분 지우기..

			// Rough centring: half the string length is subtracted in pixels, with integer
			// division.
			g.DrawString(header_str, myChartFontStyle, Brushes.DimGray, (Xlimit - XzeroPos) / 2 - header_str.Length / 2, Ylimit + 14);
			g.DrawString(title_str, myChartFontStyle, Brushes.Black, XzeroPos + perf.RSLT_PN_SCRIPT_POS_X, perf.RSLT_PN_SCRIPT_POS_Y);
			for ( ii = 0; ii < ChartHorizTotalVal + 1; ii++ ) {
				// X labels run from -140 in 10 dB steps, one per grid line including the right
				// edge; ii is never negative, so the shift is always -7.
				g.DrawString((-140.0f + ii * 10).ToString(), myChartFontStyle, Brushes.DimGray, XzeroPos + ii * XZeroOne + (ii >= 0 ? -7 : -10), Ylimit + 2);
			}

			// The label x shift depends on the text length so the labels line up against the axis;
			// "-20" (3 chars) goes 19 px left, "5" (1 char) goes 7 px left.
			for ( ii = 0; ii < ChartVerticalTotalVal+ 1; ii++ ) {
				if ( ((double)ii_cur_dbm_offset - ii * (double)YZoomRatio).ToString("F0").Length == 4 ) {
					g.DrawString(((double)ii_cur_dbm_offset - ii * (double)YZoomRatio).ToString("F0"), myChartFontStyle, Brushes.DimGray, XzeroPos - 25, YzeroPos - 7 + ii * YZeroOne);
				} else if ( ((double)ii_cur_dbm_offset - ii * (double)YZoomRatio).ToString("F0").Length == 3 ) {
					g.DrawString(((double)ii_cur_dbm_offset - ii * (double)YZoomRatio).ToString("F0"), myChartFontStyle, Brushes.DimGray, XzeroPos - 19, YzeroPos - 7 + ii * YZeroOne);
				} else if ( ((double)ii_cur_dbm_offset - ii * (double)YZoomRatio).ToString("F0").Length == 2 ) {
					g.DrawString(((double)ii_cur_dbm_offset - ii * (double)YZoomRatio).ToString("F0"), myChartFontStyle, Brushes.DimGray, XzeroPos - 13, YzeroPos - 7 + ii * YZeroOne);
				} else if ( ((double)ii_cur_dbm_offset - ii * (double)YZoomRatio).ToString("F0").Length == 1 ) {
					g.DrawString(((double)ii_cur_dbm_offset - ii * (double)YZoomRatio).ToString("F0"), myChartFontStyle, Brushes.DimGray, XzeroPos - 7, YzeroPos - 7 + ii * YZeroOne);
				}
			}
		}

		/* circle dot indicator */
		private void draw_circ_dot(Graphics g, Pen mypen, int x, int y, int size) {
			// Centres a size-square box on (x, y); with integer division an odd size such as 7
			// spans x-3 to x+4.
			g.DrawEllipse(mypen, x - size / 2, y - size / 2, size, size);
		}

		/* rect dot indicator */
		private void draw_rect_dot(Graphics g, Pen mypen, int x, int y, int size) {
			g.DrawRectangle(mypen, x - size / 2, y - size / 2, size, size);
		}

		/* cross dot indicator */
		private void draw_cros_dot(Graphics g, Pen mypen, int x, int y, int size) {
			// Two diagonals of the same centred box form an X.
			g.DrawLine(mypen, x - size / 2, y - size / 2, x + size / 2, y + size / 2);
			g.DrawLine(mypen, x - size / 2, y + size / 2, x + size / 2, y - size / 2);
		}

		/* triangle dot indicator */
		private void draw_tria_dot(Graphics g, Pen mypen, int x, int y, int size) {
			// Apex at top centre, base along the bottom of the box, so the triangle points up.
			g.DrawLine(mypen, x, y - size / 2, x - size / 2, y + size / 2);
			g.DrawLine(mypen, x, y - size / 2, x + size / 2, y + size / 2);
			g.DrawLine(mypen, x - size / 2, y + size / 2, x + size / 2, y + size / 2);

		}


//=============== get_gw_sf_str_txtbl ====================

		private string get_gw_sf_str_txtbl(int sf_idx, string region) {
			// Region matching uses Contains, so any region string with "US" or "AU" in it takes
			// this branch; only indices 0 to 6 have labels here.
			if ( region.Contains("US") || region.Contains("AU") ) {
				// Indices 0 to 5 map to SF7 to SF12; index 2 gives "SF9BW500" here and "SF9BW125"
				// in the other branch.
				if ( sf_idx < 6 ) {															// SF7~SF12,  bw500khz
					return "SF" + (sf_idx + 7).ToString() + "BW500";
				} else if ( sf_idx == 6 ) {													// sf8, bw500 khz
					return "SF8BW500";
				} else {
					// Unknown indices return an empty label rather than throwing.
					return "";
				}
			} else {
				// Other regions add two more labels: index 7 for SF7 at 250 kHz and index 8 for
				// FSK at 50 kbps.
				if ( sf_idx < 6 ) {															// SF7~SF12,  bw125khz
					return "SF" + (sf_idx + 7).ToString() + "BW125";
				} else if ( sf_idx == 6 ) {													// sf8, bw500 khz
					return "SF8BW500";
				} else if ( sf_idx == 7 ) {													// sf7, bw250 khz
					return "SF7BW250";
				} else if ( sf_idx == 8 ) {													// fsk, bit 50kbps
					return "FSK50";
				} else {
					return "";
				}
			}
		}
		

//=============== draw_gwt_nrt_gen_legend_box_big ====================

		private void draw_gwt_nrt_gen_legend_box_big(Graphics g,  int x_stop, int y_stop, bool[] sf_check, bool[] freq_check, bool show_dot, bool thick) {
			// Legend with every checked frequency stacked in one column; each checked SF adds a 14
			// px row per frequency group, and groups are separated by 5 px.
			int l_width = 95;																// legend box width
			int l_height = 0;																// legend box height
			int unit_h = 14;																// sample height
			int rel_pad = 20;																// relative pad length
			int num_ch_to_draw = 0;
			int tmp_h_offset = 5;
			float myPenThickness = thick ? 2.0F : 1.0F;
			// Counts checked frequencies, which sets the number of groups and so the box height.
			for ( int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++ ) {
				if ( freq_check[i] ) { num_ch_to_draw += 1; }
			}
			for ( int i = 0; i < perf.GW_AUTO_NUM_SF; i++ ) {
				if ( sf_check[i] ) {
					l_height += unit_h;
				}
			}
			l_height = l_height > 0 ? l_height : 0;
			/* 하나라도 선택된 경우.. */
			if ( l_height > 0 && l_width > 0 ) {
				/* 사각형을 그립니다. */
				int l_x_start = x_stop - l_width - 10;
				int l_y_start = y_stop - l_height - 10;
				// Box height is one group's height times the group count plus 5 px per gap; 2 SFs
				// and 2 frequencies give 28*2 + 5 = 61 px.
				g.FillRectangle(Brushes.White, l_x_start, l_y_start, l_width, l_height * num_ch_to_draw + tmp_h_offset * (num_ch_to_draw - 1));
				g.DrawRectangle(Pens.LightGray, l_x_start, l_y_start, l_width, l_height * num_ch_to_draw + tmp_h_offset * (num_ch_to_draw - 1));
				int l_y_offset = 0;
				int l_mySF;
				int l_myF;
				int l_start_x1, l_stop_x1;
				int l_start_y, l_stop_y;
				int l_mys_width = 20;
				// tmp_h_offset is reused: it restarts at 0 and grows by 5 for each drawn group,
				// matching the gaps counted in the box height.
				tmp_h_offset = 0;	// offset for new freq channel
				// l_y_offset is not reset between frequencies, so rows keep counting down through
				// all groups.
				for ( l_myF = 0; l_myF < perf.GW_AUTO_NUM_FREQ; l_myF++ ) {
					if ( freq_check[l_myF] ) {
						for ( l_mySF = 0; l_mySF < perf.GW_AUTO_NUM_SF; l_mySF++ ) {
							gMyPen[l_mySF].Width = myPenThickness;
							/* 라인의 시작과 종료점.. */
							l_start_x1 = l_x_start + l_width / 2 + l_mys_width;
							l_start_y = l_y_start + unit_h /2 + unit_h * l_y_offset + tmp_h_offset;
							l_stop_x1 = l_x_start + l_width / 2 + rel_pad + l_mys_width;
							l_stop_y = l_y_start + unit_h / 2 + unit_h * l_y_offset + tmp_h_offset;
							if ( l_myF == 0 ) {
								if ( sf_check[l_mySF] == true ) {
									g.DrawLine(gMyPen[l_mySF], l_start_x1, l_start_y, l_stop_x1, l_stop_y);
									if ( show_dot == true ) {
										draw_circ_dot(g, gMyPen[l_mySF], l_start_x1, l_start_y, perf.BX_SIZE);
										draw_circ_dot(g, gMyPen[l_mySF], l_stop_x1, l_stop_y, perf.BX_SIZE);
									}
									// The label is raised 5 px so its text is roughly centred on
									// the sample line.
									g.DrawString("F1_" + get_gw_sf_str(l_mySF), myChartFontStyle, gMyBrush[MYCOLOR_BLACK_IDX], l_x_start, l_y_start + unit_h / 2 + unit_h * l_y_offset - 5 + tmp_h_offset);
									l_y_offset += 1;
								}
							}
							if ( l_myF == 1 ) {
								if ( sf_check[l_mySF] == true ) {
									g.DrawLine(gMyPen[l_mySF], l_start_x1, l_start_y, l_stop_x1, l_stop_y);
									if ( show_dot == true ) {
										draw_rect_dot(g, gMyPen[l_mySF], l_start_x1, l_start_y, perf.BX_SIZE);
										draw_rect_dot(g, gMyPen[l_mySF], l_stop_x1, l_stop_y, perf.BX_SIZE);
									}
									g.DrawString("F2_" + get_gw_sf_str(l_mySF), myChartFontStyle, gMyBrush[MYCOLOR_BLACK_IDX], l_x_start, l_y_start + unit_h / 2 + unit_h * l_y_offset - 5 + tmp_h_offset);
									l_y_offset += 1;
								}
							}
							if ( l_myF == 2 ) {
								if ( sf_check[l_mySF] == true ) {
									g.DrawLine(gMyPen[l_mySF], l_start_x1, l_start_y, l_stop_x1, l_stop_y);
									if ( show_dot == true ) {
										draw_cros_dot(g, gMyPen[l_mySF], l_start_x1, l_start_y, perf.BX_SIZE);
										draw_cros_dot(g, gMyPen[l_mySF], l_stop_x1, l_stop_y, perf.BX_SIZE);
									}
									g.DrawString("F3_" + get_gw_sf_str(l_mySF), myChartFontStyle, gMyBrush[MYCOLOR_BLACK_IDX], l_x_start, l_y_start + unit_h / 2 + unit_h * l_y_offset - 5 + tmp_h_offset);
									l_y_offset += 1;
								}
							}
							if ( l_myF == 3 ) {
								if ( sf_check[l_mySF] == true ) {
									g.DrawLine(gMyPen[l_mySF], l_start_x1, l_start_y, l_stop_x1, l_stop_y);
									if ( show_dot == true ) {
										draw_tria_dot(g, gMyPen[l_mySF], l_start_x1, l_start_y, perf.BX_SIZE);
										draw_tria_dot(g, gMyPen[l_mySF], l_stop_x1, l_stop_y, perf.BX_SIZE);
									}
									g.DrawString("F4_" + get_gw_sf_str(l_mySF), myChartFontStyle, gMyBrush[MYCOLOR_BLACK_IDX], l_x_start, l_y_start + unit_h / 2 + unit_h * l_y_offset - 5 + tmp_h_offset);
									l_y_offset += 1;
								}
							}
						}
						// Only frequencies that were drawn add the 5 px gap, so unchecked ones
						// leave no empty space.
						tmp_h_offset += 5;			// offset for new freq channel
					}
				}
			}
		}


//=============== draw_gwt_nrt_gen_legend_box_small ====================

		private void draw_gwt_nrt_gen_legend_box_small(Graphics g, int l_x_start, int l_y_start, bool[] sf_check, bool[] freq_check, bool show_dot, bool thick) {
			// Legend with one 80 px column per checked frequency side by side; l_x_start and
			// l_y_start are its top-left corner and each checked SF adds a 10 px row.
			int l_width = 80;																// legend box width
			int l_height = 0;																// legend box height
			int unit_h = 10;																// sample height
			int rel_pad = 10;																// relative pad length
			int num_ch_to_draw = 0;
			int tmp_h_offset = 3;
			float myPenThickness = thick ? 2.0F : 1.0F;
			for ( int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++ ) {
				if ( freq_check[i] ) { num_ch_to_draw += 1; }
			}
			for ( int i = 0; i < perf.GW_AUTO_NUM_SF; i++ ) {
				if ( sf_check[i] ) {
					l_height += unit_h;
				}
			}
			l_height = l_height > 0 ? l_height : 0;
			/* 하나라도 선택된 경우.. */
			if ( l_height > 0 && l_width > 0 ) {
				/* 사각형을 그립니다. */
				g.FillRectangle(Brushes.White, l_x_start, l_y_start, l_width * num_ch_to_draw, l_height + 5);
				g.DrawRectangle(Pens.LightGray, l_x_start, l_y_start, l_width * num_ch_to_draw, l_height + 5);
				int l_y_offset = 0;
				int l_mySF;
				int l_myF;
				int l_start_x1, l_stop_x1;
				int l_start_y, l_stop_y;
				int l_mys_width = 15;
				int l_myFreq = 0;
				// From here 7 px is both the top inset of the first row and an extra horizontal
				// shift of the sample line.
				tmp_h_offset = 7;
				for ( l_myF = 0; l_myF < perf.GW_AUTO_NUM_FREQ; l_myF++ ) {
					// Rows restart at the top for each frequency column.
					l_y_offset = 0;
					if ( freq_check[l_myF] ) {
						for ( l_mySF = 0; l_mySF < perf.GW_AUTO_NUM_SF; l_mySF++ ) {
							gMyPen[l_mySF].Width = myPenThickness;
							/* 라인의 시작과 종료점.. */
							if ( l_myF == 0 ) {
								if ( sf_check[l_mySF] == true ) {
									// Sample line x works out to start + 64 + 80*column and runs
									// 10 px; column 1 draws from start+144 to start+154.
									l_start_x1 = l_x_start + l_width / 2 + l_mys_width + l_width * l_myFreq + tmp_h_offset + 2;
									l_start_y = l_y_start + unit_h * l_y_offset + tmp_h_offset;
									l_stop_x1 = l_x_start + l_width / 2 + l_mys_width + rel_pad + l_width * l_myFreq + tmp_h_offset + 2;
									l_stop_y = l_y_start + unit_h * l_y_offset + tmp_h_offset;
									g.DrawLine(gMyPen[l_mySF], l_start_x1, l_start_y, l_stop_x1, l_stop_y);
									if ( show_dot == true ) {
										// Marker corners are offset by perf.BX_SIZE2 from the line
										// ends.
										g.DrawEllipse(gMyPen[l_mySF], l_start_x1 - perf.BX_SIZE2, l_start_y - perf.BX_SIZE2, perf.BX_SIZE, perf.BX_SIZE);
									}
									if ( show_dot == true ) {
										g.DrawEllipse(gMyPen[l_mySF], l_stop_x1 - perf.BX_SIZE2, l_stop_y - perf.BX_SIZE2, perf.BX_SIZE, perf.BX_SIZE);
									}
									// Label sits 2 px inside the column's left edge and 4 px above
									// the row line.
									g.DrawString("F1_" + get_gw_sf_str(l_mySF), myChartFontStyleSmall, gMyBrush[MYCOLOR_BLACK_IDX], l_x_start + l_myFreq * l_width + 2, l_start_y - 4);
									l_y_offset += 1;
								}
							}
							if ( l_myF == 1 ) {
								if ( sf_check[l_mySF] == true ) {
									l_start_x1 = l_x_start + l_width / 2 + l_mys_width + l_width * l_myFreq + tmp_h_offset + 2;
									l_start_y = l_y_start + unit_h * l_y_offset + tmp_h_offset;
									l_stop_x1 = l_x_start + l_width / 2 + l_mys_width + rel_pad + l_width * l_myFreq + tmp_h_offset + 2;
									l_stop_y = l_y_start + unit_h * l_y_offset + tmp_h_offset;
									g.DrawLine(gMyPen[l_mySF], l_start_x1, l_start_y, l_stop_x1, l_stop_y);
									if ( show_dot == true ) {
										g.DrawRectangle(gMyPen[l_mySF], l_start_x1 - perf.BX_SIZE2, l_start_y - perf.BX_SIZE2, perf.BX_SIZE, perf.BX_SIZE);
									}
									if ( show_dot == true ) {
										g.DrawRectangle(gMyPen[l_mySF], l_stop_x1 - perf.BX_SIZE2, l_stop_y - perf.BX_SIZE2, perf.BX_SIZE, perf.BX_SIZE);
									}
									g.DrawString("F2_" + get_gw_sf_str(l_mySF), myChartFontStyleSmall, gMyBrush[MYCOLOR_BLACK_IDX], l_x_start + l_myFreq * l_width + 2, l_start_y - 4);
									l_y_offset += 1;
								}
							}
							if ( l_myF == 2 ) {
								if ( sf_check[l_mySF] == true ) {
									l_start_x1 = l_x_start + l_width / 2 + l_mys_width + l_width * l_myFreq + tmp_h_offset + 2;
									l_start_y = l_y_start + unit_h * l_y_offset + tmp_h_offset;
									l_stop_x1 = l_x_start + l_width / 2 + l_mys_width + rel_pad + l_width * l_myFreq + tmp_h_offset + 2;
									l_stop_y = l_y_start + unit_h * l_y_offset + tmp_h_offset;
									g.DrawLine(gMyPen[l_mySF], l_start_x1, l_start_y, l_stop_x1, l_stop_y);
									if ( show_dot == true ) {
										draw_cros_dot(g, gMyPen[l_mySF], l_start_x1, l_start_y, perf.BX_SIZE);
									}
									if ( show_dot == true ) {
										draw_cros_dot(g, gMyPen[l_mySF], l_stop_x1, l_stop_y, perf.BX_SIZE);
									}
									g.DrawString("F3_" + get_gw_sf_str(l_mySF), myChartFontStyleSmall, gMyBrush[MYCOLOR_BLACK_IDX], l_x_start + l_myFreq * l_width + 2, l_start_y - 4);
									l_y_offset += 1;
								}
							}
							if ( l_myF == 3 ) {
								if ( sf_check[l_mySF] == true ) {
									l_start_x1 = l_x_start + l_width / 2 + l_mys_width + l_width * l_myFreq + tmp_h_offset + 2;
									l_start_y = l_y_start + unit_h * l_y_offset + tmp_h_offset;
									l_stop_x1 = l_x_start + l_width / 2 + l_mys_width + rel_pad + l_width * l_myFreq + tmp_h_offset + 2;
									l_stop_y = l_y_start + unit_h * l_y_offset + tmp_h_offset;
									g.DrawLine(gMyPen[l_mySF], l_start_x1, l_start_y, l_stop_x1, l_stop_y);
									if ( show_dot == true ) {
										draw_tria_dot(g, gMyPen[l_mySF], l_start_x1, l_start_y, perf.BX_SIZE);
									}
									if ( show_dot == true ) {
										draw_tria_dot(g, gMyPen[l_mySF], l_stop_x1, l_stop_y, perf.BX_SIZE);
									}
									g.DrawString("F4_" + get_gw_sf_str(l_mySF), myChartFontStyleSmall, gMyBrush[MYCOLOR_BLACK_IDX], l_x_start + l_myFreq * l_width + 2, l_start_y - 4);
									l_y_offset += 1;
								}
							}
						}
						// Only drawn frequencies advance the column index, so the columns pack
						// without gaps.
						l_myFreq += 1;
					}
				}
			}
		}

//=============== draw_gwt_nrt_cwinf_result ====================

		private void draw_gwt_nrt_cwinf_result(	bool show_spec, Graphics g, int NUM_ITEMS, Panel PN, double[] CW_INF_DUR, double[] CW_INF_SPEC, double[,] CW_INF_X_VAL, double[,,,] CW_INF_RESULT_VAL, bool[] sf_check, bool[] freq_check, bool show_legend, bool show_dot, bool thick, string title_str ) {
			// Spec lines are always drawn; the value passed in is replaced here.
			show_spec = true;
			float margin_left = XB_MARGIN_INIT;
			float margin_bot = YB_MARGIN_INIT;
			float margin_right = XF_MARGIN_INIT;
			float margin_top = YF_MARGIN_INIT;

			// X axis has 32 one-MHz columns labelled -16 to +16; Y axis has 12 rows of 10 dB.
			float Total_x_offset = 32f;
			float Total_y_offset = 12f;

			float myPenThickness = thick ? 2.0F : 1.0F;
			
			g.SmoothingMode = SmoothingMode.AntiAlias;

			int ii = 0;

			float ChartWidth = PN.Size.Width - margin_left - margin_right;
			float ChartHeight = PN.Size.Height - margin_bot - margin_top;
			float XzeroPos = margin_left;							// X left start point
			float YzeroPos = margin_bot;							// Y bot start point
			float Xlimit = PN.Size.Width - margin_right;			// X right end point
			float Ylimit = PN.Size.Height - margin_top;				// Y top end point
			// Pixels per MHz column and per 10 dB row.
			float XZeroOne = (Xlimit - XzeroPos) / Total_x_offset;
			float YZeroOne = (Ylimit - YzeroPos) / Total_y_offset;

			g.FillRectangle(myBr, 0, 0, PN.Size.Width, 24);
			string header_str = "RELATIVE CW INTERFERER FREQUENCY(MHz)";

			g.DrawString("CW INTERFERER IMMUNITY", myChartTitleStyle, Brushes.Black, 3, 3);
			// Approximate centring that assumes about 4 px per character.
			g.DrawString(header_str, myChartFontStyle, Brushes.DimGray, XzeroPos + (Xlimit - XzeroPos) / 2 - header_str.Length * 4 / 2, Ylimit + 14);
			g.DrawString(title_str, myChartFontStyle, Brushes.Black, XzeroPos + perf.RSLT_PN_SCRIPT_POS_X + 150, perf.RSLT_PN_SCRIPT_POS_Y);

			/* draw empty grid  */
			g.DrawRectangle(Pens.LightGray, XzeroPos, YzeroPos, ChartWidth, ChartHeight);
			// Draws 33 X labels, one per grid line including the right edge; vertical lines skip
			// the last one because the rectangle supplies it.
			for ( ii = 0; ii < Total_x_offset + 1; ii++ ) {
				if ( ii < Total_x_offset ) {
					g.DrawLine(Pens.LightGray, XzeroPos + ii * XZeroOne, YzeroPos, XzeroPos + ii * XZeroOne, Ylimit);
				}
				g.DrawString((ii - 16).ToString(), myChartFontStyle, Brushes.DimGray, XzeroPos + ii * XZeroOne + (ii - 16 >= 0 ? -7 : -10), Ylimit + 2);
			}
			// Horizontal lines are drawn at rows 0 to 11 from the top, and label ii*10 is placed
			// at row 12-ii, so "0" sits on the bottom edge, "110" one row below the top, and the
			// top edge has no label.
			for ( ii = 0; ii < Total_y_offset; ii++ ) {
				g.DrawLine(Pens.LightGray, XzeroPos, YzeroPos + ii * YZeroOne, Xlimit, YzeroPos + ii * YZeroOne);
				if ( (ii * 10).ToString().Length == 4 ) {
					g.DrawString((ii * 10).ToString(), myChartFontStyle, Brushes.DimGray, XzeroPos - 25, YzeroPos - 7 + (Total_y_offset - ii) * YZeroOne);
				} else if ( (ii * 10).ToString().Length == 3 ) {
					g.DrawString((ii * 10).ToString(), myChartFontStyle, Brushes.DimGray, XzeroPos - 19, YzeroPos - 7 + (Total_y_offset - ii) * YZeroOne);
				} else if ( (ii * 10).ToString().Length == 2 ) {
					g.DrawString((ii * 10).ToString(), myChartFontStyle, Brushes.DimGray, XzeroPos - 13, YzeroPos - 7 + (Total_y_offset - ii) * YZeroOne);
				} else if ( (ii * 10).ToString().Length == 1 ) {
					g.DrawString((ii * 10).ToString(), myChartFontStyle, Brushes.DimGray, XzeroPos - 7, YzeroPos - 7 + (Total_y_offset - ii) * YZeroOne);
				}
			}
			/* draw spec lines */
			float width = 0f;
			float a, b, c, d, e;       // temporary
			e = Xlimit;								// first: right end point
			a = XzeroPos;							// first: left end point
			b = XzeroPos;							// first: left end point of a line
			double PrevY = (double)0;
			// Pixels per MHz on X and per dB on Y, used to place results.
			double ZoomRatioX = (double)(XZeroOne / (double)1);
			double ZoomRatioY = (double)(YZeroOne / (double)10);

			if ( show_spec ) {
				// Draws 17 spec steps, so CW_INF_DUR and CW_INF_SPEC need at least 17 entries;
				// step kk is CW_INF_DUR[kk] MHz wide at level CW_INF_SPEC[kk] dB.
				for ( int kk = 0; kk < 17; kk++ ) {
					width = XZeroOne * (float)CW_INF_DUR[kk];
					a = b;
					b = a + width;
					// Level to pixel: with YZeroOne 30, a spec of 60 dB gives Ylimit - 180.
					c = d = Ylimit - (float)CW_INF_SPEC[kk] / 10 * YZeroOne;
					// The left half advances from XzeroPos rightwards (a to b); a vertical riser
					// joins each step to the previous level stored in PrevY.
					g.DrawLine(Pens.Red, a, c, b, d);
					if ( kk > 0 ) {
						g.DrawLine(Pens.Red, (float)a, (float)c, (float)a, (float)PrevY);
					}
					// The mirror half walks left from Xlimit by the same widths, so the mask is
					// symmetric; if the widths total 16 MHz, both halves meet at the centre.
					e -= width;
					g.DrawLine(Pens.Red, e, c, e + width, d);

					if ( kk > 0 ) {
						g.DrawLine(Pens.Red, (float)(e + width), (float)c, (float)(e + width), (float)PrevY);
					}
					PrevY = d;
				}
			}
			if ( show_legend ) {
				// The big legend's bottom-right reference is placed near the upper-left of the
				// plot.
				draw_gwt_nrt_gen_legend_box_big(g, (int)XzeroPos + 110, (int)YzeroPos + 120, sf_check, freq_check, show_dot, thick);
			}
			int jj_f = 0;
			int jj_from2 = 0;
			
			// 10000 means that there is no previous point, so no segment is drawn to the next
			// point.
			double jj_last = 10000;
			double jj_last_y = 10000;

			double CurX_val = 0;		// 진짜 x 축 좌표
			double CurX = 0;
			double CurY_val = 0;		// 진짜 Y 축 좌표
			double CurY = 0;

			int ji;

			for ( jj_f = 0; jj_f < perf.GW_AUTO_NUM_FREQ; jj_f ++ ) {																				// F1. F2. F3. F4
				if ( (freq_check[jj_f] == true ? 1 : 0) == 1 ) {
					for ( jj_from2 = 0; jj_from2 < perf.GW_AUTO_NUM_SF; jj_from2++ ) {
						if ( sf_check[jj_from2] == true ) {
							gMyPen[jj_from2].Width = myPenThickness;
							jj_last = 10000;
							jj_last_y = 10000;
							for ( ji = 0; ji < NUM_ITEMS; ji ++ ) {
								// Non-zero flag in element 0 means the point was measured; for F1
								// and F2 a flag of exactly 1 gets a filled marker and any other
								// non-zero flag an outline one. F3 and F4 always get the legend's
								// cross and triangle.
								if ( CW_INF_RESULT_VAL[jj_f, jj_from2, ji, 0] != 0 ) {
									CurY_val = CW_INF_RESULT_VAL[jj_f, jj_from2, ji, 1];
									// Only values from 0 to 110 dB, the Y range of the grid, are
									// plotted; anything else breaks the polyline.
									if ( CurY_val <= (double)110 && CurY_val >= 0 ) {
										CurX_val = ZoomRatioX * CW_INF_X_VAL[ji, 0];
										// X is the plot centre plus the relative offset in MHz
										// times pixels per MHz; -2 MHz at 20 px per MHz lands 40
										// px left of centre.
										CurX = (float)XzeroPos + (float)CurX_val + (float)(Xlimit - XzeroPos) / 2;
										CurY = (float)Ylimit - (float)CurY_val * (float)ZoomRatioY;
										if ( show_dot ) {
											if ( CW_INF_RESULT_VAL[jj_f, jj_from2, ji, 0] == 1 ) {
												if ( jj_f == 0 ) { g.FillEllipse(gMyBrush[jj_from2], (float)CurX - perf.BX_SIZE2, (float)CurY - perf.BX_SIZE2, (float)perf.BX_SIZE, (float)perf.BX_SIZE); }
												if ( jj_f == 1 ) { g.FillRectangle(gMyBrush[jj_from2], (float)CurX - perf.BX_SIZE2, (float)CurY - perf.BX_SIZE2, (float)perf.BX_SIZE, (float)perf.BX_SIZE); }
												if ( jj_f == 2 ) { draw_cros_dot(g, gMyPen[jj_from2], (int)CurX, (int)CurY, perf.BX_SIZE); }
												if ( jj_f == 3 ) { draw_tria_dot(g, gMyPen[jj_from2], (int)CurX, (int)CurY, perf.BX_SIZE); }
											} else {
												if ( jj_f == 0 ) { draw_circ_dot(g, gMyPen[jj_from2], (int)CurX, (int)CurY, perf.BX_SIZE); }
												if ( jj_f == 1 ) { draw_rect_dot(g, gMyPen[jj_from2], (int)CurX, (int)CurY, perf.BX_SIZE); }
												if ( jj_f == 2 ) { draw_cros_dot(g, gMyPen[jj_from2], (int)CurX, (int)CurY, perf.BX_SIZE); }
												if ( jj_f == 3 ) { draw_tria_dot(g, gMyPen[jj_from2], (int)CurX, (int)CurY, perf.BX_SIZE); }
											}
										}
										// Joins to the previous point unless this is the first
										// item or the line was broken.
										if ( ji > 0 && jj_last != 10000 ) {
											g.DrawLine(gMyPen[jj_from2], (float)jj_last, (float)jj_last_y, (float)CurX, (float)CurY);
										}
										jj_last = CurX;
										jj_last_y = CurY;
									} else {
										jj_last = 10000;
										jj_last_y = 10000;
									}
								}
							}
						}
					}
				}
			}
		}



//=============== let_resize_do ====================

		private void let_resize_do() {
			// Runs only when gSizeChanging is 0; gWaitingResize becomes 1 when gTrasmitting_cmd is
			// 0 or gBusyLBT is 0, and 2 when both are non-zero.
			if ( rwc.gSizeChanging == 0 ) {
				rwc.gWaitingResize = rmt.gTrasmitting_cmd == 0 ? 1 : (rwc.gBusyLBT == 0) ? 1 : 2;
			}
		}

		/// <summary>
		/// Copies the user path loss into the RF, certification and TX power path-loss controls,
		/// then saves the parameters; setting a NumericUpDown to a different value raises that
		/// control's own ValueChanged event.
		/// </summary>
		private void NUM_GW_WANT_PLOSS_ValueChanged(object sender, EventArgs e) {		// 11.15 추가
			NUM_RF_PATHLOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
			NUM_CERTI_PATHLOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
			NUM_PERF_TXPOW_PATH_LOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
			save_prv_perf_params();
		}
		private void NUM_CW_INF_UNWANT_PLOSS_ValueChanged(object sender, EventArgs e) {		// 11.15 추가
			NUM_RF_PATHLOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
			NUM_CERTI_PATHLOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
			NUM_PERF_TXPOW_PATH_LOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
			save_prv_perf_params();
		}
		/// <summary>
		/// While CK_SAME_AS_APPKEY is checked, every edit of the app key text is mirrored into
		/// TB_GEN_APP_KEY.
		/// </summary>
		private void TB_KEY_VALUE_APP_TextChanged(object sender, EventArgs e) {			// 11.30 추가
			if ( CK_SAME_AS_APPKEY.Checked ) {
				TB_GEN_APP_KEY.Text = TB_KEY_VALUE_APP.Text;
			}
		}
		/// <summary>
		/// The sender is cast to NumericUpDown, so only NumericUpDown controls may be wired to this
		/// handler, or the cast throws InvalidCastException.
		/// </summary>
		private void NUM_NST_PARAMS_ValueChanged(object sender, EventArgs e) {
			if ( (NumericUpDown)sender == NUM_MFG_FREQ ) {
				ck_band_freq_lic();
			}
			if ( (NumericUpDown)sender == NUM_NST_FSK_SWORD_SIZE ) {
				// Allows two text characters per byte of sync word size, then calls add_zero_in_TB
				// on the box.
				TB_NST_FSK_SWORD.MaxLength = (int)NUM_NST_FSK_SWORD_SIZE.Value * 2;
				add_zero_in_TB(TB_NST_FSK_SWORD);
			}
			// Every path ends in changed_nst_params, whichever control raised the event.
			changed_nst_params();
		}
		private void CB_NST_PARAMS_SelChanged(object sender, EventArgs e) {
			changed_nst_params();
		}
		private void TB_MFG_PAYLOAD_TextChanged(object sender, EventArgs e) {
			changed_nst_params();
		}
		/// <summary>
		/// For data rates whose text contains "250" or "FSK", keeps only the lowest set bit of the
		/// channel mask; 0x0B becomes 1 and 0x0C becomes 4.
		/// </summary>
		private void set_mac_linkadr_ch_mask(string Text, NumericUpDown myNum) {
			int ji;
			int val2 = (int)myNum.Value;
			// Scans 16 bits when the control allows values above 255, otherwise 8 bits.
			int rad_ = myNum.Maximum > 255 ? 16 : 8;
			if ( Text.Contains("250") || Text.Contains("FSK") ) {
				for ( ji = 0; ji < rad_; ji++ ) {
					if ( ((val2 >> ji) & 1) == (int)1 ) {
						val2 = 1 << ji;
						break;
					}
				}
			}
			// A mask of zero, or one with no set bit within the scanned width, is written back
			// unchanged.
			myNum.Value = val2;
		}
		/// <summary>
		/// Only data rates containing "250" or "FSK" reduce the mask; other selections leave it as
		/// it is.
		/// </summary>
		private void MAC_1_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e ) {
			if ( MAC_1_LINKADR_CB_DR.Text.Contains("250") || MAC_1_LINKADR_CB_DR.Text.Contains("FSK") ) {
				set_mac_linkadr_ch_mask(MAC_1_LINKADR_CB_DR.Text, MAC_1_LINKADR_NUM_CH_MASK);
			}
		}
		private void MAC_2_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e) {
			if ( MAC_2_LINKADR_CB_DR.Text.Contains("250") || MAC_2_LINKADR_CB_DR.Text.Contains("FSK") ) {
				set_mac_linkadr_ch_mask(MAC_2_LINKADR_CB_DR.Text, MAC_2_LINKADR_NUM_CH_MASK);
			}
		}
		private void MAC_3_LINKADR_CB_DR_SelectedIndexChanged(object sender, EventArgs e) {
			if ( MAC_3_LINKADR_CB_DR.Text.Contains("250") || MAC_3_LINKADR_CB_DR.Text.Contains("FSK") ) {
				set_mac_linkadr_ch_mask(MAC_3_LINKADR_CB_DR.Text, MAC_3_LINKADR_NUM_CH_MASK);
			}
		}
		private void MAC_1_ECHO_LEN_ValueChanged(object sender, EventArgs e ) {
			// Payload text allows two characters per byte of echo length, and is then passed to
			// add_zero_in_TB and disp_pos_ato_TEXT.
			MAC_1_ECHO_REQ_TB_PAYLOAD.MaxLength = (int)(MAC_1_ECHO_LEN.Value * 2);
			add_zero_in_TB(MAC_1_ECHO_REQ_TB_PAYLOAD);
			disp_pos_ato_TEXT(MAC_1_ECHO_REQ_TB_PAYLOAD);
		}
		private void MAC_2_ECHO_LEN_ValueChanged(object sender, EventArgs e) {
			MAC_2_ECHO_REQ_TB_PAYLOAD.MaxLength = (int)(MAC_2_ECHO_LEN.Value * 2);
			add_zero_in_TB(MAC_2_ECHO_REQ_TB_PAYLOAD);
			disp_pos_ato_TEXT(MAC_2_ECHO_REQ_TB_PAYLOAD);
		}
		private void MAC_3_ECHO_LEN_ValueChanged(object sender, EventArgs e) {
			MAC_3_ECHO_REQ_TB_PAYLOAD.MaxLength = (int)(MAC_3_ECHO_LEN.Value * 2);
			add_zero_in_TB(MAC_3_ECHO_REQ_TB_PAYLOAD);
			disp_pos_ato_TEXT(MAC_3_ECHO_REQ_TB_PAYLOAD);
		}
		private void TB_KEY_VALUE_MouseClick(object sender, EventArgs e) { }
		/// <summary>
		/// Passes the selected channel index and its label to set_newch_freq_value_text, which
		/// refreshes the shown frequency.
		/// </summary>
		private void MAC_1_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e) {
			set_newch_freq_value_text((int)MAC_1_NEWCH_NUM_INDEX.Value, LB_MAC_1_NEW_CH_FREQ);
		}
		private void MAC_2_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e) {
			set_newch_freq_value_text((int)MAC_2_NEWCH_NUM_INDEX.Value, LB_MAC_2_NEW_CH_FREQ);
		}
	}
}
