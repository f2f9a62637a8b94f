/*
 * Adjusts the channel-count choices of the new-device panel and the China channel-group lists of
 * the configuration window by region, LoRaWAN version, operating mode and the 64-channel option,
 * and builds short channel-mode strings from the checkbox captions. CK_ED_NEW_64CH is reused for
 * 16, 32, 48, 64 or 96 channels, and set_dut_cfg_labels copies its caption and state to the
 * configuration checkboxes. create_new_project saves the setting files, switches to the new
 * project path, creates its folder and then calls save_ini_prj. write_bin_to_dut_via_lan switches
 * the instrument into download mode and sends a start packet, then data packets of up to 512
 * bytes, then a done packet over rmt.rwcSock1, each waiting for a one-byte acknowledgement. It
 * puts the socket receive timeout back on every exit.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets which channel-count choices the new-device panel offers. Without rwc.ghas_64ch_opt
        /// the 8-channel box is forced on and the choice panel disabled. Otherwise the caption and
        /// visibility of CK_ED_NEW_64CH and CK_ED_NEW_32CH_GR2 depend on device type, region,
        /// LoRaWAN version and China plan. The final check forces 8 channels whenever the panel
        /// ends up hidden.
        /// </summary>
        private void set_multi_ch_mode_8_64ch_for_new_dut()
        {
            if (rwc.ghas_64ch_opt == false)
            {
                this.CK_ED_NEW_8CH.Checked = true;
                this.PN_NEW_CH_PLAN_8_64.Enabled = false;
            }
            else
                this.PN_NEW_CH_PLAN_8_64.Enabled = true;

            set_sf_for_nst();

            // Outside China, when the AS channel-mode text contains both 26M_A and 26M_B, a
            // checked Gr2 box is moved to CK_ED_NEW_64CH. Every non-China branch below hides the
            // Gr2 box.
            if (this.CB_NEW_DUT_REGION.Text.Contains("CN") == false)
            {
                if (CB_NEW_AS_CH_MODE.Text.Contains("26M_A") == true && CB_NEW_AS_CH_MODE.Text.Contains("26M_B") == true)
                {
                    if (CK_ED_NEW_32CH_GR2.Checked == true)
                    {
                        this.CK_ED_NEW_64CH.Checked = true;
                    }
                }
            }

            // For end devices, the 64-channel box is shown, but its enable state and the panel's
            // visibility follow rwc.ghas_64ch_opt. The branches below then relabel that box per
            // region.
            if (GetText(CB_NEW_DUT_TYPE).Contains("END"))
            {
                rwc.Dlg_Visible(this.CK_ED_NEW_64CH, true);
                rwc.Dlg_Enable(this.CK_ED_NEW_64CH, rwc.ghas_64ch_opt);
                rwc.Dlg_Visible(PN_NEW_CH_PLAN_8_64, rwc.ghas_64ch_opt);

                //如果是US915 下"多通道4種模式":改為[8、64通道]二種模式
                if (this.CB_NEW_DUT_REGION.Text.Contains("US") || this.CB_NEW_DUT_REGION.Text.Contains("AU") || this.CB_NEW_DUT_REGION.Text.Contains("CN"))
                {
                    // US and AU have one alternative to 8 channels, captioned 64 CH, and no Gr2
                    // box.
                    if (this.CB_NEW_DUT_REGION.Text.Contains("US") || this.CB_NEW_DUT_REGION.Text.Contains("AU")) {
                        rwc.Dlg_Visible(this.CK_ED_NEW_32CH_GR2, false);
                        this.CK_ED_NEW_64CH.Text = "64 CH";
                    } else {
                       // China with LoRaWAN 1.0.2 or 1.0.3 captions the alternative 96 CH, passes
                       // true to Dlg_Enable whatever the 64-channel option, and hides Gr2.
                       if (CB_NEW_LORAWAN_VER.Text.Contains("1.0.2") || CB_NEW_LORAWAN_VER.Text.Contains("1.0.3"))
                        {
                            this.CK_ED_NEW_64CH.Visible = true;
                            rwc.Dlg_Visible(this.CK_ED_NEW_32CH_GR2, false);
                            this.CK_ED_NEW_64CH.Text = "96 CH";
                            rwc.Dlg_Enable(this.CK_ED_NEW_64CH, true);
                        }
                        else
                        {
                            this.CK_ED_NEW_64CH.Visible = true;
                            // Later China versions with a 20 MHz plan offer two groups:
                            // CK_ED_NEW_64CH becomes 32 Gr1 and the Gr2 box is shown and enabled
                            // beside it.
                            if (CB_NEW_CN_CH_PLAN.Text.Contains("20M_A") || CB_NEW_CN_CH_PLAN.Text.Contains("20M_B"))
                            {
                                this.CK_ED_NEW_64CH.Text = "32 Gr1";
                                rwc.Dlg_Enable(this.CK_ED_NEW_64CH, true);
                                rwc.Dlg_Visible(this.CK_ED_NEW_32CH_GR2, true);
                                this.CK_ED_NEW_32CH_GR2.Enabled = true;
                            }
                            else
                            {
                                // A 26 MHz plan has a single 48 CH alternative. A Gr2 selection is
                                // moved to it before Gr2 is hidden, so a hidden box is not left as
                                // the choice.
                                if (CK_ED_NEW_32CH_GR2.Checked == true) {
                                    this.CK_ED_NEW_64CH.Checked = true;
                                }
                                rwc.Dlg_Enable(this.CK_ED_NEW_64CH, true);
                                this.CK_ED_NEW_64CH.Text = "48 CH";
                                rwc.Dlg_Visible(this.CK_ED_NEW_32CH_GR2, false);
                            }
                        }
                    } 
                    
                }
                else
                {
                    // Other regions offer 16 CH, with Gr2 disabled and hidden. Without the
                    // 64-channel option, 8 channels is forced and the panel hidden.
                    this.CK_ED_NEW_32CH_GR2.Enabled = false;
                    rwc.Dlg_Visible(this.CK_ED_NEW_32CH_GR2, false);
                    this.CK_ED_NEW_64CH.Enabled = (rwc.ghas_64ch_opt == true) ? true : false ;
                    if (rwc.ghas_64ch_opt == false)
                    {
                        this.CK_ED_NEW_8CH.Checked = true;
                    }
                    this.CK_ED_NEW_64CH.Text = "16 CH";

                    this.PN_NEW_CH_PLAN_8_64.Visible = (rwc.ghas_64ch_opt == true) ? true : false;
                }
            }
            else if (GetText(CB_NEW_DUT_TYPE).Contains("GATEWAY"))
            {
                // Gateways get no channel-count choice: the caption is reset to 64 CH, and the
                // check below forces 8 channels.
                this.PN_NEW_CH_PLAN_8_64.Visible = false;
                this.CK_ED_NEW_64CH.Text = "64 CH";
                this.CK_ED_NEW_64CH.Visible = false;
                rwc.Dlg_Visible(this.CK_ED_NEW_32CH_GR2, false);
            }

            // A hidden panel leaves 8 channels as the only mode, so the 8-channel box is checked
            // to keep the stored choice matching what is shown.
            if (PN_NEW_CH_PLAN_8_64.Visible == false)
            {
                this.CK_ED_NEW_8CH.Checked = true;
            }
        }

        /// <summary>
        /// Fills the China channel-group list (and, for ICA, the CLAA mode list) in the
        /// configuration window from perf tables. For 1.0.2 and 1.0.3 the list is chosen by the
        /// operating mode label; for other versions it is chosen by the AS channel plan label. It
        /// then reselects the saved group held in perf.
        /// </summary>
        private void setup_china_ch_mode_group_list_ato_op_in_cfg_win()
        {
            int i;

            // perf.gSetting_Ch_Group acts as a busy flag: a call made while it is 1, including a
            // nested one from inside this method, returns at once. The catch blocks and the normal
            // end put it back to 0, so a later call can rebuild the lists.
            if (perf.gSetting_Ch_Group == 1) return;
            perf.gSetting_Ch_Group = 1;

            //固定顯示 頻道Group
            PN_REGION_OP.Visible = true;

            //set CH Mask
            set_ch_mask_ato_8_64_ch(0);

            // LoRaWAN 1.0.2 and 1.0.3 use the V103 tables; any other version uses the V104 tables
            // keyed by the AS channel plan. With 1.0.2/1.0.3 and a mode containing neither LoRa
            // nor ICA, the lists are left unchanged.
            if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
            {
                if (GetText(LB_CFG_LORA_OP).Contains("LoRa"))
                {
                    try
                    {
                        //隱藏 CLAA模式 選項
                        PN_CLAA_MODE.Visible = false;

                        //隱藏 作為"接收方" 頻道模式
                        PN_RF_CN_RXC_INFO.Visible = false;

                        if (GetText(LB_CFG_REGION).Contains("CN") == false) //非中國 無此設定
                        { }
                        else
                        {
                            // The list is cleared before refilling so repeated calls do not stack
                            // entries. Twelve entries are read, so CN_CH_V103_GROUP_LORA needs at
                            // least twelve; otherwise the catch resets the busy flag and the list
                            // stays partly filled.
                            CB_RF_CHGRP.Items.Clear();
                            for (i = 0; i < 12; i++)
                            {
                                CB_RF_CHGRP.Items.Add(perf.CN_CH_V103_GROUP_LORA[i]);
                            }
                            // The 1.0.2/1.0.3 LoRa list reselects from gCnChGrp20A, the same saved
                            // value the V104 20M_A plan uses.
                            set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp20A);
                        }
                    }
                    catch { perf.gSetting_Ch_Group = 0; }
                }
                else if (GetText(LB_CFG_LORA_OP).Contains("ICA"))
                {
                    try
                    {
                        //顯示 CLAA模式 選項
                        PN_CLAA_MODE.Visible = true;

                        //隱藏 作為"接收方" 頻道模式
                        PN_RF_CN_RXC_INFO.Visible = false;

                        // The CLAA mode box is filled and its saved perf.gICAMode selected before
                        // the group list is built, because the group selection below reads that
                        // box's text.
                        CB_CLAA_MODE.Items.Clear();
                        for (i = 0; i < 2; i++)
                        {
                            CB_CLAA_MODE.Items.Add(perf.CN_CH_V103_GROUP_MODE_ICA[i]);
                        }
                        set_combobx_sel(CB_CLAA_MODE, perf.gICAMode);

                        if (GetText(LB_CFG_REGION).Contains("CN") == false) //非中國 無此設定
                        {  }
                        else
                        {
                            CB_RF_CHGRP.Items.Clear();
                            for (i = 0; i < perf.NUM_CN_CH_GRP_ICA; i++)
                            {
                                CB_RF_CHGRP.Items.Add(perf.CN_CH_V103_GROUP_ICA[i]);
                            }

                            // Both CLAA modes share one ICA group list and differ only in the
                            // saved selection: gIcaChGrpInter when the mode text contains INTER,
                            // gIcaChGrpSame for SAME. If the text contains neither, no selection
                            // is applied.
                            if (CB_CLAA_MODE.Text.Contains("INTER"))
                            {
                                set_combobx_sel(CB_RF_CHGRP, perf.gIcaChGrpInter);
                            }
                            if (CB_CLAA_MODE.Text.Contains("SAME"))
                            {
                                set_combobx_sel(CB_RF_CHGRP, perf.gIcaChGrpSame);
                            }
                        }
                    }
                    catch { perf.gSetting_Ch_Group = 0; }
                }
            }
            else
            {
                try
                {
                    //隱藏 CLAA模式 選項
                    PN_CLAA_MODE.Visible = false;

                    //隱藏 作為"接收方" 頻道模式
                    PN_RF_CN_RXC_INFO.Visible = false;

                    if (GetText(LB_CFG_REGION).Contains("CN") == false) //非中國 無此設定
                    {   }
                    else
                    {
                        //根據條件建立
                        CB_RF_CHGRP.Items.Clear();

                        // V104 plans are tested in this order, so a label containing several names
                        // takes the first match. 20M_A offers all eight table entries and shows
                        // the third channel-mask panel. 20M_B offers entries 1 and 5. 26M_A and
                        // 26M_B offer entries 0, 1, 2, 3 and 5 and hide that panel.
                        if (LB_CN_AS_CH_PLAN.Text.Contains("20M_A"))
                        {
                            CB_RF_CHGRP.Text = "00~07";
                            PN_CHMASK_3.Visible = true;

                            for (i = 0; i < 8; i++)
                            {
                                CB_RF_CHGRP.Items.Add(perf.CN_CH_V104_GROUP_LORA[i]);
                            }
                            set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp20A);
                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("20M_B"))
                        {
                            CB_RF_CHGRP.Text = "08~15";
                            PN_CHMASK_3.Visible = true;

                            for (i = 0; i < 8; i++)
                            {
                                // The 20M_B list ends with two items, CN_CH_V104_GROUP_LORA[1]
                                // then [5], so list index 0 holds table entry 1 and list index 1
                                // holds entry 5.
                                if ((i == 1) || (i == 5))
                                {
                                    CB_RF_CHGRP.Items.Add(perf.CN_CH_V104_GROUP_LORA[i]);
                                }
                            }
                            set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp20B);
                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_A"))
                        {
                            CB_RF_CHGRP.Text = "00~07";
                            PN_CHMASK_3.Visible = false;

                            for (i = 0; i < 6; i++)
                            {
                                // Entry 4 is skipped, so the list has five items and list index 4
                                // holds table entry 5.
                                if (i != 4)
                                {
                                    CB_RF_CHGRP.Items.Add(perf.CN_CH_V104_GROUP_LORA[i]);
                                }
                            }
                            set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp26A);
                        }
                        else if (LB_CN_AS_CH_PLAN.Text.Contains("26M_B"))
                        {
                            CB_RF_CHGRP.Text = "00~07";
                            PN_CHMASK_3.Visible = false;

                            for (i = 0; i < 6; i++)
                            {
                                if (i != 4)
                                {
                                    CB_RF_CHGRP.Items.Add(perf.CN_CH_V104_GROUP_LORA[i]);
                                }
                            }
                            // 26M_B keeps its own saved group in gCnChGrp26B although its list
                            // matches the 26M_A one.
                            set_combobx_sel(CB_RF_CHGRP, perf.gCnChGrp26B);
                        }
                    }
                }
                catch
                {
                    perf.gSetting_Ch_Group = 0;
                }
            }

            perf.gSetting_Ch_Group = 0;
        }

        /// <summary>
        /// Builds a mode suffix, e.g. a checked 48 CH box gives " / 48CH". Boxes are tried in the
        /// order 8CH, 64CH, Gr2, the 8CH caption is the fallback when none is checked, and spaces
        /// are stripped. Visibility is read from the new-device 8-channel box while captions come
        /// from the configuration boxes; a hidden box yields "".
        /// </summary>
        private string get_multi_ch_mod_str()
        {
            if (CK_ED_NEW_8CH.Visible == true)
            {
                return " / " + ((CK_ED_8CH.Checked == true) ? CK_ED_8CH.Text :
                            (CK_ED_64CH.Checked == true) ? CK_ED_64CH.Text : (CK_ED_32CH_GR2.Checked == true) ? CK_ED_32CH_GR2.Text : CK_ED_8CH.Text).Replace(" ", "");
            }
            else
                return "";
        }
        /// <summary>
        /// Same choice as get_multi_ch_mod_str without prefix or visibility test, so it always
        /// returns a caption, e.g. "32Gr1".
        /// </summary>
        private string get_multi_ch_mod_str2()
        {
            return ((CK_ED_8CH.Checked == true) ? CK_ED_8CH.Text :
                        (CK_ED_64CH.Checked == true) ? CK_ED_64CH.Text : (CK_ED_32CH_GR2.Checked == true) ? CK_ED_32CH_GR2.Text : CK_ED_8CH.Text).Replace(" ", "");
        }
        /// <summary>
        /// Counterpart for the new-device boxes with an underscore prefix, e.g. "_96CH" when the 96
        /// CH box is checked. It returns "" when the new 8-channel box is hidden.
        /// </summary>
        private string get_new_multi_ch_mod_str()
        {
            if (CK_ED_NEW_8CH.Visible == true)
            {
                return "_" + ((CK_ED_NEW_8CH.Checked == true) ? CK_ED_NEW_8CH.Text :
                             (CK_ED_NEW_64CH.Checked == true) ? CK_ED_NEW_64CH.Text : CK_ED_NEW_32CH_GR2.Checked == true ? CK_ED_NEW_32CH_GR2.Text : CK_ED_NEW_8CH.Text).Replace(" ", "");
            }
            else
                return "";
        }

        /// <summary>
        /// Copies the main-window selections into the configuration labels. Only while
        /// rwc.gCreating_Dut_flag is 1 are the new-device checkbox states and captions copied to
        /// the configuration boxes. This carries over the region-specific caption set by
        /// set_multi_ch_mode_8_64ch_for_new_dut.
        /// </summary>
        private void set_dut_cfg_labels()
        {
            LB_CFG_DUT_TYPE.Text = CB_DORRIBEX5020_MODE.Text;
            LB_CFG_REGION.Text = CB_LORA_REGION.Text;
            LB_CFG_LORA_VER.Text = CB_LORAWAN_VER.Text;
            LB_CFG_CLASS.Text = CB_CFG_CLASS.Text;

            if (rwc.gCreating_Dut_flag == 1)
            {
                CK_ED_32CH_GR2.Checked = CK_ED_NEW_32CH_GR2.Checked;
                CK_ED_8CH.Checked = CK_ED_NEW_8CH.Checked;
                CK_ED_64CH.Checked = CK_ED_NEW_64CH.Checked;

                CK_ED_32CH_GR2.Text = CK_ED_NEW_32CH_GR2.Text;
                CK_ED_8CH.Text = CK_ED_NEW_8CH.Text;
                CK_ED_64CH.Text = CK_ED_NEW_64CH.Text;

                // perf.gCH_MAX is 8 in 8-channel mode and 16 for every other mode, whatever
                // channel count the caption shows.
                if (CK_ED_8CH.Checked == true)
                {
                    perf.gCH_MAX = 8;
                }
                else
                {
                    perf.gCH_MAX = 16;
                }
            }

            // Runs on every call, so the label follows the configuration checkboxes even when
            // nothing was copied above.
            LB_MULTI_CH_MODE.Text = get_multi_ch_mod_str2();
        }

        private void set_en_dis_del_cur_dut()
        {
            // Deleting the current device is allowed only when INVALID_DUT_2 returns false. The
            // new-device button is enabled only while the project name is not NONE.
            delCurrentDUTToolStripMenuItem1.Enabled = !INVALID_DUT_2();
            this.rwc.Dlg_Enable(this.BT_NEW_DUT, !PrjData.PrjName.Equals("NONE"));
        }

        private void set_en_dis_del_cur_prj()
        {
            // The delete-project item is enabled exactly when INVALID_DUT() returns false.
            delCurrentProjectToolStripMenuItem1.Enabled = !(INVALID_DUT());
        }

        /// <summary>
        /// Writes the project INI: version, last device, device list, certification path loss and
        /// the two LBT test scenarios. Nothing is written for an invalid or demo project, when no
        /// device is selected, or when the INI file cannot be opened.
        /// </summary>
        private void save_ini_prj(string fname)
        {
            int i;

            if (INVALID_PRJ())
            {
                return;
            }

            if (rwc.gDemoPrjFlag == 1) return;

            if ((PrjData.DutName.Equals("NONE")) || (PrjData.DutName.Length == 0))
            {
                //NO DUT selected
                return;
            }

            ini MyIni = new ini();
            try
            {
                MyIni.INIFile(fname);
            }
            catch (Exception)
            {
                return;
            }

            MyIni.IniWriteValue("PRJ_VER", "VER", "2.0");

            // NUM_DUT holds the list count n and the names go to DUT_NAME_0 to DUT_NAME_{n-1}, so
            // three devices write indices 0, 1 and 2.
            MyIni.IniWriteValue("PRJ_INFO", "LAST_DUT_NAME", PrjData.DutName);
            MyIni.IniWriteValue("PRJ_INFO", "NUM_DUT", CB_DUT_LIST.Items.Count);
            for (i = 0; i < CB_DUT_LIST.Items.Count; i++)
            {
                // A write failure for one name is ignored and the remaining names are still
                // written.
                try
                {
                    MyIni.IniWriteValue("DUT_NAME", "DUT_NAME_" + i.ToString(), CB_DUT_LIST.Items[i].ToString());
                }
                catch (Exception)
                { }
            }

            // Decimal values have the culture separator gSepChar replaced by a dot, so 12,5 under
            // a comma culture is stored as 12.5.
            MyIni.IniWriteValue("CERT_COMMON", "PATHLOSS", NUM_CERTI_PATHLOSS.Value.ToString().Replace(gSepChar, "."));

            // All LBT values share one try block: the first failing write skips the remaining keys
            // with no error reported.
            try
            {
                MyIni.IniWriteValue("LBT_SCN_1", "DURATION", NUM_LBT_TEST_1_DUR.Value.ToString().Replace(gSepChar, "."));
                MyIni.IniWriteValue("LBT_SCN_1", "REF_POW", NUM_LBT_TEST_1_POW.Value.ToString().Replace(gSepChar, "."));

                // Channel choices are stored as list indices, -1 when nothing is selected, so
                // reloading depends on the lists keeping the same order.
                MyIni.IniWriteValue("LBT_SCN_1", "CH_00", CB_LBT_TEST_1_CH00.SelectedIndex);
                MyIni.IniWriteValue("LBT_SCN_1", "CH_04", CB_LBT_TEST_1_CH04.SelectedIndex);
                MyIni.IniWriteValue("LBT_SCN_1", "CH_01", CB_LBT_TEST_1_CH01.SelectedIndex);
                MyIni.IniWriteValue("LBT_SCN_1", "CH_05", CB_LBT_TEST_1_CH05.SelectedIndex);
                MyIni.IniWriteValue("LBT_SCN_1", "CH_02", CB_LBT_TEST_1_CH02.SelectedIndex);
                MyIni.IniWriteValue("LBT_SCN_1", "CH_06", CB_LBT_TEST_1_CH06.SelectedIndex);
                MyIni.IniWriteValue("LBT_SCN_1", "CH_03", CB_LBT_TEST_1_CH03.SelectedIndex);
                MyIni.IniWriteValue("LBT_SCN_1", "CH_07", CB_LBT_TEST_1_CH07.SelectedIndex);

                MyIni.IniWriteValue("LBT_SCN_2", "DURATION", NUM_LBT_TEST_2_DUR.Value.ToString().Replace(gSepChar, "."));
                MyIni.IniWriteValue("LBT_SCN_2", "NORM_POW", NUM_LBT_NORMAL_POW.Value.ToString().Replace(gSepChar, "."));
                // The two time values are written as-is, without separator replacement.
                MyIni.IniWriteValue("LBT_SCN_2", "NORM_TIME", NUM_LBT_NORMAL_TIME.Value.ToString());
                MyIni.IniWriteValue("LBT_SCN_2", "BURST_POW", NUM_LBT_BURST_POW.Value.ToString().Replace(gSepChar, "."));
                MyIni.IniWriteValue("LBT_SCN_2", "BURST_TIME", NUM_LBT_BURST_TIME.Value.ToString());
            }
            catch { }
        }

        /// <summary>
        /// Creates a project from the save dialog's file name and returns 0 once it is opened. It
        /// returns -1 when the path holds neither ".prj" nor ".PRJ" (a substring test, so ".Prj" is
        /// refused), or when the project folder cannot be created.
        /// </summary>
        private int create_new_project(SaveFileDialog savePrj)
        {
            if ((savePrj.FileName.Contains(".prj") == false) && (savePrj.FileName.Contains(".PRJ") == false))
            {
                //不是 .prj 檔名
                return -1;
            }

            // Failures while clearing the log or saving the utility INI are ignored and creation
            // goes on.
            try
            {
                richTextBox1.Clear();
                try
                {
                    save_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
                }
                catch (Exception)
                { }
            }
            catch (Exception)
            { }

            // Clearing the demo flag lets save_ini_prj write the new project. The form stays
            // disabled until one of the two exits below enables it again.
            rwc.gDemoPrjFlag = 0;
            this.Enabled = false;

            save_ini_prot_params();
            save_ini_nst();
            save_fuota_params_ini();
            save_ini_perf_parm();

            int OldDirectoryCreateOk = 0;

            // The text box values are kept so they can be restored if the folder cannot be
            // created.
            string  OPrjName = TB_PRJ_NAME.Text;
            string  OPrjPath = TB_PROJECT_PATH.Text;
            string  ODutName = TB_DUT_NAME.Text;
            string  ODutPath = TB_DUT_PATH.Text;

            set_prj_name_path(savePrj.FileName);
            // Directory.CreateDirectory also succeeds when the folder already exists, so an
            // existing project folder counts as success.
            try
            {
                System.IO.Directory.CreateDirectory(PrjData.PrjPath);
                OldDirectoryCreateOk = 1;
            }
            catch (Exception)
            { OldDirectoryCreateOk = 0; }

            if (OldDirectoryCreateOk == 1)
            {
                // The name, path and device fields are reset to NONE and the device list emptied.
                // set_prj_name_path then runs again with the chosen file because the reset
                // overwrote PrjData.
                TB_PRJ_NAME.Text = "NONE";
                TB_PROJECT_PATH.Text = ".\\";
                TB_DUT_NAME.Text = "NONE";
                TB_DUT_PATH.Text = "";

                PrjData.PrjName = TB_PRJ_NAME.Text;
                PrjData.PrjPath = TB_PROJECT_PATH.Text;
                PrjData.DutName = TB_DUT_NAME.Text;
                PrjData.MotherPath = ".";

                CB_DUT_LIST.Items.Clear();
                CB_DUT_LIST.Text = "NONE";

                set_prj_name_path(savePrj.FileName);

                set_prj_ini_name();
                // When set_prj_ini_name leaves PrjIniName at NONE, no project INI is saved.
                if (PrjData.PrjIniName.Equals("NONE") == false)
                {
                    save_ini_prj(PrjData.PrjIniName);
                }

                open_project_infos();

                delCurrentProjectToolStripMenuItem1.Enabled = true;

                init_duts_all_test_result_status();

                update_bmp_list(PrjData.DutPath);

                this.Enabled = true;
                return 0;
            }

            // On failure the earlier text boxes and PrjData fields are restored and the path is
            // set from the restored name before -1 is returned.
            TB_PRJ_NAME.Text = OPrjName;
            TB_PROJECT_PATH.Text = OPrjPath;
            TB_DUT_NAME.Text = ODutName;
            TB_DUT_PATH.Text = ODutPath;

            PrjData.PrjName = TB_PRJ_NAME.Text;
            PrjData.PrjPath = TB_PROJECT_PATH.Text;
            PrjData.DutName = TB_DUT_NAME.Text;

            set_prj_name_path(PrjData.PrjName);
            MessageBox.Show("Cannot create file\ndue to some reason");
            this.Enabled = true;
            return -1;
        }

        //original Memcpy(void *dest, const void *src, size_t len);
        byte[] ForMemcpyOfs(byte[] src, byte[] dst, int src_ofs, int dst_ofs, int length)
        {
            // Copies length bytes from src at src_ofs into dst at dst_ofs and returns the same dst
            // array. A range past either array's end throws IndexOutOfRangeException after the
            // earlier bytes are copied; length 0 copies nothing.
            for (int i = 0; i < length; i++)
            {
                dst[dst_ofs + i] = src[src_ofs + i];
            }
            return dst;
        }

        /// <summary>
        /// Returns -1 when the file is missing or the start stage fails. Returns 1 when a data or
        /// done stage fails or rwc.gAtest_flag is 0. Returns 0 on success or when the size is 0 or
        /// less. Every exit sets the receive timeout back to 5000 ms, and every exit after the
        /// existence check sends DOWNLOAD OFF.
        /// </summary>
        private int write_bin_to_dut_via_lan(string full_path, byte[] fuota_buf)
        {
            popup_wait_win();

            // Replies are awaited for up to 20 s; the timeout is set again before each Receive.
            int rec_time_out = 20000;
            rmt.rwcSock1.ReceiveTimeout = rec_time_out;

            UInt16 CMD_UPGRADE_START = 0x8481;
            UInt16 CMD_UPGRADE_DONE = 0x8482;
            UInt16 CMD_UPGRADE_SEND = 0x8483;
            // DATA_PACKAGE_MAX only fills byte 4 of the start packet; the data loop sends its own
            // 512-byte chunks.
            int DATA_PACKAGE_MAX = 15;
            int ofs = 0;
            long fcode_size = 0;
            long writing_size = 0;
            long total_len;
            int len, sndtimes;
            byte chk_sum;
            int i;
            // One 2048-byte buffer is reused for every packet; a data packet uses at most 4 + 512
            // + 1 = 517 bytes.
            byte[] sendbuf = new byte[2048];
            byte[] rcvbuf = new byte[2048];

            string fname = Path.GetFileName(full_path);
            // Only the file's existence is tested here; the bytes sent come from fuota_buf.
            if (File.Exists(full_path) == true)
            {
                FileStream fd2stream = new FileStream(full_path, FileMode.Open, FileAccess.Read);
                fd2stream.Close();
            }
            else
            {
                myAddText(RTB_SPY, SPY_TEXT, "wirte_bin_to_dut() file open error, break" + "\n");
                rmt.rwcSock1.ReceiveTimeout = 5000;
                return -1;
            }

            // The count sent is nst.gfuota_flength, not the file length, so fuota_buf must hold at
            // least that many bytes.
            fcode_size = nst.gfuota_flength;
            writing_size = 0;

            myAddText(RTB_SPY, SPY_TEXT, "file=" + full_path + ", coded size=" + fcode_size.ToString() + "\n\n");

            // Download mode is switched on only when there is data. With size 0 or less, control
            // goes straight to the final DOWNLOAD OFF and returns 0.
            if (fcode_size > 0)
            {
                rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD ON", 1000);
            }

            if (fcode_size > 0)
            {
                myAddText(RTB_SPY, SPY_TEXT, "Write bin via lan: writing.. " + "\n");
                // Start packet layout, little-endian: bytes 0-1 command, 2-3 packet length, 4
                // DATA_PACKAGE_MAX, 5-8 image size, 9 name length, then the name. For a 70000-byte
                // image, bytes 5-8 are 0x70 0x11 0x01 0x00.
                sendbuf[0] = (byte)(0xFF & CMD_UPGRADE_START);
                sendbuf[1] = (byte)((0xFF00 & CMD_UPGRADE_START) >> 8);
                sendbuf[4] = (byte)DATA_PACKAGE_MAX;
                sendbuf[5] = (byte)(0xff & fcode_size);
                sendbuf[6] = (byte)((0xff00 & fcode_size) >> 8);
                sendbuf[7] = (byte)((0xff0000 & fcode_size) >> 16);
                sendbuf[8] = (byte)((0xff000000 & fcode_size) >> 24);

                // Each name character is cast to a byte, keeping its low 8 bits.
                sendbuf[9] = (byte)(fname.Length);
                for (i = 0; i < (int)sendbuf[9]; i++)
                {
                    sendbuf[10 + i] = (byte)(fname[i]);
                }
                sendbuf[10 + i] = 0; //ending
                // total_len counts the 10 header bytes plus the name, e.g. "fw.bin" gives 16. The
                // 0 written after the name lies past that length and is not sent.
                total_len = sendbuf[9] + 10;
                sendbuf[2] = (byte)(0xFF & total_len);
                sendbuf[3] = (byte)((0xFF00 & total_len) >> 8);

                int res;
                // The start packet is sent up to 10 times. Each try waits 4 s after sending, then
                // up to 20 s for a reply. A receive error or empty reply waits 500 ms and tries
                // again; any non-empty reply ends the loop.
                int rtry = 10;
                do
                {
                    res = 0;
                    try
                    {
                        // 送出 File 要下載的指令
                        rmt.rwcSock1.SendTo(sendbuf, (int)total_len, SocketFlags.None, rmt.RemoteIpEndPoint1);
                        Thread.Sleep(4000);
                    }
                    catch (Exception ex)
                    {
                        if (CK_SHOW_DEBUG_WIN.Visible == true)
                            myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_START send err" + "\n" + ex.ToString() + "\n\n");
                    }

                    try
                    {
                        rmt.rwcSock1.ReceiveTimeout = rec_time_out;
                        len = rmt.rwcSock1.Receive(rcvbuf);
                    }
                    catch (Exception ex)
                    {
                        if (CK_SHOW_DEBUG_WIN.Visible == true)
                            myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_START rcv err" + "\n" + ex.ToString() + "\n\n");
                        len = 0;
                        res = 1;
                    }

                    if (len == 0)
                    {   //沒有收到回應
                        Thread.Sleep(500);
                        rtry--;
                    }
                    else break;
                } while (rtry != 0);

                // After ten tries without a reply the start is abandoned with -1.
                if (rtry == 0)
                {
                    if (CK_SHOW_DEBUG_WIN.Visible == true)
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_START retry 10 time break" + "\n");

                    rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

                    rmt.rwcSock1.ReceiveTimeout = 5000;
                    return -1;
                }

                // The reply must be exactly one byte equal to rmt.RSP_ACK; a longer or different
                // reply ends with -1.
                if ((len != 1) || (rcvbuf[0] != rmt.RSP_ACK))
                {   //不是 RSP_ACK
                    if (CK_SHOW_DEBUG_WIN.Visible == true)
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_START rsp NAK, break" + "\n");

                    rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

                    rmt.rwcSock1.ReceiveTimeout = 5000;
                    return -1;
                }

		        writing_size = 0;
                // Each pass sends the next chunk of at most 512 bytes; a 1300-byte image goes as
                // 512, 512 and 276 bytes.
                while (fcode_size - writing_size > 0)
                {
                    // rwc.gAtest_flag is checked before every chunk; at 0 the transfer stops with
                    // return 1.
                    if (rwc.gAtest_flag == 0)
                    {
                        rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

                        rmt.rwcSock1.ReceiveTimeout = 5000;
                        return 1;
                    }

                    if (fcode_size - writing_size < 512)
                    {
                        sndtimes = (int)(fcode_size - writing_size);
                    }
                    else
                    {
                        sndtimes = 512;
                    }
                    // A data packet is a 4-byte header (command, then length sndtimes + 5), the
                    // chunk from offset 4, and a checksum byte at 4 + sndtimes.
                    total_len = sndtimes + 5;
                    sendbuf[0] = (byte)(0xFF & CMD_UPGRADE_SEND);
                    sendbuf[1] = (byte)((0xFF00 & CMD_UPGRADE_SEND) >> 8);
                    sendbuf[2] = (byte)(0xFF & total_len);
                    sendbuf[3] = (byte)((0xFF00 & total_len) >> 8);

                    try
                    {
                        // Bytes come from fuota_buf at ofs + writing_size, and ofs stays 0. A copy
                        // error is shown in a message box, and the packet is still checksummed and
                        // sent.
                        sendbuf = ForMemcpyOfs(fuota_buf, sendbuf, ofs + (int)writing_size, 4, sndtimes);
                    }
                    catch(Exception ex) { MessageBox.Show(ex.ToString()); }

                    // The checksum XORs bytes 2 through total_len - 2, covering the length field
                    // and data but not the command. For a 276-byte chunk total_len is 281, so
                    // bytes 2 to 279 are XORed into byte 280.
                    chk_sum = 0;
                    for (i = 0; i < total_len - 3; i++)
                    {
                        chk_sum = (byte)(chk_sum ^ sendbuf[i + 2]);
                    }

                    sendbuf[4 + sndtimes] = chk_sum;

                    // Each chunk is sent up to 5 times. The loop stops on a receive error, on a
                    // reply whose first byte is RSP_ACK, or when the tries run out. A receive
                    // error returns 1 at once.
                    int rtry_cnt = 5;
                    do
                    {
                        res = 0;
                        try
                        {
                            rmt.rwcSock1.SendTo(sendbuf, (int)total_len, SocketFlags.None, rmt.RemoteIpEndPoint1);
                        }
                        catch (Exception ex)
                        {
                            myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_SEND send err" + "\n" + ex.ToString() + "\n\n");
                        }

                        try
                        {
                            rmt.rwcSock1.ReceiveTimeout = rec_time_out;
                            len = rmt.rwcSock1.Receive(rcvbuf);
                        }
                        catch (Exception ex)
                        {
                            myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_SEND rcv err" + "\n" + ex.ToString() + "\n\n");
                            len = 0;
                            res = 1;
                        }

                        rtry_cnt--;
                    } while ((res != 1) && ((rcvbuf[0] != rmt.RSP_ACK) && (rtry_cnt != 0)));

                    if (res == 1)
                    {
                        rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

                        rmt.rwcSock1.ReceiveTimeout = 5000;
                        return 1;
                    }

                    // The count and the spy-window progress advance before the reply is judged, so
                    // after a failure the shown figure includes the last chunk.
                    writing_size = (writing_size + sndtimes);

                    UpdateTextAfterTarget(RTB_SPY, "writing..", "writing.." + writing_size.ToString() + "/" + fcode_size.ToString());

                    // A chunk is accepted only with a one-byte RSP_ACK reply; otherwise the
                    // method returns 1.
                    if ((len != 1) || (rcvbuf[0] != rmt.RSP_ACK))
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_SEND err NO ACK" + "\n");

                        rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

                        rmt.rwcSock1.ReceiveTimeout = 5000;
                        return 1;
                    }
                }

                // The done packet is just the 4-byte header, CMD_UPGRADE_DONE with length 4, and
                // has no checksum.
                total_len = 4;
                myAddText(RTB_SPY, SPY_TEXT, "\n\n---->>write_bin_to_dut_via_lan()...done\n" + "\n");
                sendbuf[0] = (byte)(0xFF & CMD_UPGRADE_DONE);
                sendbuf[1] = (byte)((0xFF00 & CMD_UPGRADE_DONE) >> 8);
                sendbuf[2] = (byte)(0xFF & total_len);
                sendbuf[3] = (byte)((0xFF00 & total_len) >> 8);

                // This loop has no fixed try limit. It sends, waits 30 ms and reads, ending on a
                // receive error or on an RSP_ACK first byte. Otherwise it
                // repeats until rwc.gAtest_flag is 0, which returns 1.
                int rtry2 = 5;
                do
                {
                    res = 0;
                    try
                    {
                        rmt.rwcSock1.SendTo(sendbuf, (int)total_len, SocketFlags.None, rmt.RemoteIpEndPoint1);
                        Thread.Sleep(30);
                    }
                    catch (Exception ex)
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_STOP send err" + "\n" + ex.ToString() + "\n\n");
                    }

                    try
                    {
                        rmt.rwcSock1.ReceiveTimeout = rec_time_out;
                        len = rmt.rwcSock1.Receive(rcvbuf);
                    }
                    catch (Exception ex)
                    {
                        if (CK_SHOW_DEBUG_WIN.Visible == true)
                            myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_STOP rcv err" + "\n" + ex.ToString() + "\n\n");
                        len = 0;
                        res = 1;
                    }

                    rtry2--;

                    if (res == 1 || rcvbuf[0] == rmt.RSP_ACK)
                    {
                        break;
                    }
                    if(rwc.gAtest_flag == 0)
                    {
                        rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

                        rmt.rwcSock1.ReceiveTimeout = 5000;
                        return 1;
                    }
                } while (true);

                myAddText(RTB_SPY, SPY_TEXT, "\n");
                string tmpmsg1 = rcvbuf.ToString().Replace("\r", "").Replace("\n", "");
                // A receive error leaves len at 0, so the done stage fails here with 1; success
                // needs a one-byte RSP_ACK.
                if ((len != 1) || (rcvbuf[0] != rmt.RSP_ACK))
                {
                    if (CK_SHOW_DEBUG_WIN.Visible == true)
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_STOP nak" + "\n");

                    rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

                    rmt.rwcSock1.ReceiveTimeout = 5000;
                    return 1;
                }
            }

            // Normal end, also reached when there was nothing to send: download mode off, timeout
            // back to 5000 ms, return 0.
            rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

            rmt.rwcSock1.ReceiveTimeout = 5000;
            return 0;
        }

    }
}
