/*
 * Reloads saved gateway test results from settings files into the shared perf state and the form's
 * rich text boxes, with one method for each kind of test. Each *_result_fromfile method opens the
 * file with ini, reads the frequency list and the test conditions, and shows the elapsed time. It
 * then writes a condition summary and calls a *_data_only method, which walks every frequency and
 * SF index pair, fills the perf result arrays and counts the tested steps. That count is stored in
 * a perf tested flag, which is read when set_gw_nrt_test_test_color marks the test. While the run
 * state is RUNNING_GEN_DOC, the dot in each number is swapped for gSepChar before parsing.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using PritaVel.Properties;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds the CW interference result view from fname. If INIFile throws, the method
        /// returns with only the log and RTB_TMP cleared and no flag changed. The condition summary goes to
        /// RTB_TMP, and read_gw_cw_inf_data_only appends the per-step data after it. Only then is
        /// RTB_TMP copied into RTB_GW_TESTING_LOG, so the copy must stay after the data read.
        /// </summary>
        private void read_gw_cw_inf_result_fromfile(string fname)
        {
            myDebug_msg("reading read_gw_cw_inf_result_fromfile()");
            int i = 0;
            int tested_num = 0;

            RTB_TMP.Clear();
            RTB_GW_TESTING_LOG.Clear();
            ini gw_ini = new ini();

            StringBuilder st_freq_mhz = new StringBuilder("");

            /*
             * try to read config file.....
             */
            try
            {
                gw_ini.INIFile(fname);
            }

            catch (Exception ex)
            {
                return;
            }

            try
            {
                /*
                 * Center Frequency will be like below....
                 */
                int num_freq;

                // These are the fallback frequencies for missing FREQ keys: FREQ0 is 868.1 and
                // each further index adds 0.2, so FREQ3 defaults to about 868.7.
                double start_freq = 868.1;
                double[] gw_auto_freq_value = new double[perf.GW_AUTO_NUM_FREQ];
                string[] st_pathloss = new string[4];

                try
                {
                    string[] gw_auto_freq_str = new string[perf.GW_AUTO_NUM_FREQ];

                    for (i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                    {
                        gw_auto_freq_str[i] = gw_ini.IniReadValue("FREQ", "FREQ" + i.ToString(), (start_freq + i * 0.2).ToString());
                        // Under RUNNING_GEN_DOC the dot in the stored text is replaced with
                        // gSepChar before parsing, so a file written with dots still parses when
                        // the decimal separator differs. A parse failure ends the loop at that
                        // index and leaves that label and the later ones unchanged, because the
                        // catch below swallows it.
                        gw_auto_freq_value[i] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? double.Parse(gw_auto_freq_str[i].Replace(".", gSepChar)) : double.Parse(gw_auto_freq_str[i]);
                        // Labels are 1-based, so index 0 becomes F1. The value is shown with four
                        // decimals, e.g. 868.1 becomes 868.1000, before add_zeros_in_freq is
                        // applied.
                        SetText(
                                CK_GW_AUTO_SHOW_RESULT_F[i],
                                   "F" + (i+1).ToString() + ":" + add_zeros_in_freq(
                                        gw_auto_freq_value[i].ToString("F4")
                                    )
                                );
                    }
                }
                catch (Exception ex)
                {
                }

                /*
                 *Read Pathloss.....
                 */
                try
                {
                    // Conditions come from the file only while read_gwt_nrt_cwinf_data_done is 0;
                    // otherwise the values already in perf are kept and only formatted for
                    // display. Each value read is copied to both its Tested and its Testing field.
                    // Missing packet, payload and target PER keys fall back to the current numeric
                    // controls.
                    if (perf.read_gwt_nrt_cwinf_data_done == 0)
                    {
                        perf.gGwCwTestedPkt = gw_ini.IniReadValue("TEST_COND", "NUM_PKT", (int)NUM_CW_INF_NUM_PKT.Value);
                        perf.gGwCwTestingPkt = perf.gGwCwTestedPkt;
                        perf.gGwCwTestedPlSize = gw_ini.IniReadValue("TEST_COND", "PL_SIZE", (int)NUM_CW_INF_PL_SIZE.Value);
                        perf.gGwCwTestingPlSize = perf.gGwCwTestedPlSize;
                        perf.gGwCwInfTestedTargetPer = gw_ini.IniReadValue("TEST_COND", "TARGET_PER", (double)NUM_CW_INF_TARGET_PER.Value);
                        perf.gGwCwInfTestingTargetPer = perf.gGwCwInfTestedTargetPer;

                        // This defaults to 33 offsets, which matches the 2 × 17 − 1 rows built
                        // below from the default of 17 frequencies.
                        perf.gNum_cw_inf_fofs = gw_ini.IniReadValue("TEST_COND", "NUM_FREQ_OFS", 33);

                        st_pathloss[0] = gw_ini.IniReadValue("TEST_COND", "PATHLOSS", "0.0");
                        perf.gGwCwPathloss = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? double.Parse(st_pathloss[0].Replace(".", gSepChar)) : double.Parse(st_pathloss[0]);
                        st_pathloss[1] = gw_ini.IniReadValue("TEST_COND", "INF_PLOSS", "0.0");
                        perf.gGwCwInfPathloss = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? double.Parse(st_pathloss[1].Replace(".", gSepChar)) : double.Parse(st_pathloss[1]);
                    }
                    else
                    {
                        // F1 keeps one decimal, so a stored 6 is shown as 6.0.
                        st_pathloss[0] = perf.gGwCwPathloss.ToString("F1");
                        st_pathloss[1] = perf.gGwCwInfPathloss.ToString("F1");
                    }
                }
                catch (Exception ex)
                {
                }

                /*
                 * Read interference cond in gw auto test gw_cw_inf_test.ini generating after run dorribex5020
                 */

                num_freq = gw_ini.IniReadValue("CW_TEST_F_INFO", "NUM_FREQ", 0);
                // A missing or zero NUM_FREQ falls back to 17, and the control is then set to the
                // count actually used.
                if (num_freq == 0) num_freq = 17;
            
                NUM_CW_INF_FREQ_NUMBER.Value = num_freq;
                // CW_INF_COND_TESTED is built symmetric around row num_freq − 1. Entry k goes to
                // row num_freq − 1 + k, and for k above 0 its negated offset, with the same spec,
                // goes to row num_freq − 1 − k. With 17 frequencies, k = 0 fills the centre row 16
                // and k = 3 fills rows 19 and 13, giving rows 0 to 32. A count of 1 leaves the
                // table unchanged.
                if (num_freq > 1)
                {
                    int k = 0;
                    for (; k < num_freq; k++)
                    {
                        try
                        {
                            // Each key's default comes from the same row of
                            // CW_INF_COND_TESTING_STR, so a file without FREQ_k or SPEC_k
                            // reproduces the current test settings. A failure on one k is
                            // swallowed and the loop moves on to the next.
                            string st_freq = perf.CW_INF_COND_TESTING_STR[num_freq - 1 + k,0],
                                   st_spec = perf.CW_INF_COND_TESTING_STR[num_freq - 1 + k, 1];
                            if (perf.read_gwt_nrt_cwinf_data_done == 0)
                            {
                                st_pathloss[2] = gw_ini.IniReadValue("CW_TEST_F_INFO", "FREQ_" + k.ToString(), st_freq);
                                perf.CW_INF_COND_TESTED[num_freq - 1 + k,0] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? float.Parse(st_pathloss[2].Replace(".", gSepChar)) : float.Parse(st_pathloss[2]);

                                st_pathloss[3] = gw_ini.IniReadValue("CW_TEST_F_INFO", "SPEC_" + k.ToString(), st_spec);
                                perf.CW_INF_COND_TESTED[num_freq - 1 + k, 1] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? float.Parse(st_pathloss[3].Replace(".", gSepChar)) : float.Parse(st_pathloss[3]);
                            }
                            if (k != 0)
                            {
                                perf.CW_INF_COND_TESTED[num_freq - 1 - k, 0] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? -float.Parse(st_pathloss[2].Replace(".", gSepChar)) : -float.Parse(st_pathloss[2]);
                                perf.CW_INF_COND_TESTED[num_freq - 1 - k, 1] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? float.Parse(st_pathloss[3].Replace(".", gSepChar)) : float.Parse(st_pathloss[3]);
                            }

                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }


                /*
                 * Read testint time
                 */
                int ii = get_gwnr_item_test_time(gw_ini);
                // The label is refreshed only while the gateway auto test tab is shown. The
                // ELAPSED TIME line below prints this file's time either way.
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(ii));
                }

                SetText(LB_GW_TEST_TIME, gw_ini.IniReadValue("TIME_INFO", "TEST_TIME", " "));
                /*
                 * Read gw cw interference test condition from file
                 */

                
                        myAddText(RTB_TMP, TMP_TEXT, "\n\t");
                        // The grey background is set on RTB_TMP between the tab and the heading,
                        // before the heading text is appended.
                        RTB_TMP.SelectionBackColor = Color.LightGray;
                        myAddText(RTB_TMP, TMP_TEXT, "[ TEST CONDITION ]\n");

                        myAddText(RTB_TMP, TMP_TEXT, RESULT_SUMMARY_BOX_LINE);
                        myAddText(RTB_TMP, TMP_TEXT, "\tTEST NAME                   \t:\tCW INTERFERENCE IMMUNITY\n");
                        myAddText(RTB_TMP, TMP_TEXT, "\tDUT NAME                    \t:\t" + PrjData.DutName + "\n");
                        myAddText(RTB_TMP, TMP_TEXT, "\tTEST EQUIPMENT              \t:\t" + dorribex.gUSED_EQUIP + "\n");

                        myAddText(RTB_TMP, TMP_TEXT, "\tINTERFERER                  \t:\tDORRIBEX2020A\n");
                myAddText(RTB_TMP,TMP_TEXT, "\tTARGET PER                  \t:\t" + perf.gGwCwInfTestedTargetPer.ToString("F3") + "\n");
                        myAddText(RTB_TMP, TMP_TEXT, "\tPATHLOSS(SIGNAL)            \t:\t" + st_pathloss[0] + "\tdB\n");
                        myAddText(RTB_TMP, TMP_TEXT, "\tPATHLOSS(INTERFERE)         \t:\t" + st_pathloss[1] + "\tdB\n");
                        myAddText(RTB_TMP, TMP_TEXT, "\tPAYLOAD LENGTH              \t:\t" + perf.gGwCwTestedPlSize.ToString() + "\tBytes\n");
                        myAddText(RTB_TMP, TMP_TEXT, "\tNUMBER OF PACKETS           \t:\t" + perf.gGwCwTestedPkt.ToString() + "\n");
                        myAddText(RTB_TMP, TMP_TEXT, "\tELAPSED TIME                \t:\t" + time_to_string(ii) + "\n");
                        myAddText(RTB_TMP, TMP_TEXT, RESULT_SUMMARY_BOX_LINE);


                // The returned count of tested steps becomes the tested flag below. The data lines
                // are appended to RTB_TMP after the summary, which is why the copy into the log
                // comes next.
                tested_num = read_gw_cw_inf_data_only(gw_ini, RTB_GW_TESTING_LOG);
                copy_rtf_to_rtf(RTB_TMP, RTB_GW_TESTING_LOG);
            }
            catch (Exception ex)
            {
                // An error anywhere above returns before the flag and the colour are updated, so
                // the previous tested state stays.
                return;
            }

            RTB_GW_TESTING_LOG.SelectionLength = 0;
            PN_CW_INF_RESULT.BringToFront();
            // The flag holds the tested-step count rather than just 0 or 1, and
            // set_gw_nrt_test_test_color is then called with this test's index.
            perf.gGwNrt_CW_Tested_flag = tested_num;
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_CW_INF_TEST_IDX);
        }

        /// <summary>
        /// Maps an SF index to its label text. Indices 0 to 5 give SF7BW125 to SF12BW125 (index 3
        /// gives SF10BW125), 7 gives SF7BW250 and 8 gives FSK50. Index 6, or any index above 8,
        /// gives SF8BW500.
        /// </summary>
        private string get_gw_sf_str(int sf_idx)
        {
            if (sf_idx < 6)
                return  "SF"+ (sf_idx + 7).ToString() +"BW125";
            else
            {
                if (sf_idx == 7)
                    return "SF7BW250";
                else if  (sf_idx == 8)
                    return "FSK50";
                return "SF8BW500";
            }
        }

        /// <summary>
        /// Rebuilds the sensitivity result view from fname. The summary and the data read sit in
        /// separate try blocks, so a failure in the summary still lets the data be read. Once the
        /// file has opened, the tested flag is always written, and it stays 0 if the data read
        /// throws.
        /// </summary>
        private void read_gw_sens_result_fromfile(string fname)
        {
            // rtb_num is fixed to TMP_TEXT, so every summary line below uses the TMP_TEXT target
            // and the grey heading background is set on RTB_TMP.
            int rtb_num = TMP_TEXT;
            int flag = 0;

            RTB_TMP.Clear();
            RTB_GW_TESTING_LOG.Clear();

            double[] gw_sens_freq_value = new double[perf.GW_AUTO_NUM_FREQ];

            ini gw_ini = new ini();

            try
            {
                gw_ini.INIFile(fname);
            }
            catch (Exception ex)
            {
                return;
            }

            try
            {
                // The pathloss text is kept unparsed in sens_pl and printed as read, while the
                // parsed value goes to perf.
                string sens_pl = gw_ini.IniReadValue("TEST_COND", "PATHLOSS", "0.0");
                perf.gGwSensPathloss = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? double.Parse(sens_pl.Replace(".", gSepChar)) : double.Parse(sens_pl);
                perf.gGwSENSTestedPkt = gw_ini.IniReadValue("TEST_COND", "NUM_PKT", (int)NUM_GW_SENS_NUM_PKT.Value);
                perf.gGwSENSTestingPkt = perf.gGwSENSTestedPkt;


                /*
                * Read testint time
                */
                int ii = get_gwnr_item_test_time(gw_ini);
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(ii);
                }
                LB_GW_TEST_TIME.Text = gw_ini.IniReadValue("TIME_INFO", "TEST_TIME", " ");

                /*
	                * Read gw sens test condition from file
	                */


                myAddText(richTextBox1, rtb_num, "\n\t");
                if (rtb_num == TMP_TEXT) RTB_TMP.SelectionBackColor = Color.LightGray;
                else           RTB_GW_TESTING_LOG.SelectionBackColor = Color.LightGray;

                myAddText(richTextBox1, rtb_num, "[ TEST CONDITION ]\n");
                myAddText(richTextBox1, rtb_num, RESULT_SUMMARY_BOX_LINE);
                myAddText(richTextBox1, rtb_num, "\tTEST NAME                   \t:\tSENSITIVITY\n");
                myAddText(richTextBox1, rtb_num, "\tDUT NAME                    \t:\t" + PrjData.DutName + "\n");
                myAddText(richTextBox1, rtb_num, "\tTEST EQUIPMENT              \t:\t" + dorribex.gUSED_EQUIP + "\n");
                myAddText(richTextBox1, rtb_num, "\tPATHLOSS                    \t:\t" + sens_pl + "\tdB\n");
                // The power sweep lines are fixed text and are not read from the file.
                myAddText(richTextBox1, rtb_num, "\tPOWER START                 \t:\t-140\tdBm\n");
                myAddText(richTextBox1, rtb_num, "\tPOWER STOP                  \t:\t-100\tdBm\n");
                myAddText(richTextBox1, rtb_num, "\tPOWER STEP                  \t:\t1.0\tdB\n");
                myAddText(richTextBox1, rtb_num, "\tNUMBER OF PACKETS           \t:\t" + perf.gGwSENSTestedPkt.ToString() + "\n");
                myAddText(richTextBox1, rtb_num, "\tELAPSED TIME                \t:\t" + time_to_string(ii) + "\n");
                myAddText(richTextBox1, rtb_num, RESULT_SUMMARY_BOX_LINE);

                // Unlike the CW interference view, the summary is copied into the log before the
                // data is read. RTB_TMP is then cleared, and the data rows are read with
                // RTB_GW_TESTING_LOG as the target.
                copy_rtf_to_rtf(RTB_TMP, RTB_GW_TESTING_LOG);
            }
            catch (Exception ex)
            {}

            try
            {
                RTB_TMP.Clear();
                flag = read_gw_sens_data_only(gw_ini, RTB_GW_TESTING_LOG);
                RTB_GW_TESTING_LOG.SelectionLength = 0;
            }
            catch (Exception ex)
            {}

            perf.gGwNrt_Sens_Tested_flag = flag;
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_SENS_TEST_IDX);
        }
        /// <summary>
        /// Reloads the PER and signal strength results from fname without writing a condition
        /// summary. It sets the frequency labels and packet counts, then passes the file to
        /// read_gw_per_rssi_data_only, whose return value becomes the tested flag. Any error after
        /// the file opens is swallowed and leaves the flag unchanged.
        /// </summary>
        private void read_gw_per_result_fromfile(string fname)
        {
            myDebug_msg("reading read_gw_per_result_fromfile()");
            ini gw_ini = new ini();
            /*
	         * try to read config file.....
	         */
            try
            {
                gw_ini.INIFile(fname);
            }

            catch (Exception ex)
            {
                return;
            }

            int i = 0;
            double[] gw_auto_freq_value = new double[perf.GW_AUTO_NUM_FREQ];

            try
            {
                /*
              * Center Frequency will be like below....
              */
                string[] gw_auto_freq_str = new string[perf.GW_AUTO_NUM_FREQ];
                
                for (i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                {                    
                    // Missing keys fall back to perf.GW_AUTO_DEFAULT_FREQ. The label is set from
                    // the raw string before parsing, so a value that fails to parse still shows on
                    // its label but skips the rest of the method.
                    gw_auto_freq_str[i] = gw_ini.IniReadValue("FREQ", "FREQ" + i.ToString(), perf.GW_AUTO_DEFAULT_FREQ[i]);
                    CK_GW_AUTO_SHOW_RESULT_F[i].Text =  
                        "F" + (i+1).ToString() +
                        ":" + add_zeros_in_freq(gw_auto_freq_str[i]);
                    gw_auto_freq_value[i] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? double.Parse(gw_auto_freq_str[i].Replace(".", gSepChar)) : double.Parse(gw_auto_freq_str[i]);
                }
                // One packet count, defaulting to the RSSI packet control, is used for PER and
                // copied to both RSSI fields. The payload size is fixed at 16.
                perf.gGwPERTestedPkt =
                   gw_ini.IniReadValue("TEST_COND", "NUM_PKT", (int)NUM_GW_RSSI_NUM_PKT.Value);
                perf.gGwRssiTestedPkt = perf.gGwPERTestedPkt;
                perf.gGwRssiTestingPkt = perf.gGwRssiTestedPkt;
                perf.gGwPERTestedPlSize = 16;

                /*
                * Read testint time
                */
                
                int rtt = get_gwnr_item_test_time(gw_ini);
                if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                {
                    LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(rtt);
                }
                RTB_TMP.Clear();
                perf.gGwNrt_Rssi_Tested_flag = read_gw_per_rssi_data_only(gw_ini, RTB_GW_TESTING_LOG);
                RTB_GW_TESTING_LOG.SelectionLength = 0;


            }
            catch (Exception ex)
            {
            }
        }
        /*
         * imd = inter modulation distortion
         */
        private int read_gw_imd_data_only(ini my_ini, RichTextBox myRTB)
        {
            int tested_num = 0;

            int flag = 0, flag1;
            int rtb_num = (myRTB == RTB_TMP) ? TMP_TEXT : GW_AUTO_SBOX_TEXT;
            int i = 0, j = 0;

            double[] gw_auto_freq_value = new double[perf.GW_AUTO_NUM_FREQ];

            try
            {
                string[] gw_auto_freq_str = new string[perf.GW_AUTO_NUM_FREQ];

                for (i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                {
                    // Defaults here are formatted with four decimals, e.g. index 1 gives 868.3000.
                    gw_auto_freq_str[i] = my_ini.IniReadValue("FREQ", "FREQ" + i.ToString(), (868.1 + i * 0.2).ToString("F4"));
                    SetText(CK_GW_AUTO_SHOW_RESULT_F[i], "F" + (i+1).ToString() + ":" + add_zeros_in_freq(gw_auto_freq_str[i]));
                    gw_auto_freq_value[i] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? double.Parse(gw_auto_freq_str[i].Replace(".", gSepChar)) : double.Parse(gw_auto_freq_str[i]);
                }
            }
            catch (Exception ex)
            {
                return flag;                // A flag that indicates there's no data to be written.
            }

            for (int f_idx = 0; f_idx < perf.GW_AUTO_NUM_FREQ; f_idx++)
            {
                for (int sf_idx = 0; sf_idx < perf.GW_AUTO_NUM_SF; sf_idx++)
                {
                    // Keys join the indices with underscores: for f_idx 2 and sf_idx 1 the flag is
                    // 2_1_TESTED in TESTED_FLAG, and the conditions use keys such as 2_1_SIG_POW.
                    // Any nonzero flag counts as tested here.
                    if (my_ini.IniReadValue("TESTED_FLAG", f_idx.ToString() + "_" + sf_idx.ToString() + "_TESTED", 0) != 0)
                    {
                        int num_int_tones = my_ini.IniReadValue("TEST_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_NUM_TONES", 1);

                        double int_f1 = (double)my_ini.IniReadValue("TEST_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_TONE1_F", (double)0.0);
                        double int_f2 = (double)my_ini.IniReadValue("TEST_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_TONE2_F", (double)0.0);
                        double sig_pow = (double)my_ini.IniReadValue("TEST_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_SIG_POW", (double)0.0);

                        // The sweep conditions go into the shared GW_ADJ_TESTED_COND, which is
                        // overwritten for each tested pair. When keys are absent the defaults are
                        // a start of −75 dBm, a step of 1 and 35 powers, so j runs from 0 to 34.
                        perf.GW_ADJ_TESTED_COND[0] = (float)my_ini.IniReadValue("TEST_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_START_POW", (double)(-75));
                        perf.GW_ADJ_TESTED_COND[1] = (float)my_ini.IniReadValue("TEST_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_STEP_POW", (double)1.0);
                        perf.GW_ADJ_TESTED_COND[2] = (float)my_ini.IniReadValue("TEST_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_NUM_POW", (double)35);

                        myAddText(myRTB, rtb_num, "\n\t");
                        myRTB.SelectionBackColor = Color.LightGray;
                        // Each number is formatted and any gSepChar is then turned back into a
                        // dot, so the text always shows dots whatever the separator.
                        myAddText(myRTB, rtb_num, " " + gw_auto_freq_value[f_idx].ToString("F4").Replace(gSepChar, ".") +
                                                    "MHz   " + get_gw_sf_str(sf_idx) + " \n");
                        myAddText(myRTB, rtb_num,RESULT_SUMMARY_BOX_LINE);

                        myAddText(myRTB, rtb_num, "\tNUMBER OF INTERFERE TONES   \t:\t" + num_int_tones.ToString() + "\n");
                        myAddText(myRTB, rtb_num, "\tTESTED SIGNAL POWER         \t:\t" + sig_pow.ToString("F1").Replace(gSepChar, ".") + "\tdBm\n");
                        myAddText(myRTB, rtb_num, "\t1st INTERFERE FREQUENCY     \t:\t" + int_f1.ToString("F4").Replace(gSepChar, ".") + "\tMHz\n");
                        // The second tone line is printed only when there are exactly two tones.
                        if (num_int_tones == 2)
                            myAddText(myRTB, rtb_num, "\t\t2nd INTERFERE FREQUENCY   \t:\t" + int_f2.ToString("F4").Replace(gSepChar, ".") + "\tMhz\n");
                        myAddText(myRTB, rtb_num, "\tINTERFERE START POWER       \t:\t" + perf.GW_ADJ_TESTED_COND[0].ToString("F1").Replace(gSepChar, ".") + "\tdBm\n");
                        myAddText(myRTB, rtb_num, "\tINTERFERE STEP POWER        \t:\t" + perf.GW_ADJ_TESTED_COND[1].ToString("F1").Replace(gSepChar, ".") + "\tdBm\n");
                        myAddText(myRTB, rtb_num, "\tINTERFERE NUMBER OF POWERS  \t:\t" + perf.GW_ADJ_TESTED_COND[2].ToString("F0").Replace(gSepChar, ".") + "\n");
                        // The packet count shown comes from the sensitivity packet control, not
                        // from the file.
                        myAddText(myRTB, rtb_num, "\tNUMBER OF PACKETS           \t:\t" + NUM_GW_SENS_NUM_PKT.Value.ToString() + "\n");
                        myAddText(myRTB, rtb_num, RESULT_SUMMARY_BOX_LINE);
                        for (j = 0; j < (int)perf.GW_ADJ_TESTED_COND[2]; j++)
                        {
                            // Each power step has its own section, e.g. 2_1_4 for step 4, holding
                            // TESTED, POW and PER. A step is counted whenever TESTED is 1, even if
                            // gRead_gw_auto_data_flag is not 1. Its values are stored only when
                            // both are 1; otherwise slot 0 is cleared.
                            flag1 = my_ini.IniReadValue(f_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "TESTED", 0);
                            if (flag1 == 1) tested_num++;
                            if (flag1 == 1 && dorribex.gRead_gw_auto_data_flag == 1)
                            {
                                if (dorribex.gGenReport == 1 || CK_SHOW_DW_RESULT_TEXT.Checked)
                                {
                                    if (j == 0)
                                        myAddText(myRTB, rtb_num, "\t\tINF_POW\tPER\n");
                                }

                                perf.GW_ADJ_TESTED_VAL[f_idx, sf_idx, j, 0] = flag1;
                                perf.GW_ADJ_TESTED_VAL[f_idx, sf_idx, j, 1] =
                                    my_ini.IniReadValue(f_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "POW", (double)1000.0);
                                perf.GW_ADJ_TESTED_VAL[f_idx, sf_idx, j, 2] =
                                    my_ini.IniReadValue(f_idx.ToString() + "_" + sf_idx.ToString() + "_" + j.ToString(), "PER", (double)10.0);
                                if (dorribex.gGenReport == 1 || CK_SHOW_DW_RESULT_TEXT.Checked)
                                {
                                    myAddText(myRTB, rtb_num, "\t\t" + perf.GW_ADJ_TESTED_VAL[f_idx, sf_idx, j, 1].ToString("F1").Replace(gSepChar, ".") +
                                        "   " + perf.GW_ADJ_TESTED_VAL[f_idx, sf_idx, j, 2].ToString("F2").Replace(gSepChar, ".") + "\n");
                                }
                            }
                            else
                            {
                                perf.GW_ADJ_TESTED_VAL[f_idx, sf_idx, j, 0] = 0;
                            }
                        }
                    }
                    else
                    {
                        // For an untested pair, the loop bound is whatever GW_ADJ_TESTED_COND[2]
                        // holds at that point: the count from the last tested pair read, or its
                        // earlier value.
                        for (j = 0; j < (int)perf.GW_ADJ_TESTED_COND[2]; j++)
                        {
                            perf.GW_ADJ_TESTED_VAL[f_idx, sf_idx, j, 0] = 0;
                        }
                    }
                }
            }

            return tested_num;
        }

        /// <summary>
        /// Reads the sensitivity result file through read_gw_pow_rows_data_only: 41 rows per
        /// frequency and data rate, -140 to -100 dBm, each with TESTED, SENS (the PER measured
        /// there) and POW. Returns the number of tested rows.
        /// </summary>
        private int read_gw_sens_data_only(ini my_ini, RichTextBox myRTB, bool read_all = false)
        {
            int tested_num = read_gw_pow_rows_data_only(my_ini, myRTB, read_all, perf.GW_SENS_TESTED_VAL, 41, "SENS", perf.read_gwt_nrt_sens_data_done == 1);
            perf.read_gwt_nrt_sens_data_done = 1;
            return tested_num;
        }

        /// <summary>
        /// Reads the PER result file of the PER/RSSI/SNR test through read_gw_pow_rows_data_only:
        /// 131 rows per frequency and data rate, -140 to -10 dBm, each with TESTED, PER and POW.
        /// Returns the number of tested rows.
        /// </summary>
        private int read_gw_per_rssi_data_only(ini my_ini, RichTextBox myRTB, bool read_all = false)
        {
            int tested_num = read_gw_pow_rows_data_only(my_ini, myRTB, read_all, perf.GW_PER_TESTED_VAL, 131, "PER", perf.read_gwt_nrt_per_data_done == 1);
            perf.read_gwt_nrt_per_data_done = 1;
            return tested_num;
        }

        /// <summary>
        /// Walks every frequency, data rate and row of a result file whose sections freq_sf_row
        /// hold TESTED, value_key and POW, as the save_gw_*_result_sfdata_tofile writers store
        /// them. It counts the rows marked tested and, while rwc.gRead_gw_auto_data_flag is 1,
        /// stores them in RESULT as flag, value and POW; the values are parsed only while
        /// data_done is false, like read_gw_fofs_data_only does. Untested rows get flag 0. A
        /// heading per frequency and data rate is listed when a report is being generated or the
        /// result-text box is checked, and the rows also when read_all is true. The listing goes
        /// to myRTB in one piece at the end.
        /// </summary>
        private int read_gw_pow_rows_data_only(ini my_ini, RichTextBox myRTB, bool read_all, double[,,,] RESULT, int num_rows, string value_key, bool data_done)
        {
            int rtb_num = (myRTB == RTB_TMP) ? TMP_TEXT : (myRTB == RTB_SUMMARY) ? SUMMARY_TEXT : GW_AUTO_SBOX_TEXT;
            bool show_text = (rwc.gGenReport == 1) || CK_SHOW_DW_RESULT_TEXT.Checked;
            int tested_num = 0;
            StringBuilder ts = new StringBuilder();

            for (int f_idx = 0; f_idx < perf.GW_AUTO_NUM_FREQ; f_idx++)
            {
                string freq_str = my_ini.IniReadValue("FREQ", "FREQ" + f_idx.ToString(), perf.GW_AUTO_DEFAULT_FREQ[f_idx]);
                for (int sf_idx = 0; sf_idx < perf.GW_AUTO_NUM_SF; sf_idx++)
                {
                    bool head_done = false;
                    for (int row = 0; row < num_rows; row++)
                    {
                        string section = f_idx.ToString() + "_" + sf_idx.ToString() + "_" + row.ToString();
                        int flag = my_ini.IniReadValue(section, "TESTED", 0);
                        if (flag == 1) tested_num++;
                        if (flag == 1 && rwc.gRead_gw_auto_data_flag == 1)
                        {
                            RESULT[f_idx, sf_idx, row, 0] = flag;
                            if (!data_done)
                            {
                                // While generating documents, dots are turned into gSepChar before
                                // parsing, as in the other readers. Missing keys give PER 10.0
                                // and POW 1000.0.
                                string val_str = my_ini.IniReadValue(section, value_key, "10.0");
                                RESULT[f_idx, sf_idx, row, 1] = (rwc.gRunStat == rwc.RUNNING_GEN_DOC) ? Double.Parse(val_str.Replace(".", gSepChar)) : Double.Parse(val_str);
                                val_str = my_ini.IniReadValue(section, "POW", "1000.0");
                                RESULT[f_idx, sf_idx, row, 2] = (rwc.gRunStat == rwc.RUNNING_GEN_DOC) ? Double.Parse(val_str.Replace(".", gSepChar)) : Double.Parse(val_str);
                            }
                            if (show_text && !head_done)
                            {
                                ts.Append("\n\t " + freq_str + "MHz   " + get_gw_sf_str(sf_idx) + " \n");
                                ts.Append("\t\t    POW\t     PER\n");
                            }
                            head_done = true;
                            if (show_text || read_all)
                            {
                                ts.Append(String.Format("\t\t{0,7:F1}\t{1,8:F4}\n", RESULT[f_idx, sf_idx, row, 2], RESULT[f_idx, sf_idx, row, 1]).Replace(gSepChar, "."));
                            }
                        }
                        else
                        {
                            RESULT[f_idx, sf_idx, row, 0] = 0;
                        }
                    }
                }
            }
            if (ts.Length > 0) myAddText(myRTB, rtb_num, ts.ToString());
            return tested_num;
        }

        /// <summary>
        /// Reads CW interference results for every frequency and SF index pair, stores them in
        /// CW_INF_TESTED_VAL and returns the number of tested steps. Text is gathered in a
        /// StringBuilder and appended to RTB_TMP in one call at the end. Lines are added only when
        /// a report is being generated or the result text box is checked, and step rows also when
        /// read_all is true. An error outside a single step stops the walk but still returns the
        /// count so far.
        /// </summary>
        private int read_gw_cw_inf_data_only(ini my_ini, RichTextBox myRTB,bool read_all=false)
        {
            int f_idx, sf_idx, step;
            int tested_num = 0;

            string[] freq_pow_per = new string[2];

            int flag;

            StringBuilder st = new StringBuilder("");

            try
            {

                for (f_idx = 0; f_idx < perf.GW_AUTO_NUM_FREQ; f_idx++)
                {
                    for (sf_idx = 0; sf_idx < perf.GW_AUTO_NUM_SF; sf_idx++)
                    {
                        // Only a flag of exactly 1 counts as tested here.
                        if (my_ini.IniReadValue("TESTED_FLAG", f_idx.ToString() + "_" + sf_idx.ToString() + "_TESTED", 0) == 1)
                        {


                            // The tested power text is printed as read, and the heading frequency
                            // is the raw FREQ string, or NA when the key is missing.
                            string st_tested_pow = my_ini.IniReadValue("TEST_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_TESTED_POW", "0.0");
                            double tested_pow = dorribex.gRunStat != dorribex.RUNNING_GEN_DOC ?
                                                        double.Parse(st_tested_pow) :
                                                                  double.Parse(st_tested_pow.Replace(".", gSepChar));

                            if (dorribex.gGenReport == 1 || CK_SHOW_DW_RESULT_TEXT.Checked)
                            {
                                st.Append("\n\t");
        
                                st.Append(" " + my_ini.IniReadValue("FREQ", "FREQ" + f_idx.ToString(), "NA") + "MHz   " + get_gw_sf_str(sf_idx) +
                                        " @" + st_tested_pow + "dBm \n");
                                st.Append("\t\t  F_OFS    POWER    PER\n");
                            }
                            // Steps run up to perf.gNum_cw_inf_fofs, but steps from 41 upward are
                            // skipped entirely: they are not read, counted or cleared.
                            for (step = 0; step < perf.gNum_cw_inf_fofs; step++)
                            {
                                if (step < 41)
                                {
                                    // The TESTED value is kept in slot 0 for the step, and it also
                                    // decides whether the step is counted.
                                    perf.CW_INF_TESTED_VAL[f_idx, sf_idx, step, 0] = my_ini.IniReadValue(f_idx.ToString() + "_" + sf_idx.ToString() + "_" + step.ToString(), "TESTED", (int)0);
                                    flag = (int)perf.CW_INF_TESTED_VAL[f_idx, sf_idx, step, 0];

                                    if (flag == 1)
                                        tested_num++;
                                    if (flag == 1 && dorribex.gRead_gw_auto_data_flag == 1)
                                    {
                                        try
                                        {
                                            // POW and PER are read from the file only while
                                            // read_gwt_nrt_cwinf_data_done is 0; otherwise the
                                            // values already in the array are printed. Missing
                                            // keys give 1000.0 and 10.0.
                                            if (f_idx < perf.GW_AUTO_NUM_FREQ && sf_idx < perf.GW_AUTO_NUM_SF && perf.read_gwt_nrt_cwinf_data_done == 0)
                                            {
                                                /*
                                                    * tx power
                                                    */
                                                freq_pow_per[0] = my_ini.IniReadValue(f_idx.ToString() + "_" + sf_idx.ToString() + "_" + step.ToString(), "POW", "1000.0");
                                                perf.CW_INF_TESTED_VAL[f_idx, sf_idx, step, 1] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? float.Parse(freq_pow_per[0].Replace(".", gSepChar)) : float.Parse(freq_pow_per[0]);
                                                /*
                                             * per
                                             */

                                                freq_pow_per[1] = my_ini.IniReadValue(f_idx.ToString() + "_" + sf_idx.ToString() + "_" + step.ToString(), "PER", "10.0");
                                                perf.CW_INF_TESTED_VAL[f_idx, sf_idx, step, 2] = dorribex.gRunStat == dorribex.RUNNING_GEN_DOC ? float.Parse(freq_pow_per[1].Replace(".", gSepChar)) : float.Parse(freq_pow_per[1]);

                                            }
                                            if(dorribex.gGenReport == 1 || CK_SHOW_DW_RESULT_TEXT.Checked|| read_all)
                                            {
                                                // The offset column comes from row step of
                                                // CW_INF_COND_TESTED, the symmetric table built by
                                                // read_gw_cw_inf_result_fromfile. With 17
                                                // frequencies, step 0 is the most negative offset
                                                // and step 16 is the centre. The column widths are
                                                // 7, 6 and 8, so an offset of 0.5 prints as "
                                                // 0.500".
                                                st.Append("\t\t" + string.Format("{0,7:F3}  {1,6:F1}  {2,8:F4}\n", perf.CW_INF_COND_TESTED[step, 0], perf.CW_INF_TESTED_VAL[f_idx, sf_idx, step, 1], perf.CW_INF_TESTED_VAL[f_idx, sf_idx, step, 2]));
                                            }
                                            
                                        }
                                        catch (Exception ex)
                                        {
                                            // A parse failure clears slot 0, but the step has
                                            // already been counted in tested_num.
                                            perf.CW_INF_TESTED_VAL[f_idx, sf_idx, step, 0] = 0;
                                        }
                                    }
                                    else
                                        perf.CW_INF_TESTED_VAL[f_idx, sf_idx, step, 0] = 0;

                                }
                            }
                        }
                    }
                }
                // Nothing is appended to RTB_TMP when no lines were built.
                if (st.ToString().Length > 0)
                    RTB_TMP.AppendText(st.ToString());
            }
            catch (Exception ex)
            {
            }
            return tested_num;
        }
    }
}
