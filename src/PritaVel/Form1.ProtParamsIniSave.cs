/*
 * Writes the device's protocol settings from the form's controls into the PROT_PARAMS section of
 * its settings file, one key per control, and provides helpers that keep key fields and control
 * values within bounds. save_ini_prot_params runs three guard checks, makes sure the device folder
 * exists and opens the file. It then writes each key inside its own try block, so a failure
 * reading one control or writing one value never stops the keys after it. Combo and check boxes
 * are read through rwc.Dlg_GetCbIdx and rwc.Dlg_GetCkChk, text boxes as text and numeric boxes
 * through rwc.Dlg_GetNumVal. The reset and validate methods put default hex strings into the key
 * text boxes, the set_ and check_ helpers clamp values before assigning them, and
 * save_variable_freq copies the test frequency into the perf field chosen by the region and
 * operator labels.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;
using System.Timers;
using System.IO.Ports;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Linq;


namespace PritaVel
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Returns without writing anything when any of the three guards returns true, when
        /// PrjData.DutName is exactly "NONE" (case-sensitive Equals), or when the file cannot be
        /// opened; none of these exits shows a message or reports to the caller.
        /// </summary>
        private void save_ini_prot_params()
        {          
            if (INVALID_PRJ_DUT()) return;
                        
            if (INVALID_PRJ()) return;
                        
            if (INVALID_DUT()) return;
                        
            if (!PrjData.DutName.Equals("NONE"))
            {
                // Creates the device folder before the file is opened so the write has somewhere
                // to go; Directory.CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(PrjData.DutPath);
                var myINI = new ini();

                try
                {
                    // If opening the file throws, the exception is discarded and the method
                    // returns with no key written, so the file keeps whatever it held before.
                    myINI.INIFile(DUT_PARAMS_FNAME_STR());
                }
                catch (Exception)
                {
                    return;
                }

                // PROT_PARAMS
                try
                {
                    // An exception from reading CB_OTAA_ABP or from the write is swallowed, so a
                    // missing ACTIVATION entry in the file is the only trace of a failure here.
                    myINI.IniWriteValue("PROT_PARAMS", "ACTIVATION", rwc.Dlg_GetCbIdx(CB_OTAA_ABP));
                }
                catch
                { }

                // CK_EUI_YES
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "CK_EUI_YES", rwc.Dlg_GetCkChk(CK_EUI_YES));
                }
                catch
                { }

                // KEY_VALUE_APP
                try
                {
                    // Carriage returns and line feeds are stripped first, so a key pasted over
                    // several lines is stored as one unbroken string; for example "0011\r\n2233"
                    // is written as "00112233".
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_APP", GetText(TB_KEY_VALUE_APP).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_NWK
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_NWK", GetText(TB_KEY_VALUE_NWK).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_DEV_EUI
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_DEV_EUI", GetText(TB_KEY_VALUE_DEV_EUI).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_JOIN_EUI
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_JOIN_EUI", GetText(TB_KEY_VALUE_JOIN_EUI).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_APP_EUI
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_APP_EUI", GetText(TB_KEY_VALUE_APP_EUI).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_APPS
                try
                {
                    // KEY_VALUE_APPS and the session-key entries below use the same line-break
                    // stripping as the other key text boxes.
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_APPS", GetText(TB_KEY_VALUE_APPS).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_DEV_ADDR
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_DEV_ADDR", GetText(TB_KEY_VALUE_DEV_ADDR).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_NWKS
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_NWKS", GetText(TB_KEY_VALUE_NWKS).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_FNWKS
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_FNWKS", GetText(TB_KEY_VALUE_FNWKS).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_SNWKS
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_SNWKS", GetText(TB_KEY_VALUE_SNWKS).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // KEY_VALUE_NWKSE
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "KEY_VALUE_NWKSE", GetText(TB_KEY_VALUE_NWKSE).Replace("\r", "").Replace("\n", ""));
                }
                catch
                { }

                // PROT_ADR_ONOFF
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_ADR_ONOFF", rwc.Dlg_GetCbIdx(CB_PROT_ADR_ONOFF));
                }
                catch
                { }

                // PROT_MIC_ERR_DISP
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_MIC_ERR_DISP", rwc.Dlg_GetCbIdx(CB_PROT_MIC_ERR_DISP));
                }
                catch
                { }
                                         
                // PROT_MAC_RSP_SLOT
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_MAC_RSP_SLOT", rwc.Dlg_GetCbIdx(CB_PROT_MAC_RSP_SLOT));
                }
                catch
                { }
                // PROT_MAC_RSP_FLD
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_MAC_RSP_FLD", rwc.Dlg_GetCbIdx(CB_PROT_MAC_RSP_FLD));
                }
                catch
                { }                

                // PROT_MAC_CR
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_MAC_CR", rwc.Dlg_GetCbIdx(CB_PROT_MAC_CR));
                }
                catch
                { }

                // PROT_DL_SLOT
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_DL_SLOT", rwc.Dlg_GetCbIdx(CB_PROT_DL_SLOT));
                }
                catch
                { }
                // PROT_BEACON_PING_PERI
                try
                {
                    // The number's text uses the current culture's decimal separator; replacing
                    // gSepChar with a period gives one format in the file whatever the system
                    // locale. For example, if gSepChar holds a comma, 1,5 is written as 1.5.
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_BEACON_PING_PERI", rwc.Dlg_GetNumVal(NUM_PROT_BEACON_PING_PERI).ToString().Replace(gSepChar, "."));
                }
                catch
                { }

                // PROT_BEACON_PING_DR
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_BEACON_PING_DR", rwc.Dlg_GetCbIdx(CB_PROT_BEACON_PING_DR));
                }
                catch
                { }

                // PROT_BEACON_LAT
                try
                {
                    // Latitude and longitude go through the same separator replacement, so their
                    // fractional part is always stored after a period when gSepChar matches the
                    // culture's separator.
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_BEACON_LAT", rwc.Dlg_GetNumVal(NUM_PROT_BEACON_LAT).ToString().Replace(gSepChar, "."));
                }
                catch
                { }

                // PROT_BEACON_LON
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_BEACON_LON", rwc.Dlg_GetNumVal(NUM_PROT_BEACON_LON).ToString().Replace(gSepChar, "."));
                }
                catch
                { }

                // PROT_BEACON_DR
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_BEACON_DR", rwc.Dlg_GetCbIdx(CB_PROT_BEACON_DR));
                }
                catch
                { }

                // PROT_BEACON_FREQ
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_BEACON_FREQ", rwc.Dlg_GetNumVal(NUM_PROT_BEACON_FREQ).ToString().Replace(gSepChar, "."));
                }
                catch
                { }
                // PROT_BEACON_TOFS
                try
                {
                    // The value comes from NUM_PROT_BEACON_TOFFSET but is stored under the shorter
                    // key PROT_BEACON_TOFS, so any code reading it back must use that key name.
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_BEACON_TOFS", rwc.Dlg_GetNumVal(NUM_PROT_BEACON_TOFFSET).ToString().Replace(gSepChar, "."));
                }
                catch { }

                // RF_TX_POW
                try
                {
                    // The RF values below also get the period separator, because they can carry a
                    // fractional part.
                    myINI.IniWriteValue("PROT_PARAMS", "RF_TX_POW", rwc.Dlg_GetNumVal(NUM_RF_TX_POW).ToString().Replace(gSepChar, "."));
                }
                catch
                { }

                // RF_PATHLOSS
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_PATHLOSS", rwc.Dlg_GetNumVal(NUM_RF_PATHLOSS).ToString().Replace(gSepChar, "."));
                }
                catch
                { }

                // RF_SYSCLK_OFFSET
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_SYSCLK_OFFSET", rwc.Dlg_GetNumVal(NUM_RF_SYSCLK_OFFSET).ToString().Replace(gSepChar, "."));
                }
                catch
                { }

                // RF_FREQ_OFFSET
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_FREQ_OFFSET", rwc.Dlg_GetNumVal(NUM_RF_FREQ_OFFSET).ToString().Replace(gSepChar, "."));
                }
                catch
                { }

                // RF_TIME_OFFSET
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_TIME_OFFSET", rwc.Dlg_GetNumVal(NUM_RF_TIME_OFFSET).ToString().Replace(gSepChar, "."));
                }
                catch
                { }

                // CLAA_MODE
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "CLAA_MODE", rwc.Dlg_GetCbIdx(CB_CLAA_MODE));
                }
                catch
                { }

                // CH_GROUP
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "CH_GROUP", rwc.Dlg_GetCbIdx(CB_RF_CHGRP));
                }
                catch
                { }

                //  PROT_NW_TYPE
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_NW_TYPE", rwc.Dlg_GetCbIdx(CB_PROT_NW_TYPE));
                }
                catch
                { }
                // PROT_UPDATE_CNT
                try
                {
                    // The counter text is stored exactly as typed, without line-break stripping or
                    // parsing, so a non-numeric entry reaches the file unchanged.
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_UPDATE_CNT", GetText(TB_FCNT_VAL));
                }
                catch
                { }
                // PROT_UPDATE_AFCNT
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_UPDATE_AFCNT", GetText(TB_AFCNT_VAL));
                }
                catch
                { }

                // GW_YEAR
                try
                {
                    // The gateway time fields are written with plain ToString and no separator
                    // replacement, unlike the beacon and RF values above.
                    myINI.IniWriteValue("PROT_PARAMS", "GW_YEAR", rwc.Dlg_GetNumVal(NUM_GW_YEAR).ToString());
                }
                catch
                {
                }

                // GW_MONTH
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "GW_MONTH", rwc.Dlg_GetNumVal(NUM_GW_MONTH).ToString());
                }
                catch
                {
                }

                // GW_DAY
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "GW_DAY", rwc.Dlg_GetNumVal(NUM_GW_DAY).ToString());
                }
                catch
                {
                }

                // GW_HOUR
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "GW_HOUR", rwc.Dlg_GetNumVal(NUM_GW_HOUR).ToString());
                }
                catch
                {
                }

                // GW_MIN
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "GW_MIN", rwc.Dlg_GetNumVal(NUM_GW_MIN).ToString());
                }
                catch
                {
                }

                // GW_SEC
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "GW_SEC", rwc.Dlg_GetNumVal(NUM_GW_SEC).ToString());
                }
                catch
                {
                }

                // PROT_NET_ID
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_NET_ID", rwc.Dlg_GetNumVal(NUM_PROT_NET_ID).ToString());
                }
                catch
                {
                }

                // PROT_RX1_DR_OFS
                try
                {
                    // The RX1 data-rate offset comes from a numeric box, while the RX2 data rate
                    // below comes from a combo box, so the two are stored through different reader
                    // calls.
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_RX1_DR_OFS", rwc.Dlg_GetNumVal(NUM_PROT_RX1_DR_OFS).ToString());
                }
                catch
                {
                }

                // PROT_RX2_DR
                try
                {
                    // Stored under PROT_RX2_DR from CB_PROT_RX2_DR; a separate RX2_DR entry
                    // further down comes from CB_CFG_RX2_DR, so the two controls keep independent
                    // values in the file.
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_RX2_DR", rwc.Dlg_GetCbIdx(CB_PROT_RX2_DR));
                }
                catch
                {
                }

                // PROT_RX_DLY
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_RX_DLY", rwc.Dlg_GetNumVal(NUM_PROT_RX_DLY).ToString());
                }
                catch
                {
                }

                // LINK_MARGIN
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "LINK_MARGIN", rwc.Dlg_GetNumVal(NUM_LINK_MARGIN).ToString());
                }
                catch
                {
                }

                // GATEWAY_CNT
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "GATEWAY_CNT", rwc.Dlg_GetNumVal(NUM_GATEWAY_CNT).ToString());
                }
                catch
                {
                }

                // PROT_MAC_RSP_BAT
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_MAC_RSP_BAT", rwc.Dlg_GetNumVal(NUM_PROT_MAC_RSP_BAT).ToString());
                }
                catch
                {
                }

                // PROT_MAC_RSP_BAT
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "PROT_MAC_RSP_BAT", rwc.Dlg_GetNumVal(NUM_PROT_MAC_RSP_BAT).ToString());
                }
                catch
                {
                }

                // RF_CH_MASK_0
                try
                {
                    // The six channel masks are stored as separate keys RF_CH_MASK_0 to
                    // RF_CH_MASK_5, each as its number's ToString text.
                    myINI.IniWriteValue("PROT_PARAMS", "RF_CH_MASK_0", rwc.Dlg_GetNumVal(NUM_RF_CH_MASK_0).ToString());
                }
                catch
                {
                }

                // RF_CH_MASK_1
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_CH_MASK_1", rwc.Dlg_GetNumVal(NUM_RF_CH_MASK_1).ToString());
                }
                catch
                {
                }

                // RF_CH_MASK_2
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_CH_MASK_2", rwc.Dlg_GetNumVal(NUM_RF_CH_MASK_2).ToString());
                }
                catch
                {
                }

                // RF_CH_MASK_3
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_CH_MASK_3", rwc.Dlg_GetNumVal(NUM_RF_CH_MASK_3).ToString());
                }
                catch
                {
                }

                // RF_CH_MASK_4
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_CH_MASK_4", rwc.Dlg_GetNumVal(NUM_RF_CH_MASK_4).ToString());
                }
                catch
                {
                }

                // RF_CH_MASK_5
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RF_CH_MASK_5", rwc.Dlg_GetNumVal(NUM_RF_CH_MASK_5).ToString());
                }
                catch
                {
                }


                // RF_VARY_FREQ
                try
                {
                    // NUM_CH_VERI_FREQ is the same control save_variable_freq reads; here its
                    // value goes to the file with a period separator instead of into a perf field.
                    myINI.IniWriteValue("PROT_PARAMS", "RF_VARY_FREQ", rwc.Dlg_GetNumVal(NUM_CH_VERI_FREQ).ToString().Replace(gSepChar, "."));
                }
                catch
                {
                }


                // RX2_DR
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "RX2_DR", rwc.Dlg_GetCbIdx(CB_CFG_RX2_DR));
                }
                catch
                {
                }


                // UL_DWELL_T
                try
                {
                    // The uplink and downlink dwell settings are independent keys, each read from
                    // its own combo box.
                    myINI.IniWriteValue("PROT_PARAMS", "UL_DWELL_T", rwc.Dlg_GetCbIdx(CB_UL_DWELL_T));
                }
                catch
                {
                }

                // DL_DWELL_T
                try
                {
                    myINI.IniWriteValue("PROT_PARAMS", "DL_DWELL_T", rwc.Dlg_GetCbIdx(CB_DL_DWELL_T));
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Overwrites every key text box whatever it holds: the 32-digit hex strings go to the keys
        /// and session keys, 16-digit strings to the three EUI boxes and an 8-digit string to the
        /// device address, each with all zeros and a final 1.
        /// </summary>
        private void reset_all_key_values()
        {
            TB_KEY_VALUE_APP.Text = "00000000000000000000000000000001";
            TB_KEY_VALUE_NWK.Text = "00000000000000000000000000000001";
            TB_KEY_VALUE_DEV_EUI.Text = "0000000000000001";
            TB_KEY_VALUE_JOIN_EUI.Text = "0000000000000001";
            TB_KEY_VALUE_APP_EUI.Text = "0000000000000001";
            TB_KEY_VALUE_APPS.Text = "00000000000000000000000000000001";
            TB_KEY_VALUE_DEV_ADDR.Text = "00000001";
            TB_KEY_VALUE_NWKS.Text = "00000000000000000000000000000001";
            TB_KEY_VALUE_FNWKS.Text = "00000000000000000000000000000001";
            TB_KEY_VALUE_SNWKS.Text = "00000000000000000000000000000001";
            TB_KEY_VALUE_NWKSE.Text = "00000000000000000000000000000001";
        }
        /// <summary>
        /// Fills only empty boxes with the same defaults that reset_all_key_values uses. A
        /// non-empty value is left as it is even if its length is wrong, so "12" stays "12".
        /// </summary>
        private void validate_all_key_values()
        {
            if (TB_KEY_VALUE_APP.Text.Length == 0) TB_KEY_VALUE_APP.Text = "00000000000000000000000000000001";
            // Only the APP key box also treats the single character "1" as empty and widens it to
            // the full 32-digit default; the other boxes keep "1" as typed.
            if (TB_KEY_VALUE_APP.Text == "1") TB_KEY_VALUE_APP.Text = "00000000000000000000000000000001";
            if (TB_KEY_VALUE_NWK.Text.Length == 0) TB_KEY_VALUE_NWK.Text = "00000000000000000000000000000001";
            if (TB_KEY_VALUE_DEV_EUI.Text.Length == 0) TB_KEY_VALUE_DEV_EUI.Text = "0000000000000001";
            if (TB_KEY_VALUE_JOIN_EUI.Text.Length == 0) TB_KEY_VALUE_JOIN_EUI.Text = "0000000000000001";
            if (TB_KEY_VALUE_APP_EUI.Text.Length == 0) TB_KEY_VALUE_APP_EUI.Text = "0000000000000001";
            if (TB_KEY_VALUE_APPS.Text.Length == 0) TB_KEY_VALUE_APPS.Text = "00000000000000000000000000000001";
            if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0) TB_KEY_VALUE_DEV_ADDR.Text = "00000001";
            if (TB_KEY_VALUE_NWKS.Text.Length == 0) TB_KEY_VALUE_NWKS.Text = "00000000000000000000000000000001";
            if (TB_KEY_VALUE_FNWKS.Text.Length == 0) TB_KEY_VALUE_FNWKS.Text = "00000000000000000000000000000001";
            if (TB_KEY_VALUE_SNWKS.Text.Length == 0) TB_KEY_VALUE_SNWKS.Text = "00000000000000000000000000000001";
            if (TB_KEY_VALUE_NWKSE.Text.Length == 0) TB_KEY_VALUE_NWKSE.Text = "00000000000000000000000000000001";
        }

        /// <summary>
        /// Clamps the wanted index into the list before selecting it. With 3 items, sel 5 becomes 2
        /// and sel -1 becomes 0. An empty list returns early, which also avoids indexing Items with
        /// -1.
        /// </summary>
        private void set_combobx_sel(ComboBox myCB, int sel)
        {
            if (myCB.Items.Count <= 0) return;              

            sel = (sel < 0) ? 0 : (sel > myCB.Items.Count - 1) ? (myCB.Items.Count - 1) : sel;
            myCB.SelectedIndex = sel;
            // Text is set from the selected item so the displayed text matches the selection even
            // when the box allows free text.
            myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
        }

        /// <summary>
        /// Applies the new bounds and then pulls the current value into [min, max]. For example,
        /// with min 0 and max 15 a value of 20 becomes 15, and a value of -3 becomes 0.
        /// </summary>
        private void check_numeric_min_max(NumericUpDown num, decimal min, decimal max)
        {
            num.Minimum = min;
            num.Maximum = max;
            num.Value = (num.Value < min) ? min : (num.Value > max) ? max : num.Value;
        }

        /// <summary>
        /// Clamps into the control's existing Minimum and Maximum instead of letting the Value
        /// setter throw ArgumentOutOfRangeException. With Maximum 20, a val of 27.5 sets 20.
        /// Casting NaN or an infinity to decimal throws OverflowException, which this overload does
        /// not catch.
        /// </summary>
        private void set_decimal_val(NumericUpDown Num, double val)
        {
            Num.Value = (decimal)val > Num.Maximum ? Num.Maximum : (decimal)val < Num.Minimum ? Num.Minimum : (decimal)val;
        }
        /// <summary>
        /// The int overload clamps the same way; every int converts to decimal exactly, so no
        /// precision is lost before the comparison.
        /// </summary>
        private void set_decimal_val(NumericUpDown Num, int val)
        {
            Num.Value = (decimal)val > Num.Maximum ? Num.Maximum : (decimal)val < Num.Minimum ? Num.Minimum : (decimal)val;
        }
        private void set_decimal_val(NumericUpDown Num, decimal val)
        {
            // The decimal overload turns val into a double and back before clamping, so the value
            // set is the double-rounded form of val rather than val itself.
            Num.Value = (decimal)(double)val > Num.Maximum ? Num.Maximum : (decimal)(double)val < Num.Minimum ? Num.Minimum : (decimal)(double)val;
        }
        /// <summary>
        /// Each region test is an independent substring match, not an else-if chain, so a label
        /// containing several of the tested substrings sets each matching perf field. A label
        /// matching none leaves every field unchanged. The value is stored as a double converted
        /// from the control's decimal Value.
        /// </summary>
        private void save_variable_freq()
        {
            if (GetText(LB_CFG_REGION).Contains("EU_868")) perf.gCH_VERI_FREQ_EU8 = (double)NUM_CH_VERI_FREQ.Value;
            if (GetText(LB_CFG_REGION).Contains("EU_433")) perf.gCH_VERI_FREQ_EU4 = (double)NUM_CH_VERI_FREQ.Value;
            if (GetText(LB_CFG_REGION).Contains("AS")) perf.gCH_VERI_FREQ_AS = (double)NUM_CH_VERI_FREQ.Value;
            // For KR the operator label chooses one field: the else-if chain checks LoRaWAN, then
            // SKT, then AIoT and stops at the first match, and no field is set when none matches.
            if (GetText(LB_CFG_REGION).Contains("KR"))
            {
                if (GetText(LB_CFG_LORA_OP).Contains("LoRaWAN")) perf.gCH_VERI_FREQ_KR = (double)NUM_CH_VERI_FREQ.Value;
                else if (GetText(LB_CFG_LORA_OP).Contains("SKT")) perf.gCH_VERI_FREQ_SKT = (double)NUM_CH_VERI_FREQ.Value;
                else if (GetText(LB_CFG_LORA_OP).Contains("AIoT")) perf.gCH_VERI_FREQ_AIOT = (double)NUM_CH_VERI_FREQ.Value;
            }
            // The IN and RU tests below run even when an earlier test already matched, following
            // the same independent substring rule as the tests above.
            if (GetText(LB_CFG_REGION).Contains("IN")) perf.gCH_VERI_FREQ_IN = (double)NUM_CH_VERI_FREQ.Value;
            if (GetText(LB_CFG_REGION).Contains("RU")) perf.gCH_VERI_FREQ_RU = (double)NUM_CH_VERI_FREQ.Value;
        }
    }
}
