/*
 * Restores saved application settings into the form and ties them to instrument state.
 * open_ini_util reads the utility INI file, rebuilds the recent-project menu, fills checkboxes,
 * serial-port and IP controls, then refreshes tabs and colours. Switching projects saves the
 * current project first, then opens the new or demo project and records it. After TCP sockets are
 * opened, get_license_info_wEquip reads the serial number and licensed options into
 * rwc.Lora_lic_val and the License menu. The remaining helpers set power limits, receive gain and
 * polarity lists, and option visibility from the model and configuration labels, mostly through
 * shared state in rwc, rmt and PrjData.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

using System.Net.NetworkInformation;

using CefSharp.WinForms;
using CefSharp;
using System.Management;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using System.Runtime.InteropServices.WindowsRuntime;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads every setting from the named INI file into controls and shared fields, then
        /// refreshes tabs, colours and the IP spinners. Any exception not caught by an inner
        /// handler skips the remaining steps and is shown in a message box. The wait window is
        /// removed both before the load and after the catch, so it is cleared even when a step
        /// fails.
        /// </summary>
        void open_ini_util(string fname)
        {
            remov_wait_win();

            ini app_util_ini = new ini();

            app_util_ini.INIFile(fname);

            init_duts_all_test_result_status();

            int form_w = 1366;
            int form_h = 768;

            try
            {
                // The menu is cleared before it is rebuilt, so reloading the file does not
                // duplicate recent-project entries.
                projectListToolStripMenuItem1.DropDownItems.Clear();

                string tempStr = "";
                // u is the INI key index and caps the number of reads at rwc.NUM_SAVED_LAST_PRJ,
                // while i counts the entries added. Empty or .\\ keys are passed over and reading
                // continues with the next key.
                int i = 0;

                for (int u = 0; u < rwc.NUM_SAVED_LAST_PRJ; u++)
                {
                    tempStr = app_util_ini.IniReadValue("LAST_PRJ", "PRJ_" + u.ToString(), "");

                    try
                    {
                        // Empty values and the bare .\\ placeholder are skipped. Each kept path
                        // becomes a menu item whose click goes to BT_OPEN_PRJ_Click.
                        if (tempStr.Length > 0 && !tempStr.Equals(".\\"))
                        {
                            ToolStripMenuItem item = new ToolStripMenuItem();
                            item.Text = tempStr;
                            item.Click += new EventHandler(this.BT_OPEN_PRJ_Click);
                            projectListToolStripMenuItem1.DropDownItems.Add(item);
                            i++;
                        }
                    }
                    catch (Exception err1) { }
                }

                // The text boxes are filled first and PrjData copies their text, so the two hold
                // the same values after loading.
                TB_PROJECT_PATH.Text = app_util_ini.IniReadValue("PRJ_INFO", "LAST_PRJ_PATH", ".\\");
                TB_PRJ_NAME.Text = app_util_ini.IniReadValue("PRJ_INFO", "LAST_PRJ_NAME", "NONE");
                TB_DUT_NAME.Text = app_util_ini.IniReadValue("PRJ_INFO", "LAST_DUT_NAME", "NONE");

                PrjData.PrjPath = TB_PROJECT_PATH.Text;
                PrjData.PrjName = TB_PRJ_NAME.Text;
                PrjData.DutName = TB_DUT_NAME.Text;

                
                rwc.gHostNIC_NAME = app_util_ini.IniReadValue("UTIL_ENV", "NIC_NAME", "NIC_NONE");
                rwc.gHostNIC_IP = app_util_ini.IniReadValue("UTIL_ENV", "NIC_IP", "0.0.0.0");

                // This instrument address is also split into the four NUM_IPA spinners near the
                // end of this method.
                TB_IPADR.Text = app_util_ini.IniReadValue("UTIL_ENV", "IP_ADDR", "192.168.0.33");
                TB_DUT_GW_IP.Text = app_util_ini.IniReadValue("UTIL_ENV", "DUT_GW_ADDR", "192.168.0.2");
                TB_GW_HOST_PORT.Text = app_util_ini.IniReadValue("UTIL_ENV", "DUT_GW_HOST_PORT", "1780");


                // Width and height default to 1366 by 800 when the keys are missing, and the form
                // is resized at once.
                form_w = app_util_ini.IniReadValue("UTIL_ENV", "FORM_W", 1366);
                form_h = app_util_ini.IniReadValue("UTIL_ENV", "FORM_H", 800);
                this.Size = new Size(form_w, form_h);

                String fNameAsk = "";
                String SpyFlag = "";


                String remote = app_util_ini.IniReadValue("UTIL_ENV", "REMOTE_WIN", "NEW");

                fNameAsk = app_util_ini.IniReadValue("UTIL_ENV", "FILE_SAVE_ASK", "NONE");
                SpyFlag = app_util_ini.IniReadValue("UTIL_ENV", "VIEW_SPY", "ENABLE");

                CK_PASTE_CAPTURED_IMG.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_PASTE_CAPTURED_IMG", true);
                CK_SHOW_LINKMSG_WHILE_TEST.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_SHOW_LINKMSG_WHILE_TEST", true);


                CK_RELOAD_DUT_CTRL_AT_START.Checked = app_util_ini.IniReadValue("UTIL_ENV", "RELOAD_DUT_CTRL_FILE", false);
                PrjData.DutCtrlFname = app_util_ini.IniReadValue("UTIL_ENV", "DUT_CTRL_FILE_NAME", "");


                // graph form
                CK_SHOW_PER_WIN.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_PER_GRAPH", CK_SHOW_PER_WIN.Checked);
                // These reads use each control's current checked state as the default, so a
                // missing key keeps the designer value. CK_SHOW_SPY is set again further down from
                // the VIEW_SPY key, and that later value wins.
                CK_SHOW_SPY.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_SPY", CK_SHOW_SPY.Checked);
                CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_PERF_PARAM_INIT", CK_INIT_PERF_PARAM_WITH_NEW_DUT.Checked);
                // The stored numbers are cast to decimal for NumericUpDown.Value. A value outside
                // the control's Minimum..Maximum throws, and the outer catch then ends the whole
                // load.
                NUM_SPY_MAX_LINE.Value = (decimal)app_util_ini.IniReadValue("UTIL_ENV", "MAX_LN_SPY", 300);

                NUM_LINK_MAX_LINE.Value = (decimal)app_util_ini.IniReadValue("UTIL_ENV", "MAX_LN_LA", 300);
                NUM_NRT_MAX_LINE.Value = (decimal)app_util_ini.IniReadValue("UTIL_ENV", "MAX_LN_NRT_JSON", 300);
                CK_ATTACH_RAW_DAT_CERTI.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_ATTACH_RAW_DAT_CERTI", true);
                
                CK_STOP_LINK_AFTER_CERT_TEST.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_STOP_LINK_AFTER_CERT_TEST", false);
                CK_CERT_ADR.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_CERT_ADR", true);
                CK_CERT_OPT_DR.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_CERT_OPT_DR", true);
                CK_STOP_LINK_AFTER_PERF_TEST.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_STOP_LINK_AFTER_PERF_TEST", true);

                CK_SHOW_GW_LEGEND.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_SHOW_GW_LEGEND", true);
                CK_SHOW_GW_GRAPH_DOT.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_SHOW_GW_GRAPH_DOT", true);
                CK_GWT_NRT_GRAPH_THICK.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_GWT_NRT_GRAPH_THICK", false);
                CK_SHOW_NRT_MASK.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_SHOW_NRT_MASK", false);

                CK_CERT_PERM_C.Checked = app_util_ini.IniReadValue("UTIL_ENV", "CK_CERT_PERM_C", false);

                // A hidden mask checkbox is forced off, so a stored true cannot leave it checked
                // while the user cannot see or change it.
                if (CK_SHOW_NRT_MASK.Visible == false)
                {
                    CK_SHOW_NRT_MASK.Checked = false;
                }


                // Text zoom always restarts at 1. It is not read from the file.
                NUM_TEXT_ZOOM.Value = 1;
                // comport
                CK_OPEN_DUT_PORT_AT_START.Checked = app_util_ini.IniReadValue("RS232", "AUTO_OPEN", false);
                String port_name = "COM1";
                try
                {
                    port_name = app_util_ini.IniReadValue("RS232", "COM_PORT", "COM1");
                }
                catch (Exception e)
                {
                    port_name = "COM1";
                }
                // The port list is built only when auto-open is set. When the list has items, a
                // negative or past-the-end selection is reset to 0, so later code gets a valid
                // index.
                if (CK_OPEN_DUT_PORT_AT_START.Checked == true)
                {
                    try
                    {
                        // Exceptions while listing ports are ignored, and the combo keeps whatever
                        // items it already had.
                        init_rs232_port_list(rwc.RS232_DUT, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                    }
                    catch (Exception e) { }

                    try
                    {
                        if (CB_DUT_RS232_COMP.Items.Count != 0)
                        {
                            if (CB_DUT_RS232_COMP.SelectedIndex < 0) CB_DUT_RS232_COMP.SelectedIndex = 0;
                            if (CB_DUT_RS232_COMP.SelectedIndex >= CB_DUT_RS232_COMP.Items.Count) CB_DUT_RS232_COMP.SelectedIndex = 0;
                        }
                    }
                    catch (Exception e) { CB_DUT_RS232_COMP.SelectedIndex = 0; }

                }


                String tab_util_sel = "UTIL_REMOTE";
                String tab_perf_sel = "PERF_PER_TEST";
                String ccc = "";

                try
                {
                    app_util_ini.IniReadValue("MENUS", "MAIN_MENU", "CERTI");
                    app_util_ini.IniReadValue("MENUS", "TAB_CERTI_SUB", "CERTI_EU");
                    tab_util_sel = app_util_ini.IniReadValue("MENUS", "TAB_UTIL_SUB", "UTIL_REMOTE");
                }
                catch (Exception e2) { }

                // Only the exact strings NEW, NONE and ENABLE turn these options on. Any other
                // stored text, including a different letter case, turns them off.
                CK_REMOTE_NEW_WIN.Checked = remote.Equals("NEW") ? true : false;
                CB_WITHOUT_NAME.Checked = fNameAsk.Equals("NONE") ? true : false;

                // This overrides the CK_SPY value applied earlier in the method.
                CK_SHOW_SPY.Checked = SpyFlag.Equals("ENABLE") ? true : false;

                // One theme radio button is checked for BLUE, GRAY or GREEN. An unknown value
                // leaves all three unchecked.
                ccc = app_util_ini.IniReadValue("MENUS", "THEME", "BLUE");
                RB_BLUE.Checked = ccc.Equals("BLUE") ? true : false;
                RB_GRAY.Checked = ccc.Equals("GRAY") ? true : false;
                RB_GREEN.Checked = ccc.Equals("GREEN") ? true : false;

                // A control file is loaded only when a name was saved. The saved file is used when
                // reload-at-start is checked; otherwise load_dut_ctrl_file is given an empty name.
                // Load failures are ignored.
                if (PrjData.DutCtrlFname.Length > 0)
                {
                    if (CK_RELOAD_DUT_CTRL_AT_START.Checked)
                    {
                        try
                        {
                            load_dut_ctrl_file(PrjData.DutCtrlFname);
                        }
                        catch (Exception e) { }
                    }
                    else
                    {
                        try
                        {
                            load_dut_ctrl_file("");
                        }
                        catch (Exception e) { }
                    }
                }

                // This relies on the port list built above. Index 0 is chosen first and then
                // replaced by the entry whose text exactly equals the saved port name. The port is
                // opened only when at least one port is listed.
                if (CK_OPEN_DUT_PORT_AT_START.Checked == true)
                {
                    int k = 0;

                    if (CB_DUT_RS232_COMP.Items.Count > 0) CB_DUT_RS232_COMP.SelectedIndex = 0;
                    for (k = 0; k < CB_DUT_RS232_COMP.Items.Count; k++)
                    {
                        if (CB_DUT_RS232_COMP.Items[k].ToString().Equals(port_name))
                        {
                            CB_DUT_RS232_COMP.SelectedIndex = k;
                            break;
                        }
                    }

                    if (CB_DUT_RS232_COMP.Items.Count > 0)
                    {
                        try
                        {
                            // An open failure is ignored and the rest of the load continues.
                            open_rs232(rwc.RS232_DUT, serialPort_dut, BT_CON_DUT_RS232, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD);
                        }
                        catch (Exception e) { }
                    }
                }

                // Both NST values select the same sub-tab and differ only in CB_NST_TRX: SG for
                // the TX value, SA for the RX value. An unrecognised value keeps the current
                // utility sub-tab.
                if (tab_util_sel.Equals("UTIL_NST_TX"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
                    CB_NST_TRX.Text = "SG";
                }
                else if (tab_util_sel.Equals("UTIL_NST_RX"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_NST;
                    CB_NST_TRX.Text = "SA";
                }
                else if (tab_util_sel.Equals("UTIL_MFG"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_MFG;
                }
                else if (tab_util_sel.Equals("UTIL_FUOTA_CERT"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_CERT;
                }
                else if (tab_util_sel.Equals("UTIL_FUOTA_RWC"))
                {
                    TAB_UTIL_SUB.SelectedTab = TAB_UTIL_FUOTA_DORRIBEX;
                }


                if (tab_perf_sel.Equals("PERF_PER_TEST"))
                {
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_PER;
                }
                else if (tab_perf_sel.Equals("PERF_LBT_TEST"))
                {
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_LBT_TEST;
                }
                else if (tab_perf_sel.Equals("PERF_GW_AUTO"))
                {
                    TAB_PERF_SUB.SelectedTab = TAB_PERF_GW_AUTO_TEST;
                }


                // These refresh calls run only after every control holds its loaded value.
                // set_nst_trx runs only when the main menu ended on the utility tab.
                set_main_tab_index();
                main_menu_tab_sel();
                
                close_my_popup();
                
                setup_color_titlebar();

                set_util_sel_sub_color();
                set_perf_sel_sub_color();
                click_cert_buttons_act();


                if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                {
                    set_nst_trx();

                }
                show_current_work(0);
                


                // An empty address leaves the four spinners unchanged.
                if (TB_IPADR.Text.Equals(""))
                {

                }
                else
                {
                    string[] splitStr = TB_IPADR.Text.Split(".".ToCharArray());

                    string str1 = "192";
                    string str2 = "168";
                    string str3 = "0";
                    string str4 = "100";


                    try
                    {
                        NUM_IPA_1.Value = int.Parse(splitStr[0]) < 0 ? 0 : int.Parse(splitStr[0]) > 255 ? 255 : int.Parse(splitStr[0]);
                    }
                    catch (Exception e31)
                    {
                        NUM_IPA_1.Value = int.Parse(str1);
                    }
                    try
                    {
                        NUM_IPA_2.Value = int.Parse(splitStr[1]) < 0 ? 0 : int.Parse(splitStr[1]) > 255 ? 255 : int.Parse(splitStr[1]);
                    }
                    catch (Exception e31)
                    {
                        NUM_IPA_2.Value = int.Parse(str2);
                    }
                    try
                    {
                        NUM_IPA_3.Value = int.Parse(splitStr[2]) < 0 ? 0 : int.Parse(splitStr[2]) > 255 ? 255 : int.Parse(splitStr[2]);
                    }
                    catch (Exception e31)
                    {
                        NUM_IPA_3.Value = int.Parse(str3);
                    }
                    try
                    {
                        NUM_IPA_4.Value = int.Parse(splitStr[3]) < 0 ? 0 : int.Parse(splitStr[3]) > 255 ? 255 : int.Parse(splitStr[3]);
                    }
                    catch (Exception e31)
                    {
                        NUM_IPA_4.Value = int.Parse(str4);
                    }

                }

                system_set_ip();
            }
            catch (Exception err)
            {
                MessageBox.Show("open_ini_util()" + err.ToString());
            }

            remov_wait_win();
        }


        ////////////////////////////////////////////////////////////////////////////////////
        void set_fuota_visible()
        {
            // The FUOTA button is shown only while the class label contains Class A. When the
            // button is hidden while its sub-tab is open, the MFG button handler runs first, so
            // the sub-tab moves off the page whose button disappears.
            if (LB_CFG_CLASS.Text.Contains("Class A"))
            {
                BT_UTIL_FUOTA_DORRIBEX.Visible = true;
            }
            else
            {
                if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX)
                {
                    BT_UTIL_MFG_Click(null, null);
                }
                BT_UTIL_FUOTA_DORRIBEX.Visible = false;
            }
        }

        ////////////////////////////////////////////////////////////////////////////////////
        void set_perm_c_option()
        {
            // The permanent class C checkbox is offered only when the class label contains Class C
            // and the version label contains 1.0.4. Hiding it also stops send_perm_c_option from
            // sending anything.
            if (LB_CFG_CLASS.Text.Contains("Class C") && LB_CFG_LORA_VER.Text.Contains("1.0.4"))
            {
                CK_CERT_PERM_C.Visible = true;
            }
            else
            {
                CK_CERT_PERM_C.Visible = false;
            }
        }

        /// <summary>
        /// Sends ON or OFF to match the checkbox, but only while the checkbox is visible. For any
        /// other class and version combination no command is sent.
        /// </summary>
        void send_perm_c_option()
        {
            if (CK_CERT_PERM_C.Visible == true)
            {
                if (CK_CERT_PERM_C.Checked == true)
                {
                    rmt.query_remote_cmd("CONF:CERT:PERMANENT_C ON");
                }
                else
                {
                    rmt.query_remote_cmd("CONF:CERT:PERMANENT_C OFF");
                }
            }
        }



        //////////////////////////////////////////////////////////////////////////
        void save_prvprj_open_newprj(OpenFileDialog myOpenPrj)
        {
            // The file name must contain .prj and must not contain .ini. Both are substring tests,
            // so a name like a.prj.ini is rejected. On rejection the wait window is removed and
            // the current project stays open.
            if ((myOpenPrj.FileName.Contains(".prj") == false) ||
                (myOpenPrj.FileName.Contains(".ini") == true))
            {
                MessageBox.Show("Wrong file name or format");
                remov_wait_win();
                return;
            }


            popup_wait_win();

            if (PrjData.PrjName.Equals(".\\") == false &&
                PrjData.PrjName.Equals("NONE") == false)
            {
                // The current project is saved only when a real DUT name is set. The utility INI
                // and project INI are written before PrjData.PrjIniName is replaced, so
                // save_ini_prj still writes to the old project's file. Save errors are ignored,
                // and the new project is opened anyway.
                if (PrjData.DutName.Length > 0 && PrjData.DutName.Equals("NONE") == false)
                {
                    try
                    {
                        // auto save PRV project
                        save_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
                        save_ini_prj(PrjData.PrjIniName);

                        System.Threading.Thread.Sleep(300);
                    }
                    catch { }
                }
            }



            PrjData.PrjIniName = myOpenPrj.FileName;


            open_prj(PrjData.PrjIniName);      


            if (PrjData.PrjName.Equals(".\\") == false &&
                PrjData.PrjName.Equals("NONE") == false)
            {
                // After opening, the settings are saved again and the recent-project list is
                // updated, so the newly opened file is recorded in the utility INI.
                save_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
                update_last_prj_list(dir_ini + rwc.RWC5020A_UTIL_INI);
            }

            // The form is re-enabled and rwc.gAtest_flag is cleared whether or not open_prj
            // succeeded.
            this.Enabled = true;
            rwc.gAtest_flag = 0;
            remov_wait_win();
        }

        private void openDemoProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The demo file name comes from the software version: multiply by 100, drop any
            // fraction with the cast, then multiply by 10. For example, 2.5 gives 250, then 2500,
            // and DEMO_V2500.prj.
            int DemoVer = (int)(rwc.gSw_version * 100);
            DemoVer *= 10;

            int nFileExist = 0;
            
            string findFname = "DEMO_V" + DemoVer.ToString() + ".prj";

            myDebug_msg("openDemoProjectToolStripMenuItem_Click demo=" + findFname);

            // openPrj.FileName is set before the existence check, so it holds the demo path even
            // when the file turns out to be missing.
            openPrj.FileName = ".\\DEMO\\" + findFname;

            try
            {
                // Existence is checked by listing .\\DEMO and comparing the file names exactly,
                // including letter case (Mono lists ".\\DEMO/name"). A missing DEMO directory
                // throws and ends in the second message box.
                foreach (string fname in Directory.GetFiles(".\\DEMO"))
                {
                    if (Path.GetFileName(fname).Equals(findFname))
                    {
                        nFileExist = 1;
                        break;
                    }
                }

                if (nFileExist == 1)
                {
                    // openPrj already holds the demo path, so the normal open routine, including
                    // its save of the current project, is reused.
                    save_prvprj_open_newprj(openPrj);
                }
                else
                {
                    MessageBox.Show("There is no demo project in your disk\nPlease download demo project and copy project files \ninto the ./DEMO directory sub of application installed dirctory");
                    try
                    {
                        // When the file is missing, the demo site string is passed to
                        // Process.Start, and any failure to launch it is ignored.
                        System.Diagnostics.Process.Start(rwc.DEMO_PROJECT_SITE_STR);
                    }
                    catch
                    {
                    }

                }
                // These flags are cleared after either branch, but not when the directory listing
                // throws.
                this.Enabled = true;
                rwc.gOpeningDutDataflag = 0;
                rwc.gSizeChanging = 0;
                rwc.gWaitingResize = 0;
            }
            catch (Exception e2)
            {
                MessageBox.Show("There is something wrong with your demo project\nPlease download the demo project and copy project files \ninto the ./DEMO directory sub of application installed dirctory");
            }

        }

        private void CK_SHOW_DEBUG_WIN_CheckedChanged(object sender, EventArgs e)
        {
            if (CK_SHOW_DEBUG_WIN.Checked)
            {
                show_panel(PN_DEBUG_WIN);
            }
            else
            {
                hide_panel(PN_DEBUG_WIN);
            }
        }

        void set_rwc_con_box_size()
        {
            // Places the panel 350 pixels in from the form's current right edge and keeps its
            // vertical position. It is called each time the panel is shown, so it uses the width
            // at that moment.
            PN_DORRIBEX5020A_CONTROL.Location = new System.Drawing.Point(this.Size.Width - 350, PN_DORRIBEX5020A_CONTROL.Location.Y);
        }

        void show_rwc_con_box()
        {
            // The panel is shown only when rwc.gAtest_flag is 0 and the panel is not already
            // visible. Other popups are closed and the panel is brought to the front and
            // repositioned before it becomes visible.
            if (rwc.gAtest_flag == 0 && PN_DORRIBEX5020A_CONTROL.Visible == false)
            {
                close_my_popup();
                PN_DORRIBEX5020A_CONTROL.BringToFront();
                set_rwc_con_box_size();
                PN_DORRIBEX5020A_CONTROL.Visible = true;
            }
        }


        private void PB_EQUIP_ICO_Click(object sender, EventArgs e)
        {
            show_rwc_con_box();
        }

        private void ICO_CLOSE_RWC5020A_CONCTROL_MouseClick(object sender, MouseEventArgs e)
        {
            // The panel closes unless either scan button's caption contains STOP, in which case it
            // stays open.
            PN_DORRIBEX5020A_CONTROL.Visible = (BT_SCAN_DORRIBEX_COMP.Text.Contains("STOP") || BT_SCAN_IP.Text.Contains("STOP")) ? true : false;
        }

        private void BT_CLOSE_RWC5020_PN_Click(object sender, EventArgs e)
        {
            // This uses the same rule as the close icon handler.
            PN_DORRIBEX5020A_CONTROL.Visible = (BT_SCAN_DORRIBEX_COMP.Text.Contains("STOP") || BT_SCAN_IP.Text.Contains("STOP")) ? true : false;
        }

        private void BT_GW_IP_CONFIG_Click(object sender, EventArgs e)
        {
            close_my_popup();
            show_panel(PN_GW_IP_CFG);
        }

        void set_form_title_text()
        {
            string dateNow = "";
            DateTime dt = DateTime.Now;

            // A timestamp is added only when rwc.TESTING is 1, and a DEMO marker only when
            // rwc.gDemoUnit is 1.
            if (rwc.TESTING == 1)
            {
                dateNow = dt.ToString();
            }

            if (rwc.gDemoUnit == 1)
                dateNow = dateNow + " - DEMO - ";

            try
            {
                // If the host IP property is not set, this access throws and the empty catch
                // leaves both the server label and the window title unchanged.
                string host_ip_str = rmt.gHostIpProp.Address.ToString();
                LB_SERVER_IP.Text = "SERVER IP : " + host_ip_str;

                if (CK_SHOW_LOCAL_IP_ON_APP.Checked == true && host_ip_str.Length > 0)
                {
                    dateNow = dateNow + "     Local IP=" + host_ip_str;
                }
                this.Text = rwc.BASE_TITLE_STR + "( " + LB_VERSION.Text + "  " + LB_DORRIBEX5020x.Text + " )" + dateNow;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Closes whichever of the three sockets exist, then opens three new connections to port
        /// 5001 at the address in TB_IPADR. ret is reassigned by each init_socket call, so the
        /// value returned is that of the third socket. An exception while opening returns false.
        /// </summary>
        bool system_open_dotnet_winsock()
        {
            bool ret = false;

            try
            {
                if (rmt.rwcSock1 != null)
                {
                    rmt.rwcSock1.Close();
                    rmt.rwcSock1 = null;
                }
                if (rmt.rwcSock2 != null)
                {
                    rmt.rwcSock2.Close();
                    rmt.rwcSock2 = null;
                }
                if (rmt.rwcSock3 != null)
                {
                    rmt.rwcSock3.Close();
                    rmt.rwcSock3 = null;
                }
            }
            catch
            {
            }

            try
            {
                ret = rmt.init_socket(0, TB_IPADR.Text, "5001", true, 5000);
                ret = rmt.init_socket(1, TB_IPADR.Text, "5001", true, 5000);
                ret = rmt.init_socket(2, TB_IPADR.Text, "5001", true, 5000);
                
                // The title is refreshed before the result is checked, so it updates even when a
                // connection fails.
                set_form_title_text();

                if (ret == true)
                {
                    myDebug_msg("succeeded to open socket");
                }
                else
                {
                    myDebug_msg("err : failed to open socket");
                }
            }
            catch
            {
                myDebug_msg("err : failed to open socket");
            }

            if (ret == false)
            {
                myDebug_msg("failed to open socket");
            }

            return ret;
        }

        private string GetHddSerial()
        {
            return "";
        }


        /// <summary>
        /// Rebuilds the License menu from instrument queries, in order: model check, serial number,
        /// demo flag, then one query per licensed option. Each option's state is stored in
        /// rwc.Lora_lic_val.
        /// </summary>
        void get_license_info_wEquip() // Remote mode
        {
            string result = "";
            string result_serial = "";

            LicensetoolStripMenuItem.DropDownItems.Clear();

            // When rwc.gRWC5020_IsConnected is 0, the IDN reply must contain the model prefix
            // checked here. A failed query or any other reply returns early and leaves the menu
            // empty.
            if (rwc.gRWC5020_IsConnected == 0)
            {
                try
                {
                    result = rmt.query_idn(rmt.lora_read_idn);
                }
                catch (Exception e1)
                {
                    return;
                }

                if (result.Contains("RWC502") == false)
                    return;
            }

            // Line breaks become spaces, and result_serial drops the first four characters. A
            // reply shorter than four characters makes Remove throw, so result_serial stays unset
            // and serial_num becomes 0 below.
            result = rmt.query_idn(rmt.lora_read_serial);
            result = result.Replace('\n', ' ');
            result = result.Replace('\r', ' ');
            try
            {
                result_serial = result.Remove(0, 4);
            }
            catch (Exception e2)
            {
            }

            system_setup_dorribex5020_stat_con();

            ToolStripMenuItem item = new ToolStripMenuItem();
            // The menu text drops the first two reply characters and adds a model prefix chosen
            // from the model label. A label matching neither branch gets the first prefix.
            if (GetText(LB_DORRIBEX5020x).Contains("5020"))
            {
                item.Text = "Serial Number : RWC5020" + result.Remove(0, 2);
            }
            else if (GetText(LB_DORRIBEX5020x).Contains("5021"))
            {
                item.Text = "Serial Number : RWC5021" + result.Remove(0, 2);
            }
            else
            {
                item.Text = "Serial Number : RWC5020" + result.Remove(0, 2);
            }
            LicensetoolStripMenuItem.DropDownItems.Add(item);


            int serial_num = 0;
            try
            {
                serial_num = int.Parse(result_serial);
            }
            catch (Exception e3)
            {
                serial_num = 0;
            }

            // A serial below 100 marks a demo unit, so 42 gives 1 and 512 gives 0. The demo option
            // query just below overwrites this flag: a reply containing OFF clears it, and any
            // other reply sets it.
            rwc.gDemoUnit = (serial_num < 100) ? 1 : 0;


            //// Reset the demo unit flag
            result = rmt.query_idn(rmt.lora_read_option_demo);
            rwc.gDemoUnit = (result.Contains("OFF") == true) ? 0 : 1;
            set_form_title_text();
            ////


            rwc.gTestWoEquip = 0;
            // Indices 0 and 1 are always ON without a query. Every other index is queried with the
            // command in column 0 of rwc.Lora_lic_name.
            if (NUM_LIC > 0)
            {
                GetHddSerial();
                for (int n = 0; n < NUM_LIC; n++)
                {
                    if (n == 0) result = "ON";
                    else if (n == 1) result = "ON";
                    else
                    {
                        result = rmt.query_idn(rwc.Lora_lic_name[n, 0]);
                        result = result.Replace("\n", "");
                        result = result.Replace("\r", "");

                        // For the warranty option, a NAK or one specific fixed reply value counts
                        // as OFF.
                        if (n == rwc.LIC_OPT_WARRANTY)
                        {
                            if (result.Contains("NAK"))
                                result = "OFF";
                            if (result.Contains("2021.01.01"))
                                result = "OFF";
                        }


                        // Replies are normalised in order: NAK gives OFF, then any ON gives ON,
                        // then any OFF gives OFF. Otherwise the raw text is kept and shown in the
                        // menu as it is.
                        result = result.Contains("NAK") ? "OFF" :
                             result.Contains("ON") ? "ON" :
                             result.Contains("OFF") ? "OFF" :
                             result;
                    }

                    // For the model checked here, these options are forced OFF whatever the
                    // instrument answered.
                    if (GetText(LB_DORRIBEX5020x).Contains("RWC5021P"))
                    {
                        if (n == rwc.LIC_UTIL_IDX || 
                            n == rwc.LIC_PERF_IDX || 
                            n == rwc.LIC_GWT_IDX || 
                            n == rwc.LIC_NST_IDX ||
                            n == rwc.LIC_CERTI_SK_IDX)
                        {
                            result = "OFF";
                        }
                    }
                    

                    // The flag is true only when the normalised text contains ON. The maintenance
                    // and warranty indices are then forced true, so their menu text may still read
                    // OFF or show the raw reply.
                    rwc.Lora_lic_val[n] = result.Contains("ON") ? true : false;

                    if (n == rwc.LIC_OPT_MAINT_IDX || n == rwc.LIC_OPT_WARRANTY) rwc.Lora_lic_val[n] = true;

                    // The flag is stored before this check, so a skipped option keeps its value
                    // but gets no menu entry. Entries are skipped for options not listed on the
                    // model checked here, and for a warranty that reads OFF.
                    if (GetText(LB_DORRIBEX5020x).Contains("RWC5021P") &&
                        (n == rwc.LIC_GWT_IDX || 
                         n == rwc.LIC_NST_IDX ||
                         n == rwc.LIC_CERTI_SK_IDX ||
                         n == rwc.LIC_BAND_400 ||
                         n == rwc.LIC_BAND_900
                         )
                        )
                    {
                        continue;
                    }
                    if (n == rwc.LIC_OPT_WARRANTY && result == "OFF")
                    {
                        continue;
                    }
                    item = new ToolStripMenuItem();
                    // This model takes display names from column 1 of Lora_lic_name_5021p; all
                    // other models use column 1 of Lora_lic_name.
                    if (GetText(LB_DORRIBEX5020x).Contains("RWC5021P")) {
                        item.Text = rwc.Lora_lic_name_5021p[n, 1] + ":" + result;
                    }
                    else
                    {
                        item.Text = rwc.Lora_lic_name[n, 1] + ":" + result;
                    }
                    LicensetoolStripMenuItem.DropDownItems.Add(item);
                }
                system_show_scr_ato_license();
            }

            set_create_report_bt_enable();
        }

        /// <summary>
        /// Without an instrument, the menu shows NO EQUIP as the serial, and options are set by
        /// comparing the GetHddSerial value with the listed constants. On a match, every option is
        /// unlocked and rwc.gTestWoEquip becomes 1. Otherwise options from index 2 up are cleared,
        /// the certification sub-tab returns to its first page and the flag is 0.
        /// </summary>
        void system_get_license_info_woEquip() //stand alone mode
        {
            LicensetoolStripMenuItem.DropDownItems.Clear();

            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = "Serial Number : NO EQUIP";
            LicensetoolStripMenuItem.DropDownItems.Add(item);

            string hdd_serial = GetHddSerial();

            if (hdd_serial.Equals(rwc.HDD_SERIAL_PELTAVO_TEST) ||
               hdd_serial.Equals(rwc.HDD_SERIAL_PELTAVO_TEST2) ||
               hdd_serial.Equals(rwc.HDD_SERIAL_PELTAVO_TEST4) ||
               hdd_serial.Equals(rwc.HDD_SERIAL_PELTAVO_TEST5) ||
               hdd_serial.Equals(rwc.HDD_SERIAL_PELTAVO_TEST7)
               )
            {
                for (int n = 0; n < NUM_LIC; n++)
                {
                    rwc.Lora_lic_val[n] = true;

                    item = new ToolStripMenuItem();
                    item.Text = rwc.Lora_lic_name[n, 1] + ":UNLOCK";
                    LicensetoolStripMenuItem.DropDownItems.Add(item);
                }


                rwc.gTestWoEquip = 1;
            }
            else
            {
                // Indices 0 and 1 keep their previous values in this branch.
                for (int n = 2; n < NUM_LIC; n++)
                {
                    rwc.Lora_lic_val[n] = false;
                    TAB_CERTI_SUB.SelectedIndex = 0;

                }
                rwc.gTestWoEquip = 0;
            }
            system_show_scr_ato_license();
        }

        void set_lb_equip(string idn_str)
        {
            // These substring tests, taken in this order, map the IDN reply to a model label. Any
            // unmatched reply gets the same label as the second branch.
            if (idn_str.Contains("RWC5020A"))
            {
                LB_DORRIBEX5020x.Text = "RWC5020A";
            }
            else if (idn_str.Contains("RWC5020B"))
            {
                LB_DORRIBEX5020x.Text = "RWC5020B";
            }
            else if (idn_str.Contains("RWC5020M"))
            {
                LB_DORRIBEX5020x.Text = "RWC5020M";
            }
            else if (idn_str.Contains("RWC5021P"))
            {
                LB_DORRIBEX5020x.Text = "RWC5021P";
            }
            else
            {
                LB_DORRIBEX5020x.Text = "RWC5020B";
            }
        }

        void add_rx_pol_inverse()
        {
            // INVERSE is added only if absent, so repeated calls keep a single entry, always
            // appended at the end of the list.
            if (CB_NST_RX_POL.Items.IndexOf("INVERSE") < 0)
            {
                CB_NST_RX_POL.Items.Add("INVERSE");
            }
        }

        void remove_rx_pol_inverse()
        {
            int idx = CB_NST_RX_POL.Items.IndexOf("INVERSE");

            if (idx >= 0 && idx < CB_NST_RX_POL.Items.Count)
            {
                // If the last entry is selected, the selection moves to 0 before removal.
                // add_rx_pol_inverse appends INVERSE last, so this keeps the combo from pointing
                // at the removed item.
                if (CB_NST_RX_POL.SelectedIndex == CB_NST_RX_POL.Items.Count - 1)
                {
                    CB_NST_RX_POL.SelectedIndex = 0;
                }
                CB_NST_RX_POL.Items.Remove("INVERSE");
            }
        }

        void set_rx_polarity_list(string equip)
        {
            // Every branch adds INVERSE, so the list offers that option whatever model string is
            // passed.
            if (equip.Contains("RWC5020A"))
            {
                add_rx_pol_inverse();
            }
            else if (equip.Contains("RWC5020B") || equip.Contains("RWC5020M"))
            {
                add_rx_pol_inverse();
            }
            else
            {
                add_rx_pol_inverse();
            }

        }

        void set_equip_pow_range(string equip_str)
        {
            // The _64 variants are tested before the plain names because a _64 string also
            // contains the plain name. An unmatched string keeps the previous limits, and
            // check_min_max_power runs in every case.
            if (equip_str.Contains("RWC5020A"))
            {
                rwc.EQUIP_MIN_POW = rwc.MIN_POW_RWC5020A;
                rwc.EQUIP_MAX_POW = rwc.MAX_POW_RWC5020A;
            }
            else if (equip_str.Contains("RWC5020B_64") || equip_str.Contains("RWC5020M_64"))
            {
                rwc.EQUIP_MIN_POW = rwc.MIN_POW_RWC5020B_64;
                rwc.EQUIP_MAX_POW = rwc.MAX_POW_RWC5020B_64;
            }
            else if (equip_str.Contains("RWC5020B") || equip_str.Contains("RWC5020M"))
            {
                rwc.EQUIP_MIN_POW = rwc.MIN_POW_RWC5020B;
                rwc.EQUIP_MAX_POW = rwc.MAX_POW_RWC5020B;
            }
            else if (equip_str.Contains("RWC5021P"))
            {
                rwc.EQUIP_MIN_POW = rwc.MIN_POW_RWC5021P;
                rwc.EQUIP_MAX_POW = rwc.MAX_POW_RWC5021P;
            }
            check_min_max_power(equip_str);
        }

        void update_rx_gain_list()
        {
            // All three combos are cleared and refilled, which drops any current selection. The
            // model checked first gets HIGH, MEDIUM and LOW; every other model also gets LOWER.
            CB_RX_INIT_GAIN.Items.Clear();
            CB_NST_INIT_RX_G.Items.Clear();
            CB_NRT_INIT_RX_G.Items.Clear();
            if (GetText(LB_DORRIBEX5020x).Contains("RWC5020A"))
            {
                CB_RX_INIT_GAIN.Items.Add("HIGH");
                CB_RX_INIT_GAIN.Items.Add("MEDIUM");
                CB_RX_INIT_GAIN.Items.Add("LOW");
                CB_NST_INIT_RX_G.Items.Add("HIGH");
                CB_NST_INIT_RX_G.Items.Add("MEDIUM");
                CB_NST_INIT_RX_G.Items.Add("LOW");
                CB_NRT_INIT_RX_G.Items.Add("HIGH");
                CB_NRT_INIT_RX_G.Items.Add("MEDIUM");
                CB_NRT_INIT_RX_G.Items.Add("LOW");
            }
            else
            {
                CB_RX_INIT_GAIN.Items.Add("HIGH");
                CB_RX_INIT_GAIN.Items.Add("MEDIUM");
                CB_RX_INIT_GAIN.Items.Add("LOW");
                CB_RX_INIT_GAIN.Items.Add("LOWER");
                CB_NST_INIT_RX_G.Items.Add("HIGH");
                CB_NST_INIT_RX_G.Items.Add("MEDIUM");
                CB_NST_INIT_RX_G.Items.Add("LOW");
                CB_NST_INIT_RX_G.Items.Add("LOWER");
                CB_NRT_INIT_RX_G.Items.Add("HIGH");
                CB_NRT_INIT_RX_G.Items.Add("MEDIUM");
                CB_NRT_INIT_RX_G.Items.Add("LOW");
                CB_NRT_INIT_RX_G.Items.Add("LOWER");
            }
        }


    }
}
