/*
 * Moves chart bitmaps and test text into the form's rich text boxes, restores the UI after a test
 * run stops, and wires up several small event handlers. Images come from bitmap files on disk or
 * from resources loaded by number. Each image is put on the system clipboard, pasted into one or
 * more rich text boxes chosen by a numeric flag, then disposed, and the clipboard is cleared. Rich
 * text moves between boxes the same way, with RTB_TMP as the staging box that copy_rtf_to_rtf
 * empties after each transfer. A stop-monitor timer tick resets the run state to
 * RUNMODE_WORK_NORMAL and re-enables the buttons once per stop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Graphics;
using System.Windows;
using Word = Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Win32.SafeHandles;
using System.Reflection.Emit;
using System.Security.Policy;

using Newtonsoft.Json;


namespace LoRa
{
	public partial class Form1 : System.Windows.Forms.Form
	{


		

	 
			/// <summary>
			/// Puts the bitmap behind a GDI handle on the clipboard and pastes it into the box or
			/// boxes that flag picks. flag 0 targets richTextBox1, 2000 RTB_TMP, 2001 RTB_SUMMARY,
			/// and 2002 both richTextBox1 and RTB_TMP. Any other flag pastes nothing but still
			/// cleans up. The method owns the handle and frees it before returning.
			/// </summary>
			unsafe void paste_img_to_rtb_with_handle(int flag, void* handle)
			{
				System.Drawing.Image bmp = null;

				// A null handle means the resource load failed. Every caller in add_chart_graph
				// wraps this call in a catch-all, so the exception only skips the image.
				if (handle == null)
				{
					throw new System.ComponentModel.Win32Exception();
				}

				System.IntPtr x = new System.IntPtr(handle);
				bmp = Image.FromHbitmap(x);
				// The clipboard holds the image while add_text_to_myrtb runs for each target box,
				// so it must be set before the switch.
				System.Windows.Forms.Clipboard.SetDataObject(bmp);
         
				// FormBorderStyle.None has the value 0, so this case handles flag 0. The 200 ms
				// sleep after each call gives the paste time to finish before the clipboard is
				// reused or cleared.
				switch (flag)
				{
					case (int)FormBorderStyle.None:
						try
						{
							add_text_to_myrtb(richTextBox1, "");
							Module1.Sleep(200);
						}
						catch { }
						break;

					case 2000:
						try
						{
							add_text_to_myrtb(RTB_TMP, "");
							Module1.Sleep(200);
						}
						catch { }
						break;

					case 2001:

						try
						{
							add_text_to_myrtb(RTB_SUMMARY, "\n");
							Module1.Sleep(200);
						}
						catch { }
						break;

					case 2002:
					{
						try
						{
							add_text_to_myrtb(richTextBox1, "");
							Module1.Sleep(200);
						}
						catch { }
						try
						{
							add_text_to_myrtb(RTB_TMP, "");
							Module1.Sleep(200);
						}
						catch { }
					}
						break;
				}


				// The Image is disposed and the clipboard cleared before the GDI handle is
				// released, so nothing still refers to the bitmap when DeleteObject runs.
				IDisposable disposable = bmp;
				if (disposable != null)
				{
					disposable.Dispose();
				}
				try
				{
					System.Windows.Forms.Clipboard.Clear();
				}
				catch { }
				 Module1.DeleteObject(handle);
			}

			/// <summary>
			/// Inserts a chart or picture, chosen by idx, into the report boxes. Calls from another
			/// thread are marshalled to the UI thread. With flag below 10000, idx selects a named
			/// bitmap file for paste_img_to_rtb or a numbered resource, and flag picks the target
			/// boxes as in paste_img_to_rtb_with_handle. With flag exactly 10000, tmp0.bmp to
			/// tmp12.bmp go into both richTextBox1 and RTB_TMP. Larger flags do nothing.
			/// </summary>
			unsafe void  add_chart_graph(int idx, int flag)
			{
				Form1.AddChartDelegate AS_AddChartDelegate = null;
				bool is_picture_avail = true;
				object[] agrs = null;
				System.Drawing.Image bmp = null;
				System.IO.Stream ds = null;
				System.IO.Stream ms = null;

				// The method re-enters itself through Invoke with the same arguments. The nested
				// call runs on the UI thread, where InvokeRequired is false, so it falls through
				// to the real work.
				if ((richTextBox1.InvokeRequired) || (RTB_SUMMARY.InvokeRequired))
				{
					AS_AddChartDelegate = new Form1.AddChartDelegate(add_chart_graph);
					agrs = new object[]{
										idx,
										flag
									};
					Invoke(AS_AddChartDelegate, agrs);
				}
				else if (flag < 10000)
				{
					// idx 0 to 2 paste tmpN.bmp with the size arguments 413 and 240 and a
					// tab-indented prefix. idx 26 to 29 pass 0 and 0 with other prefixes.
					if (idx == 2)
					{
						openFileDialog1.FileName = "tmp2.bmp";
						paste_img_to_rtb(flag, openFileDialog1.FileName, 413, 240, "\n\t\t");
					}
					else if (idx == 1)
					{
						openFileDialog1.FileName = "tmp1.bmp";
						paste_img_to_rtb(flag, openFileDialog1.FileName, 413, 240, "\n\t\t");
					}
					else if (idx == 0)
					{
						openFileDialog1.FileName = "tmp0.bmp";
						paste_img_to_rtb(flag, openFileDialog1.FileName, 413, 240, "\n\t\t");
					}
					else if (idx == 29)
					{
						openFileDialog1.FileName = "gw.bmp";
						// RTB_TMP is scrolled to its caret before the gw.bmp paste.
						RTB_TMP.ScrollToCaret();
						paste_img_to_rtb(flag, openFileDialog1.FileName, 0, 0, " ");
					}
					else if (idx == 26)
					{
						openFileDialog1.FileName = "per.bmp";
						paste_img_to_rtb(flag, openFileDialog1.FileName, 0, 0, "\n ");
					}
					else if (idx == 27)
					{
						openFileDialog1.FileName = "pow.bmp";
						paste_img_to_rtb(flag, openFileDialog1.FileName, 0, 0, "\n ");
					}
					else if (idx == 28)
					{
						openFileDialog1.FileName = "pow2.bmp";
						paste_img_to_rtb(flag, openFileDialog1.FileName, 0, 0, " ");
						// After pow2.bmp, a newline is written through SetText for the same flag.
						SetText(flag, "\n");
					}
					else if (idx == 20)
					{
						// idx 20 picks one of three resource bitmaps depending on which model
						// token gUSED_EQUIP contains. The first match wins, and neither match
						// falls back to the third resource.
						try
						{
							void* j;

							if (gUSED_EQUIP.Contains("5020M"))
							{
								j = Module1.LoadImageA(Module1.GetModuleHandleA(null), 166, 0u, 0, 0, 0u);
							}
							else if (gUSED_EQUIP.Contains("5021P")) 
							{
								j = Module1.LoadImageA(Module1.GetModuleHandleA(null), 180, 0u, 0, 0, 0u);
							}
							else
							{
								j = Module1.LoadImageA(Module1.GetModuleHandleA(null), 127, 0u, 0, 0, 0u);
							}

         

							// The finally block disposes the image, clears the clipboard and frees
							// the handle even if a paste throws. The outer catch then swallows the
							// error.
							if (j != null)
							{
								System.IntPtr x = new System.IntPtr(j);
								try
								{
								bmp = Image.FromHbitmap(x);
								System.Windows.Forms.Clipboard.SetDataObject(bmp);

								// Unlike paste_img_to_rtb_with_handle, this switch appends tab
								// indentation before pasting into RTB_TMP and RTB_SUMMARY, and it
								// pastes through Module1.cpy_clipbd_paste_to_rtb with its own
								// trailing newlines.
								switch (flag)
								{
									case (int)FormBorderStyle.None:
										Module1.cpy_clipbd_paste_to_rtb(richTextBox1, "\n\n");
										Module1.Sleep(200);
										break;

									case 2000:
										RTB_TMP.AppendText("\n\t\t\t\t");
										Module1.cpy_clipbd_paste_to_rtb(RTB_TMP, "\n");
										Module1.Sleep(200);
										break;

									case 2001:
										RTB_SUMMARY.AppendText("\n\t\t\t\t");
										Module1.cpy_clipbd_paste_to_rtb(RTB_SUMMARY, "\n");
										Module1.Sleep(200);
										break;

									case 2002:
										RTB_TMP.AppendText("\n\t\t\t\t");
										Module1.cpy_clipbd_paste_to_rtb(RTB_TMP, "\n\n"); 
										Module1.Sleep(200);
										richTextBox1.AppendText("\n\t\t\t\t");
										Module1.cpy_clipbd_paste_to_rtb(richTextBox1, "\n\n");
										Module1.Sleep(200);
										break;
								}
								}
								finally
								{

								IDisposable disposable = bmp;
								if (disposable != null)
								{
									disposable.Dispose();
								}
								try
								{
									System.Windows.Forms.Clipboard.Clear();
								}
								catch { }
								Module1.DeleteObject(j);
								}
		            
							}
							else
							{
								throw new System.ComponentModel.Win32Exception();
							}
						}
						catch { }
					}
					else
					{
						// idx 30, 7, 8, 15 and 17 each load a fixed resource bitmap and hand the
						// handle to paste_img_to_rtb_with_handle, which frees it. Any other idx
						// inserts nothing.
						if (idx == 30)
						{
							try
							{
								void* h = Module1.LoadImageA(Module1.GetModuleHandleA(null), 143, 0u, 0, 0, 0u);
								paste_img_to_rtb_with_handle(flag, h);
							}
							catch { }
						}
						else if (idx == 7)
						{
							try
							{
								void* g2 = Module1.LoadImageA(Module1.GetModuleHandleA(null), 124, 0u, 0, 0, 0u);
								paste_img_to_rtb_with_handle(flag, g2);
							}
							catch { }
						}
						else if (idx == 8)
						{
							try
							{
								void* g = Module1.LoadImageA(Module1.GetModuleHandleA(null), 125, 0u, 0, 0, 0u);
								paste_img_to_rtb_with_handle(flag, g);
							}
							catch { }
						}
						else if (idx == 15)
						{
							try
							{
								void* d = Module1.LoadImageA(Module1.GetModuleHandleA(null), 129, 0u, 0, 0, 0u);
								paste_img_to_rtb_with_handle(flag, d);
							}
							catch { }
						}
						else if (idx == 17)
						{
							try
							{
								void* f = Module1.LoadImageA(Module1.GetModuleHandleA(null), 126, 0u, 0, 0, 0u);
								paste_img_to_rtb_with_handle(flag, f);
							}
							catch { }
						}
					}
				}
				else if (flag == 10000)
				{
					// The file name is built from idx on openFileDialog1, which then serves only
					// as a holder for the path that the following steps open.
					if (idx == 0)
					{
						openFileDialog1.FileName = "tmp0.bmp";
					}
					else if (idx == 1)
					{
						openFileDialog1.FileName = "tmp1.bmp";
					}
					else if (idx == 2)
					{
						openFileDialog1.FileName = "tmp2.bmp";
					}
					else if (idx == 3)
					{
						openFileDialog1.FileName = "tmp3.bmp";
					}
					else if (idx == 4)
					{
						openFileDialog1.FileName = "tmp4.bmp";
					}
					else if (idx == 5)
					{
						openFileDialog1.FileName = "tmp5.bmp";
					}
					else if (idx == 6)
					{
						openFileDialog1.FileName = "tmp6.bmp";
					}
					else if (idx == 7)
					{
						openFileDialog1.FileName = "tmp7.bmp";
					}
					else if (idx == 8)
					{
						openFileDialog1.FileName = "tmp8.bmp";
					}
					else if (idx == 9)
					{
						openFileDialog1.FileName = "tmp9.bmp";
					}
					else if (idx == 10)
					{
						openFileDialog1.FileName = "tmp10.bmp";
					}
					else if (idx == 11)
					{
						openFileDialog1.FileName = "tmp11.bmp";
					}
					else if (idx == 12)
					{
						openFileDialog1.FileName = "tmp12.bmp";
					}

					// A trial open checks that the file exists and can be read. If it fails, the
					// image is skipped silently.
					try
					{	
						ms = openFileDialog1.OpenFile();

						ms.Close();
						is_picture_avail = true;
					}
					catch (Exception)
					{
						is_picture_avail = false;
					}
					if (is_picture_avail == true)
					{
						try
						{

							// The image is read from an explicit read-only FileStream. The stream
							// is closed on both the success and the failure path.
							ds = new System.IO.FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);
							bmp = Image.FromStream(ds);
							System.Windows.Forms.Clipboard.SetDataObject(bmp);
							try
							{
								// Each paste is attempted on its own, so a failure in richTextBox1
								// still lets RTB_TMP receive the image.
								add_text_to_myrtb(richTextBox1, "\n\t\t");
								Module1.Sleep(200);
							}
							catch { }
							try
							{
								add_text_to_myrtb(RTB_TMP, "\n\t\t");
								Module1.Sleep(200);
							}
							catch { }
							IDisposable disposable = bmp;
							if (disposable != null)
							{
								disposable.Dispose();
							}
							try
							{
								System.Windows.Forms.Clipboard.Clear();
							}
							catch { }
							ds.Close();
						}
						catch
						{
							if (ds != null) ds.Close();
		            
						}
					}//if (is_picture_avail == true)
				}
            
			}


			/// <summary>
			/// Refreshes nine "Selected:" labels from the selection counters in Module1. Both
			/// branches of each if produce the same text, for example a count of 3 gives
			/// "Selected:3" and 0 gives "Selected:0".
			/// </summary>
			void Update_cert_selected_nums()
			{
				if (Module1.gEuCertiSelCnt == 0)
				{
					LB_EU_CERTI_SEL_NUM.Text = "Selected:" + Module1.gEuCertiSelCnt.ToString();
				}
				else
				{
					LB_EU_CERTI_SEL_NUM.Text = "Selected:" + Module1.gEuCertiSelCnt.ToString();
				}

				if (Module1.gUsCertiSelCnt == 0)
				{
					LB_US_CERTI_SEL_NUM.Text = "Selected:" + Module1.gUsCertiSelCnt.ToString();
				}
				else
				{
					LB_US_CERTI_SEL_NUM.Text = "Selected:" + Module1.gUsCertiSelCnt.ToString();
				}

				if (Module1.gAsCertiSelCnt == 0)
				{
					LB_AS_CERTI_SEL_NUM.Text = "Selected:" + Module1.gAsCertiSelCnt.ToString();
				}
				else
				{
					LB_AS_CERTI_SEL_NUM.Text = "Selected:" + Module1.gAsCertiSelCnt.ToString();
				}

				if (Module1.gKrCertiSelCnt == 0)
				{
					LB_KR_CERTI_SEL_NUM.Text = "Selected:" + Module1.gKrCertiSelCnt.ToString();
				}
				else
				{
					LB_KR_CERTI_SEL_NUM.Text = "Selected:" + Module1.gKrCertiSelCnt.ToString();
				}
            
				if (Module1.gInCertiSelCnt == 0)
				{
					LB_IN_CERTI_SEL_NUM.Text = "Selected:" + Module1.gInCertiSelCnt.ToString();
				}
				else
				{
					LB_IN_CERTI_SEL_NUM.Text = "Selected:" + Module1.gInCertiSelCnt.ToString();
				}
            
				if (Module1.gSkCertiSelCnt == 0)
				{
					LB_SK_CERTI_SEL_NUM.Text = "Selected:" + Module1.gSkCertiSelCnt.ToString();
				}
				else
				{
					LB_SK_CERTI_SEL_NUM.Text = "Selected:" + Module1.gSkCertiSelCnt.ToString();
				}
            
				if (Module1.gAllCertiSelCnt == 0)
				{
					LB_ALL_CERTI_SEL_NUM.Text = "Selected:" + Module1.gAllCertiSelCnt.ToString();
				}
				else
				{
					LB_ALL_CERTI_SEL_NUM.Text = "Selected:" + Module1.gAllCertiSelCnt.ToString();
				}

				if (Module1.gFuotaCertiSelCnt == 0)
				{
					LB_FUOTA_CERTI_SEL_NUM.Text = "Selected:" + Module1.gFuotaCertiSelCnt.ToString();
				}
				else
				{
					LB_FUOTA_CERTI_SEL_NUM.Text = "Selected:" + Module1.gFuotaCertiSelCnt.ToString();
				}

				if (Module1.gPerfSelectedImemCnt == 0)
				{
					LB_PERF_TESTING_CNT.Text = "Selected:" + Module1.gPerfSelectedImemCnt.ToString();
				}
				else
				{
					LB_PERF_TESTING_CNT.Text = "Selected:" + Module1.gPerfSelectedImemCnt.ToString();
				}
			}

		
			/// <summary>
			/// Sets gRead_gw_auto_data_flag to 1 first, then reads the saved results for indices 0
			/// through 4 in ascending order.
			/// </summary>
			void read_gwt_nrt_all_data()
			{
				Module1.gRead_gw_auto_data_flag = 1;
            
				read_perf_gw_nrt_test_result_from_file(0);
				read_perf_gw_nrt_test_result_from_file(1);
				read_perf_gw_nrt_test_result_from_file(2);
				read_perf_gw_nrt_test_result_from_file(3);
				read_perf_gw_nrt_test_result_from_file(4);
			}
			
			/// <summary>
			/// Restores the idle UI with the same steps the stop-monitor timer takes, except that
			/// it always re-enables every group and does not touch the timer or
			/// gTimer_stop_mon_flag.
			/// </summary>
			void set_init_all()
			{
				Update_cert_selected_nums();
			
				enable_buttons_after_certi_test();

				enable_buttons_after_perf_test();
            
				enable_buttons_after_rmt();
            
				enable_buttons_after_dut_ctrl();
            
				enable_buttons_after_gen_doc();

				enable_buttons_after_mfg();
                        
				enable_buttons_after_lbt_test();
            
				enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
                        
				PN_NEW_DUT_MAKE.Enabled = true;

				set_rx_gain_warn_win_invisible();

				gui_enable_all_buttons();

				Module1.gRunStat = _run_mode_t.RUNMODE_WORK_NORMAL;
			}

			/// <summary>
			/// Runs the end-of-run cleanup once. It acts only when no automatic test is running and
			/// gTimer_stop_mon_flag is still 0. It then sets that flag to 1 and stops the timer, so
			/// later ticks do nothing until some other code clears the flag and restarts the timer.
			/// </summary>
			unsafe void timer_stop_mon_Tick(object sender, System.EventArgs e)
			{
				if (Module1.gAtest_flag == 0 && Module1.gTimer_stop_mon_flag == 0)
				{
					reset_deci_symbol();

          
					// A link-stop command with a 3000 timeout is sent only when
					// gDORRIBEX5020_IsConnected is nonzero. On the certification and performance
					// tabs this also depends on the matching checkbox. On any other tab it is
					// always sent. gLinkStopSent_flag records that it went out.
					if (Module1.gDORRIBEX5020_IsConnected != 0)
					{
						if (TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI)
						{
							if (CK_STOP_LINK_AFTER_CERT_TEST.Checked)
							{
								query_remote_cmd(new string(Module1.lora_exec_link_stop), 3000);
								Module1.gLinkStopSent_flag = 1;
							}
						}
						else if (TAB_MAIN_MENU.SelectedTab == TAB_PERF)
						{
							if (CK_STOP_LINK_AFTER_PERF_TEST.Checked)
							{
								query_remote_cmd(new string(Module1.lora_exec_link_stop), 3000);
								Module1.gLinkStopSent_flag = 1;
							}
						}
						else
						{
							query_remote_cmd(new string(Module1.lora_exec_link_stop), 3000);
							Module1.gLinkStopSent_flag = 1;
						}
					}
					// The switch reads gRunStat before it is reset below, so it restores the
					// buttons of the mode that just ended. For example, RUNMODE_LORA_RMT leads to
					// enable_buttons_after_rmt.
					Module1.Sleep(300);

               

					switch (Module1.gRunStat)
					{
						case _run_mode_t.RUNMODE_AUTO_LOGGING:
							enable_buttons_after_logging();
							break;

						case _run_mode_t.RUNMODE_CERT_EU_TEST:
							enable_buttons_after_certi_test();
							break;

						case _run_mode_t.RUNMODE_IDLE:
							break;

						case _run_mode_t.RUNMODE_PERF_STATUS_RUN:
							Module1.Sleep(1000);
							break;

						case _run_mode_t.RUNMODE_CERT_UTIL_CHK:
							break;

						case _run_mode_t.RUNMODE_LORA_RMT:
							enable_buttons_after_rmt();
							break;

						case _run_mode_t.RUNMODE_DUT_CTRL_RMT:
							enable_buttons_after_dut_ctrl();
							break;
               
						case _run_mode_t.RUNMODE_GEN_TEST_DOC_RTF:
							enable_buttons_after_gen_doc();
							break;

						case _run_mode_t.RUNMODE_LBT_TEST_AUTO:
							enable_buttons_after_lbt_test();
							break;
               
						case _run_mode_t.RUNMODE_SCRIPT_RUN:
							enable_buttons_after_script();
							break;
                                    
						case _run_mode_t.RUNMODE_GW_AUTO_TEST:
							enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);
							break;
                        
						case _run_mode_t.RUNMODE_FUOTA_AUTO_TEST:
							FuotaAutoTestComplete();
							break;

						case _run_mode_t.RUNMODE_NSTOOL_STAT_RUNNING:
							gui_enable_buttons_4_run_nst();
							break;

						case _run_mode_t.RUNMODE_NSTOOL_SERV_RUNNING:
							gui_enable_buttons_4_run_nst();
							break;
					}

					// In script mode only enable_buttons_after_script runs. The general re-enable
					// of every test group is skipped.
					if ((Module1.gRunStat != _run_mode_t.RUNMODE_SCRIPT_RUN))
					{
						Update_cert_selected_nums();

						enable_buttons_after_certi_test();

						enable_buttons_after_perf_test();
            
						enable_buttons_after_rmt();
            
						enable_buttons_after_dut_ctrl();
            
						enable_buttons_after_gen_doc();

						enable_buttons_after_mfg();
                        
						enable_buttons_after_lbt_test();
            
            	enable_buttons_after_gw_auto(BT_RUN_GW_AUTO_TEST);

						PN_NEW_DUT_MAKE.Enabled = true;
					}

					set_rx_gain_warn_win_invisible();

					gui_enable_all_buttons();

					// The state is reset and the once-only flag set only after all button
					// restoring is done.
					Module1.gRunStat = _run_mode_t.RUNMODE_WORK_NORMAL;
					Module1.gTimer_stop_mon_flag = 1;
					timer_stop_mon.Stop();
				}//if (gAtest_flag == 0 && gTimer_stop_mon_flag == 0)
			}


			/// <summary>
			/// Opens the vendor home page through the shell's default handler. Any failure to
			/// launch it is ignored.
			/// </summary>
			void homePageToolStripMenuItem_Click(object sender, System.EventArgs e)
			{

				try
				{
					System.Diagnostics.Process.Start("http://www.vendor.example/");
				}
				catch { }

			}


			/// <summary>
			/// Moves the whole content of myRtb_a into myRtb_b through the clipboard, then empties
			/// myRtb_a. The 80 ms pause between Copy and Paste lets the clipboard take the data.
			/// All errors are swallowed, so a failed paste still returns normally.
			/// </summary>
			void copy_rtf_to_rtf(System.Windows.Forms.RichTextBox myRtb_a, System.Windows.Forms.RichTextBox myRtb_b)
			{
				try
				{
					myRtb_a.SelectAll();
					myRtb_a.Copy();
					System.Threading.Thread.Sleep(80);
					myRtb_b.Paste();

					System.Threading.Thread.Sleep(20);
					try
					{
						// Clearing the source is what lets RTB_TMP be reused as a staging box by
						// the next caller.
						myRtb_a.Clear();
					}
					catch { }
				}
				catch { }
			}

			/// <summary>
			/// Loads an RTF file into RTB_TMP and moves it into myRtb. It returns 0 on success and
			/// -1 if loading or copying throws. Any earlier content of RTB_TMP is replaced by the
			/// load.
			/// </summary>
			private int read_file_copy_rtb(string fname, System.Windows.Forms.RichTextBox myRtb)
			{
				int flag_return;

				try
				{
					RTB_TMP.LoadFile(fname, System.Windows.Forms.RichTextBoxStreamType.RichText);

					copy_rtf_to_rtf(RTB_TMP, myRtb);

					flag_return = 0;
				}
				catch
				{
					flag_return = -1;
				}

				return flag_return;
			}


			/// <summary>
			/// Writes a titled "Not Tested" notice for a performance item into myRtb, but only when
			/// that item's label is visible. perf_idx 0 to 7 is titled with the RX1 label, 8 to 15
			/// with RX2, and 16 to 31 with TX power. For example, 10 gives the RX2 title with " -
			/// Testing" stripped from the item text. An index of 32 or more writes nothing.
			/// </summary>
			void show_per_not_tested_item_notice(int perf_idx, System.Windows.Forms.RichTextBox myRtb)
			{
				int flag = 0;

				if (perf_idx < 8)
				{
					if (PerfTestItemLB[perf_idx].Visible)
					{
						flag = 1;
						Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX1.Text + " : " + PerfTestItemLB[perf_idx].Text.Replace(" - Testing", ""));
					}
				}
				else if (perf_idx < 16)
				{
					if (PerfTestItemLB[perf_idx].Visible)
					{
						flag = 1;
						Module1.make_title_box(RTB_TMP, LB_PERF_SENS_RX2.Text + " : " + PerfTestItemLB[perf_idx].Text.Replace(" - Testing", ""));
					}
				}
				else if (perf_idx < 32)
				{
					if (PerfTestItemLB[perf_idx].Visible)
					{
						flag = 1;
						Module1.make_title_box(RTB_TMP, LB_PERF_TX_POWER.Text + " : " + PerfTestItemLB[perf_idx].Text.Replace(" - Testing", ""));
					}
				}

				if (flag != 0)
				{
					copy_rtf_to_rtf(RTB_TMP, myRtb);
					myRtb.ScrollToCaret();
					// The font is set after the paste, so the appended text uses Calibri 9.75 pt
					// rather than whatever formatting the title box left at the caret.
					myRtb.SelectionFont = new Font("Calibri", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
					myRtb.AppendText("\t" + " : Not Tested" + "\n\n\n");
				}
			}

			/// <summary>
			/// Selects the RX1, RX2 or TX-power performance view for index 0, 1 or 2 and shows its
			/// elapsed test time. Any other index does nothing.
			/// </summary>
			void click_perf_test_title(int test_title_idx)
			{
				if (test_title_idx == 0)
				{ //rx1
					gLB_CLICKED_DR.Text = LB_PERF_RX1_DR0.Text;
					rx1_perf_dr_click(0, 0);
					disp_thread(-1);
					LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(calc_perf_per_rx1_tested_time());
				}
				else if (test_title_idx == 1)
				{//rx2
					gLB_CLICKED_DR.Text = LB_PERF_RX2_DR0.Text;
					// 8 is the first RX2 item index, matching the 8 to 15 range used in
					// show_per_not_tested_item_notice. disp_thread gets -1, -2 or -3 to tell the
					// three views apart.
					rx2_perf_dr_click(8, 1);
					disp_thread(-2);
					LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(calc_perf_per_rx2_tested_time());
				}
				else if (test_title_idx == 2)
				{//pow
					gLB_CLICKED_DR.Text = CB_PERF_TXPOW_DR.Text;
					set_target_mask_ck_enables_n_value_set(1, Module1.gPERF_POW_ED_TARGET_MASK_VAL);
					LB_ELAPSED_TIME_CURR_ITEM.Text = Module1.change_sec2str(calc_perf_per_pow_tested_time());
					save_prv_perf_params();
					Module1.gPerfTestReportSel = 2;

					// 16 is the first TX-power item index. The previous parameters are saved and
					// gPerfTestReportSel is set to 2 before the TX-power setup runs.
					perf_setup_txpow_params(16);
					set_config_display_status_bar();
					disp_thread(-3);
				}
			}

			/// <summary>
			/// The three title-click handlers differ only in the index they pass. A click is
			/// ignored while gDisp_thread_flag is 1, while no project or DUT is selected, while DUT
			/// data is being opened, or while an automatic test runs.
			/// </summary>
			void LB_PERF_SENS_RX1_Click(object sender, System.EventArgs e)
			{
				 this.Focus();
				if (Module1.gDisp_thread_flag == 1)
				{
               
				}
				else
				{
					// A project name of ".\\" or "NONE", a DUT name of "NONE", or an empty DUT
					// combo all count as no selection.
					if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
					{
						return;
					}
					if (Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
					{
						click_perf_test_title(0);
					}
				}
			}

			void LB_PERF_SENS_RX2_Click(object sender, System.EventArgs e)
			{
				 this.Focus();
				if (Module1.gDisp_thread_flag == 1)
				{
               
				}
				else
				{
					if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
					{
						return;
					}
					if (Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
					{
						click_perf_test_title(1);
					}
				}
			}

			void LB_PERF_T_POW_TEST_TITLE_Click(object sender, System.EventArgs e)
			{
				 this.Focus();
				if (Module1.gDisp_thread_flag == 1)
				{
               
				}
				else
				{
					if (PrjData.PrjName.Equals(".\\") || PrjData.PrjName.Equals("NONE") || PrjData.DutName.Equals("NONE") || CB_DUT_LIST.Text.Length == 0)
					{
						return;
					}
					if (Module1.gOpeningDutDataflag == 0 && Module1.gAtest_flag == 0)
					{
						click_perf_test_title(2);
					}
				}
			}

			void LST_CAPT_BMP_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				capt_bmp_list_update();
			}

			void LST_CAPT_BMP_SelectedIndexChanged(object sender, System.EventArgs e)
			{
				capt_bmp_list_update();
			}

			/// <summary>
			/// Shows the selected capture bitmap from the DUT folder in pictureBox2, first clamping
			/// the list selection into range. An empty list leaves the picture unchanged.
			/// </summary>
			void capt_bmp_list_update()
			{
				bool ok = true;

				System.IO.Stream myStream;
				bool flag_cant_open;
				System.IO.Stream instr = null;
				myStream = null;

				if (LST_CAPT_BMP.Items.Count > 0)
				{
					if (LST_CAPT_BMP.SelectedIndex > LST_CAPT_BMP.Items.Count - 1)
					{
						LST_CAPT_BMP.SelectedIndex = LST_CAPT_BMP.Items.Count - 1;
					}
					else if (LST_CAPT_BMP.SelectedIndex < 0)
					{
						LST_CAPT_BMP.SelectedIndex = 0;
					}

					// The path is DutPath, a backslash, and the list item text, so the item must
					// be a file name relative to the DUT folder.
					TB_CAPTURED_FNAME.Text = PrjData.DutPath + "\\" + LST_CAPT_BMP.Items[LST_CAPT_BMP.SelectedIndex].ToString();
					openFileDialog1.FileName = TB_CAPTURED_FNAME.Text;
					try
					{
						// flag_cant_open is set to true when this trial open succeeds, and it is
						// compared against ok, which is true, so the image is loaded only if the
						// file could be opened.
						instr = openFileDialog1.OpenFile();

						instr.Close();
						flag_cant_open = true;
					}
					catch (Exception)
					{
						flag_cant_open = false;
					}
					if (flag_cant_open == ok)
					{
						try
						{

							myStream = new FileStream(openFileDialog1.FileName, FileMode.Open, FileAccess.Read);
							using (System.Drawing.Image img = Image.FromStream(myStream))
							{
								// GDI+ needs the source stream kept open for an Image made by
								// FromStream. Copying it into a new Bitmap lets the stream and the
								// temporary image be closed right away.
								pictureBox2.Image = new System.Drawing.Bitmap(img);
							}
							myStream.Close();
						}
						catch
						{
							if (myStream != null) myStream.Close();
		            
						}
					}
				}
			}












			/// <summary>
			/// Enter in the new-DUT name box acts like clicking the create button, passing null
			/// EventArgs.
			/// </summary>
			void TB_NEW_DUT_NAME_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				System.EventArgs ae = null;
				if (e.KeyCode == Keys.Return)
				{
					BT_CREAT_DUT_Click(sender, ae);
				}
			}


			/// <summary>
			/// Each typed character goes through Module1.check_char_valid, which receives the event
			/// arguments.
			/// </summary>
			void TB_NEW_DUT_NAME_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
			{
				Module1.check_char_valid(e);
			}

			void PN_CLOSEBOX_NEW_DUT_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				PN_CREATING_DUT.Visible = false;
			}

			void PN_CLOSEBOX_SET_FAVOR_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				PN_CONFIG.Visible = false;
			}


			 void BT_CLOSE_REPORT_BOX_Click(object sender, System.EventArgs e)
			{
				PN_REPORT_LIST_BOX.Visible = false;
			}

			void LST_REPORT_MouseHover(object sender, System.EventArgs e)
			{
				LB_REPORT_BOX_MSG.Visible = true;
			}

			 void LST_REPORT_MouseLeave(object sender, System.EventArgs e)
			{
				LB_REPORT_BOX_MSG.Visible = false;
			}

			 void PN_CLOSE_REPORT_BOX_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				PN_REPORT_LIST_BOX.Visible = false;
			}

			/// <summary>
			/// Clicking the menu strip closes the popups only when no automatic test is running.
			/// </summary>
			void menuStrip1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				if (Module1.gAtest_flag == 0)
				{
					close_my_popup();
				}
			}












			/// <summary>
			/// Shows the elapsed time and the current-work title. It builds the certification
			/// summary in richTextBox1 only when no automatic test runs, and errors while building
			/// are ignored.
			/// </summary>
			void create_report_ato_cert(_Certi_t CERTI_REG, string ElapsedTime, string RegStr, string VerStr)
			{
				LB_ELAPSED_TIME_TOTAL.Text = ElapsedTime;

				TB_CURRENT_WORK.Text = "PRE-CERTIFICATION - " + RegStr + " " + VerStr;
				if (Module1.gAtest_flag == 0)
				{
					try
					{
						create_cert_summary_table(CERTI_REG, richTextBox1);
					}
					catch 
					{
					}
				}
			}

			/// <summary>
			/// The graph panels are not redrawn while a command is being transmitted, which
			/// gTrasmitting_cmd marks as nonzero.
			/// </summary>
			void invalidate_perf_graphs()
			{
				if (Module1.gTrasmitting_cmd == 0)
				{
					PN_DRAW_TPOW_CHIDX.Invalidate();
					PN_DRAW_TPOW_PIDX.Invalidate();
					PN_DRAW_PER.Invalidate();
				}
			}
			void set_perf_config_btns_true()
			{
				set_test_menu_cfg_enable();
				BT_PERF_CONFIG.Enabled = true;
			}
			/// <summary>
			/// Besides set_test_menu_cfg_disable, this also disables testConfigToolStripMenuItem
			/// and the config button directly.
			/// </summary>
			void set_perf_config_btns_false()
			{
				set_test_menu_cfg_disable();
				testConfigToolStripMenuItem.Enabled = false;
				BT_PERF_CONFIG.Enabled = false;
			}

			/// <summary>
			/// Maps the selected certification sub-tab to its certificate type, stored elapsed time
			/// and region text. The ALL tab takes its region from LB_CFG_REGION. If no listed tab
			/// is selected, nothing is produced.
			/// </summary>
			void show_cert_summary_table()
			{
				if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
				{
					create_report_ato_cert(_Certi_t.CERT_EU, PrjData.EuElapsedTime, "EU_868", "");
				}
				else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
				{
					create_report_ato_cert(_Certi_t.CERT_US, PrjData.UsElapsedTime, "US_915", "");
				}
				else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
				{
					// The SKT and KR tabs share the "KR_920" region text but pass different
					// certificate types.
					create_report_ato_cert(_Certi_t.CERT_SK, PrjData.SkElapsedTime, "KR_920", "");
				}
				else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
				{
					create_report_ato_cert(_Certi_t.CERT_KR, PrjData.KrElapsedTime, "KR_920", "");
				}
				else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
				{
					create_report_ato_cert(_Certi_t.CERT_AS, PrjData.AsElapsedTime, "AS_923", "");
				}
				else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
				{
					create_report_ato_cert(_Certi_t.CERT_IN, PrjData.InElapsedTime, "IN_865", "");
				}
				else if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
				{
					create_report_ato_cert(_Certi_t.CERT_ALL, PrjData.AllElapsedTime, LB_CFG_REGION.Text, "");
				}
			}


			/// <summary>
			/// The DUT port panel and the send-to-DUT checkbox are shown together, and only when
			/// the certification tab and its SKT sub-tab are both selected. Otherwise both are
			/// hidden.
			/// </summary>
			void set_cmd_2_dut_certi_visible()
			{

				if ((TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) && (TAB_CERTI_SKT == TAB_CERTI_SUB.SelectedTab))
				{
					PN_DUT_PORT_CTRL.Visible = true;
				}
				else
				{
					PN_DUT_PORT_CTRL.Visible = false;
				}

				if ((TAB_MAIN_MENU.SelectedTab == TAB_LORA_CERTI) && (TAB_CERTI_SKT == TAB_CERTI_SUB.SelectedTab))
				{
					CK_SEND_CMD_2_DUT_CERTI.Visible = true;
				}
				else
				{
					CK_SEND_CMD_2_DUT_CERTI.Visible = false;
				}
			}
	}
}
