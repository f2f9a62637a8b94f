/*
 * Holds shared helpers for a certification test tool. One helper maps an item text to a fixed
 * test-item index. Others colour form controls red or black by range checks, format seconds as a
 * clock string, write a bordered bold title into a rich text box, and colour PASS/FAIL/NOT TESTED
 * words. The rest pick a space-separated token, turn a verdict into 1 or -1, swap two date markers
 * for AM/PM, delete a file quietly, and fill a port list by probing COM ports one by one.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal partial class Module1
{
	/// <summary>
	/// Returns 1 to 54 in table order for the first code found in item, or 0 when none matches.
	/// Each code ends in a space, so a code never matches inside a longer one:
	/// "CERTI_ITEM_ALL_04_01_A_I " is not found in "CERTI_ITEM_ALL_04_01_A_II ". A code at the very
	/// end of item, with no space after it, is not matched.
	/// </summary>
	internal static int get_tested_item_index_all_certi_test(string item)
	{
		int result;
		if (item.Contains("CERTI_ITEM_ALL_01_01 "))
		{
			result = 1;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_01_A "))
		{
			result = 2;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_01_B "))
		{
			result = 3;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_02 "))
		{
			result = 4;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_03 "))
		{
			result = 5;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_04_A "))
		{
			result = 6;
		}
		else if (item.Contains("CERTI_ITEM_ALL_02_04_B "))
		{
			result = 7;
		}
		else if (item.Contains("CERTI_ITEM_ALL_03_01_A "))
		{
			result = 8;
		}
		else if (item.Contains("CERTI_ITEM_ALL_03_01_B "))
		{
			result = 9;
		}
		else if (item.Contains("CERTI_ITEM_ALL_03_02_A "))
		{
			result = 10;
		}
		else if (item.Contains("CERTI_ITEM_ALL_03_02_B "))
		{
			result = 11;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_01_A_I "))
		{
			result = 12;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_01_A_II "))
		{
			result = 13;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_01_B "))
		{
			result = 14;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_02_A "))
		{
			result = 15;
		}
		else if (item.Contains("CERTI_ITEM_ALL_04_02_B "))
		{
			result = 16;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_01 "))
		{
			result = 17;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_02_A "))
		{
			result = 18;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_02_B "))
		{
			result = 19;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_03_A "))
		{
			result = 20;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_03_B "))
		{
			result = 21;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_04 "))
		{
			result = 22;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_05 "))
		{
			result = 23;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_06_A "))
		{
			result = 24;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_06_B "))
		{
			result = 25;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_07 "))
		{
			result = 26;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_A "))
		{
			result = 27;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_I_1 "))
		{
			result = 28;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_I_2 "))
		{
			result = 29;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_1_1 "))
		{
			result = 30;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_1_2 "))
		{
			result = 31;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_1_3 "))
		{
			result = 32;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_2_1 "))
		{
			result = 33;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_2_2 "))
		{
			result = 34;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_B_II_3 "))
		{
			result = 35;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_C "))
		{
			result = 36;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_D_I "))
		{
			result = 37;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_D_II "))
		{
			result = 38;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_E_I_1 "))
		{
			result = 39;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_E_I_2 "))
		{
			result = 40;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_08_E_II_1 "))
		{
			result = 41;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_09 "))
		{
			result = 42;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_10 "))
		{
			result = 43;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_A "))
		{
			result = 44;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_B "))
		{
			result = 45;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_C "))
		{
			result = 46;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_D "))
		{
			result = 47;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_E_I "))
		{
			result = 48;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_11_E_II "))
		{
			result = 49;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_12_A "))
		{
			result = 50;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_12_B "))
		{
			result = 51;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_12_C "))
		{
			result = 52;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_13 "))
		{
			result = 53;
		}
		else if (item.Contains("CERTI_ITEM_ALL_05_14 "))
		{
			result = 54;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// The valid range runs downward from start to stop, so criteria must satisfy stop &lt;=
	/// criteria &lt;= start. For example, with start -30 and stop -90, a criteria of -60 is black
	/// and -20 is red. stop.Text must parse as a decimal, or decimal.Parse throws.
	/// </summary>
	internal static void check_invalid_sens_cri_range(NumericUpDown criteria, NumericUpDown start, TextBox stop)
	{
		if (criteria.Value <= start.Value && criteria.Value >= decimal.Parse(stop.Text))
		{
			Color foreColor = Color.Black;
			criteria.ForeColor = foreColor;
		}
		else
		{
			Color foreColor = Color.Red;
			criteria.ForeColor = foreColor;
		}
	}

	/// <summary>
	/// Hours wrap at 24, so 3725 gives "01:02:05" and 90000 gives "01:00:00". Any negative input
	/// gives "00:00:00".
	/// </summary>
	internal static string change_sec2str(int sec)
	{
		string result;
		if (sec >= 0)
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			num = sec % 60;
			num2 = sec / 60 % 60;
			num3 = sec / 3600 % 24;
			result = string.Concat(string.Concat(string.Concat(num3.ToString("D2") + ":", num2.ToString("D2")), ":"), num.ToString("D2"));
		}
		else
		{
			result = "00:00:00";
		}
		return result;
	}

	/// <summary>
	/// Each bound is coloured on its own. min turns red only when target is below it, and max turns
	/// red only when target is above it, so both can be black at once.
	/// </summary>
	internal static void check_invalid_perf_pow_range(NumericUpDown target, NumericUpDown min, NumericUpDown max)
	{
		if (target.Value < min.Value)
		{
			Color foreColor = Color.Red;
			min.ForeColor = foreColor;
		}
		else
		{
			Color foreColor = Color.Black;
			min.ForeColor = foreColor;
		}
		if (target.Value > max.Value)
		{
			Color foreColor = Color.Red;
			max.ForeColor = foreColor;
		}
		else
		{
			Color foreColor = Color.Black;
			max.ForeColor = foreColor;
		}
	}

	internal static void make_title_box(RichTextBox rtb, string str)
	{
		rtb.Clear();
		// Builds a one-row, one-cell bordered table with str in bold, then two paragraphs. str
		// goes into the RTF as it is, so any RTF control words in it take effect.
		rtb.Rtf = "{\\rtf1\\fbidis\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Calibri;}{\\f1\\fnil\\fcharset0 Microsoft Calibri;}}{\\colortbl ;\\red0\\green0\\blue0;}\\viewkind4\\uc1\\trowd\\trgaph208\\trleft-108\\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 \\trbrdrb\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw10\\brdrcf1 \\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs \\cellx9000\\pard\\intbl\\ltrpar\\sl276\\slmult1\\f0\\fs20 " + "\\b " + str + "\\b0" + "\\cell" + "\\row" + "\\pard\\ltrpar\\sa200\\sl276\\slmult1\\par" + "\\pard\\ltrpar\\f1\\fs17\\par}";
		Sleep(10u);
	}

	/// <summary>
	/// Colours every match of word, searching from just after the previous match. startIndex shifts
	/// each match's text position to a selection position. After each match the caret goes back to
	/// where the user had it, and the colour there is set to black, so new typing is not coloured.
	/// </summary>
	internal static void CheckKeyword(RichTextBox Rchtxt, string word, Color color, int startIndex)
	{
		if (Rchtxt.Text.Contains(word))
		{
			int num = -1;
			int selectionStart = Rchtxt.SelectionStart;
			while (true)
			{
				// A word that is never found gives -1 and ends the loop.
				num = Rchtxt.Text.IndexOf(word, num + 1);
				if (num == -1)
				{
					break;
				}
				Rchtxt.Select(num + startIndex, word.Length);
				Rchtxt.SelectionColor = color;
				Rchtxt.Select(selectionStart, 0);
				Color selectionColor = Color.Black;
				Rchtxt.SelectionColor = selectionColor;
			}
		}
	}

	internal static void set_pass_fail_text_change(RichTextBox rtb)
	{
		string empty = null;
		string empty2 = null;
		string empty3 = null;
		empty = "PASS";
		empty2 = "FAIL";
		empty3 = "NOT TESTED";
		Color color = Color.Blue;
		// The three words never overlap, so the order of the calls does not change the colours.
		CheckKeyword(rtb, empty, color, 0);
		Color color2 = Color.Red;
		CheckKeyword(rtb, empty2, color2, 0);
		Color color3 = Color.Gray;
		CheckKeyword(rtb, empty3, color3, 0);
	}

	internal static string get_param_from_rcmd(string cmd, int pos)
	{
		string[] array = null;
		// Splits on the characters that myStr2CharArr returns. No split options are passed, so
		// repeated separators give empty tokens. For example, "SET 5 10" with pos 1 gives "5", and
		// pos 3 gives "".
		array = cmd.Split(myStr2CharArr(" "));
		string result;
		if (array.Length > pos)
		{
			result = array[pos];
		}
		else
		{
			result = "";
		}
		return result;
	}

	/// <summary>
	/// PASS is tested first, so text that holds both words returns 1. Any text without PASS returns
	/// -1.
	/// </summary>
	internal static int get_verdic_value(string CERTI_VERDICT)
	{
		int result;
		if (CERTI_VERDICT.Contains("PASS"))
		{
			result = 1;
		}
		else if (CERTI_VERDICT.Contains("FAIL"))
		{
			result = -1;
		}
		else
		{
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// Replaces every match of the first pattern with AM and every match of the second with PM, and
	/// leaves the rest of the text unchanged.
	/// </summary>
	internal static string get_current_time_mystr(string DateStr)
	{
		Regex re = null;
		Regex re2 = null;
		string empty = null;
		string empty2 = null;
		re = new Regex("오전");
		re2 = new Regex("오후");
		empty = re.Replace(DateStr, "AM");
		empty2 = re2.Replace(empty, "PM");
		return empty2;
	}

	internal static void del_myfile_by_fname(string fname)
	{
		FileInfo fileInfo = null;
		try
		{
			fileInfo = new FileInfo(fname);
			// Setting only Archive clears any ReadOnly flag before the delete. Any failure, such
			// as a missing file or a path error, is swallowed.
			fileInfo.Attributes = FileAttributes.Archive;
			fileInfo.Delete();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Tries to open COM1 through COM100 in turn and lists each port that opens. The scan stops
	/// early once gScannig_comp_thread_alive becomes 0. When the scan ends, the flag is reset to 0,
	/// the port is closed, the first found port is selected and the button reads OPEN.
	/// </summary>
	internal static void init_rs232_port_list(int sel, SerialPort mySerial, Button BT_CON, ComboBox CB_COMP, ComboBox CB_BAUD)
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		if (CB_COMP.Items.Count > 0)
		{
			try
			{
				CB_COMP.Items.Clear();
			}
			catch (Exception)
			{
			}
		}
		for (num = 0; num < 100; num++)
		{
			if (gScannig_comp_thread_alive != 0)
			{
				num2 = num;
				// The button shows the zero-based loop counter, so the label is one below the port
				// number being probed (COM1 shows 0).
				BT_CON.Text = "SCANNING - " + num2.ToString();
				if (mySerial.IsOpen)
				{
					mySerial.Close();
				}
				num3 = num + 1;
				mySerial.PortName = "COM" + num3.ToString();
				try
				{
					mySerial.Open();
				}
				catch (Exception)
				{
					// A port that fails to open is skipped, and the scan goes on to the next
					// number.
					continue;
				}
				if (mySerial.IsOpen)
				{
					mySerial.WriteTimeout = 1000;
					mySerial.ReadTimeout = 1000;
					CB_COMP.Items.Add(mySerial.PortName);
				}
				else
				{
					mySerial.WriteTimeout = 100;
					mySerial.ReadTimeout = 100;
				}
				int num5 = num;
				BT_CON.Text = "SCANNING" + num5.ToString();
				continue;
			}
			break;
		}
		if (CB_COMP.Items.Count > 0)
		{
			CB_COMP.SelectedIndex = 0;
			CB_COMP.Text = CB_COMP.Items[CB_COMP.SelectedIndex].ToString();
		}
		else
		{
			// With no ports found, the box is left empty.
			CB_COMP.Text = "";
		}
		if (mySerial.IsOpen)
		{
			mySerial.Close();
		}
		BT_CON.Text = "OPEN";
		gScannig_comp_thread_alive = 0;
	}

}
