using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        

        private void BT_RUN_FUOTA_CERTI_TEST_Click(object sender, EventArgs e)
        {
            if (rwc.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                return;
            }

            if (PrjData.PrjName.Equals("NONE"))
            {
                System.Windows.Forms.MessageBox.Show("Please create or open project, first");
                return;
            }

            if (PrjData.DutName.Equals("NONE") || GetText(CB_DUT_LIST).Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please create DUT, first");
                return;
            }

            if (rwc.gRWC5020_IsConnected == 0)
            {
                System.Windows.Forms.MessageBox.Show(MSG_RWC502x_NOT_CONNECTED);
                return;
            }

            Button UI_this = BT_RUN_FUOTA_CERTI_TEST;

            close_my_popup();

            rwc.gTotalElpsTime = 0;
            rwc.gTotalTimeEn = 1;

            if (!IF_PRJ_VALID())
            {
                return;
            }

            if (check_connection_valid_proj() == -1) { return; }

            if (UI_this.Text.Contains("START"))
            {
                RptChrome.Visible = false;
                RptChrome.SendToBack();

                int lic_ck_res = ck_band_lic();

                if (lic_ck_res != 0)
                {
                    string msg = lic_ck_res == 1 ? "400 MHz)" : "900 MHz)";
                    System.Windows.Forms.MessageBox.Show("No BAND Option license(" +msg);
                    return;
                }

                if (rwc.gTestWoEquip != 1 && rwc.gRWC5020_IsConnected == 0)
                {
                    System.Windows.Forms.MessageBox.Show(MSG_RWC502x_NOT_CONNECTED);
                    return;
                }

                certCtrl CCUR = get_cur_certctrl(CERT_SELETIVE);

                if (CCUR == null) return;

                if (CCUR.ck_testing_items[9] && LB_FUOTA_BIN_FNAME.Text.Equals(".bin"))
                {
                    System.Windows.Forms.MessageBox.Show("Item 5.1 is checked.\nBut NO bin file is selected\nNeed to select a binary to test item 5.1");
                    return;
                }

                rwc.gProgRunningFlag = 1;
                UI_this.Text = "STOP";
                UI_this.Enabled = false;
                system_change_bt_img_to(UI_this, img_btn_stop);
                rwc.gRunStat = rwc.RUNNING_UTIL_FUOTA;

                rwc.gAtest_flag = 1;
                thr_auto_fuota = new System.Threading.Thread(new System.Threading.ThreadStart(StartLoraFuotaCertAutoThread));
                thr_auto_fuota.Start();
                timer_stop_mon.Start();
                UI_this.Enabled = true;
 
            }
            else if (UI_this.Text.Contains("STOP"))
            {
                UI_this.Enabled = false;
                rwc.gRunStat = rwc.RUNNING_UTIL_FUOTA;
                system_change_bt_img_to(UI_this, img_btn_run);
                UI_this.Text = "Waiting...";
                rwc.gAtest_flag = 0;

                set_rx_gain_warn_win_invisible();
            }
        }

        private void SHOW_NO_LIC_MSG_BOX()
        {
            System.Windows.Forms.MessageBox.Show("Sorry, your RWC502x is not licensed for current function or testing.\n\nField upgrades are available.\nPlease contact your distributor for assistance.");
        }

        private void set_nrt_freq_view_ck_all_enable()
        {
            for (int ch = 0; ch < CK_GW_AUTO_SHOW_RESULT_F.Length; ch++)
            {
                rwc.Dlg_SetCk(CK_GW_AUTO_SHOW_RESULT_F[ch], true);
            }
        }

        private void set_nrt_freq_view_ck_all_disable()
        {
            for (int ch = 0; ch < CK_GW_AUTO_SHOW_RESULT_F.Length; ch++)
            {
                rwc.Dlg_SetCk(CK_GW_AUTO_SHOW_RESULT_F[ch], false);
            }
        }

        private void set_nrt_sf_view_ck_all_enable()
        {
            for (int ch = 0; ch < CK_GW_AUTO_SHOW_RESULT_SF.Length; ch++)
            {
                rwc.Dlg_SetCk(CK_GW_AUTO_SHOW_RESULT_SF[ch], true);
            }
        }

        private void set_nrt_sf_view_ck_all_disable()
        {
            for (int ch = 0; ch < CK_GW_AUTO_SHOW_RESULT_SF.Length; ch++)
            {
                rwc.Dlg_SetCk(CK_GW_AUTO_SHOW_RESULT_SF[ch], false);
            }
        }

        private void BT_CREATE_REPORT_Click(object sender, EventArgs e)
        {
            close_my_popup();

            System.Windows.Forms.SaveFileDialog fdlg_for_report = new System.Windows.Forms.SaveFileDialog();

            if (PrjData.PrjName.Equals("NONE"))
            {
                System.Windows.Forms.MessageBox.Show("Please create or open project, first");
                return;
            }

            if (PrjData.DutName.Equals("NONE") || GetText(CB_DUT_LIST).Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please create DUT, first");
                return;
            }

            if (rwc.gRWC5020_IsConnected == 0)
            {
                System.Windows.Forms.MessageBox.Show(MSG_RWC502x_NOT_CONNECTED);
                return;
            }

            if (GetText(BT_CREATE_REPORT).Contains("CREATE REPORT"))
            {
                rwc.gGenReport = 1;

                if (rwc.selected_main_menu == rwc.MAIN_MENU_CERT)
                {
                    string cert_str = "";

                    try
                    {
                        if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
                        {
                            if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_EU_TEST_RESULT_STR;
                            }                                
                            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_US_TEST_RESULT_STR;
                            }
                            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_SK_TEST_RESULT_STR;
                            }
                            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_KR_TEST_RESULT_STR;
                            }
                            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_IN_TEST_RESULT_STR;
                            }
                            else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_AS_TEST_RESULT_STR;
                            }
                        }

                        else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
                        {

                            if (LB_CFG_REGION.Text.Contains("EU_8"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }

                            else if (LB_CFG_REGION.Text.Contains("EU_4"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }

                            else if (LB_CFG_REGION.Text.Contains("US"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }

                            else if (LB_CFG_REGION.Text.Contains("RU"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }

                            else if (LB_CFG_REGION.Text.Contains("AU"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }

                            else if (LB_CFG_REGION.Text.Contains("IN"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }
                            else if (LB_CFG_REGION.Text.Contains("AS"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }

                            else if (LB_CFG_REGION.Text.Contains("KR") && LB_CFG_LORA_OP.Text.Contains("SK"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }
                            else if (LB_CFG_REGION.Text.Contains("KR") && LB_CFG_LORA_OP.Text.Contains("WAN"))
                            {
                                if (!rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX])
                                {
                                    SHOW_NO_LIC_MSG_BOX(); return;
                                }

                                cert_str = CERT_ALL_TEST_RESULT_STR;
                            }
                        }

                        fdlg_for_report.FileName = PrjData.DutName + cert_str;
                        fdlg_for_report.FileName = get_report_fname("cert");

                        if (fdlg_for_report.FileName.Length == 0)
                        {
                            return;
                        }
                    }

                    catch(Exception)
                    {
                    }
                }
                else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                {
                    if (TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)
                    {
                        perf.gPerGraphXleft = perf.gPerGraphXleft > NUM_GRH_XLEFT.Maximum ? (int)(NUM_GRH_XLEFT.Maximum) : perf.gPerGraphXleft < NUM_GRH_XLEFT.Minimum ? (int)(NUM_GRH_XLEFT.Minimum) : perf.gPerGraphXleft;
                        if(perf.gPerGraphXleft<= NUM_GRH_XLEFT.Maximum && perf.gPerGraphXleft >= NUM_GRH_XLEFT.Minimum) NUM_GRH_XLEFT.Value = perf.gPerGraphXleft;
                        if(perf.gPerGraphXRight <= NUM_GRH_XRIGHT.Maximum && perf.gPerGraphXRight >= NUM_GRH_XRIGHT.Minimum)NUM_GRH_XRIGHT.Value = perf.gPerGraphXRight;
                        
                        try
                        {
                            if (!rwc.Lora_lic_val[rwc.LIC_EDT_IDX] && !rwc.Lora_lic_val[rwc.LIC_GWT_IDX])
                            {
                                System.Windows.Forms.MessageBox.Show("Sorry, you have no license");
                                return;
                            }
                            {
                                if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                                {
                                    fdlg_for_report.FileName = PrjData.DutName + PERF_PER_ED_TEST_RESULT_STR;
                                }
                                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                                {                                    
                                    fdlg_for_report.FileName = PrjData.DutName + PERF_PER_GW_TEST_RESULT_STR;
                                }
                                else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
                                {
                                    fdlg_for_report.FileName = PrjData.DutName + PERF_PER_NS_TEST_RESULT_STR;
                                }
                            }
                            
                        }
                        catch (Exception)
                        {
                        }

                        LB_PERF_SENS_RX1_Click(sender, e);

                        System.Threading.Thread.Sleep(500);

                        fdlg_for_report.FileName = get_report_fname("perf_per");
                       
                        save_pnimg_to_file(PN_DRAW_PER, System.IO.Path.Combine(this.gDutReportImgPath, RESULT_BMP_FNAME_PER));

                        {
                            if (LB_CFG_CLASS.Text.Contains("Class A") && LB_PERF_TX_POWER.ForeColor != Color.Black)
                            {
                                save_pnimg_to_file(PN_DRAW_TPOW_CHIDX, System.IO.Path.Combine(this.gDutReportImgPath, RESULT_BMP_FNAME_POW));
                                save_pnimg_to_file(PN_DRAW_TPOW_PIDX, System.IO.Path.Combine(this.gDutReportImgPath, RESULT_BMP_FNAME_POW2));
                            }
                        }
                        if (fdlg_for_report.FileName.Length == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("The report file name is not valid");
                            return;
                        }
                    }
                    else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
                    {
                        if (CK_ADD_NRT_DATA_ALSO.Checked)
                        {
                            DialogResult DLGRES0 = System.Windows.Forms.MessageBox.Show("\"Add data\" option is checked.\nIt can take quite long time to complete generation result doc.\nDo yu want to keep it checked?",
                            "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (System.Windows.Forms.DialogResult.No == DLGRES0)
                            {
                                CK_ADD_NRT_DATA_ALSO.Checked = false;
                            }
                        }

                        if (rwc.gAtest_flag == 0)
                        {
                            if (LB_GW_AUTO_TX_TABLE.ForeColor == Color.Black && LB_GW_AUTO_SENS.ForeColor == Color.Black &&
                            LB_GW_AUTO_RSSI.ForeColor == Color.Black && LB_GW_AUTO_FOFS.ForeColor == Color.Black &&
                            LB_GW_AUTO_CW_INF.ForeColor == Color.Black)
                            {
                                return;
                            }

                            fdlg_for_report.FileName = PrjData.DutName + PERF_GW_AUTO_TEST_RESULT_STR;

                            CK_SHOW_DW_RESULT_TEXT.Checked = false;
                            rwc.gCreatingGwtNrtReport = 1;
                            set_nrt_freq_view_ck_all_enable();
                            set_nrt_sf_view_ck_all_enable();
                            rwc.gCreatingGwtNrtReport = 0;
                        }

                        fdlg_for_report.FileName = get_report_fname("perf_nrt");

                        if (fdlg_for_report.FileName.Length == 0)
                        {
                            return;
                        }
                    }

                    else if (TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
                    {
                        if (rwc.gAtest_flag == 0)
                        {
                            fdlg_for_report.FileName = PrjData.DutName + PERF_LBT_TEST_RESULT_STR;
                        }

                        fdlg_for_report.FileName = get_report_fname("perf_lbt");

                        if (fdlg_for_report.FileName.Length == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("The report file name is not valid");
                            return;
                        }
                    }
                }

                else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                {
                    if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
                    {
                        fdlg_for_report.FileName = get_report_fname("fuota_cert");
                    }

                    else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
                    {
                        fdlg_for_report.FileName = get_report_fname("fuota_rwc");
                    }

                    if (fdlg_for_report.FileName.Length == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("The report file name is not valid");
                        return;
                    }
                }

                PRG_CREATING_DOC.Visible = true;
                rwc.gTimer_stop_mon_flag = 1;
                timer_stop_mon.Start();

                BT_CREATE_REPORT.Text = "CREATING...";
                BT_CREATE_REPORT.Enabled = false;
                rwc.gGenReport = 1;

                thr_gen = new System.Threading.Thread(new System.Threading.ThreadStart(StartGenReport));
                thr_gen.Start();
            }

            rwc.gCreatingGwtNrtReport = 0;
            rwc.gwt_nrt_result_update_wait_flag = 0;
        }

        private void save_pnimg_to_file(Panel PN, string fname)
        {
            try
            {
                if (PN == PN_DRAW_TPOW_CHIDX || PN == PN_DRAW_TPOW_PIDX)
                {
                    if (BT_STRECH_PER_GRAPH.Text == "◎") { PN_GRAPH_POW.Dock = DockStyle.None; }
                    
                    if (PN == PN_DRAW_TPOW_CHIDX)
                    {
                        PN_GRAPH_POW.Panel2Collapsed = true;
                    }
                    else if (PN == PN_DRAW_TPOW_PIDX)
                    {
                        PN_GRAPH_POW.Panel1Collapsed = true;
                    }
                }
                else if (PN == PN_DRAW_PER)
                {
                    if (BT_STRECH_PER_GRAPH.Text == "◎") { PN_DRAW_PER.Dock = DockStyle.None; }
                }

                PN.BorderStyle = BorderStyle.None;
                PN.Invalidate();
                using (Bitmap bm = new Bitmap(PN.ClientSize.Width+2, PN.ClientSize.Height+2)) { PN.DrawToBitmap(bm, PN.ClientRectangle); bm.Save(fname); }
                PN.BorderStyle = BorderStyle.FixedSingle;

                if (PN == PN_DRAW_TPOW_CHIDX || PN == PN_DRAW_TPOW_PIDX)
                {
                    if (BT_STRECH_PER_GRAPH.Text == "◎") { PN_GRAPH_POW.Dock = DockStyle.Fill; }
                    PN_GRAPH_POW.Panel2Collapsed = false;
                    PN_GRAPH_POW.Panel1Collapsed = false;
                }
                else if (PN == PN_DRAW_PER)
                {
                    if (BT_STRECH_PER_GRAPH.Text == "◎") { PN_DRAW_PER.Dock = DockStyle.Fill; }
                }
            }
            catch (Exception){}
            System.Threading.Thread.Sleep(100);
        }

        private void save_pnimg_to_file2(Panel PN, string fname, int resize_x, int resize_y)
        {
            PN.Size = new System.Drawing.Size(resize_x, resize_y);
            try
            {
                PN.BorderStyle = BorderStyle.None;
                PN.Invalidate();
                Bitmap bm = new Bitmap(PN.ClientSize.Width + 2, PN.ClientSize.Height + 2);
                PN.DrawToBitmap(bm, PN.ClientRectangle);
                bm.Save(fname);
                PN.BorderStyle = BorderStyle.FixedSingle;
            }
            catch (Exception) { }

            PN.Invalidate();
            System.Threading.Thread.Sleep(100);
        }

        private void copy_pnimg_to_clipbd(Panel PN, int resize_x, int resize_y)
        {
            int org_x = PN.Size.Width;
            int org_y = PN.Size.Height;
            Bitmap btmp = new Bitmap(resize_x, resize_y);
            try
            {
                PN.Size = new System.Drawing.Size(resize_x, resize_y);
                PN.Invalidate();
                PN.DrawToBitmap(btmp, PN.ClientRectangle);
                System.Threading.Thread.Sleep(100);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Fail to draw bitmap " + PN.Text);
            }

            try
            {
                Clipboard.SetDataObject(btmp);
            }
            catch (Exception)
            {
                System.Windows.Forms.MessageBox.Show("Fail to copy bitmap " + PN.Text);
            }

            PN.Size = new System.Drawing.Size(org_x, org_y);
            PN.Invalidate();
            System.Threading.Thread.Sleep(100);
        }
#if true
        private void just_take_time(string str)
        {
            SetText(TB_STATUS, str);
            System.Threading.Thread.Sleep(300);
        }
#endif
        private void gui_disable_buttons_4_gen_doc()
        {
            set_cert_run_btns_false();
            gui_disable_all_main_menu();
            gui_disable_all_util_menu();
            gui_disable_all_perf_run();

            rwc.Dlg_Visible(PRG_CREATING_DOC, true);
            rwc.Dlg_Enable(CB_DUT_LIST, false);
            rwc.Dlg_Enable(BT_NEW_DUT, false);
            rwc.Dlg_Enable(GB_PERF_SENS_TEST_COND, false);
            rwc.Dlg_Enable(BT_CREATE_REPORT, false);
            rwc.Dlg_Enable(BT_OPEN_REPORT, false);
            rwc.Dlg_Enable(BT_CON_STATUS_TXT, false);
            rwc.Dlg_Enable(PN_CONNECT_SETUP, false);
            rwc.Dlg_Enable(GRB_DORRIBEX_CON, false);
            disabled_menu_bar();
        }
        private void cpy_clipbd_paste_to_rtb(RichTextBox RTB, string linefeed)
        {
            RTB.SelectionStart = RTB.Text.Length;
            RTB.ScrollToCaret();
            RTB.Paste();
            RTB.AppendText(linefeed);
            RTB.ScrollToCaret();
        }
        private void copy_image_to_report_rtb(int flag, Image img)
        {            
            if (img == null) return;
            System.Windows.Forms.Clipboard.SetDataObject(img);
            if (flag == MAIN_TEXT)
            {                
                cpy_clipbd_paste_to_rtb(richTextBox1, "\n\n");
            }
            else  if (flag == TMP_TEXT)
            {
                RTB_TMP.AppendText("\n\t\t\t\t");
                cpy_clipbd_paste_to_rtb(RTB_TMP, "\n");
            }
            else if (flag == SUMMARY_TEXT)
            {
                RTB_SUMMARY.AppendText("\n\t\t\t\t");
                cpy_clipbd_paste_to_rtb(RTB_SUMMARY, "\n");
            }
            else if (flag == BOTH_SHOWBOX_TMP_IMG)
            {
                RTB_TMP.AppendText("\n\t\t\t\t");
                cpy_clipbd_paste_to_rtb(RTB_TMP, "\n\n");
                System.Threading.Thread.Sleep(200);
                richTextBox1.AppendText("\n\t\t\t\t");
                cpy_clipbd_paste_to_rtb(richTextBox1, "\n\n");
            }

            System.Threading.Thread.Sleep(200);
            try { Clipboard.Clear(); }
            catch (Exception) { }
        }

        /// <summary>
        /// Pastes the image file fname into the report box that flag names, as
        /// copy_image_to_report_rtb does (RTB_TMP for TMP_TEXT, RTB_SUMMARY for SUMMARY_TEXT,
        /// richTextBox1 otherwise), followed by linefeed. With w and h above 0 the image is scaled
        /// to w x h first. A file that cannot be read adds nothing.
        /// </summary>
        private void open_img_file_and_paste_to_rtb(int flag, string fname, int w, int h, string linefeed)
        {
            RichTextBox RTB = (flag == TMP_TEXT) ? RTB_TMP : (flag == SUMMARY_TEXT) ? RTB_SUMMARY : richTextBox1;
            Bitmap bm = null;
            try
            {
                // The image is copied out of the file at once, so the file is not left locked.
                using (Image img = Image.FromFile(fname))
                {
                    bm = (w > 0 && h > 0) ? new Bitmap(img, w, h) : new Bitmap(img);
                    System.Windows.Forms.Clipboard.SetDataObject(bm);
                }
            }
            catch (Exception)
            {
                return;
            }
            cpy_clipbd_paste_to_rtb(RTB, linefeed);
            try { Clipboard.Clear(); }
            catch (Exception) { }
            bm.Dispose();
        }

        /// <summary>
        /// Deletes the chart bitmaps that add_chart_graph pastes into a report (tmp0 to tmp2, gw,
        /// per, pow and pow2) from the report image folder. A missing or locked file is left.
        /// </summary>
        private void del_temp_bmps()
        {
            foreach (string bmp in new string[] { RESULT_BMP_FNAME_0, RESULT_BMP_FNAME_1, RESULT_BMP_FNAME_2, RESULT_BMP_FNAME_GW, RESULT_BMP_FNAME_PER, RESULT_BMP_FNAME_POW, RESULT_BMP_FNAME_POW2 })
            {
                try { File.Delete(Path.Combine(gDutReportImgPath, bmp)); }
                catch (Exception) { }
            }
        }

#if true
        private void add_chart_graph(int img_idx, int rtb_flag)
        {
            int img_w = 620;
            int img_h = 360;

            int img_w_2 = (int)(img_w * 2 / 3);
            int img_h_2 = (int)(img_h * 2 / 3);

            string share_file_path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

            if (richTextBox1.InvokeRequired || RTB_SUMMARY.InvokeRequired)
            {
                AddChartDelegate ac = new AddChartDelegate(add_chart_graph);
                this.Invoke(ac,img_idx, rtb_flag);
            }
            else
            {
                if (rtb_flag < 10000)
                {
                    Image img = null;
                    if (img_idx == PASTE_RSLT0_IMG)
                    {
                        openFileDialog1.FileName = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_0);

                        open_img_file_and_paste_to_rtb(rtb_flag, openFileDialog1.FileName, img_w_2, img_h_2, "\n\t\t");
                    }
                    else if (img_idx == PASTE_RSLT1_IMG)
                    {
                        openFileDialog1.FileName = Path.Combine (gDutReportImgPath, RESULT_BMP_FNAME_1);
                        open_img_file_and_paste_to_rtb(rtb_flag, openFileDialog1.FileName, img_w_2, img_h_2, "\n\t\t");
                    }
                    else if (img_idx == PASTE_RSLT2_IMG)
                    {
                        openFileDialog1.FileName = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_2);
                        open_img_file_and_paste_to_rtb(rtb_flag, openFileDialog1.FileName, img_w_2, img_h_2, "\n\t\t");
                    }
                    else if (img_idx == PASTE_PERF_GW_IMG)
                    {
                        openFileDialog1.FileName = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_GW);
                        open_img_file_and_paste_to_rtb(rtb_flag, openFileDialog1.FileName, 0, 0, " ");
                    }
                    else if (img_idx == PASTE_PERF_PER_IMG)
                    {
                        openFileDialog1.FileName = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_PER);
                        open_img_file_and_paste_to_rtb(rtb_flag, openFileDialog1.FileName, 0, 0, "\n ");
                    }
                    else if (img_idx == PASTE_PERF_POW_IMG)
                    {
                        openFileDialog1.FileName = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_POW);
                        open_img_file_and_paste_to_rtb(rtb_flag, openFileDialog1.FileName, 0, 0, "\n ");
                    }
                    else if (img_idx == PASTE_PERF_POW2_IMG)
                    {
                        openFileDialog1.FileName = Path.Combine(gDutReportImgPath, RESULT_BMP_FNAME_POW2);
                        open_img_file_and_paste_to_rtb(rtb_flag, openFileDialog1.FileName, 0, 0, " ");
                        myAddText(richTextBox1, rtb_flag, "\n");
                    }

                    if (img_idx == RWC5020_IMG)
                    {
                        try
                        {
                            if (rwc.gUSED_EQUIP.Contains("5020M")) img = img_5020m_face;
                            else if (rwc.gUSED_EQUIP.Contains("5021P")) img = img_5021p_face;
                            else img = img_5020b_face;
                            copy_image_to_report_rtb(rtb_flag, img);
                        }
                        catch
                        { }

                    }
                    else if (img_idx == PERF_CW_SET_IMG)
                    {
                        img = img_gwt_nrt_w_2020; //CW EQUIP
                        copy_image_to_report_rtb(rtb_flag, img);
                    }
                    else if (img_idx == PERF_LOGO_IMG)
                    {
                        img = img_perf_logo;
                        copy_image_to_report_rtb(rtb_flag, img);
                    }
                    else if (img_idx == EU_CERTI_LOGO_IMG)
                    {
                        img = img_cert_logo;
                        copy_image_to_report_rtb(rtb_flag, img);
                    }
                    else if (img_idx == SK_CERTI_LOGO_IMG)
                    {
                        img = img_sk_cert_logo;
                        copy_image_to_report_rtb(rtb_flag, img);
                    }
                    else if (img_idx == REPORT_HEADER_IMG)
                    {
                        img = img_report_header;
                        copy_image_to_report_rtb(rtb_flag, img);
                    }
                }
            }
        }
#endif
        }
}
