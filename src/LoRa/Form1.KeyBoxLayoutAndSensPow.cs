/*
 * Lays out the key-entry panels of the configuration view for the device type and LoRaWAN version
 * shown in the form, and keeps the eight sensitivity start powers on a half-step grid.
 * setup_key_box_pos decides which key panels are shown, stacks them in two row groups (PN_OTAA and
 * PN_ABP), then sizes and stacks those groups under PN_PROT_PARAM_ED_ACT_COND. The start-power
 * buttons and the start and criteria ValueChanged handlers share Module1.gOpeningDutDataflag as a
 * guard. change_per_start_stop_pow raises that flag while it rewrites values, so the events those
 * writes raise skip a nested recompute and save; nothing is recomputed or saved while gAtest_flag
 * is nonzero.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO.Ports;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Rebuilds the key layout on each call: disables every key text box, sets panel visibility
        /// from LB_CFG_DUT_TYPE and CB_LORAWAN_VER, then enables the box of each panel that gets a
        /// row. Rows are placed at y * 22 + 6 within their group, so the first three rows sit at 6,
        /// 28 and 50. The row counts z (first group) and i (second group) then give PN_OTAA a
        /// height of z * 20 + 20 and PN_ABP a height of i * 20 + 15.
        /// </summary>
        private void setup_key_box_pos()
        {
            // The class B group is hidden on every call, whatever the device type.
            GR_PROT_PARM_CLASS_B.Visible = false;
            int y = 0;
            int i;
            // z and i start at 0, so a version text that matches neither version test leaves both
            // counts at 0.
            int z = 0;
            i = 0;
            // Any text containing END matches, END DEVICE included; this panel's visibility later
            // decides where PN_OTAA starts.
            if ((LB_CFG_DUT_TYPE.Text.Contains("END")) == true)
            {
                PN_PROT_PARAM_ED_ACT_COND.Visible = true;
            }
            else
            {
                PN_PROT_PARAM_ED_ACT_COND.Visible = false;
            }
            // Every key box starts disabled so a hidden panel never leaves an editable box behind;
            // only panels that are given a row are enabled again, and the final else branch
            // enables none.
            TB_KEY_VALUE_APP.Enabled = false;
            TB_KEY_VALUE_NWK.Enabled = false;
            TB_KEY_VALUE_DEV_EUI.Enabled = false;
            TB_KEY_VALUE_APP_EUI.Enabled = false;
            TB_KEY_VALUE_JOIN_EUI.Enabled = false;
            TB_KEY_VALUE_DEV_ADDR.Enabled = false;
            TB_KEY_VALUE_APPS.Enabled = false;
            TB_KEY_VALUE_NWKS.Enabled = false;
            TB_KEY_VALUE_FNWKS.Enabled = false;
            TB_KEY_VALUE_SNWKS.Enabled = false;
            TB_KEY_VALUE_NWKSE.Enabled = false;
            // Tested before GATEWAY, so a text containing both words takes this branch.
            if ((LB_CFG_DUT_TYPE.Text.Contains("END DEVICE")) == true)
            {
                // Version tests are substring matches: any text containing 1.0. takes this branch,
                // one containing 1.1 takes the next, and anything else leaves z and i at 0, which
                // shrinks PN_OTAA to 20 and PN_ABP to 15 pixels.
                if ((CB_LORAWAN_VER.Text.Contains("1.0.")) == true)
                {
                    // With a single counter the AFCNT label and radio button are hidden and the
                    // FCNT label and its radio button move down to y = 12; the 1.1 end-device
                    // branch puts them at y = 2 and shows AFCNT.
                    LB_FCNT_TITLE.Text = "FCNT";
                    LB_AFCNT_TITLE.Visible = false;
                    RBT_AFCNT_EN.Visible = false;
                    LB_FCNT_TITLE.Location = new Point(2, 12);
                    RBT_NFCNT_EN.Location = new Point(44, 12);
                    PN_APP_EUI.Visible = true;
                    PN_NWK_KEY.Visible = false;
                    PN_JOIN_EUI.Visible = false;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = false;
                    PN_SNWKS_KEY.Visible = false;
                    PN_NWKSE_KEY.Visible = false;
                    PN_NWKS_KEY.Visible = true;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    // First group in order PN_APP_KEY, PN_DEV_EUI, PN_APP_EUI, then PN_NWK_KEY and
                    // PN_JOIN_EUI when shown. Here the first three are visible, so z ends at 3 and
                    // PN_OTAA becomes 3 * 20 + 20 = 80 pixels tall.
                    y = 0;
                    // The Visible getter of a WinForms control also reads false while any parent
                    // container is hidden, so a panel set visible above takes a row only if its
                    // containers are shown at this point.
                    if (PN_APP_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APP.Enabled = true;
                        PN_APP_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_DEV_EUI.Visible == true)
                    {
                        // On an end device the EUI boxes are editable only when CK_EUI_YES is
                        // ticked; the panel takes its row either way.
                        if ((CK_EUI_YES.Checked == true))
                        {
                            TB_KEY_VALUE_DEV_EUI.Enabled = true;
                        }
                        else
                        {
                            TB_KEY_VALUE_DEV_EUI.Enabled = false;
                        }
                        PN_DEV_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_APP_EUI.Visible == true)
                    {
                        if ((CK_EUI_YES.Checked == true))
                        {
                            TB_KEY_VALUE_APP_EUI.Enabled = true;
                        }
                        else
                        {
                            TB_KEY_VALUE_APP_EUI.Enabled = false;
                        }
                        PN_APP_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_NWK_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWK.Enabled = true;
                        PN_NWK_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_JOIN_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = true;
                        PN_JOIN_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    // z keeps the first group's row count; y restarts at 0 because the second
                    // group is numbered from its own first row.
                    z = y;
                    y = 0;
                    // This branch does not set PN_DEV_ADDR.Visible, so whether it takes a row
                    // depends on the state left by earlier calls. With it shown, DEV_ADDR, APPS
                    // and NWKS take rows at 6, 28 and 50, i is 3 and PN_ABP becomes 75 pixels;
                    // with it hidden, i is 2 and the height is 55.
                    if (PN_DEV_ADDR.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = true;
                        PN_DEV_ADDR.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_APPS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APPS.Enabled = true;
                        PN_APPS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_NWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWKS.Enabled = true;
                        PN_NWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    // PN_FNWKS_KEY and PN_SNWKS_KEY were hidden above, so in this branch these two
                    // checks add no rows.
                    if (PN_FNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = true;
                        PN_FNWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_SNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = true;
                        PN_SNWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    i = y;
                }
                else if ((CB_LORAWAN_VER.Text.Contains("1.1")) == true)
                {
                    // Separate counters here, so AFCNT is shown and the counter label reads NFCNT.
                    // PN_APP_EUI and PN_NWKS_KEY give way to PN_NWK_KEY, PN_JOIN_EUI,
                    // PN_FNWKS_KEY, PN_SNWKS_KEY and PN_NWKSE_KEY.
                    LB_AFCNT_TITLE.Visible = true;
                    RBT_AFCNT_EN.Visible = true;
                    LB_FCNT_TITLE.Location = new Point(2, 2);
                    RBT_NFCNT_EN.Location = new Point(44, 2);
                    LB_FCNT_TITLE.Text = "NFCNT";
                    PN_APP_EUI.Visible = false;
                    PN_NWK_KEY.Visible = true;
                    PN_JOIN_EUI.Visible = true;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = true;
                    PN_SNWKS_KEY.Visible = true;
                    PN_NWKSE_KEY.Visible = true;
                    PN_NWKS_KEY.Visible = false;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;
                    // First group in order NWK, APP, DEV_EUI, JOIN_EUI; with all four shown z = 4
                    // and PN_OTAA is 4 * 20 + 20 = 100 pixels tall.
                    y = 0;
                    if (PN_NWK_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWK.Enabled = true;
                        PN_NWK_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_APP_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APP.Enabled = true;
                        PN_APP_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_DEV_EUI.Visible == true)
                    {
                        if ((CK_EUI_YES.Checked == true))
                        {
                            TB_KEY_VALUE_DEV_EUI.Enabled = true;
                        }
                        else
                        {
                            TB_KEY_VALUE_DEV_EUI.Enabled = false;
                        }
                        PN_DEV_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    // JOIN_EUI follows the same CK_EUI_YES rule as DEV_EUI, taking the place that
                    // APP_EUI has in the 1.0 layout.
                    if (PN_JOIN_EUI.Visible == true)
                    {
                        if ((CK_EUI_YES.Checked == true))
                        {
                            TB_KEY_VALUE_JOIN_EUI.Enabled = true;
                        }
                        else
                        {
                            TB_KEY_VALUE_JOIN_EUI.Enabled = false;
                        }
                        PN_JOIN_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }

                    z = y;
                    y = 0;
                    // Second group in order DEV_ADDR, FNWKS, SNWKS, NWKSE, APPS; with all five
                    // shown i = 5 and PN_ABP is 5 * 20 + 15 = 115 pixels tall.
                    if (PN_DEV_ADDR.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = true;
                        PN_DEV_ADDR.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_FNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = true;
                        PN_FNWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_SNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = true;
                        PN_SNWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_NWKSE_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWKSE.Enabled = true;
                        PN_NWKSE_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_APPS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APPS.Enabled = true;
                        PN_APPS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }

                    i = y;
                }
                // Heights come from the row counts just collected: 20 pixels per row plus a fixed
                // 20 for PN_OTAA and 15 for PN_ABP.
                PN_OTAA.Size = new Size(PN_OTAA.Size.Width, (z) * 20 + 20);
                PN_ABP.Size = new Size(PN_ABP.Size.Width, (i) * 20 + 15);
            }
            else if ((LB_CFG_DUT_TYPE.Text.Contains("GATEWAY")) == true)
            {
                // Gateways show a single FCNT counter for both versions, so the counter controls
                // are set once, before the version split.
                LB_AFCNT_TITLE.Visible = false;
                RBT_AFCNT_EN.Visible = false;
                LB_FCNT_TITLE.Location = new Point(2, 12);
                RBT_NFCNT_EN.Location = new Point(44, 12);
                LB_FCNT_TITLE.Text = "FCNT";
                // Same panel set as the 1.0 end device, but PN_DEV_ADDR is set visible here and
                // the EUI boxes are enabled without looking at CK_EUI_YES.
                if ((CB_LORAWAN_VER.Text.Contains("1.0.")) == true)
                {
                    PN_APP_EUI.Visible = true;
                    PN_NWK_KEY.Visible = false;
                    PN_JOIN_EUI.Visible = false;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = false;
                    PN_SNWKS_KEY.Visible = false;
                    PN_NWKSE_KEY.Visible = false;
                    PN_NWKS_KEY.Visible = true;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;
                    y = 0;
                    if (PN_APP_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APP.Enabled = true;
                        PN_APP_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_DEV_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_EUI.Enabled = true;
                        PN_DEV_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_APP_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_APP_EUI.Enabled = true;
                        PN_APP_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_NWK_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWK.Enabled = true;
                        PN_NWK_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_JOIN_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = true;
                        PN_JOIN_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    z = y;
                    y = 0;
                    // Second-group order differs from the end device: NWKS comes straight after
                    // DEV_ADDR and APPS comes last. With DEV_ADDR, NWKS and APPS shown, i = 3 and
                    // PN_ABP is 75 pixels tall.
                    if (PN_DEV_ADDR.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = true;
                        PN_DEV_ADDR.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_NWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWKS.Enabled = true;
                        PN_NWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_FNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = true;
                        PN_FNWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_SNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = true;
                        PN_SNWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_APPS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APPS.Enabled = true;
                        PN_APPS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    i = y;
                }
                else if ((CB_LORAWAN_VER.Text.Contains("1.1")) == true)
                {
                    // The 1.1 gateway keeps the single-counter layout; the label text set before
                    // the version split stays FCNT.
                    LB_AFCNT_TITLE.Visible = false;
                    RBT_AFCNT_EN.Visible = false;
                    LB_FCNT_TITLE.Location = new Point(2, 12);
                    RBT_NFCNT_EN.Location = new Point(44, 12);
                    PN_APP_EUI.Visible = false;
                    PN_NWK_KEY.Visible = true;
                    PN_JOIN_EUI.Visible = true;
                    PN_APP_KEY.Visible = true;
                    PN_FNWKS_KEY.Visible = true;
                    PN_SNWKS_KEY.Visible = true;
                    PN_NWKSE_KEY.Visible = true;
                    PN_NWKS_KEY.Visible = false;
                    PN_APPS_KEY.Visible = true;
                    PN_DEV_EUI.Visible = true;
                    PN_DEV_ADDR.Visible = true;
                    y = 0;
                    // Same rows as the 1.1 end device, but DEV_EUI and JOIN_EUI are enabled
                    // unconditionally.
                    if (PN_NWK_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWK.Enabled = true;
                        PN_NWK_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_APP_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APP.Enabled = true;
                        PN_APP_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_DEV_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_EUI.Enabled = true;
                        PN_DEV_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }

                    if (PN_JOIN_EUI.Visible == true)
                    {
                        TB_KEY_VALUE_JOIN_EUI.Enabled = true;
                        PN_JOIN_EUI.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }

                    z = y;
                    y = 0;
                    if (PN_DEV_ADDR.Visible == true)
                    {
                        TB_KEY_VALUE_DEV_ADDR.Enabled = true;
                        PN_DEV_ADDR.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_FNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_FNWKS.Enabled = true;
                        PN_FNWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_SNWKS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_SNWKS.Enabled = true;
                        PN_SNWKS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_NWKSE_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_NWKSE.Enabled = true;
                        PN_NWKSE_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    if (PN_APPS_KEY.Visible == true)
                    {
                        TB_KEY_VALUE_APPS.Enabled = true;
                        PN_APPS_KEY.Location = new Point(0, y * 22 + 6);
                        y = y + 1;
                    }
                    i = y;
                }
                // If neither version test matched, both counts are still 0 at this point.
                PN_OTAA.Size = new Size(PN_OTAA.Size.Width, z * 20 + 20);
                PN_ABP.Size = new Size(PN_ABP.Size.Width, (int)(i) * 20 + 15);
            }
            else
            {
                // Any other device type hides the whole AFCNT panel and keeps the key panels'
                // visibility, positions and sizes as they were; only the group stacking below is
                // redone.
                PN_AFCNT.Visible = false;
                LB_FCNT_TITLE.Text = "FCNT";
            }
            // A separate test on the same label: a NON-SIGNAL type disables the US channel-group
            // settings, and any other type enables them again.
            if ((LB_CFG_DUT_TYPE.Text.Contains("NON-SIGNAL")) == true)
            {
                GRB_US_CHGRP_CONFIG.Enabled = false;
            }
            else
            {
                GRB_US_CHGRP_CONFIG.Enabled = true;
            }

            // Both groups are shown on every call; their placement depends on
            // PN_PROT_PARAM_ED_ACT_COND, whose visibility was set at the top.
            PN_OTAA.Visible = true;
            PN_ABP.Visible = true;
            if ((PN_PROT_PARAM_ED_ACT_COND.Visible == true))
            {
                // Example: with PN_PROT_PARAM_ED_ACT_COND at Y = 10 and 40 pixels tall, PN_OTAA
                // goes to Y = 53; an 80-pixel PN_OTAA puts PN_ABP at 133, and a 75-pixel PN_ABP
                // makes GR_CONFIG_KEYS 133 + 75 + 3 = 211 tall.
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y + PN_PROT_PARAM_ED_ACT_COND.Size.Height + 3);
            }
            else
            {
                // When that panel is hidden, PN_OTAA takes its Y, so no gap is left above the
                // keys.
                PN_OTAA.Location = new Point(PN_OTAA.Location.X, PN_PROT_PARAM_ED_ACT_COND.Location.Y);
            }
            // PN_ABP sits directly under PN_OTAA with no spacing, so this step must follow the
            // PN_OTAA height and position set above.
            PN_ABP.Location = new Point(PN_ABP.Location.X, PN_OTAA.Location.Y + (int)(PN_OTAA.Size.Height));
            // The outer group is sized last, from PN_ABP's final bottom edge plus 3 pixels.
            GR_CONFIG_KEYS.Size = new Size(GR_CONFIG_KEYS.Size.Width, (int)(PN_ABP.Location.Y) + (int)(PN_ABP.Size.Height) + 3);
        }
        
        /// <summary>
        /// Refreshes the views after the LoRaWAN version changes. The status text is rewritten only
        /// while the performance or link-log tab is selected; on any other tab it keeps its
        /// previous text, and the calls after it run in all cases.
        /// </summary>
        private void change_params_ato_lora_ver()
        {
            if ((TAB_MAIN_MENU.SelectedTab == TAB_PERF))
            {
                TB_CURRENT_WORK.Text = "PERFORMANCE " + CB_LORAWAN_VER.Text;
            }
            else if ((TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG))
            {
                TB_CURRENT_WORK.Text = "LINK ANALYZER " + CB_LORAWAN_VER.Text;
            }
            setup_cfg_win_params_and_pos();
            refresh_mac_cmd_list_in_linktab();
            set_config_display_status_bar();
            sel_perf_test_item_display_in_perftab(6);
            setup_gwt_mac_cmd_text();
        }

        /// <summary>
        /// Snaps the eight start powers in PerfPerStartVal to multiples of 0.5, then recomputes the
        /// stop powers. Returns at once when gOpeningDutDataflag is 1 and does nothing while
        /// gAtest_flag is nonzero.
        /// </summary>
        private void change_per_start_stop_pow()
        {
            if ((Module1.gOpeningDutDataflag == 1))
            {
                return;
            }
            if ((Module1.gAtest_flag == 0))
            {
                // The flag is raised while values are rewritten, so ValueChanged events raised by
                // set_decimal_val skip their own call back into this method and their save; the
                // earlier value is put back afterwards.
                int j = Module1.gOpeningDutDataflag;
                Module1.gOpeningDutDataflag = 1;
                try
                {
                    int i;
                    decimal x;
                    for (i = 0; i <= 7; i++)
                    {
                        int temp_val;
                        // Doubling and casting to int truncates toward zero, so halving gives the
                        // half step nearer zero: -87.3 becomes -174.6, then -174, then -87.0, and
                        // 12.7 becomes 25.4, then 25, then 12.5. A value already on a half step is
                        // unchanged.
                        temp_val = (int)((double)(PerfPerStartVal[i].Value) * (double)(2));
                        x = (decimal)((double)(temp_val) * 0.5F);
                        set_decimal_val(PerfPerStartVal[i], x);
                    }
                    // Runs inside the guarded block, after all eight start values have been
                    // snapped.
                    change_sens_pow_stop_values();
                }
                catch (System.Exception)
                {
                }
                // Restored after the catch, so an exception in the loop or in
                // change_sens_pow_stop_values is swallowed, the remaining entries are left as they
                // are, and the flag still returns to its earlier value.
                Module1.gOpeningDutDataflag = j;
            }            
        }

        /// <summary>
        /// Raises all eight start powers by 1, or by 10 when CK_PERF_PER_10STEP is ticked, then
        /// snaps, saves and re-checks the ranges. An entry too close to its Maximum is skipped, not
        /// clamped: with a 10 step and a Maximum of -20, -30 rises to -20 but -29 stays at -29.
        /// </summary>
        private void BT_INC_PER_START_POW_Click(object sender, System.EventArgs e)
        {
            int i;
            decimal x, y, y1;
            if (Module1.gOpeningDutDataflag == 0)
            {
                x = (CK_PERF_PER_10STEP.Checked ? 10 : 1);
                // With a 10 step, a value must be at most Maximum minus 10 to be raised. With a 1
                // step, it must be at most Maximum minus 1.
                y1 = (CK_PERF_PER_10STEP.Checked ? 9 : 0);
                for (i = 0; (i <= 7); i++)
                {
                    y = PerfPerStartVal[i].Maximum - y1 - 1;
                    if ((PerfPerStartVal[i].Value <= (y)))
                    {
                        // Setting Value raises the control's ValueChanged event, so any handler
                        // attached to it runs once for each changed entry, before the snap pass
                        // below.
                        PerfPerStartVal[i].Value = PerfPerStartVal[i].Value + x;
                    }
                }
                // Snaps the new values to half steps before they are saved and range-checked.
                change_per_start_stop_pow();

                save_prv_perf_params();
                check_invalid_sens_cri_range_all();
            }
        }

        /// <summary>
        /// Mirrors the increase button: lowers each entry by 1 or 10 and skips any that would fall
        /// below its Minimum. With a 10 step and a Minimum of -140, -130 falls to -140 while -135
        /// stays where it is.
        /// </summary>
        private void BT_DEC_PER_START_POW_Click(object sender, System.EventArgs e)
        {
            int i;
            decimal x, y, y1;
            if (Module1.gOpeningDutDataflag == 0)
            {
                x = (CK_PERF_PER_10STEP.Checked ? 10 : 1);
                y1 = (CK_PERF_PER_10STEP.Checked ? 9 : 0);
                for (i = 0; (i <= 7); i++)
                {
                    // With a 10 step, a value must be at least Minimum plus 10 to be lowered.
                    y = PerfPerStartVal[i].Minimum + y1 + 1;
                    if ((PerfPerStartVal[i].Value >= (y)))
                    {
                        PerfPerStartVal[i].Value = PerfPerStartVal[i].Value - x;
                    }
                }
                // Snapping runs here too, so a value moved by 10 or 1 from an off-grid start still
                // ends on a half step.
                change_per_start_stop_pow();

                save_prv_perf_params();
                check_invalid_sens_cri_range_all();
            }
        }

        /// <summary>
        /// Copies the performance tab's RX2 frequency into the configuration control and saves it.
        /// NUM_FUOTA_MC_FREQ is written first, from NUM_CFG_RX2_FREQ as it stands before that copy.
        /// Neither guard flag is checked here.
        /// </summary>
        private void NUM_PERF_RX2_FREQ_ValueChanged(object sender, System.EventArgs e)
        {
            NUM_FUOTA_MC_FREQ.Value = NUM_CFG_RX2_FREQ.Value;
            NUM_CFG_RX2_FREQ.Value = NUM_PERF_RX2_FREQ.Value;
            save_rx2_freq_to_mem_in_perftab();
        }

        /// <summary>
        /// Each start-power handler runs the same two steps for its own DR controls. The snap and
        /// save run only when both flags are 0, so writes made by change_per_start_stop_pow (which
        /// sets gOpeningDutDataflag to 1) do not recurse into it.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR0_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gOpeningDutDataflag == 0))
            {
                change_per_start_stop_pow();

                save_prv_perf_params();                
            }

            // Runs even while gOpeningDutDataflag is set, so a value rewritten by the snap pass is
            // still checked against its criteria and stop-power box.
            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR0, NUM_PERF_SENS_POW_START_DR0, TB_NUM_PERF_STOP_POW_DR0);
            }
        }

        /// <summary>
        /// Same steps as the DR0 handler, applied to the DR1 start, criteria and stop-power
        /// controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR1_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gOpeningDutDataflag == 0))
            {
                change_per_start_stop_pow();

                save_prv_perf_params();                
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR1, NUM_PERF_SENS_POW_START_DR1, TB_NUM_PERF_STOP_POW_DR1);
            }
        }

        /// <summary>
        /// Same steps as the DR0 handler for the DR2 controls: snap and save when both flags are 0,
        /// then the range check whenever gAtest_flag is 0.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR2_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gOpeningDutDataflag == 0))
            {
                change_per_start_stop_pow();
                save_prv_perf_params();                
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR2, NUM_PERF_SENS_POW_START_DR2, TB_NUM_PERF_STOP_POW_DR2);
            }

        }

        /// <summary>
        /// Same steps as the DR0 handler, applied to the DR3 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR3_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gOpeningDutDataflag == 0))
            {
                change_per_start_stop_pow();

                save_prv_perf_params();                
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR3, NUM_PERF_SENS_POW_START_DR3, TB_NUM_PERF_STOP_POW_DR3);
            }

        }

        /// <summary>
        /// Same steps as the DR0 handler, applied to the DR4 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR4_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gOpeningDutDataflag == 0))
            {
                change_per_start_stop_pow();

                save_prv_perf_params();                
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR4, NUM_PERF_SENS_POW_START_DR4, TB_NUM_PERF_STOP_POW_DR4);
            }

        }

        /// <summary>
        /// Same steps as the DR0 handler, applied to the DR5 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR5_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gOpeningDutDataflag == 0))
            {
                change_per_start_stop_pow();

                save_prv_perf_params();                
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR5, NUM_PERF_SENS_POW_START_DR5, TB_NUM_PERF_STOP_POW_DR5);
            }

        }

        /// <summary>
        /// Same steps as the DR0 handler, applied to the DR6 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR6_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gOpeningDutDataflag == 0))
            {
                change_per_start_stop_pow();

                save_prv_perf_params();                
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR6, NUM_PERF_SENS_POW_START_DR6, TB_NUM_PERF_STOP_POW_DR6);
            }

        }

        /// <summary>
        /// Same steps as the DR0 handler, applied to the DR7 controls; this is the last of the
        /// eight start-power handlers.
        /// </summary>
        private void NUM_PERF_SENS_POW_START_DR7_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gAtest_flag == 0) && (Module1.gOpeningDutDataflag == 0))
            {
                change_per_start_stop_pow();

                save_prv_perf_params();                
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR7, NUM_PERF_SENS_POW_START_DR7, TB_NUM_PERF_STOP_POW_DR7);
            }

        }

        /// <summary>
        /// Criteria handlers only save, with no snapping, so a criteria change never moves the
        /// start or stop powers. The save is skipped while either flag is set; the range check
        /// against this DR's start and stop-power boxes runs whenever gAtest_flag is 0.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR0_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
            }
            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR0, NUM_PERF_SENS_POW_START_DR0, TB_NUM_PERF_STOP_POW_DR0);
            }

        }

        /// <summary>
        /// Same as the DR0 criteria handler, for the DR1 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR1_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR1, NUM_PERF_SENS_POW_START_DR1, TB_NUM_PERF_STOP_POW_DR1);
            }
        }

        /// <summary>
        /// Same as the DR0 criteria handler, for the DR2 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR2_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR2, NUM_PERF_SENS_POW_START_DR2, TB_NUM_PERF_STOP_POW_DR2);
            }
        }

        /// <summary>
        /// Same as the DR0 criteria handler, for the DR3 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR3_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR3, NUM_PERF_SENS_POW_START_DR3, TB_NUM_PERF_STOP_POW_DR3);
            }
        }

        /// <summary>
        /// Same as the DR0 criteria handler, for the DR4 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR4_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR4, NUM_PERF_SENS_POW_START_DR4, TB_NUM_PERF_STOP_POW_DR4);
            }
        }

        /// <summary>
        /// Same as the DR0 criteria handler, for the DR5 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR5_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR5, NUM_PERF_SENS_POW_START_DR5, TB_NUM_PERF_STOP_POW_DR5);
            }
        }

        /// <summary>
        /// Same as the DR0 criteria handler, for the DR6 controls.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR6_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR6, NUM_PERF_SENS_POW_START_DR6, TB_NUM_PERF_STOP_POW_DR6);
            }
        }

        /// <summary>
        /// Same as the DR0 criteria handler, for the DR7 controls: save when both flags are 0, and
        /// check the range whenever gAtest_flag is 0.
        /// </summary>
        private void NUM_PERF_SENS_POW_CRITERIA_DR7_ValueChanged(object sender, System.EventArgs e)
        {
            if ((Module1.gOpeningDutDataflag == 0) && (Module1.gAtest_flag == 0))
            {
                save_prv_perf_params();
            }

            if ((Module1.gAtest_flag == 0))
            {
                Module1.check_invalid_sens_cri_range(NUM_PERF_SENS_POW_CRITERIA_DR7, NUM_PERF_SENS_POW_START_DR7, TB_NUM_PERF_STOP_POW_DR7);
            }

        }
    }
}
