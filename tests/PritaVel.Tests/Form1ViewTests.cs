/* Tests of the view built by Form1.InitializeComponent: the main window opens with its menu and its
   four main tabs (job 1), and its buttons and menu items reach their handlers. */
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
        // Runs body on an STA thread with the main window built and shown, as the program starts it.
        private static void OnShownForm(Action<Form1> body)
        {
            Exception error = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    using (Form1 form = new Form1())
                    {
                        form.Show();
                        Application.DoEvents();
                        body(form);
                        form.Hide();
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            if (error != null) throw new Exception("UI thread failed", error);
        }

        private static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void Main_window_opens_with_the_menu_and_the_four_main_tabs_showing_the_certification_tab()
        {
            OnShownForm(form =>
            {
                MenuStrip menu = Field<MenuStrip>(form, "menuStrip1");
                Assert.Equal(new[] { "Project", "Setup", "Utility", "Help" },
                    menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());

                TabControl main = Field<TabControl>(form, "TAB_MAIN_MENU");
                Assert.Equal(new[] { "TAB_LORA_CERTI", "TAB_PERF", "TAB_LINK_LOG", "TAB_UTIL" },
                    main.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray());
                Assert.Same(Field<TabPage>(form, "TAB_LORA_CERTI"), main.SelectedTab);
                // The start-up code shows every page; only the selected one stays on screen.
                Assert.Equal(new[] { "TAB_LORA_CERTI" },
                    main.TabPages.Cast<TabPage>().Where(p => p.Visible).Select(p => p.Name).ToArray());
            });
        }

        [Fact]
        public void Main_menu_button_and_menu_item_reach_their_handlers()
        {
            OnShownForm(form =>
            {
                Field<Button>(form, "BT_SEL_PERF_TAB").PerformClick();
                Assert.Same(Field<TabPage>(form, "TAB_PERF"), Field<TabControl>(form, "TAB_MAIN_MENU").SelectedTab);
                Assert.True(Field<TabPage>(form, "TAB_PERF").Visible);
                Assert.False(Field<TabPage>(form, "TAB_LORA_CERTI").Visible);

                Panel capture = Field<Panel>(form, "PN_UTIL_SCR_CAPT");
                Assert.False(capture.Visible);
                Field<ToolStripMenuItem>(form, "screenCaptureToolStripMenuItem").PerformClick();
                Assert.True(capture.Visible);
            });
        }
    }
}
