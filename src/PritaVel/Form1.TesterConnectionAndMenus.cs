/*
 * Form1 is a partial class, and these methods drive the tester's connection state, menus and saved
 * settings from its Windows Forms controls. Connection changes go through the stat_con/stat_uncon
 * pair, which set the shared connected flags, the status button and the enabled state of the
 * project and DUT commands. The backup_* methods copy control values into the perf and nst stores,
 * and the tester is queried through rmt for receiver gain. The gui_* and menu-bar helpers lock the
 * interface while a run is in progress. Tab changes are routed through main_menu_tab_sel.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Switches the performance panel between two layouts: one with the clock-test selector
        /// rows shown, one without. Class B, Class C and gateway DUTs always get the compact
        /// layout, whatever en_clk says. Each branch sets the group height, the title panel's Y
        /// position and PERF_TEST_ITEM_BOX_POS_Y together, so the three always match one layout.
        /// For example, with the clock rows shown the values are 93, 150 and 32.
        /// </summary>
        private void enable_edt_clk_test(bool en_clk = false)
        {
            if (GetText(LB_CFG_CLASS).Contains("Class B") ||
                GetText(LB_CFG_CLASS).Contains("Class C") ||
                LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                en_clk = false;
            }

            if (en_clk)
            {
                GRB_PERF_ITEM_TOP.Size = new Size(GRB_PERF_ITEM_TOP.Size.Width, 93);
                dorribex.Dlg_Location(PN_PERF_ITEM_TITLE, new Point(PN_PERF_ITEM_TITLE.Location.X, 150));
                PN_PERF_CLK_IMM_SEL.Visible = true;
                PN_PERF_CLK_IMM.Visible = true;
                PERF_TEST_ITEM_BOX_POS_Y = 32;
            }
            else
            {
                GRB_PERF_ITEM_TOP.Size = new Size(GRB_PERF_ITEM_TOP.Size.Width, 74);
                dorribex.Dlg_Location(PN_PERF_ITEM_TITLE, new Point(PN_PERF_ITEM_TITLE.Location.X, 132));
                PN_PERF_CLK_IMM_SEL.Visible = false;
                PN_PERF_CLK_IMM.Visible = false;
                PERF_TEST_ITEM_BOX_POS_Y = 12;
            }
        }

        /// <summary>
        /// Click handler for the items that listup_manual creates, matched by their exact text. The
        /// two manual entries open a web page and return at once. The two release-note entries map
        /// to fixed PDF names. Any other text is used directly as the file name.
        /// </summary>
        private void openManualDoc(object sender, EventArgs e)
        {
            ToolStripItem ClickedItem = (ToolStripMenuItem)sender;

            string fName = "";
            if (ClickedItem.Text.Equals("DORRIBEX502x Application Program Manual"))
            {
                Process.Start("https://www.downloads.example/down/01.php?download_type=2");
                return;
            }
            else if (ClickedItem.Text.Equals("DORRIBEX502x Tester User Manual"))
            {
                Process.Start("https://www.downloads.example/down/01.php?download_type=2");
                return;
            }
            else if (ClickedItem.Text.Equals("PC APP Release Note"))
            {
                fName = "DORRIBEX502x PC APP Release Note.pdf";
            }
            else if (ClickedItem.Text.Equals("Firmware Release Note"))
            {
                fName = "DORRIBEX502x Firmware Release Note.pdf";
            }
            else
            {
                fName = ClickedItem.Text;
            }
            
            // The path is relative, so it resolves against the process's current working
            // directory, not the executable's folder. A missing file and a launch that throws each
            // show their own message box naming the file.
            FileInfo exist_file = new FileInfo(".\\Manual\\" + fName);
            if (exist_file.Exists == true)
            {
                try
                {
                    Process.Start(".\\Manual\\" + fName);
                }
                catch
                {
                    MessageBox.Show("Cannot open file\n" + fName);
                }
            }
            else
            {
                MessageBox.Show("Cannot find file\n" + fName);
            }
        }

        /// <summary>
        /// Clears the submenu first so repeated calls don't stack duplicate entries. Then it adds
        /// four items wired to openManualDoc. Their texts must stay identical to the strings
        /// openManualDoc compares against, or a click falls through to the file-name branch.
        /// </summary>
        private void listup_manual()
        {
            manualStripMenuItem.DropDownItems.Clear();
            for (int i = 0; i < 4; i++)
            {
                ToolStripMenuItem tb = new ToolStripMenuItem();
                tb.Click += new EventHandler(openManualDoc);
                if (i == 0)
                {
                    tb.Text = "DORRIBEX502x Application Program Manual";
                }

                if (i == 1)
                {
                    tb.Text = "DORRIBEX502x Tester User Manual";
                }

                if (i == 2)
                {
                    tb.Text = "PC APP Release Note";
                }

                if (i == 3)
                {
                    tb.Text = "Firmware Release Note";
                }
                manualStripMenuItem.DropDownItems.Add(tb);
            }
        }

        /// <summary>
        /// Empties the license submenu and resets the first NUM_LIC license flags to false.
        /// Lora_lic_val must therefore hold at least NUM_LIC entries.
        /// </summary>
        private void clear_lic()
        {
            LicensetoolStripMenuItem.DropDownItems.Clear();
            for (int i = 0; i < NUM_LIC; i++)
            {
                dorribex.Lora_lic_val[i] = false;
            }
        }

        /// <summary>
        /// Puts the interface into the disconnected state. It resets the shared connection flags,
        /// drops license state and sets the button text to "CONNECT". The status label names the IP
        /// address in LAN mode or the COM port otherwise. The serial port is closed only if it is
        /// open, and commands that need a tester are disabled.
        /// </summary>
        private void system_setup_dorribex5020_stat_uncon()
        {
            dorribex.gRWC5020_IsConnected = 0;
            clear_lic();
            SetText(BT_CON_STATUS_TXT, "CONNECT");
            BT_CON_STATUS_TXT.BackColor = Color.Honeydew;
            dorribex.gLanOpen = false;
            dorribex.gConnectStat = dorribex.UNCONNECTED;
            LB_SERIAL.Text = (CK_CTRL_DORRIBEX_VIA_LAN.Checked == true) ? dorribex.gIpAddr + ":Not Connected" : CB_DORRIBEX_COMP.Text + ":Not Connected";
            if (serialPort_dorribex.IsOpen)
            {
                serialPort_dorribex.Close();
            }
            dorribex.Dlg_Enable(BT_NEW_DUT, false);
            newProjectToolStripMenuItem1.Enabled = false;
            newDUTToolStripMenuItem1.Enabled = false;
            set_ctrl_rwc_comp_panel_enable();
        }

        /// <summary>
        /// Mirror of the disconnected setup. It does not open any port itself; it only records that
        /// a connection exists and re-enables the project and DUT commands.
        /// </summary>
        private void system_setup_dorribex5020_stat_con()
        {
            dorribex.gRWC5020_IsConnected = 1;
            SetText(BT_CON_STATUS_TXT, "CONNECTED");
            dorribex.gLanOpen = true;
            BT_CON_STATUS_TXT.ForeColor = Color.Black;
            BT_CON_STATUS_TXT.BackColor = Color.Lavender;
            dorribex.gConnectStat = dorribex.CONNECTED;
            if (CK_CTRL_DORRIBEX_VIA_LAN.Checked == true)
            {
                // In LAN mode the control panel is shown only while neither scan button reads
                // "STOP", so it stays hidden during a port or IP scan.
                dorribex.Dlg_Visible(PN_DORRIBEX5020A_CONTROL, (GetText(BT_SCAN_DORRIBEX_COMP).Contains("STOP") || GetText(BT_SCAN_IP).Contains("STOP")) ? false : true);
            }

            dorribex.Dlg_Enable(BT_NEW_DUT, true);
            newProjectToolStripMenuItem1.Enabled = true;
            newDUTToolStripMenuItem1.Enabled = true;
        }

        /// <summary>
        /// Fills the six gateway-time controls. By default it uses UTC; timetype 1 uses local time
        /// instead, even though the variable keeps the name now_utc.
        /// </summary>
        private void get_cur_time_info(int timetype = 0)
        {
            DateTime now_utc = DateTime.UtcNow;

            if (timetype == 1)
            {
                now_utc = DateTime.Now;
            }

            dorribex.Dlg_SetNumVal(NUM_GW_YEAR, (decimal)now_utc.Year);
            dorribex.Dlg_SetNumVal(NUM_GW_MONTH, (decimal)now_utc.Month);
            dorribex.Dlg_SetNumVal(NUM_GW_DAY, (decimal)now_utc.Day);
            dorribex.Dlg_SetNumVal(NUM_GW_HOUR, (decimal)now_utc.Hour);
            dorribex.Dlg_SetNumVal(NUM_GW_MIN, (decimal)now_utc.Minute);
            dorribex.Dlg_SetNumVal(NUM_GW_SEC, (decimal)now_utc.Second);
        }


        private void set_rx_gain_warn_win_invisible()
        {
            // Hides the warning panel by moving it outside the form (100 px past the right edge
            // and 500 px above the top) rather than toggling Visible.
            dorribex.Dlg_Location(PN_RX_GAIN_WARNIG_BODY, new Point(this.Size.Width + 100, -500));
        }


        /// <summary>
        /// These three setters swallow any exception from the assignment and return, so a failed
        /// image change leaves the previous image and raises no error.
        /// </summary>
        private void change_pn_img_to(Panel Pn, Image IMG)
        {
            try
            {
                Pn.BackgroundImage = IMG;
            }
            catch
            {
                return;
            }
        }

        private void system_change_pb_img_to(PictureBox Pb, Image IMG)
        {
            try
            {
                Pb.Image = IMG;
            }
            catch
            {
                return;
            }
        }

        private void system_change_bt_img_to(Button BT, Image IMG)
        {
            try
            {
                appCtrl.OnUi(BT, () => BT.Image = IMG);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Builds the remote-command list from the two-column command table, at most 1000 rows. A
        /// row with a parameter becomes, for example, "X [PARAM]\tPARAM=1" for command "X" and
        /// parameter "1". Every row up to the sentinel needs non-null strings, because Length is
        /// read on the parameter. The loop stops at the first command containing "dummy"; that row
        /// is still added to cmdlst but is not passed to myAddText.
        /// </summary>
        private void init_rmt_cmd_rtb()
        {
            string cmdlst = "";
            for (int i = 0; i < 1000; i++)
            {
                string str_cmd = dorribex.RWC5020_RMT_CMD_FOR_PC[i, 0];
                string str_param = dorribex.RWC5020_RMT_CMD_FOR_PC[i, 1];
                if (str_param.Length > 0)
                {
                    str_cmd = str_cmd + " [PARAM]\t" + "PARAM=" + str_param;
                }

                cmdlst = cmdlst + str_cmd + "\n";
                if (str_cmd.Contains("dummy") == true)
                {
                    break;
                }

                myAddText(RTB_RMT_CMD_LIST, RMT_CMD_LST_TEXT, str_cmd + "\n");
            }
            // ReadOnly is lifted so the full text can be assigned, then restored, which leaves the
            // box read-only with cmdlst as its whole content.
            RTB_RMT_CMD_LIST.ReadOnly = false;
            RTB_RMT_CMD_LIST.Enabled = true;
            RTB_RMT_CMD_LIST.Text = cmdlst;
            RTB_RMT_CMD_LIST.ReadOnly = true;
            RTB_RMT_CMD_LIST.BringToFront();
        }

        /// <summary>
        /// Snapshots the protocol controls into perf's fields. Combo values are stored as selected
        /// indexes and numeric controls as decimals.
        /// </summary>
        private void backupProtParams()
        {
            perf.gProtRfFreqOff = NUM_RF_FREQ_OFFSET.Value;
            perf.gProtOtaaAbp = CB_OTAA_ABP.SelectedIndex;
            perf.gProtRfTimeOff = NUM_RF_TIME_OFFSET.Value;
            perf.gProtRfSysclkOff = NUM_RF_SYSCLK_OFFSET.Value;
            perf.gProtEuiYes = CK_EUI_YES.Checked;
            perf.gProtOp = CB_OPERATOR.SelectedIndex;
            perf.gProtGwYear = NUM_GW_YEAR.Value;
            perf.gProtAdrOnOff = CB_PROT_ADR_ONOFF.SelectedIndex;
            perf.gProtGwMonth = NUM_GW_MONTH.Value;
            perf.gProtMacRspSlot = CB_PROT_MAC_RSP_SLOT.SelectedIndex;
            perf.gProtGwDay = NUM_GW_DAY.Value;
            perf.gProtMacRspFld = CB_PROT_MAC_RSP_FLD.SelectedIndex;
            perf.gProtMacCR = CB_PROT_MAC_CR.SelectedIndex;
            perf.gProtDlSlot = CB_PROT_DL_SLOT.SelectedIndex;
            perf.gProtGwHour = NUM_GW_HOUR.Value;
            perf.gProtGwMin = NUM_GW_MIN.Value;
            perf.gProtBeaconPingPeri = NUM_PROT_BEACON_PING_PERI.Value;
            perf.gProtGwSec = NUM_GW_SEC.Value;
            perf.gProtBeaconLat = NUM_PROT_BEACON_LAT.Value;
            perf.gProtNetId = NUM_PROT_NET_ID.Value;
            perf.gProtBeaconLon = NUM_PROT_BEACON_LON.Value;
            perf.gProtRx1DrOfs = NUM_PROT_RX1_DR_OFS.Value;
            perf.gProtBeaconTo = NUM_PROT_BEACON_TOFFSET.Value;
            perf.gProtRxDly = NUM_PROT_RX_DLY.Value;
            perf.gProtPingTo = NUM_PROT_PING_TOFFSET.Value;
            perf.gProtClassbPeriodicDl = CB_CLB_PERIOD_DOWN.SelectedIndex;
            perf.gProtLinkMargin = NUM_LINK_MARGIN.Value;
            perf.gProtGwUlInterval = NUM_GWT_UL_INTEVAL.Value;
            perf.gProtClaaMode = CB_CLAA_MODE.SelectedIndex;
            perf.gProtGwCnt = NUM_GATEWAY_CNT.Value;
            perf.gProtChGroup = CB_RF_CHGRP.SelectedIndex;
            perf.gProtMacRspBat = NUM_PROT_MAC_RSP_BAT.Value;
            perf.gProtNwType = CB_PROT_NW_TYPE.SelectedIndex;
            perf.gProtRfChMask0 = NUM_RF_CH_MASK_0.Value;
            perf.gProtRfChMask1 = NUM_RF_CH_MASK_1.Value;
            // Automatic receiver gain is always stored as off (0), regardless of any control.
            perf.gProtRfRxGainAuto = 0;
            perf.gProtRfTxPow = NUM_RF_TX_POW.Value;
            perf.gProtRfChMask2 = NUM_RF_CH_MASK_2.Value;
            perf.gProtRfPathloss = NUM_RF_PATHLOSS.Value;
            perf.gProtRfChMask3 = NUM_RF_CH_MASK_3.Value;
            perf.gProtRfRxinitGIdx = CB_RX_INIT_GAIN.SelectedIndex;
            perf.gProtRfChMask4 = NUM_RF_CH_MASK_4.Value;
            perf.gProtGwUlDr = CB_PROT_GWT_UL_DR.SelectedIndex;
            perf.gProtGwUlPeriod = CB_GWT_UL_PERIODIC.SelectedIndex;
            perf.gProtGwUlFport = NUM_GWT_UL_FPORT.Value;
            perf.gProtGwUlPlSize = NUM_GWT_UL_PL_SIZE.Value;
            perf.gProtRx2Dr = CB_PROT_RX2_DR.SelectedIndex;
            // An empty combo reports index -1. Skipping it keeps the previously stored gCfgRx2Dr.
            if (CB_CFG_RX2_DR.Items.Count > 0)
            {
                perf.gCfgRx2Dr = CB_CFG_RX2_DR.SelectedIndex;
            }

            perf.gCfgUlDwell = CB_UL_DWELL_T.SelectedIndex;
            perf.gCfgDlDwell = CB_DL_DWELL_T.SelectedIndex;
            perf.gProtBeaconFreq = NUM_PROT_BEACON_FREQ.Value;
            perf.gProtPingFreq = NUM_CFG_PING_FREQ.Value;
            perf.gProtAsChMode = CB_AS_CH_MODE.SelectedIndex;
            perf.gProtCnChPlan = CB_CN_CH_PLAN.SelectedIndex;
        }

        private void init_eth_addr()
        {
            dorribex.gIpAddr = TB_IPADR.Text;
        }


        /// <summary>
        /// Empty input returns false without running the regex; otherwise the result is exactly
        /// whether the pattern matches.
        /// </summary>
        private bool validate_ip(string IPADDR)
        {
            bool rftn = false;

            const string pattern = @"([1-9]|[1-9,0-9]|1[0-9,0-9]|2[0-4,0-9]|25[0-5])(.([0-9]|[1-9,0-9]|1[0-9,0-9]|2[0-4,0-9]|25[0-5])){3}$";

            Regex r = new Regex(pattern);

            if (IPADDR == "")
            {
                rftn = false;
            }
            else
            {
                rftn = r.IsMatch(IPADDR);
            }
            return rftn;
        }


        /// <summary>
        /// All four endpoints get the same address and LAN_PORT. Since each parses the same text, a
        /// bad address throws on the first parse, and the catch returns with every endpoint left as
        /// it was.
        /// </summary>
        private void set_dorribex_ip_port()
        {
            try
            {
                rmt.DestAddress1 = System.Net.IPAddress.Parse(TB_IPADR.Text);
                rmt.RemoteIpEndPoint1 = new System.Net.IPEndPoint(rmt.DestAddress1, rmt.LAN_PORT);

                rmt.DestAddress2 = System.Net.IPAddress.Parse(TB_IPADR.Text);
                rmt.RemoteIpEndPoint2 = new System.Net.IPEndPoint(rmt.DestAddress2, rmt.LAN_PORT);

                rmt.DestAddress3 = System.Net.IPAddress.Parse(TB_IPADR.Text);
                rmt.RemoteIpEndPoint3 = new System.Net.IPEndPoint(rmt.DestAddress3, rmt.LAN_PORT);

                rmt.DestAddress4 = System.Net.IPAddress.Parse(TB_IPADR.Text);
                rmt.RemoteIpEndPoint4 = new System.Net.IPEndPoint(rmt.DestAddress4, rmt.LAN_PORT);
            }
            catch
            {
                return;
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

            TB_IPADR.Text = NUM_IPA_1.Text + "." + NUM_IPA_2.Text + "." + NUM_IPA_3.Text + "." + NUM_IPA_4.Text;

            init_eth_addr();
            LB_CON_STAT_TEXT.Text = "LAN:" + TB_IPADR.Text;
            set_dorribex_ip_port();
            LB_SCAN_IP_FRONT.Text = NUM_IPA_1.Value.ToString() + "." + NUM_IPA_2.Value.ToString() + "." + NUM_IPA_3.Value.ToString() + ".";
        }

        /// <summary>
        /// Refills the grid with 17 rows taken from CW_INF_COND_DFT rows 16 to 32, both columns at
        /// one decimal. Clearing first keeps rows from accumulating. The count control is then set
        /// to match the 17 rows.
        /// </summary>
        private void init_cw_inf_freq_spec()
        {
            string dbl_value = "";
            string freq_txt = "";
            int nst_cond_dft_mex = 17;
            if (DGRID_CW_FREQ.RowCount > 0)
            {
                DGRID_CW_FREQ.Rows.Clear();
            }


            for (int i = 0; i < nst_cond_dft_mex; i++)
            {
                // ToString("F1") uses the current culture's decimal separator. Replacing gSepChar
                // makes the text use a dot, so 1.5 shown as "1,5" under a comma culture becomes
                // "1.5".
                dbl_value = perf.CW_INF_COND_DFT[16 + i, 0].ToString("F1").Replace(gSepChar, ".");
                freq_txt = perf.CW_INF_COND_DFT[16 + i, 1].ToString("F1").Replace(gSepChar, ".");

                DGRID_CW_FREQ.Rows.Add(dbl_value, freq_txt);
            }

            NUM_CW_INF_FREQ_NUMBER.Value = 17;
        }

        private void disp_rx_agc_stat()
        {
            // Shows "AGC <agc> [<gain>]", built from the AGC combo text and the initial-gain combo
            // text.
            SetText(TB_AGC_STAT, "AGC " + GetText(CB_RX_AGC) + " [" + GetText(CB_NST_INIT_RX_G) + "]");
        }

        private void set_rx_gain_warn_win_visible()
        {
            if (dorribex.selected_main_menu != dorribex.MAIN_MENU_CERT)
            {
                PN_RX_GAIN_WARNIG_BODY.BringToFront();
                // Centres the panel on the form; for example, a 1200×800 form and a 400×200 panel
                // give (400, 300). In the certification menu the panel is left wherever it is.
                PN_RX_GAIN_WARNIG_BODY.Location = new Point(Size.Width / 2 - PN_RX_GAIN_WARNIG_BODY.Size.Width / 2, Size.Height / 2 - PN_RX_GAIN_WARNIG_BODY.Size.Height / 2);
            }
        }

        private void set_cur_rx_gain_stat()
        {
            SetText(LB_RX_AGC_STAT, "Current Status : RX GAIN [" + GetText(CB_RX_INIT_GAIN) + "]");
            disp_rx_agc_stat();
        }
        /// <summary>
        /// Reads the receiver gain from the tester over socket 1 and mirrors it into three gain
        /// combos and the status labels, then shows or hides the warning panel. Models whose label
        /// contains "5021P" skip the whole exchange.
        /// </summary>
        private void get_rx_gain_stat()
        {
            if (GetText(LB_DORRIBEX5020x).Contains("5021P"))
            {
                return;
            }
            string tmpstr = "";
            int setdata = 0;
            tmpstr = rmt.query_remote_cmd(rmt.rwcSock1, "READ:RF:RX_GAIN?");
            // CR and LF are stripped so the keyword tests see only the reply text.
            tmpstr = tmpstr.Replace("\r", "").Replace("\n", "");
            if (GetText(LB_DORRIBEX5020x).Contains("5020A"))
            {
                // Index mapping: HIGH gives 0 and MEDIUM gives 1. This model has no index 3, so
                // every other reply becomes 2.
                setdata = (tmpstr.Contains("HIGH")) ? 0 : ((tmpstr.Contains("MEDIUM")) ? 1 : 2);
            }
            else
            {
                // Here LOWER maps to 3 and any other unmatched reply to 2. HIGH and MEDIUM are
                // tested first, so a reply containing both HIGH and LOWER still gives 0.
                setdata = (tmpstr.Contains("HIGH")) ? 0 : ((tmpstr.Contains("MEDIUM")) ? 1 : (tmpstr.Contains("LOWER")) ? 3 : 2);
            }

            set_cb_sel(CB_RX_INIT_GAIN, setdata);
            set_cb_sel(CB_NST_INIT_RX_G, setdata);
            set_cb_sel(CB_NRT_INIT_RX_G, setdata);

            // The labels are updated only after the combos, because they read the combos' current
            // text.
            set_cur_rx_gain_stat();

            // Second query: any reply containing "ON" shows the warning panel; anything else moves
            // it off-screen.
            tmpstr = rmt.query_remote_cmd(rmt.rwcSock1, "READ:RF:RX_GAIN_WARNING?");
            if (tmpstr.Contains("ON"))
            {
                set_rx_gain_warn_win_visible();
            }
            else
            {
                set_rx_gain_warn_win_invisible();
            }
        }

        /// <summary>
        /// Copies the shared signal controls into the manufacturing settings. The same AGC index is
        /// also written to gNst_Sa_Rx_AGC, so calling this overwrites the SA copy of that value.
        /// </summary>
        private void backup_mfg_params()
        {
            nst.gMfg_tx_pow = (double)NUM_MFG_TX_POW.Value;
            nst.gMfg_freq = (double)NUM_MFG_FREQ.Value;
            nst.gMfg_ploss = (double)NUM_MFG_PATHLOSS.Value;
            nst.gMfg_sig_mode = CB_MFG_SIG_MODE.SelectedIndex;
            nst.gMfg_network = CB_MFG_NETWORT.SelectedIndex;
            nst.gMfg_sf = CB_MFG_SF.SelectedIndex;
            nst.gMfg_bw = CB_MFG_BW.SelectedIndex;
            nst.gMfg_cr = CB_NST_CR.SelectedIndex;
            nst.gMfg_crc = CB_NST_CRC.SelectedIndex;
            nst.gMfg_tx_pol = CB_NST_TX_POL.SelectedIndex;
            nst.gMfg_rx_pol = CB_NST_RX_POL.SelectedIndex;
            nst.gMfg_tout = (double)NUM_MFG_TIME_OUT.Value;
            nst.gMfg_fsk_fm_dev = (int)NUM_NST_FSK_FM_DEV.Value;
            nst.gMfg_fsk_dr = (int)NUM_NST_FSK_DATARATE.Value;
            nst.gMfg_fsk_swd_sz = (int)NUM_NST_FSK_SWORD_SIZE.Value;
            nst.gMfg_pre_sz = (int)NUM_MFG_PRE_SIZE.Value;
            nst.gMfg_tx_intv = (double)NUM_MFG_TX_INTV.Value;
            nst.gMfg_pkt_num = (int)NUM_MFG_PACKETS_NUM.Value;
            nst.gMfg_pl_sz = (int)NUM_MFG_PL_SIZE.Value;
            nst.gMfg_per_cri = (double)NUM_MFG_PER_CRI.Value;
            nst.gMfg_pow_ucri = (double)NUM_MFG_POW_UCRI.Value;
            nst.gMfg_pow_dcri = (double)NUM_MFG_POW_DCRI.Value;
            nst.gMfg_to = (int)NUM_MFG_TO.Value;
            nst.NST_MFG_FSK_SWORD = TB_NST_FSK_SWORD.Text;
            nst.NST_MFG_PL = TB_MFG_PAYLOAD.Text;
            nst.gMfg_rx_gain_warn_to = (int)NUM_NST_RX_GAIN_WARN_TO.Value;
            nst.gMfg_Rx_AGC = CB_RX_AGC.SelectedIndex;
            nst.gNst_Sa_Rx_AGC = CB_RX_AGC.SelectedIndex;
        }

        /// <summary>
        /// Stores the same shared controls as backup_mfg_params, but into the SG set. Which backup
        /// method is called decides which mode keeps the values currently on screen.
        /// </summary>
        private void backup_sg_params()
        {
            myDebug_msg("saving SG to mem");
            nst.gNst_Sg_tx_pow = (double)NUM_MFG_TX_POW.Value;
            nst.gNst_Sg_freq = (double)NUM_MFG_FREQ.Value;
            nst.gNst_Sg_ploss = (double)NUM_MFG_PATHLOSS.Value;
            nst.gNst_Sg_sig_mode = CB_MFG_SIG_MODE.SelectedIndex;
            nst.gNst_Sg_network = CB_MFG_NETWORT.SelectedIndex;
            nst.gNst_Sg_sf = CB_MFG_SF.SelectedIndex;
            nst.gNst_Sg_bw = CB_MFG_BW.SelectedIndex;
            nst.gNst_Sg_cr = CB_NST_CR.SelectedIndex;
            nst.gNst_Sg_crc = CB_NST_CRC.SelectedIndex;
            nst.gNst_Sg_tx_pol = CB_NST_TX_POL.SelectedIndex;
            nst.gNst_Sg_rx_pol = CB_NST_RX_POL.SelectedIndex;
            nst.gNst_Sg_tout = (double)NUM_MFG_TIME_OUT.Value;
            nst.gNst_Sg_fsk_fm_dev = (int)NUM_NST_FSK_FM_DEV.Value;
            nst.gNst_Sg_fsk_dr = (int)NUM_NST_FSK_DATARATE.Value;
            nst.gNst_Sg_fsk_swd_sz = (int)NUM_NST_FSK_SWORD_SIZE.Value;
            nst.gNst_Sg_pre_sz = (int)NUM_MFG_PRE_SIZE.Value;
            nst.gNst_Sg_tx_intv = (double)NUM_MFG_TX_INTV.Value;
            nst.gNst_Sg_pkt_num = (int)NUM_MFG_PACKETS_NUM.Value;
            nst.gNst_Sg_pl_sz = (int)NUM_MFG_PL_SIZE.Value;
            nst.NST_SG_FSK_SWORD = TB_NST_FSK_SWORD.Text;
            nst.NST_SG_PL = TB_MFG_PAYLOAD.Text;
            nst.gNst_Sg_Rx_AGC = CB_RX_AGC.SelectedIndex;
            nst.gNst_Sg_implicit_hd = CB_NST_IMPLICIT_HD.SelectedIndex;
            nst.gNst_Sg_implicit_hd_cr = CB_NST_IMPLICIT_HD_CR.SelectedIndex;
            nst.gNst_Sg_implicit_hd_crc = CB_NST_IMPLICIT_HD_CRC.SelectedIndex;
            nst.gNst_Sg_implicit_hd_sz = (int)NUM_NST_IMPLICIT_HD_SZ.Value;
        }

        /// <summary>
        /// Same as the SG backup, but into the SA set, with its own preamble size and frame-count
        /// averaging fields. The FSK data rate is kept here as a double rather than an int.
        /// </summary>
        private void backup_sa_params()
        {
            myDebug_msg("saving SA to mem");
            nst.gNst_Sa_tx_pow = (double)NUM_MFG_TX_POW.Value;
            nst.gNst_Sa_freq = (double)NUM_MFG_FREQ.Value;
            nst.gNst_Sa_ploss = (double)NUM_MFG_PATHLOSS.Value;
            nst.gNst_Sa_sig_mode = CB_MFG_SIG_MODE.SelectedIndex;
            nst.gNst_Sa_network = CB_MFG_NETWORT.SelectedIndex;
            nst.gNst_Sa_sf = CB_MFG_SF.SelectedIndex;
            nst.gNst_Sa_bw = CB_MFG_BW.SelectedIndex;
            nst.gNst_Sa_cr = CB_NST_CR.SelectedIndex;
            nst.gNst_Sa_crc = CB_NST_CRC.SelectedIndex;
            nst.gNst_Sa_tx_pol = CB_NST_TX_POL.SelectedIndex;
            nst.gNst_Sa_rx_pol = CB_NST_RX_POL.SelectedIndex;
            nst.gNst_Sa_tout = (double)NUM_MFG_TIME_OUT.Value;
            nst.gNst_Sa_fsk_fm_dev = (int)NUM_NST_FSK_FM_DEV.Value;
            nst.gNst_Sa_fsk_dr = (double)NUM_NST_FSK_DATARATE.Value;
            nst.gNst_Sa_fsk_swd_sz = (int)NUM_NST_FSK_SWORD_SIZE.Value;
            nst.gNst_Sa_pre_sz = (int)NUM_MFG_PRE_SIZE.Value;
            nst.gNst_Sa_tx_intv = (double)NUM_MFG_TX_INTV.Value;
            nst.gNst_Sa_pkt_num = (int)NUM_MFG_PACKETS_NUM.Value;
            nst.gNst_Sa_pl_sz = (int)NUM_MFG_PL_SIZE.Value;
            nst.gNst_Sa_pre_size = (int)NUM_NST_SA_PRE_SIZE.Value;
            nst.gNst_Sa_Rx_AGC = CB_RX_AGC.SelectedIndex;
            nst.gNst_Sa_fcnt_avg_n = (int)NUM_NST_SA_FCNT_AVG.Value;
            nst.gNst_Sa_implicit_hd = CB_NST_IMPLICIT_HD.SelectedIndex;
            nst.gNst_Sa_implicit_hd_cr = CB_NST_IMPLICIT_HD_CR.SelectedIndex;
            nst.gNst_Sa_implicit_hd_crc = CB_NST_IMPLICIT_HD_CRC.SelectedIndex;
            nst.gNst_Sa_implicit_hd_sz = (int)NUM_NST_IMPLICIT_HD_SZ.Value;
        }

        /// <summary>
        /// Handles a main-tab change only while gAtest_flag is 0; otherwise the call does nothing.
        /// gChangingMainMenuFlag is 1 for the duration of the switch and is reset to 0 before the
        /// per-item status checks run. Remote view is stopped by unchecking CK_RMON_EN when its
        /// button reads "Stop". A link-stop command goes out only when both the connected flag and
        /// the button text say connected.
        /// </summary>
        private void main_menu_tab_sel()
        {
            if (dorribex.gAtest_flag == 0)
            {
                dorribex.gChangingMainMenuFlag = 1;
                close_my_popup();
                if (BT_REMOTE_VIEW.Text.Contains("Stop")) { CK_RMON_EN.Checked = false; }
                set_main_button_color(); set_log_viewer();
                if (dorribex.gRWC5020_IsConnected == 1)
                {
                    if (BT_CON_STATUS_TXT.Text.Contains("CONNECTED"))
                    {
                        send_link_stop_cmd();
                    }
                }

                // A tab not in this chain leaves selected_main_menu unchanged.
                if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                {
                    dorribex.selected_main_menu = dorribex.MAIN_MENU_CERT;
                    set_cert_menu_ato_sub();
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    dorribex.selected_main_menu = dorribex.MAIN_MENU_PERF;
                    set_perf_menu_ato_sub();
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                {
                    dorribex.selected_main_menu = dorribex.MAIN_MENU_LINK;
                    set_link_menu_ato_sub();
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                {
                    dorribex.selected_main_menu = dorribex.MAIN_MENU_UTIL;
                    set_util_menu_ato_sub();
                }

                set_config_display_status_bar();
                // The text zoom is reset to 1 on every tab change.
                NUM_TEXT_ZOOM.Value = 1;
                remov_wait_win();
                dorribex.gChangingMainMenuFlag = 0;
                myDebug_msg("main_menu_tab_sel() finished");

                check_perf_per_rx1_ck_status();
                check_perf_per_rx2_ck_status();
                check_perf_txpow_ck_status();
            }
        }

        /// <summary>
        /// Full lock used during runs: all main and utility menus, the menu bar, the DUT and report
        /// controls, and the connection controls are disabled. enabled_menu_bar restores only the
        /// menu bar.
        /// </summary>
        private void gui_disable_menu_common()
        {
            gui_disable_all_main_menu();
            gui_disable_all_util_menu();
            disabled_menu_bar();
            dorribex.Dlg_Enable(CB_DUT_LIST, false);
            dorribex.Dlg_Enable(BT_NEW_DUT, false);
            dorribex.Dlg_Enable(BT_CREATE_REPORT, false);
            dorribex.Dlg_Enable(BT_OPEN_REPORT, false);
            dorribex.Dlg_Enable(PN_CONNECT_SETUP, false);
            dorribex.Dlg_Enable(BT_CON_STATUS_TXT, false);
            dorribex.Dlg_Enable(GRB_DORRIBEX_CON, false);
        }

        private void disabled_menu_bar()
        {
            dorribex.Dlg_MenuEn(projectToolStripMenuItem, false);
            dorribex.Dlg_MenuEn(setupToolStripMenuItem, false);
            dorribex.Dlg_MenuEn(utilityToolStripMenuItem, false);
            dorribex.Dlg_MenuEn(hepToolStripMenuItem, false);
        }

        private void enabled_menu_bar()
        {
            dorribex.Dlg_MenuEn(projectToolStripMenuItem, true);
            dorribex.Dlg_MenuEn(setupToolStripMenuItem, true);
            dorribex.Dlg_MenuEn(utilityToolStripMenuItem, true);
            dorribex.Dlg_MenuEn(hepToolStripMenuItem, true);
        }

        /// <summary>
        /// Same as gui_disable_menu_common except the utility menu is left as it is. The menu bar
        /// is disabled last here instead of in the middle, which does not change the end state.
        /// </summary>
        private void gui_disable_buttons_4_run_logging()
        {
            gui_disable_all_main_menu();
            dorribex.Dlg_Enable(CB_DUT_LIST, false);
            dorribex.Dlg_Enable(BT_NEW_DUT, false);
            dorribex.Dlg_Enable(BT_CREATE_REPORT, false);
            dorribex.Dlg_Enable(BT_OPEN_REPORT, false);
            dorribex.Dlg_Enable(PN_CONNECT_SETUP, false);
            dorribex.Dlg_Enable(BT_CON_STATUS_TXT, false);
            dorribex.Dlg_Enable(GRB_DORRIBEX_CON, false);
            disabled_menu_bar();
        }

        private void gui_set_cert_run_btns_true()
        {
            set_cert_tab_en_disen();
        }

        /// <summary>
        /// Enables or disables the six regional certification parameter groups as a set; the two
        /// methods touch exactly the same groups, so calls can be paired safely.
        /// </summary>
        private void cert_enable_param_grp()
        {
            dorribex.Dlg_Enable(GRB_EU_CERTI_PARAMS, true);
            dorribex.Dlg_Enable(GRB_US_CERTI_PARAMS, true);
            dorribex.Dlg_Enable(GRB_AS_CERTI_PARAMS, true);
            dorribex.Dlg_Enable(GRB_KR_CERTI_PARAMS, true);
            dorribex.Dlg_Enable(GRB_IN_CERTI_PARAMS, true);
            dorribex.Dlg_Enable(GRB_SKT_CERTI_PARAMS, true);

        }
        private void cert_disable_param_grp()
        {
            dorribex.Dlg_Enable(GRB_EU_CERTI_PARAMS, false);
            dorribex.Dlg_Enable(GRB_US_CERTI_PARAMS, false);
            dorribex.Dlg_Enable(GRB_AS_CERTI_PARAMS, false);
            dorribex.Dlg_Enable(GRB_KR_CERTI_PARAMS, false);
            dorribex.Dlg_Enable(GRB_IN_CERTI_PARAMS, false);
            dorribex.Dlg_Enable(GRB_SKT_CERTI_PARAMS, false);
        }
    }
}
