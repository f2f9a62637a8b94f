/*
 * Runs and stops the manufacturing test and supports the screens around it: saving and clearing
 * results, highlighting the active flow stage, hex payload entry, colour themes, certification
 * packet counts, criteria stepping, channel masks and TX power targets. Starting a run checks the
 * connection, the band licence and the instrument's reply to the "*IDN?" query, in that order. It
 * then sends the lock and run commands, syncs parameters and starts the logging and monitor
 * timers. The flag gAtest_flag is shared state: set to 1 while a test runs, it blocks theme
 * changes, some parameter saves and power range checks. The paint handler draws only while
 * timer_mfg_logging is enabled, and it picks a box from gCurrMfgState, which set_mfg_run_params
 * updates.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.IO.Ports;
using System.Drawing.Drawing2D;  // For HatchStyle
using System.Xml.Serialization;
using Newtonsoft.Json;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using static LoRa.Module1;

namespace LoRa
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Acts as a toggle keyed on the button text: text containing "RUN" starts a test and text
        /// containing "STOP" stops it. Text containing neither does nothing beyond the shared
        /// checks at the top.
        /// </summary>
        private void BT_RUN_UTIL_MFG_Click(object sender, EventArgs e)
        {
	       
	            int	cmdTimeout = 3000;
                int retVal = 0;

	            string idn = null;
            
	        
                // While gDisp_thread_flag is 1, the click only shows the wait popup and returns;
                // otherwise any open popup is closed first.
                if(gDisp_thread_flag==1) { popup_wait_win(); return ; } else {close_my_popup();}

                // The total elapsed time is reset and enabled before the connection check, so a
                // click that fails the check still leaves the counter at zero.
                gTotalElpsTime = 0;
                gTotalTimeEn = 1;
                
                idn = "";
 
                // A return of -1 from check_connection_valid_proj aborts the click before any
                // command is sent.
                if ((check_connection_valid_proj()==-1)) return  ;


	            if (BT_RUN_UTIL_MFG.Text.Contains("RUN"))
	            {
                    // Any nonzero result blocks the run. A result of 1 reports the 400 MHz band
                    // and any other nonzero value reports 900 MHz. The closing parenthesis is part
                    // of BandStr, so the message reads "No BAND Option license(400 MHz)".
                    int retCkBand = ck_band_freq_lic();

                    if (retCkBand != 0)
                    {
                        String BandStr;
                        
                        if (retCkBand == 1) { BandStr = "400 MHz)"; } else { BandStr = "900 MHz)"; } 
                        MessageBox.Show("No BAND Option license(" + BandStr);
                        return;
                    }

		            popup_wait_win(); //2017.10.13
		
                    // An empty reply takes the unconnected-status path and skips the flags and
                    // commands below. The panel, timers and wait-window removal after this if/else
                    // run in both cases.
                    idn = query_idn("*IDN?", (ushort)cmdTimeout);
                    if ( idn.Length == 0 )
	                {
                        system_setup_rwc5020_stat_uncon();
                        
	                }
	                else
	                {
                    	// gAtest_flag = 1 is what the theme, repeat-number and power-range
                    	// handlers below check to stay inactive during a run.
                    	gProgRunningFlag = 1;

                        gAtest_flag = 1;
                        gui_disable_buttons_4_run_mfg();//2017.12.06
                        
	            	    // The leading spaces only pad the label; the branches match with Contains,
	            	    // so the padding does not affect which branch runs next click.
	            	    BT_RUN_UTIL_MFG.Text =  "       STOP" ;
	                    system_change_bt_img_to(BT_RUN_UTIL_MFG, 106);
	                

                        // The remote lock command is sent only when the serial label does not
                        // contain "RWC5020M".
                        if (!LB_SERIAL.Text.Contains("RWC5020M"))
                            query_remote_cmd(new string(lora_conf_remote_lock), (ushort)cmdTimeout);
		                   
		                sync_param_btw_pc_2_rwc5020();

                        popup_wait_win(); //2017.10.13,over 5sec

                        // The run command is sent last, after the lock and the parameter sync, and
                        // with the same 3000 ms timeout as the other queries.
                        query_remote_cmd(new string(lora_conf_nst_mfg_run), (ushort)cmdTimeout); // 2080 cmd == busy flag mfg test ON
		                // The button is left enabled so the same control can be clicked again to
		                // take the STOP branch.
		                BT_RUN_UTIL_MFG.Enabled = true;
	                }
	            
                    PN_MFG_FLOW_IMG_TRANSP.Visible = true;
                    mfg_state_validate();

                    //2018.02.05
                    timer_mfg_logging.Enabled = true;
                    // Enabling this timer also turns on the stage highlight, because the paint
                    // handler reads timer_mfg_logging.Enabled.
                    timer_mfg_logging.Start();
                    begin_timer_total_test_time();
                    //2019.03.27
                    timer_stop_mon.Start();
                    // Removes the wait window opened before the IDN query and again before the run
                    // command.
                    remov_wait_win();
	            } 

                else if (BT_RUN_UTIL_MFG.Text.Contains("STOP"))
	            {
		            // The button is disabled with "Waiting" text; stop_auto_mp_test is the method
		            // in this file that re-enables it and sets the RUN text and image.
		            gProgRunningFlag = 0;

		            BT_RUN_UTIL_MFG.Enabled = false;
		            BT_RUN_UTIL_MFG.Text =        "   Waiting" ;
		            query_remote_cmd(new string(lora_read_nst_mfg_stop),(ushort) cmdTimeout); // 2084 //busy flag mfg test OFF
		            PRG_MFG_RUNNING.Value = 0;
		            // gMfgStop_Flag stays 1 until stop_auto_mp_test clears it.
		            gMfgStop_Flag = 1;
		
		            //2018.02.05
                    timer_mfg_logging.Stop();
                    timer_mfg_logging.Enabled = false;

                    // timer_stop_mon is started in both the run and the stop branch.
                    timer_stop_mon.Start();
                    stop_timer_total_test_time();		
		            
		            // Settings are saved after the logging timer has stopped, so the highlight
		            // stops updating before the save.
		            save_ini_nst();

                    gAtest_flag = 0;
                    PN_MFG_FLOW_IMG_TRANSP.Visible = false;

                    // Cleared here, after gAtest_flag is reset, so the monitor flag and test flag
                    // both read 0 when stop handling ends.
                    gTimer_stop_mon_flag = 0;

                    //2020.04.27, change color msg to normal red
                    set_rx_gain_warn_win_invisible();

                    //2024.07.29, fw mycard gui flow
                    enable_buttons_after_mfg();
	            
	            }
        
        }

        /// <summary>
        /// Stores the current stage and item timing reported for the running test. A stat of 7
        /// leaves gCurrMfgState unchanged, and a negative elapsed time keeps the previous
        /// gCurrItemElpsTime. Example: set_mfg_run_params(7, 1, -1) changes only gCurrItemTimeEn,
        /// to 1, while set_mfg_run_params(3, 1, 12) selects stage 3 and stores 12.
        /// </summary>
        private void set_mfg_run_params(int stat, int cur_time_en, int cur_time_elps)
        {
            gCurrMfgState = (stat != 7) ? stat: gCurrMfgState;
            // mfg_state_validate runs on every call, even when stat was 7 and the state did not
            // change.
            mfg_state_validate();
            gCurrItemTimeEn = cur_time_en;
	        gCurrItemElpsTime = (cur_time_elps >= 0) ? cur_time_elps : gCurrItemElpsTime;
            
        }

        /// <summary>
        /// Returns the UI to idle after a stop: it clears the busy, stop and test flags, hides the
        /// flow chart panel and restores the RUN button with image 105 (the run branch uses 106).
        /// </summary>
        private void stop_auto_mp_test()
        {
            BT_RUN_UTIL_MFG.Enabled = true;
            BT_RUN_UTIL_MFG.Text = "RUN" ;
            gMfgMsgRead_Busy_Flag = 0;
            gMfgStop_Flag = 0;  // whatever...mfg test stopped
            gAtest_flag = 0;
            PN_MSG_FLOW_CHART.Visible = false;

            // The text is assigned twice; the padded "       RUN" is the value that remains, which
            // the click handler still matches through Contains("RUN").
            BT_RUN_UTIL_MFG.Text = "       RUN" ;
            system_change_bt_img_to(BT_RUN_UTIL_MFG, 105);

            gui_enable_all_buttons();
        }

        /// <summary>
        /// Writes the result grid to a RichText file chosen by the user. Each row becomes one line
        /// of six tab-prefixed cell values.
        /// </summary>
        private void BT_SAVE_MFG_DATA_Click(object sender, EventArgs e)
        {
            int i, j;
            SaveFileDialog SaveFileDialog1 = null;
            RichTextBox Result_Data;

	        close_my_popup();

            SaveFileDialog1 = new SaveFileDialog();

            SaveFileDialog1.Filter = "Log Files|*.rtf";
            SaveFileDialog1.Title = "Save MFG result";

            if (SaveFileDialog1.ShowDialog() == DialogResult.OK) 
            {
                Result_Data = new System.Windows.Forms.RichTextBox();

                // With an empty grid nothing is written and no file is created, even after the
                // dialog returns OK.
                if(DGRID_MFG.Rows.Count > 0)
                {
                    for(i=0; i<DGRID_MFG.Rows.Count; i++) 
                    {
                        for (j = 0; j < 6; j++)
                        {
                            // Every value is preceded by a tab, so each line starts with one. A
                            // row holding 1, PASS, … becomes "\t1\tPASS…". Each row needs at least
                            // six cells with non-null values, because ToString is called on each
                            // directly.
                            Result_Data.AppendText("\t" + DGRID_MFG.Rows[i].Cells[j].Value.ToString());
                        }

                        Result_Data.AppendText("\n");
                    }

                    // Save errors are reported to the user in a message box.
                    try 
                    {
                        Result_Data.SaveFile(SaveFileDialog1.FileName, RichTextBoxStreamType.RichText);
                    }
                    catch (Exception ex) 
                    {
                        MessageBox.Show("Save failed: " + ex.Message);
                    } 
                }
            }
        }

        private void BT_CLEAR_MFG_RESULT_Click(object sender, EventArgs e)
        {
            // Clearing needs an explicit Yes. On No, the grid and the sequence number are both
            // kept.
            DialogResult result = MessageBox.Show("Would you delete all test result?",
                                                    "CONFIRM",
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question);

            if (DialogResult.Yes == result)
            {
                // The sequence number is reset together with the rows so the next result added
                // starts counting again from zero.
                gMfgSeqNum = 0;
                DGRID_MFG.Rows.Clear();
            }
        }



        /// <summary>
        /// Draws a rounded outline over the stage of the flow image that matches gCurrMfgState, and
        /// only while timer_mfg_logging is enabled.
        /// </summary>
        private void PN_MFG_FLOW_IMG_TRANSP_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = null;
            g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            int frm_x, frm_y, frm_w, frm_h, frd_x, frd_y, frd_w, frd_h, rx_x, rx_y, rx_w, rx_h;

            int i_is_mfg_run = (timer_mfg_logging.Enabled) ? 1 : 0;
            if (i_is_mfg_run == 1)
            {
                 // All positions are scaled from a 638 x 508 reference to the current size of
                 // PN_MFG_FLOW_IMG. For a 1276 x 1016 panel, frm_x = 88, frm_y = 140, frm_w = 468
                 // and frm_h = 150.
                 frm_x = PN_MFG_FLOW_IMG.Size.Width * 44 / 638;
                 frm_y = PN_MFG_FLOW_IMG.Size.Height * 70 / 508;

                 frm_w = PN_MFG_FLOW_IMG.Size.Width * 234 / 638;
                 frm_h = PN_MFG_FLOW_IMG.Size.Height * 75 / 508;

                 frd_x = frm_x;
                 // The boxes are stacked vertically with a 5 pixel gap, and all three share frm_x
                 // and frm_w.
                 frd_y = frm_y + frm_h + 5;

                 rx_w = frm_w;
                 rx_h = PN_MFG_FLOW_IMG.Size.Height * 177 / 508;

                 rx_x = frm_x;
                 // rx_y is offset from frd_y by rx_h, the height (177/508) used when drawing the
                 // box at frd_x, frd_y. For a 508-high panel: frm_y = 70, frm_h = 75, frd_y = 150,
                 // rx_h = 177, rx_y = 332, frd_h = 110.
                 rx_y = frd_y + rx_h + 5;

                 frd_w = frm_w;
                 frd_h = PN_MFG_FLOW_IMG.Size.Height * 110 / 508;

 
                // States 0, 1, 4, 5 and 6 all outline the top box, 2 the middle one and 3 the
                // bottom one. Any other value draws nothing.
                if (gCurrMfgState == 0 || gCurrMfgState == 1)
                {
                    draw_round_rect(g, frm_x, frm_y, frm_w, frm_h, 5);
                }


                if (gCurrMfgState == 2)
                {
                    draw_round_rect(g, frd_x, frd_y, rx_w, rx_h, 5);
                }


                if (gCurrMfgState == 3)
                {
                    draw_round_rect(g, rx_x, rx_y, frd_w, frd_h, 5);
                }


                if (gCurrMfgState == 5 || gCurrMfgState == 4 || gCurrMfgState == 6)
                {
                    draw_round_rect(g, frm_x, frm_y, frm_w, frm_h, 5);
                }
            }
        }

        private void TB_MFG_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            // The position label is refreshed on both key-up and mouse click, so it follows the
            // caret whether it is moved by keyboard or mouse.
            disp_pos_ato_TEXT(TB_MFG_PAYLOAD, LB_MFG_PL_POS);
        }

        private void TB_MFG_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            disp_pos_ato_TEXT(TB_MFG_PAYLOAD, LB_MFG_PL_POS);
        }

       
        private void TB_MFG_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
             // Keystrokes are filtered by check_only_hex, which applies the same rule as the FSK
             // sync word box below.
             check_only_hex(e);
        }

        private void TB_MFG_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Pressing Enter hands the text to add_zero_in_TB; other keys pass through to the
                // KeyPress filter.
                add_zero_in_TB(TB_MFG_PAYLOAD);
            }
        }

        private void TB_NST_FSK_SWORD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                add_zero_in_TB(TB_NST_FSK_SWORD);
            }
        }

        private void TB_NST_FSK_SWORD_KeyPress(object sender, KeyPressEventArgs e)
        {
             check_only_hex(e);
        }

        private void RB_BLUE_CheckedChanged(object sender, EventArgs e)
        {
            // Theme changes are applied only when no test is running. A radio button changed
            // during a run keeps its new checked state, but the colours are not redrawn until
            // another change occurs with gAtest_flag at 0. The three theme handlers are identical.
            if (gAtest_flag == 0) 
            {
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
            }
        }

        private void RB_GRAY_CheckedChanged(object sender, EventArgs e)
        {
            if (gAtest_flag == 0) 
            {
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
            }
        }

        private void RB_GREEN_CheckedChanged(object sender, EventArgs e)
        {
            if (gAtest_flag == 0) 
            {
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
            }
        }


        private void NUM_EU_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {
            //csv cer setup
            EU_CERTI_RX12_PACKET_NUM = (int)NUM_EU_PARAM_RX_PACKET_NUM.Value;
            // The packet count is copied into the region's global first, so the recount below sees
            // the new value.
            countup_eu_sel_num_certi_test();
        }

        private void NUM_US_CERTI_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {   
            //csv cer setup
            US_CERTI_RX12_PACKET_NUM = (int)NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value;
            countup_us_sel_num_certi_test();
        }

        private void NUM_AS_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {
            AS_CERTI_RX12_PACKET_NUM = (int)NUM_AS_PARAM_RX_PACKET_NUM.Value;
            countup_as_sel_num_certi_test();
        }

        private void NUM_KR_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {   
            //csv cer setup
            KR_CERTI_RX12_PACKET_NUM = (int)NUM_KR_PARAM_RX_PACKET_NUM.Value;
            countup_kr_sel_num_certi_test();
        }

        
        /// <summary>
        /// Raises all eight PER criteria by 10 when CK_PERF_PER_10STEP is checked, otherwise by 1.
        /// Each entry only moves when its value is below Maximum minus 9 (10-step) or below Maximum
        /// (1-step), so integer values never pass Maximum. With Maximum 100 in 10-step mode, 90
        /// becomes 100 but 91 stays.
        /// </summary>
        private void BT_INC_PER_CRI_POW_Click(object sender, EventArgs e)
        {
            int step,ten_step_value = CK_PERF_PER_10STEP.Checked ? 10 : 1;
            decimal new_value, max_value, ten_val = (decimal)ten_step_value;
            decimal max_ten_val = (decimal)(CK_PERF_PER_10STEP.Checked ? 9 : 0);
            for (step = 0; step < 8; step++)
            {
                max_value = PerfPerCriVal[step].Maximum - max_ten_val;
                if (PerfPerCriVal[step].Value < max_value)
                {
                    new_value = PerfPerCriVal[step].Value + ten_val;
                    PerfPerCriVal[step].Value = new_value;
                }
            }
        }

        /// <summary>
        /// Mirror of the increment: a 10-step moves only values above Minimum + 9. With Minimum 0,
        /// 10 becomes 0 and 9 stays; in 1-step mode 1 becomes 0 and 0 stays.
        /// </summary>
        private void BT_DEC_PER_CRI_POW_Click(object sender, EventArgs e)
        {
            int step, ten_step_value = CK_PERF_PER_10STEP.Checked ? 10 : 1;
            decimal new_value, min_value, ten_val = (decimal)ten_step_value;
            decimal min_ten_val = (decimal)(CK_PERF_PER_10STEP.Checked ? 9 : 0);
            for (step = 0; step < 8; step++)
            {
                min_value = PerfPerCriVal[step].Minimum + min_ten_val;
                if (PerfPerCriVal[step].Value > min_value)
                {
                    new_value = PerfPerCriVal[step].Value - ten_val;
                    PerfPerCriVal[step].Value = new_value;
                }
            }

        }

        private void NUM_PERF_SENS_POW_REPEAT_NUMBER_ValueChanged(object sender, EventArgs e)
        {
            // Parameters are saved only while no test is running, so values changed during a run
            // are not stored here.
            if (gAtest_flag == 0) save_prv_perf_params();
        }

        private void NUM_PERF_SENS_TARGET_PER_ValueChanged(object sender, EventArgs e)
        {
            if (gAtest_flag == 0) save_prv_perf_params();
        }
        /// <summary>
        /// Copies the mask controls into the current region's globals, only for a DUT type
        /// containing "GATEWAY". US and AU take five masks and CN takes six. Any other region
        /// stores nothing but still refreshes the channel list. The decimal-to-ushort casts throw
        /// OverflowException for values outside 0..65535, so the controls must stay in that range.
        /// </summary>
        private void save_ul_ch_mask_and_listup_ch_after_mask_changed()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (LB_CFG_REGION.Text.Contains("US"))
                {
                    gChMask_US_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    gChMask_US_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    gChMask_US_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    gChMask_US_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                    gChMask_US_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                } 
                else if (LB_CFG_REGION.Text.Contains("AU"))
                {
                    gChMask_AU_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    gChMask_AU_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    gChMask_AU_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    gChMask_AU_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                    gChMask_AU_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                }
                else if (LB_CFG_REGION.Text.Contains("CN"))
                {
                    gChMask_CN_0 = (ushort)NUM_RF_CH_MASK_0.Value;
                    gChMask_CN_1 = (ushort)NUM_RF_CH_MASK_1.Value;
                    gChMask_CN_2 = (ushort)NUM_RF_CH_MASK_2.Value;
                    gChMask_CN_3 = (ushort)NUM_RF_CH_MASK_3.Value;
                    gChMask_CN_4 = (ushort)NUM_RF_CH_MASK_4.Value;
                    gChMask_CN_5 = (ushort)NUM_RF_CH_MASK_5.Value;
                }
                update_ch_list_ato_region_in_cfg_win();
            }
        }

        private void NUM_CH_MASK_0_ValueChanged(object sender, EventArgs e)
        {
            save_ul_ch_mask_and_listup_ch_after_mask_changed();
        }

        private void NUM_IN_PARAM_RX_TARGET_PER_ValueChanged(object sender, EventArgs e)
        {
            // The IN target and packet values are stored directly, without the selected-test
            // recount that the other regions' packet handlers run.
            IN_CERTI_RX12_TARGET_PER = (double)NUM_IN_PARAM_RX_TARGET_PER.Value;
        }

        private void NUM_IN_PARAM_RX_TARGET_POW_ValueChanged(object sender, EventArgs e)
        {
            IN_CERTI_RX12_TARGET_POW = (double)NUM_IN_PARAM_RX_TARGET_POW.Value;
        }

        private void NUM_IN_PARAM_RX_PACKET_NUM_ValueChanged(object sender, EventArgs e)
        {
            IN_CERTI_RX12_PACKET_NUM = (int)NUM_IN_PARAM_RX_PACKET_NUM.Value;
        }

        /// <summary>
        /// Recreates the socket: the old one is closed first, and the return value of init_mySocket
        /// is passed through.
        /// </summary>
        private int system_open_dotnet_winsock()
	    {
            int ret = 0;
		    try {
                // Any exception from Close is swallowed, including one from a socket that was
                // never created, so setup is still attempted.
                mySocket.Close(); // 2017.10.25
                
		    }catch(Exception){
            }

		    try {
                // On a setup error the form title is not updated, and the return value is -1.
                ret = init_mySocket();
            }catch(Exception){
                ret = -1;
            }

		    return ret;
	    }

        private void clear_begin_end_time_label() 
        {
            LB_BEGIN_TIME.Text = "";
            LB_FINISH_TIME.Text = "";
        }

        private void CB_PERF_TXPOW_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The branch reads CB_PERF_TXPOW_SCENARIO, not the control that raised the event.
            // CERTI_CW shows the CW parameters with a dBm title and the target boxes; any other
            // scenario shows the SF panel with an Index title and hides all targets.
            if (CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW"))
            {
                PN_PERF_TXPOW_SF.Visible = false;
                PN_PERF_CW_PARAM.Visible = true;
                LB_POW_PERF_TITLE.Text = "POWER(dBm)";
                visible_en_pow_target();
            }
            else
            {
                PN_PERF_TXPOW_SF.Visible = true;
                PN_PERF_CW_PARAM.Visible = false;
                LB_POW_PERF_TITLE.Text = "POWER(Index)";
                visible_dis_pow_target();
            }
            // The range check and texts are refreshed after visibility changes, in both branches.
            check_pow_target_range_valid_ato_mode();
            set_perf_pow_test_text();
            set_config_display_status_bar();
            // When gPerfTestReportSel is 2, the mask and RX2 frequency controls and the target
            // mask checkboxes are also refreshed using gPERF_POW_ED_TARGET_MASK_VAL.
            if (gPerfTestReportSel == 2) 
            {
                show_ch_mask_and_rx2_freq_vis_in_perftab();
                change_target_mask_ck(gPERF_POW_ED_TARGET_MASK_VAL);
            }
        }

        /// <summary>
        /// Shows the first 15 target controls and then explicitly hides NUM_PERF_POW_TARGET_15. The
        /// hide loop below touches 16 entries, so PerfPowTargetVal must hold at least 16.
        /// </summary>
        private void visible_en_pow_target()
        {
            int i;
            for (i = 0; i < 15; i++)
            {
                PerfPowTargetVal[i].Visible = true;
            }
            NUM_PERF_POW_TARGET_15.Visible = false;
        }

        private void visible_dis_pow_target()
        {
            int i;
            for (i = 0; i < 16; i++)
            {
                PerfPowTargetVal[i].Visible = false;
            }
        }

        private void NUM_PERF_POW_TARGET_0_ValueChanged(object sender, EventArgs e)
        {
            // The range check runs only when DUT data is not being loaded, the scenario is
            // CERTI_CW and no test runs. save_prv_perf_params runs in every case, unlike the
            // repeat-number handler. The other target handlers follow the same pattern, each with
            // its own index.
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_00, NUM_PERF_POW_CRI_MIN_00, NUM_PERF_POW_CRI_MAX_00);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_1_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_01, NUM_PERF_POW_CRI_MIN_01, NUM_PERF_POW_CRI_MAX_01);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_2_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_02, NUM_PERF_POW_CRI_MIN_02, NUM_PERF_POW_CRI_MAX_02);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_3_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_03, NUM_PERF_POW_CRI_MIN_03, NUM_PERF_POW_CRI_MAX_03);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_4_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_04, NUM_PERF_POW_CRI_MIN_04, NUM_PERF_POW_CRI_MAX_04);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_5_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_05, NUM_PERF_POW_CRI_MIN_05, NUM_PERF_POW_CRI_MAX_05);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_6_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_06, NUM_PERF_POW_CRI_MIN_06, NUM_PERF_POW_CRI_MAX_06);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_7_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_07, NUM_PERF_POW_CRI_MIN_07, NUM_PERF_POW_CRI_MAX_07);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_8_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_08, NUM_PERF_POW_CRI_MIN_08, NUM_PERF_POW_CRI_MAX_08);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_9_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_09, NUM_PERF_POW_CRI_MIN_09, NUM_PERF_POW_CRI_MAX_09);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_10_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_POW_CRI_MIN_10, NUM_PERF_POW_CRI_MAX_10);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_11_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_POW_CRI_MIN_11, NUM_PERF_POW_CRI_MAX_11);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_12_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_POW_CRI_MIN_12, NUM_PERF_POW_CRI_MAX_12);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_13_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_POW_CRI_MIN_13, NUM_PERF_POW_CRI_MAX_13);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_14_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_POW_CRI_MIN_14, NUM_PERF_POW_CRI_MAX_14);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_POW_TARGET_15_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_POW_CRI_MIN_15, NUM_PERF_POW_CRI_MAX_15);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_0_ValueChanged(object sender, EventArgs e)
        {
            // A minimum change re-checks the same target, minimum and maximum controls as the
            // matching target handler, so editing either side re-validates that entry.
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_00, NUM_PERF_POW_CRI_MIN_00, NUM_PERF_POW_CRI_MAX_00);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_1_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_01, NUM_PERF_POW_CRI_MIN_01, NUM_PERF_POW_CRI_MAX_01);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_2_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_02, NUM_PERF_POW_CRI_MIN_02, NUM_PERF_POW_CRI_MAX_02);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_3_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_03, NUM_PERF_POW_CRI_MIN_03, NUM_PERF_POW_CRI_MAX_03);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_4_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_04, NUM_PERF_POW_CRI_MIN_04, NUM_PERF_POW_CRI_MAX_04);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_5_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_05, NUM_PERF_POW_CRI_MIN_05, NUM_PERF_POW_CRI_MAX_05);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_6_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_06, NUM_PERF_POW_CRI_MIN_06, NUM_PERF_POW_CRI_MAX_06);
            }
            save_prv_perf_params();
        }

        private void NUM_PERF_SENS_POW_CRI_POW_MIN_7_ValueChanged(object sender, EventArgs e)
        {
            if (gOpeningDutDataflag == 0 && CB_PERF_TXPOW_SCENARIO.Text.Contains("CERTI_CW") && gAtest_flag == 0)
            {
                check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_07, NUM_PERF_POW_CRI_MIN_07, NUM_PERF_POW_CRI_MAX_07);
            }
            save_prv_perf_params();
        }

    }
}
