/*
 * Restores and saves the form's utility settings through an INI file, and reads stored
 * certification results. open_ini_util reads the recent-project list, project names, network
 * fields, window size, check-box options, line limits, zoom, serial-port auto-open and menu, tab
 * and theme choices, then applies them to the controls. It can also open the DUT serial port and
 * reload a DUT control file before re-selecting the saved tabs and refreshing colors.
 * save_ini_util writes the same controls back under the same sections and keys, so the two methods
 * must keep their key names and value spellings in step. The wait-panel helpers move a panel into
 * or out of view, and get_cert_test_result_from_ini fills caller-owned unmanaged arrays with
 * per-item results and times and stores the total time for a region.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml.Schema;
using Newtonsoft.Json;
using OpenTK.Graphics;
using OpenTK;
using myini;
using rs232comport;
using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics.Eventing.Reader;


namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Applies every stored setting to the form; any exception inside the main try silently
        /// ends loading at that step, leaving the later settings at their current control values.
        /// </summary>
        private void open_ini_util(string fname)
        {
            int tmp;
            INI LastIni = null;
            string tmp_str;
            string cur_prj = "";
            // These defaults are set again just before the MENUS section is read, so a failed read
            // there leaves the tab choices at CERTI, CERTI_EU, UTIL_REMOTE and PERF_PER_TEST.
            string cert = "CERTI", certsub = "CERTI_EU", utilsub = "UTIL_REMOTE", perfsub = "PERF_PER_TEST";
            int ini_num=1;
            int form_w, form_h;

            // The wait panel is parked out of view both here and at the very end, so it ends out
            // of view even when loading stops early on an exception.
            remov_wait_win();
            LastIni = new INI(fname);

            // Fallback window size; it is replaced by FORM_W and FORM_H below, which default to
            // the same 1366 by 768.
            form_w = 1366;
            form_h = 768;

            try
            {
                // Clearing first keeps repeated loads from duplicating menu entries.
                projectListToolStripMenuItem1.DropDownItems.Clear();

                cur_prj = "";
                int i=0, n = 0;
                // At most seven entries are added, but the key read is PRJ_n and n only advances
                // after an accepted entry. If PRJ_0 is "a.prj" and PRJ_1 is empty, "a.prj" is
                // added and PRJ_1 is then read six more times, so entries after the first empty
                // key are never reached. save_ini_util packs entries from PRJ_0 without gaps,
                // which this reading depends on.
                for (i = 0; i < 7; i++)
                {
                    cur_prj = LastIni.readINI("LAST_PRJ", "PRJ_" + n, "");
                    try
                    {
                        // Empty values and the ".\" default path are not listed.
                        if ((cur_prj.Length > 0) && (!cur_prj.Equals(@".\")))
                        {

                            ToolStripMenuItem toolStripMenuItem1 = new ToolStripMenuItem();
                            toolStripMenuItem1.Text = cur_prj;
                            // The item's text is the project path, and every recent-project item
                            // shares the same click handler.
                            toolStripMenuItem1.Click += BT_OPEN_PRJ_Click;
                            projectListToolStripMenuItem1.DropDownItems.Add(toolStripMenuItem1);
                            n++;
                        }
                    }
                    catch (System.Exception) { }
                }

                // The text boxes are filled first and then copied into PrjData, so both hold the
                // same values; "NONE" as the project name also makes save_ini_util skip adding the
                // project to the recent list.
                TB_PROJECT_PATH.Text = LastIni.readINI("PRJ_INFO", "LAST_PRJ_PATH", @".\");
                TB_PRJ_NAME.Text = LastIni.readINI("PRJ_INFO", "LAST_PRJ_NAME", "NONE");
                TB_DUT_NAME.Text = LastIni.readINI("PRJ_INFO", "LAST_DUT_NAME", "NONE");
                PrjData.PrjPath = TB_PROJECT_PATH.Text;
                PrjData.PrjName = TB_PRJ_NAME.Text;
                PrjData.DutName = TB_DUT_NAME.Text;


                gHostNIC_NAME = LastIni.readINI("UTIL_ENV", "NIC_NAME", "NIC_NONE");
                gHostNIC_IP = LastIni.readINI("UTIL_ENV", "NIC_IP", "0.0.0.0");

                TB_IPADR.Text = LastIni.readINI("UTIL_ENV", "IP_ADDR", "192.168.0.33");
                TB_DUT_GW_IP.Text = LastIni.readINI("UTIL_ENV", "DUT_GW_ADDR", "192.168.0.2");

                TB_GW_HOST_PORT.Text = LastIni.readINI("UTIL_ENV", "DUT_GW_HOST_PORT", "1780");
                // The integer overload of readINI is used here; the window is resized at once,
                // before any other control is set.
                form_w = LastIni.readINI("UTIL_ENV", "FORM_W", 1366);
                form_h = LastIni.readINI("UTIL_ENV", "FORM_H", 768);
                this.Size = new Size(form_w, form_h);
                // These three strings are only compared later, after the serial-port and menu
                // steps, where they set the remote-window, save-ask and spy check boxes.
                string remote, ask, spy;
                remote = LastIni.readINI("UTIL_ENV", "REMOTE_WIN", "NEW");
                ask = LastIni.readINI("UTIL_ENV", "FILE_SAVE_ASK", "NONE");
                spy = LastIni.readINI("UTIL_ENV", "VIEW_SPY", "ENABLE");

                // Each flag follows the same pattern: any non-zero stored integer checks the box
                // and zero clears it, with tmp only normalising the value to 1 or 0.
                tmp = ((LastIni.readINI("UTIL_ENV", "CK_PASTE_CAPTURED_IMG", 1) != 0) ? 1 : 0);
                CK_PASTE_CAPTURED_IMG.Checked = (tmp != 0) ? true : false;

                tmp = ((LastIni.readINI("UTIL_ENV", "CK_SHOW_LINKMSG_WHILE_TEST", 1)) != 0 ? 1 : 0);
                CK_SHOW_LINKMSG_WHILE_TEST.Checked = (tmp != 0) ? true : false;

                tmp = ((LastIni.readINI("UTIL_ENV", "RELOAD_DUT_CTRL_FILE", 0)) != 0 ? 1 : 0);
                CK_RELOAD_DUT_CTRL_AT_START.Checked = (tmp != 0) ? true : false;
                PrjData.DutCtrlFname= LastIni.readINI("UTIL_ENV", "DUT_CTRL_FILE_NAME","");

                // The default here is the box's current state, so a missing key leaves the check
                // box as it is.
                tmp = ((LastIni.readINI("UTIL_ENV", "CK_PER_GRAPH", (CK_SHOW_PER_WIN.Checked==true?1:0)) != 0) ? 1 : 0);
                CK_SHOW_PER_WIN.Checked = (tmp != 0) ? true : false;

                // This value is overridden further down by the VIEW_SPY string, so VIEW_SPY
                // decides the final state of CK_SHOW_SPY.
                tmp = ((LastIni.readINI("UTIL_ENV", "CK_SPY", (CK_SHOW_SPY.Checked == true ? 1 : 0)) != 0) ? 1 : 0);
                CK_SHOW_SPY.Checked = (tmp != 0) ? true : false;

                tmp = ((LastIni.readINI("UTIL_ENV", "CK_PERF_PARAM_INIT", (CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked == true ? 1 : 0)) != 0) ? 1 : 0);
                CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked = (tmp != 0) ? true : false;
                // NumericUpDown throws when a value lies outside its Minimum and Maximum, which
                // would end the whole load at this point.
                NUM_SPY_MAX_LINE.Value = LastIni.readINI("UTIL_ENV", "MAX_LN_SPY", 300);
                NUM_LINK_MAX_LINE.Value = LastIni.readINI("UTIL_ENV", "MAX_LN_LA", 300);
                NUM_NRT_MAX_LINE.Value = LastIni.readINI("UTIL_ENV", "MAX_LN_NRT_JSON", 300);

                tmp = ((LastIni.readINI("UTIL_ENV", "CK_ATTACH_RAW_DAT_CERTI", 1)) != 0 ? 1 : 0);
                CK_ATTACH_RAW_DAT_CERTI.Checked = (tmp != 0) ? true : false;

                tmp = ((LastIni.readINI("UTIL_ENV", "CK_STOP_LINK_AFTER_CERT_TEST", 0)) != 0 ? 1 : 0);
                CK_STOP_LINK_AFTER_CERT_TEST.Checked = (tmp != 0) ? true : false;
                tmp = ((LastIni.readINI("UTIL_ENV", "CK_CERT_ADR", 1)) != 0 ? 1 : 0);
                CK_CERT_ADR.Checked = (tmp != 0) ? true : false;
                tmp = ((LastIni.readINI("UTIL_ENV", "CK_CERT_OPT_DR", 1)) != 0 ? 1 : 0);
                CK_CERT_OPT_DR.Checked = (tmp != 0) ? true : false;

                tmp = ((LastIni.readINI("UTIL_ENV", "CK_STOP_LINK_AFTER_PERF_TEST", 1)) != 0 ? 1 : 0);
                CK_STOP_LINK_AFTER_PERF_TEST.Checked = (tmp != 0) ? true : false;
                 
                tmp = ((LastIni.readINI("UTIL_ENV", "CK_SHOW_GW_LEGEND", 1)) != 0 ? 1 : 0);
                CK_SHOW_GW_LEGEND.Checked = (tmp != 0) ? true : false;

                tmp = ((LastIni.readINI("UTIL_ENV", "CK_SHOW_GW_GRAPH_DOT", 1)) != 0 ? 1 : 0);
                CK_SHOW_GW_GRAPH_DOT.Checked = (tmp != 0) ? true : false;

                tmp = ((LastIni.readINI("UTIL_ENV", "CK_GWT_NRT_GRAPH_THICK", 0)) != 0 ? 1 : 0);
                CK_GWT_NRT_GRAPH_THICK.Checked = (tmp != 0) ? true : false;

                // Zoom is set from the ZOOM_SCALE key that save_ini_util writes, falling back
                // to ini_num, which is 1.
                decimal zoom_val;
                if (!decimal.TryParse(LastIni.readINI("UTIL_ENV", "ZOOM_SCALE", ini_num.ToString()), out zoom_val)) zoom_val = ini_num;
                NUM_TEXT_ZOOM.Value = zoom_val;
                set_text_zoom((float)NUM_TEXT_ZOOM.Value);
                // The gateway auto-test selection index is reset to 0 on every load.
                Module1.gGwAutoSelIndx = 0;


                var START_DUT_PORT = LastIni.readINI("RS232", "AUTO_OPEN", (0));
                tmp = ((START_DUT_PORT != 0) ? 1 : 0);
                CK_OPEN_DUT_PORT_AT_START.Checked = (tmp != 0) ? true : false;
                // The stored port name is kept until after the port list has been scanned, where
                // it picks the matching list entry.
                string d_com_name = "COM1";
                try
                {
                    d_com_name = LastIni.readINI("RS232", "COM_PORT", "COM1");
                }
                catch (System.Exception)
                {
                    d_com_name = "COM1";
                }

                // Scanning only happens when auto-open is enabled; the scanning flag is set to 1
                // around the scan and cleared on both success and exception, so it never stays at
                // 1.
                if (CK_OPEN_DUT_PORT_AT_START.Checked == true)
                {
                    try
                    {
                        Module1.gScannig_comp_thread_alive = 1;
                        Module1.init_rs232_port_list(1, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                        Module1.gScannig_comp_thread_alive = 0;
                    }
                    catch (System.Exception)
                    {
                        Module1.gScannig_comp_thread_alive = 0;
                    }

                    // SelectedIndex is -1 when nothing is chosen; both checks fall back to the
                    // first listed port whenever the list is not empty.
                    try
                    {
                        if (CB_DUT_RS232_COMP.Items.Count != 0)
                        {
                            if (CB_DUT_RS232_COMP.SelectedIndex < 0)
                            {
                                CB_DUT_RS232_COMP.SelectedIndex = 0;
                            }
                            if (CB_DUT_RS232_COMP.SelectedIndex >= CB_DUT_RS232_COMP.Items.Count)
                            {
                                CB_DUT_RS232_COMP.SelectedIndex = 0;
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        CB_DUT_RS232_COMP.SelectedIndex = 0;
                    }

                }
                cert = "CERTI";
                certsub = "CERTI_EU";
                utilsub = "UTIL_REMOTE";
                perfsub = "PERF_PER_TEST";
                tmp_str = "";
                try
                {
                    cert = LastIni.readINI("MENUS", "MAIN_MENU", "CERTI");
                    certsub = LastIni.readINI("MENUS", "TAB_CERTI_SUB", "CERTI_EU");
                    certsub = "CERTI_EU";
                    utilsub = LastIni.readINI("MENUS", "TAB_UTIL_SUB", "UTIL_REMOTE");
                    perfsub = LastIni.readINI("MENUS", "TAB_PERF_SUB", "PERF_PER_TEST");
                }
                catch (System.Exception) { }

                // Only the exact value "NEW" checks the box; save_ini_util writes "NEW" or "NO".
                if (remote.Equals("NEW"))
                {
                    CK_REMOTE_NEW_WIN.Checked = true;
                }
                else
                {
                    CK_REMOTE_NEW_WIN.Checked = false;
                }
                // Only "NONE" checks the box; save_ini_util writes "NONE" when it is checked and
                // "ASK" otherwise.
                if (ask.Equals("NONE"))
                {
                    CB_WITHOUT_NAME.Checked = true;
                }
                else
                {
                    CB_WITHOUT_NAME.Checked = false;
                }
                // Only "ENABLE" checks the spy box, and save_ini_util writes "ENABLE" only when it
                // is checked, so any other stored string clears it.
                if (spy.Equals("ENABLE"))
                {
                    CK_SHOW_SPY.Checked = true;
                }
                else
                {
                    CK_SHOW_SPY.Checked = false;
                }

                // The three radio buttons are set independently, so an unknown theme value leaves
                // all three unchecked.
                tmp_str = LastIni.readINI("MENUS", "THEME", "BLUE");
                if (tmp_str.Equals("BLUE"))
                {
                    RB_BLUE.Checked = true;
                }
                else
                {
                    RB_BLUE.Checked = false;
                }
                if (tmp_str.Equals("GRAY"))
                {
                    RB_GRAY.Checked = true;
                }
                else
                {
                    RB_GRAY.Checked = false;
                }
                if (tmp_str.Equals("GREEN"))
                {
                    RB_GREEN.Checked = true;
                }
                else
                {
                    RB_GREEN.Checked = false;
                }


                // Nothing is loaded when no DUT control file name is stored. Otherwise the stored
                // file is loaded when reload is enabled, and an empty name is passed when it is
                // not. Exceptions from either call are swallowed so loading continues.
                if (PrjData.DutCtrlFname.Length > 0)
                {
                    if (CK_RELOAD_DUT_CTRL_AT_START.Checked)
                    {
                        try
                        {
                            load_dut_ctrl_file(PrjData.DutCtrlFname);
                        }
                        catch (System.Exception)
                        {

                        }
                    }
                    else
                    {
                        try
                        {
                            load_dut_ctrl_file("");
                        }
                        catch (System.Exception)
                        {

                        }
                    }
                }

                // After the scan, the list starts at its first entry and then moves to the entry
                // whose text equals the stored name exactly. With ports COM3 and COM5 and a stored
                // COM5, index 1 is chosen; if nothing matches, the first port stays selected. The
                // port is opened only when at least one is listed.
                if (CK_OPEN_DUT_PORT_AT_START.Checked == true)
                {
                    int i4 = 0;
                    if (CB_DUT_RS232_COMP.Items.Count > 0) CB_DUT_RS232_COMP.SelectedIndex = 0;
                    for (i4 = 0; i4 < CB_DUT_RS232_COMP.Items.Count; i4++)
                    {
                        if (CB_DUT_RS232_COMP.Items[i4].ToString().Equals(d_com_name))
                        {
                            CB_DUT_RS232_COMP.SelectedIndex = i4;
                            break;
                        }
                    }

                    if (CB_DUT_RS232_COMP.Items.Count > 0)
                    {
                        try
                        {
                            open_rs232(1, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                        }
                        catch (System.Exception) { }
                    }
                }

                // The NST tab is shared by transmit and receive. The SG or SA text in CB_NST_TRX
                // tells them apart, as save_ini_util does when writing UTIL_NST_TX or UTIL_NST_RX.
                // Unrecognised values leave the current sub-tab.
                if (utilsub.Equals("UTIL_NST_TX"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
                    CB_NST_TRX.Text = "SG";
                }
                else if (utilsub.Equals("UTIL_NST_RX"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
                    CB_NST_TRX.Text = "SA";
                }
                else if (utilsub.Equals("UTIL_MFG"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_MFG;
                }
                else if (utilsub.Equals("UTIL_FUOTA_CERT"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_CERT;
                }
                else if (utilsub.Equals("UTIL_FUOTA_RWC"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_RWC;
                }


                // Unrecognised or empty perf sub-tab values leave the current tab selected.
                if (perfsub.Equals("PERF_PER_TEST"))
                {
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_PER;
                }
                else if (perfsub.Equals("PERF_LBT_TEST"))
                {
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_LBT_TEST;
                }
                else if (perfsub.Equals("PERF_GW_AUTO"))
                {
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_GW_AUTO_TEST;
                }

                // The main tab is chosen before the color and button routines run, so they see the
                // restored selection.
                if (cert.Equals("PERF"))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                }
                else if (cert.Equals("CERTI"))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_LORA_CERTI;
                }
                else if (cert.Equals("UTIL"))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_UTIL;
                }
                else if (cert.Equals("LINK_LOG"))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;
                }

                // The popup is closed and the title bar and button colors are refreshed for the
                // tabs just selected.
                close_my_popup();
                setup_color_titlebar();
                set_main_button_color();
                set_util_sel_sub_color();
                set_perf_sel_sub_color();
                click_cert_buttons_act();

                // The same selection is applied again after those routines, so the stored main tab
                // is what remains selected whatever they changed.
                if (cert.Equals("PERF"))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_PERF;
                }
                else if (cert.Equals("CERTI"))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_LORA_CERTI;
                }
                else if (cert.Equals("UTIL"))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_UTIL;
                }
                else if (cert.Equals("LINK_LOG"))
                {
                    TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;
                }

                show_current_work(0);
            }
            catch (System.Exception) { }

            // Runs even after an exception in the main block, because that catch is empty.
            remov_wait_win();
        }

        /// <summary>
        /// Writes the current control state under the same sections and keys that open_ini_util
        /// reads; if the INI object cannot be created, a message is shown and nothing is written.
        /// </summary>
        private void save_ini_util(string fname)
        {
            INI db1 = null;
            int n, x;
            string cert = null, certsub = null, utilsub = null, perfsub = null, ask = null;
            string remote = null, spy = null;
            string cur_proj_tmp;

            FileInfo fi;
            string thm = null;
            utilsub = null;
            ask = null;
            spy = null;
            certsub = null;
            thm = null;
            perfsub = null;
            remote = null;
            cert = null;

            try
            {
                db1 = new INI(fname);
            }
            catch (System.Exception)
            {
                MessageBox.Show("cannot save util_ini file");
                return;
            }

            try
            {
                if (db1 != null)
                {
                    // Starting from empty strings means a tab that matches none of the branches
                    // below is written as an empty value, which open_ini_util then ignores.
                    thm = "";
                    utilsub = "";
                    ask = "";
                    spy = "";
                    certsub = "";
                    cert = "";
                    remote = "";
                    perfsub = "";

                    if (CK_REMOTE_NEW_WIN.Checked == true)
                    {
                        remote = "NEW";
                    }
                    else
                    {
                        remote = "NO";
                    }

                    if (CB_WITHOUT_NAME.Checked == true)
                    {
                        ask = "NONE";
                    }
                    else
                    {
                        ask = "ASK";
                    }


                    if (CK_SHOW_SPY.Checked == true)
                    {
                        spy = "ENABLE";
                    }
                    else
                    {
                        // open_ini_util treats every value other than "ENABLE" as disabled, so
                        // this string only needs to differ from it.
                        spy = "DISALBE";
                    }

                    if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_PERF)
                    {
                        cert = "PERF";
                    }
                    else if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_LORA_CERTI)
                    {
                        cert = "CERTI";
                    }
                    else if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_UTIL)
                    {
                        cert = "UTIL";
                    }
                    else if (this.TAB_MAIN_MENU.SelectedTab == this.TAB_LINK_LOG)
                    {
                        cert = "LINK_LOG";
                    }

                    // If the transmit/receive text contains neither SG nor SA, utilsub stays
                    // empty.
                    if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_NST)
                    {
                        if (CB_NST_TRX.Text.Contains("SG") == true)
                        {
                            utilsub = "UTIL_NST_TX";
                        }
                        else if (CB_NST_TRX.Text.Contains("SA") == true)
                        {   utilsub = "UTIL_NST_RX";
                        }
                    }
                    else if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_MFG)
                    {
                        utilsub = "UTIL_MFG";
                    }
                    else if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_FUOTA_CERT)
                    {
                        utilsub = "UTIL_FUOTA_CERT";
                    }
                    else if (this.TAB_UTIL_SUB.SelectedTab == this.TAB_UTIL_FUOTA_RWC)
                    {
                        utilsub = "UTIL_FUOTA_RWC";
                    }

                    if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_PER)
                    {
                        perfsub = "PERF_PER_TEST";
                    }
                    else if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_LBT_TEST)
                    {
                        perfsub = "PERF_LBT_TEST";
                    }
                    else if (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_GW_AUTO_TEST)
                    {
                        perfsub = "PERF_GW_AUTO";
                    }

                    try
                    {
                        // The current project is recorded as its path with ".prj" appended.
                        cur_proj_tmp = TB_PROJECT_PATH.Text + ".prj";
                        // With no recent items, only PRJ_0 is written, and only when a project is
                        // open, meaning its name is not "NONE".
                        if (this.projectListToolStripMenuItem1.DropDownItems.Count == 0)
                        {
                            if (!(PrjData.PrjName.Equals("NONE")))
                            {
                                db1.writeINI("LAST_PRJ", "PRJ_0", cur_proj_tmp);
                            }
                        }
                        else
                        {
                            // The current project goes to PRJ_0 and num becomes 1. The menu items
                            // follow from PRJ_num, packed without gaps, with any item equal to the
                            // current project and any empty item skipped. The menu's ToString is
                            // its text. With current b.prj and menu a.prj, b.prj, c.prj this gives
                            // PRJ_0=b.prj, PRJ_1=a.prj and PRJ_2=c.prj.
                            x = 0;
                            int num = 0, idx = 0;
                            if (!(PrjData.PrjName.Equals("NONE")))
                            {
                                db1.writeINI("LAST_PRJ", "PRJ_0", cur_proj_tmp);
                                num = 1;
                            }
                            else
                            {
                                num = 0;
                            }

                            if (this.projectListToolStripMenuItem1.DropDownItems.Count > 0)
                            {
                                for (n = 0; n < this.projectListToolStripMenuItem1.DropDownItems.Count; n++)
                                {
                                    // The limit counts menu positions, not written entries, so a
                                    // skipped duplicate still uses one of the 7 - num positions.
                                    if (n < 7 - num)
                                    {
                                        if (!(this.projectListToolStripMenuItem1.DropDownItems[n].ToString().Equals(cur_proj_tmp)))
                                        {
                                            if (this.projectListToolStripMenuItem1.DropDownItems[n].ToString().Length > 0)
                                            {
                                                idx = x + num;
                                                db1.writeINI("LAST_PRJ", "PRJ_" + (idx).ToString(), this.projectListToolStripMenuItem1.DropDownItems[n].ToString());
                                                x++;
                                            }
                                        }
                                    }
                                }
                            }
                            // The remaining keys up to PRJ_6 are blanked so entries from earlier
                            // saves do not linger; open_ini_util stops advancing at the first
                            // empty key.
                            for (idx = x + num; idx < 7; idx++)
                            {
                                db1.writeINI("LAST_PRJ", "PRJ_" + (idx), "");
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                        MessageBox.Show("writing last project file error");
                    }


                    // Each occurrence of gSepChar is replaced with a dot before these values are
                    // written.
                    db1.writeINI("PRJ_INFO", "LAST_PRJ_PATH", TB_PROJECT_PATH.Text.Replace(gSepChar, @"."));
                    db1.writeINI("PRJ_INFO", "LAST_PRJ_NAME", TB_PRJ_NAME.Text.Replace(gSepChar, @"."));
                    db1.writeINI("PRJ_INFO", "LAST_DUT_NAME", TB_DUT_NAME.Text.Replace(gSepChar, @"."));


                    // The adapter description is written as NIC_NAME, which open_ini_util reads
                    // into gHostNIC_NAME.
                    db1.writeINI("UTIL_ENV", "NIC_NAME", gHostAdapt.Description.ToString().Replace(gSepChar, @"."));
                    db1.writeINI("UTIL_ENV", "IP_ADDR", TB_IPADR.Text.Replace(gSepChar, @"."));
                    db1.writeINI("UTIL_ENV", "DUT_GW_ADDR", TB_DUT_GW_IP.Text.Replace(gSepChar, @"."));
                    
                    db1.writeINI("UTIL_ENV", "DUT_GW_HOST_PORT", TB_GW_HOST_PORT.Text);


                    // The current window size is stored so open_ini_util can resize the form to
                    // it.
                    db1.writeINI("UTIL_ENV", "FORM_W", this.Size.Width);
                    db1.writeINI("UTIL_ENV", "FORM_H", this.Size.Height);

                    // thm is still the empty string here, so REPORT_FORMAT is written empty;
                    // CREATE_DOC is always written as 1.
                    db1.writeINI("UTIL_ENV", "REPORT_FORMAT", thm);

                    db1.writeINI("UTIL_ENV", "REMOTE_WIN", remote);
                    db1.writeINI("UTIL_ENV", "FILE_SAVE_ASK", ask);
                    db1.writeINI("UTIL_ENV", "VIEW_SPY", spy);
                    db1.writeINI("UTIL_ENV", "CREATE_DOC", 1);

                    // Flags are stored as 1 or 0, matching the non-zero test used when loading.
                    db1.writeINI("UTIL_ENV", "CK_PASTE_CAPTURED_IMG", CK_PASTE_CAPTURED_IMG.Checked == true ? 1 : 0);
                    db1.writeINI("UTIL_ENV", "CK_SHOW_LINKMSG_WHILE_TEST", CK_SHOW_LINKMSG_WHILE_TEST.Checked == true ? 1 : 0);

                    db1.writeINI("UTIL_ENV", "RELOAD_DUT_CTRL_FILE", CK_RELOAD_DUT_CTRL_AT_START.Checked == true ? 1 : 0);
                    db1.writeINI("UTIL_ENV", "DUT_CTRL_FILE_NAME", PrjData.DutCtrlFname);
                    
                    db1.writeINI("UTIL_ENV", "CK_PER_GRAPH", CK_SHOW_PER_WIN.Checked == true ? 1 : 0);
                    db1.writeINI("UTIL_ENV", "CK_SPY", CK_SHOW_SPY.Checked == true ? 1 : 0);
                    db1.writeINI("UTIL_ENV", "CK_PERF_PARAM_INIT", CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked == true ? 1 : 0);
                    // The decimal is written as text; open_ini_util parses it back with
                    // decimal.TryParse, and both use the current culture.
                    db1.writeINI("UTIL_ENV", "ZOOM_SCALE", NUM_TEXT_ZOOM.Value.ToString());
                    db1.writeINI("UTIL_ENV", "CK_ATTACH_RAW_DAT_CERTI", CK_ATTACH_RAW_DAT_CERTI.Checked == true ? 1 : 0);


                    db1.writeINI("UTIL_ENV", "CK_STOP_LINK_AFTER_CERT_TEST", CK_STOP_LINK_AFTER_CERT_TEST.Checked == true ? 1 : 0);
                    db1.writeINI("UTIL_ENV", "CK_CERT_ADR", CK_CERT_ADR.Checked == true ? 1 : 0);
                    db1.writeINI("UTIL_ENV", "CK_CERT_OPT_DR", CK_CERT_OPT_DR.Checked == true ? 1 : 0);
                    db1.writeINI("UTIL_ENV", "CK_STOP_LINK_AFTER_PERF_TEST", CK_STOP_LINK_AFTER_PERF_TEST.Checked == true ? 1 : 0);

                    db1.writeINI("UTIL_ENV", "CK_SHOW_GW_LEGEND", CK_SHOW_GW_LEGEND.Checked == true ? 1 : 0);
                    db1.writeINI("UTIL_ENV", "CK_SHOW_GW_GRAPH_DOT", CK_SHOW_GW_GRAPH_DOT.Checked == true ? 1 : 0);

                    db1.writeINI("UTIL_ENV", "CK_GWT_NRT_GRAPH_THICK", CK_GWT_NRT_GRAPH_THICK.Checked == true ? 1:0);

                    // The counts are cast to int because the integer writeINI overload is used and
                    // open_ini_util reads them back as integers.
                    db1.writeINI("UTIL_ENV", "MAX_LN_SPY", (int)NUM_SPY_MAX_LINE.Value);
                    db1.writeINI("UTIL_ENV", "MAX_LN_LA", (int)NUM_LINK_MAX_LINE.Value);
                    db1.writeINI("UTIL_ENV", "MAX_LN_NRT_JSON", (int)NUM_NRT_MAX_LINE.Value);
                    
                    db1.writeINI("UTIL_GW", "TEST_SCR", Module1.gGwAutoSelIndx);

                    // Stores the displayed name of the selected port. "NONE" is written when no
                    // ports are listed or none is selected.
                    if(CB_DUT_RS232_COMP.Items.Count>0 && CB_DUT_RS232_COMP.SelectedIndex>=0)
                        db1.writeINI("RS232", "COM_PORT", CB_DUT_RS232_COMP.Items[CB_DUT_RS232_COMP.SelectedIndex].ToString());
                    else
                        db1.writeINI("RS232", "COM_PORT", "NONE");


                    db1.writeINI("RS232", "AUTO_OPEN", (CK_OPEN_DUT_PORT_AT_START.Checked == true ? 1 : 0));


                    db1.writeINI("MENUS", "MAIN_MENU", cert);
                    db1.writeINI("MENUS", "TAB_CERTI_SUB", certsub);
                    db1.writeINI("MENUS", "TAB_UTIL_SUB", utilsub);
                    db1.writeINI("MENUS", "TAB_PERF_SUB", perfsub);
                    // The first checked theme wins; if no radio button is checked, THEME is not
                    // written.
                    if (RB_BLUE.Checked == true)
                    {
                        db1.writeINI("MENUS", "THEME", "BLUE");
                    }
                    else if (RB_GRAY.Checked == true)
                    {
                        db1.writeINI("MENUS", "THEME", "GRAY");
                    }
                    else if (RB_GREEN.Checked == true)
                    {
                        db1.writeINI("MENUS", "THEME", "GREEN");
                    }


                    // Setting Attributes replaces all of the file's attributes with Hidden alone.
                    // If fname does not exist yet, this throws, and the outer catch shows the
                    // message without calling saveINI.
                    fi = new FileInfo(fname);
                    fi.Attributes = FileAttributes.Hidden;

                    try
                    {
                        // A save failure shows a message but still lets Dispose run on the next
                        // line.
                        db1.saveINI();
                    }
                    catch (System.Exception)
                    {
                        MessageBox.Show("cannot save util_ini file");
                    }

                    db1.Dispose();
                }
            }
            catch (System.Exception) { MessageBox.Show("cannot save util_ini file"); }

        }

        /// <summary>
        /// Brings the wait panel to the front and places it from half the form's size minus 110 and
        /// 62; a 1366 by 768 form puts it at (573, 322).
        /// </summary>
        private void popup_wait_win()
        {
            PN_WAIT_WINDOW.BringToFront();
            Point loc1;
            loc1 = new Point((this.Size.Width) / 2 - 110, (this.Size.Height) / 2 - 62);
            PN_WAIT_WINDOW.Location = loc1;
        }

        
        /// <summary>
        /// Parks the panel at x = -510, at the same height used by popup_wait_win, instead of
        /// changing its visibility; it is out of view as long as it is no wider than 510 pixels.
        /// </summary>
        private void remov_wait_win()
        {
            PN_WAIT_WINDOW.BringToFront();
            Point loc1;
            loc1 = new Point(-510, (this.Size.Height) / 2 - 62);
            PN_WAIT_WINDOW.Location = loc1;
        }

        /// <summary>
        /// TRESULT, ITEM and TTIME are caller-owned arrays indexed from 1 to num_test - 1, and
        /// index 0 is never touched. ITEM holds null-terminated names used as INI keys; results are
        /// 1 for pass, -1 for fail and 0 for untested.
        /// </summary>
        private unsafe void get_cert_test_result_from_ini(INI dut_ini, _Certi_t Cert_idx, string TestedStr, int* TRESULT, sbyte** ITEM, int* TTIME, int num_test)
        {
            int i;
            string ini_sel_type_str;
            int TestedTime;
            string tmp_str = null;
            ini_sel_type_str = null;


            i = 0; TestedTime = 0;
            tmp_str = "";
            ini_sel_type_str = "";

            try
            {
                // For 1.0.2 or 1.0.3 the section suffix follows the region enum; otherwise only
                // CERTI_LORA takes the suffix from the region label. Any other case leaves the
                // suffix empty, so the sections read become "TESTED_ITEM_INFO_" and
                // "TESTED_TIME_INFO_".
                if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))

                {
                    if (Cert_idx == _Certi_t.CERTI_EU)
                    {
                        ini_sel_type_str = "EU";
                    }
                    else if (Cert_idx == _Certi_t.CERTI_US)
                    {
                        ini_sel_type_str = "US";
                    }
                    else if (Cert_idx == _Certi_t.CERTI_AS)
                    {
                        ini_sel_type_str = "AS";
                    }
                    else if (Cert_idx == _Certi_t.CERTI_KR)
                    {
                        ini_sel_type_str = "KR";
                    }
                    else if (Cert_idx == _Certi_t.CERTI_SK)
                    {
                        ini_sel_type_str = "SKT";
                    }
                    else if (Cert_idx == _Certi_t.CERTI_IN)
                    {
                        ini_sel_type_str = "IN";
                    }

                }
                else if (Cert_idx == _Certi_t.CERTI_LORA)
                {
                    ini_sel_type_str = LB_CFG_REGION.Text;
                }

                // FOTA uses the FUOTA suffix whatever the version text is.
                if (Cert_idx == _Certi_t.CERTI_FOTA)
                {
                    ini_sel_type_str = "FUOTA";
                }


                // When TestedStr contains "NO", TTIME is left unchanged and the total stays 0, so
                // the region's stored time becomes zero.
                if (TestedStr.Contains("NO") == true)
                {//result data is not identified.
                    for (i = 1; i < num_test; i++)
                    {
                        TRESULT[i] = 0;
                    }
                }
                else
                {

                    for (i = 1; i < num_test; i++)
                    {
                        // A missing key defaults to "NO". PASS is checked before FAIL, so a value
                        // containing both counts as a pass.
                        tmp_str = dut_ini.readINI(@"TESTED_ITEM_INFO_" + ini_sel_type_str, new string(ITEM[i]), "NO");
                        if (tmp_str.Contains("PASS") == true)
                        {
                            TRESULT[i] = 1;
                        }
                        else if (tmp_str.Contains("FAIL") == true)
                        {
                            TRESULT[i] = -1;
                        }
                        else
                        {
                            TRESULT[i] = 0;
                        }

                        // Times are read only for passed or failed items, so TTIME for untested
                        // items keeps whatever the caller put there. For example, items taking 30
                        // and 45 seconds give a TestedTime of 75.
                        if (TRESULT[i] != 0)
                        {
                            TTIME[i] = dut_ini.readINI(@"TESTED_TIME_INFO_" + ini_sel_type_str, new string(ITEM[i]) + @"_TIME", 0);
                            TestedTime += TTIME[i];
                        }
                    }
                }

                // The total is stored both as seconds in a Module1 global and as text in PrjData,
                // and the matching result tree is recolored. FOTA totals are stored only when the
                // version text contains 1.0.2 or 1.0.3.
                if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))

                {
                    if (Cert_idx == _Certi_t.CERTI_EU)
                    {
                        Module1.gEuTestDoneTime = TestedTime;
                        PrjData.EuElapsedTime = Module1.change_sec2str(Module1.gEuTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_EU_TC);
                    }
                    else if (Cert_idx == _Certi_t.CERTI_US)
                    {
                        Module1.gUsTestDoneTime = TestedTime;
                        PrjData.UsElapsedTime = Module1.change_sec2str(Module1.gUsTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_US_TC);
                    }
                    else if (Cert_idx == _Certi_t.CERTI_AS)
                    {
                        Module1.gAsTestDoneTime = TestedTime;
                        PrjData.AsElapsedTime = Module1.change_sec2str(Module1.gAsTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_AS_TC);
                    }
                    else if (Cert_idx == _Certi_t.CERTI_KR)
                    {
                        Module1.gKrTestDoneTime = TestedTime;
                        PrjData.KrElapsedTime = Module1.change_sec2str(Module1.gKrTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_KR_TC);
                    }
                    else if (Cert_idx == _Certi_t.CERTI_SK)
                    {
                        Module1.gSkTestDoneTime = TestedTime;
                        PrjData.SkElapsedTime = Module1.change_sec2str(Module1.gSkTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_SK_TC);
                    }
                    else if (Cert_idx == _Certi_t.CERTI_IN)
                    {
                        Module1.gInTestDoneTime = TestedTime;
                        PrjData.InElapsedTime = Module1.change_sec2str(Module1.gInTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_IN_TC);
                    }
                    else if (Cert_idx == _Certi_t.CERTI_FOTA)
                    {
                        Module1.gFuotaTestDoneTime = TestedTime;
                        PrjData.FotcElapsedTime = Module1.change_sec2str(Module1.gFuotaTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_FT_TC);
                    }

                }
                else if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
                {
                    if (Cert_idx == _Certi_t.CERTI_LORA)
                    {
                        Module1.gAllTestDoneTime = TestedTime;
                        PrjData.AllElapsedTime = Module1.change_sec2str(Module1.gAllTestDoneTime);
                        set_certi_tested_tree_color(TREE_CERTI_ALL_TC);
                    }

                }
            }
            catch (System.Exception eee)
            {
                // Any exception leaves the arrays partly filled and names the section suffix in
                // the message.
                MessageBox.Show("Fail to read tested result data-" + ini_sel_type_str);
            }
        }
    }
}
