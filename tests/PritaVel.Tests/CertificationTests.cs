/* Certification per region: the DUT chosen in the DUT list brings its region's item tree
   (version, region, operator and class pick it) onto the certification tab, and a run with items
   checked stops at the licence lock: the tester stand-in reports every option OFF, so the run
   button stays disabled and its handler shows the missing option. */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class CertificationTests
    {
        // A project with three DUTs, as the program stores them: KR_920 (region 5) on LoRaWAN
        // 1.0.2, US_915 (region 2) on 1.0.4 class B and EU_868 (region 0) on 1.0.4 class A.
        private static string Project()
        {
            string root = Path.Combine(Path.GetTempPath(), "pv_cert_" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "P9"));
            File.WriteAllText(Path.Combine(root, "P9.prj"), "[PRJ_INFO]\nLAST_DUT_NAME=KR\nNUM_DUT=3\n[DUT_NAME]\nDUT_NAME_0=KR\nDUT_NAME_1=US\nDUT_NAME_2=EU\n");
            File.WriteAllText(Path.Combine(root, "P9", "KR.ini"), "[PERF_SENS_TEST_COND]\nREGION=5\nWAN_VER=1.0.2\n");
            File.WriteAllText(Path.Combine(root, "P9", "US.ini"), "[PERF_SENS_TEST_COND]\nREGION=2\nWAN_VER=1.0.4\nCLASS=1\n");
            File.WriteAllText(Path.Combine(root, "P9", "EU.ini"), "[PERF_SENS_TEST_COND]\nREGION=0\nWAN_VER=1.0.4\n");
            return root;
        }

        // Opens the project with Open Project, then picks the DUT at index in the DUT list.
        private static void OpenDut(Form1 form, string root, int index)
        {
            OpenFileDialog open = Ui.Field<OpenFileDialog>(form, "openPrj");
            open.FileName = Path.Combine(root, "P9.prj");
            TesterConnectionTests.DialogsClosed(form, () => Ui.Call(form, "save_prvprj_open_newprj", open));
            TesterConnectionTests.DialogsClosed(form, () => Ui.Field<ComboBox>(form, "CB_DUT_LIST").SelectedIndex = index);
        }

        // A mouse tick on the first group of a tree.
        private static void TickFirstGroup(Form1 form, TreeView tree)
        {
            TreeNode group = tree.Nodes[0].Nodes[0];
            group.Checked = true;
            Ui.Call(form, "TREE_CERTI_TC_AfterCheck", tree, new TreeViewEventArgs(group, TreeViewAction.ByMouse));
        }

        [Fact]
        public void Dut_region_shows_its_item_tree_and_a_run_stops_at_the_licence_lock()
        {
            string root = Project();
            try
            {
                using (new TesterStandIn(5001, TesterConnectionTests.Tester))
                {
                    Ui.OnForm(form =>
                    {
                        TesterConnectionTests.ConnectOverLan(form);
                        OpenDut(form, root, 1);
                        TabControl tabs = Ui.Field<TabControl>(form, "TAB_CERTI_SUB");
                        Assert.Same(Ui.Field<TabPage>(form, "TAB_CERTI_CLS_B"), tabs.SelectedTab);
                        Assert.Equal("Class B", Ui.Field<TreeView>(form, "TREE_CERTI_CLS_B_TC").Nodes[0].Text);

                        TesterConnectionTests.DialogsClosed(form, () => Ui.Field<ComboBox>(form, "CB_DUT_LIST").SelectedIndex = 0);
                        Assert.Same(Ui.Field<TabPage>(form, "TAB_CERTI_KR"), tabs.SelectedTab);
                        Assert.Equal("KR_920", Ui.Field<Label>(form, "LB_CERT_REGION_TITLE").Text);
                        TreeView tree = Ui.Field<TreeView>(form, "TREE_CERTI_KR_TC");
                        Assert.Equal("KR certification", tree.Nodes[0].Text);

                        TickFirstGroup(form, tree);
                        Assert.Equal("Selected:1", Ui.Field<Label>(form, "LB_KR_CERTI_SEL_NUM").Text);

                        Button run = Ui.Field<Button>(form, "BT_RUN_KR_CERTI_TEST");
                        Assert.False(run.Enabled);
                        Assert.Equal(new[] { "No BAND Option license(900 MHz)" },
                            HelpTests.Messages(form, () => Ui.Call(form, "BT_RUN_CERTI_TEST_Click", run, EventArgs.Empty)));
                        Assert.Equal("START TEST", run.Text);
                        Assert.Equal(0, Ui.Field<appCtrl>(form, "rwc").gAtest_flag);
                    }, show: true);
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void Each_class_a_test_case_button_shows_the_tree_it_selects_and_keeps_the_run_button()
        {
            string root = Project();
            try
            {
                Ui.OnForm(form =>
                {
                    OpenDut(form, root, 2);
                    Assert.Same(Ui.Field<TabPage>(form, "TAB_CERTI_ALL"), Ui.Field<TabControl>(form, "TAB_CERTI_SUB").SelectedTab);
                    foreach (string set in new[] { "5", "6" })
                    {
                        Ui.Field<Button>(form, "BT_CERT_104_" + set).PerformClick();
                        Panel shown = Ui.Field<Panel>(form, "PN_CERT_104_" + set);
                        TickFirstGroup(form, shown.Controls.OfType<TreeView>().Single());
                        Assert.Contains(shown.Controls.OfType<Panel>().Single().Controls.OfType<Label>(), l => l.Text == "Selected:1");
                        // The run button they share is not covered by the set in front.
                        Button run = Ui.Field<Button>(form, "BT_RUN_ALL_CERTI_TEST");
                        TabPage page = Ui.Field<TabPage>(form, "TAB_CERTI_ALL");
                        Assert.True(page.GetChildAtPoint(page.PointToClient(run.PointToScreen(new Point(run.Width / 2, run.Height / 2)))).Contains(run));
                    }
                }, show: true);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
