/*
 * Reads gateway frequency-offset tolerance and interferer test results from INI files and turns
 * them into text summaries in rich-text boxes. read_gw_fofs_result_fromfile opens a result file,
 * reads the frequencies, path loss and packet count, and stages a condition block in RTB_TMP
 * before copying it into the gateway log. It then calls read_gw_fofs_data_only, which fills the
 * shared perf.GW_FOFS_TESTED_VAL array and appends one line per tested offset point.
 * read_gw_cw_inf_header_for_gen_doc reads an interferer result file, works out which frequencies
 * and data rates were tested, and passes them to write_gw_auto_summary_cw.
 * display_sum_sf_tested_str prints the same tested set in a shorter form.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Text;
using Newtonsoft.Json;
using static PritaVel.Form1;
using PritaVel;


namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Walks every frequency, data rate and offset index in the INI file. It counts the points
        /// marked tested, stores FOFS and PER values in perf.GW_FOFS_TESTED_VAL, and builds an
        /// optional text listing. The return value is the number of tested points, whatever the
        /// display flags are.
        /// </summary>
        int read_gw_fofs_data_only(ini my_ini, RichTextBox myRTB, bool read_all = false)
        {
            // myRTB chooses this text code and receives the listing, which is appended at the
            // end.
            int sbox_text = (myRTB == RTB_TMP) ? TMP_TEXT : GW_AUTO_SBOX_TEXT;
            string[] gw_st_buf = new string[2];
            int i;
            int TestCnt = 0;
            int NumTest = 0;
            double[] tested_freq = new double[perf.GW_AUTO_NUM_FREQ];
            string[] sTested_freq = new string[perf.GW_AUTO_NUM_FREQ];
            StringBuilder ts = new StringBuilder();

            //freq
            for (i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                // A missing FREQ key falls back to the default frequency for that index. The
                // result checkbox label shows the value through add_zeros_in_freq, for example F1:
                // followed by the first frequency.
                sTested_freq[i] = my_ini.IniReadValue("FREQ", "FREQ" + i.ToString(), perf.GW_AUTO_DEFAULT_FREQ[i]);

                CK_GW_AUTO_SHOW_RESULT_F[i].Text = "F" + (i + 1).ToString() + ":" + add_zeros_in_freq(sTested_freq[i]);

                // When generating a document, dots in the file's numbers are turned into gSepChar
                // before Double.Parse. Any other run state parses the text as written.
                if (rwc.gRunStat == rwc.RUNNING_GEN_DOC)
                {
                    tested_freq[i] = (double)Double.Parse(sTested_freq[i].Replace(".", gSepChar));
                }
                else
                {
                    tested_freq[i] = (double)Double.Parse(sTested_freq[i]);
                }
            }

            for (int freq = 0; freq < perf.GW_AUTO_NUM_FREQ; freq++)
            {
                for (int sf = 0; sf < perf.GW_AUTO_NUM_SF; sf++)
                {

                    // Uses 81 offset indexes per frequency and data rate, which is the number of
                    // points from -40 to +40 ppm in 1 ppm steps that the condition block prints.
                    // Section names take the form frequency_sf_index, for example 2_3_40.
                    for (int nrt_idx = 0; nrt_idx < 81; nrt_idx++)
                    {
                        TestCnt = my_ini.IniReadValue(freq.ToString() + "_" + sf.ToString() + "_" + nrt_idx.ToString(), "TESTED", 0);
                        if (TestCnt == 1)
                        {
                            // NumTest counts every point marked tested, even when nothing is
                            // stored or printed.
                            NumTest++;
                        }
                        // The frequency and data-rate heading is printed only when offset index 0
                        // is tested, and only when a report is being generated or the result-text
                        // checkbox is checked.
                        if ((TestCnt == 1) && (nrt_idx == 0))
                        {
                            if ((rwc.gGenReport == 1) || (CK_SHOW_DW_RESULT_TEXT.Checked == true))
                            {
                                ts.Append("\n\t");
                                ts.Append(@" " + sTested_freq[freq] + @"MHz   " + get_gw_sf_str(sf) + " \n");
                                ts.Append("\t\t   F_OFS    PER\n");
                            }
                        }
                        // Values are stored only while rwc.gRead_gw_auto_data_flag is 1. Otherwise
                        // the else branch sets the TESTED slot to 0, even for points the file
                        // marks as tested.
                        if ((TestCnt == 1) && (rwc.gRead_gw_auto_data_flag == 1))
                        {
                            perf.GW_FOFS_TESTED_VAL[freq, sf, nrt_idx, (int)perf.GW_TESTED_IDX.TESTED] = TestCnt;

                            // This method sets read_gwt_nrt_per_fofs_data_done to 1 at the end.
                            // While it is set, PER and FOFS are not read from the file again, and
                            // the values already in the array are printed.
                            if ((perf.read_gwt_nrt_per_fofs_data_done == 0))
                            {

                                // A missing PER key gives 10.0 and a missing FOFS key gives
                                // 1000.0.
                                gw_st_buf[0] = my_ini.IniReadValue(freq.ToString() + "_" + sf.ToString() + "_" + nrt_idx.ToString(), "PER", "10.0");
                                if (rwc.gRunStat == rwc.RUNNING_GEN_DOC)
                                {
                                    perf.GW_FOFS_TESTED_VAL[freq, sf, nrt_idx, (int)perf.GW_TESTED_IDX.PER] = (double)Double.Parse(gw_st_buf[0].Replace(".", gSepChar));
                                }
                                else
                                {
                                    perf.GW_FOFS_TESTED_VAL[freq, sf, nrt_idx, (int)perf.GW_TESTED_IDX.PER] = (double)Double.Parse(gw_st_buf[0]);
                                }
                                gw_st_buf[1] = my_ini.IniReadValue(freq.ToString() + "_" + sf.ToString() + "_" + nrt_idx.ToString(), "FOFS", "1000.0");
                                if (rwc.gRunStat == rwc.RUNNING_GEN_DOC)
                                {
                                    perf.GW_FOFS_TESTED_VAL[freq, sf, nrt_idx, (int)perf.GW_TESTED_IDX.FOFS] = (double)Double.Parse(gw_st_buf[1].Replace(".", gSepChar));
                                }
                                else
                                {
                                    perf.GW_FOFS_TESTED_VAL[freq, sf, nrt_idx, (int)perf.GW_TESTED_IDX.FOFS] = (double)Double.Parse(gw_st_buf[1]);
                                }
                            }
                            // read_all forces the value lines to be printed even when neither
                            // report flag is set, but the headings still need one of those flags.
                            if (((rwc.gGenReport == 1) || (CK_SHOW_DW_RESULT_TEXT.Checked == true)) || (read_all == true))
                            {
                                // FOFS is printed with one decimal in a width of 7 and PER with
                                // four decimals in a width of 8. For example, FOFS -12 and PER
                                // 0.0125 give "  -12.0" and "  0.0125".
                                ts.Append(String.Format("\t\t{0,7:F1}\t{1,8:F4}\n"
                                    , perf.GW_FOFS_TESTED_VAL[freq, sf, nrt_idx, (int)perf.GW_TESTED_IDX.FOFS]
                                    , perf.GW_FOFS_TESTED_VAL[freq, sf, nrt_idx, (int)perf.GW_TESTED_IDX.PER]));
                            }
                        }
                        else
                        {//not tested yet
                            perf.GW_FOFS_TESTED_VAL[freq, sf, nrt_idx, (int)perf.GW_TESTED_IDX.TESTED] = 0.0;
                        }
                    }
                }
            }
            myAddText(myRTB, sbox_text, ts.ToString());

            // Set after every call, so a later call skips re-parsing PER and FOFS.
            perf.read_gwt_nrt_per_fofs_data_done = 1;
            return NumTest;
        }

        /// <summary>
        /// Clears RTB and writes the interferer test report header: purpose, tested frequencies
        /// with their data rates and power, path losses, parameters and elapsed time. Only
        /// frequencies whose freq_tested entry is 1 appear.
        /// </summary>
        void write_gw_auto_summary_cw(RichTextBox RTB, double[] Freq, int[] freq_tested, int[,] sf_tested, double[,] sf_pow, double sig_ploss, double inf_ploss, double target_per, double size_pkt, int num_pkt, int elap_t)
        {
            RTB.Clear();
            RTB.AppendText("\t" + "[TEST PURPOSE]" + "\n");
            RTB.AppendText("\t\t" + "To measure immunity of DUT(gateway) against interferer" + "\n\n");
            RTB.AppendText("\t" + "[TEST CONDITION]" + "\n");
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                if (freq_tested[i] == 1)
                {
                    RTB.AppendText("\t\t" + "FREQUENCY" + "\t:" + "\t");
                    // Numbers are formatted with the current culture and then gSepChar is replaced
                    // by a dot, so the text always uses dots; for example 868.1 prints as
                    // 868.1000.
                    RTB.AppendText(Freq[i].ToString("F4").Replace(gSepChar, "."));
                    RTB.AppendText(" Mhz\n");
                    RTB.AppendText("\t\t" + "DATARATE" + "\t:" + "\t");
                    // SF7BW125 is written right after the DATARATE label. Every later data rate
                    // starts on a new line with five tabs so it lines up under the first.
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF7BW125] == 1)
                    {
                        RTB.AppendText("SF7BW125");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.SF7BW125].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF8BW125] == 1)
                    {
                        RTB.AppendText("\t\t\t\t\t" + "SF8BW125");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.SF8BW125].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF9BW125] == 1)
                    {
                        RTB.AppendText("\t\t\t\t\t" + "SF9BW125");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.SF9BW125].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF10BW125] == 1)
                    {
                        RTB.AppendText("\t\t\t\t\t" + "SF10BW125");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.SF10BW125].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF11BW125] == 1)
                    {
                        RTB.AppendText("\t\t\t\t\t" + "SF11BW125");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.SF11BW125].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF12BW125] == 1)
                    {
                        RTB.AppendText("\t\t\t\t\t" + "SF12BW125");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.SF12BW125].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF8BW500] == 1)
                    {
                        RTB.AppendText("\t\t\t\t\t" + "SF8BW500");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.SF8BW500].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF7BW250] == 1)
                    {
                        RTB.AppendText("\t\t\t\t\t" + "SF7BW250");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.SF7BW250].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.FSK] == 1)
                    {
                        RTB.AppendText("\t\t\t\t\t" + "FSK");
                        RTB.AppendText("\t" + "( @POW=" + sf_pow[i, (int)perf.GW_SF_IDX.FSK].ToString("F1").Replace(gSepChar, ".") + " dBm )" + "\n");
                    }
                }
            }
            RTB.AppendText("\t\t" + "WANTED SIGNAL PATHLOSS" + "\t:" + "\t" + sig_ploss.ToString("F1").Replace(gSepChar, ".") + "\t" + "dB" + "\n");
            RTB.AppendText("\t\t" + "INTERFERE PATHLOSS" + "\t:" + "\t" + inf_ploss.ToString("F1").Replace(gSepChar, ".") + "\t" + "dB" + "\n");
            RTB.AppendText("\n");
            RTB.AppendText("\t" + "[TEST PARAMETERS]" + "\n");
            RTB.AppendText("\t\t" + "TARGET PER" + "\t:" + "\t" + target_per.ToString("F1").Replace(gSepChar, ".") + "\n");
            RTB.AppendText("\t\t" + "# PACKETS" + "\t:" + "\t" + num_pkt.ToString() + "\n");
            RTB.AppendText("\t\t" + "PACKET SIZE" + "\t:" + "\t" + size_pkt.ToString() + "\n\n");
            RTB.AppendText("\t" + "[TEST RESULT]" + "\n");
            // elap_t is converted to display text by time_to_string.
            RTB.AppendText("\t\t" + "ELAPSED TIME" + "\t:" + "\t" + time_to_string(elap_t) + "\n");
            RTB.AppendText("\t\t" + "The Immunity against interferer was measured successfully." + "\n" + "\t\t" + "Refer to the following result and figure(s)." + "\n\n");

        }

        void write_gw_auto_summary_fofs(RichTextBox RTB, double[] Freq, int[] freq_tested, int[,] sf_tested, double pathloss, double interval, double start_p, double step_p, int num_pow, int num_pkt, int elap_t)
        {
            RTB.Clear();
            RTB.AppendText("\t[TEST PURPOSE]\n");
            RTB.AppendText("\t\tTo measure the immunity of DUT(gateway) against frequency offset\n\n");
            RTB.AppendText("\t[TEST CONDITION]\n");
            display_sum_sf_tested_str(freq_tested, Freq, sf_tested, RTB);
            RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
            RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tsec\n\n");
            RTB.AppendText("\t[TEST PARAMETERS]\n");
            RTB.AppendText("\t\tOFFSET RANGE\t:\t-40 ~ +40 ppm\n");
            RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1").Replace(",", ".").Replace("'", ".") + "\n");
            RTB.AppendText("\t\tPACKETS SIZE\t:\t16\n\n");
            RTB.AppendText("\t[TEST RESULT]\n");
            RTB.AppendText("\t\tELAPSED TIME\t:\t" + time_to_string(elap_t) + "\n");
            RTB.AppendText("\t\tThe immunity against frequency offset was tested successfully.\n\t\tRefer to the following result and figure(s)\n\n");
        }

        void write_gw_auto_summary_sens(RichTextBox RTB, double[] Freq, int[] freq_tested, int[,] sf_tested, double pathloss, double interval, double start_p, double step_p, int num_pow, int num_pkt, int elap_t)
        {
            RTB.Clear();
            RTB.AppendText("\t[TEST PURPOSE]\n");
            RTB.AppendText("\t\tTo measure sensitivity of DUT(gateway)\n\n");
            RTB.AppendText("\t[TEST CONDITION]\n");
            display_sum_sf_tested_str(freq_tested, Freq, sf_tested, RTB);
            RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
            RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tsec\n\n");
            RTB.AppendText("\t[TEST PARAMETERS]\n");
            RTB.AppendText("\t\tPOWER START\t:\t" + start_p.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdBm\n");
            RTB.AppendText("\t\tPOWER STEP\t:\t" + step_p.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
            RTB.AppendText("\t\t# POWERS\t:\t" + num_pow.ToString("F1").Replace(",", ".").Replace("'", ".") + "\n");
            // The last power is start + step*(count-1). Example: start -120, step 1, 21 powers
            // gives -100 dBm. With num_pow 0 this prints one step below start.
            double stop_p = start_p + step_p * (num_pow - 1);
            RTB.AppendText("\t\tPOWER STOP\t:\t" + stop_p.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdBm\n");
            RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1").Replace(",", ".").Replace("'", ".") + "\n\n");
            RTB.AppendText("\t[TEST RESULT]\n");
            RTB.AppendText("\t\tELAPSED TIME\t:\t" + time_to_string(elap_t) + "\n");
            RTB.AppendText("\t\tSensitivity was measured successfully.\n\t\tRefer to the following result and figure(s)\n\n");
        }

        void write_gw_auto_summary_rssi(RichTextBox RTB, double[] Freq, int[] freq_tested, int[,] sf_tested, double pathloss, double interval, double step_p, int num_pkt, int elap_t)
        {
            RTB.Clear();
            RTB.AppendText("\t[TEST PURPOSE]\n");
            RTB.AppendText("\t\tTo measure accuracy of RSSI/SNR and PER of DUT(gateway)\n\n");
            RTB.AppendText("\t[TEST CONDITION]\n");
            display_sum_sf_tested_str(freq_tested, Freq, sf_tested, RTB);
            RTB.AppendText("\n");
            RTB.AppendText("\t\tPATHLOSS\t:\t" + pathloss.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
            RTB.AppendText("\t\tTX INTERVAL\t:\t" + interval.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tsec\n\n");
            RTB.AppendText("\t[TEST PARAMETERS]\n");
            // The RSSI sweep bounds are printed as fixed text and do not follow step_p. At a 1 dB
            // step, -140 to -10 spans 131 points.
            RTB.AppendText("\t\tPOWER START\t:\t-140\tdBm\n");
            RTB.AppendText("\t\tPOWER STEP\t:\t" + step_p.ToString("F1").Replace(",", ".").Replace("'", ".") + "\tdB\n");
            RTB.AppendText("\t\t# POWERS\t:\t131\n");
            RTB.AppendText("\t\tPOWER STOP\t:\t-10\tdBm\n");
            RTB.AppendText("\t\t# PACKETS\t:\t" + num_pkt.ToString("F1").Replace(",", ".").Replace("'", ".") + "\n\n");
            RTB.AppendText("\t[TEST RESULT]\n");
            RTB.AppendText("\t\tELAPSED TIME\t:\t" + time_to_string(elap_t).Replace(",", ".").Replace("'", ".") + "\n");
            RTB.AppendText("\t\tThe PER/RSSI/SNR was measured successfully.\n\t\tRefer to the following result and figure(s).\n\n");
        }

        /// <summary>
        /// Reads the test conditions and tested flags of an interferer result file and passes them
        /// to write_gw_auto_summary_cw. The caller's freq array receives the four frequencies and
        /// needs at least four elements.
        /// </summary>
        void read_gw_cw_inf_header_for_gen_doc(int gRunStat, string fname, RichTextBox myRTB, double[] freq)
        {
            // These starting values for the path losses and target PER are always replaced by the
            // INI reads below, which use their own defaults.
            double inf_ploss = 4.1;
            double sig_ploss = 4.1;
            int[] i = new int[perf.GW_AUTO_NUM_FREQ];
            // Fixed at 4 by 9, so perf.GW_AUTO_NUM_FREQ and perf.GW_AUTO_NUM_SF must not exceed 4
            // and 9.
            int[,] freq_sf = new int[4, 9];
            double[,] freq_sf_pow = new double[4, 9];
            int num_pkt = 20;
            int sz_pkt = 16;
            int Test = 0;
            double target_per = 0.5;
            string st_buf;

            ini test_ini = new ini();
            test_ini.INIFile(fname);

            st_buf = test_ini.IniReadValue("FREQ", "FREQ0", "0.0");
            // The gRunStat parameter, not the global one, decides whether dots are turned into
            // gSepChar before parsing.
            freq[0] = (gRunStat == rwc.RUNNING_GEN_DOC) ? (double)Double.Parse(st_buf.Replace(".", gSepChar)) : (double)Double.Parse(st_buf);
            st_buf = test_ini.IniReadValue("FREQ", "FREQ1", "0.0");
            freq[1] = (gRunStat == rwc.RUNNING_GEN_DOC) ? (double)Double.Parse(st_buf.Replace(".", gSepChar)) : (double)Double.Parse(st_buf);
            st_buf = test_ini.IniReadValue("FREQ", "FREQ2", "0.0");
            freq[2] = (gRunStat == rwc.RUNNING_GEN_DOC) ? (double)Double.Parse(st_buf.Replace(".", gSepChar)) : (double)Double.Parse(st_buf);
            st_buf = test_ini.IniReadValue("FREQ", "FREQ3", "0.0");
            freq[3] = (gRunStat == rwc.RUNNING_GEN_DOC) ? (double)Double.Parse(st_buf.Replace(".", gSepChar)) : (double)Double.Parse(st_buf);

            st_buf = test_ini.IniReadValue("TEST_COND", "PATHLOSS", "0.0");
            sig_ploss = (gRunStat == rwc.RUNNING_GEN_DOC) ? (double)Double.Parse(st_buf.Replace(".", gSepChar)) : (double)Double.Parse(st_buf);

            st_buf = test_ini.IniReadValue("TEST_COND", "INF_PLOSS", "0.0");
            inf_ploss = (gRunStat == rwc.RUNNING_GEN_DOC) ? (double)Double.Parse(st_buf.Replace(".", gSepChar)) : (double)Double.Parse(st_buf);

            st_buf = test_ini.IniReadValue("TEST_COND", "TARGET_PER", "0.1");
            target_per = (gRunStat == rwc.RUNNING_GEN_DOC) ? (double)Double.Parse(st_buf.Replace(".", gSepChar)) : (double)Double.Parse(st_buf);

            // The integer overload returns the given default when the key is missing, so 20
            // packets and a size of 16 apply then.
            num_pkt = test_ini.IniReadValue("TEST_COND", "NUM_PKT", num_pkt);
            sz_pkt = test_ini.IniReadValue("TEST_COND", "SZ_PKT", sz_pkt);

            int elap_t = get_gwnr_item_test_time(test_ini);
            st_buf = test_ini.IniReadValue("TIME_INFO", "TEST_TIME", " ");

            for (int freq_idx = 0; freq_idx < perf.GW_AUTO_NUM_FREQ; freq_idx++)
            {
                for (int sf_idx = 0; sf_idx < perf.GW_AUTO_NUM_SF; sf_idx++)
                {
                    // The tested power for each frequency and data rate comes from TEST_COND key
                    // frequency_sf_TESTED_POW, and is 0.0 when the key is absent.
                    freq_sf_pow[freq_idx, sf_idx] = test_ini.IniReadValue("TEST_COND", freq_idx.ToString() + "_" + sf_idx.ToString() + "_TESTED_POW", 0.0);
                    for (int nrt_idx = 0; nrt_idx < 131; nrt_idx++)
                    {
                        // TESTED is read only from offset index 0, and the other iterations reuse
                        // that value. A frequency and data rate therefore count as tested exactly
                        // when section frequency_sf_0 has TESTED=1.
                        if (nrt_idx == 0)
                        {
                            Test = test_ini.IniReadValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + nrt_idx.ToString(), "TESTED", 0);
                        }
                        if (Test == 1)
                        {
                            i[freq_idx] = 1;
                            freq_sf[freq_idx, sf_idx] = 1;
                        }
                    }

                }
            }

            write_gw_auto_summary_cw(myRTB, freq, i, freq_sf, freq_sf_pow, sig_ploss, inf_ploss, target_per, sz_pkt, num_pkt, elap_t);
        }

        /// <summary>
        /// Reads what the sensitivity, PER/RSSI/SNR and frequency-tolerance result files share for
        /// the report header: the four frequencies into freq, the tested flags per frequency and
        /// data rate (TESTED_FLAG freq_sf_TESTED equal to 1), the path loss, the TX interval (0.2 s
        /// when absent) and the packet count (20 when absent). The gRunStat parameter decides, as
        /// in read_gw_cw_inf_header_for_gen_doc, whether dots are turned into gSepChar before
        /// parsing. Returns the opened file for the caller's elapsed-time read.
        /// </summary>
        ini read_gw_nrt_header_info(int gRunStat, string fname, double[] freq, int[] freq_tested, int[,] sf_tested, out double pathloss, out double interval, out int num_pkt)
        {
            ini test_ini = new ini();
            test_ini.INIFile(fname);

            string st_buf;
            for (int freq_idx = 0; freq_idx < perf.GW_AUTO_NUM_FREQ; freq_idx++)
            {
                st_buf = test_ini.IniReadValue("FREQ", "FREQ" + freq_idx.ToString(), "0.0");
                freq[freq_idx] = (gRunStat == rwc.RUNNING_GEN_DOC) ? Double.Parse(st_buf.Replace(".", gSepChar)) : Double.Parse(st_buf);
                for (int sf_idx = 0; sf_idx < perf.GW_AUTO_NUM_SF; sf_idx++)
                {
                    if (test_ini.IniReadValue("TESTED_FLAG", freq_idx.ToString() + "_" + sf_idx.ToString() + "_TESTED", 0) == 1)
                    {
                        freq_tested[freq_idx] = 1;
                        sf_tested[freq_idx, sf_idx] = 1;
                    }
                }
            }
            st_buf = test_ini.IniReadValue("TEST_COND", "PATHLOSS", "0.0");
            pathloss = (gRunStat == rwc.RUNNING_GEN_DOC) ? Double.Parse(st_buf.Replace(".", gSepChar)) : Double.Parse(st_buf);
            st_buf = test_ini.IniReadValue("TEST_COND", "INTERVAL", "0.2");
            interval = (gRunStat == rwc.RUNNING_GEN_DOC) ? Double.Parse(st_buf.Replace(".", gSepChar)) : Double.Parse(st_buf);
            num_pkt = test_ini.IniReadValue("TEST_COND", "NUM_PKT", 20);
            return test_ini;
        }

        /// <summary>
        /// Writes the sensitivity report header for fname into myRTB. The sweep is the fixed -140
        /// to -100 dBm in 1 dB steps (41 powers) that the sensitivity result view also prints.
        /// </summary>
        void read_gw_sens_header_for_gen_doc(int gRunStat, string fname, RichTextBox myRTB, double[] freq)
        {
            int[] freq_tested = new int[4];
            int[,] sf_tested = new int[4, 9];
            ini test_ini = read_gw_nrt_header_info(gRunStat, fname, freq, freq_tested, sf_tested, out double pathloss, out double interval, out int num_pkt);
            write_gw_auto_summary_sens(myRTB, freq, freq_tested, sf_tested, pathloss, interval, -140, 1, 41, num_pkt, get_gwnr_item_test_time(test_ini));
        }

        /// <summary>
        /// Writes the PER/RSSI/SNR report header for fname (the PER result file) into myRTB.
        /// </summary>
        void read_gw_rssi_header_for_gen_doc(int gRunStat, string fname, RichTextBox myRTB, double[] freq)
        {
            int[] freq_tested = new int[4];
            int[,] sf_tested = new int[4, 9];
            ini test_ini = read_gw_nrt_header_info(gRunStat, fname, freq, freq_tested, sf_tested, out double pathloss, out double interval, out int num_pkt);
            write_gw_auto_summary_rssi(myRTB, freq, freq_tested, sf_tested, pathloss, interval, 1.0, num_pkt, get_gwnr_item_test_time(test_ini));
        }

        /// <summary>
        /// Writes the frequency-tolerance report header for fname into myRTB. The offsets are the
        /// fixed -40 to +40 ppm in 1 ppm steps (81 points) of the test.
        /// </summary>
        void read_gw_fofs_header_for_gen_doc(int gRunStat, string fname, RichTextBox myRTB, double[] freq)
        {
            int[] freq_tested = new int[4];
            int[,] sf_tested = new int[4, 9];
            ini test_ini = read_gw_nrt_header_info(gRunStat, fname, freq, freq_tested, sf_tested, out double pathloss, out double interval, out int num_pkt);
            write_gw_auto_summary_fofs(myRTB, freq, freq_tested, sf_tested, pathloss, interval, -40, 1, 81, num_pkt, get_gwnr_item_test_time(test_ini));
        }
        /// <summary>
        /// Loads a frequency-tolerance result file into the gateway log: the condition block first,
        /// then the per-point data. Afterwards it records the tested count and updates the colour
        /// of the test item.
        /// </summary>
        void read_gw_fofs_result_fromfile(string fname)
        {
            ini test_ini = new ini();
            myDebug_msg("reading read_gw_fofs_result_fromfile()");
            int read_number_tested = 0;

            // The log is cleared first, so a file that cannot be opened leaves it empty.
            RTB_GW_TESTING_LOG.Clear();

            double[] tested_freq = new double[perf.GW_AUTO_NUM_FREQ];
            try
            {
                test_ini.INIFile(fname);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                string[] sTestedFreq = new string[perf.GW_AUTO_NUM_FREQ];
                sTestedFreq[0] = test_ini.IniReadValue("FREQ", "FREQ0", "868.1000");
                // The frequencies are parsed as written, without the gSepChar conversion used for
                // the path loss below.
                tested_freq[0] = Double.Parse(sTestedFreq[0]);
                CK_GW_AUTO_SHOW_RESULT_F1.Text = "F1:" + (tested_freq[0]).ToString("F4");

                sTestedFreq[1] = test_ini.IniReadValue("FREQ", "FREQ1", "868.3000");
                tested_freq[1] = Double.Parse(sTestedFreq[1]);
                CK_GW_AUTO_SHOW_RESULT_F2.Text = "F2:" + (tested_freq[1]).ToString("F4");

                sTestedFreq[2] = test_ini.IniReadValue("FREQ", "FREQ2", "868.5000");
                tested_freq[2] = Double.Parse(sTestedFreq[2]);
                CK_GW_AUTO_SHOW_RESULT_F3.Text = "F3:" + (tested_freq[2]).ToString("F4");

                sTestedFreq[3] = test_ini.IniReadValue("FREQ", "FREQ3", "868.7000");
                tested_freq[3] = Double.Parse(sTestedFreq[3]);
                CK_GW_AUTO_SHOW_RESULT_F4.Text = "F4:" + (tested_freq[3]).ToString("F4");

                string stT = test_ini.IniReadValue("TEST_COND", "PATHLOSS", "0.0");

                if (rwc.gRunStat == rwc.RUNNING_GEN_DOC)
                {
                    perf.gGwFofsPathloss = (double)Double.Parse(stT.Replace(".", gSepChar));
                }
                else
                {
                    perf.gGwFofsPathloss = (double)Double.Parse(stT);
                }

                // The NUM_PKT key is read as a double, with the control's current value as the
                // default, and written back to the control. The tested and testing packet counts
                // both follow from it.
                NUM_GW_FOFS_NUM_PKT.Value = (Decimal)test_ini.IniReadValue("TEST_COND", "NUM_PKT", (double)NUM_GW_FOFS_NUM_PKT.Value);
                perf.gGwFofsTestedPkt = (int)(NUM_GW_FOFS_NUM_PKT.Value);
                perf.gGwFofsTestingPkt = perf.gGwFofsTestedPkt;
                // The payload size is always set to 16 here, not read from the file.
                perf.gGwFofsTestedPlSize = 16;

                int elap_t = get_gwnr_item_test_time(test_ini);
                // The elapsed-time label is refreshed only while the gateway auto-test sub-tab is
                // showing. The condition block below prints this file's elapsed time either way.
                if ((TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST))
                {
                    LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(elap_t);
                }
                LB_GW_TEST_TIME.Text = test_ini.IniReadValue("TIME_INFO", "TEST_TIME", " ");

                // The block is built in RTB_TMP so that formatting such as the light-gray heading
                // background is kept when it is copied into the log.
                myAddText(RTB_TMP, TMP_TEXT, "\n\t");
                RTB_TMP.SelectionBackColor = System.Drawing.Color.LightGray;
                myAddText(RTB_TMP, TMP_TEXT, "[ TEST CONDITION ]" + "\n");
                myAddText(RTB_TMP, TMP_TEXT, RESULT_SUMMARY_BOX_LINE);
                myAddText(RTB_TMP, TMP_TEXT, "\t" + "TEST NAME " + "                  \t:\t" + "FREQUENCY ERROR TOLERANCE" + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\t" + "DUT NAME " + "                   \t:\t" + PrjData.DutName + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\t" + "TEST EQUIPMENT " + "             \t:\t" + rwc.gUSED_EQUIP + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\t" + "PATHLOSS " + "                   \t\t:\t" + stT + "\t" + "dB" + "\n");
                // The offset range and step in this block are fixed text, not values read from the
                // file.
                myAddText(RTB_TMP, TMP_TEXT, "\t" + "FREQUENCY OFFSET START" + "      \t:\t" + "-40" + "\t" + "ppm" + "\n");

                myAddText(RTB_TMP, TMP_TEXT, "\t" + "FREQUENCY OFFSET STOP" + "       \t:\t" + "+40" + "\t" + "ppm" + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\t" + "FREQUENCY OFFSET STEP" + "       \t:\t" + "+1.0" + "\t" + "ppm" + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\t" + "NUMBER OF PACKETS" + "           \t:\t" + perf.gGwFofsTestedPkt.ToString() + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\t" + "ELAPSED TIME" + "                \t:\t" + time_to_string(elap_t) + "\n");
                myAddText(RTB_TMP, TMP_TEXT, RESULT_SUMMARY_BOX_LINE);

                copy_rtf_to_rtf(RTB_TMP, RTB_GW_TESTING_LOG);

                // This call's text goes to the gateway log under the code chosen for a box other
                // than RTB_TMP.
                read_number_tested = read_gw_fofs_data_only(test_ini, RTB_GW_TESTING_LOG);
                RTB_GW_TESTING_LOG.SelectionLength = 0;

            }
            catch (Exception err)
            {
                myDebug_msg(err.ToString());
            }
            // If parsing throws before the data read, the count stays 0 and is stored as the
            // tested flag.
            perf.gGwNrt_FTol_Tested_flag = read_number_tested;
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_FREQ_TOL_TEST_IDX);
        }

        /// <summary>
        /// Prints each tested frequency with a 0-based index and its tested data rates on one line
        /// separated by slashes. For example, with SF7BW125 and SF9BW125 tested it prints
        /// SF7BW125/SF9BW125.
        /// </summary>
        void display_sum_sf_tested_str(int[] freq_tested, double[] Freq, int[,] sf_tested, RichTextBox RTB)
        {

            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                if (freq_tested[i] == 1)
                {

                    RTB.AppendText("\t\t" + "FREQUENCY " + i.ToString() + "\t:" + "\t");
                    RTB.AppendText(Freq[i].ToString("F4").Replace(gSepChar, "."));
                    RTB.AppendText(" Mhz\n");
                    RTB.AppendText("\t\t" + "DATARATE" + "\t:" + "\t");
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF7BW125] == 1)
                    {
                        // Only the first name has no leading slash, so when SF7BW125 is not tested
                        // the list begins with a slash.
                        RTB.AppendText("SF7BW125");

                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF8BW125] == 1)
                    {
                        RTB.AppendText("/SF8BW125");

                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF9BW125] == 1)
                    {
                        RTB.AppendText("/SF9BW125");

                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF10BW125] == 1)
                    {
                        RTB.AppendText("/SF10BW125");

                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF11BW125] == 1)
                    {
                        RTB.AppendText("/SF11BW125");

                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF12BW125] == 1)
                    {
                        RTB.AppendText("/SF12BW125");

                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF8BW500] == 1)
                    {
                        RTB.AppendText("/SF8BW500");

                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.SF7BW250] == 1)
                    {
                        RTB.AppendText("/SF7BW250");

                    }
                    if (sf_tested[i, (int)perf.GW_SF_IDX.FSK] == 1)
                    {
                        RTB.AppendText("/FSK");

                    }
                    RTB.AppendText("\n");
                }
            }
        }


    }
}
