/*
 * Loads a saved device-under-test settings file into the shared state (the rwc and perf objects
 * and the certification result objects) and onto the configuration, performance and certification
 * screens. The steps run in a fixed order: stop any active link, clear earlier results, then read
 * DUT type, region, LoRaWAN version, region channel settings, certification status, test
 * conditions and measured results, and finally refresh every dependent screen. Later stages
 * re-read type, region, class and version from the labels earlier stages wrote. Each stage catches
 * and logs its own failures and falls back to defaults.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.CodeDom;
using System.Drawing;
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
        /// Sets every performance pass/fail result (ping, RXC, Class A items, gateway items and the
        /// per-frequency results) to TESTED_NO, so no item counts as tested. The fixed bound of 9
        /// covers the gateway slots that the debug dump prints, indices 0 to 8. The bound of 16
        /// covers the per-index end-device frequency results.
        /// </summary>
        private void init_perf_per_test_mem()
        {
            int k;
            for (k = 0; k < this.perf.IDX_END_OF_RX1; k++)
            {
                this.perf.PERF_TEST_RESULT_PING[k] = TESTED_NO;
            }
            for (k = 0; k < this.perf.IDX_END_OF_RX1; k++)
            {
                this.perf.PERF_TEST_RESULT_RXC[k] = TESTED_NO;
            }
            for (k = 0; k < this.perf.NUM_LORA_PERF_TEST; k++)
            {
                this.perf.PERF_TEST_PF_A[k] = TESTED_NO;
            }

            for (k = 0; k < 9; k++)
            {
                this.perf.PERF_GW_TEST_RESULT[k] = TESTED_NO;
            }
            for (k = 0; k < 16; k++)
            {
                this.perf.PERF_ED_FREQ_PF[k] = TESTED_NO;
            }
            this.perf.PERF_GW_FREQ_PF = TESTED_NO;
        }

        /// <summary>
        /// Restores the file named by PrjData.DutIniName into memory and controls; id is used only
        /// in the first debug message. On a normal run rwc.gOpeningDutDataflag is 1 for almost the
        /// whole load and 0 at the end. The wait window is shown before reading starts and removed
        /// just before the final steps. Failures inside the guarded stages are logged and
        /// swallowed. Statements outside a try, such as the CH_MULTI reads and the closing tab
        /// and window updates, pass any exception to the caller.
        /// </summary>
        private void open_ini_dut(int id)
        {
            // The browser is cleaned even when the guard below returns early, so a rejected second
            // call still clears it.
            this.clean_wbrower();
            // Re-entry guard. The flag is held at 1 for the whole load, so any call made while it
            // is still 1 returns here without touching the link, the result arrays or the screens.
            if (this.rwc.gOpeningDutDataflag == 1)
            {
                return;
            }
            this.myDebug_msg("open_ini_dut()" + id.ToString());
            // The flag stays 0 while the link is stopped. It is raised to 1 only after the stop
            // command has been sent, and from then on it marks the load as in progress.
            this.rwc.gOpeningDutDataflag = 0;
            // The test is a substring match on the status label. Any text that contains CONNECTED
            // makes the tester receive the stop command before the file replaces the settings the
            // link was using.
            if (BT_CON_STATUS_TXT.Text.Contains("CONNECTED"))
            {
                this.send_link_stop_cmd();
            }
            this.rwc.gOpeningDutDataflag = 1;
            // Clears the NRT tested flags, the work counter, the log box, the auto-test flag and
            // the external TX power scroll. None of the earlier DUT's state then survives into the
            // screens rebuilt below.
            this.reset_nrt_tested_flag();
            this.rwc.gShow_current_work_cnt = 0;
            this.popup_wait_win();
            this.richTextBox1.Clear();
            this.rwc.gAtest_flag = 0;
            this.rwc.Dlg_Visible(this.VSCR_TXPOW_EXT, false);
            // The file is opened inside a try whose failure is swallowed. Every later IniReadValue
            // call passes its own default, and the result in each case follows from that default.
            string iniName = PrjData.DutIniName;
            ini ini;
            ini = new ini();
            try
            {
                ini.INIFile(iniName);
            }
            catch
            {

            }
            // Every status string starts as "NO", so a status that is never read counts as not
            // tested. The string tested ends up holding the certification status read last, and
            // for an end device it decides whether the regional results are loaded.
            string tested = "NO";
            string v104_cert_tested = "NO";
            string v104_all_re_tx_cert_tested = "NO";
            string v104_all_sim_cert_tested = "NO";
            string v104_all_apack_cert_tested = "NO";
            string v104_all_edur_cert_tested = "NO";
            string v104_clsb_cert_tested = "NO";
            string v104_clsc_cert_tested = "NO";
            string fuota_tested = "NO";
            string item_tested = "";
            this.myDebug_msg("open_ini_dut() read tested condition 0");
            int k = 0;
            // The version is zeroed before the read, so a file without DUT_INI/VERSION leaves 0.0
            // rather than the previous DUT's version.
            this.rwc.gDUT_INI_Ver = 0.0;
            string perf_tested = "NO";
            string lbt_ch_tested = "NO";
            string lbt_burst_tested = "NO";
            string gwt_nrt_tested = "NO";
            string str_def_loc_mask_file = "1.130";

            try
            {
                double.Parse(str_def_loc_mask_file.Replace(".", this.gSepChar));
            }
            catch
            {
            }
            // The version combo is reset to its first entry here. It is only set to the file's
            // version after the region has been applied.
            CB_LORAWAN_VER.SelectedIndex = 0;
            this.rwc.gDUT_INI_Ver = ini.IniReadValue("DUT_INI", "VERSION", 0.0);
            this.myDebug_msg("open_ini_dut() reading ver");
            init_perf_idx_ato_option();

            // Every pass/fail result array is reset to TESTED_NO before any result is read. The
            // result-reading stages set only the items the file marks as PASS or FAIL, so items
            // absent from the file stay untested.
            init_perf_per_test_mem();
            try
            {
                // These flags count as tested only when the stored string is exactly "YES". A
                // missing key gives the "NO" default, and any other spelling is treated the same
                // way.
                perf_tested = ini.IniReadValue("TESTED_INFO", "PERF_TESTED", "NO");
                lbt_ch_tested = ini.IniReadValue("TESTED_INFO", "PERF_LBT_CHANN_TESTED", "NO");
                lbt_burst_tested = ini.IniReadValue("TESTED_INFO", "PERF_LBT_BURST_TESTED", "NO");
                gwt_nrt_tested = ini.IniReadValue("TESTED_INFO", "PERF_GWT_NRT_TESTED", "NO");
                // Equipment model, all-region version, equipment serial and DevEUI are taken from
                // DUT_INFO. When a key is absent, the literal default beside it is used.
                this.rwc.gUSED_EQUIP = ini.IniReadValue("DUT_INFO", "EQUIP", "RWC5020A");
                this.gALL_REGION_VER = ini.IniReadValue("DUT_INFO", "ALL_REG_VER", "1.0");
                this.myDebug_msg("USED EQUIP=" + this.rwc.gUSED_EQUIP);
                this.rwc.gUSED_EQUIP_SN = ini.IniReadValue("DUT_INFO", "EQUIP_SN", "0x0000000");
                this.rwc.gTestedDevEUI = ini.IniReadValue("DUT_INFO", "DEV_EUI", "0000000000000000");
                // When the stored serial is exactly this string, the serial shown on the screen
                // label replaces it. Any other stored serial is kept as read.
                if (this.rwc.gUSED_EQUIP_SN.Equals("0x0000001"))
                {
                    this.rwc.gUSED_EQUIP_SN = this.LB_EQUIP_SN.Text;
                }
                this.myDebug_msg("open_ini_dut() PERF_TESTED=" + perf_tested);
                // All six begin and finish date strings default to a single space. Each one is
                // then passed through get_current_time_mystr and the returned string is stored
                // back in the same perf field.
                this.perf.PerTestBeginDate = ini.IniReadValue("TESTED_INFO", "PERF_TEST_BEGIN_DATE", " ");
                this.perf.PerTestFinishDate = ini.IniReadValue("TESTED_INFO", "PERF_TEST_FINISH_DATE", " ");
                this.perf.LbtBeginDate = ini.IniReadValue("TESTED_INFO", "PERF_TEST_LBT_BEGIN_DATE", " ");
                this.perf.LbtFinishDate = ini.IniReadValue("TESTED_INFO", "PERF_TEST_LBT_FINISH_DATE", " ");
                this.perf.NrtBeginDate = ini.IniReadValue("TESTED_INFO", "PERF_TEST_NREG_BEGIN_DATE", " ");
                this.perf.NrtFinishDate = ini.IniReadValue("TESTED_INFO", "PERF_TEST_NREG_FINISH_DATE", " ");
                this.perf.LbtElapsedTimeStr = ini.IniReadValue("TESTED_INFO", "PERF_LBT_ELAPSED_T", "00:00:00");
                this.perf.NrtElapsedTimeStr = ini.IniReadValue("TESTED_INFO", "PERF_NONREG_ELAPSED_T", "00:00:00");
                this.perf.PerTestBeginDate = get_current_time_mystr(this.perf.PerTestBeginDate);
                this.perf.PerTestFinishDate = get_current_time_mystr(this.perf.PerTestFinishDate);
                this.perf.LbtBeginDate = get_current_time_mystr(this.perf.LbtBeginDate);
                this.perf.LbtFinishDate = get_current_time_mystr(this.perf.LbtFinishDate);
                this.perf.NrtBeginDate = get_current_time_mystr(this.perf.NrtBeginDate);
                this.perf.NrtFinishDate = get_current_time_mystr(this.perf.NrtFinishDate);
                // Equals is case-sensitive, so "YES" sets TESTED and "yes", "Y" or a missing key
                // sets NOT_TESTED in LORA_TEST_DONE_FLAG.
                this.rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] = (perf_tested.Equals("YES")) ? TESTED : NOT_TESTED;
                this.rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] = (lbt_ch_tested.Equals("YES")) ? TESTED : NOT_TESTED;
                this.rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] = (lbt_burst_tested.Equals("YES")) ? TESTED : NOT_TESTED;
                this.rwc.LORA_TEST_DONE_FLAG[PERF_GWNR_TEST_IDX] = (gwt_nrt_tested.Equals("YES")) ? TESTED : NOT_TESTED;
                this.myDebug_msg("open_ini_dut() LORA_PERF_TEST_DONE_FLAG[]=" + this.rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX]);
                // Each LBT mode title turns blue when its mode is marked tested and black
                // otherwise. Reopening an untested DUT therefore also resets a title left blue by
                // the previous one.
                this.LB_LBT_CH_MODE_TITLE.ForeColor = (this.rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] == TESTED) ? System.Drawing.Color.Blue : System.Drawing.Color.Black;
                this.LB_LBT_BURST_MODE_TITLE.ForeColor = (this.rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] == TESTED) ? System.Drawing.Color.Blue : System.Drawing.Color.Black;
            }
            catch
            {
            }
            try
            {
                // When a new DUT is being created, a missing DUT_TYPE key falls back to the type
                // chosen in the new-DUT combo. When an existing file is opened, it falls back to
                // the type already in memory.
                if (this.rwc.gCreating_Dut_flag == 1)
                {
                    this.perf.gLORA_PERF_DUT_TYPE = ini.IniReadValue("PERF_SENS_TEST_COND", "DUT_TYPE", this.CB_NEW_DUT_TYPE.SelectedIndex);
                }
                else
                {
                    this.perf.gLORA_PERF_DUT_TYPE = ini.IniReadValue("PERF_SENS_TEST_COND", "DUT_TYPE", this.perf.gLORA_PERF_DUT_TYPE);
                }
                // The stored type is used only when it is a valid index into the mode combo, and
                // anything else selects 0. For example, a stored 5 with two items in the combo
                // gives 0. A negative stored value still passes this test.
                this.CB_DORRIBEX5020_MODE.SelectedIndex = (this.perf.gLORA_PERF_DUT_TYPE < this.CB_DORRIBEX5020_MODE.Items.Count) ? this.perf.gLORA_PERF_DUT_TYPE : 0;
                this.CB_DORRIBEX5020_MODE.Text = this.CB_DORRIBEX5020_MODE.Items[this.CB_DORRIBEX5020_MODE.SelectedIndex].ToString();
                // The one selected type is copied to all four per-screen type indices, so every
                // tab starts on the same DUT type.
                this.rwc.gPrvDevTypeIdx = this.CB_DORRIBEX5020_MODE.SelectedIndex;
                this.rwc.gLinkDutTypeIdx = this.rwc.gPrvDevTypeIdx;
                this.rwc.gPerfDutTypeIdx = this.rwc.gPrvDevTypeIdx;
                this.rwc.gFuncDutTypeIdx = this.rwc.gPrvDevTypeIdx;
                // Type 0 shows END DEVICE and every other value shows GATEWAY. Later stages choose
                // their branches by testing this label for "END", "GATE" or "GATEWAY".
                this.LB_CFG_DUT_TYPE.Text = (this.perf.gLORA_PERF_DUT_TYPE == 0) ? "END DEVICE" : "GATEWAY";
            }
            catch
            {
            }
            try
            {
                int region_idx = 0;
                // The region default follows the same rule as the type. A new DUT takes the
                // new-DUT combo's region, and an existing file takes the region combo's current
                // selection.
                region_idx = ini.IniReadValue("PERF_SENS_TEST_COND", "REGION", (this.rwc.gCreating_Dut_flag == 1) ? this.CB_NEW_DUT_REGION.SelectedIndex : this.CB_LORA_REGION.SelectedIndex);
                this.perf.gLORA_PERF_ED_REGION = region_idx;
                this.CB_LORA_REGION.SelectedIndex = region_idx;
                this.myDebug_msg("open_ini_dut() region2 = " + this.CB_LORA_REGION.Items[this.CB_LORA_REGION.SelectedIndex].ToString() + " region idx = " + region_idx.ToString());
                // Any region index at or above NUM_LORA_REGION is replaced by REGION_EU_868. The
                // clamped combo index then becomes the tested region and is copied to all four
                // per-screen region indices.
                this.CB_LORA_REGION.SelectedIndex = (this.perf.gLORA_PERF_ED_REGION < this.perf.NUM_LORA_REGION) ? this.perf.gLORA_PERF_ED_REGION : this.perf.REGION_EU_868;
                this.CB_LORA_REGION.Text = this.CB_LORA_REGION.Items[this.CB_LORA_REGION.SelectedIndex].ToString();
                this.perf.gPerfTestedRegion = this.CB_LORA_REGION.SelectedIndex;
                this.rwc.gPrvRegionIdx = this.perf.gPerfTestedRegion;
                this.rwc.gLinkRegionIdx = this.perf.gPerfTestedRegion;
                this.rwc.gPerfRegionIdx = this.perf.gPerfTestedRegion;
                this.rwc.gFuncRegionIdx = this.perf.gPerfTestedRegion;
                // The region label copies the combo text. Every region block below matches on this
                // label rather than on the index.
                this.LB_CFG_REGION.Text = this.CB_LORA_REGION.Text;
                this.perf.PERF_TESTED_WAN_VER_STR = ini.IniReadValue("PERF_SENS_TEST_COND", "WAN_VER", "1.0.2");
                // A stored "1.0.x" is rewritten as "1.0.2" and any other string is kept as read.
                // With no key at all the default is also "1.0.2".
                this.perf.PERF_TESTED_WAN_VER_STR = this.perf.PERF_TESTED_WAN_VER_STR.Contains("1.0.x") ? "1.0.2" : this.perf.PERF_TESTED_WAN_VER_STR;
                try
                {
                    // IndexOf gives -1 for a version string not in the list, and -1 clears the
                    // selection without throwing. The label set next still shows the stored
                    // string.
                    this.CB_LORAWAN_VER.SelectedIndex = this.CB_LORAWAN_VER.Items.IndexOf(this.perf.PERF_TESTED_WAN_VER_STR);
                }
                catch
                {
                    this.CB_LORAWAN_VER.SelectedIndex = 0;
                }
                // This label, not the combo, decides which certification branch runs: one for
                // 1.0.2 and 1.0.3, another for 1.0.4. The scenario lists are rebuilt for the same
                // version string.
                this.LB_CFG_LORA_VER.Text = this.perf.PERF_TESTED_WAN_VER_STR;
                this.listup_perf_per_scenario(this.CB_PERF_PER_SCENARIO, this.perf.PERF_TESTED_WAN_VER_STR);
                this.listup_perf_pow_scenario(this.CB_PERF_TXPOW_SCENARIO, this.perf.PERF_TESTED_WAN_VER_STR);
                int tester_act = 0;
                // Activation mode and class are restored through the combos. The class label
                // copies the combo text, and the condition and result stages later match that
                // label against "Class A", "Class B" and "Class C".
                tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "ACTIVATION", this.CB_OTAA_ABP.SelectedIndex);
                this.set_combobx_sel(this.CB_OTAA_ABP, tester_act);
                this.CB_CFG_CLASS.SelectedIndex = ini.IniReadValue("PERF_SENS_TEST_COND", "CLASS", 0);
                this.LB_CFG_CLASS.Text = this.CB_CFG_CLASS.Text;
                // The configuration labels and the RF channel groups are set up before the region
                // blocks, which then select the channel group and mask within them.
                set_dut_cfg_labels();
                this.setup_rf_ch_grp();
                // Each region block is a substring test on the region label, so a name that
                // contains more than one key runs every block it matches. EU_8, EU_4, IN and RU
                // restore only the channel mask. The mask defaults to the DEFAULT_CH_MASK_VAL
                // entry at the region combo's index, and
                // save_txpow_ch_mask_value_to_mem_n_update_ch_list then stores the mask and
                // updates the channel list.
                if (this.GetText(this.LB_CFG_REGION).Contains("EU_8"))
                {
                    this.NUM_PERF_CH_MASK.Value = (decimal)ini.IniReadValue("PERF_SENS_TEST_COND", "PERF_CH_MASK", this.perf.DEFAULT_CH_MASK_VAL[this.CB_LORA_REGION.SelectedIndex]);
                    this.save_txpow_ch_mask_value_to_mem_n_update_ch_list();
                }
                if (this.GetText(this.LB_CFG_REGION).Contains("EU_4"))
                {
                    this.NUM_PERF_CH_MASK.Value = (decimal)ini.IniReadValue("PERF_SENS_TEST_COND", "PERF_CH_MASK", this.perf.DEFAULT_CH_MASK_VAL[this.CB_LORA_REGION.SelectedIndex]);
                    this.save_txpow_ch_mask_value_to_mem_n_update_ch_list();
                }
                if (this.GetText(this.LB_CFG_REGION).Contains("US"))
                {
                    // US and AU restore the same CH_GROUP key, default 0, into the shared group
                    // combo. The selection actually made is then kept in that region's own memory
                    // field, gUsChGrpA or gAuChGrpA.
                    tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "CH_GROUP", 0);
                    this.set_combobx_sel(this.CB_RF_CHGRP, tester_act);
                    this.perf.gUsChGrpA = this.CB_RF_CHGRP.SelectedIndex;
                }
                if (this.GetText(this.LB_CFG_REGION).Contains("AU"))
                {
                    tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "CH_GROUP", 0);
                    this.set_combobx_sel(this.CB_RF_CHGRP, tester_act);
                    this.perf.gAuChGrpA = this.CB_RF_CHGRP.SelectedIndex;
                }
                if (this.GetText(this.LB_CFG_REGION).Contains("AS"))
                {
                    try
                    {
                        // AS runs setup_operator_ato_region_version(0) before choosing its channel
                        // mode. After that it restores the mask and the frequency offset, whose
                        // default is the control's current value. The RX2/beacon offset and the
                        // band-mode channel plan are derived only after both values are set. This
                        // block has its own try, so an AS failure is logged with its exception
                        // text and skips only the remaining AS steps.
                        this.setup_operator_ato_region_version(0);
                        tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "AS_CH_MODE", this.CB_AS_CH_MODE.SelectedIndex);
                        this.set_combobx_sel(this.CB_AS_CH_MODE, tester_act);
                        this.NUM_PERF_CH_MASK.Value = (decimal)ini.IniReadValue("PERF_SENS_TEST_COND", "PERF_CH_MASK", this.perf.DEFAULT_CH_MASK_VAL[this.CB_LORA_REGION.SelectedIndex]);
                        this.NUM_AS_FREQ_OFS.Value = (decimal)ini.IniReadValue("PERF_SENS_TEST_COND", "AS_FREQ_OFS", (double)this.NUM_AS_FREQ_OFS.Value);
                        this.get_rx2_beacon_freq_ofs_as();
                        this.save_ch_vary_as923_ato_bandmode();
                        this.save_txpow_ch_mask_value_to_mem_n_update_ch_list();
                        this.perf.gAsChMd = this.CB_AS_CH_MODE.SelectedIndex;
                        this.LB_CN_AS_CH_PLAN.Text = this.CB_AS_CH_MODE.Text;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() as_ch_err=" + exc.ToString());
                    }
                }
                if (this.GetText(this.LB_CFG_REGION).Contains("CN"))
                {
                    // CN uses setup mode 1 and then restores operator, channel plan, CLAA mode and
                    // channel group in that order. The plan the combo actually selected is kept in
                    // gCnChPlan and shown on the plan label.
                    this.setup_operator_ato_region_version(1);
                    tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "OPERATOR", 0);
                    this.set_combobx_sel(this.CB_OPERATOR, tester_act);
                    tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "CN_CH_PLAN", this.CB_CN_CH_PLAN.SelectedIndex);
                    this.set_combobx_sel(this.CB_CN_CH_PLAN, tester_act);
                    tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "CLAA_MODE", 0);
                    this.set_combobx_sel(this.CB_CLAA_MODE, tester_act);
                    tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "CH_GROUP", 0);
                    this.set_combobx_sel(this.CB_RF_CHGRP, tester_act);
                    this.perf.gCnChPlan = this.CB_CN_CH_PLAN.SelectedIndex;
                    this.LB_CN_AS_CH_PLAN.Text = this.CB_CN_CH_PLAN.Text;
                }
                if (this.GetText(this.LB_CFG_REGION).Contains("KR"))
                {
                    // KR selects the stored operator before calling setup mode 2, the reverse of
                    // the AS and CN order. The operator value read from the file is stored in
                    // gKoreaOp even if the combo cannot select it.
                    tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "OPERATOR", 0);
                    this.set_combobx_sel(this.CB_OPERATOR, tester_act);
                    this.myDebug_msg("open_ini_dut() KR-SKT Op=" + tester_act.ToString());
                    this.perf.gKoreaOp = tester_act;
                    this.setup_operator_ato_region_version(2);
                    this.myDebug_msg("open_ini_dut() " + this.CB_OPERATOR.SelectedIndex.ToString());
                    this.NUM_PERF_CH_MASK.Value = (decimal)ini.IniReadValue("PERF_SENS_TEST_COND", "PERF_CH_MASK", this.perf.DEFAULT_CH_MASK_VAL[this.CB_LORA_REGION.SelectedIndex]);
                    this.save_txpow_ch_mask_value_to_mem_n_update_ch_list();
                    LB_CFG_LORA_OP.Text = this.CB_OPERATOR.Text;
                }
                if (this.GetText(this.LB_CFG_REGION).Contains("IN"))
                {
                    this.NUM_PERF_CH_MASK.Value = (decimal)ini.IniReadValue("PERF_SENS_TEST_COND", "PERF_CH_MASK", this.perf.DEFAULT_CH_MASK_VAL[this.CB_LORA_REGION.SelectedIndex]);
                    this.save_txpow_ch_mask_value_to_mem_n_update_ch_list();
                }
                if (this.GetText(this.LB_CFG_REGION).Contains("RU"))
                {
                    NUM_PERF_CH_MASK.Value = (decimal)ini.IniReadValue("PERF_SENS_TEST_COND", "PERF_CH_MASK", this.perf.DEFAULT_CH_MASK_VAL[this.CB_LORA_REGION.SelectedIndex]);
                    this.save_txpow_ch_mask_value_to_mem_n_update_ch_list();
                }
                // Relay parameters are set after every region block, so they see the final region,
                // mask and channel selections. Any exception in this stage skips the remaining
                // steps and logs the 2-1 message.
                this.set_relay_params();
            }
            catch
            {
                this.myDebug_msg("fail to open_ini_dut() 2-1\n");
            }
            int v104_cert_tested_flag = 0;
            // Protocol parameters are read between the region stage and the certification stage.
            // The local 1.0.4 aggregate flag is zeroed before either runs.
            this.open_ini_prot_params();
            try
            {
                // cert_tested_flag is cleared first. A version label matching neither 1.0.2/1.0.3
                // nor 1.0.4 therefore leaves it false and reads no regional certification flag.
                this.rwc.cert_tested_flag = false;
                if ((this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.2") || this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.3")))
                {
                    try
                    {
                        // Korea has two certification keys, and the operator label chooses between
                        // them: text containing "LoRaWAN" reads CERTI_KR_TESTED and text
                        // containing "SKT" reads CERTI_SKT_TESTED. The region test here uses the
                        // combo text, while the stages above use the region label.
                        if (this.GetText(this.CB_LORA_REGION).Contains("KR") && this.GetText(this.LB_CFG_LORA_OP).Contains("LoRaWAN"))
                        {
                            tested = ini.IniReadValue("TESTED_INFO", "CERTI_KR_TESTED", "NO");
                            this.rwc.LORA_TEST_DONE_FLAG[CERT_KR_TEST_IDX] = tested.Equals("YES") ? TESTED : TESTED_NO;
                            this.myCertRg.tested_flag = this.rwc.LORA_TEST_DONE_FLAG[CERT_KR_TEST_IDX] == TESTED;
                            this.rwc.cert_tested_flag = this.myCertRg.tested_flag;
                        }
                        if (this.GetText(this.CB_LORA_REGION).Contains("KR") && this.GetText(this.LB_CFG_LORA_OP).Contains("SKT"))
                        {
                            tested = ini.IniReadValue("TESTED_INFO", "CERTI_SKT_TESTED", "NO");
                            this.rwc.LORA_TEST_DONE_FLAG[CERT_SK_TEST_IDX] = tested.Equals("YES") ? TESTED : TESTED_NO;
                            this.myCertRg.tested_flag = this.rwc.LORA_TEST_DONE_FLAG[CERT_SK_TEST_IDX] == TESTED;
                            this.rwc.cert_tested_flag = this.myCertRg.tested_flag;
                        }
                        if (this.GetText(this.CB_LORA_REGION).Contains("EU"))
                        {
                            // EU is the only region whose default is "YES", so a file without
                            // CERTI_EU_TESTED counts as EU-tested. The other regions need the key
                            // to be present and equal to "YES".
                            tested = ini.IniReadValue("TESTED_INFO", "CERTI_EU_TESTED", "YES");
                            this.rwc.LORA_TEST_DONE_FLAG[CERT_EU_TEST_IDX] = tested.Equals("YES") ? TESTED : TESTED_NO;
                            this.myCertRg.tested_flag = this.rwc.LORA_TEST_DONE_FLAG[CERT_EU_TEST_IDX] == TESTED;
                            this.rwc.cert_tested_flag = this.myCertRg.tested_flag;
                        }
                        if (this.GetText(this.CB_LORA_REGION).Contains("US"))
                        {
                            tested = ini.IniReadValue("TESTED_INFO", "CERTI_US_TESTED", "NO");
                            this.rwc.LORA_TEST_DONE_FLAG[CERT_US_TEST_IDX] = tested.Equals("YES") ? TESTED : TESTED_NO;
                            this.myCertRg.tested_flag = this.rwc.LORA_TEST_DONE_FLAG[CERT_US_TEST_IDX] == TESTED;
                            this.rwc.cert_tested_flag = this.myCertRg.tested_flag;
                        }
                        if (this.GetText(this.CB_LORA_REGION).Contains("AS"))
                        {
                            tested = ini.IniReadValue("TESTED_INFO", "CERTI_AS_TESTED", "NO");
                            this.rwc.LORA_TEST_DONE_FLAG[CERT_AS_TEST_IDX] = tested.Equals("YES") ? TESTED : TESTED_NO;
                            this.myCertRg.tested_flag = this.rwc.LORA_TEST_DONE_FLAG[CERT_AS_TEST_IDX] == TESTED;
                            this.rwc.cert_tested_flag = this.myCertRg.tested_flag;
                        }
                        if (this.GetText(this.CB_LORA_REGION).Contains("IN"))
                        {
                            tested = ini.IniReadValue("TESTED_INFO", "CERTI_IN_TESTED", "NO");
                            this.rwc.LORA_TEST_DONE_FLAG[CERT_IN_TEST_IDX] = tested.Equals("YES") ? TESTED : TESTED_NO;
                            this.myCertRg.tested_flag = this.rwc.LORA_TEST_DONE_FLAG[CERT_IN_TEST_IDX] == TESTED;
                            this.rwc.cert_tested_flag = this.myCertRg.tested_flag;
                        }
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.2/3 " + this.LB_CFG_LORA_VER.Text + " " + this.CB_LORA_REGION.Text + "(" + this.LB_CFG_LORA_OP.Text + ") tested=" + tested);
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.2/3 err" + this.LB_CFG_LORA_VER.Text + " " + this.CB_LORA_REGION.Text + "(" + this.LB_CFG_LORA_OP.Text + ") tested=" + tested);
                    }
                }
                else if (this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.4"))
                {
                    // For 1.0.4 each status key is read in its own try. A failure in one leaves
                    // its string at "NO" and still lets the others load. The string tested is
                    // overwritten by each read, so after this branch it holds the class C status.
                    v104_cert_tested_flag = 0;
                    try
                    {
                        v104_cert_tested = ini.IniReadValue("TESTED_INFO", "CERTI_ALL_TESTED", "NO");
                        this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_TEST_IDX] = v104_cert_tested.Equals("YES") ? TESTED : TESTED_NO;
                        tested = v104_cert_tested;
                        this.myCertRg.tested_flag = this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_TEST_IDX] == TESTED;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1 err10\n" + exc.ToString());
                    }
                    try
                    {
                        v104_all_re_tx_cert_tested = ini.IniReadValue("TESTED_INFO", "CERTI_ALL_RETX_TESTED", "NO");
                        this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_RETX_TEST_IDX] = v104_all_re_tx_cert_tested.Equals("YES") ? TESTED : TESTED_NO;
                        tested = v104_all_re_tx_cert_tested;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1 err11\n" + exc.ToString());
                    }
                    try
                    {
                        v104_all_sim_cert_tested = ini.IniReadValue("TESTED_INFO", "CERTI_ALL_SIMIL_TESTED", "NO");
                        this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_SIMIL_TEST_IDX] = v104_all_sim_cert_tested.Equals("YES") ? TESTED : TESTED_NO;
                        tested = v104_all_sim_cert_tested;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1 err12\n" + exc.ToString());
                    }
                    try
                    {
                        v104_all_apack_cert_tested = ini.IniReadValue("TESTED_INFO", "CERTI_ALL_APACK_TESTED", "NO");
                        this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_APACK_TEST_IDX] = v104_all_apack_cert_tested.Equals("YES") ? TESTED : TESTED_NO;
                        tested = v104_all_apack_cert_tested;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1 err12\n" + exc.ToString());
                    }
                    try
                    {
                        v104_all_edur_cert_tested = ini.IniReadValue("TESTED_INFO", "CERTI_ALL_EDUR_TESTED", "NO");
                        this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_EDUR_TEST_IDX] = v104_all_edur_cert_tested.Equals("YES") ? TESTED : TESTED_NO;
                        tested = v104_all_edur_cert_tested;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1 err12\n" + exc.ToString());
                    }
                    try
                    {
                        v104_clsb_cert_tested = ini.IniReadValue("TESTED_INFO", "CERTI_CLS_B_TESTED", "NO");
                        this.rwc.LORA_TEST_DONE_FLAG[CERT_CLS_B_TEST_IDX] = v104_clsb_cert_tested.Equals("YES") ? TESTED : TESTED_NO;
                        tested = v104_clsb_cert_tested;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1 err13\n" + exc.ToString());
                    }
                    try
                    {
                        v104_clsc_cert_tested = ini.IniReadValue("TESTED_INFO", "CERTI_CLS_C_TESTED", "NO");
                        this.rwc.LORA_TEST_DONE_FLAG[CERT_CLS_C_TEST_IDX] = v104_clsc_cert_tested.Equals("YES") ? TESTED : TESTED_NO;
                        tested = v104_clsc_cert_tested;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1 err14\n" + exc.ToString());
                    }
                    try
                    {
                        // The 1.0.4 aggregate is 1 when any of ALL, RETX, SIMIL, class B or class
                        // C is tested, while APACK and EDUR do not count. For example, ALL=NO with
                        // RETX=YES gives 1, and APACK=YES alone gives 0.
                        if (this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_TEST_IDX] == TESTED || this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_RETX_TEST_IDX] == TESTED || this.rwc.LORA_TEST_DONE_FLAG[CERT_ALL_SIMIL_TEST_IDX] == TESTED || (this.rwc.LORA_TEST_DONE_FLAG[CERT_CLS_B_TEST_IDX] == TESTED || this.rwc.LORA_TEST_DONE_FLAG[CERT_CLS_C_TEST_IDX] == TESTED))
                        {
                            v104_cert_tested_flag = 1;
                        }
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1" + this.LB_CFG_LORA_VER.Text + " = " + this.CB_LORA_REGION.Text + " tested = " + tested + " " + v104_all_re_tx_cert_tested + " " + v104_all_sim_cert_tested);
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() reading cert_tested v1.0.4/1.1 err" + this.LB_CFG_LORA_VER.Text + " = " + this.CB_LORA_REGION.Text + " tested = " + tested + " " + v104_all_re_tx_cert_tested + " " + v104_all_sim_cert_tested);
                    }
                }
                // A single FUOTA status drives two done-flags, the certification one and the
                // tester one, so the two always agree after a load.
                fuota_tested = ini.IniReadValue("TESTED_INFO", "CERTI_FUOTA_TESTED", "NO");
                this.rwc.LORA_TEST_DONE_FLAG[CERT_FUOTA_TEST_IDX] = fuota_tested.Equals("YES") ? TESTED : TESTED_NO;
                this.rwc.LORA_TEST_DONE_FLAG[RWC_FUOTA_TEST_IDX] = fuota_tested.Equals("YES") ? TESTED : TESTED_NO;
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 2-2\n");
            }

            try
            {
                // Operator-dependent controls are shown or hidden first. After that, AS reapplies
                // its band mode and CN reapplies its channel plan, according to the region label.
                this.set_op_params_vis_in_cfg_win();
                if (this.GetText(this.LB_CFG_REGION).Contains("AS"))
                {
                    this.set_as_band_mode();
                }
                else if (this.GetText(this.LB_CFG_REGION).Contains("CN"))
                {
                    this.set_cn_ch_plan();
                }
            }
            catch
            {
                this.myDebug_msg("set_op_params_vis_in_cfg_win");
            }
            this.TB_LOGGING_FNAME.Text = "";
            try
            {
                // The gateway ABP channel lists are rebuilt only for a gateway in ABP mode whose
                // performance test is marked done. The stored list size comes from the current
                // channel mask value.
                if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("GATE") && this.CB_OTAA_ABP.Text.Contains("ABP") && perf_tested.Contains("YES"))
                {

                    this.init_gwt_abp_ul_dl_ch_list_in_cfg_win((int)this.NUM_PERF_CH_MASK.Value);
                    int mask_val = (int)this.NUM_PERF_CH_MASK.Value;
                    // Frequencies for every index below iter are read back into memory, with the
                    // current memory value as the default. A grid row is added only where bit ii
                    // of the mask is set. For example, mask 5 (binary 101) with iter 3 reads three
                    // entries but shows only channels 00 and 02.
                    int iter = get_iter_from_mask(mask_val);
                    this.DGRID_GW_UL_CH_LIST.Rows.Clear();
                    try
                    {
                        if (iter > 0)
                        {
                            for (int ii = 0; ii < iter; ii++)
                            {
                                this.perf.gCommon_gwt_ul_abp_ch_list[ii] = (float)ini.IniReadValue("PERF_SENS_TEST_COND", "GW_UL_CHLIST_" + ii.ToString(), this.perf.gCommon_gwt_ul_abp_ch_list[ii]);
                                if (((mask_val >> ii) & 1) == 1)
                                {
                                    // Frequencies are shown with four decimals, and the locale
                                    // separator is replaced by a dot, so the grid reads the same
                                    // under any regional setting.
                                    Object[] ob = { "UL_CH_" + ii.ToString("D2"), this.perf.gCommon_gwt_ul_abp_ch_list[ii].ToString("F4").Replace(this.gSepChar, ".") };
                                    this.DGRID_GW_UL_CH_LIST.Rows.Add(ob);
                                }
                                this.myDebug_msg(this.perf.gCommon_gwt_ul_abp_ch_list[ii].ToString().Replace(this.gSepChar, "."));
                            }
                            for (int ii = 0; ii < iter; ii++)
                            {
                                this.perf.gCommon_gwt_dl_abp_ch_list[ii] = (float)ini.IniReadValue("PERF_SENS_TEST_COND", "GW_DL_CHLIST_" + ii.ToString(), this.perf.gCommon_gwt_dl_abp_ch_list[ii]);
                                if (((mask_val >> ii) & 1) == 1)
                                {
                                    Object[] ob = { "DL_CH_" + ii.ToString("D2"), this.perf.gCommon_gwt_dl_abp_ch_list[ii].ToString("F4").Replace(this.gSepChar, ".") };
                                    this.DGRID_GW_DL_CH_LIST.Rows.Add(ob);
                                }
                                this.myDebug_msg(this.perf.gCommon_gwt_dl_abp_ch_list[ii].ToString().Replace(this.gSepChar, "."));
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() err4=\n" + exc.ToString());
                    }
                }
            }
            catch
            {
                this.myDebug_msg("fail to read gwt abp ul/dl ch list");
            }
            // The 8-channel option defaults to on. On gives gCH_MAX 8 and off gives 16. The
            // 64-channel and group-2 32-channel options default to off, and all three checkboxes
            // are set before the mask is recomputed from them.
            bool ck_8ch = ini.IniReadValue("CH_MULTI", "OPT1", true);
            this.CK_ED_8CH.Checked = ck_8ch;
            if (this.CK_ED_8CH.Checked)
            {
                this.perf.gCH_MAX = 8;
            }
            else
            {
                this.perf.gCH_MAX = 16;
            }
            bool ck_64ch = ini.IniReadValue("CH_MULTI", "OPT2", false);
            this.CK_ED_64CH.Checked = ck_64ch;
            bool ck_32ch_gr2 = ini.IniReadValue("CH_MULTI", "OPT3", false);
            this.CK_ED_32CH_GR2.Checked = ck_32ch_gr2;
            this.set_ch_mask_ato_8_64_ch(0);
            try
            {
                // Certification results are restored only for end devices. For a gateway this
                // whole block is skipped, and the certification objects keep whatever state they
                // already had.
                if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("END"))
                {
                    // The monitor line joins region, LoRaWAN version and operator with colons,
                    // taken from the configuration labels.
                    this.LB_CERT_MON_DISP.Text = this.LB_CFG_REGION.Text + ":" + this.LB_CFG_LORA_VER.Text + ":" + this.LB_CFG_LORA_OP.Text;
                    this.myDebug_msg("--open_ini_dut() read cert regional test result---");
                    if ((this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.2") || this.GetText(this.LB_CFG_LORA_VER).Contains("1.0.3")))
                    {
                        this.myDebug_msg("-CERTI_TESTED- 1.0.2/3 TESTED=" + tested);
                    }
                    else
                    {
                        this.myDebug_msg("-CERTI_TESTED- 1.0.4 v104_cert_tested=" + v104_cert_tested_flag.ToString());
                        this.myDebug_msg("-CERTI_ALL_TESTED=" + v104_cert_tested);
                        this.myDebug_msg("-CERTI_ALL_RETX_TESTED=" + v104_all_re_tx_cert_tested);
                        this.myDebug_msg("-CERTI_ALL_SIMIL_TESTED=" + v104_all_sim_cert_tested);
                        this.myDebug_msg("-CERTI_ALL_APACK_TESTED=" + v104_all_apack_cert_tested);
                        this.myDebug_msg("-CERTI_ALL_EDUR_TESTED=" + v104_all_edur_cert_tested);
                        this.myDebug_msg("-CERTI_CLS_B_TESTED=" + v104_clsb_cert_tested);
                        this.myDebug_msg("-CERTI_CLS_C_TESTED=" + v104_clsc_cert_tested);
                        // For 1.0.4 the per-status string tested is replaced by the aggregate. The
                        // regional result object therefore loads results when any counted 1.0.4
                        // status is YES, even though only class C was read last into tested.
                        tested = (v104_cert_tested_flag == 1) ? "YES" : "NO";
                    }
                    // After the regional certification control is initialised, each result object
                    // is handled only if it is non-null. Each one is flagged tested only when its
                    // own status string is exactly "YES", and only then is it replaced by the
                    // object that get_cert_test_result_from_ini_2 returns.
                    this.initialize_cert_ctrl(CERT_REGIONAL);
                    this.myDebug_msg("--open_ini_dut() myCertRg is initialized " + this.myCertRg.Tree.ToString());
                    if (this.myCertRg != null)
                    {
                        this.myCertRg.tested_flag = (tested == "YES") ? true : false;
                        if (this.myCertRg.tested_flag)
                        {
                            this.myDebug_msg("--open_ini_dut() read cert all test result---");
                            this.myCertRg = get_cert_test_result_from_ini_2(ini, this.myCertRg, tested);
                        }
                        this.myDebug_msg("-CERTI_TESTED- TESTED=" + tested);
                    }
                    else
                    {
                        this.myDebug_msg("--open_ini_dut() myCertRg is initialized myCertRg==null");
                    }
                    if (this.myCertRgReTX != null)
                    {
                        this.myCertRgReTX.tested_flag = (v104_all_re_tx_cert_tested == "YES") ? true : false;
                        this.myDebug_msg("-CERTI_TESTED- (ReTX)TESTED=" + v104_all_re_tx_cert_tested);
                        if (this.myCertRgReTX.tested_flag)
                        {
                            this.myDebug_msg("--open_ini_dut() read cert retx test result---");
                            this.myCertRgReTX = get_cert_test_result_from_ini_2(ini, this.myCertRgReTX, v104_all_re_tx_cert_tested);
                        }
                    }
                    if (this.myCertRgSimil != null)
                    {
                        this.myCertRgSimil.tested_flag = (v104_all_sim_cert_tested == "YES") ? true : false;
                        this.myDebug_msg("-CERTI_TESTED- (Simil)TESTED=" + v104_all_sim_cert_tested);
                        if (this.myCertRgSimil.tested_flag)
                        {
                            this.myDebug_msg("--open_ini_dut() read cert simil test result---");
                            this.myCertRgSimil = get_cert_test_result_from_ini_2(ini, this.myCertRgSimil, v104_all_sim_cert_tested);
                        }
                    }
                    if (this.myCertRgApack != null)
                    {
                        this.myCertRgApack.tested_flag = (v104_all_apack_cert_tested == "YES") ? true : false;
                        this.myDebug_msg("-CERTI_TESTED- (Apack)TESTED=" + v104_all_apack_cert_tested);
                        if (this.myCertRgApack.tested_flag)
                        {
                            this.myDebug_msg("--open_ini_dut() read cert apack test result---");
                            this.myCertRgApack = get_cert_test_result_from_ini_2(ini, this.myCertRgApack, v104_all_apack_cert_tested);
                        }
                    }
                    if (this.myCertRgEdur != null)
                    {
                        this.myCertRgEdur.tested_flag = (v104_all_edur_cert_tested == "YES") ? true : false;
                        this.myDebug_msg("-CERTI_TESTED- (End Device Under Relay)TESTED=" + v104_all_edur_cert_tested);
                        if (this.myCertRgEdur.tested_flag)
                        {
                            this.myDebug_msg("--open_ini_dut() read cert EDUR test result---");
                            this.myCertRgEdur = get_cert_test_result_from_ini_2(ini, this.myCertRgEdur, v104_all_edur_cert_tested);
                        }
                    }
                    // The FUOTA control is initialised separately, after the regional objects, and
                    // loads its results under the same "YES" rule using the FUOTA status.
                    this.initialize_cert_ctrl(CERT_FUOTA);
                    if (this.myCertFt != null)
                    {
                        this.myCertFt.tested_flag = (fuota_tested == "YES") ? true : false;
                        if (this.myCertFt.tested_flag)
                        {
                            this.myCertFt = get_cert_test_result_from_ini_2(ini, this.myCertFt, fuota_tested);
                        }
                    }
                    this.myDebug_msg("open_ini_dut()\n" + this.myCertRg.RegionStr + "\n" + this.myCertFt.RegionStr + "\n" + this.myCertRg.cert_ver);
                    // The certification checkboxes are refreshed after all result objects are
                    // loaded and before their test dates are read.
                    this.refresh_cert_ck_ato_opt();
                    try
                    {
                        if (this.myCertRg != null)
                        {
                            // Date keys are built from each object's RegionStr with a prefix per
                            // test family: none for the main regional and FUOTA objects, then
                            // RgTX, RgSim, RgApack and RgEdur. For example, the retransmission
                            // begin date is read from "RgTX" + RegionStr + "_TEST_BEGIN_DATE", and
                            // a missing key gives a single space.
                            this.myCertRg.TestBeginDate = ini.IniReadValue("TESTED_INFO", this.myCertRg.RegionStr + "_TEST_BEGIN_DATE", " ");
                        }
                        if (this.myCertRg != null)
                        {
                            this.myCertRg.TestFinishDate = ini.IniReadValue("TESTED_INFO", this.myCertRg.RegionStr + "_TEST_FINISH_DATE", " ");
                        }
                        if (this.myCertRgReTX != null)
                        {
                            this.myCertRgReTX.TestBeginDate = ini.IniReadValue("TESTED_INFO", "RgTX" + this.myCertRgReTX.RegionStr + "_TEST_BEGIN_DATE", " ");
                        }
                        if (this.myCertRgReTX != null)
                        {
                            this.myCertRgReTX.TestFinishDate = ini.IniReadValue("TESTED_INFO", "RgTX" + this.myCertRgReTX.RegionStr + "_TEST_FINISH_DATE", " ");
                        }
                        if (this.myCertRgSimil != null)
                        {
                            this.myCertRgSimil.TestBeginDate = ini.IniReadValue("TESTED_INFO", "RgSim" + this.myCertRgSimil.RegionStr + "_TEST_BEGIN_DATE", " ");
                        }
                        if (this.myCertRgSimil != null)
                        {
                            this.myCertRgSimil.TestFinishDate = ini.IniReadValue("TESTED_INFO", "RgSim" + this.myCertRgSimil.RegionStr + "_TEST_FINISH_DATE", " ");
                        }
                        if (this.myCertRgApack != null)
                        {
                            this.myCertRgApack.TestBeginDate = ini.IniReadValue("TESTED_INFO", "RgApack" + this.myCertRgApack.RegionStr + "_TEST_BEGIN_DATE", " ");
                        }
                        if (this.myCertRgApack != null)
                        {
                            this.myCertRgApack.TestFinishDate = ini.IniReadValue("TESTED_INFO", "RgApack" + this.myCertRgApack.RegionStr + "_TEST_FINISH_DATE", " ");
                        }
                        if (this.myCertRgEdur != null)
                        {
                            this.myCertRgEdur.TestBeginDate = ini.IniReadValue("TESTED_INFO", "RgEdur" + this.myCertRgEdur.RegionStr + "_TEST_BEGIN_DATE", " ");
                        }
                        if (this.myCertRgEdur != null)
                        {
                            this.myCertRgEdur.TestFinishDate = ini.IniReadValue("TESTED_INFO", "RgEdur" + this.myCertRgEdur.RegionStr + "_TEST_FINISH_DATE", " ");
                        }
                        if (this.myCertFt != null)
                        {
                            this.myCertFt.TestBeginDate = ini.IniReadValue("TESTED_INFO", "" + 
                                this.myCertFt.RegionStr + "_TEST_BEGIN_DATE", " ");
                        }
                        if (this.myCertFt != null)
                        {
                            this.myCertFt.TestFinishDate = ini.IniReadValue("TESTED_INFO", this.myCertFt.RegionStr + "_TEST_FINISH_DATE", " ");
                        }
                        // All dates are read first and then each is passed through
                        // get_current_time_mystr. An exception in either half is logged as err5
                        // and stops the remaining date handling.
                        if (this.myCertRg != null)
                        {
                            this.myCertRg.TestBeginDate = get_current_time_mystr(this.myCertRg.TestBeginDate);
                        }
                        if (this.myCertRg != null)
                        {
                            this.myCertRg.TestFinishDate = get_current_time_mystr(this.myCertRg.TestFinishDate);
                        }
                        if (this.myCertRgReTX != null)
                        {
                            this.myCertRgReTX.TestBeginDate = get_current_time_mystr(this.myCertRgReTX.TestBeginDate);
                        }
                        if (this.myCertRgReTX != null)
                        {
                            this.myCertRgReTX.TestFinishDate = get_current_time_mystr(this.myCertRgReTX.TestFinishDate);
                        }
                        if (this.myCertRgSimil != null)
                        {
                            this.myCertRgSimil.TestBeginDate = get_current_time_mystr(this.myCertRgSimil.TestBeginDate);
                        }
                        if (this.myCertRgSimil != null)
                        {
                            this.myCertRgSimil.TestFinishDate = get_current_time_mystr(this.myCertRgSimil.TestFinishDate);
                        }
                        if (this.myCertRgApack != null)
                        {
                            this.myCertRgApack.TestBeginDate = get_current_time_mystr(this.myCertRgApack.TestBeginDate);
                        }
                        if (this.myCertRgApack != null)
                        {
                            this.myCertRgApack.TestFinishDate = get_current_time_mystr(this.myCertRgApack.TestFinishDate);
                        }
                        if (this.myCertRgEdur != null)
                        {
                            this.myCertRgEdur.TestBeginDate = get_current_time_mystr(this.myCertRgEdur.TestBeginDate);
                        }
                        if (this.myCertRgEdur != null)
                        {
                            this.myCertRgEdur.TestFinishDate = get_current_time_mystr(this.myCertRgEdur.TestFinishDate);
                        }
                        if (this.myCertFt != null)
                        {
                            this.myCertFt.TestBeginDate = get_current_time_mystr(this.myCertFt.TestBeginDate);
                        }
                        if (this.myCertFt != null)
                        {
                            this.myCertFt.TestFinishDate = get_current_time_mystr(this.myCertFt.TestFinishDate);
                        }
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("open_ini_dut() err5=\n" + exc.ToString());
                    }
                }
            }
            catch (Exception exc)
            {
                this.myDebug_msg("open_ini_dut() err=\n" + exc.ToString());
            }
            try
            {
                // Path loss is stored as text with a default of "0.0". The gSepChar-to-dot
                // replacement is made before decimal.Parse, and a parse failure leaves the control
                // unchanged and logs the failure.
                string pl_0 = ini.IniReadValue("PERF_SENS_TEST_COND", "PERF_PATH_LOSS", "0.0");
                this.NUM_PERF_USER_PATH_LOSS.Value = decimal.Parse(pl_0.Replace(this.gSepChar, "."));
            }
            catch
            {
                this.myDebug_msg("reading fail pathloss");
            }


            this.myDebug_msg("-end of reading CERT RESULT-");
            try
            {
                this.myDebug_msg("-start of reading ED PERF CONDI-");
                if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("END"))
                {
                    this.myDebug_msg("open_ini_dut() READING_PERF CONDI " + this.GetText(this.LB_CFG_CLASS));
                    // Receive-sensitivity test conditions are restored for the class named on the
                    // class label. Class B and class C read IDX_END_OF_RX1 - IDX_STT_OF_RX1
                    // entries from their PING and RXC sections. Class A reads IDX_END_OF_RX1
                    // entries for both RX1 and RX2.
                    if (this.GetText(this.LB_CFG_CLASS).Contains("Class B"))
                    {
                        try
                        {
                            for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                            {
                                // Each entry has six parameters. Start power and pass criterion
                                // default to the matching BACKUP arrays. Step defaults to 1, the
                                // number of power points to 10, the target PER to 0.1 and the
                                // packet count to 60.
                                this.perf.LORA_PERF_PING_TESTED_POW_START[ii] = ini.IniReadValue("PERF_SENS_TEST_PING_COND", "PERF_POW_START_" + ii.ToString(), this.perf.LORA_PERF_PING_POW_START_BACKUP[ii]);
                                this.perf.LORA_PERF_PING_TESTED_SENS_CRITERIA[ii] = ini.IniReadValue("PERF_SENS_TEST_PING_COND", "PERF_SENS_CRITERIA_" + ii.ToString(), this.perf.LORA_PERF_PING_SENS_CRITERIA_BACKUP[ii]);
                                this.perf.LORA_PERF_PING_TESTED_POW_STEP[ii] = ini.IniReadValue("PERF_SENS_TEST_PING_COND", "PERF_POW_STEP_" + ii.ToString(), 1d);
                                this.perf.LORA_PERF_PING_TESTED_NUM_POW[ii] = ini.IniReadValue("PERF_SENS_TEST_PING_COND", "PERF_NUM_POW_" + ii.ToString(), 10);
                                this.perf.LORA_PERF_PING_TESTED_TARGET_PER[ii] = ini.IniReadValue("PERF_SENS_TEST_PING_COND", "PERF_POW_TARGET_PER_" + ii.ToString(), 0.1);
                                this.perf.LORA_PERF_PING_TESTED_NUM_PACKET[ii] = ini.IniReadValue("PERF_SENS_TEST_PING_COND", "PERF_NUM_PACKET_" + ii.ToString(), 60);
                                // The TESTING arrays are set equal to the TESTED values just read,
                                // so the next run starts from the file's conditions.
                                this.perf.LORA_PERF_PING_TESTING_POW_START[ii] = this.perf.LORA_PERF_PING_TESTED_POW_START[ii];
                                this.perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[ii] = this.perf.LORA_PERF_PING_TESTED_SENS_CRITERIA[ii];
                                this.perf.LORA_PERF_PING_TESTING_POW_STEP[ii] = this.perf.LORA_PERF_PING_TESTED_POW_STEP[ii];
                                this.perf.LORA_PERF_PING_TESTING_NUM_POW[ii] = this.perf.LORA_PERF_PING_TESTED_NUM_POW[ii];
                                this.perf.LORA_PERF_PING_TESTING_TARGET_PER[ii] = this.perf.LORA_PERF_PING_TESTED_TARGET_PER[ii];
                                this.perf.LORA_PERF_PING_TESTING_NUM_PACKET[ii] = this.perf.LORA_PERF_PING_TESTED_NUM_PACKET[ii];
                                this.myDebug_msg(this.perf.LORA_PERF_PING_TESTED_POW_START[ii].ToString() + "\t" + this.perf.LORA_PERF_PING_TESTED_SENS_CRITERIA[ii].ToString() + "\t" + this.perf.LORA_PERF_PING_TESTED_POW_STEP[ii].ToString() + "\t" + this.perf.LORA_PERF_PING_TESTED_NUM_POW[ii].ToString() + "\t" + this.perf.LORA_PERF_PING_TESTED_TARGET_PER[ii].ToString());
                                // The graph's left X limit is raised to any start power above its
                                // current value that lies within its min/max. Across the loop it
                                // ends at the largest in-range start. For example, limit -130 with
                                // starts -120 and -110 ends at -110, and a start of -140 is
                                // ignored.
                                if (this.perf.LORA_PERF_PING_TESTED_POW_START[ii] > (double)this.NUM_GRH_XLEFT.Value && this.perf.LORA_PERF_PING_TESTED_POW_START[ii] <= (double)this.NUM_GRH_XLEFT.Maximum && this.perf.LORA_PERF_PING_TESTED_POW_START[ii] >= (double)this.NUM_GRH_XLEFT.Minimum)
                                {
                                    this.NUM_GRH_XLEFT.Value = (decimal)this.perf.LORA_PERF_PING_TESTED_POW_START[ii];
                                }
                            }
                        }
                        catch
                        {
                            this.myDebug_msg("open_ini_dut() READING_PERF CONDI err");
                        }
                    }
                    else if (this.GetText(this.LB_CFG_CLASS).Contains("Class C"))
                    {
                        for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                        {
                            this.perf.LORA_PERF_RXC_TESTED_POW_START[ii] = ini.IniReadValue("PERF_SENS_TEST_RXC_COND", "PERF_POW_START_" + ii.ToString(), this.perf.LORA_PERF_RXC_POW_START_BACKUP[ii]);
                            this.perf.LORA_PERF_RXC_TESTED_SENS_CRITERIA[ii] = ini.IniReadValue("PERF_SENS_TEST_RXC_COND", "PERF_SENS_CRITERIA_" + ii.ToString(), this.perf.LORA_PERF_RXC_SENS_CRITERIA_BACKUP[ii]);
                            this.perf.LORA_PERF_RXC_TESTED_POW_STEP[ii] = ini.IniReadValue("PERF_SENS_TEST_RXC_COND", "PERF_POW_STEP_" + ii.ToString(), 1d);
                            this.perf.LORA_PERF_RXC_TESTED_NUM_POW[ii] = ini.IniReadValue("PERF_SENS_TEST_RXC_COND", "PERF_NUM_POW_" + ii.ToString(), 10);
                            this.perf.LORA_PERF_RXC_TESTED_TARGET_PER[ii] = ini.IniReadValue("PERF_SENS_TEST_RXC_COND", "PERF_POW_TARGET_PER_" + ii.ToString(), 0.1);
                            this.perf.LORA_PERF_RXC_TESTED_NUM_PACKET[ii] = ini.IniReadValue("PERF_SENS_TEST_RXC_COND", "PERF_NUM_PACKET_" + ii.ToString(), 60);
                            this.perf.LORA_PERF_RXC_TESTING_POW_START[ii] = this.perf.LORA_PERF_RXC_TESTED_POW_START[ii];
                            this.perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[ii] = this.perf.LORA_PERF_RXC_TESTED_SENS_CRITERIA[ii];
                            this.perf.LORA_PERF_RXC_TESTING_POW_STEP[ii] = this.perf.LORA_PERF_RXC_TESTED_POW_STEP[ii];
                            this.perf.LORA_PERF_RXC_TESTING_NUM_POW[ii] = this.perf.LORA_PERF_RXC_TESTED_NUM_POW[ii];
                            this.perf.LORA_PERF_RXC_TESTING_TARGET_PER[ii] = this.perf.LORA_PERF_RXC_TESTED_TARGET_PER[ii];
                            this.perf.LORA_PERF_RXC_TESTING_NUM_PACKET[ii] = this.perf.LORA_PERF_RXC_TESTED_NUM_PACKET[ii];
                            if (this.perf.LORA_PERF_RXC_TESTED_POW_START[ii] > (double)this.NUM_GRH_XLEFT.Value && this.perf.LORA_PERF_RXC_TESTED_POW_START[ii] <= (double)this.NUM_GRH_XLEFT.Maximum && this.perf.LORA_PERF_RXC_TESTED_POW_START[ii] >= (double)this.NUM_GRH_XLEFT.Minimum)
                            {
                                this.NUM_GRH_XLEFT.Value = (decimal)this.perf.LORA_PERF_RXC_TESTED_POW_START[ii];
                            }
                        }
                    }
                    else if (this.GetText(this.LB_CFG_CLASS).Contains("Class A"))
                    {
                        for (int ii = 0; ii < this.perf.IDX_END_OF_RX1; ii++)
                        {
                            this.perf.LORA_PERF_RX1_TESTED_POW_START[ii] = ini.IniReadValue("PERF_SENS_TEST_RX1_COND", "PERF_POW_START_" + ii.ToString(), this.perf.LORA_PERF_RX1_POW_START_BACKUP[ii]);
                            this.perf.LORA_PERF_RX1_TESTED_SENS_CRITERIA[ii] = ini.IniReadValue("PERF_SENS_TEST_RX1_COND", "PERF_SENS_CRITERIA_" + ii.ToString(), this.perf.LORA_PERF_RX1_SENS_CRITERIA_BACKUP[ii]);
                            this.perf.LORA_PERF_RX1_TESTED_POW_STEP[ii] = ini.IniReadValue("PERF_SENS_TEST_RX1_COND", "PERF_POW_STEP_" + ii.ToString(), 1d);
                            this.perf.LORA_PERF_RX1_TESTED_NUM_POW[ii] = ini.IniReadValue("PERF_SENS_TEST_RX1_COND", "PERF_NUM_POW_" + ii.ToString(), 10);
                            this.perf.LORA_PERF_RX1_TESTED_TARGET_PER[ii] = ini.IniReadValue("PERF_SENS_TEST_RX1_COND", "PERF_POW_TARGET_PER_" + ii.ToString(), 0.1);
                            this.perf.LORA_PERF_RX1_TESTED_NUM_PACKET[ii] = ini.IniReadValue("PERF_SENS_TEST_RX1_COND", "PERF_NUM_PACKET_" + ii.ToString(), 60);
                            this.perf.LORA_PERF_RX1_TESTING_POW_START[ii] = this.perf.LORA_PERF_RX1_TESTED_POW_START[ii];
                            this.perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[ii] = this.perf.LORA_PERF_RX1_TESTED_SENS_CRITERIA[ii];
                            this.perf.LORA_PERF_RX1_TESTING_POW_STEP[ii] = this.perf.LORA_PERF_RX1_TESTED_POW_STEP[ii];
                            this.perf.LORA_PERF_RX1_TESTING_NUM_POW[ii] = this.perf.LORA_PERF_RX1_TESTED_NUM_POW[ii];
                            this.perf.LORA_PERF_RX1_TESTING_TARGET_PER[ii] = this.perf.LORA_PERF_RX1_TESTED_TARGET_PER[ii];
                            this.perf.LORA_PERF_RX1_TESTING_NUM_PACKET[ii] = this.perf.LORA_PERF_RX1_TESTED_NUM_PACKET[ii];
                            if (this.perf.LORA_PERF_RX1_TESTED_POW_START[ii] > (double)this.NUM_GRH_XLEFT.Value && this.perf.LORA_PERF_RX1_TESTED_POW_START[ii] <= (double)this.NUM_GRH_XLEFT.Maximum && this.perf.LORA_PERF_RX1_TESTED_POW_START[ii] >= (double)this.NUM_GRH_XLEFT.Minimum)
                            {
                                this.NUM_GRH_XLEFT.Value = (decimal)this.perf.LORA_PERF_RX1_TESTED_POW_START[ii];
                            }
                        }
                        for (int ii = 0; ii < this.perf.IDX_END_OF_RX1; ii++)
                        {
                            // For class A the downlink target frequency list is also restored,
                            // with each entry defaulting to the frequency already in memory.
                            this.perf.gPER_TESTING_TARGET_DL_FREQ_LIST[ii] = (float)ini.IniReadValue("PERF_DL_SENS_TARGET_CH_FREQ", "CH_" + ii.ToString(), this.perf.gPER_TESTING_TARGET_DL_FREQ_LIST[ii]);
                        }
                        for (int ii = 0; ii < this.perf.IDX_END_OF_RX1; ii++)
                        {
                            this.perf.LORA_PERF_RX2_TESTED_POW_START[ii] = ini.IniReadValue("PERF_SENS_TEST_RX2_COND", "PERF_POW_START_" + ii.ToString(), this.perf.LORA_PERF_RX2_POW_START_BACKUP[ii]);
                            this.perf.LORA_PERF_RX2_TESTED_SENS_CRITERIA[ii] = ini.IniReadValue("PERF_SENS_TEST_RX2_COND", "PERF_SENS_CRITERIA_" + ii.ToString(), this.perf.LORA_PERF_RX2_SENS_CRITERIA_BACKUP[ii]);
                            this.perf.LORA_PERF_RX2_TESTED_POW_STEP[ii] = ini.IniReadValue("PERF_SENS_TEST_RX2_COND", "PERF_POW_STEP_" + ii.ToString(), 1d);
                            this.perf.LORA_PERF_RX2_TESTED_NUM_POW[ii] = ini.IniReadValue("PERF_SENS_TEST_RX2_COND", "PERF_NUM_POW_" + ii.ToString(), 10);
                            this.perf.LORA_PERF_RX2_TESTED_TARGET_PER[ii] = ini.IniReadValue("PERF_SENS_TEST_RX2_COND", "PERF_POW_TARGET_PER_" + ii.ToString(), 0.1);
                            this.perf.LORA_PERF_RX2_TESTED_NUM_PACKET[ii] = ini.IniReadValue("PERF_SENS_TEST_RX2_COND", "PERF_NUM_PACKET_" + ii.ToString(), 60);
                            this.perf.LORA_PERF_RX2_TESTING_POW_START[ii] = this.perf.LORA_PERF_RX2_TESTED_POW_START[ii];
                            this.perf.LORA_PERF_RX2_TESTING_SENS_CRITERIA[ii] = this.perf.LORA_PERF_RX2_TESTED_SENS_CRITERIA[ii];
                            this.perf.LORA_PERF_RX2_TESTING_POW_STEP[ii] = this.perf.LORA_PERF_RX2_TESTED_POW_STEP[ii];
                            this.perf.LORA_PERF_RX2_TESTING_NUM_POW[ii] = this.perf.LORA_PERF_RX2_TESTED_NUM_POW[ii];
                            this.perf.LORA_PERF_RX2_TESTING_TARGET_PER[ii] = this.perf.LORA_PERF_RX2_TESTED_TARGET_PER[ii];
                            this.perf.LORA_PERF_RX2_TESTING_NUM_PACKET[ii] = this.perf.LORA_PERF_RX2_TESTED_NUM_PACKET[ii];
                            if (this.perf.LORA_PERF_RX2_TESTED_POW_START[ii] > (double)this.NUM_GRH_XLEFT.Value && this.perf.LORA_PERF_RX2_TESTED_POW_START[ii] <= (double)this.NUM_GRH_XLEFT.Maximum && this.perf.LORA_PERF_RX2_TESTED_POW_START[ii] >= (double)this.NUM_GRH_XLEFT.Minimum)
                            {
                                this.NUM_GRH_XLEFT.Value = (decimal)this.perf.LORA_PERF_RX2_TESTED_POW_START[ii];
                            }
                        }
                    }

                    // This sleep runs on the calling thread, so the whole form pauses for SLP_T
                    // before the gateway conditions are read.
                    System.Threading.Thread.Sleep(SLP_T);
                }
                this.myDebug_msg("-start of reading GW PERF CONDI-");
                // For CN the channel-mode group list is rebuilt for the operator, and then the
                // stored channel group is selected in it again.
                if (this.GetText(this.LB_CFG_REGION).Contains("CN"))
                {
                    this.setup_china_ch_mode_group_list_ato_op_in_cfg_win();
                    int tester_act = ini.IniReadValue("PERF_SENS_TEST_COND", "CH_GROUP", 0);
                    this.set_combobx_sel(this.CB_RF_CHGRP, tester_act);
                }
                if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    try
                    {
                        // The gateway conditions use one entry per data rate, NUM_DRs. They have
                        // the same six parameters, defaults, TESTING copies and left-limit
                        // adjustment as the end-device conditions.
                        int ch_num = this.perf.NUM_DRs;
                        for (int ii = 0; ii < ch_num; ii++)
                        {
                            this.perf.LORA_PERF_GW_TESTED_POW_START[ii] = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "PERF_POW_START_" + ii.ToString(), this.perf.LORA_PERF_GW_POW_START_BACKUP[ii]);
                            this.perf.LORA_PERF_GW_TESTED_SENS_CRITERIA[ii] = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "PERF_SENS_CRITERIA_" + ii.ToString(), this.perf.LORA_PERF_GW_SENS_CRITERIA_BACKUP[ii]);
                            this.perf.LORA_PERF_GW_TESTED_POW_STEP[ii] = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "PERF_POW_STEP_" + ii.ToString(), 1d);
                            this.perf.LORA_PERF_GW_TESTED_NUM_POW[ii] = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "PERF_NUM_POW_" + ii.ToString(), 10);
                            this.perf.LORA_PERF_GW_TESTED_TARGET_PER[ii] = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "PERF_POW_TARGET_PER_" + ii.ToString(), 0.1);
                            this.perf.LORA_PERF_GW_TESTED_NUM_PACKET[ii] = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "PERF_NUM_PACKET_" + ii.ToString(), 60);
                            this.perf.LORA_PERF_GW_TESTING_POW_START[ii] = this.perf.LORA_PERF_GW_TESTED_POW_START[ii];
                            this.perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[ii] = this.perf.LORA_PERF_GW_TESTED_SENS_CRITERIA[ii];
                            this.perf.LORA_PERF_GW_TESTING_POW_STEP[ii] = this.perf.LORA_PERF_GW_TESTED_POW_STEP[ii];
                            this.perf.LORA_PERF_GW_TESTING_NUM_POW[ii] = this.perf.LORA_PERF_GW_TESTED_NUM_POW[ii];
                            this.perf.LORA_PERF_GW_TESTING_TARGET_PER[ii] = this.perf.LORA_PERF_GW_TESTED_TARGET_PER[ii];
                            this.perf.LORA_PERF_GW_TESTING_NUM_PACKET[ii] = this.perf.LORA_PERF_GW_TESTED_NUM_PACKET[ii];
                            if (this.perf.LORA_PERF_GW_TESTED_POW_START[ii] > (double)this.NUM_GRH_XLEFT.Value && this.perf.LORA_PERF_GW_TESTED_POW_START[ii] <= (double)this.NUM_GRH_XLEFT.Maximum && this.perf.LORA_PERF_GW_TESTED_POW_START[ii] >= (double)this.NUM_GRH_XLEFT.Minimum)
                            {
                                this.NUM_GRH_XLEFT.Value = (decimal)this.perf.LORA_PERF_GW_TESTED_POW_START[ii];
                            }
                        }
                        System.Threading.Thread.Sleep(1);
                        // The gateway TX power limits and packet count default to their BACKUP
                        // values. They are written both to memory and to the three numeric
                        // controls, and any value outside a control's range throws into the 3-1
                        // catch. The gateway region defaults to 0.
                        this.perf.LORA_PERF_GW_TESTED_POW_CRI_MIN = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "LORA_PERF_POW_CH_CRI_MIN_", this.perf.LORA_PERF_GW_POW_CRI_MIN_BACKUP);
                        this.perf.LORA_PERF_GW_TESTED_POW_CRI_MAX = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "LORA_PERF_POW_CH_CRI_MAX_", this.perf.LORA_PERF_GW_POW_CRI_MAX_BACKUP);
                        this.perf.LORA_PERF_GW_TESTED_NUM_POW_PKT = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "LORA_PERF_POW_NUM_PKT", (double)this.perf.LORA_PERF_GW_NUM_POW_PKT_BACKUP);
                        this.perf.gLORA_PERF_GW_REGION = ini.IniReadValue("PERF_GW_SENS_TEST_COND", "REGION", 0);
                        this.NUM_PERF_POW_CRI_MIN_00.Value = (decimal)this.perf.LORA_PERF_GW_TESTED_POW_CRI_MIN;
                        this.NUM_PERF_POW_CRI_MAX_00.Value = (decimal)this.perf.LORA_PERF_GW_TESTED_POW_CRI_MAX;
                        this.NUM_PERF_TXPOW_PKT.Value = (decimal)this.perf.LORA_PERF_GW_TESTED_NUM_POW_PKT;
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("fail to open_ini_dut() 3-1\n");
                    }
                }
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 0-0\n");
            }
            // Performance parameters are read from the file here. They are read again near the end
            // of the load, after other screens have been reset.
            this.open_ini_perf_parm();
            if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("END"))
            {
                try
                {
                    this.rwc.gOpeningDutDataflag = 1;
                    // The end-device TX power criteria default to the BACKUP value plus the
                    // region's power offset. A value stored in the file is used as is. For
                    // example, backup max 14 with offset -2 gives 12 only when the key is missing.
                    this.perf.gRegionPowOfs = this.get_power_offset_ato_region(this.CB_LORA_REGION.SelectedIndex);
                    for (int ii = 0; ii < this.perf.NUM_POW_ED_TEST_ITEM; ii++)
                    {
                        this.perf.LORA_PERF_TESTED_POW_CH_CRI_MIN[ii] = ini.IniReadValue("PERF_SENS_TEST_POW_COND", "LORA_PERF_POW_CH_CRI_MIN_" + ii.ToString(), this.perf.LORA_PERF_POW_CH_CRI_MIN_BACKUP[ii] + this.perf.gRegionPowOfs);
                        this.perf.LORA_PERF_TESTED_POW_CH_CRI_MAX[ii] = ini.IniReadValue("PERF_SENS_TEST_POW_COND", "LORA_PERF_POW_CH_CRI_MAX_" + ii.ToString(), this.perf.LORA_PERF_POW_CH_CRI_MAX_BACKUP[ii] + this.perf.gRegionPowOfs);
                        this.perf.LORA_PERF_TESTED_POW_TARGET_CW[ii] = ini.IniReadValue("PERF_SENS_TEST_POW_COND", "LORA_PERF_POW_CW_TARGET_" + ii.ToString(), this.perf.LORA_PERF_POW_TARGET_CW_BACKUP[ii] + this.perf.gRegionPowOfs);
                        this.perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[ii] = this.perf.LORA_PERF_TESTED_POW_CH_CRI_MAX[ii];
                        this.perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[ii] = this.perf.LORA_PERF_TESTED_POW_CH_CRI_MIN[ii];
                        this.perf.LORA_PERF_TESTING_POW_TARGET_CW[ii] = this.perf.LORA_PERF_TESTED_POW_TARGET_CW[ii];
                        System.Threading.Thread.Sleep(1);
                    }
                }
                catch (Exception exc)
                {
                    this.myDebug_msg("fail to open_ini_dut() 4-1\n");
                }
                // The power criteria just copied into the TESTING arrays are pushed to the power
                // controls. The label check repeats the enclosing END test.
                if (this.GetText(LB_CFG_DUT_TYPE).Contains("END"))
                {
                    this.set_edt_pow_value_from_testing_mem();
                }
                System.Threading.Thread.Sleep(10);
                try
                {
                    // An RX2 frequency is restored for every region, not only the selected one,
                    // and each defaults to its BACKUP entry.
                    for (int ii = 0; ii < this.perf.NUM_LORA_REGION; ii++)
                    {
                        this.perf.LORA_PERF_RX2_TESTED_FREQ[ii] = ini.IniReadValue("PERF_SENS_TEST_COND", "PERF_RX2_FREQ_" + ii.ToString(), this.perf.LORA_PERF_RX2_FREQ_BACKUP[ii]);
                        this.perf.LORA_PERF_RX2_TESTING_FREQ[ii] = this.perf.LORA_PERF_RX2_TESTED_FREQ[ii];
                    }
                }
                catch (Exception exc)
                {
                    this.myDebug_msg("fail to open_ini_dut() 4-2\n");
                }
            }
            this.rwc.gOpeningDutDataflag = 1;

            // These counters tally the items marked PASS or FAIL. Class B and class C add to
            // total_cnt. Class A adds to rx1, rx2, pow or freq according to the item's index
            // range.
            int rx1_cnt = 0;
            int rx2_cnt = 0;
            int pow_cnt = 0;
            int freq_cnt = 0;
            int total_cnt = 0;

            this.myDebug_msg("-start of reading PERF RESULT-");
            try
            {
                try
                {
                    if (this.GetText(this.LB_CFG_CLASS).Contains("Class B"))
                    {
                        for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                        {
                            // Item names come from PERF_TEST_ITEM_B, and the stored value is
                            // matched by substring: text containing PASS is a pass, text
                            // containing FAIL is a fail, and anything else, including the "NO"
                            // default, is untested.
                            item_tested = ini.IniReadValue("TESTED_ITEM_INFO_PERF", this.perf.PERF_TEST_ITEM_B[ii], "NO");
                            if (item_tested.Contains("PASS"))
                            {
                                this.perf.PERF_TEST_RESULT_PING[ii] = TESTED_PASS;
                                total_cnt++;
                            }
                            else if (item_tested.Contains("FAIL"))
                            {
                                this.perf.PERF_TEST_RESULT_PING[ii] = TESTED_FAIL;
                                total_cnt++;
                            }
                            else this.perf.PERF_TEST_RESULT_PING[ii] = TESTED_NO;
                            this.myDebug_msg(this.perf.PERF_TEST_RESULT_PING[ii].ToString());
                        }
                    }
                    else if (this.GetText(this.LB_CFG_CLASS).Contains("Class C"))
                    {
                        for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                        {
                            item_tested = ini.IniReadValue("TESTED_ITEM_INFO_PERF", this.perf.PERF_TEST_ITEM_C[ii], "NO");
                            if (item_tested.Contains("PASS"))
                            {
                                this.perf.PERF_TEST_RESULT_RXC[ii] = TESTED_PASS;
                                total_cnt++;
                            }
                            else if (item_tested.Contains("FAIL"))
                            {
                                this.perf.PERF_TEST_RESULT_RXC[ii] = TESTED_FAIL;
                                total_cnt++;
                            }
                            else
                                this.perf.PERF_TEST_RESULT_RXC[ii] = TESTED_NO;
                            this.myDebug_msg(this.perf.PERF_TEST_RESULT_RXC[ii].ToString());
                        }
                    }
                    else if (this.GetText(this.LB_CFG_CLASS).Contains("Class A"))
                    {
                        // The class A results span one index range laid out as RX1, then RX2, then
                        // power, then clock, ending at IDX_END_OF_CLK. An item is counted by the
                        // first end index it falls below. For example, an index at or above
                        // IDX_END_OF_RX1 but below IDX_END_OF_RX2 adds to rx2_cnt.
                        for (int ii = 0; ii < this.perf.IDX_END_OF_CLK - this.perf.IDX_STT_OF_RX1; ii++)
                        {
                            item_tested = ini.IniReadValue("TESTED_ITEM_INFO_PERF", this.perf.PERF_TEST_ITEM_A[ii], "NO");
                            if (item_tested.Contains("PASS"))
                            {
                                this.perf.PERF_TEST_PF_A[ii] = TESTED_PASS;
                                if (ii < this.perf.IDX_END_OF_RX1)
                                    rx1_cnt++;
                                else if (ii < this.perf.IDX_END_OF_RX2)
                                    rx2_cnt++;
                                else if (ii < this.perf.IDX_END_OF_POW)
                                    pow_cnt++;
                                else if (ii < this.perf.IDX_END_OF_CLK)
                                    freq_cnt++;
                            }
                            else if (item_tested.Contains("FAIL"))
                            {
                                this.perf.PERF_TEST_PF_A[ii] = TESTED_FAIL;
                                if (ii < this.perf.IDX_END_OF_RX1)
                                    rx1_cnt++;
                                else if (ii < this.perf.IDX_END_OF_RX2)
                                    rx2_cnt++;
                                else if (ii < this.perf.IDX_END_OF_POW)
                                    pow_cnt++;
                                else if (ii < this.perf.IDX_END_OF_CLK)
                                    freq_cnt++;
                            }
                            else
                                this.perf.PERF_TEST_PF_A[ii] = TESTED_NO;
                            this.myDebug_msg("TESTED_PF_A=" + this.perf.PERF_TEST_PF_A[ii].ToString());
                        }
                    }
                    // All measured values are set to sentinels first: -1000.0 for sensitivity and
                    // power and -1.0 for PER. Items that are untested, or whose read fails, keep
                    // the sentinel instead of the previous DUT's value.
                    for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                    {
                        this.perf.LORA_PERF_PING_MEASURED_SENS[ii] = -1000.0;
                        this.perf.LORA_PERF_PING_MEASURED_PER[ii] = -1.0;
                    }
                    for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                    {
                        this.perf.LORA_PERF_RXC_MEASURED_SENS[ii] = -1000.0;
                        this.perf.LORA_PERF_RXC_MEASURED_PER[ii] = -1.0;
                    }
                    for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                    {
                        this.perf.LORA_PERF_RX1_MEASURED_SENS[ii] = -1000.0;
                        this.perf.LORA_PERF_RX1_MEASURED_PER[ii] = -1.0;
                    }
                    for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                    {
                        this.perf.LORA_PERF_RX2_MEASURED_SENS[ii] = -1000.0;
                        this.perf.LORA_PERF_RX2_MEASURED_PER[ii] = -1.0;
                    }
                    for (int ii = 0; ii < this.perf.IDX_END_OF_POW - this.perf.IDX_STT_OF_POW; ii++)
                    {
                        this.perf.LORA_PERF_MEASURED_POW_CH_MX[ii] = -1000.0;
                        this.perf.LORA_PERF_MEASURED_POW_CH_MN[ii] = -1000.0;
                    }
                }
                catch
                {
                }
                this.myDebug_msg("open_ini_dut():CAL NEW");
                string freq_res = "";
                if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("END"))
                {
                    if (this.GetText(this.LB_CFG_CLASS).Contains("Class B"))
                    {
                        try
                        {
                            for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                            {
                                // Measured data is read only for items whose result is not
                                // TESTED_NO. The per-power PER curve has
                                // LORA_PERF_..._TESTED_NUM_POW points, and each point defaults to
                                // 10.0. An exception anywhere in the loop ends it, and the
                                // remaining entries keep their sentinels.
                                if (this.perf.PERF_TEST_RESULT_PING[ii] != TESTED_NO)
                                {
                                    this.perf.LORA_PERF_PING_MEASURED_SENS[ii] = ini.IniReadValue("PERF_MEASURED_DATA_PING", "PERF_SENS_VAL_" + ii.ToString(), -1000.0);
                                    this.perf.LORA_PERF_PING_MEASURED_PER[ii] = ini.IniReadValue("PERF_MEASURED_DATA_PING", "PERF_PER_VAL_" + ii.ToString(), -1.0);
                                    if (this.perf.LORA_PERF_PING_TESTED_NUM_POW[ii] > 0)
                                    {
                                        for (int jj = 0; jj < this.perf.LORA_PERF_PING_TESTED_NUM_POW[ii]; jj++)
                                        {
                                            this.perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[ii, jj] = ini.IniReadValue("PERF_SENS_PING_TEST_VALUES", "MEAS_POW_ARRAY_" + ii.ToString() + "_" + jj.ToString(), 10.0);
                                        }
                                    }
                                }
                                this.myDebug_msg(this.perf.LORA_PERF_PING_MEASURED_SENS[ii].ToString());
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (this.GetText(this.LB_CFG_CLASS).Contains("Class C"))
                    {
                        try
                        {
                            for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                            {
                                if (this.perf.PERF_TEST_RESULT_RXC[ii] != TESTED_NO)
                                {
                                    this.perf.LORA_PERF_RXC_MEASURED_SENS[ii] = ini.IniReadValue("PERF_MEASURED_DATA_RXC", "PERF_SENS_VAL_" + ii.ToString(), -1000.0);
                                    this.perf.LORA_PERF_RXC_MEASURED_PER[ii] = ini.IniReadValue("PERF_MEASURED_DATA_RXC", "PERF_PER_VAL_" + ii.ToString(), -1.0);
                                    if (this.perf.LORA_PERF_RXC_TESTED_NUM_POW[ii] > 0)
                                    {
                                        for (int jj = 0; jj < this.perf.LORA_PERF_RXC_TESTED_NUM_POW[ii]; jj++)
                                        {
                                            this.perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[ii, jj] = ini.IniReadValue("PERF_SENS_RXC_TEST_VALUES", "MEAS_POW_ARRAY_" + ii.ToString() + "_" + jj.ToString(), 10.0);
                                            this.myDebug_msg("RXC(" + ii.ToString() + "," + jj.ToString() + ":" + this.perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[ii, jj].ToString());
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else if (this.GetText(this.LB_CFG_CLASS).Contains("Class A"))
                    {
                        try
                        {
                            for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                            {
                                this.myDebug_msg("open_ini_dut() PERF_TEST_PF_A[" + ii.ToString() + "]" + this.perf.PERF_TEST_PF_A[ii].ToString());
                                if (this.perf.PERF_TEST_PF_A[ii] != TESTED_NO)
                                {
                                    this.perf.LORA_PERF_RX1_MEASURED_SENS[ii] = ini.IniReadValue("PERF_MEASURED_DATA_RX1", "PERF_SENS_VAL_" + ii.ToString(), -1000.0);
                                    this.perf.LORA_PERF_RX1_MEASURED_PER[ii] = ini.IniReadValue("PERF_MEASURED_DATA_RX1", "PERF_PER_VAL_" + ii.ToString(), -1.0);
                                    if (this.perf.LORA_PERF_RX1_TESTED_NUM_POW[ii] > 0)
                                    {
                                        for (int jj = 0; jj < this.perf.LORA_PERF_RX1_TESTED_NUM_POW[ii]; jj++)
                                        {
                                            this.perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[ii, jj] = ini.IniReadValue("PERF_SENS_RX1_TEST_VALUES", "MEAS_POW_ARRAY_" + ii.ToString() + "_" + jj.ToString(), 10.0);
                                            this.myDebug_msg("RXA(" + ii.ToString() + "," + jj.ToString() + ":" + this.perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[ii, jj].ToString() + ")");
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            for (int ii = 0; ii < this.perf.IDX_END_OF_RX1 - this.perf.IDX_STT_OF_RX1; ii++)
                            {
                                // RX2 results sit in PERF_TEST_PF_A at offset IDX_STT_OF_RX2,
                                // while the RX2 measured arrays are indexed from 0. Index ii here
                                // therefore checks the result at ii + IDX_STT_OF_RX2.
                                this.myDebug_msg("open_ini_dut() PERF_TEST_PF_A[" + ii.ToString() + "]" + this.perf.PERF_TEST_PF_A[ii + this.perf.IDX_STT_OF_RX2].ToString());
                                if (this.perf.PERF_TEST_PF_A[ii + this.perf.IDX_STT_OF_RX2] != TESTED_NO)
                                {
                                    this.perf.LORA_PERF_RX2_MEASURED_SENS[ii] = ini.IniReadValue("PERF_MEASURED_DATA_RX2", "PERF_SENS_VAL_" + ii.ToString(), -1000.0);
                                    this.perf.LORA_PERF_RX2_MEASURED_PER[ii] = ini.IniReadValue("PERF_MEASURED_DATA_RX2", "PERF_PER_VAL_" + ii.ToString(), -1.0);
                                    if (this.perf.LORA_PERF_RX2_TESTED_NUM_POW[ii] > 0)
                                    {
                                        for (int jj = 0; jj < this.perf.LORA_PERF_RX2_TESTED_NUM_POW[ii]; jj++)
                                        {
                                            this.perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[ii, jj] = ini.IniReadValue("PERF_SENS_RX2_TEST_VALUES", "MEAS_POW_ARRAY_" + ii.ToString() + "_" + jj.ToString(), 10.0);
                                            this.myDebug_msg("open_ini_dut() perf data (" + ii.ToString() + "," + jj.ToString() + ")" + this.perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[ii, jj].ToString());
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            for (int ii = 0; ii < this.perf.IDX_END_OF_POW - this.perf.IDX_STT_OF_POW; ii++)
                            {
                                System.Threading.Thread.Sleep(1);
                                this.myDebug_msg("open_ini_dut() PERF_TEST_PF_A[" + (ii + this.perf.IDX_STT_OF_POW).ToString() + "]" + this.perf.PERF_TEST_PF_A[ii + this.perf.IDX_STT_OF_POW].ToString());
                                // Power results sit at offset IDX_STT_OF_POW. For a tested item,
                                // max, min and the per-channel averages are read. The number of
                                // channels comes from get_pow_ch_nums, and each missing average
                                // stays -1000.0.
                                if (this.perf.PERF_TEST_PF_A[ii + this.perf.IDX_STT_OF_POW] != TESTED_NO)
                                {
                                    this.perf.LORA_PERF_MEASURED_POW_CH_MX[ii] = ini.IniReadValue("PERF_MEASURED_DATA_POW", "PERF_TXPOW_MAX_" + ii.ToString(), -1000.0);
                                    this.perf.LORA_PERF_MEASURED_POW_CH_MN[ii] = ini.IniReadValue("PERF_MEASURED_DATA_POW", "PERF_TXPOW_MIN_" + ii.ToString(), -1000.0);
                                    int num_rd_ch_list = this.get_pow_ch_nums();
                                    for (int jj = 0; jj < num_rd_ch_list; jj++)
                                    {
                                        this.perf.LORA_PERF_MEASURED_CH_AV[ii, jj] = ini.IniReadValue("PERF_MEASURED_DATA_POW", "PERF_TXPOW_" + ii.ToString() + "_CH" + jj.ToString() + "_AV", -1000.0);
                                    }
                                }
                                // The frequency result matches exactly, not by substring: "NO"
                                // gives NOT_TESTED, "PASS" gives TESTED_PASS and any other text
                                // gives TESTED_FAIL. When the result is not TESTED_NO, average,
                                // minimum and maximum are read with the in-memory values as
                                // defaults. Otherwise all three are zeroed.
                                freq_res = ini.IniReadValue("PERF_MEASURED_DATA_FREQ", "PERF_ED_FREQ_RESULT_" + ii.ToString(), "NO");
                                this.perf.PERF_ED_FREQ_PF[ii] = (freq_res == "NO") ? NOT_TESTED : (freq_res == "PASS") ? TESTED_PASS : TESTED_FAIL;
                                if (this.perf.PERF_ED_FREQ_PF[ii] != TESTED_NO)
                                {
                                    this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 0] = ini.IniReadValue("PERF_MEASURED_DATA_FREQ", "PERF_ED_FREQ_AVG_" + ii.ToString(), this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 0]);
                                    this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 1] = ini.IniReadValue("PERF_MEASURED_DATA_FREQ", "PERF_ED_FREQ_MIN_" + ii.ToString(), this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 1]);
                                    this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 2] = ini.IniReadValue("PERF_MEASURED_DATA_FREQ", "PERF_ED_FREQ_MAX_" + ii.ToString(), this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 2]);
                                }
                                else
                                {
                                    this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 0] = 0.0;
                                    this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 1] = 0.0;
                                    this.perf.LORA_PERF_MEASURED_ED_FREQ_ERR[ii, 2] = 0.0;
                                }
                            }
                        }
                        catch
                        {
                        }
                        try
                        {
                            for (int ii = 0; ii < this.perf.IDX_END_OF_CLK - this.perf.IDX_STT_OF_CLK; ii++)
                            {
                                this.myDebug_msg("open_ini_dut() PERF_TEST_PF_A[" + (ii + this.perf.IDX_STT_OF_CLK).ToString() + "]" + this.perf.PERF_TEST_PF_A[ii + this.perf.IDX_STT_OF_CLK].ToString());
                                if (this.perf.PERF_TEST_PF_A[ii + this.perf.IDX_STT_OF_CLK] != TESTED_NO)
                                {
                                    if (this.perf.PERF_TEST_PF_A[ii + this.perf.IDX_STT_OF_CLK] != NOT_TESTED)
                                    {
                                        // Both branches read the same clock time key with a
                                        // default of 0, so the tested time is restored the same
                                        // way whatever the result.
                                        this.perf.PERF_ITEM_TESTED_CLK_TIME_ED[ii] = ini.IniReadValue("TESTED_TIME_INFO_PERF", "TX_CLK_IDX_" + ii.ToString() + "_TIME", 0);
                                    }
                                    else
                                    {
                                        this.perf.PERF_ITEM_TESTED_CLK_TIME_ED[ii] = ini.IniReadValue("TESTED_TIME_INFO_PERF", "TX_CLK_IDX_" + ii.ToString() + "_TIME", 0);
                                    }
                                    for (int jj = 0; jj < this.perf.NUM_ED_CLK_OFS_PPM_FIXED; jj++)
                                    {
                                        // The "_0" entry marks whether a ppm point was measured:
                                        // text containing NO gives 0 and anything else gives 1. A
                                        // missing key returns "MO", which does not contain NO, so
                                        // it sets 1. The "_1" entry holds the PER value and
                                        // defaults to 10.0.
                                        string firstval = ini.IniReadValue("PERF_MEASURED_DATA_CLK", "PERF_CLK_" + ii.ToString() + "_" + jj.ToString() + "_0", "MO");
                                        this.perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[ii, jj, 0] = (firstval.Contains("NO")) ? 0 : 1;
                                        this.perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[ii, jj, 1] = ini.IniReadValue("PERF_MEASURED_DATA_CLK", "PERF_CLK_" + ii.ToString() + "_" + jj.ToString() + "_1", 10.0);
                                        myDebug_msg("open_ini_dut() clk perf data (" + ii.ToString() + "," + jj.ToString() + ")" + this.perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[ii, jj, 1]);
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    {
                        // A gateway has a single frequency-error result, decoded with the same
                        // exact-match rule as the end-device results. When it is not TESTED_NO its
                        // average, minimum and maximum are read; otherwise they are zeroed.
                        freq_res = ini.IniReadValue("PERF_MEASURED_DATA_FREQ", "PERF_GW_FREQ_RESULT", "NO");
                        this.perf.PERF_GW_FREQ_PF = (freq_res == "NO") ? NOT_TESTED : (freq_res == "PASS") ? TESTED_PASS : TESTED_FAIL;
                        if (this.perf.PERF_GW_FREQ_PF != TESTED_NO)
                        {
                            this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[0] = ini.IniReadValue("PERF_MEASURED_DATA_FREQ", "PERF_GW_FREQ_AVG", this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[0]);
                            this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[1] = ini.IniReadValue("PERF_MEASURED_DATA_FREQ", "PERF_GW_FREQ_MIN", this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[1]);
                            this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[2] = ini.IniReadValue("PERF_MEASURED_DATA_FREQ", "PERF_GW_FREQ_MAX", this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[2]);
                        }
                        else
                        {
                            this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[0] = 0.0;
                            this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[1] = 0.0;
                            this.perf.LORA_PERF_MEASURED_GW_FREQ_ERR[2] = 0.0;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 5-1\n");
            }
            this.set_perf_menu_ato_sub();
            if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("GATE"))
            {
                {
                    if (this.RTB_MY.Visible)
                        this.myAddText(this.RTB_MY, DEBUG_TEXT, "READING GATEWAY TEST DATA\n");
                    try
                    {
                        int ii;
                        // The first eight gateway items are decoded by substring like the
                        // end-device results. Each item label's background is then set from the
                        // result: blue for the PASS and FAIL branches and black for untested.
                        for (ii = 0; ii < 8; ii++)
                        {
                            item_tested = ini.IniReadValue("TESTED_ITEM_INFO_PERF_GW", this.perf.PERF_TEST_GW_ITEM[ii], "NO");
                            if (item_tested.Contains("PASS"))
                            {
                                this.perf.PERF_GW_TEST_RESULT[ii] = TESTED_PASS;
                            }
                            else
                            if (item_tested.Contains("FAIL"))
                            {
                                this.perf.PERF_GW_TEST_RESULT[ii] = TESTED_FAIL;
                            }
                            else
                            {
                                this.perf.PERF_GW_TEST_RESULT[ii] = TESTED_NO;
                            }
                            if (this.perf.PERF_GW_TEST_RESULT[ii] == TESTED_PASS)
                            {
                                this.perf.PerfTestItemLB[ii].BackColor = System.Drawing.Color.Blue;
                            }
                            else
                            if (this.perf.PERF_GW_TEST_RESULT[ii] == TESTED_FAIL)
                            {
                                this.perf.PerfTestItemLB[ii].BackColor = System.Drawing.Color.Blue;
                            }
                            else
                            {
                                this.perf.PerfTestItemLB[ii].BackColor = System.Drawing.Color.Black;
                            }
                        }// end of for
                        // The gateway power item is read separately at IDX_OF_GW_POW, using the
                        // same decoding and label colouring as the first eight items.
                        ii = this.perf.IDX_OF_GW_POW;
                        item_tested = ini.IniReadValue("TESTED_ITEM_INFO_PERF_GW", this.perf.PERF_TEST_GW_ITEM[ii], "NO");
                        if (item_tested.Contains("PASS"))
                        {
                            this.perf.PERF_GW_TEST_RESULT[ii] = TESTED_PASS;
                        }
                        else
                        if (item_tested.Contains("FAIL"))
                        {
                            this.perf.PERF_GW_TEST_RESULT[ii] = TESTED_FAIL;
                        }
                        else
                        {
                            this.perf.PERF_GW_TEST_RESULT[ii] = TESTED_NO;
                        }
                        if (this.perf.PERF_GW_TEST_RESULT[ii] == TESTED_PASS)
                        {
                            this.perf.PerfTestItemLB[ii].BackColor = System.Drawing.Color.Blue;
                        }
                        else
                        if (this.perf.PERF_GW_TEST_RESULT[ii] == TESTED_FAIL)
                        {
                            this.perf.PerfTestItemLB[ii].BackColor = System.Drawing.Color.Blue;
                        }
                        else
                        {
                            this.perf.PerfTestItemLB[ii].BackColor = System.Drawing.Color.Black;
                        }
                        // start of debug
                        if (this.CK_SHOW_DEBUG_WIN.Checked)
                        {
                            // Only when the debug checkbox is ticked are all nine gateway results
                            // and label colours written to the debug log.
                            for (ii = 0; ii < 9; ii++)
                            {
                                this.myDebug_msg(String.Format("open_ini_dut() gwt_tested{0}={1} {2}", ii, this.perf.PERF_GW_TEST_RESULT[ii], this.perf.PerfTestItemLB[ii].BackColor.ToString()));
                            }
                        }
                        // The gateway sensitivity, PER and power values are reset to their
                        // sentinels before reading, so values that cannot be read stay at -1000.0
                        // or -1.0.
                        for (int jj = 0; jj < 8; jj++)
                        {
                            this.perf.LORA_PERF_GW_MEASURED_SENS[jj] = -1000.0;
                        }
                        for (int jj = 0; jj < 8; jj++)
                        {
                            this.perf.LORA_PERF_GW_MEASURED_PER[jj] = -1.0;
                        }
                        this.perf.LORA_PERF_GW_MEASURED_POW_MX = -1000.0;
                        this.perf.LORA_PERF_GW_MEASURED_POW_MN = -1000.0;
                        for (ii = 0; ii < 8; ii++)
                        {
                            this.perf.LORA_PERF_GW_MEASURED_SENS[ii] = ini.IniReadValue("PERF_GW_MEASURED_DATA", "PERF_SENS_VAL_" + ii.ToString(), -1000.0);
                            this.perf.LORA_PERF_GW_MEASURED_PER[ii] = ini.IniReadValue("PERF_GW_MEASURED_DATA", "PERF_PER_VAL_" + ii.ToString(), -1.0);

                            // The per-power PER curve is read only when the point count is between
                            // 1 and NUM_POW_ARR_VAL, so a stored count outside that range leaves
                            // the curve untouched.
                            if (this.perf.LORA_PERF_GW_TESTED_NUM_POW[ii] > 0 && this.perf.LORA_PERF_GW_TESTED_NUM_POW[ii] <= this.perf.NUM_POW_ARR_VAL)
                            {
                                for (int jj = 0; jj < this.perf.LORA_PERF_GW_TESTED_NUM_POW[ii]; jj++)
                                {
                                    System.Threading.Thread.Sleep(1);
                                    this.perf.LORA_PERF_GW_MEASURING_PER_VAL[ii, jj] = ini.IniReadValue("PERF_GW_SENS_TEST_VALUES", "MEAS_POW_ARRAY_" + ii.ToString() + "_" + jj.ToString(), 10.0);
                                }
                            }
                        }
                        // The last of the get_pow_ch_nums entries is read from the RX2 key and the
                        // others from the numbered channel keys. For example, 9 channels read CH0
                        // to CH7 into entries 0 to 7 and PERF_TXPOW_RX2_AV into entry 8.
                        int num_rd_ch_list = this.get_pow_ch_nums();
                        for (int jj = 0; jj < num_rd_ch_list; jj++)
                        {
                            if (jj == (num_rd_ch_list - 1))
                            {
                                this.perf.LORA_PERF_GW_MEASURED_CH_AV[jj] = ini.IniReadValue("PERF_GW_MEASURED_DATA", "PERF_TXPOW_RX2_AV", -1000.0);
                                this.myDebug_msg(String.Format("open_ini_dut() gwt_tested rx2={0}", this.perf.LORA_PERF_GW_MEASURED_CH_AV[jj]));
                            }
                            else
                            {
                                this.perf.LORA_PERF_GW_MEASURED_CH_AV[jj] = ini.IniReadValue("PERF_GW_MEASURED_DATA", "PERF_TXPOW_CH" + jj.ToString("0") + "_AV", -1000.0);
                                this.myDebug_msg(String.Format("open_ini_dut() gwt_tested ch{0}={1}", jj, this.perf.LORA_PERF_GW_MEASURED_CH_AV[jj]));
                            }
                            if (this.RTB_MY.Visible)
                                this.myAddText(this.RTB_MY, DEBUG_TEXT, this.perf.LORA_PERF_GW_MEASURED_CH_AV[jj].ToString() + "\n");
                        }
                        this.perf.LORA_PERF_GW_MEASURED_POW_MX = ini.IniReadValue("PERF_GW_MEASURED_DATA", "PERF_TXPOW_MAX", -1000.0);
                        this.perf.LORA_PERF_GW_MEASURED_POW_MN = ini.IniReadValue("PERF_GW_MEASURED_DATA", "PERF_TXPOW_MIN", -1000.0);
                    }
                    catch (Exception exc)
                    {
                        this.myDebug_msg("fail to open_ini_dut() 6-1\n");
                    }
                }
            }
            try
            {
                // Refreshes the channel list and the tested times, and clears the gateway log. The
                // gateway auto-test titles are set back to black for every DUT type.
                this.update_ch_list_ato_region_in_cfg_win();
                System.Threading.Thread.Sleep(100);
                richTextBox1.Clear();
                this.read_perf_tested_time(ini);
                System.Threading.Thread.Sleep(100);
                this.RTB_GW_TESTING_LOG.Clear();
                this.set_gw_auto_titletext_color_black();
                if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    // For a gateway the NRT memory is re-initialised and its flags cleared before
                    // the NRT data is read. The TX-power auto result is replayed into the graph
                    // only while gAtest_flag is still 0, its value since the start of the load.
                    // The NRT limits are then restored into their grid and text box.
                    this.init_gw_nrt_auto_all_mem();
                    this.reset_nrt_tested_flag();
                    this.read_gwt_nrt_all_data();
                    System.Threading.Thread.Sleep(100);
                    if (this.rwc.gAtest_flag == 0)
                    {
                        this.set_perf_gw_auto_params(this.perf.PERF_GW_NST_TXPOW_TEST_IDX);
                        this.read_perf_gw_nrt_test_result_from_file(this.perf.PERF_GW_NST_TXPOW_TEST_IDX);
                        this.rwc.gResizeGwPN = 1;
                        this.renew_gw_auto_test_graph_and_text();
                    }
                    this.open_nrt_lim(ini, this.DGRID_NRT_MASK, this.RTB_NRT_MASK);
                }
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 7\n");
            }
            try
            {
                this.rwc.gOpeningDutDataflag = 1;
                // NST settings are read next. The performance result is checked against the type
                // label, and the certification button actions are then run with the newly loaded
                // state.
                this.open_ini_nst();
                this.check_perf_result(this.LB_CFG_DUT_TYPE.Text);
                this.click_cert_buttons_act();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 8-0\n");
            }
            try
            {
                // The RX1 start, step and criterion controls are refilled from memory for the DUT
                // type, and the sensitivity stop values and range checks are then recomputed from
                // them.
                if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("END"))
                {
                    this.renew_edt_rx1_start_step_cri_from_mem();
                }
                else if (this.GetText(this.LB_CFG_DUT_TYPE).Contains("GATE"))
                {
                    this.renew_gwt_rx1_start_step_cri_from_mem();
                }
                this.change_sens_pow_stop_values();
                this.check_invalid_sens_cri_range_all();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 8-1\n");
            }
            try
            {
                this.enable_util_menu_buttons();
                // The clicked data-rate label is reset to RX1 DR0, and the default frequency
                // variation is then loaded.
                this.gLB_CLICKED_DR.Text = this.LB_PERF_RX1_DR0.Text;
                this.rwc.gOpeningDutDataflag = 1;
                load_default_vary_freq();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 8-2\n");
            }
            
            try
            {
                this.set_perf_sel_sub_color();
                this.rwc.gOpeningDutDataflag = 1;
                this.set_op_params_vis_in_cfg_win();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 8-3-1\n");
            }
            // The flag is set to 1 again before every step, so each step runs with it raised
            // whatever the previous step left it at.
            this.rwc.gOpeningDutDataflag = 1;
            try
            {
                this.rwc.gOpeningDutDataflag = 1;
                this.change_params_ato_lora_ver();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 8-3-2\n");
            }
            this.rwc.gOpeningDutDataflag = 1;
            try
            {
                this.rwc.gOpeningDutDataflag = 1;
                this.act_tester_mode_ato_sel();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 8-3-3\n");
            }
                this.rwc.gOpeningDutDataflag = 1;
            try
            {
                this.rwc.gOpeningDutDataflag = 1;
                this.set_lora_region_ato_cb();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 8-3\n");
            }
            this.rwc.gOpeningDutDataflag = 1;
            try
            {
                // Default RX2 frequency and data rate are set for the region. A failure is logged
                // with its full exception text.
                this.set_default_rx2_freq_dr_ato_region_in_cfg_win();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("open_ini_dut() err_rx2_freq=" + exc.ToString());
            }
            try
            {
                this.rwc.gOpeningDutDataflag = 1;
                // The monitor windows are set up, and the PER graph and text are rebuilt starting
                // from item 0.
                this.set_monitor_windows_disp(); 
                this.perf.gPerfPerTestItemIdx = 0;
                this.perf_renew_per_tested_graph_and_text(); 
                this.rwc.gOpeningDutDataflag = 1;
                this.myDebug_msg("open_ini_dut() calling set_lora_region_ato_cb()");
                // The region setup is applied a second time, after the monitor and graph refresh,
                // and before the FUOTA parameters are read.
                this.set_lora_region_ato_cb(); 
                this.open_fuota_params_ini();
                this.rwc.gAtest_flag = 0;
                // The flag is cleared and raised again at once, so it is 1 for the remaining calls
                // in this block.
                this.rwc.gOpeningDutDataflag = 0;
                this.rwc.gOpeningDutDataflag = 1;
                this.set_gwt_nrt_value_default();
                // The performance parameters are read a second time, after the NRT defaults have
                // been reset. The target mask and its checkboxes are then filtered against the
                // channel mask.
                this.open_ini_perf_parm();
                this.filtout_target_mask_n_ckbox_with_ch_mask();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 9\n");
            }
            // The channel-group combo's text is set to the item at its selected index. A combo
            // with no selection keeps its current text.
            if (this.CB_RF_CHGRP.SelectedIndex >= 0)
            {
                this.CB_RF_CHGRP.Text = this.CB_RF_CHGRP.Items[this.CB_RF_CHGRP.SelectedIndex].ToString();
            }
            try
            {
                this.rwc.gOpeningDutDataflag = 1;
                // The link and utility menus are rebuilt and the link tab's malfunction indicators
                // reset. The license then decides which screens are shown, and the performance
                // report is set to RX1.
                this.set_link_menu_ato_sub();
                this.rwc.gOpeningDutDataflag = 1;
                this.reset_malfunction_indi_in_linktab();
                this.set_util_menu_ato_sub();
                this.system_show_scr_ato_license();
                this.perf.gPerfTestReportSel = this.perf.TEST_PERF_PER_RX1;
                this.click_perf_test_title(this.perf.gPerfTestReportSel);
                this.set_cert_tab_en_disen();
            }
            catch (Exception exc)
            {
                this.myDebug_msg("fail to open_ini_dut() 10\n");
            }
            this.set_malfunc_win_size();
            this.set_cert_tab_en_disen();
            // The load-in-progress flag is cleared before the tab changes below, and cleared again
            // at the very end.
            this.rwc.gOpeningDutDataflag = 0;
            this.TAB_PERF_SUB.SelectedTab = this.TAB_PERF_PER;
            // If the certification tab is open but neither regional nor all-region certification
            // is enabled, the performance tab is opened in its place, showing the PER table.
            if ( (this.TAB_MAIN_MENU.SelectedTab == this.TAB_LORA_CERTI)
                && (this.rwc.cert_all_region_en == false)
                && (this.rwc.cert_region_en == false))
            {
                this.TAB_MAIN_MENU.SelectedTab = this.TAB_PERF;
                this.perf.gPerfTestReportSel = this.perf.TEST_PERF_PER_TABLE;
                this.click_perf_test_title(this.perf.gPerfTestReportSel);
                this.set_wins_ato_func();
            }
            // When the performance tab is open on its PER page, the graph is shown or hidden and
            // the PER table is selected as the report.
            if ((this.TAB_MAIN_MENU.SelectedTab == this.TAB_PERF) && (this.TAB_PERF_SUB.SelectedTab == this.TAB_PERF_PER))
            {
                this.show_hide_perf_per_graph(); 
                this.perf.gPerfTestReportSel = this.perf.TEST_PERF_PER_TABLE;
                this.click_perf_test_title(this.perf.gPerfTestReportSel); 
            }
            // The wait window shown at the start is removed here, before the final flag reset and
            // the channel-group status read.
            this.remov_wait_win();
            this.rwc.gOpeningDutDataflag = 0;
            this.myDebug_msg("open_ini_dut() finished");
            get_rf_chgrp_stat();
        }
    }
}
