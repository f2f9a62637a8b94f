/*
 * Holds the state of the main window: several hundred Windows Forms control references, references
 * to worker Thread objects, colour, font and flag fields, and ten cached delegates (their types
 * are declared in Form1.FieldsSettings.cs) that the helpers in Form1_utils.cs hand to
 * Control.Invoke, so that threads other than the UI thread can read and change controls.
 */
namespace PritaVel
{
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using CefSharp.WinForms;
using myJsonCtrl;

public partial class Form1 : Form
{
    /// <summary>
    /// Flag-like fields mix types: SUPPORT_CN_ICA and USE_BOX_TITLE are bool, while
    /// DOC_DEBUG_MESSAGE_ON, PDF_ONLY and CERT_SELETIVE are int. An int cannot be used directly as
    /// an if condition in C#, so the int ones are tested by comparison and can hold values other
    /// than 0 and 1.
    /// </summary>
    private bool SUPPORT_CN_ICA;
    /// <summary>
    /// Brush wraps a native GDI+ object and implements IDisposable. Assigning a new brush to this
    /// field does not release the one it replaces.
    /// </summary>
    private Brush myBr;
    private bool USE_BOX_TITLE;
    private int DOC_DEBUG_MESSAGE_ON;
    private int PDF_ONLY;
    private int CERT_SELETIVE;
    /// <summary>
    /// Public, so any code holding the Form1 can read or replace it; null until assigned. A Form
    /// shown modelessly with Show is disposed when it closes, and a disposed instance cannot be
    /// shown again.
    /// </summary>
    public Form_dut_ctrl dut_mon_form;
    /// <summary>
    /// Public and null until assigned, like dut_mon_form. Its type is Form_rmon.
    /// </summary>
    public Form_rmon rmonForm;
    /// <summary>
    /// Each Thread field holds one worker thread reference and is null until a thread object is
    /// created. A Thread can be started only once: Start on a thread that has already run throws
    /// ThreadStateException, so running a job again needs a new Thread stored in the field. Unless
    /// IsBackground is set to true, a thread still running when the window closes keeps the process
    /// alive. A new Thread runs in a multithreaded apartment by default.
    /// </summary>
    private Thread scan_ip_thr;
    private Thread thr_auto_perf;
    private Thread thr_auto_link;
    private Thread thr_send_mac_send_single;
    private Thread thr_stop_mac_send_single;
    private Thread thr_auto_cert;
    private Thread thr_auto_nst;
    private Thread thr_auto_gwnrt;
    private Thread thr_auto_fuota;
    private Thread thr_auto_lbt;
    private Thread thr_auto_scrt;
    private Thread thr_ethernet;
    private Thread thr_open_dut;
    private Thread Send_Cmd_thr;
    private Thread thr_gen;
    private Thread thr_del_dut;
    private Thread thr_init_params;
    private Thread disp_rslt_thr;
    private Thread eu_check_change_thr;
    private Thread rmt_proc_thr;
    private Thread refrash_per_thr;
    private Thread thr_resize;
    private Thread thr_gwt_nrt_graph_update;
    private Thread thr_save_spy;
    private Thread mfg_proc_thr;
    private Thread thr_show_remov;
    private Thread thr_fuota_enc;
    /// <summary>
    /// StreamWriter buffers text in memory. Written lines reach the file only on Flush, Close or
    /// Dispose, or when the buffer fills, so a process that ends without closing the writer can
    /// lose the tail of the output. Null until a writer is opened.
    /// </summary>
    private StreamWriter swLaDump;
    /// <summary>
    /// Font implements IDisposable like the brush. A Font built from gRtbFontStr, gRtbFsize and
    /// gRtbFstyle needs gRtbFsize assigned first: the Font constructors reject a size of zero or
    /// less with ArgumentException, and this field starts at 0.
    /// </summary>
    private Font gRtbFont;
    private Color gRtbColor;
    private Color gRtbBackColor;
    private string gRtbFontStr;
    private float gRtbFsize;
    /// <summary>
    /// FontStyle is a flags enum whose zero value is Regular, so the default here means plain text.
    /// Styles combine with bitwise OR: Bold (1) | Italic (2) gives 3.
    /// </summary>
    private FontStyle gRtbFstyle;
    /// <summary>
    /// Point is a struct, so it starts at (0,0) and is copied on assignment. A location stored here
    /// keeps its value after the mouse event arguments it came from are gone.
    /// </summary>
    private Point myPanelMouseDownLocation;
    /// <summary>
    /// Every Color field holds default(Color), which equals Color.Empty, until assigned.
    /// Color.Empty has an ARGB value of 0, yet Color equality also compares name and state. So
    /// Color.FromArgb(0) == Color.Empty is false, and a test against Color.Empty only recognises a
    /// colour that was never set, not one that merely looks transparent black.
    /// </summary>
    private Color TARGET_MASK_COLOR;
    private Color CH_LIST_COLOR;
    private Color CERT_NOT_TEST_COLOR;
    private Color CERT_DISABLED_COLOR;
    private Color MY_TEXT_COLOR_TESTING;
    private Color MY_TEXT_COLOR_PASS;
    private Color MY_TEXT_COLOR_FAIL;
    private Color MY_TEXT_COLOR_NONE;
    private Color SUB_BT_SEL_COLOR;
    private Color SUB_WIN_TITLE_COLOR;
    private Color SUB_WIN_TEXT_COLOR;
    private Color SELECTED_BT_COLOR_DBLUE;
    private Color SELECTED_BT_COLOR_BLUE;
    private Color SELECTED_BT_COLOR_GRAY;
    private Color SELECTED_BT_COLOR_GREEN;
    private Color SELECTED_TXT_COLOR;
    private Color SELECTED_BK_COLOR;
    private Color NON_SEL_BT_COLOR_LB;
    private Color NON_SEL_BT_COLOR;
    private Color NON_SEL_TXT_COLOR_LB;
    private Color NON_SEL_TXT_COLOR;
    private Color RUNNING_LBT_COLOR;
    /// <summary>
    /// Public int fields, so other classes holding the form can read and set them directly. Both
    /// start at 0.
    /// </summary>
    public int EU_CERTI_IDLE;
    public int gStop_resizing;
    private dorribexRmt rmt;
    /// <summary>
    /// Two scripter fields, so each can hold its own instance; both are null until assigned.
    /// </summary>
    private scripter dorribex_ctrl_cmdr;
    private scripter dut_ctrl_cmdr;
    private GwCtrl myGwData;
    /// <summary>
    /// myCertRg, myCertRgReTX, myCertRgSimil, myCertRgApack, myCertRgEdur and myCertFt share the
    /// certCtrl type. Each holds its own reference and is null until assigned.
    /// </summary>
    private certCtrl myCertRg;
    private certCtrl myCertRgReTX;
    private certCtrl myCertRgSimil;
    private certCtrl myCertRgApack;
    private certCtrl myCertRgEdur;
    private certCtrl myCertFt;
    /// <summary>
    /// gSep is an int and gSepChar a string. The string starts as null, not as an empty string.
    /// Concatenating with it yields the other operand unchanged ("a" + null gives "a"), but reading
    /// a member such as Length throws NullReferenceException.
    /// </summary>
    private int gSep;
    private string gSepChar;
    /// <summary>
    /// Each of the ten fields from here on caches a delegate to the matching helper in
    /// Form1_utils.cs; the helper sets it on first use and passes it to Control.Invoke when it is
    /// called off the UI thread.
    /// </summary>
    private SetRtbLines_Delegate _setLineNum;
    private SetSel_Delegate _selector;
    private SetPos_Delegate _Poser;
    private GetLineNum_Delegate _LineNumGetter;
    private GetText_Delegate _textGetter;
    private GetNdText_Delegate _NdtextGetter;
    private GetNdName_Delegate _NdNameGetter;
    private SetNdText_Delegate _NdtextSetter;
    private SetText_Delegate _textSetter;
    private myAddText_Delegate _textAppender;
    private int _SAVE_INI_DUT_PART_ALL;
    /// <summary>
    /// A const is replaced by its value, 0, wherever it is used and cannot change at run time.
    /// Because it is private, only Form1 and its nested classes can see it.
    /// </summary>
    private const int _gLocalTime = 0;
    /// <summary>
    /// Starts at 0, which is also the first valid index of any list. A zero here therefore cannot
    /// be told apart from an unset value by the value alone.
    /// </summary>
    private int gPerfClkSelIdx;
    /// <summary>
    /// The gPaint_flag_ fields are bools that start false. Their suffixes repeat the names of Panel
    /// fields declared below, such as PN_SNR_VS_POW and PN_PER_VS_POW.
    /// </summary>
    private bool gPaint_flag_PN_RSSI_CH_ERR_VS_POW;
    private bool gPaint_flag_PN_SNR_VS_POW;
    private bool gPaint_flag_PN_RSSI_CH_MEAN_VS_POW;
    private bool gAllNrtChartDoNotUpdate;
    private bool gPaint_flag_PN_PER_VS_POW;
    private bool gPaint_flag_PN_SENS_VS_POW;
    private bool gPaint_flag_PN_PER_VS_FOFFSET;
    private bool gPaint_flag_PN_CW_INF_RESULT;
    private bool gPaint_flag_PN_DRAW_PER;
    private bool gPaint_flag_PN_DRAW_TPOW_CHIDX;
    private int PASTE_RSLT0_IMG;
    private bool gPaint_flag_PN_MFG_FLOW_IMG_TRANSP;
    private int gChaning_Vary_Freq;
    private bool gPaint_flag_PN_DRAW_CLK_SHIFT;
    private int gNrtDgrid_initializing_flag;
    /// <summary>
    /// IContainer collects the components added to it, and disposing the container disposes each of
    /// them. That lets non-visual items be released together with the form.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Menu items: a ToolStripMenuItem shows its children through its DropDownItems collection, and
    /// a ToolStripSeparator only draws a dividing line.
    /// </summary>
    private MenuStrip menuStrip1;
    private ToolStripMenuItem projectToolStripMenuItem;
    private ToolStripMenuItem projectToolStripMenuItem1;
    private ToolStripMenuItem newProjectToolStripMenuItem1;
    private ToolStripMenuItem openProjectToolStripMenuItem1;
    private ToolStripMenuItem delCurrentProjectToolStripMenuItem1;
    private ToolStripMenuItem dUTToolStripMenuItem;
    private ToolStripMenuItem newDUTToolStripMenuItem1;
    private ToolStripMenuItem delCurrentDUTToolStripMenuItem1;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem projectListToolStripMenuItem1;
    private ToolStripMenuItem openDemoProjectToolStripMenuItem;
    private ToolStripMenuItem setupToolStripMenuItem;
    private ToolStripMenuItem cONNECTRWC5020AToolStripMenuItem;
    private ToolStripMenuItem dUTControlToolStripMenuItem;
    private ToolStripMenuItem openPortToolStripMenuItem;
    private ToolStripMenuItem loadUserCmdsToolStripMenuItem;
    private ToolStripMenuItem showCmdsToolStripMenuItem;
    private ToolStripMenuItem dUTMonitorToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem makeTempleteToolStripMenuItem;
    private ToolStripMenuItem controlDUTGWToolStripMenuItem;
    private ToolStripMenuItem configIPToolStripMenuItem;
    private ToolStripMenuItem popDUTMonitorToolStripMenuItem;
    private ToolStripMenuItem testConfigToolStripMenuItem;
    private ToolStripMenuItem remoteByOtherToolStripMenuItem;
    private ToolStripMenuItem configRemotePortToolStripMenuItem;
    private ToolStripMenuItem showCmdListToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem favorateEnvToolStripMenuItem;
    private ToolStripMenuItem utilityToolStripMenuItem;
    private ToolStripMenuItem dUTControlToolStripMenuItem1;
    private ToolStripMenuItem dorriBex5020xControlToolStripMenuItem;
    private ToolStripMenuItem screenCaptureToolStripMenuItem;
    private ToolStripMenuItem readRemoteCmdToolStripMenuItem;
    private ToolStripMenuItem readCmdsToolStripMenuItem;
    private ToolStripMenuItem clearCmdsToolStripMenuItem;
    private ToolStripMenuItem hepToolStripMenuItem;
    private ToolStripMenuItem manualStripMenuItem;
    private ToolStripMenuItem checkUpgradeToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItem LicensetoolStripMenuItem;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem aboutApplicationToolStripMenuItem;
    private ToolStripMenuItem homePageToolStripMenuItem;
    /// <summary>
    /// A SplitContainer divides its area into two panels. SplitterDistance must stay within the
    /// range that Panel1MinSize and Panel2MinSize allow for the current width or height; setting it
    /// outside that range throws. Shrinking the container can also leave too little room for both
    /// minimums.
    /// </summary>
    private SplitContainer SPT_FRAME;
    private SplitContainer SPT_MENU;
    private Panel PN_MAIN_MENU;
    private Button BT_SEL_UTIL_TAB;
    private Button BT_SEL_CERTI_TAB;
    private Panel panel24;
    private Button BT_SEL_PERF_TAB;
    private Button BT_SEL_LINK_LOG_TAB;
    private Panel panel26;
    private Panel panel25;
    private Panel panel23;
    private GroupBox GB_PRJ_PATH;
    private Panel PN_NEW_DUT_MAKE;
    private ComboBox CB_DUT_LIST;
    private Button BT_NEW_DUT;
    private Label label15;
    private TextBox TB_PROJECT_PATH;
    private TextBox TB_PRJ_NAME;
    private Label label16;
    private Label label14;
    private SplitContainer SPT_REPORT;
    private GroupBox GB_REPORT_PATH;
    private TextBox TB_DUT_PATH;
    private Label label67;
    private Label label23;
    private TextBox TB_REPORT_FNAME;
    private Panel PN_REPORT_BT;
    private Panel PN_SEND_MAC_CMD_TITLE_BAR;
    private Button BT_GET_CLB_TIME;
    /// <summary>
    /// ProgressBar.Value must lie between Minimum and Maximum, which default to 0 and 100.
    /// Assigning 101 to a bar with the default range throws an ArgumentException rather than
    /// clamping.
    /// </summary>
    private ProgressBar PROG_LA_DUMP;
    private Label LB_LOG_LINE_NUM;
    private CheckBox CK_LINK_SHOW_RAW_DATA;
    private CheckBox CK_CLEAR_LOG_BEFORE_DUMP;
    private Button BT_SAVE_LOG_AS_FILE;
    private Label LB_SEND_MAC_CMD_TITLE;
    private TextBox TB_LOGGING_FNAME;
    private CheckBox CK_SHOW_RMT_SCR_IN_LOGGING;
    private Panel PN_TIME_WIN;
    private Panel panel41;
    private Panel PN_TIMER_TITLE_BAR;
    private Label label364;
    private Label label363;
    private Label label362;
    private Label label361;
    private Label LB_ELAPSED_TIME_CURR_ITEM;
    private Label LB_ESTI_TIME_CURR_ITEM;
    private Label LB_ELAPSED_TIME_TOTAL;
    private Label LB_ESTI_TIME_TOTAL;
    private Label label359;
    private GroupBox GR_GW_AUTO_REPORT_OPT;
    private RadioButton RB_GW_AUTO_WRT_SF;
    private RadioButton RB_GW_AUTO_WRT_FSF;
    private RadioButton RB_GW_AUTO_WRT_FREQ;
    private Button BT_OPEN_REPORT;
    private CheckBox CK_BLACK_SCREEN;
    private Panel PN_GWT_NRT_GRAPH_TEMP;
    private Panel PN_STATUS_BOTTOM;
    private Label LB_REMOTE_STAT;
    private GroupBox groupBox17;
    private TextBox TB_AGC_STAT;
    private GroupBox groupBox16;
    private Label LB_REF_CLK_TITLE;
    /// <summary>
    /// ComboBox.SelectedIndex is -1 when nothing is selected. Assigning an index outside -1 to
    /// Items.Count - 1 throws ArgumentOutOfRangeException, and SelectedItem is null while the index
    /// is -1.
    /// </summary>
    private ComboBox CB_SYS_REF_CLK_SEL;
    private Button BT_RESET_FORM_SIZE;
    private Label LB_CONFIG_STAT_TEXT;
    private Panel PN_DUT_PORT_CTRL;
    private Label LB_DUT_BRATE;
    private Label LB_DUT_PORT_NAME;
    private Label LB_DUT_PORT;
    private CheckBox CK_SEND_CMD_2_DUT_CERTI;
    private Panel PN_2020_IMG;
    private Label LB_DORRIBEX2010A_STAT;
    private Label LB_PC_REMOTE_CMD;
    /// <summary>
    /// A control may only be changed from the thread that created its handle. With
    /// CheckForIllegalCrossThreadCalls on, which is its default while a debugger is attached, a
    /// worker that sets Text directly gets InvalidOperationException. The helpers in Form1_utils.cs
    /// route such calls through the UI thread instead.
    /// </summary>
    private TextBox TB_STATUS;
    private Panel PN_UTIL_SCR_CAPT;
    private Panel panel9;
    private Button BT_MOVE_TO_SENS;
    private Button BT_RUN_SENS_UTIL;
    private Label label245;
    private Button BT_MOVE_TO_POW_CH;
    private Button BT_MOVE_TO_POW_TIME;
    private Button BT_MOVE_TO_LINK;
    private Panel panel89;
    private Panel PN_CLOSE_SCR_CAPT;
    private Label label545;
    /// <summary>
    /// PictureBox does not dispose the Image it shows when Image is replaced. Each bitmap assigned
    /// stays alive until it is disposed separately or collected.
    /// </summary>
    private PictureBox PB_CAPT;
    private Panel PN_UTIL_SCR_TITLE_BAR;
    private CheckBox CK_CAPT_DORRIBEX2020;
    private Button BT_SCR_CAPT;
    private Button BT_REMOTE_VIEW;
    private CheckBox CK_RMON_EN;
    private Panel panel10;
    private Label label600;
    private Label TB_CAPTURED_FNAME;
    private Panel panel46;
    private Label label81;
    private Label LB_CAPT_BMP_NUM;
    /// <summary>
    /// ListBox.Items holds objects and shows each through ToString. SelectedIndex is -1 when
    /// nothing is selected, and SelectedItem is null then.
    /// </summary>
    private ListBox LST_CAPT_BMP;
    private Panel PN_CONFIG;
    private Panel panel47;
    private Label label307;
    private Label label212;
    private Label label262;
    private Label label204;
    private Label label244;
    private Label label203;
    /// <summary>
    /// NumericUpDown.Value is a decimal. User input is clamped to Minimum and Maximum, but setting
    /// Value in code outside that range throws ArgumentOutOfRangeException. Converting Value with
    /// (int) truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
    /// </summary>
    private NumericUpDown NUM_SPY_MAX_LINE;
    private NumericUpDown NUM_NRT_MAX_LINE;
    private NumericUpDown NUM_LINK_MAX_LINE;
    /// <summary>
    /// With AutoCheck on, checking a RadioButton clears the other RadioButtons in the same parent
    /// container. RB_GREEN, RB_GRAY and RB_BLUE exclude one another only if they share a parent.
    /// </summary>
    private RadioButton RB_GREEN;
    private CheckBox CK_SHOW_AGC_INFO_W_LINK_MSG;
    private CheckBox CK_INIT_PERF_PARAM_WITH_NEW_DUT;
    private CheckBox CK_SHOW_LOCAL_IP_ON_APP;
    private CheckBox CK_LOAD_PROJECT;
    private RadioButton RB_GRAY;
    private RadioButton RB_BLUE;
    private CheckBox CK_OPEN_DUT_PORT_AT_START;
    private CheckBox CK_RELOAD_DUT_CTRL_AT_START;
    private CheckBox CK_OPEN_DOCS;
    private Panel panel19;
    private Label label224;
    private Panel panel5;
    private Label label59;
    private Panel panel52;
    private Label label27;
    private Panel panel63;
    private Label label70;
    private Panel panel49;
    private Label label13;
    /// <summary>
    /// This field is a CheckBox, although the ComboBox fields use the same CB_ prefix.
    /// </summary>
    private CheckBox CB_WITHOUT_NAME;
    private Panel panel2;
    private Panel PN_CLOSEBOX_SET_FAVOR;
    private Label label30;
    private Button BT_PN_CINFIG_CLOSE;
    private Panel PN_PERF_TEST_CONFIG;
    private Panel panel11;
    private Button BT_DEFAULT_PARAMS;
    private Button BT_CANCEL_PARAM;
    private Button BT_SYNC_TO_DORRIBEX5020A;
    private Panel PN_CONFIG_TITLE;
    private Label label504;
    private Panel PN_CLOSE_PERF_TEST_CFG;
    private Label LB_CONFIG_TITLE;
    private Panel panel57;
    private Panel PN_SIGNALING_PARM_SUB;
    private Panel PN_CH_PARM_EXT;
    private Panel PN_ADV_CH;
    private GroupBox GR_RF_PARAM;
    private Panel PN_RF_PARAM_PLOSS;
    private NumericUpDown NUM_RF_PATHLOSS;
    private Label label437;
    private Label label435;
    private Panel PN_RF_PARAM_RX_GAIN;
    private Label label127;
    private Label LB_INPUT_POW_RANGE;
    private NumericUpDown NUM_RX_GAIN_WARN_TO;
    private ComboBox CB_RX_INIT_GAIN;
    private Label label413;
    private Label label8;
    private Label label550;
    private Panel PN_FREQ_OFS;
    private Label label439;
    private Label label436;
    private NumericUpDown NUM_RF_FREQ_OFFSET;
    private Panel PN_SYSCLK_OFS;
    private Label label514;
    private Label label513;
    private NumericUpDown NUM_RF_SYSCLK_OFFSET;
    private Panel PN_TIME_OFS;
    private Label label438;
    private NumericUpDown NUM_RF_TIME_OFFSET;
    private Label label440;
    private NumericUpDown NUM_RF_TX_POW;
    private Label label434;
    private Label label432;
    private GroupBox GR_RF_CH_INFO;
    private Panel PN_PARAM_CH_SUB_INFO;
    private Panel PN_CLB_RF_PARAM;
    private ComboBox CB_PROT_BEACON_DR;
    private NumericUpDown NUM_PROT_BEACON_FREQ;
    private ComboBox CB_PROT_BEACON_PING_DR;
    private Label label164;
    private NumericUpDown NUM_CFG_PING_FREQ;
    private Label label336;
    private Label label572;
    private Label label337;
    private Label label305;
    private Label LB_BCON_INFO;
    private Label label571;
    private Panel PN_RF_RX2_INFO;
    private Label LB_RF_CH_INFO_RX2_DR;
    private Label LB_RF_CH_INFO_RX2_FREQ;
    private Label label428;
    private Label label429;
    private ComboBox CB_CFG_RX2_DR;
    private NumericUpDown NUM_CFG_RX2_FREQ;
    private Label label433;
    private Panel PN_RF_CN_RXC_INFO;
    private ComboBox CB_RF_CH_INFO_RX2_FREQ;
    private ComboBox CB_RF_CH_INFO_RX2_DR;
    private Label label431;
    private Label label430;
    private Panel PN_RF_CH_LIST;
    private Panel PN_UL_CH_LIST_ITEMS;
    private Panel PN_CHANGE_UL_CH_FREQ;
    private Label label168;
    private Label label202;
    private NumericUpDown NUM_CH_VERI_FREQ;
    /// <summary>
    /// Assigning Text to a RichTextBox replaces all content and formatting, while AppendText adds
    /// at the end. Line breaks are stored as single "\n" characters, so a "\r\n" written in comes
    /// back one character shorter per line.
    /// </summary>
    private RichTextBox RTB_DL_CH_LISTUP;
    private RichTextBox RTB_UL_CH_LISTUP;
    private Panel PN_GW_CH_LIST_ITEMS;
    /// <summary>
    /// A DataGridViewTextBoxColumn cell holds its Value as an object, which is null for a cell
    /// never filled. When AllowUserToAddRows is true, Rows.Count includes the blank new row at the
    /// bottom, so a grid showing three data rows reports four.
    /// </summary>
    private DataGridView DGRID_GW_DL_CH_LIST;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
    private DataGridView DGRID_GW_UL_CH_LIST;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
    private Label label446;
    private Label label445;
    private GroupBox GRB_US_CHGRP_CONFIG;
    private Panel PN_RF_GWT_CH_MASK;
    private Panel PN_CHMASK_5;
    /// <summary>
    /// NUM_RF_CH_MASK_0 to NUM_RF_CH_MASK_5 are declared out of numeric order. The suffix in each
    /// name, not the declaration order, carries the index.
    /// </summary>
    private NumericUpDown NUM_RF_CH_MASK_5;
    private Label label447;
    private Panel PN_CHMASK_3;
    private NumericUpDown NUM_RF_CH_MASK_3;
    private Label label449;
    private Panel PN_CHMASK_4;
    private Label label450;
    private NumericUpDown NUM_RF_CH_MASK_4;
    private NumericUpDown NUM_RF_CH_MASK_0;
    private NumericUpDown NUM_RF_CH_MASK_2;
    private NumericUpDown NUM_RF_CH_MASK_1;
    private Label label443;
    private Label label442;
    private Label label441;
    private Label label246;
    private Panel PN_ED_CH_GRP_ITEM;
    private ComboBox CB_RF_CHGRP;
    private Label LB_CH_GRP_TITLE;
    private Panel PN_REGION_OP;
    private ComboBox CB_OPERATOR;
    private Panel PN_PERF_TXPOW_CHMASK;
    private Panel panel58;
    private Panel panel21;
    private NumericUpDown NUM_PERF_CH_MASK;
    private Label label258;
    private Label label93;
    private Panel PN_CLAA_MODE;
    private ComboBox CB_CLAA_MODE;
    private Label label255;
    private Panel panel40;
    private Label label474;
    /// <summary>
    /// For a VScrollBar, the highest value a user can reach by dragging or clicking is Maximum -
    /// LargeChange + 1, not Maximum. With the defaults Maximum 100 and LargeChange 10 the thumb
    /// stops at 91, although code can still set Value up to 100.
    /// </summary>
    private VScrollBar VSCR_ADV_CH_INFO;
    private Panel PN_ADV_PARM_EXT;
    private VScrollBar VSCR_ADV_PARM;
    private Panel PN_ADV_PARM;
    private GroupBox GR_CONFIG_KEYS;
    private Panel PN_PROT_PARAM_ED_ACT_COND;
    private CheckBox CK_TEST_MODE_WHEN_ACTIVATE;
    private CheckBox CK_EUI_YES;
    private Panel PN_OTAA;
    private Panel PN_APP_KEY;
    private Label label216;
    private Label LB_KEY_SIZE_APP;
    /// <summary>
    /// The TB_KEY_VALUE_ fields hold key and identifier values as TextBox text, so turning them
    /// into bytes needs an explicit parse. Each LB_KEY_SIZE_ label is a separate control whose text
    /// changes only when code assigns it.
    /// </summary>
    private TextBox TB_KEY_VALUE_APP;
    private Label label83;
    private Panel PN_JOIN_EUI;
    private Label label454;
    private TextBox TB_KEY_VALUE_JOIN_EUI;
    private Label label291;
    private Label LB_KEY_SIZE_JOIN_EUI;
    private Panel PN_NWK_KEY;
    private Label label453;
    private TextBox TB_KEY_VALUE_NWK;
    private Label LB_KEY_SIZE_NWK;
    private Label label290;
    private Panel PN_APP_EUI;
    private Label label452;
    private Label LB_KEY_SIZE_APP_EUI;
    private TextBox TB_KEY_VALUE_APP_EUI;
    private Label label88;
    private Panel PN_DEV_EUI;
    private Label LB_KEY_SIZE_DEV_EUI;
    private TextBox TB_KEY_VALUE_DEV_EUI;
    private Label label86;
    private Panel panel36;
    private Label label357;
    private Label label358;
    private Label label451;
    private Panel PN_ABP;
    private Panel PN_NWKSE_KEY;
    private Label LB_KEY_SIZE_NWKSE;
    private Label label460;
    private TextBox TB_KEY_VALUE_NWKSE;
    private Label label292;
    private Panel PN_SNWKS_KEY;
    private GroupBox GR_PROT_PARM_TIME_INFO;
    private CheckBox CK_SYNC_PCTIME_AUTO;
    /// <summary>
    /// The NUM_GW_ year, month, day, hour, minute and second controls are independent
    /// NumericUpDowns. A day too large for the chosen month is not rejected by the controls, but
    /// building a DateTime from such values throws ArgumentOutOfRangeException.
    /// </summary>
    private NumericUpDown NUM_GW_SEC;
    private NumericUpDown NUM_GW_HOUR;
    private NumericUpDown NUM_GW_MONTH;
    private Label label356;
    private Label label353;
    private Label label350;
    private NumericUpDown NUM_GW_MIN;
    private Label label355;
    private NumericUpDown NUM_GW_DAY;
    private Label label352;
    private NumericUpDown NUM_GW_YEAR;
    private Label label351;
    private Label LB_KEY_SIZE_SNWKS;
    private Label label459;
    private TextBox TB_KEY_VALUE_SNWKS;
    private Label label294;
    private Panel PN_FNWKS_KEY;
    private Label LB_KEY_SIZE_FNWKS;
    private Label label458;
    private TextBox TB_KEY_VALUE_FNWKS;
    private Label label293;
    private Panel PN_NWKS_KEY;
    private Label label456;
    private Label LB_KEY_SIZE_NWKS;
    private TextBox TB_KEY_VALUE_NWKS;
    private Label label92;
    private Panel PN_APPS_KEY;
    private Label label455;
    private Label LB_KEY_SIZE_APPS;
    private TextBox TB_KEY_VALUE_APPS;
    private Label label90;
    private Panel PN_DEV_ADDR;
    private Label label84;
    private Label label457;
    private Label LB_KEY_SIZE_DEV_ADDR;
    private TextBox TB_KEY_VALUE_DEV_ADDR;
    private GroupBox GR_PROT_LINK_PARAM;
    private Panel PN_DL_DWELL_T;
    private Label label502;
    private ComboBox CB_DL_DWELL_T;
    private Panel PN_UL_DWELL_T;
    private Label label485;
    private ComboBox CB_UL_DWELL_T;
    private Panel PN_MIC_ERR_DISP;
    private Label label64;
    private ComboBox CB_PROT_MIC_ERR_DISP;
    private Panel PN_PROT_GWT_UL_DR;
    private ComboBox CB_GWT_UL_PERIODIC;
    private ComboBox CB_PROT_GWT_UL_DR;
    private Label label483;
    private Label label215;
    private Panel PN_PROT_COM_UPLNK_PAYLOARD;
    private TextBox TB_GW_PERIODIC_UL_PAYLOAD;
    private Label label487;
    private NumericUpDown NUM_GWT_UL_PL_SIZE;
    private NumericUpDown NUM_GWT_UL_FPORT;
    private Label label486;
    private Label LB_GW_UL_PL_POS;
    private Label label622;
    private Panel PN_PROT_UPLNK_INTV;
    private Label label484;
    private NumericUpDown NUM_GWT_UL_INTEVAL;
    private Label label621;
    private Panel PN_PROT_EDT_DL_DR;
    private ComboBox CB_CLB_PERIOD_DOWN;
    private Label label25;
    private Panel PN_PROT_COM_ADR_ONOFF;
    private ComboBox CB_PROT_MAC_RSP_FLD;
    private Label label295;
    private ComboBox CB_PROT_ADR_ONOFF;
    private Label label419;
    private Panel PN_EDT_DL_SLOT;
    private Label label103;
    private ComboBox CB_PROT_DL_SLOT;
    private Label label418;
    private ComboBox CB_PROT_MAC_RSP_SLOT;
    private ComboBox CB_PROT_NW_TYPE;
    private Label label347;
    private GroupBox GR_PROT_MAC_RESP_LINK_ANS;
    private Label label471;
    private NumericUpDown NUM_GATEWAY_CNT;
    private NumericUpDown NUM_LINK_MARGIN;
    private Label label349;
    private Label label348;
    private GroupBox GR_PROT_PARM_CLASS_B;
    private Panel PN_PROT_BEACON_INFO;
    private NumericUpDown NUM_PROT_PING_TOFFSET;
    private NumericUpDown NUM_PROT_BEACON_TOFFSET;
    private Label label481;
    private Label label479;
    private NumericUpDown NUM_PROT_BEACON_LON;
    private Label label304;
    private Label label220;
    private NumericUpDown NUM_PROT_BEACON_LAT;
    private Label label303;
    private Label label235;
    private NumericUpDown NUM_PROT_BEACON_PING_PERI;
    private Label label5;
    private GroupBox GR_PROT_MAC_RESP_JACC;
    private Panel PN_MAC_RSP_OPT;
    private Label label470;
    private ComboBox CB_PROT_RX2_DR;
    private NumericUpDown NUM_PROT_RX_DLY;
    private NumericUpDown NUM_PROT_RX1_DR_OFS;
    private Label label417;
    private Label label415;
    private Label label414;
    private NumericUpDown NUM_PROT_NET_ID;
    private Label label338;
    private Label label426;
    private Panel panel38;
    private Label label473;
    private GroupBox GR_PROT_MAC_RESP_DEV_STAT;
    private Label label472;
    private NumericUpDown NUM_PROT_MAC_RSP_SNR_MARGIN;
    private NumericUpDown NUM_PROT_MAC_RSP_BAT;
    private Label label416;
    private Label label425;
    private GroupBox GR_PERF_TEST_CONFIG;
    private Panel panel7;
    private ComboBox CB_OTAA_ABP;
    private Panel PN_CN_AS_CH;
    private Label LB_CFG_AS_F_OFS;
    private Label LB_CN_AS_CH_PLAN;
    private Label label166;
    private NumericUpDown NUM_AS_FREQ_OFS;
    private Label label51;
    private ComboBox CB_LORA_REGION;
    private Label LB_CFG_LORA_OP;
    private ComboBox CB_DORRIBEX5020_MODE;
    private Label LB_CFG_CLASS;
    private Label LB_CFG_REGION;
    private Label LB_CFG_LORA_VER;
    private Label LB_REGION_TITLE;
    private ComboBox CB_LORAWAN_VER;
    private Label LB_CFG_DUT_TYPE;
    private ComboBox CB_CFG_CLASS;
    private Label label161;
    private Label label339;
    private Label label214;
    private Label LB_CONFIG_TEST_MODE_TITLE;
    private ComboBox CB_AS_CH_MODE;
    private ComboBox CB_NST_TRX;
    private Label label461;
    private ComboBox CB_CN_CH_PLAN;
    private Panel panel20;
    private Panel PN_MALF_OPT;
    private Panel PN_MALF_NO_ANS_TO;
    private CheckBox CK_MALF_NO_ANS_TO_JOIN_REQ;
    private CheckBox CK_MALF_NO_ANS_TO_CONFIR_UP;
    private CheckBox CK_MALF_NO_ANS_TO_MAC_CMD;
    private Label label395;
    private TextBox TB_MALF_FHDR;
    private Panel PN_MALF_TITLE;
    private Panel PN_CLOSE_MALF;
    private Label label68;
    private TextBox TB_MALF_MHDR;
    private CheckBox CK_MALF_MIC_ERR;
    private CheckBox CK_MALF_FHDR;
    private CheckBox CK_MALF_MHDR;
    private Panel PN_CLASS_C_PER_WARNING;
    private Label label527;
    private Label label509;
    private Panel PN_CLASS_C_PER_WARN_TITLE;
    private Panel PN_CLASS_C_PER_WARN_CLOSE;
    private Label label396;
    private CheckBox CK_CLASS_C_TEST_WARN;
    private Panel PN_FACE_IMG;
    private Panel PN_FACE_IMG_INSIDE;
    private Label LB_FACE_VERSION_FW;
    private Label LB_FACE_VERSION_SW;
    private Panel panel37;
    private Panel PN_DORRIBEX5020A_CONTROL;
    private Panel PN_DORRIBEX5020_CON;
    private Panel ICO_CLOSE_DORRIBEX5020A_CONCTROL;
    private Label LB_DORRIBEX5020_CON_TITLE;
    private Panel panel73;
    private GroupBox GRB_DORRIBEX_CON;
    /// <summary>
    /// The two _VIA_ controls here are RadioButtons despite the CK_ prefix the CheckBox fields use.
    /// Checking one clears the other only if both sit in the same parent.
    /// </summary>
    private RadioButton CK_CTRL_DORRIBEX_VIA_LAN;
    private RadioButton CK_CTRL_DORRIBEX_VIA_RS232;
    private Label label553;
    private Button BT_CON_STATUS_TXT;
    private Panel PN_DORRIBEX_CON_LAN;
    private Label label123;
    private Panel panel138;
    /// <summary>
    /// NUM_IPA_1 to NUM_IPA_4 are declared in reverse order. Each Value is a decimal, so joining
    /// them into text needs a conversion per field, such as (int)NUM_IPA_1.Value, which drops any
    /// fraction.
    /// </summary>
    private NumericUpDown NUM_IPA_4;
    private NumericUpDown NUM_IPA_3;
    private NumericUpDown NUM_IPA_2;
    private NumericUpDown NUM_IPA_1;
    private Panel PN_DORRIBEX_CON_COM;
    private Button BT_SCAN_DORRIBEX_COMP;
    private Button BT_OPENN_DORRIBEX_COMP;
    private ComboBox CB_DORRIBEX_COMP;
    private GroupBox GRB_SCAN_IP;
    private ProgressBar PRG_SCAN_IP;
    private NumericUpDown NUM_SCAN_IP_STOP;
    private NumericUpDown NUM_SCAN_IP_START;
    private Label label568;
    private Label LB_SCAN_IP_FRONT;
    private Button BT_SCAN_IP;
    private GroupBox PN_CTRL_DORRIBEX_VIA_RS232;
    private TextBox TB_DORRIBEX_IP_TO;
    private ComboBox CB_DORRIBEX_COMP_BAUD;
    private Button BT_GET_DORRIBEX_STAT;
    private Label label535;
    private ComboBox CB_DORRIBEX_TYPE_TO;
    private Label LB_DORRIBEX_CUR_TYPE;
    private Label label566;
    private Label LB_DORRIBEX_CUR_IP;
    private Button BT_SET_DORRIBEX_TO;
    private Button BT_CLOSE_DORRIBEX5020_PN;
    private Panel PN_CREATING_DUT;
    private Panel panel12;
    private CheckBox CK_AUTO_DUT_NAMING;
    private Panel PN_CLOSEBOX_NEW_DUT;
    private Label label29;
    private Panel PN_NEW_DUT_CREATE;
    private ComboBox CB_NEW_CLASS;
    private Label label106;
    private Panel PN_NEW_OPERATOR;
    private ComboBox CB_NEW_OPERATOR;
    private Label label82;
    private ComboBox CB_NEW_DUT_TYPE;
    private ComboBox CB_NEW_DUT_REGION;
    private ComboBox CB_NEW_LORAWAN_VER;
    private Panel PN_NEW_AS_CHMODE;
    private NumericUpDown NUM_NEW_AS_FREQ_OFS;
    private Label label105;
    private Label LB_AS_FOFFSET;
    private Label LB_CH_PLAN_TITLE;
    private ComboBox CB_NEW_AS_CH_MODE;
    private Label label80;
    private Panel PN_NEW_CN_CHPLAN;
    private Label label341;
    private ComboBox CB_NEW_CN_CH_PLAN;
    private Label label49;
    private Label label47;
    private TextBox TB_NEW_DUT_NAME;
    private Label label28;
    private Button BT_CANCEL_DUT;
    private Button BT_CREAT_DUT;
    private Panel PN_DEBUG_WIN;
    private RichTextBox RTB_MY;
    private Panel PN_DEBUG_WIN_TITLE;
    private Label label189;
    private Panel PN_DUT_PORT_CFG;
    private Panel PN_DUT_CTRL_PORT_INSIDE;
    private Button BT_RESCAN_RS232;
    private ComboBox CB_DUT_RS232_COMP;
    private Label label11;
    private Button BT_CON_DUT_RS232;
    private ComboBox CB_DUT_RS232_BAUD;
    private Button BT_CLOSE_DUT_CTRL_PORT_WIN;
    private Panel PN_DUT_PORT_CFG_TITLE;
    private Panel PN_CLOSE_DUT_PORT_CFG;
    private Label LB_DUT_PORT_CFG_TITLE;
    private Panel PN_DUT_CMD;
    private Panel panel3;
    private Button BT_DUT_CTRL_HELP;
    /// <summary>
    /// The three text columns CMD_NAME, CMD_MATCH and DUT_CMD_COMMENT are fields of their own. Code
    /// can reach them directly as well as through the grid's Columns collection by name or index.
    /// </summary>
    private DataGridView DGRID_DUT_CMD;
    private DataGridViewTextBoxColumn CMD_NAME;
    private DataGridViewTextBoxColumn CMD_MATCH;
    private DataGridViewTextBoxColumn DUT_CMD_COMMENT;
    private Button BT_MAKE_DUT_CTRL_TEMPLATE;
    private Panel panel44;
    private Button BT_LOAD_DUT_CMD;
    private Button BT_CLEAR_DUT_CMD;
    private Panel PN_DUT_CMD_LIST_CLOSE;
    private Label label73;
    private Label LB_DUT_VENDOR;
    private Button BT_CLOSE_DUT_CMD;
    private Panel PN_REMOTE_PORT_CFG;
    private Panel panel22;
    private Button BT_RESCAN_REMOTE_RS232;
    private ComboBox CB_REMOTE_RS232_COMP;
    private Label label200;
    private Button BT_CON_REMOTE_RS232;
    private ComboBox CB_REMOTE_RS232_BAUD;
    private Button BT_CLOSE_REMOTE_CTRL_PORT_WIN;
    private Panel PN_REMOTE_CTRL_BAR;
    private Panel PN_CLOSE_REMOTE_PORT_CFG;
    private Label LB_REMOTE_CTRL_TITLE;
    private Panel PN_GW_IP_CFG;
    private ComboBox CB_SERVER_IP;
    private Panel panel79;
    private Label label39;
    private Label label490;
    private TextBox TB_GW_HOST_PORT;
    private TextBox TB_DUT_GW_IP;
    private CheckBox CK_GW_CTRL;
    private Panel PN_GW_IP_CFG_TITLE;
    private Panel PN_CLOSEBOX_GW_IP;
    private Label LB_GW_CFG_TITLE;
    private Button BT_BIND_GW_IP;
    private Label LB_SERVER_IP;
    private Panel PN_JSON_MON;
    private Panel PN_JSON_MON_HEAD;
    private Label LB_JSON_MON_HEAD;
    private Panel PN_CLOSE_JSON_MON;
    private RichTextBox RTB_GW_JSON_LOG;
    private Panel panel1;
    private Panel panel51;
    private Label label24;
    private NumericUpDown NUM_RMON_INTVAL;
    private Label label17;
    private Label label26;
    private CheckBox CK_REMOTE_NEW_WIN;
    private Panel PN_REPORT_LIST_BOX;
    private Label LB_REPORT_BOX_MSG;
    private ListBox LST_REPORT;
    private Label LB_LST_REPORT_NUM;
    private Panel panel34;
    private Panel PN_CLOSE_REPORT_BOX;
    private Label label60;
    private Button BT_CLOSE_REPORT_BOX;
    private Panel PN_RX_GAIN_WARNIG_BODY;
    private Panel PN_RX_GAIN_WARNIG_TITLE;
    private Panel panel98;
    private Label LB_RX_GAIN_WARNING_TITLE;
    private Label LB_RX_AGC_STAT;
    private Label LB_RX_GAIN_WARN_TEXT;
    private RichTextBox RTB_RMT_CMD_BUF;
    private Panel PN_UTIL_DORRIBEX_CTRL;
    private Panel PN_UTIL_DORRIBEX_CTRL_TITLE;
    private Panel PN_CLOSE_DORRIBEX_CTRL;
    private Label label427;
    private Panel PN_UTIL_DORRIBEX_CTRL_TITLE_BAR;
    private ComboBox CB_DORRIBEX5020A_USAGE_TEMPLATE;
    private Button BT_SHOW_DORRIBEX_RMT_TEMPLATE;
    private Button BT_UTIL_RMT_SEND_CMDS;
    private Label label598;
    private Panel PN_TST_CTRL_CMD_WINDOW;
    private Button BT_UTIL_RMT_STEP_SEND;
    private NumericUpDown NUM_UTIL_RMT_GET_LINE;
    private Label LB_SENDING_LINE;
    private Button BT_UTIL_RMT_SEND_LINE;
    private Panel panel15;
    private RichTextBox RTB_UTIL_RMT_CMD_LINES;
    private Label label20;
    private TextBox TB_UTIL_RMT_CMD_LINE;
    private RichTextBox RTB_SEND_CMD;
    private Panel panel16;
    private Button BT_UTIL_RMT_OPEN_FILE;
    private Button BT_UTIL_RMT_CLEAR_CMD;
    private TextBox TB_UTIL_RMT_FNAME;
    private Button BT_UTIL_RMT_SAVE_CMD;
    private Button BT_UTIL_RMT_VERIFY_CMD;
    private Panel PN_UTIL_DUT_CTRL;
    private Panel panel87;
    private Panel PN_CLOSE_DUT_CTRL;
    private Label label505;
    private Panel PN_UTIL_DUT_CTRL_TITLE;
    private Label LB_DUT_VENDOR_NAME;
    private Button BT_DUT_PORT_OPEN;
    private Button BT_DUT_CTRL_RUN_SEND;
    private Button BT_SHOW_DUT_CMD;
    private Panel panel43;
    private Button BT_UTIL_VERIFY_DUT_CMD;
    private TextBox TB_DUT_CTRL_FNAME;
    private Button BT_CLEAR_DUT_CMD_SCR;
    private Button BT_DUT_CTRL_FILE_SAVE;
    private Button BT_DUT_CTRL_FILE_OPEN;
    private Panel PN_DUT_CTRL_CMD_WINDOW;
    private Button BT_SEND_DUT_CTRL_CMD_LINE;
    private Label label63;
    private Panel panel42;
    private RichTextBox RTB_DUT_CMD_LINE;
    private NumericUpDown NUM_DUT_CTRL_CMD;
    private RichTextBox RTB_DUT_CMD_WIN;
    private Button BT_SEND_DUT_CTRL_CMD;
    private Label LB_INFO_DUT_CONT_PORT_NAME;
    private Label label66;
    private TextBox TB_DUT_CTRL_CMD;
    private Panel PN_VERSION_INFO;
    private Button BT_OPEN_UPGRADE_SITE;
    private RichTextBox RTB_VERSION_INFO;
    private Panel panel84;
    private Panel PN_CLOSE_VERSION_INFO;
    private Label label549;
    private Panel PN_WAIT_WINDOW;
    private TextBox TB_WAIT_MSG;
    private Panel PN_PC_REMOTE_CMD_LIST;
    private RichTextBox RTB_RMT_CMD_LIST;
    private Panel panel71;
    private Panel PN_CLOSE_RMT_CMD_LIST;
    private Label label96;
    private Panel PN_PERF_CW_INF_FREQ_SET;
    private Panel panel31;
    private NumericUpDown NUM_CW_INF_FREQ_NUMBER;
    private Panel PN_CLOSE_INF_FRQ_SET;
    private Label label532;
    private CheckBox CK_SKIP_GW_AUTO_CW_ITEM;
    private Button BT_SORT_CW_FREQ;
    private DataGridView DGRID_CW_FREQ;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private Button BT_RESET_CW_FREQ_SPEC;
    /// <summary>
    /// On a TabControl, setting a TabPage's Visible to false does not hide its tab. A tab
    /// disappears only when its page is removed from TabPages, and adding it back puts it at the
    /// end unless it is inserted at an index.
    /// </summary>
    private TabControl TAB_MAIN_MENU;
    private TabPage TAB_LORA_CERTI;
    private Panel PN_CERT_PLOSS;
    private NumericUpDown NUM_CERTI_PATHLOSS;
    private Label LB_PATHLOSS_TITLE;
    private TabControl TAB_CERTI_SUB;
    private TabPage TAB_CERTI_EU;
    private Panel PN_EU_CERTI_BUTTONS;
    private Label LB_EU_CERTI_SEL_NUM;
    private Button BT_SKIP_CUR_ITEM_EU;
    private Button BT_CERTI_EU_ALL_EXT;
    private Panel panel65;
    private Panel PN_CERTI_EU_TITLE;
    private CheckBox CK_EU_CERT_V16;
    private Button BT_EU_CERTI_CONFIG;
    private Label label7;
    private Button BT_RUN_EU_CERTI_TEST;
    private Label LB_CERTI_TESTED_DOC_NAME;
    private TextBox TB_IPADR;
    private GroupBox GRB_EU_CERTI_PARAMS;
    private Button BT_RESET_EU_CERTI_PARAMS;
    private Label LB_EU_CERTI_PARAM_TITLE;
    private Panel PN_EU_CERTI_PARAM;
    private Label label623;
    private Label LB_EU_CERT_PARAM_SUB;
    private NumericUpDown NUM_EU_PARAM_RX_TARGET_PER;
    private Label label217;
    private NumericUpDown NUM_EU_PARAM_RX_PACKET_NUM;
    private Label label219;
    private Label label218;
    private NumericUpDown NUM_EU_PARAM_RX_TARGET_POW;
    private TabPage TAB_CERTI_US;
    private Button BT_CERTI_US_ALL_EXT;
    private Panel PN_US_CERTI_BUTTONS;
    private Label LB_US_CERTI_SEL_NUM;
    private Button BT_SKIP_CUR_ITEM_US;
    private Panel panel50;
    private Panel PN_CERTI_US_TITLE;
    private CheckBox CK_US_CH_MASK;
    private Label label19;
    private Button BT_RUN_US_CERTI_TEST;
    private Button BT_US_CERTI_CONFIG;
    /// <summary>
    /// TreeView nodes are reached through Nodes collections. A TreeNode can belong to only one tree
    /// at a time, and adding one that is already in a tree throws ArgumentException, so a node must
    /// be removed or cloned before it is reused.
    /// </summary>
    private TreeView TREE_CERTI_US_TC;
    private GroupBox GRB_US_CERTI_PARAMS;
    private Panel PN_US_CERTI_7_PARAM;
    private ComboBox CB_US_CERTI_PARAM_07_01_RX2_DR;
    private Label label192;
    private NumericUpDown NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX;
    private Label label194;
    private Label label193;
    private NumericUpDown NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS;
    private Label label191;
    private Panel PN_US_CERTI_8_PARAM;
    private NumericUpDown NUM_US_CERTI_PARAM_08_01_RCV_DELAY;
    private Label label195;
    private Label label196;
    private Label label625;
    private Panel PN_US_CERTI_2_PARAM;
    private NumericUpDown NUM_US_CERTI_PARAM_02_04_RCV_DELAY;
    private Label label190;
    private Label label174;
    private Label label624;
    private Button BT_RESET_US_CERTI_PARAMS;
    private Label LB_US_CERTI_PARAM_TITLE;
    private Panel PN_US_CERTI_PER_PARAM;
    private NumericUpDown NUM_US_CERTI_PARAM_RX_PACKET_NUM;
    private NumericUpDown NUM_US_CERTI_PARAM_RX_TARGET_PER;
    private Label label626;
    private Label label232;
    private Label label233;
    private NumericUpDown NUM_US_CERTI_PARAM_RX_TARGET_POW;
    private Label label234;
    private TabPage TAB_CERTI_AS;
    private Button BT_CERTI_AS_ALL_EXT;
    private Panel PN_AS_CERTI_BUTTONS;
    private Label LB_AS_CERTI_SEL_NUM;
    private Button BT_SKIP_CUR_ITEM_AS;
    private Panel panel54;
    private TreeView TREE_CERTI_AS_TC;
    private Panel PN_CERTI_AS_TITLE;
    private Button BT_RUN_AS_CERTI_TEST;
    private Button BT_AS_CERTI_CONFIG;
    private Label label87;
    private GroupBox GRB_AS_CERTI_PARAMS;
    private Button BT_RESET_AS_CERTI_PARAMS;
    private Label LB_AS_CERTI_PARAM_TITLE;
    private Panel PN_AS_CERTI_PARAM;
    private Label label226;
    private Label label227;
    private Label label228;
    private NumericUpDown NUM_AS_PARAM_RX_TARGET_PER;
    private NumericUpDown NUM_AS_PARAM_RX_PACKET_NUM;
    private NumericUpDown NUM_AS_PARAM_RX_TARGET_POW;
    private Label label628;
    private TabPage TAB_CERTI_SKT;
    private Button BT_CERTI_SK_ALL_EXT;
    private Panel PN_SKT_CERTI_BUTTONS;
    private Label LB_SK_CERTI_SEL_NUM;
    private Button BT_SKIP_CUR_ITEM_SK;
    private Panel panel66;
    private Panel PN_CERTI_SKT_TITLE;
    private Label label65;
    private Button BT_SK_CERTI_CONFIG;
    private Button BT_RUN_SK_CERTI_TEST;
    private TreeView TREE_CERTI_SK_TC;
    private GroupBox GRB_SKT_CERTI_PARAMS;
    private Panel PN_SKT_CERTI_POW_PARAM;
    /// <summary>
    /// SKT_TXPOW_MAX_0 to _7 and SKT_TXPOW_MIN_0 to _7 form eight pairs of NumericUpDowns. The
    /// controls themselves do not keep each MIN at or below its MAX; each control enforces only its
    /// own Minimum and Maximum.
    /// </summary>
    private NumericUpDown SKT_TXPOW_MAX_7;
    private NumericUpDown SKT_TXPOW_MAX_3;
    private NumericUpDown SKT_TXPOW_MAX_6;
    private NumericUpDown SKT_TXPOW_MAX_2;
    private NumericUpDown SKT_TXPOW_MAX_5;
    private NumericUpDown SKT_TXPOW_MAX_1;
    private NumericUpDown SKT_TXPOW_MAX_4;
    private NumericUpDown SKT_TXPOW_MAX_0;
    private NumericUpDown SKT_TXPOW_MIN_7;
    private NumericUpDown SKT_TXPOW_MIN_3;
    private NumericUpDown SKT_TXPOW_MIN_6;
    private NumericUpDown SKT_TXPOW_MIN_2;
    private NumericUpDown SKT_TXPOW_MIN_5;
    private NumericUpDown SKT_TXPOW_MIN_1;
    private Label label242;
    private Label label211;
    private NumericUpDown SKT_TXPOW_MIN_4;
    private Label label241;
    private NumericUpDown SKT_TXPOW_MIN_0;
    private Label label76;
    private Label label240;
    private Label label72;
    private Label label75;
    private Label label230;
    private Label label71;
    private Label label74;
    private Label label633;
    private Label label632;
    private Panel PN_SKT_CERTI_18_PARAM;
    private Label label22;
    private Label label170;
    private Label label629;
    private Label label171;
    private Label label306;
    private Label label308;
    private Label label309;
    private Label label331;
    private Label label333;
    private Label label477;
    private NumericUpDown NUM_SKT_18_PARAM_POW_DR5;
    private NumericUpDown NUM_SKT_18_PARAM_POW_DR2;
    private NumericUpDown NUM_SKT_18_PARAM_POW_DR4;
    private NumericUpDown NUM_SKT_18_PARAM_POW_DR1;
    private NumericUpDown NUM_SKT_18_PARAM_PER_DR0;
    private NumericUpDown NUM_SKT_18_PARAM_POW_DR3;
    private NumericUpDown NUM_SKT_18_PARAM_PACKETS_DR0;
    private NumericUpDown NUM_SKT_18_PARAM_POW_DR0;
    private Button BT_RESET_SKT_CERTI_PARAMS;
    private Label LB_SKT_CERTI_PARAM_TITLE;
    private TabPage TAB_CERTI_KR;
    private Button BT_CERTI_KR_ALL_EXT;
    private Panel PN_KR_CERTI_BUTTONS;
    private Label LB_KR_CERTI_SEL_NUM;
    private Button BT_SKIP_CUR_ITEM_KR;
    private Panel panel78;
    private TreeView TREE_CERTI_KR_TC;
    private Panel PN_CERTI_KR_TITLE;
    private Button BT_KR_CERTI_CONFIG;
    private Button BT_RUN_KR_CERTI_TEST;
    private Label label85;
    private GroupBox GRB_KR_CERTI_PARAMS;
    private Button BT_RESET_KR_CERTI_PARAMS;
    private Label LB_KR_CERTI_PARAM_TITLE;
    private Panel PN_KR_CERTI_PARAM;
    private Label label236;
    private Label label237;
    private Label label630;
    private Label label238;
    private NumericUpDown NUM_KR_PARAM_RX_TARGET_PER;
    private NumericUpDown NUM_KR_PARAM_RX_PACKET_NUM;
    private NumericUpDown NUM_KR_PARAM_RX_TARGET_POW;
    private TabPage TAB_CERTI_IN;
    private Button BT_CERTI_IN_ALL_EXT;
    private Panel PN_IN_CERTI_BUTTONS;
    private Label LB_IN_CERTI_SEL_NUM;
    private Button BT_SKIP_CUR_ITEM_IN;
    private Panel panel32;
    private Panel PN_CERTI_IN_TITLE;
    private Button BT_IN_CERTI_CONFIG;
    private Label label423;
    private Button BT_RUN_IN_CERTI_TEST;
    private TreeView TREE_CERTI_IN_TC;
    private GroupBox GRB_IN_CERTI_PARAMS;
    private Panel panel17;
    private NumericUpDown numericUpDown1;
    private Label label412;
    private Button BT_RESET_IN_CERTI_PARAMS;
    private Label LB_IN_CERTI_PARAM_TITLE;
    private Panel PN_IN_CERTI_PARAM;
    private NumericUpDown NUM_IN_PARAM_RX_TARGET_PER;
    private Label label420;
    private Label label631;
    private NumericUpDown NUM_IN_PARAM_RX_PACKET_NUM;
    private Label label422;
    private Label label421;
    private NumericUpDown NUM_IN_PARAM_RX_TARGET_POW;
    private TabPage TAB_CERTI_ALL;
    private Panel PN_ALL_CERTI_BUTTONS;
    private Label LB_ALL_CERTI_SEL_NUM;
    private Button BT_SKIP_CUR_ITEM_ALL;
    private Button BT_CERTI_ALL_ALL_EXT;
    private Panel panel29;
    private Panel PN_CERTI_ALL_TITLE;
    private Button BT_ALL_CERTI_CONFIG;
    private Label label524;
    private Button BT_RUN_ALL_CERTI_TEST;
    private TreeView TREE_CERTI_ALL_TC;
    private Panel PN_CERTI_REGION;
    private Panel PN_CERT_SIDE_TITLE;
    private Label LB_CERT_SIDE_TITLE;
    private GroupBox GRB_CERT_OPT_TEST_CK;
    private CheckBox CK_ATTACH_RAW_DAT_CERTI;
    private CheckBox CK_CERT_OPT_DR;
    private CheckBox CK_STOP_LINK_AFTER_CERT_TEST;
    private CheckBox CK_CERT_ADR;
    private GroupBox groupBox3;
    private Label LB_CERT_REGION_TITLE;
    private Panel PN_CERTI_REGION_SHAOW;
    private TabPage TAB_PERF;
    private TabControl TAB_PERF_SUB;
    private TabPage TAB_PERF_PER;
    private Panel PN_PERF_ITEM_TITLE;
    private Label label77;
    private Panel panel13;
    private Button BT_RESET_PERF_TEST_PARAMS;
    private Label label12;
    private Panel PN_PERF_TITLE;
    private Label gLB_CLICKED_TARGET_MASK;
    private Label gLB_CLICKED_DR;
    private NumericUpDown NUM_PERF_TEST_IDX;
    private Button BT_PERF_SUM_CHECK;
    private Label LB_PERF_TESTING_PROC;
    private Button BT_PERF_CONFIG;
    private Label LB_PERF_DUT_VENDOR_NAME;
    private Label LB_PERF_TESTING_CNT;
    private Button BT_RUN_PERF_TEST;
    private GroupBox groupBox2;
    private Panel PN_PERF_PER_RX;
    private Label LB_PERF_PER_RX1_TITLE;
    private Panel PN_PERF_RX2_TEST;
    private Label LB_PERF_PER_RX2_TITLE;
    private Label LB_PERF_RX2_DR6;
    private Label LB_PERF_RX2_DR7;
    private Label LB_PERF_RX2_DR0;
    /// <summary>
    /// Checkbox and label pairs for DR0 to DR7 are declared in scattered order, and DR8 and DR9
    /// pairs come much further down. Declaration order has no effect on layout, which depends on
    /// each control's parent, Location, Dock and position in its parent's Controls collection.
    /// </summary>
    private CheckBox CK_PERF_RX2_DR7;
    private CheckBox CK_PERF_RX2_DR0;
    private Label LB_PERF_RX2_DR1;
    private CheckBox CK_PERF_RX2_DR3;
    private CheckBox CK_PERF_RX2_DR6;
    private Label LB_PERF_RX2_DR5;
    private Label LB_PERF_RX2_DR2;
    private CheckBox CK_PERF_RX2_DR5;
    private CheckBox CK_PERF_RX2_DR1;
    private Label LB_PERF_RX2_DR4;
    private Label LB_PERF_RX2_DR3;
    private CheckBox CK_PERF_RX2_DR2;
    private CheckBox CK_PERF_RX2_DR4;
    private CheckBox CK_PERF_RX1_DR0;
    private CheckBox CK_PERF_RX1_DR1;
    private CheckBox CK_PERF_RX1_DR2;
    private CheckBox CK_PERF_RX1_DR3;
    private CheckBox CK_PERF_RX1_DR4;
    private CheckBox CK_PERF_RX1_DR5;
    private CheckBox CK_PERF_RX1_DR6;
    private CheckBox CK_PERF_RX1_DR7;
    private Label LB_PERF_RX1_DR0;
    private Label LB_PERF_RX1_DR1;
    private Label LB_PERF_RX1_DR2;
    private Label LB_PERF_RX1_DR3;
    private Label LB_PERF_RX1_DR4;
    private Label LB_PERF_RX1_DR5;
    private Label LB_PERF_RX1_DR6;
    private Label LB_PERF_RX1_DR7;
    private Panel PN_PERF_TX_POWER;
    private Label LB_PERF_TXPOW_TITLE;
    private Panel PN_TX_POW_1;
    private Label LB_PERF_TPOW_01;
    private Label LB_PERF_TPOW_02;
    private Label LB_PERF_TPOW_03;
    private Label LB_PERF_TPOW_04;
    private Label LB_PERF_TPOW_05;
    private CheckBox CK_PERF_TPOW_05;
    private CheckBox CK_PERF_TPOW_03;
    private CheckBox CK_PERF_TPOW_01;
    private CheckBox CK_PERF_TPOW_04;
    private CheckBox CK_PERF_TPOW_02;
    private Panel PN_TX_POW_6;
    private Label LB_PERF_TPOW_07;
    private Label LB_PERF_TPOW_06;
    private CheckBox CK_PERF_TPOW_06;
    private CheckBox CK_PERF_TPOW_07;
    private Label LB_PERF_TPOW_00;
    private Panel PN_TX_POW_11;
    private Label LB_PERF_TPOW_15;
    private Label LB_PERF_TPOW_13;
    private Label LB_PERF_TPOW_11;
    private CheckBox CK_PERF_TPOW_11;
    private Label LB_PERF_TPOW_14;
    private CheckBox CK_PERF_TPOW_15;
    private Label LB_PERF_TPOW_12;
    private CheckBox CK_PERF_TPOW_14;
    private CheckBox CK_PERF_TPOW_13;
    private CheckBox CK_PERF_TPOW_12;
    private CheckBox CK_PERF_TPOW_00;
    private Panel PN_TX_POW_8;
    private Label LB_PERF_TPOW_10;
    private Label LB_PERF_TPOW_08;
    private Label LB_PERF_TPOW_09;
    private CheckBox CK_PERF_TPOW_09;
    private CheckBox CK_PERF_TPOW_10;
    private CheckBox CK_PERF_TPOW_08;
    private Panel panel30;
    private Label LB_PERF_SENS_TITLE;
    private GroupBox GB_PERF_SENS_TEST_COND;
    private GroupBox GRB_PERF_PER_TEST_PARAM;
    private CheckBox CK_PERF_PER_10STEP;
    private CheckBox CK_PERF_PARAM_SYNC;
    private Panel PN_TEST_PARMS_DR7;
    /// <summary>
    /// Each PN_TEST_PARMS_DRn group has a start NumericUpDown, a criteria NumericUpDown and a stop
    /// TextBox. The stop value is text, so it must be parsed before use, and int.Parse throws
    /// FormatException on text that is not a number.
    /// </summary>
    private NumericUpDown NUM_PERF_SENS_POW_START_DR7;
    private TextBox TB_NUM_PERF_STOP_POW_DR7;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR7;
    private Label label448;
    private Label LB_PERF_TEST_ITEM_TITLE_DR7;
    private Panel PN_TEST_PARMS_DR6;
    private TextBox TB_NUM_PERF_STOP_POW_DR6;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR6;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR6;
    private Label label478;
    private Label LB_PERF_TEST_ITEM_TITLE_DR6;
    private Panel PN_TEST_PARMS_DR5;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR5;
    private Label label301;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR5;
    private TextBox TB_NUM_PERF_STOP_POW_DR5;
    private Label LB_PERF_TEST_ITEM_TITLE_DR5;
    private Panel PN_TEST_PARMS_DR4;
    private TextBox TB_NUM_PERF_STOP_POW_DR4;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR4;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR4;
    private Label label300;
    private Label LB_PERF_TEST_ITEM_TITLE_DR4;
    private Panel PN_TEST_PARMS_DR3;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR3;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR3;
    private TextBox TB_NUM_PERF_STOP_POW_DR3;
    private Label label299;
    private Label LB_PERF_TEST_ITEM_TITLE_DR3;
    private Panel PN_TEST_PARMS_DR2;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR2;
    private TextBox TB_NUM_PERF_STOP_POW_DR2;
    private Label label298;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR2;
    private Label LB_PERF_TEST_ITEM_TITLE_DR2;
    private Panel PN_TEST_PARMS_DR1;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR1;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR1;
    private Label label297;
    private TextBox TB_NUM_PERF_STOP_POW_DR1;
    private Label LB_PERF_TEST_ITEM_TITLE_DR1;
    private Panel PN_TEST_PARMS_DR0;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR0;
    private Label label296;
    private TextBox TB_NUM_PERF_STOP_POW_DR0;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR0;
    private Label LB_PERF_TEST_ITEM_TITLE_DR0;
    private Button BT_PERF_PARAM_SYNC;
    private Panel panel45;
    private Button BT_DEC_PER_CRI_POW;
    private Button BT_INC_PER_CRI_POW;
    private Label LB_PERF_PARAM_P_CRI_TITLE;
    private Button BT_DEC_PER_START_POW;
    private Button BT_INC_PER_START_POW;
    private Label label78;
    private Label LB_PERF_PARAM_P_START_TITLE;
    private Panel PN_PERF_PER_SUB_PARAM;
    private Panel PN_PERF_ED_RX2_FREQ;
    private Label label263;
    private NumericUpDown NUM_PERF_RX2_FREQ;
    private Label label480;
    private Panel PN_PERF_PL_SIZE;
    private NumericUpDown NUM_PERF_PL_LENGTH;
    private Label label302;
    private Label label573;
    private Panel PN_PERF_SCENARIO;
    private ComboBox CB_PERF_PER_SCENARIO;
    private Label label98;
    private Panel PN_CH_MASK_CK;
    private Button BT_TARGET_CH_MASK_FREQ;
    /// <summary>
    /// CK_UL_CH_MASK_P_0 to _7 here and _8 to _F further down make sixteen checkboxes. Their
    /// suffixes run 0 to 9 and then A to F, like hexadecimal digits 0 to 15, so P_A is the eleventh
    /// and P_F the sixteenth.
    /// </summary>
    private CheckBox CK_UL_CH_MASK_P_0;
    private CheckBox CK_UL_CH_MASK_P_1;
    private CheckBox CK_UL_CH_MASK_P_2;
    private CheckBox CK_UL_CH_MASK_P_3;
    private CheckBox CK_UL_CH_MASK_P_4;
    private CheckBox CK_UL_CH_MASK_P_5;
    private CheckBox CK_UL_CH_MASK_P_6;
    private CheckBox CK_UL_CH_MASK_P_7;
    private Label label340;
    private Label label201;
    private NumericUpDown NUM_PERF_SENS_POW_STEP;
    private NumericUpDown NUM_PERF_SENS_POW_REPEAT_NUMBER;
    private NumericUpDown NUM_PERF_USER_PATH_LOSS;
    private NumericUpDown NUM_PERF_SENS_TARGET_PER;
    private NumericUpDown NUM_PERF_SENS_STEP_NUMBER;
    private Label label89;
    private Label label44;
    private Label label43;
    private Label label42;
    private Label label41;
    private Label label332;
    private Label label564;
    private GroupBox GRB_PERF_POW_TEST_PARAM;
    private Panel PN_EDT_POWERS_EXT;
    private VScrollBar VSCR_TXPOW_EXT;
    private Panel PN_EDT_POWERS;
    /// <summary>
    /// Power values come in TARGET, CRI_MIN and CRI_MAX triples numbered 00 to 15. As with the
    /// other MIN and MAX pairs, the controls do not keep CRI_MIN at or below TARGET, or TARGET at
    /// or below CRI_MAX.
    /// </summary>
    private NumericUpDown NUM_PERF_POW_CRI_MAX_00;
    private Panel PN_EDT_POWERS_11;
    private NumericUpDown NUM_PERF_POW_TARGET_15;
    private Label label50;
    private Label label79;
    private NumericUpDown NUM_PERF_POW_TARGET_13;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_15;
    private NumericUpDown NUM_PERF_POW_TARGET_14;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_15;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_14;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_14;
    private Label label129;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_12;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_13;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_11;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_13;
    private Label label223;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_12;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_11;
    private NumericUpDown NUM_PERF_POW_TARGET_12;
    private Label label94;
    private NumericUpDown NUM_PERF_POW_TARGET_11;
    private Label label95;
    private Label label249;
    private Label label248;
    private Label label53;
    private Label label247;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_00;
    private Panel PN_EDT_POWERS_8;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_10;
    private NumericUpDown NUM_PERF_POW_TARGET_09;
    private NumericUpDown NUM_PERF_POW_TARGET_10;
    private Label label325;
    private Label label323;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_10;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_08;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_09;
    private NumericUpDown NUM_PERF_POW_TARGET_08;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_09;
    private Label label327;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_08;
    private Label label328;
    private Label label326;
    private Label label324;
    private NumericUpDown NUM_PERF_POW_TARGET_00;
    private Label label46;
    private Panel PN_EDT_POWERS_6;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_07;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_06;
    private Label label329;
    private Label label321;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_07;
    private NumericUpDown NUM_PERF_POW_TARGET_06;
    private NumericUpDown NUM_PERF_POW_TARGET_07;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_06;
    private Label label330;
    private Label label322;
    private Panel PN_EDT_POWERS_1;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_02;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_02;
    private Label label312;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_01;
    private Label label320;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_03;
    private NumericUpDown NUM_PERF_POW_TARGET_01;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_01;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_03;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_04;
    private Label label318;
    private Label label316;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_04;
    private NumericUpDown NUM_PERF_POW_TARGET_05;
    private NumericUpDown NUM_PERF_POW_CRI_MIN_05;
    private NumericUpDown NUM_PERF_POW_TARGET_04;
    private Label label314;
    private NumericUpDown NUM_PERF_POW_TARGET_02;
    private NumericUpDown NUM_PERF_POW_CRI_MAX_05;
    private NumericUpDown NUM_PERF_POW_TARGET_03;
    private Label label319;
    private Label label317;
    private Label label313;
    private Label label311;
    private Label label315;
    private Label label259;
    private Panel PN_PERF_POW_SUB_PARAM;
    private Panel panel27;
    private Label label213;
    private NumericUpDown NUM_PERF_TXPOW_PATH_LOSS;
    private Panel PN_PERF_TXPOW_SF;
    private Panel PN_PERF_TXPOW_DR;
    private ComboBox CB_PERF_TXPOW_DR;
    private Label label69;
    private NumericUpDown NUM_PERF_TXPOW_PKT;
    private Label label198;
    private Panel PN_PERF_CW_PARAM;
    private Label label197;
    private Label label102;
    private NumericUpDown NUM_PERF_CW_FREQ;
    private NumericUpDown NUM_PERF_CW_TOUT;
    private ComboBox CB_PERF_TXPOW_SCENARIO;
    private Label label61;
    private Panel panel59;
    private Label LB_POW_PERF_TITLE;
    private Label label45;
    private Label label52;
    private Panel PN_PERF_PER_TARGET_CH_INFO;
    private DataGridView DGRID_PERF_ED_PER_TARGET_CH_FREQ;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private Panel PN_CLOSE_PERF_PER_TARGET_MASK_CH_INFO;
    private Label label162;
    private GroupBox groupBox8;
    private CheckBox CK_SHOW_PER_WIN;
    private CheckBox CK_PASTE_CAPTURED_IMG;
    private CheckBox CK_SHOW_LINKMSG_WHILE_TEST;
    private GroupBox GRB_PERF_ITEM_TOP;
    private CheckBox CK_PERF_SENS_RX2;
    private Panel PN_PERF_PER_RX1_CK_TOP;
    private Panel PN_PERF_TX_POW_SEL;
    private Panel PN_PERF_TX_POW_CK_TOP;
    private Label LB_PERF_TX_POWER;
    private CheckBox CK_PERF_TX_POW;
    private Panel PN_PERF_PER_RX2_SEL;
    private Panel PN_PERF_PER_RX2_CK_TOP;
    private Label LB_PERF_SENS_RX2;
    private Label LB_PERF_SENS_RX1;
    private CheckBox CK_PERF_SENS_RX1;
    private TabPage TAB_PERF_LBT_TEST;
    private Panel PN_LBT;
    private GroupBox GR_LBT_COMMON_PARMS;
    private CheckBox CK_LBT_ON_WHILE_ACT;
    private NumericUpDown NUM_LBT_WANTED_SIG_PATHLOSS;
    private Label label496;
    private NumericUpDown NUM_LBT_UNWANTED_SIG_PATHLOSS;
    private Label label491;
    private GroupBox groupBox9;
    private Label LB_LBT_BURST_MODE_TITLE;
    private Label LB_LBT_CH_MODE_TITLE;
    private Label label503;
    private CheckBox CK_LBT_TEST_1;
    private CheckBox CK_LBT_TEST_2;
    private GroupBox PN_LBT_TEST_1;
    private Label label501;
    private NumericUpDown NUM_LBT_TEST_1_DUR;
    private NumericUpDown NUM_LBT_TEST_1_POW;
    private Label label499;
    private Label LB_LBT_CH00;
    private Label LB_LBT_TEST_TIME_1;
    /// <summary>
    /// CB_LBT_TEST_1_CH00 to CH07 are eight separate ComboBoxes. Each keeps its own SelectedIndex,
    /// which stays -1 until an item is chosen.
    /// </summary>
    private ComboBox CB_LBT_TEST_1_CH00;
    private ComboBox CB_LBT_TEST_1_CH07;
    private ComboBox CB_LBT_TEST_1_CH01;
    private ComboBox CB_LBT_TEST_1_CH06;
    private ComboBox CB_LBT_TEST_1_CH04;
    private ComboBox CB_LBT_TEST_1_CH03;
    private ComboBox CB_LBT_TEST_1_CH02;
    private ComboBox CB_LBT_TEST_1_CH05;
    private Label label511;
    private GroupBox PN_LBT_TEST_2;
    private Panel PN_LBT_BURST_PIC;
    private Panel panel80;
    private NumericUpDown NUM_LBT_BURST_TIME;
    private NumericUpDown NUM_LBT_BURST_POW;
    private Label label493;
    private Label label498;
    private Panel panel77;
    private NumericUpDown NUM_LBT_NORMAL_TIME;
    private NumericUpDown NUM_LBT_NORMAL_POW;
    private Label label492;
    private Label label515;
    private Label label497;
    private NumericUpDown NUM_LBT_TEST_2_DUR;
    private Label LB_LBT_TEST_TIME_2;
    private Label label512;
    private Panel panel4;
    private Panel PN_UTIL_LBT_TITLE;
    private CheckBox CK_LBT_GET_LINK_MSG;
    private Button BT_LBT_INDI;
    private Button BT_UTIL_LBT_CFG;
    private Button BT_RUN_LBT;
    private TabPage TAB_PERF_GW_AUTO_TEST;
    private GroupBox GR_GW_SENS_TEST;
    private Label LB_SENS_POW_STEP;
    private NumericUpDown NUM_GW_SENS_NUM_PKT;
    private Label label520;
    private Label label534;
    private GroupBox GR_GW_FREQ_TOL_TEST;
    private Label label565;
    private Label label526;
    private NumericUpDown NUM_GW_FOFS_NUM_PKT;
    private Label label561;
    private Label label546;
    private Label label548;
    private GroupBox GR_GW_TX_POW_TEST;
    /// <summary>
    /// Like the per-DR stop fields, this stop value is held as TextBox text beside NumericUpDown
    /// start, step and count fields, so it needs parsing while the others give decimals.
    /// </summary>
    private TextBox TB_GW_AUTO_TX_POW_STOP;
    private NumericUpDown NUM_GW_TX_POW_TABLE_PKT;
    private NumericUpDown NUM_GW_AUTO_TX_POW_NUMS;
    private NumericUpDown NUM_GW_AUTO_TX_POW_STEP;
    private Label label558;
    private Label label172;
    private Label label560;
    private Label label556;
    private Label label554;
    private Label label552;
    private NumericUpDown NUM_GW_AUTO_TX_POW_START;
    private Label label188;
    private Label label187;
    private GroupBox GR_GW_RSSI_TEST;
    private Label label637;
    private NumericUpDown NUM_GW_RSSI_POW_STOP;
    private NumericUpDown NUM_GW_RSSI_NUM_PKT;
    private Label label570;
    private Label label530;
    private Panel PN_GW_TEST_COND_PIC;
    private Panel PN_PACKET_DATA_LOG_TITLE;
    private Label label508;
    private Button BT_SAVE_GW_JSON_MSG;
    private Button BT_CLEAR_GW_PACKET_LOG;
    private Button BT_SHOW_GW_TEST_SENS_LOG;
    private Label LB_GWT_MON_STR;
    private CheckBox CK_SHOW_GW_PKTS;
    private CheckBox CK_SHOW_DW_RESULT_TEXT;
    private Panel PN_UTIL_GW_NST_TITLE;
    private ComboBox CB_NRT_RX_AGC;
    private ComboBox CB_NRT_INIT_RX_G;
    private Label label575;
    private Label label574;
    private Button BT_GWT_NRT_DEFAULT;
    private Button BT_SKIP_GW_AUTO_SENS;
    private Button BT_NST_GW_TEST_CFG;
    private Button BT_RUN_GW_AUTO_TEST;
    private Button BT_RESET_RXPK_CNT;
    private Button BT_GW_IP_CONFIG;
    private GroupBox groupBox5;
    private Button BT_SEND_TEST_MSG_2_GW;
    private Label LB_GW_AUTO_CW_INF;
    private CheckBox CK_UTIL_GW_TX_OUT_TEST;
    private Label LB_GW_AUTO_SENS;
    private Label LB_GW_AUTO_TX_TABLE;
    private Label LB_GW_AUTO_FOFS;
    private Label LB_GW_AUTO_RSSI;
    private CheckBox CK_UTIL_GW_FREQ_TOL_TEST;
    private CheckBox CK_UTIL_GW_RSSI_TEST;
    private CheckBox CK_UTIL_GW_SENS_TEST;
    private CheckBox CK_UTIL_GW_CW_INF_TEST;
    private Label LB_GW_TEST_TIME;
    private Panel panel8;
    private Label label346;
    private Label label21;
    private GroupBox groupBox14;
    private GroupBox groupBox13;
    private Label label2;
    private Label LB_GW_AUTO_STAT;
    private Label label518;
    private GroupBox GRB_GWT_NRT_SF_BOX;
    private Panel PN_GWT_NRT_FREQS;
    private NumericUpDown NUM_GWT_NRT_FREQ_0;
    private NumericUpDown NUM_GWT_NRT_FREQ_3;
    private Label label398;
    private NumericUpDown NUM_GWT_NRT_FREQ_2;
    private NumericUpDown NUM_GWT_NRT_FREQ_1;
    private Label label528;
    private Label label634;
    private Label label635;
    private Label label636;
    private Panel PN_GWT_NRT_US_SUBBD;
    private ComboBox CB_GWT_NRT_US_SUBBD;
    private Label label393;
    private Label label562;
    private Panel PN_GWT_NRT_RX_BW500_CKBOX;
    private Label label344;
    private CheckBox CK_GW_NRT_F1_SF8_500;
    private CheckBox CK_GW_NRT_F4_SF8_500;
    private CheckBox CK_GW_NRT_F2_SF8_500;
    private CheckBox CK_GW_NRT_F3_SF8_500;
    private Label label360;
    private Panel PN_GWT_NRT_PLOSS;
    private NumericUpDown NUM_CW_INF_UNWANT_PLOSS;
    private NumericUpDown NUM_GW_WANT_PLOSS;
    private Label label342;
    private Label label536;
    private Label label250;
    private Panel PN_GW_AUTO_SF_SEL;
    /// <summary>
    /// The CK_GW_NRT_ checkboxes are addressed by name as a grid: F1 to F4 crossed with SF7 to
    /// SF12, SF8_500 and, further down, SF7_250 and FSK. Nine columns times four rows gives 36
    /// boxes. The F2 SF8 box is declared apart from its row.
    /// </summary>
    private CheckBox CK_GW_NRT_F4_SF10;
    private CheckBox CK_GW_NRT_F3_SF10;
    private CheckBox CK_GW_NRT_F2_SF10;
    private CheckBox CK_GW_NRT_F1_SF10;
    private CheckBox CK_GW_NRT_F4_SF8;
    private CheckBox CK_GW_NRT_F3_SF8;
    private CheckBox CK_GW_NRT_F1_SF8;
    private CheckBox CK_GW_NRT_F4_SF11;
    private CheckBox CK_GW_NRT_F3_SF11;
    private CheckBox CK_GW_NRT_F2_SF11;
    private CheckBox CK_GW_NRT_F1_SF11;
    private CheckBox CK_GW_NRT_F4_SF12;
    private CheckBox CK_GW_NRT_F3_SF12;
    private CheckBox CK_GW_NRT_F2_SF12;
    private CheckBox CK_GW_NRT_F1_SF12;
    private CheckBox CK_GW_NRT_F4_SF9;
    private CheckBox CK_GW_NRT_F3_SF9;
    private CheckBox CK_GW_NRT_F2_SF9;
    private CheckBox CK_GW_NRT_F1_SF9;
    private CheckBox CK_GW_NRT_F2_SF8;
    private CheckBox CK_GW_NRT_F4_SF7;
    private CheckBox CK_GW_NRT_F3_SF7;
    private CheckBox CK_GW_NRT_F2_SF7;
    private CheckBox CK_GW_NRT_F1_SF7;
    private Label LB_GWT_NRT_BW_TITLE;
    private Label label627;
    private Panel PN_GW_ATUO_TX_INTV;
    private NumericUpDown NUM_GW_TX_INTV;
    private Label label569;
    private RichTextBox RTB_GW_TESTING_LOG;
    private GroupBox groupBox7;
    private Label label169;
    private Button BT_SET_FRERQ_CW_INF;
    private Label label399;
    private NumericUpDown NUM_CW_INF_NUM_PKT;
    private Label label590;
    /// <summary>
    /// There is one NUM_CW_INF_POWER_ control each for SF7 to SF12 and SF8_500, and FSK and SF7_250
    /// versions are declared further down. This matches the nine columns of the CK_GW_NRT_ grid.
    /// </summary>
    private NumericUpDown NUM_CW_INF_POWER_SF8_500;
    private NumericUpDown NUM_CW_INF_POWER_SF12;
    private Label label522;
    private NumericUpDown NUM_CW_INF_POWER_SF10;
    private NumericUpDown NUM_CW_INF_POWER_SF8;
    private NumericUpDown NUM_CW_INF_POWER_SF11;
    private NumericUpDown NUM_CW_INF_POWER_SF9;
    private NumericUpDown NUM_CW_INF_POWER_SF7;
    private NumericUpDown NUM_CW_INF_PL_SIZE;
    private Label label596;
    private NumericUpDown NUM_CW_INF_TARGET_PER;
    private Label label444;
    private Label label482;
    private Panel PN_PERF_TAB;
    private CheckBox CK_STOP_LINK_AFTER_PERF_TEST;
    private Button BT_PERF_PER_TAB;
    private Panel PN_PERF_SIDE_TITLE;
    private Label label100;
    private Button BT_PERF_GW_AUTO_TEST;
    private Button BT_PERF_LBT_TAB;
    private Panel PN_PERF_TAB_SHADOW;
    private TabPage TAB_LINK_LOG;
    private Panel PN_LINK_MSG;
    private Panel PN_MAC_SCRIPT;
    private Panel PN_SCRIPT_EDITOR_HEADER;
    private Button BT_SKIP_SCRIPT_RUN;
    private Panel PN_MAC_SCRIPT_EDIT;
    private Label label18;
    private Button BT_SCRIPT_EDIT_ENLARGE;
    private Button BT_TREE_MAC_ITEM_UP;
    private Button BT_TREE_MAC_ITEM_DN;
    private Button BT_OPEN_MAC_SCRIPT;
    private Button BT_SAV_MAC_SCRIPT;
    private Button BT_CLR_MAC_CMD;
    private Button BT_DEL_MAC_CMD;
    private Button BT_ADD_MAC_CMD;
    private Label label154;
    private Button BT_RUN_MAC_SCRIPT;
    private Button BT_EXT_COL_MAC_SCRIPT;
    private TreeView TREE_MAC_CMD_SCRIPT;
    private GroupBox GR_MAC_CMD_EDIT;
    /// <summary>
    /// The MAC_1_, MAC_2_ and MAC_3_ control families repeat the same set of editors three times.
    /// Each control is a separate field, so changing one family's control leaves the matching
    /// control in the other two untouched.
    /// </summary>
    private GroupBox GRB_MAC_CMD_3;
    private GroupBox GRB_PING_SLOT_CH_REQ_3;
    private NumericUpDown MAC_3_PING_FREQ_NUM;
    private ComboBox MAC_3_PING_DR_CB;
    private Label label273;
    private Label label274;
    private Label label620;
    private GroupBox GRB_RX_PARAM_CONFIG_3;
    private NumericUpDown MAC_3_RXSET_NUM_RX2_FREQ;
    private ComboBox MAC_3_RXSET_CB_RX2_DR;
    private NumericUpDown MAC_3_RXSET_NUM_RX1_DR_OFF;
    private Label label177;
    private Label label178;
    private Label label179;
    private Label label617;
    private GroupBox GRB_GWT_DEV_MD_INDI_3;
    private Label LB_GWT_MAC_DEV_MD_INDI_3;
    private GroupBox GRB_REJOIN_SETUP_REQ_3;
    private NumericUpDown MAC_3_REJOIN_MAX_CNT_NUM;
    private NumericUpDown MAC_3_REJOIN_MAX_T_NUM;
    private Label label270;
    private Label label271;
    private GroupBox GRB_NEW_CH_PARAM_CONFIG_3;
    private ComboBox MAC_3_NEWCH_CB_MODE;
    private NumericUpDown MAC_3_NEWCH_NUM_MIN_DR;
    private NumericUpDown MAC_3_NEWCH_NUM_MAX_DR;
    private NumericUpDown MAC_3_NEWCH_NUM_INDEX;
    private Label label183;
    private Label LB_MAC_3_NEW_CH_FREQ;
    private Label label184;
    private Label label185;
    private Label label618;
    private Label label186;
    private GroupBox GRB_RX_TIMING_PARAM_CONFIG_3;
    private NumericUpDown MAC_3_RXTIME_NUM_DELAY;
    private Label label153;
    private Label label615;
    private GroupBox GRB_ENABLE_CW_TM_CONFIG_3;
    private NumericUpDown MAC_3_CW_TOUT_NUM;
    private NumericUpDown MAC_3_CW_POWR_NUM;
    private NumericUpDown MAC_3_CW_FREQ_NUM;
    private Label label409;
    private Label label410;
    private Label label411;
    private Label label613;
    private Label label614;
    private Label label612;
    private GroupBox GRB_TX_PARAM_CONFIG_3;
    private ComboBox MAC_3_TXSET_CB_DL_TIME;
    private ComboBox MAC_3_CB_MAX_EIRP;
    private ComboBox MAC_3_TXSET_CB_UL_TIME;
    private Label label180;
    private Label label181;
    private Label label182;
    private Label label611;
    private GroupBox GRB_GWT_RESET_INDI_3;
    private Label LB_GWT_MAC_RESET_INDI_3;
    private GroupBox GRB_LINK_ADR_PARAM_CONFIG_3;
    private ComboBox MAC_3_LINKADR_CB_DR;
    private NumericUpDown MAC_3_LINKADR_NUM_MASK_CTRL;
    private Label label335;
    private NumericUpDown MAC_3_LINKADR_NUM_CH_MASK;
    private NumericUpDown MAC_3_LINKADR_NUM_TXPOW;
    private NumericUpDown MAC_3_LINKADR_NUM_NB_TRANS;
    private Label label157;
    private Label label158;
    private Label label159;
    private Label label160;
    private GroupBox GRB_ECHO_RQST_TM_CONFIG_3;
    private NumericUpDown MAC_3_ECHO_LEN;
    private Label label389;
    private TextBox MAC_3_ECHO_REQ_TB_PAYLOAD;
    private Label MAC_3_LB_ECHO_REQ_POS;
    private Label label402;
    private Label label616;
    private GroupBox GRB_FORCE_REJOIN_REQ_3;
    private NumericUpDown MAC_3_FORCE_REJOIN_PERIOD_NUM;
    private Label label275;
    private ComboBox MAC_3_FORCE_REJOIN_TYPE_CB;
    private ComboBox MAC_3_FORCE_REJOIN_DR_CB;
    private NumericUpDown MAC_3_FORCE_REJOIN_RETRY_NUM;
    private Label label276;
    private Label label277;
    private Label label278;
    private GroupBox GRB_ADR_SETUP_REQ_3;
    private NumericUpDown MAC_3_ADR_DELAY_CM_NUM;
    private NumericUpDown MAC_3_ADR_SETUP_LIMIT_NUM;
    private Label label268;
    private Label label269;
    private GroupBox GRB_BEACON_FREQ_3;
    private NumericUpDown MAC_3_BEACON_FREQ_NUM;
    private Label label272;
    private Label label610;
    private CheckBox CK_MAC_CMD_3_SET;
    private GroupBox GRB_DL_CH_PARAM_CONFIG_3;
    private NumericUpDown MAC_3_DLCH_NUM_INDEX;
    private NumericUpDown MAC_3_DLCH_NUM_FREQ;
    private Label label209;
    private Label label210;
    private Label label619;
    private GroupBox GRB_DUTY_CYCLE_PARAM_CONFIG_3;
    private NumericUpDown MAC_3_DUTY_CYCLE;
    private Label label156;
    private GroupBox GRB_LINK_CHECK_ANS_PARAM_CONFIG_3;
    private NumericUpDown MAC_3_LINKCHK_NUM_GWCNT;
    private NumericUpDown MAC_3_LINKCHK_NUM_MARGIN;
    private Label label175;
    private Label label176;
    private ComboBox CB_UTIL_GWT_MAC_CMD_3;
    private ComboBox CB_UTIL_EDT_MAC_CMD_3;
    private GroupBox GRB_MAC_CMD_1;
    private GroupBox GRB_BEACON_FREQ_1;
    private NumericUpDown MAC_1_BEACON_FREQ_NUM;
    private Label label37;
    private Label label580;
    private Panel PN_USER_PAYLOAD_1;
    private Label label107;
    private TextBox MAC_1_USER_TB_PAYLOAD;
    private Label MAC_1_LB_PL_POS;
    private GroupBox GRB_ADR_SETUP_REQ_1;
    private NumericUpDown MAC_1_ADR_DELAY_CM_NUM;
    private NumericUpDown MAC_1_ADR_SETUP_LIMIT_NUM;
    private Label label264;
    private Label label265;
    private GroupBox GRB_REJOIN_SETUP_REQ_1;
    private NumericUpDown MAC_1_REJOIN_MAX_CNT_NUM;
    private NumericUpDown MAC_1_REJOIN_MAX_T_NUM;
    private Label label266;
    private Label label267;
    private GroupBox GRB_TX_PARAM_CONFIG_1;
    private ComboBox MAC_1_TXSET_CB_DL_TIME;
    private ComboBox MAC_1_CB_MAX_EIRP;
    private Label label584;
    private ComboBox MAC_1_TXSET_CB_UL_TIME;
    private Label label114;
    private Label label116;
    private Label label118;
    private GroupBox GRB_DUTY_CYCLE_PARAM_CONFIG_1;
    private NumericUpDown MAC_1_DUTY_CYCLE;
    private Label label136;
    private GroupBox GRB_FORCE_REJOIN_REQ_1;
    private NumericUpDown MAC_1_FORCE_REJOIN_PERIOD_NUM;
    private Label label239;
    private ComboBox MAC_1_FORCE_REJOIN_TYPE_CB;
    private ComboBox MAC_1_FORCE_REJOIN_DR_CB;
    private NumericUpDown MAC_1_FORCE_REJOIN_RETRY_NUM;
    private Label label62;
    private Label label99;
    private Label label165;
    private GroupBox GRB_RX_TIMING_PARAM_CONFIG_1;
    private NumericUpDown MAC_1_RXTIME_NUM_DELAY;
    private Label label126;
    private Label label582;
    private GroupBox GRB_ENABLE_CW_TM_CONFIG_1;
    private NumericUpDown MAC_1_CW_TOUT_NUM;
    private NumericUpDown MAC_1_CW_POWR_NUM;
    private NumericUpDown MAC_1_CW_FREQ_NUM;
    private Label label405;
    private Label label403;
    private Label label404;
    private GroupBox GRB_DL_CH_PARAM_CONFIG_1;
    private NumericUpDown MAC_1_DLCH_NUM_INDEX;
    private NumericUpDown MAC_1_DLCH_NUM_FREQ;
    private Label label583;
    private Label label207;
    private Label label208;
    private GroupBox GRB_RX_PARAM_CONFIG_1;
    private NumericUpDown MAC_1_RXSET_NUM_RX2_FREQ;
    private ComboBox MAC_1_RXSET_CB_RX2_DR;
    private NumericUpDown MAC_1_RXSET_NUM_RX1_DR_OFF;
    private Label label113;
    private Label label115;
    private Label label117;
    private Label label609;
    private GroupBox GRB_GWT_DEV_MD_INDI_1;
    private Label LB_GWT_MAC_DEV_MD_INDI_1;
    private GroupBox GRB_GWT_RESET_INDI_1;
    private Label LB_GWT_MAC_RESET_INDI_1;
    private GroupBox GRB_NEW_CH_PARAM_CONFIG_1;
    private ComboBox MAC_1_NEWCH_CB_MODE;
    private NumericUpDown MAC_1_NEWCH_NUM_MIN_DR;
    private NumericUpDown MAC_1_NEWCH_NUM_MAX_DR;
    private NumericUpDown MAC_1_NEWCH_NUM_INDEX;
    private Label LB_MAC_1_NEW_CH_FREQ;
    private Label label579;
    private Label label122;
    private Label label119;
    private GroupBox GRB_LINK_CHECK_ANS_PARAM_CONFIG_1;
    private NumericUpDown MAC_1_LINKCHK_NUM_GWCNT;
    private NumericUpDown MAC_1_LINKCHK_NUM_MARGIN;
    private Label label130;
    private Label label132;
    private Label label120;
    private Label label121;
    private GroupBox GRB_ECHO_RQST_TM_CONFIG_1;
    private NumericUpDown MAC_1_ECHO_LEN;
    private Label label387;
    private TextBox MAC_1_ECHO_REQ_TB_PAYLOAD;
    private Label MAC_1_LB_ECHO_REQ_POS;
    private Label label578;
    private Label label91;
    private GroupBox GRB_LINK_ADR_PARAM_CONFIG_1;
    private ComboBox MAC_1_LINKADR_CB_DR;
    private NumericUpDown MAC_1_LINKADR_NUM_MASK_CTRL;
    private NumericUpDown MAC_1_LINKADR_NUM_CH_MASK;
    private NumericUpDown MAC_1_LINKADR_NUM_TXPOW;
    private NumericUpDown MAC_1_LINKADR_NUM_NB_TRANS;
    private Label label110;
    private Label label310;
    private Label label109;
    private Label label111;
    private Label label108;
    private CheckBox CK_MAC_CMD_1_SET;
    private ComboBox CB_UTIL_GWT_MAC_CMD_1;
    private ComboBox CB_UTIL_EDT_MAC_CMD_1;
    private NumericUpDown NUM_MAC_FPORT;
    private Label label104;
    private NumericUpDown NUM_MAC_FOPT_SIZE;
    private Label LB_MAC_1_USER_PL_SIZE_NAME;
    private Label label577;
    private GroupBox GRB_PING_SLOT_CH_REQ_1;
    private NumericUpDown MAC_1_PING_FREQ_NUM;
    private ComboBox MAC_1_PING_DR_CB;
    private Label label585;
    private Label label36;
    private Label label38;
    private GroupBox GRB_MAC_CMD_2;
    private GroupBox GRB_BEACON_FREQ_2;
    private NumericUpDown MAC_2_BEACON_FREQ_NUM;
    private Label label283;
    private Label label587;
    private GroupBox GRB_RX_PARAM_CONFIG_2;
    private NumericUpDown MAC_2_RXSET_NUM_RX2_FREQ;
    private ComboBox MAC_2_RXSET_CB_RX2_DR;
    private NumericUpDown MAC_2_RXSET_NUM_RX1_DR_OFF;
    private Label label143;
    private Label label144;
    private Label label145;
    private Label label607;
    private GroupBox GRB_TX_PARAM_CONFIG_2;
    private ComboBox MAC_2_TXSET_CB_DL_TIME;
    private ComboBox MAC_2_CB_MAX_EIRP;
    private ComboBox MAC_2_TXSET_CB_UL_TIME;
    private Label label146;
    private Label label147;
    private Label label148;
    private Label label589;
    private GroupBox GRB_LINK_CHECK_ANS_PARAM_CONFIG_2;
    private NumericUpDown MAC_2_LINKCHK_NUM_GWCNT;
    private NumericUpDown MAC_2_LINKCHK_NUM_MARGIN;
    private Label label141;
    private Label label142;
    private GroupBox GRB_DL_CH_PARAM_CONFIG_2;
    private NumericUpDown MAC_2_DLCH_NUM_INDEX;
    private NumericUpDown MAC_2_DLCH_NUM_FREQ;
    private Label label205;
    private Label label206;
    private Label label608;
    private GroupBox GRB_ENABLE_CW_TM_CONFIG_2;
    private NumericUpDown MAC_2_CW_TOUT_NUM;
    private NumericUpDown MAC_2_CW_POWR_NUM;
    private NumericUpDown MAC_2_CW_FREQ_NUM;
    private Label label406;
    private Label label407;
    private Label label408;
    private Label label599;
    private Label label595;
    private Label label597;
    private GroupBox GRB_REJOIN_SETUP_REQ_2;
    private NumericUpDown MAC_2_REJOIN_MAX_CNT_NUM;
    private NumericUpDown MAC_2_REJOIN_MAX_T_NUM;
    private Label label281;
    private Label label282;
    private GroupBox GRB_NEW_CH_PARAM_CONFIG_2;
    private ComboBox MAC_2_NEWCH_CB_MODE;
    private NumericUpDown MAC_2_NEWCH_NUM_MIN_DR;
    private NumericUpDown MAC_2_NEWCH_NUM_MAX_DR;
    private NumericUpDown MAC_2_NEWCH_NUM_INDEX;
    private Label label149;
    private Label LB_MAC_2_NEW_CH_FREQ;
    private Label label586;
    private Label label150;
    private Label label151;
    private Label label152;
    private GroupBox GRB_FORCE_REJOIN_REQ_2;
    private NumericUpDown MAC_2_FORCE_REJOIN_PERIOD_NUM;
    private Label label286;
    private ComboBox MAC_2_FORCE_REJOIN_TYPE_CB;
    private ComboBox MAC_2_FORCE_REJOIN_DR_CB;
    private NumericUpDown MAC_2_FORCE_REJOIN_RETRY_NUM;
    private Label label287;
    private Label label288;
    private Label label289;
    private GroupBox GRB_GWT_DEV_MD_INDI_2;
    private Label LB_GWT_MAC_DEV_MD_INDI_2;
    private GroupBox GRB_GWT_RESET_INDI_2;
    private Label LB_GWT_MAC_RESET_INDI_2;
    private GroupBox GRB_PING_SLOT_CH_REQ_2;
    private NumericUpDown MAC_2_PING_FREQ_NUM;
    private ComboBox MAC_2_PING_DR_CB;
    private Label label284;
    private Label label285;
    private Label label593;
    private CheckBox CK_MAC_CMD_2_SET;
    private ComboBox CB_UTIL_GWT_MAC_CMD_2;
    private ComboBox CB_UTIL_EDT_MAC_CMD_2;
    private GroupBox GRB_ECHO_RQST_TM_CONFIG_2;
    private NumericUpDown MAC_2_ECHO_LEN;
    private Label label388;
    private TextBox MAC_2_ECHO_REQ_TB_PAYLOAD;
    private Label MAC_2_LB_ECHO_REQ_POS;
    private Label label365;
    private Label label591;
    private GroupBox GRB_ADR_SETUP_REQ_2;
    private NumericUpDown MAC_2_ADR_DELAY_CM_NUM;
    private NumericUpDown MAC_2_ADR_SETUP_LIMIT_NUM;
    private Label label279;
    private Label label280;
    private GroupBox GRB_RX_TIMING_PARAM_CONFIG_2;
    private NumericUpDown MAC_2_RXTIME_NUM_DELAY;
    private Label label112;
    private Label label594;
    private GroupBox GRB_LINK_ADR_PARAM_CONFIG_2;
    private ComboBox MAC_2_LINKADR_CB_DR;
    private NumericUpDown MAC_2_LINKADR_NUM_MASK_CTRL;
    private Label label334;
    private NumericUpDown MAC_2_LINKADR_NUM_CH_MASK;
    private NumericUpDown MAC_2_LINKADR_NUM_TXPOW;
    private NumericUpDown MAC_2_LINKADR_NUM_NB_TRANS;
    private Label label133;
    private Label label134;
    private Label label135;
    private Label label137;
    private GroupBox GRB_DUTY_CYCLE_PARAM_CONFIG_2;
    private NumericUpDown MAC_2_DUTY_CYCLE;
    private Label label131;
    private CheckBox CK_USER_DEFINED_MAC;
    private Panel PN_LINK_MAC_TITLE;
    private GroupBox groupBox15;
    private Panel panel92;
    private NumericUpDown NUM_MAC_AND_TO;
    private Label label507;
    private Label label9;
    private GroupBox GRB_CMD_FIELD_OPT;
    private RadioButton RB_CMD_FIEDL_PL;
    private RadioButton RB_CMD_FIEDL_FO;
    private Label label251;
    private GroupBox groupBox12;
    private Label LB_MALF_IND2;
    private Label LB_MALF_IND;
    private Label label48;
    private Button BT_CFG_MALF;
    private GroupBox GR_LINK_DL_SLOT;
    private Label label40;
    private RadioButton RB_LA_DL_SLOT_RX1;
    private RadioButton RB_LA_DL_SLOT_RX2;
    private Label LB_MAC_CMD_DL_SLOT;
    private GroupBox groupBox4;
    private RadioButton RB_MAC_CONF;
    private RadioButton RB_MAC_UNCONF;
    private Label label221;
    private Button BT_LINK_ANA_CFG;
    private Button BT_MAC_SEND;
    private Label label163;
    private GroupBox GR_USER_PAYLOAD;
    private NumericUpDown NUM_USER_PAYLOAD_SIZE;
    private ComboBox CB_USER_PAYLOAD_TYPE;
    private Label label581;
    private Label label140;
    private Panel PN_USER_PAYLOAD;
    private Label label155;
    private TextBox TB_USER_PAYLOAD;
    private Label LB_USER_PAYLOAD_POS;
    private TabPage TAB_UTIL;
    private TabControl TAB_UTIL_SUB;
    private TabPage TAB_UTIL_MFG;
    private Panel PN_MSG_FLOW_CHART;
    private Panel PN_MFG_FLOW_IMG;
    private Panel PN_MFG_FLOW_IMG_TRANSP;
    private Panel PN_UTIL_MFG_TITLE;
    private Button BT_RESET_MFG_PARAMS;
    private Button BT_UTIL_MFG_CFG;
    private Button BT_RUN_UTIL_MFG;
    private ProgressBar PRG_MFG_RUNNING;
    private TabPage TAB_UTIL_NST;
    private Panel PN_NST_PROT_EXT;
    private Panel PN_NST_PROT_INN;
    private Panel PN_NST_PACKET_PARAMS;
    private Panel PN_NST_PROT_PARM_COMMON_1;
    private NumericUpDown NUM_MFG_PRE_SIZE;
    private NumericUpDown NUM_MFG_PACKETS_NUM;
    private Label label401;
    private Label label386;
    private Label label375;
    private NumericUpDown NUM_MFG_TX_INTV;
    private Label label33;
    private Label label374;
    private Panel PN_NST_PROT_PARM_COMMON_2;
    private NumericUpDown NUM_MFG_PL_SIZE;
    private Label label400;
    private Label label377;
    private Panel PN_MFG_USER_PL;
    private Label label243;
    private TextBox TB_MFG_PAYLOAD;
    private Label label378;
    private Label LB_MFG_PL_POS;
    private Panel panel93;
    private Label label167;
    private Panel PN_NST_PROT_PARAMS;
    private Panel PN_NST_PROT_PARM_FSK;
    private Panel PN_NST_FSK_2;
    private TextBox TB_NST_FSK_SWORD;
    private NumericUpDown NUM_NST_FSK_SWORD_SIZE;
    private Label label469;
    private Label label601;
    private Label label468;
    private Label label463;
    private NumericUpDown NUM_NST_FSK_DATARATE;
    private Label label466;
    private Label label465;
    private Panel PN_NST_FSK_1;
    private Label label467;
    private Label label462;
    private NumericUpDown NUM_NST_FSK_FM_DEV;
    private Panel PN_NST_SA_PRE_SIZE;
    private NumericUpDown NUM_NST_SA_PRE_SIZE;
    private Label label173;
    private Label label225;
    private Panel PN_NST_CR_N_POL;
    private Label label464;
    private ComboBox CB_NST_CR;
    private Panel PN_NST_TX_POL;
    private Label label124;
    private ComboBox CB_NST_TX_POL;
    private Panel PN_NST_RX_POL;
    private Label label125;
    private ComboBox CB_NST_RX_POL;
    private Panel PN_NST_SA_TINTV;
    private Label label488;
    private NumericUpDown NUM_MFG_TIME_OUT;
    private Label label489;
    private Panel panel62;
    private Label label475;
    private Panel PN_NST_PROT_PARM_LORA;
    private Label label367;
    private ComboBox CB_MFG_NETWORT;
    private Panel PN_NST_PROT_SF_N_BW;
    private Label label603;
    private ComboBox CB_MFG_BW;
    private ComboBox CB_MFG_SF;
    private Label label368;
    private Label label32;
    private Label label366;
    private ComboBox CB_MFG_SIG_MODE;
    private Panel PN_NST_SA_FCNT_AVG;
    private NumericUpDown NUM_NST_SA_FCNT_AVG;
    private Label label519;
    private Panel PN_NST_CRI_PARAMS;
    private NumericUpDown NUM_MFG_POW_DCRI;
    private Label label370;
    private Panel panel95;
    private Label label199;
    private NumericUpDown NUM_MFG_POW_UCRI;
    private NumericUpDown NUM_MFG_PER_CRI;
    private Label label371;
    private Label label372;
    private Label label385;
    private Label label373;
    private Label label384;
    private NumericUpDown NUM_MFG_TO;
    private Label label383;
    private Button BT_SYNC_NST;
    private Panel PN_NST_RF_PARAMS;
    private Panel panel61;
    private Label label476;
    private Panel PN_NST_RX_INIT_GAIN;
    private NumericUpDown NUM_NST_RX_GAIN_WARN_TO;
    private Label label551;
    private Label label557;
    private ComboBox CB_RX_AGC;
    private ComboBox CB_NST_INIT_RX_G;
    private Label label510;
    private Label label563;
    private Label label376;
    private Label LB_NST_RX_GAIN;
    private Panel PN_NST_TX_FREQ;
    private NumericUpDown NUM_MFG_PATHLOSS;
    private NumericUpDown NUM_MFG_FREQ;
    private Label label35;
    private Label label382;
    private Label label381;
    private Label label369;
    private Panel PN_NST_TX_POW;
    private Label label34;
    private Label label380;
    private NumericUpDown NUM_MFG_TX_POW;
    private VScrollBar VSCR_NST_PROT;
    private Panel PN_NST_TEST_TITLE;
    private Button BT_RESET_NST_PARAMS;
    private Button BT_RUN_UTIL_NST;
    private TabPage TAB_UTIL_FUOTA_CERT;
    private Button BT_CERTI_FUOTA_ALL_EXT;
    private Panel panel14;
    private Label LB_FUOTA_CERTI_SEL_NUM;
    private Label label555;
    private Button button4;
    private Panel panel82;
    private Panel PN_FUOTA_CERT_TITLE;
    private Button BT_RESET_FUOTA_CERT;
    private Button BT_UTIL_FUOTA_CFG;
    private Label label559;
    private Button BT_RUN_FUOTA_CERTI_TEST;
    private TreeView TREE_CERTI_FT_TC;
    private TabPage TAB_UTIL_FUOTA_DORRIBEX;
    private GroupBox GRB_FUOTA_CONFIG;
    private Panel PN_FUOTA_2_2_RST_TIME_PARAM;
    private GroupBox GRB_FTC_REBOOT_TIME;
    /// <summary>
    /// These six reboot-time controls, like the NUM_GW_ date fields, do not check that the day fits
    /// the month. A DateTime built from an impossible combination throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private NumericUpDown NUM_FUOTA_RBTIME_SEC;
    private NumericUpDown NUM_FUOTA_RBTIME_HOUR;
    private NumericUpDown NUM_FUOTA_RBTIME_MIN;
    private RadioButton RB_FUOTA_RBT_CANCEL;
    private RadioButton RB_FUOTA_RBT_TIME;
    private RadioButton RB_FUOTA_RBT_ASAP;
    private NumericUpDown NUM_FUOTA_RBTIME_DAY;
    private NumericUpDown NUM_FUOTA_RBTIME_YEAR;
    private Label label567;
    private NumericUpDown NUM_FUOTA_RBTIME_MONTH;
    private GroupBox GRB_FTC_REBOOT_CDOWN;
    private RadioButton RB_FUOTA_RBT_CD_CANCEL;
    private RadioButton RB_FUOTA_RBT_CD_VAL;
    private NumericUpDown NUM_FUOTA_REBOOT_CD_VALUE;
    private RadioButton RB_FUOTA_RBT_CD_ASAP;
    private Label label494;
    private Panel PN_FUOTA_5_1_MULTC_PARAMS;
    private Panel PN_FUOTA_MC_OPT;
    private Label label539;
    private NumericUpDown NUM_FUOTA_MC_INTV;
    private NumericUpDown NUM_FUOTA_MC_FREQ;
    private Label label533;
    private Label label606;
    private Label label605;
    private Label label531;
    private Label label523;
    private Label label525;
    private Label label521;
    private ComboBox CB_FUOTA_MC_GRP;
    private ComboBox CB_FUOTA_DL_DR;
    private ComboBox CB_FUOTA_MULT;
    private Label label517;
    private Panel PN_FUOTA_3_1_FRAG_PARAMS;
    private Panel PN_FUOTA_BIN_OPEN;
    private Button BT_FUOTA_FILE_OPEN;
    private Label label576;
    private NumericUpDown NUM_FUOTA_NB_FRAG;
    private NumericUpDown NUM_FUOTA_FRAG_SIZE;
    private ComboBox CB_UTIL_FUOTA_FRAG_SESSION;
    private ComboBox CB_UTIL_FUOTA_FRAG_ALGO;
    private Label label604;
    private Label LB_FRAG_NB_FRAG_NUMS;
    private Label label592;
    private Label label602;
    private Panel PN_FUOTA_1_2_APP_PARAMS;
    private NumericUpDown NUM_FUOTA_APP_PERIOD;
    private Label label97;
    private Label LB_FUOTA_APP_PERIOD;
    private Panel panel83;
    private Panel PN_FUOTA_2_3_FW_VER_PARAM;
    private NumericUpDown NUM_FUOTA_DEL_FW_VER;
    private Label label495;
    private Label label516;
    private Panel panel53;
    private ProgressBar PROG_FUOTA;
    private Label LB_FUOTA_FSIZE;
    private Panel PN_FUOTA_DORRIBEX_TITLE;
    private Button BT_RESET_FUOTA_DORRIBEX;
    private Button BT_UTIL_FUOTA_DORRIBEX_CFG;
    private Label label128;
    private Button BT_RUN_FUOTA_DORRIBEX_TEST;
    private Panel PN_UTIL_TAB;
    private Button BT_UTIL_FUOTA_DORRIBEX;
    private Button BT_UTIL_FUOTA_CERT;
    private Panel PN_UTIL_SIDE_TITLE;
    private Label label1;
    private Button BT_UTIL_MFG;
    private Button BT_UTIL_NST_SG;
    private Button BT_UTIL_NST_SA;
    private Panel PN_UTIL_TAB_SHADOW;
    private SplitContainer SPT_MFG_LINK_MSG;
    private Panel PN_MFG_LOG_TITLE;
    private Label label397;
    private RichTextBox RTB_MFG;
    private SplitContainer SPT_MFG_RESULT;
    private Panel PN_MFG_WINDOW_TITLE;
    private Button BT_CLEAR_MFG_RESULT;
    private Button BT_SAVE_MFG_DATA;
    private Label label31;
    private DataGridView DGRID_MFG;
    private DataGridViewTextBoxColumn DGRID_MFG_SEQ;
    private DataGridViewTextBoxColumn DGRID_MFG_TIME;
    private DataGridViewTextBoxColumn DGRID_MFG_UDAT;
    private DataGridViewTextBoxColumn DGRID_MFG_POW;
    private DataGridViewTextBoxColumn DGRID_MFG_RPKT;
    private DataGridViewTextBoxColumn DGRID_MFG_VERDICT;
    private Panel PN_REPORT_WIN;
    private Panel PN_MFG_WINDOW;
    private SplitContainer SPT_MFG;
    private RichTextBox RTB_TMP;
    private Panel PN_GW_AUTO_RESULT;
    private GroupBox GR_GW_AUTO_INFO;
    private Panel PN_GWT_NRT_RESULT_CK_BOX;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_SF8_500;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_SF9;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_SF12;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_SF8;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_SF11;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_F4;
    private Button BT_CK_NRT_SF_SEL_ALL;
    private Button BT_CK_NRT_FREQ_SEL_ALL;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_F1;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_SF7;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_F3;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_SF10;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_F2;
    private CheckBox CK_GWT_NRT_GRAPH_THICK;
    private CheckBox CK_SHOW_GW_GRAPH_DOT;
    private CheckBox CK_SHOW_GW_LEGEND;
    private RichTextBox RTB_GW_AUTO_INFO;
    private Panel PN_GW_AUTO_GRAPH_AREA;
    private Panel PN_PERR_VS_IPOW;
    private Panel PN_OPOW_VS_IPOW;
    private Label label343;
    private RichTextBox RTB_TX_POW_TBL;
    private Panel PN_RSSI_CH_ERR_VS_POW;
    private Label label540;
    private Button BT_GW_RSSICH_ERR_PN_ENLARGE;
    private Panel PN_SNR_VS_POW;
    private Label label542;
    private Button BT_GW_SNR_PN_ENLARGE;
    private Panel PN_RSSI_CH_MEAN_VS_POW;
    private Label label538;
    private Button BT_GW_RSSICH_MEAN_PN_ENLARGE;
    private Panel PN_PER_VS_POW;
    private Label label529;
    private Button BT_GW_PER_PN_ENLARGE;
    private Panel PN_CW_INF_RESULT;
    private Label label544;
    private CheckBox CK_SHOW_CW_INF_SPEC;
    private Panel PN_SENS_VS_POW;
    private Label label537;
    private Panel PN_PER_VS_FOFFSET;
    private Panel PN_MAC_COMMAND;
    private Panel PN_NST_MSG_BOX_TITLE;
    private Label label547;
    private Panel PN_NST_RX_POW_FREQ;
    private Panel PN_NST_SA_FREQ;
    private Label LB_NST_RX_F_MAX;
    private Label LB_NST_RX_F_AVG;
    private Label LB_NST_RX_F_MIN;
    private Label label379;
    private Label LB_NST_RX_P_MAX;
    private Label LB_NST_RX_P_AVG;
    private Label LB_NST_RX_P_MIN;
    private Label label392;
    private Label label391;
    private Panel PN_LINK_LOG_NS_HEAD;
    private Label label354;
    private Panel PN_LINK_ANAL_TITLE;
    private Label LB_CLASSB_TIME_TITLE;
    private PictureBox PB_CLASSB_TIME_CHART;
    private Panel PN_AFCNT;
    private TextBox TB_AFCNT_VAL;
    private Button BT_SEND_UPDATE_AFCNT;
    private Label label424;
    private Panel PN_UPDATE_FCNT;
    private TextBox TB_FCNT_VAL;
    private Button BT_SEND_UPDATE_CNT;
    private Label label500;
    private Panel PN_FCNT_TITLE;
    private Label LB_AFCNT_TITLE;
    private RadioButton RBT_AFCNT_EN;
    private RadioButton RBT_NFCNT_EN;
    private Label LB_FCNT_TITLE;
    private Button BT_RUN_LINK;
    private Label LB_DUTY_CYCLE;
    private Panel PN_LINK_LOG_SIG_HEAD;
    private Label LB_LINK_L;
    private Panel PN_GRAPH_BACK;
    private Panel PN_DRAW_PER;
    private CheckBox CK_SHOW_DR_STR;
    private CheckBox CK_PER_GRAPH_RX2;
    private CheckBox CK_PER_GRAPH_RX1;
    private Panel PN_PERF_CK_GRAPH_SHOW;
    private CheckBox CK_GRH_DR7;
    private CheckBox CK_GRH_DR3;
    private CheckBox CK_GRH_DR5;
    private CheckBox CK_GRH_DR1;
    private CheckBox CK_GRH_DR6;
    private CheckBox CK_GRH_DR2;
    private CheckBox CK_GRH_DR4;
    private CheckBox CK_GRH_DR0;
    private Label label10;
    private Button BT_FIT_PER_GRAPH;
    private Panel panel90;
    private NumericUpDown NUM_PERF_PER_SCALE;
    private Panel panel88;
    private Label LB_PER_STAT;
    private NumericUpDown NUM_GRH_XLEFT;
    private Panel panel67;
    private NumericUpDown NUM_GRH_XRIGHT;
    private Label label229;
    private Label label231;
    private Panel PN_DRAW_TPOW_CHIDX;
    private Panel PN_DRAW_TPOW_PIDX;
    private Button BT_POPUP_SHELL;
    private Panel PN_TIME_WINDOW;
    private Button BT_CLR_MON_2;
    private Panel PN_TEST_TIME;
    private Label LB_FINISH_TIME;
    private Label label6;
    private Label LB_BEGIN_TIME;
    private Label label54;
    private Label label4;
    private CheckBox CK_SHOW_SPY;
    private Panel PN_SPY_WINDOW;
    private RichTextBox RTB_RSP_FROM_DUT;
    private Panel PN_TEXT_CTRL;
    private Panel PN_TEXT_ZOOM;
    private Button BT_TEXT_SCL_DEC;
    private Button BT_TEXT_SCL_INC;
    private NumericUpDown NUM_TEXT_ZOOM;
    private Label LB_TEXT_ZOOM_TITLE;
    private Button BT_CLEAR_MSG;
    private RichTextBox RTB_SPY;
    private Button BT_OPEN_PRJ;
    private NumericUpDown NUM_MIN_REQUIRED_VER;
    private Button BT_IDN;
    private Button BT_SAVE_SPY_TEXT;
    private Button BT_CLR_SPY;
    private Label label3;
    private RichTextBox RTB_SUMMARY;
    private SplitContainer SPT_REPORT_WIN;
    private SplitContainer SPT_PERF_REPORT;
    /// <summary>
    /// SerialPort raises DataReceived on a secondary thread, not the UI thread, so a handler that
    /// updates controls must marshal the update, as the helpers in Form1_utils.cs do. Only one open
    /// SerialPort can use a given port, and opening a port already in use throws
    /// UnauthorizedAccessException.
    /// </summary>
    private SerialPort serialPort_dorribex;
    private CheckBox CK_SHOW_DEBUG_WIN;
    private TextBox TB_DUT_NAME;
    private Label LB_EQUIP_SN;
    private Label LB_VERSION;
    private PictureBox PB_EQUIP_ICO;
    private Panel PN_CONNECT_SETUP;
    private Label LB_CON_STAT_TEXT;
    private Label LB_SERIAL;
    private Label LB_DORRIBEX5020x;
    private TextBox TB_CURRENT_WORK;
    /// <summary>
    /// The only public TreeView, so other classes holding the form can reach its nodes. Touching
    /// them from another thread still needs the UI thread.
    /// </summary>
    public TreeView TREE_CERTI_EU_TC;
    /// <summary>
    /// Two more SerialPort fields. Each can be open only on a port that no other open SerialPort is
    /// using.
    /// </summary>
    private SerialPort serialPort_dut;
    private SerialPort serialPort1;
    /// <summary>
    /// Common file dialogs need a single-threaded apartment. ShowDialog called from a worker
    /// thread, which is multithreaded by default, throws ThreadStateException.
    /// </summary>
    private SaveFileDialog savePrj;
    private SplitContainer SP_SPY;
    /// <summary>
    /// ShowDialog returns DialogResult.OK only when the user confirms a choice, so checking the
    /// result comes before trusting FileName.
    /// </summary>
    private OpenFileDialog openPrj;
    private ProgressBar PRG_CREATING_DOC;
    /// <summary>
    /// These timers use the full System.Windows.Forms.Timer name because both System.Threading and
    /// System.Windows.Forms are imported and both define Timer, so a plain Timer would be
    /// ambiguous. This timer raises Tick on the UI thread, so Tick handlers can touch controls
    /// directly, but no Tick runs while the UI thread is busy.
    /// </summary>
    private System.Windows.Forms.Timer timer_face_show;
    private System.Windows.Forms.Timer timer_stop_mon;
    private System.Windows.Forms.Timer timer_rmon;
    /// <summary>
    /// A dialog Filter is written in pairs, such as "Bitmap|*.bmp|All|*.*", and FilterIndex counts
    /// those pairs from 1, not 0. FilterIndex 2 selects "All" in that example.
    /// </summary>
    private SaveFileDialog SaveFileDialog_ScrCapt;
    private OpenFileDialog openFileDialog1;
    private System.Windows.Forms.Timer timer_sec;
    /// <summary>
    /// SaveFileDialog asks before overwriting an existing file by default, since OverwritePrompt
    /// starts true. The chosen path is not opened or created by the dialog itself.
    /// </summary>
    private SaveFileDialog saveFileDialog_logfile;
    private SerialPort Serial_listener;
    /// <summary>
    /// This field is a TextBox despite the LB_ prefix that the Label fields use.
    /// </summary>
    private TextBox LB_FUOTA_BIN_FNAME;
    private Panel panel33;
    private Label LB_KEY_SIZE_FT_MKEY;
    private Panel PN_GEN_APP_KEY;
    private CheckBox CK_SAME_AS_APPKEY;
    private TextBox TB_GEN_APP_KEY;
    private Label LB_KEY_SIZE_FT_AKEY;
    private Label label643;
    private Label label543;
    private Label label644;
    private TextBox TB_FUOTA_MKEY;
    private Label label261;
    private Label label260;
    private Label label257;
    private Label label256;
    private Label label252;
    private Panel PN_GW_TEST_CW_PIC;
    private Label LB_CERT_MON_DISP;
    private Label label641;
    private Label label645;
    private Label label642;
    private Label label647;
    private Label label646;
    private Button button3;
    /// <summary>
    /// Counting Ticks of a Windows Forms timer to measure elapsed time drifts, because each Tick
    /// waits while the UI thread is busy and late ticks are not made up.
    /// </summary>
    private System.Windows.Forms.Timer timer_lbt_test_time_elapsed;
    private SaveFileDialog saveFileDialog1;
    private CheckBox CK_SHOW_TMP_RTB;
    private SplitContainer SPT_GWT_SNR_PANEL;
    private SplitContainer SPT_GWT_SNR;
    private SplitContainer SPT_GWT_RSSI;
    private GroupBox GRB_NRT_LEGEND;
    private System.Windows.Forms.Timer timer_mfg_logging;
    private Button BT_EXPAND_PER_GRAPH;
    private Button BT_OPEN_SAVED_LMSG;
    private Panel panel35;
    private System.Windows.Forms.Timer timer_logging_dut_rsp;
    private RichTextBox RTB_DUT_CMD_RSP;
    private RichTextBox RTB_DORRIBEX_CMD_RSP;
    /// <summary>
    /// This field is a SplitContainer despite the PN_ prefix that the Panel fields use.
    /// </summary>
    private SplitContainer PN_GRAPH_POW;
    private Button BT_TEST;
    private Panel PN_RSSI_PER;
    private Label label390;
    private Panel PN_GWT_NRT_RX_BW250_CKBOX;
    private CheckBox CK_GW_NRT_F1_FSK;
    private CheckBox CK_GW_NRT_F4_FSK;
    private CheckBox CK_GW_NRT_F2_FSK;
    private CheckBox CK_GW_NRT_F3_FSK;
    private CheckBox CK_GW_NRT_F1_SF7_250;
    private CheckBox CK_GW_NRT_F4_SF7_250;
    private CheckBox CK_GW_NRT_F2_SF7_250;
    private CheckBox CK_GW_NRT_F3_SF7_250;
    private Label label648;
    private Label label638;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_FSK;
    private CheckBox CK_GW_AUTO_SHOW_RESULT_SF7_250;
    private TabPage TAB_CERTI_CLS_B;
    private TabPage TAB_CERTI_CLS_C;
    private Button BT_CERT_104_2;
    private Button BT_CERT_104_6;
    private Button BT_CERT_104_5;
    private Panel PN_CERT_104_2;
    private Panel PN_CERT_104_6;
    private Panel PN_CERT_104_5;
    private TreeView TREE_CERTI_SIMIL_TC;
    private TreeView TREE_CERTI_ReTX_TC;
    private Panel panel48;
    private Button BT_CLS_B_CERTI_CONFIG;
    private Label label639;
    private Button BT_RUN_CLS_B_CERTI_TEST;
    private TreeView TREE_CERTI_CLS_B_TC;
    private Panel panel55;
    private Button BT_CLS_C_CERTI_CONFIG;
    private Label label640;
    private Button BT_RUN_CLS_C_CERTI_TEST;
    private TreeView TREE_CERTI_CLS_C_TC;
    private Panel PN_SIMIL_CERTI_BUTTONS;
    private Label LB_ALL_CERTI_SIMIL_SEL_NUM;
    private Button BT_SKIP_CERT_ITEM_SIMIL;
    private Panel PN_RETX_CERTI_BUTTONS;
    private Label LB_ALL_CERTI_RETX_SEL_NUM;
    private Button BT_SKIP_CERT_ITEM_RETX;
    private Button BT_CERTI_ALL_ALL_SIMIL_EXT;
    private Button BT_CERTI_ALL_ALL_RETX_EXT;
    private Panel PN_CLS_B_CERTI_BUTTONS;
    private Label LB_CLS_B_CERTI_SEL_NUM;
    private Button button9;
    private Panel PN_CLS_C_CERTI_BUTTONS;
    private Label LB_CLS_C_CERTI_SEL_NUM;
    private Button button10;
    private Button BT_CERTI_CLS_B_ALL_EXT;
    private Button BT_CERTI_CLS_C_ALL_EXT;
    private Button BT_CREATE_REPORT;
    private Panel PN_NST_IMPLICIT_HD_OPT;
    private NumericUpDown NUM_NST_IMPLICIT_HD_SZ;
    private Label label655;
    private Label label653;
    private Label label654;
    private ComboBox CB_NST_IMPLICIT_HD_CR;
    private Label label649;
    private ComboBox CB_NST_IMPLICIT_HD;
    private Panel PN_NST_CR;
    private Label label652;
    private Label label651;
    private NumericUpDown NUM_CW_INF_POWER_FSK;
    private NumericUpDown NUM_CW_INF_POWER_SF7_250;
    private Panel PN_GWT_NRT_CW_BW500_POW;
    private Panel PN_GWT_NRT_CW_FSK_POW;
    private TabControl TAB_LOG_SEL;
    private TabPage TABP_LOG_MAC_CMD;
    private TabPage TABP_LOG_MFG;
    private TabPage TABP_LOG_RTF;
    private TabPage TABP_LOG_NRT;
    private TabPage TABP_LOG_PERF;
    private TabPage TABP_LOG_WEB;
    /// <summary>
    /// ChromiumWebBrowser hosts an embedded Chromium view through CefSharp. CefSharp raises browser
    /// events such as load notifications on its own threads, not the UI thread, so reacting code
    /// that touches controls needs marshalling.
    /// </summary>
    private ChromiumWebBrowser RptChrome;
    private RichTextBox richTextBox1;
    private Label LB_PERF_GRAPH_TITLE;
    private Button BT_CLASS_C_PER_WARN_CLOSE;
    private CheckBox CK_ADD_NRT_DATA_ALSO;
    private Label label56;
    private Label label55;
    private CheckBox CK_TPOW_AUTOSCALE;
    private Panel PN_WAIT_WINDOW_REPORT;
    private TextBox textBox1;
    private ComboBox CB_LAN_TYPE;
    private Label label541;
    private Label label394;
    private Panel PN_CH_PLAN_8_64;
    /// <summary>
    /// CK_ED_8CH, CK_ED_64CH and CK_ED_32CH_GR2 are RadioButtons despite the CK_ prefix. With
    /// AutoCheck on, they exclude one another only if they share a parent container.
    /// </summary>
    private RadioButton CK_ED_8CH;
    private RadioButton CK_ED_64CH;
    private Panel PN_PERF_CH__MASK_EXT;
    private CheckBox CK_UL_CH_MASK_P_8;
    private CheckBox CK_UL_CH_MASK_P_9;
    private CheckBox CK_UL_CH_MASK_P_A;
    private CheckBox CK_UL_CH_MASK_P_B;
    private CheckBox CK_UL_CH_MASK_P_C;
    private CheckBox CK_UL_CH_MASK_P_D;
    private CheckBox CK_UL_CH_MASK_P_E;
    private CheckBox CK_UL_CH_MASK_P_F;
    private Panel PN_PERF_POW_SCENE;
    private RadioButton CK_ED_32CH_GR2;
    private TabControl TAB_GW_NRT;
    private TabPage tabP_NRT_TX_POW;
    private TabPage tabP_NRT_PER;
    private TabPage tabP_NRT_SENS;
    private TabPage tabP_NRT_FREQ_TOL;
    private TabPage tabP_NRT_CW_INF;
    private Panel PN_NRT_TEST_TAB;
    private Label label57;
    private Panel PN_NEW_CH_PLAN_8_64;
    private RadioButton CK_ED_NEW_8CH;
    private RadioButton CK_ED_NEW_32CH_GR2;
    private Label label58;
    private RadioButton CK_ED_NEW_64CH;
    private Label LB_MULTI_CH_MODE;
    private Button BT_STRECH_PER_GRAPH;
    private Button BT_EXP_CHPOW_GRAPH;
    private Button BT_EXP_PIDX_GRAPH;
    private Label LB_TEST;
    private Button BT_CERT_104_APACK;
    private Panel PN_CERT_104_APACK;
    private Button BT_CERTI_ALL_APACK_EXT;
    private TreeView TREE_CERTI_APACK_TC;
    private Panel panel64;
    private Label LB_ALL_CERTI_APACK_SEL_NUM;
    private Button BT_SKIP_CERT_ITEM_APACK;
    private GroupBox groupBox10;
    private CheckBox CK_APP_PACK_MULTI_GRP;
    private ComboBox CB_FUOTA_REDUN;
    private ComboBox CB_FUOTA_PKT_LOST;
    private Label label101;
    private Label LB_NRT_TRX_IND;
    private CheckBox CK_MALF_NO_ANS_TO_APP_CMD;
    private RichTextBox RTB_LOG;
    private Label LB_SCROL_POS;
    private Panel PN_NST_CRC;
    private ComboBox CB_NST_CRC;
    private Label label222;
    private ComboBox CB_PROT_MAC_CR;
    private Label label253;
    private ComboBox CB_NST_IMPLICIT_HD_CRC;
    private Label label254;
    private Panel PN_FOPT_SIZE;
    private Panel PN_USER_DEFINED_FPORT;
    private CheckBox CK_SAVE_LA_AUTO;
    private Panel PN_CERT_104_EDUR;
    private Button BT_CERTI_ALL_EDUR_EXT;
    private TreeView TREE_CERTI_EDUR_TC;
    private Panel panel28;
    private Label LB_ALL_CERTI_EDUR_SEL_NUM;
    private Button BT_SKIP_CERT_EDUR;
    private Button BT_CERT_104_EDUR;
    private Panel PN_RELAY_ACTION_OPT;
    private Panel PN_GEN_AKEY2;
    private Label label139;
    private TextBox TB_GEN_APP_KEY2;
    private Label label345;
    private Label LB_KEY_SIZE_GEN_AKEY2;
    private TextBox TB_FUOTA_DESC;
    private TextBox TB_FUOTA_MC_ADDR;
    private Panel PN_PERF_CLK_IMM_SEL;
    private Panel PN_PERF_ED_CLK_CK_TOP;
    private Label LB_PERF_ED_CLK;
    private CheckBox CK_PERF_CLK_IMM;
    private Panel PN_PERF_CLK_IMM;
    private Label label662;
    private Panel panel68;
    private CheckBox CK_PERF_EDCLK_DR0;
    private CheckBox CK_PERF_EDCLK_DR1;
    private CheckBox CK_PERF_EDCLK_DR2;
    private CheckBox CK_PERF_EDCLK_DR3;
    private CheckBox CK_PERF_EDCLK_DR4;
    private CheckBox CK_PERF_EDCLK_DR5;
    private CheckBox CK_PERF_EDCLK_DR6;
    private CheckBox CK_PERF_EDCLK_DR7;
    private Label LB_PERF_CLK_DR0;
    private Label LB_PERF_CLK_DR1;
    private Label LB_PERF_CLK_DR2;
    private Label LB_PERF_CLK_DR3;
    private Label LB_PERF_CLK_DR4;
    private Label LB_PERF_CLK_DR5;
    private Label LB_PERF_CLK_DR6;
    private Label LB_PERF_CLK_DR7;
    private ComboBox CB_FUOTA_ENC_VERSION;
    private Label label588;
    private Button BT_FUOTA_DECODE_TEST;
    private Button BT_FUOTA_ENC;
    private Panel PN_DRAW_CLK_SHIFT;
    private Label label506;
    private GroupBox GRB_PERF_CLK_TEST_PARAM;
    private Panel PN_PERF_FOFS_CRI;
    private Label label665;
    private NumericUpDown NUM_PERF_CLK_OFS_START;
    private Label label666;
    private NumericUpDown NUM_PERF_CLK_OFS_STEP;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR0;
    private Label LB_PERF_EDCLK_PTITLE;
    private CheckBox CK_PERF_EDCLK_DR8;
    private CheckBox CK_PERF_EDCLK_DR9;
    private Label LB_PERF_CLK_DR8;
    private Label LB_PERF_CLK_DR9;
    private CheckBox CK_PERF_RX1_DR8;
    private CheckBox CK_PERF_RX1_DR9;
    private Label LB_PERF_RX1_DR8;
    private Label LB_PERF_RX1_DR9;
    private CheckBox CK_PERF_RX2_DR8;
    private CheckBox CK_PERF_RX2_DR9;
    private Label LB_PERF_RX2_DR8;
    private Label LB_PERF_RX2_DR9;
    private Panel PN_TEST_PARMS_DR9;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR9;
    private TextBox TB_NUM_PERF_STOP_POW_DR9;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR9;
    private Label label667;
    private Label LB_PERF_TEST_ITEM_TITLE_DR9;
    private Panel PN_TEST_PARMS_DR8;
    private TextBox TB_NUM_PERF_STOP_POW_DR8;
    private NumericUpDown NUM_PERF_SENS_POW_START_DR8;
    private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR8;
    private Label label669;
    private Label LB_PERF_TEST_ITEM_TITLE_DR8;
    private CheckBox CK_GRH_DR9;
    private CheckBox CK_GRH_DR8;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR1;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR7;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR3;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR6;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR2;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR5;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR4;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR9;
    private NumericUpDown NUM_POW_EDT_CLK_OFS_DR8;
    private Panel PN_POW_EDT_CLK_OFS_CRI_DR8;
    private Panel PN_POW_EDT_CLK_OFS_CRI_DR7;
    private Label LB_PERF_ED_CLK_PARAM_DR6;
    private Label LB_PERF_ED_CLK_PARAM_DR3;
    private Label LB_PERF_ED_CLK_PARAM_DR4;
    private Label LB_PERF_ED_CLK_PARAM_DR5;
    private Label LB_PERF_ED_CLK_PARAM_DR1;
    private Label LB_PERF_ED_CLK_PARAM_DR2;
    private Label LB_PERF_ED_CLK_PARAM_DR0;
    private Label LB_PERF_ED_CLK_PARAM_DR8;
    private Label LB_PERF_ED_CLK_PARAM_DR9;
    private Label LB_PERF_ED_CLK_PARAM_DR7;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR9;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR8;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR7;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR3;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR6;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR2;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR5;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR1;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR4;
    private NumericUpDown NUM_EDT_CLK_OFS_CRI_DR0;
    private Panel PN_PERF_CLK_STEP;
    private Panel PN_PERF_PER_STEP;
    private Panel PN_EDT_CLK_PARAM_CTRL;
    private Button BT_DEC_CLK_OFS_CRI_VAL;
    private Button BT_INC_CLK_OFS_CRI_VAL;
    private Label LB_PERF_EDCLK_CTITLE;
    private Button BT_DEC_CLK_OFS_POW_VAL;
    private Button BT_INC_CLK_OFS_POW_VAL;
    private Label label138;
    private ComboBox CB_LINK_REALY_MODE;
    private CheckBox CK_CLK_OFS_SYNC_PARAM;
    private Panel PN_FUOTA_MAC_INTV;
    private Panel PN_POW_EDT_CLK_OFS_CRI_DR6;
    private Panel PN_POW_EDT_CLK_OFS_CRI_DR9;
    private GroupBox GRB_RELAY_PARAM;
    private NumericUpDown NUM_WOR_ACK_FREQ_0;
    private ComboBox CB_WOR_DR_0;
    private Label label658;
    private Label LB_WOR_DR_0;
    private NumericUpDown NUM_WOR_FREQ_0;
    private Label label650;
    private Label LB_WOR_ACK_FREQ_0;
    private Label label656;
    private NumericUpDown NUM_WOR_ACK_FREQ_1;
    private ComboBox CB_WOR_DR_1;
    private Label label668;
    private Label label664;
    private NumericUpDown NUM_WOR_FREQ_1;
    private Label label663;
    private Label LB_WOR_ACK_FREQ_1;
    private Label LB_WOR_FREQ_1;
    private Label LB_WOR_RXR;
    private Label label657;
    private ComboBox CB_EDT_WOR_ACK;
    private Panel PN_LINK_NETWORK_TYPE;
    private Panel PN_RELAY_WOR_1;
    private CheckBox CK_CERT_PERM_C;
    private Panel PN_FUOTA_MAC_PERIOD;
    private NumericUpDown NUM_FUOTA_MC_PERIOD;
    private Label label659;
    private Button BT_POP_GWT_JSON_EDITOR;
    private CheckBox CK_SHOW_NRT_MASK;
    private Panel PN_NRT_MASK_EDITOR;
    private RichTextBox RTB_NRT_MASK;
    private Panel PN_NRT_MASK_TITLE;
    private Panel PN_CLOSE_NRT_SJON_EDITOR;
    private Label label660;
    private Button BT_RESET_NRT_MASK_VALUES;
    private Button BT_SAVE_NRT_MASK_VALUES;
    /// <summary>
    /// No column fields are declared for this grid, unlike the other grids here, so its columns can
    /// only be reached through its Columns collection.
    /// </summary>
    private DataGridView DGRID_NRT_MASK;
    private Panel panel6;
    private Button BT_LOAD_NRT_LIM_JSON;
    private CheckBox CK_DBL_CLK_OFS;
    private Panel PN_PROT_PARAM_GWT_JNONCE_OPT;
    private CheckBox CK_GWT_CHECK_JNONCE;
}

}
