/*
 * Helpers for fragment coding, decibel math and the test tool's controls: matrix_line fills one
 * pseudo-random 0/1 coefficient row, create_dbl_ptr and free_dbl_ptr allocate and release a table
 * of doubles row by row, and dec_2_db and db_2_dec convert between linear ratios and decibels. The
 * other methods turn strings picked in controls into labels, list items, item numbers or clamped
 * values, or roll colors up a TreeView. No state is shared; each method works only on the
 * arguments it is passed.
 */
using myJsonCtrl;
using myini;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Clears coeff[0..NbFrag-1], then makes NbFrag/2 draws from a prbs23 sequence seeded with
    /// idx*1001+1 and sets each drawn position to 1. A position drawn twice stays 1, so a row can
    /// hold fewer ones than NbFrag/2.
    /// </summary>
    internal static unsafe void matrix_line(uint idx, uint NbFrag, byte* coeff)
    {
        uint is_pow2 = 0;
        for (uint i = 0; i < NbFrag; i++)
        {
            coeff[i] = 0;
        }
        // is_pow2 is 1 only when NbFrag is a power of two; the modulus then becomes NbFrag+1, and
        // a draw equal to NbFrag is redrawn. Example: NbFrag=8 makes four draws modulo 9, while
        // NbFrag=1 makes none and leaves an all-zero row.
        for (int bit = 0; bit < 32; bit++)
        {
            if ((1 << bit) == (int)NbFrag)
            {
                is_pow2 = 1;
            }
        }
        uint seed = (idx * 1001) + 1;
        uint count = 0;
        while (count < (NbFrag >> 1))
        {
            // Starting above any NbFrag up to 0x10000 forces at least one draw, and drawing
            // repeats until pos is a valid index.
            uint pos = 0x10000;
            while (pos >= NbFrag)
            {
                seed = prbs23(seed);
                pos = seed % (NbFrag + is_pow2);
            }
            coeff[pos] = 1;
            count += 1;
        }
    }

    /// <summary>
    /// Frees the s1 rows and then the pointer array made by create_dbl_ptr, so s1 must match its
    /// row count; a null data is skipped.
    /// </summary>
    internal static unsafe double** free_dbl_ptr(double** data, int s1)
    {
        if (data != null)
        {
            for (int i = 0; i < s1; i++)
            {
                free(data[i]);
            }
            free((void*)data);
        }
        return data;
    }

    /// <summary>
    /// rows[i][j] is valid for i &lt; s1 and j &lt; s2: s1=3, s2=4 in a 64-bit process takes 24
    /// bytes of pointers and 32 bytes per row.
    /// </summary>
    internal static unsafe double** create_dbl_ptr(int s1, int s2)
    {
        double** rows = null;
        rows = (double**)malloc((uint)(s1 * IntPtr.Size));
        for (int i = 0; i < s1; i++)
        {
            rows[i] = (double*)malloc((uint)(s2 * 8));
        }
        return rows;
    }

    /// <summary>
    /// Takes 10*log10 of a linear ratio, so 100 gives 20 and 2 gives about 3.01; db_2_dec reverses
    /// it, with 20 giving 100.
    /// </summary>
    internal static double dec_2_db(double db)
    {
        return (10.0 * log10(db));
    }

    internal static double db_2_dec(double lin)
    {
        return pow(10.0, (lin / 10.0));
    }

    /// <summary>
    /// Numbers the pairs 1 to 9 in order, with titles 0 to 4 having 2, 3, 2, 1 and 1 idx values.
    /// (1, 2) gives 5, and any other pair gives 0.
    /// </summary>
    internal static int get_fuota_item_idx(int title, int idx)
    {
        int item_idx = 0;
        if ((title == 0) && (idx == 0))
        {
            return 1;
        }
        if ((title == 0) && (idx == 1))
        {
            return 2;
        }
        if ((title == 1) && (idx == 0))
        {
            return 3;
        }
        if ((title == 1) && (idx == 1))
        {
            return 4;
        }
        if ((title == 1) && (idx == 2))
        {
            return 5;
        }
        if ((title == 2) && (idx == 0))
        {
            return 6;
        }
        if ((title == 2) && (idx == 1))
        {
            return 7;
        }
        if ((title == 3) && (idx == 0))
        {
            return 8;
        }
        if ((title == 4) && (idx == 0))
        {
            return 9;
        }
        return item_idx;
    }

    internal static void disp_init_g_text(string Equip, ComboBox myCB, Label myLB)
    {
        if (Equip.Contains("5020B") || Equip.Contains("5020M"))
        {
            // LOWER must be tested before LOW, which it contains. In the three-level branch below,
            // a LOWER text shows the LOW range, and a text matching no keyword leaves the label
            // unchanged.
            if (myCB.Text.Contains("LOWER"))
            {
                myLB.Text = "Over +10dBm";
            }
            else
            {
                if (myCB.Text.Contains("LOW"))
                {
                    myLB.Text = "+10 ~ -15dBm";
                    return;
                }
                if (myCB.Text.Contains("MEDIUM"))
                {
                    myLB.Text = "-15 ~ -40dBm";
                    return;
                }
                if (myCB.Text.Contains("HIGH"))
                {
                    myLB.Text = "Less -40dBm";
                }
            }
            return;
        }
        if (myCB.Text.Contains("LOW"))
        {
            myLB.Text = "Over +12dBm";
            return;
        }
        if (myCB.Text.Contains("MEDIUM"))
        {
            myLB.Text = "+12 ~ -12dBm";
            return;
        }
        if (myCB.Text.Contains("HIGH"))
        {
            myLB.Text = "Less -12dBm";
        }
    }

    /// <summary>
    /// Only plans containing 26M get a suffix. Groups 24~31, 32~39 and 40~47 wrap onto the suffixes
    /// of 00~07, 08~15 and 16~23, so "40~47" gives " (DL:16~23)"; anything else gives "".
    /// </summary>
    internal static string get_cn_dl_ch_grp(string ch_plan, string ch_grp)
    {
        string dl_grp = "";
        if (ch_plan.Contains("26M"))
        {
            if (ch_grp.Contains("00~07"))
            {
                dl_grp = " (DL:00~07)";
            }
            if (ch_grp.Contains("08~15"))
            {
                dl_grp = " (DL:08~15)";
            }
            if (ch_grp.Contains("16~23"))
            {
                dl_grp = " (DL:16~23)";
            }
            if (ch_grp.Contains("24~31"))
            {
                dl_grp = " (DL:00~07)";
            }
            if (ch_grp.Contains("32~39"))
            {
                dl_grp = " (DL:08~15)";
            }
            if (ch_grp.Contains("40~47"))
            {
                dl_grp = " (DL:16~23)";
            }
        }
        return dl_grp;
    }

    /// <summary>
    /// Children that have children are recolored first by recursion, then counted: all gray gives
    /// gray, else any red gives red, else any black gives black, else blue. Children of any other
    /// color, including an unset one, count toward none. A node passed in with no children turns
    /// gray, and a gray node is unchecked. On an exception, the color set so far is returned.
    /// </summary>
    internal static Color scan_and_set_certi_tested_item_color_after_title(TreeNode treeNode)
    {
        int blue_cnt = 0;
        int red_cnt = 0;
        int black_cnt = 0;
        int gray_cnt = 0;
        try
        {
            for (int i = 0; i < treeNode.Nodes.Count; i++)
            {
                if (treeNode.Nodes[i].Nodes.Count > 0)
                {
                    treeNode.Nodes[i].ForeColor = scan_and_set_certi_tested_item_color_after_title(treeNode.Nodes[i]);
                }
                if (treeNode.Nodes[i].ForeColor == Color.Blue)
                {
                    blue_cnt += 1;
                }
                else if (treeNode.Nodes[i].ForeColor == Color.Red)
                {
                    red_cnt += 1;
                }
                else if (treeNode.Nodes[i].ForeColor == Color.Black)
                {
                    black_cnt += 1;
                }
                else if (treeNode.Nodes[i].ForeColor == Color.Gray)
                {
                    gray_cnt += 1;
                }
            }
            if (gray_cnt == treeNode.Nodes.Count)
            {
                treeNode.ForeColor = Color.Gray;
            }
            else if (red_cnt > 0)
            {
                treeNode.ForeColor = Color.Red;
            }
            else if (black_cnt > 0)
            {
                treeNode.ForeColor = Color.Black;
            }
            else
            {
                treeNode.ForeColor = Color.Blue;
            }
            if (treeNode.ForeColor == Color.Gray)
            {
                treeNode.Checked = false;
            }
            else
            {
                treeNode.Checked = treeNode.Checked;
            }
        }
        catch (Exception)
        {
            return treeNode.ForeColor;
        }
        return treeNode.ForeColor;
    }

    internal static void limit_rtb_lines(RichTextBox myRTB, int line_num)
    {
        if (myRTB.Lines.Length > line_num)
        {
            int start_idx = myRTB.GetFirstCharIndexFromLine(0);
            int end_idx = myRTB.GetFirstCharIndexFromLine((myRTB.Lines.Length - line_num));
            // The box ends read-only even if it was editable before.
            myRTB.ReadOnly = false;
            myRTB.SelectionStart = start_idx;
            myRTB.SelectionLength = end_idx;
            myRTB.SelectedText = "";
            myRTB.SelectionStart = myRTB.Text.Length;
            myRTB.ScrollToCaret();
            myRTB.ReadOnly = true;
        }
    }

    /// <summary>
    /// Other versions leave the items unchanged, but SelectedIndex is still set to 0, so the list
    /// must not be empty in that case.
    /// </summary>
    internal static void listup_perf_per_scenario(ComboBox myCB, string Version)
    {
        if (Version.Contains("1.0.2") || Version.Contains("1.0.3"))
        {
            myCB.Items.Clear();
            myCB.Items.Add("CERTI_ECHO");
            myCB.Items.Add("CERTI_DL_CNT");
            myCB.Items.Add("NORMAL_UL");
        }
        else if (Version.Contains("1.0.4") || Version.Contains("1.1"))
        {
            myCB.Items.Clear();
            myCB.Items.Add("NORMAL_UL");
        }
        myCB.SelectedIndex = 0;
    }

    internal static void listup_perf_pow_scenario(ComboBox myCB, string Version)
    {
        if (Version.Contains("1.0.2") || Version.Contains("1.0.3"))
        {
            myCB.Items.Clear();
            myCB.Items.Add("NORMAL_UL");
            myCB.Items.Add("CERTI_DL_CNT");
            myCB.Items.Add("CERTI_CW");
        }
        else if (Version.Contains("1.0.4") || Version.Contains("1.1"))
        {
            myCB.Items.Clear();
            myCB.Items.Add("NORMAL_UL");
            myCB.Items.Add("CERTI_CW");
        }
        myCB.SelectedIndex = 0;
    }

    /// <summary>
    /// With 250 or FSK in Text, only the lowest set bit of the mask is kept, searched within 16
    /// bits if Maximum exceeds 255, else within 8: 0xB4 becomes 0x04. A mask with no set bit, or
    /// any other Text, keeps its value.
    /// </summary>
    internal static void set_mac_linkadr_ch_mask(string Text, NumericUpDown myNum)
    {
        int max_8bit = 0xff;
        int mask = (int)myNum.Value;
        int num_bits;
        if (myNum.Maximum > max_8bit)
        {
            num_bits = 0x10;
        }
        else
        {
            num_bits = 8;
        }
        if ((Text.Contains("250") || Text.Contains("FSK")))
        {
            for (int bit = 0; bit < num_bits; bit++)
            {
                if (((mask >> bit) & 1) != 0)
                {
                    mask = (1 << bit);
                    break;
                }
            }
        }
        myNum.Value = mask;
    }

    /// <summary>
    /// Opens the range to 0..1100 first, then clamps val into min..max before applying min, max and
    /// val: min 10, max 20 and val 25 give 20.
    /// </summary>
    internal static void set_beacon_ping_freq_min_max_val_each(NumericUpDown myNum, decimal min, decimal max, decimal val)
    {
        int range_min = 0;
        double range_max = 1100.0;
        myNum.Minimum = range_min;
        myNum.Maximum = (decimal)range_max;
        if (val < min)
        {
            val = min;
        }
        else
        {
            if (val > max)
            {
                val = max;
            }
        }
        myNum.Minimum = min;
        myNum.Maximum = max;
        myNum.Value = val;
    }
}
