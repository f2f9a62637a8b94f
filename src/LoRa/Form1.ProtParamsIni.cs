/*
 * Saves and restores the protocol, key and RF settings shown on the form's configuration panels,
 * using one INI file per DUT under the section PROT_PARAMS. save_ini_prot_params copies every
 * control into that file, and open_ini_prot_params reads the same keys back into the same
 * controls. After loading, open_ini_prot_params refreshes the state that depends on those
 * controls: the RX2 data rate in the link table, the variable frequency, and which EUI boxes are
 * enabled. The same default key strings are written by set_all_key_values, validate_all_key_values
 * and open_ini_prot_params, so a change to one should be made in all three.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using System.IO.Ports;
using System.Media;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Security.Cryptography;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Runtime.InteropServices.Expando;



namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Puts the three scrollable inner panels back at Top 0 and their three scrollbars at Value
        /// 0, so each panel's position again agrees with its scrollbar.
        /// </summary>
        private void init_param_scrol_values()
        {
            PN_ADV_PARM.Top = 0;
            PN_ADV_CH.Top = 0;
            PN_NST_PROT_INN.Top = 0;
            VSCR_ADV_PARM.Value = 0;
            VSCR_ADV_CH_INFO.Value = 0;
            VSCR_NST_PROT.Value = 0;
        }
        /// <summary>
        /// Only hides the configuration window. This handler writes nothing itself, so any edits
        /// are left in the controls and are not stored in the INI file.
        /// </summary>
        private void BT_CANCEL_PARAM_Click(object sender, EventArgs e)
        {
            set_config_win_invisible();
        }
        /// <summary>
        /// Writes every parameter control into the DUT's INI file under PROT_PARAMS. Combo boxes
        /// are stored as SelectedIndex, which is -1 when nothing is selected. Key fields are stored
        /// as text, and numeric boxes as decimal text. Each key name must match the one
        /// open_ini_prot_params reads. Some names differ from their controls: PROT_BEACON_TOFS
        /// belongs to NUM_PROT_BEACON_TOFFSET, CH_GROUP to CB_RF_CHGRP, and RF_VARY_FREQ to
        /// NUM_CH_VERI_FREQ.
        /// </summary>
        private void save_ini_prot_params()
        {
            myini.INI Ini = null;

            // Nothing is written when there is no real project (name ".\" or "NONE"), when the DUT
            // name is "NONE", or when the DUT list shows no text.
            if ((PrjData.PrjName.Equals(@".\")) || (PrjData.PrjName.Equals("NONE")) ||
                (PrjData.DutName.Equals("NONE")) || (CB_DUT_LIST.Text.Length == 0))
            {
                return;
            }
            if((PrjData.PrjName.Equals(@".\")) || (PrjData.PrjName.Equals("NONE")))
            {
                return;
            }
            if((PrjData.DutName.Length == 0)|| (PrjData.DutName.Equals("NONE")))
            {
                return;
            }
            if(PrjData.DutName.Equals("NONE"))
            {
                return;
            }
            try
            {
                // The file name comes from TB_DUT_NAME.Text, not PrjData.DutName. For a DUT named
                // Node1 the file is DutPath\Node1Param.ini. If the constructor throws, the method
                // returns without writing anything.
                Ini = new myini.INI(PrjData.DutPath + @"\" + TB_DUT_NAME.Text + @"Param.ini");
            }
            catch (Exception)
            {
                return;
            }
            Ini.writeINI("PROT_PARAMS", "ACTIVATION", CB_OTAA_ABP.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "CK_EUI_YES", CK_EUI_YES.Checked ? 1 : 0);
            // CR and LF are stripped so that each key value stays on a single INI line, even if it
            // was pasted from multi-line text.
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_APP", TB_KEY_VALUE_APP.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_NWK", TB_KEY_VALUE_NWK.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_DEV_EUI", TB_KEY_VALUE_DEV_EUI.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_JOIN_EUI", TB_KEY_VALUE_JOIN_EUI.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_APP_EUI", TB_KEY_VALUE_APP_EUI.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_APPS", TB_KEY_VALUE_APPS.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_DEV_ADDR", TB_KEY_VALUE_DEV_ADDR.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_NWKS", TB_KEY_VALUE_NWKS.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_FNWKS", TB_KEY_VALUE_FNWKS.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_SNWKS", TB_KEY_VALUE_SNWKS.Text.Replace("\n","").Replace("\r",""));
            Ini.writeINI("PROT_PARAMS", "KEY_VALUE_NWKSE", TB_KEY_VALUE_NWKSE.Text.Replace("\n", "").Replace("\r", ""));
            
            Ini.writeINI("PROT_PARAMS", "OPERATOR", CB_OPERATOR.SelectedIndex);

            Ini.writeINI("PROT_PARAMS", "PROT_ADR_ONOFF", CB_PROT_ADR_ONOFF.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "PROT_MIC_ERR_DISP", CB_PROT_MIC_ERR_DISP.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "PROT_MAC_RSP_SLOT", CB_PROT_MAC_RSP_SLOT.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "PROT_MAC_RSP_FLD", CB_PROT_MAC_RSP_FLD.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "PROT_DL_SLOT", CB_PROT_DL_SLOT.SelectedIndex);

            decimal v;
            v = NUM_PROT_BEACON_PING_PERI.Value; 
            // decimal.ToString follows the current culture. Any gSepChar in the text is replaced
            // with a dot, so the stored number always uses a dot separator.
            Ini.writeINI("PROT_PARAMS", "PROT_BEACON_PING_PERI", v.ToString().Replace(gSepChar,"."));
            
            Ini.writeINI("PROT_PARAMS", "PROT_BEACON_PING_DR", CB_PROT_BEACON_PING_DR.SelectedIndex);
            v = NUM_PROT_BEACON_LAT.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_BEACON_LAT", v.ToString().Replace(gSepChar, "."));
            v = NUM_PROT_BEACON_LON.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_BEACON_LON", v.ToString().Replace(gSepChar, "."));
            Ini.writeINI("PROT_PARAMS", "PROT_BEACON_DR", CB_PROT_BEACON_DR.SelectedIndex);
            v = NUM_PROT_BEACON_FREQ.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_BEACON_FREQ", v.ToString().Replace(gSepChar, "."));
            v = NUM_PROT_BEACON_TOFFSET.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_BEACON_TOFS", v.ToString().Replace(gSepChar, "."));
            v = NUM_RF_TX_POW.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_TX_POW", v.ToString().Replace(gSepChar, "."));
            v = NUM_RF_PATHLOSS.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_PATHLOSS", v.ToString().Replace(gSepChar, "."));
            
            v = NUM_RF_SYSCLK_OFFSET.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_SYSCLK_OFFSET", v.ToString().Replace(gSepChar, "."));
            v = NUM_RF_FREQ_OFFSET.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_FREQ_OFFSET", v.ToString().Replace(gSepChar, "."));
            v = NUM_RF_TIME_OFFSET.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_TIME_OFFSET", v.ToString().Replace(gSepChar, "."));

            Ini.writeINI("PROT_PARAMS", "CLAA_MODE", CB_CLAA_MODE.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "CH_GROUP", CB_RF_CHGRP.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "PROT_NW_TYPE", CB_PROT_NW_TYPE.SelectedIndex);
            // The frame counter texts are stored exactly as typed. Unlike the key fields, they
            // have no CR/LF stripping.
            Ini.writeINI("PROT_PARAMS", "PROT_UPDATE_CNT", TB_FCNT_VAL.Text);
            Ini.writeINI("PROT_PARAMS", "PROT_UPDATE_AFCNT", TB_AFCNT_VAL.Text);

            // The gateway date and time fields, and the integer-like fields after them, are
            // written with no separator replacement.
            v = NUM_GW_YEAR.Value; 
            Ini.writeINI("PROT_PARAMS", "GW_YEAR", v.ToString());
            v = NUM_GW_MONTH.Value; 
            Ini.writeINI("PROT_PARAMS", "GW_MONTH", v.ToString());
            v = NUM_GW_DAY.Value; 
            Ini.writeINI("PROT_PARAMS", "GW_DAY", v.ToString());
            v = NUM_GW_HOUR.Value; 
            Ini.writeINI("PROT_PARAMS", "GW_HOUR", v.ToString());
            v = NUM_GW_MIN.Value; 
            Ini.writeINI("PROT_PARAMS", "GW_MIN", v.ToString());
            v = NUM_GW_SEC.Value; 
            Ini.writeINI("PROT_PARAMS", "GW_SEC", v.ToString());

            v = NUM_PROT_NET_ID.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_NET_ID", v.ToString());
            v = NUM_PROT_RX1_DR_OFS.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_RX1_DR_OFS", v.ToString());
            Ini.writeINI("PROT_PARAMS", "PROT_RX2_DR", CB_PROT_RX2_DR.SelectedIndex);

            v = NUM_PROT_RX_DLY.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_RX_DLY", v.ToString());
            v = NUM_LINK_MARGIN.Value; 
            Ini.writeINI("PROT_PARAMS", "LINK_MARGIN", v.ToString());
            v = NUM_GATEWAY_CNT.Value; 
            Ini.writeINI("PROT_PARAMS", "GATEWAY_CNT", v.ToString());
            v = NUM_PROT_MAC_RSP_BAT.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_MAC_RSP_BAT", v.ToString());

            v = NUM_PROT_MAC_RSP_BAT.Value; 
            Ini.writeINI("PROT_PARAMS", "PROT_MAC_RSP_BAT", v.ToString());
            
            // The channel masks are stored as plain decimal numbers. On loading, NUM_RF_CH_MASK_4
            // gets a region-dependent Maximum before its value is set.
            v = NUM_RF_CH_MASK_0.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_CH_MASK_0", v.ToString());
            v = NUM_RF_CH_MASK_1.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_CH_MASK_1", v.ToString());
            v = NUM_RF_CH_MASK_2.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_CH_MASK_2", v.ToString());
            v = NUM_RF_CH_MASK_3.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_CH_MASK_3", v.ToString());
            v = NUM_RF_CH_MASK_4.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_CH_MASK_4", v.ToString());
            v = NUM_RF_CH_MASK_5.Value; 
            Ini.writeINI("PROT_PARAMS", "RF_CH_MASK_5", v.ToString());
            v = NUM_CH_VERI_FREQ.Value;
            Ini.writeINI("PROT_PARAMS", "RF_VARY_FREQ", v.ToString().Replace(gSepChar, "."));
            Ini.writeINI("PROT_PARAMS", "RX2_DR", CB_CFG_RX2_DR.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "UL_DWELL_T", CB_UL_DWELL_T.SelectedIndex);
            Ini.writeINI("PROT_PARAMS", "DL_DWELL_T", CB_DL_DWELL_T.SelectedIndex);
            // All writeINI calls come before saveINI, and Dispose is the last call made on the
            // object.
            Ini.saveINI();
            Ini.Dispose();
        }
        /// <summary>
        /// Overwrites all eleven key and address boxes with default hex-digit strings. Seven of
        /// them take 32 characters, the three EUIs take 16, and the device address takes 8.
        /// </summary>
        private void set_all_key_values()
        {
            TB_KEY_VALUE_APP.Text = "00000000000000000000000000000001";
            TB_KEY_VALUE_NWK.Text = "00000000000000000000000000000001";
            TB_KEY_VALUE_DEV_EUI.Text  = "0000000000000001";
            TB_KEY_VALUE_JOIN_EUI.Text = "0000000000000001";
            TB_KEY_VALUE_APP_EUI.Text = "0000000000000001";
            TB_KEY_VALUE_APPS.Text     = "00000000000000000000000000000001";
            TB_KEY_VALUE_DEV_ADDR.Text = "00000001";
            TB_KEY_VALUE_NWKS.Text     = "00000000000000000000000000000001";
            TB_KEY_VALUE_FNWKS.Text    = "00000000000000000000000000000001";
            TB_KEY_VALUE_SNWKS.Text    = "00000000000000000000000000000001";
            TB_KEY_VALUE_NWKSE.Text    = "00000000000000000000000000000001";
        }
        /// <summary>
        /// Fills in only the boxes that are empty, using the same defaults as set_all_key_values.
        /// Text that is whitespace, has the wrong length or is not hex is left unchanged.
        /// </summary>
        private void validate_all_key_values()
        {
            if (TB_KEY_VALUE_APP.Text.Length == 0)
            {
                TB_KEY_VALUE_APP.Text = "00000000000000000000000000000001";
            }
            if (TB_KEY_VALUE_NWK.Text.Length == 0)
            {
                TB_KEY_VALUE_NWK.Text = "00000000000000000000000000000001";
            }
            if (TB_KEY_VALUE_DEV_EUI.Text.Length == 0)
            {
                TB_KEY_VALUE_DEV_EUI.Text = "0000000000000001";
            }
            if (TB_KEY_VALUE_JOIN_EUI.Text.Length == 0)
            {
                TB_KEY_VALUE_JOIN_EUI.Text = "0000000000000001";
            }
            if (TB_KEY_VALUE_APP_EUI.Text.Length == 0)
            {
                TB_KEY_VALUE_APP_EUI.Text = "0000000000000001";
            }
            if (TB_KEY_VALUE_APPS.Text.Length == 0)
            {
                TB_KEY_VALUE_APPS.Text = "00000000000000000000000000000001";
            }
            if (TB_KEY_VALUE_DEV_ADDR.Text.Length == 0)
            {
                TB_KEY_VALUE_DEV_ADDR.Text = "00000001" ;
            }
            if (TB_KEY_VALUE_NWKS.Text.Length == 0)
            {
                TB_KEY_VALUE_NWKS.Text = "00000000000000000000000000000001";
            }
            if (TB_KEY_VALUE_FNWKS.Text.Length == 0)
            {
                TB_KEY_VALUE_FNWKS.Text = "00000000000000000000000000000001";
            }
            if (TB_KEY_VALUE_SNWKS.Text.Length == 0)
            {
                TB_KEY_VALUE_SNWKS.Text = "00000000000000000000000000000001";
            }
            if (TB_KEY_VALUE_NWKSE.Text.Length == 0)
            {
                TB_KEY_VALUE_NWKSE.Text = "00000000000000000000000000000001";
            }
        }

        /// <summary>
        /// Loads the DUT's INI file into the parameter controls, reading the same PROT_PARAMS keys
        /// that save_ini_prot_params writes. For each number, combo index and counter text, the
        /// control's current value is passed as the third argument of readINI. The type of that
        /// argument selects the int, double or string overload.
        /// </summary>
        private void open_ini_prot_params()
        {
            // These are the two possible maximums for NUM_RF_CH_MASK_4: 0xff (255) or 0xffff
            // (65535).
            int c255 = 0xff;
            int c65535 = 0xffff;
            double d = 0;
            int n = 0;
            myini.INI Ini = null;
            
            // This guard checks only the project name. Unlike saving, it still tries to load when
            // the DUT name is "NONE".
            if ((PrjData.PrjName.Equals(@".\")) || (PrjData.PrjName.Equals("NONE")))
            {
                return;
            }
            try
            {
                // The path is built the same way as when saving. If the constructor throws, Ini
                // stays null.
                Ini = new myini.INI(PrjData.DutPath + @"\" + TB_DUT_NAME.Text + @"Param.ini");
            }
            catch (Exception)
            {
            }

            // All reads share one try block. If any step throws, the controls already loaded keep
            // their new values and the later ones keep their old values. When Ini is null, the
            // first readINI throws and no control is changed.
            try
            {
                d = 0;
                n = Ini.readINI("PROT_PARAMS", "ACTIVATION", CB_OTAA_ABP.SelectedIndex);
                // Module1.set_combobx_sel applies the index that was read. Combo boxes are always
                // set through it, never by assigning SelectedIndex directly.
                Module1.set_combobx_sel(CB_OTAA_ABP, n);

                byte eui_yes;
                // The checkbox's current state is passed as 1 or 0, and any non-zero stored value
                // counts as checked. For example, a stored 2 gives eui_yes = 1, so the box is
                // checked.
                eui_yes = (byte)((Ini.readINI("PROT_PARAMS", "CK_EUI_YES", CK_EUI_YES.Checked ? 1 : 0) != 0) ? 1 : 0);
                CK_EUI_YES.Checked = (eui_yes != 0);
                // The string fallbacks here are the same default strings used by
                // set_all_key_values.
                TB_KEY_VALUE_APP.Text      = Ini.readINI("PROT_PARAMS", "KEY_VALUE_APP", "00000000000000000000000000000001");
                TB_KEY_VALUE_NWK.Text      = Ini.readINI("PROT_PARAMS", "KEY_VALUE_NWK", "00000000000000000000000000000001");
                TB_KEY_VALUE_DEV_EUI.Text  = Ini.readINI("PROT_PARAMS", "KEY_VALUE_DEV_EUI", "0000000000000001");
                TB_KEY_VALUE_JOIN_EUI.Text = Ini.readINI("PROT_PARAMS", "KEY_VALUE_JOIN_EUI", "0000000000000001");
                TB_KEY_VALUE_APP_EUI.Text  = Ini.readINI("PROT_PARAMS", "KEY_VALUE_APP_EUI", "0000000000000001");
                TB_KEY_VALUE_APPS.Text     = Ini.readINI("PROT_PARAMS", "KEY_VALUE_APPS", "00000000000000000000000000000001");
                TB_KEY_VALUE_DEV_ADDR.Text = Ini.readINI("PROT_PARAMS", "KEY_VALUE_DEV_ADDR", "00000001");
                TB_KEY_VALUE_NWKS.Text     = Ini.readINI("PROT_PARAMS", "KEY_VALUE_NWKS", "00000000000000000000000000000001");
                TB_KEY_VALUE_FNWKS.Text    = Ini.readINI("PROT_PARAMS", "KEY_VALUE_FNWKS", "00000000000000000000000000000001");
                TB_KEY_VALUE_SNWKS.Text    = Ini.readINI("PROT_PARAMS", "KEY_VALUE_SNWKS", "00000000000000000000000000000001");
                TB_KEY_VALUE_NWKSE.Text    = Ini.readINI("PROT_PARAMS", "KEY_VALUE_NWKSE", "00000000000000000000000000000001");

                n  = Ini.readINI("PROT_PARAMS", "OPERATOR", CB_OPERATOR.SelectedIndex);
                Module1.set_combobx_sel(CB_OPERATOR, n);

                n = Ini.readINI("PROT_PARAMS", "PROT_ADR_ONOFF", CB_PROT_ADR_ONOFF.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_ADR_ONOFF, n);
                n = Ini.readINI("PROT_PARAMS", "PROT_MIC_ERR_DISP", CB_PROT_MIC_ERR_DISP.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_MIC_ERR_DISP, n);
                n = Ini.readINI("PROT_PARAMS", "PROT_MAC_RSP_SLOT", CB_PROT_MAC_RSP_SLOT.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_MAC_RSP_SLOT, n);
                n = Ini.readINI("PROT_PARAMS", "PROT_MAC_RSP_FLD", CB_PROT_MAC_RSP_FLD.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_MAC_RSP_FLD, n);
                n = Ini.readINI("PROT_PARAMS", "PROT_DL_SLOT", CB_PROT_DL_SLOT.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_DL_SLOT, n);

                decimal v, v_max;
                v = NUM_PROT_BEACON_PING_PERI.Value;
                // The number is read as a double and applied through set_decimal_val, because the
                // NumericUpDown controls hold decimals.
                d = Ini.readINI("PROT_PARAMS", "PROT_BEACON_PING_PERI", (double)v);
                set_decimal_val(NUM_PROT_BEACON_PING_PERI, d);
                n = Ini.readINI("PROT_PARAMS", "PROT_BEACON_PING_DR", CB_PROT_BEACON_PING_DR.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_BEACON_PING_DR, n);
                v = NUM_PROT_BEACON_LAT.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_BEACON_LAT", (double)v);
                set_decimal_val(NUM_PROT_BEACON_LAT, d);
                v = NUM_PROT_BEACON_LON.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_BEACON_LON", (double)v);
                set_decimal_val(NUM_PROT_BEACON_LON, d);
                n = Ini.readINI("PROT_PARAMS", "PROT_BEACON_DR", CB_PROT_BEACON_DR.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_BEACON_DR, n);
                v = NUM_PROT_BEACON_FREQ.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_BEACON_FREQ", (double)v);
                set_decimal_val(NUM_PROT_BEACON_FREQ, d);
                v = NUM_PROT_BEACON_TOFFSET.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_BEACON_TOFS", (double)v);
                set_decimal_val(NUM_PROT_BEACON_TOFFSET, d);
                v = NUM_RF_TX_POW.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_TX_POW", (double)v);
                set_decimal_val(NUM_RF_TX_POW, d);
                v = NUM_RF_PATHLOSS.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_PATHLOSS", (double)v);
                set_decimal_val(NUM_RF_PATHLOSS, d);
                v = NUM_RF_SYSCLK_OFFSET.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_SYSCLK_OFFSET", (double)v);
                set_decimal_val(NUM_RF_SYSCLK_OFFSET, d);
                v = NUM_RF_FREQ_OFFSET.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_FREQ_OFFSET", (double)v);
                set_decimal_val(NUM_RF_FREQ_OFFSET, d);
                v = NUM_RF_TIME_OFFSET.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_TIME_OFFSET", (double)v);
                set_decimal_val(NUM_RF_TIME_OFFSET, d);
                n = Ini.readINI("PROT_PARAMS", "CLAA_MODE", CB_CLAA_MODE.SelectedIndex);
                Module1.set_combobx_sel(CB_CLAA_MODE, n);
                n = Ini.readINI("PROT_PARAMS", "CH_GROUP", CB_RF_CHGRP.SelectedIndex);
                Module1.set_combobx_sel(CB_RF_CHGRP, n);
                n = Ini.readINI("PROT_PARAMS", "PROT_NW_TYPE", CB_PROT_NW_TYPE.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_NW_TYPE, n);
                v = NUM_GW_YEAR.Value;
                d = Ini.readINI("PROT_PARAMS", "GW_YEAR", (double)v);
                set_decimal_val(NUM_GW_YEAR, d);
                v = NUM_GW_MONTH.Value;
                d = Ini.readINI("PROT_PARAMS", "GW_MONTH", (double)v);
                set_decimal_val(NUM_GW_MONTH, d);
                v = NUM_GW_DAY.Value;
                d = Ini.readINI("PROT_PARAMS", "GW_DAY", (double)v);
                set_decimal_val(NUM_GW_DAY, d);
                v = NUM_GW_HOUR.Value;
                d = Ini.readINI("PROT_PARAMS", "GW_HOUR", (double)v);
                set_decimal_val(NUM_GW_HOUR, d);
                v = NUM_GW_MIN.Value;
                d = Ini.readINI("PROT_PARAMS", "GW_MIN", (double)v);
                set_decimal_val(NUM_GW_MIN, d);
                v = NUM_GW_SEC.Value;
                d = Ini.readINI("PROT_PARAMS", "GW_SEC", (double)v);
                set_decimal_val(NUM_GW_SEC, d);
                v = NUM_PROT_NET_ID.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_NET_ID", (double)v);
                set_decimal_val(NUM_PROT_NET_ID, d);
                v = NUM_PROT_RX1_DR_OFS.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_RX1_DR_OFS", (double)v);
                set_decimal_val(NUM_PROT_RX1_DR_OFS, d);
                n = Ini.readINI("PROT_PARAMS", "PROT_RX2_DR", CB_PROT_RX2_DR.SelectedIndex);
                Module1.set_combobx_sel(CB_PROT_RX2_DR, n);
                TB_FCNT_VAL.Text = Ini.readINI("PROT_PARAMS", "PROT_UPDATE_CNT", TB_FCNT_VAL.Text);
                TB_AFCNT_VAL.Text = Ini.readINI("PROT_PARAMS", "PROT_UPDATE_AFCNT", TB_AFCNT_VAL.Text);
                v = NUM_PROT_RX_DLY.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_RX_DLY", (double)v);
                set_decimal_val(NUM_PROT_RX_DLY, d);
                v = NUM_LINK_MARGIN.Value;
                d = Ini.readINI("PROT_PARAMS", "LINK_MARGIN", (double)v);
                set_decimal_val(NUM_LINK_MARGIN, d);
                v = NUM_GATEWAY_CNT.Value;
                d = Ini.readINI("PROT_PARAMS", "GATEWAY_CNT", (double)v);
                set_decimal_val(NUM_GATEWAY_CNT, d);
                v = NUM_PROT_MAC_RSP_BAT.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_MAC_RSP_BAT", (double)v);
                set_decimal_val(NUM_PROT_MAC_RSP_BAT, d);
                v = NUM_PROT_MAC_RSP_BAT.Value;
                d = Ini.readINI("PROT_PARAMS", "PROT_MAC_RSP_BAT", (double)v);
                set_decimal_val(NUM_PROT_MAC_RSP_BAT, d);
                v = NUM_RF_CH_MASK_0.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_CH_MASK_0", (double)v);
                set_decimal_val(NUM_RF_CH_MASK_0, d);
                v = NUM_RF_CH_MASK_1.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_CH_MASK_1", (double)v);
                set_decimal_val(NUM_RF_CH_MASK_1, d);
                v = NUM_RF_CH_MASK_2.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_CH_MASK_2", (double)v);
                set_decimal_val(NUM_RF_CH_MASK_2, d);
                v = NUM_RF_CH_MASK_3.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_CH_MASK_3", (double)v);
                set_decimal_val(NUM_RF_CH_MASK_3, d);

                v = NUM_RF_CH_MASK_4.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_CH_MASK_4", (double)v);
                // The label text is checked with a case-sensitive Contains. A region text
                // containing "US" or "AU" gives a maximum of 255; any other region gives 65535.
                if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
                {
                    v_max = (decimal)c255;
                    NUM_RF_CH_MASK_4.Maximum = v_max;
                }
                else
                {
                    v_max = (decimal)c65535;
                    NUM_RF_CH_MASK_4.Maximum = v_max;
                }
                
                // The value is applied only after Maximum has been set, so that the region's limit
                // is already in force when set_decimal_val writes it.
                set_decimal_val(NUM_RF_CH_MASK_4, d);
                
                v = NUM_RF_CH_MASK_5.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_CH_MASK_5", (double)v);
                set_decimal_val(NUM_RF_CH_MASK_5, d);

                v = NUM_CH_VERI_FREQ.Value;
                d = Ini.readINI("PROT_PARAMS", "RF_VARY_FREQ", (double)v);
                set_decimal_val(NUM_CH_VERI_FREQ, d);
                n = Ini.readINI("PROT_PARAMS", "RX2_DR", CB_CFG_RX2_DR.SelectedIndex);
                Module1.set_combobx_sel(CB_CFG_RX2_DR, n);
                // This runs right after CB_CFG_RX2_DR is set, so the link table receives the RX2
                // data rate that was just loaded.
                save_rx2_dr_to_mem_in_linktab();
                n = Ini.readINI("PROT_PARAMS", "UL_DWELL_T", CB_UL_DWELL_T.SelectedIndex);
                Module1.set_combobx_sel(CB_UL_DWELL_T, n);
                n = Ini.readINI("PROT_PARAMS", "DL_DWELL_T", CB_DL_DWELL_T.SelectedIndex);
                Module1.set_combobx_sel(CB_DL_DWELL_T, n);
                // save_variable_freq runs after NUM_CH_VERI_FREQ has been loaded from
                // RF_VARY_FREQ, so it uses the stored frequency.
                save_variable_freq();
                // This comes after CK_EUI_YES is restored, so the enabled state of the EUI boxes
                // matches the loaded checkbox.
                system_set_key_enable_ato_eui();
                
                // Sets the combo's Text to the item at the selected index. If SelectedIndex is -1,
                // the indexer throws. Because this is the last step in the try block, the catch
                // then skips nothing else.
                CB_RF_CHGRP.Text = CB_RF_CHGRP.Items[CB_RF_CHGRP.SelectedIndex].ToString();
            }
            catch (Exception)
            {
            }
            // Dispose runs after the catch, whether or not the reads succeeded. The null check
            // covers the case where the constructor threw.
            if (Ini != null)
            {
                Ini.Dispose();
            }
        }

        /// <summary>
        /// When the DUT type label contains "END", the DEV, APP and JOIN EUI boxes can be edited
        /// only while CK_EUI_YES is checked. For any other DUT type they are always enabled. It
        /// must be called again whenever the checkbox or the DUT type changes.
        /// </summary>
        private void system_set_key_enable_ato_eui()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                TB_KEY_VALUE_DEV_EUI.Enabled     = CK_EUI_YES.Checked;
                TB_KEY_VALUE_APP_EUI.Enabled     = CK_EUI_YES.Checked;
                TB_KEY_VALUE_JOIN_EUI.Enabled    = CK_EUI_YES.Checked;
            }
            else
            {
                TB_KEY_VALUE_DEV_EUI.Enabled     = true ;
                TB_KEY_VALUE_APP_EUI.Enabled     = true ;
                TB_KEY_VALUE_JOIN_EUI.Enabled    = true ;
            }
        }
    }
}
