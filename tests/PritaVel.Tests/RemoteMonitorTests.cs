/*
 * The remote monitor window, through the main window: with the tester stand-in connected
 * as Setup connects it (Form1's socket to TB_IPADR:5001 and its connected state), Start Remote
 * View on the Screen Capture panel, with the new-window option set, opens Form_rmon, which shows the tester screen that the
 * remote-view timer reads into SharedData; Stop Remote View closes it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class RemoteMonitorTests
    {
        private static void Pump(int ms)
        {
            Stopwatch wait = Stopwatch.StartNew();
            while (wait.ElapsedMilliseconds < ms) Application.DoEvents();
        }

        [Fact]
        public void Remote_view_opens_the_monitor_window_with_the_tester_screen_and_stop_closes_it()
        {
            using (TesterStandIn tester = new TesterStandIn(5001, "127.0.0.1"))
            {
                Ui.OnForm(form =>
                {
                    SharedData.PB_SCREEN.Image = null;
                    Ui.Field<TextBox>(form, "TB_IPADR").Text = "127.0.0.1";
                    Assert.True((bool)Ui.Call(form, "system_open_dotnet_winsock"));
                    Ui.Call(form, "system_setup_dorribex5020_stat_con");

                    Ui.Field<CheckBox>(form, "CK_REMOTE_NEW_WIN").Checked = true;
                    Ui.Field<ToolStripMenuItem>(form, "screenCaptureToolStripMenuItem").PerformClick();
                    Button view = Ui.Field<Button>(form, "BT_REMOTE_VIEW");
                    view.PerformClick();
                    Form_rmon monitor = Application.OpenForms.OfType<Form_rmon>().Single();
                    Pump(2500);
                    PictureBox screen = (PictureBox)monitor.Controls.Find("PB_SHOW_RMON", true)[0];
                    Assert.Equal(new Size(800, 480), screen.Image.Size);

                    view.PerformClick();
                    Assert.Equal("Start Remote View", view.Text);
                    Pump(1300);
                    Assert.Empty(Application.OpenForms.OfType<Form_rmon>());
                }, show: true);
            }
        }
    }
}
