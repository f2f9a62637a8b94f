/*
 * Command-script helper bound to one script editor of the main form. Form1 makes two: one for the
 * tester's remote-command script (RTB_SEND_CMD, made with the tester link rmt) and one for the DUT
 * control script (RTB_DUT_CMD_WIN, made without it). A script is a plain text file, one command a
 * line: a line holding '#' is a comment, "SLEEP n" pauses n ms, "START_FOR n" ... "END_FOR" repeats
 * the lines between them. In a tester script "R<cmd" (or a bare cmd) goes to the tester and
 * "D<cmd" to the DUT; a DUT script line is a DUT command that must appear in column 1 of the
 * command grid filled from the user's DUT command file (Form1.load_dut_ctrl_file). Lines are
 * checked by the verify methods of Module1. A DUT command goes out on the serial port with the
 * line ending chosen by gDutCmdEolType; the reply is polled with ReadExisting, and both are handed
 * to the DUT monitor window through SharedData (DUT_CMD with SendDutCmd_Flag, DUT_RSP).
 * The class also holds the reference command names that index the command grid rows and the two
 * tester script templates.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace PritaVel
{
    public class scripter
    {
        #region DUT reference commands
        // The names the tester asks for (READ:CERT:DUT_CTRL?) and the keys of the [CMDS] section of
        // a DUT command file. Row i of the command grid stands for lora_dut_ref_cmd[i].
        public readonly string DUT_CMD_SET_CALSS_A = "set_class_a";
        public readonly string DUT_CMD_SET_CALSS_B = "set_class_b";
        public readonly string DUT_CMD_SET_CALSS_C = "set_class_c";
        public readonly string DUT_CMD_SET_UL_CYCLE_OFF = "set_ul_cycle_off";
        public readonly string DUT_CMD_SET_UL_CYCLE_ON = "set_ul_cycle_on";
        public readonly string DUT_CMD_SET_ACTIVATION = "set_activation";
        public readonly string DUT_CMD_SET_APP_KEY = "set_app_key";
        public readonly string DUT_CMD_SET_DEV_EUI = "set_dev_eui";
        public readonly string DUT_CMD_SET_APP_EUI = "set_app_eui";
        public readonly string DUT_CMD_SET_APPS_KEY = "set_apps_key";
        public readonly string DUT_CMD_SET_NWKS_KEY = "set_nwks_key";
        public readonly string DUT_CMD_SET_DEV_ADDR = "set_dev_addr";
        public readonly string DUT_CMD_RESET_DEVICE = "reset_device";
        public readonly string DUT_CMD_DO_PSEUDO_JOIN = "do_pseudo_join";
        public readonly string DUT_CMD_SET_ADR_EN = "set_adr_en";
        public readonly string DUT_CMD_SET_ADR_DIS = "set_adr_dis";
        public readonly string DUT_CMD_SET_DR_0 = "set_dr0";
        public readonly string DUT_CMD_SET_DR_1 = "set_dr1";
        public readonly string DUT_CMD_SET_DR_2 = "set_dr2";
        public readonly string DUT_CMD_SET_DR_3 = "set_dr3";
        public readonly string DUT_CMD_SET_DR_4 = "set_dr4";
        public readonly string DUT_CMD_SET_DR_5 = "set_dr5";
        public readonly string DUT_CMD_SET_RTR_NUM = "set_rtr_num";
        public readonly string DUT_CMD_SEND_DATA_CFM = "send_data_cfm";
        public readonly string DUT_CMD_SEND_DATA_UNCFM = "send_data_uncfm";
        public readonly string DUT_CMD_SEND_DATA_CMAX = "send_data_cfmax";
        public readonly string DUT_CMD_SEND_DATA_UMAX = "send_data_uncfmax";
        public readonly string DUT_CMD_SEND_LINK_CHECK_REQ = "send_link_check_req";
        public readonly string DUT_CMD_SEND_DEV_TIME_REQ = "send_dev_time_req";
        public readonly string DUT_CMD_START_NS_TX = "start_ns_tx";
        public readonly string DUT_CMD_START_NS_RX = "start_ns_rx";
        public readonly string DUT_CMD_GET_NUM_PKTS_RX = "get_num_pkts_rx";
        public readonly string DUT_CMD_RST_NUM_PKTS_RX = "reset_num_pkts_rx";
        public readonly string DUT_CMD_WAIT = "wait";

        /// <summary>
        /// The readers stop at the "dummy" entry, so the grid gets one row per name before it.
        /// </summary>
        public string[] lora_dut_ref_cmd;
        public int NUM_LORA_DUT_REF_CMD;

        /// <summary>
        /// The DUT command template file written by the Template menu, in the working folder.
        /// </summary>
        public readonly string DUT_CTRL_TEMP_FANME = "DUT_CTRL_TEMPLATE.ini";
        #endregion

        #region Line endings
        // The EOL key of a DUT command file ("n", "r", "rn", "nr") picks the type; EOL_CHAR[type]
        // is written after every DUT command.
        public readonly int EOL_TYPE_n = 0;
        public readonly int EOL_TYPE_r = 1;
        public readonly int EOL_TYPE_rn = 2;
        public readonly int EOL_TYPE_nr = 3;
        public readonly string[] EOL_CHAR = { "\n", "\r", "\r\n", "\n\r" };
        public int gDutCmdEolType = 0;
        #endregion

        #region Tester script templates
        public readonly string[] RWC5020_USAGE_1_PERF =
        {
            "# PER of the DUT at RX1, three runs",
            "CONF:TESTER_MODE EDT",
            "CONF:SCREEN SENSITIVITY",
            "CONF:SENSITIVITY:RX_WINDOW RX1",
            "CONF:RF:TX_POW -100",
            "START_FOR 3",
            "EXEC:LINK:RUN",
            "SLEEP 5000",
            "READ:SENSITIVITY:LAST_PER?",
            "EXEC:LINK:STOP",
            "END_FOR",
        };
        public int RWC5020_USAGE_1_PERF_NUM;

        public readonly string[] RWC5020_USAGE_2_NST_LORA =
        {
            "# LoRa packets sent by the tester (non-signalling)",
            "CONF:TESTER_MODE NST_TX",
            "CONF:RF:FREQ 868.1",
            "CONF:RF:TX_POW -60",
            "CONF:NST:TX:MODULATION LORA",
            "CONF:NST:TX:BW 125",
            "CONF:NST:TX:SF SF7",
            "CONF:NST:TX:PAYLOAD_SIZE 16",
            "CONF:NST:TX:REPEAT_NUM 10",
            "EXEC:NST:TX:RUN",
            "SLEEP 3000",
            "READ:NST:TX:STATUS?",
            "EXEC:NST:TX:STOP",
        };
        public int RWC5020_USAGE_2_NST_LORA_NUM;
        #endregion

        public SerialPort SerialPort;
        public RichTextBox Rtb_cmds;
        public DataGridView DgCmdList;

        private dorribexRmt rmt;
        private RichTextBox Rtb_rsp;
        private RichTextBox Rtb_line_num;
        private RichTextBox Rtb_log;
        private TextBox Tb_fname;
        private TextBox Tb_cmd_line;
        private NumericUpDown Num_line;

        /// <summary>
        /// The helper made without a tester link, i.e. the DUT one: "D&lt;" lines of a tester script
        /// go out through it, on its port and with its line ending.
        /// </summary>
        private static scripter dut_cmdr;

        /// <summary>
        /// The tester-script helper. rtb_cmds is the script, rtb_rsp gets the verify result,
        /// rtb_line_num the line numbers, rtb_log the replies of lines sent one by one; tb_fname
        /// shows the script file name, tb_cmd_line the line chosen by num_line. The port combo
        /// boxes, the connect button and the last number are taken as Form1 passes them; the
        /// form opens the port itself.
        /// </summary>
        public scripter(dorribexRmt rmt, RichTextBox rtb_cmds, RichTextBox rtb_rsp, RichTextBox rtb_line_num,
            RichTextBox rtb_log, TextBox tb_fname, TextBox tb_cmd_line, DataGridView dg_cmd_list,
            NumericUpDown num_line, SerialPort serial_port, ComboBox cb_port, ComboBox cb_baud, Button bt_con, int opt)
        {
            this.rmt = rmt;
            init(rtb_cmds, rtb_rsp, rtb_line_num, rtb_log, tb_fname, tb_cmd_line, dg_cmd_list, num_line, serial_port);
        }

        /// <summary>
        /// The DUT-script helper, with the same controls as above and no tester link.
        /// </summary>
        public scripter(RichTextBox rtb_cmds, RichTextBox rtb_rsp, RichTextBox rtb_line_num,
            RichTextBox rtb_log, TextBox tb_fname, TextBox tb_cmd_line, DataGridView dg_cmd_list,
            NumericUpDown num_line, SerialPort serial_port, ComboBox cb_port, ComboBox cb_baud, Button bt_con, int opt)
        {
            init(rtb_cmds, rtb_rsp, rtb_line_num, rtb_log, tb_fname, tb_cmd_line, dg_cmd_list, num_line, serial_port);
            dut_cmdr = this;
        }

        private void init(RichTextBox rtb_cmds, RichTextBox rtb_rsp, RichTextBox rtb_line_num,
            RichTextBox rtb_log, TextBox tb_fname, TextBox tb_cmd_line, DataGridView dg_cmd_list,
            NumericUpDown num_line, SerialPort serial_port)
        {
            Rtb_cmds = rtb_cmds;
            Rtb_rsp = rtb_rsp;
            Rtb_line_num = rtb_line_num;
            Rtb_log = rtb_log;
            Tb_fname = tb_fname;
            Tb_cmd_line = tb_cmd_line;
            DgCmdList = dg_cmd_list;
            Num_line = num_line;
            SerialPort = serial_port;

            lora_dut_ref_cmd = new string[]
            {
                DUT_CMD_SET_CALSS_A, DUT_CMD_SET_CALSS_B, DUT_CMD_SET_CALSS_C,
                DUT_CMD_SET_UL_CYCLE_OFF, DUT_CMD_SET_UL_CYCLE_ON, DUT_CMD_SET_ACTIVATION,
                DUT_CMD_SET_APP_KEY, DUT_CMD_SET_DEV_EUI, DUT_CMD_SET_APP_EUI, DUT_CMD_SET_APPS_KEY,
                DUT_CMD_SET_NWKS_KEY, DUT_CMD_SET_DEV_ADDR, DUT_CMD_RESET_DEVICE, DUT_CMD_DO_PSEUDO_JOIN,
                DUT_CMD_SET_ADR_EN, DUT_CMD_SET_ADR_DIS,
                DUT_CMD_SET_DR_0, DUT_CMD_SET_DR_1, DUT_CMD_SET_DR_2, DUT_CMD_SET_DR_3, DUT_CMD_SET_DR_4, DUT_CMD_SET_DR_5,
                DUT_CMD_SET_RTR_NUM, DUT_CMD_SEND_DATA_CFM, DUT_CMD_SEND_DATA_UNCFM,
                DUT_CMD_SEND_DATA_CMAX, DUT_CMD_SEND_DATA_UMAX,
                DUT_CMD_SEND_LINK_CHECK_REQ, DUT_CMD_SEND_DEV_TIME_REQ,
                DUT_CMD_START_NS_TX, DUT_CMD_START_NS_RX, DUT_CMD_GET_NUM_PKTS_RX, DUT_CMD_RST_NUM_PKTS_RX,
                DUT_CMD_WAIT,
                "dummy",
            };
            NUM_LORA_DUT_REF_CMD = lora_dut_ref_cmd.Length;
            RWC5020_USAGE_1_PERF_NUM = RWC5020_USAGE_1_PERF.Length;
            RWC5020_USAGE_2_NST_LORA_NUM = RWC5020_USAGE_2_NST_LORA.Length;
        }

        #region Verify
        public int verify_dut_cmd(string cmd, DataGridView DGRID_DUT_CMD)
        {
            return Module1.verify_dut_cmd(cmd, DGRID_DUT_CMD);
        }

        public int verify_dut_cmd_2(string DUT_CMD, DataGridView DGRID_DUT_CMD)
        {
            return Module1.verify_dut_cmd_2(DUT_CMD, DGRID_DUT_CMD);
        }

        public int verify_rwc_cmd_2(string RmtCmd)
        {
            return Module1.verify_rwc_cmd_2(RmtCmd);
        }

        /// <summary>
        /// Checks every line of the script: cmd_type 0 as a tester script ("D&lt;" lines against
        /// the command grid, the others as tester commands), 1 as a DUT script. Each wrong line is
        /// listed in the result box as "Err #:n" (1-based) with what is wrong where the code tells
        /// it. The line selector then shows its line again.
        /// </summary>
        public void verify_cmd_and_show_result(int cmd_type)
        {

            int i, x;
            string[] tmp_stra;
            int no_row;

            string cmd = null;


            if (Rtb_cmds.Text.Length == 0)
            {
                return;
            }

            tmp_stra = Rtb_cmds.Lines;
            no_row = tmp_stra.Length;

            i = 0;
            x = 0;

            int mycmd_num;

            mycmd_num = 0;
            for (i = 0; i < no_row; i++)
            {
                if (cmd_type == 0)
                {
                    if (tmp_stra[i].Contains("D<"))
                    {
                        x = Module1.verify_dut_cmd_2(tmp_stra[i], DgCmdList);
                    }
                    else
                    {
                        x = Module1.verify_rwc_cmd_2(tmp_stra[i]);
                    }
                }


                if (cmd_type == 1)
                {
                    x = Module1.verify_dut_cmd(tmp_stra[i], DgCmdList);
                }


                // Codes that are not listed leave the text empty.
                if (x != 0) //wrong result
                {
                    string temp = "";
                    if (x == 3)
                    {
                        temp = "CONF HAS NO PARAMS";
                    }
                    else if (x == 2)
                    {
                        temp = "CONF HAS INCORRECT PARAMS";
                    }
                    else if (x == 5)
                    {
                        temp = "READ INCORRECT";
                    }
                    else if (x == 10)
                    {
                        temp = "EXEC";
                    }
                    else if (x == 1)
                    {
                        temp = "SLEEP";
                    }
                    else if (x == -1)
                    {
                        temp = "UNKOWN";
                    }

                    cmd = temp;
                    mycmd_num++;

                    Rtb_rsp.AppendText("Err #:" + (i + 1).ToString() + " " + cmd + "\n");
                }



            }

            ctrl_cmd_indexing_showing();
        }
        #endregion

        #region Line selector and line numbers
        /// <summary>
        /// Returns the first visible line as X and the last visible line as Y, found from the
        /// characters at the top-left and bottom-right corners of the client area.
        /// </summary>
        private static Point get_first_last_line_nums(RichTextBox myRTB)
        {
            Point pos = new Point(0, 0);
            int firstLine = myRTB.GetLineFromCharIndex(myRTB.GetCharIndexFromPosition(pos));
            pos.X = myRTB.ClientRectangle.Width;
            pos.Y = myRTB.ClientRectangle.Height;
            int lastLine = myRTB.GetLineFromCharIndex(myRTB.GetCharIndexFromPosition(pos));
            return new Point(firstLine, lastLine);
        }

        public void ctrl_cmd_indexing_showing()
        {
            if (Rtb_cmds.Text.Length > 0)
            {
                string[] lines = Rtb_cmds.Lines;
                Point visible = get_first_last_line_nums(Rtb_cmds);
                int lastLine = visible.Y;
                // Clamps the numeric selector so it cannot point past the last visible line. It then
                // shows that line's text, using the selector as a 1-based line number.
                if (lastLine < Num_line.Value - 1)
                    Num_line.Value = lastLine + 1;
                Tb_cmd_line.Text = lines[(int)Num_line.Value - 1];
            }
        }

        private void updateNumberLabel(RichTextBox Rtb_Scr, RichTextBox RTB_LINES)
        {
            int first_index, linenum;
            Point pt;
            pt = get_first_last_line_nums(Rtb_Scr);
            first_index = pt.X;
            linenum = pt.Y;

            RTB_LINES.Text = "";

            for (int i = first_index; i <= linenum; i++)
            {
                // Line numbers are shown 1-based for the visible range from first_index to
                // linenum.
                RTB_LINES.Text = RTB_LINES.Text + (i + 1) + "\n";

            }
        }


        public void calc_line_num_of_script()
        {
            Point ptoffset;
            int tmp_y;

            ptoffset = Rtb_cmds.GetPositionFromCharIndex(0);

            // Only the remainder of the first line's offset within a 15-pixel line height is kept.
            // This keeps the number column lined up with partly scrolled lines, and it assumes
            // 15-pixel lines.
            tmp_y = ptoffset.Y % 15;

            ptoffset = new Point(0, tmp_y);

            Rtb_line_num.Location = ptoffset;
            updateNumberLabel(Rtb_cmds, Rtb_line_num);



        }
        #endregion

        #region Sending
        /// <summary>
        /// Sends one tester-script line by itself. Comments, pauses, loop markers and a single
        /// space are ignored, and lines that fail the check are dropped without a message.
        /// </summary>
        public void send_rwc_rmt_cmd(string RMT_CMD)
        {
            if (RMT_CMD.Length > 0)
            {
                int verify_result = 0;
                if ((!RMT_CMD.Contains("#")) && (!RMT_CMD.Contains("SLEEP") && (!RMT_CMD.Contains("START_FOR")) && (!RMT_CMD.Contains("END_FOR")) && (!RMT_CMD.Equals(" "))))
                {
                    if (RMT_CMD.Contains("D<"))
                    {
                        verify_result = Module1.verify_dut_cmd_2(RMT_CMD, DgCmdList);
                    }
                    else
                    {
                        verify_result = Module1.verify_rwc_cmd_2(RMT_CMD);
                    }


                    if (verify_result == 0)
                    {

                        parse_and_send_line_command(RMT_CMD, Rtb_log);
                    }

                }
            }
        }

        /// <summary>
        /// Splits on "&lt;". "R&lt;cmd" and a line with no "&lt;" go to the tester; "D&lt;cmd" goes to
        /// the DUT through the DUT helper, its reply shown in RTB. Only the text between the first
        /// and second "&lt;" is used. Any other prefix sends nothing.
        /// </summary>
        public void parse_and_send_line_command(string line_cmd, RichTextBox RTB)
        {
            if (line_cmd.Length == 0) return;

            string[] words = line_cmd.Split("<".ToCharArray());
            string cmd = "";
            if (words.Length > 1)
            {
                cmd = words[1];
                if (words[0].Equals("R"))
                {
                    rmt.query_remote_cmd(cmd);
                }
                else if (words[0].Equals("D"))
                {
                    if (dut_cmdr != null)
                        dut_cmdr.send_dut_ctrl_cmd(cmd, RTB);
                }
            }
            else
            {
                cmd = words[0];
                rmt.query_remote_cmd(cmd);
            }
        }

        /// <summary>
        /// Writes cmd and EOL_CHAR[gDutCmdEolType] to the port, echoes cmd in RTB (brown) and hands
        /// it to the DUT monitor (SharedData.DUT_CMD, SendDutCmd_Flag 1). The reply is polled as
        /// Form1.send_seiral_dut_cmd does: every 500 ms, six times at most, and the first
        /// non-empty ReadExisting is the reply, shown in RTB (orange) and stored in DUT_RSP and
        /// DUT_RSP_BACK. Nothing is sent while the port is closed or cmd is empty. RTB is written on
        /// its own thread (appCtrl.OnUi), as the DUT script thread calls this too.
        /// </summary>
        public void send_dut_ctrl_cmd(string cmd, RichTextBox RTB)
        {
            if (cmd.Length == 0 || !SerialPort.IsOpen) return;

            try
            {
                SerialPort.Write(cmd + EOL_CHAR[gDutCmdEolType]);
            }
            catch (Exception)
            {
                return;
            }

            appCtrl.OnUi(RTB, () =>
            {
                RTB.SelectionColor = Color.Brown;
                RTB.AppendText(cmd + "\n");
                RTB.SelectionColor = Color.Orange;
            });
            SharedData.DUT_CMD = cmd + "\n"; SharedData.SendDutCmd_Flag = 1;

            string rsp = "";
            int to_cnt = 5;
            do
            {
                Thread.Sleep(500);
                try
                {
                    rsp = SerialPort.ReadExisting();
                }
                catch (Exception) { rsp = ""; }
            } while (rsp.Length == 0 && to_cnt-- > 0);

            SharedData.DUT_RSP = rsp; SharedData.DUT_RSP_BACK = rsp;
            appCtrl.OnUi(RTB, () =>
            {
                if (rsp.Length != 0)
                {
                    RTB.AppendText(rsp);
                }
                RTB.ScrollToCaret();
            });
        }
        #endregion

        #region Script files
        /// <summary>
        /// Asks for a script file, offering the name in the file-name box, and loads it line by
        /// line. Lines are re-joined with "\n", so CRLF files come in with LF only and the text
        /// ends with a newline.
        /// </summary>
        public void open_cmdr_file()
        {
            OpenFileDialog dlg = null;
            string fLine;
            StreamReader f = null;
            fLine = null;

            dlg = new OpenFileDialog();
            dlg.DefaultExt = "txt";
            dlg.Filter = "Command file|*.txt";
            dlg.Title = "select a Commands File";
            dlg.FileName = Tb_fname.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (!dlg.FileName.Equals(""))
                {

                    Rtb_cmds.Clear(); //clear all data in the script box

                    f = File.OpenText(dlg.FileName);
                    Tb_fname.Text = dlg.FileName;


                    fLine = "";

                    while ((fLine = f.ReadLine()) != null)
                    {

                        // Lines are appended one at a time, so TextChanged runs for every line.
                        Rtb_cmds.Text = Rtb_cmds.Text + fLine + "\n";

                    }
                    f.Close();

                }
            }
        }

        /// <summary>
        /// Saves the script as plain text (colours are not kept) and shows the file name.
        /// </summary>
        public void save_cmdr_file()
        {
            SaveFileDialog dlg = null;

            dlg = new SaveFileDialog();
            dlg.Filter = "txt Files|*.txt";
            dlg.Title = "select download file";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                Rtb_cmds.SaveFile(dlg.FileName, RichTextBoxStreamType.PlainText);
                Tb_fname.Text = dlg.FileName;
            }
        }
        #endregion
    }
}
