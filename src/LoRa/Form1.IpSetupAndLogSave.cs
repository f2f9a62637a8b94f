/*
 * Handles the form's network setup, link-log capture, certification-test buttons and
 * performance-panel layout. Editing the IP spinners rebuilds the instrument address text and the
 * remote endpoint from it. set_gw_ip_port separately rebuilds the gateway endpoint and rebinds the
 * UDP listener on the host port. Log capture is a two-state toggle kept in the save button's text:
 * START opens swLaDump and raises Module1.gLaDumpFlag, and STOP lowers the flag before closing the
 * writer. Performance panels are shown or hidden by moving their Y coordinate to 3 or to a
 * negative value, keeping X.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
using myJsonCtrl;


namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Maps an identification reply to the equipment label by substring. The first match wins,
        /// in the order A, B, M, 21P. A reply containing "RWC5020M" shows RWC5020M, and a reply
        /// matching none of the four falls back to RWC5020B.
        /// </summary>
        private void set_lb_equip(string idn_str)
        {
            if (idn_str.Contains("RWC5020A"))
            {
                LB_RWC5020x.Text = "RWC5020A";
            }
            else if (idn_str.Contains("RWC5020B"))
            {
                LB_RWC5020x.Text = "RWC5020B";
            }
            else if (idn_str.Contains("RWC5020M"))
            {
                LB_RWC5020x.Text = "RWC5020M";
            }
            else if (idn_str.Contains("RWC5021P"))
            {
                LB_RWC5020x.Text = "RWC5021P";
            }
            else
            {
                LB_RWC5020x.Text = "RWC5020B";
            }
        }

        /// <summary>
        /// Tells the instrument which decimal separator matches gSepChar, using DOT, COMMA or QUOT.
        /// Any other gSepChar value sends no command, so the instrument keeps its previous setting.
        /// </summary>
        private void set_deci_symbol()
        {
            if (gSepChar == ".")
            {
                query_remote_cmd("CONF:SYSTEM:DEC_SEPARATOR DOT", 3000);
            }
            else if (gSepChar == ",")
            {
                query_remote_cmd("CONF:SYSTEM:DEC_SEPARATOR COMMA", 3000);
            }
            else if (gSepChar == "'")
            {
                query_remote_cmd("CONF:SYSTEM:DEC_SEPARATOR QUOT", 3000);
            }
        }
        /// <summary>
        /// Puts the instrument back to a dot separator whatever gSepChar holds.
        /// </summary>
        private void reset_deci_symbol()
        {
            query_remote_cmd("CONF:SYSTEM:DEC_SEPARATOR DOT", 3000);
        }
        private void BT_IDN_Click(object sender, EventArgs e)
        {
            system_con_rwc_idn();
        }

        /// <summary>
        /// The ValueChanged, KeyUp and KeyDown handlers all rerun system_set_ip. A single keystroke
        /// can therefore rebuild the address and endpoint more than once.
        /// </summary>
        private void NUM_IPA_1_ValueChanged(object sender, EventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_1_KeyUp(object sender, KeyEventArgs e)
        {
            system_set_ip();
        }

        private void NUM_IPA_1_KeyDown(object sender, KeyEventArgs e)
        {
            system_set_ip();
        }

        /// <summary>
        /// Runs only when Module1.validate_ip accepts the gateway text; otherwise nothing changes.
        /// When it runs, it parses the address and builds a port-0 endpoint. It creates the gateway
        /// JSON holder on first use, then replaces the UDP listener with one bound to the host
        /// port. Each stage catches its own exception, so a failed parse still lets the listener be
        /// rebuilt.
        /// </summary>
        private void set_gw_ip_port()
        {
            Exception saveEx = null;
            Exception ExAny = null;
            Exception ExGw = null;

            ushort useless_port;
            bool ipcheck = Module1.validate_ip(TB_DUT_GW_IP.Text);

            if (ipcheck == true)
            {
                try
                {

                    GwAddress = IPAddress.Parse(TB_DUT_GW_IP.Text);
                }
                catch (Exception ex)
                {
                    saveEx = ex;
                    MessageBox.Show(saveEx.ToString());

                }

                // If the parse above failed, GwAddress keeps whatever it held before. When that is
                // null, the IPEndPoint constructor throws and the message box below reports it.
                try
                {
                    //  UDP 통신에 사용할 IP 엔드포인트
                    GwIpEndPoint = new IPEndPoint(GwAddress, 0);
                }
                catch (Exception ex)
                {
                    ExGw = ex;
                    MessageBox.Show(ExGw.ToString());
                }

                try
                {
                    // The holder and its nested down-stream, txpk and up-stream objects are built
                    // only when myGwData is null. Existing gateway data therefore survives a port
                    // change.
                    if (myGwData == null)
                    {
                        myGwData = new myJsonCtrl.GwCtrl();
                        myGwData.DnStrData = new myJsonCtrl.GwCtrl.LoraDnStr();
                        myGwData.DnStrData.txpk = new myJsonCtrl.GwCtrl.LoraDnStr.TxPk();
                        myGwData.UpStrData = new myJsonCtrl.GwCtrl.LoraUpStr();
                    }

                    //Close old connection
                    try
                    {
                        // The previous listener is disposed first so that the new UdpClient can
                        // bind the same port number without colliding with the old socket.
                        myListener?.Dispose();
                    }
                    catch (Exception e)
                    {

                    }

                    try
                    {
                        (GwAnyIpEndPoint as IDisposable)?.Dispose();
                    }
                    catch (Exception e)
                    {

                    }

                    try
                    {

                        try
                        {
                            // ushort.Parse rejects values outside 0..65535 instead of wrapping them.
                            // Text that does not parse as a ushort, including out-of-range or
                            // negative values, falls back to 1700.
                            Module1.SvrPortNumber = ushort.Parse(TB_GW_HOST_PORT.Text);
                        }
                        catch (Exception e)
                        {
                            Module1.SvrPortNumber = (ushort)1700;
                            useless_port = Module1.SvrPortNumber;
                            TB_GW_HOST_PORT.Text = useless_port.ToString();
                        }

                        // If binding fails, for example because the port is in use, control goes
                        // to the catch below. That catch marks the listen button stopped and
                        // leaves the method.
                        myListener = new UdpClient((int)Module1.SvrPortNumber);

                        // A wildcard endpoint, IPAddress.Any with port 0, is stored alongside the
                        // new listener.
                        GwAnyIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
                        set_listen_eth_btn_working();
                    }
                    catch (Exception e)
                    {
                        set_listen_eth_btn_stopped();
                        return;
                    }

                }
                catch (Exception ex)
                {
                    ExAny = ex;
                    MessageBox.Show(ExAny.ToString());
                }
            }
        }

        /// <summary>
        /// Builds RemoteIpEndPoint from TB_IPADR and Module1.RwcPortNumber. If the text does not
        /// parse, destAddress and RemoteIpEndPoint keep their previous values, and the exception is
        /// only stored in ex2.
        /// </summary>
        private void set_rwc_ip_port()
        {
            Exception ex2 = null;
            bool ipcheck = Module1.validate_ip(TB_IPADR.Text);

            try
            {
                (RemoteIpEndPoint as IDisposable)?.Dispose();
            }
            catch (Exception e)
            {

            }
            try
            {

                destAddress = IPAddress.Parse(TB_IPADR.Text);
                //  UDP 통신에 사용할 IP 엔드포인트
                RemoteIpEndPoint = new IPEndPoint(destAddress, (int)Module1.RwcPortNumber);
            }
            catch (Exception ex)
            {
                ex2 = ex;
            }

        }




        private void system_set_ip()
        {

            if (NUM_IPA_1.Text.Length == 0)
            {
                NUM_IPA_1.Text = "0";
            }
            if (NUM_IPA_2.Text.Length == 0)
            {
                NUM_IPA_2.Text = "0";
            }
            if (NUM_IPA_3.Text.Length == 0)
            {
                NUM_IPA_3.Text = "0";
            }
            if (NUM_IPA_4.Text.Length == 0)
            {
                NUM_IPA_4.Text = "0";
            }

            TB_IPADR.Text = NUM_IPA_1.Text + "." + NUM_IPA_2.Text + "." +
                            NUM_IPA_3.Text + "." + NUM_IPA_4.Text;


            // TB_IPADR must already hold the new address here, because set_rwc_ip_port below
            // parses that text.
            init_eth_addr();

            LB_CON_STAT_TEXT.Text = "LAN:" + this.TB_IPADR.Text;

            set_rwc_ip_port();
            // The scan prefix uses the first three spinner values plus a trailing dot. Values 192,
            // 168 and 0 produce "192.168.0.".
            decimal tmp1 = this.NUM_IPA_1.Value;
            decimal tmp2 = this.NUM_IPA_2.Value;
            decimal tmp3 = this.NUM_IPA_3.Value;
            this.LB_SCAN_IP_FRONT.Text = tmp1.ToString() + "." + tmp2.ToString() + "." + tmp3.ToString() + ".";
        }

        /// <summary>
        /// Clears RTB_LOG when the link-log or utility tab is selected, and richTextBox1 otherwise.
        /// The confirmation prompt appears only when the chosen box has text, so an empty box is
        /// left alone silently.
        /// </summary>
        private void BT_CLR_MON_2_Click(object sender, EventArgs e)
        {
            int nRet;

            close_my_popup();
            if ((this.TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) || (this.TAB_MAIN_MENU.SelectedTab == TAB_UTIL))
            {
                if (RTB_LOG.Text.Length > 0)
                {
                    nRet = 1;
                }
                else
                {
                    nRet = 0;
                }
            }
            else
            {
                if (richTextBox1.Text.Length > 0)
                {
                    nRet = 1;
                }
                else
                {
                    nRet = 0;
                }
            }

            if (nRet == 1)
            { // exist something
                DialogResult dlg_ret = MessageBox.Show("All messages will be deleted\n",
                                    "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlg_ret == DialogResult.Yes)
                {
                    if ((this.TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) || (this.TAB_MAIN_MENU.SelectedTab == TAB_UTIL))
                    {
                        // clear text and line text
                        RTB_LOG.Clear();
                        // Right after Clear the box has no lines, so the counter label reads
                        // "LN=0".
                        int tmp = RTB_LOG.Lines.Length;
                        LB_LOG_LINE_NUM.Text = "LN=" + tmp.ToString();
                    }
                    else
                    {
                        richTextBox1.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// The button text is the toggle state. Text containing START begins a capture, and text
        /// containing STOP ends it; both stop texts set below contain STOP. A capture is refused in
        /// a demo project, or when the DUT combo is empty or "NONE".
        /// </summary>
        private void BT_SAVE_LOG_AS_FILE_Click(object sender, EventArgs e)
        {
            FileStream fs;
            FileStream fs2;
            string tmpText = null;

            fs = null;
            fs2 = null;

            close_my_popup();
            if (this.BT_SAVE_LOG_AS_FILE.Text.Contains("START"))
            {

                if (Module1.gDemoPrjFlag != 0)
                {
                    MessageBox.Show("Cannot save with demo project\n");
                }
                else if ((CB_DUT_LIST.Text.Length == 0) || (CB_DUT_LIST.Text.Equals("NONE")) == true)
                {
                    MessageBox.Show("No DUT name\n" +
                        "Create a DUT first");
                }
                else if (CB_WITHOUT_NAME.Checked)
                {
                    try
                    {
                        DateTime tmp;
                        tmp = DateTime.Now;
                        // DateTime.ToString() follows the current culture, so the name can carry
                        // ':', '/' or spaces; '_' becomes '-' and remove_colon turns ':', '/' and
                        // spaces into '-'.
                        tmpText = Module1.remove_colon(tmp.ToString().Replace("_", "-"));
                        // With CB_WITHOUT_NAME checked, no dialog is shown. The file becomes
                        // DutPath\<DUT name>_Lora_LinkMsg_Start_<timestamp>.txt, and any existing
                        // file of that name is deleted first.
                        TB_LOGGING_FNAME.Text = PrjData.DutPath + "\\" + this.TB_DUT_NAME.Text + "_Lora_LinkMsg_Start_" +
                                                tmpText + ".txt";
                        try
                        {
                            File.Delete(TB_LOGGING_FNAME.Text);
                        }
                        catch (Exception e1)
                        {

                        }
                        saveFileDialog_logfile.FileName = TB_LOGGING_FNAME.Text;

                        BT_SAVE_LOG_AS_FILE.Text = "STOP SAVING";
                        // The button text is switched to STOP before the file is opened, so if
                        // File.Create or the writer throws, the catch shows a message and returns
                        // the button to the START state with swLaDump possibly null.
                        fs = File.Create(TB_LOGGING_FNAME.Text);
                        swLaDump = new StreamWriter(fs);
                        AppendLinkDumpStr(PrjData.LINK_LOG_HEAD_TEXT + "L\tCH\tDR\tSF\tBW\tPow\tTime\tDel\t" +
                                            "FCnt\tAdr\tAck\tFP\tAAR\tB\tPort\tM\tDwell\tCMD\tCONTENTS\n");
                        // The dump flag is raised only after the writer exists and the
                        // tab-separated column header has been written.
                        Module1.gLaDumpFlag = 1;
                        PROG_LA_DUMP.Visible = true;
                    }
                    catch (Exception e2)
                    {
                        BT_SAVE_LOG_AS_FILE.Text = "START SAVING";
                        MessageBox.Show("Cannot save file file");
                    }
                }
                else
                {
                    // Otherwise the user picks a file through the dialog. Cancelling leaves the
                    // button in its START state.
                    saveFileDialog_logfile.Filter = "txt File|*.txt";

                    saveFileDialog_logfile.Title = "save txt file";
                    saveFileDialog_logfile.FileName = "*.txt";

                    if (saveFileDialog_logfile.FileName.Contains(".txt") != true)
                    {
                        saveFileDialog_logfile.FileName += ".txt";
                    }

                    if (saveFileDialog_logfile.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // The chosen file is deleted before being recreated; a failed delete
                            // is ignored.
                            File.Delete(saveFileDialog_logfile.FileName);
                        }
                        catch (Exception e3)
                        {

                        }
                        TB_LOGGING_FNAME.Text = saveFileDialog_logfile.FileName;

                        BT_SAVE_LOG_AS_FILE.Text = "STOP SAVIG";

                        try
                        {
                            fs2 = File.Create(TB_LOGGING_FNAME.Text);
                            swLaDump = new StreamWriter(fs2);
                            AppendLinkDumpStr(PrjData.LINK_LOG_HEAD_TEXT + "L\tCH\tDR\tSF\tBW\tPow\tTime\tDel\t" +
                                                "FCnt\tAdr\tAck\tFP\tAAR\tB\tPort\tM\tDwell\tCMD\tCONTENTS\n");
                            Module1.gLaDumpFlag = 1;

                            PROG_LA_DUMP.Visible = true;
                        }
                        catch (Exception e4)
                        {
                            BT_SAVE_LOG_AS_FILE.Text = "START SAVING";
                            MessageBox.Show("Cannot save file file");
                        }
                    }

                }
            }
            else if (this.BT_SAVE_LOG_AS_FILE.Text.Contains("STOP"))
            {
                // The dump flag is lowered before the 500 ms sleep and before the writer is
                // flushed, closed and set to null. Any failure while closing is ignored, and the
                // button still returns to START SAVING.
                Module1.gLaDumpFlag = 0;

                Module1.Sleep(500);
                PROG_LA_DUMP.Visible = false;

                saveFileDialog_logfile.FileName = "*.txt";

                try
                {
                    swLaDump.Flush();
                    swLaDump.Close();
                    swLaDump = null;
                }
                catch (Exception e2)
                {

                }

                BT_SAVE_LOG_AS_FILE.Text = "START SAVING";

            }
        }

        /// <summary>
        /// Returns -1 when every key field required for the selected activation mode and LoRaWAN
        /// version has text. Otherwise it returns a code for an empty field: 0 APP, 1 DEV_ADDR, 2
        /// DEV_EUI, 3 APP_EUI, 4 APPS, 5 NWKS, 6 NWK, 7 JOIN_EUI, 8 FNWKS, 9 SNWKS, 10 NWKSE. Each
        /// check overwrites nRet, so the last empty field in check order wins. With OTAA 1.1 and
        /// both NWK and JOIN_EUI empty, the result is 7. A mode or version matching none of the
        /// branches also returns -1.
        /// </summary>
        private int verify_lora_keys()
        {
            int nRet;
            nRet = -1;

            if (CB_OTAA_ABP.Text.Contains("OTAA") == true)
            {
                // Version 1.0 is matched as "1.0." with the trailing dot, while 1.1 is matched as
                // a plain substring.
                if (CB_LORAWAN_VER.Text.Contains("1.0.") == true)
                {
                    if (TB_KEY_VALUE_APP.Text.Length == 0)
                        nRet = 0;

                    // For OTAA 1.0, the device and application EUI fields are required only when
                    // CK_EUI_YES is checked.
                    if (CK_EUI_YES.Checked == true)
                    {
                        if (TB_KEY_VALUE_DEV_EUI.Text.Length == 0)
                            nRet = 2;
                        if (TB_KEY_VALUE_APP_EUI.Text.Length == 0)
                            nRet = 3;
                    }
                }
                else if (CB_LORAWAN_VER.Text.Contains("1.1") == true)
                {
                    if (TB_KEY_VALUE_NWK.Text.Length == 0)
                        nRet = 6;

                    if (TB_KEY_VALUE_APP.Text.Length == 0)
                        nRet = 0;

                    if (TB_KEY_VALUE_DEV_EUI.Text.Length == 0)
                        nRet = 2;

                    if (TB_KEY_VALUE_JOIN_EUI.Text.Length == 0)
                        nRet = 7;
                }
            }
            else if (CB_OTAA_ABP.Text.Contains("ABP") == true)
            {
                if (CB_LORAWAN_VER.Text.Contains("1.0.") == true)
                {
                    if (TB_KEY_VALUE_APPS.Text.Length == 0)
                        nRet = 4;
                    if (TB_KEY_VALUE_NWKS.Text.Length == 0)
                        nRet = 5;
                    if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
                        nRet = 1;
                }
                else if (CB_LORAWAN_VER.Text.Contains("1.1") == true)
                {
                    if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
                        nRet = 1;
                    if (TB_KEY_VALUE_FNWKS.Text.Length == 0)
                        nRet = 8;
                    if (TB_KEY_VALUE_SNWKS.Text.Length == 0)
                        nRet = 9;
                    if (TB_KEY_VALUE_NWKSE.Text.Length == 0)
                        nRet = 10;
                    if (TB_KEY_VALUE_APPS.Text.Length == 0)
                        nRet = 4;
                }
            }

            return nRet;

        }

        /// <summary>
        /// Each certification button does the same thing. While Module1.gDisp_thread_flag is 1, it
        /// only shows the wait popup. Otherwise it calls prepare_and_run_cert_test with 0 and its
        /// own button, which tells that method which region to run.
        /// </summary>
        private void BT_RUN_EU_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
            }
            else
            {
                prepare_and_run_cert_test(0, BT_RUN_EU_CERTI_TEST);
            }
        }

        private void BT_RUN_US_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
            }
            else
            {
                prepare_and_run_cert_test(0, BT_RUN_US_CERTI_TEST);
            }
        }

        private void BT_RUN_AS_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
            }
            else
            {
                prepare_and_run_cert_test(0, BT_RUN_AS_CERTI_TEST);
            }
        }

        private void BT_RUN_KR_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
            }
            else
            {
                prepare_and_run_cert_test(0, BT_RUN_KR_CERTI_TEST);
            }
        }

        private void BT_RUN_IN_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
            }
            else
            {
                prepare_and_run_cert_test(0, BT_RUN_IN_CERTI_TEST);
            }
        }

        private void BT_RUN_SKT_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
            }
            else
            {
                prepare_and_run_cert_test(0, BT_RUN_SK_CERTI_TEST);
            }
        }

        /// <summary>
        /// The ALL button follows the same guard and passes BT_RUN_ALL_CERTI_TEST.
        /// </summary>
        private void BT_RUN_ALL_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
            }
            else
            {
                prepare_and_run_cert_test(0, BT_RUN_ALL_CERTI_TEST);
            }
        }

        /// <summary>
        /// parm_win 2 shows the power chart and puts the power-test panel at (4,3), moving the PER
        /// panel to (285,3). Any other value shows the PER chart and swaps the two positions.
        /// move_ch_mask_loc always runs first.
        /// </summary>
        private void perf_sel_perf_params_window(int parm_win)
        {
            move_ch_mask_loc();
            if (parm_win == 2)
            {
                show_perf_pow_chart();

                Point point = new Point(285, 3);
                this.PN_PERF_PER_PARAM.Location = point;
                Point point2 = new Point(4, 3);
                this.PN_PERF_POWER_TEST_PARAM.Location = point2;

            }
            else
            {
                show_perf_per_chart();

                Point point2 = new Point(4, 3);
                this.PN_PERF_PER_PARAM.Location = point2;
                Point point = new Point(285, 3);
                this.PN_PERF_POWER_TEST_PARAM.Location = point;
            }
        }


        /// <summary>
        /// Clears Module1.gProgRunningFlag before redrawing, so the graph and text are refreshed in
        /// the stopped state.
        /// </summary>
        private void set_stop_perf_per(ushort to)
        {
            Module1.gProgRunningFlag = 0;
            perf_renew_per_tested_graph_and_text();

        }

        /// <summary>
        /// Returns the item label without its " - Testing" suffix; "SF7 - Testing" becomes "SF7".
        /// </summary>
        private string get_target_per_str(int test_item)
        {
            string tmp;
            tmp = "";
            tmp = PerfTestItemLB[test_item].Text.Replace(" - Testing", "");
            return tmp;
        }

        /// <summary>
        /// Records the active test index before renewing the parameters for it. The suffix is
        /// appended only if absent, so repeated calls do not stack it, and the label turns green.
        /// </summary>
        private void set_perf_testing_text(int test_idx)
        {
            // set testing
            Module1.gPerfPerTestItemIdx = test_idx;

            perf_renew_test_params(Module1.gPerfPerTestItemIdx);

            if (PerfTestItemLB[test_idx].Text.Contains(" - Testing") != true)
            {
                PerfTestItemLB[test_idx].Text += " - Testing";
            }
            Color tmp_color;
            tmp_color = System.Drawing.Color.Green;
            PerfTestItemLB[test_idx].ForeColor = tmp_color;
        }

        /// <summary>
        /// Loads the RX2 start, step and criterion values from testing memory, then recomputes the
        /// sensitivity stop values.
        /// </summary>
        private void renew_edt_rx2_start_step_cri_from_mem()
        {
            set_edt_per_rx2_value_from_testing_mem();
            change_sens_pow_stop_values();
        }

        private void renew_gwt_rx1_start_step_cri_from_mem()
        {
            set_gwt_per_value_from_testing_mem();
            change_sens_pow_stop_values();
        }

        /// <summary>
        /// Source precedence is Class B ping, then Class C, then the gateway values when the DUT
        /// type contains GATE, and otherwise end-device RX1. The stop values are recomputed in
        /// every case.
        /// </summary>
        private void renew_edt_rx1_start_step_cri_from_mem()
        {
            if (LB_CFG_CLASS.Text.Contains("Class B"))
            {
                set_edt_per_ping_value_from_testing_mem();
            }
            else if (LB_CFG_CLASS.Text.Contains("Class C"))
            {
                set_edt_per_rxc_value_from_testing_mem();
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                set_gwt_per_value_from_testing_mem();
            }
            else
            {
                set_edt_per_rx1_value_from_testing_mem();
            }
            change_sens_pow_stop_values();
        }

        /// <summary>
        /// Appends the suffix only once, so calling it again leaves the label unchanged.
        /// </summary>
        private void add_testing_text(Label myLB)
        {
            if (myLB.Text.Contains(" - Testing") != true)
            {
                myLB.Text += " - Testing";
            }
        }

        /// <summary>
        /// Strips every occurrence of the suffix, leaving labels without it untouched.
        /// </summary>
        private void remove_testing_text(Label myLB)
        {
            if (myLB.Text.Contains(" - Testing") == true)
            {
                myLB.Text = myLB.Text.Replace(" - Testing", "");
            }
        }

        /// <summary>
        /// Acts only when the DUT type contains GATEWAY and the mode is ABP. It sends the channel
        /// mask as hex with a "0x" prefix, then one UL and one DL command per row, taking the
        /// frequency from column 1. The loop counts UL rows but reads the DL row at the same index,
        /// so the two grids are expected to line up row for row.
        /// </summary>
        private void send_gwt_abp_chmask_list_cmd()
        {
            if ((LB_CFG_DUT_TYPE.Text.Contains("GATEWAY")) && (CB_OTAA_ABP.Text.Contains("ABP")) == true)
            {
                query_remote_cmd("CONF:RF:CH_MASK_0 0x" + NUM_PERF_CH_MASK.Text, 3000);
                if (DGRID_GW_UL_CH_LIST.RowCount != 0)
                {
                    for (int ch_no = 0; ch_no < DGRID_GW_UL_CH_LIST.RowCount; ch_no++)
                    {

                        // The local decimal separator is replaced by "." before sending, so with
                        // gSepChar "," the cell text "868,1" goes out as "868.1".
                        query_remote_cmd("CONF:RF:UL_CH " + ch_no + " " + DGRID_GW_UL_CH_LIST.Rows[ch_no].Cells[1].Value.ToString().Replace(gSepChar, "."), 3000);
                        query_remote_cmd("CONF:RF:DL_CH " + ch_no + " " + DGRID_GW_DL_CH_LIST.Rows[ch_no].Cells[1].Value.ToString().Replace(gSepChar, "."), 3000);

                    }
                }
            }
        }

        /// <summary>
        /// Layout for the PER chart: the graph background and PER panel move to Y 3, and both power
        /// panels move to Y -300. X positions are kept. In all four layout methods, PN_GRAPH_BACK
        /// is brought to the front only when the show checkbox is ticked and the PERF tab with its
        /// PER sub-tab is selected; otherwise it is sent back.
        /// </summary>
        private void set_perf_per_chart_enable()
        {
            if ((CK_SHOW_PER_WIN.Checked == true) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) &&
                (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
            {
                PN_GRAPH_BACK.BringToFront();
            }
            else
            {
                PN_GRAPH_BACK.SendToBack();
            }
            Point point = this.PN_GRAPH_BACK.Location;
            Point point2 = new Point(point.X, 3);
            this.PN_GRAPH_BACK.Location = point2;
            point = this.PN_DRAW_PER.Location;
            point2 = new Point(point.X, 3);
            this.PN_DRAW_PER.Location = point2;
            point = this.PN_DRAW_TPOW_CHIDX.Location;
            point2 = new Point(point.X, -300);
            this.PN_DRAW_TPOW_CHIDX.Location = point2;
            point = this.PN_DRAW_TPOW_PIDX.Location;
            point2 = new Point(point.X, -300);
            this.PN_DRAW_TPOW_PIDX.Location = point2;
        }
        /// <summary>
        /// Layout for the power chart: the background and both power panels move to Y 3 and the PER
        /// panel to -300. The power panels are then brought in front of the background.
        /// </summary>
        private void set_perf_pow_chart_enable()
        {
            if ((CK_SHOW_PER_WIN.Checked == true) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) &&
                (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
            {
                PN_GRAPH_BACK.BringToFront();
            }
            else
            {
                PN_GRAPH_BACK.SendToBack();
            }
            Point point = this.PN_GRAPH_BACK.Location;
            Point point2 = new Point(point.X, 3);
            this.PN_GRAPH_BACK.Location = point2;
            point = this.PN_DRAW_PER.Location;
            point2 = new Point(point.X, -300);
            this.PN_DRAW_PER.Location = point2;
            point = this.PN_DRAW_TPOW_CHIDX.Location;
            point2 = new Point(point.X, 3);
            this.PN_DRAW_TPOW_CHIDX.Location = point2;
            point = this.PN_DRAW_TPOW_PIDX.Location;
            point2 = new Point(point.X, 3);
            this.PN_DRAW_TPOW_PIDX.Location = point2;

            PN_DRAW_TPOW_CHIDX.BringToFront();
            PN_DRAW_TPOW_PIDX.BringToFront();

        }
        /// <summary>
        /// Places the background, PER panel and both power panels at Y 3, with no z-order change
        /// for the power panels.
        /// </summary>
        private void set_perf_per_pow_enable()
        {
            if ((CK_SHOW_PER_WIN.Checked == true) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) &&
                (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
            {
                PN_GRAPH_BACK.BringToFront();
            }
            else
            {
                PN_GRAPH_BACK.SendToBack();
            }
            Point point = this.PN_GRAPH_BACK.Location;
            Point point2 = new Point(point.X, 3);
            this.PN_GRAPH_BACK.Location = point2;
            point = this.PN_DRAW_PER.Location;
            point2 = new Point(point.X, 3);
            this.PN_DRAW_PER.Location = point2;
            point = this.PN_DRAW_TPOW_CHIDX.Location;
            point2 = new Point(point.X, 3);
            this.PN_DRAW_TPOW_CHIDX.Location = point2;
            point = this.PN_DRAW_TPOW_PIDX.Location;
            point2 = new Point(point.X, 3);
            this.PN_DRAW_TPOW_PIDX.Location = point2;

        }

        /// <summary>
        /// Moves all four panels to Y -300 after setting the background's z-order, hiding them
        /// while keeping their X positions.
        /// </summary>
        private void set_perf_per_pow_disable()
        {
            if ((CK_SHOW_PER_WIN.Checked == true) && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) &&
                (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
            {
                PN_GRAPH_BACK.BringToFront();
            }
            else
            {
                PN_GRAPH_BACK.SendToBack();
            }

            Point point = this.PN_GRAPH_BACK.Location;
            Point point2 = new Point(point.X, -300);
            this.PN_GRAPH_BACK.Location = point2;
            point = this.PN_DRAW_PER.Location;
            point2 = new Point(point.X, -300);
            this.PN_DRAW_PER.Location = point2;
            point = this.PN_DRAW_TPOW_CHIDX.Location;
            point2 = new Point(point.X, -300);
            this.PN_DRAW_TPOW_CHIDX.Location = point2;
            point = this.PN_DRAW_TPOW_PIDX.Location;
            point2 = new Point(point.X, -300);
            this.PN_DRAW_TPOW_PIDX.Location = point2;
        }

        /// <summary>
        /// The RX1 checkbox is shown at Y 3 and hidden at Y -100, with X unchanged.
        /// </summary>
        private void show_ck_per_graph_rx1()
        {
            Point point = this.CK_PER_GRAPH_RX1.Location;
            Point point2 = new Point(point.X, 3);
            CK_PER_GRAPH_RX1.Location = point2;
        }
        private void hide_ck_per_graph_rx1()
        {
            Point point = this.CK_PER_GRAPH_RX1.Location;
            Point point2 = new Point(point.X, -100);
            CK_PER_GRAPH_RX1.Location = point2;
        }

        /// <summary>
        /// The RX2 checkbox follows the same Y 3 and Y -100 pattern as the RX1 one.
        /// </summary>
        private void show_ck_per_graph_rx2()
        {
            Point point = this.CK_PER_GRAPH_RX2.Location;
            Point point2 = new Point(point.X, 3);
            this.CK_PER_GRAPH_RX2.Location = point2;
        }
        private void hide_ck_per_graph_rx2()
        {
            Point point = this.CK_PER_GRAPH_RX2.Location;
            Point point2 = new Point(point.X, -100);
            this.CK_PER_GRAPH_RX2.Location = point2;
        }
    }
}
