/*
 * Loads the manufacturing, signal-generator and analyzer test settings from the DUT parameter INI
 * file, reports whether the active mode holds any performance result, lays out the key and
 * identifier panels, and trims the spreading-factor list. open_ini_nst fills the shared nst fields
 * section by section and only then calls set_nst_values_from_mem, so every read finishes before
 * that call. check_perf_result only reads the perf result arrays and the class label, and returns
 * 1 or 0. setup_key_box_pos reads the DUT type, LoRaWAN version, OTAA/ABP and EUI controls to
 * decide which panels show. It stacks those panels row by row, then sizes and positions the OTAA,
 * ABP and key group boxes from the row counts. set_sf_for_nst edits CB_MFG_SF according to
 * rwc.ghas_64ch_opt and whether CB_NST_TRX shows SA.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Drawing;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads the MFG, SG and SA INI sections into the nst fields, then passes them on with
        /// set_nst_values_from_mem. Both early returns skip that call, so nst, and whatever it
        /// feeds, stays as it was.
        /// </summary>
        void open_ini_nst()
        {
            // When INVALID_PRJ_DUT() is true, nothing is read or refreshed.
            if ((INVALID_PRJ_DUT()))
                return;


            ini ini = new ini();
            // Any exception from INIFile ends the load silently: no field changes and no message
            // is shown.
            try { ini.INIFile(DUT_PARAMS_FNAME_STR()); } catch { return; }

            // Each read passes the field's current value as its last argument and writes the
            // result back to the same field.
            nst.gMfg_tx_pow = ini.IniReadValue("MFG", "MFG_TX_POW", nst.gMfg_tx_pow);
            nst.gMfg_freq = ini.IniReadValue("MFG", "MFG_FREQ", nst.gMfg_freq);
            nst.gMfg_ploss = ini.IniReadValue("MFG", "MFG_PLOSS", nst.gMfg_ploss);
            // Int fields go through the double overload and are cast back with (int), which drops
            // the fraction toward zero: 3.7 gives 3 and -1.5 gives -1.
            nst.gMfg_rx_g = (int)ini.IniReadValue("MFG", "INIT_RX_G", (double)nst.gMfg_rx_g);
            nst.gMfg_sig_mode = (int)ini.IniReadValue("MFG", "SIG_MODE", (double)nst.gMfg_sig_mode);
            nst.gMfg_network = (int)ini.IniReadValue("MFG", "NETWORK", (double)nst.gMfg_network);
            nst.gMfg_bw = (int)ini.IniReadValue("MFG", "BW", (double)nst.gMfg_bw);
            nst.gMfg_cr = (int)ini.IniReadValue("MFG", "CR", (double)nst.gMfg_cr);
            nst.gMfg_crc = (int)ini.IniReadValue("MFG", "CRC", (double)nst.gMfg_crc);
            nst.gMfg_tx_pol = (int)ini.IniReadValue("MFG", "TX_POL", (double)nst.gMfg_tx_pol);
            nst.gMfg_rx_pol = (int)ini.IniReadValue("MFG", "RX_POL", (double)nst.gMfg_rx_pol);
            nst.gMfg_tout = ini.IniReadValue("MFG", "TIME_OUT", nst.gMfg_tout);
            nst.gMfg_fsk_fm_dev = (int)ini.IniReadValue("MFG", "FSK_FM_DEV", (double)nst.gMfg_fsk_fm_dev);
            nst.gMfg_fsk_dr = (int)ini.IniReadValue("MFG", "FSK_DR", (double)nst.gMfg_fsk_dr);
            nst.gMfg_fsk_swd_sz = (int)ini.IniReadValue("MFG", "FSK_SWORD_SZ", (double)nst.gMfg_fsk_swd_sz);
            nst.gMfg_pre_sz = (int)ini.IniReadValue("MFG", "PRE_SIZE", (double)nst.gMfg_pre_sz);
            nst.gMfg_tx_intv = ini.IniReadValue("MFG", "TX_INTV", nst.gMfg_tx_intv);
            nst.gMfg_pkt_num = (int)ini.IniReadValue("MFG", "PKT_NUM", (double)nst.gMfg_pkt_num);
            nst.gMfg_pl_sz = (int)ini.IniReadValue("MFG", "PL_SIZE", (double)nst.gMfg_pl_sz);
            // PER_CRI, POW_UCRI, POW_DCRI and TO are read only from MFG; the SG and SA sections
            // have no such keys here.
            nst.gMfg_per_cri = ini.IniReadValue("MFG", "PER_CRI", nst.gMfg_per_cri);
            nst.gMfg_pow_ucri = ini.IniReadValue("MFG", "POW_UCRI", nst.gMfg_pow_ucri);
            nst.gMfg_pow_dcri = ini.IniReadValue("MFG", "POW_DCRI", nst.gMfg_pow_dcri);
            nst.gMfg_to = (int)ini.IniReadValue("MFG", "TO", (double)nst.gMfg_to);
            // FSK_SWORD and PL go to the NST_MFG_* fields rather than gMfg_*. SG reads the same
            // pair into NST_SG_*, and SA reads neither.
            nst.NST_MFG_FSK_SWORD = ini.IniReadValue("MFG", "FSK_SWORD", nst.NST_MFG_FSK_SWORD);
            nst.NST_MFG_PL = ini.IniReadValue("MFG", "PL", nst.NST_MFG_PL);


            // SG reuses the MFG key names, such as MFG_TX_POW, MFG_FREQ and MFG_PLOSS, under its
            // own section, so the same key fills a different field in each section.
            nst.gNst_Sg_tx_pow = ini.IniReadValue("SG", "MFG_TX_POW", nst.gNst_Sg_tx_pow);
            nst.gNst_Sg_freq = ini.IniReadValue("SG", "MFG_FREQ", nst.gNst_Sg_freq);
            nst.gNst_Sg_ploss = ini.IniReadValue("SG", "MFG_PLOSS", nst.gNst_Sg_ploss);
            nst.gNst_Sg_rx_g = (int)ini.IniReadValue("SG", "INIT_RX_G", (double)nst.gNst_Sg_rx_g);
            nst.gNst_Sg_sig_mode = (int)ini.IniReadValue("SG", "SIG_MODE", (double)nst.gNst_Sg_sig_mode);
            nst.gNst_Sg_network = (int)ini.IniReadValue("SG", "NETWORK", (double)nst.gNst_Sg_network);
            nst.gNst_Sg_bw = (int)ini.IniReadValue("SG", "BW", (double)nst.gNst_Sg_bw);
            nst.gNst_Sg_cr = (int)ini.IniReadValue("SG", "CR", (double)nst.gNst_Sg_cr);
            nst.gNst_Sg_crc = (int)ini.IniReadValue("SG", "CRC", (double)nst.gNst_Sg_crc);
            nst.gNst_Sg_tx_pol = (int)ini.IniReadValue("SG", "TX_POL", (double)nst.gNst_Sg_tx_pol);
            nst.gNst_Sg_rx_pol = (int)ini.IniReadValue("SG", "RX_POL", (double)nst.gNst_Sg_rx_pol);
            nst.gNst_Sg_tout = ini.IniReadValue("SG", "TIME_OUT", nst.gNst_Sg_tout);
            nst.gNst_Sg_fsk_fm_dev = (int)ini.IniReadValue("SG", "FSK_FM_DEV", (double)nst.gNst_Sg_fsk_fm_dev);
            nst.gNst_Sg_fsk_dr = (int)ini.IniReadValue("SG", "FSK_DR", (double)nst.gNst_Sg_fsk_dr);
            nst.gNst_Sg_fsk_swd_sz = (int)ini.IniReadValue("SG", "FSK_SWORD_SZ", (double)nst.gNst_Sg_fsk_swd_sz);
            nst.gNst_Sg_pre_sz = (int)ini.IniReadValue("SG", "PRE_SIZE", (double)nst.gNst_Sg_pre_sz);
            nst.gNst_Sg_tx_intv = ini.IniReadValue("SG", "TX_INTV", nst.gNst_Sg_tx_intv);
            // The packet count is stored under PACKETS in SG and SA but under PKT_NUM in MFG, so a
            // hand-edited file needs the right name in each section.
            nst.gNst_Sg_pkt_num = (int)ini.IniReadValue("SG", "PACKETS", (double)nst.gNst_Sg_pkt_num);
            nst.gNst_Sg_pl_sz = (int)ini.IniReadValue("SG", "PL_SIZE", (double)nst.gNst_Sg_pl_sz);
            nst.NST_SG_FSK_SWORD = ini.IniReadValue("SG", "FSK_SWORD", nst.NST_SG_FSK_SWORD);
            nst.NST_SG_PL = ini.IniReadValue("SG", "PL", nst.NST_SG_PL);


            // SA takes the same keys as SG except FSK_SWORD and PL, and ends with PL_SIZE.
            nst.gNst_Sa_tx_pow = ini.IniReadValue("SA", "MFG_TX_POW", nst.gNst_Sa_tx_pow);
            nst.gNst_Sa_freq = ini.IniReadValue("SA", "MFG_FREQ", nst.gNst_Sa_freq);
            nst.gNst_Sa_ploss = ini.IniReadValue("SA", "MFG_PLOSS", nst.gNst_Sa_ploss);
            nst.gNst_Sa_rx_g = (int)ini.IniReadValue("SA", "INIT_RX_G", (double)nst.gNst_Sa_rx_g);
            nst.gNst_Sa_sig_mode = (int)ini.IniReadValue("SA", "SIG_MODE", (double)nst.gNst_Sa_sig_mode);
            nst.gNst_Sa_network = (int)ini.IniReadValue("SA", "NETWORK", (double)nst.gNst_Sa_network);
            nst.gNst_Sa_bw = (int)ini.IniReadValue("SA", "BW", (double)nst.gNst_Sa_bw);
            nst.gNst_Sa_cr = (int)ini.IniReadValue("SA", "CR", (double)nst.gNst_Sa_cr);
            nst.gNst_Sa_crc = (int)ini.IniReadValue("SA", "CRC", (double)nst.gNst_Sa_crc);
            nst.gNst_Sa_tx_pol = (int)ini.IniReadValue("SA", "TX_POL", (double)nst.gNst_Sa_tx_pol);
            nst.gNst_Sa_rx_pol = (int)ini.IniReadValue("SA", "RX_POL", (double)nst.gNst_Sa_rx_pol);
            nst.gNst_Sa_tout = ini.IniReadValue("SA", "TIME_OUT", nst.gNst_Sa_tout);
            nst.gNst_Sa_fsk_fm_dev = (int)ini.IniReadValue("SA", "FSK_FM_DEV", (double)nst.gNst_Sa_fsk_fm_dev);
            nst.gNst_Sa_fsk_dr = (int)ini.IniReadValue("SA", "FSK_DR", (double)nst.gNst_Sa_fsk_dr);
            nst.gNst_Sa_fsk_swd_sz = (int)ini.IniReadValue("SA", "FSK_SWORD_SZ", (double)nst.gNst_Sa_fsk_swd_sz);
            nst.gNst_Sa_pre_sz = (int)ini.IniReadValue("SA", "PRE_SIZE", (double)nst.gNst_Sa_pre_sz);
            nst.gNst_Sa_tx_intv = ini.IniReadValue("SA", "TX_INTV", nst.gNst_Sa_tx_intv);
            nst.gNst_Sa_pkt_num = (int)ini.IniReadValue("SA", "PACKETS", (double)nst.gNst_Sa_pkt_num);
            nst.gNst_Sa_pl_sz = (int)ini.IniReadValue("SA", "PL_SIZE", (double)nst.gNst_Sa_pl_sz);


            // Runs only after all three sections are read, so it sees one complete set of values
            // from this file.
            set_nst_values_from_mem();
        }
        /// <summary>
        /// Returns 1 as soon as one entry of the chosen result array differs from NOT_TESTED. It
        /// returns 0 otherwise, including when mode or the class label matches none of the tested
        /// strings. A null mode throws at the first Contains.
        /// </summary>
        int check_perf_result(string mode)
        {
            int i = 0;
            // END DEVICE is tested before GATEWAY, so a mode text that holds both counts as an end
            // device.
            if (mode.Contains("END DEVICE"))
            {
                // The class label is matched by Contains in the order B, C, A; a label matching
                // none leaves i at 0. Example: Class C with PERF_TEST_RESULT_RXC[0] equal to
                // NOT_TESTED and [1] holding any other value stops the loop at j = 1 and returns
                // 1.
                if (GetText(LB_CFG_CLASS).Contains("Class B"))
                {
                    // Ping results are scanned over NUM_PER_ED_RX1_ITEM entries, the same count
                    // the Class C loop uses.
                    for (int j = 0; j < perf.NUM_PER_ED_RX1_ITEM; j++)
                    {
                        if (perf.PERF_TEST_RESULT_PING[j] != NOT_TESTED)
                        {
                            i = 1;
                            break;
                        }
                    }

                }
                else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                {
                    for (int j = 0; j < perf.NUM_PER_ED_RX1_ITEM; j++)
                    {
                        if (perf.PERF_TEST_RESULT_RXC[j] != NOT_TESTED)
                        {
                            i = 1;
                            break;
                        }
                    }

                }
                else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                {
                    // Class A uses its own array and its own count, NUM_LORA_PERF_TEST.
                    for (int j = 0; j < perf.NUM_LORA_PERF_TEST; j++)
                    {
                        if (perf.PERF_TEST_PF_A[j] != NOT_TESTED)
                        {
                            i = 1;
                            break;
                        }
                    }

                }
            }
            else if (mode.Contains("GATEWAY"))
            {
                // The gateway scan covers a fixed nine entries, so entries past index 8 never
                // affect the result.
                for (int j = 0; j < 9; j++)
                {
                    if (perf.PERF_GW_TEST_RESULT[j] != NOT_TESTED)
                    {
                        i = 1;
                        break;
                    }
                }
            }
            else i = 0;

            return i;
        }
        /// <summary>
        /// Every key text box starts disabled and is enabled again only when its panel is placed in
        /// the branch taken, so no box stays editable from an earlier layout. Panels stack at
        /// KEY_BT_POS_Y + KEY_BT_HEIGHT * row. Separate row counts are kept for the OTAA and ABP
        /// lists, and both are used afterwards to size those panels.
        /// </summary>
        void setup_key_box_pos()
        {
            // The Class B group is hidden on every call; nothing here shows it again.
            GR_PROT_PARM_CLASS_B.Visible = false;

            int y = 0;
            int otaa_y_cnt = 0;
            int abp_y_cnt = 0;
            // The act-condition panel shows for any DUT type containing END. The JNONCE option
            // panel needs both a GATE type and OTAA.
            PN_PROT_PARAM_ED_ACT_COND.Visible = (GetText(LB_CFG_DUT_TYPE).Contains("END")) ? true : false;
            PN_PROT_PARAM_GWT_JNONCE_OPT.Visible = ((GetText(LB_CFG_DUT_TYPE).Contains("GATE")) && (GetText(CB_OTAA_ABP).Contains("OTAA")));
            // This reset runs before any branch, so the NWKSE, FNWKS and SNWKS boxes stay off in
            // every layout that hides their panels.
            TB_KEY_VALUE_APP.Enabled = false;
            TB_KEY_VALUE_NWK.Enabled = false;
            TB_KEY_VALUE_DEV_EUI.Enabled = false;
            TB_KEY_VALUE_APP_EUI.Enabled = false;
            TB_KEY_VALUE_JOIN_EUI.Enabled = false;
            TB_KEY_VALUE_DEV_ADDR.Enabled = false;
            TB_KEY_VALUE_APPS.Enabled = false;
            TB_KEY_VALUE_NWKS.Enabled = false;
            TB_KEY_VALUE_FNWKS.Enabled = false;
            TB_KEY_VALUE_SNWKS.Enabled = false;
            TB_KEY_VALUE_NWKSE.Enabled = false;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                // The version must contain "1.0." with the trailing dot. A text matching neither
                // this nor "1.1" leaves both row counts at 0, so the panels get their base heights
                // of 20 and 15.
                if (GetText(CB_LORAWAN_VER).Contains("1.0."))
                {
                    // 1.0.x shows a single frame counter. The AFCNT choice is hidden, and the FCNT
                    // title and radio move to y = 12, against y = 2 in the 1.1 layout where AFCNT
                    // also shows.
                    LB_FCNT_TITLE.Text = "FCNT";
                    LB_AFCNT_TITLE.Visible = false;
                    RBT_AFCNT_EN.Visible = false;
                    LB_FCNT_TITLE.Location = new System.Drawing.Point(2, 12);
                    RBT_NFCNT_EN.Location = new System.Drawing.Point(44, 12);

                    PN_APP_KEY.Visible = true;
                    PN_APP_EUI.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_NWK_KEY.Visible = false;
                    PN_JOIN_EUI.Visible = false;
                    // GEN_AKEY2 shows only when the relay mode text contains ON and the relay
                    // action panel is visible; the single & evaluates both sides.
                    PN_GEN_AKEY2.Visible = CB_LINK_REALY_MODE.Text.Contains("ON") & PN_RELAY_ACTION_OPT.Visible;
                    PN_APPS_KEY.Visible = true;
                    PN_NWKS_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = false;
                    PN_SNWKS_KEY.Visible = false;
                    PN_NWKSE_KEY.Visible = false;

                    // The checks below read Visible back. In Windows Forms a control reports
                    // Visible as false while a parent is hidden, so with a hidden parent no panel
                    // is placed and the counts stay 0.
                    y = 0;
                    // The OTAA rows here are APP_KEY, DEV_EUI, APP_EUI and, if shown, GEN_AKEY2.
                    // NWK_KEY and JOIN_EUI were just hidden, so their blocks are skipped. Example:
                    // without GEN_AKEY2, y ends at 3 and the OTAA panel becomes 20 + 3 * 20 = 80
                    // high.
                    if (PN_APP_KEY.Visible)
                    {
                        TB_KEY_VALUE_APP.Enabled = true;
                        PN_APP_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_DEV_EUI.Visible)
                    {
                        // EUI boxes are editable only when CK_EUI_YES is checked, but the panel
                        // still takes its row.
                        TB_KEY_VALUE_DEV_EUI.Enabled = (CK_EUI_YES.Checked) ? true : false;
                        PN_DEV_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_APP_EUI.Visible)
                    {
                        TB_KEY_VALUE_APP_EUI.Enabled = (CK_EUI_YES.Checked) ? true : false;
                        PN_APP_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_NWK_KEY.Visible)
                    {
                        TB_KEY_VALUE_NWK.Enabled = true;
                        PN_NWK_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_JOIN_EUI.Visible)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = true;
                        PN_JOIN_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    // GEN_AKEY2 takes a row but has no text box to enable.
                    if (PN_GEN_AKEY2.Visible)
                    {
                        PN_GEN_AKEY2.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }

                    // The OTAA count is saved and y reset, so the ABP list starts again at row 0
                    // of its own panel.
                    otaa_y_cnt = y;
                    y = 0;
                    // PN_DEV_ADDR visibility is not set in this branch, so it keeps its previous
                    // state. With it visible, the ABP rows are DEV_ADDR, APPS and NWKS: 3 rows,
                    // height 15 + 60 = 75.
                    if (PN_DEV_ADDR.Visible)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = true;
                        PN_DEV_ADDR.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_APPS_KEY.Visible)
                    {
                        TB_KEY_VALUE_APPS.Enabled = true;
                        PN_APPS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_NWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_NWKS.Enabled = true;
                        PN_NWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    // FNWKS and SNWKS were hidden above, so these blocks are skipped; NWKSE has no
                    // block in this list.
                    if (PN_FNWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = true;
                        PN_FNWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_SNWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = true;
                        PN_SNWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    abp_y_cnt = y;


                }
                else if (GetText(CB_LORAWAN_VER).Contains("1.1"))
                {
                    // 1.1 shows the AFCNT choice beside the counter now titled NFCNT, with the
                    // title and radio at y = 2.
                    LB_AFCNT_TITLE.Visible = true;
                    RBT_AFCNT_EN.Visible = true;
                    LB_FCNT_TITLE.Location = new System.Drawing.Point(2, 2);
                    RBT_NFCNT_EN.Location = new System.Drawing.Point(44, 2);
                    LB_FCNT_TITLE.Text = "NFCNT";
                    // 1.1 swaps APP_EUI for JOIN_EUI and NWKS for FNWKS, SNWKS and NWKSE, and sets
                    // DEV_ADDR visible itself.
                    PN_APP_EUI.Visible = false;
                    PN_NWK_KEY.Visible = true;
                    PN_JOIN_EUI.Visible = true;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = true;
                    PN_SNWKS_KEY.Visible = true;
                    PN_NWKSE_KEY.Visible = true;
                    PN_NWKS_KEY.Visible = false;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;

                    y = 0;
                    // The OTAA order starts with NWK_KEY, then APP_KEY, DEV_EUI and JOIN_EUI: 4
                    // rows, height 100.
                    if (PN_NWK_KEY.Visible)
                    {
                        TB_KEY_VALUE_NWK.Enabled = true;
                        PN_NWK_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_APP_KEY.Visible)
                    {
                        TB_KEY_VALUE_APP.Enabled = true;
                        PN_APP_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }

                    // DEV_EUI and JOIN_EUI stay read-only unless CK_EUI_YES is checked.
                    if (PN_DEV_EUI.Visible)
                    {
                        TB_KEY_VALUE_DEV_EUI.Enabled = (CK_EUI_YES.Checked) ? true : false;
                        PN_DEV_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_JOIN_EUI.Visible)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = (CK_EUI_YES.Checked) ? true : false;
                        PN_JOIN_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }

                    otaa_y_cnt = y;
                    y = 0;
                    // The ABP rows are DEV_ADDR, FNWKS, SNWKS, NWKSE and APPS: 5 rows, height 15 +
                    // 5 * 20 = 115.
                    if (PN_DEV_ADDR.Visible)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = true;
                        PN_DEV_ADDR.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_FNWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = true;
                        PN_FNWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_SNWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = true;
                        PN_SNWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_NWKSE_KEY.Visible)
                    {
                        TB_KEY_VALUE_NWKSE.Enabled = true;
                        PN_NWKSE_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_APPS_KEY.Visible)
                    {
                        TB_KEY_VALUE_APPS.Enabled = true;
                        PN_APPS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }

                    abp_y_cnt = y;
                }

                // Heights follow the row counts on a base of 20 or 15. The 20-pixel step per row
                // is a literal here, separate from the KEY_BT_HEIGHT used to place rows.
                PN_OTAA.Size = new Size(PN_OTAA.Size.Width, 20 + (otaa_y_cnt * 20));
                PN_ABP.Size = new Size(PN_ABP.Size.Width, 15 + (abp_y_cnt * 20));
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                // A gateway always uses the single FCNT layout, whatever the version.
                LB_AFCNT_TITLE.Visible = false;
                RBT_AFCNT_EN.Visible = false;
                LB_FCNT_TITLE.Location = new System.Drawing.Point(2, 12);
                RBT_NFCNT_EN.Location = new System.Drawing.Point(44, 12);
                LB_FCNT_TITLE.Text = "FCNT";

                if (GetText(CB_LORAWAN_VER).Contains("1.0."))
                {
                    // Gateway 1.0.x shows the same OTAA set as the end device, but sets DEV_ADDR
                    // visible itself and has no GEN_AKEY2 row.
                    PN_APP_EUI.Visible = true;
                    PN_NWK_KEY.Visible = false;
                    PN_JOIN_EUI.Visible = false;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = false;
                    PN_SNWKS_KEY.Visible = false;
                    PN_NWKSE_KEY.Visible = false;
                    PN_NWKS_KEY.Visible = true;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;

                    y = 0;
                    if (PN_APP_KEY.Visible)
                    {
                        TB_KEY_VALUE_APP.Enabled = true;
                        PN_APP_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_DEV_EUI.Visible)
                    {
                        // Unlike in the end-device branches, gateway EUI boxes are enabled whether
                        // or not CK_EUI_YES is checked.
                        TB_KEY_VALUE_DEV_EUI.Enabled = true;
                        PN_DEV_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_APP_EUI.Visible)
                    {
                        TB_KEY_VALUE_APP_EUI.Enabled = true;
                        PN_APP_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_NWK_KEY.Visible)
                    {
                        TB_KEY_VALUE_NWK.Enabled = true;
                        PN_NWK_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_JOIN_EUI.Visible)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = true;
                        PN_JOIN_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }

                    otaa_y_cnt = y;
                    y = 0;
                    // The ABP rows are DEV_ADDR, NWKS and APPS, since FNWKS and SNWKS are hidden:
                    // 3 rows, height 75.
                    if (PN_DEV_ADDR.Visible)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = true;
                        PN_DEV_ADDR.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_NWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_NWKS.Enabled = true;
                        PN_NWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_FNWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = true;
                        PN_FNWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_SNWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = true;
                        PN_SNWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_APPS_KEY.Visible)
                    {
                        TB_KEY_VALUE_APPS.Enabled = true;
                        PN_APPS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    abp_y_cnt = y;
                }
                else if (GetText(CB_LORAWAN_VER).Contains("1.1"))
                {
                    // These four lines set the same values as the start of the gateway branch.
                    LB_AFCNT_TITLE.Visible = false;
                    RBT_AFCNT_EN.Visible = false;
                    LB_FCNT_TITLE.Location = new System.Drawing.Point(2, 12);
                    RBT_NFCNT_EN.Location = new System.Drawing.Point(44, 12);

                    PN_APP_EUI.Visible = false;
                    PN_NWK_KEY.Visible = true;
                    PN_JOIN_EUI.Visible = true;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = true;
                    PN_SNWKS_KEY.Visible = true;
                    PN_NWKSE_KEY.Visible = true;
                    PN_NWKS_KEY.Visible = false;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;

                    y = 0;
                    // Same OTAA and ABP lists as the end-device 1.1 layout, with 4 and 5 rows and
                    // heights 100 and 115. The EUI boxes here do not depend on CK_EUI_YES.
                    if (PN_NWK_KEY.Visible)
                    {
                        TB_KEY_VALUE_NWK.Enabled = true;
                        PN_NWK_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_APP_KEY.Visible)
                    {
                        TB_KEY_VALUE_APP.Enabled = true;
                        PN_APP_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_DEV_EUI.Visible)
                    {
                        TB_KEY_VALUE_DEV_EUI.Enabled = true;
                        PN_DEV_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }

                    if (PN_JOIN_EUI.Visible)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = true;
                        PN_JOIN_EUI.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }

                    otaa_y_cnt = y;
                    y = 0;
                    if (PN_DEV_ADDR.Visible)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = true;
                        PN_DEV_ADDR.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_FNWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = true;
                        PN_FNWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_SNWKS_KEY.Visible)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = true;
                        PN_SNWKS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_NWKSE_KEY.Visible)
                    {
                        TB_KEY_VALUE_NWKSE.Enabled = true;
                        PN_NWKSE_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    if (PN_APPS_KEY.Visible)
                    {
                        TB_KEY_VALUE_APPS.Enabled = true;
                        PN_APPS_KEY.Location = new Point(0, KEY_BT_POS_Y + (KEY_BT_HEIGHT * y));
                        y++;
                    }
                    abp_y_cnt = y;
                }
                PN_OTAA.Size = new Size(PN_OTAA.Size.Width, 20 + (otaa_y_cnt * 20));
                PN_ABP.Size = new Size(PN_ABP.Size.Width, 15 + (abp_y_cnt * 20));
            }
            else
            {
                // Any other DUT type only hides PN_AFCNT. Panel visibility, row placement and the
                // OTAA/ABP sizes keep their earlier values, and every key box stays disabled from
                // the reset above.
                PN_AFCNT.Visible = false;
                LB_FCNT_TITLE.Text = "FCNT";
            }

            // The US channel group is editable unless the DUT type contains NON-SIGNAL.
            GRB_US_CHGRP_CONFIG.Enabled = !GetText(LB_CFG_DUT_TYPE).Contains("NON-SIGNAL");

            // The OTAA and ABP panels are shown on every path, including the branch for other DUT
            // types.
            PN_OTAA.Visible = true;
            PN_ABP.Visible = true;
            // OTAA sits 3 pixels below the act-condition panel if it shows, else below the JNONCE
            // panel. Otherwise it goes to the act-condition panel's top and takes its place. These
            // reads depend on the Visible values written near the top. Example: an act-condition
            // panel at Y = 20 with height 40 puts OTAA at Y = 63.
            if (PN_PROT_PARAM_ED_ACT_COND.Visible)
            {
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y + PN_PROT_PARAM_ED_ACT_COND.Size.Height + 3);
            }
            else if (PN_PROT_PARAM_GWT_JNONCE_OPT.Visible)
            {
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_GWT_JNONCE_OPT.Location.Y + PN_PROT_PARAM_GWT_JNONCE_OPT.Size.Height + 3);
            }
            else
            {
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y);
            }
            // ABP follows OTAA with no gap and uses the height set above, so sizing must come
            // before this line. Continuing the example: an OTAA height of 80 puts ABP at 143.
            PN_ABP.Location = new Point(PN_ABP.Location.X, PN_OTAA.Location.Y + PN_OTAA.Size.Height);

            // The group height runs to the ABP bottom plus 3: an ABP of height 75 at Y = 143 gives
            // 221.
            GR_CONFIG_KEYS.Size = new Size(GR_CONFIG_KEYS.Size.Width, PN_ABP.Location.Y + PN_ABP.Size.Height + 3);
        }
        /// <summary>
        /// Keeps the spreading-factor list in one of two shapes: SF5 to SF12 when rwc.ghas_64ch_opt
        /// is set, otherwise without SF5 and SF6.
        /// </summary>
        void set_sf_for_nst()

        {
            if (rwc.ghas_64ch_opt)
            {
                // The list is rebuilt only when SF5 is missing. Once built, it is left as is, and
                // later calls neither add nor remove ANY, even if CB_NST_TRX changes.
                if (CB_MFG_SF.Items.IndexOf("SF5") < 0)
                {
                    CB_MFG_SF.Items.Clear();
                    // i from 0 to 7 gives SF5 up to SF12.
                    for (int i = 0; i < 8; i++) CB_MFG_SF.Items.Add("SF" + (5 + i).ToString());
                    // ANY is offered only when the CB_NST_TRX text contains SA.
                    if (CB_NST_TRX.Text.Contains("SA"))
                        CB_MFG_SF.Items.Add("ANY");
                }
            }
            else
            {
                // Without the option, only SF5 and SF6 are taken out; the other entries, ANY
                // included, stay. The presence of SF5 stands for both, so a list with SF6 but no
                // SF5 keeps SF6.
                if (CB_MFG_SF.Items.IndexOf("SF5") >= 0)
                {
                    CB_MFG_SF.Items.Remove("SF5");
                    CB_MFG_SF.Items.Remove("SF6");
                }
            }
        }
    }
}
