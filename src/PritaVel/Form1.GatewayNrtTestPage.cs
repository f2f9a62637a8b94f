/*
 * Reads saved gateway test result files for the current project and shows them on the performance
 * page, and switches that page's layout between the five gateway tests.
 * read_perf_gw_nrt_test_result_from_file builds the result path from the project's DutPath and
 * DutName and hands it to a per-test reader. The reader fills perf's arrays and flags, writes a
 * header into RTB_TMP, and copies it into the visible log. set_perf_gw_auto_params stores the old
 * test's checkbox grid and frequencies before it loads the new test's, then sets labels,
 * visibility, tab and z-order by region and test. init_perf_gw_auto_gui_status and
 * renew_gw_auto_test_graph_and_text start that cycle and refresh it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Timers;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.IO;
using Newtonsoft.Json;

using System.Linq;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Loads the RSSI/PER/SNR result file into perf.GW_RSSI_TESTED_VAL and writes its
        /// test-condition header into RTB_GW_TESTING_LOG. If INIFile throws, the method returns
        /// before the tested flag or the item colour is updated.
        /// </summary>
        private void read_gw_rssi_result_fromfile(String fname)
        {
            myDebug_msg("reading read_gw_rssi_result_fromfile()");
            //--2017.07.13
            RTB_GW_TESTING_LOG.Clear();
            RTB_TMP.Clear();

            ini Ir = new ini();
            int Ni = 0;
            int total_tested = 0;
            // Holds the parsed frequency of each channel so its label text can be formatted to
            // four decimals.
            double [] Ccmd_data = new Double[perf.GW_AUTO_NUM_FREQ];
            int hdr_num_fields = 0;

            try
            {
                Ir.INIFile(fname);
            }
            catch
            {
                return;
            }

            //-- read if header exits
            try
            {
                String[] RssiFreq = new String[perf.GW_AUTO_NUM_FREQ];  //- freq in header (doc)
                // Slots 1 to 9 hold the raw strings for the nine measured values of one cell; slot
                // 0 is never filled.
                String[] Rssi = new String[10];
                hdr_num_fields = 0;
                for (Ni = 0; Ni < perf.GW_AUTO_NUM_FREQ; Ni++)
                {
                    // A missing FREQn key falls back to 868.1 + n * 0.2. For n = 2 that gives
                    // 868.5, formatted as "868.5000", and the checkbox then reads "F3:" plus
                    // add_zeros_in_freq of that value.
                    RssiFreq[Ni] = Ir.IniReadValue("FREQ", "FREQ" + Ni.ToString(), (868.1 + Ni * 0.2).ToString("F4"));
                    Ccmd_data[Ni] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? double.Parse(RssiFreq[Ni].Replace(".", gSepChar)) : double.Parse(RssiFreq[Ni]);
                    SetText(CK_GW_AUTO_SHOW_RESULT_F[Ni], ("F" + (Ni + 1).ToString() + ":" + add_zeros_in_freq(Ccmd_data[Ni].ToString("F4"))));
                }

                // The pathloss string is kept as read so the header shows the file's text, while
                // the parsed float goes into perf.gGwRssiPathloss.
                String fsk_rssi_top_title1 = Ir.IniReadValue("TEST_COND", "PATHLOSS", "0.0");
                perf.gGwRssiPathloss = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(fsk_rssi_top_title1.Replace(".", gSepChar)) : float.Parse(fsk_rssi_top_title1);
                // The payload size is fixed at 16 here, the same value
                // renew_gw_auto_test_graph_and_text passes to gw_auto_result_info.
                perf.gGwRssiTestingPlSize = 16;
                int gwNRT_Time = get_gwnr_item_test_time(Ir);
                // The elapsed-time label is only overwritten while the performance tab and its
                // gateway auto-test sub-tab are showing. The ELAPSED TIME row below is built from
                // the file's test time either way.
                if ((TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST))
                {
                    LB_ELAPSED_TIME_CURR_ITEM.Text = time_to_string(gwNRT_Time);
                }
                LB_GW_TEST_TIME.Text = Ir.IniReadValue("TIME_INFO", "TEST_TIME", " ");

                // The header is built in RTB_TMP, copied as RTF into the log, and RTB_TMP is
                // cleared again so the next reader finds it empty.
                RTB_TMP.Clear();
                RTB_GW_TESTING_LOG.Clear();
                myAddText(RTB_TMP, TMP_TEXT, "\n\t");
                RTB_TMP.SelectionBackColor = Color.LightGray;
                myAddText(RTB_TMP, TMP_TEXT, "[ TEST CONDITION ]\n");
                myAddText(RTB_TMP, TMP_TEXT, RESULT_SUMMARY_BOX_LINE);
                myAddText(RTB_TMP, TMP_TEXT, "\tTEST NAME            \t:\tPER/RSSI/SNR\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tDUT NAME             \t:\t" + PrjData.DutName + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tTEST EQUIPMENT       \t:\t" + rwc.gUSED_EQUIP + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tPATHLOSS             \t:\t" + fsk_rssi_top_title1 + "\tdB\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tPOWER START          \t:\t-140\tdBm\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tPOWER STOP           \t:\t-10\tdBm\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tPOWER STEP           \t:\t1.0\tdB\n");
                // The packet count comes from perf.gGwRssiTestedPkt as it stands; this method does
                // not read it from the file.
                myAddText(RTB_TMP, TMP_TEXT, "\tNUMBER OF PACKETS    \t:\t" + perf.gGwRssiTestedPkt.ToString() + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tELAPSED TIME         \t:\t" + time_to_string(gwNRT_Time) + "\n");
                myAddText(RTB_TMP, TMP_TEXT, RESULT_SUMMARY_BOX_LINE);
                copy_rtf_to_rtf(RTB_TMP, RTB_GW_TESTING_LOG);
                RTB_TMP.Clear();
                // The cell data is parsed only once. After it succeeds, the done flag stays 1 and
                // later calls rebuild only the header and labels. If an exception stops the loops
                // early, the flag stays 0 and the next call reads everything again.
                if (perf.read_gwt_nrt_rssi_data_done == 0)
                {
                    myDebug_msg("reading read_gw_rssi_result_fromfile() reading data");
                    for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                    {
                        for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                        {
                            // k runs over 131 steps, the count of 1 dB points from -140 to -10 dBm
                            // inclusive shown in the header.
                            for (int k = 0; k < 131; k++)
                            {
                                // Each cell has its own section named "i_j_k", for example
                                // "2_1_40" for frequency 2, SF index 1, step 40; a missing TESTED
                                // key counts as untested.
                                Ni = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "TESTED", (int)0);
                                if (Ni == 1)
                                {
                                    // Every tested cell is counted, even when
                                    // gRead_gw_auto_data_flag is not 1 and no values are stored.
                                    total_tested++;
                                }
                                if (Ni == 1 && rwc.gRead_gw_auto_data_flag == 1)
                                {
                                    // Slot layout: 0 tested marker, 1 to 4
                                    // CH_MIN/CH_AVG/CH_MAX/CH_ERR, 5 to 8
                                    // SIG_MIN/SIG_AVG/SIG_MAX/SIG_ERR, 9 SNR. SNR defaults to
                                    // 10.0; all the others default to 0.0.
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 0] = (float)(Ni);
                                    Rssi[1] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "CH_MIN", "0.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 1] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[1].Replace(".", gSepChar)) : float.Parse(Rssi[1]);

                                    Rssi[2] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "CH_AVG", "0.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 2] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[2].Replace(".", gSepChar)) : float.Parse(Rssi[2]);

                                    Rssi[3] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "CH_MAX", "0.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 3] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[3].Replace(".", gSepChar)) : float.Parse(Rssi[3]);

                                    Rssi[4] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "CH_ERR", "0.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 4] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[4].Replace(".", gSepChar)) : float.Parse(Rssi[4]);

                                    Rssi[5] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "SIG_MIN", "0.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 5] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[5].Replace(".", gSepChar)) : float.Parse(Rssi[5]);

                                    Rssi[6] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "SIG_AVG", "0.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 6] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[6].Replace(".", gSepChar)) : float.Parse(Rssi[6]);

                                    Rssi[7] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "SIG_MAX", "0.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 7] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[7].Replace(".", gSepChar)) : float.Parse(Rssi[7]);

                                    Rssi[8] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "SIG_ERR", "0.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 8] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[8].Replace(".", gSepChar)) : float.Parse(Rssi[8]);

                                    Rssi[9] = Ir.IniReadValue(i.ToString() + "_" + j.ToString() + "_" + k.ToString(), "SNR", "10.0");
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 9] = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(Rssi[9].Replace(".", gSepChar)) : float.Parse(Rssi[9]);
                                }
                                else
                                {
                                    // Only the tested marker is cleared here, so slots 1 to 9 of a
                                    // cell keep whatever values they held before.
                                    perf.GW_RSSI_TESTED_VAL[i, j, k, 0] = 0;
                                }
                            }
                        }
                    }
                    perf.read_gwt_nrt_rssi_data_done = 1;
                }
            }
            catch (Exception)
            {
            }
            // Nonzero means there is data to show. Five tested cells on a first read give 5 + 1 =
            // 6, and a later call that skips the loops gives 0 + 1 = 1. An exception before the
            // done flag is set can leave the count at 0.
            perf.gGwNrt_Rssi_Tested_flag = total_tested + perf.read_gwt_nrt_rssi_data_done ;
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_RSSI_TEST_IDX);
        }

        /// <summary>
        /// Loads the TX output power result file. The header and the data are parsed in separate
        /// try blocks, so a broken header still lets the power table load.
        /// </summary>
        private void read_gw_txpow_result_fromfile(string fname)
        {
            myDebug_msg("reading read_gw_txpow_result_fromfile()"); 
            //--2017.07.13
            RTB_TX_POW_TBL.Clear();
            RTB_GW_TESTING_LOG.Clear();
            RTB_TMP.Clear();
            int tested_data = 0;
            ini Ig = new ini();
            try
            {
                Ig.INIFile(fname);
            }
            catch
            {
                return;
            }

            try
            {

                //--parse TEST COND
                perf.gGwTxpowTestedPstart = Ig.IniReadValue("TEST_COND", "POW_START", 13.0);
                perf.gGwTxpowTestedPstep = Ig.IniReadValue("TEST_COND", "POW_STEP", 1.0);
                perf.gGwTxpowTestedPNums = (int)Ig.IniReadValue("TEST_COND", "POW_NUM", 8.0);
                int gwtTxpowPkts = Ig.IniReadValue("TEST_COND", "PKT_NUM", 0);
                String gwtTxpowPl = Ig.IniReadValue("TEST_COND", "PATHLOSS", "0.0");
                perf.gGwTxtablePathloss = rwc.gRunStat == rwc.RUNNING_GEN_DOC ? float.Parse(gwtTxpowPl.Replace(".", gSepChar)) : float.Parse(gwtTxpowPl);
                int gwNRT_Time = get_gwnr_item_test_time(Ig);
                if ((TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST))
                {
                    SetText(LB_ELAPSED_TIME_CURR_ITEM, time_to_string(gwNRT_Time));
                }
                perf.gGwTxpowTestedPkt = gwtTxpowPkts;
                // The testing packet count is set equal to the count just read from the file.
                perf.gGwTxpowTestingPkt = perf.gGwTxpowTestedPkt;
                SetText(LB_GW_TEST_TIME, Ig.IniReadValue("TIME_INFO", "TEST_TIME", ""));
                myAddText(RTB_TMP, TMP_TEXT, "\n\t");
                myAddText(RTB_TMP, TMP_TEXT, "[ TEST CONDITION ]\n");
                myAddText(RTB_TMP, TMP_TEXT, RESULT_SUMMARY_BOX_LINE);
                myAddText(RTB_TMP, TMP_TEXT, "\tTEST NAME              \t:\tTX OUT POWER MEASUREMENT\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tDUT NAME               \t:\t" + PrjData.DutName + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tTEST EQUIPMENT         \t:\t" + rwc.gUSED_EQUIP + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tPATHLOSS               \t:\t" + gwtTxpowPl + "\tdB\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tNUMBER OF PACKETS      \t:\t" + gwtTxpowPkts.ToString() + "\n");
                myAddText(RTB_TMP, TMP_TEXT, "\tELAPSED TIME           \t\t:\t" + time_to_string(gwNRT_Time) + "\n");
                myAddText(RTB_TMP, TMP_TEXT, RESULT_SUMMARY_BOX_LINE);
            }
            catch (Exception e1)
            {
                myDebug_msg("Reading GWT NRT TXPOW Header\n" + e1.ToString());
            }
            try
            {
               
                // RTB_TMP already holds the header when it is passed here, so the table copied
                // below carries the header together with whatever the data reader adds.
                tested_data = read_gw_txpow_data_only(Ig, RTB_TMP, false);  // RTB_TMP is global.. but just for local usage...
            }
            catch
            {
                tested_data = 0;
            }

            // The return value from read_gw_txpow_data_only is stored as the TX-table tested flag;
            // 0 after an exception means nothing is shown.
            perf.gGwNrt_TxTable_Tested_flag = tested_data;
            // With no data, RTB_TX_POW_TBL stays empty because it was cleared at entry and nothing
            // is copied into it.
            if (tested_data != 0)
            {
                copy_rtf_to_rtf(RTB_TMP, RTB_TX_POW_TBL);
            }
            // Leaves no text selected in the table after the copy.
            RTB_TX_POW_TBL.SelectionLength = 0;
            set_gw_nrt_test_test_color(perf.PERF_GW_NST_TXPOW_TEST_IDX);
        }

        /// <summary>
        /// Reads the TX power table of every frequency and data rate that TESTED_FLAG marks tested.
        /// Each point has a section freq_sf_point holding TESTED, TGT_POW, AVG_POW, MIN_POW and
        /// MAX_POW, as save_gw_txpow_result_sfdata_tofile stores them, and the point count is the
        /// item's TESTED_COND PNUM. Tested points go into perf.GW_TXTBL_TESTED_VAL while
        /// rwc.gRead_gw_auto_data_flag is 1 and the file has not been read yet, and the number of
        /// tested points is returned. The table is this test's result view, so it is always
        /// written to myRTB in the layout of the live test; read_all changes nothing here.
        /// </summary>
        private int read_gw_txpow_data_only(ini my_ini, RichTextBox myRTB, bool read_all)
        {
            int rtb_num = (myRTB == RTB_TMP) ? TMP_TEXT : (myRTB == RTB_SUMMARY) ? SUMMARY_TEXT : TX_POW_TBL_TEXT;
            string[] keys = { "TESTED", "TGT_POW", "AVG_POW", "MIN_POW", "MAX_POW" };
            double[] val = new double[5];
            int pow_num = (int)my_ini.IniReadValue("TEST_COND", "POW_NUM", 8.0);
            int tested_num = 0;
            System.Text.StringBuilder ts = new System.Text.StringBuilder();

            for (int f_idx = 0; f_idx < perf.GW_AUTO_NUM_FREQ; f_idx++)
            {
                string freq_str = my_ini.IniReadValue("FREQ", "FREQ" + f_idx.ToString(), perf.GW_AUTO_DEFAULT_FREQ[f_idx]);
                for (int sf_idx = 0; sf_idx < perf.GW_AUTO_NUM_SF; sf_idx++)
                {
                    if (my_ini.IniReadValue("TESTED_FLAG", f_idx.ToString() + "_" + sf_idx.ToString() + "_TESTED", 0) == 0) continue;

                    ts.Append("\n\tF" + (f_idx + 1).ToString() + ":FREQ " + add_zeros_in_freq(freq_str) + "\t" + get_gw_sf_str_txtbl(sf_idx, GetText(LB_CFG_REGION)) + "\n");
                    ts.Append("\t\tTxPow\tPavg\tPmin\tPmax\n");
                    int item_pow_num = my_ini.IniReadValue("TESTED_COND", f_idx.ToString() + "_" + sf_idx.ToString() + "_PNUM", pow_num);
                    for (int p = 0; p < item_pow_num; p++)
                    {
                        string section = f_idx.ToString() + "_" + sf_idx.ToString() + "_" + p.ToString();
                        if (my_ini.IniReadValue(section, "TESTED", 0) != 1) continue;
                        tested_num++;
                        // While generating documents, dots are turned into gSepChar before parsing,
                        // as in the other readers.
                        for (int v = 0; v < 5; v++)
                        {
                            string val_str = my_ini.IniReadValue(section, keys[v], "0.0");
                            val[v] = (rwc.gRunStat == rwc.RUNNING_GEN_DOC) ? Double.Parse(val_str.Replace(".", gSepChar)) : Double.Parse(val_str);
                            if (rwc.gRead_gw_auto_data_flag == 1 && perf.read_gwt_nrt_txtbl_data_done == 0)
                                perf.GW_TXTBL_TESTED_VAL[f_idx, sf_idx, p, v] = val[v];
                        }
                        ts.Append("\t\t" + val[1].ToString("F1").Replace(gSepChar, ".") + "\t" + val[2].ToString("F1").Replace(gSepChar, ".") + "\t" + val[3].ToString("F1").Replace(gSepChar, ".") + "\t" + val[4].ToString("F1").Replace(gSepChar, ".") + "\n");
                    }
                }
            }
            if (ts.Length > 0) myAddText(myRTB, rtb_num, ts.ToString());
            perf.read_gwt_nrt_txtbl_data_done = 1;
            return tested_num;
        }

        /// <summary>
        /// Chooses the result file for test idx and runs its reader, showing a wait window
        /// meanwhile. Any exception from a reader is swallowed, and the graph is still invalidated
        /// and the wait window removed.
        /// </summary>
        void read_perf_gw_nrt_test_result_from_file(int idx)
        {
            myDebug_msg("read_perf_gw_nrt_test_result_from_file()");
            // Returns before the log is cleared or the wait window is shown, so the page keeps its
            // old content when the project is not valid.
            if (IF_PRJ_VALID() == false)
            {
                return;
            }

            //--2016.11.18  update text box (globals
            RTB_GW_TESTING_LOG.Clear();
            SetText(LB_GW_TEST_TIME, "");
            popup_wait_win_report();
            String fName = "";
            try  //DUT
            {
                if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
                {
                    // The path is DutPath, a backslash, DutName and the test's suffix; a file that
                    // does not exist is skipped without any message.
                    fName = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_TXPOW_RESULT_NAME_STR;
                    if (File.Exists(fName))
                    { read_gw_txpow_result_fromfile(fName); }
                }
                else if (idx == perf.PERF_GW_NST_RSSI_TEST_IDX)
                {
                    // The RSSI index loads two files in turn, the RSSI result first and then the
                    // PER result.
                    fName = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_RSSI_RESULT_NAME_STR;
                    if (File.Exists(fName))
                    { read_gw_rssi_result_fromfile(fName); }
                    fName = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_PER_RESULT_NAME_STR;
                    if (File.Exists(fName))
                    { read_gw_per_result_fromfile(fName); }
                }
                else if (idx == perf.PERF_GW_NST_SENS_TEST_IDX)
                {
                    fName = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_SENS_RESULT_NAME_STR;
                    if (File.Exists(fName))
                    { read_gw_sens_result_fromfile(fName); }
                }
                else if (idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX)
                {
                    fName = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_FOFS_RESULT_NAME_STR;
                    if (File.Exists(fName))
                    { read_gw_fofs_result_fromfile(fName); }
                }
                else if (idx == perf.PERF_GW_NST_CW_INF_TEST_IDX)
                {
                    fName = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_CW_INF_RESULT_NAME_STR;
                    if (File.Exists(fName))
                    { read_gw_cw_inf_result_fromfile(fName); }
                }
            }
            catch
            {

            }
            invalidate_gw_auto_graph();
            remov_wait_win();
        }
        /// <summary>
        /// Copies the on-screen frequency-by-SF checkbox grid into the store for test idx, then the
        /// frequency values. The TX power test has its own grid, gCkGwtNrtFreqSf_TxAll, and all
        /// other tests share gCkGwtNrtFreqSf_RxAll.
        /// </summary>
        void save_gwt_nrt_test_items_ckstat(int idx)
        {
            int I = 0;
            int J = 0;

            for (J = 0; J < perf.GW_AUTO_NUM_FREQ; J++)
            {
                for (I = 0; I < perf.GW_AUTO_NUM_SF; I++)
                { 
                    if (perf.PERF_GW_NST_TXPOW_TEST_IDX == idx)
                    {
                        perf.gCkGwtNrtFreqSf_TxAll[J, I] = perf.CkGwtNrtFreqSf_TRx[J, I].Checked;
                    }
                    else
                    {
                        perf.gCkGwtNrtFreqSf_RxAll[J, I] = perf.CkGwtNrtFreqSf_TRx[J, I].Checked;
                    }
                }
            }
            // The sub-band index used is perf.gGwtNrtUsSbIndex as it is now; it is not a
            // parameter.
            save_gwt_nrt_freq_values(idx, perf.gGwtNrtUsSbIndex);
        }
        /// <summary>
        /// Reverse of save_gwt_nrt_test_items_ckstat: it loads the stored grid and frequencies for
        /// test idx back onto the controls.
        /// </summary>
        void read_gwt_nrt_test_items_ckstat(int idx)
        {
            for (int J = 0; J < perf.GW_AUTO_NUM_FREQ; J++)
            {
                for (int I = 0; I < perf.GW_AUTO_NUM_SF; I++)
                {
                    if (perf.PERF_GW_NST_TXPOW_TEST_IDX == idx)
                    {
                        perf.CkGwtNrtFreqSf_TRx[J, I].Checked = perf.gCkGwtNrtFreqSf_TxAll[J, I];
                    }
                    else
                    {
                        perf.CkGwtNrtFreqSf_TRx[J, I].Checked = perf.gCkGwtNrtFreqSf_RxAll[J, I];
                    }
                }
            }
            read_gwt_nrt_freq_values(idx, perf.gGwtNrtUsSbIndex);
        }
        /// <summary>
        /// Stores the frequency controls for test_item. TX frequencies are one row in every region.
        /// In a US or AU region the RX frequencies go to the row for sub-band sb_idx; elsewhere
        /// they always go to row 0 and sb_idx is ignored.
        /// </summary>
        void save_gwt_nrt_freq_values(int test_item, int sb_idx)
        {
            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU")) //B64
            {
                for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                {
                    if (perf.PERF_GW_NST_TXPOW_TEST_IDX == test_item)
                    {
                        perf.gGwtNrtTxFreq[i] = (double)perf.NumGwtNrtFreqVal[i].Value;
                    }
                    else
                    {
                        perf.gGwtNrtRxFreq[sb_idx, i] = (double)perf.NumGwtNrtFreqVal[i].Value;
                    }
                }
            }
            else //AS
            {
                for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                {
                    if (perf.PERF_GW_NST_TXPOW_TEST_IDX == test_item)
                    {
                        perf.gGwtNrtTxFreq[i] = (double)perf.NumGwtNrtFreqVal[i].Value;
                    }
                    else
                    {
                        perf.gGwtNrtRxFreq[0, i] = (double)perf.NumGwtNrtFreqVal[i].Value;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the stored frequencies back to the controls, with the same row choice as
        /// save_gwt_nrt_freq_values. The two methods must stay in step, or the values a test
        /// reloads will come from another sub-band's row.
        /// </summary>
        void read_gwt_nrt_freq_values(int test_item, int sb_idx)
        {
            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU")) //B64
            {
                string dbg_str = "";
                for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                {
                    if (perf.PERF_GW_NST_TXPOW_TEST_IDX == test_item)
                    {
                        perf.NumGwtNrtFreqVal[i].Value = (decimal)perf.gGwtNrtTxFreq[i];
                    }
                    else
                    {
                        perf.NumGwtNrtFreqVal[i].Value = (decimal)perf.gGwtNrtRxFreq[sb_idx, i];
                    }
                    dbg_str = dbg_str + perf.NumGwtNrtFreqVal[i].Value.ToString() + "\n";
                }
            }
            else //AS
            {
                for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                {
                    if (perf.PERF_GW_NST_TXPOW_TEST_IDX == test_item)
                    {
                        perf.NumGwtNrtFreqVal[i].Value = (decimal)perf.gGwtNrtTxFreq[i];
                    }
                    else
                    {
                        perf.NumGwtNrtFreqVal[i].Value = (decimal)perf.gGwtNrtRxFreq[0, i];
                    }
                }
            }
        }

        void set_perf_gw_auto_size_and_pos() // <-- adjust after finish test
        {
            // The flag makes a nested call return at once while sizing is in progress and is
            // cleared again at the end.
            if (rwc.gResizingPerfGwAuto_flag == 1)
                return;

            rwc.gResizingPerfGwAuto_flag = 1;
            PN_PACKET_DATA_LOG_TITLE.Size = new Size(GRB_GWT_NRT_SF_BOX.Size.Width, PN_PACKET_DATA_LOG_TITLE.Size.Height);

            // The log keeps the width of the SF group box and stretches to 4 pixels above the
            // bottom of the tab page, its Y taken on the unscrolled page. For example, a tab 600
            // high with the log at Y 420 gives a height of 176.
            RTB_GW_TESTING_LOG.Size = new Size(GRB_GWT_NRT_SF_BOX.Size.Width,
                                                    (TAB_PERF_GW_AUTO_TEST.Size.Height - (RTB_GW_TESTING_LOG.Location.Y - TAB_PERF_GW_AUTO_TEST.AutoScrollPosition.Y) - 4));
            rwc.gResizingPerfGwAuto_flag = 0;
        }

        /// <summary>
        /// Raises the result view of test idx above the others that share its area. An exception
        /// from BringToFront is ignored, and an unknown idx changes nothing.
        /// </summary>
        void set_gwt_nrt_graph_order(int idx)
        {
            if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
            {
                try
                {
                    RTB_TX_POW_TBL.BringToFront();
                }
                catch (Exception)
                { ;}
            }
            else if (idx == perf.PERF_GW_NST_RSSI_TEST_IDX)
            {
                try
                {
                    PN_RSSI_PER.BringToFront();
                }
                catch (Exception)
                { ;}

            }
            else if (idx == perf.PERF_GW_NST_SENS_TEST_IDX)
            {
                try
                {
                    PN_SENS_VS_POW.BringToFront();
                }
                catch
                { ;}
            }
            else if (idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX)
            {
                try
                {
                    PN_PER_VS_FOFFSET.BringToFront();
                }
                catch
                { ;}
            }
            else if (idx == perf.PERF_GW_NST_CW_INF_TEST_IDX)
            {
                try
                {
                    PN_CW_INF_RESULT.BringToFront();
                }
                catch
                { ;}
            }
        }



        /// <summary>
        /// Switches the page to test idx. Order matters: the checkbox state is first saved under
        /// the old perf.gCurGwTestSel, and only then is the selection changed and the new test's
        /// state loaded. Swapping these steps would let the old test's checkboxes overwrite the new
        /// test's store.
        /// </summary>
        void set_perf_gw_auto_params(int idx)
        {
            //B64
            save_gwt_nrt_test_items_ckstat(perf.gCurGwTestSel);
            perf.gCurGwTestSel = idx;
            read_gwt_nrt_test_items_ckstat(perf.gCurGwTestSel);
            // The bandwidth title reads BW500 only for the TX power test in a US or AU region;
            // every other case shows BW125.
            if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
            {
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                {
                    SetText(LB_GWT_NRT_BW_TITLE, "BW500");
                }
                else
                {
                    SetText(LB_GWT_NRT_BW_TITLE, "BW125");
                }
            }
            else
            {
                SetText(LB_GWT_NRT_BW_TITLE, "BW125");
            }
            // The result box title repeats the caption of the selected test's label. The indicator
            // shows FREQ-TX for the TX power test and FREQ-RX for the four receive tests.
            if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
            { 
                SetText(GR_GW_AUTO_INFO, "RESULT INFO : " + GetText(LB_GW_AUTO_TX_TABLE)); 
                LB_NRT_TRX_IND.Text = "FREQ-TX";
            }
            else if (idx == perf.PERF_GW_NST_RSSI_TEST_IDX)
            { 
                SetText(GR_GW_AUTO_INFO, "RESULT INFO : " + GetText(LB_GW_AUTO_RSSI));
                LB_NRT_TRX_IND.Text = "FREQ-RX";
            }
            else if (idx == perf.PERF_GW_NST_SENS_TEST_IDX)
            { 
                SetText(GR_GW_AUTO_INFO, "RESULT INFO : " + GetText(LB_GW_AUTO_SENS)); 
                LB_NRT_TRX_IND.Text = "FREQ-RX";
            }
            else if (idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX)
            { 
                SetText(GR_GW_AUTO_INFO, "RESULT INFO : " + GetText(LB_GW_AUTO_FOFS)); 
                LB_NRT_TRX_IND.Text = "FREQ-RX";
            }
            else if (idx == perf.PERF_GW_NST_CW_INF_TEST_IDX)
            { 
                SetText(GR_GW_AUTO_INFO, "RESULT INFO : " + GetText(LB_GW_AUTO_CW_INF)); 
                LB_NRT_TRX_IND.Text = "FREQ-RX";
            }
            // In a US or AU region, the sub-band panel, the SF8/500 result box and the BW500 CW
            // power panel are shown, and the FSK and SF7/250 items are hidden. The BW500 RX
            // checkbox panel appears for every test except TX power. Other regions show the
            // opposite set, with BW250 RX checkboxes and no sub-band panel.
            if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
            {
                rwc.Dlg_Visible(CK_GW_AUTO_SHOW_RESULT_SF7_250, false);
                rwc.Dlg_Visible(CK_GW_AUTO_SHOW_RESULT_FSK, false);
                rwc.Dlg_Visible(CK_GW_AUTO_SHOW_RESULT_SF8_500, true);
                rwc.Dlg_Visible(PN_GWT_NRT_US_SUBBD, true);
                rwc.Dlg_Visible(PN_GWT_NRT_RX_BW250_CKBOX, false);
                rwc.Dlg_Visible(PN_GWT_NRT_CW_BW500_POW, true);
                rwc.Dlg_Visible(PN_GWT_NRT_CW_FSK_POW, false);
                if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
                {
                    rwc.Dlg_Visible(PN_GWT_NRT_RX_BW500_CKBOX, false);
                }
                else
                {
                    rwc.Dlg_Visible(PN_GWT_NRT_RX_BW500_CKBOX, true);
                }
            }
            else
            {
                rwc.Dlg_Visible(PN_GWT_NRT_RX_BW250_CKBOX, true);
                rwc.Dlg_Visible(PN_GWT_NRT_RX_BW500_CKBOX, false);

                rwc.Dlg_Visible(CK_GW_AUTO_SHOW_RESULT_SF8_500, false);
                rwc.Dlg_Visible(CK_GW_AUTO_SHOW_RESULT_FSK, true);
                rwc.Dlg_Visible(CK_GW_AUTO_SHOW_RESULT_SF7_250, true);
                rwc.Dlg_Visible(PN_GWT_NRT_CW_BW500_POW, false);
                rwc.Dlg_Visible(PN_GWT_NRT_CW_FSK_POW, true);
                rwc.Dlg_Visible(PN_GWT_NRT_US_SUBBD, false);
            }
            // The TX interval panel is hidden only for the TX power test, and the test-condition
            // picture only for the CW interference test.
            rwc.Dlg_Visible(PN_GW_ATUO_TX_INTV, !(idx == perf.PERF_GW_NST_TXPOW_TEST_IDX));
            rwc.Dlg_Visible(PN_GW_TEST_COND_PIC, !(idx == perf.PERF_GW_NST_CW_INF_TEST_IDX));

            // The log is placed 3 pixels below the title panel before
            // set_perf_gw_auto_size_and_pos runs, because that method computes the log height from
            // its new Y.
            rwc.Dlg_Location(RTB_GW_TESTING_LOG, 
                new Point(PN_PACKET_DATA_LOG_TITLE.Location.X, PN_PACKET_DATA_LOG_TITLE.Location.Y + PN_PACKET_DATA_LOG_TITLE.Size.Height + 3));
            if (idx == perf.PERF_GW_NST_TXPOW_TEST_IDX)
            {
                TAB_GW_NRT.SelectedTab = tabP_NRT_TX_POW;
            }
            else if (idx == perf.PERF_GW_NST_RSSI_TEST_IDX)
            {
                TAB_GW_NRT.SelectedTab = tabP_NRT_PER;
            }
            else if (idx == perf.PERF_GW_NST_SENS_TEST_IDX)
            {
                TAB_GW_NRT.SelectedTab = tabP_NRT_SENS;
            }
            else if (idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX)
            {
                TAB_GW_NRT.SelectedTab = tabP_NRT_FREQ_TOL;
            }
            else if (idx == perf.PERF_GW_NST_CW_INF_TEST_IDX)
            {
                TAB_GW_NRT.SelectedTab = tabP_NRT_CW_INF;
            }
            //--2017.08.06
            set_perf_gw_auto_size_and_pos();
            //--2017.07.26
            LB_GW_AUTO_TX_TABLE.BackColor = idx == perf.PERF_GW_NST_TXPOW_TEST_IDX ? SELECTED_BK_COLOR : Color.AliceBlue;
            LB_GW_AUTO_RSSI.BackColor = idx == perf.PERF_GW_NST_RSSI_TEST_IDX ? SELECTED_BK_COLOR : Color.AliceBlue;
            LB_GW_AUTO_SENS.BackColor = idx == perf.PERF_GW_NST_SENS_TEST_IDX ? SELECTED_BK_COLOR : Color.AliceBlue;
            LB_GW_AUTO_FOFS.BackColor = idx == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX ? SELECTED_BK_COLOR : Color.AliceBlue;
            LB_GW_AUTO_CW_INF.BackColor = idx == perf.PERF_GW_NST_CW_INF_TEST_IDX ? SELECTED_BK_COLOR : Color.AliceBlue;
            // The skip button is hidden for the TX power test, and the CW spec checkbox appears
            // only for the CW interference test.
            rwc.Dlg_Visible(BT_SKIP_GW_AUTO_SENS, !(idx == perf.PERF_GW_NST_TXPOW_TEST_IDX));
            rwc.Dlg_Visible(CK_SHOW_CW_INF_SPEC, (idx == perf.PERF_GW_NST_CW_INF_TEST_IDX));
            set_gwt_nrt_graph_order(idx); //<-- activate recent test page
            invalidate_gw_auto_graph();
        }


        /// <summary>
        /// Builds the one-line result summary plus the labels of the checked frequencies. For DUT
        /// "D1", 100 packets and size 16 it starts "DUT=D1  PKT=100  PLSize=16\n", then each
        /// checked label such as "F1:..." followed by two spaces.
        /// </summary>
        private string gw_auto_result_info(int pkpts, int plsize)
        {
            String ret = "DUT=" + PrjData.DutName + "  PKT=" + pkpts.ToString() + "  PLSize=" + plsize.ToString() + "\n";
            int ii = 0;
            for (ii = 0; ii < perf.GW_AUTO_NUM_FREQ; ii++)
            {
                if (CK_GW_AUTO_SHOW_RESULT_F[ii].Checked == true)
                {
                    ret = ret + GetText(CK_GW_AUTO_SHOW_RESULT_F[ii]) + "  ";
                }
            }
            return ret;
        }

        /// <summary>
        /// Re-entry guard of invalidate_gw_auto_graph, 1 while it runs.
        /// </summary>
        private int gInvalidate_gw_flag = 0;

        /// <summary>
        /// gInvalidate_gw_flag guards against re-entry; it goes back to 0 at the end, so an
        /// exception in between would leave it set and block later repaints.
        /// </summary>
        private void invalidate_gw_auto_graph()
        {
            if (gInvalidate_gw_flag == 1)
            {
                return;
            }
            gInvalidate_gw_flag = 1;
            // The RSSI, sensitivity, frequency-tolerance and CW interference selections each
            // repaint their own graphs, and only while no command is being sent; the TX power
            // selection repaints nothing.
            if (((perf.gCurGwTestSel == perf.PERF_GW_NST_RSSI_TEST_IDX) && (rmt.gTrasmitting_cmd == 0)))
            {
                PN_RSSI_CH_MEAN_VS_POW.Invalidate();
                PN_RSSI_CH_ERR_VS_POW.Invalidate();
                PN_SNR_VS_POW.Invalidate();
                PN_PER_VS_POW.Invalidate();
            }
            if (((perf.gCurGwTestSel == perf.PERF_GW_NST_SENS_TEST_IDX) && (rmt.gTrasmitting_cmd == 0)))
            {
                PN_SENS_VS_POW.Invalidate();
            }
            if (((perf.gCurGwTestSel == perf.PERF_GW_NST_FREQ_TOL_TEST_IDX) && (rmt.gTrasmitting_cmd == 0)))
            {
                PN_PER_VS_FOFFSET.Invalidate();
            }
            if (((perf.gCurGwTestSel == perf.PERF_GW_NST_CW_INF_TEST_IDX) && (rmt.gTrasmitting_cmd == 0)))
            {
                PN_CW_INF_RESULT.Invalidate();
            }
            gInvalidate_gw_flag = 0;
        }

        /// <summary>
        /// Does nothing while rwc.gCreatingDocFlag is nonzero. For the TX power test it reloads the
        /// result file and summary only when rwc.gAtest_flag is 0. For any other test it reapplies
        /// that test's layout by saving and reloading its own checkbox state, without reading a
        /// result file.
        /// </summary>
        void renew_gw_auto_test_graph_and_text()
        {
            if (rwc.gCreatingDocFlag == 0)
            {
                if (perf.gCurGwTestSel == perf.PERF_GW_NST_TXPOW_TEST_IDX)
                {
                    if (rwc.gAtest_flag==0)
                        {
                        update_gw_sens_checked();
                        read_perf_gw_nrt_test_result_from_file(perf.gCurGwTestSel);
                        SetText(RTB_GW_AUTO_INFO, gw_auto_result_info(perf.gGwTxpowTestedPkt, 16));
                        }
                }
                else
                {
                    set_perf_gw_auto_params(perf.gCurGwTestSel);    //<-- to find layout
                }
            }
        }

        private void set_gw_auto_titletext_color_black()
        {
            rwc.Dlg_SetColor(LB_GW_AUTO_TX_TABLE, Color.Black);
            rwc.Dlg_SetColor(LB_GW_AUTO_SENS, Color.Black);
            rwc.Dlg_SetColor(LB_GW_AUTO_RSSI, Color.Black);
            rwc.Dlg_SetColor(LB_GW_AUTO_FOFS, Color.Black);
            rwc.Dlg_SetColor(LB_GW_AUTO_CW_INF, Color.Black);
        }

        void init_perf_gw_auto_gui_status()
        {
            perf.gCurGwTestSel = 0; // head sel as tx_power table
            // The TX label gets LightSteelBlue here rather than SELECTED_BK_COLOR, and the other
            // four labels are reset to AliceBlue.
            LB_GW_AUTO_TX_TABLE.BackColor = Color.LightSteelBlue; // head sel as tx_power table
            LB_GW_AUTO_RSSI.BackColor = Color.AliceBlue;
            LB_GW_AUTO_SENS.BackColor = Color.AliceBlue;
            LB_GW_AUTO_FOFS.BackColor = Color.AliceBlue;
            LB_GW_AUTO_CW_INF.BackColor = Color.AliceBlue;

            //--2019.03.0.7
            set_gw_auto_titletext_color_black();

            SetText(RTB_GW_TESTING_LOG, "");
            // With the selection now 0, renew takes its TX branch only if 0 equals
            // perf.PERF_GW_NST_TXPOW_TEST_IDX; otherwise it applies the layout of test 0.
            renew_gw_auto_test_graph_and_text();
        }

    }
}
