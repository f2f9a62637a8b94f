/*
 * Handles test settings for the test bench in four areas. It restores firmware-over-the-air
 * settings from backup values, and saves performance-test limits and settings into the device's
 * settings file. It builds project and device file paths and places the parameter panels for
 * regional certification tests. Most state lives in shared objects such as nst, perf, rwc and
 * PrjData, so call order matters. Path setters must run before anything reads PrjData's file
 * names, and reset or save must run after those objects hold their values. Panels are hidden by
 * moving them off-screen to y = -300 and shown by moving them back, so controls are never removed.
 */
using System;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Restores every FUOTA test setting. The test-mode controls get fixed values. Both the
        /// gFotc and the gFotr parameter sets on nst are reloaded from the same _bk backups, so
        /// after a reset the two sets match field for field. set_fuota_params_from_mem is called
        /// last so that it runs only after every nst field has been reset.
        /// </summary>
        private void reset_fuota_all_params_default()
        {
            // 2. test mode
            NUM_FUOTA_APP_PERIOD.Value = 1;
            RB_FUOTA_RBT_TIME.Checked = true;
            // The reboot time fields become 2030-01-01 12:12:12 in year, month, day, hour, minute,
            // second order.
            NUM_FUOTA_RBTIME_YEAR.Value = 2030;
            NUM_FUOTA_RBTIME_MONTH.Value = 1;
            NUM_FUOTA_RBTIME_DAY.Value = 1;
            NUM_FUOTA_RBTIME_HOUR.Value = 12;
            NUM_FUOTA_RBTIME_MIN.Value = 12;
            NUM_FUOTA_RBTIME_SEC.Value = 12;
            RB_FUOTA_RBT_CD_VAL.Checked = true;

            //3. fragment , fuota core param
            nst.gFotc_Redun = nst.gFotc_Redun_bk;
            // Each gFotc field takes its _bk counterpart. The backups are only read here, so
            // repeated resets always return to the same values.
            nst.gFotc_PktLost = nst.gFotc_PktLost_bk;

            nst.gFotc_FrgSs = nst.gFotc_FrgSs_bk;
            nst.gFotc_FwVer = nst.gFotc_FwVer_bk;
            nst.gFotc_FrgIdx = nst.gFotc_FrgIdx_bk;
            nst.gFotc_FrgSz = nst.gFotc_FrgSz_bk;
            nst.gFotc_FrgAlg = nst.gFotc_FrgAlg_bk;
            nst.gFotc_FrgNb = nst.gFotc_FrgNb_bk;
            nst.gFotc_FrgPad = nst.gFotc_FrgPad_bk;

            // 5. multcast
            nst.gFotc_McGrp = nst.gFotc_McGrp_bk;
            nst.gFotc_McDr = nst.gFotc_McDr_bk;
            nst.gFotc_McIntv = nst.gFotc_McIntv_bk;

            // The general key and the multicast key both come from the single gFotc_key_bk backup,
            // so they are equal after a reset.
            nst.gFotc_GenKey = nst.gFotc_key_bk;//1.2
            nst.gFotc_MultiKey = nst.gFotc_key_bk;//5.1
            // The multicast frequency is not restored from a backup. It is looked up per region in
            // FUOTA_MC_FREQ_DEFAULT by CB_LORA_REGION.SelectedIndex, so a region must be selected;
            // an index of -1 would make the array access throw.
            nst.gFotc_McFrq = nst.FUOTA_MC_FREQ_DEFAULT[CB_LORA_REGION.SelectedIndex];
            nst.gFotc_FrgDes = nst.gFotc_FrgDes_bk;
            nst.gFotc_McAdr = nst.gFotc_McAdr_bk;

            // The gFotr set is filled from the gFotc backups rather than from gFotr backups, which
            // is what keeps the two sets identical.
            nst.gFotr_Redun = nst.gFotc_Redun_bk;
            nst.gFotr_PktLost = nst.gFotc_PktLost_bk;

            nst.gFotr_FrgSs = nst.gFotc_FrgSs_bk;
            nst.gFotr_FwVer = nst.gFotc_FwVer_bk;
            nst.gFotr_FrgIdx = nst.gFotc_FrgIdx_bk;
            nst.gFotr_FrgSz = nst.gFotc_FrgSz_bk;
            // MultiType exists only on the gFotr side here and is restored from gFotcMultiTyp_bk.
            nst.gFotr_MultiType = nst.gFotcMultiTyp_bk;
            nst.gFotr_FrgAlg = nst.gFotc_FrgAlg_bk;
            nst.gFotr_FrgNb = nst.gFotc_FrgNb_bk;
            nst.gFotr_FrgPad = nst.gFotc_FrgPad_bk;

            // 5. multcast
            nst.gFotr_McGrp = nst.gFotc_McGrp_bk;
            nst.gFotr_McDr = nst.gFotc_McDr_bk;
            nst.gFotr_McIntv = nst.gFotc_McIntv_bk;

            nst.gFotr_GenKey = nst.gFotc_key_bk;//1.2
            nst.gFotr_MultiKey = nst.gFotc_key_bk;//5.1
            // Same per-region lookup as for gFotc_McFrq, so the same region-selection requirement
            // applies.
            nst.gFotr_McFrq = nst.FUOTA_MC_FREQ_DEFAULT[CB_LORA_REGION.SelectedIndex];
            nst.gFotr_FrgDes = nst.gFotc_FrgDes_bk;
            nst.gFotr_McAdr = nst.gFotc_McAdr_bk;

            // Runs after all nst assignments so it sees the restored values.
            set_fuota_params_from_mem();
        }

        /// <summary>
        /// Writes performance-test settings to the device settings file named by
        /// DUT_PARAMS_FNAME_STR(). It writes in three stages: end-device class sections, gateway
        /// sections and channel masks, then the test check boxes. The first two stages have their
        /// own try blocks, so a failure in the end-device part still lets the gateway part run.
        /// </summary>
        private void save_ini_perf_parm()
        {
            // Any project/device validity check that fails ends the save before the file is
            // touched.
            if (INVALID_PRJ_DUT())  return;
            if (INVALID_PRJ()) return;
            if (INVALID_DUT()) return;

            // Done means the flag entry equals perf.TESTED. Gateway tests use the gateway index.
            bool isGwtDone = (rwc.LORA_TEST_DONE_FLAG[PERF_GWNR_TEST_IDX] == perf.TESTED) ? (true) : (false);
            // End-device work counts as done if any one of the three listed end-device tests has
            // been run.
            bool isClasATestDone = (rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] == perf.TESTED ||
                rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] == perf.TESTED ||
                rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] == perf.TESTED) ? (true) : (false);

            // Nothing is saved unless at least one gateway or end-device test has run. This keeps
            // untested defaults out of the file.
            if (isClasATestDone == false && isGwtDone == false) return;

            // A file name containing NONEParam.ini means no real device is chosen, so the save is
            // skipped.
            if (DUT_PARAMS_FNAME_STR().Contains("NONEParam.ini")) return;

            ini descIni = new ini();

            try
            {
                // If opening the file throws, the failure is logged and the method returns without
                // writing anything.
                descIni.INIFile(DUT_PARAMS_FNAME_STR());
            }
            catch
            {
                myDebug_msg("save_ini_perf_parm() error / return");
                return;
            }

            try
            {
                myDebug_msg("save_ini_perf_parm() start saving");
                string msg_txt_txt = "";

                // DUT_NAME and SYNC_PARAM are written before any device-type check, so every saved
                // file has them.
                descIni.IniWriteValue("INFO", "DUT_NAME", CB_DUT_LIST.Text);
                descIni.IniWriteValue("INFO", "SYNC_PARAM", CK_PERF_PARAM_SYNC.Checked);

                // Class sections are written only for end devices. The class is picked by a
                // substring of the label text, tested in B, C, A order. Only Class A also writes
                // the RX2, transmit-power and clock sections.
                if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
                {

                    if (GetText(LB_CFG_CLASS).Contains("Class B"))
                    {

                        // Writes one POW_START_n and SENSE_CRI_n pair per index. The loop length
                        // comes from the POW_START array, so the criteria array must be at least
                        // as long.
                        for (int idx = 0; idx < perf.LORA_PERF_PING_TESTING_POW_START.Length; idx++)
                        {
                            // Replacing gSepChar with "." keeps the decimal point fixed in the
                            // file whatever the culture. If gSepChar is ",", a value of -120,5 is
                            // stored as -120.5.
                            descIni.IniWriteValue("PING_PER", "POW_START_" + idx.ToString(), perf.LORA_PERF_PING_TESTING_POW_START[idx].ToString().Replace(gSepChar, "."));
                            descIni.IniWriteValue("PING_PER", "SENSE_CRI_" + idx.ToString(), perf.LORA_PERF_PING_TESTING_SENS_CRITERIA[idx].ToString().Replace(gSepChar, "."));
                        }
                        // Only element [0] of the step, count, target and packet arrays is saved;
                        // these are treated as single values.
                        descIni.IniWriteValue("PING_PER", "POW_STEP", perf.LORA_PERF_PING_TESTING_POW_STEP[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("PING_PER", "POW_NUMS", perf.LORA_PERF_PING_TESTING_NUM_POW[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("PING_PER", "TRGT_PER", perf.LORA_PERF_PING_TESTING_TARGET_PER[0].ToString().Replace(gSepChar, "."));
                        // The packet count is passed as a value with no separator replacement.
                        descIni.IniWriteValue("PING_PER", "PKT_NUMs", perf.LORA_PERF_PING_TESTING_NUM_PACKET[0]);

                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                    {
                        for (int idx = 0; idx < perf.LORA_PERF_RXC_TESTING_POW_START.Length; idx++)
                        {
                            descIni.IniWriteValue("RXC_PER", "POW_START_" + idx.ToString(), perf.LORA_PERF_RXC_TESTING_POW_START[idx].ToString().Replace(gSepChar, "."));
                            descIni.IniWriteValue("RXC_PER", "SENSE_CRI_" + idx.ToString(), perf.LORA_PERF_RXC_TESTING_SENS_CRITERIA[idx].ToString().Replace(gSepChar, "."));
                        }
                        descIni.IniWriteValue("RXC_PER", "POW_STEP", perf.LORA_PERF_RXC_TESTING_POW_STEP[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RXC_PER", "POW_NUMS", perf.LORA_PERF_RXC_TESTING_NUM_POW[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RXC_PER", "TRGT_PER", perf.LORA_PERF_RXC_TESTING_TARGET_PER[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RXC_PER", "PKT_NUMs", perf.LORA_PERF_RXC_TESTING_NUM_PACKET[0]);

                    }
                    else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                    {
                        // Class A path. The RX1 limits are followed by values read straight from
                        // the form controls (path loss, payload length, target mask, scenario
                        // index).
                        for (int idx = 0; idx < perf.LORA_PERF_RX1_TESTING_POW_START.Length; idx++)
                        {
                            descIni.IniWriteValue("RX1_PER", "POW_START_" + idx.ToString(), perf.LORA_PERF_RX1_TESTING_POW_START[idx].ToString().Replace(gSepChar, "."));
                            descIni.IniWriteValue("RX1_PER", "SENSE_CRI_" + idx.ToString(), perf.LORA_PERF_RX1_TESTING_SENS_CRITERIA[idx].ToString().Replace(gSepChar, "."));
                        }
                        descIni.IniWriteValue("RX1_PER", "POW_STEP", perf.LORA_PERF_RX1_TESTING_POW_STEP[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RX1_PER", "POW_NUMS", perf.LORA_PERF_RX1_TESTING_NUM_POW[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RX1_PER", "TRGT_PER", perf.LORA_PERF_RX1_TESTING_TARGET_PER[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RX1_PER", "PKT_NUMs", perf.LORA_PERF_RX1_TESTING_NUM_PACKET[0]);
                        descIni.IniWriteValue("RX1_PER", "PLOSS", NUM_RF_PATHLOSS.Value.ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RX1_PER", "PL_LENG", NUM_PERF_PL_LENGTH.Value.ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RX1_PER", "PER_TMASK", perf.gPERF_PER_ED_TARGET_MASK_VAL);
                        descIni.IniWriteValue("RX1_PER", "SCENARIO", CB_PERF_PER_SCENARIO.SelectedIndex);

                        // RX2 limits use the same key layout as RX1, plus the RX2 frequency taken
                        // from its control.
                        for (int idx = 0; idx < perf.LORA_PERF_RX2_TESTING_POW_START.Length; idx++)
                        {
                            descIni.IniWriteValue("RX2_PER", "POW_START_" + idx.ToString(), perf.LORA_PERF_RX2_TESTING_POW_START[idx].ToString().Replace(gSepChar, "."));
                            descIni.IniWriteValue("RX2_PER", "SENSE_CRI_" + idx.ToString(), perf.LORA_PERF_RX2_TESTING_SENS_CRITERIA[idx].ToString().Replace(gSepChar, "."));
                        }
                        descIni.IniWriteValue("RX2_PER", "POW_STEP", perf.LORA_PERF_RX2_TESTING_POW_STEP[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RX2_PER", "POW_NUMS", perf.LORA_PERF_RX2_TESTING_NUM_POW[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RX2_PER", "TRGT_PER", perf.LORA_PERF_RX2_TESTING_TARGET_PER[0].ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("RX2_PER", "PKT_NUMs", perf.LORA_PERF_RX2_TESTING_NUM_PACKET[0]);

                        descIni.IniWriteValue("RX2_PER", "RX2_FREQ", NUM_PERF_RX2_FREQ.Value.ToString().Replace(gSepChar, "."));

                        // The ED_POW section reuses the POW_START_n key for the maximum criterion
                        // and SENSE_CRI_n for the minimum. Any reader of this file must map the
                        // keys the same way.
                        for (int idx = 0; idx < perf.LORA_PERF_TESTING_POW_CH_CRI_MAX.Length; idx++)
                        {
                            descIni.IniWriteValue("ED_POW", "POW_START_" + idx.ToString(), perf.LORA_PERF_TESTING_POW_CH_CRI_MAX[idx].ToString().Replace(gSepChar, "."));
                            descIni.IniWriteValue("ED_POW", "SENSE_CRI_" + idx.ToString(), perf.LORA_PERF_TESTING_POW_CH_CRI_MIN[idx].ToString().Replace(gSepChar, "."));
                        }

                        descIni.IniWriteValue("ED_POW", "TXPOW_CW_FREQ", NUM_PERF_CW_FREQ.Value.ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("ED_POW", "TXPOW_CW_TOUT", NUM_PERF_CW_TOUT.Value.ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("ED_POW", "TXPOW_PLOSS", NUM_PERF_TXPOW_PATH_LOSS.Value.ToString().Replace(gSepChar, "."));
                        descIni.IniWriteValue("ED_POW", "TXPOW_PKT", NUM_PERF_TXPOW_PKT.Value);
                        descIni.IniWriteValue("ED_POW", "TXPOW_MODE", CB_PERF_TXPOW_SCENARIO.SelectedIndex);
                        descIni.IniWriteValue("ED_POW", "TXPOW_DR", CB_PERF_TXPOW_DR.SelectedIndex);
                        descIni.IniWriteValue("ED_POW", "POW_TMASK", perf.gPERF_POW_ED_TARGET_MASK_VAL);

                        // Per-index transmit-power targets come from the Value of each control in
                        // perf.PerfPowTargetVal.
                        for (int idx = 0; idx < perf.PerfPowTargetVal.Length; idx++)
                        {
                            descIni.IniWriteValue("ED_POW", "TXPOW_TARGET_" + idx.ToString(), perf.PerfPowTargetVal[idx].Value.ToString().Replace(gSepChar, "."));
                        }

                        //for CLK
                        msg_txt_txt = "";
                        // The clock-test row count is IDX_END_OF_CLK - IDX_STT_OF_CLK. Keys use
                        // two-digit indices, so idx 3 gives ClkPow_03, ClkCri_03, STEP_03 and
                        // PKT_03.
                        for (int idx = 0; idx < perf.IDX_END_OF_CLK - perf.IDX_STT_OF_CLK; idx++)
                        {
                            // Control values are cast to double before writing.
                            descIni.IniWriteValue("ED_CLK", string.Format("ClkPow_{0:D2}", idx), (double)perf.PerfClkPowVal[idx].Value);
                            msg_txt_txt += string.Format("ClkPow_{0}={1}\n", idx, (double)perf.PerfClkPowVal[idx].Value);

                            descIni.IniWriteValue("ED_CLK", string.Format("ClkCri_{0:D2}", idx), (double)perf.PerfClkCriVal[idx].Value);
                            msg_txt_txt += string.Format("ClkPow{0}={1}\n", idx, (double)perf.PerfClkCriVal[idx].Value);

                            descIni.IniWriteValue("ED_CLK", string.Format("STEP_{0:D2}", idx), perf.LORA_PERF_CLK_TESTED_STEP_OFS[idx]);
                            descIni.IniWriteValue("ED_CLK", string.Format("PKT_{0:D2}", idx), perf.LORA_PERF_CLK_TESTED_NUM_PKT[idx]);
                            descIni.IniWriteValue("ED_CLK", string.Format("TARGET_PER_{0:D2}", idx), perf.LORA_PERF_CLK_TESTED_TARGET_PER[idx]);

                            msg_txt_txt += string.Format("STEP{0}={1}\n", idx, perf.LORA_PERF_CLK_TESTED_STEP_OFS[idx]);
                            msg_txt_txt += string.Format("PKT{0}={1}\n", idx, perf.LORA_PERF_CLK_TESTED_NUM_PKT[idx]);
                            msg_txt_txt += string.Format("TARGET_PER{0}={1}\n", idx, perf.LORA_PERF_CLK_TESTED_TARGET_PER[idx]);
                        }

                        // When offset sync is checked, every STEP_nn key is overwritten with the
                        // first row's step. This must come after the per-row loop; otherwise the
                        // per-row values would win.
                        if (CK_CLK_OFS_SYNC_PARAM.Checked)
                        {
                            for (int idx = 0; idx < perf.IDX_END_OF_CLK - perf.IDX_STT_OF_CLK; idx++)
                            {
                                descIni.IniWriteValue("ED_CLK", string.Format("STEP_{0:D2}", idx), perf.LORA_PERF_CLK_TESTED_STEP_OFS[0]);
                            }
                        }

                        descIni.IniWriteValue("ED_CLK", "SCENARIO", perf.CB_PERF_ED_CLK_SCENARIO);
                        msg_txt_txt += string.Format("SCENARIO={0}\n", perf.CB_PERF_ED_CLK_SCENARIO);

                        // Only the first start offset is saved.
                        descIni.IniWriteValue("ED_CLK", "START", perf.LORA_PERF_CLK_TESTED_START_OFS[0]);
                        msg_txt_txt += string.Format("START={0}\n", perf.LORA_PERF_CLK_TESTED_START_OFS[0]);

                        descIni.IniWriteValue("ED_CLK", "TMASK", perf.gPERF_CLK_ED_TARGET_MASK_VAL);
                        msg_txt_txt += string.Format("TMASK={0}\n", perf.gPERF_CLK_ED_TARGET_MASK_VAL);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and execution continues into the gateway stage.
                myDebug_msg("save_ini_perf_parm() err " + ex.ToString());
            }

            //2. save gw params
            try
            {

                // GW_PER and GW_POW are written for every device type; only GW_NRT below depends
                // on the device being a gateway.
                for (int idx = 0; idx < perf.LORA_PERF_GW_TESTING_POW_START.Length; idx++)
                {
                    descIni.IniWriteValue("GW_PER", "POW_START_" + idx.ToString(), perf.LORA_PERF_GW_TESTING_POW_START[idx].ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_PER", "SENSE_CRI_" + idx.ToString(), perf.LORA_PERF_GW_TESTING_SENS_CRITERIA[idx].ToString().Replace(gSepChar, "."));
                }
                descIni.IniWriteValue("GW_PER", "POW_STEP", perf.LORA_PERF_GW_TESTING_POW_STEP[0].ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("GW_PER", "POW_NUMS", perf.LORA_PERF_GW_TESTING_NUM_POW[0].ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("GW_PER", "TRGT_PER", perf.LORA_PERF_GW_TESTING_TARGET_PER[0].ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("GW_PER", "PKT_NUMs", perf.LORA_PERF_GW_TESTING_NUM_PACKET[0]);

                // The gateway power criteria and packet count are single values, not arrays.
                descIni.IniWriteValue("GW_POW", "CRI_MAX", perf.LORA_PERF_GW_TESTING_POW_CRI_MAX.ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("GW_POW", "CRI_MIN", perf.LORA_PERF_GW_TESTING_POW_CRI_MIN.ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("GW_POW", "NUM_PKT", perf.LORA_PERF_GW_TESTING_NUM_POW_PKT.ToString());

                if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
                {
                    // Frequencies use four decimals, so 868.1 is stored as 868.1000. The log line
                    // shows the value before separator replacement.
                    descIni.IniWriteValue("GW_NRT", "F0", NUM_GWT_NRT_FREQ_0.Value.ToString("F4").Replace(gSepChar, "."));
                    myDebug_msg("writing nrt F0=" + NUM_GWT_NRT_FREQ_0.Value.ToString("F4"));
                    descIni.IniWriteValue("GW_NRT", "F1", NUM_GWT_NRT_FREQ_1.Value.ToString("F4").Replace(gSepChar, "."));
                    myDebug_msg("writing nrt F1=" + NUM_GWT_NRT_FREQ_1.Value.ToString("F4"));
                    descIni.IniWriteValue("GW_NRT", "F2", NUM_GWT_NRT_FREQ_2.Value.ToString("F4").Replace(gSepChar, "."));
                    myDebug_msg("writing nrt F2=" + NUM_GWT_NRT_FREQ_2.Value.ToString("F4"));
                    descIni.IniWriteValue("GW_NRT", "F3", NUM_GWT_NRT_FREQ_3.Value.ToString("F4").Replace(gSepChar, "."));
                    myDebug_msg("writing nrt F3=" + NUM_GWT_NRT_FREQ_3.Value.ToString("F4"));

                    descIni.IniWriteValue("GW_NRT", "TI", NUM_GW_TX_INTV.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "TX_POW_START", NUM_GW_AUTO_TX_POW_START.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "TX_POW_STEP",  NUM_GW_AUTO_TX_POW_STEP.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "TX_POW_NUMS",  NUM_GW_AUTO_TX_POW_NUMS.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "TX_POW_PKTS", NUM_GW_TX_POW_TABLE_PKT.Value.ToString().Replace(gSepChar, "."));

                    descIni.IniWriteValue("GW_NRT", "RSSI_NUM_PKT", NUM_GW_RSSI_NUM_PKT.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "SENS_NUM_PKT", NUM_GW_SENS_NUM_PKT.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "FOFS_NUM_PKT", NUM_GW_FOFS_NUM_PKT.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "WANT_PLOSS", NUM_GW_WANT_PLOSS.Value.ToString().Replace(gSepChar, "."));

                    descIni.IniWriteValue("GW_NRT", "INTF_PLOSS", NUM_CW_INF_UNWANT_PLOSS.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_PL_SIZE", NUM_CW_INF_PL_SIZE.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_NUM_PKT", NUM_CW_INF_NUM_PKT.Value.ToString().Replace(gSepChar, "."));

                    descIni.IniWriteValue("GW_NRT", "CW_SF7", NUM_CW_INF_POWER_SF7.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_SF8", NUM_CW_INF_POWER_SF8.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_SF9", NUM_CW_INF_POWER_SF9.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_SF10", NUM_CW_INF_POWER_SF10.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_SF11", NUM_CW_INF_POWER_SF11.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_SF12", NUM_CW_INF_POWER_SF12.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_SF8_500", NUM_CW_INF_POWER_SF8_500.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_SF7_250", NUM_CW_INF_POWER_SF7_250.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_FSK", NUM_CW_INF_POWER_FSK.Value.ToString().Replace(gSepChar, "."));
                    descIni.IniWriteValue("GW_NRT", "CW_TPER", NUM_CW_INF_TARGET_PER.Value.ToString().Replace(gSepChar, "."));


                    // Writes one TX_DF_n key per automatic frequency, as raw values.
                    for (int idx = 0; idx < perf.GW_AUTO_NUM_FREQ; idx++)
                        descIni.IniWriteValue("GW_NRT", "TX_DF_" + idx.ToString(), perf.gGwtNrtTxFreq[idx]);

                    // Matching is by substring, so any region label containing US or AS takes the
                    // two-dimensional path. It writes SUB_CH_IDX rows of GW_AUTO_NUM_FREQ keys
                    // named RX_DF_row_col; with 2 rows and 4 frequencies that is RX_DF_0_0 to
                    // RX_DF_1_3, eight keys.
                    if (GetText(LB_CFG_REGION).Contains("US") || GetText(LB_CFG_REGION).Contains("AS"))
                    {
                        for (int idx = 0; idx < perf.SUB_CH_IDX; idx++)
                        {
                            for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                                descIni.IniWriteValue("GW_NRT", "RX_DF_" + idx.ToString() + "_" + i.ToString(), perf.gGwtNrtRxFreq[idx, i]);
                        }
                    }
                    else if (perf.SUB_CH_IDX > 0)
                    {
                        // For other regions only row 0 is saved, and only when at least one
                        // sub-channel exists.
                        for (int i = 0; i < perf.GW_AUTO_NUM_FREQ; i++)
                            descIni.IniWriteValue("GW_NRT", "RX_DF_0_" + i.ToString(), perf.gGwtNrtRxFreq[0, i]);
                    }
                }

                // The six channel-mask values are written for every device type inside the gateway
                // stage's try block.
                descIni.IniWriteValue("MASK_VAL", "MASK_VAL_0", NUM_RF_CH_MASK_0.Value.ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("MASK_VAL", "MASK_VAL_1", NUM_RF_CH_MASK_1.Value.ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("MASK_VAL", "MASK_VAL_2", NUM_RF_CH_MASK_2.Value.ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("MASK_VAL", "MASK_VAL_3", NUM_RF_CH_MASK_3.Value.ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("MASK_VAL", "MASK_VAL_4", NUM_RF_CH_MASK_4.Value.ToString().Replace(gSepChar, "."));
                descIni.IniWriteValue("MASK_VAL", "MASK_VAL_5", NUM_RF_CH_MASK_5.Value.ToString().Replace(gSepChar, "."));                

            }
            catch (Exception ex)
            {
                // Logged only; the check-box stage still runs.
                myDebug_msg("save_ini_perf_parm() err2 " + ex.ToString());
            }


            //3. save perf check bit
            for (int idx = 0; idx < perf.PerfTestItemCK.Length; idx++)
            {
                // Only visible check boxes are saved, keyed by control Name, so hidden items keep
                // whatever value the file already had. This loop is outside any try, so an
                // exception here reaches the caller.
                if (perf.PerfTestItemCK[idx].Visible)
                {
                    descIni.IniWriteValue("PERF_CK", perf.PerfTestItemCK[idx].Name, perf.PerfTestItemCK[idx].Checked);
                }
            }
            myDebug_msg("save_ini_perf_parm() saving finish");

        }

        /// <summary>
        /// Returns the folder part of a project file path, such as C:\T for C:\T\Proj.prj. If
        /// GetDirectoryName gives an empty string, as for a bare file name like Proj.prj, the
        /// result stays empty.
        /// </summary>
        private string get_mother_path(string full_path_prj_ini)
        {
            string df = "";

            string dir1 = System.IO.Path.GetDirectoryName(full_path_prj_ini);
            if (dir1.Length > 0) df = dir1;


            return (df);
        }
        /// <summary>
        /// Derives the project file name and its folder from PrjPath. For PrjPath C:\T\Proj this
        /// gives C:\T\Proj.prj and mother path C:\T. The name NONE is a marker that clears both
        /// values.
        /// </summary>
        private void set_prj_ini_name()
        {
            if (PrjData.PrjName.Equals("NONE"))
            {
                PrjData.PrjIniName = "NONE";
                PrjData.MotherPath = "";
            }
            else
            {
                PrjData.PrjIniName = PrjData.PrjPath + ".prj";
                PrjData.MotherPath = get_mother_path(PrjData.PrjIniName);
            }
        }
        /// <summary>
        /// For a named device it sets DutPath to PrjPath\DutName and shows it in TB_DUT_PATH. The
        /// settings file goes beside that folder, not inside it: PrjPath C:\T\Proj and DutName D1
        /// give folder C:\T\Proj\D1 and file C:\T\Proj\D1.ini. For NONE, DutPath and the text box
        /// are left unchanged.
        /// </summary>
        private void set_dut_ini_name()
        {
            if (PrjData.DutName.Equals("NONE"))
            {
                PrjData.DutIniName = "NONE";
            }
            else
            {
                PrjData.DutPath = PrjData.PrjPath + "\\" + PrjData.DutName;
                TB_DUT_PATH.Text = PrjData.DutPath;
                PrjData.DutIniName = PrjData.PrjPath + "\\" + PrjData.DutName + ".ini";
                // Makes sure the device folder exists; CreateDirectory does nothing if it already
                // exists.
                System.IO.Directory.CreateDirectory(PrjData.DutPath);
            }
        }


        /// <summary>
        /// EU certification items 3 and 4 share one parameter panel, filled from the same RX1/RX2
        /// target PER, power and packet-count values. Any other index hides the panel off-screen.
        /// </summary>
        private void setup_eu_certi_test_params(int idx)
        {
            if (idx == 3 || idx == 4)
            {
                certCtrl desCerCtrl = get_cur_certctrl(CERT_SELETIVE);
                // The title is the text of child idx under the first tree node, so the tree must
                // have that many children.
                SetText(LB_EU_CERTI_PARAM_TITLE, "[" + TREE_CERTI_EU_TC.Nodes[0].Nodes[idx].Text + "]");
                if (idx == 3)
                {// EU013
                    SetText(LB_EU_CERT_PARAM_SUB, "4.1.c-DownLink Error Rate");
                }
                else if (idx == 4)
                {// EU016
                    SetText(LB_EU_CERT_PARAM_SUB, "5.9.a,b,c-RX1, RX2 Receive Window Test");
                }

                rwc.Dlg_SetNumVal(NUM_EU_PARAM_RX_TARGET_PER, (decimal)desCerCtrl.EU_CERTI_RX12_TARGET_PER);
                rwc.Dlg_SetNumVal(NUM_EU_PARAM_RX_TARGET_POW, (decimal)desCerCtrl.EU_CERTI_RX12_TARGET_POW);
                rwc.Dlg_SetNumVal(NUM_EU_PARAM_RX_PACKET_NUM, (decimal)desCerCtrl.EU_CERTI_RX12_PACKET_NUM);

                // Moving the panel to (20, 22) shows it; (20, -300) hides it.
                rwc.Dlg_SetPos(PN_EU_CERTI_PARAM, new System.Drawing.Point(20, 22));
            }
            else
            {
                rwc.Dlg_SetPos(PN_EU_CERTI_PARAM, new System.Drawing.Point(20, -300));
            }
        }
        /// <summary>
        /// Unlike the EU version, the indices that show the panel are read from fields of the
        /// current certCtrl, not fixed numbers. The title is set before that check, so it updates
        /// for every index.
        /// </summary>
        private void setup_in_certi_test_params(int idx)
        {
            certCtrl desCerCtrl = get_cur_certctrl(CERT_SELETIVE);

            SetText(LB_IN_CERTI_PARAM_TITLE, "[" + TREE_CERTI_IN_TC.Nodes[0].Nodes[idx].Text + "]");
            if (idx == desCerCtrl.IN_CERTI_RX_PER_5_4 || idx == desCerCtrl.IN_CERTI_RX1_PER_13
                || idx == desCerCtrl.IN_CERTI_RX1_PER_14)
            {
                // The panel is placed at x = 4 here, against x = 20 for its hidden position and
                // for the EU panel.
                rwc.Dlg_SetPos(PN_IN_CERTI_PARAM, new System.Drawing.Point(4, 22));
                rwc.Dlg_SetNumVal(NUM_IN_PARAM_RX_TARGET_PER, (decimal)desCerCtrl.IN_CERTI_RX12_TARGET_PER);
                rwc.Dlg_SetNumVal(NUM_IN_PARAM_RX_TARGET_POW, (decimal)desCerCtrl.IN_CERTI_RX12_TARGET_POW);
                rwc.Dlg_SetNumVal(NUM_IN_PARAM_RX_PACKET_NUM, (decimal)desCerCtrl.IN_CERTI_RX12_PACKET_NUM);
            }
            else
            {
                rwc.Dlg_SetPos(PN_IN_CERTI_PARAM, new System.Drawing.Point(20, -300));
            }
        }

        /// <summary>
        /// Hides all FUOTA parameter panels first and then shows only the ones for the chosen item,
        /// so an unknown index or a missing certCtrl leaves everything hidden. Items 0 and 1 move
        /// only the X of their panel and keep its current Y. Items 2 to 4 place panels at fixed
        /// points.
        /// </summary>
        private void setup_fuota_certi_test_params_text_ato_title(int item_idx)
        {
            myDebug_msg("setup_fuota_certi_test_params_text() " + item_idx.ToString());
            set_fuota_params_invis();
            // The null check comes after hiding so a missing control object still clears the
            // previous item's panels.
            if (get_cur_certctrl(CERT_SELETIVE) == null) return;


            if (item_idx == 0)
            {// FUOTA_2

                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [1.2]");
                PN_FUOTA_1_2_APP_PARAMS.Location = new System.Drawing.Point(11, PN_FUOTA_1_2_APP_PARAMS.Location.Y);
            }
            else if (item_idx == 1)
            {// FUOTA_4
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [2.2]");
                PN_FUOTA_2_2_RST_TIME_PARAM.Location = new System.Drawing.Point(11, PN_FUOTA_2_2_RST_TIME_PARAM.Location.Y);
            }
            else if (item_idx == 2)
            {// FUOTA_5
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [3.1]");
                // Items 2 and 3 let the user edit the fragment count and hide the binary-file
                // picker.
                rwc.Dlg_Enable(NUM_FUOTA_NB_FRAG, true);
                rwc.Dlg_Visible(PN_FUOTA_BIN_OPEN, false);
                rwc.Dlg_SetPos(PN_FUOTA_5_1_MULTC_PARAMS, new System.Drawing.Point(11, 22));
            }
            else if (item_idx == 3)
            {// FUOTA_6
                SetText(GRB_FUOTA_CONFIG, "TEST PARAMETER [4.1]");
                rwc.Dlg_Enable(NUM_FUOTA_NB_FRAG, true);
                rwc.Dlg_Visible(PN_FUOTA_BIN_OPEN, false);
                rwc.Dlg_SetPos(PN_FUOTA_3_1_FRAG_PARAMS, new System.Drawing.Point(11, 22));
            }
            else if (item_idx == 4)
            {// FUOTA_7
                // Item 4 drops the numbered suffix from the title when the RWC FUOTA tab is
                // selected.
                SetText(GRB_FUOTA_CONFIG, (TAB_UTIL_SUB.SelectedTab == TAB_UTIL_FUOTA_DORRIBEX) ? "TEST PARAMETER" : "TEST PARAMETER [5.1]");
                // Item 4 shows the binary-file picker and locks the fragment count.
                rwc.Dlg_Visible(PN_FUOTA_BIN_OPEN, true);
                rwc.Dlg_Enable(NUM_FUOTA_NB_FRAG, false);
                rwc.Dlg_SetPos(PN_FUOTA_3_1_FRAG_PARAMS, new System.Drawing.Point(11, 22));
                // Item 4 stacks the fragment panel at y = 22 with the multicast panel below it at
                // y = 133.
                rwc.Dlg_SetPos(PN_FUOTA_5_1_MULTC_PARAMS, new System.Drawing.Point(11, 133));
            }
        }
    }
}
