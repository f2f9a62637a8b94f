/*
 * Switches the parameter panels of three downlink MAC command slots by moving group boxes between
 * a shared display point and a parking point, rather than by toggling their visibility. For each
 * slot, a selector first parks every group box of that slot. It then moves at most one box, picked
 * by an exact match on the slot's combo box text, to MAC_CMD_PARAMS_POS and calls Show on it. Only
 * slot 1 also handles the user-defined payload checkbox, which replaces the command boxes with the
 * payload panel and makes the slot's outer group box taller. set_link_cmd_tabs_size_and_pos gives
 * every box one common size, so any box fits the shared display point.
 */
using System;
using CefSharp;
using System.Drawing;
using System.Net.Sockets;
using System.IO.Ports;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace PritaVel
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Refreshes slot 1 after its command or the user-defined checkbox changes: it hides the
        /// payload panel, parks all slot-1 boxes, then either restores the payload panel or shows
        /// the box for the selected command, never both.
        /// </summary>
        private void set_edt_mac_cmd_1_params()
		{
			// The payload panel is switched off first, so it is already hidden whenever the
			// command-box branch runs; the checked branch switches it back on.
			rwc.Dlg_Visible(PN_USER_PAYLOAD_1, false);
			
			// Parking must come before any box is shown. Every box is shown at the same point, so
			// without this step a box chosen earlier would stay there and overlap the new one.
			hide_gr_mac_1_cmd();
			
			// On the checked path the combo box is never read, so every slot-1 command box stays
			// parked and only the payload panel is shown.
			if (CK_USER_DEFINED_MAC.Checked == true)
			{
				set_user_payload_visible();
				// Adds 30 pixels of height but keeps the width; for a base height of 200 the box
				// becomes 230 tall, which gives room for the payload panel.
				GRB_MAC_CMD_1.Size = new Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y + 30);
				// Runs only on the user-payload path, after the outer box has been resized.
				setup_link_ana_display ();
			} 
			else    // CheckBox Is Not Checked
  			{
				// Sets the base height again, so unchecking the option removes the 30 pixels added
				// on the checked path.
				GRB_MAC_CMD_1.Size = new Size(MAC_CMD_GR_SIZE_X, MAC_CMD_GR_SIZE_Y);
				
     			// Each branch calls GetText again and compares with string.Equals, which is
     			// ordinal and case-sensitive. Text that matches no entry, including empty text,
     			// leaves every box parked, and so do the commands whose branches are empty.
     			if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("DEVICE_STATUS"))
				{
					// Nothing to Do Here
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("LINK_ADR_REQ"))
				{
					// set_mac_param_box_visible both moves this box to the display point and calls
					// Show, so the box becomes visible and in place in one step.
					set_mac_param_box_visible (GRB_LINK_ADR_PARAM_CONFIG_1);
					// This call takes no slot argument, so slots 2 and 3 make exactly the same
					// call for LINK_ADR_REQ.
					set_mac_cmd_ch_mask_visible ();
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("DUTY_CYCLE"))
				{
					// DutyCycleReq – This command is used to set the overall duty cycle limitation of an end-device. 
					set_mac_param_box_visible (GRB_DUTY_CYCLE_PARAM_CONFIG_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("RX_PARAM_SETUP"))
				{
					set_mac_param_box_visible (GRB_RX_PARAM_CONFIG_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("TX_PARAM_SETUP"))
				{
					set_mac_param_box_visible (GRB_TX_PARAM_CONFIG_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("NEW_CHANNEL"))
				{
					// The purpose of the ‘NewChannelReq’ mac command is to either modify an existing channel definition or to add a new channel and reply back with ans
					// Device configures its channel frequency to the one sent by server. Radio transceiver locked till device gets a down-link  in configured channel
					set_mac_param_box_visible (GRB_NEW_CH_PARAM_CONFIG_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("RX_TIMING_SETUP"))
				{
					// RxTimingSetupReq – This command is used to configure the delay between the end of the TX uplink and the opening of the first reception slot
					set_mac_param_box_visible (GRB_RX_TIMING_PARAM_CONFIG_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("DL_CHANNEL"))
				{
					// Like the other command branches, this relies on hide_gr_mac_1_cmd having
					// parked every other slot-1 box just before.
					set_mac_param_box_visible (GRB_DL_CH_PARAM_CONFIG_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("ACTIVATE_TM") || GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("DEACTIVATE_TM") || GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("CONFIRMED_TM") || GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("UNCONFIRMED_TM"))
				{
					// Nothing to Do Here
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("ECHO_REQUEST_TM"))
				{
					// ECHO_REQUEST_TM is the only command of the test-mode group that has a
					// parameter box; the other test-mode commands show nothing.
					set_mac_param_box_visible (GRB_ECHO_RQST_TM_CONFIG_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("TRIGGER_JOIN_REQ_TM"))
				{
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("ENABLE_CW_MODE_TM"))
				{
					set_mac_param_box_visible (GRB_ENABLE_CW_TM_CONFIG_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("BEACON_FREQ"))
				{
					set_mac_param_box_visible(GRB_BEACON_FREQ_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("PING_SLOT_CH_REQ"))
				{
					set_mac_param_box_visible(GRB_PING_SLOT_CH_REQ_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("FORCE_REJOIN_REQ"))
				{
					set_mac_param_box_visible(GRB_FORCE_REJOIN_REQ_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("REJOIN_SETUP_REQ"))
				{
					set_mac_param_box_visible(GRB_REJOIN_SETUP_REQ_1);
				}
				else if ( GetText(CB_UTIL_EDT_MAC_CMD_1).Equals("ADR_SETUP_REQ"))
				{
					set_mac_param_box_visible(GRB_ADR_SETUP_REQ_1);
				}
			}
        }

        /// <summary>
        /// Follows the same dispatch as slot 1 but has no payload panel or size handling, and it
        /// reads CB_UTIL_EDT_MAC_CMD_2.Text directly instead of going through GetText.
        /// </summary>
        private void set_edt_mac_cmd_2_params()
        {
			// Parks every slot-2 box first, because the selected box is then shown at the same
			// point any earlier box used.
			hide_gr_mac_2_cmd();
			
	     	// Matching is exact and case-sensitive; text that matches no entry leaves all slot-2
	     	// boxes parked.
	     	if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DEVICE_STATUS"))
			{
				// Nothing to Do Here
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("LINK_ADR_REQ"))
			{
				set_mac_param_box_visible (GRB_LINK_ADR_PARAM_CONFIG_2);
				// This is the same argument-free call that slots 1 and 3 make.
				set_mac_cmd_ch_mask_visible ();
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DUTY_CYCLE"))
			{
				// DutyCycleReq – This command is used to set the overall duty cycle limitation of an end-device. 
				set_mac_param_box_visible (GRB_DUTY_CYCLE_PARAM_CONFIG_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("RX_PARAM_SETUP"))
			{
				set_mac_param_box_visible (GRB_RX_PARAM_CONFIG_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("TX_PARAM_SETUP"))
			{
				set_mac_param_box_visible (GRB_TX_PARAM_CONFIG_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("NEW_CHANNEL"))
			{
				// The purpose of the ‘NewChannelReq’ mac command is to either modify an existing channel definition or to add a new channel and reply back with ans
				// Device configures its channel frequency to the one sent by server. Radio transceiver locked till device gets a down-link  in configured channel
				set_mac_param_box_visible (GRB_NEW_CH_PARAM_CONFIG_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("RX_TIMING_SETUP"))
			{
				// RxTimingSetupReq – This command is used to configure the delay between the end of the TX uplink and the opening of the first reception slot
				set_mac_param_box_visible (GRB_RX_TIMING_PARAM_CONFIG_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DL_CHANNEL"))
			{
				set_mac_param_box_visible (GRB_DL_CH_PARAM_CONFIG_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ACTIVATE_TM") || CB_UTIL_EDT_MAC_CMD_2.Text.Equals("DEACTIVATE_TM") || CB_UTIL_EDT_MAC_CMD_2.Text.Equals("CONFIRMED_TM") || CB_UTIL_EDT_MAC_CMD_2.Text.Equals("UNCONFIRMED_TM"))
			{
				// Nothing to Do Here
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ECHO_REQUEST_TM"))
			{
				set_mac_param_box_visible (GRB_ECHO_RQST_TM_CONFIG_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("TRIGGER_JOIN_REQ_TM"))
			{
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ENABLE_CW_MODE_TM"))
			{
				set_mac_param_box_visible (GRB_ENABLE_CW_TM_CONFIG_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("BEACON_FREQ"))
			{
				set_mac_param_box_visible(GRB_BEACON_FREQ_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("PING_SLOT_CH_REQ"))
			{
				set_mac_param_box_visible(GRB_PING_SLOT_CH_REQ_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("FORCE_REJOIN_REQ"))
			{
				set_mac_param_box_visible(GRB_FORCE_REJOIN_REQ_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("REJOIN_SETUP_REQ"))
			{
				set_mac_param_box_visible(GRB_REJOIN_SETUP_REQ_2);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_2.Text.Equals("ADR_SETUP_REQ"))
			{
				set_mac_param_box_visible(GRB_ADR_SETUP_REQ_2);
			}
        }
        
        /// <summary>
        /// Mirrors set_edt_mac_cmd_2_params for slot 3: the same command names and the same order,
        /// with the slot-3 boxes.
        /// </summary>
        private void set_edt_mac_cmd_3_params()
		{
			// Runs before any branch, so at most one slot-3 box is left at the display point.
			hide_gr_mac_3_cmd();
			
	     	if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DEVICE_STATUS"))
			{
				// Nothing to Do Here
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("LINK_ADR_REQ"))
			{
				set_mac_param_box_visible (GRB_LINK_ADR_PARAM_CONFIG_3);
				// This is the same argument-free call that slots 1 and 2 make.
				set_mac_cmd_ch_mask_visible ();
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DUTY_CYCLE"))
			{
				// DutyCycleReq – This command is used to set the overall duty cycle limitation of an end-device. 
				set_mac_param_box_visible (GRB_DUTY_CYCLE_PARAM_CONFIG_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("RX_PARAM_SETUP"))
			{
				set_mac_param_box_visible (GRB_RX_PARAM_CONFIG_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("TX_PARAM_SETUP"))
			{
				set_mac_param_box_visible (GRB_TX_PARAM_CONFIG_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("NEW_CHANNEL"))
			{
				// The purpose of the ‘NewChannelReq’ mac command is to either modify an existing channel definition or to add a new channel and reply back with ans
				// Device configures its channel frequency to the one sent by server. Radio transceiver locked till device gets a down-link  in configured channel
				set_mac_param_box_visible (GRB_NEW_CH_PARAM_CONFIG_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("RX_TIMING_SETUP"))
			{
				// RxTimingSetupReq – This command is used to configure the delay between the end of the TX uplink and the opening of the first reception slot
				set_mac_param_box_visible (GRB_RX_TIMING_PARAM_CONFIG_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DL_CHANNEL"))
			{
				set_mac_param_box_visible (GRB_DL_CH_PARAM_CONFIG_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ACTIVATE_TM") || CB_UTIL_EDT_MAC_CMD_3.Text.Equals("DEACTIVATE_TM") || CB_UTIL_EDT_MAC_CMD_3.Text.Equals("CONFIRMED_TM") || CB_UTIL_EDT_MAC_CMD_3.Text.Equals("UNCONFIRMED_TM"))
			{
				// Nothing to Do Here
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ECHO_REQUEST_TM"))
			{
				set_mac_param_box_visible (GRB_ECHO_RQST_TM_CONFIG_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("TRIGGER_JOIN_REQ_TM"))
			{
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ENABLE_CW_MODE_TM"))
			{
				set_mac_param_box_visible (GRB_ENABLE_CW_TM_CONFIG_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("BEACON_FREQ"))
			{
				set_mac_param_box_visible(GRB_BEACON_FREQ_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("PING_SLOT_CH_REQ"))
			{
				set_mac_param_box_visible(GRB_PING_SLOT_CH_REQ_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("FORCE_REJOIN_REQ"))
			{
				set_mac_param_box_visible(GRB_FORCE_REJOIN_REQ_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("REJOIN_SETUP_REQ"))
			{
				set_mac_param_box_visible(GRB_REJOIN_SETUP_REQ_3);
			}
			else if ( CB_UTIL_EDT_MAC_CMD_3.Text.Equals("ADR_SETUP_REQ"))
			{
				set_mac_param_box_visible(GRB_ADR_SETUP_REQ_3);
			}
        }
        
		/// <summary>
		/// Only sets Size and never sets Location. Every box of every slot gets MAC_GRB_SIZE_W by
		/// MAC_GRB_SIZE_H, so whichever box is moved to the shared display point fills the same
		/// area.
		/// </summary>
		private void set_link_cmd_tabs_size_and_pos ()
        {
			// The GWT_RESET_INDI, GWT_DEV_MD_INDI and LINK_CHECK_ANS boxes are sized and parked
			// like the others, but no branch in the three selectors ever shows them.
			GRB_GWT_RESET_INDI_1.Size 					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_GWT_RESET_INDI_2.Size						= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_GWT_RESET_INDI_3.Size						= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_GWT_DEV_MD_INDI_1.Size						= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_GWT_DEV_MD_INDI_2.Size						= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_GWT_DEV_MD_INDI_3.Size						= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_ECHO_RQST_TM_CONFIG_1.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_ECHO_RQST_TM_CONFIG_2.Size          = new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_ECHO_RQST_TM_CONFIG_3.Size          = new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
            GRB_LINK_ADR_PARAM_CONFIG_1.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_LINK_ADR_PARAM_CONFIG_2.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_LINK_ADR_PARAM_CONFIG_3.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_RX_PARAM_CONFIG_1.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_RX_PARAM_CONFIG_2.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_RX_PARAM_CONFIG_3.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_TX_PARAM_CONFIG_1.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_TX_PARAM_CONFIG_2.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_TX_PARAM_CONFIG_3.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_NEW_CH_PARAM_CONFIG_1.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_NEW_CH_PARAM_CONFIG_2.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_NEW_CH_PARAM_CONFIG_3.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_RX_TIMING_PARAM_CONFIG_1.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_RX_TIMING_PARAM_CONFIG_2.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_RX_TIMING_PARAM_CONFIG_3.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_1.Size		= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_2.Size		= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_3.Size		= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_DUTY_CYCLE_PARAM_CONFIG_1.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_DUTY_CYCLE_PARAM_CONFIG_2.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_DUTY_CYCLE_PARAM_CONFIG_3.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_DL_CH_PARAM_CONFIG_1.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_DL_CH_PARAM_CONFIG_2.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_DL_CH_PARAM_CONFIG_3.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			
			GRB_FORCE_REJOIN_REQ_1.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_FORCE_REJOIN_REQ_2.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_FORCE_REJOIN_REQ_3.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);

			GRB_ADR_SETUP_REQ_1.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_ADR_SETUP_REQ_2.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_ADR_SETUP_REQ_3.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);

			GRB_PING_SLOT_CH_REQ_1.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_PING_SLOT_CH_REQ_2.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_PING_SLOT_CH_REQ_3.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);

			GRB_BEACON_FREQ_1.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_BEACON_FREQ_2.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_BEACON_FREQ_3.Size					= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);

			GRB_REJOIN_SETUP_REQ_1.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_REJOIN_SETUP_REQ_2.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_REJOIN_SETUP_REQ_3.Size				= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);

			GRB_ENABLE_CW_TM_CONFIG_1.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_ENABLE_CW_TM_CONFIG_2.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
			GRB_ENABLE_CW_TM_CONFIG_3.Size			= new Size(MAC_GRB_SIZE_W, MAC_GRB_SIZE_H);
        }
        
        /// <summary>
        /// Moves all seventeen slot-1 boxes to one parking point. Visible is never cleared, so this
        /// move is the only thing that takes a box away from the display point. A new slot-1 box
        /// must be added here too, or it will stay shown after the selection changes.
        /// </summary>
        private void hide_gr_mac_1_cmd ()
        {
			GRB_GWT_RESET_INDI_1.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_GWT_DEV_MD_INDI_1.Location					= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);

			GRB_LINK_ADR_PARAM_CONFIG_1.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_RX_PARAM_CONFIG_1.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_TX_PARAM_CONFIG_1.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_NEW_CH_PARAM_CONFIG_1.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_RX_TIMING_PARAM_CONFIG_1.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_1.Location	= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_DUTY_CYCLE_PARAM_CONFIG_1.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_DL_CH_PARAM_CONFIG_1.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);

			GRB_FORCE_REJOIN_REQ_1.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_ADR_SETUP_REQ_1.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_PING_SLOT_CH_REQ_1.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_BEACON_FREQ_1.Location					= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_REJOIN_SETUP_REQ_1.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			
			GRB_ECHO_RQST_TM_CONFIG_1.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_ENABLE_CW_TM_CONFIG_1.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
        }

        /// <summary>
        /// The slot-2 counterpart of hide_gr_mac_1_cmd; it must list every box that
        /// set_edt_mac_cmd_2_params can show.
        /// </summary>
        private void hide_gr_mac_2_cmd ()
        {
			GRB_GWT_RESET_INDI_2.Location					= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_GWT_DEV_MD_INDI_2.Location					= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			
			GRB_LINK_ADR_PARAM_CONFIG_2.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_RX_PARAM_CONFIG_2.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_TX_PARAM_CONFIG_2.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_NEW_CH_PARAM_CONFIG_2.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_RX_TIMING_PARAM_CONFIG_2.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_2.Location	= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_DUTY_CYCLE_PARAM_CONFIG_2.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_DL_CH_PARAM_CONFIG_2.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);

			GRB_FORCE_REJOIN_REQ_2.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_ADR_SETUP_REQ_2.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_PING_SLOT_CH_REQ_2.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_BEACON_FREQ_2.Location					= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_REJOIN_SETUP_REQ_2.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			
			GRB_ECHO_RQST_TM_CONFIG_2.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_ENABLE_CW_TM_CONFIG_2.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
        }
        
        /// <summary>
        /// The slot-3 counterpart; every box that set_edt_mac_cmd_3_params shows must be parked
        /// here too.
        /// </summary>
        private void hide_gr_mac_3_cmd ()
        {
			GRB_GWT_RESET_INDI_3.Location					= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_GWT_DEV_MD_INDI_3.Location					= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			
			GRB_LINK_ADR_PARAM_CONFIG_3.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_RX_PARAM_CONFIG_3.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_TX_PARAM_CONFIG_3.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_NEW_CH_PARAM_CONFIG_3.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_RX_TIMING_PARAM_CONFIG_3.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_LINK_CHECK_ANS_PARAM_CONFIG_3.Location	= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_DUTY_CYCLE_PARAM_CONFIG_3.Location		= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_DL_CH_PARAM_CONFIG_3.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);

			GRB_FORCE_REJOIN_REQ_3.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_ADR_SETUP_REQ_3.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_PING_SLOT_CH_REQ_3.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_BEACON_FREQ_3.Location					= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_REJOIN_SETUP_REQ_3.Location				= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			
			GRB_ECHO_RQST_TM_CONFIG_3.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
			GRB_ENABLE_CW_TM_CONFIG_3.Location			= new Point(MAC_CMD_PARAMS_HIDE_X, MAC_CMD_PARAMS_HIDE_Y);
        }

		/// <summary>
		/// Passes the checkbox state through, so the panel follows the checkbox; when called from
		/// the checked branch of slot 1 it always shows the panel.
		/// </summary>
		private void set_user_payload_visible ()
		{
			rwc.Dlg_Visible(PN_USER_PAYLOAD_1, CK_USER_DEFINED_MAC.Checked);
        }
		
		/// <summary>
		/// Shows one parameter box by moving it to the shared display point and making it visible.
		/// </summary>
		private void set_mac_param_box_visible (GroupBox myBox)
		{
			// The same coordinates are used for every box of every slot, so only one box per slot
			// may be left here at a time.
			myBox.Location = new Point (MAC_CMD_PARAMS_POS_X, MAC_CMD_PARAMS_POS_Y);
			// Show sets Visible to true, and nothing in these methods sets it back. A box leaves
			// view only by being parked again.
			myBox.Show ();
		}
    }
}
