/*
 * Recomputes which configuration panels are shown or enabled, how tall they are and where they
 * stack, from the current selections. Device type, class, region and protocol version are read
 * through GetText on labels; the selected tab, join mode text and serial label text are read as
 * well. The main routine first decides visibility, then chains each panel's Y under the one above
 * so hidden panels leave no gap, then sums visible heights into group and scroll-panel heights.
 * Later positions read earlier Location and Size values, so the order of these steps matters. A
 * flag on rwc blocks re-entry while the layout runs.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns at once while rwc.gChanging_conf_params_flag is 1, so any nested call made while
        /// controls are being changed does nothing and the layout runs once per outer call; the
        /// flag is set to 0 again only as the final step.
        /// </summary>
        private void setup_cfg_win_params_and_pos()
        {

            if (rwc.gChanging_conf_params_flag == 1) return;
            rwc.gChanging_conf_params_flag = 1;

            if (CB_GWT_UL_PERIODIC.Text.Contains("CONFIRMED")) PN_PROT_COM_UPLNK_PAYLOARD.Visible = true;
            else PN_PROT_COM_UPLNK_PAYLOARD.Visible = false;

            // The class B downlink period box can also show the payload panel: when that text
            // contains NONE the uplink mode decides, and otherwise the panel is shown.
            if(CB_CLB_PERIOD_DOWN.Text.Contains("NONE")) PN_PROT_COM_UPLNK_PAYLOARD.Visible = CB_GWT_UL_PERIODIC.Text.Contains("CONFIRMED");
            else PN_PROT_COM_UPLNK_PAYLOARD.Visible = true;

            // The uplink interval panel is hidden only for an end node in Class A; gateways and
            // the other classes show it.
            PN_PROT_UPLNK_INTV.Visible = (GetText(LB_CFG_DUT_TYPE).Contains("END") && GetText(LB_CFG_CLASS).Contains("Class A")) ? false : true;
            PN_PROT_UPLNK_INTV.Visible = (GetText(LB_CFG_DUT_TYPE).Contains("END") && GetText(LB_CFG_CLASS).Contains("Class A")) ? false : true;


            // Called on every run, before any of the region branches below.
            set_ch_mask_ato_8_64_ch(0); //항상 64 mode로 우선 기동...

            // The region option panel shows for CN, KR or AS with either device type; when the
            // type matches neither, the panel keeps its previous visibility.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                PN_REGION_OP.Visible = (GetText(LB_CFG_REGION).Contains("CN") || GetText(LB_CFG_REGION).Contains("KR") || GetText(LB_CFG_REGION).Contains("AS")) ? true : false;
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                PN_REGION_OP.Visible = (GetText(LB_CFG_REGION).Contains("CN") || GetText(LB_CFG_REGION).Contains("KR") || GetText(LB_CFG_REGION).Contains("AS")) ? true : false;


                // The gateway channel mask width depends on region: US or AU get 268 px, CN gets
                // 322 px, and other regions keep the current width. The CN test runs second, so a
                // region text matching both would end at 322.
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("CN"))
                {
                    if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU"))
                        PN_RF_GWT_CH_MASK.Size = new Size(268, PN_RF_GWT_CH_MASK.Size.Height);
                    if (GetText(LB_CFG_REGION).Contains("CN"))
                        PN_RF_GWT_CH_MASK.Size = new Size(322, PN_RF_GWT_CH_MASK.Size.Height);

                }

            }

            // AS shows both dwell time panels. AU shows only the uplink one, and only for protocol
            // versions other than 1.0.2 and 1.0.3. Every other region hides both. AS is tested
            // first, so it wins if a region text contains both codes.
            if (GetText(LB_CFG_REGION).Contains("AS"))
            {
                PN_UL_DWELL_T.Visible = true;
                PN_DL_DWELL_T.Visible = true;
            }
            else if (GetText(LB_CFG_REGION).Contains("AU"))
            {
                if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                {
                    PN_UL_DWELL_T.Visible = false;
                    PN_DL_DWELL_T.Visible = false;
                }
                else
                {
                    PN_UL_DWELL_T.Visible = true;
                    PN_DL_DWELL_T.Visible = false;
                }
            }
            else
            {
                PN_UL_DWELL_T.Visible = false;
                PN_DL_DWELL_T.Visible = false;
            }

            // This overrides the region result: the dwell panels can appear only on the link log
            // tab.
            if (TAB_MAIN_MENU.SelectedTab != TAB_LINK_LOG)
            {
                PN_UL_DWELL_T.Visible = false;
                PN_DL_DWELL_T.Visible = false;
            }

            // RX2 info is always shown on the link log tab. On the performance tab it is hidden
            // only for a gateway using OTAA, and on all other tabs it is hidden.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                PN_RF_RX2_INFO.Visible = true;
            else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
                PN_RF_RX2_INFO.Visible = (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") && CB_OTAA_ABP.Text.Contains("OTAA")) ? false : true;
            else PN_RF_RX2_INFO.Visible = false;

            setup_key_box_pos();

            // These groups are shown by default here; the device-type branch further down hides
            // the ones that do not apply.
            GR_PROT_MAC_RESP_LINK_ANS.Visible = true;
            GR_PROT_MAC_RESP_JACC.Visible = true;

            VSCR_ADV_CH_INFO.Visible = true;
            GR_RF_CH_INFO.Visible = true;
            GRB_US_CHGRP_CONFIG.Visible = true;

            // For Class B, an end node gets the beacon info panel, and the class B group is sized
            // to end 5 px below it. A gateway hides beacon info and uses a fixed 60 px group. An
            // unmatched type hides the group. Classes other than B hide both class B panels.
            if (GetText(LB_CFG_CLASS).Contains("Class B"))
            {
                GR_PROT_PARM_CLASS_B.Visible = true;
                PN_CLB_RF_PARAM.Visible = true;

                if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    GR_PROT_PARM_CLASS_B.Size = new Size(GR_PROT_PARM_CLASS_B.Size.Width, PN_PROT_BEACON_INFO.Location.Y + PN_PROT_BEACON_INFO.Size.Height + 5);
                    PN_PROT_BEACON_INFO.Visible = true;
                    NUM_PROT_BEACON_PING_PERI.Enabled = true;
                    CB_PROT_BEACON_PING_DR.Enabled = true;
                }
                else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    PN_PROT_BEACON_INFO.Visible = false;
                    NUM_PROT_BEACON_PING_PERI.Enabled = true;
                    CB_PROT_BEACON_PING_DR.Enabled = true;
                    GR_PROT_PARM_CLASS_B.Size = new Size(GR_PROT_PARM_CLASS_B.Size.Width, 60);
                }
                else
                {
                    GR_PROT_PARM_CLASS_B.Visible = false;
                }
            }
            else
            {
                PN_CLB_RF_PARAM.Visible = false;
                GR_PROT_PARM_CLASS_B.Visible = false;
            }
            // The certification tab hides ADR, downlink slot and the offset rows. The CLAA panel
            // is hidden only on the US sub-tab; on other sub-tabs it keeps its visibility.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                PN_PROT_COM_ADR_ONOFF.Visible = false;
                PN_EDT_DL_SLOT.Visible = false;
                PN_FREQ_OFS.Visible = false;
                PN_TIME_OFS.Visible = false;
                PN_SYSCLK_OFS.Visible = false;

                PN_CLAA_MODE.Visible = (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US) ? false : PN_CLAA_MODE.Visible;

                // The channel group config shows on the US sub-tab, on the all sub-tab with an AU
                // or US region, or for Class B or C with an AU or US region on any sub-tab.
                GRB_US_CHGRP_CONFIG.Visible = (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US || (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL && (GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("US"))) || ((GetText(LB_CFG_CLASS).Contains("Class B") || GetText(LB_CFG_CLASS).Contains("Class C")) && (GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("US")))) ? true : false;
            }
            else
            {
                PN_PROT_COM_ADR_ONOFF.Visible = true;
                PN_EDT_DL_SLOT.Visible = true;

                GRB_US_CHGRP_CONFIG.Visible = true;

                PN_FREQ_OFS.Visible = true;
                PN_TIME_OFS.Visible = true;

                // Outside certification, the model text on the serial label picks the RF rows. The
                // first model shows all rows except the system clock offset, the two models tested
                // next show all five, and the last shows only path loss. A label matching none
                // leaves RX gain, path loss and clock offset as they were.
                if (LB_SERIAL.Text.Contains("RWC5020A"))
                {
                    PN_RF_PARAM_RX_GAIN.Visible = true;
                    PN_RF_PARAM_PLOSS.Visible = true;
                    PN_SYSCLK_OFS.Visible = false;
                    PN_FREQ_OFS.Visible = true;
                    PN_TIME_OFS.Visible = true;

                }
                else if (LB_SERIAL.Text.Contains("RWC5020B") || LB_SERIAL.Text.Contains("RWC5020M"))
                {
                    PN_RF_PARAM_RX_GAIN.Visible = true;
                    PN_RF_PARAM_PLOSS.Visible = true;
                    PN_SYSCLK_OFS.Visible = true;
                    PN_FREQ_OFS.Visible = true;
                    PN_TIME_OFS.Visible = true;
                }
                else if (LB_SERIAL.Text.Contains("RWC5021P"))
                {
                    PN_RF_PARAM_RX_GAIN.Visible = false;
                    PN_RF_PARAM_PLOSS.Visible = true;
                    PN_SYSCLK_OFS.Visible = false;
                    PN_FREQ_OFS.Visible = false;
                    PN_TIME_OFS.Visible = false;
                }
            }

            //size tune

            int header_size = 38;
            // Each RF row goes under the row above it with a 1 px overlap so their borders merge.
            // For example, RX gain at Y=20 with height 30 puts path loss at Y=49. When RX gain is
            // hidden, path loss takes its place.
            PN_RF_PARAM_PLOSS.Location = (PN_RF_PARAM_RX_GAIN.Visible == false) ? new Point(PN_RF_PARAM_RX_GAIN.Location.X, PN_RF_PARAM_RX_GAIN.Location.Y) : new Point(PN_RF_PARAM_RX_GAIN.Location.X, PN_RF_PARAM_RX_GAIN.Location.Y + PN_RF_PARAM_RX_GAIN.Size.Height - 1);
            // The clock offset always sits under path loss; the frequency offset skips the clock
            // row when that row is hidden.
            PN_SYSCLK_OFS.Location = new Point(PN_SYSCLK_OFS.Location.X, PN_RF_PARAM_PLOSS.Location.Y + PN_RF_PARAM_PLOSS.Size.Height - 1);
            PN_FREQ_OFS.Location = PN_SYSCLK_OFS.Visible ? new Point(PN_FREQ_OFS.Location.X, PN_SYSCLK_OFS.Location.Y + PN_SYSCLK_OFS.Size.Height - 1) : new Point(PN_FREQ_OFS.Location.X, PN_RF_PARAM_PLOSS.Location.Y + PN_RF_PARAM_PLOSS.Size.Height - 1);
            PN_TIME_OFS.Location = new Point(PN_TIME_OFS.Location.X, PN_FREQ_OFS.Location.Y + PN_FREQ_OFS.Size.Height - 1);

            // Shown for an end node with the 8-channel box checked, or for a gateway in ABP; &&
            // binds tighter than ||, so each pair is tested on its own.
            PN_CHANGE_UL_CH_FREQ.Visible = (GetText(LB_CFG_DUT_TYPE).Contains("END") && CK_ED_8CH.Checked || GetText(LB_CFG_DUT_TYPE).Contains("GATE") && (CB_OTAA_ABP.Text.Contains("ABP"))) ? true : false;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                GR_PROT_PARM_TIME_INFO.Visible = true;
                PN_PROT_EDT_DL_DR.Visible = true;
                PN_PROT_GWT_UL_DR.Visible = false;
                PN_PROT_COM_ADR_ONOFF.Visible = TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI;
                PN_EDT_DL_SLOT.Visible = TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI;

                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                {
                    GR_PROT_MAC_RESP_JACC.Visible = true;
                }
                else
                {
                    GR_PROT_MAC_RESP_JACC.Visible = false;
                }
                GR_PROT_MAC_RESP_DEV_STAT.Visible = false;
                GR_PROT_MAC_RESP_LINK_ANS.Visible = (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) ? false : true;

                // The time offset is hidden for the last model string or on the certification tab.
                PN_TIME_OFS.Visible = (LB_SERIAL.Text.Contains("RWC5021P") || TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) ? false : true;

                PN_GW_CH_LIST_ITEMS.Visible = false;
                PN_UL_CH_LIST_ITEMS.Visible = true;
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATE"))
            {
                // The gateway uplink DR panel replaces the end node downlink DR panel; the two
                // share one location below.
                PN_PROT_EDT_DL_DR.Visible = false;
                PN_PROT_GWT_UL_DR.Visible = true;
                PN_PROT_COM_ADR_ONOFF.Visible = true;

                PN_EDT_DL_SLOT.Visible = false;
                
                // US, AU and CN gateways use the uplink channel list and hide the TX power/channel
                // mask panel. Other regions show that panel and switch to the gateway channel list
                // only in ABP.
                if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AU") || GetText(LB_CFG_REGION).Contains("CN"))
                {
                    PN_GW_CH_LIST_ITEMS.Visible = false;
                    PN_UL_CH_LIST_ITEMS.Visible = true;
                    PN_PERF_TXPOW_CHMASK.Visible = false;
                }
                else
                {
                    PN_PERF_TXPOW_CHMASK.Visible = true;
                    if (CB_OTAA_ABP.Text.Contains("OTAA"))
                    {
                        PN_GW_CH_LIST_ITEMS.Visible = false;
                        PN_UL_CH_LIST_ITEMS.Visible = true;
                    }
                    else
                    {
                        PN_GW_CH_LIST_ITEMS.Visible = true;
                        PN_UL_CH_LIST_ITEMS.Visible = false;
                    }
                }

                // A gateway shows the device status response group instead of join accept and link
                // answer.
                GR_PROT_PARM_TIME_INFO.Visible = false;
                GR_PROT_MAC_RESP_JACC.Visible = false;
                GR_PROT_MAC_RESP_DEV_STAT.Visible = true;
                GR_PROT_MAC_RESP_LINK_ANS.Visible = false;

                PN_TIME_OFS.Visible = false;
            }
            else
            {
                // For an unmatched device type, both response groups are hidden.
                GR_PROT_MAC_RESP_JACC.Visible = false;
                GR_PROT_MAC_RESP_DEV_STAT.Visible = false;
            }

            //LINK
            int header_h, size;
            // The link group height starts from a 15 px header and adds each visible row's full
            // height. For example, the header plus three visible 25 px rows gives 90.
            header_h = 15;
            size = header_h;
            if (PN_RELAY_ACTION_OPT.Visible) size += PN_RELAY_ACTION_OPT.Size.Height;
            if (PN_LINK_NETWORK_TYPE.Visible) size += PN_LINK_NETWORK_TYPE.Size.Height;
            if (PN_PROT_EDT_DL_DR.Visible) size += PN_PROT_EDT_DL_DR.Size.Height;
            if (PN_PROT_GWT_UL_DR.Visible) size += PN_PROT_GWT_UL_DR.Size.Height;
            if (PN_PROT_UPLNK_INTV.Visible) size += PN_PROT_UPLNK_INTV.Size.Height;
            if (PN_PROT_COM_UPLNK_PAYLOARD.Visible) size += PN_PROT_COM_UPLNK_PAYLOARD.Size.Height;
            if (PN_PROT_COM_ADR_ONOFF.Visible) size += PN_PROT_COM_ADR_ONOFF.Size.Height;
            if (PN_EDT_DL_SLOT.Visible) size += PN_EDT_DL_SLOT.Size.Height;
            if (PN_MIC_ERR_DISP.Visible) size += PN_MIC_ERR_DISP.Size.Height;
            if (PN_UL_DWELL_T.Visible) size += PN_UL_DWELL_T.Size.Height;
            if (PN_DL_DWELL_T.Visible) size += PN_DL_DWELL_T.Size.Height;
            GR_PROT_LINK_PARAM.Size = new Size(GR_PROT_LINK_PARAM.Size.Width, size);


            // Rows are chained at X=12 from the header; the network type drops below the relay
            // option only when that option is visible.
            PN_LINK_NETWORK_TYPE.Location = (PN_RELAY_ACTION_OPT.Visible) ? new Point(12, header_h + PN_RELAY_ACTION_OPT.Size.Height) : new Point(12, header_h);
            PN_PROT_EDT_DL_DR.Location = (PN_LINK_NETWORK_TYPE.Visible) ? new Point(12, PN_LINK_NETWORK_TYPE.Location.Y + PN_LINK_NETWORK_TYPE.Size.Height) : new Point(12, header_h);
            PN_PROT_GWT_UL_DR.Location = PN_PROT_EDT_DL_DR.Location;
            // For an end node, the uplink interval hangs under downlink DR with a 1 px overlap;
            // otherwise it hangs under uplink DR with no overlap.
            PN_PROT_UPLNK_INTV.Location = (GetText(LB_CFG_DUT_TYPE).Contains("END")) ? new Point(PN_PROT_UPLNK_INTV.Location.X, PN_PROT_EDT_DL_DR.Location.Y + PN_PROT_EDT_DL_DR.Size.Height - 1) : new Point(PN_PROT_UPLNK_INTV.Location.X, PN_PROT_GWT_UL_DR.Location.Y + PN_PROT_GWT_UL_DR.Size.Height);
            // When a row is hidden, the next row takes that row's location instead of stacking
            // below it, which closes the gap.
            PN_PROT_COM_UPLNK_PAYLOARD.Location = (PN_PROT_UPLNK_INTV.Visible) ? new Point(PN_PROT_COM_UPLNK_PAYLOARD.Location.X, PN_PROT_UPLNK_INTV.Location.Y + PN_PROT_UPLNK_INTV.Size.Height - 1) : PN_PROT_UPLNK_INTV.Location;
            PN_PROT_COM_ADR_ONOFF.Location = (PN_PROT_COM_UPLNK_PAYLOARD.Visible) ? new Point(PN_PROT_COM_ADR_ONOFF.Location.X, PN_PROT_COM_UPLNK_PAYLOARD.Location.Y + PN_PROT_COM_UPLNK_PAYLOARD.Size.Height) : PN_PROT_COM_UPLNK_PAYLOARD.Location;
            PN_EDT_DL_SLOT.Location = new Point(PN_EDT_DL_SLOT.Location.X, PN_PROT_COM_ADR_ONOFF.Location.Y + PN_PROT_COM_ADR_ONOFF.Size.Height - 1);

            //MIC
            PN_MIC_ERR_DISP.Location = (GetText(LB_CFG_DUT_TYPE).Contains("END")) ? new Point(PN_EDT_DL_SLOT.Location.X, PN_EDT_DL_SLOT.Location.Y + PN_EDT_DL_SLOT.Size.Height - 1) : new Point(PN_PROT_COM_ADR_ONOFF.Location.X, PN_PROT_COM_ADR_ONOFF.Location.Y + PN_PROT_COM_ADR_ONOFF.Size.Height - 1);
            //DT
            PN_UL_DWELL_T.Location = new Point(PN_MIC_ERR_DISP.Location.X, PN_MIC_ERR_DISP.Location.Y + PN_MIC_ERR_DISP.Size.Height - 1);
            // The dwell rows always chain under the MIC display; whether they show was decided
            // above.
            PN_DL_DWELL_T.Location = new Point(PN_UL_DWELL_T.Location.X, PN_UL_DWELL_T.Location.Y + PN_UL_DWELL_T.Size.Height - 1);


            // The RF group height is a 38 px header plus each visible row's height less 1 for the
            // shared border. For example, three 30 px rows give 38 + 29 × 3 = 125.
            int h = header_size;
            h = PN_RF_PARAM_RX_GAIN.Visible ? h + PN_RF_PARAM_RX_GAIN.Size.Height - 1 : h;
            h = PN_RF_PARAM_PLOSS.Visible ? h + PN_RF_PARAM_PLOSS.Size.Height - 1 : h;
            h = PN_SYSCLK_OFS.Visible ? h + PN_SYSCLK_OFS.Size.Height - 1 : h;
            h = PN_FREQ_OFS.Visible ? h + PN_FREQ_OFS.Size.Height - 1 : h;
            h = PN_TIME_OFS.Visible ? h + PN_TIME_OFS.Size.Height - 1 : h;
            GR_RF_PARAM.Size = new Size(GR_RF_PARAM.Size.Width, h);

            // The join accept group is fitted to the response option panel plus 3 px, or fixed at
            // 57 px when that panel is hidden.
            if (PN_MAC_RSP_OPT.Visible)
                GR_PROT_MAC_RESP_JACC.Size = new Size(GR_PROT_MAC_RESP_JACC.Size.Width, PN_MAC_RSP_OPT.Location.Y + PN_MAC_RSP_OPT.Size.Height + 3);
            else GR_PROT_MAC_RESP_JACC.Size = new Size(GR_PROT_MAC_RESP_JACC.Size.Width, 57);

            // Groups are stacked 2 px apart. Channel group config goes under the RF group, the
            // link group under the keys group, and class B under the link group.
            GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X, GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);
            GR_PROT_LINK_PARAM.Location = new Point(GR_PROT_LINK_PARAM.Location.X, GR_CONFIG_KEYS.Location.Y + GR_CONFIG_KEYS.Size.Height + 2);
            GR_PROT_PARM_CLASS_B.Location = new Point(GR_PROT_PARM_CLASS_B.Location.X, GR_PROT_LINK_PARAM.Location.Y + GR_PROT_LINK_PARAM.Size.Height + 2);
            // When class B is hidden, the response groups start 2 px below its top instead of
            // below its full height.
            if (GR_PROT_PARM_CLASS_B.Visible)
                GR_PROT_MAC_RESP_JACC.Location = new Point(GR_PROT_MAC_RESP_JACC.Location.X, GR_PROT_PARM_CLASS_B.Location.Y + GR_PROT_PARM_CLASS_B.Size.Height + 2);
            else
                GR_PROT_MAC_RESP_JACC.Location = new Point(GR_PROT_MAC_RESP_JACC.Location.X, GR_PROT_PARM_CLASS_B.Location.Y + 2);

            // Device status shares join accept's location; the device-type branch shows at most
            // one of them.
            GR_PROT_MAC_RESP_DEV_STAT.Location = GR_PROT_MAC_RESP_JACC.Location;

            // Link answer follows join accept when that group is visible; otherwise it takes the
            // shared slot. The time info group then follows link answer in the same way.
            if (GR_PROT_MAC_RESP_JACC.Visible) GR_PROT_MAC_RESP_LINK_ANS.Location = new Point(GR_PROT_MAC_RESP_LINK_ANS.Location.X, GR_PROT_MAC_RESP_JACC.Location.Y + GR_PROT_MAC_RESP_JACC.Size.Height + 2);
            else GR_PROT_MAC_RESP_LINK_ANS.Location = GR_PROT_MAC_RESP_DEV_STAT.Location;

            if (GR_PROT_MAC_RESP_LINK_ANS.Visible) GR_PROT_PARM_TIME_INFO.Location = new Point(GR_PROT_PARM_TIME_INFO.Location.X, GR_PROT_MAC_RESP_LINK_ANS.Location.Y + GR_PROT_MAC_RESP_LINK_ANS.Size.Height + 2);
            else GR_PROT_PARM_TIME_INFO.Location = new Point(GR_PROT_PARM_TIME_INFO.Location.X, GR_PROT_MAC_RESP_LINK_ANS.Location.Y + 2);

            // The advanced parameter panel height is the keys group plus each visible group's
            // height, plus a fixed 40 px.
            int advsize = 0;
            advsize += GR_CONFIG_KEYS.Size.Height;
            if (GR_PROT_LINK_PARAM.Visible) advsize += GR_PROT_LINK_PARAM.Size.Height;
            if (GR_PROT_PARM_CLASS_B.Visible) advsize += GR_PROT_PARM_CLASS_B.Size.Height;
            if (GR_PROT_MAC_RESP_JACC.Visible) advsize += GR_PROT_MAC_RESP_JACC.Size.Height;
            if (GR_PROT_MAC_RESP_DEV_STAT.Visible) advsize += GR_PROT_MAC_RESP_DEV_STAT.Size.Height;
            if (GR_PROT_MAC_RESP_LINK_ANS.Visible) advsize += GR_PROT_MAC_RESP_LINK_ANS.Size.Height;
            if (GR_PROT_PARM_TIME_INFO.Visible) advsize += GR_PROT_PARM_TIME_INFO.Size.Height;

            PN_ADV_PARM.Size = new Size(PN_ADV_PARM.Size.Width, advsize + 40);
            // Puts the scroll bar above the resized panel in z-order.
            VSCR_ADV_PARM.BringToFront();

            // The channel sub-info height sums the visible RX2, CN RX and class B RF panels. CN RX
            // goes under RX2, and class B RF goes 3 px under CN RX.
            int ch_sub_info_h = 0;

            if (PN_RF_RX2_INFO.Visible) ch_sub_info_h += PN_RF_RX2_INFO.Size.Height;
            if (PN_RF_CN_RXC_INFO.Visible) ch_sub_info_h += PN_RF_CN_RXC_INFO.Size.Height;
            if (PN_CLB_RF_PARAM.Visible) ch_sub_info_h += PN_CLB_RF_PARAM.Size.Height;

            if (PN_RF_RX2_INFO.Visible)
                PN_RF_CN_RXC_INFO.Location = new Point(PN_RF_RX2_INFO.Location.X, PN_RF_RX2_INFO.Location.Y + PN_RF_RX2_INFO.Size.Height);
            else PN_RF_CN_RXC_INFO.Location = PN_RF_RX2_INFO.Location;

            if (PN_RF_CN_RXC_INFO.Visible) PN_CLB_RF_PARAM.Location = new Point(PN_RF_CN_RXC_INFO.Location.X, PN_RF_CN_RXC_INFO.Location.Y + PN_RF_CN_RXC_INFO.Size.Height + 3);
            else PN_CLB_RF_PARAM.Location = PN_RF_CN_RXC_INFO.Location;

            // The container gets 5 px extra, and the channel list starts 3 px below it, shifted 10
            // px left.
            PN_PARAM_CH_SUB_INFO.Size = new Size(PN_PARAM_CH_SUB_INFO.Size.Width, ch_sub_info_h + 5);
            PN_RF_CH_LIST.Location = new Point(PN_PARAM_CH_SUB_INFO.Location.X - 10, PN_PARAM_CH_SUB_INFO.Location.Y + PN_PARAM_CH_SUB_INFO.Size.Height + 3);

            int sz;
            sz = 0;
            // The channel list height follows the uplink list items: +55 when the frequency change
            // panel shows, +25 otherwise. The gateway list is given a fixed 307 px width and the
            // uplink list's height, so either list fits the same box.
            if (PN_CHANGE_UL_CH_FREQ.Visible) PN_RF_CH_LIST.Size = new Size(PN_RF_CH_LIST.Size.Width, PN_UL_CH_LIST_ITEMS.Size.Height + 55);
            else PN_RF_CH_LIST.Size = new Size(PN_RF_CH_LIST.Size.Width, PN_UL_CH_LIST_ITEMS.Size.Height + 25);
            PN_GW_CH_LIST_ITEMS.Size = new Size(307, PN_UL_CH_LIST_ITEMS.Size.Height);
            if (PN_CLB_RF_PARAM.Visible) sz += PN_PARAM_CH_SUB_INFO.Size.Height;
            if (PN_RF_CH_LIST.Visible) sz += PN_RF_CH_LIST.Size.Height;

            // The channel info group sits under the channel group config when that is visible, or
            // takes its Y otherwise. Its height reaches 5 px past the bottom of the channel list,
            // and the relay group matches its width and sits 5 px below it.
            if (GRB_US_CHGRP_CONFIG.Visible)
                GR_RF_CH_INFO.Location = new Point(GR_RF_CH_INFO.Location.X, GRB_US_CHGRP_CONFIG.Location.Y + GRB_US_CHGRP_CONFIG.Size.Height);
            else
                GR_RF_CH_INFO.Location = new Point(GR_RF_CH_INFO.Location.X, GRB_US_CHGRP_CONFIG.Location.Y);
            GR_RF_CH_INFO.Size = new Size(GRB_US_CHGRP_CONFIG.Size.Width, PN_RF_CH_LIST.Location.Y + PN_RF_CH_LIST.Size.Height + 5);
            GRB_RELAY_PARAM.Size = new Size(GR_RF_CH_INFO.Size.Width, GRB_RELAY_PARAM.Size.Height);
            GRB_RELAY_PARAM.Location = new Point(GRB_RELAY_PARAM.Location.X, GR_RF_CH_INFO.Location.Y + GR_RF_CH_INFO.Size.Height + 5);

            // header_size is reused here as the channel-side total. Visible group heights plus 235
            // px set the advanced channel panel height.
            header_size = 0;
            if (GR_RF_PARAM.Visible) header_size += GR_RF_PARAM.Size.Height;
            if (GRB_US_CHGRP_CONFIG.Visible) header_size += GRB_US_CHGRP_CONFIG.Size.Height;
            if (GR_RF_CH_INFO.Visible) header_size += GR_RF_CH_INFO.Size.Height;
            if (GRB_RELAY_PARAM.Visible) header_size += GRB_RELAY_PARAM.Size.Height;
            if (PN_CLB_RF_PARAM.Visible) sz += PN_CLB_RF_PARAM.Size.Height;

            PN_ADV_CH.Size = new Size(PN_ADV_CH.Size.Width, header_size + 235);
            // Two panels get fixed heights, and both scroll bars are 12 px wide, matching
            // PN_ADV_PARM_EXT's height.
            panel20.Size = new Size(panel20.Size.Width, 503);
            PN_PERF_TEST_CONFIG.Size = new Size(PN_PERF_TEST_CONFIG.Size.Width, 514);
            VSCR_ADV_CH_INFO.Size = new Size(12, PN_ADV_PARM_EXT.Size.Height);
            VSCR_ADV_PARM.Size = new Size(12, PN_ADV_PARM_EXT.Size.Height);

            // The network ID is editable only for end nodes.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                NUM_PROT_NET_ID.Enabled = true;
                GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X, GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);
            }
            else
            {
                GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X, GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);
                NUM_PROT_NET_ID.Enabled = false;
            }

            // Applies the same device-type and join-mode rules to the channel mask entry.
            set_NUM_PERF_CH_MASK_en();

            // Runs while the guard flag is still 1, so any layout call it triggers returns early.
            resize_mfg_window();

            rwc.gChanging_conf_params_flag = 0;
        }

        /// <summary>
        /// The channel mask entry is always editable for an end node. For any other type, including
        /// an unmatched one, it is disabled in OTAA and editable otherwise.
        /// </summary>
        private void set_NUM_PERF_CH_MASK_en()
        {
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                NUM_PERF_CH_MASK.Enabled = true;
            }
            else
            {
                NUM_PERF_CH_MASK.Enabled = (CB_OTAA_ABP.Text.Contains("OTAA")) ? false : true;
            }
        }

        /// <summary>
        /// Shows and enables the script panel together with its editor; set_mac_script_dis reverses
        /// all three settings.
        /// </summary>
        private void set_mac_script_en()
        {
            PN_MAC_SCRIPT.Visible = true;
            PN_MAC_SCRIPT.Enabled = true;
            PN_MAC_SCRIPT_EDIT.Enabled = true;
        }

        private void set_mac_script_dis()
        {
            PN_MAC_SCRIPT.Visible = false;
            PN_MAC_SCRIPT.Enabled = false;
            PN_MAC_SCRIPT_EDIT.Enabled = false;
        }

        /// <summary>
        /// Switches the link tab between the end node and gateway MAC command boxes, so only one
        /// set is visible. The first box of the chosen set is hidden while user-defined MAC is
        /// checked. An unmatched device type disables the script and leaves every box as it was.
        /// The link analysis display is refreshed on every path.
        /// </summary>
        private void setup_mac_cmd_send_opt_in_linktab()
        {
            // The user payload panel is hidden on every call.
            PN_USER_PAYLOAD_1.Visible = false;

            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                set_mac_script_en();
                CB_UTIL_GWT_MAC_CMD_2.Visible = false;
                CB_UTIL_GWT_MAC_CMD_3.Visible = false;
                CB_UTIL_GWT_MAC_CMD_1.Visible = false;

                CB_UTIL_EDT_MAC_CMD_2.Visible = true;
                CB_UTIL_EDT_MAC_CMD_3.Visible = true;
                CB_UTIL_EDT_MAC_CMD_1.Visible = (CK_USER_DEFINED_MAC.Checked) ? false : true;

                // Parameters for all three commands are set even when the first box is hidden.
                set_edt_mac_cmd_1_params();
                set_edt_mac_cmd_2_params();
                set_edt_mac_cmd_3_params();

                
            }
            else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                set_mac_script_dis();
                CB_UTIL_EDT_MAC_CMD_2.Visible = false;
                CB_UTIL_EDT_MAC_CMD_3.Visible = false;
                CB_UTIL_EDT_MAC_CMD_1.Visible = false;

                CB_UTIL_GWT_MAC_CMD_2.Visible = true;
                CB_UTIL_GWT_MAC_CMD_3.Visible = true;
                CB_UTIL_GWT_MAC_CMD_1.Visible = (CK_USER_DEFINED_MAC.Checked) ? false : true;

                set_gwt_mac_cmd_1_params();
                set_gwt_mac_cmd_2_params();
                set_gwt_mac_cmd_3_params();
            }
            else set_mac_script_dis();

            setup_link_ana_display();
        }
    }
}
