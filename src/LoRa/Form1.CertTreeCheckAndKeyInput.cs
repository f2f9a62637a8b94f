/*
 * Reacts to main-form events. Once a project and DUT are chosen, it starts the thread that shows
 * test results. It records which certification test items are checked in each regional tree into
 * Module1 flags, then refreshes the selection counters. It also handles keys in the LoRaWAN key,
 * EUI and address text boxes. All of this state lives in static Module1 fields, so a tree check
 * change runs from the tree's handler to the flags and then to the counts and labels.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics.Eventing.Reader;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Runtime.ConstrainedExecution;

namespace LoRa
{
    public partial class Form1 : Form
    {
        private void disp_thread(int num)
        {
            // The zoom control is reset to this value after the thread starts. Setting a
            // NumericUpDown Value outside its Minimum–Maximum range throws
            // ArgumentOutOfRangeException, so the control's range must include 1.
            int idx = 1;

            // If the project path is ".\" or "NONE", the DUT is "NONE", or no DUT is selected in
            // the list, nothing happens at all: no thread starts and the zoom is left as it is.
            if ((PrjData.PrjName.Equals(@".\")) ||
                (PrjData.PrjName.Equals(@"NONE")) ||
                (PrjData.DutName.Equals("NONE")) ||
                (this.CB_DUT_LIST.Text.Length == 0))
            {

            }
            else
            {
                // Each of these three Module1 flags, when set to 1, stops the result display
                // thread from starting. That way it does not run while DUT data is being opened, a
                // DUT is being created or the DUT list is being refreshed.
                if(Module1.gOpeningDutDataflag==1)
                    return;

                if (Module1.gCreating_Dut_flag == 1)
                    return;

                if (Module1.gUpdating_dut_list_flag == 1)
                    return;

                // A new thread is created on every call that passes the checks, and the field
                // keeps only the latest one.
                disp_rslt_thr = new System.Threading.Thread(disp_test_result);
                disp_rslt_thr.Start();

                this.NUM_TEXT_ZOOM.Value = idx;

                // This reads back the value just set, so with idx = 1 set_text_zoom receives 1.0f.
                decimal zval= this.NUM_TEXT_ZOOM.Value;
                set_text_zoom((float)zval);
            }
        }

        private void Check_FuotaCerti_Test_Item(string item, bool @checked)
        {
            // Matching uses Contains on the node name, and the first match in this order wins. For
            // example, "CERTI_FUOTA_02_03" sets only CERTI_FUOTA_02_03_CK. A name that matches
            // none of the nine leaves every flag unchanged.
            if (item.Contains("CERTI_FUOTA_01_01")) { Module1.CERTI_FUOTA_01_01_CK = @checked; }
            else if (item.Contains("CERTI_FUOTA_01_02")) { Module1.CERTI_FUOTA_01_02_CK = @checked; }
            else if (item.Contains("CERTI_FUOTA_02_01")) { Module1.CERTI_FUOTA_02_01_CK = @checked; }
            else if (item.Contains("CERTI_FUOTA_02_02")) { Module1.CERTI_FUOTA_02_02_CK = @checked; }
            else if (item.Contains("CERTI_FUOTA_02_03")) { Module1.CERTI_FUOTA_02_03_CK = @checked; }
            else if (item.Contains("CERTI_FUOTA_03_01")) { Module1.CERTI_FUOTA_03_01_CK = @checked; }
            else if (item.Contains("CERTI_FUOTA_03_02")) { Module1.CERTI_FUOTA_03_02_CK = @checked; }
            else if (item.Contains("CERTI_FUOTA_04_01")) { Module1.CERTI_FUOTA_04_01_CK = @checked; }
            else if (item.Contains("CERTI_FUOTA_05_01")) { Module1.CERTI_FUOTA_05_01_CK = @checked; }
        }

        private bool get_demo_check(TreeNode Node)
        {
            // When gDemoUnit is 0, the node's real check state is returned. Otherwise only nodes
            // whose name contains 01_TITLE, 02_TITLE or 03_TITLE report their check state, and
            // every other node reads as unchecked. For example, with gDemoUnit = 1 a checked node
            // named "X_04_01" gives false.
            bool flag = false;

            if (Module1.gDemoUnit == 0)
            {
                flag = Node.Checked;
            }
            else if(Node.Name.Contains("01_TITLE") || Node.Name.Contains("02_TITLE") || Node.Name.Contains("03_TITLE") )
            {
                flag = Node.Checked;
            }
            else
            {
                flag = false;
            }

            return flag;
        }

        private void TREE_TC_CheckChanged(System.Windows.Forms.TreeView myTree, TreeNode myNode)
        {
            // A node that has children passes its new state to CheckAllChildNodes first. Only
            // after that is the node itself recorded by the tree-specific handler below.
            if (myNode.Nodes.Count > 0)
            {
                CheckAllChildNodes(myNode, myNode.Checked);    
            }
            
            // The tree is compared by reference, so only the handler for the tree that raised the
            // change runs. A tree that matches none of the seven records nothing.
            if (myTree == this.TREE_CERTI_EU_TC)
            {
                Check_EuCerti_Test_Item(myNode.Name, myNode.Checked);
            }
            if (myTree == this.TREE_CERTI_US_TC)
            {
                Check_UsCerti_Test_Item(myNode.Name, myNode.Checked);
            }
            if (myTree == this.TREE_CERTI_AS_TC)
            {
                Check_AsCerti_Test_Item(myNode.Name, myNode.Checked);
            }
            if (myTree == this.TREE_CERTI_KR_TC)
            {
                Check_KrCerti_Test_Item(myNode.Name, myNode.Checked);
            }
            if (myTree == this.TREE_CERTI_IN_TC)
            {
                Check_InCerti_Test_Item(myNode.Name, myNode.Checked);
            }
            if (myTree == this.TREE_CERTI_ALL_TC)
            {
                Check_AllCerti_Test_Item(myNode.Name, myNode.Checked);
            }
            if(myTree == this.TREE_CERTI_FT_TC)
            {
                Check_FuotaCerti_Test_Item(myNode.Name, myNode.Checked);
            }

            try
            {
                // When gAtest_flag is 1, only the counter and label for the changed tree are
                // recalculated. The label shows the running count over the selected count, for
                // example "Testing:3/12". Any other value hands the update to
                // Update_cert_selected_nums.
                if (Module1.gAtest_flag == 1)
                {

                    if (myTree == this.TREE_CERTI_EU_TC)
                    {
                        Module1.gEuCertiSelCnt = countup_eu_sel_num_certi_test();
                        LB_EU_CERTI_SEL_NUM.Text = "Testing:" + Module1.gEuCertiTestingCnt.ToString() + "/" + Module1.gEuCertiSelCnt.ToString();
                    }
                    if (myTree == this.TREE_CERTI_US_TC)
                    {
                        Module1.gUsCertiSelCnt = countup_us_sel_num_certi_test();
                        LB_US_CERTI_SEL_NUM.Text = "Testing:" + Module1.gUsCertiTestingCnt.ToString() + "/" + Module1.gUsCertiSelCnt.ToString();
                    }
                    if (myTree == this.TREE_CERTI_AS_TC)
                    {
                        Module1.gAsCertiSelCnt = countup_as_sel_num_certi_test();
                        LB_AS_CERTI_SEL_NUM.Text = "Testing:" + Module1.gAsCertiTestingCnt.ToString() + "/" + Module1.gAsCertiSelCnt.ToString();
                    }
                    if (myTree == this.TREE_CERTI_KR_TC)
                    {
                        Module1.gKrCertiSelCnt = countup_kr_sel_num_certi_test();
                        LB_KR_CERTI_SEL_NUM.Text = "Testing:" + Module1.gKrCertiTestingCnt.ToString() + "/" + Module1.gKrCertiSelCnt.ToString();
                    }
                    if (myTree == this.TREE_CERTI_IN_TC)
                    {
                        Module1.gInCertiSelCnt = countup_in_sel_num_certi_test();
                        LB_IN_CERTI_SEL_NUM.Text = "Testing:" + Module1.gInCertiTestingCnt.ToString() + "/" + Module1.gInCertiSelCnt.ToString();
                    }
                    if(myTree == this.TREE_CERTI_ALL_TC)
                    {
                        Module1.gAllCertiSelCnt = countup_all_sel_num_certi_test();
                        LB_ALL_CERTI_SEL_NUM.Text = "Testing:" + Module1.gAllCertiTestingCnt.ToString() + "/" + Module1.gAllCertiSelCnt.ToString();
                    }
                    if(myTree == this.TREE_CERTI_FT_TC)
                    {
                        Module1.gFuotaCertiSelCnt = countup_fuota_sel_num_certi_test();
                        LB_FUOTA_CERTI_SEL_NUM.Text = "Testing:" + Module1.gFuotaCertiTestingCnt.ToString() + "/" + Module1.gFuotaCertiSelCnt.ToString();

                    }
                }
                else
                {    
                    Update_cert_selected_nums();
                }
            }
            catch (System.Exception)
            {
                // An exception while counting or updating a label is shown as "check err" and then
                // swallowed. The flag updates made above the try block stay in place.
                System.Windows.Forms.MessageBox.Show("check err");

            }
        }

        private void TB_KEY_VALUE_FNWKS_KeyDown(object sender, KeyEventArgs e)
        {
            // The same pattern is used for each key box below: only Enter hands the box to
            // Module1.add_zero_in_TB, and every other key passes through unchanged.
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_FNWKS);
            }
        }

        private void TB_KEY_VALUE_SNWKS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_SNWKS);
            }
        }

        private void TB_KEY_VALUE_NWKSE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_NWKSE);
            }
        }

        private void TB_KEY_VALUE_APP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_APP);

            }
            // This copy runs on every key, not only Enter. KeyDown fires before the key's
            // character reaches the text, so the copy is posted to run after the text has changed;
            // after Enter it includes the padding.
            if (CK_SAME_AS_APPKEY.Checked)
            {
                this.BeginInvoke((MethodInvoker)delegate { TB_GEN_APP_KEY.Text = this.TB_KEY_VALUE_APP.Text; });
            }
        }

        private void TB_KEY_VALUE_DEV_EUI_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_DEV_EUI);
            }
        }

        private void TB_KEY_VALUE_APP_EUI_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_APP_EUI);
            }
        }

        private void TB_KEY_VALUE_NWK_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_NWK);
            }
        }

        private void TB_KEY_VALUE_JOIN_EUI_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_JOIN_EUI);
            }
        }

        private void TB_KEY_VALUE_APPS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_APPS);
            }
        }

        private void TB_KEY_VALUE_NWKS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_NWKS);
            }
        }

        private void TB_KEY_VALUE_DEV_ADDR_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_KEY_VALUE_DEV_ADDR);
            }
        }

        private void TB_FUOTA_MKEY_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Module1.add_zero_in_TB(this.TB_FUOTA_MKEY);
            }

        }

        private void TB_FUOTA_MKEY_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyPress fires before the character is inserted, so check_only_hex gets the event
            // arguments while it can still act on the typed character.
            Module1.check_only_hex(e);

        }

        private void TB_FUOTA_MKEY_KeyUp(object sender, KeyEventArgs e)
        {

            // In WinForms, KeyUp fires after KeyDown and KeyPress. By then the text holds the new
            // character or the Enter padding, and LB_KEY_SIZE_FT_MKEY is updated from that text.
            Module1.disp_pos_ato_TEXT(this.TB_FUOTA_MKEY, this.LB_KEY_SIZE_FT_MKEY);
        }
    }
}
