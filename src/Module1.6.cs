using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


internal partial class Module1
{
    #region " 1. TESTED ITEM에 COLOR 칠하기 ※ 꼭 파일 만들어야 칠할 수 있는것 아이템은 이곳에서 칠하지 않음 "
    /// <summary>
    /// Resets the fore colour to black on the first twenty children of the first root node and on
    /// the grandchildren listed below. The tree must already have this shape: Nodes[0] with at
    /// least twenty children, each with a first child, and children 17, 18 and 19 with at least
    /// six, six and seven children. A missing node throws ArgumentOutOfRangeException part-way,
    /// which leaves the earlier nodes black and the rest unchanged. Other root nodes and anything
    /// below the grandchild level are not touched.
    /// </summary>
    internal static void set_sk_cert_item_black(TreeView TREE_CERTI)
    {
        TREE_CERTI.Nodes[0].Nodes[0].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[1].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[2].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[3].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[4].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[5].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[6].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[7].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[8].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[9].ForeColor = Color.Black;                                          
        TREE_CERTI.Nodes[0].Nodes[10].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[11].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[12].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[13].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[14].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[15].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[16].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[17].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[18].ForeColor = Color.Black;                                         
        TREE_CERTI.Nodes[0].Nodes[19].ForeColor = Color.Black;                                                                                                                           
        // This pass resets only the first child of each of the twenty nodes. Nodes 17, 18 and 19
        // get their further children reset after it.
        TREE_CERTI.Nodes[0].Nodes[0 ].Nodes[0 ].ForeColor = Color.Black;                               
        TREE_CERTI.Nodes[0].Nodes[1 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[2 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[3 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[4 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[5 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[6 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[7 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[8 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[9 ].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[10].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[11].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[12].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[13].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[14].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[15].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[16].Nodes[0 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[0 ].ForeColor = Color.Black;                              
        // Only children 17, 18 and 19 have grandchildren past the first one reset. Any further
        // grandchild under nodes 0 to 16 keeps its current colour.
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[1 ].ForeColor = Color.Black;                              
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[2 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[3 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[4 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[17].Nodes[5 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[0 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[1 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[2 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[3 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[4 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[18].Nodes[5 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[0 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[1 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[2 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[3 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[4 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[5 ].ForeColor = Color.Black;
        TREE_CERTI.Nodes[0].Nodes[19].Nodes[6 ].ForeColor = Color.Black;
    }                                                                  
    #endregion

    #region "2. 공용품 재사용"

    #region "1.텍스트 삽입 TextBox 10진수만 받기"

    /// <summary>
    /// [TEXT BOX 숫자만 입력] = [10진수만 입력가능]
    /// </summary>
    /// <param name="e"></param>
    internal static void check_only_dec(KeyPressEventArgs e)
    {
        // 숫자 이외에는 입력할 수 없도록 하기
        if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8)
            e.Handled = true;
    }

    /// <summary>
    /// [TEXT BOX 숫자만 입력] = [10진수만 입력가능] - "." 사용 가능
    /// </summary>
    /// <param name="e"></param>
    internal static void check_only_dec_dot(KeyPressEventArgs e)
    {
        // 숫자 이외에는 입력할 수 없도록 하기
        if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8 && e.KeyChar !=46)
            e.Handled = true;
    }

    #endregion

    #region "2.텍스트 삽입 TextBox 16진수만 받기"

    /// <summary>
    /// [TEXT BOX 숫자만 입력] = [16 진수 입력 가능]
    /// </summary>
    /// <param name="e"></param>
    internal static void check_only_hex(KeyPressEventArgs e)
    {
        // Hex digits in either case and backspace (8) are allowed. Control characters 3 and 22
        // (Ctrl+C and Ctrl+V) are let through so that copy and paste keep working. Pasted text
        // does not pass through this check.
        if ((e.KeyChar < 'A' || e.KeyChar > 'F') && (e.KeyChar < 'a' || e.KeyChar > 'f') && (e.KeyChar < 37 || e.KeyChar > 40) && (e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8 && e.KeyChar != 3 && e.KeyChar != 22)
            e.Handled = true;
    }

    #endregion

    #region "3.16진수 string을 int형 10진수로 변환하기"
    internal static int hexstr2int(string hex)
    {
            double res = 0;

            // The last two characters of hex are never read. The loop runs Length - 2 times and j
            // starts at Length - 3, walking right to left. For "1A2B" only "1A" is read: 'A' is
            // weighted by pow(16, 0) and '1' by pow(16, 1). Strings of two characters or fewer,
            // including the empty string, skip the loop and return 0. A null string throws on
            // hex.Length.
            for (int i = 0; i < (hex.Length) - 2; i++)
            {
                int j = hex.Length - i - 3;
                if (j < 0)
                    break;

                else
                {
                    // Only '0' to '9' and uppercase 'A' to 'F' add anything. A lowercase letter or
                    // any other character still takes a digit position but adds nothing, so in
                    // "1a00" only the '1' counts. check_only_hex lets lowercase through, but
                    // add_zero_in_TB ends with ToUpper, so text padded by it has uppercase letters
                    // by the time it reaches this check.
                    if (hex[j].ToString().Equals("0"))
                        res = res + 0 * pow(16, i);
                    else if (hex[j].ToString().Equals("1"))
                        res = res + 1 * pow(16, i);
                    else if (hex[j].ToString().Equals("2"))
                        res = res + 2 * pow(16, i);
                    else if (hex[j].ToString().Equals("3"))
                        res = res + 3 * pow(16, i);
                    else if (hex[j].ToString().Equals("4"))
                        res = res + 4 * pow(16, i);
                    else if (hex[j].ToString().Equals("5"))
                        res = res + 5 * pow(16, i);
                    else if (hex[j].ToString().Equals("6"))
                        res = res + 6 * pow(16, i);
                    else if (hex[j].ToString().Equals("7"))
                        res = res + 7 * pow(16, i);
                    else if (hex[j].ToString().Equals("8"))
                        res = res + 8 * pow(16, i);
                    else if (hex[j].ToString().Equals("9"))
                        res = res + 9 * pow(16, i);
                    else if (hex[j].ToString().Equals("A"))
                        res = res + 10 * pow(16, i);
                    else if (hex[j].ToString().Equals("B"))
                        res = res + 11 * pow(16, i);
                    else if (hex[j].ToString().Equals("C"))
                        res = res + 12 * pow(16, i);
                    else if (hex[j].ToString().Equals("D"))
                        res = res + 13 * pow(16, i);
                    else if (hex[j].ToString().Equals("E"))
                        res = res + 14 * pow(16, i);
                    else if (hex[j].ToString().Equals("F"))
                        res = res + 15 * pow(16, i);
                }
            }
            // The double is truncated to int. The digits read must stay within int.MaxValue
            // (7FFFFFFF) for the cast to return their value.
            int result = (int)res;
            return result;
    }
    #endregion

    #region "5.텍스트 삽입 TextBox MAX Length에 맞게 0으로 채우기"

    /// <summary>
    /// Unlike add_zero_in_TB, size is the number of characters to add or remove, not a target
    /// length. Size 3 turns "7" into "0007", and size -2 turns "00A1" into "A1". The decimal is
    /// truncated toward zero, so 2.9 adds two zeros. A value outside the int range throws
    /// OverflowException. Removing more characters than the text holds throws
    /// ArgumentOutOfRangeException from Remove.
    /// </summary>
    internal static void add_zero_in_TB_ato_sz(decimal size, TextBox TB)
    {
        string aa = null;
        aa = TB.Text;
        int gap = (int)size;

        // 양수면
        if (gap > 0)
        {
            // Each zero is a separate Text assignment, so a TextChanged handler on TB can run once
            // per zero added.
            for (int i = 0; i < gap; i++)
            {
                TB.Text = "0" + TB.Text;
            }
        }

        // 음수면
        else
        {
            TB.Text = aa.Remove(0, -(gap));
            TB.SelectionStart = 0; //Caret 위치를 입력할 수 있는 맨 앞으로 하기
        }

        // 대문자로 바꾸기
        TB.Text = (TB.Text).ToUpper();
    }
    /// <summary>
    /// Pads or trims TB.Text to exactly TB.MaxLength characters, keeping the rightmost ones.
    /// MaxLength does not limit text set from code, so it must already be set to the field width.
    /// At the default of 32767, an empty box would get 32767 zeros. With MaxLength 4, "7" becomes
    /// "0007" and "12345" becomes "2345".
    /// </summary>
    internal static void add_zero_in_TB(TextBox TB)
    {
        string aa = null;
        aa = TB.Text;
        // A gap of 0 falls into the trimming branch. There Remove(0, 0) leaves the text as it is,
        // but the caret still moves to the start.
        int gap = TB.MaxLength - TB.Text.Length;
        // 양수면
        if (gap > 0)
        {
            // Each zero is a separate Text assignment, so a TextChanged handler on TB can run once
            // per zero added.
            for (int i = 0; i < gap; i++)
            {
                TB.Text = "0" + TB.Text;
            }
        }

        // 음수면
        else
        {
            TB.Text = aa.Remove(0, -(gap));
            TB.SelectionStart = 0; //Caret 위치를 입력할 수 있는 맨 앞으로 하기
        }

        // 대문자로 바꾸기
        TB.Text = (TB.Text).ToUpper();
    }
    #endregion

    #region "6.COMBLOXBOX(DROPDOWN STYLE) SELECT INDEX로 값 주기"
    /// <summary>
    /// With an empty list, the method returns without changing the box. Otherwise sel is clamped
    /// into range: with three items, sel 7 selects index 2 and sel -1 selects index 0.
    /// </summary>
    internal static void set_combobx_sel(ComboBox myCB, int sel)
    {
        if (myCB.Items.Count <= 0)
        {
            return;
        }

        if (sel < 0)
        {
            sel = 0;
        }
        else
        {
            if (sel > (myCB.Items.Count) - 1)
            {
                sel = (myCB.Items.Count) - 1;
            }
        }

        myCB.SelectedIndex = sel;
        // Text is also set from the selected item's ToString, so the edit part of a DropDown-style
        // box shows the chosen entry.
        myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
    }


    #endregion

    #region "10. 날짜 시간 출력 포맷 바꾸기"
    /// <summary>
    /// Makes a date-time string usable in a file name. '/' and ':' are not allowed in Windows file
    /// names, so they and spaces each become '-'. The Korean AM/PM markers become "AM" and "PM".
    /// For example, "오후 3:05:09" becomes "PM-3-05-09". All other characters pass through unchanged.
    /// </summary>
    internal static string remove_colon(string TimeStr)
    {
        var re_colon = new System.Text.RegularExpressions.Regex(":");
        var re_blank = new System.Text.RegularExpressions.Regex(" ");
        var re_bar = new System.Text.RegularExpressions.Regex("/");

        var re_hangul_am = new System.Text.RegularExpressions.Regex("오전");
        var re_hangul_pm = new System.Text.RegularExpressions.Regex("오후");

        // No replacement text contains another pattern, so the order of these five steps does not
        // change the result. None of the patterns holds a regex metacharacter, so each is matched
        // literally.
        string result_string1 = re_bar.Replace(TimeStr, "-");
        string result_string2 = re_colon.Replace(result_string1, "-");
        string result_string3 = re_blank.Replace(result_string2, "-");
        string result_string4 = re_hangul_am.Replace(result_string3, "AM");
        string result_string5 = re_hangul_pm.Replace(result_string4, "PM");

        return result_string5;
    }
    #endregion

    #region "12. TEST ITEM에 메인 아이템번호랑 서브 아이템 번호 넘겨주면 해당하는 아이템값 알아오기"

    /// <summary>
    /// Maps a (title, sub) position in the tree to an e_AS_CERTI_TEST value. The mapping follows
    /// tree order, not the numbers in the member names. Titles 0 to 8 map to names numbered one
    /// higher, titles 9 and 10 both map to AS_10_ members, and from title 11 on the title and name
    /// numbers agree. Pairs not listed, including negative indices, return 0. If some member has
    /// value 0, callers cannot tell an unlisted pair from that member.
    /// </summary>
    internal static int get_tested_item_index_as_certi_test(int title_index, int sub_index)
    {
        int tested_item;
        if (title_index == 0 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_01_01_SENS);
        }
        else if (title_index == 1 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_02_01_BATT);
        }
        else if (title_index == 1 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_02_02_BATT);
        }
        else if (title_index == 2 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_03_01_RTCC);
        }
        else if (title_index == 3 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_04_01_CRYPT);
        }
        else if (title_index == 3 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_04_02_ACCESSKEY);
        }
        else if (title_index == 4 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_05_01_DEEP_SLEEP_READ);
        }
        else if (title_index == 4 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_05_02_DEEP_SLEEP_UART);
        }
        else if (title_index == 5 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_06_01_LR_PACKET_SNR_SF7);
        }
        else if (title_index == 5 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_06_02_LR_PACKET_RSSI_SF7);
        }
        else if (title_index == 5 && sub_index == 2)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_06_03_LR_PACKET_SNR_SF10);
        }
        else if (title_index == 5 && sub_index == 3)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_06_04_LR_PACKET_RSSI_SF10);
        }
        else if (title_index == 6 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_07_01_LR_SENSITIVITY_SF7);
        }
        else if (title_index == 6 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_07_02_LR_SENSITIVITY_SF10);
        }
        else if (title_index == 7 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_08_01_LR_OUTPUT);
        }
        else if (title_index == 8 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_09_01_LORA_RX_ON_READY_NONE);
        }
        else if (title_index == 9 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_10_01_SLEEP_CURRENT);
        }
        else if (title_index == 9 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_10_02_CARRIER_SFD7);
        }
        else if (title_index == 9 && sub_index == 2)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_10_03_TX_0DBM_SF7);
        }
        else if (title_index == 9 && sub_index == 3)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_10_04_TX_10DBM_SF7);
        }
        else if (title_index == 9 && sub_index == 4)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_10_05_TX_12DBM_SF7);
        }
        else if (title_index == 10 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_10_06_LORA_RX_SF7);
        }
        else if (title_index == 10 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_10_07_LORA_RX_SF10);
        }
        else if (title_index == 11 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_11_01_GFSK_TX_INIT);
        }
        else if (title_index == 11 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_11_02_GFSK_TX_10DBM);
        }
        else if (title_index == 11 && sub_index == 2)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_11_03_GFSK_TX_0DBM);
        }
        else if (title_index == 11 && sub_index == 3)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_11_04_GFSK_TX_12DBM);
        }
        else if (title_index == 11 && sub_index == 4)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_11_05_GFSK_TX_15DBM);
        }
        else if (title_index == 12 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_12_01_GFSK_RX_INIT);
        }
        else if (title_index == 13 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_13_01_GFSK_RX_SENSITIVITY);
        }
        else if (title_index == 14 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_01_GFSK_TX_TXBACK_INIT);
        }
        else if (title_index == 14 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_02_GFSK_TX_TXBACK_1200_10DBM);
        }
        else if (title_index == 14 && sub_index == 2)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_03_GFSK_TX_TXBACK_9600_10DBM);
        }
        else if (title_index == 14 && sub_index == 3)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_04_GFSK_TX_TXBACK_38400_10DBM);
        }
        else if (title_index == 14 && sub_index == 4)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_05_GFSK_TX_TXBACK_115200_10DBM);
        }
        else if (title_index == 14 && sub_index == 5)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_06_GFSK_TX_TXBACK_1200_0DBM);
        }
        else if (title_index == 14 && sub_index == 6)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_07_GFSK_TX_TXBACK_9600_0DBM);
        }
        else if (title_index == 14 && sub_index == 7)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_08_GFSK_TX_TXBACK_38400_0DBM);
        }
        else if (title_index == 14 && sub_index == 8)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_09_GFSK_TX_TXBACK_115200_0DBM);
        }
        else if (title_index == 14 && sub_index == 9)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_10_GFSK_TX_TXBACK_1200_12DBM);
        }
        else if (title_index == 14 && sub_index == 10)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_11_GFSK_TX_TXBACK_9600_12DBM);
        }
        else if (title_index == 14 && sub_index == 11)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_12_GFSK_TX_TXBACK_38400_12DBM);
        }
        else if (title_index == 14 && sub_index == 12)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_13_GFSK_TX_TXBACK_115200_12DBM);
        }
        else if (title_index == 14 && sub_index == 13)
        {
            // Title 14 has fifteen subs, 0 to 14. Sub 15 and above return 0.
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_14_GFSK_TX_TXBACK_1200_15DBM);
        }
        else if (title_index == 14 && sub_index == 14)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_14_15_GFSK_TX_TXBACK_9600_15DBM);
        }
        else if (title_index == 15 && sub_index == 0)
        {
            // The subs of title 15 follow tree order, which does not ascend by the number in the
            // name: 38400 comes before 1200.
            tested_item = (int)(e_AS_CERTI_TEST.AS_15_01_GFSK_RX_TXBACK_RSSI_38400);
        }
        else if (title_index == 15 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_15_02_GFSK_RX_TXBACK_RSSI_1200);
        }
        else if (title_index == 15 && sub_index == 2)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_15_03_GFSK_RX_TXBACK_RSSI_9600);
        }
        else if (title_index == 15 && sub_index == 3)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_15_04_GFSK_RX_TXBACK_RSSI_115200);
        }
        else if (title_index == 15 && sub_index == 4)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_15_05_GFSK_RX_PACKET_RSSI_SENS_CHECK_38400);
        }
        else if (title_index == 16 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_16_01_TRANSFER_MODE_BEGIN);
        }
        else if (title_index == 16 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_16_02_TRANSFER_MODE_ADDR);
        }
        else if (title_index == 16 && sub_index == 2)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_16_03_TRANSFER_MODE_SPI_FLASH_DATA);
        }
        else if (title_index == 16 && sub_index == 3)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_16_04_TRANSFER_MODE_SPI_FLASH_LEN);
        }
        else if (title_index == 16 && sub_index == 4)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_16_05_TRANSFER_MODE_SPI_FLASH_ADDR);
        }
        else if (title_index == 16 && sub_index == 5)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_16_06_TRANSFER_MODE_FILE_CRC);
        }
        else if (title_index == 16 && sub_index == 6)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_16_07_TRANSFER_MODE_FILE_SIZE);
        }
        else if (title_index == 17 && sub_index == 0)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_17_01_LED_R);
        }
        else if (title_index == 17 && sub_index == 1)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_17_02_LED_G);
        }
        else if (title_index == 17 && sub_index == 2)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_17_03_LED_B);
        }
        else if (title_index == 17 && sub_index == 3)
        {
            tested_item = (int)(e_AS_CERTI_TEST.AS_17_04_LED_COM);
        }
        else
        {
            tested_item = 0;
        }
        return tested_item;
    }

    /// <summary>
    /// Maps FUOTA titles 0 to 4 to e_FUOTA_CERTI. Name numbers run one above the title index
    /// throughout. Unlisted pairs return 0.
    /// </summary>
    internal static int get_tested_item_index_fuota_certi_test(int title_index, int sub_index)
    {
        int tested_item;
        if (title_index == 0 && sub_index == 0)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_01_01_BATTERY);
        }
        else if (title_index == 0 && sub_index == 1)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_01_02_PMS);
        }
        else if (title_index == 1 && sub_index == 0)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_02_01_LR_RSSI_SF7);
        }
        else if (title_index == 1 && sub_index == 1)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_02_02_LR_RSSI_SF10);
        }
        else if (title_index == 1 && sub_index == 2)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_02_03_LR_FREQUENCY_ERROR);
        }
        else if (title_index == 2 && sub_index == 0)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_03_01_GFSK_DEVIATION);
        }
        else if (title_index == 2 && sub_index == 1)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_03_02_GFSK_FREQUENCY_ERROR);
        }
        else if (title_index == 3 && sub_index == 0)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_04_01_TRANSFER_MODE_INIT);
        }
        else if (title_index == 4 && sub_index == 0)
        {
            tested_item = (int)(e_FUOTA_CERTI.FUOTA_05_01_LED);
        }
        else
        {
            tested_item = 0;
        }
        return tested_item;
    }

    /// <summary>
    /// Same scheme for e_US_CERTI_TEST, with titles 0 to 12. Name numbers run one above the title
    /// index throughout. Unlisted pairs return 0.
    /// </summary>
    internal static int get_tested_item_index_us_certi_test(int title_index, int sub_index)
    {
        int tested_item;
        if (title_index == 0 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_01_01_SENS);
        }
        else if (title_index == 1 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_02_01_BATT);
        }
        else if (title_index == 1 && sub_index == 1)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_02_02_BATT);
        }
        else if (title_index == 1 && sub_index == 2)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_02_03_VOLTAGE_DETECT);
        }
        else if (title_index == 1 && sub_index == 3)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_02_04_VOLTAGE_INTERUPT);
        }
        else if (title_index == 1 && sub_index == 4)
        {
            tested_item = (int)(e_US_CERTI_TEST.FUOTA_02_05_USI_LDO);
        }
        else if (title_index == 2 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_03_01_RTCC_WAKEUP);
        }
        else if (title_index == 2 && sub_index == 1)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_03_02_RTCC_MINUTE);
        }
        else if (title_index == 2 && sub_index == 2)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_03_03_RTCC_SECOND);
        }
        else if (title_index == 2 && sub_index == 3)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_03_04_RTCC_DATE);
        }
        else if (title_index == 2 && sub_index == 4)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_03_05_RTCC_DAY);
        }
        else if (title_index == 2 && sub_index == 5)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_03_06_RTCC_MONTH);
        }
        else if (title_index == 2 && sub_index == 6)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_03_07_RTCC_YYEAR);
        }
        else if (title_index == 2 && sub_index == 7)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_03_08_RTCC_DSR_WAKEUP);
        }
        else if (title_index == 3 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_04_01_FLASH_READ_ID);
        }
        else if (title_index == 3 && sub_index == 1)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_04_02_FLASH_WRITE);
        }
        else if (title_index == 3 && sub_index == 2)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_04_03_FLASH_ERASE);
        }
        else if (title_index == 3 && sub_index == 3)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_04_04_FLASH_READ);
        }
        else if (title_index == 4 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_05_01_TOUCH_NUMBER);
        }
        else if (title_index == 5 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_06_01_LED_NUMBER);
        }
        else if (title_index == 6 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_07_01_EEPROM_NUMBER);
        }
        else if (title_index == 7 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_08_01_WATCH_LCD);
        }
        else if (title_index == 8 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_01_UART_COMMAND);
        }
        else if (title_index == 8 && sub_index == 1)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_02_UART_LCD);
        }
        else if (title_index == 8 && sub_index == 2)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_03_UART_TOUCH);
        }
        else if (title_index == 8 && sub_index == 3)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_04_UART_LED);
        }
        else if (title_index == 8 && sub_index == 4)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_05_UART_BATT);
        }
        else if (title_index == 8 && sub_index == 5)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_06_UART_VOLTAGE);
        }
        else if (title_index == 8 && sub_index == 6)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_07_UART_RTCC);
        }
        else if (title_index == 8 && sub_index == 7)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_08_UART_FLASH);
        }
        else if (title_index == 8 && sub_index == 8)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_09_SLEEP_CURRENT);
        }
        else if (title_index == 8 && sub_index == 9)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_09_10_WAKEUP_CURRENT);
        }
        else if (title_index == 9 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_10_01_SMS_ECALL_VOLTAGE);
        }
        else if (title_index == 10 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_11_01_SMS_ECALL_MANU);
        }
        else if (title_index == 11 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_12_01_OTLP_TEMP);
        }
        else if (title_index == 11 && sub_index == 1)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_12_02_OTLP_VALUE);
        }
        else if (title_index == 11 && sub_index == 2)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_12_03_OTLP_VOLTAGE);
        }
        else if (title_index == 12 && sub_index == 0)
        {
            tested_item = (int)(e_US_CERTI_TEST.US_13_01_PCM_CLOCK);
        }
        else
        {
            tested_item = 0;
        }
        return tested_item;
    }

    /// <summary>
    /// Same scheme for e_EU_CERTI_TEST, with titles 0 to 4. Title 4 takes subs 0 to 26, and only 0
    /// to 10 have their own member names.
    /// </summary>
    internal static int get_tested_item_index_eu_certi_test(int title_index, int sub_index)
    {
        int tested_item;
        if (title_index == 0 && sub_index == 0)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_01_01_SENS);
        }
        else if (title_index == 0 && sub_index == 1)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_01_02_SYNC_WORD);
        }
        else if (title_index == 1 && sub_index == 0)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_02_01_BATT);
        }
        else if (title_index == 1 && sub_index == 1)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_02_02_BATT);
        }
        else if (title_index == 1 && sub_index == 2)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_02_03_VOLTAGE_DETECT);
        }
        else if (title_index == 1 && sub_index == 3)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_02_04_VOLTAGE_INTERUPT);
        }
        else if (title_index == 1 && sub_index == 4)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_02_05_USI_LDO);
        }
        else if (title_index == 2 && sub_index == 0)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_03_01_RTCC_WAKEUP);
        }
        else if (title_index == 3 && sub_index == 0)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_01_CRYPT_NXP);
        }
        else if (title_index == 3 && sub_index == 1)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_02_CRYPT_DEV_ID);
        }
        else if (title_index == 3 && sub_index == 2)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_03_CRYPT_APP_KEY);
        }
        else if (title_index == 3 && sub_index == 3)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_04_CRYPT_MC_ROOT_KEY);
        }
        else if (title_index == 3 && sub_index == 4)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_05_CRYPT_CERTI_PUB_KEY);
        }
        else if (title_index == 3 && sub_index == 5)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_06_CRYPT_SK);
        }

        else if (title_index == 3 && sub_index == 6)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_07_CRYPT_NWK_KEY);
        }
        else if (title_index == 3 && sub_index == 7)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_08_CRYPT_IDENTITY);
        }
        else if (title_index == 3 && sub_index == 8)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_09_CRYPT_ROOT);
        }
        else if (title_index == 3 && sub_index == 9)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_10_CRYPT_ACCESS_KEY);
        }
        else if (title_index == 3 && sub_index == 10)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_11_CRYPT_AUTHORITY_A_KEY);
        }
        else if (title_index == 3 && sub_index == 11)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_04_12_CRYPT_AUTHORITY_B_KEY);
        }

        else if (title_index == 4 && sub_index == 0)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_01_LR_RSSI_SF12);
        }
        else if (title_index == 4 && sub_index == 1)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_02_LR_RSSI_SF7);
        }
        else if (title_index == 4 && sub_index == 2)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_03_LR_REFERENCE);
        }
        else if (title_index == 4 && sub_index == 3)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_04_LR_RSSI_ACCURACY);
        }
        else if (title_index == 4 && sub_index == 4)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_05_LR_FREQUENCY_STABILITY);
        }
        else if (title_index == 4 && sub_index == 5)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_06_LR_PACKET_SNR_SF7);
        }
        else if (title_index == 4 && sub_index == 6)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_07_LR_PACKET_SNR_SF12);
        }
        else if (title_index == 4 && sub_index == 7)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_08_LR_PACKET_RSSI_SF7);
        }
        else if (title_index == 4 && sub_index == 8)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_09_LR_PACKET_RSSI_SF12);
        }
        else if (title_index == 4 && sub_index == 9)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_10_LR_PACKET_FREQUENCY_ERROR_SF7);
        }
        else if (title_index == 4 && sub_index == 10)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12);
        }
        else if (title_index == 4 && sub_index == 11)
        {
            // Subs 11 to 26 have no member names here. They are taken as offsets 1 to 16 past
            // EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12, so sub 20 gives that member's value plus
            // 10. This holds only while e_EU_CERTI_TEST keeps sixteen members directly after it
            // with consecutive values. Inserting, removing or renumbering a member there shifts
            // every one of these results.
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 1;
        }
        else if (title_index == 4 && sub_index == 12)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 2;
        }
        else if (title_index == 4 && sub_index == 13)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 3;
        }
        else if (title_index == 4 && sub_index == 14)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 4;
        }
        else if (title_index == 4 && sub_index == 15)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 5;
        }
        else if (title_index == 4 && sub_index == 16)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 6;
        }
        else if (title_index == 4 && sub_index == 17)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 7;
        }
        else if (title_index == 4 && sub_index == 18)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 8;
        }
        else if (title_index == 4 && sub_index == 19)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 9;
        }
        else if (title_index == 4 && sub_index == 20)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 10;
        }
        else if (title_index == 4 && sub_index == 21)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 11;
        }
        else if (title_index == 4 && sub_index == 22)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 12;
        }
        else if (title_index == 4 && sub_index == 23)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 13;
        }
        else if (title_index == 4 && sub_index == 24)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 14;
        }
        else if (title_index == 4 && sub_index == 25)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 15;
        }
        else if (title_index == 4 && sub_index == 26)
        {
            tested_item = (int)(e_EU_CERTI_TEST.EU_05_11_LR_PACKET_FREQUENCY_ERROR_SF12) + 16;
        }

        else
        {
            tested_item = 0;
        }
        return tested_item;
    }

    /// <summary>
    /// Maps an item string to e_EU_CERTI_TEST_V16 by the key it contains rather than by tree
    /// position, so reordering the tree does not change the result.
    /// </summary>
    internal static int get_tested_item_index_eu_certi_test_v16(string item)
    {
        int tested_item;

        // Matching uses Contains, which is ordinal and case-sensitive. The tests run top to bottom
        // and the first hit wins, so a key that contains an earlier key is never reached. For
        // example, an item named "LORA_CERTI_EU_05_08_C_10" would be caught by the
        // "LORA_CERTI_EU_05_08_C_1" test. A new key must not extend an existing one unless it is
        // placed above it. A null item throws NullReferenceException, and an item that matches no
        // key returns 0.
        if (item.Contains("LORA_CERTI_EU_01_01"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_01_01_SENS);
        }
        else if (item.Contains("LORA_CERTI_EU_01_02"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_01_02_SYNC_WORD);
        }
        else if (item.Contains("LORA_CERTI_EU_02_01"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_02_01_BATT);
        }
        else if (item.Contains("LORA_CERTI_EU_02_02"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_02_02_BATT);
        }
        else if (item.Contains("LORA_CERTI_EU_02_03"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_02_03_VOLTAGE_DETECT);
        }
        else if (item.Contains("LORA_CERTI_EU_02_04"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_02_04_VOLTAGE_INTERUPT);
        }
        else if (item.Contains("LORA_CERTI_EU_02_05"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_02_05_USI_LDO);
        }

        else if (item.Contains("LORA_CERTI_EU_03_01"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_03_01_RTCC_WAKEUP);
        }

        else if (item.Contains("LORA_CERTI_EU_04_01_A"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_01_CRYPT_NXP);
        }
        else if (item.Contains("LORA_CERTI_EU_04_01_B_1"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_01_CRYPT_DEV_ID);
        }
        else if (item.Contains("LORA_CERTI_EU_04_01_B_2"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_01_CRYPT_DEV_ADDR);
        }
        else if (item.Contains("LORA_CERTI_EU_04_01_C"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_01_CRYPT_APP_KEY);
        }
        else if (item.Contains("LORA_CERTI_EU_04_01_D"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_01_CRYPT_MC_ROOT_KEY);
        }
        else if (item.Contains("LORA_CERTI_EU_04_01_E_1"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_01_CRYPT_CERTI_PUB_KEY);
        }
        else if (item.Contains("LORA_CERTI_EU_04_01_E_2"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_01_CRYPT_PUBLIC_KEY);
        }
        else if (item.Contains("LORA_CERTI_EU_04_01_E_3"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_01_CRYPT_SESSION_KEY);
        }
        else if (item.Contains("LORA_CERTI_EU_04_02_A"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_02_CRYPT_APPLICATION_KEY);
        }
        
        else if (item.Contains("LORA_CERTI_EU_04_02_B"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_02_CRYPT_IDENTITY);
        }
        else if (item.Contains("LORA_CERTI_EU_04_02_C"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_02_CRYPT_ACCESS_KEY);
        }
        else if (item.Contains("LORA_CERTI_EU_04_02_D"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_04_02_CRYPT_NETWORK_KEY);
        }
        


        else if (item.Contains("LORA_CERTI_EU_05_01"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_01_LR_RSSI_SF12);
        }
        else if (item.Contains("LORA_CERTI_EU_05_02"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_02_LR_RSSI_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_03"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_03_LR_REFERENCE);
        }
        else if (item.Contains("LORA_CERTI_EU_05_04"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_04_LR_RSSI_ACCURACY);
        }
        else if (item.Contains("LORA_CERTI_EU_05_05"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_05_LR_FREQUENCY_STABILITY);
        }
        else if (item.Contains("LORA_CERTI_EU_05_06"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_06_LR_PACKET_SNR_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_07"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_07_LR_PACKET_SNR_SF12);
        }

        else if (item.Contains("LORA_CERTI_EU_05_08_A"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_08_B"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_SF12);
        }
        else if (item.Contains("LORA_CERTI_EU_05_08_C_1"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_BW125_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_08_C_2"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_BW250_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_08_C_3"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_BW500_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_08_C_4"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_BW125_SF10);
        }

        else if (item.Contains("LORA_CERTI_EU_05_08_D"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_BW125_SF11);
        }
        else if (item.Contains("LORA_CERTI_EU_05_08_E"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_BW125_SF12);
        }
        else if (item.Contains("LORA_CERTI_EU_05_08_F_1"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_AVERAGE_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_08_F_2"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_08_LR_PACEKET_FREQUENCY_ERROR_AVERAGE_SF12);
        }

        else if (item.Contains("LORA_CERTI_EU_05_09_A"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_09_LR_PACKET_RSSI_RECEIVED_POWER_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_09_B"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_09_LR_PACKET_RSSI_RECEIVED_POWER_SF12);
        }
        else if (item.Contains("LORA_CERTI_EU_05_09_C"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_09_LR_PACKET_RSSI_REF_RX_0_SF7);
        }

        else if (item.Contains("LORA_CERTI_EU_05_09_D"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_09_LR_PACKET_RSSI_REF_RX_9_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_09_E_1"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_09_LR_PACKET_RSSI_RECEIVED_POWER_ERROR_SF7);
        }
        else if (item.Contains("LORA_CERTI_EU_05_09_E_2"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_09_LR_PACKET_RSSI_RECEIVED_POWER_ERROR_SF12);
        }

        else if (item.Contains("LORA_CERTI_EU_05_10_A"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_10_LR_SNR_SF7_BW125_FREQ_TOL_0);
        }
        else if (item.Contains("LORA_CERTI_EU_05_10_B"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_10_LR_SNR_SF7_BW125_FREQ_TOL_PLUS);
        }
        else if (item.Contains("LORA_CERTI_EU_05_10_C"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_10_LR_SNR_SF7_BW125_FREQ_TOL_MINUS);
        }
        else if (item.Contains("LORA_CERTI_EU_05_11"))
        {
            tested_item = (int)(e_EU_CERTI_TEST_V16.EU_05_11_LR_SNR_SF12_BW125_FREQ_TOL_0);
        }

        else
        {
            tested_item = 0;
        }

        return tested_item;
    }
    #endregion

    #endregion
}
