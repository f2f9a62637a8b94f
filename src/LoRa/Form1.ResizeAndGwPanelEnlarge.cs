/*
 * Handles a group of Form1 UI events that change layout and test selections by setting shared
 * Module1 flags and then calling the form's refresh routines. Resize events only record a pending
 * request in Module1.gWaitingResize and do no layout themselves. Several toggles keep their state
 * in a button's "+"/"-" text or a panel's back colour, flip that state first and then act on the
 * new value. Handlers that change many result checkboxes at once raise
 * Module1.gwt_nrt_result_update_wait_flag so the per-checkbox handlers return early, and then run
 * a single graph renew. The other handlers cover performance sub-tab selection, the CW
 * interference frequency table, the user payload editor, opening the demo project, MAC command
 * visibility and the PER and TX power check-all panels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Net.Sockets;
using System.Diagnostics;
using System.IO;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Checks all five gateway utility tests, but checks frequency tolerance only while its
        /// checkbox is enabled, so an unavailable test is never selected.
        /// </summary>
        private void label518_Click(object sender, EventArgs e)
        {
            CK_UTIL_GW_TX_OUT_TEST.Checked      = true;
            CK_UTIL_GW_RSSI_TEST.Checked        = true;
            CK_UTIL_GW_SENS_TEST.Checked        = true;
            CK_UTIL_GW_CW_INF_TEST.Checked      = true;
            if (CK_UTIL_GW_FREQ_TOL_TEST.Enabled == true)
                       CK_UTIL_GW_FREQ_TOL_TEST.Checked = true;
        }

        /// <summary>
        /// Does nothing while Module1.gSizeChanging is non-zero. Otherwise it records a pending
        /// resize in Module1.gWaitingResize rather than laying out controls here. The value is 2
        /// only when a command transmit is in progress (gTrasmitting_cmd != 0) and gBusyLBT is
        /// non-zero. Every other case gives 1, for example gTrasmitting_cmd = 1 with gBusyLBT = 0.
        /// </summary>
        private void let_resize_do()
        {
            if (Module1.gSizeChanging == 0)
            {
                int     tR = 1;
                if (Module1.gTrasmitting_cmd != 0)
                {
                    if (Module1.gBusyLBT != 0)  tR = 2;
                    else                        tR = 1;
                }
                else
                            tR = 1;

                Module1.gWaitingResize = tR;
            }
        }
        /// <summary>
        /// Setting Size raises SizeChanged only when the size actually changes, so let_resize_do is
        /// also called directly to record a request when the form is already 1366 x 768.
        /// </summary>
        private void BT_RESET_FORM_SIZE_Click(object sender, EventArgs e)
        {
            Size sInit1366 = new Size(1366, 768);
            Size = sInit1366;
            

            let_resize_do();
        }

        /// <summary>
        /// SizeChanged can fire many times during a drag and ResizeEnd fires once when it finishes;
        /// both only record the pending request, so repeated calls just overwrite the same flag.
        /// </summary>
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            let_resize_do();
        }

        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            let_resize_do();
        }


        /// <summary>
        /// Expects the button text to have been toggled already: "-" means the panel is to be
        /// enlarged and "+" means it is to be restored. When enlarging, the matching panel is
        /// brought to the front and given the location and size of PN_CW_INF_RESULT, so it covers
        /// that area. A panel that is not one of the four only sets the flag. The restore branch
        /// changes no bounds here; it only clears gPnLarge_isRequested. Both branches then re-run
        /// the graph sizing and invalidate the graphs so the new flag takes effect.
        /// </summary>
        private void set_gw_test_pn_enlarge(Panel PN, Button BT)
        {
            Point xyOrg;
            if (BT.Text.Equals("-"))
            {
                Module1.gPnLarge_isRequested = 1;

                Size    s;

                if (PN == PN_RSSI_CH_MEAN_VS_POW)
                {
                    PN_RSSI_CH_MEAN_VS_POW.BringToFront();
                    xyOrg = PN_CW_INF_RESULT.Location;
                    PN_RSSI_CH_MEAN_VS_POW.Location = xyOrg;
                    s = PN_CW_INF_RESULT.Size;
                    PN_RSSI_CH_MEAN_VS_POW.Size = s;
                }

                if (PN == PN_RSSI_CH_ERR_VS_POW)
                {
                    PN_RSSI_CH_ERR_VS_POW.BringToFront();
                    xyOrg = PN_CW_INF_RESULT.Location;
                    PN_RSSI_CH_ERR_VS_POW.Location = xyOrg;
                    s = PN_CW_INF_RESULT.Size;
                    PN_RSSI_CH_ERR_VS_POW.Size = s;
                }

                if (PN == PN_SNR_VS_POW)
                {
                    PN_SNR_VS_POW.BringToFront();
                    xyOrg = PN_CW_INF_RESULT.Location;
                    PN_SNR_VS_POW.Location = xyOrg;
                    s = PN_CW_INF_RESULT.Size;
                    PN_SNR_VS_POW.Size = s;
                }

                if (PN == PN_PER_VS_POW)
                {
                    PN_PER_VS_POW.BringToFront();
                    xyOrg = PN_CW_INF_RESULT.Location;
                    PN_PER_VS_POW.Location = xyOrg;
                    s = PN_CW_INF_RESULT.Size;
                    PN_PER_VS_POW.Size = s;
                }
            }
            else
                Module1.gPnLarge_isRequested = 0;

            set_gw_test_result_graph_size();
            invalidate_gw_auto_graph();            
        }
        /// <summary>
        /// Any text other than "-", including "+", becomes "-", so the state has only two values.
        /// </summary>
        private void change_bt_text_p_m(Button myBT)
        {
            if (myBT.Text.Equals("-"))
                myBT.Text = "+";
            else
                myBT.Text = "-";
        }
        /// <summary>
        /// Order matters: the text is flipped before set_gw_test_pn_enlarge reads it. Example: "+"
        /// becomes "-", so the panel is enlarged.
        /// </summary>
        private void do_gw_rssich_mean_pn_enalarge()
        {
            change_bt_text_p_m(BT_GW_RSSICH_MEAN_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_RSSI_CH_MEAN_VS_POW, BT_GW_RSSICH_MEAN_PN_ENLARGE);
        }
        private void do_gw_rssich_err_pn_enalarge()
        {
            change_bt_text_p_m(BT_GW_RSSICH_ERR_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_RSSI_CH_ERR_VS_POW, BT_GW_RSSICH_ERR_PN_ENLARGE);
        }
        private void BT_GW_SNR_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_GW_SNR_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_SNR_VS_POW, BT_GW_SNR_PN_ENLARGE);
        }
        private void BT_GW_RSSICH_MEAN_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_GW_RSSICH_MEAN_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_RSSI_CH_MEAN_VS_POW, BT_GW_RSSICH_MEAN_PN_ENLARGE);
        }

        private void BT_GW_RSSICH_ERR_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_GW_RSSICH_ERR_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_RSSI_CH_ERR_VS_POW, BT_GW_RSSICH_ERR_PN_ENLARGE);
        }

        private void BT_GW_PER_PN_ENLARGE_Click(object sender, EventArgs e)
        {
            change_bt_text_p_m(BT_GW_PER_PN_ENLARGE);
            set_gw_test_pn_enlarge(PN_PER_VS_POW, BT_GW_PER_PN_ENLARGE);
        }


        /// <summary>
        /// The early returns skip renewing while a report is being built, or while a batch handler
        /// is changing several boxes. In the batch case the batch handler renews once at the end.
        /// gResizeGwPN is held at 1 only for the duration of the renew.
        /// </summary>
        private void CK_GW_AUTO_SHOW_RESULT_F1_CheckedChanged(object sender, EventArgs e)
        {
            if (Module1.gCreatingGwtNrtReport == 1)                         return; //When report create sometimes, renewl is requested even if not required.      	
            if (Module1.gwt_nrt_result_update_wait_flag == 1)               return;

            Module1.gResizeGwPN = 1;
            renew_gw_auto_test_graph_and_text();
            Module1.gResizeGwPN = 0;
        }

        private void CK_GW_AUTO_SHOW_RESULT_SF7_CheckedChanged(object sender, EventArgs e)
        {
            if (Module1.gCreatingGwtNrtReport == 1)                         return;  //When report create sometimes, renewl is requested even if not required.         
            if (Module1.gwt_nrt_result_update_wait_flag == 1)               return;

            Module1.gResizeGwPN = 1;
            renew_gw_auto_test_graph_and_text();
            Module1.gResizeGwPN = 0;
        }        

        /// <summary>
        /// Unlike the two handlers above, this one does not check the wait flag and leaves
        /// gResizeGwPN at 1 after the renew.
        /// </summary>
        private void CK_SHOW_GW_LEGEND_CheckedChanged(object sender, EventArgs e)
        {
            if (Module1.gCreatingGwtNrtReport == 1)                         return; //When report create sometimes, renewl is requested even if not required.

            Module1.gResizeGwPN = 1;
            renew_gw_auto_test_graph_and_text();
        }

        /// <summary>
        /// No wait flag is raised here, so each box whose Checked value actually changes fires its
        /// own CheckedChanged. For F1 that means a renew per change.
        /// </summary>
        private void label532_Click(object sender, EventArgs e)
        {
            CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_F4.Checked = true;
            
        }

        /// <summary>
        /// Checks SF7 through SF12 only; CK_GW_AUTO_SHOW_RESULT_SF8_500 is left as it is.
        /// </summary>
        private void label243_Click(object sender, EventArgs e)
        {
            CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
            CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;
        } 
        
        /// <summary>
        /// Toggles all seven SF boxes as a group. They are cleared only if every one is checked;
        /// otherwise all are checked. Example: SF7 unchecked with the rest checked gives all seven
        /// checked. The wait flag is 1 while the boxes change so their handlers return early, and
        /// it is cleared before the single renew.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Module1.gwt_nrt_result_update_wait_flag = 1;
            if (
                (CK_GW_AUTO_SHOW_RESULT_SF7.Checked) && (CK_GW_AUTO_SHOW_RESULT_SF8.Checked) && (CK_GW_AUTO_SHOW_RESULT_SF9.Checked) &&
                (CK_GW_AUTO_SHOW_RESULT_SF10.Checked) && (CK_GW_AUTO_SHOW_RESULT_SF11.Checked)  && (CK_GW_AUTO_SHOW_RESULT_SF12.Checked) &&
                (CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked)  
                )
            {
                CK_GW_AUTO_SHOW_RESULT_SF7.Checked = false;
                CK_GW_AUTO_SHOW_RESULT_SF8.Checked = false;
                CK_GW_AUTO_SHOW_RESULT_SF9.Checked = false;
                CK_GW_AUTO_SHOW_RESULT_SF10.Checked = false;
                CK_GW_AUTO_SHOW_RESULT_SF11.Checked = false;
                CK_GW_AUTO_SHOW_RESULT_SF12.Checked = false;

                CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = false;
            }
            else
            {
                CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;

                CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = true;
            }
            Module1.gwt_nrt_result_update_wait_flag = 0;
            Module1.gResizeGwPN = 1;
            renew_gw_auto_test_graph_and_text();
            
        }

        /// <summary>
        /// Same all-or-nothing toggle for F1 through F4, with one renew after the wait flag is
        /// cleared.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Module1.gwt_nrt_result_update_wait_flag = 1;
            if (
                (CK_GW_AUTO_SHOW_RESULT_F1.Checked) && (CK_GW_AUTO_SHOW_RESULT_F2.Checked) && (CK_GW_AUTO_SHOW_RESULT_F3.Checked) && (CK_GW_AUTO_SHOW_RESULT_F4.Checked)
                )
            {
                CK_GW_AUTO_SHOW_RESULT_F1.Checked = false;
                CK_GW_AUTO_SHOW_RESULT_F2.Checked = false;
                CK_GW_AUTO_SHOW_RESULT_F3.Checked = false;
                CK_GW_AUTO_SHOW_RESULT_F4.Checked = false;
            }
            else
            {
                CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;
                CK_GW_AUTO_SHOW_RESULT_F4.Checked = true;
            }
            Module1.gwt_nrt_result_update_wait_flag = 0;
            Module1.gResizeGwPN = 1;
            renew_gw_auto_test_graph_and_text();
        }
        

        private void configCommandsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void configOriginToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Acts only when the sub-tab actually changes, so clicking the button of the tab already
        /// shown does nothing.
        /// </summary>
        private void BT_PERF_PER_Click(object sender, EventArgs e)
        {
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_PER)
            {
                TAB_PERF_SUB.SelectedTab = TAB_PERF_PER;
                set_perf_menu_ato_sub();
            }
        }

        private void BT_PERF_LBT_TEST_Click(object sender, EventArgs e)
        {
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_LBT_TEST)
            {
                TAB_PERF_SUB.SelectedTab = TAB_PERF_LBT_TEST;
                set_perf_menu_ato_sub();
            }
        }
        /// <summary>
        /// Besides switching the tab, it pushes the stored Module1.gNst_Sa_Rx_AGC selection into
        /// CB_NRT_RX_AGC each time this tab is entered.
        /// </summary>
        private void BT_PERF_GW_AUTO_TEST_Click(object sender, EventArgs e)
        {
            if (TAB_PERF_SUB.SelectedTab != TAB_PERF_GW_AUTO_TEST)
            {
                TAB_PERF_SUB.SelectedTab    = TAB_PERF_GW_AUTO_TEST;
                set_perf_menu_ato_sub();
                Module1.set_combobx_sel(CB_NRT_RX_AGC, Module1.gNst_Sa_Rx_AGC);
            }
        }
        /// <summary>
        /// Recolours the three sub-tab buttons so only the button of the selected tab shows the
        /// theme colour with white text.
        /// </summary>
        private void set_perf_sel_sub_color()
        {
            Color       tC1     = default(Color);
            Color       tC2     = Color.White;

            // The gateway auto test button is usable only when the DUT type label contains "GATE".
            if (LB_CFG_DUT_TYPE.Text.Contains("GATE") == true)          BT_PERF_GW_AUTO_TEST.Enabled    = true;
            else                                                        BT_PERF_GW_AUTO_TEST.Enabled    = false;

            
            // All three buttons are first reset to the unselected look; then only the selected one
            // is painted.
            BT_PERF_PER_TAB.BackColor       = Color.White;
            BT_PERF_PER_TAB.ForeColor       = Color.CornflowerBlue;
            BT_PERF_LBT_TAB.BackColor       = Color.White;
            BT_PERF_LBT_TAB.ForeColor       = Color.CornflowerBlue;  
            BT_PERF_GW_AUTO_TEST.BackColor  = Color.White;
            BT_PERF_GW_AUTO_TEST.ForeColor  = Color.CornflowerBlue;

	        // The highlight comes from the theme radio buttons. If none is checked, tC1 stays
	        // default(Color), which is Color.Empty.
	        if(RB_BLUE.Checked == true)		{       tC1		    = Color.Blue;       }
	        else if(RB_GRAY.Checked == true	)		{               tC1		    = Color.DimGray;    }
	        else if(RB_GREEN.Checked == true)			{    tC1		    = Color.DarkGreen;  }

	        if(TAB_PERF_SUB.SelectedTab == TAB_PERF_PER)		        {
	        	BT_PERF_PER_TAB.BackColor = tC1;
	        	BT_PERF_PER_TAB.ForeColor = tC2;
	        }
	        else if(TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)		 {
	        	BT_PERF_LBT_TAB.BackColor = tC1;
	        	BT_PERF_LBT_TAB.ForeColor = tC2;
	        }
            else if ((TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST))
            {
                // The gateway tab button is highlighted only for a gateway DUT, matching its
                // Enabled state set above.
                if(LB_CFG_DUT_TYPE.Text.Contains("GATE") == true)
                {
                    BT_PERF_GW_AUTO_TEST.BackColor      = tC1;
                    BT_PERF_GW_AUTO_TEST.ForeColor      = tC2;
                }
            }
        }

        /// <summary>
        /// Sorts the grid, then sets the count control to RowCount - 1, capped at its Maximum.
        /// Example: 6 rows give 5; with Maximum 4 they give 4. A changed Value also fires
        /// NUM_CW_INF_FREQ_NUMBER_ValueChanged, which saves and reloads the spec.
        /// </summary>
        private void sort_dgrid_cw_freq()
        {
            Module1.sort_dgrid(DGRID_CW_FREQ);
	        if( ((DGRID_CW_FREQ.RowCount - 1)) <= NUM_CW_INF_FREQ_NUMBER.Maximum)
		        NUM_CW_INF_FREQ_NUMBER.Value = (decimal) (DGRID_CW_FREQ.RowCount - 1);
	        else
		        NUM_CW_INF_FREQ_NUMBER.Value = NUM_CW_INF_FREQ_NUMBER.Maximum;
        }

        private void BT_SORT_CW_FREQ_Click(object sender, EventArgs e)
        {
            sort_dgrid_cw_freq();
        }

        /// <summary>
        /// Loads the spec into the grid before the editor panel is shown, so the panel opens with
        /// current data.
        /// </summary>
        private void BT_SET_FRERQ_CW_INF_Click(object sender, EventArgs e)
        {
            open_cw_freq_spec();
            PN_PERF_CW_INF_FREQ_SET.Visible = true;
        }

        /// <summary>
        /// Sorting happens before saving so the stored spec is in sorted order and the count
        /// matches the grid.
        /// </summary>
        private void PN_CLOSE_INF_FRQ_SET_Click(object sender, EventArgs e)
        {
            sort_dgrid_cw_freq();
            save_cw_freq_spec();

            PN_PERF_CW_INF_FREQ_SET.Visible = false;
        }

        /// <summary>
        /// Saves first and then reloads, so edits in the grid are stored before the table is
        /// rebuilt for the new count.
        /// </summary>
        private void NUM_CW_INF_FREQ_NUMBER_ValueChanged(object sender, EventArgs e)
        {
            save_cw_freq_spec();
            open_cw_freq_spec();            
        }

        /// <summary>
        /// Re-initialises the spec and saves it at once, so the reset values persist.
        /// </summary>
        private void BT_RESET_CW_FREQ_SPEC_Click(object sender, EventArgs e)
        {
            init_cw_inf_freq_spec();
            save_cw_freq_spec();
        }

        /// <summary>
        /// Visibility is decided from the old text before the text flips. "+" shows the template
        /// list and becomes "-"; "-" hides it and becomes "+".
        /// </summary>
        private void BT_SHOW_RWC_RMT_TEMPLATE_Click(object sender, EventArgs e)
        {
            if(BT_SHOW_RWC_RMT_TEMPLATE.Text.Equals("+")) CB_RWC5020A_USAGE_TEMPLATE.Visible = true;
            else CB_RWC5020A_USAGE_TEMPLATE.Visible = false;

            if(BT_SHOW_RWC_RMT_TEMPLATE.Text.Equals("+")) BT_SHOW_RWC_RMT_TEMPLATE.Text = "-";
            else BT_SHOW_RWC_RMT_TEMPLATE.Text = "+";
        }

        /// <summary>
        /// Selects the whole displayed value when the control gets focus, so typing replaces it
        /// instead of inserting into it.
        /// </summary>
        private void sel_num_all_text(NumericUpDown myNum)
        {
            myNum.Select(0,myNum.Text.Length);
        }
        private void NUM_IPA_1_Enter(object sender, EventArgs e)
        {            
            sel_num_all_text(NUM_IPA_1);
        }

        private void NUM_IPA_2_Enter(object sender, EventArgs e)
        {
            sel_num_all_text(NUM_IPA_2);
        }

        private void NUM_IPA_3_Enter(object sender, EventArgs e)
        {
            sel_num_all_text(NUM_IPA_3);
        }

        private void NUM_IPA_4_Enter(object sender, EventArgs e)
        {
            sel_num_all_text(NUM_IPA_4);
        }

        /// <summary>
        /// Opens the payload editor only when it is hidden, closing any other popup first.
        /// </summary>
        private void BT_FOPT_PAYLOAD_EDIT_Click(object sender, EventArgs e)
        {
            if (GR_USER_PAYLOAD.Visible == false)
            {
                close_my_popup();
                GR_USER_PAYLOAD.Visible = true;
            }
        }

        private void CB_USER_PAYLOAD_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The user payload panel appears only when the type text is exactly "USER", compared
            // case-sensitively.
            if (CB_USER_PAYLOAD_TYPE.Text.Equals("USER")) PN_USER_PAYLOAD.Visible = true;
            else                                          PN_USER_PAYLOAD.Visible = false;
        }

        /// <summary>
        /// Keystrokes are filtered by Module1.check_only_hex before they reach the text box.
        /// </summary>
        private void TB_USER_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }

        /// <summary>
        /// The position label is refreshed after each key release and mouse click, so it follows
        /// the caret.
        /// </summary>
        private void TB_USER_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_USER_PAYLOAD, LB_USER_PAYLOAD_POS);
        }

        private void TB_USER_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_USER_PAYLOAD, LB_USER_PAYLOAD_POS);
        }

        private void TB_USER_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key triggers Module1.add_zero_in_TB; other keys are ignored here.
            if (e.KeyCode == Keys.Return)
                Module1.add_zero_in_TB(TB_USER_PAYLOAD);
        }

        private void NUM_USER_PAYLOAD_SIZE_ValueChanged(object sender, EventArgs e)
        {
	        // Each payload byte is typed as two hex characters.
	        int		    byte_2char   = 2;

	        // The text limit is the byte count times two, for example 16 bytes allow 32
	        // characters.
	        TB_USER_PAYLOAD.MaxLength   = ((int) (NUM_USER_PAYLOAD_SIZE.Value * (decimal) byte_2char));
	
	        // The text is run through add_zero_in_TB and the position label is refreshed after the
	        // limit changes, so both reflect the new size.
	        Module1.add_zero_in_TB(TB_USER_PAYLOAD);
	        Module1.disp_pos_ato_TEXT(TB_USER_PAYLOAD, LB_USER_PAYLOAD_POS);
        }        

        private void BT_SAVE_SCR_IN_LINK_Click(object sender, EventArgs e)
        {
            // The checkbox value is saved before the capture handler runs and restored afterwards,
            // so it ends as it was whatever the capture does to it.
            bool ckBackT = CB_WITHOUT_NAME.Checked;

            BT_SCR_CAPT_Click(sender,e);

            CB_WITHOUT_NAME.Checked = ckBackT;
        }

        /// <summary>
        /// Looks for a demo project file named after the application version and opens it if
        /// present. If it is missing, it shows a message and tries to open a web page. In both
        /// cases it then re-enables the form and clears the opening and resize flags.
        /// </summary>
        private void openDemoProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int i, fVal;
            String myStr;
            String[] fileList;

            myStr       = null;
            fileList    = null;
            
	        // The version is multiplied by 100, truncated to int, then multiplied by 10. Example:
	        // AppVer 2.5 gives 250, then 2500, so the file name is "DEMO_V2500.prj".
	        fVal		= (int)((Module1.AppVer) *100);
	        fVal 		= fVal * 10;
	        int 	demoExist = 		0;

	        i = 0;
	        myStr = "DEMO_V" + fVal + ".prj";

            openPrj.FileName   =".\\DEMO\\" + myStr;

            // A missing DEMO directory gives an empty list, which leads to the not-found branch.
            if (Directory.Exists(".\\DEMO"))
                fileList	= Directory.GetFiles(".\\DEMO");
            else
                fileList	= new String[0];

	        i = 0;
	        // Directory.GetFiles returns paths prefixed with the given ".\\DEMO", so the exact
	        // string comparison matches the whole relative path. The match is case-sensitive.
	        while (i < fileList.Length)
	        {
	            if (fileList[i].ToString().Equals(".\\DEMO\\" + myStr)) 
	        		{       demoExist = 1;      break;      }
                i++;
	        }

	        if(demoExist == 1)		        {
                save_prvprj_open_newprj(openPrj);
	        }
	        else		        {
		        MessageBox.Show("There is no demo project in your disk\nDownload demo project and copy project files \ninto the DEMO directory sub of application installed dirctory");
		        
                // Any exception from starting the browser is swallowed, so a failure to open the
                // page does not stop the rest of the cleanup.
                try {
                    System.Diagnostics.Process.Start("http://www.vendor.example/");
        	    }        
                catch(Exception)    {  
    	        }              
	        }

            // These resets run on both branches and leave the form enabled with no opening or
            // resize request pending.
            this.Enabled            = true;		
	        Module1.gOpeningDutDataflag     = 0;
            Module1.gSizeChanging           = 0;
            Module1.gWaitingResize          = 0;
        }

        /// <summary>
        /// "END" is tested first, so a type text containing both words takes the end-device branch.
        /// When a user-defined MAC is checked, the three predefined command lists are hidden. The
        /// link tab send options are updated for every DUT type.
        /// </summary>
        private void CK_USER_DEFINED_MAC_CheckedChanged(object sender, EventArgs e)
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                set_edt_mac_cmd_1_params();
                CB_UTIL_EDT_MAC_CMD_1.Visible = !CK_USER_DEFINED_MAC.Checked;
                CB_UTIL_EDT_MAC_CMD_2.Visible = !CK_USER_DEFINED_MAC.Checked;
                CB_UTIL_EDT_MAC_CMD_3.Visible = !CK_USER_DEFINED_MAC.Checked;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                set_gwt_mac_cmd_1_params();
                CB_UTIL_GWT_MAC_CMD_1.Visible = !CK_USER_DEFINED_MAC.Checked;
                CB_UTIL_GWT_MAC_CMD_2.Visible = !CK_USER_DEFINED_MAC.Checked;
                CB_UTIL_GWT_MAC_CMD_3.Visible = !CK_USER_DEFINED_MAC.Checked;
            }
            setup_mac_cmd_send_opt_in_linktab();
        }

        /// <summary>
        /// The text is flipped before setup_link_ana_display runs, so that routine sees the new
        /// state.
        /// </summary>
        private void BT_SCRIPT_EDIT_ENLARGE_Click(object sender, EventArgs e)
        {
            if (BT_SCRIPT_EDIT_ENLARGE.Text.Equals("-"))        BT_SCRIPT_EDIT_ENLARGE.Text = "+";
            else                                                BT_SCRIPT_EDIT_ENLARGE.Text = "-";

            setup_link_ana_display();
        }

        

        /// <summary>
        /// Chooses one of two images: the first when normal power is greater than burst power, and
        /// the second when it is equal or lower.
        /// </summary>
        private void NUM_LBT_NORMAL_POW_ValueChanged(object sender, EventArgs e)
        {
            decimal temp_dec = NUM_LBT_BURST_POW.Value;

            if (NUM_LBT_NORMAL_POW.Value > temp_dec)
                change_pn_img_to(PN_LBT_BURST_PIC, 152);
            else
                change_pn_img_to(PN_LBT_BURST_PIC, 151);
        }
        
        private void LB_LBT_CH_MODE_TITLE_Click(object sender, EventArgs e)
        {
            // Switches the LBT mode only when no auto test is running and the mode differs from
            // the current Module1.gCurLbtTestSel.
            if ((Module1.gAtest_flag == 0) && (Module1.gCurLbtTestSel != 0))
            set_perf_lbt_auto_params(0);

        }

        private void LB_LBT_BURST_MODE_TITLE_Click(object sender, EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gCurLbtTestSel != 1))
            set_perf_lbt_auto_params(1);            
        }

        /// <summary>
        /// The numeric index is truncated to int and used to pick a line from the channel list
        /// text.
        /// </summary>
        private void MAC_1_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e)
        {
            decimal temp_val = MAC_1_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)temp_val, LB_MAC_1_NEW_CH_FREQ);
        }

        private void MAC_2_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e)
        {
            decimal temp_val = MAC_2_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)temp_val, LB_MAC_2_NEW_CH_FREQ);
        }
        
        private void MAC_3_NEWCH_NUM_INDEX_ValueChanged(object sender, EventArgs e)
        {            
            decimal temp_val = MAC_3_NEWCH_NUM_INDEX.Value;
            set_newch_freq_value_text((int)temp_val, LB_MAC_3_NEW_CH_FREQ);
        }

        /// <summary>
        /// Splits the channel list on newlines, takes the line at index and splits it on single
        /// spaces; the third token is shown. Example: "a b c" gives "FREQUENCY : c". An index past
        /// the last line, or a line with fewer than three tokens, leaves only the prefix.
        /// Consecutive spaces produce empty tokens, which shifts the position of the third token.
        /// </summary>
        private void set_newch_freq_value_text(int index, Label LB)
        {
            String          allStr;
            String[]        temArray;
            String[]        linArray1;

            allStr      = null;
            temArray    = null;
            linArray1   = null;
       
            allStr      = RTB_UL_CH_LISTUP.Text;
            temArray    = allStr.Split(Module1.myStr2CharArr("\n"));
            if (index < temArray.Length)
            {
                linArray1   = temArray[index].Split(Module1.myStr2CharArr(" "));

                if (linArray1.Length > 2)
                    LB.Text     = "FREQUENCY : " + linArray1[2];
                else
                    LB.Text = "FREQUENCY : ";
            }
            else
                LB.Text = "FREQUENCY : ";
        }

        /// <summary>
        /// Runs the same three configuration refresh steps in the same order as the handler below.
        /// </summary>
        private void CB_GWT_UL_PERIODIC_SelectedIndexChanged(object sender, EventArgs e)
        {
            setup_cfg_win_params_and_pos();
            update_ch_list_ato_region_in_cfg_win();
            save_txpow_ch_mask_value_to_mem_n_update_ch_list();
        }

        private void CB_CLB_PERIOD_DOWN_SelectedIndexChanged(object sender, EventArgs e)
        {
            setup_cfg_win_params_and_pos();
            update_ch_list_ato_region_in_cfg_win();
            save_txpow_ch_mask_value_to_mem_n_update_ch_list();
        }


        /// <summary>
        /// PerfTestItemCK is grouped by index: 0–7 are RX1, 8–15 are RX2 and 16–31 are TX power. A
        /// white top panel marks the group as not all-selected.
        /// </summary>
        private void set_perf_per_rx1_all_unck_in_perftab()
        {
            int tCnt;
            for (tCnt = 0; tCnt < 8; tCnt++) PerfTestItemCK[tCnt].Checked = false;

            PN_PERF_PER_RX1_CK_TOP.BackColor = Color.White;
        }

        private void set_perf_per_rx2_all_unck_in_perftab()
        {
            int tCnt;
            for (tCnt = 8; tCnt < 16; tCnt++) PerfTestItemCK[tCnt].Checked = false;

            PN_PERF_PER_RX2_CK_TOP.BackColor = Color.White;
        }

        private void set_perf_pow_all_unck_in_perftab()
        {
            int tCnt;
            // Clearing the TX power group also clears CK_PERF_TX_POW.
            for (tCnt = 16; tCnt < 32; tCnt++) PerfTestItemCK[tCnt].Checked = false;

            PN_PERF_TX_POW_CK_TOP.BackColor = Color.White;
            CK_PERF_TX_POW.Checked = false;
        }

        /// <summary>
        /// The top panel's back colour is the group state: black means all are selected. If it is
        /// not black, only visible items are checked and the panel turns black; otherwise the whole
        /// group is cleared. gPerfRx1CheckChanging stays 1 while the boxes change and is reset to 0
        /// afterwards.
        /// </summary>
        private void set_rx1_checkbox_top_in_perftab()
        {
            Module1.gPerfRx1CheckChanging = 1;

            if (PN_PERF_PER_RX1_CK_TOP.BackColor != Color.Black)
            {
                for (int i = 0; i < 8; i++)
                PerfTestItemCK[i].Checked = PerfTestItemCK[i].Visible == true ? true : false;

                PN_PERF_PER_RX1_CK_TOP.BackColor    = Color.Black;
            }
            else
                set_perf_per_rx1_all_unck_in_perftab();

            Module1.gPerfRx1CheckChanging = 0;
        }

        /// <summary>
        /// Same toggle for the RX2 items 8–15, using gPerfRx2CheckChanging as the in-progress flag.
        /// </summary>
        private void set_rx2_checkbox_top_in_perftab()
        {
            Module1.gPerfRx2CheckChanging = 1;

            if (PN_PERF_PER_RX2_CK_TOP.BackColor != Color.Black)
            {
                for (int i = 8; i < 16; i++)
                PerfTestItemCK[i].Checked = PerfTestItemCK[i].Visible == true ? true : false;

                PN_PERF_PER_RX2_CK_TOP.BackColor    = Color.Black;
            }
            else
                set_perf_per_rx2_all_unck_in_perftab();

            Module1.gPerfRx2CheckChanging = 0;
        }

        /// <summary>
        /// For an end device all visible TX power items are checked; for any other DUT only item 16
        /// is checked. This group raises no in-progress flag, and selecting it also checks
        /// CK_PERF_TX_POW.
        /// </summary>
        private void set_txpow_checkbox_top_in_perftab()
        {
            if (PN_PERF_TX_POW_CK_TOP.BackColor != Color.Black)
            {
                if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
                {
                    for (int i = 16; i < 32; i++)
                        PerfTestItemCK[i].Checked = PerfTestItemCK[i].Visible == true ? true : false;
                }
                else
                {
                    for (int i = 16; i < 32; i++)
                        PerfTestItemCK[i].Checked = i == 16 ? true : false;
                }

                PN_PERF_TX_POW_CK_TOP.BackColor = Color.Black;

                CK_PERF_TX_POW.Checked = true;
            }
            else
                set_perf_pow_all_unck_in_perftab();

        }

        /// <summary>
        /// Each top panel click toggles its group using the back colour state described above.
        /// </summary>
        private void PN_PERF_PER_RX1_CK_TOP_Click(object sender, EventArgs e)
        {
            set_rx1_checkbox_top_in_perftab();
        }

        private void PN_PERF_PER_RX2_CK_TOP_Click(object sender, EventArgs e)
        {
            set_rx2_checkbox_top_in_perftab();
        }

        private void PN_PERF_TX_POW_CK_TOP_Click(object sender, EventArgs e)
        {
            set_txpow_checkbox_top_in_perftab();
        }
    }
}
