/*
 * Holds the main form's shared settings: folder paths under the user's Documents folder, layout
 * sizes and positions, test and certification index numbers, result codes and numeric IDs for text
 * output targets. Every field is static, so each exists once for the whole program and is set when
 * Form1 is first used, before any window is built. Most are plain ints rather than const or
 * readonly, so any code in the program can change them at run time.
 */
using System;
using System.Windows.Forms;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every path below is built from this one by string concatenation. Static field
        /// initializers run in textual order within a file, so this line must stay above the lines
        /// that use it. If it were moved below them, it would still be null when they run, and each
        /// path would become just its suffix, for example "\\ini".
        /// </summary>
        private static string dir_user_doc = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\RWC\\RWC502x";
        private static string dir_ini = dir_user_doc + "\\ini";
        private static string dir_temp = dir_user_doc + "\\temp";
        private static string dir_report = dir_user_doc+"\\report";
        private static  string dir_img = dir_user_doc + "\\img";
        private static string dir_locales = dir_user_doc + "\\locales";

        #region Define
        /// <summary>
        /// Values of the on/off int flags, such as rwc.gAtest_flag, rwc.gGenReport and
        /// rwc.gDisp_thread_flag.
        /// </summary>
        const int _OFF = 0;
        const int _ON = 1;

        static int SLP_T = 3;
        static int KEY_BT_POS_Y = 6;
        static int KEY_BT_HEIGHT = 22;

        static int CHART_Y_POS = 4;

        static int MAC_CMD_PARAMS_HIDE_X = 655;
        static int MAC_CMD_PARAMS_HIDE_Y = 13;
        static int MAC_CMD_PARAMS_POS_X = 211;
        static int MAC_CMD_PARAMS_POS_Y = 8;
        static int MAC_CMD_ITEM_POS_X = 55;
        static int MAC_CMD_GR_SIZE_X = 645;
        static int MAC_CMD_GR_SIZE_Y = 90;

        static int MAC_CMD_GR_POX_X = 5;
        static int MAC_CMD_GR_POX_Y1 = 15;
        /// <summary>
        /// Group boxes are stacked at a fixed step of MAC_CMD_GR_SIZE_Y: 15, then 15 + 90 = 105,
        /// then 105 + 90 = 195. This works only because the fields they read are declared, and so
        /// initialized, earlier.
        /// </summary>
        static int MAC_CMD_GR_POX_Y2 = MAC_CMD_GR_POX_Y1+MAC_CMD_GR_SIZE_Y;
        static int MAC_CMD_GR_POX_Y3 = MAC_CMD_GR_POX_Y2 + MAC_CMD_GR_SIZE_Y;


        static int MAC_GRB_SIZE_W = 425;
        static int MAC_GRB_SIZE_H = 75;

        static int POS_X_PERF_TEST_PARAMS_PN_HIDE = 300;
        static int POS_X_PERF_TEST_PARAMS_PN_SHOW = 0;
        static int POS_Y_PERF_TEST_PARAMS_PN = 10;
        #endregion       

        #region Define Data
        static int REGION_EU_MAX_POW = 14;
        static int REGION_US_MAX_POW = 30;

        static int MENU_WIN_SIZE = 683;

        static int PERF_GRAPH_W = 630;
        static int PERF_GRAPH_H = 205;
        /// <summary>
        /// This is the vertical step between stacked graphs: the graph height plus a gap, 205 + 10
        /// = 215.
        /// </summary>
        static int PERF_GRAPH_OFF = PERF_GRAPH_H+10;

        static int RESULT_WIN_SIZE_OFFSET = 310;

        // NUM OF LICENS 
        static int NUM_LIC = 18;

        // Certification Test ID 및 Performance 테스트 index 정의
        public static int CERT_EU_TEST_IDX = 0;
        public static int CERT_US_TEST_IDX = 1;
        public static int CERT_AS_TEST_IDX = 2;
        public static int CERT_KR_TEST_IDX = 3;
        public static int CERT_IN_TEST_IDX = 4;
        public static int CERT_SK_TEST_IDX = 5;
        public static int CERT_ALL_TEST_IDX = 6;
        public static int CERT_FUOTA_TEST_IDX = 7;
        public static int RWC_FUOTA_TEST_IDX = 8;
        public static int PERF_PER_POW_CLK_TEST_IDX = 9;
        public static int PERF_LBT_CH_TEST_IDX = 10;
        public static int PERF_LBT_BST_TEST_IDX = 11;
        public static int PERF_GWNR_TEST_IDX = 12;
        public static int CERT_ALL_RETX_TEST_IDX = 13;
        public static int CERT_ALL_SIMIL_TEST_IDX = 14;
        public static int CERT_CLS_B_TEST_IDX = 15;
        public static int CERT_CLS_C_TEST_IDX = 16;
        public static int CERT_ALL_APACK_TEST_IDX = 17;
        public static int CERT_ALL_EDUR_TEST_IDX = 18;
        /// <summary>
        /// Equals the count of indices 0 through 18 above, so a new index needs this raised to stay
        /// one past the last.
        /// </summary>
        public static int NUM_TEST_IDX = 19; 

        // Certification Enum Number & Performance Enum Number
        public static int CERTI_ENUM_EU = 0;
        public static int CERTI_ENUM_US = 1;
        public static int CERTI_ENUM_AS = 2;
        public static int CERTI_ENUM_KR = 3;
        public static int CERTI_ENUM_IN = 4;
        public static int CERTI_ENUM_SK = 5;
        public static int CERTI_ENUM_ALL = 6;
        public static int CERTI_ENUM_FUOTA = 7;
        /// <summary>
        /// Where the names match, these values equal the test indices above (EU 0 through FUOTA 7,
        /// ALL_RETX 13 through ALL_EDUR 18). Performance tests share the single value 8, and
        /// nothing here takes 9 to 12.
        /// </summary>
        public static int PERF_ENUM = 8;
        public static int CERTI_ENUM_ALL_RETX = 13;
        public static int CERTI_ENUM_ALL_SIMIL = 14;
        public static int CERTI_ENUM_CLS_B = 15;
        public static int CERTI_ENUM_CLS_C = 16;
        public static int CERTI_ENUM_ALL_APACK = 17;
        public static int CERTI_ENUM_ALL_EDUR = 18;

        static int _NUM_NRT_SF = 9;
        static int _NUM_NRT_FREQ = 4;

        /// <summary>
        /// These delegate types match small helpers that read or change a control, tree node or
        /// rich text box. Control.Invoke takes such a delegate to run the call on the control's own
        /// thread.
        /// </summary>
        private delegate void InvokeDelegate();
        private delegate void MyInvokeDelegate();
        private delegate void AddChartDelegate(int idx, int val);
        private delegate int GetLineNum_Delegate(Control ctrl);
        private delegate string GetNdName_Delegate(TreeNode ctrl);
        private delegate string GetNdText_Delegate(TreeNode ctrl);
        private delegate string GetText_Delegate(Control ctrl);
        private delegate void SetNdText_Delegate(TreeView tr, TreeNode tn, string str);
        private delegate void SetPos_Delegate(Control ctrl, int x, int y);
        private delegate void SetRtbLines_Delegate(RichTextBox ctrl, int line_num);
        private delegate void SetSel_Delegate(Control ctrl, int sel);
        private delegate void SetText_Delegate(Control ctrl, string str);
        private delegate void myAddText_Delegate(Control ctrl, int idx, string text);

        // LOG 창 관련 Item
        public static int TESTED_NO = 0;
        /// <summary>
        /// Results use three states, 0 not tested, 1 pass and -1 fail, so the sign alone separates
        /// pass from fail.
        /// </summary>
        public static int TESTED_PASS = 1;
        public static int TESTED_FAIL = -1;

        // CERT, PERF 상태 정보                         
        public static int NOT_TESTED = 0;
        public static int TESTED = 1;
        #endregion

        #region RichText Box Items
        // Box text item 상수들
        public static int MAIN_TEXT = 0;
        /// <summary>
        /// MAIN_TEXT is 0, and the other IDs sit in the 1000, 1100 and 2000 ranges. There are gaps
        /// at 1005 to 1008, 1014, 1029 to 1099 and 1102.
        /// </summary>
        public static int SHOWBOX_TEXT = 1000;
        public static int STATUS_TEXT = 1001;

        public static int IQ_TEXT = 1002;
        public static int CALFILE_NAME = 1003;
        public static int LMOD_TEXT = 1004;

        public static int SAVE_RESULT_TEXT = 1009;
        public static int RESULT_TEXT = 1010;

        public static int POPUP_BOX = 1011;

        public static int SPY_TEXT = 1012;
        public static int CSV_TEXT = 1013;

        public static int RPT_N_TMP = 1015;
        public static int LOGBOX_TEXT = 1016;
        public static int COPY_TO_RTB = 1017;

        public static int MYDEBUG_TEXT = 1018;
        public static int DUT_CMD_TEXT = 1019;
        public static int RWC_CMD_TEXT = 1020;

        public static int REPORT_TEXT = 1021;

        public static int DUT_RPL_TEXT = 1022;
        public static int TX_POW_TBL_TEXT = 1023;
        public static int RMT_CMD_LST_TEXT = 1024;

        public static int MFG_TEXT = 1025;
        public static int NST_SUM_TEXT = 1026;

        public static int DUT_CMD_RUN_TEXT = 1027;
        public static int DUT_CMD_RSP_TEXT = 1028;

        public static int JSON_TEXT = 1100;
        public static int GW_PKTS_TEXT = 1101;

        public static int GW_AUTO_SBOX_SCR = 1103;
        public static int GW_AUTO_SBOX_TEXT = 1104;

        public static int DEBUG_TEXT = 1105;

        public static int TMP_TEXT = 2000;
        public static int SUMMARY_TEXT = 2001;

        public static int BOTH_SHOWBOX_TMP_IMG = 2002;
        public static int MAKE_SUMMARY = 2003;

        /// <summary>
        /// This value lies far above every other ID here; the next highest is 2003.
        /// </summary>
        public static int CLEAR_SHOWBOX = 100000;

        #endregion
       
    }

    /// <summary>
    /// Main-menu tab shown, as written to rmt.MenuTab: certification, performance, link log and
    /// utility, in the order of the main tabs.
    /// </summary>
    public enum REMOTE_MENU_ACT
    {
        CERTI,
        PERF,
        LINK,
        UTIL
    }
}
