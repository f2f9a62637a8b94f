/*
 * Keeps the radio test parameters (MFG, and the NST signal modes SG and SA) and two FUOTA
 * parameter sets (CERT and DORRIBEX) in global fields, and moves them between those globals, the
 * form's controls and a per-DUT settings file. One group of controls serves MFG, SG and SA, and
 * another serves both FUOTA tabs, so every load or store first checks which tab is selected to
 * pick the set of globals. The reset methods copy each "_back" value into its working global and
 * then call set_nst_values_from_mem, so the globals must be set before the controls are refreshed.
 * Saving to the file first calls save_fuota_params_to_mem so the visible FUOTA tab's controls
 * reach memory before both sets are written.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OpenTK;
using static LoRa.Module1;
using Microsoft.Win32;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Chooses the source set by tab: the MFG sub-tab loads the gMfg_ globals, and the NST
        /// sub-tab loads SG or SA by looking for a substring in CB_NST_TRX.Text. "SG" is tested
        /// first, so a label containing both picks SG. If no branch matches, no parameter control
        /// is touched except the AGC combo at the end.
        /// </summary>
        private void set_nst_values_from_mem()
        {
            // Manufacturing tab
            if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG)
            {
                // MFG is the only branch that fills the pass/fail criteria controls (PER, power up
                // and down, NUM_MFG_TO) and the warning timeouts.
                myDebug_msg("getting MFG from mem");
                TB_NST_FSK_SWORD.Text = NST_MFG_FSK_SWORD;
                TB_MFG_PAYLOAD.Text = NST_MFG_PL;
                // Both warning-timeout controls are loaded from gMfg_rx_gain_warn_to.
                set_decimal_val(NUM_RX_GAIN_WARN_TO, gMfg_rx_gain_warn_to);
                set_combobx_sel(CB_MFG_SIG_MODE, gMfg_sig_mode);
                set_combobx_sel(CB_MFG_NETWORT, gMfg_network);
                set_combobx_sel(CB_MFG_SF, gMfg_sf);
                set_combobx_sel(CB_MFG_BW, gMfg_bw);
                set_combobx_sel(CB_NST_CR, gMfg_cr);
                set_combobx_sel(CB_NST_TX_POL, gMfg_tx_pol);
                set_combobx_sel(CB_NST_RX_POL, gMfg_rx_pol);
                set_combobx_sel(CB_RX_AGC, gNst_Sa_Rx_AGC);
                set_decimal_val(NUM_MFG_TX_POW, gMfg_tx_pow);
                set_decimal_val(NUM_MFG_FREQ, gMfg_freq);
                set_decimal_val(NUM_MFG_PATHLOSS, gMfg_ploss);
                set_decimal_val(NUM_MFG_TIME_OUT, gMfg_tout);
                set_decimal_val(NUM_NST_FSK_FM_DEV, gMfg_fsk_fm_dev);
                set_decimal_val(NUM_NST_FSK_DATARATE, gMfg_fsk_dr);
                set_decimal_val(NUM_NST_FSK_SWORD_SIZE, gMfg_fsk_swd_sz);
                set_decimal_val(NUM_MFG_PRE_SIZE, gMfg_pre_sz);
                set_decimal_val(NUM_MFG_TX_INTV, gMfg_tx_intv);
                set_decimal_val(NUM_MFG_PACKETS_NUM, gMfg_pkt_num);
                set_decimal_val(NUM_MFG_PL_SIZE, gMfg_pl_sz);
                set_decimal_val(NUM_MFG_PER_CRI, gMfg_per_cri);
                set_decimal_val(NUM_MFG_POW_UCRI, gMfg_pow_ucri);
                set_decimal_val(NUM_MFG_POW_DCRI, gMfg_pow_dcri);
                set_decimal_val(NUM_MFG_TO, gMfg_to);
                set_decimal_val(NUM_NST_RX_GAIN_WARN_TO, gMfg_rx_gain_warn_to);
            }
            // NST tab 
            else if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST) && CB_NST_TRX.Text.Contains("SG"))
            {
                // SG tab
                myDebug_msg("getting SG from mem");
                // SG and MFG keep separate sync-word and payload strings, but both go into the
                // same two text boxes.
                TB_NST_FSK_SWORD.Text = NST_SG_FSK_SWORD;
                TB_MFG_PAYLOAD.Text = NST_SG_PL;
                set_combobx_sel(CB_MFG_SIG_MODE, gNst_Sg_sig_mode);
                set_combobx_sel(CB_MFG_NETWORT, gNst_Sg_network);
                set_combobx_sel(CB_MFG_SF, gNst_Sg_sf);
                set_combobx_sel(CB_MFG_BW, gNst_Sg_bw);
                set_combobx_sel(CB_NST_CR, gNst_Sg_cr);
                set_combobx_sel(CB_NST_TX_POL, gNst_Sg_tx_pol);
                set_combobx_sel(CB_NST_RX_POL, gNst_Sg_rx_pol);
                set_combobx_sel(CB_RX_AGC, gNst_Sa_Rx_AGC);
                set_decimal_val(NUM_MFG_TX_POW, gNst_Sg_tx_pow);
                set_decimal_val(NUM_MFG_FREQ, gNst_Sg_freq);
                set_decimal_val(NUM_MFG_PATHLOSS, gNst_Sg_ploss);
                set_decimal_val(NUM_MFG_TIME_OUT, gNst_Sg_tout);
                set_decimal_val(NUM_NST_FSK_FM_DEV, gNst_Sg_fsk_fm_dev);
                set_decimal_val(NUM_NST_FSK_DATARATE, gNst_Sg_fsk_dr);
                set_decimal_val(NUM_MFG_PL_SIZE, gNst_Sg_pl_sz);
                set_decimal_val(NUM_NST_FSK_SWORD_SIZE, gNst_Sg_fsk_swd_sz);
                set_decimal_val(NUM_MFG_PRE_SIZE, gNst_Sg_pre_sz);
                set_decimal_val(NUM_MFG_TX_INTV, gNst_Sg_tx_intv);
                set_decimal_val(NUM_MFG_PACKETS_NUM, gNst_Sg_pkt_num);
            }
            else if ((TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST) && CB_NST_TRX.Text.Contains("SA"))
            {
                // SA tab
                myDebug_msg("getting SA from mem");
                // The SA branch writes no text boxes, so TB_NST_FSK_SWORD and TB_MFG_PAYLOAD keep
                // whatever the last MFG or SG load put there.
                set_combobx_sel(CB_MFG_SIG_MODE, gNst_Sa_sig_mode);
                set_combobx_sel(CB_MFG_NETWORT, gNst_Sa_network);
                set_combobx_sel(CB_MFG_SF, gNst_Sa_sf);
                set_combobx_sel(CB_MFG_BW, gNst_Sa_bw);
                set_combobx_sel(CB_NST_CR, gNst_Sa_cr);
                set_combobx_sel(CB_NST_TX_POL, gNst_Sa_tx_pol);
                set_combobx_sel(CB_NST_RX_POL, gNst_Sa_rx_pol);

                set_decimal_val(NUM_MFG_TX_POW, gNst_Sa_tx_pow);
                set_decimal_val(NUM_MFG_PATHLOSS, gNst_Sa_ploss);
                set_decimal_val(NUM_NST_FSK_FM_DEV, gNst_Sa_fsk_fm_dev);
                set_decimal_val(NUM_NST_FSK_DATARATE, gNst_Sa_fsk_dr);
                set_decimal_val(NUM_MFG_FREQ, gNst_Sa_freq);
                set_decimal_val(NUM_NST_FSK_SWORD_SIZE, gNst_Sa_fsk_swd_sz);
                set_decimal_val(NUM_MFG_PRE_SIZE, gNst_Sa_pre_sz);
                set_decimal_val(NUM_MFG_TX_INTV, gNst_Sa_tx_intv);
                set_decimal_val(NUM_MFG_PACKETS_NUM, gNst_Sa_pkt_num);
                set_decimal_val(NUM_MFG_PL_SIZE, gNst_Sa_pl_sz);
                // These two controls are loaded only here. The MFG and SG branches leave them
                // untouched.
                set_decimal_val(NUM_NST_SA_PRE_SIZE, gNst_Sa_pre_size);
                set_decimal_val(NUM_NST_SA_FCNT_AVG, gNst_Sa_fcnt_avg_n);
                set_decimal_val(NUM_MFG_TIME_OUT, gNst_Sa_tout);
            }
            // Runs after every branch and also when none matches, so the AGC combo always ends up
            // showing gNst_Sa_Rx_AGC, whichever tab is showing.
            set_combobx_sel(CB_RX_AGC, gNst_Sa_Rx_AGC);
        }
        /// <summary>
        /// Restores every MFG working global from its "_back" copy and then refreshes the controls.
        /// The refresh shows the MFG values only when the MFG sub-tab is selected. On the NST tab
        /// it shows the SG or SA set instead, and the reset MFG values appear on the next MFG load.
        /// </summary>
        private void reset_mfg_all_params_default()
        {
            gMfg_tx_pow = gMfg_tx_pow_back;
            gMfg_freq = gMfg_freq_back;
            gMfg_ploss = gMfg_ploss_back;
            // gMfg_rx_g is reset here but has no control in set_nst_values_from_mem, so the
            // refresh does not show it.
            gMfg_rx_g = gMfg_rx_g_back;
            gMfg_sig_mode = gMfg_sig_mode_back;
            gMfg_network = gMfg_network_back;
            gMfg_sf = gMfg_sf_back;
            gMfg_bw = gMfg_bw_back;
            gMfg_cr = gMfg_cr_back;
            gMfg_tx_pol = gMfg_tx_pol_back;
            gMfg_rx_pol = gMfg_rx_pol_back;
            gMfg_tout = gMfg_tout_back;
            gMfg_fsk_fm_dev = gMfg_fsk_fm_dev_back;
            gMfg_fsk_dr = gMfg_fsk_dr_back;
            gMfg_fsk_swd_sz = gMfg_fsk_sword_sz_back;
            gMfg_pre_sz = gMfg_pre_sz_back;
            gMfg_tx_intv = gMfg_tx_intv_back;
            gMfg_pkt_num = gMfg_pkt_num_back;
            gMfg_pl_sz = gMfg_pl_sz_back;
            gMfg_per_cri = gMfg_per_cri_back;
            gMfg_pow_ucri = gMfg_pow_ucri_back;
            gMfg_pow_dcri = gMfg_pow_dcri_back;
            gMfg_to = gMfg_to_back;
            // The sync word and payload defaults are literals rather than "_back" copies. The SG
            // reset uses the same two literals.
            NST_MFG_FSK_SWORD = "C194C1";
            NST_MFG_PL = "00000000000000000000000000000001";
            gMfg_rx_gain_warn_to = gMfg_rx_g_warn_to_back;
            // Both warning-timeout controls are set here before the refresh, and the MFG
            // branch loads both of them from gMfg_rx_gain_warn_to.
            NUM_NST_RX_GAIN_WARN_TO.Value = (decimal)gMfg_rx_gain_warn_to;
            // This assignment goes straight to SelectedIndex, which throws
            // ArgumentOutOfRangeException if gNst_Sa_Rx_AGC is below -1 or not less than the item
            // count. The refresh below sets the same combo again through set_combobx_sel.
            CB_RX_AGC.SelectedIndex = gNst_Sa_Rx_AGC;
            NUM_RX_GAIN_WARN_TO.Value = (decimal)gMfg_rx_gain_warn_to;
            // Must come after all the global assignments above, because it reads those globals to
            // fill the controls.
            set_nst_values_from_mem();
        }

        private void BT_RESET_MFG_PARAMS_Click(object sender, EventArgs e)
        {
            // Only a Yes answer resets. No, or closing the box, leaves the globals and controls as
            // they are.
            DialogResult r = System.Windows.Forms.MessageBox.Show("All parameters will be reset\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r == System.Windows.Forms.DialogResult.Yes)
            {
                // MFG
                reset_mfg_all_params_default();
            }
        }

        /// <summary>
        /// Writes both FUOTA parameter sets, CERT under "FUOTA_C" and DORRIBEX under "FUOTA_R", to
        /// the per-DUT settings file. It only writes for a valid project and DUT whose type label
        /// contains "END DEVICE". Otherwise it logs the reason and writes nothing.
        /// </summary>
        private void save_fuota_params_ini()
        {
            // Stays null until the constructor in the try succeeds. The catch returns before any
            // write could use it.
            myini.INI PrjParamsIni = null;

            // Checked in order, and the first match logs and ends the method. An empty DutName
            // with a non-empty DUT list reaches INVALID_DUT, and a DUT whose LB_CFG_DUT_TYPE lacks
            // "END DEVICE" reaches the type check.
            if (PrjData.PrjName.Equals(@".\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
            {
                myDebug_msg("INVALID_PRJ_DUT");
            }
            else if(PrjData.PrjName.Equals(@".\") || PrjData.PrjName.Equals("NONE"))
            {
                myDebug_msg("INVALID_PRJ");
            }
            else if (PrjData.DutName.Length == 0 || PrjData.DutName.Equals("NONE"))
            {
                myDebug_msg("INVALID_DUT");
            }
            else if(!LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                myDebug_msg("NOT END DEVICE");
            }
            else
            {
                // Only the set for the FUOTA tab now showing is copied from the controls. The
                // other set is written below from the values already in memory.
                save_fuota_params_to_mem();
                try
                {
                    // The file name joins DutPath with TB_DUT_NAME.Text, not PrjData.DutName. For
                    // example, DutPath "C:\P\D" and a box text "X" give "C:\P\D\XParam.ini".
                    PrjParamsIni = new myini.INI(PrjData.DutPath + @"\" + TB_DUT_NAME.Text + "Param.ini");
                }
                catch (Exception)
                {
                    // The return happens after save_fuota_params_to_mem has already run, so memory
                    // holds the control values even though the file was not written.
                    myDebug_msg("fail to save + " + PrjData.DutPath + @"\" + TB_DUT_NAME.Text + "Param.ini");
                    return;
                }

                // APP_TIME_PERIOD and all the reboot time and countdown keys go only to FUOTA_C.
                // They are read straight from the controls, not from the globals.
                PrjParamsIni.writeINI("FUOTA_C", "APP_TIME_PERIOD", (double)NUM_FUOTA_APP_PERIOD.Value);

                myDebug_msg("" + NUM_FUOTA_APP_PERIOD.Value);
                // The three radio buttons map to the strings TIME, ASAP and CANCEL. If none is
                // checked, no RB_TIME_MODE write happens.
                if (RB_FUOTA_RBT_TIME.Checked)
                {
                    PrjParamsIni.writeINI("FUOTA_C", "RB_TIME_MODE", "TIME");
                }
                else if (RB_FUOTA_RBT_ASAP.Checked)
                {
                    PrjParamsIni.writeINI("FUOTA_C", "RB_TIME_MODE", "ASAP");
                }
                else if (RB_FUOTA_RBT_CANCEL.Checked)
                {
                    PrjParamsIni.writeINI("FUOTA_C", "RB_TIME_MODE", "CANCEL");
                }

                // Each NumericUpDown decimal is converted to double before writing. The debug line
                // after each write logs the control's own value.
                PrjParamsIni.writeINI("FUOTA_C", "RB_YEAR", (double)(NUM_FUOTA_RBTIME_YEAR.Value));
                myDebug_msg("" + NUM_FUOTA_RBTIME_YEAR.Value);
                PrjParamsIni.writeINI("FUOTA_C", "RB_MONTH", (double)(NUM_FUOTA_RBTIME_MONTH.Value));
                myDebug_msg("" + NUM_FUOTA_RBTIME_MONTH.Value);
                PrjParamsIni.writeINI("FUOTA_C", "RB_DAY", (double)(NUM_FUOTA_RBTIME_DAY.Value));
                myDebug_msg("" + NUM_FUOTA_RBTIME_DAY.Value);
                PrjParamsIni.writeINI("FUOTA_C", "RB_HOUR", (double)(NUM_FUOTA_RBTIME_HOUR.Value));
                myDebug_msg("" + NUM_FUOTA_RBTIME_HOUR.Value);
                PrjParamsIni.writeINI("FUOTA_C", "RB_MINUTE", (double)(NUM_FUOTA_RBTIME_MIN.Value));
                myDebug_msg("" + NUM_FUOTA_RBTIME_MIN.Value);
                PrjParamsIni.writeINI("FUOTA_C", "RB_SECOND", (double)(NUM_FUOTA_RBTIME_SEC.Value));
                myDebug_msg("" + NUM_FUOTA_RBTIME_SEC.Value);

                // The countdown mode follows the same TIME, ASAP and CANCEL mapping under its own
                // key, RB_CD_MODE. If no countdown radio is checked, nothing is written for it.
                if (RB_FUOTA_RBT_CD_VAL.Checked)
                {
                    PrjParamsIni.writeINI("FUOTA_C", "RB_CD_MODE", "TIME");
                }
                else if (RB_FUOTA_RBT_CD_ASAP.Checked)
                {
                    PrjParamsIni.writeINI("FUOTA_C", "RB_CD_MODE", "ASAP");
                }
                else if (RB_FUOTA_RBT_CD_CANCEL.Checked)
                {
                    PrjParamsIni.writeINI("FUOTA_C", "RB_CD_MODE", "CANCEL");
                }
                PrjParamsIni.writeINI("FUOTA_C", "RB_CD_VAL", (double)(NUM_FUOTA_REBOOT_CD_VALUE.Value));
                myDebug_msg("" + NUM_FUOTA_REBOOT_CD_VALUE.Value);

                // General Application Key
                PrjParamsIni.writeINI("FUOTA_C", "MC_KEY", gFOTc_GenAppKEY);
                // MC_KEY takes gFOTc_GenAppKEY and gFOTr_GenAppKEY. These are different globals
                // from gFotc_GenKey and gFotr_GenKey, which are written further down under their
                // own keys.
                PrjParamsIni.writeINI("FUOTA_R", "MC_KEY", gFOTr_GenAppKEY);


                // Each value is turned into text by concatenation with "", and then gSepChar is
                // replaced with ".". If gSepChar were "," and gFotc_McFrq were 869.5 formatted as
                // "869,5", the file would get "869.5". Integer fields contain no separator and
                // pass through unchanged.
                PrjParamsIni.writeINI("FUOTA_C", "FRAG_ALGO", ("" + gFotc_FrgAlg).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "FRAG_ALGO", ("" + gFotr_FrgAlg).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "MC_GROUP_ID", ("" + gFotc_McGrp).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "MC_GROUP_ID", ("" + gFotr_McGrp).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "MC_DR", ("" + gFotc_McDr).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "MC_DR", ("" + gFotr_McDr).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "FRAG_INDEX", ("" + gFotc_FrgSs).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "FRAG_INDEX", ("" + gFotr_FrgSs).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "FRAG_PADDING", ("" + gFotc_FrgPad).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "FRAG_PADDING", ("" + gFotr_FrgPad).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "DEL_FW_VER", ("" + gFotc_FwVer).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "DEL_FW_VER", ("" + gFotr_FwVer).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "FRAG_SIZE", ("" + gFotc_FrgSz).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "FRAG_SIZE", ("" + gFotr_FrgSz).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "FRAG_DESCRIPTOR", ("" + gFotc_FrgDes).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "FRAG_DESCRIPTOR", ("" + gFotr_FrgDes).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "NB_FRAG", ("" + gFotc_FrgNb).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "NB_FRAG", ("" + gFotr_FrgNb).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "MC_ADDR", ("" + gFotc_McAdr).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "MC_ADDR", ("" + gFotr_McAdr).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "MC_FREQ", ("" + gFotc_McFrq).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "MC_FREQ", ("" + gFotr_McFrq).Replace(gSepChar, "."));

                PrjParamsIni.writeINI("FUOTA_C", "MC_INTERVAL", ("" + gFotc_McIntv).Replace(gSepChar, "."));
                PrjParamsIni.writeINI("FUOTA_R", "MC_INTERVAL", ("" + gFotr_McIntv).Replace(gSepChar, "."));

                // Here the key names are the global variable names themselves, and each set writes
                // only its own key into its own section.
                PrjParamsIni.writeINI("FUOTA_C", "gFotc_GenKey", gFotc_GenKey);
                PrjParamsIni.writeINI("FUOTA_R", "gFotr_GenKey", gFotr_GenKey);

                PrjParamsIni.writeINI("FUOTA_C", "gFotc_MultiKey", gFotc_MultiKey);
                PrjParamsIni.writeINI("FUOTA_R", "gFotr_MultiKey", gFotr_MultiKey);

                ((IDisposable)PrjParamsIni).Dispose();
            }
        }

        /// <summary>
        /// Copies the controls into the CERT or DORRIBEX globals, depending on which FUOTA tab is
        /// showing. On any other tab it does nothing, so memory keeps its older values.
        /// </summary>
        private void save_fuota_params_to_mem()
        {
            // Both FUOTA tabs share one group of controls, so the selected sub-tab alone decides
            // whether the controls overwrite the gFotc_ or gFotr_ globals. TAB_MAIN_MENU must also
            // be on TAB_UTIL.
            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
            {
                gFotc_FrgAlg = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                gFotc_McGrp = CB_FUOTA_MC_GRP.SelectedIndex;
                gFotc_McDr = CB_FUOTA_DL_DR.SelectedIndex;
                gFotc_FrgSs = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;

                // The padding comes from the shared gFuotaPadSize field, not from a control.
                // set_fuota_params_from_mem writes it back the other way.
                gFotc_FrgPad = gFuotaPadSize;
                // Casting decimal to int drops any fractional part toward zero, so a control value
                // of 3.7 would be stored as 3.
                gFotc_FwVer = (int)NUM_FUOTA_DEL_FW_VER.Value;
                gFotc_FrgSz = (int)NUM_FUOTA_FRAG_SIZE.Value;
                gFotc_FrgDes = (double)NUM_FUOTA_DESC.Value;
                gFotc_FrgNb = (int)NUM_FUOTA_NB_FRAG.Value;
                gFotc_McAdr = (double)NUM_FUOTA_MC_ADDR.Value;
                gFotc_McFrq = (double)NUM_FUOTA_MC_FREQ.Value;
                gFotc_McIntv = (double)NUM_FUOTA_MC_INTV.Value;
                gFotc_GenKey = TB_GEN_APP_KEY.Text;
                gFotc_MultiKey = TB_FUOTA_MKEY.Text;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
            {
                gFotr_FrgAlg = CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex;
                gFotr_McGrp = CB_FUOTA_MC_GRP.SelectedIndex;
                gFotr_McDr = CB_FUOTA_DL_DR.SelectedIndex;
                gFotr_FrgSs = CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex;

                gFotr_FrgPad = gFuotaPadSize;
                gFotr_FwVer = (int)NUM_FUOTA_DEL_FW_VER.Value;
                gFotr_FrgSz = (int)NUM_FUOTA_FRAG_SIZE.Value;
                gFotr_FrgDes = (double)NUM_FUOTA_DESC.Value;
                gFotr_FrgNb = (int)NUM_FUOTA_NB_FRAG.Value;
                gFotr_McAdr = (double)NUM_FUOTA_MC_ADDR.Value;
                gFotr_McFrq = (double)NUM_FUOTA_MC_FREQ.Value;
                gFotr_McIntv = (double)NUM_FUOTA_MC_INTV.Value;
                gFotr_GenKey = TB_GEN_APP_KEY.Text;
                gFotr_MultiKey = TB_FUOTA_MKEY.Text;
            }
        }

        /// <summary>
        /// Loads one FUOTA set from memory into the shared controls, choosing it with sel. In the
        /// firmware-version line, if Maximum were 255 and the stored value 300, the control would
        /// get 255, and a stored value below Minimum gets Minimum.
        /// </summary>
        private void set_fuota_params_from_mem()
        {
            // sel starts at 0, so any tab other than the DORRIBEX FUOTA tab loads the CERT set
            // into the shared controls.
            int sel = 0;

            if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_CERT)
            {
                sel = 0;
            }
            else if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL && TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
            {
                sel = 1;
            }

            // The log names the set that was actually loaded, including the CERT fallback used for
            // any tab other than the DORRIBEX one.
            myDebug_msg("set_fuota_params_from_mem() sel = " + ((sel == 0) ? "FUOTA CERT" : "FUOTA DORRIBEX"));

            // Setting SelectedIndex throws ArgumentOutOfRangeException for an index below -1 or
            // not less than the combo's item count, so the stored indexes must fit the current
            // item lists.
            CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex = (sel == 0) ? gFotc_FrgAlg : gFotr_FrgAlg;
            CB_FUOTA_MC_GRP.SelectedIndex = (sel == 0) ? gFotc_McGrp : gFotr_McGrp;
            CB_FUOTA_DL_DR.SelectedIndex = (sel == 0) ? gFotc_McDr : gFotr_McDr;
            CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex = (sel == 0) ? gFotc_FrgSs : gFotr_FrgSs;

            // The padding has no control of its own, so restoring it means overwriting the shared
            // gFuotaPadSize with the chosen set's value.
            gFuotaPadSize = (sel == 0) ? gFotc_FrgPad : gFotr_FrgPad;
            NUM_FUOTA_FRAG_SIZE.Value = (sel == 0) ? (decimal)gFotc_FrgSz : (decimal)gFotr_FrgSz;
            NUM_FUOTA_DESC.Value = (sel == 0) ? (decimal)gFotc_FrgDes : (decimal)gFotr_FrgDes;
            NUM_FUOTA_NB_FRAG.Value = (sel == 0) ? (decimal)gFotc_FrgNb : (decimal)gFotr_FrgNb;
            NUM_FUOTA_MC_ADDR.Value = (sel == 0) ? (decimal)gFotc_McAdr : (decimal)gFotr_McAdr;
            NUM_FUOTA_MC_FREQ.Value = (sel == 0) ? (decimal)gFotc_McFrq : (decimal)gFotr_McFrq;
            NUM_FUOTA_MC_INTV.Value = (sel == 0) ? (decimal)gFotc_McIntv : (decimal)gFotr_McIntv;
            TB_GEN_APP_KEY.Text = (sel == 0) ? gFotc_GenKey : gFotr_GenKey;
            TB_FUOTA_MKEY.Text = (sel == 0) ? gFotc_MultiKey : gFotr_MultiKey;
            // The firmware version is clamped to the Minimum and Maximum of NUM_FUOTA_DEL_FW_VER
            // before it is assigned. None of the other numeric assignments here are clamped, so an
            // out-of-range stored value makes its Value setter throw ArgumentOutOfRangeException.
            NUM_FUOTA_DEL_FW_VER.Value = (sel == 0) ? ((gFotc_FwVer > NUM_FUOTA_DEL_FW_VER.Maximum) ? NUM_FUOTA_DEL_FW_VER.Maximum : ((gFotc_FwVer < NUM_FUOTA_DEL_FW_VER.Minimum) ? NUM_FUOTA_DEL_FW_VER.Minimum : gFotc_FwVer))
                : ((gFotr_FwVer > NUM_FUOTA_DEL_FW_VER.Maximum) ? NUM_FUOTA_DEL_FW_VER.Maximum : ((gFotr_FwVer < NUM_FUOTA_DEL_FW_VER.Minimum) ? NUM_FUOTA_DEL_FW_VER.Minimum : gFotr_FwVer));
        }

        /// <summary>
        /// Asks for confirmation before resetting. The DORRIBEX and CERT buttons call the same
        /// reset_fuota_all_params_default.
        /// </summary>
        private void BT_RESET_FUOTA_DORRIBEX_Click(object sender, EventArgs e)
        {
            DialogResult r = System.Windows.Forms.MessageBox.Show("All parameters will be reset\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only Yes goes on to the reset. Any other answer returns with nothing changed.
            if (r == System.Windows.Forms.DialogResult.Yes)
            {
                // FUOTA DORRIBEX
                reset_fuota_all_params_default();
            }
        }

        /// <summary>
        /// Shows the same confirmation text and calls the same reset as the DORRIBEX button. Which
        /// set ends up in the controls depends on that method and on the tab that is showing.
        /// </summary>
        private void BT_RESET_FUOTA_CERT_Click(object sender, EventArgs e)
        {
            DialogResult r = System.Windows.Forms.MessageBox.Show("All parameters will be reset\n", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r == System.Windows.Forms.DialogResult.Yes)
            {
                // FUOTA CERT
                reset_fuota_all_params_default();
            }
        }
        /// <summary>
        /// The SG counterpart of reset_mfg_all_params_default: it restores the SG globals from
        /// their "_back" copies, then refreshes. There are no criteria or warning-timeout fields
        /// here. The refreshed controls show SG only when the NST sub-tab is selected and
        /// CB_NST_TRX.Text contains "SG".
        /// </summary>
        private void reset_nst_sg_params_default()
        {
            gNst_Sg_tx_pow = gNst_Sg_tx_pow_back;
            gNst_Sg_freq = gNst_Sg_freq_back;
            gNst_Sg_ploss = gNst_Sg_ploss_back;
            // gNst_Sg_rx_g is restored but has no control in the refresh, so it changes only in
            // memory.
            gNst_Sg_rx_g = gNst_Sg_rx_g_back;
            gNst_Sg_sig_mode = gNst_Sg_sig_mode_back;
            gNst_Sg_network = gNst_Sg_network_back;
            gNst_Sg_sf = gNst_Sg_sf_back;
            gNst_Sg_bw = gNst_Sg_bw_back;
            gNst_Sg_cr = gNst_Sg_cr_back;
            gNst_Sg_tx_pol = gNst_Sg_tx_pol_back;
            gNst_Sg_rx_pol = gNst_Sg_rx_pol_back;
            gNst_Sg_tout = gNst_Sg_tout_back;
            gNst_Sg_fsk_fm_dev = gNst_Sg_fsk_fm_dev_back;
            gNst_Sg_fsk_dr = gNst_Sg_fsk_dr_back;
            gNst_Sg_fsk_swd_sz = gNst_Sg_fsk_sword_sz_back;
            gNst_Sg_pre_sz = gNst_Sg_pre_sz_back;
            gNst_Sg_tx_intv = gNst_Sg_tx_intv_back;
            gNst_Sg_pkt_num = gNst_Sg_pkt_num_back;
            gNst_Sg_pl_sz = gNst_Sg_pl_sz_back;
            NST_SG_FSK_SWORD = "C194C1";
            NST_SG_PL = "00000000000000000000000000000001";
            // Called last, so the controls read the globals after every SG assignment and both
            // string defaults are in place.
            set_nst_values_from_mem();
        } }}
