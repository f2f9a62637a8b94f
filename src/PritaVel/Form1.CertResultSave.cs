/*
 * Saves per-item certification results to the device settings file and writes an empty titled HTML
 * page to the temp folder, ignoring any error.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PritaVel
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		private void save_cert_test_result(ini dut_ini, string Cert, int[] TRESULT, string[] ITEM, int[] TTIME, int num_test)
		{
			this.myDebug_msg("save_cert_test_result() saving cert result " + Cert);
			int num;
			try
			{
				// ITEM, TRESULT and TTIME are matched by index, so each needs num_test entries; an
				// exception ends the loop, keeping items already written.
				for (num = 0; num < num_test; num += 1)
				{
					dut_ini.IniWriteValue("TESTED_ITEM_INFO_" + Cert, ITEM[num], this.get_result_text_ato_value(TRESULT[num]));
					// Items with result TESTED_NO get no time entry; others are keyed as the item
					// name plus "_TIME".
					if (TRESULT[num] != TESTED_NO)
					{
						dut_ini.IniWriteValue("TESTED_TIME_INFO_" + Cert, ITEM[num] + "_TIME", TTIME[num]);
					}
				}
			}
			catch
			{
			}
		}

		private void clean_wbrower()
		{
			StringBuilder stringBuilder = new StringBuilder();
			string newLine = Environment.NewLine;
			stringBuilder.Append("<!DOCTYPE html>" + newLine);
			stringBuilder.Append("<html>" + newLine + "<head>" + newLine);
			string value = "RWC502x LoRaWAN Autotest Performance Test Result";
			stringBuilder.Append("<title>" + value + "</title>" + newLine + "</head>" + newLine);
			stringBuilder.Append("<meta charset=\"utf-8\">" + newLine);
			stringBuilder.Append("<body>" + newLine);
			stringBuilder.Append("</body>" + newLine + "</html>");
			try
			{
				// This StreamWriter overwrites any existing dummy.html.
				using (var streamWriter = new StreamWriter(Path.Combine(dir_temp, "dummy.html")))
				{
					streamWriter.WriteLine(stringBuilder.ToString());
				}
			}
			catch
			{
			}
		}
	}
}
