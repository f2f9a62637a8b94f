/*
 * Writes one INI-style settings file describing the device under test and the tests run on it,
 * section by section in a fixed order. save_ini_dut first rejects an invalid device. It then
 * raises rwc.gSaving_file_flag, shows a wait window and binds an ini object to the target path; on
 * a normal exit it undoes the window and the flag. Next it turns entries of
 * rwc.LORA_TEST_DONE_FLAG into YES/NO text and writes device identity, test conditions and test
 * dates. It then writes limits and measured results chosen by the device type label (end device or
 * gateway) and the class label, and finally hands off to the helpers that save the remaining
 * parameter groups. The _SAVE_PART argument limits only the performance and certification blocks;
 * the header sections, channel options, target frequencies and the protocol, nst and fuota groups
 * are written on every call.
 */
using CefSharp.WinForms;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;


namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// fname is the path given to ini.INIFile. _SAVE_PART picks which result blocks run: an
        /// empty string writes all of them, "PERF" writes only the performance limits and results,
        /// and "CERT" writes only the certification results. Any other value skips both kinds of
        /// block but still writes the header sections, channel options, target frequencies and the
        /// protocol, nst and fuota groups.
        /// </summary>
        private void save_ini_dut(string fname, string _SAVE_PART = "")
        {
            // Returns before any state is touched, so an invalid device leaves the flag, the wait
            // window and the file exactly as they were.
            if (INVALID_DUT())
                return;

            // The flag is set before the wait window appears and is cleared on both exits below
            // (the creation failure and the normal end), so these two steps must stay paired with
            // their undo steps.
            rwc.gSaving_file_flag = 1;
            popup_wait_win();
            // One ini object is created per save and is passed into save_cert_test_result and
            // save_nrt_lim below, so every section of this save goes to the same file.
            ini ini = new ini();

            myDebug_msg("save_ini_dut() creating ini file");
            try
            {
                // If binding the file throws, the catch removes the wait window, clears the flag
                // and returns, so no key of this save is written.
                ini.INIFile(fname);
            }
            catch
            {
                myDebug_msg("save_ini_dut() creating ini error");
                remov_wait_win();
                rwc.gSaving_file_flag = 0;
                return;
            }

            // The per-region flags for the older-version path default to "NO". strOpt6, strOptAll,
            // the four 1.0.4 group strings and the class B/C strings default to empty. A branch
            // below that does not run leaves its keys written with these defaults. Example: with a
            // 1.0.4 label, CERTI_EU_TESTED through CERTI_IN_TESTED are saved as "NO" and
            // CERTI_SKT_TESTED as an empty value.
            string strOpt1 = "NO";
            string strOpt2 = "NO";
            string strOpt3 = "NO";
            string strOpt4 = "NO";
            string strOpt5 = "NO";
            string strOpt6 = "";

            // strOptAll, strOpt7 and strOpt8 are filled only on the non-1.0.2/1.0.3 path with a
            // non-null myCertRg. Otherwise CERTI_ALL_TESTED, CERTI_CLS_B_TESTED and
            // CERTI_CLS_C_TESTED are saved empty.
            string strOptAll = "";
            string strOpt1_retx = "";
            string strOpt1_simil = "";
            string strOpt1_apack = "";
            string strOpt1_edur = "";

            string strOpt7 = "";
            string strOpt8 = "";

            string strOpt1_b = "";
            string strOpt1_c = "";

            string strPerfTested = "NO";
            string strPerfLbtChanTested = "NO";
            string strPerfLbtBurstTested = "NO";
            string strPerfNrt = "NO"; //[non regulatory]


            try
            {
                myDebug_msg("save_ini_dut() version");
                try
                {
                    // The version number is converted to text with gSepChar replaced by '.', so
                    // the stored value always uses a dot. A failure here is only logged, and the
                    // rest of the save goes on.
                    ini.IniWriteValue("DUT_INI", "VERSION", rwc.gDUT_INI_Ver.ToString().Replace(gSepChar, "."));
                }
                catch (Exception e)
                {
                    myDebug_msg("save_ini_dut() version err\n" + e.ToString());
                }
                try
                {
                    // When myCertRg is null, none of the eight region or class flags are touched
                    // and all keep their defaults. When it is present, the version label chooses
                    // between two sets of flags.
                    if (myCertRg != null)
                    {
                        if (
                            (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                            )
                        {
                            // Each flag becomes "YES" only when its done-flag entry equals TESTED.
                            // Any other value, including a not-yet-run test, becomes "NO".
                            strOpt1 = (rwc.LORA_TEST_DONE_FLAG[CERT_EU_TEST_IDX] == TESTED ? "YES" : "NO");
                            strOpt2 = (rwc.LORA_TEST_DONE_FLAG[CERT_US_TEST_IDX] == TESTED ? "YES" : "NO");
                            strOpt3 = (rwc.LORA_TEST_DONE_FLAG[CERT_AS_TEST_IDX] == TESTED ? "YES" : "NO");
                            strOpt4 = (rwc.LORA_TEST_DONE_FLAG[CERT_KR_TEST_IDX] == TESTED ? "YES" : "NO");
                            strOpt5 = (rwc.LORA_TEST_DONE_FLAG[CERT_IN_TEST_IDX] == TESTED ? "YES" : "NO");

                            strOpt6 = (rwc.LORA_TEST_DONE_FLAG[CERT_SK_TEST_IDX] == TESTED ? "YES" : "NO");
                        }
                        else
                        {
                            // Labels that contain neither 1.0.2 nor 1.0.3, including 1.0.4 and an
                            // empty label, fill the all-region and class B/C flags instead of the
                            // per-region ones.
                            strOptAll = (rwc.LORA_TEST_DONE_FLAG[CERT_ALL_TEST_IDX] == TESTED ? "YES" : "NO");
                            strOpt7 = (rwc.LORA_TEST_DONE_FLAG[CERT_CLS_B_TEST_IDX] == TESTED ? "YES" : "NO");
                            strOpt8 = (rwc.LORA_TEST_DONE_FLAG[CERT_CLS_C_TEST_IDX] == TESTED ? "YES" : "NO");
                        }
                    }
                    // Each 1.0.4 group flag has three outcomes. A null object gives "NO". A
                    // non-null object with a label lacking 1.0.4 leaves the flag empty. Otherwise
                    // the flag mirrors the done flag. Example: myCertRgReTX set and label 1.0.3
                    // saves CERTI_ALL_RETX_TESTED as an empty value.
                    if (myCertRgReTX != null)
                    {
                        if (GetText(LB_CFG_LORA_VER).Contains("1.0.4"))
                        {
                            strOpt1_retx = (rwc.LORA_TEST_DONE_FLAG[CERT_ALL_RETX_TEST_IDX] == TESTED ? "YES" : "NO");
                        }
                    }
                    else
                    {
                        strOpt1_retx = "NO";
                    }

                    if (myCertRgSimil != null)
                    {
                        if (GetText(LB_CFG_LORA_VER).Contains("1.0.4"))
                        {
                            strOpt1_simil = (rwc.LORA_TEST_DONE_FLAG[CERT_ALL_SIMIL_TEST_IDX] == TESTED ? "YES" : "NO");
                        }
                    }
                    else
                    {
                        strOpt1_simil = "NO";
                    }

                    if (myCertRgApack != null)
                    {
                        if (GetText(LB_CFG_LORA_VER).Contains("1.0.4"))
                        {
                            strOpt1_apack = (rwc.LORA_TEST_DONE_FLAG[CERT_ALL_APACK_TEST_IDX] == TESTED ? "YES" : "NO");
                        }
                    }
                    else
                    {
                        strOpt1_apack = "NO";
                    }

                    if (myCertRgEdur != null)
                    {
                        if (GetText(LB_CFG_LORA_VER).Contains("1.0.4"))
                        {
                            strOpt1_edur = (rwc.LORA_TEST_DONE_FLAG[CERT_ALL_EDUR_TEST_IDX] == TESTED ? "YES" : "NO");
                        }
                    }
                    else
                    {
                        strOpt1_edur = "NO";
                    }
                }
                catch (Exception e)
                {
                    // A failure while reading these flags is only logged. Flags set before the
                    // failure keep their new values and the rest keep their defaults, and all of
                    // them are still written below.
                    myDebug_msg("save_ini_dut() version err2\n" + e.ToString());
                }
                // These reads sit outside the inner try. An exception here jumps to the outer
                // catch and skips every DUT_INFO and TESTED_INFO write that follows in this part.
                strOpt1_b = (rwc.LORA_TEST_DONE_FLAG[CERT_FUOTA_TEST_IDX] == TESTED ? "YES" : "NO");
                strOpt1_c = (rwc.LORA_TEST_DONE_FLAG[RWC_FUOTA_TEST_IDX] == TESTED ? "YES" : "NO");

                // The same TESTED-to-YES mapping is used for the four performance groups; any
                // other done-flag value is stored as "NO".
                strPerfTested = (rwc.LORA_TEST_DONE_FLAG[PERF_PER_POW_CLK_TEST_IDX] == TESTED ? "YES" : "NO");
                strPerfLbtChanTested = (rwc.LORA_TEST_DONE_FLAG[PERF_LBT_CH_TEST_IDX] == TESTED ? "YES" : "NO");
                strPerfLbtBurstTested = (rwc.LORA_TEST_DONE_FLAG[PERF_LBT_BST_TEST_IDX] == TESTED ? "YES" : "NO");
                strPerfNrt = (rwc.LORA_TEST_DONE_FLAG[PERF_GWNR_TEST_IDX] == TESTED ? "YES" : "NO");

                // The name and region are copied from the controls exactly as shown, with no
                // separator or line-break cleanup.
                ini.IniWriteValue("DUT_INFO", "NAME", TB_DUT_NAME.Text);
                ini.IniWriteValue("DUT_INFO", "REGION", LB_CFG_REGION.Text);
                // The branch just below writes this same key again, and the value it chooses is
                // the one the file ends with. A label containing 1.0.4 stores
                // gALL_REGION_VER_LATEST; any other label, or an exception while reading the
                // label, stores "1.0". Example: label "1.0.3" ends as ALL_REG_VER=1.0.
                ini.IniWriteValue("DUT_INFO", "ALL_REG_VER", gALL_REGION_VER_LATEST);
                try
                {
                    if (LB_CFG_LORA_VER.Text.Contains("1.0.4"))
                    {
                        ini.IniWriteValue("DUT_INFO", "ALL_REG_VER", gALL_REGION_VER_LATEST);
                    }
                    else
                    {
                        ini.IniWriteValue("DUT_INFO", "ALL_REG_VER", "1.0");
                    }
                }
                catch
                {
                    ini.IniWriteValue("DUT_INFO", "ALL_REG_VER", "1.0");
                }

                try
                {
                    try
                    {
                        // DUT_TYPE is 1 when the type label contains GATEWAY and 0 for anything
                        // else, including end devices and an empty label. Each key here has its
                        // own empty catch, so one failing write never stops the keys that follow
                        // it.
                        ini.IniWriteValue("DUT_INFO", "DUT_TYPE", GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") ? 1 : 0);
                    }
                    catch
                    {

                    }

                    try
                    {
                        // The same 0/1 code is written again under PERF_SENS_TEST_COND, so the
                        // performance condition section carries the device type with it.
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "DUT_TYPE", GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY") ? 1 : 0);
                    }
                    catch
                    {

                    }

                    try
                    {
                        // REGION stores the combo box index, not its text. With nothing selected,
                        // SelectedIndex is -1 and -1 is saved. The WAN version is also copied into
                        // perf.PERF_TESTED_WAN_VER_STR, but only when the write before it
                        // succeeded.
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "REGION", (CB_LORA_REGION.SelectedIndex).ToString());
                        perf.PERF_TESTED_WAN_VER_STR = LB_CFG_LORA_VER.Text;
                    }
                    catch
                    {
                        
                    }

                    try
                    {
                        // Here the WAN version has gSepChar replaced by '.', so the version read
                        // back from this key always uses dots.
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "WAN_VER", LB_CFG_LORA_VER.Text.Replace(gSepChar,"."));
                    }
                    catch
                    {

                    }

                    try
                    {
                        // From here on, combo box settings are stored as selection indices. A
                        // saved value only maps back to the same choice if each list keeps its
                        // item order. -1 is stored when nothing is selected.
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "ACTIVATION", CB_OTAA_ABP.SelectedIndex);
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "CLASS", CB_CFG_CLASS.SelectedIndex);
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "AS_CH_MODE", CB_AS_CH_MODE.SelectedIndex);
                    }
                    catch
                    {
                    }

                    try
                    {
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "CN_CH_PLAN", CB_CN_CH_PLAN.SelectedIndex);
                    }
                    catch
                    {
                    }

                    try
                    {
                        // The channel group, operator and CLAA mode are stored the same way, as
                        // indices of their combo boxes.
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "CH_GROUP", CB_RF_CHGRP.SelectedIndex);
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "OPERATOR", CB_OPERATOR.SelectedIndex);
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "CLAA_MODE", CB_CLAA_MODE.SelectedIndex);
                    }
                    catch
                    {

                    }

                    try
                    {
                        // NumericUpDown.Value is a decimal, and the int cast truncates toward
                        // zero. Example: 12.9 is stored as 12.
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "PERF_CH_MASK", (int)NUM_PERF_CH_MASK.Value);
                    }
                    catch
                    {

                    }

                    try
                    {
                        // AS_FREQ_OFS is written as the full decimal value without a cast or
                        // separator replacement, so fractional offsets keep their digits.
                        ini.IniWriteValue("PERF_SENS_TEST_COND", "AS_FREQ_OFS", (NUM_AS_FREQ_OFS.Value));
                    }
                    catch
                    {

                    }

                    try
                    {
                        // The equipment model is taken from the first of four model strings found
                        // in the serial label, checked in the order shown. If none matches, no
                        // EQUIP key is written for this save.
                        if (LB_SERIAL.Text.Contains("RWC5020A"))
                        {
                            ini.IniWriteValue("DUT_INFO", "EQUIP", "RWC5020A");
                        }
                        else if (LB_SERIAL.Text.Contains("RWC5020B"))
                        {
                            ini.IniWriteValue("DUT_INFO", "EQUIP", "RWC5020B");
                        }
                        else if (LB_SERIAL.Text.Contains("RWC5020M"))
                        {
                            ini.IniWriteValue("DUT_INFO", "EQUIP", "RWC5020M");
                        }
                        else if (LB_SERIAL.Text.Contains("RWC5021P"))
                        {
                            ini.IniWriteValue("DUT_INFO", "EQUIP", "RWC5021P");
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        // Saving also copies the raw DevEUI text into rwc.gTestedDevEUI before the
                        // cleaned copy is written below. Line breaks are still present in this
                        // copy.
                        rwc.gTestedDevEUI = TB_KEY_VALUE_DEV_EUI.Text;
                    }
                    catch
                    {

                    }

                    try
                    {
                        // Carriage returns and line feeds are removed because each INI entry is
                        // one line; a multi-line label would otherwise split the entry.
                        ini.IniWriteValue("DUT_INFO", "EQUIP_SN", LB_EQUIP_SN.Text.Replace("\n", "").Replace("\r", ""));
                    }
                    catch
                    {

                    }
                    try
                    {
                        // The DevEUI is cleaned the same way, so a value pasted with a trailing
                        // newline is still saved on a single line.
                        ini.IniWriteValue("DUT_INFO", "DEV_EUI", TB_KEY_VALUE_DEV_EUI.Text.Replace("\n", "").Replace("\r", ""));
                    }
                    catch
                    {

                    }

                    try
                    {

                        myDebug_msg("save_ini_dut() saving tested info");
                    }
                    catch
                    {

                    }

                    try
                    {
                        // All certification flags are written under fixed keys whether or not
                        // their branch ran, so the file always carries every key. Flags from
                        // branches that did not run hold the "NO" or empty defaults set at the
                        // top.
                        ini.IniWriteValue("TESTED_INFO", "CERTI_EU_TESTED", strOpt1);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_US_TESTED", strOpt2);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_AS_TESTED", strOpt3);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_KR_TESTED", strOpt4);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_IN_TESTED", strOpt5);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_SKT_TESTED", strOpt6);
                    }
                    catch
                    {

                    }
                    try
                    {
                        // CERTI_ALL_TESTED comes from strOptAll, which only the non-1.0.2/1.0.3
                        // path fills.
                        ini.IniWriteValue("TESTED_INFO", "CERTI_ALL_TESTED", strOptAll);
                    }
                    catch
                    {

                    }
                    try
                    {
                        // The four 1.0.4 group keys can hold YES, NO or an empty value, following
                        // the three-way rule used when the flags were computed.
                        ini.IniWriteValue("TESTED_INFO", "CERTI_ALL_RETX_TESTED", strOpt1_retx);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_ALL_SIMIL_TESTED", strOpt1_simil);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_ALL_APACK_TESTED", strOpt1_apack);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_ALL_EDUR_TESTED", strOpt1_edur);
                    }
                    catch
                    {
                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_CLS_B_TESTED", strOpt7);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_CLS_C_TESTED", strOpt8);
                    }
                    catch
                    {

                    }

                    try
                    {
                        // The two FUOTA flags depend only on the done flags, never on the version
                        // label or on any certification object.
                        ini.IniWriteValue("TESTED_INFO", "CERTI_FUOTA_TESTED", strOpt1_b);
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "CERTI_FUOTAR_TESTED", strOpt1_c);
                    }
                    catch
                    {

                    }
                    try
                    {
                        // Dates are keyed by the object's RegionStr, with a different prefix for
                        // each 1.0.4 group so that groups sharing a region keep separate keys.
                        // Example: a RegionStr of EU_8 gives EU_8_TEST_BEGIN_DATE for myCertRg and
                        // RgTXEU_8_TEST_BEGIN_DATE for myCertRgReTX. Null objects are skipped.
                        if (myCertRg != null)
                        {
                            ini.IniWriteValue("TESTED_INFO", (myCertRg.RegionStr + "_TEST_BEGIN_DATE"), myCertRg.TestBeginDate);
                            ini.IniWriteValue("TESTED_INFO", (myCertRg.RegionStr + "_TEST_FINISH_DATE"), myCertRg.TestFinishDate);
                            ini.IniWriteValue("TESTED_INFO", (myCertRg.RegionStr + "_ELAPSED_T"), myCertRg.ElapsedTimeStr);
                        }
                        if (myCertRgReTX != null)
                        {
                            ini.IniWriteValue("TESTED_INFO", ("RgTX" + myCertRgReTX.RegionStr + "_TEST_BEGIN_DATE"), myCertRgReTX.TestBeginDate);
                            ini.IniWriteValue("TESTED_INFO", ("RgTX" + myCertRgReTX.RegionStr + "_TEST_FINISH_DATE"), myCertRgReTX.TestFinishDate);
                            ini.IniWriteValue("TESTED_INFO", ("RgTX" + myCertRgReTX.RegionStr + "_ELAPSED_T"), myCertRgReTX.ElapsedTimeStr);
                        }
                        if (myCertRgSimil != null)
                        {
                            ini.IniWriteValue("TESTED_INFO", ("RgSim" + myCertRgSimil.RegionStr + "_TEST_BEGIN_DATE"), myCertRgSimil.TestBeginDate);
                            ini.IniWriteValue("TESTED_INFO", ("RgSim" + myCertRgSimil.RegionStr + "_TEST_FINISH_DATE"), myCertRgSimil.TestFinishDate);
                            ini.IniWriteValue("TESTED_INFO", ("RgSim" + myCertRgSimil.RegionStr + "_ELAPSED_T"), myCertRgSimil.ElapsedTimeStr);
                        }
                        if (myCertRgApack != null)
                        {
                            ini.IniWriteValue("TESTED_INFO", ("RgApack" + myCertRgApack.RegionStr + "_TEST_BEGIN_DATE"), myCertRgApack.TestBeginDate);
                            ini.IniWriteValue("TESTED_INFO", ("RgApack" + myCertRgApack.RegionStr + "_TEST_FINISH_DATE"), myCertRgApack.TestFinishDate);
                            ini.IniWriteValue("TESTED_INFO", ("RgApack" + myCertRgApack.RegionStr + "_ELAPSED_T"), myCertRgApack.ElapsedTimeStr);
                        }
                        if (myCertRgEdur != null)
                        {
                            ini.IniWriteValue("TESTED_INFO", ("RgEdur" + myCertRgEdur.RegionStr + "_TEST_BEGIN_DATE"), myCertRgEdur.TestBeginDate);
                            ini.IniWriteValue("TESTED_INFO", ("RgEdur" + myCertRgEdur.RegionStr + "_TEST_FINISH_DATE"), myCertRgEdur.TestFinishDate);
                            ini.IniWriteValue("TESTED_INFO", ("RgEdur" + myCertRgEdur.RegionStr + "_ELAPSED_T"), myCertRgEdur.ElapsedTimeStr);
                        }
                        // The FUOTA object's dates use its RegionStr with no prefix, the same key
                        // pattern as myCertRg. All date groups share one catch, so a throw in any
                        // group stops the groups after it.
                        if (myCertFt != null)
                        {
                            ini.IniWriteValue("TESTED_INFO", (myCertFt.RegionStr + "_TEST_BEGIN_DATE"), myCertFt.TestBeginDate);
                            ini.IniWriteValue("TESTED_INFO", (myCertFt.RegionStr + "_TEST_FINISH_DATE"), myCertFt.TestFinishDate);
                            ini.IniWriteValue("TESTED_INFO", (myCertFt.RegionStr + "_ELAPSED_T"), myCertFt.ElapsedTimeStr);
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        // Performance flags and dates are written as perf holds them; no check is
                        // made that the matching test ran.
                        ini.IniWriteValue("TESTED_INFO", "PERF_TESTED", strPerfTested);
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_LBT_CHANN_TESTED", strPerfLbtChanTested);
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_LBT_BURST_TESTED", strPerfLbtBurstTested);
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_GWT_NRT_TESTED", strPerfNrt);
                    }
                    catch
                    {

                    }

                    try
                    {
                        // Each perf date and elapsed-time value has its own empty catch, so a
                        // failing key leaves only that key out of the file.
                        ini.IniWriteValue("TESTED_INFO", "PERF_TEST_BEGIN_DATE", (perf.PerTestBeginDate));
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_TEST_FINISH_DATE", (perf.PerTestFinishDate));
                    }
                    catch
                    {

                    }

                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_TEST_LBT_BEGIN_DATE", (perf.LbtBeginDate));
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_TEST_LBT_FINISH_DATE", (perf.LbtFinishDate));
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_LBT_ELAPSED_T", (perf.LbtElapsedTimeStr));
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_TEST_NREG_BEGIN_DATE", (perf.NrtBeginDate));
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_TEST_NREG_FINISH_DATE", (perf.NrtFinishDate));
                    }
                    catch
                    {

                    }
                    try
                    {
                        ini.IniWriteValue("TESTED_INFO", "PERF_NONREG_ELAPSED_T", (perf.NrtElapsedTimeStr));
                    }
                    catch
                    {

                    }
                    try
                    {
                        // MFG_ELAPSED_T is the last key of the header part.
                        ini.IniWriteValue("TESTED_INFO", "MFG_ELAPSED_T", (perf.MfgElapsedTimeStr));
                    }
                    catch
                    {

                    }
                }
                catch
                {

                }

            }
            catch (Exception e)
            {
                // An exception that no inner handler caught ends the header part here. It is
                // logged and the save continues with the channel options and results.
                myDebug_msg("save_ini_dut() error in TESTED_INFO\n\n" + e.ToString());
            }

            // i and j are shared loop counters for every block below. The gateway block also reads
            // i after its loop has ended.
            int i, j;


            // The three channel-option check boxes are saved as booleans, for every DUT type and
            // every _SAVE_PART.
            ini.IniWriteValue("CH_MULTI", "OPT1", CK_ED_8CH.Checked);
            ini.IniWriteValue("CH_MULTI", "OPT2", CK_ED_64CH.Checked);
            ini.IniWriteValue("CH_MULTI", "OPT3", CK_ED_32CH_GR2.Checked);

            myDebug_msg("save_ini_dut() saving perf info end");

            // End-device limits are written only when the type label contains END and the part is
            // empty or "PERF". The class label is tested for Class B, then C, then A, so a label
            // matching none of them writes no limits.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (_SAVE_PART == "" || _SAVE_PART == "PERF")
                {
                    try
                    {
                        System.Threading.Thread.Sleep(1);

                        if (GetText(LB_CFG_CLASS).Contains("Class B"))
                        {
                            for (i = 0; i < perf.IDX_END_OF_RX1; i++)  // Class B
                            {
                                // Class B limits use IDX_END_OF_RX1 as the item count and write
                                // six keys per index into PERF_SENS_TEST_PING_COND: start power,
                                // criterion, step, number of powers, target PER and packet count.
                                // Each value has gSepChar replaced by '.'.
                                ini.IniWriteValue("PERF_SENS_TEST_PING_COND", "PERF_POW_START_" + i.ToString(), (perf.LORA_PERF_PING_TESTED_POW_START[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_PING_COND", "PERF_SENS_CRITERIA_" + i.ToString(), (perf.LORA_PERF_PING_TESTED_SENS_CRITERIA[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_PING_COND", "PERF_POW_STEP_" + i.ToString(), (perf.LORA_PERF_PING_TESTED_POW_STEP[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_PING_COND", "PERF_NUM_POW_" + i.ToString(), (perf.LORA_PERF_PING_TESTED_NUM_POW[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_PING_COND", "PERF_POW_TARGET_PER_" + i.ToString(), (perf.LORA_PERF_PING_TESTED_TARGET_PER[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_PING_COND", "PERF_NUM_PACKET_" + i.ToString(), (perf.LORA_PERF_PING_TESTED_NUM_PACKET[i]).ToString().Replace(gSepChar, "."));

                            }
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                        {
                            // Class C
                            for (i = 0; i < perf.IDX_END_OF_RX1; i++)
                            {
                                ini.IniWriteValue("PERF_SENS_TEST_RXC_COND", "PERF_POW_START_" + i.ToString(), (perf.LORA_PERF_RXC_TESTED_POW_START[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RXC_COND", "PERF_SENS_CRITERIA_" + i.ToString(), (perf.LORA_PERF_RXC_TESTED_SENS_CRITERIA[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RXC_COND", "PERF_POW_STEP_" + i.ToString(), (perf.LORA_PERF_RXC_TESTED_POW_STEP[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RXC_COND", "PERF_NUM_POW_" + i.ToString(), (perf.LORA_PERF_RXC_TESTED_NUM_POW[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RXC_COND", "PERF_POW_TARGET_PER_" + i.ToString(), (perf.LORA_PERF_RXC_TESTED_TARGET_PER[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RXC_COND", "PERF_NUM_PACKET_" + i.ToString(), (perf.LORA_PERF_RXC_TESTED_NUM_PACKET[i]).ToString().Replace(gSepChar, "."));
                            }
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                        {
                            // Rx1 limits cover IDX_END_OF_RX1 - IDX_STT_OF_RX1 items and number
                            // the keys from 0. The Rx2 loop below runs the full IDX_END_OF_RX1
                            // count. Example: with a start of 0, both loops write the same number
                            // of rows.
                            for (i = 0; i < perf.IDX_END_OF_RX1 - perf.IDX_STT_OF_RX1; i++) //Class A - Rx1
                            {
                                ini.IniWriteValue("PERF_SENS_TEST_RX1_COND", "PERF_POW_START_" + i.ToString(), (perf.LORA_PERF_RX1_TESTED_POW_START[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX1_COND", "PERF_SENS_CRITERIA_" + i.ToString(), (perf.LORA_PERF_RX1_TESTED_SENS_CRITERIA[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX1_COND", "PERF_POW_STEP_" + i.ToString(), (perf.LORA_PERF_RX1_TESTED_POW_STEP[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX1_COND", "PERF_NUM_POW_" + i.ToString(), (perf.LORA_PERF_RX1_TESTED_NUM_POW[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX1_COND", "PERF_POW_TARGET_PER_" + i.ToString(), (perf.LORA_PERF_RX1_TESTED_TARGET_PER[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX1_COND", "PERF_NUM_PACKET_" + i.ToString(), (perf.LORA_PERF_RX1_TESTED_NUM_PACKET[i]).ToString().Replace(gSepChar, "."));
                            }

                            for (i = 0; i < perf.IDX_END_OF_RX1; i++) // Class A - Rx2
                            {
                                // Rx2 limits go to their own section with the same six key names,
                                // so Rx1 and Rx2 rows with the same index do not collide.
                                ini.IniWriteValue("PERF_SENS_TEST_RX2_COND", "PERF_POW_START_" + i.ToString(), (perf.LORA_PERF_RX2_TESTED_POW_START[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX2_COND", "PERF_SENS_CRITERIA_" + i.ToString(), (perf.LORA_PERF_RX2_TESTED_SENS_CRITERIA[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX2_COND", "PERF_POW_STEP_" + i.ToString(), (perf.LORA_PERF_RX2_TESTED_POW_STEP[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX2_COND", "PERF_NUM_POW_" + i.ToString(), (perf.LORA_PERF_RX2_TESTED_NUM_POW[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX2_COND", "PERF_POW_TARGET_PER_" + i.ToString(), (perf.LORA_PERF_RX2_TESTED_TARGET_PER[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_RX2_COND", "PERF_NUM_PACKET_" + i.ToString(), (perf.LORA_PERF_RX2_TESTED_NUM_PACKET[i]).ToString().Replace(gSepChar, "."));
                            }

                            // One Rx2 frequency is written per index up to perf.NUM_LORA_REGION,
                            // for every region, not only the selected one.
                            for (i = 0; i < perf.NUM_LORA_REGION; i++)
                            {
                                ini.IniWriteValue("PERF_SENS_TEST_RX2_COND", "PERF_RX2_FREQ_" + i.ToString(), (perf.LORA_PERF_RX2_TESTING_FREQ[i]).ToString().Replace(gSepChar, "."));
                            }

                            for (i = 0; i < perf.NUM_POW_ED_TEST_ITEM; i++)
                            {
                                ini.IniWriteValue("PERF_SENS_TEST_POW_COND", "LORA_PERF_POW_CH_CRI_MIN_" + i.ToString(), perf.LORA_PERF_TESTED_POW_CH_CRI_MIN[i].ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_SENS_TEST_POW_COND", "LORA_PERF_POW_CH_CRI_MAX_" + i.ToString(), perf.LORA_PERF_TESTED_POW_CH_CRI_MAX[i].ToString().Replace(gSepChar, "."));
                                // Each power item stores a channel minimum, a channel maximum and
                                // a CW target, with keys ending in the item index.
                                ini.IniWriteValue("PERF_SENS_TEST_POW_COND", "LORA_PERF_POW_CW_TARGET_" + i.ToString(), perf.LORA_PERF_TESTED_POW_TARGET_CW[i].ToString().Replace(gSepChar, "."));
                            }

                            // SCENARIO goes into the shared PERF_SENS_TEST_COND section, and only
                            // for Class A.
                            ini.IniWriteValue("PERF_SENS_TEST_COND", "SCENARIO", perf.CB_PERF_PER_SCENARIO);



                        }
                    }
                    catch
                    {
                        // One failure ends the whole limit block. Rows already written stay in the
                        // file and later rows are missing.
                        myDebug_msg("save_ini_dut() fail to save_ini 1-1");
                    }
                }
            }

            System.Threading.Thread.Sleep(1);

           
            // Target downlink frequencies are written for every DUT type and every _SAVE_PART,
            // formatted with four decimals. Example: 868.1 is stored as 868.1000 once gSepChar is
            // replaced by '.'.
            for (int ch = 0; ch < perf.IDX_END_OF_RX1; ch++)
            {
                ini.IniWriteValue("PERF_SENS_TARGET_CH_FREQ", "CH_" + ch.ToString(), (perf.gPER_TESTED_TARGET_DL_FREQ_LIST[ch]).ToString("F4").Replace(gSepChar, "."));                
            }

            myDebug_msg("save_ini_dut() saving perf info gateway");

            // Gateway limits are written only when the type label contains GATEWAY and the part is
            // empty or "PERF".
            if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                if (_SAVE_PART == "" || _SAVE_PART == "PERF")
                {
                    try
                    {

                        // Gateway limit rows reuse IDX_END_OF_RX1 as their count and the same six
                        // key names, under the gateway section.
                        for (i = 0; i < perf.IDX_END_OF_RX1; i++) //Class A - Rx1
                        {
                            ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "PERF_POW_START_" + i.ToString(), (perf.LORA_PERF_GW_TESTED_POW_START[i]).ToString().Replace(gSepChar, "."));
                            ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "PERF_SENS_CRITERIA_" + i.ToString(), (perf.LORA_PERF_GW_TESTED_SENS_CRITERIA[i]).ToString().Replace(gSepChar, "."));
                            ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "PERF_POW_STEP_" + i.ToString(), (perf.LORA_PERF_GW_TESTED_POW_STEP[i]).ToString().Replace(gSepChar, "."));
                            ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "PERF_NUM_POW_" + i.ToString(), (perf.LORA_PERF_GW_TESTED_NUM_POW[i]).ToString().Replace(gSepChar, "."));
                            ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "PERF_POW_TARGET_PER_" + i.ToString(), (perf.LORA_PERF_GW_TESTED_TARGET_PER[i]).ToString().Replace(gSepChar, "."));
                            ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "PERF_NUM_PACKET_" + i.ToString(), (perf.LORA_PERF_GW_TESTED_NUM_PACKET[i]).ToString().Replace(gSepChar, "."));
                        }

                        // These two keys end in an underscore with no index. Their values come
                        // straight from the _00 numeric controls, not from perf.
                        ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "LORA_PERF_POW_CH_CRI_MIN_", (NUM_PERF_POW_CRI_MIN_00.Value).ToString().Replace(gSepChar, "."));
                        ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "LORA_PERF_POW_CH_CRI_MAX_", (NUM_PERF_POW_CRI_MAX_00.Value).ToString().Replace(gSepChar, "."));
                        // The packet count is written with plain ToString; gSepChar is not
                        // replaced for this key.
                        ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "LORA_PERF_POW_NUM_PKT", (NUM_PERF_TXPOW_PKT.Value).ToString());
                        ini.IniWriteValue("PERF_GW_SENS_TEST_COND", "REGION", perf.gLORA_PERF_GW_REGION);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            
            // tmpStr2 holds the PASS/FAIL/NO text for each end-device item in turn.
            string tmpStr2 = "";

            #region EDPerf
            // End-device results use the same type and part checks as the end-device limits. Item
            // results are keyed by the names in PERF_TEST_ITEM_B, _C or _A, so a renamed item is
            // saved under a new key.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (_SAVE_PART == "" || _SAVE_PART == "PERF")
                {
                    try
                    {
                        if (GetText(LB_CFG_CLASS).Contains("Class B"))
                        {
                            for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)  // Class B
                            {
                                // Result codes map as follows: TESTED_PASS gives PASS, TESTED_FAIL
                                // gives FAIL, and every other code gives NO.
                                tmpStr2 = (perf.PERF_TEST_RESULT_PING[i] == TESTED_PASS) ? "PASS" : (perf.PERF_TEST_RESULT_PING[i] == TESTED_FAIL) ? "FAIL" : "NO";
                                ini.IniWriteValue("TESTED_ITEM_INFO_PERF", perf.PERF_TEST_ITEM_B[i], tmpStr2);

                                ini.IniWriteValue("PERF_MEASURED_DATA_PING", "PERF_SENS_VAL_" + i.ToString(), (perf.LORA_PERF_PING_MEASURED_SENS[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_MEASURED_DATA_PING", "PERF_PER_VAL_" + i.ToString(), (perf.LORA_PERF_PING_MEASURED_PER[i]).ToString().Replace(gSepChar, "."));
                                // The test time is stored only for a nonzero result code; a zero
                                // code stores 0 as the time.
                                if (perf.PERF_TEST_RESULT_PING[i] != 0) ini.IniWriteValue("TESTED_TIME_INFO_PERF", "PING_PER_DR" + i.ToString() + "_TIME", perf.PERF_ITEM_TESTED_PING_TIME_ED[i]); else ini.IniWriteValue("TESTED_TIME_INFO_PERF", "PING_PER_DR" + i.ToString() + "_TIME", 0);


                                // Per-power PER rows are written only when the ping power count of
                                // item i lies between 1 and NUM_POW_ARR_VAL. The inner loop then
                                // runs over the ping power count for the same item.
                                if (perf.LORA_PERF_PING_TESTED_NUM_POW[i] > 0 && perf.LORA_PERF_PING_TESTED_NUM_POW[i] <= perf.NUM_POW_ARR_VAL)
                                {
                                    for (j = 0; j < perf.LORA_PERF_PING_TESTED_NUM_POW[i]; j++)
                                    {
                                        {
                                            double tmpPER = perf.LORA_PERF_ED_PING_MEASURING_PER_VAL[i, j];

                                            // Values inside 0..1 are written as measured. Anything
                                            // else, including NaN (both comparisons are false for
                                            // it), is stored as "10.0". Example: 0.25 is saved as
                                            // 0.25, while -1 and 1.5 are both saved as 10.0.
                                            if (tmpPER >= 0.0 && tmpPER <= 1.0)
                                            {
                                                ini.IniWriteValue("PERF_SENS_PING_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), (tmpPER.ToString()).Replace(gSepChar, "."));
                                            }
                                            else
                                            {
                                                ini.IniWriteValue("PERF_SENS_PING_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), "10.0");
                                            }

                                        }

                                    }
                                }

                            }
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class C"))
                        {
                            // Class C results follow the Class B layout with the RXC arrays,
                            // sections and key prefixes.
                            for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)  // Class C
                            {
                                tmpStr2 = (perf.PERF_TEST_RESULT_RXC[i] == TESTED_PASS) ? "PASS" : (perf.PERF_TEST_RESULT_RXC[i] == TESTED_FAIL) ? "FAIL" : "NO";
                                ini.IniWriteValue("TESTED_ITEM_INFO_PERF", perf.PERF_TEST_ITEM_C[i], tmpStr2);

                                ini.IniWriteValue("PERF_MEASURED_DATA_RXC", "PERF_SENS_VAL_" + i.ToString(), (perf.LORA_PERF_RXC_MEASURED_SENS[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_MEASURED_DATA_RXC", "PERF_PER_VAL_" + i.ToString(), (perf.LORA_PERF_RXC_MEASURED_PER[i]).ToString().Replace(gSepChar, "."));
                                if (perf.PERF_TEST_RESULT_RXC[i] != 0) ini.IniWriteValue("TESTED_TIME_INFO_PERF", "RXC_PER_DR" + i.ToString() + "_TIME", perf.PERF_ITEM_TESTED_RXC_TIME_ED[i]); else ini.IniWriteValue("TESTED_TIME_INFO_PERF", "RXC_PER_DR" + i.ToString() + "_TIME", 0);


                                // As for Class B, the guard and the loop both use the RXC power
                                // count.
                                if (perf.LORA_PERF_RXC_TESTED_NUM_POW[i] > 0 && perf.LORA_PERF_RXC_TESTED_NUM_POW[i] <= perf.NUM_POW_ARR_VAL)
                                {
                                    for (j = 0; j < perf.LORA_PERF_RXC_TESTED_NUM_POW[i]; j++)
                                    {
                                        {
                                            double tmpPER = perf.LORA_PERF_ED_RXC_MEASURING_PER_VAL[i, j];

                                            if (tmpPER >= 0.0 && tmpPER <= 1.0)
                                            {
                                                ini.IniWriteValue("PERF_SENS_RXC_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), (tmpPER.ToString()).Replace(gSepChar, "."));
                                            }
                                            else
                                            {
                                                ini.IniWriteValue("PERF_SENS_RXC_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), "10.0");
                                            }

                                        }

                                    }
                                }

                            }
                        }
                        else if (GetText(LB_CFG_CLASS).Contains("Class A"))
                        {
                            for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)  // Class A - Rx1
                            {
                                // Class A Rx1 results read PERF_TEST_PF_A[i] and
                                // PERF_TEST_ITEM_A[i] directly, so Rx1 uses the first
                                // NUM_ED_PER_TEST_ITEM slots of those arrays.
                                tmpStr2 = (perf.PERF_TEST_PF_A[i] == TESTED_PASS) ? "PASS" : (perf.PERF_TEST_PF_A[i] == TESTED_FAIL) ? "FAIL" : "NO";
                                ini.IniWriteValue("TESTED_ITEM_INFO_PERF", perf.PERF_TEST_ITEM_A[i], tmpStr2);

                                ini.IniWriteValue("PERF_MEASURED_DATA_RX1", "PERF_SENS_VAL_" + i.ToString(), (perf.LORA_PERF_RX1_MEASURED_SENS[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_MEASURED_DATA_RX1", "PERF_PER_VAL_" + i.ToString(), (perf.LORA_PERF_RX1_MEASURED_PER[i]).ToString().Replace(gSepChar, "."));
                                // The Rx1 time key follows the pattern RX1_PER_DR plus the index
                                // plus _TIME. Example: item 2 gives RX1_PER_DR2_TIME.
                                if (perf.PERF_TEST_PF_A[i] != 0) ini.IniWriteValue("TESTED_TIME_INFO_PERF", "RX1_PER_DR" + i.ToString() + "_TIME", perf.PERF_ITEM_TESTED_RX1_TIME_ED[i]); else ini.IniWriteValue("TESTED_TIME_INFO_PERF", "RX1_PER_DR" + i.ToString() + "_TIME", 0);


                                // Here the guard and the loop use the same RX1 count, so j stays
                                // below NUM_POW_ARR_VAL.
                                if (perf.LORA_PERF_RX1_TESTED_NUM_POW[i] > 0 && perf.LORA_PERF_RX1_TESTED_NUM_POW[i] <= perf.NUM_POW_ARR_VAL)
                                {
                                    for (j = 0; j < perf.LORA_PERF_RX1_TESTED_NUM_POW[i]; j++)
                                    {
                                        {
                                            double tmpPER = perf.LORA_PERF_ED_RX1_MEASURING_PER_VAL[i, j];

                                            if (tmpPER >= 0.0 && tmpPER <= 1.0)
                                            {
                                                ini.IniWriteValue("PERF_SENS_RX1_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), (tmpPER.ToString()).Replace(gSepChar, "."));
                                            }
                                            else
                                            {
                                                ini.IniWriteValue("PERF_SENS_RX1_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), "10.0");
                                            }

                                        }

                                    }
                                }

                            }

                            for (i = 0; i < perf.NUM_ED_PER_TEST_ITEM; i++)  // Class A - Rx2
                            {
                                // For Rx2, the result and item name are read at i + IDX_STT_OF_RX2
                                // in the shared arrays, but measured values and times are read at
                                // i in the Rx2-only arrays. Example: with IDX_STT_OF_RX2 equal to
                                // 8, item 0 reads PERF_TEST_PF_A[8] and
                                // LORA_PERF_RX2_MEASURED_SENS[0].
                                int idx = i + perf.IDX_STT_OF_RX2;
                                tmpStr2 = (perf.PERF_TEST_PF_A[idx] == TESTED_PASS) ? "PASS" : (perf.PERF_TEST_PF_A[idx] == TESTED_FAIL) ? "FAIL" : "NO";
                                ini.IniWriteValue("TESTED_ITEM_INFO_PERF", perf.PERF_TEST_ITEM_A[idx], tmpStr2);

                                // The Rx2 measured values have gSepChar replaced by '.', like the
                                // other measured values.
                                ini.IniWriteValue("PERF_MEASURED_DATA_RX2", "PERF_SENS_VAL_" + i.ToString(), (perf.LORA_PERF_RX2_MEASURED_SENS[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_MEASURED_DATA_RX2", "PERF_PER_VAL_" + i.ToString(), (perf.LORA_PERF_RX2_MEASURED_PER[i]).ToString().Replace(gSepChar, "."));
                                // The time key uses the Rx2-local index i, while the check above
                                // uses the shared idx.
                                if (perf.PERF_TEST_PF_A[idx] != 0) ini.IniWriteValue("TESTED_TIME_INFO_PERF", "RX2_PER_DR" + i.ToString() + "_TIME", perf.PERF_ITEM_TESTED_RX2_TIME_ED[i]); else ini.IniWriteValue("TESTED_TIME_INFO_PERF", "RX2_PER_DR" + i.ToString() + "_TIME", 0);


                                if (perf.LORA_PERF_RX2_TESTED_NUM_POW[i] > 0 && perf.LORA_PERF_RX2_TESTED_NUM_POW[i] <= perf.NUM_POW_ARR_VAL)
                                {
                                    for (j = 0; j < perf.LORA_PERF_RX2_TESTED_NUM_POW[i]; j++)
                                    {
                                        {
                                            double tmpPER = perf.LORA_PERF_ED_RX2_MEASURING_PER_VAL[i, j];

                                            if (tmpPER >= 0.0 && tmpPER <= 1.0)
                                            {
                                                ini.IniWriteValue("PERF_SENS_RX2_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), (tmpPER.ToString()).Replace(gSepChar, "."));
                                            }
                                            else
                                            {
                                                ini.IniWriteValue("PERF_SENS_RX2_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), "10.0");
                                            }

                                        }

                                    }
                                }
                            }

                            for (i = 0; i < perf.NUM_POW_ED_TEST_ITEM; i++)
                            {
                                int idx;
                                // Power items use the same offset scheme, starting at
                                // IDX_STT_OF_POW in PERF_TEST_PF_A and PERF_TEST_ITEM_A.
                                idx = i + perf.IDX_STT_OF_POW;

                                tmpStr2 = (perf.PERF_TEST_PF_A[idx] == TESTED_PASS) ? "PASS" : (perf.PERF_TEST_PF_A[idx] == TESTED_FAIL) ? "FAIL" : "NO";
                                ini.IniWriteValue("TESTED_ITEM_INFO_PERF", perf.PERF_TEST_ITEM_A[idx], tmpStr2);
                                // The measured maximum and minimum come from arrays indexed by the
                                // local item number, not by idx.
                                ini.IniWriteValue("PERF_MEASURED_DATA_POW", "PERF_TXPOW_MAX_" + i.ToString(), (perf.LORA_PERF_MEASURED_POW_CH_MX[i]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_MEASURED_DATA_POW", "PERF_TXPOW_MIN_" + i.ToString(), (perf.LORA_PERF_MEASURED_POW_CH_MN[i]).ToString().Replace(gSepChar, "."));

                                if (perf.PERF_TEST_PF_A[idx] != 0) ini.IniWriteValue("TESTED_TIME_INFO_PERF", "TX_POW_IDX" + i.ToString() + "_TIME", perf.PERF_ITEM_TESTED_POW_TIME_ED[i]); else ini.IniWriteValue("TESTED_TIME_INFO_PERF", "TX_POW_IDX" + i.ToString() + "_TIME", 0);

                                // The channel count is fetched again for each item and sets how
                                // many channel averages are read from LORA_PERF_MEASURED_CH_AV for
                                // that item.
                                int pow_ch_num = get_pow_ch_nums();

                                for (j = 0; j < pow_ch_num; j++)
                                {
                                    ini.IniWriteValue("PERF_MEASURED_DATA_POW", ("PERF_TXPOW_" + i.ToString() + "_CH" + j.ToString() + "_AV"), (perf.LORA_PERF_MEASURED_CH_AV[i, j]).ToString().Replace(gSepChar, "."));

                                }

                                // This mapping differs from the others: NOT_TESTED gives NO,
                                // TESTED_PASS gives PASS, and every other code, including unknown
                                // ones, gives FAIL. Columns 0, 1 and 2 of the error row are saved
                                // under the AVG, MIN and MAX keys.
                                ini.IniWriteValue("PERF_MEASURED_DATA_FREQ", "PERF_ED_FREQ_RESULT_" + i.ToString(), (perf.PERF_ED_FREQ_PF[i] == NOT_TESTED) ? "NO" : (perf.PERF_ED_FREQ_PF[i] == TESTED_PASS) ? "PASS" : "FAIL");
                                ini.IniWriteValue("PERF_MEASURED_DATA_FREQ", "PERF_ED_FREQ_AVG_" + i.ToString(), (perf.LORA_PERF_MEASURED_ED_FREQ_ERR[i, 0]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_MEASURED_DATA_FREQ", "PERF_ED_FREQ_MIN_" + i.ToString(), (perf.LORA_PERF_MEASURED_ED_FREQ_ERR[i, 1]).ToString().Replace(gSepChar, "."));
                                ini.IniWriteValue("PERF_MEASURED_DATA_FREQ", "PERF_ED_FREQ_MAX_" + i.ToString(), (perf.LORA_PERF_MEASURED_ED_FREQ_ERR[i, 2]).ToString().Replace(gSepChar, "."));

                            }

                            // Clock items span from IDX_STT_OF_CLK up to, but not including,
                            // IDX_END_OF_CLK. The time is stored only when the result is not
                            // NOT_TESTED.
                            for (i = 0; i < (perf.IDX_END_OF_CLK - perf.IDX_STT_OF_CLK); i++)
                            {
                                int idx = i + perf.IDX_STT_OF_CLK;
                                tmpStr2 = (perf.PERF_TEST_PF_A[idx] == TESTED_PASS) ? "PASS" : (perf.PERF_TEST_PF_A[idx] == TESTED_FAIL) ? "FAIL" : "NO";
                                ini.IniWriteValue("TESTED_ITEM_INFO_PERF", perf.PERF_TEST_ITEM_A[idx], tmpStr2);

                                if (perf.PERF_TEST_PF_A[idx] != NOT_TESTED) ini.IniWriteValue("TESTED_TIME_INFO_PERF", "TX_CLK_IDX_" + i.ToString() + "_TIME", perf.PERF_ITEM_TESTED_CLK_TIME_ED[i]); else ini.IniWriteValue("TESTED_TIME_INFO_PERF", "TX_CLK_IDX_" + i.ToString() + "_TIME", 0);
                                for (j = 0; j < perf.NUM_ED_CLK_OFS_PPM_FIXED; j++)
                                {
                                    // For each fixed offset, slot 0 holds a status: NOT_TESTED is
                                    // saved as NOT_TESTED, TESTED as TESTED, and any other value
                                    // as FAIL. Slot 1 holds the measured value, saved as a number.
                                    ini.IniWriteValue("PERF_MEASURED_DATA_CLK", ("PERF_CLK_" + i.ToString() + "_" + j.ToString() + "_0"), perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[i, j, 0] == NOT_TESTED ? "NOT_TESTED" : perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[i, j, 0] == TESTED ? "TESTED" : "FAIL");
                                    ini.IniWriteValue("PERF_MEASURED_DATA_CLK", ("PERF_CLK_" + i.ToString() + "_" + j.ToString() + "_1"), perf.LORA_PERF_ED_CLK_MEASURED_PER_VAL[i, j, 1].ToString().Replace(gSepChar, "."));
                                }
                            }
                        }
                        // The gateway frequency result is written on every end-device save, after
                        // whichever class branch ran, using the NOT_TESTED/PASS/FAIL mapping.
                        ini.IniWriteValue("PERF_MEASURED_DATA_FREQ", "PERF_GW_FREQ_RESULT", (perf.PERF_GW_FREQ_PF == NOT_TESTED) ? "NO" : (perf.PERF_GW_FREQ_PF == TESTED_PASS) ? "PASS" : "FAIL");
                        ini.IniWriteValue("PERF_MEASURED_DATA_FREQ", "PERF_GW_FREQ_AVG", (perf.LORA_PERF_MEASURED_GW_FREQ_ERR[0]).ToString().Replace(gSepChar, "."));
                        ini.IniWriteValue("PERF_MEASURED_DATA_FREQ", "PERF_GW_FREQ_MIN", (perf.LORA_PERF_MEASURED_GW_FREQ_ERR[1]).ToString().Replace(gSepChar, "."));
                        ini.IniWriteValue("PERF_MEASURED_DATA_FREQ", "PERF_GW_FREQ_MAX", (perf.LORA_PERF_MEASURED_GW_FREQ_ERR[2]).ToString().Replace(gSepChar, "."));

                    }
                    catch (Exception)
                    {

                    }
                }

            }

            #endregion

            #region GWPerf
            // Gateway results use the same type and part checks as the gateway limits.
            if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
            {
                if (_SAVE_PART == "" || _SAVE_PART == "PERF")
                {
                    try
                    {
                        string test_res = "";
                        // Gateway items use their own count, NUM_GW_PER_TEST_ITEM, and their own
                        // result section.
                        for (i = 0; i < perf.NUM_GW_PER_TEST_ITEM; i++)  // GATEWAY
                        {
                            test_res = (perf.PERF_GW_TEST_RESULT[i] == TESTED_PASS) ? "PASS" : (perf.PERF_GW_TEST_RESULT[i] == TESTED_FAIL) ? "FAIL" : "NO";
                            ini.IniWriteValue("TESTED_ITEM_INFO_PERF_GW", perf.PERF_TEST_GW_ITEM[i], test_res);

                            ini.IniWriteValue("PERF_GW_MEASURED_DATA", "PERF_SENS_VAL_" + i.ToString(), (perf.LORA_PERF_GW_MEASURED_SENS[i]).ToString().Replace(gSepChar, "."));
                            ini.IniWriteValue("PERF_GW_MEASURED_DATA", "PERF_PER_VAL_" + i.ToString(), (perf.LORA_PERF_GW_MEASURED_PER[i]).ToString().Replace(gSepChar, "."));
                            // Saving changes state here: each gateway result is copied into
                            // PERF_TEST_PF_A at IDX_STT_OF_POW + i, overwriting what those slots
                            // held.
                            perf.PERF_TEST_PF_A[i + perf.IDX_STT_OF_POW] = perf.PERF_GW_TEST_RESULT[i];


                            if (perf.LORA_PERF_GW_TESTED_NUM_POW[i] > 0 && perf.LORA_PERF_GW_TESTED_NUM_POW[i] <= perf.NUM_POW_ARR_VAL)
                            {
                                for (j = 0; j < perf.LORA_PERF_GW_TESTED_NUM_POW[i]; j++)
                                {
                                    {
                                        double tmpPER = perf.LORA_PERF_GW_MEASURING_PER_VAL[i, j];

                                        if (tmpPER >= 0.0 && tmpPER <= 1.0)
                                        {
                                            // The same 0..1 rule applies: values outside it, or
                                            // NaN, are saved as "10.0".
                                            ini.IniWriteValue("PERF_GW_SENS_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), (tmpPER.ToString()).Replace(gSepChar, "."));
                                        }
                                        else
                                        {
                                            ini.IniWriteValue("PERF_GW_SENS_TEST_VALUES", "MEAS_POW_ARRAY_" + i.ToString() + "_" + j.ToString(), "10.0");
                                        }

                                    }

                                }
                            }
                        }

                        // The gateway power item is handled after the loop at its own index
                        // IDX_OF_GW_POW, with the PASS/FAIL/NO mapping.
                        if (perf.PERF_GW_TEST_RESULT[perf.IDX_OF_GW_POW] == TESTED_PASS)
                        {
                            test_res = "PASS";
                        }
                        else if (perf.PERF_GW_TEST_RESULT[perf.IDX_OF_GW_POW] == TESTED_FAIL)
                        {
                            test_res = "FAIL";
                        }
                        else
                        {
                            test_res = "NO";
                        }

                        // The power result is copied into slot IDX_STT_OF_POW + IDX_OF_GW_POW,
                        // matching the offset used for the other gateway items.
                        perf.PERF_TEST_PF_A[perf.IDX_STT_OF_POW + perf.IDX_OF_GW_POW] = perf.PERF_GW_TEST_RESULT[perf.IDX_OF_GW_POW];
                        ini.IniWriteValue("TESTED_ITEM_INFO_PERF_GW", perf.PERF_TEST_GW_ITEM[perf.IDX_OF_GW_POW], test_res);
                        // The gateway maximum and minimum power are single values, so their keys
                        // carry no index.
                        ini.IniWriteValue("PERF_GW_MEASURED_DATA", "PERF_TXPOW_MAX", (perf.LORA_PERF_GW_MEASURED_POW_MX).ToString().Replace(gSepChar, "."));
                        ini.IniWriteValue("PERF_GW_MEASURED_DATA", "PERF_TXPOW_MIN", (perf.LORA_PERF_GW_MEASURED_POW_MN).ToString().Replace(gSepChar, "."));

                        int pow_ch_num = get_pow_ch_nums();

                        // The last channel is saved as PERF_TXPOW_RX2_AV and the others under
                        // two-digit channel keys. Example: 3 channels give PERF_TXPOW_CH00_AV,
                        // PERF_TXPOW_CH01_AV and PERF_TXPOW_RX2_AV; 0 channels write nothing.
                        for (i = 0; i < pow_ch_num; i++)
                        {
                            if (i == pow_ch_num - 1)
                            {
                                ini.IniWriteValue("PERF_GW_MEASURED_DATA", "PERF_TXPOW_RX2_AV", (perf.LORA_PERF_GW_MEASURED_CH_AV[i]).ToString().Replace(gSepChar, "."));
                            }
                            else
                            {
                                ini.IniWriteValue("PERF_GW_MEASURED_DATA", "PERF_TXPOW_CH" + (i).ToString("00") + "_AV", (perf.LORA_PERF_GW_MEASURED_CH_AV[i]).ToString().Replace(gSepChar, "."));
                            }
                        }

                    }
                    catch (Exception)
                    {
                    }                    
                    System.Threading.Thread.Sleep(1);
                }
            }

            #endregion

            #region cert_lora_s1
            myDebug_msg("save_ini_dut() saving cert tested data");


            // Certification results are written only for end devices and an empty or "CERT" part.
            // Every write goes through save_cert_test_result with the object's TestResult, item
            // names, item times and item count, and only when the matching license flag in
            // rwc.Lora_lic_val is set.
            if (GetText(LB_CFG_DUT_TYPE).Contains("END"))
            {
                if (_SAVE_PART == "" || _SAVE_PART == "CERT")
                {
                    try
                    {
                        if (myCertRg != null)
                        {
                            // For 1.0.2 or 1.0.3 labels, the region comes from myCertRg.IdNum and
                            // the region string passed on is its RegionStr. Each check pairs one
                            // IdNum constant with its own license flag.
                            if (GetText(LB_CFG_LORA_VER).Contains("1.0.2") || GetText(LB_CFG_LORA_VER).Contains("1.0.3"))
                            {
                                var lora_item_name = myCertRg.item_name_full_str;

                                if (
                                        (myCertRg.IdNum == CERTI_ENUM_EU) &&
                                        (rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX])
                                    )
                                {
                                    // The EU check uses the EU8 license flag.
                                    save_cert_test_result(ini, myCertRg.RegionStr, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }
                                if (
                                    (myCertRg.IdNum == CERTI_ENUM_US) &&
                                    (rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX])
                                    )
                                {
                                    save_cert_test_result(ini, myCertRg.RegionStr, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }
                                if (
                                    (myCertRg.IdNum == CERTI_ENUM_AS) &&
                                    (rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX])
                                    )
                                {
                                    save_cert_test_result(ini, myCertRg.RegionStr, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }
                                if (
                                    (myCertRg.IdNum == CERTI_ENUM_KR) &&
                                    (rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX])
                                    )
                                {
                                    save_cert_test_result(ini, myCertRg.RegionStr, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }
                                if (
                                    (myCertRg.IdNum == CERTI_ENUM_IN) &&
                                    (rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX])
                                    )
                                {
                                    save_cert_test_result(ini, myCertRg.RegionStr, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }
                                if (
                                    (myCertRg.IdNum == CERTI_ENUM_SK) &&
                                    (rwc.Lora_lic_val[rwc.LIC_CERTI_SK_IDX])
                                    )
                                {
                                    save_cert_test_result(ini, myCertRg.RegionStr, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }
                            }
                            else if (myCertRg.IdNum == CERTI_ENUM_ALL ||
                                     myCertRg.IdNum == CERTI_ENUM_CLS_B ||
                                     myCertRg.IdNum == CERTI_ENUM_CLS_C)
                            {
                                // For other labels, only the all-region and class B/C objects are
                                // saved. The region is found by substring in the region label, and
                                // the label text itself is passed as the region string.
                                var lora_item_name = myCertRg.item_name_full_str;
                                if (GetText(LB_CFG_REGION).Contains("EU_8") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX])
                                {
                                    // Each token is tested on its own, so a label containing more
                                    // than one token calls save_cert_test_result once per match
                                    // with the same arguments. KR also needs WAN in the operator
                                    // label.
                                    save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }

                                if (GetText(LB_CFG_REGION).Contains("EU_4") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])
                                {
                                    save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }

                                if (GetText(LB_CFG_REGION).Contains("RU") && rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX])
                                {
                                    save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }

                                if (GetText(LB_CFG_REGION).Contains("AU") && rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX])
                                {
                                    save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }
                                if (GetText(LB_CFG_REGION).Contains("US") && rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX])
                                {
                                    save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }

                                if (GetText(LB_CFG_REGION).Contains("AS") && rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX])
                                {
                                    save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }

                                if (GetText(LB_CFG_REGION).Contains("IN") && rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX])
                                {
                                    save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }

                                if (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("WAN") && rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX])
                                {
                                    save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRg.TestResult, lora_item_name, myCertRg.ItemTestedTime, myCertRg.num_cert_items);
                                }
                            }
                        }
                        // The four 1.0.4 groups repeat the same region and license checks with
                        // their own object. Each needs a non-null object and a label containing
                        // 1.0.4, and each passes the region label text and its item_name_full_str.
                        if ((myCertRgReTX != null) && (GetText(LB_CFG_LORA_VER).Contains("1.0.4")))
                        {
                            var lora_item_name = myCertRgReTX.item_name_full_str;
                            if (GetText(LB_CFG_REGION).Contains("EU_8") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgReTX.TestResult, lora_item_name, myCertRgReTX.ItemTestedTime, myCertRgReTX.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("EU_4") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgReTX.TestResult, lora_item_name, myCertRgReTX.ItemTestedTime, myCertRgReTX.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("RU") && rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgReTX.TestResult, lora_item_name, myCertRgReTX.ItemTestedTime, myCertRgReTX.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("AU") && rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgReTX.TestResult, lora_item_name, myCertRgReTX.ItemTestedTime, myCertRgReTX.num_cert_items);
                            }
                            if (GetText(LB_CFG_REGION).Contains("US") && rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgReTX.TestResult, lora_item_name, myCertRgReTX.ItemTestedTime, myCertRgReTX.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("AS") && rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgReTX.TestResult, lora_item_name, myCertRgReTX.ItemTestedTime, myCertRgReTX.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("IN") && rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgReTX.TestResult, lora_item_name, myCertRgReTX.ItemTestedTime, myCertRgReTX.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("WAN") && rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgReTX.TestResult, lora_item_name, myCertRgReTX.ItemTestedTime, myCertRgReTX.num_cert_items);
                            }
                        }
                        // Same checks as above, for the myCertRgSimil results.
                        if ((myCertRgSimil != null) && (GetText(LB_CFG_LORA_VER).Contains("1.0.4")))
                        {
                            var lora_item_name = myCertRgSimil.item_name_full_str;
                            if (GetText(LB_CFG_REGION).Contains("EU_8") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgSimil.TestResult, lora_item_name, myCertRgSimil.ItemTestedTime, myCertRgSimil.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("EU_4") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgSimil.TestResult, lora_item_name, myCertRgSimil.ItemTestedTime, myCertRgSimil.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("RU") && rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgSimil.TestResult, lora_item_name, myCertRgSimil.ItemTestedTime, myCertRgSimil.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("AU") && rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgSimil.TestResult, lora_item_name, myCertRgSimil.ItemTestedTime, myCertRgSimil.num_cert_items);
                            }
                            if (GetText(LB_CFG_REGION).Contains("US") && rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgSimil.TestResult, lora_item_name, myCertRgSimil.ItemTestedTime, myCertRgSimil.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("AS") && rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgSimil.TestResult, lora_item_name, myCertRgSimil.ItemTestedTime, myCertRgSimil.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("IN") && rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgSimil.TestResult, lora_item_name, myCertRgSimil.ItemTestedTime, myCertRgSimil.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("WAN") && rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgSimil.TestResult, lora_item_name, myCertRgSimil.ItemTestedTime, myCertRgSimil.num_cert_items);
                            }
                        }
                        // Same checks as above, for the myCertRgApack results.
                        if ((myCertRgApack != null) && (GetText(LB_CFG_LORA_VER).Contains("1.0.4")))
                        {
                            var lora_item_name = myCertRgApack.item_name_full_str;
                            if (GetText(LB_CFG_REGION).Contains("EU_8") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgApack.TestResult, lora_item_name, myCertRgApack.ItemTestedTime, myCertRgApack.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("EU_4") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgApack.TestResult, lora_item_name, myCertRgApack.ItemTestedTime, myCertRgApack.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("RU") && rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgApack.TestResult, lora_item_name, myCertRgApack.ItemTestedTime, myCertRgApack.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("AU") && rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgApack.TestResult, lora_item_name, myCertRgApack.ItemTestedTime, myCertRgApack.num_cert_items);
                            }
                            if (GetText(LB_CFG_REGION).Contains("US") && rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgApack.TestResult, lora_item_name, myCertRgApack.ItemTestedTime, myCertRgApack.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("AS") && rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgApack.TestResult, lora_item_name, myCertRgApack.ItemTestedTime, myCertRgApack.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("IN") && rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgApack.TestResult, lora_item_name, myCertRgApack.ItemTestedTime, myCertRgApack.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("WAN") && rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgApack.TestResult, lora_item_name, myCertRgApack.ItemTestedTime, myCertRgApack.num_cert_items);
                            }
                        }
                        // Same checks as above, for the myCertRgEdur results.
                        if ((myCertRgEdur != null) && (GetText(LB_CFG_LORA_VER).Contains("1.0.4")))
                        {
                            var lora_item_name = myCertRgEdur.item_name_full_str;
                            if (GetText(LB_CFG_REGION).Contains("EU_8") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU8_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgEdur.TestResult, lora_item_name, myCertRgEdur.ItemTestedTime, myCertRgEdur.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("EU_4") && rwc.Lora_lic_val[rwc.LIC_CERTI_EU4_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgEdur.TestResult, lora_item_name, myCertRgEdur.ItemTestedTime, myCertRgEdur.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("RU") && rwc.Lora_lic_val[rwc.LIC_CERTI_RU_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgEdur.TestResult, lora_item_name, myCertRgEdur.ItemTestedTime, myCertRgEdur.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("AU") && rwc.Lora_lic_val[rwc.LIC_CERTI_AU_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgEdur.TestResult, lora_item_name, myCertRgEdur.ItemTestedTime, myCertRgEdur.num_cert_items);
                            }
                            if (GetText(LB_CFG_REGION).Contains("US") && rwc.Lora_lic_val[rwc.LIC_CERTI_US_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgEdur.TestResult, lora_item_name, myCertRgEdur.ItemTestedTime, myCertRgEdur.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("AS") && rwc.Lora_lic_val[rwc.LIC_CERTI_AS_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgEdur.TestResult, lora_item_name, myCertRgEdur.ItemTestedTime, myCertRgEdur.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("IN") && rwc.Lora_lic_val[rwc.LIC_CERTI_IN_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgEdur.TestResult, lora_item_name, myCertRgEdur.ItemTestedTime, myCertRgEdur.num_cert_items);
                            }

                            if (GetText(LB_CFG_REGION).Contains("KR") && GetText(LB_CFG_LORA_OP).Contains("WAN") && rwc.Lora_lic_val[rwc.LIC_CERTI_KR_IDX])
                            {
                                save_cert_test_result(ini, LB_CFG_REGION.Text, myCertRgEdur.TestResult, lora_item_name, myCertRgEdur.ItemTestedTime, myCertRgEdur.num_cert_items);
                            }
                        }
                    }
                    catch
                    {
                        // A failure in any certification write ends the whole block, so groups
                        // after the failing one are not saved.
                        myDebug_msg("save_ini_dut() fail to save_ini 3-1");
                    }
                }
            }
            // Gateway limits from _maskManager.CurrentConfig are saved for an empty or "PERF"
            // part; this call has no try around it.
            if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY"))
            {
                if (_SAVE_PART == "" || _SAVE_PART == "PERF")
                {
                    save_nrt_lim(ini, _maskManager.CurrentConfig);
                }
            }

            if (LB_CFG_DUT_TYPE.Text.Contains("END"))
            {
                if (_SAVE_PART == "" || _SAVE_PART == "CERT")
                {
                    // FUOTA results use the fixed region string "FUOTA" and test_item_short_str in
                    // place of item_name_full_str. They are skipped when myCertFt is null.
                    if (myCertFt != null)
                        save_cert_test_result(ini, "FUOTA", myCertFt.TestResult, myCertFt.test_item_short_str, myCertFt.ItemTestedTime, myCertFt.num_cert_items);
                }
            }
            #endregion

            myDebug_msg("save_ini_dut() save_ini_perf_parm()");

            // Performance parameters are saved only for an empty or "PERF" part.
            if (_SAVE_PART == "" || _SAVE_PART == "PERF")
            {
                save_ini_perf_parm();
            }

            try
            {
                myDebug_msg("save_ini_dut() save_ini_prot_params()");
                // These three groups run for every _SAVE_PART, in this order, inside one try. A
                // failure in an earlier group skips the groups after it.
                save_ini_prot_params();

                myDebug_msg("save_ini_dut() save_ini_nst()");
                save_ini_nst();

                myDebug_msg("save_ini_dut() save_fuota_params_ini()");
                save_fuota_params_ini();
            }
            catch
            {
                myDebug_msg("save_ini_dut() fail to save_ini 4-1");
            }

            // Cleanup mirrors the setup: the wait window is removed first and the flag is cleared
            // last.
            remov_wait_win();
            rwc.gSaving_file_flag = 0;

        }
    }
}
