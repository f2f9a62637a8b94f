/*
 * Recomputes which configuration panels and group boxes are visible, then stacks the visible ones
 * and sizes their containers, all from the current text of the DUT type, class, region, LoRa
 * version, activation mode and serial labels, plus the selected tabs. setup_cfg_win_params_and_pos
 * does this in one pass guarded by Module1.gChanging_conf_params_flag, so a nested call made while
 * it runs returns at once. The order is visibility first, then placement, then height sums: each
 * control's Location is chained from the one above it, and each container's height is the sum of
 * its visible children. setup_key_box_pos runs before the protocol area is placed, because
 * GR_PROT_LINK_PARAM is positioned under GR_CONFIG_KEYS. resize_mfg_window runs at the end, once
 * every size here is set.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using System.Drawing.Text;
using Newtonsoft.Json;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;

using SQLite_to_SQLServer;
using static LoRa.Form1;
namespace LoRa
{
    public partial class Form1 : Form
    {






        #region window size set


        /// <summary>
        /// Call this again after any change to the labels, combo boxes or tabs it reads. The height
        /// sums read Visible back, and the WinForms getter also returns false while a parent is
        /// hidden, so those sums count only what is actually displayed.
        /// </summary>
        private void setup_cfg_win_params_and_pos()
        {
            // Re-entrancy guard. Setting Visible, Size or Location below can raise control events,
            // and any call that arrives while the flag is 1 returns without changing the layout.
            if (Module1.gChanging_conf_params_flag == 1)
                return;

            // Set before the first control change and cleared only on the method's last line, so
            // every nested call during the pass is ignored.
            Module1.gChanging_conf_params_flag = 1;

            if (CB_GWT_UL_PERIODIC.Text.Contains("CONFIRMED"))
            {
                PN_PROT_COM_UPLNK_PAYLOARD.Visible = true;
            }
            else
            {
                PN_PROT_COM_UPLNK_PAYLOARD.Visible = false;
            }

            // This test runs after the periodic-uplink check, so it decides the payload panel's
            // final visibility. Any class-B downlink period text without NONE shows the panel.
            if (CB_CLB_PERIOD_DOWN.Text.Contains("NONE"))
            {
                PN_PROT_COM_UPLNK_PAYLOARD.Visible = false;
            }
            else
            {
                PN_PROT_COM_UPLNK_PAYLOARD.Visible = true;
            }

            // Only an end device in Class A hides the uplink interval row. Gateways, and end
            // devices in Class B or C, keep it visible.
            if (LB_CFG_DUT_TYPE.Text.Contains("END")
                && LB_CFG_CLASS.Text.Contains("Class A"))
            {
                PN_PROT_UPLNK_INTV.Visible = false;
            }
            else
            {
                PN_PROT_UPLNK_INTV.Visible = true;
            }

            if (LB_CFG_DUT_TYPE.Text.Contains("END")
                && LB_CFG_CLASS.Text.Contains("Class A"))
            {
                PN_PROT_UPLNK_INTV.Visible = false;
            }
            else
            {
                PN_PROT_UPLNK_INTV.Visible = true;
            }



            //===============================================
            // Calc. Region Config Area [PN_RF_PARAM]
            //===============================================
            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                // Region labels are matched by substring, so a label such as "AS923" shows the
                // region-option panel and "EU868" hides it.
                if (LB_CFG_REGION.Text.Contains("CN") || LB_CFG_REGION.Text.Contains("KR") || LB_CFG_REGION.Text.Contains("AS"))
                    PN_REGION_OP.Visible = true;
                else
                    PN_REGION_OP.Visible = false;

                // An end device in a US, AU or CN region gets the channel-group item. The gateway
                // channel-mask panel is always hidden on the end-device branch.
                if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN"))
                    PN_CH_GRP_ITEM.Visible = true;
                else
                    PN_CH_GRP_ITEM.Visible = false;

                PN_RF_GWT_CH_MASK.Visible = false;
            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (LB_CFG_REGION.Text.Contains("CN") || LB_CFG_REGION.Text.Contains("KR") || LB_CFG_REGION.Text.Contains("AS"))
                    PN_REGION_OP.Visible = true;
                else
                    PN_REGION_OP.Visible = false;

                if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN"))
                {
                    // A gateway in a US, AU or CN region shows the channel-mask panel with masks 3
                    // to 5 and hides the channel-group item, which the end-device branch would
                    // have used instead.
                    PN_RF_GWT_CH_MASK.Visible = true;
                    PN_CHMASK_3.Visible = true;
                    PN_CHMASK_4.Visible = true;
                    PN_CHMASK_5.Visible = true;
                    PN_CH_GRP_ITEM.Visible = false;

                    // Only the width changes; the mask panel keeps its current height. US and AU
                    // use 272 pixels.
                    if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU"))
                    {
                        PN_RF_GWT_CH_MASK.Size = new Size(272, PN_RF_GWT_CH_MASK.Size.Height);
                    }

                    // CN uses the wider 326-pixel mask panel.
                    if (LB_CFG_REGION.Text.Contains("CN"))
                    {
                        PN_RF_GWT_CH_MASK.Size = new Size(326, PN_RF_GWT_CH_MASK.Size.Height);
                    }
                }
                else
                {
                    PN_RF_GWT_CH_MASK.Visible = false;
                    PN_CH_GRP_ITEM.Visible = false;
                }
            }
            // Dwell-time rows: AS shows both rows. AU shows only the uplink row, and shows neither
            // for LoRa versions 1.0.2 or 1.0.3. Every other region hides both.
            if (LB_CFG_REGION.Text.Contains("AS"))
            {
                PN_UL_DWELL_T.Visible = true;
                PN_DL_DWELL_T.Visible = true;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                // Version text is matched by substring, so "1.0.2" or "1.0.3" anywhere in the
                // label hides both rows for AU.
                if (LB_CFG_LORA_VER.Text.Contains("1.0.2") || LB_CFG_LORA_VER.Text.Contains("1.0.3"))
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

            // This overrides the region result above: the dwell rows appear only when the link-log
            // tab is selected.
            if (TAB_MAIN_MENU.SelectedTab != TAB_LINK_LOG)
            {
                PN_UL_DWELL_T.Visible = false;
                PN_DL_DWELL_T.Visible = false;
            }


            // The RX2 info panel follows the same tab rule. Its visibility feeds the
            // frequency-area height sum further down.
            if (TAB_MAIN_MENU.SelectedTab == TAB_LINK_LOG)
                PN_RF_RX2_INFO.Visible = true;
            else
                PN_RF_RX2_INFO.Visible = false;


            //=====================================================
            // Set the Layout and Position of Key Box
            //=====================================================
            setup_key_box_pos();

            //===============================================
            // Calc. PROTOCOL Config Area [GR_PROT_LINK_PARAM]
            //===============================================
            GR_PROT_MAC_RESP_LINK_ANS.Visible = true;
            // These groups start visible on every pass. The DUT-type branches below may hide the
            // MAC response groups again.
            GR_PROT_MAC_RESP_JACC.Visible = true;
            VSCR_ADV_CH_INFO.Visible = true;
            GR_RF_CH_INFO.Visible = true;

            // Class B shows its parameter group and its RF panel. For an end device, the group
            // height follows the beacon panel. A gateway gets a fixed 60-pixel height with the
            // beacon panel hidden. Any other DUT type hides the group.
            if (LB_CFG_CLASS.Text.Contains("Class B"))
            {
                GR_PROT_PARM_CLASS_B.Visible = true;
                PN_CLB_RF_PARAM.Visible = true;

                if (LB_CFG_DUT_TYPE.Text.Contains("END"))
                {
                    // The group ends 5 pixels below the beacon panel. For example, a beacon panel
                    // at Y 20 with height 30 gives a group height of 55.
                    GR_PROT_PARM_CLASS_B.Size = new Size(GR_PROT_PARM_CLASS_B.Size.Width, PN_PROT_BEACON_INFO.Location.Y + PN_PROT_BEACON_INFO.Size.Height + 5);
                    PN_PROT_BEACON_INFO.Visible = true;
                    NUM_PROT_BEACON_PING_PERI.Enabled = true;
                    CB_PROT_BEACON_PING_DR.Enabled = true;
                }
                else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
                {
                    PN_PROT_BEACON_INFO.Visible = false;
                    NUM_PROT_BEACON_PING_PERI.Enabled = true;
                    CB_PROT_BEACON_PING_DR.Enabled = true;

                    GR_PROT_PARM_CLASS_B.Size = new Size(GR_PROT_PARM_CLASS_B.Size.Width, 60);
                }
                else
                    GR_PROT_PARM_CLASS_B.Visible = false;
            }
            else
            {
                PN_CLB_RF_PARAM.Visible = false;
                GR_PROT_PARM_CLASS_B.Visible = false;
            }

            //===============================================
            // Calc. Advanced Config Area [PN_ADV_PARM]
            //===============================================

            if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
            {
                // On the certification tab, the ADR, downlink slot and offset rows are hidden
                // regardless of instrument.
                PN_PROT_COM_ADR_ONOFF.Visible = false;
                PN_EDT_DL_SLOT.Visible = false;
                PN_FREQ_OFS.Visible = false;
                PN_TIME_OFS.Visible = false;
                PN_SYSCLK_OFS.Visible = false;
                // The CLAA panel is forced hidden only on the US certification sub-tab. On other
                // sub-tabs it keeps whatever visibility it already had.
                PN_CLAA_MODE.Visible = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US ? false : PN_CLAA_MODE.Visible;
                // The US channel-group box is shown on the US sub-tab. It is also shown on the
                // all-regions sub-tab when the region contains AU or US, and hidden in every other
                // case.
                GRB_US_CHGRP_CONFIG.Visible = TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US ? true : ((TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL && (LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("US"))) ? true : false);
            }
            else
            {
                // Outside the certification tab, these rows are shown first. The serial checks
                // below then refine RX gain, path loss and the clock and offset rows per
                // instrument.
                PN_PROT_COM_ADR_ONOFF.Visible = true;
                PN_EDT_DL_SLOT.Visible = true;
                GRB_US_CHGRP_CONFIG.Visible = true;
                PN_FREQ_OFS.Visible = true;
                PN_TIME_OFS.Visible = true;

                // Serial numbers are matched by substring. A serial matching none of the three
                // leaves RX gain, path loss and SYSCLK visibility as they were before this pass.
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

            //---------------------------
            // [START] Position of sub item in PN_ADV_PARM 
            // Decide the position of PN_RF_PARAM_PLOSS
            if (PN_RF_PARAM_RX_GAIN.Visible == false)
            {
                // With RX gain hidden, path loss moves up into its slot. Otherwise path loss sits
                // just below it, overlapping by 1 pixel so the borders share a line. For example,
                // RX gain at Y 20 with height 30 puts path loss at Y 49.
                PN_RF_PARAM_PLOSS.Location = new Point(PN_RF_PARAM_RX_GAIN.Location.X, PN_RF_PARAM_RX_GAIN.Location.Y);
            }
            else
            {
                PN_RF_PARAM_PLOSS.Location = new Point(PN_RF_PARAM_RX_GAIN.Location.X, PN_RF_PARAM_RX_GAIN.Location.Y + PN_RF_PARAM_RX_GAIN.Size.Height - 1);
            }

            // Decide the position of PN_ADV_PARM_SYSCLK_OFS

            PN_SYSCLK_OFS.Location = new Point(PN_SYSCLK_OFS.Location.X, PN_RF_PARAM_PLOSS.Location.Y + PN_RF_PARAM_PLOSS.Size.Height - 1);
            // SYSCLK is always placed under path loss. The frequency-offset row goes under SYSCLK
            // when SYSCLK is shown, and otherwise takes SYSCLK's slot.
            if (PN_SYSCLK_OFS.Visible == true)
                PN_FREQ_OFS.Location = new Point(PN_FREQ_OFS.Location.X, PN_SYSCLK_OFS.Location.Y + PN_SYSCLK_OFS.Size.Height - 1);
            else
                PN_FREQ_OFS.Location = new Point(PN_FREQ_OFS.Location.X, PN_RF_PARAM_PLOSS.Location.Y + PN_RF_PARAM_PLOSS.Size.Height - 1);

            // The time-offset row always follows the frequency-offset row, with the same 1-pixel
            // overlap.
            PN_TIME_OFS.Location = new Point(PN_TIME_OFS.Location.X, PN_FREQ_OFS.Location.Y + PN_FREQ_OFS.Size.Height - 1);

            //---------------------------
            // [END] Position of sub item in PN_ADV_PARM 

            // Region POrt / ChMask


            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                // End-device branch. The ADR and downlink-slot rows are set again from the tab
                // here, which overrides the values set in the advanced-area block above.
                GR_PROT_PARM_TIME_INFO.Visible = true;
                PN_PROT_EDT_DL_DR.Visible = true;
                PN_PROT_GWT_UL_DR.Visible = false;
                PN_PROT_COM_ADR_ONOFF.Visible = TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI;
                PN_EDT_DL_SLOT.Visible = TAB_MAIN_MENU.SelectedTab != TAB_LORA_CERTI;


                // The join-accept response group applies only to OTAA activation, so ABP hides it.
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                {
                    GR_PROT_MAC_RESP_JACC.Visible = true;
                }
                else
                {
                    GR_PROT_MAC_RESP_JACC.Visible = false;
                }

                GR_PROT_MAC_RESP_DEV_STAT.Visible = false;
                if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                    GR_PROT_MAC_RESP_LINK_ANS.Visible = false; // Cert Tab일때는 그룹박스를 숨긴다
                else
                    GR_PROT_MAC_RESP_LINK_ANS.Visible = true;


                // The time-offset row is hidden for RWC5021P and on the certification tab, and
                // shown otherwise. This replaces the serial-based value set earlier.
                if (LB_SERIAL.Text.Contains("RWC5021P"))
                    PN_TIME_OFS.Visible = false;
                else
                {
                    if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
                        PN_TIME_OFS.Visible = false;
                    else
                        PN_TIME_OFS.Visible = true;
                }

                // End devices always show the uplink channel list rather than the gateway list.
                PN_GW_CH_LIST_ITEMS.Visible = false;
                PN_UL_CH_LIST_ITEMS.Visible = true;

            }
            else if (LB_CFG_DUT_TYPE.Text.Contains("GATE"))
            {
                // "GATE" also matches "GATEWAY". Gateways show the uplink data-rate row instead of
                // the downlink one, and never show the downlink-slot row.
                PN_PROT_EDT_DL_DR.Visible = false;
                PN_PROT_GWT_UL_DR.Visible = true;
                PN_PROT_COM_ADR_ONOFF.Visible = true;
                PN_EDT_DL_SLOT.Visible = false;

                // A US, AU or CN gateway uses the uplink channel list and hides the
                // TX-power/channel-mask panel. Other regions show that panel, then pick the list
                // by activation mode: OTAA gets the uplink list, ABP gets the gateway list.
                if (LB_CFG_REGION.Text.Contains("US") || LB_CFG_REGION.Text.Contains("AU") || LB_CFG_REGION.Text.Contains("CN"))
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

                // A gateway shows the device-status response group in place of join accept and
                // link answer, and drops the time-info group and the time-offset row.
                GR_PROT_PARM_TIME_INFO.Visible = false;
                GR_PROT_MAC_RESP_JACC.Visible = false;
                GR_PROT_MAC_RESP_DEV_STAT.Visible = true;
                GR_PROT_MAC_RESP_LINK_ANS.Visible = false;
                PN_TIME_OFS.Visible = false;
            }
            else
            {
                // A DUT type matching neither branch hides both of these response groups. Link
                // answer keeps the visible state set earlier.
                GR_PROT_MAC_RESP_JACC.Visible = false;
                GR_PROT_MAC_RESP_DEV_STAT.Visible = false;
            }

            #region //Region Config Panel Set

            // The base height is 35 before any row is added. Each visible row adds its full
            // height. For example, with only two 30-pixel rows visible, the group becomes 95
            // pixels tall.
            int Sum = 35;
            if (PN_PROT_EDT_DL_DR.Visible == true)
                Sum += PN_PROT_EDT_DL_DR.Size.Height;
            if (PN_PROT_GWT_UL_DR.Visible == true)
                Sum += PN_PROT_GWT_UL_DR.Size.Height;
            if (PN_PROT_UPLNK_INTV.Visible == true)
                Sum += PN_PROT_UPLNK_INTV.Size.Height;
            if (PN_PROT_COM_UPLNK_PAYLOARD.Visible == true)
                Sum += PN_PROT_COM_UPLNK_PAYLOARD.Size.Height;
            if (PN_PROT_COM_ADR_ONOFF.Visible == true)
                Sum += PN_PROT_COM_ADR_ONOFF.Size.Height;
            if (PN_EDT_DL_SLOT.Visible == true)
                Sum += PN_EDT_DL_SLOT.Size.Height;
            if (PN_MIC_ERR_DISP.Visible == true)
                Sum += PN_MIC_ERR_DISP.Size.Height;
            if (PN_UL_DWELL_T.Visible == true)
                Sum += PN_UL_DWELL_T.Size.Height;
            if (PN_DL_DWELL_T.Visible == true)
                Sum += PN_DL_DWELL_T.Size.Height;
            GR_PROT_LINK_PARAM.Size = new Size(GR_PROT_LINK_PARAM.Size.Width, Sum);


            // The row chain starts under whichever data-rate row the DUT type uses. The end-device
            // side overlaps by 1 pixel; the gateway side does not.
            if (LB_CFG_DUT_TYPE.Text.Contains("END") == true)
                PN_PROT_UPLNK_INTV.Location = new Point(PN_PROT_UPLNK_INTV.Location.X, PN_PROT_EDT_DL_DR.Location.Y + PN_PROT_EDT_DL_DR.Size.Height - 1);
            else
                PN_PROT_UPLNK_INTV.Location = new Point(PN_PROT_UPLNK_INTV.Location.X, PN_PROT_GWT_UL_DR.Location.Y + PN_PROT_GWT_UL_DR.Size.Height);

            // The payload row sits under the interval row with a 2-pixel overlap. When the
            // interval row is hidden, the payload row takes its slot.
            if (PN_PROT_UPLNK_INTV.Visible == true)
                PN_PROT_COM_UPLNK_PAYLOARD.Location = new Point(PN_PROT_COM_UPLNK_PAYLOARD.Location.X, PN_PROT_UPLNK_INTV.Location.Y + PN_PROT_UPLNK_INTV.Size.Height - 2);
            else
                PN_PROT_COM_UPLNK_PAYLOARD.Location = new Point(PN_PROT_UPLNK_INTV.Location.X, PN_PROT_UPLNK_INTV.Location.Y);

            // The ADR row goes under the payload row, or takes the payload row's location when the
            // payload row is hidden. That location may itself be the interval row's slot.
            if (PN_PROT_COM_UPLNK_PAYLOARD.Visible == true)
                PN_PROT_COM_ADR_ONOFF.Location = new Point(PN_PROT_COM_ADR_ONOFF.Location.X, PN_PROT_COM_UPLNK_PAYLOARD.Location.Y + PN_PROT_COM_UPLNK_PAYLOARD.Size.Height);
            else
                PN_PROT_COM_ADR_ONOFF.Location = PN_PROT_COM_UPLNK_PAYLOARD.Location;

            // The downlink-slot row is always placed after ADR, even when the slot row is hidden.
            PN_EDT_DL_SLOT.Location = new Point(PN_EDT_DL_SLOT.Location.X, PN_PROT_COM_ADR_ONOFF.Location.Y + PN_PROT_COM_ADR_ONOFF.Size.Height - 1);

            // End devices stack the MIC error row under the downlink slot. Gateways hide that
            // slot, so their MIC row goes directly under ADR.
            if (LB_CFG_DUT_TYPE.Text.Contains("END") == true)
                PN_MIC_ERR_DISP.Location = new Point(PN_EDT_DL_SLOT.Location.X, PN_EDT_DL_SLOT.Location.Y + PN_EDT_DL_SLOT.Size.Height - 1);
            else
                PN_MIC_ERR_DISP.Location = new Point(PN_PROT_COM_ADR_ONOFF.Location.X, PN_PROT_COM_ADR_ONOFF.Location.Y + PN_PROT_COM_ADR_ONOFF.Size.Height - 1);

            // Both dwell rows chain below the MIC row. They are last in the stack, so hiding them
            // moves nothing else.
            PN_UL_DWELL_T.Location = new Point(PN_MIC_ERR_DISP.Location.X, PN_MIC_ERR_DISP.Location.Y + PN_MIC_ERR_DISP.Size.Height - 1);
            PN_DL_DWELL_T.Location = new Point(PN_UL_DWELL_T.Location.X, PN_UL_DWELL_T.Location.Y + PN_UL_DWELL_T.Size.Height - 1);

            #endregion

            #region //PN_ADV Panel Set
            // The base height is 38. Each visible row adds its height minus 1, matching the
            // 1-pixel overlaps used when placing them. For example, two visible 30-pixel rows give
            // 38 + 29 + 29 = 96.
            int SumHeight = 38;

            //--------------------
            // Region Info.
            if (PN_RF_PARAM_RX_GAIN.Visible == true)
                SumHeight = SumHeight + PN_RF_PARAM_RX_GAIN.Size.Height - 1;

            if (PN_RF_PARAM_PLOSS.Visible == true)
                SumHeight = SumHeight + PN_RF_PARAM_PLOSS.Size.Height - 1;


            if (PN_SYSCLK_OFS.Visible == true)
                SumHeight = SumHeight + PN_SYSCLK_OFS.Size.Height - 1;

            if (PN_FREQ_OFS.Visible == true)
                SumHeight = SumHeight + PN_FREQ_OFS.Size.Height - 1;

            if (PN_TIME_OFS.Visible == true)
                SumHeight = SumHeight + PN_TIME_OFS.Size.Height - 1;

            // Only the height is recomputed; the width is kept.
            GR_RF_PARAM.Size = new Size(GR_RF_PARAM.Size.Width, SumHeight);

            // Port / ChMask
            if (PN_MAC_RSP_OPT.Visible == true)
                GR_PROT_MAC_RESP_JACC.Size = new Size(GR_PROT_MAC_RESP_JACC.Size.Width, PN_MAC_RSP_OPT.Location.Y + PN_MAC_RSP_OPT.Size.Height + 3);
            else
                GR_PROT_MAC_RESP_JACC.Size = new Size(GR_PROT_MAC_RESP_JACC.Size.Width, 57);

            // Sub Ch. Info on CHPAGE
            GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X, GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);
            // GR_CONFIG_KEYS has already been sized by setup_key_box_pos. That is why the key box
            // is laid out before this point: the link-parameter group is placed 2 pixels below it.
            GR_PROT_LINK_PARAM.Location = new Point(GR_PROT_LINK_PARAM.Location.X, GR_CONFIG_KEYS.Location.Y + GR_CONFIG_KEYS.Size.Height + 2);

            // Each group is placed 2 pixels below the one above it. A hidden class-B group leaves
            // join accept at its own top plus 2, so no empty gap remains.
            GR_PROT_PARM_CLASS_B.Location = new Point(GR_PROT_PARM_CLASS_B.Location.X, GR_PROT_LINK_PARAM.Location.Y + GR_PROT_LINK_PARAM.Size.Height + 2);
            if (GR_PROT_PARM_CLASS_B.Visible == true)
                GR_PROT_MAC_RESP_JACC.Location = new Point(GR_PROT_MAC_RESP_JACC.Location.X, GR_PROT_PARM_CLASS_B.Location.Y + GR_PROT_PARM_CLASS_B.Size.Height + 2);
            else
                GR_PROT_MAC_RESP_JACC.Location = new Point(GR_PROT_MAC_RESP_JACC.Location.X, GR_PROT_PARM_CLASS_B.Location.Y + 2);

            // Sharing one slot works because every DUT-type branch above leaves at most one of
            // these two groups visible.
            GR_PROT_MAC_RESP_DEV_STAT.Location = GR_PROT_MAC_RESP_JACC.Location;  // Put 'MAC Dev Stat' GroupBox on the location of 'MAC Join Accept' GroupBox.



            // With join accept hidden, link answer takes the shared join-accept/device-status
            // slot.
            if (GR_PROT_MAC_RESP_JACC.Visible == true)
                GR_PROT_MAC_RESP_LINK_ANS.Location = new Point(GR_PROT_MAC_RESP_LINK_ANS.Location.X, GR_PROT_MAC_RESP_JACC.Location.Y + GR_PROT_MAC_RESP_JACC.Size.Height + 2);
            else
                GR_PROT_MAC_RESP_LINK_ANS.Location = GR_PROT_MAC_RESP_DEV_STAT.Location;

            // Time info follows link answer. If link answer is hidden, time info is placed 2
            // pixels below where link answer would have been.
            if (GR_PROT_MAC_RESP_LINK_ANS.Visible == true)
                GR_PROT_PARM_TIME_INFO.Location = new Point(GR_PROT_PARM_TIME_INFO.Location.X, GR_PROT_MAC_RESP_LINK_ANS.Location.Y + GR_PROT_MAC_RESP_LINK_ANS.Size.Height + 2);
            else
                GR_PROT_PARM_TIME_INFO.Location = new Point(GR_PROT_PARM_TIME_INFO.Location.X, GR_PROT_MAC_RESP_LINK_ANS.Location.Y + 2);


            // The advanced panel's height is the key group plus every visible group below it, with
            // 40 pixels added at the end.
            int SumHei = 0;
            SumHei = SumHei + GR_CONFIG_KEYS.Size.Height;

            if (GR_PROT_LINK_PARAM.Visible == true)
                SumHei = SumHei + GR_PROT_LINK_PARAM.Size.Height;

            if (GR_PROT_PARM_CLASS_B.Visible == true)
                SumHei = SumHei + GR_PROT_PARM_CLASS_B.Size.Height;

            if (GR_PROT_MAC_RESP_JACC.Visible == true)
                SumHei = SumHei + GR_PROT_MAC_RESP_JACC.Size.Height;

            if (GR_PROT_MAC_RESP_DEV_STAT.Visible == true)
                SumHei = SumHei + GR_PROT_MAC_RESP_DEV_STAT.Size.Height;

            if (GR_PROT_MAC_RESP_LINK_ANS.Visible == true)
                SumHei = SumHei + GR_PROT_MAC_RESP_LINK_ANS.Size.Height;

            if (GR_PROT_PARM_TIME_INFO.Visible == true)
                SumHei = SumHei + GR_PROT_PARM_TIME_INFO.Size.Height;

            PN_ADV_PARM.Size = new Size(PN_ADV_PARM.Size.Width, SumHei + 40);


            #endregion

            #region//Freq Setting

            // The frequency sub-area height sums the RX2, CN RXC and class-B RF panels that are
            // visible. The sub-info panel later gets this total plus 5.
            int SumHeight2 = 0;
            if (PN_RF_RX2_INFO.Visible == true)
                SumHeight2 = SumHeight2 + PN_RF_RX2_INFO.Size.Height;

            if (PN_RF_CN_RXC_INFO.Visible == true)
                SumHeight2 = SumHeight2 + PN_RF_CN_RXC_INFO.Size.Height;

            if (PN_CLB_RF_PARAM.Visible == true)
                SumHeight2 = SumHeight2 + PN_CLB_RF_PARAM.Size.Height;

            // The same chaining as above applies: each panel sits under the previous one, or takes
            // its location when the previous one is hidden.
            if (PN_RF_RX2_INFO.Visible == true)
                PN_RF_CN_RXC_INFO.Location = new Point(PN_RF_RX2_INFO.Location.X, PN_RF_RX2_INFO.Location.Y + PN_RF_RX2_INFO.Size.Height);
            else
                PN_RF_CN_RXC_INFO.Location = PN_RF_RX2_INFO.Location;

            if (PN_RF_CN_RXC_INFO.Visible == true)
                PN_CLB_RF_PARAM.Location = new Point(PN_RF_CN_RXC_INFO.Location.X, PN_RF_CN_RXC_INFO.Location.Y + PN_RF_CN_RXC_INFO.Size.Height + 3);
            else
                PN_CLB_RF_PARAM.Location = PN_RF_CN_RXC_INFO.Location;
            #region//Channel List Setting

            PN_PARAM_CH_SUB_INFO.Size = new Size(PN_PARAM_CH_SUB_INFO.Size.Width, SumHeight2 + 5);
            // The channel list sits 3 pixels below the sub-info panel and 10 pixels to its left,
            // so it follows the sub-info height just computed.
            PN_RF_CH_LIST.Location = new Point(PN_PARAM_CH_SUB_INFO.Location.X - 10, PN_PARAM_CH_SUB_INFO.Location.Y + PN_PARAM_CH_SUB_INFO.Size.Height + 3);
            #endregion

            #endregion

            int SumHeight3 = 0;
            // x is 0 only when all four option panels are hidden. It then chooses the mask panel's
            // Y (58 with options, 18 without) and, below, the channel-group box height.
            int x = (PN_REGION_OP.Visible == false && PN_CLAA_MODE.Visible == false && PN_CH_GRP_ITEM.Visible == false && PN_PERF_TXPOW_CHMASK.Visible == false) ? 0 : 1;




            SumHeight3 = PN_CLB_RF_PARAM.Visible ? PN_CLB_RF_PARAM.Size.Height + 3 : 0;


            if (x != 0)
                PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 58);
            else
                PN_RF_GWT_CH_MASK.Location = new Point(PN_RF_GWT_CH_MASK.Location.X, 18);

            if (PN_RF_GWT_CH_MASK.Visible == true && x != 0)
                GRB_US_CHGRP_CONFIG.Size = new Size(GRB_US_CHGRP_CONFIG.Size.Width, 108);
            else
                GRB_US_CHGRP_CONFIG.Size = new Size(GRB_US_CHGRP_CONFIG.Size.Width, 68);

            int SumHeight4 = 0;
            // The channel list height follows the uplink item panel plus 30. The gateway item
            // panel is fixed at 307 pixels wide and given the uplink panel's height, so either
            // list fills the same space.
            PN_RF_CH_LIST.Size = new Size(PN_RF_CH_LIST.Size.Width, PN_UL_CH_LIST_ITEMS.Size.Height + 30);
            PN_GW_CH_LIST_ITEMS.Size = new Size(307, PN_UL_CH_LIST_ITEMS.Size.Height);
            if (PN_CLB_RF_PARAM.Visible == true)
                SumHeight4 = SumHeight4 + PN_PARAM_CH_SUB_INFO.Size.Height;

            if (PN_RF_CH_LIST.Visible == true)
                SumHeight4 = SumHeight4 + PN_RF_CH_LIST.Size.Height;

            // The channel-info group sits directly under the US channel-group box, or takes its
            // location when that box is hidden.
            if (GRB_US_CHGRP_CONFIG.Visible == true)
                GR_RF_CH_INFO.Location = new Point(GR_RF_CH_INFO.Location.X, GRB_US_CHGRP_CONFIG.Location.Y + GRB_US_CHGRP_CONFIG.Size.Height);
            else
                GR_RF_CH_INFO.Location = new Point(GR_RF_CH_INFO.Location.X, GRB_US_CHGRP_CONFIG.Location.Y);


            // The channel-info group borrows the channel-group box's width. Its height reaches 5
            // pixels past the bottom of the channel list.
            GR_RF_CH_INFO.Size = new Size(GRB_US_CHGRP_CONFIG.Size.Width, PN_RF_CH_LIST.Location.Y + PN_RF_CH_LIST.Size.Height + 5);


            // The channel panel's height is the sum of the visible RF-parameter, channel-group and
            // channel-info groups, plus 35.
            int param_cfg_panel_height = 0;
            if (GR_RF_PARAM.Visible == true)
                param_cfg_panel_height += GR_RF_PARAM.Size.Height;
            if (GRB_US_CHGRP_CONFIG.Visible == true)
                param_cfg_panel_height += GRB_US_CHGRP_CONFIG.Size.Height;
            if (GR_RF_CH_INFO.Visible == true)
                param_cfg_panel_height += GR_RF_CH_INFO.Size.Height;
            if (PN_CLB_RF_PARAM.Visible == true)
                SumHeight4 = SumHeight4 + PN_CLB_RF_PARAM.Size.Height;

            PN_ADV_CH.Size = new Size(PN_ADV_CH.Size.Width, param_cfg_panel_height + 35);
            // These containers get fixed sizes and positions that do not depend on anything
            // computed above.
            panel20.Size = new Size(panel20.Size.Width, 503);

            PN_PERF_TEST_CONFIG.Size = new Size(PN_PERF_TEST_CONFIG.Size.Width, 514);
            panel11.Location = new Point(6, 476);



            // Both scroll bars are 12 pixels wide and as tall as PN_ADV_PARM_EXT.
            VSCR_ADV_CH_INFO.Size = new Size(12, PN_ADV_PARM_EXT.Size.Height);
            VSCR_ADV_PARM.Size = new Size(12, PN_ADV_PARM_EXT.Size.Height);

            // End devices can always edit the channel mask and network ID. Other DUT types lock
            // the network ID and allow channel-mask edits only with ABP.
            if (LB_CFG_DUT_TYPE.Text.Contains("END") == true)
            {
                NUM_PERF_CH_MASK.Enabled = true;
                NUM_PROT_NET_ID.Enabled = true;
                GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X, GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);
            }
            else
            {
                GRB_US_CHGRP_CONFIG.Location = new Point(GRB_US_CHGRP_CONFIG.Location.X, GR_RF_PARAM.Location.Y + GR_RF_PARAM.Size.Height + 2);
                if (CB_OTAA_ABP.Text.Contains("OTAA"))
                    NUM_PERF_CH_MASK.Enabled = false;
                else
                    NUM_PERF_CH_MASK.Enabled = true;
                NUM_PROT_NET_ID.Enabled = false;
            }

            // Runs after every size in this method is set, so it works with the final layout.
            resize_mfg_window();

            // Clearing the flag lets the next call run a full layout pass again.
            Module1.gChanging_conf_params_flag = 0;
        }
        #endregion
    }
}
