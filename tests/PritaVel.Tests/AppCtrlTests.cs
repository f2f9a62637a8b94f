/* Tests of the application state object (appCtrl, the form's rwc). */
using System;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PritaVel.Tests
{
    public class AppCtrlTests
    {
        [Fact]
        public void Dlg_helper_called_from_a_worker_sets_the_control_on_its_own_thread()
        {
            Ui.Sta(() =>
            {
                using (Form form = new Form())
                {
                    CheckBox ck = new CheckBox();
                    form.Controls.Add(ck);
                    form.Show();
                    int setOnThread = -1;
                    ck.CheckedChanged += (s, e) => setOnThread = Thread.CurrentThread.ManagedThreadId;

                    // A test run works the controls from a worker thread, as here.
                    appCtrl rwc = new appCtrl();
                    Thread worker = new Thread(() => rwc.Dlg_SetCk(ck, true));
                    worker.Start();
                    while (worker.IsAlive) Application.DoEvents();

                    Assert.True(ck.Checked);
                    Assert.Equal(Thread.CurrentThread.ManagedThreadId, setOnThread);

                    // A hidden control has no handle yet; shown from a worker, its handle is
                    // still made on the form's thread, so a later worker call can reach it.
                    ProgressBar bar = new ProgressBar { Visible = false };
                    form.Controls.Add(bar);
                    Assert.False(bar.IsHandleCreated);
                    worker = new Thread(() => rwc.Dlg_Visible(bar, true));
                    worker.Start();
                    while (worker.IsAlive) Application.DoEvents();
                    Assert.True(bar.Visible);
                    Assert.False(bar.InvokeRequired);
                }
            });
        }
    }
}
