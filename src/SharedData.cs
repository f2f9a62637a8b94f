using System.Windows.Forms;

/// <summary>
/// Device and chamber control state shared through static fields.
/// </summary>
public class SharedData
{
    public static string cmd = "";
    public static string CmdFname = "";
    public static string desc = "";
    /// <summary>
    /// The device line ending is a carriage return followed by a line feed.
    /// </summary>
    public static string DUT_EOL = "\r\n";
    public static string DUT_CMD = "";
    public static string DUT_CMD_POP = "";
    public static string DUT_RSP = "";
    public static string DUT_RSP_BACK = "";
    /// <summary>
    /// Flags are ints that start at 0.
    /// </summary>
    public static int ShardEn = 0;
    public static int SendDutCmd_Flag = 0;
    public static int SendDutCmd_POP_Flag = 0;
    public static int SendDutRsp_Flag = 0;
    public static int cmd_type = 0;
    public static string DUT_COMP = ""; // 'DUT Control PORT Number
    public static string DUT_BAUD = ""; // 'DUT Control PORT Baudrate
    public static int DutCtrlConnected_Flag = 0; // 'DUT control port open flag
    public static int DUTShellPop_Flag = 0; // 'DUT shell popup enable
    public static int DUTShellPopClosed_Flag = 0; // 'DUT shell popup block
    public static string CHAMBER_COMP = ""; // 'Chamber PORT Number
    public static string CHAMBER_BAUD = ""; // 'Chamber PORT Baudrate
    public static int ChmbCtrlConnected_Flag = 0; // 'Chamber control port open flag
    public static int ChmbShellPop_Flag = 0; // 'Chamber shell popup enable
    public static PictureBox PB_SCREEN = new PictureBox();
    public static CheckBox CK_SHOW_RMON = new CheckBox();
    /// <summary>
    /// IND starts as the text NULL, not as a null reference.
    /// </summary>
    public static string IND = "NULL";
    public static int gMyManualPage = 1;
    public static int MAX_MAN_PAGES = 0;
    public static int num_dut_ref_act;
    /// <summary>
    /// dut_ref_act and manual_titles are null until assigned.
    /// </summary>
    public static string[] dut_ref_act;
    public static string[] manual_titles;
}
