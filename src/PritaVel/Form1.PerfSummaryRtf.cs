/*
 * Renders the performance test summary for the current device under test into a rich text box. The
 * title, DUT name and region are appended directly with font and colour settings. The table is
 * assembled as one raw RTF string from prebuilt row definitions, loaded into RTB_TMP, and then
 * handed with the target box to copy_rtf_to_rtf. Results come from the perf object. A first pass
 * folds each section's per-item results into a PASS, FAIL or NOT verdict, and a second pass writes
 * the rows, choosing sections by the DUT type and class label texts. Any exception aborts the
 * build silently, but the zoom and caret reset at the end always run.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Takes the box to fill. The method reads form labels and perf state, writes RTB_TMP and
        /// clears the clipboard, so like any WinForms control access it must run on the UI thread.
        /// </summary>
        private void create_perf_per_summary_table_rtf(RichTextBox rtb)
        {
            // Everything up to the final zoom reset is inside this try. An exception anywhere,
            // including in the helpers it calls, drops the rest of the table without any message,
            // while the title lines already appended stay in the box.
            try
            {
                // Only richTextBox1 is emptied first. For any other box the summary is added after
                // whatever text it already holds.
                if (rtb == richTextBox1 && rtb.Text.Length > 0)
                {
                    rtb.Clear();
                }

                string title = "Performance Test Summary Table";
                int i = 0, j = 0, k = TESTED_PASS;

                // SelectionColor and SelectionFont set the format of the text appended next, so
                // each must be set before its AppendText. The leading tabs indent the title.
                rtb.AppendText("\t\t\t");
                rtb.SelectionColor = Color.DarkBlue;
                rtb.SelectionFont = new Font("Calibri", 20.0f, FontStyle.Bold | FontStyle.Underline);
                rtb.AppendText(title + "\n");
                // Drops back to the small regular font for the DUT name and region lines.
                rtb.SelectionFont = new Font("Calibri", 8.25f, FontStyle.Regular);
                rtb.AppendText("\n" + "\tDUT NAME : " + PrjData.DutName + "\n");
                rtb.AppendText("\tREGION : " + CB_LORA_REGION.Text + "\n");
                rtb.SelectionFont = new Font("Calibri", 8.25f, FontStyle.Regular);
                rtb.AppendText("\n");

                rtb.SelectionColor = Color.Black;

                // Row definition for the PER section. \trowd starts a row, \trgaph208 sets a
                // 208-twip half gap between cells, and each \clbrdr group gives the next cell
                // single-line borders. The nine \cellx values are right cell edges in twips, from
                // 1000 up to 9300, matching the nine columns of hdr_per.
                string hdr_0 = "\\trowd\\trgaph208\\trleft-108" +

                        "\\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 " +
                        "\\trbrdrb\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw10\\brdrcf1 " +
                        "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx1000 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx1900 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx2700 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx3650 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx4650 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx5450 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx6500 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx7850 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx9300 " + "\\intbl \\cell \\ " + "row";


                // Ten-cell row definition for the power grid. Edges fall every 850 twips from 900
                // to 6850, then at 7850 and 9300, so the POW label, the eight channel columns and
                // the Verdict of hdr_pow each get a cell.
                string hdr_0_trapz_item = "\\trowd\\trgaph208\\trleft-108" +

                        "\\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 " +
                        "\\trbrdrb\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw10\\brdrcf1 " +
                        "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx900 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx1750 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx2600 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx3450 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx4300 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx5150 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx6000 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx6850 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx7850 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx9300 " + "\\intbl \\cell \\ " + "row";

                // A single cell spanning to 9300 twips, used for full-width section title rows
                // such as the Tx power label with its verdict.
                string hdr_0_end = "\\trowd\\trgaph208\\trleft-108" +

                        "\\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 " +
                        "\\trbrdrb\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw10\\brdrcf1 " +
                        "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx9300 " + "\\intbl \\cell \\ " + "row";

                // Three cells ending at 900, 7850 and 9300 twips, holding the FREQ label, the
                // average frequency error and its status word.
                string hdr_0_trapz_end = "\\trowd\\trgaph208\\trleft-108" +

                        "\\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 " +
                        "\\trbrdrb\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw10\\brdrcf1 " +
                        "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx900 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx7850 " + "\\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs " +
                        "\\cellx9300 " + "\\intbl \\cell \\ " + "row";


                // Starts the RTF document with a Calibri font table and a one-entry black colour
                // table, then the first PER row definition. The matching closing brace is added
                // only after all rows.
                string strrtf = "{\\rtf1\\fbidis\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Calibri;}" +
                                "{\\f1\\fnil\\fcharset0 Microsoft Calibri;}}{\\colortbl ;\\red0\\green0\\blue0;}\\viewkind4\\uc1" + hdr_0;

                // Upper bound of the Class A row loop below. For END devices it is one less than
                // perf.NUM_LORA_PERF_TEST.
                int MAX_LORA_PERF;
                if (LB_CFG_DUT_TYPE.Text.Contains("END")) MAX_LORA_PERF = perf.NUM_LORA_PERF_TEST - 1;
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY")) MAX_LORA_PERF = 9;
                else MAX_LORA_PERF = 8;

                int cntPingPassed = 0;
                // One display string per power channel column. The eight entries match CH0 to CH7
                // in hdr_pow, and entries left empty render as blank cells.
                string[] rs_pow = { "", "", "", "", "", "", "", "" };
                // Section verdicts start as NOT and change only to PASS or FAIL in the first pass.
                // The Class B and C sections below are written only once their verdict has
                // changed.
                String rs_per_ping = "NOT", rs_per_rxc = "NOT", rs_per_a1 = "NOT", rs_per_a2 = "NOT", rs_gw = "NOT", rs_pow_tot = "NOT";
                // Running sums of per-item result values. A sum above zero with no failure seen is
                // what turns a section verdict to PASS.
                int cnt_per_rxc_pass = 0, cnt_per_a1_pass = 0, cnt_per_a2_pass = 0, cnt_pow_pass = 0, cnt_gw_pass = 0, cnt_freq_pass = 0;

                for (int ch = 0; ch < rs_pow.Length; ch++) rs_pow[ch] = "";

                // Header row for each PER section: nine bold labels, each closed by \cell,
                // matching the nine cells of hdr_0.
                String hdr_per = "\\b  DR   \\b0" + "\\cell " + "\\b Start \\b0" + "\\cell " + "\\b Step\\b0" + "\\cell " + "\\b Stop\\b0" + "\\cell " +
                                "\\b Target\\b0" + "\\cell " + "\\b #Pkt\\b0" + "\\cell " + "\\b Criteria\\b0" + "\\cell " + "\\b Result\\b0" + "\\cell " + "\\b Verdict\\b0" + "\\cell " + "\\" + "row ";

                // Header row for the power grid: POW, CH0 to CH7 and Verdict, ten cells to match
                // hdr_0_trapz_item.
                String hdr_pow = "\\b POW" + "\\b0" + "\\cell " + "\\b CH0" + "\\b0" + "\\cell " + "\\b CH1" + "\\b0" + "\\cell " +
                                "\\b CH2" + "\\b0" + "\\cell " + "\\b CH3" + "\\b0" + "\\cell " + "\\b CH4" + "\\b0" + "\\cell " + "\\b CH5" + "\\b0" + "\\cell " +
                                "\\b CH6" + "\\b0" + "\\cell " + "\\b CH7" + "\\b0" + "\\cell " + "\\b Verdict" + "\\b0" + "\\cell " + "\\" + "row";

                // The tmp_ copies hold the same text as the headers, since strings are immutable.
                // They are what gets passed on and appended.
                String str_title_per_pow; String tmp_hdr_per = hdr_per; String tmp_hdr_pow = hdr_pow;
                // First pass: folds each section's per-item results into a verdict without writing
                // any rows.
                if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                {
                    if (LB_CFG_CLASS.Text.Contains("Class B"))
                    {
                        // Stops at the first TESTED_FAIL and marks the section FAIL. Otherwise
                        // every value is added to cntPingPassed, so results that sum to zero leave
                        // the verdict at NOT. For results pass, pass, fail, the loop adds the two
                        // passes and then breaks with FAIL.
                        for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; ++i)
                        {
                            if (perf.PERF_TEST_RESULT_PING[i] == TESTED_FAIL)
                            {
                                rs_per_ping = "FAIL";
                                break;
                            }
                            cntPingPassed += perf.PERF_TEST_RESULT_PING[i];
                        }

                        if ((rs_per_ping.Contains("FAIL") == false) && (cntPingPassed > 0)) rs_per_ping = "PASS";
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class C"))
                    {
                        // Same rule for the RXC results: the first TESTED_FAIL ends the scan with
                        // FAIL, and otherwise a positive sum gives PASS.
                        for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; ++i)
                        {
                            if (perf.PERF_TEST_RESULT_RXC[i] == TESTED_FAIL)
                            {
                                rs_per_rxc = "FAIL";
                                break;
                            }
                            cnt_per_rxc_pass += perf.PERF_TEST_RESULT_RXC[i];
                        }

                        if ((rs_per_rxc.Contains("FAIL") == false) && (cnt_per_rxc_pass > 0)) rs_per_rxc = "PASS";
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class A"))
                    {
                        // Class A results share one flat array, PERF_TEST_PF_A. RX1 items start at
                        // index 0, RX2 items at perf.IDX_STT_OF_RX2 and power items at
                        // perf.IDX_STT_OF_POW.
                        for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; ++i) // PER test result using RX1 window
                        {
                            if (perf.PERF_TEST_PF_A[i] == TESTED_FAIL)
                            {
                                rs_per_a1 = "FAIL";
                                break;
                            }
                            cnt_per_a1_pass += perf.PERF_TEST_PF_A[i];
                        }

                        if ((rs_per_a1.Contains("FAIL") == false) && (cnt_per_a1_pass > 0)) rs_per_a1 = "PASS";

                        for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; ++i) // PER test result using RX2 window
                        {
                            // Offsets the loop index into the RX2 block, so i = 0 reads
                            // PERF_TEST_PF_A[perf.IDX_STT_OF_RX2].
                            j = i + perf.IDX_STT_OF_RX2;
                            if (perf.PERF_TEST_PF_A[j] == TESTED_FAIL)
                            {
                                rs_per_a2 = "FAIL";
                                break;
                            }
                            cnt_per_a2_pass += perf.PERF_TEST_PF_A[j];
                        }

                        if ((rs_per_a2.Contains("FAIL") == false) && (cnt_per_a2_pass > 0)) rs_per_a2 = "PASS";


                        // The power block is scanned over perf.NUM_POW_ED_TEST_ITEM entries from
                        // IDX_STT_OF_POW. Its verdict fills the Tx power title row later.
                        for (i = 0; i < perf.NUM_POW_ED_TEST_ITEM; ++i) // Tx power test result
                        {
                            j = i + perf.IDX_STT_OF_POW;
                            if (perf.PERF_TEST_PF_A[j] == TESTED_FAIL)
                            {
                                rs_pow_tot = "FAIL";
                                break;
                            }
                            cnt_pow_pass += perf.PERF_TEST_PF_A[j];
                        }

                        if ((rs_pow_tot.Contains("FAIL") == false) && (cnt_pow_pass > 0)) rs_pow_tot = "PASS";
                    }

                    for (i = 0; i < 16; ++i)
                    {
                        if (perf.PERF_ED_FREQ_PF[i] == TESTED_FAIL) break;
                        cnt_freq_pass += perf.PERF_ED_FREQ_PF[i];
                    }

                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    // Gateway PER items are read from PERF_GW_TEST_RESULT with the same
                    // first-failure and positive-sum rule.
                    for (i = 0; i < perf.NUM_GW_PER_TEST_ITEM; ++i)
                    {
                        if (perf.PERF_GW_TEST_RESULT[i] == TESTED_FAIL)
                        {
                            rs_gw = "FAIL";
                            break;
                        }
                        cnt_gw_pass += perf.PERF_GW_TEST_RESULT[i];
                    }

                    if (!rs_gw.Contains("FAIL") && (cnt_gw_pass > 0)) rs_gw = "PASS";

                    if (perf.PERF_GW_FREQ_PF == TESTED_FAIL) cnt_freq_pass = perf.PERF_GW_FREQ_PF;

                    // The gateway power verdict comes from the slot just past the PER items,
                    // PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM], turned into text by
                    // get_result_text_ato_value.
                    rs_pow_tot = get_result_text_ato_value(perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM]);
                }

                String result = "";
                String result_val = "";

                // Second pass: appends the rows for the section chosen by the same DUT type and
                // class tests as the first pass.
                if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                {
                    if (LB_CFG_CLASS.Text.Contains("Class B"))
                    {
                        // Rows are written only for indices below perf.IDX_END_OF_RX1, and only
                        // when the ping verdict is PASS or FAIL. create_perf_per_sub_line receives
                        // the CLB_PER table, the row index, the section title, the header, the
                        // verdict, both row definitions and the item's own result.
                        for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; ++i)
                        {
                            if (i < perf.IDX_END_OF_RX1)
                            {
                                if (rs_per_ping.Contains("PASS") || rs_per_ping.Contains("FAIL"))
                                {
                                    strrtf += create_perf_per_sub_line(
                                            perf.CLB_PER, i, "PER USING PING", tmp_hdr_per, rs_per_ping, hdr_0_end, hdr_0, perf.PERF_TEST_RESULT_PING[i]);
                                }
                            }

                        }
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class C"))
                    {
                        // As for Class B, but with the CLC_PER table, the RXC verdict and
                        // PERF_TEST_RESULT_RXC.
                        for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; ++i)
                        {
                            if (i < perf.IDX_END_OF_RX1)
                            {
                                if (rs_per_rxc.Contains("PASS") || rs_per_rxc.Contains("FAIL"))
                                {
                                    strrtf += create_perf_per_sub_line(
                                        perf.CLC_PER, i, "PER USING RXC", tmp_hdr_per, rs_per_rxc, hdr_0_end, hdr_0, perf.PERF_TEST_RESULT_RXC[i]);
                                }
                            }

                        }
                    }
                    else if (LB_CFG_CLASS.Text.Contains("Class A"))
                    {
                        // Number of channel columns to fill with measured power. Columns at or
                        // past this count keep the empty strings set at the start.
                        int num_pow_ch1 = get_pow_ch_nums();

                        // Unlike Classes B and C, these rows are written whatever the verdicts.
                        // The index range decides the block: RX1 rows first, then RX2 rows, then
                        // power rows.
                        for (i = 0; i < MAX_LORA_PERF; ++i)
                        {
                            if (i < perf.IDX_END_OF_RX1)
                            {
                                strrtf += create_perf_per_sub_line(
                                    perf.RX1_PER, i, "PER USING RX1 WINDOW", tmp_hdr_per, rs_per_a1, hdr_0_end, hdr_0, perf.PERF_TEST_PF_A[i]);

                            }
                            else if (i < perf.IDX_END_OF_RX2)
                            {
                                // The RX2 table is indexed from zero, so the block offset is
                                // removed for it, while the item result is still read at the flat
                                // index i.
                                strrtf += create_perf_per_sub_line(
                                    perf.RX2_PER, (i - perf.IDX_STT_OF_RX2), "PER USING RX2 WINDOW", tmp_hdr_per, rs_per_a2, hdr_0_end, hdr_0, perf.PERF_TEST_PF_A[i]);
                            }
                            else
                            {
                                // Written once, when i first reaches the power block. It adds a
                                // full-width title row with the Tx power label and verdict,
                                // switches to the ten-cell definition, and writes the channel
                                // header row.
                                if (i == perf.IDX_STT_OF_POW) // add row for power item
                                {
                                    result = LB_PERF_TX_POWER.Text + "  :  " + rs_pow_tot;
                                    strrtf = strrtf + hdr_0_end + "\\b " + result + "\\b0 \\cell \\row " + hdr_0_trapz_item;
                                    strrtf += tmp_hdr_pow;
                                }

                                // Position within the power block. When i is two past
                                // perf.IDX_STT_OF_POW, i_pow_ch is 2 and selects row 2 of
                                // LORA_PERF_MEASURED_CH_AV.
                                int i_pow_ch = i - perf.IDX_STT_OF_POW;
                                String Hz_min_val = perf.LORA_PERF_TESTED_POW_CH_CRI_MIN[i_pow_ch].ToString();
                                String Hz_max_val = perf.LORA_PERF_TESTED_POW_CH_CRI_MAX[i_pow_ch].ToString();

                                // An exception while filling channels is swallowed and leaves the
                                // channels already filled in place.
                                try
                                {
                                    for (int ch = 0; ch < num_pow_ch1; ch++)
                                    {
                                        // Measured averages are shown only when the item's result
                                        // is non-zero. Values below rwc.EQUIP_MIN_POW are left
                                        // blank, and others get one decimal with gSepChar replaced
                                        // by a period, so 12.34 shows as 12.3.
                                        if (perf.PERF_TEST_PF_A[i] != 0)
                                            rs_pow[ch] = perf.LORA_PERF_MEASURED_CH_AV[i_pow_ch, ch] < ((double)rwc.EQUIP_MIN_POW) ? "" : perf.LORA_PERF_MEASURED_CH_AV[i_pow_ch, ch].ToString("F1").Replace(gSepChar, ".");
                                        else rs_pow[ch] = "";
                                    }
                                }
                                catch (Exception msg) { }

                                try
                                {
                                    // A failing conversion falls back to the text NOT TESTED
                                    // instead of ending the whole table.
                                    result_val = get_result_text_ato_value(perf.PERF_TEST_PF_A[i]);
                                }
                                catch (Exception ex) { result_val = "NOT TESTED"; }

                                // Rows for the power indices PERF_TX_POW_IDX_6 to _15 are dropped
                                // when their matching LB_PERF_TPOW label is hidden. Every other
                                // power row is shown.
                                int is_tx_pow_visible = 1;

                                if ((i == perf.PERF_TX_POW_IDX_6) && (LB_PERF_TPOW_06.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_7) && (LB_PERF_TPOW_07.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_8) && (LB_PERF_TPOW_08.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_9) && (LB_PERF_TPOW_09.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_10) && (LB_PERF_TPOW_10.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_11) && (LB_PERF_TPOW_11.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_12) && (LB_PERF_TPOW_12.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_13) && (LB_PERF_TPOW_13.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_14) && (LB_PERF_TPOW_14.Visible == false)) is_tx_pow_visible = 0;
                                if ((i == perf.PERF_TX_POW_IDX_15) && (LB_PERF_TPOW_15.Visible == false)) is_tx_pow_visible = 0;

                                // This override shows the row anyway when the LoRa version text
                                // lacks 1.0.2 and the region text contains US, whatever the label
                                // visibility.
                                if (!LB_CFG_LORA_VER.Text.Contains("1.0.2") && LB_CFG_REGION.Text.Contains("US")) is_tx_pow_visible = 1;

                                if (is_tx_pow_visible == 1)
                                {
                                    try { result = " " + perf.PERF_TEST_ITEM_TITLE_BACK_SIMPLE[i]; }
                                    catch (Exception ex) { }

                                    // Power row: the block position in the first cell, then the
                                    // eight channel cells, then the verdict, ten cells in all.
                                    // \fs17 sets 8.5 point text, since RTF font sizes are given in
                                    // half points.
                                    strrtf = strrtf + hdr_0_trapz_item + " " + i_pow_ch.ToString() + "\\cell ";

                                    for (int ch = 0; ch < rs_pow.Length; ch++) strrtf = strrtf + rs_pow[ch].ToString() + "\\cell \\intbl\\fs17 ";

                                    strrtf = strrtf + result_val + "\\cell \\intbl\\fs17 " + "\\row ";
                                    // The frequency error row is added only when the LB_DORRIBEX5020x
                                    // text contains one of the two model strings tested here, and
                                    // this position has a frequency result other than NOT_TESTED.
                                    if (LB_DORRIBEX5020x.Text.Contains("5020B") || LB_DORRIBEX5020x.Text.Contains("5020M"))
                                    {
                                        if (perf.PERF_ED_FREQ_PF[i_pow_ch] != NOT_TESTED)
                                        {
                                            strrtf = strrtf + hdr_0_trapz_end + "FREQ" + "\\cell \\intbl\\fs17 ";
                                            // Average frequency error from column 0 of the
                                            // measurement table, with six decimals and a period as
                                            // the separator.
                                            strrtf = strrtf + "AVG : " + perf.LORA_PERF_MEASURED_ED_FREQ_ERR[i_pow_ch, 0].ToString("F6").Replace(gSepChar, ".") + "\\cell \\intbl\\fs17 ";
                                            strrtf = strrtf
                                                    + ((perf.PERF_ED_FREQ_PF[i_pow_ch] == TESTED_FAIL) ? ("TESTED") : (perf.PERF_ED_FREQ_PF[i_pow_ch] == TESTED_PASS) ? ("TESTED") : "NOT_TESTED") + "\\cell \\intbl\\fs17 ";
                                            strrtf += "\\row ";
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    // Runs one index past the PER items. Indices below perf.NUM_GW_PER_TEST_ITEM
                    // give PER rows, and the last index gives the single power row.
                    for (i = 0; i < perf.NUM_GW_PER_TEST_ITEM + 1; ++i)
                    {
                        if (i < perf.NUM_GW_PER_TEST_ITEM)
                        {
                            strrtf += create_perf_per_sub_line(
                                perf.GW_PER, i, LB_PERF_SENS_RX1.Text, tmp_hdr_per, rs_gw, hdr_0_end, hdr_0, perf.PERF_GW_TEST_RESULT[i]);
                        }
                        else
                        {
                            // A gateway has one power row, always labelled 0.
                            int i_pow_ch = 0;
                            String Hz_min_val = perf.LORA_PERF_GW_TESTED_POW_CRI_MIN.ToString();
                            String Hz_max_val = perf.LORA_PERF_GW_TESTED_POW_CRI_MAX.ToString();

                            try
                            {
                                // Channels are filled only when the power item was tested.
                                // Otherwise all eight cells are cleared.
                                if (perf.PERF_GW_TEST_RESULT[i] != TESTED_NO)
                                {
                                    int num_pow_ch1 = get_pow_ch_nums();
                                    for (int ch = 0; ch < num_pow_ch1; ch++)
                                        rs_pow[ch] = perf.LORA_PERF_GW_MEASURED_CH_AV[ch] < ((double)rwc.EQUIP_MIN_POW) ? "" : perf.LORA_PERF_GW_MEASURED_CH_AV[ch].ToString("F1").Replace(gSepChar, ".");
                                }
                                else
                                    for (int ch = 0; ch < rs_pow.Length; ch++) rs_pow[ch] = "";
                            }
                            catch (Exception msg) { }


                            try
                            {
                                result_val = get_result_text_ato_value(perf.PERF_GW_TEST_RESULT[i]);
                            }
                            catch (Exception ex) { result_val = "NOT TESTED"; }

                            // In this branch i always equals perf.NUM_GW_PER_TEST_ITEM, so the
                            // title row and channel header always precede the gateway power row.
                            if (i == perf.NUM_GW_PER_TEST_ITEM) // add row for power item
                            {
                                result = LB_PERF_TX_POWER.Text + "  :  " + rs_pow_tot;
                                strrtf = strrtf + hdr_0_end + "\\b " + result + "\\b0 \\cell \\row " + hdr_0_trapz_item;
                                strrtf += tmp_hdr_pow;

                            }

                            try
                            {
                                result = " " + perf.PERF_TEST_ITEM_TITLE_BACK_SIMPLE[i];
                            }
                            catch (Exception ex) { }

                            // Same ten-cell layout as the Class A power row.
                            strrtf = strrtf + hdr_0_trapz_item + " " + i_pow_ch.ToString() + "\\cell \\intbl\\fs17 ";
                            for (int ch = 0; ch < rs_pow.Length; ch++) strrtf = strrtf + rs_pow[ch] + "\\cell \\intbl\\fs17 ";
                            strrtf = strrtf + result_val + "\\cell \\intbl\\fs17 " + "\\row ";

                            if (LB_DORRIBEX5020x.Text.Contains("5020B") || LB_DORRIBEX5020x.Text.Contains("5020M"))
                            {
                                // The gateway has one frequency result, PERF_GW_FREQ_PF, and one
                                // average error value at index 0.
                                if (perf.PERF_GW_FREQ_PF != NOT_TESTED)
                                {
                                    strrtf = strrtf + hdr_0_trapz_end + "FREQ" + "\\cell \\intbl\\fs17 ";
                                    strrtf = strrtf + "AVG : " + perf.LORA_PERF_MEASURED_GW_FREQ_ERR[0].ToString("F6").Replace(gSepChar, ".") + "\\cell \\intbl\\fs17 ";
                                    strrtf = strrtf
                                        + ((perf.PERF_GW_FREQ_PF == TESTED_FAIL) ? ("TESTED")
                                            : (perf.PERF_GW_FREQ_PF == TESTED_PASS) ? ("TESTED")
                                            : "NOT_TESTED") + "\\cell \\intbl\\fs17 ";
                                    strrtf += "\\row ";

                                }
                            }
                        }
                    }

                }

                // Ends the last paragraph with two blank lines and closes the RTF group opened at
                // the start of strrtf.
                strrtf += "\\pard\\ltrpar\\f1\\fs17\\par\\par}";
                // Assigning Rtf parses the whole string. Malformed RTF makes the setter throw,
                // which the outer catch swallows, so no table appears.
                RTB_TMP.Rtf = strrtf;
                // The table is built in RTB_TMP and then handed with rtb to copy_rtf_to_rtf.
                // set_pass_fail_text_change then works on the target box.
                copy_rtf_to_rtf(RTB_TMP, rtb);
                set_pass_fail_text_change(rtb);
                try
                {
                    // Clipboard access can throw when another process holds the clipboard, so that
                    // failure is ignored.
                    Clipboard.Clear();
                }
                catch (Exception msg) { }
                // Blocks the calling thread for 100 ms before the view reset.
                Thread.Sleep(100);

            }
            catch (Exception ep) { }

            // Runs even after a swallowed exception: sets the zoom control back to 1.0 and puts
            // the caret at the start with no selection.
            NUM_TEXT_ZOOM.Value = (decimal)1.0;
            rtb.SelectionStart = 0;
            rtb.SelectionLength = 0;

        }
    }
}
