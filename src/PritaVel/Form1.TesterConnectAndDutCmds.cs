/*
 * Drives the connection and setup of an RWC502x test set, and routes control commands to a device
 * under test attached by serial port. system_con_rwc_idn opens the serial or LAN link and reads
 * the identity, serial number and firmware version. When the model and firmware family match, it
 * sets up images, power ranges, RX gain, licences, clock, decimal separator and fault injection in
 * a fixed order. send_dut_ctrl_cmd_if_need asks the instrument which certification action it wants
 * and passes the matching name to send_seiral_dut_cmd. That method looks the name up in the
 * dut_ctrl_cmdr command grid, writes the text to the DUT port and stores the reply in
 * RTB_RSP_FROM_DUT and SharedData. The remaining handlers show, hide and drag pop-up panels, and
 * share myPanelMouseDownLocation as the grab point between MouseDown and MouseMove.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets the sensitivity power-step spinner to whole steps for the RWC5020A and to half
        /// steps for every other model. It reads the model from the LB_DORRIBEX5020x label, so it must
        /// run after that label is filled (system_con_rwc_idn calls set_lb_equip first).
        /// </summary>
        private void update_perf_sens_resol()
        {
            string lb_equip;

            lb_equip = GetText(LB_DORRIBEX5020x);
            if (lb_equip.Contains("RWC5020A")) //indoor
            {
                rwc.MIN_POW_STEP_VAL = 1;
                rwc.gPerfPowStepResol = 1;

                // NumericUpDown throws when Value is set below Minimum and raises Value itself
                // when Minimum goes above it. Clamping first keeps the stored step valid: 0.5 left
                // over from another model becomes 1 before Minimum becomes 1.
                NUM_PERF_SENS_POW_STEP.Value = NUM_PERF_SENS_POW_STEP.Value < rwc.MIN_POW_STEP_VAL ? rwc.MIN_POW_STEP_VAL : NUM_PERF_SENS_POW_STEP.Value;

                NUM_PERF_SENS_POW_STEP.Minimum = rwc.MIN_POW_STEP_VAL;
                NUM_PERF_SENS_POW_STEP.DecimalPlaces = 0;
                NUM_PERF_SENS_POW_STEP.Increment = 1;
            }
            else //outdoor
            {
                rwc.MIN_POW_STEP_VAL = 0.5M;
                rwc.gPerfPowStepResol = 2;

                // Here Minimum is lowered first, so the clamp after it can never put Value below
                // Minimum. A step of 3 stays 3; only values under 0.5 are lifted.
                NUM_PERF_SENS_POW_STEP.Minimum = rwc.MIN_POW_STEP_VAL;
                NUM_PERF_SENS_POW_STEP.Value = NUM_PERF_SENS_POW_STEP.Value < rwc.MIN_POW_STEP_VAL ? rwc.MIN_POW_STEP_VAL : NUM_PERF_SENS_POW_STEP.Value;
                NUM_PERF_SENS_POW_STEP.DecimalPlaces = 1;
                // With one decimal place and a 0.5 increment, the spinner walks 0.5, 1.0, 1.5 and
                // so on.
                NUM_PERF_SENS_POW_STEP.Increment = 0.5M;
            }
        }

        /// <summary>
        /// Pushes the six NUM_GW_* date and time fields to the instrument, one command each, from
        /// year down to second. Every reply is read but discarded.
        /// </summary>
        private void system_sync_pc_time_to_equip()
        {
            string readback;

            readback = rmt.query_remote_cmd("CONF:PROTOCOL:YEAR " + NUM_GW_YEAR.Value.ToString());
            readback = rmt.query_remote_cmd("CONF:PROTOCOL:MONTH " + NUM_GW_MONTH.Value.ToString());
            readback = rmt.query_remote_cmd("CONF:PROTOCOL:DAY " + NUM_GW_DAY.Value.ToString());

            readback = rmt.query_remote_cmd("CONF:PROTOCOL:HOUR " + NUM_GW_HOUR.Value.ToString());
            readback = rmt.query_remote_cmd("CONF:PROTOCOL:MINUTE " + NUM_GW_MIN.Value.ToString());
            readback = rmt.query_remote_cmd("CONF:PROTOCOL:SECOND " + NUM_GW_SEC.Value.ToString());
        }

        /// <summary>
        /// Sends the date as one SYS_TIME command, then the separate protocol date and time fields.
        /// Nothing is sent unless gRWC5020_IsConnected is 1, so callers must set that flag first.
        /// </summary>
        private void set_sys_time_to_equip()
        {
            String sSysTime;

            get_cur_time_info(0);

            // Builds a zero-padded yyyyMMdd string: year 5, month 3, day 9 gives "00050309". The
            // int casts drop any fraction held by the spinners.
            sSysTime = ((int)NUM_GW_YEAR.Value).ToString("D4") + ((int)NUM_GW_MONTH.Value).ToString("D2") + ((int)NUM_GW_DAY.Value).ToString("D2");

            if (rwc.gRWC5020_IsConnected == 1)
            {
                rmt.query_remote_cmd("CONF:INFO:SYS_TIME " + sSysTime);
                system_sync_pc_time_to_equip();
            }
        }

        /// <summary>
        /// Shows in the channel-mask group title whether the 64-channel option is present. Gateways
        /// always get the plain title. The mask is saved and the channel list rebuilt only when the
        /// option is present.
        /// </summary>
        private void show_64ch_available()
        {
            if (rwc.ghas_64ch_opt)
            {
                save_ul_ch_mask_and_listup_ch_after_mask_changed();

                if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    GRB_US_CHGRP_CONFIG.Text = "CHANNEL MASK";
                }
                else
                {
                    GRB_US_CHGRP_CONFIG.Text = "CHANNEL MASK(64ch:available)";
                }
            }
            else
            {
                if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    GRB_US_CHGRP_CONFIG.Text = "CHANNEL MASK";
                }
                else
                {
                    GRB_US_CHGRP_CONFIG.Text = "CHANNEL MASK(64ch:not available)";
                }
            }

        }

        /// <summary>
        /// Returns 0 when the manufacturing frequency is covered by a band licence. It returns 1
        /// when the frequency is below 600 without the 400 licence, and 2 when it is above 600
        /// without the 900 licence. Exactly 600 triggers neither test. Any nonzero result turns the
        /// field red.
        /// </summary>
        private int ck_band_freq_lic()
        {
            int ret = 0;

            // The decimal is turned into text and parsed back in the same culture, so the
            // separators match. For example, 433 with LIC_BAND_400 false gives 1.
            if ((rwc.Lora_lic_val[rwc.LIC_BAND_400] == false) && (double.Parse((string)NUM_MFG_FREQ.Value.ToString()) < 600))
            {
                ret = 1;
            }

            // Example: 915 with LIC_BAND_900 false gives 2.
            if ((rwc.Lora_lic_val[rwc.LIC_BAND_900] == false) && (double.Parse((string)NUM_MFG_FREQ.Value.ToString()) > 600))
            {
                ret = 2;
            }

            NUM_MFG_FREQ.ForeColor = (ret == 0) ? Color.Black : Color.Red;

            // The channel-plan licence sets both the 64-channel flag and SF56 for performance
            // tests. The refresh calls that follow depend on these two values being set first.
            rwc.ghas_64ch_opt = rwc.Lora_lic_val[rwc.LIC_CH_PLAN];
            perf.SF56_enabled = rwc.ghas_64ch_opt;
            show_64ch_available();
            set_ch_mask_max();

            set_sf_for_nst();

            return ret;
        }

        /// <summary>
        /// Always returns the instrument to a dot decimal separator, whatever gSepChar holds.
        /// </summary>
        private void reset_deci_symbol()
        {
            rmt.query_remote_cmd("CONF:SYSTEM:DEC_SEPARATOR DOT");
        }

        /// <summary>
        /// Maps the PC separator in gSepChar to the instrument keyword. Any other character sends
        /// nothing and leaves the instrument setting as it was.
        /// </summary>
        private void set_deci_symbol()
        {
            if (gSepChar == ".")
            {
                rmt.query_remote_cmd("CONF:SYSTEM:DEC_SEPARATOR DOT");
            }
            else if (gSepChar == ",")
            {
                rmt.query_remote_cmd("CONF:SYSTEM:DEC_SEPARATOR COMMA");
            }
            else if (gSepChar == "\'")
            {
                rmt.query_remote_cmd("CONF:SYSTEM:DEC_SEPARATOR QUOT");
            }
        }

        /// <summary>
        /// Connects to and configures the instrument. The RS232 path needs a selected port and
        /// falls back to the unconnected state if the port does not open. The LAN path sets the IP
        /// address and stops if the socket cannot open. After that, the identity reply decides
        /// whether the model is accepted and whether the firmware family matches the application.
        /// </summary>
        private void system_con_rwc_idn()
        {
            string readback = "";
            string sn = "";
            string fw_ver;
            int ver_match = 0;

            if (CK_CTRL_DORRIBEX_VIA_RS232.Checked)
            {
                // No port name is selected, so it returns without touching the connection state.
                if (CB_DORRIBEX_COMP.Text.Length == 0)
                {
                    return;
                }

                open_rs232(rwc.RS232_RWC5020, serialPort_dorribex, BT_OPENN_DORRIBEX_COMP, CB_DORRIBEX_COMP, CB_DORRIBEX_COMP_BAUD);
                // The connected flag is 1 only while serial control is still selected and the port
                // actually opened.
                rwc.gRWC5020_IsConnected = CK_CTRL_DORRIBEX_VIA_RS232.Checked && serialPort_dorribex.IsOpen ? 1 : 0;
                myDebug_msg(rwc.gRWC5020_IsConnected + "\t" + serialPort_dorribex.IsOpen + "\t" + rmt.serialPort.IsOpen);

                set_ctrl_rwc_comp_panel_enable();

                if (serialPort_dorribex.IsOpen == false)
                {
                    system_setup_dorribex5020_stat_uncon();
                    return;
                }
            }
            else
            {
                system_set_ip();
                if (system_open_dotnet_winsock() == false)
                {
                    return;
                }
            }

            try
            {
                // Reset before the query, so an exception from query_idn leaves an empty string.
                // That empty string lacks "RWC502" and so falls into the not-connected branch
                // below.
                readback = "";
                readback = rmt.query_idn(rmt.lora_read_idn);

                // Only these four model tags are accepted. Any other reply is shown to the user,
                // the 64-channel and SF56 flags are cleared, and the connect attempt ends.
                if (!readback.Contains("5020A") && !readback.Contains("5020B") && !readback.Contains("5020M") && !readback.Contains("5021P"))
                {
                    MessageBox.Show(rwc.MSG_CANNOT_CONNECT_RWC502x + "\n" + readback);
                    system_setup_dorribex5020_stat_uncon();
                    rwc.ghas_64ch_opt = false;
                    perf.SF56_enabled = false;
                    sel_perf_test_item_display_in_perftab(0);
                    return;
                }
                readback = readback.Replace("\n", "");
            }
            catch (Exception)
            {
                // Ignore
            }
            // The serial number and firmware version are read even when the identity query threw.
            sn = rmt.query_idn(rmt.lora_read_serial);

            fw_ver = rmt.query_idn("READ:SYSTEM:SW_VERSION?");
            LB_FACE_VERSION_FW.Text = "FW Version : " + fw_ver;

            myDebug_msg(readback);
            myDebug_msg(sn);
            myDebug_msg(fw_ver);

            // The family number is formatted with two decimals in the current culture, and its
            // separator is swapped for a dot to match the identity reply. For example, 1.2 in a
            // comma locale gives "1,20" and then "1.20". ver_match is 1 only if the reply contains
            // that text.
            ver_match = (readback.Contains(rwc.AppVerFamily.ToString("F2").Replace(gSepChar, "."))) ? 1 : 0;
            myDebug_msg(ver_match.ToString());

            set_lb_equip(readback);

            if (!readback.Contains("RWC502"))
            {
                system_setup_dorribex5020_stat_uncon();
                system_get_license_info_woEquip();

                // The error box appears only once the form is flagged as running, so a failed
                // connect attempt before that stays silent.
                if (rwc.Form_running_flag == 1)
                {
                    if (CK_CTRL_DORRIBEX_VIA_LAN.Checked)
                    {
                        MessageBox.Show("\n\t" + rwc.MSG_CANNOT_CONNECT_RWC502x + "\n\n\t\t[Check Point!!]\n\t1) Disable WIFI\n\t2) Disable Virual Machine Network");
                    }
                    else
                    {
                        MessageBox.Show("\n\t" + rwc.MSG_CANNOT_CONNECT_RWC502x + "\n\n\t\t[Check Point!!]\n\tCheck the USB cable connection");
                    }
                }
            }
            else
            {
                if (ver_match == 1)
                {
                    if (readback.Contains("RWC502"))
                    {
                        string CONT_RX_GAIN;

                        system_setup_dorribex5020_stat_con();

                        if (readback.Contains("RWC5020A"))
                        {
                            change_pn_img_to(PN_FACE_IMG_INSIDE, img_5020b_face);
                            system_change_pb_img_to(PB_EQUIP_ICO, img_5020b_icon);

                            set_equip_pow_range(readback);
                            set_perf_pow_test_text();
                            update_perf_sens_resol();

                            // The gain list is rebuilt before the reported gain is mapped to an
                            // index, so this call must stay ahead of the SelectedIndex assignment.
                            // For the 5020A, HIGH maps to 0, MEDIUM to 1 and anything else to 2.
                            update_rx_gain_list();
                            CONT_RX_GAIN = rmt.query_remote_cmd("READ:RF:RX_GAIN?");
                            CB_NST_INIT_RX_G.SelectedIndex = CONT_RX_GAIN.Contains("HIGH") ? 0 : (CONT_RX_GAIN.Contains("MEDIUM") ? 1 : 2);
                        }
                        else if (readback.Contains("RWC5020B") || readback.Contains("RWC5020M"))
                        {
                            if (readback.Contains("RWC5020B"))
                            {
                                change_pn_img_to(PN_FACE_IMG_INSIDE, img_5020b_face);
                                system_change_pb_img_to(PB_EQUIP_ICO, img_5020b_icon);
                            }
                            else if (readback.Contains("RWC5020M"))
                            {
                                change_pn_img_to(PN_FACE_IMG_INSIDE, img_5020m_face);
                                system_change_pb_img_to(PB_EQUIP_ICO, img_5020m_icon);
                            }

                            set_equip_pow_range(readback);
                            set_perf_pow_test_text();
                            update_perf_sens_resol();

                            update_rx_gain_list();
                            CONT_RX_GAIN = rmt.query_remote_cmd("READ:RF:RX_GAIN?");
                            // The 5020B and 5020M add a fourth entry: LOWER maps to 3, and any
                            // unmatched reply maps to 2.
                            CB_NST_INIT_RX_G.SelectedIndex = CONT_RX_GAIN.Contains("HIGH") ? 0 :
                                                            (CONT_RX_GAIN.Contains("MEDIUM") ? 1 :
                                                            (CONT_RX_GAIN.Contains("LOWER") ? 3 : 2));
                        }
                        else if (readback.Contains("RWC5021P"))
                        {
                            change_pn_img_to(PN_FACE_IMG_INSIDE, img_5021p_face);
                            system_change_pb_img_to(PB_EQUIP_ICO, img_5021p_icon);

                            set_equip_pow_range(readback);
                            update_perf_sens_resol();

                            update_rx_gain_list();
                            // The 5021P is not asked for its gain; the first list entry is
                            // selected instead.
                            CB_NST_INIT_RX_G.SelectedIndex = 0;
                            set_perf_pow_test_text();
                        }

                        // The label reads "<port or IP>-<model label>,VER:<fw>,SN:<serial>". Line
                        // feeds are stripped afterwards because the replies can carry them.
                        LB_SERIAL.Text = (CK_CTRL_DORRIBEX_VIA_RS232.Checked) ? CB_DORRIBEX_COMP.Text + "-" + LB_DORRIBEX5020x.Text + ",VER:" + fw_ver + ",SN:" + sn : rwc.gIpAddr + "-" + LB_DORRIBEX5020x.Text + ",VER:" + fw_ver + ",SN:" + sn;
                        LB_SERIAL.Text = LB_SERIAL.Text.Replace("\n", "");
                        myDebug_msg(rwc.gIpAddr + "-" + LB_DORRIBEX5020x.Text + ",VER:" + fw_ver + ",SN:" + sn);
                        myDebug_msg(LB_SERIAL.Text);

                        // A non-numeric reply, or one outside the spinner's range, throws. In that
                        // case the nst default is written to both spinners instead.
                        CONT_RX_GAIN = rmt.query_remote_cmd("READ:RF:RX_GAIN_WARNING_TO?");
                        try
                        {
                            decimal.Parse(CONT_RX_GAIN);
                            NUM_NST_RX_GAIN_WARN_TO.Value = decimal.Parse(CONT_RX_GAIN);
                            NUM_RX_GAIN_WARN_TO.Value = NUM_NST_RX_GAIN_WARN_TO.Value;
                        }
                        catch (Exception)
                        {
                            NUM_NST_RX_GAIN_WARN_TO.Value = (decimal)nst.gMfg_rx_gain_warn_to;
                            NUM_RX_GAIN_WARN_TO.Value = NUM_NST_RX_GAIN_WARN_TO.Value;
                        }

                        check_is_rwc2020_connedted();
                        invisable_items_ato_rwc();
                        // Must be set before set_sys_time_to_equip, which sends the clock only
                        // while this flag is 1.
                        rwc.gRWC5020_IsConnected = 1;
                        set_bt_run_mac_script_en();

                        get_license_info_wEquip();

                        set_sys_time_to_equip();

                        ck_band_freq_lic();
                        LB_EQUIP_SN.Text = sn;

                        // The remote-lock command goes only to the 5020A and 5020B, tested through
                        // the model text placed in LB_SERIAL.
                        if (LB_SERIAL.Text.Contains("RWC5020B") || LB_SERIAL.Text.Contains("RWC5020A"))
                        {
                            rmt.query_remote_cmd(rmt.lora_conf_remote_lock);
                        }

                        disp_rx_agc_stat();

                        readback = rmt.query_remote_cmd("READ:SYSTEM:REF_CLK?");
                        // IndexOf gives -1 when the reply is not in the list, which leaves the
                        // combo box with no selection.
                        CB_SYS_REF_CLK_SEL.SelectedIndex = CB_SYS_REF_CLK_SEL.Items.IndexOf(readback.Replace("\n", ""));

                        set_deci_symbol();

                        // Stops any running link once configuration is done.
                        rmt.query_remote_cmd(rmt.lora_exec_link_stop);
                        sel_perf_test_item_display_in_perftab(0);
                    }
                    else
                    {
                        system_setup_dorribex5020_stat_uncon();
                        system_get_license_info_woEquip();
                    }

                    set_rx_polarity_list(readback);
                }
                else
                {
                    system_setup_dorribex5020_stat_uncon();
                    // On a firmware mismatch the instrument is marked unconnected and the message
                    // shows the expected family with an "x" appended.
                    MessageBox.Show("RWC502x's FW version is NOT matched to APP" + "\n\n\tApplication version is" + rwc.gSw_version.ToString() +
                        "\n\tFW version should be " + rwc.AppVerFamily.ToString() + "x",
                        "Information",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    LB_SERIAL.Text = rwc.gIpAddr + "-Not Matched RWC502x";

                }

                // These steps run for every accepted model, whether or not the firmware matched.
                send_malfunction_cmd_no_ans();

                rwc.gOpeningDutDataflag = 0;
                rwc.gForbid_region_idx = 0;

                invalidate_perf_graphs();
                update_ch_list_ato_region_in_cfg_win();
            }
        }

        /// <summary>
        /// Fault injection counts as on whenever BT_CFG_MALF is not white. When on, the MIC, MHDR
        /// and FHDR errors are switched one by one, and XOR masks are sent only for the header
        /// errors that are enabled. When off, a single OFF command is sent.
        /// </summary>
        private void send_malfunction_cmd()
        {
            if (BT_CFG_MALF.BackColor != Color.White) //on
            {
                rmt.query_remote_cmd("CONF:LINK:MALFUNCTION ON");
                rmt.query_remote_cmd("CONF:LINK:MIC_ERROR " + (CK_MALF_MIC_ERR.Checked ? "ON" : "OFF"));

                rmt.query_remote_cmd("CONF:LINK:MHDR_ERROR " + (CK_MALF_MHDR.Checked ? "ON" : "OFF"));
                if (CK_MALF_MHDR.Checked)
                {
                    // The text box content is sent as typed after a 0x prefix; this method does
                    // not check that it is hex.
                    rmt.query_remote_cmd("CONF:LINK:XOR_MHDR 0x" + TB_MALF_MHDR.Text);
                }

                rmt.query_remote_cmd("CONF:LINK:FHDR_ERROR " + (CK_MALF_FHDR.Checked ? "ON" : "OFF"));
                if (CK_MALF_FHDR.Checked)
                {
                    rmt.query_remote_cmd("CONF:LINK:XOR_FHDR 0x" + TB_MALF_FHDR.Text);
                }

                send_malfunction_cmd_no_ans();
            }
            else //off
            {
                rmt.query_remote_cmd("CONF:LINK:MALFUNCTION OFF");

            }
        }

        /// <summary>
        /// Searches the first NUM_LORA_DUT_REF_CMD names for an exact, case-sensitive match and
        /// returns -1 when there is none. The returned position is used as a row in the command
        /// grid, so the name table and the grid rows must stay in the same order.
        /// </summary>
        int get_dut_cmd_idx(string ref_cmd)
        {
            int i;

            for (i = 0; i < dut_ctrl_cmdr.NUM_LORA_DUT_REF_CMD; i++)
            {
                if (dut_ctrl_cmdr.lora_dut_ref_cmd[i].Equals(ref_cmd))
                {
                    return i;
                }
            }

            return -1; //not found
        }

        /// <summary>
        /// Splits on single spaces and returns the word at pos, or "" when there are too few words.
        /// ("WAIT 250", 1) gives "250". A double space produces an empty word in between.
        /// </summary>
        String get_param_from_rcmd(string cmd, int pos)
        {
            String[] cmds;

            cmds = cmd.Split((" ").ToCharArray());
            if (cmds.Length > pos)
            {
                return cmds[pos];
            }
            return "";
        }

        /// <summary>
        /// Sends one named DUT command over the commander's serial port and returns the DUT reply,
        /// or "". Only the serialPort_dut commander honours the certification checkbox; for any
        /// other commander nothing is sent. The grid row found by get_dut_cmd_idx holds the real
        /// text, which may chain several commands with ';'.
        /// </summary>
        private String send_seiral_dut_cmd(scripter myCmdr, String cmd, String param)
        {
            bool send_ctrl_cmd_2_dut;
            int row_cmd_idx = 0;
            string readback = "";
            string cmd_param = "";

            if (serialPort_dut == myCmdr.SerialPort)
            {
                // For the DUT port, CK_SEND_CMD_2_DUT_CERTI alone decides whether anything is
                // written.
                send_ctrl_cmd_2_dut = CK_SEND_CMD_2_DUT_CERTI.Checked;
                row_cmd_idx = get_dut_cmd_idx(cmd);
            }
            else
            {
                send_ctrl_cmd_2_dut = false;
                row_cmd_idx = 0;
            }

            if ((send_ctrl_cmd_2_dut == true) && (myCmdr.SerialPort.IsOpen))
            {
                if (myCmdr.DgCmdList.Rows.Count > 0)
                {
                    string tx_cmd = "";
                    string eol_char = myCmdr.EOL_CHAR[myCmdr.gDutCmdEolType];

                    // An unknown name gives -1 and is skipped here, but the reply polling below
                    // still runs.
                    if ((row_cmd_idx < myCmdr.DgCmdList.Rows.Count) && (row_cmd_idx >= 0))
                    {
                        // Column 1 holds the text actually written. The name in cmd is used only
                        // for the lookup and for the echo line.
                        tx_cmd = myCmdr.DgCmdList.Rows[row_cmd_idx].Cells[1].Value.ToString();

                        if (cmd_param.Length > 0)
                        {
                            if (tx_cmd.Equals("WAIT"))
                            {
                                Thread.Sleep(Int32.Parse(cmd_param));
                                return "";
                            }
                            tx_cmd = tx_cmd + " " + cmd_param;

                            try
                            {
                                myCmdr.SerialPort.Write(tx_cmd + eol_char);
                            }
                            catch
                            {
                                rwc.gAtest_flag = 0;
                            }

                            if (serialPort_dut == myCmdr.SerialPort)
                            {
                                RTB_RSP_FROM_DUT.SelectionColor = Color.Blue;
                                RTB_RSP_FROM_DUT.AppendText(cmd + "\t:" + tx_cmd + "\n");
                                RTB_RSP_FROM_DUT.SelectionColor = Color.SaddleBrown;
                            }

                            SharedData.DUT_CMD = cmd + "\t:" + tx_cmd + "\n";
                            SharedData.SendDutCmd_Flag = 1;
                        }
                        else
                        {
                            String[] cmds;

                            // Split on ';' always yields at least one element, even for an empty
                            // cell.
                            cmds = tx_cmd.Split((";").ToCharArray());
                            if (cmds.Length >= 1)
                            {
                                string single_cmd = "";

                                if (cmds.Length == 1)
                                {
                                    single_cmd = cmds[0];

                                    // A lone entry is trimmed before the NONE and empty checks, so
                                    // " NONE" is treated as NONE.
                                    single_cmd = single_cmd.TrimStart(' ');

                                    if (single_cmd.Equals("NONE") == false && single_cmd.Length > 0)
                                    {
                                        try
                                        {
                                            // "WAIT n" pauses for n milliseconds instead of
                                            // writing. A missing or non-numeric n throws and is
                                            // caught below, which clears gAtest_flag.
                                            if (single_cmd.Contains("WAIT"))
                                            {
                                                cmd_param = get_param_from_rcmd(single_cmd, 1);
                                                Thread.Sleep(Int32.Parse(cmd_param));
                                            }
                                            else
                                            {
                                                // The text goes out with the line ending chosen by
                                                // gDutCmdEolType. It is echoed in blue, and it is
                                                // placed in SharedData with SendDutCmd_Flag raised
                                                // to 1.
                                                myCmdr.SerialPort.Write(single_cmd + eol_char);
                                                if (serialPort_dut == myCmdr.SerialPort)
                                                {
                                                    RTB_RSP_FROM_DUT.SelectionColor = Color.Blue;
                                                    RTB_RSP_FROM_DUT.AppendText(cmd + "\t:" + single_cmd + "\n");
                                                    RTB_RSP_FROM_DUT.SelectionColor = Color.SaddleBrown;
                                                }

                                                SharedData.DUT_CMD = cmd + "\t:" + single_cmd + "\n";
                                                SharedData.SendDutCmd_Flag = 1;
                                            }
                                        }
                                        catch
                                        {
                                            // A failed write or WAIT parse clears gAtest_flag
                                            // instead of stopping the caller.
                                            rwc.gAtest_flag = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    int icmd;

                                    // Each part of a chain is sent in order. Only the first echo
                                    // line carries the command name: "A;B" shows "name\t:A" and
                                    // then "\t\t:B".
                                    for (icmd = 0; icmd < cmds.Length; icmd++)
                                    {
                                        single_cmd = cmds[icmd];
                                        // In a chain, the NONE and empty checks run before the
                                        // part is trimmed.
                                        if (single_cmd.Equals("NONE") == false && single_cmd.Length > 0)
                                        {
                                            try
                                            {
                                                single_cmd = single_cmd.TrimStart(' ');

                                                if (single_cmd.Contains("WAIT"))
                                                {
                                                    cmd_param = get_param_from_rcmd(single_cmd, 1);
                                                    Thread.Sleep(Int32.Parse(cmd_param));
                                                }
                                                else
                                                {
                                                    myCmdr.SerialPort.Write(single_cmd + eol_char);
                                                    if (serialPort_dut == myCmdr.SerialPort)
                                                    {

                                                        RTB_RSP_FROM_DUT.SelectionColor = Color.Blue;
                                                        if (icmd == 0)
                                                        {
                                                            RTB_RSP_FROM_DUT.AppendText(cmd + "\t:" + single_cmd + "\n");
                                                        }
                                                        else
                                                        {
                                                            RTB_RSP_FROM_DUT.AppendText("\t\t:" + single_cmd + "\n");
                                                        }
                                                        RTB_RSP_FROM_DUT.SelectionColor = Color.SaddleBrown;
                                                    }

                                                    if (icmd == 0)
                                                    {
                                                        SharedData.DUT_CMD = cmd + "\t:" + single_cmd + "\n";
                                                    }
                                                    else
                                                    {
                                                        SharedData.DUT_CMD = "\t\t:" + single_cmd + "\n";
                                                    }
                                                    SharedData.SendDutCmd_Flag = 1;
                                                }
                                            }
                                            catch
                                            {
                                                rwc.gAtest_flag = 0;
                                            }
                                        }
                                        // Between parts the thread sleeps gDutCmdSeqCmdIntv
                                        // seconds turned into milliseconds, so 0.2 gives 200 ms.
                                        // There is no pause after the last part.
                                        if (icmd < cmds.Length - 1)
                                        {
                                            Thread.Sleep((int)(rwc.gDutCmdSeqCmdIntv * 1000));
                                        }
                                    }
                                }
                            }
                        }
                        // Moves the caret to the end so the response box shows the newest text.
                        if (serialPort_dut == myCmdr.SerialPort)
                        {
                            RTB_RSP_FROM_DUT.SelectionStart = RTB_RSP_FROM_DUT.Text.Length;
                            RTB_RSP_FROM_DUT.ScrollToCaret();
                        }
                    }
                }
                if (send_ctrl_cmd_2_dut)
                {
                    string readback_side = "";
                    // The do-while runs its body once more than to_cnt, so it polls six times at
                    // 500 ms and gives up after about 3 s. The first non-empty read is returned
                    // and also stored in both SharedData reply fields.
                    int to_cnt = 5;

                    if (myCmdr.SerialPort == serialPort_dut)
                    {
                        do
                        {
                            Thread.Sleep(500);
                            // ReadExisting returns only what has already arrived, so a reply that
                            // arrives in pieces is returned up to the first poll that finds data.
                            readback_side = myCmdr.SerialPort.ReadExisting();
                            if (readback_side.Length > 0)
                            {
                                SharedData.DUT_RSP = readback_side;
                                SharedData.DUT_RSP_BACK = readback_side;
                                if (serialPort_dut == myCmdr.SerialPort)
                                {
                                    RTB_RSP_FROM_DUT.AppendText(readback_side);
                                }
                                return readback = readback_side;
                            }
                        } while (to_cnt-- > 0);
                    }
                }
            }
            if (readback.Length > 0)
            {
                return readback;
            }
            return "";
        }


        /// <summary>
        /// Asks the instrument which certification action the DUT should perform and forwards the
        /// matching command name; the DUT reply is discarded. CR and LF are stripped so the reply
        /// compares exactly. Returns 1 when the reply names no known action, including an empty
        /// reply, and 0 otherwise.
        /// </summary>
        private int send_dut_ctrl_cmd_if_need()
        {
            int param = 0;

            String sDutCertiCtrlCmd = "";

            sDutCertiCtrlCmd = rmt.query_remote_cmd("READ:CERT:DUT_CTRL?");
            sDutCertiCtrlCmd = sDutCertiCtrlCmd.Replace("\n", "");
            sDutCertiCtrlCmd = sDutCertiCtrlCmd.Replace("\r", "");

            if (sDutCertiCtrlCmd.Equals("SET_CLASS_A"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_CALSS_A, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_CLASS_B"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_CALSS_B, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_CLASS_C"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_CALSS_C, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_UL_CYCLE_OFF"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_UL_CYCLE_OFF, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_UL_CYCLE_ON"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_UL_CYCLE_ON, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_ACTIVATION"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_ACTIVATION, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_APP_KEY"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_APP_KEY, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_DEV_EUI"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_DEV_EUI, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_APP_EUI"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_APP_EUI, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_APPS_KEY"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_APPS_KEY, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_NWKS_KEY"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_NWKS_KEY, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_DEV_ADDR"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_DEV_ADDR, "");
            }
            else if (sDutCertiCtrlCmd.Equals("RESET_DEVICE"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_RESET_DEVICE, "");
            }
            else if (sDutCertiCtrlCmd.Equals("DO_PSEUDO_JOIN"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_DO_PSEUDO_JOIN, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_ADR_EN"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_ADR_EN, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_ADR_DIS"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_ADR_DIS, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_DR0"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_DR_0, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_DR1"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_DR_1, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_DR2"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_DR_2, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_DR3"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_DR_3, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_DR4"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_DR_4, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_DR5"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_DR_5, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SET_RTR_NUM"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SET_RTR_NUM, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SEND_DATA_CFM"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SEND_DATA_CFM, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SEND_DATA_UNCFM"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SEND_DATA_UNCFM, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SEND_DATA_CFMAX"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SEND_DATA_CMAX, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SEND_DATA_UNCFMAX"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SEND_DATA_UMAX, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SEND_LINK_CHECK_REQ"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SEND_LINK_CHECK_REQ, "");
            }
            else if (sDutCertiCtrlCmd.Equals("SEND_DEV_TIME_REQ"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_SEND_DEV_TIME_REQ, "");
            }
            else if (sDutCertiCtrlCmd.Equals("START_NS_TX"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_START_NS_TX, "");
            }
            else if (sDutCertiCtrlCmd.Equals("START_NS_RX"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_START_NS_RX, "");
            }
            else if (sDutCertiCtrlCmd.Equals("GET_NUM_PKTS_RX"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_GET_NUM_PKTS_RX, "");
            }
            else if (sDutCertiCtrlCmd.Equals("RESET_NUM_PKTS_RX"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_RST_NUM_PKTS_RX, "");
            }
            else if (sDutCertiCtrlCmd.Equals("WAIT"))
            {
                send_seiral_dut_cmd(dut_ctrl_cmdr, dut_ctrl_cmdr.DUT_CMD_WAIT, "");
            }
            else
            {
                param = 1;
            }
            return param;
        }

        /// <summary>
        /// Sends the three no-answer fault settings only when the configured DUT type is an end
        /// device.
        /// </summary>
        private void send_malfunction_cmd_no_ans()
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                send_malfunction_no_ans_to_jr();
                send_malfunction_no_ans_to_mc();
                send_malfunction_no_ans_to_cu();
            }
        }

        /// <summary>
        /// Re-enables the whole form, then repeats the full connect sequence.
        /// </summary>
        void BT_CON_STATUS_TXT_Click(object sender, EventArgs e)
        {
            Enabled = true;
            system_con_rwc_idn();
        }



        /// <summary>
        /// The face panel opens only when gAtest_flag is 0. The tick counter starts at 5, which
        /// timer_face_show_Tick counts down.
        /// </summary>
        private void aboutApplicationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rwc.gAtest_flag == 0)
            {
                PN_FACE_IMG.Visible = true;
                PN_FACE_IMG.Focus();
                PN_FACE_IMG.BringToFront();

                timer_face_show.Enabled = true;
                timer_face_show.Start();
                rwc.g_face_image_cnt = 5;
            }
        }

        /// <summary>
        /// Counts the ticks down, then hides the panel and stops the timer when the count reaches
        /// 0. A count already at 0 changes nothing.
        /// </summary>
        private void timer_face_show_Tick(object sender, EventArgs e)
        {
            if (rwc.g_face_image_cnt != 0)
            {
                rwc.g_face_image_cnt--;
                if (rwc.g_face_image_cnt == 0)
                {
                    PN_FACE_IMG.Visible = false;
                    timer_face_show.Stop();
                    timer_face_show.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Moves the panel by the mouse offset from the saved grab point. Example: panel at
        /// (100,50), grab at (10,5), mouse at (30,5) gives (120,50). A step that would cross the
        /// form's edge is dropped rather than clamped, so the panel stops short of the border. The
        /// limits use the form's outer size.
        /// </summary>
        void move_pop_win(MouseEventArgs e, Panel PN)
        {
            int x, y;
            x = PN.Location.X + (e.X - myPanelMouseDownLocation.X);
            y = PN.Location.Y + (e.Y - myPanelMouseDownLocation.Y);

            if (y < 0)
            {
                return;
            }
            if (y >= (this.Size.Height - PN.Size.Height))
            {
                return;
            }
            if (x <= 0)
            {
                return;
            }
            if (x >= (this.Size.Width - PN.Size.Width))
            {
                return;
            }
            rwc.Dlg_Location(PN, new Point(x, y));
        }

        /// <summary>
        /// Saves the grab point in the shared myPanelMouseDownLocation. Every drag handler reads
        /// this one field.
        /// </summary>
        private void panel89_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                myPanelMouseDownLocation = e.Location;
            }
        }

        /// <summary>
        /// Dragging this header moves the screen-capture panel.
        /// </summary>
        private void panel89_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                move_pop_win(e, PN_UTIL_SCR_CAPT);
            }
        }



        private void label545_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Both show and hide go through rwc.Dlg_Visible.
        /// </summary>
        void show_panel(Control myPn)
        {
            rwc.Dlg_Visible(myPn, true);
        }

        void hide_panel(Control myPn)
        {
            rwc.Dlg_Visible(myPn, false);
        }

        private void screenCaptureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            show_panel(PN_UTIL_SCR_CAPT);
        }

        private void PN_CLOSE_SCR_CAPT_Click(object sender, EventArgs e)
        {
            hide_panel(PN_UTIL_SCR_CAPT);
        }

        private void rWC5020xControlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            show_panel(PN_UTIL_DORRIBEX_CTRL);
        }

        private void panel87_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                myPanelMouseDownLocation = e.Location;
            }
        }

		/// <summary>
		/// Dragging this header moves the DUT-control panel, using the grab point saved by
		/// panel87_MouseDown.
		/// </summary>
		private void panel87_MouseMove( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{

				move_pop_win( e, PN_UTIL_DUT_CTRL );
			}
		}

		private void dUTControlToolStripMenuItem1_Click( object sender, EventArgs e )
		{
			show_panel( PN_UTIL_DUT_CTRL );
		}
	}
}
