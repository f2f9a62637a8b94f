/*
 * Keeps the performance tab's channel-mask spinner, its eight channel checkboxes and the PER and
 * power target masks consistent with the configured region and DUT type. It also shows or hides
 * the transmit-power panels for each region. A spinner change runs NUM_PERF_CH_MASK_ValueChanged,
 * then update_ch_mask_ckbox, then save_txpow_ch_mask_value_to_mem_n_update_ch_list, which stores
 * the value in Module1's per-region fields and refreshes the lists and label. Module1 flags such
 * as gChMaskChaging_flag, gSaving_ch_mask_val and gPerfMask_Changing_flag are raised while a
 * method runs, so nested calls caused by its own control updates return early. The rest positions
 * scrolled panels and re-applies certification tree checks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Office.Interop.Word;

namespace LoRa
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Ticks each checkbox only where the bit is set in both tmask and the current spinner
		/// value. It then reads the boxes back into a mask and stores it as the PER or the power
		/// target mask. Example: tmask 0x0F with channel mask 0x07 ticks boxes 0–2, so wmask is
		/// 0x07. Bits above 7 in either mask are dropped, because there are only eight boxes.
		/// </summary>
		private void change_target_mask_ck(int tmask)
		{
			// Both guards skip the whole update while these load flags are 1, leaving checkboxes,
			// stored masks and label untouched.
			if (Module1.gOpeningPrjFlag == 1)
			{
				return;
			}

			if (Module1.gOpeningDutDataflag == 1)
			{
				return;
			}

			// gTargetMask_ck_en is cleared for the duration and then restored, not forced to 1.
			// set_target_mask_ck_enables_n_value_set returns at once while it is 0, so a call made
			// in response to these checkbox changes does nothing, and a caller's disabled state
			// survives.
			int saved_ck_en = Module1.gTargetMask_ck_en;

			PN_PERF_PER_TARGET_CH_INFO.Visible = false;

			Module1.gTargetMask_ck_en = 0;

			int chmask = (int)(NUM_PERF_CH_MASK.Value);

			CK_UL_CH_MASK_P_0.Checked = (tmask & chmask & 0x01) != 0 ? true : false;
			CK_UL_CH_MASK_P_1.Checked = (tmask & chmask & 0x02) != 0 ? true : false;
			CK_UL_CH_MASK_P_2.Checked = (tmask & chmask & 0x04) != 0 ? true : false;
			CK_UL_CH_MASK_P_3.Checked = (tmask & chmask & 0x08) != 0 ? true : false;
			CK_UL_CH_MASK_P_4.Checked = (tmask & chmask & 0x10) != 0 ? true : false;
			CK_UL_CH_MASK_P_5.Checked = (tmask & chmask & 0x20) != 0 ? true : false;
			CK_UL_CH_MASK_P_6.Checked = (tmask & chmask & 0x40) != 0 ? true : false;
			CK_UL_CH_MASK_P_7.Checked = (tmask & chmask & 0x80) != 0 ? true : false;


			int wmask;

			// Rebuilt from the boxes just set, so wmask equals tmask & chmask & 0xFF.
			wmask =
					(CK_UL_CH_MASK_P_0.Checked ? 1 : 0) << 0 | (CK_UL_CH_MASK_P_1.Checked ? 1 : 0) << 1 | (CK_UL_CH_MASK_P_2.Checked ? 1 : 0) << 2 | (CK_UL_CH_MASK_P_3.Checked ? 1 : 0) << 3 | (CK_UL_CH_MASK_P_4.Checked ? 1 : 0) << 4 | (CK_UL_CH_MASK_P_5.Checked ? 1 : 0) << 5 | (CK_UL_CH_MASK_P_6.Checked ? 1 : 0) << 6 | (CK_UL_CH_MASK_P_7.Checked ? 1 : 0) << 7;

			// With any other report selection, wmask is discarded and only the label below is
			// refreshed.
			if (Module1.gPerfTestReportSel == (int)ePERF_REPORT_STAT.ePERF_REPORT_STAT_PER)
			{
				Module1.gPERF_PER_ED_TARGET_MASK_VAL = wmask;
			}
			else if (Module1.gPerfTestReportSel == (int)ePERF_REPORT_STAT.ePERF_REPORT_STAT_POWER)
			{
				Module1.gPERF_POW_ED_TARGET_MASK_VAL = wmask;
			}

			// The label shows the spinner's text as displayed, followed by both stored target
			// masks in upper-case hex.
			gLB_CLICKED_TARGET_MASK.Text = "MASK:" + "CH(0x" + NUM_PERF_CH_MASK.Text + ")" + "PER(0x" + Module1.gPERF_PER_ED_TARGET_MASK_VAL.ToString("X") + ")" + "POW(0x" + Module1.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X") + ")";

			Module1.gTargetMask_ck_en = saved_ck_en;
		}

		/// <summary>
		/// Refreshes a target mask only while gTargetMask_ck_en is nonzero. With
		/// set_mask_using_value 1, neither stored mask changes and only the label is redrawn. With
		/// set_mask_using_value 0, a value of 0 means read the mask from the checkboxes, and any
		/// other value is used as given. The result is stored only when the DUT type text contains
		/// "END DEVICE".
		/// </summary>
		private void set_target_mask_ck_enables_n_value_set(int set_mask_using_value, int value)
		{
			// The info panel is hidden even when the method returns early.
			PN_PERF_PER_TARGET_CH_INFO.Visible = false;

			if (Module1.gTargetMask_ck_en == 0)
			{
				return;
			}

			// Held at 0 during the update, so re-entrant calls stop at the check above; it is set
			// back to 1 on exit.
			Module1.gTargetMask_ck_en = 0;

			int wmask;

			wmask = value;

			if (set_mask_using_value == 1)
			{
				wmask = value;
			}
			else
			{
				if (value == 0)
				{
					wmask = 0;

					wmask =
							(CK_UL_CH_MASK_P_0.Checked ? 1 : 0) << 0 | (CK_UL_CH_MASK_P_1.Checked ? 1 : 0) << 1 | (CK_UL_CH_MASK_P_2.Checked ? 1 : 0) << 2 | (CK_UL_CH_MASK_P_3.Checked ? 1 : 0) << 3 | (CK_UL_CH_MASK_P_4.Checked ? 1 : 0) << 4 | (CK_UL_CH_MASK_P_5.Checked ? 1 : 0) << 5 | (CK_UL_CH_MASK_P_6.Checked ? 1 : 0) << 6 | (CK_UL_CH_MASK_P_7.Checked ? 1 : 0) << 7;
				}
			}

			if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") == true)
			{
				if (Module1.gPerfTestReportSel == (int)ePERF_REPORT_STAT.ePERF_REPORT_STAT_PER)
				{
					if (set_mask_using_value == 0)
					{
						Module1.gPERF_PER_ED_TARGET_MASK_VAL = wmask;
					}
				}
				else if (Module1.gPerfTestReportSel == (int)ePERF_REPORT_STAT.ePERF_REPORT_STAT_POWER)
				{
					if (set_mask_using_value == 0)
					{
						Module1.gPERF_POW_ED_TARGET_MASK_VAL = wmask;
					}
				}



			}

			gLB_CLICKED_TARGET_MASK.Text = "MASK:" + "CH(0x" + NUM_PERF_CH_MASK.Text + ")" + "PER(0x" + Module1.gPERF_PER_ED_TARGET_MASK_VAL.ToString("X") + ")" + "POW(0x" + Module1.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X") + ")";

			Module1.gTargetMask_ck_en = 1;
		}

		/// <summary>
		/// Matches the region by substring in a fixed order, and the first match wins. A text
		/// containing several codes takes the earliest branch, so "EU_8" and "EU_4" are tested
		/// before the shorter codes. A region text of just KZ or IL, or any text without a listed
		/// code, gets 0x07. A null Region throws NullReferenceException.
		/// </summary>
		private int get_min_ch_mask(string Region)
		{
			int ch_min;

			if (Region.Contains("EU_8") == true)
			{
				ch_min = Module1.gEU8_MIN_CH_MASK;
			}
			else if (Region.Contains("EU_4") == true)
			{
				ch_min = Module1.gEU4_MIN_CH_MASK;
			}
			else if (Region.Contains("KR") == true)
			{
				ch_min = Module1.gKR_MIN_CH_MASK;
			}
			else if (Region.Contains("AS") == true)
			{
				ch_min = Module1.gAS_MIN_CH_MASK;
			}
			else if (Region.Contains("IN") == true)
			{
				ch_min = Module1.gIN_MIN_CH_MASK;
			}
			else if (Region.Contains("RU") == true)
			{
				ch_min = Module1.gRU_MIN_CH_MASK;
			}
			else if (Region.Contains("US") == true)
			{
				ch_min = Module1.gUS_MIN_CH_MASK;
			}
			else if (Region.Contains("AU") == true)
			{
				ch_min = Module1.gAU_MIN_CH_MASK;
			}
			else if (Region.Contains("CN") == true)
			{
				ch_min = Module1.gCN_MIN_CH_MASK;
			}
			else
			{
				ch_min = 0x07;
			}


			return ch_min;
		}

		/// <summary>
		/// Mirrors get_min_ch_mask, with the same branch order and the same 0x07 fallback; the pair
		/// bounds NUM_PERF_CH_MASK.
		/// </summary>
		private int get_max_ch_mask(string Region)
		{
			int ch_max;

			if (Region.Contains("EU_8") == true)
			{
				ch_max = Module1.gEU8_MAX_CH_MASK;
			}
			else if (Region.Contains("EU_4") == true)
			{
				ch_max = Module1.gEU4_MAX_CH_MASK;
			}
			else if (Region.Contains("KR") == true)
			{
				ch_max = Module1.gKR_MAX_CH_MASK;
			}
			else if (Region.Contains("AS") == true)
			{
				ch_max = Module1.gAS_MAX_CH_MASK;
			}
			else if (Region.Contains("IN") == true)
			{
				ch_max = Module1.gIN_MAX_CH_MASK;
			}
			else if (Region.Contains("RU") == true)
			{
				ch_max = Module1.gRU_MAX_CH_MASK;
			}
			else if (Region.Contains("US") == true)
			{
				ch_max = Module1.gUS_MAX_CH_MASK;
			}
			else if (Region.Contains("AU") == true)
			{
				ch_max = Module1.gAU_MAX_CH_MASK;
			}
			else if (Region.Contains("CN") == true)
			{
				ch_max = Module1.gCN_MAX_CH_MASK;
			}
			else
			{
				ch_max = 0x07;
			}

			return ch_max;
		}


		/// <summary>
		/// Clamps the spinner to the region's mask range. Example: min 0x07, max 0xFF and current
		/// value 0x03 clamp to 0x07; a value of 0x120 would clamp to 0xFF. gChMaskChaging_flag
		/// stops a nested call, such as one from a ValueChanged raised here, from running while
		/// this one is in progress.
		/// </summary>
		private void set_tx_pow_ch_mask_range(string Region)
		{
			decimal max = 0xFF;
			decimal min = 1;

			if (Module1.gChMaskChaging_flag == 1)
			{
				return;
			}

			Module1.gChMaskChaging_flag = 1;



			int ch_min = get_min_ch_mask(Region);
			int ch_max = get_max_ch_mask(Region);

			// Read before the bounds change, so the clamp works on the user's value and not on one
			// the control has already forced into range.
			int ch_val = (int)NUM_PERF_CH_MASK.Value;

			// Widening to 1..0xFF first means the new Maximum is never set below a Minimum left
			// from another region, which NumericUpDown would settle by moving Minimum.
			NUM_PERF_CH_MASK.Maximum = max;
			NUM_PERF_CH_MASK.Minimum = min;
			ch_val = ch_val < ch_min ? ch_min : ch_val > ch_max ? ch_max : ch_val;

			NUM_PERF_CH_MASK.Maximum = ch_max;
			NUM_PERF_CH_MASK.Minimum = ch_min;

			// END DEVICE takes the clamped value. GATEWAY in ABP mode reopens 1..0xFF and loads
			// the gateway target mask. GATEWAY in any other mode only disables the spinner,
			// keeping the region bounds. Other DUT types get the new bounds without an explicit
			// value set.
			if (LB_CFG_DUT_TYPE.Text.Contains("END DEVICE") == true)
			{
				NUM_PERF_CH_MASK.Value = ch_val;
			}
			else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") == true)
			{
				if (CB_OTAA_ABP.Text.Contains("ABP") == true)
				{
					NUM_PERF_CH_MASK.Enabled = true;
					NUM_PERF_CH_MASK.Maximum = max;
					NUM_PERF_CH_MASK.Minimum = min;
					// NumericUpDown throws ArgumentOutOfRangeException if the stored gateway mask
					// lies outside 1..0xFF.
					NUM_PERF_CH_MASK.Value = Module1.gPERF_PER_GW_TARGET_MASK_VAL;
				}
				else
				{
					NUM_PERF_CH_MASK.Enabled = false;
				}
			}

			Module1.gChMaskChaging_flag = 0;
		}

		/// <summary>
		/// Resets both the OTAA and the ABP default masks for eight regions. The spinner is then
		/// loaded with the ABP value for six of them only; for KZ, IL or a region without a listed
		/// code, the spinner keeps its value. Each Value must lie within the spinner's current
		/// Minimum..Maximum, or NumericUpDown throws.
		/// </summary>
		private void reset_ch_mask_value_default_in_perftab()
		{
			Module1.gEU8_CH_MASK_OTAA = 0x07;
			Module1.gEU8_CH_MASK_ABP = 0x07;
			Module1.gEU4_CH_MASK_OTAA = 0x07;
			Module1.gEU4_CH_MASK_ABP = 0x07;
			Module1.gKR_CH_MASK_OTAA = 0x07;
			Module1.gKR_CH_MASK_ABP = 0x07;
			Module1.gAS_CH_MASK_OTAA = 0x03;
			Module1.gAS_CH_MASK_ABP = 0x03;
			Module1.gIN_CH_MASK_OTAA = 0x07;
			Module1.gIN_CH_MASK_ABP = 0x07;
			Module1.gRU_CH_MASK_OTAA = 0x03;
			Module1.gRU_CH_MASK_ABP = 0x03;
			Module1.gKZ_CH_MASK_OTAA = 0x07;
			Module1.gKZ_CH_MASK_ABP = 0x07;
			Module1.gIL_CH_MASK_OTAA = 0x03;
			Module1.gIL_CH_MASK_ABP = 0x03;


			if (LB_CFG_REGION.Text.Contains("EU_8") == true)
			{
				NUM_PERF_CH_MASK.Value = Module1.gEU8_CH_MASK_ABP;
			}
			else if (LB_CFG_REGION.Text.Contains("EU_4") == true)
			{
				NUM_PERF_CH_MASK.Value = Module1.gEU4_CH_MASK_ABP;
			}
			else if (LB_CFG_REGION.Text.Contains("KR") == true)
			{
				NUM_PERF_CH_MASK.Value = Module1.gKR_CH_MASK_ABP;
			}
			else if (LB_CFG_REGION.Text.Contains("AS") == true)
			{
				NUM_PERF_CH_MASK.Value = Module1.gAS_CH_MASK_ABP;
			}
			else if (LB_CFG_REGION.Text.Contains("IN") == true)
			{
				NUM_PERF_CH_MASK.Value = Module1.gIN_CH_MASK_ABP;
			}
			else if (LB_CFG_REGION.Text.Contains("RU") == true)
			{
				NUM_PERF_CH_MASK.Value = Module1.gRU_CH_MASK_ABP;
			}

		}

		/// <summary>
		/// Writes the spinner value into Module1's per-region storage, refreshes the target masks
		/// and channel list, then redraws the label. gSaving_ch_mask_val makes any nested call, for
		/// example one raised by the Value assignment below, return at once. Regions outside the
		/// six listed are not stored, but the refresh calls still run.
		/// </summary>
		private void save_txpow_ch_mask_value_to_mem_n_update_ch_list()
		{

			if (Module1.gSaving_ch_mask_val == 1)
			{
				return;
			}

			Module1.gSaving_ch_mask_val = 1;


			// Matches "END", a looser test than the "END DEVICE" used elsewhere.
			if (LB_CFG_DUT_TYPE.Text.Contains("END") == true)
			{
				// Forces the region's minimum channels on. Example: value 0x10 with minimum 0x07
				// becomes 0x17.
				NUM_PERF_CH_MASK.Value = (int)NUM_PERF_CH_MASK.Value | get_min_ch_mask(LB_CFG_REGION.Text);

				if (LB_CFG_REGION.Text.Contains("EU_8") == true)
				{
					Module1.gEU8_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
				}
				else if (LB_CFG_REGION.Text.Contains("EU_4") == true)
				{
					Module1.gEU4_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
				}
				else if (LB_CFG_REGION.Text.Contains("KR") == true)
				{
					Module1.gKR_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
				}
				else if (LB_CFG_REGION.Text.Contains("AS") == true)
				{
					Module1.gAS_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
				}
				else if (LB_CFG_REGION.Text.Contains("IN") == true)
				{
					Module1.gIN_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
				}
				else if (LB_CFG_REGION.Text.Contains("RU") == true)
				{
					Module1.gRU_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
				}
			}
			else if (LB_CFG_DUT_TYPE.Text.Contains("GATEWAY") == true)
			{
				// A gateway in OTAA mode stores into the OTAA field. ABP mode stores the value as
				// the gateway target mask and also into the region's ABP field.
				if (CB_OTAA_ABP.Text.Contains("OTAA") == true)
				{
					if (LB_CFG_REGION.Text.Contains("EU_8") == true)
					{
						Module1.gEU8_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("EU_4") == true)
					{
						Module1.gEU4_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("KR") == true)
					{
						Module1.gKR_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("AS") == true)
					{
						Module1.gAS_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("IN") == true)
					{
						Module1.gIN_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("RU") == true)
					{
						Module1.gRU_CH_MASK_OTAA = (int)NUM_PERF_CH_MASK.Value;
					}
				}
				else if (CB_OTAA_ABP.Text.Contains("ABP") == true)
				{
					Module1.gPERF_PER_GW_TARGET_MASK_VAL = (int)NUM_PERF_CH_MASK.Value;
					if (LB_CFG_REGION.Text.Contains("EU_8") == true)
					{
						Module1.gEU8_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("EU_4") == true)
					{
						Module1.gEU4_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("KR") == true)
					{
						Module1.gKR_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("AS") == true)
					{
						Module1.gAS_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("IN") == true)
					{
						Module1.gIN_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
					}
					else if (LB_CFG_REGION.Text.Contains("RU") == true)
					{
						Module1.gRU_CH_MASK_ABP = (int)NUM_PERF_CH_MASK.Value;
					}
				}
			}
			// Runs after storage so both refreshes see the new mask.
			filtout_target_mask_n_ckbox_with_ch_mask();
			update_ch_list_ato_region_in_cfg_win();


			gLB_CLICKED_TARGET_MASK.Text = "MASK:" + "CH(0x" + NUM_PERF_CH_MASK.Text + ")" + "PER(0x" + Module1.gPERF_PER_ED_TARGET_MASK_VAL.ToString("X") + ")" + "POW(0x" + Module1.gPERF_POW_ED_TARGET_MASK_VAL.ToString("X") + ")";


			Module1.gSaving_ch_mask_val = 0;
		}


		/// <summary>
		/// Makes the mask contiguous from channel 0 upward, then saves it. The loop leaves i at the
		/// highest set bit, for example 4 for 0x12. When the value is 0, i ends at -1, and that
		/// result is then ORed in through Module1.pow(2, i) - 1.
		/// </summary>
		private void update_ch_mask_ckbox()
		{
			int i;

			i = 7;

			int ch_mask = (int)NUM_PERF_CH_MASK.Value;


			for (i = 7; i >= 0; i--)
			{
				if (((ch_mask >> i) & 0x1) != 0x0)
				{
					break;
				}
			}

			ch_mask = ch_mask | ((int)(Module1.pow(2, i) - 1));
			NUM_PERF_CH_MASK.Value = ch_mask;

			save_txpow_ch_mask_value_to_mem_n_update_ch_list();
		}
		/// <summary>
		/// Marks the wheel event handled, so the control it is attached to ignores wheel scrolling.
		/// The cast throws InvalidCastException if e is a plain MouseEventArgs.
		/// </summary>
		private void MY_NONE_MouseWheel(object sender, MouseEventArgs e)
		{
			((HandledMouseEventArgs)e).Handled = true;
		}

		/// <summary>
		/// gPerfMask_Changing_flag blocks the ValueChanged events raised by the Value assignments
		/// inside update_ch_mask_ckbox from re-entering here.
		/// </summary>
		private void NUM_PERF_CH_MASK_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gForbid_region_idx == 1)
			{
				return;
			}

			if (Module1.gPerfMask_Changing_flag == 1)
			{
				return;
			}

			Module1.gPerfMask_Changing_flag = 1;

			update_ch_mask_ckbox();

			Module1.gPerfMask_Changing_flag = 0;
		}

		/// <summary>
		/// Moves the inner panel by value percent of the height difference times 5, using integer
		/// division. Example: bar height 400, panel height 1200 and value 10 give (−800)*5*10/100 =
		/// −400, so the panel shifts up 400 px. The sender and e arguments are not read, so the
		/// null arguments from scroll_parameter_window are fine.
		/// </summary>
		private void VSCR_NST_PROT_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			Size size = VSCR_NST_PROT.Size;
			Size size0 = PN_NST_PROT_INN.Size;

			PN_NST_PROT_INN.Top = (((size.Height - size0.Height) * 5 * VSCR_NST_PROT.Value) / 100);

		}
		/// <summary>
		/// Converts a wheel delta into a scrollbar step. A standard notch of 120 gives 2, and
		/// rolling up (positive delta) lowers Value. The result is clamped to 0..100. Setting Value
		/// in code does not raise Scroll, so the matching Scroll handler is called directly with
		/// null arguments. Nothing happens while the bar is hidden.
		/// </summary>
		private void scroll_parameter_window(VScrollBar myScr, MouseEventArgs e)
		{
			bool booleanValue = true;
			int value;
			Object sender = null;
			ScrollEventArgs e0 = null;
			sender = null;

			if (myScr.Visible == booleanValue)
			{
				int delta = e.Delta / 60;
				value = myScr.Value - delta;
				value = value < 0 ? 0 : value > 100 ? 100 : value;
				myScr.Value = value;

				if (VSCR_ADV_PARM == myScr)
				{
					VSCR_ADV_PARM_Scroll(sender, e0);
				}
				if (VSCR_NST_PROT == myScr)
				{
					VSCR_NST_PROT_Scroll(sender, e0);
				}
				if (VSCR_ADV_CH_INFO == myScr)
				{
					VSCR_ADV_CH_INFO_Scroll(sender, e0);
				}
			}
		}

		/// <summary>
		/// Wheel over this area scrolls VSCR_ADV_PARM; the two handlers below route to
		/// VSCR_ADV_CH_INFO and VSCR_NST_PROT.
		/// </summary>
		private void MY_VSCR_SIG_PROT_MouseWheel(object sender, MouseEventArgs e)
		{
			scroll_parameter_window(VSCR_ADV_PARM, e);
		}

		private void MY_VSCR_SIG_RF_MouseWheel(object sender, MouseEventArgs e)
		{
			scroll_parameter_window(VSCR_ADV_CH_INFO, e);
		}

		private void MY_VSCR_NST_PROT_MouseWheel(object sender, MouseEventArgs e)
		{
			scroll_parameter_window(VSCR_NST_PROT, e);
		}

		private void CB_MFG_DUT_TYPE_SelectedIndexChanged(object sender, EventArgs e)
		{
			resize_mfg_window();
		}

		/// <summary>
		/// Uses the same gForbid_region_idx guard as the performance spinner before rebuilding the
		/// channel list.
		/// </summary>
		private void NUM_RF_CH_MASK_0_ValueChanged(object sender, EventArgs e)
		{
			if (Module1.gForbid_region_idx == 1)
			{
				return;
			}

			update_ch_list_ato_region_in_cfg_win();
		}

		/// <summary>
		/// Gateways show no transmit-power panels. The extension scrollbar is reset to 0 and
		/// hidden.
		/// </summary>
		private void set_tx_pow_param_gw()
		{
			VSCR_TXPOW_EXT.Value = 0;
			PN_TX_POW_1.Visible = false;
			PN_TX_POW_6.Visible = false;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;

			PN_EDT_POWERS_1.Visible = false;
			PN_EDT_POWERS_6.Visible = false;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;

			VSCR_TXPOW_EXT.Visible = false;
		}
		/// <summary>
		/// EU_8 shows the power rows for groups 1 and 6; EU_4 below shows only group 1.
		/// </summary>
		private void set_tx_pow_param_eu8()
		{
			VSCR_TXPOW_EXT.Value = 0;
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;

			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;

			VSCR_TXPOW_EXT.Visible = false;

		}
		private void set_tx_pow_param_eu4()
		{
			VSCR_TXPOW_EXT.Value = 0;
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = false;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;

			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = false;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;

			VSCR_TXPOW_EXT.Visible = false;
		}
		/// <summary>
		/// US shows groups 1, 6 and 8. Group 11 and the extension scrollbar appear only when the
		/// LoRaWAN version text does not contain "1.0.2". The AU method below does the same.
		/// </summary>
		private void set_tx_pow_param_us()
		{
			VSCR_TXPOW_EXT.Value = 0;
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = true;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = true;

			if (CB_LORAWAN_VER.Text.Contains("1.0.2") == true)
			{
				PN_EDT_POWERS_11.Visible = false;
				PN_TX_POW_11.Visible = false;
				VSCR_TXPOW_EXT.Visible = false;
			}
			else
			{
				PN_EDT_POWERS_11.Visible = true;
				PN_TX_POW_11.Visible = true;
				VSCR_TXPOW_EXT.Visible = true;
			}
		}
		private void set_tx_pow_param_au()
		{
			VSCR_TXPOW_EXT.Value = 0;
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = true;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = true;

			if (CB_LORAWAN_VER.Text.Contains("1.0.2") == true)
			{
				PN_EDT_POWERS_11.Visible = false;
				PN_TX_POW_11.Visible = false;
				VSCR_TXPOW_EXT.Visible = false;
			}
			else
			{
				PN_EDT_POWERS_11.Visible = true;
				PN_TX_POW_11.Visible = true;
				VSCR_TXPOW_EXT.Visible = true;
			}

		}
		/// <summary>
		/// CN, KR, AS, IL, RU and KZ all show groups 1 and 6 and hide the scrollbar. Here Value is
		/// reset after the bar is hidden, not before.
		/// </summary>
		private void set_tx_pow_param_cn()
		{
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;
			VSCR_TXPOW_EXT.Visible = false;
			VSCR_TXPOW_EXT.Value = 0;
		}
		private void set_tx_pow_param_kr()
		{
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;
			VSCR_TXPOW_EXT.Visible = false;
			VSCR_TXPOW_EXT.Value = 0;
		}
		private void set_tx_pow_param_as()
		{
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;
			VSCR_TXPOW_EXT.Visible = false;
			VSCR_TXPOW_EXT.Value = 0;
		}
		private void set_tx_pow_param_il()
		{
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;
			VSCR_TXPOW_EXT.Visible = false;
			VSCR_TXPOW_EXT.Value = 0;
		}
		private void set_tx_pow_param_ru()
		{
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;
			VSCR_TXPOW_EXT.Visible = false;
			VSCR_TXPOW_EXT.Value = 0;
		}
		private void set_tx_pow_param_kz()
		{
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = false;
			PN_TX_POW_11.Visible = false;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = false;
			PN_EDT_POWERS_11.Visible = false;
			VSCR_TXPOW_EXT.Visible = false;
			VSCR_TXPOW_EXT.Value = 0;
		}
		/// <summary>
		/// IN shows groups 1, 6 and 8, but never group 11 or the scrollbar.
		/// </summary>
		private void set_tx_pow_param_in()
		{
			PN_TX_POW_1.Visible = true;
			PN_TX_POW_6.Visible = true;
			PN_TX_POW_8.Visible = true;
			PN_TX_POW_11.Visible = false;
			PN_EDT_POWERS_1.Visible = true;
			PN_EDT_POWERS_6.Visible = true;
			PN_EDT_POWERS_8.Visible = true;
			PN_EDT_POWERS_11.Visible = false;
			VSCR_TXPOW_EXT.Visible = false;
			VSCR_TXPOW_EXT.Value = 0;
		}

		/// <summary>
		/// Same shift rule as VSCR_NST_PROT_Scroll, with 30 px subtracted. Example: outer panel
		/// 300, inner panel 500 and value 20 give (300−500−30)*5*20/100 = −230.
		/// </summary>
		private void VSCR_TXPOW_EXT_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			Size size = PN_EDT_POWERS_EXT.Size;
			Size size0 = PN_EDT_POWERS.Size;

			PN_EDT_POWERS.Top = (((size.Height - size0.Height - 30) * 5 * (VSCR_TXPOW_EXT.Value)) / 100);

		}

		private void BT_SYNC_TIME_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// For the tree on the selected tab only, passes the root node's Checked state to
		/// CheckAllChildNodes. set_certi_tested_tree_color runs for all seven trees whatever tab is
		/// selected. Nodes[0] throws if a tree has no nodes. TAB_CERTI_SKT pairs with
		/// TREE_CERTI_SK_TC.
		/// </summary>
		private void refresh_cert_ck_ato_opt()
		{
			if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_EU)
			{
				CheckAllChildNodes(TREE_CERTI_EU_TC.Nodes[0], TREE_CERTI_EU_TC.Nodes[0].Checked);
			}
			set_certi_tested_tree_color(TREE_CERTI_EU_TC);

			if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_US)
			{
				CheckAllChildNodes(TREE_CERTI_US_TC.Nodes[0], TREE_CERTI_US_TC.Nodes[0].Checked);
			}
			set_certi_tested_tree_color(TREE_CERTI_US_TC);

			if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_AS)
			{
				CheckAllChildNodes(TREE_CERTI_AS_TC.Nodes[0], TREE_CERTI_AS_TC.Nodes[0].Checked);
			}
			set_certi_tested_tree_color(TREE_CERTI_AS_TC);

			if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_KR)
			{
				CheckAllChildNodes(TREE_CERTI_KR_TC.Nodes[0], TREE_CERTI_KR_TC.Nodes[0].Checked);
			}
			set_certi_tested_tree_color(TREE_CERTI_KR_TC);

			if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_IN)
			{
				CheckAllChildNodes(TREE_CERTI_IN_TC.Nodes[0], TREE_CERTI_IN_TC.Nodes[0].Checked);
			}
			set_certi_tested_tree_color(TREE_CERTI_IN_TC);

			if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_SKT)
			{
				CheckAllChildNodes(TREE_CERTI_SK_TC.Nodes[0], TREE_CERTI_SK_TC.Nodes[0].Checked);
			}
			set_certi_tested_tree_color(TREE_CERTI_SK_TC);

			if (TAB_CERTI_SUB.SelectedTab == TAB_CERTI_ALL)
			{
				CheckAllChildNodes(TREE_CERTI_ALL_TC.Nodes[0], TREE_CERTI_ALL_TC.Nodes[0].Checked);
			}
			set_certi_tested_tree_color(TREE_CERTI_ALL_TC);


		}

		/// <summary>
		/// Both certification option handlers re-run the same refresh, whichever box changed.
		/// </summary>
		private void CK_CERT_ADR_CheckedChanged(object sender, EventArgs e)
		{
			refresh_cert_ck_ato_opt();
		}

		private void CK_CERT_OPT_DR_CheckedChanged(object sender, EventArgs e)
		{
			refresh_cert_ck_ato_opt();
		}
	}
}
