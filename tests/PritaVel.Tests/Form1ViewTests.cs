/* Tests of the view built by Form1.InitializeComponent: the main window opens with its menu and its
   four main tabs, and its buttons and menu items reach their handlers. */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PritaVel.Tests
{
    public class Form1ViewTests
    {
        [Fact]
        public void Main_window_opens_with_the_menu_and_the_four_main_tabs_showing_the_certification_tab()
        {
            Ui.OnForm(form =>
            {
                MenuStrip menu = Ui.Field<MenuStrip>(form, "menuStrip1");
                Assert.Equal(new[] { "Project", "Setup", "Utility", "Help" },
                    menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());

                TabControl main = Ui.Field<TabControl>(form, "TAB_MAIN_MENU");
                Assert.Equal(new[] { "TAB_LORA_CERTI", "TAB_PERF", "TAB_LINK_LOG", "TAB_UTIL" },
                    main.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray());
                Assert.Same(Ui.Field<TabPage>(form, "TAB_LORA_CERTI"), main.SelectedTab);
                // The start-up code shows every page; only the selected one stays on screen.
                Assert.Equal(new[] { "TAB_LORA_CERTI" },
                    main.TabPages.Cast<TabPage>().Where(p => p.Visible).Select(p => p.Name).ToArray());
            }, show: true);
        }

        [Fact]
        public void Main_menu_button_and_menu_item_reach_their_handlers()
        {
            Ui.OnForm(form =>
            {
                Ui.Field<Button>(form, "BT_SEL_PERF_TAB").PerformClick();
                Assert.Same(Ui.Field<TabPage>(form, "TAB_PERF"), Ui.Field<TabControl>(form, "TAB_MAIN_MENU").SelectedTab);
                Assert.True(Ui.Field<TabPage>(form, "TAB_PERF").Visible);
                Assert.False(Ui.Field<TabPage>(form, "TAB_LORA_CERTI").Visible);

                Panel capture = Ui.Field<Panel>(form, "PN_UTIL_SCR_CAPT");
                Assert.False(capture.Visible);
                Ui.Field<ToolStripMenuItem>(form, "screenCaptureToolStripMenuItem").PerformClick();
                Assert.True(capture.Visible);
            }, show: true);
        }
    }
}
