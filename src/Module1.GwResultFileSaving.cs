/*
 * Writes gateway test results from native float tables into INI sections and captures panels as
 * images or clipboard bitmaps. Each *_sfdata_tofile method handles one frequency index and one SF
 * index: it writes shared FREQ and TEST_COND keys, then reads per-point records from RESULT at
 * that cell's offset into sections named "freq_sf_point". The *_tofile wrappers repeat this for
 * all 4×7 cells, then call saveINI. Numbers go through Replace(",", ".") and Replace("'", ".") so
 * locale decimal marks become dots. Exceptions are swallowed, so a failed write leaves the
 * remaining keys unwritten.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal partial class Module1
{
	/// <summary>
	/// RESULT is read as a flat float table laid out as 4 frequencies × 7 SFs × 50 points × 3
	/// floats (tested, power, PER). ipow_cond holds start power, step, point count, pathloss and
	/// interferer pathloss at indices 0–4. inf_cond holds tone count and two tone frequencies. This
	/// method saves the file itself.
	/// </summary>
	internal static unsafe void save_gw_adj_result_sfdata_tofile(myini.INI my_ini, int tested, float sig_pow, int num_pkt, int plsize, float* freq, int freq_idx, int sf_idx, float* inf_cond, float* ipow_cond, a.ld* RESULT)
	{
		try
		{
			float freqValue = freq[freq_idx];
			my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freqValue.ToString().Replace(",", ".")
				.Replace("'", "."));
			// These two keys have no frequency/SF prefix, so each call overwrites the previous
			// cell's value.
			float pathloss = ipow_cond[3];
			my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString("F1").Replace(",", ".").Replace("'", "."));
			float infPloss = ipow_cond[4];
			my_ini.writeINI("TEST_COND", "INF_PLOSS", infPloss.ToString("F1").Replace(",", ".").Replace("'", "."));
			// Keys are prefixed with "freq_sf", so conditions for every cell can sit in one
			// TEST_COND section; freq_idx 2 and sf_idx 5 give "2_5_NUM_PKT".
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_NUM_PKT", num_pkt.ToString());
			float numTones = inf_cond[0];
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_NUM_TONES", numTones.ToString("F1").Replace(",", ".").Replace("'", "."));
			float tone1Freq = inf_cond[1];
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_TONE1_F", tone1Freq.ToString("F1").Replace(",", ".").Replace("'", "."));
			float tone2Freq = inf_cond[2];
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_TONE2_F", tone2Freq.ToString("F1").Replace(",", ".").Replace("'", "."));
			float sigPow = sig_pow;
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_SIG_POW", sigPow.ToString("F1").Replace(",", ".").Replace("'", "."));
			float startPow = ipow_cond[0];
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_START_POW", startPow.ToString("F1").Replace(",", ".").Replace("'", "."));
			float stepPow = ipow_cond[1];
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_STEP_POW", stepPow.ToString("F1").Replace(",", ".").Replace("'", "."));
			float numPow = ipow_cond[2];
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_NUM_POW", numPow.ToString("F0").Replace(",", ".").Replace("'", "."));
			// Guards the fixed 4×7 table dimensions; other indexes still get the FREQ and
			// TEST_COND keys but no result sections.
			if (freq_idx < 4 && sf_idx < 7)
			{
				float* result = (float*)RESULT;
				// The point count is the float ipow_cond[2], so the loop runs up to the first
				// integer not below it. The stride of 150 floats per SF implies at most 50 points.
				for (int i = 0; i < ipow_cond[2]; i++)
				{
					// Offset = freq_idx*1050 + sf_idx*150 + i*3, where 1050 = 7 SFs × 150. For
					// freq_idx 1, sf_idx 2, i 4: 1050 + 300 + 12 = 1362.
					float* entry = result + freq_idx * 1050 + sf_idx * 150 + i * 3;
					float testedValue = entry[0];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "TESTED", testedValue.ToString("F0").Replace(",", ".").Replace("'", "."));
					float pow = entry[1];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "POW", pow.ToString("F1").Replace(",", ".").Replace("'", "."));
					float per = entry[2];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "PER", per.ToString("F1").Replace(",", ".").Replace("'", "."));
				}
			}
		}
		catch (Exception)
		{
		}
		// Placed after the try block, so everything written before a failure is still saved.
		my_ini.saveINI();
	}

	/// <summary>
	/// RESULT is read as 4 × 7 × 41 × 3 floats (tested, power, PER), and tested_cond as pairs of
	/// floats (frequency, spectrum value). Only the upper half of the offset list is written to
	/// CW_TEST_F_INFO.
	/// </summary>
	internal static unsafe void save_gw_cw_inf_result_sfdata_tofile(myini.INI my_ini, double sig_ploss, double inf_ploss, float sig_pow, int num_pkt, int plsize, int num_cw_fofs, a.so* tested_cond, float* freq, int freq_idx, int sf_idx, a.sp* RESULT)
	{
		try
		{
			// Counts the zero offset plus the offsets on one side. With num_cw_fofs = 5, numFreq =
			// (5-1)/2 + 1 = 3.
			int numFreq = (num_cw_fofs - 1) / 2 + 1;
			int i = 0;
			float freqValue = freq[freq_idx];
			my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freqValue.ToString().Replace(",", ".")
				.Replace("'", "."));
			my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
			my_ini.writeINI("TEST_COND", "PL_SIZE", plsize.ToString());
			my_ini.writeINI("TEST_COND", "NUM_FREQ_OFS", num_cw_fofs.ToString().Replace(",", ".").Replace("'", "."));
			my_ini.writeINI("TEST_COND", "PATHLOSS", sig_ploss.ToString().Replace(",", ".").Replace("'", "."));
			my_ini.writeINI("TEST_COND", "INF_PLOSS", inf_ploss.ToString().Replace(",", ".").Replace("'", "."));
			float testedPow = sig_pow;
			my_ini.writeINI("TEST_COND", freq_idx + "_" + sf_idx + "_TESTED_POW", testedPow.ToString().Replace(",", ".").Replace("'", "."));
			my_ini.writeINI("CW_TEST_F_INFO", "NUM_FREQ", numFreq.ToString());
			float* cond = (float*)tested_cond;
			while (i < numFreq)
			{
				// Pair index i + numFreq - 1 starts at the middle pair. With numFreq 3 it reads
				// pairs 2, 3 and 4, which are float indices 4/5, 6/7 and 8/9.
				float condFreq = cond[(i + numFreq - 1) * 2];
				my_ini.writeINI("CW_TEST_F_INFO", "FREQ_" + i, condFreq.ToString().Replace(",", ".")
					.Replace("'", "."));
				float condSpec = cond[(i + numFreq - 1) * 2 + 1];
				my_ini.writeINI("CW_TEST_F_INFO", "SPEC_" + i, condSpec.ToString().Replace(",", ".").Replace("'", "."));
				i++;
			}
			if (freq_idx < 4)
			{
				// Repeats the frequency written to the FREQ section, here under FREQ_INFO with an
				// underscore in the key.
				float freqInfo = freq[freq_idx];
				my_ini.writeINI("FREQ_INFO", "FREQ_" + freq_idx, freqInfo.ToString().Replace(",", ".").Replace("'", "."));
				if (sf_idx < 7)
				{
					float* result = (float*)RESULT;
					// Loops over all num_cw_fofs offsets, not just the numFreq half. The stride of
					// 123 floats per SF allows at most 41 points.
					for (i = 0; i < num_cw_fofs; i++)
					{
						// Offset = freq_idx*861 + sf_idx*123 + i*3, where 861 = 7 × 123.
						float* entry = result + freq_idx * 861 + sf_idx * 123 + i * 3;
						float testedValue = entry[0];
						// F0 formatting gives no decimal separator, so no replacement is applied
						// here. PER below uses two decimals.
						my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "TESTED", testedValue.ToString("F0"));
						float pow = entry[1];
						my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "POW", pow.ToString("F1").Replace(",", ".").Replace("'", "."));
						float per = entry[2];
						my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "PER", per.ToString("F2").Replace(",", ".").Replace("'", "."));
					}
				}
			}
		}
		catch (Exception)
		{
		}
		my_ini.saveINI();
	}

	/// <summary>
	/// RESULT is read as 4 × 7 × 131 records of 10 floats: tested flag, channel min/avg/max/err,
	/// signal min/avg/max/err and SNR. This method does not call saveINI; the save comes from
	/// save_gw_rssi_result_tofile.
	/// </summary>
	internal static unsafe void save_gw_rssi_result_sfdata_tofile(myini.INI my_ini, double pathloss, int num_pkt, float* freq, int freq_idx, int sf_idx, a.kk* RESULT)
	{
		try
		{
			float freqValue = freq[freq_idx];
			my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freqValue.ToString().Replace(",", ".")
				.Replace("'", "."));
			my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
			my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(",", ".").Replace("'", "."));
			if (freq_idx < 4 && sf_idx < 7)
			{
				float freqInfo = freq[freq_idx];
				my_ini.writeINI("FREQ_INFO", "FREQ_" + freq_idx, freqInfo.ToString().Replace(",", ".").Replace("'", "."));
				float* result = (float*)RESULT;
				// Always writes all 131 points, whether or not they were measured; the TESTED
				// value records that per point.
				for (int i = 0; i < 131; i++)
				{
					// Offset = freq_idx*9170 + sf_idx*1310 + i*10, where 1310 = 131 × 10 and 9170
					// = 7 × 1310.
					float* entry = result + freq_idx * 9170 + sf_idx * 1310 + i * 10;
					double testedValue = entry[0];
					// Passes the double itself, not a formatted string, so a writeINI overload
					// taking a double does the formatting.
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "TESTED", testedValue);
					float chMin = entry[1];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "CH_MIN", chMin.ToString().Replace(",", ".").Replace("'", "."));
					float chAvg = entry[2];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "CH_AVG", chAvg.ToString().Replace(",", ".").Replace("'", "."));
					float chMax = entry[3];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "CH_MAX", chMax.ToString().Replace(",", ".").Replace("'", "."));
					float chErr = entry[4];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "CH_ERR", chErr.ToString().Replace(",", ".").Replace("'", "."));
					float sigMin = entry[5];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "SIG_MIN", sigMin.ToString().Replace(",", ".").Replace("'", "."));
					float sigAvg = entry[6];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "SIG_AVG", sigAvg.ToString().Replace(",", ".").Replace("'", "."));
					float sigMax = entry[7];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "SIG_MAX", sigMax.ToString().Replace(",", ".").Replace("'", "."));
					float sigErr = entry[8];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "SIG_ERR", sigErr.ToString().Replace(",", ".").Replace("'", "."));
					float snr = entry[9];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "SNR", snr.ToString().Replace(",", ".").Replace("'", "."));
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Writes all 28 frequency/SF cells and saves once at the end. freq must hold at least 4
	/// values, because every call reads freq[0..3].
	/// </summary>
	internal static unsafe void save_gw_rssi_result_tofile(myini.INI my_ini, double pathloss, int num_pkt, float* freq, a.kk* RESULT)
	{
		try
		{
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					save_gw_rssi_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, i, j, RESULT);
				}
			}
		}
		catch (Exception)
		{
		}
		my_ini.saveINI();
	}

	/// <summary>
	/// RESULT uses the same 4 × 7 × 41 × 3 layout as the CW interference table, read as (tested,
	/// sensitivity, power). This method saves after every call.
	/// </summary>
	internal static unsafe void save_gw_sens_result_sfdata_tofile(myini.INI my_ini, double pathloss, int num_pkt, float* freq, int freq_idx, int sf_idx, a.sp* RESULT)
	{
		try
		{
			float freqValue = freq[freq_idx];
			my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freqValue.ToString().Replace(",", ".")
				.Replace("'", "."));
			my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
			my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(",", ".").Replace("'", "."));
			if (freq_idx < 4 && sf_idx < 7)
			{
				float* result = (float*)RESULT;
				for (int i = 0; i < 41; i++)
				{
					// Offset = freq_idx*861 + sf_idx*123 + i*3. All 41 points are always written.
					float* entry = result + freq_idx * 861 + sf_idx * 123 + i * 3;
					float testedValue = entry[0];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "TESTED", testedValue.ToString());
					float sens = entry[1];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "SENS", sens.ToString().Replace(",", ".").Replace("'", "."));
					float pow = entry[2];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "POW", pow.ToString().Replace(",", ".").Replace("'", "."));
				}
			}
		}
		catch (Exception)
		{
		}
		my_ini.saveINI();
	}

	/// <summary>
	/// Each of the 28 inner calls already saves, so this final saveINI is the 29th save.
	/// </summary>
	internal static unsafe void save_gw_sens_result_tofile(myini.INI my_ini, double pathloss, int num_pkt, float* freq, a.sp* RESULT)
	{
		try
		{
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					save_gw_sens_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, i, j, RESULT);
				}
			}
		}
		catch (Exception)
		{
		}
		my_ini.saveINI();
	}

	/// <summary>
	/// RESULT is read as 4 × 7 × 131 × 3 floats (tested, PER, power). Like the RSSI variant, this
	/// method leaves saving to its wrapper.
	/// </summary>
	internal static unsafe void save_gw_per_result_sfdata_tofile(myini.INI my_ini, double pathloss, int num_pkt, float* freq, int freq_idx, int sf_idx, a.zr* RESULT)
	{
		try
		{
			float freqValue = freq[freq_idx];
			my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freqValue.ToString().Replace(",", ".")
				.Replace("'", "."));
			my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
			my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(",", ".").Replace("'", "."));
			if (freq_idx < 4 && sf_idx < 7)
			{
				float* result = (float*)RESULT;
				for (int i = 0; i < 131; i++)
				{
					// Offset = freq_idx*2751 + sf_idx*393 + i*3, where 393 = 131 × 3 and 2751 = 7
					// × 393.
					float* entry = result + freq_idx * 2751 + sf_idx * 393 + i * 3;
					float testedValue = entry[0];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "TESTED", testedValue.ToString().Replace(",", ".").Replace("'", "."));
					float per = entry[1];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "PER", per.ToString().Replace(",", ".").Replace("'", "."));
					float pow = entry[2];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "POW", pow.ToString().Replace(",", ".").Replace("'", "."));
				}
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Writes all 28 cells and then saves once; the per-cell method never saves.
	/// </summary>
	internal static unsafe void save_gw_per_result_tofile(myini.INI my_ini, double pathloss, int num_pkt, float* freq, a.zr* RESULT)
	{
		try
		{
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					save_gw_per_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, i, j, RESULT);
				}
			}
		}
		catch (Exception)
		{
		}
		my_ini.saveINI();
	}

	/// <summary>
	/// RESULT is read as 4 × 7 × 81 × 3 floats (tested, PER, frequency offset). The method saves
	/// after every call.
	/// </summary>
	internal static unsafe void save_gw_fofs_result_sfdata_tofile(myini.INI my_ini, double pathloss, int num_pkt, float* freq, int freq_idx, int sf_idx, a.rg* RESULT)
	{
		try
		{
			float freqValue = freq[freq_idx];
			my_ini.writeINI("FREQ", "FREQ" + freq_idx.ToString(), freqValue.ToString().Replace(",", ".")
				.Replace("'", "."));
			my_ini.writeINI("TEST_COND", "NUM_PKT", num_pkt.ToString());
			my_ini.writeINI("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(",", ".").Replace("'", "."));
			if (freq_idx < 4 && sf_idx < 7)
			{
				float* result = (float*)RESULT;
				for (int i = 0; i < 81; i++)
				{
					// Offset = freq_idx*1701 + sf_idx*243 + i*3, where 243 = 81 × 3 and 1701 = 7 ×
					// 243.
					float* entry = result + freq_idx * 1701 + sf_idx * 243 + i * 3;
					float testedValue = entry[0];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "TESTED", testedValue.ToString().Replace(",", ".").Replace("'", "."));
					float per = entry[1];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "PER", per.ToString().Replace(",", ".").Replace("'", "."));
					float fofs = entry[2];
					my_ini.writeINI(freq_idx + "_" + sf_idx + "_" + i, "FOFS", fofs.ToString().Replace(",", ".").Replace("'", "."));
				}
			}
		}
		catch (Exception)
		{
		}
		my_ini.saveINI();
	}

	/// <summary>
	/// Each inner call also saves, so a full run saves the file 29 times.
	/// </summary>
	internal static unsafe void save_gw_fofs_result_tofile(myini.INI my_ini, double pathloss, int num_pkt, float* freq, a.rg* RESULT)
	{
		try
		{
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					save_gw_fofs_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, i, j, RESULT);
				}
			}
		}
		catch (Exception)
		{
		}
		my_ini.saveINI();
	}

	/// <summary>
	/// Renders the panel at its current size into a bitmap and writes it to fname. Failures are
	/// silently ignored.
	/// </summary>
	internal static void save_pnimg_to_file(Panel PN, string fname)
	{
		Bitmap bitmap = null;
		try
		{
			Size clientSize = PN.ClientSize;
			Size clientSize2 = PN.ClientSize;
			// The bitmap is one pixel wider and taller than the client area. Only ClientRectangle
			// is drawn, so the last row and column stay unpainted.
			bitmap = new Bitmap(clientSize2.Width + 1, clientSize.Height + 1);
			Rectangle clientRectangle = PN.ClientRectangle;
			PN.DrawToBitmap(bitmap, clientRectangle);
			bitmap.Save(fname);
		}
		catch (Exception)
		{
		}
		// Disposal sits outside the try, so the bitmap is released even when drawing or saving
		// throws.
		if (bitmap != null)
		{
			bitmap.Dispose();
		}
		Sleep(100u);
	}

	/// <summary>
	/// Like save_pnimg_to_file, but first resizes the panel to resize_x × resize_y. The new size is
	/// kept after the capture.
	/// </summary>
	internal static void save_pnimg_to_file2(Panel PN, string fname, int resize_x, int resize_y)
	{
		Bitmap bitmap = null;
		Size size = new Size(resize_x, resize_y);
		// The new Size includes borders, so the captured client area can be smaller than resize_x
		// × resize_y.
		PN.Size = size;
		try
		{
			Size clientSize = PN.ClientSize;
			Size clientSize2 = PN.ClientSize;
			bitmap = new Bitmap(clientSize2.Width + 1, clientSize.Height + 1);
			Rectangle clientRectangle = PN.ClientRectangle;
			PN.DrawToBitmap(bitmap, clientRectangle);
			bitmap.Save(fname);
		}
		catch (Exception)
		{
		}
		if (bitmap != null)
		{
			bitmap.Dispose();
		}
		// Requests a repaint at the new size after the capture.
		PN.Invalidate();
		Sleep(100u);
	}

	/// <summary>
	/// Temporarily resizes the panel, renders it and puts the bitmap on the clipboard, then
	/// restores the original outer size. Drawing and clipboard failures each show their own message
	/// and do not stop the restore.
	/// </summary>
	internal static void copy_pnimg_to_clipbd(Panel PN, int resize_x, int resize_y)
	{
		Bitmap bitmap = null;
		// Records the outer size before changing it, so the panel can be restored at the end.
		Size size = PN.Size;
		int width = size.Width;
		Size size2 = PN.Size;
		int height = size2.Height;
		try
		{
			size = new Size(resize_x, resize_y);
			PN.Size = size;
			PN.Invalidate();
			// The bitmap matches the requested outer size, while only the client rectangle is
			// drawn into it.
			bitmap = new Bitmap(resize_x, resize_y);
			Rectangle clientRectangle = PN.ClientRectangle;
			PN.DrawToBitmap(bitmap, clientRectangle);
			Sleep(100u);
		}
		catch (Exception)
		{
			MessageBox.Show("Fail to draw bitmap " + PN.Text);
		}
		try
		{
			// Runs even if drawing failed; bitmap is then whatever the first block left, possibly
			// null.
			Clipboard.SetDataObject(bitmap);
		}
		catch (Exception)
		{
			MessageBox.Show("Fail to copy bitmap " + PN.Text);
		}
		// Always restores the size recorded at entry, whatever happened above.
		size = new Size(width, height);
		PN.Size = size;
		PN.Invalidate();
		Sleep(100u);
	}

	/// <summary>
	/// Output goes only to a visible box; text sent while it is hidden is dropped, not queued.
	/// </summary>
	internal static void myDebugTracer(RichTextBox RTB, string debugStr)
	{
		if (RTB.Visible)
		{
			RTB.AppendText(debugStr);
			// Scrolls so the newly appended text stays in view.
			RTB.ScrollToCaret();
		}
	}

	/// <summary>
	/// Replaces the box's contents with a TX output-power summary. The tested frequency/SF table
	/// comes from display_sum_sf_tested_str_txtable; the remaining lines are labelled, tab-aligned
	/// values.
	/// </summary>
	internal static unsafe void write_gw_auto_summary_tx_out(RichTextBox RTB, float* Freq, int* freq_tested, a.abe* sf_tested, double pathloss, double interval, double start_p, double step_p, int num_pow, int num_pkt, int elap_t)
	{
		RTB.Clear();
		RTB.AppendText("\t[TEST PURPOSE]\n");
		RTB.AppendText("\t\tTo measure accuracy of output power of DUT(gateway)\n\n");
		RTB.AppendText("\t[TEST CONDITION]\n");
		display_sum_sf_tested_str_txtable(freq_tested, Freq, sf_tested, RTB);
		RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
		RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tsec\n\n");
		RTB.AppendText("\t[TEST PARAMETERS]\n");
		RTB.AppendText("\t\tPOWER START\t:\t" + start_p.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdBm\n");
		RTB.AppendText("\t\tPOWER STEP\t:\t" + step_p.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
		// Formatting the int with F1 appends one decimal, so 6 prints as "6.0"; the packet count
		// below does the same.
		RTB.AppendText("\t\t# POWERS\t:\t" + num_pow.ToString("F1").Replace(",", ".").Replace("'", ".") + "\n");
		// The stop power is derived, not passed in: start -10, step 2 and 6 powers give -10 + 5*2
		// = 0. This value uses default double formatting with no separator replacement.
		RTB.AppendText("\t\tPOWER STOP\t:\t" + (start_p + (num_pow - 1) * step_p) + "\tdBm\n");
		RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1").Replace(",", ".").Replace("'", ".") + "\n\n");
		RTB.AppendText("\t[TEST RESULT]\n");
		// Elapsed seconds are turned into display text by change_sec2str.
		RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
		RTB.AppendText("\t\tThe TX Output Power was measured.\n\t\tRefer to the following result\n\n");
	}
}
