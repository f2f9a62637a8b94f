/*
 * Builds the main window's startup state and holds the settings the rest of the partial Form1
 * class reads. The constructor runs in a fixed sequence. It captures the user's decimal separator,
 * switches the thread to en-us, lays out the designer controls, creates the working folders and
 * starts the embedded Chromium browser. It then fills the pen and brush palettes and checkbox
 * arrays, builds the serial scripters and the mask grid, and calls Form1_Load followed by a run of
 * layout helpers. The remaining fields are report file suffixes, image ids, bitmap names, EU
 * certification test numbers and layout margins shared across the class.
 */
namespace PritaVel;

using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using PritaVel.Properties;
using nrtMaskHandler;


public partial class Form1 : Form
{
    private bool ENABLE_ED_RELAY = true;
    public bool TRACK_INI_SEQ = true;

    /// <summary>
    /// The mask manager is created with the form, so it already exists when the constructor binds
    /// the saved configuration to DGRID_NRT_MASK.
    /// </summary>
    private ChartConfigManager _maskManager = new ChartConfigManager();

    private string gDutReportPath = "";
    private string gDutReportImgPath = "";
    private bool USE_LISTEN_THRD_IN_FUNC = true;
    private bool gUSE_HTML_WRITING = true;
    private bool USE_SINGLE = true;
    /// <summary>
    /// The latest and the selected all-region version both start at 1.6, so the two agree until
    /// something changes gALL_REGION_VER.
    /// </summary>
    private string gALL_REGION_VER_LATEST = "1.6";
    private string gALL_REGION_VER = "1.6";
    /// <summary>
    /// DOC_ONLY and PDF_DOC are the codes 1 and 2. CERT_REGIONAL and CERT_FUOTA reuse the same two
    /// numbers, so a value alone does not tell which pair it belongs to.
    /// </summary>
    private int DOC_ONLY = 1;
    private int PDF_DOC = 2;
    private int CERT_REGIONAL = 1;
    private int CERT_FUOTA = 2;
    private int gBASE_CH_NUM = 8;
    public bool RUN_MFG_WITH_TIMER = true;

    private Font myChartFontStyle = new Font("consolas", 7f, FontStyle.Regular);
    private Font myChartTitleStyle = new Font("Calibri", 8f, FontStyle.Bold);
    private Font myChartFontStyleSmall = new Font("consolas", 6f, FontStyle.Regular);
    private Font myBoldFont_9 = new Font("Consolas", 9f, FontStyle.Bold);
    private Font myRegFont_9 = new Font("Consolas", 9f, FontStyle.Regular);
    private Font myRegFont_85 = new Font("Consolas", 8.25f, FontStyle.Regular);
    private Font myBoldFont_85 = new Font("Consolas", 8.25f, FontStyle.Bold);

    /// <summary>
    /// MYCOLOR_END_IDX is the last valid index of the 10-slot gMyPen and gMyBrush arrays.
    /// </summary>
    private int MYCOLOR_END_IDX = 9;
    private int MYCOLOR_BLACK_IDX = 7;
    /// <summary>
    /// gMyPen and gMyBrush take the first 10 constructor colours, while gMyPerPen and gMyPerBrush
    /// take all 20, so per slots 0 to 9 repeat the same colours. Every slot is null until the
    /// constructor fills it.
    /// </summary>
    private Pen[] gMyPen = new Pen[10];
    private Brush[] gMyBrush = new Brush[10];
    private Pen[] gMyPerPen = new Pen[20];
    private Brush[] gMyPerBrush = new Brush[20];

    //--------------------------------------------------
    public Form1()
    {
        // gSep and gSepChar are read from the user's culture before the next steps replace it;
        // read afterwards they would always see ".". For example, under a culture whose separator
        // is ",", gSepChar becomes "," and gSep becomes 1, while under en-us gSep stays 0.
        gSep = 0;
        gSepChar = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        if (Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator != ".")
        {
            gSep = 1;
        }

        // From here on, numbers on this thread format and parse with "." whatever the machine
        // setting. Only the current thread's formatting culture changes; CurrentUICulture and
        // other threads keep theirs.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-us");
        //프로그램 시작 ----------------------------------------------
        InitializeComponent();
        menuStrip1.BringToFront();

        // The six DL and new-channel index pickers get an upper limit of 15.
        MAC_1_DLCH_NUM_INDEX.Maximum = 15;
        MAC_2_DLCH_NUM_INDEX.Maximum = 15;
        MAC_3_DLCH_NUM_INDEX.Maximum = 15;
        MAC_1_NEWCH_NUM_INDEX.Maximum = 15;
        MAC_2_NEWCH_NUM_INDEX.Maximum = 15;
        MAC_3_NEWCH_NUM_INDEX.Maximum = 15;

        // The three channel mask pickers accept up to 0xFFFF, which is all 16 bits of a mask set.
        MAC_1_LINKADR_NUM_CH_MASK.Maximum = 0xFFFF;
        MAC_2_LINKADR_NUM_CH_MASK.Maximum = 0xFFFF;
        MAC_3_LINKADR_NUM_CH_MASK.Maximum = 0xFFFF;

        // The control and perf.gGwNrtRssiStopPow both start at -10, so the stored stop power
        // matches what the user sees. Setting Value throws if the designer Minimum is above -10.
        NUM_GW_RSSI_POW_STOP.Value = -10;
        perf.gGwNrtRssiStopPow = (double)-10.0;

        // Each folder gets its own try with an empty catch. A failure to create one is therefore
        // silent, does not stop the others, and leaves that folder missing.
        try
        {
            if (!Directory.Exists(dir_locales))
            {
                Directory.CreateDirectory(dir_locales);
            }
        }
        catch
        {
        }

        try
        {
            if (!Directory.Exists(dir_ini))
            {
                Directory.CreateDirectory(dir_ini);
            }
        }
        catch
        {
        }

        try
        {
            if (!Directory.Exists(dir_temp))
            {
                Directory.CreateDirectory(dir_temp);
            }
        }
        catch
        {
        }

        try
        {
            if (!Directory.Exists(dir_report))
            {
                Directory.CreateDirectory(dir_report);
            }
        }
        catch
        {
        }

        try
        {
            if (!Directory.Exists(dir_img))
            {
                Directory.CreateDirectory(dir_img);
            }
        }
        catch
        {
        }

        // draw_img 그리는 panel에 picturebox들을 붙이고,
        // arr_pb과 arr_img에 필요한 정보를 담아서 for 문으로 로딩
        assign_compo_to_arr();
        //chromium 기본 설정
        CefSettings cefSettings = new CefSettings();

        // dir_locales was created above before it is handed to LocalesDirPath. Any exception in
        // this block is shown in a message box, and that also skips RptChrome.CreateControl.
        try
        {
            //no gpu : pause error
            cefSettings.CefCommandLineArgs.Add("disable-gpu");

            cefSettings.LocalesDirPath = dir_locales;

            //wait chromium init
            do
            {
                // Initialize is called again on each pass until Cef.IsInitialized reports true, so
                // the constructor blocks here while the browser engine starts.
                Cef.Initialize(cefSettings);
            } while (!Cef.IsInitialized);

            //cef 초기화
            RptChrome.CreateControl();
        }
        catch (Exception ex)
        {
            MessageBox.Show("Report browser initialization failed: " + ex.Message);
        }
        //=================================================================
        //프로그램 공통 설정 init
        //=================================================================

        PN_PERF_PER_STEP.Location = new Point(8, 3);
        // Both step panels sit at the same point (8, 3) and overlap in their parent. The mask
        // editor is then centred on the form's size at this moment: a 1200 by 800 form and a 600
        // by 400 panel give (300, 200). Later resizes do not re-centre it from here.
        PN_PERF_CLK_STEP.Location = new Point(8, 3);
        // PN_NRT_MASK_EDITOR를 정중앙에 배치
        PN_NRT_MASK_EDITOR.Location = new Point(
            Size.Width / 2 - PN_NRT_MASK_EDITOR.Size.Width / 2,
            Size.Height / 2 - PN_NRT_MASK_EDITOR.Size.Height / 2
        );
        // 초기에 숨김
        hide_panel(PN_NRT_MASK_EDITOR);

        // The three gateway MAC command parameter sets are applied after the index and mask limits
        // above have been raised.
        set_gwt_mac_cmd_1_params();
        set_gwt_mac_cmd_2_params();
        set_gwt_mac_cmd_3_params();

        //2023.07.10 opening panel 추가
        Controls.Add(PN_NEW_DUT_MAKE);
        PN_NEW_DUT_MAKE.BringToFront();
        // The tab control is lifted 23 pixels above its container's top edge. Its height is the
        // report splitter distance plus 35, read before the splitter is moved to Height - 90
        // further down.
        TAB_LOG_SEL.Location = new Point(0, -(0 + 23));
        TAB_LOG_SEL.Size = new Size(658, (SPT_REPORT_WIN.SplitterDistance) + 35);
        // The opening panel copies TB_PRJ_NAME's back colour so the two match.
        PN_NEW_DUT_MAKE.Location = new Point(327, 33);
        PN_NEW_DUT_MAKE.BackColor = TB_PRJ_NAME.BackColor;

        //==================================================
        //NRT gPen*, gBrush*, gPerPen* gPerBrush* 초기화 
        //==================================================
        Color[] myColors =
        {
            Color.YellowGreen,
            Color.Violet,
            Color.DarkGreen,
            Color.LightSteelBlue,
            Color.Red,
            Color.SkyBlue,
            Color.Gray,
            Color.CornflowerBlue,
            Color.DeepPink,
            Color.Orange,
            Color.Green,
            Color.DarkViolet,
            Color.DarkSeaGreen,
            Color.Blue,
            Color.DarkRed,
            Color.Navy,
            Color.DimGray,
            Color.DarkSlateBlue,
            Color.Tomato,
            Color.DarkOrange
        };

        // Slot i of every palette array gets myColors[i]. The main arrays stop at index 9 and the
        // per arrays reach 19, so myColors must keep at least 20 entries.
        gMyPen[0] = new Pen(myColors[0]);
        gMyPen[1] = new Pen(myColors[1]);
        gMyPen[2] = new Pen(myColors[2]);
        gMyPen[3] = new Pen(myColors[3]);
        gMyPen[4] = new Pen(myColors[4]);
        gMyPen[5] = new Pen(myColors[5]);
        gMyPen[6] = new Pen(myColors[6]);
        gMyPen[7] = new Pen(myColors[7]);
        gMyPen[8] = new Pen(myColors[8]);
        gMyPen[9] = new Pen(myColors[9]);

        gMyBrush[0] = new SolidBrush(myColors[0]);
        gMyBrush[1] = new SolidBrush(myColors[1]);
        gMyBrush[2] = new SolidBrush(myColors[2]);
        gMyBrush[3] = new SolidBrush(myColors[3]);
        gMyBrush[4] = new SolidBrush(myColors[4]);
        gMyBrush[5] = new SolidBrush(myColors[5]);
        gMyBrush[6] = new SolidBrush(myColors[6]);
        gMyBrush[7] = new SolidBrush(myColors[7]);
        gMyBrush[8] = new SolidBrush(myColors[8]);
        gMyBrush[9] = new SolidBrush(myColors[9]);

        gMyPerPen[0] = new Pen(myColors[0]);
        gMyPerPen[1] = new Pen(myColors[1]);
        gMyPerPen[2] = new Pen(myColors[2]);
        gMyPerPen[3] = new Pen(myColors[3]);
        gMyPerPen[4] = new Pen(myColors[4]);
        gMyPerPen[5] = new Pen(myColors[5]);
        gMyPerPen[6] = new Pen(myColors[6]);
        gMyPerPen[7] = new Pen(myColors[7]);
        gMyPerPen[8] = new Pen(myColors[8]);
        gMyPerPen[9] = new Pen(myColors[9]);
        gMyPerPen[10] = new Pen(myColors[10]);
        gMyPerPen[11] = new Pen(myColors[11]);
        gMyPerPen[12] = new Pen(myColors[12]);
        gMyPerPen[13] = new Pen(myColors[13]);
        gMyPerPen[14] = new Pen(myColors[14]);
        gMyPerPen[15] = new Pen(myColors[15]);
        gMyPerPen[16] = new Pen(myColors[16]);
        gMyPerPen[17] = new Pen(myColors[17]);
        gMyPerPen[18] = new Pen(myColors[18]);
        gMyPerPen[19] = new Pen(myColors[19]);

        gMyPerBrush[0] = new SolidBrush(myColors[0]);
        gMyPerBrush[1] = new SolidBrush(myColors[1]);
        gMyPerBrush[2] = new SolidBrush(myColors[2]);
        gMyPerBrush[3] = new SolidBrush(myColors[3]);
        gMyPerBrush[4] = new SolidBrush(myColors[4]);
        gMyPerBrush[5] = new SolidBrush(myColors[5]);
        gMyPerBrush[6] = new SolidBrush(myColors[6]);
        gMyPerBrush[7] = new SolidBrush(myColors[7]);
        gMyPerBrush[8] = new SolidBrush(myColors[8]);
        gMyPerBrush[9] = new SolidBrush(myColors[9]);
        gMyPerBrush[10] = new SolidBrush(myColors[10]);
        gMyPerBrush[11] = new SolidBrush(myColors[11]);
        gMyPerBrush[12] = new SolidBrush(myColors[12]);
        gMyPerBrush[13] = new SolidBrush(myColors[13]);
        gMyPerBrush[14] = new SolidBrush(myColors[14]);
        gMyPerBrush[15] = new SolidBrush(myColors[15]);
        gMyPerBrush[16] = new SolidBrush(myColors[16]);
        gMyPerBrush[17] = new SolidBrush(myColors[17]);
        gMyPerBrush[18] = new SolidBrush(myColors[18]);
        gMyPerBrush[19] = new SolidBrush(myColors[19]);
        //========================================================
        CK_GW_AUTO_SHOW_RESULT_SF[0] = CK_GW_AUTO_SHOW_RESULT_SF7;
        // With slot 0 set just above, slots 1 to 8 take the remaining SF checkboxes in this order,
        // so result index i maps to the i-th box. _NUM_NRT_SF must be at least 9 or these
        // assignments throw.
        CK_GW_AUTO_SHOW_RESULT_SF[1] = CK_GW_AUTO_SHOW_RESULT_SF8;
        CK_GW_AUTO_SHOW_RESULT_SF[2] = CK_GW_AUTO_SHOW_RESULT_SF9;
        CK_GW_AUTO_SHOW_RESULT_SF[3] = CK_GW_AUTO_SHOW_RESULT_SF10;
        CK_GW_AUTO_SHOW_RESULT_SF[4] = CK_GW_AUTO_SHOW_RESULT_SF11;
        CK_GW_AUTO_SHOW_RESULT_SF[5] = CK_GW_AUTO_SHOW_RESULT_SF12;
        CK_GW_AUTO_SHOW_RESULT_SF[6] = CK_GW_AUTO_SHOW_RESULT_SF8_500;
        CK_GW_AUTO_SHOW_RESULT_SF[7] = CK_GW_AUTO_SHOW_RESULT_SF7_250;
        CK_GW_AUTO_SHOW_RESULT_SF[8] = CK_GW_AUTO_SHOW_RESULT_FSK;

        // The four frequency checkboxes fill slots 0 to 3, so _NUM_NRT_FREQ must be at least 4.
        CK_GW_AUTO_SHOW_RESULT_F[0] = CK_GW_AUTO_SHOW_RESULT_F1;
        CK_GW_AUTO_SHOW_RESULT_F[1] = CK_GW_AUTO_SHOW_RESULT_F2;
        CK_GW_AUTO_SHOW_RESULT_F[2] = CK_GW_AUTO_SHOW_RESULT_F3;
        CK_GW_AUTO_SHOW_RESULT_F[3] = CK_GW_AUTO_SHOW_RESULT_F4;

        myBr = new SolidBrush(Color.PaleGoldenrod);
        gRtbColor = Color.Black;
        gRtbBackColor = Color.White;
        gRtbFsize = (float)8.25;
        gRtbFstyle = FontStyle.Regular;
        gRtbFontStr = "Consolas";

        // gRtbFont is built once from gRtbFontStr, gRtbFsize and gRtbFstyle. Changing those values
        // later does not rebuild it.
        gRtbFont = new Font(gRtbFontStr, gRtbFsize, gRtbFstyle);

        rwc.gResizingScrt_flag = 0;
        SELECTED_BT_COLOR_BLUE = Color.Blue;
        TARGET_MASK_COLOR = Color.LightBlue;

        CH_LIST_COLOR = Color.Black;
        CERT_NOT_TEST_COLOR = Color.Black;
        CERT_DISABLED_COLOR = Color.Gray;
        MY_TEXT_COLOR_TESTING = Color.Green;
        MY_TEXT_COLOR_PASS = Color.Blue;
        MY_TEXT_COLOR_FAIL = Color.Red;
        MY_TEXT_COLOR_NONE = Color.Black;

        SUB_BT_SEL_COLOR = Color.DarkSeaGreen;
        SUB_WIN_TITLE_COLOR = Color.ForestGreen;
        SUB_WIN_TEXT_COLOR = Color.White;

        SELECTED_BT_COLOR_DBLUE = Color.DarkBlue;
        SELECTED_BT_COLOR_BLUE = Color.Blue;
        SELECTED_BT_COLOR_GRAY = Color.DimGray;
        SELECTED_BT_COLOR_GREEN = Color.DarkGreen;
        SELECTED_TXT_COLOR = Color.White;
        SELECTED_BK_COLOR = Color.LightSteelBlue;
        NON_SEL_BT_COLOR_LB = Color.SkyBlue;
        NON_SEL_BT_COLOR = Color.White;
        NON_SEL_TXT_COLOR_LB = Color.CornflowerBlue;
        NON_SEL_TXT_COLOR = Color.Black;
        RUNNING_LBT_COLOR = Color.Honeydew;

        //list command window
        //RTB_CMD_MANUAL 크기가 작아서 textBox처럼 줄바꿈 되는걸 보완하기 위한 작업
        listup_manual();

        //시리얼 통신용 클래스 rmt
        rmt = new dorribexRmt(RTB_SPY, serialPort_dorribex);

        //RWC502x용 scripter dorribex_ctrl_cmdr
        dorribex_ctrl_cmdr = new scripter(rmt,
            RTB_SEND_CMD, RTB_DORRIBEX_CMD_RSP, RTB_UTIL_RMT_CMD_LINES,
            RTB_SPY,
            TB_UTIL_RMT_FNAME, TB_UTIL_RMT_CMD_LINE,
            DGRID_DUT_CMD,
            NUM_UTIL_RMT_GET_LINE,
            serialPort_dorribex, CB_DORRIBEX_COMP, CB_DORRIBEX_COMP_BAUD, BT_CON_REMOTE_RS232, 0);

        //DUT control용 scripter     
        dut_ctrl_cmdr = new scripter(RTB_DUT_CMD_WIN,
            RTB_DUT_CMD_RSP, RTB_DUT_CMD_LINE, RTB_RSP_FROM_DUT,
            TB_DUT_CTRL_FNAME, TB_DUT_CTRL_CMD,
            DGRID_DUT_CMD,
            NUM_DUT_CTRL_CMD,
            serialPort_dut, CB_DUT_RS232_COMP, CB_DUT_RS232_BAUD, BT_CON_DUT_RS232, 0);
        // Any exception from binding the saved mask configuration to DGRID_NRT_MASK is swallowed.
        // The text the call returns is shown in a message box only while CK_SHOW_DEBUG_WIN is
        // visible.
        try
        {
            //load save config to grid table
            string result = _maskManager.BindConfigToGrid(DGRID_NRT_MASK);
            if (CK_SHOW_DEBUG_WIN.Visible)
            {
                MessageBox.Show("form1 " + result);
            }
        }
        catch (Exception)
        {
        }

        //load certification options
        myCertFt = new certCtrl(CERTI_ENUM_FUOTA, "FUOTA", TREE_CERTI_FT_TC,
            LB_FUOTA_CERTI_SEL_NUM, "V1.1", BT_CERTI_FUOTA_ALL_EXT, BT_RUN_FUOTA_CERTI_TEST, RTB_MY);

        //화면 셋업들
        rwc.selected_main_menu = rwc.MAIN_MENU_CERT;
        // The sub-page selections of all four areas are reset to 0 before Form1_Load runs, so it
        // starts from MAIN_MENU_CERT and the first sub-page of each area.
        rwc.selected_cert_sub = 0;
        rwc.selected_perf_sub = 0;
        rwc.selected_link_sub = 0;
        rwc.selected_util_sub = 0;
        // Form1_Load is called directly from the constructor with no arguments, after the
        // scripters, the mask grid and the FUOTA certCtrl already exist.
        Form1_Load();

        set_ck_per_graph();

        // The report splitter leaves 90 pixels below it: a splitter 600 pixels high gets a
        // distance of 510.
        SPT_REPORT_WIN.SplitterDistance = SPT_REPORT_WIN.Height - 90;
        
        // The five certification sub-panels share the point (3, 34) and overlap. The BringToFront
        // calls further down decide which one shows.
        PN_CERT_104_2.Location = new Point(3, 34);
        PN_CERT_104_5.Location = new Point(3, 34);
        PN_CERT_104_6.Location = new Point(3, 34);
        PN_CERT_104_APACK.Location = new Point(3, 34);
        PN_CERT_104_EDUR.Location = new Point(3, 34);
        perf_sel_perf_params_window(perf.TEST_PERF_PER_RX1);

        //set rx data rates
        rwc.Dlg_Visible(PN_TEST_PARMS_DR0, true);
        rwc.Dlg_Visible(PN_TEST_PARMS_DR1, true);
        rwc.Dlg_Visible(PN_TEST_PARMS_DR2, true);
        rwc.Dlg_Visible(PN_TEST_PARMS_DR3, true);
        rwc.Dlg_Visible(PN_TEST_PARMS_DR4, true);
        rwc.Dlg_Visible(PN_TEST_PARMS_DR5, true);
        rwc.Dlg_Visible(PN_TEST_PARMS_DR6, true);
        rwc.Dlg_Visible(PN_TEST_PARMS_DR7, true);

        rwc.Dlg_Visible(CK_PERF_RX1_DR6, true);
        rwc.Dlg_Visible(CK_PERF_RX1_DR7, true);

        rwc.Dlg_Visible(LB_PERF_RX1_DR6, true);
        rwc.Dlg_Visible(LB_PERF_RX1_DR7, true);
        //==========================================================
        PN_DRAW_CLK_SHIFT.Dock = DockStyle.Fill;
        // Docking with Fill makes each drawing panel take its parent's whole client area,
        // including the clock-shift panel set just above.
        PN_GRAPH_POW.Dock = DockStyle.Fill;
        PN_DRAW_PER.Dock = DockStyle.Fill;
        //===============================================
        TREE_CERTI_ReTX_TC.Nodes[0].Expand();
        // Each tree must already hold a root node, because Nodes[0] on an empty tree throws.
        TREE_CERTI_SIMIL_TC.Nodes[0].Expand();
        TREE_CERTI_APACK_TC.Nodes[0].Expand();
        TREE_CERTI_EDUR_TC.Nodes[0].Expand();

        // Among siblings, each BringToFront puts that control on top, so after both calls
        // PN_CERT_PLOSS sits above PN_CERT_104_2 if they share a parent.
        PN_CERT_104_2.BringToFront();
        PN_CERT_PLOSS.BringToFront();
        set_cert_tree_first_node();

        //fuota fragment 
        CB_FUOTA_REDUN.SelectedIndex = 2;

        //2022.04.21 nar test add
        set_sf_for_nst();

        // The resize handler is called by hand with a null sender and null event args, so it must
        // not dereference either. The height change that follows raises a real size change and
        // leaves the form one pixel taller.
        Form1_SizeChanged(null, null);

        //강제로 move, highlight 효과를 세팅
        Size = new Size(Size.Width, Size.Height + 1);

        // The control brought to front last ends on top, so PN_CONNECT_SETUP sits above
        // PB_EQUIP_ICO, which sits above CK_SHOW_DEBUG_WIN, when they share a parent.
        CK_SHOW_DEBUG_WIN.BringToFront();
        PB_EQUIP_ICO.BringToFront();
        PN_CONNECT_SETUP.BringToFront();

        enable_edt_clk_test(true);


        // The clock panel copies PN_PERF_TX_POWER's size. The three parameter group boxes take
        // GB_PERF_SENS_TEST_COND's width and 10 pixels less of its height, so a condition box 300
        // pixels high gives boxes 290 high.
        PN_PERF_CLK_IMM.Size = new Size(PN_PERF_TX_POWER.Size.Width, PN_PERF_TX_POWER.Size.Height);
        GRB_PERF_PER_TEST_PARAM.Size = new Size(GB_PERF_SENS_TEST_COND.Size.Width, GB_PERF_SENS_TEST_COND.Size.Height - 10);
        GRB_PERF_POW_TEST_PARAM.Size = new Size(GB_PERF_SENS_TEST_COND.Size.Width, GB_PERF_SENS_TEST_COND.Size.Height - 10);
        GRB_PERF_CLK_TEST_PARAM.Size = new Size(GB_PERF_SENS_TEST_COND.Size.Width, GB_PERF_SENS_TEST_COND.Size.Height - 10);

        // Each sub-parameter panel is placed 15 pixels above the bottom of a box as tall as
        // GB_PERF_SENS_TEST_COND. With a height of 300, the 115-high power panel lands at y = 170
        // and the 170-high PER panel at y = 115.
        PN_PERF_PER_SUB_PARAM.Size = new Size(277, 170);
        PN_PERF_POW_SUB_PARAM.Size = new Size(277, 115);
        PN_PERF_POW_SUB_PARAM.Location = new Point(10, (GB_PERF_SENS_TEST_COND.Size.Height - PN_PERF_POW_SUB_PARAM.Size.Height - 15));
        PN_PERF_PER_SUB_PARAM.Location = new Point(10, (GB_PERF_SENS_TEST_COND.Size.Height - PN_PERF_PER_SUB_PARAM.Size.Height - 15));

        init_ed_clk_test_result_title();

        set_init_form_size_and_pos();

        SPT_PERF_REPORT.SplitterDistance = 240;

        // The temporary text box checkbox copies the debug checkbox's visibility only at this
        // point; later changes are not mirrored.
        CK_SHOW_TMP_RTB.Visible = CK_SHOW_DEBUG_WIN.Visible;

        // The mask editor is initialised before RTB_NRT_MASK is hidden. When CK_SHOW_NRT_MASK is
        // also hidden, the legend box moves to the top at 60 pixels high and panel6 shrinks to 62.
        InitializeMaskEditor();
        RTB_NRT_MASK.Visible = false;
        if (!CK_SHOW_NRT_MASK.Visible)
        {
            // 편집기 UI 조작으로 기존 NRT_Mask 가리기
            GRB_NRT_LEGEND.Size = new Size(GRB_NRT_LEGEND.Size.Width, 60);
            GRB_NRT_LEGEND.Location = new Point(GRB_NRT_LEGEND.Location.X, 0);
            panel6.Size = new Size(panel6.Size.Width, 62);
        }
    }

    /// <summary>
    /// Although these fields are declared after the constructor, their initializers run before its
    /// body. As a result, rwc, perf, PrjData and nst already exist when the constructor sets
    /// rwc.selected_main_menu and perf.gGwNrtRssiStopPow.
    /// </summary>
    private SharedData SharedData = new SharedData();

    //------------------------------------------------------------
    private appCtrl rwc = new appCtrl();

    //perf
    private perfCtrl perf = new perfCtrl();

    //open_dut_report
    private PrjData PrjData = new PrjData();

    //nst
    private nstCtrl nst = new nstCtrl();

    /// <summary>
    /// Each image is read from the project resources when the form is created and kept in its field
    /// for the form's lifetime.
    /// </summary>
    private Image img_btn_run = Resources.run_s3;
    private Image img_btn_stop = Resources.stop_s3;
    private Image img_5020b_face = Resources.rwc5020b_about_img_s;
    private Image img_5020m_face = Resources.rwc5020m_about_img_s;
    private Image img_5021p_face = Resources.rwc5021p_about_img_s;
    private Image img_5020b_icon = Resources._5020B_image_s;
    private Image img_5021p_icon = Resources._5021p_icon;
    private Image img_5020m_icon = Resources._5020M_img_s;
    private Image img_lbt_burst1 = Resources.lbt_burst_1;
    private Image img_lbt_burst2 = Resources.lbt_burst_2;
    private Image img_gwt_nrt_wo_2020 = Resources.rwc5020_rwc2020_small;
    private Image img_gwt_nrt_w_2020 = Resources.rwc5020_w_rwc2020_small;
    private Image img_perf_logo = Resources.lora_perf_test_logo;
    private Image img_cert_logo = Resources.lora_certi_test_logo;
    private Image img_sk_cert_logo = Resources.skt_certi_test_logo;
    private Image img_report_header = Resources.report_header;

    //NRT, Certification relative data from rfFuncDef.h
    public int EU_CERTI_01_1 = 1;
    /// <summary>
    /// The test numbers run without gaps from 1 for EU_CERTI_01_1 to 47 for EU_CERTI_05_11.
    /// EU_CERTI_END is 48, one past the last, so a loop from 1 while below EU_CERTI_END visits all
    /// 47. They are public instance fields, not constants, so they cannot serve as case labels.
    /// </summary>
    public int EU_CERTI_01_2 = 2;
    public int EU_CERTI_02_1 = 3;
    public int EU_CERTI_02_2 = 4;
    public int EU_CERTI_02_3 = 5;
    public int EU_CERTI_02_4 = 6;
    public int EU_CERTI_02_5 = 7;
    public int EU_CERTI_03_1 = 8;
    public int EU_CERTI_04_1 = 9;
    public int EU_CERTI_04_1bi = 10;
    public int EU_CERTI_04_1bii = 11;
    public int EU_CERTI_04_1c = 12;
    public int EU_CERTI_04_1d = 13;
    public int EU_CERTI_04_1ei = 14;
    public int EU_CERTI_04_1eii = 15;
    public int EU_CERTI_04_1eiii = 16;
    public int EU_CERTI_04_2a = 17;
    public int EU_CERTI_04_2b = 18;
    public int EU_CERTI_04_2c = 19;
    public int EU_CERTI_04_2d = 20;
    public int EU_CERTI_05_1 = 21;
    public int EU_CERTI_05_2 = 22;
    public int EU_CERTI_05_3 = 23;
    public int EU_CERTI_05_4 = 24;
    public int EU_CERTI_05_5 = 25;
    public int EU_CERTI_05_6 = 26;
    public int EU_CERTI_05_7 = 27;
    public int EU_CERTI_05_8a = 28;
    public int EU_CERTI_05_8b = 29;
    public int EU_CERTI_05_8ci = 30;
    public int EU_CERTI_05_8cii = 31;
    public int EU_CERTI_05_8ciii = 32;
    public int EU_CERTI_05_8civ = 33;
    public int EU_CERTI_05_8d = 34;
    public int EU_CERTI_05_8e = 35;
    public int EU_CERTI_05_8fi = 36;
    public int EU_CERTI_05_8fii = 37;
    public int EU_CERTI_05_9a = 38;
    public int EU_CERTI_05_9b = 39;
    public int EU_CERTI_05_9c = 40;
    public int EU_CERTI_05_9d = 41;
    public int EU_CERTI_05_9ei1 = 42;
    public int EU_CERTI_05_9ei2 = 43;
    public int EU_CERTI_05_10a = 44;
    public int EU_CERTI_05_10b = 45;
    public int EU_CERTI_05_10c = 46;
    public int EU_CERTI_05_11 = 47;
    public int EU_CERTI_END = 48;


    /// <summary>
    /// These copy the same counts that size the two checkbox arrays below.
    /// </summary>
    public int NUM_NRT_SF = _NUM_NRT_SF;
    public int NUM_NRT_FREQ = _NUM_NRT_FREQ;

    /// <summary>
    /// These are file name suffixes for generated reports; the certification and performance ones
    /// end in .doc.
    /// </summary>
    private string CERT_EU_TEST_RESULT_STR = "_CERTIFICATION_EU_TEST_RESULT.doc";
    private string CERT_US_TEST_RESULT_STR = "_CERTIFICATION_USCA_TEST_RESULT.doc";
    private string CERT_SK_TEST_RESULT_STR = "_CERTIFICATION_SKT_TEST_RESULT.doc";
    private string CERT_KR_TEST_RESULT_STR = "_CERTIFICATION_KR_TEST_RESULT.doc";
    private string CERT_IN_TEST_RESULT_STR = "_CERTIFICATION_IN_TEST_RESULT.doc";
    private string CERT_AS_TEST_RESULT_STR = "_CERTIFICATION_AS_TEST_RESULT.doc";
    private string CERT_ALL_TEST_RESULT_STR = "_CERTIFICATION_ALL_TEST_RESULT.doc";
    private string PERF_PER_ED_TEST_RESULT_STR = "_ED_PERFORMANCE_TEST_RESULT.doc";
    private string PERF_PER_GW_TEST_RESULT_STR = "_GW_PERFORMANCE_TEST_RESULT.doc";
    private string PERF_PER_NS_TEST_RESULT_STR = "_NS_PERFORMANCE_TEST_RESULT.doc";
    private string PERF_GW_AUTO_TEST_RESULT_STR = "_GW_NON_REGRESSION_TEST_RESULT.doc";

    private string PERF_LBT_TEST_RESULT_STR = "_LBT_TEST_RESULT.doc";
    /// <summary>
    /// The LBT mode results and the FUOTA results below end in .rtf instead of .doc.
    /// </summary>
    private string LBT_CHANN_RESULT_NAME_STR = "_EDT_LBT_CHANN_MODE_TEST_RESULT.rtf";
    private string LBT_BURST_RESULT_NAME_STR = "_EDT_LBT_BURST_MODE_TEST_RESULT.rtf";

    private string FUNC_FUOTA_CERT_RESULT_NAME_STR = "_FUOTA_CERT_TEST_RESULT.rtf";
    private string FUNC_FUOTA_RESULT_NAME_STR = "_FUOTA_TEST_RESULT.rtf";

    /// <summary>
    /// The summary rule starts with a tab and ends with a newline, so appending it adds a full
    /// indented line; PERF_HEAD_STR_LINE has neither.
    /// </summary>
    private string RESULT_SUMMARY_BOX_LINE =
        "\t━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━\n";

    private string PERF_HEAD_STR_LINE = "━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━━";

    private string PERF_POW_TEST_CERTI_CW = "CERTI_CW";
    private string PERF_POW_TEST_CERTI_DL_CNT = "CERTI_DL_CNT";
    private string PERF_POW_TEST_NORMAL_UL = "NORMAL_UL";

    //NST
    private string gSpRspStr = "";
    /// <summary>
    /// Both arrays take their length from the NRT SF and frequency counts and hold checkbox
    /// references set in the constructor. Any slot beyond those assigned stays null.
    /// </summary>
    private CheckBox[] CK_GW_AUTO_SHOW_RESULT_SF = new CheckBox[_NUM_NRT_SF];
    private CheckBox[] CK_GW_AUTO_SHOW_RESULT_F = new CheckBox[_NUM_NRT_FREQ];

    /// <summary>
    /// The leading spaces are part of both strings, so any text compared against them must carry
    /// the same spacing.
    /// </summary>
    private string UTIL_RUN_TEXT = "       RUN";
    private string UTIL_STOP_TEXT = "       STOP";

    private int PERF_TEST_ITEM_BOX_POS_Y = 12;
    /// <summary>
    /// The codes 1 and 2 select the certification and the performance part when saving DUT INI
    /// data.
    /// </summary>
    private int _SAVE_INI_DUT_PART_CERT = 1;
    private int _SAVE_INI_DUT_PART_PERF = 2;


    private bool gPaint_flag_PN_DRAW_TPOW_PIDX = true;
    private string MSG_RWC502x_NOT_CONNECTED = "RWC502x is not Connected";

    /// <summary>
    /// The image ids are not contiguous: 16, 18, 19 and 21 to 25 do not appear in this list. A new
    /// id must not clash with any value listed here.
    /// </summary>
    private int PASTE_RSLT1_IMG = 1;
    private int PASTE_RSLT2_IMG = 2;
    private int PASTE_LOGO_IMG = 3;
    private int PASTE_EQUIP_IMG = 4;
    private int PASTE_CERTI_LOGO_IMG = 5;
    private int PASTE_PERF_IMG = 6;
    private int PERF_LOGO_IMG = 7;
    private int EU_CERTI_LOGO_IMG = 8;
    private int US_CERTI_LOGO_IMG = 9;
    private int AS_CERTI_LOGO_IMG = 10;
    private int KR_CERTI_LOGO_IMG = 11;
    private int IN_CERTI_LOGO_IMG = 12;
    private int AU_CERTI_LOGO_IMG = 13;
    private int CN_CERTI_LOGO_IMG = 14;
    private int SK_CERTI_LOGO_IMG = 15;
    private int REPORT_HEADER_IMG = 17;
    private int RWC5020_IMG = 20;
    private int PASTE_PERF_PER_IMG = 26;
    private int PASTE_PERF_POW_IMG = 27;
    private int PASTE_PERF_POW2_IMG = 28;
    private int PASTE_PERF_GW_IMG = 29;
    private int PERF_CW_SET_IMG = 30;
    private int PERF_GW_IMD_IMG = 31;


    /// <summary>
    /// The bitmap names carry no folder part. The scratch names tmp0 to tmp12 give 13 separate
    /// files.
    /// </summary>
    private string RESULT_BMP_FNAME_GW = "gw.bmp";
    private string RESULT_BMP_FNAME_NRT_SNR_VS_POW = "nrt_snr_vs_pow.bmp";
    private string RESULT_BMP_FNAME_NRT_PER_VS_POW = "nrt_per_vs_pow.bmp";
    private string RESULT_BMP_FNAME_NRT_RSSI_CH_MEAN = "nrt_rssi_vs_mean.bmp";
    private string RESULT_BMP_FNAME_NRT_RSSI_CH_ERR = "nrt_rssi_vs_err.bmp";
    private string RESULT_BMP_FNAME_NRT_SENSITIVITY = "nrt_sens.bmp";
    private string RESULT_BMP_FNAME_NRT_FREQ_TOL = "nrt_freq_tol.bmp";
    private string RESULT_BMP_FNAME_NRT_CW_INF = "nrt_cw_inf.bmp";

    private string RESULT_BMP_FNAME_PER = "per.bmp";
    private string RESULT_BMP_FNAME_POW = "pow.bmp";
    private string RESULT_BMP_FNAME_POW2 = "pow2.bmp";

    private string RESULT_BMP_FNAME_0 = "tmp0.bmp";
    private string RESULT_BMP_FNAME_1 = "tmp1.bmp";
    private string RESULT_BMP_FNAME_2 = "tmp2.bmp";
    private string RESULT_BMP_FNAME_3 = "tmp3.bmp";
    private string RESULT_BMP_FNAME_4 = "tmp4.bmp";
    private string RESULT_BMP_FNAME_5 = "tmp5.bmp";
    private string RESULT_BMP_FNAME_6 = "tmp6.bmp";
    private string RESULT_BMP_FNAME_7 = "tmp7.bmp";
    private string RESULT_BMP_FNAME_8 = "tmp8.bmp";
    private string RESULT_BMP_FNAME_9 = "tmp9.bmp";
    private string RESULT_BMP_FNAME_10 = "tmp10.bmp";
    private string RESULT_BMP_FNAME_11 = "tmp11.bmp";
    private string RESULT_BMP_FNAME_12 = "tmp12.bmp";

    private int SCROLL_SCALE = 5;

    private bool gFuotaFragChanged_flag = true;

    // An array containing the allowed values: 1, 2, 4, 5, 8 or 10
    private int[] allowedValues = { 1, 2, 4, 5, 8, 10 };
    /// <summary>
    /// glastValue starts at 1, the first entry of allowedValues. It is a decimal, the same type as
    /// NumericUpDown.Value.
    /// </summary>
    private decimal glastValue = 1;

    /// <summary>
    /// The margins are public instance values, so other code can change them at run time. The XB/YB
    /// pair is 5 pixels larger than the XF/YF pair in each direction.
    /// </summary>
    public int XB_MARGIN_INIT = 30;
    public int YB_MARGIN_INIT = 35;
    public int XF_MARGIN_INIT = 25;
    public int YF_MARGIN_INIT = 30;

    public int DISP_MIN_T_FOR_SAFE = 80;
}
