using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal partial class Module1
{
	/// <summary>
	/// Maps a test item string to its 1-based position in the all-regions item list, in the order
	/// the codes are checked here. Returns 0 when no code matches. A null item throws on the first
	/// Contains call.
	/// </summary>
	internal static int get_tested_item_index_all_certi_test(string item)
	{
		int result;
		// Each code is matched with a trailing space. This keeps a shorter code from matching
		// inside a longer one that starts the same way. So an item whose code ends the string,
		// with no space after it, falls through to 0.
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
			// "_A_I " must keep its trailing space. Without it, "CERTI_ITEM_ALL_04_01_A_I" is also
			// found inside "CERTI_ITEM_ALL_04_01_A_II", and because this check comes first the
			// item would get 12 instead of 13. The same applies to every _I/_II pair below.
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
	/// Turns a (title, sub-item) pair from the in-region tree into a single running item number.
	/// The number counts up by one per pair in the order listed, e.g. (2,0) gives 3 and (2,7) gives
	/// 10. Inserting a pair shifts every number after it.
	/// </summary>
	internal static int get_tested_item_index_in_certi_test(int title_index, int sub_index)
	{
		int result;
		if (title_index == 0 && sub_index == 0)
		{
			result = 1;
		}
		else if (title_index == 1 && sub_index == 0)
		{
			result = 2;
		}
		else if (title_index == 2 && sub_index == 0)
		{
			result = 3;
		}
		else if (title_index == 2 && sub_index == 1)
		{
			result = 4;
		}
		else if (title_index == 2 && sub_index == 2)
		{
			result = 5;
		}
		else if (title_index == 2 && sub_index == 3)
		{
			result = 6;
		}
		else if (title_index == 2 && sub_index == 4)
		{
			result = 7;
		}
		else if (title_index == 2 && sub_index == 5)
		{
			result = 8;
		}
		else if (title_index == 2 && sub_index == 6)
		{
			result = 9;
		}
		else if (title_index == 2 && sub_index == 7)
		{
			result = 10;
		}
		else if (title_index == 3 && sub_index == 0)
		{
			result = 11;
		}
		else if (title_index == 3 && sub_index == 1)
		{
			result = 12;
		}
		else if (title_index == 3 && sub_index == 2)
		{
			result = 13;
		}
		else if (title_index == 3 && sub_index == 3)
		{
			result = 14;
		}
		else if (title_index == 4 && sub_index == 0)
		{
			result = 15;
		}
		else if (title_index == 5 && sub_index == 0)
		{
			result = 16;
		}
		else if (title_index == 5 && sub_index == 1)
		{
			result = 17;
		}
		else if (title_index == 5 && sub_index == 2)
		{
			result = 18;
		}
		else if (title_index == 5 && sub_index == 3)
		{
			result = 19;
		}
		else if (title_index == 5 && sub_index == 4)
		{
			result = 20;
		}
		else if (title_index == 5 && sub_index == 5)
		{
			result = 21;
		}
		else if (title_index == 6 && sub_index == 0)
		{
			result = 22;
		}
		else if (title_index == 6 && sub_index == 1)
		{
			result = 23;
		}
		else if (title_index == 7 && sub_index == 0)
		{
			result = 24;
		}
		else if (title_index == 8 && sub_index == 0)
		{
			result = 25;
		}
		else if (title_index == 9 && sub_index == 0)
		{
			result = 26;
		}
		else if (title_index == 9 && sub_index == 1)
		{
			result = 27;
		}
		else if (title_index == 9 && sub_index == 2)
		{
			result = 28;
		}
		else if (title_index == 9 && sub_index == 3)
		{
			result = 29;
		}
		else if (title_index == 9 && sub_index == 4)
		{
			result = 30;
		}
		else if (title_index == 9 && sub_index == 5)
		{
			result = 31;
		}
		else if (title_index == 9 && sub_index == 6)
		{
			result = 32;
		}
		else if (title_index == 9 && sub_index == 7)
		{
			result = 33;
		}
		else if (title_index == 9 && sub_index == 8)
		{
			result = 34;
		}
		else if (title_index == 9 && sub_index == 9)
		{
			result = 35;
		}
		else if (title_index == 10 && sub_index == 0)
		{
			result = 36;
		}
		else if (title_index == 11 && sub_index == 0)
		{
			result = 37;
		}
		else if (title_index == 12 && sub_index == 0)
		{
			result = 38;
		}
		else if (title_index == 12 && sub_index == 1)
		{
			result = 39;
		}
		else if (title_index == 12 && sub_index == 2)
		{
			result = 40;
		}
		else if (title_index == 13 && sub_index == 0)
		{
			result = 41;
		}
		else
		{
			// Any pair not listed, including negative indexes, gives 0, so 0 can mean "not a
			// tested item".
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Same scheme as the in-region mapping, but with this region's own title/sub-item layout.
	/// Numbers run from 1 to 54, and 0 means an unknown pair.
	/// </summary>
	internal static int get_tested_item_index_kr_certi_test(int title_index, int sub_index)
	{
		int result;
		if (title_index == 0 && sub_index == 0)
		{
			result = 1;
		}
		else if (title_index == 1 && sub_index == 0)
		{
			result = 2;
		}
		else if (title_index == 2 && sub_index == 0)
		{
			result = 3;
		}
		else if (title_index == 2 && sub_index == 1)
		{
			result = 4;
		}
		else if (title_index == 3 && sub_index == 0)
		{
			result = 5;
		}
		else if (title_index == 3 && sub_index == 1)
		{
			result = 6;
		}
		else if (title_index == 4 && sub_index == 0)
		{
			result = 7;
		}
		else if (title_index == 4 && sub_index == 1)
		{
			result = 8;
		}
		else if (title_index == 5 && sub_index == 0)
		{
			result = 9;
		}
		else if (title_index == 5 && sub_index == 1)
		{
			result = 10;
		}
		else if (title_index == 5 && sub_index == 2)
		{
			result = 11;
		}
		else if (title_index == 5 && sub_index == 3)
		{
			result = 12;
		}
		else if (title_index == 6 && sub_index == 0)
		{
			result = 13;
		}
		else if (title_index == 6 && sub_index == 1)
		{
			result = 14;
		}
		else if (title_index == 7 && sub_index == 0)
		{
			result = 15;
		}
		else if (title_index == 8 && sub_index == 0)
		{
			result = 16;
		}
		else if (title_index == 9 && sub_index == 0)
		{
			result = 17;
		}
		else if (title_index == 9 && sub_index == 1)
		{
			result = 18;
		}
		else if (title_index == 9 && sub_index == 2)
		{
			result = 19;
		}
		else if (title_index == 9 && sub_index == 3)
		{
			result = 20;
		}
		else if (title_index == 9 && sub_index == 4)
		{
			result = 21;
		}
		else if (title_index == 10 && sub_index == 0)
		{
			result = 22;
		}
		else if (title_index == 10 && sub_index == 1)
		{
			result = 23;
		}
		else if (title_index == 11 && sub_index == 0)
		{
			result = 24;
		}
		else if (title_index == 11 && sub_index == 1)
		{
			result = 25;
		}
		else if (title_index == 11 && sub_index == 2)
		{
			result = 26;
		}
		else if (title_index == 11 && sub_index == 3)
		{
			result = 27;
		}
		else if (title_index == 11 && sub_index == 4)
		{
			result = 28;
		}
		else if (title_index == 12 && sub_index == 0)
		{
			result = 29;
		}
		else if (title_index == 13 && sub_index == 0)
		{
			result = 30;
		}
		else if (title_index == 13 && sub_index == 1)
		{
			result = 31;
		}
		else if (title_index == 13 && sub_index == 2)
		{
			result = 32;
		}
		else if (title_index == 13 && sub_index == 3)
		{
			result = 33;
		}
		else if (title_index == 13 && sub_index == 4)
		{
			result = 34;
		}
		else if (title_index == 13 && sub_index == 5)
		{
			result = 35;
		}
		else if (title_index == 14 && sub_index == 0)
		{
			result = 36;
		}
		else if (title_index == 14 && sub_index == 1)
		{
			result = 37;
		}
		else if (title_index == 14 && sub_index == 2)
		{
			result = 38;
		}
		else if (title_index == 14 && sub_index == 3)
		{
			result = 39;
		}
		else if (title_index == 14 && sub_index == 4)
		{
			result = 40;
		}
		else if (title_index == 15 && sub_index == 0)
		{
			result = 41;
		}
		else if (title_index == 16 && sub_index == 0)
		{
			result = 42;
		}
		else if (title_index == 16 && sub_index == 1)
		{
			result = 43;
		}
		else if (title_index == 16 && sub_index == 2)
		{
			result = 44;
		}
		else if (title_index == 16 && sub_index == 3)
		{
			result = 45;
		}
		else if (title_index == 16 && sub_index == 4)
		{
			result = 46;
		}
		else if (title_index == 16 && sub_index == 5)
		{
			result = 47;
		}
		else if (title_index == 16 && sub_index == 6)
		{
			result = 48;
		}
		else if (title_index == 16 && sub_index == 7)
		{
			result = 49;
		}
		else if (title_index == 16 && sub_index == 8)
		{
			result = 50;
		}
		else if (title_index == 16 && sub_index == 9)
		{
			result = 51;
		}
		else if (title_index == 16 && sub_index == 10)
		{
			result = 52;
		}
		else if (title_index == 16 && sub_index == 11)
		{
			result = 53;
		}
		else if (title_index == 16 && sub_index == 12)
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
	/// Same scheme for the SKT tree. Titles 0-16 and 20-26 have only sub-item 0, while titles 17-19
	/// have several. Numbers run from 1 to 43, and 0 means an unknown pair.
	/// </summary>
	internal static int get_tested_item_index_sk_certi_test(int title_index, int sub_index)
	{
		int result;
		if (title_index == 0 && sub_index == 0)
		{
			result = 1;
		}
		else if (title_index == 1 && sub_index == 0)
		{
			result = 2;
		}
		else if (title_index == 2 && sub_index == 0)
		{
			result = 3;
		}
		else if (title_index == 3 && sub_index == 0)
		{
			result = 4;
		}
		else if (title_index == 4 && sub_index == 0)
		{
			result = 5;
		}
		else if (title_index == 5 && sub_index == 0)
		{
			result = 6;
		}
		else if (title_index == 6 && sub_index == 0)
		{
			result = 7;
		}
		else if (title_index == 7 && sub_index == 0)
		{
			result = 8;
		}
		else if (title_index == 8 && sub_index == 0)
		{
			result = 9;
		}
		else if (title_index == 9 && sub_index == 0)
		{
			result = 10;
		}
		else if (title_index == 10 && sub_index == 0)
		{
			result = 11;
		}
		else if (title_index == 11 && sub_index == 0)
		{
			result = 12;
		}
		else if (title_index == 12 && sub_index == 0)
		{
			result = 13;
		}
		else if (title_index == 13 && sub_index == 0)
		{
			result = 14;
		}
		else if (title_index == 14 && sub_index == 0)
		{
			result = 15;
		}
		else if (title_index == 15 && sub_index == 0)
		{
			result = 16;
		}
		else if (title_index == 16 && sub_index == 0)
		{
			result = 17;
		}
		else if (title_index == 17 && sub_index == 0)
		{
			result = 18;
		}
		else if (title_index == 17 && sub_index == 1)
		{
			result = 19;
		}
		else if (title_index == 17 && sub_index == 2)
		{
			result = 20;
		}
		else if (title_index == 17 && sub_index == 3)
		{
			result = 21;
		}
		else if (title_index == 17 && sub_index == 4)
		{
			result = 22;
		}
		else if (title_index == 17 && sub_index == 5)
		{
			result = 23;
		}
		else if (title_index == 18 && sub_index == 0)
		{
			result = 24;
		}
		else if (title_index == 18 && sub_index == 1)
		{
			result = 25;
		}
		else if (title_index == 18 && sub_index == 2)
		{
			result = 26;
		}
		else if (title_index == 18 && sub_index == 3)
		{
			result = 27;
		}
		else if (title_index == 18 && sub_index == 4)
		{
			result = 28;
		}
		else if (title_index == 18 && sub_index == 5)
		{
			result = 29;
		}
		else if (title_index == 19 && sub_index == 0)
		{
			result = 30;
		}
		else if (title_index == 19 && sub_index == 1)
		{
			result = 31;
		}
		else if (title_index == 19 && sub_index == 2)
		{
			result = 32;
		}
		else if (title_index == 19 && sub_index == 3)
		{
			result = 33;
		}
		else if (title_index == 19 && sub_index == 4)
		{
			result = 34;
		}
		else if (title_index == 19 && sub_index == 5)
		{
			result = 35;
		}
		else if (title_index == 19 && sub_index == 6)
		{
			result = 36;
		}
		else if (title_index == 20 && sub_index == 0)
		{
			result = 37;
		}
		else if (title_index == 21 && sub_index == 0)
		{
			result = 38;
		}
		else if (title_index == 22 && sub_index == 0)
		{
			result = 39;
		}
		else if (title_index == 23 && sub_index == 0)
		{
			result = 40;
		}
		else if (title_index == 24 && sub_index == 0)
		{
			result = 41;
		}
		else if (title_index == 25 && sub_index == 0)
		{
			result = 42;
		}
		else if (title_index == 26 && sub_index == 0)
		{
			result = 43;
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Colors the criteria box black when it lies between the sweep ends, and red otherwise. Start
	/// is treated as the upper bound and stop as the lower bound, both inclusive.
	/// </summary>
	internal static void check_invalid_sens_cri_range(NumericUpDown criteria, NumericUpDown start, TextBox stop)
	{
		// decimal.Parse uses the current culture and throws FormatException on empty or
		// non-numeric stop text. It also throws OverflowException on out-of-range text, so callers
		// must keep that box numeric.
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
	/// Formats a second count as HH:MM:SS. Example: 3725 gives 01:02:05.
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
			// Hours wrap at 24, so 90000 seconds shows as 01:00:00, not 25:00:00.
			num3 = sec / 3600 % 24;
			result = string.Concat(string.Concat(string.Concat(num3.ToString("D2") + ":", num2.ToString("D2")), ":"), num.ToString("D2"));
		}
		else
		{
			// Negative counts are shown as zero time rather than with a minus sign.
			result = "00:00:00";
		}
		return result;
	}

	/// <summary>
	/// Checks the min and max limits separately. Min turns red only when the target is below it,
	/// and max only when the target is above it. A box that is back in range is reset to black.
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
		// Wraps str in a one-cell bordered RTF table that is 9000 twips wide, with the text in
		// bold. str is inserted as RTF source, so any backslash or brace in it is read as RTF
		// markup.
		rtb.Rtf = "{\\rtf1\\fbidis\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Calibri;}{\\f1\\fnil\\fcharset0 Microsoft Calibri;}}{\\colortbl ;\\red0\\green0\\blue0;}\\viewkind4\\uc1\\trowd\\trgaph208\\trleft-108\\trbrdrt\\brdrs\\brdrw10\\brdrcf1 \\trbrdrl\\brdrs\\brdrw10\\brdrcf1 \\trbrdrb\\brdrs\\brdrw10\\brdrcf1 \\trbrdrr\\brdrs\\brdrw10\\brdrcf1 \\clbrdrt\\brdrw15\\brdrs\\clbrdrl\\brdrw15\\brdrs\\clbrdrb\\brdrw15\\brdrs\\clbrdrr\\brdrw15\\brdrs \\cellx9000\\pard\\intbl\\ltrpar\\sl276\\slmult1\\f0\\fs20 " + "\\b " + str + "\\b0" + "\\cell" + "\\row" + "\\pard\\ltrpar\\sa200\\sl276\\slmult1\\par" + "\\pard\\ltrpar\\f1\\fs17\\par}";
		Sleep(10u);
	}

	/// <summary>
	/// Colors every occurrence of word in the box. startIndex is added to each found position
	/// before selecting, so 0 colors the word itself.
	/// </summary>
	internal static void CheckKeyword(RichTextBox Rchtxt, string word, Color color, int startIndex)
	{
		if (Rchtxt.Text.Contains(word))
		{
			int num = -1;
			int selectionStart = Rchtxt.SelectionStart;
			while (true)
			{
				// The search restarts one character after the last hit, so overlapping occurrences
				// are each found.
				num = Rchtxt.Text.IndexOf(word, num + 1);
				if (num == -1)
				{
					break;
				}
				Rchtxt.Select(num + startIndex, word.Length);
				Rchtxt.SelectionColor = color;
				// The caret and its selection are put back after each hit, and the typing color is
				// reset to black. Otherwise the user's caret would jump and new text would carry
				// the keyword color.
				Rchtxt.Select(selectionStart, 0);
				Color selectionColor = Color.Black;
				Rchtxt.SelectionColor = selectionColor;
			}
		}
	}

	/// <summary>
	/// Highlights verdict words: PASS in blue, FAIL in red and NOT TESTED in gray. Calls run in
	/// this order, so a later color wins where matches overlap.
	/// </summary>
	internal static void set_pass_fail_text_change(RichTextBox rtb)
	{
		string empty = null;
		string empty2 = null;
		string empty3 = null;
		empty = "PASS";
		empty2 = "FAIL";
		empty3 = "NOT TESTED";
		Color color = Color.Blue;
		CheckKeyword(rtb, empty, color, 0);
		Color color2 = Color.Red;
		CheckKeyword(rtb, empty2, color2, 0);
		Color color3 = Color.Gray;
		CheckKeyword(rtb, empty3, color3, 0);
	}

	/// <summary>
	/// Returns the token at zero-based position pos after splitting cmd. When there are too few
	/// tokens, it returns an empty string instead of throwing. Empty tokens from repeated
	/// separators still count as positions.
	/// </summary>
	internal static string get_param_from_rcmd(string cmd, int pos)
	{
		string[] array = null;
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
	/// Reduces a verdict string to 1 or -1. PASS is checked first, so a string containing both
	/// words counts as passed. Anything without PASS, including NOT TESTED, gives -1.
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
	/// Replaces the Korean day-half markers with AM and PM, so date strings from a Korean-culture
	/// system read in English. Other text passes through unchanged.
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

	/// <summary>
	/// Deletes a file if possible. Every exception is swallowed, so a missing, locked or protected
	/// file leaves no trace for the caller.
	/// </summary>
	internal static void del_myfile_by_fname(string fname)
	{
		FileInfo fileInfo = null;
		try
		{
			fileInfo = new FileInfo(fname);
			// Setting the attributes to Archive alone clears ReadOnly, which would otherwise make
			// Delete fail. On a missing file this line throws, and the throw is swallowed.
			fileInfo.Attributes = FileAttributes.Archive;
			fileInfo.Delete();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Probes COM1 to COM100 by opening each port in turn, and lists every port that opens. The
	/// first listed port is selected. The port is always left closed and the scan flag is always
	/// cleared at the end.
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
		// num is zero-based while port names are 1-based, so num 0 probes COM1.
		for (num = 0; num < 100; num++)
		{
			// The scan continues only while the flag stays non-zero. Setting it to 0 elsewhere
			// stops the loop before the next port.
			if (gScannig_comp_thread_alive != 0)
			{
				num2 = num;
				BT_CON.Text = "SCANNING - " + num2.ToString();
				if (mySerial.IsOpen)
				{
					// Only one port is held at a time. The one opened on the previous pass is
					// closed before PortName is changed.
					mySerial.Close();
				}
				num3 = num + 1;
				mySerial.PortName = "COM" + num3.ToString();
				try
				{
					// Ports that are absent or in use fail to open and are skipped without being
					// listed.
					mySerial.Open();
				}
				catch (Exception)
				{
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
		// With no port found, the combo text is cleared so no stale port name remains.
		if (CB_COMP.Items.Count > 0)
		{
			CB_COMP.SelectedIndex = 0;
			CB_COMP.Text = CB_COMP.Items[CB_COMP.SelectedIndex].ToString();
		}
		else
		{
			CB_COMP.Text = "";
		}
		if (mySerial.IsOpen)
		{
			mySerial.Close();
		}
		BT_CON.Text = "OPEN";
		gScannig_comp_thread_alive = 0;
	}

	/// <summary>
	/// Maps a tree node string to a zero-based title index. The checks are separate ifs, not
	/// else-ifs, so the last matching code wins. A string matching none of the codes also gives 0,
	/// the same as the _01 title.
	/// </summary>
	internal static int get_all_title_idx(string node_str)
	{
		int num = 0;
		if (node_str.Contains("CERTI_ALL_01"))
		{
			num = 0;
		}
		if (node_str.Contains("CERTI_ALL_02"))
		{
			num = 1;
		}
		if (node_str.Contains("CERTI_ALL_03"))
		{
			num = 2;
		}
		if (node_str.Contains("CERTI_ALL_04"))
		{
			num = 3;
		}
		if (node_str.Contains("CERTI_ALL_05"))
		{
			num = 4;
		}
		int result = num;
		return result;
	}

	/// <summary>
	/// Same rules as get_all_title_idx, for the EU codes 01-05, giving 0-4.
	/// </summary>
	internal static int get_eu_title_idx(string node_str)
	{
		int num = 0;
		if (node_str.Contains("CERTI_EU_01"))
		{
			num = 0;
		}
		if (node_str.Contains("CERTI_EU_02"))
		{
			num = 1;
		}
		if (node_str.Contains("CERTI_EU_03"))
		{
			num = 2;
		}
		if (node_str.Contains("CERTI_EU_04"))
		{
			num = 3;
		}
		if (node_str.Contains("CERTI_EU_05"))
		{
			num = 4;
		}
		int result = num;
		return result;
	}

	/// <summary>
	/// Same rules as get_all_title_idx, for the US codes 01-13, giving 0-12.
	/// </summary>
	internal static int get_us_title_idx(string node_str)
	{
		int num = 0;
		if (node_str.Contains("CERTI_US_01"))
		{
			num = 0;
		}
		if (node_str.Contains("CERTI_US_02"))
		{
			num = 1;
		}
		if (node_str.Contains("CERTI_US_03"))
		{
			num = 2;
		}
		if (node_str.Contains("CERTI_US_04"))
		{
			num = 3;
		}
		if (node_str.Contains("CERTI_US_05"))
		{
			num = 4;
		}
		if (node_str.Contains("CERTI_US_06"))
		{
			num = 5;
		}
		if (node_str.Contains("CERTI_US_07"))
		{
			num = 6;
		}
		if (node_str.Contains("CERTI_US_08"))
		{
			num = 7;
		}
		if (node_str.Contains("CERTI_US_09"))
		{
			num = 8;
		}
		if (node_str.Contains("CERTI_US_10"))
		{
			num = 9;
		}
		if (node_str.Contains("CERTI_US_11"))
		{
			num = 10;
		}
		if (node_str.Contains("CERTI_US_12"))
		{
			num = 11;
		}
		if (node_str.Contains("CERTI_US_13"))
		{
			num = 12;
		}
		int result = num;
		return result;
	}

	/// <summary>
	/// Same rules as get_all_title_idx, for the AS codes 01-18, giving 0-17.
	/// </summary>
	internal static int get_as_title_idx(string node_str)
	{
		int num = 0;
		if (node_str.Contains("CERTI_AS_01"))
		{
			num = 0;
		}
		if (node_str.Contains("CERTI_AS_02"))
		{
			num = 1;
		}
		if (node_str.Contains("CERTI_AS_03"))
		{
			num = 2;
		}
		if (node_str.Contains("CERTI_AS_04"))
		{
			num = 3;
		}
		if (node_str.Contains("CERTI_AS_05"))
		{
			num = 4;
		}
		if (node_str.Contains("CERTI_AS_06"))
		{
			num = 5;
		}
		if (node_str.Contains("CERTI_AS_07"))
		{
			num = 6;
		}
		if (node_str.Contains("CERTI_AS_08"))
		{
			num = 7;
		}
		if (node_str.Contains("CERTI_AS_09"))
		{
			num = 8;
		}
		if (node_str.Contains("CERTI_AS_10"))
		{
			num = 9;
		}
		if (node_str.Contains("CERTI_AS_11"))
		{
			num = 10;
		}
		if (node_str.Contains("CERTI_AS_12"))
		{
			num = 11;
		}
		if (node_str.Contains("CERTI_AS_13"))
		{
			num = 12;
		}
		if (node_str.Contains("CERTI_AS_14"))
		{
			num = 13;
		}
		if (node_str.Contains("CERTI_AS_15"))
		{
			num = 14;
		}
		if (node_str.Contains("CERTI_AS_16"))
		{
			num = 15;
		}
		if (node_str.Contains("CERTI_AS_17"))
		{
			num = 16;
		}
		if (node_str.Contains("CERTI_AS_18"))
		{
			num = 17;
		}
		int result = num;
		return result;
	}

	/// <summary>
	/// Same rules as get_all_title_idx, for the KR codes 01-17, giving 0-16.
	/// </summary>
	internal static int get_kr_title_idx(string node_str)
	{
		int num = 0;
		if (node_str.Contains("CERTI_KR_01"))
		{
			num = 0;
		}
		if (node_str.Contains("CERTI_KR_02"))
		{
			num = 1;
		}
		if (node_str.Contains("CERTI_KR_03"))
		{
			num = 2;
		}
		if (node_str.Contains("CERTI_KR_04"))
		{
			num = 3;
		}
		if (node_str.Contains("CERTI_KR_05"))
		{
			num = 4;
		}
		if (node_str.Contains("CERTI_KR_06"))
		{
			num = 5;
		}
		if (node_str.Contains("CERTI_KR_07"))
		{
			num = 6;
		}
		if (node_str.Contains("CERTI_KR_08"))
		{
			num = 7;
		}
		if (node_str.Contains("CERTI_KR_09"))
		{
			num = 8;
		}
		if (node_str.Contains("CERTI_KR_10"))
		{
			num = 9;
		}
		if (node_str.Contains("CERTI_KR_11"))
		{
			num = 10;
		}
		if (node_str.Contains("CERTI_KR_12"))
		{
			num = 11;
		}
		if (node_str.Contains("CERTI_KR_13"))
		{
			num = 12;
		}
		if (node_str.Contains("CERTI_KR_14"))
		{
			num = 13;
		}
		if (node_str.Contains("CERTI_KR_15"))
		{
			num = 14;
		}
		if (node_str.Contains("CERTI_KR_16"))
		{
			num = 15;
		}
		if (node_str.Contains("CERTI_KR_17"))
		{
			num = 16;
		}
		int result = num;
		return result;
	}

	/// <summary>
	/// Same rules as get_all_title_idx, for the SKT codes 01-27, giving 0-26. These indexes are the
	/// title_index values read by get_tested_item_index_sk_certi_test.
	/// </summary>
	internal static int get_sk_title_idx(string node_str)
	{
		int num = 0;
		if (node_str.Contains("SKT_CERTI_01"))
		{
			num = 0;
		}
		if (node_str.Contains("SKT_CERTI_02"))
		{
			num = 1;
		}
		if (node_str.Contains("SKT_CERTI_03"))
		{
			num = 2;
		}
		if (node_str.Contains("SKT_CERTI_04"))
		{
			num = 3;
		}
		if (node_str.Contains("SKT_CERTI_05"))
		{
			num = 4;
		}
		if (node_str.Contains("SKT_CERTI_06"))
		{
			num = 5;
		}
		if (node_str.Contains("SKT_CERTI_07"))
		{
			num = 6;
		}
		if (node_str.Contains("SKT_CERTI_08"))
		{
			num = 7;
		}
		if (node_str.Contains("SKT_CERTI_09"))
		{
			num = 8;
		}
		if (node_str.Contains("SKT_CERTI_10"))
		{
			num = 9;
		}
		if (node_str.Contains("SKT_CERTI_11"))
		{
			num = 10;
		}
		if (node_str.Contains("SKT_CERTI_12"))
		{
			num = 11;
		}
		if (node_str.Contains("SKT_CERTI_13"))
		{
			num = 12;
		}
		if (node_str.Contains("SKT_CERTI_14"))
		{
			num = 13;
		}
		if (node_str.Contains("SKT_CERTI_15"))
		{
			num = 14;
		}
		if (node_str.Contains("SKT_CERTI_16"))
		{
			num = 15;
		}
		if (node_str.Contains("SKT_CERTI_17"))
		{
			num = 16;
		}
		if (node_str.Contains("SKT_CERTI_18"))
		{
			num = 17;
		}
		if (node_str.Contains("SKT_CERTI_19"))
		{
			num = 18;
		}
		if (node_str.Contains("SKT_CERTI_20"))
		{
			num = 19;
		}
		if (node_str.Contains("SKT_CERTI_21"))
		{
			num = 20;
		}
		if (node_str.Contains("SKT_CERTI_22"))
		{
			num = 21;
		}
		if (node_str.Contains("SKT_CERTI_23"))
		{
			num = 22;
		}
		if (node_str.Contains("SKT_CERTI_24"))
		{
			num = 23;
		}
		if (node_str.Contains("SKT_CERTI_25"))
		{
			num = 24;
		}
		if (node_str.Contains("SKT_CERTI_26"))
		{
			num = 25;
		}
		if (node_str.Contains("SKT_CERTI_27"))
		{
			num = 26;
		}
		int result = num;
		return result;
	}
}
