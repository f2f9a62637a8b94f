/*
 * Builds the Windows Forms logic for a LoRa test tool covering link-message polling, MAC command
 * script editing and persistence, and gateway (GW) non-real-time testing. Link messages are polled
 * from the device with query_remote_cmd, shown in the log and optionally dumped. MAC scripts live
 * in TREE_MAC_CMD_SCRIPT as a three-level tree (script, command, parameter) and are written to and
 * read back from .scr INI files with a matching key layout. Gateway tests configure TX/RX
 * spreading factor and bandwidth with remote commands, serialize a txpk downlink into JSON and
 * send it over UDP through myListener. Shared state sits in Module1 globals such as
 * gGetting_link_msg, gDisp_thread_flag, gMacScriptCnt and gRxpkCnt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Drawing;
using static LoRa.ucm;

namespace LoRa
{
    public partial class Form1 : Form
    {
        #region etc
        /// <summary>
        /// Polls the device for link messages up to 100 times with a 50 ms sleep between rounds, so
        /// it waits at most about 5 s of sleep plus query time. It stops early when a reply is
        /// empty or contains "NA". While Module1.gSizeChanging is 1 no query is sent, but the
        /// counter still counts down, so a long resize also ends the loop.
        /// </summary>
        private unsafe void get_and_show_logging_msg()
        {
        string mStr = null;
        mStr = ""; 
        int mCnt = 100;
            
            // Raised for the whole polling run and cleared at the end so other code can tell that
            // link messages are being fetched.
            Module1.gGetting_link_msg = 1;
            while (true)
            {
                mStr = "";
                if (Module1.gSizeChanging == 1) 
                {
                }
                else
                {
                    if (TAB_MAIN_MENU.SelectedTab == TAB_UTIL)
                    {
                       // On the MFG and NST utility sub-tabs the NST link-message command is used;
                       // everywhere else the plain link-message command is sent.
                       if (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_MFG || TAB_UTIL_SUB.SelectedTab == TAB_UTIL_NST)
                       {

                           // mfg_state_validate runs only on a change into state 3. A state that
                           // stays at 3 across rounds does not trigger it again.
                           if ((Module1.gCurrMfgState != Module1.gPrvMfgState) && Module1.gCurrMfgState == 3)
                           {
                               
                               mfg_state_validate();
                           }
                           mStr = query_remote_cmd(new string(Module1.lora_read_nst_link_msg), 5000);
                           
                       }
                       else
                       {
                           mStr = query_remote_cmd(new string(Module1.lora_read_link_msg), 5000);
                       }

                    }
                    else
                    {
                        mStr = query_remote_cmd(new string(Module1.lora_read_link_msg), 5000);
                    }
                  
                    if (mStr.Length == 0 || mStr.Contains("NA"))
                    {
                        break;
                    }
                    show_link_msg_while_test(mStr);
                    if (Module1.gLaDumpFlag == 1)
                    {
                        // The dump gets the reply minus its first two characters. The log display
                        // above still receives the full string.
                        AppendLinkDumpStr(mStr.Remove(0, 2));
                    }
                }
                mCnt--;
                Module1.Sleep(50);
                if (mCnt == 0)
                {
                    break;
                }
            }

            // Trims the log after the loop so repeated polling runs cannot grow RTB_LOG past
            // NUM_MAX_LINES_LINK_LOG.
            Module1.limit_rtb_lines(RTB_LOG, Module1.NUM_MAX_LINES_LINK_LOG);
            Module1.gGetting_link_msg = 0;
        }



       
        #endregion

        /// <summary>
        /// Ticking CK_GW_CTRL matters beyond the UI, because query_push_resp_to_gw sends packets
        /// only while that box is checked.
        /// </summary>
        private void enable_gw_ip_port()
        {

            CK_GW_CTRL.Checked = true;
            set_gw_ip_port();
           
        }

        /// <summary>
        /// With an invalid IP string, tears down the current listener and shows an error. A valid
        /// IP enables gateway control, applies the IP/port, hides the config panel and starts the
        /// Ethernet listen thread.
        /// </summary>
        private void BT_BIND_GW_IP_Click(object sender, EventArgs e)
        {
            bool mResult = false;
            mResult = Module1.validate_ip(TB_DUT_GW_IP.Text);
            if (mResult == false)
            {
                try
                {
                    // Any exception during disposal is swallowed so the button state is still
                    // reset and the message still appears.
                    IDisposable listener = myListener;
                    if (listener != null)
                        listener.Dispose();
                    IDisposable anyEndPoint = GwAnyIpEndPoint as IDisposable;
                    if (anyEndPoint != null)
                        anyEndPoint.Dispose();
                }
                catch (Exception ix)
                {

                }
                set_listen_eth_btn_stopped();
                MessageBox.Show("Incorrect ip string");
                return;
            }
            enable_gw_ip_port();
            PN_GW_IP_CFG.Visible = false;
            listen_eth_thread_start();

        }

        /// <summary>
        /// Removes the selected node only when it is a top-level script node. Selecting a command
        /// or parameter node does nothing. Any exception, for example from having no selection, is
        /// caught and ignored.
        /// </summary>
        private void Del_mac_cmd_in_script()
        {
            try
            {
                
                if (TREE_MAC_CMD_SCRIPT.Nodes.Count > 0)
                {
                    if (TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 0)
                    {
                        if (TREE_MAC_CMD_SCRIPT.SelectedNode != null)
                        {
                            TREE_MAC_CMD_SCRIPT.Nodes.Remove(TREE_MAC_CMD_SCRIPT.SelectedNode);
                            TREE_MAC_CMD_SCRIPT.SelectedNode.TreeView.Focus();
                        }
                    }
                

                }

            }
            catch (Exception ex)
            {

            }
        }

        private void BT_DEL_MAC_CMD_Click(object sender, EventArgs e)
        {
            Del_mac_cmd_in_script();
        }

        private void TREE_MAC_CMD_SCRIPT_KeyDown(object sender, KeyEventArgs e)
        {
          
            if (e.KeyCode == Keys.Delete)
            {
                Del_mac_cmd_in_script();
            }
        }
        /// <summary>
        /// Asks for confirmation only when the tree has at least one node. A Yes clears every
        /// script and resets Module1.gMacScriptCnt, which open_script_file increments to number
        /// loaded procedures.
        /// </summary>
        private void clear_mac_script_editor()
        {
            DialogResult dlr;
            if (TREE_MAC_CMD_SCRIPT.Nodes.Count > 0)
            {
                // Switches to the link-log tab before the prompt appears.
                if (TAB_MAIN_MENU.SelectedTab != TAB_LINK_LOG)
                    TAB_MAIN_MENU.SelectedTab = TAB_LINK_LOG;


                dlr = MessageBox.Show("Remove all Scripts?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question);


                if (dlr == DialogResult.Yes)
                {
                    try
                    {

                        TREE_MAC_CMD_SCRIPT.Nodes.Clear();
                       
                        Module1.gMacScriptCnt = 0;
                    }
                    catch (Exception e)
                    {

                    }
                }
            }
        }
        private void BT_CLR_MAC_CMD_Click(object sender, EventArgs e)
        {
            clear_mac_script_editor();
        }

        /// <summary>
        /// Writes the script tree to an INI-style .scr file. The INFO section holds DUT_NAME,
        /// SCRIP_NUM and SCR_&lt;i&gt;_TITLE for each top-level node. Each script then gets its own
        /// section, named by its title, holding num and MAC_CMD_&lt;j&gt;. Two scripts with the
        /// same title write into one section, so the later script's keys overwrite the earlier
        /// one's.
        /// </summary>
        private void BT_SAV_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            int i;
            int j;
            SaveFileDialog sfd;
            myini.INI scrIni;
            string[] macCmdString;
            string s;
            Exception err;
            sfd = null;
            scrIni = null;
            DialogResult r;
            macCmdString = null;
            s = null;
            // The demo-project and empty-tree checks run before the busy flag is taken, so these
            // early returns leave gDisp_thread_flag unchanged.
            if (Module1.gDemoPrjFlag != 0)
            {
                MessageBox.Show("Cannot save with demo project\n");
                return;
            }
            if (TREE_MAC_CMD_SCRIPT.Nodes.Count == 0)
            {
                MessageBox.Show("You have to insert at least one commad");
                return;
            }
            // gDisp_thread_flag acts as a busy guard: a second save while one is running returns
            // immediately. The flag is cleared at the end on both the OK and cancel paths.
            if (Module1.gDisp_thread_flag != 0)
                return;
            Module1.gDisp_thread_flag = 1;
            sfd = new SaveFileDialog();
            sfd.Filter = "script File|*.scr";
            sfd.Title = "save script file";
            r = sfd.ShowDialog();
            // Appends the extension only when ".scr" appears nowhere in the name. For example, "a"
            // becomes "a.scr" and "a.scr" is left as is.
            if (sfd.FileName.Contains(".scr") == false)
            {
                sfd.FileName = sfd.FileName + ".scr";
            }

            if (r == DialogResult.OK)
            {
                popup_wait_win();
                if (TREE_MAC_CMD_SCRIPT.Nodes.Count != 0)
                {
                    try
                    {
                        // A failure to delete the old file is ignored and the save continues.
                        Module1.del_myfile_by_fname(sfd.FileName);
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        scrIni = new myini.INI(sfd.FileName);
                    }

                    catch (Exception ex)
                    {
                        err = ex;
                        MessageBox.Show("cannot save : err-" + err.ToString());
                    }
                    if (scrIni != null)
                    {
                        scrIni.writeINI("INFO", "DUT_NAME", PrjData.DutName);
                        scrIni.writeINI("INFO", "SCRIP_NUM", TREE_MAC_CMD_SCRIPT.Nodes.Count.ToString());
                        for (i = 0; i < TREE_MAC_CMD_SCRIPT.Nodes.Count; i++)
                        {
                            scrIni.writeINI("INFO", "SCR_" + i.ToString() + "_TITLE", TREE_MAC_CMD_SCRIPT.Nodes[i].Text);
                        }

                        for (i = 0; i < TREE_MAC_CMD_SCRIPT.Nodes.Count; i++)
                        {
                            for (j = 0; j < TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count; j++)
                            {
                                if (j == 0)
                                {

                                    // num is written only inside the loop, so a script with no
                                    // command children gets no num key, and open_script_file then
                                    // reads the default 0.
                                    scrIni.writeINI(TREE_MAC_CMD_SCRIPT.Nodes[i].Text, "num", TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count);

                                }
                                scrIni.writeINI(TREE_MAC_CMD_SCRIPT.Nodes[i].Text, "MAC_CMD_" + j.ToString(), TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Text);
                                // Parameters are stored only for interior commands, never for the
                                // first or last command of a script; open_script_file uses the
                                // same j>0 && j<num-1 test. For example, with 4 commands only j=1
                                // and j=2 can carry parameters.
                                if ((j > 0) && (j < (TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count - 1)))
                                {

                                    for (int k = 0; k < TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes.Count; k++)
                                    {
                                        if (k == 0)
                                        {
                                           
                                            // Parameter sections are named by position, "<i>_<j>",
                                            // so script 1 command 2 uses section "1_2" whatever
                                            // the titles are.
                                            scrIni.writeINI(i.ToString() + "_" + j.ToString(), "num", TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes.Count);

                                        }
                                        s = TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Text;
                                        // The command text is split using Module1.myStr2CharArr("
                                        // : "). The first piece becomes the key prefix, giving
                                        // keys like "<prefix>_0", "<prefix>_1".
                                        macCmdString = s.Split(Module1.myStr2CharArr(" : "));
                                        scrIni.writeINI(i.ToString() + "_" + j.ToString(), macCmdString[0] + "_" + k.ToString(), TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes[k].Text);

                                    }
                                }

                            }
                        }

                        try
                        {
                            scrIni.saveINI();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Cannot save the scripts");
                        }
                    }

                }

            }
            else
            {
                SetText(1001, "Saving script file  : Canceled");
            }
            remov_wait_win();
            Module1.gDisp_thread_flag = 0;
        }

        /// <summary>
        /// Closes any popup first, then loads the chosen .scr file. An empty file name is ignored.
        /// </summary>
        private void BT_OPEN_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = null;
            close_my_popup();
            ofd = new OpenFileDialog();
            ofd.DefaultExt = "scr";
            ofd.Filter = "Script file|*.scr";
            ofd.Title = "select a Commands File";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                if (ofd.FileName.Equals("") == false)
                {
                    open_script_file(ofd.FileName);
                }

            }


        }
        /// <summary>
        /// Rebuilds TREE_MAC_CMD_SCRIPT from a .scr file, reading the same key layout
        /// BT_SAV_MAC_SCRIPT_Click writes. The tree is cleared before the file is checked, so an
        /// invalid file leaves it empty.
        /// </summary>
        private void open_script_file(string scr_fname)
        {
            int i;
            int j;
            int k;
            int num;
            int num2;
            myini.INI scrIni;
            int scrScnt;
            string[] macScriptProxName_1;
            TreeNode macScriptNode_L1;
            string[] macScriptProxName_2;
            TreeNode macScriptNode_L2;
            string[] macScriptparamName;
            string macCmdParam;
            string DutName;
            string[] macCmdParamString;
            DutName = "NONE";
            scrIni = null;
            macScriptProxName_1 = null;
            macScriptNode_L1 = null;
            macScriptProxName_2 = null;
            macScriptNode_L2 = null;
            macScriptparamName = null;
            macCmdParam = null;
            macCmdParamString = null;
            TREE_MAC_CMD_SCRIPT.Nodes.Clear();
            i = 0;
            j = 0;
            k = 0;
            num = 0;
            num2 = 0;
            scrScnt = 0;


            DutName = "NONE";
            scrIni = new myini.INI(scr_fname);
            scrScnt = scrIni.readINI("INFO", "SCRIP_NUM", 0);
            DutName = scrIni.readINI("INFO", "DUT_NAME", "NONE");
            // A missing or zero SCRIP_NUM rejects the file. A negative count passes this test but
            // fails the next one, so nothing is loaded and no message appears.
            if (scrScnt == 0)
            {
                MessageBox.Show("Not valid");
                return;
            }
            if (scrScnt > 0)
            {
                macScriptProxName_1 = new string[scrScnt];
                // The counter goes up on each successful open and names a procedure node as
                // "<DutName>_MAC_Script_Proc_<n>".
                Module1.gMacScriptCnt++;
                int gMacScriptCnt = Module1.gMacScriptCnt;
                TreeNode newMacScriptNode = new TreeNode(PrjData.DutName + "_MAC_Script_Proc_" + gMacScriptCnt.ToString());
                for (i = 0; i < scrScnt; i++)
                {
                    // Missing keys fall back to placeholders: "act<i>" for titles, "MAC_CMD_<j>"
                    // for commands and "PARAM_<k>" for parameters.
                    macScriptProxName_1[i] = scrIni.readINI("INFO", "SCR_" + i.ToString() + "_TITLE", "act" + i.ToString());

                    // A script section without num yields 0, so that script loads as a bare node
                    // with no commands.
                    num = scrIni.readINI(macScriptProxName_1[i], "num", 0);
                    macScriptNode_L1 = new TreeNode(macScriptProxName_1[i]);
                    macScriptProxName_2 = new string[num];
                    for (j = 0; j < num; j++)
                    {
                        macScriptProxName_2[j] = scrIni.readINI(macScriptProxName_1[i], "MAC_CMD_" + j.ToString(), "MAC_CMD_" + j.ToString());
                        macScriptNode_L2 = new TreeNode(macScriptProxName_2[j]);
                        if ((j > 0) && (j < (num - 1)))
                        {
                            num2 = scrIni.readINI(i.ToString() + "_" + j.ToString(), "num", 0);
                            if (num2 > 0)
                            {
                                macScriptparamName = new string[num2];
                                macCmdParam = macScriptProxName_2[j];
                                // The parameter key prefix must come from the command text split
                                // the same way as on save, or no saved parameter keys are found
                                // and the placeholders are used.
                                macCmdParamString = macCmdParam.Split(Module1.myStr2CharArr(" : "));
                                for (k = 0; k < num2; k++)
                                {
                                    macScriptparamName[k] = scrIni.readINI(i.ToString() + "_" + j.ToString(), macCmdParamString[0] + "_" + k.ToString(), "PARAM_" + k.ToString());
                                    macScriptNode_L2.Nodes.Add(macScriptparamName[k]);
                                }

                            }
                        }
                        macScriptNode_L1.Nodes.Add(macScriptNode_L2);

                    }


                    macScriptNode_L1.NodeFont = new Font("Calibri", 9f, FontStyle.Bold);
                    TREE_MAC_CMD_SCRIPT.Nodes.Add(macScriptNode_L1);
                }
                try
                {
                    // The tree is expanded only when the expand/collapse button currently shows
                    // "+".
                    if (BT_EXT_COL_MAC_SCRIPT.Text.Equals("+"))
                    {
                        TREE_MAC_CMD_SCRIPT.ExpandAll();
                    }
                }
                catch (Exception e)
                {

                }


            }
        }

        private void TB_GW_PERIODIC_UL_PAYLOAD_MouseClick(object sender, MouseEventArgs e)
        {
            // Updates the position label from the caret location in the payload box on mouse click
            // and on key release.
            Module1.disp_pos_ato_TEXT(TB_GW_PERIODIC_UL_PAYLOAD, LB_GW_UL_PL_POS);
        }

        private void TB_GW_PERIODIC_UL_PAYLOAD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter passes the payload box to Module1.add_zero_in_TB.
                Module1.add_zero_in_TB(TB_GW_PERIODIC_UL_PAYLOAD);

            }

        }

        private void TB_GW_PERIODIC_UL_PAYLOAD_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Each keystroke goes through Module1.check_only_hex before it reaches the box.
            Module1.check_only_hex(e);
        }

        private void TB_GW_PERIODIC_UL_PAYLOAD_KeyUp(object sender, KeyEventArgs e)
        {
            Module1.disp_pos_ato_TEXT(TB_GW_PERIODIC_UL_PAYLOAD, LB_GW_UL_PL_POS);
        }

        /// <summary>
        /// Caps the payload text box at two characters per payload byte. For example, a size of 10
        /// gives MaxLength 20. Any exception while adjusting is swallowed.
        /// </summary>
        private void NUM_GWT_UL_PL_SIZE_ValueChanged(object sender, EventArgs e)
        {
            int mHexArrLen = 2;
            try
            {
                decimal mTotLen;
                decimal nm = (decimal)mHexArrLen;


                mTotLen = NUM_GWT_UL_PL_SIZE.Value * nm;


                TB_GW_PERIODIC_UL_PAYLOAD.MaxLength = (int)mTotLen;
                Module1.add_zero_in_TB(TB_GW_PERIODIC_UL_PAYLOAD);
                Module1.disp_pos_ato_TEXT(TB_GW_PERIODIC_UL_PAYLOAD, LB_GW_UL_PL_POS);
            }            
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Sends a JSON string to the gateway as a UDP datagram: four fixed header bytes, then the
        /// JSON copied one char per byte starting at offset 4. Each char is cast to byte, so
        /// anything above 0xFF loses its high bits.
        /// </summary>
        private void query_push_resp_to_gw(string JsonStr)
        {
            int i;
            byte[] sendData = null;
            short offsetIndx;
            string cmdBufstr;
            byte[] inBufs = null;
            cmdBufstr = null;
            sendData = new byte[2048];
            inBufs = new byte[2048];
            i = 1;
            int getlen;
            offsetIndx = 4;
            cmdBufstr = "";
            
           
            sendData[0] =0x02;
            sendData[1] = 0xcd;
            sendData[2] = 0xab;
            sendData[3] = 0x03;
            

            try
            {
                // For a 10-character JSON, bytes 4..13 hold the text, byte 14 gets the 0
                // terminator, and 14 bytes are sent, so the terminator is written but not
                // transmitted. JSON longer than 2043 characters runs past the 2048-byte buffer;
                // the exception is caught and nothing is sent.
                for (i = 0; i < JsonStr.Length; i++)
                {
                    sendData[offsetIndx + i] = (byte)JsonStr[i];
                }
               
                sendData[offsetIndx + i] = 0x00;
                // The destination port is reset to Module1.gGwPullPort before every send, whatever
                // port GwIpEndPoint held before.
                GwIpEndPoint.Port = Module1.gGwPullPort;
                if(CK_GW_CTRL.Checked)
                myListener.Send(sendData, (offsetIndx + i), GwIpEndPoint);
               
               
            }
            catch (Exception e)
            {
               

            }
           


        }
      

        private void PN_CLOSEBOX_GW_IP_MouseClick(object sender, MouseEventArgs e)
        {
            PN_GW_IP_CFG.Visible = false;
        }

       

        private void configIPToolStripMenuItem_Click(object sender, EventArgs e)
        {
           // The IP config panel opens from this menu item only on the GW auto-test sub-tab of the
           // performance tab.
           if ((TAB_MAIN_MENU.SelectedTab == TAB_PERF) && (TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST))
            {
                PN_GW_IP_CFG.Visible = true;
            }
        }

        private void BT_UTIL_GWT_JSON_IP_CFG_Click(object sender, EventArgs e)
        {
            close_my_popup();
            PN_GW_IP_CFG.Visible = true;

        }

        /// <summary>
        /// Builds the header line for GW auto-test results from the packet count and payload size,
        /// then appends the label of each checked frequency box. For example, pkpts=100 and
        /// plsize=16 give "DUT=&lt;name&gt;  PKT=100  PLSize=16\n" followed by the labels, e.g. the
        /// F1 and F3 labels.
        /// </summary>
        private string gw_auto_result_info(int pkpts, int plsize)
        {
            string rInfo = null;
            string strInfo;
            int mPktCnt;
            int mPlSize;
            mPlSize = plsize;
            mPktCnt = pkpts;
            rInfo = "DUT=" + PrjData.DutName + "  PKT=" + mPktCnt.ToString() + "  PLSize=" + mPlSize.ToString() + "\n";


            if (CK_GW_AUTO_SHOW_RESULT_F1.Checked)
            {
                rInfo = rInfo + CK_GW_AUTO_SHOW_RESULT_F1.Text + "  ";
            }
            if (CK_GW_AUTO_SHOW_RESULT_F2.Checked)
            {
                rInfo = rInfo + CK_GW_AUTO_SHOW_RESULT_F2.Text + "  ";
            }
            if (CK_GW_AUTO_SHOW_RESULT_F3.Checked)
            {
                rInfo = rInfo + CK_GW_AUTO_SHOW_RESULT_F3.Text + "  ";
            }
            if (CK_GW_AUTO_SHOW_RESULT_F4.Checked)
            {
                rInfo = rInfo + CK_GW_AUTO_SHOW_RESULT_F4.Text;
            }
            strInfo = rInfo;
            return strInfo;
        }



        /// <summary>
        /// Picks one of seven renderers by index (0 through 6) and draws onto PN_GWT_NRT_GRAPH_TEMP
        /// whatever panel is passed in. Any other index draws nothing.
        /// </summary>
        private void paint_GWT_NRT_GRAPH_TEMP(Panel pn, PaintEventArgs e, int index)
        {
            if (index == 0)
            {
                paint_PN_PER_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 1)
            {
                paint_PN_SNR_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);

            }
            else if (index == 2)
            {
                paint_PN_RSSI_CH_MEAN_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 3)
            {
                paint_PN_RSSI_CH_ERR_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 4)
            {
                paint_PN_SENS_VS_POW(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 5)
            {
                paint_PN_PER_VS_FOFFSET(PN_GWT_NRT_GRAPH_TEMP, e);
            }
            else if (index == 6)
            {
                paint_PN_PN_CW_INF_RESULT(PN_GWT_NRT_GRAPH_TEMP, e);
            }
        }


        private void PN_GWT_NRT_GRAPH_TEMP_Paint(object sender, PaintEventArgs e)
        {
            // The graph shown on the shared panel follows Module1.gGwtNrtGenDocGraphIdx, so
            // changing that value and repainting switches the graph.
            paint_GWT_NRT_GRAPH_TEMP(PN_GWT_NRT_GRAPH_TEMP, e, Module1.gGwtNrtGenDocGraphIdx);
        }

        private void PN_PER_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_PER_VS_POW(PN_PER_VS_POW, e);
        }

        private void PN_SNR_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_SNR_VS_POW(PN_SNR_VS_POW, e);

        }

        private void PN_RSSI_CH_MEAN_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_RSSI_CH_MEAN_VS_POW(PN_RSSI_CH_MEAN_VS_POW, e);
        }

        private void PN_RSSI_CH_ERR_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_RSSI_CH_ERR_VS_POW(PN_RSSI_CH_ERR_VS_POW, e);
        }

        private void PN_CW_INF_RESULT_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_PN_CW_INF_RESULT(PN_CW_INF_RESULT, e);

        }

        private void PN_PER_VS_FOFFSET_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_PER_VS_FOFFSET(PN_PER_VS_FOFFSET, e);
        }

        private void PN_SENS_VS_POW_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_SENS_VS_POW(PN_SENS_VS_POW, e);

        }

        private void PN_OPOW_VS_IPOW_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_OPOW_VS_IPOW(PN_OPOW_VS_IPOW, e);

        }

        private void PN_PERR_VS_IPOW_Paint(object sender, PaintEventArgs e)
        {
            paint_PN_POWERR_VS_IPOW(PN_PERR_VS_IPOW, e);

        }

        /// <summary>
        /// Zeroes the received-packet counter and resets the counter button's color and caption to
        /// match.
        /// </summary>
        private void reset_RxPkCnt()
        {
            Module1.gRxpkCnt = 0;
            Color fColor = System.Drawing.Color.White;
            BT_RESET_RXPK_CNT.BackColor = fColor;
            BT_RESET_RXPK_CNT.Text = "RxPk Cnt=0";
        }

        /// <summary>
        /// Maps an SF index to NST TX settings. Indexes 0 to 5 select SF7 to SF12 at 125 kHz; for
        /// example, sf_idx 3 sends "SF SF10". Any index of 6 or more selects SF8 at 500 kHz.
        /// </summary>
        private void send_remote_cmd_gw_tx_sf_bw(int sf_idx, short to)
        {
            if (sf_idx < 6)
            {
                query_remote_cmd("CONF:NST:TX:BW 125", (UInt16)to);
                query_remote_cmd("CONF:NST:TX:SF SF" + (sf_idx + 7).ToString(), (UInt16)to);
            }
            else
            {
                query_remote_cmd("CONF:NST:TX:BW 500", (UInt16)to);
                query_remote_cmd("CONF:NST:TX:SF SF8", (UInt16)to);
            }

        }
        /// <summary>
        /// US and AU regions use 500 kHz RX bandwidth for indexes 0 to 5; other regions use 125
        /// kHz. An index of 6 or more sends no RX command at all.
        /// </summary>
        private void send_remote_cmd_gw_rx_sf_bw(int sf_idx, string region, short to)
        {
            if ((region.Contains("US")) || (region.Contains("AU")))
            {


                if (sf_idx < 6)
                {
                    query_remote_cmd("CONF:NST:RX:BW 500", (UInt16)to);
                    query_remote_cmd("CONF:NST:RX:SF SF" + (sf_idx + 7).ToString(), (UInt16)to);
                }
            }
            else
            {
                if (sf_idx < 6)
                {
                    query_remote_cmd("CONF:NST:RX:BW 125", (UInt16)to);
                    query_remote_cmd("CONF:NST:RX:SF SF" + (sf_idx + 7).ToString(), (UInt16)to);
                }
            }
        }



 
        /// <summary>
        /// Fills the downlink txpk as an immediate LoRa transmission on RF chain 0, coding rate
        /// 4/5, inverted polarity and CRC flag set, with a fixed payload. It then serializes
        /// DnStrData to JSON and pushes it to the gateway.
        /// </summary>
        private void do_perf_gwt_nrt_send_gw_packet(float freq, int pow,int sf_idx,string region)
        {
            string jsonStr = null;
            try
            {
                myGwData.DnStrData.txpk.imme = true;
                myGwData.DnStrData.txpk.freq = freq;
                myGwData.DnStrData.txpk.powe = pow;
                myGwData.DnStrData.txpk.rfch = 0;
                myGwData.DnStrData.txpk.modu = "LORA";
               // US and AU take the data-rate string from the region-aware table; other regions
               // use the plain SF lookup.
               if ((region.Contains("US"))||(region.Contains("AU")))
                {
                    myGwData.DnStrData.txpk.datr = Module1.get_gw_sf_str_txtbl(sf_idx, region);
                }
               else
                {
                    myGwData.DnStrData.txpk.datr = Module1.get_gw_sf_str(sf_idx);
                }
                myGwData.DnStrData.txpk.codr = "4/5";
                myGwData.DnStrData.txpk.ipol = true;
                myGwData.DnStrData.txpk.size = 16;
                myGwData.DnStrData.txpk.data = "VEVTVF9QQUNLRVRfMTIzNA==";
                myGwData.DnStrData.txpk.ncrc = true;
                try
                {
                    jsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(myGwData.DnStrData);
                    // With CK_SHOW_GW_PKTS checked, the JSON is echoed to the log through SetText
                    // id 1101 before sending.
                    if (CK_SHOW_GW_PKTS.Checked)
                    {
                        SetText(1101, jsonStr);
                    }
                    query_push_resp_to_gw(jsonStr);
                }
                catch (Exception ex)
                {

                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }

        }
        /// <summary>
        /// Returns 1 when any of the seven SF checkboxes for the frequency is both checked and
        /// visible, otherwise 0. Indexes of 4 or more return 0. The grid is 4 frequencies by 7 SF
        /// entries.
        /// </summary>
        private int get_gwt_test_enable_flag_ato_freq(int freq_idx)
        {
            int i;
            int enableFlag;
            bool trueVal = true;

            if (freq_idx >= 4)
            {
                enableFlag = 0;
                return enableFlag;
            }
            for (i = 0; i < 7; i++)
            {
                if ((CkGwtNrtFreqSf_TRx[freq_idx][i].Checked == trueVal) && (CkGwtNrtFreqSf_TRx[freq_idx][i].Visible == trueVal))
                {
                    enableFlag = 1;
                    return enableFlag;
                }
            }
            enableFlag = 0;
            return enableFlag;
        }
        /// <summary>
        /// Single-cell version of the frequency check. A cell counts as enabled only if it is both
        /// checked and visible, so hidden cells are skipped even when checked.
        /// </summary>
        private int get_gwt_test_enable_flag_ato_sf(int freq_idx, int sfi)
        {
            bool trueVal = true;
            int enableFlag;
            if ((freq_idx >= 4) || (sfi >= 7))
            {
                enableFlag = 0;
                return enableFlag;
            }
            if ((CkGwtNrtFreqSf_TRx[freq_idx][sfi].Checked == trueVal) && (CkGwtNrtFreqSf_TRx[freq_idx][sfi].Visible == trueVal))
            {
                enableFlag = 1;
                return enableFlag;
            }
            else
            {
                enableFlag = 0;
                return enableFlag;
            }
        }

        /// <summary>
        /// Repaints all 28 grid cells GhostWhite, then paints the current frequency/SF cell
        /// PaleGreen. An out-of-range index leaves every cell white.
        /// </summary>
        private void set_cur_testing_item_color(int freq_idx, int sf_idx)
        {
            int i;
            int j;
            System.Drawing.Color bkColor;
            BT_SKIP_GW_AUTO_SENS.Text = "SKIP";
            for (i = 0; i < 4; i++)
            {
                for (j = 0; j < 7; j++)
                {
                    bkColor = System.Drawing.Color.GhostWhite;
                    CkGwtNrtFreqSf_TRx[i][j].BackColor = bkColor;
                }
            }
            if ((freq_idx >= 4) || (sf_idx >= 7))
                return;
               bkColor = System.Drawing.Color.PaleGreen;
               CkGwtNrtFreqSf_TRx[freq_idx][sf_idx].BackColor = bkColor;
               // While an auto test is waiting, the result filter boxes follow the current cell:
               // exactly one of F1 to F4 and exactly one SF box end up checked. sf_idx 6 maps to
               // the SF8 500 kHz box, matching send_remote_cmd_gw_tx_sf_bw.
               if ((Module1.gAtest_flag == 1) && (Module1.gRunStat == AUTO_TEST_WATING))
               {
                if (freq_idx == 0)
                    CK_GW_AUTO_SHOW_RESULT_F1.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_F1.Checked = false;

                if (freq_idx == 1)
                    CK_GW_AUTO_SHOW_RESULT_F2.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_F2.Checked = false;

                if (freq_idx == 2)
                    CK_GW_AUTO_SHOW_RESULT_F3.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_F3.Checked = false;

                if (freq_idx == 3)
                    CK_GW_AUTO_SHOW_RESULT_F4.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_F4.Checked = false;

                if (sf_idx == 0)
                    CK_GW_AUTO_SHOW_RESULT_SF7.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_SF7.Checked = false;

                if (sf_idx == 1)
                    CK_GW_AUTO_SHOW_RESULT_SF8.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_SF8.Checked = false;

                if (sf_idx == 2)
                    CK_GW_AUTO_SHOW_RESULT_SF9.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_SF9.Checked = false;

                if (sf_idx == 3)
                    CK_GW_AUTO_SHOW_RESULT_SF10.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_SF10.Checked = false;

                if (sf_idx == 4)
                    CK_GW_AUTO_SHOW_RESULT_SF11.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_SF11.Checked = false;

                if (sf_idx == 5)
                    CK_GW_AUTO_SHOW_RESULT_SF12.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_SF12.Checked = false;

                if (sf_idx == 6)
                    CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = true;
                else
                    CK_GW_AUTO_SHOW_RESULT_SF8_500.Checked = false;

               }
        }
        /// <summary>
        /// Stamps the current UTC-offset time on LB_GW_TEST_TIME and saves it into the result INI
        /// selected by idx: 0 TX power, 1 RSSI, 2 sensitivity, 3 frequency offset, 4 CW
        /// interference, 5 IMD.
        /// </summary>
        private void set_gwt_nrt_test_start_time(int idx)
        {
            string fname = null;
            fname = "";
            try
            {
                if (idx == 0)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_TXPOW_RESULT.ini";
                }
                else if (idx == 1)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_RSSI_RESULT.ini";
                }
                else if (idx == 2)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_SENS_RESULT.ini";
                }
                else if (idx == 3)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_FOFS_RESULT.ini";
                }
                else if (idx == 4)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_CW_INF_RESULT.ini";
                }
                else if (idx == 5)
                {
                    fname = PrjData.DutPath + "\\" + PrjData.DutName + "_GW_IMD_RESULT.ini";
                }
                // For an idx outside 0 to 5, fname stays empty, but the label is still updated and
                // the save is still called with "". Failures are only reported through
                // myDebug_msg.
                LB_GW_TEST_TIME.Text = Module1.get_utc_offset_time();
                Module1.save_gw_autotest_test_begin_time(fname, LB_GW_TEST_TIME.Text);
            }
            catch (Exception e)
            {
                myDebug_msg("Failed to save gwt nrt test start time");
            }
        }

    }
}
