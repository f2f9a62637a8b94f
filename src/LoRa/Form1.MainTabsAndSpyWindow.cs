/*
 * Handles the main window's layout, the spy/monitor text panes and the top-level tab switching.
 * Resize work runs in a fixed order. set_monitor_windows_disp calls resize_spy_dut_ctrl first,
 * which sizes richTextBox1 and PN_MAC_COMMAND from the form size. It then copies those sizes to
 * the manufacturing window and to the gateway auto-test graphs. Global flags in Module1 gate much
 * of the behaviour: a running test blocks tab changes and closing, and the display-thread,
 * resizing and menu-changing flags guard re-entry. The file also saves the spy text on a worker
 * thread, runs the shutdown sequence on close, drives the remote-view timer and rebuilds the
 * recent-project menu from an INI file.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Makes the gateway result panel match PN_MAC_COMMAND, then splits it into a 77-pixel info
        /// strip on top and a graph area below. For example, a 600x400 panel gives a 600x77 info
        /// group and a 600x323 graph area at y 77; every result view is then given that area size.
        /// </summary>
        private void set_gw_test_result_graph_size()
        {

            PN_GW_AUTO_RESULT.Size = PN_MAC_COMMAND.Size;
            // The reference size and gResizeGwPN are written only when the panel size differs from
            // the last recorded one; this method never clears the flag.
            if ((Module1.gResizeRefW != PN_GW_AUTO_RESULT.Size.Width) || (Module1.gResizeRefH != PN_GW_AUTO_RESULT.Size.Height))
            {
                Module1.gResizeGwPN = 1;
                Module1.gResizeRefW = PN_GW_AUTO_RESULT.Size.Width;
                Module1.gResizeRefH = PN_GW_AUTO_RESULT.Size.Height;
            }
            GR_GW_AUTO_INFO.Size = new Size(PN_GW_AUTO_RESULT.Size.Width, 77);
            PN_GW_AUTO_GRAPH_AREA.Location = new Point(0, GR_GW_AUTO_INFO.Size.Height );
            PN_GW_AUTO_GRAPH_AREA.Size = new Size(PN_GW_AUTO_RESULT.Size.Width, PN_GW_AUTO_RESULT.Size.Height- GR_GW_AUTO_INFO.Size.Height);
            PN_SENS_VS_POW.Size = PN_GW_AUTO_GRAPH_AREA.Size;
            PN_PER_VS_FOFFSET.Size = PN_GW_AUTO_GRAPH_AREA.Size;
            PN_CW_INF_RESULT.Size = PN_GW_AUTO_GRAPH_AREA.Size;
            RTB_TX_POW_TBL.Size = PN_GW_AUTO_GRAPH_AREA.Size;


            // Each half is width/2 + 1 and the right half starts at width/2, so the two panels
            // overlap by one pixel. With width 600, both are 301 wide and the right one starts at
            // x 300.
            PN_OPOW_VS_IPOW.Size = new Size(PN_CW_INF_RESULT.Size.Width / 2 + 1, PN_CW_INF_RESULT.Size.Height);
            PN_PERR_VS_IPOW.Size = new Size(PN_CW_INF_RESULT.Size.Width / 2 + 1, PN_CW_INF_RESULT.Size.Height );
            PN_OPOW_VS_IPOW.Location = new Point(PN_CW_INF_RESULT.Location.X, PN_CW_INF_RESULT.Location.Y);
            PN_PERR_VS_IPOW.Location = new Point(PN_CW_INF_RESULT.Location.X + PN_CW_INF_RESULT.Size.Width / 2, PN_CW_INF_RESULT.Location.Y);
            // When no enlargement is requested, the four power graphs tile a 2x2 grid. Otherwise
            // only graphs whose enlarge button reads "-" get the full area, and the others keep
            // their current size.
            if (Module1.gPnLarge_isRequested == 0)
            {
                PN_SNR_VS_POW.Size = new Size(PN_CW_INF_RESULT.Size.Width / 2 + 1, PN_CW_INF_RESULT.Size.Height / 2 + 1);
                PN_PER_VS_POW.Size = PN_SNR_VS_POW.Size;
                PN_RSSI_CH_MEAN_VS_POW.Size = PN_SNR_VS_POW.Size;
                PN_RSSI_CH_ERR_VS_POW.Size = PN_SNR_VS_POW.Size;

                PN_SNR_VS_POW.Location = new Point(PN_CW_INF_RESULT.Location.X, PN_CW_INF_RESULT.Location.Y);
                // The -1 offsets make neighbouring cells share a border line. With a 600x323 area,
                // each cell is 301x162, the right column starts at x+300 and the bottom row at
                // y+161.
                PN_PER_VS_POW.Location = new Point(PN_CW_INF_RESULT.Location.X + (PN_RSSI_CH_MEAN_VS_POW.Size.Width) - 1, PN_CW_INF_RESULT.Location.Y);
                PN_RSSI_CH_MEAN_VS_POW.Location = new Point(PN_CW_INF_RESULT.Location.X, PN_CW_INF_RESULT.Location.Y + PN_SNR_VS_POW.Size.Height -1);
                PN_RSSI_CH_ERR_VS_POW.Location = new Point(PN_CW_INF_RESULT.Location.X + (PN_RSSI_CH_MEAN_VS_POW.Size.Width) - 1, PN_CW_INF_RESULT.Location.Y + PN_SNR_VS_POW.Size.Height - 1);
            }
            else
            {
                if (BT_GW_RSSICH_ERR_PN_ENLARGE.Text.Equals("-"))
                {
                    PN_RSSI_CH_ERR_VS_POW.Size = PN_CW_INF_RESULT.Size;
                }
                if (BT_GW_RSSICH_MEAN_PN_ENLARGE.Text.Equals("-"))
                {
                        PN_RSSI_CH_MEAN_VS_POW.Size = PN_CW_INF_RESULT.Size;
                }
                if (BT_GW_SNR_PN_ENLARGE.Text.Equals("-"))
                {
                    PN_SNR_VS_POW.Size = PN_CW_INF_RESULT.Size;
                }
                if (BT_GW_PER_PN_ENLARGE.Text.Equals("-"))
                {
                    PN_PER_VS_POW.Size = PN_CW_INF_RESULT.Size;
                }
            }

            // Reapplies graph ordering for the current gateway test selection after all sizes are
            // set.
            set_gwt_nrt_graph_order(Module1.gCurGwTestSel);
        }

        /// <summary>
        /// Lays out the spy pane, the DUT response pane and the main text areas from the form size,
        /// in two modes that depend on CK_SHOW_SPY. All widths are the form width minus 721 (683 +
        /// 38); for a 1400-wide form that is 679.
        /// </summary>
        private void resize_spy_dut_ctrl()
        {
            bool checkb=true;
            // gSpyResizing_Flag is set for the whole method and cleared at its end, so a nested
            // call made while controls are being moved returns at once.
            if (Module1.gSpyResizing_Flag == 1)
                return;
            Module1.gSpyResizing_Flag = 1;

            if (CK_SHOW_SPY.Checked == checkb)
            {
                // A negative Y moves the button out of view without changing its Visible property.
                BT_CLR_MON_2.Location = new Point(156, -100);
                PN_SPY_WINDOW.Location = new Point(8, PN_REPORT_WIN.Size.Height - 123);
                BT_CLEAR_MSG.Location=new Point(2,24);
                if (CK_SHOW_PER_WIN.Checked && (TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
                {
                    PN_GRAPH_BACK.BringToFront();
                }
                else
                {
                    PN_GRAPH_BACK.SendToBack();
                }

                // Adding PN_TEXT_ZOOM to another Controls collection moves it out of its current
                // parent. The zoom control therefore sits in PN_TEXT_CTRL in spy mode and in
                // PN_TIME_WINDOW otherwise.
                PN_TEXT_CTRL.Controls.Add(PN_TEXT_ZOOM);
                PN_TEXT_ZOOM.Location = new Point(1, 5);

                if (CK_SHOW_PER_WIN.Checked)
                {
                    if ((TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER) )
                    {
                        // On the PER sub-tab with the PER window shown, the text box starts at y
                        // 224 and is 220 shorter. This leaves the top for PN_GRAPH_BACK, which is
                        // placed at y 3 near the end of this method. PN_MAC_COMMAND keeps its
                        // previous size in this case.
                        richTextBox1.Size = new Size(this.Width - 683 - 38, this.Height - 310 - 220);
                        richTextBox1.Location = new Point(8, 224);
                    }
                    else
                    {
                        PN_MAC_COMMAND.Size = new Size(this.Width - 683 - 38, this.Height - 310);
                        richTextBox1.Size = new Size(this.Width - 683 - 38, this.Height - 310); ;
                        richTextBox1.Location = new Point(8, 4);
                        set_perf_per_pow_disable();
                    }

                }
                else
                {
                    PN_MAC_COMMAND.Size = new Size(this.Width - 683 - 38, this.Height - 310-2);
                    richTextBox1.Size = new Size(this.Width - 683 - 38, this.Height - 310);
                    richTextBox1.Location = new Point(8, 4);
                    set_perf_per_pow_disable();
                }

                // The spy pane is halved only when the DUT certification checkbox is visible and
                // checked, the shell is not popped out and the response box is visible. For a
                // 1400-wide form, the full width is 1400-828 = 572 and the half width is 286.
                if ((CK_SEND_CMD_2_DUT_CERTI.Visible == checkb) && (CK_SEND_CMD_2_DUT_CERTI.Checked == checkb) &&
                    SharedData.DUTShellPop_Flag==0 )
                {
                    if (RTB_RSP_FROM_DUT.Visible)
                    {
                        BT_POPUP_SHELL.Visible = true;
                        RTB_SPY.Size = new Size((this.Width - 683 - 38 - 107) / 2, RTB_SPY.Size.Height);
                    }
                    else
                    {
                        BT_POPUP_SHELL.Visible = false;
                        RTB_SPY.Size = new Size(this.Width - 683 - 38 - 107, RTB_SPY.Size.Height);
                    }
                    
                }
                else
                {
                    BT_POPUP_SHELL.Visible = false;
                    RTB_SPY.Size = new Size(this.Width - 683 - 38 - 107, RTB_SPY.Size.Height);
                }
                // The response box always copies the spy pane's size and sits directly to its
                // right; when the spy pane is full width, it lands past the visible row.
                RTB_RSP_FROM_DUT.Size = new Size(RTB_SPY.Size.Width, RTB_SPY.Size.Height);
                RTB_RSP_FROM_DUT.Location = new Point(RTB_SPY.Location.X + RTB_SPY.Size.Width, RTB_RSP_FROM_DUT.Location.Y);

            }
            else
            {
                if ((TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST))
                {
                    BT_CLR_MON_2.Location = new Point(256, -100);
                }
                else
                {
                    BT_CLR_MON_2.Location = new Point(256, 3);
                }

                // Adding 1000 to Y pushes the spy window below the visible area instead of hiding
                // it.
                PN_SPY_WINDOW.Location = new Point(8, PN_REPORT_WIN.Size.Height -123+1000);

                PN_TIME_WINDOW.Controls.Add(PN_TEXT_ZOOM);
                PN_TEXT_ZOOM.Location = new Point(152, 5);

                if (CK_SHOW_PER_WIN.Checked)
                {
                    if ((TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER))
                    {
                        // Without the spy window, each text area regains 93 pixels of height
                        // compared with the matching spy-mode branch.
                        richTextBox1.Size = new Size(this.Width - 683 - 38, this.Height - 310 - 220 + 93);
                        richTextBox1.Location = new Point(8, 224);
                    }
                    else
                    {
                        PN_MAC_COMMAND.Size = new Size(this.Width - 683 - 38, this.Height - 310 + 93-2);
                        richTextBox1.Size = new Size(this.Width - 683 - 38, this.Height - 310 + 93); ;
                        richTextBox1.Location = new Point(8, 4);
                        set_perf_per_pow_disable();
                    }
                }
                else
                {
                    PN_MAC_COMMAND.Size = new Size(this.Width - 683 - 38, this.Height - 310 + 93-2);
                    richTextBox1.Size = new Size(this.Width - 683 - 38, this.Height - 310 +93); ;
                    richTextBox1.Location = new Point(8, 4);
                    set_perf_per_pow_disable();
                }

            }

            // RTB_LOG height follows PN_MAC_COMMAND minus 58, and loses another 50 while the RX
            // power/frequency panel is visible. That panel is then pinned 6 pixels above the
            // bottom of PN_MAC_COMMAND.
            if (PN_NST_RX_POW_FREQ.Visible)
            {
                RTB_LOG.Size = new Size(this.Width - 683 - 38 - 2, PN_MAC_COMMAND.Size.Height-58-50);
            }
            else
            {
                RTB_LOG.Size = new Size(this.Width - 683 - 38 - 2, PN_MAC_COMMAND.Size.Height-58);
            }
            PN_NST_RX_POW_FREQ.Size = new Size(RTB_LOG.Size.Width - 6, PN_NST_RX_POW_FREQ.Size.Height);
            PN_NST_RX_POW_FREQ.Location = new Point(PN_NST_RX_POW_FREQ.Location.X, PN_MAC_COMMAND.Size.Height - PN_NST_RX_POW_FREQ.Height-6);

            if (CK_SHOW_PER_WIN.Checked)
            {
                PN_GRAPH_BACK.Location = new Point(PN_GRAPH_BACK.Location.X,3);
            }
            else
            {
                // Y -300 moves the graph backdrop out of view when the PER window is off.
                PN_GRAPH_BACK.Location = new Point(PN_GRAPH_BACK.Location.X, -300);
            }


            Module1.gSpyResizing_Flag = 0;

        }

        /// <summary>
        /// resize_spy_dut_ctrl must run before the copies below, because it sets the richTextBox1
        /// and PN_MAC_COMMAND sizes they read. Graph resizing is skipped while a command is being
        /// transmitted.
        /// </summary>
        private void set_monitor_windows_disp()
        {
            resize_mfg_window();
            resize_spy_dut_ctrl();
            PN_MFG_WINDOW.Size = new Size(richTextBox1.Size.Width, richTextBox1.Size.Height);

            if (Module1.gTrasmitting_cmd == 0)
            {
                set_gw_test_result_graph_size();
            }

            // Graphs are redrawn only when the form size differs from the stored
            // gThisSizeWidth/Height; those values are not updated here.
            if ((Module1.gThisSizeWidth != this.Size.Width)||(Module1.gThisSizeHeight != this.Size.Height ) )
            {
                invalidate_gw_auto_graph();
            }
        }

        private void BT_CLR_SPY_Click(object sender, EventArgs e)
        {
            RTB_SPY.Clear();
        }

        private void CK_SHOW_SPY_CheckedChanged(object sender, EventArgs e)
        {
            set_monitor_windows_disp();
        }

        /// <summary>
        /// Runs on a worker thread. A save or open failure is reported to the user in a message
        /// box. remove_colon is applied to the timestamp so it can be used in a file name.
        /// </summary>
        private void save_spy_message()
        {
            string fname=null;
            try
            {
                DateTime dt;
                dt = DateTime.Now;
                // Invoke runs the delegate on the UI thread, because it reads TB_DUT_NAME and
                // RTB_SPY, and waits for it to finish. This guarantees fname is assigned before
                // Process.Start opens the file. The name takes the form DutPath\<DUT
                // name>_SPY_<timestamp>.txt.
                this.Invoke((MethodInvoker)delegate
                {
                    fname =  PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_SPY_" + Module1.remove_colon(dt.ToString()) + ".txt";
                    RTB_SPY.SaveFile(fname, RichTextBoxStreamType.PlainText);
                });
                Process.Start(fname);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }

        }

        private void BT_SAVE_SPY_TEXT_Click(object sender, EventArgs e)
        {
            // A project name of ".\\" or "NONE" means no project is open, so nothing is saved.
            if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE")) return;
            // Each click starts a new thread, and thr_save_spy holds only the most recent one.
            thr_save_spy = new Thread(save_spy_message);
            thr_save_spy.Start();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            close_my_popup();
            // Any exception from checking or aborting the IP-scan thread is swallowed, for example
            // when it was never created; closing continues.
            try
            {
                if (scan_ip_thr.IsAlive == true)
                {
                    scan_ip_thr.Abort();
                }

            }
            catch (Exception) { }


            // Closing is cancelled while a test runs. The user gets a message but the test is not
            // stopped.
            if (Module1.gAtest_flag == 1)
            {
                e.Cancel = true;
                MessageBox.Show("A test function is still running\nPlease stop the running function\nbefore closing the application", "Information", MessageBoxButtons.OK);
            }
            else
            {
                DialogResult result;
                // The Yes/No confirmation is asked only when a project, a DUT name and a DUT list
                // entry are all present; otherwise closing proceeds without asking.
                if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE")||(CB_DUT_LIST.Text.Length==0))
                    result = DialogResult.Yes;
                else
                    result = MessageBox.Show("Do you want to close App?", "Confirm", MessageBoxButtons.YesNo);

                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                popup_wait_win();

                // Shutdown order: block resizing, stop gateway control and Ethernet listening
                // through the flags, wait 2 s, release the instrument's remote lock if connected,
                // write the INI files, then close the DUT serial port.
                Module1.gStop_resizing = 1;
                CK_GW_CTRL.Checked = false;
                set_listen_eth_btn_stopped();

                Module1.gAtest_flag = 0;
                Module1.gSockLister_run_flag = 0;
                Module1.gStopListenProc = 1;
                set_listen_eth_btn_stopped();
                System.Threading.Thread.Sleep(2000);
                if (Module1.gRWC5020_IsConnected == 1)
                {
                    query_remote_cmd("CONF:REMOTE:LOCK OFF", 3000);
                }

                save_ini_prot_params();
                save_ini_nst();
                save_fuota_params_ini();
                // The project INI is written only when one is named; failures there and in the
                // utility INI save are ignored, so closing still completes.
                if (PrjData.PrjIniName.Equals("NONE") != true)
                {
                    try
                    {
                        save_ini_prj(PrjData.PrjIniName);
                        Module1.Sleep(2000);
                    }
                    catch (Exception) { }

                }

                try
                {
                    save_ini_util("rwc5020.ini");
                    Module1.Sleep(500);
                }
                catch (Exception) { }

                if (serialPort_dut.IsOpen == true) serialPort_dut.Close();

                remov_wait_win();
            }
        }

        /// <summary>
        /// Restores a main tab button to black Calibri 11 regular on white.
        /// </summary>
        private void set_main_bt_unsel(Button myBT)
        {
            myBT.ForeColor = Color.Black;
            myBT.Font = new Font("Calibri", 11.0F, FontStyle.Regular);
            myBT.BackColor = Color.White;
        }

        /// <summary>
        /// Highlights a main tab button in bold white. The background comes from the checked colour
        /// radio button, and blue is used when none of the three is checked.
        /// </summary>
        private void set_main_bt_sel(Button myBT)
        {

            myBT.ForeColor = Color.White;
            myBT.Font = new Font("Calibri", 11.0F, FontStyle.Bold);
            if (RB_BLUE.Checked)
            {
                myBT.BackColor = Color.Blue;
            }
            else
                if (RB_GRAY.Checked)
                {
                    myBT.BackColor = Color.DimGray;
                }
                else
                    if (RB_GREEN.Checked)
                    {
                        myBT.BackColor = Color.DarkGreen;
                    }
                    else
                    {
                        myBT.BackColor = Color.Blue;
                    }
        }

        /// <summary>
        /// Before changing the highlight, saves the certification parameters of all five regions
        /// and the performance parameters, but only when a project is open. Then exactly one button
        /// is highlighted to match the selected tab, or none if the tab is not one of the four.
        /// </summary>
        private void set_main_button_color()
        {

            if (!(PrjData.PrjName.Equals("NONE")) && !(PrjData.PrjName.Equals(".\\")))
            {

                cert_save_eu_test_params(Module1.gEuCerti_Title_idx);
                cert_save_us_test_params(Module1.gUsCerti_Title_idx);
                cert_save_as_test_params(Module1.gAsCerti_Title_idx);
                cert_save_in_test_params(Module1.gInCerti_Title_idx);
                cert_save_sk_test_params(Module1.gSkCerti_Title_idx);
                save_prv_perf_params();

            }


            set_main_bt_unsel(BT_SEL_PERF_TAB);
            set_main_bt_unsel(BT_SEL_CERTI_TAB);
            set_main_bt_unsel(BT_SEL_LINK_LOG_TAB);
            set_main_bt_unsel(BT_SEL_UTIL_TAB);

            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
            {
                set_main_bt_sel(BT_SEL_LINK_LOG_TAB);
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                set_main_bt_sel(BT_SEL_PERF_TAB);
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                set_main_bt_sel(BT_SEL_CERTI_TAB);
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
            {
                set_main_bt_sel(BT_SEL_UTIL_TAB);
            }
        }


        /// <summary>
        /// While gDisp_thread_flag is 1, the click only shows the wait window. While a test runs,
        /// it is ignored silently. Setting SelectedTab raises SelectedIndexChanged, which leads to
        /// main_menu_tab_sel.
        /// </summary>
        private void BT_SEL_PERF_TAB_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            if (Module1.gAtest_flag == 0)
            {
                TAB_MAIN_MENU.SelectedTab = TAB_PERF;

            }
        }

        private void BT_SEL_CERTI_TAB_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            if (Module1.gAtest_flag == 0)
            {
                TAB_MAIN_MENU.SelectedTab = TAB_LORA_CERTI;

            }

        }

        private void BT_SEL_LINK_LOG_TAB_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            if (Module1.gAtest_flag == 0)
            {
                TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;
            }
        }

        private void BT_SEL_UTIL_TAB_Click(object sender, EventArgs e)
        {
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }
            if (Module1.gAtest_flag == 0)
            {
                TAB_MAIN_MENU.SelectedTab = TAB_UTIL;
            }

        }

        /// <summary>
        /// Runs the tab-change sequence with gChangingMainMenuFlag set to 1 throughout. The steps
        /// are: close popups, stop remote view, save parameters and update button colours, refresh
        /// the class list and stop the instrument link if connected. It then sets up the chosen
        /// tab's sub-menu, resets text zoom to 1 and removes any wait window.
        /// </summary>
        private void main_menu_tab_sel()
        {
            int default_zoom_idx = 1;
            if (Module1.gAtest_flag == 1)
            {
                return;
            }
            Module1.gChangingMainMenuFlag = 1;

            close_my_popup();
            // Unchecking CK_RMON_EN raises its CheckedChanged handler, which stops timer_rmon and
            // resets the button text.
            if (BT_REMOTE_VIEW.Text.Contains("Stop"))
                CK_RMON_EN.Checked = false;
            set_main_button_color();
            set_class_list_ato_menu();
            if ( (Module1.gRWC5020_IsConnected != 0) && (  BT_CON_STATUS_TXT.Text.Contains("CONNECTED")))
                send_link_stop_cmd();

            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                set_cert_menu_ato_sub();
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                set_perf_menu_ato_sub();
            else if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                set_link_menu_ato_sub();
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                set_util_menu_ato_sub();

            set_config_display_status_bar();
            NUM_TEXT_ZOOM.Value = (decimal)default_zoom_idx;
            set_text_zoom((float)(NUM_TEXT_ZOOM.Value));
            remov_wait_win();
            Module1.gChangingMainMenuFlag = 0;

        }

        /// <summary>
        /// Tab changes made while a project INI is being opened skip the whole switch sequence.
        /// </summary>
        private void TAB_MAIN_MENU_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Module1.gOpeningPrjIniFlag == 1) return;
            main_menu_tab_sel();
        }

        /// <summary>
        /// Opens the captured file with its associated program; an empty or missing path is
        /// ignored.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(TB_CAPTURED_FNAME.Text);
            }
            catch (Exception) { }

        }

        private void BT_PN_CINFIG_CLOSE_Click(object sender, EventArgs e)
        {
            PN_CONFIG.Visible = false;
        }

        /// <summary>
        /// Each check opens a new Form_rmon when the new-window option is set. The timer interval
        /// is NUM_RMON_INTVAL in milliseconds. SharedData.CK_SHOW_RMON mirrors the state so that
        /// timer_rmon_Tick can detect when another window turns it off.
        /// </summary>
        private void CK_RMON_EN_CheckedChanged(object sender, EventArgs e)
        {
            Form_rmon form1;
            form1 = null;
            if (CK_RMON_EN.Checked)
            {
                if (CK_REMOTE_NEW_WIN.Checked)
                {
                    form1 = new Form_rmon();
                    form1.Show();
                }

                SharedData.CK_SHOW_RMON.Checked = true;
                timer_rmon.Interval = (int)NUM_RMON_INTVAL.Value;
                timer_rmon.Enabled = true;
                timer_rmon.Start();
                BT_REMOTE_VIEW.Text = "Stop Remote View";
            }
            else
            {

                SharedData.CK_SHOW_RMON.Checked = false;
                timer_rmon.Stop();
                timer_rmon.Enabled = false;
                BT_REMOTE_VIEW.Text = "Start Remote View";
            }
        }

        /// <summary>
        /// Refreshes the remote screen at 800x480 when remote view is on, or on the logging tab
        /// when its screen option is checked. When SharedData.CK_SHOW_RMON has been cleared,
        /// unchecking CK_RMON_EN here also stops the timer.
        /// </summary>
        private void timer_rmon_Tick(object sender, EventArgs e)
        {
            bool checkb=true;
            if (CK_RMON_EN.Checked == checkb)
            {
                Module1.gwidth = 800;
                Module1.gheight = 480;
                show_screen();
            }
            else if ((TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG) && CK_SHOW_RMT_SCR_IN_LOGGING.Checked)
            {
                Module1.gwidth = 800;
                Module1.gheight = 480;
                show_screen();
            }

            if (SharedData.CK_SHOW_RMON.Checked == false)
            {
                CK_RMON_EN.Checked = false;
                timer_rmon.Stop();
                timer_rmon.Enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the recent-project menu from keys PRJ_0, PRJ_1, ... in section LAST_PRJ, with
        /// at most 7 items. Each item's Click opens its text as a project through
        /// BT_OPEN_PRJ_Click.
        /// </summary>
        private void update_last_prj_list(string fname)
        {
            string b;
            ToolStripMenuItem c;
            myini.INI ini = null;
            b = null;
            c = null;

            ini = new myini.INI(fname);
            try
            {
                projectListToolStripMenuItem1.DropDownItems.Clear();
                b = "";
                int i=0;
                int j=0;
                for (i = 0; i < 7; i++)
                {
                    // j advances only after a usable entry, so the first empty or ".\\" key is
                    // re-read for all remaining passes. With PRJ_0 = "A" and PRJ_1 empty, only "A"
                    // is listed and PRJ_2 is never read.
                    b = (ini.readINI("LAST_PRJ", "PRJ_" + j.ToString(), ""));
                    try
                    {
                        if ((b.Length > 0) && (b.Equals(".\\") != true))
                        {
                            {
                                c = new ToolStripMenuItem();
                            }

                            c.Text = b;
                            c.Click += new EventHandler(BT_OPEN_PRJ_Click);
                            projectListToolStripMenuItem1.DropDownItems.Add(c);
                            j = j + 1;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception) { }
            // The INI object is disposed even when reading fails, because every exception above is
            // caught.
            ini.Dispose();
        }
    }
}
