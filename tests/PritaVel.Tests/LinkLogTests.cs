/* Link log (main button LINK LOG) with the tester stand-in connected: the link log's START
   stops at the band option lock (the stand-in answers every option OFF), a MAC script step made
   from the command editor runs on RUN and reaches the tester (DEACTIVATE_TM as DEACTIVATE_TM),
   the single SEND waits for the link log; the spy view shows the lines. */
using System;
using System.IO;
using System.Windows.Forms;
using Stubs.Tester;
using Xunit;

namespace PritaVel.Tests
{
    public class LinkLogTests
    {
        [Fact]
        public void Mac_script_step_reaches_the_tester_while_the_link_log_and_single_send_stop_at_the_band_lock()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pv_linklog_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string[] prj = { PrjData.PrjName, PrjData.PrjPath, PrjData.DutName, PrjData.DutPath, PrjData.DutIniName };
            using (new TesterStandIn(5001, TesterConnectionTests.Tester))
            {
                Ui.OnForm(form =>
                {
                    TesterConnectionTests.ConnectOverLan(form);
                    appCtrl rwc = Ui.Field<appCtrl>(form, "rwc");
                    dorribexRmt rmt = Ui.Field<dorribexRmt>(form, "rmt");
                    Assert.Equal(0, Ui.Call(form, "create_new_project", new SaveFileDialog { FileName = Path.Combine(dir, "P12.prj") }));
                    ProjectTests.Click(form, Ui.Field<ToolStripMenuItem>(form, "newDUTToolStripMenuItem1"));
                    Ui.Field<TextBox>(form, "TB_NEW_DUT_NAME").Text = "D12";
                    ProjectTests.Click(form, null, Ui.Field<Button>(form, "BT_CREAT_DUT"));
                    Assert.Equal("EU_868", Ui.Field<Label>(form, "LB_CFG_REGION").Text);

                    Ui.Field<Button>(form, "BT_SEL_LINK_LOG_TAB").PerformClick();
                    // The page opens with the script panel below the MAC command editor; one press
                    // on the "+" button moves it up over the editor, a second brings the editor back.
                    Panel script = Ui.Field<Panel>(form, "PN_MAC_SCRIPT");
                    GroupBox editor = Ui.Field<GroupBox>(form, "GR_MAC_CMD_EDIT");
                    Button enlarge = Ui.Field<Button>(form, "BT_SCRIPT_EDIT_ENLARGE");
                    Assert.True(script.Top >= editor.Bottom, "script panel at " + script.Top + " covers the editor ending at " + editor.Bottom);
                    enlarge.PerformClick();
                    Assert.Equal(editor.Top, script.Top);
                    enlarge.PerformClick();
                    Assert.True(script.Top >= editor.Bottom);
                    Button link = Ui.Field<Button>(form, "BT_RUN_LINK");
                    Assert.Equal(1, TesterConnectionTests.DialogsClosed(form, () => link.PerformClick()));
                    Assert.False(rwc.Lora_lic_val[rwc.LIC_BAND_900]);
                    Assert.Equal("START", link.Text);

                    // A script step with LINK_ADR_REQ in slot 1 and DEACTIVATE_TM in slot 2, run:
                    // the link log start inside RUN meets the same lock, the step goes on, and the
                    // tester gets DEACTIVATE_TM, not ACTIVATE_TM, in slot 2.
                    Ui.Field<CheckBox>(form, "CK_MAC_CMD_1_SET").Checked = true;
                    ComboBox cmd = Ui.Field<ComboBox>(form, "CB_UTIL_EDT_MAC_CMD_1");
                    cmd.SelectedItem = "LINK_ADR_REQ";
                    Ui.Field<CheckBox>(form, "CK_MAC_CMD_2_SET").Checked = true;
                    Ui.Field<ComboBox>(form, "CB_UTIL_EDT_MAC_CMD_2").SelectedItem = "DEACTIVATE_TM";
                    Ui.Field<Button>(form, "BT_ADD_MAC_CMD").PerformClick();
                    Button run = Ui.Field<Button>(form, "BT_RUN_MAC_SCRIPT");
                    Assert.Equal(1, TesterConnectionTests.DialogsClosed(form, () => run.PerformClick()));
                    for (int i = 0; i < 200 && run.Text != "RUN"; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                    Assert.Equal("RUN", run.Text);
                    Assert.Equal("LINK_ADR", rmt.query_remote_cmd("READ:LINK:INSTANT_MAC_CMD? 1"));
                    Assert.Equal("DEACTIVATE_TM", rmt.query_remote_cmd("READ:LINK:INSTANT_MAC_CMD? 2"));
                    Assert.Equal("CONFIRMED", rmt.query_remote_cmd("READ:LINK:MAC_TYPE?"));
                    Assert.Equal("PAYLOAD", rmt.query_remote_cmd("READ:LINK:MAC_FIELD?"));
                    RichTextBox spy = Ui.Field<RichTextBox>(form, "RTB_SPY");
                    Assert.Contains("CONF:LINK:INSTANT_MAC_CMD 1 LINK_ADR\nACK", spy.Text);

                    // Single SEND waits for the link log, which the lock keeps at START.
                    int seen = spy.Text.Length;
                    Ui.Field<Button>(form, "BT_MAC_SEND").PerformClick();
                    Assert.Equal(seen, spy.Text.Length);
                }, show: true);
            }
            PrjData.PrjName = prj[0]; PrjData.PrjPath = prj[1]; PrjData.DutName = prj[2]; PrjData.DutPath = prj[3]; PrjData.DutIniName = prj[4];
            Directory.Delete(dir, true);
        }
    }
}
