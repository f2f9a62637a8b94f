/*
 * Opens saved test projects, rebuilds the recent-project menu, opens, closes and scans serial
 * ports, and uploads a firmware image to the tester over serial. A project path from a menu click
 * or a save dialog goes through open_prj, which uses find_prj_path and get_only_filename (via
 * set_prj_name_path) to fill PrjData and the form's text boxes. open_rs232 and
 * init_rs232_port_list share the pattern of closing a port, renaming it and reopening it, and they
 * keep the OPEN/CLOSE button and combo boxes in step with the port state.
 * write_bin_to_dut_via_rs232 sends a start frame, 512-byte data frames with an XOR checksum and a
 * stop frame, waits for a one-byte ACK after each, and is cancelled when rwc.gAtest_flag becomes
 * 0.
 */
using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json.Linq;


namespace PritaVel
{
    public partial class Form1 : Form
    {
        //homepage 생성버튼 
        //create_new_project
        private void newProjectToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The save dialog only chooses a path; create_new_project receives the dialog itself
            // and reads the chosen file name from it.
            savePrj.DefaultExt = "prj";
            savePrj.Filter = "Project file|*.prj"; //파일 형식 설정
            savePrj.Title = "New Project file"; //제목 설정
            savePrj.FileName = "*.prj";

            if (savePrj.ShowDialog() == DialogResult.OK)
            {
                //저장할 파일 이름 및 경로 저장
                create_new_project(savePrj);
            }

        }

        private void CK_SHOW_SPY_CheckedChanged(object sender, EventArgs e)
        {
            set_monitor_windows_disp();
        }

        // open project 함수 - not homepage
        private void BT_OPEN_PRJ_Click(object sender, EventArgs e)
        {
            // Recent-project menu items are built in update_last_prj_list with this handler and
            // their Text set to a full .prj path, so the text doubles as the file to open.
            ToolStripItem bt = (ToolStripMenuItem)sender;
            // TB_PROJECT_PATH holds the path without extension (see find_prj_path), so adding
            // ".prj" matches the clicked item when that project is already open, and the click is
            // ignored.
            if (bt.Text.Equals(TB_PROJECT_PATH.Text + ".prj"))
            {
                return;
            }

            // The form stays disabled while the wait window is up and is re-enabled at the end on
            // both the success and the failure branch.
            this.Enabled = false;


            popup_wait_win();

            if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE"))
            {
                // Util and project ini files are written before the new project replaces PrjData.
                save_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
                save_ini_prj(PrjData.PrjIniName);
                Thread.Sleep(300);
            }


            // A missing file leads to the removal prompt rather than an exception from open_prj.
            if (new FileInfo(bt.Text).Exists)
            {
                open_prj(bt.Text);

                if (!PrjData.PrjName.Equals(".\\") && !PrjData.PrjName.Equals("NONE"))
                {
                    save_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
                    update_last_prj_list(dir_ini + rwc.RWC5020A_UTIL_INI);
                }

                remov_wait_win();
            }
            else
            {
                remov_wait_win();
                // On Yes, matching items are dropped from the menu and the util ini is saved
                // again.
                if (MessageBox.Show("Failed to open the project" + "\nRemove the project from the list?\n\n" +
                                    bt.Text, "WARNING",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    for (int i = 0; i < projectListToolStripMenuItem1.DropDownItems.Count; i++)
                    {
                        if (projectListToolStripMenuItem1.DropDownItems[i].ToString().Equals(bt.Text))
                        {
                            projectListToolStripMenuItem1.DropDownItems.RemoveAt(i);
                            i--;
                        }
                    }
                    save_ini_util(dir_ini + rwc.RWC5020A_UTIL_INI);
                }
            }

            this.Enabled = true;

            // Both branches end by resetting the channel mask and clearing gAtest_flag; a firmware
            // upload loop that sees gAtest_flag at 0 stops and returns 1.
            set_ch_mask_ato_8_64_ch(0);
            rwc.gAtest_flag = 0;

            select_main_tab_sub_tab();
        }


        //project menubar 에서 선택할 수 있는 저장된 프로젝트 list를 update
        //파일이름을 입력받아서 메뉴바에 붙임
        private void update_last_prj_list(string fname)
        {
            // util.ini -> last_prj 정보 update
            ini pini = new ini();
            // If the ini file cannot be loaded, the method returns before the menu is cleared, so
            // the existing list stays as it was.
            try
            {
                pini.INIFile(fname);
            }
            catch
            {
                return;
            }

            try
            {
                // menu clear
                projectListToolStripMenuItem1.DropDownItems.Clear();

                string read_fn = "";
                int saved_cout = 0;

                // At most rwc.NUM_SAVED_LAST_PRJ keys are read from the LAST_PRJ section, named
                // "PRJ_" plus a number. Empty values and ".\\" produce no menu item.
                for (int i = 0; i < rwc.NUM_SAVED_LAST_PRJ; i++)
                {
                    read_fn = pini.IniReadValue("LAST_PRJ", "PRJ_" + saved_cout.ToString(), "");
                    try
                    {
                        //저장된 파일의 경로가 존재할 경우
                        if (read_fn.Length > 0)
                        {
                            if (!read_fn.Equals(".\\"))
                            {
                                // menu update
                                ToolStripMenuItem new_tsMenu = new ToolStripMenuItem();
                                new_tsMenu.Text = read_fn;
                                // Every rebuilt item routes back to BT_OPEN_PRJ_Click, which reads
                                // the path from the item's Text.
                                new_tsMenu.Click += new EventHandler(this.BT_OPEN_PRJ_Click);
                                projectListToolStripMenuItem1.DropDownItems.Add(new_tsMenu);

                                saved_cout++;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            myDebug_msg("update_last_prj_list() finished");
        }



        /// <summary>
        /// Order matters: PrjIniName and MotherPath are set first, then the name and path are
        /// derived from prj_name, then open_project_infos loads the project, and only then are the
        /// UI boxes and tabs refreshed from PrjData.
        /// </summary>
        private void open_prj(string prj_name) // prj open
        {
            PrjData.PrjIniName = prj_name;
            PrjData.MotherPath = get_mother_path(prj_name);

            // Stored DUT results are reset only when the path has a parent folder and a DUT is
            // selected; any exception from the reset is ignored so the open continues.
            if (!get_mother_path(prj_name).Equals("") && !PrjData.DutName.Equals("NONE"))
            {
                try
                {
                    init_duts_all_test_result_status();
                }
                catch
                {
                }

            }

            set_prj_name_path(prj_name);

            open_project_infos();

            // A project named "NONE" cannot be deleted from the menu.
            if (PrjData.PrjName.Equals("NONE"))
                delCurrentProjectToolStripMenuItem1.Enabled = false;
            else
                delCurrentProjectToolStripMenuItem1.Enabled = true;

            // When the DUT combo shows "NONE", the path box is set to "NONE" instead of loading
            // the bitmap list from PrjData.DutPath.
            if (CB_DUT_LIST.Text.Equals("NONE"))
            {
                TB_DUT_PATH.Text = "NONE";
            }
            else
            {
                update_bmp_list(PrjData.DutPath);
            }

            TB_PRJ_NAME.Text = PrjData.PrjName;
            TB_PROJECT_PATH.Text = PrjData.PrjPath;
            TB_DUT_NAME.Text = PrjData.DutName;

            select_main_tab_sub_tab();

            // If the performance tab is showing, the PER RX1 report is selected so the tab does
            // not keep the previous project's report.
            if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
            {
                perf.gPerfTestReportSel = perf.TEST_PERF_PER_RX1;
                click_perf_test_title(perf.gPerfTestReportSel);
            }

            myDebug_msg("open_prj() finished");
        }

        /// <summary>
        /// A button showing "OPEN" means open the port; any other text means close it. After either
        /// action the DUT or remote labels are updated for the given sel, and pending input is
        /// discarded if the port ended up open.
        /// </summary>
        public void open_rs232(int sel, SerialPort mySerial, Button btCon, ComboBox CompList, ComboBox BaudList)
        {
            // comp list does not exist, return
            if (CompList.Items.Count < 1)
                return;


            // open button pressed
            if (btCon.Text.Equals("OPEN"))
            {
                try
                {
                    // The port is closed first because PortName and BaudRate are assigned next.
                    mySerial.Close();
                }
                catch (Exception)
                {
                }

                int found_key = 0;

                try
                {
                    // Combo entries may carry a description after a colon, e.g. "COM3: USB Serial"
                    // gives port name "COM3".
                    if (CompList.Text.Contains(":"))
                        mySerial.PortName = CompList.Text.Substring(0, CompList.Text.IndexOf(":"));
                    else
                        mySerial.PortName = CompList.Text;



                    // if exist, 1)
                    for (int i = 0; i < BaudList.Items.Count; i++)
                    {
                        // A typed baud rate is used only if it matches one of the list items;
                        // otherwise the selected item is parsed.
                        if (BaudList.Text.Equals(BaudList.Items[i].ToString()))
                        {
                            found_key = 1;
                            break;
                        }
                    }

                    if (found_key == 1)
                        mySerial.BaudRate = Int32.Parse(BaudList.Text);
                    else
                        mySerial.BaudRate = Int32.Parse(BaudList.Items[BaudList.SelectedIndex].ToString());

                    // The DUT port and baud are copied into SharedData so other code can read
                    // them.
                    if (sel == rwc.RS232_DUT)
                    {
                        SharedData.DUT_COMP = serialPort_dut.PortName;
                        SharedData.DUT_BAUD = serialPort_dut.BaudRate.ToString();
                    }
                }
                catch (Exception)
                {

                    // Reached when the baud text does not parse or no item is selected
                    // (SelectedIndex -1 makes the indexer throw). The port gets 115200 and default
                    // timeouts but is left closed, the button stays "OPEN" and the label update
                    // below is skipped.
                    mySerial.WriteTimeout = 1000;
                    mySerial.ReadTimeout = 2000; // 기본 2초
                    mySerial.BaudRate = 115200;

                    mySerial.PortName = CompList.Text.Contains(":") ? CompList.Text.Substring(0, CompList.Text.IndexOf(":")) : CompList.Text;

                    if (sel == rwc.RS232_DUT)
                    {
                        SharedData.DUT_COMP = serialPort_dut.PortName;
                        SharedData.DUT_BAUD = serialPort_dut.BaudRate.ToString();
                    }

                    btCon.Text = "OPEN";
                    BaudList.Enabled = true;
                    CompList.Enabled = true;

                    return;
                }


                try
                {
                    // Open failures are swallowed; IsOpen below decides what the button and combo
                    // boxes show.
                    mySerial.Open();
                    mySerial.WriteTimeout = 1000;
                    // The 10 s read timeout set here is later overridden by
                    // write_bin_to_dut_via_rs232 for the tester port.
                    mySerial.ReadTimeout = 10000;

                }
                catch (Exception)
                {
                }

                if (mySerial.IsOpen)
                {
                    btCon.Text = "CLOSE";
                    BaudList.Enabled = false;
                    CompList.Enabled = false;
                }
                else
                {
                    btCon.Text = "OPEN";
                    BaudList.Enabled = true;
                    CompList.Enabled = true;
                }

            }
            else // close button pressed
            {
                if (mySerial.IsOpen)
                {
                    try
                    {
                        mySerial.Close();
                    }
                    catch (Exception)
                    {
                    }
                }



                btCon.Text = "OPEN";
                BaudList.Enabled = true;
                CompList.Enabled = true;
            }


            if (sel == rwc.RS232_DUT)
            {
                if (mySerial.IsOpen)
                {
                    LB_DUT_PORT_NAME.Text = mySerial.PortName;
                    LB_DUT_BRATE.Text = mySerial.BaudRate.ToString();
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;

                }
                else
                {
                    LB_DUT_PORT_NAME.Text = "";
                    LB_DUT_BRATE.Text = "";
                    LB_INFO_DUT_CONT_PORT_NAME.Text = LB_DUT_PORT_NAME.Text;
                }

            }
            else if (sel == rwc.RS232_RWC5020)
            {

            }
            else if (sel == rwc.RS232_REMOTE)
            {
                if (mySerial.IsOpen)
                {
                    LB_REMOTE_STAT.Text = "Remote(ON:" + mySerial.PortName + ")";
                }
                else
                {
                    LB_REMOTE_STAT.Text = "";
                }
            }


            if (mySerial.IsOpen)
            {
                // Bytes that arrived before this point are thrown away so later reads start on
                // fresh data.
                mySerial.DiscardInBuffer();
            }


        }

        /// <summary>
        /// Probes COM1 to COM100 by trying to open each one with the given SerialPort. Every name
        /// that opens is added to CB_COMP, and the button shows progress. At the end the port is
        /// closed, the button reads "OPEN" and rwc.gScannig_comp_thread_alive is set to 0.
        /// </summary>
        private void init_rs232_port_list(int sel, SerialPort mySerial, Button BT_CON, ComboBox CB_COMP, ComboBox CB_BAUD)
        {
            int i = 0;

            // remove all not-connected ports from the list
            if (CB_COMP.Items.Count > 0)
            {
                try
                {
                    // The list is cleared so only ports that open during this scan remain.
                    appCtrl.OnUi(CB_COMP, CB_COMP.Items.Clear);
                }
                catch (Exception)
                {
                }
            }

            // scan the port from 1 to 100
            for (i = 0; i < 100; i++)
            {
                SetText(BT_CON, "SCANNING - " + i.ToString());
                if (mySerial.IsOpen)
                {
                    mySerial.Close();
                }
                // The loop index is 0-based, so i = 0 probes "COM1" and i = 99 probes "COM100".
                mySerial.PortName = "COM" + (i + 1).ToString();


                try
                {
                    mySerial.Open();
                }
                catch (Exception)
                {
                    // A port that is missing or in use throws on Open and is skipped without being
                    // listed.
                    continue;
                }

                if (mySerial.IsOpen)
                {
                    mySerial.WriteTimeout = 500;
                    mySerial.ReadTimeout = 500;
                    rwc.Dlg_CbItemAdd(CB_COMP, mySerial.PortName);
                }
                else
                {
                    mySerial.WriteTimeout = 100;
                    mySerial.ReadTimeout = 100;
                }
                SetText(BT_CON, "SCANNING - " + i.ToString());

            }

            if (mySerial.IsOpen)
            {
                mySerial.Close();
            }

            SetText(BT_CON, "OPEN");

            rwc.gScannig_comp_thread_alive = 0;


        }



        /// <summary>
        /// Returns -1 if the file is missing or the start handshake fails, 1 if the transfer is
        /// cancelled or a data or stop frame gets no ACK, and 0 on success or when the length is 0.
        /// Every path after the download is switched on sends "CONF:SETUP:FILE:DOWNLOAD OFF" before
        /// returning.
        /// </summary>
        private int write_bin_to_dut_via_rs232(string full_path, byte[] fuota_buf)
        {
            popup_wait_win();

            // Each frame is followed by a read of up to 5 bytes on serialPort_dorribex with a 20 s
            // timeout; the start write waits 4 s before that read.
            serialPort_dorribex.ReadTimeout = 20000; // fuota - sector write 시간이 필요함 


            // BinWrite(upgrade) Start
            UInt16 CMD_UPGRADE_START = 0x8441;
            // Command codes go on the wire low byte first, e.g. 0x8441 is sent as 0x41, 0x84.
            UInt16 CMD_UPGRADE_STOP = 0x8442;
            UInt16 CMD_UPGRADE_SEND = 0x8443;


            // Maximum length to be sent per once */
            // 설정에 따라서, 실제는 512로 동작함

            int IspBinTransferChunkSize = 15; // 최대 길이는 1024 +  -> 40 설명됨

            int nLoopCount = 0;
            long nCurOffsetSize = 0;
            long TotalWriteLen = 0;

            long nBinDataLen;
            int DataLen;
            int nPutDataLen;
            byte[] mucRxBuf = new byte[2048];



            int nRet, j;
            byte[] mucTxBuf = new byte[2048];


            string fname = Path.GetFileName(full_path);

            // Only the file's existence is checked; the bytes sent come from fuota_buf and the
            // length from nst.gfuota_flength.
            if (File.Exists(full_path) == true)
            {
                new System.IO.FileStream(full_path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            }
            else
            {
                if (CK_SHOW_DEBUG_WIN.Visible)
                    myAddText(RTB_SPY, SPY_TEXT, "wirte_bin_to_dut() file open error, break\n");

                return -1;
            }

            nBinDataLen = nst.gfuota_flength;

            rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD ON", 1000);

            TotalWriteLen = 0;

            myAddText(RTB_SPY, SPY_TEXT, "file=" + full_path + ", coded size=" + nBinDataLen.ToString() + "\n\n");

            if (nBinDataLen > 0)      // file size is more than 0 bytes 
            {
                myAddText(RTB_SPY, SPY_TEXT, "Write bin via RS232: writing..\n");


                // Start frame: command (2 bytes), frame length (2), chunk size (1), image length
                // as 32-bit little-endian (4), name length (1), then the name. For "fw.bin" the
                // name length is 6, so DataLen is 16 and bytes 2 and 3 are 0x10, 0x00.
                mucTxBuf[0] = (byte)(CMD_UPGRADE_START & 0xff);
                mucTxBuf[1] = (byte)((CMD_UPGRADE_START >> 8) & 0xff);

                // mucTxBuf[2], mucTxBuf[3] -> data field length

                mucTxBuf[4] = (byte)(IspBinTransferChunkSize);  // for PC-APP(the length of sent data at a time)

                mucTxBuf[5] = (byte)((nBinDataLen) & 0xff);
                mucTxBuf[6] = (byte)((nBinDataLen >> 8) & 0xff);
                mucTxBuf[7] = (byte)((nBinDataLen >> 16) & 0xff);
                mucTxBuf[8] = (byte)((nBinDataLen >> 24) & 0xff);

                // Name length and each character are cast to byte, so only the low 8 bits of each
                // are kept.
                mucTxBuf[9] = (byte)(fname.Length);

                for (j = 0; j < mucTxBuf[9]; j++)
                    mucTxBuf[j + 10] = (byte)(fname[j]);

                mucTxBuf[j + 10] = 0;

                DataLen = mucTxBuf[9] + 10;
                mucTxBuf[2] = (byte)((DataLen) & 0xff);
                mucTxBuf[3] = (byte)((DataLen >> 8) & 0xff);


                int read_ack_nak_fail;
                int read_ack_nak_retry = 10;
                int r_t = 0;
                // Up to 10 attempts. Each flushes input, writes the start frame, waits 4 s and
                // reads. Any received byte ends the loop; no bytes or a read exception waits 0.5 s
                // and uses up one attempt.
                do
                {
                    read_ack_nak_fail = 0;

                    // using serialport_rwc

                    serialPort_dorribex.ReadTimeout = 100;
                    serialPort_dorribex.ReadExisting();

                    try
                    {
                        serialPort_dorribex.Write(mucTxBuf, 0, DataLen);

                        Thread.Sleep(4000);

                    }
                    catch (Exception ex)
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_START send err\n" + ex.ToString() + "\n\n");
                    }


                    try
                    {
                        serialPort_dorribex.ReadTimeout = 20000;
                        nRet = serialPort_dorribex.Read(mucRxBuf, 0, 5);
                    }
                    catch (Exception ex)
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_START rcv err\n" + ex.ToString() + "\n\n");

                        nRet = 0;
                        read_ack_nak_fail = 1;
                    }


                    // 초기화 문제 등등 이유로 inComing data 데이터가 없으면 0.5초 쉬고 다시 시도 - 10회 까지 재시도함...
                    if (nRet != 0)
                    {
                        break;
                    }
                    else
                    {
                        Thread.Sleep(500);
                        read_ack_nak_retry--;
                    }
                }
                while (read_ack_nak_retry != 0);


                if (read_ack_nak_retry == 0) // retried more than 10???
                {
                    myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_START retry 10 time break\n");
                    rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);
                    return -1;
                }

                // The reply must be exactly one byte equal to rmt.RSP_ACK; anything else ends the
                // download with -1.
                if ((nRet != 1) || (mucRxBuf[0] != rmt.RSP_ACK))
                {
                    myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_START rsp NAK, break\n");
                    rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);
                    return -1;
                }

                /* header, data, checksum */

                TotalWriteLen = 0;
                nLoopCount = 0;

                // Chunk size is min(512, remaining). For a 1300-byte image the frames carry 512,
                // 512 and 276 bytes.
                while (nBinDataLen - TotalWriteLen > 0)
                {
                    // Cancellation is checked before every chunk; clearing gAtest_flag elsewhere
                    // (as BT_OPEN_PRJ_Click does) makes this return 1.
                    if (rwc.gAtest_flag == 0)
                    {
                        rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);
                        return 1;
                    }

                    if (nBinDataLen - TotalWriteLen < 512)
                    {
                        nPutDataLen = (int)(nBinDataLen - TotalWriteLen);
                    }
                    else
                    {
                        nPutDataLen = 512;
                    }

                    // fuota_sec_size
                    // 512 byte 이상일 경우에는 
                    DataLen = nPutDataLen + 5; //0x8443 + len + checksum

                    mucTxBuf[0] = (byte)(CMD_UPGRADE_SEND & 0xff);
                    mucTxBuf[1] = (byte)((CMD_UPGRADE_SEND >> 8) & 0xff);
                    mucTxBuf[2] = (byte)(DataLen & 0xff);
                    mucTxBuf[3] = (byte)((DataLen >> 8) & 0xff);

                    try
                    {
                        // Payload bytes from fuota_buf at offset nCurOffsetSize + TotalWriteLen
                        // are expected at index 4 of the returned buffer, which replaces mucTxBuf.
                        mucTxBuf = ForMemcpyOfs(fuota_buf, mucTxBuf, (int)(nCurOffsetSize + TotalWriteLen), 4, nPutDataLen);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }

                    // The XOR covers DataLen - 3 bytes starting at index 2, i.e. the length field
                    // and the payload, and the result sits in the last byte at index DataLen - 1.
                    byte Checksum = 0;
                    for (j = 0; j < DataLen - 3; j++)
                        Checksum = (byte)(Checksum ^ mucTxBuf[j + 2]);
                    mucTxBuf[4 + nPutDataLen] = (Byte)Checksum;

                    int Re_transmit_cnt = 10;
                    // Each pass writes the frame, reads the reply and uses one of 10 attempts. The
                    // loop ends on a read exception, on an ACK in the first reply byte, or when
                    // attempts run out.
                    do
                    {
                        read_ack_nak_fail = 0;

                        try
                        {
                            serialPort_dorribex.Write(mucTxBuf, 0, DataLen);
                        }
                        catch (Exception ex)
                        {
                            myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_SEND send err\n" + ex.ToString() + "\n\n");
                        }

                        try
                        {
                            serialPort_dorribex.ReadTimeout = 20000;

                            nRet = serialPort_dorribex.Read(mucRxBuf, 0, 5);
                        }
                        catch (Exception ex)
                        {
                            myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_SEND rcv err\n" + ex.ToString() + "\n\n");

                            nRet = 0;
                            read_ack_nak_fail = 1;
                        }

                        Re_transmit_cnt--;
                    }
                    while ((read_ack_nak_fail != 1) &&
                    (mucRxBuf[0] != rmt.RSP_ACK) && (Re_transmit_cnt != 0));


                    // The count advances before the reply is checked, so the progress text
                    // includes a chunk that is then rejected.
                    TotalWriteLen += nPutDataLen;


                    nLoopCount++;

                    // The spy text after "writing.." is replaced with a running count such as
                    // "writing..1024/1300".
                    UpdateTextAfterTarget(RTB_SPY, "writing..", "writing.." + TotalWriteLen.ToString() + "/" + nBinDataLen.ToString());

                    // A rejected chunk resets nst.gfuota_flength to 0 and returns 1.
                    if ((nRet != 1) || (mucRxBuf[0] != rmt.RSP_ACK) || (Re_transmit_cnt == 0))
                    {
                        nst.gfuota_flength = 0;
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_SEND err NO ACK\n");
                        rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);
                        return 1;
                    }
                }

                // The stop frame is four bytes, command and length with the length value 4, and
                // has no checksum byte.
                DataLen = 4; // $G : cmd size(2 bytes) + len value 2 vytes(word) + checksum 1byte (없음)

                myAddText(RTB_SPY, SPY_TEXT, ", writing done\n\n");

                mucTxBuf[0] = (byte)(CMD_UPGRADE_STOP & 0xff);
                mucTxBuf[1] = (byte)((CMD_UPGRADE_STOP >> 8) & 0xff);
                mucTxBuf[2] = (byte)(DataLen & 0xff);
                mucTxBuf[3] = (byte)((DataLen >> 8) & 0xff);



                int Re_transmit_cnt_t = 10;
                bool stop_finished = false;

                // Unlike the start and data frames, this exchange has no fixed retry limit. It
                // ends on a read exception, on an ACK, or when gAtest_flag is 0; stop_finished
                // stays false only in that last case.
                do
                {
                    read_ack_nak_fail = 0;

                    try
                    {
                        serialPort_dorribex.Write(mucTxBuf, 0, DataLen);

                    }
                    catch (Exception ex)
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_STOP send err\n" + ex.ToString() + "\n\n");
                    }


                    try
                    {
                        serialPort_dorribex.ReadTimeout = 20000;

                        nRet = serialPort_dorribex.Read(mucRxBuf, 0, 5);
                    }
                    catch (Exception ex)
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_STOP rcv err\n" + ex.ToString() + "\n\n");

                        nRet = 0;
                        read_ack_nak_fail = 1;
                    }

                    Re_transmit_cnt_t--;

                    if (read_ack_nak_fail == 1)
                    {
                        stop_finished = true;
                        break;
                    }


                    if ((mucRxBuf[0] == rmt.RSP_ACK) && Re_transmit_cnt_t != 0)
                    {
                        myAddText(RTB_SPY, SPY_TEXT, "Stop prcess: done\n");
                        stop_finished = true;
                        break;
                    }

                } while (rwc.gAtest_flag != 0);

                if (!stop_finished)
                {
                    myAddText(RTB_SPY, SPY_TEXT, "\n");
                    rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);
                    return 1;
                }


                myAddText(RTB_SPY, SPY_TEXT, "\n");

                string temp = mucRxBuf.ToString();
                temp = temp.Replace("\r", "");
                temp = temp.Replace("\n", "");

                // Even after the loop ends, success needs exactly one reply byte equal to ACK;
                // otherwise the method returns 1.
                if ((nRet != 1) || (mucRxBuf[0] != rmt.RSP_ACK))
                {
                    myAddText(RTB_SPY, SPY_TEXT, "\n");
                    myAddText(RTB_SPY, SPY_TEXT, "CMD_UPGRADE_STOP nak\n");
                    rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);
                    return 1;
                }

            } // IF end

            myAddText(RTB_SPY, SPY_TEXT, "\n");
            rmt.query_remote_cmd("CONF:SETUP:FILE:DOWNLOAD OFF", 1000);

            return 0;

        }

        /// <summary>
        /// Drops the directory and then one trailing ".prj" or ".ini" (case-sensitive) while
        /// keeping any other dots. "C:\a\my.test.prj" gives "my.test", "C:\a\fw.bin" stays
        /// "fw.bin", and a name without a dot is returned unchanged.
        /// </summary>
        private string get_only_filename(string full_path_file_name)
        {
            string path_string = "";



            path_string = Path.GetFileName(full_path_file_name);
            string[] temp_path_string = path_string.Split(".".ToCharArray());

            int file_extension_length = 0;

            if (temp_path_string[temp_path_string.Length - 1].Equals("prj") || temp_path_string[temp_path_string.Length - 1].Equals("ini"))
            {
                file_extension_length = 1;
            }
            else
            {
                file_extension_length = 0;
            }

            if (temp_path_string.Length > 1)
            {
                string file_name = "";

                for (int i = 0; i < temp_path_string.Length - file_extension_length; i++)
                {
                    //배열 원소 집어넣음
                    file_name += temp_path_string[i];
                    // The dot is added back only between kept parts, so no trailing dot is left
                    // after the last one.
                    if (i < temp_path_string.Length - 1 - file_extension_length)
                    {
                        //껴줌
                        file_name += ".";
                    }
                }

                return file_name;
            }
            else
            {
                return path_string;
            }
        }

        /// <summary>
        /// Returns the folder plus the file name with one ".prj" removed (case-insensitive), e.g.
        /// "C:\proj\demo.PRJ" gives "C:\proj\demo". When Path.GetDirectoryName returns null (a root
        /// or null input), the Length access throws and the catch returns "".
        /// </summary>
        private string find_prj_path(string full_path_file_name)
        {
            string path_string = ""; // 경로만 추출
            string file_name = ""; // 확장자 없이 파일 이름만 추출 




            try
            {
                string filename = Path.GetFileName(full_path_file_name);
                string dir_name = Path.GetDirectoryName(full_path_file_name);

                if (dir_name.Length > 0)
                {
                    // A separator is added only when there is a folder, so a bare "demo.prj" gives
                    // "demo".
                    path_string = dir_name + "\\";
                }


                string[] temp_path_string = filename.Split(".".ToCharArray()); // . 으로 split

                int file_extension_length = 0;

                if (temp_path_string[temp_path_string.Length - 1].ToLower().Equals("prj"))
                    file_extension_length = 1;
                else
                    file_extension_length = 0;

                if (temp_path_string.Length > 1)
                {
                    for (int i = 0; i < temp_path_string.Length - file_extension_length; i++)
                    {
                        file_name += temp_path_string[i];//똑같이 배열 원소 집어넣음
                        if (i < temp_path_string.Length - 1 - file_extension_length)
                            file_name += "."; // split 시킬 때 구분자로 썻던 . 껴줌
                    }

                    return path_string + file_name;
                }
                else
                {
                    return path_string + temp_path_string[temp_path_string.Length - 1];
                }
            }
            catch
            {
                return "";
            }
        }

        private void set_prj_name_path(string prj_path)
        {
            // PrjPath has no extension, so get_only_filename here only strips the folder;
            // "C:\proj\demo.prj" gives PrjPath "C:\proj\demo" and PrjName "demo".
            PrjData.PrjPath = find_prj_path(prj_path); //경로 추출
            PrjData.PrjName = get_only_filename(PrjData.PrjPath); //확장자 없는 파일 이름 추출
            TB_PRJ_NAME.Text = PrjData.PrjName;        // 확장자 없는 파일로 TextBox에 넣어줌
            TB_PROJECT_PATH.Text = PrjData.PrjPath; //TextBox에 파일 경로 넣어줌
            // The name is read back from the text box, so PrjData.PrjName ends up with whatever
            // the box holds after the assignment above.
            PrjData.PrjName = TB_PRJ_NAME.Text; ; // 확장자 없는 파일 이름 저장 , 이후에 원하는 파일 이름으로 변경가능
        }

    }
}
