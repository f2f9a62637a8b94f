/*
 * Runs a set of event handlers on the main form for the MAC command script tree, the certification
 * test-case tree, the device command panel and link-analyzer message logging. Script steps are
 * top-level nodes of TREE_MAC_CMD_SCRIPT, their commands are child nodes, and the parameters of
 * inner commands are grandchild nodes. The save and open handlers write and read that three-level
 * shape to and from an INI file through the `ini` helper. Both use the same section and key
 * layout, so a saved script reloads into the same tree. Logging is a start/stop toggle keyed on
 * the button's text: starting opens `swLaDump` and sets `rwc.gLaDumpFlag`, and stopping clears the
 * flag and then closes the writer.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using CefSharp.WinForms;
using CefSharp;

using Newtonsoft.Json;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Moves the selected node one place up (dir 0) or down (dir 1), and only among top-level
        /// nodes. A selected child node only gets the focus back and is never moved. Example: with
        /// three steps and index 1 selected, dir 1 removes it from index 1 and inserts it at index
        /// 2. Any exception in the move is swallowed.
        /// </summary>
        private void TreeItem_UpDown(int dir, TreeView myTREE)
        {            
            int down_en = 0, up_en = 0;
           
            // With fewer than two top-level steps there is nothing to swap with.
            if (myTREE.Nodes.Count < 2 || myTREE.SelectedNode == null)
                return;

            if (dir == 0)
            {   // item up
                // The first node cannot go up. `down_en` is reused here as the "move allowed" flag
                // for both directions.
                down_en = (myTREE.SelectedNode.Index > 0) ? 1 : 0;
            }
            else if (dir == 1)
            {   // item down      
                down_en = ((myTREE.SelectedNode.Index) < (myTREE.Nodes.Count - 1)) ? 1 : 0;
            }

            if (down_en == 1 && myTREE.Nodes.Count > 1)
            {
                try
                {
                    TreeNode moveNode;
                    TreeNode parent;
                    TreeView parentTree;

                    moveNode = myTREE.SelectedNode;
                    parent = moveNode.Parent;
                    parentTree = moveNode.TreeView;

                    // Only nodes with no parent are reordered. Children stay in place.
                    if (parent != null)
                    {   // case of child
                        myTREE.SelectedNode.TreeView.Focus();
                    }
                    else if (moveNode.TreeView.Nodes.Contains(moveNode))
                    {   // case of parent
                        int idx;
                        int chkMove;

                        // The bounds are checked again with the index inside the owning tree's
                        // collection before anything is removed.
                        idx = parentTree.Nodes.IndexOf(moveNode);
                        up_en = 0;
                        down_en = 0;

                        if (dir == 0)
                        {   // item up
                            up_en = (idx > 0) ? 1 : 0;
                        }
                        else if (dir == 1)
                        {   // item down         
                            down_en = (idx < (myTREE.Nodes.Count - 1)) ? 1 : 0;
                        }

                        chkMove = (up_en == 1) || (down_en == 1) ? 1 : 0;

                        if (chkMove == 1)
                        {
                            // Removing first and then inserting at idx-1 or idx+1 moves the node
                            // by exactly one slot. Because `up_en` and `down_en` were checked
                            // first, the insert index is always within range.
                            parentTree.Nodes.RemoveAt(idx);

                            if (dir == 0)
                            {   // up
                                parentTree.Nodes.Insert(idx - 1, moveNode);
                                // After the remove and insert, the selection is moved relative to
                                // the tree's current selection. It is not set to `moveNode`
                                // directly.
                                myTREE.SelectedNode = parentTree.SelectedNode.PrevNode;

                                if (idx < (myTREE.Nodes.Count - 1))
                                {
                                    myTREE.SelectedNode = parentTree.SelectedNode.PrevNode;
                                }
                            }
                            else if (dir == 1)
                            {   // down
                                parentTree.Nodes.Insert(idx + 1, moveNode);
                                myTREE.SelectedNode = parentTree.SelectedNode.NextNode;
                            }

                            myTREE.SelectedNode.TreeView.Focus();
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        private void BT_TREE_MAC_ITEM_DN_Click(object sender, EventArgs e)
        {
            TreeItem_UpDown(1, TREE_MAC_CMD_SCRIPT);
        }

        private void BT_TREE_MAC_ITEM_UP_Click(object sender, EventArgs e)
        {
            TreeItem_UpDown(0, TREE_MAC_CMD_SCRIPT);
        }

        private void BT_SAV_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            // Demo projects are refused before any dialog opens.
            if (rwc.gDemoPrjFlag == 1)
            {
                MessageBox.Show("Cannot save with demo project\n");
                return;
            }
            if (TREE_MAC_CMD_SCRIPT.Nodes.Count == 0)
            {
                MessageBox.Show("You have to insert at least one commad");
                return;
            }
            // `rwc.gDisp_thread_flag` acts as a busy guard. A second click while a save is running
            // returns at once. Every path below this line resets the flag at the end.
            if (rwc.gDisp_thread_flag == 1)
                return;
            rwc.gDisp_thread_flag = 1;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "script File|*.scr";
            saveFileDialog1.Title = "save script file";
            DialogResult result = saveFileDialog1.ShowDialog();

            // The extension is appended before the result is checked, so a name typed without
            // ".scr" still gets it.
            if (!saveFileDialog1.FileName.Contains(".scr"))
                saveFileDialog1.FileName += ".scr";
            if (result == DialogResult.OK)
            {                
                popup_wait_win();

                if (TREE_MAC_CMD_SCRIPT.Nodes.Count != 0)
                {
                    try
                    {
                        // Any old file is deleted first so the INI writes start from an empty
                        // file. Without this, sections left over from a longer earlier script
                        // would remain. A failed delete is ignored.
                        del_myfile_by_fname(saveFileDialog1.FileName);
                    }
                    catch (Exception)
                    {
                    }

                    ini myini = new ini();
                    bool ini_ok = true;
                    try
                    {
                        myini.INIFile(saveFileDialog1.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("cannot save : err-" + ex.ToString());
                        ini_ok = false;
                    }

                    if (ini_ok)
                    {
                        // The layout is as follows. [INFO] holds DUT_NAME, SCRIP_NUM and one
                        // SCR_i_TITLE per step. Each step has a section named by its title,
                        // holding num and MAC_CMD_j. Each inner command has a section "i_j"
                        // holding num and its parameters. `open_script_file` reads exactly these
                        // keys back.
                        myini.IniWriteValue("INFO", "DUT_NAME", PrjData.DutName);
                        myini.IniWriteValue("INFO", "SCRIP_NUM", TREE_MAC_CMD_SCRIPT.Nodes.Count.ToString());
                        for (int i=0;i< TREE_MAC_CMD_SCRIPT.Nodes.Count;i++)
                            myini.IniWriteValue("INFO", "SCR_" + i.ToString() + "_TITLE", TREE_MAC_CMD_SCRIPT.Nodes[i].Text);

                        for ( int i=0;i< TREE_MAC_CMD_SCRIPT.Nodes.Count;i++)
                        {
                            for(int j=0;j< TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count;j++)
                            {
                                // The num key is written only when the step has at least one
                                // command. A step with no children gets no section, and the loader
                                // then reads num as 0.
                                if (j == 0)
                                    myini.IniWriteValue(TREE_MAC_CMD_SCRIPT.Nodes[i].Text, "num", TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count);

                                myini.IniWriteValue(TREE_MAC_CMD_SCRIPT.Nodes[i].Text, "MAC_CMD_" + j.ToString(), TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Text);
                                // Only inner commands get a parameter section. The first and last
                                // commands of a step (j == 0 and j == count-1) never do. Example:
                                // a step with 4 commands stores parameters for j = 1 and j = 2
                                // only.
                                if((j>0)&&(j< (TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes.Count-1)))
                                {
                                    for (int k=0;k< TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes.Count;k++)
                                    {
                                        if (k == 0)
                                            myini.IniWriteValue(i.ToString() + "_" + j.ToString(), "num", TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes.Count);
                                        // Split with a char array splits on every space and every
                                        // colon, not on the " : " string. temp[0] is the text
                                        // before the first space or colon. Example: "LinkADRReq :
                                        // x" gives "LinkADRReq", so the keys become LinkADRReq_0,
                                        // LinkADRReq_1 and so on.
                                        string[] temp = TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Text.Split(" : ".ToCharArray());
                                        myini.IniWriteValue(i.ToString() + "_" + j.ToString(), temp[0] + "_" + k.ToString(), TREE_MAC_CMD_SCRIPT.Nodes[i].Nodes[j].Nodes[k].Text);
                                    }
                                }

                            }
                        }
                    }
                }
                

            }
            else
            {
                SetText(TB_STATUS, "Saving script file  : Canceled");
            }

            // This runs whether the dialog was accepted or cancelled, so the wait window is
            // removed and the busy flag is released in both cases.
            remov_wait_win();
            rwc.gDisp_thread_flag = 0;
        }

        /// <summary>
        /// Rebuilds TREE_MAC_CMD_SCRIPT from a script file in the layout that
        /// `BT_SAV_MAC_SCRIPT_Click` writes. Missing keys fall back to placeholder defaults such as
        /// "act0", "MAC_CMD_1" or "PARAM_0" rather than failing.
        /// </summary>
        private void open_script_file(string scr_fname)
        {
            // The tree is cleared before the file is checked, so a rejected file leaves the tree
            // empty.
            TREE_MAC_CMD_SCRIPT.Nodes.Clear();
            int i = 0, j = 0, k = 0, mac_cmd_num = 0;
            int script_num = 0;
            ini myini = new ini();
            myini.INIFile(scr_fname);
            script_num = myini.IniReadValue("INFO", "SCRIP_NUM", 0);
            string dut_name = myini.IniReadValue("INFO", "DUT_NAME", "NONE");

            // A missing SCRIP_NUM reads as 0 and is rejected with a message. A negative count
            // builds nothing.
            if (script_num == 0)
            {
                MessageBox.Show("Not valid\nScript Number=" + script_num.ToString());
                return;
            }

            if (script_num > 0)
            {
                string[] script_title = new string[script_num];
                TreeNode node = new TreeNode();
                node = new TreeNode(PrjData.DutName + "_MAC_Script_Proc_" + (++rwc.gMacScriptCnt).ToString());
                for (i = 0; i < script_num; i++)
                {

                    script_title[i] = myini.IniReadValue("INFO", "SCR_" + i.ToString() + "_TITLE", "act" + i.ToString());
                    mac_cmd_num = myini.IniReadValue(script_title[i], "num", 0);

                    node = new TreeNode(script_title[i]);
                    string[] mac_cmd_title = new string[mac_cmd_num];

                    for (j = 0; j < mac_cmd_num; j++)
                    {

                        mac_cmd_title[j] = myini.IniReadValue(script_title[i], "MAC_CMD_" + j.ToString(), "MAC_CMD_" + j.ToString());
                        TreeNode node2 = new TreeNode(mac_cmd_title[j]);

                        // This mirrors the save rule: only commands that are neither first nor
                        // last have a parameter section. The section "i_j" is keyed by the step's
                        // position, not by its title.
                        if ((j > 0) && (j < (mac_cmd_num - 1)))
                        {
                            int cmd_param_num = myini.IniReadValue(i.ToString() + "_" + j.ToString(), "num", 0);
                            if (cmd_param_num > 0)
                            {
                                string[] mac_cmd_param = new string[cmd_param_num];
                                // The key prefix is rebuilt with the same character-set split used
                                // when saving, so the saved keys match.
                                string[] temp = mac_cmd_title[j].Split(" : ".ToCharArray());

                                for (k = 0; k < cmd_param_num; k++)
                                {
                                    mac_cmd_param[k] = myini.IniReadValue(i.ToString() + "_" + j.ToString(), temp[0] + "_" + k.ToString(), "PARAM_" + k.ToString());
                                    node2.Nodes.Add(mac_cmd_param[k]);
                                }
                            }
                        }
                        node.Nodes.Add(node2);
                    }
                    node.NodeFont = new Font("Calibri", 9, System.Drawing.FontStyle.Bold);
                    TREE_MAC_CMD_SCRIPT.Nodes.Add(node);

                }

                try
                {
                    // A "+" label means the tree is currently expanded (see
                    // `BT_EXT_COL_MAC_SCRIPT_Click`), so a newly loaded tree is expanded to match
                    // that state.
                    if (BT_EXT_COL_MAC_SCRIPT.Text.Equals("+"))
                        TREE_MAC_CMD_SCRIPT.ExpandAll();
                }
                catch (Exception)
                {
                }

            }
        }
        private void BT_OPEN_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            close_my_popup();
            // Opening a script requires an open project, a DUT and a connected tester. Each
            // missing one is reported and stops the handler before any dialog opens.
            if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("Please create or open project, first");
                return;
            }
            if (PrjData.DutName.Equals("NONE") || GetText(CB_DUT_LIST).Length == 0)
            {
                MessageBox.Show("Please create DUT, first");
                return;
            }
            if (rwc.gRWC5020_IsConnected == 0)
            {
                MessageBox.Show(rwc.MSG_CONNECT_RWC502x_PLEASE);
                return;
            }
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.DefaultExt = "scr";
            dlg.Filter = "Script file|*.scr";
            dlg.Title = "select a Commands File";

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (dlg.FileName.Equals(""))
                    return;
                open_script_file(dlg.FileName);
            }
        }

        private void BT_SCRIPT_EDIT_ENLARGE_Click(object sender, EventArgs e)
        {
            // Toggles the label between "-" and "+". `setup_link_ana_display` then lays out the
            // panel for the new state.
            BT_SCRIPT_EDIT_ENLARGE.Text = (BT_SCRIPT_EDIT_ENLARGE.Text.Equals("-")) ? "+" : "-";
            setup_link_ana_display();
        }

        private void RB_CMD_FIEDL_PL_CheckedChanged(object sender, EventArgs e)
        {
            setup_link_ana_display();
            refresh_mac_cmd_list_in_linktab();
        }

        private void BT_EXT_COL_MAC_SCRIPT_Click(object sender, EventArgs e)
        {
            // With at most one step, the button does nothing and its label stays unchanged.
            if (TREE_MAC_CMD_SCRIPT.Nodes.Count > 1)
            {
                if (BT_EXT_COL_MAC_SCRIPT.Text.Equals("-"))
                {
                    // The label records the state the tree has just been put in: "+" after
                    // expanding and "-" after collapsing.
                    BT_EXT_COL_MAC_SCRIPT.Text = "+";
                    TREE_MAC_CMD_SCRIPT.ExpandAll();
                }
                else
                {
                    BT_EXT_COL_MAC_SCRIPT.Text = "-";
                    TREE_MAC_CMD_SCRIPT.CollapseAll();
                }
            }
        }
        private void TREE_MAC_CMD_SCRIPT_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                Del_mac_cmd_in_script();
        }

        private void TREE_CERTI_TC_KeyDown(object sender, KeyEventArgs e)
        {
            certCtrl CertCommon;
            // Tree events are passed on only when `get_cur_certctrl` returns a control. Otherwise
            // they are ignored.
            CertCommon = get_cur_certctrl(CERT_SELETIVE);
            if (CertCommon == null)
                return;
            CertCommon.cert_key_down_act(e);
        }
        private void TREE_CERTI_TC_KeyUp(object sender, KeyEventArgs e)
        {
            // The log viewer is set before the null check, so it runs even when no cert control
            // exists.
            set_log_viewer();

            certCtrl CertCommon;
            CertCommon = get_cur_certctrl(CERT_SELETIVE);
            if (CertCommon == null)
                return;

            // Item selection runs only while `rwc.gAtest_flag` is 0. Keys.Subtract (the numeric
            // keypad minus) is excluded, so that key does not trigger selection.
            if ((rwc.gAtest_flag == 0) && (e.KeyCode != Keys.Subtract))
            {

                myDebug_msg(CertCommon.IdNum.ToString() + " " + CertCommon.RegionStr + " " + ((TreeView)sender).SelectedNode.Text);
                cert_sel_item_act(((TreeView)sender).SelectedNode);
            }
        }

        private void TREE_CERTI_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            set_log_viewer();

            certCtrl CertCommon;
            CertCommon = get_cur_certctrl(CERT_SELETIVE);
            if (CertCommon == null)
                return;

            // A mouse click selects an item under the same `rwc.gAtest_flag` condition as a key
            // release, using the clicked node instead of the tree's selection.
            if (rwc.gAtest_flag == 0)
            {
                myDebug_msg(CertCommon.IdNum.ToString() + " " + CertCommon.RegionStr + " " + e.Node.Text);
                cert_sel_item_act(e.Node);
            }
        }
        private void TREE_CERTI_TC_AfterCheck(Object sender, TreeViewEventArgs e)
        {
            set_log_viewer();
            // Check changes go to `ch_tree_sub_chkbox` with the event's node.
            ch_tree_sub_chkbox((TreeView)sender, e);
        }
        private void CK_CERT_ADR_CheckedChanged(object sender, EventArgs e)
        {
            refresh_cert_ck_ato_opt();
        }
        private void CK_CERT_OPT_DR_CheckedChanged(object sender, EventArgs e)
        {
            refresh_cert_ck_ato_opt();
        }

        private void open_user_cmd_file()
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.DefaultExt = "txt";
                dlg.Filter = "Command file(*.ini)|*.ini|Text files (*.txt)|*.txt|All files(*.*)|*.*";
                dlg.Title = "select a Commands File";
                dlg.FileName = TB_UTIL_RMT_FNAME.Text;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // `load_dut_ctrl_file` returns 0 on success, and only then is the file name
                    // stored in the project. On failure, loading "" resets the command list and
                    // the stored name is cleared. The panel is shown in both cases.
                    if (load_dut_ctrl_file(dlg.FileName) == 0)
                        PrjData.DutCtrlFname = dlg.FileName;
                    else
                    {
                        load_dut_ctrl_file("");
                        PrjData.DutCtrlFname = "";
                    }

                    PN_DUT_CMD.BringToFront();
                    rwc.Dlg_Visible(PN_DUT_CMD, true);
                }
            }
            catch
            {
            }
        }

        private void BT_LOAD_DUT_CMD_Click(object sender, EventArgs e)
        {
            rwc.Dlg_Visible(PN_CONFIG, false);
            rwc.Dlg_Visible(PN_CREATING_DUT, false);

            rwc.Dlg_Visible(PN_REPORT_LIST_BOX, false);
            rwc.Dlg_Visible(PN_DUT_PORT_CFG, false);
            // The tester control panel stays visible only while one of the scan buttons shows
            // "STOP". Otherwise it is hidden with the other panels.
            rwc.Dlg_Visible(PN_DORRIBEX5020A_CONTROL, ((!(BT_SCAN_DORRIBEX_COMP.Text.Contains("STOP")) && !(BT_SCAN_IP.Text.Contains("STOP")))) ? false : true);

            open_user_cmd_file();
        }

        /// <summary>
        /// Resets the device command panel: grid rows, the vendor label, and whatever
        /// `load_dut_ctrl_file("")` clears.
        /// </summary>
        private void clear_dut_cmd()
        {
            if (DGRID_DUT_CMD.RowCount > 0)
                DGRID_DUT_CMD.Rows.Clear();
            LB_PERF_DUT_VENDOR_NAME.Text = "";
            load_dut_ctrl_file("");
        }

        private void BT_CLEAR_DUT_CMD_Click(object sender, EventArgs e)
        {
            clear_dut_cmd();
        }

        private void PN_DUT_CMD_LIST_CLOSE_MouseClick(object sender, MouseEventArgs e)
        {
            hide_panel(PN_DUT_CMD);
        }


        private void BT_MAKE_DUT_CTRL_TEMPLATE_Click(object sender, EventArgs e)
        {
            makeTempleteToolStripMenuItem_Click(sender, e);
        }

        private void BT_DUT_CTRL_HELP_Click(object sender, EventArgs e)
        {
        }


        private void BT_CLOSE_DUT_CMD_Click(object sender, EventArgs e)
        {
            hide_panel(PN_DUT_CMD);
        }

        private void TAB_PERF_SUB_SelectedIndexChanged(object sender, EventArgs e)
        {
        }


        private void RTB_MY_DoubleClick(object sender, EventArgs e)
        {
            RTB_MY.Clear();
        }

        /// <summary>
        /// File.Create creates or truncates the file. The caller owns the returned writer, and
        /// closing the writer also closes the stream.
        /// </summary>
        private StreamWriter create_my_new_file_str(string fname)
        {
            FileStream F = File.Create(fname);
            return (new StreamWriter(F));
        }

        /// <summary>
        /// Toggles link-message logging based on the button text. "START" opens a new log file and
        /// "STOP" closes it. A label containing neither leaves everything unchanged.
        /// </summary>
        private void BT_SAVE_LOG_AS_FILE_Click(object sender, EventArgs e)
        {
            close_my_popup();

            if (check_connection_valid_proj() == -1)
                return;

            // Logging can only start while the link analyzer is running, that is, while
            // BT_RUN_LINK no longer shows "START".
            if (BT_RUN_LINK.Text.Contains("START"))
            {
                MessageBox.Show("Please start Link Analyer first.");
                return;
            }
            if (BT_SAVE_LOG_AS_FILE.Text.Contains("START"))
            {
                if (rwc.gDemoPrjFlag == 1)
                {
                    MessageBox.Show("Cannot save with demo project\n");
                    return;
                }
                if ((CB_DUT_LIST.Text.Length != 0) && !CB_DUT_LIST.Text.Equals("NONE"))
                {
                    if (CB_WITHOUT_NAME.Checked)
                    {
                        try
                        {
                            // The file name is built from the DUT folder, the DUT name and the
                            // current time. Underscores in the time are replaced with dashes, and
                            // the text then goes through `remove_colon`.
                            string rs = remove_colon(System.DateTime.Now.ToString().Replace("_", "-"));
                            TB_LOGGING_FNAME.Text = PrjData.DutPath+"\\"+ TB_DUT_NAME.Text + "_Lora_LinkMsg_Start_" + rs + ".txt";
                            try
                            {
                                File.Delete(TB_LOGGING_FNAME.Text);
                            }
                            catch (Exception)
                            {
                            }

                            saveFileDialog_logfile.FileName = TB_LOGGING_FNAME.Text;

                            BT_SAVE_LOG_AS_FILE.Text = "STOP SAVING";
                            // Both start paths follow the same order: create the file, open
                            // `swLaDump`, write the header through `AppendLinkDumpStr`, and only
                            // then set `rwc.gLaDumpFlag` to 1 and show the progress bar.
                            FileStream Fstr = File.Create(TB_LOGGING_FNAME.Text);
                            swLaDump = new StreamWriter(Fstr);
                            AppendLinkDumpStr(PrjData.LINK_LOG_HEAD_TEXT + rwc.LINK_MSG_DUMP_HEAD_STR);
                            rwc.gLaDumpFlag = 1;
                            PROG_LA_DUMP.Visible = true;
                        }
                        catch (Exception)
                        {
                            BT_SAVE_LOG_AS_FILE.Text = "START SAVING";
                            MessageBox.Show("Cannot save file file");
                        }
                    }
                    else
                    {
                        saveFileDialog_logfile.Filter = "txt File|*.txt";
                        saveFileDialog_logfile.Title = "save txt file";
                        saveFileDialog_logfile.FileName = "*.txt";
                        if (!saveFileDialog_logfile.FileName.Contains(".txt"))
                            saveFileDialog_logfile.FileName += ".txt";
                        DialogResult result = saveFileDialog_logfile.ShowDialog();
                        if (result == DialogResult.OK)
                        {

                            try
                            {
                                File.Delete(saveFileDialog_logfile.FileName);
                            }
                            catch (Exception)
                            {
                            }


                            TB_LOGGING_FNAME.Text = saveFileDialog_logfile.FileName;

                            // This label differs from the one at the other start path. The stop
                            // branch matches only the substring "STOP", so either label leads to a
                            // correct stop.
                            try
                            {
                                FileStream Fstr = File.Create(TB_LOGGING_FNAME.Text);
                                swLaDump = new StreamWriter(Fstr);
                                BT_SAVE_LOG_AS_FILE.Text = "STOP SAVIG";
                                AppendLinkDumpStr(PrjData.LINK_LOG_HEAD_TEXT + rwc.LINK_MSG_DUMP_HEAD_STR);
                                rwc.gLaDumpFlag = 1;
                                PROG_LA_DUMP.Visible = true;
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("Cannot save file file");
                            }

                        }
                    }

                }
                else
                {
                    MessageBox.Show("No DUT name\nCreate a DUT first");
                    return;
                }
            }

            else if (BT_SAVE_LOG_AS_FILE.Text.Contains("STOP"))
            {
                // The flag is cleared first, and there is a 500 ms pause before `swLaDump` is
                // flushed, closed and set to null. Errors while closing are swallowed, and the
                // button returns to "START SAVING" in every case.
                rwc.gLaDumpFlag = 0;
                Thread.Sleep(500);
                PROG_LA_DUMP.Visible = false;
                saveFileDialog_logfile.FileName = "*.txt";
                try
                {
                    swLaDump.Flush();
                    swLaDump.Close();
                    swLaDump = null;
                }
                catch (Exception)
                {
                }
                BT_SAVE_LOG_AS_FILE.Text = "START SAVING";
            }
        }

        private void TB_LOGGING_FNAME_DoubleClick(object sender, EventArgs e)
        {

            // Opens the log with the shell's default program, but only if the file exists. Launch
            // errors are ignored.
            if (new FileInfo(TB_LOGGING_FNAME.Text).Exists)
                try
                {
                    Process.Start(TB_LOGGING_FNAME.Text);
                }
                catch { }
        }

        /// <summary>
        /// Counts the checked MAC command boxes. Box 1 always counts. Boxes 2 and 3 count only when
        /// the DUT type label contains "END DEVICE" or "GATEWAY". The result is 0 to 3. Example: a
        /// GATEWAY with boxes 1 and 3 checked gives 2, while an unknown type with all three checked
        /// gives 1.
        /// </summary>
        private int get_num_mac_cmds()
        {
            int mac_cmd_3_cnt = 0;
            if (CK_MAC_CMD_1_SET.Checked)
            {
                mac_cmd_3_cnt += 1;
            }
            if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
            {
                if (CK_MAC_CMD_2_SET.Checked)
                {
                    mac_cmd_3_cnt += 1;
                }
                if (CK_MAC_CMD_3_SET.Checked)
                {
                    mac_cmd_3_cnt += 1;
                }
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                if (CK_MAC_CMD_2_SET.Checked)
                {
                    mac_cmd_3_cnt += 1;
                }
                if (CK_MAC_CMD_3_SET.Checked)
                {
                    mac_cmd_3_cnt += 1;
                }
            }
            myDebug_msg("get_num_mac_cmds() cmd_cnt="+ mac_cmd_3_cnt.ToString());
            return (mac_cmd_3_cnt);
        }
    }
}
