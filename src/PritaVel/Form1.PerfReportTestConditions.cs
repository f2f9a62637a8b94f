/*
 * Writes the title and the test-condition block that come before each performance test result in
 * the report. write_perf_ext_bar_and_test_cond_title takes a test row index, and the index decides
 * the layout: receive-sensitivity and clock-offset rows share one layout, while transmit-power
 * rows get their own. Both layouts read the form controls at call time (DUT type, region,
 * operator, class, channel masks and test settings). Each puts a bold title box into richTextBox1
 * and RTB_TMP and can also send the title to the HTML writer. It then appends labelled lines
 * through myAddText, with set_mytext_summary_format applied before almost every line. Any
 * exception is caught and logged with myDebug_msg and is not rethrown, so lines already appended
 * before the failure stay in the report.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.IO.Compression;
using Microsoft.Win32;

using CefSharp;
using CefSharp.WinForms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace PritaVel
{
    public partial class Form1
    {
        /* WRITE TITLE */
        private void write_perf_ext_bar_and_test_cond_title(int index)
        {
            // The whole body sits in one try block, and the ranges come from perf. Indices from
            // IDX_STT_OF_RX1 up to IDX_END_OF_RX2, or from IDX_STT_OF_CLK up to IDX_END_OF_CLK,
            // take the sensitivity layout. Other indices at or above IDX_STT_OF_POW take the power
            // layout. An index that matches neither range writes nothing at all.
            try
            {
                // title_str is read again after the title is written. The end-device target-mask
                // check searches it for "FSK" and "250", because in the sensitivity layout it ends
                // with the data-rate text of the row.
                String title_str = "";
                String datarate_str = "";
                // The class label is held under the name channel. Later checks look in it for
                // "Class B" and "Class C" to drop or swap lines. These four strings are read once
                // on entry, so all later branching uses the form state as it was at that moment.
                String channel = GetText(LB_CFG_CLASS);
                String region = GetText(LB_CFG_REGION);
                // device_mode comes from CB_DORRIBEX5020_MODE, while the printed DUT TYPE line and the
                // gate on the protocol block come from LB_CFG_DUT_TYPE. The branch taken and the
                // text printed can therefore come from different controls.
                String device_mode = GetText(CB_DORRIBEX5020_MODE);
                String operator_mode = GetText(CB_OPERATOR);

                String mask_str = "";
                /* write the title bar of Sensitivty test */
                if (rwc.Dlg_GetVis(NUM_RF_CH_MASK_0))
                {
                    mask_str = mask_str + "M0" + ":0x" + GetText(NUM_RF_CH_MASK_0);
                }

                if (rwc.Dlg_GetVis(NUM_RF_CH_MASK_1))
                {
                    mask_str = mask_str + "/M1" + ":0x" + GetText(NUM_RF_CH_MASK_1);
                }

                if (rwc.Dlg_GetVis(NUM_RF_CH_MASK_2))
                {
                    mask_str = mask_str + "/M2" + ":0x" + GetText(NUM_RF_CH_MASK_2);
                }

                if (rwc.Dlg_GetVis(NUM_RF_CH_MASK_3))
                {
                    mask_str = mask_str + "/M3" + ":0x" + GetText(NUM_RF_CH_MASK_3);
                }

                if (rwc.Dlg_GetVis(NUM_RF_CH_MASK_4))
                {
                    mask_str = mask_str + "/M4" + ":0x" + GetText(NUM_RF_CH_MASK_4);
                }

                if (region.Contains("CN") && rwc.Dlg_GetVis(NUM_RF_CH_MASK_5))
                {
                    mask_str = mask_str + "/M5" + ":0x" + GetText(NUM_RF_CH_MASK_5);
                }


                // && binds tighter than ||, so this reads as two half-open ranges: RX1 through
                // RX2, or the clock range. It is tested before the power branch. A clock index
                // that is also at or above IDX_STT_OF_POW therefore still gets this sensitivity
                // layout.
                if ((index >= perf.IDX_STT_OF_RX1) && (index < perf.IDX_END_OF_RX2) ||
                    (index >= perf.IDX_STT_OF_CLK) && (index < perf.IDX_END_OF_CLK) )
                {
                    // The title font is set here, before the title box is drawn. It is set again
                    // to a smaller size before the condition lines.
                    this.mySetRtbFont("Calibri", (float)(14.5), FontStyle.Bold);
                    // The data-rate text is taken from the row's own label, with
                    // PERF_TESTING_NOW_STR stripped out. A row that is marked as running still
                    // gives clean text, which is reused in the title, the DATA RATE line and the
                    // target-mask check.
                    datarate_str = GetText(perf.PerfTestItemLB[index]).Replace(perf.PERF_TESTING_NOW_STR, "");

                    // Indices below IDX_END_OF_RX1 are RX1 rows. For example, an RX1 row labelled
                    // with a rate gives the RX1 label text, then " : ", then that rate.
                    if ((index < perf.IDX_END_OF_RX1))
                    {
                        title_str = GetText(LB_PERF_SENS_RX1) + " : " + datarate_str;
                    }
                    else if (index < perf.IDX_END_OF_RX2)
                    {
                        // Indices from IDX_END_OF_RX1 up to IDX_END_OF_RX2 are RX2 rows and take
                        // the RX2 label as the prefix.
                        title_str = GetText(LB_PERF_SENS_RX2) + " : " + datarate_str;
                    }
                    else
                    {
                        // Only clock-range indices get here, and their prefix is the fixed text
                        // "CLOCK OFFSET TEST".
                        title_str = "CLOCK OFFSET TEST" + " : " + datarate_str;
                    }

                    // The same title goes into both text boxes, so the two stay in step.
                    make_title_box(richTextBox1, title_str);
                    make_title_box(RTB_TMP, title_str);

                    // When gUSE_HTML_WRITING is set, only the title is passed to rwc.html_write at
                    // rwc.doc_idx. This method never sends the condition lines below it there.
                    if (gUSE_HTML_WRITING)
                    {
                        rwc.html_write(Color.Black, title_str, rwc.doc_idx);
                    }

                    // The condition text uses a 9-point regular face; the power layout uses 8.25
                    // point instead. The background is set to white after the header is written,
                    // so the header keeps whatever background was active before.
                    this.set_mytext_regular((float)(9.0));
                    this.myAddText(richTextBox1, RPT_N_TMP, "\t[TEST CONDITION]\n");
                    this.set_mytext_bcolor(Color.White);

                    /* write the test condition for sensitivity test */
                    if ((GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE")) || (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY")))
                    {
                        // From here on, set_mytext_summary_format is called before each myAddText.
                        // Every line starts from the same summary style rather than from whatever
                        // style the previous line left behind.
                        set_mytext_summary_format();
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
                        set_mytext_summary_format();
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t[PROTOCOL CONFIGURATION]\n");
                        set_mytext_summary_format();
                        // "TEST" is removed from the label. For example, "END DEVICE TEST" prints
                        // as "END DEVICE " with its trailing space.
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDUT TYPE               :\t" + GetText(LB_CFG_DUT_TYPE).Replace("TEST", "") + "\n");
                        set_mytext_summary_format();
                        // The EUI line appears only for end devices. Gateways go straight to the
                        // REGION line.
                        if (device_mode.Contains("END DEVICE"))
                        {
                            if (CK_EUI_YES.Checked)
                            {
                                // The EUI is printed as 0x followed by the text box contents. The
                                // text is not checked or reformatted here.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDEVICE EUI             :\t0x" + GetText(TB_KEY_VALUE_DEV_EUI) + "\n");
                            }
                            else
                            {
                                // Without a fixed EUI, the reader is pointed to the join request
                                // message that is logged later in the report.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDEVICE EUI             :\tSee the JOIN_REQ MSG below\n");
                            }
                            set_mytext_summary_format();
                        }
                        // REGION prints the label text. The branches below test the cached region
                        // string for substrings such as "AS", "US", "AU", "CN" and "KR".
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tREGION                 :\t" + GetText(LB_CFG_REGION) + "\n");
                        set_mytext_summary_format();

                        // The AS check stands apart from the if/else chain below. An AS region
                        // adds CH MODE and FREQ. OFFSET, then still falls into the final else
                        // branch (LoRaWAN version and a single CH MASK) unless its text also
                        // contains US, AU, CN or KR.
                        if (region.Contains("AS"))
                        {
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MODE                :\t" + GetText(CB_AS_CH_MODE) + "\n");
                            set_mytext_summary_format();
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tFREQ. OFFSET           :\t" + GetText(NUM_AS_FREQ_OFS) + "\n");
                            set_mytext_summary_format();
                        }

                        // US and AU share one branch. The four region branches are exclusive and
                        // are tested in order US/AU, CN, KR, then the default.
                        if (region.Contains("US") || region.Contains("AU"))
                        {
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tLoRaWAN VERSION        :\t" + GetText(CB_LORAWAN_VER) + "\n");
                            set_mytext_summary_format();

                            // In this layout, the 64-channel box is tested before the device mode.
                            // When it is checked, it decides the mask lines for gateways as well
                            // as end devices.
                            if (CK_ED_64CH.Checked)
                            {
                                // Each mask line is written only if its control is visible. The
                                // format call after it runs either way, so hidden masks leave no
                                // text.
                                if (NUM_RF_CH_MASK_0.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_1.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_2.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_3.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_4.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                                }
                                set_mytext_summary_format();
                            }
                            else if (device_mode.Contains("END DEVICE"))
                            {
                                if (CK_ED_64CH.Checked)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                                    set_mytext_summary_format();
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                                    set_mytext_summary_format();
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                                    set_mytext_summary_format();
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                                    set_mytext_summary_format();
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                                    set_mytext_summary_format();
                                }
                                else
                                {
                                    // An end device without the 64-channel option gets one CH
                                    // GROUP line from the channel-group combo instead of per-mask
                                    // lines.
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH GROUP               :\t" + GetText(CB_RF_CHGRP) + "\n");
                                }
                            }
                            else if (device_mode.Contains("GATEWAY"))
                            {
                                // A gateway reaches this branch only when the 64-channel box is
                                // clear. It then prints all five masks whether or not their
                                // controls are visible.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                                set_mytext_summary_format();
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                                set_mytext_summary_format();
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                                set_mytext_summary_format();
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                                set_mytext_summary_format();
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                                set_mytext_summary_format();
                            }
                        }
                        else if (region.Contains("CN"))
                        {
                            // The OPERATOR line prints LB_CFG_LORA_OP. The branches that follow
                            // test operator_mode, which is read from CB_OPERATOR.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tOPERATOR               :\t" + GetText(LB_CFG_LORA_OP) + "\n");
                            set_mytext_summary_format();
                            // With a LoRa operator, the LoRaWAN version is printed. The CH PLAN
                            // line is added only when the version text contains "1.0.4".
                            if (operator_mode.Contains("LoRa")) 
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tLoRaWAN VERSION        :\t" + GetText(CB_LORAWAN_VER) + "\n");
                                set_mytext_summary_format();
                                if( GetText(CB_LORAWAN_VER).Contains("1.0.4") )
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH PLAN                :\t" + GetText(LB_CN_AS_CH_PLAN) + "\n");
                                }
                                set_mytext_summary_format();
                            }
                            else if (operator_mode.Contains("ICA"))
                            {
                                // An ICA operator gets an ICA MODE line from CB_CLAA_MODE instead
                                // of a version line.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tICA MODE               :\t" + GetText(CB_CLAA_MODE) + "\n");
                                set_mytext_summary_format();
                            }

                            // CN end devices print per-mask lines when either the 64-channel or
                            // the 32-channel group-2 option is checked. Otherwise they print one
                            // CH GROUP line.
                            if (device_mode.Contains("END DEVICE"))
                            {
                                // CN can show a sixth mask, M5. Each of the six lines depends on
                                // its control being visible.
                                if ((CK_ED_64CH.Checked) || (CK_ED_32CH_GR2.Checked) )
                                {
                                    if (NUM_RF_CH_MASK_0.Visible)
                                    {
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                                    }
                                    set_mytext_summary_format();
                                    if (NUM_RF_CH_MASK_1.Visible)
                                    {
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                                    }
                                    set_mytext_summary_format();
                                    if (NUM_RF_CH_MASK_2.Visible)
                                    {
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                                    }
                                    set_mytext_summary_format();
                                    if (NUM_RF_CH_MASK_3.Visible)
                                    {
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                                    }
                                    set_mytext_summary_format();
                                    if (NUM_RF_CH_MASK_4.Visible)
                                    {
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                                    }
                                    set_mytext_summary_format();
                                    if (NUM_RF_CH_MASK_5.Visible)
                                    {
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 5              :\t0x" + NUM_RF_CH_MASK_5.Text + "\n");
                                    }
                                    set_mytext_summary_format();
                                }
                                else
                                {
                                    /* cn_pkg_0386 - FOR CN 1.0.4 SPEC UP */
                                    if (operator_mode.Contains("LoRa")) 
                                    { 
                                        // For a LoRa operator, the CH GROUP text is followed
                                        // directly by whatever get_cn_dl_ch_grp returns for the
                                        // current channel plan and group. No separator is inserted
                                        // between the two.
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH GROUP               :\t" + GetText(CB_RF_CHGRP) + get_cn_dl_ch_grp(GetText(LB_CN_AS_CH_PLAN), GetText(CB_RF_CHGRP)) + "\n");
                                    }
                                    else
                                    {
                                        // For other operators, only the combo text is printed.
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH GROUP               :\t" + GetText(CB_RF_CHGRP) + "\n");
                                    }
                                    set_mytext_summary_format();
                                }
                            }
                            else if ((device_mode.Contains("GATEWAY")) && ((operator_mode.Contains("CLAA")) || (operator_mode.Contains("LoRa"))))
                            {
                                // CN gateways print masks only when the operator text contains
                                // "CLAA" or "LoRa". Any other operator gets no mask lines. Each
                                // line again needs its control to be visible.
                                if (NUM_RF_CH_MASK_0.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_1.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_2.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_3.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_4.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_5.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 5              :\t0x" + NUM_RF_CH_MASK_5.Text + "\n");
                                }
                                set_mytext_summary_format();
                            }
                        }
                        else if (region.Contains("KR"))
                        {
                            // KR prints the operator and, for a LoRa operator, the LoRaWAN
                            // version. Like the default branch, it then uses the single
                            // NUM_PERF_CH_MASK value.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tOPERATOR               :\t" + GetText(LB_CFG_LORA_OP) + "\n");
                            set_mytext_summary_format();
                            if (operator_mode.Contains("LoRa"))
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tLoRaWAN VERSION        :\t" + GetText(CB_LORAWAN_VER) + "\n");
                                set_mytext_summary_format();
                            }

                            // Class B devices in KR get no CH MASK line.
                            if (channel.Contains("Class B"))
                            {
                            }
                            else
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK                :\t0x" + GetText(NUM_PERF_CH_MASK) + "\n");
                                set_mytext_summary_format();
                            }                            
                        }
                        else
                        {
                            // Any region not matched above prints the LoRaWAN version and the
                            // single performance channel mask.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tLoRaWAN VERSION        :\t" + GetText(CB_LORAWAN_VER) + "\n");
                            set_mytext_summary_format();
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK                :\t0x" + GetText(NUM_PERF_CH_MASK) + "\n");
                            set_mytext_summary_format();
                        }

                        // The class label is upper-cased, so "Class A" prints as "CLASS A".
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCLASS                  :\t" + GetText(LB_CFG_CLASS).ToUpper() + "\n");
                        set_mytext_summary_format();

                        {
                            // The leading newline leaves a blank line between the protocol block
                            // and this block. The same header is used for clock-offset rows.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\n\t\t[SENSITIVITY TEST CONDITION]\n");
                            set_mytext_summary_format();

                            // Only RX1 and RX2 rows get the power sweep lines. Clock rows take the
                            // else branch.
                            if (index < perf.IDX_END_OF_RX2)
                            {
                                // index % IDX_END_OF_RX1 folds the index into the per-row arrays.
                                // RX1 indices below IDX_END_OF_RX1 keep their value, while an RX2
                                // index is reduced by IDX_END_OF_RX1 per wrap. For example, if
                                // IDX_END_OF_RX1 were 8, index 10 would read slot 2. The value is
                                // printed with one decimal place.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSTART POWER            :\t" + rwc.Dlg_GetNumVal(perf.PerfPerStartVal[index % perf.IDX_END_OF_RX1]).ToString("F1").Replace(gSepChar, ".") + "\tdBm\n");
                                set_mytext_summary_format();
                                // The step size comes from a single shared control, not a per-row
                                // array, so all RX rows report the same step.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSTEP POWER             :\t" + NUM_PERF_SENS_POW_STEP.Value.ToString("F1").Replace(gSepChar, ".") + "\tdB\n");
                                set_mytext_summary_format();
                                // The number of steps is printed as the control text.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tNUMBER OF POWER        :\t" + GetText(NUM_PERF_SENS_STEP_NUMBER) + "\n");
                                set_mytext_summary_format();
                                // The stop power is taken as the text of the per-row stop control
                                // and is not recomputed here. gSepChar is swapped for a point, so
                                // the report always shows '.' as the decimal mark.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSTOP POWER             :\t" + GetText(perf.PerfPerStopStr[index % perf.IDX_END_OF_RX1]).Replace(gSepChar, ".") + "\tdBm\n");
                                set_mytext_summary_format();
                            }
                            else if ((index >= perf.IDX_STT_OF_CLK) && (index < perf.IDX_END_OF_CLK))
                            {
                                // The clock arrays are indexed relative to IDX_STT_OF_CLK. The
                                // first clock row reads slot 0 of both PerfClkPowVal and
                                // PerfClkCriVal.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tTRANSMIT POWER         :\t" + GetText(perf.PerfClkPowVal[index - perf.IDX_STT_OF_CLK]).Replace(gSepChar, ".") + "\tdBm\n");
                                set_mytext_summary_format();
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCRITERIA               :\t" + GetText(perf.PerfClkCriVal[index - perf.IDX_STT_OF_CLK]).Replace(gSepChar, ".") + "\tppm\n");
                                set_mytext_summary_format();
                                // The start and step offsets are printed with the decimal's
                                // default ToString, not with a fixed number of decimals as the
                                // power values are.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSTART CLK OFFSET       :\t" + NUM_PERF_CLK_OFS_START.Value.ToString().Replace(gSepChar, ".") + "\tppm\n");
                                set_mytext_summary_format();
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSTEP CLK OFFSET        :\t" + NUM_PERF_CLK_OFS_STEP.Value.ToString().Replace(gSepChar, ".") + "\tppm\n");
                                set_mytext_summary_format();

                                // The count treats the sweep as running from the start offset to
                                // its mirror value, then adds one for the end point. The extra 0.5
                                // is added before dividing. For example, start -10 and step 2 give
                                // ((10*2)+0.5)/2+1 = 11.25, which prints as 11. A step of zero
                                // would divide by zero here.
                                double number_of_offset = ((((Convert.ToDouble(-NUM_PERF_CLK_OFS_START.Value) * 2) + 0.5) / (double)NUM_PERF_CLK_OFS_STEP.Value) + 1);

                                // "F0" rounds the fractional count to a whole number for display.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tNUMBER OF OFFSET       :\t" + number_of_offset.ToString("F0") + "\n");
                                set_mytext_summary_format();
                            }
                            // The packet count and path loss below are written for RX and clock
                            // rows alike.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tNUMBER OF PACKETS      :\t" + NUM_PERF_SENS_POW_REPEAT_NUMBER.Value.ToString() + "\n");
                            set_mytext_summary_format();
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPATHLOSS               :\t" + NUM_PERF_USER_PATH_LOSS.Value.ToString("F1").Replace(gSepChar, ".") + "\tdB\n");
                            set_mytext_summary_format();

                            // End devices label the row's rate DATA RATE, and gateways label it
                            // UPLINK DATA RATE. The text is the same data-rate string in both
                            // cases.
                            if (device_mode.Contains("END DEVICE"))
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDATA RATE              :\t" + datarate_str + "\n");
                            }
                            else
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tUPLINK DATA RATE       :\t" + datarate_str + "\n");
                            }
                            set_mytext_summary_format();

                            if (device_mode.Contains("END DEVICE"))
                            {
                                // The target mask is shown only for end-device RX1 rows. The title
                                // must not mention FSK or 250, and the region must not be US, AU
                                // or CN.
                                if ((title_str.Contains("FSK") == false) &&
                                    (title_str.Contains("250") == false) &&
                                    (index < perf.IDX_END_OF_RX1) &&
                                    (region.Contains("US") == false) && (region.Contains("AU") == false) && (region.Contains("CN") == false))
                                {
                                    // Inside those conditions, Class B prints nothing, but the
                                    // format call below still runs.
                                    if (channel.Contains("Class B"))
                                    {
                                    }
                                    else
                                    {
                                        // The mask is printed in upper-case hexadecimal after
                                        // "0x". For example, a value of 255 prints as 0xFF.
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tTARGET CH MASK         :\t0x" + perf.gPERF_PER_ED_TARGET_MASK_VAL.ToString("X") + "\n");
                                    }
                                    set_mytext_summary_format();
                                }

                                // The RX window line depends on the row range and, for RX1 rows,
                                // on the class.
                                if (index < perf.IDX_END_OF_RX1)
                                {
                                    if (channel.Contains("Class B"))
                                    {
                                        // Class B RX1 rows are reported as ping-slot reception,
                                        // followed by the ping frequency.
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tRX WINDOW              :\tPING SLOT\n");
                                        set_mytext_summary_format();

                                        decimal ping_freq_value = NUM_CFG_PING_FREQ.Value;
                                        // A ping frequency of zero is printed as 0 with
                                        // "(HOPPING)" appended. Any other value is printed as a
                                        // plain frequency in MHz.
                                        if (ping_freq_value == 0)
                                        {
                                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPING FREQ              :\t" + GetText(NUM_CFG_PING_FREQ).Replace(gSepChar, ".") + "\tMHz" + " (HOPPING)\n");
                                        }
                                        else
                                        {
                                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPING FREQ              :\t" + GetText(NUM_CFG_PING_FREQ).Replace(gSepChar, ".") + "\tMHz\n");
                                        }
                                        set_mytext_summary_format();
                                    }
                                    else if (channel.Contains("Class C"))
                                    {
                                        // Class C RX1 rows use the RXC window.
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tRX WINDOW              :\tRXC\n");
                                        set_mytext_summary_format();
                                    }
                                    else
                                    {
                                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tRX WINDOW              :\tRX1\n");
                                    }
                                    // This format call runs after every class case. In the Class B
                                    // and Class C cases it follows one that has already run.
                                    set_mytext_summary_format();
                                }
                                else if (index < perf.IDX_END_OF_RX2)
                                {
                                    // RX2 rows report the RX2 window and the RX2 frequency taken
                                    // from NUM_PERF_RX2_FREQ.
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tRX WINDOW              :\tRX2\n");
                                    set_mytext_summary_format();
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tRX2 FREQ               :\t" + GetText(NUM_PERF_RX2_FREQ).Replace(gSepChar, ".") + "\tMHz\n");
                                    set_mytext_summary_format();
                                }
                                else if ((index >= perf.IDX_END_OF_POW) && (index < perf.IDX_END_OF_CLK))
                                {
                                    // Clock rows get an RX1 window line only when their index is
                                    // at or above IDX_END_OF_POW. Clock indices below it get no
                                    // window line.
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tRX WINDOW              :\tRX1\n");
                                    set_mytext_summary_format();
                                }
                            }

                            // Class B and Class C rows get no SCENARIO line.
                            if (channel.Contains("Class B") || channel.Contains("Class C"))
                            {
                            }
                            else
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSCENARIO               :\t" + GetText(CB_PERF_PER_SCENARIO) + "\n");
                                set_mytext_summary_format();
                            }
                            // The two newlines after the payload length leave a blank line before
                            // the pass criteria.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPAYLOAD LENGTH         :\t" + NUM_PERF_PL_LENGTH.Value.ToString() + "\tBytes\n\n");
                            set_mytext_summary_format();
                            // The target PER value is printed with gSepChar swapped for a point.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tTARGET PER             :\t" + NUM_PERF_SENS_TARGET_PER.Value.ToString().Replace(gSepChar, ".") + "\n");
                            set_mytext_summary_format();
                            // The sensitivity criterion line is written only when more than one
                            // power step is configured.
                            if (NUM_PERF_SENS_STEP_NUMBER.Value > 1)
                            {
                                if (index < perf.IDX_END_OF_RX2)
                                {
                                    // The criterion uses the same folded index as the start and
                                    // stop power. Clock rows never reach this line, because their
                                    // criterion was already printed in ppm above.
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSENSITIVITY CRITERIA   :\t" + perf.PerfPerCriVal[
                                        index % perf.IDX_END_OF_RX1].Value.ToString("F1").Replace(gSepChar, ".") + "\tdBm\n");
                                }
                                set_mytext_summary_format();
                            }

                            // The test time comes from get_utc_offset_time and is written under
                            // its own header after a blank line.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\n\t\t[TEST DATE & TIME]\n\t\t\t" + get_utc_offset_time() + "\n");
                            set_mytext_summary_format();
                            // The closing rule matches the opening rule. The three newlines
                            // separate this block from the results that follow it.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n\n\n");
                            set_mytext_summary_format();
                        }
                    }
                }
                else if (index >= perf.IDX_STT_OF_POW)
                {
                    // The power layout starts with the same bold title font as the sensitivity
                    // layout.
                    this.mySetRtbFont("Calibri", (float)(14.5), FontStyle.Bold);

                    if (device_mode.Contains("GATEWAY"))
                    {
                        // Gateways always get the fixed "GW POWER" suffix, whatever the index.
                        title_str = GetText(LB_PERF_TX_POWER) + " : " + "GW POWER";
                        make_title_box(richTextBox1, title_str);
                        make_title_box(RTB_TMP, title_str);
                    }
                    else
                    {
                        // End devices take the title suffix from PERF_TEST_ITEM_TITLE_BACK using
                        // the full index, not an offset from IDX_STT_OF_POW, so that array must be
                        // long enough to cover the power indices.
                        title_str = GetText(LB_PERF_TX_POWER) + " : " + perf.PERF_TEST_ITEM_TITLE_BACK[index];
                        make_title_box(richTextBox1, title_str);
                        make_title_box(RTB_TMP, title_str);
                    }

                    // As in the sensitivity layout, only the title is sent to the HTML writer.
                    if (gUSE_HTML_WRITING)
                    {
                        rwc.html_write(Color.Black, title_str, rwc.doc_idx);
                    }


                    // The condition text here is 8.25 point. The summary format is applied before
                    // the header as well, which the sensitivity layout does not do.
                    this.mySetRtbFont("Calibri", (float)(8.25), FontStyle.Regular);
                    this.set_mytext_summary_format();
                    this.myAddText(richTextBox1, RPT_N_TMP, "\t[TEST CONDITION]\n");
                    this.set_mytext_bcolor(Color.White);
                    set_mytext_summary_format();
                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n");
                    set_mytext_summary_format();
                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t[PROTOCOL CONFIGURATION]\n");
                    set_mytext_summary_format();
                    // This protocol block repeats the sensitivity one, except that it is written
                    // for every DUT type rather than only for end devices and gateways.
                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDUT TYPE               :\t" + GetText(LB_CFG_DUT_TYPE).Replace("TEST", "") + "\n");
                    set_mytext_summary_format();
                    if (device_mode.Contains("END DEVICE"))
                    {
                        if (CK_EUI_YES.Checked)
                        {
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDEVICE EUI             :\t0x" + GetText(TB_KEY_VALUE_DEV_EUI) + "\n");
                        }
                        else
                        {
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDEVICE EUI             :\tSee the JOIN_REQ MSG below\n");
                        }
                        set_mytext_summary_format();
                    }
                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tREGION                 :\t" + GetText(LB_CFG_REGION) + "\n");
                    set_mytext_summary_format();

                    // As above, an AS region adds two lines and still reaches one of the region
                    // branches below.
                    if (region.Contains("AS"))
                    {
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MODE                :\t" + GetText(CB_AS_CH_MODE) + "\n");
                        set_mytext_summary_format();
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tFREQ. OFFSET           :\t" + GetText(NUM_AS_FREQ_OFS) + "\n");
                        set_mytext_summary_format();
                    }


                    // US and AU print the LoRaWAN version first, followed by mask or group lines.
                    if (region.Contains("US") || region.Contains("AU"))
                    {
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tLoRaWAN VERSION        :\t" +  GetText(CB_LORAWAN_VER) + "\n");
                        set_mytext_summary_format();

                        // Here the device mode is tested before the 64-channel box, so a gateway
                        // always takes the gateway branch whatever that box holds.
                        if (device_mode.Contains("END DEVICE"))
                        {
                            if (CK_ED_64CH.Checked)
                            {
                                if (NUM_RF_CH_MASK_0.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_1.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_2.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_3.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_4.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                                }
                                set_mytext_summary_format();
                            }
                            else
                            {
                                // An end device without the 64-channel option prints a single CH
                                // GROUP line.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH GROUP               :\t" + GetText(CB_RF_CHGRP) + "\n");
                            }
                        }
                        else if (device_mode.Contains("GATEWAY"))
                        {
                            // Unlike the sensitivity layout, gateway masks here are printed only
                            // for visible controls.
                            if (NUM_RF_CH_MASK_0.Visible)
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                            }
                            set_mytext_summary_format();
                            if (NUM_RF_CH_MASK_1.Visible)
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                            }
                            set_mytext_summary_format();
                            if (NUM_RF_CH_MASK_2.Visible)
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                            }
                            set_mytext_summary_format();
                            if (NUM_RF_CH_MASK_3.Visible)
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                            }
                            set_mytext_summary_format();
                            if (NUM_RF_CH_MASK_4.Visible)
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                            }
                            set_mytext_summary_format();
                        }
                    }
                    else if (region.Contains("CN"))
                    {
                        // CN prints the operator, then version and plan lines or ICA mode lines,
                        // following the same rules as the sensitivity layout.
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tOPERATOR               :\t" + GetText(LB_CFG_LORA_OP) + "\n");
                        set_mytext_summary_format();

                        if (operator_mode.Contains("LoRa")) 
                        {
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tLoRaWAN VERSION        :\t" + GetText(CB_LORAWAN_VER) + "\n");
                            set_mytext_summary_format();
                            if (GetText(CB_LORAWAN_VER).Contains("1.0.4"))
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH PLAN                :\t" + GetText(LB_CN_AS_CH_PLAN) + "\n");
                            }
                            set_mytext_summary_format();
                        }
                        else if (operator_mode.Contains("ICA"))
                        {
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tICA MODE               :\t" + GetText(CB_CLAA_MODE) + "\n");
                            set_mytext_summary_format();
                        }

                        // The CN end-device mask and group rules match the sensitivity layout,
                        // including the optional M5 line and the get_cn_dl_ch_grp suffix for LoRa
                        // operators.
                        if (device_mode.Contains("END DEVICE"))
                        {
                            if ((CK_ED_64CH.Checked) || (CK_ED_32CH_GR2.Checked))
                            {
                                if (NUM_RF_CH_MASK_0.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_1.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_2.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_3.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_4.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_5.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 5              :\t0x" + NUM_RF_CH_MASK_5.Text + "\n");
                                }
                                set_mytext_summary_format();
                            }
                            else
                            {
                                /* cn_pkg_0386 - FOR CN 1.0.4 SPEC UP */
                                if (operator_mode.Contains("LoRa")) 
                                { 
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH GROUP               :\t" + GetText(CB_RF_CHGRP) + get_cn_dl_ch_grp(GetText(LB_CN_AS_CH_PLAN), GetText(CB_RF_CHGRP)) + "\n");
                                }
                                else
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH GROUP               :\t" + GetText(CB_RF_CHGRP) + "\n");
                                }
                                set_mytext_summary_format();
                            }
                            // The format is applied again after either end-device case, so this
                            // branch ends on a fresh summary style.
                            set_mytext_summary_format();
                        }
                        else if (device_mode.Contains("GATEWAY"))
                        {
                            // CN gateways print masks only for a CLAA or LoRa operator. An ICA
                            // operator gets no mask lines.
                            if ((operator_mode.Contains("CLAA")) || (operator_mode.Contains("LoRa")))
                            {
                                if (NUM_RF_CH_MASK_0.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 0              :\t0x" + NUM_RF_CH_MASK_0.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_1.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 1              :\t0x" + NUM_RF_CH_MASK_1.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_2.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 2              :\t0x" + NUM_RF_CH_MASK_2.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_3.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 3              :\t0x" + NUM_RF_CH_MASK_3.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_4.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 4              :\t0x" + NUM_RF_CH_MASK_4.Text + "\n");
                                }
                                set_mytext_summary_format();
                                if (NUM_RF_CH_MASK_5.Visible)
                                {
                                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK 5              :\t0x" + NUM_RF_CH_MASK_5.Text + "\n");
                                }
                                set_mytext_summary_format();
                            }
                            set_mytext_summary_format();
                        }
                    }
                    else if (region.Contains("KR"))
                    {
                        // KR repeats the sensitivity rules: operator, a version line for LoRa, and
                        // a single CH MASK line unless the class is B.
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tOPERATOR               :\t" + GetText(LB_CFG_LORA_OP) + "\n");
                        set_mytext_summary_format();
                        if (operator_mode.Contains("LoRa"))
                        {
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tLoRaWAN VERSION        :\t" + GetText(CB_LORAWAN_VER) + "\n");
                            set_mytext_summary_format();
                        }

                        if (channel.Contains("Class B"))
                        {
                        }
                        else
                        {
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK                :\t0x" + GetText(NUM_PERF_CH_MASK) + "\n");
                            set_mytext_summary_format();
                        }
                       
                    }
                    else
                    {
                        // Unmatched regions print the version and the single NUM_PERF_CH_MASK
                        // value, as in the sensitivity layout.
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tLoRaWAN VERSION        :\t" + GetText(CB_LORAWAN_VER) + "\n");
                        set_mytext_summary_format();
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCH MASK                :\t0x" + GetText(NUM_PERF_CH_MASK) + "\n");
                        set_mytext_summary_format();
                    }
                    // The class label is upper-cased here as well.
                    this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCLASS                  :\t" + GetText(LB_CFG_CLASS).ToUpper() +  "\n");
                    set_mytext_summary_format();

                    {
                        // The lines under this header depend on the TX power scenario and the
                        // device mode.
                        this.myAddText(richTextBox1, RPT_N_TMP, "\n\t\t[POWER TEST CONDITION] \n");
                        set_mytext_summary_format();
                        // The CERTI_CW test is made before the device-mode checks. A scenario
                        // containing PERF_POW_TEST_CERTI_CW gives this CW layout for gateways too.
                        if (GetText(CB_PERF_TXPOW_SCENARIO).Contains(perf.PERF_POW_TEST_CERTI_CW))
                        {
                            // The TX power index is the offset from the first power row. For
                            // example, index IDX_STT_OF_POW+3 prints as 3.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tTX POWER INDEX         :\t" + (index - perf.IDX_STT_OF_POW).ToString() + " \n");
                            set_mytext_summary_format();

                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPATHLOSS               :\t" + NUM_PERF_USER_PATH_LOSS.Value.ToString("F1").Replace(gSepChar, ".") + "\tdB\n");
                            set_mytext_summary_format();

                            // The CW frequency is printed with four decimal places, and the
                            // timeout is printed in seconds.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCW FREQUENCY           :\t" + NUM_PERF_CW_FREQ.Value.ToString("F4").Replace(gSepChar, ".") + "\tMHz\n");
                            set_mytext_summary_format();
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tCW TIME OUT            :\t" + NUM_PERF_CW_TOUT.Value.ToString() + "\tSec\n");
                            set_mytext_summary_format();
                            // The scenario line prints the fixed text CERTI_CW, not the combo
                            // text.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSCENARIO               :\t" + "CERTI_CW" + "\n\n");
                            set_mytext_summary_format();
                            // The min and max criteria are read from the two criteria arrays at
                            // the same offset as the TX power index and are joined with " ~ ".
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPOWER CRITERIA         :\t" + perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[index - perf.IDX_STT_OF_POW].ToString().Replace(gSepChar, ".") +
                                " ~ " + perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[index - perf.IDX_STT_OF_POW].ToString().Replace(gSepChar, ".") + "\tdBm\n");
                            set_mytext_summary_format();
                        }
                        else if (device_mode.Contains("END DEVICE"))
                        {
                            // End devices without the CW scenario print the power index, path loss
                            // and packet count.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tTX POWER INDEX         :\t" + (index - perf.IDX_STT_OF_POW).ToString() + "\n");
                            set_mytext_summary_format();

                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPATHLOSS               :\t" + NUM_PERF_USER_PATH_LOSS.Value.ToString("F1").Replace(gSepChar, ".") + "\tdB\n");
                            set_mytext_summary_format();

                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tNUMBER OF PACKETS      :\t" + NUM_PERF_TXPOW_PKT.Value.ToString() + "\n");
                            set_mytext_summary_format();

                            // The data-rate line appears only when its combo is visible. The
                            // format call after it runs either way.
                            if (CB_PERF_TXPOW_DR.Visible)
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDATA RATE              :\t" + GetText(CB_PERF_TXPOW_DR) + "\n");
                            }
                            set_mytext_summary_format();

                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSCENARIO               :\t" + GetText(CB_PERF_TXPOW_SCENARIO) + "\n");
                            set_mytext_summary_format();

                            // The target-mask rule mirrors the sensitivity one but tests the TX
                            // power data-rate combo instead of the title. It also excludes Class
                            // B, and there is no RX1 index condition.
                            if ((GetText(CB_PERF_TXPOW_DR).Contains("FSK") == false) &&
                                (GetText(CB_PERF_TXPOW_DR).Contains("250") == false) &&
                                (channel.Contains("Class B") == false ) &&
                                (region.Contains("US")==false) && (region.Contains("AU") == false) && (region.Contains("CN") == false))
                            {
                                // The power target mask has its own value,
                                // gPERF_POW_ED_TARGET_MASK_VAL, printed in upper-case hex.
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tTARGET CH MASK         :\t0x" + perf.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X") + "\n");
                                set_mytext_summary_format();
                            }

                            // The blank line separates the settings from the pass criterion, as
                            // the double newline does in the other branches.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\n");
                            set_mytext_summary_format();

                            // End devices take their criteria from the per-row arrays, indexed by
                            // the offset from IDX_STT_OF_POW.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPOWER CRITERIA         :\t" + perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[index - perf.IDX_STT_OF_POW].ToString().Replace(gSepChar, ".") +
                                " ~ " + perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[index - perf.IDX_STT_OF_POW].ToString().Replace(gSepChar, ".") + "\tdBm\n");
                            set_mytext_summary_format();
                        }
                        else if (device_mode.Contains("GATEWAY"))
                        {
                            // Gateways print no TX power index. Their block begins with the path
                            // loss.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPATHLOSS               :\t" + NUM_PERF_USER_PATH_LOSS.Value.ToString("F1").Replace(gSepChar, ".") + "\tdB\n");
                            set_mytext_summary_format();

                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tNUMBER OF PACKETS      :\t" + NUM_PERF_TXPOW_PKT.Value.ToString() + "\n");
                            set_mytext_summary_format();

                            if (CB_PERF_TXPOW_DR.Visible)
                            {
                                this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tDATA RATE              :\t" + GetText(CB_PERF_TXPOW_DR) + "\n");
                            }
                            set_mytext_summary_format();

                            // The scenario here is the combo text. The double newline leaves a
                            // blank line before the criterion.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tSCENARIO               :\t" + GetText(CB_PERF_TXPOW_SCENARIO) + "\n\n");
                            set_mytext_summary_format();

                            // Gateway criteria come from the single pair of
                            // NUM_PERF_POW_CRI_MIN_00 and MAX_00 controls, not from the per-row
                            // arrays. Every gateway power row therefore shows the same range.
                            this.myAddText(richTextBox1, RPT_N_TMP, "\t\t\tPOWER CRITERIA         :\t" + NUM_PERF_POW_CRI_MIN_00.Value.ToString().Replace(gSepChar, ".") +
                                " ~ " + NUM_PERF_POW_CRI_MAX_00.Value.ToString().Replace(gSepChar, ".") + "\tdBm\n");
                            set_mytext_summary_format();
                        }


                        // Whichever scenario branch ran, or none, the block ends the same way.
                        set_mytext_summary_format();
                        // The date, time and closing rule are written exactly as in the
                        // sensitivity layout, so both kinds of block end alike in the report.
                        this.myAddText(richTextBox1, RPT_N_TMP, "\n\t\t[TEST DATE & TIME]\n\t\t\t" + get_utc_offset_time() + "\n");
                        set_mytext_summary_format();
                        this.myAddText(richTextBox1, RPT_N_TMP, "\t\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n\n\n");
                        set_mytext_summary_format();
                    }
                }
            }
            catch (Exception err) { myDebug_msg("write_perf_ext_bar_and_test_cond_title() err" + err.ToString()); }
        }

    }
}
