/*
 * certCtrl holds the state of one certification test family: a 1.0.2/1.0.3 region (EU, US, AS,
 * KR, SKT, IN), one of the 1.0.4 groups (ALL, ReTX, SIMIL, APACK, EDUR), class B, class C, or the
 * FUOTA certification. Form1 keeps six of them (myCertRg, myCertRgReTX, myCertRgSimil,
 * myCertRgApack, myCertRgEdur, myCertFt). Each object works on the item tree the view builds:
 * Nodes[0] is the root, its children are the titles (Name holding the title code and "TITLE"),
 * and the titles' children are the test items. Items are numbered from 1 in tree order; index 0
 * of every per-item array is unused. The object keeps per item the result, the tested and the
 * estimated time, the check state and the names used for report files and ini keys, plus the
 * selection in the tree and the per-region test parameters. It checks items (ADR/option rules
 * for the regions, the region rule for the 1.0.4 groups), colours the tree from the results and
 * marks the item under test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PritaVel
{
    public class certCtrl
    {
        #region Certification ids and result codes (the values of Form1's CERTI_ENUM_* and TESTED_*)
        private const int CERTI_ENUM_EU = 0;
        private const int CERTI_ENUM_US = 1;
        private const int CERTI_ENUM_AS = 2;
        private const int CERTI_ENUM_KR = 3;
        private const int CERTI_ENUM_IN = 4;
        private const int CERTI_ENUM_SK = 5;
        private const int CERTI_ENUM_ALL = 6;
        private const int CERTI_ENUM_FUOTA = 7;
        private const int CERTI_ENUM_ALL_RETX = 13;
        private const int CERTI_ENUM_ALL_SIMIL = 14;
        private const int CERTI_ENUM_CLS_B = 15;
        private const int CERTI_ENUM_CLS_C = 16;
        private const int CERTI_ENUM_ALL_APACK = 17;
        private const int CERTI_ENUM_ALL_EDUR = 18;

        private const int TESTED_NO = 0;
        private const int TESTED_PASS = 1;
        private const int TESTED_FAIL = -1;

        /// <summary>
        /// Appended to an item's text while it is tested; Form1 removes the same text
        /// (rwc.CERT_TESTING_NOW_STR) when the item is done.
        /// </summary>
        private const string CERT_TESTING_NOW_STR = " - Testing";
        #endregion

        #region Identity and the view's controls
        public int IdNum;
        public string RegionStr;
        public string cert_ver;
        public TreeView Tree;
        public Label Label_selected;
        public Button RunBtn;
        /// <summary>
        /// The tree's expand/collapse button; its text follows the keypad + and - keys.
        /// </summary>
        private Button ExtBtn;
        #endregion

        #region Items (index 0 unused)
        /// <summary>
        /// Number of items plus one, so valid item indexes run from 1 to num_cert_items - 1.
        /// </summary>
        public int num_cert_items;
        /// <summary>
        /// The text an item is found by: the item node's Text for the EU tree and its Name for
        /// every other tree. Entries with no item hold "NONE".
        /// </summary>
        public string[] test_item_short_str;
        /// <summary>
        /// The item node's Name, trimmed; it names the item's result files and ini keys.
        /// </summary>
        public string[] item_name_full_str;
        /// <summary>
        /// Indexed by item for US and IN (the item's text) and by title for the others (the
        /// title's text).
        /// </summary>
        public string[] test_purpose;
        /// <summary>
        /// The title (position under Nodes[0]) each item sits under.
        /// </summary>
        public int[] item_category;
        /// <summary>
        /// Row n - 1 holds item n's title position and its position under that title.
        /// </summary>
        public int[,] Sub_idx_vs_cate;
        /// <summary>
        /// Number of items under each title.
        /// </summary>
        public int[] Sub_items_num;
        public bool[] ck_testing_items;
        /// <summary>
        /// Added to an item index to give the case number sent to the tester.
        /// </summary>
        public int region_offset = 0;

        private TreeNode[] item_node;
        private Dictionary<TreeNode, int> item_index = new Dictionary<TreeNode, int>();
        #endregion

        #region Results and times
        public int[] TestResult;
        public int[] ItemTestedTime;
        public int[] ItemTestEstiTime;
        public int ItemTestingTime = 0;
        public int TotalElsTime = 0;
        public int TotalEstTime = 0;
        public int TestDoneTime = 0;
        public int SelCnt = 0;
        public int TestingCnt = 0;
        public bool tested_flag = false;
        public string TestBeginDate = "";
        public string TestFinishDate = "";
        public string ElapsedTimeStr = "";
        #endregion

        #region Selection in the tree
        public int Title_idx = 0;
        public int NodeLevel = 0;
        public int NodeIndex = 0;
        #endregion

        #region Item and title indexes of the items that take parameters (0 in the other families)
        public int EU_CERTI_04_1c, EU_CERTI_05_9a, EU_CERTI_05_9b, EU_CERTI_05_9c;

        public int US_CERTI_02_04, US_CERTI_03_04, US_CERTI_07_01, US_CERTI_08_01, US_CERTI_10_01, US_CERTI_11_01;

        public int AS_CERTI_04_01, AS_CERTI_04_02;
        public int AS_CERTI_16_01, AS_CERTI_16_02, AS_CERTI_16_03, AS_CERTI_16_04, AS_CERTI_16_05;
        public int AS_CERTI_17_01, AS_CERTI_17_02, AS_CERTI_17_03, AS_CERTI_17_04, AS_CERTI_17_05, AS_CERTI_17_06, AS_CERTI_17_07;

        public int KR_CERTI_05_01, KR_CERTI_05_02;
        public int KR_CERTI_14_01, KR_CERTI_14_02, KR_CERTI_14_03, KR_CERTI_14_04, KR_CERTI_14_05, KR_CERTI_14_06;
        public int KR_CERTI_15_01, KR_CERTI_15_02, KR_CERTI_15_03, KR_CERTI_15_04, KR_CERTI_15_05;

        public int IN_CERTI_05_04, IN_CERTI_13_01, IN_CERTI_14_01;
        /// <summary>
        /// Title indexes (not item indexes) of the IN titles whose parameters are PER settings.
        /// </summary>
        public int IN_CERTI_RX_PER_5_4, IN_CERTI_RX1_PER_13, IN_CERTI_RX1_PER_14;

        public int SKT_CERTI_18_01, SKT_CERTI_18_02, SKT_CERTI_18_03, SKT_CERTI_18_04, SKT_CERTI_18_05, SKT_CERTI_18_06;
        public int SKT_CERTI_19_01, SKT_CERTI_19_02, SKT_CERTI_19_03, SKT_CERTI_19_04, SKT_CERTI_19_05, SKT_CERTI_19_06;
        public int SKT_CERTI_20_01, SKT_CERTI_20_02, SKT_CERTI_20_03, SKT_CERTI_20_04, SKT_CERTI_20_05, SKT_CERTI_20_06, SKT_CERTI_20_07;
        public int SKT_CERTI_21_01, SKT_CERTI_22_01, SKT_CERTI_23_01, SKT_CERTI_24_01, SKT_CERTI_25_01, SKT_CERTI_26_01, SKT_CERTI_27_01;
        /// <summary>
        /// Title indexes of the SKT titles with the RX1 PER, RX2 PER and TX power parameters.
        /// </summary>
        public int CERT_SKT_PER_RX1_IDX, CERT_SKT_PER_RX2_IDX, CERT_SKT_POW_IDX;

        public int FUOTA_CERTI_01_01, FUOTA_CERTI_01_02, FUOTA_CERTI_02_01, FUOTA_CERTI_02_02, FUOTA_CERTI_02_03;
        public int FUOTA_CERTI_03_01, FUOTA_CERTI_03_02, FUOTA_CERTI_04_01, FUOTA_CERTI_05_01;
        #endregion

        #region Test parameters (startup values as in the earlier version)
        public double EU_CERTI_RX12_TARGET_POW = -30;
        public double EU_CERTI_RX12_TARGET_PER = 0.05;
        public int EU_CERTI_RX12_PACKET_NUM = 60;
        public double EU_CERTI_RX12_TARGET_POW_BACKUP = -30;
        public double EU_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
        public int EU_CERTI_RX12_PACKET_NUM_BACKUP = 60;

        public double AS_CERTI_RX12_TARGET_POW = -30;
        public double AS_CERTI_RX12_TARGET_PER = 0.05;
        public int AS_CERTI_RX12_PACKET_NUM = 60;
        public double AS_CERTI_RX12_TARGET_POW_BACKUP = -30;
        public double AS_CERTI_RX12_TARGET_PER_BACKUP = 0.05;
        public int AS_CERTI_RX12_PACKET_NUM_BACKUP = 60;

        public double KR_CERTI_RX12_TARGET_POW = -30;
        public double KR_CERTI_RX12_TARGET_PER = 0.05;
        public int KR_CERTI_RX12_PACKET_NUM = 60;

        public double IN_CERTI_RX12_TARGET_POW = -30;
        public double IN_CERTI_RX12_TARGET_PER = 0.05;
        public int IN_CERTI_RX12_PACKET_NUM = 60;

        public int US_CERTI_02_04_RCV_DELAY = 2;
        public int US_CERTI_07_01_RX1_DR_OFS = 1;
        public int US_CERTI_07_01_RX2_DR = 0;
        public int US_CERTI_07_01_RX2_FRQ_IDX = 1;
        public int US_CERTI_08_01_RCV_DELAY = 2;
        public int US_CERTI_RX12_TARGET_POW = -30;
        public double US_CERTI_RX12_TARGET_PER = 0.05;
        public int US_CERTI_RX12_PACKET_NUM = 60;

        /// <summary>
        /// SKT RX1 (title 17) and RX2 (title 18) PER settings: one target power per DR0 to DR5.
        /// </summary>
        public double[] SK_CERTI_17_TARGET_POW = new double[6];
        public double[] SK_CERTI_18_TARGET_POW = new double[6];
        public double[] SK_CERTI_17_TARGET_POW_BACKUP = new double[6];
        public double[] SK_CERTI_18_TARGET_POW_BACKUP = new double[6];
        public double SK_CERTI_17_TARGET_PER = 0.1;
        public int SK_CERTI_17_PACKET_NUM = 100;
        public double SK_CERTI_18_TARGET_PER = 0.1;
        public int SK_CERTI_18_PACKET_NUM = 100;
        public double SK_CERTI_17_TARGET_PER_BACKUP = 0.1;
        public int SK_CERTI_17_PACKET_NUM_BACKUP = 100;
        public double SKT_CERTI_18_TARGET_PER_BACKUP = 0.1;
        public int SK_CERTI_18_PACKET_NUM_BACKUP = 100;
        /// <summary>
        /// SKT TX power criteria (title 19): a minimum and a maximum for each of eight cases.
        /// </summary>
        public double[] SK_CERTI_POW_MIN = new double[8];
        public double[] SK_CERTI_POW_MAX = new double[8];
        public double[] SK_CERTI_POW_MIN_BACKUP = new double[8];
        public double[] SK_CERTI_POW_MAX_BACKUP = new double[8];
        #endregion

        /// <summary>
        /// Builds the object over the view's tree: the items are taken from the tree as it is now,
        /// with their check states, and every result starts as not tested. The rich text box is
        /// taken for the callers' sake and not used here.
        /// </summary>
        public certCtrl(int id, string region, TreeView tree, Label selected, string ver, Button ext_btn, Button run_btn, RichTextBox rtb)
        {
            IdNum = id;
            RegionStr = region;
            Tree = tree;
            Label_selected = selected;
            cert_ver = ver;
            ExtBtn = ext_btn;
            RunBtn = run_btn;

            build_item_tables();
            set_param_item_indexes();
        }

        /// <summary>
        /// ALL, ReTX, SIMIL, APACK, EDUR, class B and class C: the 1.0.4 trees, whose items are
        /// found by name and greyed by the region rule.
        /// </summary>
        private bool is_all_family()
        {
            return IdNum == CERTI_ENUM_ALL || IdNum == CERTI_ENUM_ALL_RETX || IdNum == CERTI_ENUM_ALL_SIMIL
                || IdNum == CERTI_ENUM_ALL_APACK || IdNum == CERTI_ENUM_ALL_EDUR
                || IdNum == CERTI_ENUM_CLS_B || IdNum == CERTI_ENUM_CLS_C;
        }

        /// <summary>
        /// Walks root, titles and items. A region's items get the numbers of its fixed layout
        /// (get_cert_tested_item_index), so a position the layout does not know is left out; the
        /// 1.0.4 trees, class B/C and any other tree are numbered in tree order.
        /// </summary>
        private void build_item_tables()
        {
            List<int[]> pos = new List<int[]>();
            List<TreeNode> nodes = new List<TreeNode>();
            int title_num = 0;
            int seq = 0;
            int max_n = 0;

            if (Tree.Nodes.Count > 0)
            {
                TreeNode root = Tree.Nodes[0];
                title_num = root.Nodes.Count;
                for (int t = 0; t < title_num; t++)
                {
                    for (int s = 0; s < root.Nodes[t].Nodes.Count; s++)
                    {
                        int n = is_all_family() ? ++seq : get_cert_tested_item_index(t, s);
                        if (n <= 0)
                            continue;
                        pos.Add(new int[] { n, t, s });
                        nodes.Add(root.Nodes[t].Nodes[s]);
                        max_n = Math.Max(max_n, n);
                    }
                }
            }

            num_cert_items = max_n + 1;
            test_item_short_str = new string[num_cert_items];
            item_name_full_str = new string[num_cert_items];
            test_purpose = new string[Math.Max(num_cert_items, title_num)];
            item_category = new int[num_cert_items];
            Sub_idx_vs_cate = new int[max_n, 2];
            Sub_items_num = new int[title_num];
            ck_testing_items = new bool[num_cert_items];
            item_node = new TreeNode[num_cert_items];
            TestResult = new int[num_cert_items];
            ItemTestedTime = new int[num_cert_items];
            ItemTestEstiTime = new int[num_cert_items];

            for (int i = 0; i < num_cert_items; i++)
            {
                test_item_short_str[i] = "NONE";
                item_name_full_str[i] = "NONE";
                TestResult[i] = TESTED_NO;
            }
            for (int i = 0; i < test_purpose.Length; i++)
            {
                test_purpose[i] = "";
            }
            for (int t = 0; t < title_num; t++)
            {
                Sub_items_num[t] = Tree.Nodes[0].Nodes[t].Nodes.Count;
                if (IdNum != CERTI_ENUM_US && IdNum != CERTI_ENUM_IN)
                    test_purpose[t] = Tree.Nodes[0].Nodes[t].Text;
            }

            for (int k = 0; k < pos.Count; k++)
            {
                int n = pos[k][0];
                TreeNode node = nodes[k];
                item_node[n] = node;
                item_index[node] = n;
                item_category[n] = pos[k][1];
                Sub_idx_vs_cate[n - 1, 0] = pos[k][1];
                Sub_idx_vs_cate[n - 1, 1] = pos[k][2];
                test_item_short_str[n] = (IdNum == CERTI_ENUM_EU) ? node.Text : node.Name;
                item_name_full_str[n] = node.Name.Trim();
                ck_testing_items[n] = node.Checked;
                if (IdNum == CERTI_ENUM_US || IdNum == CERTI_ENUM_IN)
                    test_purpose[n] = node.Text;
            }
        }

        /// <summary>
        /// Sets the item and title indexes of the items that take parameters, for this object's
        /// family only.
        /// </summary>
        private void set_param_item_indexes()
        {
            if (IdNum == CERTI_ENUM_EU)
            {
                EU_CERTI_04_1c = get_cert_tested_item_index(3, 3);
                EU_CERTI_05_9a = get_cert_tested_item_index(4, 17);
                EU_CERTI_05_9b = get_cert_tested_item_index(4, 18);
                EU_CERTI_05_9c = get_cert_tested_item_index(4, 19);
            }
            else if (IdNum == CERTI_ENUM_US)
            {
                US_CERTI_02_04 = get_cert_tested_item_index(1, 3);
                US_CERTI_03_04 = get_cert_tested_item_index(2, 3);
                US_CERTI_07_01 = get_cert_tested_item_index(6, 0);
                US_CERTI_08_01 = get_cert_tested_item_index(7, 0);
                US_CERTI_10_01 = get_cert_tested_item_index(9, 0);
                US_CERTI_11_01 = get_cert_tested_item_index(10, 0);
            }
            else if (IdNum == CERTI_ENUM_AS)
            {
                AS_CERTI_04_01 = get_cert_tested_item_index(3, 0);
                AS_CERTI_04_02 = get_cert_tested_item_index(3, 1);
                AS_CERTI_16_01 = get_cert_tested_item_index(15, 0);
                AS_CERTI_16_02 = get_cert_tested_item_index(15, 1);
                AS_CERTI_16_03 = get_cert_tested_item_index(15, 2);
                AS_CERTI_16_04 = get_cert_tested_item_index(15, 3);
                AS_CERTI_16_05 = get_cert_tested_item_index(15, 4);
                AS_CERTI_17_01 = get_cert_tested_item_index(16, 0);
                AS_CERTI_17_02 = get_cert_tested_item_index(16, 1);
                AS_CERTI_17_03 = get_cert_tested_item_index(16, 2);
                AS_CERTI_17_04 = get_cert_tested_item_index(16, 3);
                AS_CERTI_17_05 = get_cert_tested_item_index(16, 4);
                AS_CERTI_17_06 = get_cert_tested_item_index(16, 5);
                AS_CERTI_17_07 = get_cert_tested_item_index(16, 6);
            }
            else if (IdNum == CERTI_ENUM_KR)
            {
                KR_CERTI_05_01 = get_cert_tested_item_index(4, 0);
                KR_CERTI_05_02 = get_cert_tested_item_index(4, 1);
                KR_CERTI_14_01 = get_cert_tested_item_index(13, 0);
                KR_CERTI_14_02 = get_cert_tested_item_index(13, 1);
                KR_CERTI_14_03 = get_cert_tested_item_index(13, 2);
                KR_CERTI_14_04 = get_cert_tested_item_index(13, 3);
                KR_CERTI_14_05 = get_cert_tested_item_index(13, 4);
                KR_CERTI_14_06 = get_cert_tested_item_index(13, 5);
                KR_CERTI_15_01 = get_cert_tested_item_index(14, 0);
                KR_CERTI_15_02 = get_cert_tested_item_index(14, 1);
                KR_CERTI_15_03 = get_cert_tested_item_index(14, 2);
                KR_CERTI_15_04 = get_cert_tested_item_index(14, 3);
                KR_CERTI_15_05 = get_cert_tested_item_index(14, 4);
            }
            else if (IdNum == CERTI_ENUM_IN)
            {
                IN_CERTI_05_04 = get_cert_tested_item_index(2, 3);
                IN_CERTI_13_01 = get_cert_tested_item_index(10, 0);
                IN_CERTI_14_01 = get_cert_tested_item_index(11, 0);
                IN_CERTI_RX_PER_5_4 = 2;
                IN_CERTI_RX1_PER_13 = 10;
                IN_CERTI_RX1_PER_14 = 11;
            }
            else if (IdNum == CERTI_ENUM_SK)
            {
                SKT_CERTI_18_01 = get_cert_tested_item_index(17, 0);
                SKT_CERTI_18_02 = get_cert_tested_item_index(17, 1);
                SKT_CERTI_18_03 = get_cert_tested_item_index(17, 2);
                SKT_CERTI_18_04 = get_cert_tested_item_index(17, 3);
                SKT_CERTI_18_05 = get_cert_tested_item_index(17, 4);
                SKT_CERTI_18_06 = get_cert_tested_item_index(17, 5);
                SKT_CERTI_19_01 = get_cert_tested_item_index(18, 0);
                SKT_CERTI_19_02 = get_cert_tested_item_index(18, 1);
                SKT_CERTI_19_03 = get_cert_tested_item_index(18, 2);
                SKT_CERTI_19_04 = get_cert_tested_item_index(18, 3);
                SKT_CERTI_19_05 = get_cert_tested_item_index(18, 4);
                SKT_CERTI_19_06 = get_cert_tested_item_index(18, 5);
                SKT_CERTI_20_01 = get_cert_tested_item_index(19, 0);
                SKT_CERTI_20_02 = get_cert_tested_item_index(19, 1);
                SKT_CERTI_20_03 = get_cert_tested_item_index(19, 2);
                SKT_CERTI_20_04 = get_cert_tested_item_index(19, 3);
                SKT_CERTI_20_05 = get_cert_tested_item_index(19, 4);
                SKT_CERTI_20_06 = get_cert_tested_item_index(19, 5);
                SKT_CERTI_20_07 = get_cert_tested_item_index(19, 6);
                SKT_CERTI_21_01 = get_cert_tested_item_index(20, 0);
                SKT_CERTI_22_01 = get_cert_tested_item_index(21, 0);
                SKT_CERTI_23_01 = get_cert_tested_item_index(22, 0);
                SKT_CERTI_24_01 = get_cert_tested_item_index(23, 0);
                SKT_CERTI_25_01 = get_cert_tested_item_index(24, 0);
                SKT_CERTI_26_01 = get_cert_tested_item_index(25, 0);
                SKT_CERTI_27_01 = get_cert_tested_item_index(26, 0);
                CERT_SKT_PER_RX1_IDX = 17;
                CERT_SKT_PER_RX2_IDX = 18;
                CERT_SKT_POW_IDX = 19;
            }
            else if (IdNum == CERTI_ENUM_FUOTA)
            {
                FUOTA_CERTI_01_01 = get_cert_tested_item_index(0, 0);
                FUOTA_CERTI_01_02 = get_cert_tested_item_index(0, 1);
                FUOTA_CERTI_02_01 = get_cert_tested_item_index(1, 0);
                FUOTA_CERTI_02_02 = get_cert_tested_item_index(1, 1);
                FUOTA_CERTI_02_03 = get_cert_tested_item_index(1, 2);
                FUOTA_CERTI_03_01 = get_cert_tested_item_index(2, 0);
                FUOTA_CERTI_03_02 = get_cert_tested_item_index(2, 1);
                FUOTA_CERTI_04_01 = get_cert_tested_item_index(3, 0);
                FUOTA_CERTI_05_01 = get_cert_tested_item_index(4, 0);
            }
        }

        /// <summary>
        /// Clears every item's result and tested time, the totals, the dates and the tested flag.
        /// </summary>
        public void reset_tested_all_cert_data()
        {
            for (int i = 0; i < num_cert_items; i++)
            {
                TestResult[i] = TESTED_NO;
                ItemTestedTime[i] = 0;
            }
            TotalElsTime = 0;
            TestDoneTime = 0;
            tested_flag = false;
            TestBeginDate = "";
            TestFinishDate = "";
            ElapsedTimeStr = "";
        }

        /// <summary>
        /// Sets the tree's nodes back to black with the fixed reset of this family's tree.
        /// </summary>
        public void set_cert_item_black()
        {
            if (IdNum == CERTI_ENUM_EU) set_eu_cert_item_black(Tree);
            else if (IdNum == CERTI_ENUM_US) set_us_cert_item_black(Tree);
            else if (IdNum == CERTI_ENUM_AS) Module1.set_as_cert_item_black(Tree);
            else if (IdNum == CERTI_ENUM_KR) set_kr_cert_item_black(Tree);
            else if (IdNum == CERTI_ENUM_IN) Module1.set_in_cert_item_black(Tree);
            else if (IdNum == CERTI_ENUM_SK) set_sk_cert_item_black(Tree);
            else if (IdNum == CERTI_ENUM_FUOTA) set_fuota_cert_item_black(Tree);
            else set_all_cert_item_black(Tree);
        }

        /// <summary>
        /// Index of the first item whose short text str contains, or 0.
        /// </summary>
        public int get_index_using_short_str(string str)
        {
            for (int n = 1; n < num_cert_items; n++)
            {
                if (str.Contains(test_item_short_str[n]))
                    return n;
            }
            return 0;
        }

        /// <summary>
        /// Title index for a node Name, by the codes of this family's titles.
        /// </summary>
        public int get_title_idx_using_node_str(string node_str)
        {
            if (IdNum == CERTI_ENUM_EU) return get_eu_title_idx(node_str);
            else if (IdNum == CERTI_ENUM_US) return get_us_title_idx(node_str);
            else if (IdNum == CERTI_ENUM_AS) return get_as_title_idx(node_str);
            else if (IdNum == CERTI_ENUM_KR) return get_kr_title_idx(node_str);
            else if (IdNum == CERTI_ENUM_IN) return get_in_title_idx(node_str);
            else if (IdNum == CERTI_ENUM_SK) return get_sk_title_idx(node_str);
            else if (IdNum == CERTI_ENUM_FUOTA) return get_fuota_title_idx(node_str);
            else return get_all_title_idx(node_str);
        }

        /// <summary>
        /// Records an item node's check state in ck_testing_items; other nodes are ignored.
        /// </summary>
        private void record_item_check(TreeNode node)
        {
            int n;
            if (item_index.TryGetValue(node, out n))
                ck_testing_items[n] = node.Checked;
        }

        /// <summary>
        /// Counts the checked items into SelCnt and sums their estimated times into TotalEstTime.
        /// </summary>
        private void countup_sel_num_certi_test()
        {
            int cnt = 0, est = 0;
            for (int n = 1; n < num_cert_items; n++)
            {
                if (ck_testing_items[n])
                {
                    cnt++;
                    est += ItemTestEstiTime[n];
                }
            }
            SelCnt = cnt;
            TotalEstTime = est;
        }

        /// <summary>
        /// The text a region's ADR items have in their Name (the 1.0.2/1.0.3 trees), or null.
        /// </summary>
        private string get_adr_item_code()
        {
            if (IdNum == CERTI_ENUM_EU) return "5_08";
            else if (IdNum == CERTI_ENUM_US) return "9_";
            else if (IdNum == CERTI_ENUM_AS) return "15_";
            else if (IdNum == CERTI_ENUM_KR) return "17_";
            else if (IdNum == CERTI_ENUM_SK) return "10_";
            else if (IdNum == CERTI_ENUM_IN) return "12_";
            return null;
        }

        /// <summary>
        /// The 1.0.2/1.0.3 rule: ADR items are usable only with ADR on, and optional items (Text
        /// holding "Optional" in EU, "Option" elsewhere) only with the optional data rates on;
        /// otherwise they are grayed and forced unchecked. FUOTA and the 1.0.4 trees have no such
        /// items.
        /// </summary>
        private void gate_adr_opt_item(TreeNode node, bool adr, bool opt_dr)
        {
            string adr_code = get_adr_item_code();
            if (adr_code == null)
                return;

            if (node.Name.Contains(adr_code))
            {
                node.ForeColor = adr ? Color.Black : Color.Gray;
                node.Checked = adr ? node.Checked : false;
            }
            // The EU branch matches "Optional", while the other regions match the shorter
            // "Option".
            if (node.Text.Contains((IdNum == CERTI_ENUM_EU) ? "Optional" : "Option"))
            {
                node.ForeColor = opt_dr ? Color.Black : Color.Gray;
                node.Checked = opt_dr ? node.Checked : false;
            }
        }

        /// <summary>
        /// Pushes a parent's check state down the whole subtree. Every child first takes the
        /// requested state; the family's rule may only turn it off, never on, and the result is
        /// then recorded for the item. all_items (the APACK and EDUR trees) turns the 1.0.4 region
        /// rule off.
        /// </summary>
        public void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked, string ver, string region, string otaa, bool adr, bool opt_dr, bool all_items)
        {
            bool true_data = true;

            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;

                if (is_all_family())
                {
                    bool bflg = false;

                    // True means the item does not apply to the current region and OTAA/ABP mode;
                    // such a node is grayed and unchecked.
                    bflg = all_items ? false : get_disable_item_in_all_certi(region, node, otaa);

                    // When the rule returns false the existing color is kept, so a node already
                    // gray stays gray, and the next line keeps it unchecked.
                    node.ForeColor = bflg ? Color.Gray : node.ForeColor;
                    node.Checked =
                        ((bflg == true_data) || (node.ForeColor == Color.Gray)) ? false : node.Checked;
                }
                else
                {
                    gate_adr_opt_item(node, adr, opt_dr);
                }
                record_item_check(node);

                // The recursion passes the requested nodeChecked, not this child's gated state, so
                // grandchildren of a child that was forced off can still end up checked.
                if (node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(node, nodeChecked, ver, region, otaa, adr, opt_dr, all_items);
                }
            }
        }

        /// <summary>
        /// Handles AfterCheck for this object's tree. It recounts the selection into SelCnt and
        /// TotalEstTime and writes it to Label_selected as "Selected:m".
        /// </summary>
        public void cert_chk_item_act(TreeViewEventArgs e, TreeView TREE, string ver, string region, string otaa, bool adr, bool opt_dr, bool all_items)
        {
            // Setting TreeNode.Checked from code raises AfterCheck again with Action Unknown, so
            // the cascade and the forced unchecks below re-enter this method; this guard lets
            // those re-entries only recount, instead of cascading and gating again.
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node.Nodes.Count > 0)
                {
                    // Children are cascaded before this node is gated, so they receive the
                    // operator's requested state even if the node itself is then forced off by
                    // the ADR or option rule.
                    CheckAllChildNodes(e.Node, e.Node.Checked, ver, region, otaa, adr, opt_dr, all_items);
                }

                if (is_all_family())
                {
                    bool bflg = false;

                    // Tree coloring runs before the disable check here, unlike the other
                    // families, so the disable rule's gray is applied last.
                    set_certi_tested_tree_color(ver, region, otaa, adr, opt_dr, all_items);
                    bflg = all_items ? false : get_disable_item_in_all_certi(region, e.Node, otaa);

                    e.Node.ForeColor = bflg ? Color.Gray : e.Node.ForeColor;
                    e.Node.Checked = bflg ? false : e.Node.Checked;
                    // Any node left gray by an earlier step is unchecked too, not only one the
                    // rule disabled just now.
                    e.Node.Checked = (e.Node.ForeColor == Color.Gray) ? false : e.Node.Checked;
                }
                else
                {
                    gate_adr_opt_item(e.Node, adr, opt_dr);
                    set_certi_tested_tree_color(ver, region, otaa, adr, opt_dr, all_items);
                }
                record_item_check(e.Node);
            }

            countup_sel_num_certi_test();
            Label_selected.Text = "Selected:" + SelCnt.ToString();
        }

        /// <summary>
        /// Colours the whole tree from the results: PASS blue, FAIL red, not tested black, the
        /// item under test green, and grays what the version's rule excludes.
        /// </summary>
        public void set_certi_tested_tree_color(string ver, string region, string otaa, bool adr, bool opt_dr, bool all_items)
        {
            if (Tree.Nodes.Count > 0)
            {
                set_certi_tested_item_color(Tree.Nodes[0], ver, region, otaa, adr, opt_dr, all_items);
            }
        }

        private void set_certi_tested_item_color(TreeNode treeNode, string ver, string region, string otaa, bool adr, bool opt_dr, bool all_items)
        {
            // Walks every node below treeNode, colours the items by their results, then greys
            // items that the current version, region and options exclude. Any exception ends the
            // walk silently, and nodes not yet visited keep their old colour.
            TreeNode newTreeNode = null;
            int n;

            try
            {
                System.Collections.IEnumerator myEnumerator;
                myEnumerator = treeNode.Nodes.GetEnumerator();

                newTreeNode = null;

                while (myEnumerator.MoveNext())
                {
                    newTreeNode = (TreeNode)myEnumerator.Current;
                    if (item_index.TryGetValue(newTreeNode, out n))
                    {
                        newTreeNode.ForeColor = get_color_ato_result(TestResult[n]);
                    }
                    // The checks run in order and each later one overwrites the colour. "-
                    // Testing" green beats the tested colour, and grey for a disabled item beats
                    // both.
                    if (newTreeNode.Text.Contains("- Testing"))
                    {
                        Color myC;
                        myC = Color.Green;
                        newTreeNode.ForeColor = myC;
                    }

                    // Grey rules depend on the version. Versions 1.0.2 and 1.0.3 grey the
                    // region's ADR and optional items. Version 1.0.4 asks
                    // get_disable_item_in_all_certi for the 1.0.4 trees, unless all_items is set.
                    // Any other version greys nothing.
                    if ((ver.Contains("1.0.2")) || (ver.Contains("1.0.3")))
                    {
                        string adr_code = get_adr_item_code();
                        if (adr_code != null)
                        {
                            if (((opt_dr == false) && newTreeNode.Text.Contains((IdNum == CERTI_ENUM_EU) ? "Optional" : "Option")) ||
                                ((adr == false) && newTreeNode.Name.Contains(adr_code)))
                            {
                                Color myColor;
                                myColor = Color.Gray;
                                newTreeNode.ForeColor = myColor;
                            }
                        }
                    }
                    else if (ver.Contains("1.0.4"))
                    {
                        bool myFlag;
                        // For 1.0.4 the region text, the node and the OTAA/ABP selection decide
                        // whether the node is excluded.
                        myFlag = is_all_family() && !all_items && get_disable_item_in_all_certi(region, newTreeNode, otaa);
                        if (myFlag == true)
                        {
                            Color myColor;
                            myColor = Color.Gray;
                            newTreeNode.ForeColor = myColor;
                        }
                    }
                    // Recursion happens only for nodes with children, so leaves end the descent.
                    if (newTreeNode.Nodes.Count > 0)
                    {
                        set_certi_tested_item_color(newTreeNode, ver, region, otaa, adr, opt_dr, all_items); // recursive
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marks item n (1-based) as under test: green, with " - Testing" appended once, and
        /// scrolled into view. Row n - 1 of Sub_idx_vs_cate gives its title and sub positions. An
        /// n outside the items or a missing node leaves the tree unchanged.
        /// </summary>
        public void set_tested_item_certi_testing(int n)
        {
            string origiin_text = null;

            try
            {
                if ((n > 0) && (n < num_cert_items))
                {
                    origiin_text = Tree.Nodes[0].Nodes[Sub_idx_vs_cate[n - 1, 0]].
                    Nodes[Sub_idx_vs_cate[n - 1, 1]].Text;

                    Color color_dorribex = Color.Green; ;
                    Tree.Nodes[0].Nodes[Sub_idx_vs_cate[n - 1, 0]].
                        Nodes[Sub_idx_vs_cate[n - 1, 1]].ForeColor = color_dorribex;

                    string alter_txt1;
                    // The Contains check keeps the suffix from being appended twice when the
                    // same item is marked again.
                    if (origiin_text.Contains(CERT_TESTING_NOW_STR)) alter_txt1 = origiin_text;
                    else alter_txt1 = origiin_text + CERT_TESTING_NOW_STR;
                    Tree.Nodes[0].Nodes[Sub_idx_vs_cate[n - 1, 0]].
                        Nodes[Sub_idx_vs_cate[n - 1, 1]].Text = alter_txt1;
                    // EnsureVisible expands the parent nodes and scrolls the tree so that the
                    // item now under test can be seen.
                    Tree.Nodes[0].Nodes[Sub_idx_vs_cate[n - 1, 0]].
                        Nodes[Sub_idx_vs_cate[n - 1, 1]].EnsureVisible();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is a depth-first walk using a substring match on Text. break ends only the current
        /// sibling loop, and the recursive call does not stop the caller's loop, so a later match
        /// in the walk replaces an earlier SelectedNode.
        /// </summary>
        public void select_node_by_name(TreeView myTree, TreeNode treeNode, string name)
        {
            TreeNode nn = null;
            foreach (TreeNode aNode in treeNode.Nodes)
            {
                nn = aNode;
                if (nn.Text.Contains(name))
                {
                    myTree.SelectedNode = nn;
                    break;
                }
                if (nn.Nodes.Count > 0)
                {
                    select_node_by_name(myTree, nn, name);
                }
            }
        }

        public void cert_key_down_act(KeyEventArgs e)
        {
            // Keys.Add and Keys.Subtract are the numeric-keypad plus and minus keys. Here they act
            // on the whole tree, not just the selected node. The button text follows the last
            // action.
            if (e.KeyCode == Keys.Add)
            {
                ExtBtn.Text = "+";
                Tree.ExpandAll();
            }
            else if (e.KeyCode == Keys.Subtract)
            {
                ExtBtn.Text = "-";
                Tree.CollapseAll();
                // After CollapseAll the root is opened again so that the top-level items stay
                // visible.
                Tree.Nodes[0].Expand();
            }
        }

        /// <summary>
        /// Returns the text of category cate_idx under the first root node of the tree, followed
        /// by two line feeds. cate_idx must be a valid index into that node's children or the
        /// lookup throws.
        /// </summary>
        public string get_cert_test_category_str(int cate_idx)
        {
            string cate_str;

            cate_str = Tree.Nodes[0].Nodes[cate_idx].Text + "\n\n";

            return cate_str;
        }

        /// <summary>
        /// Sub-item label for a category. EU and ALL always return an empty string, because their
        /// trees are not read at this level; the others read
        /// Nodes[0].Nodes[cate_idx].Nodes[sub_idx], and both indexes must exist.
        /// </summary>
        public string get_cert_test_sub_item_str(int cate_idx, int sub_idx)
        {
            string cate_str;

            cate_str = "";

            if (CERTI_ENUM_EU == IdNum)
            {
                cate_str = "";
            }
            else if (CERTI_ENUM_ALL == IdNum)
            {
                cate_str = "";
            }
            else
            {
                cate_str = Tree.Nodes[0].Nodes[cate_idx].Nodes[sub_idx].Text + "\n\n";
            }

            return cate_str;
        }

        /// <summary>
        /// Index lookup by category and sub-item. The regions and FUOTA have fixed layouts; the
        /// other families are looked up in the table built from their tree. Unlisted values
        /// return 0.
        /// </summary>
        public int get_cert_tested_item_index(int test_idx, int sub_idx)
        {
            int ret = 0;

            if (CERTI_ENUM_EU == IdNum)
            {
                ret = get_tested_item_index_eu_certi_test(test_idx, sub_idx);
            }
            else if (CERTI_ENUM_US == IdNum)
            {
                ret = get_tested_item_index_us_certi_test(test_idx, sub_idx);
            }
            else if (CERTI_ENUM_AS == IdNum)
            {
                ret = get_tested_item_index_as_certi_test(test_idx, sub_idx);
            }
            else if (CERTI_ENUM_KR == IdNum)
            {
                ret = get_tested_item_index_kr_certi_test(test_idx, sub_idx);
            }
            else if (CERTI_ENUM_IN == IdNum)
            {
                ret = get_tested_item_index_in_certi_test(test_idx, sub_idx);
            }
            else if (CERTI_ENUM_SK == IdNum)
            {
                ret = get_tested_item_index_sk_certi_test(test_idx, sub_idx);
            }
            else if (CERTI_ENUM_FUOTA == IdNum)
            {
                ret = get_tested_item_index_fuota_certi_test(test_idx, sub_idx);
            }
            else
            {
                for (int n = 1; n < num_cert_items; n++)
                {
                    if (Sub_idx_vs_cate[n - 1, 0] == test_idx && Sub_idx_vs_cate[n - 1, 1] == sub_idx)
                    {
                        ret = n;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// 0 not tested black, 1 pass blue, -1 fail red; any other value shows sky blue.
        /// </summary>
        private static Color get_color_ato_result(int result)
        {
            Color color;
            if (result == 0)
            {
                color = Color.Black;
            }
            else if (result == 1)
            {
                color = Color.Blue;
            }
            else if (result == -1)
            {
                color = Color.Red;
            }
            else
            {
                color = Color.SkyBlue;
            }
            return color;
        }

        /// <summary>
        /// Resets the fore colour to black on the first twenty children of the first root node and on
        /// the grandchildren listed below. The tree must already have this shape: Nodes[0] with at
        /// least twenty children, each with a first child, and children 17, 18 and 19 with at least
        /// six, six and seven children. A missing node throws ArgumentOutOfRangeException part-way,
        /// which leaves the earlier nodes black and the rest unchanged. Other root nodes and anything
        /// below the grandchild level are not touched.
        /// </summary>
        private static void set_sk_cert_item_black(TreeView TREE_CERTI)
        {
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[18].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[19].ForeColor = Color.Black;
            // This pass resets only the first child of each of the twenty nodes. Nodes 17, 18 and 19
            // get their further children reset after it.
            TREE_CERTI.Nodes[0].Nodes[0 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9 ].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[0 ].ForeColor = Color.Black;
            // Only children 17, 18 and 19 have grandchildren past the first one reset. Any further
            // grandchild under nodes 0 to 16 keeps its current colour.
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[1 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[2 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[3 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[4 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[17].Nodes[5 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[18].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[18].Nodes[1 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[18].Nodes[2 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[18].Nodes[3 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[18].Nodes[4 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[18].Nodes[5 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[19].Nodes[0 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[19].Nodes[1 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[19].Nodes[2 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[19].Nodes[3 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[19].Nodes[4 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[19].Nodes[5 ].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[19].Nodes[6 ].ForeColor = Color.Black;
        }

        /// <summary>
        /// Fixed-path reset for a tree with at least 13 sections under the first root. A smaller tree
        /// throws ArgumentOutOfRangeException, and nodes deeper than two levels below the root are not
        /// touched.
        /// </summary>
        private static void set_us_cert_item_black(TreeView TREE_CERTI)
        {
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[9].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = Color.Black;
        }

        /// <summary>
        /// Fixed-path reset for a tree with at least 17 sections under the first root. A smaller tree
        /// throws, and nodes outside these paths keep their colour.
        /// </summary>
        private static void set_kr_cert_item_black(TreeView TREE_CERTI)
        {
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[5].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[6].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[7].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[8].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[9].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[10].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[11].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[12].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[13].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[14].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[15].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[5].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[6].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[7].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[8].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[9].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[10].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[11].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[16].Nodes[12].ForeColor = Color.Black;
        }

        /// <summary>
        /// Recolours only the fixed index paths below, so the tree must have at least this shape or an
        /// ArgumentOutOfRangeException is thrown. Nodes beyond these paths and TREE_CERTI.Nodes[0]
        /// itself keep their colour.
        /// </summary>
        private static void set_fuota_cert_item_black(TreeView TREE_CERTI)
        {
            TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[0].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[1].Nodes[2].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[2].Nodes[1].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[3].Nodes[0].ForeColor = Color.Black;
            TREE_CERTI.Nodes[0].Nodes[4].Nodes[0].ForeColor = Color.Black;
        }

        /// <summary>
        /// Resets every descendant of the first root node, whatever the tree shape. The root node
        /// itself is not recoloured. An empty TreeView throws on Nodes[0].
        /// </summary>
        private static void set_eu_cert_item_black(TreeView TREE_CERTI)
        {
            TreeNode N = null;
            N = TREE_CERTI.Nodes[0];
            reset_all_tree_color(N, Color.Black);
        }

        private static void set_all_cert_item_black(TreeView TREE_CERTI)
        {
            TreeNode N = null;
            N = TREE_CERTI.Nodes[0];
            reset_all_tree_color(N, Color.Black);
        }

        /// <summary>
        /// Colours every descendant of treeNode at any depth, but never treeNode itself.
        /// </summary>
        private static void reset_all_tree_color(TreeNode treeNode, Color setColor)
        {
            TreeNode N;

            System.Collections.IEnumerator myEnumerator = null;
            N = null;
            myEnumerator = treeNode.Nodes.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                N = (TreeNode)myEnumerator.Current;
                N.ForeColor = setColor;
                if (N.Nodes.Count > 0)
                {
                    reset_all_tree_color(N, setColor); //recursively call this function again if child nodes
                }
            }
        }

        /// <summary>
        /// Returns true when the item should be disabled for this region and join mode. REGION is
        /// matched by substring in the order EU/IN/RU, AS, KR, US, AU, so the first family found wins.
        /// An unmatched region disables nothing. Null arguments throw.
        /// </summary>
        private static bool get_disable_item_in_all_certi(string REGION, TreeNode node, string OTAA)
        {
            string TextNumber;
            TextNumber = node.Text;
            bool result = false;
            if (REGION.Contains("EU") || REGION.Contains("IN") || REGION.Contains("RU"))
            {
                // Each item number ends in a space so that "3.1 " does not also match "3.1.a " and
                // "5.8.b.ii.1 " does not match "5.8.b.ii.1.1 ". Because && binds tighter than ||, only
                // the terms paired with OTAA depend on the join mode; the nested parentheses do not
                // widen that.
                if (TextNumber.Contains("2.1.b ") || TextNumber.Contains("2.4.b ") || (TextNumber.Contains("3.1 ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.b ") || TextNumber.Contains("3.2 ") || TextNumber.Contains("3.2.a ") || TextNumber.Contains("3.2.b ") || TextNumber.Contains("5.2.a ") || TextNumber.Contains("5.3.a ") || TextNumber.Contains("5.6.b ") || TextNumber.Contains("5.8.b.ii.1 ") || TextNumber.Contains("5.8.b.ii.1.1 ") || TextNumber.Contains("5.8.b.ii.1.2 ") || TextNumber.Contains("5.8.b.ii.1.3 ") || TextNumber.Contains("5.8.b.ii.2 ") || TextNumber.Contains("5.8.b.ii.2.1 ") || TextNumber.Contains("5.8.b.ii.2.2 ") || TextNumber.Contains("5.8.b.ii.3 ") || TextNumber.Contains("5.8.e.ii.1 ")))))
                {
                    result = true;
                }
            }
            else if (REGION.Contains("AS"))
            {
                // Differs from the EU family in three ways. 3.1.b is disabled only in OTAA, 3.2 is not
                // listed, and 5.6.a replaces 5.6.b.
                if (TextNumber.Contains("2.1.b ") || TextNumber.Contains("2.4.b ") || (TextNumber.Contains("3.1 ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.b ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.2.a ") || TextNumber.Contains("3.2.b ") || TextNumber.Contains("5.2.a ") || TextNumber.Contains("5.3.a ") || TextNumber.Contains("5.6.a ") || TextNumber.Contains("5.8.b.ii.1 ") || TextNumber.Contains("5.8.b.ii.1.1 ") || TextNumber.Contains("5.8.b.ii.1.2 ") || TextNumber.Contains("5.8.b.ii.1.3 ") || TextNumber.Contains("5.8.b.ii.2 ") || TextNumber.Contains("5.8.b.ii.2.1 ") || TextNumber.Contains("5.8.b.ii.2.2 ") || TextNumber.Contains("5.8.b.ii.3 ") || TextNumber.Contains("5.8.e.ii.1 "))))))
                {
                    result = true;
                }
            }
            else if (REGION.Contains("KR"))
            {
                // Same as the EU family plus 5.8.d.ii.
                if (TextNumber.Contains("2.1.b ") || TextNumber.Contains("2.4.b ") || (TextNumber.Contains("3.1 ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.1.b ") || TextNumber.Contains("3.2 ") || TextNumber.Contains("3.2.a ") || TextNumber.Contains("3.2.b ") || TextNumber.Contains("5.2.a ") || TextNumber.Contains("5.3.a ") || TextNumber.Contains("5.6.b ") || TextNumber.Contains("5.8.b.ii.1 ") || TextNumber.Contains("5.8.b.ii.1.1 ") || TextNumber.Contains("5.8.b.ii.1.2 ") || TextNumber.Contains("5.8.b.ii.1.3 ") || TextNumber.Contains("5.8.b.ii.2 ") || TextNumber.Contains("5.8.b.ii.2.1 ") || TextNumber.Contains("5.8.b.ii.2.2 ") || TextNumber.Contains("5.8.b.ii.3 ") || TextNumber.Contains("5.8.d.ii ") || TextNumber.Contains("5.8.e.ii.1 ")))))
                {
                    result = true;
                }
            }
            else if (REGION.Contains("US"))
            {
                // Here "ABP" gates 2.4 and 2.4.b, and "OTAA" gates 3.2 and 3.2.a. The rest are
                // disabled in either join mode.
                if (TextNumber.Contains("2.1.a ") || (TextNumber.Contains("2.4 ") && OTAA.Contains("ABP") || (TextNumber.Contains("2.4.a ") || (TextNumber.Contains("2.4.b ") && OTAA.Contains("ABP") || (TextNumber.Contains("3.1 ") || TextNumber.Contains("3.1.a ") || TextNumber.Contains("3.1.b ") || (TextNumber.Contains("3.2 ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.2.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.2.b ") || TextNumber.Contains("5.2.b ") || TextNumber.Contains("5.3.b ") || TextNumber.Contains("5.6.b ") || TextNumber.Contains("5.8.b.i ") || TextNumber.Contains("5.8.b.i.1 ") || TextNumber.Contains("5.8.b.i.2 ") || TextNumber.Contains("5.8.d.ii ") || TextNumber.Contains("5.8.e.i ") || TextNumber.Contains("5.8.e.i.1 ") || TextNumber.Contains("5.8.e.i.2 ")))))))))
                {
                    result = true;
                }
            }
            else if (REGION.Contains("AU"))
            {
                // Unlike US, OTAA gates 3.2.a and 3.2.b, 3.2 is never disabled, and 5.6.b is not
                // listed.
                if (TextNumber.Contains("2.1.a ") || (TextNumber.Contains("2.4 ") && OTAA.Contains("ABP") || (TextNumber.Contains("2.4.a ") || (TextNumber.Contains("2.4.b ") && OTAA.Contains("ABP") || (TextNumber.Contains("3.1 ") || TextNumber.Contains("3.1.a ") || TextNumber.Contains("3.1.b ") || (TextNumber.Contains("3.2.a ") && OTAA.Contains("OTAA") || (TextNumber.Contains("3.2.b ") && OTAA.Contains("OTAA") || (TextNumber.Contains("5.2.b ") || TextNumber.Contains("5.3.b ") || TextNumber.Contains("5.8.b.i ") || TextNumber.Contains("5.8.b.i.1 ") || TextNumber.Contains("5.8.b.i.2 ") || TextNumber.Contains("5.8.d.ii ") || TextNumber.Contains("5.8.e.i ") || TextNumber.Contains("5.8.e.i.1 ") || TextNumber.Contains("5.8.e.i.2 ")))))))))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Gives the running item number of a (title, sub) position in the EU tree, counted in tree
        /// order from 1 to 47, with titles 0 to 4. Title 4 takes subs 0 to 26. Unlisted pairs
        /// return 0.
        /// </summary>
        private static int get_tested_item_index_eu_certi_test(int title_index, int sub_index)
        {
            int tested_item;
            if (title_index == 0 && sub_index == 0)
            {
                tested_item = 1;
            }
            else if (title_index == 0 && sub_index == 1)
            {
                tested_item = 2;
            }
            else if (title_index == 1 && sub_index == 0)
            {
                tested_item = 3;
            }
            else if (title_index == 1 && sub_index == 1)
            {
                tested_item = 4;
            }
            else if (title_index == 1 && sub_index == 2)
            {
                tested_item = 5;
            }
            else if (title_index == 1 && sub_index == 3)
            {
                tested_item = 6;
            }
            else if (title_index == 1 && sub_index == 4)
            {
                tested_item = 7;
            }
            else if (title_index == 2 && sub_index == 0)
            {
                tested_item = 8;
            }
            else if (title_index == 3 && sub_index == 0)
            {
                tested_item = 9;
            }
            else if (title_index == 3 && sub_index == 1)
            {
                tested_item = 10;
            }
            else if (title_index == 3 && sub_index == 2)
            {
                tested_item = 11;
            }
            else if (title_index == 3 && sub_index == 3)
            {
                tested_item = 12;
            }
            else if (title_index == 3 && sub_index == 4)
            {
                tested_item = 13;
            }
            else if (title_index == 3 && sub_index == 5)
            {
                tested_item = 14;
            }

            else if (title_index == 3 && sub_index == 6)
            {
                tested_item = 15;
            }
            else if (title_index == 3 && sub_index == 7)
            {
                tested_item = 16;
            }
            else if (title_index == 3 && sub_index == 8)
            {
                tested_item = 17;
            }
            else if (title_index == 3 && sub_index == 9)
            {
                tested_item = 18;
            }
            else if (title_index == 3 && sub_index == 10)
            {
                tested_item = 19;
            }
            else if (title_index == 3 && sub_index == 11)
            {
                tested_item = 20;
            }

            else if (title_index == 4 && sub_index == 0)
            {
                tested_item = 21;
            }
            else if (title_index == 4 && sub_index == 1)
            {
                tested_item = 22;
            }
            else if (title_index == 4 && sub_index == 2)
            {
                tested_item = 23;
            }
            else if (title_index == 4 && sub_index == 3)
            {
                tested_item = 24;
            }
            else if (title_index == 4 && sub_index == 4)
            {
                tested_item = 25;
            }
            else if (title_index == 4 && sub_index == 5)
            {
                tested_item = 26;
            }
            else if (title_index == 4 && sub_index == 6)
            {
                tested_item = 27;
            }
            else if (title_index == 4 && sub_index == 7)
            {
                tested_item = 28;
            }
            else if (title_index == 4 && sub_index == 8)
            {
                tested_item = 29;
            }
            else if (title_index == 4 && sub_index == 9)
            {
                tested_item = 30;
            }
            else if (title_index == 4 && sub_index == 10)
            {
                tested_item = 31;
            }
            else if (title_index == 4 && sub_index == 11)
            {
                tested_item = 32;
            }
            else if (title_index == 4 && sub_index == 12)
            {
                tested_item = 33;
            }
            else if (title_index == 4 && sub_index == 13)
            {
                tested_item = 34;
            }
            else if (title_index == 4 && sub_index == 14)
            {
                tested_item = 35;
            }
            else if (title_index == 4 && sub_index == 15)
            {
                tested_item = 36;
            }
            else if (title_index == 4 && sub_index == 16)
            {
                tested_item = 37;
            }
            else if (title_index == 4 && sub_index == 17)
            {
                tested_item = 38;
            }
            else if (title_index == 4 && sub_index == 18)
            {
                tested_item = 39;
            }
            else if (title_index == 4 && sub_index == 19)
            {
                tested_item = 40;
            }
            else if (title_index == 4 && sub_index == 20)
            {
                tested_item = 41;
            }
            else if (title_index == 4 && sub_index == 21)
            {
                tested_item = 42;
            }
            else if (title_index == 4 && sub_index == 22)
            {
                tested_item = 43;
            }
            else if (title_index == 4 && sub_index == 23)
            {
                tested_item = 44;
            }
            else if (title_index == 4 && sub_index == 24)
            {
                tested_item = 45;
            }
            else if (title_index == 4 && sub_index == 25)
            {
                tested_item = 46;
            }
            else if (title_index == 4 && sub_index == 26)
            {
                tested_item = 47;
            }

            else
            {
                tested_item = 0;
            }
            return tested_item;
        }

        /// <summary>
        /// Same scheme for the US tree, with titles 0 to 12 and numbers 1 to 38. Unlisted pairs return
        /// 0.
        /// </summary>
        private static int get_tested_item_index_us_certi_test(int title_index, int sub_index)
        {
            int tested_item;
            if (title_index == 0 && sub_index == 0)
            {
                tested_item = 1;
            }
            else if (title_index == 1 && sub_index == 0)
            {
                tested_item = 2;
            }
            else if (title_index == 1 && sub_index == 1)
            {
                tested_item = 3;
            }
            else if (title_index == 1 && sub_index == 2)
            {
                tested_item = 4;
            }
            else if (title_index == 1 && sub_index == 3)
            {
                tested_item = 5;
            }
            else if (title_index == 1 && sub_index == 4)
            {
                tested_item = 6;
            }
            else if (title_index == 2 && sub_index == 0)
            {
                tested_item = 7;
            }
            else if (title_index == 2 && sub_index == 1)
            {
                tested_item = 8;
            }
            else if (title_index == 2 && sub_index == 2)
            {
                tested_item = 9;
            }
            else if (title_index == 2 && sub_index == 3)
            {
                tested_item = 10;
            }
            else if (title_index == 2 && sub_index == 4)
            {
                tested_item = 11;
            }
            else if (title_index == 2 && sub_index == 5)
            {
                tested_item = 12;
            }
            else if (title_index == 2 && sub_index == 6)
            {
                tested_item = 13;
            }
            else if (title_index == 2 && sub_index == 7)
            {
                tested_item = 14;
            }
            else if (title_index == 3 && sub_index == 0)
            {
                tested_item = 15;
            }
            else if (title_index == 3 && sub_index == 1)
            {
                tested_item = 16;
            }
            else if (title_index == 3 && sub_index == 2)
            {
                tested_item = 17;
            }
            else if (title_index == 3 && sub_index == 3)
            {
                tested_item = 18;
            }
            else if (title_index == 4 && sub_index == 0)
            {
                tested_item = 19;
            }
            else if (title_index == 5 && sub_index == 0)
            {
                tested_item = 20;
            }
            else if (title_index == 6 && sub_index == 0)
            {
                tested_item = 21;
            }
            else if (title_index == 7 && sub_index == 0)
            {
                tested_item = 22;
            }
            else if (title_index == 8 && sub_index == 0)
            {
                tested_item = 23;
            }
            else if (title_index == 8 && sub_index == 1)
            {
                tested_item = 24;
            }
            else if (title_index == 8 && sub_index == 2)
            {
                tested_item = 25;
            }
            else if (title_index == 8 && sub_index == 3)
            {
                tested_item = 26;
            }
            else if (title_index == 8 && sub_index == 4)
            {
                tested_item = 27;
            }
            else if (title_index == 8 && sub_index == 5)
            {
                tested_item = 28;
            }
            else if (title_index == 8 && sub_index == 6)
            {
                tested_item = 29;
            }
            else if (title_index == 8 && sub_index == 7)
            {
                tested_item = 30;
            }
            else if (title_index == 8 && sub_index == 8)
            {
                tested_item = 31;
            }
            else if (title_index == 8 && sub_index == 9)
            {
                tested_item = 32;
            }
            else if (title_index == 9 && sub_index == 0)
            {
                tested_item = 33;
            }
            else if (title_index == 10 && sub_index == 0)
            {
                tested_item = 34;
            }
            else if (title_index == 11 && sub_index == 0)
            {
                tested_item = 35;
            }
            else if (title_index == 11 && sub_index == 1)
            {
                tested_item = 36;
            }
            else if (title_index == 11 && sub_index == 2)
            {
                tested_item = 37;
            }
            else if (title_index == 12 && sub_index == 0)
            {
                tested_item = 38;
            }
            else
            {
                tested_item = 0;
            }
            return tested_item;
        }

        /// <summary>
        /// Same scheme for the AS tree, with titles 0 to 17 and numbers 1 to 61. Pairs not listed,
        /// including negative indices, return 0.
        /// </summary>
        private static int get_tested_item_index_as_certi_test(int title_index, int sub_index)
        {
            int tested_item;
            if (title_index == 0 && sub_index == 0)
            {
                tested_item = 1;
            }
            else if (title_index == 1 && sub_index == 0)
            {
                tested_item = 2;
            }
            else if (title_index == 1 && sub_index == 1)
            {
                tested_item = 3;
            }
            else if (title_index == 2 && sub_index == 0)
            {
                tested_item = 4;
            }
            else if (title_index == 3 && sub_index == 0)
            {
                tested_item = 5;
            }
            else if (title_index == 3 && sub_index == 1)
            {
                tested_item = 6;
            }
            else if (title_index == 4 && sub_index == 0)
            {
                tested_item = 7;
            }
            else if (title_index == 4 && sub_index == 1)
            {
                tested_item = 8;
            }
            else if (title_index == 5 && sub_index == 0)
            {
                tested_item = 9;
            }
            else if (title_index == 5 && sub_index == 1)
            {
                tested_item = 10;
            }
            else if (title_index == 5 && sub_index == 2)
            {
                tested_item = 11;
            }
            else if (title_index == 5 && sub_index == 3)
            {
                tested_item = 12;
            }
            else if (title_index == 6 && sub_index == 0)
            {
                tested_item = 13;
            }
            else if (title_index == 6 && sub_index == 1)
            {
                tested_item = 14;
            }
            else if (title_index == 7 && sub_index == 0)
            {
                tested_item = 15;
            }
            else if (title_index == 8 && sub_index == 0)
            {
                tested_item = 16;
            }
            else if (title_index == 9 && sub_index == 0)
            {
                tested_item = 17;
            }
            else if (title_index == 9 && sub_index == 1)
            {
                tested_item = 18;
            }
            else if (title_index == 9 && sub_index == 2)
            {
                tested_item = 19;
            }
            else if (title_index == 9 && sub_index == 3)
            {
                tested_item = 20;
            }
            else if (title_index == 9 && sub_index == 4)
            {
                tested_item = 21;
            }
            else if (title_index == 10 && sub_index == 0)
            {
                tested_item = 22;
            }
            else if (title_index == 10 && sub_index == 1)
            {
                tested_item = 23;
            }
            else if (title_index == 11 && sub_index == 0)
            {
                tested_item = 24;
            }
            else if (title_index == 11 && sub_index == 1)
            {
                tested_item = 25;
            }
            else if (title_index == 11 && sub_index == 2)
            {
                tested_item = 26;
            }
            else if (title_index == 11 && sub_index == 3)
            {
                tested_item = 27;
            }
            else if (title_index == 11 && sub_index == 4)
            {
                tested_item = 28;
            }
            else if (title_index == 12 && sub_index == 0)
            {
                tested_item = 29;
            }
            else if (title_index == 13 && sub_index == 0)
            {
                tested_item = 30;
            }
            else if (title_index == 14 && sub_index == 0)
            {
                tested_item = 31;
            }
            else if (title_index == 14 && sub_index == 1)
            {
                tested_item = 32;
            }
            else if (title_index == 14 && sub_index == 2)
            {
                tested_item = 33;
            }
            else if (title_index == 14 && sub_index == 3)
            {
                tested_item = 34;
            }
            else if (title_index == 14 && sub_index == 4)
            {
                tested_item = 35;
            }
            else if (title_index == 14 && sub_index == 5)
            {
                tested_item = 36;
            }
            else if (title_index == 14 && sub_index == 6)
            {
                tested_item = 37;
            }
            else if (title_index == 14 && sub_index == 7)
            {
                tested_item = 38;
            }
            else if (title_index == 14 && sub_index == 8)
            {
                tested_item = 39;
            }
            else if (title_index == 14 && sub_index == 9)
            {
                tested_item = 40;
            }
            else if (title_index == 14 && sub_index == 10)
            {
                tested_item = 41;
            }
            else if (title_index == 14 && sub_index == 11)
            {
                tested_item = 42;
            }
            else if (title_index == 14 && sub_index == 12)
            {
                tested_item = 43;
            }
            else if (title_index == 14 && sub_index == 13)
            {
                // Title 14 has fifteen subs, 0 to 14. Sub 15 and above return 0.
                tested_item = 44;
            }
            else if (title_index == 14 && sub_index == 14)
            {
                tested_item = 45;
            }
            else if (title_index == 15 && sub_index == 0)
            {
                tested_item = 46;
            }
            else if (title_index == 15 && sub_index == 1)
            {
                tested_item = 47;
            }
            else if (title_index == 15 && sub_index == 2)
            {
                tested_item = 48;
            }
            else if (title_index == 15 && sub_index == 3)
            {
                tested_item = 49;
            }
            else if (title_index == 15 && sub_index == 4)
            {
                tested_item = 50;
            }
            else if (title_index == 16 && sub_index == 0)
            {
                tested_item = 51;
            }
            else if (title_index == 16 && sub_index == 1)
            {
                tested_item = 52;
            }
            else if (title_index == 16 && sub_index == 2)
            {
                tested_item = 53;
            }
            else if (title_index == 16 && sub_index == 3)
            {
                tested_item = 54;
            }
            else if (title_index == 16 && sub_index == 4)
            {
                tested_item = 55;
            }
            else if (title_index == 16 && sub_index == 5)
            {
                tested_item = 56;
            }
            else if (title_index == 16 && sub_index == 6)
            {
                tested_item = 57;
            }
            else if (title_index == 17 && sub_index == 0)
            {
                tested_item = 58;
            }
            else if (title_index == 17 && sub_index == 1)
            {
                tested_item = 59;
            }
            else if (title_index == 17 && sub_index == 2)
            {
                tested_item = 60;
            }
            else if (title_index == 17 && sub_index == 3)
            {
                tested_item = 61;
            }
            else
            {
                tested_item = 0;
            }
            return tested_item;
        }

        /// <summary>
        /// Same scheme as the in-region mapping, but with this region's own title/sub-item layout.
        /// Numbers run from 1 to 54, and 0 means an unknown pair.
        /// </summary>
        private static int get_tested_item_index_kr_certi_test(int title_index, int sub_index)
        {
            int result;
            if (title_index == 0 && sub_index == 0)
            {
                result = 1;
            }
            else if (title_index == 1 && sub_index == 0)
            {
                result = 2;
            }
            else if (title_index == 2 && sub_index == 0)
            {
                result = 3;
            }
            else if (title_index == 2 && sub_index == 1)
            {
                result = 4;
            }
            else if (title_index == 3 && sub_index == 0)
            {
                result = 5;
            }
            else if (title_index == 3 && sub_index == 1)
            {
                result = 6;
            }
            else if (title_index == 4 && sub_index == 0)
            {
                result = 7;
            }
            else if (title_index == 4 && sub_index == 1)
            {
                result = 8;
            }
            else if (title_index == 5 && sub_index == 0)
            {
                result = 9;
            }
            else if (title_index == 5 && sub_index == 1)
            {
                result = 10;
            }
            else if (title_index == 5 && sub_index == 2)
            {
                result = 11;
            }
            else if (title_index == 5 && sub_index == 3)
            {
                result = 12;
            }
            else if (title_index == 6 && sub_index == 0)
            {
                result = 13;
            }
            else if (title_index == 6 && sub_index == 1)
            {
                result = 14;
            }
            else if (title_index == 7 && sub_index == 0)
            {
                result = 15;
            }
            else if (title_index == 8 && sub_index == 0)
            {
                result = 16;
            }
            else if (title_index == 9 && sub_index == 0)
            {
                result = 17;
            }
            else if (title_index == 9 && sub_index == 1)
            {
                result = 18;
            }
            else if (title_index == 9 && sub_index == 2)
            {
                result = 19;
            }
            else if (title_index == 9 && sub_index == 3)
            {
                result = 20;
            }
            else if (title_index == 9 && sub_index == 4)
            {
                result = 21;
            }
            else if (title_index == 10 && sub_index == 0)
            {
                result = 22;
            }
            else if (title_index == 10 && sub_index == 1)
            {
                result = 23;
            }
            else if (title_index == 11 && sub_index == 0)
            {
                result = 24;
            }
            else if (title_index == 11 && sub_index == 1)
            {
                result = 25;
            }
            else if (title_index == 11 && sub_index == 2)
            {
                result = 26;
            }
            else if (title_index == 11 && sub_index == 3)
            {
                result = 27;
            }
            else if (title_index == 11 && sub_index == 4)
            {
                result = 28;
            }
            else if (title_index == 12 && sub_index == 0)
            {
                result = 29;
            }
            else if (title_index == 13 && sub_index == 0)
            {
                result = 30;
            }
            else if (title_index == 13 && sub_index == 1)
            {
                result = 31;
            }
            else if (title_index == 13 && sub_index == 2)
            {
                result = 32;
            }
            else if (title_index == 13 && sub_index == 3)
            {
                result = 33;
            }
            else if (title_index == 13 && sub_index == 4)
            {
                result = 34;
            }
            else if (title_index == 13 && sub_index == 5)
            {
                result = 35;
            }
            else if (title_index == 14 && sub_index == 0)
            {
                result = 36;
            }
            else if (title_index == 14 && sub_index == 1)
            {
                result = 37;
            }
            else if (title_index == 14 && sub_index == 2)
            {
                result = 38;
            }
            else if (title_index == 14 && sub_index == 3)
            {
                result = 39;
            }
            else if (title_index == 14 && sub_index == 4)
            {
                result = 40;
            }
            else if (title_index == 15 && sub_index == 0)
            {
                result = 41;
            }
            else if (title_index == 16 && sub_index == 0)
            {
                result = 42;
            }
            else if (title_index == 16 && sub_index == 1)
            {
                result = 43;
            }
            else if (title_index == 16 && sub_index == 2)
            {
                result = 44;
            }
            else if (title_index == 16 && sub_index == 3)
            {
                result = 45;
            }
            else if (title_index == 16 && sub_index == 4)
            {
                result = 46;
            }
            else if (title_index == 16 && sub_index == 5)
            {
                result = 47;
            }
            else if (title_index == 16 && sub_index == 6)
            {
                result = 48;
            }
            else if (title_index == 16 && sub_index == 7)
            {
                result = 49;
            }
            else if (title_index == 16 && sub_index == 8)
            {
                result = 50;
            }
            else if (title_index == 16 && sub_index == 9)
            {
                result = 51;
            }
            else if (title_index == 16 && sub_index == 10)
            {
                result = 52;
            }
            else if (title_index == 16 && sub_index == 11)
            {
                result = 53;
            }
            else if (title_index == 16 && sub_index == 12)
            {
                result = 54;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Turns a (title, sub-item) pair from the in-region tree into a single running item number.
        /// The number counts up by one per pair in the order listed, e.g. (2,0) gives 3 and (2,7) gives
        /// 10. Inserting a pair shifts every number after it.
        /// </summary>
        private static int get_tested_item_index_in_certi_test(int title_index, int sub_index)
        {
            int result;
            if (title_index == 0 && sub_index == 0)
            {
                result = 1;
            }
            else if (title_index == 1 && sub_index == 0)
            {
                result = 2;
            }
            else if (title_index == 2 && sub_index == 0)
            {
                result = 3;
            }
            else if (title_index == 2 && sub_index == 1)
            {
                result = 4;
            }
            else if (title_index == 2 && sub_index == 2)
            {
                result = 5;
            }
            else if (title_index == 2 && sub_index == 3)
            {
                result = 6;
            }
            else if (title_index == 2 && sub_index == 4)
            {
                result = 7;
            }
            else if (title_index == 2 && sub_index == 5)
            {
                result = 8;
            }
            else if (title_index == 2 && sub_index == 6)
            {
                result = 9;
            }
            else if (title_index == 2 && sub_index == 7)
            {
                result = 10;
            }
            else if (title_index == 3 && sub_index == 0)
            {
                result = 11;
            }
            else if (title_index == 3 && sub_index == 1)
            {
                result = 12;
            }
            else if (title_index == 3 && sub_index == 2)
            {
                result = 13;
            }
            else if (title_index == 3 && sub_index == 3)
            {
                result = 14;
            }
            else if (title_index == 4 && sub_index == 0)
            {
                result = 15;
            }
            else if (title_index == 5 && sub_index == 0)
            {
                result = 16;
            }
            else if (title_index == 5 && sub_index == 1)
            {
                result = 17;
            }
            else if (title_index == 5 && sub_index == 2)
            {
                result = 18;
            }
            else if (title_index == 5 && sub_index == 3)
            {
                result = 19;
            }
            else if (title_index == 5 && sub_index == 4)
            {
                result = 20;
            }
            else if (title_index == 5 && sub_index == 5)
            {
                result = 21;
            }
            else if (title_index == 6 && sub_index == 0)
            {
                result = 22;
            }
            else if (title_index == 6 && sub_index == 1)
            {
                result = 23;
            }
            else if (title_index == 7 && sub_index == 0)
            {
                result = 24;
            }
            else if (title_index == 8 && sub_index == 0)
            {
                result = 25;
            }
            else if (title_index == 9 && sub_index == 0)
            {
                result = 26;
            }
            else if (title_index == 9 && sub_index == 1)
            {
                result = 27;
            }
            else if (title_index == 9 && sub_index == 2)
            {
                result = 28;
            }
            else if (title_index == 9 && sub_index == 3)
            {
                result = 29;
            }
            else if (title_index == 9 && sub_index == 4)
            {
                result = 30;
            }
            else if (title_index == 9 && sub_index == 5)
            {
                result = 31;
            }
            else if (title_index == 9 && sub_index == 6)
            {
                result = 32;
            }
            else if (title_index == 9 && sub_index == 7)
            {
                result = 33;
            }
            else if (title_index == 9 && sub_index == 8)
            {
                result = 34;
            }
            else if (title_index == 9 && sub_index == 9)
            {
                result = 35;
            }
            else if (title_index == 10 && sub_index == 0)
            {
                result = 36;
            }
            else if (title_index == 11 && sub_index == 0)
            {
                result = 37;
            }
            else if (title_index == 12 && sub_index == 0)
            {
                result = 38;
            }
            else if (title_index == 12 && sub_index == 1)
            {
                result = 39;
            }
            else if (title_index == 12 && sub_index == 2)
            {
                result = 40;
            }
            else if (title_index == 13 && sub_index == 0)
            {
                result = 41;
            }
            else
            {
                // Any pair not listed, including negative indexes, gives 0, so 0 can mean "not a
                // tested item".
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Same scheme for the SKT tree. Titles 0-16 and 20-26 have only sub-item 0, while titles 17-19
        /// have several. Numbers run from 1 to 43, and 0 means an unknown pair.
        /// </summary>
        private static int get_tested_item_index_sk_certi_test(int title_index, int sub_index)
        {
            int result;
            if (title_index == 0 && sub_index == 0)
            {
                result = 1;
            }
            else if (title_index == 1 && sub_index == 0)
            {
                result = 2;
            }
            else if (title_index == 2 && sub_index == 0)
            {
                result = 3;
            }
            else if (title_index == 3 && sub_index == 0)
            {
                result = 4;
            }
            else if (title_index == 4 && sub_index == 0)
            {
                result = 5;
            }
            else if (title_index == 5 && sub_index == 0)
            {
                result = 6;
            }
            else if (title_index == 6 && sub_index == 0)
            {
                result = 7;
            }
            else if (title_index == 7 && sub_index == 0)
            {
                result = 8;
            }
            else if (title_index == 8 && sub_index == 0)
            {
                result = 9;
            }
            else if (title_index == 9 && sub_index == 0)
            {
                result = 10;
            }
            else if (title_index == 10 && sub_index == 0)
            {
                result = 11;
            }
            else if (title_index == 11 && sub_index == 0)
            {
                result = 12;
            }
            else if (title_index == 12 && sub_index == 0)
            {
                result = 13;
            }
            else if (title_index == 13 && sub_index == 0)
            {
                result = 14;
            }
            else if (title_index == 14 && sub_index == 0)
            {
                result = 15;
            }
            else if (title_index == 15 && sub_index == 0)
            {
                result = 16;
            }
            else if (title_index == 16 && sub_index == 0)
            {
                result = 17;
            }
            else if (title_index == 17 && sub_index == 0)
            {
                result = 18;
            }
            else if (title_index == 17 && sub_index == 1)
            {
                result = 19;
            }
            else if (title_index == 17 && sub_index == 2)
            {
                result = 20;
            }
            else if (title_index == 17 && sub_index == 3)
            {
                result = 21;
            }
            else if (title_index == 17 && sub_index == 4)
            {
                result = 22;
            }
            else if (title_index == 17 && sub_index == 5)
            {
                result = 23;
            }
            else if (title_index == 18 && sub_index == 0)
            {
                result = 24;
            }
            else if (title_index == 18 && sub_index == 1)
            {
                result = 25;
            }
            else if (title_index == 18 && sub_index == 2)
            {
                result = 26;
            }
            else if (title_index == 18 && sub_index == 3)
            {
                result = 27;
            }
            else if (title_index == 18 && sub_index == 4)
            {
                result = 28;
            }
            else if (title_index == 18 && sub_index == 5)
            {
                result = 29;
            }
            else if (title_index == 19 && sub_index == 0)
            {
                result = 30;
            }
            else if (title_index == 19 && sub_index == 1)
            {
                result = 31;
            }
            else if (title_index == 19 && sub_index == 2)
            {
                result = 32;
            }
            else if (title_index == 19 && sub_index == 3)
            {
                result = 33;
            }
            else if (title_index == 19 && sub_index == 4)
            {
                result = 34;
            }
            else if (title_index == 19 && sub_index == 5)
            {
                result = 35;
            }
            else if (title_index == 19 && sub_index == 6)
            {
                result = 36;
            }
            else if (title_index == 20 && sub_index == 0)
            {
                result = 37;
            }
            else if (title_index == 21 && sub_index == 0)
            {
                result = 38;
            }
            else if (title_index == 22 && sub_index == 0)
            {
                result = 39;
            }
            else if (title_index == 23 && sub_index == 0)
            {
                result = 40;
            }
            else if (title_index == 24 && sub_index == 0)
            {
                result = 41;
            }
            else if (title_index == 25 && sub_index == 0)
            {
                result = 42;
            }
            else if (title_index == 26 && sub_index == 0)
            {
                result = 43;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Same scheme for the FUOTA tree, with titles 0 to 4 and numbers 1 to 9. Unlisted pairs
        /// return 0.
        /// </summary>
        private static int get_tested_item_index_fuota_certi_test(int title_index, int sub_index)
        {
            int tested_item;
            if (title_index == 0 && sub_index == 0)
            {
                tested_item = 1;
            }
            else if (title_index == 0 && sub_index == 1)
            {
                tested_item = 2;
            }
            else if (title_index == 1 && sub_index == 0)
            {
                tested_item = 3;
            }
            else if (title_index == 1 && sub_index == 1)
            {
                tested_item = 4;
            }
            else if (title_index == 1 && sub_index == 2)
            {
                tested_item = 5;
            }
            else if (title_index == 2 && sub_index == 0)
            {
                tested_item = 6;
            }
            else if (title_index == 2 && sub_index == 1)
            {
                tested_item = 7;
            }
            else if (title_index == 3 && sub_index == 0)
            {
                tested_item = 8;
            }
            else if (title_index == 4 && sub_index == 0)
            {
                tested_item = 9;
            }
            else
            {
                tested_item = 0;
            }
            return tested_item;
        }

        /// <summary>
        /// Maps a tree node string to a zero-based title index. The checks are separate ifs, not
        /// else-ifs, so the last matching code wins. A string matching none of the codes also gives 0,
        /// the same as the _01 title.
        /// </summary>
        private static int get_all_title_idx(string node_str)
        {
            int num = 0;
            if (node_str.Contains("CERTI_ALL_01"))
            {
                num = 0;
            }
            if (node_str.Contains("CERTI_ALL_02"))
            {
                num = 1;
            }
            if (node_str.Contains("CERTI_ALL_03"))
            {
                num = 2;
            }
            if (node_str.Contains("CERTI_ALL_04"))
            {
                num = 3;
            }
            if (node_str.Contains("CERTI_ALL_05"))
            {
                num = 4;
            }
            int result = num;
            return result;
        }

        /// <summary>
        /// Same rules as get_all_title_idx, for the EU codes 01-05, giving 0-4.
        /// </summary>
        private static int get_eu_title_idx(string node_str)
        {
            int num = 0;
            if (node_str.Contains("CERTI_EU_01"))
            {
                num = 0;
            }
            if (node_str.Contains("CERTI_EU_02"))
            {
                num = 1;
            }
            if (node_str.Contains("CERTI_EU_03"))
            {
                num = 2;
            }
            if (node_str.Contains("CERTI_EU_04"))
            {
                num = 3;
            }
            if (node_str.Contains("CERTI_EU_05"))
            {
                num = 4;
            }
            int result = num;
            return result;
        }

        /// <summary>
        /// Same rules as get_all_title_idx, for the US codes 01-13, giving 0-12.
        /// </summary>
        private static int get_us_title_idx(string node_str)
        {
            int num = 0;
            if (node_str.Contains("CERTI_US_01"))
            {
                num = 0;
            }
            if (node_str.Contains("CERTI_US_02"))
            {
                num = 1;
            }
            if (node_str.Contains("CERTI_US_03"))
            {
                num = 2;
            }
            if (node_str.Contains("CERTI_US_04"))
            {
                num = 3;
            }
            if (node_str.Contains("CERTI_US_05"))
            {
                num = 4;
            }
            if (node_str.Contains("CERTI_US_06"))
            {
                num = 5;
            }
            if (node_str.Contains("CERTI_US_07"))
            {
                num = 6;
            }
            if (node_str.Contains("CERTI_US_08"))
            {
                num = 7;
            }
            if (node_str.Contains("CERTI_US_09"))
            {
                num = 8;
            }
            if (node_str.Contains("CERTI_US_10"))
            {
                num = 9;
            }
            if (node_str.Contains("CERTI_US_11"))
            {
                num = 10;
            }
            if (node_str.Contains("CERTI_US_12"))
            {
                num = 11;
            }
            if (node_str.Contains("CERTI_US_13"))
            {
                num = 12;
            }
            int result = num;
            return result;
        }

        /// <summary>
        /// Same rules as get_all_title_idx, for the AS codes 01-18, giving 0-17.
        /// </summary>
        private static int get_as_title_idx(string node_str)
        {
            int num = 0;
            if (node_str.Contains("CERTI_AS_01"))
            {
                num = 0;
            }
            if (node_str.Contains("CERTI_AS_02"))
            {
                num = 1;
            }
            if (node_str.Contains("CERTI_AS_03"))
            {
                num = 2;
            }
            if (node_str.Contains("CERTI_AS_04"))
            {
                num = 3;
            }
            if (node_str.Contains("CERTI_AS_05"))
            {
                num = 4;
            }
            if (node_str.Contains("CERTI_AS_06"))
            {
                num = 5;
            }
            if (node_str.Contains("CERTI_AS_07"))
            {
                num = 6;
            }
            if (node_str.Contains("CERTI_AS_08"))
            {
                num = 7;
            }
            if (node_str.Contains("CERTI_AS_09"))
            {
                num = 8;
            }
            if (node_str.Contains("CERTI_AS_10"))
            {
                num = 9;
            }
            if (node_str.Contains("CERTI_AS_11"))
            {
                num = 10;
            }
            if (node_str.Contains("CERTI_AS_12"))
            {
                num = 11;
            }
            if (node_str.Contains("CERTI_AS_13"))
            {
                num = 12;
            }
            if (node_str.Contains("CERTI_AS_14"))
            {
                num = 13;
            }
            if (node_str.Contains("CERTI_AS_15"))
            {
                num = 14;
            }
            if (node_str.Contains("CERTI_AS_16"))
            {
                num = 15;
            }
            if (node_str.Contains("CERTI_AS_17"))
            {
                num = 16;
            }
            if (node_str.Contains("CERTI_AS_18"))
            {
                num = 17;
            }
            int result = num;
            return result;
        }

        /// <summary>
        /// Same rules as get_all_title_idx, for the KR codes 01-17, giving 0-16.
        /// </summary>
        private static int get_kr_title_idx(string node_str)
        {
            int num = 0;
            if (node_str.Contains("CERTI_KR_01"))
            {
                num = 0;
            }
            if (node_str.Contains("CERTI_KR_02"))
            {
                num = 1;
            }
            if (node_str.Contains("CERTI_KR_03"))
            {
                num = 2;
            }
            if (node_str.Contains("CERTI_KR_04"))
            {
                num = 3;
            }
            if (node_str.Contains("CERTI_KR_05"))
            {
                num = 4;
            }
            if (node_str.Contains("CERTI_KR_06"))
            {
                num = 5;
            }
            if (node_str.Contains("CERTI_KR_07"))
            {
                num = 6;
            }
            if (node_str.Contains("CERTI_KR_08"))
            {
                num = 7;
            }
            if (node_str.Contains("CERTI_KR_09"))
            {
                num = 8;
            }
            if (node_str.Contains("CERTI_KR_10"))
            {
                num = 9;
            }
            if (node_str.Contains("CERTI_KR_11"))
            {
                num = 10;
            }
            if (node_str.Contains("CERTI_KR_12"))
            {
                num = 11;
            }
            if (node_str.Contains("CERTI_KR_13"))
            {
                num = 12;
            }
            if (node_str.Contains("CERTI_KR_14"))
            {
                num = 13;
            }
            if (node_str.Contains("CERTI_KR_15"))
            {
                num = 14;
            }
            if (node_str.Contains("CERTI_KR_16"))
            {
                num = 15;
            }
            if (node_str.Contains("CERTI_KR_17"))
            {
                num = 16;
            }
            int result = num;
            return result;
        }

        /// <summary>
        /// Same rules as get_all_title_idx, for the SKT codes 01-27, giving 0-26. These indexes are the
        /// title_index values read by get_tested_item_index_sk_certi_test.
        /// </summary>
        private static int get_sk_title_idx(string node_str)
        {
            int num = 0;
            if (node_str.Contains("SKT_CERTI_01"))
            {
                num = 0;
            }
            if (node_str.Contains("SKT_CERTI_02"))
            {
                num = 1;
            }
            if (node_str.Contains("SKT_CERTI_03"))
            {
                num = 2;
            }
            if (node_str.Contains("SKT_CERTI_04"))
            {
                num = 3;
            }
            if (node_str.Contains("SKT_CERTI_05"))
            {
                num = 4;
            }
            if (node_str.Contains("SKT_CERTI_06"))
            {
                num = 5;
            }
            if (node_str.Contains("SKT_CERTI_07"))
            {
                num = 6;
            }
            if (node_str.Contains("SKT_CERTI_08"))
            {
                num = 7;
            }
            if (node_str.Contains("SKT_CERTI_09"))
            {
                num = 8;
            }
            if (node_str.Contains("SKT_CERTI_10"))
            {
                num = 9;
            }
            if (node_str.Contains("SKT_CERTI_11"))
            {
                num = 10;
            }
            if (node_str.Contains("SKT_CERTI_12"))
            {
                num = 11;
            }
            if (node_str.Contains("SKT_CERTI_13"))
            {
                num = 12;
            }
            if (node_str.Contains("SKT_CERTI_14"))
            {
                num = 13;
            }
            if (node_str.Contains("SKT_CERTI_15"))
            {
                num = 14;
            }
            if (node_str.Contains("SKT_CERTI_16"))
            {
                num = 15;
            }
            if (node_str.Contains("SKT_CERTI_17"))
            {
                num = 16;
            }
            if (node_str.Contains("SKT_CERTI_18"))
            {
                num = 17;
            }
            if (node_str.Contains("SKT_CERTI_19"))
            {
                num = 18;
            }
            if (node_str.Contains("SKT_CERTI_20"))
            {
                num = 19;
            }
            if (node_str.Contains("SKT_CERTI_21"))
            {
                num = 20;
            }
            if (node_str.Contains("SKT_CERTI_22"))
            {
                num = 21;
            }
            if (node_str.Contains("SKT_CERTI_23"))
            {
                num = 22;
            }
            if (node_str.Contains("SKT_CERTI_24"))
            {
                num = 23;
            }
            if (node_str.Contains("SKT_CERTI_25"))
            {
                num = 24;
            }
            if (node_str.Contains("SKT_CERTI_26"))
            {
                num = 25;
            }
            if (node_str.Contains("SKT_CERTI_27"))
            {
                num = 26;
            }
            int result = num;
            return result;
        }

        /// <summary>
        /// Every check runs, so when several tags appear the last matching one wins. A string with no
        /// tag returns 0, the same as CERTI_IN_03.
        /// </summary>
        private static int get_in_title_idx(string node_str)
        {
            int result = 0;
            if (node_str.Contains("CERTI_IN_03"))
            {
                result = 0;
            }
            if (node_str.Contains("CERTI_IN_04"))
            {
                result = 1;
            }
            if (node_str.Contains("CERTI_IN_05"))
            {
                result = 2;
            }
            if (node_str.Contains("CERTI_IN_06"))
            {
                result = 3;
            }
            if (node_str.Contains("CERTI_IN_07"))
            {
                result = 4;
            }
            if (node_str.Contains("CERTI_IN_08"))
            {
                result = 5;
            }
            if (node_str.Contains("CERTI_IN_09"))
            {
                result = 6;
            }
            if (node_str.Contains("CERTI_IN_10"))
            {
                result = 7;
            }
            if (node_str.Contains("CERTI_IN_11"))
            {
                result = 8;
            }
            if (node_str.Contains("CERTI_IN_12"))
            {
                result = 9;
            }
            if (node_str.Contains("CERTI_IN_13"))
            {
                result = 10;
            }
            if (node_str.Contains("CERTI_IN_14"))
            {
                result = 11;
            }
            if (node_str.Contains("CERTI_IN_15"))
            {
                result = 12;
            }
            if (node_str.Contains("CERTI_IN_16"))
            {
                result = 13;
            }
            return result;
        }

        /// <summary>
        /// As with the IN titles, the last matching tag wins, and no match returns 0, the same as
        /// CERTI_FUOTA_01.
        /// </summary>
        private static int get_fuota_title_idx(string node_str)
        {
            int result = 0;
            if (node_str.Contains("CERTI_FUOTA_01"))
            {
                result = 0;
            }
            if (node_str.Contains("CERTI_FUOTA_02"))
            {
                result = 1;
            }
            if (node_str.Contains("CERTI_FUOTA_03"))
            {
                result = 2;
            }
            if (node_str.Contains("CERTI_FUOTA_04"))
            {
                result = 3;
            }
            if (node_str.Contains("CERTI_FUOTA_05"))
            {
                result = 4;
            }
            return result;
        }
    }
}
