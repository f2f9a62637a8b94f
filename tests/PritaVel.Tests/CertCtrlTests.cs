/* Tests of certCtrl, the certification state, on a KR item tree shaped as the view builds it. */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PritaVel.Tests
{
    public class CertCtrlTests
    {
        private const int CERTI_ENUM_KR = 3;

        // Items per title of the KR tree (titles CERTI_KR_01 to CERTI_KR_17).
        private static readonly int[] KrItems = { 1, 1, 2, 2, 2, 4, 2, 1, 1, 5, 2, 5, 1, 6, 5, 1, 13 };

        // Root, titles named CERTI_KR_tt_TITLE, items named CERTI_KR_tt_ss.
        private static TreeView KrTree()
        {
            // Builds 17 titles under one root, so Nodes[0].Nodes[t] is title t+1; for example,
            // index 4 is CERTI_KR_05 with 2 items, and index 16 is CERTI_KR_17 with 13.
            TreeView tree = new TreeView { CheckBoxes = true };
            TreeNode root = tree.Nodes.Add("CERTI_KR", "KR CERTIFICATION");
            for (int t = 0; t < KrItems.Length; t++)
            {
                // The "00" format pads the number: t = 4 gives CERTI_KR_05, and its items become
                // CERTI_KR_05_01 and CERTI_KR_05_02.
                string code = "CERTI_KR_" + (t + 1).ToString("00");
                TreeNode title = root.Nodes.Add(code + "_TITLE", (t + 1) + ". Title " + (t + 1));
                for (int s = 0; s < KrItems[t]; s++)
                    title.Nodes.Add(code + "_" + (s + 1).ToString("00"), (t + 1) + "." + (s + 1) + " Item");
            }
            return tree;
        }

        private static certCtrl KrCert(TreeView tree, Label label)
        {
            return new certCtrl(CERTI_ENUM_KR, "KR", tree, label, "1.0.2", new Button(), new Button(), new RichTextBox());
        }

        private static void Check(certCtrl cert, TreeNode node, bool adr)
        {
            // The handler is called directly rather than raised by the TreeView, so the tick has
            // to be set on the node first.
            node.Checked = true;
            cert.cert_chk_item_act(new TreeViewEventArgs(node, TreeViewAction.ByMouse), cert.Tree, "1.0.2", "KR_920", "OTAA", adr, true, false);
        }

        [Fact]
        public void Checked_title_selects_its_items_and_results_colour_the_tree()
        {
            Ui.Sta(() =>
            {
                Label label = new Label();
                certCtrl cert = KrCert(KrTree(), label);
                // Nodes[0] is the root, so this is the fifth title, whose two items are the only
                // ones the tick should select.
                TreeNode title = cert.Tree.Nodes[0].Nodes[4];

                Check(cert, title, true);

                int pass = cert.KR_CERTI_05_01, fail = cert.KR_CERTI_05_02, testing = cert.KR_CERTI_14_01;
                Assert.True(cert.ck_testing_items[pass] && cert.ck_testing_items[fail]);
                // Ticking the title selects both of its items, which gives a count of 2 and the
                // label text.
                Assert.Equal(2, cert.SelCnt);
                Assert.Equal("Selected:2", label.Text);

                // Item 14.1 is set as under test while 5.1 gets result 1 and 5.2 gets -1; the
                // colours asserted below come from these values.
                cert.set_tested_item_certi_testing(testing);
                cert.TestResult[pass] = 1;
                cert.TestResult[fail] = -1;
                cert.set_certi_tested_tree_color("1.0.2", "KR_920", "OTAA", true, true, false);

                Assert.Equal(Color.Blue, title.Nodes[0].ForeColor);
                Assert.Equal(Color.Red, title.Nodes[1].ForeColor);
                TreeNode underTest = cert.Tree.Nodes[0].Nodes[13].Nodes[0];
                Assert.Equal(Color.Green, underTest.ForeColor);
                Assert.EndsWith(" - Testing", underTest.Text);
                // An item with no result and not under test stays black.
                Assert.Equal(Color.Black, cert.Tree.Nodes[0].Nodes[0].Nodes[0].ForeColor);
            });
        }

        [Fact]
        public void Adr_items_stay_unchecked_and_gray_while_adr_is_off()
        {
            Ui.Sta(() =>
            {
                certCtrl cert = KrCert(KrTree(), new Label());
                // Index 16 is the last title, CERTI_KR_17, whose items the test expects to stay
                // unselectable with adr false.
                TreeNode adrTitle = cert.Tree.Nodes[0].Nodes[16];

                Check(cert, adrTitle, false);

                Assert.False(adrTitle.Nodes[0].Checked);
                Assert.Equal(Color.Gray, adrTitle.Nodes[0].ForeColor);
                // None of its items are selected, so the count stays at zero.
                Assert.Equal(0, cert.SelCnt);
            });
        }
    }
}
