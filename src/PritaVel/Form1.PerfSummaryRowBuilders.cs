/*
 * Turns the stored performance results into report rows. get_perf_summary_result_str_for_html
 * first reduces a range of per-item results to a PASS, FAIL or NOT total for the requested mode.
 * It then walks the items again and appends one row per item through create_perf_per_sub_line,
 * create_perf_pow_sub_line or create_perf_edclk_sub_line. The device type and class labels on the
 * form decide which result arrays and index ranges are read, so they must be set before any call.
 * Each row builder returns one brace-enclosed object ending in a comma, and all data is read from
 * perf, rwc and the form's labels.
 */
using System;
using System.Windows.Forms;

namespace PritaVel
{
    using Exception = System.Exception;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns the concatenated rows for one mode, which is compared against perf.PERRX1_DATA,
        /// PERRX2_DATA, POW_DATA, FRQ_DATA and CLK_DATA. The work runs in two phases, each inside
        /// its own try. The first computes totals and the second emits rows, so a failure in the
        /// first still lets rows be built with the totals left at NOT. A device type label that
        /// contains none of END, GATEWAY or NON-SIGNAL yields an empty string.
        /// </summary>
        private string get_perf_summary_result_str_for_html(int mode)
        {
            string ret_str = "";

            // Only the END Class A row loop reads num. For END it counts the indices from
            // perf.IDX_STT_OF_RX1 up to perf.IDX_END_OF_CLK, so the per-mode range checks inside
            // that loop can reach their items. For any unmatched device type it stays 0.
            int num = 0;
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                num = perf.IDX_END_OF_CLK - perf.IDX_STT_OF_RX1;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                num = 9;
            }

            int i = 0;
            string[] str_temp = new string[8];
            // Each total starts as NOT and turns to FAIL on the first item equal to TESTED_FAIL.
            // It turns to PASS only when no item failed and the summed item values are above zero,
            // so a range whose values sum to zero stays NOT.
            string total_result_perrx1 = "NOT";
            string total_result_perrx1_b = "NOT";
            string total_result_perrx1_c = "NOT";
            string total_result_perrx1_a = "NOT";
            string total_result_perrx2_a = "NOT";
            string total_result_pow_a = "NOT";
            string total_result_clk_a = "NOT";
            // These hold the sum of the non-failing values seen before any failure. Only whether
            // the sum is above zero matters, because that alone promotes a total to PASS.
            int tr_val1b = 0;
            int tr_val1c = 0;
            int tr_val1a = 0, tr_val2a = 0, tr_valpowa = 0, tr_valfreqa = 0, tr_valclka = 0, tr_val1gw = 0, tr_val2gw = 0;
            int sindex = 0;
            string str_temp1 = "";

            for (int i2 = 0; i2 < str_temp.Length; i2++)
                str_temp[i2] = "";

            try
            {
                if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                {
                    if (LB_CFG_CLASS.Text.Contains("Class B"))
                    {
                        // Class B reads perf.PERF_TEST_RESULT_PING from index 0 for as many items
                        // as the RX1 range holds. The break on the first failure leaves the sum
                        // partial, which has no effect because FAIL is kept by the check that
                        // follows.
                        for (i = 0; i < perf.IDX_END_OF_RX1 - perf.IDX_STT_OF_RX1; i++)
                        {
                            if (perf.PERF_TEST_RESULT_PING[i] == TESTED_FAIL)
                            {
                                total_result_perrx1_b = "FAIL";
                                break;
                            }
                            else
                            {
                                tr_val1b += perf.PERF_TEST_RESULT_PING[i];
                            }
                        }
                        // The PASS promotion is skipped only when the loop has set FAIL. A zero
                        // sum leaves the total at NOT, and then no Class B rows are emitted in the
                        // second phase.
                        if (!total_result_perrx1_b.Contains("FAIL"))
                        {
                            if (tr_val1b > 0) total_result_perrx1_b = "PASS";
                        }
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class C"))
                    {
                        // Class C applies the same rule to perf.PERF_TEST_RESULT_RXC, over the
                        // same count of items starting at index 0.
                        for (i = 0; i < perf.IDX_END_OF_RX1 - perf.IDX_STT_OF_RX1; i++)
                        {
                            if (perf.PERF_TEST_RESULT_RXC[i] == TESTED_FAIL)
                            {
                                total_result_perrx1_c = "FAIL";
                                break;
                            }
                            else
                            {
                                tr_val1c += perf.PERF_TEST_RESULT_RXC[i];
                            }
                        }
                        if (!total_result_perrx1_c.Contains("FAIL"))
                        {
                            if (tr_val1c > 0) total_result_perrx1_c = "PASS";
                        }
                    }
                    else
                    {
                        // Any class other than B or C computes only the one total that the
                        // requested mode needs. Each is wrapped in its own try, so a bad index
                        // only shows a debug message and leaves that total at NOT.
                        if (mode == perf.PERRX1_DATA)
                        {
                            try
                            {
                                for (i = 0; i < perf.IDX_END_OF_RX1 - perf.IDX_STT_OF_RX1; i++)
                                {
                                    if (perf.PERF_TEST_PF_A[i] == TESTED_FAIL)
                                    {
                                        total_result_perrx1_a = "FAIL";
                                        break;
                                    }
                                    else
                                    {
                                        tr_val1a += perf.PERF_TEST_PF_A[i];
                                    }
                                }
                                if (!total_result_perrx1_a.Contains("FAIL"))
                                {
                                    if (tr_val1a > 0) total_result_perrx1_a = "PASS";
                                }
                            }
                            catch (Exception ex)
                            {
                                // The error dialog appears only while the debug check box is
                                // visible. Otherwise the exception is swallowed and the method
                                // continues with the totals reached so far.
                                if (CK_SHOW_DEBUG_WIN.Visible)
                                    System.Windows.Forms.MessageBox.Show("rx1_er\n" + ex.ToString());
                            }
                        }
                        else if (mode == perf.PERRX2_DATA)
                        {
                            try
                            {
                                // RX2 items are read from perf.PERF_TEST_PF_A at an offset of
                                // perf.IDX_STT_OF_RX2, with the count taken from the RX1 range
                                // length. Example: with an RX2 start of 8, i = 0 reads slot 8 and
                                // i = 2 reads slot 10.
                                for (i = 0; i < perf.IDX_END_OF_RX1 - perf.IDX_STT_OF_RX1; i++)
                                {
                                    sindex = i + perf.IDX_STT_OF_RX2;
                                    if (perf.PERF_TEST_PF_A[sindex] == TESTED_FAIL)
                                    {
                                        total_result_perrx2_a = "FAIL";
                                        break;
                                    }
                                    else
                                    {
                                        tr_val2a += perf.PERF_TEST_PF_A[sindex];
                                    }
                                }
                                if (!total_result_perrx2_a.Contains("FAIL"))
                                {
                                    if (tr_val2a > 0) total_result_perrx2_a = "PASS";
                                }
                            }
                            catch (Exception ex)
                            {
                                if (CK_SHOW_DEBUG_WIN.Visible)
                                    System.Windows.Forms.MessageBox.Show("rx2_er\n" + ex.ToString());
                            }
                        }
                        else if (mode == perf.POW_DATA)
                        {
                            try
                            {
                                // Power items are read from perf.PERF_TEST_PF_A starting at
                                // perf.IDX_STT_OF_POW, for perf.NUM_POW_ED_TEST_ITEM items.
                                for (i = 0; i < perf.NUM_POW_ED_TEST_ITEM; i++)
                                {
                                    sindex = i + perf.IDX_STT_OF_POW;
                                    if (perf.PERF_TEST_PF_A[sindex] == TESTED_FAIL)
                                    {
                                        total_result_pow_a = "FAIL";
                                        break;
                                    }
                                    else
                                    {
                                        tr_valpowa += perf.PERF_TEST_PF_A[sindex];
                                    }
                                }
                                if (!total_result_pow_a.Contains("FAIL"))
                                {
                                    if (tr_valpowa > 0) total_result_pow_a = "PASS";
                                }
                            }
                            catch (Exception ex)
                            {
                                if (CK_SHOW_DEBUG_WIN.Visible)
                                    System.Windows.Forms.MessageBox.Show("pow_er\n" + ex.ToString());
                            }
                        }
                        else if (mode == perf.FRQ_DATA)
                        {
                            try
                            {
                                // The frequency branch scans perf.PERF_ED_FREQ_PF from index 0 and
                                // sets no total string. The frequency rows built later take each
                                // verdict directly from that array inside
                                // create_perf_pow_sub_line.
                                for (i = 0; i < perf.NUM_POW_ED_TEST_ITEM; i++)
                                {
                                    if (perf.PERF_ED_FREQ_PF[i] == TESTED_FAIL)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        tr_valfreqa += perf.PERF_ED_FREQ_PF[i];
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                if (CK_SHOW_DEBUG_WIN.Visible)
                                    System.Windows.Forms.MessageBox.Show("freq_er\n" + ex.ToString());
                            }
                        }
                        else if (mode == perf.CLK_DATA)
                        {
                            try
                            {
                                // This runs on every clock request before the clock items are
                                // scanned, and so before the row phase reads
                                // perf.Perf_ed_clk_summary_title for its field names.
                                init_ed_clk_test_result_title();

                                for (i = 0; i < perf.NUM_CLK_ED_TEST_ITEM; i++)
                                {
                                    // Clock results sit in perf.PERF_TEST_PF_A starting at
                                    // perf.IDX_STT_OF_CLK, for perf.NUM_CLK_ED_TEST_ITEM items.
                                    sindex = i + perf.IDX_STT_OF_CLK;
                                    if (perf.PERF_TEST_PF_A[sindex] == TESTED_FAIL)
                                    {
                                        total_result_clk_a = "FAIL";
                                        break;
                                    }
                                    else
                                    {
                                        tr_valclka += perf.PERF_TEST_PF_A[sindex];
                                    }
                                }
                                if (!total_result_clk_a.Contains("FAIL"))
                                {
                                    if (tr_valclka > 0) total_result_clk_a = "PASS";
                                }
                            }
                            catch (Exception ex)
                            {
                                if (CK_SHOW_DEBUG_WIN.Visible)
                                    System.Windows.Forms.MessageBox.Show("clk_er\n" + ex.ToString());
                            }
                        }
                    }
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    // Gateway PER items are the first perf.NUM_GW_PER_TEST_ITEM slots of
                    // perf.PERF_GW_TEST_RESULT. The slot right after them holds the power result,
                    // which is read by the POW_DATA branch and by create_perf_pow_sub_line.
                    if (mode == perf.PERRX1_DATA)
                    {
                        for (i = 0; i < perf.NUM_GW_PER_TEST_ITEM; i++)
                        {
                            if (perf.PERF_GW_TEST_RESULT[i] == TESTED_FAIL)
                            {
                                total_result_perrx1 = "FAIL";
                                break;
                            }
                            else
                            {
                                tr_val1gw += perf.PERF_GW_TEST_RESULT[i];
                            }
                        }
                        if (!total_result_perrx1.Contains("FAIL"))
                        {
                            if (tr_val1gw > 0) total_result_perrx1 = "PASS";
                        }
                        // The gateway frequency verdict is copied into tr_valfreqa only when it
                        // equals TESTED_FAIL.
                        if (perf.PERF_GW_FREQ_PF == TESTED_FAIL)
                        {
                            tr_valfreqa = perf.PERF_GW_FREQ_PF;
                        }
                    }
                    else if (mode == perf.POW_DATA)
                    {
                        // For gateways the power total is the text that get_result_text_ato_value
                        // gives for the slot at index perf.NUM_GW_PER_TEST_ITEM. The frequency
                        // branch stores its text in the same variable.
                        total_result_pow_a = get_result_text_ato_value(perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM]);
                    }
                    else if (mode == perf.FRQ_DATA)
                    {
                        total_result_pow_a = get_result_text_ato_value(perf.PERF_GW_FREQ_PF);
                    }
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
                {

                }
            }
            catch (Exception ex)
            {
                // A failure anywhere in the totals phase is reported only in debug. The row phase
                // below still runs with whatever totals had been set.
                if (CK_SHOW_DEBUG_WIN.Visible)
                    System.Windows.Forms.MessageBox.Show("get_perf_summary_result_str_for_html() err1\n" + ex.ToString());
            }

            try
            {
                if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                {
                    if (LB_CFG_CLASS.Text.Contains("Class B"))
                    {
                        // Class B loops up to perf.NUM_ED_PER_TEST_ITEM but emits only indices
                        // below perf.IDX_END_OF_RX1, and only when the total became PASS or FAIL.
                        // mode is not consulted, so a Class B device gets the same PER rows for
                        // every mode.
                        for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
                        {
                            if (i < perf.IDX_END_OF_RX1)
                            {
                                if (total_result_perrx1_b.Contains("PASS") || total_result_perrx1_b.Contains("FAIL"))
                                {
                                    // Each row passes the PER kind, the item index, a fixed label,
                                    // the shared total and the item's own result to
                                    // create_perf_per_sub_line. str_temp1 is always an empty
                                    // string here.
                                    ret_str += create_perf_per_sub_line(perf.CLB_PER, i, "PER USING PING", str_temp1, total_result_perrx1_b, "", "", perf.PERF_TEST_RESULT_PING[i]);
                                }
                            }
                        }
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class C"))
                    {
                        for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)
                        {
                            if (i < perf.IDX_END_OF_RX1)
                            {
                                if (total_result_perrx1_c.Contains("PASS") || total_result_perrx1_c.Contains("FAIL"))
                                {
                                    ret_str += create_perf_per_sub_line(perf.CLC_PER, i, "PER USING RXC", str_temp1, total_result_perrx1_c, "", "", perf.PERF_TEST_RESULT_RXC[i]);
                                }
                            }
                        }
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class A"))
                    {
                        try
                        {
                            // Walks every index below num and keeps only those inside the range of
                            // the requested mode. The inner handlers show their dialog whether or
                            // not debugging is on, and the loop then moves on to the next index.
                            for (i = 0; i < num; i++)
                            {
                                if (mode == perf.PERRX1_DATA)
                                {
                                    try
                                    {
                                        if (i < perf.IDX_END_OF_RX1)
                                        {
                                            // RX1 rows use the absolute index i both as the row
                                            // number and as the index into perf.PERF_TEST_PF_A.
                                            ret_str += create_perf_per_sub_line(perf.RX1_PER, i, "PER USING RX1 WINDOW", str_temp1, total_result_perrx1_a, "", "", perf.PERF_TEST_PF_A[i]);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Windows.Forms.MessageBox.Show("get_perf_summary_result_str_for_html() errx1\n" + ex.ToString());
                                    }
                                }
                                else if (mode == perf.PERRX2_DATA)
                                {
                                    try
                                    {
                                        if ((i >= perf.IDX_STT_OF_RX2) && (i < perf.IDX_END_OF_RX2))
                                        {
                                            // RX2 rows are numbered from zero by subtracting
                                            // perf.IDX_STT_OF_RX2, while the result is still read
                                            // at the absolute index. Example: with the RX2 range
                                            // starting at 8, i = 8 gives row 0 from slot 8.
                                            ret_str += create_perf_per_sub_line(perf.RX2_PER, i - perf.IDX_STT_OF_RX2, "PER USING RX2 WINDOW", str_temp1, total_result_perrx2_a, "", "", perf.PERF_TEST_PF_A[i]);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Windows.Forms.MessageBox.Show("get_perf_summary_result_str_for_html() errx2\n" + ex.ToString());
                                    }
                                }
                                else if (mode == perf.POW_DATA)
                                {
                                    try
                                    {
                                        // Power and frequency rows both cover the power index
                                        // range. create_perf_pow_sub_line takes the absolute index
                                        // and subtracts perf.IDX_STT_OF_POW itself.
                                        if ((i >= perf.IDX_STT_OF_POW) && (i < perf.IDX_END_OF_POW))
                                        {
                                            ret_str += create_perf_pow_sub_line(mode, i);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Windows.Forms.MessageBox.Show("get_perf_summary_result_str_for_html() erpow\n" + ex.ToString());
                                    }
                                }
                                else if (mode == perf.FRQ_DATA)
                                {
                                    try
                                    {
                                        if ((i >= perf.IDX_STT_OF_POW) && (i < perf.IDX_END_OF_POW))
                                        {
                                            ret_str += create_perf_pow_sub_line(mode, i);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Windows.Forms.MessageBox.Show("get_perf_summary_result_str_for_html() erpow2\n" + ex.ToString());
                                    }
                                }
                                else if (mode == perf.CLK_DATA)
                                {
                                    try
                                    {

                                        // Clock rows pass the absolute index, and
                                        // create_perf_edclk_sub_line checks the clock range again
                                        // before building anything.
                                        if ((i >= perf.IDX_STT_OF_CLK) && (i < perf.IDX_END_OF_CLK))
                                        {
                                            ret_str += create_perf_edclk_sub_line(mode, i);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Windows.Forms.MessageBox.Show("get_perf_summary_result_str_for_html() erclk\n" + ex.ToString());
                                    }
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            if (CK_SHOW_DEBUG_WIN.Visible)
                                System.Windows.Forms.MessageBox.Show("get_perf_summary_result_str_for_html() er2_1\n" + ex.ToString());
                        }
                    }
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    // The loop runs one step past perf.NUM_GW_PER_TEST_ITEM, but PER rows stop
                    // below that count. A power or frequency row is emitted only once, at i == 0,
                    // always with item index 0.
                    for (i = 0; i < perf.NUM_GW_PER_TEST_ITEM + 1; i++)
                    {
                        if (mode == perf.PERRX1_DATA)
                        {
                            if (i < perf.NUM_GW_PER_TEST_ITEM)
                            {
                                // The gateway row label is taken from the text of
                                // LB_PERF_SENS_RX1, and the shared gateway total goes with every
                                // row.
                                ret_str += create_perf_per_sub_line(perf.GW_PER, i, LB_PERF_SENS_RX1.Text, str_temp1, total_result_perrx1, "", "", perf.PERF_GW_TEST_RESULT[i]);
                            }
                        }
                        if (mode == perf.POW_DATA || mode == perf.FRQ_DATA)
                        {
                            if (i == 0)
                            {
                                ret_str += create_perf_pow_sub_line(mode, 0);
                            }
                        }
                    }
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
                {

                }

            }
            catch (Exception ex)
            {
                if (CK_SHOW_DEBUG_WIN.Visible)
                    System.Windows.Forms.MessageBox.Show("get_perf_summary_result_str_for_html() err2\n" + ex.ToString());
            }

            // Returns an empty string when no row was produced or when every step threw.
            return ret_str;
        }

        /// <summary>
        /// Builds one power or frequency row. For END devices item_idx is an absolute index into
        /// the item arrays; for gateways there is a single row. Nothing is returned for indices
        /// below perf.IDX_STT_OF_POW, for hidden power items, for classes other than A, for a
        /// NON-SIGNAL device, or for a type that is neither power nor frequency.
        /// </summary>
        private string create_perf_pow_sub_line(int type, int item_idx)
        {
            string ret_str = "";
            int pow_data_idx = 0;
            string pow_data_verdict = "NOT TESTED";

            int pow_ch_nums = 0;
            int i;
            int pch_vision = 0;

            // The channel count from get_pow_ch_nums sizes pow_data and bounds every channel loop.
            // A negative count would make the array allocation throw.
            pow_ch_nums = get_pow_ch_nums();

            string[] pow_data = new string[pow_ch_nums];


            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if (LB_CFG_CLASS.Text.Contains("Class A"))
                {
                    if ((item_idx >= perf.IDX_STT_OF_POW))
                    {
                        // pow_data_idx is the row number inside the power range. Example: with
                        // perf.IDX_STT_OF_POW at 20, item_idx 23 gives pow_data_idx 3 and the
                        // index text Index3.
                        pow_data_idx = item_idx - perf.IDX_STT_OF_POW;
                        // Items at perf.PERF_TX_POW_IDX_6 through _15 count as visible only when
                        // their matching LB_PERF_TPOW label is visible. Every other power item
                        // stays visible.
                        pch_vision = 1; //  Normal 

                        if (item_idx == perf.PERF_TX_POW_IDX_6)
                            pch_vision = LB_PERF_TPOW_06.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_7)
                            pch_vision = LB_PERF_TPOW_07.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_8)
                            pch_vision = LB_PERF_TPOW_08.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_9)
                            pch_vision = LB_PERF_TPOW_09.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_10)
                            pch_vision = LB_PERF_TPOW_10.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_11)
                            pch_vision = LB_PERF_TPOW_11.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_12)
                            pch_vision = LB_PERF_TPOW_12.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_13)
                            pch_vision = LB_PERF_TPOW_13.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_14)
                            pch_vision = LB_PERF_TPOW_14.Visible == true ? 1 : 0;
                        if (item_idx == perf.PERF_TX_POW_IDX_15)
                            pch_vision = LB_PERF_TPOW_15.Visible == true ? 1 : 0;
                        // When the version label lacks that text and the region label contains US,
                        // every item is made visible, overriding the label checks above. This must
                        // stay after those checks or it would be undone.
                        if (!LB_CFG_LORA_VER.Text.Contains("1.0.2"))
                            if (LB_CFG_REGION.Text.Contains("US"))
                                pch_vision = 1;

                        if (pch_vision == 1)
                        {
                            if (type == perf.POW_DATA)
                            {
                                for (i = 0; i < pow_ch_nums; i++)
                                {
                                    // Channel values are filled only for items whose result is
                                    // non-zero. Readings below rwc.EQUIP_MIN_POW are left blank.
                                    // Others get one decimal, with gSepChar replaced by a dot, so
                                    // 14.26 is written as 14.3.
                                    if (perf.PERF_TEST_PF_A[item_idx] != 0)
                                    {
                                        pow_data[i] = perf.LORA_PERF_MEASURED_CH_AV[pow_data_idx, i] < rwc.EQUIP_MIN_POW
                                            ? ""
                                            : perf.LORA_PERF_MEASURED_CH_AV[pow_data_idx, i].ToString("F1").Replace(gSepChar, ".");
                                    }
                                    else
                                    {
                                        pow_data[i] = "";
                                    }
                                }
                                try
                                {
                                    // get_result_text_ato_value turns the stored result into text.
                                    // If it throws, the verdict falls back to NOT TESTED.
                                    pow_data_verdict = get_result_text_ato_value(perf.PERF_TEST_PF_A[item_idx]);
                                }
                                catch (Exception)
                                {
                                    pow_data_verdict = "NOT TESTED";
                                }
                                // Fields are written as PowerIndex, then the channels, then
                                // Verdict, and the row closes with a trailing comma. The last
                                // channel is named RX2 and the earlier ones CH00, CH01 and so on,
                                // so with three channels the names are CH00, CH01 and RX2.
                                ret_str = ret_str + "{";
                                ret_str = ret_str + "\"PowerIndex\":\"Index" + pow_data_idx.ToString() + "\",";

                                for (i = 0; i < pow_ch_nums; i++)
                                {
                                    if (i == pow_ch_nums - 1)
                                        ret_str = ret_str + "\"RX2\":\"" + pow_data[i].ToString() + "\",";
                                    else
                                        ret_str = ret_str + "\"CH" + i.ToString("00") + "\":\"" + pow_data[i].ToString() + "\",";
                                }
                                ret_str = ret_str + "\"Verdict\":\"" + pow_data_verdict + "\"},";
                            }
                            else if (type == perf.FRQ_DATA)
                            {
                                // Frequency rows name their fields from
                                // perf.Perf_freq_summary_title. The first entry names the index
                                // field, entries 1 to 3 name the three measured errors, and the
                                // last names the verdict. Reading entry 3 requires at least four
                                // entries.
                                pow_data_idx = item_idx - perf.IDX_STT_OF_POW;

                                try
                                {
                                    pow_data_verdict = get_result_text_ato_value(perf.PERF_ED_FREQ_PF[pow_data_idx]);
                                }
                                catch (Exception)
                                {
                                    pow_data_verdict = "NOT TESTED";
                                }
                                ret_str = ret_str + "{";
                                ret_str = ret_str + "\"" + perf.Perf_freq_summary_title[0] + "\":\"Index" + pow_data_idx.ToString() + "\",";

                                for (i = 0; i < 3; i++)
                                {
                                    // A measured error of exactly 0.0 is written as an empty
                                    // string; any other value is written with six decimals and a
                                    // dot separator.
                                    if (perf.LORA_PERF_MEASURED_ED_FREQ_ERR[pow_data_idx, i] != 0.0)
                                        ret_str = ret_str + "\"" + perf.Perf_freq_summary_title[i + 1] + "\":\"" + perf.LORA_PERF_MEASURED_ED_FREQ_ERR[pow_data_idx, i].ToString("F6").Replace(gSepChar, ".") + "\",";
                                    else
                                        ret_str = ret_str + "\"" + perf.Perf_freq_summary_title[i + 1] + "\":\"" + "" + "\",";
                                }

                                ret_str = ret_str + "\"" + perf.Perf_freq_summary_title[perf.Perf_freq_summary_title.Length - 1] + "\":\"" + pow_data_verdict + "\"},";
                            }
                        }
                    }
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                // Gateways produce one power row with index 0, read from
                // perf.LORA_PERF_GW_MEASURED_CH_AV rather than the END per-item table.
                pow_ch_nums = get_pow_ch_nums();
                pow_data_idx = 0;


                if (type == perf.POW_DATA)
                {
                    try
                    {
                        // Readings are filled only when the gateway power slot is not TESTED_NO;
                        // otherwise every channel is written as an empty string. Values below
                        // rwc.EQUIP_MIN_POW are blanked as for END devices.
                        if (perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM] != TESTED_NO)
                        {
                            for (i = 0; i < pow_ch_nums; i++)
                            {
                                pow_data[i] = perf.LORA_PERF_GW_MEASURED_CH_AV[i] < rwc.EQUIP_MIN_POW
                                    ? ""
                                    : perf.LORA_PERF_GW_MEASURED_CH_AV[i].ToString("F1").Replace(gSepChar, ".");
                            }
                        }
                        else
                        {
                            for (i = 0; i < pow_ch_nums; i++)
                            {
                                pow_data[i] = "";
                            }
                        }
                    }
                    catch (Exception)
                    {

                    }
                    try
                    {
                        // The verdict comes from the same gateway power slot that
                        // get_perf_summary_result_str_for_html uses for its power total.
                        pow_data_verdict = get_result_text_ato_value(perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM]);
                    }
                    catch (Exception)
                    {
                        pow_data_verdict = "NOT TESTED";
                    }

                    ret_str = ret_str + "{";
                    ret_str = ret_str + "\"PowerIndex\":\"Index" + pow_data_idx.ToString() + "\",";
                    for (i = 0; i < pow_ch_nums; i++)
                    {
                        if (i == pow_ch_nums - 1)
                            ret_str = ret_str + "\"RX2\":\"" + pow_data[i].ToString() + "\",";
                        else
                            ret_str = ret_str + "\"CH" + i.ToString("00") + "\":\"" + pow_data[i].ToString() + "\",";
                    }
                    ret_str = ret_str + "\"Verdict\":\"" + pow_data_verdict + "\"},";
                }
                else if (type == perf.FRQ_DATA)
                {
                    myDebug_msg("create_perf_pow_sub_line mode=3");
                    try
                    {
                        pow_data_verdict = get_result_text_ato_value(perf.PERF_GW_FREQ_PF);
                    }
                    catch (Exception)
                    {
                        pow_data_verdict = "NOT TESTED";
                    }
                    ret_str = ret_str + "{";
                    // The gateway frequency row always uses Index0 and names its three error
                    // fields CH00 to CH02 rather than taking them from the title array. Zero
                    // errors are left empty, as in the END case.
                    ret_str = ret_str + "\"PowerIndex\":\"Index0\",";

                    for (i = 0; i < 3; i++)
                    {
                        if (perf.LORA_PERF_MEASURED_GW_FREQ_ERR[i] != 0.0)
                            ret_str = ret_str + "\"CH" + i.ToString("00") + "\":\"" + perf.LORA_PERF_MEASURED_GW_FREQ_ERR[i].ToString("F6").Replace(gSepChar, ".") + "\",";
                        else
                            ret_str = ret_str + "\"CH" + i.ToString("00") + "\":\"" + "" + "\",";
                    }

                    // The verdict comes from perf.PERF_GW_FREQ_PF and is written under the fixed
                    // name Verdict, closing the row with a trailing comma.
                    ret_str = ret_str + "\"Verdict\":\"" + pow_data_verdict + "\"},";
                }

            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
            {
            }

            return ret_str;
        }
        /// <summary>
        /// Builds one clock row for an END Class A item whose absolute index lies in the clock
        /// range, and returns an empty string in every other case. The first field is a short code
        /// cut from the item's label text. One value follows for each middle entry of
        /// perf.Perf_ed_clk_summary_title, and the verdict comes last.
        /// </summary>
        private string create_perf_edclk_sub_line(int type, int item_idx)
        {
            string ret_str = "";
            int clk_data_idx;
            string clk_data_verdict = "NOT TESTED";

            int i;

            // Only type 4 can produce a row; any other type returns an empty string at once.
            if (type != 4)
                return ret_str;

            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if (LB_CFG_CLASS.Text.Contains("Class A"))
                {
                    if ((item_idx >= perf.IDX_STT_OF_CLK) && (item_idx < perf.IDX_END_OF_CLK))
                    {
                        clk_data_idx = item_idx - perf.IDX_STT_OF_CLK;

                        int pch_vison = 1; //  Normal 
                        string clock_str = "";
                        // The code is cut from the text of the item's label in
                        // perf.PerfTestItemLB. It takes four characters when the text contains
                        // DR10 to DR14 and three otherwise. Example: text beginning DR12 gives
                        // DR12, and text beginning DR5 gives DR5.
                        string temp = perf.PerfTestItemLB[item_idx].Text;
                        if (temp.Length > 0)
                        {
                            if (temp.Contains("DR10") || temp.Contains("DR11") || temp.Contains("DR12") || temp.Contains("DR13") || temp.Contains("DR14"))
                                clock_str = temp.Substring(0, 4);
                            else
                                clock_str = temp.Substring(0, 3);
                            myDebug_msg("create_perf_edclk_sub_line()" + clock_str);
                        }

                        // A row is written only when a code was cut, meaning the label text was
                        // not empty.
                        if ((clock_str.Length > 0) && (pch_vison == 1))
                        {

                            try
                            {
                                clk_data_verdict = get_result_text_ato_value(perf.PERF_TEST_PF_A[item_idx]);
                            }
                            catch (Exception)
                            {
                                clk_data_verdict = "NOT TESTED";
                            }

                            ret_str = ret_str + "{";
                            ret_str = ret_str + "\"" + perf.Perf_ed_clk_summary_title[0] + "\":\"" + clock_str + "\",";

                            // Covers every title except the first and last, reading the value at
                            // [clk_data_idx, i, 1] for each. A value from 0 to 1 inclusive is
                            // written with three decimals, so 0.0126 gives 0.013. Any other value
                            // leaves the field empty and resets the verdict to NOT TESTED, even if
                            // a PASS or FAIL text was already read.
                            for (i = 0; i < perf.Perf_ed_clk_summary_title.Length - 2; i++)
                            {
                                {
                                    if ((perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[clk_data_idx, i, 1] >= 0) && (perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[clk_data_idx, i, 1] <= 1))
                                        ret_str = ret_str + "\"" + perf.Perf_ed_clk_summary_title[i + 1] + "\":\"" + perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[clk_data_idx, i, 1].ToString("F3").Replace(gSepChar, ".") + "\",";
                                    else
                                    {
                                        ret_str = ret_str + "\"" + perf.Perf_ed_clk_summary_title[i + 1] + "\":\"" + "" + "\",";
                                        clk_data_verdict = "NOT TESTED";
                                    }
                                }
                            }

                            // The last title names the verdict field, and the row closes with a
                            // trailing comma in the same way as the power rows.
                            ret_str = ret_str + "\"" + perf.Perf_ed_clk_summary_title[perf.Perf_ed_clk_summary_title.Length - 1] + "\":\"" + clk_data_verdict + "\"},";
                        }
                    }
                }
            }
            // Returns an empty string whenever no row was built.
            return ret_str;
        }
    }
}
