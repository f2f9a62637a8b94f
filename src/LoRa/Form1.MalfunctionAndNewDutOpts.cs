/*
 * Holds a group of Form1 event handlers and helpers for several screens. It restores the gNst_Sa_*
 * test parameters from their *_back copies and keeps the gateway host port in range. It saves the
 * gateway test log to a timestamped text file, builds the malfunction summary labels from their
 * checkboxes, and pans or zooms the DRAW_PER graph range from the mouse wheel. It queries the
 * instrument for RX gain and shows or hides the warning panel, and composes an automatic name and
 * option panels for a new DUT. State is shared through Module1 globals: gAtest_flag (0 means
 * manual mode) stops many UI reactions during auto test, and gSet_new_dut_opt guards
 * set_new_dut_opt against nested calls.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region RST params
        /// <summary>
        /// Restores every gNst_Sa_* working value from its matching *_back global, one field at a
        /// time, then refreshes the controls. A field added to the gNst_Sa_ set needs its own line
        /// here, or it keeps its current value after a reset.
        /// </summary>
        private void reset_nst_sa_params_default()
        {
            Module1.gNst_Sa_tx_pow = Module1.gNst_Sa_tx_pow_back;
            Module1.gNst_Sa_freq = Module1.gNst_Sa_freq_back;
            Module1.gNst_Sa_ploss = Module1.gNst_Sa_ploss_back;
            Module1.gNst_Sa_rx_g = Module1.gNst_Sa_rx_g_back;
            Module1.gNst_Sa_sig_mode = Module1.gNst_Sa_sig_mode_back; 
            Module1.gNst_Sa_network = Module1.gNst_Sa_network_back;
            Module1.gNst_Sa_sf = Module1.gNst_Sa_sf_back;
            Module1.gNst_Sa_bw = Module1.gNst_Sa_bw_back;
            Module1.gNst_Sa_cr = Module1.gNst_Sa_cr_back;
            Module1.gNst_Sa_tx_pol = Module1.gNst_Sa_tx_pol_back;
            Module1.gNst_Sa_rx_pol = Module1.gNst_Sa_rx_pol_back;
            Module1.gNst_Sa_tout = Module1.gNst_Sa_tout_back;
            Module1.gNst_Sa_fsk_fm_dev = Module1.gNst_Sa_fsk_fm_dev_back;
            Module1.gNst_Sa_fsk_dr = Module1.gNst_Sa_fsk_dr_back;
            // The working field and its backup are named differently here (swd versus sword); both
            // names are as declared in Module1.
            Module1.gNst_Sa_fsk_swd_sz = Module1.gNst_Sa_fsk_sword_sz_back;
            Module1.gNst_Sa_pre_sz = Module1.gNst_Sa_pre_sz_back;
            Module1.gNst_Sa_tx_intv = Module1.gNst_Sa_tx_intv_back;
            Module1.gNst_Sa_pkt_num = Module1.gNst_Sa_pkt_num_back;
            Module1.gNst_Sa_pl_sz = Module1.gNst_Sa_pl_sz_back;
            Module1.gNst_Sa_fcnt_avg_n = Module1.gNst_Sa_fcnt_avg_n_back;
            // Runs only after all globals are restored, so the refresh sees the complete restored
            // set rather than a mix of old and new values.
            set_nst_values_from_mem();
        }
        /// <summary>
        /// Chooses a reset only when the NST tab is selected, by matching CB_NST_TRX text. "SG" is
        /// tested first, so text containing both "SG" and "SA" takes the SG path. When neither
        /// branch matches, no parameter is reset, but the controls are still refreshed from memory.
        /// </summary>
        private void reset_nst_all_params_default()
        {
            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SG"))
            {
                reset_nst_sg_params_default();
            }
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SA"))
            {
                reset_nst_sa_params_default();
            }
            // On the SA path this refresh runs a second time, because reset_nst_sa_params_default
            // already ends with the same call.
            set_nst_values_from_mem();
        }
        private void BT_RESET_NST_PARAMS_Click(object sender, EventArgs e)
        {
            // Asks for confirmation first; any answer other than Yes, including closing the
            // dialog, leaves all parameters untouched.
            DialogResult result2 = MessageBox.Show("All parameters will be reset\n", "WARNING",
                             MessageBoxButtons.YesNo,
                             MessageBoxIcon.Question);
            if (result2 == DialogResult.Yes)
            {
                reset_nst_all_params_default();
            }
        }
        #endregion RST params

        #region GWTX
        private void TB_DUT_GW_IP_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Filters each keystroke in the gateway IP box through Module1.check_only_dec_dot
            // before it reaches the text.
            Module1.check_only_dec_dot(e);
        }
        private void TB_GW_HOST_PORT_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Keystrokes in the port box go through Module1.check_only_dec; the range is enforced
            // separately on KeyUp.
            Module1.check_only_dec(e);
        }
        /// <summary>
        /// Clamps the port text after every key release. For example, "70000" becomes "65535" and
        /// "0" becomes "1", while 1..65535 is left as typed. An empty box is skipped, so it can
        /// stay empty.
        /// </summary>
        private void TB_GW_HOST_PORT_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (TB_GW_HOST_PORT.Text.Length > 0)
                {
                    TB_GW_HOST_PORT.Text = (int.Parse(TB_GW_HOST_PORT.Text) > 65535) ? "65535" : (int.Parse(TB_GW_HOST_PORT.Text) <= 0) ? "1" : TB_GW_HOST_PORT.Text;
                }
            }
            catch (Exception e1)
            {
                // Reached when int.Parse fails, for instance on a number too large for int such as
                // "99999999999". The box then falls back to 1700 instead of a clamped value.
                TB_GW_HOST_PORT.Text = "1700";
            }
        }

        #endregion GWTX

        #region SAVE_SPY_LOG
        /// <summary>
        /// Writes the gateway testing log as a plain .txt file in PrjData.DutPath, named from
        /// TB_DUT_NAME plus a per-test tag and the current time, and then opens it.
        /// </summary>
        private void BT_SAVE_GW_JSON_MSG_Click(object sender, EventArgs e)
        {
            string tmp_fname = null;
            try
            {
                // With no real project loaded (PrjName ".\\" or "NONE"), or an empty log further
                // down, the handler returns without saving or showing any message.
                if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") )
                {
                    return;
                }
                if (RTB_GW_TESTING_LOG.Text.Length == 0)
                {
                    return;
                }
                tmp_fname = "";           
                // In manual mode the file name suffix comes from the selected gateway test. A
                // selection not listed here leaves the name empty, so SaveFile throws and the
                // catch reports it. In auto-test mode only the DUT name and time are used.
                if (Module1.gAtest_flag == 0)
                {
                    if (Module1.gCurGwTestSel == (int)Module1.GW_TEST_SEL.PWR_TEST)
                    {
                        DateTime cur_time = DateTime.Now;                        
                        // DateTime.Now.ToString() follows the current culture and usually contains
                        // colons in the time part, so it goes through Module1.remove_colon before
                        // it becomes part of the file name.
                        tmp_fname = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_TX_PW_RESULT_" + Module1.remove_colon(cur_time.ToString())  + ".txt";
                    }
                    if (Module1.gCurGwTestSel == (int)Module1.GW_TEST_SEL.PERF_TEST)
                    {
                        DateTime cur_time = DateTime.Now;                        
                        tmp_fname = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_PER_RSSI_RESULT_" + Module1.remove_colon(cur_time.ToString()) + ".txt";
                    }
                    if (Module1.gCurGwTestSel == (int)Module1.GW_TEST_SEL.SENS_TEST)
                    {
                        DateTime cur_time = DateTime.Now;
                        tmp_fname = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_SENSITIVITY_" + Module1.remove_colon(cur_time.ToString()) + ".txt";
                    }
                    if (Module1.gCurGwTestSel == (int)Module1.GW_TEST_SEL.FREQ_TOL)
                    {
                        DateTime cur_time = DateTime.Now;
                        tmp_fname = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_FREQ_TOL_" + Module1.remove_colon(cur_time.ToString()) + ".txt";
                    }
                    if (Module1.gCurGwTestSel == (int)Module1.GW_TEST_SEL.CW_IMM)
                    {
                        DateTime cur_time = DateTime.Now;                        
                        tmp_fname = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_CW_IMM_" + Module1.remove_colon(cur_time.ToString()) + ".txt";
                    }
                    if (Module1.gCurGwTestSel == (int)Module1.GW_TEST_SEL.IMD)
                    {
                        DateTime cur_time = DateTime.Now;
                        tmp_fname = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_GW_IMD_" + Module1.remove_colon(cur_time.ToString()) + ".txt";
                    }
                }
                else
                {
                    DateTime cur_time = DateTime.Now;
                    // In auto-test mode the name has no test tag, only DUT name, underscore and
                    // time, whatever gCurGwTestSel holds.
                    tmp_fname = PrjData.DutPath + "\\" + TB_DUT_NAME.Text + "_" + Module1.remove_colon(cur_time.ToString()) + ".txt";
                }
                // PlainText drops the rich-text formatting, so the file holds only the characters
                // shown in the log box.
                RTB_GW_TESTING_LOG.SaveFile(tmp_fname, RichTextBoxStreamType.PlainText);
                // Opens the saved file through the shell, which starts whatever program is
                // associated with .txt.
                System.Diagnostics.Process.Start(tmp_fname);
            }
            catch (Exception e1)
            {                
                // Covers both the save and the open. tmp_fname may still be empty here when no
                // test selection matched.
                MessageBox.Show("Cannot save or open file\n" + tmp_fname + "\n" + e1.Message);
            }
        }
        #endregion SAVE_SPY_LOG

        #region MALFUNCTION
		/// <summary>
		/// Rebuilds both malfunction labels and the button colour from the six checkboxes.
		/// LB_MALF_IND joins the checked header faults with "+", for example MIC and FHDR give
		/// "MIC+FHDR". LB_MALF_IND2 lists the no-answer cases as "No ans to " plus JR, MC and CU
		/// joined the same way, for example "No ans to JR+CU". The labels are cleared first so
		/// repeated calls never append to an old result.
		/// </summary>
		private void set_malfunction_ind()
		{
	        string no_ans = null;
			LB_MALF_IND.Text = "";
            LB_MALF_IND2.Text = "";
            no_ans = "";
            if (CK_MALF_MIC_ERR.Checked) LB_MALF_IND.Text += "MIC";
			if (CK_MALF_MHDR.Checked)
			{
				if (LB_MALF_IND.Text.Length>0) LB_MALF_IND.Text += "+";
				LB_MALF_IND.Text += "MHDR";
			}
			if (CK_MALF_FHDR.Checked)
			{
				if (LB_MALF_IND.Text.Length>0) LB_MALF_IND.Text += "+";
				LB_MALF_IND.Text += "FHDR";
			}
			// Has no effect after the three checks above, since LB_MALF_IND stays empty when none
			// of them is checked.
			if (!CK_MALF_MIC_ERR.Checked && !CK_MALF_MHDR.Checked && !CK_MALF_FHDR.Checked)
			{
				LB_MALF_IND.Text = "";
			}
            if (!CK_MALF_NO_ANS_TO_JOIN_REQ.Checked && !CK_MALF_NO_ANS_TO_MAC_CMD.Checked && !CK_MALF_NO_ANS_TO_CONFIR_UP.Checked)
            {
                LB_MALF_IND2.Text = "";
            }
            // no_ans is built separately and written to the label in one step, so the "No ans to "
            // prefix appears once, only when at least one of these boxes is checked.
            if (CK_MALF_NO_ANS_TO_JOIN_REQ.Checked)
            {
                no_ans += "JR";
            }
            if (CK_MALF_NO_ANS_TO_MAC_CMD.Checked)
            {
                if (no_ans.Length > 0) no_ans += "+";
                no_ans += "MC";
            }
            if (CK_MALF_NO_ANS_TO_CONFIR_UP.Checked)
            {
                if (no_ans.Length > 0) no_ans += "+";
                no_ans += "CU";
            }
            if (CK_MALF_NO_ANS_TO_JOIN_REQ.Checked || CK_MALF_NO_ANS_TO_MAC_CMD.Checked || CK_MALF_NO_ANS_TO_CONFIR_UP.Checked)
            {
                LB_MALF_IND2.Text += "No ans to " + no_ans;
            }

            // With nothing checked at all, the first label shows "NONE" and the second is blank.
            if (!CK_MALF_MIC_ERR.Checked && !CK_MALF_MHDR.Checked && !CK_MALF_FHDR.Checked && !CK_MALF_NO_ANS_TO_JOIN_REQ.Checked && !CK_MALF_NO_ANS_TO_MAC_CMD.Checked && !CK_MALF_NO_ANS_TO_CONFIR_UP.Checked)
            {
                LB_MALF_IND.Text = "NONE";
                LB_MALF_IND2.Text = "";
            }
            // For an end device, any of the six boxes colours the button Tomato. For a gateway,
            // only MIC, MHDR and FHDR count, so no-answer boxes alone leave it White. Any other
            // DUT type text leaves the colour as it was. "END DEVICE" is tested before "GATE".
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                BT_CFG_MALF.BackColor = ((CK_MALF_MIC_ERR.Checked | CK_MALF_MHDR.Checked | CK_MALF_FHDR.Checked | CK_MALF_NO_ANS_TO_JOIN_REQ.Checked | CK_MALF_NO_ANS_TO_MAC_CMD.Checked | CK_MALF_NO_ANS_TO_CONFIR_UP.Checked) ? Color.Tomato : Color.White);
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                BT_CFG_MALF.BackColor = ((CK_MALF_MIC_ERR.Checked | CK_MALF_MHDR.Checked | CK_MALF_FHDR.Checked) ? Color.Tomato : Color.White);
            }
        }
        /// <summary>
        /// Unchecks all six malfunction boxes, then sets "NONE" and a White button directly,
        /// without depending on the DUT type test that set_malfunction_ind applies.
        /// </summary>
        private void reset_malfunction_indi_in_linktab()
        {
            LB_MALF_IND.Text = "";
            CK_MALF_MIC_ERR.Checked = false;
            CK_MALF_MHDR.Checked = false;
            CK_MALF_FHDR.Checked = false;
            CK_MALF_NO_ANS_TO_JOIN_REQ.Checked = false;
            CK_MALF_NO_ANS_TO_MAC_CMD.Checked = false;
            CK_MALF_NO_ANS_TO_CONFIR_UP.Checked = false;
            LB_MALF_IND.Text = "NONE";
            BT_CFG_MALF.BackColor = Color.White;
        }
        /// <summary>
        /// These three checkboxes each recompute the full indicator state rather than just their
        /// own part.
        /// </summary>
        private void CK_MALF_MIC_ERR_CheckedChanged(object sender, EventArgs e)
        {
            set_malfunction_ind();
        }
        private void CK_MALF_MHDR_CheckedChanged(object sender, EventArgs e)
        {
            set_malfunction_ind();
        }
        private void CK_MALF_FHDR_CheckedChanged(object sender, EventArgs e)
        {
            set_malfunction_ind();
        }
        private void PN_CLOSE_MALF_MouseClick(object sender, MouseEventArgs e)
        {
            // The options panel is hidden, not disposed, so its checkbox and text box values
            // survive until it is shown again.
            PN_MALF_OPT.Visible = false;
        }
        private void BT_CFG_MALF_Click(object sender, EventArgs e)
        {
            PN_MALF_OPT.Visible = true;
        }
        /// <summary>
        /// Pressing Enter or leaving the box both pass it to Module1.add_zero_in_TB, so the text is
        /// normalised the same way whichever way editing ends. Key presses are limited by
        /// Module1.check_only_hex.
        /// </summary>
        private void TB_MALF_MHDR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(TB_MALF_MHDR);
            }
        }
        private void TB_MALF_MHDR_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_MALF_MHDR_Leave(object sender, EventArgs e)
        {
            Module1.add_zero_in_TB(TB_MALF_MHDR);
        }
        /// <summary>
        /// Handles the FHDR box the same way as the MHDR box above: hex-only keystrokes, and
        /// add_zero_in_TB on Enter or leave.
        /// </summary>
        private void TB_MALF_FHDR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(TB_MALF_FHDR);
            }
        }
        private void TB_MALF_FHDR_KeyPress(object sender, KeyPressEventArgs e)
        {
            Module1.check_only_hex(e);
        }
        private void TB_MALF_FHDR_Leave(object sender, EventArgs e)
        {
            Module1.add_zero_in_TB(TB_MALF_FHDR);
        }

        #endregion MALFUNCTION

        #region PERF_PARM_COMBO
        private void NUM_AS_FREQ_OFS_ValueChanged(object sender, EventArgs e)
        {
        }
        #endregion PERF_PARM_COMBO

        #region PERF_SENS_AUTO_RPT_PARAMS
        /// <summary>
        /// Saves the performance and sensitivity parameters on each key release, but only in manual
        /// mode; while gAtest_flag is nonzero, nothing is saved.
        /// </summary>
        private void NUM_PERF_SENS_POW_REPEAT_NUMBER_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                save_prv_perf_params();
            }            
        }
        private void NUM_PERF_SENS_STEP_NUMBER_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                save_prv_perf_params();
            }            
        }


        private void NUM_PERF_SENS_POW_STEP_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                save_prv_perf_params();
            }
        }
        private void TB_MFG_PAYLOAD_TextChanged(object sender, EventArgs e)
        {
            // Any payload edit is reported through changed_nst_params.
            changed_nst_params();
        }

        #endregion PERF_SENS_AUTO_RPT_PARAMS

	#region DUT_LIST_AND_PROJ_PATH
	/// <summary>
	/// Leaving the DUT list calls set_dut_list_size_normal(0) and moves focus to the form. Entering
	/// or moving over it calls set_dut_list_size_normal(1) unless its text is "NONE". All of this
	/// is skipped during auto test.
	/// </summary>
	private void CB_DUT_LIST_MouseLeave(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                set_dut_list_size_normal(0);
                this.Focus();
            }
        }
        private void CB_DUT_LIST_MouseEnter(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (!CB_DUT_LIST.Text.Equals("NONE"))
                    set_dut_list_size_normal(1);
            }
        }
        private void CB_DUT_LIST_MouseMove(object sender, MouseEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (!CB_DUT_LIST.Text.Equals("NONE"))
                    set_dut_list_size_normal(1);
            }
        }
        /// <summary>
        /// Entering the project path box calls set_dut_list_size_normal(0) and refocuses the form,
        /// in the same way as leaving the DUT list.
        /// </summary>
        private void TB_PROJECT_PATH_MouseEnter(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                set_dut_list_size_normal(0);
                this.Focus();
            }

        }
        #endregion DUT_LIST_AND_PROJ_PATH
            
        #region FORM_FOCUS
        /// <summary>
        /// Calls set_dut_list_size_normal(0) like the handlers above, but does not move the focus.
        /// </summary>
        private void label15_MouseEnter(object sender, EventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                set_dut_list_size_normal(0);
            }        
        }
        #endregion FORM_FOCUS

        #region DRAW_PER       
        /// <summary>
        /// With the left button held, the wheel pans: both graph bounds move by the raw e.Delta,
        /// keeping their distance. For example, 200..600 with Delta -120 becomes 80..480. Otherwise
        /// the wheel zooms by one unit per event: left+1 and right-1 narrows the range, left-1 and
        /// right+1 widens it.
        /// </summary>
        private void PN_DRAW_PER_MouseWheel(object sender, MouseEventArgs e)
        {            
            decimal tmp_delta;
            // A fixed threshold of zero that separates forward from backward wheel movement.
            int ms_whl_1step = 0;

            if (e.Button == MouseButtons.Left)
            {
                tmp_delta = e.Delta;
                if (tmp_delta < ms_whl_1step)
                {
                    // The pan happens only if both new values stay strictly inside their controls'
                    // limits. Otherwise neither bound moves, so the width never changes.
                    if (NUM_GRH_XLEFT.Value+tmp_delta > NUM_GRH_XLEFT.Minimum && NUM_GRH_XRIGHT.Value+tmp_delta > NUM_GRH_XRIGHT.Minimum)
                    {
                        NUM_GRH_XLEFT.Value = NUM_GRH_XLEFT.Value + tmp_delta;
                        NUM_GRH_XRIGHT.Value = NUM_GRH_XRIGHT.Value + tmp_delta;
                    }
                }
                else if (tmp_delta > ms_whl_1step)
                {
                    if (NUM_GRH_XLEFT.Value + tmp_delta < NUM_GRH_XLEFT.Maximum && NUM_GRH_XRIGHT.Value + tmp_delta < NUM_GRH_XRIGHT.Maximum)
                    {
                        NUM_GRH_XLEFT.Value = NUM_GRH_XLEFT.Value + tmp_delta;
                        NUM_GRH_XRIGHT.Value = NUM_GRH_XRIGHT.Value + tmp_delta;
                    }
                }
            }
            else
            {
                // Integer division means any Delta below 60, including 0 and small positive values
                // such as 30, gives 0 and falls into the widen branch. Only Delta of 60 or more
                // narrows the range.
                if (e.Delta / 60 > ms_whl_1step)
                    tmp_delta = 1;
                else
                    tmp_delta = -1;

                if (tmp_delta < ms_whl_1step)
                {
                    // The zoom limits are inclusive, unlike the strict pan limits, so a bound may
                    // land exactly on its Minimum or Maximum.
                    if (NUM_GRH_XLEFT.Value + tmp_delta >= NUM_GRH_XLEFT.Minimum && NUM_GRH_XRIGHT.Value - tmp_delta <= NUM_GRH_XRIGHT.Maximum)
                    {
                        NUM_GRH_XLEFT.Value = NUM_GRH_XLEFT.Value + tmp_delta;
                        NUM_GRH_XRIGHT.Value = NUM_GRH_XRIGHT.Value - tmp_delta;
                    }
                }
                else if (tmp_delta > ms_whl_1step)
                {
                    if (NUM_GRH_XLEFT.Value + tmp_delta <= NUM_GRH_XLEFT.Maximum && NUM_GRH_XRIGHT.Value - tmp_delta >= NUM_GRH_XRIGHT.Minimum)
                    {
                        NUM_GRH_XLEFT.Value = NUM_GRH_XLEFT.Value + tmp_delta;
                        NUM_GRH_XRIGHT.Value = NUM_GRH_XRIGHT.Value - tmp_delta;
                    }
                }                
            }
        }
        #endregion DRAW_PER

	#region RX_GAIN_WARNING
	/// <summary>
	/// Centres the warning panel on the form's outer Size, borders included, and raises it above
	/// other controls. While the certification tab is selected, nothing happens and the panel stays
	/// where it is.
	/// </summary>
	private void set_rx_gain_warn_win_visible()
        {
            if (TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI)
            {
                PN_RX_GAIN_WARNIG_BODY.BringToFront();
                Point pos = new Point((Size.Width / 2) - PN_RX_GAIN_WARNIG_BODY.Size.Width / 2, (Size.Height / 2) - PN_RX_GAIN_WARNIG_BODY.Size.Height / 2);
                PN_RX_GAIN_WARNIG_BODY.Location = pos;
            }
        }
        private void set_rx_gain_warn_win_invisible()
        {
            // Hides the panel by moving it outside the form (x past the width, y at -500) rather
            // than by changing Visible. Showing it again only needs a new Location.
            Point pos = new Point(this.Size.Width + 100, -500);
            PN_RX_GAIN_WARNIG_BODY.Location = pos;
        }

        private void CK_SHOW_GW_PKTS_CheckedChanged(object sender, EventArgs e)
        {
            // The JSON monitor follows the checkbox. It is brought to front either way, which has
            // no visible effect when hidden.
            PN_JSON_MON.Visible = (CK_SHOW_GW_PKTS.Checked) ? true : false;
            PN_JSON_MON.BringToFront();
        }

        private void disp_rx_agc_stat()
        {
            // Produces "AGC <CB_RX_AGC text> [<CB_NST_INIT_RX_G text>]". The gain shown comes from
            // the NST combo, not from CB_RX_INIT_GAIN.
            TB_AGC_STAT.Text = "AGC " + CB_RX_AGC.Text + " [" + CB_NST_INIT_RX_G.Text + "]";
        }

        private void set_cur_rx_gain_stat()
        {
            LB_RX_AGC_STAT.Text = "Current Status : RX GAIN [" + CB_RX_INIT_GAIN.Text + "]";
            // The AGC text is refreshed after the gain label, so both reflect the combo indices
            // that get_rx_gain_stat has just synchronised.
            disp_rx_agc_stat();
        }
        /// <summary>
        /// Reads the RX gain and the gain-warning state from the instrument and mirrors them in the
        /// UI. An instrument label containing "5021P" skips both queries. Each query passes 3000 to
        /// query_remote_cmd.
        /// </summary>
        private void get_rx_gain_stat()
        {
            string dut_rx_gain = null;

            if (LB_RWC5020x.Text.Contains("5021P"))
            {
                return;
            }
            dut_rx_gain = "";

            dut_rx_gain = query_remote_cmd("READ:RF:RX_GAIN?", 3000);
            // CR and LF are stripped before matching. The keyword tests below use Contains, so
            // surrounding text in the reply does not matter.
            dut_rx_gain = dut_rx_gain.Replace("\r", "").Replace("\n", "");
            if (LB_RWC5020x.Text.Contains("5020A"))
            {
                // 5020A mapping: HIGH gives 0, MEDIUM gives 1, anything else gives 2. The combo
                // therefore needs at least three items, or setting SelectedIndex throws
                // ArgumentOutOfRangeException.
                CB_RX_INIT_GAIN.SelectedIndex = (dut_rx_gain.Contains("HIGH")) ? 0 : ((dut_rx_gain.Contains("MEDIUM"))? 1 : 2);                
            }
            else
            {
                // Other instruments add LOWER as index 3. HIGH and MEDIUM are tested first, and a
                // reply with none of the keywords maps to 2, so the combo needs four items.
                CB_RX_INIT_GAIN.SelectedIndex = (dut_rx_gain.Contains("HIGH")) ? 0 : ((dut_rx_gain.Contains("MEDIUM")) ? 1 : ((dut_rx_gain.Contains("LOWER")) ? 3 : 2));
            }
            
            // The same index is copied into the NST and NRT gain combos, so all three lists must
            // keep their items in the same order.
            CB_NST_INIT_RX_G.SelectedIndex = CB_RX_INIT_GAIN.SelectedIndex;
            CB_NRT_INIT_RX_G.SelectedIndex = CB_RX_INIT_GAIN.SelectedIndex;
            set_cur_rx_gain_stat();
            
            dut_rx_gain = query_remote_cmd("READ:RF:RX_GAIN_WARNING?", 3000);
            
            // Any reply containing "ON" anywhere shows the warning panel. Every other reply moves
            // it off-screen.
            if (dut_rx_gain.Contains("ON"))
            {
                set_rx_gain_warn_win_visible();
            }
            else
            {
                set_rx_gain_warn_win_invisible();
            }
        }
        private void LB_RX_GAIN_WARNING_TITLE_Click(object sender, EventArgs e)
        {
            set_rx_gain_warn_win_invisible();
        }
        /// <summary>
        /// The two timeout controls mirror each other and Module1.gMfg_rx_gain_warn_to.
        /// NumericUpDown raises ValueChanged only when the value actually differs, so copying the
        /// equal value back stops after one round. The int cast truncates, for example 12.7 stores
        /// 12.
        /// </summary>
        private void NUM_NST_RX_GAIN_WARN_TO_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
            NUM_RX_GAIN_WARN_TO.Value = NUM_NST_RX_GAIN_WARN_TO.Value;
            Module1.gMfg_rx_gain_warn_to = (int)NUM_NST_RX_GAIN_WARN_TO.Value;
        }
        private void NUM_RX_GAIN_WARN_TO_ValueChanged(object sender, EventArgs e)
        {
            changed_nst_params();
            NUM_NST_RX_GAIN_WARN_TO.Value = NUM_RX_GAIN_WARN_TO.Value;
            // Reads the NST control, which was just set to the same value, so both handlers store
            // an identical global.
            Module1.gMfg_rx_gain_warn_to = (int)NUM_NST_RX_GAIN_WARN_TO.Value;
        }

        #endregion RX_GAIN_WARNING

        #region CERT_V16
        private void CK_EU_CERT_V16_CheckedChanged(object sender, EventArgs e)
        {
            // The EU test-case tree is shown only while the checkbox is checked.
            TREE_CERTI_EU_TC.Visible = (CK_EU_CERT_V16.Checked) ? true : false;
        }
        #endregion CERT_V16

        #region ADD_NEW_DUT
        /// <summary>
        /// Every input that appears in the new DUT name regenerates it. Region and version first
        /// rebuild the operator list and option panels, because those decide which suffixes the
        /// name gets.
        /// </summary>
        private void CB_NEW_DUT_TYPE_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }
        private void CK_AUTO_DUT_NAMING_CheckedChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }
        private void CB_NEW_CN_CH_PLAN_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }
        private void NUM_NEW_AS_FREQ_OFS_ValueChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }
        private void CB_NEW_CLASS_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }
        private void CB_NEW_DUT_REGION_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_new_dut_opt();
            set_default_new_name();
        }
        private void CB_NEW_OPERATOR_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_default_new_name();
        }
        private void CB_NEW_LORAWAN_VER_SelectedIndexChanged(object sender, EventArgs e)
        {
            set_new_dut_opt();
            set_default_new_name();
        }
        /// <summary>
        /// Composes TB_NEW_DUT_NAME only while auto naming is checked; otherwise the typed name is
        /// left alone. Example: type containing "END", region "KR920", version "1.0.2", class
        /// "CLASS A", operator "SKT" gives "EDT_KR920_V102_CLASSA_SKT". Any type text without "END"
        /// starts with "GWT".
        /// </summary>
        private void set_default_new_name()
        {
            string tmp_name = null;
            if (CK_AUTO_DUT_NAMING.Checked == true)
            {
                tmp_name = "";
                tmp_name += (CB_NEW_DUT_TYPE.Text.Contains("END")) ? "EDT" : "GWT";

                tmp_name += "_" + CB_NEW_DUT_REGION.Text.Replace("_", "");
                tmp_name += "_V" + CB_NEW_LORAWAN_VER.Text.Replace(".", "");
                tmp_name += "_" + CB_NEW_CLASS.Text.Replace(" ", "");

                // The operator, upper-cased so "LoRaWAN" becomes "LORAWAN", is added only for KR,
                // AS or CN regions, matched by substring.
                if (CB_NEW_DUT_REGION.Text.Contains("KR") || CB_NEW_DUT_REGION.Text.Contains("AS") || CB_NEW_DUT_REGION.Text.Contains("CN"))
                {
                    tmp_name += "_" + CB_NEW_OPERATOR.Text.ToUpper();
                    if (CB_NEW_DUT_REGION.Text.Contains("CN"))
                    {
                        // The CN channel-plan and AS offset suffixes are added only while their
                        // controls report Visible. An AS offset of -1.8 adds "_Fofs-1.8",
                        // formatted with the current culture.
                        tmp_name += ((CB_NEW_CN_CH_PLAN.Visible) ? "_" + CB_NEW_CN_CH_PLAN.Text : "");
                    }
                    if (CB_NEW_DUT_REGION.Text.Contains("AS"))
                    {
                        String ofs;
                        ofs = ((NUM_NEW_AS_FREQ_OFS.Visible) ? "_Fofs" + NUM_NEW_AS_FREQ_OFS.Value.ToString() : "");
                        tmp_name += ofs;
                    }
                }

                TB_NEW_DUT_NAME.Text = tmp_name;
            }
        }
        /// <summary>
        /// Rebuilds the operator choices and the CN and AS panels for the selected region and
        /// version. gSet_new_dut_opt is set to 1 for the duration, so a call made while it is 1
        /// returns at once without changes.
        /// </summary>
        private void set_new_dut_opt()
        {          
            if (Module1.gSet_new_dut_opt == 1)
                return;

            Module1.gSet_new_dut_opt = 1;

            // The operator panel is shown only for KR, CN or AS, matching the regions that add an
            // operator to the name.
            PN_NEW_OPERATOR.Visible = (CB_NEW_DUT_REGION.Text.Contains("KR") || CB_NEW_DUT_REGION.Text.Contains("CN") || CB_NEW_DUT_REGION.Text.Contains("AS")) ? true : false;
            if (CB_NEW_DUT_REGION.Text.Contains("CN"))
            {
                CB_NEW_OPERATOR.Items.Clear();
                CB_NEW_OPERATOR.Items.Add("LoRaWAN");
                // CN offers ICA besides LoRaWAN only for versions 1.0.2 and 1.0.3. The
                // channel-plan panel is shown for every other version.
                if (CB_NEW_LORAWAN_VER.Text.Contains("1.0.2") || CB_NEW_LORAWAN_VER.Text.Contains("1.0.3"))
                {
                    CB_NEW_OPERATOR.Items.Add("ICA");
                }
                PN_NEW_CN_CHPLAN.Visible = (CB_NEW_LORAWAN_VER.Text.Contains("1.0.2") == false && CB_NEW_LORAWAN_VER.Text.Contains("1.0.3") == false ) ? true : false;
                // Each rebuild selects index 0, so changing region or version resets the operator
                // to LoRaWAN. Text is then set to the same item.
                CB_NEW_OPERATOR.SelectedIndex = 0;
                CB_NEW_OPERATOR.Text = CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex].ToString();
            }
            else
            {                
                PN_NEW_CN_CHPLAN.Visible = false;
            }

            if (CB_NEW_DUT_REGION.Text.Contains("AS"))
            {
                CB_NEW_OPERATOR.Items.Clear();
                CB_NEW_OPERATOR.Items.Add("LoRaWAN");
                PN_NEW_AS_CHMODE.Visible = true;
                CB_NEW_OPERATOR.SelectedIndex = 0;
                CB_NEW_OPERATOR.Text = CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex].ToString();
            }
            else
            {
                PN_NEW_AS_CHMODE.Visible = false;
            }

            if (CB_NEW_DUT_REGION.Text.Contains("KR"))
            {
                // KR lists LoRaWAN and SKT. Regions other than CN, AS and KR keep whatever
                // operator items were there, with the operator panel hidden.
                CB_NEW_OPERATOR.Items.Clear();
                CB_NEW_OPERATOR.Items.Add("LoRaWAN");
                CB_NEW_OPERATOR.Items.Add("SKT");
                CB_NEW_OPERATOR.SelectedIndex = 0;
                CB_NEW_OPERATOR.Text = CB_NEW_OPERATOR.Items[CB_NEW_OPERATOR.SelectedIndex].ToString();
            }
            Module1.gSet_new_dut_opt = 0;
        }

        /// <summary>
        /// Maps the AS channel mode to a fixed frequency offset: "-1" gives 0, "-2" gives -1.8,
        /// "-3" gives -6.6, "-4" gives -5.9. The tests run in that order and the first match wins;
        /// text matching none leaves the offset unchanged. A value outside the control's
        /// Minimum..Maximum makes the Value setter throw.
        /// </summary>
        private void CB_NEW_AS_CH_MODE_SelectedIndexChanged(object sender, EventArgs e)
        {
            double freq_ofs_m1 = 0.0;
            double freq_ofs_m2 = -1.8;
            double freq_ofs_m3 = -6.6;
            double freq_ofs_m4 = -5.9;
            if (CB_NEW_AS_CH_MODE.Text.Contains("-1"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = (decimal)freq_ofs_m1;
            }
            else if (CB_NEW_AS_CH_MODE.Text.Contains("-2"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = (decimal)freq_ofs_m2;
            }
            else if (CB_NEW_AS_CH_MODE.Text.Contains("-3"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = (decimal)freq_ofs_m3;
            }
            else if (CB_NEW_AS_CH_MODE.Text.Contains("-4"))
            {
                NUM_NEW_AS_FREQ_OFS.Value = (decimal)freq_ofs_m4;
            }
            // Regenerates the name even when no mode matched, so it always reflects the current
            // selections.
            set_default_new_name();
        }
        #endregion ADD_NEW_DUT


        #region CFG
        private void NUM_LINK_MAX_LINE_ValueChanged(object sender, EventArgs e)
        {
        }
        private void NUM_NRT_MAX_LINE_ValueChanged(object sender, EventArgs e)
        {
            // The monitor header shows the current line limit, for example "(Max. 200 Lines)" for
            // 200.
            LB_JSON_MON_HEAD.Text = "JSON PACKET MONITOR (Max. " + NUM_NRT_MAX_LINE.Value.ToString() + " Lines)";
        }
        private void NUM_SPY_MAX_LINE_ValueChanged(object sender, EventArgs e)
        {
            CK_SHOW_SPY.Text = "View SPY MSG (Max. " + NUM_SPY_MAX_LINE.Value.ToString() + " Lines)";
        }        
        /// <summary>
        /// The RX2 frequency is copied into the FUOTA multicast and PERF RX2 controls before it is
        /// saved to memory. A value outside either control's range makes the copy throw before the
        /// save runs.
        /// </summary>
        private void NUM_CFG_RX2_FREQ_ValueChanged(object sender, EventArgs e)
        {
            NUM_FUOTA_MC_FREQ.Value = NUM_CFG_RX2_FREQ.Value;
            NUM_PERF_RX2_FREQ.Value = NUM_CFG_RX2_FREQ.Value;
            save_rx2_freq_to_mem_in_perftab();
        }
        private void CB_CFG_RX2_DR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each DR selection change is saved immediately via save_rx2_dr_to_mem_in_linktab.
            save_rx2_dr_to_mem_in_linktab();
        }
        #endregion CFG
        /// <summary>
        /// Opens the logging file with its associated program on double-click. A missing file and a
        /// failed open produce different messages, and only the second comes from an exception.
        /// </summary>
        private void TB_LOGGING_FNAME_DoubleClick(object sender, EventArgs e)
        {
            FileInfo nst_rlog = null;

            nst_rlog = new FileInfo(TB_LOGGING_FNAME.Text);
            if (nst_rlog.Exists)
            {
                try
                {
                    System.Diagnostics.Process.Start(TB_LOGGING_FNAME.Text);
                }
                catch (Exception e1)
                {
                    MessageBox.Show("Cannot open file\n" + TB_LOGGING_FNAME.Text);
                }
            }
            else
            {
                MessageBox.Show("Cannot find file\n" + TB_LOGGING_FNAME.Text);
            }
        }

    }
}
