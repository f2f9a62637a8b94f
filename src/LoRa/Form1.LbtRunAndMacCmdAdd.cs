/*
 * Handles two jobs on the main form: starting and stopping the automated LBT test, and building
 * one MAC command script node that is added to TREE_MAC_CMD_SCRIPT. The RUN path checks the band
 * license, the RWC2020 connection, the instrument's *IDN? reply and the selected scenarios, in
 * that order. It then sets the Module1 run flags, syncs parameters to the RWC5020 and starts
 * StartLoraLbtThread on its own thread; the STOP path only clears those flags. A timer tick counts
 * LBT run time into one of two labels while the LBT tab is shown. The MAC command handler gathers
 * child nodes from the checkboxes and the tree builder helpers, then places the new script after
 * the top-level script that holds the current selection.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The button text works as the state switch: "       RUN" starts a test and "       STOP"
        /// asks it to end. Both comparisons include the leading spaces, so a label edited anywhere
        /// else must keep them exactly or neither branch runs.
        /// </summary>
        private void BT_RUN_LBT_Click(object sender, EventArgs e)
        {
            String query_rx = null;
            String band = null;
            int rslt;
            Boolean cFoundIt;
            int read_timeout = 3000;
            String rtn_query_str = null;
            String node_str = null;

            // While the display thread flag is 1, only a wait popup is shown and nothing else
            // changes; otherwise any open popup is closed first.
            if (Module1.gDisp_thread_flag == 1)
            {
                popup_wait_win();
                goto run_lbt_exit;
            }
            close_my_popup();

            read_timeout = 3000;
            int objLbt_idx = 0;
            
            // The total-time counters are reset and enabled before the connection check, so they
            // are reset even when the handler exits early below.
            Module1.gTotalElpsTime = 0;
            Module1.gTotalTimeEn = 1;
            rtn_query_str = "";
            node_str = "";

            if (check_connection_valid_proj() == (-1)) goto run_lbt_exit;

            if (BT_RUN_LBT.Text == "       RUN")
            {
                // A nonzero result from ck_band_lic means a band license is missing: 1 picks the
                // 400 MHz text and any other nonzero value picks 900 MHz. For example, rslt = 2
                // shows "No BAND Option license(900 MHz)"; the closing parenthesis comes from the
                // band string.
                if ((rslt = ck_band_lic()) != 0)
                {
                    if (rslt == 1)
                    {
                        band = "400 MHz)";
                    }
                    else
                    {
                        band = "900 MHz)";
                    }

                    MessageBox.Show("No BAND Option license(" + band);
                    goto run_lbt_exit;
                }
                else
                {
                    cFoundIt = check_is_rwc2020_connedted();
                    if (cFoundIt == false)
                    {
                        MessageBox.Show("RWC2020A must be connected\nCheck it again");
                        goto run_lbt_exit;
                    }
                    else
                    {
                        // An empty *IDN? reply marks the RWC5020 as unconnected and starts no
                        // test. Control still reaches begin_timer_total_test_time below.
                        query_rx = query_idn("*IDN?", 3000);
                        if (query_rx.Length == 0)
                        {
                            system_setup_rwc5020_stat_uncon();
                        }
                        else
                        {
                            // This check comes after the connection checks, so a missing scenario
                            // is reported only once the instruments have answered.
                            if (CK_LBT_TEST_1.Checked == false && CK_LBT_TEST_2.Checked == false)
                            {
                                MessageBox.Show("None of test scenario was selected");
                                goto run_lbt_exit;
                            }
                            // Both flags are set before the worker thread starts, and they are the
                            // same flags the STOP branch clears.
                            Module1.gProgRunningFlag = 1;
                            Module1.gAtest_flag = 1;
                            gui_disable_buttons_4_run_lbt();
                            BT_RUN_LBT.Text = "       STOP";
                            system_change_bt_img_to(BT_RUN_LBT, (Int32)imgIndEx.IDX_BT_LGREEN);
                            // The remote lock command is sent only when the serial label does not
                            // contain "RWC5020M".
                            if (LB_SERIAL.Text.Contains("RWC5020M") == false)
                            {
                                query_remote_cmd(new string(Module1.lora_conf_remote_lock), (ushort)read_timeout);
                            }
                            // Parameters are synced before the thread starts, so the test begins
                            // with the PC-side settings already on the instrument.
                            sync_param_btw_pc_2_rwc5020();
                            BT_RUN_LBT.Enabled = false;
                            PN_LBT.Enabled = false;
                            // The thread reference is kept in thr_auto_lbt, and this handler never
                            // joins it.
                            thr_auto_lbt = new Thread(new ThreadStart(StartLoraLbtThread));
                            thr_auto_lbt.Start();
                        }
                    }
                    // This line runs after a started test and also after an empty IDN reply. Exits
                    // taken for a missing license, a missing RWC2020 or no selected scenario skip
                    // it.
                    begin_timer_total_test_time();                    
                    goto run_lbt_exit;
                }
            }

            /////////////////////////here is from STOP
            if (BT_RUN_LBT.Text == "       STOP")
            {
                // Stopping only clears the flags and shows "   Waiting" on a disabled button. The
                // button is not switched back to RUN here.
                Module1.gProgRunningFlag = 0;
                Module1.gAtest_flag = 0;
                BT_RUN_LBT.Text = "   Waiting";
                BT_RUN_LBT.Enabled = false;
            }

        run_lbt_exit:
            return;
        }

        /// <summary>
        /// Re-runs the RWC2020 connection check and ignores its result.
        /// </summary>
        private void BT_LBT_INDI_Click(object sender, EventArgs e)
        {
            check_is_rwc2020_connedted();
        }
        
        /// <summary>
        /// Counting happens only while the LBT sub-tab of the performance tab is visible and
        /// gCntUpLbtTime is nonzero. gLbtTestIdx chooses which label shows the count. An index
        /// other than 1 or 2 still increments the counter but updates no label. For example,
        /// gLbtTimeElapsed going from 41 to 42 with index 2 sets LB_LBT_TEST_TIME_2 to
        /// "RunTime:42".
        /// </summary>
        private void TMR_LBT_TIME_ELAPSE_Tick(object sender, EventArgs e)
        {
            int elaps_time;

            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF && TAB_PERF_SUB.SelectedTab == TAB_PERF_LBT_TEST)
            {
                if (Module1.gCntUpLbtTime != 0)
                {
                    Module1.gLbtTimeElapsed++;

                    if (Module1.gLbtTestIdx == 1)
                    {
                        elaps_time = Module1.gLbtTimeElapsed;
                        LB_LBT_TEST_TIME_1.Text = "RunTime:" + (elaps_time).ToString();
                    }
                    else if (Module1.gLbtTestIdx == 2)
                    {
                        elaps_time = Module1.gLbtTimeElapsed;
                        LB_LBT_TEST_TIME_2.Text = "RunTime:" + (elaps_time).ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Previous performance parameters are saved only when the performance tab is the selected
        /// main tab.
        /// </summary>
        private void CB_PERF_TEST_CLASS_Click(object sender, EventArgs e)
        {
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF) save_prv_perf_params();
        }

        /// <summary>
        /// Builds three leaf nodes, each a keyword, a space and the control's text; a size field
        /// showing "16" gives "PAYLOAD_SIZE 16".
        /// </summary>
        private System.Windows.Forms.TreeNode[] get_edt_payload_params_tree()
        {
            System.Windows.Forms.TreeNode[] treeNodeAry;

            treeNodeAry = new System.Windows.Forms.TreeNode[3];
            treeNodeAry[0] = new System.Windows.Forms.TreeNode("PAYLOAD_SIZE " + (NUM_USER_PAYLOAD_SIZE.Text));
            treeNodeAry[1] = new System.Windows.Forms.TreeNode("PAYLOAD_PORT " + (NUM_USER_PAYLOAD_FPORT.Text));
            treeNodeAry[2] = new System.Windows.Forms.TreeNode("PAYLOAD " + (TB_USER_PAYLOAD.Text));

            return (treeNodeAry);
        }

        /// <summary>
        /// PAYLOAD mode gives three nodes. FOPTS mode gives two nodes that reuse the same size and
        /// payload controls under FOPTS names. With neither radio checked the result is null.
        /// </summary>
        private System.Windows.Forms.TreeNode[] get_edt_user_defined_params_tree()
        {
            System.Windows.Forms.TreeNode[] treeNodeAry_1;
            System.Windows.Forms.TreeNode[] treeNodeAry_2;
            System.Windows.Forms.TreeNode[] treeNodeAry;

            if (RB_CMD_FIEDL_PL.Checked)
            {
                treeNodeAry_1 = new System.Windows.Forms.TreeNode[3];
                treeNodeAry_1[0] = new System.Windows.Forms.TreeNode("PAYLOAD_SIZE " + (MAC_1_USER_NUM_PL_SIZE.Text));
                treeNodeAry_1[1] = new System.Windows.Forms.TreeNode("FPORT " + (MAC_1_USER_NUM_FPORT.Text));
                treeNodeAry_1[2] = new System.Windows.Forms.TreeNode("PAYLOAD " + (MAC_1_USER_TB_PAYLOAD.Text));
                treeNodeAry = treeNodeAry_1;
            }
            else if (RB_CMD_FIEDL_FO.Checked)
            {
                treeNodeAry_2 = new System.Windows.Forms.TreeNode[2];
                treeNodeAry_2[0] = new System.Windows.Forms.TreeNode("FOPTS_SIZE " + (MAC_1_USER_NUM_PL_SIZE.Text));
                treeNodeAry_2[1] = new System.Windows.Forms.TreeNode("FOPTS " + (MAC_1_USER_TB_PAYLOAD.Text));
                treeNodeAry = treeNodeAry_2;
            }
            else
            {
                treeNodeAry = null;
                goto get_defi_exit;
            }

        get_defi_exit:
            return (treeNodeAry);
        }

        /// <summary>
        /// Builds one script node whose children are a settings line, the chosen MAC commands, an
        /// optional MAC_PAYLOAD and a closing "SLEEP 1". It then places that node in the script
        /// tree.
        /// </summary>
        private void BT_ADD_MAC_CMD_Click(object sender, EventArgs e)
        {
            int tmp_iii;
            int tmp_node_cnt = 0;
            System.Windows.Forms.TreeNode subMainNode;
            System.Windows.Forms.TreeNode[] treeNodeArry_param = null;
            System.Windows.Forms.TreeNode[] treeNodeArry_4 = null;
            System.Windows.Forms.TreeNode[] treeNodeArry_5 = null;
            System.Windows.Forms.TreeNode[] treeNodeArry_6 = null;
            System.Windows.Forms.TreeNode subNode_1 = null;
            System.Windows.Forms.TreeNode subNode_2 = null;
            System.Windows.Forms.TreeNode subNode_3 = null;
            System.Windows.Forms.TreeNode subNode_4 = null;


            String strMain = null;
            System.Windows.Forms.TreeNode strRfOutTrig = null;

            subMainNode = null;
            subNode_1 = null;
            subNode_2 = null;
            subNode_3 = null;
            subNode_4 = null;
            treeNodeArry_4 = null;
            treeNodeArry_5 = null;
            treeNodeArry_6 = null;
            treeNodeArry_param = null;
            strMain = null;
            strRfOutTrig = null;
            // For any DUT type other than END DEVICE, the handler exits without a message.
            if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") == false)
            {
                goto get_Exit;
            }
            if ((CK_MAC_CMD_1_SET.Checked || CK_MAC_CMD_2_SET.Checked || CK_MAC_CMD_3_SET.Checked) == false)
            {
                MessageBox.Show("At least one mac command should be selected");
                goto get_Exit;
            }

            tmp_node_cnt = 0;
            treeNodeArry_param = null;
            treeNodeArry_4 = null;
            treeNodeArry_5 = null;
            treeNodeArry_6 = null;

            // Slot 1 can be user-defined or a standard command. Slots 2 and 3 are always standard
            // commands, built with the indexes 1 and 2.
            if (CK_MAC_CMD_1_SET.Checked)
            {
                if (CK_USER_DEFINED_MAC.Checked)
                {
                    treeNodeArry_param = get_edt_user_defined_params_tree();
                }
                else
                {
                    treeNodeArry_param = get_edt_mac_cmd_params_tree(0, CB_UTIL_EDT_MAC_CMD_1.Text);
                }
            }

            if (CK_MAC_CMD_2_SET.Checked)
            {
                treeNodeArry_4 = get_edt_mac_cmd_params_tree(1, CB_UTIL_EDT_MAC_CMD_2.Text);
            }

            if (CK_MAC_CMD_3_SET.Checked == true)
            {
                treeNodeArry_5 = get_edt_mac_cmd_params_tree(2, CB_UTIL_EDT_MAC_CMD_3.Text);
            }

            // In FOPTS mode the payload editor fields are also collected, because the payload then
            // goes into a separate MAC_PAYLOAD node.
            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                treeNodeArry_6 = get_edt_payload_params_tree();
            }

            if (CK_MAC_CMD_1_SET.Checked)
            {
                if (CK_USER_DEFINED_MAC.Checked)
                {
                    if (RB_CMD_FIEDL_PL.Checked)
                    {
                        subNode_4 = new System.Windows.Forms.TreeNode("USER_DEFINE_MAC_CMD(PAYLOAD)", treeNodeArry_param);
                    }
                    else
                    {
                        subNode_4 = new System.Windows.Forms.TreeNode("USER_DEFINE_MAC_CMD(FOPTS)", treeNodeArry_param);
                    }
                }
                else
                {
                    // A null parameter array means the command has no parameters, so it becomes a
                    // leaf node holding only the command name.
                    if (treeNodeArry_param == null)
                    {
                        subNode_4 = new System.Windows.Forms.TreeNode(CB_UTIL_EDT_MAC_CMD_1.Text);
                    }
                    else
                    {
                        subNode_4 = new System.Windows.Forms.TreeNode(CB_UTIL_EDT_MAC_CMD_1.Text, treeNodeArry_param);
                    }
                }
            }

            if (CK_MAC_CMD_2_SET.Checked)
            {
                if (treeNodeArry_4 == null)
                {
                    subNode_1 = new System.Windows.Forms.TreeNode(CB_UTIL_EDT_MAC_CMD_2.Text);
                }
                else
                {
                    subNode_1 = new System.Windows.Forms.TreeNode(CB_UTIL_EDT_MAC_CMD_2.Text, treeNodeArry_4);
                }
            }

            if (CK_MAC_CMD_3_SET.Checked == true)
            {
                if (treeNodeArry_5 == null)
                {
                    subNode_2 = new System.Windows.Forms.TreeNode(CB_UTIL_EDT_MAC_CMD_3.Text);
                }
                else
                {
                    subNode_2 = new System.Windows.Forms.TreeNode(CB_UTIL_EDT_MAC_CMD_3.Text, treeNodeArry_5);
                }
            }

            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                if (treeNodeArry_6 == null)
                {
                    subNode_3 = new System.Windows.Forms.TreeNode("MAC_PAYLOAD");
                }
                else
                {
                    subNode_3 = new System.Windows.Forms.TreeNode("MAC_PAYLOAD", treeNodeArry_6);
                }
            }

            // The counter only goes up here, so each added script gets a new number. For example,
            // DutName "X" with the counter moving from 2 to 3 gives "X_MAC_Script_Proc_3".
            Module1.gMacScriptCnt++;
            subMainNode = new System.Windows.Forms.TreeNode(PrjData.DutName + "_MAC_Script_Proc_" + (Module1.gMacScriptCnt));
            subMainNode.NodeFont = new System.Drawing.Font("Calibri", (Single)9.0, System.Drawing.FontStyle.Bold);
            // The settings line is built as confirmed/unconfirmed text, "|", field mode text, "|",
            // then the NUM_MAC_AND_TO value, with an optional "|RX1" or "|RX2". If neither confirm
            // radio is checked, the line starts with the field mode text.
            strMain = "";
            if (RB_MAC_CONF.Checked)
            {
                strMain = strMain + RB_MAC_CONF.Text + "|";
            }
            if (RB_MAC_UNCONF.Checked)
            {
                strMain = strMain + RB_MAC_UNCONF.Text + "|";
            }


            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                strMain = strMain + RB_CMD_FIEDL_FO.Text + "|";
                strMain = strMain + NUM_MAC_AND_TO.Text;
            }
            else
            {
                strMain = strMain + RB_CMD_FIEDL_PL.Text + "|";
                strMain = strMain + NUM_MAC_AND_TO.Text;
            }


            // The downlink slot is added only while the RX1 radio is visible; a hidden slot choice
            // is left out of the line.
            if (RB_LA_DL_SLOT_RX1.Visible == true)
            {
                if (RB_LA_DL_SLOT_RX1.Checked == true)
                {
                    strMain = strMain + "|RX1";
                }

                if (RB_LA_DL_SLOT_RX2.Checked == true)
                {
                    strMain = strMain + "|RX2";
                }
            }

            strRfOutTrig = new System.Windows.Forms.TreeNode(strMain);
            
            // Indexes start at 1 in an empty collection. TreeNodeCollection.Insert places an index
            // past the end at the end, so the children are appended in this order.
            tmp_node_cnt++;
            subMainNode.Nodes.Insert(tmp_node_cnt, strRfOutTrig);

            if (CK_MAC_CMD_1_SET.Checked)
            {
                tmp_node_cnt++;
                subMainNode.Nodes.Insert(tmp_node_cnt, subNode_4);
            }
            if (CK_MAC_CMD_2_SET.Checked)
            {
                tmp_node_cnt++;
                subMainNode.Nodes.Insert(tmp_node_cnt, subNode_1);
            }
            if (CK_MAC_CMD_3_SET.Checked)
            {
                tmp_node_cnt++;
                subMainNode.Nodes.Insert(tmp_node_cnt, subNode_2);
            }
            if (RB_CMD_FIEDL_FO.Checked == true)
            {
                tmp_node_cnt++;
                subMainNode.Nodes.Insert(tmp_node_cnt, subNode_3);
            }
            // "SLEEP 1" is always the last child, whichever commands were chosen.
            tmp_node_cnt++;
            subMainNode.Nodes.Insert(tmp_node_cnt, "SLEEP 1");

            // A new script goes after the top-level script that holds the selection, whether a
            // script (level 0), a command (level 1) or a parameter (level 2) is selected. For
            // example, a parameter selected under the script at index 1 puts the new script at
            // index 2. A deeper selection leaves tmp_iii at 0, which places the script first. With
            // no selection the script is appended.
            if (TREE_MAC_CMD_SCRIPT.Nodes.Count == 0)
            {
                TREE_MAC_CMD_SCRIPT.Nodes.Add(subMainNode);
            }
            else
            {
                if (TREE_MAC_CMD_SCRIPT.SelectedNode != null)
                {
                    tmp_iii = 0;
                    if (TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 0)
                    {
                        tmp_iii = TREE_MAC_CMD_SCRIPT.SelectedNode.Index + 1;
                    }
                    else if (TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 1)
                    {
                        tmp_iii = TREE_MAC_CMD_SCRIPT.SelectedNode.Parent.Index + 1;
                    }
                    else if (TREE_MAC_CMD_SCRIPT.SelectedNode.Level == 2)
                    {
                        tmp_iii = TREE_MAC_CMD_SCRIPT.SelectedNode.Parent.Parent.Index + 1;
                    }
                    TREE_MAC_CMD_SCRIPT.Nodes.Insert(tmp_iii, subMainNode);
                }
                else
                {
                    TREE_MAC_CMD_SCRIPT.Nodes.Add(subMainNode);
                }
            }
            // The whole tree is expanded only when the expand/collapse button shows "+".
            if (BT_EXT_COL_MAC_SCRIPT.Text.Equals("+") == true)
            {
                TREE_MAC_CMD_SCRIPT.ExpandAll();
            }

        get_Exit:
            return;
        }
    }
}
