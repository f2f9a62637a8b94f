/*
 * Keeps the form's controls in step with the selected region, device type and test mode. It shows
 * or hides the per-data-rate receive-test checkboxes, labels, parameter panels and graph
 * checkboxes, sets the range and value of the beacon and ping frequency inputs, fills the
 * data-rate combo boxes, limits the LinkADR channel-mask inputs, resets channel-group masks and
 * rebuilds the operator list. Almost every decision is a substring test on the Text of
 * LB_CFG_REGION, LB_CFG_DUT_TYPE or GRB_PERF_TEST_PARAM, so those labels act as shared state.
 * Several methods also write Module1 static fields, such as the ping-frequency change flag, the
 * channel masks and the channel-group setting flag, so those fields match the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Media;

using System.Net.NetworkInformation;

using Dir = System.IO.Directory;
using Path = System.IO.Path;

using Newtonsoft.Json;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Lays out the receive-test grid from two counts of offered data rates, using one shared
        /// title list for both the RX1 and RX2 columns. The entries are null-terminated byte
        /// strings. The list must hold a valid pointer for every index below the larger of num_rx1
        /// and num_rx2, up to 8. The method runs in three stages that depend on each other: it sets
        /// checkbox and label visibility, then copies that visibility into the parameter panels,
        /// then copies panel or RX2 visibility into the graph checkboxes.
        /// </summary>
        private unsafe void set_perf_rx1_rx2_test_vis(sbyte** title_chararr, int num_rx1, int num_rx2)
        {
            // flag is never reassigned, so every use of it below means true.
            bool flag = true;
            // Rows DR0 to DR4 start visible on every call. Among the RX1 blocks below, only DR5 to
            // DR7 have else branches that hide controls. A smaller num_rx1 therefore never hides
            // the RX1 checkboxes for DR0 to DR4.
            this.PN_TEST_PARMS_DR0.Visible = flag;
            this.CK_PERF_RX1_DR0.Visible = flag;
            this.PN_TEST_PARMS_DR1.Visible = flag;
            this.CK_PERF_RX1_DR1.Visible = flag;
            this.PN_TEST_PARMS_DR2.Visible = flag;
            this.CK_PERF_RX1_DR2.Visible = flag;
            this.PN_TEST_PARMS_DR3.Visible = flag;
            this.CK_PERF_RX1_DR3.Visible = flag;
            this.PN_TEST_PARMS_DR4.Visible = flag;
            this.CK_PERF_RX1_DR4.Visible = flag;
            // The row title is restored on every call because the IN branch further down can
            // rename this row to "DR7".
            this.LB_PERF_TEST_ITEM_TITLE_DR6.Text = "DR6";
            // Each block tests the count against its index. For example, with num_rx1 = 6 the
            // labels DR0 to DR5 get titles 0 to 5, and the RX1 controls for DR6 and DR7 fall into
            // their else branches.
            if (num_rx1 > 0)
            {
                this.CK_PERF_RX1_DR0.Visible = flag;
                this.LB_PERF_RX1_DR0.Visible = flag;
                this.LB_PERF_RX1_DR0.Text = new string(title_chararr[0]);
            }
            if (num_rx1 > 1)
            {
                this.CK_PERF_RX1_DR1.Visible = flag;
                this.LB_PERF_RX1_DR1.Visible = flag;
                this.LB_PERF_RX1_DR1.Text = new string(title_chararr[1]);
            }
            if (num_rx1 > 2)
            {
                this.CK_PERF_RX1_DR2.Visible = flag;
                this.LB_PERF_RX1_DR2.Visible = flag;
                this.LB_PERF_RX1_DR2.Text = new string(title_chararr[2]);
            }
            if (num_rx1 > 3)
            {
                this.CK_PERF_RX1_DR3.Visible = flag;
                this.LB_PERF_RX1_DR3.Visible = flag;
                this.LB_PERF_RX1_DR3.Text = new string(title_chararr[3]);
            }
            if (num_rx1 > 4)
            {
                this.CK_PERF_RX1_DR4.Visible = flag;
                this.LB_PERF_RX1_DR4.Visible = flag;
                this.LB_PERF_RX1_DR4.Text = new string(title_chararr[4]);
            }
            if (num_rx1 > 5)
            {
                this.CK_PERF_RX1_DR5.Visible = flag;
                this.LB_PERF_RX1_DR5.Visible = flag;
                this.LB_PERF_RX1_DR5.Text = new string(title_chararr[5]);
            }
            else
            {
                // The checkbox is unchecked as well as hidden, so a data rate the caller did not
                // offer does not stay selected out of sight.
                this.CK_PERF_RX1_DR5.Visible = false;
                this.CK_PERF_RX1_DR5.Checked = false;
                this.LB_PERF_RX1_DR5.Visible = false;
            }
            if (num_rx1 > 6)
            {
                this.CK_PERF_RX1_DR6.Visible = flag;
                this.LB_PERF_RX1_DR6.Visible = flag;
                this.LB_PERF_RX1_DR6.Text = new string(title_chararr[6]);
            }
            else
            {
                this.CK_PERF_RX1_DR6.Visible = false;
                this.CK_PERF_RX1_DR6.Checked = false;
                this.LB_PERF_RX1_DR6.Visible = false;
            }
            if (num_rx1 > 7)
            {
                this.CK_PERF_RX1_DR7.Visible = flag;
                this.LB_PERF_RX1_DR7.Visible = flag;
                this.LB_PERF_RX1_DR7.Text = new string(title_chararr[7]);
            }
            else
            {
                this.CK_PERF_RX1_DR7.Visible = false;
                this.CK_PERF_RX1_DR7.Checked = false;
                this.LB_PERF_RX1_DR7.Visible = false;
            }
            // The RX2 column is updated only when the device type text contains "END DEVICE". For
            // other device types the RX2 controls keep their previous state. Here every row from
            // DR0 up has an else branch, so a smaller num_rx2 can hide the low rows too.
            if (this.LB_CFG_DUT_TYPE.Text.Contains("END DEVICE"))
            {
                if (num_rx2 > 0)
                {
                    this.CK_PERF_RX2_DR0.Visible = flag;
                    this.LB_PERF_RX2_DR0.Visible = flag;
                    this.LB_PERF_RX2_DR0.Text = new string(title_chararr[0]);
                }
                else
                {
                    this.CK_PERF_RX2_DR0.Visible = false;
                    this.CK_PERF_RX2_DR0.Checked = false;
                    this.LB_PERF_RX2_DR0.Visible = false;
                }
                if (num_rx2 > 1)
                {
                    this.CK_PERF_RX2_DR1.Visible = flag;
                    this.LB_PERF_RX2_DR1.Visible = flag;
                    this.LB_PERF_RX2_DR1.Text = new string(title_chararr[1]);
                }
                else
                {
                    this.CK_PERF_RX2_DR1.Visible = false;
                    this.CK_PERF_RX2_DR1.Checked = false;
                    this.LB_PERF_RX2_DR1.Visible = false;
                }
                if (num_rx2 > 2)
                {
                    this.CK_PERF_RX2_DR2.Visible = flag;
                    this.LB_PERF_RX2_DR2.Visible = flag;
                    this.LB_PERF_RX2_DR2.Text = new string(title_chararr[2]);
                }
                else
                {
                    this.CK_PERF_RX2_DR2.Visible = false;
                    this.CK_PERF_RX2_DR2.Checked = false;
                    this.LB_PERF_RX2_DR2.Visible = false;
                }
                if (num_rx2 > 3)
                {
                    this.CK_PERF_RX2_DR3.Visible = flag;
                    this.LB_PERF_RX2_DR3.Visible = flag;
                    this.LB_PERF_RX2_DR3.Text = new string(title_chararr[3]);
                }
                else
                {
                    this.CK_PERF_RX2_DR3.Visible = false;
                    this.CK_PERF_RX2_DR3.Checked = false;
                    this.LB_PERF_RX2_DR3.Visible = false;
                }
                if (num_rx2 > 4)
                {
                    this.CK_PERF_RX2_DR4.Visible = flag;
                    this.LB_PERF_RX2_DR4.Visible = flag;
                    this.LB_PERF_RX2_DR4.Text = new string(title_chararr[4]);
                }
                else
                {
                    this.CK_PERF_RX2_DR4.Visible = false;
                    this.CK_PERF_RX2_DR4.Checked = false;
                    this.LB_PERF_RX2_DR4.Visible = false;
                }
                if (num_rx2 > 5)
                {
                    this.CK_PERF_RX2_DR5.Visible = flag;
                    this.LB_PERF_RX2_DR5.Visible = flag;
                    this.LB_PERF_RX2_DR5.Text = new string(title_chararr[5]);
                }
                else
                {
                    this.CK_PERF_RX2_DR5.Visible = false;
                    this.CK_PERF_RX2_DR5.Checked = false;
                    this.LB_PERF_RX2_DR5.Visible = false;
                }
                if (num_rx2 > 6)
                {
                    this.CK_PERF_RX2_DR6.Visible = flag;
                    this.LB_PERF_RX2_DR6.Visible = flag;
                    this.LB_PERF_RX2_DR6.Text = new string(title_chararr[6]);
                }
                else
                {
                    this.CK_PERF_RX2_DR6.Visible = false;
                    this.CK_PERF_RX2_DR6.Checked = false;
                    this.LB_PERF_RX2_DR6.Visible = false;
                    // The DR6 panel is hidden here when RX2 has no DR6, but the panel assignments
                    // further down can make it visible again.
                    this.PN_TEST_PARMS_DR6.Visible = false;
                }
                if (num_rx2 > 7)
                {
                    this.CK_PERF_RX2_DR7.Visible = flag;
                    this.LB_PERF_RX2_DR7.Visible = flag;
                    this.LB_PERF_RX2_DR7.Text = new string(title_chararr[7]);
                }
                else
                {
                    this.CK_PERF_RX2_DR7.Visible = false;
                    this.CK_PERF_RX2_DR7.Checked = false;
                    this.LB_PERF_RX2_DR7.Visible = false;
                    this.PN_TEST_PARMS_DR7.Visible = false;
                }
                // In a region whose text contains "IN", row DR6 carries title 6 and is relabelled
                // "DR7" when RX2 reaches it, while the DR7 labels are blanked. For example, with
                // num_rx2 = 8 the RX2 DR7 checkbox stays visible but its label text is empty.
                if (this.LB_CFG_REGION.Text.Contains("IN"))
                {
                    if (num_rx1 > 6)
                    {
                        this.LB_PERF_RX1_DR6.Text = new string(title_chararr[6]);
                        this.LB_PERF_RX1_DR7.Text = "";
                    }
                    if (num_rx2 > 6)
                    {
                        this.LB_PERF_RX2_DR6.Text = new string(title_chararr[6]);
                        this.LB_PERF_TEST_ITEM_TITLE_DR6.Text = "DR7";
                        this.LB_PERF_RX2_DR7.Text = "";
                    }
                }
            }
            // This step decides which column drives the parameter panels. For an RXC or PING test,
            // or for a gateway, panels DR4 to DR7 follow the RX1 checkboxes and DR0 to DR3 keep
            // the visibility set at the top. Control.Visible reads false when any parent is
            // hidden, so each copy reflects whether the checkbox can actually appear, not only the
            // value assigned above.
            if (this.GRB_PERF_TEST_PARAM.Text.Contains("(RXC)") || this.GRB_PERF_TEST_PARAM.Text.Contains("(PING)") || this.LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                this.PN_TEST_PARMS_DR4.Visible = this.CK_PERF_RX1_DR4.Visible;
                this.PN_TEST_PARMS_DR5.Visible = this.CK_PERF_RX1_DR5.Visible;
                this.PN_TEST_PARMS_DR6.Visible = this.CK_PERF_RX1_DR6.Visible;
                this.PN_TEST_PARMS_DR7.Visible = this.CK_PERF_RX1_DR7.Visible;
            }
            else if (this.CK_PERF_PARAM_SYNC.Checked == flag)
            {
                this.PN_TEST_PARMS_DR0.Visible = this.CK_PERF_RX2_DR0.Visible;
                this.PN_TEST_PARMS_DR1.Visible = this.CK_PERF_RX2_DR1.Visible;
                this.PN_TEST_PARMS_DR2.Visible = this.CK_PERF_RX2_DR2.Visible;
                this.PN_TEST_PARMS_DR3.Visible = this.CK_PERF_RX2_DR3.Visible;
                this.PN_TEST_PARMS_DR4.Visible = this.CK_PERF_RX2_DR4.Visible;
                this.PN_TEST_PARMS_DR5.Visible = this.CK_PERF_RX2_DR5.Visible;
                this.PN_TEST_PARMS_DR6.Visible = this.CK_PERF_RX2_DR6.Visible;
                this.PN_TEST_PARMS_DR7.Visible = this.CK_PERF_RX2_DR7.Visible;
            }
            else
            {
                // Without sync, an end device in an RX1 test behaves like the first branch. Every
                // other case makes all eight panels follow the RX2 checkboxes.
                if (this.LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") && this.GRB_PERF_TEST_PARAM.Text.Contains("(RX1)"))
                {
                    this.PN_TEST_PARMS_DR4.Visible = this.CK_PERF_RX1_DR4.Visible;
                    this.PN_TEST_PARMS_DR5.Visible = this.CK_PERF_RX1_DR5.Visible;
                    this.PN_TEST_PARMS_DR6.Visible = this.CK_PERF_RX1_DR6.Visible;
                    this.PN_TEST_PARMS_DR7.Visible = this.CK_PERF_RX1_DR7.Visible;
                }
                else
                {
                    this.PN_TEST_PARMS_DR0.Visible = this.CK_PERF_RX2_DR0.Visible;
                    this.PN_TEST_PARMS_DR1.Visible = this.CK_PERF_RX2_DR1.Visible;
                    this.PN_TEST_PARMS_DR2.Visible = this.CK_PERF_RX2_DR2.Visible;
                    this.PN_TEST_PARMS_DR3.Visible = this.CK_PERF_RX2_DR3.Visible;
                    this.PN_TEST_PARMS_DR4.Visible = this.CK_PERF_RX2_DR4.Visible;
                    this.PN_TEST_PARMS_DR5.Visible = this.CK_PERF_RX2_DR5.Visible;
                    this.PN_TEST_PARMS_DR6.Visible = this.CK_PERF_RX2_DR6.Visible;
                    this.PN_TEST_PARMS_DR7.Visible = this.CK_PERF_RX2_DR7.Visible;
                }
            }
            // The graph checkboxes follow the RX2 checkboxes while the RX2 test panel can be seen.
            // Otherwise they follow the parameter panels set just above, which is why this step
            // must come after the panel assignments.
            if (this.PN_PERF_RX2_TEST.Visible)
            {
                this.CK_GRH_DR0.Visible = this.CK_PERF_RX2_DR0.Visible;
                this.CK_GRH_DR1.Visible = this.CK_PERF_RX2_DR1.Visible;
                this.CK_GRH_DR2.Visible = this.CK_PERF_RX2_DR2.Visible;
                this.CK_GRH_DR3.Visible = this.CK_PERF_RX2_DR3.Visible;
                this.CK_GRH_DR4.Visible = this.CK_PERF_RX2_DR4.Visible;
                this.CK_GRH_DR5.Visible = this.CK_PERF_RX2_DR5.Visible;
                this.CK_GRH_DR6.Visible = this.CK_PERF_RX2_DR6.Visible;
                this.CK_GRH_DR7.Visible = this.CK_PERF_RX2_DR7.Visible;
            }
            else
            {
                this.CK_GRH_DR0.Visible = this.PN_TEST_PARMS_DR0.Visible;
                this.CK_GRH_DR1.Visible = this.PN_TEST_PARMS_DR1.Visible;
                this.CK_GRH_DR2.Visible = this.PN_TEST_PARMS_DR2.Visible;
                this.CK_GRH_DR3.Visible = this.PN_TEST_PARMS_DR3.Visible;
                this.CK_GRH_DR4.Visible = this.PN_TEST_PARMS_DR4.Visible;
                this.CK_GRH_DR5.Visible = this.PN_TEST_PARMS_DR5.Visible;
                this.CK_GRH_DR6.Visible = this.PN_TEST_PARMS_DR6.Visible;
                this.CK_GRH_DR7.Visible = this.PN_TEST_PARMS_DR7.Visible;
            }
            // Each graph checkbox ends up checked exactly when it is visible, so every data rate
            // shown is selected and every hidden one is cleared.
            this.CK_GRH_DR0.Checked = this.CK_GRH_DR0.Visible;
            this.CK_GRH_DR1.Checked = this.CK_GRH_DR1.Visible;
            this.CK_GRH_DR2.Checked = this.CK_GRH_DR2.Visible;
            this.CK_GRH_DR3.Checked = this.CK_GRH_DR3.Visible;
            this.CK_GRH_DR4.Checked = this.CK_GRH_DR4.Visible;
            this.CK_GRH_DR5.Checked = this.CK_GRH_DR5.Visible;
            this.CK_GRH_DR6.Checked = this.CK_GRH_DR6.Visible;
            this.CK_GRH_DR7.Checked = this.CK_GRH_DR7.Visible;
        }

        /// <summary>
        /// This is one of four selection-style helpers. It gives light blue background and black
        /// text. The background goes to the passed box's current selection, but the text colour is
        /// always applied to RTB_UL_CH_LISTUP, whatever box is passed. The caller must select the
        /// text range first.
        /// </summary>
        private void make_linefont_impact(RichTextBox RB)
        {
            Color lightBlue = Color.LightBlue;
            RB.SelectionBackColor = lightBlue;
            Color black = Color.Black;
            RTB_UL_CH_LISTUP.SelectionColor = black;
        }

        /// <summary>
        /// Gives light blue background and royal blue text, with the same split between RB and
        /// RTB_UL_CH_LISTUP.
        /// </summary>
        private void make_linefont_impactblue(RichTextBox RB)
        {
            Color lightBlue = Color.LightBlue;
            RB.SelectionBackColor = lightBlue;
            Color royalBlue = Color.RoyalBlue;
            RTB_UL_CH_LISTUP.SelectionColor = royalBlue;
        }

        /// <summary>
        /// Resets the selection background to the box's own BackColor, which removes any highlight,
        /// and sets royal blue text on RTB_UL_CH_LISTUP.
        /// </summary>
        private void make_linefont_blue(RichTextBox RB)
        {
            Color backColor = RB.BackColor;
            RB.SelectionBackColor = backColor;
            Color royalBlue = Color.RoyalBlue;
            RTB_UL_CH_LISTUP.SelectionColor = royalBlue;
        }

        /// <summary>
        /// Restores plain styling: the box's own background colour and black text on
        /// RTB_UL_CH_LISTUP.
        /// </summary>
        private void make_linefont_unimpact(RichTextBox RB)
        {
            Color backColor = RB.BackColor;
            RB.SelectionBackColor = backColor;
            Color black = Color.Black;
            RTB_UL_CH_LISTUP.SelectionColor = black;
        }

        /// <summary>
        /// Widens the protocol beacon input and the config ping input to 0..1100 before region
        /// limits are applied. This span contains every region's limits, from 0 up to 960.
        /// gChaing_ping_freq is 1 only while the two ranges change and goes back to 0 afterwards.
        /// The MAC ping and beacon inputs are not widened here.
        /// </summary>
        private void ext_min_max_class_b_freq()
        {
            int num = 0;
            int num2 = 1100;
            Module1.gChaing_ping_freq = 1;
            this.NUM_PROT_BEACON_FREQ.Minimum = (decimal)num;
            this.NUM_PROT_BEACON_FREQ.Maximum = (decimal)num2;
            this.NUM_CFG_PING_FREQ.Minimum = (decimal)num;
            this.NUM_CFG_PING_FREQ.Maximum = (decimal)num2;
            Module1.gChaing_ping_freq = 0;
        }

        /// <summary>
        /// Picks one frequency range and one starting value from the region text, then applies them
        /// to eight inputs. The tests run in a fixed order and the first substring match wins. The
        /// ranges are: EU_8, KR, IN, AS and RU use 862..960; EU_4 uses 400..510; US and AU use
        /// 0..960; CN uses 0..510. The value comes from the matching Module1 gPingFreq field.
        /// </summary>
        private void set_beacon_freq_min_max()
        {
            double num = 862.0;
            double num2 = 960.0;
            double num3 = 400.0;
            double num4 = 510.0;
            double num5 = 0.0;
            // The controls are widened first, so the region bounds applied below fall inside their
            // current range when they are set.
            this.ext_min_max_class_b_freq();
            // If no region substring matches, minimum, maximum and value all stay at decimal zero
            // and are passed on unchanged.
            decimal minimum_f = default(decimal);
            decimal maximum_f = default(decimal);
            decimal value_f = default(decimal);
            bool flag = this.LB_CFG_REGION.Text.Contains("EU_8");
            if (flag)
            {
                minimum_f = (decimal)num;
                maximum_f = (decimal)num2;
                value_f = (decimal)Module1.gPingFreq_EU8;
            }
            else
            {
                flag = this.LB_CFG_REGION.Text.Contains("EU_4");
                if (flag)
                {
                    minimum_f = (decimal)num3;
                    maximum_f = (decimal)num4;
                    value_f = (decimal)Module1.gPingFreq_EU4;
                }
                else
                {
                    flag = this.LB_CFG_REGION.Text.Contains("US");
                    if (flag)
                    {
                        minimum_f = (decimal)num5;
                        maximum_f = (decimal)num2;
                        value_f = (decimal)Module1.gPingFreq_US;
                    }
                    else
                    {
                        flag = this.LB_CFG_REGION.Text.Contains("AU");
                        if (flag)
                        {
                            minimum_f = (decimal)num5;
                            maximum_f = (decimal)num2;
                            value_f = (decimal)Module1.gPingFreq_AU;
                        }
                        else
                        {
                            flag = this.LB_CFG_REGION.Text.Contains("KR");
                            if (flag)
                            {
                                minimum_f = (decimal)num;
                                maximum_f = (decimal)num2;
                                value_f = (decimal)Module1.gPingFreq_KR;
                            }
                            else
                            {
                                flag = this.LB_CFG_REGION.Text.Contains("CN");
                                if (flag)
                                {
                                    minimum_f = (decimal)num5;
                                    maximum_f = (decimal)num4;
                                    value_f = (decimal)Module1.gPingFreq_CN;
                                }
                                else
                                {
                                    flag = this.LB_CFG_REGION.Text.Contains("IN");
                                    if (flag)
                                    {
                                        minimum_f = (decimal)num;
                                        maximum_f = (decimal)num2;
                                        value_f = (decimal)Module1.gPingFreq_IN;
                                    }
                                    else
                                    {
                                        flag = this.LB_CFG_REGION.Text.Contains("AS");
                                        if (flag)
                                        {
                                            minimum_f = (decimal)num;
                                            maximum_f = (decimal)num2;
                                            value_f = (decimal)Module1.gPingFreq_AS;
                                        }
                                        else
                                        {
                                            flag = this.LB_CFG_REGION.Text.Contains("RU");
                                            if (flag)
                                            {
                                                minimum_f = (decimal)num;
                                                maximum_f = (decimal)num2;
                                                value_f = (decimal)Module1.gPingFreq_RU;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The same minimum, maximum and value go to the config ping input, the three MAC ping
            // inputs, the protocol beacon input and the three MAC beacon inputs. The beacon inputs
            // therefore also start from the region's ping frequency value.
            Module1.set_beacon_ping_freq_min_max_val_each(this.NUM_CFG_PING_FREQ, minimum_f, maximum_f, value_f);
            Module1.set_beacon_ping_freq_min_max_val_each(this.MAC_1_PING_FREQ_NUM, minimum_f, maximum_f, value_f);
            Module1.set_beacon_ping_freq_min_max_val_each(this.MAC_2_PING_FREQ_NUM, minimum_f, maximum_f, value_f);
            Module1.set_beacon_ping_freq_min_max_val_each(this.MAC_3_PING_FREQ_NUM, minimum_f, maximum_f, value_f);
            Module1.set_beacon_ping_freq_min_max_val_each(this.NUM_PROT_BEACON_FREQ, minimum_f, maximum_f, value_f);
            Module1.set_beacon_ping_freq_min_max_val_each(this.MAC_1_BEACON_FREQ_NUM, minimum_f, maximum_f, value_f);
            Module1.set_beacon_ping_freq_min_max_val_each(this.MAC_2_BEACON_FREQ_NUM, minimum_f, maximum_f, value_f);
            Module1.set_beacon_ping_freq_min_max_val_each(this.MAC_3_BEACON_FREQ_NUM, minimum_f, maximum_f, value_f);
        }

        /// <summary>
        /// Fills the gateway data-rate combo boxes for the given region, but only while
        /// Module1.gAtest_flag is 0. Otherwise nothing changes. The uplink and TX-power boxes are
        /// filled with 0 as the third argument, and the beacon, ping and RX2 boxes with 1.
        /// </summary>
        private void set_gw_dr_list(int region)
        {
            bool flag = Module1.gAtest_flag == 0;
            if (flag)
            {
                this.setup_region_gw_dr(this.CB_PROT_GWT_UL_DR, region, 0);
                this.setup_region_gw_dr(this.CB_PERF_TXPOW_DR, region, 0);
                this.setup_region_gw_dr(this.CB_PROT_BEACON_DR, region, 1);
                this.setup_region_gw_dr(this.CB_PROT_BEACON_PING_DR, region, 1);
                this.setup_region_gw_dr(this.CB_PROT_RX2_DR, region, 1);
                this.setup_region_gw_dr(this.CB_CFG_RX2_DR, region, 1);
            }
        }

        /// <summary>
        /// Fills the end-device data-rate combo boxes, but only while Module1.gAtest_flag is 0. The
        /// LinkADR, ping-slot and force-rejoin boxes receive num_ed_rx1_dr. The RX2, beacon,
        /// RXParamSetup, TX-power and FUOTA boxes receive num_ed_rx2_dr. Several of these boxes are
        /// also filled by set_gw_dr_list, so whichever of the two methods runs last decides their
        /// content.
        /// </summary>
        private void set_edt_dr_list(int region, int num_ed_rx1_dr, int num_ed_rx2_dr, int ping_dr_idx, int rejoin_dr_idx, int rx2_idx)
        {
            bool flag = Module1.gAtest_flag == 0;
            if (flag)
            {
                this.setup_region_edt_dr(this.MAC_1_LINKADR_CB_DR, region, num_ed_rx1_dr, ping_dr_idx);
                this.setup_region_edt_dr(this.MAC_2_LINKADR_CB_DR, region, num_ed_rx1_dr, ping_dr_idx);
                this.setup_region_edt_dr(this.MAC_3_LINKADR_CB_DR, region, num_ed_rx1_dr, ping_dr_idx);

                this.setup_region_edt_dr(this.MAC_1_PING_DR_CB, region, num_ed_rx1_dr, ping_dr_idx);
                this.setup_region_edt_dr(this.MAC_2_PING_DR_CB, region, num_ed_rx1_dr, ping_dr_idx);
                this.setup_region_edt_dr(this.MAC_3_PING_DR_CB, region, num_ed_rx1_dr, ping_dr_idx);

                // The force-rejoin boxes take rejoin_dr_idx, where the LinkADR and ping boxes
                // above took ping_dr_idx.
                this.setup_region_edt_dr(this.MAC_1_FORCE_REJOIN_DR_CB, region, num_ed_rx1_dr, rejoin_dr_idx);
                this.setup_region_edt_dr(this.MAC_2_FORCE_REJOIN_DR_CB, region, num_ed_rx1_dr, rejoin_dr_idx);
                this.setup_region_edt_dr(this.MAC_3_FORCE_REJOIN_DR_CB, region, num_ed_rx1_dr, rejoin_dr_idx);

                // The RX2 boxes take rx2_idx, while the two beacon boxes get the RX2 count but
                // ping_dr_idx.
                this.setup_region_edt_dr(this.CB_PROT_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                this.setup_region_edt_dr(this.CB_CFG_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                this.setup_region_edt_dr(CB_PROT_BEACON_DR, region, num_ed_rx2_dr, ping_dr_idx);
                this.setup_region_edt_dr(CB_PROT_BEACON_PING_DR, region, num_ed_rx2_dr, ping_dr_idx);

                this.setup_region_edt_dr(this.MAC_1_RXSET_CB_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                this.setup_region_edt_dr(this.MAC_2_RXSET_CB_RX2_DR, region, num_ed_rx2_dr, rx2_idx);
                this.setup_region_edt_dr(this.MAC_3_RXSET_CB_RX2_DR, region, num_ed_rx2_dr, rx2_idx);

                // The TX-power box takes the current uplink data-rate index from
                // get_current_ul_dr_index, not one of this method's parameters.
                this.setup_region_edt_dr(CB_PERF_TXPOW_DR, region, num_ed_rx2_dr, get_current_ul_dr_index());
                this.setup_region_edt_dr(CB_FUOTA_DL_DR, region, num_ed_rx2_dr, ping_dr_idx);
            }
        }

        /// <summary>
        /// Sets the upper limit of the three LinkADR channel-mask inputs. Regions whose text
        /// contains US, AU or CN allow 65535, the full 16-bit range. Every other region is limited
        /// to 255.
        /// </summary>
        private void update_link_adr_mask_max()
        {
            int num = 65535;
            int num2 = (int)byte.MaxValue;
            bool flag = this.LB_CFG_REGION.Text.Contains("US");
            if (flag)
            {
                this.MAC_1_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
                this.MAC_2_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
                this.MAC_3_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
            }
            else
            {
                bool flag2 = this.LB_CFG_REGION.Text.Contains("AU");
                if (flag2)
                {
                    this.MAC_1_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
                    this.MAC_2_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
                    this.MAC_3_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
                }
                else
                {
                    bool flag3 = this.LB_CFG_REGION.Text.Contains("CN");
                    if (flag3)
                    {
                        this.MAC_1_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
                        this.MAC_2_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
                        this.MAC_3_LINKADR_NUM_CH_MASK.Maximum = (decimal)num;
                    }
                    else
                    {
                        // In the 255-limited case, each value above 255 is first brought down to
                        // 255 before the maximum is lowered. For example, a mask of 300 becomes
                        // 255.
                        bool flag4 = this.MAC_1_LINKADR_NUM_CH_MASK.Value > (decimal)num2;
                        if (flag4)
                        {
                            this.MAC_1_LINKADR_NUM_CH_MASK.Value = ((this.MAC_1_LINKADR_NUM_CH_MASK.Value > (decimal)num2) ? ((decimal)num2) : this.MAC_1_LINKADR_NUM_CH_MASK.Value);
                        }
                        bool flag5 = this.MAC_2_LINKADR_NUM_CH_MASK.Value > (decimal)num2;
                        if (flag5)
                        {
                            this.MAC_2_LINKADR_NUM_CH_MASK.Value = ((this.MAC_2_LINKADR_NUM_CH_MASK.Value > (decimal)num2) ? ((decimal)num2) : this.MAC_2_LINKADR_NUM_CH_MASK.Value);
                        }
                        bool flag6 = this.MAC_3_LINKADR_NUM_CH_MASK.Value > (decimal)num2;
                        if (flag6)
                        {
                            this.MAC_3_LINKADR_NUM_CH_MASK.Value = ((this.MAC_3_LINKADR_NUM_CH_MASK.Value > (decimal)num2) ? ((decimal)num2) : this.MAC_3_LINKADR_NUM_CH_MASK.Value);
                        }
                        this.MAC_1_LINKADR_NUM_CH_MASK.Maximum = (decimal)num2;
                        this.MAC_2_LINKADR_NUM_CH_MASK.Maximum = (decimal)num2;
                        this.MAC_3_LINKADR_NUM_CH_MASK.Maximum = (decimal)num2;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a debug line, with a newline appended, through SetText with code 1105. It does
        /// this only while RTB_MY is visible; otherwise the message is dropped.
        /// </summary>
        private void myDebug_msg(string msg)
        {
            bool visible = this.RTB_MY.Visible;
            if (visible)
            {
                this.SetText(1105, msg + "\n");
            }
        }

        /// <summary>
        /// Restores the default channel-group masks for US, AU or CN, writing each value to both
        /// the numeric input and the matching Module1 field. For US and AU, group 0 gets 255,
        /// groups 1 to 3 get 0 and group 4 gets 1. For CN, group 0 gets 255 and groups 1 to 5 get
        /// 0. Any other region leaves all masks unchanged.
        /// </summary>
        private void reset_chgrp_mask_default_in_cfgwin()
        {
            int num = (int)byte.MaxValue;
            int num2 = 0;
            int num3 = 1;
            bool flag = this.LB_CFG_REGION.Text.Contains("US");
            if (flag)
            {
                this.NUM_RF_CH_MASK_0.Value = (decimal)num;
                Module1.gChMask_US_0 = 255;
                this.NUM_RF_CH_MASK_1.Value = (decimal)num2;
                Module1.gChMask_US_1 = 0;
                this.NUM_RF_CH_MASK_2.Value = (decimal)num2;
                Module1.gChMask_US_2 = 0;
                this.NUM_RF_CH_MASK_3.Value = (decimal)num2;
                Module1.gChMask_US_3 = 0;
                this.NUM_RF_CH_MASK_4.Value = (decimal)num3;
                Module1.gChMask_US_4 = 1;
            }
            else
            {
                bool flag2 = this.LB_CFG_REGION.Text.Contains("AU");
                if (flag2)
                {
                    this.NUM_RF_CH_MASK_0.Value = (decimal)num;
                    Module1.gChMask_AU_0 = 255;
                    this.NUM_RF_CH_MASK_1.Value = (decimal)num2;
                    Module1.gChMask_AU_1 = 0;
                    this.NUM_RF_CH_MASK_2.Value = (decimal)num2;
                    Module1.gChMask_AU_2 = 0;
                    this.NUM_RF_CH_MASK_3.Value = (decimal)num2;
                    Module1.gChMask_AU_3 = 0;
                    this.NUM_RF_CH_MASK_4.Value = (decimal)num3;
                    Module1.gChMask_AU_4 = 1;
                }
                else
                {
                    bool flag3 = this.LB_CFG_REGION.Text.Contains("CN");
                    if (flag3)
                    {
                        this.NUM_RF_CH_MASK_0.Value = (decimal)num;
                        Module1.gChMask_CN_0 = 255;
                        this.NUM_RF_CH_MASK_1.Value = (decimal)num2;
                        Module1.gChMask_CN_1 = 0;
                        this.NUM_RF_CH_MASK_2.Value = (decimal)num2;
                        Module1.gChMask_CN_2 = 0;
                        this.NUM_RF_CH_MASK_3.Value = (decimal)num2;
                        Module1.gChMask_CN_3 = 0;
                        this.NUM_RF_CH_MASK_4.Value = (decimal)num2;
                        Module1.gChMask_CN_4 = 0;
                        this.NUM_RF_CH_MASK_5.Value = (decimal)num2;
                        Module1.gChMask_CN_5 = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Each of the nine region setup methods below first runs setup_rf_ch_grp, then that
        /// region's channel-list update. They differ only in which update_ch_list method they call.
        /// </summary>
        private void setup_region_op_n_ch_eu868()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_eu868();
        }

        private void setup_region_op_n_ch_eu433()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_eu433();
        }

        private void setup_region_op_n_ch_us915()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_us915();
        }

        private void setup_region_op_n_ch_au915()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_au915();
        }

        private void setup_region_op_n_ch_as923()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_as923();
        }

        private void setup_region_op_n_ch_kr920()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_kr920();
        }

        private void setup_region_op_n_ch_cn470()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_cn470();
        }

        private void setup_region_op_n_ch_in865()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_in865();
        }

        private void setup_region_op_n_ch_ru864()
        {
            this.setup_rf_ch_grp();
            this.update_ch_list_ru864();
        }

        /// <summary>
        /// Rebuilds the operator list for the current region and LoRaWAN version, and copies the
        /// chosen operator into LB_CFG_LORA_OP. Module1.gSetting_Ch_Group is 1 while the list
        /// changes and is reset to 0 at the end.
        /// </summary>
        private void setup_operator_ato_region_version()
        {
            Module1.gSetting_Ch_Group = 1;
            // The index is saved before any Clear call, because clearing the items drops the
            // selection.
            int selectedIndex = this.CB_OPERATOR.SelectedIndex;
            bool flag = this.LB_CFG_REGION.Text.Contains("AS");
            if (flag)
            {
                this.CB_OPERATOR.Items.Clear();
                this.CB_OPERATOR.Items.Add("LoRaWAN");
                this.CB_OPERATOR.SelectedIndex = 0;
            }
            else
            {
                bool flag2 = this.LB_CFG_REGION.Text.Contains("CN");
                if (flag2)
                {
                    // A CN region with version text containing 1.0.2 or 1.0.3 offers ICA besides
                    // LoRaWAN. The saved index is reused if it still fits, else 0 is used. For
                    // example, a saved index of 3 falls back to 0, while -1 passes the test and
                    // clears the selection. After that, set_combobx_sel applies gChinaOp.
                    bool flag3 = this.LB_CFG_LORA_VER.Text.Contains("1.0.2") || this.LB_CFG_LORA_VER.Text.Contains("1.0.3");
                    if (flag3)
                    {
                        this.CB_OPERATOR.Items.Clear();
                        this.CB_OPERATOR.Items.Add("LoRaWAN");
                        this.CB_OPERATOR.Items.Add("ICA");
                        this.CB_OPERATOR.SelectedIndex = ((selectedIndex < this.CB_OPERATOR.Items.Count) ? selectedIndex : 0);
                        Module1.set_combobx_sel(this.CB_OPERATOR, Module1.gChinaOp);
                    }
                    else
                    {
                        this.CB_OPERATOR.Items.Clear();
                        this.CB_OPERATOR.Items.Add("LoRaWAN");
                        this.CB_OPERATOR.SelectedIndex = 0;
                        // A CN region with any other version offers only LoRaWAN, but still passes
                        // gChinaOp to set_combobx_sel.
                        Module1.set_combobx_sel(this.CB_OPERATOR, Module1.gChinaOp);
                    }
                }
                else
                {
                    bool flag4 = this.LB_CFG_REGION.Text.Contains("KR");
                    if (flag4)
                    {
                        this.CB_OPERATOR.Items.Clear();
                        this.CB_OPERATOR.Items.Add("LoRaWAN");
                        this.CB_OPERATOR.Items.Add("SKT");
                        // For KR the same index rule applies to the two-item list, and then
                        // gKoreaOp is applied. For example, a saved index of 1 keeps SKT selected.
                        this.CB_OPERATOR.SelectedIndex = ((selectedIndex < this.CB_OPERATOR.Items.Count) ? selectedIndex : 0);
                        Module1.set_combobx_sel(this.CB_OPERATOR, Module1.gKoreaOp);
                    }
                    else
                    {
                        this.CB_OPERATOR.Items.Clear();
                        this.CB_OPERATOR.Items.Add("LoRaWAN");
                        this.CB_OPERATOR.SelectedIndex = 0;
                        this.CB_OPERATOR.Text = "LoRaWAN";
                    }
                }
            }
            // The label takes whatever text the combo box shows after the steps above.
            this.LB_CFG_LORA_OP.Text = this.CB_OPERATOR.Text;
            Module1.gSetting_Ch_Group = 0;
        }

        /// <summary>
        /// Returns the AS frequency offset when the region text contains "AS", and also shows that
        /// offset in LB_CFG_AS_F_OFS. For every other region it returns 0.0 and leaves the label
        /// unchanged.
        /// </summary>
        private double get_rx2_beacon_freq_ofs_as()
        {
            double num = 0.0;
            bool flag = this.LB_CFG_REGION.Text.Contains("AS");
            if (flag)
            {
                num = (double)this.NUM_AS_FREQ_OFS.Value;
                double num2 = num;
                this.LB_CFG_AS_F_OFS.Text = num2.ToString();
            }
            return num;
        }
    }
}
