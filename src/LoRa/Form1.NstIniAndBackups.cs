/*
 * Keeps three sets of radio-test parameters (MFG, SG and SA) in Module1 globals and in a per-DUT
 * INI file, and handles a few small form controls. The same MFG/NST controls feed all three sets:
 * backup_mfg_params, backup_sg_params and backup_sa_params each copy the current control values
 * into their own globals, and save_nst_values_to_mem picks one of them from the selected tab.
 * save_ini_nst writes the globals out as the MFG, SG and SA sections of the file. open_ini_nst
 * reads them back and then calls set_nst_values_from_mem. The rest handles text zoom, copies DR0
 * values across data rates, and clamps values into NumericUpDown ranges.
 */
using System;
using System.Windows.Forms;
using myini;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void MAC_3_ECHO_REQ_TB_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key triggers Module1.add_zero_in_TB on the payload box; any other
            // key is left to the textbox's normal handling.
            if (e.KeyCode == Keys.Return) Module1.add_zero_in_TB(MAC_3_ECHO_REQ_TB_PAYLOAD);
        }
        private void NUM_TEXT_ZOOM_ValueChanged(object sender, EventArgs e)
        {
            // NumericUpDown.Value is decimal, so it is narrowed to float before reaching
            // set_text_zoom.
            float value = (float)this.NUM_TEXT_ZOOM.Value;
            set_text_zoom(value);
        }
        private void NUM_TEXT_ZOOM_DoubleClick(object sender, EventArgs e)
        {
            int init_val = 1;
            // Setting Value raises ValueChanged when the zoom was not already 1, which calls
            // set_text_zoom once through NUM_TEXT_ZOOM_ValueChanged before the explicit call
            // below.
            this.NUM_TEXT_ZOOM.Value = init_val;
            float value = (float)this.NUM_TEXT_ZOOM.Value;
            set_text_zoom(value);
        }
        private void LB_PERF_PARAM_P_START_TITLE_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The DR0 start power is copied to the other rates only while gAtest_flag is 0.
            // gOpeningDutDataflag is set to 1 for the length of the loop and back to 0 afterwards,
            // so code that checks it can see the bulk copy is in progress.
            if (Module1.gAtest_flag == 0)
            {
                Module1.gOpeningDutDataflag = 1;
                // Rates run from 1 to 7; index 0 is the DR0 control that supplies the value.
                // set_decimal_val clamps it into each target's range, so a DR0 value of -100
                // against a target minimum of -90 is stored as -90.
                for (int rate = 1; rate < 8; rate++)
                {
                    decimal value2 = NUM_PERF_SENS_POW_START_DR0.Value;
                    this.set_decimal_val(PerfPerStartVal[rate], value2);
                }
                Module1.gOpeningDutDataflag = 0;
            }
            // These three calls run whether or not the copy above happened.
            save_prv_perf_params();
            change_sens_pow_stop_values();
            check_invalid_sens_cri_range_all();
        }
        private void LB_PERF_PARAM_P_CRI_TITLE_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (Module1.gAtest_flag == 0)
            {
                Module1.gOpeningDutDataflag = 1;
                // Same pattern for the criterion column, but here the value is assigned straight
                // to Value rather than going through set_decimal_val.
                for (int rate = 1; rate < 8; rate++)
                {
                    decimal value2 = NUM_PERF_SENS_POW_CRITERIA_DR0.Value;
                    this.PerfPerCriVal[rate].Value = value2;
                }
                Module1.gOpeningDutDataflag = 0;
            }
            // Unlike the start-title handler, this one does not call change_sens_pow_stop_values.
            save_prv_perf_params();
            check_invalid_sens_cri_range_all();
        }
        private void BT_TEXT_SCL_INC_Click(object sender, EventArgs e)
        {
            double plus_val = 0.1;
            decimal max = this.NUM_TEXT_ZOOM.Maximum;
            // The step is only applied while the value is below Maximum. Assigning Value raises
            // ValueChanged, so set_text_zoom also runs through NUM_TEXT_ZOOM_ValueChanged.
            if (this.NUM_TEXT_ZOOM.Value < max)
            {
                // The cast from double to decimal rounds to 15 significant digits, so the step is
                // exactly 0.1m, and 1.0 becomes 1.1 rather than a long binary fraction.
                decimal temp_val = (decimal)plus_val;
                this.NUM_TEXT_ZOOM.Value += temp_val;

                float value = (float)this.NUM_TEXT_ZOOM.Value;
                set_text_zoom(value);
            }
        }
        private void BT_TEXT_SCL_DEC_Click(object sender, EventArgs e)
        {
            double dec_val = 0.1;
            decimal min = this.NUM_TEXT_ZOOM.Minimum;
            // Mirror of the increment: 0.1 is subtracted only while the value is above Minimum.
            if (this.NUM_TEXT_ZOOM.Value > min)
            {
                decimal temp_val = (decimal)dec_val;
                this.NUM_TEXT_ZOOM.Value -= temp_val;

                float value = (float)this.NUM_TEXT_ZOOM.Value;
                set_text_zoom(value);
            }
        }
        private void save_ini_nst()
        {
            INI ini = null;
            // Nothing is written when the project name is ".\" or "NONE", when the DUT name is
            // "NONE", or when the DUT list text is empty.
            if (PrjData.PrjName.Equals(@".\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || (this.CB_DUT_LIST.Text.Length == 0))
            {
            }
            else
            {
                try
                {
                    // The file name comes from the DUT name textbox, not from PrjData.DutName. A
                    // DUT typed as "Unit1" gives "<DutPath>\Unit1Param.ini".
                    ini = new INI(PrjData.DutPath + @"\" + this.TB_DUT_NAME.Text + @"Param.ini");
                }
                catch (Exception)
                {
                    // If the INI object cannot be built, the method returns without writing
                    // anything and without reporting the failure.
                    return;
                }
                //MFG settings
                double value = Module1.gMfg_tx_pow;
                // Doubles are formatted with the current culture and then gSepChar is replaced
                // with ".". With gSepChar ",", a value of 915.5 is formatted as "915,5" and
                // written as "915.5".
                ini.writeINI("MFG", "MFG_TX_POW", value.ToString().Replace(gSepChar, "."));
                value = Module1.gMfg_freq;
                ini.writeINI("MFG", "MFG_FREQ", value.ToString().Replace(gSepChar, "."));
                value = Module1.gMfg_ploss;
                ini.writeINI("MFG", "MFG_PLOSS", value.ToString().Replace(gSepChar, "."));
                // Integer globals go to writeINI directly, so no separator replacement is needed.
                ini.writeINI("MFG", "INIT_RX_G", Module1.gMfg_rx_g);
                ini.writeINI("MFG", "SIG_MODE", Module1.gMfg_sig_mode);
                ini.writeINI("MFG", "SF", Module1.gMfg_sf);
                ini.writeINI("MFG", "NETWORK", Module1.gMfg_network);
                ini.writeINI("MFG", "CR", Module1.gMfg_cr);
                ini.writeINI("MFG", "BW", Module1.gMfg_bw);
                ini.writeINI("MFG", "RX_POL", Module1.gMfg_rx_pol);
                ini.writeINI("MFG", "TX_POL", Module1.gMfg_tx_pol);
                ini.writeINI("MFG", "FSK_FM_DEV", Module1.gMfg_fsk_fm_dev);
                value = Module1.gMfg_tout;
                ini.writeINI("MFG", "TIME_OUT", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("MFG", "FSK_SWORD_SZ", Module1.gMfg_fsk_swd_sz);
                ini.writeINI("MFG", "FSK_DR", Module1.gMfg_fsk_dr);
                value = Module1.gMfg_tx_intv;
                ini.writeINI("MFG", "TX_INTV", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("MFG", "PRE_SIZE", Module1.gMfg_pre_sz);
                ini.writeINI("MFG", "PL_SIZE", Module1.gMfg_pl_sz);
                ini.writeINI("MFG", "PKT_NUM", Module1.gMfg_pkt_num);
                value = Module1.gMfg_pow_ucri;
                ini.writeINI("MFG", "POW_UCRI", value.ToString().Replace(gSepChar, "."));
                value =Module1.gMfg_per_cri;
                ini.writeINI("MFG", "PER_CRI", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("MFG", "TO", Module1.gMfg_to);
                value = Module1.gMfg_pow_dcri;
                ini.writeINI("MFG", "POW_DCRI", value.ToString().Replace(gSepChar, "."));
                // The payload and FSK sync-word strings are stored as text in the MFG section.
                ini.writeINI("MFG", "PL", NST_MFG_PL);
                ini.writeINI("MFG", "FSK_SWORD", NST_MFG_FSK_SWORD);
                //SG settings
                value = Module1.gNst_Sg_tx_pow;
                // The SG section reuses the MFG key names, MFG_TX_POW included, so open_ini_nst
                // must read these same keys. The packet count is stored under "PACKETS" here but
                // under "PKT_NUM" in MFG.
                ini.writeINI("SG", "MFG_TX_POW", value.ToString().Replace(gSepChar, "."));
                value = Module1.gNst_Sg_freq;
                ini.writeINI("SG", "MFG_FREQ", value.ToString().Replace(gSepChar, "."));
                value = Module1.gNst_Sg_ploss;
                ini.writeINI("SG", "MFG_PLOSS", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("SG", "INIT_RX_G", Module1.gNst_Sg_rx_g);
                ini.writeINI("SG", "SIG_MODE", Module1.gNst_Sg_sig_mode);
                ini.writeINI("SG", "NETWORK", Module1.gNst_Sg_network);
                ini.writeINI("SG", "SF", Module1.gNst_Sg_sf);
                ini.writeINI("SG", "BW", Module1.gNst_Sg_bw);
                ini.writeINI("SG", "CR", Module1.gNst_Sg_cr);
                ini.writeINI("SG", "TX_POL", Module1.gNst_Sg_tx_pol);
                ini.writeINI("SG", "RX_POL", Module1.gNst_Sg_rx_pol);
                value = Module1.gNst_Sg_tout;
                ini.writeINI("SG", "TIME_OUT", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("SG", "FSK_FM_DEV", Module1.gNst_Sg_fsk_fm_dev);
                ini.writeINI("SG", "FSK_DR", Module1.gNst_Sg_fsk_dr);
                ini.writeINI("SG", "FSK_SWORD_SZ", Module1.gNst_Sg_fsk_swd_sz);
                ini.writeINI("SG", "PRE_SIZE", Module1.gNst_Sg_pre_sz);
                value = Module1.gNst_Sg_tx_intv;
                ini.writeINI("SG", "TX_INTV", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("SG", "PACKETS", Module1.gNst_Sg_pkt_num);
                ini.writeINI("SG", "PL_SIZE", Module1.gNst_Sg_pl_sz);
                // Only the MFG and SG sections carry FSK_SWORD and PL strings; the SA section
                // writes neither.
                ini.writeINI("SG", "FSK_SWORD", NST_SG_FSK_SWORD);
                ini.writeINI("SG", "PL", NST_SG_PL);
                //SA settings
                value = Module1.gNst_Sa_tx_pow;
                ini.writeINI("SA", "MFG_TX_POW", value.ToString().Replace(gSepChar, "."));
                value = Module1.gNst_Sa_freq;
                ini.writeINI("SA", "MFG_FREQ", value.ToString().Replace(gSepChar, "."));
                value = Module1.gNst_Sa_ploss;
                ini.writeINI("SA", "MFG_PLOSS", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("SA", "INIT_RX_G", Module1.gNst_Sa_rx_g);
                ini.writeINI("SA", "SIG_MODE", Module1.gNst_Sa_sig_mode);
                ini.writeINI("SA", "NETWORK", Module1.gNst_Sa_network);
                ini.writeINI("SA", "SF", Module1.gNst_Sa_sf);
                ini.writeINI("SA", "BW", Module1.gNst_Sa_bw);
                ini.writeINI("SA", "CR", Module1.gNst_Sa_cr);
                ini.writeINI("SA", "TX_POL", Module1.gNst_Sa_tx_pol);
                ini.writeINI("SA", "RX_POL", Module1.gNst_Sa_rx_pol);
                value = Module1.gNst_Sa_tout;
                ini.writeINI("SA", "TIME_OUT", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("SA", "FSK_FM_DEV", Module1.gNst_Sa_fsk_fm_dev);
                // gNst_Sa_fsk_dr holds a double (see backup_sa_params), and this cast truncates it
                // toward zero: 4800.7 is written as 4800.
                ini.writeINI("SA", "FSK_DR", (int)Module1.gNst_Sa_fsk_dr);
                ini.writeINI("SA", "FSK_SWORD_SZ", Module1.gNst_Sa_fsk_swd_sz);
                ini.writeINI("SA", "PRE_SIZE", Module1.gNst_Sa_pre_sz);
                value = Module1.gNst_Sa_tx_intv;
                ini.writeINI("SA", "TX_INTV", value.ToString().Replace(gSepChar, "."));
                ini.writeINI("SA", "PACKETS", Module1.gNst_Sa_pkt_num);
                ini.writeINI("SA", "PL_SIZE", Module1.gNst_Sa_pl_sz);
                // saveINI and Dispose run only on the path where construction succeeded.
                ini.saveINI();
                ((IDisposable)ini).Dispose();
            }
        }
        private void open_ini_nst()
        {

            INI ini = null;
            // Same guard and file path as save_ini_nst, so both methods touch the same file for a
            // given project and DUT.
            if (PrjData.PrjName.Equals(@".\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || (this.CB_DUT_LIST.Text.Length == 0))
            {
            }
            else
            {
                try
                {
                    ini = new INI(PrjData.DutPath + @"\" + this.TB_DUT_NAME.Text + @"Param.ini");
                }
                catch (Exception)
                {
                    return;
                }
                //MFG settings
                Module1.gMfg_tx_pow = ini.readINI("MFG", "MFG_TX_POW", Module1.gMfg_tx_pow);
                Module1.gMfg_freq = ini.readINI("MFG", "MFG_FREQ", Module1.gMfg_freq);
                Module1.gMfg_ploss = ini.readINI("MFG", "MFG_PLOSS", Module1.gMfg_ploss);
                // Integer settings are read through the double overload and then cast, which
                // truncates toward zero: a stored "2.9" becomes 2.
                Module1.gMfg_rx_g = (int)ini.readINI("MFG", "INIT_RX_G", (double)Module1.gMfg_rx_g);
                Module1.gMfg_sig_mode = (int)ini.readINI("MFG", "SIG_MODE", (double)Module1.gMfg_sig_mode);
                Module1.gMfg_network = (int)ini.readINI("MFG", "NETWORK", (double)Module1.gMfg_network);
                Module1.gMfg_bw = (int)ini.readINI("MFG", "BW", (double)Module1.gMfg_bw);
                Module1.gMfg_cr = (int)ini.readINI("MFG", "CR", (double)Module1.gMfg_cr);
                Module1.gMfg_tx_pol = (int)ini.readINI("MFG", "TX_POL", (double)Module1.gMfg_tx_pol);
                Module1.gMfg_rx_pol = (int)ini.readINI("MFG", "RX_POL", (double)Module1.gMfg_rx_pol);
                Module1.gMfg_tout = ini.readINI("MFG", "TIME_OUT", Module1.gMfg_tout);
                Module1.gMfg_fsk_fm_dev = (int)ini.readINI("MFG", "FSK_FM_DEV", (double)Module1.gMfg_fsk_fm_dev);
                Module1.gMfg_fsk_dr = (int)ini.readINI("MFG", "FSK_DR", (double)Module1.gMfg_fsk_dr);
                Module1.gMfg_fsk_swd_sz = (int)ini.readINI("MFG", "FSK_SWORD_SZ", (double)Module1.gMfg_fsk_swd_sz);
                Module1.gMfg_pre_sz = (int)ini.readINI("MFG", "PRE_SIZE", (double)Module1.gMfg_pre_sz);
                Module1.gMfg_tx_intv = ini.readINI("MFG", "TX_INTV", Module1.gMfg_tx_intv);
                Module1.gMfg_pkt_num = (int)ini.readINI("MFG", "PKT_NUM", (double)Module1.gMfg_pkt_num);
                Module1.gMfg_pl_sz = (int)ini.readINI("MFG", "PL_SIZE", (double)Module1.gMfg_pl_sz);
                Module1.gMfg_per_cri = ini.readINI("MFG", "PER_CRI", Module1.gMfg_per_cri);
                Module1.gMfg_pow_ucri = ini.readINI("MFG", "POW_UCRI", Module1.gMfg_pow_ucri);
                Module1.gMfg_pow_dcri = ini.readINI("MFG", "POW_DCRI", Module1.gMfg_pow_dcri);
                Module1.gMfg_to = (int)ini.readINI("MFG", "TO", (double)Module1.gMfg_to);
                // The string fields go through the string overload of readINI, with the current
                // text as the last argument.
                NST_MFG_FSK_SWORD = ini.readINI("MFG", "FSK_SWORD", NST_MFG_FSK_SWORD);
                NST_MFG_PL = ini.readINI("MFG", "PL", NST_MFG_PL);
                //SG settings
                Module1.gNst_Sg_tx_pow = ini.readINI("SG", "MFG_TX_POW", Module1.gNst_Sg_tx_pow);
                Module1.gNst_Sg_freq = ini.readINI("SG", "MFG_FREQ", Module1.gNst_Sg_freq);
                Module1.gNst_Sg_ploss = ini.readINI("SG", "MFG_PLOSS", Module1.gNst_Sg_ploss);
                Module1.gNst_Sg_rx_g = (int)ini.readINI("SG", "INIT_RX_G", (double)Module1.gNst_Sg_rx_g);
                Module1.gNst_Sg_sig_mode = (int)ini.readINI("SG", "SIG_MODE", (double)Module1.gNst_Sg_sig_mode);
                Module1.gNst_Sg_network = (int)ini.readINI("SG", "NETWORK", (double)Module1.gNst_Sg_network);
                Module1.gNst_Sg_bw = (int)ini.readINI("SG", "BW", (double)Module1.gNst_Sg_bw);
                Module1.gNst_Sg_cr = (int)ini.readINI("SG", "CR", (double)Module1.gNst_Sg_cr);
                Module1.gNst_Sg_tx_pol = (int)ini.readINI("SG", "TX_POL", (double)Module1.gNst_Sg_tx_pol);
                Module1.gNst_Sg_rx_pol = (int)ini.readINI("SG", "RX_POL", (double)Module1.gNst_Sg_rx_pol);
                Module1.gNst_Sg_tout = ini.readINI("SG", "TIME_OUT", Module1.gNst_Sg_tout);
                Module1.gNst_Sg_fsk_fm_dev = (int)ini.readINI("SG", "FSK_FM_DEV", (double)Module1.gNst_Sg_fsk_fm_dev);
                Module1.gNst_Sg_fsk_dr = (int)ini.readINI("SG", "FSK_DR", (double)Module1.gNst_Sg_fsk_dr);
                Module1.gNst_Sg_fsk_swd_sz = (int)ini.readINI("SG", "FSK_SWORD_SZ", (double)Module1.gNst_Sg_fsk_swd_sz);
                Module1.gNst_Sg_pre_sz = (int)ini.readINI("SG", "PRE_SIZE", (double)Module1.gNst_Sg_pre_sz);
                Module1.gNst_Sg_tx_intv = ini.readINI("SG", "TX_INTV", Module1.gNst_Sg_tx_intv);
                Module1.gNst_Sg_pkt_num = (int)ini.readINI("SG", "PACKETS", (double)Module1.gNst_Sg_pkt_num);
                Module1.gNst_Sg_pl_sz = (int)ini.readINI("SG", "PL_SIZE", (double)Module1.gNst_Sg_pl_sz);
                NST_SG_FSK_SWORD = ini.readINI("SG", "FSK_SWORD", NST_SG_FSK_SWORD);
                NST_SG_PL = ini.readINI("SG", "PL", NST_SG_PL);
                //SA settings
                Module1.gNst_Sa_tx_pow = ini.readINI("SA", "MFG_TX_POW", Module1.gNst_Sa_tx_pow);
                Module1.gNst_Sa_freq = ini.readINI("SA", "MFG_FREQ", Module1.gNst_Sa_freq);
                Module1.gNst_Sa_ploss = ini.readINI("SA", "MFG_PLOSS", Module1.gNst_Sa_ploss);
                Module1.gNst_Sa_rx_g = (int)ini.readINI("SA", "INIT_RX_G", (double)Module1.gNst_Sa_rx_g);
                Module1.gNst_Sa_sig_mode = (int)ini.readINI("SA", "SIG_MODE", (double)Module1.gNst_Sa_sig_mode);
                Module1.gNst_Sa_network = (int)ini.readINI("SA", "NETWORK", (double)Module1.gNst_Sa_network);
                Module1.gNst_Sa_bw = (int)ini.readINI("SA", "BW", (double)Module1.gNst_Sa_bw);
                Module1.gNst_Sa_cr = (int)ini.readINI("SA", "CR", (double)Module1.gNst_Sa_cr);
                Module1.gNst_Sa_tx_pol = (int)ini.readINI("SA", "TX_POL", (double)Module1.gNst_Sa_tx_pol);
                Module1.gNst_Sa_rx_pol = (int)ini.readINI("SA", "RX_POL", (double)Module1.gNst_Sa_rx_pol);
                Module1.gNst_Sa_tout = ini.readINI("SA", "TIME_OUT", Module1.gNst_Sa_tout);
                Module1.gNst_Sa_fsk_fm_dev = (int)ini.readINI("SA", "FSK_FM_DEV", (double)Module1.gNst_Sa_fsk_fm_dev);
                // This is the only integer-style read whose default is passed without a (double)
                // cast, because gNst_Sa_fsk_dr is already a double. The result is still cast to
                // int before it is stored.
                Module1.gNst_Sa_fsk_dr = (int)ini.readINI("SA", "FSK_DR", Module1.gNst_Sa_fsk_dr);
                Module1.gNst_Sa_fsk_swd_sz = (int)ini.readINI("SA", "FSK_SWORD_SZ", (double)Module1.gNst_Sa_fsk_swd_sz);
                Module1.gNst_Sa_pre_sz = (int)ini.readINI("SA", "PRE_SIZE", (double)Module1.gNst_Sa_pre_sz);
                Module1.gNst_Sa_tx_intv = ini.readINI("SA", "TX_INTV", Module1.gNst_Sa_tx_intv);
                Module1.gNst_Sa_pkt_num = (int)ini.readINI("SA", "PACKETS", (double)Module1.gNst_Sa_pkt_num);
                Module1.gNst_Sa_pl_sz = (int)ini.readINI("SA", "PL_SIZE", (double)Module1.gNst_Sa_pl_sz);
                // Runs only after all three sections have been loaded, and only on the path where
                // the INI object was created.
                set_nst_values_from_mem();

            }
        }
        /// <summary>
        /// Copies the shared MFG/NST controls into the MFG globals. CR and the TX/RX polarity
        /// values come from the CB_NST_* combos, and combo settings are stored as SelectedIndex (-1
        /// when nothing is selected).
        /// </summary>
        private void backup_mfg_params()
        {
            myDebug_msg("saving MFG to mem");
            Module1.gMfg_tx_pow = (double)this.NUM_MFG_TX_POW.Value;
            Module1.gMfg_freq = (double)this.NUM_MFG_FREQ.Value;
            Module1.gMfg_ploss = (double)this.NUM_MFG_PATHLOSS.Value;
            Module1.gMfg_sig_mode = (int)this.CB_MFG_SIG_MODE.SelectedIndex;
            Module1.gMfg_network = this.CB_MFG_NETWORT.SelectedIndex;
            Module1.gMfg_sf = this.CB_MFG_SF.SelectedIndex;
            Module1.gMfg_bw = this.CB_MFG_BW.SelectedIndex;
            Module1.gMfg_cr = this.CB_NST_CR.SelectedIndex;
            Module1.gMfg_tx_pol = this.CB_NST_TX_POL.SelectedIndex;
            Module1.gMfg_rx_pol = this.CB_NST_RX_POL.SelectedIndex;
            Module1.gMfg_tout = (double)this.NUM_MFG_TIME_OUT.Value;
            Module1.gMfg_fsk_fm_dev = (int)this.NUM_NST_FSK_FM_DEV.Value;
            // The FSK data rate is cast through double to int, so 4800.9 is stored as 4800.
            Module1.gMfg_fsk_dr = (int)(double)this.NUM_NST_FSK_DATARATE.Value;
            Module1.gMfg_fsk_swd_sz = (int)this.NUM_NST_FSK_SWORD_SIZE.Value;
            Module1.gMfg_pre_sz = (int)this.NUM_MFG_PRE_SIZE.Value;
            Module1.gMfg_tx_intv = (double)this.NUM_MFG_TX_INTV.Value;
            Module1.gMfg_pkt_num = (int)this.NUM_MFG_PACKETS_NUM.Value;
            Module1.gMfg_pl_sz = (int)this.NUM_MFG_PL_SIZE.Value;
            Module1.gMfg_per_cri = (double)this.NUM_MFG_PER_CRI.Value;
            Module1.gMfg_pow_ucri = (double)this.NUM_MFG_POW_UCRI.Value;
            Module1.gMfg_pow_dcri = (double)this.NUM_MFG_POW_DCRI.Value;
            Module1.gMfg_to = (int)this.NUM_MFG_TO.Value;
            NST_MFG_FSK_SWORD = this.TB_NST_FSK_SWORD.Text;
            NST_MFG_PL = this.TB_MFG_PAYLOAD.Text;
            Module1.gMfg_rx_gain_warn_to = (int)this.NUM_NST_RX_GAIN_WARN_TO.Value;
            // The AGC index is written to both the MFG and SA globals, so backing up MFG also
            // changes the SA AGC setting.
            Module1.gMfg_Rx_AGC = this.CB_RX_AGC.SelectedIndex;
            Module1.gNst_Sa_Rx_AGC = this.CB_RX_AGC.SelectedIndex;
        }
        /// <summary>
        /// Reads the same controls as backup_mfg_params, but stores them in the SG globals and the
        /// NST_SG_* strings.
        /// </summary>
        private void backup_sg_params()
        {
            myDebug_msg("saving SG to mem");
            Module1.gNst_Sg_tx_pow = (double)this.NUM_MFG_TX_POW.Value;
            Module1.gNst_Sg_freq = (double)this.NUM_MFG_FREQ.Value;
            Module1.gNst_Sg_ploss = (double)this.NUM_MFG_PATHLOSS.Value;
            Module1.gNst_Sg_sig_mode = (int)this.CB_MFG_SIG_MODE.SelectedIndex;
            Module1.gNst_Sg_network = this.CB_MFG_NETWORT.SelectedIndex;
            Module1.gNst_Sg_sf = this.CB_MFG_SF.SelectedIndex;
            Module1.gNst_Sg_bw = this.CB_MFG_BW.SelectedIndex;
            Module1.gNst_Sg_cr = this.CB_NST_CR.SelectedIndex;
            Module1.gNst_Sg_tx_pol = this.CB_NST_TX_POL.SelectedIndex;
            Module1.gNst_Sg_rx_pol = this.CB_NST_RX_POL.SelectedIndex;
            Module1.gNst_Sg_tout = (double)this.NUM_MFG_TIME_OUT.Value;
            Module1.gNst_Sg_fsk_fm_dev = (int)this.NUM_NST_FSK_FM_DEV.Value;
            Module1.gNst_Sg_fsk_dr = (int)(double)this.NUM_NST_FSK_DATARATE.Value;
            Module1.gNst_Sg_fsk_swd_sz = (int)this.NUM_NST_FSK_SWORD_SIZE.Value;
            Module1.gNst_Sg_pre_sz = (int)this.NUM_MFG_PRE_SIZE.Value;
            Module1.gNst_Sg_tx_intv = (double)this.NUM_MFG_TX_INTV.Value;
            Module1.gNst_Sg_pkt_num = (int)this.NUM_MFG_PACKETS_NUM.Value;
            Module1.gNst_Sg_pl_sz = (int)this.NUM_MFG_PL_SIZE.Value;
            NST_SG_FSK_SWORD = this.TB_NST_FSK_SWORD.Text;
            NST_SG_PL = this.TB_MFG_PAYLOAD.Text;
            Module1.gNst_Sg_Rx_AGC = this.CB_RX_AGC.SelectedIndex;
            // Like the MFG backup, this also writes the SA AGC global.
            Module1.gNst_Sa_Rx_AGC = this.CB_RX_AGC.SelectedIndex;
        }
        /// <summary>
        /// The SA backup keeps the FSK data rate as a double with no truncation. It also stores
        /// three values the other sets do not: the SA preamble size from its own control, the AGC
        /// index and the frequency-count averaging count.
        /// </summary>
        private void backup_sa_params()
        {
            myDebug_msg("saving SA to mem");
            Module1.gNst_Sa_tx_pow = (double)this.NUM_MFG_TX_POW.Value;
            Module1.gNst_Sa_freq = (double)this.NUM_MFG_FREQ.Value;
            Module1.gNst_Sa_ploss = (double)this.NUM_MFG_PATHLOSS.Value;
            Module1.gNst_Sa_sig_mode = (int)this.CB_MFG_SIG_MODE.SelectedIndex;
            Module1.gNst_Sa_network = this.CB_MFG_NETWORT.SelectedIndex;
            Module1.gNst_Sa_sf = this.CB_MFG_SF.SelectedIndex;
            Module1.gNst_Sa_bw = this.CB_MFG_BW.SelectedIndex;
            Module1.gNst_Sa_cr = this.CB_NST_CR.SelectedIndex;
            Module1.gNst_Sa_tx_pol = this.CB_NST_TX_POL.SelectedIndex;
            Module1.gNst_Sa_rx_pol = this.CB_NST_RX_POL.SelectedIndex;
            Module1.gNst_Sa_tout = (double)this.NUM_MFG_TIME_OUT.Value;
            Module1.gNst_Sa_fsk_fm_dev = (int)this.NUM_NST_FSK_FM_DEV.Value;
            Module1.gNst_Sa_fsk_dr = (double)this.NUM_NST_FSK_DATARATE.Value;
            Module1.gNst_Sa_fsk_swd_sz = (int)this.NUM_NST_FSK_SWORD_SIZE.Value;
            Module1.gNst_Sa_pre_sz = (int)this.NUM_MFG_PRE_SIZE.Value;
            Module1.gNst_Sa_tx_intv = (double)this.NUM_MFG_TX_INTV.Value;
            Module1.gNst_Sa_pkt_num = (int)this.NUM_MFG_PACKETS_NUM.Value;
            Module1.gNst_Sa_pl_sz = (int)this.NUM_MFG_PL_SIZE.Value;
            Module1.gNst_Sa_pre_size = (int)this.NUM_NST_SA_PRE_SIZE.Value;
            Module1.gNst_Sa_Rx_AGC = this.CB_RX_AGC.SelectedIndex;
            Module1.gNst_Sa_fcnt_avg_n = (int)this.NUM_NST_SA_FCNT_AVG.Value;
        }

        /// <summary>
        /// Runs all three backups in a row from the same controls, so the MFG, SG and SA globals
        /// all start from one identical snapshot of the form.
        /// </summary>
        private void init_nst_values_to_mem()
        {
            backup_mfg_params();
            backup_sg_params();
            backup_sa_params();
        }

        private void save_nst_values_to_mem()
        {
            // Only the set shown on screen is stored: the MFG tab updates MFG, and the NST tab
            // updates SG or SA depending on CB_NST_TRX. "SG" is tested first, so text containing
            // both picks SG, and any other NST selection stores nothing.
            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG) backup_mfg_params();
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SG")) backup_sg_params();
            else if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST && CB_NST_TRX.Text.Contains("SA")) backup_sa_params();
        }

        private void set_decimal_val(NumericUpDown Num, decimal val)
        {
            // The decimal is converted to double and back, so it keeps only about 15 significant
            // digits before the clamp. With Minimum 0 and Maximum 20, an input of 25 gives 20 and
            // an input of -3 gives 0.
            double tempValue = (double)val;
            Num.Value = ((decimal)tempValue > Num.Maximum) ? Num.Maximum :
                        ((decimal)tempValue < Num.Minimum) ? Num.Minimum : (decimal)tempValue;
        }
        private void set_decimal_val(NumericUpDown Num, int val)
        {
            // The int is compared with the decimal limits through implicit conversion, and only an
            // in-range value is converted explicitly. With Maximum 100, an input of 150 gives 100.
            Num.Value = (val > Num.Maximum) ? Num.Maximum :
                        (val < Num.Minimum) ? Num.Minimum : (decimal)val;
        }
        private void set_decimal_val(NumericUpDown Num, double val)
        {
            // Same clamp as the decimal overload, starting from a double. With Minimum -30, an
            // input of -35.5 gives -30, and 12.25 is stored unchanged.
            double tempValue = (double)val;
            Num.Value = ((decimal)tempValue > Num.Maximum) ? Num.Maximum :
                        ((decimal)tempValue < Num.Minimum) ? Num.Minimum : (decimal)tempValue;
        }
    }
}
