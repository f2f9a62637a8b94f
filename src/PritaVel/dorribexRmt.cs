/*
 * Remote control of the tester instrument (Form1's rmt). Commands are text lines: "*IDN?",
 * "*SERIAL?", "CONF:<path> <value>", "READ:<path>?" and "EXEC:<path>", each sent with a "\n" and
 * answered by one line ending in "\r\n". Over LAN (cmdPath 0) a line goes as one UDP datagram to
 * port 5001 of the tester through rwcSock1, rwcSock2 or rwcSock3, which init_socket opens; over
 * RS232 (cmdPath 1) it goes through the serial port given to the constructor. Commands and
 * replies are written to the spy box, brown and orange (option queries are left out). The tester
 * sends its screen as a BMP file in one or more datagrams. The class also holds the host network
 * adapter found by listup_nic_adapter, the IP-scan socket, the gateway listener state for the UDP
 * packet forwarder (port 1700) and the command strings the test code sends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace PritaVel
{
    public class dorribexRmt
    {
        #region Command_Strings
        // CONF commands carry their value after a space: a string ending in a path gets
        // " <value>" (or " <slot> <value>" for the per-slot MAC settings) from the caller, one
        // that already ends in a value is sent as it is. READ commands end in "?".
        public readonly string lora_read_idn = "*IDN?";
        public readonly string lora_read_serial = "*SERIAL?";
        public readonly string lora_read_option_demo = "READ:SYSTEM:OPTION:DEMO?";
        public readonly string lora_conf_remote_lock = "CONF:REMOTE:LOCK ON";
        public readonly string lora_conf_tester_mode_edt = "CONF:TESTER_MODE EDT";
        public readonly string lora_conf_tester_mode_gwt = "CONF:TESTER_MODE GWT";

        public readonly string lora_conf_move_scr_link = "CONF:SCREEN LINK";
        public readonly string lora_conf_move_scr_pow_time = "CONF:SCREEN POW_TIME";
        public readonly string lora_conf_move_scr_pow_ch = "CONF:SCREEN POW_CH";
        public readonly string lora_conf_move_scr_sens = "CONF:SCREEN SENSITIVITY";

        public readonly string conf_prot_activate_otaa = "CONF:PROTOCOL:ACTIVATION OTAA";
        public readonly string conf_prot_activate_abp = "CONF:PROTOCOL:ACTIVATION ABP";
        public readonly string lora_conf_check_eui_yes = "CONF:PROTOCOL:CHECK_EUI YES";
        public readonly string lora_conf_check_eui_no = "CONF:PROTOCOL:CHECK_EUI NO";
        public readonly string lora_conf_prot_set_test_mode_on = "CONF:PROTOCOL:TEST_MODE ON";
        public readonly string lora_conf_prot_set_test_mode_off = "CONF:PROTOCOL:TEST_MODE OFF";
        public readonly string lora_conf_period_ul_cfm = "CONF:PROTOCOL:PERIODIC_UPLINK CONFIRMED";
        public readonly string lora_prot_read_act_stat = "READ:LINK:ACTIVATION_STATUS?";

        public readonly string lora_conf_rf_pow = "CONF:RF:TX_POW";
        public readonly string lora_conf_rf_freq = "CONF:RF:FREQ";
        public readonly string lora_conf_rf_pathloss = "CONF:RF:PATH_LOSS";
        public readonly string lora_conf_rf_path_loss = "CONF:RF:PATH_LOSS";
        public readonly string lora_conf_pow_dr = "CONF:POWER:DR";

        // Link: run, stop and the link message log.
        public readonly string lora_exec_link_run = "EXEC:LINK:RUN";
        public readonly string lora_exec_link_stop = "EXEC:LINK:STOP";
        public readonly string lora_exec_link_msg_start = "EXEC:LINK:MSG_START";
        public readonly string lora_exec_link_msg_clr = "EXEC:LINK:MSG_CLEAR";
        public readonly string lora_read_link_msg = "READ:LINK:LINK_MSG?";
        public readonly string lora_read_link_status = "READ:LINK:STATUS?";

        // MAC commands: "<cmd> <slot> <value>"; the instant MAC command takes "<slot> <name>".
        public readonly string lora_conf_link_num_of_cmd = "CONF:LINK:NUM_OF_CMD";
        public readonly string lora_conf_link_mac_type = "CONF:LINK:MAC_TYPE";
        public readonly string lora_conf_link_mac_field = "CONF:LINK:MAC_FIELD";
        public readonly string lora_exec_link_mac_send = "EXEC:LINK:MAC_SEND";
        public readonly string lora_conf_link_inst_mac_cmd = "CONF:LINK:INSTANT_MAC_CMD";
        public readonly string lora_conf_link_adr_dr = "CONF:LINK:ADR_DR";
        public readonly string lora_conf_link_adr_tx_pow = "CONF:LINK:ADR_TXPOW";
        public readonly string lora_conf_link_adr_nb_trans = "CONF:LINK:ADR_NB_TRANS";
        public readonly string lora_conf_link_adr_ch_mask = "CONF:LINK:ADR_CH_MASK";
        public readonly string lora_conf_link_adr_mask_ctrl = "CONF:LINK:ADR_CH_MASK_CTRL";
        public readonly string lora_conf_link_max_duty_cycle = "CONF:LINK:MAX_DUTY_CYCLE";
        // These three go with a MAC slot, so they are the LINK settings, not the PROTOCOL ones.
        public readonly string lora_conf_prot_rx1_dr_offset = "CONF:LINK:RX1_DR_OFFSET";
        public readonly string lora_conf_prot_rx2_freq = "CONF:LINK:RX2_FREQ";
        public readonly string lora_conf_prot_rx2_dr = "CONF:LINK:RX2_DR";
        public readonly string lora_conf_link_max_eirp = "CONF:LINK:MAX_EIRP";
        public readonly string lora_conf_link_ul_dwell_time = "CONF:LINK:UL_DWELL_TIME";
        public readonly string lora_conf_link_dl_dwell_time = "CONF:LINK:DL_DWELL_TIME";
        public readonly string lora_conf_link_new_ch_mode = "CONF:LINK:NEW_CH_MODE";
        public readonly string lora_conf_link_new_ch_idx = "CONF:LINK:NEW_CH_INDEX";
        public readonly string lora_conf_link_new_ch_max_dr = "CONF:LINK:NEW_CH_MAX_DR";
        public readonly string lora_conf_link_new_ch_min_dr = "CONF:LINK:NEW_CH_MIN_DR";
        public readonly string lora_conf_link_rx_rcv_delay = "CONF:LINK:RECEIVE_DELAY";
        public readonly string lora_conf_link_dl_ch_idx = "CONF:LINK:DL_CH_INDEX";
        public readonly string lora_conf_link_dl_ch_freq = "CONF:LINK:DL_CH_FREQ";
        public readonly string lora_conf_link_echo_tm_len = "CONF:LINK:ECHO_LEN";
        public readonly string lora_conf_link_echo_tm_pl = "CONF:LINK:ECHO_PAYLOAD";
        public readonly string lora_conf_link_cw_timeout = "CONF:LINK:CW_TIMEOUT";
        public readonly string lora_conf_link_cw_freq = "CONF:LINK:CW_FREQ";
        public readonly string lora_conf_link_cw_pow = "CONF:LINK:CW_POW";
        public readonly string lora_conf_link_beacon_freq = "CONF:LINK:BEACON_FREQ";
        public readonly string lora_conf_link_ping_freq = "CONF:LINK:PING_FREQ";
        public readonly string lora_conf_link_ping_dr = "CONF:LINK:PING_DR";
        public readonly string lora_conf_link_rejoin_dr = "CONF:LINK:REJOIN_DR";
        public readonly string lora_conf_link_rejoin_type = "CONF:LINK:REJOIN_TYPE";
        public readonly string lora_conf_link_rejoin_retry = "CONF:LINK:REJOIN_RETRY";
        public readonly string lora_conf_link_rejoin_period = "CONF:LINK:REJOIN_PERIOD";
        public readonly string lora_conf_link_rejoin_max_time_n = "CONF:LINK:REJOIN_MAX_TIME_N";
        public readonly string lora_conf_link_rejoin_max_cnt_n = "CONF:LINK:REJOIN_MAX_CNT_N";
        public readonly string lora_conf_link_adr_limit_exp = "CONF:LINK:ADR_LIMIT_EXP";
        public readonly string lora_conf_link_adr_dly_exp = "CONF:LINK:ADR_DELAY_EXP";

        // Certification.
        public readonly string lora_conf_certi_tx_pow = "CONF:CERT:TX_POW";
        public readonly string lora_conf_certi_per = "CONF:CERT:PER";
        public readonly string lora_conf_certi_num_packet = "CONF:CERT:NUM_PACKET";
        public readonly string lora_conf_certi_rcv_delay = "CONF:CERT:RECEIVE_DELAY";
        public readonly string lora_conf_certi_rx1_dr_ofs = "CONF:CERT:RX1_DR_OFFSET";
        public readonly string lora_conf_certi_rx2_dr = "CONF:CERT:RX2_DR";
        public readonly string lora_conf_certi_rx2_dr0 = "CONF:CERT:RX2_DR 0";
        public readonly string lora_conf_certi_rx2_dr1 = "CONF:CERT:RX2_DR 1";
        public readonly string lora_conf_certi_rx2_dr2 = "CONF:CERT:RX2_DR 2";
        public readonly string lora_conf_certi_rx2_dr3 = "CONF:CERT:RX2_DR 3";
        public readonly string lora_conf_certi_rx2_dr4 = "CONF:CERT:RX2_DR 4";
        public readonly string lora_conf_certi_rx2_dr5 = "CONF:CERT:RX2_DR 5";
        public readonly string lora_conf_certi_rx2_freq_idx = "CONF:CERT:RX2_FREQ_INDEX";
        public readonly string lora_conf_certi_cri_min_pow = "CONF:CERT:CRITERIA_MIN_POW";
        public readonly string lora_conf_certi_cri_max_pow = "CONF:CERT:CRITERIA_MAX_POW";
        public readonly string lora_conf_certi_adr_pow = "CONF:CERT:ADR_POW";
        public readonly string lora_conf_certi_stop = "CONF:CERT:STOP ON";
        public readonly string lora_read_certi_status = "READ:CERT:STATUS?";
        public readonly string lora_read_certi_verdict = "READ:CERT:VERDICT?";
        public readonly string lora_read_certi_reason = "READ:CERT:REASON?";

        // Sensitivity (PER) sweep.
        public readonly string lora_conf_sens_start_pow = "CONF:SENSITIVITY:START_POW";
        public readonly string lora_conf_sens_num_pow = "CONF:SENSITIVITY:NUM_POW";
        public readonly string lora_conf_sens_packet_num = "CONF:SENSITIVITY:PACKET_NUM";
        public readonly string lora_conf_sens_step_pow = "CONF:SENSITIVITY:STEP_POW";
        public readonly string lora_conf_sens_target_per = "CONF:SENSITIVITY:TARGET_PER";
        public readonly string lora_conf_sens_rx2_freq = "CONF:SENSITIVITY:RX2_FREQ";
        public readonly string lora_conf_sens_rxwin_rx1 = "CONF:SENSITIVITY:RX_WINDOW RX1";
        public readonly string lora_conf_sens_rxwin_rx2 = "CONF:SENSITIVITY:RX_WINDOW RX2";
        public readonly string lora_conf_sens_rxwin_rx12 = "CONF:SENSITIVITY:RX_WINDOW RX1_RX2";
        public readonly string lora_exec_sens_run = "EXEC:SENSITIVITY:RUN";
        public readonly string lora_exec_sens_stop = "EXEC:SENSITIVITY:STOP";
        public readonly string lora_read_sens_status = "READ:SENSITIVITY:STATUS?";
        public readonly string lora_read_sens_progress = "READ:SENSITIVITY:PROGRESS?";
        public readonly string lora_read_sens_level = "READ:SENSITIVITY:LEVEL?";

        // Non-signalling and manufacturing tests.
        public readonly string lora_conf_nst_tx_t_intv = "CONF:NST:TX:TX_INTERVAL";
        public readonly string lora_conf_nst_mfg_run = "CONF:NST:MFG:RUN ON";
        public readonly string lora_read_nst_mfg_stop = "READ:NST:MFG:STOP?";
        public readonly string lora_read_nst_mfg_status = "READ:NST:MFG:STATUS?";
        public readonly string lora_read_nst_mfg_pow = "READ:NST:MFG:POW?";
        public readonly string lora_read_nst_mfg_per = "READ:NST:MFG:PER?";
        public readonly string lora_read_nst_link_msg = "READ:NST:LINK_MSG?";
        #endregion

        #region Link_To_Tester
        /// <summary>
        /// Busy marker of a command exchange, 1 while one runs. It is a flag, not a lock: a second
        /// caller waits up to about 10 s (100 polls of 100 ms) and then goes ahead anyway.
        /// </summary>
        public int gTrasmitting_cmd;

        /// <summary>
        /// 0 sends commands over LAN, 1 over the serial port.
        /// </summary>
        public int cmdPath;

        /// <summary>
        /// Main-menu tab the window shows (a REMOTE_MENU_ACT value).
        /// </summary>
        public int MenuTab;

        /// <summary>
        /// One-byte reply that acknowledges each packet of a file download.
        /// </summary>
        public readonly byte RSP_ACK = 0x06;

        /// <summary>
        /// Tester port of the remote commands.
        /// </summary>
        public int LAN_PORT = 5001;

        public RichTextBox spy;
        public SerialPort serialPort;

        /// <summary>
        /// The three command sockets and their tester end points; socket n pairs with end point
        /// n. End point 4 gets the same address and is used by no socket.
        /// </summary>
        public Socket rwcSock1;
        public Socket rwcSock2;
        public Socket rwcSock3;
        public IPAddress DestAddress1;
        public IPAddress DestAddress2;
        public IPAddress DestAddress3;
        public IPAddress DestAddress4;
        public IPEndPoint RemoteIpEndPoint1;
        public IPEndPoint RemoteIpEndPoint2;
        public IPEndPoint RemoteIpEndPoint3;
        public IPEndPoint RemoteIpEndPoint4;

        /// <summary>
        /// IP scan: one socket that sends "*IDN?" to each address in the range.
        /// </summary>
        public Socket rwcSock_scan;
        public IPAddress DestAddress_scan;
        public IPEndPoint RemoteIpEndPoint_scan;
        #endregion

        #region Host_Adapter
        /// <summary>
        /// Null until connected. A closed Socket cannot be reopened, and later calls on it throw
        /// ObjectDisposedException, so reconnecting needs a new instance.
        /// </summary>
        private Socket mySocket;
        /// <summary>
        /// Local end of the link. An endpoint port is 0 to 65535, and port 0 lets the OS choose a
        /// free one when binding.
        /// </summary>
        public IPAddress LocalAddress;
        public System.Net.IPEndPoint LocalIpEndPoint;
        /// <summary>
        /// An adapter can have several unicast addresses, IPv4 and IPv6, so the address is chosen
        /// by AddressFamily, not by position in the list.
        /// </summary>
        public System.Net.NetworkInformation.UnicastIPAddressInformation gHostIpProp;
        public System.Net.NetworkInformation.NetworkInterface gHostAdapt;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        public String gHostNIC_NAME;
        public String gHostNIC_IP;

        /// <summary>
        /// A short holds at most 32767, so any port value assigned to these fields must stay within
        /// that range.
        /// </summary>
        public short PcPortNumber = 5001;

        public short RwcPortNumber = 5001;
        #endregion

        #region Gateway_Listener
        /// <summary>
        /// A UDP port takes only one socket unless address reuse is enabled. Binding a second
        /// UdpClient to it throws SocketException, so the old one is closed first.
        /// UdpClient.Receive blocks until a datagram arrives, so it belongs off the UI thread.
        /// </summary>
        public UdpClient myListener;

        /// <summary>
        /// UdpClient.Receive overwrites the endpoint passed by ref with the sender's address. A
        /// target endpoint used for sending stays separate from the one passed to Receive.
        /// </summary>
        public System.Net.IPEndPoint GwIpEndPoint;
        public IPAddress GwAddress;
        public System.Net.IPEndPoint GwAnyIpEndPoint;

        public ushort SvrPortNumber = 1700;

        /// <summary>
        /// Shares 1700 with SvrPortNumber, but the two are separate fields; changing one leaves the
        /// other as it is.
        /// </summary>
        public int gGwPullPort = 1700;

        /// <summary>
        /// Null until allocated. An IPv4 UDP datagram carries at most 65507 bytes of payload, so no
        /// receive buffer needs more.
        /// </summary>
        public byte[] gGwTxDat;
        public byte[] gGwRxDat;
        /// <summary>
        /// The JSON text of a received packet, without its header and ended by a 0.
        /// </summary>
        public byte[] gGwRsp = new byte[2048];

        /// <summary>
        /// Packet forwarder protocol: byte 0 is the version, bytes 1-2 the token and byte 3 the
        /// packet identifier.
        /// </summary>
        public readonly byte GW_JSON_PROT_VERSION = 2;
        public readonly byte GW_PUSH_DATA_ID = 0;
        public readonly byte GW_PUSH_ACK_ID = 1;
        public readonly byte GW_PULL_DATA_ID = 2;
        public readonly byte GW_PULL_RESP_ID = 3;
        public readonly byte GW_PULL_ACK_ID = 4;
        public int RANDOM_TOKEN = new Random().Next(0x10000);
        #endregion

        #region Screen
        /// <summary>
        /// The region show_screen reads: g_sx, g_sy is its corner, gwidth x gheight its size.
        /// </summary>
        public int gwidth = 480;

        public int gheight = 272;

        public int g_sx;

        public int g_sy;

        /// <summary>
        /// The BMP file of the last screen read.
        /// </summary>
        public byte[] img_data;
        #endregion

        public dorribexRmt(RichTextBox spy, SerialPort serialPort)
        {
            this.spy = spy;
            this.serialPort = serialPort;
        }

        /// <summary>
        /// Opens command socket idx (0, 1 or 2 for rwcSock1 to rwcSock3) towards ip:port and sets
        /// its end point. timeout is the send and receive timeout in ms. Returns false when the
        /// address or port does not parse or the socket cannot be made.
        /// </summary>
        public bool init_socket(int idx, string ip, string port, bool blocking, int timeout)
        {
            try
            {
                IPAddress dest = IPAddress.Parse(ip);
                IPEndPoint ep = new IPEndPoint(dest, int.Parse(port));
                Socket sock = new Socket(dest.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                sock.Bind(new IPEndPoint((dest.AddressFamily == AddressFamily.InterNetworkV6) ? IPAddress.IPv6Any : IPAddress.Any, 0));
                sock.Blocking = blocking;
                sock.SendTimeout = timeout;
                sock.ReceiveTimeout = timeout;
                if (idx == 0)
                {
                    rwcSock1 = sock; DestAddress1 = dest; RemoteIpEndPoint1 = ep;
                }
                else if (idx == 1)
                {
                    rwcSock2 = sock; DestAddress2 = dest; RemoteIpEndPoint2 = ep;
                }
                else if (idx == 2)
                {
                    rwcSock3 = sock; DestAddress3 = dest; RemoteIpEndPoint3 = ep;
                }
                else
                {
                    sock.Close();
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends cmd through rwcSock1 and returns the reply without CR and LF; "" when nothing
        /// answers before the socket's receive timeout.
        /// </summary>
        public string query_remote_cmd(string cmd)
        {
            return query_remote_cmd(rwcSock1, cmd);
        }

        /// <summary>
        /// As query_remote_cmd(cmd), waiting up to to ms for this reply only.
        /// </summary>
        public string query_remote_cmd(string cmd, int to)
        {
            if (rwcSock1 == null)
            {
                return query_remote_cmd(rwcSock1, cmd);
            }
            Socket sock = rwcSock1;
            int old_to = sock.ReceiveTimeout;
            sock.ReceiveTimeout = to;
            string rsp_str = query_remote_cmd(sock, cmd);
            sock.ReceiveTimeout = old_to;
            return rsp_str;
        }

        public string query_remote_cmd(Socket sock, string cmd)
        {
            string rsp_str;
            int i;

            // Each pass turns a pair of spaces into one, so three spaces become two. Only one pass
            // is made.
            cmd = cmd.Replace("  ", " ");
            i = 0;

            if ((cmdPath == 0) && (sock == null))
            {

                return "";
            }

            if (cmdPath == 1)
            {
                // Waits at most 100 × 100 ms, about 10 s, for another command to finish, then
                // clears the busy flag and goes on anyway.
                while (gTrasmitting_cmd == 1)
                {

                    if (i++ == 100)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }

                gTrasmitting_cmd = 0;

                return query_remote_cmd_uart(cmd);
            }
            else
            {
                while (gTrasmitting_cmd == 1)
                {

                    if (i++ == 100)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
            }

            rsp_str = "";

            if (!cmd.Equals(""))
            {
                rsp_str = get_rsp_string_remote_cmd(sock, cmd);

            }

            // All CR and LF characters are removed, so a multi-line reply comes back joined
            // into one line.
            rsp_str = rsp_str.Replace("\n", "");
            rsp_str = rsp_str.Replace("\r", "");
            gTrasmitting_cmd = 0;

            return rsp_str;
        }

        /// <summary>
        /// Sends cmd through rwcSock1, or the serial port, and returns the reply; "" when nothing
        /// answers.
        /// </summary>
        public string query_idn(string cmd)
        {
            string rsp_str;


            cmd = cmd.Replace("  ", " ");
            rsp_str = "";
            if (cmdPath == 1)
            {
                return query_remote_cmd_uart(cmd);
            }
            else
            {

                if (!cmd.Equals(""))
                {
                    rsp_str = get_rsp_string_remote_cmd(rwcSock1, cmd);

                }
                gTrasmitting_cmd = 0;
                // Unlike query_remote_cmd, only CR is removed here, so LF in the identity
                // reply is kept.
                rsp_str = rsp_str.Replace("\r", "");
                return rsp_str;
            }


        }

        /// <summary>
        /// Sends cmd and returns 0 when the tester answered, -1 when it did not.
        /// </summary>
        public int query_cmd(string cmd)
        {
            return (query_remote_cmd(cmd).Length > 0) ? 0 : -1;
        }

        /// <summary>
        /// One UDP exchange: stale datagrams are dropped, cmd goes out with a "\n" to the end point
        /// of sock and one datagram is read back as text. "" when the send fails or the receive
        /// times out.
        /// </summary>
        private string get_rsp_string_remote_cmd(Socket sock, string cmd)
        {
            byte[] rcvbuf = new byte[4096];
            string rsp_str = "";
            int len;

            if (sock == null)
            {
                return "";
            }
            gTrasmitting_cmd = 1;
            cmd = cmd.Replace("\n", "").Replace("\r", "");
            try
            {
                while (sock.Available > 0)
                {
                    sock.Receive(rcvbuf);
                }
            }
            catch (Exception) { }

            spy_add(cmd, cmd + "\n", Color.Brown);
            try
            {
                sock.SendTo(Encoding.ASCII.GetBytes(cmd + "\n"), end_point_of(sock));
            }
            catch (Exception)
            {
                gTrasmitting_cmd = 0;
                return "";
            }
            try
            {
                len = sock.Receive(rcvbuf);
                rsp_str = Encoding.ASCII.GetString(rcvbuf, 0, len);
            }
            catch (Exception) { }
            spy_add(cmd, rsp_str, Color.Orange);
            gTrasmitting_cmd = 0;
            return rsp_str;
        }

        private IPEndPoint end_point_of(Socket sock)
        {
            if (sock == rwcSock2) return RemoteIpEndPoint2;
            if (sock == rwcSock3) return RemoteIpEndPoint3;
            return RemoteIpEndPoint1;
        }

        /// <summary>
        /// Sends one command over the RWC serial port and returns one response line. Returns ""
        /// when the port is closed, when the write throws, or when the read times out or fails.
        /// The gTrasmitting_cmd flag is a shared busy marker, not a lock; waiting gives up after
        /// about 100 polls of 100 ms (about 10 s) and then proceeds anyway.
        /// </summary>
        private string query_remote_cmd_uart(string cmd)
        {
            string RtanStr = "";

            string gInQueryStr = null;
            string gSpRspStr = null;
            if (serialPort != null && serialPort.IsOpen)
            {
                // if the thread is ocupied, wait until free
                if (gTrasmitting_cmd == 1)
                {
                    for (int nn = 0; ; nn++)
                    {
                        if (gTrasmitting_cmd == 0)
                            break;
                        if (nn == 100) // for time out...
                            break;
                        Thread.Sleep(100);
                    }
                }
                gTrasmitting_cmd = 1;
                gInQueryStr = "";

                // Embedded CR/LF are stripped so the command goes out as exactly one line; callers
                // that pass "...?\n" still send a single terminator.
                cmd = cmd.Replace("\n", "").Replace("\r", "");

                try
                {
                    // Drains any stale bytes left in the input buffer so the ReadLine below pairs
                    // with this command's reply; loops every 20 ms until ReadExisting returns
                    // nothing. It reads only while bytes wait: under Mono, ReadExisting on an
                    // empty port blocks for ReadTimeout and then throws.
                    while (serialPort.BytesToRead > 0)
                    {
                        gInQueryStr = "";
                        gInQueryStr = serialPort.ReadExisting();

                        if (gInQueryStr.Length == 0)
                            break;

                        Thread.Sleep(20);
                    }
                }
                catch (Exception) { }



                // write command
                spy_add(cmd, cmd + "\n", Color.Brown);

                try
                {
                    // On a write failure the busy flag is cleared before returning, otherwise the
                    // next caller would wait out the full timeout.
                    serialPort.Write(cmd + "\n");
                }
                catch (Exception)
                {
                    gTrasmitting_cmd = 0;
                    RtanStr = "";
                    return RtanStr;
                }

                gTrasmitting_cmd = 0;

                //---------------------------------------------------------------------

                gSpRspStr = "";

                // Timeouts are set after the write, so the write above uses whatever timeout was
                // set by the previous command. *IDN gets 500 ms to read, everything else 10 s.
                serialPort.WriteTimeout = (cmd.Contains("*IDN") ? 500 : 1000); serialPort.ReadTimeout = (cmd.Contains("*IDN")) ? 500 : 10000;

                // The busy flag is dropped for 50 ms and then raised again before the blocking
                // read, briefly letting other code see the port as free.
                gTrasmitting_cmd = 0;
                Thread.Sleep(50);
                gTrasmitting_cmd = 1;

                try
                {
                    // A non-empty reply is normalised to end in exactly one "\n", e.g.
                    // "LOCKED\r\n" becomes "LOCKED\n". On a read timeout gSpRspStr stays "".
                    gSpRspStr = serialPort.ReadLine();
                    if (gSpRspStr.Length > 0)
                        gSpRspStr = gSpRspStr.Replace("\r", "").Replace("\n", "") + "\n";
                }
                catch (Exception) { }

                spy_add(cmd, gSpRspStr, Color.Orange);

                gTrasmitting_cmd = 0;

                RtanStr = gSpRspStr;
            }

            return RtanStr;
        }

        /// <summary>
        /// Adds text to the spy box in color, through Invoke when called off the UI thread.
        /// Exchanges of option queries, the system time and command 7014 are not shown.
        /// </summary>
        private void spy_add(string cmd, string text, Color color)
        {
            if (spy == null || text.Length == 0)
            {
                return;
            }
            if (cmd.Contains("SYSTEM:OPTION") || cmd.Contains("INFO:SYS_TIME") || cmd.Contains("7014:"))
            {
                return;
            }
            Action add = () =>
            {
                spy.SelectionStart = spy.TextLength;
                spy.SelectionColor = color;
                spy.AppendText(text);
            };
            try
            {
                if (spy.InvokeRequired)
                {
                    spy.BeginInvoke(add);
                }
                else
                {
                    add();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Reads one reply of the IP scan from sock (flags as SocketFlags) and returns it as text;
        /// "" when nothing arrives before the socket's receive timeout.
        /// </summary>
        public string DataReceived(Socket sock, int flags)
        {
            byte[] response = new byte[1600];
            try
            {
                int len = sock.Receive(response, (SocketFlags)flags);
                return Encoding.ASCII.GetString(response, 0, len);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Creates the UDP socket for the host address and port and always returns 0. The endpoint
        /// is only built here. lan_type (the LAN type chosen in the window) does not change it.
        /// </summary>
        public int init_mySocket(string lan_type)
        {
            int ret = 0;
            LocalAddress = gHostIpProp.Address;
            LocalIpEndPoint = new IPEndPoint(LocalAddress, (int)PcPortNumber);
            mySocket = new Socket(LocalAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            return ret;
        }

        /// <summary>
        /// Lists every IPv4 address of the adapters that are up and are Ethernet or Wi-Fi in
        /// CB_SERVER_IP as "address:description"; the last one found becomes the host adapter and
        /// is selected.
        /// </summary>
        public void listup_nic_adapter(ComboBox CB_SERVER_IP)
        {
            NetworkInterface networkInterface;
            NetworkInterface[] interfaces = null;
            networkInterface = null;
            IPInterfaceProperties iPInterfaceProperties = null;
            IEnumerator<UnicastIPAddressInformation> enumerator = null;
            UnicastIPAddressInformation unicastIPAddressInformation = null;
            IDisposable disposable;
            string item = null;
            checked
            {
                // The list is rebuilt from scratch. The selection below depends on the item format
                // "address:description" used here.
                CB_SERVER_IP.Items.Clear();
                interfaces = NetworkInterface.GetAllNetworkInterfaces();
                NetworkInterface[] array = interfaces;
                int num2 = 0;
                while (num2 < array.Length)
                {
                    networkInterface = array[num2];
                    iPInterfaceProperties = networkInterface.GetIPProperties();
                    if ((networkInterface.OperationalStatus == OperationalStatus.Up & networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet) || (networkInterface.OperationalStatus == OperationalStatus.Up & networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211))
                    {
                        enumerator = networkInterface.GetIPProperties().UnicastAddresses.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                unicastIPAddressInformation = enumerator.Current;
                                if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    item = unicastIPAddressInformation.Address.ToString() + ":" + networkInterface.Description.ToString();
                                    CB_SERVER_IP.Items.Add(item);
                                    gHostAdapt = networkInterface;
                                    gHostIpProp = unicastIPAddressInformation;
                                    gHostNIC_NAME = gHostAdapt.Description;
                                    gHostNIC_IP = gHostIpProp.Address.ToString();
                                }
                            }
                        }
                        finally
                        {
                            disposable = enumerator;
                            if (disposable != null)
                            {
                                disposable.Dispose();
                            }
                        }
                    }
                    num2++;
                }
                // With no usable IPv4 adapter, the list stays empty and the host globals keep
                // their previous values.
                if (CB_SERVER_IP.Items.Count > 0)
                {
                    CB_SERVER_IP.SelectedIndex = 0;
                    try
                    {
                        // The loop leaves the globals at the last IPv4 address found, so this
                        // re-selects that entry after index 0. Each change of SelectedIndex raises
                        // SelectedIndexChanged. If the text is not found, IndexOf returns -1,
                        // which clears the selection rather than throwing.
                        CB_SERVER_IP.SelectedIndex = CB_SERVER_IP.Items.IndexOf(gHostNIC_IP + ":" + gHostNIC_NAME);
                    }
                    catch (Exception)
                    {
                        CB_SERVER_IP.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Reads the w x h region at x, y of screen scr ("READ:SCREEN? scr x y w h") into img_data.
        /// The tester answers with a BMP file, split over datagrams when it is larger than one;
        /// the file size in its header tells when it is complete. Returns 0 when img_data holds
        /// the file, -1 when no BMP came back before the receive timeout of rwcSock1.
        /// </summary>
        public int screen_capture_mem_dotnet(int scr, int x, int y, int w, int h)
        {
            Socket sock = rwcSock1;
            byte[] rcvbuf = new byte[65536];
            string cmd = "READ:SCREEN? " + scr.ToString() + " " + x.ToString() + " " + y.ToString() + " " + w.ToString() + " " + h.ToString();
            int i = 0;

            img_data = null;
            if (sock == null)
            {
                return -1;
            }
            while (gTrasmitting_cmd == 1)
            {
                if (i++ == 100)
                {
                    break;
                }
                Thread.Sleep(100);
            }
            gTrasmitting_cmd = 1;
            try
            {
                while (sock.Available > 0)
                {
                    sock.Receive(rcvbuf);
                }
                spy_add(cmd, cmd + "\n", Color.Brown);
                sock.SendTo(Encoding.ASCII.GetBytes(cmd + "\n"), end_point_of(sock));

                int len = sock.Receive(rcvbuf);
                if (len < 6 || rcvbuf[0] != 'B' || rcvbuf[1] != 'M')
                {
                    gTrasmitting_cmd = 0;
                    return -1;
                }
                int size = BitConverter.ToInt32(rcvbuf, 2);
                MemoryStream ms = new MemoryStream();
                ms.Write(rcvbuf, 0, len);
                while (ms.Length < size)
                {
                    len = sock.Receive(rcvbuf);
                    ms.Write(rcvbuf, 0, len);
                }
                img_data = ms.ToArray();
            }
            catch (Exception)
            {
                img_data = null;
            }
            gTrasmitting_cmd = 0;
            return (img_data != null) ? 0 : -1;
        }

        /// <summary>
        /// Reads the region like screen_capture_mem_dotnet, waiting up to timeout ms, and writes
        /// the BMP file to fname. Returns 0 on success, -1 when no screen came back, -2 when the
        /// file cannot be written.
        /// </summary>
        public int get_scr_and_save_asfile(int scr, int x, int y, int w, int h, string fname, int timeout)
        {
            Socket sock = rwcSock1;
            if (sock == null)
            {
                return -1;
            }
            int old_to = sock.ReceiveTimeout;
            sock.ReceiveTimeout = timeout;
            int ret = screen_capture_mem_dotnet(scr, x, y, w, h);
            sock.ReceiveTimeout = old_to;
            if (ret != 0)
            {
                return -1;
            }
            try
            {
                File.WriteAllBytes(fname, img_data);
            }
            catch (Exception)
            {
                return -2;
            }
            return 0;
        }

        /// <summary>
        /// Shows the g_sx, g_sy, gwidth x gheight region of the tester's own screen (screen 0) in
        /// pb; pb keeps its image when no screen comes back.
        /// </summary>
        public void show_screen(PictureBox pb)
        {
            if (screen_capture_mem_dotnet(0, g_sx, g_sy, gwidth, gheight) != 0)
            {
                return;
            }
            try
            {
                using (MemoryStream ms = new MemoryStream(img_data))
                using (Image img = Image.FromStream(ms))
                {
                    pb.Image = new Bitmap(img);
                }
            }
            catch (Exception) { }
        }
    }
}
