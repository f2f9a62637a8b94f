/*
 * Declares the instance state of the Form1 window class and no methods. It holds a fixed column
 * header for comma-separated result rows, two separator settings, and networking objects for web
 * and socket traffic. It also holds a gateway-control object, default equipment and
 * device-identifier strings, and several hundred Windows Forms control references. Alongside them
 * sit four serial ports, ten UI timers, twenty-six worker Thread references and a StreamWriter.
 * The MSWord alias gives Word interop types a short prefix. Only the header, the WebClient and the
 * three default strings have initializers, so every other field starts as null or zero and any
 * access before assignment has to allow for that.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using MSWord = Microsoft.Office.Interop.Word;

namespace LoRa
{
    public partial class Form1 : Form
    {

        #region header
        /// <summary>
        /// Twenty column names with units in brackets (dBm, ppm, Hz, dB); one column is labelled ??
        /// and the last name contains a space. Entries are joined by a comma plus a space, and F3
        /// has two spaces before it. Splitting on ',' therefore leaves leading blanks that must be
        /// trimmed before comparing names. A row meant to line up under this header needs exactly
        /// twenty values in this order, from idx first to false detection last.
        /// </summary>
        String GW_NRT_TXPOW_HEADER = "idx, Pout_set, SF, F0[dBm], F1[dBm], F2[dBm],  F3[dBm], F4[dBm], Mean[dBm], Sdv[dBm], ??, Off[ppm], Std[Hz], xtal-correct[dB], freq-correct[ppm], rx_ok, rx_ng, rx_ref, rx_per, false detection";

        /// <summary>
        /// Has no initializer, so like every int field it reads 0 until assigned. Nothing in these
        /// declarations ties it to gSepChar, so keeping the two consistent is up to whatever code
        /// assigns them.
        /// </summary>
        int gSep;
        /// <summary>
        /// Has no initializer, so this reference is null until assigned, and calling any instance
        /// method on it before then throws NullReferenceException.
        /// </summary>
        String gSepChar;
        #endregion
        #region mySocket
        /// <summary>
        /// Created by a field initializer, which runs before the constructor body, so the client
        /// exists as soon as the form object does. WebClient allows one operation at a time:
        /// starting a second request while one is still running throws NotSupportedException. It is
        /// also IDisposable, so it holds resources until disposed.
        /// </summary>
        private System.Net.WebClient _WebClient = new System.Net.WebClient();
        /// <summary>
        /// Null until an array is assigned, so reading Length or indexing it before then throws
        /// NullReferenceException.
        /// </summary>
        private byte[] sendBuffer;
        /// <summary>
        /// Null until assigned. When a byte array is handed to a socket or stream read, the call
        /// returns how many bytes it filled. Bytes past that count keep their earlier contents, so
        /// only the returned count marks valid data.
        /// </summary>
        private byte[] receiveBuffer;
        /// <summary>
        /// An IPHostEntry carries a host name, its aliases and an AddressList. A resolved list can
        /// mix IPv4 and IPv6 entries, so taking index 0 does not guarantee an IPv4 address.
        /// </summary>
        System.Net.IPHostEntry ipHostInfo;

        /// <summary>
        /// Null until assigned. IPAddress compares by value through Equals, so two separately
        /// parsed copies of the same address are equal even though they are different objects.
        /// </summary>
        System.Net.IPAddress destAddress;
        /// <summary>
        /// Pairs an address with a port, which must lie from 0 to 65535 or the IPEndPoint
        /// constructor throws ArgumentOutOfRangeException. When an endpoint is passed by ref to
        /// UdpClient.Receive, the call overwrites it with the sender's address and port.
        /// </summary>
        System.Net.IPEndPoint RemoteIpEndPoint;




        /// <summary>
        /// Null until assigned, so any member access through it before then throws
        /// NullReferenceException.
        /// </summary>
        myJsonCtrl.GwCtrl myGwData;
        #endregion
        #region Local_Option
        #region For_FSK_Signaling



        #endregion


        #region For_gForm_Data
        /// <summary>
        /// Starts with this literal rather than null, so reading it never throws a
        /// NullReferenceException. Comparing it against the literal shows whether it has been
        /// reassigned yet.
        /// </summary>
        String gUSED_EQUIP = "UNDEFINED_EQUIPMENT";
        /// <summary>
        /// Like gUSED_EQUIP, it starts with a literal instead of null, so it can be printed or
        /// concatenated before any real value is stored. Equality with the literal shows that it is
        /// still untouched.
        /// </summary>
        String gUSED_EQUIP_SN = "SERIAL_NUMBER";

        /// <summary>
        /// Starts as a single dash, which prints visibly and cannot raise NullReferenceException.
        /// Code that checks whether a real identifier is present must compare against "-" rather
        /// than test for null.
        /// </summary>
        String gTestedDevEUI = "-";

        #endregion
        #endregion //local-variables
        #region UI_members
        /// <summary>
        /// None of the control references below has an initializer, so each stays null until
        /// assigned. A Windows Forms control may be read or changed only on the thread that created
        /// its handle. The worker threads declared further down therefore need Control.Invoke or
        /// BeginInvoke to touch any of them.
        /// </summary>
        private Label label25;
        /// <summary>
        /// A PictureBox keeps whatever Image is assigned to it and does not dispose the old one
        /// when a new one replaces it, so disposing replaced images is left to the caller.
        /// </summary>
        private System.Windows.Forms.PictureBox PB_CLASSB_TIME_CHART;
        private System.Windows.Forms.Panel PN_PERF_TXPOW_SF;
        /// <summary>
        /// A ComboBox reports SelectedIndex -1 while nothing is chosen, and SelectedItem is then
        /// null, so code reading the selection must handle that case first.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_PERF_TXPOW_SCENARIO;
        private Label label61;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Panel PN_PERF_CW_PARAM;
        private Label label197;
        private Label label102;
        /// <summary>
        /// NumericUpDown.Value is a decimal, so integer or floating-point use needs an explicit
        /// conversion. Typed input is clamped to Minimum..Maximum, which defaults to 0..100.
        /// Assigning Value outside that range in code throws ArgumentOutOfRangeException instead of
        /// clamping.
        /// </summary>
        private NumericUpDown NUM_PERF_CW_FREQ;
        private NumericUpDown NUM_PERF_CW_TOUT;
        /// <summary>
        /// One of sixteen NUM_PERF_POW_TARGET_ fields suffixed 00 to 15. They are declared out of
        /// numeric order, with 00 to 10 here and 11 to 15 further down, so code that walks them
        /// must go by suffix and not by declaration order.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_06;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_07;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_05;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_04;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_02;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_03;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_01;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_08;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_10;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_09;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_00;
        /// <summary>
        /// One of four SerialPort fields, with serialPort1, serialPort_dut and serialPort_rwc. A
        /// COM port can be open in only one SerialPort at a time, and opening a name that is
        /// already open throws UnauthorizedAccessException. DataReceived is raised on a thread-pool
        /// thread, so a handler must marshal to the UI thread before it touches any control.
        /// </summary>
        private System.IO.Ports.SerialPort Serial_listener;
        private ToolStripMenuItem remoteByOtherToolStripMenuItem;
        private System.Windows.Forms.Panel PN_REMOTE_PORT_CFG;
        private System.Windows.Forms.Panel panel22;
        private System.Windows.Forms.Button BT_RESCAN_REMOTE_RS232;
        /// <summary>
        /// The COM-port choices in a ComboBox are only a snapshot. SerialPort.GetPortNames returns
        /// the ports present at the moment of the call, so a device plugged in later appears only
        /// after the list is filled again.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_REMOTE_RS232_COMP;
        private Label label200;
        private System.Windows.Forms.Button BT_CON_REMOTE_RS232;
        /// <summary>
        /// ComboBox items are plain objects, so a selected entry has to be converted to int before
        /// it can be assigned to SerialPort.BaudRate. Setting BaudRate to zero or a negative value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_REMOTE_RS232_BAUD;
        private System.Windows.Forms.Button BT_CLOSE_REMOTE_CTRL_PORT_WIN;
        private System.Windows.Forms.Panel PN_REMOTE_CTRL_BAR;
        private System.Windows.Forms.Panel PN_CLOSE_REMOTE_PORT_CFG;
        private Label LB_REMOTE_CTRL_TITLE;
        private Label LB_PC_REMOTE_CMD;
        private System.Windows.Forms.Button BT_PERF_CONFIG;
        private Label label213;
        private System.Windows.Forms.NumericUpDown NUM_PERF_TXPOW_PATH_LOSS;
        private System.Windows.Forms.Panel panel20;
        private System.Windows.Forms.Panel PN_CONFIG_TITLE;
        private System.Windows.Forms.Panel PN_CLOSE_PERF_TEST_CFG;
        private Label LB_CONFIG_TITLE;
        private System.Windows.Forms.Panel panel35;
        private System.Windows.Forms.Button BT_SYNC_TO_RWC5020A;
        /// <summary>
        /// First of eight CK_UL_CH_MASK_P_ check boxes, suffixed 0 to 7 and declared in suffix
        /// order. Each box starts unchecked. CheckState gains a third Indeterminate value only when
        /// ThreeState is enabled, so Checked alone covers the two-state case.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_UL_CH_MASK_P_0;
        private System.Windows.Forms.CheckBox CK_UL_CH_MASK_P_1;
        private System.Windows.Forms.CheckBox CK_UL_CH_MASK_P_2;
        private System.Windows.Forms.CheckBox CK_UL_CH_MASK_P_3;
        private System.Windows.Forms.CheckBox CK_UL_CH_MASK_P_4;
        private System.Windows.Forms.CheckBox CK_UL_CH_MASK_P_5;
        private System.Windows.Forms.CheckBox CK_UL_CH_MASK_P_6;
        private System.Windows.Forms.CheckBox CK_UL_CH_MASK_P_7;
        private Label label201;
        private Label label340;
        private System.Windows.Forms.Panel PN_CH_MASK_CK;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Button BT_CANCEL_PARAM;
        private System.Windows.Forms.Panel PN_MFG_USER_PL;
        private Label label378;
        /// <summary>
        /// A TextBox limits typed input to MaxLength characters, which defaults to 32767, while
        /// text assigned in code is not cut by MaxLength. A payload that must meet a fixed length
        /// therefore needs its own length check.
        /// </summary>
        private System.Windows.Forms.TextBox TB_MFG_PAYLOAD;
        private Label LB_MFG_PL_POS;
        private System.Windows.Forms.Panel panel57;
        private System.Windows.Forms.Panel PN_SIGNALING_PARM_SUB;
        private System.Windows.Forms.Panel PN_CH_PARM_EXT;
        private System.Windows.Forms.Panel PN_ADV_CH;
        private System.Windows.Forms.GroupBox GR_RF_CH_INFO;
        private System.Windows.Forms.Panel PN_RF_CH_LIST;
        private System.Windows.Forms.Panel PN_UL_CH_LIST_ITEMS;
        private System.Windows.Forms.RichTextBox RTB_UL_CH_LISTUP;
        private System.Windows.Forms.RichTextBox RTB_DL_CH_LISTUP;
        private System.Windows.Forms.NumericUpDown NUM_CH_VERI_FREQ;
        private System.Windows.Forms.Panel PN_RF_RX2_INFO;
        private Label label428;
        private Label LB_RF_CH_INFO_RX2_DR;
        private Label LB_RF_CH_INFO_RX2_FREQ;
        private Label label429;
        private Label label433;
        private System.Windows.Forms.Panel PN_RF_CN_RXC_INFO;
        private System.Windows.Forms.ComboBox CB_RF_CH_INFO_RX2_FREQ;
        private System.Windows.Forms.ComboBox CB_RF_CH_INFO_RX2_DR;
        private Label label431;
        private Label label430;
        private System.Windows.Forms.GroupBox GR_RF_PARAM;
        private System.Windows.Forms.NumericUpDown NUM_RF_TIME_OFFSET;
        private System.Windows.Forms.NumericUpDown NUM_RF_FREQ_OFFSET;
        private System.Windows.Forms.NumericUpDown NUM_RF_PATHLOSS;
        private System.Windows.Forms.NumericUpDown NUM_RF_TX_POW;
        private Label label438;
        private Label label437;
        private Label label440;
        private Label label435;
        private Label label439;
        private Label label436;
        private Label label434;
        private Label label432;
        /// <summary>
        /// A scroll bar moved by the user stops at Maximum - LargeChange + 1. For example, Maximum
        /// 100 with LargeChange 10 stops the thumb at 91, while code may still set Value up to
        /// Maximum.
        /// </summary>
        private System.Windows.Forms.VScrollBar VSCR_ADV_CH_INFO;
        private System.Windows.Forms.Panel PN_ADV_PARM_EXT;
        private System.Windows.Forms.Panel PN_ADV_PARM;
        private System.Windows.Forms.GroupBox GR_CONFIG_KEYS;
        private System.Windows.Forms.Panel PN_OTAA;
        private System.Windows.Forms.Panel PN_JOIN_EUI;
        private Label label454;
        /// <summary>
        /// Eleven TB_KEY_VALUE_ text boxes each have an LB_KEY_SIZE_ label with the same suffix:
        /// JOIN_EUI, NWK, APP_EUI, DEV_EUI, APP, DEV_ADDR, NWKSE, SNWKS, FNWKS, NWKS and APPS. Code
        /// that updates one of a pair by building names should build the other from the same
        /// suffix.
        /// </summary>
        private System.Windows.Forms.TextBox TB_KEY_VALUE_JOIN_EUI;
        private Label label291;
        private Label LB_KEY_SIZE_JOIN_EUI;
        private System.Windows.Forms.Panel PN_NWK_KEY;
        private Label label453;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_NWK;
        private Label LB_KEY_SIZE_NWK;
        private Label label290;
        private System.Windows.Forms.Panel PN_APP_EUI;
        private Label label452;
        private Label LB_KEY_SIZE_APP_EUI;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_APP_EUI;
        private Label label88;
        private System.Windows.Forms.Panel PN_DEV_EUI;
        private Label LB_KEY_SIZE_DEV_EUI;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_DEV_EUI;
        private Label label86;
        private System.Windows.Forms.Panel panel36;
        private Label label357;
        private Label label358;
        private Label label451;
        private System.Windows.Forms.Panel PN_APP_KEY;
        private Label label216;
        private Label LB_KEY_SIZE_APP;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_APP;
        private Label label83;
        private System.Windows.Forms.Panel PN_ABP;
        private System.Windows.Forms.Panel PN_DEV_ADDR;
        private Label label84;
        private Label label457;
        private Label LB_KEY_SIZE_DEV_ADDR;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_DEV_ADDR;
        private System.Windows.Forms.Panel PN_NWKSE_KEY;
        private Label LB_KEY_SIZE_NWKSE;
        private Label label460;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_NWKSE;
        private Label label292;
        private System.Windows.Forms.Panel PN_SNWKS_KEY;
        private Label LB_KEY_SIZE_SNWKS;
        private Label label459;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_SNWKS;
        private Label label294;
        private System.Windows.Forms.Panel PN_FNWKS_KEY;
        private Label LB_KEY_SIZE_FNWKS;
        private Label label458;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_FNWKS;
        private Label label293;
        private System.Windows.Forms.Panel PN_NWKS_KEY;
        private Label label456;
        private Label LB_KEY_SIZE_NWKS;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_NWKS;
        private Label label92;
        private System.Windows.Forms.Panel PN_APPS_KEY;
        private Label label455;
        private Label LB_KEY_SIZE_APPS;
        private System.Windows.Forms.TextBox TB_KEY_VALUE_APPS;
        private Label label90;
        /// <summary>
        /// A CheckBox raises CheckedChanged both on user clicks and when Checked is set in code. A
        /// handler therefore runs during programmatic restores too, unless it is detached or
        /// guarded.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_TEST_MODE_WHEN_ACTIVATE;
        private System.Windows.Forms.CheckBox CK_EUI_YES;
        private System.Windows.Forms.GroupBox GR_PROT_MAC_RESP_JACC;
        private System.Windows.Forms.ComboBox CB_PROT_RX2_DR;
        /// <summary>
        /// With default settings a NumericUpDown shows no decimal places. Typed fractions are
        /// rounded to DecimalPlaces for display, but a fractional Value set in code is kept as is.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_PROT_RX_DLY;
        private System.Windows.Forms.NumericUpDown NUM_PROT_RX1_DR_OFS;
        /// <summary>
        /// NumericUpDown stores a decimal with 28 to 29 significant digits, so any 32-bit unsigned
        /// value up to 4294967295 fits exactly once Maximum is raised that high. Hexadecimal = true
        /// changes only how the value is shown and edited.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_PROT_DEV_ADDR;
        private System.Windows.Forms.NumericUpDown NUM_PROT_NET_ID;
        private Label label417;
        private Label label415;
        private Label label338;
        private Label label426;
        private Label label414;
        private System.Windows.Forms.GroupBox GR_PROT_LINK_PARAM;
        private System.Windows.Forms.Panel PN_PROT_GWT_UL_DR;
        private System.Windows.Forms.ComboBox CB_PROT_GWT_UL_DR;
        private Label label215;
        /// <summary>
        /// A ComboBox with DropDownStyle DropDown accepts free text that need not match any item.
        /// Reading Text then gives whatever was typed, while SelectedIndex stays -1.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_PROT_NW_TYPE;
        private Label label347;
        private System.Windows.Forms.ComboBox CB_PROT_ADR_ONOFF;
        private System.Windows.Forms.ComboBox CB_PROT_MAC_RSP_SLOT;
        private Label label419;
        private Label label418;
        private System.Windows.Forms.GroupBox GR_PROT_MAC_RESP_LINK_ANS;
        private System.Windows.Forms.NumericUpDown NUM_GATEWAY_CNT;
        private System.Windows.Forms.NumericUpDown NUM_LINK_MARGIN;
        private Label label349;
        private Label label348;
        private System.Windows.Forms.GroupBox GR_PROT_PARM_TIME_INFO;
        /// <summary>
        /// Six NUM_GW_ fields cover second, hour, month, minute, day and year in that declared
        /// order. Building a DateTime from them needs each decimal Value cast to int. The DateTime
        /// constructor throws ArgumentOutOfRangeException for an impossible date such as month 2
        /// day 30.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_GW_SEC;
        private System.Windows.Forms.NumericUpDown NUM_GW_HOUR;
        private System.Windows.Forms.NumericUpDown NUM_GW_MONTH;
        private Label label356;
        private Label label353;
        private Label label350;
        private System.Windows.Forms.NumericUpDown NUM_GW_MIN;
        private Label label355;
        private System.Windows.Forms.NumericUpDown NUM_GW_DAY;
        private Label label352;
        private System.Windows.Forms.NumericUpDown NUM_GW_YEAR;
        private Label label351;
        private System.Windows.Forms.GroupBox GR_PROT_PARM_CLASS_B;
        /// <summary>
        /// NumericUpDown rounds typed input to its DecimalPlaces. With DecimalPlaces 2, typing
        /// 37.12345 keeps 37.12, so finer precision requires raising DecimalPlaces first.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_PROT_BEACON_PING_PERI;
        private System.Windows.Forms.ComboBox CB_PROT_BEACON_PING_DR;
        private System.Windows.Forms.ComboBox CB_PROT_BEACON_DR;
        private System.Windows.Forms.NumericUpDown NUM_PROT_BEACON_FREQ;
        private System.Windows.Forms.NumericUpDown NUM_PROT_BEACON_LON;
        private System.Windows.Forms.NumericUpDown NUM_PROT_BEACON_LAT;
        private Label label336;
        private Label label337;
        private Label label235;
        private Label label220;
        private Label label164;
        private Label label5;
        private System.Windows.Forms.GroupBox GR_PROT_MAC_RESP_DEV_STAT;
        private System.Windows.Forms.NumericUpDown NUM_PROT_MAC_RSP_SNR_MARGIN;
        private System.Windows.Forms.NumericUpDown NUM_PROT_MAC_RSP_BAT;
        private Label label416;
        private Label label425;
        /// <summary>
        /// This vertical scroll bar follows the same rule as VSCR_ADV_CH_INFO: user interaction
        /// cannot push Value past Maximum - LargeChange + 1.
        /// </summary>
        private System.Windows.Forms.VScrollBar VSCR_ADV_PARM;
        private System.Windows.Forms.NumericUpDown NUM_MFG_POW_DCRI;
        private Label label370;
        private System.Windows.Forms.NumericUpDown NUM_MFG_PER_CRI;
        private Label label372;
        private Label label373;
        private System.Windows.Forms.NumericUpDown NUM_MFG_TO;
        private Label label383;
        private Label label384;
        private Label label385;
        private Label label371;
        private System.Windows.Forms.NumericUpDown NUM_MFG_POW_UCRI;
        private System.Windows.Forms.NumericUpDown NUM_MFG_PATHLOSS;
        private Label label34;
        private System.Windows.Forms.NumericUpDown NUM_MFG_FREQ;
        private Label label380;
        private System.Windows.Forms.NumericUpDown NUM_MFG_TX_POW;
        private Label label35;
        private Label label382;
        private Label label381;
        private Label label369;
        private System.Windows.Forms.Panel PN_NST_PROT_EXT;
        /// <summary>
        /// Same ScrollBar reach rule as the other VSCR_ controls. With Maximum 200 and LargeChange
        /// 50, the thumb stops at 151.
        /// </summary>
        private System.Windows.Forms.VScrollBar VSCR_NST_PROT;
        private Label label366;
        private System.Windows.Forms.ComboBox CB_MFG_SF;
        private Label label367;
        private System.Windows.Forms.ComboBox CB_MFG_BW;
        private System.Windows.Forms.ComboBox CB_MFG_NETWORT;
        private Label label32;
        private Label label368;
        private System.Windows.Forms.ComboBox CB_MFG_SIG_MODE;
        private System.Windows.Forms.NumericUpDown NUM_MFG_PRE_SIZE;
        private Label label33;
        private Label label401;
        private Label label377;
        private Label label375;
        private System.Windows.Forms.NumericUpDown NUM_MFG_TX_INTV;
        private Label label386;
        private System.Windows.Forms.NumericUpDown NUM_MFG_PL_SIZE;
        private Label label400;
        private System.Windows.Forms.NumericUpDown NUM_MFG_PACKETS_NUM;
        private Label label374;
        /// <summary>
        /// GroupBox captions come from its Text property. Disabling a GroupBox disables every child
        /// control inside it at once, which is a quick way to lock a whole settings block.
        /// </summary>
        private System.Windows.Forms.GroupBox GR_PERF_TEST_CONFIG;
        private System.Windows.Forms.ComboBox CB_OTAA_ABP;
        private System.Windows.Forms.ComboBox CB_LORAWAN_VER;
        private System.Windows.Forms.ComboBox CB_LORA_REGION;
        private System.Windows.Forms.ComboBox CB_CFG_CLASS;
        private Label label214;
        private Label LB_REGION_TITLE;
        private Label label339;
        private Label label51;
        private System.Windows.Forms.ComboBox CB_RWC5020_MODE;
        private Label label461;
        private Label LB_CONFIG_TEST_MODE_TITLE;
        private System.Windows.Forms.Panel PN_NST_PROT_INN;
        private System.Windows.Forms.Panel PN_NST_PROT_PARM_FSK;
        private System.Windows.Forms.Panel PN_NST_PROT_PARM_COMMON_1;
        private System.Windows.Forms.NumericUpDown NUM_NST_FSK_SWORD_SIZE;
        private System.Windows.Forms.ComboBox CB_NST_CR;
        private System.Windows.Forms.NumericUpDown NUM_NST_FSK_FM_DEV;
        private Label label464;
        private Label label463;
        private System.Windows.Forms.NumericUpDown NUM_NST_FSK_DATARATE;
        private Label label462;
        private Label label466;
        private Label label465;
        private Label label468;
        private Label label467;
        private Label label469;
        private Label label470;
        private Label label471;
        private Label label472;
        private System.Windows.Forms.Panel PN_TIME_OFS;
        private System.Windows.Forms.Panel PN_PROT_PARAM_ED_ACT_COND;
        private System.Windows.Forms.Panel panel40;
        private Label label474;
        private System.Windows.Forms.Panel panel38;
        private Label label473;
        private System.Windows.Forms.Panel PN_NST_RF_PARAMS;
        private Label label476;
        private System.Windows.Forms.Panel PN_NST_PROT_PARAMS;
        private Label label475;
        private System.Windows.Forms.Panel PN_NST_PROT_PARM_COMMON_2;
        private System.Windows.Forms.Panel PN_NST_PROT_PARM_LORA;
        private Label label125;
        private Label label124;
        private System.Windows.Forms.ComboBox CB_NST_RX_POL;
        private System.Windows.Forms.ComboBox CB_NST_TX_POL;
        private System.Windows.Forms.Panel PN_NST_RX_POL;
        private System.Windows.Forms.Panel PN_NST_TX_POL;
        private System.Windows.Forms.GroupBox GRB_US_CHGRP_CONFIG;
        private System.Windows.Forms.Panel PN_CH_GRP_ITEM;
        private System.Windows.Forms.ComboBox CB_RF_CHGRP;
        private Label LB_CH_GRP_TITLE;
        private System.Windows.Forms.Panel PN_RF_GWT_CH_MASK;
        /// <summary>
        /// Six NUM_RF_CH_MASK_ fields suffixed 0 to 5. They are declared as 0, 4, 3, 2, 1 here and
        /// 5 a little later, so suffix and declaration order differ.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_RF_CH_MASK_0;
        private System.Windows.Forms.NumericUpDown NUM_RF_CH_MASK_4;
        private System.Windows.Forms.NumericUpDown NUM_RF_CH_MASK_3;
        private System.Windows.Forms.NumericUpDown NUM_RF_CH_MASK_2;
        private Label label450;
        private System.Windows.Forms.NumericUpDown NUM_RF_CH_MASK_1;
        private Label label449;
        private Label label443;
        private Label label442;
        private Label label441;
        private System.Windows.Forms.Panel PN_REGION_OP;
        private System.Windows.Forms.ComboBox CB_OPERATOR;
        private Label label246;
        private System.Windows.Forms.Panel PN_PERF_TXPOW_CHMASK;
        private System.Windows.Forms.NumericUpDown NUM_PERF_CH_MASK;
        private Label label258;
        private Label label93;
        private System.Windows.Forms.Panel PN_CLAA_MODE;
        private System.Windows.Forms.ComboBox CB_CLAA_MODE;
        private Label label255;
        private Label label446;
        private Label label445;
        private System.Windows.Forms.NumericUpDown NUM_RF_CH_MASK_5;
        private Label label447;
        private System.Windows.Forms.Label LB_PERF_RX2_DR6;
        private System.Windows.Forms.Label LB_PERF_RX2_DR7;
        /// <summary>
        /// The CK_PERF_RX1_DR and CK_PERF_RX2_DR check boxes each run DR0 to DR7. The DR6 and DR7
        /// members are declared around here and DR0 to DR5 in a later block, so each set of eight
        /// is not contiguous in the declarations.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_PERF_RX2_DR7;
        private System.Windows.Forms.CheckBox CK_PERF_RX2_DR6;
        /// <summary>
        /// Eight NUM_PERF_SENS_POW_CRITERIA_DRn fields cover n = 0 to 7. Two more named DR77 and
        /// DR63 are declared further down and match no single n, so code that builds names from 0
        /// to 7 never reaches them.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR7;
        private System.Windows.Forms.NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR6;
        private Label label448;
        private Label LB_PERF_TEST_ITEM_TITLE_DR7;
        /// <summary>
        /// The TB_NUM_PERF_STOP_POW_ fields for DR0 to DR7 are TextBox controls, while the
        /// NUM_PERF_SENS_POW_START_ fields with the same suffixes are NumericUpDown controls. A
        /// stop value is therefore a string that must be parsed, and decimal.TryParse returns false
        /// on non-numeric text instead of throwing.
        /// </summary>
        private System.Windows.Forms.TextBox TB_NUM_PERF_STOP_POW_DR7;
        private Label label478;
        private NumericUpDown NUM_PERF_SENS_POW_START_DR7;
        private System.Windows.Forms.Label LB_PERF_TEST_ITEM_TITLE_DR6;
        private System.Windows.Forms.TextBox TB_NUM_PERF_STOP_POW_DR6;
        private NumericUpDown NUM_PERF_SENS_POW_START_DR6;
        private System.Windows.Forms.Panel panel45;
        private Label label480;
        private System.Windows.Forms.Label LB_PERF_RX1_DR6;
        private System.Windows.Forms.Label LB_PERF_RX1_DR7;
        private System.Windows.Forms.CheckBox CK_PERF_RX1_DR7;
        private System.Windows.Forms.CheckBox CK_PERF_RX1_DR6;
        /// <summary>
        /// PN_TEST_PARMS_DR panels exist for DR0 to DR7. DR1 to DR7 are declared here in mixed
        /// order and DR0 much further down.
        /// </summary>
        private System.Windows.Forms.Panel PN_TEST_PARMS_DR1;
        private System.Windows.Forms.Panel PN_TEST_PARMS_DR5;
        private System.Windows.Forms.Panel PN_TEST_PARMS_DR4;
        private System.Windows.Forms.Panel PN_TEST_PARMS_DR3;
        private System.Windows.Forms.Panel PN_TEST_PARMS_DR2;
        private System.Windows.Forms.Panel PN_TEST_PARMS_DR7;
        private System.Windows.Forms.Panel PN_TEST_PARMS_DR6;
        private System.Windows.Forms.Panel panel39;
        private System.Windows.Forms.Panel panel59;
        private System.Windows.Forms.Label LB_POW_PERF_TITLE;
        private System.Windows.Forms.Panel panel56;
        /// <summary>
        /// RichTextBox.AppendText adds text at the end, while Text += text rebuilds the whole
        /// content on every call. For long logs the second form gets steadily slower as the text
        /// grows.
        /// </summary>
        private System.Windows.Forms.RichTextBox RTB_MY;
        /// <summary>
        /// BT_xx_CERTI_CONFIG buttons exist for US, AS, SK, KR and IN, and for EU further down. The
        /// matching BT_SKIP_CUR_ITEM_ buttons cover KR, IN, SK, AS and US, with EU and ALL declared
        /// later.
        /// </summary>
        private System.Windows.Forms.Button BT_US_CERTI_CONFIG;
        private System.Windows.Forms.Button BT_AS_CERTI_CONFIG;
        private System.Windows.Forms.Button BT_SK_CERTI_CONFIG;
        private System.Windows.Forms.Button BT_KR_CERTI_CONFIG;
        private System.Windows.Forms.Button BT_IN_CERTI_CONFIG;
        private System.Windows.Forms.Button BT_SKIP_CUR_ITEM_KR;
        private System.Windows.Forms.Button BT_SKIP_CUR_ITEM_IN;
        private System.Windows.Forms.Button BT_SKIP_CUR_ITEM_SK;
        private System.Windows.Forms.Button BT_SKIP_CUR_ITEM_AS;
        private System.Windows.Forms.Button BT_SKIP_CUR_ITEM_US;
        private System.Windows.Forms.Panel PN_EU_CERTI_BUTTONS;
        private Label label47;
        private Label label49;
        /// <summary>
        /// Several CB_NEW_ combos have counterparts without the NEW_ part: CB_NEW_AS_CH_MODE and
        /// CB_AS_CH_MODE, CB_NEW_CN_CH_PLAN and CB_CN_CH_PLAN, CB_NEW_LORAWAN_VER and
        /// CB_LORAWAN_VER, and CB_NEW_OPERATOR and CB_OPERATOR. Each pair is two separate controls,
        /// so a selection in one does not reach the other on its own.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_NEW_DUT_TYPE;
        private System.Windows.Forms.ComboBox CB_NEW_DUT_REGION;
        private System.Windows.Forms.Panel PN_PERF_SCENARIO;
        private Label label249;
        private Label label248;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_11;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_12;
        /// <summary>
        /// NUM_PERF_POW_CRI_MIN_ and NUM_PERF_POW_CRI_MAX_ each run 00 to 15, sixteen of each, with
        /// 11 to 15 declared here and 00 to 10 later. Each NumericUpDown enforces only its own
        /// Minimum and Maximum; nothing in the control relates one control's value to another's.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MAX_13;
        private Label label247;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MIN_13;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MIN_12;
        private Label label223;
        private Label label129;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MAX_11;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MIN_11;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MAX_12;
        private Label label95;
        private Label label94;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MAX_15;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MIN_15;
        private Label label79;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_13;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_15;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_TARGET_14;
        private Label label53;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MAX_14;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MIN_14;
        private Label label50;
        private System.Windows.Forms.Panel PN_EDT_POWERS_1;
        private System.Windows.Forms.Panel PN_EDT_POWERS;
        private System.Windows.Forms.Panel PN_EDT_POWERS_11;
        private System.Windows.Forms.Panel PN_EDT_POWERS_8;
        private System.Windows.Forms.Panel PN_EDT_POWERS_6;
        private System.Windows.Forms.Panel PN_TX_POW_8;
        private System.Windows.Forms.Panel PN_TX_POW_11;
        /// <summary>
        /// Sixteen LB_PERF_TPOW_ labels and sixteen CK_PERF_TPOW_ check boxes share the suffixes 00
        /// to 15. Members 11 to 15 are declared here and 00 to 10 in a later block, in scrambled
        /// order within each block.
        /// </summary>
        private System.Windows.Forms.Label LB_PERF_TPOW_15;
        private System.Windows.Forms.Label LB_PERF_TPOW_13;
        private System.Windows.Forms.Label LB_PERF_TPOW_11;
        private System.Windows.Forms.CheckBox CK_PERF_TPOW_11;
        private System.Windows.Forms.Label LB_PERF_TPOW_14;
        private System.Windows.Forms.CheckBox CK_PERF_TPOW_15;
        private System.Windows.Forms.Label LB_PERF_TPOW_12;
        private System.Windows.Forms.CheckBox CK_PERF_TPOW_14;
        private System.Windows.Forms.CheckBox CK_PERF_TPOW_13;
        private System.Windows.Forms.CheckBox CK_PERF_TPOW_12;
        private System.Windows.Forms.VScrollBar VSCR_TXPOW_EXT;
        private System.Windows.Forms.CheckBox CK_CERT_OPT_DR;
        private System.Windows.Forms.CheckBox CK_CERT_ADR;
        /// <summary>
        /// Radio buttons with AutoCheck enabled are mutually exclusive only with siblings in the
        /// same parent container. Which of RB_MAC_CONF, RB_MAC_UNCONF, RB_CMD_FIEDL_FO and
        /// RB_CMD_FIEDL_PL exclude one another depends on where each is placed, not on their names.
        /// </summary>
        private System.Windows.Forms.RadioButton RB_MAC_CONF;
        private System.Windows.Forms.RadioButton RB_CMD_FIEDL_FO;
        private System.Windows.Forms.RadioButton RB_CMD_FIEDL_PL;
        private Label label251;
        private System.Windows.Forms.RadioButton RB_MAC_UNCONF;
        /// <summary>
        /// listBox1, button6, button12 to button15, numericUpDown2 to numericUpDown5, comboBox1,
        /// treeView1 and similar generically named fields carry no hint of purpose. Only their
        /// control types are fixed here.
        /// </summary>
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Panel panel60;
        private Label label222;
        private Label label252;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel64;
        private System.Windows.Forms.NumericUpDown numericUpDown2;
        private Label label253;
        private System.Windows.Forms.Button button13;
        private Label label254;
        private System.Windows.Forms.Panel panel68;
        private System.Windows.Forms.NumericUpDown numericUpDown3;
        private Label label256;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private Label label257;
        private Label label260;
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private System.Windows.Forms.Panel panel69;
        private System.Windows.Forms.Panel panel70;
        private System.Windows.Forms.Button button14;
        private System.Windows.Forms.ComboBox comboBox1;
        private Label label261;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button BT_CON_STATUS_TXT;
        private System.Windows.Forms.TextBox TB_WAIT_MSG;
        /// <summary>
        /// Like the other NumericUpDown fields, this one reads a decimal, so a length or count
        /// taken from it must be cast to an integer type before it can size an array.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_PERF_PL_LENGTH;
        private Label label302;
        private System.Windows.Forms.Panel panel72;
        private ToolStripMenuItem checkUpgradeToolStripMenuItem;
        private System.Windows.Forms.NumericUpDown NUM_PROT_BEACON_TOFFSET;
        private Label label303;
        private Label label304;
        private System.Windows.Forms.NumericUpDown NUM_CFG_PING_FREQ;
        private Label label305;
        private System.Windows.Forms.Button BT_DEFAULT_PARAMS;
        private System.Windows.Forms.Panel PN_SKT_CERTI_18_PARAM;
        private Label label22;
        private Label label170;
        private Label label171;
        private Label label306;
        private Label label308;
        private Label label333;
        private Label label477;
        private System.Windows.Forms.NumericUpDown NUM_SKT_18_PARAM_PER_DR0;
        private System.Windows.Forms.Button BT_LBT_INDI;
        private System.Windows.Forms.Button BT_PERF_LBT_TAB;
        private Label LB_LBT_CH00;
        private Label label491;
        private System.Windows.Forms.CheckBox CK_LBT_TEST_1;
        private System.Windows.Forms.NumericUpDown NUM_LBT_TEST_1_DUR;
        private Label label499;
        private Label label501;
        private System.Windows.Forms.ComboBox CB_LBT_TEST_1_CH03;
        private System.Windows.Forms.ComboBox CB_LBT_TEST_1_CH02;
        private System.Windows.Forms.ComboBox CB_LBT_TEST_1_CH01;
        private System.Windows.Forms.ComboBox CB_LBT_TEST_1_CH00;
        private System.Windows.Forms.ComboBox CB_LBT_TEST_1_CH07;
        private System.Windows.Forms.ComboBox CB_LBT_TEST_1_CH06;
        private System.Windows.Forms.ComboBox CB_LBT_TEST_1_CH05;
        private System.Windows.Forms.ComboBox CB_LBT_TEST_1_CH04;
        private System.Windows.Forms.NumericUpDown NUM_LBT_TEST_1_POW;
        private System.Windows.Forms.Panel PN_UTIL_LBT_TITLE;
        private System.Windows.Forms.Button BT_UTIL_LBT_CFG;
        private System.Windows.Forms.Button BT_RUN_LBT;
        private System.Windows.Forms.CheckBox CK_LBT_TEST_2;
        private System.Windows.Forms.NumericUpDown NUM_LBT_NORMAL_POW;
        private System.Windows.Forms.NumericUpDown NUM_LBT_TEST_2_DUR;
        private System.Windows.Forms.Panel PN_LBT;
        private Label LB_LBT_TEST_TIME_2;
        private Label LB_LBT_TEST_TIME_1;
        /// <summary>
        /// A Windows Forms Timer raises Tick on the UI thread, so its handler may touch controls
        /// directly but blocks the window while it runs. Interval is in milliseconds and defaults
        /// to 100. Tick begins only after Enabled is set to true or Start is called.
        /// </summary>
        private System.Windows.Forms.Timer TMR_LBT_TIME_ELAPSE;
        private Label label515;
        private Label label512;
        private Label label511;
        private System.Windows.Forms.NumericUpDown NUM_LBT_UNWANTED_SIG_PATHLOSS;
        private System.Windows.Forms.CheckBox CK_LBT_GET_LINK_MSG;
        private System.Windows.Forms.Panel PN_CLB_RF_PARAM;
        private System.Windows.Forms.NumericUpDown NUM_PROT_PING_TOFFSET;
        private Label label481;
        private Label label479;
        private System.Windows.Forms.Panel PN_PROT_BEACON_INFO;
        private ToolStripMenuItem controlDUTGWToolStripMenuItem;
        private ToolStripMenuItem configIPToolStripMenuItem;
        private ToolStripMenuItem popDUTMonitorToolStripMenuItem;
        private System.Windows.Forms.CheckBox CK_STOP_LINK_AFTER_CERT_TEST;
        private System.Windows.Forms.Panel PN_MAC_SCRIPT;
        private System.Windows.Forms.Button BT_ADD_MAC_CMD;
        /// <summary>
        /// A TreeNode can belong to only one collection, and adding a node that is already in a
        /// tree throws ArgumentException. Moving a node up or down therefore means removing it and
        /// inserting it again at the new index.
        /// </summary>
        private System.Windows.Forms.TreeView TREE_MAC_CMD_SCRIPT;
        private System.Windows.Forms.Button BT_EXT_COL_MAC_SCRIPT;
        private System.Windows.Forms.Button BT_TREE_MAC_ITEM_DN;
        private System.Windows.Forms.Button BT_TREE_MAC_ITEM_UP;
        private System.Windows.Forms.Button BT_OPEN_MAC_SCRIPT;
        private System.Windows.Forms.Button BT_SAV_MAC_SCRIPT;
        private System.Windows.Forms.Panel PN_SCRIPT_EDITOR_HEADER;
        private System.Windows.Forms.Button BT_RUN_MAC_SCRIPT;
        private System.Windows.Forms.CheckBox CK_US_CH_MASK;
        private System.Windows.Forms.ComboBox CB_CLB_PERIOD_DOWN;
        private Label label154;
        private Label label163;
        private System.Windows.Forms.Panel PN_MAC_SCRIPT_EDIT;
        /// <summary>
        /// If this text is parsed with IPAddress.TryParse, forms such as "10" succeed and become
        /// 0.0.0.10. A successful parse therefore does not guarantee four dotted octets were typed.
        /// </summary>
        private System.Windows.Forms.TextBox TB_DUT_GW_IP;
        private System.Windows.Forms.Panel PN_GW_IP_CFG;
        private System.Windows.Forms.Button BT_BIND_GW_IP;
        private System.Windows.Forms.Button BT_DEL_MAC_CMD;
        private System.Windows.Forms.Button BT_CLR_MAC_CMD;
        private System.Windows.Forms.ComboBox CB_GWT_UL_PERIODIC;
        private Label label484;
        private Label label483;
        private Label label487;
        private System.Windows.Forms.NumericUpDown NUM_GWT_UL_PL_SIZE;
        private System.Windows.Forms.NumericUpDown NUM_GWT_UL_FPORT;
        private System.Windows.Forms.NumericUpDown NUM_GWT_UL_INTEVAL;
        private Label label486;
        /// <summary>
        /// TB_GW_PERIODIC_UL_PAYLOAD, TB_USER_PAYLOAD, TB_MFG_PAYLOAD, MAC_1_USER_TB_PAYLOAD and
        /// the MAC_n_ECHO_REQ_TB_PAYLOAD boxes are each declared next to a label whose name ends in
        /// POS. TextBox.SelectionStart gives a zero-based caret index in characters, not bytes.
        /// </summary>
        private System.Windows.Forms.TextBox TB_GW_PERIODIC_UL_PAYLOAD;
        private Label LB_GW_UL_PL_POS;
        private Label label488;
        private System.Windows.Forms.NumericUpDown NUM_MFG_TIME_OUT;
        private Label label489;
        private System.Windows.Forms.Panel PN_GW_IP_CFG_TITLE;
        private Label label490;
        private Label LB_GW_CFG_TITLE;
        private System.Windows.Forms.Panel PN_CLOSEBOX_GW_IP;
        private System.Windows.Forms.TabPage TAB_PERF_GW_AUTO_TEST;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_PL_SIZE;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_NUM_PKT;
        private System.Windows.Forms.NumericUpDown NUM_GW_WANT_PLOSS;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_TARGET_PER;
        private Label label562;
        private System.Windows.Forms.GroupBox groupBox7;
        /// <summary>
        /// Seven NUM_CW_INF_POWER_ fields cover SF7 to SF12 plus SF8_500. Only SF7 is declared here
        /// and the rest later, so a loop over SF numbers 7 to 12 alone misses SF8_500.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_POWER_SF7;
        private Label label590;
        private Label label588;
        private Label label596;
        private System.Windows.Forms.Button BT_PERF_GW_AUTO_TEST;
        private System.Windows.Forms.Panel PN_UTIL_GW_NST_TITLE;
        private System.Windows.Forms.Button BT_GW_IP_CONFIG;
        private System.Windows.Forms.Button BT_NST_GW_TEST_CFG;
        private System.Windows.Forms.Button BT_RUN_GW_AUTO_TEST;
        private System.Windows.Forms.Panel PN_CW_INF_RESULT;
        private System.Windows.Forms.Panel panel79;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_UNWANT_PLOSS;
        /// <summary>
        /// CK_UTIL_GW_ test check boxes exist for FREQ_TOL, SENS, TX_OUT, CW_INF and, further down,
        /// RSSI, five in all. Each is independent, so any combination of them can be checked at
        /// once.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_GW_CTRL;
        private System.Windows.Forms.CheckBox CK_SHOW_CW_INF_SPEC;
        private System.Windows.Forms.Button BT_RESET_RXPK_CNT;
        private System.Windows.Forms.CheckBox CK_UTIL_GW_FREQ_TOL_TEST;
        private System.Windows.Forms.CheckBox CK_UTIL_GW_SENS_TEST;
        private System.Windows.Forms.CheckBox CK_UTIL_GW_TX_OUT_TEST;
        private System.Windows.Forms.CheckBox CK_UTIL_GW_CW_INF_TEST;
        private System.Windows.Forms.Panel PN_GW_CW_INF_TEST;
        private System.Windows.Forms.Panel PN_PER_VS_FOFFSET;
        private System.Windows.Forms.Panel PN_SNR_VS_POW;
        private System.Windows.Forms.Panel PN_RSSI_CH_ERR_VS_POW;
        private System.Windows.Forms.Panel PN_PER_VS_POW;
        private System.Windows.Forms.Panel PN_RSSI_CH_MEAN_VS_POW;
        private System.Windows.Forms.Panel PN_SENS_VS_POW;
        private System.Windows.Forms.Panel PN_GW_NORM_TEST;
        private System.Windows.Forms.GroupBox GR_GW_RSSI_TEST;
        private System.Windows.Forms.NumericUpDown NUM_GW_RSSI_NUM_PKT;
        private Label label530;
        private Label LB_GW_AUTO_STAT;
        private System.Windows.Forms.GroupBox GR_GW_SENS_TEST;
        private System.Windows.Forms.NumericUpDown NUM_GW_SENS_NUM_PKT;
        /// <summary>
        /// Four NUM_GWT_NRT_FREQ_ fields are suffixed 0 to 3, with 2, 1 and 0 declared here and 3
        /// much later.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_GWT_NRT_FREQ_2;
        private System.Windows.Forms.NumericUpDown NUM_GWT_NRT_FREQ_1;
        private System.Windows.Forms.NumericUpDown NUM_GWT_NRT_FREQ_0;
        private Label label534;
        private Label LB_SENS_POW_STEP;
        private Label label520;
        private Label label529;
        private Label label538;
        private Label label537;
        private Label label542;
        private Label label541;
        private Label label540;
        private Label label544;
        private System.Windows.Forms.Panel PN_GW_AUTO_RESULT;
        private System.Windows.Forms.GroupBox GR_GW_FREQ_TOL_TEST;
        private Label label526;
        private System.Windows.Forms.NumericUpDown NUM_GW_FOFS_NUM_PKT;
        private Label label546;
        private Label label548;
        private Label LB_GW_AUTO_CW_INF;
        private Label LB_GW_AUTO_SENS;
        private Label LB_GW_AUTO_FOFS;
        private System.Windows.Forms.GroupBox GR_GW_TX_POW_TEST;
        private Label label518;
        private System.Windows.Forms.NumericUpDown NUM_GW_AUTO_TX_POW_STEP;
        private System.Windows.Forms.NumericUpDown NUM_GW_AUTO_TX_POW_START;
        private Label label552;
        private System.Windows.Forms.NumericUpDown NUM_GW_AUTO_TX_POW_NUMS;
        private Label label560;
        private Label label556;
        private Label label554;
        /// <summary>
        /// Unlike NUM_GW_AUTO_TX_POW_START, STEP and NUMS, this field is a TextBox, so its content
        /// is text with no range enforcement of its own.
        /// </summary>
        private System.Windows.Forms.TextBox TB_GW_AUTO_TX_POW_STOP;
        private System.Windows.Forms.NumericUpDown NUM_GW_TX_POW_TABLE_PKT;
        private Label label558;
        private System.Windows.Forms.RichTextBox RTB_TX_POW_TBL;
        private System.Windows.Forms.Panel PN_GW_AUTO_SF_SEL;
        private Label label565;
        private Label label561;
        private System.Windows.Forms.NumericUpDown NUM_GW_TX_INTV;
        private Label label569;
        private System.Windows.Forms.CheckBox CK_SHOW_GW_LEGEND;
        /// <summary>
        /// A RichTextBox holds its whole content in memory. Text appended repeatedly without
        /// trimming keeps growing, and the control gets slower as the line count rises.
        /// </summary>
        private System.Windows.Forms.RichTextBox RTB_GW_JSON_LOG;
        private System.Windows.Forms.Button BT_SKIP_GW_AUTO_SENS;
        private System.Windows.Forms.Panel PN_PACKET_DATA_LOG_TITLE;
        private System.Windows.Forms.Button BT_SHOW_GW_TEST_SENS_LOG;
        private System.Windows.Forms.GroupBox GRB_GWT_NRT_SF_BOX;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.GroupBox PN_LBT_TEST_1;
        private System.Windows.Forms.GroupBox PN_LBT_TEST_2;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button BT_CLEAR_GW_PACKET_LOG;
        private System.Windows.Forms.Button BT_RESET_FORM_SIZE;
        private Label LB_GW_TEST_TIME;
        private System.Windows.Forms.TextBox TB_GW_HOST_PORT;
        private Label LB_CLASSB_TIME_TITLE;
        private Label LB_RWC2010A_STAT;
        private System.Windows.Forms.Panel panel5;
        private Label label59;
        private Label label2;
        private Label LB_GW_AUTO_RSSI;
        private System.Windows.Forms.CheckBox CK_UTIL_GW_RSSI_TEST;
        private System.Windows.Forms.Button BT_GW_SNR_PN_ENLARGE;
        private System.Windows.Forms.Button BT_GW_PER_PN_ENLARGE;
        private System.Windows.Forms.Button BT_GW_RSSICH_MEAN_PN_ENLARGE;
        private System.Windows.Forms.Button BT_GW_RSSICH_ERR_PN_ENLARGE;
        private System.Windows.Forms.Panel PN_GW_AUTO_GRAPH_AREA;
        /// <summary>
        /// Eleven CK_GW_AUTO_SHOW_RESULT_ check boxes cover SF7 to SF12, SF8_500 and F1 to F4. F4
        /// and SF8_500 are declared far from the rest.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_SF12;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_SF9;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_F3;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_SF11;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_SF8;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_F2;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_SF10;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_SF7;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_F1;
        private System.Windows.Forms.GroupBox GR_GW_AUTO_INFO;
        private System.Windows.Forms.RichTextBox RTB_GW_AUTO_INFO;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private ToolStripMenuItem configRemotePortToolStripMenuItem;
        private ToolStripMenuItem showCmdListToolStripMenuItem;
        private System.Windows.Forms.Panel PN_PC_REMOTE_CMD_LIST;
        private System.Windows.Forms.RichTextBox RTB_RMT_CMD_LIST;
        private System.Windows.Forms.Panel panel71;
        private System.Windows.Forms.Panel PN_CLOSE_RMT_CMD_LIST;
        private Label label96;
        private System.Windows.Forms.Panel PN_PERF_TAB;
        private System.Windows.Forms.Button BT_PERF_PER_TAB;
        private System.Windows.Forms.Panel PN_PERF_SIDE_TITLE;
        private Label label100;
        private System.Windows.Forms.Panel PN_PERF_TAB_SHADOW;
        private System.Windows.Forms.TabControl TAB_PERF_SUB;
        private System.Windows.Forms.TabPage TAB_PERF_PER;
        private Label LB_PERF_PER_RX1_TITLE;
        private Label LB_PERF_TXPOW_TITLE;
        private Label LB_PERF_PER_RX2_TITLE;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button BT_SET_FRERQ_CW_INF;
        private System.Windows.Forms.Panel PN_PERF_CW_INF_FREQ_SET;
        private System.Windows.Forms.Panel panel31;
        private System.Windows.Forms.Panel PN_CLOSE_INF_FRQ_SET;
        private Label label532;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_FREQ_NUMBER;
        private System.Windows.Forms.Button BT_RESET_CW_FREQ_SPEC;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_POWER_SF8;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_POWER_SF12;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_POWER_SF10;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_POWER_SF11;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_POWER_SF9;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button BT_SHOW_RWC_RMT_TEMPLATE;
        private Label label598;
        private Label label600;
        /// <summary>
        /// Despite the TB_ prefix this is a Label, so the user cannot edit it, and any text it
        /// shows is set only by code.
        /// </summary>
        private Label TB_CAPTURED_FNAME;
        /// <summary>
        /// While AllowUserToAddRows is true, a DataGridView keeps an empty placeholder row at the
        /// end. Rows.Count is then one more than the rows holding data, and that last row's cell
        /// values are null. Numbers stored as strings sort as text, so "100" comes before "9".
        /// </summary>
        private System.Windows.Forms.DataGridView DGRID_CW_FREQ;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.Button BT_SORT_CW_FREQ;
        private System.Windows.Forms.Panel PN_GW_AUTO_REPORT_OPT;
        private System.Windows.Forms.RadioButton RB_GW_AUTO_WRT_FSF;
        private System.Windows.Forms.RadioButton RB_GW_AUTO_WRT_SF;
        private System.Windows.Forms.RadioButton RB_GW_AUTO_WRT_FREQ;
        private System.Windows.Forms.CheckBox CK_SKIP_GW_AUTO_CW_ITEM;
        private Label LB_PERF_TESTING_PROC;
        private System.Windows.Forms.GroupBox GRB_CERT_OPT_TEST_CK;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox GRB_CMD_FIELD_OPT;
        private System.Windows.Forms.Panel PN_PERF_PER_RX2_SEL;
        private System.Windows.Forms.Panel PN_PERF_TX_POW_SEL;
        private Label label18;
        private System.Windows.Forms.NumericUpDown NUM_MAC_AND_TO;
        private System.Windows.Forms.GroupBox groupBox15;
        private Label label9;
        private System.Windows.Forms.GroupBox GR_GW_AUTO_REPORT_OPT;
        private Label label172;
        private Label label188;
        private Label label187;
        private ToolStripMenuItem openDemoProjectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.Panel panel27;
        private System.Windows.Forms.NumericUpDown NUM_PERF_TXPOW_PKT;
        private Label label198;
        private System.Windows.Forms.GroupBox GR_MAC_CMD_EDIT;
        private System.Windows.Forms.GroupBox GR_USER_PAYLOAD;
        private System.Windows.Forms.CheckBox CK_USER_DEFINED_MAC;
        private System.Windows.Forms.Button BT_SCRIPT_EDIT_ENLARGE;
        private System.Windows.Forms.Panel PN_GW_ATUO_TX_INTV;
        private System.Windows.Forms.Panel PN_GW_TEST_COND_PIC;
        private System.Windows.Forms.Panel panel58;
        private System.Windows.Forms.Panel panel21;
        private Label label492;
        private System.Windows.Forms.NumericUpDown NUM_LBT_NORMAL_TIME;
        private Label label497;
        private System.Windows.Forms.Panel panel80;
        private System.Windows.Forms.NumericUpDown NUM_LBT_BURST_TIME;
        private System.Windows.Forms.NumericUpDown NUM_LBT_BURST_POW;
        private Label label493;
        private Label label498;
        private System.Windows.Forms.Panel panel77;
        private System.Windows.Forms.Panel PN_LBT_BURST_PIC;
        private System.Windows.Forms.GroupBox groupBox9;
        private Label label503;
        private Label label496;
        private System.Windows.Forms.NumericUpDown NUM_LBT_WANTED_SIG_PATHLOSS;
        private System.Windows.Forms.GroupBox GR_LBT_COMMON_PARMS;
        private System.Windows.Forms.CheckBox CK_CAPT_RWC2020;
        private System.Windows.Forms.Label LB_LBT_BURST_MODE_TITLE;
        private System.Windows.Forms.Label LB_LBT_CH_MODE_TITLE;
        private System.Windows.Forms.Button BT_SKIP_SCRIPT_RUN;
        private Label LB_MAC_1_NEW_CH_FREQ;
        private Label LB_MAC_2_NEW_CH_FREQ;
        private Label LB_MAC_3_NEW_CH_FREQ;
        private System.Windows.Forms.Panel PN_PROT_COM_UPLNK_PAYLOARD;
        private System.Windows.Forms.Panel PN_CHMASK_3;
        private System.Windows.Forms.Panel PN_PARAM_CH_SUB_INFO;
        private System.Windows.Forms.Panel PN_PERF_PER_RX1_CK_TOP;
        private System.Windows.Forms.Panel PN_PERF_TX_POW_CK_TOP;
        private System.Windows.Forms.Panel PN_PERF_PER_RX2_CK_TOP;
        private System.Windows.Forms.Button BT_TARGET_CH_MASK_FREQ;
        private System.Windows.Forms.Panel PN_PERF_PER_TARGET_CH_INFO;
        private Label label162;
        private System.Windows.Forms.Panel PN_CLOSE_PERF_PER_TARGET_MASK_CH_INFO;
        /// <summary>
        /// This grid follows the same placeholder-row rule as DGRID_CW_FREQ: iterate Rows.Count - 1
        /// rows, or skip rows whose IsNewRow is true.
        /// </summary>
        private System.Windows.Forms.DataGridView DGRID_PERF_ED_PER_TARGET_CH_FREQ;
        private System.Windows.Forms.Panel PN_CHANGE_UL_CH_FREQ;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.ComboBox MAC_1_LINKADR_CB_DR;
        private System.Windows.Forms.ComboBox MAC_3_LINKADR_CB_DR;
        private System.Windows.Forms.ComboBox MAC_2_LINKADR_CB_DR;
        /// <summary>
        /// This combo's counterpart CB_NEW_AS_CH_MODE is declared further down. The two hold their
        /// own Items and SelectedIndex independently.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_AS_CH_MODE;
        private Label LB_RWC5020x;
        private System.Windows.Forms.Panel PN_SYSCLK_OFS;
        private Label label514;
        private Label label513;
        private System.Windows.Forms.NumericUpDown NUM_RF_SYSCLK_OFFSET;
        private System.Windows.Forms.Panel PN_FREQ_OFS;
        private Label LB_DUTY_CYCLE;
        private System.Windows.Forms.CheckBox CK_SHOW_GW_PKTS;
        /// <summary>
        /// The name begins with g like the other g-prefixed fields, but this is a Label control,
        /// not a plain value, and it is null until assigned.
        /// </summary>
        private Label gLB_CLICKED_DR;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_FRAG_SIZE;
        private Label label592;
        private Label label576;
        private System.Windows.Forms.ComboBox CB_UTIL_FUOTA_FRAG_SESSION;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_DESC;
        private Label label602;
        private System.Windows.Forms.ComboBox CB_UTIL_FUOTA_FRAG_ALGO;
        private System.Windows.Forms.Button BT_FUOTA_FILE_OPEN;
        private System.Windows.Forms.GroupBox GRB_FUOTA_CONFIG;
        private System.Windows.Forms.Panel panel83;
        private Label LB_FRAG_NB_FRAG_NUMS;
        private Label LB_FUOTA_FSIZE;
        private System.Windows.Forms.Panel PN_GW_CH_LIST_ITEMS;
        /// <summary>
        /// Two DGRID_GW_ grids, UL and DL, each have two DataGridViewTextBoxColumn fields. Columns
        /// 7 and 8 are declared first, then 5 and 6.
        /// </summary>
        private System.Windows.Forms.DataGridView DGRID_GW_UL_CH_LIST;
        private System.Windows.Forms.DataGridView DGRID_GW_DL_CH_LIST;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.CheckBox CK_SYNC_PCTIME_AUTO;
        private System.Windows.Forms.TextBox TB_GEN_APP_KEY;
        private Label label517;
        private Label label525;
        private Label label523;
        private Label label521;
        private System.Windows.Forms.ComboBox CB_FUOTA_MULT;
        private System.Windows.Forms.ComboBox CB_FUOTA_MC_GRP;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_MC_ADDR;
        private System.Windows.Forms.ComboBox CB_FUOTA_DL_DR;
        private System.Windows.Forms.Panel PN_FUOTA_MC_OPT;
        private Label LB_KEY_SIZE_FT_AKEY;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_MC_FREQ;
        private Label label531;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_MC_INTV;
        private Label label533;
        private System.Windows.Forms.Panel PN_VERSION_INFO;
        private System.Windows.Forms.Panel panel84;
        private Label label549;
        private System.Windows.Forms.RichTextBox RTB_VERSION_INFO;
        private System.Windows.Forms.Button BT_OPEN_UPGRADE_SITE;
        private System.Windows.Forms.Panel PN_CLOSE_VERSION_INFO;
        private System.Windows.Forms.Panel PN_2020_IMG;
        /// <summary>
        /// Same Forms Timer rules as TMR_LBT_TIME_ELAPSE: Tick runs on the UI thread and does not
        /// start until Enabled is true.
        /// </summary>
        private System.Windows.Forms.Timer timer_rmon;
        private System.Windows.Forms.Panel PN_MAC_RSP_OPT;
        private System.Windows.Forms.Panel PN_EDT_DL_SLOT;
        private System.Windows.Forms.Panel PN_DUT_PORT_CTRL;
        private Label label504;
        private System.Windows.Forms.Panel PN_PROT_COM_ADR_ONOFF;
        private System.Windows.Forms.Panel PN_UPDATE_FCNT;
        private System.Windows.Forms.Button BT_SEND_UPDATE_CNT;
        private Label label500;
        private System.Windows.Forms.Panel PN_AFCNT;
        private System.Windows.Forms.Button BT_SEND_UPDATE_AFCNT;
        private Label label424;
        private Label LB_FCNT_TITLE;
        private System.Windows.Forms.Panel PN_FCNT_TITLE;
        private System.Windows.Forms.Panel panel86;
        private Label label309;
        private Label label331;
        private System.Windows.Forms.NumericUpDown NUM_SKT_18_PARAM_POW_DR5;
        private System.Windows.Forms.NumericUpDown NUM_SKT_18_PARAM_POW_DR2;
        private System.Windows.Forms.NumericUpDown NUM_SKT_18_PARAM_POW_DR4;
        private System.Windows.Forms.NumericUpDown NUM_SKT_18_PARAM_POW_DR1;
        private System.Windows.Forms.NumericUpDown NUM_SKT_18_PARAM_POW_DR3;
        private System.Windows.Forms.NumericUpDown NUM_SKT_18_PARAM_PACKETS_DR0;
        private System.Windows.Forms.NumericUpDown NUM_SKT_18_PARAM_POW_DR0;
        /// <summary>
        /// CheckBox.Checked defaults to false, so a setting read from this box before anything sets
        /// it reports off.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_LBT_ON_WHILE_ACT;
        private System.Windows.Forms.Label LB_BCON_INFO;
        private System.Windows.Forms.ComboBox CB_RX_INIT_GAIN;
        private System.Windows.Forms.TextBox TB_AFCNT_VAL;
        private System.Windows.Forms.TextBox TB_FCNT_VAL;
        private System.Windows.Forms.RadioButton RBT_NFCNT_EN;
        private Label LB_AFCNT_TITLE;
        private System.Windows.Forms.RadioButton RBT_AFCNT_EN;
        private ToolStripMenuItem utilityToolStripMenuItem;
        private ToolStripMenuItem dUTControlToolStripMenuItem1;
        private ToolStripMenuItem rWC5020xControlToolStripMenuItem;
        private ToolStripMenuItem screenCaptureToolStripMenuItem;
        private System.Windows.Forms.Button BT_UTIL_NST_SG;
        private System.Windows.Forms.Button BT_UTIL_NST_SA;
        private System.Windows.Forms.Panel PN_UTIL_DUT_CTRL;
        private System.Windows.Forms.Panel PN_UTIL_RWC_CTRL;
        private System.Windows.Forms.Panel panel87;
        private Label label505;
        private System.Windows.Forms.Panel PN_UTIL_RWC_CTRL_TITLE;
        private Label label427;
        private System.Windows.Forms.Panel PN_UTIL_SCR_CAPT;
        private System.Windows.Forms.Panel panel89;
        private Label label545;
        private System.Windows.Forms.TabPage TAB_UTIL_NST;
        private System.Windows.Forms.Panel PN_CLOSE_SCR_CAPT;
        private System.Windows.Forms.Panel PN_CLOSE_DUT_CTRL;
        private System.Windows.Forms.Panel PN_CLOSE_RWC_CTRL;
        private System.Windows.Forms.Panel PN_NST_TEST_TITLE;
        private System.Windows.Forms.Button BT_RUN_UTIL_NST;
        private System.Windows.Forms.Panel PN_NST_PROT_PARM_LORA_2;
        private System.Windows.Forms.Panel PN_NST_MSG_BOX_TITLE;
        private Label label547;
        private System.Windows.Forms.GroupBox GRB_USER_DEFINED_MAC_PARAM_1;
        private System.Windows.Forms.Panel PN_FPORT_SHOW;
        private System.Windows.Forms.NumericUpDown MAC_1_USER_NUM_FPORT;
        private Label label104;
        private System.Windows.Forms.NumericUpDown MAC_1_USER_NUM_PL_SIZE;
        private Label LB_MAC_1_USER_PL_TYPE_NAME;
        private System.Windows.Forms.ComboBox MAC_1_USER_CB_PL_TYPE;
        private Label LB_MAC_1_USER_PL_SIZE_NAME;
        private System.Windows.Forms.Panel PN_USER_PAYLOAD_1;
        private Label label107;
        private System.Windows.Forms.TextBox MAC_1_USER_TB_PAYLOAD;
        private Label MAC_1_LB_PL_POS;
        private System.Windows.Forms.TabPage TAB_UTIL_FUOTA_CERT;
        private System.Windows.Forms.Button BT_CERTI_FUOTA_ALL_EXT;
        private System.Windows.Forms.Panel panel14;
        private Label LB_FUOTA_CERTI_SEL_NUM;
        private Label label555;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Panel panel82;
        private System.Windows.Forms.Panel PN_FUOTA_CERT_TITLE;
        private System.Windows.Forms.Button BT_UTIL_FUOTA_CFG;
        private Label label559;
        private System.Windows.Forms.Button BT_RUN_FUOTA_CERTI_TEST;
        /// <summary>
        /// TREE_CERTI_ trees exist for FT, EU, US, SK, AS, KR, IN and ALL, eight in all. Each has a
        /// matching LB_..._CERTI_SEL_NUM label for FUOTA, EU, US, SK, AS, KR, IN and ALL.
        /// </summary>
        private System.Windows.Forms.TreeView TREE_CERTI_FT_TC;
        private System.Windows.Forms.Button BT_UTIL_FUOTA_CERT;
        private Label LB_GW_AUTO_TX_TABLE;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_REBOOT_CD_VALUE;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_APP_PERIOD;
        private Label label494;
        private Label label97;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_DEL_FW_VER;
        private Label label516;
        private Label label495;
        private System.Windows.Forms.Panel PN_FUOTA_1_2_APP_PARAMS;
        private System.Windows.Forms.Panel PN_FUOTA_3_1_FRAG_PARAMS;
        private System.Windows.Forms.Panel PN_FUOTA_5_1_MULTC_PARAMS;
        private System.Windows.Forms.Panel PN_FUOTA_2_2_RST_TIME_PARAM;
        private Label LB_FUOTA_APP_PERIOD;
        /// <summary>
        /// Six NUM_FUOTA_RBTIME_ fields cover day, hour, second, minute, month and year. Like the
        /// NUM_GW_ date fields, each must be cast to int, and the set must form a real calendar
        /// date before a DateTime can be built.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_RBTIME_DAY;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_RBTIME_HOUR;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_RBTIME_SEC;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_RBTIME_MIN;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_RBTIME_MONTH;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_RBTIME_YEAR;
        private System.Windows.Forms.Panel PN_FUOTA_2_3_FW_VER_PARAM;
        /// <summary>
        /// Six RB_FUOTA_RBT_ radio buttons are declared together. Which of them exclude one another
        /// depends on the containers they sit in, since AutoCheck exclusion works only among
        /// siblings.
        /// </summary>
        private System.Windows.Forms.RadioButton RB_FUOTA_RBT_TIME;
        private System.Windows.Forms.RadioButton RB_FUOTA_RBT_CD_CANCEL;
        private System.Windows.Forms.RadioButton RB_FUOTA_RBT_CD_ASAP;
        private System.Windows.Forms.RadioButton RB_FUOTA_RBT_CD_VAL;
        private System.Windows.Forms.RadioButton RB_FUOTA_RBT_CANCEL;
        private System.Windows.Forms.RadioButton RB_FUOTA_RBT_ASAP;
        private Label label567;
        private System.Windows.Forms.NumericUpDown NUM_FUOTA_NB_FRAG;
        private System.Windows.Forms.Panel PN_FUOTA_BIN_OPEN;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.Panel PN_NST_TX_POW;
        private System.Windows.Forms.Button BT_EU_CERTI_CONFIG;
        private System.Windows.Forms.Panel PN_MSG_FLOW_CHART;
        /// <summary>
        /// SplitterDistance is measured in pixels from the left or top edge. It is limited by
        /// Panel1MinSize and Panel2MinSize, so resizing the container can change what distance is
        /// allowed.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel PN_NST_TX_FREQ;
        private System.Windows.Forms.Panel PN_NST_FSK_1;
        private System.Windows.Forms.Panel PN_NST_FSK_2;
        private System.Windows.Forms.Panel PN_NST_CR_POL;
        private System.Windows.Forms.Panel PN_NST_SA_TINTV;
        private System.Windows.Forms.Button BT_SYNC_NST;
        private System.Windows.Forms.Panel panel62;
        private System.Windows.Forms.Panel panel61;
        private System.Windows.Forms.ComboBox CB_NST_INIT_RX_G;
        private Label label376;
        private System.Windows.Forms.Panel PN_NST_RX_INIT_GAIN;
        private System.Windows.Forms.TabPage TAB_UTIL_FUOTA_RWC;
        private System.Windows.Forms.Button BT_UTIL_FUOTA_RWC;
        private System.Windows.Forms.Panel PN_FUOTA_RWC_TITLE;
        private System.Windows.Forms.Button BT_UTIL_FUOTA_RWC_CFG;
        private Label label128;
        private System.Windows.Forms.Button BT_RUN_FUOTA_RWC_TEST;
        private System.Windows.Forms.Panel PN_NST_RX_POW_FREQ;
        private Label LB_NST_RX_P_MAX;
        private Label LB_NST_RX_F_MAX;
        private Label LB_NST_RX_P_AVG;
        private Label LB_NST_RX_F_AVG;
        private Label LB_NST_RX_P_MIN;
        private Label LB_NST_RX_F_MIN;
        private Label label379;
        private Label label392;
        private Label label391;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox CK_SHOW_LOCAL_IP_ON_APP;
        private System.Windows.Forms.Panel panel53;
        /// <summary>
        /// ProgressBar.Value must lie within Minimum..Maximum, which defaults to 0..100, or the
        /// setter throws ArgumentOutOfRangeException. For example, 37 done out of 120 gives 37 *
        /// 100 / 120 = 30 with integer division, which is in range.
        /// </summary>
        private System.Windows.Forms.ProgressBar PROG_FUOTA;
        private System.Windows.Forms.NumericUpDown NUM_GRH_XLEFT;
        private System.Windows.Forms.NumericUpDown NUM_GRH_XRIGHT;
        private System.Windows.Forms.Panel panel90;
        private System.Windows.Forms.Panel panel88;
        private System.Windows.Forms.Panel panel67;
        private System.Windows.Forms.Panel panel91;
        /// <summary>
        /// Eight CK_GRH_ check boxes are suffixed DR0 to DR7, declared as 7, 3, 5, 1, 6, 2, 4, 0.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_GRH_DR7;
        private System.Windows.Forms.CheckBox CK_GRH_DR3;
        private System.Windows.Forms.CheckBox CK_GRH_DR5;
        private System.Windows.Forms.CheckBox CK_GRH_DR1;
        private System.Windows.Forms.CheckBox CK_GRH_DR6;
        private System.Windows.Forms.CheckBox CK_GRH_DR2;
        private System.Windows.Forms.CheckBox CK_GRH_DR4;
        private System.Windows.Forms.CheckBox CK_GRH_DR0;
        private System.Windows.Forms.Panel PN_NST_CRI_PARAMS;
        private System.Windows.Forms.Panel panel95;
        private Label label199;
        private System.Windows.Forms.Panel PN_NST_PACKET_PARAMS;
        private System.Windows.Forms.Panel panel93;
        private Label label167;
        private Label label10;
        private System.Windows.Forms.Panel panel92;
        private System.Windows.Forms.GroupBox GR_LINK_DL_SLOT;
        private System.Windows.Forms.RadioButton RB_LA_DL_SLOT_RX1;
        private System.Windows.Forms.RadioButton RB_LA_DL_SLOT_RX2;
        private Label label40;
        private System.Windows.Forms.CheckBox CK_CLEAR_LOG_BEFORE_DUMP;
        private ToolStripMenuItem readRemoteCmdToolStripMenuItem;
        private ToolStripMenuItem readCmdsToolStripMenuItem;
        private ToolStripMenuItem clearCmdsToolStripMenuItem;
        private System.Windows.Forms.RichTextBox RTB_RMT_CMD_BUF;
        private System.Windows.Forms.Panel PN_DEBUG_WIN;
        private System.Windows.Forms.Panel PN_DEBUG_WIN_TITLE;
        private Label label189;
        private System.Windows.Forms.CheckBox CK_SHOW_DEBUG_WIN;
        private System.Windows.Forms.CheckBox CK_SHOW_DR_STR;
        private System.Windows.Forms.Button BT_FIT_PER_GRAPH;
        private System.Windows.Forms.Panel panel94;
        private System.Windows.Forms.Panel PN_NST_SA_FREQ;
        private System.Windows.Forms.Panel PN_PERF_TXPOW_DR;
        private Label label243;
        private Label gLB_CLICKED_TARGET_MASK;
        private System.Windows.Forms.Button BT_PERF_SUM_CHECK;
        private System.Windows.Forms.NumericUpDown NUM_PERF_TEST_IDX;
        private Label LB_MAC_CMD_DL_SLOT;
        private System.Windows.Forms.ComboBox CB_PROT_MAC_RSP_FLD;
        private Label label295;
        private Label label387;
        private System.Windows.Forms.TextBox MAC_1_ECHO_REQ_TB_PAYLOAD;
        private Label MAC_1_LB_ECHO_REQ_POS;
        private Label label388;
        private System.Windows.Forms.TextBox MAC_2_ECHO_REQ_TB_PAYLOAD;
        private Label MAC_2_LB_ECHO_REQ_POS;
        private Label label389;
        private System.Windows.Forms.TextBox MAC_3_ECHO_REQ_TB_PAYLOAD;
        private Label MAC_3_LB_ECHO_REQ_POS;
        private System.Windows.Forms.GroupBox GRB_GWT_RESET_INDI_1;
        private Label LB_GWT_MAC_RESET_INDI_1;
        private System.Windows.Forms.GroupBox GRB_GWT_DEV_MD_INDI_1;
        private Label LB_GWT_MAC_DEV_MD_INDI_1;
        private Label label390;
        private System.Windows.Forms.GroupBox GRB_GWT_DEV_MD_INDI_2;
        private Label LB_GWT_MAC_DEV_MD_INDI_2;
        private System.Windows.Forms.GroupBox GRB_GWT_RESET_INDI_2;
        private Label LB_GWT_MAC_RESET_INDI_2;
        private System.Windows.Forms.GroupBox GRB_GWT_DEV_MD_INDI_3;
        private Label LB_GWT_MAC_DEV_MD_INDI_3;
        private System.Windows.Forms.GroupBox GRB_GWT_RESET_INDI_3;
        private Label LB_GWT_MAC_RESET_INDI_3;
        private Label LB_CFG_REGION;
        private Label LB_CFG_DUT_TYPE;
        /// <summary>
        /// RichTextBox.ZoomFactor accepts values greater than 1/64 and less than 64. A value
        /// outside that range throws ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.Panel PN_TEXT_ZOOM;
        private NumericUpDown NUM_TEXT_ZOOM;
        private Label LB_TEXT_ZOOM_TITLE;
        private Label label103;
        private System.Windows.Forms.ComboBox CB_PROT_DL_SLOT;
        private System.Windows.Forms.Button BT_PERF_PARAM_SYNC;
        private System.Windows.Forms.CheckBox CK_PERF_PER_10STEP;
        private System.Windows.Forms.Panel PN_TEXT_CTRL;
        private Button BT_TEXT_SCL_DEC;
        private Button BT_TEXT_SCL_INC;
        private System.Windows.Forms.CheckBox CK_INIT_PERF_PARAM_WITH_NEW_DUT;
        private TextBox TB_NST_FSK_SWORD;
        private System.Windows.Forms.Button BT_RESET_MFG_PARAMS;
        private System.Windows.Forms.Button BT_RESET_NST_PARAMS;
        private System.Windows.Forms.Button BT_RESET_FUOTA_CERT;
        private System.Windows.Forms.Button BT_RESET_FUOTA_RWC;
        private System.Windows.Forms.Button BT_SEND_TEST_MSG_2_GW;
        private Label label39;
        private System.Windows.Forms.Panel PN_PROT_EDT_DL_DR;
        private System.Windows.Forms.Panel PN_PROT_UPLNK_INTV;
        private System.Windows.Forms.Button BT_SAVE_GW_JSON_MSG;
        private ToolStripMenuItem manualStripMenuItem;
        private System.Windows.Forms.CheckBox CK_MALF_MIC_ERR;
        private System.Windows.Forms.TextBox TB_MALF_MHDR;
        private System.Windows.Forms.CheckBox CK_MALF_FHDR;
        private System.Windows.Forms.CheckBox CK_MALF_MHDR;
        private System.Windows.Forms.TextBox TB_MALF_FHDR;
        private System.Windows.Forms.GroupBox groupBox12;
        private Label label48;
        private Label LB_MALF_IND;
        private System.Windows.Forms.Button BT_CFG_MALF;
        private System.Windows.Forms.Panel PN_MALF_TITLE;
        private System.Windows.Forms.Panel PN_CLOSE_MALF;
        private Label label68;
        private System.Windows.Forms.Panel PN_MALF_OPT;
        /// <summary>
        /// NUM_AS_FREQ_OFS and NUM_NEW_AS_FREQ_OFS are separate controls. Each keeps its own Value,
        /// Minimum and Maximum.
        /// </summary>
        private NumericUpDown NUM_AS_FREQ_OFS;
        private System.Windows.Forms.Panel PN_NEW_AS_CHMODE;
        private System.Windows.Forms.Panel PN_MIC_ERR_DISP;
        private Label label64;
        private System.Windows.Forms.ComboBox CB_PROT_MIC_ERR_DISP;
        private Label LB_CH_PLAN_TITLE;
        private System.Windows.Forms.Panel PN_CHMASK_5;
        private System.Windows.Forms.Panel PN_CHMASK_4;
        private Label LB_EQUIP_SN;
        private Label LB_AS_FOFFSET;
        private System.Windows.Forms.Panel PN_NST_SA_PRE_SIZE;
        private System.Windows.Forms.NumericUpDown NUM_NST_SA_PRE_SIZE;
        private Label label173;
        private Label label225;
        private System.Windows.Forms.Panel PN_NEW_CN_CHPLAN;
        private System.Windows.Forms.ComboBox CB_CN_CH_PLAN;
        private Label label341;
        private System.Windows.Forms.RichTextBox RTB_GW_TESTING_LOG;
        private Label label250;
        private Label label342;
        private Label label169;
        private System.Windows.Forms.NumericUpDown NUM_CW_INF_POWER_SF8_500;
        private Label label399;
        private Label label522;
        private Label label444;
        private Label label482;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_SF8_500;
        private Label LB_SERVER_IP;
        private Label label345;
        /// <summary>
        /// SPT_MFG and splitContainer2 are SplitContainers, each holding its own Panel1 and Panel2.
        /// Hiding one panel requires setting Panel1Collapsed or Panel2Collapsed, not Visible.
        /// </summary>
        private System.Windows.Forms.SplitContainer SPT_MFG;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel PN_MFG_LOG_TITLE;
        private Label label397;
        private Label LB_INPUT_POW_RANGE;
        private Label label127;
        private Label label550;
        private Label LB_NST_RX_GAIN;
        private Label label557;
        private System.Windows.Forms.Panel PN_RX_GAIN_WARNIG_BODY;
        private System.Windows.Forms.Panel PN_RX_GAIN_WARNIG_TITLE;
        private System.Windows.Forms.Panel panel98;
        private Label LB_RX_GAIN_WARNING_TITLE;
        private Label LB_RX_GAIN_WARN_TEXT;
        private Label LB_RX_AGC_STAT;
        private System.Windows.Forms.TextBox TB_AGC_STAT;
        private System.Windows.Forms.NumericUpDown NUM_NST_RX_GAIN_WARN_TO;
        private Label label551;
        private System.Windows.Forms.NumericUpDown NUM_RX_GAIN_WARN_TO;
        private Label label413;
        private Label label8;
        private Label label563;
        private Label LB_LOG_LINE_NUM;
        private Label LB_EU_CERT_PARAM_SUB;
        private System.Windows.Forms.TreeView TREE_CERTI_EU_TC;
        private System.Windows.Forms.NumericUpDown NUM_NEW_AS_FREQ_OFS;
        private System.Windows.Forms.ComboBox CB_NEW_AS_CH_MODE;
        private System.Windows.Forms.ComboBox CB_NEW_CN_CH_PLAN;
        private System.Windows.Forms.ComboBox CB_NEW_LORAWAN_VER;
        private Label label80;
        private System.Windows.Forms.Panel PN_NEW_OPERATOR;
        private System.Windows.Forms.ComboBox CB_NEW_OPERATOR;
        private Label label82;
        private Label label105;
        private System.Windows.Forms.ComboBox CB_NEW_CLASS;
        private Label LB_CFG_CLASS;
        private Label LB_CFG_LORA_VER;
        private Label label106;
        private Label LB_CFG_LORA_OP;
        private System.Windows.Forms.CheckBox CK_AUTO_DUT_NAMING;
        private System.Windows.Forms.Panel PN_CN_AS_CH;
        private Label label166;
        private Label label161;
        private Label LB_CN_AS_CH_PLAN;
        private Label LB_CERT_REGION_TITLE;
        private Label label202;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panel7;
        private Label LB_CFG_AS_F_OFS;
        private Label LB_GWT_MON_STR;
        private Label label203;
        private System.Windows.Forms.NumericUpDown NUM_LINK_MAX_LINE;
        private System.Windows.Forms.NumericUpDown NUM_SPY_MAX_LINE;
        private System.Windows.Forms.NumericUpDown NUM_NRT_MAX_LINE;
        private Label label204;
        private Label label307;
        private Label label212;
        private Label label262;
        private Label label244;
        private System.Windows.Forms.Panel panel19;
        private Label label224;
        private System.Windows.Forms.Panel PN_GWT_NRT_PLOSS;
        private System.Windows.Forms.Panel PN_GWT_NRT_RESULT_CK_BOX;
        private Label label3;
        private System.Windows.Forms.NumericUpDown NUM_CFG_RX2_FREQ;
        private System.Windows.Forms.ComboBox CB_CFG_RX2_DR;
        private Label label502;
        private System.Windows.Forms.ComboBox CB_DL_DWELL_T;
        private System.Windows.Forms.Panel PN_UL_DWELL_T;
        private Label label485;
        private System.Windows.Forms.ComboBox CB_UL_DWELL_T;
        private System.Windows.Forms.Panel PN_DL_DWELL_T;
        /// <summary>
        /// Same ProgressBar range rule as PROG_FUOTA: keep any computed Value between Minimum and
        /// Maximum.
        /// </summary>
        private System.Windows.Forms.ProgressBar PROG_LA_DUMP;
        private Label label507;
        private System.Windows.Forms.Panel PN_JSON_MON;
        private System.Windows.Forms.Panel PN_JSON_MON_HEAD;
        private Label LB_JSON_MON_HEAD;
        private System.Windows.Forms.Panel PN_CLOSE_JSON_MON;
        private Label label508;
        private System.Windows.Forms.CheckBox CK_EU_CERT_V16;
        private System.Windows.Forms.TabPage TAB_CERTI_ALL;
        private System.Windows.Forms.Panel panel28;
        private Label LB_ALL_CERTI_SEL_NUM;
        private System.Windows.Forms.Button BT_SKIP_CUR_ITEM_ALL;
        private System.Windows.Forms.Button BT_CERTI_ALL_ALL_EXT;
        private System.Windows.Forms.Panel panel29;
        private System.Windows.Forms.Panel PN_CERTI_ALL_TITLE;
        private System.Windows.Forms.Button BT_ALL_CERTI_CONFIG;
        private Label label524;
        private System.Windows.Forms.Button BT_RUN_ALL_CERTI_TEST;
        private System.Windows.Forms.TreeView TREE_CERTI_ALL_TC;
        private Label label101;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Button button7;
        private Label label506;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.CheckBox CK_SHOW_DW_RESULT_TEXT;
        /// <summary>
        /// With DropDownStyle DropDown, CB_SERVER_IP accepts typed text that appears in Text but
        /// not in Items. A typed address leaves SelectedIndex at -1.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_SERVER_IP;
        private System.Windows.Forms.CheckBox CK_PERF_PARAM_SYNC;
        private ComboBox CB_RX_AGC;
        private Label label510;
        private System.Windows.Forms.Panel PN_GEN_APP_KEY;
        private Label label539;
        private Label label543;
        /// <summary>
        /// Despite the DGRID_ prefix, these six fields are DataGridViewTextBoxColumn columns, not
        /// grids. DGRID_MFG further down is the DataGridView itself.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn DGRID_MFG_SEQ;
        private System.Windows.Forms.DataGridViewTextBoxColumn DGRID_MFG_TIME;
        private System.Windows.Forms.DataGridViewTextBoxColumn DGRID_MFG_UDAT;
        private System.Windows.Forms.DataGridViewTextBoxColumn DGRID_MFG_POW;
        private System.Windows.Forms.DataGridViewTextBoxColumn DGRID_MFG_RPKT;
        private System.Windows.Forms.DataGridViewTextBoxColumn DGRID_MFG_VERDICT;
        private Label label535;
        private System.Windows.Forms.Button BT_SCAN_RWC_COMP;
        private System.Windows.Forms.ComboBox CB_RWC_COMP;
        private System.Windows.Forms.Button BT_OPENN_RWC_COMP;
        private System.Windows.Forms.TextBox TB_RWC_IP_TO;
        private Label LB_RWC_CUR_TYPE;
        private Label LB_RWC_CUR_IP;
        private Label label566;
        private System.Windows.Forms.ComboBox CB_RWC_TYPE_TO;
        private System.Windows.Forms.Button BT_SET_RWC_TO;
        /// <summary>
        /// This is the fourth SerialPort field. The same exclusive-open and DataReceived threading
        /// rules apply as for Serial_listener.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort_rwc;
        private ComboBox CB_RWC_COMP_BAUD;
        private System.Windows.Forms.Button BT_GET_RWC_STAT;
        private System.Windows.Forms.Panel PN_RF_PARAM_RX_GAIN;
        private System.Windows.Forms.Panel PN_RF_PARAM_PLOSS;
        private System.Windows.Forms.Panel PN_NST_SA_FCNT_AVG;
        private NumericUpDown NUM_NST_SA_FCNT_AVG;
        private Label label519;
        /// <summary>
        /// PN_CTRL_RWC_VIA_RS232 is a GroupBox despite its PN_ prefix, and CK_CTRL_RWC_VIA_LAN and
        /// CK_CTRL_RWC_VIA_RS232 are RadioButtons despite their CK_ prefix. The two radio buttons
        /// exclude each other only if they share a parent.
        /// </summary>
        private System.Windows.Forms.GroupBox PN_CTRL_RWC_VIA_RS232;
        private System.Windows.Forms.GroupBox GRB_RWC_CON;
        private System.Windows.Forms.RadioButton CK_CTRL_RWC_VIA_LAN;
        private System.Windows.Forms.RadioButton CK_CTRL_RWC_VIA_RS232;
        private Label label123;
        private Label label553;
        private Label label564;
        private System.Windows.Forms.Panel PN_RWC_CON_LAN;
        private System.Windows.Forms.Panel PN_RWC_CON_COM;
        private System.Windows.Forms.Button BT_GET_CLB_TIME;
        private Label label332;
        private System.Windows.Forms.Button BT_SCAN_IP;
        private System.Windows.Forms.GroupBox GRB_SCAN_IP;
        private System.Windows.Forms.NumericUpDown NUM_SCAN_IP_STOP;
        private System.Windows.Forms.NumericUpDown NUM_SCAN_IP_START;
        private Label label568;
        private Label LB_SCAN_IP_FRONT;
        /// <summary>
        /// This progress bar follows the same Minimum..Maximum rule as PROG_FUOTA.
        /// </summary>
        private System.Windows.Forms.ProgressBar PRG_SCAN_IP;
        private Label label168;
        private Label label573;
        private Label label572;
        private Label label571;
        private Label label577;
        private Label label578;
        private Label label579;
        private Label label580;
        private Label label581;
        private Label label591;
        private Label label586;
        private Label label593;
        private Label label583;
        private Label label585;
        private Label label584;
        private Label label582;
        private Label label589;
        private Label label599;
        private Label label595;
        private Label label597;
        private Label label594;
        private Label label601;
        private Label label603;
        private Label label606;
        private Label label605;
        private Label label604;
        private Label label608;
        private Label label607;
        private Label label609;
        private Label label610;
        private Label label613;
        private Label label614;
        private Label label612;
        private Label label611;
        private Label label618;
        private Label label615;
        private Label label616;
        private Label label617;
        private Label label620;
        private Label label619;
        private Label label587;
        private Label label621;
        private Label label623;
        private Label label624;
        private Label label622;
        private Label label625;
        private Label label626;
        private Label label628;
        private Label label632;
        private Label label629;
        private Label label630;
        private Label label631;
        private Label label633;
        private System.Windows.Forms.CheckBox CK_STOP_LINK_AFTER_PERF_TEST;
        private Label LB_FACE_VERSION_FW;
        private System.Windows.Forms.NumericUpDown NUM_GWT_NRT_FREQ_3;
        private Label label636;
        private Label label635;
        private Label label634;
        private Label label528;
        /// <summary>
        /// Twenty-eight CK_GW_NRT_F1..F4 check boxes cover the seven spreading-factor sets SF7 to
        /// SF12 and SF8_500, four boxes per set. They are declared in scrambled order, with
        /// CK_GW_NRT_F2_SF8 separated from the other SF8 boxes.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_GW_NRT_F4_SF10;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F3_SF10;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F2_SF10;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F1_SF10;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F4_SF8;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F3_SF8;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F1_SF8;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F4_SF11;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F3_SF11;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F2_SF11;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F1_SF11;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F4_SF8_500;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F3_SF8_500;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F2_SF8_500;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F1_SF8_500;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F4_SF12;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F3_SF12;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F2_SF12;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F1_SF12;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F4_SF9;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F3_SF9;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F2_SF9;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F1_SF9;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F2_SF8;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F4_SF7;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F3_SF7;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F2_SF7;
        private System.Windows.Forms.CheckBox CK_GW_NRT_F1_SF7;
        private Label label627;
        private System.Windows.Forms.CheckBox CK_GW_AUTO_SHOW_RESULT_F4;
        private Label label536;
        private Label label398;
        private Label label570;
        /// <summary>
        /// NUM_GW_RSSI_POW_MAX and NUM_GW_RSSI_POW_STOP are independent controls, so nothing in the
        /// controls keeps one above or below the other.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_GW_RSSI_POW_MAX;
        private Label label637;
        private Label label638;
        private Label label639;
        private Label label642;
        private Label label641;
        private Label label640;
        private System.Windows.Forms.NumericUpDown NUM_GW_RSSI_POW_STOP;
        private System.Windows.Forms.Label LB_GWT_NRT_BW_TITLE;
        private System.Windows.Forms.Panel PN_GWT_NRT_RX_BW500_CKBOX;
        private Label label344;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.GroupBox groupBox13;
        private Label label346;
        private Label label21;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel PN_GWT_NRT_GRAPH_TEMP;
        private Label label360;
        private System.Windows.Forms.Panel PN_GWT_NRT_US_SUBBD;
        private System.Windows.Forms.ComboBox CB_GWT_NRT_US_SUBBD;
        private Label label393;
        private System.Windows.Forms.Panel PN_GWT_NRT_FREQS;
        private System.Windows.Forms.Button BT_GWT_NRT_DEFAULT;
        private System.Windows.Forms.CheckBox CK_SHOW_GW_GRAPH_DOT;
        private System.Windows.Forms.CheckBox CK_GWT_NRT_GRAPH_THICK;
        private System.Windows.Forms.Panel PN_PERR_VS_IPOW;
        private Label label394;
        private System.Windows.Forms.Panel PN_OPOW_VS_IPOW;
        private Label label343;
        private System.Windows.Forms.ComboBox CB_SYS_REF_CLK_SEL;
        private Label LB_REF_CLK_TITLE;
        private System.Windows.Forms.Panel PN_CLASS_C_PER_WARNING;
        private System.Windows.Forms.Panel PN_CLASS_C_PER_WARN_TITLE;
        private Label label396;
        private System.Windows.Forms.CheckBox CK_CLASS_C_TEST_WARN;
        private Label label509;
        private Label label527;
        private System.Windows.Forms.Panel PN_CLASS_C_PER_WARN_CLOSE;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.GroupBox groupBox16;
        /// <summary>
        /// A StreamWriter buffers its output. Text reaches the file only on Flush, when the buffer
        /// fills, or on Dispose, so data still buffered is lost if the process ends without one of
        /// these. The writer also keeps the file open until it is disposed.
        /// </summary>
        private System.IO.StreamWriter swLaDump;
        private System.Windows.Forms.TextBox TB_FUOTA_MKEY;
        private Label LB_KEY_SIZE_FT_MKEY;
        private Label label644;
        private Label label643;
        private System.Windows.Forms.CheckBox CK_SAME_AS_APPKEY;
        /// <summary>
        /// Despite the LB_ prefix this is a TextBox, so its Text can be edited unless ReadOnly is
        /// set.
        /// </summary>
        private System.Windows.Forms.TextBox LB_FUOTA_BIN_FNAME;
        private Button BT_SAVE_FT;
        private Label LB_REMOTE_STAT;
        private System.Windows.Forms.Panel PN_MALF_NO_ANS_TO;
        private System.Windows.Forms.CheckBox CK_MALF_NO_ANS_TO_JOIN_REQ;
        private System.Windows.Forms.CheckBox CK_MALF_NO_ANS_TO_CONFIR_UP;
        private System.Windows.Forms.CheckBox CK_MALF_NO_ANS_TO_MAC_CMD;
        private Label label395;
        private Label LB_MALF_IND2;
        private System.Windows.Forms.CheckBox CK_SHOW_AGC_INFO_W_LINK_MSG;
        private ComboBox CB_NRT_INIT_RX_G;
        private Label label574;
        private ComboBox CB_NRT_RX_AGC;
        private Label label575;
        private System.Windows.Forms.Panel panel33;
        private RichTextBox RTB_DUT_CMD_RSP;
        private RichTextBox RTB_RWC_CMD_RSP;
        /// <summary>
        /// Twenty-six Thread references follow, all null until threads are created. A Thread object
        /// can be started only once; calling Start again throws ThreadStateException, so a rerun
        /// needs a new Thread. Any of these that touches controls must go through Invoke or
        /// BeginInvoke.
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
        /// <summary>
        /// A foreground thread keeps the process alive after the form closes. Setting IsBackground
        /// to true before Start lets the process exit without waiting for it.
        /// </summary>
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
        private Thread thr_serial_rwc;


        /// <summary>
        /// IWin32Window exposes only a Handle. Passing an owner to dialog methods such as
        /// ShowDialog or MessageBox.Show keeps the dialog on top of that window.
        /// </summary>
        protected IWin32Window owner;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem projectToolStripMenuItem;
        private NumericUpDown NUM_MIN_REQUIRED_VER;
        private System.Windows.Forms.Label LB_SERIAL;
        private System.Windows.Forms.Button BT_IDN;
        private System.Windows.Forms.PictureBox PB_EQUIP_ICO;
        private System.Windows.Forms.Panel panel138;
        private System.Windows.Forms.TextBox TB_IPADR;
        /// <summary>
        /// Four NUM_IPA_ fields are declared in descending suffix order 4, 3, 2, 1. Each defaults
        /// to the range 0..100, so values such as 192 need Maximum raised to 255.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_IPA_4;
        private System.Windows.Forms.NumericUpDown NUM_IPA_3;
        private System.Windows.Forms.NumericUpDown NUM_IPA_2;
        private System.Windows.Forms.NumericUpDown NUM_IPA_1;
        #region definition-of-moved-UI-members
        /// <summary>
        /// Setting TabPage.Visible or calling Hide does not remove a tab from a TabControl. A tab
        /// is hidden by removing it from TabPages and shown again by inserting it back.
        /// </summary>
        private System.Windows.Forms.TabControl TAB_MAIN_MENU;
        private System.Windows.Forms.TabPage TAB_LINK_LOG;
        private System.Windows.Forms.TabPage TAB_UTIL;
        private System.Windows.Forms.TabPage TAB_LORA_CERTI;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Panel PN_MAIN_MENU;
        private System.Windows.Forms.TabControl TAB_CERTI_SUB;
        private System.Windows.Forms.TabPage TAB_CERTI_EU;
        private System.Windows.Forms.TabPage TAB_CERTI_US;
        private System.Windows.Forms.TabPage TAB_CERTI_KR;
        private System.Windows.Forms.Button BT_SCR_CAPT;
        /// <summary>
        /// RTB_LOG, RTB_SPY and the other RichTextBox logs keep all their text in memory.
        /// AppendText is cheaper than rebuilding Text, and trimming old lines keeps long runs
        /// responsive.
        /// </summary>
        private System.Windows.Forms.RichTextBox RTB_LOG;
        private System.Windows.Forms.Button BT_RUN_LINK;
        private System.Windows.Forms.Button BT_CLR_MON_2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem hepToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem homePageToolStripMenuItem;
        private System.Windows.Forms.GroupBox GB_PERF_SENS_TEST_COND;
        private System.Windows.Forms.GroupBox GB_REPORT_PATH;
        private System.Windows.Forms.GroupBox GB_PRJ_PATH;
        private System.Windows.Forms.RichTextBox RTB_SPY;
        private System.Windows.Forms.CheckBox CK_SHOW_SPY;
        /// <summary>
        /// ShowDialog returns DialogResult.OK only when the user confirms a choice. FileName is
        /// meaningful only after that result, and a cancelled dialog leaves it unchanged.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog SaveFileDialog_ScrCapt;
        private System.Windows.Forms.CheckBox CB_WITHOUT_NAME;
        private System.Windows.Forms.ListBox LST_CAPT_BMP;
        /// <summary>
        /// Same Forms Timer rules as the others: Tick runs on the UI thread, at most every Interval
        /// milliseconds, and only while Enabled is true.
        /// </summary>
        private System.Windows.Forms.Timer timer_logging;
        private System.Windows.Forms.TextBox TB_LOGGING_FNAME;
        private System.Windows.Forms.Button BT_SAVE_LOG_AS_FILE;
        private System.Windows.Forms.SaveFileDialog saveFileDialog_logfile;
        private System.Windows.Forms.Button BT_RUN_EU_CERTI_TEST;
        #endregion
        #region definition-of-UI-members
        /// <summary>
        /// Components added to this container are disposed together when the container is disposed.
        /// It starts null, like the other fields here, until assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TextBox TB_STATUS;
        private Label label7;
        private System.Windows.Forms.Panel PN_UTIL_TAB;
        private System.Windows.Forms.TabControl TAB_UTIL_SUB;
        private System.Windows.Forms.Panel panel10;
        private Label label12;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Label LB_CAPT_BMP_NUM;
        private Label label15;
        private System.Windows.Forms.TextBox TB_PRJ_NAME;
        private Label label16;
        private System.Windows.Forms.Button BT_CREATE_REPORT;
        private System.Windows.Forms.Button BT_UTIL_RMT_STEP_SEND;
        private NumericUpDown NUM_UTIL_RMT_GET_LINE;
        private System.Windows.Forms.RichTextBox RTB_UTIL_RMT_CMD_LINES;
        private System.Windows.Forms.Button BT_UTIL_RMT_OPEN_FILE;
        private System.Windows.Forms.Button BT_UTIL_RMT_SAVE_CMD;
        private System.Windows.Forms.Button BT_UTIL_RMT_CLEAR_CMD;
        private System.Windows.Forms.RichTextBox RTB_SEND_CMD;
        private System.Windows.Forms.Button BT_UTIL_RMT_VERIFY_CMD;
        private System.Windows.Forms.Button BT_UTIL_RMT_SEND_CMDS;
        private System.Windows.Forms.Button BT_UTIL_RMT_SEND_LINE;
        private Label label20;
        private System.Windows.Forms.TextBox TB_UTIL_RMT_CMD_LINE;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.TextBox TB_UTIL_RMT_FNAME;
        private System.Windows.Forms.Panel PN_TST_CTRL_CMD_WINDOW;
        private System.Windows.Forms.Button BT_OPEN_REPORT;
        private System.Windows.Forms.Button BT_CLEAR_MSG;
        private System.Windows.Forms.Button BT_CLR_SPY;
        private System.Windows.Forms.CheckBox CK_RMON_EN;
        private System.Windows.Forms.Button BT_SEL_CERTI_TAB;
        private System.Windows.Forms.Button BT_SEL_UTIL_TAB;
        private System.Windows.Forms.Button BT_SEL_LINK_LOG_TAB;
        private System.Windows.Forms.Panel PN_REPORT_WIN;
        private System.Windows.Forms.Panel PN_CONNECT_SETUP;
        private Label LB_CON_STAT_TEXT;
        /// <summary>
        /// An OpenFileDialog with Multiselect false returns one path in FileName, and with
        /// Multiselect true the paths are in FileNames. Either is valid only after ShowDialog
        /// returns OK.
        /// </summary>
        private OpenFileDialog openFileDialog1;
        private System.IO.Ports.SerialPort serialPort1;
        private ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.Panel PN_CONFIG;
        private Label label13;
        private System.Windows.Forms.Button BT_PN_CINFIG_CLOSE;
        private NumericUpDown NUM_RMON_INTVAL;
        private Label label23;
        private System.Windows.Forms.TextBox TB_REPORT_FNAME;
        private ToolStripMenuItem favorateEnvToolStripMenuItem;

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button BT_REMOTE_VIEW;

        #region ProjectInitUI
        private Button BT_NEW_DUT;
        private System.Windows.Forms.Panel PN_PRJ_PATHBOX;
        private System.Windows.Forms.Panel PN_REPORT_PATHBOX;
        private System.Windows.Forms.TextBox TB_NEW_DUT_NAME;
        private System.Windows.Forms.Panel PN_CREATING_DUT;
        private Panel PN_NEW_CH_TITLE;
        private Label label29;
        private Label label28;
        private System.Windows.Forms.Button BT_CREAT_DUT;
        private Label label30;
        #endregion
        private Panel panel6;
        private System.Windows.Forms.Button BT_CANCEL_DUT;
        private Panel PN_LINK_LOG_SIG_HEAD;
        private System.Windows.Forms.Label LB_LINK_L;
        private System.Windows.Forms.ComboBox CB_DUT_LIST;
        private System.Windows.Forms.TextBox TB_PROJECT_PATH;
        private Label label14;
        private System.Windows.Forms.TextBox TB_DUT_NAME;
        private Panel PN_STATUS_BOTTOM;
        private System.Windows.Forms.Button BT_SEL_PERF_TAB;
        private System.Windows.Forms.TabPage TAB_PERF;
        private System.Windows.Forms.Button BT_RUN_PERF_TEST;
        private System.Windows.Forms.CheckBox CK_PERF_SENS_RX1;
        /// <summary>
        /// savePrj and openPrj are separate dialog objects, so InitialDirectory, Filter and the
        /// last chosen FileName are kept separately in each.
        /// </summary>
        private SaveFileDialog savePrj;
        private OpenFileDialog openPrj;
        private System.Windows.Forms.Label LB_SENDING_LINE;
        private System.Windows.Forms.RichTextBox RTB_SUMMARY;
        private System.Windows.Forms.RichTextBox RTB_TMP;
        private Label label44;
        private Label label43;
        private Label label42;
        private Label label41;
        private Label LB_PERF_PARAM_P_START_TITLE;
        private Label label45;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MAX_00;
        private System.Windows.Forms.NumericUpDown NUM_PERF_POW_CRI_MIN_00;
        private System.Windows.Forms.NumericUpDown NUM_PERF_SENS_POW_STEP;
        private System.Windows.Forms.NumericUpDown NUM_PERF_SENS_TARGET_PER;
        private System.Windows.Forms.NumericUpDown NUM_PERF_SENS_POW_REPEAT_NUMBER;
        private System.Windows.Forms.NumericUpDown NUM_PERF_SENS_STEP_NUMBER;
        private System.Windows.Forms.NumericUpDown NUM_PERF_SENS_POW_START_DR0;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox GRB_PERF_TEST_PARAM;
        private System.Windows.Forms.NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR0;
        private System.Windows.Forms.NumericUpDown NUM_PERF_USER_PATH_LOSS;
        /// <summary>
        /// This Forms Timer starts only when enabled. Stopping it with Stop or Enabled = false
        /// prevents further Tick events, though a Tick already being handled runs to its end.
        /// </summary>
        private System.Windows.Forms.Timer timer_stop_mon;
        #region PC_MONITOR_UI
        private Panel panel25;
        private Panel panel24;
        #endregion
        private Panel panel26;
        private Panel panel23;
        private Label LB_PERF_SENS_RX1;
        private NumericUpDown NUM_SCR_H;
        private NumericUpDown NUM_SCR_SY;
        private NumericUpDown NUM_SCR_W;
        private NumericUpDown NUM_SCR_SX;
        private Label label58;
        private Label label56;
        private Label label57;
        private Label label55;
        private TextBox TB_DUT_PATH;
        private CheckBox CK_PASTE_CAPTURED_IMG;
        private Panel PN_CLOSEBOX_NEW_DUT;
        private Panel PN_CLOSEBOX_SET_FAVOR;
        private Panel PN_REPORT_LIST_BOX;
        private Panel panel34;
        private Panel PN_CLOSE_REPORT_BOX;
        private Label label60;
        private Label LB_LST_REPORT_NUM;
        private Button BT_CLOSE_REPORT_BOX;
        private ListBox LST_REPORT;
        private Label LB_REPORT_BOX_MSG;
        private Button BT_OPEN_PRJ;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem LicensetoolStripMenuItem;
        private Panel PN_CERTI_REGION;
        private SaveFileDialog saveFileDialog1;
        private Button BT_SHOW_DUT_CMD;
        private Button BT_DUT_CTRL_FILE_SAVE;

        private Panel PN_DUT_CTRL_CMD_WINDOW;
        private Button BT_SEND_DUT_CTRL_CMD_LINE;
        private Label label63;
        private NumericUpDown NUM_DUT_CTRL_CMD;
        private Panel panel42;
        private RichTextBox RTB_DUT_CMD_LINE;
        private Button BT_SEND_DUT_CTRL_CMD;
        private Button BT_CLEAR_DUT_CMD_SCR;
        private Label label66;
        private TextBox TB_DUT_CTRL_CMD;
        private System.Windows.Forms.RichTextBox RTB_DUT_CMD_WIN;
        private Panel panel43;
        private TextBox TB_DUT_CTRL_FNAME;
        private Button BT_DUT_CTRL_RUN_SEND;
        private Label LB_CERTI_TESTED_DOC_NAME;
        private ComboBox CB_DUT_RS232_COMP;
        private ComboBox CB_DUT_RS232_BAUD;
        private Button BT_CON_DUT_RS232;
        private GroupBox GB_PERF_POW_TEST_PARAM;
        private Panel PN_PERF_SENS_TEST_PARAM;
        /// <summary>
        /// Same Forms Timer rules apply: Interval is in milliseconds, and Tick is raised on the UI
        /// thread.
        /// </summary>
        private System.Windows.Forms.Timer timer_lora_link_to;
        private Panel panel30;
        private Label label77;
        private Label label46;
        private System.Windows.Forms.TabPage TAB_CERTI_AS;
        private Panel PN_REPORT_BT;
        private Panel PN_DUT_CMD;
        private System.Windows.Forms.Button BT_CLOSE_DUT_CMD;
        private System.Windows.Forms.Panel panel44;
        private System.Windows.Forms.Panel PN_DUT_CMD_LIST_CLOSE;
        private Label label73;

        private Button BT_LOAD_DUT_CMD;
        private System.Windows.Forms.CheckBox CK_SHOW_RMT_SCR_IN_LOGGING;
        private Label label78;
        private TextBox TB_NUM_PERF_STOP_POW_DR0;
        /// <summary>
        /// The third SerialPort field. ReadLine blocks until NewLine arrives or ReadTimeout passes,
        /// and that timeout defaults to infinite, so a read on this port can wait forever unless a
        /// timeout is set.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort_dut;
        private Button BT_DUT_CTRL_FILE_OPEN;
        private Label LB_DUT_VENDOR;
        private System.Windows.Forms.CheckBox CK_BLACK_SCREEN;
        private Label label81;
        private System.Windows.Forms.Button BT_UTIL_VERIFY_DUT_CMD;
        private System.Windows.Forms.Button BT_CLEAR_SHOWBOX;
        private System.Windows.Forms.Panel panel46;
        private System.Windows.Forms.Panel PN_LINK_MSG;
        private System.Windows.Forms.Button BT_CERTI_EU_ALL_EXT;
        private System.Windows.Forms.TreeView TREE_CERTI_US_TC;
        private Label label19;
        private System.Windows.Forms.Button BT_RUN_US_CERTI_TEST;
        private System.Windows.Forms.TabPage TAB_CERTI_SKT;
        private System.Windows.Forms.Button BT_RUN_SK_CERTI_TEST;
        private System.Windows.Forms.TreeView TREE_CERTI_SK_TC;
        private Label label65;
        private System.Windows.Forms.Panel PN_NEW_DUT_CREATE;
        private System.Windows.Forms.Panel panel47;
        private Label label17;
        private System.Windows.Forms.Panel PN_DUT_PORT_CFG;
        private System.Windows.Forms.Panel PN_DUT_PORT_CFG_TITLE;
        private System.Windows.Forms.Panel PN_CLOSE_DUT_PORT_CFG;
        private Label LB_DUT_PORT_CFG_TITLE;
        private Label label11;
        private System.Windows.Forms.Button BT_DUT_PORT_OPEN;
        private System.Windows.Forms.Panel PN_FACE_IMG;
        private System.Windows.Forms.Timer timer_face_show;
        private Label LB_FACE_VERSION_SW;
        private Label LB_VERSION;
        private System.Windows.Forms.Panel PN_FACE_IMG_INSIDE;
        private Panel panel37;
        private ToolStripMenuItem aboutApplicationToolStripMenuItem;
        private System.Windows.Forms.Panel panel49;
        private Label LB_DUT_VENDOR_NAME;
        private System.Windows.Forms.Panel PN_UTIL_RWC_CTRL_TITLE_BAR;
        private System.Windows.Forms.Panel PN_UTIL_DUT_CTRL_TITLE;
        private System.Windows.Forms.TextBox TB_CURRENT_WORK;
        private System.Windows.Forms.Panel PN_CERTI_EU_TITLE;
        private System.Windows.Forms.Panel PN_CERTI_US_TITLE;
        private System.Windows.Forms.Panel PN_CERTI_SKT_TITLE;
        private System.Windows.Forms.Timer timerFadeIn;
        private System.Windows.Forms.CheckBox CK_SEND_CMD_2_DUT_CERTI;
        private System.Windows.Forms.Panel PN_CERTI_KR_TITLE;
        private Label label85;
        private System.Windows.Forms.Panel PN_CERTI_AS_TITLE;
        private Label label87;
        private Label LB_DUT_PORT_NAME;
        private System.Windows.Forms.Panel PN_PERF_TITLE;
        private System.Windows.Forms.Panel PN_LINK_ANAL_TITLE;
        private System.Windows.Forms.Panel PN_UTIL_SCR_TITLE_BAR;
        private GroupBox groupBox2;
        private Label LB_CERT_SIDE_TITLE;
        private System.Windows.Forms.Panel panel15;
        private RichTextBox RTB_RSP_FROM_DUT;
        /// <summary>
        /// DGRID_DUT_CMD has three declared text columns, CMD_NAME, CMD_MATCH and DUT_CMD_COMMENT.
        /// It follows the same placeholder-row rule as the other grids.
        /// </summary>
        private System.Windows.Forms.DataGridView DGRID_DUT_CMD;
        private System.Windows.Forms.Button BT_CLEAR_DUT_CMD;
        private OpenFileDialog openFileDialog2;
        private System.Windows.Forms.ProgressBar PRG_CREATING_DOC;
        private System.Windows.Forms.Panel PN_CERT_SIDE_TITLE;
        private System.Windows.Forms.Panel PN_UTIL_SIDE_TITLE;
        private Label label1;
        private System.Windows.Forms.Panel PN_CERTI_REGION_SHAOW;
        private System.Windows.Forms.Panel PN_UTIL_TAB_SHADOW;
        private System.Windows.Forms.Button BT_SKIP_CUR_ITEM_EU;
        private Label LB_FINISH_TIME;
        private Label label6;
        private Label LB_BEGIN_TIME;
        private Label label4;
        private System.Windows.Forms.Panel PN_TEST_TIME;
        private Label label54;
        private Label label67;
        private System.Windows.Forms.Button BT_CERTI_SK_ALL_EXT;
        private Label LB_EU_CERTI_SEL_NUM;
        private Label LB_SK_CERTI_SEL_NUM;
        private Label LB_PERF_DUT_VENDOR_NAME;
        private System.Windows.Forms.Button BT_SAVE_SPY_TEXT;
        private System.Windows.Forms.Panel panel65;
        private System.Windows.Forms.Panel panel66;
        private System.Windows.Forms.Button BT_CLOSE_DUT_CTRL_PORT_WIN;
        private System.Windows.Forms.Panel PN_DUT_CTRL_PORT_INSIDE;
        private ToolStripMenuItem dUTControlToolStripMenuItem;
        private ToolStripMenuItem openPortToolStripMenuItem;
        private ToolStripMenuItem showCmdsToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn CMD_NAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn CMD_MATCH;
        private System.Windows.Forms.DataGridViewTextBoxColumn DUT_CMD_COMMENT;
        private Label LB_DUT_PORT;
        private ToolStripMenuItem makeTempleteToolStripMenuItem;
        private System.Windows.Forms.Button BT_MOVE_TO_LINK;
        private System.Windows.Forms.Button BT_MOVE_TO_SENS;
        private System.Windows.Forms.Button BT_MOVE_TO_POW_CH;
        private System.Windows.Forms.Button BT_MOVE_TO_POW_TIME;
        private System.Windows.Forms.Button BT_RUN_SENS_UTIL;
        private System.Windows.Forms.Button BT_RUN_LINK_UTIL;
        private Label LB_INFO_DUT_CONT_PORT_NAME;
        private System.Windows.Forms.Panel PN_MAC_COMMAND;
        /// <summary>
        /// CB_UTIL_EDT_MAC_CMD_ and CB_UTIL_GWT_MAC_CMD_ combos exist for suffixes 1, 2 and 3. The
        /// three sets are declared in separate blocks.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_UTIL_EDT_MAC_CMD_1;
        private System.Windows.Forms.ComboBox CB_UTIL_GWT_MAC_CMD_1;
        private System.Windows.Forms.GroupBox GRB_LINK_ADR_PARAM_CONFIG_1;
        private Label label109;
        private Label label108;
        /// <summary>
        /// The MAC_1_ controls have MAC_2_ and MAC_3_ counterparts for LINKADR, RXSET, TXSET,
        /// CB_MAX_EIRP, NEWCH, RXTIME, LINKCHK, DUTY_CYCLE, DLCH, BEACON, PING, FORCE_REJOIN,
        /// REJOIN, ADR, ECHO and CW. The USER_ payload controls exist only under MAC_1_.
        /// </summary>
        private System.Windows.Forms.NumericUpDown MAC_1_LINKADR_NUM_CH_MASK;
        private System.Windows.Forms.NumericUpDown MAC_1_LINKADR_NUM_TXPOW;
        private Label label110;
        private System.Windows.Forms.GroupBox GRB_MAC_CMD_1;
        private System.Windows.Forms.Panel PN_SEND_MAC_CMD_TITLE_BAR;
        private Label LB_SEND_MAC_CMD_TITLE;
        private System.Windows.Forms.NumericUpDown MAC_1_LINKADR_NUM_NB_TRANS;
        private Label label111;
        private System.Windows.Forms.GroupBox GRB_RX_PARAM_CONFIG_1;
        private System.Windows.Forms.NumericUpDown MAC_1_RXSET_NUM_RX2_FREQ;
        private System.Windows.Forms.NumericUpDown MAC_1_RXSET_NUM_RX1_DR_OFF;
        private Label label113;
        private Label label115;
        private Label label117;
        private System.Windows.Forms.GroupBox GRB_TX_PARAM_CONFIG_1;
        private Label label114;
        private Label label116;
        private Label label118;
        private System.Windows.Forms.GroupBox GRB_NEW_CH_PARAM_CONFIG_1;
        private System.Windows.Forms.NumericUpDown MAC_1_NEWCH_NUM_MIN_DR;
        private System.Windows.Forms.NumericUpDown MAC_1_NEWCH_NUM_MAX_DR;
        private System.Windows.Forms.NumericUpDown MAC_1_NEWCH_NUM_INDEX;
        private Label label122;
        private Label label119;
        private Label label120;
        private Label label121;
        private System.Windows.Forms.GroupBox GRB_RX_TIMING_PARAM_CONFIG_1;
        private System.Windows.Forms.NumericUpDown MAC_1_RXTIME_NUM_DELAY;
        private Label label126;
        private System.Windows.Forms.ComboBox MAC_1_NEWCH_CB_MODE;
        private System.Windows.Forms.GroupBox GRB_LINK_CHECK_ANS_PARAM_CONFIG_1;
        private System.Windows.Forms.NumericUpDown MAC_1_LINKCHK_NUM_MARGIN;
        private Label label130;
        private Label label132;
        private System.Windows.Forms.NumericUpDown MAC_1_LINKCHK_NUM_GWCNT;
        private System.Windows.Forms.GroupBox GRB_DUTY_CYCLE_PARAM_CONFIG_1;
        private System.Windows.Forms.NumericUpDown MAC_1_DUTY_CYCLE;
        private Label label136;
        private ToolStripMenuItem testConfigToolStripMenuItem;
        private System.Windows.Forms.Button BT_MAC_SEND;
        private System.Windows.Forms.ComboBox MAC_1_TXSET_CB_DL_TIME;
        private System.Windows.Forms.ComboBox MAC_1_TXSET_CB_UL_TIME;
        private System.Windows.Forms.ComboBox MAC_1_CB_MAX_EIRP;
        private System.Windows.Forms.Button BT_POPUP_SHELL;
        private ToolStripMenuItem dUTMonitorToolStripMenuItem;
        /// <summary>
        /// Same Forms Timer rules: no Tick until enabled, and each Tick handler runs on the UI
        /// thread.
        /// </summary>
        private System.Windows.Forms.Timer timer_logging_dut_rsp;
        /// <summary>
        /// The first of the DR0 to DR5 check boxes for RX1 and RX2, declared interleaved RX1 and
        /// RX2 in descending DR order. DR6 and DR7 for both are declared earlier.
        /// </summary>
        private System.Windows.Forms.CheckBox CK_PERF_RX1_DR0;
        private System.Windows.Forms.CheckBox CK_PERF_RX2_DR5;
        private System.Windows.Forms.CheckBox CK_PERF_RX1_DR5;
        private System.Windows.Forms.CheckBox CK_PERF_RX2_DR4;
        private System.Windows.Forms.CheckBox CK_PERF_RX1_DR4;
        private System.Windows.Forms.CheckBox CK_PERF_RX2_DR3;
        private System.Windows.Forms.CheckBox CK_PERF_RX1_DR3;
        private System.Windows.Forms.CheckBox CK_PERF_RX2_DR2;
        private System.Windows.Forms.CheckBox CK_PERF_RX1_DR2;
        private System.Windows.Forms.CheckBox CK_PERF_RX2_DR1;
        private System.Windows.Forms.CheckBox CK_PERF_RX1_DR1;
        private System.Windows.Forms.CheckBox CK_PERF_RX2_DR0;
        private System.Windows.Forms.Label LB_PERF_RX1_DR0;
        private System.Windows.Forms.Label LB_PERF_RX2_DR5;
        private System.Windows.Forms.Label LB_PERF_RX2_DR4;
        private System.Windows.Forms.Label LB_PERF_RX2_DR3;
        private System.Windows.Forms.Label LB_PERF_RX2_DR2;
        private System.Windows.Forms.Label LB_PERF_RX2_DR1;
        private System.Windows.Forms.Label LB_PERF_RX2_DR0;
        private System.Windows.Forms.Label LB_PERF_RX1_DR5;
        private System.Windows.Forms.Label LB_PERF_RX1_DR2;
        private System.Windows.Forms.Label LB_PERF_RX1_DR4;
        private System.Windows.Forms.Label LB_PERF_RX1_DR1;
        private System.Windows.Forms.Label LB_PERF_RX1_DR3;
        private System.Windows.Forms.ComboBox MAC_1_RXSET_CB_RX2_DR;
        private Label LB_DUT_BRATE;
        private Label LB_PERF_SENS_RX2;
        private System.Windows.Forms.CheckBox CK_PERF_SENS_RX2;
        private Label label89;
        private Label label98;
        /// <summary>
        /// SelectedIndex -1 means no scenario is chosen. Indexing a table with that value throws
        /// IndexOutOfRangeException, so it needs a guard.
        /// </summary>
        private System.Windows.Forms.ComboBox CB_PERF_PER_SCENARIO;
        private ToolStripMenuItem loadUserCmdsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private Label LB_PERF_SENS_TITLE;
        private Label LB_PERF_TESTING_CNT;
        private System.Windows.Forms.Panel PN_RWC5020A_CONTROL;
        private System.Windows.Forms.Panel panel73;
        private System.Windows.Forms.Button BT_CLOSE_RWC5020_PN;
        private System.Windows.Forms.Panel PN_RWC5020_CON;
        private System.Windows.Forms.Panel ICO_CLOSE_RWC5020A_CONCTROL;
        private Label LB_RWC5020_CON_TITLE;
        private ToolStripMenuItem cONNECTRWC5020AToolStripMenuItem;
        private Label label26;
        private System.Windows.Forms.CheckBox CK_OPEN_DUT_PORT_AT_START;
        private System.Windows.Forms.CheckBox CK_RELOAD_DUT_CTRL_AT_START;
        private System.Windows.Forms.CheckBox CK_OPEN_DOCS;
        private Panel panel51;
        private Label label24;
        private Panel panel52;
        private Label label27;
        private System.Windows.Forms.Panel panel63;
        private Label label70;
        private System.Windows.Forms.CheckBox CK_REMOTE_NEW_WIN;
        private System.Windows.Forms.ComboBox CB_RWC5020A_USAGE_TEMPLATE;
        private System.Windows.Forms.GroupBox GRB_SKT_CERTI_PARAMS;
        private Label LB_SKT_CERTI_PARAM_TITLE;
        private System.Windows.Forms.Button BT_RESET_PERF_TEST_PARAMS;
        private System.Windows.Forms.Panel panel50;
        private Label LB_US_CERTI_SEL_NUM;
        private System.Windows.Forms.Button BT_CERTI_US_ALL_EXT;
        private Label LB_PATHLOSS_TITLE;
        private System.Windows.Forms.NumericUpDown NUM_CERTI_PATHLOSS;
        private System.Windows.Forms.Button BT_RESET_SKT_CERTI_PARAMS;
        private System.Windows.Forms.TreeView TREE_CERTI_AS_TC;
        private System.Windows.Forms.Button BT_RUN_KR_CERTI_TEST;
        private System.Windows.Forms.Button BT_RUN_AS_CERTI_TEST;
        private Label LB_AS_CERTI_SEL_NUM;
        private System.Windows.Forms.Button BT_CERTI_AS_ALL_EXT;
        private System.Windows.Forms.Panel panel54;
        /// <summary>
        /// Second of the three GRB_MAC_CMD_ group boxes. Disabling a group box disables all
        /// controls placed inside it.
        /// </summary>
        private System.Windows.Forms.GroupBox GRB_MAC_CMD_2;
        private System.Windows.Forms.GroupBox GRB_RX_TIMING_PARAM_CONFIG_2;
        private System.Windows.Forms.NumericUpDown MAC_2_RXTIME_NUM_DELAY;
        private Label label112;
        private System.Windows.Forms.GroupBox GRB_DUTY_CYCLE_PARAM_CONFIG_2;
        private System.Windows.Forms.NumericUpDown MAC_2_DUTY_CYCLE;
        private Label label131;
        private System.Windows.Forms.GroupBox GRB_LINK_ADR_PARAM_CONFIG_2;
        private System.Windows.Forms.NumericUpDown MAC_2_LINKADR_NUM_CH_MASK;
        private System.Windows.Forms.NumericUpDown MAC_2_LINKADR_NUM_TXPOW;
        private System.Windows.Forms.NumericUpDown MAC_2_LINKADR_NUM_NB_TRANS;
        private Label label133;
        private Label label134;
        private Label label135;
        private Label label137;
        /// <summary>
        /// NUM_USER_PAYLOAD_SIZE and NUM_USER_PAYLOAD_FPORT default to 0..100 unless their ranges
        /// are changed, and both return decimals.
        /// </summary>
        private System.Windows.Forms.NumericUpDown NUM_USER_PAYLOAD_SIZE;
        private System.Windows.Forms.NumericUpDown NUM_USER_PAYLOAD_FPORT;
        private Label label138;
        private Label label139;
        private System.Windows.Forms.ComboBox CB_USER_PAYLOAD_TYPE;
        private Label label140;
        private System.Windows.Forms.GroupBox GRB_LINK_CHECK_ANS_PARAM_CONFIG_2;
        private System.Windows.Forms.NumericUpDown MAC_2_LINKCHK_NUM_GWCNT;
        private System.Windows.Forms.NumericUpDown MAC_2_LINKCHK_NUM_MARGIN;
        private Label label141;
        private Label label142;
        private System.Windows.Forms.GroupBox GRB_RX_PARAM_CONFIG_2;
        private System.Windows.Forms.NumericUpDown MAC_2_RXSET_NUM_RX2_FREQ;
        private System.Windows.Forms.ComboBox MAC_2_RXSET_CB_RX2_DR;
        private System.Windows.Forms.NumericUpDown MAC_2_RXSET_NUM_RX1_DR_OFF;
        private Label label143;
        private Label label144;
        private Label label145;
        private System.Windows.Forms.GroupBox GRB_TX_PARAM_CONFIG_2;
        private System.Windows.Forms.ComboBox MAC_2_TXSET_CB_DL_TIME;
        private System.Windows.Forms.ComboBox MAC_2_CB_MAX_EIRP;
        private System.Windows.Forms.ComboBox MAC_2_TXSET_CB_UL_TIME;
        private Label label146;
        private Label label147;
        private Label label148;
        private System.Windows.Forms.GroupBox GRB_NEW_CH_PARAM_CONFIG_2;
        private System.Windows.Forms.ComboBox MAC_2_NEWCH_CB_MODE;
        private System.Windows.Forms.NumericUpDown MAC_2_NEWCH_NUM_MIN_DR;
        private System.Windows.Forms.NumericUpDown MAC_2_NEWCH_NUM_MAX_DR;
        private System.Windows.Forms.NumericUpDown MAC_2_NEWCH_NUM_INDEX;
        private Label label149;
        private Label label150;
        private Label label151;
        private Label label152;
        private System.Windows.Forms.ComboBox CB_UTIL_GWT_MAC_CMD_2;
        private System.Windows.Forms.ComboBox CB_UTIL_EDT_MAC_CMD_2;
        private System.Windows.Forms.Panel PN_USER_PAYLOAD;
        private Label label155;
        private System.Windows.Forms.TextBox TB_USER_PAYLOAD;
        private Label LB_USER_PAYLOAD_POS;
        private System.Windows.Forms.GroupBox GRB_MAC_CMD_3;
        private System.Windows.Forms.GroupBox GRB_RX_TIMING_PARAM_CONFIG_3;
        private System.Windows.Forms.NumericUpDown MAC_3_RXTIME_NUM_DELAY;
        private Label label153;
        private System.Windows.Forms.GroupBox GRB_DUTY_CYCLE_PARAM_CONFIG_3;
        private System.Windows.Forms.NumericUpDown MAC_3_DUTY_CYCLE;
        private Label label156;
        private System.Windows.Forms.GroupBox GRB_LINK_ADR_PARAM_CONFIG_3;
        private System.Windows.Forms.NumericUpDown MAC_3_LINKADR_NUM_CH_MASK;
        private System.Windows.Forms.NumericUpDown MAC_3_LINKADR_NUM_TXPOW;
        private System.Windows.Forms.NumericUpDown MAC_3_LINKADR_NUM_NB_TRANS;
        private Label label157;
        private Label label158;
        private Label label159;
        private Label label160;
        private System.Windows.Forms.GroupBox GRB_LINK_CHECK_ANS_PARAM_CONFIG_3;
        private System.Windows.Forms.NumericUpDown MAC_3_LINKCHK_NUM_GWCNT;
        private System.Windows.Forms.NumericUpDown MAC_3_LINKCHK_NUM_MARGIN;
        private Label label175;
        private Label label176;
        private System.Windows.Forms.GroupBox GRB_RX_PARAM_CONFIG_3;
        private System.Windows.Forms.NumericUpDown MAC_3_RXSET_NUM_RX2_FREQ;
        private System.Windows.Forms.ComboBox MAC_3_RXSET_CB_RX2_DR;
        private System.Windows.Forms.NumericUpDown MAC_3_RXSET_NUM_RX1_DR_OFF;
        private Label label177;
        private Label label178;
        private Label label179;
        private System.Windows.Forms.GroupBox GRB_TX_PARAM_CONFIG_3;
        private System.Windows.Forms.ComboBox MAC_3_TXSET_CB_DL_TIME;
        private System.Windows.Forms.ComboBox MAC_3_CB_MAX_EIRP;
        private System.Windows.Forms.ComboBox MAC_3_TXSET_CB_UL_TIME;
        private Label label180;
        private Label label181;
        private Label label182;
        private System.Windows.Forms.GroupBox GRB_NEW_CH_PARAM_CONFIG_3;
        private System.Windows.Forms.ComboBox MAC_3_NEWCH_CB_MODE;
        private System.Windows.Forms.NumericUpDown MAC_3_NEWCH_NUM_MIN_DR;
        private System.Windows.Forms.NumericUpDown MAC_3_NEWCH_NUM_MAX_DR;
        private System.Windows.Forms.NumericUpDown MAC_3_NEWCH_NUM_INDEX;
        private Label label183;
        private Label label184;
        private Label label185;
        private Label label186;
        private System.Windows.Forms.ComboBox CB_UTIL_GWT_MAC_CMD_3;
        private System.Windows.Forms.ComboBox CB_UTIL_EDT_MAC_CMD_3;
        private System.Windows.Forms.Panel PN_LINK_MAC_TITLE;
        private System.Windows.Forms.Panel PN_PERF_RX2_TEST;
        private System.Windows.Forms.Panel PN_PERF_RX1;
        private System.Windows.Forms.Panel panel78;
        private System.Windows.Forms.TreeView TREE_CERTI_KR_TC;
        private Label LB_KR_CERTI_SEL_NUM;
        private System.Windows.Forms.Button BT_CERTI_KR_ALL_EXT;
        private ToolStripMenuItem projectToolStripMenuItem1;
        private ToolStripMenuItem newProjectToolStripMenuItem1;
        private ToolStripMenuItem openProjectToolStripMenuItem1;
        private ToolStripMenuItem delCurrentProjectToolStripMenuItem1;
        private ToolStripMenuItem dUTToolStripMenuItem;
        private ToolStripMenuItem newDUTToolStripMenuItem1;
        private ToolStripMenuItem delCurrentDUTToolStripMenuItem1;
        private ToolStripMenuItem projectListToolStripMenuItem1;
        private GroupBox GRB_US_CERTI_PARAMS;
        private Label LB_US_CERTI_PARAM_TITLE;
        private Panel PN_US_CERTI_2_PARAM;
        private Panel PN_US_CERTI_8_PARAM;
        private Panel PN_US_CERTI_7_PARAM;
        private Label label174;
        private Label label190;
        /// <summary>
        /// The NUM_US_CERTI_PARAM_ controls are independent NumericUpDowns, each with its own range
        /// and default Value.
        /// </summary>
        private NumericUpDown NUM_US_CERTI_PARAM_02_04_RCV_DELAY;
        private NumericUpDown NUM_US_CERTI_PARAM_07_01_RX2_FRQ_IDX;
        private Label label194;
        private Label label193;
        private NumericUpDown NUM_US_CERTI_PARAM_07_01_RX1_DR_OFS;
        private Label label191;
        private Label label192;
        private NumericUpDown NUM_US_CERTI_PARAM_08_01_RCV_DELAY;
        private Label label195;
        private Label label196;
        private CheckBox CK_SHOW_LINKMSG_WHILE_TEST;
        private GroupBox GRB_DL_CH_PARAM_CONFIG_1;
        private NumericUpDown MAC_1_DLCH_NUM_INDEX;
        private NumericUpDown MAC_1_DLCH_NUM_FREQ;
        private Label label207;
        private Label label208;
        private GroupBox GRB_DL_CH_PARAM_CONFIG_2;
        private NumericUpDown MAC_2_DLCH_NUM_INDEX;
        private NumericUpDown MAC_2_DLCH_NUM_FREQ;
        private Label label205;
        private Label label206;
        private GroupBox GRB_DL_CH_PARAM_CONFIG_3;
        private NumericUpDown MAC_3_DLCH_NUM_INDEX;
        private NumericUpDown MAC_3_DLCH_NUM_FREQ;
        private Label label209;
        private Label label210;
        private Panel PN_PERF_PER_RX;
        private Panel PN_TX_POW_1;
        private CheckBox CK_PERF_TPOW_05;
        private CheckBox CK_PERF_TPOW_03;
        private CheckBox CK_PERF_TPOW_01;
        private CheckBox CK_PERF_TPOW_04;
        private CheckBox CK_PERF_TPOW_02;
        private CheckBox CK_PERF_TPOW_00;
        private System.Windows.Forms.Label LB_PERF_TX_POWER;
        private CheckBox CK_PERF_TPOW_09;
        private CheckBox CK_PERF_TPOW_07;
        private CheckBox CK_PERF_TPOW_10;
        private CheckBox CK_PERF_TPOW_08;
        private CheckBox CK_PERF_TPOW_06;
        private CheckBox CK_PERF_TX_POW;
        private System.Windows.Forms.Label LB_PERF_TPOW_00;
        private System.Windows.Forms.Label LB_PERF_TPOW_05;
        private System.Windows.Forms.Label LB_PERF_TPOW_10;
        private System.Windows.Forms.Label LB_PERF_TPOW_04;
        private System.Windows.Forms.Label LB_PERF_TPOW_09;
        private System.Windows.Forms.Label LB_PERF_TPOW_08;
        private System.Windows.Forms.Label LB_PERF_TPOW_03;
        private System.Windows.Forms.Label LB_PERF_TPOW_07;
        private System.Windows.Forms.Label LB_PERF_TPOW_02;
        private System.Windows.Forms.Label LB_PERF_TPOW_06;
        private System.Windows.Forms.Label LB_PERF_TPOW_01;
        private ComboBox CB_US_CERTI_PARAM_07_01_RX2_DR;
        /// <summary>
        /// The per-region RX parameter triples NUM_xx_PARAM_RX_TARGET_PER, RX_PACKET_NUM and
        /// RX_TARGET_POW exist for EU, AS, KR and IN. The US triple instead uses the prefix
        /// NUM_US_CERTI_PARAM_.
        /// </summary>
        private GroupBox GRB_EU_CERTI_PARAMS;
        private Panel PN_EU_CERTI_PARAM;
        private Button BT_RESET_EU_CERTI_PARAMS;
        private Label label217;
        private Label label218;
        private Label label219;
        private NumericUpDown NUM_EU_PARAM_RX_TARGET_PER;
        private NumericUpDown NUM_EU_PARAM_RX_PACKET_NUM;
        private NumericUpDown NUM_EU_PARAM_RX_TARGET_POW;
        private Label LB_EU_CERTI_PARAM_TITLE;
        private GroupBox GRB_AS_CERTI_PARAMS;
        private Panel PN_AS_CERTI_PARAM;
        private Button BT_RESET_AS_CERTI_PARAMS;
        private Label label226;
        private Label label227;
        private Label label228;
        private NumericUpDown NUM_AS_PARAM_RX_TARGET_PER;
        private NumericUpDown NUM_AS_PARAM_RX_PACKET_NUM;
        private NumericUpDown NUM_AS_PARAM_RX_TARGET_POW;
        private Label LB_AS_CERTI_PARAM_TITLE;
        private GroupBox GRB_KR_CERTI_PARAMS;
        private Panel PN_KR_CERTI_PARAM;
        private Button BT_RESET_KR_CERTI_PARAMS;
        private Label label236;
        private Label label237;
        private Label label238;
        private NumericUpDown NUM_KR_PARAM_RX_TARGET_PER;
        private NumericUpDown NUM_KR_PARAM_RX_TARGET_POW;
        private NumericUpDown NUM_KR_PARAM_RX_PACKET_NUM;
        /// <summary>
        /// DR77 and DR63 follow the NUM_PERF_SENS_POW_CRITERIA_ naming but lie outside the DR0 to
        /// DR7 set, so name-built loops over 0 to 7 skip them.
        /// </summary>
        private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR77;
        private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR63;
        private Label LB_KR_CERTI_PARAM_TITLE;
        private Panel PN_PERF_PER_PARAM;
        private Panel PN_PERF_POWER_TEST_PARAM;
        private Panel PN_SKT_CERTI_POW_PARAM;
        /// <summary>
        /// SKT_TXPOW_MIN_ and SKT_TXPOW_MAX_ each run 0 to 7, eight of each, declared in scrambled
        /// order. Like the other min and max pairs, nothing ties a MIN to its MAX.
        /// </summary>
        private NumericUpDown SKT_TXPOW_MIN_0;
        private Label label72;
        private Label label71;
        private Label label74;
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
        private Label label76;
        private Label label240;
        private Label label75;
        private Label label230;
        private Button BT_RESET_US_CERTI_PARAMS;
        private Panel PN_CERT_PLOSS;
        private CheckBox CK_LINK_SHOW_RAW_DATA;
        private Panel PN_TX_POW_6;
        private Panel PN_PERF_TX_POWER;
        private ComboBox CB_PERF_TXPOW_DR;
        private Label label69;
        private Label label221;
        private Button BT_RESCAN_RS232;
        /// <summary>
        /// Drawing on a Panel survives only when done in its Paint handler, since anything drawn
        /// through CreateGraphics is erased at the next repaint. Calling Invalidate asks the panel
        /// to raise Paint again.
        /// </summary>
        private Panel PN_DRAW_PER;
        private CheckBox CK_SHOW_PER_WIN;
        private Label LB_PER_STAT;
        private Label label231;
        private CheckBox CK_PER_GRAPH_RX2;
        private CheckBox CK_PER_GRAPH_RX1;
        private Panel PN_DRAW_TPOW_CHIDX;
        private TabPage TAB_PERF_LBT_TEST;
        private Panel PN_GRAPH_BACK;
        private NumericUpDown NUM_PERF_PER_SCALE;
        private Label label229;
        private Panel PN_US_CERTI_PER_PARAM;
        private NumericUpDown NUM_US_CERTI_PARAM_RX_PACKET_NUM;
        private NumericUpDown NUM_US_CERTI_PARAM_RX_TARGET_PER;
        private Label label232;
        private Label label233;
        private NumericUpDown NUM_US_CERTI_PARAM_RX_TARGET_POW;
        private Label label234;
        private CheckBox CK_TPOW_AUTOSCALE;
        private Panel PN_DRAW_TPOW_PIDX;
        private CheckBox checkBox4;
        private Label label245;
        private Button BT_LINK_ANA_CFG;
        private Panel PN_PERF_TEST_CONFIG;
        /// <summary>
        /// The three CK_MAC_CMD_n_SET check boxes are declared 2, 3, 1. Each toggles independently,
        /// so any subset can be checked at once.
        /// </summary>
        private CheckBox CK_MAC_CMD_2_SET;
        private CheckBox CK_MAC_CMD_3_SET;
        private CheckBox CK_MAC_CMD_1_SET;
        private Panel PN_PERF_ED_RX2_FREQ;
        private Label label263;
        private NumericUpDown NUM_PERF_RX2_FREQ;
        private Panel PN_NEW_DUT_MAKE;
        private Panel PN_US_CERTI_BUTTONS;
        private Panel PN_AS_CERTI_BUTTONS;
        private Panel PN_SKT_CERTI_BUTTONS;
        private Panel PN_KR_CERTI_BUTTONS;
        private Panel PN_SPY_WINDOW;
        private Panel PN_TIME_WINDOW;
        private Button BT_MAKE_DUT_CTRL_TEMPLATE;
        private Panel panel3;
        private Button BT_DUT_CTRL_HELP;
        private GroupBox GRB_BEACON_FREQ_1;
        private NumericUpDown MAC_1_BEACON_FREQ_NUM;
        private Label label37;
        private GroupBox GRB_PING_SLOT_CH_REQ_1;
        private NumericUpDown MAC_1_PING_FREQ_NUM;
        private ComboBox MAC_1_PING_DR_CB;
        private Label label36;
        private Label label38;
        private GroupBox GRB_FORCE_REJOIN_REQ_1;
        private ComboBox MAC_1_FORCE_REJOIN_TYPE_CB;
        private ComboBox MAC_1_FORCE_REJOIN_DR_CB;
        private NumericUpDown MAC_1_FORCE_REJOIN_RETRY_NUM;
        private Label label62;
        private Label label99;
        private Label label165;
        private GroupBox GRB_REJOIN_SETUP_REQ_1;
        private NumericUpDown MAC_1_REJOIN_MAX_CNT_NUM;
        private NumericUpDown MAC_1_REJOIN_MAX_T_NUM;
        private Label label266;
        private Label label267;
        private NumericUpDown MAC_1_FORCE_REJOIN_PERIOD_NUM;
        private Label label239;
        private GroupBox GRB_ADR_SETUP_REQ_1;
        private NumericUpDown MAC_1_ADR_DELAY_CM_NUM;
        private NumericUpDown MAC_1_ADR_SETUP_LIMIT_NUM;
        private Label label264;
        private Label label265;
        private GroupBox GRB_ADR_SETUP_REQ_3;
        private NumericUpDown MAC_3_ADR_DELAY_CM_NUM;
        private NumericUpDown MAC_3_ADR_SETUP_LIMIT_NUM;
        private Label label268;
        private Label label269;
        private GroupBox GRB_REJOIN_SETUP_REQ_3;
        private NumericUpDown MAC_3_REJOIN_MAX_CNT_NUM;
        private NumericUpDown MAC_3_REJOIN_MAX_T_NUM;
        private Label label270;
        private Label label271;
        private GroupBox GRB_BEACON_FREQ_3;
        private NumericUpDown MAC_3_BEACON_FREQ_NUM;
        private Label label272;
        private GroupBox GRB_PING_SLOT_CH_REQ_3;
        private NumericUpDown MAC_3_PING_FREQ_NUM;
        private ComboBox MAC_3_PING_DR_CB;
        private Label label273;
        private Label label274;
        private GroupBox GRB_FORCE_REJOIN_REQ_3;
        private NumericUpDown MAC_3_FORCE_REJOIN_PERIOD_NUM;
        private Label label275;
        private ComboBox MAC_3_FORCE_REJOIN_TYPE_CB;
        private ComboBox MAC_3_FORCE_REJOIN_DR_CB;
        private NumericUpDown MAC_3_FORCE_REJOIN_RETRY_NUM;
        private Label label276;
        private Label label277;
        private Label label278;
        private GroupBox GRB_ADR_SETUP_REQ_2;
        private NumericUpDown MAC_2_ADR_DELAY_CM_NUM;
        private NumericUpDown MAC_2_ADR_SETUP_LIMIT_NUM;
        private Label label279;
        private Label label280;
        private GroupBox GRB_REJOIN_SETUP_REQ_2;
        private NumericUpDown MAC_2_REJOIN_MAX_CNT_NUM;
        private NumericUpDown MAC_2_REJOIN_MAX_T_NUM;
        private Label label281;
        private Label label282;
        private GroupBox GRB_BEACON_FREQ_2;
        private NumericUpDown MAC_2_BEACON_FREQ_NUM;
        private Label label283;
        private GroupBox GRB_PING_SLOT_CH_REQ_2;
        private NumericUpDown MAC_2_PING_FREQ_NUM;
        private ComboBox MAC_2_PING_DR_CB;
        private Label label284;
        private Label label285;
        private GroupBox GRB_FORCE_REJOIN_REQ_2;
        private NumericUpDown MAC_2_FORCE_REJOIN_PERIOD_NUM;
        private Label label286;
        private ComboBox MAC_2_FORCE_REJOIN_TYPE_CB;
        private ComboBox MAC_2_FORCE_REJOIN_DR_CB;
        private NumericUpDown MAC_2_FORCE_REJOIN_RETRY_NUM;
        private Label label287;
        private Label label288;
        private Label label289;
        private Label LB_PERF_TEST_ITEM_TITLE_DR0;
        /// <summary>
        /// The stop-power text boxes and start-power numeric boxes for DR1 to DR5 are declared in
        /// this block in mixed order. DR0 is declared earlier and DR6 and DR7 near the top.
        /// </summary>
        private System.Windows.Forms.TextBox TB_NUM_PERF_STOP_POW_DR2;
        private NumericUpDown NUM_PERF_SENS_POW_START_DR2;
        private System.Windows.Forms.TextBox TB_NUM_PERF_STOP_POW_DR1;
        private NumericUpDown NUM_PERF_SENS_POW_START_DR1;
        private System.Windows.Forms.Label LB_PERF_TEST_ITEM_TITLE_DR5;
        private System.Windows.Forms.Label LB_PERF_TEST_ITEM_TITLE_DR2;
        private System.Windows.Forms.Label LB_PERF_TEST_ITEM_TITLE_DR4;
        private System.Windows.Forms.Label LB_PERF_TEST_ITEM_TITLE_DR1;
        private System.Windows.Forms.TextBox TB_NUM_PERF_STOP_POW_DR5;
        private NumericUpDown NUM_PERF_SENS_POW_START_DR5;
        private System.Windows.Forms.TextBox TB_NUM_PERF_STOP_POW_DR4;
        private NumericUpDown NUM_PERF_SENS_POW_START_DR4;
        private System.Windows.Forms.Label LB_PERF_TEST_ITEM_TITLE_DR3;
        private System.Windows.Forms.TextBox TB_NUM_PERF_STOP_POW_DR3;
        private NumericUpDown NUM_PERF_SENS_POW_START_DR3;
        /// <summary>
        /// PN_TEST_PARMS_DR0 completes the eight DR0 to DR7 panels, the other seven being declared
        /// much earlier.
        /// </summary>
        private Panel PN_TEST_PARMS_DR0;
        private Label label301;
        private Label label299;
        private Label label300;
        private Label label298;
        private Label label297;
        private Label label296;
        private Button BT_INC_PER_START_POW;
        private Button BT_DEC_PER_START_POW;
        private Label LB_PERF_PARAM_P_CRI_TITLE;
        private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR5;
        private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR3;
        private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR4;
        private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR2;
        private NumericUpDown NUM_PERF_SENS_POW_CRITERIA_DR1;
        private System.Windows.Forms.Label label311;
        /// <summary>
        /// NUM_PERF_POW_CRI_MIN_ and MAX_ for 01 to 10 are declared here in scrambled order, with
        /// 00 declared earlier beside NUM_PERF_SENS_POW_STEP.
        /// </summary>
        private NumericUpDown NUM_PERF_POW_CRI_MAX_01;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_01;
        private System.Windows.Forms.Label label312;
        private Label label259;
        private Label label52;
        private Label label328;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_08;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_08;
        private Label label327;
        private Label label326;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_10;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_10;
        private Label label325;
        private Label label324;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_09;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_09;
        private Label label323;
        private Label label330;
        private Label label319;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_07;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_02;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_07;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_02;
        private Label label329;
        private Label label320;
        private Label label317;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_03;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_03;
        private Label label318;
        private Label label315;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_05;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_05;
        private Label label316;
        private Label label313;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_04;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_04;
        private Label label314;
        private Label label322;
        private NumericUpDown NUM_PERF_POW_CRI_MAX_06;
        private NumericUpDown NUM_PERF_POW_CRI_MIN_06;
        private Label label321;
        private Panel PN_EDT_POWERS_EXT;
        private Label LB_CONFIG_STATUS_TEXT;
        /// <summary>
        /// Each MAC_n_LINKADR_NUM_MASK_CTRL control has the default range 0..100 unless changed,
        /// independent of the matching MAC_n_LINKADR_NUM_CH_MASK.
        /// </summary>
        private NumericUpDown MAC_1_LINKADR_NUM_MASK_CTRL;
        private Label label310;
        private NumericUpDown MAC_2_LINKADR_NUM_MASK_CTRL;
        private Label label334;
        private NumericUpDown MAC_3_LINKADR_NUM_MASK_CTRL;
        private Label label335;
        private Label LB_CONFIG_STAT_TEXT;
        private Panel PN_WAIT_WINDOW;
        private System.Windows.Forms.Button BT_SETUP_CH_MASK;
        private System.Windows.Forms.CheckBox CK_LOAD_PROJECT;
        private Panel panel12;
        private Panel PN_LINK_LOG_NS_HEAD;
        private Label label354;
        private ComboBox CB_NST_TRX;
        private System.Windows.Forms.TabPage TAB_UTIL_MFG;
        /// <summary>
        /// DGRID_MFG is the grid whose six DGRID_MFG_ columns are declared earlier. The
        /// placeholder-row rule applies here too.
        /// </summary>
        private System.Windows.Forms.DataGridView DGRID_MFG;
        private System.Windows.Forms.RichTextBox RTB_MFG;
        private System.Windows.Forms.Button BT_UTIL_MFG;
        private System.Windows.Forms.Panel PN_MFG_WINDOW;
        private System.Windows.Forms.Panel PN_MFG_WINDOW_TITLE;
        private Label label31;
        private Panel PN_MFG_FLOW_IMG;
        private Panel PN_UTIL_MFG_TITLE;
        private Button BT_RUN_UTIL_MFG;
        private Button BT_UTIL_MFG_CFG;
        private CheckBox CK_ATTACH_RAW_DAT_CERTI;

        #region progress time marking
        private Panel PN_TIME_WIN;
        private Label label361;
        private Label label364;
        private Label label362;
        private Label label359;
        private Panel panel41;
        private Panel PN_TIMER_TITLE_BAR;
        private Label LB_ELAPSED_TIME_CURR_ITEM;
        private Label LB_ESTI_TIME_CURR_ITEM;
        private Label LB_ELAPSED_TIME_TOTAL;
        private Label LB_ESTI_TIME_TOTAL;
        /// <summary>
        /// A Forms Timer is not exact, with ticks typically drifting by tens of milliseconds.
        /// Counting Interval-1000 ticks therefore drifts from real time, while subtracting two
        /// DateTime or Stopwatch readings does not accumulate that error.
        /// </summary>
        private System.Windows.Forms.Timer timer_sec;
        private Label label363;
        #endregion
        private Button BT_SAVE_MFG_DATA;
        /// <summary>
        /// Same Forms Timer rules: UI-thread Tick and no ticks until enabled.
        /// </summary>
        private System.Windows.Forms.Timer timer_mfg_logging;
        /// <summary>
        /// Same ProgressBar rule as the others: a Value outside Minimum..Maximum throws.
        /// </summary>
        private System.Windows.Forms.ProgressBar PRG_MFG_RUNNING;
        private Button BT_CLEAR_MFG_RESULT;
        private System.Windows.Forms.Panel PN_MFG_FLOW_IMG_TRANSP;

        /// <summary>
        /// RB_GREEN, RB_GRAY and RB_BLUE exclude one another only if they share a parent container
        /// and AutoCheck stays enabled.
        /// </summary>
        private RadioButton RB_GREEN;
        private RadioButton RB_GRAY;
        private RadioButton RB_BLUE;
        private GroupBox GRB_ECHO_RQST_TM_CONFIG_1;
        private NumericUpDown MAC_1_ECHO_LEN;
        private Label label91;
        private GroupBox GRB_ECHO_RQST_TM_CONFIG_2;
        private NumericUpDown MAC_2_ECHO_LEN;
        private Label label365;
        private GroupBox GRB_ECHO_RQST_TM_CONFIG_3;
        private NumericUpDown MAC_3_ECHO_LEN;
        private Label label402;
        private GroupBox GRB_ENABLE_CW_TM_CONFIG_1;
        private NumericUpDown MAC_1_CW_TOUT_NUM;
        private NumericUpDown MAC_1_CW_FREQ_NUM;
        private Label label403;
        private Label label404;
        private NumericUpDown MAC_1_CW_POWR_NUM;
        private Label label405;
        private GroupBox GRB_ENABLE_CW_TM_CONFIG_2;
        private NumericUpDown MAC_2_CW_TOUT_NUM;
        private NumericUpDown MAC_2_CW_POWR_NUM;
        private NumericUpDown MAC_2_CW_FREQ_NUM;
        private Label label406;
        private Label label407;
        private Label label408;
        private GroupBox GRB_ENABLE_CW_TM_CONFIG_3;
        private NumericUpDown MAC_3_CW_TOUT_NUM;
        private NumericUpDown MAC_3_CW_POWR_NUM;
        private NumericUpDown MAC_3_CW_FREQ_NUM;
        private Label label409;
        private Label label410;
        private Label label411;
        private Button BT_DEC_PER_CRI_POW;
        private Button BT_INC_PER_CRI_POW;
        private TabPage TAB_CERTI_IN;
        private Button BT_CERTI_IN_ALL_EXT;
        private Panel PN_IN_CERTI_BUTTONS;
        private Label LB_IN_CERTI_SEL_NUM;
        private GroupBox GRB_IN_CERTI_PARAMS;
        private Panel panel17;
        /// <summary>
        /// This generically named numericUpDown1 keeps the default 0..100 range unless changed,
        /// like the other NumericUpDown fields.
        /// </summary>
        private NumericUpDown numericUpDown1;
        private Label label412;
        private Button BT_RESET_IN_CERTI_PARAMS;
        private Label LB_IN_CERTI_PARAM_TITLE;
        private Panel PN_IN_CERTI_PARAM;
        private NumericUpDown NUM_IN_PARAM_RX_TARGET_PER;
        private NumericUpDown NUM_IN_PARAM_RX_PACKET_NUM;
        private NumericUpDown NUM_IN_PARAM_RX_TARGET_POW;
        private Label label420;
        private Label label421;
        private Label label422;
        private Panel panel32;
        private Panel PN_CERTI_IN_TITLE;
        private Label label423;
        private System.Windows.Forms.Button BT_RUN_IN_CERTI_TEST;
        /// <summary>
        /// In a TreeView with CheckBoxes, checking a parent node does not check its children. Any
        /// cascade must be done by walking TreeNode.Nodes, and setting Checked inside AfterCheck
        /// raises AfterCheck again.
        /// </summary>
        private System.Windows.Forms.TreeView TREE_CERTI_IN_TC;
        #endregion //definition-of-UI-members

        #endregion //UI_members

    }
}
