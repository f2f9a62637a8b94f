/*
 * Runs the gateway transmit power table sweep and keeps its per-channel results. For each enabled
 * frequency and data-rate index, the main test method tunes the instrument with text commands sent
 * through rmt.query_remote_cmd. For each power step it then sends a set number of downlink
 * packets, each built as JSON by do_perf_gwt_nrt_send_gw_packet and framed into a UDP datagram by
 * query_push_resp_to_gw. After each step it reads the average, minimum and maximum received power
 * into perf.GW_TXTBL_TESTING_VAL, copies the finished line into the tested array and writes it to
 * an INI file. dorribex.gAtest_flag is polled throughout, and when it reads 0 the sweep marks the
 * current item untested and jumps to the shared exit path. The other save helpers write RSSI and
 * PER result arrays to INI files in the same one-section-per-point layout.
 */
using CefSharp.WinForms;
using CefSharp;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Net.NetworkInformation;

using System.Runtime.CompilerServices;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        private void init_gw_auto_rssi_testing_mem()
        {
            // Min starts high and max starts low so the first sample replaces both. The averages
            // and packet count start at 0.
            perf.gRssiMinLin = 10000;
            perf.gRssiMaxLin = -10000;
            perf.gRssiAvgLin = 0;

            perf.gSnrMinLin = 10000;
            perf.gSnrMaxLin = -10000;
            perf.gSnrAvgLin = 0;

            perf.gRxpkCnt = 0;

            // Every reset covers the whole frequency x data-rate grid through the per-line helper.
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_rssi_testing_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_rssi_tested_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_rssi_tested_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_per_testing_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_per_testing_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_per_tested_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_per_tested_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_sens_testing_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_sens_testing_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_sens_tested_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_sens_tested_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_fofs_testing_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_fofs_testing_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_fofs_tested_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_fofs_tested_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_tx_tbl_testing_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_tx_tbl_testing_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_tx_tbl_tested_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_tx_tbl_tested_mem_line(i, j);
                }
            }
        }


        private void init_gw_auto_cw_inf_testing_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_cw_inf_testing_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_cw_inf_tested_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_cw_inf_tested_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_adj_testing_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_adj_testing_mem_line(i, j);
                }
            }
        }

        private void init_gw_auto_adj_tested_mem()
        {
            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    init_gw_auto_adj_tested_mem_line(i, j);
                }
            }
        }

        /// <summary>
        /// Clears both the in-progress ("testing") and the finished ("tested") store for every
        /// gateway test. It then empties the text logs so no earlier run's data shows.
        /// </summary>
        private void init_gw_nrt_auto_all_mem()
        {
            init_gw_auto_rssi_testing_mem();
            init_gw_auto_rssi_tested_mem();

            init_gw_auto_per_testing_mem();
            init_gw_auto_per_tested_mem();

            init_gw_auto_sens_testing_mem();
            init_gw_auto_sens_tested_mem();

            init_gw_auto_fofs_testing_mem();
            init_gw_auto_fofs_tested_mem();

            init_gw_auto_cw_inf_testing_mem();
            init_gw_auto_cw_inf_tested_mem();

            init_gw_auto_tx_tbl_testing_mem();
            init_gw_auto_tx_tbl_tested_mem();

            init_gw_auto_adj_testing_mem();
            init_gw_auto_adj_tested_mem();

            RTB_TX_POW_TBL.Clear();

            RTB_GW_TESTING_LOG.Clear();
            RTB_GW_JSON_LOG.Clear();
        }

        /// <summary>
        /// Zeroes one frequency/data-rate line of a gateway result array, every row and value of
        /// [freq_idx, sf_idx], so the line reads as not tested (flag 0). Indices at or above the
        /// configured counts are ignored, as in the update_tested_result_* copies. The line is
        /// contiguous in the array, so it is cleared as one range.
        /// </summary>
        private void clear_gw_mem_line(Array mem, int freq_idx, int sf_idx)
        {
            if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
            {
                int line = mem.GetLength(2) * mem.GetLength(3);
                Array.Clear(mem, (freq_idx * mem.GetLength(1) + sf_idx) * line, line);
            }
        }

        private void init_rssi_testing_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_RSSI_TESTING_VAL, freq_idx, sf_idx);
        }

        private void init_rssi_tested_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_RSSI_TESTED_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_per_testing_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_PER_TESTING_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_per_tested_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_PER_TESTED_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_sens_testing_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_SENS_TESTING_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_sens_tested_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_SENS_TESTED_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_fofs_testing_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_FOFS_TESTING_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_fofs_tested_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_FOFS_TESTED_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_tx_tbl_testing_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_TXTBL_TESTING_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_tx_tbl_tested_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_TXTBL_TESTED_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_cw_inf_testing_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.CW_INF_TESTING_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_cw_inf_tested_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.CW_INF_TESTED_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_adj_testing_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_ADJ_TESTING_VAL, freq_idx, sf_idx);
        }

        private void init_gw_auto_adj_tested_mem_line(int freq_idx, int sf_idx)
        {
            clear_gw_mem_line(perf.GW_ADJ_TESTED_VAL, freq_idx, sf_idx);
        }

        /// <summary>
        /// Copies one frequency/data-rate line of the working transmit-table array into the tested
        /// array: 100 power points by 5 values, which the sweep fills as flag, target power,
        /// average, minimum and maximum. Indices at or above the configured counts are ignored. An
        /// index error on any single cell is caught there, so that cell is left as it was and the
        /// copy goes on with the next one.
        /// </summary>
        private void update_tested_result_gw_txtbl_line_mem(int freq_idx, int sf_idx)
        {
            if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
            {
                for (int i = 0; i < 100; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        try
                        {
                            perf.GW_TXTBL_TESTED_VAL[freq_idx, sf_idx, i, j] = perf.GW_TXTBL_TESTING_VAL[freq_idx, sf_idx, i, j];
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies one frequency/data-rate line of the CW interference working array into its tested
        /// array, 41 rows by 3 values. It uses the same bounds guard and per-cell exception
        /// handling as the transmit-table copy.
        /// </summary>
        private void update_tested_result_gw_cw_inf_line_mem(int freq_idx, int sf_idx)
        {
            if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
            {
                for (int i = 0; i < 41; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        try
                        {
                            perf.CW_INF_TESTED_VAL[freq_idx, sf_idx, i, j] = perf.CW_INF_TESTING_VAL[freq_idx, sf_idx, i, j];
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies one frequency/data-rate line of the sensitivity working array into its tested
        /// array, 41 rows by 3 values, with the same guard and per-cell exception handling.
        /// </summary>
        private void update_tested_result_gw_sens_line_mem(int freq_idx, int sf_idx)
        {
             if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
            {
                for (int i = 0; i < 41; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        try
                        {
                            perf.GW_SENS_TESTED_VAL[freq_idx, sf_idx, i, j] = perf.GW_SENS_TESTING_VAL[freq_idx, sf_idx, i, j];
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies one line of the PER working array into its tested array, 131 rows by 3 values.
        /// The save routine writes these values as TESTED, PER and POW. The indices are logged
        /// before the bounds check, so out-of-range requests still show in the debug output.
        /// </summary>
        private void update_tested_result_gw_per_line_mem(int freq_idx, int sf_idx)
        {
            myDebug_msg("per_line_mem() updating per [" + freq_idx.ToString() + "," + sf_idx.ToString() + "]" );
            if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
            {
                for (int i = 0; i < 131; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        try
                        {
                            perf.GW_PER_TESTED_VAL[freq_idx, sf_idx, i, j] = perf.GW_PER_TESTING_VAL[freq_idx, sf_idx, i, j];
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies one line of the RSSI working array into its tested array, 131 rows by 10 values.
        /// These match the ten keys written by save_gw_rssi_result_sfdata_tofile, from TESTED
        /// through SNR.
        /// </summary>
        private void update_tested_result_gw_rssi_line_mem(int freq_idx, int sf_idx)
        {
            myDebug_msg("rssi_line_me() updating rssi [" + freq_idx.ToString() + "," + sf_idx.ToString() + "]");
            if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
            {
                for (int i = 0; i < 131; i++)
                {
                    for (int j = 0; j < 10; j++)
                    {
                        try
                        {
                            perf.GW_RSSI_TESTED_VAL[freq_idx, sf_idx, i, j] = perf.GW_RSSI_TESTING_VAL[freq_idx, sf_idx, i, j];
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies one line of the frequency offset working array into its tested array, 81 rows by
        /// 3 values, with the usual guard and per-cell exception handling.
        /// </summary>
        private void update_tested_result_gw_fofs_line_mem(int freq_idx, int sf_idx)
        {
            if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
            {
                for (int i = 0; i < 81; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        try
                        {
                            perf.GW_FOFS_TESTED_VAL[freq_idx, sf_idx, i, j] = perf.GW_FOFS_TESTING_VAL[freq_idx, sf_idx, i, j];
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies GW_ADJ_TESTING_VAL into CW_INF_TESTED_VAL, limited to GW_ADJ_INF_NUM_MAX rows. It
        /// writes the same destination as the CW interference copy, so for a given line the values
        /// from whichever of the two runs last remain.
        /// </summary>
        private void update_tested_result_gw_adj_line_mem(int freq_idx, int sf_idx)
        {
            if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
            {
                for (int i = 0; i < perf.GW_ADJ_INF_NUM_MAX; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        try
                        {
                            perf.CW_INF_TESTED_VAL[freq_idx, sf_idx, i, j] = perf.GW_ADJ_TESTING_VAL[freq_idx, sf_idx, i, j];
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Frames a JSON string as one UDP datagram for the gateway. It sends only while the
        /// gateway-control check box is ticked.
        /// </summary>
        private void query_push_resp_to_gw(String JsonStr)
        {
            // The fixed buffer holds a 4-byte header plus the JSON text. A string too long to fit
            // makes the copy throw, and the catch below then drops the whole packet without
            // sending.
            const int MAX_BUFF_SIZE = 2048;
            byte[] send_buff = new byte[MAX_BUFF_SIZE];
            int i;

            // j is the header length, so JSON bytes start at offset 4.
            short j = 4;

            // The header is the protocol version, the two bytes of rmt.RANDOM_TOKEN with the low
            // byte first, then the packet identifier. Each value is masked to 8 bits.
            send_buff[0] = (byte)(0xFF & rmt.GW_JSON_PROT_VERSION);
            send_buff[1] = (byte)(0xFF & (rmt.RANDOM_TOKEN));
            send_buff[2] = (byte)(0xFF & (rmt.RANDOM_TOKEN >> 8));
            send_buff[3] = (byte)(0xFF & rmt.GW_PULL_RESP_ID);

            try
            {
                // Each char is narrowed to a byte, which keeps only its low 8 bits. ASCII JSON
                // passes through unchanged, but characters above 0xFF lose their high byte.
                for (i = 0; i < JsonStr.Length; i++)
                {
                    send_buff[j + i] = (byte)JsonStr[i];
                }
				// A terminating zero is placed after the text, but the send length below is j + i
				// and does not include it. For example, a 100-character string gives 104 bytes on
				// the wire.
				send_buff[j+i] = 0;
				
                // The endpoint port is refreshed from the gateway's current pull port before every
                // send, so a port learned after startup is picked up.
                rmt.GwIpEndPoint.Port = rmt.gGwPullPort;

                if (dorribex.Dlg_GetCkChk(CK_GW_CTRL))
                {
                    rmt.myListener.Send(send_buff, j + i, rmt.GwIpEndPoint);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills the shared downlink descriptor myGwData.DnStrData.txpk for one immediate
        /// transmission at the given frequency and power on RF chain 0, serializes it and hands it
        /// to query_push_resp_to_gw. All exceptions are swallowed, so a failed packet only shows up
        /// as a missing count on the instrument.
        /// </summary>
        private void do_perf_gwt_nrt_send_gw_packet(double freq, int pow, int sf_idx, String region)
        {
            try
            {
                myGwData.DnStrData.txpk.imme = true;
                myGwData.DnStrData.txpk.freq = (float)freq;
                myGwData.DnStrData.txpk.powe = pow;
                myGwData.DnStrData.txpk.rfch = 0;

                // Outside US and AU, index 8 is sent as FSK and every other index as LoRa, matching
                // the instrument-side mapping in send_remote_cmd_gw_rx_sf_bw, where index 7 is
                // LoRa SF7 at 250 kHz and 8 is FSK. In US and AU, index 7 is sent as FSK.
                if ((region.Contains("US") || region.Contains("AU")) ? (sf_idx == 7) : (sf_idx == 8))
                {
                    myGwData.DnStrData.txpk.modu = "FSK";
                }
                else
                {
                    myGwData.DnStrData.txpk.modu = "LORA";
                    myGwData.DnStrData.txpk.codr = "4/5";
                }

                // US and AU regions take their data-rate string from the transmit-table lookup;
                // other regions use the general lookup.
                if (region.Contains("US") || region.Contains("AU"))
                {
                    myGwData.DnStrData.txpk.datr = get_gw_sf_str_txtbl(sf_idx, region);
                }
                else
                {
                    myGwData.DnStrData.txpk.datr = get_gw_sf_str(sf_idx);
                }

                // The coding rate is set again here for every index, so the FSK packet also
                // carries it.
                myGwData.DnStrData.txpk.codr = "4/5";

                myGwData.DnStrData.txpk.ipol = false;
                // The descriptor object is reused for each packet, so every field the gateway
                // needs is set on each call rather than relying on earlier values.
                myGwData.DnStrData.txpk.size = 16;
                myGwData.DnStrData.txpk.data = "VEVTVF9QQUNLRVRfMTIzNA==";
                myGwData.DnStrData.txpk.ncrc = true;

                try
                {
                    // The serialized text is also what gets logged, so the log shows exactly the
                    // JSON that was framed.
                    string JsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(myGwData.DnStrData);


                    if (CK_SHOW_GW_PKTS.Checked)
                    {
                        myAddText(RTB_GW_JSON_LOG, GW_PKTS_TEXT, JsonStr);
                    }
                    query_push_resp_to_gw(JsonStr);
                }
                catch (Exception ex)
                {
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sweeps every enabled frequency and data-rate index through the configured transmit
        /// powers on the UI thread, using blocking sleeps for pacing. It leaves through the
        /// EXIT_SOCKET label on normal completion, on abort, or when no gateway port is known.
        /// </summary>
        private void do_perf_gwt_nrt_tx_tbl_test()
        {
            int font_color = TX_POW_TBL_TEXT;

            // The working array is reset before the target powers are pre-filled below.
            init_gw_auto_tx_tbl_testing_mem();

            int tick_idx;
            int i, j, n, pkt_num;
            float pow_num;
            double RxPwrVal, RxPwrMin, RxPwrMax;
            double[] nrtfreqval=new double[4] ;
            int wait_tic,max_wait_tic;

            string file_name;
            ini my_ini;
            string fnhtml;

            RxPwrVal = 0;
            RxPwrMin = 0;
            RxPwrMax = 0;

            // Pre-fills each point's flag as 0 and its target power as start + n*step using the
            // decimal control values. For example, start 10, step 2 and count 3 give 10, 12 and
            // 14. This loop stops one short of GW_AUTO_NUM_SF; the target for every tested point
            // is written again after measurement.
            for (i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (j = 0; j < perf.GW_AUTO_NUM_SF-1; j++)
                {
                    for (n=0; n < (int)NUM_GW_AUTO_TX_POW_NUMS.Value; n++)
                    {
                        perf.GW_TXTBL_TESTING_VAL[i, j, n, 0] = 0;
                        perf.GW_TXTBL_TESTING_VAL[i, j, n, 1] = ((double)NUM_GW_AUTO_TX_POW_START.Value) + n*(double)NUM_GW_AUTO_TX_POW_STEP.Value;
                    }
                }
            }
            // Clears the elapsed-time base and the data-rate index before any item has started.
            tick_idx = 0;
            j = 0;
            set_gwt_nrt_test_start_time(perf.PERF_GW_NST_TXPOW_TEST_IDX);

            SetText(RTB_TX_POW_TBL, "");

            begin_timer_Curr_item_test_time();

            // The start and step are truncated to whole numbers here, so the power levels actually
            // sent are integers. n is reused from here on as the number of power steps.
            pow_num = (int)NUM_GW_AUTO_TX_POW_START.Value;
            float pow_step = (int)NUM_GW_AUTO_TX_POW_STEP.Value;
            n = (int)NUM_GW_AUTO_TX_POW_NUMS.Value;

            pkt_num = (int)NUM_GW_TX_POW_TABLE_PKT.Value;
            perf.gGwTxpowTestingPkt = pkt_num;
            RxPwrMax = 0;
            RxPwrMin = 0;
            RxPwrVal = 0;
            // Copies the per-frequency control values into a local array that has room for four
            // frequencies.
            for (i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                nrtfreqval[i] = (double)perf.NumGwtNrtFreqVal[i].Value;
            }

            SetText(RTB_TX_POW_TBL, "");
            get_gwt_nrt_testing_header(font_color, perf.PERF_GW_NST_TXPOW_TEST_IDX);

            // max_wait_tic is a single budget of 100 one-second waits for the gateway port, shared
            // by all items and never reset. wait_tic is reset for each packet.
            wait_tic = 5;
            max_wait_tic = 100;

            // Results go to an INI file beside the DUT data. Any HTML file with the same base name
            // is deleted first, and a failed delete is ignored.
            file_name = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_TXPOW_RESULT_NAME_STR;
            my_ini = new ini();
            my_ini.INIFile(file_name);
            fnhtml = file_name.Replace(".ini", ".html");
            if (System.IO.File.Exists(fnhtml))
            {
                try
                {
                    System.IO.File.Delete(fnhtml);
                }
                catch
                {

                }
            }

            dorribex.Dlg_Enable(BT_RUN_GW_AUTO_TEST, true);

            for (i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {

                // Publishes the frequency index being tested so other UI code can follow progress.
                perf.num_gwt_nrt_testing_fidx = i;
                let_resize_do();

                if (get_gwt_test_enable_flag_ato_freq(i) != 0)
                {
                   RTB_GW_TESTING_LOG.Clear();
                    // Tunes the instrument to this frequency. The locale decimal separator is
                    // replaced with '.', so the command keeps the same format on comma-decimal
                    // systems.
                    rmt.query_remote_cmd("CONF:RF:FREQ " + nrtfreqval[i].ToString().Replace(gSepChar, "."));
                    for (j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                    {
                        // Per-item start tick, used later for the elapsed seconds written to
                        // TIME_INFO. The port wait below counts toward that time.
                        tick_idx = Environment.TickCount;
                    
                        // Blocks until the gateway pull port is known, sleeping one second at a
                        // time, and draws on the shared budget.
                        while (max_wait_tic != 0)
                        {
                            if (rmt.gGwPullPort!=0)
                            {
                                break;
                            }
                            // The status hint only appears while the IP-config button is not white
                            // and the run button does not read "START TEST".
                            if ((!(BT_GW_IP_CONFIG.BackColor == System.Drawing.Color.White)) && (!(BT_RUN_GW_AUTO_TEST.Text.Equals("START TEST"))))
                            {
                                SetText(TB_STATUS, "waiting setup port same to DUT\n");
                            }
                            System.Threading.Thread.Sleep(1000);
                            max_wait_tic--;
                        }
                        // If the budget runs out with no port, the user is told and the whole
                        // sweep ends through the exit path.
                        if (rmt.gGwPullPort == 0)
                        {
                            MessageBox.Show("Not reachable port number PortNumber="+ rmt.gGwPullPort.ToString());

                            goto EXIT_SOCKET;
                        }

                        // An abort seen between items marks this item untested in the INI file,
                        // clears and copies its line, and stops instrument reception.
                        if (dorribex.gAtest_flag == 0)
                        {
                            my_ini.IniWriteValue("TESTED_FLAG", i.ToString() + "_" + j.ToString() + "_TESTED", 0);
                            System.Threading.Thread.Sleep(500);

                            init_gw_auto_tx_tbl_testing_mem_line(i,j);
                            update_tested_result_gw_txtbl_line_mem(i, j);
                            rmt.query_remote_cmd("EXEC:NST:RX:STOP");
                            goto EXIT_SOCKET;
                        }

                        if (get_gwt_test_enable_flag_ato_sf(i, j) != 0)
                        {

                            // The line is cleared before measuring, so points not reached keep
                            // their reset values.
                            init_gw_auto_tx_tbl_testing_mem_line(i,j);
                            set_cur_testing_item_color(i, j);

                            // Prints a highlighted header for this frequency and data rate, then
                            // the column titles for the rows that follow.
                            myAddText(RTB_TX_POW_TBL, font_color, "\n\t");
                            if (font_color == TX_POW_TBL_TEXT)
                            {
                                RTB_TX_POW_TBL.SelectionBackColor = System.Drawing.Color.LightGray;
                            }
                            else
                            {
                                RTB_GW_TESTING_LOG.SelectionBackColor = System.Drawing.Color.LightGray;
                            }
                            myAddText(RTB_TX_POW_TBL, font_color, "F" + (i + 1).ToString() + ":FREQ " + nrtfreqval[i].ToString("F4").Replace(gSepChar, ".") + "\t" + get_gw_sf_str_txtbl(j,LB_CFG_REGION.Text) + "\n");
                            myAddText(RTB_TX_POW_TBL, font_color, "\t\tTxPow\tPavg\tPmin\tPmax" + "\n");

                            // Configures the instrument receiver for this data-rate index and
                            // region, then starts the link.
                            send_remote_cmd_gw_rx_sf_bw(j, LB_CFG_REGION.Text);

                            send_link_run_cmd();
                            System.Threading.Thread.Sleep(10);

                            for (int nk = 0; nk < n; nk++)
                            {
                                wait_tic = 5;

                                float tst_pow = (int)pow_num+nk * (int)pow_step;
                                // Clears the instrument statistics, so each power step's average,
                                // minimum and maximum cover only its own packets.
                                rmt.query_remote_cmd("EXEC:LINK:CLEAR"); System.Threading.Thread.Sleep(10);

                                // Sends pkt_num packets at this power and checks after each one
                                // that the instrument has counted it.
                                for (int mm = 0; mm < pkt_num; mm++)
                                {
                                    // Reads the receive gain statistics before each packet is
                                    // sent.
                                    get_rx_gain_stat();

                                    do_perf_gwt_nrt_send_gw_packet(nrtfreqval[i], (int)tst_pow, j, LB_CFG_REGION.Text);
                                    System.Threading.Thread.Sleep(200);

                                    // The first packet of each power step gets an extra 3 seconds
                                    // after the usual 200 ms.
                                    if (mm == 0)
                                    {
                                        System.Threading.Thread.Sleep(3000);
                                    }
                                    BT_RESET_RXPK_CNT.Text = "TxPk Cnt=" + (mm + 1).ToString();

                                    wait_tic = 5;

                                    // Waits until the instrument's received count reaches mm + 1;
                                    // for example, the third packet (mm = 2) needs a count of 3.
                                    // After the count first lags, it retries with one-second
                                    // sleeps and gives up after the sixth miss, so lost packets
                                    // only slow the sweep down.
                                    while (true)
                                    {
                                        // An abort during the wait cleans up the same way as
                                        // between items and also clears
                                        // perf.read_gwt_nrt_txtbl_data_done.
                                        if (dorribex.gAtest_flag == 0)
                                        {
                                            my_ini.IniWriteValue("TESTED_FLAG", i.ToString() + "_" + j.ToString() + "_TESTED", 0);
                                            perf.read_gwt_nrt_txtbl_data_done = 0;
                                            System.Threading.Thread.Sleep(500);
                                            init_gw_auto_tx_tbl_testing_mem_line(i,j);
                                            update_tested_result_gw_txtbl_line_mem(i,j);
                                            rmt.query_remote_cmd("EXEC:NST:RX:STOP");
                                            goto EXIT_SOCKET;
                                        }

                                        string temp = rmt.query_remote_cmd("READ:NST:RX:POW_NUM?"); System.Threading.Thread.Sleep(10);
                                        int received_num = 0;

                                        // An unparsable reply leaves received_num at 0, which
                                        // counts as not yet received.
                                        try
                                        {
                                            received_num = int.Parse(temp);
                                        }
                                        catch (Exception ex)
                                        {

                                        }

                                        if (received_num >= (mm + 1))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            if (wait_tic == 0)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                wait_tic--;
                                            }

                                            System.Threading.Thread.Sleep(1000);
                                        }
                                    }
                                }

                                // The flag is set to 1 before reading. '.' in each reply is
                                // swapped for the locale separator so double.Parse accepts it. If
                                // any read or parse fails, the flag and all three powers fall back
                                // to 0.
                                try
                                {
                                    perf.GW_TXTBL_TESTING_VAL[i, j, nk, 0] = 1;
                                    RxPwrVal = double.Parse(rmt.query_remote_cmd("READ:NST:RX:POW_AVG?").Replace(".", gSepChar));
                                    RxPwrMin = double.Parse(rmt.query_remote_cmd("READ:NST:RX:POW_MIN?").Replace(".", gSepChar));
                                    RxPwrMax = double.Parse(rmt.query_remote_cmd("READ:NST:RX:POW_MAX?").Replace(".", gSepChar));
                                }
                                catch (Exception ex)
                                {
                                    perf.GW_TXTBL_TESTING_VAL[i, j, nk, 0] = 0;
                                    RxPwrVal = 0;
                                    RxPwrMin = 0;
                                    RxPwrMax = 0;
                                }

                                // Stores the point as flag, target power, average, minimum and
                                // maximum, the layout the copy and save methods expect. It then
                                // prints the same values with '.' decimals.
                                perf.GW_TXTBL_TESTING_VAL[i, j, nk, 1] = tst_pow;
                                perf.GW_TXTBL_TESTING_VAL[i, j, nk, 2] = RxPwrVal;
                                perf.GW_TXTBL_TESTING_VAL[i, j, nk, 3] = RxPwrMin;
                                perf.GW_TXTBL_TESTING_VAL[i, j, nk, 4] = RxPwrMax;
                                myAddText(RTB_TX_POW_TBL, font_color, "\t\t" + tst_pow.ToString("F1").Replace(gSepChar, ".") + "\t" + RxPwrVal.ToString("F1").Replace(gSepChar, ".") + "\t" + RxPwrMin.ToString("F1").Replace(gSepChar, ".") + "\t" + RxPwrMax.ToString("F1").Replace(gSepChar, ".") + "\n");
                            }
                            // Copies the finished line into the tested array, then records the
                            // item as tested together with the power settings used.
                            update_tested_result_gw_txtbl_line_mem(i,j);
                            try
                            {
                                my_ini.IniWriteValue("TESTED_FLAG", i.ToString() + "_" + j.ToString() + "_TESTED", 1);
                                System.Threading.Thread.Sleep(500);

                                my_ini.IniWriteValue("TESTED_COND", i.ToString() + "_" + j.ToString() + "_PNUM", (int)NUM_GW_AUTO_TX_POW_NUMS.Value);
                                my_ini.IniWriteValue("TESTED_COND", i.ToString() + "_" + j.ToString() + "_PSTT", (double)NUM_GW_AUTO_TX_POW_START.Value);
                                my_ini.IniWriteValue("TESTED_COND", i.ToString() + "_" + j.ToString() + "_PSTP", (double)NUM_GW_AUTO_TX_POW_STEP.Value);

                                // TickCount is in milliseconds, so integer division gives whole
                                // seconds since this item started.
                                int elapsed_time = (Environment.TickCount - tick_idx) / 1000;
                                set_gwnr_item_test_time(my_ini, i, j, elapsed_time, TESTED);
                                System.Threading.Thread.Sleep(500);

                                // The last power step: start + step*(count-1). For example, 10 +
                                // 2*(3-1) = 14.
                                double step_ctrl_power = (double)NUM_GW_AUTO_TX_POW_START.Value + (double)NUM_GW_AUTO_TX_POW_STEP.Value * ((int)NUM_GW_AUTO_TX_POW_NUMS.Value - 1);

                                myDebug_msg("do nrt txtbl data() " + i.ToString()+"_"+j.ToString() + ":"+ perf.GW_TXTBL_TESTING_VAL[i, j, n, 0].ToString());

                                // Writes this item's frequency, test conditions and per-point
                                // results to the INI file. A 3-second pause follows before the
                                // next item.
                                save_gw_txpow_result_sfdata_tofile(my_ini, (double)NUM_GW_WANT_PLOSS.Value, (double)NUM_GW_AUTO_TX_POW_START.Value, (double)NUM_GW_AUTO_TX_POW_STEP.Value, step_ctrl_power, (int)NUM_GW_AUTO_TX_POW_NUMS.Value, (int)NUM_GW_TX_POW_TABLE_PKT.Value, nrtfreqval, i, j, perf.GW_TXTBL_TESTING_VAL);
                                System.Threading.Thread.Sleep(3000);
                                perf.read_gwt_nrt_txtbl_data_done = 0;
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Problems with saving data");
                            }
                        }
                    }
                }
            }
        // Shared exit path. After an abort it writes the elapsed time and flag for the last item
        // reached; i and j still hold its indices here.
        EXIT_SOCKET:
            if (dorribex.gAtest_flag == 0)
            {
                int elapsed_time = (Environment.TickCount - tick_idx) / 1000;
                set_gwnr_item_test_time(my_ini, i, j, elapsed_time, 0);
                System.Threading.Thread.Sleep(500);
                perf.read_gwt_nrt_txtbl_data_done = 0;
            }

            // Saves the DUT settings file on every exit path.
            save_ini_dut(PrjData.DutIniName,"");
            // Passing the counts as indices clears the highlight on every item without selecting a
            // new one.
            set_cur_testing_item_color(perf.GW_AUTO_NUM_FREQ, perf.GW_AUTO_NUM_SF);

            stop_timer_Curr_item_test_time();
        }
        /// <summary>
        /// Writes one item's results to the INI file. Keys in FREQ and TEST_COND are shared by all
        /// items, so each save overwrites them with its own values. Each power point gets its own
        /// section named freq_sf_point; for example, frequency 0, index 2, point 3 goes to section
        /// "0_2_3". TESTED is written with no decimals and the powers with one decimal and a '.'
        /// separator.
        /// </summary>
        private void save_gw_txpow_result_sfdata_tofile(ini my_ini, double pathloss, double pow_start, double pow_step, double pow_stop, int pow_num, int pkt_num, double[] freq, int freq_idx, int sf_idx, double[,,,] RESULT)
        {
            try
            {
                my_ini.IniWriteValue("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString("F4").Replace(gSepChar, "."));

                my_ini.IniWriteValue("TEST_COND", "POW_START", pow_start.ToString("F1").Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", "POW_STEP", pow_step.ToString("F1").Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", "POW_STOP", pow_stop.ToString("F1").Replace(gSepChar, "."));
                my_ini.IniWriteValue("TEST_COND", "POW_NUM", pow_num.ToString());
                my_ini.IniWriteValue("TEST_COND", "PKT_NUM", pkt_num.ToString());
                my_ini.IniWriteValue("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(gSepChar, "."));
                // Out-of-range indices write only the shared keys. Any exception ends the save
                // quietly, so keys written before it stay in the file.
                if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
                {
                    for (int i = 0; i < pow_num; i++)
                    {
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "TESTED", RESULT[freq_idx, sf_idx, i, 0].ToString("F0"));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "TGT_POW", RESULT[freq_idx, sf_idx, i, 1].ToString("F1").Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "AVG_POW", RESULT[freq_idx, sf_idx, i, 2].ToString("F1").Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "MIN_POW", RESULT[freq_idx, sf_idx, i, 3].ToString("F1").Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "MAX_POW", RESULT[freq_idx, sf_idx, i, 4].ToString("F1").Replace(gSepChar, "."));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Resets the received-packet counter and restores the counter button to its idle look.
        /// </summary>
        private void reset_RxPkCnt()
        {
            perf.gRxpkCnt = 0;
            BT_RESET_RXPK_CNT.BackColor = Color.White;
            SetText(BT_RESET_RXPK_CNT, "RxPk Cnt=0");
        }
        /// <summary>
        /// Maps a data-rate index to instrument transmit settings. Indices 0 to 5 give SF7 to SF12
        /// at 125 kHz (index 3 gives SF10), 6 gives SF8 at 500 kHz, 7 gives SF7 at 250 kHz and 8
        /// gives FSK. Any other index sends nothing.
        /// </summary>
        private void send_remote_cmd_gw_tx_sf_bw(int sf_idx)
        {
            if (sf_idx < 6)
            {
                rmt.query_remote_cmd("CONF:NST:TX:MODULATION LORA");
                rmt.query_remote_cmd("CONF:NST:TX:BW 125");
                rmt.query_remote_cmd("CONF:NST:TX:SF SF" + (sf_idx + 7).ToString());
            }
            else if (sf_idx == 6)
            {
                rmt.query_remote_cmd("CONF:NST:TX:MODULATION LORA");
                rmt.query_remote_cmd("CONF:NST:TX:BW 500");
                rmt.query_remote_cmd("CONF:NST:TX:SF SF8");
            }
            else if (sf_idx == 7)
            {
                rmt.query_remote_cmd("CONF:NST:TX:MODULATION LORA");
                rmt.query_remote_cmd("CONF:NST:TX:BW 250");
                rmt.query_remote_cmd("CONF:NST:TX:SF SF7");
            }
            else if (sf_idx == 8)
            {
                rmt.query_remote_cmd("CONF:NST:TX:MODULATION FSK");
                rmt.query_remote_cmd("CONF:NST:TX:DATA_RATE 50");
            }
        }

        /// <summary>
        /// Maps a data-rate index to instrument receiver settings. In US and AU regions, indices 0
        /// to 5 give SF7 to SF12 at 500 kHz, and higher indices send no command, so the receiver
        /// keeps its previous setting. Elsewhere the mapping matches the transmit side: 125 kHz for
        /// 0 to 5, then 500, 250 and FSK for 6, 7 and 8.
        /// </summary>
        private void send_remote_cmd_gw_rx_sf_bw(int sf_idx, String region)
        {
            if (region.Contains("US") || region.Contains("AU"))
            {
                if (sf_idx < 6)
                {
                    rmt.query_remote_cmd("CONF:NST:RX:MODULATION LORA");
                    rmt.query_remote_cmd("CONF:NST:RX:BW 500");
                    rmt.query_remote_cmd("CONF:NST:RX:SF SF" + (sf_idx + 7).ToString());
                }
            }
            else
            {
                if (sf_idx < 6)
                {
                    rmt.query_remote_cmd("CONF:NST:RX:MODULATION LORA");
                    rmt.query_remote_cmd("CONF:NST:RX:BW 125");
                    rmt.query_remote_cmd("CONF:NST:RX:SF SF" + (sf_idx + 7).ToString());
                }
                else
                {
                    rmt.query_remote_cmd("CONF:NST:RX:MODULATION LORA");
                    if (sf_idx == 6)
                    {
                        rmt.query_remote_cmd("CONF:NST:RX:MODULATION LORA");
                        rmt.query_remote_cmd("CONF:NST:RX:BW 500");
                        rmt.query_remote_cmd("CONF:NST:RX:SF SF8");
                    }
                    else if (sf_idx == 7)
                    {
                        rmt.query_remote_cmd("CONF:NST:RX:MODULATION LORA");
                        rmt.query_remote_cmd("CONF:NST:RX:BW 250");
                        rmt.query_remote_cmd("CONF:NST:RX:SF SF7");
                    }
                    else if (sf_idx == 8)
                    {
                        rmt.query_remote_cmd("CONF:NST:RX:MODULATION FSK");
                        rmt.query_remote_cmd("CONF:NST:RX:DATA_RATE 50");
                    }
                }
            }
        }

        /// <summary>
        /// Repaints the item grid so only the item under test is highlighted, and changes the skip
        /// button text to "SKIP". While an auto test is running, it also ticks only the matching
        /// result-view frequency and data-rate boxes so the display follows the sweep.
        /// </summary>
        private void set_cur_testing_item_color(int freq_idx, int sf_idx)
        {
            BT_SKIP_GW_AUTO_SENS.Text = "SKIP";

            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
            {
                for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                {
                    perf.CkGwtNrtFreqSf_TRx[i,j].BackColor = System.Drawing.Color.GhostWhite;
                }
            }
            // Indices at or above the counts clear all highlights and leave the result-view boxes
            // unchanged.
            if ((freq_idx >= perf.GW_AUTO_NUM_FREQ) || (sf_idx >= perf.GW_AUTO_NUM_SF))
            {
                return;
            }
            perf.CkGwtNrtFreqSf_TRx[freq_idx, sf_idx].BackColor = System.Drawing.Color.PaleGreen;
            if ((dorribex.gAtest_flag == 1) && (dorribex.gRunStat == dorribex.RUNNING_GW_AUTO_TEST))
            {
                int j = 0;
                for (j = 0; j <= _NUM_NRT_FREQ - 1; j++)
                {
                    CK_GW_AUTO_SHOW_RESULT_F[j].Checked = (j == freq_idx);
                }
                for (j = 0; j <= _NUM_NRT_SF - 1; j++)
                {
                    CK_GW_AUTO_SHOW_RESULT_SF[j].Checked = (j == sf_idx);
                }
            }
        }
        /// <summary>
        /// Records an item's tested flag and elapsed seconds under keys named freq_sf, for example
        /// "1_0_TESTED" and "1_0_TIME".
        /// </summary>
        private void set_gwnr_item_test_time(ini my_ini, int f_i, int sf_i, int elapsed_t, int tf)
        {
            my_ini.IniWriteValue("TESTED_FLAG", f_i.ToString() + "_" + sf_i.ToString() + "_TESTED", tf);
            my_ini.IniWriteValue("TIME_INFO", f_i.ToString() + "_" + sf_i.ToString() + "_TIME", elapsed_t);
        }

        /// <summary>
        /// Sums the stored times of every frequency/rate item flagged as tested. Any failure while
        /// reading the settings makes the whole total 0 rather than a partial sum.
        /// </summary>
        private int get_gwnr_item_test_time(ini my_ini)
        {
            int total = 0;
            try
            {
                for (int f = 0; f < perf.GW_AUTO_NUM_FREQ; f++)
                {
                    for (int sf = 0; sf < perf.GW_AUTO_NUM_SF; sf++)
                    {
                        // Keys have the form "<freq>_<rate>_TESTED" and "<freq>_<rate>_TIME", for
                        // example "2_5_TIME". A missing key reads as 0.
                        int tested = my_ini.IniReadValue("TESTED_FLAG", f.ToString() + "_" + sf.ToString() + "_TESTED", 0);
                        if (tested != 0)
                            total = total + my_ini.IniReadValue("TIME_INFO", f.ToString() + "_" + sf.ToString() + "_TIME", 0);
                    }
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return total;
        }

        /// <summary>
        /// Writes one RSSI item to the INI file using the per-point section layout, over 131 rows
        /// of ten values. TESTED is passed as the raw array value and the rest as strings with '.'
        /// decimals. The frequency also goes to FREQ_INFO, and NUM_PKT and PATHLOSS are shared keys
        /// that each call overwrites.
        /// </summary>
        private void save_gw_rssi_result_sfdata_tofile(ini my_ini, double pathloss, int num_pkt, double[] freq, int freq_idx, int sf_idx, double[,,,] RESULT)
        {
            try
            {
                my_ini.IniWriteValue("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString("F4").Replace(gSepChar, "."));

                my_ini.IniWriteValue("TEST_COND", "NUM_PKT", num_pkt.ToString());
                my_ini.IniWriteValue("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(gSepChar, "."));
                if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
                {
                    my_ini.IniWriteValue("FREQ_INFO", "FREQ_" + freq_idx.ToString(), freq[freq_idx].ToString("F4").Replace(gSepChar, "."));
                    for (int i = 0; i < 131; i++)
                    {
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "TESTED", RESULT[freq_idx, sf_idx, i, 0]);
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "CH_MIN", RESULT[freq_idx, sf_idx, i, 1].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "CH_AVG", RESULT[freq_idx, sf_idx, i, 2].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "CH_MAX", RESULT[freq_idx, sf_idx, i, 3].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "CH_ERR", RESULT[freq_idx, sf_idx, i, 4].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "SIG_MIN", RESULT[freq_idx, sf_idx, i, 5].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "SIG_AVG", RESULT[freq_idx, sf_idx, i, 6].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "SIG_MAX", RESULT[freq_idx, sf_idx, i, 7].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "SIG_ERR", RESULT[freq_idx, sf_idx, i, 8].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "SNR", RESULT[freq_idx, sf_idx, i, 9].ToString().Replace(gSepChar, "."));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Saves every frequency and data-rate pair, whether tested or not, so the file always
        /// holds the full grid.
        /// </summary>
        private void save_gw_rssi_result_tofile(ini my_ini, double pathloss, int num_pkt, double[] freq, double[,,,] RESULT)
        {
            try
            {
                for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                {
                    for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                    {
                        save_gw_rssi_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, i, j, RESULT);
                    }
                }
            }
            catch (Exception ex)
            { 
            }
        }
        /// <summary>
        /// Writes one PER item to the INI file: 131 rows of TESTED, PER and POW, each as a string
        /// with '.' decimals. The frequency and test conditions are shared keys that each call
        /// overwrites.
        /// </summary>
        private void save_gw_per_result_sfdata_tofile(ini my_ini, double pathloss, int num_pkt, double[] freq, int freq_idx, int sf_idx, double[,,,] RESULT)
        {
            try
            {
                my_ini.IniWriteValue("FREQ", "FREQ" + freq_idx.ToString(), freq[freq_idx].ToString("F4").Replace(gSepChar, "."));

                my_ini.IniWriteValue("TEST_COND", "NUM_PKT", num_pkt.ToString());
                my_ini.IniWriteValue("TEST_COND", "PATHLOSS", pathloss.ToString().Replace(gSepChar, "."));
                if ((freq_idx < perf.GW_AUTO_NUM_FREQ) && (sf_idx < perf.GW_AUTO_NUM_SF))
                {
                    for (int i = 0; i < 131; i++)
                    {
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "TESTED", RESULT[freq_idx, sf_idx, i, 0].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "PER", RESULT[freq_idx, sf_idx, i, 1].ToString().Replace(gSepChar, "."));
                        my_ini.IniWriteValue(freq_idx.ToString() + "_" + sf_idx.ToString() + "_" + i.ToString(), "POW", RESULT[freq_idx, sf_idx, i, 2].ToString().Replace(gSepChar, "."));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Saves the PER results for every frequency and data-rate pair in turn. An exception stops
        /// the remaining pairs quietly.
        /// </summary>
        private void save_gw_per_result_tofile(ini my_ini, double pathloss, int num_pkt, double[] freq, double[,,,] RESULT)
        {
            try
            {
                for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                {
                    for (int j = 0; j < perf.GW_AUTO_NUM_SF; j++)
                    {
                        save_gw_per_result_sfdata_tofile(my_ini, pathloss, num_pkt, freq, i, j, RESULT);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

    }
}
