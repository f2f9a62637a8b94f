/*
 * Formats gateway test reports and supplies small helpers for the screens that show them. The
 * summary writers read unmanaged arrays that hold 4 frequencies and 7 datarates each, with
 * per-frequency flags in freq_tested and per-rate data at index f*7+sf. They append labelled lines
 * to a RichTextBox. The two full summaries clear the box first, so anything appended before them
 * is lost. The other helpers store a tested flag and a time in an INI object, sort grid rows by
 * their first column, count mask bits, pick matching plot colours by index, and step a 23-bit
 * shift register.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Appends without clearing. For each frequency 0–3 whose flag is nonzero, it writes the
    /// frequency index and its MHz value to four decimals, then the tested rate names joined
    /// together. Each name after SF7 carries its own "/" prefix, so if only SF8 and SF10 are tested
    /// the line reads "/SF8BW125/SF10BW125". Freq and freq_tested need at least 4 elements, and
    /// sf_tested needs at least 28.
    /// </summary>
    internal static unsafe void display_sum_sf_tested_str(int* freq_tested, float* Freq, int* sf_tested, RichTextBox RTB)
    {
        string[] rates = { "SF7BW125", "/SF8BW125", "/SF9BW125", "/SF10BW125", "/SF11BW125", "/SF12BW125", "/SF8BW500" };
        for (int f = 0; f < 4; f++)
        {
            if (freq_tested[f] == 0)
                continue;
            RTB.AppendText("\t\tFREQUENCY " + f.ToString() + "\t:\t");
            // Turns any comma or apostrophe that the current culture puts into the number into a
            // period, so "868,1000" prints as "868.1000".
            RTB.AppendText(Freq[f].ToString("F4").Replace(",", ".").Replace("'", "."));
            RTB.AppendText(" Mhz\n");
            RTB.AppendText("\t\tDATARATE\t:\t");
            for (int sf = 0; sf < 7; sf++)
            {
                // Row-major lookup: frequency 2 with SF10 (sf=3) reads element 2*7+3 = 17.
                if (sf_tested[f * 7 + sf] != 0)
                    RTB.AppendText(rates[sf]);
            }
            RTB.AppendText("\n");
        }
    }

    /// <summary>
    /// Rebuilds the whole report for the CW interferer test. Every tested rate gets its own line
    /// with its power, read from sf_pow at the same f*7+sf index, so sf_pow must hold 28 doubles.
    /// After that come the path losses, the PER, packet count and size, and the elapsed time
    /// formatted by change_sec2str.
    /// </summary>
    internal static unsafe void write_gw_auto_summary_cw(RichTextBox RTB, float* Freq, int* freq_tested, int* sf_tested, double* sf_pow, double sig_ploss, double inf_ploss, double target_per, double size_pkt, int num_pkt, int elap_t)
    {
        // Every name after the first starts with five tabs because it begins a new line, which
        // lines it up under the first rate written after "DATARATE\t:\t".
        string[] rates = { "SF7BW125", "\t\t\t\t\tSF8BW125", "\t\t\t\t\tSF9BW125", "\t\t\t\t\tSF10BW125", "\t\t\t\t\tSF11BW125", "\t\t\t\t\tSF12BW125", "\t\t\t\t\tSF8BW500" };
        RTB.Clear();
        RTB.AppendText("\t[TEST PURPOSE]\n");
        RTB.AppendText("\t\tTo measure immunity of DUT(gateway) against interferer\n\n");
        RTB.AppendText("\t[TEST CONDITION]\n");
        for (int f = 0; f < 4; f++)
        {
            if (freq_tested[f] == 0)
                continue;
            RTB.AppendText("\t\tFREQUENCY\t:\t");
            RTB.AppendText(Freq[f].ToString("F4").Replace(",", ".").Replace("'", "."));
            RTB.AppendText(" Mhz\n");
            RTB.AppendText("\t\tDATARATE\t:\t");
            for (int sf = 0; sf < 7; sf++)
            {
                if (sf_tested[f * 7 + sf] != 0)
                {
                    RTB.AppendText(rates[sf]);
                    // Each rate line ends with its own newline, so a frequency with no tested rate
                    // leaves the DATARATE line open and the next text continues on it.
                    RTB.AppendText("\t( @POW=" + sf_pow[f * 7 + sf].ToString("F1").Replace(",", ".").Replace("'", ".") + " dBm )\n");
                }
            }
        }
        RTB.AppendText("\t\tWANTED SIGNAL PATHLOSS\t:\t" + sig_ploss.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
        RTB.AppendText("\t\tINTERFERE PATHLOSS\t:\t" + inf_ploss.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
        RTB.AppendText("\n");
        RTB.AppendText("\t[TEST PARAMETERS]\n");
        RTB.AppendText("\t\tTARGET PER\t:\t" + target_per.ToString("F1").Replace(",", ".").Replace("'", ".") + "\n");
        RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString() + "\n");
        RTB.AppendText("\t\tPACKET SIZE\t:\t" + size_pkt.ToString() + "\n\n");
        RTB.AppendText("\t[TEST RESULT]\n");
        RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
        RTB.AppendText("\t\tThe Immunity against interferer was measured successfully.\n\t\tRefer to the following result and figure(s).\n\n");
    }

    /// <summary>
    /// Writes the same layout as write_gw_auto_summary_cw. The only difference is two extra lines
    /// for the interferer powers, placed after the path losses.
    /// </summary>
    internal static unsafe void write_gw_auto_summary_imd(RichTextBox RTB, float* Freq, int* freq_tested, int* sf_tested, double* sf_pow, double sig_ploss, double inf_ploss, double inf1_pow, double inf2_pow, double target_per, double size_pkt, int num_pkt, int elap_t)
    {
        string[] rates = { "SF7BW125", "\t\t\t\t\tSF8BW125", "\t\t\t\t\tSF9BW125", "\t\t\t\t\tSF10BW125", "\t\t\t\t\tSF11BW125", "\t\t\t\t\tSF12BW125", "\t\t\t\t\tSF8BW500" };
        RTB.Clear();
        RTB.AppendText("\t[TEST PURPOSE]\n");
        RTB.AppendText("\t\tTo measure immunity of DUT(gateway) against interferer\n\n");
        RTB.AppendText("\t[TEST CONDITION]\n");
        for (int f = 0; f < 4; f++)
        {
            if (freq_tested[f] == 0)
                continue;
            RTB.AppendText("\t\tFREQUENCY\t:\t");
            RTB.AppendText(Freq[f].ToString("F4").Replace(",", ".").Replace("'", "."));
            RTB.AppendText(" Mhz\n");
            RTB.AppendText("\t\tDATARATE\t:\t");
            for (int sf = 0; sf < 7; sf++)
            {
                if (sf_tested[f * 7 + sf] != 0)
                {
                    RTB.AppendText(rates[sf]);
                    RTB.AppendText("\t( @POW=" + sf_pow[f * 7 + sf].ToString("F1").Replace(",", ".").Replace("'", ".") + " dBm )\n");
                }
            }
        }
        RTB.AppendText("\t\tWANTED SIGNAL PATHLOSS\t:\t" + sig_ploss.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
        RTB.AppendText("\t\tINTERFERE PATHLOSS\t:\t" + inf_ploss.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
        RTB.AppendText("\t\tINTERFERE1 POWER\t:\t" + inf1_pow.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdBm\n");
        RTB.AppendText("\t\tINTERFERE2 POWER\t:\t" + inf2_pow.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdBm\n");
        RTB.AppendText("\n");
        RTB.AppendText("\t[TEST PARAMETERS]\n");
        RTB.AppendText("\t\tTARGET PER\t:\t" + target_per.ToString("F1").Replace(",", ".").Replace("'", ".") + "\n");
        RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString() + "\n");
        RTB.AppendText("\t\tPACKET SIZE\t:\t" + size_pkt.ToString() + "\n\n");
        RTB.AppendText("\t[TEST RESULT]\n");
        RTB.AppendText("\t\tELAPSED TIME\t:\t" + change_sec2str(elap_t) + "\n");
        RTB.AppendText("\t\tThe Immunity against interferer was measured successfully.\n\t\tRefer to the following result and figure(s).\n\n");
    }

    /// <summary>
    /// Writes two keys named after the frequency and rate indices. For f_i=1 and sf_i=3 it writes
    /// "1_3_TESTED" = tf under TESTED_FLAG and "1_3_TIME" = time under TIME_INFO.
    /// </summary>
    internal static void set_gwnr_item_test_time(myini.INI my_ini, int f_i, int sf_i, int time, int tf)
    {
        my_ini.writeINI("TESTED_FLAG", f_i.ToString() + "_" + sf_i.ToString() + "_TESTED", tf);
        my_ini.writeINI("TIME_INFO", f_i.ToString() + "_" + sf_i.ToString() + "_TIME", time);
    }

    /// <summary>
    /// Bubble-sorts the rows ascending by the numeric value of column 0 and moves column 1 along
    /// with it. Swapped cells are written back as double.ToString text, so their original
    /// formatting is replaced.
    /// </summary>
    internal static void sort_dgrid(DataGridView DGRID)
    {
        double key1 = 0d, val1 = 0d, key2 = 0d, val2 = 0d;
        if (DGRID.RowCount <= 0)
            return;
        // Leaves the last row out of the sort. With 3 rows, count is 2, which gives one pass that
        // compares only rows 0 and 1.
        int count = DGRID.RowCount - 1;
        for (int i = 0; i < count - 1; i++)
        {
            for (int j = 0; j < count - i - 1; j++)
            {
                // If a parse fails, key1 and val1 keep the values they held before (0 on the first
                // comparison), and the comparison below uses those.
                try
                {
                    key1 = double.Parse(DGRID.Rows[j].Cells[0].Value.ToString());
                    val1 = double.Parse(DGRID.Rows[j].Cells[1].Value.ToString());
                }
                catch (Exception)
                {
                }
                try
                {
                    key2 = double.Parse(DGRID.Rows[j + 1].Cells[0].Value.ToString());
                    val2 = double.Parse(DGRID.Rows[j + 1].Cells[1].Value.ToString());
                }
                catch (Exception)
                {
                }
                // The strict comparison means equal keys are never swapped, so rows that tie keep
                // their order.
                if (key1 > key2)
                {
                    DGRID.Rows[j].Cells[0].Value = key2.ToString();
                    DGRID.Rows[j].Cells[1].Value = val2.ToString();
                    DGRID.Rows[j + 1].Cells[0].Value = key1.ToString();
                    DGRID.Rows[j + 1].Cells[1].Value = val1.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Only bits 0–7 are counted. Mask 0x2D (binary 101101) returns 4, and 0x100 returns 0.
    /// </summary>
    internal static int get_iter_from_mask(int mask)
    {
        int count = 0;
        for (int bit = 0; bit < 8; bit++)
        {
            if (((mask >> bit) & 1) != 0)
                count = count + 1;
        }
        return count;
    }

    /// <summary>
    /// Indices 0–15 map to fixed colours, and any other index, including a negative one, gives
    /// Black, the same as index 4. The stock Pens objects are shared, so callers must not dispose
    /// or change them.
    /// </summary>
    internal static Pen get_my_pen(int idx)
    {
        switch (idx)
        {
            case 0: return Pens.DarkRed;
            case 1: return Pens.DarkBlue;
            case 2: return Pens.DarkGreen;
            case 3: return Pens.DarkMagenta;
            case 4: return Pens.Black;
            case 5: return Pens.DarkViolet;
            case 6: return Pens.DarkSlateBlue;
            case 7: return Pens.DeepPink;
            case 8: return Pens.Red;
            case 9: return Pens.Blue;
            case 10: return Pens.LightGreen;
            case 11: return Pens.Magenta;
            case 12: return Pens.DarkGray;
            case 13: return Pens.Violet;
            case 14: return Pens.LightSteelBlue;
            case 15: return Pens.LightPink;
            default: return Pens.Black;
        }
    }

    /// <summary>
    /// Uses the same colour order as get_my_pen, so the pen and brush for one index match, for
    /// example a line and its legend marker.
    /// </summary>
    internal static Brush get_my_brush(int idx)
    {
        switch (idx)
        {
            case 0: return Brushes.DarkRed;
            case 1: return Brushes.DarkBlue;
            case 2: return Brushes.DarkGreen;
            case 3: return Brushes.DarkMagenta;
            case 4: return Brushes.Black;
            case 5: return Brushes.DarkViolet;
            case 6: return Brushes.DarkSlateBlue;
            case 7: return Brushes.DeepPink;
            case 8: return Brushes.Red;
            case 9: return Brushes.Blue;
            case 10: return Brushes.LightGreen;
            case 11: return Brushes.Magenta;
            case 12: return Brushes.DarkGray;
            case 13: return Brushes.Violet;
            case 14: return Brushes.LightSteelBlue;
            case 15: return Brushes.LightPink;
            default: return Brushes.Black;
        }
    }

    /// <summary>
    /// Advances the register one step: it shifts right by one and feeds the XOR of bits 0 and 5
    /// into bit 22. If start fits in 23 bits, start&gt;&gt;1 leaves bit 22 clear, so the addition
    /// acts as an OR. For example, 1 becomes 0x400000, 0x21 becomes 0x10, and 0 stays 0 for good.
    /// </summary>
    internal static uint prbs23(uint start)
    {
        uint bit0 = 0u;
        uint bit5 = 0u;
        if ((start & 1u) != 0u)
            bit0 = 1u;
        if ((start & 32u) != 0u)
            bit5 = 1u;
        return (start >> 1) + ((bit0 ^ bit5) << 22);
    }
}
