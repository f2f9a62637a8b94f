/*
 * Builds the HTML test reports and the dragging of the JSON monitor panel. Each test item's
 * fragment is cached as an .html file next to its .rtf result: if the .html exists it is read,
 * otherwise the .rtf is loaded into the shared scratch box RTB_TMP, converted and saved. The
 * report builders wrap those fragments in a page made of body start, CSS, an optional cover
 * (title, logo, summary), the item fragments, the toggle script and body end. When
 * dorribex.gGenReport is 1 the page goes to saveFileDialog1.FileName, which get_report_fname sets,
 * and is opened by the shell; otherwise it goes to a file in dir_temp and loads into RptChrome.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CefSharp;
using CefSharp.WinForms;

namespace PritaVel
{
	public partial class Form1 : System.Windows.Forms.Form
	{
        #region create html
        /// <summary>
        /// Turns one certification item's saved RTF into HTML and caches it at fnamefull. It
        /// returns the HTML, or an empty string when the RTF is missing or holds no text; in that
        /// case nothing is written, so a later call tries the conversion again.
        /// </summary>
        private string convert_cert_rtb_to_html_and_save(int doc_idx, string fnamefull)
		{
			StringBuilder mycvt = new StringBuilder();
			string NewLine = System.Environment.NewLine;
			// The RTF path comes from swapping the extension text, for example
			// "D:\dut\Dev1_item.html" becomes "D:\dut\Dev1_item.rtf". Replace swaps every ".html"
			// in the string, not only the final one.
			string fnamefull_rtf = fnamefull.Replace(".html", ".rtf");
			if (File.Exists(fnamefull_rtf))
			{
				// RTB_TMP is one scratch control shared by every conversion in this file, so its
				// content is valid only until the next load.
				RTB_TMP.Clear();
				RTB_TMP.LoadFile(fnamefull_rtf, RichTextBoxStreamType.RichText);
				if (RTB_TMP.Text.Length > 0)
				{
					mycvt.Append(convert_cert_test_item_rtf_to_html(doc_idx, RTB_TMP));
					// StreamWriter creates the file or overwrites an existing one, so a stale
					// cached fragment is replaced.
					using (StreamWriter outputFile = new StreamWriter(fnamefull))
					{
						outputFile.WriteLine(mycvt.ToString());
					}
				}
			}
			else
			{
				myDebug_msg("convert_pert_rtb_to_html_and_save() NO FILE" + "\n\t fname=" + fnamefull);
			}
			return mycvt.ToString();
		}

		/// <summary>
		/// Collects the gateway results held in five .ini-named files into one HTML string. For
		/// each index it uses the cached .html beside the .ini when there is one, and otherwise
		/// builds the HTML with get_perf_nrt_html_from_each_ini.
		/// </summary>
		private string get_perf_nrt_all_html_from_ini()
		{
			int x;
			string html = "";
			string fnamefull = "";
			// The shared progress counter and the progress bar start from zero for this run.
			dorribex.nrt_prg_start = 0;
			PRG_CREATING_DOC.Value = dorribex.nrt_prg_start;

			// The bound of 5 means GW_TEST_RESULT_NAME_STR must have at least five entries; each
			// name is appended directly to DutPath\DutName with no separator.
			for(x=0; x<5; x++)
			{
				fnamefull = PrjData.DutPath + "\\" + PrjData.DutName + perf.GW_TEST_RESULT_NAME_STR[x];
				// Because of the ||, being on either the performance main tab or the gateway
				// auto-test sub-tab forces the cache to be rebuilt. If the delete fails, the error
				// is swallowed and File.Exists below still finds the old file, which is then
				// reused.
				if (TAB_MAIN_MENU.SelectedTab == TAB_PERF || TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
				{
					try
					{
						File.Delete(fnamefull.Replace(".ini", ".html"));
					}
					catch { }
				}
				if (File.Exists(fnamefull.Replace(".ini", ".html")))
				{
					html = html + (File.ReadAllText(fnamefull.Replace(".ini", ".html")) + dorribex.NewLine);
					// raw-x tokens become the label RAW-Off, which the page script later toggles
					// to RAW-On. The replace runs over everything gathered so far, so earlier
					// fragments are scanned again each time.
					html = html.Replace("raw-x", "RAW-Off");
				}
				else
				{
					// When there is no cached file, the per-index builder supplies this result's
					// HTML.
					html = html + get_perf_nrt_html_from_each_ini(x);
				}
			}
			return html;
		}

		/// <summary>
		/// Performance counterpart of the certification converter. Under the same tab condition it
		/// first deletes the cached .html, which forces a fresh conversion. It appends closing br,
		/// p and two div tags after the converted item. Any error in loading, converting or writing
		/// is swallowed, and whatever had been built by then is returned.
		/// </summary>
		private string convert_pert_rtb_to_html_and_save(int doc_idx, string fnamefull)
		{
			StringBuilder mycvt = new StringBuilder();
			string NewLine = System.Environment.NewLine;

			string fnamefull_rtf = fnamefull.Replace(".html", ".rtf");
			if (TAB_MAIN_MENU.SelectedTab == TAB_PERF || TAB_PERF_SUB.SelectedTab == TAB_PERF_GW_AUTO_TEST)
			{
				try
				{
					File.Delete(fnamefull);
				}
				catch { }
			}
			if (File.Exists(fnamefull_rtf))
			{
				try
				{
					// The scratch box is cleared only when it holds text, and LoadFile below
					// replaces its content.
					if (RTB_TMP.Text.Length > 0) RTB_TMP.Clear();
					RTB_TMP.LoadFile(fnamefull_rtf, RichTextBoxStreamType.RichText);

					if (RTB_TMP.Text.Length > 0)
					{
						mycvt.Append(convert_perf_test_item_rtf_to_html(doc_idx, RTB_TMP));
						// These closing tags are part of both the saved fragment and the returned
						// string, so a fragment read back from the cache carries them too.
						mycvt.Append("<br>" + "</p>" + "</div>" + "</div>");

						using (StreamWriter outputFile = new StreamWriter(fnamefull))
						{
							outputFile.WriteLine(mycvt.ToString());
						}
					}
				}
				catch (Exception ex)
				{
					myDebug_msg("convert_pert_rtb_to_html_and_save() error" + "\n\t fname=" + fnamefull + "\n" + ex.ToString());
				}
			}
			else
			{
				myDebug_msg("convert_pert_rtb_to_html_and_save() NO FILE" + "\n\t fname=" + fnamefull);
			}
			return mycvt.ToString();
		}

		/// <summary>
		/// Returns html with one performance item appended, chosen by index n. The section is
		/// picked by comparing n against ascending bounds, and the first match wins. For example,
		/// an n below IDX_END_OF_RX1 selects the RX1 section, and an n between IDX_END_OF_RX1 and
		/// IDX_END_OF_RX2 selects RX2. When n is at or past IDX_END_OF_CLK, sel stays 0.
		/// </summary>
		private string disp_perf_result_open_single_htmls(string FnamePath, string html, int n = 0)
		{
			int sel = 0;
			if (n < perf.IDX_END_OF_RX1) sel = perf.TEST_PERF_PER_RX1;
			else if (n < perf.IDX_END_OF_RX2) sel = perf.TEST_PERF_PER_RX2;
			else if (n < perf.IDX_END_OF_POW) sel = perf.TEST_PERF_POWER;
			else if (n < perf.IDX_END_OF_CLK) sel = perf.TEST_PERF_ED_CLK;

			myDebug_msg("disp_perf_result_open_single_htmls() " + LB_CFG_CLASS.Text.ToString() + " sel=" + sel.ToString() + " n=" + n.ToString());

			string fname = "";
            if (sel == perf.TEST_PERF_PER_RX1)
            {
				// A section is rendered only when its label is red or blue. Any other label colour
				// writes Not Tested for the section, with no heading.
				if (LB_PERF_SENS_RX1.ForeColor == Color.Red || LB_PERF_SENS_RX1.ForeColor == Color.Blue)
				{
					myDebug_msg("disp_perf_result_open_single_htmls() RX1 n=" + n.ToString());
					html = html + "<br>" + "<h3 style=\"height: 0.5em\" > " + LB_PERF_SENS_RX1.Text + "</h3>" + dorribex.NewLine;

					// For end devices, the device class decides which result array and which
					// item-name array are used: Class B uses PING with ITEM_B, Class C uses RXC
					// with ITEM_C, and Class A uses PF_A with ITEM_A. Class strings are tested in
					// the order B, C, A using Contains.
					if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
					{
						RTB_TMP.Clear();
						if (GetText(LB_CFG_CLASS).Contains("Class B"))
						{
							try
							{
								RTB_TMP.Clear();
								if (perf.PERF_TEST_RESULT_PING[n] != NOT_TESTED)
								{
									// FnamePath already ends with DutName and an underscore, so
									// for item "X" the path is DutPath\DutName_X.html. The .rtf
									// fallback uses the same base name.
									fname = FnamePath + perf.PERF_TEST_ITEM_B[n] + ".html";
									if (File.Exists(fname))
									{
										// A cached fragment is read as it is. The else branch
										// passes the current doc_idx and then increments it, so
										// each fresh conversion gets the next number.
										html = html + File.ReadAllText(fname) + dorribex.NewLine;
										html = html.Replace("raw-x", "RAW-Off");
									}
									else html = html + convert_pert_rtb_to_html_and_save(dorribex.doc_idx++, fname);
								}
								else
								{
									// An untested item still shows its title from
									// PerfTestItemLB[n], followed by a Not Tested line.
									html = html + "<h4 id=\"item-title\" > " + perf.PerfTestItemLB[n].Text + "</h4>" + dorribex.NewLine;
									html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
								}
							}
							catch { }
						}
						else if (GetText(LB_CFG_CLASS).Contains("Class C"))
						{
							try
							{
								RTB_TMP.Clear();
								if (perf.PERF_TEST_RESULT_RXC[n] != NOT_TESTED)
								{
									fname = FnamePath + perf.PERF_TEST_ITEM_C[n] + ".html";
									if (File.Exists(fname))
									{
										html = html + File.ReadAllText(fname) + dorribex.NewLine;
										html = html.Replace("raw-x", "RAW-Off");
									}
									else html = html + convert_pert_rtb_to_html_and_save(dorribex.doc_idx++, fname);
								}
								else
								{
									html = html + "<h4 id=\"item-title\" > " + perf.PerfTestItemLB[n].Text + "</h4>" + dorribex.NewLine;
									html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
								}
							}
							catch { }
						}
						else if (GetText(LB_CFG_CLASS).Contains("Class A"))
						{
							try
							{
								RTB_TMP.Clear();
								if (perf.PERF_TEST_PF_A[n] != NOT_TESTED)
								{
									fname = FnamePath + perf.PERF_TEST_ITEM_A[n] + ".html";
									if (File.Exists(fname))
									{
										html = html + File.ReadAllText(fname) + dorribex.NewLine;
										html = html.Replace("raw-x", "RAW-Off");
									}
									else html = html + convert_pert_rtb_to_html_and_save(dorribex.doc_idx++, fname);
								}
								else
								{
									html = html + "<h4 id=\"item-title\" > " + perf.PerfTestItemLB[n].Text + "</h4>" + dorribex.NewLine;
									html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
								}
							}
							catch { }
						}
					}
					else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
					{
						try
						{
							RTB_TMP.Clear();
							// Gateways use PERF_GW_TEST_RESULT and PERF_TEST_GW_ITEM indexed by n.
							// Their Not Tested output has no item title.
							if (perf.PERF_GW_TEST_RESULT[n] != NOT_TESTED)
							{
								fname = FnamePath + perf.PERF_TEST_GW_ITEM[n] + ".html";
								if (File.Exists(fname))
								{
									html = html + File.ReadAllText(fname) + dorribex.NewLine;
									html = html.Replace("raw-x", "RAW-Off");
								}
								else html = html + convert_pert_rtb_to_html_and_save(dorribex.doc_idx++, fname);
							}
							else
								html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
						}
						catch { }
					}
				}
				else
					html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
			}

			if (sel == perf.TEST_PERF_PER_RX2)
			{
				if (LB_PERF_SENS_RX2.ForeColor == Color.Red || LB_PERF_SENS_RX2.ForeColor == Color.Blue)
				{
					myDebug_msg("disp_perf_result_open_single_htmls() RX2 n=" + n.ToString());
					html = html + "<br>" + "<h3 style=\"height: 0.5em\" > " + LB_PERF_SENS_RX2.Text + "</h3>" + dorribex.NewLine;
					try
					{
						RTB_TMP.Clear();
						// RX2 always reads the Class A arrays, whatever the DUT type or class.
						if (perf.PERF_TEST_PF_A[n] != NOT_TESTED)
						{
							try
							{
								fname = FnamePath + perf.PERF_TEST_ITEM_A[n] + ".html";
								myDebug_msg("disp_perf_result_open_single_htmls() rx2 fname=" + fname);
								if (n <= perf.IDX_END_OF_RX2)
								{
									if (File.Exists(fname))
									{
										// Unlike the other branches, no newline is added after a
										// cached RX2 fragment.
										html = html + File.ReadAllText(fname);
										html = html.Replace("raw-x", "RAW-Off");
									}
									else html = html + convert_pert_rtb_to_html_and_save(dorribex.doc_idx++, fname);
								}
							}
							catch
							{
								// A failure here is logged with n, while the outer catch swallows
								// the rest silently.
								myDebug_msg("disp_perf_result_open_single_htmls() rx2 error n=" + n.ToString());
							}
						}
						else
						{
							html = html + "<h4 id=\"item-title\" > " + perf.PerfTestItemLB[n].Text + "</h4>" + dorribex.NewLine;
							html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
						}
					}
					catch
					{

					}
				}
			}

			if (sel == perf.TEST_PERF_POWER)
			{
				if (LB_PERF_TX_POWER.ForeColor == Color.Red || LB_PERF_TX_POWER.ForeColor == Color.Blue)
				{
					myDebug_msg("disp_perf_result_open_single_htmls() POW n=" + n.ToString());
					html = html + "<br>" + "<h3 style=\"height: 0.5em\" > " + LB_PERF_TX_POWER.Text + "</h3>" + dorribex.NewLine;
					if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
					{
						try
						{
							RTB_TMP.Clear();
							// End-device power uses the Class A arrays with index n.
							if (perf.PERF_TEST_PF_A[n] != NOT_TESTED)
							{
								fname = FnamePath + perf.PERF_TEST_ITEM_A[n] + ".html";
								if (File.Exists(fname))
								{
									html = html + File.ReadAllText(fname) + dorribex.NewLine;
									html = html.Replace("raw-x", "RAW-Off");
								}
								else html = html + convert_pert_rtb_to_html_and_save(dorribex.doc_idx++, fname);
							}
							else
							{
								html = html + "<h4 id=\"item-title\" > " + perf.PerfTestItemLB[n].Text + "</h4>" + dorribex.NewLine;
								html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
							}
						}
						catch
						{

						}
					}
					else if (GetText(LB_CFG_DUT_TYPE).Contains("GATEWAY"))
					{
						try
						{
							n = 0;
							RTB_TMP.Clear();
							// Gateway power always reads the fixed index NUM_GW_PER_TEST_ITEM,
							// whatever n was passed. When that item is untested, nothing is
							// appended after the heading.
							if (perf.PERF_GW_TEST_RESULT[perf.NUM_GW_PER_TEST_ITEM] != NOT_TESTED)
							{
								fname = FnamePath + perf.PERF_TEST_GW_ITEM[perf.NUM_GW_PER_TEST_ITEM] + ".html";
								if (File.Exists(fname))
								{
									html = html + File.ReadAllText(fname) + dorribex.NewLine;
									html = html.Replace("raw-x", "RAW-Off");
								}
								else html = html + convert_pert_rtb_to_html_and_save(dorribex.doc_idx++, fname);
							}
						}
						catch
						{

						}
					}
					else
                    {
						// A DUT type that is neither END DEVICE nor GATEWAY gets only a Not Tested
						// line.
						html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
					}
				}
				else
					html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
			}

			if (sel == perf.TEST_PERF_ED_CLK)
			{
				// The clock section never writes an h3 heading, and a gateway DUT adds nothing
				// here beyond the label check.
				if (LB_PERF_ED_CLK.ForeColor == Color.Red || LB_PERF_ED_CLK.ForeColor == Color.Blue)
				{
					myDebug_msg("disp_perf_result_open_single_htmls() POW n=" + n.ToString());
					if (GetText(LB_CFG_DUT_TYPE).Contains("END DEVICE"))
					{
						try
						{
							RTB_TMP.Clear();
							if (perf.PERF_TEST_PF_A[n] != NOT_TESTED)
							{
								fname = FnamePath + perf.PERF_TEST_ITEM_A[n] + ".html";
								if (File.Exists(fname))
								{
									html = html + File.ReadAllText(fname) + dorribex.NewLine;
									html = html.Replace("raw-x", "RAW-Off");
								}
								else html = html + convert_pert_rtb_to_html_and_save(dorribex.doc_idx++, fname);
							}
							else
								html = html + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
						}
						catch
						{

						}
					}
				}
				else
                {
					// When the clock label is not red or blue, the item title and Not Tested are
					// written, unlike the other sections, which write no title in this case.
					html = html + "<h4 id=\"item-title\" > " + perf.PerfTestItemLB[n].Text + "</h4>" + dorribex.NewLine;
					html = html + "<br>" + "<h5 style=\"height: 0.5em\" >&nbsp;&nbsp;&nbsp;&nbsp;Not Tested </h5>" + dorribex.NewLine;
				}
			}

			// Fresh conversions from .rtf skip the per-branch replaces above, so this final pass
			// turns any remaining raw-x and raw-o tokens into the RAW-Off and RAW-On labels that
			// the script toggles.
			html = html.Replace("raw-x", "RAW-Off");
			html = html.Replace("raw-o", "RAW-On");
			return html;
		}

		/// <summary>
		/// Prepares the report folders and returns the chosen report path, or an empty string when
		/// the dialog is cancelled or the name is rejected. It also sets gDutReportPath and
		/// gDutReportImgPath. It leaves the result in saveFileDialog1.FileName, which the report
		/// writers read later.
		/// </summary>
		private string get_report_fname(string test = "cert")
		{
			gDutReportPath = Path.Combine(PrjData.DutPath, "report");
			gDutReportImgPath = Path.Combine(gDutReportPath, "img");
			if (!Directory.Exists(gDutReportPath))
				Directory.CreateDirectory(gDutReportPath);
			if (!Directory.Exists(gDutReportImgPath))
				Directory.CreateDirectory(gDutReportImgPath);

			// The suggested name uses the lower-cased test word, for example test "Perf" with
			// DutName "Dev1" gives report\Dev1_perf_report.html.
			saveFileDialog1.FileName = Path.Combine(gDutReportPath, PrjData.DutName + "_" + test.ToLower() + "_report.html");
			// With CB_WITHOUT_NAME checked, the suggested path is returned without showing the
			// dialog.
			if (CB_WITHOUT_NAME.Checked)
				return saveFileDialog1.FileName;

			if (saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// The check is case-sensitive: "x.HTML" does not contain ".html", so it becomes
				// "x.HTML.html", which then passes the extension test.
				if (!saveFileDialog1.FileName.Contains(".html"))
					saveFileDialog1.FileName += ".html";
				// A name that contains ".html" without ending in it, such as "a.html.bak", gets no
				// suffix and is rejected here.
				if (Path.GetExtension(saveFileDialog1.FileName) != ".html")
				{
					MessageBox.Show("The report file name is not valid");
					return "";
				}
				return saveFileDialog1.FileName;
			}
			return "";
		}
		#endregion create html

		#region test
		/// <summary>
		/// Builds the full page for the performance PER report. With cover_flag 1 the page holds
		/// only the cover: title, logo, summary, summary table script, and images with data. With
		/// any other value it holds only the data chosen by gPerfTestReportSel. call_idx appears
		/// only in the log line.
		/// </summary>
		private void create_html_perf_per_report_all_from_rtb(int cover_flag, string main_title, RichTextBox myTmp, int call_idx)
		{
			myDebug_msg("create_html_perf_report_from_rtb(" + call_idx.ToString() + ") start item=" + main_title);
			string cur_dir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			// The jQuery file is expected beside the executable, and its path is passed to
			// get_html_body_start.
			string jquery_path = Path.Combine(cur_dir, "jquery-3.6.0.min.js");

			StringBuilder mycvt = new StringBuilder();
			string NewLine = System.Environment.NewLine;

			mycvt.Append(get_html_body_start(jquery_path));
			mycvt.Append(get_report_css_html());
			if (cover_flag == 1)
			{
				mycvt.Append("<h1 style=\"height: 0.5em; text-align:center\" class=\"top_title\"> " + main_title + "</h1>" + NewLine);
				// The logo is referenced by its full local path under the executable folder.
				string html_report_logo_path = System.IO.Path.Combine(cur_dir, "report_header.png");
				mycvt.Append("<div><img src =\""
									+ html_report_logo_path
									+ "\" class=\"center\" id=\"img_report_header\"></div>" + NewLine);
				string html_summary_info_face = "";
				mycvt.Append(html_summary_info_face = create_cert_or_perf_summary_info_face(dorribex.PERF_PER));
				mycvt.Append(get_perf_per_summary_table_html_js() + NewLine);
				mycvt.Append("<br><br><br><br>" + NewLine);
				mycvt.Append(insert_perf_per_img_and_data_as_html());
			}

			PRG_CREATING_DOC.Visible = true;
			string html = "";
			string fnamefull_path = PrjData.DutPath + "\\" + PrjData.DutName + "_";
			// With a cover, html stays empty, so only the cover part is written.
			if (cover_flag != 1)
				{
				html = insert_perf_per_data_as_html(perf.gPerfTestReportSel);
			}
			myDebug_msg("create_html_perf_per_report_all_from_rtb2()");
			myDebug_msg(html);
			mycvt.Append(html);
			PRG_CREATING_DOC.Visible = false;
			// The PASS and FAIL colouring lines in this script run as soon as it is parsed rather
			// than in a ready handler. That is why the script is appended after the report
			// content: it must come after the paragraphs it colours.
			mycvt.Append(get_html_perf_report_func_js() + NewLine);
			mycvt.Append(get_html_body_end());

			try
			{
				if (dorribex.gGenReport == 1)
				{
					// The save path is whatever get_report_fname last left in
					// saveFileDialog1.FileName.
					using (StreamWriter outputFile = new StreamWriter(saveFileDialog1.FileName))
					{
						outputFile.WriteLine(mycvt.ToString());
					}
					myDebug_msg("create_html_perf_report_from_rtb() end" + "\nfname=" + saveFileDialog1.FileName);
					try
					{
						// Process.Start on a file name opens it with the program associated with
						// .html. A failure to open is ignored.
						Process.Start(saveFileDialog1.FileName);
					}
					catch (Exception e1) { }
				}
				else
                {
					// Preview pages go to a fixed file name in dir_temp, so each preview
					// overwrites the previous one.
					string perf_html_file = Path.Combine(dir_temp, "perf_per_result.html");
					try
					{
						using (StreamWriter perfPerFile = new StreamWriter(perf_html_file))
						{
							perfPerFile.WriteLine(mycvt.ToString());
						}
						RptChrome.Visible = true;
						RptChrome.BringToFront();
						RptChrome.Enabled = true;
						ChromeLoadFile(perf_html_file);
					}
					catch (Exception e2)
                    {
						myDebug_msg("create_html_perf_per_report_all_from_rtb error" + "\n" + e2.ToString());
						MessageBox.Show("The report could not be created");
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds a page for the single performance item at perf.gPerfPerTestItemIdx. A cover adds
		/// an h2 title, the summary and the summary table script. The write to the save path has no
		/// try block, so its exceptions reach the caller, while the preview branch logs them.
		/// </summary>
		private void create_html_perf_report_single_from_rtb(int cover_flag, string main_title, RichTextBox myTmp)
		{
			string cur_dir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			string jquery_path = Path.Combine(cur_dir, "jquery-3.6.0.min.js");

			StringBuilder mycvt = new StringBuilder();
			string NewLine = System.Environment.NewLine;

			mycvt.Append(get_html_body_start(jquery_path));
			mycvt.Append(get_report_css_html());
			if (cover_flag == 1)
			{
				mycvt.Append("<h2 style=\"height: 0.5em;text-align:center\" > " + main_title + "</h2>" + NewLine);
				string html_summary_info_face = "";
				mycvt.Append(html_summary_info_face = create_cert_or_perf_summary_info_face(dorribex.PERF_PER));
				mycvt.Append("<br><br>" + NewLine);
				mycvt.Append(get_perf_per_summary_table_html_js() + NewLine);
			}

			PRG_CREATING_DOC.Visible = true;
			string html = "";
			string fnamefull_path = PrjData.DutPath + "\\" + PrjData.DutName + "_";
			// The item builder starts from an empty string, with FnamePath set to
			// DutPath\DutName_.
			mycvt.Append(html = disp_perf_result_open_single_htmls(fnamefull_path, html, perf.gPerfPerTestItemIdx));
			PRG_CREATING_DOC.Visible = false;
			mycvt.Append(get_html_perf_report_func_js() + NewLine);
			mycvt.Append(get_html_body_end());

			if (dorribex.gGenReport == 1)
			{
				using (StreamWriter outputFile = new StreamWriter(saveFileDialog1.FileName))
				{
					outputFile.WriteLine(mycvt.ToString());
				}
				myDebug_msg("create_html_perf_report_from_rtb() end" + "\n");
				try
				{
					Process.Start(saveFileDialog1.FileName);
				}
				catch (Exception e1) { }
			}
			else
			{
				try
				{
					string perf_html_file = Path.Combine(dir_temp, "perf_report.html");
					using (StreamWriter perfFile = new StreamWriter(perf_html_file))
					{
						perfFile.WriteLine(mycvt.ToString());
					}
					RptChrome.Visible = true;
					RptChrome.BringToFront();
					RptChrome.Enabled = true;
					ChromeLoadFile(perf_html_file);
				}
				catch (Exception e2)
				{
					myDebug_msg("create_html_perf_report_single_from_rtb error" + "\n" + e2.ToString());
				}
			}
		}

		/// <summary>
		/// Returns the page script. A click on .panel-button toggles the element whose id comes
		/// from the button's data-panelId attribute and that also has class panel-body; for
		/// data-panelId "p3" the selector is "#p3.panel-body". The button text flips between + and
		/// -, and the matching .panel-more text is cleared or set to "more...". A click on
		/// .raw-button toggles the same kind of element, with labels RAW-Off and RAW-On. Paragraphs
		/// containing PASS turn blue and those containing FAIL turn red; because FAIL is applied
		/// last, a paragraph containing both ends up red.
		/// </summary>
		private string get_html_perf_report_func_js()
		{
			string cur_dir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			StringBuilder mycvt = new StringBuilder();
			string NewLine = System.Environment.NewLine;

			mycvt.Append("" + "<script >" + NewLine +

					  "$(function(){" + NewLine +
					    "$('.panel-button').on('click', function(){" + NewLine +
						"var panelId =$(this).attr('data-panelId');" + NewLine +
							"$('#' + panelId + '.panel-body').toggle();" + NewLine +
							"var btstr = $(this).html();" + NewLine +
							"if (btstr === \"+\"){ $(this).html(\"-\"); $('#' + panelId+ '.panel-more').text('')}" + NewLine +
							"else    { $(this).html(\"+\");$('#' + panelId+'.panel-more').text('more...')}" + NewLine +
						"});" + NewLine +
					  "});" + NewLine +

					  "$(function(){" + NewLine +
						"$('.raw-button').on('click', function(){" + NewLine +
						"var panelId =$(this).attr('data-panelId');" + NewLine +
							"$('#' + panelId + '.panel-body').toggle();" + NewLine +
							"var btstr = $(this).html();" + NewLine +
							"if (btstr === \"RAW-Off\"){ $(this).html(\"RAW-On\"); }" + NewLine +
							"else    { $(this).html(\"RAW-Off\");}" + NewLine +
						"});" + NewLine +
					  "});" + NewLine +

					  "$(\"p:contains('PASS')\").css({ color: \"blue\"});" +
					  "$(\"p:contains('FAIL')\").css({ color: \"red\"});" +

				  "</script >" + NewLine);
			return mycvt.ToString();

		}

		/// <summary>
		/// Builds a summary-only certification page for the selected certification control and
		/// always loads it into RptChrome, whatever gGenReport is. The cover block always runs. The
		/// total-result string returned while building the table is passed on to
		/// get_cert_summary_table_op_js.
		/// </summary>
		private void create_html_cert_summary_table() 
        {
			string html = "";
			string cur_dir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);
			// With no current certification control, the browser is only brought forward and no
			// page is built.
			if (myCert == null)
			{
				myDebug_msg("create_html_cert_report_from_rtb2() myCert is null ");
				RptChrome.Visible = true;
				RptChrome.BringToFront();
				RptChrome.Enabled = true;
				return;
			}
			// The title is the first root node's text, and this read is outside any try block.
			string report_title = myCert.Tree.Nodes[0].Text;
			myDebug_msg("create_html_cert_report_from_rtb2() start " + myCert.ToString());
			StringBuilder mycvt = new StringBuilder();
			string NewLine = System.Environment.NewLine;
			
			string jquery_path = Path.Combine(cur_dir, "jquery-3.6.0.min.js");
			mycvt.Append(get_html_body_start(jquery_path));
			mycvt.Append(get_report_css_html());

			try
			{
				mycvt.Append("<h1 style=\"text-align:center;color:navy\" class=\"top_title\"> " + report_title + "</h1>" + NewLine);
			}
			catch (Exception e1)
			{
				myDebug_msg("create_html_cert_report_from_rtb() " + e1.ToString());
			}

			string add_total_result = "";
			{
				// NodeLevel is set back to 0 before the summary is built from the first root node.
				myCert.NodeLevel = 0;
				string html_summary_info_face = "";
				string html_report_logo_path = System.IO.Path.Combine(cur_dir, "report_header.png");
				mycvt.Append("<div><img src =\""
									+ html_report_logo_path
									+ "\" class=\"center\" id=\"img_report_header\"></div>" + NewLine);
				mycvt.Append(html_summary_info_face = create_cert_or_perf_summary_info_face(myCert.IdNum));

				mycvt.Append(get_cert_summary_table_html_js());
				add_total_result = disp_cert_result_n_make_table_by_item(myCert.Tree.Nodes[0],
																		 myCert.test_item_short_str,
																		 myCert.num_cert_items,
																		 add_total_result, 
																		 0);
			}

			mycvt.Append(get_cert_summary_table_op_js(add_total_result));
			mycvt.Append(get_html_perf_report_func_js() + NewLine);
			mycvt.Append(get_html_body_end());
			try
			{
				// The summary preview has its own fixed file in dir_temp, separate from the full
				// certification preview.
				string cert_html_pre_file = Path.Combine(dir_temp, "pre_cert_summary_table.html");
				using (StreamWriter outputFile = new StreamWriter(cert_html_pre_file))
				{
					outputFile.WriteLine(mycvt.ToString());
				}
				RptChrome.Enabled = true;
				RptChrome.BringToFront();
				ChromeLoadFile(cert_html_pre_file);
			}
			catch
            {
            }
		}
		/// <summary>
		/// Builds the certification report. With cover_flag 1 it adds the logo, summary and table,
		/// and walks the whole tree from the first root node. Otherwise it walks from the currently
		/// selected node, with no cover or summary table script. In both cases it writes to the
		/// save path and opens the file, or writes to the temp preview.
		/// </summary>
		private void create_html_cert_report_from_rtb2(int cover_flag, string main_title, RichTextBox myTmp)
		{
			string add_total_result = "";
			myDebug_msg("create_html_cert_report_from_rtb2() start " + cover_flag.ToString());
			certCtrl myCert = get_cur_certctrl(CERT_SELETIVE);
			if (myCert == null)
            {
				myDebug_msg("create_html_cert_report_from_rtb2() myCert is null ");
				RptChrome.Visible = true;
				RptChrome.BringToFront();
				RptChrome.Enabled = true;
				return;
			}
			myDebug_msg("create_html_cert_report_from_rtb2() start " + myCert.ToString());

			StringBuilder mycvt = new StringBuilder();
			string NewLine = System.Environment.NewLine;

			string cur_dir = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			string jquery_path = Path.Combine(cur_dir, "jquery-3.6.0.min.js");
			mycvt.Append(get_html_body_start(jquery_path));
			mycvt.Append(get_report_css_html());

			try
			{
				mycvt.Append("<h1 style=\"text-align:center;color:navy\" class=\"top_title\"> " + main_title + "</h1>" + NewLine);
			}
			catch (Exception e1)
			{
				myDebug_msg("create_html_cert_report_from_rtb() " + e1.ToString());
			}

			if (cover_flag == 1)
			{
				myCert.NodeLevel = 0;
				string html_summary_info_face = "";
				string html_report_logo_path = System.IO.Path.Combine(cur_dir, "report_header.png");
				mycvt.Append("<div><img src =\""
									+ html_report_logo_path
									+ "\" class=\"center\" id=\"img_report_header\"></div>" + NewLine);
				mycvt.Append(html_summary_info_face = create_cert_or_perf_summary_info_face(myCert.IdNum));

					mycvt.Append(get_cert_summary_table_html_js());
					add_total_result = disp_cert_result_n_make_table_by_item(myCert.Tree.Nodes[0], 
																			 myCert.test_item_short_str, 
																			 myCert.num_cert_items,
																			 add_total_result, 
																			 0);
			}

			try
			{
				// These values are read only for the log lines below. If Title_idx falls outside
				// Sub_items_num, the index throws and the catch at the end skips the rest of the
				// report.
				int myNodeLevel = myCert.NodeLevel;
				int[] myNodeSubNum = myCert.Sub_items_num;
				int myNodeSubIdx = myCert.Title_idx;
				int[] myResult = myCert.TestResult;
				int[] myTestedTime = myCert.ItemTestedTime;
				int myTestingTime = myCert.ItemTestingTime;
				int[] myTestEstiTime = myCert.ItemTestEstiTime;
				string[] myTestNameStr = myCert.item_name_full_str;
					int myId = myCert.IdNum;
					int myNodeIdx = myCert.NodeIndex;
				string fnamefull_path = PrjData.DutPath + "\\" + PrjData.DutName + "_";
				myDebug_msg("create_html_cert_report_from_rtb2() ID=" + myId.ToString());
				myDebug_msg("create_html_cert_report_from_rtb2() level=" + myNodeLevel.ToString() + " items=" + myNodeSubNum[myNodeSubIdx].ToString());
				string perf_per_html_str = "";
				// The shared document counter, the progress bar and the not-tested flag are reset
				// before the tree walk, so they describe only this report.
				dorribex.gHtmlDocCnt = 0;
				PRG_CREATING_DOC.Value = 0;
				PRG_CREATING_DOC.Visible = true;
				dorribex.cert_not_tested_flag = false;
				if (cover_flag == 1)
				{
					perf_per_html_str = disp_cert_result_open_htmls(RTB_TMP, 
															 myCert.Tree.Nodes[0], 
															 fnamefull_path,
															 myCert.test_item_short_str, 
															 myCert.item_name_full_str,
															 myCert.num_cert_items,
															 perf_per_html_str);
				}
				else
				{
					perf_per_html_str = disp_cert_result_open_htmls(RTB_TMP, 
															 myCert.Tree.SelectedNode, 
															 fnamefull_path, 
															 myCert.test_item_short_str, 
															 myCert.item_name_full_str, 
															 myCert.num_cert_items, 
															 perf_per_html_str);
				}

				PRG_CREATING_DOC.Visible = false;
				mycvt.Append(perf_per_html_str);
				if (cover_flag == 1)
				{
					// add_total_result is filled only in the cover branch, so its script is added
					// only then.
					mycvt.Append(get_cert_summary_table_op_js(add_total_result));
				}
				mycvt.Append(get_html_perf_report_func_js() + NewLine);
				mycvt.Append(get_html_body_end());

				if (dorribex.gGenReport == 1)
                {
					using (StreamWriter outputFile = new StreamWriter(saveFileDialog1.FileName))
					{
						outputFile.WriteLine(mycvt.ToString());
					}
					myDebug_msg("create_html_perf_report_from_rtb2() end" + "\n");
					try
					{
						Process.Start(saveFileDialog1.FileName);
					}
					catch (Exception e1)
                    { }
				}
				else
                {
					string cert_html_file = Path.Combine(dir_temp, "cert_report.html");
					try
					{
						using (StreamWriter outputFile = new StreamWriter(cert_html_file))
						{
							outputFile.WriteLine(mycvt.ToString());
						}
						// The preview branch loads the file but does not change RptChrome's
						// visibility or order here.
						ChromeLoadFile(cert_html_file);
					}
					catch
                    {
                    }
				}
			}
			catch (Exception e2)
			{
				myDebug_msg("create_html_cert_report_from_rtb()" + "\n" + e2.ToString());
			}
			myDebug_msg("create_html_report_from_rtb() done");
		}
		#endregion test

		/// <summary>
		/// Closing the JSON monitor also unchecks CK_SHOW_GW_PKTS, so the checkbox and the panel
		/// stay in step.
		/// </summary>
		private void PN_CLOSE_JSON_MON_MouseClick(object sender, MouseEventArgs e)
		{
			CK_SHOW_GW_PKTS.Checked = false;
			PN_JSON_MON.Visible = false;
		}

		/// <summary>
		/// The press point is kept in the shared field myPanelMouseDownLocation for the drag
		/// handlers below.
		/// </summary>
		private void LB_JSON_MON_HEAD_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				myPanelMouseDownLocation = e.Location;
			}
		}
		private void LB_JSON_MON_HEAD_MouseMove(object sender, MouseEventArgs e)
		{
			// Each move event blocks the UI thread for 10 ms. The panel moves only while the left
			// button is held.
			Thread.Sleep(10);
			if (e.Button == MouseButtons.Left)
			{
				move_pop_win(e, PN_JSON_MON);
			}
		}
		/// <summary>
		/// The panel header and the label header both record the same field and both move
		/// PN_JSON_MON, so a drag can start on either.
		/// </summary>
		private void PN_JSON_MON_HEAD_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				myPanelMouseDownLocation = e.Location;
		}

		private void PN_JSON_MON_HEAD_MouseMove(object sender, MouseEventArgs e)
		{
			Thread.Sleep(10);
			if (e.Button == MouseButtons.Left)
			{
				move_pop_win(e, PN_JSON_MON);
			}
		}
	}
}
