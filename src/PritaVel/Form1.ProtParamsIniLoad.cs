/*
 * Moves settings between the main form and the device-parameters settings file named by
 * DUT_PARAMS_FNAME_STR(). Loading reads the PROT_PARAMS section key by key into combo boxes, check
 * boxes, text boxes and numeric fields, then runs follow-up routines that work on the freshly
 * loaded values. Saving goes the other way: one routine writes the signal test values held in nst
 * into the MFG, SG and SA sections, and another writes firmware-update values from the form and
 * from nst into FUOTA_C and FUOTA_R. Each routine first passes its project or device validity
 * checks and opens the file through a new ini object. If opening throws, the routine returns
 * without touching the form or the file.
 */
using System;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        // Open all fom1_key_prot_params  from .ini file
        private void open_ini_prot_params()
        {
            // Without a valid project nothing is read, and the form keeps its current values.
            if (INVALID_PRJ()) { return; }


            // Reused by every combo-box read below to carry the stored index from IniReadValue to
            // set_combobx_sel.
            int getVal = 0;
            // A new reader is created on each call, so no file state is kept between loads.
            ini g_FileName = new ini();

            try
            {
                // If binding the file throws, the method returns at once, so a missing or
                // unreadable file leaves every control as it was.
                g_FileName.INIFile(DUT_PARAMS_FNAME_STR());
            }
            catch (Exception)
            {
                return;
            }

            // The outer try only catches what the first three reads and the closing follow-up
            // calls throw; any such exception ends the load early and skips every later key and
            // the follow-up calls.
            try
            {
                // Holds numeric readings: each NumericUpDown is read as a double and the result is
                // handed to set_decimal_val.
                double val = 0;

                // Each read passes the control's current value as its last argument and writes the
                // result back into that same control, so each control is only changed by its own
                // key.
                getVal = g_FileName.IniReadValue("PROT_PARAMS", "ACTIVATION", CB_OTAA_ABP.SelectedIndex);
                set_combobx_sel(CB_OTAA_ABP, getVal);

                // Read straight into the check box with no helper and no own try, so a failure
                // here skips every remaining key.
                CK_EUI_YES.Checked = g_FileName.IniReadValue("PROT_PARAMS", "CK_EUI_YES", CK_EUI_YES.Checked);

                TB_KEY_VALUE_APP.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_APP", TB_KEY_VALUE_APP.Text);
                // An empty application key after loading only raises a message box; loading then
                // goes on with the remaining keys.
                if (TB_KEY_VALUE_APP.Text.Length == 0)
                {
                    MessageBox.Show("open_ini_prot_params() TB_KEY_VALUE_APP.Text.Length==0");
                }

                // From here on every key has its own empty catch, so a bad entry leaves only that
                // control as it was and the next key is still read.
                try
                {
                    TB_KEY_VALUE_NWK.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_NWK", TB_KEY_VALUE_NWK.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_DEV_EUI.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_DEV_EUI", TB_KEY_VALUE_DEV_EUI.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_JOIN_EUI.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_JOIN_EUI", TB_KEY_VALUE_JOIN_EUI.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_APP_EUI.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_APP_EUI", TB_KEY_VALUE_APP_EUI.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_APPS.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_APPS", TB_KEY_VALUE_APPS.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_DEV_ADDR.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_DEV_ADDR", TB_KEY_VALUE_DEV_ADDR.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_NWKS.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_NWKS", TB_KEY_VALUE_NWKS.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_FNWKS.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_FNWKS", TB_KEY_VALUE_FNWKS.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_SNWKS.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_SNWKS", TB_KEY_VALUE_SNWKS.Text);
                }
                catch { }

                try
                {
                    TB_KEY_VALUE_NWKSE.Text = g_FileName.IniReadValue("PROT_PARAMS", "KEY_VALUE_NWKSE", TB_KEY_VALUE_NWKSE.Text);
                }
                catch { }

                try
                {
                    // Combo boxes are stored as a position index rather than text, and
                    // set_combobx_sel receives that index.
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_ADR_ONOFF", CB_PROT_ADR_ONOFF.SelectedIndex);
                    set_combobx_sel(CB_PROT_ADR_ONOFF, getVal);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_MIC_ERR_DISP", CB_PROT_MIC_ERR_DISP.SelectedIndex);
                    set_combobx_sel(CB_PROT_MIC_ERR_DISP, getVal);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_MAC_RSP_SLOT", CB_PROT_MAC_RSP_SLOT.SelectedIndex);
                    set_combobx_sel(CB_PROT_MAC_RSP_SLOT, getVal);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_MAC_RSP_FLD", CB_PROT_MAC_RSP_FLD.SelectedIndex);
                    set_combobx_sel(CB_PROT_MAC_RSP_FLD, getVal);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_MAC_CR", CB_PROT_MAC_CR.SelectedIndex);
                    set_combobx_sel(CB_PROT_MAC_CR, getVal);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_DL_SLOT", CB_PROT_DL_SLOT.SelectedIndex);
                    set_combobx_sel(CB_PROT_DL_SLOT, getVal);
                }
                catch { }

                try
                {
                    // NumericUpDown values are decimal, so they are cast to double for the read
                    // and the returned double is applied through set_decimal_val.
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_BEACON_PING_PERI", (double)NUM_PROT_BEACON_PING_PERI.Value);
                    set_decimal_val(NUM_PROT_BEACON_PING_PERI, val);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_BEACON_PING_DR", CB_PROT_BEACON_PING_DR.SelectedIndex);
                    set_combobx_sel(CB_PROT_BEACON_PING_DR, getVal);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_BEACON_LAT", (double)NUM_PROT_BEACON_LAT.Value);
                    set_decimal_val(NUM_PROT_BEACON_LAT, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_BEACON_LON", (double)NUM_PROT_BEACON_LON.Value);
                    set_decimal_val(NUM_PROT_BEACON_LON, val);
                }
                catch { }
                
                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_BEACON_DR", CB_PROT_BEACON_DR.SelectedIndex);
                    set_combobx_sel(CB_PROT_BEACON_DR, getVal);
                }
                catch { }

                try
                {
                    // Beacon frequency and time offset are applied independently, so one bad entry
                    // does not stop the other from loading.
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_BEACON_FREQ", (double)NUM_PROT_BEACON_FREQ.Value);
                    set_decimal_val(NUM_PROT_BEACON_FREQ, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_BEACON_TOFS", (double)NUM_PROT_BEACON_TOFFSET.Value);
                    set_decimal_val(NUM_PROT_BEACON_TOFFSET, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_TX_POW", (double)NUM_RF_TX_POW.Value);
                    set_decimal_val(NUM_RF_TX_POW, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_PATHLOSS", (double)NUM_RF_PATHLOSS.Value);
                    set_decimal_val(NUM_RF_PATHLOSS, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_SYSCLK_OFFSET", (double)NUM_RF_SYSCLK_OFFSET.Value);
                    set_decimal_val(NUM_RF_SYSCLK_OFFSET, val);
                }
                catch { }

                try
                {
                    // The RF offsets are separate keys, each with its own catch, so a failure in
                    // one still lets the rest load.
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_FREQ_OFFSET", (double)NUM_RF_FREQ_OFFSET.Value);
                    set_decimal_val(NUM_RF_FREQ_OFFSET, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_TIME_OFFSET", (double)NUM_RF_TIME_OFFSET.Value);
                    set_decimal_val(NUM_RF_TIME_OFFSET, val);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "CLAA_MODE", CB_CLAA_MODE.SelectedIndex);
                    set_combobx_sel(CB_CLAA_MODE, getVal);
                }
                catch { }

                try
                {
                    // The index chosen here is later used to set this box's displayed text at the
                    // end of the load.
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "CH_GROUP", CB_RF_CHGRP.SelectedIndex);
                    set_combobx_sel(CB_RF_CHGRP, getVal);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_NW_TYPE", CB_PROT_NW_TYPE.SelectedIndex);
                    set_combobx_sel(CB_PROT_NW_TYPE, getVal);
                }
                catch { }

                try
                {
                    // The gateway date and time are stored as six separate keys, so each part can
                    // load or fail on its own.
                    val = g_FileName.IniReadValue("PROT_PARAMS", "GW_YEAR", (double)NUM_GW_YEAR.Value);
                    set_decimal_val(NUM_GW_YEAR, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "GW_MONTH", (double)NUM_GW_MONTH.Value);
                    set_decimal_val(NUM_GW_MONTH, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "GW_DAY", (double)NUM_GW_DAY.Value);
                    set_decimal_val(NUM_GW_DAY, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "GW_HOUR", (double)NUM_GW_HOUR.Value);
                    set_decimal_val(NUM_GW_HOUR, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "GW_MIN", (double)NUM_GW_MIN.Value);
                    set_decimal_val(NUM_GW_MIN, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "GW_SEC", (double)NUM_GW_SEC.Value);
                    set_decimal_val(NUM_GW_SEC, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_RX1_DR_OFS", (double)NUM_PROT_RX1_DR_OFS.Value);
                    set_decimal_val(NUM_PROT_RX1_DR_OFS, val);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "PROT_RX2_DR", CB_PROT_RX2_DR.SelectedIndex);
                    set_combobx_sel(CB_PROT_RX2_DR, getVal);
                }
                catch { }

                try
                {
                    // The frame counter values are kept as text and copied straight into their
                    // text boxes without conversion.
                    TB_FCNT_VAL.Text = g_FileName.IniReadValue("PROT_PARAMS", "PROT_UPDATE_CNT", TB_FCNT_VAL.Text);
                }
                catch { }

                try
                {
                    TB_AFCNT_VAL.Text = g_FileName.IniReadValue("PROT_PARAMS", "PROT_UPDATE_AFCNT", TB_AFCNT_VAL.Text);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_RX_DLY", (double)NUM_PROT_RX_DLY.Value);
                    set_decimal_val(NUM_PROT_RX_DLY, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "LINK_MARGIN", (double)NUM_LINK_MARGIN.Value);
                    set_decimal_val(NUM_LINK_MARGIN, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "GATEWAY_CNT", (double)NUM_GATEWAY_CNT.Value);
                    set_decimal_val(NUM_GATEWAY_CNT, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_MAC_RSP_BAT", (double)NUM_PROT_MAC_RSP_BAT.Value);
                    set_decimal_val(NUM_PROT_MAC_RSP_BAT, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "PROT_MAC_RSP_BAT", (double)NUM_PROT_MAC_RSP_BAT.Value);
                    set_decimal_val(NUM_PROT_MAC_RSP_BAT, val);
                }
                catch { }

                try
                {
                    // Channel mask words 0 to 5 are read as separate numeric keys in ascending
                    // order.
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_CH_MASK_0", (double)NUM_RF_CH_MASK_0.Value);
                    set_decimal_val(NUM_RF_CH_MASK_0, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_CH_MASK_1", (double)NUM_RF_CH_MASK_1.Value);
                    set_decimal_val(NUM_RF_CH_MASK_1, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_CH_MASK_2", (double)NUM_RF_CH_MASK_2.Value);
                    set_decimal_val(NUM_RF_CH_MASK_2, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_CH_MASK_3", (double)NUM_RF_CH_MASK_3.Value);
                    set_decimal_val(NUM_RF_CH_MASK_3, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_CH_MASK_4", (double)NUM_RF_CH_MASK_4.Value);
                    // The limit for mask word 4 depends on the region label: any text containing
                    // "US" or "AU" sets it to 255, and any other text sets it to 65535. For
                    // example, a stored 1023 fits the 65535 bound but not the 255 one. Maximum is
                    // set before set_decimal_val, so the region's bound is already in force when
                    // the value is applied.
                    if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                    { NUM_RF_CH_MASK_4.Maximum = 255; }
                    else
                    { NUM_RF_CH_MASK_4.Maximum = 65535; }
                    set_decimal_val(NUM_RF_CH_MASK_4, val);
                }
                catch { }

                try
                {
                    val = g_FileName.IniReadValue("PROT_PARAMS", "RF_CH_MASK_5", (double)NUM_RF_CH_MASK_5.Value);
                    set_decimal_val(NUM_RF_CH_MASK_5, val);

                    // The RX2 data rate is read only when its combo box already has items. It
                    // shares this try with mask word 5, so an exception while reading or applying
                    // mask 5 also skips this read.
                    if (CB_CFG_RX2_DR.Items.Count > 0)
                    {
                        getVal = g_FileName.IniReadValue("PROT_PARAMS", "RX2_DR", CB_CFG_RX2_DR.SelectedIndex);
                        set_combobx_sel(CB_CFG_RX2_DR, getVal);
                    }
                }
                catch { }

                try
                {
                    // Uplink and downlink dwell time are separate index keys, each applied to its
                    // own combo box.
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "UL_DWELL_T", CB_UL_DWELL_T.SelectedIndex);
                    set_combobx_sel(CB_UL_DWELL_T, getVal);
                }
                catch { }

                try
                {
                    getVal = g_FileName.IniReadValue("PROT_PARAMS", "DL_DWELL_T", CB_DL_DWELL_T.SelectedIndex);
                    set_combobx_sel(CB_DL_DWELL_T, getVal);
                }
                catch { }

                // Runs only after every key has been tried, so it works from the loaded controls;
                // an exception here or in the next call ends the load through the outer catch.
                save_variable_freq();
                system_set_key_enable_ato_eui();

                try
                {
                    // Shows the selected channel group's item text in the box. When nothing is
                    // selected the index is -1, the item lookup throws, and the empty catch leaves
                    // the text unchanged.
                    CB_RF_CHGRP.Text = CB_RF_CHGRP.Items[CB_RF_CHGRP.SelectedIndex].ToString();
                }
                catch { }
            }
            catch (Exception)
            {
                // Failures are dropped without a message, so the caller cannot tell a partial load
                // from a full one.
                return;
            }
        }

        // Save all from nst to the DUT params .ini file
        private void save_ini_nst()
        {
            // Only the combined project/device check guards this save.
            if (INVALID_PRJ_DUT()) { return; }

            ini g_FileName = new ini();

            try
            {
                // If opening fails, the method returns and nothing is written.
                g_FileName.INIFile(DUT_PARAMS_FNAME_STR());
            }
            catch (Exception)
            {
                return;
            }

            // The MFG section is written from nst's gMfg_ fields. Numeric values are turned into
            // strings and every occurrence of gSepChar is swapped for a dot; if gSepChar held ",",
            // a value printed as "14,5" would be stored as "14.5". None of these writes is wrapped
            // in a try, so an exception in one reaches the caller and the keys after it are not
            // written.
            g_FileName.IniWriteValue("MFG", "MFG_TX_POW", nst.gMfg_tx_pow.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("MFG", "MFG_FREQ", nst.gMfg_freq.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("MFG", "MFG_PLOSS", nst.gMfg_ploss.ToString().Replace(gSepChar, "."));
            // Values passed without ToString go to IniWriteValue as they are and get no separator
            // replacement.
            g_FileName.IniWriteValue("MFG", "INIT_RX_G", nst.gMfg_rx_g);
            g_FileName.IniWriteValue("MFG", "SIG_MODE", nst.gMfg_sig_mode);
            g_FileName.IniWriteValue("MFG", "SF", nst.gMfg_sf);
            g_FileName.IniWriteValue("MFG", "NETWORK", nst.gMfg_network);
            g_FileName.IniWriteValue("MFG", "CR", nst.gMfg_cr);
            g_FileName.IniWriteValue("MFG", "CRC", nst.gMfg_crc);
            g_FileName.IniWriteValue("MFG", "BW", nst.gMfg_bw);
            g_FileName.IniWriteValue("MFG", "RX_POL", nst.gMfg_rx_pol);
            g_FileName.IniWriteValue("MFG", "TX_POL", nst.gMfg_tx_pol);
            g_FileName.IniWriteValue("MFG", "FSK_FM_DEV", nst.gMfg_fsk_fm_dev);
            g_FileName.IniWriteValue("MFG", "TIME_OUT", nst.gMfg_tout.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("MFG", "FSK_SWORD_SZ", nst.gMfg_fsk_swd_sz);
            g_FileName.IniWriteValue("MFG", "FSK_DR", nst.gMfg_fsk_dr);
            g_FileName.IniWriteValue("MFG", "TX_INTV", nst.gMfg_tx_intv.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("MFG", "PRE_SIZE", nst.gMfg_pre_sz);
            g_FileName.IniWriteValue("MFG", "PL_SIZE", nst.gMfg_pl_sz);
            g_FileName.IniWriteValue("MFG", "PKT_NUM", nst.gMfg_pkt_num);
            g_FileName.IniWriteValue("MFG", "POW_UCRI", nst.gMfg_pow_ucri.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("MFG", "PER_CRI", nst.gMfg_per_cri.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("MFG", "TO", nst.gMfg_to);
            g_FileName.IniWriteValue("MFG", "POW_DCRI", nst.gMfg_pow_dcri.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("MFG", "PL", nst.NST_MFG_PL);
            g_FileName.IniWriteValue("MFG", "FSK_SWORD", nst.NST_MFG_FSK_SWORD);

            // SG reuses the MFG key names in its own section and takes its values from the
            // gNst_Sg_ fields, so the same key name can hold a different value in each section.
            g_FileName.IniWriteValue("SG", "MFG_TX_POW", nst.gNst_Sg_tx_pow.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SG", "MFG_FREQ", nst.gNst_Sg_freq.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SG", "MFG_PLOSS", nst.gNst_Sg_ploss.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SG", "INIT_RX_G", nst.gNst_Sg_rx_g);
            g_FileName.IniWriteValue("SG", "SIG_MODE", nst.gNst_Sg_sig_mode);
            g_FileName.IniWriteValue("SG", "NETWORK", nst.gNst_Sg_network);
            g_FileName.IniWriteValue("SG", "SF", nst.gNst_Sg_sf);
            g_FileName.IniWriteValue("SG", "BW", nst.gNst_Sg_bw);
            g_FileName.IniWriteValue("SG", "CR", nst.gNst_Sg_cr);
            g_FileName.IniWriteValue("SG", "CRC", nst.gNst_Sg_crc);
            g_FileName.IniWriteValue("SG", "TX_POL", nst.gNst_Sg_tx_pol);
            g_FileName.IniWriteValue("SG", "RX_POL", nst.gNst_Sg_rx_pol);
            g_FileName.IniWriteValue("SG", "TIME_OUT", nst.gNst_Sg_tout.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SG", "FSK_FM_DEV", nst.gNst_Sg_fsk_fm_dev);
            g_FileName.IniWriteValue("SG", "FSK_DR", nst.gNst_Sg_fsk_dr);
            g_FileName.IniWriteValue("SG", "FSK_SWORD_SZ", nst.gNst_Sg_fsk_swd_sz);
            g_FileName.IniWriteValue("SG", "PRE_SIZE", nst.gNst_Sg_pre_sz);
            g_FileName.IniWriteValue("SG", "TX_INTV", nst.gNst_Sg_tx_intv.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SG", "PACKETS", nst.gNst_Sg_pkt_num);
            g_FileName.IniWriteValue("SG", "PL_SIZE", nst.gNst_Sg_pl_sz);
            g_FileName.IniWriteValue("SG", "FSK_SWORD", nst.NST_MFG_FSK_SWORD);
            g_FileName.IniWriteValue("SG", "PL", nst.NST_SG_PL);

            // SA uses SG's keys with values from the gNst_Sa_ fields, but it writes no PL or
            // FSK_SWORD entry.
            g_FileName.IniWriteValue("SA", "MFG_TX_POW", nst.gNst_Sa_tx_pow.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SA", "MFG_FREQ", nst.gNst_Sa_freq.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SA", "MFG_PLOSS", nst.gNst_Sa_ploss.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SA", "INIT_RX_G", nst.gNst_Sa_rx_g);
            g_FileName.IniWriteValue("SA", "SIG_MODE", nst.gNst_Sa_sig_mode);
            g_FileName.IniWriteValue("SA", "NETWORK", nst.gNst_Sa_network);
            g_FileName.IniWriteValue("SA", "SF", nst.gNst_Sa_sf);
            g_FileName.IniWriteValue("SA", "BW", nst.gNst_Sa_bw);
            g_FileName.IniWriteValue("SA", "CR", nst.gNst_Sa_cr);
            g_FileName.IniWriteValue("SA", "CRC", nst.gNst_Sa_crc);
            g_FileName.IniWriteValue("SA", "TX_POL", nst.gNst_Sa_tx_pol);
            g_FileName.IniWriteValue("SA", "RX_POL", nst.gNst_Sa_rx_pol);
            g_FileName.IniWriteValue("SA", "TIME_OUT", nst.gNst_Sa_tout.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SA", "FSK_FM_DEV", nst.gNst_Sa_fsk_fm_dev);
            g_FileName.IniWriteValue("SA", "FSK_DR", nst.gNst_Sa_fsk_dr);
            g_FileName.IniWriteValue("SA", "FSK_SWORD_SZ", nst.gNst_Sa_fsk_swd_sz);
            g_FileName.IniWriteValue("SA", "PRE_SIZE", nst.gNst_Sa_pre_sz);
            g_FileName.IniWriteValue("SA", "TX_INTV", nst.gNst_Sa_tx_intv.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("SA", "PACKETS", nst.gNst_Sa_pkt_num);
            g_FileName.IniWriteValue("SA", "PL_SIZE", nst.gNst_Sa_pl_sz);
        }

        // Save fuota parameters to the DUT params .ini file
        private void save_fuota_params_ini()
        {
            // All three checks must pass, and each one fails without any message.
            if (INVALID_PRJ_DUT()) { return; }
            if (INVALID_PRJ()) { return; }
            if (INVALID_DUT()) { return; }

            // Firmware-update settings are saved only when the device type label contains "END
            // DEVICE"; for any other type the file is left untouched.
            if (!(GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))) { return; }

            ini g_FileName = new ini();

            try
            {
                g_FileName.INIFile(DUT_PARAMS_FNAME_STR());
            }
            catch (Exception)
            {
                return;
            }

            // App Layer
            g_FileName.IniWriteValue("FUOTA_C", "APP_TIME_PERIOD", (double)NUM_FUOTA_APP_PERIOD.Value);

            // The checked reboot-time radio button sets the stored mode. If none is checked,
            // RB_TIME_MODE is not written at all.
            if (RB_FUOTA_RBT_TIME.Checked)
            {
                g_FileName.IniWriteValue("FUOTA_C", "RB_TIME_MODE", "TIME");
            }
            else if (RB_FUOTA_RBT_ASAP.Checked)
            {
                g_FileName.IniWriteValue("FUOTA_C", "RB_TIME_MODE", "ASAP");
            }
            else if (RB_FUOTA_RBT_CANCEL.Checked)
            {
                g_FileName.IniWriteValue("FUOTA_C", "RB_TIME_MODE", "CANCEL");
            }

            // FUOTA_R is filled entirely from nst (the gFotr_ fields and gFOTr_GenAppKEY), not
            // from form controls.
            g_FileName.IniWriteValue("FUOTA_R", "MC_KEY", nst.gFOTr_GenAppKEY);
            g_FileName.IniWriteValue("FUOTA_R", "FRAG_MULTITYPE", nst.gFotr_MultiType.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "FRAG_ALGO", nst.gFotr_FrgAlg.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "MC_GROUP_ID", nst.gFotr_McGrp.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "MC_DR", nst.gFotr_McDr.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "FRAG_INDEX", nst.gFotr_FrgSs.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "FRAG_PADDING", nst.gFotr_FrgPad.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "DEL_FW_VER", nst.gFotr_FwVer.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "FRAG_SIZE", nst.gFotr_FrgSz.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "FRAG_DESCRIPTOR", nst.gFotr_FrgDes.ToString().Replace(gSepChar, "."));
            // The fragmentation version is stored with a "V" prefix, so a value printed as "1" is
            // saved as "V1".
            g_FileName.IniWriteValue("FUOTA_R", "FRAG_VER", "V" + nst.gFotr_FragVer.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "NB_FRAG", nst.gFotr_FrgNb.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "MC_ADDR", nst.gFotr_McAdr.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "MC_FREQ", nst.gFotr_McFrq.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_R", "MC_INTERVAL", nst.gFotr_McIntv.ToString().Replace(gSepChar, "."));
            // MC_PERIOD is written with a plain ToString and no separator replacement.
            g_FileName.IniWriteValue("FUOTA_R", "MC_PERIOD", nst.gFotr_McPeriod.ToString());
            g_FileName.IniWriteValue("FUOTA_R", "gFotr_GenKey", nst.gFotr_GenKey);
            g_FileName.IniWriteValue("FUOTA_R", "gFotr_MultiKey", nst.gFotr_MultiKey);

            // The six reboot-time parts go from the numeric controls into separate FUOTA_C keys.
            g_FileName.IniWriteValue("FUOTA_C", "RB_YEAR", (double)NUM_FUOTA_RBTIME_YEAR.Value);
            g_FileName.IniWriteValue("FUOTA_C", "RB_MONTH", (double)NUM_FUOTA_RBTIME_MONTH.Value);
            g_FileName.IniWriteValue("FUOTA_C", "RB_DAY", (double)NUM_FUOTA_RBTIME_DAY.Value);
            g_FileName.IniWriteValue("FUOTA_C", "RB_HOUR", (double)NUM_FUOTA_RBTIME_HOUR.Value);
            g_FileName.IniWriteValue("FUOTA_C", "RB_MINUTE", (double)NUM_FUOTA_RBTIME_MIN.Value);
            g_FileName.IniWriteValue("FUOTA_C", "RB_SECOND", (double)NUM_FUOTA_RBTIME_SEC.Value);

            // The countdown mode follows the same rule as the reboot-time mode: the checked radio
            // button sets RB_CD_MODE, and if none is checked the key is left unwritten.
            if (RB_FUOTA_RBT_CD_VAL.Checked)
            {
                g_FileName.IniWriteValue("FUOTA_C", "RB_CD_MODE", "TIME");
            }
            else if (RB_FUOTA_RBT_CD_ASAP.Checked)
            {
                g_FileName.IniWriteValue("FUOTA_C", "RB_CD_MODE", "ASAP");
            }
            else if (RB_FUOTA_RBT_CD_CANCEL.Checked)
            {
                g_FileName.IniWriteValue("FUOTA_C", "RB_CD_MODE", "CANCEL");
            }

            g_FileName.IniWriteValue("FUOTA_C", "RB_CD_VAL", (double)NUM_FUOTA_REBOOT_CD_VALUE.Value);
            // The FUOTA_C values taken from nst use the gFotc_ fields and gFOTc_GenAppKEY, under
            // the same key names as FUOTA_R.
            g_FileName.IniWriteValue("FUOTA_C", "MC_KEY", nst.gFOTc_GenAppKEY);
            g_FileName.IniWriteValue("FUOTA_C", "FRAG_ALGO", nst.gFotc_FrgAlg.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "MC_GROUP_ID", nst.gFotc_McGrp.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "MC_DR", nst.gFotc_McDr.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "FRAG_INDEX", nst.gFotc_FrgSs.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "FRAG_PADDING", nst.gFotc_FrgPad.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "DEL_FW_VER", nst.gFotc_FwVer.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "FRAG_SIZE", nst.gFotc_FrgSz.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "FRAG_DESCRIPTOR", nst.gFotc_FrgDes.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "FRAG_VER", "V" + nst.gFotc_FragVer.ToString());
            g_FileName.IniWriteValue("FUOTA_C", "NB_FRAG", nst.gFotc_FrgNb.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "MC_ADDR", nst.gFotc_McAdr.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "MC_FREQ", nst.gFotc_McFrq.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "MC_INTERVAL", nst.gFotc_McIntv.ToString().Replace(gSepChar, "."));
            g_FileName.IniWriteValue("FUOTA_C", "MC_PERIOD", nst.gFotc_McPeriod.ToString());
            g_FileName.IniWriteValue("FUOTA_C", "gFotc_GenKey", nst.gFotc_GenKey);
            g_FileName.IniWriteValue("FUOTA_C", "gFotc_MultiKey", nst.gFotc_MultiKey);

            // Reached only after every write has succeeded, since an exception from any write
            // leaves the method before this call.
            set_fuota_params_from_mem();
        }
    }
}
