/*
 * perfCtrl: the data store of the performance, gateway (NRT) and LBT tests, held by Form1 as
 * perf. It has no methods: Form1 reads and writes its fields directly.
 *
 * It holds the index layout of the 46 performance test items (RX1 DR0-9 at 0-9, RX2 DR0-9 at
 * 10-19, power steps 00-15 at 20-35, clock DR0-9 at 36-45), the selector numbers of the test
 * views and report parts, the region channel plans and data-rate name tables, the default
 * (BACKUP) limit tables and their TESTING (being edited) and TESTED (last run) copies, the
 * controls Form1 groups into arrays, and the result tables of every test, up to the gateway
 * tests' [frequency, SF, step, field] tables.
 *
 * Values come from the program's own code where it fixes them (init_perf_idx_ato_option, the
 * loop bounds and comments of its callers), else from the earlier version's reset values, and
 * the channel plans and data-rate tables from the LoRaWAN regional parameters. A table that no
 * source gives values for starts at zero; the DUT file and the user fill it.
 *
 * Region tables are indexed by CB_LORA_REGION.SelectedIndex in the order of the REGION_*
 * numbers below.
 *
 * The global alias below names the class perf as well, so that perf.X in Form1 reaches the
 * nested enums the same way as the fields (a field whose type has its own name).
 */
global using perf = PritaVel.perfCtrl;

using System.Windows.Forms;

namespace PritaVel
{
    /// <summary>
    /// All members are public instance fields with initializers, so each new perfCtrl gets its own
    /// copy of every array and starts from the values below; two instances never share a table.
    /// Because none of the numbers are const, they cannot serve as switch case labels or array
    /// sizes in attributes, and code can overwrite any of them at run time.
    /// </summary>
    public class perfCtrl
    {
        // ----------------------------------------------------------------------------------------
        // Test item layout. init_perf_idx_ato_option sets these same numbers again when a DUT file
        // is opened; Form1 builds PerfTestItemCK/LB with NUM_LORA_PERF_TEST entries at startup.
        // ----------------------------------------------------------------------------------------
        public int IDX_STT_OF_RX1 = 0;
        /// <summary>
        /// RX1 runs from 0 up to, but not including, 10. The end index of one group equals the
        /// start of the next: 10 - 0 = 10 RX1 items, the same as NUM_PER_ED_RX1_ITEM.
        /// </summary>
        public int IDX_END_OF_RX1 = 10;
        /// <summary>
        /// RX2 starts where RX1 ends, so the ten RX2 items sit at 10 to 19.
        /// </summary>
        public int IDX_STT_OF_RX2 = 10;
        /// <summary>
        /// End bound of RX2, exclusive: 20 - 10 = 10 items, matching NUM_PER_ED_RX2_ITEM.
        /// </summary>
        public int IDX_END_OF_RX2 = 20;
        /// <summary>
        /// Power steps start right after the last RX2 item.
        /// </summary>
        public int IDX_STT_OF_POW = 20;
        /// <summary>
        /// 36 - 20 = 16 power items, the same count as NUM_POW_ED_TEST_ITEM and the 16-slot power
        /// arrays further down.
        /// </summary>
        public int IDX_END_OF_POW = 36;
        /// <summary>
        /// The clock items follow the power items, so clock DR n sits at 36 + n.
        /// </summary>
        public int IDX_STT_OF_CLK = 36;
        /// <summary>
        /// 46 - 36 = 10 clock items. 46 is also NUM_LORA_PERF_TEST, so the clock group closes the
        /// item list.
        /// </summary>
        public int IDX_END_OF_CLK = 46;
        /// <summary>
        /// 10 + 10 + 16 + 10 = 46. PERF_TEST_PF_A, gPerfPerItemidx, PERF_TEST_ITEM_A,
        /// PERF_TEST_ITEM_TITLE_BACK and its SIMPLE twin all have 46 slots, but those sizes are
        /// literals, so changing this field alone does not resize them.
        /// </summary>
        public int NUM_LORA_PERF_TEST = 46;
        /// <summary>
        /// Number of RX1 PER items, equal to IDX_END_OF_RX1 - IDX_STT_OF_RX1.
        /// </summary>
        public int NUM_PER_ED_RX1_ITEM = 10;
        /// <summary>
        /// Number of RX2 PER items, equal to IDX_END_OF_RX2 - IDX_STT_OF_RX2.
        /// </summary>
        public int NUM_PER_ED_RX2_ITEM = 10;
        /// <summary>
        /// Number of power steps; the power limit, result and time arrays each have 16 entries to
        /// match.
        /// </summary>
        public int NUM_POW_ED_TEST_ITEM = 16;
        /// <summary>
        /// Number of clock items, one per data rate DR0 to DR9.
        /// </summary>
        public int NUM_CLK_ED_TEST_ITEM = 10;
        /// <summary>
        /// Ten data rates, DR0 to DR9. This is the first dimension of every per-data-rate table
        /// below, such as the [10, 101] PER rows and the [10, 81, 2] clock tables.
        /// </summary>
        public int NUM_DRs = 10;
        // Data rates per end-device PER table; the RX1, RX2, ping and RXC tables hold this many.
        public int NUM_ED_PER_TEST_ITEM = 10;
        /// <summary>
        /// Equals IDX_END_OF_CLK - IDX_STT_OF_CLK, and also the first dimension of
        /// LORA_PERF_ED_CLK_MEASURED_PER_VAL.
        /// </summary>
        public int NUM_PERF_ED_CLK_TEST = 10;
        // Gateway PER items sit in the RX1 rows 0-7; slot 8 of the gateway result table is the
        // gateway power item (9 slots in all).
        public int NUM_GW_PER_TEST_ITEM = 8;
        /// <summary>
        /// Exclusive end of the gateway PER items, so DR0 to DR7 sit at 0 to 7. It equals
        /// NUM_GW_PER_TEST_ITEM.
        /// </summary>
        public int IDX_END_OF_GWPER = 8;
        /// <summary>
        /// The gateway power item comes right after the eight PER items: PERF_TEST_GW_ITEM[8] is
        /// "PERF_GW_TXPOW", and PERF_GW_TEST_RESULT has 9 slots so that index 8 exists.
        /// </summary>
        public int IDX_OF_GW_POW = 8;
        /// <summary>
        /// Same value as IDX_OF_GW_POW. The two names reach the same slot, so both must change
        /// together.
        /// </summary>
        public int PERF_POW_GW_IDX = 8;
        /// <summary>
        /// For RX1 the item index equals the data rate: DRn is at n, and PERF_TEST_ITEM_A[n] is
        /// "PERF_RX1_DRn".
        /// </summary>
        public int PERF_SENS_RX1_DR0_IDX = 0;
        public int PERF_SENS_RX1_DR1_IDX = 1;
        public int PERF_SENS_RX1_DR2_IDX = 2;
        public int PERF_SENS_RX1_DR3_IDX = 3;
        public int PERF_SENS_RX1_DR4_IDX = 4;
        public int PERF_SENS_RX1_DR5_IDX = 5;
        public int PERF_SENS_RX1_DR6_IDX = 6;
        public int PERF_SENS_RX1_DR7_IDX = 7;
        public int PERF_SENS_RX1_DR8_IDX = 8;
        /// <summary>
        /// DR9 is the last RX1 item, at IDX_END_OF_RX1 - 1.
        /// </summary>
        public int PERF_SENS_RX1_DR9_IDX = 9;
        /// <summary>
        /// For RX2 the index is 10 + n. For example, DR3 is at 13, and PERF_TEST_ITEM_A[13] is
        /// "PERF_RX2_DR3".
        /// </summary>
        public int PERF_SENS_RX2_DR0_IDX = 10;
        public int PERF_SENS_RX2_DR1_IDX = 11;
        public int PERF_SENS_RX2_DR2_IDX = 12;
        public int PERF_SENS_RX2_DR3_IDX = 13;
        public int PERF_SENS_RX2_DR4_IDX = 14;
        public int PERF_SENS_RX2_DR5_IDX = 15;
        public int PERF_SENS_RX2_DR6_IDX = 16;
        public int PERF_SENS_RX2_DR7_IDX = 17;
        public int PERF_SENS_RX2_DR8_IDX = 18;
        /// <summary>
        /// The last RX2 item, at IDX_END_OF_RX2 - 1 = 19.
        /// </summary>
        public int PERF_SENS_RX2_DR9_IDX = 19;
        /// <summary>
        /// Power step k is at 20 + k, which is IDX_STT_OF_POW + k. To go from this item index to a
        /// row of the 16-entry power arrays, subtract 20.
        /// </summary>
        public int PERF_TX_POW_IDX_0 = 20;
        public int PERF_TX_POW_IDX_1 = 21;
        public int PERF_TX_POW_IDX_2 = 22;
        public int PERF_TX_POW_IDX_3 = 23;
        public int PERF_TX_POW_IDX_4 = 24;
        public int PERF_TX_POW_IDX_5 = 25;
        public int PERF_TX_POW_IDX_6 = 26;
        public int PERF_TX_POW_IDX_7 = 27;
        public int PERF_TX_POW_IDX_8 = 28;
        public int PERF_TX_POW_IDX_9 = 29;
        /// <summary>
        /// Step 10 is at 30, and PERF_TEST_ITEM_A[30] is "PERF_TXPOW_10".
        /// </summary>
        public int PERF_TX_POW_IDX_10 = 30;
        public int PERF_TX_POW_IDX_11 = 31;
        public int PERF_TX_POW_IDX_12 = 32;
        public int PERF_TX_POW_IDX_13 = 33;
        public int PERF_TX_POW_IDX_14 = 34;
        /// <summary>
        /// Step 15 is the last power item, at IDX_END_OF_POW - 1 = 35.
        /// </summary>
        public int PERF_TX_POW_IDX_15 = 35;
        /// <summary>
        /// Clock DR k is at 36 + k. Subtracting IDX_STT_OF_CLK gives the data-rate row of the
        /// 10-entry clock arrays.
        /// </summary>
        public int PERF_ED_CLK_IDX_00 = 36;
        public int PERF_ED_CLK_IDX_01 = 37;
        public int PERF_ED_CLK_IDX_02 = 38;
        public int PERF_ED_CLK_IDX_03 = 39;
        public int PERF_ED_CLK_IDX_04 = 40;
        public int PERF_ED_CLK_IDX_05 = 41;
        public int PERF_ED_CLK_IDX_06 = 42;
        public int PERF_ED_CLK_IDX_07 = 43;
        public int PERF_ED_CLK_IDX_08 = 44;
        /// <summary>
        /// The last of all 46 items, at NUM_LORA_PERF_TEST - 1 = 45.
        /// </summary>
        public int PERF_ED_CLK_IDX_09 = 45;
        // Power points of one PER sweep; the measured PER rows hold one slot more.
        public int NUM_POW_ARR_VAL = 100;
        // Power channel columns: up to 96 channels (US/AU/CN options) plus the RX2 column.
        public int NUM_PERF_POW_CH_MAX = 97;
        // Fixed clock offsets of the end-device clock test, in ppm steps (perf_ed_clk_test_nums).
        public int NUM_ED_CLK_OFS_PPM_FIXED = 81;
        /// <summary>
        /// 81 is the second dimension of both [10, 81, 2] clock PER tables, so an offset index runs
        /// from 0 to 80.
        /// </summary>
        public int perf_ed_clk_test_nums = 81;

        // ----------------------------------------------------------------------------------------
        // View and report selectors: distinct numbers compared with ==.
        // ----------------------------------------------------------------------------------------
        public int TEST_PERF_PER_RX1 = 0;
        /// <summary>
        /// Each view has its own number from 0 to 5, so these can be compared one against another.
        /// </summary>
        public int TEST_PERF_PER_RX2 = 1;
        public int TEST_PERF_POWER = 2;
        public int TEST_PERF_ED_CLK = 3;
        /// <summary>
        /// The PER table view is the fifth selector, between the clock view and the all-items view.
        /// </summary>
        public int TEST_PERF_PER_TABLE = 4;
        /// <summary>
        /// The highest selector value. Code that asks for a single view uses 0 to 4.
        /// </summary>
        public int TEST_PERF_ALL = 5;
        // Report line kinds of create_perf_per_sub_line.
        public int CLB_PER = 0;
        /// <summary>
        /// Second of the five line kinds.
        /// </summary>
        public int CLC_PER = 1;
        /// <summary>
        /// RX1 lines take 2 and RX2 lines take 3.
        /// </summary>
        public int RX1_PER = 2;
        public int RX2_PER = 3;
        /// <summary>
        /// Gateway lines take the last number, 4.
        /// </summary>
        public int GW_PER = 4;
        // Summary parts of get_perf_summary_result_str_for_html.
        public int PERRX1_DATA = 0;
        public int PERRX2_DATA = 1;
        public int POW_DATA = 2;
        /// <summary>
        /// The frequency-error part sits between power and clock.
        /// </summary>
        public int FRQ_DATA = 3;
        /// <summary>
        /// The clock part takes the highest number, 4.
        /// </summary>
        public int CLK_DATA = 4;
        // Modes of set_target_mask_ck_enables_n_value_set.
        public int _SET_ = 0;
        /// <summary>
        /// The only other mode value, 1.
        /// </summary>
        public int _SAVE_ = 1;
        // Gateway NRT tests in run order; gCurGwTestSel 0 is the TX power table.
        public int PERF_GW_NST_TXPOW_TEST_IDX = 0;
        public int PERF_GW_NST_RSSI_TEST_IDX = 1;
        public int PERF_GW_NST_SENS_TEST_IDX = 2;
        public int PERF_GW_NST_FREQ_TOL_TEST_IDX = 3;
        public int PERF_GW_NST_CW_INF_TEST_IDX = 4;
        /// <summary>
        /// ADJ is index 5, equal to NUM_GW_TEST_ITEMS. The five-entry GW_TEST_RESULT_NAME_STR has
        /// no element at 5, and indexing it there throws IndexOutOfRangeException.
        /// </summary>
        public int PERF_GW_NST_ADJ_TEST_IDX = 5;
        /// <summary>
        /// Five tests, indexes 0 to 4. This matches the five slots of PERF_ITEM_TEST_NON_REG and
        /// PERF_ITEM_TESTED_NON_REG.
        /// </summary>
        public int NUM_GW_TEST_ITEMS = 5;
        // Report sections of get_perf_nrt_html_from_each_ini, 0-4 in GW_TEST_RESULT_NAME_STR order.
        public int NRT_POWER_TABLE = 0;
        public int NRT_RSSI = 1;
        public int NRT_SENS = 2;
        public int NRT_FOFS = 3;
        public int NRT_CW = 4;
        /// <summary>
        /// NRT_ALL is 5, one past the last single section, so it selects every section instead of
        /// one.
        /// </summary>
        public int NRT_ALL = 5;
        /// <summary>
        /// The two LBT tests are 0 and 1, matching the two-slot PERF_ITEM_TEST_LBT and
        /// PERF_ITEM_TESTED_LBT arrays. gCurLbtTestSel starts at -1, which matches neither.
        /// </summary>
        public int UTIL_LBT_CHANN_MODE_TEST_IDX = 0;
        /// <summary>
        /// The burst test is index 1. Its report suffix is LBT_BURST_RESULT_NAME_STR.
        /// </summary>
        public int UTIL_LBT_BURST_MODE_TEST_IDX = 1;
        // Data-rate list kinds of setup_region_gw_dr.
        public int GW_DR_TYPE_UL = 0;
        public int GW_DR_TYPE_RX2_PING = 1;
        // TX power scenario numbers sent to the tester, in the order listup_perf_pow_scenario lists
        // NORMAL_UL, CERTI_DL_CNT and CERTI_CW.
        public int NUM_PERF_TX_POW_SCENARIO_NORMAL_METHOD = 0;
        /// <summary>
        /// Each scenario number from 0 to 2 pairs with the string at the same position: 0
        /// NORMAL_UL, 1 CERTI_DL_CNT, 2 CERTI_CW.
        /// </summary>
        public int NUM_PERF_TX_POW_SCENARIO_CERTI_METHOD = 1;
        public int NUM_PERF_TX_POW_SCENARIO_CW = 2;
        /// <summary>
        /// The strings are tags for the scenarios, in the same order as the numbers.
        /// </summary>
        public string PERF_POW_TEST_NORMAL_UL = "NORMAL_UL";
        public string PERF_POW_TEST_CERTI_DL_CNT = "CERTI_DL_CNT";
        public string PERF_POW_TEST_CERTI_CW = "CERTI_CW";
        /// <summary>
        /// Callers of show_current_work.
        /// </summary>
        public enum PE_WIN_IDX
        {
            /// <summary>
            /// The link tab is 0 and the utility tab is 1. An enum member keeps its type, so
            /// comparing it with an int needs a cast.
            /// </summary>
            TAB_LINK_IDX = 0,
            /// <summary>
            /// The utility tab.
            /// </summary>
            TAB_UTIL_IDX = 1
        }

        // ----------------------------------------------------------------------------------------
        // Regions, in CB_LORA_REGION order.
        // ----------------------------------------------------------------------------------------
        public int REGION_EU_868 = 0;
        /// <summary>
        /// The regions run from 0 to 8. For example, KR_920 = 5 gives RX2_DEFAULT_FREQ[5] = 921.9,
        /// DEFAULT_CH_MASK_VAL[5] = 3 and region_freq_cw[5] = 922.1.
        /// </summary>
        public int REGION_EU_433 = 1;
        public int REGION_US_915 = 2;
        public int REGION_AU_915 = 3;
        public int REGION_CN_470 = 4;
        public int REGION_KR_920 = 5;
        public int REGION_AS_926 = 6;
        public int REGION_IN_865 = 7;
        public int REGION_RU_864 = 8;
        /// <summary>
        /// Nine regions. Every per-region array here (the RX2 tables, the mask, offset and CW
        /// tables) has exactly 9 entries, so an index of 9 or more throws.
        /// </summary>
        public int NUM_LORA_REGION = 9;
        // Per region: RX2 default frequency (MHz) and data rate (index in the region's downlink
        // data-rate list; US and AU lists start at DR8).
        public double[] RX2_DEFAULT_FREQ = new double[]
        {
            869.525, 434.665, 923.3, 923.3, 505.3, 921.9, 923.2, 866.55, 869.1
        };
        /// <summary>
        /// Same nine values as RX2_DEFAULT_FREQ, but in its own array: writing to one does not
        /// change the other.
        /// </summary>
        public double[] LORA_PERF_RX2_FREQ_BACKUP = new double[]
        {
            869.525, 434.665, 923.3, 923.3, 505.3, 921.9, 923.2, 866.55, 869.1
        };
        /// <summary>
        /// Nine zeros until the region setup or a DUT file fills them in.
        /// </summary>
        public double[] LORA_PERF_RX2_TESTING_FREQ = new double[9];
        /// <summary>
        /// The RX2 frequencies of the last saved run, zero until one exists.
        /// </summary>
        public double[] LORA_PERF_RX2_TESTED_FREQ = new double[9];
        /// <summary>
        /// AS (6) and IN (7) default to list index 2 and the others to 0. For US, index 0 is
        /// "DR8_SF12BW500" in PERF_TEST_US_EDT_DL_DR_STR; for AS it is "DR2_SF10BW125".
        /// </summary>
        public int[] LORA_PERF_RX2_DR_BK = new int[] { 0, 0, 0, 0, 0, 0, 2, 2, 0 };
        /// <summary>
        /// Starts with the same nine values as LORA_PERF_RX2_DR_BK, in a separate array.
        /// </summary>
        public int[] LORA_CFG_RX2_TESTED_DR = new int[] { 0, 0, 0, 0, 0, 0, 2, 2, 0 };
        /// <summary>
        /// RX2 data-rate index being edited, zero per region until set.
        /// </summary>
        public int[] LORA_PERF_RX2_TESTING_DR = new int[9];
        public int[] LORA_PERF_RX2_TESTED_DR = new int[9];
        // Default channel mask, power offset of the limits (US and AU are shifted by 8 dB) and CW
        // frequency (the first default channel) per region.
        public int[] DEFAULT_CH_MASK_VAL = new int[] { 7, 7, 255, 255, 255, 3, 7, 7, 3 };
        /// <summary>
        /// Only US (2) and AU (3) get 8. Every other region's limits are used without an offset.
        /// </summary>
        public double[] region_pwer_offset = new double[] { 0, 0, 8, 8, 0, 0, 0, 0, 0 };
        /// <summary>
        /// Each entry is the region's first channel elsewhere in this class: 868.1 =
        /// EU_DEFAULT_8_FREQ[0], 902.3 = gGwtNrtFreqUlDefault_US[0, 0], 915.2 = AU_DEFAULT_FREQ[0]
        /// and 923.2 = AS_DEFAULT_8_FREQ_923[0, 0].
        /// </summary>
        public double[] region_freq_cw = new double[]
        {
            868.1, 433.175, 902.3, 915.2, 470.3, 922.1, 923.2, 865.0625, 868.9
        };
        // Number of TX power steps (TXPower indexes) per region.
        public int NUM_POW_TEST_EU_868 = 8;
        public int NUM_POW_TEST_EU_433 = 6;
        /// <summary>
        /// US915 has 15 steps, one fewer than the 16 power items.
        /// </summary>
        public int NUM_POW_TEST_US_915 = 15;
        public int NUM_POW_TEST_AU_915 = 15;
        public int NUM_POW_TEST_CN_470 = 8;
        public int NUM_POW_TEST_KR_920 = 8;
        public int NUM_POW_TEST_AS_926 = 8;
        /// <summary>
        /// IN865 has 11 steps, so items TXPOWER 00 to 10.
        /// </summary>
        public int NUM_POW_TEST_IN_865 = 11;
        public int NUM_POW_TEST_RU_864 = 8;

        // ----------------------------------------------------------------------------------------
        // Channel plans (MHz). The first EDITABLE_CH_* channels of a region are its LoRaWAN default
        // channels; from that index on the channel list is computed from the editable frequency
        // (NUM_CH_VERI_FREQ), which starts at the table entry of that index (gCH_VERI_FREQ_*). The
        // tables continue each region's 200 kHz raster, as the gateway channel lists do.
        // ----------------------------------------------------------------------------------------
        public int EDITABLE_CH_EU8 = 3;
        public int EDITABLE_CH_EU4 = 3;
        /// <summary>
        /// KR also begins its editable part at index 3, which is 922.7 in KR_DEFAULT_8_FREQ.
        /// </summary>
        public int EDITABLE_CH_KR = 3;
        /// <summary>
        /// For SKT, index 3 is 922.7, the starting value of gCH_VERI_FREQ_SKT.
        /// </summary>
        public int EDITABLE_CH_SK = 3;
        public int EDITABLE_CH_AIOT = 3;
        /// <summary>
        /// AS and RU keep only two fixed channels. For AS923-1 these are 923.2 and 923.4, and the
        /// editable part starts at 923.6.
        /// </summary>
        public int EDITABLE_CH_AS = 2;
        public int EDITABLE_CH_IN = 3;
        /// <summary>
        /// RU fixes 868.9 and 869.1, and index 2 is 869.3.
        /// </summary>
        public int EDITABLE_CH_RU = 2;
        // Channel list length: 8 with the 8-channel option (the default), 16 without.
        public int gCH_MAX = 8;
        /// <summary>
        /// Eight channels. Entries 3 to 7 (867.1 to 867.9) are 0.2 MHz apart.
        /// </summary>
        public double[] EU_DEFAULT_8_FREQ = new double[]
        {
            868.1, 868.3, 868.5, 867.1, 867.3, 867.5, 867.7, 867.9
        };
        /// <summary>
        /// The first eight entries repeat EU_DEFAULT_8_FREQ. Entries 8 to 15 start again at 868.1
        /// and go up in 0.2 MHz steps to 869.5, so 868.1 appears at both index 0 and index 8.
        /// </summary>
        public double[] EU_DEFAULT_FREQ = new double[]
        {
            868.1, 868.3, 868.5, 867.1, 867.3, 867.5, 867.7, 867.9, 868.1, 868.3, 868.5, 868.7,
            868.9, 869.1, 869.3, 869.5
        };
        /// <summary>
        /// 433.175 plus 0.2 MHz per index: index 7 is 433.175 + 1.4 = 434.575.
        /// </summary>
        public double[] EU433_DEFAULT_8_FREQ = new double[]
        {
            433.175, 433.375, 433.575, 433.775, 433.975, 434.175, 434.375, 434.575
        };
        /// <summary>
        /// Continues the same raster: index 15 is 433.175 + 3.0 = 436.175.
        /// </summary>
        public double[] EU433_DEFAULT_FREQ = new double[]
        {
            433.175, 433.375, 433.575, 433.775, 433.975, 434.175, 434.375, 434.575, 434.775,
            434.975, 435.175, 435.375, 435.575, 435.775, 435.975, 436.175
        };
        /// <summary>
        /// 922.1 plus 0.2 MHz per index, up to 923.5 at index 7.
        /// </summary>
        public double[] KR_DEFAULT_8_FREQ = new double[]
        {
            922.1, 922.3, 922.5, 922.7, 922.9, 923.1, 923.3, 923.5
        };
        /// <summary>
        /// Index 15 is 922.1 + 3.0 = 925.1.
        /// </summary>
        public double[] KR_DEFAULT_FREQ = new double[]
        {
            922.1, 922.3, 922.5, 922.7, 922.9, 923.1, 923.3, 923.5, 923.7, 923.9, 924.1, 924.3,
            924.5, 924.7, 924.9, 925.1
        };
        /// <summary>
        /// Same eight values as KR_DEFAULT_8_FREQ, but a separate array, so editing one leaves the
        /// other as it is.
        /// </summary>
        public double[] SKT_DEFAULT_8_FREQ = new double[]
        {
            922.1, 922.3, 922.5, 922.7, 922.9, 923.1, 923.3, 923.5
        };
        /// <summary>
        /// Also equal to the KR eight-channel values, in its own array.
        /// </summary>
        public double[] AIOT_DEFAULT_8_FREQ = new double[]
        {
            922.1, 922.3, 922.5, 922.7, 922.9, 923.1, 923.3, 923.5
        };
        /// <summary>
        /// The first three entries have irregular spacing (865.0625, 865.4025, 865.985). From index
        /// 3 the step is 0.2 MHz, starting at 866.185.
        /// </summary>
        public double[] IN_DEFAULT_8_FREQ = new double[]
        {
            865.0625, 865.4025, 865.985, 866.185, 866.385, 866.585, 866.785, 866.985
        };
        /// <summary>
        /// Starts with the eight IN entries, then continues in 0.2 MHz steps to 868.585 at index
        /// 15.
        /// </summary>
        public double[] IN_DEFAULT_16_FREQ = new double[]
        {
            865.0625, 865.4025, 865.985, 866.185, 866.385, 866.585, 866.785, 866.985, 867.185,
            867.385, 867.585, 867.785, 867.985, 868.185, 868.385, 868.585
        };
        /// <summary>
        /// 868.9 plus 0.2 MHz per index, up to 870.3 at index 7.
        /// </summary>
        public double[] RU_DEFAULT_8_FREQ = new double[]
        {
            868.9, 869.1, 869.3, 869.5, 869.7, 869.9, 870.1, 870.3
        };
        /// <summary>
        /// Index 15 is 868.9 + 3.0 = 871.9.
        /// </summary>
        public double[] RU_DEFAULT_FREQ = new double[]
        {
            868.9, 869.1, 869.3, 869.5, 869.7, 869.9, 870.1, 870.3, 870.5, 870.7, 870.9, 871.1,
            871.3, 871.5, 871.7, 871.9
        };
        // AU915 uplink: channels 0-7 of a 125 kHz group, then the 500 kHz channel 64.
        public double[] AU_DEFAULT_FREQ = new double[]
        {
            915.2, 915.4, 915.6, 915.8, 916.0, 916.2, 916.4, 916.6, 915.9
        };
        // AS923 rows are the AS923-1 to AS923-4 plans (CB_AS_CH_MODE); each is AS923-1 moved by
        // its gAsChMode_Ofs_* offset.
        public double[,] AS_DEFAULT_8_FREQ_923 = new double[,]
        {
            { 923.2, 923.4, 923.6, 923.8, 924.0, 924.2, 924.4, 924.6 },
            { 921.4, 921.6, 921.8, 922.0, 922.2, 922.4, 922.6, 922.8 },
            { 916.6, 916.8, 917.0, 917.2, 917.4, 917.6, 917.8, 918.0 },
            { 917.3, 917.5, 917.7, 917.9, 918.1, 918.3, 918.5, 918.7 }
        };
        /// <summary>
        /// Sixteen columns per row (GetLength(1) = 16). Row r is row 0 shifted by
        /// gAsChMode_Ofs_(r+1). For example, 923.2 - 1.8 = 921.4 (row 1), 923.2 - 6.6 = 916.6 (row
        /// 2) and 923.2 - 5.9 = 917.3 (row 3).
        /// </summary>
        public double[,] AS_DEFAULT_FREQ_923 = new double[,]
        {
            { 923.2, 923.4, 923.6, 923.8, 924.0, 924.2, 924.4, 924.6, 924.8, 925.0, 925.2, 925.4, 925.6, 925.8, 926.0, 926.2 },
            { 921.4, 921.6, 921.8, 922.0, 922.2, 922.4, 922.6, 922.8, 923.0, 923.2, 923.4, 923.6, 923.8, 924.0, 924.2, 924.4 },
            { 916.6, 916.8, 917.0, 917.2, 917.4, 917.6, 917.8, 918.0, 918.2, 918.4, 918.6, 918.8, 919.0, 919.2, 919.4, 919.6 },
            { 917.3, 917.5, 917.7, 917.9, 918.1, 918.3, 918.5, 918.7, 918.9, 919.1, 919.3, 919.5, 919.7, 919.9, 920.1, 920.3 }
        };
        // Frequency range of the class B ping and beacon controls per region.
        public decimal FREQ_MIN_EU_8 = 863M;
        /// <summary>
        /// These are decimal, the type of NumericUpDown.Minimum and Maximum, so they can be
        /// assigned to those without conversion. The EU868 range is 863 to 870 MHz.
        /// </summary>
        public decimal FREQ_MAX_EU_8 = 870M;
        /// <summary>
        /// The EU433 range, 433.05 to 434.79. RX2_DEFAULT_FREQ[1] = 434.665 lies inside it.
        /// </summary>
        public decimal FREQ_MIN_EU_4 = 433.05M;
        public decimal FREQ_MAX_EU_4 = 434.79M;
        /// <summary>
        /// US and AU share 923.3 to 927.5. Their RX2 default, 923.3, is exactly the lower bound.
        /// </summary>
        public decimal FREQ_MIN_US = 923.3M;
        public decimal FREQ_MAX_US = 927.5M;
        public decimal FREQ_MIN_AU = 923.3M;
        public decimal FREQ_MAX_AU = 927.5M;
        /// <summary>
        /// The KR range, 920.9 to 923.3, contains the KR RX2 default of 921.9.
        /// </summary>
        public decimal FREQ_MIN_KR = 920.9M;
        public decimal FREQ_MAX_KR = 923.3M;
        /// <summary>
        /// The CN range starts at 500.3, which is also gGwtNrtFreqDlDefault_CN[0]. The CN RX2
        /// default, 505.3, falls inside it.
        /// </summary>
        public decimal FREQ_MIN_CN_4 = 500.3M;
        public decimal FREQ_MAX_CN_4 = 509.7M;
        /// <summary>
        /// The IN range is 865 to 867 and holds the 866.55 RX2 and beacon default.
        /// </summary>
        public decimal FREQ_MIN_IN = 865M;
        public decimal FREQ_MAX_IN = 867M;
        /// <summary>
        /// The AS range, 915 to 928, is wide enough to include every row of AS_DEFAULT_8_FREQ_923,
        /// from 916.6 up to 924.6.
        /// </summary>
        public decimal FREQ_MIN_AS = 915M;
        public decimal FREQ_MAX_AS = 928M;
        /// <summary>
        /// The RU range is 864 to 870. Both RU defaults, 869.1 for beacon and 868.9 for ping, lie
        /// inside it.
        /// </summary>
        public decimal FREQ_MIN_RU = 864M;
        public decimal FREQ_MAX_RU = 870M;
        // US915 and AU915 channel groups of CB_RF_CHGRP: eight groups of eight 125 kHz channels.
        public int NUM_US_CH_GRP = 8;
        /// <summary>
        /// Index 3 gives "CH 24-31", which is 8 × 3 to 8 × 3 + 7.
        /// </summary>
        public string[] US_CH_GROUP = new string[]
        {
            "CH 00-07", "CH 08-15", "CH 16-23", "CH 24-31", "CH 32-39", "CH 40-47", "CH 48-55",
            "CH 56-63"
        };
        // CN470 channel groups: twelve groups of eight for LoRaWAN 1.0.2/1.0.3 and for ICA, eight for
        // 1.0.4; the ICA mode list is matched on INTER and SAME.
        public string[] CN_CH_V103_GROUP_LORA = new string[]
        {
            "CH 00-07", "CH 08-15", "CH 16-23", "CH 24-31", "CH 32-39", "CH 40-47", "CH 48-55",
            "CH 56-63", "CH 64-71", "CH 72-79", "CH 80-87", "CH 88-95"
        };
        /// <summary>
        /// Equals CN_CH_V103_GROUP_ICA.Length. Twelve groups of eight give 96 channels, and adding
        /// the RX2 column gives NUM_PERF_POW_CH_MAX = 97.
        /// </summary>
        public int NUM_CN_CH_GRP_ICA = 12;
        /// <summary>
        /// The same twelve labels as CN_CH_V103_GROUP_LORA, in a separate array.
        /// </summary>
        public string[] CN_CH_V103_GROUP_ICA = new string[]
        {
            "CH 00-07", "CH 08-15", "CH 16-23", "CH 24-31", "CH 32-39", "CH 40-47", "CH 48-55",
            "CH 56-63", "CH 64-71", "CH 72-79", "CH 80-87", "CH 88-95"
        };
        /// <summary>
        /// Two ICA modes: INTER at 0 and SAME at 1.
        /// </summary>
        public string[] CN_CH_V103_GROUP_MODE_ICA = new string[] { "INTER", "SAME" };
        /// <summary>
        /// Eight group labels, numbered from 1, while their indexes run from 0 to 7.
        /// </summary>
        public string[] CN_CH_V104_GROUP_LORA = new string[]
        {
            "GROUP 1", "GROUP 2", "GROUP 3", "GROUP 4", "GROUP 5", "GROUP 6", "GROUP 7", "GROUP 8"
        };

        // ----------------------------------------------------------------------------------------
        // Data-rate names (LoRaWAN regional parameters). A row title is the part before "_"; rows
        // named SF6/SF5 are enabled only with the 64-channel option. Tables handed to
        // set_perf_rx1_test_vis hold IDX_END_OF_RX1 (10) names, the unused ones empty.
        // ----------------------------------------------------------------------------------------
        // End-device downlink lists (RX1/RX2, ping, beacon).
        public string[] PERF_TEST_EU_EDT_DL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK"
        };
        /// <summary>
        /// Ten names, matching NUN_ED_DR_EU_SF56. The last two have no "DRn_" prefix.
        /// </summary>
        public string[] PERF_TEST_EU_EDT_DL_DR_STR_SF56 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "SF6BW125", "SF5BW125"
        };
        /// <summary>
        /// Six names, starting at DR8, so list index i names DR(8 + i). Index 0 is DR8_SF12BW500.
        /// </summary>
        public string[] PERF_TEST_US_EDT_DL_DR_STR = new string[]
        {
            "DR8_SF12BW500", "DR9_SF11BW500", "DR10_SF10BW500", "DR11_SF9BW500", "DR12_SF8BW500",
            "DR13_SF7BW500"
        };
        /// <summary>
        /// Ten entries, of which eight are named. NUN_ED_DR_US_SF56 = 8 counts only the named ones,
        /// and the two empty strings pad the list to 10.
        /// </summary>
        public string[] PERF_TEST_US_EDT_DL_DR_STR_SF56 = new string[]
        {
            "DR8_SF12BW500", "DR9_SF11BW500", "DR10_SF10BW500", "DR11_SF9BW500", "DR12_SF8BW500",
            "DR13_SF7BW500", "SF6BW500", "SF5BW500", "", ""
        };
        /// <summary>
        /// The same six names as the US downlink list, in a separate array.
        /// </summary>
        public string[] PERF_TEST_AU_EDT_DL_DR_STR = new string[]
        {
            "DR8_SF12BW500", "DR9_SF11BW500", "DR10_SF10BW500", "DR11_SF9BW500", "DR12_SF8BW500",
            "DR13_SF7BW500"
        };
        /// <summary>
        /// As with US: eight names plus two empty entries.
        /// </summary>
        public string[] PERF_TEST_AU_EDT_DL_DR_STR_SF56 = new string[]
        {
            "DR8_SF12BW500", "DR9_SF11BW500", "DR10_SF10BW500", "DR11_SF9BW500", "DR12_SF8BW500",
            "DR13_SF7BW500", "SF6BW500", "SF5BW500", "", ""
        };
        /// <summary>
        /// Ten entries, six named (DR0 to DR5). NUN_ED_DR_CN = 6.
        /// </summary>
        public string[] PERF_TEST_CN_EDT_DL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "", "", "", ""
        };
        /// <summary>
        /// Six names, no padding. This list has 6 elements, not 10.
        /// </summary>
        public string[] PERF_TEST_KR_EDT_DL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125"
        };
        /// <summary>
        /// Eight named entries plus two empty ones, matching NUN_ED_DR_KR_SF56 = 8.
        /// </summary>
        public string[] PERF_TEST_KR_EDT_DL_DR_STR_SF56 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "SF6BW125", "SF5BW125", "", ""
        };
        /// <summary>
        /// Eight names. The V103 and V104 lists for AS currently hold the same text.
        /// </summary>
        public string[] PERF_TEST_AS_EDT_DL_DR_STR_V103 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK"
        };
        /// <summary>
        /// The eight AS names plus SF6 and SF5, ten in all.
        /// </summary>
        public string[] PERF_TEST_AS_EDT_DL_DR_STR_V103_SF56 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "SF6BW125", "SF5BW125"
        };
        /// <summary>
        /// Same content as the V103 list, but a separate array, so each version can be edited on
        /// its own.
        /// </summary>
        public string[] PERF_TEST_AS_EDT_DL_DR_STR_V104 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK"
        };
        public string[] PERF_TEST_AS_EDT_DL_DR_STR_V104_SF56 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "SF6BW125", "SF5BW125"
        };
        /// <summary>
        /// IN has DR6_RFU at index 6 where EU and AS have DR6_SF7BW250.
        /// </summary>
        public string[] PERF_TEST_IN_EDT_DL_DR_STR_V103 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_RFU", "DR7_FSK"
        };
        /// <summary>
        /// Ten entries, with DR6_RFU kept at index 6.
        /// </summary>
        public string[] PERF_TEST_IN_EDT_DL_DR_STR_V103_SF56 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_RFU", "DR7_FSK", "SF6BW125", "SF5BW125"
        };
        /// <summary>
        /// Same content as the IN V103 list.
        /// </summary>
        public string[] PERF_TEST_IN_EDT_DL_DR_STR_V104 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_RFU", "DR7_FSK"
        };
        public string[] PERF_TEST_IN_EDT_DL_DR_STR_V104_SF56 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_RFU", "DR7_FSK", "SF6BW125", "SF5BW125"
        };
        /// <summary>
        /// Only an SF56 list exists for RU. With NUN_ED_DR_RU = 8, only the first eight names (DR0
        /// to DR7) are counted.
        /// </summary>
        public string[] PERF_TEST_RU_EDT_DL_DR_STR_SF56 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "SF6BW125", "SF5BW125"
        };
        // End-device uplink lists of US915 and AU915 (the other regions use the downlink lists).
        public string[] PERF_TEST_US_EDT_UL_DR_STR = new string[]
        {
            "DR0_SF10BW125", "DR1_SF9BW125", "DR2_SF8BW125", "DR3_SF7BW125", "DR4_SF8BW500"
        };
        /// <summary>
        /// Seven entries with no padding: the five uplink names followed by SF6 and SF5.
        /// </summary>
        public string[] PERF_TEST_US_EDT_UL_DR_STR_SF56 = new string[]
        {
            "DR0_SF10BW125", "DR1_SF9BW125", "DR2_SF8BW125", "DR3_SF7BW125", "DR4_SF8BW500",
            "SF6BW125", "SF5BW125"
        };
        /// <summary>
        /// Seven AU uplink names. DR6 is the 500 kHz rate.
        /// </summary>
        public string[] PERF_TEST_AU_EDT_UL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF8BW500"
        };
        /// <summary>
        /// Nine entries: the seven AU uplink names plus SF6 and SF5.
        /// </summary>
        public string[] PERF_TEST_AU_EDT_UL_DR_STR_SF56 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF8BW500", "SF6BW125", "SF5BW125"
        };
        // Gateway uplink lists.
        public string[] PERF_TEST_EU_GWT_UL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "", ""
        };
        /// <summary>
        /// Five names and five empty entries, matching NUN_GWT_PER_DR_US = NUN_GW_UPLINK_DR_US = 5.
        /// </summary>
        public string[] PERF_TEST_US_GWT_UL_DR_STR = new string[]
        {
            "DR0_SF10BW125", "DR1_SF9BW125", "DR2_SF8BW125", "DR3_SF7BW125", "DR4_SF8BW500", "", "",
            "", "", ""
        };
        /// <summary>
        /// Seven AU names and three empty entries. NUN_GWT_PER_DR_AU = 7.
        /// </summary>
        public string[] PERF_TEST_AU_GWT_UL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF8BW500", "", "", ""
        };
        /// <summary>
        /// Six CN names and four empty entries.
        /// </summary>
        public string[] PERF_TEST_CN_GWT_UL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "", "", "", ""
        };
        /// <summary>
        /// Six KR names and four empty entries.
        /// </summary>
        public string[] PERF_TEST_KR_GWT_UL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "", "", "", ""
        };
        /// <summary>
        /// Eight AS names, the most any gateway list has, which is the same as the eight gateway
        /// PER items (NUM_GW_PER_TEST_ITEM).
        /// </summary>
        public string[] PERF_TEST_AS_GWT_UL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "", ""
        };
        /// <summary>
        /// Same text as PERF_TEST_AS_GWT_UL_DR_STR, in a separate array.
        /// </summary>
        public string[] PERF_TEST_AS_GWT_UL_DR_STR_V103 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "", ""
        };
        /// <summary>
        /// Same text again, for the V104 selection.
        /// </summary>
        public string[] PERF_TEST_AS_GWT_UL_DR_STR_V104 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "", ""
        };
        /// <summary>
        /// Eight IN names with DR6_RFU, plus two empty entries.
        /// </summary>
        public string[] PERF_TEST_IN_GWT_UL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_RFU", "DR7_FSK", "", ""
        };
        public string[] PERF_TEST_IN_GWT_UL_DR_STR_V103 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_RFU", "DR7_FSK", "", ""
        };
        public string[] PERF_TEST_IN_GWT_UL_DR_STR_V104 = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_RFU", "DR7_FSK", "", ""
        };
        /// <summary>
        /// Eight RU names and two empty entries.
        /// </summary>
        public string[] PERF_TEST_RU_GWT_UL_DR_STR = new string[]
        {
            "DR0_SF12BW125", "DR1_SF11BW125", "DR2_SF10BW125", "DR3_SF9BW125", "DR4_SF8BW125",
            "DR5_SF7BW125", "DR6_SF7BW250", "DR7_FSK", "", ""
        };
        // Item counts of the lists above: end-device uplink/downlink (NUN_ED_DR_*), RX2 (NUN_ED_RX2_DR_*),
        // rows of the PER view (NUN_ED_DNLINK_DR_*, NUN_GWT_PER_DR_*) and gateway uplink (NUN_GW_UPLINK_DR_*).
        public int NUN_ED_DR_EU = 8;
        public int NUN_ED_DR_EU_SF56 = 10;
        public int NUN_ED_RX2_DR_EU = 8;
        public int NUN_ED_RX2_DR_EU_SF56 = 10;
        /// <summary>
        /// US counts 6 downlink rates, DR8 to DR13.
        /// </summary>
        public int NUN_ED_DR_US = 6;
        /// <summary>
        /// With SF6 and SF5 the count goes up by two, to 8. The list holds 10 elements, and the
        /// last two are empty.
        /// </summary>
        public int NUN_ED_DR_US_SF56 = 8;
        public int NUN_ED_RX2_DR_US = 6;
        public int NUN_ED_RX2_DR_US_SF56 = 8;
        public int NUN_ED_DR_AU = 6;
        public int NUN_ED_DR_AU_SF56 = 8;
        public int NUN_ED_RX2_DR_AU = 6;
        public int NUN_ED_RX2_DR_AU_SF56 = 8;
        /// <summary>
        /// KR: 6 rates, and 8 with SF6 and SF5.
        /// </summary>
        public int NUN_ED_DR_KR = 6;
        public int NUN_ED_DR_KR_SF56 = 8;
        public int NUN_ED_RX2_DR_KR = 6;
        public int NUN_ED_RX2_DR_KR_SF56 = 8;
        /// <summary>
        /// AS: 8, and 10 with SF6 and SF5.
        /// </summary>
        public int NUN_ED_DR_AS = 8;
        public int NUN_ED_DR_AS_SF56 = 10;
        public int NUN_ED_RX2_DR_AS = 8;
        public int NUN_ED_RX2_DR_AS_SF56 = 10;
        public int NUN_ED_DR_IN = 8;
        public int NUN_ED_DR_IN_SF56 = 10;
        public int NUN_ED_RX2_DR_IN = 8;
        public int NUN_ED_RX2_DR_IN_SF56 = 10;
        public int NUN_ED_DR_RU = 8;
        public int NUN_ED_DR_RU_SF56 = 10;
        public int NUN_ED_RX2_DR_RU = 8;
        public int NUN_ED_RX2_DR_RU_SF56 = 10;
        /// <summary>
        /// CN has no SF6/SF5 count, since its downlink list names only DR0 to DR5.
        /// </summary>
        public int NUN_ED_DR_CN = 6;
        public int NUN_ED_RX2_DR_CN = 6;
        /// <summary>
        /// Rows of the PER view when SF6/SF5 are enabled. EU868 and EU433 both show 10.
        /// </summary>
        public int NUN_ED_DNLINK_DR_EU_8_SF56 = 10;
        public int NUN_ED_DNLINK_DR_EU_4_SF56 = 10;
        public int NUN_ED_DNLINK_DR_US_SF56 = 8;
        public int NUN_ED_DNLINK_DR_AU_SF56 = 8;
        /// <summary>
        /// CN shows 6 rows even in this mode, the same as NUN_ED_DR_CN.
        /// </summary>
        public int NUN_ED_DNLINK_DR_CN_SF56 = 6;
        public int NUN_ED_DNLINK_DR_KR_SF56 = 8;
        public int NUN_ED_DNLINK_DR_AS_103_SF56 = 10;
        public int NUN_ED_DNLINK_DR_AS_104_SF56 = 10;
        public int NUN_ED_DNLINK_DR_IN_103_SF56 = 10;
        public int NUN_ED_DNLINK_DR_IN_104_SF56 = 10;
        public int NUN_ED_DNLINK_DR_RU_SF56 = 10;
        /// <summary>
        /// The gateway PER row counts match the named entries of the gateway uplink lists: EU 8, US
        /// 5, AU 7, CN 6, KR 6, AS, IN and RU 8.
        /// </summary>
        public int NUN_GWT_PER_DR_EU = 8;
        public int NUN_GWT_PER_DR_US = 5;
        public int NUN_GWT_PER_DR_AU = 7;
        public int NUN_GWT_PER_DR_CN = 6;
        public int NUN_GWT_PER_DR_KR = 6;
        public int NUN_GWT_PER_DR_AS = 8;
        public int NUN_GWT_PER_DR_IN = 8;
        public int NUN_GWT_PER_DR_RU = 8;
        /// <summary>
        /// These hold the same numbers as the NUN_GWT_PER_DR_* counts, with separate V103 and V104
        /// entries for AS and IN.
        /// </summary>
        public int NUN_GW_UPLINK_DR_EU = 8;
        public int NUN_GW_UPLINK_DR_US = 5;
        public int NUN_GW_UPLINK_DR_AU = 7;
        public int NUN_GW_UPLINK_DR_CN = 6;
        public int NUN_GW_UPLINK_DR_KR = 6;
        public int NUN_GW_UPLINK_DR_AS_V103 = 8;
        public int NUN_GW_UPLINK_DR_AS_V104 = 8;
        public int NUN_GW_UPLINK_DR_IN_V103 = 8;
        public int NUN_GW_UPLINK_DR_IN_V104 = 8;
        public int NUN_GW_UPLINK_DR_RU = 8;
        // Uplink data rate selected per region (gUplinkDrIdx_*), and the class B beacon data rate as
        // an index in the region's downlink list.
        public int PARM_INIT_SYS_RF_EU868_UL_DR_VALUE = 0;
        /// <summary>
        /// Beacon index 3 in the EU downlink list is "DR3_SF9BW125".
        /// </summary>
        public int PARM_INIT_SYS_RF_EU868_BCON_DR_VALUE = 3;
        /// <summary>
        /// EU868 beacon and ping both use 869.525, which is also RX2_DEFAULT_FREQ[0].
        /// </summary>
        public double PARM_INIT_SYS_RF_EU868_BC_FREQ_VALUE = 869.525;
        public double PARM_INIT_SYS_RF_EU868_PING_FREQ_VALUE = 869.525;
        public int PARM_INIT_SYS_RF_EU433_UL_DR_VALUE = 0;
        public int PARM_INIT_SYS_RF_EU433_BCON_DR_VALUE = 3;
        public double PARM_INIT_SYS_RF_EU433_BC_FREQ_VALUE = 434.665;
        public double PARM_INIT_SYS_RF_EU433_PING_FREQ_VALUE = 434.665;
        /// <summary>
        /// US915 uses uplink index 0, beacon index 0 ("DR8_SF12BW500" in the US downlink list), and
        /// beacon and ping frequencies of 0.
        /// </summary>
        public int PARM_INIT_SYS_RF_US915_UL_DR_VALUE = 0;
        public int PARM_INIT_SYS_RF_US915_BCON_DR_VALUE = 0;
        public double PARM_INIT_SYS_RF_US915_BC_FREQ_VALUE = 0;
        public double PARM_INIT_SYS_RF_US915_PING_FREQ_VALUE = 0;
        /// <summary>
        /// AU915 uses uplink index 2, the same value gUplinkDrIdx_AU starts with.
        /// </summary>
        public int PARM_INIT_SYS_RF_AU915_UL_DR_VALUE = 2;
        public int PARM_INIT_SYS_RF_AU915_BCON_DR_VALUE = 0;
        public double PARM_INIT_SYS_RF_AU915_BC_FREQ_VALUE = 0;
        public double PARM_INIT_SYS_RF_AU915_PING_FREQ_VALUE = 0;
        /// <summary>
        /// CN470 uses uplink index 4 and beacon index 2 ("DR2_SF10BW125"). Its beacon and ping
        /// frequencies are 0.
        /// </summary>
        public int PARM_INIT_SYS_RF_CN470_UL_DR_VALUE = 4;
        public int PARM_INIT_SYS_RF_CN470_BCON_DR_VALUE = 2;
        public double PARM_INIT_SYS_RF_CN470_BC_FREQ_VALUE = 0;
        public double PARM_INIT_SYS_RF_CN470_PING_FREQ_VALUE = 0;
        /// <summary>
        /// KR920 beacon and ping are 923.1, the starting value of gBconFreq_KR and gPingFreq_KR.
        /// </summary>
        public int PARM_INIT_SYS_RF_KR920_UL_DR_VALUE = 0;
        public int PARM_INIT_SYS_RF_KR920_BCON_DR_VALUE = 3;
        public double PARM_INIT_SYS_RF_KR920_BC_FREQ_VALUE = 923.1;
        public double PARM_INIT_SYS_RF_KR920_PING_FREQ_VALUE = 923.1;
        /// <summary>
        /// AS923 uses uplink index 2 and beacon index 3. Both frequencies, 923.4, equal
        /// AS_DEFAULT_8_FREQ_923[0, 1].
        /// </summary>
        public int PARM_INIT_SYS_RF_AS923_UL_DR_VALUE = 2;
        public int PARM_INIT_SYS_RF_AS923_BCON_DR_VALUE = 3;
        public double PARM_INIT_SYS_RF_AS923_BC_FREQ_VALUE = 923.4;
        public double PARM_INIT_SYS_RF_AS923_PING_FREQ_VALUE = 923.4;
        /// <summary>
        /// IN865 uses beacon index 4, "DR4_SF8BW125", with beacon and ping at 866.55.
        /// </summary>
        public int PARM_INIT_SYS_RF_IN865_UL_DR_VALUE = 2;
        public int PARM_INIT_SYS_RF_IN865_BCON_DR_VALUE = 4;
        public double PARM_INIT_SYS_RF_IN865_BC_FREQ_VALUE = 866.55;
        public double PARM_INIT_SYS_RF_IN865_PING_FREQ_VALUE = 866.55;
        /// <summary>
        /// For RU864 the beacon (869.1) and ping (868.9) frequencies differ, and gBconFreq_RU and
        /// gPingFreq_RU start with those two values.
        /// </summary>
        public int PARM_INIT_SYS_RF_RU864_UL_DR_VALUE = 2;
        public int PARM_INIT_SYS_RF_RU864_BCON_DR_VALUE = 3;
        public double PARM_INIT_SYS_RF_RU864_BC_FREQ_VALUE = 869.1;
        public double PARM_INIT_SYS_RF_RU864_PING_FREQ_VALUE = 868.9;
        /// <summary>
        /// KZ865 has uplink index 2 and 866.7 MHz but no beacon data-rate entry and no REGION_
        /// number.
        /// </summary>
        public int PARM_INIT_SYS_RF_KZ865_UL_DR_VALUE = 2;
        public double PARM_INIT_SYS_RF_KZ865_BC_FREQ_VALUE = 866.7;
        public double PARM_INIT_SYS_RF_KZ865_PING_FREQ_VALUE = 866.7;

        // ----------------------------------------------------------------------------------------
        // Channel masks: defaults per region (restored by the reset command) and the values in use.
        // ----------------------------------------------------------------------------------------
        public int EU8_CH_MASK_OTAA_DEFAULT = 7;
        public int EU8_CH_MASK_ABP_DEFAULT = 7;
        public int EU4_CH_MASK_OTAA_DEFAULT = 7;
        public int EU4_CH_MASK_ABP_DEFAULT = 7;
        /// <summary>
        /// KR's default mask of 3 (bits 0 and 1) matches DEFAULT_CH_MASK_VAL[5].
        /// </summary>
        public int KR_CH_MASK_OTAA_DEFAULT = 3;
        public int KR_CH_MASK_ABP_DEFAULT = 3;
        public int AS_CH_MASK_OTAA_DEFAULT = 7;
        public int AS_CH_MASK_ABP_DEFAULT = 7;
        public int IN_CH_MASK_OTAA_DEFAULT = 7;
        public int IN_CH_MASK_ABP_DEFAULT = 7;
        /// <summary>
        /// RU's default of 3 matches DEFAULT_CH_MASK_VAL[8].
        /// </summary>
        public int RU_CH_MASK_OTAA_DEFAULT = 3;
        public int RU_CH_MASK_ABP_DEFAULT = 3;
        /// <summary>
        /// IL and KZ have masks here but no index in the nine-region tables.
        /// </summary>
        public int IL_CH_MASK_OTAA_DEFAULT = 3;
        public int IL_CH_MASK_ABP_DEFAULT = 3;
        public int KZ_CH_MASK_OTAA_DEFAULT = 7;
        public int KZ_CH_MASK_ABP_DEFAULT = 7;
        /// <summary>
        /// The in-use masks start equal to the *_DEFAULT values, so a reset that copies the
        /// defaults back changes nothing on a fresh instance.
        /// </summary>
        public int gAS_CH_MASK_ABP = 7;
        public int gAS_CH_MASK_OTAA = 7;
        /// <summary>
        /// The limits 1 to 255 span one byte and leave out 0, the mask with no channel bit set.
        /// </summary>
        public int gAS_MAX_CH_MASK = 255;
        public int gAS_MIN_CH_MASK = 1;
        public int gAU_MAX_CH_MASK = 255;
        public int gAU_MIN_CH_MASK = 1;
        public int gCN_MAX_CH_MASK = 255;
        public int gCN_MIN_CH_MASK = 1;
        public int gEU4_CH_MASK_ABP = 7;
        public int gEU4_CH_MASK_OTAA = 7;
        public int gEU4_MAX_CH_MASK = 255;
        public int gEU4_MIN_CH_MASK = 1;
        public int gEU8_CH_MASK_ABP = 7;
        public int gEU8_CH_MASK_OTAA = 7;
        public int gEU8_MAX_CH_MASK = 255;
        public int gEU8_MIN_CH_MASK = 1;
        public int gIL_CH_MASK_ABP = 3;
        public int gIL_CH_MASK_OTAA = 3;
        public int gIN_CH_MASK_ABP = 7;
        public int gIN_CH_MASK_OTAA = 7;
        /// <summary>
        /// IN stops at 127 = 0b1111111, seven channel bits, while the other regions go up to 255.
        /// </summary>
        public int gIN_MAX_CH_MASK = 127;
        public int gIN_MIN_CH_MASK = 1;
        public int gKR_CH_MASK_ABP = 3;
        public int gKR_CH_MASK_OTAA = 3;
        public int gKR_MAX_CH_MASK = 255;
        public int gKR_MIN_CH_MASK = 1;
        public int gKZ_CH_MASK_ABP = 7;
        public int gKZ_CH_MASK_OTAA = 7;
        public int gRU_CH_MASK_ABP = 3;
        public int gRU_CH_MASK_OTAA = 3;
        public int gRU_MAX_CH_MASK = 255;
        public int gRU_MIN_CH_MASK = 1;
        /// <summary>
        /// The US limits are the same 1 to 255 as the other regions.
        /// </summary>
        public int gUS_MAX_CH_MASK = 255;
        public int gUS_MIN_CH_MASK = 1;
        /// <summary>
        /// AU mask words 0 to 4: word 0 starts at 255 (the first eight bits), words 1 to 3 are 0
        /// because they have no initializer, and word 4 starts at 1.
        /// </summary>
        public int gChMask_AU_0 = 255;
        public int gChMask_AU_1;
        public int gChMask_AU_2;
        public int gChMask_AU_3;
        public int gChMask_AU_4 = 1;
        /// <summary>
        /// The CN mask words are ushort (0 to 65535), unlike the int words of AU and US. Mixing
        /// them in arithmetic promotes the ushort to int.
        /// </summary>
        public ushort gChMask_CN_0 = 255;
        public ushort gChMask_CN_1;
        public ushort gChMask_CN_2;
        public ushort gChMask_CN_3;
        /// <summary>
        /// The 32-channel CN group masks, four words for group 1 and four for group 2. All start at
        /// 0.
        /// </summary>
        public int gChMask_CN_32GR1_0;
        public int gChMask_CN_32GR1_1;
        public int gChMask_CN_32GR1_2;
        public int gChMask_CN_32GR1_3;
        public int gChMask_CN_32GR2_0;
        public int gChMask_CN_32GR2_1;
        public int gChMask_CN_32GR2_2;
        public int gChMask_CN_32GR2_3;
        public ushort gChMask_CN_4;
        /// <summary>
        /// The 48-channel CN group masks, three words, all starting at 0.
        /// </summary>
        public int gChMask_CN_48GR_0;
        public int gChMask_CN_48GR_1;
        public int gChMask_CN_48GR_2;
        public ushort gChMask_CN_5;
        /// <summary>
        /// The US words follow the AU layout: word 0 = 255, words 1 to 3 = 0, word 4 = 1.
        /// </summary>
        public int gChMask_US_0 = 255;
        public int gChMask_US_1;
        public int gChMask_US_2;
        public int gChMask_US_3;
        public int gChMask_US_4 = 1;
        /// <summary>
        /// Each count equals the region's EDITABLE_CH_* value: AS 2, EU4 3, EU8 3, IN 3, KR 3, RU
        /// 2.
        /// </summary>
        public int gNUM_AS_GW_CH_MASK = 2;
        public int gNUM_EU4_GW_CH_MASK = 3;
        public int gNUM_EU8_GW_CH_MASK = 3;
        public int gNUM_IN_GW_CH_MASK = 3;
        public int gNUM_KR_GW_CH_MASK = 3;
        public int gNUM_RU_GW_CH_MASK = 2;
        /// <summary>
        /// The five target masks all start at 7 (0b111).
        /// </summary>
        public int gPERF_PER_ED_TARGET_MASK_VAL = 7;
        public int gPERF_POW_ED_TARGET_MASK_VAL = 7;
        public int gPERF_CLK_ED_TARGET_MASK_VAL = 7;
        public int gPERF_PER_GW_TARGET_MASK_VAL = 7;
        public int gPERF_POW_GW_TARGET_MASK_VAL = 7;
        /// <summary>
        /// Starts at 1. It is an int flag, not a bool.
        /// </summary>
        public int gTargetMask_ck_en = 1;

        // ----------------------------------------------------------------------------------------
        // Region settings in use: uplink data rate, class B frequencies, the editable channel
        // frequency, channel group and operator choices.
        // ----------------------------------------------------------------------------------------
        public double gBconFreq_AS = 923.4;
        /// <summary>
        /// Fields without an initializer, such as the AU, CN and US beacon and ping frequencies,
        /// are 0.0, which is equal to the PARM_INIT values of 0 for those regions.
        /// </summary>
        public double gBconFreq_AU;
        public double gBconFreq_CN;
        public double gBconFreq_EU4 = 434.665;
        /// <summary>
        /// EU868 starts at 869.525, the same as RX2_DEFAULT_FREQ[0].
        /// </summary>
        public double gBconFreq_EU8 = 869.525;
        public double gBconFreq_IN = 866.55;
        public double gBconFreq_KR = 923.1;
        public double gBconFreq_KZ = 866.7;
        public double gBconFreq_RU = 869.1;
        public double gBconFreq_US;
        public double gPingFreq_AS = 923.4;
        public double gPingFreq_AU;
        public double gPingFreq_CN;
        public double gPingFreq_EU4 = 434.665;
        public double gPingFreq_EU8 = 869.525;
        public double gPingFreq_IN = 866.55;
        public double gPingFreq_KR = 923.1;
        public double gPingFreq_KZ = 866.7;
        /// <summary>
        /// RU ping starts at 868.9, while the RU beacon starts at 869.1.
        /// </summary>
        public double gPingFreq_RU = 868.9;
        public double gPingFreq_US;
        /// <summary>
        /// The starting values repeat the PARM_INIT_SYS_RF_*_UL_DR_VALUE numbers: AS, AU, IN, KZ
        /// and RU 2, CN 4, and the rest 0 by default.
        /// </summary>
        public int gUplinkDrIdx_AS = 2;
        public int gUplinkDrIdx_AU = 2;
        public int gUplinkDrIdx_CN = 4;
        public int gUplinkDrIdx_EU4;
        public int gUplinkDrIdx_EU8;
        public int gUplinkDrIdx_IN = 2;
        public int gUplinkDrIdx_KR;
        public int gUplinkDrIdx_KZ = 2;
        public int gUplinkDrIdx_RU = 2;
        public int gUplinkDrIdx_US;
        /// <summary>
        /// 867.1 is EU_DEFAULT_8_FREQ[3], the entry at EDITABLE_CH_EU8.
        /// </summary>
        public double gCH_VERI_FREQ_EU8 = 867.1;
        /// <summary>
        /// The other editable frequencies are 0 until set, except SKT.
        /// </summary>
        public double gCH_VERI_FREQ_EU4;
        public double gCH_VERI_FREQ_KR;
        /// <summary>
        /// 922.7 is SKT_DEFAULT_8_FREQ[3], the entry at EDITABLE_CH_SKT.
        /// </summary>
        public double gCH_VERI_FREQ_SKT = 922.7;
        public double gCH_VERI_FREQ_AIOT;
        public double gCH_VERI_FREQ_AS;
        public double gCH_VERI_FREQ_IN;
        public double gCH_VERI_FREQ_RU;
        /// <summary>
        /// Plan row 0 to 3 of the AS923 tables.
        /// </summary>
        public int gAsChMd;
        /// <summary>
        /// 0 by default, so plan 1 is used without a shift.
        /// </summary>
        public double gAsChMode_Ofs_1;
        /// <summary>
        /// Plan 2: 923.2 + (-1.8) = 921.4, the first entry of row 1.
        /// </summary>
        public double gAsChMode_Ofs_2 = -1.8;
        /// <summary>
        /// Plan 3: 923.2 - 6.6 = 916.6.
        /// </summary>
        public double gAsChMode_Ofs_3 = -6.6;
        /// <summary>
        /// Plan 4: 923.2 - 5.9 = 917.3.
        /// </summary>
        public double gAsChMode_Ofs_4 = -5.9;
        public int gAsOp;
        public int gAuChGrpA;
        public int gCfgDlDwell;
        public int gCfgRx2Dr;
        public int gCfgUlDwell;
        public int gChinaOp;
        public int gCnChGrp20A;
        public int gCnChGrp20B;
        public int gCnChGrp26A;
        public int gCnChGrp26B;
        public int gCnChPlan;
        public int gICAMode;
        public int gIcaChGrpInter;
        public int gIcaChGrpSame;
        public int gKoreaOp;
        /// <summary>
        /// A double offset in dB, 0 until set.
        /// </summary>
        public double gRegionPowOfs;
        public int gSetting_Ch_Group;
        public int gUsChGrpA;

        // ----------------------------------------------------------------------------------------
        // End-device and gateway PER (sensitivity) conditions, one entry per data rate (DR0-9). For
        // each window (RX1, RX2, PING = class B, RXC = class C, GW = gateway): BACKUP is the default the
        // reset command and a DUT file without the key fall back to, TESTING the condition being edited
        // and run, TESTED the condition of the last saved run. No source gives the defaults' values:
        // they start at zero until a DUT file is opened.
        // ----------------------------------------------------------------------------------------
        public double[] LORA_PERF_RX1_POW_START_BACKUP = new double[10];
        public double[] LORA_PERF_RX1_SENS_CRITERIA_BACKUP = new double[10];
        public double[] LORA_PERF_RX1_POW_STEP_BACKUP = new double[10];
        public double[] LORA_PERF_RX1_TARGET_PER_BACKUP = new double[10];
        /// <summary>
        /// Point and packet counts are int, while the power values are double.
        /// </summary>
        public int[] LORA_PERF_RX1_NUM_POW_BACKUP = new int[10];
        public int[] LORA_PERF_RX1_NUM_PACKET_BACKUP = new int[10];
        /// <summary>
        /// The RX1 condition being edited and run. Same layout as BACKUP.
        /// </summary>
        public double[] LORA_PERF_RX1_TESTING_POW_START = new double[10];
        public double[] LORA_PERF_RX1_TESTING_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_RX1_TESTING_POW_STEP = new double[10];
        public double[] LORA_PERF_RX1_TESTING_TARGET_PER = new double[10];
        public int[] LORA_PERF_RX1_TESTING_NUM_POW = new int[10];
        public int[] LORA_PERF_RX1_TESTING_NUM_PACKET = new int[10];
        /// <summary>
        /// The RX1 condition of the last saved run. All three sets are separate arrays, so copying
        /// between them must go element by element or use Array.Copy. Assigning one field to
        /// another would make two names share one array.
        /// </summary>
        public double[] LORA_PERF_RX1_TESTED_POW_START = new double[10];
        public double[] LORA_PERF_RX1_TESTED_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_RX1_TESTED_POW_STEP = new double[10];
        public double[] LORA_PERF_RX1_TESTED_TARGET_PER = new double[10];
        public int[] LORA_PERF_RX1_TESTED_NUM_POW = new int[10];
        public int[] LORA_PERF_RX1_TESTED_NUM_PACKET = new int[10];
        /// <summary>
        /// The RX2 conditions, with the same three-set layout as RX1.
        /// </summary>
        public double[] LORA_PERF_RX2_POW_START_BACKUP = new double[10];
        public double[] LORA_PERF_RX2_SENS_CRITERIA_BACKUP = new double[10];
        public double[] LORA_PERF_RX2_POW_STEP_BACKUP = new double[10];
        public double[] LORA_PERF_RX2_TARGET_PER_BACKUP = new double[10];
        public int[] LORA_PERF_RX2_NUM_POW_BACKUP = new int[10];
        public int[] LORA_PERF_RX2_NUM_PACKET_BACKUP = new int[10];
        public double[] LORA_PERF_RX2_TESTING_POW_START = new double[10];
        public double[] LORA_PERF_RX2_TESTING_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_RX2_TESTING_POW_STEP = new double[10];
        public double[] LORA_PERF_RX2_TESTING_TARGET_PER = new double[10];
        public int[] LORA_PERF_RX2_TESTING_NUM_POW = new int[10];
        public int[] LORA_PERF_RX2_TESTING_NUM_PACKET = new int[10];
        public double[] LORA_PERF_RX2_TESTED_POW_START = new double[10];
        public double[] LORA_PERF_RX2_TESTED_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_RX2_TESTED_POW_STEP = new double[10];
        public double[] LORA_PERF_RX2_TESTED_TARGET_PER = new double[10];
        public int[] LORA_PERF_RX2_TESTED_NUM_POW = new int[10];
        public int[] LORA_PERF_RX2_TESTED_NUM_PACKET = new int[10];
        /// <summary>
        /// The class B ping-slot conditions, per data rate.
        /// </summary>
        public double[] LORA_PERF_PING_POW_START_BACKUP = new double[10];
        public double[] LORA_PERF_PING_SENS_CRITERIA_BACKUP = new double[10];
        public double[] LORA_PERF_PING_POW_STEP_BACKUP = new double[10];
        public double[] LORA_PERF_PING_TARGET_PER_BACKUP = new double[10];
        public int[] LORA_PERF_PING_NUM_POW_BACKUP = new int[10];
        public int[] LORA_PERF_PING_NUM_PACKET_BACKUP = new int[10];
        public double[] LORA_PERF_PING_TESTING_POW_START = new double[10];
        public double[] LORA_PERF_PING_TESTING_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_PING_TESTING_POW_STEP = new double[10];
        public double[] LORA_PERF_PING_TESTING_TARGET_PER = new double[10];
        public int[] LORA_PERF_PING_TESTING_NUM_POW = new int[10];
        public int[] LORA_PERF_PING_TESTING_NUM_PACKET = new int[10];
        public double[] LORA_PERF_PING_TESTED_POW_START = new double[10];
        public double[] LORA_PERF_PING_TESTED_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_PING_TESTED_POW_STEP = new double[10];
        public double[] LORA_PERF_PING_TESTED_TARGET_PER = new double[10];
        public int[] LORA_PERF_PING_TESTED_NUM_POW = new int[10];
        public int[] LORA_PERF_PING_TESTED_NUM_PACKET = new int[10];
        /// <summary>
        /// The class C conditions, per data rate.
        /// </summary>
        public double[] LORA_PERF_RXC_POW_START_BACKUP = new double[10];
        public double[] LORA_PERF_RXC_SENS_CRITERIA_BACKUP = new double[10];
        public double[] LORA_PERF_RXC_POW_STEP_BACKUP = new double[10];
        public double[] LORA_PERF_RXC_TARGET_PER_BACKUP = new double[10];
        public int[] LORA_PERF_RXC_NUM_POW_BACKUP = new int[10];
        public int[] LORA_PERF_RXC_NUM_PACKET_BACKUP = new int[10];
        public double[] LORA_PERF_RXC_TESTING_POW_START = new double[10];
        public double[] LORA_PERF_RXC_TESTING_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_RXC_TESTING_POW_STEP = new double[10];
        public double[] LORA_PERF_RXC_TESTING_TARGET_PER = new double[10];
        public int[] LORA_PERF_RXC_TESTING_NUM_POW = new int[10];
        public int[] LORA_PERF_RXC_TESTING_NUM_PACKET = new int[10];
        public double[] LORA_PERF_RXC_TESTED_POW_START = new double[10];
        public double[] LORA_PERF_RXC_TESTED_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_RXC_TESTED_POW_STEP = new double[10];
        public double[] LORA_PERF_RXC_TESTED_TARGET_PER = new double[10];
        public int[] LORA_PERF_RXC_TESTED_NUM_POW = new int[10];
        public int[] LORA_PERF_RXC_TESTED_NUM_PACKET = new int[10];
        /// <summary>
        /// Gateway conditions. Only DR0 to DR7 are gateway PER items, so entries 8 and 9 exist but
        /// go unused by the item list.
        /// </summary>
        public double[] LORA_PERF_GW_POW_START_BACKUP = new double[10];
        public double[] LORA_PERF_GW_SENS_CRITERIA_BACKUP = new double[10];
        public double[] LORA_PERF_GW_POW_STEP_BACKUP = new double[10];
        public double[] LORA_PERF_GW_TARGET_PER_BACKUP = new double[10];
        public int[] LORA_PERF_GW_NUM_POW_BACKUP = new int[10];
        public int[] LORA_PERF_GW_NUM_PACKET_BACKUP = new int[10];
        public double[] LORA_PERF_GW_TESTING_POW_START = new double[10];
        public double[] LORA_PERF_GW_TESTING_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_GW_TESTING_POW_STEP = new double[10];
        public double[] LORA_PERF_GW_TESTING_TARGET_PER = new double[10];
        public int[] LORA_PERF_GW_TESTING_NUM_POW = new int[10];
        public int[] LORA_PERF_GW_TESTING_NUM_PACKET = new int[10];
        public double[] LORA_PERF_GW_TESTED_POW_START = new double[10];
        public double[] LORA_PERF_GW_TESTED_SENS_CRITERIA = new double[10];
        public double[] LORA_PERF_GW_TESTED_POW_STEP = new double[10];
        public double[] LORA_PERF_GW_TESTED_TARGET_PER = new double[10];
        public int[] LORA_PERF_GW_TESTED_NUM_POW = new int[10];
        public int[] LORA_PERF_GW_TESTED_NUM_PACKET = new int[10];
        // Gateway power item: the limits and packet count (defaults from the earlier version).
        public double LORA_PERF_GW_POW_CRI_MAX_BACKUP = 30;
        public double LORA_PERF_GW_POW_CRI_MIN_BACKUP = 29;
        /// <summary>
        /// The BACKUP packet count is int, while the TESTING and TESTED counts below are double.
        /// Copying from a double into it needs an explicit cast, which truncates.
        /// </summary>
        public int LORA_PERF_GW_NUM_POW_PKT_BACKUP;
        /// <summary>
        /// Starts with the same 29 to 30 window as BACKUP.
        /// </summary>
        public double LORA_PERF_GW_TESTING_POW_CRI_MAX = 30;
        public double LORA_PERF_GW_TESTING_POW_CRI_MIN = 29;
        public double LORA_PERF_GW_TESTING_NUM_POW_PKT;
        /// <summary>
        /// The limits of the last saved run, also starting at 30 and 29.
        /// </summary>
        public double LORA_PERF_GW_TESTED_POW_CRI_MAX = 30;
        public double LORA_PERF_GW_TESTED_POW_CRI_MIN = 29;
        public double LORA_PERF_GW_TESTED_NUM_POW_PKT;
        // Per measured power point: the PER of each data rate ([DR, point]) and the point reached.
        public double[,] LORA_PERF_ED_PING_MEASURING_PER_VAL = new double[10, 101];
        public double[,] LORA_PERF_ED_RXC_MEASURING_PER_VAL = new double[10, 101];
        public double[,] LORA_PERF_ED_RX1_MEASURING_PER_VAL = new double[10, 101];
        public double[,] LORA_PERF_ED_RX2_MEASURING_PER_VAL = new double[10, 101];
        /// <summary>
        /// The gateway table uses the same [10, 101] shape as the end-device tables.
        /// </summary>
        public double[,] LORA_PERF_GW_MEASURING_PER_VAL = new double[10, 101];
        /// <summary>
        /// The point reached for each data rate, as an int index into the second dimension above.
        /// There is no gateway array of this kind.
        /// </summary>
        public int[] LORA_PERF_PING_MEASURING_PER_POW = new int[10];
        public int[] LORA_PERF_RXC_MEASURING_PER_POW = new int[10];
        public int[] LORA_PERF_RX1_MEASURING_PER_POW = new int[10];
        public int[] LORA_PERF_RX2_MEASURING_PER_POW = new int[10];
        // Results per data rate: sensitivity (dBm) and PER at it.
        public double[] LORA_PERF_PING_MEASURED_SENS = new double[10];
        public double[] LORA_PERF_PING_MEASURED_PER = new double[10];
        public double[] LORA_PERF_RXC_MEASURED_SENS = new double[10];
        public double[] LORA_PERF_RXC_MEASURED_PER = new double[10];
        public double[] LORA_PERF_RX1_MEASURED_SENS = new double[10];
        public double[] LORA_PERF_RX1_MEASURED_PER = new double[10];
        public double[] LORA_PERF_RX2_MEASURED_SENS = new double[10];
        public double[] LORA_PERF_RX2_MEASURED_PER = new double[10];
        /// <summary>
        /// Gateway results use the same 10-entry layout. Only the first 8 correspond to PER items.
        /// </summary>
        public double[] LORA_PERF_GW_MEASURED_SENS = new double[10];
        public double[] LORA_PERF_GW_MEASURED_PER = new double[10];
        // Downlink channel frequencies the PER test targets, by channel number (up to 64 for CN).
        public double[] gPER_TESTING_TARGET_DL_FREQ_LIST = new double[64];
        public double[] gPER_TESTED_TARGET_DL_FREQ_LIST = new double[64];
        // Gateway test channels written from the ABP channel mask (8 channels).
        public double[] gCommon_gwt_ul_abp_ch_list = new double[8];
        public double[] gCommon_gwt_dl_abp_ch_list = new double[8];
        public int LORA_PERF_MEASURING_POW_IDX;
        public int gLORA_PERF_MEASURING_PER_IDX;

        // ----------------------------------------------------------------------------------------
        // End-device TX power test: limits per power step (16 steps) and results per step and channel.
        // ----------------------------------------------------------------------------------------
        public double[] LORA_PERF_POW_CH_CRI_MAX_BACKUP = new double[16];
        public double[] LORA_PERF_TESTING_POW_CH_CRI_MAX = new double[16];
        public double[] LORA_PERF_TESTED_POW_CH_CRI_MAX = new double[16];
        /// <summary>
        /// Lower limit per step. No rule ties the limits together, so a min above the max stays as
        /// entered.
        /// </summary>
        public double[] LORA_PERF_POW_CH_CRI_MIN_BACKUP = new double[16];
        public double[] LORA_PERF_TESTING_POW_CH_CRI_MIN = new double[16];
        public double[] LORA_PERF_TESTED_POW_CH_CRI_MIN = new double[16];
        /// <summary>
        /// Target power per step, in the same three sets.
        /// </summary>
        public double[] LORA_PERF_POW_TARGET_CW_BACKUP = new double[16];
        public double[] LORA_PERF_TESTING_POW_TARGET_CW = new double[16];
        public double[] LORA_PERF_TESTED_POW_TARGET_CW = new double[16];
        /// <summary>
        /// [step, channel column], 16 × 97. Column 96 is the extra RX2 column after the 96
        /// channels.
        /// </summary>
        public double[,] LORA_PERF_MEASURED_CH_AV = new double[16, 97];
        /// <summary>
        /// The gateway's 97 channel columns, without a step dimension.
        /// </summary>
        public double[] LORA_PERF_GW_MEASURED_CH_AV = new double[97];
        /// <summary>
        /// Average, minimum and maximum per step, 16 each.
        /// </summary>
        public double[] LORA_PERF_MEASURED_POW_CH_AV = new double[16];
        public double[] LORA_PERF_MEASURED_POW_CH_MN = new double[16];
        public double[] LORA_PERF_MEASURED_POW_CH_MX = new double[16];
        /// <summary>
        /// Both gateway values start at -1000, which is the same as INVALID_POW_VAL.
        /// </summary>
        public double LORA_PERF_GW_MEASURED_POW_MN = -1000;
        public double LORA_PERF_GW_MEASURED_POW_MX = -1000;
        // Frequency error: [step, 3 measurements] for end devices, 3 measurements for a gateway.
        public double[,] LORA_PERF_MEASURED_ED_FREQ_ERR = new double[16, 3];
        /// <summary>
        /// Three gateway frequency-error measurements.
        /// </summary>
        public double[] LORA_PERF_MEASURED_GW_FREQ_ERR = new double[3];
        /// <summary>
        /// -1000 marks a power with no measurement.
        /// </summary>
        public double INVALID_POW_VAL = -1000;
        /// <summary>
        /// The no-PER marker is 0, the same value an array slot holds before anything is written to
        /// it.
        /// </summary>
        public double INVALID_PER_VAL = 0;
        /// <summary>
        /// 16, the same as NUM_POW_ED_TEST_ITEM.
        /// </summary>
        public int gNum_Perf_TxPow_Test = 16;

        // ----------------------------------------------------------------------------------------
        // End-device clock offset test, one entry per data rate; results [DR, offset, 0 = tested
        // 1 = PER].
        // ----------------------------------------------------------------------------------------
        public double[] LORA_PERF_CLK_TESTING_POW_VAL = new double[10];
        public double[] LORA_PERF_CLK_TESTING_CRI_VAL = new double[10];
        public double[] LORA_PERF_CLK_TESTING_START_OFS = new double[10];
        public double[] LORA_PERF_CLK_TESTING_STEP_OFS = new double[10];
        public double[] LORA_PERF_CLK_TESTING_TARGET_PER = new double[10];
        /// <summary>
        /// Packet counts are int.
        /// </summary>
        public int[] LORA_PERF_CLK_TESTING_NUM_PKT = new int[10];
        public double[] LORA_PERF_CLK_TESTED_POW_VAL = new double[10];
        public double[] LORA_PERF_CLK_TESTED_CRI_VAL = new double[10];
        public double[] LORA_PERF_CLK_TESTED_START_OFS = new double[10];
        public double[] LORA_PERF_CLK_TESTED_STEP_OFS = new double[10];
        public double[] LORA_PERF_CLK_TESTED_TARGET_PER = new double[10];
        public int[] LORA_PERF_CLK_TESTED_NUM_PKT = new int[10];
        /// <summary>
        /// One PER value per data rate.
        /// </summary>
        public double[] LORA_PERF_CLK_MEASURED_PER = new double[10];
        /// <summary>
        /// [DR, offset, field]: 10 × 81 × 2 = 1620 doubles. Offsets run from 0 to 80, which is
        /// perf_ed_clk_test_nums - 1.
        /// </summary>
        public double[,,] LORA_PERF_ED_CLK_MEASURED_PER_VAL = new double[10, 81, 2];
        /// <summary>
        /// The in-progress copy, with the same 10 × 81 × 2 shape.
        /// </summary>
        public double[,,] LORA_PERF_ED_CLK_MEASURING_PER_VAL = new double[10, 81, 2];
        /// <summary>
        /// The clock scenario selection and the PER scenario selection are both 0 until set.
        /// </summary>
        public int CB_PERF_ED_CLK_SCENARIO;
        public int CB_PERF_PER_SCENARIO;
        /// <summary>
        /// 1 marks a tested entry in these tables.
        /// </summary>
        public int TESTED = 1;

        // ----------------------------------------------------------------------------------------
        // Results (TESTED_PASS, TESTED_FAIL, TESTED_NO/NOT_TESTED of Form1) and the elapsed time of
        // each item (seconds).
        // ----------------------------------------------------------------------------------------
        public int[] PERF_TEST_PF_A = new int[46];
        /// <summary>
        /// The ping and class C results have 10 slots, one per data rate.
        /// </summary>
        public int[] PERF_TEST_RESULT_PING = new int[10];
        public int[] PERF_TEST_RESULT_RXC = new int[10];
        /// <summary>
        /// Nine slots: DR0 to DR7 at 0 to 7, and the power item at 8 (IDX_OF_GW_POW).
        /// </summary>
        public int[] PERF_GW_TEST_RESULT = new int[9];
        /// <summary>
        /// One frequency verdict per power step.
        /// </summary>
        public int[] PERF_ED_FREQ_PF = new int[16];
        /// <summary>
        /// A single frequency verdict for the gateway.
        /// </summary>
        public int PERF_GW_FREQ_PF;
        /// <summary>
        /// 46 slots, one per item index.
        /// </summary>
        public int[] gPerfPerItemidx = new int[46];
        /// <summary>
        /// Elapsed seconds for each RX1 data rate, with one array for the running test and one for
        /// the saved run.
        /// </summary>
        public int[] PERF_ITEM_TEST_RX1_TIME_ED = new int[10];
        public int[] PERF_ITEM_TESTED_RX1_TIME_ED = new int[10];
        public int[] PERF_ITEM_TEST_RX2_TIME_ED = new int[10];
        public int[] PERF_ITEM_TESTED_RX2_TIME_ED = new int[10];
        public int[] PERF_ITEM_TEST_PING_TIME_ED = new int[10];
        public int[] PERF_ITEM_TESTED_PING_TIME_ED = new int[10];
        public int[] PERF_ITEM_TEST_RXC_TIME_ED = new int[10];
        public int[] PERF_ITEM_TESTED_RXC_TIME_ED = new int[10];
        public int[] PERF_ITEM_TEST_CLK_TIME_ED = new int[10];
        public int[] PERF_ITEM_TESTED_CLK_TIME_ED = new int[10];
        /// <summary>
        /// Power times use 16 slots, one per step.
        /// </summary>
        public int[] PERF_ITEM_TEST_POW_TIME_ED = new int[16];
        public int[] PERF_ITEM_TESTED_POW_TIME_ED = new int[16];
        /// <summary>
        /// Gateway times use 9 slots: eight PER items plus power.
        /// </summary>
        public int[] PERF_ITEM_TEST_TIME_GW = new int[9];
        public int[] PERF_ITEM_TESTED_TIME_GW = new int[10];
        /// <summary>
        /// Two LBT slots, indexed by UTIL_LBT_*_TEST_IDX.
        /// </summary>
        public int[] PERF_ITEM_TEST_LBT = new int[2];
        public int[] PERF_ITEM_TESTED_LBT = new int[2];
        /// <summary>
        /// Five slots, indexed by PERF_GW_NST_*_TEST_IDX 0 to 4.
        /// </summary>
        public int[] PERF_ITEM_TEST_NON_REG = new int[5];
        public int[] PERF_ITEM_TESTED_NON_REG = new int[5];
        /// <summary>
        /// Totals in whole seconds, stored as int.
        /// </summary>
        public int gPerfPerTotElapsedTime;
        public int gPerfLbtTotElapsedTime;
        public int gPerfNonRegTotElapsedTime;
        public int gMfgTotElapsedTime;
        public int gFuotaCertTotElapsedTime;
        public int gFuotaRWCTotElapsedTime;
        public int gFuotaDORRIBEXTotElapsedTime;
        /// <summary>
        /// These start as "" rather than null, so calling Length or concatenating works before a
        /// run fills them in.
        /// </summary>
        public string PerTestBeginDate = "";
        public string PerTestFinishDate = "";
        public string PerElapsedTimeStr = "";
        public string LbtBeginDate = "";
        public string LbtFinishDate = "";
        public string LbtElapsedTimeStr = "";
        public string NrtBeginDate = "";
        public string NrtFinishDate = "";
        public string NrtElapsedTimeStr = "";
        public string MfgBeginDate = "";
        public string MfgFinishDate = "";
        public string MfgElapsedTimeStr = "";
        public string FotrBeginDate = "";
        public string FotrFinishDate = "";
        public string FotrElapsedTimeStr = "";

        // ----------------------------------------------------------------------------------------
        // Test item names: keys of the DUT file's TESTED_ITEM_INFO sections and parts of the result
        // file names (PERF_TEST_ITEM_A: all 46 items; B and C: the class B and C PER items; GW: the
        // gateway PER items and, last, the gateway power item).
        // ----------------------------------------------------------------------------------------
        public string[] PERF_TEST_ITEM_A = new string[]
        {
            "PERF_RX1_DR0", "PERF_RX1_DR1", "PERF_RX1_DR2", "PERF_RX1_DR3", "PERF_RX1_DR4",
            "PERF_RX1_DR5", "PERF_RX1_DR6", "PERF_RX1_DR7", "PERF_RX1_DR8", "PERF_RX1_DR9",
            "PERF_RX2_DR0", "PERF_RX2_DR1", "PERF_RX2_DR2", "PERF_RX2_DR3", "PERF_RX2_DR4",
            "PERF_RX2_DR5", "PERF_RX2_DR6", "PERF_RX2_DR7", "PERF_RX2_DR8", "PERF_RX2_DR9",
            "PERF_TXPOW_00", "PERF_TXPOW_01", "PERF_TXPOW_02", "PERF_TXPOW_03", "PERF_TXPOW_04",
            "PERF_TXPOW_05", "PERF_TXPOW_06", "PERF_TXPOW_07", "PERF_TXPOW_08", "PERF_TXPOW_09",
            "PERF_TXPOW_10", "PERF_TXPOW_11", "PERF_TXPOW_12", "PERF_TXPOW_13", "PERF_TXPOW_14",
            "PERF_TXPOW_15", "PERF_CLK_DR0", "PERF_CLK_DR1", "PERF_CLK_DR2", "PERF_CLK_DR3",
            "PERF_CLK_DR4", "PERF_CLK_DR5", "PERF_CLK_DR6", "PERF_CLK_DR7", "PERF_CLK_DR8",
            "PERF_CLK_DR9"
        };
        /// <summary>
        /// Ten names, one per data rate, indexed like the ping arrays.
        /// </summary>
        public string[] PERF_TEST_ITEM_B = new string[]
        {
            "PERF_PING_DR0", "PERF_PING_DR1", "PERF_PING_DR2", "PERF_PING_DR3", "PERF_PING_DR4",
            "PERF_PING_DR5", "PERF_PING_DR6", "PERF_PING_DR7", "PERF_PING_DR8", "PERF_PING_DR9"
        };
        /// <summary>
        /// Ten class C names, indexed like the RXC arrays.
        /// </summary>
        public string[] PERF_TEST_ITEM_C = new string[]
        {
            "PERF_RXC_DR0", "PERF_RXC_DR1", "PERF_RXC_DR2", "PERF_RXC_DR3", "PERF_RXC_DR4",
            "PERF_RXC_DR5", "PERF_RXC_DR6", "PERF_RXC_DR7", "PERF_RXC_DR8", "PERF_RXC_DR9"
        };
        /// <summary>
        /// Nine names. Index 8, "PERF_GW_TXPOW", is the power item at IDX_OF_GW_POW.
        /// </summary>
        public string[] PERF_TEST_GW_ITEM = new string[]
        {
            "PERF_GW_DR0", "PERF_GW_DR1", "PERF_GW_DR2", "PERF_GW_DR3", "PERF_GW_DR4",
            "PERF_GW_DR5", "PERF_GW_DR6", "PERF_GW_DR7", "PERF_GW_TXPOW"
        };
        // Short row titles of the report, by item index; PERF_TEST_ITEM_TITLE_BACK keeps the item
        // labels' text while a test runs.
        public string[] PERF_TEST_ITEM_TITLE_BACK_SIMPLE = new string[]
        {
            "RX1 DR0", "RX1 DR1", "RX1 DR2", "RX1 DR3", "RX1 DR4", "RX1 DR5", "RX1 DR6", "RX1 DR7",
            "RX1 DR8", "RX1 DR9", "RX2 DR0", "RX2 DR1", "RX2 DR2", "RX2 DR3", "RX2 DR4", "RX2 DR5",
            "RX2 DR6", "RX2 DR7", "RX2 DR8", "RX2 DR9", "TXPOWER 00", "TXPOWER 01", "TXPOWER 02",
            "TXPOWER 03", "TXPOWER 04", "TXPOWER 05", "TXPOWER 06", "TXPOWER 07", "TXPOWER 08",
            "TXPOWER 09", "TXPOWER 10", "TXPOWER 11", "TXPOWER 12", "TXPOWER 13", "TXPOWER 14",
            "TXPOWER 15", "CLK DR0", "CLK DR1", "CLK DR2", "CLK DR3", "CLK DR4", "CLK DR5",
            "CLK DR6", "CLK DR7", "CLK DR8", "CLK DR9"
        };
        /// <summary>
        /// 46 null strings until the labels' text is copied in.
        /// </summary>
        public string[] PERF_TEST_ITEM_TITLE_BACK = new string[46];
        /// <summary>
        /// The leading space separates the suffix from the title, so "RX1 DR0" becomes "RX1 DR0
        /// (TESTING)".
        /// </summary>
        public string PERF_TESTING_NOW_STR = " (TESTING)";
        /// <summary>
        /// LoRaWAN version of the DUT (CB_LORAWAN_VER text), tested with Contains("1.0.2") and
        /// the like; it starts as "1.0.2", the version Form1 sets at startup.
        /// </summary>
        public string PERF_TESTED_WAN_VER_STR = "1.0.2";
        // Field names of the summary table rows (HTML/JSON); the clock table's names are built per run.
        public string[] Perf_per_summary_title = new string[]
        {
            "Item", "StartPower", "StepPower", "SF", "TargetPER", "Packets", "Spec", "Result",
            "Margin", "Verdict"
        };
        /// <summary>
        /// Five fields: Index, the three measurements of LORA_PERF_MEASURED_ED_FREQ_ERR's second
        /// dimension, and Verdict.
        /// </summary>
        public string[] Perf_freq_summary_title = new string[]
        {
            "Index", "FreqErr1", "FreqErr2", "FreqErr3", "Verdict"
        };
        /// <summary>
        /// Null until built. Reading Length before then throws NullReferenceException.
        /// </summary>
        public string[] Perf_ed_clk_summary_title;
        // Result file name suffixes (appended to DutPath\DutName).
        public string GW_TXPOW_RESULT_NAME_STR = "_GWT_TX_POWER.ini";
        public string GW_RSSI_RESULT_NAME_STR = "_GWT_RSSI.ini";
        public string GW_SENS_RESULT_NAME_STR = "_GWT_SENSITIVITY.ini";
        public string GW_FOFS_RESULT_NAME_STR = "_GWT_FREQ_TOL.ini";
        public string GW_CW_INF_RESULT_NAME_STR = "_GWT_CW_INF.ini";
        /// <summary>
        /// The IMD and PER suffixes are not in GW_TEST_RESULT_NAME_STR.
        /// </summary>
        public string GW_IMD_RESULT_NAME_STR = "_GWT_IMD.ini";
        public string GW_PER_RESULT_NAME_STR = "_GWT_PER.ini";
        /// <summary>
        /// Five suffixes indexed by test: [0] TX power, [1] RSSI, [2] sensitivity, [3] frequency
        /// tolerance, [4] CW. These equal the single *_RESULT_NAME_STR fields.
        /// </summary>
        public string[] GW_TEST_RESULT_NAME_STR = new string[]
        {
            "_GWT_TX_POWER.ini", "_GWT_RSSI.ini", "_GWT_SENSITIVITY.ini", "_GWT_FREQ_TOL.ini",
            "_GWT_CW_INF.ini"
        };
        /// <summary>
        /// The LBT results use ".rtf", not ".ini".
        /// </summary>
        public string LBT_CHANN_RESULT_NAME_STR = "_LBT_CHANNEL.rtf";
        public string LBT_BURST_RESULT_NAME_STR = "_LBT_BURST.rtf";
        // MAC commands of the link tab lists, each list ending with "DUMMY" (WO_TM: without the
        // test-mode commands).
        public string[] LORA_EDT_MACS = new string[]
        {
            "DEVICE_STATUS", "LINK_ADR_REQ", "DUTY_CYCLE", "RX_PARAM_SETUP", "TX_PARAM_SETUP",
            "NEW_CHANNEL", "RX_TIMING_SETUP", "DL_CHANNEL", "ACTIVATE_TM", "DEACTIVATE_TM",
            "CONFIRMED_TM", "UNCONFIRMED_TM", "ECHO_REQUEST_TM", "TRIGGER_JOIN_REQ_TM",
            "ENABLE_CW_MODE_TM", "BEACON_FREQ", "PING_SLOT_CH_REQ", "FORCE_REJOIN_REQ",
            "REJOIN_SETUP_REQ", "ADR_SETUP_REQ", "DUMMY"
        };
        /// <summary>
        /// Fourteen entries: the 21 of LORA_EDT_MACS minus the seven "_TM" commands. An index
        /// therefore names different commands in the two lists; BEACON_FREQ is 15 in the full list
        /// but 8 here.
        /// </summary>
        public string[] LORA_EDT_MACS_WO_TM = new string[]
        {
            "DEVICE_STATUS", "LINK_ADR_REQ", "DUTY_CYCLE", "RX_PARAM_SETUP", "TX_PARAM_SETUP",
            "NEW_CHANNEL", "RX_TIMING_SETUP", "DL_CHANNEL", "BEACON_FREQ", "PING_SLOT_CH_REQ",
            "FORCE_REJOIN_REQ", "REJOIN_SETUP_REQ", "ADR_SETUP_REQ", "DUMMY"
        };
        /// <summary>
        /// Five entries, with DUMMY last at index 4.
        /// </summary>
        public string[] LORA_GWT_MACS = new string[]
        {
            "LINK_CHECK_REQ", "DEVICE_TIME", "DEVICE_MODE", "RESET_IND", "DUMMY"
        };

        // ----------------------------------------------------------------------------------------
        // Gateway NRT tests: 4 test frequencies (F1-F4) by 9 modulations (GW_SF_IDX); the result
        // tables are [frequency, modulation, step, field].
        // ----------------------------------------------------------------------------------------
        public int GW_AUTO_NUM_FREQ = 4;
        /// <summary>
        /// The second dimension of the NRT tables. It equals the nine members of GW_SF_IDX, 0 to 8.
        /// </summary>
        public int GW_AUTO_NUM_SF = 9;
        // US915/AU915 uplink sub-bands of the gateway RX frequencies.
        public int SUB_CH_IDX = 8;
        /// <summary>
        /// Modulation column of the gateway NRT tables and of CkGwtNrtFreqSf_TRx.
        /// </summary>
        public enum GW_SF_IDX
        {
            /// <summary>
            /// The value of each member is the column index. For example, (int)GW_SF_IDX.SF10BW125
            /// = 3.
            /// </summary>
            SF7BW125 = 0,
            SF8BW125 = 1,
            SF9BW125 = 2,
            SF10BW125 = 3,
            SF11BW125 = 4,
            SF12BW125 = 5,
            /// <summary>
            /// The two non-125 kHz LoRa settings come after SF7 to SF12, as 6 and 7.
            /// </summary>
            SF8BW500 = 6,
            SF7BW250 = 7,
            /// <summary>
            /// FSK is the last column, 8, so 9 columns in all.
            /// </summary>
            FSK = 8
        }
        /// <summary>
        /// Fields of the frequency-tolerance result rows.
        /// </summary>
        public enum GW_TESTED_IDX
        {
            /// <summary>
            /// Field 0 of a frequency-tolerance row, the tested flag.
            /// </summary>
            TESTED = 0,
            PER = 1,
            /// <summary>
            /// Field 2. With fields 0 to 2, the last dimension of GW_FOFS_*_VAL is 3.
            /// </summary>
            FOFS = 2
        }
        // Fields of the RSSI rows: 0 tested, 1-4 channel min/avg/max/error, 5-8 signal min/avg/max/error,
        // 9 SNR. PER, sensitivity and CW rows: 0 tested, 1 PER (CW: power), 2 power (CW: PER).
        public int RSSI_TESTED_POS = 0;
        /// <summary>
        /// Positions 0 to 4 of the ten RSSI fields. The signal fields 5 to 8 have no named position
        /// here.
        /// </summary>
        public int RSSI_CH_MIN_POS = 1;
        public int RSSI_CH_AVG_POS = 2;
        public int RSSI_CH_MAX_POS = 3;
        public int RSSI_CH_ERR_POS = 4;
        /// <summary>
        /// Position 9 is the last field, which is why GW_RSSI_*_VAL has 10 fields.
        /// </summary>
        public int RSSI_SNR_POS = 9;
        /// <summary>
        /// Field 0 of the three-field rows.
        /// </summary>
        public int TESTED_FALG_IDX = 0;
        /// <summary>
        /// Field 1 of the three-field rows.
        /// </summary>
        public int POWER_VALUE_IDX = 1;
        /// <summary>
        /// Field 2, the last slot of the three-field rows.
        /// </summary>
        public int PER_VALUE_IDX = 2;
        // Steps: TX table 100, RSSI and PER 131 (1 dB from -140 to -10 dBm), sensitivity and CW 41,
        // frequency tolerance 81.
        public double[,,,] GW_TXTBL_TESTING_VAL = new double[4, 9, 100, 5];
        /// <summary>
        /// 131 steps cover -140 to -10 dBm at 1 dB: (-10 + 140) + 1 = 131. The step for -100 dBm is
        /// -100 + 140 = 40. 4 × 9 × 131 × 10 = 47160 doubles, about 377 KB per table.
        /// </summary>
        public double[,,,] GW_RSSI_TESTING_VAL = new double[4, 9, 131, 10];
        /// <summary>
        /// The same 131 steps with three fields per step.
        /// </summary>
        public double[,,,] GW_PER_TESTING_VAL = new double[4, 9, 131, 3];
        /// <summary>
        /// 41 steps for sensitivity.
        /// </summary>
        public double[,,,] GW_SENS_TESTING_VAL = new double[4, 9, 41, 3];
        /// <summary>
        /// 81 steps for frequency tolerance.
        /// </summary>
        public double[,,,] GW_FOFS_TESTING_VAL = new double[4, 9, 81, 3];
        /// <summary>
        /// The CW table shares the 41-step shape with sensitivity and ADJ.
        /// </summary>
        public double[,,,] CW_INF_TESTING_VAL = new double[4, 9, 41, 3];
        public double[,,,] GW_ADJ_TESTING_VAL = new double[4, 9, 41, 3];
        /// <summary>
        /// The TESTED tables mirror the TESTING shapes one for one.
        /// </summary>
        public double[,,,] GW_TXTBL_TESTED_VAL = new double[4, 9, 100, 5];
        public double[,,,] GW_RSSI_TESTED_VAL = new double[4, 9, 131, 10];
        public double[,,,] GW_PER_TESTED_VAL = new double[4, 9, 131, 3];
        public double[,,,] GW_SENS_TESTED_VAL = new double[4, 9, 41, 3];
        public double[,,,] GW_FOFS_TESTED_VAL = new double[4, 9, 81, 3];
        public double[,,,] CW_INF_TESTED_VAL = new double[4, 9, 41, 3];
        public double[,,,] GW_ADJ_TESTED_VAL = new double[4, 9, 41, 3];
        /// <summary>
        /// Equals the third dimension of GW_ADJ_*_VAL.
        /// </summary>
        public int GW_ADJ_INF_NUM_MAX = 41;
        // Adjacent-interference conditions: start power, step, number of powers.
        public float[] GW_ADJ_TESTED_COND = new float[3];
        // CW interference conditions [row, 0 = frequency offset 1 = spec]: the rows mirror around the
        // centre row (2n - 1 rows for n offsets, at most 41). CW_INF_COND_DFT holds the default
        // 33-row table (centre row 16) and CW_INF_DUR/CW_INF_SPEC the 17 steps of the drawn spec mask.
        // No source gives their values: they start at zero and the CW frequency file fills the rows.
        public double[,] CW_INF_COND_TESTING = new double[41, 2];
        /// <summary>
        /// The saved copy, with the same 41 × 2 shape.
        /// </summary>
        public double[,] CW_INF_COND_TESTED = new double[41, 2];
        /// <summary>
        /// The same shape as text. Every entry is null until filled.
        /// </summary>
        public string[,] CW_INF_COND_TESTING_STR = new string[41, 2];
        /// <summary>
        /// 33 rows = 2 × 17 - 1, which gives 17 offsets. The centre row is (33 - 1) / 2 = 16.
        /// </summary>
        public double[,] CW_INF_COND_DFT = new double[33, 2];
        /// <summary>
        /// 17 entries, one per offset of the default table.
        /// </summary>
        public double[] CW_INF_DUR = new double[17];
        public double[] CW_INF_SPEC = new double[17];
        /// <summary>
        /// 33, the row count of CW_INF_COND_DFT.
        /// </summary>
        public int gNum_cw_inf_fofs = 33;
        // Modulations and frequencies shown in the result graphs.
        public bool[] NRT_SENS_SF_CHECKED = new bool[9];
        public bool[] NRT_SENS_FREQ_CHECKED = new bool[4];
        /// <summary>
        /// [frequency, modulation], the same 4 × 9 shape as CkGwtNrtFreqSf_TRx.
        /// </summary>
        public bool[,] gCkGwtNrtFreqSf_TxAll = new bool[4, 9];
        public bool[,] gCkGwtNrtFreqSf_RxAll = new bool[4, 9];
        // Fallback frequencies of the FREQ keys of a result file: 868.1 MHz in 0.2 MHz steps.
        public string[] GW_AUTO_DEFAULT_FREQ = new string[] { "868.1", "868.3", "868.5", "868.7" };
        // Test frequencies in use: TX (downlink) F1-F4, RX (uplink) F1-F4 per sub-band.
        public double[] gGwtNrtTxFreq = new double[4];
        /// <summary>
        /// [sub-band, frequency], eight rows like gGwtNrtFreqUlDefault_US.
        /// </summary>
        public double[,] gGwtNrtRxFreq = new double[8, 4];
        // Region defaults of the test frequencies: the first four channels of the region's plan;
        // US915 and AU915 uplink per sub-band (eight 125 kHz channels each, 1.6 MHz apart).
        public double[] gGwtNrtFreqUlDefault_EU8 = new double[] { 868.1, 868.3, 868.5, 867.1 };
        public double[] gGwtNrtFreqDlDefault_EU8 = new double[] { 868.1, 868.3, 868.5, 867.1 };
        public double[] gGwtNrtFreqUlDefault_EU4 = new double[]
        {
            433.175, 433.375, 433.575, 433.775
        };
        public double[] gGwtNrtFreqDlDefault_EU4 = new double[]
        {
            433.175, 433.375, 433.575, 433.775
        };
        public double[] gGwtNrtFreqUlDefault_KR = new double[] { 922.1, 922.3, 922.5, 922.7 };
        public double[] gGwtNrtFreqDlDefault_KR = new double[] { 922.1, 922.3, 922.5, 922.7 };
        public double[] gGwtNrtFreqUlDefault_AS = new double[] { 923.2, 923.4, 923.6, 923.8 };
        public double[] gGwtNrtFreqDlDefault_AS = new double[] { 923.2, 923.4, 923.6, 923.8 };
        public double[] gGwtNrtFreqUlDefault_IN = new double[]
        {
            865.0625, 865.4025, 865.985, 866.185
        };
        public double[] gGwtNrtFreqDlDefault_IN = new double[]
        {
            865.0625, 865.4025, 865.985, 866.185
        };
        /// <summary>
        /// The first four RU channels, 868.9 to 869.5.
        /// </summary>
        public double[] gGwtNrtFreqUlDefault_RU = new double[] { 868.9, 869.1, 869.3, 869.5 };
        public double[] gGwtNrtFreqDlDefault_RU = new double[] { 868.9, 869.1, 869.3, 869.5 };
        /// <summary>
        /// CN uplink starts at 470.3 (region_freq_cw[4]), while downlink starts at 500.3
        /// (FREQ_MIN_CN_4).
        /// </summary>
        public double[] gGwtNrtFreqUlDefault_CN = new double[] { 470.3, 470.5, 470.7, 470.9 };
        public double[] gGwtNrtFreqDlDefault_CN = new double[] { 500.3, 500.5, 500.7, 500.9 };
        /// <summary>
        /// US and AU downlink use 923.3 plus 0.6 MHz per index: 923.3, 923.9, 924.5, 925.1.
        /// </summary>
        public double[] gGwtNrtFreqDlDefault_US = new double[] { 923.3, 923.9, 924.5, 925.1 };
        public double[] gGwtNrtFreqDlDefault_AU = new double[] { 923.3, 923.9, 924.5, 925.1 };
        /// <summary>
        /// Row s starts at 902.3 + 1.6 × s. Row 3 is 902.3 + 4.8 = 907.1, and each row holds four
        /// 0.2 MHz steps.
        /// </summary>
        public double[,] gGwtNrtFreqUlDefault_US = new double[,]
        {
            { 902.3, 902.5, 902.7, 902.9 },
            { 903.9, 904.1, 904.3, 904.5 },
            { 905.5, 905.7, 905.9, 906.1 },
            { 907.1, 907.3, 907.5, 907.7 },
            { 908.7, 908.9, 909.1, 909.3 },
            { 910.3, 910.5, 910.7, 910.9 },
            { 911.9, 912.1, 912.3, 912.5 },
            { 913.5, 913.7, 913.9, 914.1 }
        };
        /// <summary>
        /// Row s starts at 915.2 + 1.6 × s. Row 7 is 915.2 + 11.2 = 926.4.
        /// </summary>
        public double[,] gGwtNrtFreqUlDefault_AU = new double[,]
        {
            { 915.2, 915.4, 915.6, 915.8 },
            { 916.8, 917.0, 917.2, 917.4 },
            { 918.4, 918.6, 918.8, 919.0 },
            { 920.0, 920.2, 920.4, 920.6 },
            { 921.6, 921.8, 922.0, 922.2 },
            { 923.2, 923.4, 923.6, 923.8 },
            { 924.8, 925.0, 925.2, 925.4 },
            { 926.4, 926.6, 926.8, 927.0 }
        };
        /// <summary>
        /// 0 by default, which selects PERF_GW_NST_TXPOW_TEST_IDX.
        /// </summary>
        public int gCurGwTestSel;
        /// <summary>
        /// -1 matches neither LBT index 0 nor 1.
        /// </summary>
        public int gCurLbtTestSel = -1;
        public double gGwCwInfPathloss;
        /// <summary>
        /// The CW target PER starts at 0.2 in both the tested and testing copies.
        /// </summary>
        public double gGwCwInfTestedTargetPer = 0.2;
        public double gGwCwInfTestingTargetPer = 0.2;
        public double gGwCwPathloss;
        public int gGwCwTestedPkt;
        public int gGwCwTestedPlSize;
        public int gGwCwTestingPkt;
        public int gGwCwTestingPlSize;
        public double gGwFofsPathloss;
        public int gGwFofsTestedPkt;
        public int gGwFofsTestedPlSize;
        public int gGwFofsTestingPkt;
        /// <summary>
        /// -10 dBm is the top of the 131-step RSSI range.
        /// </summary>
        public double gGwNrtRssiStopPow = -10;
        public int gGwNrt_CW_Tested_flag;
        public int gGwNrt_FTol_Tested_flag;
        public int gGwNrt_Rssi_Tested_flag;
        public int gGwNrt_Sens_Tested_flag;
        public int gGwNrt_TxTable_Tested_flag;
        public int gGwPERTestedPkt;
        public int gGwPERTestedPlSize;
        public int gGwPERTestingPkt;
        public double gGwRssiPathloss;
        public int gGwRssiTestedPkt;
        public int gGwRssiTestingPkt;
        public int gGwRssiTestingPlSize;
        public int gGwSENSTestedPkt;
        public int gGwSENSTestingPkt;
        public double gGwSensPathloss;
        /// <summary>
        /// The point count is a float, while the start (13) and step (1) are double.
        /// </summary>
        public float gGwTxpowTestedPNums = 8;
        public int gGwTxpowTestedPkt;
        public double gGwTxpowTestedPstart = 13;
        public double gGwTxpowTestedPstep = 1;
        public int gGwTxpowTestingPkt;
        public double gGwTxtablePathloss;
        public int gGwtNrtUsSbIndex;
        public double gRssiAvgLin;
        /// <summary>
        /// Max starts at -10000 and min at 10000, the reverse of any reading.
        /// </summary>
        public double gRssiMaxLin = -10000;
        public double gRssiMinLin = 10000;
        public int gRxpkCnt;
        public int gSkipGWtest_per_item;
        public double gSnrAvgLin;
        /// <summary>
        /// The same reversed start is used for the SNR max and min.
        /// </summary>
        public double gSnrMaxLin = -10000;
        public double gSnrMinLin = 10000;
        public int num_gwt_nrt_testing_fidx;
        /// <summary>
        /// int flags, one per NRT table, all 0 until set.
        /// </summary>
        public int read_gwt_nrt_cwinf_data_done;
        public int read_gwt_nrt_per_data_done;
        public int read_gwt_nrt_per_fofs_data_done;
        public int read_gwt_nrt_rssi_data_done;
        public int read_gwt_nrt_sens_data_done;
        public int read_gwt_nrt_txtbl_data_done;

        // ----------------------------------------------------------------------------------------
        // Relay (WOR) defaults per region and wake-up channel: frequency, ACK frequency and the
        // data-rate list of the channel's combo box. No source gives their values: the frequencies
        // start at zero and a null list leaves the combo box as it is.
        // ----------------------------------------------------------------------------------------
        public decimal WOR_0_FREQ_DEFALT_EU868;
        public decimal WOR_0_ACK_FREQ_DEFALT_EU868;
        /// <summary>
        /// The data-rate list is a string array, null until assigned.
        /// </summary>
        public string[] WOR_0_DR_DEFAULT_IDX_EU868;
        public decimal WOR_0_FREQ_DEFALT_EU433;
        public decimal WOR_0_ACK_FREQ_DEFALT_EU433;
        public string[] WOR_0_DR_DEFAULT_IDX_EU433;
        public decimal WOR_0_FREQ_DEFALT_US915;
        public decimal WOR_0_ACK_FREQ_DEFALT_US915;
        public string[] WOR_0_DR_DEFAULT_IDX_US915;
        public decimal WOR_0_FREQ_DEFALT_AU915;
        public decimal WOR_0_ACK_FREQ_DEFALT_AU915;
        public string[] WOR_0_DR_DEFAULT_IDX_AU915;
        public decimal WOR_0_FREQ_DEFALT_CN470;
        public decimal WOR_0_ACK_FREQ_DEFALT_CN470;
        public string[] WOR_0_DR_DEFAULT_IDX_CN470;
        public decimal WOR_0_FREQ_DEFALT_KR920;
        public decimal WOR_0_ACK_FREQ_DEFALT_KR920;
        public string[] WOR_0_DR_DEFAULT_IDX_KR920;
        /// <summary>
        /// AS923 has four entries, 1 to 4, so each wake-up channel lists 12 regions against the
        /// nine REGION_ numbers.
        /// </summary>
        public decimal WOR_0_FREQ_DEFALT_AS923_1;
        public decimal WOR_0_ACK_FREQ_DEFALT_AS923_1;
        public string[] WOR_0_DR_DEFAULT_IDX_AS923_1;
        public decimal WOR_0_FREQ_DEFALT_AS923_2;
        public decimal WOR_0_ACK_FREQ_DEFALT_AS923_2;
        public string[] WOR_0_DR_DEFAULT_IDX_AS923_2;
        public decimal WOR_0_FREQ_DEFALT_AS923_3;
        public decimal WOR_0_ACK_FREQ_DEFALT_AS923_3;
        public string[] WOR_0_DR_DEFAULT_IDX_AS923_3;
        public decimal WOR_0_FREQ_DEFALT_AS923_4;
        public decimal WOR_0_ACK_FREQ_DEFALT_AS923_4;
        public string[] WOR_0_DR_DEFAULT_IDX_AS923_4;
        public decimal WOR_0_FREQ_DEFALT_IN865;
        public decimal WOR_0_ACK_FREQ_DEFALT_IN865;
        public string[] WOR_0_DR_DEFAULT_IDX_IN865;
        public decimal WOR_0_FREQ_DEFALT_RU864;
        public decimal WOR_0_ACK_FREQ_DEFALT_RU864;
        public string[] WOR_0_DR_DEFAULT_IDX_RU864;
        /// <summary>
        /// Channel 1 repeats channel 0's layout, region for region.
        /// </summary>
        public decimal WOR_1_FREQ_DEFALT_EU868;
        public decimal WOR_1_ACK_FREQ_DEFALT_EU868;
        public string[] WOR_1_DR_DEFAULT_IDX_EU868;
        public decimal WOR_1_FREQ_DEFALT_EU433;
        public decimal WOR_1_ACK_FREQ_DEFALT_EU433;
        public string[] WOR_1_DR_DEFAULT_IDX_EU433;
        public decimal WOR_1_FREQ_DEFALT_US915;
        public decimal WOR_1_ACK_FREQ_DEFALT_US915;
        public string[] WOR_1_DR_DEFAULT_IDX_US915;
        public decimal WOR_1_FREQ_DEFALT_AU915;
        public decimal WOR_1_ACK_FREQ_DEFALT_AU915;
        public string[] WOR_1_DR_DEFAULT_IDX_AU915;
        public decimal WOR_1_FREQ_DEFALT_CN470;
        public decimal WOR_1_ACK_FREQ_DEFALT_CN470;
        public string[] WOR_1_DR_DEFAULT_IDX_CN470;
        public decimal WOR_1_FREQ_DEFALT_KR920;
        public decimal WOR_1_ACK_FREQ_DEFALT_KR920;
        public string[] WOR_1_DR_DEFAULT_IDX_KR920;
        public decimal WOR_1_FREQ_DEFALT_AS923_1;
        public decimal WOR_1_ACK_FREQ_DEFALT_AS923_1;
        public string[] WOR_1_DR_DEFAULT_IDX_AS923_1;
        public decimal WOR_1_FREQ_DEFALT_AS923_2;
        public decimal WOR_1_ACK_FREQ_DEFALT_AS923_2;
        public string[] WOR_1_DR_DEFAULT_IDX_AS923_2;
        public decimal WOR_1_FREQ_DEFALT_AS923_3;
        public decimal WOR_1_ACK_FREQ_DEFALT_AS923_3;
        public string[] WOR_1_DR_DEFAULT_IDX_AS923_3;
        public decimal WOR_1_FREQ_DEFALT_AS923_4;
        public decimal WOR_1_ACK_FREQ_DEFALT_AS923_4;
        public string[] WOR_1_DR_DEFAULT_IDX_AS923_4;
        public decimal WOR_1_FREQ_DEFALT_IN865;
        public decimal WOR_1_ACK_FREQ_DEFALT_IN865;
        public string[] WOR_1_DR_DEFAULT_IDX_IN865;
        public decimal WOR_1_FREQ_DEFALT_RU864;
        public decimal WOR_1_ACK_FREQ_DEFALT_RU864;
        public string[] WOR_1_DR_DEFAULT_IDX_RU864;

        // ----------------------------------------------------------------------------------------
        // Controls Form1 groups into arrays (moved here from the earlier version's Form1 fields).
        // ----------------------------------------------------------------------------------------
        /// <summary>
        /// Declared without a size: Form1 creates both (NUM_LORA_PERF_TEST entries) in
        /// init_perf_ck, and indexing before then throws NullReferenceException.
        /// </summary>
        public CheckBox[] PerfTestItemCK;
        /// <summary>
        /// Created together with PerfTestItemCK and indexed the same way, by item index.
        /// </summary>
        public Label[] PerfTestItemLB;

        /// <summary>
        /// The START and STOP controls run DR0 to DR9, ten of each. The STOP entries are
        /// TextBoxes, so their values come from parsing text, and int.Parse("") throws
        /// FormatException.
        /// </summary>
        public NumericUpDown[] PerfPerStartVal = new NumericUpDown[10];
        /// <summary>
        /// The criterion controls, one per data rate.
        /// </summary>
        public NumericUpDown[] PerfPerCriVal = new NumericUpDown[10];
        public TextBox[] PerfPerStopStr = new TextBox[10];
        // Clock test power and criterion per data rate (DR0-9).
        public NumericUpDown[] PerfClkPowVal = new NumericUpDown[10];
        public NumericUpDown[] PerfClkCriVal = new NumericUpDown[10];

        /// <summary>
        /// Target, minimum and maximum controls run 00 to 15, sixteen of each, with a CK_PERF_TPOW
        /// and LB_PERF_TPOW for every index. NumericUpDown enforces only its own Minimum and
        /// Maximum, not min ≤ max between two controls.
        /// </summary>
        public NumericUpDown[] PerfPowTargetVal = new NumericUpDown[16];
        /// <summary>
        /// The minimum and maximum controls per step, sixteen each, indexed like the power limit
        /// arrays.
        /// </summary>
        public NumericUpDown[] PerfPowMinVal = new NumericUpDown[16];
        public NumericUpDown[] PerfPowMaxVal = new NumericUpDown[16];

        /// <summary>
        /// The frequency boxes are numbered 0 to 3, while the CK_GW_NRT checkboxes are named F1 to
        /// F4.
        /// </summary>
        public NumericUpDown[] NumGwtNrtFreqVal = new NumericUpDown[4];
        /// <summary>
        /// The form declares 36 CK_GW_NRT boxes: four frequencies, F1 to F4, times nine settings,
        /// SF7 to SF12, SF8_500, SF7_250 and FSK, in GW_SF_IDX order.
        /// </summary>
        public CheckBox[,] CkGwtNrtFreqSf_TRx = new CheckBox[4, 9];
        // PER graph check boxes: DR0-9 twice (RX1 items, then RX2 items).
        public CheckBox[] gCkPerGraph = new CheckBox[20];
        /// <summary>
        /// Twenty flags each, all false at the start.
        /// </summary>
        public bool[] gCkDontDrawPerRx1Rest = new bool[20];
        public bool[] gCkDontDrawPerRx2Rest = new bool[20];

        // ----------------------------------------------------------------------------------------
        // Graph layout (pixels).
        // ----------------------------------------------------------------------------------------
        public int PER_GRAPH_X = 60;
        public int PER_GRAPH_XR = 20;
        public int PER_GRAPH_XE = 20;
        public int PER_GRAPH_Y = 30;
        public int POW_GRAPH_YE = 30;
        /// <summary>
        /// BX_SIZE2 is half of BX_SIZE (3 against 6).
        /// </summary>
        public int BX_SIZE = 6;
        public int BX_SIZE2 = 3;
        public int RSLT_PN_SCRIPT_POS_X = 10;
        public int RSLT_PN_SCRIPT_POS_Y = 5;
        public int PERF_TEST_ITEM_BOX_POS_Y = 30;
        /// <summary>
        /// The gateway graph picture is 800 × 500 pixels.
        /// </summary>
        public int GW_AUTO_PIC_SIZE_W = 800;
        public int GW_AUTO_PIC_SIZE_H = 500;
        public int gGraph_hight;
        public int gDoRefrashPer;
        /// <summary>
        /// Negative starting values, -150 and -140.
        /// </summary>
        public int gPerGraphXRight = -150;
        public int gPerGraphXleft = -140;
        public int gUpdataing_per_graph;
        /// <summary>
        /// 10 pixels along the x axis for each PER step.
        /// </summary>
        public int gXPIX_PER = 10;

        // ----------------------------------------------------------------------------------------
        // Run state.
        // ----------------------------------------------------------------------------------------
        public bool SF56_enabled;
        public bool gProtEuiYes;
        public int gFuotaCerti_NodeIndex;
        public int gFuotaCerti_Title_idx;
        public int gLORA_PERF_DUT_TYPE;
        public int gLORA_PERF_ED_REGION;
        public int gLORA_PERF_GW_REGION;
        public int gPERF_EMU_CNT;
        public int gPERF_EMU_ERR;
        public int gPERF_EMU_ITR;
        public int gPerfPerTestItemIdx;
        public int gPerfSelectedImemCnt;
        public int gPerfTestReportSel;
        public int gPerfTestedRegion;
        public int gPerfTestingImemCnt;
        public int gProtAdrOnOff;
        public int gProtAsChMode;
        /// <summary>
        /// The decimal fields here use the type of NumericUpDown.Value, so copying between them and
        /// the controls needs no cast.
        /// </summary>
        public decimal gProtBeaconFreq;
        public decimal gProtBeaconLat;
        public decimal gProtBeaconLon;
        public decimal gProtBeaconPingPeri;
        public decimal gProtBeaconTo;
        public int gProtChGroup;
        public int gProtClaaMode;
        public int gProtClassbPeriodicDl;
        public int gProtCnChPlan;
        public int gProtDlSlot;
        public decimal gProtGwCnt;
        public decimal gProtGwDay;
        public decimal gProtGwHour;
        public decimal gProtGwMin;
        public decimal gProtGwMonth;
        public decimal gProtGwSec;
        public int gProtGwUlDr;
        public decimal gProtGwUlFport;
        public decimal gProtGwUlInterval;
        public int gProtGwUlPeriod;
        public decimal gProtGwUlPlSize;
        public decimal gProtGwYear;
        public decimal gProtLinkMargin;
        public int gProtMacCR;
        public decimal gProtMacRspBat;
        public int gProtMacRspFld;
        public int gProtMacRspSlot;
        public decimal gProtNetId;
        public int gProtNwType;
        public int gProtOp;
        public int gProtOtaaAbp;
        public decimal gProtPingFreq;
        public decimal gProtPingTo;
        /// <summary>
        /// Five mask words, 0 to 4, like gChMask_US_0 to _4.
        /// </summary>
        public decimal gProtRfChMask0;
        public decimal gProtRfChMask1;
        public decimal gProtRfChMask2;
        public decimal gProtRfChMask3;
        public decimal gProtRfChMask4;
        public decimal gProtRfFreqOff;
        public decimal gProtRfPathloss;
        public int gProtRfRxGainAuto;
        public int gProtRfRxinitGIdx;
        public decimal gProtRfSysclkOff;
        public decimal gProtRfTimeOff;
        public decimal gProtRfTxPow;
        public decimal gProtRx1DrOfs;
        public int gProtRx2Dr;
        public decimal gProtRxDly;
        /// <summary>
        /// 0 until a MAC command is set.
        /// </summary>
        public int gSetMacCmd_Flag;
    }
}
