/*
 * Static helpers for WinForms controls and strings: KeyPress filters that let a TextBox take only
 * decimal digits, digits plus a dot, or hexadecimal digits; a hex-string-to-int conversion;
 * padding or trimming of TextBox text at its left end; clamped ComboBox selection; reformatting of
 * a time string; and a lookup that turns an EU certification item name into a value of
 * e_EU_CERTI_TEST_V16. The filters are called from a KeyPress handler with its event args, and
 * they reject a key only by setting Handled. The methods keep no state of their own and need no
 * call order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


internal partial class Module1
{
    #region " 1. TESTED ITEM에 COLOR 칠하기 ※ 꼭 파일 만들어야 칠할 수 있는것 아이템은 이곳에서 칠하지 않음 "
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
        // Letters A to F in either case, digits 48 to 57, backspace (8) and the control characters
        // 3 and 22, which Ctrl+C and Ctrl+V send, pass through. Every other key, Ctrl+A and Ctrl+X
        // included, is marked Handled so the TextBox drops it. Only the keystroke is checked, so
        // the text a Ctrl+V pastes is not filtered here.
        if ((e.KeyChar < 'A' || e.KeyChar > 'F') && (e.KeyChar < 'a' || e.KeyChar > 'f') && (e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8 && e.KeyChar != 3 && e.KeyChar != 22)
            e.Handled = true;
    }

    #endregion

    #region "3.16진수 string을 int형 10진수로 변환하기"
    /// <summary>
    /// Reads the string as hexadecimal but ignores its last two characters. The character at
    /// Length-3 gets weight pow(16, 0), the one before it pow(16, 1), and so on back to index 0.
    /// For "1A2B" only "1A" is read, giving 1 times pow(16, 1) plus 10 times pow(16, 0). Strings
    /// shorter than three characters give 0, and a null string throws when Length is read.
    /// </summary>
    internal static int hexstr2int(string hex)
    {
            double res = 0;

            // Runs Length-2 times, once per kept character, and i is that character's position
            // counted from the right end of the kept part.
            for (int i = 0; i < (hex.Length) - 2; i++)
            {
                int j = hex.Length - i - 3;
                if (j < 0)
                    break;

                else
                {
                    // Only '0' to '9' and uppercase 'A' to 'F' add anything. A lowercase letter or
                    // any other character adds nothing but still takes its position, so "1a00"
                    // reads as just 1 times pow(16, 1).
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
            // The cast drops any fraction of the double sum.
            int result = (int)res;
            return result;
    }
    #endregion

    #region "5.텍스트 삽입 TextBox MAX Length에 맞게 0으로 채우기"

    /// <summary>
    /// Unlike add_zero_in_TB, size is a count of characters to change, not a target length. The
    /// decimal is cast to int, dropping its fraction. A positive count puts that many '0'
    /// characters in front, and a negative count cuts that many characters off the front. Size 2 on
    /// "a1" gives "00A1", and size -1 on "a1" gives "1". Zero only upper-cases the text and moves
    /// the caret to the start. A cut longer than the text makes Remove throw.
    /// </summary>
    internal static void add_zero_in_TB_ato_sz(decimal size, TextBox TB)
    {
        string aa = null;
        aa = TB.Text;
        int gap = (int)size;

        // 양수면
        if (gap > 0)
        {
            for (int i = 0; i < gap; i++)
            {
                // Each pass sets Text anew, so TextChanged fires once per added zero.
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
    /// Pads or trims the text at its left end to exactly MaxLength characters, then upper-cases it.
    /// With MaxLength 4, "a1" becomes "00A1", and "12345" loses its first character to become
    /// "2345", so the rightmost characters are kept. When the length already equals MaxLength, the
    /// trimming branch runs with a count of zero and only moves the caret.
    /// </summary>
    internal static void add_zero_in_TB(TextBox TB)
    {
        string aa = null;
        aa = TB.Text;
        // The gap is positive when the text is shorter than MaxLength and negative when it is
        // longer.
        int gap = TB.MaxLength - TB.Text.Length;
        // 양수면
        if (gap > 0)
        {
            for (int i = 0; i < gap; i++)
            {
                TB.Text = "0" + TB.Text;
            }
        }

        // 음수면
        else
        {
            // Remove works on the saved copy aa. Here -gap is the text length minus MaxLength, so
            // it always stays within aa's length.
            TB.Text = aa.Remove(0, -(gap));
            TB.SelectionStart = 0; //Caret 위치를 입력할 수 있는 맨 앞으로 하기
        }

        // 대문자로 바꾸기
        TB.Text = (TB.Text).ToUpper();
    }
    #endregion

    #region "6.COMBLOXBOX(DROPDOWN STYLE) SELECT INDEX로 값 주기"
    /// <summary>
    /// Selects an item by index after forcing the index into range: with three items, 7 becomes 2
    /// and -5 becomes 0. An empty list returns at once and nothing changes.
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

        // Setting SelectedIndex raises SelectedIndexChanged, so handlers see the clamped index.
        myCB.SelectedIndex = sel;
        // Text is also set to the item's ToString, so the editable part of a DropDown-style box
        // shows the chosen item.
        myCB.Text = myCB.Items[myCB.SelectedIndex].ToString();
    }


    #endregion

    #region "10. 날짜 시간 출력 포맷 바꾸기"
    /// <summary>
    /// Replaces every slash, colon and space with '-', and swaps the Korean morning and afternoon
    /// markers 오전 and 오후 for AM and PM. None of the five patterns holds a regex metacharacter, so
    /// each one matches only its literal text. For example, "오후 3:07:09" becomes "오후-3-07-09" and
    /// then "PM-3-07-09".
    /// </summary>
    internal static string remove_colon(string TimeStr)
    {
        var re_colon = new System.Text.RegularExpressions.Regex(":");
        var re_blank = new System.Text.RegularExpressions.Regex(" ");
        var re_bar = new System.Text.RegularExpressions.Regex("/");

        var re_hangul_am = new System.Text.RegularExpressions.Regex("오전");
        var re_hangul_pm = new System.Text.RegularExpressions.Regex("오후");

        // Separators are replaced first and the markers last. The order cannot change the result,
        // because the markers contain none of the separators.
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
    /// Maps an item name to an int from e_EU_CERTI_TEST_V16. It tests the name with Contains, a
    /// case-sensitive substring search, going down the chain, and the first hit wins. Extra text
    /// around a key still matches. A name containing _05_08_C_12 would therefore be caught by the
    /// _05_08_C_1 branch. A null item throws on the first Contains.
    /// </summary>
    internal static int get_tested_item_index_eu_certi_test_v16(string item)
    {
        int tested_item;

        // No key in this chain is contained in another key, so a name spelled exactly as a key
        // always reaches its own branch, whatever the order.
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
            // 02_01 and 02_02 map to two separate members, EU_02_01_BATT and EU_02_02_BATT.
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
            // A name that matches none of the keys gives 0.
            tested_item = 0;
        }

        return tested_item;
    }
    #endregion

    #endregion
}
