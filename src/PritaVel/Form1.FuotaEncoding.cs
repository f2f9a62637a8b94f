/*
 * Prepares a firmware file for over-the-air fragmented delivery and sends the matching
 * certification settings to the tester. A file chosen in the open dialog is later split into
 * fixed-size zero-padded fragments, and an equal number of parity fragments is added, each the XOR
 * of source fragments picked by a pseudo-random matrix row. The encoded bytes are kept in
 * nst.fuota_buf together with the fragment count and pad size, and send_cmd_cert_fuota_params
 * reads them back when it issues CONF commands and uploads the buffer. The file also holds small
 * form handlers for keys, receive gain and power-test limit checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Diagnostics.PerformanceData;


namespace PritaVel
{    
    public partial class Form1 : Form
    {
        /// <summary>
        /// Looks up a fragment size from the region label and the downlink data-rate combo. Region
        /// tests run in order, so a label matching an earlier group never reaches a later one. A
        /// region that matches no group returns 0, while an unlisted data rate inside a matched
        /// group falls back to 242. The underscore in "DR1_" keeps it from matching "DR10"–"DR12",
        /// which are tested separately in the US and AU groups.
        /// </summary>
        short get_frac_of_fuota()
        {
            short ret = 0;

            if (LB_CFG_REGION.Text.Contains("EU_8") || LB_CFG_REGION.Text.Contains("EU_4") ||
                LB_CFG_REGION.Text.Contains("IN") || LB_CFG_REGION.Text.Contains("KR") ||
                LB_CFG_REGION.Text.Contains("RU")|| LB_CFG_REGION.Text.Contains("KZ") ||
                LB_CFG_REGION.Text.Contains("IL"))
            {
                if (CB_FUOTA_DL_DR.Text.Contains("DR0_")) ret = 51;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR1_")) ret = 51;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR2_")) ret = 51;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR3_")) ret = 115;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR4_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR5_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR6_")) ret = 242;
                else ret = 242;
            }
            else if (LB_CFG_REGION.Text.Contains("AS"))
            {
                if (CB_FUOTA_DL_DR.Text.Contains("DR0_")) ret = 51;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR1_")) ret = 51;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR2_")) ret = 115;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR3_")) ret = 115;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR4_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR5_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR6_")) ret = 242;
                else ret = 242;
            }
            else if (LB_CFG_REGION.Text.Contains("US"))
            {
                if (CB_FUOTA_DL_DR.Text.Contains("DR0_")) ret = 11;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR1_")) ret = 53;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR2_")) ret = 125;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR3_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR4_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR8_")) ret = 53;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR9_")) ret = 129;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR10")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR11")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR12")) ret = 242;
                else ret = 242;
            }
            else if (LB_CFG_REGION.Text.Contains("AU"))
            {
                if (CB_FUOTA_DL_DR.Text.Contains("DR0_")) ret = 51;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR1_")) ret = 51;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR2_")) ret = 51;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR3_")) ret = 115;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR4_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR5_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR6_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR8_")) ret = 53;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR9_")) ret = 129;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR10")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR11")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR12")) ret = 242;
                else ret = 242;
            }
            else if (LB_CFG_REGION.Text.Contains("CN"))
            {
                if (CB_FUOTA_DL_DR.Text.Contains("DR0_")) ret = 23;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR1_")) ret = 23;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR2_")) ret = 86;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR3_")) ret = 184;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR4_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR5_")) ret = 242;
                else if (CB_FUOTA_DL_DR.Text.Contains("DR6_")) ret = 242;
                else ret = 242;
            }
            return (ret);
        }

        /// <summary>
        /// Reads the whole file and returns one lowercase hex string per fragment: first every
        /// source fragment, then `redundancy` parity fragments. Example: a 1000-byte file with
        /// fragmentSize 242 gives ceil(1000/242) = 5 source fragments, and the fifth holds 32 file
        /// bytes followed by 210 zeros. With redundancy 5 the list holds 10 strings.
        /// </summary>
        public List<string> js_ldpc_V1_Encode(int fragmentSize, int redundancy, string filePath)
        {

            byte[] byteArray = File.ReadAllBytes(filePath);
            int bodyLength = byteArray.Length;


            List<byte[]> byteArrays = new List<byte[]>();
            List<string> resultArr = new List<string>();


            // 1. 원본 분할
            for (int i = 0; i < Math.Ceiling((decimal)bodyLength / fragmentSize); i++)
            {
                int offset = i * fragmentSize;
                int length = Math.Min(fragmentSize, bodyLength - offset);
                // Each fragment is always fragmentSize long, so the last one is padded with zeros
                // past `length`.
                byte[] data = new byte[fragmentSize];


                Array.Copy(byteArray, offset, data, 0, length);
                byteArrays.Add(data);


                resultArr.Add(BitConverter.ToString(data).Replace("-", string.Empty).ToLower());
            }

            // The number of source fragments is the width of every matrix row. Only these first
            // entries of byteArrays are XORed, so parity never depends on earlier parity rows even
            // though the list keeps growing.
            int offsetIndex = byteArrays.Count;


            // 2. n개(리던던시) 만큼 생성
            for (int i = 0; i < redundancy; i++)
            {
                byte[] data = new byte[fragmentSize];


                byte[] mtxRow = null;
                // Only the exact text "V1" selects MatrixLine; any other text uses MatrixLine_V2.
                // Row numbers start at 1, and each row number seeds its own generator, so row i is
                // the same on every call for the same fragment count.
                if (CB_FUOTA_ENC_VERSION.Text == "V1")
                {
                    // V1 -old
                    mtxRow = MatrixLine(i + 1, offsetIndex);
                }
                else
                {
                    // V2 -new
                    mtxRow = MatrixLine_V2(i + 1, offsetIndex);
                }

                for (int lineIndex = 0; lineIndex < offsetIndex; lineIndex++)
                {
                    // A 1 in the row adds that source fragment into the parity bytes with XOR. A
                    // row with no 1s leaves an all-zero parity fragment.
                    if (mtxRow[lineIndex] == 1)
                    {
                        // XOR
                        for (int j = 0; j < fragmentSize; j++)
                        {
                            data[j] ^= byteArrays[lineIndex][j];
                        }
                    }
                }
                byteArrays.Add(data);
                resultArr.Add(BitConverter.ToString(data).Replace("-", string.Empty).ToLower());
            }


            return resultArr;
        }

        /// <summary>
        /// Advances a shift register one step. The feedback bit is bit 0 XOR bit 5, it is placed at
        /// bit 22, and the rest shifts right, so a positive state stays below 2^23. Example: x = 1
        /// gives b0 = 1, b5 = 0, fb = 1, then x becomes 0 and finally 1 &lt;&lt; 22 = 4194304.
        /// </summary>
        private static int Prbs23(int x)
        {
            int b0, b5, fb;
            b0 = (x & 1) >> 0;
            b5 = (x & 0x20) >> 5;
            fb = b0 ^ b5;
            x >>= 1;
            x |= (fb << 22);
            return (x);
        }

        /// <summary>
        /// Zero is excluded. For example, 8 &amp; 7 = 0 returns true, while 6 &amp; 5 = 4 returns
        /// false.
        /// </summary>
        static bool IsPower2(int num)
        {
            return num != 0 && (num & (num - 1)) == 0;
        }

        /// <summary>
        /// Builds a row of m entries by setting m/2 positions (rounded down) chosen from the
        /// generator seeded with 1 + 1001*n. A draw can land on a position that is already set, so
        /// the row can end up with fewer than m/2 ones. When m is 0 or 1 no position is set.
        /// </summary>
        static byte[] MatrixLine(int n, int m)
        {
            byte[] line = new byte[m];
            bool addon = IsPower2(m);
            int r = 1 + 1001 * n;
            // The generator state r carries over from one chip to the next and is never reset, so
            // each position depends on every draw before it.
            for (int chip = 0; chip < (int)(m >> 1); chip++)
            {

                // Starting at 65536 forces at least one draw for each chip. Draws of m or more are
                // rejected and drawn again.
                int x = 65536;
                while (x >= m)
                {
                    r = Prbs23(r);
                    // When m is a power of two the modulus is m + 1. The extra value m is then
                    // possible but always rejected by the loop. Example: m = 8 takes r % 9 and
                    // throws away any 8.
                    x = r % ((int)(m + (addon == true ? 1 : 0)));
                }
                line[x] = 1;
            }
            return (line);
        }

        /// <summary>
        /// Same generator and seed as MatrixLine, but a chip only counts when it sets a new
        /// position. Every row therefore has exactly m/2 ones (rounded down), e.g. 2 ones for m =
        /// 5.
        /// </summary>
        static byte[] MatrixLine_V2(int n, int m)
        {
            byte[] line = new byte[m];
            bool addon = IsPower2(m);
            int r = 1 + 1001 * n;

            int chip = 0;
            while (chip < (int)(m >> 1))
            {
                int x = 65536;
                while (x >= m)
                {
                    r = Prbs23(r);
                    x = r % ((int)(m + (addon == true ? 1 : 0)));
                }
                if (line[x] == 0)
                {
                    line[x] = 1;
                    chip++;
                }
            }
            return (line);
        }

        /// <summary>
        /// Fills the second half of `data` with parity fragments and returns the same array. `data`
        /// must hold at least 2 * BytePerFrag * NbFrag bytes, because the clearing loop writes up
        /// to that length without a bounds check. BytePerFrag must not exceed 256, the size of tmp.
        /// </summary>
        byte[] LDPC_for_lora(uint BytePerFrag, uint NbFrag, byte[] data)
        {
            uint i, j, offset;
            byte[] tmp = new byte[256];
            byte[] Matrix = new byte[NbFrag];
            byte[] out_matrix = new byte[NbFrag * NbFrag];

         
            // Clears the parity half so that old bytes are not left in rows that the later guarded
            // write skips.
            for (j = 0; j < BytePerFrag * NbFrag; j++)
                data[BytePerFrag * NbFrag + j] = 0;

            for (j = 0; j < NbFrag; j++)
            {
                for (int k = 0; k < tmp.Length; k++)
                    tmp[k] = 0;

                // Row j comes from matrix_line with j starting at 0. Each 1 in it selects source
                // fragment i for the XOR, and the row is also copied into out_matrix for the debug
                // dump.
                Matrix = matrix_line(j, NbFrag, Matrix);
                for (i = 0; i < NbFrag; i++)
                {
                    if (Matrix[i] == 1)
                    {
                        for (offset = 0; offset < BytePerFrag; offset++)
                        {
                            tmp[offset] ^= data[i * BytePerFrag + offset];
                        }
                    }
                    out_matrix[i + j * NbFrag] = Matrix[i];
                }

                for (offset = 0; offset < BytePerFrag; offset++)
                {
                    // The bounds test skips parity bytes that would fall past the end of the
                    // buffer.
                    if ((((NbFrag + j) * BytePerFrag) + offset) < data.Length)
                        data[((NbFrag + j) * BytePerFrag) + offset] = tmp[offset];
                }
            }

            // When debugging is checked, prints the NbFrag x NbFrag selection matrix, one row per
            // line.
            if (CK_SHOW_DEBUG_WIN.Checked == true)
            {
                string debug_msg = "";
                for (int x = 0; x < NbFrag; x++)
                {
                    for (int y = 0; y < NbFrag; y++)
                    {
                        debug_msg += out_matrix[y + x * NbFrag].ToString() + " ";
                    }
                    debug_msg += "\n";
                }
                debug_msg += "\n";
                myAddText(RTB_MY, DEBUG_TEXT, debug_msg);
            }
            return (data);

        }
        /// <summary>
        /// Encodes the firmware file and stores the result in nst.fuota_buf. The flag is 1 while
        /// this runs so that the open button ignores clicks. If the file does not exist, nothing is
        /// recomputed and the current buffer is returned unchanged.
        /// </summary>
        private byte[] fuota_open_file_and_ldpc(string full_fname)
        {
            nst.gOpening_fuota_file_flag = 1;
            uint fsize = 0;
            uint nb_frag = 0;
            uint frag_size = (uint)NUM_FUOTA_FRAG_SIZE.Value;

            FileInfo info = new FileInfo(full_fname);
            FileStream fs = null;

            if (File.Exists(full_fname) == true)
            {
                fs = new FileStream(full_fname, FileMode.Open, FileAccess.Read);
                nst.fuota_buf = null;
                fsize = (uint)fs.Length;// binary file size

                // Pads up to a whole number of fragments. Example: a 1000-byte file with 242-byte
                // fragments gives 1000 % 242 = 32, pad = 210, and nb_frag = 1210 / 242 = 5. An
                // exact multiple gets no padding.
                if (fsize % frag_size == 0)
                    nst.gFuotaPadSize = 0;
                else
                    nst.gFuotaPadSize = frag_size - (fsize % frag_size);
                nb_frag = (fsize + nst.gFuotaPadSize) / frag_size;
                nst.gFuotaNbFrag = nb_frag;
                
                nst.gfuota_flength = 2 * fsize;


                string fname = Path.GetFileName(full_fname);
                // The buffer is sized for source plus an equal share of redundancy. An empty file
                // gives nb_frag = 0 and a zero-length buffer, which is reported below.
                nst.fuota_buf = new byte[frag_size * nb_frag * 2]; // source + redundancy
                fs.Read(nst.fuota_buf, 0, (int)fs.Length);
                nst.fuota_fsize = (int)fs.Length;
                fs.Close();
                if (nst.fuota_buf.Length == 0)
                {
                    nst.fuota_buf = null;

                    LB_FUOTA_BIN_FNAME.Text = ".bin";
                    MessageBox.Show("Fail to read bin file");
                    nst.gOpening_fuota_file_flag = 0;
                    return (nst.fuota_buf);
                }

                // ".bin" is the label shown when no file is chosen. Otherwise the fragment-count
                // control is updated, and send_cmd_cert_fuota_params later sends it as NB_FRAG.
                if (LB_FUOTA_BIN_FNAME.Text.Equals(".bin") == false)
                    NUM_FUOTA_NB_FRAG.Value = nst.gFuotaNbFrag;


                myDebug_msg("fuota_open_file_and_ldpc() " + NUM_FUOTA_FRAG_SIZE.Text + " " + nb_frag.ToString());

                // The raw read is thrown away and replaced by the encoder output. Because the
                // redundancy count equals nb_frag, the result holds 2 * nb_frag fragments, e.g. 10
                // * 242 = 2420 bytes for the example above.
                nst.fuota_buf = null;

                StringBuilder sb = new StringBuilder();
                string joinedString = "";
                foreach (string item in js_ldpc_V1_Encode((int)NUM_FUOTA_FRAG_SIZE.Value, (int)nst.gFuotaNbFrag, full_fname))
                {
                    sb.Append(item);

                    joinedString += item.Replace("0x", "");
                }

                nst.fuota_buf = HexStringToByteArray(joinedString.Replace("\n",""));

                if (CK_SHOW_DEBUG_WIN.Visible == true)
                {
                    try
                    {
                        // The copy is written next to the file named in the label, not next to
                        // full_fname, with a suffix chosen by the encoder selection: index 0 gives
                        // "V1_old_". A write failure only shows a message.
                        string endocded_fname = Path.GetDirectoryName((LB_FUOTA_BIN_FNAME.Text));
                        File.WriteAllBytes(LB_FUOTA_BIN_FNAME.Text.Replace(".bin", "_") +
                            (CB_FUOTA_ENC_VERSION.SelectedIndex == 0 ? "V1_old_" : "V2_") +
                            "endcoded_fuota.bin", nst.fuota_buf);
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show("endocoding err\n" + err.ToString());
                    }
                }

                // Dumps each byte in hex and starts a new line after the last byte of every
                // fragment, then prints the whole buffer again as one hex string.
                if (CK_SHOW_DEBUG_WIN.Checked & CK_SHOW_DEBUG_WIN.Visible)
                {
                    myDebug_msg("fuota_open_file_and_ldpc() bin frag data\n");
                    int y = 0;
                    for (int x = 0; x < nst.fuota_buf.Length; x ++)
                    {

                        myAddText(RTB_MY, DEBUG_TEXT, nst.fuota_buf[x].ToString("X2"));
                        if (x > 0 && y > 0)
                        {
                            if ((x % NUM_FUOTA_FRAG_SIZE.Value) == (NUM_FUOTA_FRAG_SIZE.Value - 1))
                            {
                                myAddText(RTB_MY, DEBUG_TEXT, "\n");
                                y = 0;
                            }
                        }
                        y++;
                    }
                    myAddText(RTB_MY, DEBUG_TEXT, BitConverter.ToString(nst.fuota_buf).Replace("-", "") + "\n");
                }
            }
            nst.gOpening_fuota_file_flag = 0;
            return (nst.fuota_buf);
        }

        /// <summary>
        /// Encodes the chosen firmware file again into nst.fuota_buf (with its fragment count and
        /// padding) and clears gFuotaFragChanged_flag, which the file and fragment-size handlers
        /// set, so the next run does not encode it once more.
        /// </summary>
        private void do_fuota_encoding()
        {
            fuota_open_file_and_ldpc(LB_FUOTA_BIN_FNAME.Text);
            gFuotaFragChanged_flag = false;
        }

        /// <summary>
        /// Converts each pair of hex characters at even offsets into one byte. Example: "0aff"
        /// gives {0x0A, 0xFF}, and an empty string gives an empty array. An odd-length string fails
        /// on its last character.
        /// </summary>
        public byte[] HexStringToByteArray(string hex)
        {
           
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// Only records the chosen file and its size. It marks the encode button and sets
        /// gFuotaFragChanged_flag so that encoding is done again, and it does nothing while an
        /// encode is running.
        /// </summary>
        private void BT_FUOTA_FILE_OPEN_Click(object sender, EventArgs e)
        {
            if (nst.gOpening_fuota_file_flag == 1) return;

            TB_WAIT_MSG.Text = "FEC Encoding";
            close_my_popup();
            OpenFileDialog ofdialog = new OpenFileDialog();

            ofdialog.DefaultExt = "bin";
            ofdialog.Filter = "bin file(*.bin)|*.bin|sfb files (*.sfb)|*.sfb|Text files (*.txt)|*.txt|All files(*.*)|*.*";
            ofdialog.Title = "select a binary File";

            if (ofdialog.ShowDialog() == DialogResult.OK)
            {
                BT_FUOTA_ENC.BackColor = Color.PaleGreen;
                gFuotaFragChanged_flag = true;
                LB_FUOTA_BIN_FNAME.Text = ofdialog.FileName;

                FileInfo info = new FileInfo(LB_FUOTA_BIN_FNAME.Text);

                // Shows kilobytes with one decimal, with gSepChar replaced by "." (e.g. 2048 bytes
                // shows as "2.0 kB").
                double fsize = ((double)info.Length / 1024.0f);
                LB_FUOTA_FSIZE.Text = fsize.ToString("F1").Replace(gSepChar, ".") + " kB";
            }
            TB_WAIT_MSG.Text = "";
        }

        /// <summary>
        /// A new fragment size makes the encoded buffer out of date, so it is flagged for encoding
        /// again.
        /// </summary>
        private void NUM_FUOTA_FRAG_SIZE_ValueChanged(object sender, EventArgs e)
        {
            BT_FUOTA_ENC.BackColor = Color.PaleGreen;
            gFuotaFragChanged_flag = true;

        }

        /// <summary>
        /// While checked, the key box mirrors the application key and cannot be edited. Unchecking
        /// leaves the copied text in place but makes it editable again.
        /// </summary>
        private void CK_SAME_AS_APPKEY_CheckedChanged(object sender, EventArgs e)
        {
            TB_GEN_APP_KEY.Enabled = !CK_SAME_AS_APPKEY.Checked;
            if (CK_SAME_AS_APPKEY.Checked == true)
            {
                TB_GEN_APP_KEY.Text = TB_KEY_VALUE_APP.Text;
                add_zero_in_TB(TB_GEN_APP_KEY);
            }
        }

        /// <summary>
        /// Hides the file panel and moves the parameter panels to x = 1000. This reset runs before
        /// the parameter setup for the selected item.
        /// </summary>
        private void set_fuota_params_invis()
        {
            GRB_FUOTA_CONFIG.Text = "TEST PARAMETER";
            PN_FUOTA_BIN_OPEN.Visible = false;
            PN_FUOTA_1_2_APP_PARAMS.Location = new Point(1000, 22);
            PN_FUOTA_2_2_RST_TIME_PARAM.Location = new Point(1000, 22);
            PN_FUOTA_2_3_FW_VER_PARAM.Location = new Point(1000, 22);
            PN_FUOTA_3_1_FRAG_PARAMS.Location = new Point(1000, 22);
            PN_FUOTA_5_1_MULTC_PARAMS.Location = new Point(1000, 133);
        }
        /// <summary>
        /// Sends the CONF commands for one certification item through rmt.query_remote_cmd and
        /// returns 0, or the upload result, or -1 if an upload is needed but no encoded buffer
        /// exists. Items 01_01 and 02_01 send nothing.
        /// </summary>
        private int send_cmd_cert_fuota_params(int items_idx)
        {
            int ret = 0;
            certCtrl cert = myCertFt;

            set_fuota_params_invis();
            GRB_FUOTA_CONFIG.Text = "TEST PARAMETER";
            setup_fuota_certi_test_params_text(items_idx);
            if (((cert.FUOTA_CERTI_01_01 == items_idx)))
            {
            }
            else if (((cert.FUOTA_CERTI_01_02 == items_idx)))
            {
                rmt.query_remote_cmd("CONF:LINK:APP_TIME_PERIOD " + NUM_FUOTA_APP_PERIOD.Value.ToString());
            }
            else if (((cert.FUOTA_CERTI_02_01 == items_idx)))
            {

            }
            else if (((cert.FUOTA_CERTI_02_02 == items_idx)))
            {
                // The reboot time mode and the countdown are chosen independently, so up to two
                // groups of commands can be sent. A countdown of 0 means ASAP and 0xFFFFFF means
                // cancel.
                if (RB_FUOTA_RBT_TIME.Checked == true)
                {
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE TIME");
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_YEAR " + NUM_FUOTA_RBTIME_YEAR.Text);
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_MONTH " + NUM_FUOTA_RBTIME_MONTH.Text);
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_DAY " + NUM_FUOTA_RBTIME_DAY.Text);
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_HOUR " + NUM_FUOTA_RBTIME_HOUR.Text);
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_MINUTE " + NUM_FUOTA_RBTIME_MIN.Text);
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_SECOND " + NUM_FUOTA_RBTIME_SEC.Text);
                }
                else if (RB_FUOTA_RBT_ASAP.Checked == true)
                {
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE ASAP");
                }
                else if (RB_FUOTA_RBT_CANCEL.Checked == true)
                {
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_TIME_MODE CANCEL");
                }
                if (RB_FUOTA_RBT_CD_VAL.Checked == true)
                {
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_CD " + NUM_FUOTA_REBOOT_CD_VALUE.Text);
                }
                else if (RB_FUOTA_RBT_CD_ASAP.Checked == true)
                {
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_CD 0");
                }
                else if (RB_FUOTA_RBT_CD_CANCEL.Checked == true)
                {
                    rmt.query_remote_cmd("CONF:LINK:FM_REBOOT_CD 0xFFFFFF");
                }

            }
            else if (items_idx == cert.FUOTA_CERTI_02_03)
            {
                rmt.query_remote_cmd("CONF:LINK:FM_DEL_FW_VER 0x" + NUM_FUOTA_DEL_FW_VER.Text);
            }
            else if ((items_idx == cert.FUOTA_CERTI_03_01) || (items_idx == cert.FUOTA_CERTI_05_01))
            {
                // FRAG_PADDING and NB_FRAG come from the last encode, so the file must be encoded
                // before these commands reflect it.
                rmt.query_remote_cmd("CONF:LINK:FRAG_INDEX " + CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex.ToString());
                rmt.query_remote_cmd("CONF:LINK:FRAG_SIZE " + NUM_FUOTA_FRAG_SIZE.Value.ToString());
                rmt.query_remote_cmd("CONF:LINK:FRAG_DESCRIPTOR 0x" + TB_FUOTA_DESC.Text);

                // Percent signs are removed from the combo text, e.g. "30%" is sent as 30.
                rmt.query_remote_cmd("CONF:LINK:FUOTA_REDUNDANCY_LEVEL " + CB_FUOTA_REDUN.Text.Replace("%", ""));
                rmt.query_remote_cmd("CONF:LINK:FUOTA_PACKET_LOST " + CB_FUOTA_PKT_LOST.Text.Replace("%", ""));
                rmt.query_remote_cmd("CONF:LINK:MC_TYPE " + CB_FUOTA_MULT.Text);

                rmt.query_remote_cmd("CONF:LINK:FRAG_ALGO " + CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex.ToString());
                rmt.query_remote_cmd("CONF:LINK:NB_FRAG " + NUM_FUOTA_NB_FRAG.Text);
                rmt.query_remote_cmd("CONF:LINK:FRAG_PADDING " + nst.gFuotaPadSize.ToString());
                rmt.query_remote_cmd("CONF:LINK:FUOTA_FRAGMENT_VER " + CB_FUOTA_ENC_VERSION.Text);

                rmt.query_remote_cmd("CONF:LINK:MC_GROUP_ID " + CB_FUOTA_MC_GRP.Text);
                rmt.query_remote_cmd("CONF:LINK:MC_ADDR 0x" + TB_FUOTA_MC_ADDR.Text);
                rmt.query_remote_cmd("CONF:LINK:MC_FREQ " + NUM_FUOTA_MC_FREQ.Text);
                rmt.query_remote_cmd("CONF:LINK:MC_DR " + CB_FUOTA_DL_DR.Text);
                // Periodicity is sent only for a multicast type containing CLASS_B, and the
                // interval only when its control is visible.
                if (CB_FUOTA_MULT.Text.Contains("CLASS_B"))
                    rmt.query_remote_cmd("CONF:LINK:MC_PERIODICITY " + NUM_FUOTA_MC_PERIOD.Value.ToString());
                if (NUM_FUOTA_MC_INTV.Visible == true)
                    rmt.query_remote_cmd("CONF:LINK:MC_INTERVAL " + NUM_FUOTA_MC_INTV.Text);

                rmt.query_remote_cmd("CONF:PROTOCOL:GEN_APP_KEY 0x" + TB_GEN_APP_KEY.Text);
                rmt.query_remote_cmd("CONF:PROTOCOL:MC_KEY 0x" + TB_FUOTA_MKEY.Text);
                // For item 05_01 with a file chosen, the encoded buffer is also uploaded over
                // whichever link is checked, LAN before RS232. When neither is checked, ret stays
                // 0.
                if ((items_idx == cert.FUOTA_CERTI_05_01) && (LB_FUOTA_BIN_FNAME.Text.Equals(".bin") == false))
                {
                    if ((nst.fuota_buf == null) || (nst.fuota_buf.Length == 0))
                    {
                        MessageBox.Show("Bin file is not opened");
                        return -1;
                    }
                    if (CK_CTRL_DORRIBEX_VIA_LAN.Checked == true)
                    {
                        ret = write_bin_to_dut_via_lan(LB_FUOTA_BIN_FNAME.Text, nst.fuota_buf);
                        try
                        {
                            // After a LAN upload the socket receive timeout is set to 1000 ms. Any
                            // exception from this is ignored.
                            if (rmt.rwcSock1 != null)
                                rmt.rwcSock1.ReceiveTimeout = 1000;
                        }
                        catch { }
                    }
                    else if (CK_CTRL_DORRIBEX_VIA_RS232.Checked == true)
                        ret = write_bin_to_dut_via_rs232(LB_FUOTA_BIN_FNAME.Text, nst.fuota_buf);
                    remov_wait_win();
                }
            }
            else if (items_idx == cert.FUOTA_CERTI_03_02)
            {
                rmt.query_remote_cmd("CONF:LINK:MC_GROUP_ID " + CB_FUOTA_MC_GRP.Text);
                rmt.query_remote_cmd("CONF:LINK:MC_ADDR 0x" + TB_FUOTA_MC_ADDR.Text);
                rmt.query_remote_cmd("CONF:LINK:MC_FREQ " + NUM_FUOTA_MC_FREQ.Text);
                rmt.query_remote_cmd("CONF:LINK:MC_DR " + CB_FUOTA_DL_DR.Text);
                rmt.query_remote_cmd("CONF:LINK:MC_INTERVAL " + NUM_FUOTA_MC_INTV.Text);

                rmt.query_remote_cmd("CONF:PROTOCOL:GEN_APP_KEY 0x" + TB_GEN_APP_KEY.Text);
                rmt.query_remote_cmd("CONF:PROTOCOL:MC_KEY 0x" + TB_FUOTA_MKEY.Text);
            }
            else if (items_idx == cert.FUOTA_CERTI_04_01)
            {
                rmt.query_remote_cmd("CONF:LINK:FRAG_INDEX " + CB_UTIL_FUOTA_FRAG_SESSION.SelectedIndex.ToString());
                rmt.query_remote_cmd("CONF:LINK:FRAG_SIZE " + NUM_FUOTA_FRAG_SIZE.Text);
                rmt.query_remote_cmd("CONF:LINK:FRAG_DESCRIPTOR 0x" + TB_FUOTA_DESC.Text);
                rmt.query_remote_cmd("CONF:LINK:FRAG_ALGO " + CB_UTIL_FUOTA_FRAG_ALGO.SelectedIndex.ToString());
                rmt.query_remote_cmd("CONF:LINK:NB_FRAG " + NUM_FUOTA_NB_FRAG.Text);
                rmt.query_remote_cmd("CONF:LINK:FRAG_PADDING " + nst.gFuotaPadSize.ToString());

                if (LB_FUOTA_BIN_FNAME.Text.Equals(".bin") == false)
                {
                    if ((nst.fuota_buf == null) || (nst.fuota_buf.Length == 0))
                    {
                        MessageBox.Show("Bin file is not opened");
                        return -1;
                    }
                    if (CK_CTRL_DORRIBEX_VIA_LAN.Checked == true)
                    {
                        ret = write_bin_to_dut_via_lan(LB_FUOTA_BIN_FNAME.Text, nst.fuota_buf);
                        try
                        {
                            if (rmt.rwcSock1 != null)
                                rmt.rwcSock1.ReceiveTimeout = 1000;
                        }
                        catch { }
                    }
                    else if (CK_CTRL_DORRIBEX_VIA_RS232.Checked == true)
                        ret = write_bin_to_dut_via_rs232(LB_FUOTA_BIN_FNAME.Text, nst.fuota_buf);
                    myAddText(RTB_SPY, SPY_TEXT, "Stop prcess: done\n");
                    remov_wait_win();
                }
            }
            return (ret);
        }

        /// <summary>
        /// Marks the settings as changed and highlights both run buttons so that the new settings
        /// are applied on the next run.
        /// </summary>
        private void changed_nst_params()
        {
            rwc.gChangedNstParmas_Flag = 1;
            BT_RUN_UTIL_MFG.BackColor = Color.PaleGreen;
            BT_RUN_UTIL_NST.BackColor = Color.PaleGreen;
        }

        /// <summary>
        /// Stores the selected index as the receive gain setting, then marks the change and
        /// refreshes the status display.
        /// </summary>
        private void set_rx_agc()
        {
            nst.gNst_Sa_Rx_AGC = CB_RX_AGC.SelectedIndex;
            changed_nst_params();
            disp_rx_agc_stat();
        }

        /// <summary>
        /// Saves the current performance parameters before the text and graph are rebuilt for the
        /// selected report, then selects item 0.
        /// </summary>
        private void CK_PERF_PARAM_SYNC_CheckedChanged(object sender, EventArgs e)
        {
            save_prv_perf_params();
            set_perf_param_text_and_sel_test_graph_in_perftab(perf.gPerfTestReportSel);
            sel_perf_test_item_display_in_perftab(0);
        }

        /// <summary>
        /// Finds the min/max limit pair for the given target control by matching the index (00–15)
        /// and checks it. A control that matches none of the sixteen is ignored.
        /// </summary>
        private void check_invalid_perf_pow_range_by_target(NumericUpDown target)
        {
            if (target == NUM_PERF_POW_TARGET_00) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_00, NUM_PERF_POW_CRI_MIN_00, NUM_PERF_POW_CRI_MAX_00);
            if (target == NUM_PERF_POW_TARGET_01) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_01, NUM_PERF_POW_CRI_MIN_01, NUM_PERF_POW_CRI_MAX_01);
            if (target == NUM_PERF_POW_TARGET_02) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_02, NUM_PERF_POW_CRI_MIN_02, NUM_PERF_POW_CRI_MAX_02);
            if (target == NUM_PERF_POW_TARGET_03) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_03, NUM_PERF_POW_CRI_MIN_03, NUM_PERF_POW_CRI_MAX_03);
            if (target == NUM_PERF_POW_TARGET_04) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_04, NUM_PERF_POW_CRI_MIN_04, NUM_PERF_POW_CRI_MAX_04);
            if (target == NUM_PERF_POW_TARGET_05) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_05, NUM_PERF_POW_CRI_MIN_05, NUM_PERF_POW_CRI_MAX_05);
            if (target == NUM_PERF_POW_TARGET_06) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_06, NUM_PERF_POW_CRI_MIN_06, NUM_PERF_POW_CRI_MAX_06);
            if (target == NUM_PERF_POW_TARGET_07) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_07, NUM_PERF_POW_CRI_MIN_07, NUM_PERF_POW_CRI_MAX_07);
            if (target == NUM_PERF_POW_TARGET_08) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_08, NUM_PERF_POW_CRI_MIN_08, NUM_PERF_POW_CRI_MAX_08);
            if (target == NUM_PERF_POW_TARGET_09) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_09, NUM_PERF_POW_CRI_MIN_09, NUM_PERF_POW_CRI_MAX_09);
            if (target == NUM_PERF_POW_TARGET_10) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_10, NUM_PERF_POW_CRI_MIN_10, NUM_PERF_POW_CRI_MAX_10);
            if (target == NUM_PERF_POW_TARGET_11) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_11, NUM_PERF_POW_CRI_MIN_11, NUM_PERF_POW_CRI_MAX_11);
            if (target == NUM_PERF_POW_TARGET_12) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_12, NUM_PERF_POW_CRI_MIN_12, NUM_PERF_POW_CRI_MAX_12);
            if (target == NUM_PERF_POW_TARGET_13) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_13, NUM_PERF_POW_CRI_MIN_13, NUM_PERF_POW_CRI_MAX_13);
            if (target == NUM_PERF_POW_TARGET_14) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_14, NUM_PERF_POW_CRI_MIN_14, NUM_PERF_POW_CRI_MAX_14);
            if (target == NUM_PERF_POW_TARGET_15) check_invalid_perf_pow_range(NUM_PERF_POW_TARGET_15, NUM_PERF_POW_CRI_MIN_15, NUM_PERF_POW_CRI_MAX_15);
        }
    }
}
