/*
 * Shows a log of traffic with the device under test by polling sharedData every 250 ms. Each tick
 * copies the port name and baud rate into labels, then appends any pending command in blue and any
 * pending reply in maroon. It empties each shared string after showing it, so each one appears
 * once. Buttons save the log as a plain text file or clear it, and closing the window sets two
 * shared flags.
 */
using System;
using System.Drawing;

using System.Windows.Forms;

using CefSharp;
using CefSharp.WinForms;

namespace PritaVel
{
    public partial class Form_dut_ctrl : Form
    {
        SharedData SharedData;

        public Form_dut_ctrl(SharedData shared)
        {
            InitializeComponent();

            SharedData = shared;
        }

        private void timer_cmd_shell_Tick(object sender, EventArgs e)
        {
            LB_COMPORT.Text = SharedData.DUT_COMP;
            LB_BAUDRATE.Text = SharedData.DUT_BAUD;

            // A command is shown only when the flag is 1 and DUT_CMD is not empty. The flag
            // returns to 0 only in that case, so a raised flag with an empty command waits for a
            // later tick.
            if (SharedData.SendDutCmd_Flag == 1)
            {
                if (SharedData.DUT_CMD.Length > 0)
                {
                    // SelectionColor set at the end of the text applies to what AppendText adds
                    // next. No line break is added here, so lines break only where the shared
                    // string already holds one.
                    richTextBox1.SelectionColor = System.Drawing.Color.Blue;
                    if (CK_SHOW_TIME.Checked == true)
                    {
                        // DateTime.Now.ToString follows the current culture. The whole line then
                        // passes through get_current_time_mystr, so the AM/PM swap also touches
                        // the command text itself.
                        richTextBox1.AppendText(get_current_time_mystr(("[ " + DateTime.Now.ToString() + " ] " + SharedData.DUT_CMD)));
                    }
                    else
                    {
                        richTextBox1.AppendText(get_current_time_mystr(SharedData.DUT_CMD));
                    }

                    SharedData.DUT_CMD = "";
                    richTextBox1.ScrollToCaret();
                    richTextBox1.SelectionColor = System.Drawing.Color.Maroon;
                    SharedData.SendDutCmd_Flag = 0;
                }
            }

            // Replies need no flag: any non-empty DUT_RSP is appended, then emptied.
            if (SharedData.DUT_RSP.Length > 0)
            {
                try
                {
                    richTextBox1.SelectionColor = System.Drawing.Color.Maroon;
                    richTextBox1.AppendText(get_current_time_mystr(SharedData.DUT_RSP));
                    richTextBox1.ScrollToCaret();
                    richTextBox1.SelectionColor = System.Drawing.Color.Blue;
                    SharedData.DUT_RSP = "";
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// "오전", "오후" 표기를 "AM", "PM"으로 변경
        /// </summary>
        /// <param name="DateStr"></param>
        /// <returns></returns>
        private String get_current_time_mystr(String DateStr)
        {
            String DateStrEn = DateStr;
            DateStrEn = DateStrEn.Replace("오전", "AM");
            DateStrEn = DateStrEn.Replace("오후", "PM");
            return DateStrEn;
        }

        private void BT_SAVE_LOG_Click(object sender, EventArgs e)
        {
            if (richTextBox1.Text.Length == 0) { MessageBox.Show("The LOG box is empty"); return; }

            try
            {
                DateTime D_time = System.DateTime.Now;
                DateTime UTC_D = System.DateTime.UtcNow;
                // The offset is read from the local time zone in hours, including any fraction
                // such as 5.5, and the result is folded into -12 to 12.
                double UTC_off = TimeZoneInfo.Local.GetUtcOffset(D_time).TotalHours;

                if (UTC_off < -12) UTC_off = UTC_off + 24;
                else if (UTC_off > 12) UTC_off = UTC_off - 24;

                // ':' and '/' are not allowed in Windows file names, so they and spaces become
                // '_'.
                String c_time = (D_time.ToString() + " (UTC" + UTC_off.ToString() + "H)").Replace(":", "_");
                c_time = c_time.Replace(" ", "_");
                c_time = c_time.Replace("/", "_");

                c_time = c_time.Replace("오전", "AM");
                c_time = c_time.Replace("오후", "PM");

                String f_name = "DUT_CTRL_LOG_" + c_time + ".txt";

                // The name has no folder, so the file is written to the current working directory.
                // Process.Start then opens it with the program registered for .txt files.
                richTextBox1.SaveFile(f_name, RichTextBoxStreamType.PlainText);

                System.Diagnostics.Process.Start(f_name);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Saving the log failed: " + ex.Message);
            }
        }

        private void BT_CLR_LOG_Click(object sender, EventArgs e)
        {
            richTextBox1.Clear();
        }

        private void NUM_DUT_MON_FSIZE_ValueChanged(object sender, EventArgs e)
        {
            // The designer limits the size to 7 through 12 in steps of 0.5. A new Font replaces
            // the font for all text in the box.
            richTextBox1.Font = new Font("Consolas", (float)NUM_DUT_MON_FSIZE.Value, FontStyle.Regular);
        }

        private void Form2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Records in shared state that this popup is no longer open and has just been closed.
            SharedData.DUTShellPop_Flag = 0;
            SharedData.DUTShellPopClosed_Flag = 1;
        }
    }
}
