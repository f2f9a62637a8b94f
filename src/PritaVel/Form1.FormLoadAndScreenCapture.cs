/*
 * Sets up the main window of the instrument tool and handles its screen, capture, DUT-list and
 * parameter actions. The load routine sets network placeholders, version labels, panel visibility
 * and per-region verification frequencies, then calls initialize_myform. Button handlers send
 * screen-navigation commands through rmt only while the instrument is connected. The capture
 * handler pulls the 800x480 instrument screen into a bitmap under the current DUT folder, then
 * refreshes the preview and file list. The DUT list is rebuilt by scanning the project folder for
 * ini files, reopening the chosen DUT and resaving the project ini. State is shared through rwc,
 * rmt, perf, nst and PrjData, whose flags (gDisp_thread_flag, gUpdating_dut_list_flag,
 * gOpeningDutDataflag) mark work in progress.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using System.Net.Sockets;
using System.Security.Cryptography;
using System.Drawing;

using CefSharp;
using CefSharp.WinForms;
using System.Numerics;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;


namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the one-time window setup. gOpeningDutDataflag and Form_running_flag are raised and
        /// lowered around specific steps, so moving lines across those assignments changes what
        /// other code sees while startup is in progress.
        /// </summary>
        private void Form1_Load()
        {
            InitBrowser();
            // Starts with no host network interface recorded; these placeholder values remain
            // until gHostNIC_NAME and gHostNIC_IP are overwritten.
            rmt.gHostNIC_NAME   = "NIC_NONE";
            rmt.gHostNIC_IP     = "0.0.0.0";

            Size = new Size(1366, 800);

            swLaDump = null;
            // Held at 1 until initialize_myform and set_form_title_text have run below, marking
            // that DUT data is being opened during startup.
            rwc.gOpeningDutDataflag = 1;

            /* RWC502x - performance region option */

            PN_PERF_TEST_CONFIG.Location = new Point(-PN_PERF_TEST_CONFIG.Size.Width - 10, 100);
            // The performance config panel was just parked fully off the left edge at x = -(width)
            // - 10, so a 300-pixel-wide panel sits at x = -310 with 10 pixels to spare.
            change_pn_img_to(PN_FACE_IMG_INSIDE, img_5020b_face);

            try
            {
                // Socket setup uses the LAN type text from CB_LAN_TYPE; any exception is ignored
                // so the window still opens without a working connection.
                rmt.init_mySocket(CB_LAN_TYPE.Text);
            }
            catch
            {
                
            }

            // Form_running_flag stays 0 while controls are configured and becomes 1 only after
            // timer_stop_mon has been enabled.
            rwc.Form_running_flag = 0;
            // The version is formatted with four decimals and every gSepChar is replaced with a
            // dot, so 1.5 is shown as 1.5000 with a dot separator.
            LB_VERSION.Text         = "SW Version : " + rwc.gSw_version.ToString("F4").Replace(gSepChar, ".");
            LB_FACE_VERSION_SW.Text   = "SW Version : " + rwc.gSw_version.ToString("F4").Replace(gSepChar, ".");
            LB_FACE_VERSION_FW.Text   = "FW Version : ";
            LB_BEGIN_TIME.Text      = "";
            LB_FINISH_TIME.Text     = "";
            /* default options */

            TREE_CERTI_US_TC.Nodes[0].Expand();
            // Each certification tree, like the US tree above, opens its first root node; indexing
            // Nodes[0] needs every tree to hold at least one node, otherwise the load stops with
            // an ArgumentOutOfRangeException.
            TREE_CERTI_FT_TC.Nodes[0].Expand();
            TREE_CERTI_AS_TC.Nodes[0].Expand();
            TREE_CERTI_KR_TC.Nodes[0].Expand();
            TREE_CERTI_IN_TC.Nodes[0].Expand();
            TREE_CERTI_SK_TC.Nodes[0].Expand();
            TREE_CERTI_EU_TC.Nodes[0].Expand();
            TREE_CERTI_ALL_TC.Nodes[0].Expand();
            TREE_CERTI_ReTX_TC.Nodes[0].Expand();
            TREE_CERTI_SIMIL_TC.Nodes[0].Expand();
            TREE_CERTI_CLS_B_TC.Nodes[0].Expand();
            TREE_CERTI_CLS_C_TC.Nodes[0].Expand();

            set_util_sel_sub_color();

            // The stop-monitor timer is enabled before Form_running_flag is raised, so its first
            // ticks may still see the flag at 0.
            timer_stop_mon.Enabled = true;
            rwc.Form_running_flag = 1;
            RTB_SPY.Clear();
            richTextBox1.Clear();

            // initialize_myform and the title update run while gOpeningDutDataflag is still 1; it
            // is cleared right after them.
            initialize_myform();
            set_form_title_text();
            rwc.gOpeningDutDataflag = 0;

            /* RWC7024 hide/seek */
            PN_DRAW_PER.Show();
            // The RX2 frequency panel is pushed behind overlapping controls first and then made
            // visible, so it does not cover them.
            PN_PERF_ED_RX2_FREQ.SendToBack();
            PN_PERF_ED_RX2_FREQ.Visible = true;
            PN_CH_MASK_CK.Visible = true;

            PN_FUOTA_1_2_APP_PARAMS.Show();
            PN_FUOTA_2_2_RST_TIME_PARAM.Show();
            PN_FUOTA_2_3_FW_VER_PARAM.Show();
            PN_FUOTA_3_1_FRAG_PARAMS.Show();
            PN_FUOTA_5_1_MULTC_PARAMS.Show();
            PN_CW_INF_RESULT.Show();

            PN_PER_VS_FOFFSET.Show();

            PN_MFG_WINDOW.Show();
            PN_PER_VS_POW.Show();
            PN_SENS_VS_POW.Show();
            PN_SNR_VS_POW.Show();
            PN_RSSI_CH_MEAN_VS_POW.Show();
            PN_RSSI_CH_ERR_VS_POW.Show();
            BT_CLR_MON_2.Show();

            GR_PROT_MAC_RESP_DEV_STAT.Show();
            GR_PROT_MAC_RESP_JACC.Show();
            GR_PROT_PARM_CLASS_B.Show();
            GR_PROT_PARM_TIME_INFO.Show();

            GR_PROT_MAC_RESP_LINK_ANS.Show();
            GR_RF_CH_INFO.Show();

            GRB_MAC_CMD_1.Show();
            GRB_MAC_CMD_2.Show();
            GRB_MAC_CMD_3.Show();

            PN_ED_CH_GRP_ITEM.Show();

            PN_CLB_RF_PARAM.Show();
            PN_SPY_WINDOW.Show();
            PN_TIME_OFS.Show();
            PN_DRAW_TPOW_PIDX.Show();
            PN_DRAW_TPOW_CHIDX.Show();

            PN_MAC_COMMAND.Show();
            PN_PROT_BEACON_INFO.Show();
            PN_PROT_GWT_UL_DR.Show();

            PN_REGION_OP.Show();


            PN_RF_GWT_CH_MASK.Show();

            PN_TEST_PARMS_DR0.Show();
            PN_TEST_PARMS_DR1.Show();
            PN_TEST_PARMS_DR2.Show();
            PN_TEST_PARMS_DR3.Show();
            PN_TEST_PARMS_DR4.Show();

            TAB_CERTI_AS.Show();
            TAB_CERTI_EU.Show();
            TAB_CERTI_IN.Show();
            TAB_CERTI_KR.Show();
            TAB_CERTI_SKT.Show();
            TAB_LINK_LOG.Show();
            TAB_LORA_CERTI.Show();
            TAB_PERF.Show();
            TAB_UTIL.Show();
            TAB_CERTI_US.Show();
            TREE_CERTI_AS_TC.Show();
            TREE_CERTI_IN_TC.Show();
            TREE_CERTI_KR_TC.Show();
            TREE_CERTI_SK_TC.Show();
            TREE_CERTI_US_TC.Show();
            VSCR_ADV_CH_INFO.Show();
            TREE_CERTI_EU_TC.Show();

            // Each Show() followed directly by Hide() ends with the control hidden; only the last
            // call decides what the user sees.
            PN_CLB_RF_PARAM.Show();
            PN_CLB_RF_PARAM.Hide();

            GR_RF_CH_INFO.Show();
            GR_RF_CH_INFO.Hide();

            GR_PROT_PARM_CLASS_B.Show();
            GR_PROT_PARM_CLASS_B.Hide();
            GR_PROT_MAC_RESP_LINK_ANS.Show();
            GR_PROT_MAC_RESP_LINK_ANS.Hide();
            GR_PROT_MAC_RESP_JACC.Show();
            GR_PROT_MAC_RESP_JACC.Hide();
            GR_PROT_MAC_RESP_DEV_STAT.Show();
            GR_PROT_MAC_RESP_DEV_STAT.Hide();

            PN_RF_CN_RXC_INFO.Show();
            PN_RF_CN_RXC_INFO.Hide();

            PN_CLB_RF_PARAM.Show();
            PN_CLB_RF_PARAM.Hide();

            RTB_TMP.Show();
            RTB_TMP.Hide();

            PN_DEBUG_WIN.Show();
            PN_DEBUG_WIN.Hide();
            NUM_RF_CH_MASK_0.Show();
            NUM_RF_CH_MASK_1.Show();
            NUM_RF_CH_MASK_2.Show();
            NUM_RF_CH_MASK_3.Show();
            NUM_RF_CH_MASK_4.Show();
            PN_PERF_TXPOW_CHMASK.Show();
            /* RWC7021 hide/seek */

            MAC_1_LINKADR_NUM_MASK_CTRL.Show();
            MAC_2_LINKADR_NUM_MASK_CTRL.Show();
            MAC_3_LINKADR_NUM_MASK_CTRL.Show();

            LB_PERF_TPOW_01.Show();

            // The three performance test checkboxes are likewise left hidden after being shown.
            CK_PERF_TX_POW.Show();
            CK_PERF_SENS_RX1.Show();
            CK_PERF_SENS_RX2.Show();
            CK_PERF_TX_POW.Hide();
            CK_PERF_SENS_RX1.Hide();
            CK_PERF_SENS_RX2.Hide();

            CK_SEND_CMD_2_DUT_CERTI.Show();
            CK_SEND_CMD_2_DUT_CERTI.Hide();
            
            PN_MAC_COMMAND.Show();
            PN_MAC_COMMAND.Hide();
            PN_TIME_WIN.Show();
            PN_TIME_WIN.Hide();
            PN_GW_AUTO_RESULT.Show();
            PN_GW_AUTO_RESULT.Hide();

            CK_TEST_MODE_WHEN_ACTIVATE.Show();
            CK_TEST_MODE_WHEN_ACTIVATE.Hide();

            PN_NST_MSG_BOX_TITLE.Show();
            PN_NST_MSG_BOX_TITLE.Hide();

            PN_PERF_PER_TARGET_CH_INFO.Show();
            PN_PERF_PER_TARGET_CH_INFO.Hide();

            // The RX1 and RX2 test panels are both configured from
            // perf.PERF_TEST_US_EDT_DL_DR_STR_SF56 and perf.NUN_ED_DNLINK_DR_US_SF56, so both
            // start with identical data-rate choices.
            set_perf_rx1_test_vis(perf.PERF_TEST_US_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_US_SF56);
            set_perf_rx2_test_vis(perf.PERF_TEST_US_EDT_DL_DR_STR_SF56, perf.NUN_ED_DNLINK_DR_US_SF56);



            BT_TARGET_CH_MASK_FREQ.Visible = true;
            PN_GRAPH_BACK.Show();
            PN_DRAW_PER.Show();
            PN_DRAW_TPOW_CHIDX.Show();
            PN_DRAW_TPOW_PIDX.Show();



            /* RX2 custom */
            CB_PERF_TXPOW_DR.Show();

            // Channel-mask, RX2 and scenario panels are made visible unconditionally at startup.
            PN_CHMASK_3.Visible = true;
            PN_CHMASK_4.Visible = true;
            PN_PERF_RX2_TEST.Visible = true;
            PN_PERF_PER_RX2_SEL.Visible = true;
            PN_PERF_TX_POW_SEL.Visible = true;
            PN_PERF_SCENARIO.Visible = true;

            testConfigToolStripMenuItem.Enabled = false;
            // Deleting a DUT is offered only when one is named: empty combo text or the literal
            // "NONE" disables the menu item.
            delCurrentDUTToolStripMenuItem1.Enabled = (CB_DUT_LIST.Text.Length == 0 || CB_DUT_LIST.Text.Equals("NONE")) ? false : true;

            // The window opens on the certification tab.
            TAB_MAIN_MENU.SelectedTab = TAB_LORA_CERTI;

            set_wins_ato_func();
            PN_NRT_TEST_TAB.SendToBack();

            // Seeds each region's verification frequency from its default channel table at that
            // region's editable channel index. AS reads row 0 of a two-dimensional table, and SKT
            // reuses the KR table and index, so the KR and SKT values start equal.
            perf.gCH_VERI_FREQ_EU8 = perf.EU_DEFAULT_8_FREQ[perf.EDITABLE_CH_EU8];
            perf.gCH_VERI_FREQ_EU4 = perf.EU_DEFAULT_8_FREQ[perf.EDITABLE_CH_EU4];
            perf.gCH_VERI_FREQ_AS = perf.AS_DEFAULT_8_FREQ_923[0, perf.EDITABLE_CH_AS];
            perf.gCH_VERI_FREQ_KR = perf.KR_DEFAULT_8_FREQ[perf.EDITABLE_CH_KR];
            perf.gCH_VERI_FREQ_SKT = perf.KR_DEFAULT_8_FREQ[perf.EDITABLE_CH_KR];
            perf.gCH_VERI_FREQ_AIOT = perf.AIOT_DEFAULT_8_FREQ[perf.EDITABLE_CH_AIOT];
            perf.gCH_VERI_FREQ_IN = perf.IN_DEFAULT_8_FREQ[perf.EDITABLE_CH_IN];
            perf.gCH_VERI_FREQ_RU = perf.RU_DEFAULT_8_FREQ[perf.EDITABLE_CH_RU];
        }
        public void InitBrowser()
        {
        }

        private void RptChrome_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            bool isLoading = e.IsLoading;
        }

        /// <summary>
        /// Makes DateTime text usable in a file name. Colons, spaces and slashes become hyphens,
        /// and the Korean morning and afternoon markers become AM and PM; for example 3:07:09 PM
        /// becomes 3-07-09-PM.
        /// </summary>
        private string remove_colon(string TimeStr)
        {
            return TimeStr.Replace(":", "-").Replace(" ", "-").Replace("/", "-").Replace("오전", "AM").Replace("오후","PM");
        }

        /// <summary>
        /// Captures the instrument screen only after four checks pass in order: LAN control is on,
        /// a project is open, a DUT is named, and the project is not a demo. A failing check shows
        /// a message and returns before any flag is touched.
        /// </summary>
        private void BT_SCR_CAPT_Click(object sender, EventArgs e)
        {
            if (CK_CTRL_DORRIBEX_VIA_LAN.Checked == false)
            {
                MessageBox.Show("Not available in RS232 Connection");

                return;
            }

            if (PrjData.PrjName.Equals("NONE"))
            {
                System.Windows.Forms.MessageBox.Show("You have to create or open a Project");
                return;
            }

            if (PrjData.DutName.Equals("NONE"))
            {
                System.Windows.Forms.MessageBox.Show("You have to create a DUT name");
                return;
            }
            if (rwc.gDemoPrjFlag == 1)
            {
                System.Windows.Forms.MessageBox.Show("Cannot capture screen with demo project\n");
                return;
            }

            // gDisp_thread_flag acts as a re-entry guard: a second click while a capture runs
            // returns silently, and the flag is cleared only at the end of this branch.
            if (rwc.gRWC5020_IsConnected == 1)
            {
                if (rwc.gDisp_thread_flag == 1)
                {
                    return;
                }

                // The capture title bar is disabled for the whole capture and re-enabled on every
                // exit from this branch.
                PN_UTIL_SCR_TITLE_BAR.Enabled = false;
                rwc.gDisp_thread_flag = 1;

                string tmp_fname ;
                int lwidth = 1;
                int ret = 0;
                // The capture window is the full 800x480 screen, so the offsets g_sx and g_sy work
                // out to 0 (800 - 800 and 480 - 480).
                rmt.gwidth = 800;
                rmt.gheight = 480;
                rmt.g_sx = 800 - rmt.gwidth;
                rmt.g_sy = 480 - rmt.gheight;

                SaveFileDialog_ScrCapt.Filter = "Bitmap File|*.bmp";
                SaveFileDialog_ScrCapt.Title = "folder select for screen capture";

                DialogResult result;

                // With CB_WITHOUT_NAME checked, the dialog is skipped and the name is built as
                // DutPath\DUTname_timestamp.bmp. The timestamp goes through remove_colon first, so
                // it holds no colons or slashes.
                if (CB_WITHOUT_NAME.Checked == true)
                {
                    result = System.Windows.Forms.DialogResult.OK;
                    string autoSave = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_" + remove_colon(DateTime.Now.ToString()) + ".bmp";
                    SaveFileDialog_ScrCapt.FileName = autoSave;
                }
                else
                {
                    result = SaveFileDialog_ScrCapt.ShowDialog();
                }
                
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    tmp_fname = SaveFileDialog_ScrCapt.FileName;
                    TB_CAPTURED_FNAME.Text = SaveFileDialog_ScrCapt.FileName;
                    // Creates the DUT folder before writing so an auto-named path under
                    // PrjData.DutPath has a directory; CreateDirectory does nothing if the folder
                    // already exists.
                    Directory.CreateDirectory(PrjData.DutPath);
                    popup_wait_win();

                    try
                    {
                        // With CK_CAPT_DORRIBEX2020 checked, the capture comes from the RWC2020 screen:
                        // the instrument is first told to capture, then polled until it reports
                        // ready.
                        if (CK_CAPT_DORRIBEX2020.Checked == true)
                        {
                            rmt.query_remote_cmd("EXEC:RWC2020:SCREEN_CAPTURE", 5000);
                            // Polls up to 100 times, one second apart, and each query allows a
                            // 5000 ms reply. A YES breaks out while i is still above 0; 100 misses
                            // drive i to 0, which is handled as a cancel below.
                            int i = 100;
                            for (; ; )
                            {
                                if (rmt.query_remote_cmd("READ:RWC2020:SCREEN_READY?", 5000).Contains("YES")) break;
                                i--;
                                Thread.Sleep(1000);
                                if (i == 0) break;
                            }

                            // On timeout the wait window is closed, the file name cleared and the
                            // guard flag released before returning, so another capture can start.
                            if (i == 0)
                            {
                                remov_wait_win();
                                TB_CAPTURED_FNAME.Text = "";
                                SetText(TB_STATUS, "Screen Capture : Canceled");
                                PN_UTIL_SCR_TITLE_BAR.Enabled = true;
                                rwc.gDisp_thread_flag = 0;
                                return;
                            }
                            if (lwidth == 1)
                            {
                                // Reads the region from 0,0 to 800x480 and writes it to tmp_fname;
                                // a return of 0 counts as success below, and any other value is
                                // shown as the error code.
                                ret = rmt.get_scr_and_save_asfile(rwc.RWC2020_SCR, 0, 0, 800, 480, tmp_fname, 1000);
                            }
                        }
                        else
                        {
                            if (lwidth == 1)
                            {
                                ret = rmt.get_scr_and_save_asfile(rwc.RWC5020_SCR, 0, 0, 800, 480, tmp_fname, 1000);
                            }
                        }

                        if (ret == 0)
                        {
                            // The bitmap is loaded through a read-only stream. Its attributes are
                            // then reset to Normal so read-only or hidden flags do not block later
                            // deletes or overwrites.
                            System.IO.Stream fileStream = new System.IO.FileStream(tmp_fname, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                            try
                            {
                                PB_CAPT.Image = System.Drawing.Image.FromStream(fileStream);
                            }
                            finally
                            {
                                fileStream.Close();
                            }
                            System.IO.File.SetAttributes(tmp_fname, FileAttributes.Normal);
                        }
                        else
                        {
                            MessageBox.Show("Written Failed\nerr=" + ret.ToString(), "Download File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            SetText(TB_STATUS, "Screen Capture : Failed");
                        }
                    }
                    catch (Exception)
                    {
                        SetText(TB_STATUS, "Screen Capture : Failed");
                    }


                    // Every exception in the capture block is caught above, so execution reaches
                    // this point to close the wait window.
                    remov_wait_win();
                }
                else
                {
                    TB_CAPTURED_FNAME.Text = "";
                    SetText(TB_STATUS, "Screen Capture : Canceled");
                }

                // The bitmap list is refreshed from the DUT folder whether the capture succeeded,
                // failed or was canceled; then the title bar is re-enabled and the guard flag
                // released.
                update_bmp_list(PrjData.DutPath);
                PN_UTIL_SCR_TITLE_BAR.Enabled = true;
                rwc.gDisp_thread_flag = 0;

            }
            else
            {
                // When no instrument is connected, only the connect prompt is shown and no file is
                // touched.
                MessageBox.Show(rwc.MSG_CONNECT_RWC502x_PLEASE);
            }
            remov_wait_win();
        }

        /// <summary>
        /// Sends the link-screen command only when gRWC5020_IsConnected is 1; otherwise the click
        /// does nothing.
        /// </summary>
        private void BT_MOVE_TO_LINK_Click(object sender, EventArgs e)
        {
            int rt;
            if (rwc.gRWC5020_IsConnected  == 1)
            {
                rt = rmt.query_cmd(rmt.lora_conf_move_scr_link);
            }
        }

        /// <summary>
        /// Same pattern for the power-versus-time screen command.
        /// </summary>
        private void BT_MOVE_TO_POW_TIME_Click(object sender, EventArgs e)
        {
            int rt;

            if (rwc.gRWC5020_IsConnected == 1)
            {
                rt = rmt.query_cmd(rmt.lora_conf_move_scr_pow_time);
            }
        }

        /// <summary>
        /// Same pattern for the power-per-channel screen command.
        /// </summary>
        private void BT_MOVE_TO_POW_CH_Click(object sender, EventArgs e)
        {
            int rt;
            if (rwc.gRWC5020_IsConnected == 1)
            {
                rt = rmt.query_cmd(rmt.lora_conf_move_scr_pow_ch);
            }
        }

        /// <summary>
        /// Same pattern for the sensitivity screen command.
        /// </summary>
        private void BT_MOVE_TO_SENS_Click(object sender, EventArgs e)
        {
            int rt;
            if (rwc.gRWC5020_IsConnected == 1)
            {
                rt = rmt.query_cmd(rmt.lora_conf_move_scr_sens);
            }
        }

        /// <summary>
        /// When connected, starts the sensitivity run and then waits five seconds inside the
        /// handler before returning.
        /// </summary>
        private void BT_RUN_SENS_UTIL_Click(object sender, EventArgs e)
        {
            int rt;
            if (rwc.gRWC5020_IsConnected == 1)
            {
                rt = rmt.query_cmd(rmt.lora_exec_sens_run);
                Thread.Sleep(5000);//sleep 5sec
            }
        }

        /// <summary>
        /// Each tick redraws the remote screen into SharedData.PB_SCREEN at 800x480. This happens
        /// when CK_RMON_EN is checked, or when the link-log tab is open with its show-remote-screen
        /// option checked.
        /// </summary>
        private void timer_rmon_Tick(object sender, EventArgs e)
        {
            if (CK_RMON_EN.Checked == true)
            {
                rmt.gwidth = 800;
                rmt.gheight = 480;
                rmt.show_screen(SharedData.PB_SCREEN);
            }
            else
            {
                if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                {
                    if (CK_SHOW_RMT_SCR_IN_LOGGING.Checked == true)
                    {
                        rmt.gwidth = 800;
                        rmt.gheight = 480;
                        rmt.show_screen(SharedData.PB_SCREEN);
                    }
                }
            }

            // Unchecking the shared CK_SHOW_RMON box clears local monitoring and stops this timer,
            // so no further ticks arrive until it is started again.
            if (SharedData.CK_SHOW_RMON.Checked == false)
            {
                CK_RMON_EN.Checked = false;
                timer_rmon.Stop();
                timer_rmon.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the selected captured bitmap in PB_CAPT, building its full path under
        /// PrjData.DutPath; an empty list leaves the preview and file name unchanged.
        /// </summary>
        private void capt_bmp_list_update()
        {
            if (LST_CAPT_BMP.Items.Count > 0)
            {
                // The selection is forced into range first: with 3 items, an index of 5 becomes 2
                // and an index of -1 (no selection) becomes 0.
                if (LST_CAPT_BMP.SelectedIndex > LST_CAPT_BMP.Items.Count - 1)
                {
                    LST_CAPT_BMP.SelectedIndex = LST_CAPT_BMP.Items.Count - 1;
                }
                else if (LST_CAPT_BMP.SelectedIndex < 0)
                {
                    LST_CAPT_BMP.SelectedIndex = 0;
                }

                TB_CAPTURED_FNAME.Text = PrjData.DutPath + "\\" + LST_CAPT_BMP.Items[LST_CAPT_BMP.SelectedIndex].ToString();
                openFileDialog1.FileName = TB_CAPTURED_FNAME.Text;
                bool isopen;

                try
                {
                    // Opening and closing the file through openFileDialog1 checks that it exists
                    // and can be read; if that throws, the method returns and the previous preview
                    // stays.
                    openFileDialog1.OpenFile().Close();
                    isopen = true;
                }
                catch(Exception)
                {
                    isopen = false;
                    return;
                }

                if (isopen)
                {
                    try
                    {
                        using (System.IO.Stream fileStream = new System.IO.FileStream(openFileDialog1.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        using (System.Drawing.Image img = System.Drawing.Image.FromStream(fileStream))
                        {
                            PB_CAPT.Image = new System.Drawing.Bitmap(img);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else return;
            }
        }

        /// <summary>
        /// Mouse clicks and key presses in the list both run the same preview refresh.
        /// </summary>
        private void LST_CAPT_BMP_MouseClick(object sender, MouseEventArgs e)
        {
            capt_bmp_list_update();
        }

        private void LST_CAPT_BMP_KeyDown(object sender, KeyEventArgs e)
        {
            capt_bmp_list_update();
        }

        /// <summary>
        /// Opens the path shown in TB_CAPTURED_FNAME with the shell's associated program; an empty
        /// or missing path throws, and the exception is ignored.
        /// </summary>
        private void PB_CAPT_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                Process.Start(TB_CAPTURED_FNAME.Text);
            }
            catch
            {
                /*no file open*/
            }

        }

        /// <summary>
        /// Accepts a file only when find_ext yields exactly "ini" or "INI"; a mixed-case value such
        /// as "Ini" returns rwc.FILE_NO.
        /// </summary>
        private int find_valid_ini(string fname)
        {
            string fileExt = find_ext(fname);
            if (fileExt.Equals("ini") || fileExt.Equals("INI"))
            {
                return rwc.FILE_YES;
            }
            else
            {
                return rwc.FILE_NO;
            }
        }

        /// <summary>
        /// Rebuilds the DUT combo from the ini files in the project folder, then either clears the
        /// selection (delete mode or no files) or reselects and opens the DUT named in
        /// TB_NEW_DUT_NAME. It saves the project ini and refreshes the current tab.
        /// </summary>
        private void update_dut_list_n_open(int mode)
        {
            myDebug_msg("update_dut_list_n_open() starting");
            // The combo stays disabled during the rebuild and is re-enabled only at the very end.
            CB_DUT_LIST.Enabled = false;

            DGRID_MFG.Rows.Clear();
            // gUpdating_dut_list_flag is 1 for the whole rebuild and drops to 0 before the tab
            // refresh.
            rwc.gUpdating_dut_list_flag = 1;
            // Only the top level of PrjData.PrjPath is scanned; DUT subfolders under it
            // (PrjPath\DutName) are not searched.
            string[] files = Directory.GetFiles(PrjData.PrjPath);
            int list_0_cnt = CB_DUT_LIST.Items.Count;

            int valid_cnt = 0;
            try
            {
                CB_DUT_LIST.Items.Clear();
                CB_DUT_LIST.Text = "";
                for (int i = 0; i < files.Length; i++)
                {
                    myDebug_msg("update_dut_list_n_open() file searching " + i.ToString());
                    if (find_valid_ini(files[i]) == rwc.FILE_YES)
                    {
                        CB_DUT_LIST.Items.Add(get_only_filename(files[i]));
                        valid_cnt++;
                        myDebug_msg("\t\tfile is valid:adding " + files[i] + valid_cnt.ToString());
                    }
                }
                // num_dut ends up equal to the number of files whose extension passed
                // find_valid_ini.
                PrjData.num_dut = valid_cnt;
                if (valid_cnt == 0)
                {
                    CB_DUT_LIST.Text = "";
                    PrjData.DutName = "NONE";
                }
                else if (mode == rwc.DEL_DUT_MODE)
                {
                    // In delete mode no DUT is reselected even when ini files remain, so DutName
                    // returns to "NONE" until the user picks one.
                    CB_DUT_LIST.Text = "";
                    PrjData.DutName = "NONE";
                }
                else
                {
                    try
                    {
                        if (CB_DUT_LIST.Items.Count > 0)
                        {
                            for (int i = 0; i < CB_DUT_LIST.Items.Count; i++)
                            {
                                // The name in TB_NEW_DUT_NAME is matched case-insensitively, so
                                // "Dut1" selects an entry listed as "dut1"; the first match wins.
                                if (CB_DUT_LIST.Items[i].ToString().ToLower().Equals(TB_NEW_DUT_NAME.Text.ToLower()))
                                {
                                    CB_DUT_LIST.SelectedIndex = i; CB_DUT_LIST.Text = CB_DUT_LIST.Items[CB_DUT_LIST.SelectedIndex].ToString();
                                    break;
                                }
                            }
                            // DutPath and DutIniName both come from the selected name: name X
                            // gives the folder PrjPath\X and the file PrjPath\X.ini, which
                            // open_ini_dut then loads.
                            PrjData.DutName = CB_DUT_LIST.Text;
                            PrjData.DutPath = PrjData.PrjPath + "\\" + PrjData.DutName;
                            PrjData.DutIniName = PrjData.PrjPath + "\\" + PrjData.DutName + ".ini";
                            CB_DUT_LIST.Text = CB_DUT_LIST.Items[CB_DUT_LIST.SelectedIndex].ToString();
                            open_ini_dut(1);
                        }
                        else
                        {
                            CB_DUT_LIST.Text = "";
                            PrjData.DutName = "NONE";
                        }
                    }
                    catch(Exception)
                    {
                        
                    }
                }

                // The PER scale copies the sensitivity power step only when it fits under the
                // scale's Maximum, because a NumericUpDown throws on values above it.
                if (NUM_PERF_SENS_POW_STEP.Value <= NUM_PERF_PER_SCALE.Maximum)
                {
                    NUM_PERF_PER_SCALE.Value = NUM_PERF_SENS_POW_STEP.Value;
                }

                if (CB_DUT_LIST.Text.Equals("NONE"))
                {
                    delCurrentDUTToolStripMenuItem1.Enabled = false;
                }
                else
                {
                    delCurrentDUTToolStripMenuItem1.Enabled = true;
                }
                try
                {
                    // The project ini is written after the list is rebuilt; any write error is
                    // ignored.
                    save_ini_prj(PrjData.PrjIniName);
                }
                catch
                {
                }
            }
            catch
            {
            }
            // The delete menu state is recomputed from the final combo text, overriding the
            // earlier check that tested only for "NONE".
            delCurrentDUTToolStripMenuItem1.Enabled = (CB_DUT_LIST.Text.Length == 0 || CB_DUT_LIST.Text.Equals("NONE")) ? false : true;
            // Text zoom is reset to 1 after every rebuild.
            NUM_TEXT_ZOOM.Value = 1;
            rwc.gUpdating_dut_list_flag = 0;

            // The visible tab is refreshed last: the performance tab redraws its report. The
            // certification tab rebuilds its summary only when the DUT type label contains END and
            // a selective cert control is found.
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                show_report_thread(0);
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                if(GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    certCtrl pCertC = get_cur_certctrl(CERT_SELETIVE);

                    if (pCertC != null)
                    {
                        create_cert_summary_table(pCertC.IdNum, richTextBox1);
                    }
                }
            }
            CB_DUT_LIST.Enabled = true;
        }

        /// <summary>
        /// Setting the attributes to Archive alone clears any read-only flag so Delete is not
        /// refused; errors such as a missing file are ignored.
        /// </summary>
        private void del_myfile_by_fname(string fname)
        {
            try
            {
                FileInfo myTestFile = new FileInfo(fname);
                myTestFile.Attributes = FileAttributes.Archive;
                myTestFile.Delete();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces dst's items with the string form of src's items; when src is empty the method
        /// returns early and dst keeps its old items.
        /// </summary>
        private void copy_cb_items(ComboBox dst, ComboBox src)
        {
            myDebug_msg("copy_cb_items()");
            if (src.Items.Count == 0)
            {
                return;
            }
            if (dst.Items.Count > 0)
            {
                dst.Items.Clear();
            }

            for (int i = 0; i < src.Items.Count; ++i)
            {
                dst.Items.Add(src.Items[i].ToString());
                myDebug_msg("copy_cb_items() " + src.Items[i].ToString());
            }
        }

        /// <summary>
        /// Copies the FUOTA form fields into one of two sets in nst. The gFotc_ set is filled when
        /// the FUOTA certification sub-tab is open, the gFotr_ set when the RWC FUOTA sub-tab is
        /// open, and nothing is stored on any other tab.
        /// </summary>
        private void save_fuota_params_to_mem()
        {
            if(TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
            {
                // Combo choices are stored as list indexes, not texts, so a changed item order
                // would change what a stored index refers to.
                nst.gFotc_FrgAlg    = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                nst.gFotc_McGrp     = CB_FUOTA_MC_GRP.SelectedIndex;
                nst.gFotc_McDr      = CB_FUOTA_DL_DR.SelectedIndex;
                nst.gFotc_Redun     = CB_FUOTA_REDUN.SelectedIndex;
                nst.gFotc_PktLost   = CB_FUOTA_PKT_LOST.SelectedIndex;
                nst.gFotc_FrgSs     = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
                // The padding size comes from nst.gFuotaPadSize, not from a control on this tab.
                nst.gFotc_FrgPad    = nst.gFuotaPadSize;

                // NumericUpDown values are decimals cast to double or int here; the int casts drop
                // any fractional part.
                nst.gFotc_FwVer     = (double)NUM_FUOTA_DEL_FW_VER.Value;
                nst.gFotc_FrgSz     = (int)NUM_FUOTA_FRAG_SIZE.Value;
                nst.gFotc_FrgNb     = (int)NUM_FUOTA_NB_FRAG.Value;
                nst.gFotc_FrgDes    = TB_FUOTA_DESC.Text;
                nst.gFotc_McAdr     = TB_FUOTA_MC_ADDR.Text;
                nst.gFotc_McFrq     = (double)NUM_FUOTA_MC_FREQ.Value;
                nst.gFotc_McIntv    = (double)NUM_FUOTA_MC_INTV.Value;
                nst.gFotc_McPeriod  = (int)NUM_FUOTA_MC_PERIOD.Value;
                nst.gFotc_GenKey    = TB_GEN_APP_KEY.Text;
            }
            else if(TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
            {

                // The RWC set also keeps the multicast type selection; every other field mirrors
                // the certification set.
                nst.gFotr_MultiType = CB_FUOTA_MULT.SelectedIndex;
                nst.gFotr_FrgAlg    = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                nst.gFotr_McGrp     = CB_FUOTA_MC_GRP.SelectedIndex;
                nst.gFotr_McDr      = CB_FUOTA_DL_DR.SelectedIndex;
                nst.gFotr_Redun     = CB_FUOTA_REDUN.SelectedIndex;
                nst.gFotr_PktLost   = CB_FUOTA_PKT_LOST.SelectedIndex;
                nst.gFotr_FrgSs     = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;
                nst.gFotr_FrgPad    = nst.gFuotaPadSize;
                nst.gFotr_FwVer     = (double)NUM_FUOTA_DEL_FW_VER.Value;
                nst.gFotr_FrgSz     = (int)NUM_FUOTA_FRAG_SIZE.Value;
                nst.gFotr_FrgNb     = (int)NUM_FUOTA_NB_FRAG.Value;
                nst.gFotr_FrgDes    = TB_FUOTA_DESC.Text;
                nst.gFotr_McAdr     = TB_FUOTA_MC_ADDR.Text;
                nst.gFotr_McFrq     = (double)NUM_FUOTA_MC_FREQ.Value;
                nst.gFotr_McIntv    = (double)NUM_FUOTA_MC_INTV.Value;
                nst.gFotr_McPeriod  = (int)NUM_FUOTA_MC_PERIOD.Value;
                nst.gFotr_GenKey    = TB_GEN_APP_KEY.Text;
            }
        }

        /// <summary>
        /// Restores every region's beacon and ping frequencies from the PARM_INIT constants, then
        /// overrides CN by LoRaWAN version and channel plan before recomputing limits and the RX2
        /// display.
        /// </summary>
        private void reset_region_ping_bc_freq()
        {
            /* reset Beacon Frequency and Ping Frequency for Class B Certification & RX2 dwell time */

            perf.gBconFreq_EU8 = (double)perf.PARM_INIT_SYS_RF_EU868_BC_FREQ_VALUE;
            perf.gPingFreq_EU8 = (double)perf.PARM_INIT_SYS_RF_EU868_PING_FREQ_VALUE;
            perf.gBconFreq_EU4 = (double)perf.PARM_INIT_SYS_RF_EU433_BC_FREQ_VALUE;
            perf.gPingFreq_EU4 = (double)perf.PARM_INIT_SYS_RF_EU433_PING_FREQ_VALUE;
            perf.gBconFreq_US = (double)perf.PARM_INIT_SYS_RF_US915_BC_FREQ_VALUE;
            perf.gPingFreq_US = (double)perf.PARM_INIT_SYS_RF_US915_PING_FREQ_VALUE;
            perf.gBconFreq_AU = (double)perf.PARM_INIT_SYS_RF_AU915_BC_FREQ_VALUE;
            perf.gPingFreq_AU = (double)perf.PARM_INIT_SYS_RF_AU915_PING_FREQ_VALUE;
            perf.gBconFreq_CN = (double)perf.PARM_INIT_SYS_RF_CN470_BC_FREQ_VALUE;
            perf.gPingFreq_CN = (double)perf.PARM_INIT_SYS_RF_CN470_PING_FREQ_VALUE;
            perf.gBconFreq_KR = (double)perf.PARM_INIT_SYS_RF_KR920_BC_FREQ_VALUE;
            perf.gPingFreq_KR = (double)perf.PARM_INIT_SYS_RF_KR920_PING_FREQ_VALUE;
            perf.gBconFreq_IN = (double)perf.PARM_INIT_SYS_RF_IN865_BC_FREQ_VALUE;
            perf.gPingFreq_IN = (double)perf.PARM_INIT_SYS_RF_IN865_PING_FREQ_VALUE;
            perf.gBconFreq_RU = (double)perf.PARM_INIT_SYS_RF_RU864_BC_FREQ_VALUE;
            perf.gPingFreq_RU = (double)perf.PARM_INIT_SYS_RF_RU864_PING_FREQ_VALUE;
            perf.gBconFreq_KZ = (double)perf.PARM_INIT_SYS_RF_KZ865_BC_FREQ_VALUE;
            perf.gPingFreq_KZ = (double)perf.PARM_INIT_SYS_RF_KZ865_PING_FREQ_VALUE;
            // AS923 beacon and ping frequencies both get the same offset from
            // get_rx2_beacon_freq_ofs_as() added to their initial values.
            perf.gBconFreq_AS = (double)perf.PARM_INIT_SYS_RF_AS923_BC_FREQ_VALUE + get_rx2_beacon_freq_ofs_as();
            perf.gPingFreq_AS = (double)perf.PARM_INIT_SYS_RF_AS923_PING_FREQ_VALUE + get_rx2_beacon_freq_ofs_as();


            /* CN LoRaWAN 1.1 */
            if ((!GetText(LB_CFG_LORA_VER).Contains("1.0.2") &&
                 !GetText(LB_CFG_LORA_VER).Contains("1.0.3")) &&
                  GetText(LB_CFG_LORA_OP).Contains("WAN"))
            { // LoRaWAN 1.1
                // This branch runs when the version label contains neither 1.0.2 nor 1.0.3 and the
                // operation label contains WAN. Plans 20M_A and 20M_B zero both CN frequencies,
                // 26M_A and 26M_B use 494.9 and 504.9, and any other plan keeps the PARM_INIT
                // values set above.
                if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
                {   /* 20M Block A */
                    perf.gPingFreq_CN = 0;
                    perf.gBconFreq_CN = 0;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                {   /* 20M Block B */
                    perf.gPingFreq_CN = 0;
                    perf.gBconFreq_CN = 0;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
                {   /* 26M Block A */
                    perf.gPingFreq_CN = 494.9;
                    perf.gBconFreq_CN = 494.9;
                }
                else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                {   /* 26M Block B */
                    perf.gPingFreq_CN = 504.9;
                    perf.gBconFreq_CN = 504.9;
                }
            }
            else
            {
                // Any 1.0.2 or 1.0.3 label, or an operation label without WAN, sets both CN
                // frequencies to 0 regardless of channel plan.
                perf.gPingFreq_CN = 0;
                perf.gBconFreq_CN = 0;
            }
            // Limits and the RX2 text are refreshed last so they use the final per-region values.
            set_beacon_freq_min_max();
            disp_rx2_freq_dr_text();
        }
    }
}
