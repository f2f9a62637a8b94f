/*
 * Form event handlers and helpers for a LoRa test window, covering these areas: performance-tab
 * clicks that run an RX2 test item and print its result, opening the instrument-control panel,
 * enabling controls by device type, region and class, moving per-region certification parameters
 * between numeric controls and Module1 fields, resetting performance criteria, and keeping
 * path-loss values in step across tabs. Most handlers are gated by shared state. The project and
 * device names in PrjData and the device combo must be set. The Module1 flags gAtest_flag,
 * gDisp_thread_flag and gOpeningDutDataflag must also be clear. Each setup_*_certi_test_params
 * method fills controls for a fixed set of tree indices, and its cert_save_* partner writes back
 * for the same set, so the two index lists must be changed together.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LoRa
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs one RX2 performance test item and shows its result. It stops when no real project
        /// is open (path ".\\" or "NONE"), the device name is "NONE" or no device is picked in
        /// CB_DUT_LIST. It also stops while a display thread runs, while device data is being
        /// loaded, or while gAtest_flag is set. The four handlers below repeat this logic and
        /// differ only in the first argument, which rises by one per handler from 11 here to 15 in
        /// the DR7 handler.
        /// </summary>
        void LB_PERF_RX2_DR3_Click(object sender, EventArgs e)
        {
            if (modLoRa.PrjData.PrjName.Equals(".\\")   ||
                modLoRa.PrjData.PrjName.Equals("NONE")  ||
                modLoRa.PrjData.DutName.Equals("NONE")  ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            if (Module1.gDisp_thread_flag != 0)
                return;
            if(Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
            {
                // The item is run first so that Module1.gPerfPerTestItemIdx holds the index the
                // next line prints.
                rx2_perf_dr_click(11, 1);
                perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
            }
        }

        void LB_PERF_RX2_DR4_Click(object sender, EventArgs e)
        {
            if (modLoRa.PrjData.PrjName.Equals(".\\") ||
                modLoRa.PrjData.PrjName.Equals("NONE") ||
                modLoRa.PrjData.DutName.Equals("NONE") ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            if (Module1.gDisp_thread_flag != 0)
                return;
            if(Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
            {
                rx2_perf_dr_click(12, 1);
                perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
            }
        }

        void LB_PERF_RX2_DR5_Click(object sender, EventArgs e)
        {
            if (modLoRa.PrjData.PrjName.Equals(".\\") ||
                modLoRa.PrjData.PrjName.Equals("NONE") ||
                modLoRa.PrjData.DutName.Equals("NONE") ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            if (Module1.gDisp_thread_flag != 0)
                return;
            if(Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
            {
                rx2_perf_dr_click(13, 1);
                perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
            }
        }

        void LB_PERF_RX2_DR6_Click(object sender, EventArgs e)
        {
            if (modLoRa.PrjData.PrjName.Equals(".\\") ||
                modLoRa.PrjData.PrjName.Equals("NONE") ||
                modLoRa.PrjData.DutName.Equals("NONE") ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            if (Module1.gDisp_thread_flag != 0)
                return;
            if(Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
            {
                rx2_perf_dr_click(14, 1);
                perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
            }
        }

        void LB_PERF_RX2_DR7_Click(object sender, EventArgs e)
        {
            if (modLoRa.PrjData.PrjName.Equals(".\\") ||
                modLoRa.PrjData.PrjName.Equals("NONE") ||
                modLoRa.PrjData.DutName.Equals("NONE") ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            if (Module1.gDisp_thread_flag != 0)
                return;
            if(Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
            {
                rx2_perf_dr_click(15, 1);
                perf_show_per_tested_single_result_to_rtb(Module1.gPerfPerTestItemIdx);
            }
        }

        /// <summary>
        /// Only shows the port-config panel; no project or flag check is made here.
        /// </summary>
        void LB_DUT_PORT_NAME_Click(object sender, EventArgs e)
        {
            PN_DUT_PORT_CFG.Visible = true;
        }

        /// <summary>
        /// Lets the user choose a .txt command file, starting from the name in TB_UTIL_RMT_FNAME.
        /// The handler does nothing while gAtest_flag is nonzero.
        /// </summary>
        void loadUserCmdsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog myLoader = default;
            Exception ex = default;

            if (Module1.gAtest_flag == 0)
            {
                // Any other open popup is closed before the dialog opens.
                close_my_popup();
                try
                {
                    myLoader = new OpenFileDialog();
                    myLoader.DefaultExt = "txt";
                    myLoader.Filter = "Command file|*.txt";
                    myLoader.Title = "select a Commands File";
                    myLoader.FileName = TB_UTIL_RMT_FNAME.Text;

                    var res = myLoader.ShowDialog();

                    if (res == DialogResult.OK)
                    {
                        // The file is loaded before its path is stored in PrjData.DutCtrlFname. If
                        // loading throws, the catch below shows the error and the old path is
                        // kept.
                        load_dut_ctrl_file(myLoader.FileName);
                        modLoRa.PrjData.DutCtrlFname = myLoader.FileName;
                        PN_DUT_CMD.BringToFront();
                        PN_DUT_CMD.Visible = true;
                    }
                }
                catch (Exception ex1)
                {
                    ex = ex1;
                    // The full exception text, including the stack trace, is shown to the user
                    // instead of being rethrown.
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the performance summary table into richTextBox1 and then clears the clipboard. It
        /// does nothing during gAtest_flag or while a display thread runs. Callers are expected to
        /// have checked the project and device first, as LB_PERF_SENS_TITLE_Click does.
        /// </summary>
        void process_show_perf_summary_table()
        {
            if (Module1.gAtest_flag == 0)
            {
                if (Module1.gDisp_thread_flag != 0)
                    return;

                create_perf_summary_table(richTextBox1);
                Module1.Sleep(100);
                try
                {
                    // Clipboard access can throw when another process holds the clipboard, and any
                    // failure here is ignored so the table stays shown.
                    Clipboard.Clear();
                }
                catch (Exception ex) 
                {
                }
            }
        }

        // gui event 
        void show_rwc_con_box()
        {
            // If the panel is already visible, the method returns before the popup close and
            // repositioning below. A second click therefore leaves the panel where it is.
            if (Module1.gAtest_flag != 0 || PN_RWC5020A_CONTROL.Visible == true) return;

            // Other popups are closed first, then the panel is raised, placed and shown, so it
            // appears at its new place and on top.
            close_my_popup();
            PN_RWC5020A_CONTROL.BringToFront();
            set_rwc_con_box_size();
            PN_RWC5020A_CONTROL.Visible = true;
        }

        // gui event, user defined func
        void set_rwc_con_box_size()
        {
            // Pins the panel 350 pixels left of the form's right edge and keeps its current Y. For
            // example, a form 1280 wide puts the panel at X 930.
            Point BP5020 = PN_RWC5020A_CONTROL.Location;
            Point RTBP5020 = new Point(Size.Width - 350, BP5020.Y);
            PN_RWC5020A_CONTROL.Location = RTBP5020;
        }

        void pictureBox1_Click(object sender, EventArgs e)
        {
            show_rwc_con_box();

        }

        void cONNECTRWC5020AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            show_rwc_con_box();
        }

        void label_serial_Click(object sender, EventArgs e)
        {
            show_rwc_con_box();
        }

        void LB_PERF_SENS_TITLE_Click(object sender, EventArgs e)
        {
            // This test stops only when the flag equals 1, but process_show_perf_summary_table
            // stops on any nonzero value. Other values pass this guard and are caught there.
            if (Module1.gDisp_thread_flag == 1)
                return;
            if (Module1.gAtest_flag == 0)
            {
                // Unlike the click handlers above, an empty device name is also rejected.
                if (PrjData.PrjName.Equals(".\\")   ||
                    PrjData.PrjName.Equals("NONE")  ||
                    PrjData.DutName.Length <= 0     ||
                    PrjData.DutName.Equals("NONE")  ||
                    CB_DUT_LIST.Text.Length == 0)
                {
                    return;
                }
                process_show_perf_summary_table();
            }
        }

        /// <summary>
        /// The panel can only be hidden while neither scan button shows "STOP". While a scan runs,
        /// the panel stays visible. The next handler uses the same rule for the other close
        /// control.
        /// </summary>
        void ICO_CLOSE_RWC5020A_CONCTROL_Click(object sender, EventArgs e)
        {
            PN_RWC5020A_CONTROL.Visible = (BT_SCAN_RWC_COMP.Text.Contains("STOP") || BT_SCAN_IP.Text.Contains("STOP")) ? true : false;
        }

        void BT_CLOSE_RWC5020_PN_Click(object sender, EventArgs e)
        {
            PN_RWC5020A_CONTROL.Visible = (BT_SCAN_RWC_COMP.Text.Contains("STOP") || BT_SCAN_IP.Text.Contains("STOP")) ? true : false;
        }

        /// <summary>
        /// Sets which LinkADR channel-mask controls can be edited, by device type and region. For
        /// an END device in a region whose text contains "US", "AU" or "CN", the three mask-control
        /// and channel-mask pairs are enabled and the TX power channel-mask panel is hidden. For an
        /// END device in any other region, that panel is shown, the mask-control fields are
        /// disabled and only the channel-mask fields stay enabled. Any non-END type disables all
        /// six fields. The slot options are rebuilt after every branch. Any exception shows only a
        /// fixed error message.
        /// </summary>
        void set_mac_cmd_ch_mask_visible()
        {
            try
            {
                if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                {
                    // Contains is a substring test, so any region label holding one of these
                    // letter pairs takes this branch.
                    if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN"))
                    {
                        PN_PERF_TXPOW_CHMASK.Visible = false;
                        MAC_1_LINKADR_NUM_MASK_CTRL.Enabled = true;
                        MAC_1_LINKADR_NUM_CH_MASK.Enabled = true;
                        MAC_2_LINKADR_NUM_MASK_CTRL.Enabled = true;
                        MAC_2_LINKADR_NUM_CH_MASK.Enabled = true;
                        MAC_3_LINKADR_NUM_MASK_CTRL.Enabled = true;
                        MAC_3_LINKADR_NUM_CH_MASK.Enabled = true;
                    }
                    else
                    {
                        PN_PERF_TXPOW_CHMASK.Visible = true;
                        PN_CH_GRP_ITEM.Visible = false;
                        MAC_1_LINKADR_NUM_MASK_CTRL.Enabled = false;
                        MAC_1_LINKADR_NUM_CH_MASK.Enabled = true;
                        MAC_2_LINKADR_NUM_MASK_CTRL.Enabled = false;
                        MAC_2_LINKADR_NUM_CH_MASK.Enabled = true;
                        MAC_3_LINKADR_NUM_MASK_CTRL.Enabled = false;
                        MAC_3_LINKADR_NUM_CH_MASK.Enabled = true;
                    }
                }
                else
                {
                    PN_CH_GRP_ITEM.Visible = false;
                    MAC_1_LINKADR_NUM_CH_MASK.Enabled = false;
                    MAC_1_LINKADR_NUM_MASK_CTRL.Enabled = false;
                    MAC_2_LINKADR_NUM_CH_MASK.Enabled = false;
                    MAC_2_LINKADR_NUM_MASK_CTRL.Enabled = false;
                    MAC_3_LINKADR_NUM_CH_MASK.Enabled = false;
                    MAC_3_LINKADR_NUM_MASK_CTRL.Enabled = false;
                }
                listup_class_option();
            }
            catch (Exception ex)
            {
                MessageBox.Show("set_mac_cmd_ch_mask_visible() error");
            }
        }

        /// <summary>
        /// Rebuilds the slot choices from the device type and class labels. For END devices, the
        /// MAC response slot is always reset to RX1/RX2 with RX1 selected. The downlink slot gets
        /// RX1/RX2 for Class A, PING for Class B or RXC for Class C, with the first item selected.
        /// If the class label matches none of these, the downlink combo is left empty. Gateway and
        /// NON-SIGNAL types leave both combos as they were and only change the downlink group and
        /// label. The final key and EUI enable step runs for every type.
        /// </summary>
        void listup_class_option()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                CB_PROT_MAC_RSP_SLOT.Items.Clear();
                CB_PROT_DL_SLOT.Items.Clear();
                CB_PROT_MAC_RSP_SLOT.Items.Add("RX1");
                CB_PROT_MAC_RSP_SLOT.Items.Add("RX2");
                CB_PROT_MAC_RSP_SLOT.SelectedIndex = 0;
                // SelectedIndex 0 already selects "RX1"; the Text assignment sets the same value
                // again.
                CB_PROT_MAC_RSP_SLOT.Text = "RX1";

                if (LB_CFG_CLASS.Text.Contains("Class A"))
                {
                    CB_PROT_DL_SLOT.Items.Add("RX1");
                    CB_PROT_DL_SLOT.Items.Add("RX2");
                    CB_PROT_DL_SLOT.SelectedIndex = 0;
                    CB_PROT_DL_SLOT.Text = "RX1";
                    GR_LINK_DL_SLOT.Visible = true;
                    LB_MAC_CMD_DL_SLOT.Text = "";
                }
                else if (LB_CFG_CLASS.Text.Contains("Class B"))
                {
                    CB_PROT_DL_SLOT.Items.Add("PING");
                    CB_PROT_DL_SLOT.SelectedIndex = 0;
                    CB_PROT_DL_SLOT.Text = "PING";
                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "PING SLOT";
                }
                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                {
                    CB_PROT_DL_SLOT.Items.Add("RXC");
                    CB_PROT_DL_SLOT.SelectedIndex = 0;
                    CB_PROT_DL_SLOT.Text = "RXC";
                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "RXC";
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (LB_CFG_CLASS.Text.Contains("Class A"))
                {
                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "";
                }
                else if (LB_CFG_CLASS.Text.Contains("Class B"))
                {
                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "PING SLOT";
                }
                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                {
                    GR_LINK_DL_SLOT.Visible = false;
                    LB_MAC_CMD_DL_SLOT.Text = "RXC";
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL"))
            {
                GR_LINK_DL_SLOT.Visible = false;
            }
            system_set_key_enable_ato_eui();
        }

        /// <summary>
        /// Enables all region certification config buttons, the MFG and LBT buttons and the ALL
        /// button, but only once a real project and device are selected. The matching disable
        /// method below has no such check.
        /// </summary>
        void gui_set_cert_config_btns_true()
        {
            if (PrjData.PrjName.Equals(".\\")   ||
                PrjData.PrjName.Equals("NONE")  ||
                PrjData.DutName.Equals("NONE")  ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            BT_EU_CERTI_CONFIG.Enabled = true;
            BT_US_CERTI_CONFIG.Enabled = true;
            BT_AS_CERTI_CONFIG.Enabled = true;
            BT_KR_CERTI_CONFIG.Enabled = true;
            BT_SK_CERTI_CONFIG.Enabled = true;
            BT_IN_CERTI_CONFIG.Enabled = true;
            BT_UTIL_MFG_CFG.Enabled = true;
            BT_UTIL_LBT_CFG.Enabled = true;
            BT_ALL_CERTI_CONFIG.Enabled = true;
        }

        void gui_set_cert_config_btns_false()
        {
            BT_EU_CERTI_CONFIG.Enabled = false;
            BT_US_CERTI_CONFIG.Enabled = false;
            BT_AS_CERTI_CONFIG.Enabled = false;
            BT_KR_CERTI_CONFIG.Enabled = false;
            BT_SK_CERTI_CONFIG.Enabled = false;
            BT_IN_CERTI_CONFIG.Enabled = false;
            BT_UTIL_MFG_CFG.Enabled = false;
            BT_UTIL_LBT_CFG.Enabled = false;
            BT_ALL_CERTI_CONFIG.Enabled = false;
        }

        /// <summary>
        /// Enables the test-config menu item. It does nothing when no project or device is
        /// selected.
        /// </summary>
        void set_test_menu_cfg_enable()
        {
            if (PrjData.PrjName.Equals(".\\")   ||
                PrjData.PrjName.Equals("NONE")  ||
                PrjData.DutName.Length      <= 0||
                PrjData.DutName.Equals("NONE")  ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            testConfigToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Uses the same guard as the enable method. Without a project or device, the menu item
        /// keeps whatever state it already had.
        /// </summary>
        void set_test_menu_cfg_disable()
        {
            if (PrjData.PrjName.Equals(".\\")   ||
                PrjData.PrjName.Equals("NONE")  ||
                PrjData.DutName.Length      <= 0||
                PrjData.DutName.Equals("NONE")  ||
                CB_DUT_LIST.Text.Length == 0)
            {
                return;
            }
            testConfigToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Refreshes the tabs after a tester mode change. Nothing happens unless a device ini is
        /// loaded. The order is: save the variable frequency, show the channel mask and RX2
        /// frequency on the performance tab, set test items by class and mode, rebuild the slot
        /// options, set MAC command options on the link tab, and then load the region channel info.
        /// </summary>
        void act_tester_mode_ato_sel()
        {
            if (PrjData.DutIniName.Equals("NONE"))
                return;

            save_variable_freq();
            show_ch_mask_and_rx2_freq_vis_in_perftab();
            setup_test_item_vis_ato_class_n_mode_in_perftab();
            listup_class_option();
            setup_mac_cmd_send_opt_in_linktab();

            setup_region_ch_info();
            // The tested graph and text are only rebuilt when a real project and a non-empty
            // device are selected.
            if (!PrjData.PrjName.Equals(".\\")   &&
                !PrjData.PrjName.Equals("NONE")  &&
                PrjData.DutName.Length > 0       &&
                !PrjData.DutName.Equals("NONE")  &&
                CB_DUT_LIST.Text.Length > 0)
            {
                perf_renew_per_tested_graph_and_text();
            }

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                // The config window is placed only when the performance tab is showing.
                setup_cfg_win_params_and_pos();
            }
            show_current_work(6);
        }

        /// <summary>
        /// Shows the EU receive parameter panel for tree items 3 and 4 only. The title comes from
        /// that child of the first root node, and the three values come from Module1. Any other
        /// index moves the panel to Y -300, which puts it above the visible area. Assigning a value
        /// outside a NumericUpDown's Minimum and Maximum throws, so the Module1 values must fit the
        /// control ranges.
        /// </summary>
        void setup_eu_certi_test_params(int idx)
        {
            if (3 == idx || 4 == idx)
            {
                LB_EU_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_EU_TC.Nodes[0].Nodes[idx].Text + "]";
                if (3 == idx)
                {
                    LB_EU_CERT_PARAM_SUB.Text = "4.1.c-DownLink Error Rate";
                }
                if (4 == idx)
                {
                    LB_EU_CERT_PARAM_SUB.Text = "5.9.a,b,c-RX1, RX2 Receive Window Test";
                }

                NUM_EU_PARAM_RX_TARGET_PER.Value = (decimal)Module1.EU_CERTI_RX12_TARGET_PER;
                NUM_EU_PARAM_RX_TARGET_POW.Value = (decimal)Module1.EU_CERTI_RX12_TARGET_POW;
                NUM_EU_PARAM_RX_PACKET_NUM.Value = (decimal)Module1.EU_CERTI_RX12_PACKET_NUM;

                Point BP = new Point(20, 22);
                PN_EU_CERTI_PARAM.Location = BP;
            }
            else
            {
                Point BP = new Point(20, -300);
                PN_EU_CERTI_PARAM.Location = BP;
            }
        }

        /// <summary>
        /// Unlike the EU version, the title is read before the index test. Every idx passed in must
        /// therefore exist under the first root node of TREE_CERTI_IN_TC, or an out-of-range
        /// exception is thrown. The panel is shown at (4, 22) for items 2, 10 and 11.
        /// </summary>
        void setup_in_certi_test_params(int idx)
        {
            LB_IN_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_IN_TC.Nodes[0].Nodes[idx].Text + "]";

            if (2 == idx || 10 == idx || 11 == idx)
            {
                Point BP = new Point(4, 22);
                PN_IN_CERTI_PARAM.Location = BP;

                NUM_IN_PARAM_RX_TARGET_PER.Value = (decimal)Module1.IN_CERTI_RX12_TARGET_PER;
                NUM_IN_PARAM_RX_TARGET_POW.Value = (decimal)Module1.IN_CERTI_RX12_TARGET_POW;
                NUM_IN_PARAM_RX_PACKET_NUM.Value = (decimal)Module1.IN_CERTI_RX12_PACKET_NUM;
            }
            else
            {
                Point BP = new Point(20, -300);
                PN_IN_CERTI_PARAM.Location = BP;
            }
        }

        /// <summary>
        /// Hides all FUOTA parameter panels, then brings back the ones for the chosen tree node.
        /// Nodes 0, 1 and 3, and any index above 9, end with every panel hidden.
        /// </summary>
        void setup_fuota_certi_test_params_text(int nodeidx)
        {
            set_fuota_params_invis();

            switch (nodeidx)
            {
                case 0: { break; }

                case 1: { break; }

                case 2:
                    {
                        GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [1.2]";
                        // Cases 2, 4 and 5 move their panel to X 11 and keep its Y, so each of
                        // them sets only one coordinate.
                        var loc = PN_FUOTA_1_2_APP_PARAMS.Location;
                        Point BP1_2 = new Point(11, loc.Y);
                        PN_FUOTA_1_2_APP_PARAMS.Location = BP1_2;
                        break;
                    }

                case 4:
                    {
                        GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [2.2]";
                        var loc = PN_FUOTA_2_2_RST_TIME_PARAM.Location;
                        Point BP2_2 = new Point(11, loc.Y);
                        PN_FUOTA_2_2_RST_TIME_PARAM.Location = BP2_2;
                        break;
                    }

                case 5:
                    {
                        GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [2.3]";
                        var loc = PN_FUOTA_2_3_FW_VER_PARAM.Location;
                        Point BP2_3 = new Point(11, loc.Y);
                        PN_FUOTA_2_3_FW_VER_PARAM.Location = BP2_3;
                        break;
                    }

                case 6:
                    {
                        // Node 6 shows the multicast panel at the top, enables the fragment count
                        // and hides the binary-open panel. Node 8 does the same with the
                        // fragmentation panel, while node 7 moves the multicast panel and leaves
                        // those two controls as they are.
                        GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [3.1]";
                        NUM_FUOTA_NB_FRAG.Enabled = true;
                        PN_FUOTA_BIN_OPEN.Visible = false;
                        Point BP3_1 = new Point(11, 22);
                        PN_FUOTA_5_1_MULTC_PARAMS.Location = BP3_1;
                        break;
                    }

                case 7:
                    {
                        GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [3.2]";
                        Point BP3_2 = new Point(11, 22);
                        PN_FUOTA_5_1_MULTC_PARAMS.Location = BP3_2;
                        break;
                    }

                case 8:
                    {
                        GRB_FUOTA_CONFIG.Text = "TEST PARAMETER [4.1]";
                        NUM_FUOTA_NB_FRAG.Enabled = true;
                        PN_FUOTA_BIN_OPEN.Visible = false;
                        Point BP4_1 = new Point(11, 22);
                        PN_FUOTA_3_1_FRAG_PARAMS.Location = BP4_1;
                        break;
                    }

                case 9:
                    {
                        // Under the RWC FUOTA sub-tab, the section number is left out of the
                        // title.
                        GRB_FUOTA_CONFIG.Text = TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_RWC ? "TEST PARAMETER" : "TEST PARAMETER [5.1]";
                        PN_FUOTA_BIN_OPEN.Visible = true;
                        // The fragment count is disabled when the binary-open panel is shown. The
                        // fragmentation panel sits at Y 22 and the multicast panel at Y 115 below
                        // it, so both are visible together.
                        NUM_FUOTA_NB_FRAG.Enabled = false;
                        Point BP3 = new Point(11, 22);
                        PN_FUOTA_3_1_FRAG_PARAMS.Location = BP3;
                        Point BP51 = new Point(11, 115);
                        PN_FUOTA_5_1_MULTC_PARAMS.Location = BP51;
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows the AS receive parameters for items 3, 15 and 16. As in the IN version, the title
        /// is read before the index check, so idx must be a valid child index.
        /// </summary>
        void setup_as_certi_test_params(int idx)
        {
            LB_AS_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_AS_TC.Nodes[0].Nodes[idx].Text + "]";

            if (3 == idx || 15 == idx || 16 == idx)
            {
                Point BP = new Point(4, 22);
                PN_AS_CERTI_PARAM.Location = BP;

                set_decimal_val(NUM_AS_PARAM_RX_TARGET_PER, Module1.AS_CERTI_RX12_TARGET_PER);
                set_decimal_val(NUM_AS_PARAM_RX_TARGET_POW, Module1.AS_CERTI_RX12_TARGET_POW);
                set_decimal_val(NUM_AS_PARAM_RX_PACKET_NUM, Module1.AS_CERTI_RX12_PACKET_NUM);
            }
            else
            {
                Point BP = new Point(20, -300);
                PN_AS_CERTI_PARAM.Location = BP;
            }
        }

        /// <summary>
        /// Shows the KR receive parameters for items 4, 13 and 14, using the same layout and the
        /// same title precondition as the AS version.
        /// </summary>
        void setup_kr_certi_test_params(int idx)
        {
            LB_KR_CERTI_PARAM_TITLE.Text = "[" + TREE_CERTI_KR_TC.Nodes[0].Nodes[idx].Text + "]";

            if (4 == idx || 13 == idx || 14 == idx)
            {
                Point BP = new Point(4, 22);
                PN_KR_CERTI_PARAM.Location = BP;

                set_decimal_val(NUM_KR_PARAM_RX_TARGET_PER, Module1.KR_CERTI_RX12_TARGET_PER);
                set_decimal_val(NUM_KR_PARAM_RX_TARGET_POW, Module1.KR_CERTI_RX12_TARGET_POW);
                set_decimal_val(NUM_KR_PARAM_RX_PACKET_NUM, Module1.KR_CERTI_RX12_PACKET_NUM);
            }
            else
            {
                Point BP = new Point(20, -300);
                PN_KR_CERTI_PARAM.Location = BP;
            }
        }

        /// <summary>
        /// Copies the US parameter controls back into Module1 for the given item. Item 1 and item 7
        /// each store a receive delay, items 2, 9 and 10 store the receive target values, and item
        /// 6 stores the RX1 offset, the RX2 data rate and the RX2 frequency index. Other indices
        /// store nothing. Unlike the other regions, this method has no gAtest_flag check.
        /// </summary>
        void cert_save_us_test_params(int idx)
        {
            if (1 == idx)
            {
                Module1.US_CERTI_02_04_RCV_DELAY = (int)NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Value;
            }
            else if (2 == idx || 9 == idx || 10 == idx)
            {
                Module1.US_CERTI_RX12_TARGET_POW = (int)NUM_US_CERTI_PARAM_RX_TARGET_POW.Value;
                Module1.US_CERTI_RX12_TARGET_PER = (double)NUM_US_CERTI_PARAM_RX_TARGET_PER.Value;
                Module1.US_CERTI_RX12_PACKET_NUM = (int)NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value;
            }
            else if (6 == idx)
            {
                Module1.US_CERTI_07_01_RX1_DR_OFS = (int)NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Value;
                // The data rate stored is the combo's position, not its text. It is -1 when
                // nothing is selected.
                Module1.US_CERTI_07_01_RX2_DR = CB_US_CERTI_PARAM_07_01_RX2_DR.SelectedIndex;
                Module1.US_CERTI_07_01_RX2_FRQ_IDX = (int)NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Value;
            }
            else if (7 == idx)
            {
                Module1.US_CERTI_08_01_RCV_DELAY = (int)NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Value;
            }
        }

        /// <summary>
        /// Writes the EU receive values back only outside gAtest_flag, and only for items 3 and 4,
        /// the same items setup_eu_certi_test_params fills.
        /// </summary>
        void cert_save_eu_test_params(int idx)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (3 == idx || 4 == idx)
                {
                    Module1.EU_CERTI_RX12_TARGET_PER = (double)NUM_EU_PARAM_RX_TARGET_PER.Value;
                    Module1.EU_CERTI_RX12_TARGET_POW = (double)NUM_EU_PARAM_RX_TARGET_POW.Value;
                    Module1.EU_CERTI_RX12_PACKET_NUM = (int)NUM_EU_PARAM_RX_PACKET_NUM.Value;
                }
            }
        }

        void cert_save_in_test_params(int idx)
        {
        }

        /// <summary>
        /// Writes back for AS items 3, 15 and 16, matching setup_as_certi_test_params.
        /// </summary>
        void cert_save_as_test_params(int idx)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (3 == idx || 15 == idx || 16 == idx)
                {
                    Module1.AS_CERTI_RX12_TARGET_PER = (double)NUM_AS_PARAM_RX_TARGET_PER.Value;
                    Module1.AS_CERTI_RX12_TARGET_POW = (double)NUM_AS_PARAM_RX_TARGET_POW.Value;
                    Module1.AS_CERTI_RX12_PACKET_NUM = (int)NUM_AS_PARAM_RX_PACKET_NUM.Value;
                }
            }
        }

        /// <summary>
        /// Writes back for KR items 4, 13 and 14, matching setup_kr_certi_test_params.
        /// </summary>
        void cert_save_kr_test_params(int idx)
        {
            if (Module1.gAtest_flag == 0)
            {
                if (4 == idx || 13 == idx || 14 == idx)
                {
                    Module1.KR_CERTI_RX12_TARGET_PER = (double)NUM_KR_PARAM_RX_TARGET_PER.Value;
                    Module1.KR_CERTI_RX12_TARGET_POW = (double)NUM_KR_PARAM_RX_TARGET_POW.Value;
                    Module1.KR_CERTI_RX12_PACKET_NUM = (int)NUM_KR_PARAM_RX_PACKET_NUM.Value;
                }
            }
        }

        void cert_save_all_test_params(int idx)
        {
            SetText(1012, "\n\n >> cert_save_all_test_params() NO Action yet << \n\n");
        }

        /// <summary>
        /// Sets the PER and power target channel masks to the same value by region: 3 for labels
        /// containing "AS" or "RU", and 7 for EU, KR, IN and any other label. The checks run in
        /// order and the first substring match wins, so a label holding both "EU" and "AS" gets 7.
        /// </summary>
        void reset_target_ch_mask()
        {
            if (LB_CFG_REGION.Text.Contains("EU"))
            {
                Module1.gPERF_PER_ED_TARGET_MASK_VAL = 7;
                Module1.gPERF_POW_ED_TARGET_MASK_VAL = 7;
            }
            else if (LB_CFG_REGION.Text.Contains("KR"))
            {
                Module1.gPERF_PER_ED_TARGET_MASK_VAL = 7;
                Module1.gPERF_POW_ED_TARGET_MASK_VAL = 7;
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                Module1.gPERF_PER_ED_TARGET_MASK_VAL = 3;
                Module1.gPERF_POW_ED_TARGET_MASK_VAL = 3;
            }
            else if (LB_CFG_REGION.Text.Contains("IN"))
            {
                Module1.gPERF_PER_ED_TARGET_MASK_VAL = 7;
                Module1.gPERF_POW_ED_TARGET_MASK_VAL = 7;
            }
            else if (LB_CFG_REGION.Text.Contains("RU"))
            {
                Module1.gPERF_PER_ED_TARGET_MASK_VAL = 3;
                Module1.gPERF_POW_ED_TARGET_MASK_VAL = 3;
            }
            else
            {
                Module1.gPERF_PER_ED_TARGET_MASK_VAL = 7;
                Module1.gPERF_POW_ED_TARGET_MASK_VAL = 7;
            }
        }

        /// <summary>
        /// Copies the gateway power limits from the testing set to the tested set, so later results
        /// are judged against the limits in use when the test ran.
        /// </summary>
        void copy_perf_gwt_pow_params_testing_2_tested()
        {
            Module1.LORA_PERF_GW_TESTED_POW_CRI_MIN = Module1.LORA_PERF_GW_TESTING_POW_CRI_MIN;
            Module1.LORA_PERF_GW_TESTED_POW_CRI_MAX = Module1.LORA_PERF_GW_TESTING_POW_CRI_MAX;
        }

        void reset_perf_gwt_pow_params()
        {
            // Power limits are 30 plus the region offset for the maximum and 2 less for the
            // minimum. For example, an offset of 2.5 gives 32.5 and 30.5. If either value falls
            // outside the control's range, the assignment throws.
            double offset = get_power_offset_ato_region(CB_LORA_REGION.SelectedIndex);
            NUM_PERF_POW_CRI_MAX_00.Value = (decimal)(30.0d + offset + 0.0d);
            NUM_PERF_POW_CRI_MIN_00.Value = (decimal)(30.0d + offset - 2.0d);
        }

        /// <summary>
        /// Resets performance criteria by device type. An END device resets the ping parameters for
        /// Class B and the RXC parameters for Class C. Any other class, including a label matching
        /// none, resets RX2, RX1 and power. A gateway resets PER and power. Other types reset
        /// nothing type-specific. For every type, the final range check, the stop-value update and
        /// the loading of protocol defaults always run afterwards.
        /// </summary>
        void reset_perf_params()
        {
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if (LB_CFG_CLASS.Text.Contains("Class B"))
                {
                    reset_perf_edt_ping_params();
                }
                else if (LB_CFG_CLASS.Text.Contains("Class C"))
                {
                    reset_perf_edt_rxc_params();
                }
                else
                {
                    reset_perf_edt_rx2_params();
                    reset_perf_edt_rx1_params();
                    reset_perf_edt_pow_params();
                }
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                reset_perf_gwt_per_params();
                reset_perf_gwt_pow_params();
            }
            check_invalid_sens_cri_range_all();
            change_sens_pow_stop_values();
            load_prot_cfg_params_as_default();
        }

        void set_gwt_pow_value_from_testing_mem()
        {
            // gOpeningDutDataflag is set while the controls are written. The perf click handlers
            // above do nothing while it is 1, and it is cleared at the end.
            Module1.gOpeningDutDataflag = 1;
            set_decimal_val(NUM_PERF_POW_CRI_MAX_00, Module1.LORA_PERF_GW_TESTING_POW_CRI_MAX);
            set_decimal_val(NUM_PERF_POW_CRI_MIN_00, Module1.LORA_PERF_GW_TESTING_POW_CRI_MIN);
            // The target is taken from the maximum as the control now holds it, not from the
            // Module1 field, so the target always equals the stored maximum.
            decimal maxValue = NUM_PERF_POW_CRI_MAX_00.Value;
            set_decimal_val(NUM_PERF_POW_TARGET_00, maxValue);
            Module1.gOpeningDutDataflag = 0;
        }

        /// <summary>
        /// Copies the user path loss into the RF, certification and TX-power path-loss controls,
        /// then saves the previous performance parameters. Assigning a value equal to the current
        /// one raises no ValueChanged event, so copying between these controls stops once they all
        /// match.
        /// </summary>
        void NUM_PERF_USER_PATH_LOSS_ValueChanged(object sender, System.EventArgs e)
        {
            NUM_RF_PATHLOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
            NUM_CERTI_PATHLOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
            NUM_PERF_TXPOW_PATH_LOSS.Value = NUM_PERF_USER_PATH_LOSS.Value;
            save_prv_perf_params();
        }

        /// <summary>
        /// Despite its name, this handler reads NUM_CERTI_PATHLOSS and copies that value to the
        /// other three controls before saving.
        /// </summary>
        void NUM_SKT_CERTI_PATHLOSS_ValueChanged(object sender, System.EventArgs e)
        {
            NUM_RF_PATHLOSS.Value = NUM_CERTI_PATHLOSS.Value;
            NUM_PERF_USER_PATH_LOSS.Value = NUM_CERTI_PATHLOSS.Value;
            NUM_PERF_TXPOW_PATH_LOSS.Value = NUM_CERTI_PATHLOSS.Value;
            save_prv_perf_params();
        }

        /// <summary>
        /// This handler updates the certification and user controls but not NUM_RF_PATHLOSS, which
        /// only changes through the other two handlers.
        /// </summary>
        void NUM_PERF_TXPOW_PATH_LOSS_ValueChanged(object sender, System.EventArgs e)
        {
            NUM_CERTI_PATHLOSS.Value = NUM_PERF_TXPOW_PATH_LOSS.Value;
            NUM_PERF_USER_PATH_LOSS.Value = NUM_PERF_TXPOW_PATH_LOSS.Value;
            save_prv_perf_params();
        }

        void fullManualToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
        }
    }
}
