/*
 * Routes selection events from the certification test trees (EU, ALL, US, AS, KR, SK, India and
 * FUOTA) to shared handlers. Those handlers record the chosen node's title index, level and index
 * in Module1 globals, show the matching parameter panel, and then either build a summary table for
 * a root node or call disp_thread. Key-up and mouse-click events feed cert_sel_item_act_eu,
 * cert_sel_item_act_all or the general cert_sel_item_act, while key-down and after-check events go
 * straight to cert_key_down_act and cert_chk_item_act. The outgoing item's parameters are saved
 * before the global title index is overwritten. A separate method recolours tested items through a
 * pointer table of tree positions.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shows the parameter panel for the US test item at the given child index of the tree's
        /// root. It loads the panel's controls from the Module1 US_CERTI_* values.
        /// </summary>
        void setup_us_certi_test_params(int index)
        {

            string us_text_title;
            // The title is the item's node text in square brackets. The index must be a valid
            // child index of the root node, or the Nodes indexer throws.
            us_text_title = "[" + TREE_CERTI_US_TC.Nodes[0].Nodes[index].Text + "]";
            LB_US_CERTI_PARAM_TITLE.Text = us_text_title;

            // Every US panel is moved off-screen to y = -300 so that at most one is visible
            // afterwards. Indexes with no matching branch, such as 0, 3 or 5, leave every panel
            // hidden and show only the title.
            PN_US_CERTI_PER_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_2_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_7_PARAM.Location = new Point(20, -300);
            PN_US_CERTI_8_PARAM.Location = new Point(20, -300);

            // Only the selected panel is moved back to (4, 22). For example, index 9 falls into
            // the PER branch, so PN_US_CERTI_PER_PARAM becomes visible and is filled with the RX12
            // power, PER and packet-count values.
            if (index == 1) //2.2.4
            {
                PN_US_CERTI_2_PARAM.Location = new Point(4, 22);
                // Assigning NumericUpDown.Value throws if the stored value is outside the
                // control's Minimum or Maximum, so the Module1 values must stay within the
                // designer ranges.
                NUM_US_CERTI_PARAM_02_04_RCV_DELAY.Value = Module1.US_CERTI_02_04_RCV_DELAY;
            }
            else if ((index == 2) || (index == 9) || (index == 10)) //PER
            {
                PN_US_CERTI_PER_PARAM.Location = new Point(4, 22);
                NUM_US_CERTI_PARAM_RX_TARGET_POW.Value = Module1.US_CERTI_RX12_TARGET_POW;
                NUM_US_CERTI_PARAM_RX_TARGET_PER.Value = Module1.US_CERTI_RX12_TARGET_PER;
                NUM_US_CERTI_PARAM_RX_PACKET_NUM.Value = Module1.US_CERTI_RX12_PACKET_NUM;
            }
            else if (index == 6) //7.1
            {
                PN_US_CERTI_7_PARAM.Location = new Point(4, 22);
                NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS.Value = Module1.US_CERTI_07_01_RX1_DR_OFS;
                // SelectedIndex must be -1 or a valid item index of the combo box. Any other
                // stored value throws here.
                CB_US_CERTI_PARAM_07_01_RX2_DR.SelectedIndex = Module1.US_CERTI_07_01_RX2_DR;
                NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX.Value = Module1.US_CERTI_07_01_RX2_FRQ_IDX;
            }
            else if (index == 7) //8.1
            {
                PN_US_CERTI_8_PARAM.Location = new Point(4, 22);
                NUM_US_CERTI_PARAM_08_01_RCV_DELAY.Value = Module1.US_CERTI_08_01_RCV_DELAY;
            }
        }

        /// <summary>
        /// Clears the testing marker from one tested item and colours it by result. item_sub_idx
        /// points to an array of at least max_item_n entries, and each entry gives the position
        /// under the root as main_idx and then sub_idx.
        /// </summary>
        unsafe void return_certi_tested_item_text_color(System.Windows.Forms.TreeView myTR, Module1.As_Certi_Sub* item_sub_idx, int max_item_n, int n, int pass_fail)
        {
            Color color_ato;

            try
            {
                // n is 1-based. Zero, negative values and values above max_item_n are ignored, so
                // no array read happens outside the table.
                if ((n > 0) && (n <= max_item_n))
                {

                    // For example, n = 3 reads item_sub_idx[2] and edits
                    // root.Nodes[main_idx].Nodes[sub_idx]. The "      - Testing" suffix, six
                    // spaces included, is removed. If the text lacks it, the text is unchanged.
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1].main_idx].
                        Nodes[item_sub_idx[n - 1].sub_idx].Text =
                        myTR.Nodes[0].Nodes[item_sub_idx[n - 1].main_idx].
                        Nodes[item_sub_idx[n - 1].sub_idx].Text.Replace("      - Testing", "");

                    // The colour comes from Module1.get_color_ato_result for the pass_fail code
                    // and is set after the text, so both changes apply to the same node.
                    color_ato = Module1.get_color_ato_result(pass_fail);
                    myTR.Nodes[0].Nodes[item_sub_idx[n - 1].main_idx].
                        Nodes[item_sub_idx[n - 1].sub_idx].ForeColor = color_ato;
                }

            }
            catch (Exception ex)
            {                
                // Any exception, such as a table entry pointing past the tree's nodes, is
                // swallowed. Whatever was already changed stays changed.
                ;
            }
        }
        #region - TREE_CERTI_SEL_ACT - ///////////////////////////////////////////////////////
        /// <summary>
        /// Handles a selection in the ALL tree: it records where the node sits, then either builds
        /// a summary or starts disp_thread(2). It returns early while gAtest_flag or
        /// gOpeningDutDataflag is 1.
        /// </summary>
        void cert_sel_item_act_all(_Certi_t Cert_idx, TreeNode Node)
        {
            string Nodename = null;
            string Nodetext = null;

            if (Module1.gAtest_flag == 1) return;

            if (Module1.gOpeningDutDataflag == 1) return;

            Nodename = Node.Name;
            Nodetext = Node.Text;
            int idx_Node_Level = Node.Level;
            int Sub_idx = Node.Index;

            Color color_title = Color.Gray;

            // With no project loaded (name ".\\" or "NONE") the empty branch makes the selection
            // do nothing. Otherwise a DUT name and a non-empty DUT combo text are required.
            if ((PrjData.PrjName.Equals(".\\"))||( PrjData.PrjName.Equals("NONE")))
            {
            }
            else
            {
                if (PrjData.DutName.Length <= 0) return;
                if (PrjData.DutName.Equals("NONE")) return;
                if (CB_DUT_LIST.Text.Length <= 0) return;

                try
                {
                    switch (Cert_idx)
                    {
                        case _Certi_t.CERTI_ALL:
                    
                            // The title index is first looked up from the node's Name. An unnamed
                            // node falls back to 0.
                            if (Nodename.Length > 0)
                            {
                                Module1.gAllCerti_Title_idx = Module1.get_all_title_idx(Nodename);
                            }
                            else
                            {
                                Module1.gAllCerti_Title_idx = 0;
                            }

                            // For a level-1 node, its position among the root's children overrides
                            // the name lookup. For example, the third child gets title index 2.
                            if (Node.Level == 1)
                            {
                                Module1.gAllCerti_Title_idx = Node.Index - (0);
                            }
                            
                            if ((Node.Level < 0) && (Node.Level > 5))
                            {
                                Module1.gAllCerti_Title_idx = 0;
                                Module1.gAllCerti_NodeIndex = 0;
                                return;
                            }
                            
                            // Re-selects the node in TREE_CERTI_ALL_TC by matching its text,
                            // starting from the root.
                            select_node_by_name(TREE_CERTI_ALL_TC, TREE_CERTI_ALL_TC.Nodes[0], Nodetext);


                            // Level and index are stored after the title index so later code can
                            // tell a root node (level 0) from a test item.
                            Module1.gAllCerti_NodeLevel = Node.Level;
                            Module1.gAllCerti_NodeIndex = Node.Index;

                            // Selecting the root builds the summary table into richTextBox1, waits
                            // through Module1.Sleep(1000), and then clears the clipboard.
                            if (Module1.gAllCerti_NodeLevel == 0)
                            {
                                create_cert_summary_table(Cert_idx, richTextBox1);                                
                                Module1.Sleep(1000);
                                // Clipboard.Clear can throw if another process holds the
                                // clipboard. That failure is ignored so the summary still stands.
                                try
                                {
                                    System.Windows.Forms.Clipboard.Clear();
                                }
                                catch (Exception ex)
                                {                                    
                                }                              
                            }
                            else
                            {                                
                                // Nodes drawn in Color.Gray do not start disp_thread(2). Any other
                                // colour does.
                                if (Node.ForeColor != color_title)
                                {
                                    disp_thread(2);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {                    
                }
            }
        }
        /// <summary>
        /// EU counterpart of the ALL handler, with the same guards. It also saves the outgoing
        /// item's parameters and sets up the EU parameter panel before deciding between a summary
        /// and disp_thread(3).
        /// </summary>
        void cert_sel_item_act_eu(_Certi_t Cert_idx, TreeNode Node)
        {
            string Nodename = null;
            string Nodetext = null;
            if (Module1.gAtest_flag == 1) return;

            if (Module1.gOpeningDutDataflag == 1) return;

            Nodename = Node.Name;
            Nodetext = Node.Text;
            int idx_Node_Level = Node.Level;
            int idx_Node_Index = Node.Index;

            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")))
            {
            }
            else
            {
                if (PrjData.DutName.Length <= 0) return;
                if (PrjData.DutName.Equals("NONE")) return;
                if (CB_DUT_LIST.Text.Length <= 0) return;

                try
                {
                    switch (Cert_idx)
                    {
                        case _Certi_t.CERTI_EU:

                            // Uses the previous title index, so it must run before
                            // gEuCerti_Title_idx is reassigned below. Only items 3 and 4 have
                            // their parameters saved.
                            if (Module1.gEuCerti_Title_idx == 3 || Module1.gEuCerti_Title_idx == 4)
                            {
                                cert_save_eu_test_params(Module1.gEuCerti_Title_idx);
                            }

                            if (Nodename.Length > 0)
                            {
    
                                Module1.gEuCerti_Title_idx = Module1.get_eu_title_idx(Nodename);
                            }
                            else
                            {
                                Module1.gEuCerti_Title_idx = 0;
                            }

                            // A level-1 node's child position replaces the index found from its
                            // name, as in the ALL tree.
                            if (idx_Node_Level == 1)
                            {
                                Module1.gEuCerti_Title_idx = Node.Index;
                            }

                            if ( (TREE_CERTI_EU_TC.Visible) && ( (idx_Node_Level < 0) && (idx_Node_Level > 5) ))
                            {
                                idx_Node_Level = 0;
                                idx_Node_Index = 0;
                                Module1.gEuCerti_Title_idx = 0;
                                Module1.gEuCerti_NodeIndex = 0;
                            }                            

                            // The tree is re-selected by text before the level and index are
                            // stored, using the local copies taken at entry.
                            select_node_by_name(TREE_CERTI_EU_TC, TREE_CERTI_EU_TC.Nodes[0], Nodetext);
                            Module1.gEuCerti_NodeLevel = idx_Node_Level;
                            Module1.gEuCerti_NodeIndex = idx_Node_Index;

                            // The panel is set up from the final title index, after any level-1
                            // override.
                            setup_eu_certi_test_params(Module1.gEuCerti_Title_idx);
                            int test_level = Module1.gEuCerti_NodeLevel;
                            // A root node (level 0) builds the EU summary table and clears the
                            // clipboard. Any deeper node calls disp_thread(3).
                            if (test_level == 0)
                            {
                                create_cert_summary_table(Cert_idx, richTextBox1);                                
                                Module1.Sleep(1000);
                                test_level = 0;
                                try
                                {
                                    System.Windows.Forms.Clipboard.Clear();
                                }
                                catch (Exception ex)
                                {                                    
                                }
                            }
                            else disp_thread(3);

                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {                  
                }
            }
        }
        /// <summary>
        /// General selection handler for the EU, US, AS, KR, India, SK and FUOTA_V6 trees. Each
        /// case saves the outgoing item's parameters when that item has some, stores the new title
        /// index, level and index in region globals, and sets up its panel. A root node then gives
        /// a summary table, and other nodes call disp_thread(0). It does not check gAtest_flag or
        /// gOpeningDutDataflag; its callers check gAtest_flag.
        /// </summary>
        void cert_sel_item_act(_Certi_t Cert_idx, TreeNode Node)
        {            
            // Level and index are read from Node before any guard, so Node must not be null.
            int Nodeidx_Level = Node.Level;
            int Nodeidx_Index = Node.Index;
            string NodeName = null;

            NodeName = Node.Name;

            if ((PrjData.PrjName.Equals(".\\")) || (PrjData.PrjName.Equals("NONE")))
            {
            }
            else
            {
                if (PrjData.DutName.Length <= 0) return;
                if (PrjData.DutName.Equals("NONE")) return;
                if (CB_DUT_LIST.Text.Length <= 0) return;

                try
                {
                    // Starting at 0 means the CERTI_ALL and CERTI_FUOTA cases, which set nothing,
                    // take the summary-table path below.
                    int test_level = 0;
                    switch (Cert_idx)
                    {
                        case _Certi_t.CERTI_EU:

                            // As in cert_sel_item_act_eu, the save uses the outgoing EU title
                            // index before it is replaced.
                            if (Module1.gEuCerti_Title_idx == 3 || Module1.gEuCerti_Title_idx == 4)
                            {
                                cert_save_eu_test_params(Module1.gEuCerti_Title_idx);
                            }

                            if (NodeName.Length > 0)
                            {
                                Module1.gEuCerti_Title_idx = Module1.get_eu_title_idx(NodeName);
                            }
                            else
                            {
                                Module1.gEuCerti_Title_idx = 0;
                            }

                            // For EU only, a level-1 node's child position overrides the name
                            // lookup.
                            if (Nodeidx_Level == 1)
                            {
                                Module1.gEuCerti_Title_idx = Nodeidx_Index;
                            }

                            if ((TREE_CERTI_EU_TC.Visible) && ((Nodeidx_Level < 0) && (Nodeidx_Level > 5)))
                            {
                                Nodeidx_Level = 0;
                                Nodeidx_Index = 0;
                                Module1.gEuCerti_Title_idx = 0;
                            }

                            // Unlike cert_sel_item_act_eu, no select_node_by_name call is made
                            // here.
                            Module1.gEuCerti_NodeLevel = Nodeidx_Level;
                            Module1.gEuCerti_NodeIndex = Nodeidx_Index;
                            setup_eu_certi_test_params(Module1.gEuCerti_Title_idx);
                            test_level = Module1.gEuCerti_NodeLevel;
                            break;

                        case _Certi_t.CERTI_US:
                            // The US items whose parameters are saved are 1, 2, 6, 7, 8, 9 and 10,
                            // read from the outgoing title index.
                            if (Module1.gUsCerti_Title_idx == 1 || Module1.gUsCerti_Title_idx == 2 || Module1.gUsCerti_Title_idx == 6 || Module1.gUsCerti_Title_idx == 7 || Module1.gUsCerti_Title_idx == 8
                                || Module1.gUsCerti_Title_idx == 9 || Module1.gUsCerti_Title_idx == 10)
                            {
                                cert_save_us_test_params(Module1.gUsCerti_Title_idx);
                            }

                            // The US, AS, KR, India and SK cases look the title index up from the
                            // name with no empty-name fallback and no level-1 override.
                            Module1.gUsCerti_Title_idx = Module1.get_us_title_idx(NodeName);
                            Module1.gUsCerti_NodeLevel = Nodeidx_Level;
                            Module1.gUsCerti_NodeIndex = Nodeidx_Index;
                            // setup_us_certi_test_params uses the new title index as a child
                            // position under the root.
                            setup_us_certi_test_params(Module1.gUsCerti_Title_idx);
                            test_level = Module1.gUsCerti_NodeLevel;
                            break;

                        // AS saves the parameters of outgoing items 3, 15 and 16.
                        case _Certi_t.CERTI_AS:
                            if (Module1.gAsCerti_Title_idx == 3 || Module1.gAsCerti_Title_idx == 15 || Module1.gAsCerti_Title_idx == 16)
                            {
                                cert_save_as_test_params(Module1.gAsCerti_Title_idx);
                            }

                            Module1.gAsCerti_Title_idx = Module1.get_as_title_idx(NodeName);
                            Module1.gAsCerti_NodeLevel = Nodeidx_Level;
                            Module1.gAsCerti_NodeIndex = Nodeidx_Index;
                            setup_as_certi_test_params(Module1.gAsCerti_Title_idx);
                            test_level = Module1.gAsCerti_NodeLevel;
                            break;

                        // KR saves the parameters of outgoing items 4, 13 and 14.
                        case _Certi_t.CERTI_KR:
                            if (Module1.gKrCerti_Title_idx == 4 || Module1.gKrCerti_Title_idx == 13 || Module1.gKrCerti_Title_idx == 14)
                            {
                                cert_save_kr_test_params(Module1.gKrCerti_Title_idx);
                            }

                            Module1.gKrCerti_Title_idx = Module1.get_kr_title_idx(NodeName);
                            Module1.gKrCerti_NodeLevel = Nodeidx_Level;
                            Module1.gKrCerti_NodeIndex = Nodeidx_Index;
                            setup_kr_certi_test_params(Module1.gKrCerti_Title_idx);
                            test_level = Module1.gKrCerti_NodeLevel;
                            break;

                        // India saves the parameters of outgoing items 2, 10 and 11.
                        case _Certi_t.CERTI_INDIA:
                            if (Module1.gInCerti_Title_idx == 2 || Module1.gInCerti_Title_idx == 10 || Module1.gInCerti_Title_idx == 11)
                            {
                                cert_save_in_test_params(Module1.gInCerti_Title_idx);
                            }

                            Module1.gInCerti_Title_idx = Module1.get_in_title_idx(NodeName);
                            Module1.gInCerti_NodeLevel = Nodeidx_Level;
                            Module1.gInCerti_NodeIndex = Nodeidx_Index;
                            setup_in_certi_test_params(Module1.gInCerti_Title_idx);
                            test_level = Module1.gInCerti_NodeLevel;
                            break;

                        // SK saves the parameters of outgoing items 17, 18 and 19. Its level is
                        // stored in gSktCerti_NodeLevel, while the other SK values use gSkCerti_
                        // names.
                        case _Certi_t.CERTI_SK_TEL:
                            if (Module1.gSkCerti_Title_idx == 17 || Module1.gSkCerti_Title_idx == 18 || Module1.gSkCerti_Title_idx == 19)
                            {
                                cert_save_sk_test_params(Module1.gSkCerti_Title_idx);
                            }

                            Module1.gSkCerti_Title_idx = Module1.get_sk_title_idx(NodeName);
                            Module1.gSktCerti_NodeLevel = Nodeidx_Level;
                            Module1.gSkCerti_NodeIndex = Nodeidx_Index;
                            setup_sk_certi_test_params(Module1.gSkCerti_Title_idx);
                            test_level = Module1.gSktCerti_NodeLevel;
                            break;

                        // Both cases leave test_level at 0, so they go straight to the summary
                        // table for their Cert_idx.
                        case _Certi_t.CERTI_ALL:
                            break;
                        case _Certi_t.CERTI_FUOTA:
                            break;

                        case _Certi_t.CERTI_FUOTA_V6:

                            // FUOTA_V6 saves no outgoing parameters. Its panel text comes from
                            // get_fuota_item_idx, which combines the title index with the node's
                            // own index.
                            Module1.gFuotaCerti_Title_idx = Module1.get_fuota_title_idx(NodeName);
                            Module1.gFuotaCerti_NodeLevel = Nodeidx_Level;
                            Module1.gFuotaCerti_NodeIndex = Nodeidx_Index;
                            setup_fuota_certi_test_params_text(Module1.get_fuota_item_idx(Module1.gFuotaCerti_Title_idx, Module1.gFuotaCerti_NodeIndex));
                            test_level = Module1.gFuotaCerti_NodeLevel;
                            break;
                    }

                    // Level 0 means the root was selected, so a summary table is built and the
                    // clipboard cleared. Other levels call disp_thread(0).
                    if (test_level == 0)
                    {                        
                        create_cert_summary_table(Cert_idx, richTextBox1);                        
                        Module1.Sleep(1000);
                        test_level = 0;
                        try
                        {
                            System.Windows.Forms.Clipboard.Clear();
                        }
                        catch (Exception ex)
                        {                            
                        }
                    }
                    else disp_thread(0);
                }
                catch (Exception ex)
                {                    
                }
            }
        }
        /////////////////////////////////////////////////
        #endregion
        #region - TREE_KEY_DOWN_CERTI_SEL_ACT -//////////////////////////////////////////////
        #endregion
        #region - TREE_CERTI_KEY_DOWN_UP_EVET -//////////////////////////////////////////
        private void TREE_CERTI_EU_TC_V16_KeyUp(object sender, KeyEventArgs e)
        {
            // No selection handling runs while gAtest_flag is non-zero.
            if (Module1.gAtest_flag != 0) return;

            // Releasing any key except numpad minus (Keys.Subtract), which TreeView uses to
            // collapse a node, re-runs the selection action on the tree's current SelectedNode.
            // This keeps the panels in step with arrow-key navigation.
            if (e.KeyCode != Keys.Subtract)
                cert_sel_item_act_eu(_Certi_t.CERTI_EU, TREE_CERTI_EU_TC.SelectedNode);
        }
        /// <summary>
        /// Same key-up rule as the EU tree, routed to the ALL handler.
        /// </summary>
        private void TREE_CERTI_ALL_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            if (e.KeyCode != Keys.Subtract)
                cert_sel_item_act_all(_Certi_t.CERTI_ALL, TREE_CERTI_ALL_TC.SelectedNode);
        }
        /// <summary>
        /// US, AS, KR, SK and India key-up events all go through cert_sel_item_act with their own
        /// _Certi_t value and tree.
        /// </summary>
        private void TREE_CERTI_US_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            if (e.KeyCode != Keys.Subtract)
                cert_sel_item_act(_Certi_t.CERTI_US, TREE_CERTI_US_TC.SelectedNode);
        }
        private void TREE_CERTI_AS_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            if (e.KeyCode != Keys.Subtract)
                cert_sel_item_act(_Certi_t.CERTI_AS, TREE_CERTI_AS_TC.SelectedNode);
        }
        private void TREE_CERTI_KR_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            if (e.KeyCode != Keys.Subtract)
                cert_sel_item_act(_Certi_t.CERTI_KR, TREE_CERTI_KR_TC.SelectedNode);
        }
        private void TREE_CERTI_SKT_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            if (e.KeyCode != Keys.Subtract)
                cert_sel_item_act(_Certi_t.CERTI_SK_TEL, TREE_CERTI_SK_TC.SelectedNode);
        }
        private void TREE_CERTI_IN_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            if (e.KeyCode != Keys.Subtract)
                cert_sel_item_act(_Certi_t.CERTI_INDIA, TREE_CERTI_IN_TC.SelectedNode);
        }
        #endregion
        #region - TREE_CERTI_NODE_MOUSE_CLICK -///////////////////////////////////////////
        /// <summary>
        /// A mouse click acts on the clicked node (e.Node) rather than on SelectedNode. The recount
        /// runs after the selection action.
        /// </summary>
        private void TREE_CERTI_EU_TC_V16_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)        
        {
            if (Module1.gAtest_flag != 0) return;

            cert_sel_item_act_eu(_Certi_t.CERTI_EU, e.Node);
            // Stores the EU selected-test count returned by countup_eu_sel_num_certi_test, cast to
            // uint.
            Module1.gEuCertiSelCnt = (uint)countup_eu_sel_num_certi_test();
        }              
        private void TREE_CERTI_ALL_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            cert_sel_item_act_all(_Certi_t.CERTI_ALL, e.Node);
            // Each region's click handler refreshes its own gXxCertiSelCnt the same way.
            Module1.gAllCertiSelCnt = (uint)countup_all_sel_num_certi_test();
        }
        private void TREE_CERTI_US_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)        
        {
            if (Module1.gAtest_flag != 0) return;

            cert_sel_item_act(_Certi_t.CERTI_US, e.Node);
            Module1.gUsCertiSelCnt = (uint)countup_us_sel_num_certi_test();
        }
        private void TREE_CERTI_AS_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            cert_sel_item_act(_Certi_t.CERTI_AS, e.Node);
            Module1.gAsCertiSelCnt = (uint)countup_as_sel_num_certi_test();
        }
        private void TREE_CERTI_KR_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            cert_sel_item_act(_Certi_t.CERTI_KR, e.Node);
            Module1.gKrCertiSelCnt = (uint)countup_kr_sel_num_certi_test();
        }

        private void TREE_CERTI_SKT_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            cert_sel_item_act(_Certi_t.CERTI_SK_TEL, e.Node);
            Module1.gSkCertiSelCnt = (uint)countup_sk_sel_num_certi_test();
        }
        private void TREE_CERTI_IN_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            cert_sel_item_act(_Certi_t.CERTI_INDIA, e.Node);
            Module1.gInCertiSelCnt = (uint)countup_in_sel_num_certi_test();
        }
        #endregion
        #region - TREE_CERTI_KEY_DOWN_ACT_EVNET -////////////////////////////////////////
        /// <summary>
        /// Key-down handling is passed to cert_key_down_act with the tree and its *_ALL_EXT button.
        /// </summary>
        private void TREE_CERTI_EU_TC_V16_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_EU_TC, BT_CERTI_EU_ALL_EXT);
        }
        private void TREE_CERTI_ALL_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_ALL_TC, BT_CERTI_ALL_ALL_EXT);
        }
        private void TREE_CERTI_US_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_US_TC, BT_CERTI_US_ALL_EXT);
        }
        private void TREE_CERTI_AS_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_AS_TC, BT_CERTI_AS_ALL_EXT);
        }
        private void TREE_CERTI_KR_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_KR_TC, BT_CERTI_KR_ALL_EXT);
        }
        private void TREE_CERTI_SKT_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_SK_TC, BT_CERTI_SK_ALL_EXT);
        }
        private void TREE_CERTI_IN_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_IN_TC, BT_CERTI_IN_ALL_EXT);
        }
        #endregion
        #region - TREE_CERTI_CHK_ITEM - ////////////////////////////////////////////////
        /// <summary>
        /// Check-state changes go to cert_chk_item_act with the tree and the label that shows its
        /// selection count.
        /// </summary>
        private void TREE_CERTI_EU_TC_V16_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_EU, e, TREE_CERTI_EU_TC, LB_EU_CERTI_SEL_NUM);
        }
        private void TREE_CERTI_ALL_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_ALL, e, TREE_CERTI_ALL_TC, LB_ALL_CERTI_SEL_NUM);
        }
        private void TREE_CERTI_US_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_US, e, TREE_CERTI_US_TC, LB_US_CERTI_SEL_NUM);
        }
        private void TREE_CERTI_AS_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_AS, e, TREE_CERTI_AS_TC, LB_AS_CERTI_SEL_NUM);
        }
        private void TREE_CERTI_KR_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_KR, e, TREE_CERTI_KR_TC, LB_KR_CERTI_SEL_NUM);
        }
        private void TREE_CERTI_SKT_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_SK_TEL, e, TREE_CERTI_SK_TC, LB_SK_CERTI_SEL_NUM);
        }
        private void TREE_CERTI_IN_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_INDIA, e, TREE_CERTI_IN_TC, LB_IN_CERTI_SEL_NUM);
        }
        #endregion
        #region - FUOTA_CERTI - //////////////////////////////////////////////////////////
        /// <summary>
        /// The FUOTA tree uses TREE_CERTI_FT_TC and the same shared key-down, key-up and check
        /// handlers as the region trees.
        /// </summary>
        private void TREE_CERTI_FUOTA_TC_KeyDown(object sender, KeyEventArgs e)
        {
            cert_key_down_act(e, TREE_CERTI_FT_TC, BT_CERTI_FUOTA_ALL_EXT);
        }
        private void TREE_CERTI_FUOTA_TC_KeyUp(object sender, KeyEventArgs e)
        {
            if (Module1.gAtest_flag != 0) return;

            // FUOTA key-up and click events are handled as CERTI_FUOTA_V6, not CERTI_FUOTA.
            if (e.KeyCode != Keys.Subtract)
                cert_sel_item_act(_Certi_t.CERTI_FUOTA_V6, TREE_CERTI_FT_TC.SelectedNode);
        }
        private void TREE_CERTI_FUOTA_TC_AfterCheck(object sender, TreeViewEventArgs e)
        {
            cert_chk_item_act(_Certi_t.CERTI_FUOTA_V6, e, TREE_CERTI_FT_TC, LB_FUOTA_CERTI_SEL_NUM);
        }
        private void TREE_CERTI_FUOTA_TC_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)        
        {
            // Unlike the region handlers, the FUOTA click updates no selected-test counter after
            // the selection action.
            if (Module1.gAtest_flag != 0) return;
            cert_sel_item_act(_Certi_t.CERTI_FUOTA_V6, e.Node);
        }
        #endregion
    }
}
