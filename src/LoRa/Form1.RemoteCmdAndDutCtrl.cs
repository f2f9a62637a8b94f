/*
 * Runs two line-by-line scripts from the main form: one sends RTB_SEND_CMD lines as remote
 * commands, and the other sends RTB_DUT_CMD_WIN lines to the DUT over serialPort_dut. Each
 * RUN/STOP button keeps its state in its own text. On RUN it starts a worker thread, and on STOP
 * it clears Module1.gAtest_flag, which the worker checks, along with gRunStopFlag, before every
 * line. Each worker checks the script first and sends nothing if the check fails. It then skips
 * '#' lines, pauses on SLEEP, and repeats the span between START_FOR and END_FOR using the shared
 * Module1 fields gForStartIdx, gForEndIdx, gFOR_ITER and gFOR_RUN_NUM. Helpers swap button images
 * from bitmap resources, lock and unlock controls around a run, and keep the line views in step
 * with the editors.
 */
using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using Line;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using System.Linq;

namespace LoRa
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Loads bitmap resource IMG from the running executable (GetModuleHandleA(null)) with
        /// LoadImageA, using type 0 and size 0x0 for a bitmap at its own size, and shows it as the
        /// panel background. The id is cast to ushort, so only its low 16 bits pick the resource;
        /// 105 stays 105.
        /// </summary>
        private unsafe void change_pn_img_to(Panel BT, int IMG)
        {
            void* hbitmap;
            int pImageResource;
            pImageResource = IMG;
            hbitmap = Module1.LoadImageA(Module1.GetModuleHandleA(null), (ushort)pImageResource, 0u, 0, 0, 0u);
            // A Win32Exception built with no arguments takes its message from the last Win32
            // error, which here is the one left by LoadImageA.
            if (hbitmap == null)
                throw new Win32Exception();
            try
            {
                IntPtr myhbmp = new IntPtr(hbitmap);
                // Image.FromHbitmap builds a GDI+ Bitmap with its own copy of the pixels, so the
                // GDI handle can be deleted on the next line without affecting the shown image.
                BT.BackgroundImage = Image.FromHbitmap(myhbmp);
                Module1.DeleteObject(hbitmap);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same load, convert and delete sequence as change_pn_img_to, but it sets PictureBox.Image
        /// instead of a background.
        /// </summary>
        private unsafe void system_change_pb_img_to(PictureBox Pb, int IMG)
        {
            void* hbitmap;
            int pImageResource;
            pImageResource = IMG;
            hbitmap = Module1.LoadImageA(Module1.GetModuleHandleA(null), (ushort)pImageResource, 0u, 0, 0, 0u);
            if (hbitmap == null)
                throw new Win32Exception();
            try
            {
                IntPtr myhbmp = new IntPtr(hbitmap);
                Pb.Image = Image.FromHbitmap(myhbmp);
                Module1.DeleteObject(hbitmap);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Same sequence as change_pn_img_to, but it sets Button.Image. The RUN/STOP toggles call
        /// it with 106 when switching to STOP and 105 when switching to RUN.
        /// </summary>
        private unsafe void system_change_bt_img_to(Button BT, int IMG)
        {
            void* hbitmap;
            int pImageResource;
            pImageResource = IMG;
            hbitmap = Module1.LoadImageA(Module1.GetModuleHandleA(null), (ushort)pImageResource, 0u, 0, 0, 0u);
            if (hbitmap == null)
                throw new Win32Exception();
            try
            {
                IntPtr myhbmp = new IntPtr(hbitmap);
                BT.Image = Image.FromHbitmap(myhbmp);
                Module1.DeleteObject(hbitmap);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Toggles the remote script run. RUN starts Send_Rwc_Rmt_Cmds_thrd_function on
        /// Send_Cmd_thr, and STOP only clears gAtest_flag so that the worker ends by itself.
        /// </summary>
        private void BT_UTIL_RMT_SEND_CMDS_Click(object sender, EventArgs e)
        {
            close_my_popup();

            if (RTB_SEND_CMD.Text.Length == 0)
            {
                MessageBox.Show("NO Commands");
                return;
            }

            // One connect attempt through system_con_rwc_idn is made before giving up. If the flag
            // is still 0 afterwards, the status is set to unconnected.
            if (Module1.gRWC5020_IsConnected == 0)
            {
                system_con_rwc_idn();
            }

            if (Module1.gRWC5020_IsConnected == 0)
            {
                MessageBox.Show("RWC502x is not Connected");
                system_setup_rwc5020_stat_uncon();
                return;

            }

            if (Module1.gRWC5020_IsConnected == 0)
            {
                return;
            }


            // "NONE" marks an unset project or DUT name, and both must be set before a run.
            if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("You have to create or open a Project");
                return;
            }
            if (PrjData.DutName.Equals("NONE"))
            {
                MessageBox.Show("You have to create a DUT name");
                return;
            }

            // The match includes the leading spaces, so any other button text makes the click do
            // nothing after the checks.
            if (BT_UTIL_RMT_SEND_CMDS.Text == "       RUN")
            {
                BT_UTIL_RMT_SEND_CMDS.Text = "       STOP";
                system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, 106);

                Module1.gRunStat = _run_mode_t.RMT_RUN;
                Module1.gProgRunningFlag = 1;
                // gAtest_flag is the flag the worker polls between lines, so it must be 1 before
                // the thread starts or the worker would stop at once.
                Module1.gAtest_flag = 1;
                Send_Cmd_thr = new Thread(new ThreadStart(Send_Rwc_Rmt_Cmds_thrd_function));
                Send_Cmd_thr.Start();
                timer_stop_mon.Start();

            }
            else if (BT_UTIL_RMT_SEND_CMDS.Text == "       STOP")
            {
                BT_UTIL_RMT_SEND_CMDS.Text = "       RUN";
                system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, 105);
                // The worker finishes its current line, sees the cleared flag, then resets the
                // flags and restores the buttons and the RUN text itself.
                Module1.gAtest_flag = 0;
            }

        }

        /// <summary>
        /// Toggles the DUT script run in the same way as the remote run, but needs an open
        /// serialPort_dut instead of a remote connection.
        /// </summary>
        private void BT_DUT_CTRL_RUN_SEND_Click(object sender, EventArgs e)
        {

            close_my_popup();
            if (RTB_DUT_CMD_WIN.Text.Length == 0)
            {
                MessageBox.Show("NO Commands");
                return;
            }


            if (!serialPort_dut.IsOpen)
            {
                MessageBox.Show("Connect serial port to DUT");
                return;
            }

            if (serialPort_dut.IsOpen == false)
            {
                return;
            }

            if (PrjData.PrjName.Equals("NONE"))
            {
                MessageBox.Show("You have to create or open a Project");
                return;
            }
            if (PrjData.DutName.Equals("NONE"))
            {
                MessageBox.Show("You have to create a DUT name");
                return;
            }
            if (BT_DUT_CTRL_RUN_SEND.Text == "       RUN")
            {
                system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, 106);
                BT_DUT_CTRL_RUN_SEND.Text = "       STOP";

                // Unlike the remote run, gAtest_flag is not set here. Ctrl_DUT_Cmds_thrd_function
                // sets it only after its script check passes.
                Module1.gRunStat = _run_mode_t.DUT_RUN;
                Module1.gProgRunningFlag = 1;

                Send_Cmd_thr = new Thread(new ThreadStart(Ctrl_DUT_Cmds_thrd_function));
                Send_Cmd_thr.Start();
            }
            else if (BT_DUT_CTRL_RUN_SEND.Text == "       STOP")
            {
                system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, 105);
                BT_DUT_CTRL_RUN_SEND.Text = "       RUN";
                Module1.gAtest_flag = 0;
                timer_stop_mon.Start(); /* to stop stuck  */
            }
        }



        /// <summary>
        /// Finds the loop markers in RTB_SEND_CMD and reads the repeat count, then runs the same
        /// check as the Verify button. Later marker lines overwrite earlier ones, so only the last
        /// START_FOR and the last END_FOR count.
        /// </summary>
        private void rmt_scan_cmds_for_context()
        {
            int i = 0;
            string[] sdata_array, sdata_word;

            sdata_array = null;
            sdata_word = null;
            int my_line_no;
            EventArgs myargse = null;
            //This section is just for calling CMD verify function
            object mySender = null;

            i = 0;
            // With these reset, a script without START_FOR leaves gFOR_ITER at 0, which the worker
            // treats as a single pass with no jump back.
            Module1.gForStartIdx = 0;
            Module1.gForEndIdx = 0;
            Module1.gFOR_ITER = 0;
			Module1.gFOR_RUN_NUM=0;
            sdata_array = RTB_SEND_CMD.Lines;
            my_line_no = sdata_array.Length;

            for (i = 0; i < my_line_no; i++)
            {
                if (sdata_array[i].Contains("START_FOR"))
                {
                    Module1.gForStartIdx = i;
                    sdata_word = sdata_array[i].Split(Module1.myStr2CharArr(" "));
                    // A bare "START_FOR" splits into one word, so gFOR_ITER stays at 0 and the
                    // span runs once. "START_FOR 3" gives a last word of "3".
                    if (sdata_word.Length >= 2)
                    {
                        if (!sdata_word[sdata_word.Length - 1].Equals(""))
                        {
                            // A negative count becomes 1. A count of 0 is kept, and because the
                            // jump needs gFOR_ITER above 1, both 0 and 1 mean a single pass. A
                            // word that is not a number is read as one pass.
                            int for_iter_val;
                            if (!int.TryParse(sdata_word[sdata_word.Length - 1], out for_iter_val))
                                for_iter_val = 1;
                            Module1.gFOR_ITER = (for_iter_val < 0) ? 1 : for_iter_val;
                        }
                        else
                        {
                            // A trailing space makes Split return an empty last word, which is
                            // read as a count of 1.
                            Module1.gFOR_ITER = 1;
                        }
                    }
                }
                if (sdata_array[i].Contains("END_FOR"))
                {
                    Module1.gForEndIdx = i;
                }
            }
            // The Verify handler is called directly with null sender and args, so its result is
            // shown exactly as after a manual Verify click.
            BT_UTIL_RMT_VERIFY_CMD_Click(mySender, myargse);

        }
        /// <summary>
        /// Locks the editor and the remote script buttons for a run. The RUN/STOP button stays
        /// enabled so the run can still be stopped.
        /// </summary>
        private void disable_buttons_for_rmt()
        {
            gui_disable_all_main_menu();

            BT_UTIL_RMT_SEND_CMDS.Enabled = true;
            BT_UTIL_RMT_SAVE_CMD.Enabled = false;
            BT_UTIL_RMT_OPEN_FILE.Enabled = false;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = false;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = false;

            CB_RWC5020A_USAGE_TEMPLATE.Enabled = false;

            BT_UTIL_RMT_STEP_SEND.Enabled = false;
            BT_UTIL_RMT_SEND_LINE.Enabled = false;

            RTB_SEND_CMD.Enabled = false;


        }

        /// <summary>
        /// Unlocks the remote script controls after a run.
        /// </summary>
        private void enable_buttons_after_rmt()
        {
            BT_UTIL_RMT_SEND_CMDS.Enabled = true;
            BT_UTIL_RMT_SAVE_CMD.Enabled = true;
            BT_UTIL_RMT_OPEN_FILE.Enabled = true;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = true;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = true;
            CB_RWC5020A_USAGE_TEMPLATE.Enabled = true;
            BT_UTIL_RMT_STEP_SEND.Enabled = true;
            BT_UTIL_RMT_SEND_LINE.Enabled = true;

            RTB_SEND_CMD.Enabled = true;
            BT_UTIL_RMT_SEND_CMDS.Enabled = true;



            // Resetting the text here means the next click is read as RUN even when the run ended
            // without STOP being pressed.
            BT_UTIL_RMT_SEND_CMDS.Text = "       RUN";
            system_change_bt_img_to(BT_UTIL_RMT_SEND_CMDS, 105);

        }

        /// <summary>
        /// Locks the remote script controls as well as the DUT ones, leaving only the DUT RUN/STOP
        /// button enabled.
        /// </summary>
        private void disable_buttons_for_dut_ctrl()
        {
            gui_disable_all_main_menu();

            BT_UTIL_RMT_SEND_CMDS.Enabled = false;
            BT_UTIL_RMT_SAVE_CMD.Enabled = false;
            BT_UTIL_RMT_OPEN_FILE.Enabled = false;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = false;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = false;
            CB_RWC5020A_USAGE_TEMPLATE.Enabled = false;
            BT_UTIL_RMT_STEP_SEND.Enabled = false;
            BT_UTIL_RMT_SEND_LINE.Enabled = false;

            BT_DUT_CTRL_RUN_SEND.Enabled = true;

            BT_CLEAR_DUT_CMD_SCR.Enabled = false;

            BT_CON_DUT_RS232.Enabled = false;

            BT_SHOW_DUT_CMD.Enabled = false;
            BT_DUT_CTRL_FILE_SAVE.Enabled = false;
            BT_DUT_CTRL_FILE_OPEN.Enabled = false;
            BT_SEND_DUT_CTRL_CMD.Enabled = false;
            BT_SEND_DUT_CTRL_CMD_LINE.Enabled = false;
            RTB_SEND_CMD.Enabled = false;
        }
        /// <summary>
        /// Undoes disable_buttons_for_dut_ctrl. It also enables the three tab-select buttons and
        /// lets set_cert_tab_en_disen decide the state of the cert tab.
        /// </summary>
        private void enable_buttons_after_dut_ctrl()
        {
            BT_SEL_LINK_LOG_TAB.Enabled = true;
            BT_SEL_UTIL_TAB.Enabled = true;
            BT_SEL_PERF_TAB.Enabled = true;

            set_cert_tab_en_disen();

            BT_UTIL_RMT_SEND_CMDS.Enabled = true;
            BT_UTIL_RMT_SAVE_CMD.Enabled = true;
            BT_UTIL_RMT_OPEN_FILE.Enabled = true;
            BT_UTIL_RMT_VERIFY_CMD.Enabled = true;
            BT_UTIL_RMT_CLEAR_CMD.Enabled = true;
            CB_RWC5020A_USAGE_TEMPLATE.Enabled = true;
            BT_UTIL_RMT_STEP_SEND.Enabled = true;
            BT_UTIL_RMT_SEND_LINE.Enabled = true;

            BT_DUT_CTRL_RUN_SEND.Enabled = true;

            BT_CLEAR_DUT_CMD_SCR.Enabled = true;

            BT_CON_DUT_RS232.Enabled = true;

            BT_SHOW_DUT_CMD.Enabled = true;
            BT_DUT_CTRL_FILE_SAVE.Enabled = true;
            BT_DUT_CTRL_FILE_OPEN.Enabled = true;
            BT_SEND_DUT_CTRL_CMD.Enabled = true;
            BT_SEND_DUT_CTRL_CMD_LINE.Enabled = true;
            RTB_SEND_CMD.Enabled = true;
            BT_DUT_CTRL_RUN_SEND.Text = "       RUN";
            system_change_bt_img_to(BT_DUT_CTRL_RUN_SEND, 105);

        }

        /// <summary>
        /// Returns "" without querying when the command is empty. Otherwise it returns what
        /// query_remote_cmd gives for the command with the value 3000.
        /// </summary>
        private string send_rwc_rmt_cmd_str(string str)
        {
            string rsp_str;

            rsp_str = "";
            if (!str.Equals(""))
            {
                rsp_str = query_remote_cmd(str, 3000);
            }
            return rsp_str;

        }



        /// <summary>
        /// Worker for the remote run. It checks every line and sends nothing if any line fails,
        /// then sends lines in order, repeating the START_FOR span, and finally resets the shared
        /// flags and unlocks the UI.
        /// </summary>
        private void Send_Rwc_Rmt_Cmds_thrd_function()
        {

            int i;
            string[] sdata_cmd;
            string sdata_scr, sdata_temp_verify;
            int no_of_lines;
            string[] sdata_recv_str; //For SLEEP

            int verify_result;
            int num_wrong_cmd;

            int mytemp_cur_line;
            sdata_cmd = null;
            sdata_scr = null;
            sdata_temp_verify = null;
            sdata_recv_str = null;


            // The scan must run first, because it resets gFOR_RUN_NUM and sets the loop indices
            // and count that the send loop below relies on.
            rmt_scan_cmds_for_context();
            sdata_cmd = RTB_SEND_CMD.Lines;
            no_of_lines = sdata_cmd.Length;

            sdata_scr = "";
            num_wrong_cmd = 0;

            i = 0;
            verify_result = 0;

            for (i = 0; i < no_of_lines; i++)
            {
                // A line with "D<" anywhere in it is checked against the DUT command table in
                // DGRID_DUT_CMD, and every other line, blank ones included, is checked as a remote
                // command. A nonzero result counts as an error.
                if (sdata_cmd[i].Contains("D<"))
                {
                    verify_result = Module1.verify_dut_cmd_2(sdata_cmd[i], DGRID_DUT_CMD);
                }
                else
                {
                    verify_result = Module1.verify_rwc_cmd_2(sdata_cmd[i]);
                }

                if (verify_result != 0) //wrong syntax
                {
                    num_wrong_cmd++;
                    // Error numbers are 1-based. Failures at indices 0 and 4 give "Err #:1\nErr
                    // #:5\n".
                    mytemp_cur_line = i + 1;
                    sdata_scr = sdata_scr + "Err #:" + mytemp_cur_line.ToString() + "\n";
                }
            }

            if (num_wrong_cmd != 0) //wrong syntax
            {
                // With errors nothing is sent, and the method still runs the reset and unlock
                // steps at its end.
                SetText(1012, "Still there are some wrong commands\n" +
                    "If you want to use DUT commands(D<..),\n" +
                    "Please load them using DUT command mapper\n" +
                    "" + sdata_scr);
            }
            else
            {
                disable_buttons_for_rmt(); /*Since commands are ok, disable buttons*/

                for (i = 0; i < no_of_lines; i++)
                {
                    // Both stop flags are checked before each line, so a stop takes effect between
                    // lines and never in the middle of one.
                    if (Module1.gAtest_flag == 0)
                    {
                        break;
                    }
                    if (Module1.gRunStopFlag == 1)
                    {
                        break;
                    }

                    mytemp_cur_line = i;
                    // The label shows the 0-based index, unlike the 1-based error list. Invoke
                    // runs the update on the UI thread and waits for it.
                    this.Invoke((MethodInvoker)delegate { LB_SENDING_LINE.Text = "Sending:" + mytemp_cur_line.ToString(); });

                    // Any line containing "#" is skipped. Because this test comes first, "# SLEEP
                    // 100" is skipped and is not a pause.
                    if (sdata_cmd[i].Contains("#"))
                    {

                    }
                    else if (sdata_cmd[i].Equals("\n"))
                    {


                    }
                    else if (sdata_cmd[i].Contains("SLEEP"))
                    {
                        sdata_recv_str = sdata_cmd[i].Split(Module1.myStr2CharArr(" "));
                        // "SLEEP 500" splits into two words, and 500 is passed to Module1.Sleep.
                        if ((sdata_recv_str.Length >= 2) && (Module1.gAtest_flag != 0) && int.TryParse(sdata_recv_str[sdata_recv_str.Length - 1], out int sleep_ms))
                        {
                            // The pause is in milliseconds and uses the last space-separated word;
                            // a word that is not a number gives no pause. A negative value wraps to
                            // a very large uint when cast.
                            Module1.Sleep((uint)sleep_ms);
                        }
                    }
                    else if (sdata_cmd[i].Contains("START_FOR"))
                    {
                        // The pass shown is 1-based. It prints ITER:1 first, and ITER:2 after the
                        // first jump back.
                        mytemp_cur_line = Module1.gFOR_RUN_NUM + 1;

                        SetText(1012, "-->ITER:" + mytemp_cur_line.ToString()+"\n");

                    }
                    else if (sdata_cmd[i].Contains("END_FOR"))
                    {

                    }
                    else
                    {


                        // Every other line, including blank ones, goes to
                        // parse_and_send_line_command, with RTB_RSP_FROM_DUT passed along for its
                        // output.
                        parse_and_send_line_command(sdata_cmd[i], RTB_RSP_FROM_DUT);
                    }
                    // The jump is taken on the line just before END_FOR. With START_FOR 3 at index
                    // 0 and END_FOR at 3, reaching i=2 sets i to -1, and the loop increment brings
                    // it back to 0. This happens while gFOR_ITER goes 3→2→1, giving three passes,
                    // and END_FOR is reached only on the last one.
                    if (Module1.gFOR_ITER > 1)
                    {
                        if (i == (Module1.gForEndIdx - 1))
                        {

                            Module1.gFOR_RUN_NUM++;
                            i = Module1.gForStartIdx - 1;
                             Module1.gFOR_ITER--;
                        }
                    }
                }
            }
            // This runs on the worker thread, so the label is cleared on the UI thread. The flags
            // are reset in this order so the stop monitor and the RUN button see an idle state.
            this.Invoke((MethodInvoker)delegate { LB_SENDING_LINE.Text = ""; });
            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
            Module1.gRunStat = _run_mode_t.RMT_RUN;
            Module1.gTimer_stop_mon_flag = 0;

            enable_buttons_after_rmt();


        }

        /// <summary>
        /// Worker for the DUT run. It checks the lines, reads the loop markers itself, sends each
        /// line through send_dut_ctrl_cmd, and then resets the flags and unlocks the UI.
        /// </summary>
        private void Ctrl_DUT_Cmds_thrd_function()
        {
            int i, j;
            string[] sdata_cmd;
            int no_of_lines;
            int start_for_i;
            int start_sleep;

            string[] sdata_recv_str;
            int connect_result;
            int verify_result;
            int num_wrong_cmd;

            int myTimingMode, myForStart_temp;
            int mytemp_cur_line;

            start_for_i = 1;
            start_sleep = 0;
            sdata_recv_str = null;
            sdata_cmd = null;
            connect_result = 0;
            sdata_cmd = RTB_DUT_CMD_WIN.Lines;
            no_of_lines = sdata_cmd.Length;

            num_wrong_cmd = 0;
            verify_result = 0;


            start_sleep = 0;

            for (i = 0; i < no_of_lines; i++)
            {
                // Lines are checked only once a DUT command table is loaded. Otherwise
                // num_wrong_cmd stays 0 and every line is sent.
                if (Module1.gDutCmdLoaded == 1) /*verify only downloaded commands */
                {
                    verify_result = Module1.verify_dut_cmd(sdata_cmd[i], DGRID_DUT_CMD);
                    if (verify_result != 0) //wrong syntax
                    {
                        num_wrong_cmd++;
                    }
                }

            }

            // gForStartIdx and gForEndIdx are set in this scan for the DUT loop.
            myTimingMode = start_for_i = 0;
            for (i = 0; i < no_of_lines; i++)
            {
                if (sdata_cmd[i].Contains("START_FOR"))
                {
                    Module1.gForStartIdx = i;
                    sdata_recv_str = sdata_cmd[i].Split(Module1.myStr2CharArr(" "));
                    if (sdata_recv_str.Length >= 2)
                    {
                        // The count is parsed twice. The first parse only tests whether it is a
                        // number, and start_for_i, which later permits jumping back, is left at 1
                        // only when the count parses and is at least 1.
                        try
                        {
                            myForStart_temp = int.Parse(sdata_recv_str[sdata_recv_str.Length - 1]);
                            start_for_i = 1;
                        }
                        catch (System.Exception)
                        {
                            // A word that is not a number, as in "START_FOR abc", gives a count of
                            // 1 and no looping.
                            start_for_i = 0;
                            Module1.gFOR_ITER = 1;
                        }
                        if (start_for_i == 1)
                        {
                            try
                            {
                                Module1.gFOR_ITER = int.Parse(sdata_recv_str[sdata_recv_str.Length - 1]);
                                start_for_i = 1;
                                // "START_FOR 0" or a negative count becomes 1 with start_for_i 0,
                                // so the span runs once. "START_FOR 4" gives four passes.
                                if (Module1.gFOR_ITER < 1)
                                {
                                    Module1.gFOR_ITER = 1;
                                    start_for_i = 0;
                                }
                            }
                            catch (System.Exception)
                            {
                                start_for_i = 0;
                                Module1.gFOR_ITER = 1;
                            }
                        }
                    }
                }
                if (sdata_cmd[i].Contains("END_FOR"))
                {
                    Module1.gForEndIdx = i;
                }
            }
            // Without a START_FOR line, gFOR_ITER keeps whatever value it had before. That value
            // is logged here but never used, because start_for_i stays 0.
            myForStart_temp = Module1.gFOR_ITER;
            SetText(1027, "Ctrl_DUT_Cmds_thrd_function() iter=" + myForStart_temp.ToString()+"\n");

            if (num_wrong_cmd == 0)
            {
                disable_buttons_for_dut_ctrl(); /*Since commands are ok, disable buttons*/
            }
            else
            {
                enable_buttons_after_dut_ctrl();
                mytemp_cur_line = no_of_lines;
                MessageBox.Show("Total command lines:" + mytemp_cur_line.ToString() + "\nBut, still there are some errors\nPlease fix commands");
                // Abort is called on Send_Cmd_thr, which is this same thread, so the flags are
                // reset before the abort is raised.
                Module1.gAtest_flag = 0;
                Module1.gProgRunningFlag = 0;
                Send_Cmd_thr.Abort();
                return;
            }

            // The worker itself marks the run active and restarts the pass counter, because the
            // RUN click does neither for the DUT path.
            Module1.gAtest_flag = 1;
            Module1.gFOR_RUN_NUM = 0;

            for (i = 0; i < no_of_lines; i++)
            {
                if (Module1.gAtest_flag == 0)
                {
                    break;
                }

                if (Module1.gRunStopFlag == 1)
                {
                    break;
                }

                if (sdata_cmd[i].Contains("#"))
                {


                }
                else if (sdata_cmd[i].Equals("\n"))
                {


                }
                else if (sdata_cmd[i].Contains("SLEEP"))
                {
                    // Trimming first stops a trailing space from producing an empty last word, so
                    // "SLEEP 200 " still pauses for 200.
                    sdata_recv_str = sdata_cmd[i].Trim().Split(Module1.myStr2CharArr(" "));
                    if ((sdata_recv_str.Length >= 2) && (Module1.gAtest_flag != 0) && int.TryParse(sdata_recv_str[sdata_recv_str.Length - 1], out int sleep_ms))
                    {
                        Module1.Sleep((uint)sleep_ms);
                    }
                }
                else if (sdata_cmd[i].Contains("START_FOR") || sdata_cmd[i].Contains("END_FOR")) /* START_FOR or END_FOR*/
                {
                    if (sdata_cmd[i].Contains("START_FOR"))
                    {
                        myForStart_temp = Module1.gFOR_RUN_NUM + 1;
                        SetText(1027, "-->ITER:" + myForStart_temp.ToString() + "\n");
                    }

                }
                else
                {

                    // Empty lines are not sent to the DUT.
                    if (sdata_cmd[i].Length > 0)
                    {
                        send_dut_ctrl_cmd(sdata_cmd[i]);

                    }

                }

                // Looping needs both a valid count (start_for_i) and more than one pass left.
                // Otherwise the jump is skipped and the script runs straight through.
                if ((start_for_i == 1) && (Module1.gFOR_ITER > 1))
                {
                    if (i == (Module1.gForEndIdx - 1))
                    {

                        Module1.gFOR_RUN_NUM++;
                        // As in the remote worker, setting i to the START_FOR index minus one
                        // makes the loop increment land back on the START_FOR line.
                        i = Module1.gForStartIdx - 1;
                        Module1.gFOR_ITER--;
                    }
                }
            }

            Module1.gAtest_flag = 0;
            Module1.gProgRunningFlag = 0;
            Module1.gRunStat = _run_mode_t.DUT_RUN;
            // Flags are cleared before timer_stop_mon starts and the buttons return, so both see
            // an idle run state.
            timer_stop_mon.Start();/* to stop stuck  */
            enable_buttons_after_dut_ctrl();

        }

        /// <summary>
        /// Clearing gAtest_flag stops whichever worker is running at its next line check, and a
        /// line already being sent finishes first.
        /// </summary>
        private void BT_UTIL_RMT_STOP_CMD_Click(object sender, EventArgs e)
        {
            LB_SENDING_LINE.Text = "";
            Module1.gAtest_flag = 0; /* to stop stuck  */
            timer_stop_mon.Start();/* it was added for stop*/

        }

        private void BT_UTIL_RMT_VERIFY_CMD_Click(object sender, EventArgs e)
        {
            verify_cmd_and_show_result(RTB_SEND_CMD);
        }

        private void BT_UTIL_RMT_CLEAR_CMD_Click(object sender, EventArgs e)
        {
            RTB_SEND_CMD.Clear();
            TB_UTIL_RMT_CMD_LINE.Text = "";
        }


        private void BT_UTIL_RMT_STEP_SEND_Click(object sender, EventArgs e)
        {
            // After the Value change below, ctrl_cmd_indexing_showing runs for the next script
            // line.
            int mytemp = 1; //because a line move "1"

            if (TB_UTIL_RMT_CMD_LINE.Text.Equals(""))
            {
                return;
            }
            if (Module1.gRWC5020_IsConnected == 0)
            {
                MessageBox.Show("Connect RWC502x Please");
                return;
            }

            if (TB_UTIL_RMT_CMD_LINE.Text.Length > 0)
            {
                // Setting Value raises ValueChanged at once, so ctrl_cmd_indexing_showing runs on
                // TB_UTIL_RMT_CMD_LINE before the send below reads that box.
                NUM_UTIL_RMT_GET_LINE.Value += mytemp;
                send_rwc_rmt_cmd(TB_UTIL_RMT_CMD_LINE.Text);
            }
        }

        private void BT_UTIL_RMT_SEND_LINE_Click(object sender, EventArgs e)
        {
            if (TB_UTIL_RMT_CMD_LINE.Text.Equals(""))
            {
                return;
            }
            // Sends the text box contents as they are, without moving the line selector.
            send_rwc_rmt_cmd(TB_UTIL_RMT_CMD_LINE.Text);
        }

        private void NUM_DUT_CTRL_CMD_ValueChanged(object sender, EventArgs e)
        {
            // Refreshes TB_DUT_CTRL_CMD from RTB_DUT_CMD_WIN for the newly chosen index.
            Module1.ctrl_cmd_indexing_showing(RTB_DUT_CMD_WIN, NUM_DUT_CTRL_CMD, TB_DUT_CTRL_CMD);
        }

        private void NUM_UTIL_RMT_GET_LINE_ValueChanged(object sender, EventArgs e)
        {
            // Refreshes TB_UTIL_RMT_CMD_LINE from RTB_SEND_CMD for the newly chosen index.
            Module1.ctrl_cmd_indexing_showing(RTB_SEND_CMD, NUM_UTIL_RMT_GET_LINE, TB_UTIL_RMT_CMD_LINE);

        }


        private void RTB_SEND_CMD_KeyDown(object sender, KeyEventArgs e)
        {

            // Pressing Enter in the editor runs the same refresh as changing the line selector.
            if (e.KeyCode == Keys.Return)
            {
                Module1.ctrl_cmd_indexing_showing(RTB_SEND_CMD, NUM_UTIL_RMT_GET_LINE, TB_UTIL_RMT_CMD_LINE);
            }
        }

        private void RTB_SEND_CMD_VScroll(object sender, EventArgs e)
        {
            // Both scrolling and editing call calc_line_num_of_script, so RTB_UTIL_RMT_CMD_LINES
            // follows either kind of change.
            calc_line_num_of_script(RTB_SEND_CMD, RTB_UTIL_RMT_CMD_LINES);
        }

        private void RTB_SEND_CMD_TextChanged(object sender, EventArgs e)
        {
            calc_line_num_of_script(RTB_SEND_CMD, RTB_UTIL_RMT_CMD_LINES);

        }

        private void RTB_DUT_CMD_WIN_VScroll(object sender, EventArgs e)
        {
            // Same pairing for the DUT editor and RTB_DUT_CMD_LINE.
            calc_line_num_of_script(RTB_DUT_CMD_WIN, RTB_DUT_CMD_LINE);
        }

        private void RTB_DUT_CMD_WIN_TextChanged(object sender, EventArgs e)
        {
            calc_line_num_of_script(RTB_DUT_CMD_WIN, RTB_DUT_CMD_LINE);

        }

        //This is for showing the result
        private void just_take_time(string @string)
        {
            // The 300 ms Thread.Sleep blocks the calling thread, leaving the status text just set
            // on display for that time.
            TB_STATUS.Text = @string;
            Thread.Sleep(300);
        }

        /// <summary>
        /// Appends an RTF file to myRtb with its formatting, by loading it into RTB_TMP and pasting
        /// the contents at the end of myRtb.
        /// </summary>
        private void add_summary_report(RichTextBox myRtb, string filename)
        {
            // openFileDialog1 keeps this name as its default file name for the next time the
            // dialog is used.
            openFileDialog1.FileName = filename;

            try
            {
                // A missing file or a file that is not RTF throws here, the catch below drops the
                // exception, and nothing is appended.
                RTB_TMP.LoadFile(filename, RichTextBoxStreamType.RichText);
                RTB_TMP.SelectAll();
                // Copy places the text on the system clipboard, replacing whatever the clipboard
                // held before.
                RTB_TMP.Copy();
                // Moving the caret to the end makes Paste append the text instead of replacing any
                // selection in myRtb.
                myRtb.SelectionStart = myRtb.Text.Length;
                myRtb.ScrollToCaret();

                myRtb.Paste();

            }
            catch (Exception)
            {



            }
        }
    }
}
